// Stand-in for the ERP client's UI API: a form's items and the controls behind Item.Specific.
// A control's value lives in the user data source it is bound to, else in the item (or the matrix
// cell) itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace SAPbouiCOM
{
    /// <summary>Where a control keeps its value: an item, or a cell of a matrix.</summary>
    internal interface IHolder
    {
        Item Item { get; }
        string ColUID { get; }
        int Row { get; }
        DataBind Bind { get; }
        ValidValues ValidValues { get; }
        string ValOn { get; }
        string ValOff { get; }
        string Value { get; set; }
    }

    internal static class CALLAZA_Collection
    {
        /// <summary>The element at an int index, else the one whose key is the index's text; an unknown key is the error.</summary>
        internal static T CALLAZA_m_Item<T>(List<T> callaza_a_list, object Index, Func<T, string> callaza_a_fnKey, string callaza_a_sError) where T : class
        {
            if (Index is int) return callaza_a_list[(int)Index];
            T callaza_l_found = callaza_a_list.Find(e => callaza_a_fnKey(e) == Index.ToString());
            if (callaza_l_found == null) throw new Exception(callaza_a_sError + Index);
            return callaza_l_found;
        }
    }

    /// <summary>
    /// Items come only from the layout here: there is no Add and no Count, though the client's
    /// collection offers both.
    /// </summary>
    public class Items : IEnumerable
    {
        internal readonly List<Item> callaza_i_list = new List<Item>();

        public Item Item(object Index) { return CALLAZA_Collection.CALLAZA_m_Item(callaza_i_list, Index, i => i.UniqueID, "Item - Invalid item: "); }

        public IEnumerator GetEnumerator() { return callaza_i_list.GetEnumerator(); }
    }

    public class Item : IHolder
    {
        // Items whose value the user edits: changing it moves a form in OK mode to UPDATE mode.
        static readonly BoFormItemTypes[] callaza_i_inputTypes = { BoFormItemTypes.it_EDIT, BoFormItemTypes.it_EXTEDIT,
            BoFormItemTypes.it_COMBO_BOX, BoFormItemTypes.it_CHECK_BOX, BoFormItemTypes.it_OPTION_BUTTON };

        internal readonly Form callaza_i_form;
        readonly DataBind callaza_i_bind;
        readonly ValidValues callaza_i_validValues;
        readonly string callaza_i_sValOn, callaza_i_sValOff;
        string callaza_i_sValue;
        bool callaza_i_bEnabled;
        internal List<Item> callaza_i_group;

        internal Item(Form callaza_a_form, XmlElement callaza_a_xml)
        {
            callaza_i_form = callaza_a_form;
            UniqueID = callaza_a_xml.GetAttribute("uid");
            Type = (BoFormItemTypes)Layout.Int(callaza_a_xml, "type", 0);
            Width = Layout.Int(callaza_a_xml, "width", 0);
            Visible = Layout.Text(callaza_a_xml, "visible", "1") != "0";
            callaza_i_bEnabled = Layout.Text(callaza_a_xml, "enabled", "1") != "0";
            FromPane = Layout.Int(callaza_a_xml, "from_pane", 0);
            ToPane = Layout.Int(callaza_a_xml, "to_pane", 0);
            LinkTo = callaza_a_xml.GetAttribute("linkto");
            AffectsFormMode = Layout.Text(callaza_a_xml, "AffectsFormMode", "1") != "0";
            XmlElement callaza_l_specific = callaza_a_xml["specific"];
            callaza_i_bind = DataBind.CALLAZA_m_From(callaza_l_specific);
            callaza_i_validValues = ValidValues.CALLAZA_m_From(callaza_l_specific);
            bool callaza_l_bCheck = Type == BoFormItemTypes.it_CHECK_BOX;
            callaza_i_sValOn = Layout.Text(callaza_l_specific, "val_on", callaza_l_bCheck ? "Y" : UniqueID);
            callaza_i_sValOff = Layout.Text(callaza_l_specific, "val_off", callaza_l_bCheck ? "N" : "");
            callaza_i_sValue = Type == BoFormItemTypes.it_STATIC ? Layout.Text(callaza_l_specific, "caption", "") : "";
            callaza_i_group = new List<Item> { this };
            Specific = Type == BoFormItemTypes.it_MATRIX ? new Matrix(this, callaza_l_specific) : Controls.CALLAZA_m_Make(Type, this, false);
        }

        public string UniqueID { get; private set; }
        public BoFormItemTypes Type { get; private set; }
        /// <summary>The control: EditText, ComboBox, Matrix, ... as the item's type says.</summary>
        public dynamic Specific { get; private set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public int FromPane { get; set; }
        public int ToPane { get; set; }
        public string LinkTo { get; set; }
        public bool AffectsFormMode { get; set; }

        /// <summary>The item that has the focus cannot be disabled.</summary>
        public bool Enabled
        {
            get { return callaza_i_bEnabled; }
            set
            {
                if (!value && callaza_i_form.callaza_i_focusedItem == this) throw new Exception("Item - Can't disable the focused item: " + UniqueID);
                callaza_i_bEnabled = value;
            }
        }

        /// <summary>
        /// The user clicks the item: CLICK (the item takes the focus), then for buttons, check
        /// boxes, option buttons and folders ITEM_PRESSED; or DOUBLE_CLICK.
        /// </summary>
        public void Click(BoCellClickType ClickType = BoCellClickType.ct_Regular)
        {
            Application callaza_l_app = callaza_i_form.callaza_i_app;
            if (ClickType == BoCellClickType.ct_Double)
            {
                callaza_l_app.CALLAZA_m_Raise(callaza_i_form, BoEventTypes.et_DOUBLE_CLICK, UniqueID, "", 0, null);
                return;
            }
            if (!callaza_l_app.CALLAZA_m_Raise(callaza_i_form, BoEventTypes.et_CLICK, UniqueID, "", 0, () =>
                {
                    callaza_l_app.callaza_i_activeForm = callaza_i_form;
                    if (Type == BoFormItemTypes.it_EDIT || Type == BoFormItemTypes.it_EXTEDIT || Type == BoFormItemTypes.it_COMBO_BOX) callaza_i_form.callaza_i_focusedItem = this;
                }))
                return;
            if (Type == BoFormItemTypes.it_BUTTON || Type == BoFormItemTypes.it_CHECK_BOX || Type == BoFormItemTypes.it_OPTION_BUTTON || Type == BoFormItemTypes.it_FOLDER)
                callaza_l_app.CALLAZA_m_Raise(callaza_i_form, BoEventTypes.et_ITEM_PRESSED, UniqueID, "", 0, CALLAZA_m_Press);
        }

        /// <summary>Layout and drawing are not kept in memory, so these change nothing.</summary>
        public void Update() { }

        public void Refresh() { }

        void CALLAZA_m_Press()
        {
            // Saving with item "1" is only the mode change back to OK: nothing is written and no
            // FORM_DATA_UPDATE event is raised, while the client saves a form bound to a business
            // object and raises that event.
            if (Type == BoFormItemTypes.it_CHECK_BOX) ((IHolder)this).Value = ((IHolder)this).Value == callaza_i_sValOn ? callaza_i_sValOff : callaza_i_sValOn;
            else if (Type != BoFormItemTypes.it_BUTTON) CALLAZA_m_Choose();
            // Item "1" saves an updated form, which goes back to OK mode.
            else if (UniqueID == "1" && callaza_i_form.Mode == BoFormMode.fm_UPDATE_MODE) callaza_i_form.Mode = BoFormMode.fm_OK_MODE;
        }

        /// <summary>Selects an option button or folder and unselects the others of its group.</summary>
        internal void CALLAZA_m_Choose()
        {
            ((IHolder)this).Value = callaza_i_sValOn;
            foreach (Item callaza_l_other in callaza_i_group)
                if (callaza_l_other != this && ((IHolder)callaza_l_other).Value == callaza_l_other.callaza_i_sValOn) ((IHolder)callaza_l_other).Value = "";
        }

        internal void CALLAZA_m_GroupWith(string callaza_a_sUID)
        {
            Item callaza_l_other = callaza_i_form.Items.Item(callaza_a_sUID);
            foreach (Item callaza_l_member in callaza_i_group)
                if (!callaza_l_other.callaza_i_group.Contains(callaza_l_member)) callaza_l_other.callaza_i_group.Add(callaza_l_member);
            foreach (Item callaza_l_member in callaza_l_other.callaza_i_group) callaza_l_member.callaza_i_group = callaza_l_other.callaza_i_group;
        }

        /// <summary>A value the user changes moves a form in OK mode to UPDATE mode.</summary>
        internal void CALLAZA_m_Changed(string callaza_a_sOld, string callaza_a_sNew, bool callaza_a_bInput)
        {
            if (callaza_a_bInput && AffectsFormMode && callaza_a_sOld != callaza_a_sNew && callaza_i_form.Mode == BoFormMode.fm_OK_MODE)
                callaza_i_form.Mode = BoFormMode.fm_UPDATE_MODE;
        }

        UserDataSource CALLAZA_p_UserDataSource
        {
            get { return callaza_i_bind.DataBound && string.IsNullOrEmpty(callaza_i_bind.TableName) ? callaza_i_form.DataSources.UserDataSources.Item(callaza_i_bind.Alias) : null; }
        }

        Item IHolder.Item { get { return this; } }
        string IHolder.ColUID { get { return ""; } }
        int IHolder.Row { get { return 0; } }
        DataBind IHolder.Bind { get { return callaza_i_bind; } }
        ValidValues IHolder.ValidValues { get { return callaza_i_validValues; } }
        string IHolder.ValOn { get { return callaza_i_sValOn; } }
        string IHolder.ValOff { get { return callaza_i_sValOff; } }
        string IHolder.Value
        {
            get { UserDataSource callaza_l_uds = CALLAZA_p_UserDataSource; return callaza_l_uds != null ? callaza_l_uds.ValueEx : callaza_i_sValue; }
            set
            {
                UserDataSource callaza_l_uds = CALLAZA_p_UserDataSource;
                CALLAZA_m_Changed(((IHolder)this).Value, value, Array.IndexOf(callaza_i_inputTypes, Type) >= 0);
                if (callaza_l_uds != null) callaza_l_uds.ValueEx = value; else callaza_i_sValue = value;
            }
        }
    }

    /// <summary>Which control class stands behind an item's or a cell's Specific.</summary>
    internal static class Controls
    {
        internal static object CALLAZA_m_Make(BoFormItemTypes callaza_a_type, IHolder callaza_a_holder, bool callaza_a_bCell)
        {
            switch (callaza_a_type)
            {
                case BoFormItemTypes.it_STATIC: return new StaticText(callaza_a_holder);
                case BoFormItemTypes.it_COMBO_BOX: return new ComboBox(callaza_a_holder);
                case BoFormItemTypes.it_CHECK_BOX: return new CheckBox(callaza_a_holder);
                case BoFormItemTypes.it_OPTION_BUTTON: return new OptionBtn(callaza_a_holder);
            }
            // A cell of any other column, a linked button's too, is an edit field.
            if (callaza_a_bCell) return new EditText(callaza_a_holder);
            switch (callaza_a_type)
            {
                case BoFormItemTypes.it_EDIT:
                case BoFormItemTypes.it_EXTEDIT: return new EditText(callaza_a_holder);
                case BoFormItemTypes.it_BUTTON: return new Button();
                case BoFormItemTypes.it_FOLDER: return new Folder(callaza_a_holder);
                case BoFormItemTypes.it_LINKED_BUTTON: return new LinkedButton();
                case BoFormItemTypes.it_PICTURE: return new PictureBox(callaza_a_holder);
                case BoFormItemTypes.it_PANE_COMBO_BOX: return new PaneComboBox();
            }
            return null;
        }
    }

    #region Controls
    public class EditText
    {
        readonly IHolder callaza_i_holder;
        internal EditText(IHolder callaza_a_holder) { callaza_i_holder = callaza_a_holder; }

        public string String { get { return callaza_i_holder.Value; } set { callaza_i_holder.Value = value; } }
        public DataBind DataBind { get { return callaza_i_holder.Bind; } }
        /// <summary>
        /// This is only stored: the field never opens the list or raises CHOOSE_FROM_LIST here,
        /// while the client opens the named list from the field.
        /// </summary>
        public string ChooseFromListUID { get; set; }
        public string ChooseFromListAlias { get; set; }
    }

    public class StaticText
    {
        readonly IHolder callaza_i_holder;
        internal StaticText(IHolder callaza_a_holder) { callaza_i_holder = callaza_a_holder; }

        public string Caption { get { return callaza_i_holder.Value; } set { callaza_i_holder.Value = value; } }
    }

    public class ComboBox
    {
        readonly IHolder callaza_i_holder;
        internal ComboBox(IHolder callaza_a_holder) { callaza_i_holder = callaza_a_holder; }

        public Item Item { get { return callaza_i_holder.Item; } }
        public ValidValues ValidValues { get { return callaza_i_holder.ValidValues; } }
        public DataBind DataBind { get { return callaza_i_holder.Bind; } }
        public string Value { get { return callaza_i_holder.Value; } }
        /// <summary>The valid value the combo holds, or null when it holds none.</summary>
        public ValidValue Selected { get { return ValidValues.CALLAZA_m_Find(callaza_i_holder.Value, BoSearchKey.psk_ByValue); } }

        /// <summary>The user selects a value: COMBO_SELECT before and after.</summary>
        public void Select(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index)
        {
            ValidValue callaza_l_value = ValidValues.CALLAZA_m_Find(Index, SearchKey);
            if (callaza_l_value == null) throw new Exception("ComboBox - value not found: " + Index);
            Item callaza_l_item = callaza_i_holder.Item;
            callaza_l_item.callaza_i_form.callaza_i_app.CALLAZA_m_Raise(callaza_l_item.callaza_i_form, BoEventTypes.et_COMBO_SELECT, callaza_l_item.UniqueID,
                callaza_i_holder.ColUID, callaza_i_holder.Row, () => callaza_i_holder.Value = callaza_l_value.Value);
        }

        public void SelectExclusive(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index) { Select(Index, SearchKey); }
    }

    public class CheckBox
    {
        readonly IHolder callaza_i_holder;
        internal CheckBox(IHolder callaza_a_holder) { callaza_i_holder = callaza_a_holder; }

        public bool Checked
        {
            get { return callaza_i_holder.Value == callaza_i_holder.ValOn; }
            set { callaza_i_holder.Value = value ? callaza_i_holder.ValOn : callaza_i_holder.ValOff; }
        }
        public DataBind DataBind { get { return callaza_i_holder.Bind; } }
    }

    public class OptionBtn
    {
        readonly IHolder callaza_i_holder;
        internal OptionBtn(IHolder callaza_a_holder) { callaza_i_holder = callaza_a_holder; }

        public bool Selected
        {
            get { return callaza_i_holder.Value == callaza_i_holder.ValOn; }
            set
            {
                if (value && callaza_i_holder.Row == 0) callaza_i_holder.Item.CALLAZA_m_Choose();
                else if (value) callaza_i_holder.Value = callaza_i_holder.ValOn;
                else if (Selected) callaza_i_holder.Value = callaza_i_holder.ValOff;
            }
        }
        public DataBind DataBind { get { return callaza_i_holder.Bind; } }
        public void GroupWith(string GroupWith) { callaza_i_holder.Item.CALLAZA_m_GroupWith(GroupWith); }
    }

    public class Folder
    {
        readonly IHolder callaza_i_holder;
        internal Folder(IHolder callaza_a_holder) { callaza_i_holder = callaza_a_holder; }

        public DataBind DataBind { get { return callaza_i_holder.Bind; } }
        public void GroupWith(string GroupWith) { callaza_i_holder.Item.CALLAZA_m_GroupWith(GroupWith); }
        /// <summary>
        /// Only the group's values change: no ITEM_PRESSED or other event is raised and no pane is
        /// switched, unlike the client's Select.
        /// </summary>
        public void Select() { callaza_i_holder.Item.CALLAZA_m_Choose(); }
    }

    public class Button
    {
        public string ChooseFromListUID { get; set; }
    }

    public class LinkedButton
    {
        public BoLinkedObject LinkedObject { get; set; }
        public string LinkedObjectType { get; set; }
    }

    public class PictureBox
    {
        readonly IHolder callaza_i_holder;
        internal PictureBox(IHolder callaza_a_holder) { callaza_i_holder = callaza_a_holder; }

        public string Picture { get { return callaza_i_holder.Value; } set { callaza_i_holder.Value = value; } }
    }

    /// <summary>
    /// This class is empty here; the client's pane combo box offers valid values and selection as a
    /// combo box does.
    /// </summary>
    public class PaneComboBox
    {
    }

    public class DataBind
    {
        internal bool DataBound;
        public string TableName { get; private set; } = "";
        public string Alias { get; private set; } = "";

        public void SetBound(bool Bound, string TableName = "", string Alias = "")
        {
            DataBound = Bound;
            this.TableName = TableName ?? "";
            this.Alias = Alias ?? "";
        }

        /// <summary>The layout's binding: specific/databind (or column/databind) with databound, table and alias.</summary>
        internal static DataBind CALLAZA_m_From(XmlElement callaza_a_xml)
        {
            DataBind callaza_l_bind = new DataBind();
            XmlElement callaza_l_xml = callaza_a_xml == null ? null : callaza_a_xml["databind"];
            if (callaza_l_xml != null) callaza_l_bind.SetBound(callaza_l_xml.GetAttribute("databound") == "1", callaza_l_xml.GetAttribute("table"), callaza_l_xml.GetAttribute("alias"));
            return callaza_l_bind;
        }
    }

    public class ValidValues
    {
        readonly List<ValidValue> callaza_i_list = new List<ValidValue>();

        public int Count { get { return callaza_i_list.Count; } }

        public ValidValue Add(string Value, string Description)
        {
            if (CALLAZA_m_Find(Value, BoSearchKey.psk_ByValue) != null) throw new Exception("ValidValues - value already exists: " + Value);
            ValidValue callaza_l_value = new ValidValue { Value = Value, Description = Description };
            callaza_i_list.Add(callaza_l_value);
            return callaza_l_value;
        }

        public void Remove(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index)
        {
            ValidValue callaza_l_value = CALLAZA_m_Find(Index, SearchKey);
            if (callaza_l_value == null) throw new Exception("ValidValues - value not found: " + Index);
            callaza_i_list.Remove(callaza_l_value);
        }

        public ValidValue Item(object Index)
        {
            ValidValue callaza_l_value = CALLAZA_m_Find(Index, Index is int ? BoSearchKey.psk_Index : BoSearchKey.psk_ByValue);
            if (callaza_l_value == null) throw new Exception("ValidValues - value not found: " + Index);
            return callaza_l_value;
        }

        internal ValidValue CALLAZA_m_Find(object callaza_a_key, BoSearchKey callaza_a_searchKey)
        {
            if (callaza_a_searchKey == BoSearchKey.psk_Index)
            {
                int callaza_l_iIndex = Convert.ToInt32(callaza_a_key);
                return callaza_l_iIndex >= 0 && callaza_l_iIndex < callaza_i_list.Count ? callaza_i_list[callaza_l_iIndex] : null;
            }
            string callaza_l_sKey = Convert.ToString(callaza_a_key);
            return callaza_i_list.Find(v => (callaza_a_searchKey == BoSearchKey.psk_ByValue ? v.Value : v.Description) == callaza_l_sKey);
        }

        /// <summary>The layout's values: ValidValues/action/ValidValue with value and description.</summary>
        internal static ValidValues CALLAZA_m_From(XmlElement callaza_a_xml)
        {
            ValidValues callaza_l_values = new ValidValues();
            if (callaza_a_xml != null)
                foreach (XmlElement callaza_l_xml in callaza_a_xml.SelectNodes("ValidValues/action/ValidValue"))
                    callaza_l_values.Add(callaza_l_xml.GetAttribute("value"), callaza_l_xml.GetAttribute("description"));
            return callaza_l_values;
        }
    }

    public class ValidValue
    {
        public string Value { get; internal set; }
        public string Description { get; internal set; }
    }
    #endregion
}
