/*
 * Holds the values of one inventory-exit line; the inventory exit class copies item code,
 * description, quantity, prices, account, costing and project codes onto a DI document line when
 * it posts.
 */
namespace CALLAZA.Base.InventoryGenExit
{
    #region

    public class CALLAZA_InventoryGenExitLine
    {        
        /// <summary>
        /// The numeric fields default to 0 and are passed on unchanged; nothing checks for negative
        /// or zero amounts.
        /// </summary>
        private double callaza_i_dQuantity;
        private double callaza_i_dPrice;
        private double callaza_i_dUnitPrice;
        private double callaza_i_dLineTotal;

        /// <summary>
        /// Strings start empty rather than null, so any field left unset is sent to the document as
        /// an empty string.
        /// </summary>
        private string callaza_i_sItemCode = "";
        private string callaza_i_sItemDescription = "";        
        private string callaza_i_sAccountCode = "";
        private string callaza_i_sCostingCode = "";
        private string callaza_i_sProjectCode = "";

        /// <summary>
        /// No setter validates its input; any value, including null for the strings, is stored as
        /// given.
        /// </summary>
        public CALLAZA_InventoryGenExitLine()
        {
        }

        public string CALLAZA_p_ItemCode
        {
            set { this.callaza_i_sItemCode = value; }
            get { return this.callaza_i_sItemCode; }
        }

        public string CALLAZA_p_ItemDescription
        {
            set { this.callaza_i_sItemDescription = value; }
            get { return this.callaza_i_sItemDescription; }
        }

        public double CALLAZA_p_Quantity
        {
            set { this.callaza_i_dQuantity = value; }
            get { return this.callaza_i_dQuantity; }
        }

        public double CALLAZA_p_Price
        {
            set { this.callaza_i_dPrice = value; }
            get { return this.callaza_i_dPrice; }
        }

        public double CALLAZA_p_UnitPrice
        {
            set { this.callaza_i_dUnitPrice = value; }
            get { return this.callaza_i_dUnitPrice; }
        }

        public double CALLAZA_p_LineTotal
        {
            set { this.callaza_i_dLineTotal = value; }
            get { return this.callaza_i_dLineTotal; }
        }

        public string CALLAZA_p_AccountCode
        {
            set { this.callaza_i_sAccountCode = value; }
            get { return this.callaza_i_sAccountCode; }
        }

        public string CALLAZA_p_CostingCode
        {
            set { this.callaza_i_sCostingCode = value; }
            get { return this.callaza_i_sCostingCode; }
        }

        public string CALLAZA_p_ProjectCode
        {
            set { this.callaza_i_sProjectCode = value; }
            get { return this.callaza_i_sProjectCode; }
        }
    }

    #endregion
}
