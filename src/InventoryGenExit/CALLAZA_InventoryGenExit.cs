/*
 * Builds and posts an oInventoryGenExit document through the SAPbobsCOM DI API. A caller
 * constructs the object with a connected Company, sets header properties, and queues line objects
 * with the line-add method. It then calls the add method, which takes header values from the
 * object passed in but lines from this instance's own list. Any failure comes back as an exception
 * whose message starts with the class name. The COM document object is released whether the post
 * succeeds or fails.
 */
using System;
using System.Collections;

using SAPbobsCOM;
using CALLAZA.Base.JournalEntries;
using CALLAZA.Base.InventoryGenExit;

namespace CALLAZA.Base.InventoryGenExit
{
    #region

    public class CALLAZA_InventoryGenExit
    {
        /// <summary>
        /// The connection is used both to create the document and to read the last DI error after a
        /// failed Add.
        /// </summary>
        private SAPbobsCOM.Company callaza_i_sboCompany;
        /// <summary>
        /// The list is untyped, so anything can be queued; the add method casts each entry to the
        /// line class, skips nulls, and an entry of another type ends in a wrapped
        /// InvalidCastException.
        /// </summary>
        private ArrayList callaza_i_alInventoryGenExitLines;
        private string callaza_i_sReference1 = "";
        private string callaza_i_sReference2 = "";
        private string callaza_i_sProject = "";
        private string callaza_i_sJournalMemo = "";
        private string callaza_i_sComments = "";
        private string callaza_i_sManualNumber = ""; 
        /// <summary>
        /// Both dates default to the moment this object was built, not to the moment the document
        /// is posted.
        /// </summary>
        private DateTime callaza_i_dtmDocDate = DateTime.Now;
        private DateTime callaza_i_dtmTaxDate = DateTime.Now;

        public CALLAZA_InventoryGenExit(SAPbobsCOM.Company callaza_a_sboCompany)
        {
            this.callaza_i_sboCompany = callaza_a_sboCompany;
            this.callaza_i_alInventoryGenExitLines = new ArrayList();
        }

        public string CALLAZA_p_Reference1
        {
            set { this.callaza_i_sReference1 = value; }
            get { return this.callaza_i_sReference1; }
        }

        public string CALLAZA_p_Reference2
        {
            set { this.callaza_i_sReference2 = value; }
            get { return this.callaza_i_sReference2; }
        }

        public string CALLAZA_p_ManualNumber
        {
            set { this.callaza_i_sManualNumber = value; }
            get { return this.callaza_i_sManualNumber; }
        }

        public string CALLAZA_p_Project
        {
            set { this.callaza_i_sProject = value; }
            get { return this.callaza_i_sProject; }
        }

        public string CALLAZA_p_JournalMemo
        {
            set { this.callaza_i_sJournalMemo = value; }
            get { return this.callaza_i_sJournalMemo; }
        }

        public string CALLAZA_p_Comments
        {
            set { this.callaza_i_sComments = value; }
            get { return this.callaza_i_sComments; }
        }

        public DateTime CALLAZA_p_DocDate
        {
            set { this.callaza_i_dtmDocDate = value; }
            get { return this.callaza_i_dtmDocDate; }
        }

        public DateTime CALLAZA_p_TaxDate
        {
            set { this.callaza_i_dtmTaxDate = value; }
            get { return this.callaza_i_dtmTaxDate; }
        }

        /// <summary>
        /// Header fields are read from the argument while lines come from this instance, so passing
        /// a different instance mixes its header with these lines. Because out parameters write
        /// straight to the caller's variable, the plain DI error text is still visible to the
        /// caller after the exception is thrown.
        /// </summary>
        public void CALLAZA_m_InventoryGenExitAdd(CALLAZA_InventoryGenExit callaza_a_clsInventoryGenExit,
                                              out string callaza_a_sErrorMessage)
        {
            callaza_a_sErrorMessage = "";
            Documents callaza_l_docDocument = null;

            try
            {
                callaza_l_docDocument = (Documents)this.callaza_i_sboCompany.GetBusinessObject(BoObjectTypes.oInventoryGenExit);

                callaza_l_docDocument.DocDate = callaza_a_clsInventoryGenExit.CALLAZA_p_DocDate;
                callaza_l_docDocument.TaxDate = callaza_a_clsInventoryGenExit.CALLAZA_p_TaxDate;
                callaza_l_docDocument.Reference1 = callaza_a_clsInventoryGenExit.CALLAZA_p_Reference1;
                callaza_l_docDocument.Reference2 = callaza_a_clsInventoryGenExit.CALLAZA_p_Reference2;
                callaza_l_docDocument.ManualNumber = callaza_a_clsInventoryGenExit.CALLAZA_p_ManualNumber;
                callaza_l_docDocument.Project = callaza_a_clsInventoryGenExit.CALLAZA_p_Project;
                callaza_l_docDocument.JournalMemo = callaza_a_clsInventoryGenExit.CALLAZA_p_JournalMemo;
                callaza_l_docDocument.Comments = callaza_a_clsInventoryGenExit.CALLAZA_p_Comments;

                // Each entry fills the document's current line, and Lines.Add then appends a new
                // line to fill on the next pass.
                foreach (CALLAZA_InventoryGenExitLine callaza_l_igilInventoryGenExitLine in this.callaza_i_alInventoryGenExitLines)
                {
                    // Null entries queued through the line-add method are skipped here instead of
                    // failing.
                    if (callaza_l_igilInventoryGenExitLine != null)
                    {
                        callaza_l_docDocument.Lines.ItemCode = callaza_l_igilInventoryGenExitLine.CALLAZA_p_ItemCode;
                        callaza_l_docDocument.Lines.ItemDescription = callaza_l_igilInventoryGenExitLine.CALLAZA_p_ItemDescription;
                        callaza_l_docDocument.Lines.Quantity = callaza_l_igilInventoryGenExitLine.CALLAZA_p_Quantity;
                        callaza_l_docDocument.Lines.Price = callaza_l_igilInventoryGenExitLine.CALLAZA_p_Price;
                        callaza_l_docDocument.Lines.UnitPrice = callaza_l_igilInventoryGenExitLine.CALLAZA_p_UnitPrice;                       
                        callaza_l_docDocument.Lines.AccountCode = callaza_l_igilInventoryGenExitLine.CALLAZA_p_AccountCode;
                        callaza_l_docDocument.Lines.CostingCode = callaza_l_igilInventoryGenExitLine.CALLAZA_p_CostingCode;
                        callaza_l_docDocument.Lines.ProjectCode = callaza_l_igilInventoryGenExitLine.CALLAZA_p_ProjectCode;

                        callaza_l_docDocument.Lines.Add();
                    }
                }

                // DI Add returns 0 on success; the last error is read right away, before another
                // DI call can replace it.
                if (callaza_l_docDocument.Add() != 0)
                {
                    callaza_a_sErrorMessage = this.CALLAZA_m_CompanyGetLastErrorPureMessage();
                    // The catch block below wraps this exception too, giving a message like
                    // "CALLAZA_InventoryGenExit :: ErrorCode: <code>; Description: <text>".
                    throw new Exception(this.CALLAZA_m_CompanyGetLastErrorMessage());
                }
            }
            catch (Exception error)
            {
                // Every exception, including COM exceptions from the setters, is replaced by a
                // plain Exception; only its message is carried over.
                throw new Exception("CALLAZA_InventoryGenExit :: " + error.Message);
            }
            finally
            {
                // The COM reference is released on both success and failure paths.
                if (callaza_l_docDocument != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_docDocument);
                    callaza_l_docDocument = null;
                }
            }
        }

        /// <summary>
        /// No check is made here; a null is accepted and later skipped when the document is posted.
        /// </summary>
        public void CALLAZA_m_InventoryGenExitLineAdd(CALLAZA_InventoryGenExitLine callaza_a_clsInventoryGenExitLine)
        {
            this.callaza_i_alInventoryGenExitLines.Add(callaza_a_clsInventoryGenExitLine);
        }

        /// <summary>
        /// Only the lines are cleared; header properties keep their values for the next document.
        /// </summary>
        public void CALLAZA_m_InventoryGenExitLinesClear()
        {
            this.callaza_i_alInventoryGenExitLines.Clear();
        }

        /// <summary>
        /// Gives "ErrorCode: &lt;code&gt;; Description: &lt;text&gt;" for the most recent DI
        /// failure on this company connection.
        /// </summary>
        public string CALLAZA_m_CompanyGetLastErrorMessage()
        {
            string callaza_l_sLastErrorMessage = "";

            try
            {
                int callaza_l_iErrorCode;
                string callaza_l_sErrorDescription;

                this.callaza_i_sboCompany.GetLastError(out callaza_l_iErrorCode, out callaza_l_sErrorDescription);

                callaza_l_sLastErrorMessage = "ErrorCode: " + callaza_l_iErrorCode.ToString() + "; Description: " + callaza_l_sErrorDescription;
            }
            catch (Exception error)
            {
                throw new Exception("CALLAZA_InventoryGenExit :: CompanyGetLastErrorMessage :: " + error.Message);
            }
            return callaza_l_sLastErrorMessage;
        }

        /// <summary>
        /// Returns only the description text from GetLastError; the add method hands it to the
        /// caller through its out parameter.
        /// </summary>
        public string CALLAZA_m_CompanyGetLastErrorPureMessage()
        {
            int callaza_l_iErrorCode;
            string callaza_l_sErrorDescription;
            
            try
            {
                this.callaza_i_sboCompany.GetLastError(out callaza_l_iErrorCode, out callaza_l_sErrorDescription);
            }
            catch (Exception error)
            {
                throw new Exception("CALLAZA_InventoryGenExit :: CompanyGetLastErrorMessage :: " + error.Message);
            }
            return callaza_l_sErrorDescription;
        }
    }

    #endregion
}
