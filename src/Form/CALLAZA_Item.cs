/*
 * Wraps one SAP Business One UI form item together with the UserDataSource bound to it, and keeps
 * the form layer's facts about it: the mandatory flag and message, the primary or foreign key
 * role, the foreign key order and a changed flag. Setting CALLAZA_p_SboItem caches the item's type
 * and Specific object. Each typed accessor returns that object cast to its control class only when
 * the cached type matches, and null otherwise. CALLAZA_p_Value converts between the data source's
 * stored form and the displayed form through the parent form's CALLAZA_p_Bussiness converters,
 * while CALLAZA_p_ValueConverted reads and writes the stored form directly. Both setters mark the
 * item changed; the owning CALLAZA_Items clears that flag.
 */
using System;
using SAPbouiCOM;

namespace CALLAZA.Base.Form
{
    public class CALLAZA_Item
    {
        /// <summary>
        /// Collection given at construction, through which the form and its converters are reached;
        /// it stays the same even when the item is also added to another collection.
        /// </summary>
        CALLAZA_Items callaza_i_clsItems = null;
        CALLAZA_Mapping callaza_i_clsMapping = null;

        /// <summary>
        /// Bound data source; the value getters and CALLAZA_m_ValueDateConverted read it without a
        /// null check, while both value setters skip the write when it is null.
        /// </summary>
        UserDataSource callaza_i_sboUserDataSource = null;
        Item callaza_i_sboItem = null;
        /// <summary>
        /// Stays it_EDIT until an item is assigned; since no Specific is cached yet,
        /// CALLAZA_p_SboEditText then returns null.
        /// </summary>
        BoFormItemTypes callaza_i_sboBoFormItemTypes = BoFormItemTypes.it_EDIT;
        object callaza_i_oSpecific = null;
            
        /// <summary>
        /// Section name passed to CALLAZA_Lang to look up this class's error texts.
        /// </summary>
        string callaza_i_sBaseFormName = "CALLAZA_Item";
        
        string callaza_i_sItemUID = "";
        string callaza_i_sMandatoryErrMsg = "";
        bool callaza_i_bMandatory = false;
        string callaza_i_sKeyIdentifier = "";
        bool callaza_i_bPrimaryKey = false;
        bool callaza_i_bForeignKey = false;
        string callaza_i_sForeignKeyIndex = "";

        /// <summary>
        /// Set by both value setters and cleared by
        /// CALLAZA_Items.CALLAZA_m_ResetItemsChangedProperty; CALLAZA_p_ItemsChanged collects the
        /// items where it is true.
        /// </summary>
        bool callaza_i_bValueChanged = false;

        public CALLAZA_Item(string callaza_a_sItemUID, CALLAZA_Items callaza_a_clsItems)
        {
            callaza_i_sItemUID = callaza_a_sItemUID;
            callaza_i_clsItems = callaza_a_clsItems;
            callaza_i_clsMapping = new CALLAZA_Mapping(this);
        }

        #region Prop In
        
        public CALLAZA_Items CALLAZA_p_ParentCollection
        {
            get { return callaza_i_clsItems; }
        }
        
        public CALLAZA_Mapping CALLAZA_p_Mapping
        {
            get { return callaza_i_clsMapping; }
        }
        
        public string CALLAZA_p_ItemUID
        {
            get { return callaza_i_sItemUID; }
        }
        
        /// <summary>
        /// Read live from the UI item, so it throws a NullReferenceException until
        /// CALLAZA_p_SboItem has been set.
        /// </summary>
        public string CALLAZA_p_LinkTo
        {
            get { return callaza_i_sboItem.LinkTo; }
        }
        
        public bool CALLAZA_p_Mandatory
        {
            get { return callaza_i_bMandatory; }
            set { callaza_i_bMandatory = value; }
        }
        
        /// <summary>
        /// Text that is not blank is stored with a leading space and makes the item mandatory, so
        /// "Required" is kept as " Required"; blank text clears both. Setting CALLAZA_p_Mandatory
        /// directly leaves the message as it is, and a null value throws in Trim.
        /// </summary>
        public string CALLAZA_p_MandatoryErrMsg
        {
            get { return callaza_i_sMandatoryErrMsg; }
            set
            {
                if (value.Trim() != "")
                {
                    callaza_i_sMandatoryErrMsg = " " + value;
                    callaza_i_bMandatory = true;
                }
                else
                {
                    callaza_i_sMandatoryErrMsg = "";
                    callaza_i_bMandatory = false;
                }
            }
        }
        
        public UserDataSource CALLAZA_p_SboUserDataSource
        {
            get { return callaza_i_sboUserDataSource; }
            set { callaza_i_sboUserDataSource = value; }
        }
        
        /// <summary>
        /// Type and Specific are read once here, so the typed accessors keep using them until
        /// another item is assigned.
        /// </summary>
        public Item CALLAZA_p_SboItem
        {
            get { return callaza_i_sboItem; }
            set
            {
                callaza_i_sboItem = value;
                callaza_i_sboBoFormItemTypes = callaza_i_sboItem.Type;
                callaza_i_oSpecific = callaza_i_sboItem.Specific;
            }
        }
        
        public BoFormItemTypes CALLAZA_p_SboBoFormItemTypes
        {
            get { return callaza_i_sboBoFormItemTypes; }
        }
        
        /// <summary>
        /// Returns null rather than throwing when the item is not a button; each accessor below
        /// follows the same pattern for its own item type.
        /// </summary>
        public Button CALLAZA_p_SboButton
        {
            get
            {
                Button callaza_l_clsButtonSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_BUTTON)
                {
                    callaza_l_clsButtonSpecific = (Button)callaza_i_oSpecific;
                }
                return callaza_l_clsButtonSpecific;
            }
        }
        
        public CheckBox CALLAZA_p_SboCheckBox
        {
            get
            {
                CheckBox callaza_l_clsCheckBoxSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_CHECK_BOX)
                {
                    callaza_l_clsCheckBoxSpecific = (CheckBox)callaza_i_oSpecific;
                }
                return callaza_l_clsCheckBoxSpecific;
            }
        }
        
        public ComboBox CALLAZA_p_SboComboBox
        {
            get
            {
                ComboBox callaza_l_clsComboBoxSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_COMBO_BOX)
                {
                    callaza_l_clsComboBoxSpecific = (ComboBox)callaza_i_oSpecific;
                }
                return callaza_l_clsComboBoxSpecific;
            }
        }
        
        public EditText CALLAZA_p_SboEditText
        {
            get
            {
                EditText callaza_l_clsEditTextSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_EDIT)
                {
                    callaza_l_clsEditTextSpecific = (EditText)callaza_i_oSpecific;
                }
                return callaza_l_clsEditTextSpecific;
            }
        }

        /// <summary>
        /// Extended edit items use the EditText class too, but the type checks keep them apart:
        /// CALLAZA_p_SboEditText returns null for an it_EXTEDIT item, and this accessor returns
        /// null for an it_EDIT item.
        /// </summary>
        public EditText CALLAZA_p_SboExtEditText
        {
            get
            {
                EditText callaza_l_clsEditTextSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_EXTEDIT)
                {
                    callaza_l_clsEditTextSpecific = (EditText)callaza_i_oSpecific;
                }
                return callaza_l_clsEditTextSpecific;
            }
        }
        
        public Folder CALLAZA_p_SboFolder
        {
            get
            {
                Folder callaza_l_clsFolderSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_FOLDER)
                {
                    callaza_l_clsFolderSpecific = (Folder)callaza_i_oSpecific;
                }
                return callaza_l_clsFolderSpecific;
            }
        }
        
        public LinkedButton CALLAZA_p_SboLinkedButton
        {
            get
            {
                LinkedButton callaza_l_clsLinkedButtonSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_LINKED_BUTTON)
                {
                    callaza_l_clsLinkedButtonSpecific = (LinkedButton)callaza_i_oSpecific;
                }
                return callaza_l_clsLinkedButtonSpecific;
            }
        }
        
        public OptionBtn CALLAZA_p_SboOptionButton
        {
            get
            {
                OptionBtn callaza_l_clsOptionBtnSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_OPTION_BUTTON)
                {
                    callaza_l_clsOptionBtnSpecific = (OptionBtn)callaza_i_oSpecific;
                }
                return callaza_l_clsOptionBtnSpecific;
            }
        }
        
        public PaneComboBox CALLAZA_p_SboPaneComboBox
        {
            get
            {
                PaneComboBox callaza_l_clsPaneComboBoxSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_PANE_COMBO_BOX)
                {
                    callaza_l_clsPaneComboBoxSpecific = (PaneComboBox)callaza_i_oSpecific;
                }
                return callaza_l_clsPaneComboBoxSpecific;
            }
        }
        
        public PictureBox CALLAZA_p_SboPictureBox
        {
            get
            {
                PictureBox callaza_l_clsPictureBoxSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_PICTURE)
                {
                    callaza_l_clsPictureBoxSpecific = (PictureBox)callaza_i_oSpecific;
                }
                return callaza_l_clsPictureBoxSpecific;
            }
        }
        
        public StaticText CALLAZA_p_SboStaticText
        {
            get
            {
                StaticText callaza_l_clsStaticTextSpecific = null;
                if (callaza_i_sboBoFormItemTypes == BoFormItemTypes.it_STATIC)
                {
                    callaza_l_clsStaticTextSpecific = (StaticText)callaza_i_oSpecific;
                }
                return callaza_l_clsStaticTextSpecific;
            }
        }
        
        public bool CALLAZA_p_PrimaryKey
        {
            get { return callaza_i_bPrimaryKey; }
        }
        
        public bool CALLAZA_p_ForeignKey
        {
            get { return callaza_i_bForeignKey; }
        }
        
        /// <summary>
        /// The match ignores case and surrounding spaces, but the value is stored as given, so "
        /// dt_fk" sets the foreign key flag and is kept as " dt_fk". Any other text clears the
        /// identifier and both flags, and the two flags are never true together.
        /// </summary>
        public string CALLAZA_p_KeyIdentifier
        {
            get { return callaza_i_sKeyIdentifier; }
            set
            {
                switch (value.ToUpper().Trim())
                {
                    case "DT_PK":
                        callaza_i_sKeyIdentifier = value;
                        callaza_i_bPrimaryKey = true;
                        callaza_i_bForeignKey = false;
                        break;
                    case "DT_FK":
                        callaza_i_sKeyIdentifier = value;
                        callaza_i_bForeignKey = true;
                        callaza_i_bPrimaryKey = false;
                        break;
                    default:
                        callaza_i_sKeyIdentifier = "";
                        callaza_i_bPrimaryKey = false;
                        callaza_i_bForeignKey = false;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Sort key used by CALLAZA_Items.CALLAZA_p_ForeignKeyItems; keys are compared as strings,
        /// so "10" sorts before "2", and two foreign key items with the same index make that
        /// property throw.
        /// </summary>
        public string CALLAZA_p_ForeignKeyIndex
        {
            get { return callaza_i_sForeignKeyIndex; }
            set
            {
                if (value != "")
                {
                    callaza_i_sForeignKeyIndex = value;
                }
                else
                {
                    callaza_i_sForeignKeyIndex = "";
                }
            }
        }
        
        public bool CALLAZA_p_ValueChanged
        {
            get { return callaza_i_bValueChanged; }
            set { callaza_i_bValueChanged = value; }
        }
        
        #endregion
        
        #region Prop InOut
        
        /// <summary>
        /// Reading needs both CALLAZA_p_SboItem and the data source to be set; the type check uses
        /// the live item type, not the cached one.
        /// </summary>
        public string CALLAZA_p_Value
        {
            get
            {
                string callaza_l_sItemValue = "";
                if (CALLAZA_p_SboItem.Type == BoFormItemTypes.it_CHECK_BOX)
                {
                    // An unset check box is reported as "N" rather than as an empty string.
                    if (callaza_i_sboUserDataSource.ValueEx == string.Empty)
                    {
                        callaza_l_sItemValue = "N";
                    }
                    else
                    {
                        callaza_l_sItemValue = callaza_i_sboUserDataSource.ValueEx;
                    }
                }
                else
                {
                    switch (callaza_i_sboUserDataSource.DataType)
                    {
                        case BoDataType.dt_DATE:
                            callaza_l_sItemValue = callaza_i_clsItems.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertDateSqlToSap(callaza_i_sboUserDataSource.ValueEx);
                            break;
                        case BoDataType.dt_LONG_NUMBER:
                        case BoDataType.dt_SHORT_NUMBER:
                        case BoDataType.dt_QUANTITY:
                        case BoDataType.dt_PRICE:
                        case BoDataType.dt_RATE:
                        case BoDataType.dt_MEASURE:
                        case BoDataType.dt_SUM:
                        case BoDataType.dt_PERCENT:
                            callaza_l_sItemValue = callaza_i_clsItems.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertNumberSqlToSap(callaza_i_sboUserDataSource.ValueEx);
                            // Restores a leading zero the converter may drop: with "," as the
                            // decimal separator, ",5" becomes "0,5".
                            if (callaza_l_sItemValue.StartsWith(callaza_i_clsItems.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_p_AddOn.CALLAZA_p_DecimalSeparator))
                            {
                                callaza_l_sItemValue = "0" + callaza_l_sItemValue;
                            }
                            break;
                        case BoDataType.dt_LONG_TEXT:
                        case BoDataType.dt_SHORT_TEXT:
                            callaza_l_sItemValue = callaza_i_sboUserDataSource.ValueEx;
                            break;
                        // Data types not listed here read as an empty string.
                        default:
                            callaza_l_sItemValue = "";
                            break;
                    }
                }
                return callaza_l_sItemValue;
            }

            // Does nothing, and leaves the changed flag unset, when no data source is bound.
            set
            {
                string callaza_l_sItemValue = "";
                string callaza_l_sErrMsg = string.Empty;
                try
                {
                    if (callaza_i_sboUserDataSource != null)
                    {
                        // "TRUE" and "FALSE" in any case become "Y" and "N" before the data type
                        // is checked, so even a text field set to "true" stores "Y".
                        if (value.ToUpper() == "TRUE")
                        {
                            callaza_l_sItemValue = "Y";
                        }
                        else if (value.ToUpper() == "FALSE")
                        {
                            callaza_l_sItemValue = "N";
                        }
                        else
                        {
                            switch (callaza_i_sboUserDataSource.DataType)
                            {
                                case BoDataType.dt_DATE:
                                    callaza_l_sItemValue = callaza_i_clsItems.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertDateSapToSql(value, false, callaza_i_clsItems.CALLAZA_p_ParentForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany);
                                    break;
                                case BoDataType.dt_LONG_NUMBER:
                                case BoDataType.dt_SHORT_NUMBER:
                                case BoDataType.dt_QUANTITY:
                                case BoDataType.dt_PRICE:
                                case BoDataType.dt_RATE:
                                case BoDataType.dt_MEASURE:
                                case BoDataType.dt_SUM:
                                case BoDataType.dt_PERCENT:
                                    callaza_l_sItemValue = callaza_i_clsItems.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertNumberSapToSql(value);
                                    break;
                                case BoDataType.dt_LONG_TEXT:
                                case BoDataType.dt_SHORT_TEXT:
                                    callaza_l_sItemValue = value;
                                    break;
                                // Unlisted data types are written as an empty string, which clears
                                // the stored value.
                                default:
                                    callaza_l_sItemValue = "";
                                    break;
                            }
                        }
                        // The flag is set only after the write; if a converter throws, neither the
                        // stored value nor the flag changes.
                        callaza_i_sboUserDataSource.ValueEx = callaza_l_sItemValue;
                        callaza_i_bValueChanged = true;
                    }
                }
                catch (Exception callaza_l_clsException)
                {
                    // Every failure, including a null value reaching ToUpper, is rethrown with the
                    // localized text, the item UID and the value that was given.
                    callaza_l_sErrMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_p_Value_01");
                    throw new Exception(callaza_l_sErrMsg + " :: {" + callaza_i_sItemUID + " = " + value + "} :: " + callaza_l_clsException.Message);
                }
            }
        }
        
        /// <summary>
        /// Returns the stored form unchanged except that a numeric value starting with "." gets a
        /// leading zero, so ".25" becomes "0.25"; this check uses a literal "." rather than the
        /// add-on's decimal separator, which CALLAZA_p_Value uses.
        /// </summary>
        public string CALLAZA_p_ValueConverted
        {
            get
            {
                string callaza_l_sItemValue = callaza_i_sboUserDataSource.ValueEx;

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
                        if (callaza_l_sItemValue.StartsWith("."))
                        {
                            callaza_l_sItemValue = "0" + callaza_l_sItemValue;
                        }
                        break;
                }
                return callaza_l_sItemValue;
            }
            // Write path used by CALLAZA_FormDataSupply to copy query columns. Apart from the
            // TRUE/FALSE mapping, nothing is converted, exceptions are not wrapped, and a null
            // value throws in ToUpper.
            set
            {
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
        
        /// <summary>
        /// Empty when nothing is selected; on an item that is not a combo box, the typed accessor
        /// returns null and reading this throws.
        /// </summary>
        public string CALLAZA_p_ComboDescription
        {
            get
            {
                string callaza_l_sItemValue = "";
                ValidValue callaza_l_clsValidValue = CALLAZA_p_SboComboBox.Selected;
                if (callaza_l_clsValidValue != null)
                {
                    callaza_l_sItemValue = callaza_l_clsValidValue.Description;
                }
                return callaza_l_sItemValue;
            }
        }
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// This method and the three below pass straight through to the UI item and need
        /// CALLAZA_p_SboItem to be set.
        /// </summary>
        public void CALLAZA_m_Update()
        {
            callaza_i_sboItem.Update();
        }
        
        public void CALLAZA_m_Refresh()
        {
            callaza_i_sboItem.Refresh();
        }
        
        public void CALLAZA_m_Click()
        {
            callaza_i_sboItem.Click(BoCellClickType.ct_Regular);
        }
        
        public void CALLAZA_m_DoubleClick()
        {
            callaza_i_sboItem.Click(BoCellClickType.ct_Double);
        }
        
        /// <summary>
        /// True passes the stored date through CALLAZA_m_ConvertDateSqlToSqlSeparated, and false
        /// returns it raw; the data type is not checked in either case.
        /// </summary>
        public string CALLAZA_m_ValueDateConverted(bool callaza_a_bOutputDateSeparator)
        {
            string callaza_l_sItemValue = "";

            if (callaza_a_bOutputDateSeparator)
            {
                callaza_l_sItemValue = callaza_i_clsItems.CALLAZA_p_ParentForm.CALLAZA_p_Bussiness.CALLAZA_m_ConvertDateSqlToSqlSeparated(callaza_i_sboUserDataSource.ValueEx);
            }
            else
            {
                callaza_l_sItemValue = callaza_i_sboUserDataSource.ValueEx;
            }

            return callaza_l_sItemValue;
        }
        
        #endregion
    }
}
