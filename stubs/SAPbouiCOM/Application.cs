// Stand-in for the ERP client's UI API: the application, its menus and status bar. Plain objects in
// memory; nothing waits for a person. Calls that stand for a user's action raise the client's events
// before and after the action, and a before-handler that sets BubbleEvent to false stops the action.
using System;
using System.Collections.Generic;
using System.Xml;

namespace SAPbouiCOM
{
    public class Application
    {
        // System forms the client opens itself, by form type, with the items the framework touches:
        // the main menu, company details (69 = company ID), general settings, chart of accounts (13 = account).
        static readonly Dictionary<string, string> callaza_i_systemForms = new Dictionary<string, string>
        {
            { "169", "" },
            { "136", "<item uid=\"1\" type=\"4\"/><item uid=\"69\" type=\"16\"/>" },
            { "138", "<item uid=\"1\" type=\"4\"/>" },
            { "804", "<item uid=\"1\" type=\"4\"/><item uid=\"13\" type=\"16\"/>" },
        };
        // Menus that open a system form.
        static readonly Dictionary<string, string> callaza_i_menuForms = new Dictionary<string, string> { { "1537", "804" } };

        int callaza_i_formCounter;
        internal Form callaza_i_activeForm;
        internal readonly Dictionary<string, MenuItem> callaza_i_menus = new Dictionary<string, MenuItem>();

        public Application()
        {
            Forms = new Forms(this);
            Menus = new Menus(this);
            StatusBar = new StatusBar();
            // Language starts as English in this stub and stays so unless set, unlike the client,
            // which reports the language the client is running in.
            Language = BoLanguages.ln_English;
            // The client's own menus that the framework names: Modules (43520) with the chart of
            // accounts (1537), and the data menu (1280) with the record and row commands.
            Menus.CALLAZA_m_Add("43520").SubMenus.CALLAZA_m_Add("1536").SubMenus.CALLAZA_m_Add("1537");
            Menus callaza_l_data = Menus.CALLAZA_m_Add("1280").SubMenus;
            for (int i = 1281; i <= 1299; i++) callaza_l_data.CALLAZA_m_Add(i.ToString());
            foreach (string callaza_l_sUID in new[] { "1304", "4869", "4870" }) callaza_l_data.CALLAZA_m_Add(callaza_l_sUID);
        }

        public Forms Forms { get; private set; }
        public Menus Menus { get; private set; }
        public StatusBar StatusBar { get; private set; }
        public BoLanguages Language { get; set; }
        /// <summary>The text of the last message box.</summary>
        public string MessageBoxText { get; private set; }

        public event _IApplicationEvents_ItemEventEventHandler ItemEvent;
        public event _IApplicationEvents_MenuEventEventHandler MenuEvent;
        public event _IApplicationEvents_FormDataEventEventHandler FormDataEvent;
        public event _IApplicationEvents_RightClickEventEventHandler RightClickEvent;

        /// <summary>
        /// Builds the forms of a layout (batch XML: Application/forms/action/form) with their data
        /// sources, items and matrix columns.
        /// </summary>
        public void LoadBatchActions(ref string XmlStr)
        {
            XmlDocument callaza_l_doc = new XmlDocument();
            callaza_l_doc.LoadXml(XmlStr);
            foreach (XmlElement callaza_l_form in callaza_l_doc.SelectNodes("/Application/forms/action/form"))
            {
                Form callaza_l_sboForm = new Form(this, callaza_l_form);
                Forms.CALLAZA_m_Add(callaza_l_sboForm);
                callaza_i_activeForm = callaza_l_sboForm;
            }
        }

        public object CreateObject(BoCreatableObjectType ObjectType)
        {
            // Any object type other than menu creation parameters gives choose-from-list creation
            // parameters in this stub, unlike the client, which creates an object of the type
            // asked for.
            if (ObjectType == BoCreatableObjectType.cot_MenuCreationParams) return new MenuCreationParams();
            return new ChooseFromListCreationParams();
        }

        /// <summary>Records the text and answers with the default button.</summary>
        public int MessageBox(string Text, int DefaultBtn = 1, string Btn1Caption = "Ok", string Btn2Caption = "", string Btn3Caption = "")
        {
            // Nothing is shown and nobody is asked here, unlike the client, which displays a modal
            // box and returns the number of the button a user clicks.
            MessageBoxText = Text;
            return DefaultBtn;
        }

        /// <summary>A TAB moves the focus off the active form's focused item.</summary>
        public void SendKeys(string Keys)
        {
            // Keys other than a TAB, and a TAB when no form is active, do nothing in this stub,
            // unlike the client, which sends the keystrokes to its window.
            if (Keys == "{TAB}" && callaza_i_activeForm != null) callaza_i_activeForm.callaza_i_focusedItem = null;
        }

        public void ActivateMenuItem(string MenuUID)
        {
            bool callaza_l_bEnabled;
            MenuItem callaza_l_menu = Menus.Item(MenuUID);
            if (!callaza_l_menu.Enabled || (callaza_i_activeForm != null && callaza_i_activeForm.callaza_i_menus.TryGetValue(MenuUID, out callaza_l_bEnabled) && !callaza_l_bEnabled))
                throw new Exception("Menu - disabled: " + MenuUID);
            if (!CALLAZA_m_Menu(MenuUID, true)) return;
            string callaza_l_sType;
            if (callaza_i_menuForms.TryGetValue(MenuUID, out callaza_l_sType)) CALLAZA_m_OpenSystemForm(callaza_l_sType);
            CALLAZA_m_Menu(MenuUID, false);
        }

        #region Events that no call raises
        /// <summary>Raises an item event before and after; false when a before-handler stopped it.</summary>
        public bool RaiseItemEvent(Form Form, BoEventTypes EventType, string ItemUID = "", string ColUID = "", int Row = 0)
        {
            return CALLAZA_m_Raise(Form, EventType, ItemUID, ColUID, Row, null);
        }

        /// <summary>Raises a form-data event (add, update, delete, load) before and after.</summary>
        public bool RaiseFormDataEvent(Form Form, BoEventTypes EventType, string Type, string ObjectKey)
        {
            if (!CALLAZA_m_FormData(Form, EventType, Type, ObjectKey, true)) return false;
            CALLAZA_m_FormData(Form, EventType, Type, ObjectKey, false);
            return true;
        }

        /// <summary>Raises a right click before and after.</summary>
        public bool RaiseRightClickEvent(Form Form, string ItemUID, string ColUID = "", int Row = 0)
        {
            if (!CALLAZA_m_RightClick(Form, ItemUID, ColUID, Row, true)) return false;
            CALLAZA_m_RightClick(Form, ItemUID, ColUID, Row, false);
            return true;
        }
        #endregion

        #region Raising
        /// <summary>Item event before, the action, item event after; false when stopped.</summary>
        internal bool CALLAZA_m_Raise(Form callaza_a_form, BoEventTypes callaza_a_type, string callaza_a_item, string callaza_a_col, int callaza_a_row, Action callaza_a_action)
        {
            if (!CALLAZA_m_Item(callaza_a_form, callaza_a_type, callaza_a_item, callaza_a_col, callaza_a_row, true)) return false;
            if (callaza_a_action != null) callaza_a_action();
            CALLAZA_m_Item(callaza_a_form, callaza_a_type, callaza_a_item, callaza_a_col, callaza_a_row, false);
            return true;
        }

        static bool CALLAZA_m_Bubble(Delegate callaza_a_handlers, Func<Delegate, bool> callaza_a_call)
        {
            bool callaza_l_bBubble = true;
            if (callaza_a_handlers != null)
                foreach (Delegate callaza_l_handler in callaza_a_handlers.GetInvocationList())
                    callaza_l_bBubble &= callaza_a_call(callaza_l_handler);
            return callaza_l_bBubble;
        }

        bool CALLAZA_m_Item(Form callaza_a_form, BoEventTypes callaza_a_type, string callaza_a_item, string callaza_a_col, int callaza_a_row, bool callaza_a_bBefore)
        {
            return CALLAZA_m_Bubble(ItemEvent, callaza_l_handler =>
            {
                bool callaza_l_bBubble;
                var callaza_l_event = new SAPbouiCOM.ItemEvent { EventType = callaza_a_type, FormUID = callaza_a_form.UniqueID, FormTypeEx = callaza_a_form.TypeEx,
                    FormTypeCount = callaza_a_form.callaza_i_typeCount, FormMode = (int)callaza_a_form.Mode, ItemUID = callaza_a_item, ColUID = callaza_a_col,
                    Row = callaza_a_row, BeforeAction = callaza_a_bBefore, ActionSuccess = !callaza_a_bBefore };
                ((_IApplicationEvents_ItemEventEventHandler)callaza_l_handler)(callaza_a_form.UniqueID, ref callaza_l_event, out callaza_l_bBubble);
                return callaza_l_bBubble;
            });
        }

        bool CALLAZA_m_Menu(string callaza_a_sMenuUID, bool callaza_a_bBefore)
        {
            return CALLAZA_m_Bubble(MenuEvent, callaza_l_handler =>
            {
                bool callaza_l_bBubble;
                var callaza_l_event = new SAPbouiCOM.MenuEvent { MenuUID = callaza_a_sMenuUID, BeforeAction = callaza_a_bBefore };
                ((_IApplicationEvents_MenuEventEventHandler)callaza_l_handler)(ref callaza_l_event, out callaza_l_bBubble);
                return callaza_l_bBubble;
            });
        }

        bool CALLAZA_m_FormData(Form callaza_a_form, BoEventTypes callaza_a_type, string callaza_a_sObjectType, string callaza_a_sKey, bool callaza_a_bBefore)
        {
            return CALLAZA_m_Bubble(FormDataEvent, callaza_l_handler =>
            {
                bool callaza_l_bBubble;
                var callaza_l_event = new BusinessObjectInfo { EventType = callaza_a_type, FormUID = callaza_a_form.UniqueID, FormTypeEx = callaza_a_form.TypeEx,
                    Type = callaza_a_sObjectType, ObjectKey = callaza_a_sKey, BeforeAction = callaza_a_bBefore, ActionSuccess = !callaza_a_bBefore };
                ((_IApplicationEvents_FormDataEventEventHandler)callaza_l_handler)(ref callaza_l_event, out callaza_l_bBubble);
                return callaza_l_bBubble;
            });
        }

        bool CALLAZA_m_RightClick(Form callaza_a_form, string callaza_a_item, string callaza_a_col, int callaza_a_row, bool callaza_a_bBefore)
        {
            return CALLAZA_m_Bubble(RightClickEvent, callaza_l_handler =>
            {
                bool callaza_l_bBubble;
                var callaza_l_event = new ContextMenuInfo { EventType = BoEventTypes.et_RIGHT_CLICK, FormUID = callaza_a_form.UniqueID, ItemUID = callaza_a_item,
                    ColUID = callaza_a_col, Row = callaza_a_row, BeforeAction = callaza_a_bBefore };
                ((_IApplicationEvents_RightClickEventEventHandler)callaza_l_handler)(ref callaza_l_event, out callaza_l_bBubble);
                return callaza_l_bBubble;
            });
        }
        #endregion

        /// <summary>Opens a system form of the given type, built from its small layout.</summary>
        internal Form CALLAZA_m_OpenSystemForm(string callaza_a_sType)
        {
            while (Forms.CALLAZA_m_Find("F_" + ++callaza_i_formCounter) != null) { }
            string callaza_l_sXml = "<Application><forms><action type=\"add\"><form uid=\"F_" + callaza_i_formCounter + "\" FormType=\"" + callaza_a_sType
                + "\" visible=\"1\"><items><action type=\"add\">" + callaza_i_systemForms[callaza_a_sType] + "</action></items></form></action></forms></Application>";
            LoadBatchActions(ref callaza_l_sXml);
            return callaza_i_activeForm;
        }

        internal static bool CALLAZA_m_IsSystemForm(string callaza_a_sType)
        {
            return callaza_i_systemForms.ContainsKey(callaza_a_sType);
        }
    }

    public class StatusBar
    {
        /// <summary>The last text set.</summary>
        public string Text { get; private set; }

        public void SetText(string Text, BoMessageTime Seconds = BoMessageTime.bmt_Short, BoStatusBarMessageType Type = BoStatusBarMessageType.smt_Error)
        {
            // Seconds and Type are ignored in this stub; the client uses them for how long the
            // message stays and whether it shows as an error, a warning or a success.
            this.Text = Text;
        }
    }

    public class MenuCreationParams
    {
        public BoMenuType Type { get; set; }
        public string UniqueID { get; set; }
        public string String { get; set; }
        public bool Enabled { get; set; }
    }

    public class MenuItem
    {
        internal Menus callaza_i_owner;
        public string UID { get; internal set; }
        public bool Enabled { get; set; }
        public Menus SubMenus { get; internal set; }
    }

    /// <summary>Menus of the application or of one menu; Item finds any menu of the application.</summary>
    public class Menus
    {
        readonly Application callaza_i_app;
        readonly List<MenuItem> callaza_i_list = new List<MenuItem>();

        internal Menus(Application callaza_a_app) { callaza_i_app = callaza_a_app; }

        public MenuItem Item(object Index)
        {
            MenuItem callaza_l_menu;
            if (Index is int) return callaza_i_list[(int)Index];
            if (!callaza_i_app.callaza_i_menus.TryGetValue(Index.ToString(), out callaza_l_menu))
                throw new Exception("Menu - not found: " + Index);
            return callaza_l_menu;
        }

        public MenuItem AddEx(MenuCreationParams oParams)
        {
            // Only UniqueID and Enabled are taken from the parameters here; Type and String, which
            // the client uses for the kind of menu entry and its caption, are ignored.
            MenuItem callaza_l_menu = CALLAZA_m_Add(oParams.UniqueID);
            callaza_l_menu.Enabled = oParams.Enabled;
            return callaza_l_menu;
        }

        public void RemoveEx(string UniqueID)
        {
            MenuItem callaza_l_menu = Item(UniqueID);
            foreach (MenuItem callaza_l_sub in new List<MenuItem>(callaza_l_menu.SubMenus.callaza_i_list)) callaza_l_menu.SubMenus.RemoveEx(callaza_l_sub.UID);
            callaza_l_menu.callaza_i_owner.callaza_i_list.Remove(callaza_l_menu);
            callaza_i_app.callaza_i_menus.Remove(UniqueID);
        }

        internal MenuItem CALLAZA_m_Add(string callaza_a_sUID)
        {
            if (callaza_i_app.callaza_i_menus.ContainsKey(callaza_a_sUID)) throw new Exception("Menu - already exists: " + callaza_a_sUID);
            MenuItem callaza_l_menu = new MenuItem { UID = callaza_a_sUID, Enabled = true, SubMenus = new Menus(callaza_i_app), callaza_i_owner = this };
            callaza_i_list.Add(callaza_l_menu);
            callaza_i_app.callaza_i_menus.Add(callaza_a_sUID, callaza_l_menu);
            return callaza_l_menu;
        }
    }
}
