/*
 * Builds and posts a journal entry through the SAPbobsCOM DI API. A caller sets header properties
 * on an instance, queues line objects, and calls the add method. That method copies the header
 * from the object passed in and the lines from this instance's own list, then posts the entry. It
 * returns the new entry's key as a string, read with GetNewObjectCode. Any failure becomes an
 * exception prefixed with the class name, and the COM object is released whether the post succeeds
 * or fails.
 */
using System;
using System.Collections;

using SAPbobsCOM;
using CALLAZA.Base.JournalEntries;

namespace CALLAZA.Base.JournalEntries
{
    #region

    public class CALLAZA_JournalEntries
    {
        private SAPbobsCOM.Company callaza_i_sboCompany;
        /// <summary>
        /// Untyped list; the add method casts every entry to the line class and skips nulls.
        /// </summary>
        private ArrayList callaza_i_alJournalEntriesLines;
        private string callaza_i_sReference = "";
        private string callaza_i_sReference2 = "";
        private string callaza_i_sReference3 = "";
        private string callaza_i_sMemo = "";
        private string callaza_i_sProjectCode = "";
        /// <summary>
        /// Both dates default to the moment this object was built; the tax date is also copied onto
        /// every line.
        /// </summary>
        private DateTime callaza_i_dtmTaxDate = DateTime.Now;
        private DateTime callaza_i_dtmReferenceDate = DateTime.Now;
        /// <summary>
        /// -1 means no series chosen; only positive values reach the DI object.
        /// </summary>
        private int callaza_i_iSeries = -1;

        public CALLAZA_JournalEntries(SAPbobsCOM.Company callaza_a_sboCompany)
        {
            this.callaza_i_sboCompany = callaza_a_sboCompany;
            this.callaza_i_alJournalEntriesLines = new ArrayList();
        }

        public string CALLAZA_p_Reference
        {
            set { this.callaza_i_sReference = value; }
            get { return this.callaza_i_sReference; }
        }

        public string CALLAZA_p_Reference2
        {
            set { this.callaza_i_sReference2 = value; }
            get { return this.callaza_i_sReference2; }
        }

        public string CALLAZA_p_Reference3
        {
            set { this.callaza_i_sReference3 = value; }
            get { return this.callaza_i_sReference3; }
        }

        public string CALLAZA_p_Memo
        {
            set { this.callaza_i_sMemo = value; }
            get { return this.callaza_i_sMemo; }
        }

        public string CALLAZA_p_ProjectCode
        {
            set { this.callaza_i_sProjectCode = value; }
            get { return this.callaza_i_sProjectCode; }
        }

        public DateTime CALLAZA_p_TaxDate
        {
            set { this.callaza_i_dtmTaxDate = value; }
            get { return this.callaza_i_dtmTaxDate; }
        }

        public DateTime CALLAZA_p_ReferenceDate
        {
            set { this.callaza_i_dtmReferenceDate = value; }
            get { return this.callaza_i_dtmReferenceDate; }
        }

        public int CALLAZA_p_Series
        {
            set { this.callaza_i_iSeries = value; }
            get { return this.callaza_i_iSeries; }
        }

        /// <summary>
        /// Header values come from the argument and lines from this instance. On success it returns
        /// the new entry's key; on failure it throws, so the caller never sees an empty string from
        /// a failed post.
        /// </summary>
        public string CALLAZA_m_JournalEntriesAdd(CALLAZA_JournalEntries callaza_a_clsJournalEntries)
        {
            SAPbobsCOM.JournalEntries callaza_l_jeJournalEntries = null;
            string callaza_l_sDocEntry = "";

            try
            {
                callaza_l_jeJournalEntries = (SAPbobsCOM.JournalEntries)this.callaza_i_sboCompany.GetBusinessObject(BoObjectTypes.oJournalEntries);

                callaza_l_jeJournalEntries.TaxDate = callaza_a_clsJournalEntries.CALLAZA_p_TaxDate;
                callaza_l_jeJournalEntries.ReferenceDate = callaza_a_clsJournalEntries.CALLAZA_p_ReferenceDate;

                // A value of 0 or the default -1 leaves the Series field as the DI object created
                // it.
                if (callaza_a_clsJournalEntries.CALLAZA_p_Series > 0)
                    callaza_l_jeJournalEntries.Series = callaza_a_clsJournalEntries.CALLAZA_p_Series;

                callaza_l_jeJournalEntries.Reference = callaza_a_clsJournalEntries.CALLAZA_p_Reference;
                callaza_l_jeJournalEntries.Reference2 = callaza_a_clsJournalEntries.CALLAZA_p_Reference2;
                callaza_l_jeJournalEntries.Reference3 = callaza_a_clsJournalEntries.CALLAZA_p_Reference3;
                callaza_l_jeJournalEntries.Memo = callaza_a_clsJournalEntries.CALLAZA_p_Memo;
                callaza_l_jeJournalEntries.ProjectCode = callaza_a_clsJournalEntries.CALLAZA_p_ProjectCode;

                // Each entry fills the current line, and Lines.Add appends a fresh line for the
                // next entry.
                foreach (CALLAZA_JournalEntriesLine callaza_l_jelJournalEntriesLine in this.callaza_i_alJournalEntriesLines)
                {
                    if (callaza_l_jelJournalEntriesLine != null)
                    {
                        callaza_l_jeJournalEntries.Lines.ShortName = callaza_l_jelJournalEntriesLine.CALLAZA_p_ShortName;
                        callaza_l_jeJournalEntries.Lines.ContraAccount = callaza_l_jelJournalEntriesLine.CALLAZA_p_ContraAccount;
                        // Both sides are written; for an MD or DAL line the line class has already
                        // zeroed the side that does not match its operation.
                        callaza_l_jeJournalEntries.Lines.Credit = callaza_l_jelJournalEntriesLine.CALLAZA_p_Credit;
                        callaza_l_jeJournalEntries.Lines.Debit = callaza_l_jelJournalEntriesLine.CALLAZA_p_Debit;

                        // System-currency amounts are copied only if a CreditSys or DebitSys
                        // setter ran on this line; otherwise those DI fields keep the values the
                        // object was created with.
                        if (callaza_l_jelJournalEntriesLine.CALLAZA_p_SystemCurrency)
                        {
                            callaza_l_jeJournalEntries.Lines.CreditSys = callaza_l_jelJournalEntriesLine.CALLAZA_p_CreditSys;
                            callaza_l_jeJournalEntries.Lines.DebitSys = callaza_l_jelJournalEntriesLine.CALLAZA_p_DebitSys;
                        }

                        callaza_l_jeJournalEntries.Lines.CostingCode = callaza_l_jelJournalEntriesLine.CALLAZA_p_CostingCode;
                        callaza_l_jeJournalEntries.Lines.CostingCode2 = callaza_l_jelJournalEntriesLine.CALLAZA_p_CostingCode2;
                        callaza_l_jeJournalEntries.Lines.CostingCode3 = callaza_l_jelJournalEntriesLine.CALLAZA_p_CostingCode3;
                        callaza_l_jeJournalEntries.Lines.CostingCode4 = callaza_l_jelJournalEntriesLine.CALLAZA_p_CostingCode4;
                        callaza_l_jeJournalEntries.Lines.CostingCode5 = callaza_l_jelJournalEntriesLine.CALLAZA_p_CostingCode5;
                        callaza_l_jeJournalEntries.Lines.ProjectCode = callaza_l_jelJournalEntriesLine.CALLAZA_p_ProjectCode;
                        callaza_l_jeJournalEntries.Lines.Reference1 = callaza_l_jelJournalEntriesLine.CALLAZA_p_Reference1;
                        callaza_l_jeJournalEntries.Lines.Reference2 = callaza_l_jelJournalEntriesLine.CALLAZA_p_Reference2;
                        callaza_l_jeJournalEntries.Lines.AdditionalReference = callaza_l_jelJournalEntriesLine.CALLAZA_p_AdditionalReference;
                        callaza_l_jeJournalEntries.Lines.LineMemo = callaza_l_jelJournalEntriesLine.CALLAZA_p_LineMemo;
                        // Every line takes the header's tax date; lines have no tax date of their
                        // own.
                        callaza_l_jeJournalEntries.Lines.TaxDate = callaza_a_clsJournalEntries.CALLAZA_p_TaxDate;
                        
                        // -1 is the line class default and means the BPLID field is left unset.
                        if (callaza_l_jelJournalEntriesLine.CALLAZA_p_BPLID != -1)
                            callaza_l_jeJournalEntries.Lines.BPLID = callaza_l_jelJournalEntriesLine.CALLAZA_p_BPLID;

                        callaza_l_jeJournalEntries.Lines.Add();
                    }
                }

                // DI Add returns 0 on success; any other value is turned into a formatted error
                // message before another call can overwrite it.
                if (callaza_l_jeJournalEntries.Add() != 0)
                    throw new Exception(this.CALLAZA_m_CompanyGetLastErrorMessage());

                // GetNewObjectCode reports the key of the object just added, so it must follow Add
                // with no other add in between.
                this.callaza_i_sboCompany.GetNewObjectCode(out callaza_l_sDocEntry);
            }
            catch (Exception error)
            {
                // The inner exception is replaced by a plain Exception; only its message survives,
                // after the class-name prefix.
                throw new Exception("CALLAZA_JournalEntries :: " + error.Message);
            }
            finally
            {
                // The COM reference is released on both the success and the failure path.
                if (callaza_l_jeJournalEntries != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_jeJournalEntries);
                    callaza_l_jeJournalEntries = null;
                }
            }
            return callaza_l_sDocEntry;
        }

        public void CALLAZA_m_JournalEntriesLineAdd(CALLAZA_JournalEntriesLine callaza_a_clsJournalEntriesLine)
        {
            this.callaza_i_alJournalEntriesLines.Add(callaza_a_clsJournalEntriesLine);
        }

        /// <summary>
        /// Clears only the lines, so a header can be reused for another entry.
        /// </summary>
        public void CALLAZA_m_JournalEntriesLinesClear()
        {
            this.callaza_i_alJournalEntriesLines.Clear();
        }

        /// <summary>
        /// Formats the most recent DI error as "ErrorCode: &lt;code&gt;; Description:
        /// &lt;text&gt;".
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
                throw new Exception("CALLAZA_JournalEntry :: CompanyGetLastErrorMessage :: " + error.Message);
            }
            return callaza_l_sLastErrorMessage;
        }
    }

    #endregion
}
