using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using CALLAZA.Base.Bussiness;
using CALLAZA.Base.Form;
using CALLAZA.Base.MainAddOn;
using CALLAZA.Base.Menu;
using SAPbouiCOM;

namespace CALLAZA.Base.AddOn
{
    /// <summary>
    /// One segment of an add-on. It takes the client, the company and the run settings from its
    /// main add-on, creates its business class, keeps the company's display settings, its forms
    /// and menus, and routes the client's events to them.
    /// </summary>
    public class CALLAZA_AddOn
    {
        #region Fields

        private CALLAZA_MainAddOn callaza_i_clsMainAddOn;
        private CALLAZA_Bussiness callaza_i_clsBussiness;
        private string callaza_i_sAddOnName;
        private string callaza_i_sAddOnCode;
        private string callaza_i_sMessagesLng = "EN";
        private Hashtable callaza_i_htFormsCollection = new Hashtable();
        private Hashtable callaza_i_htMenusCollection = new Hashtable();
        private int callaza_i_iFormCounter = 0;
        private CALLAZA_Form callaza_i_clsCurrentForm;
        /// <summary>
        /// The wrapper that system forms 136 and 138 are routed through; made on their first event.
        /// </summary>
        private CALLAZA_Form callaza_i_clsSAPForm;

        private string callaza_i_sPrefixNamespace = "";
        private string callaza_i_sPrefixNamespace2 = "";
        private string callaza_i_sAddOnVersion = "";
        private string callaza_i_sCompanyTDBFileVersion = "";
        private bool callaza_i_bSec;
        private bool callaza_i_bTransactional;
        private Hashtable callaza_i_htModuls = new Hashtable();
        private Hashtable callaza_i_htSubModuls = new Hashtable();
        private string callaza_i_sCompanyICO = "";
        private string callaza_i_sDFLicenceICO = "";
        private bool callaza_i_bRptSAPMenu;
        private Hashtable callaza_i_htRptSAPMenus = new Hashtable();
        private string callaza_i_sFormsDirectoryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Forms") + Path.DirectorySeparatorChar;
        private string callaza_i_sFormSrfExtension = ".srf";
        private string callaza_i_sFormDataSourceExtension = ".xml";
        private string callaza_i_sSqlSourceDirectoryPath = "";
        private string callaza_i_sSqlSourceExtension = ".xml";
        private string callaza_i_sMenuDirectoryPath = "";
        private string callaza_i_sMenuExtension = ".xml";
        private string callaza_i_sSchemaExtension = ".xsd";
        private string callaza_i_sRptDirectoryPath = "";
        private string callaza_i_sRptExtension = ".rpt";
        private string callaza_i_sTableMODUL = "CALLAZA_MODUL";
        private string callaza_i_sTableNAS = "CALLAZA_NAS";
        private string callaza_i_sTableNASX = "CALLAZA_NASX";
        private string callaza_i_sTableVV = "CALLAZA_VV";
        private string callaza_i_sDateFormat;
        private string callaza_i_sDateSeparator;
        private string callaza_i_sTimeFormat;
        private string callaza_i_sDecimalSeparator;
        private string callaza_i_sThousandSeparator;
        private string callaza_i_sMessage = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the segment with its name and code (the code has at least two characters, as the
        /// crypting keys need), reads the company's display settings and subscribes to the client's
        /// events. The main add-on holds the connected client and company.
        /// </summary>
        public CALLAZA_AddOn(CALLAZA_MainAddOn callaza_a_clsMainAddOn, string callaza_a_sAddOnName, string callaza_a_sAddOnCode)
        {
            callaza_i_clsMainAddOn = callaza_a_clsMainAddOn;
            callaza_i_sAddOnName = callaza_a_sAddOnName;
            callaza_i_sAddOnCode = callaza_a_sAddOnCode;
            CALLAZA_p_MessagesLng = callaza_i_sMessagesLng;

            callaza_i_clsBussiness = new CALLAZA_Bussiness(this);
            CALLAZA_m_HandleVseobecneNastavenia();

            CALLAZA_p_SboApplication.ItemEvent += CALLAZA_m_SboApplication_ItemEvent;
            CALLAZA_p_SboApplication.MenuEvent += CALLAZA_m_SboApplication_MenuEvent;
            CALLAZA_p_SboApplication.FormDataEvent += CALLAZA_m_SboApplication_FormDataEvent;
            CALLAZA_p_SboApplication.RightClickEvent += CALLAZA_m_SboApplication_RightClickEvent;
        }

        #endregion

        #region Properties - main add-on, client and company

        public CALLAZA_MainAddOn CALLAZA_p_MainAddOn
        {
            get { return callaza_i_clsMainAddOn; }
        }

        public SAPbouiCOM.Application CALLAZA_p_SboApplication
        {
            get { return callaza_i_clsMainAddOn.CALLAZA_p_Application; }
        }

        public SAPbobsCOM.Company CALLAZA_p_SboCompany
        {
            get { return callaza_i_clsMainAddOn.CALLAZA_p_SboCompany; }
        }

        /// <summary>
        /// "DEBUGDF" (any case) makes the forms log every event to CALLAZA_p_LogDEBUGDF.
        /// </summary>
        public string CALLAZA_p_ApplicationMode
        {
            get { return callaza_i_clsMainAddOn.CALLAZA_p_ApplicationMode; }
        }

        public StreamWriter CALLAZA_p_LogDEBUGDF
        {
            get { return callaza_i_clsMainAddOn.CALLAZA_p_LogDEBUGDF; }
        }

        public string CALLAZA_p_SchemaDirectoryPath
        {
            get { return callaza_i_clsMainAddOn.CALLAZA_p_SchemaDirectoryPath; }
        }

        public string CALLAZA_p_CLCReq
        {
            get { return callaza_i_clsMainAddOn.CALLAZA_p_CLCReq; }
        }

        public CALLAZA_Bussiness CALLAZA_p_Bussiness
        {
            get { return callaza_i_clsBussiness; }
        }

        #endregion

        #region Properties - segment

        public string CALLAZA_p_AddOnName
        {
            get { return callaza_i_sAddOnName; }
        }

        /// <summary>
        /// The segment's code; the main add-on has its own.
        /// </summary>
        public string CALLAZA_p_AddOnCode
        {
            get { return callaza_i_sAddOnCode; }
        }

        /// <summary>
        /// Prefix of the names of the segment's own tables, fields, objects and procedures.
        /// </summary>
        public string CALLAZA_p_PrefixNamespace
        {
            get { return callaza_i_sPrefixNamespace; }
            set { callaza_i_sPrefixNamespace = value; }
        }

        /// <summary>
        /// A second prefix, "" when not used.
        /// </summary>
        public string CALLAZA_p_PrefixNamespace2
        {
            get { return callaza_i_sPrefixNamespace2; }
            set { callaza_i_sPrefixNamespace2 = value; }
        }

        public string CALLAZA_p_AddOnVersion
        {
            get { return callaza_i_sAddOnVersion; }
            set { callaza_i_sAddOnVersion = value; }
        }

        public string CALLAZA_p_CompanyTDBFileVersion
        {
            get { return callaza_i_sCompanyTDBFileVersion; }
            set { callaza_i_sCompanyTDBFileVersion = value; }
        }

        /// <summary>
        /// Message language, "SK", "CZ" or "EN"; the message texts follow it.
        /// </summary>
        public string CALLAZA_p_MessagesLng
        {
            get { return callaza_i_sMessagesLng; }
            set
            {
                callaza_i_sMessagesLng = value;
                CALLAZA_Lang.CALLAZA_p_MessagesLng = value;
            }
        }

        /// <summary>
        /// True when the query and text files are stored encrypted.
        /// </summary>
        public bool CALLAZA_p_Sec
        {
            get { return callaza_i_bSec; }
            set { callaza_i_bSec = value; }
        }

        /// <summary>
        /// True makes saving a matrix or a DataTable stop at the first failing row.
        /// </summary>
        public bool CALLAZA_p_Transactional
        {
            get { return callaza_i_bTransactional; }
            set { callaza_i_bTransactional = value; }
        }

        /// <summary>
        /// The segment's modules: code → "registration salt;demo Y/N".
        /// </summary>
        public Hashtable CALLAZA_p_Moduls
        {
            get { return callaza_i_htModuls; }
            set { callaza_i_htModuls = value; }
        }

        /// <summary>
        /// The segment's submodules: "module;submodule" → "registration salt;demo Y/N".
        /// </summary>
        public Hashtable CALLAZA_p_SubModuls
        {
            get { return callaza_i_htSubModuls; }
            set { callaza_i_htSubModuls = value; }
        }

        /// <summary>
        /// Company ID number, as read from the company details when they are saved.
        /// </summary>
        public string CALLAZA_p_CompanyICO
        {
            get { return callaza_i_sCompanyICO; }
            set { callaza_i_sCompanyICO = value; }
        }

        /// <summary>
        /// Company ID number of the licensee.
        /// </summary>
        public string CALLAZA_p_DFLicenceICO
        {
            get { return callaza_i_sDFLicenceICO; }
            set { callaza_i_sDFLicenceICO = value; }
        }

        public bool CALLAZA_p_RptSAPMenu
        {
            get { return callaza_i_bRptSAPMenu; }
            set { callaza_i_bRptSAPMenu = value; }
        }

        /// <summary>
        /// Report menu entries: key → "MenuItem|Father|SK|CZ|EN|Version|Pos".
        /// </summary>
        public Hashtable CALLAZA_p_RptSAPMenus
        {
            get { return callaza_i_htRptSAPMenus; }
            set { callaza_i_htRptSAPMenus = value; }
        }

        #endregion

        #region Properties - files and tables

        /// <summary>
        /// Directory of the forms' layout and data-source files, ending with a separator. It must hold
        /// the loading window's layout CALLAZA_LOAD too; by default it is the output's Forms folder,
        /// where the build puts that layout.
        /// </summary>
        public string CALLAZA_p_FormsDirectoryPath
        {
            get { return callaza_i_sFormsDirectoryPath; }
            set { callaza_i_sFormsDirectoryPath = value; }
        }

        public string CALLAZA_p_FormSrfExtension
        {
            get { return callaza_i_sFormSrfExtension; }
            set { callaza_i_sFormSrfExtension = value; }
        }

        public string CALLAZA_p_FormDataSourceExtension
        {
            get { return callaza_i_sFormDataSourceExtension; }
            set { callaza_i_sFormDataSourceExtension = value; }
        }

        public string CALLAZA_p_SqlSourceDirectoryPath
        {
            get { return callaza_i_sSqlSourceDirectoryPath; }
            set { callaza_i_sSqlSourceDirectoryPath = value; }
        }

        public string CALLAZA_p_SqlSourceExtension
        {
            get { return callaza_i_sSqlSourceExtension; }
            set { callaza_i_sSqlSourceExtension = value; }
        }

        public string CALLAZA_p_MenuDirectoryPath
        {
            get { return callaza_i_sMenuDirectoryPath; }
            set { callaza_i_sMenuDirectoryPath = value; }
        }

        public string CALLAZA_p_MenuExtension
        {
            get { return callaza_i_sMenuExtension; }
            set { callaza_i_sMenuExtension = value; }
        }

        public string CALLAZA_p_SchemaExtension
        {
            get { return callaza_i_sSchemaExtension; }
            set { callaza_i_sSchemaExtension = value; }
        }

        public string CALLAZA_p_RptDirectoryPath
        {
            get { return callaza_i_sRptDirectoryPath; }
            set { callaza_i_sRptDirectoryPath = value; }
        }

        public string CALLAZA_p_RptExtension
        {
            get { return callaza_i_sRptExtension; }
            set { callaza_i_sRptExtension = value; }
        }

        public string CALLAZA_p_TableMODUL
        {
            get { return callaza_i_sTableMODUL; }
            set { callaza_i_sTableMODUL = value; }
        }

        public string CALLAZA_p_TableNAS
        {
            get { return callaza_i_sTableNAS; }
            set { callaza_i_sTableNAS = value; }
        }

        public string CALLAZA_p_TableNASX
        {
            get { return callaza_i_sTableNASX; }
            set { callaza_i_sTableNASX = value; }
        }

        public string CALLAZA_p_TableVV
        {
            get { return callaza_i_sTableVV; }
            set { callaza_i_sTableVV = value; }
        }

        #endregion

        #region Properties - company display settings

        public string CALLAZA_p_DateFormat
        {
            get { return callaza_i_sDateFormat; }
        }

        public string CALLAZA_p_DateSeparator
        {
            get { return callaza_i_sDateSeparator; }
        }

        public string CALLAZA_p_TimeFormat
        {
            get { return callaza_i_sTimeFormat; }
        }

        public string CALLAZA_p_DecimalSeparator
        {
            get { return callaza_i_sDecimalSeparator; }
        }

        public string CALLAZA_p_ThousandSeparator
        {
            get { return callaza_i_sThousandSeparator; }
        }

        #endregion

        #region Properties - forms, menus and messages

        /// <summary>
        /// The segment's open forms by form UID.
        /// </summary>
        public Hashtable CALLAZA_p_FormsCollection
        {
            get { return callaza_i_htFormsCollection; }
        }

        /// <summary>
        /// The segment's menus by menu UID; menu events that are not the forms' are routed to them.
        /// </summary>
        public Hashtable CALLAZA_p_MenusCollection
        {
            get { return callaza_i_htMenusCollection; }
        }

        /// <summary>
        /// Advanced for every form that opens, which keeps form UIDs unique.
        /// </summary>
        public int CALLAZA_p_FormCounter
        {
            get { return callaza_i_iFormCounter; }
        }

        /// <summary>
        /// The segment's form that was activated last, or null when another form is active.
        /// </summary>
        public CALLAZA_Form CALLAZA_p_CurrentForm
        {
            get { return callaza_i_clsCurrentForm; }
        }

        /// <summary>
        /// Text of the next status-bar message.
        /// </summary>
        public string CALLAZA_p_Message
        {
            get { return callaza_i_sMessage; }
            set { callaza_i_sMessage = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows CALLAZA_p_Message on the status bar, as an error or as a success.
        /// </summary>
        public void CALLAZA_m_SetStatusBarMessage(BoMessageTime callaza_a_Time, bool callaza_a_bError)
        {
            CALLAZA_p_SboApplication.StatusBar.SetText(CALLAZA_p_Message, callaza_a_Time, callaza_a_bError ? BoStatusBarMessageType.smt_Error : BoStatusBarMessageType.smt_Success);
        }

        /// <summary>
        /// Sets the thread's culture to en-US, so numbers use "." and dates are read month first.
        /// </summary>
        public void CALLAZA_m_SetCultureInfoUS()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        /// <summary>
        /// Reads the company's date, time and number settings again, as after the general settings
        /// are saved.
        /// </summary>
        public void CALLAZA_m_HandleVseobecneNastavenia()
        {
            string callaza_l_sDateFormat = "";
            string callaza_l_sDateSeparator = "";

            callaza_i_clsBussiness.CALLAZA_m_GetDateFormat(ref callaza_l_sDateFormat, ref callaza_l_sDateSeparator);
            callaza_i_sDateFormat = callaza_l_sDateFormat;
            callaza_i_sDateSeparator = callaza_l_sDateSeparator;
            callaza_i_sTimeFormat = callaza_i_clsBussiness.CALLAZA_m_GetTimeFormat();
            callaza_i_sDecimalSeparator = callaza_i_clsBussiness.CALLAZA_m_GetDecimalSeparator();
            callaza_i_sThousandSeparator = callaza_i_clsBussiness.CALLAZA_m_GetThousandSeparator();
        }

        /// <summary>
        /// Opens the loading window of a form that is opening, with its message. Each form that
        /// opens advances the form counter here.
        /// </summary>
        public CALLAZA_LOAD CALLAZA_m_CreateLoadingForm(string callaza_a_sMessage, CALLAZA_Form callaza_a_clsParentForm)
        {
            callaza_i_iFormCounter++;
            CALLAZA_LOAD callaza_l_clsLoad = new CALLAZA_LOAD(this, "CALLAZA_LOAD", callaza_a_clsParentForm);
            callaza_l_clsLoad.CALLAZA_m_AssignSboForm();
            callaza_l_clsLoad.CALLAZA_p_sMessage = callaza_a_sMessage;
            return callaza_l_clsLoad;
        }

        /// <summary>
        /// Gives the layout XML of a form before it is loaded. The segment receives the events of
        /// every form and routes them by form UID, so the layout is loaded as it is.
        /// </summary>
        public string CALLAZA_m_AssignSboFormEvents(string callaza_a_sXml)
        {
            return callaza_a_sXml;
        }

        #endregion

        #region Event routing

        /// <summary>
        /// Item events go to the segment's form with that UID, through its modal chain first; the
        /// company details (136) and general settings (138) go through the system-form wrapper.
        /// </summary>
        private void CALLAZA_m_SboApplication_ItemEvent(string FormUID, ref ItemEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            try
            {
                CALLAZA_Form callaza_l_clsForm = (CALLAZA_Form)callaza_i_htFormsCollection[FormUID];

                if (callaza_l_clsForm == null)
                {
                    if (pVal.EventType == BoEventTypes.et_FORM_ACTIVATE && !pVal.BeforeAction)
                    {
                        callaza_i_clsCurrentForm = null;
                    }
                    if (pVal.FormTypeEx == "136" || pVal.FormTypeEx == "138")
                    {
                        if (callaza_i_clsSAPForm == null)
                        {
                            callaza_i_clsSAPForm = new CALLAZA_Form(this, "CALLAZA_SAPForm", null);
                        }
                        callaza_i_clsSAPForm.CALLAZA_m_HandleFormEvent(ref pVal, out BubbleEvent);
                    }
                    return;
                }

                if (!pVal.BeforeAction)
                {
                    if (pVal.EventType == BoEventTypes.et_FORM_ACTIVATE)
                    {
                        callaza_i_clsCurrentForm = callaza_l_clsForm;
                    }
                    else if (pVal.EventType == BoEventTypes.et_GOT_FOCUS)
                    {
                        callaza_l_clsForm.CALLAZA_p_FocusedItem = callaza_l_clsForm.CALLAZA_p_Items.CALLAZA_m_Contains(pVal.ItemUID) ? callaza_l_clsForm.CALLAZA_p_Items[pVal.ItemUID] : null;
                        callaza_l_clsForm.CALLAZA_p_FocusedMatrix = callaza_l_clsForm.CALLAZA_p_Matrixes.CALLAZA_m_Contains(pVal.ItemUID) ? callaza_l_clsForm.CALLAZA_p_Matrixes[pVal.ItemUID] : null;
                    }
                }

                if (callaza_l_clsForm.CALLAZA_m_ModalEvent(ref pVal))
                {
                    // A modal child is open: the parent does not handle the event.
                    BubbleEvent = false;
                }
                else
                {
                    callaza_l_clsForm.CALLAZA_m_HandleFormEvent(ref pVal, out BubbleEvent);
                }

                if (pVal.EventType == BoEventTypes.et_FORM_UNLOAD && !pVal.BeforeAction)
                {
                    // A modal child that unloads frees its parent.
                    callaza_l_clsForm.CALLAZA_m_ModalClose();
                    callaza_i_htFormsCollection.Remove(FormUID);
                    if (callaza_i_clsCurrentForm == callaza_l_clsForm)
                    {
                        callaza_i_clsCurrentForm = null;
                    }
                }
            }
            catch (Exception callaza_l_exc)
            {
                CALLAZA_m_ShowError(callaza_l_exc);
            }
        }

        /// <summary>
        /// The toolbar (1281-1304) and the system menus go to the current form; every other menu
        /// goes to the segment's menus.
        /// </summary>
        private void CALLAZA_m_SboApplication_MenuEvent(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            try
            {
                switch (pVal.MenuUID)
                {
                    case "1281": case "1282": case "1288": case "1289": case "1290": case "1291": case "1304":
                        if (callaza_i_clsCurrentForm != null)
                        {
                            callaza_i_clsCurrentForm.CALLAZA_m_HandleToolBarEvent(ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1283": case "1284": case "1285": case "1286": case "1287": case "1292": case "1293": case "1294":
                    case "1295": case "1296": case "1299": case "4869": case "4870":
                    case "CALLAZA_1287": case "CALLAZA_1292": case "CALLAZA_1293": case "CALLAZA_1294":
                        if (callaza_i_clsCurrentForm != null)
                        {
                            SAPbouiCOM.Form callaza_l_sboForm = callaza_i_clsCurrentForm.CALLAZA_p_SboForm;
                            callaza_i_clsCurrentForm.CALLAZA_m_HandleSysMenuEvent(ref callaza_l_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    default:
                        foreach (CALLAZA_Menu callaza_l_clsMenu in callaza_i_htMenusCollection.Values)
                        {
                            bool callaza_l_bBubble;
                            callaza_l_clsMenu.CALLAZA_m_HandleMenuEvent(ref pVal, out callaza_l_bBubble);
                            BubbleEvent = BubbleEvent && callaza_l_bBubble;
                        }
                        break;
                }
            }
            catch (Exception callaza_l_exc)
            {
                CALLAZA_m_ShowError(callaza_l_exc);
            }
        }

        private void CALLAZA_m_SboApplication_FormDataEvent(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent)
        {
            BubbleEvent = true;
            try
            {
                CALLAZA_Form callaza_l_clsForm = (CALLAZA_Form)callaza_i_htFormsCollection[BusinessObjectInfo.FormUID];
                if (callaza_l_clsForm != null)
                {
                    callaza_l_clsForm.CALLAZA_m_HandleFormDataEvent(ref BusinessObjectInfo, out BubbleEvent);
                }
            }
            catch (Exception callaza_l_exc)
            {
                CALLAZA_m_ShowError(callaza_l_exc);
            }
        }

        private void CALLAZA_m_SboApplication_RightClickEvent(ref ContextMenuInfo eventInfo, out bool BubbleEvent)
        {
            BubbleEvent = true;
            CALLAZA_Form callaza_l_clsForm = (CALLAZA_Form)callaza_i_htFormsCollection[eventInfo.FormUID];
            if (callaza_l_clsForm != null)
            {
                callaza_l_clsForm.CALLAZA_m_HandleRightClickEvent(ref eventInfo, out BubbleEvent);
            }
        }

        /// <summary>
        /// An error in a handler is shown on the status bar; the client goes on.
        /// </summary>
        private void CALLAZA_m_ShowError(Exception callaza_a_exc)
        {
            CALLAZA_p_Message = callaza_a_exc.Message;
            CALLAZA_m_SetStatusBarMessage(BoMessageTime.bmt_Short, true);
        }

        #endregion
    }
}
