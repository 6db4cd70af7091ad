/*
 * Runs a SQL query, or takes an existing recordset, and exposes the result as Rows and Columns
 * collections that both read from that one recordset. The query constructor opens a transaction
 * only when the company has none open, and commits or rolls back only a transaction it opened
 * itself. On failure it releases the recordset and throws a new exception that carries the SQL
 * text. Dispose disposes the columns, then the rows, and releases the recordset only when this
 * instance created it.
 */
using System;
using System.Runtime.InteropServices;

namespace CALLAZA.Base.DataSupply
{
    public class CALLAZA_DataSupply : IDisposable
    {

    /// <summary>
    /// Every column and row reads through this single recordset, so its cursor position is state
    /// shared by all of them.
    /// </summary>
    private SAPbobsCOM.Recordset callaza_i_sboRecordset;
    /// <summary>
    /// Set only by the query constructor after success; a recordset passed in from outside is not
    /// released by Dispose.
    /// </summary>
    private bool callaza_i_bCreatedRecordset;
	private CALLAZA_Rows callaza_i_clsRows;
	private CALLAZA_Columns callaza_i_clsColumns;

        public CALLAZA_DataSupply(SAPbobsCOM.Company callaza_a_sboCompany, string callaza_a_sSQLCommand)
        {
            bool callaza_l_bTransactionAlreadyExists = false;
            try
            {
                // Joins the caller's open transaction instead of starting one, so the caller keeps
                // control of commit and rollback.
                if (callaza_a_sboCompany.InTransaction)
                    callaza_l_bTransactionAlreadyExists = true;
                else
                    callaza_a_sboCompany.StartTransaction();

                callaza_i_sboRecordset = (SAPbobsCOM.Recordset)callaza_a_sboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
                callaza_i_sboRecordset.DoQuery(callaza_a_sSQLCommand);
                // Both collections read Fields and RecordCount, so they must be built after
                // DoQuery.
                callaza_i_clsColumns = new CALLAZA_Columns(this);
                callaza_i_clsRows = new CALLAZA_Rows(this);

                if (!callaza_l_bTransactionAlreadyExists)
                    callaza_a_sboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);

                callaza_i_bCreatedRecordset = true;
            }
            catch (Exception exc)
            {
                if (!callaza_l_bTransactionAlreadyExists)
                    callaza_a_sboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                if (callaza_i_sboRecordset != null)
                {
                    Marshal.ReleaseComObject(callaza_i_sboRecordset);
                    callaza_i_sboRecordset = null;
                }
                // Only the message is kept, prefixed with the SQL text; the original exception is
                // not attached as an inner exception.
                throw new Exception("CALLAZA_DataSupply :: [SQL Command] {" + callaza_a_sSQLCommand + "} " + exc.Message);
            }
        }


        public CALLAZA_DataSupply(SAPbobsCOM.Recordset callaza_a_sboRecordset)
        {
            try
            {
                callaza_i_sboRecordset = callaza_a_sboRecordset;
                callaza_i_clsColumns = new CALLAZA_Columns(this);
                callaza_i_clsRows = new CALLAZA_Rows(this);
            }
            catch (Exception exc)
            {
                // On failure the recordset supplied by the caller is released here as well.
                if (callaza_i_sboRecordset != null)
                {
                    Marshal.ReleaseComObject(callaza_i_sboRecordset);
                    callaza_i_sboRecordset = null;
                }
                throw new Exception("CALLAZA_DataSupply :: " + exc.Message);
            }
        }

		#region Properties

		public CALLAZA_Rows CALLAZA_p_Rows
		{
			get
			{
				return callaza_i_clsRows;
			}
		}
		
		public CALLAZA_Columns CALLAZA_p_Columns
		{
			get
			{
				return callaza_i_clsColumns;
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can move the shared cursor.
		/// </summary>
		internal SAPbobsCOM.Recordset CALLAZA_p_Recordset 
		{
			get
			{
				return callaza_i_sboRecordset;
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
				if ( callaza_i_clsColumns != null )
				{
					callaza_i_clsColumns.Dispose();
				}
				if ( callaza_i_clsRows != null )
				{
					callaza_i_clsRows.Dispose();
				}				
				if ( callaza_i_bCreatedRecordset && callaza_i_sboRecordset != null )
				{
					Marshal.ReleaseComObject( callaza_i_sboRecordset );
					callaza_i_sboRecordset = null;
				}
			}
		}

		#endregion
		
	}
}
