using System.Collections;

namespace CALLAZA.Base.Form
{
    /// <summary>
    /// Where an item is stored: one user-table field per user table, as the form's data-source
    /// file maps it. A table that is mapped again keeps its first field.
    /// </summary>
    public class CALLAZA_Mapping
    {
        Hashtable callaza_i_htFields = new Hashtable();

        public CALLAZA_Mapping(CALLAZA_Item callaza_a_clsItem)
        {
        }

        protected CALLAZA_Mapping()
        {
        }

        /// <summary>
        /// The field of the user table, or null when the item is not stored in that table.
        /// </summary>
        public CALLAZA_MappingField this[string callaza_a_sTableName]
        {
            get { return (CALLAZA_MappingField)callaza_i_htFields[callaza_a_sTableName]; }
        }

        public bool CALLAZA_m_Contains(string callaza_a_sTableName)
        {
            return callaza_i_htFields.ContainsKey(callaza_a_sTableName);
        }

        public void CALLAZA_m_Add(string callaza_a_sTableName, string callaza_a_sFieldName)
        {
            if (!callaza_i_htFields.ContainsKey(callaza_a_sTableName))
            {
                callaza_i_htFields.Add(callaza_a_sTableName, new CALLAZA_MappingField(callaza_a_sFieldName));
            }
        }
    }

    /// <summary>
    /// The user-table field that a mapping entry writes.
    /// </summary>
    public class CALLAZA_MappingField
    {
        string callaza_i_sFieldName;

        public CALLAZA_MappingField(string callaza_a_sFieldName)
        {
            callaza_i_sFieldName = callaza_a_sFieldName;
        }

        public string CALLAZA_p_FieldName
        {
            get { return callaza_i_sFieldName; }
        }
    }
}
