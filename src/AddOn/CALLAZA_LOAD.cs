using System;
using System.Windows.Forms;
using CALLAZA.Base.Form;
using SAPbouiCOM;

namespace CALLAZA.Base.AddOn
{
    /// <summary>
    /// Formulario largo (tiempo de carga) que es automatico sin interacción del usuario.
    /// </summary>
    public class CALLAZA_LOAD : CALLAZA_Form
    {
        public CALLAZA_LOAD(CALLAZA_AddOn callaza_a_clsAddOn, String callaza_a_sFormName, Object callaza_a_ParentObject)
            : base(callaza_a_clsAddOn, callaza_a_sFormName, callaza_a_ParentObject)
        {
        }

        #region "Properties"

        /// <summary>
        /// Reads and writes the caption of the static text item CALLAZA_LINFO, so the form layout
        /// must contain an item with that UID of static text type.
        /// </summary>
        public String CALLAZA_p_sMessage
        {
            get { return ((StaticText) CALLAZA_p_SboForm.Items.Item("CALLAZA_LINFO").Specific).Caption; }
            set { ((StaticText) CALLAZA_p_SboForm.Items.Item("CALLAZA_LINFO").Specific).Caption = value; }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Cerrar el formulario
        /// </summary>
        public void CALLAZA_m_Close()
        {
            // Closes the underlying form; afterwards the message property can no longer be used on
            // this instance.
            CALLAZA_p_SboForm.Close();
        }

        #endregion
    }
}
