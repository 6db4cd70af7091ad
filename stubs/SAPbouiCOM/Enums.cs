// Stand-in for the ERP client's UI API: the enums. Members carry the client's values where layouts
// or events carry them as numbers (item, data and selection types, modes); the others only need
// their names.
namespace SAPbouiCOM
{
    public enum BoFormItemTypes
    {
        it_BUTTON = 4, it_STATIC = 8, it_EDIT = 16, it_FOLDER = 99,
        it_PANE_COMBO_BOX = 104, it_COMBO_BOX = 113, it_LINKED_BUTTON = 116, it_PICTURE = 117, it_EXTEDIT = 118,
        it_CHECK_BOX = 121, it_OPTION_BUTTON = 122, it_MATRIX = 127
    }

    public enum BoDataType
    {
        dt_LONG_NUMBER = 0, dt_SHORT_NUMBER = 1, dt_QUANTITY = 2, dt_PRICE = 3, dt_RATE = 4, dt_MEASURE = 5,
        dt_SUM = 6, dt_PERCENT = 7, dt_LONG_TEXT = 8, dt_SHORT_TEXT = 9, dt_DATE = 10
    }

    public enum BoFormMode
    {
        fm_FIND_MODE = 0, fm_OK_MODE = 1, fm_UPDATE_MODE = 2, fm_ADD_MODE = 3, fm_VIEW_MODE = 4, fm_PRINT_MODE = 5, fm_EDIT_MODE = 6
    }

    public enum BoEventTypes
    {
        et_ALL_EVENTS = -1, et_ITEM_PRESSED = 1, et_KEY_DOWN = 2, et_GOT_FOCUS = 3, et_LOST_FOCUS = 4, et_COMBO_SELECT = 5,
        et_CLICK = 6, et_DOUBLE_CLICK = 7, et_MATRIX_LINK_PRESSED = 8, et_MATRIX_COLLAPSE_PRESSED = 9, et_VALIDATE = 10,
        et_MATRIX_LOAD = 11, et_DATASOURCE_LOAD = 12, et_FORM_LOAD = 16, et_FORM_UNLOAD = 17, et_FORM_ACTIVATE = 18,
        et_FORM_DEACTIVATE = 19, et_FORM_CLOSE = 20, et_FORM_RESIZE = 21, et_FORM_KEY_DOWN = 22, et_FORM_MENU_HILIGHT = 23,
        et_CHOOSE_FROM_LIST = 27, et_RIGHT_CLICK = 28, et_MENU_CLICK = 32, et_FORM_DATA_ADD = 33, et_FORM_DATA_UPDATE = 34,
        et_FORM_DATA_DELETE = 35, et_FORM_DATA_LOAD = 36, et_PICKER_CLICKED = 37, et_GRID_SORT = 38,
        et_FORM_VISIBLE, et_UDO_FORM_BUILD, et_UDO_FORM_OPEN
    }

    public enum BoLanguages
    {
        ln_English = 3, ln_English_Sg = 6, ln_English_Gb = 8, ln_English_Cy = 21, ln_Czech_Cz = 26, ln_Slovak_Sk = 27
    }

    public enum BoCellClickType { ct_Regular = 1, ct_Double = 2 }
    public enum BoSearchKey { psk_Index, psk_ByValue, psk_ByDescription }
    public enum BoMatrixSelect { ms_None = 0, ms_Single = 1, ms_Auto = 2 }
    public enum BoOrderType { ot_SelectionOrder, ot_RowOrder }
    /// <summary>
    /// Only the short display time is declared here; the client's enum also has medium and long
    /// message times.
    /// </summary>
    public enum BoMessageTime { bmt_Short }
    public enum BoStatusBarMessageType { smt_None, smt_Warning, smt_Error, smt_Success }
    /// <summary>
    /// Only string entries are declared here; the client's menu types also include pop-up and
    /// separator entries.
    /// </summary>
    public enum BoMenuType { mt_STRING }
    public enum BoCreatableObjectType { cot_MenuCreationParams, cot_ChooseFromListCreationParams }
    public enum BoConditionOperation { co_NONE, co_EQUAL, co_NOT_NULL }
    public enum BoConditionRelationship { cr_NONE, cr_OR, cr_AND }
    public enum BoFieldsType { ft_AlphaNumeric, ft_Date, ft_Text }
    public enum BoModifiersEnum { mt_None }

    /// <summary>Object kinds a linked button opens; the framework only passes them through.</summary>
    public enum BoLinkedObject { }
}
