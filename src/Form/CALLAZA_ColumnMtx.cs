/*
 * Describes one matrix column: its UID, the user data source bound to it, the SBO column object, a
 * mandatory flag with its message, a changed flag and a mapping object created for it. Values are
 * read and written through the user data source. CALLAZA_p_Value converts between screen and
 * database formats using the business object, reached by walking from the owning column collection
 * up through the matrix, its collection and the form. Both value setters raise the changed flag,
 * which CALLAZA_ColumnsMtx reads to build its changed-column list and clears in
 * CALLAZA_m_ResetColumnsChangedProperty. The data source must be assigned before any value is
 * read.
 */
using System;
using SAPbouiCOM;

namespace CALLAZA.Base.Form
{
    /// <summary>
    /// Propiedades de una columna de la matriz.
    /// </summary>
    public class CALLAZA_ColumnMtx
    {
        #region "Atributes"

        /// <summary>
        /// Owning collection; the start of the parent chain used to reach the business conversion
        /// helpers and the add-on settings.
        /// </summary>
        private CALLAZA_ColumnsMtx callaza_i_clsColumnsMtx;

        private CALLAZA_MappingMtx callaza_i_clsMappingMtx;

        private String callaza_i_sColumnUID = "";

        /// <summary>
        /// Empty until CALLAZA_p_SboUserDataSource is set, then holds that data source UID;
        /// CALLAZA_ColumnsMtx.CALLAZA_m_Contains matches columns by this alias.
        /// </summary>
        private String callaza_i_sColumnAlias = "";

        private Boolean callaza_i_bMandatory;

        private String callaza_i_sMandatoryErrMsg = "";

        private UserDataSource callaza_i_sboUserDataSource;

        private Column callaza_i_sboColumn;

        /// <summary>
        /// Raised by both value setters and lowered only from outside, for example by
        /// CALLAZA_ColumnsMtx.CALLAZA_m_ResetColumnsChangedProperty.
        /// </summary>
        private Boolean callaza_i_bValueChanged;

        #endregion

        #region "Constructors"

        /// <summary>
        /// Constructor de la clase con el identificador de la columna y la colección a la que pertenece.
        /// </summary>
        public CALLAZA_ColumnMtx(String callaza_a_sColumnUID, CALLAZA_ColumnsMtx callaza_a_clsColumnsMtx)
        {
            callaza_i_sColumnUID = callaza_a_sColumnUID;
            callaza_i_clsColumnsMtx = callaza_a_clsColumnsMtx;
            // The mapping receives this column, so it is created after the UID and owning
            // collection are stored.
            callaza_i_clsMappingMtx = new CALLAZA_MappingMtx(this);
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Coleccion de columnas de la matriz.
        /// </summary>
        public CALLAZA_ColumnsMtx CALLAZA_p_ParentCollection
        {
            get { return callaza_i_clsColumnsMtx; }
        }

        /// <summary>
        /// Mapeo de las columnas de la matriz.
        /// </summary>
        public CALLAZA_MappingMtx CALLAZA_p_MappingMtx
        {
            get { return callaza_i_clsMappingMtx; }
        }

        public String CALLAZA_p_ColumnUID
        {
            get { return callaza_i_sColumnUID; }
        }

        public String CALLAZA_p_ColumnAlias
        {
            get { return callaza_i_sColumnAlias; }
        }

        /// <summary>
        /// Definir si el campo es obligatorio o no. A true indicará que el campo es obligatorio.
        /// </summary>
        public Boolean CALLAZA_p_Mandatory
        {
            get { return callaza_i_bMandatory; }
            set { callaza_i_bMandatory = value; }
        }

        public String CALLAZA_p_MandatoryErrMsg
        {
            set
            {
                // Trim throws on null, so pass an empty string to clear the message.
                if (value.Trim() != "")
                {
                    // A leading space is added, so Required is stored as " Required", and setting
                    // any non-blank message makes the column mandatory.
                    callaza_i_sMandatoryErrMsg = " " + value;
                    callaza_i_bMandatory = true;
                }
                else
                {
                    // A blank or whitespace-only message clears both the text and the mandatory
                    // flag, so set this before CALLAZA_p_Mandatory when both are needed.
                    callaza_i_sMandatoryErrMsg = "";
                    callaza_i_bMandatory = false;
                }
            }
            get { return callaza_i_sMandatoryErrMsg; }
        }
        public UserDataSource CALLAZA_p_SboUserDataSource
        {
            get { return callaza_i_sboUserDataSource; }
            set
            {
                callaza_i_sboUserDataSource = value;
                // Reading UID throws if null is assigned; the alias always follows the most
                // recently assigned data source.
                callaza_i_sColumnAlias = callaza_i_sboUserDataSource.UID;
            }
        }

        public Column CALLAZA_p_SboColumn
        {
            get { return callaza_i_sboColumn; }
            set { callaza_i_sboColumn = value; }
        }

        /// <summary>
        /// Definir si el valor ha cambiado
        /// </summary>
        public Boolean CALLAZA_p_ValueChanged
        {
            get { return callaza_i_bValueChanged; }
            set { callaza_i_bValueChanged = value; }
        }

        public String CALLAZA_p_Value
        {
            get
            {
                String callaza_l_sReturn = "";
                // Data types not listed below leave the result as an empty string.
                switch (callaza_i_sboUserDataSource.DataType)
                {
                    case BoDataType.dt_DATE:
                        // Converts the stored database date text into the screen date format.
                        callaza_l_sReturn = callaza_i_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_p_ParentCollection.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertDateSqlToSap(callaza_i_sboUserDataSource.ValueEx);
                        break;

                    case BoDataType.dt_LONG_NUMBER:
                    case BoDataType.dt_SHORT_NUMBER:
                    case BoDataType.dt_QUANTITY:
                    case BoDataType.dt_PRICE:
                    case BoDataType.dt_RATE:
                    case BoDataType.dt_MEASURE:
                    case BoDataType.dt_SUM:
                    case BoDataType.dt_PERCENT:
                        callaza_l_sReturn = callaza_i_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_p_ParentCollection.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertNumberSqlToSap(callaza_i_sboUserDataSource.ValueEx);
                        // A number that starts with the configured decimal separator gets a
                        // leading zero; with separator "," a converted ",5" becomes "0,5".
                        if (callaza_l_sReturn.StartsWith(callaza_i_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_p_ParentCollection.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_p_AddOn.CALLAZA_p_DecimalSeparator))
                        {
                            callaza_l_sReturn = "0" + callaza_l_sReturn;
                        }
                        break;

                    case BoDataType.dt_LONG_TEXT:
                    case BoDataType.dt_SHORT_TEXT:
                        callaza_l_sReturn = callaza_i_sboUserDataSource.ValueEx;
                        break;
                }
                return callaza_l_sReturn;
            }
            set
            {
                // With no data source assigned, the set is ignored and the changed flag keeps its
                // previous value.
                if (callaza_i_sboUserDataSource != null)
                {
                    String callaza_l_sValue = "";
                    // TRUE and FALSE in any casing become Y and N before the data type is looked
                    // at, so setting "true" on a text column stores Y.
                    if (value.ToUpper() == "TRUE")
                    {
                        callaza_l_sValue = "Y";
                    }
                    else if (value.ToUpper() == "FALSE")
                    {
                        callaza_l_sValue = "N";
                    }
                    else
                    {
                        switch (callaza_i_sboUserDataSource.DataType)
                        {
                            case BoDataType.dt_DATE:
                                // Converts a screen date into database format, passing the
                                // add-on's company object to the business helper.
                                callaza_l_sValue = callaza_i_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_p_ParentCollection.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertDateSapToSql(value, false, callaza_i_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_p_ParentCollection.CALLAZA_p_ParentForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany);
                                break;

                            case BoDataType.dt_LONG_NUMBER:
                            case BoDataType.dt_SHORT_NUMBER:
                            case BoDataType.dt_QUANTITY:
                            case BoDataType.dt_PRICE:
                            case BoDataType.dt_RATE:
                            case BoDataType.dt_MEASURE:
                            case BoDataType.dt_SUM:
                            case BoDataType.dt_PERCENT:
                                callaza_l_sValue = callaza_i_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_p_ParentCollection.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertNumberSapToSql(value);
                                break;

                            case BoDataType.dt_LONG_TEXT:
                            case BoDataType.dt_SHORT_TEXT:
                                callaza_l_sValue = value;
                                break;
                        }
                    }
                    // For a data type not listed above, the data source is set to an empty string;
                    // in every case the changed flag is raised, even when the new value equals the
                    // old one.
                    callaza_i_sboUserDataSource.ValueEx = callaza_l_sValue;
                    callaza_i_bValueChanged = true;
                }
            }
        }

        public String CALLAZA_p_ValueConverted
        {
            get
            {
                // Returns the raw database text, unlike CALLAZA_p_Value which converts it to
                // screen format.
                String callaza_l_sReturn = callaza_i_sboUserDataSource.ValueEx;
                switch (callaza_i_sboUserDataSource.DataType)
                {
                    case BoDataType.dt_LONG_NUMBER:
                    case BoDataType.dt_SHORT_NUMBER:
                    case BoDataType.dt_QUANTITY:
                    case BoDataType.dt_PRICE:
                    case BoDataType.dt_RATE:
                    case BoDataType.dt_MEASURE:
                    case BoDataType.dt_SUM:
                    case BoDataType.dt_PERCENT:
                        // Checks for a literal "." rather than the configured separator, so ".25"
                        // becomes "0.25".
                        if (callaza_l_sReturn.StartsWith("."))
                        {
                            callaza_l_sReturn = "0" + callaza_l_sReturn;
                        }
                        break;
                }
                return callaza_l_sReturn;
            }
            set
            {
                // Unlike CALLAZA_p_Value, text is stored without conversion apart from TRUE/FALSE
                // to Y/N, so it must already be in database format.
                if (callaza_i_sboUserDataSource != null)
                {
                    if (value.ToUpper() == "TRUE")
                    {
                        callaza_i_sboUserDataSource.ValueEx = "Y";
                    }
                    else if (value.ToUpper() == "FALSE")
                    {
                        callaza_i_sboUserDataSource.ValueEx = "N";
                    }
                    else
                    {
                        callaza_i_sboUserDataSource.ValueEx = value;
                    }
                    callaza_i_bValueChanged = true;
                }
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Obtener el valor de tipo fecha correctamente formateado.
        /// </summary>
        public String CALLAZA_m_ValueDateConverted(Boolean callaza_a_bOutputDateSeparator)
        {
            String callaza_l_sReturn = "";
            if (callaza_a_bOutputDateSeparator)
            {
                // True gives the stored date reformatted with separators by the business helper;
                // false returns the raw data source text.
                callaza_l_sReturn = callaza_i_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_p_ParentCollection.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertDateSqlToSqlSeparated(callaza_i_sboUserDataSource.ValueEx);
            }
            else
            {
                callaza_l_sReturn = callaza_i_sboUserDataSource.ValueEx;
            }
            return callaza_l_sReturn;
        }
        #endregion
    }
}
