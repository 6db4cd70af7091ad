/*
 * Reads a form's data-source definition from an XML file into a DataSet and applies it to an open
 * SAP Business One form. It creates user data sources, binds items and matrix columns to them,
 * fills combo valid values from fixed lists or SQL queries, records table/field mappings, and
 * groups and preselects option buttons and folders. The constructor loads the XML, and
 * CALLAZA_m_GenerateFormDataSources then hands each top-level table to a handler, which reaches
 * nested definitions through DataSet child relations. Each level wraps exceptions with its table
 * name and row or UID, so a message shows the path to the failing definition.
 */
using System;
using System.Data;

using CALLAZA.Base.Form;
using SAPbouiCOM;

namespace CALLAZA.Base.FormDataSourceGenerator
{
    internal class CALLAZA_FormDataSourceGenerator
    {
        #region Private Variables

        /// <summary>
        /// User data source collection of the underlying SBO form. Each distinct alias in the
        /// definition is added to it once.
        /// </summary>
        private SAPbouiCOM.UserDataSources callaza_i_sboUserDataSources;
        /// <summary>
        /// Definition loaded from CALLAZA_p_FormFileNameDS. Only the ITEM, ITEM_COMBO, ITEM_MTX and
        /// GROUP tables are processed directly; every other table is read only as child rows of
        /// these.
        /// </summary>
        private System.Data.DataSet callaza_i_dsFormDataSources;
        /// <summary>
        /// Aliases this instance has already added to callaza_i_sboUserDataSources, so a repeated
        /// alias reuses the existing data source instead of calling Add again.
        /// </summary>
        private System.Collections.ArrayList callaza_i_alAliases = new System.Collections.ArrayList();
        /// <summary>
        /// Supplies the SBO form, the item and matrix wrappers looked up by UID, the integer parser
        /// and the business object that runs valid-value queries.
        /// </summary>
        private CALLAZA.Base.Form.CALLAZA_Form callaza_i_clsForm;

        /// <summary>
        /// Key passed to CALLAZA_Lang so that error text is looked up for this class.
        /// </summary>
        private string callaza_i_sBaseFormName = "CALLAZA_FormDataSourceGenerator";

        #endregion Private Variables

        #region Constructor Methods

        public CALLAZA_FormDataSourceGenerator(CALLAZA.Base.Form.CALLAZA_Form callaza_a_clsForm)
        {
            callaza_i_clsForm = callaza_a_clsForm;
            // The SBO form must exist before construction. ReadXml then loads the definition, so
            // an unreadable or malformed file throws here rather than in the generate call.
            callaza_i_sboUserDataSources = this.callaza_i_clsForm.CALLAZA_p_SboForm.DataSources.UserDataSources;
            callaza_i_dsFormDataSources = new DataSet();
            callaza_i_dsFormDataSources.ReadXml(this.callaza_i_clsForm.CALLAZA_p_FormFileNameDS);
        }

        #endregion Constructor Methods

        #region Public Methods

        /// <summary>
        /// Method to Generate SAP Business One User Data Sources and Binding of Elements of the Form
        /// </summary>
        public void CALLAZA_m_GenerateFormDataSources()
        {
            string l_sTableName;

            try
            {
                // Tables are visited in DataSet order. Child tables such as mappitem, validvalue
                // or group_item match no case and are skipped here, because their parent handlers
                // read their rows.
                foreach (DataTable l_dtTable in callaza_i_dsFormDataSources.Tables)
                {
                    l_sTableName = l_dtTable.TableName;

                    // ToUpper makes the match case-insensitive. The original name is still passed
                    // on, because relation names and error messages use it as written.
                    switch (l_sTableName.ToUpper())
                    {
                        case "ITEM": CALLAZA_m_HandleItem(l_sTableName);
                            break;

                        case "ITEM_COMBO": CALLAZA_m_HandleComboBox(l_sTableName);
                            break;

                        case "ITEM_MTX": CALLAZA_m_HandleMatrix(l_sTableName);
                            break;

                        case "GROUP": CALLAZA_m_HandleGroup(l_sTableName);
                            break;
                    }
                }
            }
            catch (System.Exception exc)
            {
                // The prefix goes on top of the handlers' own prefixes. For example, a failing
                // query in the second validvaluesdb row under combo cb1 surfaces as
                // FormDSGenerator :: <item_combo> {cb1}: <validvaluesdb> [2]: followed by the
                // original message.
                throw new System.Exception("FormDSGenerator" + " :: " + exc.Message);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void CALLAZA_m_HandleItem(string callaza_a_sTableName)
        {
            int l_iRow = 0;
            // This child table is optional. The Contains check below guards GetChildRows, which
            // throws when asked for a relation that does not exist.
            string l_sTableNameMapping = "mappitem";
            bool l_boMapping = false;

            try
            {
                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameMapping))
                    l_boMapping = true;

                // Select() with no filter expression returns every row of the table.
                foreach (DataRow l_drItem in callaza_i_dsFormDataSources.Tables[callaza_a_sTableName].Select())
                {
                    // The counter is incremented before the row is read, so messages give a
                    // 1-based position, e.g. [3] for the third item row.
                    l_iRow++;
                    string l_sUID = l_drItem["uid"].ToString();
                    string l_sAlias = l_drItem["alias"].ToString();
                    string l_sDataType = l_drItem["datatype"].ToString();
                    string l_sSize = l_drItem["size"].ToString();
                    // Only this table reads key and indexfk. An ITEM table without these columns
                    // fails at its first row with an unknown-column error.
                    string l_sKey = l_drItem["key"].ToString();
                    string l_sIndexFK = l_drItem["indexfk"].ToString();
                    string l_sMandatoryErrMsg = l_drItem["msgmandatory"].ToString();

                    CALLAZA_Item l_clsItem = callaza_i_clsForm.CALLAZA_p_Items[l_sUID];
                    // The data source is obtained before binding, so SetBound refers to an alias
                    // that already exists on the form.
                    UserDataSource l_sboUserDataSource = CALLAZA_m_GetUserDataSource(l_sAlias, l_sDataType, l_sSize);
                    CALLAZA_m_DatabindItem(l_clsItem, l_sAlias);

                    l_clsItem.CALLAZA_p_SboUserDataSource = l_sboUserDataSource;

                    l_clsItem.CALLAZA_p_KeyIdentifier = l_sKey;
                    l_clsItem.CALLAZA_p_ForeignKeyIndex = l_sIndexFK;
                    l_clsItem.CALLAZA_p_MandatoryErrMsg = l_sMandatoryErrMsg;

                    if (l_boMapping)
                    {
                        // ReadXml names a nested-element relation Parent_Child, so a table named
                        // ITEM gives ITEM_mappitem. Every child lookup in this class uses the same
                        // pattern.
                        DataRow[] drcMapItem = l_drItem.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameMapping);
                        CALLAZA_m_HandleMapping(drcMapItem, l_sTableNameMapping, l_clsItem);
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
        }

        /// <summary>
        /// Binds the item's typed SBO object to the user data source named by the alias; the empty
        /// table name makes SetBound target a user data source rather than a database table. Item
        /// types other than the six listed cases are left unbound, with no error.
        /// </summary>
        private void CALLAZA_m_DatabindItem(CALLAZA_Item callaza_a_clsItem, string callaza_a_sAlias)
        {
            // CALLAZA_a_sAlias == Data Base / Unbound Field
            try
            {
                switch (callaza_a_clsItem.CALLAZA_p_SboBoFormItemTypes)
                {
                    case SAPbouiCOM.BoFormItemTypes.it_EDIT:
                        callaza_a_clsItem.CALLAZA_p_SboEditText.DataBind.SetBound(true, "", callaza_a_sAlias);
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_EXTEDIT:
                        callaza_a_clsItem.CALLAZA_p_SboExtEditText.DataBind.SetBound(true, "", callaza_a_sAlias);
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_OPTION_BUTTON:
                        callaza_a_clsItem.CALLAZA_p_SboOptionButton.DataBind.SetBound(true, "", callaza_a_sAlias);
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_CHECK_BOX:
                        callaza_a_clsItem.CALLAZA_p_SboCheckBox.DataBind.SetBound(true, "", callaza_a_sAlias);
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_COMBO_BOX:
                        callaza_a_clsItem.CALLAZA_p_SboComboBox.DataBind.SetBound(true, "", callaza_a_sAlias);
                        break;

                    case SAPbouiCOM.BoFormItemTypes.it_FOLDER:
                        callaza_a_clsItem.CALLAZA_p_SboFolder.DataBind.SetBound(true, "", callaza_a_sAlias);
                        break;
                }
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Works like the item handler, but without the key and foreign-key columns. Besides
        /// mappings, it can fill the combo from fixed validvalue rows, from queried validvaluesdb
        /// rows, or from both.
        /// </summary>
        private void CALLAZA_m_HandleComboBox(string callaza_a_sTableName)
        {
            string l_sTableNameComboValidValue = "validvalue";
            string l_sTableNameComboValidValuesDB = "validvaluesdb";
            string l_sTableNameMapping = "mappcombo";
            bool l_boComboValidValue = false;
            bool l_boComboValidValuesDB = false;
            bool l_boMapping = false;

            string l_sUID = "";

            try
            {
                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameComboValidValue))
                    l_boComboValidValue = true;

                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameComboValidValuesDB))
                    l_boComboValidValuesDB = true;

                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameMapping))
                    l_boMapping = true;

                foreach (DataRow l_drComboItem in callaza_i_dsFormDataSources.Tables[callaza_a_sTableName].Select())
                {
                    // Declared outside the loop so the catch can name the combo being processed.
                    // It stays empty if the failure happens before the first row is read.
                    l_sUID = l_drComboItem["uid"].ToString();
                    string l_sAlias = l_drComboItem["alias"].ToString();
                    string l_sDataType = l_drComboItem["datatype"].ToString();
                    string l_sSize = l_drComboItem["size"].ToString();
                    string l_sMandatoryErrMsg = l_drComboItem["msgmandatory"].ToString();

                    CALLAZA_Item l_clsComboItem = callaza_i_clsForm.CALLAZA_p_Items[l_sUID];
                    UserDataSource l_sboUserDataSource = CALLAZA_m_GetUserDataSource(l_sAlias, l_sDataType, l_sSize);
                    CALLAZA_m_DatabindItem(l_clsComboItem, l_sAlias);

                    l_clsComboItem.CALLAZA_p_SboUserDataSource = l_sboUserDataSource;
                    l_clsComboItem.CALLAZA_p_MandatoryErrMsg = l_sMandatoryErrMsg;

                    // Fixed values are added before queried ones, so when both are present the
                    // validvalue entries come first in the list.
                    if (l_boComboValidValue)
                    {
                        DataRow[] drcValidValue = l_drComboItem.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameComboValidValue);
                        CALLAZA_m_HandleComboValidValue(drcValidValue, l_sTableNameComboValidValue, l_clsComboItem);
                    }

                    if (l_boComboValidValuesDB)
                    {
                        DataRow[] drcValidValuesDB = l_drComboItem.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameComboValidValuesDB);
                        CALLAZA_m_HandleComboValidValuesDB(drcValidValuesDB, l_sTableNameComboValidValuesDB, l_clsComboItem);
                    }

                    if (l_boMapping)
                    {
                        DataRow[] drcMapItem = l_drComboItem.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameMapping);
                        CALLAZA_m_HandleMapping(drcMapItem, l_sTableNameMapping, l_clsComboItem);
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> {" + l_sUID + "}: " + exc.Message);
            }
        }

        /// <summary>
        /// Builds one SELECT per validvaluesdb child row and adds every result row to the combo as
        /// a value/description pair.
        /// </summary>
        private void CALLAZA_m_HandleComboValidValuesDB(DataRow[] drcValidValuesDB, string callaza_a_sTableName, CALLAZA_Item callaza_a_clsItem)
        {
            int l_iRow = 0;
            CALLAZA.Base.DataSupply.CALLAZA_DataSupply clsDataSupply = null;

            try
            {
                foreach (DataRow l_drValidValuesDB in drcValidValuesDB)
                {
                    l_iRow++;
                    string l_sTableName = l_drValidValuesDB["table"].ToString();
                    string l_sAliasValue = l_drValidValuesDB["aliasval"].ToString();
                    string l_sAliasDescription = l_drValidValuesDB["aliasdesc"].ToString();
                    string l_sCond = l_drValidValuesDB["cond"].ToString();

                    string l_sWhere = "";
                    string l_sOrderBy = "";
                    string l_sSort = "";

                    // Only the table name and the two alias columns are wrapped in double quotes.
                    // cond and sort are inserted as written, so they must already be valid SQL for
                    // the target database.
                    l_sTableName = "\"" + l_sTableName + "\"";

                    // An empty cond leaves out the WHERE clause, so the query returns the whole
                    // table.
                    if (l_sCond != "")
                        l_sWhere = " WHERE " + l_sCond;

                    // sort is optional in two ways: the column may be absent from the table, or
                    // its value may be empty. Either way the query is left unordered.
                    if (l_drValidValuesDB.Table.Columns.Contains("sort"))
                        l_sSort = l_drValidValuesDB["sort"].ToString();

                    if (l_sSort != "")
                        l_sOrderBy = " ORDER BY " + l_sSort;

                    // With table T1, aliasval Code, aliasdesc Name, cond Active = 'Y' and sort
                    // Name, this gives SELECT "Code","Name" FROM "T1" WHERE Active = 'Y' ORDER BY
                    // Name.
                    string l_sSqlQuery = "SELECT \"" + l_sAliasValue + "\",\"" + l_sAliasDescription + "\"" +
                                         " FROM " + l_sTableName + l_sWhere + l_sOrderBy;

                    // clsDataSupply is reassigned on every child row; each one is disposed after
                    // its rows are added, and the finally block below disposes one left by an error.
                    clsDataSupply = callaza_i_clsForm.CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(l_sSqlQuery);

                    foreach (CALLAZA.Base.DataSupply.CALLAZA_Row l_clsRow in clsDataSupply.CALLAZA_p_Rows)
                    {
                        // Result columns are read back using the same unquoted alias strings that
                        // were placed in the SELECT list.
                        string l_sFieldValue = l_clsRow.CALLAZA_p_Columns[l_sAliasValue].CALLAZA_p_Value;
                        string l_sFieldDescription = l_clsRow.CALLAZA_p_Columns[l_sAliasDescription].CALLAZA_p_Value;

                        // A description longer than 50 characters is cut to 46 characters plus "
                        // ...", giving exactly 50. A 60-character text becomes 50 characters; one
                        // of exactly 50 is kept whole.
                        if (l_sFieldDescription.Length > 50)
                        {
                            l_sFieldDescription = l_sFieldDescription.Substring(0, 46);
                            l_sFieldDescription += " ...";
                        }

                        callaza_a_clsItem.CALLAZA_p_SboComboBox.ValidValues.Add(l_sFieldValue, l_sFieldDescription);
                    }
                    clsDataSupply.Dispose();
                    clsDataSupply = null;
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
            finally
            {
                if (clsDataSupply != null)
                    clsDataSupply.Dispose();
            }
        }

        /// <summary>
        /// Adds each validvalue child row's value and description as given. Unlike queried
        /// descriptions, these are not cut to 50 characters.
        /// </summary>
        private void CALLAZA_m_HandleComboValidValue(DataRow[] drcValidValue, string callaza_a_sTableName, CALLAZA_Item callaza_a_clsItem)
        {
            int l_iRow = 0;

            try
            {
                foreach (DataRow l_drValidValue in drcValidValue)
                {
                    l_iRow++;
                    string l_sValue = l_drValidValue["value"].ToString();
                    string l_sDescription = l_drValidValue["description"].ToString();
                    callaza_a_clsItem.CALLAZA_p_SboComboBox.ValidValues.Add(l_sValue, l_sDescription);
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
        }

        /// <summary>
        /// Matrix rows carry only a UID. All binding is done per column by CALLAZA_m_HandleColumn,
        /// and a matrix with no column child rows is left unchanged.
        /// </summary>
        private void CALLAZA_m_HandleMatrix(string callaza_a_sTableName)
        {
            string l_sTableNameColumn = "column";
            bool l_boColumn = false;

            string l_sUID = "";

            try
            {
                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameColumn))
                    l_boColumn = true;

                foreach (DataRow l_drMatrixItem in callaza_i_dsFormDataSources.Tables[callaza_a_sTableName].Select())
                {
                    l_sUID = l_drMatrixItem["uid"].ToString();

                    // The UID is looked up in the form's matrix collection, not in
                    // CALLAZA_p_Items, so it must name a matrix wrapper.
                    CALLAZA_Matrix l_clsMatrix = this.callaza_i_clsForm.CALLAZA_p_Matrixes[l_sUID];

                    if (l_boColumn)
                    {
                        DataRow[] drcColumns = l_drMatrixItem.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameColumn);
                        CALLAZA_m_HandleColumn(drcColumns, l_sTableNameColumn, l_clsMatrix);
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> {" + l_sUID + "}: " + exc.Message);
            }
        }

        /// <summary>
        /// For each column row it creates or reuses the data source, binds the column and stores
        /// the mandatory message. It then applies mappings, fixed valid values and queried valid
        /// values, in that order.
        /// </summary>
        private void CALLAZA_m_HandleColumn(DataRow[] drcColumns, string callaza_a_sTableName, CALLAZA_Matrix callaza_a_clsMatrix)
        {
            int l_iRow = 0;
            string l_sTableNameMapping = "mappcolumn";
            bool l_boMapping = false;
            // Relation names here start with column, e.g. column_mappcolumn, because the matrix
            // handler passes the child table name in callaza_a_sTableName.
            string l_sTableNameComboColValidValue = "colvalidvalue";
            string l_sTableNameComboColValidValuesDB = "colvalidvaluesdb";
            bool l_boComboColValidValue = false;
            bool l_boComboColValidValuesDB = false;

            try
            {
                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameMapping))
                    l_boMapping = true;

                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameComboColValidValue))
                    l_boComboColValidValue = true;

                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameComboColValidValuesDB))
                    l_boComboColValidValuesDB = true;

                foreach (DataRow l_drColumn in drcColumns)
                {
                    l_iRow++;
                    string l_sUID = l_drColumn["uid"].ToString();
                    string l_sAlias = l_drColumn["alias"].ToString();
                    string l_sDataType = l_drColumn["datatype"].ToString();
                    string l_sSize = l_drColumn["size"].ToString();
                    string l_sMandatoryErrMsg = l_drColumn["msgmandatory"].ToString();

                    CALLAZA_ColumnMtx l_clsColumnMtx = callaza_a_clsMatrix.CALLAZA_p_ColumnsMtx[l_sUID];
                    // Columns share the alias list with form items, so a column alias equal to an
                    // item alias reuses that item's data source.
                    UserDataSource l_sboUserDataSource = CALLAZA_m_GetUserDataSource(l_sAlias, l_sDataType, l_sSize);

                    CALLAZA_m_DatabindColumn(l_clsColumnMtx, l_sAlias);

                    l_clsColumnMtx.CALLAZA_p_SboUserDataSource = l_sboUserDataSource;

                    l_clsColumnMtx.CALLAZA_p_MandatoryErrMsg = l_sMandatoryErrMsg;

                    if (l_boMapping)
                    {
                        DataRow[] drcMappColumn = l_drColumn.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameMapping);
                        CALLAZA_m_HandleMappingMtx(drcMappColumn, l_sTableNameMapping, l_clsColumnMtx);
                    }

                    if (l_boComboColValidValue)
                    {
                        DataRow[] drcValidValue = l_drColumn.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameComboColValidValue);
                        CALLAZA_m_HandleComboColValidValue(drcValidValue, l_sTableNameComboColValidValue, l_clsColumnMtx);
                    }

                    if (l_boComboColValidValuesDB)
                    {
                        DataRow[] drcValidValuesDB = l_drColumn.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameComboColValidValuesDB);
                        CALLAZA_m_HandleComboColValidValuesDB(drcValidValuesDB, l_sTableNameComboColValidValuesDB, l_clsColumnMtx);
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
        }

        /// <summary>
        /// Unlike items, every column is bound the same way, through its SBO column object,
        /// whatever its type.
        /// </summary>
        private void CALLAZA_m_DatabindColumn(CALLAZA_ColumnMtx callaza_a_clsColumnMtx, string callaza_a_sAlias)
        {
            // CALLAZA_a_sAlias == Data Base / Unbound Field
            try
            {
                callaza_a_clsColumnMtx.CALLAZA_p_SboColumn.DataBind.SetBound(true, "", callaza_a_sAlias);
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Column counterpart of CALLAZA_m_HandleComboValidValuesDB, with the same quoting,
        /// truncation to 50 characters and disposal.
        /// </summary>
        private void CALLAZA_m_HandleComboColValidValuesDB(DataRow[] drcValidValuesDB, string callaza_a_sTableName, CALLAZA_ColumnMtx callaza_a_clsColumnMtx)
        {
            int l_iRow = 0;
            CALLAZA.Base.DataSupply.CALLAZA_DataSupply clsDataSupply = null;

            try
            {
                foreach (DataRow l_drValidValuesDB in drcValidValuesDB)
                {
                    l_iRow++;
                    string l_sTableName = l_drValidValuesDB["table"].ToString();
                    string l_sAliasValue = l_drValidValuesDB["aliasval"].ToString();
                    string l_sAliasDescription = l_drValidValuesDB["aliasdesc"].ToString();
                    string l_sCond = l_drValidValuesDB["cond"].ToString();

                    string l_sWhere = "";
                    string l_sOrderBy = "";
                    string l_sSort = "";

                    l_sTableName = "\"" + l_sTableName + "\"";

                    if (l_sCond != "")
                        l_sWhere = " WHERE " + l_sCond;

                    if (l_drValidValuesDB.Table.Columns.Contains("sort"))
                        l_sSort = l_drValidValuesDB["sort"].ToString();

                    if (l_sSort != "")
                        l_sOrderBy = " ORDER BY " + l_sSort;

                    string l_sSqlQuery = "SELECT \"" + l_sAliasValue + "\",\"" + l_sAliasDescription + "\"" +
                                         " FROM " + l_sTableName + l_sWhere + l_sOrderBy;

                    // The same query building as the combo version, but each result row is added
                    // to the matrix column's valid values.
                    clsDataSupply = callaza_i_clsForm.CALLAZA_p_Bussiness.CALLAZA_m_GetDataSupply(l_sSqlQuery);

                    foreach (CALLAZA.Base.DataSupply.CALLAZA_Row l_clsRow in clsDataSupply.CALLAZA_p_Rows)
                    {
                        string l_sFieldValue = l_clsRow.CALLAZA_p_Columns[l_sAliasValue].CALLAZA_p_Value;
                        string l_sFieldDescription = l_clsRow.CALLAZA_p_Columns[l_sAliasDescription].CALLAZA_p_Value;

                        if (l_sFieldDescription.Length > 50)
                        {
                            l_sFieldDescription = l_sFieldDescription.Substring(0, 46);
                            l_sFieldDescription += " ...";
                        }

                        callaza_a_clsColumnMtx.CALLAZA_p_SboColumn.ValidValues.Add(l_sFieldValue, l_sFieldDescription);
                    }
                    clsDataSupply.Dispose();
                    clsDataSupply = null;
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
            finally
            {
                if (clsDataSupply != null)
                    clsDataSupply.Dispose();
            }
        }

        private void CALLAZA_m_HandleComboColValidValue(DataRow[] drcValidValue, string callaza_a_sTableName, CALLAZA_ColumnMtx callaza_a_clsColumnMtx)
        {
            int l_iRow = 0;

            try
            {
                foreach (DataRow l_drValidValue in drcValidValue)
                {
                    l_iRow++;
                    string l_sValue = l_drValidValue["value"].ToString();
                    string l_sDescription = l_drValidValue["description"].ToString();
                    callaza_a_clsColumnMtx.CALLAZA_p_SboColumn.ValidValues.Add(l_sValue, l_sDescription);
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
        }

        /// <summary>
        /// Each GROUP row names an anchor UID, and its group_item children list the option buttons
        /// or folders to group with that anchor.
        /// </summary>
        private void CALLAZA_m_HandleGroup(string callaza_a_sTableName)
        {
            string l_sTableNameGroupItem = "group_item";
            bool l_boGroupItem = false;

            string l_sUID = "";

            try
            {
                if (callaza_i_dsFormDataSources.Tables.Contains(l_sTableNameGroupItem))
                    l_boGroupItem = true;

                foreach (DataRow l_drGroup in callaza_i_dsFormDataSources.Tables[callaza_a_sTableName].Select())
                {
                    // Trimmed because it is used both as a lookup key and in an exact comparison
                    // with item UIDs.
                    l_sUID = l_drGroup["uid"].ToString().Trim();

                    if (l_boGroupItem)
                    {
                        DataRow[] drcGroupItem = l_drGroup.GetChildRows(callaza_a_sTableName + "_" + l_sTableNameGroupItem);
                        CALLAZA_m_HandleGroupItem(drcGroupItem, l_sTableNameGroupItem, l_sUID);
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> {" + l_sUID + "}: " + exc.Message);
            }
        }

        /// <summary>
        /// Groups option buttons and folders with the anchor item whose UID equals
        /// callaza_a_sGroupUID. It then selects the anchor, so the group starts with it chosen.
        /// </summary>
        private void CALLAZA_m_HandleGroupItem(DataRow[] drcGroupItem, string callaza_a_sTableName, string callaza_a_sGroupUID)
        {
            int l_iRow = 0;
            SAPbouiCOM.OptionBtn l_sboOptionBtn = null;
            SAPbouiCOM.Folder l_sboFolder = null;
            bool l_boAnchorWasDisabled = false;

            try
            {
                foreach (DataRow l_drGroupItem in drcGroupItem)
                {
                    l_iRow++;
                    string l_sUID = l_drGroupItem["uid"].ToString().Trim();

                    CALLAZA_Item l_clsItem = callaza_i_clsForm.CALLAZA_p_Items[l_sUID];
                    SAPbouiCOM.BoFormItemTypes l_eItemType = l_clsItem.CALLAZA_p_SboBoFormItemTypes;

                    // Item types other than option buttons and folders are ignored, even when they
                    // are listed under a group.
                    switch (l_eItemType)
                    {
                        // OPTION BUTTON
                        case SAPbouiCOM.BoFormItemTypes.it_OPTION_BUTTON:
                            // With AffectsFormMode off, switching between grouped options or tabs
                            // does not change the form mode.
                            l_clsItem.CALLAZA_p_SboItem.AffectsFormMode = false;

                            // The anchor is found by exact, case-sensitive UID equality and only
                            // remembered here. Every other member is joined to it with GroupWith.
                            if (l_clsItem.CALLAZA_p_ItemUID == callaza_a_sGroupUID)
                                l_sboOptionBtn = l_clsItem.CALLAZA_p_SboOptionButton;
                            else
                                l_clsItem.CALLAZA_p_SboOptionButton.GroupWith(callaza_a_sGroupUID);
                            break;

                        // FOLDER
                        case SAPbouiCOM.BoFormItemTypes.it_FOLDER:
                            l_clsItem.CALLAZA_p_SboItem.AffectsFormMode = false;

                            if (l_clsItem.CALLAZA_p_ItemUID == callaza_a_sGroupUID)
                                l_sboFolder = l_clsItem.CALLAZA_p_SboFolder;
                            else
                                l_clsItem.CALLAZA_p_SboFolder.GroupWith(callaza_a_sGroupUID);
                            break;
                    }
                }

                // The anchor is selected only when it appears among the child rows. Otherwise the
                // members are grouped but nothing is preselected.
                if (l_sboOptionBtn != null || l_sboFolder != null)
                {
                    // A disabled anchor is enabled just for the selection and disabled again
                    // afterwards, so its final enabled state is unchanged.
                    if (callaza_i_clsForm.CALLAZA_p_Items[callaza_a_sGroupUID].CALLAZA_p_SboItem.Enabled == false)
                    {
                        l_boAnchorWasDisabled = true;
                        callaza_i_clsForm.CALLAZA_p_Items[callaza_a_sGroupUID].CALLAZA_p_SboItem.Enabled = true;
                    }
                }

                if (l_sboOptionBtn != null)
                    l_sboOptionBtn.Selected = true;

                if (l_sboFolder != null)
                    l_sboFolder.Select();

                if (l_boAnchorWasDisabled)
                    callaza_i_clsForm.CALLAZA_p_Items[callaza_a_sGroupUID].CALLAZA_p_SboItem.Enabled = false;
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
        }

        /// <summary>
        /// Returns the user data source for an alias, creating it on first use. Validation runs on
        /// every call, so an empty alias, an unparsable size or an unknown data type throw even
        /// when the alias already exists. For a repeated alias, the first definition's type and
        /// size stay in effect.
        /// </summary>
        private UserDataSource CALLAZA_m_GetUserDataSource(string callaza_a_sAlias, string callaza_a_sDatatype, string callaza_a_sSize)
        {
            int l_iSize = 0;
            UserDataSource clsUserDataSource;

            try
            {
                if (callaza_a_sAlias == "")
                    throw new System.Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_GetUserDataSource_01"));

                try
                {
                    // Any parser exception is replaced by the localized message, with %par1% set
                    // to the raw size text; for example, a size of abc appears in the message as
                    // abc.
                    l_iSize = callaza_i_clsForm.CALLAZA_m_ParseInt(callaza_a_sSize);
                }
                catch
                {
                    throw new System.Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_GetUserDataSource_02").Replace("%par1%", callaza_a_sSize));
                }

                BoDataType l_eDataType = CALLAZA_m_GetDataType(callaza_a_sDatatype);

                // ArrayList.Contains compares strings by value and case, so Code and CODE count as
                // two separate aliases.
                if (callaza_i_alAliases.Contains(callaza_a_sAlias))
                    clsUserDataSource = callaza_i_sboUserDataSources.Item(callaza_a_sAlias);
                else
                {
                    // The alias is recorded only after Add returns. A failed Add therefore leaves
                    // it unrecorded, and a later row with the same alias tries Add again.
                    clsUserDataSource = callaza_i_sboUserDataSources.Add(callaza_a_sAlias, l_eDataType, l_iSize);
                    callaza_i_alAliases.Add(callaza_a_sAlias);
                }
            }
            catch (System.Exception exc)
            {
                throw exc;
            }

            return clsUserDataSource;
        }

        /// <summary>
        /// Accepts only the exact, case-sensitive names of the eleven listed BoDataType members.
        /// Any other text throws, with that text placed into the localized message.
        /// </summary>
        private BoDataType CALLAZA_m_GetDataType(string callaza_a_sDataType)
        {
            switch (callaza_a_sDataType)
            {
                case "dt_LONG_NUMBER":
                    return SAPbouiCOM.BoDataType.dt_LONG_NUMBER;

                case "dt_SHORT_NUMBER":
                    return SAPbouiCOM.BoDataType.dt_SHORT_NUMBER;

                case "dt_QUANTITY":
                    return SAPbouiCOM.BoDataType.dt_QUANTITY;

                case "dt_PRICE":
                    return SAPbouiCOM.BoDataType.dt_PRICE;

                case "dt_RATE":
                    return SAPbouiCOM.BoDataType.dt_RATE;

                case "dt_MEASURE":
                    return SAPbouiCOM.BoDataType.dt_MEASURE;

                case "dt_SUM":
                    return SAPbouiCOM.BoDataType.dt_SUM;

                case "dt_PERCENT":
                    return SAPbouiCOM.BoDataType.dt_PERCENT;

                case "dt_LONG_TEXT":
                    return SAPbouiCOM.BoDataType.dt_LONG_TEXT;

                case "dt_DATE":
                    return SAPbouiCOM.BoDataType.dt_DATE;

                case "dt_SHORT_TEXT":
                    return SAPbouiCOM.BoDataType.dt_SHORT_TEXT;

                default:
                    throw new System.Exception(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_GetDataType_01").Replace("%par1%", callaza_a_sDataType));
            }
        }

        /// <summary>
        /// Adds one table/field pair per child row to the item's mapping, in row order. Error
        /// messages give the 1-based position of the failing row.
        /// </summary>
        private void CALLAZA_m_HandleMapping(DataRow[] drcMapItem, string callaza_a_sTableName, CALLAZA_Item callaza_a_clsItem)
        {
            int l_iRow = 0;

            try
            {
                foreach (DataRow l_drMapItem in drcMapItem)
                {
                    l_iRow++;
                    string l_sTableName = l_drMapItem["table"].ToString();
                    string l_sField = l_drMapItem["field"].ToString();
                    callaza_a_clsItem.CALLAZA_p_Mapping.CALLAZA_m_Add(l_sTableName, l_sField);
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
        }

        /// <summary>
        /// Same as CALLAZA_m_HandleMapping, but it fills the column's matrix mapping.
        /// </summary>
        private void CALLAZA_m_HandleMappingMtx(DataRow[] drcMappColumn, string callaza_a_sTableName, CALLAZA_ColumnMtx callaza_a_clsColumnMtx)
        {
            // The counter mirrors the item version, so an error names the 1-based mappcolumn row
            // that failed.
            int l_iRow = 0;

            try
            {
                foreach (DataRow l_drMapColumn in drcMappColumn)
                {
                    l_iRow++;
                    string l_sTableName = l_drMapColumn["table"].ToString();
                    string l_sField = l_drMapColumn["field"].ToString();
                    callaza_a_clsColumnMtx.CALLAZA_p_MappingMtx.CALLAZA_m_Add(l_sTableName, l_sField);
                }
            }
            catch (System.Exception exc)
            {
                throw new System.Exception("<" + callaza_a_sTableName + "> [" + l_iRow.ToString() + "]: " + exc.Message);
            }
        }

        #endregion Private Methods
    }
}
