/*
 * Holds one journal entry line and fixes which side it can carry. The operation chosen at
 * construction decides whether the Debit or Credit setters keep their value or store zero: MD
 * keeps debits and zeroes credits, and DAL keeps credits and zeroes debits. Setting either
 * system-currency amount raises a flag. The journal entry class checks that flag before it copies
 * both system amounts onto the DI line.
 */
namespace CALLAZA.Base.JournalEntries
{
    #region

    public class CALLAZA_JournalEntriesLine
    {
        private double callaza_i_dCredit;
        private double callaza_i_dDebit;
        private double callaza_i_dCreditSys;
        private double callaza_i_dDebitSys;
        private bool callaza_i_bSystemCurrency;        
        /// <summary>
        /// Fixed by the constructor; no setter exists, so a line cannot change sides later.
        /// </summary>
        private callaza_enum_JournalEntriesLineOperation callaza_i_enumOperation;

        private string callaza_i_sShortName = "";
        private string callaza_i_sContraAccount = "";
        private string callaza_i_sCostingCode = "";
        private string callaza_i_sCostingCode2 = "";
        private string callaza_i_sCostingCode3 = "";
        private string callaza_i_sCostingCode4 = "";
        private string callaza_i_sCostingCode5 = "";
        private string callaza_i_sProjectCode = "";
        private string callaza_i_sReference1 = "";
        private string callaza_i_sReference2 = "";
        private string callaza_i_sAdditionalReference = "";
        private string callaza_i_sLineMemo = "";
        /// <summary>
        /// -1 means no branch; the journal entry class writes BPLID only when the value differs
        /// from -1, so 0 is written.
        /// </summary>
        private int callaza_i_iBPLID = -1;

        /// <summary>
        /// The values mean nothing on their own; their effect lies wholly in which amount setters
        /// keep their input.
        /// </summary>
        public enum callaza_enum_JournalEntriesLineOperation
        {
            MD,
            DAL
        }

        /// <summary>
        /// The only constructor, so every line must choose its operation up front.
        /// </summary>
        public CALLAZA_JournalEntriesLine(callaza_enum_JournalEntriesLineOperation callaza_a_enum)
        {
            this.callaza_i_enumOperation = callaza_a_enum;
        }

        public string CALLAZA_p_ShortName
        {
            set { this.callaza_i_sShortName = value; }
            get { return this.callaza_i_sShortName; }
        }

        public string CALLAZA_p_ContraAccount
        {
            set { this.callaza_i_sContraAccount = value; }
            get { return this.callaza_i_sContraAccount; }
        }

        /// <summary>
        /// On a DAL line, setting Credit to 150 stores 150; on an MD line the same call stores 0.
        /// The getter returns whatever was stored.
        /// </summary>
        public double CALLAZA_p_Credit
        {
            set
            {
                if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.MD)
                    this.callaza_i_dCredit = 0;
                else if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.DAL)
                    this.callaza_i_dCredit = value;
            }
            get { return this.callaza_i_dCredit; }
        }

        /// <summary>
        /// On an MD line, setting Debit to 200 stores 200; on a DAL line it stores 0. For an MD or
        /// DAL line, one of Debit and Credit is therefore always 0.
        /// </summary>
        public double CALLAZA_p_Debit
        {
            set
            {
                if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.DAL)
                    this.callaza_i_dDebit = 0;
                else if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.MD)
                    this.callaza_i_dDebit = value;
            }
            get { return this.callaza_i_dDebit; }
        }

        public double CALLAZA_p_CreditSys
        {
            set
            {
                // The flag is raised before the branch, so even a zeroed value turns it on.
                // Setting CreditSys to 50 on an MD line stores 0, yet both system amounts are then
                // written, with DebitSys 0 unless it was set.
                this.callaza_i_bSystemCurrency = true;
                if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.MD)
                    this.callaza_i_dCreditSys = 0;
                else if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.DAL)
                    this.callaza_i_dCreditSys = value;
            }
            get { return this.callaza_i_dCreditSys; }
        }

        public double CALLAZA_p_DebitSys
        {
            set
            {
                // As with CreditSys, the flag is raised even when the operation forces the stored
                // value to 0.
                this.callaza_i_bSystemCurrency = true;
                if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.DAL)
                    this.callaza_i_dDebitSys = 0;
                else if (this.callaza_i_enumOperation == callaza_enum_JournalEntriesLineOperation.MD)
                    this.callaza_i_dDebitSys = value;
            }
            get { return this.callaza_i_dDebitSys; }
        }

        /// <summary>
        /// Read-only and never reset, so once either system amount has been set, the flag stays on
        /// for the life of the line.
        /// </summary>
        public bool CALLAZA_p_SystemCurrency
        {
            get { return this.callaza_i_bSystemCurrency; }
        }

        /// <summary>
        /// The five costing codes default to empty strings and map one-to-one onto the DI line's
        /// CostingCode to CostingCode5.
        /// </summary>
        public string CALLAZA_p_CostingCode
        {
            set { this.callaza_i_sCostingCode = value; }
            get { return this.callaza_i_sCostingCode; }
        }

        public string CALLAZA_p_CostingCode2
        {
            set { this.callaza_i_sCostingCode2 = value; }
            get { return this.callaza_i_sCostingCode2; }
        }

        public string CALLAZA_p_CostingCode3
        {
            set { this.callaza_i_sCostingCode3 = value; }
            get { return this.callaza_i_sCostingCode3; }
        }

        public string CALLAZA_p_CostingCode4
        {
            set { this.callaza_i_sCostingCode4 = value; }
            get { return this.callaza_i_sCostingCode4; }
        }

        public string CALLAZA_p_CostingCode5
        {
            set { this.callaza_i_sCostingCode5 = value; }
            get { return this.callaza_i_sCostingCode5; }
        }

        public string CALLAZA_p_ProjectCode
        {
            set { this.callaza_i_sProjectCode = value; }
            get { return this.callaza_i_sProjectCode; }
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

        public string CALLAZA_p_AdditionalReference
        {
            set { this.callaza_i_sAdditionalReference = value; }
            get { return this.callaza_i_sAdditionalReference; }
        }

        public string CALLAZA_p_LineMemo
        {
            set { this.callaza_i_sLineMemo = value; }
            get { return this.callaza_i_sLineMemo; }
        }

        /// <summary>
        /// Any value other than -1, including 0, is copied to the DI line's BPLID field.
        /// </summary>
        public int CALLAZA_p_BPLID
        {
            set { this.callaza_i_iBPLID = value; }
            get { return this.callaza_i_iBPLID; }
        }
    }

    #endregion
}
