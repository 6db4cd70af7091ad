using System;
using System.Collections;
using System.Data;
using System.ServiceModel;
using System.Xml;
using CALLAZA.Base.AddOn;
using SAPbouiCOM;

namespace CALLAZA.Base.Form
{
    /// <summary>
    /// Base for add-on screens. It wraps one SAP form, keeps at most one modal child and one
    /// parent, and sends every UI event to overridable handlers. By default these handlers let each
    /// event bubble.
    /// </summary>
    public class CALLAZA_Form
    {
        #region PUBLIC

        #region Definition of enumerators

        public enum callaza_enum_Parse
        {
            Int,
            Int64,
            DateTime,
            Decimal,
            Double,
            Float
        }

        #endregion
        #region Properties

        /// <summary>
        /// Property - Managed modal child form.
        /// </summary>
        /// 
        public CALLAZA_Form CALLAZA_p_ModalChild
        {
            get
            {
                return callaza_i_clsModalChild;
            }
            set
            {
                callaza_i_clsModalChild = value;
            }
        }

        /// <summary>
        /// Property - Managed modal parent form.
        /// </summary>
        /// 
        public CALLAZA_Form CALLAZA_p_ModalParent
        {
            get
            {
                return callaza_i_clsModalParent;
            }
            set
            {
                callaza_i_clsModalParent = value;
            }
        }

        /// <summary>
        /// Property - Text of loading form window.
        /// </summary>
        /// 
        public string CALLAZA_p_LoadingMessage
        {
            get
            {
                // The text is read from the localized messages on every access, not cached.
                return CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_p_LoadingMessage_01");
            }
        }

        /// <summary>
        /// Property - CALLAZA_SAPForm object for loading form.
        /// </summary>
        public CALLAZA_LOAD CALLAZA_p_LoadingForm
        {
            get
            {
                return callaza_i_clsLoadingForm;
            }
            set
            {
                callaza_i_clsLoadingForm = value;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Method - Terminates the modally opened child windows.
        /// <para>bCloseSelf - Indicates whether the window itself should be closed.</para>
        /// </summary>
        /// 
        public void CALLAZA_m_ModalCloseChildren(bool bCloseSelf)
        {
            if (CALLAZA_p_ModalChild != null)
            {
                // The child reference is taken into a local and cleared before recursing. Any
                // close event raised while the child shuts down then sees no child here and does
                // not close it a second time.
                CALLAZA_Form clsModalChild = CALLAZA_p_ModalChild;
                CALLAZA_p_ModalChild = null;
                // Children are always closed with true, so the whole chain below this form is
                // closed from the deepest level upwards.
                clsModalChild.CALLAZA_m_ModalCloseChildren(true);
                if (bCloseSelf)
                {
                    // The form closes itself only when asked.
                    CALLAZA_p_SboForm.Close();
                }
                // The form is unlinked from its own parent last, so the parent's child pointer is
                // cleared only after everything below has closed.
                CALLAZA_m_ModalClose();
            }
            else
            {
                if (bCloseSelf) { CALLAZA_p_SboForm.Close(); }
                CALLAZA_m_ModalClose();
            }
        }

        /// <summary>
        /// Method - Remove from the parent object list of modal opened child forms.
        /// </summary>
        /// 
        public void CALLAZA_m_ModalClose()
        {
            // Only the parent's child pointer is cleared here. This form's own child is left
            // alone, so callers that need the chain closed go through the close-children method.
            if (CALLAZA_p_ModalParent != null)
            {
                CALLAZA_p_ModalParent.CALLAZA_p_ModalChild = null;
            }
            CALLAZA_p_ModalParent = null;
        }

        /// <summary>
        /// Method - Adds to the parent object list of modal opened child windows.
        /// </summary>
        /// 
        public void CALLAZA_m_ModalSet()
        {
            // The parent object is cast to a form. When it is not a form, the exception is
            // swallowed and the modal link is not made, which leaves the form non-modal.
            try
            {
                // The parent link is assigned before the cast result is used. If the parent is
                // null, the parent property becomes null and the next line throws into the empty
                // catch, leaving this form unlinked.
                CALLAZA_p_ModalParent = (CALLAZA_Form)CALLAZA_p_ParentObject;
                CALLAZA_p_ModalParent.CALLAZA_p_ModalChild = this;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Method - Called from the event (window) to find out if it is consequential and who should take care of them.
        /// <para>pVal - Item event</para>
        /// <returns>True if there is a modal event</returns>
        /// </summary>
        /// 
        public bool CALLAZA_m_ModalEvent(ref ItemEvent pVal)
        {
            // With no modal child open, every event is handled by this form itself (false).
            if (CALLAZA_p_ModalChild != null)
            {
                // Validate and data or matrix load events always pass through while a child is
                // open, so the parent can still load and validate its data.
                if (pVal.EventType == BoEventTypes.et_VALIDATE ||
                    pVal.EventType == BoEventTypes.et_DATASOURCE_LOAD ||
                    pVal.EventType == BoEventTypes.et_MATRIX_LOAD)
                {
                    return false;
                }
                else if (pVal.EventType == BoEventTypes.et_FORM_CLOSE ||
                 pVal.EventType == BoEventTypes.et_FORM_UNLOAD)
                {
                    // The form itself is already closing: only its children are closed here.
                    CALLAZA_m_ModalCloseChildren(false);
                    return false;
                }
                else if (pVal.EventType == BoEventTypes.et_FORM_ACTIVATE)
                {
                    CALLAZA_m_ModalSelect(false);
                    return true;
                }
                else if (pVal.EventType == BoEventTypes.et_CLICK)
                {
                    CALLAZA_m_ModalClick();
                    return true;
                }
                else
                {
                    // Every other event type is swallowed while a modal child is open, so the user
                    // cannot work in the parent.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method - Selects (activates) the parent parent window.
        /// <para>callaza_a_bSelfSelect - Indicates whether the window itself should be selected</para>
        /// </summary>
        /// 
        public void CALLAZA_m_ModalSelect(bool callaza_a_bSelfSelect)
        {
            // Re-entrancy guard. Selecting a form raises an activate event, and that event comes
            // back into this method through the modal event handler. The flag stops that nested
            // call from selecting again.
            if (callaza_i_bStopSelecting)
            {
                return;
            }
            try
            {
                if (CALLAZA_p_ModalChild != null)
                {
                    // Only the first level with a child selects itself and sets the guard. The
                    // recursive call on the child passes true, so each deeper level also selects
                    // itself before handing on to its own child.
                    if (callaza_a_bSelfSelect)
                    {
                        callaza_i_bStopSelecting = true;
                        callaza_i_sboForm.Select();
                    }
                    // The walk ends at the deepest open child, which selects itself in the else
                    // branch, so the innermost modal window ends up on top.
                    CALLAZA_p_ModalChild.CALLAZA_m_ModalSelect(true);
                }
                else
                {
                    callaza_i_sboForm.Select();
                }
            }
            finally
            {
                // The guard is cleared even if Select throws, so one failed select does not block
                // every later activate.
                callaza_i_bStopSelecting = false;
            }
        }

        /// <summary>
        /// Method - Clicking on the parent window.
        /// </summary>
        /// 
        public void CALLAZA_m_ModalClick()
        {
            if (CALLAZA_p_ModalChild != null)
            {
                CALLAZA_p_ModalChild.CALLAZA_m_ModalClick();
            }
            else
            {
                callaza_i_sboForm.Select();
            }
        }

        /// <summary>
        /// Method - LoadingForm Start SAPformu loading.
        /// <para>callaza_a_sMessage - Text of loading form window.</para>
        /// </summary>
        /// 
        public void CALLAZA_m_LoadingBegin(string callaza_a_sMessage)
        {
            // The loading window is skipped for the SAP-form wrapper and for the loading form
            // itself. A loading form that opened a loading form would recurse without end. The
            // comparison ignores case.
            if (callaza_i_sFormName.ToUpper() != "CALLAZA_SAPFORM" && callaza_i_sFormName.ToUpper() != "CALLAZA_LOAD" )
            {
                callaza_i_clsLoadingForm = CALLAZA_p_AddOn.CALLAZA_m_CreateLoadingForm(callaza_a_sMessage, this);
                // The loading form's SAP form is reached through the private field of another
                // instance, which is allowed because both belong to the same class.
                callaza_i_clsLoadingForm.callaza_i_sboForm.Visible = true;
            }
        }

        /// <summary>
        /// Method - Turn off the LoadingForm notification after loading the SAPform.
        /// </summary>
        /// 
        public void CALLAZA_m_LoadingEnd()
        {
            if (callaza_i_clsLoadingForm != null)
            {
                callaza_i_clsLoadingForm.CALLAZA_p_SboForm.Close();
            }
            // The reference is cleared even when no loading form existed, so calling this twice is
            // harmless.
            callaza_i_clsLoadingForm = null;
        }

        #endregion

        #endregion

        #region PRIVATE

        #region Constructors

        /// <summary>
        /// The constructor of the CALLAZA_Form class.
        /// </summary>
        public CALLAZA_Form(CALLAZA_AddOn callaza_a_clsAddOn, string callaza_a_sFormName, object callaza_a_ParentObject)
        {
            callaza_i_clsAddOn = callaza_a_clsAddOn;
            callaza_i_ParentObject = callaza_a_ParentObject;
            callaza_i_sFormName = callaza_a_sFormName;
            //
            CALLAZA_m_LoadingBegin(this.CALLAZA_p_LoadingMessage);
            //
            CALLAZA_m_Initialize();
            
        }

        /// <summary>
        /// Method - CALLAZA_Item class initialization.
        /// </summary>
        /// 
        private void CALLAZA_m_Initialize()
        {
            try
            {
                // The helper objects are created before anything else and each receives this form,
                // so they are never null once the constructor has finished.
                callaza_i_clsItems = new CALLAZA_Items(this);
                callaza_i_clsMatrixes = new CALLAZA_Matrixes(this);
                callaza_i_clsAdditiveValues = new CALLAZA_AdditiveValues(this);
                callaza_i_clsFormDataSupply = new CALLAZA_FormDataSupply(this);
                callaza_i_clsFormDataProcess = new CALLAZA_FormDataProcess( this);
                // The SQL source path is built from the form name, not from the UID, so every
                // instance of one form type shares the same SQL file.
                callaza_i_sSqlSourceFileName = CALLAZA_m_GetFileNameSqlSource(callaza_i_sFormName,
                                        callaza_i_clsAddOn.CALLAZA_p_SqlSourceExtension);
                // The SAP-form wrapper keeps its plain name as UID and is never added to the
                // add-on's form collection. It also gets no layout or data-source file names, so
                // it cannot be loaded from a file.
                if (callaza_i_sFormName.ToUpper() == "CALLAZA_SAPFORM")
                {
                    callaza_i_sFormUID = callaza_i_sFormName;
                }
                else
                {
                    // Every other form gets a UID made of its name plus the add-on's counter, for
                    // example "MyForm" with counter 7 gives "MyForm_7". The counter is only read
                    // here, so keeping UIDs unique depends on the add-on advancing it.
                    callaza_i_sFormUID = callaza_i_sFormName + "_" + callaza_i_clsAddOn.CALLAZA_p_FormCounter.ToString();
                    callaza_i_sFormFileNameSRF = CALLAZA_m_GetFileName(callaza_i_sFormName, callaza_i_clsAddOn.CALLAZA_p_FormSrfExtension);
                    callaza_i_sFormFileNameDS = CALLAZA_m_GetFileName(callaza_i_sFormName, callaza_i_clsAddOn.CALLAZA_p_FormDataSourceExtension);
                    // The form is registered under its UID, which is how events for that UID are
                    // routed back to this object. A UID that is already there makes the collection
                    // add fail, and the constructor then throws.
                    callaza_i_clsAddOn.CALLAZA_p_FormsCollection.Add(callaza_i_sFormUID, this);
                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        #endregion
        #region Fields

        private CALLAZA_Form callaza_i_clsModalChild;
        private CALLAZA_Form callaza_i_clsModalParent;
        /// <summary>
        /// Set only while the select chain is running, and always cleared in a finally block.
        /// </summary>
        private bool callaza_i_bStopSelecting = false;
        private CALLAZA_LOAD callaza_i_clsLoadingForm;
        private string callaza_i_sBaseFormName = "CALLAZA_Form";
        private string callaza_i_sFormName;
        private string callaza_i_sFormUID;
        private string callaza_i_sFormFileNameSRF;
        private string callaza_i_sFormFileNameDS;
        /// <summary>
        /// Stays empty only until initialisation sets it.
        /// </summary>
        private string callaza_i_sSqlSourceFileName = "";
        private CALLAZA_AddOn callaza_i_clsAddOn;
        private CALLAZA_Item callaza_i_clsFocusedItem;
        private CALLAZA_Matrix callaza_i_clsFocusedMatrix;
        private SAPbouiCOM.Form callaza_i_sboForm;
        private object callaza_i_ParentObject;
        /// <summary>
        /// Each form keeps its own caller form.
        /// </summary>
        private CALLAZA_Form callaza_i_clsCallerForm;
        private CALLAZA_Items callaza_i_clsItems;
        private CALLAZA_Matrixes callaza_i_clsMatrixes;
        private CALLAZA_AdditiveValues callaza_i_clsAdditiveValues;
        private CALLAZA_FormDataSupply callaza_i_clsFormDataSupply;
        private CALLAZA_FormDataProcess callaza_i_clsFormDataProcess;
        private string callaza_i_sErrMsg = string.Empty;
        #endregion
        #region Properties

        /// <summary>
        /// Property - Returns the name of the sqlSourceFormName and is used as a parameter in the massage.
        /// </summary>
        /// 
        public string CALLAZA_p_FormName
        {
            get
            {
                return callaza_i_sFormName;
            }
        }

        public string CALLAZA_p_FormUID
        {
            get
            {
                return callaza_i_sFormUID;
            }
        }

        public string CALLAZA_p_FormFileNameSRF
        {
            get
            {
                return callaza_i_sFormFileNameSRF;
            }
        }

        public string CALLAZA_p_FormFileNameDS
        {
            get
            {
                return callaza_i_sFormFileNameDS;
            }
        }

        /// <summary>
        /// Property - DataSet view of the SQL text using the Grid.
        /// </summary>
        /// 
        public string CALLAZA_p_SqlSourceFileName
        {
            get
            {
                return callaza_i_sSqlSourceFileName;
            }
        }

        /// <summary>
        /// Property - Returns the add-on environment.
        /// </summary>
        /// 
        public virtual CALLAZA_AddOn CALLAZA_p_AddOn
        {
            get
            {
                return callaza_i_clsAddOn;
            }
        }

        /// <summary>
        /// Property - Returns the business environment.
        /// </summary>
        /// 
        public virtual CALLAZA.Base.Bussiness.CALLAZA_Bussiness CALLAZA_p_Bussiness
        {
            get
            {
                return callaza_i_clsAddOn.CALLAZA_p_Bussiness;
            }
        }

        /// <summary>
        /// Property - FocusedItem - The last focused item in the form.
        /// </summary>
        /// 
        public CALLAZA_Item CALLAZA_p_FocusedItem
        {
            get
            {
                return callaza_i_clsFocusedItem;
            }
            set
            {
                callaza_i_clsFocusedItem = value;
            }
        }

        /// <summary>
        /// Property - FocusedMatrix - The last focused matrix in the form.
        /// </summary>
        /// 
        public CALLAZA_Matrix CALLAZA_p_FocusedMatrix
        {
            get
            {
                return callaza_i_clsFocusedMatrix;
            }
            set
            {
                callaza_i_clsFocusedMatrix = value;
            }
        }

        /// <summary>
        /// Property - SAP form object.
        /// </summary>
        /// 
        public SAPbouiCOM.Form CALLAZA_p_SboForm
        {
            get
            {
                return callaza_i_sboForm;
            }
        }

        /// <summary>
        /// Property - SAP Business One application interface.
        /// </summary>
        /// 
        public SAPbouiCOM.Application CALLAZA_p_SboApplication
        {
            get
            {
                return callaza_i_clsAddOn.CALLAZA_p_SboApplication;
            }
        }

        /// <summary>
        /// Property - Company SAP Business One.
        /// </summary>
        /// 
        public SAPbobsCOM.Company CALLAZA_p_SboCompany
        {
            get
            {
                return callaza_i_clsAddOn.CALLAZA_p_SboCompany;
            }
        }

        /// <summary>
        /// Property - Vracia ParentObject formularu.
        /// </summary>
        /// 
        public object CALLAZA_p_ParentObject
        {
            get
            {
                return callaza_i_ParentObject;
            }
        }

        /// <summary>
        /// Property - Form that invoked the current form.
        /// </summary>
        /// 
        public CALLAZA_Form CALLAZA_p_CallerForm
        {
            get
            {
                return callaza_i_clsCallerForm;
            }
            set
            {
                callaza_i_clsCallerForm = value;
            }
        }

        /// <summary>
        /// Property - List of items managed by the Item manager.
        /// </summary>
        /// 
        public CALLAZA_Items CALLAZA_p_Items
        {
            get
            {
                return callaza_i_clsItems;
            }
        }

        /// <summary>
        /// Property - List of matrix managed by the Item manager.
        /// </summary>
        /// 
        public CALLAZA_Matrixes CALLAZA_p_Matrixes
        {
            get
            {
                return callaza_i_clsMatrixes;
            }
        }

        /// <summary>
        /// Property - Property is used to store additional customer values in the application processing.
        /// </summary>
        /// 
        public CALLAZA_AdditiveValues CALLAZA_p_AdditiveValues
        {
            get
            {
                return callaza_i_clsAdditiveValues;
            }
        }

        /// <summary>
        /// Property - DataSupply functional class for the form.
        /// </summary>
        /// 
        public CALLAZA_FormDataSupply CALLAZA_p_FormDataSupply
        {
            get
            {
                return callaza_i_clsFormDataSupply;
            }
        }

        /// <summary>
        /// Property - DataProcess functional class for the form.
        /// </summary>
        /// 
        public CALLAZA_FormDataProcess CALLAZA_p_FormDataProcess
        {
            get
            {
                return callaza_i_clsFormDataProcess;
            }
        }

        /// <summary>
        /// Property - Returns the Primary Key Fields item, if the Items collection contains one such item.
        /// </summary>
        /// 
        public CALLAZA_Item CALLAZA_p_PrimaryKeyItem
        {
            get
            {
                return callaza_i_clsItems.CALLAZA_p_PrimaryKeyItem;
            }
        }

        /// <summary>
        /// Property - Returns the Foreign Key Fields Items item, if the Items collection contains one such item.
        /// </summary>
        /// 
        public CALLAZA_Items CALLAZA_p_ForeignKeysItems
        {
            get
            {
                return callaza_i_clsItems.CALLAZA_p_ForeignKeyItems;
            }
        }

        /// <summary>
        /// Property - Returns the Mandatory Fields Items item if the Items collection contains one such item.
        /// </summary>
        /// 
        public CALLAZA_Items CALLAZA_p_MandatoryItems
        {
            get
            {
                return callaza_i_clsItems.CALLAZA_p_MandatoryItems;
            }
        }

        /// <summary>
        /// Property - Returns the Items Changed Items item, if the Items collection contains one such item.
        /// </summary>
        /// 
        public CALLAZA_Items CALLAZA_p_ItemsChanged
        {
            get
            {
                return callaza_i_clsItems.CALLAZA_p_ItemsChanged;
            }
        }
        #endregion

        #region Methods

       #region Handlers
        /// <summary>
        /// Method - Assign custom SAP window.
        /// </summary>
        ///
        public void CALLAZA_m_AssignSboForm()
        {
            try
            {
                // The layout file is read and its form uid attribute is replaced with this
                // instance's UID, so the batch loads a new form under the UID the events are
                // routed by.
                string callaza_l_sXml = CALLAZA_m_GetXmlString(callaza_i_sFormFileNameSRF);
                // The add-on may rewrite the XML to attach event handling before it is loaded. Its
                // result replaces the string.
                callaza_l_sXml = callaza_i_clsAddOn.CALLAZA_m_AssignSboFormEvents(callaza_l_sXml);

                try
                {
                    // LoadBatchActions takes the string by ref. Failures are rethrown with the
                    // layout file path so the faulty file can be found.
                    callaza_i_clsAddOn.CALLAZA_p_SboApplication.LoadBatchActions(ref callaza_l_sXml);
                }
                catch (Exception exc)
                {
                    throw new Exception("CALLAZA_ERROR :: LoadBatchActions {" + callaza_i_sFormFileNameSRF + " -> " + exc.Message + "} ");
                }
                //
                callaza_i_sboForm = callaza_i_clsAddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_i_sFormUID);
                //
                CALLAZA_m_WrapSboItems(callaza_i_sboForm);
                //
                if (CALLAZA_p_FormName != "CALLAZA_LOAD")
                {
                    new CALLAZA.Base.FormDataSourceGenerator.CALLAZA_FormDataSourceGenerator(this).CALLAZA_m_GenerateFormDataSources();
                }
                //
                CALLAZA_m_FormLoadEvent();
                //
                callaza_i_sboForm.Visible = true;
            }
            catch (Exception exc)
            {
                // On any failure the message is shown, the half-built form is closed if it was
                // found, and the exception is rethrown.
                System.Windows.Forms.MessageBox.Show(exc.Message);
                if (callaza_i_sboForm != null) { callaza_i_sboForm.Close(); }
                throw exc;
            }
            finally
            {
                // The loading window is closed on both success and failure.
                CALLAZA_m_LoadingEnd(); 
            }

        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        ///
        internal void CALLAZA_m_HandleToolBarEvent(ref MenuEvent pVal, out bool BubbleEvent)
        {
            try
            {
                // Menu UIDs other than those listed bubble without any handler being called.
                switch (pVal.MenuUID)
                {
                    case "1281": // Find
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RecordFind_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RecordFind_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1282": // Add
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RecordAdd_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RecordAdd_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1290": // First
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RecordFirst_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RecordFirst_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1289": // Previous
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RecordPrevious_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RecordPrevious_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1288": // Next
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RecordNext_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RecordNext_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1291": // Last
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RecordLast_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RecordLast_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1304": // Refresh
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RefreshRecord_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RefreshRecord_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    default:
                        BubbleEvent = true;
                        break;

                }
            }
            catch (Exception exc)
            {
                throw new Exception("CALLAZA_Form :: HandleToolBarEvent :: " + exc.Message);
            }
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        internal void CALLAZA_m_HandleSysMenuEvent(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            try
            {
                switch (pVal.MenuUID)
                {
                    // Each row and duplicate action also accepts a "CALLAZA_" prefixed UID, so the
                    // add-on's own menu entries reach the same handlers.
                    case "1287": // Duplicate
                    case "CALLAZA_1287":
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_Duplicate_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_Duplicate_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1292": // Add Row
                    case "CALLAZA_1292":
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RowAdd_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RowAdd_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1293": // Delete Row
                    case "CALLAZA_1293":
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RowDelete_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RowDelete_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1294": // Duplicate Row
                    case "CALLAZA_1294":
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_RowDuplicate_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RowDuplicate_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1283": // Remove
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_Remove_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_Remove_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1284": // Cancel
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_Cancel_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_Cancel_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1285": // Restore
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_Restore_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_Restore_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1286": // Close
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_Close_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_Close_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1295": // Copy From Cell Above
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_CopyFromCellAbove_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_CopyFromCellAbove_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1296": // Copy From Cell Below
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_CopyFromCellBelow_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_CopyFromCellBelow_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "1299": // Close Row
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_CloseRow_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_CloseRow_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "4869": // Sort Table
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_SortTable_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_SortTable_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                    case "4870": // Grid Filter
                        if (pVal.BeforeAction)
                        {
                            CALLAZA_m_GridFilter_BeforeActionTRUE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_GridFilter_BeforeActionFALSE(ref callaza_a_sboForm, ref pVal, out BubbleEvent);
                        }
                        break;
                   default:
                        BubbleEvent = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                throw new Exception("CALLAZA_Form :: HandleSystemMenuEvent :: " + exc.Message);
            }
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        internal void CALLAZA_m_HandleFormEvent(ref ItemEvent pVal, out bool BubbleEvent)
        {
            try
            {
                // Debug mode is matched without regard to case. Each event is then shown briefly
                // on the status bar and written as one tab-separated line to the debug log.
                if(callaza_i_clsAddOn.CALLAZA_p_ApplicationMode.ToUpper() == "DEBUGDF")
                {
                    callaza_i_clsAddOn.CALLAZA_p_Message = "FormUID: " + pVal.FormUID + ", Item: " + pVal.ItemUID + ", ItemEvent : " + pVal.EventType;
                    callaza_i_clsAddOn.CALLAZA_m_SetStatusBarMessage(BoMessageTime.bmt_Short, false);
                    // The timestamp uses invariant formatting, so log lines look the same whatever
                    // the user's culture.
                    string s = System.DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) +  "\t";
                    s += callaza_i_clsAddOn.CALLAZA_p_AddOnCode +  "\t";
                    s += ("Item Event".PadRight(16)) + "\t";
                    // Padding only lines up the columns. Longer values are not cut, so a long
                    // value can push the later columns out of line.
                    s += (pVal.EventType.ToString().PadRight(20)) + "\t";
                    s += (pVal.BeforeAction.ToString().PadRight(5)) + "\t";
                    s += (pVal.ActionSuccess.ToString().PadRight(5)) + "\t";
                    s += (pVal.FormTypeEx.PadRight(20)) + "\t";
                    s += (pVal.FormTypeCount.ToString().PadRight(2)) + "\t";
                    s += (pVal.ItemUID.PadRight(10)) + "\t";
                    s += (pVal.ColUID.PadRight(10)) + "\t";
                    s += (pVal.Row.ToString().PadRight(3)) + "\t";
                    s += (pVal.FormUID.PadRight(15)) + "\t";
                    s += pVal.FormMode.ToString();
                    callaza_i_clsAddOn.CALLAZA_p_LogDEBUGDF.WriteLine(s);
                    // The log is flushed after each line, so entries survive if the client stops.
                    callaza_i_clsAddOn.CALLAZA_p_LogDEBUGDF.Flush();
                }
                switch (pVal.EventType)
                {
                    case BoEventTypes.et_ALL_EVENTS:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_ALL_EVENTS_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_ALL_EVENTS_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_CLICK:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_CLICK_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_CLICK_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_COMBO_SELECT:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_COMBO_SELECT_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_COMBO_SELECT_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_DOUBLE_CLICK:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_DOUBLE_CLICK_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_DOUBLE_CLICK_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_ACTIVATE:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_ACTIVATE_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_ACTIVATE_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_CLOSE:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_CLOSE_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_CLOSE_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_DEACTIVATE:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_DEACTIVATE_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_DEACTIVATE_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_KEY_DOWN:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_KEY_DOWN_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_KEY_DOWN_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_LOAD:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_LOAD_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_LOAD_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_MENU_HILIGHT:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_MENU_HILIGHT_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_MENU_HILIGHT_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_RESIZE:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_RESIZE_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_RESIZE_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_UNLOAD:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_UNLOAD_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_UNLOAD_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_GOT_FOCUS:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_GOT_FOCUS_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_GOT_FOCUS_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_ITEM_PRESSED:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_ITEM_PRESSED_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            // After the press has happened, form types "138" and "136" are handled
                            // first. The overridable handler then still runs for them.
                            if (pVal.FormTypeEx == "138") { CALLAZA_m_HandleForm138(pVal); }
                            else if (pVal.FormTypeEx == "136") { CALLAZA_m_HandleForm136(pVal); }
                            CALLAZA_m_ITEM_PRESSED_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_KEY_DOWN:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_KEY_DOWN_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_KEY_DOWN_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_LOST_FOCUS:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_LOST_FOCUS_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_LOST_FOCUS_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_MATRIX_COLLAPSE_PRESSED:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_MATRIX_COLLAPSE_PRESSED_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_MATRIX_COLLAPSE_PRESSED_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_MATRIX_LINK_PRESSED:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_MATRIX_LINK_PRESSED_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_MATRIX_LINK_PRESSED_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_MENU_CLICK:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_MENU_CLICK_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_MENU_CLICK_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_VALIDATE:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_VALIDATE_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_VALIDATE_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_CHOOSE_FROM_LIST:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_CHOOSE_FROM_LIST_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_CHOOSE_FROM_LIST_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_RIGHT_CLICK:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_RIGHT_CLICK_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_RIGHT_CLICK_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_MATRIX_LOAD:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_MATRIX_LOAD_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_MATRIX_LOAD_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_DATASOURCE_LOAD:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_DATASOURCE_LOAD_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_DATASOURCE_LOAD_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_PICKER_CLICKED:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_PICKER_CLICKED_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_PICKER_CLICKED_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_GRID_SORT:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_GRID_SORT_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_GRID_SORT_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_UDO_FORM_BUILD:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_UDO_FORM_BUILD_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_UDO_FORM_BUILD_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_UDO_FORM_OPEN:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_UDO_FORM_OPEN_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_UDO_FORM_OPEN_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_VISIBLE:
                        if (pVal.Before_Action)
                        {
                            CALLAZA_m_FORM_VISIBLE_BeforeActionTRUE(ref pVal, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_VISIBLE_BeforeActionFALSE(ref pVal, out BubbleEvent);
                        }
                        break;
                    default:
                        BubbleEvent = true;
                        break;
                }

            }
            catch (Exception exc)
            {
                // Handler errors are rethrown with only their message, so the original stack trace
                // is lost.
                throw new Exception("CALLAZA_Form :: HandleFormEvent :: " + exc.Message);
            }
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        internal void CALLAZA_m_HandleFormDataEvent(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent)
        {
            try
            {
                if(callaza_i_clsAddOn.CALLAZA_p_ApplicationMode.ToUpper() == "DEBUGDF")
                {
                    callaza_i_clsAddOn.CALLAZA_p_Message = "FormUID: " + BusinessObjectInfo.FormUID + ", FormDataEvent : " + BusinessObjectInfo.EventType;
                    callaza_i_clsAddOn.CALLAZA_m_SetStatusBarMessage(BoMessageTime.bmt_Short, false);
                    string s = System.DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "\t";
                    s += callaza_i_clsAddOn.CALLAZA_p_AddOnCode +  "\t";
                    s += ("FormData Event".PadRight(16)) + "\t";
                    s += (BusinessObjectInfo.EventType.ToString().PadRight(20)) + "\t";
                    s += (BusinessObjectInfo.BeforeAction.ToString().PadRight(5)) + "\t";
                    s += (BusinessObjectInfo.ActionSuccess.ToString().PadRight(5)) + "\t";
                    s += (BusinessObjectInfo.FormTypeEx.PadRight(20)) + "\t";
                    s += ("Obj. Type=" + BusinessObjectInfo.Type + "; " + BusinessObjectInfo.ObjectKey) + "\t";
                    // Empty placeholder columns keep this line's field positions the same as in
                    // item-event lines.
                    s +=("") + "\t";
                    s +=("") + "\t";
                    s +=("") + "\t";
                    s += BusinessObjectInfo.FormUID;
                    callaza_i_clsAddOn.CALLAZA_p_LogDEBUGDF.WriteLine(s);
                    callaza_i_clsAddOn.CALLAZA_p_LogDEBUGDF.Flush();
                }
                switch (BusinessObjectInfo.EventType)
                {
                    case BoEventTypes.et_FORM_DATA_ADD:
                        if (BusinessObjectInfo.BeforeAction)
                        {
                            CALLAZA_m_FORM_DATA_ADD_BeforeActionTRUE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_DATA_ADD_BeforeActionFALSE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_DATA_DELETE:
                        if (BusinessObjectInfo.BeforeAction)
                        {
                            CALLAZA_m_FORM_DATA_DELETE_BeforeActionTRUE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_DATA_DELETE_BeforeActionFALSE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_DATA_LOAD:
                        if (BusinessObjectInfo.BeforeAction)
                        {
                            CALLAZA_m_FORM_DATA_LOAD_BeforeActionTRUE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_DATA_LOAD_BeforeActionFALSE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        break;
                    case BoEventTypes.et_FORM_DATA_UPDATE:
                        if (BusinessObjectInfo.BeforeAction)
                        {
                            CALLAZA_m_FORM_DATA_UPDATE_BeforeActionTRUE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        else
                        {
                            CALLAZA_m_FORM_DATA_UPDATE_BeforeActionFALSE(ref BusinessObjectInfo, out BubbleEvent);
                        }
                        break;
                    default:
                        BubbleEvent = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                // The message prefix is the same text as in the item-event dispatcher.
                throw new Exception("CALLAZA_Form :: HandleFormEvent :: " + exc.Message);
            }
        }

        internal void CALLAZA_m_HandleRightClickEvent(ref ContextMenuInfo ContextMenuInfo, out bool BubbleEvent)
        {
            
            // The result is set before the try, so the event still bubbles if the handler throws.
            BubbleEvent = true;
            try
            {
                if (callaza_i_clsAddOn.CALLAZA_p_ApplicationMode.ToUpper() == "DEBUGDF")
                {
                    callaza_i_clsAddOn.CALLAZA_p_Message = "FormUID: " + ContextMenuInfo.FormUID + ", RightClickEvent : " + ContextMenuInfo.EventType;
                    callaza_i_clsAddOn.CALLAZA_m_SetStatusBarMessage(BoMessageTime.bmt_Short, false);
                    string s = System.DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "\t";
                    s +=  callaza_i_clsAddOn.CALLAZA_p_AddOnCode +  "\t";
                    s +=  ("RightClick Event".PadRight(16)) + "\t";
                    s +=  (ContextMenuInfo.EventType.ToString().PadRight(20)) + "\t";
                    s +=  (ContextMenuInfo.BeforeAction.ToString().PadRight(5)) + "\t";
                    s +=  ("".PadRight(5)) + "\t";
                    s +=  ("".PadRight(20)) + "\t";
                    s +=  ("".PadRight(2)) + "\t";
                    s +=  (ContextMenuInfo.ItemUID.PadRight(10)) + "\t";
                    s += (ContextMenuInfo.ColUID.PadRight(10)) + "\t";
                    s +=  (ContextMenuInfo.Row.ToString().PadRight(3)) + "\t";
                    s += ContextMenuInfo.FormUID.PadRight(15);
                    callaza_i_clsAddOn.CALLAZA_p_LogDEBUGDF.WriteLine(s);
                    callaza_i_clsAddOn.CALLAZA_p_LogDEBUGDF.Flush();
                }
                if (ContextMenuInfo.BeforeAction)
                {
                    CALLAZA_m_RIGHT_CLICK_BeforeActionTRUE(ref ContextMenuInfo, out BubbleEvent);
                }
                else
                {
                    CALLAZA_m_RIGHT_CLICK_BeforeActionFALSE(ref ContextMenuInfo, out BubbleEvent);
                }
            }
            catch
            {
                return;
            }
        }

      #endregion
         #region Manage CTX menu  
        /// <summary>
        /// Method - Creates a new menu in context menu.
        /// <para>callaza_a_sMenuUID - MenuUID</para>
        /// <para>callaza_a_sString - Menu text</para>
        /// <para>callaza_a_bEnabled - Menu is enabled/disabled.</para>
        /// </summary>
        public void CALLAZA_m_CreateContextMenu(string callaza_a_sMenuUID, string callaza_a_sString, bool callaza_a_bEnabled)
        {

            try
            {
                var clsMenuCreationParams = (MenuCreationParams)CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_MenuCreationParams);
                clsMenuCreationParams.Type = BoMenuType.mt_STRING;
                clsMenuCreationParams.UniqueID = callaza_a_sMenuUID;
                clsMenuCreationParams.String = callaza_a_sString;
                clsMenuCreationParams.Enabled = callaza_a_bEnabled;
                // New entries are added under menu "1280". A UID that already exists makes AddEx
                // throw, which is rethrown with this method's name.
                CALLAZA_p_SboApplication.Menus.Item("1280").SubMenus.AddEx(clsMenuCreationParams);
            }
            catch (Exception exc)
            {
                throw new Exception("CALLAZA_Form :: CALLAZA_m_CreateContextMenu :: " + exc.Message);
            }
            
        }

        /// <summary>
        /// Method - Modifies the menu in context menu.
        /// <para>callaza_a_sMenuUID - MenuUID</para>
        /// <para>callaza_a_bEnabled - Menu is enabled/disabled.</para>
        /// </summary>
        public void CALLAZA_m_ModifyContextMenu(string callaza_a_sMenuUID, bool callaza_a_bEnabled)
        {
            try
            {
                // Changing or removing an unknown menu is silently ignored.
                CALLAZA_p_SboApplication.Menus.Item(callaza_a_sMenuUID).Enabled = callaza_a_bEnabled;
            }
            catch
            {
                return;
            }
            
        }

        /// <summary>
        /// Method - Removes a menu from a context menu.
        /// <para>callaza_a_sMenuUID - MenuUID</para>
        /// </summary>
        public void CALLAZA_m_RemoveContextMenu(string callaza_a_sMenuUID)
        {
            try
            {
                CALLAZA_p_SboApplication.Menus.RemoveEx(callaza_a_sMenuUID);
            }
            catch
            {
                return;
            }
        }


        #endregion

        /// <summary>
        /// Method - Switches the form to Add mode.
        /// </summary>
        /// 
        public void CALLAZA_m_ModeAdd()
        {
            // Mode setters act on this instance's form, which must already be assigned.
            callaza_i_sboForm.Mode = BoFormMode.fm_ADD_MODE;
        }

        /// <summary>
        /// Method - Switches the form to Edit Mode.
        /// </summary>
        /// 
        public void CALLAZA_m_ModeEdit()
        {
            callaza_i_sboForm.Mode = BoFormMode.fm_EDIT_MODE;
        }

        /// <summary>
        /// Method - Switches the form to the Find Mode.
        /// </summary>
        /// 
        public void CALLAZA_m_ModeFind()
        {
            callaza_i_sboForm.Mode = BoFormMode.fm_FIND_MODE;
        }

        /// <summary>
        /// Method - Switches the form to OK Mode.
        /// </summary>
        /// 
        public void CALLAZA_m_ModeOk()
        {
            callaza_i_sboForm.Mode = BoFormMode.fm_OK_MODE;
        }

        /// <summary>
        /// Method - Switches the form to Print Mode.
        /// </summary>
        /// 
        public void CALLAZA_m_ModePrint()
        {
            callaza_i_sboForm.Mode = BoFormMode.fm_PRINT_MODE;
        }

        /// <summary>
        /// Method - Switches the form to Update Mode.
        /// </summary>
        /// 
        public void CALLAZA_m_ModeUpdate()
        {
            callaza_i_sboForm.Mode = BoFormMode.fm_UPDATE_MODE;
        }

        /// <summary>
        /// Method - Switches the form to View Mode.
        /// </summary>
        /// 
        public void CALLAZA_m_ModeView()
        {
            callaza_i_sboForm.Mode = BoFormMode.fm_VIEW_MODE;
        }

        /// <summary>
        /// Method - Converts a string to a DateTime value.
        /// <para>callaza_a_sValue - The string to convert to a DateTime value.</para>
        /// <returns>DateTime - The value of the DateTime type.</returns>
        /// </summary>
        /// 
        public System.DateTime CALLAZA_m_ParseDateTime(string callaza_a_sValue)
        {
            return (System.DateTime)(CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.DateTime) ?? default(System.DateTime));
        }

        /// <summary>
        /// Method - Converts a string to a Decimal value.
        /// <para>callaza_a_sValue - The string to convert to a Decimal value.</para>
        /// <returns>Decimal - The value of the Decimal type.</returns>
        /// </summary>
        /// 
        public decimal CALLAZA_m_ParseDecimal(string callaza_a_sValue)
        {
            return (decimal)CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Decimal);
        }

        /// <summary>
        /// Method - Converts a string to a Double value.
        /// <para>callaza_a_sValue - The string to convert to a Double value.</para>
        /// <returns>Double - The value of the Double type.</returns>
        /// </summary>
        /// 
        public double CALLAZA_m_ParseDouble(string callaza_a_sValue)
        {
            return (double)CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Double);
        }

        /// <summary>
        /// Method - Converts a string to a Float value.
        /// <para>callaza_a_sValue - The string to convert to a Float value.</para>
        /// <returns>Float - The value of the Float type.</returns>
        /// </summary>
        /// 
        public float CALLAZA_m_ParseFloat(string callaza_a_sValue)
        {
            return (float)CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Float);
        }

        /// <summary>
        /// Method - Converts a string to an Int value.
        /// <para>callaza_a_sValue - The string to convert to an Int value.</para>
        /// <returns>Int - The value of the Int type.</returns>
        /// </summary>
        /// 
        public int CALLAZA_m_ParseInt(string callaza_a_sValue)
        {
            return (int)CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Int);
        }

        /// <summary>
        /// Method - Converts a string to an Int64 value.
        /// <para>callaza_a_sValue - The string to convert to an Int64 value.</para>
        /// <returns>Int64 - The value of the Int64 type.</returns>
        /// </summary>
        /// 
        public Int64 CALLAZA_m_ParseInt64(string callaza_a_sValue)
        {
            return (Int64)CALLAZA_m_ParseValue(callaza_a_sValue, callaza_enum_Parse.Int64);
        }

        /// <summary>
        /// Method - Converts a string to a value with the specified data type.
        /// <para>callaza_a_sValue - A string to convert.</para>
        /// <para>callaza_a_enumParse - Enumerator of Parse conversion types.</para>
        /// <returns>Object - If you succeed, return the converted value as object.</returns>
        /// </summary>
        /// 
        public object CALLAZA_m_ParseValue(string callaza_a_sValue, callaza_enum_Parse callaza_a_enumParse)
        {
            object clsReturnValue = null;
            string callaza_l_sTypeParseName = "";
            try
            {
                // The culture is switched to US before parsing, so decimal points and date formats
                // follow US rules, not the user's locale. For example, "1,5" is not read as one
                // and a half.
                CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                switch (callaza_a_enumParse)
                {
                    case callaza_enum_Parse.DateTime:
                        callaza_l_sTypeParseName = callaza_enum_Parse.DateTime.ToString();
                        // An empty string gives null for DateTime; the DateTime helper turns it
                        // into the default date, as the number types return zero for empty input.
                        if (callaza_a_sValue != string.Empty)
                        {
                            // Only an exactly empty string is treated as empty. Whitespace goes to
                            // Parse and fails, and a null value also goes to Parse.
                            clsReturnValue = System.DateTime.Parse(callaza_a_sValue);
                        }
                        else
                        {
                            clsReturnValue = null;
                        }
                        break;
                    case callaza_enum_Parse.Decimal:
                        callaza_l_sTypeParseName = callaza_enum_Parse.Decimal.ToString();
                        if (callaza_a_sValue != string.Empty)
                        {
                            clsReturnValue = decimal.Parse(callaza_a_sValue);
                        }
                        else
                        {
                            clsReturnValue = (decimal)0;
                        }
                        break;
                    case callaza_enum_Parse.Double:
                        callaza_l_sTypeParseName = callaza_enum_Parse.Double.ToString();
                        if (callaza_a_sValue != string.Empty)
                        {
                            clsReturnValue = double.Parse(callaza_a_sValue);
                        }
                        else
                        {
                            clsReturnValue = (double)0;
                        }
                        break;
                    case callaza_enum_Parse.Float:
                        callaza_l_sTypeParseName = callaza_enum_Parse.Float.ToString();
                        if (callaza_a_sValue != string.Empty)
                        {
                            clsReturnValue = float.Parse(callaza_a_sValue);
                        }
                        else
                        {
                            clsReturnValue = (float)0;
                        }
                        break;
                    case callaza_enum_Parse.Int:
                        callaza_l_sTypeParseName = callaza_enum_Parse.Int.ToString();
                        if (callaza_a_sValue != string.Empty)
                        {
                            clsReturnValue = int.Parse(callaza_a_sValue);
                        }
                        else
                        {
                            clsReturnValue = 0;
                        }
                        break;
                    case callaza_enum_Parse.Int64:
                        callaza_l_sTypeParseName = callaza_enum_Parse.Int64.ToString();
                        if (callaza_a_sValue != string.Empty)
                        {
                            clsReturnValue = Int64.Parse(callaza_a_sValue);
                        }
                        else
                        {
                            clsReturnValue = (Int64)0;
                        }
                        // An enum value not handled here leaves the result null without an error.
                        break;
                }
            }
            catch (Exception exc)
            {
                // Any parse failure is reported with a localized text in which %par1% is replaced
                // by the input and %par2% by the target type name. The original message is
                // appended at the end.
                string callaza_l_sErrMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_ParseValue_01");
                callaza_l_sErrMsg = callaza_l_sErrMsg.Replace("%par1%", callaza_a_sValue)
                    .Replace("%par2%", callaza_l_sTypeParseName);

                throw new Exception(callaza_l_sErrMsg + exc.Message);
            }
            return clsReturnValue;
        }

        /// <summary>
        /// Method - Loads a ValidValues[DataBase] custom value set into the ComboBox item.
        /// <para>callaza_a_sboComboBox - Combobox object</para>
        /// <para>callaza_a_sSelect - Select</para>
        /// <para>callaza_a_bClearBefore - Specifies whether the combo box in the validValues collection is to be emptied before loading a custom value set.</para>
        /// </summary>
        /// 
        public void CALLAZA_m_SetItemValidValuesDB(ComboBox callaza_a_sboComboBox, string callaza_a_sSelect, Boolean callaza_a_bClearBefore)
        {
            CALLAZA.Base.DataSupply.CALLAZA_DataSupply clsDataSupply = null;
            try
            {
                // The count is read before clearing. Removal runs from the last index down to
                // zero, so the indexes still to be removed do not shift.
                int iCountLoop = callaza_a_sboComboBox.ValidValues.Count;
                if (callaza_a_bClearBefore)
                {
                    if (iCountLoop > 0)
                    {
                        for (int i = iCountLoop - 1; i >= 0; i--)
                        {
                            callaza_a_sboComboBox.ValidValues.Remove(i, BoSearchKey.psk_Index);
                        }
                    }
                }

                // The query result must have columns named "Kod" and "Popis"; they become the
                // value and the description. A missing column makes the column lookup fail.
                clsDataSupply = CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(callaza_a_sSelect);
                if (clsDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    foreach (CALLAZA.Base.DataSupply.CALLAZA_Row callaza_a_row in clsDataSupply.CALLAZA_p_Rows)
                    {
                    var callaza_l_sKod = callaza_a_row.CALLAZA_p_Columns["Kod"].CALLAZA_p_Value;
                    var callaza_l_sPopis = callaza_a_row.CALLAZA_p_Columns["Popis"].CALLAZA_p_Value;
                    // Descriptions longer than 50 characters are cut to 46 and " ..." is added,
                    // giving exactly 50. For example, a 60-character text becomes its first 46
                    // characters plus " ...".
                    if (callaza_l_sPopis.Length > 50)
                    {
                        callaza_l_sPopis = callaza_l_sPopis.Substring(0, 46);
                        callaza_l_sPopis += " ...";
                    }
                    // The combo keeps its existing entries unless the clear flag is set. Adding a
                    // key that is already there makes ValidValues.Add throw, and the whole load is
                    // then reported under the item's UID.
                    callaza_a_sboComboBox.ValidValues.Add(callaza_l_sKod, callaza_l_sPopis);
                    }
                }

            }
            catch (Exception exc)
            {
                throw new Exception("{" + callaza_a_sboComboBox.Item.UniqueID + "}: " + exc.Message);
            }
            finally
            {
                if (clsDataSupply != null)
                {
                    // The data supply is disposed even when filling fails.
                    clsDataSupply.Dispose();
                }
            }
        }

        /// <summary>
        /// Method - Loads a ValidValues[DataBase] combobox entry in a Table VV for Form and Item preference.
        /// <para>callaza_a_sboComboBox - Combobox object</para>
        /// <para>callaza_a_sFormTyp - Type of form</para>
        /// <para>callaza_a_sItemUID - Combobox item ID - ItemUID.</para>
        /// <para>callaza_a_bClearBefore - Specifies whether the combo box in the validValues collection is to be emptied before loading a custom value set.</para>
        /// </summary>
        /// 
        public void CALLAZA_m_SetItemValidValuesDB(ComboBox callaza_a_sboComboBox, string callaza_a_sFormType, string callaza_a_sItemUID, Boolean callaza_a_bClearBefore)
        {
            CALLAZA.Base.DataSupply.CALLAZA_DataSupply clsDataSupply = null;
            try
            {
                int iCountLoop = callaza_a_sboComboBox.ValidValues.Count;
                if (callaza_a_bClearBefore)
                {
                    if (iCountLoop > 0)
                    {
                        for (int i = iCountLoop - 1; i >= 0; i--)
                        {
                            callaza_a_sboComboBox.ValidValues.Remove(i, BoSearchKey.psk_Index);
                        }
                    }
                }

                // The stored query has placeholders for the value table, the language, the form
                // type and the item UID. They are filled by text replacement, so the values go
                // into the SQL exactly as passed.
                string callaza_l_sSelect = CALLAZA_p_Bussiness.CALLAZA_m_GetSelect("SelectVVItem");
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter0", CALLAZA_p_AddOn.CALLAZA_p_TableVV);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_MessagesLng);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", callaza_a_sFormType);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter3", callaza_a_sItemUID);
                clsDataSupply = CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(callaza_l_sSelect);

                if (clsDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    foreach (CALLAZA.Base.DataSupply.CALLAZA_Row callaza_a_row in clsDataSupply.CALLAZA_p_Rows)
                    {
                        var callaza_l_sKod = callaza_a_row.CALLAZA_p_Columns["Kod"].CALLAZA_p_Value;
                        var callaza_l_sPopis = callaza_a_row.CALLAZA_p_Columns["Popis"].CALLAZA_p_Value;
                        if (callaza_l_sPopis.Length > 50)
                        {
                            callaza_l_sPopis = callaza_l_sPopis.Substring(0, 46);
                            callaza_l_sPopis += " ...";
                        }
                        callaza_a_sboComboBox.ValidValues.Add(callaza_l_sKod, callaza_l_sPopis);
                    }
                }

            }
            catch (Exception exc)
            {
                throw new Exception("{" + callaza_a_sboComboBox.Item.UniqueID + "}: " + exc.Message);
            }
            finally
            {
                if (clsDataSupply != null)
                {
                    clsDataSupply.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Method - Loads a ValidValues[DataBase] custom value set into the Matrix item Column Item.
        /// <para>callaza_a_sboMatrix - Matrix object</para>
        /// <para>callaza_a_sColumn - Column ID</para>
        /// <para>callaza_a_sSelect - Select</para>
        /// <para>callaza_a_bClearBefore - Specifies whether the combo box in column ComboBox in the validValues collection is to emptied before loading a custom value set.</para>
        /// </summary>
        /// 
        public void CALLAZA_m_SetColumnValidValuesDB(Matrix callaza_a_sboMatrix, string callaza_a_sColumn, string callaza_a_sSelect, Boolean callaza_a_bClearBefore)
        {
            CALLAZA.Base.DataSupply.CALLAZA_DataSupply clsDataSupply = null;
            try
            {
                // The column lookup runs first, so an unknown column id fails before anything is
                // cleared.
                SAPbouiCOM.Column callaza_l_sboColumn = callaza_a_sboMatrix.Columns.Item(callaza_a_sColumn);
                int iCountLoop = callaza_l_sboColumn.ValidValues.Count;
                if (callaza_a_bClearBefore)
                {
                    if (iCountLoop > 0)
                    {
                        for (int i = iCountLoop - 1; i >= 0; i--)
                        {
                            callaza_l_sboColumn.ValidValues.Remove(i, BoSearchKey.psk_Index);
                        }
                    }
                }

                clsDataSupply = CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(callaza_a_sSelect);
                if (clsDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    foreach (CALLAZA.Base.DataSupply.CALLAZA_Row callaza_a_row in clsDataSupply.CALLAZA_p_Rows)
                    {
                        var callaza_l_sKod = callaza_a_row.CALLAZA_p_Columns["Kod"].CALLAZA_p_Value;
                        var callaza_l_sPopis = callaza_a_row.CALLAZA_p_Columns["Popis"].CALLAZA_p_Value;
                        if (callaza_l_sPopis.Length > 50)
                        {
                            callaza_l_sPopis = callaza_l_sPopis.Substring(0, 46);
                            callaza_l_sPopis += " ...";
                        }
                        callaza_l_sboColumn.ValidValues.Add(callaza_l_sKod, callaza_l_sPopis);
                    }
                }
            }
            catch (Exception exc)
            {
                // The error names both the matrix UID and the column id.
                throw new Exception("<" + callaza_a_sboMatrix.Item.UniqueID + "> {" + callaza_a_sColumn + "}: " + exc.Message);
            }
            finally
            {
                if (clsDataSupply != null)
                {
                    clsDataSupply.Dispose();
                }
            }
        }

        /// <summary>
        /// Method - Loads a ValidValues[DataBase] combobox entry in a Table VV for Form and Item preference.
        /// <para>callaza_a_sboMatrix - Matrix object</para>
        /// <para>callaza_a_sColumn - Column ID</para>
        /// <para>callaza_a_sFormType - Form type</para>
        /// <para>callaza_a_sItemUID - Combobox item ID - ItemUID.</para>
        /// <para>callaza_a_bClearBefore - Specifies whether the combo box in the validValues collection is to be emptied before loading a custom value set.</para>
        /// </summary>
        /// 
        public void CALLAZA_m_SetColumnValidValuesDB(Matrix callaza_a_sboMatrix, string callaza_a_sColumn, string callaza_a_sFormType, string callaza_a_sItemUID, Boolean callaza_a_bClearBefore)
        {
            CALLAZA.Base.DataSupply.CALLAZA_DataSupply clsDataSupply = null;
            try
            {
                SAPbouiCOM.Column callaza_l_sboColumn = callaza_a_sboMatrix.Columns.Item(callaza_a_sColumn);
                int iCountLoop = callaza_l_sboColumn.ValidValues.Count;
                if (callaza_a_bClearBefore)
                {
                    if (iCountLoop > 0)
                    {
                        for (int i = iCountLoop - 1; i >= 0; i--)
                        {
                            callaza_l_sboColumn.ValidValues.Remove(i, BoSearchKey.psk_Index);
                        }
                    }
                }

                // Same placeholders as the item version, plus callaza_parameter4 for the column
                // UID.
                string callaza_l_sSelect = CALLAZA_p_Bussiness.CALLAZA_m_GetSelect("SelectVVColumn");
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter0", CALLAZA_p_AddOn.CALLAZA_p_TableVV);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter1", CALLAZA_p_AddOn.CALLAZA_p_MessagesLng);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter2", callaza_a_sFormType);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter3", callaza_a_sItemUID);
                callaza_l_sSelect = callaza_l_sSelect.Replace("callaza_parameter4", callaza_a_sColumn);
                clsDataSupply = CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(callaza_l_sSelect);

                if (clsDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    foreach (CALLAZA.Base.DataSupply.CALLAZA_Row callaza_a_row in clsDataSupply.CALLAZA_p_Rows)
                    {
                        var callaza_l_sKod = callaza_a_row.CALLAZA_p_Columns["Kod"].CALLAZA_p_Value;
                        var callaza_l_sPopis = callaza_a_row.CALLAZA_p_Columns["Popis"].CALLAZA_p_Value;
                        if (callaza_l_sPopis.Length > 50)
                        {
                            callaza_l_sPopis = callaza_l_sPopis.Substring(0, 46);
                            callaza_l_sPopis += " ...";
                        }
                        callaza_l_sboColumn.ValidValues.Add(callaza_l_sKod, callaza_l_sPopis);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("<" + callaza_a_sboMatrix.Item.UniqueID + "> {" + callaza_a_sColumn + "}: " + exc.Message);
            }
            finally
            {
                if (clsDataSupply != null)
                {
                    clsDataSupply.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Method - ChooseFromList for  SBO Item.
        /// <para>callaza_a_sboForm - Form object</para>
        /// <para>callaza_a_sItemUID - Item ID</para>
        /// <para>callaza_a_sCFLUID - CFLUID ID</para>
        /// <para>callaza_a_sObjectType - ObjectType "BOU_JournalRemarks". The form specifies the type of the document.</para>
        /// <para>callaza_a_sAlias - Alias "ObjType". Condition parameter.</para>
        /// <para>callaza_a_sboOperation - BoConditionOperation operation.</para>
        /// <para>callaza_a_sCondVal - Add 27 to CondVal.</para>
        /// <returns>SAPbouiCOM.ChooseFromList - Form CFL object</returns>
        /// </summary>
        /// 
        public ChooseFromList CALLAZA_m_SetCFL_Item(SAPbouiCOM.Form callaza_a_sboForm, 
                                                string callaza_a_sItemUID, 
                                                string callaza_a_sCFLUID, 
                                                string callaza_a_sObjectType, 
                                                string callaza_a_sAlias, 
                                                BoConditionOperation callaza_a_sboOperation, 
                                                string callaza_a_sCondVal)
        {
            ChooseFromList oCFL = null;
            ChooseFromListCreationParams oCFLCreationParams = (ChooseFromListCreationParams)CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_ChooseFromListCreationParams);
            oCFLCreationParams.MultiSelection = false;
            ChooseFromListCollection oCFLs = callaza_a_sboForm.ChooseFromLists;
            try
            {
                // A list that already exists with this UID is returned as it is. Its stored
                // condition and object type are kept, and the item is not rebound to it.
                if (oCFLs.Count > 0)
                {
                    foreach (ChooseFromList objCFL in oCFLs)
                    {
                        if (objCFL.UniqueID == callaza_a_sCFLUID)
                        {
                            return objCFL;
                        }
                    }
                }

                oCFLCreationParams.ObjectType = callaza_a_sObjectType;
                oCFLCreationParams.UniqueID = callaza_a_sCFLUID;
                oCFL = oCFLs.Add(oCFLCreationParams);
                // A single condition is created on the condition's alias. For co_NOT_NULL the
                // value is ignored, because a not-null test takes no value.
                var callaza_l_sboConditions = oCFL.GetConditions();
                var callaza_l_sboCondition = callaza_l_sboConditions.Add();
                callaza_l_sboCondition.Alias = callaza_a_sAlias;
                if (callaza_a_sboOperation != BoConditionOperation.co_NOT_NULL)
                {
                    callaza_l_sboCondition.Operation = callaza_a_sboOperation;
                    callaza_l_sboCondition.CondVal = callaza_a_sCondVal;
                }
                else
                {
                    callaza_l_sboCondition.Operation = BoConditionOperation.co_NOT_NULL;
                }
                oCFL.SetConditions(callaza_l_sboConditions);
                // The item must be an edit text. Any other item type makes the cast fail after the
                // list has already been added to the form.
                EditText oTxt = (EditText)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific;
                oTxt.ChooseFromListUID = callaza_a_sCFLUID;
                // In this overload the same alias serves both the filter condition and the value
                // written back to the field.
                oTxt.ChooseFromListAlias = callaza_a_sAlias;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return oCFL;
        }

        /// <summary>
        /// Method - ChooseFromList for  SBO Item.
        /// <para>callaza_a_sboForm - Form object</para>
        /// <para>callaza_a_sItemUID - Item ID</para>
        /// <para>callaza_a_sCFLUID - CFLUID ID</para>
        /// <para>callaza_a_sObjectType - ObjectType "BOU_JournalRemarks". The form specifies the type of the document.</para>
        /// <para>callaza_a_sAlias - Alias. CFL parameter.</para>
        /// <para>callaza_a_sboOperation - BoConditionOperation operation.</para>
        /// <para>callaza_a_sCondAlias - "ObjType". Condition parameter.</para>
        /// <para>callaza_a_sCondVal - Add 27 to CondVal.</para>
        /// <returns>SAPbouiCOM.ChooseFromList - Form CFL object</returns>
        /// </summary>
        /// 
        public ChooseFromList CALLAZA_m_SetCFL_Item(SAPbouiCOM.Form callaza_a_sboForm, 
                                                string callaza_a_sItemUID, 
                                                string callaza_a_sCFLUID, 
                                                string callaza_a_sObjectType, 
                                                string callaza_a_sAlias, 
                                                BoConditionOperation callaza_a_sboOperation, 
                                                string callaza_a_sCondAlias,
                                                string callaza_a_sCondVal)
        {
            ChooseFromList oCFL = null;
            ChooseFromListCreationParams oCFLCreationParams = (ChooseFromListCreationParams)CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_ChooseFromListCreationParams);
            oCFLCreationParams.MultiSelection = false;
            ChooseFromListCollection oCFLs = callaza_a_sboForm.ChooseFromLists;
            try
            {
                if (oCFLs.Count > 0)
                {
                    foreach (ChooseFromList objCFL in oCFLs)
                    {
                        if (objCFL.UniqueID == callaza_a_sCFLUID)
                        {
                            return objCFL;
                        }
                    }
                }

                oCFLCreationParams.ObjectType = callaza_a_sObjectType;
                oCFLCreationParams.UniqueID = callaza_a_sCFLUID;
                oCFL = oCFLs.Add(oCFLCreationParams);
                var callaza_l_sboConditions = oCFL.GetConditions();
                var callaza_l_sboCondition = callaza_l_sboConditions.Add();
                // In this overload the filter uses the condition alias, while the field is filled
                // from the other alias.
                callaza_l_sboCondition.Alias = callaza_a_sCondAlias;
                if (callaza_a_sboOperation != BoConditionOperation.co_NOT_NULL)
                {
                    callaza_l_sboCondition.Operation = callaza_a_sboOperation;
                    callaza_l_sboCondition.CondVal = callaza_a_sCondVal;
                }
                else
                {
                    callaza_l_sboCondition.Operation = BoConditionOperation.co_NOT_NULL;
                }
                oCFL.SetConditions(callaza_l_sboConditions);
                EditText oTxt = (EditText)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific;
                oTxt.ChooseFromListUID = callaza_a_sCFLUID;
                oTxt.ChooseFromListAlias = callaza_a_sAlias;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return oCFL;
        }

        /// <summary>
        /// Method - ChooseFromList for button item.
        /// <para>callaza_a_sboForm - Form object</para>
        /// <para>callaza_a_sItemUID - Item ID</para>
        /// <para>callaza_a_sCFLUID - CFLUID ID</para>
        /// <para>callaza_a_sObjectType - ObjectType "BOU_JournalRemarks". The form specifies the type of the document.</para>
        /// <para>callaza_a_sAlias - Alias. CFL parameter.</para>
        /// <para>callaza_a_sboOperation - BoConditionOperation operation.</para>
        /// <para>callaza_a_sCondAlias - "ObjType". Condition parameter.</para>
        /// <para>callaza_a_sCondVal - Add 27 to CondVal.</para>
        /// <returns>SAPbouiCOM.ChooseFromList - Form CFL object</returns>
        /// </summary>
        /// 
        public ChooseFromList CALLAZA_m_SetCFL_Button(SAPbouiCOM.Form callaza_a_sboForm, 
                                                  string callaza_a_sItemUID, 
                                                  string callaza_a_sCFLUID, 
                                                  string callaza_a_sObjectType, 
                                                  string callaza_a_sAlias, 
                                                  BoConditionOperation callaza_a_sboOperation, 
                                                  string callaza_a_sCondAlias, 
                                                  string callaza_a_sCondVal)
        {
            ChooseFromList oCFL = null;
            ChooseFromListCreationParams oCFLCreationParams = (ChooseFromListCreationParams)CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_ChooseFromListCreationParams);
            oCFLCreationParams.MultiSelection = false;
            ChooseFromListCollection oCFLs = callaza_a_sboForm.ChooseFromLists;
            try
            {
                if (oCFLs.Count > 0)
                {
                    foreach (ChooseFromList objCFL in oCFLs)
                    {
                        if (objCFL.UniqueID == callaza_a_sCFLUID)
                        {
                            return objCFL;
                        }
                    }
                }

                oCFLCreationParams.ObjectType = callaza_a_sObjectType;
                oCFLCreationParams.UniqueID = callaza_a_sCFLUID;
                oCFL = oCFLs.Add(oCFLCreationParams);
                var callaza_l_sboConditions = oCFL.GetConditions();
                var callaza_l_sboCondition = callaza_l_sboConditions.Add();
                callaza_l_sboCondition.Alias = callaza_a_sCondAlias;
                if (callaza_a_sboOperation != BoConditionOperation.co_NOT_NULL )
                {
                    callaza_l_sboCondition.Operation = callaza_a_sboOperation;
                    callaza_l_sboCondition.CondVal = callaza_a_sCondVal;
                }
                else
                {
                    callaza_l_sboCondition.Operation = BoConditionOperation.co_NOT_NULL;
                }
                oCFL.SetConditions(callaza_l_sboConditions);
                // A button has no alias to fill, so only the list UID is bound to it.
                Button oBtn = (Button)callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific;
                oBtn.ChooseFromListUID = callaza_a_sCFLUID;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return oCFL;

        }

        /// <summary>
        /// Method - Cofigure ChooseFromList for Matrix Column cell.
        /// <para>callaza_a_sboForm - Form object</para>
        /// <para>callaza_a_sMatrix - Matrix object</para>
        /// <para>callaza_a_sColumnUID - Column item ID</para>
        /// <para>callaza_a_sCFLUID - CFLUID ID</para>
        /// <para>callaza_a_sObjectType - ObjectType "BOU_JournalRemarks". The form specifies the type of the document.</para>
        /// <para>callaza_a_sAlias - Alias "ObjType". Condition parameter.</para>
        /// <para>callaza_a_sboOperation - BoConditionOperation operation.</para>
        /// <para>callaza_a_sCondVal - Add 27 to CondVal.</para>
        /// <returns>SAPbouiCOM.ChooseFromList - Form CFL object</returns>
        /// </summary>
        /// 
        public ChooseFromList CALLAZA_m_SetCFL_Column(SAPbouiCOM.Form callaza_a_sboForm, 
                                                  string callaza_a_sMatrix,
                                                  string callaza_a_sColumnUID,
                                                  string callaza_a_sCFLUID, 
                                                  string callaza_a_sObjectType,
                                                  string callaza_a_sAlias, 
                                                  BoConditionOperation callaza_a_sboOperation, 
                                                  string callaza_a_sCondVal)
        {
            ChooseFromList oCFL = null;
            ChooseFromListCreationParams oCFLCreationParams = (ChooseFromListCreationParams)CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_ChooseFromListCreationParams);
            oCFLCreationParams.MultiSelection = false;
            ChooseFromListCollection oCFLs = callaza_a_sboForm.ChooseFromLists;
            try
            {
                if (oCFLs.Count > 0)
                {
                    foreach (ChooseFromList objCFL in oCFLs)
                    {
                        if (objCFL.UniqueID == callaza_a_sCFLUID)
                        {
                            return objCFL;
                        }
                    }
                }

                oCFLCreationParams.ObjectType = callaza_a_sObjectType;
                oCFLCreationParams.UniqueID = callaza_a_sCFLUID;
                oCFL = oCFLs.Add(oCFLCreationParams);
                var callaza_l_sboConditions = oCFL.GetConditions();
                var callaza_l_sboCondition = callaza_l_sboConditions.Add();
                callaza_l_sboCondition.Alias = callaza_a_sAlias;
                if (callaza_a_sboOperation != BoConditionOperation.co_NOT_NULL)
                {
                    callaza_l_sboCondition.Operation = callaza_a_sboOperation;
                    callaza_l_sboCondition.CondVal = callaza_a_sCondVal;
                }
                else
                {
                    callaza_l_sboCondition.Operation = BoConditionOperation.co_NOT_NULL;
                }
                oCFL.SetConditions(callaza_l_sboConditions);
                // The matrix id is looked up as a form item and must be a matrix. The list is then
                // bound to one column, which receives the value from the given alias.
                Matrix oMtx = (Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                SAPbouiCOM.Column oColumn = oMtx.Columns.Item(callaza_a_sColumnUID);
                oColumn.ChooseFromListUID = callaza_a_sCFLUID;
                oColumn.ChooseFromListAlias = callaza_a_sAlias;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return oCFL;
        }

        /// <summary>
        /// Method - Cofigure ChooseFromList for Matrix Column cell.
        /// <para>callaza_a_sboForm - Form object</para>
        /// <para>callaza_a_sMatrix - Matrix object</para>
        /// <para>callaza_a_sColumnUID - Column item ID</para>
        /// <para>callaza_a_sCFLUID - CFLUID ID</para>
        /// <para>callaza_a_sObjectType - ObjectType "BOU_JournalRemarks". The form specifies the type of the document.</para>
        /// <para>callaza_a_sAlias - Alias. CFL parameter.</para>
        /// <para>callaza_a_sboOperation - BoConditionOperation operation.</para>
        /// <para>callaza_a_sCondAlias - "ObjType". Condition parameter.</para>
        /// <para>callaza_a_sCondVal - Add 27 to CondVal.</para>
        /// <returns>SAPbouiCOM.ChooseFromList - Form CFL object</returns>
        /// </summary>
        /// 
        public ChooseFromList CALLAZA_m_SetCFL_Column(SAPbouiCOM.Form callaza_a_sboForm, 
                                                  string callaza_a_sMatrix,
                                                  string callaza_a_sColumnUID,
                                                  string callaza_a_sCFLUID, 
                                                  string callaza_a_sObjectType, 
                                                  string callaza_a_sAlias, 
                                                  BoConditionOperation callaza_a_sboOperation, 
                                                  string callaza_a_sCondAlias, 
                                                  string callaza_a_sCondVal)
        {
            ChooseFromList oCFL = null;
            ChooseFromListCreationParams oCFLCreationParams = (ChooseFromListCreationParams)CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_ChooseFromListCreationParams);
            oCFLCreationParams.MultiSelection = false;
            ChooseFromListCollection oCFLs = callaza_a_sboForm.ChooseFromLists;
            try
            {
                if (oCFLs.Count > 0)
                {
                    foreach (ChooseFromList objCFL in oCFLs)
                    {
                        if (objCFL.UniqueID == callaza_a_sCFLUID)
                        {
                            return objCFL;
                        }
                    }
                }

                oCFLCreationParams.ObjectType = callaza_a_sObjectType;
                oCFLCreationParams.UniqueID = callaza_a_sCFLUID;
                oCFL = oCFLs.Add(oCFLCreationParams);
                var callaza_l_sboConditions = oCFL.GetConditions();
                var callaza_l_sboCondition = callaza_l_sboConditions.Add();
                callaza_l_sboCondition.Alias = callaza_a_sCondAlias;
                if (callaza_a_sboOperation != BoConditionOperation.co_NOT_NULL )
                {
                    callaza_l_sboCondition.Operation = callaza_a_sboOperation;
                    callaza_l_sboCondition.CondVal = callaza_a_sCondVal;
                }
                else
                {
                    callaza_l_sboCondition.Operation = BoConditionOperation.co_NOT_NULL;
                }
                oCFL.SetConditions(callaza_l_sboConditions);
                Matrix oMtx = (Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                SAPbouiCOM.Column oColumn = oMtx.Columns.Item(callaza_a_sColumnUID);
                oColumn.ChooseFromListUID = callaza_a_sCFLUID;
                oColumn.ChooseFromListAlias = callaza_a_sAlias;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return oCFL;
        }

        /// <summary>
        /// Method - Cofigure ChooseFromList with several conditions for Matrix Column cell.
        /// <para>callaza_a_sboForm - Form object</para>
        /// <para>callaza_a_sMatrix - Matrix object</para>
        /// <para>callaza_a_sColumnUID - Column item ID</para>
        /// <para>callaza_a_sCFLUID - CFLUID ID</para>
        /// <para>callaza_a_sObjectType - ObjectType "BOU_JournalRemarks". The form specifies the type of the document.</para>
        /// <para>callaza_a_sAlias - Alias. CFL parameter.</para>
        /// <para>callaza_a_alSboOperation - List of BoConditionOperation operations.</para>
        /// <para>callaza_a_alCondAlias - List of condition aliases.</para>
        /// <para>callaza_a_alCondVal - List of condition values.</para>
        /// <para>callaza_a_alCondRelationship - List of condition relationships.</para>
        /// <returns>SAPbouiCOM.ChooseFromList - Form CFL object</returns>
        /// </summary>
        /// 
        public ChooseFromList CALLAZA_m_SetCFL_Column(SAPbouiCOM.Form callaza_a_sboForm,
                                                  string callaza_a_sMatrix,
                                                  string callaza_a_sColumnUID,
                                                  string callaza_a_sCFLUID,
                                                  string callaza_a_sObjectType,
                                                  string callaza_a_sAlias,
                                                  ref ArrayList callaza_a_alSboOperation,
                                                  ref ArrayList callaza_a_alCondAlias,
                                                  ref ArrayList callaza_a_alCondVal,
                                                  ref ArrayList callaza_a_alCondRelationship)
        {
            ChooseFromList oCFL = null;
            ChooseFromListCreationParams oCFLCreationParams = (ChooseFromListCreationParams)CALLAZA_p_SboApplication.CreateObject(BoCreatableObjectType.cot_ChooseFromListCreationParams);
            oCFLCreationParams.MultiSelection = false;
            ChooseFromListCollection oCFLs = callaza_a_sboForm.ChooseFromLists;
            try
            {
                if (oCFLs.Count > 0)
                {
                    foreach (ChooseFromList objCFL in oCFLs)
                    {
                        if (objCFL.UniqueID == callaza_a_sCFLUID)
                        {
                            return objCFL;
                        }
                    }
                }

                oCFLCreationParams.ObjectType = callaza_a_sObjectType;
                oCFLCreationParams.UniqueID = callaza_a_sCFLUID;
                oCFL = oCFLs.Add(oCFLCreationParams);
                Conditions callaza_l_boCFLConditions = oCFL.GetConditions();

                BoConditionOperation callaza_l_boOperation;
                Condition callaza_l_sboCondition;
                
                // The four lists are read by the same index and must be at least as long as the
                // operation list. For example, three operations need three aliases, three values
                // and three relationships.
                for (int i = 0; i < callaza_a_alSboOperation.Count; i++)
                {
                    callaza_l_boOperation = (BoConditionOperation)callaza_a_alSboOperation[i];
                    callaza_l_sboCondition = callaza_l_boCFLConditions.Add();
                    callaza_l_sboCondition.Alias = callaza_a_alCondAlias[i].ToString();
                    if (callaza_l_boOperation != BoConditionOperation.co_NOT_NULL)
                    {
                        callaza_l_sboCondition.Operation = callaza_l_boOperation;
                        callaza_l_sboCondition.CondVal = callaza_a_alCondVal[i].ToString();
                    }
                    else
                    {
                        callaza_l_sboCondition.Operation = BoConditionOperation.co_NOT_NULL;
                    }
                    // Every condition, a not-null one too, is joined to the next by its
                    // relationship entry; only a not-null condition skips its value entry.
                    callaza_l_sboCondition.Relationship = (BoConditionRelationship)callaza_a_alCondRelationship[i];
                }
                // The conditions are written back once, after all have been added.
                oCFL.SetConditions(callaza_l_boCFLConditions);
                Matrix oMtx = (Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                SAPbouiCOM.Column callaza_l_clsColumn = oMtx.Columns.Item(callaza_a_sColumnUID);
                callaza_l_clsColumn.ChooseFromListUID = callaza_a_sCFLUID;
                callaza_l_clsColumn.ChooseFromListAlias = callaza_a_sAlias;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return oCFL;
        }


        #endregion

        #region Bussiness events - Access to the BussinessEvents

        /// <summary>
        /// Event - Loading the form for documents - Loading the parameters from the DocumentParameters table.
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_FormLoadEvent()
        {

        }

        #endregion

        #region SBO_APPLICATION event handlers

        #region ItemEvent

        /// <summary>
        /// Every default handler lets the event bubble. An override sets BubbleEvent to false to
        /// stop the client's own processing when the event comes before the action.
        /// </summary>
        protected virtual void CALLAZA_m_ALL_EVENTS_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_ALL_EVENTS_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_CLICK_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_CLICK_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_COMBO_SELECT_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_COMBO_SELECT_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_DOUBLE_CLICK_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_DOUBLE_CLICK_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_ACTIVATE_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_ACTIVATE_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_CLOSE_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_CLOSE_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DEACTIVATE_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DEACTIVATE_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_KEY_DOWN_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_KEY_DOWN_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_LOAD_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_LOAD_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_MENU_HILIGHT_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_MENU_HILIGHT_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_RESIZE_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_RESIZE_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_UNLOAD_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_UNLOAD_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_GOT_FOCUS_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_GOT_FOCUS_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_ITEM_PRESSED_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_ITEM_PRESSED_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_KEY_DOWN_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_KEY_DOWN_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_LOST_FOCUS_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_LOST_FOCUS_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MATRIX_COLLAPSE_PRESSED_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MATRIX_COLLAPSE_PRESSED_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MATRIX_LINK_PRESSED_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MATRIX_LINK_PRESSED_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MENU_CLICK_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MENU_CLICK_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_VALIDATE_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_VALIDATE_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_CHOOSE_FROM_LIST_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_CHOOSE_FROM_LIST_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_RIGHT_CLICK_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_RIGHT_CLICK_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MATRIX_LOAD_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_MATRIX_LOAD_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_DATASOURCE_LOAD_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_DATASOURCE_LOAD_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_PICKER_CLICKED_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_PICKER_CLICKED_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_GRID_SORT_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_GRID_SORT_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_UDO_FORM_BUILD_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_UDO_FORM_BUILD_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_UDO_FORM_OPEN_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_UDO_FORM_OPEN_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_VISIBLE_BeforeActionTRUE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_VISIBLE_BeforeActionFALSE(ref ItemEvent pVal, out bool BubbleEvent) { BubbleEvent = true; }
        #endregion

        #region MenuEvent

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordFind_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            // Toolbar and menu handlers follow the same rule: they run once before and once after
            // the action, and return true by default.
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordFind_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordAdd_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordAdd_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordFirst_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordFirst_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordPrevious_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordPrevious_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordNext_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordNext_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordLast_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RecordLast_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RefreshRecord_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RefreshRecord_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Duplicate_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Duplicate_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RowAdd_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RowAdd_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RowDelete_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RowDelete_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RowDuplicate_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_RowDuplicate_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Remove_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Remove_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Cancel_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Cancel_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Restore_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Restore_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Close_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_Close_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_CopyFromCellAbove_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_CopyFromCellAbove_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_CopyFromCellBelow_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_CopyFromCellBelow_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_CloseRow_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_CloseRow_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_SortTable_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_SortTable_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_GridFilter_BeforeActionTRUE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }


        /// <summary>
        /// Method - Controls the user click and stops it when performing critical control sequences.
        /// <para>pVal - Parameters delivered from the SAP Gui interface.</para>
        /// </summary>
        /// 
        protected virtual void CALLAZA_m_GridFilter_BeforeActionFALSE(ref SAPbouiCOM.Form callaza_a_sboForm, ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        #endregion

        #region FormDataEvent

        /// <summary>
        /// Form data handlers run before and after add, delete, load and update. Setting false in
        /// the before step stops that operation.
        /// </summary>
        protected virtual void CALLAZA_m_FORM_DATA_ADD_BeforeActionTRUE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DATA_ADD_BeforeActionFALSE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DATA_DELETE_BeforeActionTRUE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DATA_DELETE_BeforeActionFALSE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DATA_LOAD_BeforeActionTRUE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DATA_LOAD_BeforeActionFALSE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DATA_UPDATE_BeforeActionTRUE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_FORM_DATA_UPDATE_BeforeActionFALSE(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent) { BubbleEvent = true; }

        #endregion

        #region Rigth Click

        /// <summary>
        /// Context menu handlers receive the right-click information, not an item event.
        /// </summary>
        protected virtual void CALLAZA_m_RIGHT_CLICK_BeforeActionTRUE(ref ContextMenuInfo ContextMenuInfo, out bool BubbleEvent) { BubbleEvent = true; }

        protected virtual void CALLAZA_m_RIGHT_CLICK_BeforeActionFALSE(ref ContextMenuInfo ContextMenuInfo, out bool BubbleEvent) { BubbleEvent = true; }

        #endregion


        #endregion

        #endregion
        #region Metods SBO_ITEM

        protected void CALLAZA_m_SwitchToolBarIcons(bool b_Find, bool b_Add, bool b_First, bool b_Previous, bool b_Next, bool b_Last, bool b_Refresh)
        {
            try
            {
                if(b_Find)
                {
                    // Each toolbar menu UID is the same one the toolbar dispatcher switches on, so
                    // disabling here also stops the matching handler from being reached.
                    CALLAZA_p_SboForm.EnableMenu("1281", true);
                }
                else
                {
                    CALLAZA_p_SboForm.EnableMenu("1281", false);
                }
                if (b_Add)
                {
                    CALLAZA_p_SboForm.EnableMenu("1282", true);
                }
                else
                {
                    CALLAZA_p_SboForm.EnableMenu("1282", false);
                }
                if (b_First)
                {
                    CALLAZA_p_SboForm.EnableMenu("1290", true);
                }
                else
                {
                    CALLAZA_p_SboForm.EnableMenu("1290", false);
                }
                if (b_Previous)
                {
                    CALLAZA_p_SboForm.EnableMenu("1289", true);
                }
                else
                {
                    CALLAZA_p_SboForm.EnableMenu("1289", false);
                }
                if (b_Next)
                {
                    CALLAZA_p_SboForm.EnableMenu("1288", true);
                }
                else
                {
                    CALLAZA_p_SboForm.EnableMenu("1288", false);
                }
                if (b_Last)
                {
                    CALLAZA_p_SboForm.EnableMenu("1291", true);
                }
                else
                {
                    CALLAZA_p_SboForm.EnableMenu("1291", false);
                }
                if (b_Refresh)
                {
                    CALLAZA_p_SboForm.EnableMenu("1304", true);
                }
                else
                {
                    CALLAZA_p_SboForm.EnableMenu("1304", false);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

        }

        protected void CALLAZA_m_SwitchToolBarIcons(bool b_Find, bool b_Add, bool b_First, bool b_Previous, bool b_Next, bool b_Last)
        {
            try
            {
                // The six-flag form always disables Refresh.
                CALLAZA_m_SwitchToolBarIcons(b_Find, b_Add, b_First, b_Previous, b_Next, b_Last, false);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        protected void CALLAZA_m_SwitchItemsEnable(ArrayList callaza_a_alItemsUID, bool callaza_a_bEnabled)
        {
            try
            {
                // The list must hold only strings. Another element type makes the foreach cast
                // fail, and the items before it remain switched.
                foreach (string callaza_l_sItemUID in callaza_a_alItemsUID)
                {
                    CALLAZA_m_SwitchItemEnable(callaza_l_sItemUID, callaza_a_bEnabled);
                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        protected void CALLAZA_m_SwitchItemEnable(string callaza_a_sItemUID, bool callaza_a_bEnabled)
        {
            try
            {
                // The UID must already be wrapped. Unknown UIDs fail, and that failure goes into
                // the recovery catch below.
                CALLAZA_Item callaza_l_clsItem = CALLAZA_p_Items[callaza_a_sItemUID];
                
                // Equals compares with the last focused item, which may be null. In that case this
                // always takes the direct path.
                if (!callaza_l_clsItem.Equals(CALLAZA_p_FocusedItem))
                {
                    callaza_l_clsItem.CALLAZA_p_SboItem.Enabled = callaza_a_bEnabled;
                }
                // Toto je potrebne kvoli Focusu .... normalne by to tu nemuselo byt. Kontrola vsak znemoznuje klepat na prazdny item.
                else
                {
                    // This branch runs only for the item that last had focus. Its FromPane and
                    // ToPane are saved first so they can be restored after the switch, whatever
                    // pane the form is showing.
                    int savedFP = callaza_l_clsItem.CALLAZA_p_SboItem.FromPane;
                    int savedTP = callaza_l_clsItem.CALLAZA_p_SboItem.ToPane;
                    // Both pane bounds are set to 25 while the TAB is sent and Enabled is changed,
                    // then put back. The order matters: the TAB goes out before Enabled is set,
                    // and the saved panes are restored last.
                    callaza_l_clsItem.CALLAZA_p_SboItem.FromPane = 25;
                    callaza_l_clsItem.CALLAZA_p_SboItem.ToPane = 25;
                    // The TAB is sent through the application, not through this item, so focus
                    // moves to whatever the client treats as the next control before Enabled is
                    // changed here.
                    try
                    {
                        CALLAZA_p_AddOn.CALLAZA_p_SboApplication.SendKeys("{TAB}");
                        callaza_l_clsItem.CALLAZA_p_SboItem.Enabled = callaza_a_bEnabled;
                    }
                    finally
                    {
                        // The saved panes come back also when the switch fails.
                        callaza_l_clsItem.CALLAZA_p_SboItem.FromPane = savedFP;
                        callaza_l_clsItem.CALLAZA_p_SboItem.ToPane = savedTP;
                    }
                }

            }
            catch (Exception exc)
            {
                // Recovery path: if the switch failed while no focused item was recorded, this
                // item is recorded as focused and the call is retried once through the
                // focused-item branch. If that retry also fails, its exception is thrown, so the
                // retry cannot loop.
                if(CALLAZA_p_FocusedItem == null)
                {
                    try
                    {
                        // Setting the focused item before the recursive call makes the retry take
                        // the else branch above, because Equals now matches.
                        CALLAZA_p_FocusedItem = CALLAZA_p_Items[callaza_a_sItemUID];
                        CALLAZA_m_SwitchItemEnable(callaza_a_sItemUID, callaza_a_bEnabled);
                    }
                    catch (Exception exc2)
                    {
                        throw exc2;
                    }
                }
                else
                {
                    throw exc;
                }
               
            }
        }

        protected void CALLAZA_m_SwitchMatrixesEnable(ArrayList callaza_a_alMatrixesUID, bool callaza_a_bEnabled)
        {
            try
            {
                foreach (string callaza_l_sMatrixUID in callaza_a_alMatrixesUID)
                {
                    CALLAZA_m_SwitchMatrixEnable(callaza_l_sMatrixUID, callaza_a_bEnabled);
                }
                
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        protected void CALLAZA_m_SwitchMatrixEnable(string callaza_a_sMatrixUID, bool callaza_a_bEnabled)
        {
            try
            {
                CALLAZA_Matrix callaza_l_clsMatrix = CALLAZA_p_Matrixes[callaza_a_sMatrixUID];
                if (!callaza_l_clsMatrix.Equals(CALLAZA_p_FocusedMatrix))
                {
                    callaza_l_clsMatrix.CALLAZA_p_SboItem.Enabled = callaza_a_bEnabled;
                }
                // Toto je potrebne kvoli Focusu .... normalne by to tu nemuselo byt. Kontrola vsak znemoznuje klepat na prazdny item.
                else
                {
                    // Same focus handling as for single items: the matrix that last had focus gets
                    // its panes saved, set to 25, a TAB sent, Enabled switched, and its panes
                    // restored. Unlike the item version, a failure is rethrown with no retry.
                    int savedFP = callaza_l_clsMatrix.CALLAZA_p_SboItem.FromPane;
                    int savedTP = callaza_l_clsMatrix.CALLAZA_p_SboItem.ToPane;
                    callaza_l_clsMatrix.CALLAZA_p_SboItem.FromPane = 25;
                    callaza_l_clsMatrix.CALLAZA_p_SboItem.ToPane = 25;
                    try
                    {
                        CALLAZA_p_AddOn.CALLAZA_p_SboApplication.SendKeys("{TAB}");
                        callaza_l_clsMatrix.CALLAZA_p_SboItem.Enabled = callaza_a_bEnabled;
                    }
                    finally
                    {
                        callaza_l_clsMatrix.CALLAZA_p_SboItem.FromPane = savedFP;
                        callaza_l_clsMatrix.CALLAZA_p_SboItem.ToPane = savedTP;
                    }
                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Method - Update and Refresh item
        /// <para>callaza_a_sFormUID - SAP form UID</para>
        /// <para>callaza_a_sItemUID - SAP item UID</para>
        /// <para>callaza_a_bUpdate - Indicates whether we want the Update</para>
        /// <para>callaza_a_bRefresh - Indicates whether we want the Refresh</para>
        /// </summary>
        protected void CALLAZA_m_ItemUpdateRefresh(string callaza_a_sFormUID, string callaza_a_sItemUID, bool callaza_a_bUpdate, bool callaza_a_bRefresh)
        {
            SAPbouiCOM.Form oForm = callaza_i_clsAddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sFormUID);
           
            CALLAZA_m_ItemUpdateRefresh(oForm, callaza_a_sItemUID, callaza_a_bUpdate, callaza_a_bRefresh);
        }

        /// <summary>
        /// Method - Update and Refresh item
        /// <para>callaza_a_iFormType - Type of form</para>
        /// <para>callaza_a_iIndex - The nth opening of the form</para>
        /// <para>callaza_a_sItemUID - SAP item UID</para>
        /// <para>callaza_a_bUpdate - Indicates whether we want the Update</para>
        /// <para>callaza_a_bRefresh - Indicates whether we want the Refresh</para>
        /// </summary>
        protected void CALLAZA_m_ItemUpdateRefresh(int callaza_a_iFormType, int callaza_a_iIndex, string callaza_a_sItemUID, bool callaza_a_bUpdate, bool callaza_a_bRefresh)
        {
            // The form is taken from its type and its count of open instances, so the index picks
            // which open copy is used.
            SAPbouiCOM.Form oForm = callaza_i_clsAddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(callaza_a_iFormType, callaza_a_iIndex);
            
            CALLAZA_m_ItemUpdateRefresh(oForm, callaza_a_sItemUID, callaza_a_bUpdate, callaza_a_bRefresh);
        }

        /// <summary>
        /// Method - Update and Refresh item
        /// <para>callaza_a_sboForm - SAP form</para>
        /// <para>callaza_a_sItemUID - SAP item UID</para>
        /// <para>callaza_a_bUpdate - Indicates whether we want the Update</para>
        /// <para>callaza_a_bRefresh - Indicates whether we want the Refresh</para>
        /// </summary>
        protected void CALLAZA_m_ItemUpdateRefresh(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemUID, bool callaza_a_bUpdate, bool callaza_a_bRefresh)
        {
            Item boItem;
            boItem = callaza_a_sboForm.Items.Item(callaza_a_sItemUID);

            if (callaza_a_bUpdate)
            {
                // Update runs before Refresh when both are requested.
                boItem.Update();
            }

            if (callaza_a_bRefresh)
            {
                boItem.Refresh();
            }

        }

        /// <summary>
        /// Method - Click item
        /// <para>callaza_a_sFormUID - SAP form UID</para>
        /// <para>callaza_a_sItemUID - SAP item UID</para>
        /// <para>callaza_a_sboBoCellClickType - BoCellClickType - Indicates whether we want the Update</para>
        /// </summary>
        protected void CALLAZA_m_ItemClick(string callaza_a_sFormUID, string callaza_a_sItemUID, BoCellClickType callaza_a_sboBoCellClickType)
        {
            var oForm = callaza_i_clsAddOn.CALLAZA_p_SboApplication.Forms.Item(callaza_a_sFormUID);

            CALLAZA_m_ItemClick(oForm, callaza_a_sItemUID, callaza_a_sboBoCellClickType);
        }

        /// <summary>
        /// Method - Click item 
        /// <para>callaza_a_iFormType - Type of form</para>
        /// <para>callaza_a_iIndex - The nth opening of the form</para>
        /// <para>callaza_a_sItemUID - SAP item UID</para>
        /// <para>callaza_a_sboBoCellClickType - BoCellClickType - Indicates whether we want the Update</para>
        /// </summary>
        protected void CALLAZA_m_ItemClick(int callaza_a_iFormType, int callaza_a_iIndex, string callaza_a_sItemUID, BoCellClickType callaza_a_sboBoCellClickType)
        {
            var oForm = callaza_i_clsAddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(callaza_a_iFormType, callaza_a_iIndex);

            CALLAZA_m_ItemClick(oForm, callaza_a_sItemUID, callaza_a_sboBoCellClickType);
        }

        /// <summary>
        /// Method - Click item
        /// <para>callaza_a_sboForm - SAP form</para>
        /// <para>callaza_a_sItemUID - SAP item UID</para>
        /// <para>callaza_a_sboBoCellClickType - BoCellClickType - Indicates whether we want the Update</para>
        /// </summary>
        protected void CALLAZA_m_ItemClick(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemUID, BoCellClickType callaza_a_sboBoCellClickType)
        {
            callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Click(callaza_a_sboBoCellClickType);

        }

        #endregion
        #region Metods SBO_Application

        #region SBO_Application_events
        /// <summary>
        /// Method - Test: If there is unsaved data, you are asked if you want to save it before moving the record.
        /// </summary>
        /// <returns>
        /// Returns true if data is not declared unsaved.
        /// <br>Returns true if, although the data is unsaved, the query answers that it is OK to go to the original data.</br>
        /// <br>Returns false if, due to the unsaved data, the question answers that it is not OK to leave the original data.</br>
        /// <br>In the event of an error, false</br>
        /// </returns>
        /// 
        protected bool CALLAZA_m_TestDataBeforeMoveRecord()
        {
            bool b_Return = false;
            try
            {
                if ((CALLAZA_p_SboForm.Mode == BoFormMode.fm_UPDATE_MODE) || ((CALLAZA_p_SboForm.Mode == BoFormMode.fm_ADD_MODE)))
                {
                    callaza_i_sErrMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_TestDataBeforeMoveRecord_01");
                    // The localized text packs the message and button captions separated by '%'.
                    // They are peeled from the end, and '#' becomes '&' so the captions get an
                    // access-key marker. For example, "Text%#Yes%#No" gives button 1 "&Yes",
                    // button 2 "&No" and message "Text".
                    string callaza_l_sBtn2Caption = callaza_i_sErrMsg.Substring(callaza_i_sErrMsg.LastIndexOf("%") + 1)
                .Replace("#", "&");
                    callaza_i_sErrMsg = callaza_i_sErrMsg.Substring(0, callaza_i_sErrMsg.LastIndexOf("%"));
                    string callaza_l_sBtn1Caption = callaza_i_sErrMsg.Substring(callaza_i_sErrMsg.LastIndexOf("%") + 1)
                .Replace("#", "&");
                    callaza_i_sErrMsg = callaza_i_sErrMsg.Substring(0, callaza_i_sErrMsg.LastIndexOf("%"));

                    // Only the first button counts as agreement. Any other answer keeps the false
                    // result.
                    if (CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(callaza_i_sErrMsg, 1, callaza_l_sBtn1Caption, callaza_l_sBtn2Caption) == 1)
                    {
                        b_Return = true;
                    }
                }
                else
                {
                    // Outside add and update mode there is nothing unsaved, so moving is always
                    // allowed.
                    b_Return = true;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return b_Return;
        }

        /// <summary>
        /// Method - Test: If there is unsaved data, ask if you want to save it before closing the form.
        /// </summary>
        /// <returns>
        /// Returns 1 if the question of whether the unsaved data can be closed is OK. Buttons can be "Yes", "OK". Depending on whether YesNo or OKCancel was specified.
        /// <br>Returns above 1 if, due to the questioning of not leaving the data unsaved, the issue is not closing (Cancel button)</br>
        /// </returns>
        /// 
        protected int CALLAZA_m_TestDataBeforeClose()
        {
            int i_Return = 0;
            try
            {
                if ((CALLAZA_p_SboForm.Mode == BoFormMode.fm_UPDATE_MODE) || ((CALLAZA_p_SboForm.Mode == BoFormMode.fm_ADD_MODE)))
                {
                    callaza_i_sErrMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_TestDataBeforeClose_01");
                    // Three captions are peeled off here. The message is whatever comes before the
                    // third '%' from the end.
                    string callaza_l_sBtn3Caption = callaza_i_sErrMsg.Substring(callaza_i_sErrMsg.LastIndexOf("%") + 1)
.Replace("#", "&");
                    callaza_i_sErrMsg = callaza_i_sErrMsg.Substring(0, callaza_i_sErrMsg.LastIndexOf("%"));
                    string callaza_l_sBtn2Caption = callaza_i_sErrMsg.Substring(callaza_i_sErrMsg.LastIndexOf("%") + 1)
                .Replace("#", "&");
                    callaza_i_sErrMsg = callaza_i_sErrMsg.Substring(0, callaza_i_sErrMsg.LastIndexOf("%"));
                    string callaza_l_sBtn1Caption = callaza_i_sErrMsg.Substring(callaza_i_sErrMsg.LastIndexOf("%") + 1)
                .Replace("#", "&");
                    callaza_i_sErrMsg = callaza_i_sErrMsg.Substring(0, callaza_i_sErrMsg.LastIndexOf("%"));

                    // The chosen button number is returned as it is. Zero means no question was
                    // asked because the form was not in add or update mode.
                    i_Return = CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(callaza_i_sErrMsg, 1, callaza_l_sBtn1Caption, callaza_l_sBtn2Caption, callaza_l_sBtn3Caption);

                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return i_Return;
        }
        #endregion
        #endregion

        #region Metods SBO_Form

        #region Assigne and get SAP form in CALLAZA_form
        /// <summary>
        /// Method - Creates a cross SAP form based on information loaded from XML file definitions
        /// </summary>
        private string CALLAZA_m_GetXmlString(string callaza_a_sPathFileName)
        {
            string s_Return;
            var callaza_l_xmlDoc = new XmlDocument();
            try
            {
                callaza_l_xmlDoc.Load(callaza_a_sPathFileName);
                // XPath expects the layout file to hold exactly this path. If the node is missing,
                // SelectSingleNode returns null and reading Value throws a NullReferenceException.
                callaza_l_xmlDoc.SelectSingleNode("/Application/forms/action/form/@uid").Value = callaza_i_sFormUID;
                s_Return = callaza_l_xmlDoc.InnerXml;

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return s_Return;
        }

        /// <summary>
        /// Plain string concatenation: the directory path must end with a separator, and the
        /// extension must include its dot.
        /// </summary>
        private string CALLAZA_m_GetFileName(string callaza_a_sFormName, string callaza_a_sExtension)
        {
            return callaza_i_clsAddOn.CALLAZA_p_FormsDirectoryPath + callaza_a_sFormName + callaza_a_sExtension;
        }

        private string CALLAZA_m_GetFileNameSqlSource(string callaza_a_sFormName, string callaza_a_sExtension)
        {
            return callaza_i_clsAddOn.CALLAZA_p_SqlSourceDirectoryPath + callaza_a_sFormName + callaza_a_sExtension;
        }

        /// <summary>
        /// Method - Converts a form name to the SQL source form name: namespace prefix, add-on prefix, '_' and the part of the form name after its last '_'.
        /// </summary>
        private string CALLAZA_m_ConvertFormName_ToSqlSourceFormName(string callaza_a_sFormName, string callaza_a_sAddOnPrefix)
        {
            
            // Only the text after the last underscore is kept. For example, with namespace prefix
            // "N", add-on prefix "AB" and form "X_Y_Orders", the result is "NAB_Orders". A name
            // with no underscore gives LastIndexOf -1, so the whole name is used.
            int callaza_l_iLastUnderscore = callaza_a_sFormName.LastIndexOf("_");
            return CALLAZA_p_AddOn.CALLAZA_p_PrefixNamespace + callaza_a_sAddOnPrefix + '_' + callaza_a_sFormName.Substring(callaza_l_iLastUnderscore + 1);
        }

        #endregion

        #region Handle_Events
        /// <summary>
        /// Method - Checking the pressed item on form type "138" and we do the necessary setup.
        /// </summary>
        private void CALLAZA_m_HandleForm138(ItemEvent pVal)
        {
            string callaza_l_sItemUID = pVal.ItemUID;

            // index 1: OK Button: - FormMode 1 = Ok. after success saving new parameters.
            if (callaza_l_sItemUID == "1" && pVal.FormMode == (int)BoFormMode.fm_OK_MODE)
            {
                CALLAZA_p_AddOn.CALLAZA_m_HandleVseobecneNastavenia();
            }
        }

        /// <summary>
        /// Method - Checking the pressed item on form type "136" and we do the necessary setup.
        /// </summary>
        private void CALLAZA_m_HandleForm136(ItemEvent pVal)
        {
            string callaza_l_sItemUID = pVal.ItemUID;

            // index 1: OK Button: - FormMode 1 = Ok. after success saving new parameters.
            if (callaza_l_sItemUID == "1" && pVal.FormMode == (int)BoFormMode.fm_OK_MODE)
            {
                // Item "69" is read from the pressed form and stored as text on the add-on.
                CALLAZA_p_AddOn.CALLAZA_p_CompanyICO = CALLAZA_p_Bussiness.CALLAZA_m_GetItemValue(pVal.FormUID, "69").ToString();
            }
        }

        #endregion

        /// <summary>
        /// Method - Loads SBO Items in CALLAZA Item.
        /// </summary>
        ///
        private void CALLAZA_m_WrapSboItems(SAPbouiCOM.Form callaza_a_sboForm)
        {
            try
            {

                // Each SAP item goes into exactly one wrapper collection, chosen by its type. Item
                // types not listed here are never wrapped, so looking them up in the item
                // collections fails.
                foreach (SAPbouiCOM.Item boItem in callaza_a_sboForm.Items)
                {
                    switch (boItem.Type)
                    {
                        case BoFormItemTypes.it_BUTTON:
                        case BoFormItemTypes.it_STATIC:
                        case BoFormItemTypes.it_EDIT:
                        case BoFormItemTypes.it_FOLDER:
                        case BoFormItemTypes.it_PANE_COMBO_BOX:
                        case BoFormItemTypes.it_COMBO_BOX:
                        case BoFormItemTypes.it_LINKED_BUTTON:
                        case BoFormItemTypes.it_PICTURE:
                        case BoFormItemTypes.it_EXTEDIT:
                        case BoFormItemTypes.it_CHECK_BOX:
                        case BoFormItemTypes.it_OPTION_BUTTON:
                            // The wrapper created by Add gets its SAP item at once, so wrappers
                            // are never left without an item.
                            callaza_i_clsItems.CALLAZA_m_Add(boItem.UniqueID).CALLAZA_p_SboItem = boItem;
                            break;
                        case BoFormItemTypes.it_MATRIX:
                            CALLAZA_Matrix callaza_l_clsMatrix = callaza_i_clsMatrixes.CALLAZA_m_Add(boItem.UniqueID);
                            callaza_l_clsMatrix.CALLAZA_p_SboItem = boItem;
                            // The column collection is read through the matrix wrapper, so the SAP
                            // item must be assigned on the line above before this line runs.
                            Columns boColumns = callaza_l_clsMatrix.CALLAZA_p_SboMatrix.Columns;
                            CALLAZA_ColumnsMtx callaza_l_clsColumns = callaza_l_clsMatrix.CALLAZA_p_ColumnsMtx;
                            foreach (SAPbouiCOM.Column boColumn in boColumns)
                            {
                                callaza_l_clsColumns.CALLAZA_m_Add(boColumn.UniqueID).CALLAZA_p_SboColumn = boColumn;
                            }
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        #endregion
    }
}
