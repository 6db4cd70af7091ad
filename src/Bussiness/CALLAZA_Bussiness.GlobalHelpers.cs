using System;
using System.Data;
using System.Collections;
using SAPbobsCOM;
using SAPbouiCOM;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.GlobalCrypting;
using CALLAZA.Base.Bussiness;
using CALLAZA.Base.DataSupply;
using CALLAZA.Base.StoredProcs;

namespace CALLAZA.Base.Bussiness
{ 
    public partial class CALLAZA_Bussiness
    {
		#region knižnice GLOBAL

		/// <summary>
        /// Vracia zobrazovany nazov ufieldu
        /// Bir pre Queries-> tmavo modra farba
        /// </summary>
        /// <returns>Zobrazovany nazov ufieldu</returns>
        /// <remarks>
        /// Aktualizácia: 03.06.2016
        /// </remarks>
        public string CALLAZA_m_GetFieldName(string callaza_a_sTableName, string callaza_a_sFieldID)
        {
            SAPbobsCOM.Recordset sbo_rsRecSet = null;
            string callaza_l_sSelect = "";
            string callaza_l_sReturn = "";

            try
            {

                sbo_rsRecSet = (Recordset)this.CALLAZA_p_AddOn.CALLAZA_p_SboCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                // Single quotes in both arguments are doubled so they stay inside the SQL string
                // literals of the query template; null is treated as empty.
                callaza_l_sSelect = callaza_i_sSelectUserFieldName.Replace("callaza_parameter(TableID)", (callaza_a_sTableName ?? "").Replace("'", "''")).Replace("callaza_parameter(FieldID)", (callaza_a_sFieldID ?? "").Replace("'", "''"));
                sbo_rsRecSet.DoQuery(callaza_l_sSelect);
                // Only the first field of the current row is read; when the query returns no row
                // the value of an empty recordset is returned.
                callaza_l_sReturn = sbo_rsRecSet.Fields.Item(0).Value.ToString();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sbo_rsRecSet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(sbo_rsRecSet);
                }
                sbo_rsRecSet = null;
            }
            return callaza_l_sReturn;
        }

        /// <summary>
        /// Otvori v SBO udajova kartu Chart Of Account
        /// </summary>
        /// <param name="typ 'SAPbouiCOM.Form">Aktivny Form</param>
        /// <param name="typ 'string">UID policka o ktore sa jedna</param>
        /// <remarks>
        /// Aktualizácia: 7.6.2014
        /// </remarks>
        public void CALLAZA_m_DetailAccount(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemUID)
        {

			string callaza_l_sCislo_UctuText = "";
            SAPbouiCOM.Form callaza_l_sboCHARTOFACCOUNT = null;

            try
            {

                //volanie Chart of Account
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.ActivateMenuItem("1537");
                // The Chart of Accounts form opened by the menu item is taken as the first form of
                // type 804.
                callaza_l_sboCHARTOFACCOUNT = CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(804, 1);
                // The form is frozen while it is filled; if any later step throws, it is thawed
                // before the error is passed on.
                callaza_l_sboCHARTOFACCOUNT.Freeze(true);
                // Find mode is set before the account number is entered so that clicking item "1"
                // searches for it instead of saving.
                callaza_l_sboCHARTOFACCOUNT.Mode = SAPbouiCOM.BoFormMode.fm_FIND_MODE;
                //prerobenie Item-edit v kurzovych vlastnostiach
                callaza_a_sItemUID = callaza_a_sItemUID.Replace("CALLAZA_N", "CALLAZA_E");
                callaza_l_sCislo_UctuText = CALLAZA_m_GetItemValue(callaza_a_sboForm, callaza_a_sItemUID).ToString();
                CALLAZA_m_SetItemValue(callaza_l_sboCHARTOFACCOUNT, "13", callaza_l_sCislo_UctuText);
                callaza_l_sboCHARTOFACCOUNT.Items.Item("1").Click();
                callaza_l_sboCHARTOFACCOUNT.Freeze(false);

            }
            catch (Exception ex)
            {
                if (callaza_l_sboCHARTOFACCOUNT != null) callaza_l_sboCHARTOFACCOUNT.Freeze(false);
                throw ex;
            }
        }

        /// <summary>
        /// Spusti Store Proceduru s inpotmi bez transakcie
        /// </summary>
        /// <param name="typ 'String'>Meno Store Procedury</param>
        /// <param name="typ 'ArrayList'>Pole ocakavanych inputov</param>
        /// <remarks>
        /// Aktualizácia: 13.12.2012
        /// </remarks>
        public CALLAZA_ResultSP CALLAZA_m_RunStoredProcedure(string callaza_a_sNameSP, ArrayList callaza_a_alInputParams)
        {
            // A new stored-procedure runner is created for each call, bound to the current add-on
            // and company.
            return new CALLAZA_StoredProc(CALLAZA_p_AddOn,CALLAZA_p_SboCompany).CALLAZA_m_RunSP(callaza_a_sNameSP, callaza_a_alInputParams);
        }

        /// <summary>
        /// Spusti Store Proceduru so vstupmi s transakciou alebo bez transakcie
        /// </summary>
        /// <param name="typ 'String'>Meno Store Procedury</param>
        /// <param name="typ 'ArrayList'>Pole ocakavanych inputov</param>
        /// <param name="typ 'boolean'>Priznak, ci sa ma spustat S transakciou</param>
        /// <remarks>
        /// Aktualizácia: 04.07.2014
        /// </remarks>
        public CALLAZA_ResultSP CALLAZA_m_RunStoredProcedure(string callaza_a_sNameSP, ArrayList callaza_a_alInputParams, bool callaza_a_bInTransaction)
        {
            // The flag decides whether the procedure runs inside a transaction.
            return new CALLAZA_StoredProc(CALLAZA_p_AddOn,CALLAZA_p_SboCompany).CALLAZA_m_RunSP(callaza_a_sNameSP, callaza_a_alInputParams, callaza_a_bInTransaction);
        }

        /// <summary>
        /// Vrati novy Primarny kluc z TabulkyU (najvyssia hodnota + 1)
        /// </summary>
        /// <param name="typ 'string'>Nazov TabulkyU</param>
        /// <returns>novy kluc</returns>
        /// <remarks>
        /// Aktualizácia: 12.07.2013
        /// In case of no row returns "0"
        /// </remarks>
        public string CALLAZA_m_GetUserTableNewPrimaryKey(string callaza_a_sUserTableName)
        {
            int l_iNewId = 0;
            CALLAZA_DataSupply l_cDataSupply = null;
            try
            {
                int l_iIndex = callaza_a_sUserTableName.LastIndexOf("_");
                // For a table name ending "_X..." the column becomes "U_" plus the name up to and
                // including the last underscore plus everything after the one character following
                // it; e.g. "ABC_TPOL" gives "U_ABC_POL". A name with no underscore gives index -1,
                // so the prefix is empty and the first character is dropped.
                string l_sColumnName = "U_" + callaza_a_sUserTableName.Substring(0, l_iIndex + 1) + callaza_a_sUserTableName.Substring(l_iIndex + 2);
                string l_sSelect = callaza_i_sSelectMaxColumnFromTable.Replace("callaza_parameter(Table)", callaza_a_sUserTableName).Replace("callaza_parameter(Column)", l_sColumnName);
                l_cDataSupply = CALLAZA_m_GetDataSupply(l_sSelect);
                // With no row the key stays 0 and "0" is returned; a row whose max value parses to
                // 0 also gives "1", so an empty table and a table holding key 0 return different
                // results.
                if (l_cDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    // Only the first column of the first row is read; the query is expected to
                    // return the single maximum value.
                    l_iNewId = CALLAZA_m_ParseInt(l_cDataSupply.CALLAZA_p_Rows[0].CALLAZA_p_Columns[0].CALLAZA_p_Value);
                    l_iNewId++;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (l_cDataSupply != null) { l_cDataSupply.Dispose(); }
            }
            return l_iNewId.ToString();
        }

        /// <summary>
        /// Vrati hodnotu prveho riadka a prveho stlpca
        /// </summary>
        /// <param name="typ 'string'>Select</param>
        /// <returns>value</returns>
        /// <remarks>
        /// Aktualizácia: 5.7.2012
        /// If there is not a row, return "";
        /// </remarks>
        public string CALLAZA_m_GetFirstValueFromRecord(string callaza_a_sSelect)
        {
            string l_sValue = "";
            CALLAZA_DataSupply l_cDataSupply = null;
            try
            {
                l_cDataSupply = CALLAZA_m_GetDataSupply(callaza_a_sSelect);
                if (l_cDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    // Only the first column of the first row is read; with no rows the result
                    // stays "".
                    l_sValue = l_cDataSupply.CALLAZA_p_Rows[0].CALLAZA_p_Columns[0].CALLAZA_p_Value;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (l_cDataSupply != null) { l_cDataSupply.Dispose(); }
            }
            return l_sValue;
        }

        public ArrayList CALLAZA_m_GetCurrencies()
        {
            ArrayList l_alCurrencies = new ArrayList();
            CALLAZA_DataSupply l_cDataSupply = null;
            try
            {
                l_cDataSupply = CALLAZA_m_GetDataSupply(callaza_i_sSelectCurrencies);
                foreach (CALLAZA_Row l_cRow in l_cDataSupply.CALLAZA_p_Rows)
                {
                    // Only the first column of each row is collected, in query order.
                    l_alCurrencies.Add(l_cRow.CALLAZA_p_Columns[0].CALLAZA_p_Value);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (l_cDataSupply != null) { l_cDataSupply.Dispose(); }
            }
            return l_alCurrencies;
        }

        public string CALLAZA_m_VratPoslednyDenVRoku()
        {
            int l_iYear = 0;
            string l_sReturn = "";
            try
            {
                l_iYear = DateTime.Now.Year;
                // The year and "1231" are concatenated into a yyyyMMdd string, e.g. 2013 gives
                // "20131231", before conversion to the SAP date format.
                l_sReturn = CALLAZA_m_ConvertDateSqlToSap(l_iYear + "1231");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sReturn;
        }

        /// <summary>
        /// Odstrani kod meny zo stringu datového typu, ak tam je
        /// </summary>
        /// <param name="typ 'String'>Zaznamenany riadok</param>
        /// <param name="typ 'Arraylist'>Zoznam kodov mien</param>
        /// <returns type"String'>Čisla bez kodu meny</returns>
        /// <remarks>
        /// Aktualizácia: 01.07.2013
        /// </remarks>
        public string CALLAZA_m_OdstranKodMeny(string callaza_a_sHodnota, ArrayList callaza_a_alCurrencies)
        {
            // A null value is treated as empty; a null list or a non-string entry in it throws.
            string l_sHodnota = callaza_a_sHodnota ?? "";
            try
            {
                foreach (string l_sCurrency in callaza_a_alCurrencies)
                {
                    // Only the first occurrence of each currency code is removed, and codes are
                    // removed in list order, so a code contained in an earlier-removed code may no
                    // longer be found.
                    int l_iGetCodeIndex = l_sHodnota.IndexOf(l_sCurrency);
                    if (l_iGetCodeIndex != -1)
                    {
                        l_sHodnota = l_sHodnota.Remove(l_iGetCodeIndex, l_sCurrency.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sHodnota.Trim();
        }

        /// <summary>
        /// Odstrani kod meny zo stringu datového typu, ak tam je
        /// </summary>
        /// <param name="typ 'String'>Zaznamenany riadok</param>
        /// <remarks>
        /// Aktualizácia: 01.07.2013
        /// </remarks>
        public string CALLAZA_m_OdstranKodMeny(string callaza_a_sHodnota)
        {
            ArrayList l_alAllowedChars;
            int l_iLength = 0;
            string l_sHodnota = "";
            try
            {
                l_alAllowedChars = new ArrayList();
                // Digits 0 to 9, the company decimal and thousand separators and the minus sign
                // are the only characters kept; everything else, including any currency code, is
                // dropped.
                for (int i = 0; i < 10; i++)
                {
                    l_alAllowedChars.Add(i.ToString());
                }
                l_alAllowedChars.Add(CALLAZA_p_AddOn.CALLAZA_p_DecimalSeparator);
                l_alAllowedChars.Add(CALLAZA_p_AddOn.CALLAZA_p_ThousandSeparator);
                l_alAllowedChars.Add("-");
                // A null input throws here.
                foreach (char cChar in callaza_a_sHodnota.ToCharArray())
                {
                    // Each character is compared as a one-character string, so a separator
                    // configured as more than one character never matches and is stripped.
                    if (l_alAllowedChars.Contains(cChar.ToString()))
                    {
                        l_sHodnota += cChar.ToString();
                        l_iLength++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sHodnota.Trim();
        }

        /// <summary>
        /// Sumarizovanie lubovolneho poctu stringov (FORMAT DATOVY: 5.00 -> 5)
        /// </summary>
        /// <param name="typ 'string'>Prva hodnota stringu</param>       
        /// <param name="typ 'string'>Druha hodnota stringu</param>  
        /// <returns>string</returns>
        /// <remarks>
        /// Aktualizácia: 26.02.2013
        /// </remarks>
        public string CALLAZA_m_SpocitajDvaStringyFormatDatovy(string callaza_a_sPrvaHodnota, string callaza_a_sDruhaHodnota)
        {
            decimal l_dDruhaHodnota = 0;
            decimal l_dSuma = 0;

            try
            {
                decimal l_dPrvaHodnota = CALLAZA_m_ParseDecimal(callaza_a_sPrvaHodnota);
                l_dDruhaHodnota = CALLAZA_m_ParseDecimal(callaza_a_sDruhaHodnota);
                // Both strings go through CALLAZA_m_ParseDecimal; the sum is returned with
                // decimal.ToString, which uses the current culture and keeps trailing zeros from
                // the inputs.
                l_dSuma = l_dPrvaHodnota + l_dDruhaHodnota;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_dSuma.ToString();
        }

        /// <summary>
        /// Prevedie string 01.01.13 na datum 20130101
        /// </summary>
        /// <param name="typ 'string'>Prva hodnota stringu</param>       
        /// <returns>string</returns>
        /// <remarks>
        /// Aktualizácia: 04.12.2013
        /// </remarks>
        public string CALLAZA_m_StringToDate(string callaza_a_sString)
        {
            string l_sDate = "";

            try
            {
                // An empty input returns an empty string; null is not equal to "" and reaches
                // Replace, which throws.
                if (callaza_a_sString != "")
                {
                    char[] l_cDate = callaza_a_sString.Replace(".", "").ToCharArray();
                    // Dots are removed first, so "01.01.13" becomes "010113" and is reordered to
                    // "20" + year + month + day = "20130101". The input must hold at least six
                    // characters after dot removal in day-month-two-digit-year order; a shorter
                    // string throws IndexOutOfRangeException, and the century is always assumed to
                    // be 20.
                    l_sDate = "20" + l_cDate[4] + l_cDate[5] + l_cDate[2] + l_cDate[3] + l_cDate[0] + l_cDate[1];
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sDate;
        }

        /// <summary>
        /// Prevedie string 01.01.13 na datum 20130101 s uvodzovkami
        /// </summary>
        /// <param name="typ 'string'>Prva hodnota stringu</param>       
        /// <returns>string</returns>
        /// <remarks>
        /// Aktualizácia: 04.12.2013
        /// </remarks>
        public string CALLAZA_m_StringToDateSUvodzovkami(string callaza_a_sString)
        {
            string l_sDate = "";

            try
            {
                // An empty input gives the SQL literal NULL so the result can be placed straight
                // into a statement either way.
                if (callaza_a_sString != "")
                {
                    char[] l_cDate = callaza_a_sString.Replace(".", "").ToCharArray();
                    // Same reordering as CALLAZA_m_StringToDate, wrapped in single quotes for use
                    // as a SQL date literal, e.g. "'20130101'".
                    l_sDate = "'20" + l_cDate[4] + l_cDate[5] + l_cDate[2] + l_cDate[3] + l_cDate[0] + l_cDate[1] + "'";
                }
                else
                {
                    l_sDate = "NULL";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sDate;
        }

        /// <summary>
        /// Odčítavanie lubovolneho poctu stringov (FORMAT DATOVY: 5.00 -> 5)
        /// </summary>
        /// <param name="typ 'string'>Prva hodnota stringu</param>       
        /// <param name="typ 'string'>Druha hodnota stringu</param>  
        /// <returns>string</returns>
        /// <remarks>
        /// Aktualizácia: 10.12.2013
        /// </remarks>
        public string CALLAZA_m_OdcitajDvaDecimale(string callaza_a_sPrvaHodnota, string callaza_a_sDruhaHodnota)
        {
            decimal l_dDruhaHodnota = 0;
            decimal l_dRozdiel = 0;

            try
            {
                decimal l_dPrvaHodnota = CALLAZA_m_ParseDecimal(callaza_a_sPrvaHodnota);
                l_dDruhaHodnota = CALLAZA_m_ParseDecimal(callaza_a_sDruhaHodnota);
                // The difference is first minus second, returned with decimal.ToString in the
                // current culture.
                l_dRozdiel = l_dPrvaHodnota - l_dDruhaHodnota;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_dRozdiel.ToString();
        }

        /// <summary>
        /// Vrati aktualny datum
        /// </summary>
        /// <param></param>
        /// <returns>aktualny datum</returns>
        /// <remarks>
        /// Aktualizácia: 07.11.2012
        /// 07.11.2012 - vratenie datumu v tvare: RRRR.MM.DD (vyžadovaný formát pre úlohu datumu SAP a mnohé implementované zobrazenia)
        /// </remarks>
        public string CALLAZA_m_GetDate()
        {
            int l_iRok = 0;
            int l_iMesiac = 0;
            int l_iDen = 0;
            string l_sDen = "";
            string l_sMesiac = "";
            string l_sDatum = "";
          
            try
            {
                DateTime l_dNow = DateTime.Now;
                l_iRok = l_dNow.Year;
                l_iMesiac = l_dNow.Month;
                l_iDen = l_dNow.Day;
                // Day and month are padded to two digits, giving "yyyy.MM.dd", e.g. "2013.07.05".
                l_sDen = (l_iDen >= 10) ? l_iDen.ToString() : "0" + l_iDen.ToString();
                l_sMesiac = (l_iMesiac >= 10) ? l_iMesiac.ToString() : "0" + l_iMesiac.ToString();
                l_sDatum = l_iRok.ToString() + "." + l_sMesiac + "." + l_sDen;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
            return l_sDatum;
        }

        /// <summary>
        /// Vrati aktualny pocet sekund
        /// </summary>
        /// <returns>aktualne sekundy</returns>
        /// <remarks>
        /// Aktualizácia: 03.07.2013
        /// </remarks>
        public string CALLAZA_m_GetSeconds()
        {
            int l_iSeconds = 0;
            string l_sSeconds = "";

            try
            {
                l_iSeconds = DateTime.Now.Second;
                // Seconds are padded to two digits, e.g. 5 becomes "05".
                l_sSeconds = (l_iSeconds >= 10) ? l_iSeconds.ToString() : "0" + l_iSeconds.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sSeconds;
        }

        /// <summary>
        /// Vrati aktualny mesiac
        /// </summary>
        /// <returns>aktualny mesiac</returns>
        /// <remarks>
        /// Aktualizácia: 27.06.2012,07.11.2012
        /// </remarks>
        public string CALLAZA_m_VratAktaulnyMesiac()
        {
            int l_iMesiac = 0;
            string l_sMesiac = "";
            try
            {
                l_iMesiac = DateTime.Now.Month;
                l_sMesiac = (l_iMesiac >= 10) ? l_iMesiac.ToString() : "0" + l_iMesiac.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sMesiac;
        }

        /// <summary>
        /// Vrati aktualny mesiac - 1
        /// </summary>
        /// <returns>aktualny mesiac</returns>
        /// <remarks>
        /// Aktualizácia: 20.06.2013
        /// </remarks>
        public string CALLAZA_m_VratAktaulnyMesiacMinus1()
        {
            int l_iMesiac = 0;
            string l_sMesiac = "";
            try
            {
                // In January this gives 0, which is padded to "00" and mapped to "12" below; the
                // year is not adjusted.
                l_iMesiac = DateTime.Now.Month - 1;
                l_sMesiac = (l_iMesiac >= 10) ? l_iMesiac.ToString() : "0" + l_iMesiac.ToString();

                if (l_sMesiac == "00")
                {
                    l_sMesiac = "12";
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sMesiac;
        }

        /// <summary>
        /// Vrati aktualny rok ako numeric (aj vo férovke 2012 = 2012)
        /// </summary>
        /// <remarks>
        /// Aktualizácia: 27.06.2012,07.11.2012
        /// </remarks>
        public int CALLAZA_m_VratAktualnyRok()
        {
            int l_iRok = 0;
            try
            {
                l_iRok = DateTime.Now.Year;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_iRok;
        }

        /// <summary>
        /// Vrati prvý deň roka
        /// </summary>
        /// <returns>prvý deň roka</returns>
        /// <remarks>
        /// Aktualizácia: 22.05.2013
        /// </remarks>
        public string CALLAZA_m_VratPrvyDenVRoku()
        {
            int l_iRok = 0;
            string l_sDatumOdDo = "";
            try
            {
                l_iRok = DateTime.Now.Year;
                // Substring(2) keeps the last two digits of the year, so the result is in the same
                // "dd.MM.yy" form that CALLAZA_m_StringToDate accepts, e.g. "01.01.13".
                l_sDatumOdDo = "01.01." + l_iRok.ToString().Substring(2);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sDatumOdDo;
        }

        /// <summary>
        /// Vrati aktualny cas 
        /// </summary>
        /// <param name="typ 'bool'>Vratit s dvojbodkou</param>       
        /// <returns>aktualny case</returns>
        /// <remarks>
        /// Aktualizácia: 27.06.2012
        /// </remarks>
        public string CALLAZA_m_GetTime(bool callaza_a_bOutputDateSeparator)
        {
            string l_sTime = "";
            DateTime l_dTime = DateTime.Now;
            try
            {
                if (callaza_a_bOutputDateSeparator)
                {
                    // The 24-hour format is used, so 14:05 returns "14:05" or "1405".
                    l_sTime = l_dTime.ToString("HH:mm");
                }
                else
                {
                    l_sTime = l_dTime.ToString("HHmm");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sTime;
        }

        /// <summary>
        /// Prehodnoti cislo do dvojbodkoveho formatu
        /// </summary>
        /// <param name="typ 'int'>Cas ako int</param>       
        /// <returns>cas ako string</returns>
        /// <remarks>
        /// Aktualizácia: 03.07.2012
        /// </remarks>
        public string CALLAZA_m_PremenCasIntNaString(int callaza_a_iCasInt)
        {
            string l_sCas = "";
            try
            {
                l_sCas = callaza_a_iCasInt.ToString();
                // The number is padded to four characters so a value like 930 becomes "0930" and
                // then "09:30"; a value longer than four digits keeps its length and gets the
                // colon after its first two digits.
                l_sCas = CALLAZA_m_DoplnNaPocetZnakov(l_sCas, 4);
                l_sCas = l_sCas.Insert(2, ":");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_sCas;
        }

        /// <summary>
        /// Prida do (Combo Boxu) nove hodnoty
        /// </summary>
        /// <param name="typ 'Form'>Form akcie</param>       
        /// <param name="typ 'string'>ItemUID comba</param>           
        /// <param name="typ 'string'>Hodnota</param>           
        /// <param name="typ 'string'>Popisok</param>           
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 10.07.2012
        /// </remarks>
        public void CALLAZA_m_PridajHodnotuCB(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sCBName, string callaza_a_sHodnota, string callaza_a_sDescription)
        {
            try
            {
                ((SAPbouiCOM.ComboBox)callaza_a_sboForm.Items.Item(callaza_a_sCBName).Specific).ValidValues.Add(callaza_a_sHodnota, callaza_a_sDescription);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Aktivuje policko  a urobi mu focus
        /// </summary> 
        public void CALLAZA_m_EnableItem(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemName, Boolean callaza_a_bClicked)
        {
            SAPbouiCOM.Item l_sItem = null;
            try
            {
                l_sItem = callaza_a_sboForm.Items.Item(callaza_a_sItemName);
                l_sItem.Enabled = true;
                if (callaza_a_bClicked)
                {
                    // Clicking the item after enabling it is what gives it focus; clicking a
                    // disabled item would not.
                    l_sItem.Click();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deaktivuje policko
        /// </summary>
        /// <param name="typ 'string'>Meno policka</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 26.09.2012
        /// </remarks>
        public void CALLAZA_m_DisableItem(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemName)
        {
            try
            {
                callaza_a_sboForm.Items.Item(callaza_a_sItemName).Enabled = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Deaktivuje všetky itemsy aj tie, ktoré vunkcia nepozná
        /// </summary>
        /// <param name="typ 'Form'>Form</param>
        /// <param name="typ 'ArrayList'>Zoznam itemsov, ktoré ostanú enablované</param>    
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 11.09.2012
        /// </remarks>
        public void CALLAZA_m_DisableAllItems_X(SAPbouiCOM.Form callaza_a_sboForm, ArrayList callaza_a_alItemsList)
        {
            try
            {
                // All items are disabled first, then the listed items are re-enabled, so the list
                // always wins; an unknown name in the list throws after the form is already
                // disabled.
                foreach (SAPbouiCOM.Item l_sItem in callaza_a_sboForm.Items)
                {
                    l_sItem.Enabled = false;
                }
                foreach (string l_sItemName in callaza_a_alItemsList)
                {
                    callaza_a_sboForm.Items.Item(l_sItemName).Enabled = true;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Zapne vsetky itemy okrem jedneho
        /// </summary>
        /// <param name="typ 'Form'>form</param>       
        /// <param name="typ 'string'>Položka, ktorá ostane vypnutá</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 26.09.2012
        /// </remarks>
        public void CALLAZA_m_EnableAllItems_1(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemName)
        {
            try
            {
                // All items are enabled before the one excluded item is disabled, so the order
                // matters; reversing it would leave the item enabled.
                foreach (SAPbouiCOM.Item l_sItem in callaza_a_sboForm.Items)
                {
                    l_sItem.Enabled = true;
                }
                callaza_a_sboForm.Items.Item(callaza_a_sItemName).Enabled = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Zapne vsetky itemy
        /// </summary>
        /// <param name="typ 'Form'>form</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 26.09.2012
        /// </remarks>
        public void CALLAZA_m_EnableAllItems(SAPbouiCOM.Form callaza_a_sboForm)
        {
            try
            {
                foreach (SAPbouiCOM.Item l_sItem in callaza_a_sboForm.Items)
                {
                    l_sItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Nastavi policko ako nevidetelne policko
        /// </summary>
        /// <param name="typ 'Form'>form</param>       
        /// <param name="typ 'string'>Položka pre vymiznutie</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 11.09.2012
        /// </remarks>
        public void CALLAZA_m_UnVisibleItem(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemName)
        {
            try
            {
                callaza_a_sboForm.Items.Item(callaza_a_sItemName).Visible = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Nastavi policko ako nevidetelne policko
        /// </summary>
        /// <param name="typ 'String'>Meno form-u</param>       
        /// <param name="typ 'String'>Názov položky</param>    
        /// <remarks>
        /// Aktualizácia: 03.07.2012
        /// </remarks>
        public void CALLAZA_m_UnVisibleItem(string callaza_a_sForm, string callaza_a_sItemName)
        {
            try
            {
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sForm).Items.Item(callaza_a_sItemName).Visible = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Nastavi policko ako videtelne policko
        /// </summary>
        /// <param name="typ 'Form'>Form</param>       
        /// <param name="typ 'String'>Názov položky</param>    
        /// <remarks>
        /// Aktualizácia: 12.12.2014
        /// </remarks>
        public void CALLAZA_m_VisibleItem(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemName)
        {
            try
            {
                callaza_a_sboForm.Items.Item(callaza_a_sItemName).Visible = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deaktivuje policko
        /// </summary>
        /// <param name="typ 'string'>Meno policka</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 26.09.2012
        /// </remarks>
        public void CALLAZA_m_DisableItem(string callaza_a_sForm, string callaza_a_sItemName)
        {
            try
            {
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sForm).Items.Item(callaza_a_sItemName).Enabled = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deaktivuje policko
        /// </summary>
        /// <param name="typ 'string'>Meno policka</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 26.09.2012
        /// </remarks>
        public void CALLAZA_m_DisableItem(int callaza_a_iForm, string callaza_a_sItemName)
        {
            try
            {
                // Only the first open form of the given type is addressed.
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(callaza_a_iForm, 1).Items.Item(callaza_a_sItemName).Enabled = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Nastavi focus na pozadovane policko
        /// </summary>
        /// <param name="typ 'int'>Typ formularu</param>       
        /// <param name="typ 'string'>Kod položky, kde sa nastavuje focus</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 26.09.2012
        /// </remarks>
        public void CALLAZA_m_SetFocus(int callaza_a_iForm, string callaza_a_sItemName)
        {
            try
            {
                // Focus is given by clicking the item on the first open form of the given type.
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(callaza_a_iForm, 1).Items.Item(callaza_a_sItemName).Click();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Nastavi focus na pozadovane policko
        /// </summary>
        /// <param name="typ 'string'>Typ formularu</param>       
        /// <param name="typ 'string'>Kod položky, kde sa nastavuje focus</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 26.09.2012
        /// </remarks>
        public void CALLAZA_m_SetFocus(string callaza_a_sForm, string callaza_a_sItemName)
        {
            try
            {
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sForm).Items.Item(callaza_a_sItemName).Click();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Matematicke zaokruhlenie cisla
        /// </summary>
        /// <param name="typ 'Decimal'>hodnota na zaokruhlenie</param>       
        /// <param name="typ 'Int32'>počet desatinných mie</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 17.01.2013
        /// </remarks>
        public decimal CALLAZA_m_ZaokruhliMatematicky(decimal callaza_a_dValue, int callaza_a_dDecimals)
        {
            decimal l_dRetValue = 0;
            try
            {
                decimal l_dValueAbs = Math.Abs(callaza_a_dValue);
                // Math.Pow works in double; for usual decimal counts the power of ten is exact,
                // but a negative count gives a fraction such as 0.1.
                decimal l_dPow = (decimal)Math.Pow(10, callaza_a_dDecimals);
                decimal l_dRoundValue = Math.Round(l_dValueAbs * l_dPow);
                // Math.Round on decimal uses banker's rounding, so an exact .5 fraction is
                // detected here and pushed away from zero instead; e.g. 2.5 at 0 decimals first
                // rounds to 2, the difference is 0.5, and the value is recomputed as Round(3.0) =
                // 3.
                if ((Math.Abs(l_dRoundValue - l_dValueAbs * l_dPow)) == 0.5M)
                {
                    // The rounded value is built from the absolute value, so it is never negative
                    // and this branch always applies; the sign is restored afterwards.
                    if (l_dRoundValue >= 0)
                    {
                        l_dRoundValue = Math.Round((l_dValueAbs * l_dPow) + 0.5M);
                    }
                    else
                    {
                        l_dRoundValue = Math.Round((l_dValueAbs * l_dPow) - 0.5M);
                    }
                }
                // Example: 1.235 with 2 decimals gives 123.5, banker's rounding yields 124 (even),
                // the tie step yields Round(124.0) = 124, and 124 / 100 = 1.24.
                l_dRetValue = l_dRoundValue / l_dPow;
                // The sign is put back after rounding the magnitude, so -2.5 rounds to -3 just as
                // 2.5 rounds to 3.
                if (callaza_a_dValue < 0)
                {
                    l_dRetValue = l_dRetValue * (-1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_dRetValue;
        }

        /// <summary>
        /// Otvori z lubovolného formu objekt v SBO
        /// </summary>
        /// <param name="typ 'Form'>Active form</param>       
        /// <param name="typ 'Item'>Button Item</param>       
        /// <param name="typ 'BoLinkedObject'>SBO object</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 13.03.2013
        /// </remarks>
        public void CALLAZA_m_LinkToBObject(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItem, SAPbouiCOM.BoLinkedObject callaza_a_sboBoLinkedObject)
        {
            try
            {
                ((SAPbouiCOM.LinkedButton)callaza_a_sboForm.Items.Item(callaza_a_sItem).Specific).LinkedObject = callaza_a_sboBoLinkedObject;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Otvori z lubovolného formu objekt v SBO
        /// </summary>
        /// <param name="typ 'Form'>Active form</param>       
        /// <param name="typ 'Item'>Button Item</param>       
        /// <param name="typ 'BoLinkedObject'>SBO object</param>       
        /// <returns>-</returns>
        /// <remarks>
        /// Aktualizácia: 12.11.2012
        /// </remarks>
        public void CALLAZA_m_LinkToBObject(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItem, SAPbouiCOM.BoLinkedObject callaza_a_sboBoLinkedObject, String callaza_a_sLinkedObjectType)
        {
            try
            {
                SAPbouiCOM.LinkedButton l_sLinkedButton = ((SAPbouiCOM.LinkedButton)callaza_a_sboForm.Items.Item(callaza_a_sItem).Specific);
                l_sLinkedButton.LinkedObject = callaza_a_sboBoLinkedObject;
                // The object type is set after the linked object; it is passed as a string code.
                l_sLinkedButton.LinkedObjectType = callaza_a_sLinkedObjectType;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Vracia true ak je formulár zatvorený
        /// </summary>
        /// <param name="typ 'string'>UID formulara</param>    
        /// <returns>Boolean</returns>
        /// <remarks>
        /// Aktualizácia: 07.02.2013
        /// </remarks>
        public bool CALLAZA_m_JeZatvorenyFormular(string callaza_a_sFormUID)
        {
            bool callaza_l_bLogickaVeta = true;
            try
            {
                // Every open form is scanned without stopping early; the result is false as soon
                // as any form has the given unique ID.
                foreach (SAPbouiCOM.Form frm in CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms)
                {
                    if (frm.UniqueID == callaza_a_sFormUID)
                    {
                        callaza_l_bLogickaVeta = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return callaza_l_bLogickaVeta;
        }

        /// <summary>
        /// Vracia true ak je vybraty riadok v matici
        /// </summary>
        /// <param name="typ 'Form'>Aktivne formular</param>    
        /// <param name="typ 'string'>UID</param>    
        /// <returns>Boolean</returns>
        /// <remarks>
        /// Aktualizácia: 07.02.2013
        /// </remarks>
        public bool CALLAZA_m_JeVybratyRiadokMatice(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix)
        {
            bool callaza_l_bLogickaVeta = true;
            try
            {
                // GetNextSelectedRow returns -1 when no row is selected, which is the only case
                // reported as false.
                if (((SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific).GetNextSelectedRow() == -1)
                {
                    callaza_l_bLogickaVeta = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return callaza_l_bLogickaVeta;
        }

        /// <summary>
        /// Vracia true ak je vybraty riadok v matici
        /// </summary>
        /// <param name="typ 'Form'>Meno formulara</param>    
        /// <param name="typ 'string'>UID</param>    
        /// <returns>Boolean</returns>
        /// <remarks>
        /// Aktualizácia: 12.11.2012
        /// </remarks>
        public bool CALLAZA_m_JeVybratyRiadokMatice(string callaza_a_sForm, string callaza_a_sMatrix)
        {
            bool callaza_l_bLogickaVeta = true;
            try
            {
                if (((SAPbouiCOM.Matrix)CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sForm).Items.Item(callaza_a_sMatrix).Specific).GetNextSelectedRow() == -1)
                {
                    callaza_l_bLogickaVeta = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return callaza_l_bLogickaVeta;
        }

        /// <summary>
        /// Zisti, či je náš modul registrovaný
        /// </summary>
        /// <param name="typ 'String'>Kód modulu</param>  
        /// <remarks>
        /// Aktualizácia: 03.07.2012
        /// </remarks>
        public bool CALLAZA_m_IsRegisteredModul(string callaza_a_sModulCode)
        {
            bool l_bRegistered = false;
            System.Data.DataTable l_sDataTable = null;
            string[] l_sPodelenyReg;
            string l_sCodeRegInDB;
            string l_sCodeRegForModul;
            string l_sCodeRegForDecryption;
            string l_sCodeRegDecryption;
            try
            {
                string callaza_l_sSelect= callaza_i_sSelectRegModul.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_TableMODUL);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", (callaza_a_sModulCode ?? "").Replace("'", "''"));
                l_sDataTable = CALLAZA_m_GetDataTable(callaza_l_sSelect);

                if (l_sDataTable.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow l_sRow in l_sDataTable.Rows)
                    {
                        // A row with an empty subcode is checked as a plain module, a row with a
                        // subcode as a submodule keyed "module;subcode".
                        l_sCodeRegInDB = l_sRow["subcode"].ToString();
                        l_sCodeRegForModul = l_sRow["reg"].ToString();

                        if (string.IsNullOrEmpty(l_sCodeRegInDB))
                        {
                            // The first ';'-separated part of the module entry is part of the
                            // string to encrypt; a module code missing from CALLAZA_p_Moduls gives
                            // null and throws on ToString.
                            l_sPodelenyReg = CALLAZA_p_AddOn.CALLAZA_p_Moduls[callaza_a_sModulCode].ToString().Split(';');
                            l_sCodeRegForDecryption = callaza_a_sModulCode + CALLAZA_p_AddOn.CALLAZA_p_AddOnCode + CALLAZA_p_AddOn.CALLAZA_p_DFLicenceICO + l_sPodelenyReg[0];
                        }
                        else
                        {
                            l_sPodelenyReg = CALLAZA_p_AddOn.CALLAZA_p_SubModuls[callaza_a_sModulCode + ";" + l_sCodeRegInDB].ToString().Split(';');
                            l_sCodeRegForDecryption = callaza_a_sModulCode + l_sCodeRegInDB + CALLAZA_p_AddOn.CALLAZA_p_AddOnCode + CALLAZA_p_AddOn.CALLAZA_p_DFLicenceICO + l_sPodelenyReg[0];
                        }

                        // The registration is valid when the stored "reg" value equals the
                        // encryption of module code, optional subcode, add-on code and licence
                        // value combined; the first matching row stops the search.
                        l_sCodeRegDecryption = CALLAZA_p_GlobalCrypting.CALLAZA_m_EncryptDataG("A", l_sCodeRegForDecryption);
                        l_bRegistered = l_sCodeRegForModul == l_sCodeRegDecryption;
                        if (l_bRegistered)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_bRegistered;
        }

        /// <summary>
        /// Zisti, či je náš modul zaregistrovany 
        /// </summary>
        /// <param name="typ 'String'>Kod modulu</param>    
        /// <param name="typ 'String'>kod submodulu</param>    
        /// <returns>Boolean</returns>
        /// <remarks>
        /// Aktualizácia: 03.07.2012
        /// </remarks>
        public bool CALLAZA_m_IsRegisteredModul(string callaza_a_sModulCode, string callaza_a_sSubModulCode)
        {
            bool l_bRegistered = false;

            try
            {
                // An empty submodule code falls back to the plain module check.
                if (string.IsNullOrEmpty(callaza_a_sSubModulCode))
                {
                    l_bRegistered = this.CALLAZA_m_IsRegisteredModul(callaza_a_sModulCode);
                }
                else
                {

                    string callaza_l_sSelect = callaza_i_sSelectRegSubModul.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_TableMODUL);
                    callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", (callaza_a_sModulCode ?? "").Replace("'", "''"));
                    callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter3", callaza_a_sSubModulCode.Replace("'", "''"));
                    // When no row is found this returns "", which is compared against the computed
                    // code and so normally yields false.
                    string l_sCodeReg = CALLAZA_m_GetFirstValueFromRecord(callaza_l_sSelect);

                    string[] l_sPodelenyReg = CALLAZA_p_AddOn.CALLAZA_p_SubModuls[callaza_a_sModulCode + ";" + callaza_a_sSubModulCode].ToString().Split(';');
                    string l_sCodeDecrypt = callaza_a_sModulCode + callaza_a_sSubModulCode + CALLAZA_p_AddOn.CALLAZA_p_AddOnCode + CALLAZA_p_AddOn.CALLAZA_p_DFLicenceICO + l_sPodelenyReg[0];
                    string l_sCodeDecryption = CALLAZA_p_GlobalCrypting.CALLAZA_m_EncryptDataG("A", l_sCodeDecrypt);

                    l_bRegistered = (l_sCodeReg == l_sCodeDecryption);
  

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return l_bRegistered;
        }

        /// <summary>
        /// Metóda pre zistenie či je daný modul povolený podľa Bussiness logiky
        /// </summary>
        /// <param name="typ 'String'>Kod modulu</param>       
        /// <param name="typ 'boolean'>Demo modul</param>       
        /// <param name="typ 'boolean'>Zobraziť chybovú hlášku</param>       
        /// <returns>Boolean</returns>
        /// <remarks>
        /// Aktualizácia: 07.07.2012
        /// </remarks>
        public bool CALLAZA_m_IsPermittedModul(string callaza_a_sModulCode, bool callaza_a_bDemo, bool callaza_a_bMsg)
        {
            string l_sErrMsg;
            bool l_bIsPermittedModul = false;
            try
            {
                if (callaza_a_bDemo)
                {
                    // In demo mode permission comes only from the second ';'-separated part of the
                    // module entry being "Y"; no registration is checked.
                    l_bIsPermittedModul = (CALLAZA_p_AddOn.CALLAZA_p_Moduls[callaza_a_sModulCode].ToString().Split(';')[1] == "Y");
                }
                else
                {
                    l_bIsPermittedModul = this.CALLAZA_m_IsRegisteredModul(callaza_a_sModulCode);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The message box is shown outside the try block, so it appears only when the check
            // itself completed without an exception.
            if (!l_bIsPermittedModul & callaza_a_bMsg)
            {
                l_sErrMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_IsPermittedModul_01");
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(l_sErrMsg, 1, "", "", "");
            }

            return l_bIsPermittedModul;
        }

        /// <summary>
        /// Metóda pre zistenie či je daný modul povolený podľa Bussiness logiky
        /// </summary>
        /// <param name="typ 'String'>Kod modulu</param>       
        /// <param name="typ 'String'>Kod submodulu</param>       
        /// <param name="typ 'boolean'>Demo modul</param>       
        /// <param name="typ 'boolean'>Zobraziť chybovú hlášku</param>       
        /// <returns>Boolean</returns>
        /// <remarks>
        /// Aktualizácia: 07.07.2012
        /// </remarks>
        public bool CALLAZA_m_IsPermittedModul(string callaza_a_sModulCode, string callaza_a_sSubModulCode, bool callaza_a_bDemo, bool callaza_a_bMsg)
        {
            string l_sErrMsg;
            bool l_bIsPermittedModul = false;
            try
            {
                if (string.IsNullOrEmpty(callaza_a_sSubModulCode))
                {
                    // The delegated call may already show the message, and this method then shows
                    // it a second time when the result is false and messages are requested.
                    l_bIsPermittedModul = this.CALLAZA_m_IsPermittedModul(callaza_a_sModulCode, callaza_a_bDemo, callaza_a_bMsg);
                }
                else
                {
                    if (callaza_a_bDemo)
                    {
                        // Demo permission for a submodule is read from the second part of the
                        // "module;subcode" entry.
                        l_bIsPermittedModul = (CALLAZA_p_AddOn.CALLAZA_p_SubModuls[callaza_a_sModulCode + ";" + callaza_a_sSubModulCode].ToString().Split(';')[1] == "Y");
                    }
                    else
                    {
                        l_bIsPermittedModul = this.CALLAZA_m_IsRegisteredModul(callaza_a_sModulCode, callaza_a_sSubModulCode);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            if (!l_bIsPermittedModul & callaza_a_bMsg)
            {
                l_sErrMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_IsPermittedModul_01");
                CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(l_sErrMsg, 1, "", "", "");
            }

            return l_bIsPermittedModul;
        }

        #endregion
    }
}
