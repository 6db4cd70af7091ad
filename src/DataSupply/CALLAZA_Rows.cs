/*
 * Creates one row object per record and uses the indexer to move the shared recordset cursor to
 * the requested record by the cheapest path. The same index as last time causes no move. Index 0
 * and the last index jump straight to the first or last record, and a neighbour of the last index
 * takes a single step. Any other index is reached by walking from the nearer end. The typed
 * enumerator reads through the indexer, so a foreach steps the cursor record by record.
 */
using System;
using System.Collections;

namespace CALLAZA.Base.DataSupply
{
	public class CALLAZA_Rows : CollectionBase, IDisposable
	{

        private CALLAZA_DataSupply callaza_i_clsDataSupply;
        /// <summary>
        /// Index of the final record, -1 when there are no records.
        /// </summary>
        private int callaza_i_iLastRecord;
		/// <summary>
		/// The backward walk starts counting here, since MoveLast already stands on the final
		/// record.
		/// </summary>
		private int callaza_i_iPreLastRecord;
		/// <summary>
		/// Starts at -1, so that the first read of row 0 moves the cursor to the first record
		/// wherever the recordset stands.
		/// </summary>
		private int callaza_i_iLastIndex = -1;
		/// <summary>
		/// Half of the record count, rounded down; for example, 7 records give 3.
		/// </summary>
		private int callaza_i_iHalfIndex;
        private string callaza_i_sBaseFormName = "CALLAZA_DataSupply";
        #region Constructors

        public CALLAZA_Rows( CALLAZA_DataSupply callaza_a_clsDataSupply )
		{
			callaza_i_clsDataSupply = callaza_a_clsDataSupply;
			// With zero records, the last index is -1 and the range check below rejects every
			// index.
			int callaza_l_iRecordCount = callaza_i_clsDataSupply.CALLAZA_p_Recordset.RecordCount;
			callaza_i_iLastRecord = callaza_l_iRecordCount - 1;
			callaza_i_iPreLastRecord = callaza_l_iRecordCount - 2;

			float callaza_l_fHalfCount = callaza_l_iRecordCount / 2.0f;
			callaza_i_iHalfIndex = ( int ) Math.Floor( callaza_l_fHalfCount );

			for ( int callaza_l_iCounter = 0; callaza_l_iCounter != callaza_l_iRecordCount; callaza_l_iCounter++ )
			{
				CALLAZA_Row callaza_l_clsRow = new CALLAZA_Row( callaza_l_iCounter, callaza_i_clsDataSupply );
				this.CALLAZA_m_Add( callaza_l_clsRow );
			}
		}

		#endregion


		#region Properties

		public CALLAZA_Row this[Int32 callaza_a_iIndex]
		{
			get
			{
				CALLAZA_Row callaza_l_clsReturnValue = null;

				//1rst optimization
				if ( callaza_a_iIndex == callaza_i_iLastIndex )
				{
					callaza_l_clsReturnValue = ( CALLAZA_Row ) this.List[callaza_a_iIndex];
				}
				//2nd optimization
				else if ( callaza_a_iIndex > -1 && callaza_a_iIndex <= callaza_i_iLastRecord )
				{
					callaza_l_clsReturnValue = ( CALLAZA_Row ) this.List[callaza_a_iIndex];

					if ( callaza_a_iIndex == 0 )
					{
						callaza_i_clsDataSupply.CALLAZA_p_Recordset.MoveFirst();
						callaza_i_iLastIndex = callaza_a_iIndex;
					}
					else if ( callaza_a_iIndex == callaza_i_iLastRecord )
					{
						callaza_i_clsDataSupply.CALLAZA_p_Recordset.MoveLast();
						callaza_i_iLastIndex = callaza_a_iIndex;
					}
					else
					{
						// Distance from the record the cursor is on now.
						int callaza_l_iDifference = callaza_a_iIndex - callaza_i_iLastIndex;

						if ( callaza_l_iDifference == 1 )
						{
							callaza_i_clsDataSupply.CALLAZA_p_Recordset.MoveNext();
							callaza_i_iLastIndex = callaza_a_iIndex;
						}
						else if ( callaza_l_iDifference == -1 )
						{
							callaza_i_clsDataSupply.CALLAZA_p_Recordset.MovePrevious();
							callaza_i_iLastIndex = callaza_a_iIndex;
						}
						else 
						{
							// For example, with 10 records (half 5, pre-last 8), index 3 does
							// MoveFirst and 3 MoveNext; index 6 does MoveLast, then MovePrevious
							// for counters 8, 7 and 6, landing on record 6.
							if ( callaza_a_iIndex < callaza_i_iHalfIndex )
							{
								callaza_i_clsDataSupply.CALLAZA_p_Recordset.MoveFirst();
								for ( int callaza_l_iCounter = 1; callaza_l_iCounter <= callaza_a_iIndex; callaza_l_iCounter++ )
								{
									callaza_i_clsDataSupply.CALLAZA_p_Recordset.MoveNext();
								}
								callaza_i_iLastIndex = callaza_a_iIndex;
							}
							else if ( callaza_a_iIndex >= callaza_i_iHalfIndex )
							{
								callaza_i_clsDataSupply.CALLAZA_p_Recordset.MoveLast();
								for ( int callaza_l_iCounter = callaza_i_iPreLastRecord; callaza_l_iCounter >= callaza_a_iIndex; callaza_l_iCounter-- )
								{
									callaza_i_clsDataSupply.CALLAZA_p_Recordset.MovePrevious();
								}
								callaza_i_iLastIndex = callaza_a_iIndex;
							}
						}
					}
				}
				else
				{
					throw new IndexOutOfRangeException( CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Row_01").Replace("%par1%", callaza_a_iIndex.ToString()) );		
				}

				return callaza_l_clsReturnValue;
			}
		}

		/// <summary>
		/// Returns the index of the row the cursor is on, -1 before any row is read.
		/// </summary>
		public int CALLAZA_p_CurrentRowIndex
		{
			get
			{
				return callaza_i_iLastIndex;
			}
		}
		#endregion

		#region Methods

		private bool CALLAZA_m_Add( CALLAZA_Row callaza_a_clsRow )
		{
			bool callaza_l_bReturnValue = false;

			if ( !this.List.Contains( callaza_a_clsRow ) )
			{
				List.Add( callaza_a_clsRow );
				callaza_l_bReturnValue = true;
			}
			return callaza_l_bReturnValue;
		}

		/// <summary>
		/// foreach uses this public method instead of the one from CollectionBase, so each step
		/// goes through the cursor-moving indexer.
		/// </summary>
		public CALLAZA_RowsEnumerator GetEnumerator()
		{
			return new CALLAZA_RowsEnumerator( this );
		}

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool bDisposing )
		{
			if ( bDisposing )
			{
				// This foreach uses the typed enumerator, so disposing moves the cursor through
				// every record in turn.
				foreach ( CALLAZA_Row callaza_l_clsRow in this )
				{
					callaza_l_clsRow.Dispose();
				}

				callaza_i_clsDataSupply = null;
			}
		}
		#endregion

		#region Enumerator

		public class CALLAZA_RowsEnumerator
		{
			private int callaza_i_iIndex;
			private CALLAZA_Rows callaza_i_clsRows;

			/// <summary>
			/// Starts at -1, so the first MoveNext gives index 0, which moves the cursor to the
			/// first record.
			/// </summary>
			public CALLAZA_RowsEnumerator( CALLAZA_Rows callaza_a_clsRows )
			{
				callaza_i_clsRows = callaza_a_clsRows;
				callaza_i_iIndex = -1;
			}

			public bool MoveNext()
			{
				callaza_i_iIndex++;
				// Count is read on every step; once it returns false, reading Current throws from
				// the indexer's range check.
				return ( callaza_i_iIndex	< callaza_i_clsRows.Count );
			}

			public CALLAZA_Row Current
			{
				get
				{
					return callaza_i_clsRows[callaza_i_iIndex];
				}
			}
		}
		#endregion
	}

}
