/*
 * Runs SQL Server stored procedures over a DI API Company connection and returns their rows with a
 * status in a CALLAZA_ResultSP. Each public Run method checks sysobjects through
 * CALLAZA_m_VerifySP. It then writes the arguments into a single EXEC string, runs that on a
 * recordset kept in a field only for the length of the call, and copies the rows into a DataTable
 * through one of the two CALLAZA_m_GetDataTableFromRecordSet overloads. CALLAZA_m_GenerateResultSP
 * then reads the status from the first row, and the write-only XML flag picks which copying
 * overload is used. When the Company is already in a transaction, the Run methods join it and
 * leave commit or rollback to its owner. Otherwise three of them open and end one themselves, and
 * the overload with a bool flag does so only when the flag is true.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using CALLAZA.Base.DataSupply;
using SAPbobsCOM;

namespace CALLAZA.Base.StoredProcs
{
    /// <summary>
    /// Runs stored procedures through the DI API. Each call checks that the procedure exists,
    /// builds an EXEC command from the parameter list, and returns the rows with a status code and
    /// message in a CALLAZA_ResultSP.
    /// </summary>
    public class CALLAZA_StoredProc
    {
        /// <summary>
        /// Supplies CALLAZA_m_SetCultureInfoUS, which the Run methods and both table-copying
        /// methods call before they turn values into text.
        /// </summary>
        private CALLAZA.Base.AddOn.CALLAZA_AddOn callaza_i_clsAddOn;
        /// <summary>
        /// False by default, so results are copied field by field. When true, the Run methods use
        /// the two-argument copy, which tries the recordset's XML export first.
        /// </summary>
        private bool callaza_i_bGetDataTableAsXML = false;
        /// <summary>
        /// Connection used for the transaction calls, the EXEC recordsets and the existence query
        /// in CALLAZA_m_VerifySP.
        /// </summary>
        private Company callaza_i_sboCompany;
        /// <summary>
        /// Holds the recordset of the call in progress. Each Run method creates it after the
        /// existence check, and its finally block releases the COM object and sets the field back
        /// to null, on failure as well.
        /// </summary>
        private Recordset callaza_i_sboRecordset;
        /// <summary>
        /// First key for CALLAZA_Lang lookups, paired with keys such as CALLAZA_m_RunSP_01 to fetch
        /// the error text.
        /// </summary>
        private string callaza_i_sBaseFormName = "CALLAZA_StoredProc";

        #region Constructor and Properties

        /// <summary>
        /// Stores both references unchecked, so a null add-on or company only shows up when a Run
        /// method first uses it.
        /// </summary>
        public CALLAZA_StoredProc(CALLAZA.Base.AddOn.CALLAZA_AddOn callaza_a_clsAddOn, Company callaza_a_sboCompany)
        {
            callaza_i_clsAddOn      = callaza_a_clsAddOn;
            callaza_i_sboCompany    = callaza_a_sboCompany;
        }

        public Company CALLAZA_p_SboCompany 
        {
            get { return callaza_i_sboCompany; }
        }

        /// <summary>
        /// Write-only, and the value stays in effect for every later call on this instance until it
        /// is set again.
        /// </summary>
        public bool CALLAZA_p_GetDataTableAsXML
        {
            set { callaza_i_bGetDataTableAsXML = value;}
        }

        #endregion

        /// <summary>
        /// Same flow as CALLAZA_m_RunSP with its own message keys. It always opens or joins a
        /// transaction, and it rethrows on failure. The iteration arguments are not read.
        /// </summary>
        public CALLAZA_ResultSP CALLAZA_m_RunBatchSP(string callaza_a_sNameSP, ArrayList callaza_a_alParams, int callaza_a_iCurrentIteration, int callaza_a_iCountOfIterations)
        {
            // True when the Company was already in a transaction on entry. This call then neither
            // commits nor rolls back, and leaves that to whoever opened it.
            bool wIsInTransaction = false;
            CALLAZA_ResultSP wResultSP = null;            
            Type wTypeParam = null;
            // Starts with a space so the arguments stand apart from the procedure name. With no
            // parameters the command is just the name followed by that space.
            string wArrParams = " ";
            string wTerm = "";
            string wErrorMessage = string.Empty;
            
            try
            {
                if (callaza_i_sboCompany.InTransaction) wIsInTransaction = true;
                else callaza_i_sboCompany.StartTransaction();

                // A missing procedure is not an exception. The else branch builds an error result,
                // and a transaction opened here is still committed.
                if (this.CALLAZA_m_VerifySP(callaza_a_sNameSP))
                {
                    callaza_i_sboRecordset = (Recordset)callaza_i_sboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                    int wCountVar = 0;
                    // The count marks the last parameter, which gets no trailing separator.
                    int wCountParams = callaza_a_alParams.Count;
                    // A null element throws on GetType, which lands in the catch. That rolls back
                    // a transaction opened here and rethrows.
                    foreach (object wParam in callaza_a_alParams)
                    {
                        wCountVar += 1;
                        wTypeParam = wParam.GetType();
                        if (wCountVar == wCountParams) wTerm = "";
                        else wTerm = ", ";

                        // Example: the parameters "O'Brien", 42 and 3.5m give " 'O''Brien', 42,
                        // 3.5", so the command becomes EXEC name 'O''Brien', 42, 3.5.
                        switch (wTypeParam.Name)
                        {
                            case "String":
                                // Single quotes are doubled so the value stays one T-SQL string
                                // literal. The literal carries no N prefix.
                                wArrParams = wArrParams + "'" + wParam.ToString().Replace("'", "''") + "'" + wTerm;
                                break;
                            case "Int32":
                                // Numbers are written bare, with a decimal point, and dates as
                                // 'yyyyMMdd HH:mm:ss'. Other types add no argument text.
                                wArrParams = wArrParams + wParam.ToString() + wTerm;
                                break;
                            case "Int64":
                            case "Decimal":
                            case "Double":
                                // InvariantCulture keeps a point as the decimal separator whatever
                                // the thread culture, so the value is written 3.5 and not 3,5.
                                wArrParams = wArrParams + Convert.ToString(wParam, CultureInfo.InvariantCulture) + wTerm;
                                break;
                            case "DateTime":
                                // A fixed pattern with invariant culture, so the text does not
                                // depend on the thread's date settings. SQL Server reads the
                                // unseparated yyyyMMdd form regardless of its DATEFORMAT setting.
                                wArrParams = wArrParams + "'" + ((DateTime)wParam).ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'" + wTerm;
                                break;
                        }
                    }

                    callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS();
                    string wSQLCommand = "EXEC " + callaza_a_sNameSP + wArrParams;
                    // DoQuery runs the whole EXEC on the Company's connection, inside the
                    // transaction opened or joined above.
                    callaza_i_sboRecordset.DoQuery(wSQLCommand);

                    DataTable wDataTable = null;

                    if (callaza_i_bGetDataTableAsXML) wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset, true);
                    else wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset);
                    // Return code "0" sends GenerateResultSP into its only branch that inspects
                    // rows, where the procedure's first row decides IsError.
                    wResultSP = this.CALLAZA_m_GenerateResultSP("0", wDataTable);
                }
                else
                {
                    wResultSP = new CALLAZA_ResultSP();
                    wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                    wErrorMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_RunBatchSP_01");
                    wErrorMessage = wErrorMessage.Replace("%par1%", callaza_a_sNameSP);
                    wResultSP.CALLAZA_p_ErrorMsg = wErrorMessage;
                    wResultSP.CALLAZA_p_ResultTable = new DataTable();
                }

                // Commits both the success result and the procedure-not-found result, but only for
                // a transaction this call opened.
                if (!wIsInTransaction) callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_Commit);
            }
            catch (Exception ex)
            {
                // The rollback runs before the rethrow, so the caller sees the exception after
                // this call's own transaction is already undone. A joined transaction is left open
                // for its owner.
                if (!wIsInTransaction)  callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_RollBack);

                wResultSP = new CALLAZA_ResultSP();
                wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                wErrorMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_RunBatchSP_02");
                wResultSP.CALLAZA_p_ErrorMsg = wErrorMessage + " {" + callaza_a_sNameSP + "} : " + Environment.NewLine + ex.Message;
                wResultSP.CALLAZA_p_ResultTable = new DataTable();
                
                // The inner message is carried only in the text, not as InnerException.
                throw new Exception("CALLAZA_StroredProc :: RunSP :: " + ex.Message);
            }
            finally
            {
                // Runs after the commit, rollback or rethrow. The field is null when the procedure
                // was not found, because no recordset was created then.
                if (callaza_i_sboRecordset != null)
                {
                    // Releasing the COM wrapper frees the DI API recordset now rather than at
                    // garbage collection.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_i_sboRecordset);
                    callaza_i_sboRecordset = null;
                }
            }

            return wResultSP;
        }


        /// <summary>
        /// Runs the procedure, opening or joining a transaction only when callaza_a_bInTransaction
        /// is true.
        /// </summary>
        public CALLAZA_ResultSP CALLAZA_m_RunSP(string callaza_a_sNameSP, ArrayList callaza_a_alParams, bool callaza_a_bInTransaction)
        {
            // Stays false when callaza_a_bInTransaction is false, so the end-transaction
            // conditions below also test the flag.
            bool wIsInTransaction = false;
            CALLAZA_ResultSP wResultSP = null;
            Type wTypeParam = null;
            string wArrParams = " ";
            string wTerm = ""; 
            try
            {
                // With the flag false, the procedure runs with no transaction started or ended by
                // this call.
                if (callaza_a_bInTransaction)
                {
                    if (callaza_i_sboCompany.InTransaction)  wIsInTransaction = true;
                    else callaza_i_sboCompany.StartTransaction(); 
                }

                if (this.CALLAZA_m_VerifySP(callaza_a_sNameSP))
                {
                    callaza_i_sboRecordset = (Recordset)callaza_i_sboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                    int wCountVar = 0;
                    int wCountParams = callaza_a_alParams.Count;
                    foreach (object wParam in callaza_a_alParams)
                    {
                        wCountVar += 1;
                        wTypeParam = wParam.GetType();
                        if (wCountVar == wCountParams) wTerm = "";
                        else wTerm = ", ";

                        switch (wTypeParam.Name)
                        {
                            case "String":
                                wArrParams = wArrParams + "'" + wParam.ToString().Replace("'", "''") + "'" + wTerm;
                                break;
                            case "Int32":
                                wArrParams = wArrParams + wParam.ToString() + wTerm;
                                break;
                            case "Int64":
                            case "Decimal":
                            case "Double":
                                wArrParams = wArrParams + Convert.ToString(wParam, CultureInfo.InvariantCulture) + wTerm;
                                break;
                            case "DateTime":
                                wArrParams = wArrParams + "'" + ((DateTime)wParam).ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'" + wTerm;
                                break;
                        }
                    }

                    string wSQLCommand = "EXEC " + callaza_a_sNameSP + wArrParams;
                    // Int64, Decimal, Double and DateTime above are already formatted with
                    // InvariantCulture. The culture set here comes before the result rows are
                    // copied.
                    callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS();
                    callaza_i_sboRecordset.DoQuery(wSQLCommand);
                 
                    DataTable wDataTable = null;
                    if (callaza_i_bGetDataTableAsXML) wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset, true);
                    else wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset);
                    wResultSP = this.CALLAZA_m_GenerateResultSP("0", wDataTable);
                }
                else
                {
                    wResultSP = new CALLAZA_ResultSP();
                    wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                    // The message text is fixed here, while the other overloads read theirs from
                    // CALLAZA_Lang.
                    wResultSP.CALLAZA_p_ErrorMsg = "Stored procedure {" + callaza_a_sNameSP + "} not exist !";
                    wResultSP.CALLAZA_p_ResultTable = new DataTable();
                }

                if ((!wIsInTransaction) && (callaza_a_bInTransaction)) 
                    callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_Commit);
            }
            catch (Exception ex)
            {
                // Unlike RunBatchSP, failures are returned as an error result and not rethrown, so
                // callers have to check the result's error fields.
                if ((!wIsInTransaction) && (callaza_a_bInTransaction)) 
                    callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_RollBack);

                wResultSP = new CALLAZA_ResultSP();
                wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                // The exception message follows a line break after the procedure name in braces.
                wResultSP.CALLAZA_p_ErrorMsg = "Stored procedure {" + callaza_a_sNameSP + "} : " + Environment.NewLine + ex.Message;
                wResultSP.CALLAZA_p_ResultTable = new DataTable();

            }
            finally
            {
                if (callaza_i_sboRecordset != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_i_sboRecordset);
                    callaza_i_sboRecordset = null;
                }
            }

            return wResultSP;
        }


        /// <summary>
        /// Works like the bool overload called with true: it always opens or joins a transaction
        /// and reports failures through the returned result instead of throwing.
        /// </summary>
        public CALLAZA_ResultSP CALLAZA_m_RunSP(string callaza_a_sNameSP, ArrayList callaza_a_alParams)
        {
            bool wIsInTransaction = false;
            CALLAZA_ResultSP wResultSP = null;
            Type wTypeParam = null;
            string wArrParams = " ";
            string wTerm = ""; 
            
            try
            {
                if (callaza_i_sboCompany.InTransaction)  wIsInTransaction = true;
                else callaza_i_sboCompany.StartTransaction(); 

                if (this.CALLAZA_m_VerifySP(callaza_a_sNameSP))
                {
                    callaza_i_sboRecordset = (Recordset)callaza_i_sboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                    int wCountVar = 0;
                    int wCountParams = callaza_a_alParams.Count;
                    foreach (object wParam in callaza_a_alParams)
                    {
                        wCountVar += 1;
                        wTypeParam = wParam.GetType();
                        if (wCountVar == wCountParams) wTerm = "";
                        else wTerm = ", ";

                        switch (wTypeParam.Name)
                        {
                            case "String":
                                wArrParams = wArrParams + "'" + wParam.ToString().Replace("'", "''") + "'" + wTerm;
                                break;
                            case "Int32":
                                wArrParams = wArrParams + wParam.ToString() + wTerm;
                                break;
                            case "Int64":
                            case "Decimal":
                            case "Double":
                                wArrParams = wArrParams + Convert.ToString(wParam, CultureInfo.InvariantCulture) + wTerm;
                                break;
                            case "DateTime":
                                wArrParams = wArrParams + "'" + ((DateTime)wParam).ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'" + wTerm;
                                break;
                        }
                    }

                    string wSQLCommand = "EXEC " + callaza_a_sNameSP + wArrParams;
                    callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS();
                    callaza_i_sboRecordset.DoQuery(wSQLCommand);
                 
                    DataTable wDataTable = null;
                    if (callaza_i_bGetDataTableAsXML) wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset, true);
                    else wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset);
                    wResultSP = this.CALLAZA_m_GenerateResultSP("0", wDataTable);
                }
                else
                {
                    wResultSP = new CALLAZA_ResultSP();
                    wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                    // The CALLAZA_Lang text for a missing procedure, with its %par1% placeholder
                    // replaced by the procedure name.
                    string error_message = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_RunSP_01");
                    error_message = error_message.Replace("%par1%", callaza_a_sNameSP);
                    wResultSP.CALLAZA_p_ErrorMsg = error_message;
                    wResultSP.CALLAZA_p_ResultTable = new DataTable();
                }

                if (!wIsInTransaction) callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_Commit);
            }
            catch (Exception ex)
            {
                // Rolls back only a transaction opened in this call, and the error is then
                // returned, not rethrown.
                if (!wIsInTransaction) callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_RollBack);

                wResultSP = new CALLAZA_ResultSP();
                wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                // The looked-up text is followed by the name in braces and, on a new line, the
                // exception message.
                string error_message = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_RunSP_02");
                wResultSP.CALLAZA_p_ErrorMsg = error_message + " {" + callaza_a_sNameSP + "} : " + Environment.NewLine + ex.Message;
                wResultSP.CALLAZA_p_ResultTable = new DataTable();
            }
            finally
            {
                if (callaza_i_sboRecordset != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_i_sboRecordset);
                    callaza_i_sboRecordset = null;
                }
            }

            return wResultSP;
        }


        /// <summary>
        /// Formats each argument from an explicit type code at the same index, not from its runtime
        /// type. This lets the caller choose between plain and N-prefixed string literals or bare
        /// numbers.
        /// </summary>
        public CALLAZA_ResultSP CALLAZA_m_RunSP(string callaza_a_sNameSP, ArrayList callaza_a_alParams, ArrayList callaza_a_alParamsType)
        {
            bool wIsInTransaction = false;
            CALLAZA_ResultSP wResultSP = null;
            string wParamType = "";
            string wArrParams = " ";
            string wTerm = "";
            string wErrorMessage = string.Empty;

            try
            {
                if (callaza_i_sboCompany.InTransaction) wIsInTransaction = true;
                else callaza_i_sboCompany.StartTransaction();

                if (this.CALLAZA_m_VerifySP(callaza_a_sNameSP))
                {
                    // The two lists must match one for one. Otherwise nothing runs, the
                    // CALLAZA_m_RunSP_03 error result is returned, and the transaction is still
                    // committed.
                    if (callaza_a_alParamsType.Count == callaza_a_alParams.Count)
                    {
                        callaza_i_sboRecordset = (Recordset)callaza_i_sboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);

                        callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS();
                        int wCountParams = callaza_a_alParams.Count;
                        for (int index = 0; index < wCountParams; index++)
                        {
                            // Codes are upper-cased, so "nv" and "NV" match alike. A null code or
                            // null value throws on ToString and ends in the catch.
                            wParamType = callaza_a_alParamsType[index].ToString().ToUpper();
                            if (index == wCountParams - 1) wTerm = "";
                            else wTerm = ", ";

                            switch (wParamType)
                            {
                                case "V":
                                    wArrParams = wArrParams + "'" + callaza_a_alParams[index].ToString().Replace("'", "''") + "'" + wTerm;
                                    break;
                                case "NV":
                                    // The N prefix makes SQL Server read the literal as Unicode,
                                    // so characters outside the database code page are kept.
                                    wArrParams = wArrParams + "N'" + callaza_a_alParams[index].ToString().Replace("'", "''") + "'" + wTerm;
                                    break;
                                case "I":
                                    // Written without quotes or escaping, so the value has to
                                    // already be valid numeric text.
                                    wArrParams = wArrParams + callaza_a_alParams[index].ToString() + wTerm;
                                    break;
                                case "D":
                                    // D is written with ToString under the US culture set above,
                                    // so a decimal point is used, not a comma.
                                    wArrParams = wArrParams + callaza_a_alParams[index].ToString() + wTerm;
                                    break;
                            }
                        }
                        string wSQLCommand = "EXEC " + callaza_a_sNameSP + wArrParams;
                        // As in the other overloads, the whole command runs in one DoQuery inside
                        // the transaction opened or joined above.
                        callaza_i_sboRecordset.DoQuery(wSQLCommand);

                        DataTable wDataTable = null;
                        if (callaza_i_bGetDataTableAsXML) wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset, true);
                        else wDataTable = this.CALLAZA_m_GetDataTableFromRecordSet(callaza_i_sboRecordset);
                        wResultSP = this.CALLAZA_m_GenerateResultSP("0", wDataTable);
                    }
                    else
                    {
                        wResultSP = new CALLAZA_ResultSP();
                        wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                        wErrorMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_RunSP_03");
                        wErrorMessage = wErrorMessage.Replace("%par1%", callaza_a_sNameSP);
                        wResultSP.CALLAZA_p_ErrorMsg = wErrorMessage;
                        wResultSP.CALLAZA_p_ResultTable = new DataTable();
                    }
                }
                else
                {
                    wResultSP = new CALLAZA_ResultSP();
                    wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                    wErrorMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_RunSP_01");
                    wErrorMessage = wErrorMessage.Replace("%par1%", callaza_a_sNameSP);
                    wResultSP.CALLAZA_p_ErrorMsg = wErrorMessage;
                    wResultSP.CALLAZA_p_ResultTable = new DataTable();
                }

                // Commits after success and after either error result built above, but only when
                // this call opened the transaction.
                if (!wIsInTransaction) callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_Commit);
            }
            catch (Exception ex)
            {
                // Rolls back only its own transaction, then returns the error result with key
                // CALLAZA_m_RunSP_02.
                if (!wIsInTransaction) callaza_i_sboCompany.EndTransaction(BoWfTransOpt.wf_RollBack);

                wResultSP = new CALLAZA_ResultSP();
                wResultSP.CALLAZA_p_ErrorCode = "CALLAZA_ERROR !!! ";
                wErrorMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_RunSP_02");
                wResultSP.CALLAZA_p_ErrorMsg = wErrorMessage + " {" + callaza_a_sNameSP + "} : " + Environment.NewLine + ex.Message;
                wResultSP.CALLAZA_p_ResultTable = new DataTable();
            }
            finally
            {
                if (callaza_i_sboRecordset != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_i_sboRecordset);
                    callaza_i_sboRecordset = null;
                }
            }

            return wResultSP;
        }

        /// <summary>
        /// Turns the copied rows into a status. The first column of the first row is read as an
        /// error code and, when it is not "0", the second column is read as the message. Example: a
        /// first row ("5", "Stock too low") gives ErrorCode "5", IsError true and ErrorMsg "Stock
        /// too low". A first row starting with "0" gives IsError false and leaves the message
        /// untouched.
        /// </summary>
        private CALLAZA_ResultSP CALLAZA_m_GenerateResultSP(string callaza_a_sboReturnCode, DataTable callaza_a_DataTable)
        {
            CALLAZA_ResultSP wResultSP = new CALLAZA_ResultSP();
            wResultSP.CALLAZA_p_SboReturnCode = callaza_a_sboReturnCode;

            // Every caller in this class passes "0". Any other code would skip the row checks and
            // leave IsError and ErrorCode at their defaults.
            if (callaza_a_sboReturnCode == "0")
            {
                if (callaza_a_DataTable.Rows.Count != 0)
                {
                    // Values are already text here, so the comparison below is a string comparison
                    // against "0".
                    wResultSP.CALLAZA_p_ErrorCode = callaza_a_DataTable.Rows[0][0].ToString();
					
					if (wResultSP.CALLAZA_p_ErrorCode == "0") wResultSP.CALLAZA_p_IsError = false;
					else
					{
						wResultSP.CALLAZA_p_IsError = true;
						// A non-zero code needs at least a second column. With only one column
						// this index throws, and the calling Run method's catch handles it.
						wResultSP.CALLAZA_p_ErrorMsg = callaza_a_DataTable.Rows[0][1].ToString();
					}

                    wResultSP.CALLAZA_p_IsResultTableNullRows = false;
                }
                else
                {
                    // An empty result counts as success. IsResultTableNullRows and ErrorCode keep
                    // whatever CALLAZA_ResultSP sets by default.
                    wResultSP.CALLAZA_p_IsError = false;
                }
            }

            // The table is attached in every case, including error rows, so callers can still read
            // all returned rows.
            wResultSP.CALLAZA_p_ResultTable = callaza_a_DataTable;

            return wResultSP;
        }

        /// <summary>
        /// Copies the recordset field by field. Each column is added with only a name, so it is
        /// typed string and every value is stored as text.
        /// </summary>
        private DataTable CALLAZA_m_GetDataTableFromRecordSet(SAPbobsCOM.Recordset callaza_a_SboRecordSet)
        {
            DataTable wDataTable  = new DataTable();
            SAPbobsCOM.Fields wFields = null;

            try
            {
                // Set before the conversions below, which call ToString without a format provider
                // and so use the current culture.
                callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS();
                wFields = callaza_a_SboRecordSet.Fields;
                foreach (Field wField in wFields)
                {
                    wDataTable.Columns.Add(wField.Name);
                }

                // RecordCount is read once, and MoveFirst puts the cursor on the first row before
                // the loop. With no rows the table keeps only its column names.
                if (callaza_a_SboRecordSet.RecordCount > 0)
                {
                    int wCantidadRegistros = callaza_a_SboRecordSet.RecordCount;

                    callaza_a_SboRecordSet.MoveFirst();

                    for (int i = 0; i < wCantidadRegistros; i++)
                    {
                        DataRow wNewRow;
                        wNewRow = wDataTable.NewRow();

                        foreach (Field wField in wFields)
                        {
                            if (wField.Type == BoFieldTypes.db_Float)
                            {
                                // Convert.ToDecimal keeps at most 15 significant digits of a
                                // double, so a stored 0.30000000000000004 becomes 0.3 before
                                // ToString.
                                wNewRow[wField.Name] = Convert.ToDecimal(wField.Value).ToString();
                            }
                            else
                            {
                                // Dates, integers and strings take their default text in the
                                // current culture.
                                wNewRow[wField.Name] = wField.Value.ToString();
                            }
                        }

                        wDataTable.Rows.Add(wNewRow);
                        // MoveNext is called once per counted row, so the loop reads exactly
                        // RecordCount rows.
                        callaza_a_SboRecordSet.MoveNext();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any COM or conversion failure gets a method prefix, and the calling Run method's
                // catch then handles it.
                throw new Exception("CALLAZA_StroredProc :: GetDataTableFromRecordSet :: " + ex.Message);
            }
            finally
            {
                // Releases each Field wrapper and then the Fields collection, so the DI API
                // objects do not wait for garbage collection. This also runs on failure.
                if (wFields != null)
                {
                    foreach (object wField in wFields)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject((Field)wField);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wFields);
                    wFields = null;
                }
            }

            return wDataTable;

        }

        /// <summary>
        /// Same copy, but it first tries the recordset's XML export. When that export throws, it
        /// falls back to the field-by-field loop of the other overload.
        /// </summary>
        private DataTable CALLAZA_m_GetDataTableFromRecordSet(SAPbobsCOM.Recordset callaza_a_SboRecordSet, bool a_bGetAsXML)
        {
            DataTable wDataTable  = new DataTable();
            SAPbobsCOM.Fields wFields = null;

            try
            {
                callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS();
               
                bool callaza_l_bNoXmlExport = false;

                try
                {
                    // The result of this probe is discarded. The call only shows whether the
                    // export works for this recordset, and when rows are present GetAsXML is
                    // called again below.
                    callaza_a_SboRecordSet.GetAsXML();
                }
                catch { callaza_l_bNoXmlExport = true;}

                if (callaza_l_bNoXmlExport)//No XML Format
                {
                      wFields = callaza_a_SboRecordSet.Fields;
                      foreach (Field wField in wFields)
                      {
                          wDataTable.Columns.Add(wField.Name);
                      }

                      if (callaza_a_SboRecordSet.RecordCount > 0)
                      {
                          int wCantidadRegistros = callaza_a_SboRecordSet.RecordCount;

                          callaza_a_SboRecordSet.MoveFirst();

                          for (int i = 0; i < wCantidadRegistros; i++)
                          {
                              DataRow wNewRow;
                              wNewRow = wDataTable.NewRow();

                              foreach (Field wField in wFields)
                              {
                                  if (wField.Type == BoFieldTypes.db_Float)
                                  {
                                      wNewRow[wField.Name] = Convert.ToDecimal(wField.Value).ToString();
                                  }
                                  else
                                  {
                                      wNewRow[wField.Name] = wField.Value.ToString();
                                  }
                              }

                              wDataTable.Rows.Add(wNewRow);
                              callaza_a_SboRecordSet.MoveNext();
                          }
                      }               
                }
                else//If  XML Format
                {
                    if (callaza_a_SboRecordSet.RecordCount > 0)
                    {
                        System.IO.StringReader wStringReader = new System.IO.StringReader(callaza_a_SboRecordSet.GetAsXML());
                        System.Data.DataSet wDataSet = new System.Data.DataSet();
                        // With XmlReadMode.Auto, ReadXml uses an inline schema if the XML has one
                        // and otherwise infers columns, which are then strings.
                        wDataSet.ReadXml(wStringReader, System.Data.XmlReadMode.Auto);
                        // Takes the DataSet table named row, built from the XML elements of that
                        // name, in place of the empty table created above.
                        wDataTable = wDataSet.Tables["row"];
                    }
                    else
                    {
                        // With no rows the XML is not parsed. Only column names are copied from
                        // the fields, which gives an empty table that GenerateResultSP treats as
                        // success.
                        wFields = callaza_a_SboRecordSet.Fields;
                        foreach (Field wField in wFields)
                        {
                            wDataTable.Columns.Add(wField.Name);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_StroredProc :: GetDataTableFromRecordSet :: " + ex.Message);
            }
            finally
            {
                // wFields stays null on the XML path with rows, so only the field-based paths
                // release Field wrappers here.
                if(wFields != null)
                {
                    foreach (object wField in wFields)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject((Field)wField);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wFields);
                    wFields = null;
                }
            }

            return wDataTable;

        }

        /// <summary>
        /// Looks in sysobjects for a procedure in the dbo schema. Because the name is wrapped as
        /// [dbo].[name], it must be the bare name without schema or brackets.
        /// </summary>
        private bool CALLAZA_m_VerifySP(string callaza_a_sNameSP)
        {
            bool wExist = false;
            DataSupply.CALLAZA_DataSupply wDataSupply = null;
            string wSQLCommand = "select * from dbo.sysobjects where id = object_id(N'[dbo].[callaza_parameter]') and OBJECTPROPERTY(id, N'IsProcedure') = 1";

            try
            {
                
                // Single quotes in the name are doubled before it replaces the placeholder.
                // Example: MySP gives object_id(N'[dbo].[MySP]'), and any row returned means the
                // procedure exists.
                wSQLCommand = wSQLCommand.Replace("callaza_parameter", (callaza_a_sNameSP ?? string.Empty).Replace("'", "''"));
                wDataSupply = this.CALLAZA_m_GetDataSupply(wSQLCommand);

                if (wDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    wExist = true;
                }
            }
            catch (Exception ex)
            {
                // Errors from the query get a method prefix, and in the Run methods they reach
                // their catch blocks.
                throw new Exception("CALLAZA_StroredProc :: VerifySP :: " + ex.Message);
            }
            finally 
            {
                // The null check covers a CALLAZA_DataSupply constructor that threw, and on every
                // other path the instance is disposed.
                if (wDataSupply != null) wDataSupply.Dispose();
            }

            return wExist;
        }

        /// <summary>
        /// Runs the SQL text through the CALLAZA_DataSupply constructor and returns the instance,
        /// which the caller then disposes, as CALLAZA_m_VerifySP does.
        /// </summary>
        private DataSupply.CALLAZA_DataSupply CALLAZA_m_GetDataSupply(string callaza_a_sSQLCommand)
        {
            DataSupply.CALLAZA_DataSupply wDataSupply = null;
            
            try
            {
                wDataSupply = new DataSupply.CALLAZA_DataSupply(callaza_i_sboCompany, callaza_a_sSQLCommand);
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_StroredProc :: GetDataSupply :: " + ex.Message);
            }

            return wDataSupply;
        }

        /// <summary>
        /// Builds a CALLAZA_DataSupply from a recordset instead of SQL text. Constructor failures
        /// get the same GetDataSupply prefix.
        /// </summary>
        private DataSupply.CALLAZA_DataSupply CALLAZA_m_GetDataSupply(SAPbobsCOM.Recordset callaza_a_sboRecordset)
        {
            DataSupply.CALLAZA_DataSupply wDataSupply = null; 

            try
            {
                wDataSupply = new DataSupply.CALLAZA_DataSupply(callaza_a_sboRecordset);
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_StroredProc :: GetDataSupply :: " + ex.Message);
            }

            return wDataSupply;
        }

    }
}
