using System;
using System.Collections;
using System.Data;
using System.IO;
using CALLAZA.Base.Form;
using CALLAZA.Base.StoredProcs;

namespace CALLAZA.Base.Bussiness
{
    /// <summary>
    /// Bussiness utilities class
    /// </summary>
    public partial class CALLAZA_Bussiness
    {

        /// <summary>
        /// Read attribute value from associated table.
        /// </summary>
        /// <param name="callaza_a_sMode">Database syntax type (2004 or 2007), string</param>
        /// <param name="callaza_a_sVersionTable">Table name, string</param>
        /// <param name="callaza_a_sKey">Attribute key, string</param>
        /// <returns>Value, string</returns>
        public string CALLAZA_m_GetVerAttribute(string callaza_a_sMode, string callaza_a_sVersionTable, string callaza_a_sKey)
        {
            string l_sValue = "";
            try
            {
                string l_sSQLCommand = "";
                //select command
                switch (callaza_a_sMode)
                {
                    case "2007":
                        // Any mode other than "2007" or "2004" leaves the command empty, so an
                        // empty command goes on to be run.
                        l_sSQLCommand = callaza_i_sSelectVER_2007;
                        break;
                    case "2004":
                        l_sSQLCommand = callaza_i_sSelectVER_2004;
                        break;
                }
                //insert parameters of command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);//table name
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter2", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);//AddOn code
                // "callaza_parameter1", "2" and "3" are plain text replacements, and the names do
                // not overlap while there are fewer than ten parameters.
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter3", m_SqlText(callaza_a_sKey));//key
                //execute
                l_sValue = CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand);
            }
            catch (System.Exception ex) { throw ex; }
            return l_sValue;
        }


        /// <summary>
        /// Checks if existing stored procedures of Add-On in system.
        /// </summary>
        /// <returns>Result, bool</returns>
        public bool CALLAZA_m_ExistAddonSP()
        {
            bool l_bResult = false;
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectExistAddonSP;
                //insert parameter to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                //executing
                l_bResult = (CALLAZA_m_ParseInt(CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand)) > 0 ? true : false);
            }
            catch (System.Exception ex) { throw ex; }
            return l_bResult;
        }


        /// <summary>
        /// Read value from associated table.
        /// </summary>
        /// <param name="callaza_a_sCode">Value code, string</param>
        /// <returns>Value, string</returns>
        public string CALLAZA_m_GetNastavenia(string callaza_a_sCode)
        {
            string l_sValue = "";
            try
            {
                //read all values
                DataTable l_dtNastav = CALLAZA_m_GetNastavenia();
                //extract one value
                if (l_dtNastav.Rows.Count > 0)
                    if (l_dtNastav.Columns.Contains(callaza_a_sCode))
                        l_sValue = l_dtNastav.Rows[0][callaza_a_sCode].ToString();
            }
            catch (System.Exception ex) { throw ex; }
            return l_sValue;
        }


        /// <summary>
        /// Returns values from NAS table of associated Add-On.
        /// </summary>
        /// <returns>DataTable, DataTable</returns>
        public DataTable CALLAZA_m_GetNastavenia()
        {
            DataTable l_dtResult = new DataTable();
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectNastavenia;
                //insert parameter to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter", CALLAZA_p_AddOn.CALLAZA_p_TableNAS);
                //executing
                if (l_sSQLCommand != "")
                {
                    // Two steps: the first query returns the text of a second SQL command as its
                    // first value, and that text is then run to get the settings table.
                    l_sSQLCommand = CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand);
                    l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
                }

            }
            catch (System.Exception ex) { throw ex; }
            return l_dtResult;
        }


        /// <summary>
        /// Read value from associated table.
        /// </summary>
        /// <param name="callaza_a_sCode">Value code, string</param>
        /// <returns>Value, string</returns>
        public string CALLAZA_m_GetNastaveniaMain(string callaza_a_sCode)
        {
            string l_sValue = "";
            try
            {
                //read all values
                DataTable l_dtNastav = CALLAZA_m_GetNastaveniaMain();
                //extract one value
                if (l_dtNastav.Rows.Count > 0)
                    if (l_dtNastav.Columns.Contains(callaza_a_sCode))
                        l_sValue = l_dtNastav.Rows[0][callaza_a_sCode].ToString();
            }
            catch (System.Exception ex) { throw ex; }
            return l_sValue;
        }


        /// <summary>
        /// Returns values from NAS table of Main Add-On.
        /// </summary>
        /// <returns>DataTable, DataTable</returns>
        public DataTable CALLAZA_m_GetNastaveniaMain()
        {
            DataTable l_dtResult = new DataTable();
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectNastaveniaMain;
                //insert parameter to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter", CALLAZA_p_AddOn.CALLAZA_p_TableNASX);
                //executing
                if (l_sSQLCommand != "")
                {
                    // The main add-on settings use the same two-step pattern: the stored query
                    // text is fetched and then run.
                    l_sSQLCommand = CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand);
                    l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
                }

            }
            catch (System.Exception ex) { throw ex; }
            return l_dtResult;
        }


        /// <summary>
        /// Read value from table NAS of LIC Add-On.
        /// </summary>
        /// <param name="callaza_a_sCode">Value code, string</param>
        /// <returns>Value, string</returns>
        public string CALLAZA_m_GetNastaveniaDF(string callaza_a_sCode)
        {
            string l_sValue = "";
            try
            {
                //read all values
                DataTable l_dtNastav = CALLAZA_m_GetNastaveniaDF();
                //extract one value
                if (l_dtNastav.Rows.Count > 0)
                    if (l_dtNastav.Columns.Contains(callaza_a_sCode))
                        l_sValue = l_dtNastav.Rows[0][callaza_a_sCode].ToString();
            }
            catch (System.Exception ex) { throw ex; }
            return l_sValue;
        }


        /// <summary>
        /// Returns values from NAS table of LIC Add-On.
        /// </summary>
        /// <returns>DataTable, DataTable</returns>
        public DataTable CALLAZA_m_GetNastaveniaDF()
        {
            DataTable l_dtResult = new DataTable();
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectNastaveniaDF;

                //executing
                if (l_sSQLCommand != "")
                {
                    // The LIC settings query needs no table name to be replaced; it is used as it
                    // is, then run in the same two steps.
                    l_sSQLCommand = CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand);
                    l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
                }

            }
            catch (System.Exception ex) { throw ex; }
            return l_dtResult;
        }


        /// <summary>
        /// Checks if existing column in NAS table of Add-On.
        /// </summary>
        /// <param name="callaza_a_sColumn">Column name, string</param>
        /// <returns>Result, bool</returns>
        public bool CALLAZA_m_ExistLic(string callaza_a_sColumn)
        {
            bool l_bResult = false;
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectExistLic;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_TableNAS);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter2", m_SqlText(callaza_a_sColumn));
                //executing
                l_bResult = (CALLAZA_m_ParseInt(CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand)) > 0 ? true : false);
            }
            catch (System.Exception ex) { throw ex; }
            return l_bResult;
        }


        /// <summary>
        /// Updates license value in table of Add-On.
        /// </summary>
        /// <param name="callaza_a_sLicence">License, string</param>
        /// <param name="callaza_a_sColumn">Column name, string</param>
        public void CALLAZA_m_UpdateLic(string callaza_a_sLicence, string callaza_a_sColumn)
        {
            try
            {
                //update command
                string l_sSQLCommand = callaza_i_sSelectUpdateLic;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_TableNAS);
                // The column name goes into the command as it is, so it has to be a real column
                // name; only the licence value is escaped.
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter2", callaza_a_sColumn);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter3", m_SqlText(callaza_a_sLicence));
                //execute
                CALLAZA_m_ExecSQLCommand(l_sSQLCommand);
            }
            catch (System.Exception ex) { throw ex; }
        }


        /// <summary>
        /// Returns file content.
        /// </summary>
        /// <param name="callaza_a_sFilePath">File path, string</param>
        /// <param name="callaza_a_bCrypted">Is file encrypted, bool</param>
        /// <param name="callaza_a_sMode">Source mode, string</param>
        /// <returns>File content, string</returns>
        public string CALLAZA_m_GetTextFileContent(string callaza_a_sFilePath, bool callaza_a_bCrypted, string callaza_a_sMode)
        {
            string l_sResult = "";
            try
            {
                // The file is decrypted only when the caller marks it as encrypted and security is
                // on for the add-on; otherwise it is read as plain text, with the encoding taken
                // from the byte order mark.
                if ((callaza_a_bCrypted) && (CALLAZA_p_AddOn.CALLAZA_p_Sec))
                {
                    //Open stream
                    FileStream l_oFileStream = new FileStream(callaza_a_sFilePath, FileMode.Open, FileAccess.Read);
                    try
                    {
                        //Decrypt data
                        l_sResult = CALLAZA_p_GlobalCrypting.CALLAZA_m_DecryptDataG(callaza_a_sMode, l_oFileStream);
                    }
                    finally
                    {
                        //Close stream, also when decrypting throws
                        l_oFileStream.Close();
                        l_oFileStream.Dispose();
                    }
                }
                else
                {
                    StreamReader l_oSReader = new StreamReader(callaza_a_sFilePath, true);
                    l_sResult = l_oSReader.ReadToEnd();
                    l_oSReader.Close();
                    l_oSReader.Dispose();
                }
            }
            catch (System.Exception ex) { throw ex; }
            return l_sResult;
        }


        /// <summary>
        /// Checks table and values in version table.
        /// </summary>
        /// <param name="callaza_a_sVersionTable">Version table name, string</param>
        /// <param name="callaza_a_sCode">Code, string</param>
        /// <param name="callaza_a_bMain">Is Main, bool</param>
        /// <returns>Result, bool value</returns>
        public bool CALLAZA_m_CheckVersionTable88(string callaza_a_sVersionTable, string callaza_a_sCode, bool callaza_a_bMain, ref Hashtable callaza_a_htInfo, bool callaza_a_bFromSegment)
        {
            bool l_bResult = false;

            try
            {
                // Every key is preset to an empty string so callers can index all ten keys even
                // when the check fails or up and tdb are not among the result columns.
                callaza_a_htInfo.Clear();
                callaza_a_htInfo.Add("pk", "");
                callaza_a_htInfo.Add("ad", "");
                callaza_a_htInfo.Add("db", "");
                callaza_a_htInfo.Add("sp", "");
                callaza_a_htInfo.Add("ob", "");
                callaza_a_htInfo.Add("cl", "");
                callaza_a_htInfo.Add("clc", "");
                callaza_a_htInfo.Add("akt", "");
                callaza_a_htInfo.Add("up", "");
                callaza_a_htInfo.Add("tdb", "");

                //first test of results columns
                string l_sSQLCommand = callaza_i_sSelect88_1;
                //insert parameter to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);
                //executing
                DataTable l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
                // The first query must give exactly one row with pocet equal to 1; otherwise the
                // table is treated as unusable and every entry in the info table stays an empty
                // string.
                if (l_dtResult.Rows.Count == 1 && l_dtResult.Rows[0]["pocet"].ToString() == "1")
                {
                    //second test of existing tables - VUP and TDB
                    l_sSQLCommand = callaza_i_sSelect88_4;
                    //insert parameter to command
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);
                    //executing
                    l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);

                    //select command
                    if (callaza_a_bMain) //Main add-on 
                    {
                        l_sSQLCommand = callaza_i_sSelect88_2;
                        //insert parameter to command
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);
                    }
                    else
                    {
                        l_sSQLCommand = callaza_i_sSelect88_3;
                        //insert parameter to command
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);
                    }

                    //VUP command existing test
                    if (l_dtResult.Rows.Count == 1 && l_dtResult.Rows[0]["pocetVUP"].ToString() == "1")
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter3", "");
                    else
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter3", "--");

                    //TDB command existing test
                    if (l_dtResult.Rows.Count == 1 && l_dtResult.Rows[0]["pocetTDB"].ToString() == "1")
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter4", "");
                    else
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter4", "--");

                    //TDB command version
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter5", CALLAZA_p_AddOn.CALLAZA_p_CompanyTDBFileVersion);

                    //NUP command
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter61", CALLAZA_p_AddOn.CALLAZA_p_AddOnVersion);

                    // The segment flag picks exactly one of the two variants, parameter62 or
                    // parameter63, and comments the other out with "--".
                    if (callaza_a_bFromSegment)
                    {
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter62", "--");
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter63", "");
                    }
                    else
                    {
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter62", "");
                        l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter63", "--");
                    }


                    //insert parameters to command
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter2", m_SqlText(callaza_a_sCode));
                    //executing
                    l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);



                    //creating response
                    if (l_dtResult.Rows.Count > 0)
                    {
                        callaza_a_htInfo["pk"] = l_dtResult.Rows[0]["pk"];
                        callaza_a_htInfo["ad"] = l_dtResult.Rows[0]["ad"];
                        callaza_a_htInfo["db"] = l_dtResult.Rows[0]["db"];
                        callaza_a_htInfo["sp"] = l_dtResult.Rows[0]["sp"];
                        callaza_a_htInfo["ob"] = l_dtResult.Rows[0]["ob"];
                        callaza_a_htInfo["cl"] = l_dtResult.Rows[0]["cl"];
                        callaza_a_htInfo["clc"] = l_dtResult.Rows[0]["clc"];
                        callaza_a_htInfo["akt"] = l_dtResult.Rows[0]["akt"];
                        // The columns up and tdb are optional in the result, so they are copied
                        // only when present; otherwise they keep the empty preset.
                        if (l_dtResult.Columns.Contains("up"))
                            callaza_a_htInfo["up"] = l_dtResult.Rows[0]["up"];
                        if (l_dtResult.Columns.Contains("tdb"))
                            callaza_a_htInfo["tdb"] = l_dtResult.Rows[0]["tdb"];
                        l_bResult = true;
                    }
                }
            }
            catch (System.Exception ex) { throw ex; }

            return l_bResult;
        }


        /// <summary>
        /// Checks table and values in version table.
        /// </summary>
        /// <param name="callaza_a_sVersionTable">Version table name, string</param>
        /// <param name="callaza_a_sCode">Code, string</param>
        /// <param name="callaza_a_bMain">Is Main, bool</param>
        /// <returns>Result, bool value</returns>
        public bool CALLAZA_m_CheckVersionTable88(string callaza_a_sVersionTable, string callaza_a_sCode, bool callaza_a_bMain, ref Hashtable callaza_a_htInfo)
        {
            bool l_bResult = false;

            try
            {
                // This is the same check with the segment flag set to false, so it uses the
                // parameter62 variant of the query.
                l_bResult = CALLAZA_m_CheckVersionTable88(callaza_a_sVersionTable, callaza_a_sCode, callaza_a_bMain, ref callaza_a_htInfo, false);
            }
            catch (System.Exception ex) { throw ex; }

            return l_bResult;
        }


        /// <summary>
        /// Checks table and values in version table.
        /// </summary>
        /// <param name="callaza_a_sVersionTable">Version table name, string</param>
        /// <param name="callaza_a_sCode">Code, string</param>
        /// <returns>Result, bool value</returns>
        public bool CALLAZA_m_CheckVersionTable2007(string callaza_a_sVersionTable, string callaza_a_sCode, ref Hashtable callaza_a_htInfo)
        {
            bool l_bResult = false;

            try
            {
                // The 2007 check fills only eight keys and no up or tdb, so callers of this
                // overload must not expect those keys.
                callaza_a_htInfo.Clear();
                callaza_a_htInfo.Add("pk", "");
                callaza_a_htInfo.Add("ad", "");
                callaza_a_htInfo.Add("db", "");
                callaza_a_htInfo.Add("sp", "");
                callaza_a_htInfo.Add("ob", "");
                callaza_a_htInfo.Add("cl", "");
                callaza_a_htInfo.Add("clc", "");
                callaza_a_htInfo.Add("akt", "");

                //first test of results columns
                string l_sSQLCommand = callaza_i_sSelect2007_1;
                //insert parameter to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);
                //executing
                DataTable l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
                // The same gate as the 88 check: exactly one row with pocet equal to 1 before the
                // data query runs.
                if (l_dtResult.Rows.Count == 1 && l_dtResult.Rows[0]["pocet"].ToString() == "1")
                {
                    //second test of existing table
                    l_sSQLCommand = callaza_i_sSelect2007_2;
                    //insert parameter to command
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);
                    //insert parameters to command
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter2", m_SqlText(callaza_a_sCode));
                    //executing
                    l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
                    //creating response
                    if (l_dtResult.Rows.Count > 0)
                    {
                        callaza_a_htInfo["pk"] = l_dtResult.Rows[0]["pk"];
                        callaza_a_htInfo["ad"] = l_dtResult.Rows[0]["ad"];
                        callaza_a_htInfo["db"] = l_dtResult.Rows[0]["db"];
                        callaza_a_htInfo["sp"] = l_dtResult.Rows[0]["sp"];
                        callaza_a_htInfo["ob"] = l_dtResult.Rows[0]["ob"];
                        callaza_a_htInfo["cl"] = l_dtResult.Rows[0]["cl"];
                        callaza_a_htInfo["clc"] = l_dtResult.Rows[0]["clc"];
                        callaza_a_htInfo["akt"] = l_dtResult.Rows[0]["akt"];
                        l_bResult = true;
                    }
                }
            }
            catch (System.Exception ex) { throw ex; }

            return l_bResult;
        }


        /// <summary>
        /// Returns table from move DEF table to VUP, 2007.
        /// </summary>
        /// <param name="callaza_a_sVersionTable">Version table name, string</param>
        /// <param name="callaza_a_sCode">Code, string</param>
        /// <returns>DataTable, DataTable</returns>
        public DataTable CALLAZA_m_MoveVersionTable2007(string callaza_a_sVersionTable, string callaza_a_sCode)
        {
            DataTable l_dtResult = null;
            try
            {

                //select command
                string l_sSQLCommand = callaza_i_sSelect2007_3;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", callaza_a_sVersionTable);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter2", m_SqlText(callaza_a_sCode));
                //executing
                l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);


            }
            catch (System.Exception ex) { throw ex; }
            return l_dtResult;
        }


        /// <summary>
        /// Make copy of old license and save it into table.
        /// </summary>
        public void CALLAZA_m_BackupOldLicence()
        {
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectHistoriaLic;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter0", CALLAZA_p_AddOn.CALLAZA_p_TableNAS);//working table
                // The add-on code selects which licence row is copied into the history from the
                // working settings table.
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);//part table license
                //executing
                CALLAZA_m_ExecSQLCommand(l_sSQLCommand);
            }
            catch (System.Exception ex) { throw ex; }
        }


        /// <summary>
        /// Returns table of content from historical license table as text with format.
        /// </summary>
        /// <returns>History licences, DataTable</returns>
        public DataTable CALLAZA_m_GetHistLicences()
        {
            DataTable l_dtResult = null;
            try
            {
                // The history is read only when a CALLAZA_LIC column exists in the settings table;
                // otherwise the method returns null, not an empty table.
                if (CALLAZA_m_ExistLic("CALLAZA_LIC"))
                {
                    //select command
                    string l_sSQLCommand = callaza_i_sSelectHistLic;
                    //insert parameters to command
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter0", CALLAZA_p_AddOn.CALLAZA_p_TableNAS);//working table
                    l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);//part table license
                    //executing
                    l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
                }
            }
            catch (System.Exception ex) { throw ex; }
            return l_dtResult;
        }


        /// <summary>
        /// Returns DataTable with values from table _V_CLS.
        /// </summary>
        /// <param name="callaza_a_sSGCode">Segment Code, string</param>
        /// <returns>DataTable, DataTable</returns>
        public DataTable CALLAZA_m_GetVCLS(string callaza_a_sSGCode)
        {
            DataTable l_dtResult;
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectVCLS;
                //insert parameter to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", m_SqlText(callaza_a_sSGCode));
                //executing
                l_dtResult = CALLAZA_m_GetDataTable(l_sSQLCommand);
            }
            catch (System.Exception ex) { throw ex; }
            return l_dtResult;
        }


        /// <summary>
        /// Executes update command in table CALLAZA_V_CLS.
        /// </summary>
        /// <param name="callaza_a_sSGCode">Segment Code, string</param>
        /// <param name="callaza_a_sTable">Table name, string</param>
        /// <param name="callaza_a_sVersion">Version, string</param>
        public void CALLAZA_m_UpdateVCLS(string callaza_a_sSGCode, string callaza_a_sTable, string callaza_a_sVersion)
        {
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSelectUpdateVCLS;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter1", m_SqlText(callaza_a_sSGCode));//segment code
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter2", m_SqlText(callaza_a_sTable));//table name
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter3", m_SqlText(callaza_a_sVersion));//version
                //executing
                CALLAZA_m_ExecSQLCommand(l_sSQLCommand);
            }
            catch (System.Exception ex) { throw ex; }
        }


        /// <summary>
        /// Reads password from pressed keys and masks it in item.
        /// </summary>
        /// <param name="callaza_a_iCharPressed">Pressed char code, int</param>
        /// <param name="callaza_a_sboModifiers">Key modifiers, BoModifiersEnum</param>
        /// <param name="callaza_a_clsItem">Password item, CALLAZA_Item</param>
        /// <param name="callaza_a_sValue">Password value, string</param>
        public void CALLAZA_m_CitajHeslo(int callaza_a_iCharPressed, SAPbouiCOM.BoModifiersEnum callaza_a_sboModifiers, CALLAZA_Item callaza_a_clsItem, ref string callaza_a_sValue)
        {
            string l_sValue = callaza_a_sValue;
            int l_iMaxLength = 30;
            char l_cMask = Convert.ToChar("*");
            char l_cPressed = Convert.ToChar(callaza_a_iCharPressed);

            //backspace or home without modifiers clears password
            if (callaza_a_iCharPressed == 8 || (callaza_a_iCharPressed == 36 && callaza_a_sboModifiers == SAPbouiCOM.BoModifiersEnum.mt_None))
            {
                l_sValue = "";
                callaza_a_clsItem.CALLAZA_p_ValueConverted = "";
            }
            else if (callaza_a_iCharPressed >= 32 && l_sValue.Length < l_iMaxLength)
            {
                l_sValue += l_cPressed.ToString();
                // The mask is added one star at a time, so it matches the value only while each
                // accepted key adds exactly one character.
                callaza_a_clsItem.CALLAZA_p_ValueConverted = callaza_a_clsItem.CALLAZA_p_ValueConverted + "*";
            }
            else
            {
                // For keys that are not added, the mask is rebuilt from the real length, so the
                // display lines up with the value again.
                callaza_a_clsItem.CALLAZA_p_ValueConverted = "".PadLeft(l_sValue.Length, l_cMask);
            }
            callaza_a_sValue = l_sValue;
        }


        /// <summary>
        /// Returns select command by its name.
        /// </summary>
        /// <param name="callaza_a_sSelect">Select name, string</param>
        /// <returns>Select command, string</returns>
        public string CALLAZA_m_GetSelect(string callaza_a_sSelect)
        {
            string l_sResult = "";
            switch (callaza_a_sSelect)
            {
                case "SelectVVItem":
                    l_sResult = callaza_i_sSelectVVItem;
                    break;
                case "SelectVVColumn":
                    l_sResult = callaza_i_sSelectVVColumn;
                    break;
            }
            return l_sResult;
        }


        /// <summary>
        /// Releases DataTable.
        /// </summary>
        /// <param name="callaza_a_dtTemp">DataTable, DataTable</param>
        public void CALLAZA_m_ReleaseDataTable(DataTable callaza_a_dtTemp)
        {
            try
            {
                if (callaza_a_dtTemp != null)
                {
                    callaza_a_dtTemp.Dispose();
                    // Setting the parameter to null affects only the local copy; the caller's
                    // reference still points to the disposed table.
                    callaza_a_dtTemp = null;
                }
            }
            catch { }
        }


        /// <summary>
        /// Checks if branches are enabled in company.
        /// </summary>
        /// <returns>Result, bool</returns>
        public bool CALLAZA_m_EnableBranches()
        {
            bool l_bResult = false;
            try
            {
                //executing
                l_bResult = (CALLAZA_m_GetFirstValueFromRecord(callaza_i_sSelectExistBranches) == "Y");
            }
            catch (System.Exception ex) { throw ex; }
            return l_bResult;
        }


        /// <summary>
        /// Returns select command for valid values of sortings.
        /// </summary>
        /// <param name="a_sFormID">Form ID, string</param>
        /// <param name="a_sNewSorting">Text of new sorting, string</param>
        /// <returns>Select command, string</returns>
        public string m_SortTableGetVV(string a_sFormID, ref string a_sNewSorting)
        {
            string l_sResult = "";
            a_sNewSorting = "";
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSortTableVV;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(AdnCode)", CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SgmCode)", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(UserSign)", CALLAZA_p_SboCompany.UserSignature.ToString());
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(FormID)", m_SqlText(a_sFormID));
                //text of new sorting
                switch (CALLAZA_p_AddOn.CALLAZA_p_MessagesLng)
                {
                    case "SK":
                        a_sNewSorting = "Definovanie nových";
                        break;
                    case "CZ":
                        a_sNewSorting = "Nové definování";
                        break;
                    default:
                        a_sNewSorting = "Define New";
                        break;
                }
                // The caption goes in without escaping; the fixed texts contain no apostrophes.
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(NewSorting)", a_sNewSorting);
                l_sResult = l_sSQLCommand;
            }
            catch (System.Exception ex) { throw ex; }
            return l_sResult;
        }


        /// <summary>
        /// Tests if sorting with same columns exists and asks user to use it.
        /// </summary>
        /// <param name="a_sFormID">Form ID, string</param>
        /// <param name="a_sSortColsC">Sorting columns, string</param>
        /// <param name="a_sCodeX">Code of existing sorting, string</param>
        /// <param name="a_sSortNameX">Name of existing sorting, string</param>
        /// <returns>Pressed button, int</returns>
        public int m_SortTableTestColsC(string a_sFormID, string a_sSortColsC, ref string a_sCodeX, ref string a_sSortNameX)
        {
            int l_iResult = 0;
            a_sCodeX = "";
            a_sSortNameX = "";
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSortTableExistColsC;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(AdnCode)", CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SgmCode)", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(UserSign)", CALLAZA_p_SboCompany.UserSignature.ToString());
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(FormID)", m_SqlText(a_sFormID));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortColsC)", m_SqlText(a_sSortColsC));
                //executing
                string l_sValue = CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand);
                string l_sCode, l_sSortName;
                // The stored value is "code|name"; a value with no '|' would throw at index 1.
                if (l_sValue != "")
                {
                    l_sCode = l_sValue.Split(new char[] { '|' })[0];
                    l_sSortName = l_sValue.Split(new char[] { '|' })[1];
                    //message with button captions
                    string l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "m_SortTableTestColsC_01");
                    l_sMessage = l_sMessage.Replace("%par1%", "\r\n" + l_sSortName + "\r\n");
                    // The localised text ends with "%button1%button2", and '#' marks the
                    // accelerator character, which becomes '&'. For example, "Use
                    // %par1%?%#Yes%#No" gives the buttons "&Yes" and "&No" and the message "Use
                    // ...?".
                    string l_sButton2 = l_sMessage.Substring(l_sMessage.LastIndexOf("%") + 1).Replace("#", "&");
                    l_sMessage = l_sMessage.Substring(0, l_sMessage.LastIndexOf("%"));
                    string l_sButton1 = l_sMessage.Substring(l_sMessage.LastIndexOf("%") + 1).Replace("#", "&");
                    l_sMessage = l_sMessage.Substring(0, l_sMessage.LastIndexOf("%"));
                    l_iResult = CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(l_sMessage, 1, l_sButton1, l_sButton2, "");
                    // Only the first button takes over the existing sort order; the caller still
                    // gets the button number in every case.
                    if (l_iResult == 1)
                    {
                        a_sCodeX = l_sCode;
                        a_sSortNameX = l_sSortName;
                    }
                }
            }
            catch (System.Exception ex) { throw ex; }
            return l_iResult;
        }


        /// <summary>
        /// Tests name of sorting by mode (sort, rename, add).
        /// </summary>
        /// <param name="a_sFormID">Form ID, string</param>
        /// <param name="a_sSortName">Sorting name, string</param>
        /// <param name="a_sMode">Mode, string</param>
        /// <param name="a_sSortNameX">Resulting sorting name, string</param>
        /// <param name="a_sSortColsCX">Columns of existing sorting, string</param>
        /// <returns>Result, bool</returns>
        public bool m_SortTableTestName(string a_sFormID, string a_sSortName, string a_sMode, ref string a_sSortNameX, ref string a_sSortColsCX)
        {
            bool l_bResult = false;
            a_sSortNameX = a_sSortName;
            a_sSortColsCX = "";
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSortTableExistName;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(AdnCode)", CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SgmCode)", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(UserSign)", CALLAZA_p_SboCompany.UserSignature.ToString());
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(FormID)", m_SqlText(a_sFormID));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortName)", m_SqlText(a_sSortName));
                //executing
                string l_sValue = CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand);
                if (l_sValue != "")
                    a_sSortColsCX = l_sValue.Split(new char[] { '|' })[1];

                switch (a_sMode)
                {
                    // In "sort" mode the name must already exist, and "rename" requires that it
                    // does not. "add" always succeeds, and if the name is taken it is replaced by
                    // a unique name.
                    case "sort":
                        if (l_sValue != "")
                            l_bResult = true;
                        else
                        {
                            string l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "m_SortTableTestName_02");
                            l_sMessage = l_sMessage + "\r\n" + a_sSortName;
                            CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(l_sMessage, 1, "", "", "");
                        }
                        break;
                    case "rename":
                        if (l_sValue == "")
                            l_bResult = true;
                        else
                        {
                            string l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "m_SortTableTestName_01");
                            l_sMessage = l_sMessage.Replace("%par1%", "\r\n" + a_sSortName + "\r\n");
                            CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(l_sMessage, 1, "", "", "");
                        }
                        break;
                    case "add":
                        if (l_sValue != "")
                        {
                            string l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "m_SortTableTestName_03");
                            l_sMessage = l_sMessage.Replace("%par1%", "\r\n" + a_sSortName + "\r\n");
                            //new unique name
                            a_sSortNameX = a_sSortNameX + "_" + DateTime.Now.ToString("yyyyMMdd HHmmss");
                            if (a_sSortNameX.Length > 50)
                                a_sSortNameX = a_sSortNameX.Substring(0, 50);
                            l_sMessage = l_sMessage + "\r\n" + a_sSortNameX;
                            CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(l_sMessage, 1, "", "", "");
                        }
                        l_bResult = true;
                        break;
                }
            }
            catch (System.Exception ex) { throw ex; }
            return l_bResult;
        }


        /// <summary>
        /// Inserts or updates sorting.
        /// </summary>
        /// <param name="a_sFormID">Form ID, string</param>
        /// <param name="a_sSortName">Sorting name, string</param>
        /// <param name="a_sSortColsC">Sorting columns, string</param>
        /// <param name="a_sSortColsT">Sorting columns text, string</param>
        /// <param name="a_bDflt">Is default, bool</param>
        /// <param name="a_bReplace">Update existing, bool</param>
        /// <param name="a_sCode">Code, string</param>
        /// <param name="a_sErrMsg">Error message, string</param>
        /// <returns>Result, bool</returns>
        public bool m_SortTableUpSert(string a_sFormID, string a_sSortName, string a_sSortColsC, string a_sSortColsT, bool a_bDflt, bool a_bReplace, string a_sCode, out string a_sErrMsg)
        {
            bool l_bResult = false;
            a_sErrMsg = "";
            try
            {
                //select command
                string l_sSQLCommand = "";
                // Replace selects the update command; otherwise a new row is inserted. The same
                // set of markers is filled in for both.
                if (a_bReplace)
                    l_sSQLCommand = callaza_i_sSortTableUpdate;
                else
                    l_sSQLCommand = callaza_i_sSortTableInsert;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(AdnCode)", CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SgmCode)", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(UserSign)", CALLAZA_p_SboCompany.UserSignature.ToString());
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(FormID)", m_SqlText(a_sFormID));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortName)", m_SqlText(a_sSortName));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortColsC)", m_SqlText(a_sSortColsC));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortColsT)", m_SqlText(a_sSortColsT));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(Dflt)", a_bDflt ? "Y" : "N");
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(Code)", m_SqlText(a_sCode));
                //executing
                l_bResult = CALLAZA_m_ExecSQLCommand(l_sSQLCommand, out a_sErrMsg);
            }
            catch (System.Exception ex) { a_sErrMsg = ex.Message; }
            return l_bResult;
        }


        /// <summary>
        /// Sets sorting as default.
        /// </summary>
        /// <param name="a_sFormID">Form ID, string</param>
        /// <param name="a_sCode">Code, string</param>
        /// <param name="a_sErrMsg">Error message, string</param>
        /// <returns>Result, bool</returns>
        public bool m_SortTableSetDflt(string a_sFormID, string a_sCode, out string a_sErrMsg)
        {
            bool l_bResult = false;
            a_sErrMsg = "";
            try
            {
                //update command
                string l_sSQLCommand = callaza_i_sSortTableSetDflt;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(AdnCode)", CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SgmCode)", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(UserSign)", CALLAZA_p_SboCompany.UserSignature.ToString());
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(FormID)", m_SqlText(a_sFormID));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(Code)", m_SqlText(a_sCode));
                //executing
                l_bResult = CALLAZA_m_ExecSQLCommand(l_sSQLCommand, out a_sErrMsg);
            }
            catch (System.Exception ex) { a_sErrMsg = ex.Message; }
            return l_bResult;
        }


        /// <summary>
        /// Deletes sorting.
        /// </summary>
        /// <param name="a_sCode">Code, string</param>
        /// <param name="a_sErrMsg">Error message, string</param>
        /// <returns>Result, bool</returns>
        public bool m_SortTableDelete(string a_sCode, out string a_sErrMsg)
        {
            bool l_bResult = false;
            a_sErrMsg = "";
            try
            {
                //delete command
                string l_sSQLCommand = callaza_i_sSortTableDelete;
                //insert parameter to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(Code)", m_SqlText(a_sCode));
                //executing
                l_bResult = CALLAZA_m_ExecSQLCommand(l_sSQLCommand, out a_sErrMsg);
            }
            catch (System.Exception ex) { a_sErrMsg = ex.Message; }
            return l_bResult;
        }


        /// <summary>
        /// Fills matrix of sortings in form.
        /// </summary>
        /// <param name="a_sboFormSrt">Sorting form, Form</param>
        /// <param name="a_sFormID">Form ID, string</param>
        public void m_SortTableBrowse(SAPbouiCOM.Form a_sboFormSrt, string a_sFormID)
        {
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSortTableBrowse;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(AdnCode)", CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SgmCode)", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(UserSign)", CALLAZA_p_SboCompany.UserSignature.ToString());
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(FormID)", m_SqlText(a_sFormID));
                //fill matrix
                CALLAZA_m_SetMatrixFromDataSupply(a_sboFormSrt, "CALLAZA_MSort", l_sSQLCommand);
            }
            catch (System.Exception ex) { throw ex; }
        }


        /// <summary>
        /// Returns default sorting of form.
        /// </summary>
        /// <param name="a_sFormID">Form ID, string</param>
        /// <param name="a_sSortNameD">Default sorting name, string</param>
        /// <param name="a_sSortColsCD">Default sorting columns, string</param>
        /// <param name="a_sSortColsTD">Default sorting columns text, string</param>
        /// <param name="a_sSortName">Sorting name, string</param>
        /// <param name="a_sSortColsC">Sorting columns, string</param>
        public void m_SortTableGetDflt(string a_sFormID, string a_sSortNameD, string a_sSortColsCD, string a_sSortColsTD, ref string a_sSortName, ref string a_sSortColsC)
        {
            // The defaults passed in are returned when no stored default is found or when the
            // query fails before the split.
            a_sSortName = a_sSortNameD;
            a_sSortColsC = a_sSortColsCD;
            try
            {
                //select command
                string l_sSQLCommand = callaza_i_sSortTableGetDflt;
                //insert parameters to command
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(AdnCode)", CALLAZA_p_AddOn.CALLAZA_p_MainAddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SgmCode)", CALLAZA_p_AddOn.CALLAZA_p_AddOnCode);
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(UserSign)", CALLAZA_p_SboCompany.UserSignature.ToString());
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(FormID)", m_SqlText(a_sFormID));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortName)", m_SqlText(a_sSortNameD));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortColsC)", m_SqlText(a_sSortColsCD));
                l_sSQLCommand = l_sSQLCommand.Replace("callaza_parameter(SortColsT)", m_SqlText(a_sSortColsTD));
                //executing
                string l_sValue = CALLAZA_m_GetFirstValueFromRecord(l_sSQLCommand);
                if (l_sValue != "")
                {
                    // The stored value is "name|columns".
                    a_sSortName = l_sValue.Split(new char[] { '|' })[0];
                    a_sSortColsC = l_sValue.Split(new char[] { '|' })[1];
                }
            }
            catch (System.Exception ex) { throw ex; }
        }


        /// <summary>
        /// Runs check command before actions.
        /// </summary>
        /// <param name="a_SqlCommand">SQL command or procedure definition, string</param>
        /// <param name="a_sErrMsg">Error message, string</param>
        /// <returns>Result, bool</returns>
        public bool m_CheckBeforeActions(string a_SqlCommand, out string a_sErrMsg)
        {
            bool l_bResult = false;
            a_sErrMsg = "";
            try
            {
                // A command that starts with "CREATE" is taken as a procedure definition: it is
                // recreated under a fixed name per add-on and then run. Any other text is run
                // directly as a command. The test is case-sensitive and fails on leading
                // whitespace.
                if (a_SqlCommand.StartsWith("CREATE"))
                {
                    //recreate stored procedure
                    if (!m_ReCreateDBObject("P", "sp_" + CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace + CALLAZA_p_AddOn.CALLAZA_p_AddOnCode + "_SelectBeforeActions", a_SqlCommand, "", out a_sErrMsg))
                    {
                        CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(a_sErrMsg, 1, "OK", "", "");
                        // Stop here, because a failed recreate means the procedure may be missing
                        // or out of date, and running it would test the wrong thing.
                        return l_bResult;
                    }
                    //run stored procedure
                    ArrayList l_alParams = new ArrayList();
                    // The procedure is called with no parameters, so the definition given by the
                    // caller must take none.
                    CALLAZA_ResultSP l_objResult = CALLAZA_m_RunStoredProcedure("sp_" + CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace + CALLAZA_p_AddOn.CALLAZA_p_AddOnCode + "_SelectBeforeActions", l_alParams, false);
                    if (l_objResult.CALLAZA_p_IsError)
                    {
                        // On error, a message returned by the procedure in CALLAZA_ErrMsg wins
                        // over the error text from the driver.
                        if (l_objResult.CALLAZA_p_ResultTable != null && l_objResult.CALLAZA_p_ResultTable.Rows.Count > 0)
                            a_sErrMsg = l_objResult.CALLAZA_p_ResultTable.Rows[0]["CALLAZA_ErrMsg"].ToString();
                        else
                            a_sErrMsg = l_objResult.CALLAZA_p_ErrorDescription;
                    }
                    else if (l_objResult.CALLAZA_p_ResultTable != null)
                    {
                        if (l_objResult.CALLAZA_p_ResultTable.Rows.Count > 0)
                        {
                            // Only CALLAZA_ErrCode equal to 0 in the first row counts as a passed
                            // check; any other value returns the procedure's own message.
                            if (CALLAZA_m_ParseInt(l_objResult.CALLAZA_p_ResultTable.Rows[0]["CALLAZA_ErrCode"].ToString()) == 0)
                                l_bResult = true;
                            else
                                a_sErrMsg = l_objResult.CALLAZA_p_ResultTable.Rows[0]["CALLAZA_ErrMsg"].ToString();
                        }
                        else
                            a_sErrMsg = l_objResult.CALLAZA_p_ErrorDescription;
                    }
                }
                else
                {
                    l_bResult = CALLAZA_m_ExecSQLCommand(a_SqlCommand, out a_sErrMsg);
                }
            }
            catch (System.Exception ex) { throw ex; }
            return l_bResult;
        }


        /// <summary>
        /// Drops database object if exists and creates it again.
        /// </summary>
        /// <param name="callaza_a_sType">Object type (P, F, I, V), string</param>
        /// <param name="callaza_a_sName">Object name, string</param>
        /// <param name="callaza_a_sContent">Object definition, string</param>
        /// <param name="callaza_a_sTableName">Table name of index, string</param>
        /// <param name="callaza_a_sErrMsg">Error message, string</param>
        /// <returns>Result, bool</returns>
        private bool m_ReCreateDBObject(string callaza_a_sType, string callaza_a_sName, string callaza_a_sContent, string callaza_a_sTableName, out string callaza_a_sErrMsg)
        {
            bool l_bResult = false;
            callaza_a_sErrMsg = "";
            try
            {
                string l_sName = callaza_a_sName.Trim();
                string l_sContent = callaza_a_sContent.Trim();
                string l_sSQLCommand = "";
                string l_sAnsiNulls = "EXEC ('SET ANSI_NULLS ON')";
                string l_sDropProcedure = "DROP PROCEDURE [dbo].[callaza_parameter]";
                string l_sDropFunction = "DROP FUNCTION [dbo].[callaza_parameter]";
                // The index name is qualified by the table name, so an index drop needs the table
                // name; for other types it is built but not used.
                string l_sDropIndex = "DROP INDEX " + callaza_a_sTableName.Trim() + ".callaza_parameter";
                string l_sDropView = "DROP VIEW [dbo].[callaza_parameter]";
                string l_sDrop = "";
                //drop command by type
                switch (callaza_a_sType)
                {
                    case "P":
                        l_sDrop = l_sDropProcedure;
                        break;
                    case "F":
                        l_sDrop = l_sDropFunction;
                        break;
                    case "I":
                        l_sDrop = l_sDropIndex;
                        break;
                    case "V":
                        l_sDrop = l_sDropView;
                        break;
                }
                //drop existing object
                if (CALLAZA_m_VerifyDBObject(callaza_a_sType, l_sName))
                {
                    l_sDrop = l_sDrop.Replace("callaza_parameter", l_sName);
                    // The drop text holds no apostrophes, since the name is spliced in unquoted
                    // inside brackets, so it is wrapped in EXEC ('...') without doubling.
                    l_sDrop = "('" + l_sDrop + "')";
                    l_sSQLCommand = "EXEC " + l_sDrop;
                    callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(l_sSQLCommand);
                }
                // ANSI_NULLS is set before the create so that the procedure, function or view
                // keeps that setting; it is set again afterwards for the following commands on the
                // same connection.
                callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(l_sAnsiNulls);
                //create object
                l_sContent = l_sContent.Replace("'", "''");
                l_sContent = "('" + l_sContent + "')";
                l_sSQLCommand = "EXEC " + l_sContent;
                callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(l_sSQLCommand);
                callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_ExecSQLCommand(l_sAnsiNulls);
                l_bResult = true;
            }
            catch (System.Exception ex) { callaza_a_sErrMsg = ex.Message; }
            return l_bResult;
        }


        /// <summary>
        /// Doubles apostrophes of text inserted into SQL command.
        /// </summary>
        /// <param name="a_sText">Text, string</param>
        /// <returns>Text for SQL, string</returns>
        private string m_SqlText(string a_sText)
        {
            // Only apostrophes are doubled, so the result is meant to sit inside a quoted SQL
            // string literal; a null input comes back as null, and Replace on it then throws in
            // the caller.
            return a_sText == null ? a_sText : a_sText.Replace("'", "''");
        }
    }
}
