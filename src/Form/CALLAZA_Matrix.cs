/*
 * Wraps an SAPbouiCOM matrix item so its rows can be searched, selected, read into DataTables or
 * string lists, written cell by cell, and filled from a SELECT, a DataTable or a DataRow array;
 * CALLAZA_Matrixes keeps several such wrappers for one form, keyed by UID. Reads and writes both
 * go through the column objects in CALLAZA_ColumnsMtx: GetLineData loads a matrix row into them,
 * their values are read or changed, and SetLineData or AddRow pushes them back. Those column
 * objects hold one row at a time, so each read method loads its row immediately before reading it.
 * Column 0 holds a 1-based row number, which AddRow and the delete methods always write and the
 * fill methods write when asked. CALLAZA_p_SboItem must be set before any method touches the
 * matrix, and most methods rethrow failures as a plain Exception whose message starts with the
 * matrix UID.
 */
namespace CALLAZA.Base.Form
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;

    public class CALLAZA_Matrix
    {
        /// <summary>
        /// Set once by the constructor; it is the lookup key in CALLAZA_Matrixes and the prefix of
        /// the wrapped error messages.
        /// </summary>
        private string callaza_i_sMatrixUID = "";
        private CALLAZA_Matrixes callaza_i_clsMatrixes;
        private CALLAZA_ColumnsMtx callaza_i_clsColumnsMtx;
        /// <summary>
        /// Only the CALLAZA_p_SboItem setter assigns this, by casting the item's Specific object;
        /// it is never assigned on its own.
        /// </summary>
        private SAPbouiCOM.Matrix callaza_i_sboMatrix;
        private SAPbouiCOM.Item callaza_i_sboItem;
        /// <summary>
        /// Copied from the item's Type when CALLAZA_p_SboItem is set, so it reflects the item as it
        /// was at that moment.
        /// </summary>
        private SAPbouiCOM.BoFormItemTypes callaza_i_sboBoFormItemTypes;

        /// <summary>
        /// The matrix and item stay null until CALLAZA_p_SboItem is set, so every matrix call
        /// before that throws.
        /// </summary>
        public CALLAZA_Matrix(string callaza_a_sMatrixUID, CALLAZA_Matrixes callaza_a_clsMatrixes)
        {
            callaza_i_sMatrixUID = callaza_a_sMatrixUID;
            callaza_i_clsMatrixes = callaza_a_clsMatrixes;
            // The column collection gets a back reference to this wrapper at construction, before
            // any SBO item exists.
            callaza_i_clsColumnsMtx = new CALLAZA_ColumnsMtx(this);
        }

        public CALLAZA_Matrixes CALLAZA_p_ParentCollection { get { return callaza_i_clsMatrixes; } }

        public CALLAZA_ColumnsMtx CALLAZA_p_ColumnsMtx { get { return callaza_i_clsColumnsMtx; } }
        /// <summary>
        /// Comes from the column collection; this class keeps no copy of the changed columns.
        /// </summary>
        public CALLAZA_ColumnsMtx CALLAZA_p_ColumnsChanged { get { return callaza_i_clsColumnsMtx.CALLAZA_p_ColumnsChanged; } }

        public string CALLAZA_p_MatrixUID { get { return callaza_i_sMatrixUID; } }

        public SAPbouiCOM.Matrix CALLAZA_p_SboMatrix { get { return callaza_i_sboMatrix; } }
        /// <summary>
        /// The setter is the only place where the item, its type and the matrix get filled;
        /// Specific is cast to SAPbouiCOM.Matrix, so an item of another kind makes the setter
        /// throw.
        /// </summary>
        public SAPbouiCOM.Item CALLAZA_p_SboItem { get { return callaza_i_sboItem; } set { callaza_i_sboItem = value; callaza_i_sboBoFormItemTypes = callaza_i_sboItem.Type; callaza_i_sboMatrix = (SAPbouiCOM.Matrix)(callaza_i_sboItem.Specific); } }

        public SAPbouiCOM.BoFormItemTypes CALLAZA_p_SboBoFormItemTypes { get { return callaza_i_sboBoFormItemTypes; } }

        /// <summary>
        /// Returns, as boxed ints, every 1-based row whose column value equals the text exactly and
        /// case-sensitively, using C# string equality. Example: column values "A", "B", "A"
        /// searched for "A" give [1, 3]. An empty matrix returns an empty list.
        /// </summary>
        public ArrayList CALLAZA_m_GetRowsEqualValue(object callaza_a_oColumnIndex, string callaza_a_sValue)
        {
            ArrayList callaza_l_alRowsToSelect = new ArrayList();

            CALLAZA_ColumnMtx callaza_l_clsColumnMtx = null;

            try
            {
                // The switch looks at the runtime type name. A boxed int goes to the int indexer
                // and a string to the string indexer. Any other type, even a long such as 2L,
                // picks no column, so on a non-empty matrix the comparison below fails and is
                // rewrapped.
                switch (callaza_a_oColumnIndex.GetType().FullName)
                {
                    case "System.Int32":
                        callaza_l_clsColumnMtx = callaza_i_clsColumnsMtx[(int)callaza_a_oColumnIndex];
                        break;
                    case "System.String":
                        callaza_l_clsColumnMtx = callaza_i_clsColumnsMtx[(string)callaza_a_oColumnIndex];
                        break;
                }

                {
                    int callaza_l_iLastRow = callaza_i_sboMatrix.RowCount;
                    for (int callaza_l_iRow = 1; callaza_l_iRow <= callaza_l_iLastRow; callaza_l_iRow++)
                    {
                        // GetLineData loads row values into the column objects, so CALLAZA_p_Value
                        // reflects this row only after this call.
                        callaza_i_sboMatrix.GetLineData(callaza_l_iRow);
                        if (callaza_a_sValue == callaza_l_clsColumnMtx.CALLAZA_p_Value)
                        {
                            callaza_l_alRowsToSelect.Add(callaza_l_iRow);
                        }
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                // Only the message text of the caught exception is carried into the new Exception,
                // after the prefix "CALLAZA_Matrix :: {UID} ".
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_alRowsToSelect;
        }

        /// <summary>
        /// Returns the first 1-based row whose column value contains the text, ignoring case. It
        /// returns 0 when no row matches or the matrix has no rows.
        /// </summary>
        public int CALLAZA_m_GetRowContainValue(object callaza_a_oColumnIndex, string callaza_a_sValue)
        {
            int callaza_l_iMatchRow = 0;

            CALLAZA_ColumnMtx callaza_l_clsColumnMtx = null;

            try
            {
                switch (callaza_a_oColumnIndex.GetType().FullName)
                {
                    case "System.Int32":
                        callaza_l_clsColumnMtx = callaza_i_clsColumnsMtx[(int)callaza_a_oColumnIndex];
                        break;
                    case "System.String":
                        callaza_l_clsColumnMtx = callaza_i_clsColumnsMtx[(string)callaza_a_oColumnIndex];
                        break;
                }

                {
                    int callaza_l_iLastRow = callaza_i_sboMatrix.RowCount;
                    for (int callaza_l_iRow = 1; callaza_l_iRow <= callaza_l_iLastRow; callaza_l_iRow++)
                    {
                        callaza_i_sboMatrix.GetLineData(callaza_l_iRow);

                        // The text may stand anywhere in the cell, so "ASH" matches cell "washer";
                        // an empty search text matches row 1.
                        if (callaza_l_clsColumnMtx.CALLAZA_p_Value.ToUpper().IndexOf(callaza_a_sValue.ToUpper()) != -1)
                        {
                            callaza_l_iMatchRow = callaza_l_iRow;

                            // Later rows are not examined, so when rows 1 and 4 both contain the
                            // text the result is 1.
                            break;
                        }
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_iMatchRow;
        }

        /// <summary>
        /// Selects rows 1 to RowCount one at a time. SelectRow's third argument, true, adds each
        /// row to the current selection instead of replacing it. An empty matrix is left unchanged.
        /// </summary>
        public void CALLAZA_m_SelectAllRows()
        {
            ArrayList callaza_l_alRowsToSelect = new ArrayList();

            try
            {
                int callaza_l_iLastRow = callaza_i_sboMatrix.RowCount;
                for (int callaza_l_iRow = 1; callaza_l_iRow <= callaza_l_iLastRow; callaza_l_iRow++)
                {
                    callaza_l_alRowsToSelect.Add(callaza_l_iRow);
                }

                foreach (int callaza_l_iRowToSelect in callaza_l_alRowsToSelect)
                {
                    callaza_i_sboMatrix.SelectRow(callaza_l_iRowToSelect, true, true);
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }
        }

        /// <summary>
        /// The foreach unboxes every list item as int, so the list must hold only 1-based int row
        /// numbers; any other boxed type makes the cast throw, and the error is rewrapped. Rows
        /// that were already selected stay selected.
        /// </summary>
        public void CALLAZA_m_SelectRows(ArrayList callaza_a_alRowsToSelect)
        {
            try
            {
                foreach (int callaza_l_iRowToSelect in callaza_a_alRowsToSelect)
                {
                    callaza_i_sboMatrix.SelectRow(callaza_l_iRowToSelect, true, true);
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }
        }

        /// <summary>
        /// Exact-match rows are added to the current selection, which is not cleared first. A
        /// failure inside the lookup is wrapped twice, so for UID M1 the message reads
        /// "CALLAZA_Matrix :: {M1} CALLAZA_Matrix :: {M1} ..." followed by the original text.
        /// </summary>
        public void CALLAZA_m_SelectRowsEqualValue(object callaza_a_oColumnIndex, string callaza_a_sValue)
        {
            try
            {
                CALLAZA_m_SelectRows(CALLAZA_m_GetRowsEqualValue(callaza_a_oColumnIndex, callaza_a_sValue));
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }
        }

        /// <summary>
        /// The selection is cleared before the search. Afterwards at most one row is selected, the
        /// first one containing the text, and with no match nothing is selected.
        /// </summary>
        public void CALLAZA_m_SelectRowContainValue(object callaza_a_oColumnIndex, string callaza_a_sValue)
        {
            try
            {
                callaza_i_sboMatrix.ClearSelections();

                int callaza_l_iRowToSelect = CALLAZA_m_GetRowContainValue(callaza_a_oColumnIndex, callaza_a_sValue);

                if (callaza_l_iRowToSelect > 0)
                {
                    ArrayList callaza_l_alRowsToSelect = new ArrayList();
                    callaza_l_alRowsToSelect.Add(callaza_l_iRowToSelect);

                    CALLAZA_m_SelectRows(callaza_l_alRowsToSelect);
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }
        }

        /// <summary>
        /// Collects the selected rows in row order. Each GetNextSelectedRow call receives the row
        /// the previous call returned, starting from 0. The loop ends on -1, or once that row is no
        /// longer below RowCount. Example: on a 5-row matrix where the calls return 2 and then 5,
        /// the loop stops after 5 because 5 is not below 5, and the result is [2, 5].
        /// </summary>
        public ArrayList CALLAZA_m_GetSelectedRows()
        {
            ArrayList callaza_l_alSelectedRows = new ArrayList();

            try
            {
                int callaza_l_iMatrixRowCount = callaza_i_sboMatrix.RowCount;

                int callaza_l_iSelectedRow = 0;
                while (callaza_l_iSelectedRow < callaza_l_iMatrixRowCount)
                {
                    int callaza_l_iRow = callaza_i_sboMatrix.GetNextSelectedRow(callaza_l_iSelectedRow, SAPbouiCOM.BoOrderType.ot_RowOrder);

                    if (callaza_l_iRow == -1)
                    {
                        break;
                    }
                    else
                    {
                        callaza_l_iSelectedRow = callaza_l_iRow;

                        callaza_l_alSelectedRows.Add(callaza_l_iRow);
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_alSelectedRows;
        }

        /// <summary>
        /// Reads every row through the list overload. It returns null, not an empty table, when the
        /// matrix has no rows.
        /// </summary>
        public DataTable CALLAZA_m_GetRecords()
        {
            DataTable callaza_l_dtRecords = null;

            ArrayList callaza_l_alRows = new ArrayList();

            // This method has no try block, so an error here, for example from an unset item, is
            // not wrapped with the matrix UID.
            int callaza_l_iRowsCount = callaza_i_sboMatrix.RowCount;
            if (callaza_l_iRowsCount > 0)
            {
                for (int callaza_l_iMatrixRow = 1; callaza_l_iMatrixRow <= callaza_l_iRowsCount; callaza_l_iMatrixRow++)
                {
                    callaza_l_alRows.Add(callaza_l_iMatrixRow);
                }

                callaza_l_dtRecords = CALLAZA_m_GetRecords(callaza_l_alRows);
            }

            return callaza_l_dtRecords;
        }
        /// <summary>
        /// Builds one string column per matrix column, named by column UID and captioned with its
        /// alias, then adds one DataRow per listed row in list order. Row numbers are 1-based, as
        /// every loop in this class produces them. An empty list yields a table with columns but no
        /// rows.
        /// </summary>
        public DataTable CALLAZA_m_GetRecords(ArrayList callaza_a_alSelectedRows)
        {
            DataTable callaza_l_dtRecords = new DataTable();

            try
            {
                // Columns
                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in callaza_i_clsColumnsMtx)
                {
                    callaza_l_dtRecords.Columns.Add(callaza_l_clsColumnMtx.CALLAZA_p_ColumnUID).Caption = callaza_l_clsColumnMtx.CALLAZA_p_ColumnAlias;
                }

                // Rows
                foreach (int callaza_l_iRow in callaza_a_alSelectedRows)
                {
                    callaza_i_sboMatrix.GetLineData(callaza_l_iRow);

                    DataRow callaza_l_drRecord = callaza_l_dtRecords.NewRow();
                    callaza_l_dtRecords.Rows.Add(callaza_l_drRecord);

                    foreach (CALLAZA_ColumnMtx callaza_l_clsColumn in callaza_i_clsColumnsMtx)
                    {
                        callaza_l_drRecord[callaza_l_clsColumn.CALLAZA_p_ColumnUID] = callaza_i_clsColumnsMtx[callaza_l_clsColumn].CALLAZA_p_Value;
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_dtRecords;
        }

        /// <summary>
        /// Same as CALLAZA_m_GetRecords but reads CALLAZA_p_ValueConverted; returns null when the
        /// matrix has no rows.
        /// </summary>
        public DataTable CALLAZA_m_GetRecordsConverted()
        {
            DataTable callaza_l_dtRecords = null;

            ArrayList callaza_l_alRows = new ArrayList();

            // Like CALLAZA_m_GetRecords, this parameterless overload has no try block, so errors
            // from RowCount surface unwrapped.
            int callaza_l_iRowsCount = callaza_i_sboMatrix.RowCount;
            if (callaza_l_iRowsCount > 0)
            {
                for (int callaza_l_iMatrixRow = 1; callaza_l_iMatrixRow <= callaza_l_iRowsCount; callaza_l_iMatrixRow++)
                {
                    callaza_l_alRows.Add(callaza_l_iMatrixRow);
                }

                callaza_l_dtRecords = CALLAZA_m_GetRecordsConverted(callaza_l_alRows);
            }

            return callaza_l_dtRecords;
        }

        /// <summary>
        /// Builds the table the same way as the CALLAZA_p_Value overload. It always returns a
        /// table, and an empty list yields columns only.
        /// </summary>
        public DataTable CALLAZA_m_GetRecordsConverted(ArrayList callaza_a_alSelectedRows)
        {
            DataTable callaza_l_dtRecords = new DataTable();

            try
            {
                // Columns
                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in callaza_i_clsColumnsMtx)
                {
                    callaza_l_dtRecords.Columns.Add(callaza_l_clsColumnMtx.CALLAZA_p_ColumnUID).Caption = callaza_l_clsColumnMtx.CALLAZA_p_ColumnAlias;
                }

                // Rows
                foreach (int callaza_l_iRow in callaza_a_alSelectedRows)
                {
                    callaza_i_sboMatrix.GetLineData(callaza_l_iRow);

                    DataRow callaza_l_drRecord = callaza_l_dtRecords.NewRow();
                    callaza_l_dtRecords.Rows.Add(callaza_l_drRecord);

                    foreach (CALLAZA_ColumnMtx callaza_l_clsColumn in callaza_i_clsColumnsMtx)
                    {
                        callaza_l_drRecord[callaza_l_clsColumn.CALLAZA_p_ColumnUID] = callaza_i_clsColumnsMtx[callaza_l_clsColumn].CALLAZA_p_ValueConverted;
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_dtRecords;
        }

        /// <summary>
        /// Returns a one-row table for a single 1-based row. It has the same column layout as
        /// CALLAZA_m_GetRecords and reads CALLAZA_p_Value.
        /// </summary>
        public DataTable CALLAZA_m_GetRecord(int callaza_a_iRow)
        {
            DataTable callaza_l_dtRecord = new DataTable();

            try
            {
                // Columns
                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in callaza_i_clsColumnsMtx)
                {
                    callaza_l_dtRecord.Columns.Add(callaza_l_clsColumnMtx.CALLAZA_p_ColumnUID).Caption = callaza_l_clsColumnMtx.CALLAZA_p_ColumnAlias;
                }

                // Row
                callaza_i_sboMatrix.GetLineData(callaza_a_iRow);

                DataRow callaza_l_drRecord = callaza_l_dtRecord.NewRow();
                callaza_l_dtRecord.Rows.Add(callaza_l_drRecord);

                foreach (CALLAZA_ColumnMtx callaza_l_clsColumn in callaza_i_clsColumnsMtx)
                {
                    callaza_l_drRecord[callaza_l_clsColumn.CALLAZA_p_ColumnUID] = callaza_i_clsColumnsMtx[callaza_l_clsColumn].CALLAZA_p_Value;
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_dtRecord;
        }

        /// <summary>
        /// Returns the row's values as strings in column collection order, the same order
        /// CALLAZA_m_GetRecords uses for its columns. No UIDs are kept, so callers must match
        /// values by position.
        /// </summary>
        public ArrayList CALLAZA_m_GetRecordValues(int callaza_a_iRow)
        {
            ArrayList callaza_l_alRecordValues = new ArrayList();

            try
            {
                callaza_i_sboMatrix.GetLineData(callaza_a_iRow);

                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in callaza_i_clsColumnsMtx)
                {
                    callaza_l_alRecordValues.Add(callaza_i_clsColumnsMtx[callaza_l_clsColumnMtx].CALLAZA_p_Value);
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_alRecordValues;
        }

        /// <summary>
        /// The index list may mix ints and UIDs, and each index yields one entry at the same
        /// position. An index of any other type yields "" instead of an error, so when nothing
        /// fails the result has as many entries as the input.
        /// </summary>
        public ArrayList CALLAZA_m_GetCellsValues(ArrayList callaza_a_alColumnIndexes, int callaza_a_iRow)
        {
            ArrayList callaza_l_alRecordValues = new ArrayList();

            try
            {
                callaza_i_sboMatrix.GetLineData(callaza_a_iRow);

                foreach (object callaza_l_oColumnIndex in callaza_a_alColumnIndexes)
                {
                    string callaza_l_sRecordValue = "";

                    switch (callaza_l_oColumnIndex.GetType().FullName)
                    {
                        case "System.Int32":
                            callaza_l_sRecordValue = callaza_i_clsColumnsMtx[(int)callaza_l_oColumnIndex].CALLAZA_p_Value;
                            break;
                        case "System.String":
                            callaza_l_sRecordValue = callaza_i_clsColumnsMtx[(string)callaza_l_oColumnIndex].CALLAZA_p_Value;
                            break;
                    }

                    callaza_l_alRecordValues.Add(callaza_l_sRecordValue);
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_alRecordValues;
        }

        /// <summary>
        /// Loads the row into the column objects without reading anything. Callers use this before
        /// reading or changing several columns, and then call CALLAZA_m_SetLineData.
        /// </summary>
        public void CALLAZA_m_GetLineData(int callaza_a_iRow)
        {
            try
            {
                callaza_i_sboMatrix.GetLineData(callaza_a_iRow);
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }
        }

        /// <summary>
        /// Loads the row, then reads one column. Example: ("Qty", 3) returns column Qty of row 3,
        /// while an index that is neither int nor string returns "" without an error.
        /// </summary>
        public string CALLAZA_m_GetCellValue(object callaza_a_oColumnIndex, int callaza_a_iRow)
        {
            string callaza_l_sRecordValue = "";

            try
            {
                callaza_i_sboMatrix.GetLineData(callaza_a_iRow);

                switch (callaza_a_oColumnIndex.GetType().FullName)
                {
                    case "System.Int32":
                        callaza_l_sRecordValue = callaza_i_clsColumnsMtx[(int)callaza_a_oColumnIndex].CALLAZA_p_Value;
                        break;
                    case "System.String":
                        callaza_l_sRecordValue = callaza_i_clsColumnsMtx[(string)callaza_a_oColumnIndex].CALLAZA_p_Value;
                        break;
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_sRecordValue;
        }
        /// <summary>
        /// Uses the same row load and index dispatch as CALLAZA_m_GetCellValue, but reads
        /// CALLAZA_p_ValueConverted.
        /// </summary>
        public string CALLAZA_m_GetCellValueConverted(object callaza_a_oColumnIndex, int callaza_a_iRow)
        {
            string callaza_l_sRecordValue = "";

            try
            {
                callaza_i_sboMatrix.GetLineData(callaza_a_iRow);

                switch (callaza_a_oColumnIndex.GetType().FullName)
                {
                    case "System.Int32":
                        callaza_l_sRecordValue = callaza_i_clsColumnsMtx[(int)callaza_a_oColumnIndex].CALLAZA_p_ValueConverted;
                        break;
                    case "System.String":
                        callaza_l_sRecordValue = callaza_i_clsColumnsMtx[(string)callaza_a_oColumnIndex].CALLAZA_p_ValueConverted;
                        break;
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }

            return callaza_l_sRecordValue;
        }

        /// <summary>
        /// Writes whatever the column objects currently hold into the row. Unless every column has
        /// just been set, load that row first with CALLAZA_m_GetLineData, or the other cells
        /// receive the values of whichever row was loaded last.
        /// </summary>
        public void CALLAZA_m_SetLineData(int callaza_a_iRow)
        {
            try
            {
                callaza_i_sboMatrix.SetLineData(callaza_a_iRow);
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }
        }

        /// <summary>
        /// Loads the whole row, changes one column, then writes the row back, so the other cells
        /// keep their values. With an index of any other type nothing changes, but the row is still
        /// written back as loaded.
        /// </summary>
        public void CALLAZA_m_SetCellValue(object callaza_a_oColumnIndex, int callaza_a_iRow, string callaza_a_sValue)
        {
            try
            {
                callaza_i_sboMatrix.GetLineData(callaza_a_iRow);

                switch (callaza_a_oColumnIndex.GetType().FullName)
                {
                    case "System.Int32":
                        callaza_i_clsColumnsMtx[(int)callaza_a_oColumnIndex].CALLAZA_p_Value = callaza_a_sValue;
                        break;
                    case "System.String":
                        callaza_i_clsColumnsMtx[(string)callaza_a_oColumnIndex].CALLAZA_p_Value = callaza_a_sValue;
                        break;
                }

                callaza_i_sboMatrix.SetLineData(callaza_a_iRow);
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_Matrix :: {" + callaza_i_sMatrixUID + "} " + callaza_l_clsException.Message);
            }
        }

        // From SELECT
        public void CALLAZA_m_SetMatrixFromDataSupply(string callaza_a_sSelect)
        {
            // Calls the add-on's CALLAZA_m_SetCultureInfoUS, runs the SELECT through a
            // CALLAZA_DataSupply on the add-on's company, and appends the result rows. The data
            // supply is disposed in finally whether or not filling succeeds, and errors are
            // rethrown without the UID prefix.
            CALLAZA.Base.DataSupply.CALLAZA_DataSupply callaza_l_clsDataSupply = null;

            try
            {
                callaza_i_clsMatrixes.CALLAZA_p_ParentForm.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();

                callaza_l_clsDataSupply = new CALLAZA.Base.DataSupply.CALLAZA_DataSupply(callaza_i_clsMatrixes.CALLAZA_p_ParentForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany, callaza_a_sSelect);

                this.CALLAZA_m_SetMatrixFromDataSupply(callaza_l_clsDataSupply);
            }
            catch (Exception callaza_l_clsException)
            {
                throw callaza_l_clsException;
            }
            finally
            {
                if (callaza_l_clsDataSupply != null) { callaza_l_clsDataSupply.Dispose(); }
            }
        }

        /// <summary>
        /// Appends one matrix row per data-supply row, copying each field whose name matches a
        /// matrix column into CALLAZA_p_ValueConverted; fields without a matching column are
        /// ignored. The matrix is not cleared first, so new rows go after existing ones, and an
        /// empty data supply leaves the matrix unchanged.
        /// </summary>
        public void CALLAZA_m_SetMatrixFromDataSupply(CALLAZA.Base.DataSupply.CALLAZA_DataSupply callaza_a_clsDataSupply)
        {
            try
            {
                if (callaza_a_clsDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    int callaza_l_iCorrelative = 0;

                    bool callaza_l_bSetMatrix = false;

                    CALLAZA_ColumnMtx callaza_l_clsColumnMatrix = null;

                    foreach (CALLAZA.Base.DataSupply.CALLAZA_Row callaza_l_clsRow in callaza_a_clsDataSupply.CALLAZA_p_Rows)
                    {
                        callaza_l_iCorrelative++;

                        foreach (CALLAZA.Base.DataSupply.CALLAZA_Column callaza_l_clsColumn in callaza_l_clsRow.CALLAZA_p_Columns)
                        {
                            if (callaza_i_clsColumnsMtx.CALLAZA_m_Contains(callaza_l_clsColumn.CALLAZA_p_Name, out callaza_l_clsColumnMatrix))
                            {
                                string callaza_l_sValue = callaza_l_clsRow.CALLAZA_p_Columns[callaza_l_clsColumn].CALLAZA_p_Value;

                                callaza_i_clsColumnsMtx[callaza_l_clsColumnMatrix].CALLAZA_p_ValueConverted = callaza_l_sValue;

                                callaza_l_bSetMatrix = true;
                            }
                        }

                        // The flag is set on the first matching field and never cleared, so this
                        // break stops the fill only when the first row has no matching field; in
                        // that case no row is added at all.
                        if (!callaza_l_bSetMatrix) { break; }

                        // Column 0 holds a running 1-based row number, set through CALLAZA_p_Value
                        // while the others use CALLAZA_p_ValueConverted.
                        callaza_i_clsColumnsMtx[0].CALLAZA_p_Value = callaza_l_iCorrelative.ToString();

                        callaza_i_sboMatrix.AddRow(1, -1);
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw callaza_l_clsException;
            }
        }

        // From D.T.
        public void CALLAZA_m_SetMatrixFromDataTable(DataTable callaza_a_dtDataTable, bool callaza_a_bNumerate)
        {
            // A null or empty table adds nothing, and so does a table with no column matching a
            // matrix column. Otherwise each DataRow adds one matrix row, copying matching fields
            // through CALLAZA_p_ValueConverted; ToString turns DBNull into "".
            try
            {
                if (callaza_a_dtDataTable != null && callaza_a_dtDataTable.Rows.Count > 0)
                {
                    bool callaza_l_bSetMatrix = false;

                    foreach (DataColumn callaza_l_dcDataColumn in callaza_a_dtDataTable.Columns)
                    {
                        if (callaza_i_clsColumnsMtx.CALLAZA_m_Contains(callaza_l_dcDataColumn.ColumnName)) { callaza_l_bSetMatrix = true; break; }
                    }

                    if (callaza_l_bSetMatrix)
                    {
                        int callaza_l_iCorrelative = 0;

                        CALLAZA_ColumnMtx callaza_l_clsColumnMatrix = null;

                        string callaza_l_sValue = "";

                        foreach (DataRow callaza_l_drDataRow in callaza_a_dtDataTable.Rows)
                        {
                            foreach (DataColumn callaza_l_dcDataColumn in callaza_a_dtDataTable.Columns)
                            {
                                if (callaza_i_clsColumnsMtx.CALLAZA_m_Contains(callaza_l_dcDataColumn.ColumnName, out callaza_l_clsColumnMatrix))
                                {
                                    callaza_l_sValue = callaza_l_drDataRow[callaza_l_dcDataColumn.ColumnName].ToString();

                                    callaza_i_clsColumnsMtx[callaza_l_clsColumnMatrix].CALLAZA_p_ValueConverted = callaza_l_sValue;
                                }
                            }

                            if (callaza_a_bNumerate)
                            {
                                // The pre-increment numbers the first added row 1. With numbering
                                // off, this method does not write column 0.
                                callaza_i_clsColumnsMtx[0].CALLAZA_p_Value = (++callaza_l_iCorrelative).ToString();
                            }

                            callaza_i_sboMatrix.AddRow(1, -1);
                        }
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw callaza_l_clsException;
            }
        }

        // From DataRow[]
        public void CALLAZA_m_SetMatrixFromDataRows(DataRow[] callaza_a_drsDataRows, bool callaza_a_bNumerate)
        {
            // Works like the DataTable overload on any array of rows. The matching check uses the
            // first row's table, while each row is read through its own table's columns. An empty
            // array adds nothing.
            try
            {
                if (callaza_a_drsDataRows.Length > 0)
                {
                    bool callaza_l_bSetMatrix = false;

                    foreach (DataColumn callaza_l_dcDataColumn in callaza_a_drsDataRows[0].Table.Columns)
                    {
                        if (callaza_i_clsColumnsMtx.CALLAZA_m_Contains(callaza_l_dcDataColumn.ColumnName)) { callaza_l_bSetMatrix = true; break; }
                    }

                    if (callaza_l_bSetMatrix)
                    {
                        int callaza_l_iCorrelative = 0;

                        CALLAZA_ColumnMtx callaza_l_clsColumnMatrix = null;

                        string callaza_l_sValue = "";

                        foreach (DataRow callaza_l_drDataRow in callaza_a_drsDataRows)
                        {
                            foreach (DataColumn callaza_l_dcDataColumn in callaza_l_drDataRow.Table.Columns)
                            {
                                if (callaza_i_clsColumnsMtx.CALLAZA_m_Contains(callaza_l_dcDataColumn.ColumnName, out callaza_l_clsColumnMatrix))
                                {
                                    callaza_l_sValue = callaza_l_drDataRow[callaza_l_dcDataColumn.ColumnName].ToString();

                                    callaza_i_clsColumnsMtx[callaza_l_clsColumnMatrix].CALLAZA_p_ValueConverted = callaza_l_sValue;
                                }
                            }

                            if (callaza_a_bNumerate)
                            {
                                // This method numbers column 0 through CALLAZA_p_ValueConverted,
                                // while the DataTable overload uses CALLAZA_p_Value.
                                callaza_i_clsColumnsMtx[0].CALLAZA_p_ValueConverted = (++callaza_l_iCorrelative).ToString();
                            }

                            callaza_i_sboMatrix.AddRow(1, -1);
                        }
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw callaza_l_clsException;
            }
        }

        /// <summary>
        /// Removes every row and leaves the matrix empty. Unlike the delete methods, it does not
        /// add a blank numbered row afterwards.
        /// </summary>
        public void CALLAZA_m_Clear()
        {
            callaza_i_sboMatrix.Clear();
        }

        public void CALLAZA_m_Update()
        {
            callaza_i_sboItem.Update();
        }

        public void CALLAZA_m_Refresh()
        {
            callaza_i_sboItem.Refresh();
        }

        public int CALLAZA_m_RowsCount()
        {
            return callaza_i_sboMatrix.RowCount;
        }

        /// <summary>
        /// Appends one blank row numbered RowCount + 1 in column 0. Every column value is cleared
        /// first, so nothing carries over from the last loaded or staged row. Example: on a 3-row
        /// matrix the new row gets 4.
        /// </summary>
        public void CALLAZA_m_AddRow()
        {
            int callaza_l_iCorrelative = callaza_i_sboMatrix.RowCount + 1;

            foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in this.CALLAZA_p_ColumnsMtx) { callaza_l_clsColumnMtx.CALLAZA_p_Value = ""; }
            callaza_i_clsColumnsMtx[0].CALLAZA_p_Value = callaza_l_iCorrelative.ToString();
            callaza_i_sboMatrix.AddRow(1, -1);
        }

        /// <summary>
        /// Deletes one 1-based row, then renumbers column 0 of the remaining rows as 1..n. The
        /// count is taken before deleting: with 4 rows, deleting row 2 renumbers rows 1 to 3.
        /// Deleting the only row leaves the matrix empty, so a fresh blank row 1 is added.
        /// </summary>
        public void CALLAZA_m_DeleteRow(int callaza_a_iRow)
        {
            int callaza_l_iRows = callaza_i_sboMatrix.RowCount;

            callaza_i_sboMatrix.DeleteRow(callaza_a_iRow);
            if (callaza_l_iRows > 1)
            {
                callaza_l_iRows = callaza_l_iRows - 1;

                for (int callaza_l_iRowNumber = 1; callaza_l_iRowNumber <= callaza_l_iRows; callaza_l_iRowNumber++)
                {
                    this.CALLAZA_m_GetLineData(callaza_l_iRowNumber);
                    // Each row is loaded before its number is written, so only column 0 changes
                    // when the row is written back.
                    callaza_i_clsColumnsMtx[0].CALLAZA_p_Value = callaza_l_iRowNumber.ToString();
                    this.CALLAZA_m_SetLineData(callaza_l_iRowNumber);
                }
            }
            else if (callaza_l_iRows == 1)
            {
                this.CALLAZA_m_AddRow();
            }
        }

        /// <summary>
        /// The listed rows must be 1-based, in ascending order and without duplicates. Each
        /// deletion shifts the later rows up by one, so the entry at list position n, counted from
        /// 0, is deleted at its value minus n. Example: [2, 4] on 5 rows deletes row 2, then row 3,
        /// which was row 4.
        /// </summary>
        public void CALLAZA_m_DeleteRows(ArrayList callaza_a_alSelectedRows)
        {
            int callaza_l_iRows = callaza_i_sboMatrix.RowCount;

            int callaza_l_iRowsToDelete = callaza_a_alSelectedRows.Count;
            int callaza_l_iRowsAfter = callaza_l_iRows - callaza_l_iRowsToDelete;

            int callaza_l_iRow = -1;
            foreach (int callaza_l_iRowToDelete in callaza_a_alSelectedRows)
            {
                callaza_l_iRow++;

                callaza_i_sboMatrix.DeleteRow(callaza_l_iRowToDelete - callaza_l_iRow);
            }

            // Only the rows that remain are renumbered. When none remain, a blank row 1 is added,
            // as in CALLAZA_m_DeleteRow.
            if (callaza_l_iRowsAfter > 0)
            {
                callaza_l_iRows = callaza_l_iRowsAfter;

                for (int callaza_l_iRowNumber = 1; callaza_l_iRowNumber <= callaza_l_iRows; callaza_l_iRowNumber++)
                {
                    this.CALLAZA_m_GetLineData(callaza_l_iRowNumber);
                    callaza_i_clsColumnsMtx[0].CALLAZA_p_Value = callaza_l_iRowNumber.ToString();
                    this.CALLAZA_m_SetLineData(callaza_l_iRowNumber);
                }
            }
            else if (callaza_l_iRowsAfter == 0)
            {
                this.CALLAZA_m_AddRow();
            }
        }

        /// <summary>
        /// Each of the three selection-mode methods only sets SelectionMode, to ms_Auto, ms_None or
        /// ms_Single; none of them touches rows or values.
        /// </summary>
        public void CALLAZA_m_SelectionModeAuto()
        {
            callaza_i_sboMatrix.SelectionMode = SAPbouiCOM.BoMatrixSelect.ms_Auto;
        }

        public void CALLAZA_m_SelectionModeNone()
        {
            callaza_i_sboMatrix.SelectionMode = SAPbouiCOM.BoMatrixSelect.ms_None;
        }

        public void CALLAZA_m_SelectionModeSingle()
        {
            callaza_i_sboMatrix.SelectionMode = SAPbouiCOM.BoMatrixSelect.ms_Single;
        }
    }

    /// <summary>
    /// Holds matrices keyed by UID; callaza_i_alNames runs in parallel with List, so both must
    /// always change together at the same index.
    /// </summary>
    public class CALLAZA_Matrixes : System.Collections.CollectionBase
    {
        /// <summary>
        /// The names list and List stay at the same indexes. The Add methods append to both, and
        /// the OnRemoveComplete and OnClearComplete overrides drop names when List changes. There
        /// is no insert override, so additions must go through CALLAZA_m_Add to keep a name for
        /// each matrix.
        /// </summary>
        private System.Collections.ArrayList callaza_i_alNames;

        /// <summary>
        /// The owning form, exposed as CALLAZA_p_ParentForm. CALLAZA_Matrix reaches the add-on and
        /// its company through it when filling from a SELECT.
        /// </summary>
        private CALLAZA_Form callaza_i_clsForm;

        /// <summary>
        /// Passed with a message key to CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness to build the
        /// text of every exception this collection throws.
        /// </summary>
        private string callaza_i_sBaseFormName = "CALLAZA_Matrixes";

        public CALLAZA_Matrixes(CALLAZA_Form callaza_a_clsForm)
        {
            callaza_i_clsForm = callaza_a_clsForm;

            callaza_i_alNames = new System.Collections.ArrayList();
        }

        public CALLAZA_Form CALLAZA_p_ParentForm { get { return callaza_i_clsForm; } }

        /// <summary>
        /// Matches the UID exactly and case-sensitively against the names list. An unknown UID
        /// throws IndexOutOfRangeException instead of returning null.
        /// </summary>
        public CALLAZA_Matrix this[string callaza_a_sMatrixUID]
        {
            get
            {
                CALLAZA_Matrix callaza_l_clsMatrix = null;

                int callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sMatrixUID);
                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsMatrix = (CALLAZA_Matrix)List[callaza_l_iIndex];
                }
                else
                {
                    throw new System.IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Matrix_01") + " {" + callaza_a_sMatrixUID + "} !");
                }

                return callaza_l_clsMatrix;
            }
        }

        /// <summary>
        /// Positions are 0-based, unlike matrix rows; any index outside 0..Count-1 throws.
        /// </summary>
        public CALLAZA_Matrix this[int callaza_a_iIndex]
        {
            get
            {
                CALLAZA_Matrix callaza_l_clsMatrix = null;

                if (callaza_a_iIndex >= 0 && callaza_a_iIndex < this.List.Count)
                {
                    callaza_l_clsMatrix = (CALLAZA_Matrix)List[callaza_a_iIndex];
                }
                else
                {
                    throw new System.IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Matrix_02") + " [" + callaza_a_iIndex.ToString() + "] !");
                }

                return callaza_l_clsMatrix;
            }
        }

        /// <summary>
        /// Returns the stored element that Equals the argument, or throws IndexOutOfRangeException
        /// naming the argument's UID when there is none.
        /// </summary>
        public CALLAZA_Matrix this[CALLAZA_Matrix callaza_a_clsMatrix]
        {
            get
            {
                CALLAZA_Matrix callaza_l_clsMatrix = null;

                int callaza_l_iIndex = this.List.IndexOf(callaza_a_clsMatrix);
                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsMatrix = (CALLAZA_Matrix)List[callaza_l_iIndex];
                }
                else
                {
                    throw new System.IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Matrix_03") + " {" + callaza_a_clsMatrix.CALLAZA_p_MatrixUID + "} !");
                }

                return callaza_l_clsMatrix;
            }
        }

        /// <summary>
        /// Creates and registers a new wrapper for the UID. When the UID is already present it
        /// returns null and leaves the existing wrapper in place. The new wrapper still needs
        /// CALLAZA_p_SboItem set before use.
        /// </summary>
        public CALLAZA_Matrix CALLAZA_m_Add(string callaza_a_sMatrixUID)
        {
            CALLAZA_Matrix callaza_l_clsMatrix = null;
            if (!callaza_i_alNames.Contains(callaza_a_sMatrixUID))
            {
                callaza_l_clsMatrix = new CALLAZA_Matrix(callaza_a_sMatrixUID, this);
          
                callaza_i_alNames.Add(callaza_a_sMatrixUID);
                List.Add(callaza_l_clsMatrix);
            }

            return callaza_l_clsMatrix;
        }

        /// <summary>
        /// Registers an existing wrapper under its own UID. It returns false and adds nothing when
        /// that UID is already taken, even by this same instance.
        /// </summary>
        public bool CALLAZA_m_Add(CALLAZA_Matrix callaza_a_clsMatrix)
        {
            bool callaza_l_bAdded = false;
            if (!callaza_i_alNames.Contains(callaza_a_clsMatrix.CALLAZA_p_MatrixUID))
            {
                callaza_i_alNames.Add(callaza_a_clsMatrix.CALLAZA_p_MatrixUID);
                List.Add(callaza_a_clsMatrix);
                callaza_l_bAdded = true;
            }

            return callaza_l_bAdded;
        }

        /// <summary>
        /// List.RemoveAt fires OnRemoveComplete, which drops the name at the same index. The result
        /// is true whenever the method returns, because an unknown UID throws instead.
        /// </summary>
        public bool CALLAZA_m_Remove(string callaza_a_sMatrixUID)
        {
            bool callaza_l_bRemoved = false;

            int callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sMatrixUID);
            if (callaza_l_iIndex != -1)
            {
                List.RemoveAt(callaza_l_iIndex);
                callaza_l_bRemoved = true;
            }
            else
            {
                throw new System.IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_Remove_01"));
            }

            return callaza_l_bRemoved;
        }

        /// <summary>
        /// The lookup is by the argument's UID, not by reference, so a different wrapper with the
        /// same UID removes the stored one.
        /// </summary>
        public bool CALLAZA_m_Remove(CALLAZA_Matrix callaza_a_clsMatrix)
        {
            bool callaza_l_bRemoved = false;

            int callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_clsMatrix.CALLAZA_p_MatrixUID);
            if (callaza_l_iIndex != -1)
            {
                List.RemoveAt(callaza_l_iIndex);
                callaza_l_bRemoved = true;
            }
            else
            {
                throw new System.IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_Remove_02"));
            }

            return callaza_l_bRemoved;
        }

        public bool CALLAZA_m_Contains(string callaza_a_sMatrixUID)
        {
            return callaza_i_alNames.Contains(callaza_a_sMatrixUID);
        }

        // Switch Matrix Enable
        public void CALLAZA_m_SwitchMatrixEnable(string callaza_a_sMatrixUID)
        {
            // Shows only the matrix with this UID and hides every other one; an unknown UID hides
            // them all. Each wrapper's CALLAZA_p_SboItem must already be set.
            foreach (CALLAZA_Matrix callaza_l_clsMatrix in this)
            {
                if (callaza_l_clsMatrix.CALLAZA_p_MatrixUID == callaza_a_sMatrixUID)
                {
                    callaza_l_clsMatrix.CALLAZA_p_SboItem.Visible = true;
                }
                else
                {
                    callaza_l_clsMatrix.CALLAZA_p_SboItem.Visible = false;
                }
            }
        }
        /// <summary>
        /// CALLAZA_Matrix does not override Equals, so the wrapper that stays visible is chosen by
        /// reference.
        /// </summary>
        public void CALLAZA_m_SwitchMatrixEnable(CALLAZA_Matrix callaza_a_clsMatrix)
        {
            foreach (CALLAZA_Matrix callaza_l_clsMatrix in this)
            {
                if (callaza_l_clsMatrix.Equals(callaza_a_clsMatrix))
                {
                    callaza_l_clsMatrix.CALLAZA_p_SboItem.Visible = true;
                }
                else
                {
                    callaza_l_clsMatrix.CALLAZA_p_SboItem.Visible = false;
                }
            }
        }

        /// <summary>
        /// CollectionBase calls this after an item leaves List, and the name at the same index is
        /// removed too, so later UID lookups still line up.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            callaza_i_alNames.RemoveAt(index);

            base.OnRemoveComplete(index, value);
        }

        /// <summary>
        /// Clear on the collection empties the names as well, leaving both lists empty together.
        /// </summary>
        protected override void OnClearComplete()
        {
            callaza_i_alNames.Clear();

            base.OnClearComplete();
        }
    }
}
