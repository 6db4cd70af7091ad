/*
 * Loads a code-list XML file into a DataSet through its XSD schema and, for every table whose name
 * contains one of the add-on's namespace prefixes, deletes matching rows from the SAP Business One
 * user tables and then inserts the file's rows as generated SQL run through a Recordset. The
 * public delete method picks the tables, leaving out child code lists whose stored version already
 * equals the schema version, and stores that list in the shared hashtable under "CL_VCLSAL", where
 * the public insert method reads it. Both passes advance a progress counter passed by reference,
 * raise the Deleting and Inserting events, and stop between tables or rows once the cancel flag is
 * set. Each table's outcome is written to the log as an aligned line, and exceptions that reach
 * the public methods are logged, shown in a message box and turned into a false result.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;

using CALLAZA.Base.AddOn;
using CALLAZA.Base.DataSupply;
using CALLAZA.Base.Bussiness;
using CALLAZA.Base.UpgradeLog;

namespace CALLAZA.Base.CodeListSql
{
    /// <summary>
    /// One instance keeps the add-on, company and log writer given at construction; the cancel
    /// flag, message width and status texts come in through write-only properties, and the status
    /// texts stay empty unless the caller sets them before a run.
    /// </summary>
    public class CALLAZA_CodeListSQL
    {
        /// <summary>
        /// Raised once for every row actually inserted, carrying the overall counters and the
        /// per-table counts; because the row loop reads the cancel flag before each row, a handler
        /// that sets CALLAZA_p_Storno stops the import at the next row.
        /// </summary>
        public event callaza_InsertingEventHandler callaza_Inserting;
        /// <summary>
        /// Raised once per table in the delete list after its DELETE ran or failed, carrying the
        /// overall counters, the table name and the aligned result line.
        /// </summary>
        public event callaza_DeletingEventHandler callaza_Deleting;

        #region Premenné pre triedu
        /// <summary>
        /// Supplies the namespace prefixes, the business helper for data supply, version updates
        /// and integer parsing, the application used for message boxes and the culture switch
        /// before value formatting.
        /// </summary>
        private CALLAZA_AddOn callaza_i_clsAddOn;
        /// <summary>
        /// Source of the Recordset objects that run every DELETE and INSERT statement.
        /// </summary>
        private SAPbobsCOM.Company callaza_i_sboCompany;        // Objekt SAPbobsCOM.Company
        /// <summary>
        /// Read before each table and, during import, before each row; nothing in this class sets
        /// it back to false, so the caller has to clear it before starting a new run.
        /// </summary>
        private bool callaza_i_bStorno;             // Stornovanie operácie

        /// <summary>
        /// Width handed to CALLAZA_m_AlignMessage for every table result line.
        /// </summary>
        private int callaza_i_iProcessMessageWidth; // Šírka procesného hlásenia

        /// <summary>
        /// Writer shared with the caller; it is passed to every log call, so both passes write into
        /// the same log.
        /// </summary>
        private StreamWriter callaza_i_swLog;       // Informácie logovania

        /// <summary>
        /// Pomocná trieda pre CALLAZA_CodeListSQL
        /// Prefix namespace (aplikácie pre ktorú sa dáta generujú)
        /// </summary>
        private string 
            callaza_i_sPrefixNamespace = "";

        /// <summary>
        /// Pomocná trieda pre CALLAZA_CodeListSQL
        /// Prefix namespace 2 (aplikácie pre ktorú sa dáta generujú)
        /// </summary>
        private string
            callaza_i_sPrefixNamespace2 = "";

        /// <summary>
        /// Pomocná trieda pre CALLAZA_CodeListSQL
        /// Chybové hlásenie
        /// </summary>
        private string callaza_i_sErrMsg = string.Empty;
 
        /// <summary>
        /// Pomocná trieda pre CALLAZA_CodeListSQL
        /// Reťazec pomocného textu na vzdialenosť textu
        /// </summary>
        private string 
            callaza_i_sDistance = "\t..... ";

        /// <summary>
        /// Pomocná trieda pre CALLAZA_CodeListSQL
        /// Text pomocného textu pri úspešom vykonaní kroku
        /// </summary>
        private String
            callaza_i_sGenOK = "";

        /// <summary>
        /// Pomocná trieda pre CALLAZA_CodeListSQL
        /// Text pomocného textu pri chybnom vykonaní kroku
        /// </summary>
        private String
            callaza_i_sGenChyba = "";

        /// <summary>
        /// Pomocná trieda pre CALLAZA_CodeListSQL
        /// Text pomocného textu pri stornovani vykonania kroku
        /// </summary>
        private String
            callaza_i_sGenStorno = "";

        private enum callaza_EnumSqlOperation
        {
            Insert,
            Delete
        }
        #endregion

        #region Inicializácia triedy
        /// <summary>
        /// The prefixes are copied once here, so a prefix changed on the add-on later is not seen
        /// by this instance, and they decide which tables both passes touch.
        /// </summary>
        public CALLAZA_CodeListSQL(CALLAZA_AddOn callaza_a_clsAddOn, SAPbobsCOM.Company callaza_a_sboCompany, ref StreamWriter callaza_a_swLog)
        {
            this.callaza_i_clsAddOn = callaza_a_clsAddOn;

            this.callaza_i_sboCompany = callaza_a_sboCompany;
            this.callaza_i_swLog = callaza_a_swLog;

            this.callaza_i_sPrefixNamespace = this.callaza_i_clsAddOn.CALLAZA_p_PrefixNamespace;
            // When this second prefix is empty, only table names containing the first prefix are
            // processed.
            this.callaza_i_sPrefixNamespace2 = this.callaza_i_clsAddOn.CALLAZA_p_PrefixNamespace2;
        }
        #endregion

        #region CALLAZA Properties
        /// <summary>
        /// Nastavuje storno
        /// </summary>
        public bool CALLAZA_p_Storno
        {
            set
            {
                // Can also be set from an event handler during a run; the pass stops at its next
                // check of the flag.
                this.callaza_i_bStorno = value;
            }
        }

        /// <summary>
        /// Nastavuje šírku procesného hlásenia
        /// </summary>
        public int CALLAZA_p_ProcessMessageWidth
        {
            set
            {
                // Used when log lines are aligned, so it should be set before either public method
                // is called.
                this.callaza_i_iProcessMessageWidth = value;
            }
        }

        /// <summary>
        /// Nastavuje text všeobecný text OK
        /// </summary>
        public String CALLAZA_p_GenOK
        {
            set
            {
                // Appended after the table name on lines for tables that finished without cancel
                // or error.
                this.callaza_i_sGenOK = value;
            }
        }

        /// <summary>
        /// Nastavuje text všeobecný text Chyba
        /// </summary>
        public String CALLAZA_p_GenChyba
        {
            set
            {
                // Appended on lines for tables that failed or were cancelled midway.
                this.callaza_i_sGenChyba = value;
            }
        }

        /// <summary>
        /// Nastavuje text všeobecný text Storno
        /// </summary>
        public String CALLAZA_p_GenStorno
        {
            set
            {
                // Written to the log and shown in a message box when a public method ends with the
                // cancel flag set.
                this.callaza_i_sGenStorno = value;
            }
        }
        #endregion

        #region Verejný metódy triedy
        /// <summary>
        /// Vymaže tabuľky z SQL
        /// </summary>
        /// <param name="callaza_a_htTemp">HashTable - pomocná premená</param>
        /// <param name="callaza_a_sUserFieldName">Používateľské pole ktoré sa kontroluje pri vymazaní</param>
        /// <param name="callaza_a_sOnlyWithFlag">Vymazať len záznamy ktoré obsahujú vo vstupnom poli - reťazec</param>
        /// <param name="callaza_a_iMaxCounter">Max pre progressbar</param>
        /// <param name="callaza_a_iIncrementCount">Krok pre progressbar</param>
        /// <returns></returns>
        public bool CALLAZA_m_DeleteCodeListFromSQL(Hashtable callaza_a_htTemp, string callaza_a_sUserFieldName, string callaza_a_sOnlyWithFlag, int callaza_a_iMaxCounter, ref int callaza_a_iIncrementCount)
        {
            // Stays false when an exception or a cancel ends the run, so true means every selected
            // table was processed without error.
            bool bRes = false;

            DataSet dsCodeList = null;
            try
            {
                CALLAZA_UpgradeLog.CALLAZA_m_StartLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, callaza_a_htTemp, "CODE LIST - DELETE");

                // The hashtable has to hold the paths "CL_XSD" and "CL_XML" and the bool "MAIN"; a
                // missing key yields null, and the ToString call or the bool cast then throws into
                // the catch below, which shows the message.
                string sxFileXsd = callaza_a_htTemp["CL_XSD"].ToString();
                string sxFileXml = callaza_a_htTemp["CL_XML"].ToString();

                dsCodeList = new DataSet();
                // The schema is read first so the XML rows get the XSD column types, and those
                // types choose how each value is written into the INSERT statements.
                dsCodeList.ReadXmlSchema(sxFileXsd);
                dsCodeList.ReadXml(sxFileXml);

                ArrayList alAllTables = new ArrayList();

                DataTable dtChildCodeLists = null;
                // For the main code list no version check is made, so every prefixed table goes
                // into the delete list.
                if (!(bool)callaza_a_htTemp["MAIN"])
                {
                    // Child version list whose rows name a table in U_CALLAZA_TABCL and its
                    // installed version in U_CALLAZA_VCL.
                    dtChildCodeLists = (DataTable)callaza_a_htTemp["CL_VCLSDT"];
                }

                DataRow[] xdrVclsCL = null;
                // Per-table schema rows with SboTable, Version and Records; if the file has no
                // SubCodeList table this is null, and the Select below throws as soon as the child
                // list has rows.
                DataTable dtSchemaCL = dsCodeList.Tables["SubCodeList"];
                DataRow[] drSchemaCL = null;
                bool bInsert = false;

                //Výstavba zoznamu tabuľiek, ktoré sa budú v SQL mazať
                foreach (DataTable dt in dsCodeList.Tables)
                {
                    // A table is kept when its name contains the first prefix, or failing that,
                    // when the second prefix is set and contained; for prefix "ABC" the table
                    // "ABC_UNITS_1" is kept while "SubCodeList" is skipped.
                    if (dt.TableName.IndexOf(callaza_i_sPrefixNamespace) == -1)
                    {
                        if (callaza_i_sPrefixNamespace2 != "")
                        {
                            if (dt.TableName.IndexOf(callaza_i_sPrefixNamespace2) == -1)
                            {
                                continue; // cyklus znova
                            }
                        }
                        else
                        {
                            continue; // cyklus znova
                        }
                    }

                    // A prefixed table is processed unless the version check below finds it
                    // current.
                    bInsert = true;

                    if (dtChildCodeLists != null && dtChildCodeLists.Rows.Count > 0)
                    {
                        // Looks up the installed version for this table; no match leaves it in the
                        // list.
                        xdrVclsCL = dtChildCodeLists.Select("U_CALLAZA_TABCL='" + dt.TableName + "'");

                        //Kontrolujem sa o verziách druhotných zoznamov
                        drSchemaCL = dtSchemaCL.Select("SboTable='" + dt.TableName + "'");

                        if (drSchemaCL != null && drSchemaCL.Length > 0)
                        {
                            if (xdrVclsCL.Length > 0)
                            {
                                // Equal versions mean the table is already current, so it is left
                                // out of both delete and insert, and its whole share of progress
                                // is credited up front as Records plus one, one step for its
                                // delete and one per row; Records "25" advances the counter by 26.
                                if (xdrVclsCL[0]["U_CALLAZA_VCL"].ToString() == drSchemaCL[0]["Version"].ToString())
                                {
                                    bInsert = false;

                                    // zber informácii pre progressbar
                                    callaza_a_iIncrementCount = callaza_a_iIncrementCount + this.callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ParseInt(drSchemaCL[0]["Records"].ToString()) + 1;
                                }
                            }
                        }
                    }

                    if (bInsert)
                    {
                        alAllTables.Add(dt.TableName);
                    }
                }

                // The same table list is kept in the hashtable for CALLAZA_m_InsertCodeListToSQL. So
                // delete must run before insert on the same hashtable, or the insert finds no
                // list.
                callaza_a_htTemp["CL_VCLSAL"] = alAllTables; // uloženie zoznamu tabuliek na mazanie

                // The private overload runs the DELETE statements for the chosen tables and keeps
                // the counter moving.
                bRes = this.CALLAZA_m_DeleteCodeListFromSQL(
                    dsCodeList,
                    alAllTables,
                    callaza_a_sUserFieldName,
                    callaza_a_sOnlyWithFlag,
                    callaza_a_iMaxCounter,
                    ref callaza_a_iIncrementCount);

                // A cancel during the pass overrides whatever the pass returned, so the caller
                // always gets false after a cancel.
                if (this.callaza_i_bStorno)
                {
                    bRes = false;
                    CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, this.callaza_i_sGenStorno);

                    this.callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(
                        this.callaza_i_sGenStorno,
                        1,
                        "", "", "");
                }
            }
            catch (Exception e)
            {
                // Catches failures in reading the files, in the hashtable casts and anything
                // rethrown by the private overload; a failure in a single table's DELETE is
                // handled inside the overload and does not land here.
                bRes = false;
                CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, e.Message);

                this.callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(
                    e.Message,
                    1,
                    "", "", "");
            }
            finally
            {
                if (dsCodeList != null)
                {
                    dsCodeList.Dispose(); dsCodeList = null;
                }
                GC.Collect();
            }

            return bRes;
        }

        /// <summary>
        /// Vloží tabuľky do SQL
        /// </summary>
        /// <param name="callaza_a_htTemp">HashTable - pomocná premená</param>
        /// <param name="callaza_a_iMaxCounter">Max pre progressbar</param>
        /// <param name="callaza_a_iIncrementCount">Krok pre progressbar</param>
        /// <returns></returns>
        public bool CALLAZA_m_InsertCodeListToSQL(Hashtable callaza_a_htTemp, int callaza_a_iMaxCounter, ref int callaza_a_iIncrementCount)
        { 
            bool bRes = false;

            DataSet dsCodeList = null;
            try
            {
                CALLAZA_UpgradeLog.CALLAZA_m_StartLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, callaza_a_htTemp, "CODE LIST - IMPORT");

                // Only the schema is read here; the XML itself is read inside the private overload
                // from the "CL_XML" path.
                string sxFileXsd = callaza_a_htTemp["CL_XSD"].ToString();

                dsCodeList = new DataSet();
                dsCodeList.ReadXmlSchema(sxFileXsd);

                ArrayList alTablesToInsert = new ArrayList();
                // The fresh list is replaced at once by the one the delete pass stored; if that
                // pass never ran, the value is null and the first Contains call throws into the
                // catch below.
                alTablesToInsert = (ArrayList)callaza_a_htTemp["CL_VCLSAL"];

                bRes = this.CALLAZA_m_InsertCodeListToSQL(dsCodeList, callaza_a_htTemp, 
                    alTablesToInsert, 
                    callaza_a_iMaxCounter,
                    ref callaza_a_iIncrementCount);

                // As in the delete method, a cancel seen at the end makes the result false and
                // shows the cancel text.
                if (this.callaza_i_bStorno)
                {
                    bRes = false;
                    CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, this.callaza_i_sGenStorno);

                    this.callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(
                        this.callaza_i_sGenStorno,
                        1,
                        "", "", "");
                }
            }
            catch (Exception e)
            {
                // Exceptions from reading the schema or XML and anything rethrown by the private
                // overload end here; single-table failures are caught and logged inside the
                // overload.
                bRes = false;
                CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, e.Message);

                this.callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(
                    e.Message,
                    1,
                    "", "", "");
            }
            finally
            {
                if (dsCodeList != null)
                {
                    dsCodeList.Dispose(); dsCodeList = null;
                }
                GC.Collect();
            }

            return bRes;
        }
        #endregion

        #region Interné metódy triedy
        /// <summary>
        /// Metóda zmaže celé zoznamy zo SQL
        /// </summary>
        /// <param name="callaza_a_dsCodeList">Dataset zoznamov</param>
        /// <param name="callaza_a_alTablesToDelete">ArrayList tabuliek na mazanie</param>
        /// <param name="callaza_a_sUserFieldName">Používateľské pole ktoré sa kontroluje pri vymazaní</param>
        /// <param name="callaza_a_sOnlyWithFlag">Vymazať len záznamy ktoré obsahujú vo vstupnom poli - reťazec</param>
        /// <param name="callaza_a_iMaxCounter">Max pre progressbar</param>
        /// <param name="callaza_a_iIncrementCount">Krok pre progressbar</param>
        /// <returns></returns>
        private bool CALLAZA_m_DeleteCodeListFromSQL(
            DataSet callaza_a_dsCodeList, 
            ArrayList callaza_a_alTablesToDelete, 
            string callaza_a_sUserFieldName,
            string callaza_a_sOnlyWithFlag,
            int callaza_a_iMaxCounter,
            ref int callaza_a_iIncrementCount)
        {
            // Set to true only at the end, when no table failed and no cancel happened.
            bool bRes = false;

            // The overall maximum and the running count are copied into long values for the event
            // arguments.
            long lAllRows = callaza_a_iMaxCounter;
            long lDoneRows = callaza_a_iIncrementCount;
            string sTableName = "";

            string sMsg = "";
            bool bError = false;

            try
            {
                string sSqlCommand = "";

                // One Recordset is reused for every table's DELETE.
                SAPbobsCOM.Recordset boRecordSet = (SAPbobsCOM.Recordset)this.callaza_i_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

                #region Prechádzanie dataset-u a mazanie záznamov
                // Tables run in DataSet order, not list order, and list names that are missing
                // from the DataSet are ignored.
                foreach (DataTable dt in callaza_a_dsCodeList.Tables)
                {
                    if (callaza_a_alTablesToDelete.Contains(dt.TableName))
                    {
                        // Cancel is checked once per table, before its DELETE, so remaining tables
                        // are not processed.
                        if (this.callaza_i_bStorno == true) // Control Break
                        {
                            bRes = false;
                            break;
                        }

                        sTableName = dt.TableName;

                        try
                        {
                            // Deletes only rows whose user field equals the flag when the table in
                            // the file has that column, otherwise the whole table.
                            sSqlCommand = this.CALLAZA_m_GetSqlDeleteCommand(dt, callaza_a_sUserFieldName, callaza_a_sOnlyWithFlag);
                            boRecordSet.DoQuery(sSqlCommand);

                            sMsg = CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(
                              this.callaza_i_swLog,
                              this.callaza_i_clsAddOn,
                              this.callaza_i_iProcessMessageWidth,
                              "" + sTableName + this.callaza_i_sDistance + this.callaza_i_sGenOK, // textové vybavenie odsadenia textu
                              this.callaza_i_sDistance); // textové vybavenie odsadenia textu
                        }
                        catch 
                        {
                            // A failing table is marked and logged with the method name, but the
                            // loop goes on to the next table.
                            bError = true;
                            sMsg = CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(
                              this.callaza_i_swLog,
                              this.callaza_i_clsAddOn,
                              this.callaza_i_iProcessMessageWidth,
                              "" + sTableName + this.callaza_i_sDistance + this.callaza_i_sGenChyba, // textové vybavenie odsadenia textu
                              this.callaza_i_sDistance); // textové vybavenie odsadenia textu

                            CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, "DeleteCodeListFromSQL");
                        }

                        // One step per table whether it succeeded or failed, matching the one step
                        // credited per table that the version check left out.
                        callaza_a_iIncrementCount = callaza_a_iIncrementCount + 1;
                        lDoneRows = callaza_a_iIncrementCount;
                        this.CALLAZA_m_OnDeleting(new CALLAZA_DeletingEventArgs(lAllRows, lDoneRows, sTableName, sMsg));
                    }
                }
                #endregion

                // A table that failed makes the delete false, after the remaining tables ran.
                if (this.callaza_i_bStorno == false && bError == false)
                {
                    bRes = true;
                }
            }
            catch (Exception e)
            {
                // Passes the exception on to the public method, which logs it and shows it.
                throw e;
            }

            return bRes;
        }

        /// <summary>
        /// Metóda vloží celé zoznamy do SQL
        /// </summary>
        /// <param name="callaza_a_dsCodeList">Dataset zoznamov</param>
        /// <param name="callaza_a_htTemp">HashTable - pomocná premená</param>
        /// <param name="callaza_a_alTablesToInsert">Vloženie tabuľiek do SQL - Zoznam</param>
        /// <param name="callaza_a_iMaxCounter">Max pre progressbar</param>
        /// <param name="callaza_a_iIncrementCount">Krok pre progressbar</param>
        /// <returns></returns>
        private bool CALLAZA_m_InsertCodeListToSQL(DataSet callaza_a_dsCodeList, Hashtable callaza_a_htTemp, ArrayList callaza_a_alTablesToInsert, int callaza_a_iMaxCounter, ref int callaza_a_iIncrementCount)
        {
            // Set to true only at the end, when no table failed and no cancel happened.
            bool bRes = false;

            long lAllRows = callaza_a_iMaxCounter;
            long lDoneRows = callaza_a_iIncrementCount;
            string sTableName = "";
            string sTableNameDone = "";
            // Per-table counters that go into the Inserting event; the done count holds only rows
            // actually inserted.
            long lTableRowsDone = 0;
            long lTableRowsAll = 0;

            string sMsg = "";
            string sInsHeader = "";

            string sInsVal = "";
            string sSqlCommand = "";

            CALLAZA_DataSupply clsDataSupply = null;
            bool bExist = false;
            bool bError = false;

            try
            {
                #region Nastavenie objektov a premenných
                SAPbobsCOM.Recordset boRecordSet;

                string sxFileCL = callaza_a_htTemp["CL_XML"].ToString();
                // Fills the DataSet that already holds the schema, so the rows get the XSD column
                // types.
                callaza_a_dsCodeList.ReadXml(sxFileCL); // Načítanie xml súboru

                // One Recordset runs every INSERT and is reused across tables.
                boRecordSet = (SAPbobsCOM.Recordset)this.callaza_i_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

                // Read again here so that, for a child code list, the schema version of each
                // imported table can be saved afterwards.
                DataTable dtSchemaCL = callaza_a_dsCodeList.Tables["SubCodeList"];
                DataRow[] drSchemaCL = null;
                #endregion

                #region Prechádzanie dataset-u a vkladanie záznamov
                // Tables run in DataSet order; only names found in the list stored by the delete
                // pass are imported.
                foreach (DataTable dt in callaza_a_dsCodeList.Tables)
                {
                    if (callaza_a_alTablesToInsert.Contains(dt.TableName))
                    {
                        // Cancel between tables; the row loop below carries its own check.
                        if (this.callaza_i_bStorno == true) // Control Break
                        {
                            bRes = false;
                            break;
                        }

                        // Built once per table; it lists the columns in DataTable order, which the
                        // values for each row follow as well.
                        sInsHeader = this.CALLAZA_m_GetSqlInsertHeader(dt);

                        sTableName = dt.TableName;
                        lTableRowsAll = dt.Rows.Count;
                        lTableRowsDone = 0;

                        try
                        {
                            // The previous table's data supply is released before the next one is read.
                            if (clsDataSupply != null)
                            {
                                clsDataSupply.Dispose(); clsDataSupply = null;
                            }

                            // Načítanie existujúcich dát pre dt a uloženie do premennej
                            if (dt.Columns.Contains("U_" + this.callaza_i_sPrefixNamespace + "CALLAZA"))
                            {
                                bExist = true;

                                sSqlCommand = this.CALLAZA_m_GetSqlSelectCommand(
                                        dt,
                                        "U_" + this.callaza_i_sPrefixNamespace + "CALLAZA",
                                        "DFD");

                                // Získanie dát pre import (iba) záznamov
                                clsDataSupply = this.callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(sSqlCommand);
                            }
                            else if (this.callaza_i_sPrefixNamespace2 != "" && dt.Columns.Contains("U_" + this.callaza_i_sPrefixNamespace2 + "CALLAZA"))
                            {
                                bExist = true;

                                sSqlCommand = this.CALLAZA_m_GetSqlSelectCommand(
                                        dt,
                                        "U_" + this.callaza_i_sPrefixNamespace2 + "CALLAZA",
                                        "DFD");

                                // Získanie dát pre import (iba) záznamov
                                clsDataSupply = this.callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(sSqlCommand);
                            }
                            else
                            {
                                // Without such a column no existing data is loaded and every row
                                // of the table is inserted.
                                bExist = false;

                                sSqlCommand = "";
                                clsDataSupply = null;
                            }
 
                            // Breaking here leaves only the row loop; the outer loop then stops at
                            // its own check before the next table.
                            foreach (DataRow dr in dt.Rows)
                            {
                                if (this.callaza_i_bStorno == true) // Control Break
                                {
                                    bRes = false;
                                    break;
                                }

                                // A row is inserted only when the table has no prefix "CALLAZA"
                                // column, or when no existing record carries the same key value.
                                // Rows that are skipped do not advance the progress counter.
                                if (bExist == false || (bExist == true && this.CALLAZA_m_ExistRecord(ref clsDataSupply, dt, dr) == false))
                                {
                                    sInsVal = this.CALLAZA_m_GetSqlInsertValues(dr);

                                    sSqlCommand = sInsHeader + sInsVal;
                                    // One statement per row, so a table of 40 rows that are all
                                    // new runs 40 INSERTs and raises 40 events.
                                    boRecordSet.DoQuery(sSqlCommand);

                                    lTableRowsDone++;

                                    callaza_a_iIncrementCount = callaza_a_iIncrementCount + 1;
                                    lDoneRows = callaza_a_iIncrementCount;
                                    this.CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(lAllRows, lDoneRows, sTableName, sTableNameDone, lTableRowsAll, lTableRowsDone));
                                }
                            }

                            if (this.callaza_i_bStorno == false)
                            {
                                // The line shows how many rows this table actually inserted, for
                                // example "ABC_UNITS_1 : 12" followed by the OK text.
                                sMsg = CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(
                                    this.callaza_i_swLog,
                                    this.callaza_i_clsAddOn,
                                    this.callaza_i_iProcessMessageWidth,
                                    "" + sTableName + " : " + lTableRowsDone.ToString() + this.callaza_i_sDistance + this.callaza_i_sGenOK, // textové vybavenie odsadenia textu
                                    this.callaza_i_sDistance); // textové vybavenie odsadenia textu

                                // For a child code list the table's schema version is saved under
                                // the add-on code through CALLAZA_m_UpdateVCLS; this happens only
                                // when the table finished without cancel or exception.
                                if ((bool)callaza_a_htTemp["MAIN"] == false)
                                {
                                    drSchemaCL = dtSchemaCL.Select("SboTable='" + dt.TableName + "'");

                                    if (drSchemaCL != null && drSchemaCL.Length > 0)
                                    {
                                        this.callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_UpdateVCLS(
                                            this.callaza_i_clsAddOn.CALLAZA_p_AddOnCode,
                                            dt.TableName,
                                            drSchemaCL[0]["Version"].ToString());
                                    }
                                }
                            }
                            else
                            {
                                // Cancelled midway: the rows inserted so far stay counted on the
                                // error line and no version is saved.
                                sMsg = CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(
                                    this.callaza_i_swLog,
                                    this.callaza_i_clsAddOn,
                                    this.callaza_i_iProcessMessageWidth,
                                    "" + sTableName + " : " + lTableRowsDone.ToString() + this.callaza_i_sDistance + this.callaza_i_sGenChyba, // textové vybavenie odsadenia textu
                                    this.callaza_i_sDistance); // textové vybavenie odsadenia textu
                            }
                        }
                        catch (Exception e)
                        {
                            // A failing SELECT or INSERT ends this table at that row; rows
                            // inserted before it stay counted, no version is saved, and the loop
                            // continues with the next table.
                            bError = true;
                            sMsg = CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(
                                this.callaza_i_swLog,
                                this.callaza_i_clsAddOn,
                                this.callaza_i_iProcessMessageWidth,
                                "" + sTableName + " : " + lTableRowsDone.ToString() + this.callaza_i_sDistance + this.callaza_i_sGenChyba, // textové vybavenie odsadenia textu
                                this.callaza_i_sDistance); // textové vybavenie odsadenia textu
                            CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(this.callaza_i_swLog, this.callaza_i_clsAddOn, e.Message);
                        }
                    }
                }

                // A table that failed makes the import false, after the remaining tables ran.
                if (this.callaza_i_bStorno == false && bError == false)
                {
                    bRes = true;
                }
                #endregion

            }
            catch (Exception e)
            {
                // Passes the exception on to the public method, which logs it and shows it.
                throw e;
            }
            finally
            {
                // Releases the last table's data supply, also when an exception leaves the method.
                if (clsDataSupply != null)
                {
                    clsDataSupply.Dispose();
                }
            }

            return bRes;
        }
        #endregion

        #region Spoločné metódy triedy
        /// <summary>
        /// Rozhranie pre odoslanie udalosti zmeny na zoznam volajúcej aplikácie
        /// </summary>
        /// <param name="callaza_EventArgs"></param>
        private void CALLAZA_m_OnInserting(CALLAZA_InsertingEventArgs callaza_EventArgs)
        {
            // With no subscribers nothing is raised and the import goes on.
            if (this.callaza_Inserting != null)
            {
                this.callaza_Inserting(this, callaza_EventArgs);
            }
        }

        /// <summary>
        /// Rozhranie pre odoslanie udalosti zmeny na zoznam volajúcej aplikácie
        /// </summary>
        /// <param name="callaza_EventArgs"></param>
        private void CALLAZA_m_OnDeleting(CALLAZA_DeletingEventArgs callaza_EventArgs)
        {
            // With no subscribers nothing is raised and the delete goes on.
            if (this.callaza_Deleting != null)
            {
                this.callaza_Deleting(this, callaza_EventArgs);
            }
        }

        /// <summary>
        /// Metóda konvertuje objekt typu DateTime na reťazec SQL DateTime
        /// </summary>
        /// <param name="callaza_a_dtDateTime">Objekt typu DateTime</param>
        /// <returns>Vráti reťazcový objekt v SQL DateTime</returns>
        private string CALLAZA_m_ConvertToSqlDateTime(DateTime callaza_a_dtDateTime)
        {
            string sDateTimeInString = callaza_a_dtDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            sDateTimeInString = "CONVERT(DATETIME,'" + sDateTimeInString + "',120)";

            return sDateTimeInString;
        }

        /// <summary>
        /// Metóda konvertuje objekt typu DateTime na reťazec SQL Date
        /// </summary>
        /// <param name="callaza_a_dtDateTime">Objekt typu DateTime</param>
        /// <returns>Vráti reťazcový objekt v SQL Date</returns>
        private string CALLAZA_m_ConvertToSqlDate(DateTime callaza_a_dtDateTime)
        {
            // Only year, month and day are kept, so any time of day is dropped; style 112 tells
            // SQL Server that the text is in yyyymmdd form.
            string sDateTimeInString = callaza_a_dtDateTime.ToString("yyyyMMdd");
            sDateTimeInString = "CONVERT(DATETIME,'" + sDateTimeInString + "',112)";

            return sDateTimeInString;
        }

        /// <summary>
        /// Vráti reťazec SQL príkazu INSERT hlavičky podľa jednej tabuľky z DataTable
        /// </summary>
        /// <param name="callaza_a_dtCodeList">DataTable</param>
        /// <returns></returns>
        private string CALLAZA_m_GetSqlInsertHeader(DataTable callaza_a_dtCodeList)
        {
            // Builds the column list for a table; for "ABC_UNITS_1" with columns Code and Name the
            // result is INSERT INTO "@ABC_UNITS" ( "Code", "Name").
            string sSql = "";

            try
            {
                string sTableName = callaza_a_dtCodeList.TableName;
                // The trailing suffix is cut from the name, and the "@" in front matches how
                // Business One names user tables.
                this.CALLAZA_m_GetValidTableName(ref sTableName);
                sSql = "INSERT INTO \"@" + sTableName + "\" (";
               
                foreach (DataColumn dc in callaza_a_dtCodeList.Columns)
                {
                    // The last column closes the parenthesis instead of adding a comma, and
                    // CALLAZA_m_GetSqlInsertValues does the same with the values, so both lists
                    // line up.
                    if(callaza_a_dtCodeList.Columns.IndexOf(dc.ColumnName) < callaza_a_dtCodeList.Columns.Count - 1)
                    {
                        sSql = sSql + " \"" + dc.ColumnName + "\",";
                    }
                    else
                    {
                        sSql = sSql + " \"" + dc.ColumnName + "\")";
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return sSql;
        }

        /// <summary>
        /// Vráti reťazec SQL príkazu INSERT podľa jedného záznamu z DataRow
        /// </summary>
        /// <param name="callaza_a_drCodeList">DataRow</param>
        /// <returns></returns>
        private string CALLAZA_m_GetSqlInsertValues(DataRow callaza_a_drCodeList)
        {
            // Each column adds its own leading space and its trailing comma or closing
            // parenthesis; a row with Code "it's" and a null Name gives " VALUES ( N'it''s',
            // null)".
            string sSql = " VALUES (";

            try
            {
                foreach (DataColumn dc in callaza_a_drCodeList.Table.Columns)
                {
                    sSql = sSql + this.CALLAZA_m_GetValueFromColumn(callaza_a_drCodeList, dc);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return sSql;
        }

        /// <summary>
        /// Returns one column's SQL literal together with its separator, chosen by the column's
        /// type and by whether it is the last column.
        /// </summary>
        private string CALLAZA_m_GetValueFromColumn(DataRow callaza_a_drCodeList, DataColumn callaza_a_dcCodeList)
        {
            string sColumnValue = "";

            try
            {
                // Called before the numeric ToString calls below, which format according to the
                // current culture.
                this.callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS(); // Nastavenie prostredia numerických formátov

                // DBNull becomes the literal null, whatever the column type.
                if (callaza_a_drCodeList[callaza_a_dcCodeList.ColumnName] != DBNull.Value)
                {
                    #region String
                    if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.String"))
                    {
                        sColumnValue = callaza_a_drCodeList[callaza_a_dcCodeList.ColumnName].ToString();

                        // Quotes are doubled so the value stays inside its SQL string literal, for
                        // example "it's" becomes "it''s".
                        if (sColumnValue.IndexOf("'") != -1) // Zdvojenie apostrofov
                        {
                            sColumnValue = sColumnValue.Replace("'", "''");
                        }
                    }
                    #endregion

                    #region Numeric - Nastaviť prostredie pre numerickú hodnotu (desatinné číslo)
                    if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.Int32"))
                    {
                        // Integers and decimals are written without quotes.
                        sColumnValue = callaza_a_drCodeList[callaza_a_dcCodeList.ColumnName].ToString();
                    }
                    else if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.Decimal"))
                    {
                        sColumnValue = callaza_a_drCodeList[callaza_a_dcCodeList.ColumnName].ToString();
                    }
                    #endregion 

                    #region DateTime
                    if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.DateTime"))
                    {
                        // Konverzia určeného času do zadaného formátu
                        DateTime dt = (DateTime)callaza_a_drCodeList[callaza_a_dcCodeList.ColumnName];
                        // DateTime values are written as a CONVERT expression holding only the
                        // date.
                        sColumnValue = this.CALLAZA_m_ConvertToSqlDate(dt);
                    }
                    #endregion 
 
                    // Every column except the last one ends its piece with a comma.
                    if (callaza_a_drCodeList.Table.Columns.IndexOf(callaza_a_dcCodeList.ColumnName) < callaza_a_drCodeList.Table.Columns.Count - 1)
                    {
                        if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.String"))
                        {
                            // The N prefix marks a Unicode string literal, so text beyond the
                            // database code page is kept.
                            sColumnValue = " N'" + sColumnValue + "',";
                        }
                        else if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.Int32"))
                        {
                            sColumnValue = " " + sColumnValue + ",";
                        }
                        else if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.Decimal"))
                        {
                            sColumnValue = " " + sColumnValue + ",";
                        }
                        else if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.DateTime"))
                        {
                            sColumnValue = " " + sColumnValue + ",";
                        }
                    }
                    else
                    {
                        if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.String"))
                        {
                            sColumnValue = " N'" + sColumnValue + "')";
                        }
                        else if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.Int32"))
                        {
                            sColumnValue = " " + sColumnValue + ")";
                        }
                        else if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.Decimal"))
                        {
                            sColumnValue = " " + sColumnValue + ")";
                        }
                        else if (callaza_a_dcCodeList.DataType == System.Type.GetType("System.DateTime"))
                        {
                            sColumnValue = " " + sColumnValue + ")";
                        }
                    }
                }
                else
                {
                    // The same comma or closing parenthesis rule applies to null values.
                    if (callaza_a_drCodeList.Table.Columns.IndexOf(callaza_a_dcCodeList.ColumnName) < callaza_a_drCodeList.Table.Columns.Count - 1)
                    {
                        sColumnValue = " null,";
                    }
                    else
                    {
                        sColumnValue = " null)";
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return sColumnValue;
        }

        /// <summary>
        /// Vráti reťazec SQL príkazu DELETE podľa jednej tabuľky z DataTable
        /// </summary>
        /// <param name="callaza_a_dtCodeList">DataTable</param>
        /// <returns></returns>
        private string CALLAZA_m_GetSqlDeleteCommand(DataTable callaza_a_dtCodeList)
        {
            string sSql = "";

            try
            {
                string sTableName = callaza_a_dtCodeList.TableName;
                this.CALLAZA_m_GetValidTableName(ref sTableName);
                sSql = "DELETE FROM \"@" + sTableName + "\" ";
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return sSql;
        }

        /// <summary>
        /// Vráti reťazec SQL príkazu DELETE podľa jednej tabuľky z DataTable
        /// </summary>
        /// <param name="callaza_a_dtCodeList">DataTable</param>
        /// <param name="callaza_a_sUserFieldName">Používateľské pole ktoré sa kontroluje pri vymazaní</param>
        /// <param name="callaza_a_sOnlyWithFlag">Vymazať len záznamy ktoré obsahujú vo vstupnom poli - reťazec</param>
        /// <returns></returns>
        private string CALLAZA_m_GetSqlDeleteCommand(DataTable callaza_a_dtCodeList, string callaza_a_sUserFieldName, string callaza_a_sOnlyWithFlag)
        {
            // Builds the DELETE statement for one table; with field "U_FLAG" and flag "X",
            // "ABC_UNITS_1" gives DELETE FROM "@ABC_UNITS" WHERE  "U_FLAG" = N'X'.
            string sSql = "";

            try
            {
                string sTableName = callaza_a_dtCodeList.TableName;
                this.CALLAZA_m_GetValidTableName(ref sTableName);

                // The column is looked for in the file's DataTable, not in the database table.
                if (callaza_a_dtCodeList.Columns.Contains(callaza_a_sUserFieldName))
                {
                    // A null flag counts as empty text, and quotes inside it are doubled.
                    sSql = "DELETE FROM \"@" + sTableName + "\" WHERE "
                        + " \"" + callaza_a_sUserFieldName + "\" = N'" + (callaza_a_sOnlyWithFlag ?? "").Replace("'", "''") + "'";
                }
                else
                {
                    sSql = "DELETE FROM \"@" + sTableName + "\"";
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return sSql;
        }

        /// <summary>
        /// Vráti reťazec SQL príkazu SELECT
        /// </summary>
        /// <param name="callaza_a_dtCodeList">Dátová tabuľka</param>
        /// <param name="callaza_a_sUserFieldName">Používateľské pole ktoré sa kontroluje vo výbere</param>
        /// <param name="callaza_a_sOnlyWithFlag">Vybrať len záznamy ktoré obsahujú vo vstupnom poli - reťazec</param>
        /// <returns></returns>
        private string CALLAZA_m_GetSqlSelectCommand(DataTable callaza_a_dtCodeList, string callaza_a_sUserFieldName, string callaza_a_sOnlyWithFlag)
        {
            // Selects only the key column derived from the table name, filtered by the given field
            // and value, and feeds the duplicate check done during import.
            string sSql = "";

            try
            {
                string sTableName = callaza_a_dtCodeList.TableName;
                this.CALLAZA_m_GetValidTableName(ref sTableName);
                // The column name comes from the name after the suffix has been cut, so
                // CALLAZA_m_ExistRecord has to derive it the same way to find it in the loaded
                // rows.
                string sColumnName = this.CALLAZA_m_GetValidColumnName(sTableName);
                
                sSql = "SELECT"
                    + " \"" + sColumnName + "\" "
                    + "FROM \"@" + sTableName + "\" WHERE"
                    + " \"" + callaza_a_sUserFieldName + "\"='" + callaza_a_sOnlyWithFlag + "'";
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return sSql;
        }

        /// <summary>
        /// Vráti maximum do progressbaru
        /// </summary>
        /// <param name="callaza_a_dsCodeList">Dataset</param>
        /// <param name="callaza_a_alTablesToProcessing">Zoznam tabuliek podľa operácie</param>
        /// <param name="callaza_a_SqlOperation">SQL Operácia DML</param>
        /// <returns></returns>
        private long CALLAZA_m_GetProgressMaxValue(DataSet callaza_a_dsCodeList, ArrayList callaza_a_alTablesToProcessing, callaza_EnumSqlOperation callaza_a_SqlOperation)
        {
            long lMaxRowCnt = 0;

            foreach (DataTable dt in callaza_a_dsCodeList.Tables)
            {
                if (dt.TableName.IndexOf(this.callaza_i_sPrefixNamespace) == -1)
                {
                    if (this.callaza_i_sPrefixNamespace2 != "")
                    {
                        if (dt.TableName.IndexOf(this.callaza_i_sPrefixNamespace2) == -1)
                        {
                            continue; // cyklus znova
                        }
                    }
                    else
                    {
                        continue; // cyklus znova
                    }
                }

                if (callaza_a_alTablesToProcessing.Contains(dt.TableName))
                {
                    if (callaza_a_SqlOperation == callaza_EnumSqlOperation.Insert)
                    {
                        lMaxRowCnt = lMaxRowCnt + dt.Rows.Count;
                    }
                    else if(callaza_a_SqlOperation == callaza_EnumSqlOperation.Delete)
                    {
                        lMaxRowCnt = lMaxRowCnt + 1;
                    }
                }
            }

            return lMaxRowCnt;
        }

        /// <summary>
        /// Vráti informáciu o existencii záznamu
        /// </summary>
        /// <param name="callaza_a_clsDataSupply">CALLAZA_DataSupply</param>
        /// <param name="callaza_a_dtCodeList">DataTable</param>
        /// <param name="callaza_a_drCodeList">DataRow</param>
        /// <returns></returns>
        private bool CALLAZA_m_ExistRecord(
            ref CALLAZA_DataSupply callaza_a_clsDataSupply, 
            DataTable callaza_a_dtCodeList, 
            DataRow callaza_a_drCodeList)
        {
            // Returns true on the first loaded record whose key equals the row's key; with no
            // loaded records the row is treated as new.
            bool bExist = false;
            if (callaza_a_clsDataSupply.CALLAZA_p_Rows.Count > 0)
            {
                // The column comes from the table name after the suffix cut, as in the SELECT.
                string sTableName = callaza_a_dtCodeList.TableName;
                this.CALLAZA_m_GetValidTableName(ref sTableName);
                string sColumnName = this.CALLAZA_m_GetValidColumnName(sTableName);
                foreach (CALLAZA_Row callaza_row in callaza_a_clsDataSupply.CALLAZA_p_Rows)
                {
                    // Compares by exact string equality, so the DataRow value must format the same
                    // way as the stored one.
                    string sValue = callaza_row.CALLAZA_p_Columns[sColumnName].CALLAZA_p_Value;

                    // If the file table lacks the derived column, dc is null and the next line
                    // throws, which ends this table in the insert loop's catch.
                    DataColumn dc = callaza_a_drCodeList.Table.Columns[sColumnName];
                    string sValueCL = callaza_a_drCodeList[dc.ColumnName].ToString();

                    if (sValue == sValueCL)
                    {
                        bExist = true;
                        return bExist;
                    }
                }
            }

            return bExist;
        }

        /// <summary>
        /// Metóda vráti validný názov tabuľky
        /// </summary>
        /// <param name="callaza_a_sTableName">Vstupný/Výstupný text. Názov tabuľky</param>
        private void CALLAZA_m_GetValidTableName(ref string callaza_a_sTableName)
        {
            try
            {
                // Whatever follows the last underscore is dropped when that underscore sits at or
                // beyond the prefix length; "ABC_UNITS_1" with prefix "ABC" has it at index 9 and
                // becomes "ABC_UNITS".
                int iPos = callaza_a_sTableName.LastIndexOf("_");

                // The first prefix is checked first; the second applies only when the first is not
                // contained, and a name matching neither comes back unchanged.
                if (callaza_a_sTableName.IndexOf(this.callaza_i_sPrefixNamespace) != -1)
                {
                    if (iPos > this.callaza_i_sPrefixNamespace.Length - 1)
                    {
                        callaza_a_sTableName = callaza_a_sTableName.Substring(0, iPos);
                    }
                }
                else if (callaza_a_sTableName.IndexOf(this.callaza_i_sPrefixNamespace2) != -1)
                {
                    if (iPos > this.callaza_i_sPrefixNamespace2.Length - 1)
                    {
                        callaza_a_sTableName = callaza_a_sTableName.Substring(0, iPos);
                    }
                }
            }
            catch(Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Metóda vráti validný názov stĺpca
        /// </summary>
        /// <param name="callaza_a_sTableName">Vstupný. Názov tabuľky</param>
        /// <returns>Výstupný. Názov stĺpca</returns>
        private string CALLAZA_m_GetValidColumnName(string callaza_a_sTableName)
        {
            string sColumnName = "";
            try
            {
                // Builds "U_" plus the prefix plus the rest of the name after the prefix and one
                // separator character, so "ABC_UNITS" becomes "U_ABCUNITS"; this relies on the
                // prefix standing at the start of the name.
                if (callaza_a_sTableName.IndexOf(this.callaza_i_sPrefixNamespace) != -1)
                {
                    sColumnName = "U_" + this.callaza_i_sPrefixNamespace + callaza_a_sTableName.Substring(this.callaza_i_sPrefixNamespace.Length + 1);
                }
                else if (callaza_a_sTableName.IndexOf(this.callaza_i_sPrefixNamespace2) != -1)
                {
                    sColumnName = "U_" + this.callaza_i_sPrefixNamespace2 + callaza_a_sTableName.Substring(this.callaza_i_sPrefixNamespace2.Length + 1);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            // A name containing neither prefix gives an empty column name.
            return sColumnName;
        }
        #endregion
    }
}
