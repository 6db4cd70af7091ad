// Stand-in for the client's company-database API (namespace SAPbobsCOM): the recordset that runs the
// framework's SQL on the company's PostgreSQL connection after a small T-SQL adapter, its fields, and
// the conversions of values between the database and the host's types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Npgsql;

namespace SAPbobsCOM
{
    public enum BoFieldTypes { db_Alpha = 0, db_Memo = 1, db_Numeric = 2, db_Date = 3, db_Float = 4 }

    /// <summary>
    /// The rows of the last DoQuery, read at once, with a cursor that the Move calls set.
    /// </summary>
    public class Recordset
    {
        #region --> Private Properties

        private Company callaza_i_sboCompany;
        private List<object[]> callaza_i_lstRows = new List<object[]>();
        private int callaza_i_iPosition;
        private Fields callaza_i_sboFields = new Fields(new List<Field>());

        #endregion

        internal Recordset(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
        }

        #region --> Properties

        public Fields Fields
        {
            get { return callaza_i_sboFields; }
        }

        public int RecordCount
        {
            get { return callaza_i_lstRows.Count; }
        }

        /// <summary>
        /// True on the first row (and on an empty result).
        /// </summary>
        public bool BoF
        {
            get { return callaza_i_iPosition <= 0; }
        }

        /// <summary>
        /// True once MoveNext has gone past the last row (and on an empty result).
        /// </summary>
        public bool EoF
        {
            get { return callaza_i_iPosition >= callaza_i_lstRows.Count; }
        }

        #endregion

        #region --> Methods

        /// <summary>
        /// Runs the text through CALLAZA_TSql and keeps the rows of its last result that has columns.
        /// A failing statement throws; inside an open transaction it is undone alone.
        /// </summary>
        public void DoQuery(string QueryStr)
        {
            List<object[]> callaza_l_lstRows = new List<object[]>();
            List<Field> callaza_l_lstFields = new List<Field>();
            string callaza_l_sSql = CALLAZA_TSql.CALLAZA_m_Adapt(QueryStr);

            if (callaza_l_sSql != null)
            {
                callaza_i_sboCompany.CALLAZA_m_Atomic(() =>
                {
                    using (NpgsqlCommand callaza_l_cmd = callaza_i_sboCompany.CALLAZA_m_Command(callaza_l_sSql))
                    using (NpgsqlDataReader callaza_l_reader = callaza_l_cmd.ExecuteReader())
                    {
                        do
                        {
                            if (callaza_l_reader.FieldCount == 0)
                                continue;
                            callaza_l_lstRows = new List<object[]>();
                            callaza_l_lstFields = new List<Field>();
                            for (int i = 0; i < callaza_l_reader.FieldCount; i++)
                            {
                                int callaza_l_iColumn = i;
                                Type callaza_l_type = callaza_l_reader.GetFieldType(i);
                                callaza_l_lstFields.Add(new Field(callaza_l_reader.GetName(i),
                                    CALLAZA_Values.CALLAZA_m_FieldType(callaza_l_type, callaza_l_reader.GetDataTypeName(i)),
                                    () => CALLAZA_m_Current(callaza_l_iColumn, callaza_l_type), null));
                            }
                            while (callaza_l_reader.Read())
                            {
                                object[] callaza_l_aoRow = new object[callaza_l_reader.FieldCount];
                                callaza_l_reader.GetValues(callaza_l_aoRow);
                                callaza_l_lstRows.Add(callaza_l_aoRow);
                            }
                        }
                        while (callaza_l_reader.NextResult());
                    }
                    return 0;
                });
            }

            callaza_i_lstRows = callaza_l_lstRows;
            callaza_i_sboFields = new Fields(callaza_l_lstFields);
            callaza_i_iPosition = 0;
        }

        public void MoveFirst()
        {
            callaza_i_iPosition = 0;
        }

        public void MoveLast()
        {
            callaza_i_iPosition = Math.Max(callaza_i_lstRows.Count - 1, 0);
        }

        public void MoveNext()
        {
            if (callaza_i_iPosition < callaza_i_lstRows.Count)
                callaza_i_iPosition++;
        }

        public void MovePrevious()
        {
            if (callaza_i_iPosition > 0)
                callaza_i_iPosition--;
        }

        /// <summary>
        /// All rows as XML: one row element per row, with one child per column.
        /// </summary>
        public string GetAsXML()
        {
            StringWriter callaza_l_sw = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlWriter callaza_l_xw = XmlWriter.Create(callaza_l_sw))
            {
                callaza_l_xw.WriteStartElement("rows");
                for (int r = 0; r < callaza_i_lstRows.Count; r++)
                {
                    callaza_l_xw.WriteStartElement("row");
                    for (int i = 0; i < callaza_i_sboFields.Count; i++)
                    {
                        object callaza_l_oValue = CALLAZA_Values.CALLAZA_m_FromDb(callaza_i_lstRows[r][i], null);
                        callaza_l_xw.WriteStartElement(XmlConvert.EncodeLocalName(callaza_i_sboFields.Item(i).Name));
                        if (callaza_l_oValue is DateTime)
                            callaza_l_xw.WriteString(XmlConvert.ToString((DateTime)callaza_l_oValue, XmlDateTimeSerializationMode.Unspecified));
                        else
                            callaza_l_xw.WriteString(Convert.ToString(callaza_l_oValue, CultureInfo.InvariantCulture));
                        callaza_l_xw.WriteEndElement();
                    }
                    callaza_l_xw.WriteEndElement();
                }
                callaza_l_xw.WriteEndElement();
            }
            return callaza_l_sw.ToString();
        }

        #endregion

        private object CALLAZA_m_Current(int callaza_a_iColumn, Type callaza_a_type)
        {
            bool callaza_l_bOnRow = callaza_i_iPosition < callaza_i_lstRows.Count;
            return CALLAZA_Values.CALLAZA_m_FromDb(callaza_l_bOnRow ? callaza_i_lstRows[callaza_i_iPosition][callaza_a_iColumn] : null, callaza_a_type);
        }
    }

    /// <summary>
    /// The columns of a recordset, or the user fields of a row object; enumerable.
    /// </summary>
    public class Fields : IEnumerable
    {
        private List<Field> callaza_i_lstFields;

        internal Fields(List<Field> callaza_a_lstFields)
        {
            callaza_i_lstFields = callaza_a_lstFields;
        }

        public int Count
        {
            get { return callaza_i_lstFields.Count; }
        }

        /// <summary>
        /// By position, or by name (exact, else ignoring case); throws for an unknown one.
        /// </summary>
        public Field Item(object Index)
        {
            string callaza_l_sName = Index as string;
            if (callaza_l_sName == null)
                return callaza_i_lstFields[Convert.ToInt32(Index)];
            Field callaza_l_sboField = callaza_i_lstFields.Find(f => f.Name == callaza_l_sName)
                ?? callaza_i_lstFields.Find(f => string.Equals(f.Name, callaza_l_sName, StringComparison.OrdinalIgnoreCase));
            if (callaza_l_sboField == null)
                throw new ArgumentException("Field " + callaza_l_sName + " not found");
            return callaza_l_sboField;
        }

        public IEnumerator GetEnumerator()
        {
            return callaza_i_lstFields.GetEnumerator();
        }
    }

    /// <summary>
    /// One column: its value is read (and, for row objects, written) where its owner keeps it.
    /// </summary>
    public class Field
    {
        private Func<object> callaza_i_fnGet;
        private Action<object> callaza_i_actSet;

        internal Field(string callaza_a_sName, BoFieldTypes callaza_a_type, Func<object> callaza_a_fnGet, Action<object> callaza_a_actSet)
        {
            Name = callaza_a_sName;
            Type = callaza_a_type;
            callaza_i_fnGet = callaza_a_fnGet;
            callaza_i_actSet = callaza_a_actSet;
        }

        public string Name { get; private set; }

        public BoFieldTypes Type { get; private set; }

        public object Value
        {
            get { return callaza_i_fnGet(); }
            set
            {
                if (callaza_i_actSet == null)
                    throw new NotSupportedException("Field " + Name + " is read-only");
                callaza_i_actSet(value);
            }
        }
    }

    /// <summary>
    /// Conversions between database values and the values the host gives: text, int, double for
    /// amounts, DateTime for dates; a null comes back as the type's empty value.
    /// </summary>
    internal static class CALLAZA_Values
    {
        internal static readonly DateTime CALLAZA_p_NullDate = new DateTime(1899, 12, 30);

        internal static BoFieldTypes CALLAZA_m_FieldType(Type callaza_a_type, string callaza_a_sDataTypeName)
        {
            if (callaza_a_type == typeof(short) || callaza_a_type == typeof(int) || callaza_a_type == typeof(long))
                return BoFieldTypes.db_Numeric;
            if (callaza_a_type == typeof(decimal) || callaza_a_type == typeof(double) || callaza_a_type == typeof(float))
                return BoFieldTypes.db_Float;
            if (callaza_a_type == typeof(DateTime))
                return BoFieldTypes.db_Date;
            return callaza_a_sDataTypeName == "text" ? BoFieldTypes.db_Memo : BoFieldTypes.db_Alpha;
        }

        /// <summary>
        /// Puts the host's values of the reader's current row into the dictionary, by column name.
        /// </summary>
        internal static void CALLAZA_m_ReadRow(NpgsqlDataReader callaza_a_reader, Dictionary<string, object> callaza_a_dcValues)
        {
            for (int i = 0; i < callaza_a_reader.FieldCount; i++)
                callaza_a_dcValues[callaza_a_reader.GetName(i)] = CALLAZA_m_FromDb(callaza_a_reader.GetValue(i), callaza_a_reader.GetFieldType(i));
        }

        /// <summary>
        /// The host's value of a database value of the given column type (null: take it from the value).
        /// </summary>
        internal static object CALLAZA_m_FromDb(object callaza_a_oValue, Type callaza_a_type)
        {
            if (callaza_a_oValue == null || callaza_a_oValue is DBNull)
            {
                switch (callaza_a_type == null ? BoFieldTypes.db_Alpha : CALLAZA_m_FieldType(callaza_a_type, ""))
                {
                    case BoFieldTypes.db_Numeric: return 0;
                    case BoFieldTypes.db_Float: return 0.0;
                    case BoFieldTypes.db_Date: return CALLAZA_p_NullDate;
                    default: return "";
                }
            }
            if (callaza_a_oValue is decimal || callaza_a_oValue is float)
                return Convert.ToDouble(callaza_a_oValue);
            if (callaza_a_oValue is short || (callaza_a_oValue is long && (long)callaza_a_oValue <= int.MaxValue && (long)callaza_a_oValue >= int.MinValue))
                return Convert.ToInt32(callaza_a_oValue);
            return callaza_a_oValue;
        }

        /// <summary>
        /// The database value for a column of the given type: an empty text is null in a column
        /// that is not text; dates are read as yyyyMMdd or in the invariant culture.
        /// </summary>
        internal static object CALLAZA_m_ToDb(object callaza_a_oValue, Type callaza_a_type)
        {
            if (callaza_a_oValue == null)
                return DBNull.Value;
            if (callaza_a_type == typeof(string))
                return Convert.ToString(callaza_a_oValue, CultureInfo.InvariantCulture);
            if (callaza_a_type == typeof(byte[]))
                return callaza_a_oValue;
            string callaza_l_sValue = callaza_a_oValue as string;
            if (callaza_l_sValue != null)
            {
                DateTime callaza_l_dtm;
                if (callaza_l_sValue.Trim() == "")
                    return DBNull.Value;
                if (callaza_a_type == typeof(DateTime))
                    return DateTime.TryParseExact(callaza_l_sValue, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out callaza_l_dtm)
                        ? callaza_l_dtm : DateTime.Parse(callaza_l_sValue, CultureInfo.InvariantCulture);
            }
            if (callaza_a_oValue is Enum)
                callaza_a_oValue = Convert.ToInt32(callaza_a_oValue);
            return Convert.ChangeType(callaza_a_oValue, callaza_a_type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The only translation of the framework's T-SQL, a rule a line or two each.
    /// </summary>
    internal static class CALLAZA_TSql
    {
        private const RegexOptions callaza_i_opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex callaza_i_rxExecText = new Regex(@"^\s*EXEC(?:UTE)?\s*\(\s*N?'(.*)'\s*\)\s*;?\s*$", callaza_i_opt);
        private static readonly Regex callaza_i_rxExecName = new Regex(@"^\s*EXEC(?:UTE)?\s+([^\s(;]+)(.*?);?\s*$", callaza_i_opt);
        private static readonly Regex callaza_i_rxAnsiNulls = new Regex(@"^\s*SET\s+ANSI_NULLS\b", callaza_i_opt);
        private static readonly Regex callaza_i_rxBracket = new Regex(@"'(?:[^']|'')*'|""[^""]*""|\[([^\]]*)\]|(?-i:\b(U_\w+))", callaza_i_opt);
        private static readonly Regex callaza_i_rxDropProcedure = new Regex(@"^(\s*)DROP\s+PROC(?:EDURE)?\b", callaza_i_opt);
        private static readonly Regex callaza_i_rxDropIndex = new Regex(@"^(\s*DROP\s+INDEX\s+)\S+?\.(\S+)", callaza_i_opt);
        private static readonly Regex callaza_i_rxConvert = new Regex(@"CONVERT\s*\(\s*DATETIME\s*,\s*((?:'(?:[^']|'')*'|[^,()'])+?)\s*,\s*(?:112|120)\s*\)", callaza_i_opt);

        /// <summary>
        /// The PostgreSQL text of a T-SQL text, or null for a statement that does nothing here.
        /// </summary>
        internal static string CALLAZA_m_Adapt(string callaza_a_sSql)
        {
            // EXEC ('<text>') runs the text, its '' turned back into '.
            Match callaza_l_match = callaza_i_rxExecText.Match(callaza_a_sSql);
            if (callaza_l_match.Success)
                return CALLAZA_m_Adapt(callaza_l_match.Groups[1].Value.Replace("''", "'"));
            if (callaza_i_rxAnsiNulls.IsMatch(callaza_a_sSql))
                return null;
            // [x] outside literals becomes "x"; so does a user field U_x named without quotes, as the
            // host's names ignore case and PostgreSQL folds unquoted ones to lower case.
            string callaza_l_sSql = callaza_i_rxBracket.Replace(callaza_a_sSql, m => m.Groups[1].Success || m.Groups[2].Success ? "\"" + m.Groups[1].Value + m.Groups[2].Value + "\"" : m.Value);
            // EXEC name args runs SELECT * FROM name(args); the name keeps its case, as it is quoted.
            callaza_l_match = callaza_i_rxExecName.Match(callaza_l_sSql);
            if (callaza_l_match.Success)
                return "SELECT * FROM " + CALLAZA_m_QuoteName(callaza_l_match.Groups[1].Value) + "(" + callaza_l_match.Groups[2].Value.Trim() + ")";
            callaza_l_sSql = callaza_i_rxDropProcedure.Replace(callaza_l_sSql, "$1DROP FUNCTION");
            callaza_l_sSql = callaza_i_rxDropIndex.Replace(callaza_l_sSql, "$1$2");
            return callaza_i_rxConvert.Replace(callaza_l_sSql, "CAST($1 AS TIMESTAMP)");
        }

        private static string CALLAZA_m_QuoteName(string callaza_a_sName)
        {
            string[] callaza_l_asParts = callaza_a_sName.Split('.');
            for (int i = 0; i < callaza_l_asParts.Length; i++)
                if (!callaza_l_asParts[i].StartsWith("\""))
                    callaza_l_asParts[i] = "\"" + callaza_l_asParts[i] + "\"";
            return string.Join(".", callaza_l_asParts);
        }
    }
}
