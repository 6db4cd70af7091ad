/*
 * Moves values between SAP Business One form matrices, their user data sources and company user
 * tables, as one part of the CALLAZA_Bussiness partial class. The cell writers find a matrix by
 * item UID and then either write the cell through its control or go through the bound user data
 * source; the WV variants write without validation. CALLAZA_m_SetMatrixFromDataSupply appends
 * query or data-supply rows as new matrix lines. The CALLAZA_m_FillMatrixToCompany pair first
 * rebuilds the shared CALLAZA_p_MatrixCompanyMapping from the matrix columns, then adds, updates
 * or removes one CALLAZA_Record per row; CALLAZA_m_FillDataTableToCompany does the same for a
 * DataTable and mapping the caller supplies. Smaller helpers clear a matrix, set its selection
 * mode and load DataTables.
 */
using System;
using System.Collections;
using System.Linq;

using SAPbobsCOM;
using SAPbouiCOM;
using System.Data;

using CALLAZA.Base.DataSupply;
using CALLAZA.Base.Record;
using CALLAZA.Base.AddOn;

namespace CALLAZA.Base.Bussiness {
    public partial class CALLAZA_Bussiness {

        #region Matrix
        //////////////////////////////////////////////////////////////////////////////
        //// Methods - Matrix
        //////////////////////////////////////////////////////////////////////////////

        public void CALLAZA_m_SetMatrixCellValue(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, object callaza_a_oColumnIndex, int callaza_a_iRow, string callaza_a_sValue) {
            // Entry point by item UID. The item must be a matrix, because its Specific object is
            // assigned to a Matrix variable; the call then goes to the form-and-matrix overload,
            // which picks how to write the cell.
            SAPbouiCOM.Matrix oMatrix = null;

            try {
                oMatrix = callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                this.CALLAZA_m_SetMatrixCellValue(callaza_a_sboForm, oMatrix, callaza_a_oColumnIndex, callaza_a_iRow, callaza_a_sValue);
            } catch(Exception ex) {
                // Errors are not handled here; they reach the caller as the same exception object.
                throw ex;
            }
        }

        /// <summary>
        /// The column is passed as an object, so it can be a column index or a column UID, as
        /// Columns.Item accepts both. The row number goes unchanged to the SAP matrix calls.
        /// </summary>
        public void CALLAZA_m_SetMatrixCellValue(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, object callaza_a_oColumnIndex, int callaza_a_iRow, string callaza_a_sValue) {
            try {
                string tableName = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex).DataBind.TableName;
                // A non-empty table name means the column is bound to a DB data source and the
                // cell is written directly. Otherwise the row is loaded, the bound user data
                // source is changed and the line refreshed.
                if (tableName != null && tableName != "") {
                    // The string value goes to the overload that takes an object value, which
                    // writes the cell through its control type.
                    this.CALLAZA_m_SetMatrixCellValue(callaza_a_sboMatrix, callaza_a_oColumnIndex, callaza_a_iRow, callaza_a_sValue);
                } else {//When the column is connected with UserDataSource
                    // The column's alias is used as the UID of the user data source, so a data
                    // source with that UID must exist on the form.
                    string alias = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex).DataBind.Alias;
                    callaza_a_sboMatrix.GetLineData(callaza_a_iRow);//Loads the row, so that its other cells keep their values.
                    callaza_a_sboForm.DataSources.UserDataSources.Item(alias).ValueEx = callaza_a_sValue;//Changes value of the UserDataSource, but it does not update the Matrix cell unless you call SetLineData method afterwards.
                    callaza_a_sboMatrix.SetLineData(callaza_a_iRow);//Changes value in the Matrix cell in row of the Matrix.
                }
            } catch(Exception ex) {
                throw ex;
            }
        }

        public void CALLAZA_m_SetMatrixCellValue(SAPbouiCOM.Matrix callaza_a_sboMatrix, object callaza_a_oColumnIndex, int callaza_a_iRow, object callaza_a_oValue) {
            // Writes through the cell's control, and the column type picks which property gets the
            // value. Edit, extended edit and linked-button cells get ToString() of the value,
            // check-box and option-button cells need a boxed bool (any other type fails the cast),
            // and static cells get a caption. Other column types are left as they are, without an
            // error.
            SAPbouiCOM.Cells oCells = null;

            try {
                // Runs before any ToString below, so numeric values are formatted under the
                // culture that this call sets.
                CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                SAPbouiCOM.Column oColumn = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex);
                // The column is fetched a second time only to get its Cells; oColumn above is used
                // for the type.
                oCells = callaza_a_sboMatrix.Columns.Item(callaza_a_oColumnIndex).Cells;

                switch (oColumn.Type) {
                    case SAPbouiCOM.BoFormItemTypes.it_LINKED_BUTTON: ((SAPbouiCOM.EditText)oCells.Item(callaza_a_iRow).Specific).String = callaza_a_oValue.ToString(); break;
                    case SAPbouiCOM.BoFormItemTypes.it_EDIT: ((SAPbouiCOM.EditText)oCells.Item(callaza_a_iRow).Specific).String = callaza_a_oValue.ToString(); break;
                    case SAPbouiCOM.BoFormItemTypes.it_EXTEDIT: ((SAPbouiCOM.EditText)oCells.Item(callaza_a_iRow).Specific).String = callaza_a_oValue.ToString(); break;
                    case SAPbouiCOM.BoFormItemTypes.it_CHECK_BOX: ((SAPbouiCOM.CheckBox)oCells.Item(callaza_a_iRow).Specific).Checked = (bool)callaza_a_oValue; break;
                    case SAPbouiCOM.BoFormItemTypes.it_COMBO_BOX:
                        SAPbouiCOM.ComboBox oCombobox = null;
                        // First tries to match the value against the combo's valid values, then
                        // against their descriptions. If both calls throw, the error is swallowed
                        // and the current selection stays. Example: for a valid value "A" with
                        // description "Active", passing "Active" fails by value and is then
                        // selected by description.
                        try {
                            oCombobox = oCells.Item(callaza_a_iRow).Specific;
                            oCombobox.SelectExclusive(callaza_a_oValue, SAPbouiCOM.BoSearchKey.psk_ByValue);
                        } catch {
                            try {
                                oCombobox.SelectExclusive(callaza_a_oValue, SAPbouiCOM.BoSearchKey.psk_ByDescription);
                            } catch { }
                        }
                        break;
                    case SAPbouiCOM.BoFormItemTypes.it_OPTION_BUTTON: ((SAPbouiCOM.OptionBtn)oCells.Item(callaza_a_iRow).Specific).Selected = (bool)callaza_a_oValue; break;
                    case SAPbouiCOM.BoFormItemTypes.it_STATIC: ((SAPbouiCOM.StaticText)oCells.Item(callaza_a_iRow).Specific).Caption = callaza_a_oValue.ToString(); break;
                }

            } catch(Exception ex) {
                throw ex;
            }
        }

        public void CALLAZA_m_SetMatrixCellValueWV(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, string callaza_a_sColumn, int callaza_a_iRow, string callaza_a_sValue) {
            // Uses the same item-UID lookup as above but ends at SetCellWithoutValidation; here
            // the column must be given by its UID string.
            SAPbouiCOM.Matrix oMatrix = null;

            try {
                oMatrix = callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                this.CALLAZA_m_SetMatrixCellValueWV(callaza_a_sboForm, oMatrix, callaza_a_sColumn, callaza_a_iRow, callaza_a_sValue);
            } catch(Exception ex) {
                throw ex;
            }
        }

        public void CALLAZA_m_SetMatrixCellValueWV(SAPbouiCOM.Form callaza_a_sboForm, SAPbouiCOM.Matrix callaza_a_sboMatrix, string callaza_a_sColumn, int callaza_a_iRow, string callaza_a_sValue) {
            try {
                // The form argument is not used; this overload only forwards to the matrix-only
                // one.
                this.CALLAZA_m_SetMatrixCellValueWV(callaza_a_sboMatrix, callaza_a_sColumn, callaza_a_iRow, callaza_a_sValue);
            } catch(Exception ex) {
                throw ex;
            }
        }

        public void CALLAZA_m_SetMatrixCellValueWV(SAPbouiCOM.Matrix callaza_a_sboMatrix, string callaza_a_sColumn, int callaza_a_iRow, string callaza_a_sValue) {
            try {
                // Row comes first, then the column UID. SetCellWithoutValidation writes the cell
                // without running the matrix's validation for it.
                callaza_a_sboMatrix.SetCellWithoutValidation(callaza_a_iRow, callaza_a_sColumn, callaza_a_sValue);
            } catch(Exception ex) {
                throw ex;
            }
        }

        public void CALLAZA_m_SetMatrixFromDataSupply(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrixUID, string callaza_a_sSelect) {
            // Runs the select through CALLAZA_m_GetDataSupply and appends its rows to the matrix.
            // The data supply is disposed in finally, whether or not the fill succeeds.
            CALLAZA_DataSupply oDataSupply = null;

            try {
                oDataSupply = this.CALLAZA_m_GetDataSupply(callaza_a_sSelect);
                this.CALLAZA_m_SetMatrixFromDataSupply(callaza_a_sboForm, callaza_a_sMatrixUID, oDataSupply);
            } catch(Exception ex) {
                throw ex;
            } finally {
                if (oDataSupply != null) {
                    oDataSupply.Dispose();
                }
            }
        }

        public void CALLAZA_m_SetMatrixFromDataSupply(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrixUID, CALLAZA_DataSupply callaza_a_clsDataSupply) {
            // Appends each data-supply row as a new matrix line. Column 0 must be bound to a user
            // data source that receives a running line number, and every later column must be
            // bound to a user data source too. Values are written into those data sources and
            // AddRow then adds a line that takes them, so the data sources keep the values written
            // for the last row.
            SAPbouiCOM.UserDataSources oUserDataSources = null;
            SAPbouiCOM.UserDataSource oUserDataSourceNumbering = null;
            SAPbouiCOM.UserDataSource oUserDataSource = null;
            SAPbouiCOM.Columns oColumns = null;
            SAPbouiCOM.Matrix oMatrix = null;
            ArrayList alUserDataSources = new ArrayList();
            ArrayList alUserDataSourcesInDataSuppliesIndexes = new ArrayList();
            string sUID = "";

            try {
                // An empty data supply does nothing: the matrix and the data sources are not
                // touched.
                if (callaza_a_clsDataSupply.CALLAZA_p_Rows.Count > 0) {
                    oMatrix = callaza_a_sboForm.Items.Item(callaza_a_sMatrixUID).Specific;
                    oColumns = oMatrix.Columns;
                    oUserDataSources = callaza_a_sboForm.DataSources.UserDataSources;
                    // Entry i of alUserDataSources and of alUserDataSourcesInDataSuppliesIndexes
                    // both describe matrix column i+1, because column 0 is kept apart as the
                    // numbering column. Example: a four-column matrix gives the sources of columns
                    // 1 to 3 and the names "Col1", "Col2", "Col3".
                    for (int ii = 0; ii < oMatrix.Columns.Count; ii++) {
                        sUID = oColumns.Item(ii).DataBind.Alias;
                        if (ii == 0) {
                            oUserDataSourceNumbering = oUserDataSources.Item(sUID);
                        } else {
                            oUserDataSource = oUserDataSources.Item(sUID);
                            alUserDataSources.Add(oUserDataSource);
                            alUserDataSourcesInDataSuppliesIndexes.Add("Col" + ii.ToString());
                        }
                    }

                    int iRowNumber = oMatrix.RowCount;
                    foreach (CALLAZA_Row oRow in callaza_a_clsDataSupply.CALLAZA_p_Rows) {
                        iRowNumber = iRowNumber + 1;

                        int iIndex = -1;
                        foreach (SAPbouiCOM.UserDataSource oUDS in alUserDataSources) {
                            iIndex = iIndex + 1;
                            // A supply column whose name equals the data source UID is used first.
                            // Otherwise the value comes from the supply column named "Col" plus
                            // the matrix column index, so a query can alias its columns either
                            // way. Example: column 2, bound to a source the supply does not name,
                            // reads supply column "Col2".
                            if (callaza_a_clsDataSupply.CALLAZA_p_Columns.CALLAZA_m_Contains(oUDS.UID) == true) {
                                oUDS.ValueEx = oRow.CALLAZA_p_Columns[oUDS.UID].CALLAZA_p_Value;
                            } else {
                                oUDS.ValueEx = oRow.CALLAZA_p_Columns[alUserDataSourcesInDataSuppliesIndexes[iIndex].ToString()].CALLAZA_p_Value;
                            }


                        }
                        // The numbering source is set last, right before AddRow, so the new line
                        // takes it together with the other values.
                        oUserDataSourceNumbering.ValueEx = iRowNumber.ToString();
                        oMatrix.AddRow();
                    }
                }
            } catch(Exception ex) {
                throw ex;
            } finally {
                alUserDataSources = null;
                alUserDataSourcesInDataSuppliesIndexes = null;
                oUserDataSourceNumbering = null;
                oUserDataSource = null;
                oUserDataSources = null;
                oColumns = null;
                oMatrix = null;
            }
        }

        public void CALLAZA_m_FillMatrixToCompany(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, string callaza_a_sCompanyUserTable, ArrayList callaza_a_alMatrixChangedRecords, CALLAZA_Bussiness.callaza_enum_MatrixOperation callaza_a_Enum) {
            // Builds the matrix-to-field mapping from the matrix itself and stores it in the
            // shared CALLAZA_p_MatrixCompanyMapping. It then runs the six-argument overload with
            // that mapping. CALLAZA_m_ClearMapping runs before the mapping is refilled.
            SAPbouiCOM.Columns oColumns = null;
            SAPbouiCOM.UserDataSources oUserDataSources = null;

            try {
                SAPbouiCOM.Matrix oMatrix = callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                oColumns = oMatrix.Columns;
                oUserDataSources = callaza_a_sboForm.DataSources.UserDataSources;

                //vygenerujeme  mapovanie stlpcov z matrixu do companyuserfieldov
                this.CALLAZA_p_MatrixCompanyMapping.CALLAZA_m_ClearMapping();

                // iCounter follows the column position. It starts at -1, so the first column gets
                // 0.
                int iCounter = -1;
                foreach (SAPbouiCOM.Column oColumn in oColumns) {
                    iCounter = iCounter + 1;
                    // Matrix column UIDs become the mapping's matrix column names, which the
                    // overload later compares with DataTable column names.
                    string sItemUID = oColumn.UniqueID; //'D_0' ...
                    string sItemUDS = oMatrix.Columns.Item(oColumn.UniqueID).DataBind.Alias; //IV_DISTRIBUTOR_CALLAZA_0
                    // Example: alias IV_DISTRIBUTOR_CALLAZA_0 with table @DISTRIBUTOR_X gives
                    // U_DISTRIBUTOR_0.
                    string sCompanyUserField = this.CALLAZA_m_ConvertMatrixColumnUDS_ToFieldName(sItemUDS, callaza_a_sCompanyUserTable); //U_DISTRIBUTOR_0
                    // Index 0 is taken to be the row-number column, index 1 the primary key, and
                    // later columns are mapped only when their data source alias contains
                    // "_CALLAZA_".
                    if (iCounter == 1) {//Primary Key column
                        this.CALLAZA_p_MatrixCompanyMapping.CALLAZA_m_AddMappingValuesPK(sItemUID, sCompanyUserField);
                    } else if (iCounter > 1 && sItemUDS.IndexOf("_CALLAZA_") != -1) {//others columns
                        this.CALLAZA_p_MatrixCompanyMapping.CALLAZA_m_AddMappingValues(sItemUID, sCompanyUserField);
                    }
                }

                this.CALLAZA_m_FillMatrixToCompany(callaza_a_sboForm, callaza_a_sMatrix, callaza_a_sCompanyUserTable, callaza_a_alMatrixChangedRecords, this.CALLAZA_p_MatrixCompanyMapping, callaza_a_Enum);
            } catch(Exception ex) {
                throw ex;
            }
        }

        public void CALLAZA_m_FillMatrixToCompany(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sMatrix, string callaza_a_sCompanyUserTable, ArrayList callaza_a_alMatrixChangedRecords, CALLAZA_MatrixCompanyMapping callaza_a_clsMatrixCompanyMapping, CALLAZA_Bussiness.callaza_enum_MatrixOperation callaza_a_Enum) {
            // Saves the given matrix rows to the company user table, with one record call for each
            // DataTable row. One CALLAZA_Record is created once; for each row its mapped fields
            // and its Code and Name are set again before Add, Update or Remove is called.
            SAPbouiCOM.Columns oColumns = null;
            SAPbouiCOM.UserDataSources oUserDataSources = null;
            CALLAZA_Record oRecord = null;
            CALLAZA_RecordResult oResult = null;

            try {
                oRecord = new CALLAZA_Record(this.CALLAZA_p_AddOn.CALLAZA_p_SboCompany, callaza_a_sCompanyUserTable);

                SAPbouiCOM.Matrix oMatrix = callaza_a_sboForm.Items.Item(callaza_a_sMatrix).Specific;
                oColumns = oMatrix.Columns;
                oUserDataSources = callaza_a_sboForm.DataSources.UserDataSources;

                // Rows come from CALLAZA_m_GetMatrixRecords with the list of changed records. The
                // DataTable's column names must match matrix column UIDs, because they are looked
                // up in the mapping and, for dates, in oMatrix.Columns.
                System.Data.DataTable dtDataTable = this.CALLAZA_m_GetMatrixRecords(callaza_a_sboForm, oMatrix, callaza_a_alMatrixChangedRecords);
                // The table placeholder is filled once here; the column placeholder is filled for
                // each primary key below.
                string sSelectMaxColumnFromTableQuery = callaza_i_sSelectMaxColumnFromTable.Replace("callaza_parameter(Table)", callaza_a_sCompanyUserTable);

                foreach (System.Data.DataRow oRow in dtDataTable.Rows) {
                    foreach (System.Data.DataColumn oColumn in oRow.Table.Columns) {
                        //zistime, ci stlpec datatable existuje v mape na company fields
                        if (callaza_a_clsMatrixCompanyMapping.CALLAZA_p_MatrixColumnNames.Contains(oColumn.ColumnName) == true) {
                            int iIndex = callaza_a_clsMatrixCompanyMapping.CALLAZA_p_MatrixColumnNames.IndexOf(oColumn.ColumnName);//ziskame index stlpca matrixu z mapping collections
                            string sCompanyFieldName = callaza_a_clsMatrixCompanyMapping.CALLAZA_p_CompanyFieldsNames[iIndex].ToString();//ziskame nazov usertable companyfieldu z mapping collections

                            if (oColumn.ColumnName == callaza_a_clsMatrixCompanyMapping.CALLAZA_p_PrimaryKey) {//ak je stlpec primary key, tak hodnota stlpca sa dopocita zvacsenim o 1
                                string sValue = "";
                                // In Add mode the key is the key field's current maximum plus one,
                                // so a maximum of 41 gives 42. The query runs again for every row,
                                // so later rows get higher keys as long as each added record is
                                // seen by the next query. In Update and Remove mode the key is
                                // taken from the row.
                                if (callaza_a_Enum == callaza_enum_MatrixOperation.Add) {
                                    string sSqlQuery = sSelectMaxColumnFromTableQuery.Replace("callaza_parameter(Column)", sCompanyFieldName);
                                    CALLAZA_DataSupply oDataSupply = this.CALLAZA_m_GetDataSupply(sSqlQuery);
                                    // Reads the first column of the first result row;
                                    // CALLAZA_m_ParseInt turns that text into the number.
                                    int iValue = CALLAZA_m_ParseInt(oDataSupply.CALLAZA_p_Rows[0].CALLAZA_p_Columns[0].CALLAZA_p_Value);
                                    oDataSupply.Dispose();
                                    iValue = iValue + 1;
                                    sValue = iValue.ToString();
                                } else {
                                    sValue = oRow[oColumn].ToString();
                                }
                                // The key field is set first and gets the plain number. Code and
                                // Name then get the text that CALLAZA_m_DoplnNaPocetZnakov returns
                                // for a length of 8.
                                oRecord.CALLAZA_m_SetUserFieldAndValue(sCompanyFieldName, sValue);
                                sValue = this.CALLAZA_m_DoplnNaPocetZnakov(sValue, 8);
                                oRecord.CALLAZA_p_Code = sValue;
                                oRecord.CALLAZA_p_Name = sValue;
                            } else {//ak ide ostatné stlpce matrixu než primary key, tak sa vstupna hodnota zaistup do prislusneho fieldu company
                                // A non-empty additive value from the mapping replaces whatever
                                // the row holds for this column.
                                string sAdditiveValue = callaza_a_clsMatrixCompanyMapping.CALLAZA_p_AdditiveValues[iIndex].ToString();
                                if (sAdditiveValue != "") {
                                    oRecord.CALLAZA_m_SetUserFieldAndValue(sCompanyFieldName, sAdditiveValue);
                                } else {

                                    string sValue = oRow[oColumn].ToString();

                                    // The DataTable column name is used as a matrix column UID to
                                    // reach the data type of its user data source.
                                    string sUserDataSourceName = oMatrix.Columns.Item(oColumn.ColumnName).DataBind.Alias;
                                    // Date columns are stored as yyyy-MM-dd, whatever the company
                                    // date format, so the year keeps its century.
                                    if (oUserDataSources.Item(sUserDataSourceName).DataType == SAPbouiCOM.BoDataType.dt_DATE) {
                                        sValue = this.CALLAZA_m_ConvertDateSqlToSqlSeparated(sValue);
                                    }

                                    oRecord.CALLAZA_m_SetUserFieldAndValue(sCompanyFieldName, sValue);
                                }
                            }

                        }
                    }

                    // The operation runs once per row, after all of that row's mapped columns are
                    // set.
                    switch (callaza_a_Enum) {
                        case callaza_enum_MatrixOperation.Add: oResult = oRecord.CALLAZA_m_Add(); break;
                        case callaza_enum_MatrixOperation.Update: oResult = oRecord.CALLAZA_m_Update(); break;
                        case callaza_enum_MatrixOperation.Remove: oResult = oRecord.CALLAZA_m_Remove(); break;
                    }
                    // In transactional mode the first failing row throws, and the rows after it
                    // are not processed. Otherwise a message box shows the error code and message,
                    // and the loop goes on with the next row.
                    if (oResult.CALLAZA_p_IsError == true) {
                        if (this.CALLAZA_p_AddOn.CALLAZA_p_Transactional == true) {
                            throw new Exception(oResult.CALLAZA_p_ErrorCode + ": " + oResult.CALLAZA_p_ErrorMsg);
                        } else {
                            this.CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(oResult.CALLAZA_p_ErrorCode + ": " + oResult.CALLAZA_p_ErrorMsg);
                        }
                    }
                }

            } catch(Exception ex) {
                throw ex;
            }
        }

        public void CALLAZA_m_FillDataTableToCompany(string callaza_a_sCompanyUserTable, System.Data.DataTable callaza_a_dtDataTable, CALLAZA_MatrixCompanyMapping callaza_a_clsMatrixCompanyMapping, CALLAZA_Bussiness.callaza_enum_MatrixOperation callaza_a_Enum) {
            // Saves rows in the same way as the matrix overload, but the DataTable and the mapping
            // come from the caller and no matrix is read. Date values are therefore passed on as
            // they are, without conversion.
            CALLAZA_Record oRecord = null;
            CALLAZA_RecordResult oResult = null;

            try {
                oRecord = new CALLAZA_Record(this.CALLAZA_p_AddOn.CALLAZA_p_SboCompany, callaza_a_sCompanyUserTable);

                string sSelectMaxColumnFromTableQuery = callaza_i_sSelectMaxColumnFromTable.Replace("callaza_parameter(Table)", callaza_a_sCompanyUserTable);

                foreach (System.Data.DataRow oRow in callaza_a_dtDataTable.Rows) {
                    foreach (System.Data.DataColumn oColumn in oRow.Table.Columns) {
                        //zistime, ci stlpec datatable existuje v mape na company fields
                        if (callaza_a_clsMatrixCompanyMapping.CALLAZA_p_MatrixColumnNames.Contains(oColumn.ColumnName) == true) {
                            int iIndex = callaza_a_clsMatrixCompanyMapping.CALLAZA_p_MatrixColumnNames.IndexOf(oColumn.ColumnName);//ziskame index stlpca matrixu z mapping collections
                            string sCompanyFieldName = callaza_a_clsMatrixCompanyMapping.CALLAZA_p_CompanyFieldsNames[iIndex].ToString();//ziskame nazov usertable companyfieldu z mapping collections

                            if (oColumn.ColumnName == callaza_a_clsMatrixCompanyMapping.CALLAZA_p_PrimaryKey) {//ak je stlpec primary key, tak hodnota stlpca sa dopocita zvacsenim o 1
                                string sValue = "";
                                // Key rule as in the matrix overload: maximum plus one in Add
                                // mode, otherwise the row's own value.
                                if (callaza_a_Enum == callaza_enum_MatrixOperation.Add) {
                                    string sSqlQuery = sSelectMaxColumnFromTableQuery.Replace("callaza_parameter(Column)", sCompanyFieldName);
                                    CALLAZA_DataSupply oDataSupply = this.CALLAZA_m_GetDataSupply(sSqlQuery);
                                    int iValue = CALLAZA_m_ParseInt(oDataSupply.CALLAZA_p_Rows[0].CALLAZA_p_Columns[0].CALLAZA_p_Value);
                                    oDataSupply.Dispose();
                                    iValue = iValue + 1;
                                    sValue = iValue.ToString();
                                } else {
                                    sValue = oRow[oColumn].ToString();
                                }
                                oRecord.CALLAZA_m_SetUserFieldAndValue(sCompanyFieldName, sValue);
                                sValue = this.CALLAZA_m_DoplnNaPocetZnakov(sValue, 8);
                                oRecord.CALLAZA_p_Code = sValue;
                                oRecord.CALLAZA_p_Name = sValue;
                            } else {//ak ide ostatné stlpce matrixu než primary key, tak sa vstupna hodnota zaistup do prislusneho fieldu company
                                string sAdditiveValue = callaza_a_clsMatrixCompanyMapping.CALLAZA_p_AdditiveValues[iIndex].ToString();
                                if (sAdditiveValue != "") {
                                    oRecord.CALLAZA_m_SetUserFieldAndValue(sCompanyFieldName, sAdditiveValue);
                                } else {

                                    string sValue = oRow[oColumn].ToString();

                                    oRecord.CALLAZA_m_SetUserFieldAndValue(sCompanyFieldName, sValue);
                                }
                            }

                        }
                    }

                    switch (callaza_a_Enum) {
                        case callaza_enum_MatrixOperation.Add: oResult = oRecord.CALLAZA_m_Add(); break;
                        case callaza_enum_MatrixOperation.Update: oResult = oRecord.CALLAZA_m_Update(); break;
                        case callaza_enum_MatrixOperation.Remove: oResult = oRecord.CALLAZA_m_Remove(); break;
                    }
                    // Same error rule as above: throw in transactional mode, otherwise show a
                    // message box and go on.
                    if (oResult.CALLAZA_p_IsError == true) {
                        if (this.CALLAZA_p_AddOn.CALLAZA_p_Transactional == true) {
                            throw new Exception(oResult.CALLAZA_p_ErrorCode + ": " + oResult.CALLAZA_p_ErrorMsg);
                        } else {
                            this.CALLAZA_p_AddOn.CALLAZA_p_SboApplication.MessageBox(oResult.CALLAZA_p_ErrorCode + ": " + oResult.CALLAZA_p_ErrorMsg);
                        }
                    }
                }

            } catch(Exception ex) {
                throw ex;
            }
        }

        string CALLAZA_m_ConvertMatrixColumnUDS_ToFieldName(string callaza_a_sDataSourceAlias, string callaza_a_sUserTableName) {
            // Builds a user field name from a data source alias and a user table name. It joins
            // "U_", the table name up to and including its last underscore, and the alias text
            // after its last underscore, then removes every "@". Example: alias "IV_X_CALLAZA_12"
            // and table "@ORDERS_LINE" give "U_@ORDERS_12", which is returned as "U_ORDERS_12".
            int iPos = callaza_a_sDataSourceAlias.LastIndexOf("_");//IV_DISTRIBUTOR_CALLAZA_0
            // The table name is kept up to and including its last underscore.
            int iUT = callaza_a_sUserTableName.LastIndexOf("_");
            // If the table name has no underscore, LastIndexOf returns -1 and no table part is
            // kept; if the alias has none, the whole alias is appended.
            string sReturnValue = "U_" + callaza_a_sUserTableName.Substring(0, iUT + 1) + callaza_a_sDataSourceAlias.Substring(iPos + 1);
            return sReturnValue.Replace("@", "");//U_DISTRIBUTOR_0
        }

        public void CALLAZA_m_SetMatrixClear(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sItemUID) {
            try {
                // Clear removes every line from the matrix; this method does not touch the form's
                // data sources.
                SAPbouiCOM.Matrix oMatrix = callaza_a_sboForm.Items.Item(callaza_a_sItemUID).Specific;
                oMatrix.Clear();
            } catch(Exception ex) {
                throw ex;
            } finally { }
        }

        public void CALLAZA_m_MatrixSelectionModeAuto(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_MatrixUID) {

            // Each selection-mode setter looks up the matrix by item UID and sets one mode. None
            // of them has a try block, so any error goes straight to the caller.
            SAPbouiCOM.Matrix oMatrix = callaza_a_sboForm.Items.Item(callaza_a_MatrixUID).Specific;
            oMatrix.SelectionMode = SAPbouiCOM.BoMatrixSelect.ms_Auto;
        }

        public void CALLAZA_m_MatrixSelectionModeNone(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_MatrixUID) {

            SAPbouiCOM.Matrix oMatrix = callaza_a_sboForm.Items.Item(callaza_a_MatrixUID).Specific;
            oMatrix.SelectionMode = SAPbouiCOM.BoMatrixSelect.ms_None;
        }

        public void CALLAZA_m_MatrixSelectionModeSingle(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_MatrixUID) {

            SAPbouiCOM.Matrix oMatrix = callaza_a_sboForm.Items.Item(callaza_a_MatrixUID).Specific;
            oMatrix.SelectionMode = SAPbouiCOM.BoMatrixSelect.ms_Single;
        }
        #endregion

        #region  DataBase
        //////////////////////////////////////////////////////////////////////////////
        //// Methods - DataBase
        //////////////////////////////////////////////////////////////////////////////
        public System.Data.DataTable CALLAZA_m_GetDataTable(string callaza_a_sSQLCommand) {
            // When the add-on's CALLAZA_p_GetDataTableAsXML flag is set, the four-argument
            // overload is called with true as its last argument; otherwise the three-argument form
            // is used. The flag is read through callaza_i_clsAddOn on every call, so changing it
            // affects later calls.
            System.Data.DataTable dtReturnValue;

            try {
                if (this.callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_p_GetDataTableAsXML == true) {
                    CALLAZA_m_GetDataTable(callaza_a_sSQLCommand, out dtReturnValue, true, true);
                } else { 
                    CALLAZA_m_GetDataTable(callaza_a_sSQLCommand, out dtReturnValue, true);
                }
                
            } catch(Exception ex) {
                throw ex;
            }

            return dtReturnValue;
        }

        public System.Data.DataTable CALLAZA_m_GetDataTable(string callaza_a_sSQLCommand, bool a_bGetAsXML) {
            // The caller chooses the XML path directly instead of using
            // CALLAZA_p_GetDataTableAsXML; the third argument stays true, as in the other
            // overload.
            System.Data.DataTable dtReturnValue;

            try {
                CALLAZA_m_GetDataTable(callaza_a_sSQLCommand, out dtReturnValue, true, a_bGetAsXML);
            } catch(Exception ex) {
                throw ex;
            }

            return dtReturnValue;
        }
        #endregion
    }
}
