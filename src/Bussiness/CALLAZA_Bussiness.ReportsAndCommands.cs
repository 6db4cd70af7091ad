/*
 * Registers add-on modules and Crystal report layouts in the SAP Business One company through the
 * DI API, links those layouts into SAP menus, runs SQL text, and reads admin and company settings.
 * Module and menu methods fill SQL templates held in fields by replacing "callaza_parameter..."
 * placeholders with plain text, then run them through one of the CALLAZA_m_ExecSQLCommand
 * overloads. Report registration runs once per language: CALLAZA_m_SetRpts calls
 * CALLAZA_m_DeleteRpt to drop layouts of other versions, then CALLAZA_m_AddRpt to create the
 * layout, upload the template file and stamp it with a "report|language|version" code. Menu
 * registration (CALLAZA_m_ChangeRptSAPMenu, then CALLAZA_m_SetRptSAPMenus, then
 * CALLAZA_m_ExistRptSAPMenu or CALLAZA_m_AddRptSAPMenu) finds layouts again by that code, so a
 * menu entry gets a layout code only when the matching layout was registered before. The remaining
 * helpers convert text, split decimal strings and read assembly attributes.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Text;

using SAPbobsCOM;

namespace CALLAZA.Base.Bussiness
{
    public partial class CALLAZA_Bussiness
    {

        /// <summary>
        /// Metóda na nastavenie modulu do tabulky s modulmi
        /// </summary>
        /// <param name="callaza_a_alParams">Array pre parametre</param>
        public void CALLAZA_m_SetModuls(ArrayList callaza_a_alParams)
        {
            // Fills the module template and runs it with the throwing overload of
            // CALLAZA_m_ExecSQLCommand, so a failed query reaches the caller as an exception and
            // nothing is returned.
            try
            {
                // Placeholder 1 is the module table name. Placeholders 2 to 5 take items 0 to 3 of
                // the list as text, so the list needs at least four items or the indexer throws.
                // Values go into the SQL unchanged, so they must already be in the form the
                // template expects.
                string callaza_l_sSelect = this.callaza_i_sSelectSetModuls.Replace("callaza_parameter1", this.CALLAZA_p_AddOn.CALLAZA_p_TableMODUL);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", callaza_a_alParams[0].ToString());
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter3", callaza_a_alParams[1].ToString());
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter4", callaza_a_alParams[2].ToString());
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter5", callaza_a_alParams[3].ToString());
                // A non-empty CALLAZA_p_PrefixNamespace2 takes priority; only when it equals "" is
                // CALLAZA_p_PrefixNamespace used for placeholder 6.
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter6", (this.CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace2 != "" ? this.CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace2 : this.CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace));

                this.CALLAZA_m_ExecSQLCommand(callaza_l_sSelect);
            }
            catch (Exception callaza_l_cErr)
            {
                throw callaza_l_cErr;
            }
        }

        /// <summary>
        /// Metóda na aktivovanie modulu do tabulky s modulmi
        /// </summary>
        /// <param name="callaza_a_alParams">Array pre parametre</param>
        public void CALLAZA_m_ActiveModuls(ArrayList callaza_a_alParams)
        {
            // Same pattern as CALLAZA_m_SetModuls, but it uses the activation template and fills
            // only placeholders 2 to 4 from list items 0 to 2, so three items are enough.
            try
            {
                string callaza_l_sSelect = this.callaza_i_sSelectActiveModuls.Replace("callaza_parameter1", this.CALLAZA_p_AddOn.CALLAZA_p_TableMODUL);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", callaza_a_alParams[0].ToString());
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter3", callaza_a_alParams[1].ToString());
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter4", callaza_a_alParams[2].ToString());

                this.CALLAZA_m_ExecSQLCommand(callaza_l_sSelect);
            }
            catch (Exception callaza_l_cErr)
            {
                throw callaza_l_cErr;
            }
        }

        /// <summary>
        /// Metóda na zaregystrovanie alebo odregystrovanie modulu v tabulky s modulmi
        /// </summary>
        /// <param name="callaza_a_alParams">Array pre parametre</param>
        public void CALLAZA_m_RegistryModuls(ArrayList callaza_a_alParams)
        {
            try
            {
                // Same three-item pattern with the registration template. Whether the module is
                // registered or unregistered depends only on the values in the list and the
                // template text, not on any branch here.
                string callaza_l_sSelect = this.callaza_i_sSelectRegistryModuls.Replace("callaza_parameter1", this.CALLAZA_p_AddOn.CALLAZA_p_TableMODUL);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", callaza_a_alParams[0].ToString());
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter3", callaza_a_alParams[1].ToString());
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter4", callaza_a_alParams[2].ToString());

                this.CALLAZA_m_ExecSQLCommand(callaza_l_sSelect);
            }
            catch (Exception callaza_l_cErr)
            {
                throw callaza_l_cErr;
            }
        }

        /// <summary>
        /// Metóda na registrovanie reportov do firemnej databázy
        /// </summary>
        /// <param name="callaza_a_alParams">Array pre parametre</param>
        /// <param name="callaza_a_alReturn">Array na vrátenie hodnôt</param>
        /// <returns>Výsledok</returns>
        public bool CALLAZA_m_SetRpts(ArrayList callaza_a_alParams, ref ArrayList callaza_a_alReturn)
        {
            // Starts as true and is set to false by any language that fails, so one failure is
            // enough to return false even if the other two succeed.
            bool callaza_l_bReturn = true;
            // The caller's list is cleared first, so after the call it holds only this report's
            // results: one "name...T" or "name...F" entry per language, in SK, CZ, EN order.
            callaza_a_alReturn.Clear();

            try
            {
                // Drops the last three characters of the configured report directory, and a
                // language code plus "\\" is added back below. For example, with a value such as
                // "C:\\Rpt\\SK\\", this gives "C:\\Rpt\\" and then "C:\\Rpt\\CZ\\" for the Czech
                // pass. A value shorter than three characters makes Substring throw.
                string callaza_l_sRptPath = this.CALLAZA_p_AddOn.CALLAZA_p_RptDirectoryPath.Substring(0, this.CALLAZA_p_AddOn.CALLAZA_p_RptDirectoryPath.Length - 3);
                bool callaza_l_bAdd;
                bool callaza_l_bDelete;

                // List layout: [0] report code (also the file name stem), [1] report type code,
                // [2] SK name, [3] CZ name, [4] EN name, [5] version. Item 5 is read here, so the
                // list needs at least six items.
                string callaza_l_sRpt = callaza_a_alParams[0].ToString();
                string callaza_l_sTypeCode = callaza_a_alParams[1].ToString();
                string callaza_l_sVersion = callaza_a_alParams[5].ToString();

                // The language code goes into the stored layout code and the path. The number is
                // passed unchanged as the layout's language property.
                string callaza_l_sLng = "SK";
                int callaza_l_iLng = 27;
                string callaza_l_sName = callaza_a_alParams[2].ToString();
                string callaza_l_sPath = callaza_l_sRptPath + callaza_l_sLng + "\\";
                bool callaza_l_bResult = true;
                // CALLAZA_m_DeleteRpt removes this language's layouts whose version differs. Its
                // out flag is false when a layout with the same version already exists, and in
                // that case nothing is added.
                callaza_l_bDelete = this.CALLAZA_m_DeleteRpt(callaza_l_sRpt, callaza_l_sTypeCode, callaza_l_sName, callaza_l_sLng, callaza_l_sVersion, out callaza_l_bAdd);
                if (callaza_l_bDelete)
                {
                    if (callaza_l_bAdd)
                    {
                        // The add is attempted only when the delete pass succeeded and no layout
                        // of this version is present. callaza_l_bResult stays true when no add is
                        // needed, so an already current layout still counts as success.
                        callaza_l_bResult = this.CALLAZA_m_AddRpt(callaza_l_sPath, callaza_l_sRpt, callaza_l_sTypeCode, callaza_l_sName, callaza_l_sLng, callaza_l_iLng, callaza_l_sVersion);
                    }
                }
                // A language is marked as failed when the delete pass returned false or the add
                // returned false. An exception from either call skips this and leaves the method,
                // so the later languages are not processed.
                if (callaza_l_bDelete && callaza_l_bResult)
                    callaza_a_alReturn.Add(callaza_l_sName + "...T");
                else
                {
                    callaza_a_alReturn.Add(callaza_l_sName + "...F");
                    callaza_l_bReturn = false;
                }

                // Second pass, for CZ, with the name from item 3. The flags are reset so that
                // results from the SK pass do not carry over.
                callaza_l_sLng = "CZ";
                callaza_l_iLng = 26;
                callaza_l_sName = callaza_a_alParams[3].ToString();
                callaza_l_sPath = callaza_l_sRptPath + callaza_l_sLng + "\\";
                callaza_l_bResult = true;
                callaza_l_bDelete = this.CALLAZA_m_DeleteRpt(callaza_l_sRpt, callaza_l_sTypeCode, callaza_l_sName, callaza_l_sLng, callaza_l_sVersion, out callaza_l_bAdd);
                if (callaza_l_bDelete)
                {
                    if (callaza_l_bAdd)
                    {
                        callaza_l_bResult = this.CALLAZA_m_AddRpt(callaza_l_sPath, callaza_l_sRpt, callaza_l_sTypeCode, callaza_l_sName, callaza_l_sLng, callaza_l_iLng, callaza_l_sVersion);
                    }
                }
                if (callaza_l_bDelete && callaza_l_bResult)
                    callaza_a_alReturn.Add(callaza_l_sName + "...T");
                else
                {
                    callaza_a_alReturn.Add(callaza_l_sName + "...F");
                    callaza_l_bReturn = false;
                }

                // Third pass, for EN, with the name from item 4, following the same
                // delete-then-add rule.
                callaza_l_sLng = "EN";
                callaza_l_iLng = 3;
                callaza_l_sName = callaza_a_alParams[4].ToString();
                callaza_l_sPath = callaza_l_sRptPath + callaza_l_sLng + "\\";
                callaza_l_bResult = true;
                callaza_l_bDelete = this.CALLAZA_m_DeleteRpt(callaza_l_sRpt, callaza_l_sTypeCode, callaza_l_sName, callaza_l_sLng, callaza_l_sVersion, out callaza_l_bAdd);
                if (callaza_l_bDelete)
                {
                    if (callaza_l_bAdd)
                    {
                        callaza_l_bResult = this.CALLAZA_m_AddRpt(callaza_l_sPath, callaza_l_sRpt, callaza_l_sTypeCode, callaza_l_sName, callaza_l_sLng, callaza_l_iLng, callaza_l_sVersion);
                    }
                }
                if (callaza_l_bDelete && callaza_l_bResult)
                    callaza_a_alReturn.Add(callaza_l_sName + "...T");
                else
                {
                    callaza_a_alReturn.Add(callaza_l_sName + "...F");
                    callaza_l_bReturn = false;
                }
            }
            catch (Exception callaza_l_cErr)
            {
                // Exceptions from any language, already prefixed with the report name by the
                // helpers, are rethrown to the caller. Entries added to the list before the
                // failure stay in it.
                throw callaza_l_cErr;
            }

            return callaza_l_bReturn;
        }

        /// <summary>
        /// Metóda na pridanie reportu
        /// </summary>
        /// <param name="callaza_a_sPath">Cesta</param>
        /// <param name="callaza_a_sRpt">Kód prvku Add-onu pre Report</param>
        /// <param name="callaza_a_sTypeCode">Report type</param>
        /// <param name="callaza_a_sName">Názov reportu</param>
        /// <param name="callaza_a_sLng">Kód jazyka Report-u</param>
        /// <param name="callaza_a_iLng">Jazyk Report-u</param>
        /// <param name="callaza_a_sVersion">Verzia Report-u</param>
        /// <returns>Výsledok</returns>
        private bool CALLAZA_m_AddRpt(string callaza_a_sPath, string callaza_a_sRpt, string callaza_a_sTypeCode, string callaza_a_sName, string callaza_a_sLng, int callaza_a_iLng, 
                                    string callaza_a_sVersion)
        {
            // Creates a Crystal layout through ReportLayoutsService, uploads the .rpt content into
            // it, then writes the identifying code. The layout's DocCode ties the three steps
            // together. Returns true or throws; it never returns false.
            bool callaza_l_bReturn = false;

            try
            {
                // Counts existing documents with the same name. Any count other than "0" makes the
                // new layout's name unique by appending the add-on name, so "Invoice" becomes
                // "Invoice (AddOnName)". The extended name is not checked again.
                string callaza_l_sSelect = this.callaza_i_sSelectDocNameCount.Replace("callaza_parameter(DocName)", callaza_a_sName);
                string callaza_l_sValue = this.CALLAZA_m_GetFirstValueFromRecord(callaza_l_sSelect);
                if (callaza_l_sValue != "0")
                {
                    callaza_a_sName = callaza_a_sName + " (" + this.CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnName + ")";
                }

                // The layout metadata is added first because AddReportLayout returns the
                // LayoutCode that both the blob upload and the SQL update below need.
                ReportLayoutsService reportService = (ReportLayoutsService)this.CALLAZA_p_SboCompany.GetCompanyService().GetBusinessService(ServiceTypes.ReportLayoutsService);
                ReportLayout reportData = (ReportLayout)reportService.GetDataInterface(ReportLayoutsServiceDataInterfaces.rlsdiReportLayout);
                reportData.Name = callaza_a_sName;
                reportData.Remarks = this.CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnName;
                reportData.language = callaza_a_iLng;
                reportData.TypeCode = callaza_a_sTypeCode;
                reportData.Author = this.CALLAZA_m_GetCurrentUserName();
                reportData.Category = ReportLayoutCategoryEnum.rlcCrystal;
                string callaza_l_sDocCode = (reportService.AddReportLayout(reportData)).LayoutCode;

                // The file read is the folder for this language plus the report code plus the
                // configured extension, so each language folder must contain a file named after
                // the report code.
                string callaza_l_sFullPath = callaza_a_sPath + callaza_a_sRpt + this.CALLAZA_p_AddOn.CALLAZA_p_RptExtension;

                CompanyService cmpService = this.CALLAZA_p_SboCompany.GetCompanyService();
                BlobParams blobParams = (BlobParams)cmpService.GetDataInterface(CompanyServiceDataInterfaces.csdiBlobParams);
                // Blob target: column Template of table RDOC, in the row whose DocCode key equals
                // the code returned by AddReportLayout.
                blobParams.Table = "RDOC";
                blobParams.Field = "Template";
                BlobTableKeySegment keyDocCode = blobParams.BlobTableKeySegments.Add();
                keyDocCode.Name = "DocCode";
                keyDocCode.Value = callaza_l_sDocCode;

                // Reads the whole file into memory and sends it Base64-encoded, because
                // Blob.Content takes text. A missing file throws here after the layout row already
                // exists, and the exception is prefixed with the name below.
                FileStream fileStream = new FileStream(callaza_l_sFullPath, FileMode.Open, FileAccess.Read);
                int length = (int)fileStream.Length;
                byte[] buffer = new byte[length];
                fileStream.Read(buffer, 0, length);
                fileStream.Close();
                Blob fileBlob = (Blob)cmpService.GetDataInterface(CompanyServiceDataInterfaces.csdiBlob);
                fileBlob.Content = Convert.ToBase64String(buffer, 0, length);
                cmpService.SetBlob(blobParams, fileBlob);

                // Placeholder 1 selects the new layout row by DocCode. For report INV, language CZ
                // and version 3, placeholder 2 becomes "INV|CZ|3".
                callaza_l_sSelect = this.callaza_i_sSelectUpdateRDOC.Replace("callaza_parameter1", callaza_l_sDocCode);
                // The "report|language|version" code is stored on the layout. CALLAZA_m_DeleteRpt
                // and CALLAZA_m_ExistRptSAPMenu find layouts again through this value, so its
                // format must stay the same in all three places.
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", callaza_a_sRpt + "|" + callaza_a_sLng + "|" + callaza_a_sVersion);

                string callaza_l_sErrMsg = "";
                // Uses the non-throwing overload and turns a false result into an exception whose
                // message starts with the report name.
                callaza_l_bReturn = this.CALLAZA_m_ExecSQLCommand(callaza_l_sSelect, out callaza_l_sErrMsg);
                if (!callaza_l_bReturn)
                {
                    throw new Exception(callaza_a_sName + ": " + callaza_l_sErrMsg);
                }

                return callaza_l_bReturn;
            }
            catch (Exception callaza_l_cErr)
            {
                // Adds the "name: " prefix only when the message does not already contain the
                // name. This keeps errors thrown inside the try, which already carry it, from
                // being prefixed twice.
                if (callaza_l_cErr.Message.IndexOf(callaza_a_sName) == -1)
                {
                    throw new Exception(callaza_a_sName + ": " + callaza_l_cErr.Message);
                }
                else
                {
                    throw callaza_l_cErr;
                }
            }
        }

        /// <summary>
        /// Metóda na vymazanie reportu
        /// </summary>
        /// <param name="callaza_a_sRpt">Kód prvku Add-onu pre Report</param>
        /// <param name="callaza_a_sTypeCode">Report type</param>
        /// <param name="callaza_a_sName">Názov reportu</param>
        /// <param name="callaza_a_sLng">Kód jazyka Report-u</param>
        /// <param name="callaza_a_sVersion">Verzia Report-u</param>
        /// <param name="callaza_a_bAdd">Príznak pridania Report-u</param>
        /// <returns>Výsledok</returns>
        private bool CALLAZA_m_DeleteRpt(string callaza_a_sRpt, string callaza_a_sTypeCode, string callaza_a_sName, 
                                        string callaza_a_sLng, string callaza_a_sVersion, out bool callaza_a_bAdd)
        {
            // Defaults: success, and "add needed". If no stored layout exists for this report and
            // language, both stay true, so CALLAZA_m_SetRpts adds a fresh layout.
            bool callaza_l_bReturn = true;
            callaza_a_bAdd = true;

            try
            {
                // The pattern ends in "%", so every stored layout for this report and language is
                // returned, whatever its version. Each row's code has the form
                // "report|language|version", as written by CALLAZA_m_AddRpt.
                string callaza_l_sSelect = this.callaza_i_sSelectRDOC.Replace("callaza_parameter2", callaza_a_sRpt + "|" + callaza_a_sLng + "|%");
                // callaza_i_sSelectRDOC must return columns U_CALLAZA_CODE and DocCode, which the
                // loop reads by name.
                DataTable callaza_l_dt = this.CALLAZA_m_GetDataTable(callaza_l_sSelect);
                if (callaza_l_dt.Rows.Count > 0)
                {
                    string callaza_l_sDocCode;
                    CompanyService cmpService = this.CALLAZA_p_SboCompany.GetCompanyService();
                    ReportLayoutsService reportService = (ReportLayoutsService)cmpService.GetBusinessService(ServiceTypes.ReportLayoutsService);
                    // One ReportLayoutParams object is reused for every deletion, with only its
                    // LayoutCode changed per row.
                    ReportLayoutParams callaza_l_reportLayoutParams = (ReportLayoutParams)reportService.GetDataInterface(ReportLayoutsServiceDataInterfaces.rlsdiReportLayoutParams);
                    foreach (DataRow callaza_l_dr in callaza_l_dt.Rows)
                    {
                        // Strips the "report|language|" prefix to leave the stored version. For
                        // code "INV|SK|2" and version "2" the remainder matches, so that layout is
                        // kept and no add happens. "INV|SK|1" does not match, so that layout is
                        // deleted.
                        if (callaza_l_dr["U_CALLAZA_CODE"].ToString().Replace((callaza_a_sRpt + "|" + callaza_a_sLng + "|"), "") == callaza_a_sVersion)
                        {
                            callaza_a_bAdd = false;
                        }
                        else
                        {
                            callaza_l_sDocCode = callaza_l_dr["DocCode"].ToString();
                            callaza_l_reportLayoutParams.LayoutCode = callaza_l_sDocCode;
                            try
                            {
                                // The DI API delete is tried first. If it throws for any reason,
                                // the catch removes the row with the SQL template instead, and
                                // only a failure of that SQL marks the result false. Later rows
                                // are still processed.
                                reportService.DeleteReportLayout(callaza_l_reportLayoutParams);
                            }
                            catch
                            {
                                string callaza_l_sErrMsg = "";
                                callaza_l_sSelect = this.callaza_i_sSelectDeleteRDOC.Replace("callaza_parameter1", callaza_l_sDocCode);
                                if (this.CALLAZA_m_ExecSQLCommand(callaza_l_sSelect, out callaza_l_sErrMsg) == false)
                                {
                                    callaza_l_bReturn = false;
                                }
                            }
                        }
                    }
                }

                return callaza_l_bReturn;
            }
            catch (Exception callaza_l_cErr)
            {
                // Any other failure, for example in the lookup query, is rethrown with the report
                // name as prefix unless the message already contains it. The return flag is not
                // seen by the caller in this path.
                callaza_l_bReturn = false;
                if (callaza_l_cErr.Message.IndexOf(callaza_a_sName) == -1)
                {
                    throw new Exception(callaza_a_sName + ": " + callaza_l_cErr.Message);
                }
                else
                {
                    throw callaza_l_cErr;
                }
            }
        }

        /// <summary>
        /// Metóda na registrovanie reportu do príslušného SAP menu
        /// </summary>
        /// <param name="callaza_a_alParams">Array pre parametre</param>
        /// <param name="callaza_a_alReturn">Array na vrátenie hodnôt</param>
        /// <returns>Výsledok</returns>
        public bool CALLAZA_m_SetRptSAPMenus(ArrayList callaza_a_alParams, ref ArrayList callaza_a_alReturn)
        {
            // Registers one report in an SAP menu for the current message language only, and adds
            // exactly one result entry, "name...T" or "name...F", to the cleared caller list.
            bool callaza_l_bReturn = true;
            callaza_a_alReturn.Clear();

            try
            {
                // List layout: [0] report code, [1] menu item ID, [2] parent menu, [3] SK name,
                // [4] CZ name, [5] EN name, [6] version, [7] sort position. Item 7 is read, so
                // eight items are required.
                string callaza_l_sRpt = callaza_a_alParams[0].ToString();
                string callaza_l_sFather = callaza_a_alParams[2].ToString();
                string callaza_l_sMenuItem = callaza_a_alParams[1].ToString();
                string callaza_l_sVersion = callaza_a_alParams[6].ToString();
                string callaza_l_sPos = callaza_a_alParams[7].ToString();

                string callaza_l_sName = "";
                string callaza_l_sLayoutCode = "";

                // The menu uses the language of the add-on messages. A language other than SK, CZ
                // or EN leaves the name empty, and the empty name is still used for the lookup and
                // the insert.
                string callaza_l_sLng = CALLAZA_Lang.CALLAZA_p_MessagesLng;
                switch (callaza_l_sLng)
                {
                    case "SK":
                        callaza_l_sName = callaza_a_alParams[3].ToString();
                        break;
                    case "CZ":
                        callaza_l_sName = callaza_a_alParams[4].ToString();
                        break;
                    case "EN":
                        callaza_l_sName = callaza_a_alParams[5].ToString();
                        break;
                }

                bool callaza_l_bResult = true;
                // The existence check also repairs an entry that points at an outdated layout. It
                // returns the layout code it found, which is used for the insert when no entry
                // exists yet.
                if (this.CALLAZA_m_ExistRptSAPMenu(callaza_l_sMenuItem, callaza_l_sLng, callaza_l_sName, callaza_l_sRpt, callaza_l_sVersion, out callaza_l_sLayoutCode) == false)
                {
                    callaza_l_bResult = this.CALLAZA_m_AddRptSAPMenu(callaza_l_sMenuItem, callaza_l_sFather, callaza_l_sName, callaza_l_sLng, callaza_l_sRpt, callaza_l_sVersion, callaza_l_sPos, callaza_l_sLayoutCode);
                }
                if (callaza_l_bResult)
                    callaza_a_alReturn.Add(callaza_l_sName + "...T");
                else
                {
                    callaza_a_alReturn.Add(callaza_l_sName + "...F");
                    callaza_l_bReturn = false;
                }
            }
            catch (Exception callaza_l_cErr)
            {
                // Failures of the check or the insert arrive as exceptions with the report name
                // prefixed. They are rethrown, so in that case no result entry is added.
                throw callaza_l_cErr;
            }

            return callaza_l_bReturn;
        }

        /// <summary>
        ///  Metóda na pridanie reportu do príslušného SAP menu
        /// </summary>
        /// <param name="callaza_a_sMenuItem">Kód prvku Add-onu pre Report</param>
        /// <param name="callaza_a_sFather">SAP menu</param>
        /// <param name="callaza_a_sName">Názov reportu</param>
        /// <param name="callaza_a_sLng">Kód jazyka Report-u</param>
        /// <param name="callaza_a_sRpt">Report</param>
        /// <param name="callaza_a_sVersion">Verzia Report-u</param>
        /// <param name="callaza_a_sPos">Pozícia v SAP menu</param>
        /// <param name="callaza_a_sLayoutCode">Layout code</param>
        /// <returns>Výsledok</returns>
        private bool CALLAZA_m_AddRptSAPMenu(string callaza_a_sMenuItem, string callaza_a_sFather, string callaza_a_sName, string callaza_a_sLng, string callaza_a_sRpt, string callaza_a_sVersion,
                                            string callaza_a_sPos, string callaza_a_sLayoutCode)
        {
            // Fills the menu insert template and runs it. Returns true or throws, so a false
            // result never reaches the caller.
            bool callaza_l_bReturn = false;

            try
            {
                string callaza_l_sErrMsg = "";
                string callaza_l_sSelect = this.callaza_i_sSelectInsertOCMN;
                // The menu item value fills both the GUID and the MenuUID placeholders, so both
                // hold the same identifier.
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter(GUID)", callaza_a_sMenuItem);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter(Name)", callaza_a_sName);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter(Father)", callaza_a_sFather);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter(MenuUID)", callaza_a_sMenuItem);
                // ObjectKey is the layout's DocCode, which links the menu entry to the report
                // layout. It is "" when CALLAZA_m_ExistRptSAPMenu found no layout with this
                // report, language and version.
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter(ObjectKey)", callaza_a_sLayoutCode);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter(SortOrder)", callaza_a_sPos);

                callaza_l_bReturn = this.CALLAZA_m_ExecSQLCommand(callaza_l_sSelect, out callaza_l_sErrMsg);
                if (!callaza_l_bReturn)
                {
                    throw new Exception(callaza_a_sName + ": " + callaza_l_sErrMsg);
                }

                return callaza_l_bReturn;
            }
            catch (Exception callaza_l_cErr)
            {
                if (callaza_l_cErr.Message.IndexOf(callaza_a_sName) == -1)
                {
                    throw new Exception(callaza_a_sName + ": " + callaza_l_cErr.Message);
                }
                else
                {
                    throw callaza_l_cErr;
                }
            }
        }

        /// <summary>
        /// Metóda na existenciu reportu v príslušnom SAP menu
        /// </summary>
        /// <param name="callaza_a_sMenuItem">Kód prvku Add-onu pre Report</param>
        /// <param name="callaza_a_sLng">Kód jazyka Report-u</param>
        /// <param name="callaza_a_sName">Názov reportu</param>
        /// <param name="callaza_a_sRpt">Report</param>
        /// <param name="callaza_a_sVersion">Verzia Report-u</param>
        /// <param name="callaza_a_sLayoutCode">Layout code</param>
        /// <returns>Výsledok</returns>
        private bool CALLAZA_m_ExistRptSAPMenu(string callaza_a_sMenuItem, string callaza_a_sLng, string callaza_a_sName, string callaza_a_sRpt, string callaza_a_sVersion, out string callaza_a_sLayoutCode)
        {
            // Returns true when the menu entry already shows the current layout, or after it has
            // been pointed at the current layout. Returns false when no layout matches, or when a
            // layout matches but the menu item has no stored value, which tells the caller to
            // insert.
            bool callaza_l_bReturn = false;
            callaza_a_sLayoutCode = "";

            try
            {
                // Matches the full "report|language|version" code written by CALLAZA_m_AddRpt, so
                // only a layout of exactly this version is found. If several rows match, the first
                // one's DocCode is used.
                string callaza_l_sSelect = this.callaza_i_sSelectRDOC.Replace("callaza_parameter2", callaza_a_sRpt + "|" + callaza_a_sLng + "|" + callaza_a_sVersion);
                DataTable callaza_l_dt = this.CALLAZA_m_GetDataTable(callaza_l_sSelect);
                if (callaza_l_dt.Rows.Count > 0)
                {
                    callaza_a_sLayoutCode = callaza_l_dt.Rows[0]["DocCode"].ToString();
                    callaza_l_sSelect = this.callaza_i_sSelectOCMN.Replace("callaza_parameter1", callaza_a_sMenuItem);
                    // Reads the layout code currently stored for the menu item. An empty result is
                    // treated as "no entry yet" and leads to the false return.
                    string callaza_l_sValue = this.CALLAZA_m_GetFirstValueFromRecord(callaza_l_sSelect);
                    if (callaza_l_sValue == callaza_a_sLayoutCode) // už existuje korektná verzia
                    {
                        callaza_l_bReturn = true;
                    }
                    else if (callaza_l_sValue != "") // existuje nejaká - upravím LayoutCode
                    {
                        string callaza_l_sErrMsg = "";
                        // The update writes both the new layout code and the current name, so
                        // after a version change the menu text also follows the current language
                        // name.
                        callaza_l_sSelect = this.callaza_i_sSelectUpdateOCMN.Replace("callaza_parameter1", callaza_a_sMenuItem);
                        callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", callaza_a_sLayoutCode);
                        callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter3", callaza_a_sName);
                        // The update's success becomes the return value. On failure the message,
                        // prefixed with the name, is thrown instead of false being returned.
                        callaza_l_bReturn = this.CALLAZA_m_ExecSQLCommand(callaza_l_sSelect, out callaza_l_sErrMsg);
                        if (!callaza_l_bReturn)
                        {
                            throw new Exception(callaza_a_sName + ": " + callaza_l_sErrMsg);
                        }
                    }
                }

                return callaza_l_bReturn;
            }
            catch (Exception callaza_l_cErr)
            {
                if (callaza_l_cErr.Message.IndexOf(callaza_a_sName) == -1)
                {
                    throw new Exception(callaza_a_sName + ": " + callaza_l_cErr.Message);
                }
                else
                {
                    throw callaza_l_cErr;
                }
            }
        }

        /// <summary>
        /// Metóda na zmenu reportu v príslušnom SAP menu
        /// </summary>
        /// <returns>Výsledok</returns>
        public bool CALLAZA_m_ChangeRptSAPMenu()
        {
            // Stays true when the report menu feature is off or the configured collection is
            // empty, so "nothing to do" counts as success.
            bool callaza_l_bResult = true;

            try
            {
                if ((this.CALLAZA_p_AddOn.CALLAZA_p_RptSAPMenu == true) && (this.CALLAZA_p_AddOn.CALLAZA_p_RptSAPMenus.Count > 0))
                {
                    callaza_l_bResult = false;
                    ArrayList callaza_l_alParams = new ArrayList();
                    string callaza_l_sKey;
                    string[] callaza_l_sValue;
                    ArrayList callaza_l_alReturn = new ArrayList();
                    
                    bool callaza_l_bAllOK = true;
                    bool callaza_l_bOK;
                    
                    // Each entry's key is the report code, and its value is a "|"-separated text
                    // with seven fields: menu item, parent, SK name, CZ name, EN name, version,
                    // position. A value with fewer fields makes the indexing throw, and that ends
                    // the whole loop.
                    foreach (DictionaryEntry callaza_l_de in this.CALLAZA_p_AddOn.CALLAZA_p_RptSAPMenus)
                    {
                        callaza_l_sKey = callaza_l_de.Key.ToString();
                        callaza_l_sValue = callaza_l_de.Value.ToString().Split('|');
                        // The parameter list is reused and cleared for each entry.
                        // CALLAZA_m_SetRptSAPMenus reads it before the next iteration, so the
                        // reuse does not mix entries.
                        callaza_l_alParams.Clear();
                        callaza_l_alParams.Add(callaza_l_sKey); // Report name
                        callaza_l_alParams.Add(callaza_l_sValue[0]); // MenuItem
                        callaza_l_alParams.Add(callaza_l_sValue[1]); // Father
                        callaza_l_alParams.Add(callaza_l_sValue[2]); // SKName
                        callaza_l_alParams.Add(callaza_l_sValue[3]); // CZName
                        callaza_l_alParams.Add(callaza_l_sValue[4]); // ENName
                        callaza_l_alParams.Add(callaza_l_sValue[5]); // Version
                        callaza_l_alParams.Add(callaza_l_sValue[6]); // Position

                        // The call runs before the AND is evaluated, so every entry is processed
                        // even after an earlier one has failed. The overall result is true only if
                        // all entries succeeded.
                        callaza_l_bOK = this.CALLAZA_m_SetRptSAPMenus(callaza_l_alParams,ref callaza_l_alReturn);
                        callaza_l_bAllOK = callaza_l_bAllOK && callaza_l_bOK;
                    }

                    callaza_l_bResult = callaza_l_bAllOK;
                }

                return callaza_l_bResult;
            }
            catch (Exception callaza_l_cErr)
            {
                throw callaza_l_cErr;
            }
        }

        /// <summary>
        /// Metóda na načítanie štandardných komunikačných okien
        /// </summary>
        public virtual void CALLAZA_m_ReadStandardMessages()
        {

        }

        /// <summary>
        /// Metóda na načítanie Admin informácií
        /// </summary>
        /// <param name="callaza_a_sCode">Kód parametra</param>
        /// <param name="callaza_a_sValue">Hodnota parametra</param>
        /// <returns>Výsledok</returns>
        public virtual bool CALLAZA_m_GetAdminInfo(string callaza_a_sCode, ref string callaza_a_sValue)
        {
            // Reads one setting from the company's AdminInfo by name. Enum and numeric settings
            // are returned through ToString, and text settings as they are.
            bool callaza_l_bResult = true;
            try
            {
                CompanyService cmpService = this.CALLAZA_p_SboCompany.GetCompanyService();
                SAPbobsCOM.AdminInfo adminInfo = cmpService.GetAdminInfo();

                switch (callaza_a_sCode)
                {
                    case "ThousandsSeparator":
                        callaza_a_sValue = adminInfo.ThousandsSeparator;
                        break;
                    case "DecimalSeparator":
                        callaza_a_sValue = adminInfo.DecimalSeparator;
                        break;
                    case "DateTemplate":
                        callaza_a_sValue = adminInfo.DateTemplate.ToString();
                        break;
                    case "DateSeparator":
                        callaza_a_sValue = adminInfo.DateSeparator;
                        break;
                    case "TimeTemplate":
                        callaza_a_sValue = adminInfo.TimeTemplate.ToString();
                        break;
                    case "LocalCurrency":
                        callaza_a_sValue = adminInfo.LocalCurrency;
                        break;
                    case "SystemCurrency":
                        callaza_a_sValue = adminInfo.SystemCurrency;
                        break;
                    case "DirectIndirectRate":
                        callaza_a_sValue = adminInfo.DirectIndirectRate.ToString();
                        break;
                    case "AccuracyofQuantities":
                        callaza_a_sValue = adminInfo.AccuracyofQuantities.ToString();
                        break;
                    case "PriceAccuracy":
                        callaza_a_sValue = adminInfo.PriceAccuracy.ToString();
                        break;
                    case "TotalsAccuracy":
                        callaza_a_sValue = adminInfo.TotalsAccuracy.ToString();
                        break;
                    case "RateAccuracy":
                        callaza_a_sValue = adminInfo.RateAccuracy.ToString();
                        break;
                    case "PercentageAccuracy":
                        callaza_a_sValue = adminInfo.PercentageAccuracy.ToString();
                        break;
                    case "MeasuringAccuracy":
                        callaza_a_sValue = adminInfo.MeasuringAccuracy.ToString();
                        break;
                    case "CompanyName":
                        callaza_a_sValue = adminInfo.CompanyName;
                        break;
                    case "Country":
                        callaza_a_sValue = adminInfo.Country;
                        break;
                    case "PrintingHeader":
                        callaza_a_sValue = adminInfo.PrintingHeader;
                        break;
                    case "FederalTaxID":
                        callaza_a_sValue = adminInfo.FederalTaxID;
                        break;
                    case "FederalTaxID2":
                        callaza_a_sValue = adminInfo.FederalTaxID2;
                        break;
                    case "AdditionalIdNumber":
                        callaza_a_sValue = adminInfo.AdditionalIdNumber;
                        break;
                    case "PhoneNumber1":
                        callaza_a_sValue = adminInfo.PhoneNumber1;
                        break;
                    // An unknown code, which is case-sensitive, gives an empty value and false
                    // without an exception.
                    default:
                        callaza_a_sValue = "";
                        callaza_l_bResult = false;
                        break;

                }
            }
            catch (Exception callaza_l_cErr)
            {
                // The ref value is cleared before rethrowing, so a caller that catches the
                // exception sees "" instead of an earlier value.
                callaza_a_sValue = "";
                callaza_l_bResult = false;
                throw callaza_l_cErr;
            }

            return callaza_l_bResult;
        }

        /// <summary>
        /// Metóda na načítanie Company informácií
        /// </summary>
        /// <param name="callaza_a_sCode">Kód parametra</param>
        /// <param name="callaza_a_sValue">Hodnota parametra</param>
        /// <returns>Výsledok</returns>
        public virtual bool CALLAZA_m_GetCompanyInfo(string callaza_a_sCode, ref string callaza_a_sValue)
        {
            // Only "EnableAccountSegmentation" is supported. It is returned as bool.TrueString or
            // bool.FalseString ("True"/"False"), so callers can parse it with bool.Parse. Any
            // other code gives "" and false.
            bool callaza_l_bResult = true;
            try
            {
                CompanyService cmpService = this.CALLAZA_p_SboCompany.GetCompanyService();
                SAPbobsCOM.CompanyInfo compInfo = cmpService.GetCompanyInfo();

                if(callaza_a_sCode == "EnableAccountSegmentation")
                {
                    if (compInfo.EnableAccountSegmentation == BoYesNoEnum.tYES)
                    {
                        callaza_a_sValue = bool.TrueString;
                    }
                    else
                    {
                        callaza_a_sValue = bool.FalseString;
                    }
                }
                else
                {
                    callaza_a_sValue = "";
                    callaza_l_bResult = false;
                }


            }
            catch (Exception callaza_l_cErr)
            {
                callaza_a_sValue = "";
                callaza_l_bResult = false;
                throw callaza_l_cErr;
            }

            return callaza_l_bResult;
        }

        /// <summary>
        /// Metóda na načítanie informácií z PeriodCategory objektu
        /// </summary>
        /// <param name="callaza_a_sCode">Kód parametra</param>
        /// <param name="callaza_a_iYear">Rok</param>
        /// <param name="callaza_a_sValue">Hodnota parametra</param>
        /// <returns>Výsledok</returns>
        public virtual bool CALLAZA_m_GetPeriodCategoryInfo(string callaza_a_sCode, int callaza_a_iYear, ref string callaza_a_sValue)
        {
            // Always reports "not available" here: an empty value and false. Any real lookup must
            // come from an override.
            callaza_a_sValue = "";
            return false;
        }

        /// <summary>
        /// Procedúra na vykonanie SQL príkazu
        /// </summary>
        /// <param name="callaza_a_sSQLCommand">SQL príkaz</param>
        public void CALLAZA_m_ExecSQLCommand(string callaza_a_sSQLCommand)
        {
            // Runs one SQL text through a DI API Recordset and lets any failure reach the caller
            // as an exception. The recordset is released in finally whether or not the query
            // fails.
            SAPbobsCOM.Recordset callaza_l_recordSet = null;

            try
            {
                // The culture switch runs before each query in these executors, so SQL built with
                // culture-dependent formatting is executed under whatever culture that method
                // sets.
                this.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                callaza_l_recordSet = this.CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                callaza_l_recordSet.DoQuery(callaza_a_sSQLCommand);
            }
            catch (Exception callaza_l_cErr)
            {
                throw callaza_l_cErr;
            }
            finally
            {
                if (callaza_l_recordSet != null)
                {
                    // Releases the COM recordset at once instead of waiting for garbage
                    // collection.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_recordSet);
                    callaza_l_recordSet = null;
                }
            }
        }

        /// <summary>
        /// Procedúra na vykonanie SQL príkazu
        /// </summary>
        /// <param name="callaza_a_sSQLCommand">SQL príkaz</param>
        /// <param name="callaza_a_sErrMsg">Chybová hláška</param>
        public bool CALLAZA_m_ExecSQLCommand(string callaza_a_sSQLCommand, out string callaza_a_sErrMsg)
        {
            // Non-throwing variant: returns true only when DoQuery completed. Otherwise it returns
            // false, with the exception message in callaza_a_sErrMsg. The message is "" on
            // success.
            bool callaza_l_bReturn = false;
            callaza_a_sErrMsg = "";
            SAPbobsCOM.Recordset callaza_l_recordSet = null;

            try
            {
                this.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                callaza_l_recordSet = this.CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                callaza_l_recordSet.DoQuery(callaza_a_sSQLCommand);
                callaza_l_bReturn = true;
            }
            catch (Exception callaza_l_cErr)
            {
                callaza_a_sErrMsg = callaza_l_cErr.Message;
            }
            finally
            {
                if (callaza_l_recordSet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_recordSet);
                    callaza_l_recordSet = null;
                }
            }

            return callaza_l_bReturn;
        }

        /// <summary>
        /// Procedúra na vykonanie SQL príkazu pod hlavnou transakciou
        /// </summary>
        /// <param name="callaza_a_sSQLCommand">SQL príkaz</param>
        /// <param name="callaza_a_sErrMsg">Chybová hláška</param>
        public bool CALLAZA_m_ExecSQLCommandH(string callaza_a_sSQLCommand, out string callaza_a_sErrMsg)
        {
            // Runs several statements in one SQL text inside a company transaction, so they either
            // all commit or all roll back. Returns true only when every part ran. An empty
            // command, or one that has only delimiters, runs nothing and returns false without
            // starting a transaction.
            bool callaza_l_bReturn = false;
            callaza_a_sErrMsg = "";
            SAPbobsCOM.Recordset callaza_l_recordSet = null;
            bool callaza_l_bInTrans = false;

            try
            {
                this.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();

                // _sSelectDelim separates the statements. Empty pieces, such as the one after a
                // trailing delimiter, are dropped before counting.
                string[] callaza_l_sCommandParts = callaza_a_sSQLCommand.Split(this._sSelectDelim, StringSplitOptions.RemoveEmptyEntries);
                if (callaza_l_sCommandParts.Length > 0)
                {
                    // If a transaction is already open, it belongs to the caller. This method then
                    // neither commits nor rolls back, and a failure is reported only through the
                    // message and the false return.
                    if (CALLAZA_p_SboCompany.InTransaction)
                    {
                        callaza_l_bInTrans = true;
                    }
                    else
                    {
                        CALLAZA_p_SboCompany.StartTransaction();
                    }

                    int callaza_l_iPartsRun = 0;
                    for (int callaza_l_iPart = 0; callaza_l_iPart < callaza_l_sCommandParts.Length; callaza_l_iPart++)
                    {
                        // A new recordset is created for each statement, and the previous one is
                        // released first, so at most one is held at a time. The last one is
                        // released in finally.
                        if (callaza_l_recordSet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_recordSet);
                        callaza_l_recordSet = this.CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                        callaza_l_recordSet.DoQuery(callaza_l_sCommandParts[callaza_l_iPart]);
                        callaza_l_iPartsRun++;
                    }
                    // DoQuery throws on failure, so reaching this line means all parts ran. The
                    // counter comparison makes that explicit in the result.
                    callaza_l_bReturn = (callaza_l_iPartsRun == callaza_l_sCommandParts.Length);
                    

                    if (!callaza_l_bInTrans)
                    {
                        CALLAZA_p_SboCompany.EndTransaction(BoWfTransOpt.wf_Commit);
                    }
                }
            }
            catch (Exception callaza_l_cErr)
            {
                callaza_a_sErrMsg = callaza_l_cErr.Message;

                // Rolls back only a transaction this method started. The rollback call is wrapped
                // so that a COM error during rollback cannot replace the original error message.
                if (!callaza_l_bInTrans)
                {
                    try // cez COM môže nastať chyba - ale to je len utančko, rollback sa vykoná v každom prípade
                    {
                        CALLAZA_p_SboCompany.EndTransaction(BoWfTransOpt.wf_RollBack);
                    }
                    catch 
                    {
                        
                    }
                }
            }
            finally
            {
                if (callaza_l_recordSet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_recordSet);
                    callaza_l_recordSet = null;
                }
            }

            return callaza_l_bReturn;
        }

        /// <summary>
        /// Procedúra na prekódovanie retazca textu
        /// </summary>
        /// <param name="originString">Retazec</param>
        /// <param name="kodovanie">Kódovanie</param>
        /// <param name="EscSeqDoSuboru">Escape sekvencie do súboru</param>
        /// <returns>Prekódovaný retazec</returns>
        public string CALLAZA_m_PrekodujRetazec(string originString, string kodovanie, bool EscSeqDoSuboru)
        {
            // Converts text for output. Code page "852" maps each encoded byte to a char of the
            // same value, "" removes diacritics, and any other code page gives "". When
            // EscSeqDoSuboru is true and a code page is given, the text is returned unchanged.
            string Res = "";

            // Empty input is returned as is, before any other check.
            if (originString == "")
                return originString;

            if(EscSeqDoSuboru && kodovanie!="")
                return originString;

            switch (kodovanie)
            {
                case "852":
                    {
                        // Each output char has the value of one 852 byte (0 to 255), so the string
                        // carries the code page bytes and can be written out later as single-byte
                        // characters. The char array starts as '\0', so "+=" just stores the byte
                        // value.
                        byte[] callaza_l_aBytes = System.Text.Encoding.GetEncoding(852).GetBytes(originString);
                        Char[] callaza_l_aChars = new Char[callaza_l_aBytes.Length];
                        for (int i = 0; i < callaza_l_aBytes.Length; i++)
                        {
                            callaza_l_aChars[i] += (char)(callaza_l_aBytes[i]);
                            Res += callaza_l_aChars[i].ToString();
                        }
                        break;
                    }
                case "":
                    {
                        // The two strings are parallel: the character at index i in the first is
                        // replaced by the one at index i in the second, so "Žilina" becomes
                        // "Zilina". Both strings must keep the same length and order, or letters
                        // get replaced with the wrong character. Characters not in the list pass
                        // through unchanged.
                        string iso = "ľščťžýáíéňäôúďĽŠČŤŽÝÁÍÉŇÄÔÚĎüÜâÂůŮćĆëËőŐîÎźŹĺĹśŚöÖóÓěĚăĂżŻńŃŕŔűŰřŘ";
                        string ascii = "lsctzyaienaoudLSCTZYAIENAOUDuUaAuUcCeEoOiIzZlLsSoOoOeEaAzZnNrRuUrR";

                        char[] chars = originString.ToCharArray();

                        int indexOf;

                        for (int i = 0; i < chars.Length; i++)
                        {
                            indexOf = iso.IndexOf(chars[i]);
                            if (indexOf > -1)
                            {
                                chars[i] = ascii.ToCharArray()[indexOf];
                            }
                            Res += chars[i].ToString();
                        }
                        break;
                    }
            }
            return Res;
        }

        /// <summary>
        /// Metóda na rozdelenie výrazu do céla a desatinného čiarku
        /// </summary>
        /// <param name="callaza_a_sCislo">Výrez</param>
        /// <param name="callaza_a_sCelaCast">Celá časť</param>
        /// <param name="callaza_a_sDesatinnaCast">Desatinná časť</param>
        public void CALLAZA_m_RozdelCisloDecimal(string callaza_a_sCislo, out string callaza_a_sCelaCast, out string callaza_a_sDesatinnaCast)
        {
            // Splits at the first "." only: "12.50" gives "12" and "50", "12." gives "12" and "",
            // "12" gives "12" and "", and "1.2.3" gives "1" and "2.3". A comma is not treated as a
            // separator, and null input throws.
            callaza_a_sCelaCast = "";
            callaza_a_sDesatinnaCast = "";

            try
            {
                int callaza_l_iPos = callaza_a_sCislo.IndexOf(".");
                if (callaza_l_iPos > -1)
                {
                    callaza_a_sCelaCast = callaza_a_sCislo.Substring(0, callaza_l_iPos);
                    // The check avoids Substring past the end when the dot is the last character,
                    // so the decimal part stays "".
                    if (callaza_l_iPos < (callaza_a_sCislo.Length - 1))
                        callaza_a_sDesatinnaCast = callaza_a_sCislo.Substring(callaza_l_iPos + 1);
                }
                else
                {
                    callaza_a_sCelaCast = callaza_a_sCislo;
                    callaza_a_sDesatinnaCast = "";
                }
            }
            catch (Exception callaza_l_cErr)
            {
                throw callaza_l_cErr;
            }
        }

        /// <summary>
        /// Metóda na zistenie UserRef kódu
        /// </summary>
        /// <returns>UserRef</returns>
        public string CALLAZA_m_GetUserRef()
        {
            // Returns the first value from the callaza_i_sSelectUserRef query, as text, through
            // CALLAZA_m_GetFirstValueFromRecord.
            string callaza_l_sReturn = "";

            try
            {
                callaza_l_sReturn = this.CALLAZA_m_GetFirstValueFromRecord(this.callaza_i_sSelectUserRef);
            }
            catch (Exception callaza_l_cErr)
            {
                throw callaza_l_cErr;
            }

            return callaza_l_sReturn;
        }

        /// <summary>
        /// Metóda na zistenie Assembly atribútu
        /// </summary>
        /// <param name="callaza_a_sKey">Kľúč Assembly atribútu</param>
        /// <returns>Assembly atribút</returns>
        public string CALLAZA_m_GetAssemblyAttribute(string callaza_a_sKey)
        {
            // Reads from the assembly of the method that called this one, which can differ from
            // the assembly defining this class. Supported keys are "Company"
            // (AssemblyCompanyAttribute) and "AssemblyName". Any other key, a missing attribute or
            // any error gives "".
            string callaza_l_sReturn = "";

            try
            {
                Assembly assembly = Assembly.GetCallingAssembly();
                if (assembly != null)
                {
                    switch (callaza_a_sKey)
                    {
                        case "Company":
                            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                            if (attributes != null)
                            {
                                // When the attribute is absent, the array is empty. Indexing it
                                // then throws, and the empty catch below turns that into an empty
                                // result.
                                callaza_l_sReturn = ((AssemblyCompanyAttribute)attributes[0]).Company;
                            }
                            break;
                        case "AssemblyName":
                            callaza_l_sReturn = assembly.GetName().Name;
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return callaza_l_sReturn;
        }

    }
}
