/*
 * Holds only a record position and a link to its data supply, not any values. To read a row's
 * values, index Rows first so the shared cursor moves to the record, then read from Columns.
 */
using System;

namespace CALLAZA.Base.DataSupply
{
	public class CALLAZA_Row : IDisposable
	{
		private CALLAZA_DataSupply callaza_i_clsDataSupply;
		private int callaza_i_iIndex;

        public CALLAZA_Row( int callaza_a_iIndex, CALLAZA_DataSupply callaza_a_clsDataSupply )
		{
			callaza_i_iIndex = callaza_a_iIndex;
			callaza_i_clsDataSupply = callaza_a_clsDataSupply;
		}

		#region Properties

		/// <summary>
		/// Every row returns the same shared collection, so the values read through it belong to
		/// the record the cursor is on, not necessarily to this row's index.
		/// </summary>
		public CALLAZA_Columns CALLAZA_p_Columns
		{
			get
			{
				return callaza_i_clsDataSupply.CALLAZA_p_Columns;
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
			}
		}
		#endregion
	}
}
