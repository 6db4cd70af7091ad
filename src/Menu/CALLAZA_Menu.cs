/*
 * Base menu class. The constructor records the add-on and the menu UID, derives the menu file and
 * schema paths from the add-on's directories, and then calls the overridable setup and load hooks.
 * SAP menu events go through CALLAZA_m_HandleMenuEvent to the before- or after-action hook; the
 * base hooks do nothing except let the event continue. Two helpers freeze the form fetched by a
 * fixed type and count, and fetch a menu by a fixed UID.
 */
using CALLAZA.Base.AddOn;
using SAPbouiCOM;

namespace CALLAZA.Base.Menu
{
    public class CALLAZA_Menu
    {
        #region --> Private Properties

        private string          callaza_i_sMenuUID;
        private CALLAZA_AddOn       callaza_i_clsAddOn;
        private string          callaza_i_sMenuFileName     = "";
        private string          callaza_i_sMenuSchema       = "";

        #endregion

        #region --> Constructor

        public CALLAZA_Menu(CALLAZA_AddOn callaza_a_clsAddOn, string callaza_a_sMenuName)
        {
            callaza_i_clsAddOn = callaza_a_clsAddOn;
            callaza_i_sMenuUID = callaza_a_sMenuName;

            // Virtual methods run from the base constructor here. A derived override runs after
            // the derived class's field initializers but before its constructor body, so overrides
            // must not rely on values set in that body.
            CALLAZA_m_Initialize();
        }

        private void CALLAZA_m_Initialize()
        {
            // This is plain concatenation, so the directory values must end with a separator. For
            // example, UID "M1", CLCReq "X" and extension ".xml" give the menu directory followed
            // by "M1_X.xml"; the schema name below has no underscore and no CLCReq part.
            callaza_i_sMenuFileName = callaza_i_clsAddOn.CALLAZA_p_MenuDirectoryPath + callaza_i_sMenuUID + "_" + callaza_i_clsAddOn.CALLAZA_p_CLCReq + callaza_i_clsAddOn.CALLAZA_p_MenuExtension;
            callaza_i_sMenuSchema = callaza_i_clsAddOn.CALLAZA_p_SchemaDirectoryPath + callaza_i_sMenuUID + callaza_i_clsAddOn.CALLAZA_p_SchemaExtension;

            // Info groups are set before the menu loads, so an override of the load step sees
            // whatever the groups step set.
            CALLAZA_m_SetMenuInfoGroups();

            //Cargar CALLAZA Menu
            CALLAZA_m_LoadCallazaMenu();
        }

        #endregion

        #region --> Properties

        public string CALLAZA_p_MenuUID
        {
            get { return callaza_i_sMenuUID; }
        }

        public string CALLAZA_p_MenuFileName
        {
            get { return callaza_i_sMenuFileName; }
        }

        public string CALLAZA_p_MenuSchema
        {
            get { return callaza_i_sMenuSchema; }
        }

        public virtual CALLAZA_AddOn CALLAZA_p_AddOn
        {
            get { return callaza_i_clsAddOn; }
        }

        public virtual object CALLAZA_p_Bussiness
        {
            get { return null; }
        }

        #endregion

        #region --> Methods

        /// <summary>
        /// Routes to the before- or after-action handler, and rethrows any error prefixed with
        /// "CALLAZA_Menu :: HandleMenuEvent".
        /// </summary>
        public void CALLAZA_m_HandleMenuEvent(ref MenuEvent pVal, out bool BubbleEvent)
        {
            try
            {
                if (pVal.BeforeAction)
                {
                    CALLAZA_m_MenuEvent_BeforeActionTRUE(ref pVal, out BubbleEvent);
                }
                else
                {
                    CALLAZA_m_MenuEvent_BeforeActionFALSE(ref pVal, out BubbleEvent);
                }
            }
            catch (System.Exception e)
            {
                throw (new System.Exception("CALLAZA_Menu :: HandleMenuEvent :: " + e.Message));
            }
        }

        public virtual void CALLAZA_m_SetMenuInfoGroups() { }

        public virtual void CALLAZA_m_LoadCallazaMenu() { }

        public virtual void CALLAZA_m_LoadCallazaExtendedMenu() { }

        public virtual void CALLAZA_m_UnLoadCallazaMenu() { }

        public virtual void CALLAZA_m_UnLoadCallazaExtendedMenu() { }

        /// <summary>
        /// The default handlers only let the event continue. Because BubbleEvent is an out
        /// parameter, every override must assign it on every path.
        /// </summary>
        protected virtual void CALLAZA_m_MenuEvent_BeforeActionTRUE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        protected virtual void CALLAZA_m_MenuEvent_BeforeActionFALSE(ref MenuEvent pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
        }

        #endregion

        #region CALLAZA Functions

        protected void CALLAZA_m_FreezeMenu(bool bFreeze)
        {
            SAPbouiCOM.Form menuForm = callaza_i_clsAddOn.CALLAZA_p_SboApplication.Forms.GetFormByTypeAndCount(169, 1);

            // Unfreezing also calls Update, so changes made while the form was frozen get drawn;
            // freezing skips that call.
            if (bFreeze)
            {
                menuForm.Freeze(bFreeze);
            }
            else
            {
                menuForm.Freeze(bFreeze);

                menuForm.Update();
            }
        }

        protected MenuItem CALLAZA_m_GetModuleMenu()
        {
            return callaza_i_clsAddOn.CALLAZA_p_SboApplication.Menus.Item("43520");
        }

        #endregion

    }
}
