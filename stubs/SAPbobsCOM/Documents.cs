// Stand-in for the client's company-database API (namespace SAPbobsCOM): the business objects the
// framework creates. Journal entries (OJDT/JDT1) and goods issues (OIGE/IGE1) are posted for real,
// users (OUSR), query categories (OQCN), saved queries (OUQR) and formatted searches (CSHS) read and
// write their tables.
using System;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    public enum BoFormattedSearchActionEnum { bofsaNone, bofsaQuery, bofsaValidValues }

    /// <summary>
    /// A journal entry: Add posts the header and its filled lines, whose debit and credit must balance.
    /// </summary>
    public class JournalEntries
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal JournalEntries(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OJDT", "TransId");
            Lines = new JournalEntries_Lines();
        }

        public DateTime TaxDate { get { return (DateTime)callaza_i_row["TaxDate"]; } set { callaza_i_row["TaxDate"] = value; } }
        public DateTime ReferenceDate { get { return (DateTime)callaza_i_row["ReferenceDate"]; } set { callaza_i_row["ReferenceDate"] = value; } }
        public int Series { get { return callaza_i_row.CALLAZA_m_I("Series"); } set { callaza_i_row["Series"] = value; } }
        public string Reference { get { return callaza_i_row.CALLAZA_m_S("Reference"); } set { callaza_i_row["Reference"] = value; } }
        public string Reference2 { get { return callaza_i_row.CALLAZA_m_S("Reference2"); } set { callaza_i_row["Reference2"] = value; } }
        public string Reference3 { get { return callaza_i_row.CALLAZA_m_S("Reference3"); } set { callaza_i_row["Reference3"] = value; } }
        public string Memo { get { return callaza_i_row.CALLAZA_m_S("Memo"); } set { callaza_i_row["Memo"] = value; } }
        public string ProjectCode { get { return callaza_i_row.CALLAZA_m_S("ProjectCode"); } set { callaza_i_row["ProjectCode"] = value; } }

        public JournalEntries_Lines Lines { get; private set; }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                double callaza_l_dDebit = 0, callaza_l_dCredit = 0;
                List<Dictionary<string, object>> callaza_l_lstLines = Lines.callaza_i_lines.CALLAZA_m_Filled();
                foreach (Dictionary<string, object> callaza_l_dcLine in callaza_l_lstLines)
                {
                    object callaza_l_oAmount;
                    callaza_l_dDebit += callaza_l_dcLine.TryGetValue("Debit", out callaza_l_oAmount) ? (double)callaza_l_oAmount : 0;
                    callaza_l_dCredit += callaza_l_dcLine.TryGetValue("Credit", out callaza_l_oAmount) ? (double)callaza_l_oAmount : 0;
                }
                if (callaza_l_lstLines.Count == 0)
                    throw new InvalidOperationException("The journal entry has no lines");
                if (Math.Round(callaza_l_dDebit - callaza_l_dCredit, 6) != 0)
                    throw new InvalidOperationException("The journal entry is not balanced: debit " + callaza_l_dDebit + ", credit " + callaza_l_dCredit);

                callaza_i_row.CALLAZA_m_Insert();
                Lines.callaza_i_lines.CALLAZA_m_Save(callaza_i_sboCompany, "JDT1", "Line_ID", new[] { "TransId" }, callaza_i_row["TransId"]);
                callaza_i_sboCompany.CALLAZA_m_SetNewObjectCode(callaza_i_row["TransId"]);
            });
        }
    }

    /// <summary>
    /// The lines of a journal entry: set the current line, then Add moves to a new one.
    /// </summary>
    public class JournalEntries_Lines
    {
        internal CALLAZA_Lines callaza_i_lines = new CALLAZA_Lines();

        public string ShortName { get { return callaza_i_lines.CALLAZA_m_S("ShortName"); } set { callaza_i_lines["ShortName"] = value; } }
        public string ContraAccount { get { return callaza_i_lines.CALLAZA_m_S("ContraAccount"); } set { callaza_i_lines["ContraAccount"] = value; } }
        public double Debit { get { return callaza_i_lines.CALLAZA_m_D("Debit"); } set { callaza_i_lines["Debit"] = value; } }
        public double Credit { get { return callaza_i_lines.CALLAZA_m_D("Credit"); } set { callaza_i_lines["Credit"] = value; } }
        public double DebitSys { get { return callaza_i_lines.CALLAZA_m_D("DebitSys"); } set { callaza_i_lines["DebitSys"] = value; } }
        public double CreditSys { get { return callaza_i_lines.CALLAZA_m_D("CreditSys"); } set { callaza_i_lines["CreditSys"] = value; } }
        public string CostingCode { get { return callaza_i_lines.CALLAZA_m_S("CostingCode"); } set { callaza_i_lines["CostingCode"] = value; } }
        public string CostingCode2 { get { return callaza_i_lines.CALLAZA_m_S("CostingCode2"); } set { callaza_i_lines["CostingCode2"] = value; } }
        public string CostingCode3 { get { return callaza_i_lines.CALLAZA_m_S("CostingCode3"); } set { callaza_i_lines["CostingCode3"] = value; } }
        public string CostingCode4 { get { return callaza_i_lines.CALLAZA_m_S("CostingCode4"); } set { callaza_i_lines["CostingCode4"] = value; } }
        public string CostingCode5 { get { return callaza_i_lines.CALLAZA_m_S("CostingCode5"); } set { callaza_i_lines["CostingCode5"] = value; } }
        public string ProjectCode { get { return callaza_i_lines.CALLAZA_m_S("ProjectCode"); } set { callaza_i_lines["ProjectCode"] = value; } }
        public string Reference1 { get { return callaza_i_lines.CALLAZA_m_S("Reference1"); } set { callaza_i_lines["Reference1"] = value; } }
        public string Reference2 { get { return callaza_i_lines.CALLAZA_m_S("Reference2"); } set { callaza_i_lines["Reference2"] = value; } }
        public string AdditionalReference { get { return callaza_i_lines.CALLAZA_m_S("AdditionalReference"); } set { callaza_i_lines["AdditionalReference"] = value; } }
        public string LineMemo { get { return callaza_i_lines.CALLAZA_m_S("LineMemo"); } set { callaza_i_lines["LineMemo"] = value; } }
        public DateTime TaxDate { get { return callaza_i_lines.CALLAZA_m_T("TaxDate"); } set { callaza_i_lines["TaxDate"] = value; } }
        public int BPLID { get { return callaza_i_lines.CALLAZA_m_I("BPLID"); } set { callaza_i_lines["BPLID"] = value; } }

        public void Add()
        {
            callaza_i_lines.CALLAZA_m_Add();
        }
    }

    /// <summary>
    /// A marketing or inventory document. Goods issues (oInventoryGenExit) are posted to OIGE/IGE1,
    /// each line's total being its quantity times its price; the stand-in keeps no other type.
    /// </summary>
    public class Documents
    {
        private Company callaza_i_sboCompany;
        private BoObjectTypes callaza_i_type;
        private CALLAZA_Row callaza_i_row;

        internal Documents(Company callaza_a_sboCompany, BoObjectTypes callaza_a_type)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_type = callaza_a_type;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OIGE", "DocEntry");
            Lines = new Document_Lines();
        }

        public DateTime DocDate { get { return (DateTime)callaza_i_row["DocDate"]; } set { callaza_i_row["DocDate"] = value; } }
        public DateTime TaxDate { get { return (DateTime)callaza_i_row["TaxDate"]; } set { callaza_i_row["TaxDate"] = value; } }
        public string Reference1 { get { return callaza_i_row.CALLAZA_m_S("Reference1"); } set { callaza_i_row["Reference1"] = value; } }
        public string Reference2 { get { return callaza_i_row.CALLAZA_m_S("Reference2"); } set { callaza_i_row["Reference2"] = value; } }
        public string ManualNumber { get { return callaza_i_row.CALLAZA_m_S("ManualNumber"); } set { callaza_i_row["ManualNumber"] = value; } }
        public string Project { get { return callaza_i_row.CALLAZA_m_S("Project"); } set { callaza_i_row["Project"] = value; } }
        public string JournalMemo { get { return callaza_i_row.CALLAZA_m_S("JournalMemo"); } set { callaza_i_row["JournalMemo"] = value; } }
        public string Comments { get { return callaza_i_row.CALLAZA_m_S("Comments"); } set { callaza_i_row["Comments"] = value; } }

        public Document_Lines Lines { get; private set; }

        public int Add()
        {
            if (callaza_i_type != BoObjectTypes.oInventoryGenExit)
                return callaza_i_sboCompany.CALLAZA_m_SetError("The stand-in keeps no documents of type " + callaza_i_type);
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                List<Dictionary<string, object>> callaza_l_lstLines = Lines.callaza_i_lines.CALLAZA_m_Filled();
                if (callaza_l_lstLines.Count == 0)
                    throw new InvalidOperationException("The document has no lines");
                foreach (Dictionary<string, object> callaza_l_dcLine in callaza_l_lstLines)
                {
                    object callaza_l_oQuantity, callaza_l_oPrice;
                    callaza_l_dcLine.TryGetValue("Quantity", out callaza_l_oQuantity);
                    callaza_l_dcLine.TryGetValue("Price", out callaza_l_oPrice);
                    callaza_l_dcLine["LineTotal"] = Convert.ToDouble(callaza_l_oQuantity) * Convert.ToDouble(callaza_l_oPrice);
                }
                callaza_i_row.CALLAZA_m_Insert();
                Lines.callaza_i_lines.CALLAZA_m_Save(callaza_i_sboCompany, "IGE1", "LineNum", new[] { "DocEntry" }, callaza_i_row["DocEntry"]);
                callaza_i_sboCompany.CALLAZA_m_SetNewObjectCode(callaza_i_row["DocEntry"]);
            });
        }
    }

    public class Document_Lines
    {
        internal CALLAZA_Lines callaza_i_lines = new CALLAZA_Lines();

        public string ItemCode { get { return callaza_i_lines.CALLAZA_m_S("ItemCode"); } set { callaza_i_lines["ItemCode"] = value; } }
        public string ItemDescription { get { return callaza_i_lines.CALLAZA_m_S("ItemDescription"); } set { callaza_i_lines["ItemDescription"] = value; } }
        public double Quantity { get { return callaza_i_lines.CALLAZA_m_D("Quantity"); } set { callaza_i_lines["Quantity"] = value; } }
        public double Price { get { return callaza_i_lines.CALLAZA_m_D("Price"); } set { callaza_i_lines["Price"] = value; } }
        public double UnitPrice { get { return callaza_i_lines.CALLAZA_m_D("UnitPrice"); } set { callaza_i_lines["UnitPrice"] = value; } }
        public string AccountCode { get { return callaza_i_lines.CALLAZA_m_S("AccountCode"); } set { callaza_i_lines["AccountCode"] = value; } }
        public string CostingCode { get { return callaza_i_lines.CALLAZA_m_S("CostingCode"); } set { callaza_i_lines["CostingCode"] = value; } }
        public string ProjectCode { get { return callaza_i_lines.CALLAZA_m_S("ProjectCode"); } set { callaza_i_lines["ProjectCode"] = value; } }

        public void Add()
        {
            callaza_i_lines.CALLAZA_m_Add();
        }
    }

    /// <summary>
    /// Incoming and outgoing payments: only created, by the framework's object-permission check.
    /// </summary>
    public class Payments
    {
        /// <summary>
        /// The class has no members here, unlike the DI API's Payments object, which carries the
        /// payment's fields and Add; code can only create it.
        /// </summary>
        internal Payments() { }
    }

    /// <summary>
    /// The chart of accounts: only created, by the framework's object-permission check.
    /// </summary>
    public class ChartOfAccounts
    {
        /// <summary>
        /// The class has no members here, unlike the DI API's ChartOfAccounts object, which carries
        /// the account's fields with GetByKey and Add.
        /// </summary>
        internal ChartOfAccounts() { }
    }

    /// <summary>
    /// A company user, read from OUSR by its USERID (the signature).
    /// </summary>
    public class Users
    {
        private CALLAZA_Row callaza_i_row;

        internal Users(Company callaza_a_sboCompany)
        {
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OUSR", "USERID");
        }

        public string UserName { get { return callaza_i_row.CALLAZA_m_S("U_NAME"); } }
        public string eMail { get { return callaza_i_row.CALLAZA_m_S("eMail"); } }
        public string MobilePhoneNumber { get { return callaza_i_row.CALLAZA_m_S("MobilePhoneNumber"); } }

        public bool GetByKey(int InternalKey)
        {
            return callaza_i_row.CALLAZA_m_Load(InternalKey);
        }
    }

    /// <summary>
    /// A category of saved queries (OQCN), with its user fields.
    /// </summary>
    public class QueryCategories
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal QueryCategories(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OQCN", "CategoryId");
            UserFields = new UserFields(callaza_i_row.CALLAZA_m_UserFields());
        }

        public string Name { get { return callaza_i_row.CALLAZA_m_S("Name"); } set { callaza_i_row["Name"] = value; } }
        public string Permissions { get { return callaza_i_row.CALLAZA_m_S("Permissions"); } set { callaza_i_row["Permissions"] = value; } }
        public UserFields UserFields { get; private set; }

        public bool GetByKey(int Code)
        {
            return callaza_i_row.CALLAZA_m_Load(Code);
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                callaza_i_row.CALLAZA_m_Insert();
                callaza_i_sboCompany.CALLAZA_m_SetNewObjectCode(callaza_i_row["CategoryId"]);
            });
        }

        public int Update()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(callaza_i_row.CALLAZA_m_Update);
        }
    }

    /// <summary>
    /// A saved query (OUQR) in its category, with its user fields.
    /// </summary>
    public class UserQueries
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal UserQueries(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OUQR", "IntrnalKey");
            UserFields = new UserFields(callaza_i_row.CALLAZA_m_UserFields());
        }

        public string Query { get { return callaza_i_row.CALLAZA_m_S("Query"); } set { callaza_i_row["Query"] = value; } }
        public int QueryCategory { get { return callaza_i_row.CALLAZA_m_I("QCategory"); } set { callaza_i_row["QCategory"] = value; } }
        public string QueryDescription { get { return callaza_i_row.CALLAZA_m_S("QName"); } set { callaza_i_row["QName"] = value; } }
        public UserFields UserFields { get; private set; }

        /// <summary>
        /// The query of that key, when it is in that category.
        /// </summary>
        public bool GetByKey(int InternalKey, int QueryCategory)
        {
            if (callaza_i_row.CALLAZA_m_Load(InternalKey) && this.QueryCategory == QueryCategory)
                return true;
            callaza_i_row.CALLAZA_m_Clear();
            return false;
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                callaza_i_row.CALLAZA_m_Insert();
                callaza_i_sboCompany.CALLAZA_m_SetNewObjectCode(callaza_i_row["IntrnalKey"]);
            });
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

    /// <summary>
    /// A formatted (automatic) search on a form item or column (CSHS).
    /// </summary>
    public class FormattedSearches
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal FormattedSearches(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "CSHS", "IndexID");
        }

        public BoFormattedSearchActionEnum Action { get { return (BoFormattedSearchActionEnum)callaza_i_row.CALLAZA_m_I("Action"); } set { callaza_i_row["Action"] = (int)value; } }
        public int QueryID { get { return callaza_i_row.CALLAZA_m_I("QueryID"); } set { callaza_i_row["QueryID"] = value; } }
        public BoYesNoEnum Refresh { get { return callaza_i_row.CALLAZA_m_YN("Refresh"); } set { callaza_i_row.CALLAZA_m_SetYN("Refresh", value); } }
        public BoYesNoEnum ByField { get { return callaza_i_row.CALLAZA_m_YN("ByField"); } set { callaza_i_row.CALLAZA_m_SetYN("ByField", value); } }
        public BoYesNoEnum ForceRefresh { get { return callaza_i_row.CALLAZA_m_YN("ForceRefresh"); } set { callaza_i_row.CALLAZA_m_SetYN("ForceRefresh", value); } }
        public string FieldID { get { return callaza_i_row.CALLAZA_m_S("FieldID"); } set { callaza_i_row["FieldID"] = value; } }
        public string FormID { get { return callaza_i_row.CALLAZA_m_S("FormID"); } set { callaza_i_row["FormID"] = value; } }
        public string ItemID { get { return callaza_i_row.CALLAZA_m_S("ItemID"); } set { callaza_i_row["ItemID"] = value; } }
        public string ColumnID { get { return callaza_i_row.CALLAZA_m_S("ColID"); } set { callaza_i_row["ColID"] = value; } }

        public bool GetByKey(int Index)
        {
            return callaza_i_row.CALLAZA_m_Load(Index);
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                callaza_i_row.CALLAZA_m_Insert();
                callaza_i_sboCompany.CALLAZA_m_SetNewObjectCode(callaza_i_row["IndexID"]);
            });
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
}
