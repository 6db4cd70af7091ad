/*
 * Adds to the business class the pieces used to save matrix or DataTable rows into user tables. It
 * also adds reading of XML resources embedded in the assembly and lookup of statements by uid in a
 * catalogue DataSet. Finally, it checks whether a procedure, function, index or view exists by
 * counting rows in the SQL Server system tables. That query runs through the segment's business
 * class.
 */
using System.Collections;
using System.Data;
using System.IO;

namespace CALLAZA.Base.Bussiness
{
    public partial class CALLAZA_Bussiness
    {
        #region  -------------  Nested types  -------------

        /// <summary>
        /// What saving a matrix or a DataTable into a user table does with each row.
        /// </summary>
        public enum callaza_enum_MatrixOperation
        {
            Add,
            Update,
            Remove
        }

        /// <summary>
        /// Which matrix column goes into which user-table field. The three lists are aligned by
        /// index; an additive value "" means that the row's own value is written.
        /// </summary>
        public class CALLAZA_MatrixCompanyMapping
        {
            /// <summary>
            /// The add methods append to all three lists together, so their counts stay equal, and
            /// CALLAZA_m_ClearMapping empties all three.
            /// </summary>
            private ArrayList callaza_i_alMatrixColumnNames = new ArrayList();
            private ArrayList callaza_i_alCompanyFieldsNames = new ArrayList();
            private ArrayList callaza_i_alAdditiveValues = new ArrayList();
            /// <summary>
            /// Stays "" until CALLAZA_m_AddMappingValuesPK is called.
            /// </summary>
            private string callaza_i_sPrimaryKey = "";

            public CALLAZA_MatrixCompanyMapping(CALLAZA_Bussiness callaza_a_clsBussiness)
            {
            }

            /// <summary>
            /// The list itself is returned, so anything added through it bypasses the paired add
            /// methods.
            /// </summary>
            public ArrayList CALLAZA_p_MatrixColumnNames
            {
                get { return callaza_i_alMatrixColumnNames; }
            }

            public ArrayList CALLAZA_p_CompanyFieldsNames
            {
                get { return callaza_i_alCompanyFieldsNames; }
            }

            /// <summary>
            /// Entry i belongs to MatrixColumnNames[i] and CompanyFieldsNames[i]. Each entry starts
            /// as "".
            /// </summary>
            public ArrayList CALLAZA_p_AdditiveValues
            {
                get { return callaza_i_alAdditiveValues; }
            }

            /// <summary>
            /// The matrix column that holds the primary key.
            /// </summary>
            public string CALLAZA_p_PrimaryKey
            {
                get { return callaza_i_sPrimaryKey; }
            }

            /// <summary>
            /// Resets the primary key to "" along with the lists.
            /// </summary>
            public void CALLAZA_m_ClearMapping()
            {
                callaza_i_alMatrixColumnNames.Clear();
                callaza_i_alCompanyFieldsNames.Clear();
                callaza_i_alAdditiveValues.Clear();
                callaza_i_sPrimaryKey = "";
            }

            /// <summary>
            /// Maps the primary-key column, which is also kept in the lists.
            /// </summary>
            public void CALLAZA_m_AddMappingValuesPK(string callaza_a_sMatrixColumnUID, string callaza_a_sCompanyField)
            {
                // The key column is also appended to the lists, so it is mapped like any other
                // column. A second call replaces the key, but both columns stay in the lists.
                callaza_i_sPrimaryKey = callaza_a_sMatrixColumnUID;
                CALLAZA_m_AddMappingValues(callaza_a_sMatrixColumnUID, callaza_a_sCompanyField);
            }

            public void CALLAZA_m_AddMappingValues(string callaza_a_sMatrixColumnUID, string callaza_a_sCompanyField)
            {
                callaza_i_alMatrixColumnNames.Add(callaza_a_sMatrixColumnUID);
                callaza_i_alCompanyFieldsNames.Add(callaza_a_sCompanyField);
                callaza_i_alAdditiveValues.Add("");
            }
        }

        #endregion  -------------  Nested types  -------------

        #region  -------------  Statement catalogue  -------------

        /// <summary>
        /// Reads an XML resource embedded in this assembly into a DataSet, or gives null when it
        /// is missing or unreadable.
        /// </summary>
        public DataSet CALLAZA_m_GetBaseResourceDataset(string callaza_a_sResourceName)
        {
            // Any exception while reading gives null, the same as a missing resource, so callers
            // cannot tell the two apart.
            try
            {
                // GetManifestResourceStream returns null when no resource has exactly this name.
                using (Stream callaza_l_stream = typeof(CALLAZA_Bussiness).Assembly.GetManifestResourceStream(callaza_a_sResourceName))
                {
                    if (callaza_l_stream == null)
                    {
                        return null;
                    }
                    DataSet callaza_l_dsResource = new DataSet();
                    callaza_l_dsResource.ReadXml(callaza_l_stream);
                    return callaza_l_dsResource;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The content of the statement with the uid, or "" when the catalogue has none.
        /// </summary>
        public string CALLAZA_m_GetSelectFromXml(DataSet callaza_a_dsSelect, int callaza_a_iIndex)
        {
            // Index 5 gives the filter uid='5' on the "select" table. When several rows share a
            // uid, the first row's content is returned.
            DataRow[] callaza_l_drFound = callaza_a_dsSelect.Tables["select"].Select("uid='" + callaza_a_iIndex + "'");

            return callaza_l_drFound.Length > 0 ? callaza_l_drFound[0]["content"].ToString() : "";
        }

        #endregion  -------------  Statement catalogue  -------------

        #region  -------------  Database objects  -------------

        /// <summary>
        /// The type selects a template: "P" procedure, "F" scalar function, "I" index, "V" view.
        /// The name replaces the placeholder in that template.
        /// </summary>
        public System.Boolean CALLAZA_m_VerifyDBObject(System.String callaza_a_sType, System.String callaza_a_sName)
        {
            System.Boolean callaza_o_bReturn = false;

            System.String callaza_o_sSQLCommand_Procedure = "SELECT COUNT(*) AS cnt FROM dbo.sysobjects WHERE id=OBJECT_ID(N'[dbo].[callaza_parameter]') AND OBJECTPROPERTY(id, N'IsProcedure')=1";
            System.String callaza_o_sSQLCommand_Function = "SELECT COUNT(*) AS cnt FROM dbo.sysobjects WHERE id=OBJECT_ID(N'[dbo].[callaza_parameter]') AND OBJECTPROPERTY(id, N'IsScalarFunction')=1";
            // Indexes are matched by name alone, without case, in any table.
            System.String callaza_o_sSQLCommand_Index = "SELECT COUNT(*) AS cnt FROM dbo.sysindexes WHERE UPPER(name)=UPPER(N'callaza_parameter')";
            System.String callaza_o_sSQLCommand_View = "SELECT COUNT(*) AS cnt FROM dbo.sysobjects WHERE id=OBJECT_ID(N'[dbo].[callaza_parameter]') AND OBJECTPROPERTY(id, N'IsView')=1";
            try
            {
                System.String callaza_o_sSQLCommand = "";
                switch (callaza_a_sType)
                {
                    case "P":
                        callaza_o_sSQLCommand = callaza_o_sSQLCommand_Procedure.Replace("callaza_parameter", callaza_a_sName);
                        break;
                    case "F":
                        callaza_o_sSQLCommand = callaza_o_sSQLCommand_Function.Replace("callaza_parameter", callaza_a_sName);
                        break;
                    case "I":
                        callaza_o_sSQLCommand = callaza_o_sSQLCommand_Index.Replace("callaza_parameter", callaza_a_sName);
                        break;
                    case "V":
                        callaza_o_sSQLCommand = callaza_o_sSQLCommand_View.Replace("callaza_parameter", callaza_a_sName);
                        break;
                }
                // Any count other than "0" means the object exists.
                if (callaza_i_clsAddOn.CALLAZA_p_Bussiness.CALLAZA_m_GetFirstValueFromRecord(callaza_o_sSQLCommand) != "0")
                    callaza_o_bReturn = true;
            }
            catch (System.Exception callaza_a_eError)
            {
                // Errors are rethrown with the type in the message and no inner exception, for
                // example "VerifyDBObject ::(P) …".
                throw new System.Exception("VerifyDBObject ::(" + callaza_a_sType + ") " + callaza_a_eError.Message);
            }

            return callaza_o_bReturn;
        }

        #endregion  -------------  Database objects  -------------
    }
}
