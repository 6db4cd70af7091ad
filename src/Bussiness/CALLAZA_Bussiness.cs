/*
 * Wraps the SAP Business One add-on for business-level helpers. At construction it loads many SQL
 * text templates from an embedded XML resource into private fields by numeric index, and builds a
 * crypting helper and a matrix company mapping tied to the same add-on. The formatting helpers
 * read separators and date/time templates through CALLAZA_m_GetAdminInfo and turn a false result
 * into a localized exception. The typed parse methods all go through one private parser, which
 * parses under the culture the add-on sets on the thread and wraps any failure twice. The form
 * item helpers find a form by UID or by type and count, then read or write an item through the
 * Form-based overload.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Threading;

using SAPbobsCOM;
using SAPbouiCOM;
using callaza_enum_Parse = CALLAZA.Base.Form.CALLAZA_Form.callaza_enum_Parse;

namespace CALLAZA.Base.Bussiness
{
    public partial class CALLAZA_Bussiness
    {

        #region  -------------  Atributes  -------------

        /// <summary>
        /// Backing field for CALLAZA_p_GetDataTableAsXML; starts as false until a caller sets the
        /// property.
        /// </summary>
        private bool callaza_i_bGetDataTableAsXML;

        /// <summary>
        /// Key passed to CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness together with a message id,
        /// so every localized error raised here is looked up under this class's name.
        /// </summary>
        private string callaza_i_sBaseFormName = "CALLAZA_Bussiness";

        /// <summary>
        /// Owning add-on, set once in the constructor. It supplies the SBO application and company,
        /// the culture call used before parsing, and the name and code given to the crypting
        /// helper.
        /// </summary>
        private CALLAZA.Base.AddOn.CALLAZA_AddOn callaza_i_clsAddOn;

        /// <summary>
        /// Created in the constructor from the add-on's name and code, and exposed unchanged
        /// through CALLAZA_p_GlobalCrypting.
        /// </summary>
        private CALLAZA.Base.GlobalCrypting.CALLAZA_GlobalCrypting callaza_i_clsGlobalCrypting;

        /// <summary>
        /// Nested-type instance that holds a back reference to this object; see the constructor for
        /// when it is created relative to the query strings.
        /// </summary>
        private CALLAZA_Bussiness.CALLAZA_MatrixCompanyMapping callaza_i_clsMatrixCompanyMapping;

        #region Constants

        /// <summary>
        /// Single-element array holding the three-character token {|}, in the form string.Split
        /// expects for string separators.
        /// </summary>
        private string[] _sSelectDelim = { "{|}" };

        /// <summary>
        /// SQL text templates, one per field, all starting empty and filled by the constructor from
        /// the embedded resource; if the resource cannot be loaded, every one of them stays an
        /// empty string.
        /// </summary>
        private string callaza_i_sSelectVER_2007 = "";

        private string callaza_i_sSelectVER_2004 = "";

        private string callaza_i_sSelectExistAddonSP = "";

        private string callaza_i_sSelectNastavenia = "";

        private string callaza_i_sSelectNastaveniaDF = "";

        private string callaza_i_sSelectExistLic = "";

        private string callaza_i_sSelectUpdateLic = "";

        private string callaza_i_sSelectEmployee = "";

        private string callaza_i_sSelectRegModul = "";

        private string callaza_i_sSelectRegSubModul = "";

        private string callaza_i_sSelectSetModuls = "";

        private string callaza_i_sSelectActiveModuls = "";

        private string callaza_i_sSelectRegistryModuls = "";

        private string callaza_i_sSelectUserRef = "";

        private string callaza_i_sSelect88_1 = "";

        private string callaza_i_sSelect88_2 = "";

        private string callaza_i_sSelect88_3 = "";

        private string callaza_i_sSelect88_4 = "";

        private string callaza_i_sSelect2007_1 = "";

        private string callaza_i_sSelect2007_2 = "";

        private string callaza_i_sSelect2007_3 = "";

        private string callaza_i_sSelectNastaveniaMain = "";

        private string callaza_i_sSelectHistoriaLic = "";

        private string callaza_i_sSelectVCLS = "";

        private string callaza_i_sSelectUpdateVCLS = "";

        private string callaza_i_sSelectRDOC = "";

        private string callaza_i_sSelectUpdateRDOC = "";

        private string callaza_i_sSelectVVItem = "";

        private string callaza_i_sSelectVVColumn = "";

        private string callaza_i_sSelectDeleteRDOC = "";

        private string callaza_i_sSelectOCMN = "";

        private string callaza_i_sSelectUpdateOCMN = "";

        private string callaza_i_sSelectInsertOCMN = "";

        private string callaza_i_sSelectHistLic = "";

        private string callaza_i_sSelectMaxColumnFromTable = "";

        private string callaza_i_sSelectUserFields = "";

        private string callaza_i_sSelectUserField = "";

        private string callaza_i_sSelectUserFieldName = "";

        private string callaza_i_sSelectCurrencies = "";

        private string callaza_i_sSelectDocNameCount = "";

        private string callaza_i_sSelectExistBranches = "";

        private string callaza_i_sSortTableVV = "";

        private string callaza_i_sSortTableExistColsC = "";

        private string callaza_i_sSortTableExistName = "";

        private string callaza_i_sSortTableInsert = "";

        private string callaza_i_sSortTableUpdate = "";

        private string callaza_i_sSortTableSetDflt = "";

        private string callaza_i_sSortTableDelete = "";

        private string callaza_i_sSortTableBrowse = "";

        private string callaza_i_sSortTableGetDflt = "";

        /// <summary>
        /// Filled from resource entries 50 and 51 respectively, like the other templates.
        /// </summary>
        private string _sParamTableSelect = "";

        private string _sParamTableUpsert = "";

        #endregion

        #endregion  -------------  Atributes  -------------

        #region  -------------  Constructors  -------------

        public CALLAZA_Bussiness(CALLAZA.Base.AddOn.CALLAZA_AddOn callaza_a_clsAddOn)
        {
            // Must be stored first because the next two lines read the add-on's name and code and
            // hand this object to the mapping; a null argument makes that property access throw a
            // NullReferenceException.
            this.callaza_i_clsAddOn = callaza_a_clsAddOn;
            this.callaza_i_clsGlobalCrypting = new CALLAZA.Base.GlobalCrypting.CALLAZA_GlobalCrypting(this.callaza_i_clsAddOn.CALLAZA_p_AddOnName, this.callaza_i_clsAddOn.CALLAZA_p_AddOnCode);
            // The mapping is built before the query fields below are loaded, so anything it reads
            // from this object during its own construction still sees empty strings.
            this.callaza_i_clsMatrixCompanyMapping = new CALLAZA_MatrixCompanyMapping(this);

            #region Constants initialization

            // Loads the embedded resource by its manifest name; a null result skips all loading
            // and leaves every template at its empty default.
            DataSet xDataSet = this.CALLAZA_m_GetBaseResourceDataset("CALLAZA.Base.ValbeZaSqlSource.xml");

            if (xDataSet != null)
            {
                // Each query is fetched by its numeric entry index in the dataset; the index, not
                // the order of these lines, decides which SQL ends up in which field.
                this.callaza_i_sSelectVER_2007 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 1);
                this.callaza_i_sSelectVER_2004 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 2);
                this.callaza_i_sSelectExistAddonSP = this.CALLAZA_m_GetSelectFromXml(xDataSet, 3);
                this.callaza_i_sSelectNastavenia = this.CALLAZA_m_GetSelectFromXml(xDataSet, 4);
                this.callaza_i_sSelectNastaveniaDF = this.CALLAZA_m_GetSelectFromXml(xDataSet, 5);
                this.callaza_i_sSelectExistLic = this.CALLAZA_m_GetSelectFromXml(xDataSet, 6);
                this.callaza_i_sSelectUpdateLic = this.CALLAZA_m_GetSelectFromXml(xDataSet, 7);
                this.callaza_i_sSelectEmployee = this.CALLAZA_m_GetSelectFromXml(xDataSet, 8);
                this.callaza_i_sSelectRegModul = this.CALLAZA_m_GetSelectFromXml(xDataSet, 9);
                this.callaza_i_sSelectRegSubModul = this.CALLAZA_m_GetSelectFromXml(xDataSet, 10);
                this.callaza_i_sSelectSetModuls = this.CALLAZA_m_GetSelectFromXml(xDataSet, 11);
                this.callaza_i_sSelectActiveModuls = this.CALLAZA_m_GetSelectFromXml(xDataSet, 12);
                this.callaza_i_sSelectRegistryModuls = this.CALLAZA_m_GetSelectFromXml(xDataSet, 13);
                this.callaza_i_sSelectUserRef = this.CALLAZA_m_GetSelectFromXml(xDataSet, 14);
                this.callaza_i_sSelect88_1 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 15);
                this.callaza_i_sSelect88_2 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 16);
                this.callaza_i_sSelect88_3 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 17);
                // Takes entry 52 rather than continuing the sequence, so entries 15, 16, 17 and 52
                // feed the four 88 fields while 18 to 20 go to the 2007 fields; renumbering
                // entries in the XML means updating these indices.
                this.callaza_i_sSelect88_4 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 52);
                this.callaza_i_sSelect2007_1 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 18);
                this.callaza_i_sSelect2007_2 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 19);
                this.callaza_i_sSelect2007_3 = this.CALLAZA_m_GetSelectFromXml(xDataSet, 20);
                this.callaza_i_sSelectNastaveniaMain = this.CALLAZA_m_GetSelectFromXml(xDataSet, 21);
                this.callaza_i_sSelectHistoriaLic = this.CALLAZA_m_GetSelectFromXml(xDataSet, 22);
                this.callaza_i_sSelectVCLS = this.CALLAZA_m_GetSelectFromXml(xDataSet, 23);
                this.callaza_i_sSelectUpdateVCLS = this.CALLAZA_m_GetSelectFromXml(xDataSet, 24);
                this.callaza_i_sSelectRDOC = this.CALLAZA_m_GetSelectFromXml(xDataSet, 25);
                this.callaza_i_sSelectUpdateRDOC = this.CALLAZA_m_GetSelectFromXml(xDataSet, 26);
                this.callaza_i_sSelectVVItem = this.CALLAZA_m_GetSelectFromXml(xDataSet, 27);
                this.callaza_i_sSelectVVColumn = this.CALLAZA_m_GetSelectFromXml(xDataSet, 28);
                this.callaza_i_sSelectDeleteRDOC = this.CALLAZA_m_GetSelectFromXml(xDataSet, 29);
                this.callaza_i_sSelectOCMN = this.CALLAZA_m_GetSelectFromXml(xDataSet, 30);
                this.callaza_i_sSelectUpdateOCMN = this.CALLAZA_m_GetSelectFromXml(xDataSet, 31);
                this.callaza_i_sSelectInsertOCMN = this.CALLAZA_m_GetSelectFromXml(xDataSet, 32);
                this.callaza_i_sSelectHistLic = this.CALLAZA_m_GetSelectFromXml(xDataSet, 33);
                this.callaza_i_sSelectMaxColumnFromTable = this.CALLAZA_m_GetSelectFromXml(xDataSet, 34);
                this.callaza_i_sSelectUserFields = this.CALLAZA_m_GetSelectFromXml(xDataSet, 35);
                this.callaza_i_sSelectUserField = this.CALLAZA_m_GetSelectFromXml(xDataSet, 36);
                this.callaza_i_sSelectUserFieldName = this.CALLAZA_m_GetSelectFromXml(xDataSet, 37);
                this.callaza_i_sSelectCurrencies = this.CALLAZA_m_GetSelectFromXml(xDataSet, 38);
                this.callaza_i_sSelectDocNameCount = this.CALLAZA_m_GetSelectFromXml(xDataSet, 39);
                this.callaza_i_sSelectExistBranches = this.CALLAZA_m_GetSelectFromXml(xDataSet, 40);
                this.callaza_i_sSortTableVV = this.CALLAZA_m_GetSelectFromXml(xDataSet, 41);
                this.callaza_i_sSortTableExistColsC = this.CALLAZA_m_GetSelectFromXml(xDataSet, 42);
                this.callaza_i_sSortTableExistName = this.CALLAZA_m_GetSelectFromXml(xDataSet, 43);
                this.callaza_i_sSortTableInsert = this.CALLAZA_m_GetSelectFromXml(xDataSet, 44);
                this.callaza_i_sSortTableUpdate = this.CALLAZA_m_GetSelectFromXml(xDataSet, 45);
                this.callaza_i_sSortTableSetDflt = this.CALLAZA_m_GetSelectFromXml(xDataSet, 46);
                this.callaza_i_sSortTableDelete = this.CALLAZA_m_GetSelectFromXml(xDataSet, 47);
                this.callaza_i_sSortTableBrowse = this.CALLAZA_m_GetSelectFromXml(xDataSet, 48);
                this.callaza_i_sSortTableGetDflt = this.CALLAZA_m_GetSelectFromXml(xDataSet, 49);
                this._sParamTableSelect = this.CALLAZA_m_GetSelectFromXml(xDataSet, 50);
                this._sParamTableUpsert = this.CALLAZA_m_GetSelectFromXml(xDataSet, 51);

                // Disposed once all strings are copied out; if any lookup above throws, the
                // constructor exits before this call.
                xDataSet.Dispose();
            }

            #endregion
        }


        #endregion  -------------  Constructors  -------------


        #region  -------------  Public properties  -------------

        /// <summary>
        /// Exposes the add-on given to the constructor; the SBO application and company properties
        /// below are read through it on every access rather than cached.
        /// </summary>
        public virtual CALLAZA.Base.AddOn.CALLAZA_AddOn CALLAZA_p_AddOn
        {
            get { return callaza_i_clsAddOn; }
        }

        public virtual CALLAZA.Base.GlobalCrypting.CALLAZA_GlobalCrypting CALLAZA_p_GlobalCrypting
        {
            get { return callaza_i_clsGlobalCrypting; }
        }

        public CALLAZA_Bussiness.CALLAZA_MatrixCompanyMapping CALLAZA_p_MatrixCompanyMapping
        {
            get { return callaza_i_clsMatrixCompanyMapping; }
        }

        /// <summary>
        /// Plain read/write flag; the setter has no side effects.
        /// </summary>
        public bool CALLAZA_p_GetDataTableAsXML
        {
            get { return callaza_i_bGetDataTableAsXML; }
            set { callaza_i_bGetDataTableAsXML = value; }
        }

        /// <summary>
        /// Forwarded on each call, so it reflects whatever application object the add-on holds at
        /// that moment.
        /// </summary>
        public SAPbouiCOM.Application CALLAZA_p_SboApplication
        {
            get { return this.callaza_i_clsAddOn.CALLAZA_p_SboApplication; }
        }

        public SAPbobsCOM.Company CALLAZA_p_SboCompany
        {
            get { return this.callaza_i_clsAddOn.CALLAZA_p_SboCompany; }
        }

        #endregion  -------------  Public properties  -------------


        #region  -------------  Public methods  -------------


        /// <summary>
        /// Vráti oddelovac tisícov.
        /// </summary>
        public string CALLAZA_m_GetThousandSeparator()
        {
            string xThousandSeparator = "";

            // A false return from CALLAZA_m_GetAdminInfo is treated as fatal and becomes a
            // localized exception rather than an empty separator.
            if (!this.CALLAZA_m_GetAdminInfo("ThousandsSeparator", ref xThousandSeparator))
            {
                throw new Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_GetThousandSeparator_01"));
            }
            // The admin setting can come back as the control character \a (alert, U+0007); it is
            // replaced by an ordinary space before returning.
            if (xThousandSeparator == "\a")
            {
                xThousandSeparator = " ";
            }

            return xThousandSeparator;
        }

        /// <summary>
        /// Vráti oddelovač desatinných čísel
        /// </summary>
        public string CALLAZA_m_GetDecimalSeparator()
        {
            string xDecimalSeparator = "";

            // Unlike the thousand separator, this value is returned exactly as read, with no
            // substitution.
            if (!this.CALLAZA_m_GetAdminInfo("DecimalSeparator", ref xDecimalSeparator))
            {
                throw new Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_GetDecimalSeparator_01"));
            }
            return xDecimalSeparator;
        }

        /// <summary>
        /// Vráti formát dátumu
        /// </summary>
        /// <param name="callaza_a_sDateFormat">náhradný parameter</param>
        /// <param name="callaza_a_sDateSeparator">náhradný parameter</param>
        public void CALLAZA_m_GetDateFormat(ref string callaza_a_sDateFormat, ref string callaza_a_sDateSeparator)
		{
            // Both ref arguments are cleared first, so a caller's previous values are lost even
            // when the lookup then fails.
            callaza_a_sDateFormat = "";
            callaza_a_sDateSeparator = "";

            // The || short-circuits: if DateTemplate cannot be read, DateSeparator is not queried
            // and stays empty. Either failure throws the same localized message, and the first ref
            // may already hold a value by then.
            if (!this.CALLAZA_m_GetAdminInfo("DateTemplate", ref callaza_a_sDateFormat) ||
                !this.CALLAZA_m_GetAdminInfo("DateSeparator", ref callaza_a_sDateSeparator))
            {
                throw new Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_GetDateFormat_01"));
            }
        }

        /// <summary>
        /// Vráti formát času
        /// </summary>
        public string CALLAZA_m_GetTimeFormat()
        {
            string xTimeFormat = "";

            // Same pattern as the separators: a failed admin lookup throws instead of returning an
            // empty template.
            if (!this.CALLAZA_m_GetAdminInfo("TimeTemplate", ref xTimeFormat))
            {
                throw new Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_GetTimeFormat_01"));
            }

            return xTimeFormat;
        }


        #region Pars Value

        /// <summary>
        /// dátum
        /// </summary>
        public System.DateTime CALLAZA_m_ParseDateTime(string callaza_a_sValue)
        {
            try
            {
                // Unboxing the object from CALLAZA_m_ParseValue to DateTime throws when the parser
                // returns null, which it does for an empty string. An empty input therefore ends
                // up as a wrapped exception, not a default date.
                return (System.DateTime)this.CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.DateTime);
            }
            catch (Exception ex)
            {
                // Keeps the localized message built by CALLAZA_m_ParseValue and prefixes the
                // failing wrapper, giving text of the form CALLAZA_Bussiness :: ParseDateTime ::
                // followed by that message.
                throw new Exception("CALLAZA_Bussiness :: ParseDateTime :: " + ex.Message);
            }
        }

        /// <summary>
        /// desatinné číslo
        /// </summary>
        public decimal CALLAZA_m_ParseDecimal(string callaza_a_sValue)
        {
            try
            {
                // Same unbox-and-wrap pattern as the date wrapper; an empty input throws here too.
                return (decimal)this.CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Decimal);
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_Bussiness :: ParseDecimal :: " + ex.Message);
            }
        }

        /// <summary>
        /// desatinné dvojité číslo
        /// </summary>
        public double CALLAZA_m_ParseDouble(string callaza_a_sValue)
        {
            try
            {
                // The boxed value from double.Parse is a double, so this unbox matches exactly;
                // null from empty input still throws.
                return (double)this.CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Double);
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_Bussiness :: ParseDouble :: " + ex.Message);
            }
        }

        /// <summary>
        /// desatinné jednoduché číslo
        /// </summary>
        public float CALLAZA_m_ParseFloat(string callaza_a_sValue)
        {
            try
            {
                // float.Parse boxes a float, matching this cast; empty input again yields null and
                // throws.
                return (float)this.CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Float);
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_Bussiness :: ParseFloat :: " + ex.Message);
            }
        }
        /// <summary>
        /// celé číslo
        /// </summary>
        public int CALLAZA_m_ParseInt(string callaza_a_sValue)
        {
            try
            {
                // int.Parse uses integer number style, so text with a decimal point such as 3.0
                // fails and is reported through both wrappers.
                return (int)this.CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Int);
            }
            catch (Exception ex)
            {
                throw new Exception("CALLAZA_Bussiness :: ParseInt :: " + ex.Message);
            }
        }

        /// <summary>
        /// parsovanie hodnôt
        /// </summary>
        private object CALLAZA_m_ParseValue(string callaza_a_sValue, callaza_enum_Parse callaza_a_enumParse)
		{
            // Central parser behind the five typed wrappers. It returns a boxed value of the
            // requested type, or null when the input is the exact empty string or the enum value
            // matches no case.
            IFormatProvider xVSformat = null;
            // Set only once a case is entered, so it is still empty in the error text when the
            // failure happens before the switch, for instance on a null input.
            string xsParseType = string.Empty;
            string xsValue = string.Empty;
            object xReturnValue = null;


            try
            {
                // Whatever culture the add-on's method leaves on the current thread becomes the
                // format provider for all parsing below; nothing here restores an earlier culture.
                this.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                xVSformat = System.Threading.Thread.CurrentThread.CurrentCulture;

                // A null string passes this test and fails on the next line, landing in the catch;
                // only the exact empty string skips parsing and yields null.
                if (callaza_a_sValue != string.Empty)
                {
                    // string.ToString with a provider returns the same text, so xsValue is simply
                    // the input.
                    xsValue = callaza_a_sValue.ToString(xVSformat);

                    switch (callaza_a_enumParse)
                    {
                        case callaza_enum_Parse.DateTime:
                            {
                                xsParseType = callaza_enum_Parse.DateTime.ToString();

                                // Input without a dot or slash is read positionally: characters 0
                                // to 3 are the year, 4 to 5 the month and 6 to 7 the day, and
                                // anything past the eighth character is ignored. Text shorter than
                                // eight characters makes Substring throw, and an out-of-range
                                // month or day makes the DateTime constructor throw; both end in
                                // the catch below.
                                if (xsValue.IndexOf(".") == -1 && xsValue.IndexOf("/") == -1)
                                {
                                    int xYear = int.Parse(xsValue.Substring(0, 4));
                                    int xMonth = int.Parse(xsValue.Substring(4, 2));
                                    int xDay = int.Parse(xsValue.Substring(6, 2));
                                    System.DateTime xDate = new System.DateTime(xYear, xMonth, xDay);
                                    // The built date is formatted with the thread's current
                                    // culture and parsed back with that same culture at the next
                                    // step, so both sides agree.
                                    xsValue = xDate.ToString();
                                }

                                // Values containing a dot or slash go straight to DateTime.Parse
                                // under the current culture, so their day and month order depends
                                // on that culture.
                                xReturnValue = System.DateTime.Parse(xsValue, xVSformat);
                                break;
                            }
                        case callaza_enum_Parse.Decimal:
                            {
                                xsParseType = callaza_enum_Parse.Decimal.ToString();
                                // decimal.Parse uses the provider's decimal and group separators,
                                // not the SBO admin separators returned by the methods above.
                                xReturnValue = decimal.Parse(xsValue, xVSformat);
                                break;
                            }
                        case callaza_enum_Parse.Double:
                            {
                                xsParseType = callaza_enum_Parse.Double.ToString();
                                xReturnValue = double.Parse(xsValue, xVSformat);
                                break;
                            }
                        case callaza_enum_Parse.Float:
                            {
                                xsParseType = callaza_enum_Parse.Float.ToString();
                                xReturnValue = float.Parse(xsValue, xVSformat);
                                break;
                            }
                        case callaza_enum_Parse.Int:
                            {
                                xsParseType = callaza_enum_Parse.Int.ToString();
                                xReturnValue = int.Parse(xsValue, xVSformat);
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fills %par1% with the raw input and %par2% with the type name recorded so far,
                // then appends the inner exception's message text.
                throw new Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_ParseValue_01")
                    .Replace("%par1%", callaza_a_sValue).Replace("%par2%", xsParseType) + ex.Message);
            }
            finally
            {
                xVSformat = null;
            }
            // Null here for empty input, which the typed wrappers cannot unbox.
            return xReturnValue;
		}

        #endregion

        #region Form Dataitems methods

        /// <summary>
        /// Finds the form by type and per-type counter through GetFormByTypeAndCount and defers to
        /// the Form overload; lookup errors are rethrown.
        /// </summary>
        public object CALLAZA_m_GetItemValue(int callaza_a_iFormType, int callaza_a_iIndex, string callaza_a_sItemUID)
        {
            object xValue = null;
            try
            {
                SAPbouiCOM.Form xboForm = this.CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(callaza_a_iFormType, callaza_a_iIndex);
                xValue = this.CALLAZA_m_GetItemValue(xboForm, callaza_a_sItemUID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return xValue;
        }

        /// <summary>
        /// Same as the overload above, but addresses the form by its unique ID through Forms.Item.
        /// </summary>
        public object CALLAZA_m_GetItemValue(string callaza_a_sFormUID, string callaza_a_sItemUID)
        {
            object xValue = null;
            try
            {
                SAPbouiCOM.Form xboForm = this.CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sFormUID);
                xValue = this.CALLAZA_m_GetItemValue(xboForm, callaza_a_sItemUID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return xValue;
        }

        /// <summary>
        /// The value's runtime type depends on the item: the displayed String of an edit or
        /// extended edit, a bool for a check box or option button, the selected value for a combo
        /// box, and the caption for static text. Any other item type yields null.
        /// </summary>
        public object CALLAZA_m_GetItemValue(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemUID)
        {
            object xValue = null;

            try
            {         
                // A UID that is not on the form throws from this call and is rethrown; each case
                // below looks the item up again.
                switch (callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Type)
                {
                    case BoFormItemTypes.it_EDIT:
                        // String is the formatted display text, so numbers and dates come back in
                        // UI format and may need the parse helpers above to become typed values.
                        xValue = ((EditText)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific).String;
                        break;
                    case BoFormItemTypes.it_EXTEDIT:
                        xValue = ((EditText)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific).String;
                        break;
                    case BoFormItemTypes.it_CHECK_BOX:
                        xValue = ((CheckBox)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific).Checked;
                        break;
                    case BoFormItemTypes.it_COMBO_BOX:
                        SAPbouiCOM.ComboBox xccCombobox = ((SAPbouiCOM.ComboBox)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific);
                        try
                        {
                            // Reading Selected fails when no entry is chosen; that case returns an
                            // empty string at once instead of null.
                            xValue = xccCombobox.Selected.Value;
                        }
                        catch
                        {
                            return "";
                        }
                        break;
                    case BoFormItemTypes.it_OPTION_BUTTON:
                        xValue = ((SAPbouiCOM.OptionBtn)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific).Selected;
                        break;
                    case BoFormItemTypes.it_STATIC:
                        xValue = ((SAPbouiCOM.StaticText)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific).Caption;
                        break;
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return xValue;
        }

        /// <summary>
        /// Resolves the form by type and counter, forwards to the Form-based setter and returns its
        /// result.
        /// </summary>
        public bool CALLAZA_m_SetItemValue(int callaza_a_iFormType, int callaza_a_iIndex, string callaza_a_sItemUID, object callaza_a_oValue)
        {
            bool xbResult = true;
            try
            {
                SAPbouiCOM.Form xboForm = this.CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(callaza_a_iFormType, callaza_a_iIndex);
                xbResult = this.CALLAZA_m_SetItemValue(xboForm, callaza_a_sItemUID, callaza_a_oValue);
            }
            catch (Exception ex)
            {
                xbResult = false;
                throw ex;
            }
            return xbResult;
        }

        /// <summary>
        /// UID-based variant of the setter; lookup or setter failures surface as exceptions rather
        /// than as a false return, since the catch rethrows.
        /// </summary>
        public bool CALLAZA_m_SetItemValue(string callaza_a_sFormUID, string callaza_a_sItemUID, object callaza_a_oValue)
        {
            bool xbResult = true;
            try
            {
                SAPbouiCOM.Form xboForm = this.CALLAZA_p_AddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sFormUID);
                xbResult = this.CALLAZA_m_SetItemValue(xboForm, callaza_a_sItemUID, callaza_a_oValue);
            }
            catch (Exception ex)
            {
                xbResult = false;
                throw ex;
            }
            return xbResult;
        }

        #endregion

        #endregion  -------------  Public methods  -------------
    }
}
