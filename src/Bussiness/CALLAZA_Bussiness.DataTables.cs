/*
 * Turns SAP Business One query results into ADO.NET DataTables, so callers can work with plain
 * rows instead of a COM Recordset cursor. Two overloads take SQL text and hand the table back
 * through an out parameter. They can also wrap the query in a company transaction, which they
 * commit or roll back only when they opened it themselves. The third overload converts a Recordset
 * the caller already holds and leaves transactions alone. Each overload switches to US culture
 * first, copies field values as strings and releases the COM objects it took in a finally block.
 */
using CALLAZA.Base.AddOn;
using SAPbobsCOM;
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace CALLAZA.Base.Bussiness
{
    public partial class CALLAZA_Bussiness
    {
        #region :: Variable ::

        #endregion

        #region :: Public Function ::

        /// <summary>
        /// Runs a query and copies every row into a DataTable whose columns are all strings. If
        /// callaza_a_bInTransaction is set, the query joins a transaction already open on the company, or
        /// else opens one and commits it here. Any failure is rethrown with a "GetDataTable :: "
        /// prefix and only the message kept.
        /// </summary>
        public void CALLAZA_m_GetDataTable(string callaza_a_sSQLCommand, out DataTable callaza_a_dtOut, bool callaza_a_bInTransaction)
        {
            // True when a transaction was already open on entry; the outer caller then owns the
            // commit or rollback, and this method must not end it.
            bool l_bStartBefor = false;
            callaza_a_dtOut = new DataTable();
            DataRow l_dr;
            SAPbobsCOM.Recordset l_sboRecordset = null;
            SAPbobsCOM.Fields l_colFields = null;
            
            try
            {
                // Set before any value is read, so the ToString calls below format numbers with US
                // conventions, such as a dot for decimals.
                CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();

                //transaction
                if (callaza_a_bInTransaction)
                {
                    if (CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                    {
                        l_bStartBefor = true;
                    }
                    else
                    {
                        CALLAZA_p_AddOn.CALLAZA_p_SboCompany.StartTransaction();
                    }
                }

                //define table
                l_sboRecordset = (SAPbobsCOM.Recordset)CALLAZA_p_AddOn.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

                l_sboRecordset.DoQuery(callaza_a_sSQLCommand);
                // Fields is read after the query so its list matches the result's columns; each
                // name becomes a DataTable column of type string, the default for
                // Columns.Add(name).
                l_colFields = l_sboRecordset.Fields;

                foreach (SAPbobsCOM.Field l_colField in l_colFields)
                {
                    callaza_a_dtOut.Columns.Add(l_colField.Name);
                }

                //adding records
                int l_iRecordCount = l_sboRecordset.RecordCount;

                if (l_iRecordCount > 0)
                {
                    // Rewinds the cursor when it is not already at the start, so the counted loop
                    // below begins at the first record.
                    if (l_sboRecordset.BoF == false)
                    {
                        l_sboRecordset.MoveFirst();
                    }
                    for (int iRecord = 0; iRecord < l_iRecordCount; iRecord++)
                    {
                        l_dr = callaza_a_dtOut.NewRow();
                        foreach (SAPbobsCOM.Field l_Field in l_colFields)
                        {
                            // Floats go through decimal so they print as plain digits rather than
                            // in double formatting: 0.00001 gives "0.00001" instead of "1E-05".
                            if (l_Field.Type == BoFieldTypes.db_Float)
                                l_dr[l_Field.Name] = Convert.ToDecimal(l_Field.Value).ToString();
                            else
                                l_dr[l_Field.Name] = (l_Field.Value).ToString();
                        }
                        callaza_a_dtOut.Rows.Add(l_dr);
                        // MoveNext is skipped after the last record, so with three records it runs
                        // after the first and second only, and the cursor ends on the third.
                        if (iRecord < l_iRecordCount - 1)
                        {
                            l_sboRecordset.MoveNext();
                        }
                    }
                }

                //transaction
                if (!l_bStartBefor & callaza_a_bInTransaction)
                {
                    // Commits only a transaction this call opened; a borrowed one stays open for
                    // its owner.
                    CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                }
            }
            catch (Exception ex)
            {
                //transaction
                if (!l_bStartBefor & callaza_a_bInTransaction)
                {
                    // Rollback follows the same ownership rule, so an outer transaction is left
                    // for its owner to end.
                    CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                }

                throw new Exception("GetDataTable :: " + ex.Message);
            }
            finally
            {
                //release com
                if (l_colFields != null)
                    Marshal.ReleaseComObject(l_colFields);

                // Fields is released before the Recordset it came from; either may still be null
                // when the failure happened before it was assigned.
                if (l_sboRecordset != null)
                    Marshal.ReleaseComObject(l_sboRecordset);

                //dispose com
                l_colFields = null;
                l_sboRecordset = null;
                l_dr = null;
            }
        }



        /// <summary>
        /// Works like the overload above, but when a_bGetAsXML is set it tries to build the table
        /// from the recordset's XML export, and falls back to the field-by-field copy when that
        /// export throws.
        /// </summary>
        public void CALLAZA_m_GetDataTable(string callaza_a_sSQLCommand, out DataTable callaza_a_dtOut, bool callaza_a_bInTransaction, bool a_bGetAsXML)
        {
            bool l_bStartBefor = false;
            callaza_a_dtOut = new DataTable();
            SAPbobsCOM.Recordset l_sboRecordset = null;
            SAPbobsCOM.Fields l_colFields = null;

            try
            {
                CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();

                //transaction
                if (callaza_a_bInTransaction)
                {
                    if (CALLAZA_p_AddOn.CALLAZA_p_SboCompany.InTransaction)
                    {
                        l_bStartBefor = true;
                    }
                    else
                    {
                        CALLAZA_p_AddOn.CALLAZA_p_SboCompany.StartTransaction();
                    }
                }

                //define table
                l_sboRecordset = (SAPbobsCOM.Recordset)CALLAZA_p_AddOn.CALLAZA_p_SboCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

                l_sboRecordset.DoQuery(callaza_a_sSQLCommand);

                bool l_bError = false;
                // A trial export whose result is discarded; any exception just marks the XML path
                // as unusable.
                try
                {
                    if (a_bGetAsXML)
                        l_sboRecordset.GetAsXML();
                }
                catch
                {
                    l_bError = true;
                }

                if (l_bError || !a_bGetAsXML)
                {
                    l_colFields = l_sboRecordset.Fields;

                    foreach (SAPbobsCOM.Field l_colField in l_colFields)
                    {
                        callaza_a_dtOut.Columns.Add(l_colField.Name);
                    }

                    //adding records
                    int l_iRecordCount = l_sboRecordset.RecordCount;

                    if (l_iRecordCount > 0)
                    {
                        if (l_sboRecordset.BoF == false)
                        {
                            l_sboRecordset.MoveFirst();
                        }
                        for (int iRecord = 0; iRecord < l_iRecordCount; iRecord++)
                        {
                            DataRow l_dr = callaza_a_dtOut.NewRow();
                            foreach (SAPbobsCOM.Field l_Field in l_colFields)
                            {
                                if (l_Field.Type == BoFieldTypes.db_Float)
                                    l_dr[l_Field.Name] = Convert.ToDecimal(l_Field.Value).ToString();
                                else
                                    l_dr[l_Field.Name] = (l_Field.Value).ToString();
                            }
                            callaza_a_dtOut.Rows.Add(l_dr);
                            if (iRecord < l_iRecordCount - 1)
                            {
                                l_sboRecordset.MoveNext();
                            }
                        }
                    }
                }
                else if (l_sboRecordset.RecordCount > 0)
                {
                    // The XML path is taken only when rows exist. ReadXml with Auto infers the
                    // schema, and the table inferred for elements named row replaces the empty
                    // table made at the start. If no table of that name is inferred, the indexer
                    // yields null. Column names and types here come from the inference, not from
                    // the Fields list.
                    StringReader sr = new StringReader(l_sboRecordset.GetAsXML());
                    DataSet ds = null;
                    ds = new DataSet();
                    ds.ReadXml(sr, XmlReadMode.Auto);

                    callaza_a_dtOut = ds.Tables["row"];
                }
                else
                {
                    // With no rows, only the columns are built, so the caller still gets the
                    // result's schema in an empty table.
                    l_colFields = l_sboRecordset.Fields;

                    foreach (SAPbobsCOM.Field l_colField in l_colFields)
                    {
                        callaza_a_dtOut.Columns.Add(l_colField.Name);
                    }
                }

                //transaction
                if (!l_bStartBefor & callaza_a_bInTransaction)
                {
                    CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_Commit);
                }
            }
            catch (Exception ex)
            {
                //transaction
                if (!l_bStartBefor & callaza_a_bInTransaction)
                {
                    CALLAZA_p_AddOn.CALLAZA_p_SboCompany.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);
                }

                throw new Exception("GetDataTable :: " + ex.Message);
            }
            finally
            {
                //release com
                if (l_colFields != null)
                    Marshal.ReleaseComObject(l_colFields);

                if (l_sboRecordset != null)
                    Marshal.ReleaseComObject(l_sboRecordset);

                //dispose com
                l_colFields = null;
                l_sboRecordset = null;
            }
        }


        /// <summary>
        /// Converts a Recordset the caller has already queried and owns; it starts no transaction
        /// and does not release the recordset, only the Fields object it read.
        /// </summary>
        public DataTable CALLAZA_m_GetDataTable(SAPbobsCOM.Recordset callaza_SboRecordSet)
        {
            DataTable l_tblOut = new DataTable();
            SAPbobsCOM.Fields l_colFields = null;

            try
            {
                CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();

                l_colFields = callaza_SboRecordSet.Fields;

                foreach (SAPbobsCOM.Field l_colField in l_colFields)
                {
                    l_tblOut.Columns.Add(l_colField.Name);
                }

                //adding records
                if (callaza_SboRecordSet.RecordCount > 0)
                {
                    // Always rewinds first, so records the caller has already moved past are
                    // included. Afterwards the cursor sits past the last record, so a caller
                    // reusing the recordset must call MoveFirst again.
                    callaza_SboRecordSet.MoveFirst();
                    for (int iRecord = 0; iRecord < callaza_SboRecordSet.RecordCount; iRecord++)
                    {
                        DataRow dr = l_tblOut.NewRow();
                        foreach (SAPbobsCOM.Field l_Field in l_colFields)
                        {
                            if (l_Field.Type == BoFieldTypes.db_Float)
                                dr[l_Field.Name] = Convert.ToDecimal(l_Field.Value).ToString();
                            else
                                dr[l_Field.Name] = (l_Field.Value).ToString();
                        }
                        l_tblOut.Rows.Add(dr);

                        callaza_SboRecordSet.MoveNext();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                //release com
                if (l_colFields != null)
                    Marshal.ReleaseComObject(l_colFields);

                //dispose com
                l_colFields = null;
            }

            // Returns the table directly, unlike the overloads above; with zero records it holds
            // only the columns.
            return l_tblOut;
        }

        #endregion
    }
}
