/*
 * Holds one additive field entry: an identifier, a table and field name, a value, and a link back
 * to the collection that created or received it. Only the value can change after construction. The
 * identifier is what the parent collection uses to refuse duplicates and to find or remove the
 * entry.
 */
using System;

namespace CALLAZA.Base.Form
{
    /// <summary>
    /// Clase que almacena la información de creación de  un campo aditivo.
    /// </summary>
    public class CALLAZA_AdditiveValue
    {
        #region "Attributes"

        /// <summary>
        /// Owning collection, set once in the constructor; entries built by
        /// CALLAZA_AdditiveValues.CALLAZA_m_Add with strings point to that collection.
        /// </summary>
        private CALLAZA_AdditiveValues callaza_i_clsAdditiveValues;

        private String callaza_i_sIdentifier = "";

        private String callaza_i_sTable = "";

        private String callaza_i_sField = "";

        private String callaza_i_sValue = "";

        #endregion

        /// <summary>
        /// Tipo de Campo Aditivo que se va a añadir.
        /// </summary>
        public enum callaza_ValueType
        {
            Date,
            Numeric,
            String
        }

        #region "Constructors"

        public CALLAZA_AdditiveValue(String callaza_a_sIdentifier, String callaza_a_sTable, String callaza_a_sField, String callaza_a_sValue, CALLAZA_AdditiveValues callaza_a_clsAdditiveValues)
        {
            callaza_i_clsAdditiveValues = callaza_a_clsAdditiveValues;
            callaza_i_sIdentifier = callaza_a_sIdentifier;
            callaza_i_sTable = callaza_a_sTable;
            callaza_i_sField = callaza_a_sField;
            callaza_i_sValue = callaza_a_sValue;
        }

        #endregion

        #region "Properties"

        public CALLAZA_AdditiveValues CALLAZA_p_ParentCollection
        {
            get { return callaza_i_clsAdditiveValues; }
        }

        public String CALLAZA_p_Identifier
        {
            get { return callaza_i_sIdentifier; }
        }

        public String CALLAZA_p_Table
        {
            get { return callaza_i_sTable; }
        }

        public String CALLAZA_p_Field
        {
            get { return callaza_i_sField; }
        }

        public String CALLAZA_p_Value
        {
            get { return callaza_i_sValue; }
            // Changing the value leaves the identifier untouched, so the entry keeps its place and
            // key in the parent collection.
            set { callaza_i_sValue = value; }
        }

        #endregion
    }
}
