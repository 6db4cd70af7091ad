// Stand-in for the client's company-database API (namespace SAPbobsCOM): the metadata objects, which
// create the user tables and columns for real and keep the host's metadata tables OUTB, CUFD and UFD1,
// OUDO and UDO1-UDO4, and OUPT.
using System;

namespace SAPbobsCOM
{
    public enum BoYesNoEnum { tNO = 0, tYES = 1 }

    public enum BoFldSubTypes
    {
        st_None = 0, st_Address, st_Phone, st_Time, st_Rate, st_Sum, st_Price, st_Quantity, st_Percentage,
        st_Measurement, st_Link, st_Image
    }

    public enum BoUTBTableType { bott_NoObject, bott_Document, bott_DocumentLines, bott_MasterData, bott_MasterDataLines }

    public enum BoUDOObjType { boud_MasterData, boud_Document }

    public enum BoUPTOptions { bou_FullReadNone, bou_FullNone }

    /// <summary>
    /// A user table: Add creates table "@TableName" ("Code", "Name") and its OUTB row.
    /// </summary>
    public class UserTablesMD
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal UserTablesMD(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OUTB", "TableName");
        }

        public string TableName
        {
            get { return callaza_i_row.CALLAZA_m_S("TableName"); }
            set { callaza_i_row["TableName"] = value; }
        }

        public string TableDescription
        {
            get { return callaza_i_row.CALLAZA_m_S("TableDescription"); }
            set { callaza_i_row["TableDescription"] = value; }
        }

        public BoUTBTableType TableType
        {
            get { return (BoUTBTableType)callaza_i_row.CALLAZA_m_I("TableType"); }
            set { callaza_i_row["TableType"] = (int)value; }
        }

        public bool GetByKey(string TableName)
        {
            return callaza_i_row.CALLAZA_m_Load(TableName);
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                // The table gets only "Code" and "Name", whatever TableType is set, unlike the DI
                // API, which gives document and master-data tables their own system columns such
                // as DocEntry.
                callaza_i_sboCompany.CALLAZA_m_Ddl("CREATE TABLE %I (\"Code\" varchar(50) PRIMARY KEY, \"Name\" varchar(100))", "@" + TableName);
                callaza_i_row["TblNum"] = callaza_i_sboCompany.CALLAZA_m_Scalar("SELECT COALESCE(MAX(\"TblNum\"), 0) + 1 FROM \"OUTB\"");
                callaza_i_row.CALLAZA_m_Insert();
            });
        }

        public int Update()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(callaza_i_row.CALLAZA_m_Update);
        }
    }

    /// <summary>
    /// A user field: Add adds column "U_Name" of the type to the table and keeps its CUFD row and its
    /// valid values in UFD1; Update widens an alpha column and changes its default.
    /// </summary>
    public class UserFieldsMD
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;
        private int callaza_i_iStoredSize;

        internal UserFieldsMD(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "CUFD", "TableID", "FieldID");
            ValidValues = new ValidValuesMD();
        }

        public string TableName
        {
            get { return callaza_i_row.CALLAZA_m_S("TableID"); }
            set { callaza_i_row["TableID"] = value; }
        }

        public string Name
        {
            get { return callaza_i_row.CALLAZA_m_S("AliasID"); }
            set { callaza_i_row["AliasID"] = value; }
        }

        public string Description
        {
            get { return callaza_i_row.CALLAZA_m_S("Descr"); }
            set { callaza_i_row["Descr"] = value; }
        }

        public string DefaultValue
        {
            get { return callaza_i_row.CALLAZA_m_S("DefaultValue"); }
            set { callaza_i_row["DefaultValue"] = value; }
        }

        public BoFieldTypes Type
        {
            get { return (BoFieldTypes)callaza_i_row.CALLAZA_m_I("Type"); }
            set { callaza_i_row["Type"] = (int)value; }
        }

        public BoFldSubTypes SubType
        {
            get { return (BoFldSubTypes)callaza_i_row.CALLAZA_m_I("SubType"); }
            set { callaza_i_row["SubType"] = (int)value; }
        }

        public int EditSize
        {
            get { return callaza_i_row.CALLAZA_m_I("EditSize"); }
            set { callaza_i_row["EditSize"] = value; }
        }

        public ValidValuesMD ValidValues { get; private set; }

        public bool GetByKey(string TableName, int FieldID)
        {
            bool callaza_l_bFound = callaza_i_row.CALLAZA_m_Load(TableName, FieldID);
            callaza_i_iStoredSize = EditSize;
            ValidValues.callaza_i_lines.CALLAZA_m_Load(callaza_i_sboCompany,
                "SELECT \"Value\", \"Description\" FROM \"UFD1\" WHERE \"TableID\" = $1 AND \"FieldID\" = $2 ORDER BY \"IndexID\"", TableName, FieldID);
            return callaza_l_bFound;
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                callaza_i_sboCompany.CALLAZA_m_Ddl("ALTER TABLE %I ADD COLUMN %I " + CALLAZA_m_SqlType() + (DefaultValue != "" ? " DEFAULT %L" : ""),
                    TableName, "U_" + Name, DefaultValue);
                callaza_i_row["FieldID"] = callaza_i_sboCompany.CALLAZA_m_Scalar(
                    "SELECT COALESCE(MAX(\"FieldID\") + 1, 0) FROM \"CUFD\" WHERE \"TableID\" = $1", TableName);
                callaza_i_row.CALLAZA_m_Insert();
                CALLAZA_m_SaveValidValues();
            });
        }

        public int Update()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() =>
            {
                if (Type == BoFieldTypes.db_Alpha && SubType == BoFldSubTypes.st_None && EditSize > callaza_i_iStoredSize)
                    callaza_i_sboCompany.CALLAZA_m_Ddl("ALTER TABLE %I ALTER COLUMN %I TYPE " + CALLAZA_m_SqlType(), TableName, "U_" + Name);
                if (DefaultValue != "")
                    callaza_i_sboCompany.CALLAZA_m_Ddl("ALTER TABLE %I ALTER COLUMN %I SET DEFAULT %L", TableName, "U_" + Name, DefaultValue);
                else
                    callaza_i_sboCompany.CALLAZA_m_Ddl("ALTER TABLE %I ALTER COLUMN %I DROP DEFAULT", TableName, "U_" + Name);
                callaza_i_row.CALLAZA_m_Update();
                callaza_i_iStoredSize = EditSize;
                CALLAZA_m_SaveValidValues();
            });
        }

        private string CALLAZA_m_SqlType()
        {
            switch (Type)
            {
                case BoFieldTypes.db_Memo: return "text";
                case BoFieldTypes.db_Numeric: return "integer";
                case BoFieldTypes.db_Date: return SubType == BoFldSubTypes.st_Time ? "integer" : "date";
                case BoFieldTypes.db_Float: return "numeric(19, 6)";
                default: return "varchar(" + (EditSize > 0 ? EditSize : 254) + ")";
            }
        }

        private void CALLAZA_m_SaveValidValues()
        {
            ValidValues.callaza_i_lines.CALLAZA_m_Save(callaza_i_sboCompany, "UFD1", "IndexID", new[] { "TableID", "FieldID" }, TableName, callaza_i_row["FieldID"]);
        }
    }

    /// <summary>
    /// The valid values of a user field: set Value and Description on the current line, then Add.
    /// </summary>
    public class ValidValuesMD
    {
        internal CALLAZA_Lines callaza_i_lines = new CALLAZA_Lines();

        public int Count
        {
            get { return callaza_i_lines.CALLAZA_p_Count; }
        }

        public string Value
        {
            get { return callaza_i_lines.CALLAZA_m_S("Value"); }
            set { callaza_i_lines["Value"] = value; }
        }

        public string Description
        {
            get { return callaza_i_lines.CALLAZA_m_S("Description"); }
            set { callaza_i_lines["Description"] = value; }
        }

        public void SetCurrentLine(int LineNum)
        {
            callaza_i_lines.CALLAZA_m_SetCurrentLine(LineNum);
        }

        public void Add()
        {
            callaza_i_lines.CALLAZA_m_Add();
        }

        public void Delete()
        {
            callaza_i_lines.CALLAZA_m_Delete();
        }
    }

    /// <summary>
    /// A user-defined object: its OUDO row and its child tables (UDO1), find columns (UDO2), form
    /// columns (UDO3) and enhanced form columns (UDO4).
    /// </summary>
    public class UserObjectsMD
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal UserObjectsMD(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OUDO", "Code");
            ChildTables = new UserObjectMD_ChildTables();
            FindColumns = new UserObjectMD_FindColumns();
            FormColumns = new UserObjectMD_FormColumns();
            EnhancedFormColumns = new UserObjectMD_EnhancedFormColumns();
        }

        public string Code { get { return callaza_i_row.CALLAZA_m_S("Code"); } set { callaza_i_row["Code"] = value; } }
        public string Name { get { return callaza_i_row.CALLAZA_m_S("Name"); } set { callaza_i_row["Name"] = value; } }
        public string TableName { get { return callaza_i_row.CALLAZA_m_S("TableName"); } set { callaza_i_row["TableName"] = value; } }
        public string LogTableName { get { return callaza_i_row.CALLAZA_m_S("LogTableName"); } set { callaza_i_row["LogTableName"] = value; } }
        public string ExtensionName { get { return callaza_i_row.CALLAZA_m_S("ExtensionName"); } set { callaza_i_row["ExtensionName"] = value; } }
        public string MenuUID { get { return callaza_i_row.CALLAZA_m_S("MenuUID"); } set { callaza_i_row["MenuUID"] = value; } }
        public string MenuCaption { get { return callaza_i_row.CALLAZA_m_S("MenuCaption"); } set { callaza_i_row["MenuCaption"] = value; } }
        public int FatherMenuID { get { return callaza_i_row.CALLAZA_m_I("FatherMenuID"); } set { callaza_i_row["FatherMenuID"] = value; } }
        public int Position { get { return callaza_i_row.CALLAZA_m_I("Position"); } set { callaza_i_row["Position"] = value; } }
        public BoUDOObjType ObjectType { get { return (BoUDOObjType)callaza_i_row.CALLAZA_m_I("ObjectType"); } set { callaza_i_row["ObjectType"] = (int)value; } }
        public BoYesNoEnum CanCancel { get { return callaza_i_row.CALLAZA_m_YN("CanCancel"); } set { callaza_i_row.CALLAZA_m_SetYN("CanCancel", value); } }
        public BoYesNoEnum CanClose { get { return callaza_i_row.CALLAZA_m_YN("CanClose"); } set { callaza_i_row.CALLAZA_m_SetYN("CanClose", value); } }
        public BoYesNoEnum CanCreateDefaultForm { get { return callaza_i_row.CALLAZA_m_YN("CanCreateDefaultForm"); } set { callaza_i_row.CALLAZA_m_SetYN("CanCreateDefaultForm", value); } }
        public BoYesNoEnum CanDelete { get { return callaza_i_row.CALLAZA_m_YN("CanDelete"); } set { callaza_i_row.CALLAZA_m_SetYN("CanDelete", value); } }
        public BoYesNoEnum CanFind { get { return callaza_i_row.CALLAZA_m_YN("CanFind"); } set { callaza_i_row.CALLAZA_m_SetYN("CanFind", value); } }
        public BoYesNoEnum CanLog { get { return callaza_i_row.CALLAZA_m_YN("CanLog"); } set { callaza_i_row.CALLAZA_m_SetYN("CanLog", value); } }
        public BoYesNoEnum CanYearTransfer { get { return callaza_i_row.CALLAZA_m_YN("CanYearTransfer"); } set { callaza_i_row.CALLAZA_m_SetYN("CanYearTransfer", value); } }
        public BoYesNoEnum ManageSeries { get { return callaza_i_row.CALLAZA_m_YN("ManageSeries"); } set { callaza_i_row.CALLAZA_m_SetYN("ManageSeries", value); } }
        public BoYesNoEnum OverwriteDllfile { get { return callaza_i_row.CALLAZA_m_YN("OverwriteDllfile"); } set { callaza_i_row.CALLAZA_m_SetYN("OverwriteDllfile", value); } }
        public BoYesNoEnum CanArchive { get { return callaza_i_row.CALLAZA_m_YN("CanArchive"); } set { callaza_i_row.CALLAZA_m_SetYN("CanArchive", value); } }
        public BoYesNoEnum EnableEnhancedForm { get { return callaza_i_row.CALLAZA_m_YN("EnableEnhancedForm"); } set { callaza_i_row.CALLAZA_m_SetYN("EnableEnhancedForm", value); } }
        public BoYesNoEnum RebuildEnhancedForm { get { return callaza_i_row.CALLAZA_m_YN("RebuildEnhancedForm"); } set { callaza_i_row.CALLAZA_m_SetYN("RebuildEnhancedForm", value); } }
        public BoYesNoEnum UseUniqueFormType { get { return callaza_i_row.CALLAZA_m_YN("UseUniqueFormType"); } set { callaza_i_row.CALLAZA_m_SetYN("UseUniqueFormType", value); } }
        public BoYesNoEnum MenuItem { get { return callaza_i_row.CALLAZA_m_YN("MenuItem"); } set { callaza_i_row.CALLAZA_m_SetYN("MenuItem", value); } }

        public UserObjectMD_ChildTables ChildTables { get; private set; }
        public UserObjectMD_FindColumns FindColumns { get; private set; }
        public UserObjectMD_FormColumns FormColumns { get; private set; }
        public UserObjectMD_EnhancedFormColumns EnhancedFormColumns { get; private set; }

        public bool GetByKey(string Code)
        {
            bool callaza_l_bFound = callaza_i_row.CALLAZA_m_Load(Code);
            ChildTables.callaza_i_lines.CALLAZA_m_Load(callaza_i_sboCompany, "SELECT * FROM \"UDO1\" WHERE \"Code\" = $1 ORDER BY \"LineId\"", Code);
            FindColumns.callaza_i_lines.CALLAZA_m_Load(callaza_i_sboCompany, "SELECT * FROM \"UDO2\" WHERE \"Code\" = $1 ORDER BY \"LineId\"", Code);
            FormColumns.callaza_i_lines.CALLAZA_m_Load(callaza_i_sboCompany, "SELECT * FROM \"UDO3\" WHERE \"Code\" = $1 ORDER BY \"LineId\"", Code);
            EnhancedFormColumns.callaza_i_lines.CALLAZA_m_Load(callaza_i_sboCompany, "SELECT * FROM \"UDO4\" WHERE \"Code\" = $1 ORDER BY \"LineId\"", Code);
            return callaza_l_bFound;
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() => { callaza_i_row.CALLAZA_m_Insert(); CALLAZA_m_SaveLines(); });
        }

        public int Update()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(() => { callaza_i_row.CALLAZA_m_Update(); CALLAZA_m_SaveLines(); });
        }

        private void CALLAZA_m_SaveLines()
        {
            string[] callaza_l_asKey = { "Code" };
            ChildTables.callaza_i_lines.CALLAZA_m_Save(callaza_i_sboCompany, "UDO1", "LineId", callaza_l_asKey, Code);
            FindColumns.callaza_i_lines.CALLAZA_m_Save(callaza_i_sboCompany, "UDO2", "LineId", callaza_l_asKey, Code);
            FormColumns.callaza_i_lines.CALLAZA_m_Save(callaza_i_sboCompany, "UDO3", "LineId", callaza_l_asKey, Code);
            EnhancedFormColumns.callaza_i_lines.CALLAZA_m_Save(callaza_i_sboCompany, "UDO4", "LineId", callaza_l_asKey, Code);
        }
    }

    public class UserObjectMD_ChildTables
    {
        internal CALLAZA_Lines callaza_i_lines = new CALLAZA_Lines();

        public string TableName { get { return callaza_i_lines.CALLAZA_m_S("TableName"); } set { callaza_i_lines["TableName"] = value; } }
        public string LogTableName { get { return callaza_i_lines.CALLAZA_m_S("LogTableName"); } set { callaza_i_lines["LogTableName"] = value; } }
        public void Add() { callaza_i_lines.CALLAZA_m_Add(); }
        public void SetCurrentLine(int LineNum) { callaza_i_lines.CALLAZA_m_SetCurrentLine(LineNum); }
    }

    public class UserObjectMD_FindColumns
    {
        internal CALLAZA_Lines callaza_i_lines = new CALLAZA_Lines();

        public string ColumnAlias { get { return callaza_i_lines.CALLAZA_m_S("ColumnAlias"); } set { callaza_i_lines["ColumnAlias"] = value; } }
        public string ColumnDescription { get { return callaza_i_lines.CALLAZA_m_S("ColumnDescription"); } set { callaza_i_lines["ColumnDescription"] = value; } }
        public void Add() { callaza_i_lines.CALLAZA_m_Add(); }
        public void SetCurrentLine(int LineNum) { callaza_i_lines.CALLAZA_m_SetCurrentLine(LineNum); }
    }

    public class UserObjectMD_FormColumns
    {
        internal CALLAZA_Lines callaza_i_lines = new CALLAZA_Lines();

        public int SonNumber { get { return callaza_i_lines.CALLAZA_m_I("SonNumber"); } set { callaza_i_lines["SonNumber"] = value; } }
        public string FormColumnAlias { get { return callaza_i_lines.CALLAZA_m_S("FormColumnAlias"); } set { callaza_i_lines["FormColumnAlias"] = value; } }
        public string FormColumnDescription { get { return callaza_i_lines.CALLAZA_m_S("FormColumnDescription"); } set { callaza_i_lines["FormColumnDescription"] = value; } }
        public BoYesNoEnum Editable { get { return callaza_i_lines.CALLAZA_m_YN("Editable"); } set { callaza_i_lines.CALLAZA_m_SetYN("Editable", value); } }
        public void Add() { callaza_i_lines.CALLAZA_m_Add(); }
        public void SetCurrentLine(int LineNum) { callaza_i_lines.CALLAZA_m_SetCurrentLine(LineNum); }
    }

    public class UserObjectMD_EnhancedFormColumns
    {
        internal CALLAZA_Lines callaza_i_lines = new CALLAZA_Lines();

        public int ChildNumber { get { return callaza_i_lines.CALLAZA_m_I("ChildNumber"); } set { callaza_i_lines["ChildNumber"] = value; } }
        public string ColumnAlias { get { return callaza_i_lines.CALLAZA_m_S("ColumnAlias"); } set { callaza_i_lines["ColumnAlias"] = value; } }
        public string ColumnDescription { get { return callaza_i_lines.CALLAZA_m_S("ColumnDescription"); } set { callaza_i_lines["ColumnDescription"] = value; } }
        public BoYesNoEnum Editable { get { return callaza_i_lines.CALLAZA_m_YN("Editable"); } set { callaza_i_lines.CALLAZA_m_SetYN("Editable", value); } }
        public BoYesNoEnum ColumnIsUsed { get { return callaza_i_lines.CALLAZA_m_YN("ColumnIsUsed"); } set { callaza_i_lines.CALLAZA_m_SetYN("ColumnIsUsed", value); } }
        public int ColumnNumber { get { return callaza_i_lines.CALLAZA_m_I("ColumnNumber"); } set { callaza_i_lines["ColumnNumber"] = value; } }
        public void Add() { callaza_i_lines.CALLAZA_m_Add(); }
        public void SetCurrentLine(int LineNum) { callaza_i_lines.CALLAZA_m_SetCurrentLine(LineNum); }
    }

    /// <summary>
    /// One entry of the user permission tree, kept in OUPT.
    /// </summary>
    public class UserPermissionTree
    {
        private Company callaza_i_sboCompany;
        private CALLAZA_Row callaza_i_row;

        internal UserPermissionTree(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_row = new CALLAZA_Row(callaza_a_sboCompany, "OUPT", "PermissionID");
        }

        public string PermissionID { get { return callaza_i_row.CALLAZA_m_S("PermissionID"); } set { callaza_i_row["PermissionID"] = value; } }
        public string Name { get { return callaza_i_row.CALLAZA_m_S("Name"); } set { callaza_i_row["Name"] = value; } }
        public string ParentID { get { return callaza_i_row.CALLAZA_m_S("ParentID"); } set { callaza_i_row["ParentID"] = value; } }
        public BoUPTOptions Options { get { return (BoUPTOptions)callaza_i_row.CALLAZA_m_I("Options"); } set { callaza_i_row["Options"] = (int)value; } }

        public bool GetByKey(string PermissionID)
        {
            return callaza_i_row.CALLAZA_m_Load(PermissionID);
        }

        public int Add()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(callaza_i_row.CALLAZA_m_Insert);
        }

        public int Update()
        {
            return callaza_i_sboCompany.CALLAZA_m_Write(callaza_i_row.CALLAZA_m_Update);
        }
    }
}
