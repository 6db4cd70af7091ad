namespace CALLAZA.Base.StoredProcs 
{
    /// <summary>
    /// Holds the outcome of a stored-procedure call: an error flag, code and message, and the rows
    /// returned as a DataTable.
    /// </summary>
    public class CALLAZA_ResultSP
    {
        #region --> Private Properties

        private System.Data.DataTable callaza_i_dtResult;

        private string callaza_i_sSboReturnCode			= ""; // Este es el código que devuelve el stored_procedure

        /// <summary>
        /// Starts as true, so a new result reads as failed until a caller sets it to false on
        /// success.
        /// </summary>
        private bool   callaza_i_bIsError               = true; // Indica si la respuesta es con error
        private string callaza_i_sErrorCode				= ""; // Código del error
        private string callaza_i_sErrorMsg				= ""; // Mensaje del error
        private string callaza_i_sErrorDescription		= ""; // Descripción del error
        /// <summary>
        /// Starts as true, meaning "no rows" until a caller says the table has data.
        /// </summary>
        private bool   callaza_i_bResultTableNullRows   = true; // Indica si el ResultTable no tiene Filas

        #endregion

        #region --> Constructor
        public CALLAZA_ResultSP() { }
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

        public string CALLAZA_p_SboReturnCode
        {
            set { callaza_i_sSboReturnCode = value; }
            get { return callaza_i_sSboReturnCode; }
        }

        public string CALLAZA_p_ErrorMsg
        {
            set { callaza_i_sErrorMsg = value; }
            get { return callaza_i_sErrorMsg; }
        }

        /// <summary>
        /// Null until assigned; callers should check CALLAZA_p_IsResultTableNullRows or null before
        /// reading rows.
        /// </summary>
        public System.Data.DataTable CALLAZA_p_ResultTable
        {
            get { return callaza_i_dtResult; }

            set { callaza_i_dtResult = value; }
        }

        public bool CALLAZA_p_IsResultTableNullRows
        {
            set { callaza_i_bResultTableNullRows = value; }
            get { return callaza_i_bResultTableNullRows; }
        }

        /// <summary>
        /// Built fresh on every read from the current code and message, e.g. code "50" and message
        /// "x" give "ERROR {50}: x".
        /// </summary>
        public string CALLAZA_p_ErrorDescription
        { get 
            { 
                callaza_i_sErrorDescription = "ERROR {" + callaza_i_sErrorCode + "}: " + callaza_i_sErrorMsg;
                return callaza_i_sErrorDescription;
        } }    

        #endregion
    }
}
