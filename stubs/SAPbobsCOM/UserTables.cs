// Stand-in for the client's company-database API (namespace SAPbobsCOM): the user tables with their
// rows, and the row and line keepers that every stand-in object reads and writes its tables with.
using System;
using System.Collections.Generic;
using System.Globalization;
using Npgsql;

namespace SAPbobsCOM
{
    public class UserTables
    {
        private Company callaza_i_sboCompany;

        internal UserTables(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
        }

        /// <summary>
        /// The user table of that name (without "@"); throws for a name that OUTB does not hold.
        /// </summary>
        public UserTable Item(object Index)
        {
            string callaza_l_sName = Convert.ToString(Index);
            object callaza_l_oFound = callaza_i_sboCompany.CALLAZA_m_Atomic(() =>
                callaza_i_sboCompany.CALLAZA_m_Scalar("SELECT 1 FROM \"OUTB\" WHERE \"TableName\" = $1", callaza_l_sName));
            if (callaza_l_oFound == null)
                throw new ArgumentException("User table " + callaza_l_sName + " not found");
            return new UserTable(callaza_i_sboCompany, callaza_l_sName);
        }
    }

    /// <summary>
    /// One row of table "@name": Code, Name and the U_ columns as user fields.
    /// </summary>
    public class UserTable
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal UserTable(Company callaza_a_sboCompany, string callaza_a_sName)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "@" + callaza_a_sName, "Code");
            UserFields = new UserFields(callaza_i_row.CALLAZA_m_UserFields());
        }

        public string Code
        {
            get { return callaza_i_row.CALLAZA_m_S("Code"); }
            set { callaza_i_row["Code"] = value; }
        }

        public string Name
        {
            get { return callaza_i_row.CALLAZA_m_S("Name"); }
            set { callaza_i_row["Name"] = value; }
        }

        public UserFields UserFields { get; private set; }

        /// <summary>
        /// Loads every field of the row with that code; false when there is none.
        /// </summary>
        public bool GetByKey(string Code)
        {
            return callaza_i_row.CALLAZA_m_Load(Code);
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(callaza_i_row.CALLAZA_m_Insert);
        }

        public int Update()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(callaza_i_row.CALLAZA_m_Update);
        }

        public int Remove()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(callaza_i_row.CALLAZA_m_Delete);
        }
    }

    public class UserFields
    {
        internal UserFields(Fields callaza_a_sboFields)
        {
            Fields = callaza_a_sboFields;
        }

        public Fields Fields { get; private set; }
    }

    /// <summary>
    /// The typed reads and writes of the values that a row or a line holds by column name.
    /// </summary>
    internal abstract class CALLAZA_TypedValues
    {
        internal abstract object this[string callaza_a_sColumn] { get; set; }

        internal string CALLAZA_m_S(string callaza_a_sColumn)
        {
            return Convert.ToString(this[callaza_a_sColumn], CultureInfo.InvariantCulture);
        }

        internal int CALLAZA_m_I(string callaza_a_sColumn)
        {
            return Convert.ToInt32(this[callaza_a_sColumn], CultureInfo.InvariantCulture);
        }

        internal BoYesNoEnum CALLAZA_m_YN(string callaza_a_sColumn)
        {
            return CALLAZA_m_S(callaza_a_sColumn) == "Y" ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
        }

        internal void CALLAZA_m_SetYN(string callaza_a_sColumn, BoYesNoEnum callaza_a_value)
        {
            this[callaza_a_sColumn] = callaza_a_value == BoYesNoEnum.tYES ? "Y" : "N";
        }
    }

    /// <summary>
    /// One row of a table, by its key columns: the values it holds, read from and written to the
    /// database with parameters, converted to the types of the table's columns.
    /// </summary>
    internal class CALLAZA_Row : CALLAZA_TypedValues
    {
        #region --> Private Properties

        private Company callaza_i_sboCompany;
        private string callaza_i_sTable;
        private string[] callaza_i_asKeys;
        private object[] callaza_i_aoLoadedKey;
        private List<KeyValuePair<string, Type>> callaza_i_lstColumns;
        private Dictionary<string, object> callaza_i_dcValues = new Dictionary<string, object>();

        #endregion

        internal CALLAZA_Row(Company callaza_a_sboCompany, string callaza_a_sTable, params string[] callaza_a_asKeys)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_sTable = callaza_a_sTable;
            callaza_i_asKeys = callaza_a_asKeys;
        }

        #region --> Values

        /// <summary>
        /// The table's columns and their types, read once.
        /// </summary>
        internal List<KeyValuePair<string, Type>> CALLAZA_p_Columns
        {
            get
            {
                if (callaza_i_lstColumns == null)
                {
                    callaza_i_lstColumns = callaza_i_sboCompany.CALLAZA_m_Atomic(() =>
                    {
                        List<KeyValuePair<string, Type>> callaza_l_lst = new List<KeyValuePair<string, Type>>();
                        using (NpgsqlCommand callaza_l_cmd = callaza_i_sboCompany.CALLAZA_m_Command("SELECT * FROM " + CALLAZA_m_Quote(callaza_i_sTable) + " WHERE false"))
                        using (NpgsqlDataReader callaza_l_reader = callaza_l_cmd.ExecuteReader())
                            for (int i = 0; i < callaza_l_reader.FieldCount; i++)
                                callaza_l_lst.Add(new KeyValuePair<string, Type>(callaza_l_reader.GetName(i), callaza_l_reader.GetFieldType(i)));
                        return callaza_l_lst;
                    });
                }
                return callaza_i_lstColumns;
            }
        }

        internal override object this[string callaza_a_sColumn]
        {
            get
            {
                object callaza_l_oValue;
                if (callaza_i_dcValues.TryGetValue(callaza_a_sColumn, out callaza_l_oValue))
                    return callaza_l_oValue;
                return CALLAZA_Values.CALLAZA_m_FromDb(null, CALLAZA_m_Type(callaza_a_sColumn));
            }
            set
            {
                CALLAZA_m_Type(callaza_a_sColumn);
                callaza_i_dcValues[callaza_a_sColumn] = value;
            }
        }

        /// <summary>
        /// The U_ columns as fields whose values this row keeps.
        /// </summary>
        internal Fields CALLAZA_m_UserFields()
        {
            List<Field> callaza_l_lstFields = new List<Field>();
            foreach (KeyValuePair<string, Type> callaza_l_column in CALLAZA_p_Columns)
            {
                string callaza_l_sName = callaza_l_column.Key;
                if (callaza_l_sName.StartsWith("U_"))
                    callaza_l_lstFields.Add(new Field(callaza_l_sName, CALLAZA_Values.CALLAZA_m_FieldType(callaza_l_column.Value, ""),
                        () => this[callaza_l_sName], v => this[callaza_l_sName] = v));
            }
            return new Fields(callaza_l_lstFields);
        }

        #endregion

        #region --> Reading and writing

        /// <summary>
        /// Replaces every value with the stored row of that key; false (and no values) when there is none.
        /// </summary>
        internal bool CALLAZA_m_Load(params object[] callaza_a_aoKey)
        {
            string callaza_l_sSql = "SELECT * FROM " + CALLAZA_m_Quote(callaza_i_sTable) + CALLAZA_m_Where(1);
            return callaza_i_sboCompany.CALLAZA_m_Atomic(() => CALLAZA_m_Read(callaza_l_sSql, CALLAZA_m_KeyValues(callaza_a_aoKey)));
        }

        /// <summary>
        /// Inserts the values that are set; the row then holds what was stored, keys and defaults too.
        /// </summary>
        internal void CALLAZA_m_Insert()
        {
            List<string> callaza_l_lstNames = new List<string>();
            List<string> callaza_l_lstMarks = new List<string>();
            List<object> callaza_l_lstValues = new List<object>();
            foreach (KeyValuePair<string, object> callaza_l_value in callaza_i_dcValues)
            {
                callaza_l_lstNames.Add(CALLAZA_m_Quote(callaza_l_value.Key));
                callaza_l_lstValues.Add(CALLAZA_Values.CALLAZA_m_ToDb(callaza_l_value.Value, CALLAZA_m_Type(callaza_l_value.Key)));
                callaza_l_lstMarks.Add("$" + callaza_l_lstValues.Count);
            }
            string callaza_l_sSql = "INSERT INTO " + CALLAZA_m_Quote(callaza_i_sTable) + (callaza_l_lstNames.Count == 0 ? " DEFAULT VALUES" :
                " (" + string.Join(", ", callaza_l_lstNames) + ") VALUES (" + string.Join(", ", callaza_l_lstMarks) + ")") + " RETURNING *";
            CALLAZA_m_Read(callaza_l_sSql, callaza_l_lstValues.ToArray());
        }

        /// <summary>
        /// Writes every value to the row that was loaded (or, if none was, to the row of the key set).
        /// </summary>
        internal void CALLAZA_m_Update()
        {
            List<string> callaza_l_lstSets = new List<string>();
            List<object> callaza_l_lstValues = new List<object>(CALLAZA_m_TargetKey());
            foreach (KeyValuePair<string, object> callaza_l_value in callaza_i_dcValues)
            {
                callaza_l_lstValues.Add(CALLAZA_Values.CALLAZA_m_ToDb(callaza_l_value.Value, CALLAZA_m_Type(callaza_l_value.Key)));
                callaza_l_lstSets.Add(CALLAZA_m_Quote(callaza_l_value.Key) + " = $" + callaza_l_lstValues.Count);
            }
            string callaza_l_sSql = "UPDATE " + CALLAZA_m_Quote(callaza_i_sTable) + " SET " + string.Join(", ", callaza_l_lstSets) + CALLAZA_m_Where(1) + " RETURNING *";
            if (!CALLAZA_m_Read(callaza_l_sSql, callaza_l_lstValues.ToArray()))
                throw new InvalidOperationException("No matching record in " + callaza_i_sTable);
        }

        internal void CALLAZA_m_Delete()
        {
            string callaza_l_sSql = "DELETE FROM " + CALLAZA_m_Quote(callaza_i_sTable) + CALLAZA_m_Where(1);
            if (callaza_i_sboCompany.CALLAZA_m_Execute(callaza_l_sSql, CALLAZA_m_TargetKey()) == 0)
                throw new InvalidOperationException("No matching record in " + callaza_i_sTable);
        }

        internal void CALLAZA_m_Clear()
        {
            callaza_i_dcValues.Clear();
            callaza_i_aoLoadedKey = null;
        }

        /// <summary>
        /// Sets the values of the line (its key columns included) and inserts it.
        /// </summary>
        internal void CALLAZA_m_InsertLine(Dictionary<string, object> callaza_a_dcLine)
        {
            CALLAZA_m_Clear();
            foreach (KeyValuePair<string, object> callaza_l_value in callaza_a_dcLine)
                this[callaza_l_value.Key] = callaza_l_value.Value;
            CALLAZA_m_Insert();
        }

        #endregion

        #region --> Helpers

        internal static string CALLAZA_m_Quote(string callaza_a_sName)
        {
            return "\"" + callaza_a_sName.Replace("\"", "\"\"") + "\"";
        }

        private Type CALLAZA_m_Type(string callaza_a_sColumn)
        {
            KeyValuePair<string, Type> callaza_l_column = CALLAZA_p_Columns.Find(c => c.Key == callaza_a_sColumn);
            if (callaza_l_column.Key == null)
                throw new ArgumentException("Field " + callaza_a_sColumn + " not found in " + callaza_i_sTable);
            return callaza_l_column.Value;
        }

        private string CALLAZA_m_Where(int callaza_a_iFirstMark)
        {
            List<string> callaza_l_lst = new List<string>();
            for (int i = 0; i < callaza_i_asKeys.Length; i++)
                callaza_l_lst.Add(CALLAZA_m_Quote(callaza_i_asKeys[i]) + " = $" + (callaza_a_iFirstMark + i));
            return callaza_l_lst.Count == 0 ? "" : " WHERE " + string.Join(" AND ", callaza_l_lst);
        }

        private object[] CALLAZA_m_KeyValues(object[] callaza_a_aoKey)
        {
            object[] callaza_l_ao = new object[callaza_i_asKeys.Length];
            for (int i = 0; i < callaza_l_ao.Length; i++)
                callaza_l_ao[i] = CALLAZA_Values.CALLAZA_m_ToDb(callaza_a_aoKey[i], CALLAZA_m_Type(callaza_i_asKeys[i]));
            return callaza_l_ao;
        }

        private object[] CALLAZA_m_TargetKey()
        {
            if (callaza_i_aoLoadedKey != null)
                return callaza_i_aoLoadedKey;
            object[] callaza_l_ao = new object[callaza_i_asKeys.Length];
            for (int i = 0; i < callaza_l_ao.Length; i++)
                callaza_l_ao[i] = this[callaza_i_asKeys[i]];
            return CALLAZA_m_KeyValues(callaza_l_ao);
        }

        /// <summary>
        /// Runs a statement that returns at most the one row, and takes its values and key.
        /// </summary>
        private bool CALLAZA_m_Read(string callaza_a_sSql, object[] callaza_a_aoValues)
        {
            CALLAZA_m_Clear();
            using (NpgsqlCommand callaza_l_cmd = callaza_i_sboCompany.CALLAZA_m_Command(callaza_a_sSql, callaza_a_aoValues))
            using (NpgsqlDataReader callaza_l_reader = callaza_l_cmd.ExecuteReader())
            {
                if (!callaza_l_reader.Read())
                    return false;
                CALLAZA_Values.CALLAZA_m_ReadRow(callaza_l_reader, callaza_i_dcValues);
            }
            object[] callaza_l_aoKey = new object[callaza_i_asKeys.Length];
            for (int i = 0; i < callaza_l_aoKey.Length; i++)
                callaza_l_aoKey[i] = callaza_i_dcValues[callaza_i_asKeys[i]];
            callaza_i_aoLoadedKey = CALLAZA_m_KeyValues(callaza_l_aoKey);
            return true;
        }

        #endregion
    }

    /// <summary>
    /// The lines of an object: there is always a current line (a new collection holds one empty line);
    /// Add appends a line and makes it current. Lines where nothing was set are not stored.
    /// </summary>
    internal class CALLAZA_Lines : CALLAZA_TypedValues
    {
        private List<Dictionary<string, object>> callaza_i_lstLines = new List<Dictionary<string, object>> { new Dictionary<string, object>() };
        private int callaza_i_iCurrent;

        internal int CALLAZA_p_Count
        {
            get { return callaza_i_lstLines.Count; }
        }

        internal override object this[string callaza_a_sColumn]
        {
            get
            {
                object callaza_l_oValue;
                return callaza_i_lstLines[callaza_i_iCurrent].TryGetValue(callaza_a_sColumn, out callaza_l_oValue) ? callaza_l_oValue : null;
            }
            set { callaza_i_lstLines[callaza_i_iCurrent][callaza_a_sColumn] = value; }
        }

        internal double CALLAZA_m_D(string callaza_a_sColumn)
        {
            return Convert.ToDouble(this[callaza_a_sColumn], CultureInfo.InvariantCulture);
        }

        internal DateTime CALLAZA_m_T(string callaza_a_sColumn)
        {
            return this[callaza_a_sColumn] == null ? CALLAZA_Values.CALLAZA_p_NullDate : (DateTime)this[callaza_a_sColumn];
        }

        internal void CALLAZA_m_Add()
        {
            callaza_i_lstLines.Add(new Dictionary<string, object>());
            callaza_i_iCurrent = callaza_i_lstLines.Count - 1;
        }

        internal void CALLAZA_m_SetCurrentLine(int callaza_a_iLine)
        {
            if (callaza_a_iLine < 0 || callaza_a_iLine >= callaza_i_lstLines.Count)
                throw new ArgumentOutOfRangeException("LineNum", "Line " + callaza_a_iLine + " does not exist");
            callaza_i_iCurrent = callaza_a_iLine;
        }

        internal void CALLAZA_m_Delete()
        {
            callaza_i_lstLines.RemoveAt(callaza_i_iCurrent);
            if (callaza_i_lstLines.Count == 0)
                callaza_i_lstLines.Add(new Dictionary<string, object>());
            callaza_i_iCurrent = Math.Min(callaza_i_iCurrent, callaza_i_lstLines.Count - 1);
        }

        /// <summary>
        /// The lines where something was set.
        /// </summary>
        internal List<Dictionary<string, object>> CALLAZA_m_Filled()
        {
            return callaza_i_lstLines.FindAll(l => l.Count > 0);
        }

        /// <summary>
        /// Replaces the lines with the rows the query returns (one empty line when there are none).
        /// </summary>
        internal void CALLAZA_m_Load(Company callaza_a_sboCompany, string callaza_a_sSql, params object[] callaza_a_aoValues)
        {
            callaza_i_lstLines = callaza_a_sboCompany.CALLAZA_m_Atomic(() =>
            {
                List<Dictionary<string, object>> callaza_l_lst = new List<Dictionary<string, object>>();
                using (NpgsqlCommand callaza_l_cmd = callaza_a_sboCompany.CALLAZA_m_Command(callaza_a_sSql, callaza_a_aoValues))
                using (NpgsqlDataReader callaza_l_reader = callaza_l_cmd.ExecuteReader())
                    while (callaza_l_reader.Read())
                    {
                        Dictionary<string, object> callaza_l_dcLine = new Dictionary<string, object>();
                        CALLAZA_Values.CALLAZA_m_ReadRow(callaza_l_reader, callaza_l_dcLine);
                        callaza_l_lst.Add(callaza_l_dcLine);
                    }
                return callaza_l_lst;
            });
            if (callaza_i_lstLines.Count == 0)
                callaza_i_lstLines.Add(new Dictionary<string, object>());
            callaza_i_iCurrent = 0;
        }

        /// <summary>
        /// Stores the filled lines in the table under the key, numbered from 0 in the line column,
        /// in place of the lines stored there before.
        /// </summary>
        internal void CALLAZA_m_Save(Company callaza_a_sboCompany, string callaza_a_sTable, string callaza_a_sLineColumn, string[] callaza_a_asKeys, params object[] callaza_a_aoKey)
        {
            List<string> callaza_l_lstWhere = new List<string>();
            for (int i = 0; i < callaza_a_asKeys.Length; i++)
                callaza_l_lstWhere.Add(CALLAZA_Row.CALLAZA_m_Quote(callaza_a_asKeys[i]) + " = $" + (i + 1));
            callaza_a_sboCompany.CALLAZA_m_Execute("DELETE FROM " + CALLAZA_Row.CALLAZA_m_Quote(callaza_a_sTable) + " WHERE " + string.Join(" AND ", callaza_l_lstWhere), callaza_a_aoKey);
            CALLAZA_Row callaza_l_row = new CALLAZA_Row(callaza_a_sboCompany, callaza_a_sTable);
            int callaza_l_iLine = 0;
            foreach (Dictionary<string, object> callaza_l_dcLine in CALLAZA_m_Filled())
            {
                for (int i = 0; i < callaza_a_asKeys.Length; i++)
                    callaza_l_dcLine[callaza_a_asKeys[i]] = callaza_a_aoKey[i];
                callaza_l_dcLine[callaza_a_sLineColumn] = callaza_l_iLine++;
                callaza_l_row.CALLAZA_m_InsertLine(callaza_l_dcLine);
            }
        }
    }
}
