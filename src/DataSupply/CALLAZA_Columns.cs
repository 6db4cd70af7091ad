/*
 * Builds one column per field of the data supply's recordset, in field order. Beside the inherited
 * list it keeps a parallel list of field names, so a name lookup finds the same position as the
 * column. Three indexers find a column by name, by position or by instance, and each throws
 * IndexOutOfRangeException with a localized message when nothing matches. Dispose disposes every
 * column, which releases its COM field.
 */
using System;
using System.Collections;

namespace CALLAZA.Base.DataSupply
{
	public class CALLAZA_Columns : CollectionBase, IDisposable
	{
        /// <summary>
        /// Position i here names the column at position i in List; this holds because columns are
        /// only added through CALLAZA_m_Add, which appends to both lists together.
        /// </summary>
        private ArrayList callaza_i_alNames;
        private CALLAZA_DataSupply callaza_i_clsDataSupply;
        private string callaza_i_sBaseFormName = "CALLAZA_DataSupply";
        #region Constructors

        public CALLAZA_Columns( CALLAZA_DataSupply callaza_a_clsDataSupply )
		{
			callaza_i_alNames = new ArrayList();
			callaza_i_clsDataSupply = callaza_a_clsDataSupply;

			// A recordset with no fields gives an empty collection.
			for ( int callaza_l_iCounter = 0; callaza_l_iCounter != callaza_i_clsDataSupply.CALLAZA_p_Recordset.Fields.Count; callaza_l_iCounter++ )
			{
				CALLAZA_Column callaza_l_clsColumn = new CALLAZA_Column( callaza_l_iCounter, callaza_i_clsDataSupply );
				this.CALLAZA_m_Add( callaza_l_clsColumn );
			}
		}

		#endregion

		#region Properties

		public CALLAZA_Column this[String callaza_a_sName]
		{
			get
			{
				CALLAZA_Column callaza_l_clsColumn = null;

				// ArrayList.IndexOf compares strings with Equals, so the match is case-sensitive,
				// and with duplicate field names the first one wins.
				int callaza_l_iIndex = callaza_i_alNames.IndexOf( callaza_a_sName );
				if ( callaza_l_iIndex != -1 )
				{
					callaza_l_clsColumn = ( CALLAZA_Column ) this.List[callaza_l_iIndex];
				}
				else
				{
					// The message template's %par1% placeholder is replaced by the requested name.
					throw new IndexOutOfRangeException( CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Column_01").Replace("%par1%", callaza_a_sName) );	
				}

				return callaza_l_clsColumn;
			}
		}

		public CALLAZA_Column this[Int32 callaza_a_iIndex]
		{
			get
			{
				CALLAZA_Column callaza_l_clsColumn = null;

				if ( callaza_a_iIndex >= 0 && callaza_a_iIndex < this.List.Count )
				{
					callaza_l_clsColumn = ( CALLAZA_Column ) this.List[callaza_a_iIndex];
				}
				else
				{
					throw new IndexOutOfRangeException( CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Column_02").Replace("%par1%", callaza_a_iIndex.ToString()) );						
				}

				return callaza_l_clsColumn;
			}
		}

		/// <summary>
		/// Returns the very instance passed in, once the lookup has confirmed that it belongs to
		/// this collection.
		/// </summary>
		public CALLAZA_Column this[CALLAZA_Column callaza_a_clsColumn]
		{
			get
			{
				CALLAZA_Column callaza_l_clsColumn = null;

				int callaza_l_iIndex = this.List.IndexOf( callaza_a_clsColumn );
				if ( callaza_l_iIndex != -1 )
				{
					callaza_l_clsColumn = ( CALLAZA_Column ) this.List[callaza_l_iIndex];
				}
				else
				{
					throw new IndexOutOfRangeException( CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Column_03").Replace("%par1%", callaza_a_clsColumn.CALLAZA_p_Name) );		
				}

				return callaza_l_clsColumn;
			}
		}
		#endregion

		#region Methods

		public bool CALLAZA_m_Contains( string callaza_a_sColumnName )
		{
			return callaza_i_alNames.Contains( callaza_a_sColumnName );
		}

		private bool CALLAZA_m_Add( CALLAZA_Column callaza_a_clsColumn )
		{
			bool callaza_l_bReturnValue = false;

			// Columns use reference equality, so every new column is added, even one with a name
			// already in the list.
			if ( !this.List.Contains( callaza_a_clsColumn ) )
			{
				callaza_i_alNames.Add( callaza_a_clsColumn.CALLAZA_p_Name );
				List.Add( callaza_a_clsColumn );
				callaza_l_bReturnValue = true;
			}
			return callaza_l_bReturnValue;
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
				foreach ( CALLAZA_Column callaza_l_clsColumn in this )
				{
					callaza_l_clsColumn.Dispose();
				}

				callaza_i_alNames = null;
				callaza_i_clsDataSupply = null;
			}
		}
		#endregion
	}
}
