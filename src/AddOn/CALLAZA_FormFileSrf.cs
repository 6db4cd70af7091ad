/*
 * Loads an SRF form description as an XML document and exposes the visible flag and the left, top,
 * width and height of its first form element as read/write properties. The constructor reads the
 * file at once and keeps its path. Each property getter and setter then works on the in-memory
 * document, and changes reach disk only when one of the Save overloads is called. Each property
 * reads one attribute of the first element named form; if that element or attribute is absent, the
 * access fails with a NullReferenceException.
 */
using System;
using System.Xml;

namespace CALLAZA.Base.AddOn
{
    /// <summary>
    /// Clase para la lectura y actualizacion de ficheros SRF.
    /// </summary>
    public class CALLAZA_FormFileSrf
    {
        #region "Atributes"

        /// <summary>
        /// Parsed document shared by every property; each access queries it again for the form
        /// element instead of keeping the node.
        /// </summary>
        private XmlDocument callaza_i_clsDocument;

        private String callaza_i_sFileName;

        #endregion

        #region "Constructors"

        public CALLAZA_FormFileSrf(String callaza_a_sFileName)
        {
            callaza_i_sFileName = callaza_a_sFileName;
            callaza_i_clsDocument = new XmlDocument();
            // Load throws if the file cannot be read or is not well-formed XML, so a constructed
            // object always holds a parsed document.
            callaza_i_clsDocument.Load(callaza_i_sFileName);
        }

        #endregion

        #region "Properties"

        public Boolean Visible
        {
            // Only the exact text 1 reads as true; 0, blank or any other text reads as false.
            get { return ((callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["visible"].InnerText == "1") ? true : false); }
            set { callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["visible"].InnerText = ((value) ? "1" : "0"); }
        }

        public Int32 Left
        {
            // Convert.ToInt32 throws FormatException when the attribute text is not an integer.
            get { return Convert.ToInt32(callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["left"].InnerText); }
            set { callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["left"].InnerText = Convert.ToString(value); }
        }

        public Int32 Top
        {
            get { return Convert.ToInt32(callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["top"].InnerText); }
            set { callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["top"].InnerText = Convert.ToString(value); }
        }

        public Int32 Width
        {
            get { return Convert.ToInt32(callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["width"].InnerText); }
            set { callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["width"].InnerText = Convert.ToString(value); }
        }

        public Int32 Height
        {
            get { return Convert.ToInt32(callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["height"].InnerText); }
            set { callaza_i_clsDocument.GetElementsByTagName("form")[0].Attributes["height"].InnerText = Convert.ToString(value); }
        }

        #endregion

        #region "Methods"

        public void Save()
        {
            // Writes back to the path given to the constructor, overwriting that file.
            Save(callaza_i_sFileName);
        }

        public void Save(String callaza_a_sFileName)
        {
            callaza_i_clsDocument.Save(callaza_a_sFileName);
        }

        #endregion
    }
}
