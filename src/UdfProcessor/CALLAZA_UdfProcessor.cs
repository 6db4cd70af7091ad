/*
 * Applies one code-list upgrade step to the company through the DI API objects of SAPbobsCOM.
 * CALLAZA_m_StartUdfProcessing loads an XML file against its XSD into a DataSet and passes it to
 * CALLAZA_m_ProcessCodeListUdf. That method walks the UDF rows and sends each one down one of
 * three paths: set or remove formatted searches on forms, set or remove a stand-alone saved query,
 * or rewrite a user field's valid values. The query and formatted-search helpers each run inside
 * their own company transaction and commit only when every DI call returned 0. A Storno flag set
 * through the property stops the loop between rows, and a counter passed by ref drives the
 * progress events sent to the caller.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ServiceModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;
using CALLAZA.Base.DBGenerSql;

namespace CALLAZA.Base.UdfProcessor
{
    /// <summary>
    /// Runs one upgrade step: reads the UDF code list from XML and, per row, either refills a user
    /// field's valid values, creates or removes a saved query, or links a query to form fields as
    /// an automatic search. Progress is raised through callaza_Inserting and written to the shared
    /// log.
    /// </summary>
    public class CALLAZA_UdfProcessor
    {

        #region CONSTRUCTOR

        /// <summary>
        /// Keeps the business object and the writer, and takes the add-on from the business object.
        /// The ref only lets the caller pass its variable: the field holds the same writer object,
        /// so a later reassignment of the caller's variable is not seen here.
        /// </summary>
        public CALLAZA_UdfProcessor(CALLAZA.Base.Bussiness.CALLAZA_Bussiness callaza_a_clsBusiness, ref StreamWriter callaza_a_swLog)
        {
            callaza_i_clsBusiness = callaza_a_clsBusiness;
            callaza_i_swLog = callaza_a_swLog;
            callaza_i_clsAddOn = callaza_i_clsBusiness.CALLAZA_p_AddOn;
        }

        #endregion

        #region CALLAZA EVENTS

        /// <summary>
        /// Raised once for each UDF row that finished without an exception. It carries the maximum
        /// counter, the running count, and the plain and aligned messages. Rows that failed do not
        /// raise it.
        /// </summary>
        public event callaza_InsertingEventHandler callaza_Inserting;

        #endregion

        #region PRIVATE MEMBERS

        /// <summary>
        /// Supplies the application used for message boxes and the namespace prefixes used to
        /// recognise user field names in the row loop.
        /// </summary>
        private CALLAZA.Base.AddOn.CALLAZA_AddOn callaza_i_clsAddOn;
        private CALLAZA.Base.Bussiness.CALLAZA_Bussiness callaza_i_clsBusiness;
        /// <summary>
        /// Separator placed between a row's message and its status text when the aligned message is
        /// built; it is also passed to the aligner.
        /// </summary>
        private string callaza_i_sDistance = "\t..... ";
        /// <summary>
        /// Cancel flag, set only from outside through CALLAZA_p_Storno. It is read before each row
        /// and again after the run, where it forces a false result.
        /// </summary>
        private bool callaza_i_bStorno = false;
        /// <summary>
        /// Width handed to CALLAZA_m_AlignMessage for every row. It stays 0 until the setter is
        /// called.
        /// </summary>
        private int callaza_i_iProcessMessageWidth = 0;
        /// <summary>
        /// The success and failure texts are appended to a row's message. The cancel text is logged
        /// and shown once when a run ends cancelled. All three are empty until their setters are
        /// called.
        /// </summary>
        private string callaza_i_sGenOK = "";
        private string callaza_i_sGenChyba = "";
        private string callaza_i_sGenStorno = "";
        /// <summary>
        /// Shared with every UpgradeLog call in this class, so all messages of the step go to the
        /// same writer.
        /// </summary>
        private StreamWriter callaza_i_swLog;

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Write-only. When it is set to true, the row loop stops at its next row boundary and the
        /// run reports false.
        /// </summary>
        public bool CALLAZA_p_Storno
        {
            set { callaza_i_bStorno = value; }
        }

        public int CALLAZA_p_ProcessMessageWidth
        {
            set { callaza_i_iProcessMessageWidth = value; }
        }

        public string CALLAZA_p_GenOK
        {
            set { callaza_i_sGenOK = value; }
        }

        public string CALLAZA_p_GenChyba
        {
            set { callaza_i_sGenChyba = value; }
        }

        public string CALLAZA_p_GenStorno
        {
            set { callaza_i_sGenStorno = value; }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Performs UDF data processing.
        /// </summary>
        public bool CALLAZA_m_StartUdfProcessing(Hashtable callaza_a_htTemp, int callaza_a_iMaxCounter, ref int callaza_a_iIncrementCount)
        {
            // Returns true when the XML file is missing (there is nothing to do) or when every row
            // succeeded. It returns false on cancel, on a failed row or on any exception.
            // Exceptions are logged and shown in a message box and are never passed on to the
            // caller.
            bool result = false;
            System.Data.DataSet dsCodeListUdf = null;

            try
            {
                // The step header is written first, so a missing file or an early exception is
                // still logged under this heading.
                CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_StartLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_a_htTemp, "CODE LIST - UDF");

                // Both keys must be in the table. A missing key makes ToString throw on null, and
                // the catch below turns that into a logged false result.
                string sXMLFile = callaza_a_htTemp["CL_UDFXML"].ToString();
                string sXSDFile = callaza_a_htTemp["CL_UDFXSD"].ToString();

                // Only the XML file is checked for existence. A present XML with a missing XSD
                // makes ReadXmlSchema throw, which ends in the catch.
                if (System.IO.File.Exists(sXMLFile) == true)
                {
                    dsCodeListUdf = new System.Data.DataSet();
                    // The schema is read before the data, so the tables and the relations that the
                    // rows are later walked by with GetChildRows come from the XSD and are in
                    // place when the rows load.
                    dsCodeListUdf.ReadXmlSchema(sXSDFile);
                    dsCodeListUdf.ReadXml(sXMLFile);
                    result = CALLAZA_m_ProcessCodeListUdf(dsCodeListUdf, callaza_a_iMaxCounter, ref callaza_a_iIncrementCount);
                }
                else
                {
                    result = true;
                }

                // Checked after processing, so a cancel that stopped the loop overrides whatever
                // result came back, and the cancel text is logged and shown once.
                if (callaza_i_bStorno == true)
                {
                    result = false;
                    CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_sGenStorno);
                    callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(callaza_i_sGenStorno);
                }
            }
            catch (Exception ex)
            {
                result = false;
                CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, ex.Message);
                callaza_i_clsAddOn.CALLAZA_p_SboApplication.MessageBox(ex.Message);
            }
            finally
            {
                // The DataSet is disposed on every path, including the missing-file path, where it
                // stays null and is skipped.
                if (dsCodeListUdf != null)
                {
                    dsCodeListUdf.Dispose();
                    dsCodeListUdf = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Processes Code List UDFs.
        /// </summary>
        private bool CALLAZA_m_ProcessCodeListUdf(System.Data.DataSet callaza_a_dsCodeListUdf, int callaza_a_iMaxCounter, ref int callaza_a_iIncrementCount)
        {
            // Processes every row of the UDF table. It returns true only if no row threw. A failed
            // row is logged and the loop goes on, while cancel breaks out and leaves the result
            // false.
            bool result = false;
            bool bError = false;

            // Long copies of the counters are kept for the event arguments. lIncrementCount is
            // refreshed from the ref counter after each successful row.
            long lMaxCounter = callaza_a_iMaxCounter;
            long lIncrementCount = callaza_a_iIncrementCount;
            string sAlignedMessage = "";
            string sMessage = "";
            string sTableCl = "UDF";
            string sChildTableValidValues = "ValidValues";
            string sChildTableValidValuesDb = "ValidValuesDB";
            string sForm = "FormId";
            string sQuery = "QueryId";
            bool bTableValidValuesExists = false;
            bool bTableValidValuesDbExists = false;
            string sCurrentTableName = "";
            string sCurrentFieldName = "";
            int iCurrentFieldUID = -1;
            string sCurrentValidValue = "";
            string sCurrentValidDescription = "";
            string sCurrentFormID = "";
            string sQCode = "";
            string sCatName = "";
            string sQName = "";
            string sQString = "";
            // Template for resolving the SelectFormId placeholder. The word callaza_parameter is
            // replaced by the bare table name, and the first value of the result becomes the form
            // ID. For a table stored with TblNum 5, the query yields 11005.
            string sQueryFormId = @"SELECT ""TblNum""+11000 ""FormId"" FROM OUTB WHERE ""TableName""=N'callaza_parameter'";

            SAPbobsCOM.UserFieldsMD sboUserFieldsMD = null;
            SAPbobsCOM.ValidValuesMD sboValidValuesMD = null;

            try
            {
                // Select() with no filter returns every row of the UDF table. If the XML has no
                // UDF table, this line throws, and the exception is rethrown to
                // CALLAZA_m_StartUdfProcessing.
                DataRow[] drCodeListUdfs = callaza_a_dsCodeListUdf.Tables[sTableCl].Select();

                // The two valid-value child tables are optional in the XML. Their presence is
                // checked once, and the matching paths below are skipped when they are absent.
                if (callaza_a_dsCodeListUdf.Tables.Contains(sChildTableValidValues) == true)
                {
                    bTableValidValuesExists = true;
                }

                if (callaza_a_dsCodeListUdf.Tables.Contains(sChildTableValidValuesDb) == true)
                {
                    bTableValidValuesDbExists = true;
                }

                // One parameter table is reused for all rows. Keys are added once here and only
                // their values are overwritten later, so Add never meets a duplicate key.
                Hashtable htParams = new Hashtable();

                htParams.Add("QCode", "");
                htParams.Add("CatName", "");
                htParams.Add("QName", "");
                htParams.Add("QString", "");
                htParams.Add("Item", "");
                htParams.Add("Action", "");
                htParams.Add("Refresh", "");
                htParams.Add("ByField", "");
                htParams.Add("FieldId", "");
                htParams.Add("ForceRefresh", "");

                foreach (DataRow drCl in drCodeListUdfs)
                {
                    // Cancel is checked before each row, so a row already started always finishes,
                    // and the counter and event for it are still produced.
                    if (callaza_i_bStorno == true)
                    {
                        result = false;
                        break;
                    }

                    sCurrentTableName = drCl["TableName"].ToString();
                    sCurrentFieldName = drCl["FieldName"].ToString();
                    // The field lookup runs for every row, including query-only rows that never
                    // use its result.
                    iCurrentFieldUID = callaza_i_clsBusiness.CALLAZA_m_GetFieldUID(sCurrentTableName, sCurrentFieldName);

                    string sTableNameFormatted = sCurrentTableName;
                    string sFieldNameFormatted = sCurrentFieldName;

                    // Strips quoting and the user-table marker to get the bare name used in
                    // messages and in the OUTB lookup. For example, "[@ABC]" loses both brackets
                    // to become "@ABC", is not quoted, and then loses "@" to become "ABC". Replace
                    // removes every occurrence, not only the leading one.
                    if (sTableNameFormatted.StartsWith("[") == true)
                    {
                        sTableNameFormatted = sTableNameFormatted.Replace("[", "");
                        sTableNameFormatted = sTableNameFormatted.Replace("]", "");
                    }
                    if (sTableNameFormatted.StartsWith("\"") == true)
                    {
                        sTableNameFormatted = sTableNameFormatted.Replace("\"", "");
                    }
                    if (sTableNameFormatted.StartsWith("@") == true)
                    {
                        sTableNameFormatted = sTableNameFormatted.Replace("@", "");
                    }
                    // A field name that contains either namespace prefix anywhere gets "U_" put in
                    // front for the message, unless it already starts with it. The second prefix
                    // is tested only when it is non-empty.
                    if (sFieldNameFormatted.IndexOf(callaza_i_clsAddOn.CALLAZA_p_PrefixNamespace) != -1 || (callaza_i_clsAddOn.CALLAZA_p_PrefixNamespace2 != "" ? (sFieldNameFormatted.IndexOf(callaza_i_clsAddOn.CALLAZA_p_PrefixNamespace2) != -1) : false))
                    {
                        if (sFieldNameFormatted.StartsWith("U_") == false)
                        {
                            sFieldNameFormatted = "U_" + sFieldNameFormatted;
                        }
                    }

                    // The message starts as table.field; the query-only path later replaces it
                    // completely with the query name and code.
                    sMessage = sTableNameFormatted + "." + sFieldNameFormatted;

                    try
                    {
                        // Rows with FormId child rows take the formatted-search path, whatever
                        // their QueryId column holds.
                        DataRow[] drForms = drCl.GetChildRows(sTableCl + "_" + sForm);

                        if (drForms.Length > 0)
                        {
                            // The ten row columns are copied into the shared table for the
                            // helpers. Each column must exist in the UDF table, or the indexer
                            // throws and the row fails.
                            htParams["QCode"] = drCl["QCode"].ToString();
                            htParams["CatName"] = drCl["CatName"].ToString();
                            htParams["QName"] = drCl["QName"].ToString();
                            htParams["QString"] = drCl["QString"].ToString();
                            htParams["Item"] = drCl["Item"].ToString();
                            htParams["Action"] = drCl["Action"].ToString();
                            htParams["Refresh"] = drCl["Refresh"].ToString();
                            htParams["ByField"] = drCl["ByField"].ToString();
                            htParams["FieldId"] = drCl["FieldId"].ToString();
                            htParams["ForceRefresh"] = drCl["ForceRefresh"].ToString();

                            sQCode = drCl["QCode"].ToString();
                            sQName = drCl["QName"].ToString();
                            sMessage = sMessage + ":" + sQName + " (" + sQCode + ")";

                            // The name passed to the helpers gets the U_ prefix whenever the field
                            // lookup returned anything other than -1. This is independent of the
                            // namespace check used to build the message.
                            string sFieldNameParams = sCurrentFieldName;
                            if (iCurrentFieldUID != -1)
                            {
                                if (sFieldNameParams.StartsWith("U_") == false)
                                {
                                    sFieldNameParams = "U_" + sFieldNameParams;
                                }
                            }

                            // An empty QString means the searches and the query are to be removed.
                            // All form IDs are collected first, so one call and one transaction
                            // cover every form of the row.
                            if (drCl["QString"].ToString() == "")
                            {
                                ArrayList alFormId = new ArrayList();
                                foreach (DataRow drForm in drForms)
                                {
                                    // The first column of each form row holds either a form ID or
                                    // the SelectFormId placeholder. The placeholder is resolved
                                    // from the table's OUTB entry.
                                    sCurrentFormID = drForm.ItemArray.GetValue(0).ToString();
                                    if (sCurrentFormID.Equals("SelectFormId") == true)
                                    {
                                        // Single quotes in the table name are doubled before it is
                                        // placed inside the SQL literal, so a name such as O'X
                                        // becomes O''X in the query.
                                        sCurrentFormID = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sQueryFormId.Replace("callaza_parameter", sTableNameFormatted.Replace("'", "''")));
                                    }
                                    alFormId.Add(sCurrentFormID);
                                }

                                CALLAZA_m_RemoveFormattedSearches(sFieldNameParams, htParams, alFormId);
                            }
                            else
                            {
                                // When there is query text, each form gets its own call and
                                // transaction. A failure on a later form therefore leaves the
                                // earlier forms committed, and the row is still reported as
                                // failed.
                                foreach (DataRow drForm in drForms)
                                {
                                    sCurrentFormID = drForm.ItemArray.GetValue(0).ToString();

                                    if (sCurrentFormID.Equals("SelectFormId") == true)
                                    {
                                        sCurrentFormID = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sQueryFormId.Replace("callaza_parameter", sTableNameFormatted.Replace("'", "''")));
                                    }

                                    // Every call also creates or updates the category and the
                                    // query before linking them. For the second and later forms,
                                    // the query is found by its code and updated rather than added
                                    // again.
                                    CALLAZA_m_SetFormattedSearches(sFieldNameParams, htParams, sCurrentFormID);
                                }
                            }
                        }
                        else if (drCl[sQuery].ToString() != "")
                        {
                            // query, without control element
                            sQCode = drCl["QCode"].ToString();
                            // All four values are read from the UDF row itself; the QueryId column
                            // only selects this path and is not used as a key.
                            sCatName = drCl["CatName"].ToString();
                            sQName = drCl["QName"].ToString();
                            sQString = drCl["QString"].ToString();
                            sMessage = sQName + " (" + sQCode + ")";

                            // Empty query text removes every query carrying this code in the
                            // matching category. Otherwise the category and the query are created
                            // or updated.
                            if (sQString == "")
                            {
                                CALLAZA_m_RemoveQuery(sQCode, sCatName, sQName, sQString);
                            }
                            else
                            {
                                CALLAZA_m_SetQuery(sQCode, sCatName, sQName, sQString);
                            }
                        }
                        else
                        {
                            // A row with neither forms nor a QueryId only rewrites the field's
                            // valid values. The metadata object is loaded by table name and by the
                            // numeric field ID from the lookup.
                            sboUserFieldsMD = (SAPbobsCOM.UserFieldsMD)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);

                            // When GetByKey returns false, the row changes nothing, but it still
                            // counts as done and raises progress.
                            if (sboUserFieldsMD.GetByKey(sCurrentTableName, iCurrentFieldUID) == true)
                            {
                                // Existing lines are deleted on the loaded object without saving.
                                // The deletion and the new lines added below are then stored
                                // together by the single update at the end.
                                CALLAZA_m_RemoveValidValues(sboUserFieldsMD);

                                // The valid-values collection of the same loaded field is kept, so
                                // the additions below go to the object that the final update
                                // saves.
                                sboValidValuesMD = sboUserFieldsMD.ValidValues;

                                if (bTableValidValuesExists == true)
                                {
                                    DataRow[] drValidValues = drCl.GetChildRows(sTableCl + "_" + sChildTableValidValues);

                                    if (drValidValues.Length > 0)
                                    {
                                        foreach (DataRow drValidValue in drValidValues)
                                        {
                                            // Static list entries: a line is added only when both
                                            // the value and the description are non-empty.
                                            sCurrentValidValue = drValidValue["value"].ToString();
                                            sCurrentValidDescription = drValidValue["dsc"].ToString();

                                            //If current validvalue exists
                                            if (sCurrentValidValue != "" && sCurrentValidDescription != "")
                                            {
                                                CALLAZA_m_SetValidValuesMD(sboValidValuesMD, sCurrentValidValue, sCurrentValidDescription);
                                            }
                                        }
                                    }
                                }
                                if (bTableValidValuesDbExists == true)
                                {
                                    DataRow[] drValidValuesDb = drCl.GetChildRows(sTableCl + "_" + sChildTableValidValuesDb);

                                    if (drValidValuesDb.Length > 0)
                                    {
                                        foreach (DataRow drValidValueDb in drValidValuesDb)
                                        {
                                            // Each non-empty select is run, and every result row
                                            // adds a value from its Kod column and a description
                                            // from its Popis column. Unlike the static list, these
                                            // pairs are not filtered for empty text.
                                            if (drValidValueDb["select"].ToString() != "")
                                            {
                                                CALLAZA.Base.DataSupply.CALLAZA_DataSupply dsValidValuesDb = callaza_i_clsBusiness.CALLAZA_m_GetDataSupply(drValidValueDb["select"].ToString());
                                                foreach (CALLAZA.Base.DataSupply.CALLAZA_Row drCallaza in dsValidValuesDb.CALLAZA_p_Rows)
                                                {
                                                    CALLAZA_m_SetValidValuesMD(sboValidValuesMD, drCallaza.CALLAZA_p_Columns["Kod"].CALLAZA_p_Value, drCallaza.CALLAZA_p_Columns["Popis"].CALLAZA_p_Value);
                                                }

                                                if (dsValidValuesDb != null)
                                                {
                                                    dsValidValuesDb.Dispose();
                                                }
                                            }
                                        }
                                    }
                                }

                                // One update saves the removal and all new lines. A DI error other
                                // than the accepted return code throws, and the row fails.
                                CALLAZA_m_UpdateUserFieldsMD(sboUserFieldsMD);
                            }
                        }

                        // Only rows that reach this point advance the caller's counter. After
                        // failed rows, the count therefore ends below the number of rows.
                        callaza_a_iIncrementCount++;
                        lIncrementCount = callaza_a_iIncrementCount;
                        // The aligned text has the form message, separator, success text, and is
                        // built with the configured width.
                        sAlignedMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, (sMessage + callaza_i_sDistance + callaza_i_sGenOK), callaza_i_sDistance);
                        CALLAZA_m_OnInserting(new CALLAZA_InsertingEventArgs(lMaxCounter, lIncrementCount, sMessage, sAlignedMessage));
                    }
                    catch (Exception ex)
                    {
                        // The exception's message is logged after the method name; the failing
                        // row makes the processing false once the remaining rows ran.
                        bError = true;
                        // The failure text is built the same way as the success text. For this row
                        // the counter does not move and no progress event is raised.
                        sAlignedMessage = CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_AlignMessage(callaza_i_swLog, callaza_i_clsAddOn, callaza_i_iProcessMessageWidth, (sMessage + callaza_i_sDistance + callaza_i_sGenChyba), callaza_i_sDistance);
                        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_ErrorWriteLog(callaza_i_swLog, callaza_i_clsAddOn, "ProcessCodeListUdf");
                        CALLAZA.Base.UpgradeLog.CALLAZA_UpgradeLog.CALLAZA_m_WriteLog(callaza_i_swLog, callaza_i_clsAddOn, ex.Message);
                    }

                    // References are cleared after each row, so the next row starts with fresh
                    // business objects. The finally below only releases objects still held when an
                    // exception leaves the loop.
                    sboValidValuesMD = null;
                    sboUserFieldsMD = null;
                }

                // A single failed row turns the whole result false, while all other rows still
                // run.
                result = !bError;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Releases are guarded by null checks, so objects already cleared at the end of a
                // row are skipped.
                if (sboValidValuesMD != null)
                {
                    Marshal.ReleaseComObject(sboValidValuesMD);
                    sboValidValuesMD = null;
                }
                if (sboUserFieldsMD != null)
                {
                    Marshal.ReleaseComObject(sboUserFieldsMD);
                    sboUserFieldsMD = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes Valid Values for the specified table and field from the database.
        /// </summary>
        private void CALLAZA_m_RemoveValidValues(string callaza_a_sTableID, int callaza_a_iFieldID)
        {
            // Loads the field by table and field ID, deletes every line and saves in one step. A
            // field that cannot be loaded, or that has no lines, is left as it is.
            SAPbobsCOM.UserFieldsMD sboUserFieldsMD = null;

            try
            {
                sboUserFieldsMD = (SAPbobsCOM.UserFieldsMD)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);

                if (sboUserFieldsMD.GetByKey(callaza_a_sTableID, callaza_a_iFieldID) == true)
                {
                    if (sboUserFieldsMD.ValidValues.Count > 0)
                    {
                        // Walks from the last line down so that each index still exists when it is
                        // selected. For three lines it deletes at 2, then 1, then 0.
                        for (int i = sboUserFieldsMD.ValidValues.Count - 1; i >= 0; i--)
                        {
                            sboUserFieldsMD.ValidValues.SetCurrentLine(i);
                            sboUserFieldsMD.ValidValues.Delete();
                        }

                        sboUserFieldsMD.Update();
                    }
                }

                if (sboUserFieldsMD != null)
                {
                    Marshal.ReleaseComObject(sboUserFieldsMD);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes Valid Values through UserFieldsMD reference.
        /// </summary>
        private void CALLAZA_m_RemoveValidValues(SAPbobsCOM.UserFieldsMD callaza_a_sboUserFieldsMD)
        {
            try
            {
                // Deletes on the caller's loaded object without saving. The deletions are stored
                // only by the caller's later update of the same object.
                if (callaza_a_sboUserFieldsMD.ValidValues.Count > 0)
                {
                    // Works in reverse order for the same reason as the other overload. With two
                    // lines it selects 1 and then 0.
                    for (int i = callaza_a_sboUserFieldsMD.ValidValues.Count - 1; i >= 0; i--)
                    {
                        callaza_a_sboUserFieldsMD.ValidValues.SetCurrentLine(i);
                        callaza_a_sboUserFieldsMD.ValidValues.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates UserFieldsMD referrence.
        /// </summary>
        private void CALLAZA_m_UpdateUserFieldsMD(SAPbobsCOM.UserFieldsMD callaza_a_sboUserFieldsMD)
        {
            int lRetCode = 0;

            try
            {
                // A return of -5002 is accepted like 0. Any other non-zero code throws with the
                // company's last error message, which the row handler logs.
                lRetCode = callaza_a_sboUserFieldsMD.Update();

                if (lRetCode != 0 && lRetCode != -5002)
                {
                    throw new Exception(callaza_i_clsBusiness.CALLAZA_m_CompanyGetLastErrorMessage());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets ValidValuesMD.
        /// </summary>
        private void CALLAZA_m_SetValidValuesMD(SAPbobsCOM.ValidValuesMD callaza_a_sboValidValuesMD, string callaza_a_sValue, string callaza_a_sDesc)
        {
            try
            {
                // Fills the current line with one value and description and then calls Add. The
                // pair reaches the database only through the later update of the owning field.
                callaza_a_sboValidValuesMD.Value = callaza_a_sValue;
                callaza_a_sboValidValuesMD.Description = callaza_a_sDesc;
                callaza_a_sboValidValuesMD.Add();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets Formatted Searches.
        /// </summary>
        private void CALLAZA_m_SetFormattedSearches(string callaza_a_sFieldName, Hashtable callaza_a_htParams, string callaza_a_sFormId)
        {
            // Query categories are keyed by the first seven characters of QCode, and queries by
            // the full code. QCode must therefore have at least seven characters; a shorter one
            // makes Substring throw, and the transaction is rolled back.
            int iCodeMaxLength = 7;
            int lRetCode = 0;
            bool bExists = false;
            string sSql = "";
            string sSql2 = "";
            string sFoundKey;
            int iCategoryId = 0;
            int iQueryId = 0;
            int iIndexId = 0;
            SAPbobsCOM.QueryCategories sboQueryCategories = null;
            SAPbobsCOM.UserQueries sboUserQueries = null;
            SAPbobsCOM.FormattedSearches sboFormattedSearches = null;
            SAPbobsCOM.UserFields sboUserFields = null;
            SAPbobsCOM.UserFields sboUserFieldsQueryCat = null;

            try
            {
                // All ten parameters are read up front. Only QCode, CatName, QName and QString
                // feed the category and query steps; the rest shape the formatted search.
                string sQCode = callaza_a_htParams["QCode"].ToString();
                string sCatName = callaza_a_htParams["CatName"].ToString();
                string sQName = callaza_a_htParams["QName"].ToString();
                string sQString = callaza_a_htParams["QString"].ToString();
                string sItem = callaza_a_htParams["Item"].ToString();
                string sAction = callaza_a_htParams["Action"].ToString();
                string sRefresh = callaza_a_htParams["Refresh"].ToString();
                string sByField = callaza_a_htParams["ByField"].ToString();
                string sFieldId = callaza_a_htParams["FieldId"].ToString();
                string sForceRefresh = callaza_a_htParams["ForceRefresh"].ToString();

                // The category, query and search steps run in one transaction. The first non-zero
                // DI return skips the remaining steps and rolls everything back.
                callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.StartTransaction();

                if (lRetCode == 0)
                {
                    sboQueryCategories = (SAPbobsCOM.QueryCategories)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oQueryCategories);
                    bExists = false;

                    // The category is looked up by the seven-character prefix stored in its
                    // U_CALLAZA_CODE field. For example, a code "ABCDEFG01" matches category code
                    // "ABCDEFG", so codes that share a prefix share one category.
                    sSql = @"SELECT ""CategoryId"" FROM ""OQCN"" WHERE ""U_CALLAZA_CODE""='" + sQCode.Substring(0, iCodeMaxLength).Replace("'", "''") + @"'";
                    sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                    if (sFoundKey != "")
                    {
                        iCategoryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                        // The found ID only counts when GetByKey succeeds. A key that no longer
                        // loads leaves bExists false, and a new category is added.
                        bExists = sboQueryCategories.GetByKey(iCategoryId);
                    }

                    // Permissions are assigned on both the add path and the update path.
                    sboQueryCategories.Permissions = "YYYYYYYYYYYYYYYYYYYY";
                    sboUserFieldsQueryCat = sboQueryCategories.UserFields;

                    if (bExists == false)
                    {
                        sboQueryCategories.Name = sCatName;
                        // Only a new category gets the code. An existing category keeps its code
                        // and only has its name refreshed from CatName.
                        sboUserFieldsQueryCat.Fields.Item("U_CALLAZA_CODE").Value = sQCode.Substring(0, iCodeMaxLength);
                        lRetCode = sboQueryCategories.Add();
                    }
                    else
                    {
                        sboQueryCategories.Name = sCatName;
                        lRetCode = sboQueryCategories.Update();
                    }

                    // Add does not return the key here, so the new category ID is read back with
                    // the same lookup SQL.
                    if (lRetCode == 0 && bExists == false)
                    {
                        sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);
                        iCategoryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                    }
                }

                // Query
                if (lRetCode == 0)
                {
                    sboUserQueries = (SAPbobsCOM.UserQueries)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserQueries);
                    bExists = false;

                    // The query is found by its full code within the category just resolved.
                    sSql = @"SELECT ""IntrnalKey"" FROM ""OUQR"" WHERE ""QCategory""=" + iCategoryId + @" AND ""U_CALLAZA_CODE""='" + sQCode.Replace("'", "''") + @"'";
                    sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                    if (sFoundKey != "")
                    {
                        iQueryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                        bExists = sboUserQueries.GetByKey(iQueryId, iCategoryId);
                    }

                    // The query text is set before the add/update branch, so an existing query
                    // always takes the text from the XML.
                    sboUserQueries.Query = sQString;
                    sboUserFields = sboUserQueries.UserFields;

                    if (bExists == false)
                    {
                        // If another query in the category already has this name, the add-on name
                        // is appended. For example, "Items" becomes "Items (<add-on name>)". The
                        // update path excludes the query itself by its key, so an unchanged name
                        // is not renamed.
                        sSql2 = @"SELECT COUNT(*) FROM ""OUQR"" WHERE ""QCategory""=" + iCategoryId + @" AND ""QName""=N'" + sQName.Replace("'", "''") + @"'";
                        if (callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql2) != "0")
                        {
                            sQName = sQName + " (" + callaza_i_clsAddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnName + ")";
                        }

                        sboUserQueries.QueryCategory = iCategoryId;
                        sboUserQueries.QueryDescription = sQName;
                        sboUserFields.Fields.Item("U_CALLAZA_CODE").Value = sQCode;
                        lRetCode = sboUserQueries.Add();
                    }
                    else
                    {
                        sSql2 = @"SELECT COUNT(*) FROM ""OUQR"" WHERE ""QCategory""=" + iCategoryId + @" AND ""QName""=N'" + sQName.Replace("'", "''") + @"' AND ""IntrnalKey""!=" + iQueryId;
                        if (callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql2) != "0")
                        {
                            sQName = sQName + " (" + callaza_i_clsAddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnName + ")";
                        }

                        sboUserQueries.QueryDescription = sQName;
                        lRetCode = sboUserQueries.Update();
                    }

                    // The new query's ID is read back with the code lookup, so the formatted
                    // search below points to the query just added.
                    if (lRetCode == 0 && bExists == false)
                    {
                        sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);
                        iQueryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                    }
                }

                // Formatted Search
                if (lRetCode == 0)
                {
                    string sActualItem = "";
                    string sActualCol = "";
                    // With an Item, the search sits on a column: the item is the given control and
                    // the column is the field name. Without an Item, the field name is the item
                    // and the column is "-1".
                    if (sItem != "")
                    {
                        sActualItem = sItem;
                        sActualCol = callaza_a_sFieldName;
                    }
                    else
                    {
                        sActualItem = callaza_a_sFieldName;
                        sActualCol = "-1";
                    }

                    sboFormattedSearches = (SAPbobsCOM.FormattedSearches)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oFormattedSearches);
                    bExists = false;

                    // An existing search is found by its form, item and column in CSHS. If one is
                    // found, it is updated in place instead of added.
                    sSql = @"SELECT ""IndexID"" FROM ""CSHS"" WHERE ""FormID""='" + callaza_a_sFormId.Replace("'", "''") + @"' AND ""ItemID""='" + sActualItem.Replace("'", "''") + @"' AND ""ColID""='" + sActualCol.Replace("'", "''") + @"'";
                    sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                    if (sFoundKey != "")
                    {
                        iIndexId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                        bExists = sboFormattedSearches.GetByKey(iIndexId);
                    }

                    // Action values other than "Query" and "ValidValues", including an empty
                    // value, set no action. Only "Query" links the query ID.
                    switch (sAction)
                    {
                        case "Query":
                            sboFormattedSearches.Action = SAPbobsCOM.BoFormattedSearchActionEnum.bofsaQuery;
                            sboFormattedSearches.QueryID = iQueryId;
                            // When Refresh is "Y", the field to watch, ByField and ForceRefresh
                            // come from the row. Otherwise the refresh options are switched off,
                            // but FieldID is still set from FieldId.
                            if (sRefresh == "Y")
                            {
                                sboFormattedSearches.Refresh = SAPbobsCOM.BoYesNoEnum.tYES;
                                sboFormattedSearches.FieldID = sFieldId;

                                if (sByField == "Y")
                                {
                                    sboFormattedSearches.ByField = SAPbobsCOM.BoYesNoEnum.tYES;
                                }
                                else
                                {
                                    sboFormattedSearches.ByField = SAPbobsCOM.BoYesNoEnum.tNO;
                                }

                                if (sForceRefresh == "Y")
                                {
                                    sboFormattedSearches.ForceRefresh = SAPbobsCOM.BoYesNoEnum.tYES;
                                }
                                else
                                {
                                    sboFormattedSearches.ForceRefresh = SAPbobsCOM.BoYesNoEnum.tNO;
                                }
                            }
                            else
                            {
                                sboFormattedSearches.Refresh = SAPbobsCOM.BoYesNoEnum.tNO;
                                sboFormattedSearches.FieldID = sFieldId;
                                sboFormattedSearches.ByField = SAPbobsCOM.BoYesNoEnum.tNO;
                                sboFormattedSearches.ForceRefresh = SAPbobsCOM.BoYesNoEnum.tNO;
                            }
                            break;
                        case "ValidValues":
                            sboFormattedSearches.Action = SAPbobsCOM.BoFormattedSearchActionEnum.bofsaValidValues;
                            break;
                        default:
                            sboFormattedSearches.Action = SAPbobsCOM.BoFormattedSearchActionEnum.bofsaNone;
                            break;
                    }

                    // Form, item and column are set only for a new search. An existing search
                    // keeps its key, and only its action and refresh settings change.
                    if (bExists == false)
                    {
                        sboFormattedSearches.FormID = callaza_a_sFormId;
                        sboFormattedSearches.ItemID = sActualItem;
                        sboFormattedSearches.ColumnID = sActualCol;
                        lRetCode = sboFormattedSearches.Add();
                    }
                    else
                    {
                        lRetCode = sboFormattedSearches.Update();
                    }
                }

                // Reached with 0 only when all three steps succeeded. Otherwise the open
                // transaction is rolled back and the company's last error message is thrown.
                if (lRetCode == 0)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                }
                else
                {
                    if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                    {
                        callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                    }

                    throw new Exception(callaza_i_clsBusiness.CALLAZA_m_CompanyGetLastErrorMessage());
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the one thrown above after a rollback, rolls back only
                // if a transaction is still open, and then passes on to the row handler.
                if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                }

                throw ex;
            }
            finally
            {
                // Every DI object created in this call is released here, whether the transaction
                // committed or rolled back.
                if (sboUserFields != null)
                {
                    Marshal.ReleaseComObject(sboUserFields);
                    sboUserFields = null;
                }
                if (sboUserFieldsQueryCat != null)
                {
                    Marshal.ReleaseComObject(sboUserFieldsQueryCat);
                    sboUserFieldsQueryCat = null;
                }

                if (sboQueryCategories != null)
                {
                    Marshal.ReleaseComObject(sboQueryCategories);
                    sboQueryCategories = null;
                }
                if (sboUserQueries != null)
                {
                    Marshal.ReleaseComObject(sboUserQueries);
                    sboUserQueries = null;
                }
                if (sboFormattedSearches != null)
                {
                    Marshal.ReleaseComObject(sboFormattedSearches);
                    sboFormattedSearches = null;
                }
            }
        }

        /// <summary>
        /// Removes Formatted Searches.
        /// </summary>
        private void CALLAZA_m_RemoveFormattedSearches(string callaza_a_sFieldName, Hashtable callaza_a_htParams, ArrayList callaza_a_alFormId)
        {
            int iCodeMaxLength = 7;
            int lRetCode = 0;
            bool bRemoveFailed = false;
            string sSql = "";
            string sFoundKey;
            int iCategoryId = 0;
            int iQueryId = 0;
            int iIndexId = 0;
            DataTable dtQryId;
            SAPbobsCOM.QueryCategories sboQueryCategories = null;
            SAPbobsCOM.UserQueries sboUserQueries = null;
            SAPbobsCOM.FormattedSearches sboFormattedSearches = null;

            try
            {
                // Only QCode and Item are read from the parameters; the form IDs arrive as a list.
                string sQCode = callaza_a_htParams["QCode"].ToString();
                string sItem = callaza_a_htParams["Item"].ToString();

                // When no category matches, iCategoryId stays 0. All removal is then skipped and
                // the empty transaction is committed.
                callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.StartTransaction();

                sboQueryCategories = (SAPbobsCOM.QueryCategories)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oQueryCategories);

                // The category is found by the same seven-character prefix used when the search
                // was set.
                sSql = @"SELECT ""CategoryId"" FROM ""OQCN"" WHERE ""U_CALLAZA_CODE""='" + sQCode.Substring(0, iCodeMaxLength).Replace("'", "''") + @"'";
                sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                if (sFoundKey != "")
                {
                    iCategoryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                    sboQueryCategories.GetByKey(iCategoryId);
                }

                if (iCategoryId != 0)
                {
                    sboUserQueries = (SAPbobsCOM.UserQueries)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserQueries);

                    // Queries are listed by full code across all categories, but GetByKey with the
                    // resolved category ID keeps only those in this category.
                    sSql = @"SELECT ""IntrnalKey"" FROM ""OUQR"" WHERE ""U_CALLAZA_CODE""=N'" + sQCode.Replace("'", "''") + @"'";
                    dtQryId = callaza_i_clsBusiness.CALLAZA_m_GetDataTable(sSql);

                    if (dtQryId.Rows.Count > 0)
                    {
                        sboFormattedSearches = (SAPbobsCOM.FormattedSearches)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oFormattedSearches);

                        string sActualItem = "";
                        string sActualCol = "";
                        if (sItem != "")
                        {
                            sActualItem = sItem;
                            sActualCol = callaza_a_sFieldName;
                        }
                        else
                        {
                            sActualItem = callaza_a_sFieldName;
                            sActualCol = "-1";
                        }

                        // For each matching query, its searches on every listed form are removed
                        // first and then the query itself. A search that is not found is skipped
                        // silently.
                        foreach (DataRow dr in dtQryId.Rows)
                        {
                            sFoundKey = dr["IntrnalKey"].ToString();
                            iQueryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);

                            if (sboUserQueries.GetByKey(iQueryId, iCategoryId) == true)
                            {
                                foreach (string sFormId in callaza_a_alFormId)
                                {
                                    sSql = @"SELECT ""IndexID"" FROM ""CSHS"" WHERE ""FormID""=N'" + sFormId.Replace("'", "''") + @"' AND ""ItemID""=N'" + sActualItem.Replace("'", "''") + @"' AND ""ColID""=N'" + sActualCol.Replace("'", "''") + @"'";
                                    sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                                    if (sFoundKey != "")
                                    {
                                        iIndexId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                                        if (sboFormattedSearches.GetByKey(iIndexId) == true)
                                        {
                                            lRetCode = sboFormattedSearches.Remove();
                                            // It becomes true once any Remove returns non-zero, and stays true.
                                            bRemoveFailed = bRemoveFailed || (lRetCode != 0);
                                        }
                                    }
                                }

                                // The query is removed even if one of its searches failed to go.
                                // That failure already marks the whole call for rollback.
                                lRetCode = sboUserQueries.Remove();
                                bRemoveFailed = bRemoveFailed || (lRetCode != 0);
                            }
                        }
                    }
                }

                // Commits only if every Remove returned 0. Otherwise everything this call removed
                // is rolled back, and the company's last error is thrown.
                if (bRemoveFailed == false)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                }
                else
                {
                    if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                    {
                        callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                    }

                    throw new Exception(callaza_i_clsBusiness.CALLAZA_m_CompanyGetLastErrorMessage());
                }
            }
            catch (Exception ex)
            {
                if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                }

                throw ex;
            }
            finally
            {
                // The three DI objects are released on every path.
                if (sboQueryCategories != null)
                {
                    Marshal.ReleaseComObject(sboQueryCategories);
                    sboQueryCategories = null;
                }
                if (sboUserQueries != null)
                {
                    Marshal.ReleaseComObject(sboUserQueries);
                    sboUserQueries = null;
                }
                if (sboFormattedSearches != null)
                {
                    Marshal.ReleaseComObject(sboFormattedSearches);
                    sboFormattedSearches = null;
                }
            }
        }

        /// <summary>
        /// Sets query into database.
        /// </summary>
        private void CALLAZA_m_SetQuery(string callaza_a_sQCode, string callaza_a_sCatName, string callaza_a_sQName, string callaza_a_sQString)
        {
            // Performs the same category and query steps as CALLAZA_m_SetFormattedSearches, but
            // without any form link, in its own transaction. QCode needs at least seven characters
            // for the category prefix.
            int iCodeMaxLength = 7;
            int lRetCode = 0;
            bool bExists = false;
            string sSql = "";
            string sSql2 = "";
            string sFoundKey;
            int iCategoryId = 0;
            int iQueryId = 0;
            SAPbobsCOM.QueryCategories sboQueryCategories = null;
            SAPbobsCOM.UserQueries sboUserQueries = null;
            SAPbobsCOM.UserFields sboUserFields = null;
            SAPbobsCOM.UserFields sboUserFieldsQueryCat = null;

            try
            {
                callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.StartTransaction();

                if (lRetCode == 0)
                {
                    sboQueryCategories = (SAPbobsCOM.QueryCategories)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oQueryCategories);
                    bExists = false;

                    // The category is matched by the first seven characters of the code stored in
                    // U_CALLAZA_CODE.
                    sSql = @"SELECT ""CategoryId"" FROM ""OQCN"" WHERE ""U_CALLAZA_CODE""='" + callaza_a_sQCode.Substring(0, iCodeMaxLength).Replace("'", "''") + @"'";
                    sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                    if (sFoundKey != "")
                    {
                        iCategoryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                        bExists = sboQueryCategories.GetByKey(iCategoryId);
                    }

                    sboQueryCategories.Permissions = "YYYYYYYYYYYYYYYYYYYY";
                    sboUserFieldsQueryCat = sboQueryCategories.UserFields;

                    if (bExists == false)
                    {
                        // A new category gets both the name and the code prefix. An existing one
                        // only gets the name refreshed.
                        sboQueryCategories.Name = callaza_a_sCatName;
                        sboUserFieldsQueryCat.Fields.Item("U_CALLAZA_CODE").Value = callaza_a_sQCode.Substring(0, iCodeMaxLength);
                        lRetCode = sboQueryCategories.Add();
                    }
                    else
                    {
                        sboQueryCategories.Name = callaza_a_sCatName;
                        lRetCode = sboQueryCategories.Update();
                    }

                    // The key of a new category is read back with the same lookup, because Add
                    // does not return it here.
                    if (lRetCode == 0 && bExists == false)
                    {
                        sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);
                        iCategoryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                    }
                }

                // Query
                if (lRetCode == 0)
                {
                    sboUserQueries = (SAPbobsCOM.UserQueries)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserQueries);
                    bExists = false;

                    // The query is matched by its full code inside the resolved category.
                    sSql = @"SELECT ""IntrnalKey"" FROM ""OUQR"" WHERE ""QCategory""=" + iCategoryId + @" AND U_CALLAZA_CODE='" + callaza_a_sQCode.Replace("'", "''") + @"'";
                    sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                    if (sFoundKey != "")
                    {
                        iQueryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                        bExists = sboUserQueries.GetByKey(iQueryId, iCategoryId);
                    }

                    // The query text is set on both paths, so an update also replaces the stored
                    // SQL.
                    sboUserQueries.Query = callaza_a_sQString;
                    sboUserFields = sboUserQueries.UserFields;

                    if (bExists == false)
                    {
                        // If the name is already used in the category, the add-on name is appended
                        // in parentheses. The update path ignores the query's own row.
                        sSql2 = @"SELECT COUNT(*) FROM ""OUQR"" WHERE ""QCategory""=" + iCategoryId + @" AND ""QName""=N'" + callaza_a_sQName.Replace("'", "''") + @"'";
                        if (callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql2) != "0")
                        {
                            callaza_a_sQName = callaza_a_sQName + " (" + callaza_i_clsAddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnName + ")";
                        }

                        sboUserQueries.QueryCategory = iCategoryId;
                        sboUserQueries.QueryDescription = callaza_a_sQName;
                        sboUserFields.Fields.Item("U_CALLAZA_CODE").Value = callaza_a_sQCode;
                        lRetCode = sboUserQueries.Add();
                    }
                    else
                    {
                        sSql2 = @"SELECT COUNT(*) FROM ""OUQR"" WHERE ""QCategory""=" + iCategoryId + @" AND ""QName""=N'" + callaza_a_sQName.Replace("'", "''") + @"' AND ""IntrnalKey""!=" + iQueryId;
                        if (callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql2) != "0")
                        {
                            callaza_a_sQName = callaza_a_sQName + " (" + callaza_i_clsAddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnName + ")";
                        }

                        sboUserQueries.QueryDescription = callaza_a_sQName;
                        lRetCode = sboUserQueries.Update();
                    }

                    // The new query's key is read back with the code lookup.
                    if (lRetCode == 0 && bExists == false)
                    {
                        sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);
                        iQueryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                    }
                }

                // Commits when both steps returned 0. Otherwise it rolls back and throws the
                // company's last error message.
                if (lRetCode == 0)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                }
                else
                {
                    if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                    {
                        callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                    }

                    throw new Exception(callaza_i_clsBusiness.CALLAZA_m_CompanyGetLastErrorMessage());
                }
            }
            catch (Exception ex)
            {
                // Rolls back only while a transaction is still open, then rethrows to the row
                // handler.
                if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                }

                throw ex;
            }
            finally
            {
                if (sboUserFields != null)
                {
                    Marshal.ReleaseComObject(sboUserFields);
                    sboUserFields = null;
                }
                if (sboUserFieldsQueryCat != null)
                {
                    Marshal.ReleaseComObject(sboUserFieldsQueryCat);
                    sboUserFieldsQueryCat = null;
                }

                if (sboQueryCategories != null)
                {
                    Marshal.ReleaseComObject(sboQueryCategories);
                    sboQueryCategories = null;
                }
                if (sboUserQueries != null)
                {
                    Marshal.ReleaseComObject(sboUserQueries);
                    sboUserQueries = null;
                }
            }
        }

        /// <summary>
        /// Removes query.
        /// </summary>
        private void CALLAZA_m_RemoveQuery(string callaza_a_sQCode, string callaza_a_sCatName, string callaza_a_sQName, string callaza_a_sQString)
        {
            // Removes the queries with this exact code from the category that matches its first
            // seven characters. The category itself remains, even when it ends up empty.
            int iCodeMaxLength = 7;
            int lRetCode = 0;
            bool bRemoveFailed = false;
            string sSql = "";
            string sFoundKey;
            int iCategoryId = 0;
            int iQueryId = 0;
            DataTable dtQryId;
            SAPbobsCOM.QueryCategories sboQueryCategories = null;
            SAPbobsCOM.UserQueries sboUserQueries = null;

            try
            {
                callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.StartTransaction();

                sboQueryCategories = (SAPbobsCOM.QueryCategories)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oQueryCategories);

                // A code shorter than seven characters makes Substring throw, and the catch rolls
                // back and rethrows.
                sSql = @"SELECT ""CategoryId"" FROM ""OQCN"" WHERE ""U_CALLAZA_CODE""='" + callaza_a_sQCode.Substring(0, iCodeMaxLength).Replace("'", "''") + @"'";
                sFoundKey = callaza_i_clsBusiness.CALLAZA_m_GetFirstValueFromRecord(sSql);

                if (sFoundKey != "")
                {
                    iCategoryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);
                    sboQueryCategories.GetByKey(iCategoryId);
                }

                // When no category is found, nothing is removed and the empty transaction is
                // committed.
                if (iCategoryId != 0)
                {
                    sboUserQueries = (SAPbobsCOM.UserQueries)callaza_i_clsBusiness.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserQueries);

                    // The code lookup spans all categories; the GetByKey call below keeps only the
                    // queries in the resolved category.
                    sSql = @"SELECT ""IntrnalKey"" FROM ""OUQR"" WHERE ""U_CALLAZA_CODE""=N'" + callaza_a_sQCode.Replace("'", "''") + @"'";
                    dtQryId = callaza_i_clsBusiness.CALLAZA_m_GetDataTable(sSql);

                    if (dtQryId.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtQryId.Rows)
                        {
                            sFoundKey = dr["IntrnalKey"].ToString();
                            iQueryId = callaza_i_clsBusiness.CALLAZA_m_ParseInt(sFoundKey);

                            if (sboUserQueries.GetByKey(iQueryId, iCategoryId) == true)
                            {
                                lRetCode = sboUserQueries.Remove();
                                // One failed Remove rolls back all removals of this call.
                                bRemoveFailed = bRemoveFailed || (lRetCode != 0);
                            }
                        }
                    }
                }

                // Commits only when every Remove returned 0.
                if (bRemoveFailed == false)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                }
                else
                {
                    if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                    {
                        callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                    }

                    throw new Exception(callaza_i_clsBusiness.CALLAZA_m_CompanyGetLastErrorMessage());
                }
            }
            catch (Exception ex)
            {
                if (callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                {
                    callaza_i_clsBusiness.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                }

                throw ex;
            }
            finally
            {
                if (sboQueryCategories != null)
                {
                    Marshal.ReleaseComObject(sboQueryCategories);
                    sboQueryCategories = null;
                }
                if (sboUserQueries != null)
                {
                    Marshal.ReleaseComObject(sboUserQueries);
                    sboUserQueries = null;
                }
            }
        }

        #endregion

        #region CALLAZA EVENT METHODS

        /// <summary>
        /// Raises callaza_Inserting when at least one handler is attached; with no handler it does
        /// nothing.
        /// </summary>
        private void CALLAZA_m_OnInserting(CALLAZA_InsertingEventArgs callaza_EventArgs)
        {
            if (callaza_Inserting != null)
            {
                callaza_Inserting(this, callaza_EventArgs);
            }
        }

        #endregion
    }
}
