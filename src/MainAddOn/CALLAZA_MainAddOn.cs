/*
 * Holds the add-on's shared runtime state as a plain settable bag. The state covers names and
 * paths, upgrade and restart flags, the segment tables, the SAP UI Application and DI Company
 * handles, a debug log writer, installation, system and hardware key numbers, and company currency
 * and country settings. The class has no logic of its own: every property is a direct get/set over
 * one field, so every reader sees whatever object was last assigned. The collection getters hand
 * out the live instances, so a caller that adds entries changes the state every other reader sees.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using CALLAZA.Base.AddOn;
using SAPbouiCOM;
using SAPbobsCOM;

namespace CALLAZA.Base.MainAddOn
{
    public class CALLAZA_MainAddOn
    {
        #region --> Private Properties

        /// <summary>
        /// Name, code and start-up path have no initializer, so they read null until set, unlike
        /// the number and currency strings further down, which start empty.
        /// </summary>
        private string    callaza_i_sAddOnName;
        private string    callaza_i_sAddOnCode;
        private string    callaza_i_sAddOnStartUpPath;

        /// <summary>
        /// The three directory paths and the callaza_i_sCLCEx and callaza_i_sCLCReq strings also
        /// start null until assigned.
        /// </summary>
        private string    callaza_i_sSchemaDirectoryPath;
        private string    callaza_i_sImagesDirectoryPath;
        private string    callaza_i_sReportsDirectoryPath;
        private string    callaza_i_sCLCEx;
        private string    callaza_i_sCLCReq;
        /// <summary>
        /// This is the only status flag that starts true; the others start false, so it stays true
        /// until some caller sets it to false.
        /// </summary>
        private bool      callaza_i_bUpgradeNotCompleted     = true;
        private bool      callaza_i_bAllSegmentsUpgraded     = false;
        private bool      callaza_i_bRestartRequired         = false;
        private bool      callaza_i_bAddOnAllOK              = false;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string    callaza_i_sAction                  = "";

        /// <summary>
        /// Untyped table: keys and values are whatever callers store, so readers must cast what
        /// they take out.
        /// </summary>
        private Hashtable callaza_i_htSegmentInfo            = new Hashtable();

        /// <summary>
        /// Created empty here, so it is never null unless a caller assigns null through the setter.
        /// </summary>
        private Dictionary<string, List<CALLAZA_Segment>> callaza_i_dctSegments = new Dictionary<string, List<CALLAZA_Segment>>();

        private SAPbouiCOM.Application                callaza_i_sboApplication;
        private SAPbobsCOM.Company                    callaza_i_sboCompany;
        /// <summary>
        /// No writer is created here; it stays null until assigned, so logging code has to set it
        /// first or check for null.
        /// </summary>
        private StreamWriter                          callaza_i_swLogDEBUGDF;

        private string                                callaza_i_sSBOInstallationNumber = "";
        private string                                callaza_i_sSBOSystemNumber = "";
        private string                                callaza_i_sSBOHardwareKeyNumber = "";

        /// <summary>
        /// Defaults to "RELEASE" when no mode is set.
        /// </summary>
        private string                                callaza_i_sApplicationMode = "RELEASE";

        private string                                callaza_i_sLocalCurrency = "";
        private string                                callaza_i_sHomeCountry = "";
        private string                                callaza_i_sSystemCurrency = "";
        private bool                                  callaza_i_bDirectRate = false;
        private bool                                  callaza_i_bFunctionality88 = false;

        #endregion


        #region --> Constructor

        /// <summary>
        /// Does no work; all state comes from the field initializers above and the setters below.
        /// </summary>
        public CALLAZA_MainAddOn() { }

        #endregion

        #region --> Properties

        public string CALLAZA_p_AddOnName
        {
            get { return callaza_i_sAddOnName; }
            set { callaza_i_sAddOnName = value;}
        }

        public string CALLAZA_p_AddOnCode
        {
            get { return callaza_i_sAddOnCode;}
            set { callaza_i_sAddOnCode = value; }
        }

        public string CALLAZA_p_AddOnStartUpPath
        {
            get { return callaza_i_sAddOnStartUpPath; }
            set { callaza_i_sAddOnStartUpPath = value; }
        }

        public string CALLAZA_p_SchemaDirectoryPath
        {
            get { return callaza_i_sSchemaDirectoryPath; }
            set { callaza_i_sSchemaDirectoryPath = value; }
        }

        public string CALLAZA_p_ImagesDirectoryPath
        {
            get { return callaza_i_sImagesDirectoryPath; }
            set { callaza_i_sImagesDirectoryPath = value; }
        }

        public string CALLAZA_p_ReportsDirectoryPath
        {
            get { return callaza_i_sReportsDirectoryPath; }
            set { callaza_i_sReportsDirectoryPath = value; }
        }

        public string CALLAZA_p_CLCEx
        {
            get { return callaza_i_sCLCEx; }
            set { callaza_i_sCLCEx = value; }
        }

        public string CALLAZA_p_CLCReq
        {
            get { return callaza_i_sCLCReq; }
            set { callaza_i_sCLCReq = value; }
        }

        public bool CALLAZA_p_UpgradeNotCompleted
        {
            get { return callaza_i_bUpgradeNotCompleted; }
            set { callaza_i_bUpgradeNotCompleted = value; }
        }

        public bool CALLAZA_p_AllSegmentsUpgraded
        {
            get { return callaza_i_bAllSegmentsUpgraded; }
            set { callaza_i_bAllSegmentsUpgraded = value; }
        }

        public bool CALLAZA_p_RestartRequired
        {
            get { return callaza_i_bRestartRequired; }
            set { callaza_i_bRestartRequired = value; }
        }

        public bool CALLAZA_p_AddOnAllOK
        {
            get { return callaza_i_bAddOnAllOK; }
            set { callaza_i_bAddOnAllOK = value; }
        }

        public string CALLAZA_p_Action
        {
            get { return callaza_i_sAction; }
            set { callaza_i_sAction = value; }
        }

        /// <summary>
        /// The setter replaces the whole table, and anyone still holding the old instance keeps
        /// seeing the old contents.
        /// </summary>
        public Hashtable CALLAZA_p_SegmentsInfo
        {
            get { return callaza_i_htSegmentInfo; }
            set { callaza_i_htSegmentInfo = value; }
        }

        /// <summary>
        /// As with the table above, assigning swaps the dictionary, while the getter returns the
        /// live instance that callers fill.
        /// </summary>
        public Dictionary<string, List<CALLAZA_Segment>> CALLAZA_p_Segments
        {
            get { return callaza_i_dctSegments; }
            set { callaza_i_dctSegments = value; }
        }

        /// <summary>
        /// Stored exactly as given; this class neither connects nor releases these COM handles.
        /// </summary>
        public SAPbouiCOM.Application CALLAZA_p_Application
        {
            get { return callaza_i_sboApplication; }
            set { callaza_i_sboApplication = value; }
        }

        public SAPbobsCOM.Company CALLAZA_p_SboCompany
        {
            get { return callaza_i_sboCompany; }
            set { callaza_i_sboCompany = value; }
        }

        public string CALLAZA_p_SBOInstallationNumber
        {
            get { return callaza_i_sSBOInstallationNumber; }
            set { callaza_i_sSBOInstallationNumber = value; }
        }

        public string CALLAZA_p_SBOSystemNumber
        {
            get { return callaza_i_sSBOSystemNumber; }
            set { callaza_i_sSBOSystemNumber = value; }
        }

        public string CALLAZA_p_SBOHardwareKeyNumber
        {
            get { return callaza_i_sSBOHardwareKeyNumber; }
            set { callaza_i_sSBOHardwareKeyNumber = value; }
        }

        public string CALLAZA_p_ApplicationMode
        {
            get { return callaza_i_sApplicationMode; }
            set { callaza_i_sApplicationMode = value; }
        }

        /// <summary>
        /// Exposes the writer itself, so callers write to it, flush it and close it directly.
        /// </summary>
        public StreamWriter CALLAZA_p_LogDEBUGDF
        {
            get { return callaza_i_swLogDEBUGDF; }
            set { callaza_i_swLogDEBUGDF = value; }
        }

        public string CALLAZA_p_LocalCurrency
        {
            get { return callaza_i_sLocalCurrency; }
            set { callaza_i_sLocalCurrency = value; }
        }

        public string CALLAZA_p_HomeCountry
        {
            get { return callaza_i_sHomeCountry; }
            set { callaza_i_sHomeCountry= value; }
        }

        public bool CALLAZA_p_DirectRate
        {
            get { return callaza_i_bDirectRate; }
            set { callaza_i_bDirectRate = value; }
        }

        public bool CALLAZA_p_Functionality88
        {
            get { return callaza_i_bFunctionality88; }
            set { callaza_i_bFunctionality88 = value; }
        }

        public string CALLAZA_p_SystemCurrency
        {
            get { return callaza_i_sSystemCurrency; }
            set { callaza_i_sSystemCurrency = value; }
        }

        #endregion

    }
}
