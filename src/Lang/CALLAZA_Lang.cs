using System.Collections;
using System.IO;
using System.Xml;

namespace CALLAZA.Base
{
    /// <summary>
    /// Message texts of the framework. They are read once from the embedded table
    /// CALLAZA.Base.CALLAZA_Lang.xml (Lang/CALLAZA_Lang.xml), by the name of the class that asks
    /// (its base form name) and the message key. The texts hold the placeholders that the callers
    /// replace (%par1%, %par2%) and the %#caption button parts that they split off.
    /// </summary>
    public static class CALLAZA_Lang
    {
        #region Fields

        private const string callaza_i_sResourceName = "CALLAZA.Base.CALLAZA_Lang.xml";

        private static Hashtable callaza_i_htMessages;

        private static string callaza_i_sMessagesLng = "EN";

        #endregion

        #region Properties

        /// <summary>
        /// Language of the messages: "SK", "CZ" or "EN". The add-on sets it from its MessagesLng
        /// setting. The table holds the English texts.
        /// </summary>
        public static string CALLAZA_p_MessagesLng
        {
            get { return callaza_i_sMessagesLng; }
            set { callaza_i_sMessagesLng = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the text of the key for the class. An unknown class or key gives the key itself,
        /// so the message that the caller builds from it still names what went wrong.
        /// </summary>
        public static string CALLAZA_m_GetErrMsgBaseBusiness(string callaza_a_sBaseFormName, string callaza_a_sKey)
        {
            if (callaza_i_htMessages == null) callaza_i_htMessages = CALLAZA_m_LoadMessages();

            object callaza_l_oText = callaza_i_htMessages[callaza_a_sBaseFormName + "|" + callaza_a_sKey];
            return callaza_l_oText == null ? callaza_a_sKey : (string)callaza_l_oText;
        }

        /// <summary>
        /// Reads the table: messages/form[@name]/msg[@key], keyed "class|key".
        /// </summary>
        private static Hashtable CALLAZA_m_LoadMessages()
        {
            Hashtable callaza_l_htMessages = new Hashtable();
            XmlDocument callaza_l_xmlDoc = new XmlDocument();

            using (Stream callaza_l_stream = typeof(CALLAZA_Lang).Assembly.GetManifestResourceStream(callaza_i_sResourceName))
            {
                callaza_l_xmlDoc.Load(callaza_l_stream);
            }

            foreach (XmlElement callaza_l_xmlMsg in callaza_l_xmlDoc.SelectNodes("/messages/form/msg"))
            {
                string callaza_l_sForm = ((XmlElement)callaza_l_xmlMsg.ParentNode).GetAttribute("name");
                callaza_l_htMessages[callaza_l_sForm + "|" + callaza_l_xmlMsg.GetAttribute("key")] = callaza_l_xmlMsg.InnerText;
            }

            return callaza_l_htMessages;
        }

        #endregion
    }
}
