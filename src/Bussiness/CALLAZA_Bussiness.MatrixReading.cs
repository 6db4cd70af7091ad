using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using SAPbobsCOM;
using SAPbouiCOM;
using System.Data.OleDb;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace CALLAZA.Base.Bussiness
{
    public partial class CALLAZA_Bussiness
    {
        /// <summary>Selects all rows in the given matrix</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        public void CALLAZA_m_SelectMatrixRowsAll(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix)
        {
             
            // Selects every row from 1 to RowCount; an empty matrix leaves the selection
            // untouched.
            SAPbouiCOM.Matrix callaza_t_sboMatrix;
            ArrayList alRowNos = new ArrayList();

            try
            {
                callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;

                // Row numbers are 1-based, so a matrix with 3 rows yields 1, 2 and 3.
                for (int iRowCount = callaza_t_sboMatrix.RowCount, iRow = 1; iRow <= iRowCount; iRow++)
                {
                    alRowNos.Add(iRow);
                }

                foreach (int i in alRowNos)
                {
                    // The third argument adds each row to the selection instead of replacing it,
                    // so all rows end up selected together.
                    callaza_t_sboMatrix.SelectRow(i, true, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Get the selected row/s in the matrix as arraylist</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        /// <returns>ArrayList of Selected Row no</returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixSelectedRows(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix)
        {
            try
            {
                SAPbouiCOM.Matrix callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                return CALLAZA_m_GetMatrixSelectedRows(callaza_a_sboForm, callaza_t_sboMatrix);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Get the selected row/s in the given matrix as arraylist</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        /// <returns>ArrayList of Selected Row no</returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixSelectedRows(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix)
        {
            System.Collections.ArrayList callaza_t_alSelectedRows = new System.Collections.ArrayList();
            try
            {
                int callaza_t_iLastVisibleRow = callaza_a_sboMatrix.RowCount;
                int callaza_t_iVisibleRow = 0;
                int callaza_t_iSelectedRow = 0;

                // The loop stops at -1 or once the last found row reaches RowCount. With rows 2
                // and 5 selected out of 6, it searches from 0 to find 2, then from 2 to find 5,
                // then from 5 to get -1.
                while (callaza_t_iVisibleRow < callaza_t_iLastVisibleRow)
                {
                    callaza_t_iSelectedRow = callaza_a_sboMatrix.GetNextSelectedRow(callaza_t_iVisibleRow, SAPbouiCOM.BoOrderType.ot_RowOrder);
                    if (callaza_t_iSelectedRow == -1)
                    {
                        break;
                    }
                    else
                    {
                        // Searching again from the row just found moves forward, so no row is
                        // reported twice.
                        callaza_t_iVisibleRow = callaza_t_iSelectedRow;
                        callaza_t_alSelectedRows.Add(callaza_t_iSelectedRow);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // The list is empty when no row is selected or the matrix has no rows.
            return callaza_t_alSelectedRows;
        }

        /// <summary>Get all the rows as DataTable</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        /// <returns>DataTable filled with rows, the column name will be the Column Unique ID and the Caption will be the Column Alias</returns>
        public System.Data.DataTable CALLAZA_m_GetMatrixRecords(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix)
        {

            try
            {
                SAPbouiCOM.Matrix callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                return CALLAZA_m_GetMatrixRecords(callaza_a_sboForm, callaza_t_sboMatrix);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>Get all the rows as DataTable</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        /// <returns>DataTable filled with rows, the column name will be the Column Unique ID and the Caption will be the Column Alias</returns>
        public System.Data.DataTable CALLAZA_m_GetMatrixRecords(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix)
        {

            SAPbouiCOM.Columns callaza_t_sboColumns;//Form Matrix Columns
            DataRow callaza_t_sboDataRow;
            SAPbouiCOM.UserDataSources callaza_t_sboUserdatasources;//Form Userdatasources

            System.Data.DataTable callaza_t_dtRecords = new System.Data.DataTable();

            try
            {
                callaza_t_sboColumns = callaza_a_sboMatrix.Columns;
                callaza_t_sboUserdatasources = callaza_a_sboForm.DataSources.UserDataSources;


                foreach (SAPbouiCOM.Column callaza_t_sboColumn in callaza_t_sboColumns)
                {
                    // Columns are added in matrix column order; a repeated UniqueID would make
                    // Columns.Add throw.
                    System.Data.DataColumn callaza_t_sboDataColumn = callaza_t_dtRecords.Columns.Add(callaza_t_sboColumn.UniqueID);
                    callaza_t_sboDataColumn.Caption = callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.Alias;
                }

                for (int callaza_t_iRowCount = callaza_a_sboMatrix.RowCount, callaza_t_iRowIndex = 1; callaza_t_iRowIndex <= callaza_t_iRowCount; callaza_t_iRowIndex++)
                {
                    // GetLineData loads this row into the form's bound data sources. The user data
                    // source reads below only return this row's values when they come after this
                    // call.
                    callaza_a_sboMatrix.GetLineData(callaza_t_iRowIndex);
                    callaza_t_sboDataRow = callaza_t_dtRecords.NewRow();
                    callaza_t_dtRecords.Rows.Add(callaza_t_sboDataRow);

                    foreach (SAPbouiCOM.Column callaza_t_sboColumn in callaza_t_sboColumns)
                    {
                        string callaza_t_sValue = "";
                        // A column whose TableName is not null goes to the cell reader. That
                        // reader checks again and uses the user data source itself when TableName
                        // is empty.
                        if (callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.TableName != null)
                        {
                            callaza_t_sValue = CALLAZA_m_GetMatrixCellValue(callaza_a_sboForm, callaza_a_sboMatrix, callaza_t_sboColumn.UniqueID, callaza_t_iRowIndex);
                        }
                        else
                        {
                            // A column with no table binding is read through the user data source
                            // named by its alias. ValueEx gives the stored value, not the
                            // displayed text.
                            string callaza_t_sAlias = callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.Alias;
                            callaza_t_sValue = callaza_t_sboUserdatasources.Item(callaza_t_sAlias).ValueEx;
                        }
                        // Every cell is stored as a string, so the DataTable columns hold text
                        // whatever the source type.
                        callaza_t_sboDataRow[callaza_t_sboColumn.UniqueID] = callaza_t_sValue;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            // With no rows the table still has all its columns but no data rows.
            return callaza_t_dtRecords;
        }


        /// <summary>Get all the selected rows as DataTable</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        ///  <param name="callaza_a_alSelectedRecords" mode="IN">ArrayList of selected row no to get</param>
        /// <returns>DataTable filled with given rows records, the column name will be the Column Unique ID and the Caption will be the Column Alias</returns>
        public System.Data.DataTable CALLAZA_m_GetMatrixRecords(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, System.Collections.ArrayList callaza_a_alSelectedRecords)
        {
            try
            {
                SAPbouiCOM.Matrix callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                return CALLAZA_m_GetMatrixRecords(callaza_a_sboForm, callaza_t_sboMatrix, callaza_a_alSelectedRecords);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>Get all the selected rows as DataTable</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        ///  <param name="callaza_a_alSelectedRecords" mode="IN">ArrayList of selected row no to get</param>
        /// <returns>DataTable filled with given rows records, the column name will be the Column Unique ID and the Caption will be the Column Alias</returns>
        public System.Data.DataTable CALLAZA_m_GetMatrixRecords(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, System.Collections.ArrayList callaza_a_alSelectedRecords)
        {

            SAPbouiCOM.Columns callaza_t_sboColumns;//Form Matrix Columns
            DataRow callaza_t_sboDataRow;
            SAPbouiCOM.UserDataSources callaza_t_sboUserdatasources;//Form Userdatasources

            System.Data.DataTable callaza_t_dtRecords = new System.Data.DataTable();

            try
            {
                callaza_t_sboColumns = callaza_a_sboMatrix.Columns;
                callaza_t_sboUserdatasources = callaza_a_sboForm.DataSources.UserDataSources;


                foreach (SAPbouiCOM.Column callaza_t_sboColumn in callaza_t_sboColumns)
                {
                    System.Data.DataColumn callaza_t_sboDataColumn = callaza_t_dtRecords.Columns.Add(callaza_t_sboColumn.UniqueID);
                    callaza_t_sboDataColumn.Caption = callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.Alias;
                }

                // Each entry must be a boxed int holding a 1-based row number; any other type
                // makes the foreach cast throw.
                foreach (int callaza_t_iRowIndex in callaza_a_alSelectedRecords)
                {
                    // Loads the chosen row before its unbound columns are read from the user data
                    // sources.
                    callaza_a_sboMatrix.GetLineData(callaza_t_iRowIndex);
                    callaza_t_sboDataRow = callaza_t_dtRecords.NewRow();
                    callaza_t_dtRecords.Rows.Add(callaza_t_sboDataRow);

                    foreach (SAPbouiCOM.Column callaza_t_sboColumn in callaza_t_sboColumns)
                    {
                        string callaza_t_sValue = "";
                        // The check matches the full-table version, so both overloads give the
                        // same value for the same cell.
                        if (callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.TableName != null)
                        {
                            callaza_t_sValue = CALLAZA_m_GetMatrixCellValue(callaza_a_sboForm, callaza_a_sboMatrix, callaza_t_sboColumn.UniqueID, callaza_t_iRowIndex);
                        }
                        else
                        {
                            string callaza_t_sAlias = callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.Alias;
                            callaza_t_sValue = callaza_t_sboUserdatasources.Item(callaza_t_sAlias).ValueEx;
                        }
                        callaza_t_sboDataRow[callaza_t_sboColumn.UniqueID] = callaza_t_sValue;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_t_dtRecords;
        }


        /// <summary>Get a particular row as DataTable</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>DataTable filled with given row record, the column name will be the Column Unique ID and the Caption will be the Column Alias</returns>
        public System.Data.DataTable CALLAZA_m_GetMatrixRecord(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, int callaza_a_iRow)
        {
            try
            {
                SAPbouiCOM.Matrix callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                return CALLAZA_m_GetMatrixRecord(callaza_a_sboForm, callaza_t_sboMatrix, callaza_a_iRow);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Get a particular row given its matrix object as DataTable</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>DataTable filled with given row record, the column name will be the Column Unique ID and the Caption will be the Column Alias</returns>
        public System.Data.DataTable CALLAZA_m_GetMatrixRecord(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, int callaza_a_iRow)
        {
            SAPbouiCOM.Columns callaza_t_sboColumns;//Form Matrix Columns
            DataRow callaza_t_sboDataRow;
            SAPbouiCOM.UserDataSources callaza_t_sboUserdatasources;//Form Userdatasources

            System.Data.DataTable callaza_t_dtRecords = new System.Data.DataTable();

            try
            {
                callaza_t_sboColumns = callaza_a_sboMatrix.Columns;
                callaza_t_sboUserdatasources = callaza_a_sboForm.DataSources.UserDataSources;


                foreach (SAPbouiCOM.Column callaza_t_sboColumn in callaza_t_sboColumns)
                {
                    System.Data.DataColumn callaza_t_sboDataColumn = callaza_t_dtRecords.Columns.Add(callaza_t_sboColumn.UniqueID);
                    callaza_t_sboDataColumn.Caption = callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.Alias;
                }

                // Loads the requested row so the user data sources hold its values before they are
                // read.
                callaza_a_sboMatrix.GetLineData(callaza_a_iRow);
                callaza_t_sboDataRow = callaza_t_dtRecords.NewRow();
                callaza_t_dtRecords.Rows.Add(callaza_t_sboDataRow);

                foreach (SAPbouiCOM.Column callaza_t_sboColumn in callaza_t_sboColumns)
                {
                    string callaza_t_sAlias = callaza_t_sboColumns.Item(callaza_t_sboColumn.UniqueID).DataBind.Alias;
                    // ValueEx returns the stored value rather than the text shown in the cell.
                    string callaza_t_sValue = callaza_t_sboUserdatasources.Item(callaza_t_sAlias).ValueEx;
                    callaza_t_sboDataRow[callaza_t_sboColumn.UniqueID] = callaza_t_sValue;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            // The result always has exactly one data row.
            return callaza_t_dtRecords;
        }

        /// <summary>Get particular row values as ArrayList</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>ArrayList containing all the row values</returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixRecordValues(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, int callaza_a_iRow)
        {
            try
            {
                SAPbouiCOM.Matrix callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                return CALLAZA_m_GetMatrixRecordValues(callaza_a_sboForm, callaza_t_sboMatrix, callaza_a_iRow);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Get particular row values as ArrayList</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>ArrayList containing all the row values</returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixRecordValues(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, int callaza_a_iRow)
        {
            System.Collections.ArrayList callaza_t_alRecordValues = new System.Collections.ArrayList();
            try
            {
                // Loads the row so the alias-based reads below see this row and not whichever row
                // was loaded last.
                callaza_a_sboMatrix.GetLineData(callaza_a_iRow);

                foreach (SAPbouiCOM.Column callaza_t_sboColumn in callaza_a_sboMatrix.Columns)
                {
                    string callaza_t_sAlias = callaza_a_sboMatrix.Columns.Item(callaza_t_sboColumn.UniqueID).DataBind.Alias;
                    // Each column's alias must name a user data source on the form, or the lookup
                    // throws.
                    string callaza_t_sColumnValue = callaza_a_sboForm.DataSources.UserDataSources.Item(callaza_t_sAlias).ValueEx;

                    callaza_t_alRecordValues.Add(callaza_t_sColumnValue);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_t_alRecordValues;
        }

        /// <summary>Get selected columns values of a particular matrix row</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        /// <param name="callaza_a_alColumnIndexes" mode="IN">ArrayList of column id to get</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>ArrayList containing the given columns values of the given row</returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixCellsValues(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, System.Collections.ArrayList callaza_a_alColumnIndexes, int callaza_a_iRow)
        {
            try
            {
                SAPbouiCOM.Matrix callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                return CALLAZA_m_GetMatrixCellsValues(callaza_a_sboForm, callaza_t_sboMatrix, callaza_a_alColumnIndexes, callaza_a_iRow);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>Get selected columns values of a particular matrix row</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        /// <param name="callaza_a_alColumnIndexes" mode="IN">ArrayList of column id to get</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>ArrayList containing the given columns values of the given row</returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixCellsValues(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, System.Collections.ArrayList callaza_a_alColumnIndexes, int callaza_a_iRow)
        {
            System.Collections.ArrayList callaza_t_alCellsValues = new System.Collections.ArrayList();
            try
            {
                callaza_a_sboMatrix.GetLineData(callaza_a_iRow);

                // Entries are passed straight to Columns.Item, so each may be a column UniqueID
                // string or a numeric index.
                foreach (object callaza_t_oColumnIndex in callaza_a_alColumnIndexes)
                {
                    // The value is taken through the column's alias, so the column must be bound
                    // to a user data source.
                    string callaza_t_sAlias = callaza_a_sboMatrix.Columns.Item(callaza_t_oColumnIndex).DataBind.Alias;
                    string callaza_t_sColumnValue = callaza_a_sboForm.DataSources.UserDataSources.Item(callaza_t_sAlias).ValueEx;

                    callaza_t_alCellsValues.Add(callaza_t_sColumnValue);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_t_alCellsValues;
        }

        /// <summary>Get particular cell value of a matrix row</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sMatrix" mode="IN">Matrix ID</param>
        /// <param name="callaza_a_oColumnIndex" mode="IN">index of the column to get</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>the value of matrix cell as string</returns>
        public string CALLAZA_m_GetMatrixCellValue(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, object callaza_a_oColumnIndex, int callaza_a_iRow)
        {
            string callaza_t_sValue = "";
            try
            {
                SAPbouiCOM.Matrix callaza_t_sboMatrix = (SAPbouiCOM.Matrix)callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                callaza_t_sValue = CALLAZA_m_GetMatrixCellValue(callaza_a_sboForm, callaza_t_sboMatrix, callaza_a_oColumnIndex, callaza_a_iRow);

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_t_sValue;
        }

        /// <summary>Get particular cell value of a matrix row</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        /// <param name="callaza_a_oColumnIndex" mode="IN">index of the column to get</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no of the Matrix to get</param>
        /// <returns>the value of matrix cell as string</returns>
        public string CALLAZA_m_GetMatrixCellValue(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, object callaza_a_oColumnIndex, int callaza_a_iRow)
        {
            string callaza_t_sValue = "";
            try
            {

                string callaza_t_sTableName = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex).DataBind.TableName;

                
                // Both null and empty TableName count as unbound here.
                if(callaza_t_sTableName != null && callaza_t_sTableName !="")
                {
                 callaza_t_sValue = CALLAZA_m_GetMatrixCellValue(callaza_a_sboMatrix, callaza_a_oColumnIndex, callaza_a_iRow);
                }
                else
                {
                    // GetLineData is needed only on the user data source path, because the cell
                    // path reads the control of the given row directly.
                    callaza_a_sboMatrix.GetLineData(callaza_a_iRow);

                    string callaza_t_sAlias = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex).DataBind.Alias;
                    callaza_t_sValue = callaza_a_sboForm.DataSources.UserDataSources.Item(callaza_t_sAlias).ValueEx;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_t_sValue;
        }

        /// <summary>Get particular cell value of a matrix row</summary>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        /// <param name="callaza_a_oColumnIndex" mode="IN">index of the column to get</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no of the Matrix to get</param>
        /// <returns>the value of matrix cell as string</returns>
        public string CALLAZA_m_GetMatrixCellValue(SAPbouiCOM.Matrix callaza_a_sboMatrix, object callaza_a_oColumnIndex, int callaza_a_iRow)
        {
            SAPbouiCOM.Cells callaza_t_sboCells = null;
            string callaza_t_sValue = "";
            try
            {
                // US culture is set before any value is turned into text, so formatting follows US
                // conventions.
                CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                SAPbouiCOM.Column callaza_t_sboColumn = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex);
                callaza_t_sboCells = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex).Cells;
                switch (callaza_t_sboColumn.Type)
                {
                    case SAPbouiCOM.BoFormItemTypes.it_LINKED_BUTTON:
                        // Linked buttons sit on an edit text, so their text is read as an
                        // EditText.
                        callaza_t_sValue = ((EditText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).String;
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_EDIT:
                        callaza_t_sValue = ((EditText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).String;
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_EXTEDIT:
                        callaza_t_sValue = ((EditText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).String;
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_CHECK_BOX:
                        // Check boxes give "True" or "False" rather than their bound on/off
                        // values.
                        callaza_t_sValue = ((SAPbouiCOM.CheckBox)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).Checked.ToString();
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_COMBO_BOX:
                        SAPbouiCOM.ComboBox callaza_t_sboComboBox = ((SAPbouiCOM.ComboBox)(callaza_t_sboCells.Item(callaza_a_iRow).Specific));
                        // Reading Selected can fail when nothing is chosen. The failure is caught
                        // so an empty combo yields an empty value instead of aborting the whole
                        // read.
                        try
                        {
                            // For a combo box this returns the value of the selected item, not its
                            // description.
                            callaza_t_sValue = callaza_t_sboComboBox.Selected.Value;
                        }
                        catch
                        {
                            callaza_t_sValue = System.DBNull.Value.ToString();
                        }
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_OPTION_BUTTON:
                        // Option buttons give "True" or "False" according to whether this row's
                        // button is selected.
                        callaza_t_sValue = ((OptionBtn)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).Selected.ToString();
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_STATIC:
                        // Static text has no bound value, so its caption is returned.
                        callaza_t_sValue = ((StaticText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).Caption;
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_t_sValue;
        }

        /// <summary>Get selected columns values of a particular matrix row</summary>
        ///  <param name="callaza_a_sboForm" mode="FORM-I/O">SAP Business One Form object</param>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        /// <param name="callaza_a_alColumnIndexes" mode="IN">ArrayList of column id to get</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>ArrayList containing the given columns display values of the given row (Is the value that the user sees, not the actual db value. Example; for combobox, the text of the selected item)</returns>
        public System.Collections.ArrayList CALLAZA_m_GetMatrixCellsValueFromSAPForm(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, System.Collections.ArrayList callaza_a_alColumnIndexes, int callaza_a_iRow)
        {
            System.Collections.ArrayList callaza_t_alCells = new System.Collections.ArrayList();
            try
            {
                // Loads the row first so unbound columns read through the user data sources
                // reflect this row.
                callaza_a_sboMatrix.GetLineData(callaza_a_iRow);

                foreach (object callaza_t_oColumnIndex in callaza_a_alColumnIndexes)
                {
                    // Only an exact empty TableName counts as unbound here, so a null TableName
                    // takes the cell-control path.
                    if (callaza_a_sboMatrix.Columns.Item(callaza_t_oColumnIndex).DataBind.TableName != "")
                    {

                        SAPbouiCOM.Cells callaza_t_sboCells = callaza_a_sboMatrix.Columns.Item(callaza_t_oColumnIndex).Cells;
                        string callaza_t_sValue = CALLAZA_m_GetMatrixCellValueFromSAPForm(callaza_a_sboMatrix, callaza_t_oColumnIndex, callaza_a_iRow);

                        callaza_t_alCells.Add(callaza_t_sValue);
                    }
                    else
                    {
                        string callaza_t_sAlias = callaza_a_sboMatrix.Columns.Item(callaza_t_oColumnIndex).DataBind.Alias;
                        // This path uses Value rather than ValueEx, unlike the other readers in
                        // this class.
                        string callaza_t_sValue = callaza_a_sboForm.DataSources.UserDataSources.Item(callaza_t_sAlias).Value;
                        callaza_t_alCells.Add(callaza_t_sValue);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return callaza_t_alCells;
        }

        /// <summary>Get particular cell value of a matrix row</summary>
        ///  <param name="callaza_a_sboMatrix" mode="IN">Matrix object</param>
        /// <param name="callaza_a_oColumnIndex" mode="IN">index of the column to get</param>
        ///  <param name="callaza_a_iRow" mode="IN">Row no to get</param>
        /// <returns>the value of matrix cell display value as string (Is the value that the user sees, not the actual db value. Example; for combobox, the text of the selected item)</returns>
        public string CALLAZA_m_GetMatrixCellValueFromSAPForm(SAPbouiCOM.Matrix callaza_a_sboMatrix, object callaza_a_oColumnIndex, int callaza_a_iRow)
        {
            SAPbouiCOM.Cells callaza_t_sboCells = null;
            string callaza_t_sValue = "";
            try
            {
                callaza_i_clsAddOn.CALLAZA_m_SetCultureInfoUS();
                SAPbouiCOM.Column callaza_t_sboColumn = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex);
                callaza_t_sboCells = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex).Cells;
                switch (callaza_t_sboColumn.Type)
                {
                    case SAPbouiCOM.BoFormItemTypes.it_LINKED_BUTTON:
                        callaza_t_sValue = ((EditText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).String;
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_EDIT:
                        callaza_t_sValue = ((EditText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).String;
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_EXTEDIT:
                        callaza_t_sValue = ((EditText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).String;
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_CHECK_BOX:
                        callaza_t_sValue = ((SAPbouiCOM.CheckBox)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).Checked.ToString();
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_COMBO_BOX:
                        SAPbouiCOM.ComboBox callaza_t_sboComboBox = ((SAPbouiCOM.ComboBox)(callaza_t_sboCells.Item(callaza_a_iRow).Specific));
                        try
                        {
                            callaza_t_sValue = callaza_t_sboComboBox.Selected.Description;
                        }
                        catch
                        {
                            // An empty combo returns at once with an empty value, skipping the
                            // rest of the method.
                            return System.DBNull.Value.ToString();
                        }

                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_OPTION_BUTTON:
                        callaza_t_sValue = ((OptionBtn)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).Selected.ToString();
                        break;
                    // Static cells return their caption; column types not listed leave the result
                    // empty.
                    case SAPbouiCOM.BoFormItemTypes.it_STATIC:
                        callaza_t_sValue = ((StaticText)(callaza_t_sboCells.Item(callaza_a_iRow).Specific)).Caption;
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return callaza_t_sValue;
        }
    }
}
