/*
 * Pairs a segment code with a CALLAZA_AddOn instance; both are set through properties after
 * construction, with the code starting empty and the instance null.
 */
using CALLAZA.Base.AddOn;
using SAPbouiCOM;

namespace CALLAZA.Base.MainAddOn
{
    public class CALLAZA_Segment
    {
        #region --> Private Properties

        private string   callaza_i_sCode           = "";
        private CALLAZA_AddOn callaza_i_clsAddOn       = null;

        #endregion

        #region --> Constructor

        public CALLAZA_Segment() { }

        #endregion

        #region --> Properties

        public string CALLAZA_p_Code
        {
            get { return callaza_i_sCode; }
            set { callaza_i_sCode = value; }
        }

        public CALLAZA_AddOn CALLAZA_p_Class
        {
            get { return callaza_i_clsAddOn; }
            set { callaza_i_clsAddOn = value; }
        }

        #endregion
    }
}
