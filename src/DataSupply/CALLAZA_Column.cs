/*
 * Wraps one field of the recordset held by a data supply, looked up by its position when the
 * column is built. Value is read from that field each time it is asked for, so it follows whatever
 * record the shared recordset cursor is on.
 */
using System;

namespace CALLAZA.Base.DataSupply
{
    public class CALLAZA_Column : IDisposable
    {
        private CALLAZA_DataSupply callaza_i_clsDataSupply;
		private SAPbobsCOM.Field callaza_i_sboField;
		private int callaza_i_iIndex;

        public CALLAZA_Column( int callaza_a_iIndex, CALLAZA_DataSupply callaza_a_clsDataSupply )
		{
			callaza_i_clsDataSupply = callaza_a_clsDataSupply;
			callaza_i_sboField = callaza_i_clsDataSupply.CALLAZA_p_Recordset.Fields.Item( callaza_a_iIndex );
			callaza_i_iIndex = callaza_a_iIndex;
		}

		#region Properties

		public string CALLAZA_p_Name
		{
			get
			{
				return callaza_i_sboField.Name;
			}
		}

		public string CALLAZA_p_Value
		{
			get
			{
				string callaza_l_sReturnValue = "";
				// Float values go through decimal before formatting, so a double such as 0.00001
				// prints as "0.00001" rather than "1E-05", in the current culture's format.
				if ( callaza_i_sboField.Type == SAPbobsCOM.BoFieldTypes.db_Float )
				{
					callaza_l_sReturnValue = Convert.ToDecimal( callaza_i_sboField.Value ).ToString();
				}
				else
					callaza_l_sReturnValue = callaza_i_sboField.Value.ToString();

				return callaza_l_sReturnValue;
			}
		}

		public int CALLAZA_p_Index
		{
			get
			{
				return callaza_i_iIndex;
			}
		}

		#endregion

		#region Methods

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool bDisposing )
		{
			if ( bDisposing )
			{
				callaza_i_clsDataSupply = null;
				// Releases the COM field reference; after this the column can no longer be read.
				System.Runtime.InteropServices.Marshal.ReleaseComObject( callaza_i_sboField );
				callaza_i_sboField = null;
			}
		}

		#endregion
	}
}
