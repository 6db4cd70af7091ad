// Stand-in for the ERP client's UI API: forms, their data sources and choose-from-lists, built in
// memory from a layout (batch XML) by Application.LoadBatchActions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace SAPbouiCOM
{
    public class Forms : IEnumerable
    {
        readonly Application callaza_i_app;
        readonly List<Form> callaza_i_list = new List<Form>();

        internal Forms(Application callaza_a_app) { callaza_i_app = callaza_a_app; }

        public Form Item(object Index) { return CALLAZA_Collection.CALLAZA_m_Item(callaza_i_list, Index, f => f.UniqueID, "Form - Invalid Form: "); }

        /// <summary>The Count-th open form (from 1) of the type; a system form is opened when asked for.</summary>
        public Form GetFormByTypeAndCount(int Type, int Count)
        {
            string callaza_l_sType = Type.ToString();
            Form callaza_l_form = callaza_i_list.Find(f => f.TypeEx == callaza_l_sType && f.callaza_i_typeCount == Count);
            // Opening a system form on demand is this stub's own step; the client's method only
            // finds forms that are already open and throws when none matches.
            if (callaza_l_form == null && Count == 1 && Application.CALLAZA_m_IsSystemForm(callaza_l_sType))
                callaza_l_form = callaza_i_app.CALLAZA_m_OpenSystemForm(callaza_l_sType);
            if (callaza_l_form == null) throw new Exception("Form - Not found: " + Type + ", " + Count);
            return callaza_l_form;
        }

        public IEnumerator GetEnumerator() { return callaza_i_list.GetEnumerator(); }

        internal void CALLAZA_m_Add(Form callaza_a_form)
        {
            if (CALLAZA_m_Find(callaza_a_form.UniqueID) != null) throw new Exception("Form - already exists: " + callaza_a_form.UniqueID);
            callaza_a_form.callaza_i_typeCount = callaza_i_list.FindAll(f => f.TypeEx == callaza_a_form.TypeEx).Count + 1;
            callaza_i_list.Add(callaza_a_form);
        }

        internal bool CALLAZA_m_Remove(Form callaza_a_form) { return callaza_i_list.Remove(callaza_a_form); }

        internal bool CALLAZA_m_Contains(Form callaza_a_form) { return callaza_i_list.Contains(callaza_a_form); }

        internal Form CALLAZA_m_Find(string callaza_a_sUID) { return callaza_i_list.Find(f => f.UniqueID == callaza_a_sUID); }
    }

    public class Form
    {
        internal readonly Application callaza_i_app;
        internal int callaza_i_typeCount;
        internal Item callaza_i_focusedItem;
        internal readonly Dictionary<string, bool> callaza_i_menus = new Dictionary<string, bool>();

        internal Form(Application callaza_a_app, XmlElement callaza_a_xml)
        {
            callaza_i_app = callaza_a_app;
            UniqueID = callaza_a_xml.GetAttribute("uid");
            if (UniqueID == "") throw new Exception("Form - the layout's form has no uid");
            TypeEx = callaza_a_xml.GetAttribute("FormType");
            if (TypeEx == "") TypeEx = callaza_a_xml.GetAttribute("appformnumber");
            Visible = callaza_a_xml.GetAttribute("visible") == "1";
            Mode = BoFormMode.fm_OK_MODE;
            DataSources = new DataSources();
            foreach (XmlElement callaza_l_ds in callaza_a_xml.SelectNodes("datasources/userdatasources/action/datasource"))
                DataSources.UserDataSources.Add(callaza_l_ds.GetAttribute("uid"), (BoDataType)Layout.Int(callaza_l_ds, "type", 9), Layout.Int(callaza_l_ds, "size", 0));
            foreach (XmlElement callaza_l_ds in callaza_a_xml.SelectNodes("datasources/dbdatasources/action/datasource"))
                DataSources.DBDataSources.CALLAZA_m_Add(callaza_l_ds.GetAttribute("tablename"));
            Items = new Items();
            foreach (XmlElement callaza_l_item in callaza_a_xml.SelectNodes("items/action/item"))
                Items.callaza_i_list.Add(new Item(this, callaza_l_item));
            ChooseFromLists = new ChooseFromListCollection();
        }

        public string UniqueID { get; private set; }
        public string TypeEx { get; private set; }
        public BoFormMode Mode { get; set; }
        public bool Visible { get; set; }
        public Items Items { get; private set; }
        public DataSources DataSources { get; private set; }
        public ChooseFromListCollection ChooseFromLists { get; private set; }

        /// <summary>Drawing is not held back in memory, so freezing changes nothing.</summary>
        public void Freeze(bool newVal) { }

        /// <summary>
        /// This is empty here, while the client's Update redraws the form.
        /// </summary>
        public void Update() { }

        /// <summary>The user brings the form to the front: it becomes active (FORM_ACTIVATE).</summary>
        public void Select()
        {
            callaza_i_app.CALLAZA_m_Raise(this, BoEventTypes.et_FORM_ACTIVATE, "", "", 0, () => callaza_i_app.callaza_i_activeForm = this);
        }

        /// <summary>The user closes the form: FORM_CLOSE, then FORM_UNLOAD, when the form leaves Forms.</summary>
        public void Close()
        {
            if (!callaza_i_app.Forms.CALLAZA_m_Contains(this)) throw new Exception("Form - Invalid Form: " + UniqueID);
            if (!callaza_i_app.CALLAZA_m_Raise(this, BoEventTypes.et_FORM_CLOSE, "", "", 0, null)) return;
            callaza_i_app.CALLAZA_m_Raise(this, BoEventTypes.et_FORM_UNLOAD, "", "", 0, () =>
            {
                callaza_i_app.Forms.CALLAZA_m_Remove(this);
                if (callaza_i_app.callaza_i_activeForm == this) callaza_i_app.callaza_i_activeForm = null;
            });
        }

        public void EnableMenu(string MenuUID, bool EnableFlag)
        {
            // Only the flag is recorded for each menu id, so no menu entry changes state; the
            // client enables or disables the entry while this form is active.
            callaza_i_menus[MenuUID] = EnableFlag;
        }
    }

    /// <summary>Reading a layout's attributes.</summary>
    internal static class Layout
    {
        internal static int Int(XmlElement callaza_a_xml, string callaza_a_sName, int callaza_a_iDefault)
        {
            string callaza_l_sValue = callaza_a_xml.GetAttribute(callaza_a_sName);
            return callaza_l_sValue == "" ? callaza_a_iDefault : int.Parse(callaza_l_sValue);
        }

        internal static string Text(XmlElement callaza_a_xml, string callaza_a_sName, string callaza_a_sDefault)
        {
            return callaza_a_xml != null && callaza_a_xml.HasAttribute(callaza_a_sName) ? callaza_a_xml.GetAttribute(callaza_a_sName) : callaza_a_sDefault;
        }
    }

    #region Data sources
    public class DataSources
    {
        public UserDataSources UserDataSources { get; private set; } = new UserDataSources();
        public DBDataSources DBDataSources { get; private set; } = new DBDataSources();
    }

    public class UserDataSources
    {
        readonly List<UserDataSource> callaza_i_list = new List<UserDataSource>();

        public UserDataSource Add(string UID, BoDataType DataType, int Length = 0)
        {
            if (callaza_i_list.Exists(u => u.UID == UID)) throw new Exception("UserDataSource - already exists: " + UID);
            // The Length argument is not stored, so no maximum length applies to ValueEx; the
            // client uses it as the data source's length.
            UserDataSource callaza_l_uds = new UserDataSource { UID = UID, DataType = DataType, ValueEx = "" };
            callaza_i_list.Add(callaza_l_uds);
            return callaza_l_uds;
        }

        public UserDataSource Item(object Index) { return CALLAZA_Collection.CALLAZA_m_Item(callaza_i_list, Index, u => u.UID, "UserDataSource - not found: "); }
    }

    /// <summary>A named value of the form; ValueEx holds it in the client's raw format (dates yyyyMMdd).</summary>
    public class UserDataSource
    {
        public string UID { get; internal set; }
        public BoDataType DataType { get; internal set; }
        public string ValueEx { get; set; }
        /// <summary>
        /// Value repeats ValueEx and cannot be set here; in the client, Value gives the value
        /// formatted for the user and can be written.
        /// </summary>
        public string Value { get { return ValueEx; } }
    }

    public class DBDataSources
    {
        readonly List<DBDataSource> callaza_i_list = new List<DBDataSource>();

        internal DBDataSource CALLAZA_m_Add(string callaza_a_sTableName)
        {
            DBDataSource callaza_l_dbds = new DBDataSource { TableName = callaza_a_sTableName };
            callaza_i_list.Add(callaza_l_dbds);
            return callaza_l_dbds;
        }

        public DBDataSource Item(object Index) { return CALLAZA_Collection.CALLAZA_m_Item(callaza_i_list, Index, d => d.TableName, "DBDataSource - not found: "); }
    }

    /// <summary>A table of the company bound to the form. The stand-in knows no table layout, so
    /// each field is alphanumeric.</summary>
    public class DBDataSource
    {
        internal string TableName;
        public Fields Fields { get; private set; } = new Fields();
    }

    public class Fields
    {
        readonly Dictionary<string, Field> callaza_i_fields = new Dictionary<string, Field>();

        public Field Item(object Index)
        {
            Field callaza_l_field;
            // Any name, even one the table lacks, yields a new alphanumeric field that stays
            // cached; the client's Fields.Item throws for a field the table does not have.
            if (!callaza_i_fields.TryGetValue(Index.ToString(), out callaza_l_field))
                callaza_i_fields.Add(Index.ToString(), callaza_l_field = new Field { Type = BoFieldsType.ft_AlphaNumeric });
            return callaza_l_field;
        }
    }

    public class Field
    {
        public BoFieldsType Type { get; internal set; }
    }
    #endregion

    #region Choose-from-lists
    public class ChooseFromListCreationParams
    {
        public bool MultiSelection { get; set; }
        public string ObjectType { get; set; }
        public string UniqueID { get; set; }
    }

    public class ChooseFromListCollection : IEnumerable
    {
        readonly List<ChooseFromList> callaza_i_list = new List<ChooseFromList>();

        public int Count { get { return callaza_i_list.Count; } }

        public ChooseFromList Add(ChooseFromListCreationParams CreationParams)
        {
            if (callaza_i_list.Exists(c => c.UniqueID == CreationParams.UniqueID)) throw new Exception("ChooseFromList - already exists: " + CreationParams.UniqueID);
            // Only the unique id is kept and ObjectType and MultiSelection are dropped, while the
            // client's list uses them to pick the business object it shows and whether several
            // rows may be chosen.
            ChooseFromList callaza_l_cfl = new ChooseFromList { UniqueID = CreationParams.UniqueID };
            callaza_i_list.Add(callaza_l_cfl);
            return callaza_l_cfl;
        }

        public IEnumerator GetEnumerator() { return callaza_i_list.GetEnumerator(); }
    }

    public class ChooseFromList
    {
        Conditions callaza_i_conditions = new Conditions();

        public string UniqueID { get; internal set; }

        /// <summary>A copy of the conditions; SetConditions stores them.</summary>
        public Conditions GetConditions()
        {
            Conditions callaza_l_copy = new Conditions();
            callaza_l_copy.callaza_i_list.AddRange(callaza_i_conditions.callaza_i_list);
            return callaza_l_copy;
        }

        public void SetConditions(Conditions Conditions) { callaza_i_conditions = Conditions; }
    }

    public class Conditions
    {
        internal readonly List<Condition> callaza_i_list = new List<Condition>();

        public Condition Add()
        {
            Condition callaza_l_condition = new Condition();
            callaza_i_list.Add(callaza_l_condition);
            return callaza_l_condition;
        }

        public Condition Item(int Index) { return callaza_i_list[Index]; }
    }

    public class Condition
    {
        public string Alias { get; set; }
        public BoConditionOperation Operation { get; set; }
        public string CondVal { get; set; }
        public BoConditionRelationship Relationship { get; set; }
    }
    #endregion
}
