/*
 * Moves values between an SAP Business One form and user-defined table records, and checks that
 * mandatory form items and matrix columns are filled before saving. Insert, update and delete each
 * build a CALLAZA_Record for the named table on the add-on's company and set its Code from a key
 * through CALLAZA_m_GetCode. Insert and the two updates then copy mapped item or matrix-row values
 * and additive values into the record, run the record operation and dispose the record in finally.
 * CALLAZA_m_RecordEstablish wraps the insert and marks the new record as only established; a later
 * successful insert or update clears that mark, and failed calls leave it as it was. The four
 * mandatory tests judge only while the form is in add or update mode, and return false with a
 * localized heading followed by the messages of the empty items or columns.
 */
using CALLAZA.Base.Record;
using SAPbouiCOM;
using System;
using System.Collections;

namespace CALLAZA.Base.Form
{
    /// <summary>
    /// parsing for perform data with SAP B1 form
    /// </summary>
    public class CALLAZA_FormDataProcess
    {
        // fields
        CALLAZA_Form callaza_i_clsForm;
        /// <summary>
        /// Set true by CALLAZA_m_RecordEstablish after a successful insert, and set false by every
        /// successful CALLAZA_m_RecordInsert, CALLAZA_m_RecordUpdate or
        /// CALLAZA_m_RecordUpdateFromMatrixRow; deletes and failed operations leave it unchanged,
        /// and it starts false because it has no initializer.
        /// </summary>
        bool callaza_i_bRecordOnlyEstablished;
        /// <summary>
        /// This is the form name that CALLAZA_Lang uses to look up the error message headings in
        /// the mandatory-field tests.
        /// </summary>
        string callaza_i_sBaseFormName = "CALLAZA_FormDataProcess";

        /// <summary>
        /// parsing for perform data with SAP B1 form
        /// </summary>
        /// <param name="callaza_a_clsForm">form object</param>
        public CALLAZA_FormDataProcess(CALLAZA_Form callaza_a_clsForm)
        {
            // The form supplies the company connection, the business helpers used for keys and
            // numbers, the SBO form whose mode gates the tests, and the items and matrixes that
            // are tested.
            this.callaza_i_clsForm = callaza_a_clsForm;
        }

        #region properties

        /// <summary>
        /// form object
        /// </summary>
        public CALLAZA_Form CALLAZA_p_ParentForm
        {
            get
            {
                return this.callaza_i_clsForm;
            }
        }

        /// <summary>
        /// information if record of user table was recently only established
        /// </summary>
        public bool CALLAZA_p_RecordOnlyEstablished
        {
            get
            {
                // True only between a successful establish and the next successful insert or
                // update on this instance.
                return this.callaza_i_bRecordOnlyEstablished;
            }

        }

        #endregion properties

        #region methods

        #region data processing
        
        /// <summary>
        /// record establish
        /// </summary>
        /// <param name="callaza_a_sUserTableName">code of SAP B1 user-defined table</param>
        /// <param name="callaza_a_sUserTablePrimaryKey">key of user-defined table record</param>
        /// <param name="callaza_a_clsItems">collection of data from form items</param>
        /// <param name="callaza_a_clsAdditiveValues">collection of data to add record</param>
        public CALLAZA_RecordResult CALLAZA_m_RecordEstablish(string callaza_a_sUserTableName,
                                                      out string callaza_a_sUserTablePrimaryKey,
                                                      CALLAZA_Items callaza_a_clsItems,
                                                      CALLAZA_AdditiveValues callaza_a_clsAdditiveValues)
        {
            CALLAZA_RecordResult callaza_l_clsRecordResult = null;
            // The out key is cleared first, so a caller gets an empty key when the insert reports
            // an error.
            callaza_a_sUserTablePrimaryKey = "";

            try
            {
                // The insert itself sets the flag to false on success, so setting it to true must
                // come after this call; with the steps the other way round the flag would end up
                // false.
                callaza_l_clsRecordResult = this.CALLAZA_m_RecordInsert(callaza_a_sUserTableName,
                                                                out callaza_a_sUserTablePrimaryKey,
                                                                callaza_a_clsItems,
                                                                callaza_a_clsAdditiveValues);
                // Example: a successful call leaves the flag true and the out key holding the new
                // unformatted key; an error result leaves the flag as it was and the out key as
                // "".
                if (!callaza_l_clsRecordResult.CALLAZA_p_IsError)
                {
                    this.callaza_i_bRecordOnlyEstablished = true;
                }

                return callaza_l_clsRecordResult;
            }
            catch (Exception callaza_l_clsException)
            {
                // The caught exception is thrown on as it is, so callers see failures of key
                // generation, record setup or the add itself.
                throw (callaza_l_clsException);
            }
        }

        /// <summary>
        /// record insertion
        /// </summary>
        /// <param name="callaza_a_sUserTableName">code of SAP B1 user-defined table</param>
        /// <param name="callaza_a_sUserTablePrimaryKey">key of user-defined table record</param>
        /// <param name="callaza_a_clsItems">collection of data from form items</param>
        /// <param name="callaza_a_clsAdditiveValues">collection of data to add record</param>
        public CALLAZA_RecordResult CALLAZA_m_RecordInsert(string callaza_a_sUserTableName,
                                                   out string callaza_a_sUserTablePrimaryKey,
                                                   CALLAZA_Items callaza_a_clsItems,
                                                   CALLAZA_AdditiveValues callaza_a_clsAdditiveValues)
        {
            CALLAZA_RecordResult callaza_l_clsRecordResult = null;
            CALLAZA_Record callaza_l_clsRecord = null;
            string callaza_l_sCode = "";
            string callaza_l_sNewUserTablePrimaryKey = "";
            // The out key stays "" unless the add succeeds, also when the add reports an error.
            callaza_a_sUserTablePrimaryKey = "";
            
            try
            {
                // A new key is requested from the business layer for this table before the record
                // exists; this unformatted key is what the caller receives and what is stored
                // through CALLAZA_m_SetUserTablePrimaryKey.
                callaza_l_sNewUserTablePrimaryKey = this.callaza_i_clsForm.CALLAZA_p_Bussiness
                                                .CALLAZA_m_GetUserTableNewPrimaryKey(callaza_a_sUserTableName);
                // Code is the key passed through CALLAZA_m_GetCode with length 8. Update and
                // delete build Code the same way, so they find this row only when they are given
                // the same unformatted key.
                callaza_l_sCode = this.CALLAZA_m_GetCode(callaza_l_sNewUserTablePrimaryKey);

                // The record works against the add-on's SBO company and is disposed in finally
                // whether the add succeeds, reports an error or throws.
                callaza_l_clsRecord = new CALLAZA_Record(callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany,
                                                 callaza_a_sUserTableName);

                callaza_l_clsRecord.CALLAZA_p_Code = callaza_l_sCode;
                // Name gets the same formatted value as Code.
                callaza_l_clsRecord.CALLAZA_p_Name = callaza_l_sCode;

                // The unformatted key is handed to the record together with the table name,
                // separate from the formatted Code.
                callaza_l_clsRecord.CALLAZA_m_SetUserTablePrimaryKey(callaza_a_sUserTableName, callaza_l_sNewUserTablePrimaryKey);

                // Item values are set first and additive values after them, so for a field that
                // both map, the additive value is the one set last.
                this.CALLAZA_m_ProcessItemsValues(callaza_l_clsRecord, callaza_a_clsItems);
                this.CALLAZA_m_ProcessAdditiveValues(callaza_l_clsRecord, callaza_a_clsAdditiveValues);

                // The out key and the flag change only when the add result reports no error.
                callaza_l_clsRecordResult = callaza_l_clsRecord.CALLAZA_m_Add();
                if (!callaza_l_clsRecordResult.CALLAZA_p_IsError)
                {
                    callaza_a_sUserTablePrimaryKey = callaza_l_sNewUserTablePrimaryKey;
                    this.callaza_i_bRecordOnlyEstablished = false;
                }

                return callaza_l_clsRecordResult;
            }
            catch (Exception callaza_l_clsException)
            {
                throw (callaza_l_clsException);
            }
            finally
            {
                // The record is still null when key generation or the CALLAZA_Record constructor
                // threw, so there is nothing to dispose.
                if (callaza_l_clsRecord != null)
                {
                    callaza_l_clsRecord.Dispose();
                }
            }
        }
        
        /// <summary>
        /// record update
        /// </summary>
        /// <param name="callaza_a_sUserTableName">code of SAP B1 user-defined table</param>
        /// <param name="callaza_a_sUserTablePrimaryKey">key of user-defined table record</param>
        /// <param name="callaza_a_clsItems">collection of data from form items</param>
        /// <param name="callaza_a_clsAdditiveValues">collection of data for update record</param>
        public CALLAZA_RecordResult CALLAZA_m_RecordUpdate(string callaza_a_sUserTableName,
                                                   string callaza_a_sUserTablePrimaryKey,
                                                   CALLAZA_Items callaza_a_clsItems,
                                                   CALLAZA_AdditiveValues callaza_a_clsAdditiveValues)
        {
            CALLAZA_RecordResult callaza_l_clsRecordResult = null;
            CALLAZA_Record callaza_l_clsRecord = null;

            try
            {
                // Only Code identifies the row to change, so no new key is requested here.
                callaza_l_clsRecord = new CALLAZA_Record(callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany,
                                                 callaza_a_sUserTableName);

                // The caller's key goes through the same CALLAZA_m_GetCode call as in the insert,
                // so it must be the unformatted key that the insert returned.
                callaza_l_clsRecord.CALLAZA_p_Code = this.CALLAZA_m_GetCode(callaza_a_sUserTablePrimaryKey);

                // Both helpers skip a null collection, so with both arguments null no field is set
                // before CALLAZA_m_Update.
                this.CALLAZA_m_ProcessItemsValues(callaza_l_clsRecord, callaza_a_clsItems);
                this.CALLAZA_m_ProcessAdditiveValues(callaza_l_clsRecord, callaza_a_clsAdditiveValues);

                callaza_l_clsRecordResult = callaza_l_clsRecord.CALLAZA_m_Update();
                // A successful update clears the only-established flag, also for a record that was
                // just established.
                if (!callaza_l_clsRecordResult.CALLAZA_p_IsError)
                {
                    this.callaza_i_bRecordOnlyEstablished = false;
                }

                return callaza_l_clsRecordResult;
            }
            catch (Exception callaza_l_clsException)
            {
                throw (callaza_l_clsException);
            }
            finally
            {
                if (callaza_l_clsRecord != null)
                {
                    callaza_l_clsRecord.Dispose();
                }
            }
        }
        
        /// <summary>
        /// update record from row of matrix
        /// </summary>
        /// <param name="callaza_a_iRow">row of matrix</param>
        /// <param name="callaza_a_sUserTableName">code of SAP B1 user-defined table</param>
        /// <param name="callaza_a_sUserTablePrimaryKey">key of user-defined table record</param>
        /// <param name="callaza_a_clsColumnsMtx">collection of data from matrix columns</param>
        /// <param name="callaza_a_clsAdditiveValues">collection of data for update record</param>
        public CALLAZA_RecordResult CALLAZA_m_RecordUpdateFromMatrixRow(int callaza_a_iRow,
                                                                string callaza_a_sUserTableName,
                                                                string callaza_a_sUserTablePrimaryKey,
                                                                CALLAZA_ColumnsMtx callaza_a_clsColumnsMtx,
                                                                CALLAZA_AdditiveValues callaza_a_clsAdditiveValues)
        {
            CALLAZA_RecordResult callaza_l_clsRecordResult = null;
            CALLAZA_Record callaza_l_clsRecord = null;

            try
            {
                // Same steps as CALLAZA_m_RecordUpdate, except that field values come from one
                // matrix row instead of from form items.
                callaza_l_clsRecord = new CALLAZA_Record(callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany,
                                                 callaza_a_sUserTableName);

                callaza_l_clsRecord.CALLAZA_p_Code = this.CALLAZA_m_GetCode(callaza_a_sUserTablePrimaryKey);

                // callaza_a_iRow is passed on to CALLAZA_m_GetLineData; the mandatory tests call
                // that method with rows counted from 1.
                this.CALLAZA_m_ProcessColumnsMtxValues(callaza_a_iRow, callaza_l_clsRecord, callaza_a_clsColumnsMtx);
                this.CALLAZA_m_ProcessAdditiveValues(callaza_l_clsRecord, callaza_a_clsAdditiveValues);

                callaza_l_clsRecordResult = callaza_l_clsRecord.CALLAZA_m_Update();
                if (!callaza_l_clsRecordResult.CALLAZA_p_IsError)
                {
                    this.callaza_i_bRecordOnlyEstablished = false;
                }

                return callaza_l_clsRecordResult;
            }
            catch (Exception callaza_l_clsException)
            {
                throw (callaza_l_clsException);
            }
            finally
            {
                if (callaza_l_clsRecord != null)
                {
                    callaza_l_clsRecord.Dispose();
                }
            }
        }

        /// <summary>
        /// remove record of user-defined table
        /// </summary>
        /// <param name="callaza_a_sUserTableName">code of SAP B1 user-defined table</param>
        /// <param name="callaza_a_sUserTablePrimaryKey">key of user-defined table record</param>
        public CALLAZA_RecordResult CALLAZA_m_RecordDelete(string callaza_a_sUserTableName,
                                                   string callaza_a_sUserTablePrimaryKey)
        {
            CALLAZA_RecordResult callaza_l_clsRecordResult = null;
            CALLAZA_Record callaza_l_clsRecord = null;

            try
            {
                // No field values are set; the row is found only by its Code.
                callaza_l_clsRecord = new CALLAZA_Record(callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany,
                                                 callaza_a_sUserTableName);

                callaza_l_clsRecord.CALLAZA_p_Code = this.CALLAZA_m_GetCode(callaza_a_sUserTablePrimaryKey);

                // The result is returned as it is, and the only-established flag is not changed,
                // also after a successful delete.
                callaza_l_clsRecordResult = callaza_l_clsRecord.CALLAZA_m_Remove();

                return callaza_l_clsRecordResult;
            }
            catch (Exception callaza_l_clsException)
            {
                throw (callaza_l_clsException);
            }
            finally
            {
                if (callaza_l_clsRecord != null)
                {
                    callaza_l_clsRecord.Dispose();
                }
            }
        }

        #endregion data processing

        #region form items test

        /// <summary>
        /// testing of non-empty form fields (items)
        /// </summary>
        /// <param name="callaza_a_sErrMessage">error description</param>
        public bool CALLAZA_m_TestMandatoryItems(out string callaza_a_sErrMessage)
        {
            // The heading is looked up before any test, but it is put in front of the item
            // messages only when at least one item fails.
            string callaza_l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(this.callaza_i_sBaseFormName,
                                                                         "CALLAZA_m_TestMandatoryItems_01");
            callaza_a_sErrMessage = "";
            bool callaza_l_bMandatoryAreFilled = true;

            // Each mandatory item is judged only by whether CALLAZA_p_Value is the empty string,
            // so an item holding "0" counts as filled here, unlike a number item in
            // CALLAZA_m_TestMandatoryItemsU.
            foreach (CALLAZA_Item callaza_l_clsItem in CALLAZA_p_ParentForm.CALLAZA_p_Items.CALLAZA_p_MandatoryItems)
            {
                if (callaza_l_clsItem.CALLAZA_p_Value == "")
                {
                    // The mode check sits inside the loop, so in any mode other than update or add
                    // no item fails and the method returns true with an empty message.
                    if (this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_UPDATE_MODE
                        || this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_ADD_MODE)
                    {
                        callaza_l_bMandatoryAreFilled = false;
                        // Messages are appended in the order of the mandatory items, with no
                        // separator added here.
                        callaza_a_sErrMessage = callaza_a_sErrMessage + callaza_l_clsItem.CALLAZA_p_MandatoryErrMsg;
                    }
                }
            }

            if (!callaza_l_bMandatoryAreFilled)
            {
                // Example: with items A and C empty in add mode, the result is false and the
                // message is heading + message of A + message of C.
                callaza_a_sErrMessage = callaza_l_sMessage + callaza_a_sErrMessage;
            }

            return callaza_l_bMandatoryAreFilled;
        }

        /// <summary>
        /// test non-empty form fields - SAP B1 defined items
        /// </summary>
        /// <param name="callaza_a_sErrMessage">error description</param>
        public bool CALLAZA_m_TestMandatoryItemsU(out string callaza_a_sErrMessage)
        {
            // The heading key differs from CALLAZA_m_TestMandatoryItems, so the two tests can show
            // different headings.
            string callaza_l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(this.callaza_i_sBaseFormName,
                                                                         "CALLAZA_m_TestMandatoryItemsU_01");
            callaza_a_sErrMessage = "";
            bool callaza_l_bMandatoryAreFilled = true;

            BoFormItemTypes callaza_l_eItemType;
            // The form's DB and user data sources are fetched once, and they decide for each bound
            // item whether its value is judged as text or as a number.
            DBDataSources callaza_l_sboFormDBDataSources = this.callaza_i_clsForm.CALLAZA_p_SboForm.DataSources.DBDataSources;
            BoFieldsType callaza_l_eTypeOfTableField;
            UserDataSources callaza_l_sboUserDataSources = this.callaza_i_clsForm.CALLAZA_p_SboForm.DataSources.UserDataSources;
            BoDataType callaza_l_eTypeOfUserDataSource;
            string callaza_l_sValue = "";
            string callaza_l_sValueDataType = ""; //A = alphanumeric, number = N


            try
            {
                // Outside add and update mode the loop is skipped entirely and the method returns
                // true with an empty message.
                if (this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_UPDATE_MODE
                    || this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_ADD_MODE)
                {

                    foreach (CALLAZA_Item callaza_l_clsItem in CALLAZA_p_ParentForm.CALLAZA_p_Items.CALLAZA_p_MandatoryItems)
                    {
                        SAPbouiCOM.Item callaza_l_sboItem = callaza_l_clsItem.CALLAZA_p_SboItem;

                        // The item type decides how the value is read: edit and extended edit
                        // items through EditText.String, a combo box through the value of its
                        // selection.
                        callaza_l_eItemType = callaza_l_sboItem.Type;

                        switch (callaza_l_eItemType)
                        {
                            case BoFormItemTypes.it_EDIT:
                                EditText callaza_l_sboEdit = (EditText)callaza_l_sboItem.Specific;

                                callaza_l_sValue = callaza_l_sboEdit.String;

                                // An empty or null table name means the item is bound to a user
                                // data source by its alias; otherwise the alias names a field of
                                // the DB data source for that table.
                                if (callaza_l_sboEdit.DataBind.TableName == null
                                    || callaza_l_sboEdit.DataBind.TableName == "")
                                {
                                    callaza_l_eTypeOfUserDataSource = callaza_l_sboUserDataSources
                                                .Item(callaza_l_sboEdit.DataBind.Alias).DataType;

                                    // Short text, date and long text user data sources are judged
                                    // as text (A); every other data type is judged as a number
                                    // (N).
                                    if (callaza_l_eTypeOfUserDataSource == BoDataType.dt_SHORT_TEXT
                                        || callaza_l_eTypeOfUserDataSource == BoDataType.dt_DATE
                                        || callaza_l_eTypeOfUserDataSource == BoDataType.dt_LONG_TEXT)
                                    {
                                        callaza_l_sValueDataType = "A";
                                    }
                                    else
                                    {
                                        callaza_l_sValueDataType = "N";
                                    }
                                }
                                else
                                {
                                    callaza_l_eTypeOfTableField = callaza_l_sboFormDBDataSources
                                                .Item(callaza_l_sboEdit.DataBind.TableName)
                                                .Fields.Item(callaza_l_sboEdit.DataBind.Alias).Type;

                                    switch (callaza_l_eTypeOfTableField)
                                    {
                                        // Alphanumeric, date and text DB fields are judged as text
                                        // (A); every other field type is judged as a number (N).
                                        case BoFieldsType.ft_AlphaNumeric:
                                        case BoFieldsType.ft_Date:
                                        case BoFieldsType.ft_Text:
                                            callaza_l_sValueDataType = "A";
                                            break;
                                        default:
                                            callaza_l_sValueDataType = "N";
                                            break;
                                    }
                                }
                                break;

                            case BoFormItemTypes.it_EXTEDIT:
                                // Same steps as the edit case, for an extended edit item.
                                EditText callaza_l_sboExtEdit = (EditText)callaza_l_sboItem.Specific;

                                callaza_l_sValue = callaza_l_sboExtEdit.String;

                                if (callaza_l_sboExtEdit.DataBind.TableName == null
                                    || callaza_l_sboExtEdit.DataBind.TableName == "")
                                {
                                    callaza_l_eTypeOfUserDataSource = callaza_l_sboUserDataSources
                                                .Item(callaza_l_sboExtEdit.DataBind.Alias).DataType;

                                    if (callaza_l_eTypeOfUserDataSource == BoDataType.dt_SHORT_TEXT
                                        || callaza_l_eTypeOfUserDataSource == BoDataType.dt_DATE
                                        || callaza_l_eTypeOfUserDataSource == BoDataType.dt_LONG_TEXT)
                                    {
                                        callaza_l_sValueDataType = "A";
                                    }
                                    else
                                    {
                                        callaza_l_sValueDataType = "N";
                                    }

                                }
                                else
                                {
                                    callaza_l_eTypeOfTableField = callaza_l_sboFormDBDataSources
                                                .Item(callaza_l_sboExtEdit.DataBind.TableName)
                                                .Fields.Item(callaza_l_sboExtEdit.DataBind.Alias).Type;

                                    switch (callaza_l_eTypeOfTableField)
                                    {
                                        case BoFieldsType.ft_AlphaNumeric:
                                        case BoFieldsType.ft_Date:
                                        case BoFieldsType.ft_Text:
                                            callaza_l_sValueDataType = "A";
                                            break;
                                        default:
                                            callaza_l_sValueDataType = "N";
                                            break;
                                    }
                                }
                                break;

                            case BoFormItemTypes.it_COMBO_BOX:
                                ComboBox callaza_l_sboComboBox = (ComboBox)callaza_l_sboItem.Specific;

                                // Any exception while reading the selected value is caught and the
                                // value is treated as empty.
                                try
                                {
                                    callaza_l_sValue = callaza_l_sboComboBox.Selected.Value;
                                }
                                catch
                                {
                                    callaza_l_sValue = "";
                                }

                                // The binding is resolved the same way as for edit items.
                                if (callaza_l_sboComboBox.DataBind.TableName == null
                                    || callaza_l_sboComboBox.DataBind.TableName == "")
                                {
                                    callaza_l_eTypeOfUserDataSource = callaza_l_sboUserDataSources
                                                .Item(callaza_l_sboComboBox.DataBind.Alias).DataType;

                                    if (callaza_l_eTypeOfUserDataSource == BoDataType.dt_SHORT_TEXT
                                        || callaza_l_eTypeOfUserDataSource == BoDataType.dt_DATE
                                        || callaza_l_eTypeOfUserDataSource == BoDataType.dt_LONG_TEXT)
                                    {
                                        callaza_l_sValueDataType = "A";
                                    }
                                    else
                                    {
                                        callaza_l_sValueDataType = "N";
                                    }

                                }
                                else
                                {
                                    callaza_l_eTypeOfTableField = callaza_l_sboFormDBDataSources
                                                .Item(callaza_l_sboComboBox.DataBind.TableName)
                                                .Fields.Item(callaza_l_sboComboBox.DataBind.Alias).Type;

                                    switch (callaza_l_eTypeOfTableField)
                                    {
                                        case BoFieldsType.ft_AlphaNumeric:
                                        case BoFieldsType.ft_Date:
                                        case BoFieldsType.ft_Text:
                                            callaza_l_sValueDataType = "A";
                                            break;
                                        default:
                                            callaza_l_sValueDataType = "N";
                                            break;
                                    }
                                }
                                break;

                            // Other item types are not read, so they are not checked.
                            default:
                                callaza_l_sValueDataType = "";
                                break;
                        }

                        // Text fails when empty; a number fails when its value, converted from SAP
                        // to SQL notation and then parsed, equals 0. Example: an N item whose
                        // value parses to 0 fails, while an A item holding "0" passes; items of
                        // other types have type "" and never fail.
                        if ((callaza_l_sValueDataType == "A" && callaza_l_sValue == "")
                            || (callaza_l_sValueDataType == "N"
                                && this.callaza_i_clsForm.CALLAZA_p_Bussiness.CALLAZA_m_ParseDecimal(
                                this.callaza_i_clsForm.CALLAZA_p_Bussiness
                                    .CALLAZA_m_ConvertNumberSapToSql(callaza_l_sValue)) == 0))
                        {
                            callaza_l_bMandatoryAreFilled = false;

                            // Each failing item adds its own message once, in loop order.
                            callaza_a_sErrMessage = callaza_a_sErrMessage + callaza_l_clsItem.CALLAZA_p_MandatoryErrMsg;
                        }
                    }
                }

                if (!callaza_l_bMandatoryAreFilled)
                {
                    // The heading goes in front of the collected item messages.
                    callaza_a_sErrMessage = callaza_l_sMessage + callaza_a_sErrMessage;
                }

                return callaza_l_bMandatoryAreFilled;
            }
            catch (Exception callaza_l_clsException)
            {
                // Exceptions from reading items or data sources, such as an alias with no matching
                // data source, reach the caller unchanged.
                throw (callaza_l_clsException);
            }
        }

        /// <summary>
        /// testing of non-empty matrix columns
        /// </summary>
        /// <param name="callaza_a_sErrMessage">error description</param>
        /// <param name="callaza_a_sMatrixUID">matrix item name</param>
        /// <param name="callaza_a_bEmptyBottomRow">test bottom row of matrix</param>
        public bool CALLAZA_m_TestMandatoryColumns(out string callaza_a_sErrMessage,
                                               string callaza_a_sMatrixUID,
                                               bool callaza_a_bEmptyBottomRow)
        {
            // Unlike CALLAZA_m_TestMandatoryColumnsU, this test reads each column's converted
            // value and the type of its user data source instead of the SBO matrix cells.
            string callaza_l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(this.callaza_i_sBaseFormName,
                                                                          "CALLAZA_m_TestMandatoryColumns_01");
            callaza_a_sErrMessage = "";
            bool callaza_l_bMandatoryAreFilled = true;

            // Keyed by column UID, so each failing column adds its message once however many rows
            // fail; a column that passes on every row keeps an empty string and adds nothing.
            Hashtable callaza_l_coHErrMessages = new Hashtable();

            try
            {
                if (this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_UPDATE_MODE
                    || this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_ADD_MODE)
                {
                    CALLAZA_Matrix callaza_l_clsMatrix = CALLAZA_p_ParentForm.CALLAZA_p_Matrixes[callaza_a_sMatrixUID];
                    // The row count comes from the CALLAZA_Matrix wrapper looked up by
                    // callaza_a_sMatrixUID.
                    int callaza_l_iMtxCount = callaza_l_clsMatrix.CALLAZA_m_RowsCount();

                    if (callaza_a_bEmptyBottomRow)
                    {
                        // With callaza_a_bEmptyBottomRow the last row is left out. Example: 5 rows
                        // gives rows 1 to 4; 1 row gives 0, so nothing is tested and the method
                        // returns true.
                        callaza_l_iMtxCount = callaza_l_iMtxCount - 1;
                    }

                    if (callaza_l_iMtxCount > 0)
                    {
                        BoDataType callaza_l_eTypeOfUserDataSource;
                        string callaza_l_sValue = "";

                        // Rows are counted from 1, and CALLAZA_m_GetLineData(i) loads row i before
                        // the columns give their values.
                        for (int i = 1; i <= callaza_l_iMtxCount; i++)
                        {
                            callaza_l_clsMatrix.CALLAZA_m_GetLineData(i);

                            foreach (CALLAZA_ColumnMtx callaza_l_clsCol in callaza_l_clsMatrix.CALLAZA_p_ColumnsMtx.CALLAZA_p_MandatoryColumns)
                            {
                                // The key is added once, on the first row, so later rows can
                                // overwrite its entry without a duplicate-key error from
                                // Hashtable.Add.
                                if (!callaza_l_coHErrMessages.ContainsKey(callaza_l_clsCol.CALLAZA_p_ColumnUID))
                                {
                                    callaza_l_coHErrMessages.Add(callaza_l_clsCol.CALLAZA_p_ColumnUID, "");
                                }

                                // The type comes only from the column's user data source, whether
                                // or not the column is bound to a DB table.
                                callaza_l_eTypeOfUserDataSource = callaza_l_clsCol.CALLAZA_p_SboUserDataSource.DataType;

                                callaza_l_sValue = callaza_l_clsCol.CALLAZA_p_ValueConverted;

                                // Text and date columns fail when empty. All other types fail when
                                // empty or when the parsed number is 0.
                                if (callaza_l_eTypeOfUserDataSource == BoDataType.dt_SHORT_TEXT
                                    || callaza_l_eTypeOfUserDataSource == BoDataType.dt_DATE
                                    || callaza_l_eTypeOfUserDataSource == BoDataType.dt_LONG_TEXT)
                                {
                                    if (callaza_l_sValue == "")
                                    {
                                        callaza_l_bMandatoryAreFilled = false;

                                        // Overwriting by key keeps one message per column even
                                        // when several rows fail.
                                        callaza_l_coHErrMessages[callaza_l_clsCol.CALLAZA_p_ColumnUID] =
                                            callaza_l_clsCol.CALLAZA_p_MandatoryErrMsg;
                                    }
                                }
                                else
                                {
                                    // Here the converted value is parsed directly, without the
                                    // SAP-to-SQL number conversion that the "U" variants use; an
                                    // empty value is not filled either.
                                    if (callaza_l_sValue == "" || this.callaza_i_clsForm.CALLAZA_p_Bussiness.CALLAZA_m_ParseDecimal(callaza_l_sValue) == 0)
                                    {
                                        callaza_l_bMandatoryAreFilled = false;

                                        callaza_l_coHErrMessages[callaza_l_clsCol.CALLAZA_p_ColumnUID] =
                                            callaza_l_clsCol.CALLAZA_p_MandatoryErrMsg;
                                    }

                                }
                            }
                        }
                    }
                }

                if (!callaza_l_bMandatoryAreFilled)
                {
                    // The heading is followed by the column messages in Hashtable enumeration
                    // order, which does not follow column or row order.
                    callaza_a_sErrMessage = callaza_l_sMessage;

                    foreach (DictionaryEntry callaza_l_coErrMessage in callaza_l_coHErrMessages)
                    {
                        callaza_a_sErrMessage = callaza_a_sErrMessage + (string)callaza_l_coErrMessage.Value;
                    }
                }

                return callaza_l_bMandatoryAreFilled;
            }
            catch (Exception callaza_l_clsException)
            {
                // Exceptions, such as an unknown matrix UID, reach the caller unchanged.
                throw (callaza_l_clsException);
            }
        }

        /// <summary>
        /// test non-empty form columns - SAP B1 defined items
        /// </summary>
        /// <param name="callaza_a_sErrMessage">error description</param>
        /// <param name="callaza_a_sMatrixUID">matrix item name</param>
        /// <param name="callaza_a_bEmptyBottomRow">test bottom row of matrix</param>
        public bool CALLAZA_m_TestMandatoryColumnsU(out string callaza_a_sErrMessage,
                                                string callaza_a_sMatrixUID,
                                                bool callaza_a_bEmptyBottomRow)
        {
            // Unlike CALLAZA_m_TestMandatoryColumns, this test has no try/catch and reads types
            // and values straight from the SBO matrix's columns and cells.
            string callaza_l_sMessage = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(this.callaza_i_sBaseFormName,
                                                                         "CALLAZA_m_TestMandatoryColumnsU_01");
            callaza_a_sErrMessage = "";
            bool callaza_l_bMandatoryAreFilled = true;

            Hashtable callaza_l_coHErrMessages = new Hashtable();

            BoFormItemTypes callaza_l_eItemType;
            DBDataSources callaza_l_sboFormDBDataSources = this.callaza_i_clsForm.CALLAZA_p_SboForm.DataSources.DBDataSources;
            BoFieldsType callaza_l_eTypeOfTableField;
            UserDataSources callaza_l_sboUserDataSources = this.callaza_i_clsForm.CALLAZA_p_SboForm.DataSources.UserDataSources;
            BoDataType callaza_l_eTypeOfUserDataSource;
            Column callaza_l_sboMtxCol;
            Cells callaza_l_sboMtxCells;
            string callaza_l_sValue = "";
            string callaza_l_sValueDataType = ""; //A = alphanumeric, number = N

            if (this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_UPDATE_MODE
                || this.callaza_i_clsForm.CALLAZA_p_SboForm.Mode == BoFormMode.fm_ADD_MODE)
            {
                // Both the SBO matrix item and the CALLAZA_Matrix wrapper are looked up by the
                // same UID: the wrapper gives the row count and mandatory columns, the SBO matrix
                // the column types, bindings and cells.
                SAPbouiCOM.Matrix callaza_l_sboMatrix = (SAPbouiCOM.Matrix)this.callaza_i_clsForm.CALLAZA_p_SboForm
                                                        .Items.Item(callaza_a_sMatrixUID).Specific;

                CALLAZA_Matrix callaza_l_clsMatrix = CALLAZA_p_ParentForm.CALLAZA_p_Matrixes[callaza_a_sMatrixUID];
                int callaza_l_iMtxCount = callaza_l_clsMatrix.CALLAZA_m_RowsCount();

                // As in the other column test, a true callaza_a_bEmptyBottomRow leaves out the
                // last row, and a count of 0 or less tests nothing.
                if (callaza_a_bEmptyBottomRow)
                {
                    callaza_l_iMtxCount = callaza_l_iMtxCount - 1;
                }

                if (callaza_l_iMtxCount > 0)
                {
                    for (int i = 1; i <= callaza_l_iMtxCount; i++)
                    {
                        // Row i is loaded through the wrapper before its columns are checked;
                        // cells below are read by the same index i.
                        callaza_l_clsMatrix.CALLAZA_m_GetLineData(i);

                        foreach (CALLAZA_ColumnMtx callaza_l_clsCol in callaza_l_clsMatrix.CALLAZA_p_ColumnsMtx.CALLAZA_p_MandatoryColumns)
                        {
                            // The SBO column is found by the wrapper's column UID, and the SBO
                            // column's UniqueID keys the message table.
                            callaza_l_sboMtxCol = callaza_l_sboMatrix.Columns.Item(callaza_l_clsCol.CALLAZA_p_ColumnUID);

                            callaza_l_eItemType = callaza_l_sboMtxCol.Type;

                            if (!callaza_l_coHErrMessages.ContainsKey(callaza_l_sboMtxCol.UniqueID))
                            {
                                callaza_l_coHErrMessages.Add(callaza_l_sboMtxCol.UniqueID, "");
                            }

                            // For a column bound to a user data source the item type is not
                            // consulted, and the value is that data source's ValueEx rather than
                            // the text of cell i.
                            if (callaza_l_sboMtxCol.DataBind.TableName == null
                                || callaza_l_sboMtxCol.DataBind.TableName == "")
                            {
                                callaza_l_eTypeOfUserDataSource = callaza_l_sboUserDataSources
                                            .Item(callaza_l_sboMtxCol.DataBind.Alias).DataType;

                                if (callaza_l_eTypeOfUserDataSource == BoDataType.dt_SHORT_TEXT
                                    || callaza_l_eTypeOfUserDataSource == BoDataType.dt_DATE
                                    || callaza_l_eTypeOfUserDataSource == BoDataType.dt_LONG_TEXT)
                                {
                                    callaza_l_sValueDataType = "A";
                                }
                                else
                                {
                                    callaza_l_sValueDataType = "N";
                                }

                                callaza_l_sValue = callaza_l_sboUserDataSources.Item(callaza_l_sboMtxCol.DataBind.Alias).ValueEx;
                            }
                            else
                            {
                                // For a DB-bound column the field type picks A or N the same way
                                // as in the item test.
                                callaza_l_eTypeOfTableField = callaza_l_sboFormDBDataSources
                                            .Item(callaza_l_sboMtxCol.DataBind.TableName)
                                            .Fields.Item(callaza_l_sboMtxCol.DataBind.Alias).Type;

                                switch (callaza_l_eTypeOfTableField)
                                {
                                    case BoFieldsType.ft_AlphaNumeric:
                                    case BoFieldsType.ft_Date:
                                    case BoFieldsType.ft_Text:
                                        callaza_l_sValueDataType = "A";
                                        break;
                                    default:
                                        callaza_l_sValueDataType = "N";
                                        break;
                                }

                                // For a DB-bound column the value is read from cell i, in a way
                                // that depends on the column's item type.
                                callaza_l_sboMtxCells = callaza_l_sboMtxCol.Cells;

                                switch (callaza_l_eItemType)
                                {
                                    // A linked button cell is read as an EditText, the same as
                                    // edit and extended edit cells.
                                    case BoFormItemTypes.it_LINKED_BUTTON:
                                        callaza_l_sValue = ((EditText)callaza_l_sboMtxCells.Item(i).Specific).String;
                                        break;
                                    case BoFormItemTypes.it_EDIT:
                                        callaza_l_sValue = ((EditText)callaza_l_sboMtxCells.Item(i).Specific).String;
                                        break;
                                    case BoFormItemTypes.it_EXTEDIT:
                                        callaza_l_sValue = ((EditText)callaza_l_sboMtxCells.Item(i).Specific).String;
                                        break;
                                    case BoFormItemTypes.it_COMBO_BOX:
                                        // Any exception while reading the selection is caught and
                                        // the value is treated as empty.
                                        ComboBox callaza_l_sboComboBox = (ComboBox)callaza_l_sboMtxCells.Item(i).Specific;
                                        try
                                        {
                                            callaza_l_sValue = callaza_l_sboComboBox.Selected.Value;
                                        }
                                        catch
                                        {
                                            callaza_l_sValue = "";
                                        }
                                        break;

                                    // Other column types are not read, so they are not checked.
                                    default:
                                        callaza_l_sValueDataType = "";
                                        break;
                                }
                            }

                            // Same rule as the item test: A fails when empty, N fails when the
                            // converted and parsed value is 0, and type "" (an unread DB-bound
                            // column) never fails, even though callaza_l_sValue may still hold an
                            // earlier column's value.
                            if ((callaza_l_sValueDataType == "A" && callaza_l_sValue == "")
                        || (callaza_l_sValueDataType == "N"
                            && this.callaza_i_clsForm.CALLAZA_p_Bussiness.CALLAZA_m_ParseDecimal(
                            this.callaza_i_clsForm.CALLAZA_p_Bussiness
                                .CALLAZA_m_ConvertNumberSapToSql(callaza_l_sValue)) == 0))
                            {
                                callaza_l_bMandatoryAreFilled = false;

                                // Overwriting by UniqueID keeps one message per column however
                                // many rows fail.
                                callaza_l_coHErrMessages[callaza_l_sboMtxCol.UniqueID] = callaza_l_clsCol.CALLAZA_p_MandatoryErrMsg;
                            }
                        }
                    }
                }
            }

            if (!callaza_l_bMandatoryAreFilled)
            {
                // The heading is followed by the column messages in Hashtable enumeration order;
                // columns that never failed add an empty string.
                callaza_a_sErrMessage = callaza_l_sMessage;

                foreach (DictionaryEntry callaza_l_coErrMessage in callaza_l_coHErrMessages)
                {
                    callaza_a_sErrMessage = callaza_a_sErrMessage + (string)callaza_l_coErrMessage.Value;
                }
            }

            return callaza_l_bMandatoryAreFilled;
        }

        #endregion form items test

        #region support methods

        /// <summary>
        /// process value of items
        /// </summary>
        void CALLAZA_m_ProcessItemsValues(CALLAZA_Record callaza_a_clsRecord, CALLAZA_Items callaza_a_clsItems)
        {
            // A null collection sets no fields.
            if (callaza_a_clsItems != null)
            {
                string callaza_l_sUserTable = callaza_a_clsRecord.CALLAZA_p_UserTable; // for mapping record and items

                foreach (CALLAZA_Item callaza_l_clsItem in callaza_a_clsItems)
                {
                    // Only items whose mapping has an entry for this record's table are written,
                    // each to the field that entry names; all other items are ignored.
                    if (callaza_l_clsItem.CALLAZA_p_Mapping.CALLAZA_m_Contains(callaza_l_sUserTable))
                    {
                        string callaza_l_sFieldName = callaza_l_clsItem.CALLAZA_p_Mapping[callaza_l_sUserTable].CALLAZA_p_FieldName;

                        string callaza_l_sValue; // besides duplication for format fields
                        // The choice depends on the item's user data source type: date items use
                        // CALLAZA_m_ValueDateConverted(true) instead of the plain converted value.
                        if (callaza_l_clsItem.CALLAZA_p_SboUserDataSource.DataType == BoDataType.dt_DATE)
                        {
                            callaza_l_sValue = callaza_l_clsItem.CALLAZA_m_ValueDateConverted(true);
                        }
                        else
                        {
                            callaza_l_sValue = callaza_l_clsItem.CALLAZA_p_ValueConverted;
                        }

                        // Each mapped item sets one field, in the order of the collection.
                        callaza_a_clsRecord.CALLAZA_m_SetUserFieldAndValue(callaza_l_sFieldName, callaza_l_sValue);
                    }
                }
            }
        }

        /// <summary>
        /// process value of matrix row
        /// </summary>
        void CALLAZA_m_ProcessColumnsMtxValues(int callaza_a_iRow, CALLAZA_Record callaza_a_clsRecord, CALLAZA_ColumnsMtx callaza_a_clsColumnsMtx)
        {
            // A null collection sets no fields.
            if (callaza_a_clsColumnsMtx != null)
            {
                string callaza_l_sUserTable = callaza_a_clsRecord.CALLAZA_p_UserTable; // for mapping record and items

                // The row is loaded before the loop, so every column below reads values from
                // callaza_a_iRow.
                callaza_a_clsColumnsMtx.CALLAZA_p_ParentMatrix.CALLAZA_m_GetLineData(callaza_a_iRow);

                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in callaza_a_clsColumnsMtx)
                {
                    // Columns are matched to the record's table through CALLAZA_p_MappingMtx, as
                    // items are through CALLAZA_p_Mapping.
                    if (callaza_l_clsColumnMtx.CALLAZA_p_MappingMtx.CALLAZA_m_Contains(callaza_l_sUserTable))
                    {
                        string callaza_l_sFieldName = callaza_l_clsColumnMtx.CALLAZA_p_MappingMtx[callaza_l_sUserTable].CALLAZA_p_FieldName;

                        string callaza_l_sValue; // besides duplication for format fields
                        // Date columns use CALLAZA_m_ValueDateConverted(true); all other columns
                        // use the plain converted value.
                        if (callaza_l_clsColumnMtx.CALLAZA_p_SboUserDataSource.DataType == BoDataType.dt_DATE)
                        {
                            callaza_l_sValue = callaza_l_clsColumnMtx.CALLAZA_m_ValueDateConverted(true);
                        }
                        else
                        {
                            callaza_l_sValue = callaza_l_clsColumnMtx.CALLAZA_p_ValueConverted;
                        }

                        callaza_a_clsRecord.CALLAZA_m_SetUserFieldAndValue(callaza_l_sFieldName, callaza_l_sValue);
                    }
                }
            }
        }

        /// <summary>
        /// process additional data
        /// </summary>
        void CALLAZA_m_ProcessAdditiveValues(CALLAZA_Record callaza_a_clsRecord, CALLAZA_AdditiveValues callaza_a_clsAdditiveValues)
        {
            // A null collection sets no fields.
            if (callaza_a_clsAdditiveValues != null)
            {
                string callaza_l_sUserTable = callaza_a_clsRecord.CALLAZA_p_UserTable; // for mapping record and additional data

                foreach (CALLAZA_AdditiveValue callaza_l_clsAdditiveValue in callaza_a_clsAdditiveValues)
                {
                    // Unlike items, additive values are matched by comparing their table name with
                    // the record's table as strings, which in C# is an ordinal, case-sensitive
                    // comparison.
                    if (callaza_l_clsAdditiveValue.CALLAZA_p_Table == callaza_l_sUserTable)
                    {
                        string callaza_l_sFieldName = callaza_l_clsAdditiveValue.CALLAZA_p_Field;
                        // The value is set as given, with no date or number conversion.
                        string callaza_l_sValue = callaza_l_clsAdditiveValue.CALLAZA_p_Value;

                        callaza_a_clsRecord.CALLAZA_m_SetUserFieldAndValue(callaza_l_sFieldName, callaza_l_sValue);
                    }
                }
            }
        }
        
        /// <summary>
        /// fill in the key to the length of the code
        /// </summary>
        /// <param name="callaza_a_sUserTablePrimaryKey">key of user-defined table record</param>
        string CALLAZA_m_GetCode(string callaza_a_sUserTablePrimaryKey)
        {
            // Insert, update, update-from-row and delete all build Code through this one call,
            // which passes the key and 8 to the business helper; changing the 8 changes both the
            // Code of new rows and the Code that later calls look up.
            return this.callaza_i_clsForm.CALLAZA_p_Bussiness
                    .CALLAZA_m_DoplnNaPocetZnakov(callaza_a_sUserTablePrimaryKey, 8);
        }
        
        #endregion support methods

        #endregion methods
    }

}
