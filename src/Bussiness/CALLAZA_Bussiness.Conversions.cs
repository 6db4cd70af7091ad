/*
 * Converts dates, times and numbers between the SAP Business One client's display formats and
 * fixed SQL-style text (yyyyMMdd dates, HHMM times, dot decimals). It also writes values into form
 * items and finds and selects matrix rows by a column value. Date and time formats and separators
 * are read from CALLAZA_p_AddOn on each call, and number separators from callaza_i_clsAddOn. Most
 * helpers chain through the SQL text: the current date or a DateTime becomes yyyyMMdd and then SAP
 * text, and SAP text returns to DateTime the same way. Reading and writing named months share one
 * month-name lookup.
 */
using System;
using System.Data;
using System.Linq;
using CALLAZA.Base.AddOn;

namespace CALLAZA.Base.Bussiness
{
    public partial class CALLAZA_Bussiness
    {
        /// <summary>
        /// Nastaví hodnotu u položky na sboForm s ID callaza_a_sItemUID
        /// </summary>
        /// <param name="callaza_a_sboForm"></param>
        /// <param name="callaza_a_sItemUID"></param>
        /// <param name="callaza_a_oValue"></param>
        /// <returns></returns>
        public bool CALLAZA_m_SetItemValue(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemUID, object callaza_a_oValue)
        {
            // Writes a value into one form item according to the item's type. It keeps a text copy
            // of the value before and after the write so the finally block can tell whether
            // anything changed. After the write it marks the item as changed in the add-on's own
            // form wrapper, if the form and item are registered there. Any exception is rethrown
            // after the finally block runs, so a call that returns at all returns true.
            bool functionReturnValue = true;
            SAPbouiCOM.Item callaza_l_sboItem = null;
            // Set only when a disabled check box or option button had to be enabled for the write.
            // The finally block uses it to disable the item again, even if the write failed.
            bool callaza_l_bEnabledForWrite = false;
            // Text of the item's value before the write. It stays empty for item types without a
            // case below, so the later mode check compares the raw new value against an empty
            // string.
            string callaza_l_sValueOrigString = "";
            // Defaults to the raw text of the value, which edit, combo and picture items keep;
            // check boxes and option buttons replace it with their resulting state. Because it is
            // computed before the try, a null value throws here and no item is touched.
            string callaza_l_sValueNewString = callaza_a_oValue.ToString();

            try
            {
                // Items.Item fails for an unknown UID. The exception is rethrown, and the item
                // variable stays null for the finally block.
                callaza_l_sboItem = callaza_a_sboForm.Items.Item(callaza_a_sItemUID);

                switch (callaza_l_sboItem.Type)
                {
                    // Edit and extended edit items are written through the String property, so the
                    // later comparison is between the displayed text before and after the write.
                    case SAPbouiCOM.BoFormItemTypes.it_EDIT:
                        SAPbouiCOM.EditText callaza_l_sboEditText;
                        callaza_l_sboEditText = (SAPbouiCOM.EditText)callaza_l_sboItem.Specific;
                        callaza_l_sValueOrigString = callaza_l_sboEditText.String;
                        callaza_l_sboEditText.String = callaza_a_oValue.ToString();
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_EXTEDIT:
                        SAPbouiCOM.EditText callaza_l_sboExtEdit;
                        callaza_l_sboExtEdit = (SAPbouiCOM.EditText)callaza_l_sboItem.Specific;
                        callaza_l_sValueOrigString = callaza_l_sboExtEdit.String;
                        callaza_l_sboExtEdit.String = callaza_a_oValue.ToString();
                        break;

                    // For a check box, the original and new states are both kept as Boolean text,
                    // "True" or "False", so the change test compares like with like.
                    case SAPbouiCOM.BoFormItemTypes.it_CHECK_BOX:
                        SAPbouiCOM.CheckBox callaza_l_sboCheckBox;
                        callaza_l_sboCheckBox = (SAPbouiCOM.CheckBox)callaza_l_sboItem.Specific;
                        // Uprav enabled, aby sme mohli zmenit hodnotu
                        if (!callaza_l_sboItem.Enabled)
                        {
                            callaza_l_bEnabledForWrite = true;
                            callaza_l_sboItem.Enabled = true;
                        }
                        // Read after the item is enabled, so the recorded state is the one present
                        // just before the write.
                        callaza_l_sValueOrigString = callaza_l_sboCheckBox.Checked.ToString();

                        // Values other than true or false, in any letter case, are read as flags:
                        // "Y" checks the box, while "N" and any other text uncheck it. For example
                        // "y" becomes "Y", the box is checked and the new text is "True"; if it
                        // was "False" before, the form can go into update mode.
                        if ((callaza_a_oValue.ToString().ToUpper() != "TRUE") &
                            (callaza_a_oValue.ToString().ToUpper() != "FALSE"))
                        {
                            if (callaza_a_oValue.ToString().ToUpper() == "Y")
                            {
                                callaza_l_sboCheckBox.Checked = true;
                            }
                            else
                            {
                                if (callaza_a_oValue.ToString().ToUpper() == "N")
                                {
                                    callaza_l_sboCheckBox.Checked = false;
                                }
                                else
                                {
                                    // default value for empty string
                                    callaza_l_sboCheckBox.Checked = false;
                                }
                            }
                        }
                        else
                        {
                            // Reached only for text equal to TRUE or FALSE ignoring case, which
                            // Convert.ToBoolean accepts; for example "false" leaves the box
                            // unchecked.
                            callaza_l_sboCheckBox.Checked = Convert.ToBoolean(callaza_a_oValue);
                        }

                        // The new text is taken from the box itself, not from the input, so "Y"
                        // and "true" both count as "True".
                        callaza_l_sValueNewString = callaza_l_sboCheckBox.Checked.ToString();
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_COMBO_BOX:
                        SAPbouiCOM.ComboBox callaza_l_sboComboBox;
                        callaza_l_sboComboBox = (SAPbouiCOM.ComboBox)callaza_l_sboItem.Specific;
                        // Any error while reading the current combo value is treated as an empty
                        // original value, so the selection below still runs.
                        try
                        {
                            callaza_l_sValueOrigString = callaza_l_sboComboBox.Value;
                        }
                        catch
                        {
                            callaza_l_sValueOrigString = "";
                        }
                        // Selection is by the entry's value, not its description, and the raw
                        // input text stays the new value for the change test.
                        callaza_l_sboComboBox.Select(callaza_a_oValue, SAPbouiCOM.BoSearchKey.psk_ByValue);
                        break;

                    // Option buttons follow the same rules as check boxes, using Selected instead
                    // of Checked: TRUE or FALSE goes through Convert.ToBoolean, "Y" selects, and
                    // anything else deselects.
                    case SAPbouiCOM.BoFormItemTypes.it_OPTION_BUTTON:
                        SAPbouiCOM.OptionBtn callaza_l_sboOptionButton;
                        callaza_l_sboOptionButton = (SAPbouiCOM.OptionBtn)callaza_l_sboItem.Specific;
                        // Uprav enabled, aby sme mohli zmenit hodnotu
                        if (!callaza_l_sboItem.Enabled)
                        {
                            callaza_l_bEnabledForWrite = true;
                            callaza_l_sboItem.Enabled = true;
                        }

                        callaza_l_sValueOrigString = callaza_l_sboOptionButton.Selected.ToString();

                        if ((callaza_a_oValue.ToString().ToUpper() != "TRUE") &
                            (callaza_a_oValue.ToString().ToUpper() != "FALSE"))
                        {
                            if (callaza_a_oValue.ToString().ToUpper() == "Y")
                            {
                                callaza_l_sboOptionButton.Selected = true;
                            }
                            else
                            {
                                if (callaza_a_oValue.ToString().ToUpper() == "N")
                                {
                                    callaza_l_sboOptionButton.Selected = false;
                                }
                                else
                                {
                                    // default value for empty string
                                    callaza_l_sboOptionButton.Selected = false;
                                }
                            }
                        }
                        else
                        {
                            callaza_l_sboOptionButton.Selected = Convert.ToBoolean(callaza_a_oValue);
                        }

                        // As with check boxes, the new text is the resulting Selected state,
                        // "True" or "False".
                        callaza_l_sValueNewString = callaza_l_sboOptionButton.Selected.ToString();
                        break;

                    // Writing a static item changes only its caption.
                    case SAPbouiCOM.BoFormItemTypes.it_STATIC:
                        SAPbouiCOM.StaticText callaza_l_sboStaticText;
                        callaza_l_sboStaticText = (SAPbouiCOM.StaticText)callaza_l_sboItem.Specific;
                        // Problem neviem skontrolovat pral. hodnotu 
                        callaza_l_sboStaticText.Caption = callaza_a_oValue.ToString();
                        // Pretoze nevieme co je v label a vo value co zmenime nastavim pri korektnosti Modifikacie na False
                        callaza_l_sValueOrigString = callaza_l_sValueNewString;
                        break;

                    // A picture item stores the given text as its Picture value, and the old
                    // Picture value becomes the original text for the change test.
                    case SAPbouiCOM.BoFormItemTypes.it_PICTURE:
                        SAPbouiCOM.PictureBox callaza_l_sboPictureBox;
                        callaza_l_sboPictureBox = (SAPbouiCOM.PictureBox)callaza_l_sboItem.Specific;
                        callaza_l_sValueOrigString = callaza_l_sboPictureBox.Picture;
                        callaza_l_sboPictureBox.Picture = callaza_a_oValue.ToString();
                        break;
                }

                // nastaz priznak zmeny, ak z nejakeho dovodu je potrebne aj na udalost ItemValueChanged
                CALLAZA.Base.Form.CALLAZA_Form callaza_l_clsForm = null;
                // The flag is set only when the SAP form's UniqueID is a key of the add-on's form
                // collection and that wrapper's item list contains the UID; otherwise the write
                // stands without it.
                if (CALLAZA_p_AddOn.CALLAZA_p_FormsCollection.ContainsKey(callaza_a_sboForm.UniqueID))
                {
                    callaza_l_clsForm = (CALLAZA.Base.Form.CALLAZA_Form)CALLAZA_p_AddOn.CALLAZA_p_FormsCollection[callaza_a_sboForm.UniqueID];

                    if (callaza_l_clsForm.CALLAZA_p_Items.CALLAZA_m_Contains(callaza_a_sItemUID))
                        callaza_l_clsForm.CALLAZA_p_Items[callaza_a_sItemUID].CALLAZA_p_ValueChanged = true;
                }
            }
            catch (Exception ex)
            {
                // The method leaves through the rethrow, so callers see the exception rather than
                // a false result.
                functionReturnValue = false;
                throw ex;
            }
            finally
            {
                // vrat stary priznak enabled
                if (callaza_l_bEnabledForWrite)
                {
                    // Restores the disabled state only for items this call enabled; items that
                    // were already enabled stay as they were.
                    callaza_l_sboItem.Enabled = false;
                }
                // nastav formu do updejt modu, len pri urcitych podmienkach dokazeme rozumne rozpoznat ze sa niekde vo formulari
                // nieco zmenilo aj bez udalosti ItemChange napriklad
                try
                {
                    // The form moves from OK mode to update mode only when the value text changed,
                    // the form is in OK mode and the item affects form mode. The empty catch drops
                    // any error in this check, for example when the item lookup failed and the
                    // item is still null, so the earlier exception is the one that propagates.
                    if ((callaza_l_sValueNewString != callaza_l_sValueOrigString) &&
                        (callaza_a_sboForm.Mode == SAPbouiCOM.BoFormMode.fm_OK_MODE) &&
                        (callaza_l_sboItem.AffectsFormMode))
                    {
                        callaza_a_sboForm.Mode = SAPbouiCOM.BoFormMode.fm_UPDATE_MODE;
                    }
                }
                catch
                {
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Vráti aktuálny dátum v SAP B1 formáte dátumu
        /// </summary>
        /// <returns></returns>
        public string CALLAZA_m_GetCurrentDateForSAP()
        {
            // Chains two helpers: today as yyyyMMdd, then rearranged with the user's format and
            // separator. For example "20240307" with dt_DDMMCCYY and "." gives "07.03.2024".
            return CALLAZA_m_ConvertDateSqlToSap(CALLAZA_m_GetCurrentDateForSQL(false));
        }

        /// <summary>
        /// Vráti aktuálny dátum v SQL formáte dátumu
        /// </summary>
        /// <param name="callaza_a_bOutputDateSeparator">Chceme na výstup separátor medzi jednotlivými zložkami dátumu?</param>
        /// <returns></returns>
        public string CALLAZA_m_GetCurrentDateForSQL(bool callaza_a_bOutputDateSeparator)
        {
            // Today's date without a time. With a separator it is written as yyyy.MM.dd using
            // dots, otherwise as yyyyMMdd. The dots differ from the "-" that the bool overload of
            // the SAP-to-SQL conversion uses.
            string callaza_l_sFunctionReturnValue = "";
            DateTime callaza_l_dtDateTime = DateTime.Today;

            if (callaza_a_bOutputDateSeparator)
            {
                callaza_l_sFunctionReturnValue = callaza_l_dtDateTime.ToString("yyyy.MM.dd");
            }
            else
            {
                callaza_l_sFunctionReturnValue = callaza_l_dtDateTime.ToString("yyyyMMdd");
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Vráti aktuálny dátum v SQL formáte dátumu (akceptuje aj custom separator)
        /// </summary>
        /// <param name="callaza_a_sOutputDateSeparator">separátor medzi jednotlivými zložkami dátumu</param>
        /// <returns></returns>
        public string CALLAZA_m_GetCurrentDateForSQL(string callaza_a_sOutputDateSeparator)
        {
            // Slices today's yyyyMMdd text at fixed positions 0, 4 and 6 and joins year, month and
            // day with the given separator. For example "20240307" with "/" gives "2024/03/07". A
            // null separator joins as empty text.
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sDateYear = "";
            string callaza_l_sDateMonth = "";
            string callaza_l_sDateDay = "";

            try
            {
                string callaza_l_sCurrentDate = CALLAZA_m_GetCurrentDateForSQL(false);

                callaza_l_sDateYear = callaza_l_sCurrentDate.Substring(0, 4);
                callaza_l_sDateMonth = callaza_l_sCurrentDate.Substring(4, 2);
                callaza_l_sDateDay = callaza_l_sCurrentDate.Substring(6, 2);

                callaza_l_sFunctionReturnValue = callaza_l_sDateYear + callaza_a_sOutputDateSeparator + callaza_l_sDateMonth + callaza_a_sOutputDateSeparator + callaza_l_sDateDay;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Vráti prvý deň aktuálneho mesiaca v SQL formáte dátumu
        /// </summary>
        /// <param name="callaza_a_bOutputDateSeparator">Chceme na výstup separátor medzi jednotlivými zložkami dátumu?</param>
        /// <returns></returns>
        public string CALLAZA_m_GetFirstDayOfCurrentMonthForSQL(bool callaza_a_bOutputDateSeparator)
        {
            // Takes today's date text and replaces the day with "01". The first eight characters
            // of yyyy.MM.dd keep the trailing dot, as in "2024.03." plus "01". The first six of
            // yyyyMMdd keep year and month, as in "202403" plus "01".
            string callaza_l_sFunctionReturnValue = "";
            DateTime callaza_l_dtDateTime = DateTime.Today;

            try
            {
                if (callaza_a_bOutputDateSeparator)
                {
                    callaza_l_sFunctionReturnValue = callaza_l_dtDateTime.ToString("yyyy.MM.dd").Substring(0, 8) + "01";
                }
                else
                {
                    callaza_l_sFunctionReturnValue = callaza_l_dtDateTime.ToString("yyyyMMdd").Substring(0, 6) + "01";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Vráti prvý deň aktuálneho mesiaca v SQL formáte dátumu (akceptuje aj custom separator)
        /// </summary>
        /// <param name="callaza_a_sOutputDateSeparator">separátor medzi jednotlivými zložkami dátumu</param>
        /// <returns></returns>
        public string CALLAZA_m_GetFirstDayOfCurrentMonthForSQL(string callaza_a_sOutputDateSeparator)
        {
            // Uses the same fixed slicing as the current-date overload, applied to the first of
            // the month, so "20240301" with "-" gives "2024-03-01".
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sDateYear = "";
            string callaza_l_sDateMonth = "";
            string callaza_l_sDateDay = "";

            try
            {
                string callaza_l_sFirstDayCurrentMonth = CALLAZA_m_GetFirstDayOfCurrentMonthForSQL(false);

                callaza_l_sDateYear = callaza_l_sFirstDayCurrentMonth.Substring(0, 4);
                callaza_l_sDateMonth = callaza_l_sFirstDayCurrentMonth.Substring(4, 2);
                callaza_l_sDateDay = callaza_l_sFirstDayCurrentMonth.Substring(6, 2);

                callaza_l_sFunctionReturnValue = callaza_l_sDateYear + callaza_a_sOutputDateSeparator + callaza_l_sDateMonth + callaza_a_sOutputDateSeparator + callaza_l_sDateDay;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Vráti aktuálny čas v SAP B1 formáte času
        /// </summary>
        /// <returns></returns>
        public string CALLAZA_m_GetCurrentTimeForSAP()
        {
            // Gets the current time as HHMM text, then formats it for the user's time setting. For
            // example "1405" gives "14:05" in 24-hour mode and "2:05PM" in 12-hour mode.
            return CALLAZA_m_ConvertTimeSqlToSap(CALLAZA_m_GetCurrentTimeForSQL());
        }

        /// <summary>
        /// Vráti aktuálny čas v SQL formáte času
        /// </summary>
        /// <returns></returns>
        public string CALLAZA_m_GetCurrentTimeForSQL()
        {
            // Reads the current time through ToShortTimeString, whose shape follows the current
            // culture, then normalizes it to four-digit HHMM text. The colon is removed first, so
            // a 24-hour result such as "9:05" only needs padding to "0905".
            DateTime callaza_l_dtDateTime = DateTime.Now;
            string callaza_l_sTime = callaza_l_dtDateTime.ToShortTimeString().Trim();
            string callaza_l_sMinutes = "";

            try
            {
                if ((callaza_l_sTime != ""))
                {
                    callaza_l_sTime = callaza_l_sTime.Replace(":", "");
                    // An "A" or "P" marks a 12-hour designator. Both checks run on the colon-free
                    // text; for example "2:05 PM" has become "205 PM".
                    if (((callaza_l_sTime.IndexOf("A") > -1) | (callaza_l_sTime.IndexOf("P") > -1)))
                    {
                        int callaza_l_iTimePos;
                        int callaza_l_iHours = 0;
                        // For AM, the text is cut before the designator, so the P search below no
                        // longer finds one. Twelve AM maps to hour 0: "12:30 AM" gives "1230",
                        // hour 0 and minutes "30".
                        callaza_l_iTimePos = callaza_l_sTime.IndexOf("A");
                        if (callaza_l_iTimePos > -1)
                        {
                            // je to AM
                            callaza_l_sTime = callaza_l_sTime.Substring(0, callaza_l_iTimePos).Trim();
                            callaza_l_sTime = callaza_l_sTime.PadLeft(4, '0');
                            callaza_l_iHours = int.Parse(callaza_l_sTime.Substring(0, 2));
                            callaza_l_sMinutes = callaza_l_sTime.Substring(2, 2);
                            if (callaza_l_iHours == 12)
                            {
                                callaza_l_iHours = 0;
                            }
                        }

                        // For PM, hours below 12 get 12 added while 12 PM stays 12. For example
                        // "205 PM" gives "205", then "0205", hour 14 and minutes "05".
                        callaza_l_iTimePos = callaza_l_sTime.IndexOf("P");
                        if (callaza_l_iTimePos > -1)
                        {
                            // je to PM
                            callaza_l_sTime = callaza_l_sTime.Substring(0, callaza_l_iTimePos).Trim();
                            callaza_l_sTime = callaza_l_sTime.PadLeft(4, '0');
                            callaza_l_iHours = int.Parse(callaza_l_sTime.Substring(0, 2));
                            callaza_l_sMinutes = callaza_l_sTime.Substring(2, 2);
                            if (callaza_l_iHours < 12)
                            {
                                callaza_l_iHours = callaza_l_iHours + 12;
                            }
                        }
                        // The hour is written without padding, so hour 0 plus "30" is "030", and
                        // the PadLeft below turns it into "0030".
                        callaza_l_sTime = callaza_l_iHours.ToString() + callaza_l_sMinutes;
                    }
                    callaza_l_sTime = callaza_l_sTime.PadLeft(4, '0');
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sTime;
        }

        /// <summary>
        /// Prevadza datum v SAP formate datumu na datum v SQL formate
        /// </summary>
        /// <param name="callaza_a_sDate"></param>
        /// <param name="callaza_a_bOutputDateSeparator">Chceme na výstup separátor medzi jednotlivými zložkami dátumu?</param>
        /// <param name="callaza_a_sboCompany"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateSapToSql(string callaza_a_sDate, bool callaza_a_bOutputDateSeparator, SAPbobsCOM.Company callaza_a_sboCompany)
        {
            // Chooses the separator for the string overload: "-" when one is wanted, giving
            // "2024-03-07", or none, giving "20240307".
            string callaza_l_sFunctionReturnValue = "";

            if (callaza_a_bOutputDateSeparator)
            {
                callaza_l_sFunctionReturnValue = CALLAZA_m_ConvertDateSapToSql(callaza_a_sDate, "-", callaza_a_sboCompany);
            }
            else
            {
                callaza_l_sFunctionReturnValue = CALLAZA_m_ConvertDateSapToSql(callaza_a_sDate, "", callaza_a_sboCompany);
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Prevadza datum v SAP formate datumu na datum v SQL formate (akceptuje aj custom separator)
        /// </summary>
        /// <param name="callaza_a_sDate"></param>
        /// <param name="callaza_a_sOutputDateSeparator">separátor medzi jednotlivými zložkami dátumu</param>
        /// <param name="callaza_a_sboCompany"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateSapToSql(string callaza_a_sDate, string callaza_a_sOutputDateSeparator, SAPbobsCOM.Company callaza_a_sboCompany)
        {
            // Reads SAP display text by splitting it on the user's date separator and placing each
            // part according to the user's date format. It then joins year, month and day with the
            // requested separator. Empty input returns empty text. The format setting may hold
            // either the enum name or its number, so each case accepts both.
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sDateFormat = "";
            char[] callaza_l_sSeparator;
            string callaza_l_sDay = "";
            string callaza_l_sMonth = "";
            string callaza_l_sYear = "";

            try
            {
                if (callaza_a_sDate != "")
                {
                    callaza_l_sDateFormat = CALLAZA_p_AddOn.CALLAZA_p_DateFormat;
                    // char.Parse needs the separator setting to be exactly one character; any
                    // other length throws, and the error is rethrown.
                    callaza_l_sSeparator = new char[] { char.Parse(CALLAZA_p_AddOn.CALLAZA_p_DateSeparator) };
                    // Too few parts, for example input without the separator, makes the indexing
                    // below throw.
                    string[] callaza_l_sDateArray = callaza_a_sDate.Split(callaza_l_sSeparator);
                    switch (callaza_l_sDateFormat)
                    {
                        case "dt_DDMMYY":
                        case "0":
                            callaza_l_sDay = callaza_l_sDateArray[0];
                            callaza_l_sMonth = callaza_l_sDateArray[1];
                            // Two-digit year formats assume the 2000s, so "24" becomes "2024".
                            // Parts are copied as typed, without zero-padding, so "7.3.24" gives
                            // year "2024", month "3" and day "7".
                            callaza_l_sYear = "20" + callaza_l_sDateArray[2];
                            break;

                        case "dt_DDMMCCYY":
                        case "1":
                            // Four-digit year formats copy the year part as typed.
                            callaza_l_sDay = callaza_l_sDateArray[0];
                            callaza_l_sMonth = callaza_l_sDateArray[1];
                            callaza_l_sYear = callaza_l_sDateArray[2];
                            break;

                        case "dt_MMDDYY":
                        case "2":
                            // Month-first formats take the first part as the month and the second
                            // as the day, so "03/07/24" reads as month 3, day 7.
                            callaza_l_sDay = callaza_l_sDateArray[1];
                            callaza_l_sMonth = callaza_l_sDateArray[0];
                            callaza_l_sYear = "20" + callaza_l_sDateArray[2];
                            break;

                        case "dt_MMDDCCYY":
                        case "3":
                            callaza_l_sDay = callaza_l_sDateArray[1];
                            callaza_l_sMonth = callaza_l_sDateArray[0];
                            callaza_l_sYear = callaza_l_sDateArray[2];
                            break;

                        case "dt_CCYYMMDD":
                        case "4":
                            // Year-first input such as "2024.03.07" takes the year from part 0 and
                            // the day from part 2.
                            callaza_l_sDay = callaza_l_sDateArray[2];
                            callaza_l_sMonth = callaza_l_sDateArray[1];
                            callaza_l_sYear = callaza_l_sDateArray[0];
                            break;

                        case "dt_DDMonthYYYY":
                        case "5":
                            // The day comes from part 0 as typed, and the second part must be a
                            // month name rather than a number.
                            callaza_l_sDay = callaza_l_sDateArray[0];
                            // System doesn't accept months name uppercased in monthNames
                            // So user has to give correct value in SAP but we have to compensate it
                            // If wrong value is given the value must exists anyway
                            // Otherwise all fail
                            string[] callaza_l_asMonthNames = CALLAZA_m_GetMonthNames();
                            // An exact-case match is tried first. IndexOf returns -1 on a miss, so
                            // the month becomes 0 and triggers the uppercase retry.
                            int callaza_l_iMonth = Array.IndexOf<string>(callaza_l_asMonthNames, callaza_l_sDateArray[1]) + 1;
                            if (callaza_l_iMonth < 1)
                            {
                                for (int j = 0; j < callaza_l_asMonthNames.Length; j++)
                                {
                                    // The helper builds a new culture on every call, so
                                    // uppercasing the array in place changes only the copy used for
                                    // the retry.
                                    callaza_l_asMonthNames.SetValue(callaza_l_asMonthNames.GetValue(j).ToString().ToUpper(), j);
                                }

                                callaza_l_iMonth = Array.IndexOf<string>(callaza_l_asMonthNames, callaza_l_sDateArray[1].ToUpper()) + 1;
                            }
                            // A name that is still unknown leaves the number 0, which yields "00".
                            // A 13-entry MonthNames array ends in "", and an empty month part
                            // would match it as 13.
                            callaza_l_sMonth = callaza_l_iMonth.ToString();
                            if (callaza_l_sMonth.Length == 1)
                            {
                                callaza_l_sMonth = "0" + callaza_l_sMonth;
                            }
                            callaza_l_sYear = callaza_l_sDateArray[2];
                            break;
                    }

                    // An unknown format leaves all three parts empty, so the result is only the
                    // two separators. For example "07.03.24" with dt_DDMMYY and "-" gives
                    // "2024-03-07".
                    callaza_l_sFunctionReturnValue = callaza_l_sYear + callaza_a_sOutputDateSeparator + callaza_l_sMonth + callaza_a_sOutputDateSeparator + callaza_l_sDay;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// The month names of the dt_DDMonthYYYY format, in the UI language's culture. Unlisted
        /// languages fall back to Slovak names.
        /// </summary>
        private string[] CALLAZA_m_GetMonthNames()
        {
            // Chooses a culture from the SAP client's UI language: Slovak and Czech map to their
            // own cultures, and four English variants map to en-US. Each call builds a new
            // CultureInfo with user overrides off, so the names do not depend on the settings of
            // the machine's user.
            string callaza_l_sLocaleCode;
            switch(CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Language)
            {
                case SAPbouiCOM.BoLanguages.ln_Slovak_Sk:
                    callaza_l_sLocaleCode = "sk-SK";
                    break;

                case SAPbouiCOM.BoLanguages.ln_Czech_Cz:
                    callaza_l_sLocaleCode = "cs-CZ";
                    break;

                case SAPbouiCOM.BoLanguages.ln_English:
                case SAPbouiCOM.BoLanguages.ln_English_Sg:
                case SAPbouiCOM.BoLanguages.ln_English_Gb:
                case SAPbouiCOM.BoLanguages.ln_English_Cy:
                    callaza_l_sLocaleCode = "en-US";
                    break;

                default:
                    // defaultne tlacim na slovenske datumy
                    callaza_l_sLocaleCode = "sk-SK";
                    break;

            }
            // MonthNames is indexed from January at 0, which is why callers add or subtract one
            // when mapping to month numbers.
            return new System.Globalization.CultureInfo(callaza_l_sLocaleCode, false).DateTimeFormat.MonthNames;
        }

        /// <summary>
        /// Prevadza dátum v SQL formáte na dátum v SAP formáte
        /// </summary>
        /// <param name="callaza_a_sDateYYYYMMDD"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateSqlToSap(string callaza_a_sDateYYYYMMDD)
        {
            // Writes yyyyMMdd text in the user's display format, joining the three parts with the
            // user's separator. Empty input returns empty text. For example "20240307" with
            // dt_DDMMCCYY and "." gives "07.03.2024".
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sDateFormat = "";
            string callaza_l_sDateSeparator = "";
            string callaza_l_sFirstPart = "";
            string callaza_l_sMiddlePart = "";
            string callaza_l_sLastPart = "";
            string callaza_l_sDateDD = "";
            string callaza_l_sDateMM = "";
            string callaza_l_sDateYYYY = "";

            try
            {
                if (callaza_a_sDateYYYYMMDD != "")
                {
                    callaza_l_sDateFormat = CALLAZA_p_AddOn.CALLAZA_p_DateFormat;
                    callaza_l_sDateSeparator = CALLAZA_p_AddOn.CALLAZA_p_DateSeparator;

                    // Year, month and day come from fixed positions, so the input must already be
                    // zero-padded yyyyMMdd of at least eight characters.
                    callaza_l_sDateYYYY = callaza_a_sDateYYYYMMDD.Substring(0, 4);
                    callaza_l_sDateMM = callaza_a_sDateYYYYMMDD.Substring(4, 2);
                    callaza_l_sDateDD = callaza_a_sDateYYYYMMDD.Substring(6, 2);

                    switch (callaza_l_sDateFormat)
                    {
                        case "dt_DDMMYY":
                        case "0":
                            callaza_l_sFirstPart = callaza_l_sDateDD;
                            callaza_l_sMiddlePart = callaza_l_sDateMM;
                            // Two-digit year formats keep only the last two digits, so "2024"
                            // becomes "24".
                            callaza_l_sLastPart = callaza_l_sDateYYYY.Substring(2, 2);
                            break;

                        case "dt_DDMMCCYY":
                        case "1":
                            callaza_l_sFirstPart = callaza_l_sDateDD;
                            callaza_l_sMiddlePart = callaza_l_sDateMM;
                            callaza_l_sLastPart = callaza_l_sDateYYYY;
                            break;

                        case "dt_MMDDYY":
                        case "2":
                            // Month first, then day and year, for example "03/07/24".
                            callaza_l_sFirstPart = callaza_l_sDateMM;
                            callaza_l_sMiddlePart = callaza_l_sDateDD;
                            callaza_l_sLastPart = callaza_l_sDateYYYY.Substring(2, 2);
                            break;

                        case "dt_MMDDCCYY":
                        case "3":
                            callaza_l_sFirstPart = callaza_l_sDateMM;
                            callaza_l_sMiddlePart = callaza_l_sDateDD;
                            callaza_l_sLastPart = callaza_l_sDateYYYY;
                            break;

                        case "dt_CCYYMMDD":
                        case "4":
                            // Year first, then month and day, in the CCYYMMDD format.
                            callaza_l_sFirstPart = callaza_l_sDateYYYY;
                            callaza_l_sMiddlePart = callaza_l_sDateMM;
                            callaza_l_sLastPart = callaza_l_sDateDD;
                            break;

                        case "dt_DDMonthYYYY":
                        case "5":
                            // The month's name comes from the culture that the reading side
                            // matches month names against.
                            callaza_l_sFirstPart = callaza_l_sDateDD;
                            // Month "03" reads as 3 and takes index 2 of the names. A month of
                            // "00" gives index -1 and throws.
                            callaza_l_sMiddlePart = CALLAZA_m_GetMonthNames()[int.Parse(callaza_l_sDateMM) - 1];
                            callaza_l_sLastPart = callaza_l_sDateYYYY;
                            break;
                    }

                    // The parts are joined in order with the user's date separator. An
                    // unknown format gives just two separators.
                    callaza_l_sFunctionReturnValue = callaza_l_sFirstPart + callaza_l_sDateSeparator + callaza_l_sMiddlePart + callaza_l_sDateSeparator + callaza_l_sLastPart;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Preveden dátum zo SQL formátu dátumu na dátum v DateTime formáte
        /// </summary>
        /// <param name="callaza_a_sDateYYYYMMDD"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateSqlToDateTime_orig(string callaza_a_sDateYYYYMMDD)
        {
            // Uses fixed positions and a fixed "/" separator, independent of the add-on's date
            // settings, and returns text rather than a DateTime. Non-empty input must be at least
            // eight characters.
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sDateSeparator = "";
            string callaza_l_sFirstPart = "";
            string callaza_l_sMiddlePart = "";
            string callaza_l_sLastPart = "";
            string callaza_l_sDateDD = "";
            string callaza_l_sDateMM = "";
            string callaza_l_sDateYYYY = "";

            try
            {
                if (callaza_a_sDateYYYYMMDD != "")
                {
                    callaza_l_sDateSeparator = "/";

                    callaza_l_sDateYYYY = callaza_a_sDateYYYYMMDD.Substring(0, 4);
                    callaza_l_sDateMM = callaza_a_sDateYYYYMMDD.Substring(4, 2);
                    callaza_l_sDateDD = callaza_a_sDateYYYYMMDD.Substring(6, 2);


                    // MM/DD/YYYY
                    callaza_l_sFirstPart = callaza_l_sDateMM;
                    callaza_l_sMiddlePart = callaza_l_sDateDD;
                    callaza_l_sLastPart = callaza_l_sDateYYYY;
                }

                // This runs even for empty input, which then returns "", as the separator is set
                // only for non-empty input. Non-empty input gives month/day/year, for example
                // "03/07/2024".
                callaza_l_sFunctionReturnValue = callaza_l_sFirstPart + callaza_l_sDateSeparator + callaza_l_sMiddlePart + callaza_l_sDateSeparator + callaza_l_sLastPart;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }


        /// <summary>
        /// Preveden dátum zo SQL formátu dátumu na dátum v SQL formáte s pomlčkami (kvôli formátu systémového dátumu v Advanced Query analyzere)
        /// </summary>
        /// <param name="callaza_a_sDateYYYYMMDD"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateSqlToSqlSeparated(string callaza_a_sDateYYYYMMDD)
        {
            // Inserts dashes at fixed positions, so "20240307" becomes "2024-03-07". Empty input
            // returns empty text. Other input shorter than eight characters throws from Substring,
            // as there is no try block here.
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sDateSeparator = "-";

            if (callaza_a_sDateYYYYMMDD != "")
            {
                callaza_l_sFunctionReturnValue = callaza_a_sDateYYYYMMDD.Substring(0, 4) + callaza_l_sDateSeparator + callaza_a_sDateYYYYMMDD.Substring(4, 2) + callaza_l_sDateSeparator + callaza_a_sDateYYYYMMDD.Substring(6, 2);
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Prevadza DateTime do SQL formátu YYYYMMDD
        /// </summary>
        /// <param name="callaza_a_sDateTime"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateTimeToSql(DateTime callaza_a_sDateTime)
        {
            string callaza_l_sFunctionReturnValue = "";

            try
            {
                // The invariant format info keeps the Gregorian calendar whatever the thread
                // culture, so a DateTime becomes eight digits such as "20240307".
                callaza_l_sFunctionReturnValue = callaza_a_sDateTime.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Prevadza DateTime do SAP formátu dátumu
        /// </summary>
        /// <param name="callaza_a_sDateTime"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateTimeToSap(DateTime callaza_a_sDateTime)
        {
            string callaza_l_sFunctionReturnValue = "";

            try
            {
                // Passes through yyyyMMdd text, so the result follows the same format and
                // separator rules as CALLAZA_m_ConvertDateSqlToSap.
                callaza_l_sFunctionReturnValue = CALLAZA_m_ConvertDateSqlToSap(CALLAZA_m_ConvertDateTimeToSql(callaza_a_sDateTime));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Prevadza DateTime do custom formátu dátumu
        /// </summary>
        /// <param name="callaza_a_sDateTime"></param>
        /// <param name="callaza_a_sFormat"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertDateTimeToFormat(DateTime callaza_a_sDateTime, string callaza_a_sFormat)
        {
            string callaza_l_sFunctionReturnValue = "";

            try
            {
                // The format is a standard or custom .NET date format string read with invariant
                // names; for example "dd.MM.yyyy" gives "07.03.2024". An invalid format throws
                // FormatException, which is rethrown.
                callaza_l_sFunctionReturnValue = callaza_a_sDateTime.ToString(callaza_a_sFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Prevadza dátum v SQL formáte dátumu YYYYMMDD na DateTime typ
        /// </summary>
        /// <param name="callaza_a_sYYYYMMDD"></param>
        /// <returns></returns>
        public DateTime CALLAZA_m_ConvertDateSqlToDateTime(string callaza_a_sYYYYMMDD)
        {
            try
            {
                // Builds midnight of the given day through the invariant Gregorian calendar from
                // fixed slices, so "20240307" gives 7 March 2024. Non-digit slices throw
                // FormatException, and an impossible month or day throws
                // ArgumentOutOfRangeException.
                return System.Globalization.CultureInfo.InvariantCulture.Calendar.ToDateTime(int.Parse(callaza_a_sYYYYMMDD.Substring(0, 4)), int.Parse(callaza_a_sYYYYMMDD.Substring(4, 2)), int.Parse(callaza_a_sYYYYMMDD.Substring(6, 2)), 0, 0, 0, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Prevadza dátum v SAP formáte na DateTime typ
        /// </summary>
        /// <param name="callaza_a_sDate"></param>
        /// <returns></returns>
        public DateTime CALLAZA_m_ConvertDateSapToDateTime(string callaza_a_sDate)
        {
            try
            {
                // Reads the SAP text into yyyyMMdd without separators, then into a DateTime. Day
                // and month must be typed with two digits: "7.3.2024" becomes "202437", and
                // slicing at position 6 then throws. An unknown date format yields empty text,
                // which also throws.
                return CALLAZA_m_ConvertDateSqlToDateTime(CALLAZA_m_ConvertDateSapToSql(callaza_a_sDate, false, CALLAZA_p_SboCompany));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Prevadza čas v SAP formáte času na čas v SQL formáte HHMM
        /// </summary>
        /// <param name="callaza_a_sTime"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertTimeSapToSql(string callaza_a_sTime)
        {
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sTimeFormat = "";
            string callaza_l_sMinutes = "";

            try
            {
                if (callaza_a_sTime != "")
                {
                    // Removes colons from SAP time text and normalizes it to four-digit HHMM
                    // according to the user's time format. Empty input returns empty text. With an
                    // unknown format, only the colon-free text comes back.
                    callaza_l_sTimeFormat = CALLAZA_p_AddOn.CALLAZA_p_TimeFormat;
                    callaza_l_sFunctionReturnValue = callaza_a_sTime.Replace(":", "");
                    switch (callaza_l_sTimeFormat)
                    {
                        // SAP combobox value
                        case "tt_24H":
                        // SAP setting value (string)
                        case "0":
                            // In 24-hour mode only padding is needed: "9:05" becomes "905" and
                            // then "0905".
                            callaza_l_sFunctionReturnValue = callaza_l_sFunctionReturnValue.PadLeft(4, '0');
                            break;

                        case "tt_12H":
                        case "1":
                            int callaza_l_iTimePos;
                            int callaza_l_iHours = 0;
                            // The AM branch cuts the text before the designator, so the P search
                            // below finds nothing. Twelve AM becomes hour 0: "12:30AM" gives
                            // "1230", hour 0 and "30", then "030", padded to "0030". Text with
                            // neither letter leaves hour 0 and empty minutes, which end as "0000".
                            callaza_l_iTimePos = callaza_l_sFunctionReturnValue.IndexOf("A");
                            if (callaza_l_iTimePos > -1)
                            {
                                callaza_l_sFunctionReturnValue = callaza_l_sFunctionReturnValue.Substring(0, callaza_l_iTimePos).Trim();
                                callaza_l_sFunctionReturnValue = callaza_l_sFunctionReturnValue.PadLeft(4, '0');
                                callaza_l_iHours = int.Parse(callaza_l_sFunctionReturnValue.Substring(0, 2));
                                callaza_l_sMinutes = callaza_l_sFunctionReturnValue.Substring(2, 2);
                                if (callaza_l_iHours == 12)
                                {
                                    callaza_l_iHours = 0;
                                }
                            }

                            callaza_l_iTimePos = callaza_l_sFunctionReturnValue.IndexOf("P");
                            if (callaza_l_iTimePos > -1)
                            {
                                callaza_l_sFunctionReturnValue = callaza_l_sFunctionReturnValue.Substring(0, callaza_l_iTimePos).Trim();
                                callaza_l_sFunctionReturnValue = callaza_l_sFunctionReturnValue.PadLeft(4, '0');
                                callaza_l_iHours = int.Parse(callaza_l_sFunctionReturnValue.Substring(0, 2));
                                callaza_l_sMinutes = callaza_l_sFunctionReturnValue.Substring(2, 2);
                                // Twelve PM stays 12, while 1 to 11 PM gain 12.
                                if (callaza_l_iHours < 12)
                                {
                                    callaza_l_iHours = callaza_l_iHours + 12;
                                }
                            }
                            // For example, "2:05PM" becomes "205", then "0205", then 14 and "05",
                            // giving "1405".
                            callaza_l_sFunctionReturnValue = callaza_l_iHours.ToString() + callaza_l_sMinutes;
                            callaza_l_sFunctionReturnValue = callaza_l_sFunctionReturnValue.PadLeft(4, '0');
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Prevadza čas v SQL formáte času HHMM na čas v SAP formáte
        /// </summary>
        /// <param name="callaza_a_sTimeHHMM"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertTimeSqlToSap(string callaza_a_sTimeHHMM)
        {
            string callaza_l_sFunctionReturnValue = "";
            string callaza_l_sTimeFormat = "";
            string callaza_l_sHours = "";
            string callaza_l_sMinutes = "";
            string callaza_l_sTimeSep = ":";
            string callaza_l_sAmPm = "";

            try
            {
                if (callaza_a_sTimeHHMM != "")
                {
                    // Slices hours and minutes from fixed positions, so the input needs at least
                    // four characters, such as "1405". Empty input or an unknown time format
                    // returns empty text.
                    callaza_l_sTimeFormat = CALLAZA_p_AddOn.CALLAZA_p_TimeFormat;
                    callaza_l_sHours = callaza_a_sTimeHHMM.Substring(0, 2);
                    callaza_l_sMinutes = callaza_a_sTimeHHMM.Substring(2, 2);
                    switch (callaza_l_sTimeFormat)
                    {
                        // SAP combobox value
                        case "tt_24H":
                        // SAP setting value (string)
                        case "0":
                            // 24-hour output keeps the two-digit hour, so "0905" gives "09:05".
                            callaza_l_sFunctionReturnValue = callaza_l_sHours + callaza_l_sTimeSep + callaza_l_sMinutes;
                            break;

                        case "tt_12H":
                        case "1":
                            int callaza_l_iTimeHour = int.Parse(callaza_l_sHours);
                            // Hours 12 to 23 are PM, with 13 to 23 reduced by 12. Hours 0 and 24
                            // become 12 AM, and 1 to 11 stay AM. For example "1405" gives "2:05PM"
                            // and "0030" gives "12:30AM".
                            if ((callaza_l_iTimeHour >= 12) & (callaza_l_iTimeHour != 24))
                            {
                                if (callaza_l_iTimeHour > 12)
                                {
                                    callaza_l_iTimeHour = callaza_l_iTimeHour - 12;
                                }

                                callaza_l_sAmPm = "PM";
                            }
                            else
                            {
                                if ((callaza_l_iTimeHour == 0) | (callaza_l_iTimeHour == 24))
                                {
                                    callaza_l_iTimeHour = 12;
                                }

                                callaza_l_sAmPm = "AM";
                            }
                            callaza_l_sHours = callaza_l_iTimeHour.ToString();
                            // The hour is not padded and no space precedes the designator, which
                            // is the shape CALLAZA_m_ConvertTimeSapToSql reads back: "9:05AM"
                            // returns to "0905".
                            callaza_l_sFunctionReturnValue = callaza_l_sHours + callaza_l_sTimeSep + callaza_l_sMinutes + callaza_l_sAmPm;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_l_sFunctionReturnValue;
        }

        /// <summary>
        /// Prevadza číslo v SQL formáte desatinných čísiel na číslo v SAP formáte desatinných čísiel
        /// </summary>
        /// <param name="callaza_a_sValue"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertNumberSqlToSap(string callaza_a_sValue)
        {
            // Only the decimal point is replaced, with the separator from callaza_i_clsAddOn. No
            // thousand separators are added, so "1234.5" with "," gives "1234,5".
            return callaza_a_sValue.Replace(".", callaza_i_clsAddOn.CALLAZA_p_DecimalSeparator);
        }

        /// <summary>
        /// Prevadza číslo v SAP formáte desatinných čísiel na číslo v SQL formáte desatinných čísiel
        /// </summary>
        /// <param name="callaza_a_sValue"></param>
        /// <returns></returns>
        public string CALLAZA_m_ConvertNumberSapToSql(string callaza_a_sValue)
        {
            string functionReturnValue = "";

            // String.Replace throws for an empty search text, so the thousand separator is
            // stripped only when one is set.
            if (callaza_i_clsAddOn.CALLAZA_p_ThousandSeparator != "")
            {
                functionReturnValue = callaza_a_sValue.Replace(callaza_i_clsAddOn.CALLAZA_p_ThousandSeparator, "");
            }
            else
            {
                functionReturnValue = callaza_a_sValue;
            }
            // The decimal separator is replaced after the thousand separator is removed; in the
            // other order, a "." thousand separator would also remove the new decimal point. For
            // example "1.234,56" with "." and "," gives "1234,56" and then "1234.56".
            functionReturnValue = functionReturnValue.Replace(callaza_i_clsAddOn.CALLAZA_p_DecimalSeparator, ".");

            // oznacuje prazdnu hodnotu za hodnotu 0
            if (functionReturnValue == "")
            {
                functionReturnValue = "0";
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Premená číslo matematickým zaokrúhlením a prevedie na SAP reťazec zobrazovania
        /// </summary>
        /// <param name="callaza_a_dValue"></param>
        /// <param name="callaza_a_iDecimals"></param>
        /// <returns></returns>
        public string CALLAZA_m_TransformNumberToString(decimal callaza_a_dValue, int callaza_a_iDecimals)
        {
            // Keeps "." as the decimal separator in the result.
            return CALLAZA_m_TransformNumberToString(callaza_a_dValue, callaza_a_iDecimals, false);
        }

        /// <summary>
        /// Premená číslo matematickým zaokrúhlením a prevedie na SAP reťazec zobrazovania
        /// </summary>
        /// <param name="callaza_a_dValue"></param>
        /// <param name="callaza_a_iDecimals"></param>
        /// <param name="callaza_a_bSAP"></param>
        /// <returns></returns>
        public string CALLAZA_m_TransformNumberToString(decimal callaza_a_dValue, int callaza_a_iDecimals, bool callaza_a_bSAP)
        {
            // The US culture makes decimal.ToString write the "." that the code below looks for.
            this.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
            // The value goes through CALLAZA_m_ZaokruhliMatematicky with the decimal count, and
            // that result becomes the text padded below.
            string functionReturnValue = CALLAZA_m_ZaokruhliMatematicky(callaza_a_dValue, callaza_a_iDecimals).ToString();

            // With a nonzero decimal count, the text is padded with zeros up to that many places
            // after the point and never shortened. For example "12.5" with 2 decimals has length 4
            // and point position 3, so one place is missing and PadRight(5) gives "12.50". "7"
            // becomes "7." and then "7.00". A count of 0 returns the text unchanged.
            if (callaza_a_iDecimals != 0)
            {
                if (functionReturnValue.IndexOf(".") == -1)
                {
                    functionReturnValue = functionReturnValue + ".";
                }
                // iPointPos counts the characters up to and including the point, so iLen minus it
                // is the number of decimal places already present.
                int iLen = functionReturnValue.Length;
                int iPointPos = functionReturnValue.IndexOf(".") + 1;
                if ((iLen - iPointPos) < callaza_a_iDecimals)
                {
                    functionReturnValue = functionReturnValue.PadRight(callaza_a_iDecimals + iPointPos, '0');
                }

                // Only the SAP variant swaps "." for the separator from CALLAZA_p_AddOn, and with
                // zero decimals the swap is skipped.
                if (callaza_a_bSAP)
                {
                    functionReturnValue = functionReturnValue.Replace(".", CALLAZA_p_AddOn.CALLAZA_p_DecimalSeparator);
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Vráti indexy riadkov matice, ktorým vyhovuje hľadaná hodnota v určitom stĺpci...
        /// </summary>
        /// <param name="callaza_a_sboForm"></param>
        /// <param name="callaza_a_sMatrix"></param>
        /// <param name="callaza_a_oColumnIndex"></param>
        /// <param name="callaza_a_sValue"></param>
        /// <returns></returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixRowsIndexes(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, object callaza_a_oColumnIndex, string callaza_a_sValue)
        {
            System.Collections.ArrayList functionReturnValue;

            try
            {
                // Resolves the matrix item by UID and delegates; an unknown UID throws, and the
                // error is rethrown.
                var matrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                functionReturnValue = this.CALLAZA_m_GetMatrixRowsIndexes(callaza_a_sboForm, matrix, callaza_a_oColumnIndex, callaza_a_sValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Vráti indexy riadkov matice, ktorým vyhovuje hľadaná hodnota v určitom stĺpci...
        /// </summary>
        /// <param name="callaza_a_sboForm"></param>
        /// <param name="callaza_a_sboMatrix"></param>
        /// <param name="callaza_a_oColumnIndex"></param>
        /// <param name="callaza_a_sValue"></param>
        /// <returns></returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixRowsIndexes(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, object callaza_a_oColumnIndex, string callaza_a_sValue)
        {
            // Returns 1-based row numbers as ints, in ascending order, for rows whose value equals
            // the given text. No rows or no matches give an empty list.
            System.Collections.ArrayList functionReturnValue = new System.Collections.ArrayList();

            try
            {
                SAPbouiCOM.UserDataSources callaza_l_sboUserDataSources = callaza_a_sboForm.DataSources.UserDataSources;
                // The column is given by index or UID, as Columns.Item accepts, and its bound
                // alias is read again for each row.
                SAPbouiCOM.Columns callaza_l_sboColumns = callaza_a_sboMatrix.Columns;

                int callaza_l_iMatrixCount = callaza_a_sboMatrix.RowCount;
                int callaza_l_iMatrixRow;
                for (callaza_l_iMatrixRow = 1; callaza_l_iMatrixRow <= callaza_l_iMatrixCount; callaza_l_iMatrixRow++)
                {
                    // GetLineData copies the row's values into the form's user data sources, so
                    // the column must be bound to a user data source whose alias can be read back.
                    // After the loop, these sources hold the last row's values.
                    callaza_a_sboMatrix.GetLineData(callaza_l_iMatrixRow);
                    string callaza_l_sDataSourceAlias = callaza_l_sboColumns.Item(callaza_a_oColumnIndex).DataBind.Alias;
                    string callaza_l_sColumnValue = callaza_l_sboUserDataSources.Item(callaza_l_sDataSourceAlias).ValueEx;

                    // The comparison is an exact, case-sensitive string match against ValueEx.
                    if ((callaza_a_sValue == callaza_l_sColumnValue))
                    {
                        functionReturnValue.Add(callaza_l_iMatrixRow);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Označí všetky riadky matice, ktorým vyhovuje hľadaná hodnota v určitom stĺpci...
        /// </summary>
        /// <param name="callaza_a_sboForm"></param>
        /// <param name="callaza_a_sMatrix"></param>
        /// <param name="callaza_a_oColumnIndex"></param>
        /// <param name="callaza_a_sValue"></param>
        public void CALLAZA_m_SelectMatrixRows(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, object callaza_a_oColumnIndex, string callaza_a_sValue)
        {
            try
            {
                // Collects the matching rows first and then selects them through the matrix
                // overload.
                var matrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                System.Collections.ArrayList callaza_l_alRowsToSelect = this.CALLAZA_m_GetMatrixRowsIndexes(callaza_a_sboForm, matrix, callaza_a_oColumnIndex, callaza_a_sValue);
                this.CALLAZA_m_SelectMatrixRows(matrix, callaza_l_alRowsToSelect);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Označí všetky riadky matice, ktorým vyhovuje hľadaná hodnota v určitom stĺpci...
        /// </summary>
        /// <param name="callaza_a_sboForm"></param>
        /// <param name="callaza_a_sMatrix"></param>
        /// <param name="callaza_a_alRowsToSelect"></param>
        public void CALLAZA_m_SelectMatrixRows(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, System.Collections.ArrayList callaza_a_alRowsToSelect)
        {
            try
            {
                // The list must hold row numbers as ints, because the matrix overload casts each
                // entry.
                var matrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                this.CALLAZA_m_SelectMatrixRows(matrix, callaza_a_alRowsToSelect);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Selects each listed row with SelectRow in multi-select mode, so rows already selected
        /// stay selected and each listed row is added. An empty list selects nothing. An entry that
        /// is not an int throws InvalidCastException in the foreach, which is rethrown.
        /// </summary>
        public void CALLAZA_m_SelectMatrixRows(SAPbouiCOM.Matrix callaza_a_sboMatrix, System.Collections.ArrayList callaza_a_alRowsToSelect)
        {
            try
            {
                foreach (int callaza_l_iIndex in callaza_a_alRowsToSelect)
                {
                    callaza_a_sboMatrix.SelectRow(callaza_l_iIndex, true, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
