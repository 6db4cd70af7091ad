/*
 * Writes one row of an SAP Business One user table. A caller sets Code and Name, queues
 * field/value pairs, then calls Add, Update or Remove. Each of these goes through
 * CALLAZA_m_Operation, which fetches the table object, blanks its fields, loads the row by Code
 * unless adding, writes the queued values unless removing, runs the DI call and turns its return
 * code into a CALLAZA_RecordResult. Whatever the outcome, the queue, Code and Name are cleared
 * afterwards, so each operation needs them set again.
 */
using System;
using SAPbobsCOM;

namespace CALLAZA.Base.Record
{
    public class CALLAZA_Record : IDisposable
    {
        #region --> Private Properties

        private Company              callaza_i_sboCompany;
        
        private string               callaza_i_sUserTable			= "";
        private string				 callaza_i_sCode				= "";
        private string				 callaza_i_sName				= "";
        private System.Collections.ArrayList     callaza_i_alUserFields;
        private System.Collections.ArrayList     callaza_i_alUserValues;
        private bool				 callaza_i_bGetByKey			= false;

        #endregion

        #region --> Constructor

        public CALLAZA_Record(Company callaza_a_sboCompany, string callaza_a_sUserTable)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
            callaza_i_sUserTable = callaza_a_sUserTable;
            callaza_i_alUserFields = new System.Collections.ArrayList();
            callaza_i_alUserValues = new System.Collections.ArrayList();
        }

        #endregion

        #region --> Properties

        public Company CALLAZA_p_Company
        {
            get { return callaza_i_sboCompany; }
        }

        public string CALLAZA_p_UserTable
        {
            get { return callaza_i_sUserTable; }
        }
        
        public string CALLAZA_p_Code
        {
            get { return callaza_i_sCode; }
            set { callaza_i_sCode = value; }
        }

        public string CALLAZA_p_Name
        {
            get { return callaza_i_sName; }
            set { callaza_i_sName = value; }
        }

        public System.Collections.ArrayList CALLAZA_p_UserFields
        {
            get { return callaza_i_alUserFields; }
        }

        public System.Collections.ArrayList CALLAZA_p_UserValues
        {
            get { return callaza_i_alUserValues; }
        }

        #endregion

        #region --> Methods

        /// <summary>
        /// Fields and values go into two lists in step, and the operation pairs them by position.
        /// If the same field is queued twice, it is written twice and the later value wins.
        /// </summary>
        public void CALLAZA_m_SetUserFieldAndValue(string callaza_a_sUserField, string callaza_a_sValue)
        {
            callaza_i_alUserFields.Add(callaza_a_sUserField);
            callaza_i_alUserValues.Add(callaza_a_sValue);
        }

        public void CALLAZA_m_SetUserTablePrimaryKey(string callaza_a_sUserTableName, string callaza_a_sValuePrimaryKey)
        {
            try
            {
                // Builds the field name by dropping the character right after the last underscore,
                // so "ABC_XYZ" gives "U_ABC_YZ". With no underscore the index is -1 and the first
                // character is dropped, so "ABCD" gives "U_BCD". A name ending in "_" makes
                // Substring throw, and that exception is rethrown.
                int nIndex = callaza_a_sUserTableName.LastIndexOf("_");
                string sUserField = "U_" + callaza_a_sUserTableName.Substring(0, nIndex + 1) + callaza_a_sUserTableName.Substring(nIndex + 2);

                CALLAZA_m_SetUserFieldAndValue(sUserField, callaza_a_sValuePrimaryKey);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region --> Operations

        public CALLAZA_RecordResult CALLAZA_m_Add()
        {
            return CALLAZA_m_Operation(callaza_enum_RecordOperation.Add);
        }

        public CALLAZA_RecordResult CALLAZA_m_Update()
        {
            return CALLAZA_m_Operation(callaza_enum_RecordOperation.Update);
        }

        public CALLAZA_RecordResult CALLAZA_m_Remove()
        {
            return CALLAZA_m_Operation(callaza_enum_RecordOperation.Remove);
        }

        #endregion

        #region --> Methods  to  Generate  Result

        private CALLAZA_RecordResult CALLAZA_m_GenerateRecordResultDB(Company callaza_a_sboCompany, int callaza_a_ReturnCode)
        {
            int    nErrorCode = 0;
            string sErrorMsg  = "";

            CALLAZA_RecordResult objRecordResult = new CALLAZA_RecordResult();

            // A return code of zero means success: the result keeps IsError false and gets code
            // "0". Any other value asks the company for its last error code and message.
            if (callaza_a_ReturnCode != 0)
            {
                try
                {
                    callaza_a_sboCompany.GetLastError(out nErrorCode, out sErrorMsg);

                    objRecordResult.CALLAZA_p_IsError = true;
                    objRecordResult.CALLAZA_p_ErrorCode = nErrorCode.ToString();
                    objRecordResult.CALLAZA_p_ErrorMsg = sErrorMsg;
                }
                catch (System.Exception e)
                {
                    // If fetching the last error fails, the result is filled with the raw return
                    // code, but the method then throws, so the caller sees only the exception.
                    objRecordResult.CALLAZA_p_IsError = true;
                    objRecordResult.CALLAZA_p_ErrorCode = callaza_a_ReturnCode.ToString();
                    objRecordResult.CALLAZA_p_ErrorMsg = e.Message;

                    throw ( new System.Exception("CALLAZA_Record :: " + e.Message));
                }
            }
            else
            {
                objRecordResult.CALLAZA_p_ErrorCode = callaza_a_ReturnCode.ToString();
            }

            return objRecordResult;
        }
        
        // Se Usa para errores generados por la aplicación CALLAZA
        private CALLAZA_RecordResult CALLAZA_m_GenerateRecordResultCALLAZA(string callaza_a_sErrMsg)
        {
            CALLAZA_RecordResult objRecordResult = new CALLAZA_RecordResult();

            objRecordResult.CALLAZA_p_IsError   = true;
            // The literal "CALLAZA" in place of a numeric code marks errors raised by this class
            // rather than by the database.
            objRecordResult.CALLAZA_p_ErrorCode = "CALLAZA";
            objRecordResult.CALLAZA_p_ErrorMsg  = callaza_a_sErrMsg;

            return objRecordResult;
        }

        // Record OK
        private CALLAZA_RecordResult CALLAZA_m_GenerateRecordResultOK()
        { 
            // A fresh result already means success: IsError false, with an empty code and message.
            CALLAZA_RecordResult objRecordResult = new CALLAZA_RecordResult();

            return objRecordResult;
        }

        #endregion 

        #region --> OPERACIONES

        private CALLAZA_RecordResult CALLAZA_m_Operation(callaza_enum_RecordOperation callaza_a_enumOperation)
        {
            UserTable			   callaza_l_sboUserTable	 = null;
            Fields				   callaza_l_sboFields		 = null;
            CALLAZA_RecordResult	   callaza_l_objRecordResult = null;

            try
            {
                try
                {
                    // Any failure to get the table object is treated as a bad table name and
                    // returned as a result rather than thrown; the finally block still clears the
                    // queued state.
                    callaza_l_sboUserTable = callaza_i_sboCompany.UserTables.Item(callaza_i_sUserTable);
                }
                catch
                {
                    callaza_l_objRecordResult = CALLAZA_m_GenerateRecordResultCALLAZA("Company {" + callaza_i_sboCompany.CompanyName + "}" + ":  " +
                                                                          "UserTable {" + callaza_i_sUserTable + "}" + ": " +
                                                                          "Invalid UserTable name !");
                    return callaza_l_objRecordResult;
                }

                callaza_l_sboFields = callaza_l_sboUserTable.UserFields.Fields;

                // Blanks every field first. For Add, fields that were not queued therefore go in
                // as empty strings; for Update and Remove, the GetByKey below loads the stored row
                // over the blanks.
                CALLAZA_m_ClearFields(callaza_l_sboFields);

                if (callaza_a_enumOperation != callaza_enum_RecordOperation.Add)
                {
                    // Update and Remove need the row to exist. Name is replaced only when the row
                    // was found and a non-empty Name was given, so an empty Name keeps the stored
                    // one.
                    callaza_i_bGetByKey = callaza_l_sboUserTable.GetByKey(callaza_i_sCode);

                    if (callaza_i_bGetByKey && callaza_i_sName != "")
                    {
                        callaza_l_sboUserTable.Name = callaza_i_sName;
                    }
                }
                else
                {
                    callaza_l_sboUserTable.Code = callaza_i_sCode;
                    callaza_l_sboUserTable.Name = callaza_i_sName;

                    // Adding has nothing to look up, so the flag is forced true to reach the write
                    // step.
                    callaza_i_bGetByKey = true;
                }

                if (callaza_i_bGetByKey)
                {
                    if (callaza_a_enumOperation != callaza_enum_RecordOperation.Remove)
                    {
                        string sUserField = "";

                        try
                        {
                            int i = -1;
                            // i indexes the value list in step with the field list, and sUserField
                            // keeps the current name so the error text names the field that
                            // failed.
                            foreach (object sItemUserField in callaza_i_alUserFields)
                            {
                                i++;
                                sUserField = sItemUserField.ToString();
                                callaza_l_sboFields.Item(sItemUserField).Value = callaza_i_alUserValues[i];
                            }
                        }
                        catch (System.Exception e)
                        {
                            string sErrorMsg = "Company {" + callaza_i_sboCompany.CompanyName + "}" + ":  " +
                                                "UserTable {" + callaza_i_sUserTable + "}" + ":  " +
                                                "UserField {" + sUserField + "} " + e.Message + " !";

                            callaza_l_objRecordResult = CALLAZA_m_GenerateRecordResultCALLAZA(sErrorMsg);

                            // This throw is caught by the outer catch below, so the caller gets
                            // the wrapped exception rather than a result.
                            throw new System.Exception(sErrorMsg);
                        }
                    }

                    int nDBRetCode = 0;

                    switch (callaza_a_enumOperation)
                    {
                        case callaza_enum_RecordOperation.Add:    nDBRetCode = callaza_l_sboUserTable.Add();    break;
                        case callaza_enum_RecordOperation.Update: nDBRetCode = callaza_l_sboUserTable.Update(); break;
                        case callaza_enum_RecordOperation.Remove: nDBRetCode = callaza_l_sboUserTable.Remove(); break;
                    }

                    callaza_l_objRecordResult = CALLAZA_m_GenerateRecordResultDB(callaza_i_sboCompany, nDBRetCode);
                }
                else
                {
                    // A Code not found for Update or Remove is reported as a result carrying the
                    // "CALLAZA" marker rather than thrown.
                    callaza_l_objRecordResult = CALLAZA_m_GenerateRecordResultCALLAZA( "Company {" + callaza_i_sboCompany.CompanyName + "}" + ":  " +
                                                                           "UserTable {" + callaza_i_sUserTable +    "}" + ":  " +
                                                                           "Code {"      + callaza_i_sCode +        "} invalid !");
                }
            }
            catch (System.Exception e)
            {
                // Wraps every failure with the operation name, e.g. "CALLAZA_Record :: Operation
                // :: Update :: ...".
                throw ( new System.Exception("CALLAZA_Record :: Operation :: " + callaza_a_enumOperation.ToString() + " :: " + e.Message));
            }
            finally
            {
                // Runs on every exit, including the early return and thrown errors, so an instance
                // never carries queued pairs, Code or Name into the next call.
                callaza_i_alUserFields.Clear();
                callaza_i_alUserValues.Clear();

                callaza_i_sCode       = "";
                callaza_i_sName       = "";
                callaza_i_bGetByKey   = false;

                // Liberamos Objeto.
                if (callaza_l_sboFields != null)
                {
                    // Both COM wrappers are released on every exit, the fields before the table
                    // they came from.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_sboFields);
                    callaza_l_sboFields = null;
                }

                // Liberamos Objeto.
                if (callaza_l_sboUserTable != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_sboUserTable);
                    callaza_l_sboUserTable = null;
                }
            }

            return callaza_l_objRecordResult;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing only drops the reference to the caller's Company and does not release or
        /// disconnect it. An operation run after Dispose fails with a wrapped exception.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if(bDisposing)
            {
                callaza_i_sboCompany = null;
            }
        }

        #endregion

        private void CALLAZA_m_ClearFields(Fields callaza_a_sboFields)
        {
            int fieldsCount = callaza_a_sboFields.Count;

            for (int i = 0; i != fieldsCount; ++i)
            {
                callaza_a_sboFields.Item(i).Value = string.Empty;
            }
        }

        /// <summary>
        /// The ToString of these names is what appears in the wrapped error messages, e.g.
        /// "Update".
        /// </summary>
        private enum callaza_enum_RecordOperation
        {
            Add = 0, Update = 1, Remove = 2
        }
    }
}
