/*
 * Carries the outcome of a user-table operation: it means success by default, and CALLAZA_Record
 * sets the error flag, code and message on failure.
 */
namespace CALLAZA.Base.Record
{
    public class CALLAZA_RecordResult
    {
        #region --> Private Properties

        private bool   callaza_i_bIsError      = false;   // Indica si la respuesta es con error
        private string callaza_i_sErrorCode    = "";      // Código del error
        private string callaza_i_sErrorMsg     = "";      // Mensaje del error

        #endregion

        #region --> Constructor
        public CALLAZA_RecordResult() { }
        #endregion

        #region --> Properties

        public bool CALLAZA_p_IsError
        {
            set { callaza_i_bIsError = value; }
            get { return callaza_i_bIsError; }
        }

        public string CALLAZA_p_ErrorCode
        {
            set { callaza_i_sErrorCode = value; }
            get { return callaza_i_sErrorCode; }
        }

        public string CALLAZA_p_ErrorMsg
        {
            set { callaza_i_sErrorMsg = value; }
            get { return callaza_i_sErrorMsg; }
        }

        public string CALLAZA_p_ErrorDescription
        { get 
            { 
                // For example, code "12" with message "x" gives "ERROR {12}: x". A success result
                // still formats, giving for instance "ERROR {0}: ".
                return "ERROR {" + callaza_i_sErrorCode + "}: " + callaza_i_sErrorMsg;
        } }    

        #endregion
    }
}
