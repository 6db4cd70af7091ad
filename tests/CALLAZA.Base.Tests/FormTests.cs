/*
 * Tests how a segment from the PostgreSQL-backed PgCompany routes item, data, right-click and menu
 * events to the forms and menus registered with it, and how the form helpers behave. CtForm and
 * CtMenu write each handler they reach into Log as a key ending in ":B" or ":A". Their Stop and
 * Fail fields make one chosen handler return false or throw. Each test opens forms through
 * CtForm.Open, drives the segment's application with clicks, raised events and menu activations,
 * then compares the logs, the segment's collections and the UI state. The constructor seeds the
 * valid-values rows only once per run, guarded by the static vvReady flag, so every test reads the
 * same rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.DBGenerSql;
using CALLAZA.Base.Form;
using CALLAZA.Base.Menu;
using SAPbouiCOM;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// An add-on's form: layout and data sources in Forms/CT_ROUT.srf and .xml; it records the
    /// handlers that run ("name:B" before, "name:A" after) and stops or fails the one named.
    /// </summary>
    public class CtForm : CALLAZA_Form
    {
        /// <summary>
        /// Holds the handler keys in call order. The first entry is the load line written during
        /// Open, so tests that only look at later events clear the list first.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// Each holds a key such as "CLICK:A". A null value matches no key, because On always
        /// builds a non-null key. Both fields stay set until the test changes them.
        /// </summary>
        public string Stop, Fail;

        /// <summary>
        /// The base receives the form type "CT_ROUT". Within one segment the tests expect unique
        /// IDs CT_ROUT_1, CT_ROUT_2 and so on, in the order the forms are opened. parent is the
        /// form that a modal child belongs to.
        /// </summary>
        public CtForm(CALLAZA_AddOn addOn, object parent = null) : base(addOn, "CT_ROUT", parent) { }

        public static CtForm Open(CALLAZA_AddOn addOn, object parent = null)
        {
            var form = new CtForm(addOn, parent);
            // Constructing the form does not show it; this call has to follow. Afterwards the
            // tests expect the load entry in Log and the form's UID among the segment's forms.
            form.CALLAZA_m_AssignSboForm();
            return form;
        }

        /// <summary>
        /// Builds the key, logs it, then checks Fail, so a failing handler still shows in the log.
        /// For On("CLICK", false) with Fail = "CLICK:A", the log gets "CLICK:A" and the exception
        /// reads "failed CLICK:A". The method returns false only for the Stop key, which cancels
        /// the event at a before step.
        /// </summary>
        private bool On(string name, bool before)
        {
            string key = name + (before ? ":B" : ":A");
            Log.Add(key);
            if (key == Fail) throw new Exception("failed " + key);
            return key != Stop;
        }

        /// <summary>
        /// The system-menu handlers receive a form. If it is not this form's own SBO form (compared
        /// by reference), the name gets a "?" suffix, e.g. "RowAdd?:B", so a command routed to the
        /// wrong form fails the log comparison.
        /// </summary>
        private bool Sys(SAPbouiCOM.Form form, string name, bool before) { return On(form == CALLAZA_p_SboForm ? name : name + "?", before); }

        // The protected helpers, as the form's own handlers call them.
        public bool MoveOk() { return CALLAZA_m_TestDataBeforeMoveRecord(); }
        /// <summary>
        /// Expected to return 0 with no message box in OK mode, and 1 after asking when the form is
        /// in add mode or holds changes.
        /// </summary>
        public int CloseAnswer() { return CALLAZA_m_TestDataBeforeClose(); }
        public void Enable(string uid, bool on) { CALLAZA_m_SwitchItemEnable(uid, on); }
        public void EnableMatrix(string uid, bool on) { CALLAZA_m_SwitchMatrixEnable(uid, on); }
        /// <summary>
        /// Passes the same flag to all six toolbar switches. After Toolbar(false), the toolbar test
        /// expects activating 1288 to throw.
        /// </summary>
        public void Toolbar(bool on) { CALLAZA_m_SwitchToolBarIcons(on, on, on, on, on, on); }
        /// <summary>
        /// Sends a regular click on uid with this form's UID. For item "1" the helper test expects
        /// both CLICK and ITEM_PRESSED, each before and after.
        /// </summary>
        public void Click(string uid) { CALLAZA_m_ItemClick(CALLAZA_p_FormUID, uid, BoCellClickType.ct_Regular); }

        /// <summary>
        /// Reads the loading form while it still exists. The expected entry "load Loading the form,
        /// please wait ... True" shows the loading window is visible during the load. By the time
        /// Open returns, CALLAZA_p_LoadingForm is null.
        /// </summary>
        protected override void CALLAZA_m_FormLoadEvent() { Log.Add("load " + CALLAZA_p_LoadingForm.CALLAZA_p_sMessage + " " + CALLAZA_p_LoadingForm.CALLAZA_p_SboForm.Visible); }
        /// <summary>
        /// For each item event, b is the handler's verdict. A false verdict at the before step
        /// stops the user's action: the combo test expects no after entry and an unchanged value.
        /// </summary>
        protected override void CALLAZA_m_CLICK_BeforeActionTRUE(ref ItemEvent p, out bool b) { b = On("CLICK", true); }
        protected override void CALLAZA_m_CLICK_BeforeActionFALSE(ref ItemEvent p, out bool b) { b = On("CLICK", false); }
        protected override void CALLAZA_m_ITEM_PRESSED_BeforeActionTRUE(ref ItemEvent p, out bool b) { b = On("ITEM_PRESSED", true); }
        protected override void CALLAZA_m_ITEM_PRESSED_BeforeActionFALSE(ref ItemEvent p, out bool b) { b = On("ITEM_PRESSED", false); }
        protected override void CALLAZA_m_COMBO_SELECT_BeforeActionTRUE(ref ItemEvent p, out bool b) { b = On("COMBO_SELECT", true); }
        protected override void CALLAZA_m_COMBO_SELECT_BeforeActionFALSE(ref ItemEvent p, out bool b) { b = On("COMBO_SELECT", false); }
        protected override void CALLAZA_m_VALIDATE_BeforeActionTRUE(ref ItemEvent p, out bool b) { b = On("VALIDATE", true); }
        protected override void CALLAZA_m_VALIDATE_BeforeActionFALSE(ref ItemEvent p, out bool b) { b = On("VALIDATE", false); }
        /// <summary>
        /// Only the before step of FORM_CLOSE is overridden, so closing a parent logs a single
        /// "FORM_CLOSE:B".
        /// </summary>
        protected override void CALLAZA_m_FORM_CLOSE_BeforeActionTRUE(ref ItemEvent p, out bool b) { b = On("FORM_CLOSE", true); }
        /// <summary>
        /// Of the data events, ADD overrides both steps, UPDATE only the before step, and DELETE
        /// and LOAD only the after step. The log therefore lists just these phases, e.g.
        /// "FORM_DATA_UPDATE:B" followed by "FORM_DATA_DELETE:A".
        /// </summary>
        protected override void CALLAZA_m_FORM_DATA_ADD_BeforeActionTRUE(ref BusinessObjectInfo p, out bool b) { b = On("FORM_DATA_ADD", true); }
        protected override void CALLAZA_m_FORM_DATA_ADD_BeforeActionFALSE(ref BusinessObjectInfo p, out bool b) { b = On("FORM_DATA_ADD", false); }
        protected override void CALLAZA_m_FORM_DATA_UPDATE_BeforeActionTRUE(ref BusinessObjectInfo p, out bool b) { b = On("FORM_DATA_UPDATE", true); }
        protected override void CALLAZA_m_FORM_DATA_DELETE_BeforeActionFALSE(ref BusinessObjectInfo p, out bool b) { b = On("FORM_DATA_DELETE", false); }
        protected override void CALLAZA_m_FORM_DATA_LOAD_BeforeActionFALSE(ref BusinessObjectInfo p, out bool b) { b = On("FORM_DATA_LOAD", false); }
        /// <summary>
        /// The key carries the item UID and not the column, so a right click on a matrix cell is
        /// logged as "RIGHT_CLICK mtx".
        /// </summary>
        protected override void CALLAZA_m_RIGHT_CLICK_BeforeActionTRUE(ref ContextMenuInfo p, out bool b) { b = On("RIGHT_CLICK " + p.ItemUID, true); }
        protected override void CALLAZA_m_RIGHT_CLICK_BeforeActionFALSE(ref ContextMenuInfo p, out bool b) { b = On("RIGHT_CLICK " + p.ItemUID, false); }
        /// <summary>
        /// The record commands take only the menu event. The toolbar test pairs each one with a
        /// menu UID, e.g. 1288 with RecordNext.
        /// </summary>
        protected override void CALLAZA_m_RecordFind_BeforeActionTRUE(ref MenuEvent p, out bool b) { b = On("RecordFind", true); }
        protected override void CALLAZA_m_RecordFind_BeforeActionFALSE(ref MenuEvent p, out bool b) { b = On("RecordFind", false); }
        protected override void CALLAZA_m_RecordAdd_BeforeActionTRUE(ref MenuEvent p, out bool b) { b = On("RecordAdd", true); }
        protected override void CALLAZA_m_RecordAdd_BeforeActionFALSE(ref MenuEvent p, out bool b) { b = On("RecordAdd", false); }
        protected override void CALLAZA_m_RecordFirst_BeforeActionTRUE(ref MenuEvent p, out bool b) { b = On("RecordFirst", true); }
        protected override void CALLAZA_m_RecordFirst_BeforeActionFALSE(ref MenuEvent p, out bool b) { b = On("RecordFirst", false); }
        protected override void CALLAZA_m_RecordPrevious_BeforeActionTRUE(ref MenuEvent p, out bool b) { b = On("RecordPrevious", true); }
        protected override void CALLAZA_m_RecordPrevious_BeforeActionFALSE(ref MenuEvent p, out bool b) { b = On("RecordPrevious", false); }
        protected override void CALLAZA_m_RecordNext_BeforeActionTRUE(ref MenuEvent p, out bool b) { b = On("RecordNext", true); }
        protected override void CALLAZA_m_RecordNext_BeforeActionFALSE(ref MenuEvent p, out bool b) { b = On("RecordNext", false); }
        protected override void CALLAZA_m_RecordLast_BeforeActionTRUE(ref MenuEvent p, out bool b) { b = On("RecordLast", true); }
        protected override void CALLAZA_m_RecordLast_BeforeActionFALSE(ref MenuEvent p, out bool b) { b = On("RecordLast", false); }
        protected override void CALLAZA_m_RefreshRecord_BeforeActionTRUE(ref MenuEvent p, out bool b) { b = On("RefreshRecord", true); }
        protected override void CALLAZA_m_RefreshRecord_BeforeActionFALSE(ref MenuEvent p, out bool b) { b = On("RefreshRecord", false); }
        /// <summary>
        /// From here on the handlers also get the form the command is meant for, and they log
        /// through Sys so a wrong target stands out.
        /// </summary>
        protected override void CALLAZA_m_Duplicate_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Duplicate", true); }
        protected override void CALLAZA_m_Duplicate_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Duplicate", false); }
        protected override void CALLAZA_m_RowAdd_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "RowAdd", true); }
        protected override void CALLAZA_m_RowAdd_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "RowAdd", false); }
        protected override void CALLAZA_m_RowDelete_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "RowDelete", true); }
        protected override void CALLAZA_m_RowDelete_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "RowDelete", false); }
        protected override void CALLAZA_m_RowDuplicate_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "RowDuplicate", true); }
        protected override void CALLAZA_m_RowDuplicate_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "RowDuplicate", false); }
        protected override void CALLAZA_m_Remove_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Remove", true); }
        protected override void CALLAZA_m_Remove_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Remove", false); }
        protected override void CALLAZA_m_Cancel_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Cancel", true); }
        protected override void CALLAZA_m_Cancel_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Cancel", false); }
        protected override void CALLAZA_m_Restore_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Restore", true); }
        protected override void CALLAZA_m_Restore_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Restore", false); }
        protected override void CALLAZA_m_Close_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Close", true); }
        protected override void CALLAZA_m_Close_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "Close", false); }
        protected override void CALLAZA_m_CopyFromCellAbove_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "CopyFromCellAbove", true); }
        protected override void CALLAZA_m_CopyFromCellAbove_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "CopyFromCellAbove", false); }
        protected override void CALLAZA_m_CopyFromCellBelow_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "CopyFromCellBelow", true); }
        protected override void CALLAZA_m_CopyFromCellBelow_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "CopyFromCellBelow", false); }
        protected override void CALLAZA_m_CloseRow_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "CloseRow", true); }
        protected override void CALLAZA_m_CloseRow_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "CloseRow", false); }
        protected override void CALLAZA_m_SortTable_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "SortTable", true); }
        protected override void CALLAZA_m_SortTable_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "SortTable", false); }
        protected override void CALLAZA_m_GridFilter_BeforeActionTRUE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "GridFilter", true); }
        protected override void CALLAZA_m_GridFilter_BeforeActionFALSE(ref SAPbouiCOM.Form f, ref MenuEvent p, out bool b) { b = Sys(f, "GridFilter", false); }
    }

    /// <summary>
    /// An add-on's menu: it adds its entry to the modules menu, records the menu events it gets and
    /// opens the test form when its entry is chosen.
    /// </summary>
    public class CtMenu : CALLAZA_Menu
    {
        /// <summary>
        /// Entries are the event's MenuUID plus ":B" or ":A", for every menu event the menu
        /// receives, not only its own.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// When MenuUID equals this value, the before-handler returns false. The after step then
        /// does not run and the form stays closed.
        /// </summary>
        public string Stop;
        /// <summary>
        /// Set only when this menu's own entry passes its after step. It stays null if a
        /// before-handler stopped the event.
        /// </summary>
        public CtForm Opened;

        /// <summary>
        /// uid becomes CALLAZA_p_MenuUID. The menu test derives the file name
        /// menus/&lt;uid&gt;_SK.xml and the schema schemas/&lt;uid&gt;.xsd from it. It also expects
        /// the entry under menu 43520 right after construction, before the menu is added to the
        /// segment's collection.
        /// </summary>
        public CtMenu(CALLAZA_AddOn addOn, string uid) : base(addOn, uid) { }

        public override void CALLAZA_m_LoadCallazaMenu()
        {
            // Freezing brackets the change to the menu bar and is lifted again once the entry is
            // added.
            CALLAZA_m_FreezeMenu(true);
            // CreateObject returns a plain object, which is cast to the creation parameters for a
            // string entry.
            var creation = (MenuCreationParams)CALLAZA_p_AddOn.CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_MenuCreationParams);
            creation.Type = BoMenuType.mt_STRING;
            creation.UniqueID = CALLAZA_p_MenuUID;
            creation.String = "Test form";
            creation.Enabled = true;
            // The entry joins the module menu. The menu test finds the two entries after the
            // existing 1536.
            CALLAZA_m_GetModuleMenu().SubMenus.AddEx(creation);
            CALLAZA_m_FreezeMenu(false);
        }

        /// <summary>
        /// Logs before deciding, so even a stopped event leaves its ":B" entry.
        /// </summary>
        protected override void CALLAZA_m_MenuEvent_BeforeActionTRUE(ref MenuEvent p, out bool b) { Log.Add(p.MenuUID + ":B"); b = p.MenuUID != Stop; }

        protected override void CALLAZA_m_MenuEvent_BeforeActionFALSE(ref MenuEvent p, out bool b)
        {
            Log.Add(p.MenuUID + ":A");
            // Opens a form only for its own entry. Other menus' events are just logged, and the
            // result is always true.
            if (p.MenuUID == CALLAZA_p_MenuUID) Opened = CtForm.Open(CALLAZA_p_AddOn);
            b = true;
        }
    }

    /// <summary>
    /// Tests in this xUnit collection share one PgCompany instance and do not run in parallel, so
    /// the database rows they change are seen in order.
    /// </summary>
    [Collection("PostgreSQL")]
    public class FormTests
    {
        /// <summary>
        /// D50 has 50 characters and is kept whole. D51 has 51 and is expected to come back as Cut:
        /// the first 46 characters plus " ...", 46 + 4 = 50 characters.
        /// </summary>
        private static readonly string D50 = new string('d', 50), D51 = new string('e', 51), Cut = new string('e', 46) + " ...";
        /// <summary>
        /// Static because xUnit builds a new FormTests instance for each test, while the rows need
        /// inserting only once.
        /// </summary>
        private static bool vvReady;
        private readonly PgCompany pg;

        public FormTests(PgCompany pg)
        {
            this.pg = pg;
            if (vvReady) return;
            // The framework's own package creates the valid-values table; the rows are this test's.
            pg.FrameworkTables();
            // Removes the CT rows left by an earlier run, so the inserts below do not repeat a
            // Code.
            pg.Rows("DELETE FROM \"@CALLAZA_VV\" WHERE \"Code\" LIKE 'CT%'");
            // Each row is Code, form, item, column, language, code value and description. $1 fills
            // both Code and Name. The CT_ROUT rows cover cmbKind in EN and SK and one matrix
            // column. The descriptions test expects only the EN rows W and X on the combo, not the
            // SK row Z.
            foreach (var row in new[] { new[] { "CTD1", "CT_DS", "", "", "", "B", D50 }, new[] { "CTD2", "CT_DS", "", "", "", "C", D51 },
                new[] { "CTI1", "CT_ROUT", "cmbKind", "", "EN", "W", D50 }, new[] { "CTI2", "CT_ROUT", "cmbKind", "", "EN", "X", D51 },
                new[] { "CTI3", "CT_ROUT", "cmbKind", "", "SK", "Z", "Zet" }, new[] { "CTC1", "CT_ROUT", "mtx", "colKind", "EN", "Y", D51 } })
                pg.Rows("INSERT INTO \"@CALLAZA_VV\" (\"Code\", \"Name\", \"U_CALLAZA_FORM\", \"U_CALLAZA_ITEM\", \"U_CALLAZA_COL\", \"U_CALLAZA_LNG\", \"U_CALLAZA_KOD\", \"U_CALLAZA_POPIS\") VALUES ($1, $1, $2, $3, $4, $5, $6, $7)", row.Cast<object>().ToArray());
            vvReady = true;
        }

        private static string[] Values(ValidValues values)
        {
            // Reads the list by index into "value|description" strings in list order, e.g. "C|"
            // plus Cut, so whole lists compare with one assertion.
            return Enumerable.Range(0, values.Count).Select(i => values.Item(i).Value + "|" + values.Item(i).Description).ToArray();
        }

        [Fact]
        public void SegmentRoutesEventsToItsFormsByUidAndKeepsTheCurrentOne()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            // Two forms of one type in one segment get separate keys. OrderBy makes the check
            // independent of the collection's key order.
            CtForm first = CtForm.Open(segment), second = CtForm.Open(segment);
            Assert.Equal(new[] { "CT_ROUT_1", "CT_ROUT_2" }, segment.CALLAZA_p_FormsCollection.Keys.Cast<string>().OrderBy(k => k));

            first.CALLAZA_p_SboForm.Select();
            // Selecting a registered form makes it the segment's current form.
            Assert.Same(first, segment.CALLAZA_p_CurrentForm);
            // The click goes to the second form even though the first is current, because item
            // events are routed by their form's UID.
            second.CALLAZA_p_SboForm.Items.Item("txtName").Click();
            app.RaiseFormDataEvent(first.CALLAZA_p_SboForm, BoEventTypes.et_FORM_DATA_ADD, "CT", "1");
            app.RaiseRightClickEvent(second.CALLAZA_p_SboForm, "txtCode");
            // 1288 goes to the current form, which is the first, and shows in its log as
            // RecordNext.
            app.ActivateMenuItem("1288");
            Assert.Equal(new[] { "load Loading the form, please wait ... True", "FORM_DATA_ADD:B", "FORM_DATA_ADD:A", "RecordNext:B", "RecordNext:A" }, first.Log);
            Assert.Equal(new[] { "load Loading the form, please wait ... True", "CLICK:B", "CLICK:A", "RIGHT_CLICK txtCode:B", "RIGHT_CLICK txtCode:A" }, second.Log);

            // A failing handler is shown on the status bar; the client goes on.
            second.Fail = "CLICK:A";
            // The after-click handler throws. The expected status bar text prefixes the message
            // with the base class and method, and the test then goes on raising events.
            second.CALLAZA_p_SboForm.Items.Item("txtName").Click();
            Assert.Equal("CALLAZA_Form :: HandleFormEvent :: failed CLICK:A", app.StatusBar.Text);

            // Another form activated: no current form; a form that unloads leaves the segment.
            app.Forms.GetFormByTypeAndCount(804, 1).Select();
            Assert.Null(segment.CALLAZA_p_CurrentForm);
            first.CALLAZA_p_SboForm.Select();
            // Closing the current form clears the current form and drops its key, leaving only
            // CT_ROUT_2.
            first.CALLAZA_p_SboForm.Close();
            Assert.Null(segment.CALLAZA_p_CurrentForm);
            Assert.Equal(new[] { "CT_ROUT_2" }, segment.CALLAZA_p_FormsCollection.Keys.Cast<string>());
        }

        [Fact]
        public void FormOpensFromItsLayoutAndDataSourcesBehindALoadingWindow()
        {
            var segment = pg.Segment();
            var form = CtForm.Open(segment);
            var sbo = form.CALLAZA_p_SboForm;

            // The loading window was open while the form loaded, and is gone with its registration.
            Assert.Equal("load Loading the form, please wait ... True", form.Log.Single());
            // The loading window is released after the load, so only the real form remains in the
            // application's forms.
            Assert.Null(form.CALLAZA_p_LoadingForm);
            Assert.Equal("CT_ROUT_1", segment.CALLAZA_p_FormsCollection.Keys.Cast<string>().Single());
            Assert.Equal(new[] { "CT_ROUT_1" }, segment.CALLAZA_p_SboApplication.Forms.Cast<SAPbouiCOM.Form>().Select(f => f.UniqueID));
            Assert.True(sbo.Visible);

            // Items and matrices wrapped, user data sources bound, keys, mandatory texts and mappings.
            Assert.Equal(8, form.CALLAZA_p_Items.Count);
            Assert.Equal(new[] { "#", "colKind" }, form.CALLAZA_p_Matrixes["mtx"].CALLAZA_p_ColumnsMtx.Cast<CALLAZA_ColumnMtx>().Select(c => c.CALLAZA_p_ColumnUID));
            ((EditText)sbo.Items.Item("txtCode").Specific).String = "K1";
            ((ComboBox)sbo.Items.Item("cmbKind").Specific).Select("B", BoSearchKey.psk_ByValue);
            // Text typed into txtCode lands in the bound user data source UD_Code.
            Assert.Equal("K1", sbo.DataSources.UserDataSources.Item("UD_Code").ValueEx);
            Assert.Equal("B", form.CALLAZA_p_Items["cmbKind"].CALLAZA_p_Value);
            Assert.Same(form.CALLAZA_p_Items["txtCode"], form.CALLAZA_p_Items.CALLAZA_p_PrimaryKeyItem);
            // The expected mandatory message starts with a space before "Code is required".
            Assert.Equal(" Code is required", form.CALLAZA_p_Items.CALLAZA_p_MandatoryItems[0].CALLAZA_p_MandatoryErrMsg);
            // The combo and the matrix column each map to U_KIND, in the tables CT_TAB and
            // CT_LINES respectively.
            Assert.Equal("U_KIND", form.CALLAZA_p_Items["cmbKind"].CALLAZA_p_Mapping["CT_TAB"].CALLAZA_p_FieldName);
            Assert.Equal("U_KIND", form.CALLAZA_p_Matrixes["mtx"].CALLAZA_p_ColumnsMtx["colKind"].CALLAZA_p_MappingMtx["CT_LINES"].CALLAZA_p_FieldName);

            // Fixed and SQL valid values on the combo and the column.
            Assert.Equal(new[] { "A", "B", "C" }, Values(((ComboBox)sbo.Items.Item("cmbKind").Specific).ValidValues).Select(v => v.Split('|')[0]));
            Assert.Equal(new[] { "A", "B", "C" }, Values(((Matrix)sbo.Items.Item("mtx").Specific).Columns.Item("colKind").ValidValues).Select(v => v.Split('|')[0]));

            // Option and folder groups: the anchor is chosen, a click moves the choice in the group.
            var opt1 = (OptionBtn)sbo.Items.Item("opt1").Specific;
            // The anchor of the option group starts selected. Clicking opt2 clears opt1, so only
            // one button in the group is on.
            Assert.True(opt1.Selected);
            sbo.Items.Item("opt2").Click();
            Assert.False(opt1.Selected);
            Assert.True(((OptionBtn)sbo.Items.Item("opt2").Specific).Selected);
            // The folder fld2 is expected not to change the form's mode when used.
            Assert.False(sbo.Items.Item("fld2").AffectsFormMode);
        }

        [Fact]
        public void FormEventsReachTheirHandlersBeforeAndAfter()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            var form = CtForm.Open(segment);
            var sbo = form.CALLAZA_p_SboForm;
            // Drops the load entry so the list below holds only these events.
            form.Log.Clear();

            // Clicking button "1" yields CLICK and then ITEM_PRESSED, each with a before and after
            // entry.
            sbo.Items.Item("1").Click();
            app.RaiseItemEvent(sbo, BoEventTypes.et_VALIDATE, "txtName");
            app.RaiseFormDataEvent(sbo, BoEventTypes.et_FORM_DATA_UPDATE, "CT", "1");
            app.RaiseFormDataEvent(sbo, BoEventTypes.et_FORM_DATA_DELETE, "CT", "1");
            app.RaiseFormDataEvent(sbo, BoEventTypes.et_FORM_DATA_LOAD, "CT", "1");
            // A right click on row 1 of colKind is logged under the item "mtx".
            app.RaiseRightClickEvent(sbo, "mtx", "colKind", 1);
            Assert.Equal(new[] { "CLICK:B", "CLICK:A", "ITEM_PRESSED:B", "ITEM_PRESSED:A", "VALIDATE:B", "VALIDATE:A",
                "FORM_DATA_UPDATE:B", "FORM_DATA_DELETE:A", "FORM_DATA_LOAD:A", "RIGHT_CLICK mtx:B", "RIGHT_CLICK mtx:A" }, form.Log);

            // A before-handler that stops the event stops the user's action.
            form.Log.Clear();
            form.Stop = "COMBO_SELECT:B";
            ((ComboBox)sbo.Items.Item("cmbKind").Specific).Select("A", BoSearchKey.psk_ByValue);
            // Only the before entry appears: stopping COMBO_SELECT:B keeps the after handler from
            // running.
            Assert.Equal(new[] { "COMBO_SELECT:B" }, form.Log);
            // The stopped selection leaves the combo's value empty instead of "A".
            Assert.Equal("", form.CALLAZA_p_Items["cmbKind"].CALLAZA_p_Value);
        }

        [Fact]
        public void ToolbarAndSystemMenusGoToTheCurrentFormOtherMenusToTheMenus()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            var menu = new CtMenu(segment, "CT_MENU");
            // Registering the menu lets the test check that toolbar commands do not reach it.
            segment.CALLAZA_p_MenusCollection.Add(menu.CALLAZA_p_MenuUID, menu);
            // other is opened first, and form is opened second and selected, so only form is
            // current.
            CtForm other = CtForm.Open(segment), form = CtForm.Open(segment);
            form.CALLAZA_p_SboForm.Select();
            // These context menus use the toolbar UIDs prefixed with CALLAZA_. The table expects
            // each to reach the same handler as the plain UID, e.g. CALLAZA_1292 reaches RowAdd.
            foreach (string uid in new[] { "CALLAZA_1287", "CALLAZA_1292", "CALLAZA_1293", "CALLAZA_1294" })
                form.CALLAZA_m_CreateContextMenu(uid, uid, true);
            other.Log.Clear();
            // Each entry is a menu UID and the handler name it should reach, separated by one
            // space.
            var table = new[] { "1281 RecordFind", "1282 RecordAdd", "1290 RecordFirst", "1289 RecordPrevious", "1288 RecordNext", "1291 RecordLast", "1304 RefreshRecord",
                "1287 Duplicate", "CALLAZA_1287 Duplicate", "1292 RowAdd", "CALLAZA_1292 RowAdd", "1293 RowDelete", "CALLAZA_1293 RowDelete", "1294 RowDuplicate",
                "CALLAZA_1294 RowDuplicate", "1283 Remove", "1284 Cancel", "1285 Restore", "1286 Close", "1295 CopyFromCellAbove", "1296 CopyFromCellBelow",
                "1299 CloseRow", "4869 SortTable", "4870 GridFilter" };
            foreach (string entry in table)
            {
                string[] parts = entry.Split(' ');
                form.Log.Clear();
                app.ActivateMenuItem(parts[0]);
                // Each command is expected to run its before and after handler on the current form
                // only.
                Assert.Equal(new[] { parts[1] + ":B", parts[1] + ":A" }, form.Log);
            }
            // The form that is not current and the registered menu receive none of these commands.
            Assert.Empty(other.Log);
            Assert.Empty(menu.Log);

            // A toolbar command that the form switched off cannot be chosen.
            form.Toolbar(false);
            // With the icons switched off, activating 1288 throws instead of reaching a handler.
            Assert.Throws<Exception>(() => app.ActivateMenuItem("1288"));

            // With no current form the toolbar reaches no form; other menus go to the menus.
            form.Log.Clear();
            // Once a form outside the segment is active there is no current form. The toolbar
            // command 1281 then reaches no form, and 1537 goes to the menus.
            app.Forms.GetFormByTypeAndCount(804, 1).Select();
            app.ActivateMenuItem("1281");
            app.ActivateMenuItem("1537");
            Assert.Empty(form.Log);
            Assert.Equal(new[] { "1537:B", "1537:A" }, menu.Log);
        }

        [Fact]
        public void MenuNamesItsFilesLoadsItsEntryAndOpensTheForm()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            // File and schema names are built from these directory paths plus the menu UID.
            segment.CALLAZA_p_MenuDirectoryPath = "menus/";
            segment.CALLAZA_p_MainAddOn.CALLAZA_p_SchemaDirectoryPath = "schemas/";
            CtMenu menu = new CtMenu(segment, "CT_MENU"), second = new CtMenu(segment, "CT_MENU2");
            Assert.Equal("menus/CT_MENU_SK.xml", menu.CALLAZA_p_MenuFileName);
            Assert.Equal("schemas/CT_MENU.xsd", menu.CALLAZA_p_MenuSchema);
            // Both constructed menus have added their entries under 43520, after the existing
            // 1536.
            Assert.Equal(new[] { "1536", "CT_MENU", "CT_MENU2" }, Enumerable.Range(0, 3).Select(i => app.Menus.Item("43520").SubMenus.Item(i).UID));
            segment.CALLAZA_p_MenusCollection.Add(menu.CALLAZA_p_MenuUID, menu);
            segment.CALLAZA_p_MenusCollection.Add(second.CALLAZA_p_MenuUID, second);

            // Every menu gets the event; a menu that stops it before keeps the entry from running.
            menu.Stop = "CT_MENU";
            app.ActivateMenuItem("CT_MENU");
            Assert.Null(menu.Opened);
            menu.Stop = null;
            app.ActivateMenuItem("CT_MENU");
            // Two activations give two before entries in each menu but only one after entry, from
            // the second, unstopped run.
            Assert.Equal(new[] { "CT_MENU:B", "CT_MENU:B", "CT_MENU:A" }, menu.Log);
            Assert.Equal(new[] { "CT_MENU:B", "CT_MENU:B", "CT_MENU:A" }, second.Log);
            Assert.True(menu.Opened.CALLAZA_p_SboForm.Visible);
            // The form opened by the menu is the segment's first, CT_ROUT_1.
            Assert.Same(menu.Opened, segment.CALLAZA_p_FormsCollection["CT_ROUT_1"]);
        }

        [Fact]
        public void FormHelpersChangeMenusModesListsAndAskBeforeLosingData()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            var form = CtForm.Open(segment);
            var sbo = form.CALLAZA_p_SboForm;
            sbo.Select();

            form.CALLAZA_m_CreateContextMenu("CT_CTX", "Copy", true);
            // Disabling the context menu is expected to show on the application's menu of the same
            // UID.
            form.CALLAZA_m_ModifyContextMenu("CT_CTX", false);
            Assert.False(app.Menus.Item("CT_CTX").Enabled);
            form.CALLAZA_m_RemoveContextMenu("CT_CTX");
            // A second removal of the same menu is expected not to throw. Looking the menu up
            // afterwards does throw.
            form.CALLAZA_m_RemoveContextMenu("CT_CTX");
            Assert.Throws<Exception>(() => app.Menus.Item("CT_CTX"));
            // Creating a context menu under an existing UID such as 1281 throws, with a message
            // prefixed by the class and method names.
            Assert.StartsWith("CALLAZA_Form :: CALLAZA_m_CreateContextMenu :: ", Assert.Throws<Exception>(() => form.CALLAZA_m_CreateContextMenu("1281", "x", true)).Message);

            // Sets a choose-from-list on txtCode with one condition. The edit text keeps the list
            // UID and alias, and the condition keeps alias and value.
            var cfl = form.CALLAZA_m_SetCFL_Item(sbo, "txtCode", "CFL1", "2", "CardCode", BoConditionOperation.co_EQUAL, "C1");
            var edit = (EditText)sbo.Items.Item("txtCode").Specific;
            Assert.Equal(new[] { "CFL1", "CardCode", "CardCode", "C1" }, new[] { edit.ChooseFromListUID, edit.ChooseFromListAlias, cfl.GetConditions().Item(0).Alias, cfl.GetConditions().Item(0).CondVal });
            // With co_NOT_NULL the given value "x" is expected to be dropped, leaving the last
            // list's condition value null.
            form.CALLAZA_m_SetCFL_Column(sbo, "mtx", "colKind", "CFL2", "4", "ItemCode", BoConditionOperation.co_NOT_NULL, "x");
            var column = ((Matrix)sbo.Items.Item("mtx").Specific).Columns.Item("colKind");
            Assert.Equal("CFL2", column.ChooseFromListUID);
            Assert.Null(sbo.ChooseFromLists.Cast<ChooseFromList>().Last().GetConditions().Item(0).CondVal);
            // An empty field parses to the type's default, a date as a number.
            Assert.Equal(default(DateTime), form.CALLAZA_m_ParseDateTime(""));

            // Unsaved data (add or update mode) is asked about; a form in OK mode is not.
            Assert.True(form.MoveOk());
            Assert.Equal(0, form.CloseAnswer());
            Assert.Null(app.MessageBoxText);
            form.CALLAZA_m_ModeAdd();
            Assert.Equal(BoFormMode.fm_ADD_MODE, sbo.Mode);
            // In add mode CloseAnswer returns 1 after the close question.
            Assert.Equal(1, form.CloseAnswer());
            Assert.Equal("The form holds unsaved data. Close the form without saving?", app.MessageBoxText);
            form.CALLAZA_m_ModeOk();
            ((EditText)sbo.Items.Item("txtName").Specific).String = "typed";
            // Typing into txtName in OK mode makes the move question appear. MoveOk returns true
            // here because the application answers the box.
            Assert.True(form.MoveOk());
            Assert.Equal("The form holds unsaved data. Leave the record without saving?", app.MessageBoxText);
            // The form's own mode counts, while another form of the segment is the current one.
            CtForm.Open(segment).CALLAZA_p_SboForm.Select();
            // The answer follows this form's own mode even while another form of the segment is
            // current.
            Assert.Equal(1, form.CloseAnswer());
            sbo.Select();

            form.Log.Clear();
            // Goes through the click helper instead of the UI, with the same handler order as a
            // real click on "1".
            form.Click("1");
            Assert.Equal(new[] { "CLICK:B", "CLICK:A", "ITEM_PRESSED:B", "ITEM_PRESSED:A" }, form.Log);
        }

        [Fact]
        public void FocusedItemIsDisabledAfterTheFocusMovesOn()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            var form = CtForm.Open(segment);
            var sbo = form.CALLAZA_p_SboForm;
            foreach (string uid in new[] { "txtCode", "txtName" })
            {
                // A click followed by GOT_FOCUS makes the item the segment's focused item. The
                // test then expects the helper to disable it anyway.
                sbo.Items.Item(uid).Click();
                app.RaiseItemEvent(sbo, BoEventTypes.et_GOT_FOCUS, uid);
                Assert.Same(form.CALLAZA_p_Items[uid], form.CALLAZA_p_FocusedItem);
                form.Enable(uid, false);
                Assert.False(sbo.Items.Item(uid).Enabled);
                form.Enable(uid, true);
            }
            // Focus on a matrix cell moves the focus to the matrix and clears the focused item.
            app.RaiseItemEvent(sbo, BoEventTypes.et_GOT_FOCUS, "mtx", "colKind", 1);
            Assert.Same(form.CALLAZA_p_Matrixes["mtx"], form.CALLAZA_p_FocusedMatrix);
            Assert.Null(form.CALLAZA_p_FocusedItem);
            form.EnableMatrix("mtx", false);
            Assert.False(sbo.Items.Item("mtx").Enabled);
        }

        [Fact]
        public void ModalChildHoldsItsParentUntilItCloses()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            var parent = CtForm.Open(segment);
            var child = CtForm.Open(segment, parent);
            // Marks the child as modal for its parent, which was given to Open.
            child.CALLAZA_m_ModalSet();
            parent.Log.Clear();

            // Clicks and activation go to the child; validation still reaches the parent.
            parent.CALLAZA_p_SboForm.Items.Item("1").Click();
            Assert.Same(child, segment.CALLAZA_p_CurrentForm);
            parent.CALLAZA_p_SboForm.Select();
            Assert.Same(child, segment.CALLAZA_p_CurrentForm);
            // Validation on the parent still runs the parent's handlers while the child is modal.
            app.RaiseItemEvent(parent.CALLAZA_p_SboForm, BoEventTypes.et_VALIDATE, "txtName");
            Assert.Equal(new[] { "VALIDATE:B", "VALIDATE:A" }, parent.Log);

            // The child closes: the parent is free again.
            child.CALLAZA_p_SboForm.Close();
            // Closing the child clears the parent's modal child, and clicks reach the parent
            // again.
            Assert.Null(parent.CALLAZA_p_ModalChild);
            parent.CALLAZA_p_SboForm.Items.Item("txtName").Click();
            Assert.Equal("CLICK:A", parent.Log.Last());

            // Closing children only leaves the form itself open, with or without a child.
            child = CtForm.Open(segment, parent);
            child.CALLAZA_m_ModalSet();
            // Called twice, the second time with no child left. Only the parent's UID remains
            // either way.
            parent.CALLAZA_m_ModalCloseChildren(false);
            parent.CALLAZA_m_ModalCloseChildren(false);
            Assert.Equal(new[] { parent.CALLAZA_p_FormUID }, segment.CALLAZA_p_FormsCollection.Keys.Cast<string>());

            // The parent closes: its child closes, and the parent's close runs once.
            child = CtForm.Open(segment, parent);
            child.CALLAZA_m_ModalSet();
            parent.Log.Clear();
            // Closing the parent also closes its child and empties the segment. The parent's close
            // handler runs once.
            parent.CALLAZA_p_SboForm.Close();
            Assert.Empty(segment.CALLAZA_p_FormsCollection);
            Assert.Equal(new[] { "FORM_CLOSE:B" }, parent.Log);
        }

        [Fact]
        public void DescriptionsFromSqlAreCutTo50Characters()
        {
            var segment = pg.Segment();
            var form = CtForm.Open(segment);
            var sbo = form.CALLAZA_p_SboForm;
            var combo = (ComboBox)sbo.Items.Item("cmbKind").Specific;
            var matrix = (Matrix)sbo.Items.Item("mtx").Specific;
            var column = matrix.Columns.Item("colKind");
            // The layout's lists show that descriptions longer than 50 characters are cut: D50
            // stays whole, while D51 becomes Cut.
            Assert.Equal(new[] { "A|Alpha", "B|" + D50, "C|" + Cut }, Values(combo.ValidValues));
            Assert.Equal(new[] { "A|Alpha", "B|" + D50, "C|" + Cut }, Values(column.ValidValues));

            // The segment's valid-values table, by form, item (and column) and language.
            form.CALLAZA_m_SetItemValidValuesDB(combo, "CT_ROUT", "cmbKind", true);
            // The true flag replaced the combo's list with the EN rows for CT_ROUT/cmbKind, W and
            // X.
            Assert.Equal(new[] { "W|" + D50, "X|" + Cut }, Values(combo.ValidValues));
            // With false, the column's row Y is appended after A, B and C.
            form.CALLAZA_m_SetColumnValidValuesDB(matrix, "colKind", "CT_ROUT", "mtx", false);
            Assert.Equal(new[] { "A|Alpha", "B|" + D50, "C|" + Cut, "Y|" + Cut }, Values(column.ValidValues));

            // Any query with the columns Kod and Popis.
            string sql = "SELECT 'Q' AS \"Kod\", '" + D51 + "' AS \"Popis\"";
            // Any query returning the columns Kod and Popis works. Here the combo appends Q, while
            // the column's list is replaced by Q alone.
            form.CALLAZA_m_SetItemValidValuesDB(combo, sql, false);
            form.CALLAZA_m_SetColumnValidValuesDB(matrix, "colKind", sql, true);
            Assert.Equal(new[] { "W|" + D50, "X|" + Cut, "Q|" + Cut }, Values(combo.ValidValues));
            Assert.Equal(new[] { "Q|" + Cut }, Values(column.ValidValues));
            // Appending Q a second time throws, with a message that starts with the item UID in
            // braces.
            Assert.StartsWith("{cmbKind}: ", Assert.Throws<Exception>(() => form.CALLAZA_m_SetItemValidValuesDB(combo, sql, false)).Message);
        }

        [Fact]
        public void DebugModeLogsEveryEventAndShowsItOnTheStatusBar()
        {
            // The "DEBUGDF" segment logs each event to the writer below and shows it on the status
            // bar.
            var segment = pg.Segment("DEBUGDF");
            var app = segment.CALLAZA_p_SboApplication;
            var memory = new MemoryStream();
            segment.CALLAZA_p_MainAddOn.CALLAZA_p_LogDEBUGDF = new StreamWriter(memory);
            var sbo = CtForm.Open(segment).CALLAZA_p_SboForm;
            // Discards the lines written while the form opened, so only the three raised events
            // are counted.
            memory.SetLength(0);

            app.RaiseItemEvent(sbo, BoEventTypes.et_KEY_DOWN, "txtCode", "", 2);
            Assert.Equal("FormUID: CT_ROUT_1, Item: txtCode, ItemEvent : et_KEY_DOWN", app.StatusBar.Text);
            app.RaiseFormDataEvent(sbo, BoEventTypes.et_FORM_DATA_ADD, "CT", "7");
            Assert.Equal("FormUID: CT_ROUT_1, FormDataEvent : et_FORM_DATA_ADD", app.StatusBar.Text);
            app.RaiseRightClickEvent(sbo, "mtx", "colKind", 3);
            Assert.Equal("FormUID: CT_ROUT_1, RightClickEvent : et_RIGHT_CLICK", app.StatusBar.Text);

            string[][] lines = System.Text.Encoding.UTF8.GetString(memory.ToArray()).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('\t')).ToArray();
            // The three events give six tab-separated lines.
            Assert.Equal(6, lines.Length);
            // Skip(1) drops the timestamp. The columns are padded to fixed widths, and empty
            // fields in the item line still keep their padding.
            Assert.Equal(new[] { "TS", "Item Event      ", "et_KEY_DOWN         ", "True ", "False", "CT_ROUT             ", "1 ", "txtCode   ", "          ", "2  ", "CT_ROUT_1      ", "1" }, lines[0].Skip(1));
            Assert.Equal(new[] { "TS", "FormData Event  ", "et_FORM_DATA_ADD    ", "False", "True ", "CT_ROUT             ", "Obj. Type=CT; 7", "", "", "", "CT_ROUT_1" }, lines[3].Skip(1));
            Assert.Equal(new[] { "TS", "RightClick Event", "et_RIGHT_CLICK      ", "True ", "     ", new string(' ', 20), "  ", "mtx       ", "colKind   ", "3  ", "CT_ROUT_1      " }, lines[4].Skip(1));
            // The first field is the timestamp, in the form yyyy.MM.dd HH:mm:ss.
            Assert.True(DateTime.TryParseExact(lines[0][0], "yyyy.MM.dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _));
        }

        [Fact]
        public void SavedCompanyDetailsAndGeneralSettingsReachTheSegment()
        {
            var segment = pg.Segment();
            var app = segment.CALLAZA_p_SboApplication;
            // Writing item 69 on form type 136 and pressing "1" is expected to update the
            // segment's CompanyICO.
            var details = app.Forms.GetFormByTypeAndCount(136, 1);
            ((EditText)details.Items.Item("69").Specific).String = "12345678";
            details.Items.Item("1").Click();
            Assert.Equal("12345678", segment.CALLAZA_p_CompanyICO);

            Assert.Equal(".", segment.CALLAZA_p_DateSeparator);
            // Changes the shared company table. The finally block restores '.', so later tests in
            // the collection read the usual separator.
            pg.Rows("UPDATE \"OADM\" SET \"DateSeparator\" = '/'");
            try
            {
                // Pressing "1" on form type 138 makes the segment read the separator from OADM
                // again.
                app.Forms.GetFormByTypeAndCount(138, 1).Items.Item("1").Click();
                Assert.Equal("/", segment.CALLAZA_p_DateSeparator);
            }
            finally
            {
                pg.Rows("UPDATE \"OADM\" SET \"DateSeparator\" = '.'");
            }
        }
    }
}
