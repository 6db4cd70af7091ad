// Stand-in for the client's company-database API (namespace SAPbobsCOM): the company, its one
// connection to a PostgreSQL database through Npgsql, its transactions and its last error. It is a
// plain replacement written from the framework's calls, with the host's names as the framework uses them.
using System;
using System.IO;
using Npgsql;

namespace SAPbobsCOM
{
    public enum BoObjectTypes
    {
        BoRecordset, oUsers, oIncomingPayments, oVendorPayments, oJournalEntries, oDownPayments, oInvoices,
        oCreditNotes, oDeliveryNotes, oReturns, oChartOfAccounts, oInventoryGenExit, oUserTables, oUserFields,
        oUserObjectsMD, oUserPermissionTree, oQueryCategories, oUserQueries, oFormattedSearches
    }

    public enum BoWfTransOpt { wf_Commit, wf_RollBack }

    /// <summary>
    /// The company database. Connect() opens the connection, sets the search path to dbo, public and
    /// applies Company.sql; every object the company hands out works on that one connection, inside the
    /// transaction opened by StartTransaction when there is one.
    /// </summary>
    public class Company
    {
        #region --> Private Properties

        private NpgsqlConnection callaza_i_pgConnection;
        private NpgsqlTransaction callaza_i_pgTransaction;
        private bool callaza_i_bUserTransaction;
        private int callaza_i_iLastErrorCode;
        private string callaza_i_sLastErrorMessage = "";
        private string callaza_i_sNewObjectCode = "";

        #endregion

        #region --> Properties

        public string Server { get; set; }
        public string CompanyDB { get; set; }
        public string DbUserName { get; set; }
        public string DbPassword { get; set; }

        /// <summary>
        /// The company user's code (OUSR.USER_CODE); the database user when not set before Connect.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// OUSR.USERID of UserName, set by Connect (which adds the user when it is missing).
        /// </summary>
        public int UserSignature { get; private set; }

        public string CompanyName { get; private set; }

        public bool InTransaction
        {
            get { return callaza_i_bUserTransaction; }
        }

        public UserTables UserTables
        {
            get { return new UserTables(this); }
        }

        #endregion

        #region --> Methods

        /// <summary>
        /// Returns 0, or -1 with the reason in GetLastError.
        /// </summary>
        public int Connect()
        {
            try
            {
                NpgsqlConnectionStringBuilder callaza_l_csb = new NpgsqlConnectionStringBuilder();
                callaza_l_csb.Host = Server;
                callaza_l_csb.Database = CompanyDB;
                callaza_l_csb.Username = DbUserName;
                callaza_l_csb.Password = DbPassword;
                callaza_i_pgConnection = new NpgsqlConnection(callaza_l_csb.ConnectionString);
                callaza_i_pgConnection.Open();
                CALLAZA_m_Execute("CREATE SCHEMA IF NOT EXISTS dbo; SET search_path TO dbo, public");

                string callaza_l_sScript;
                using (Stream callaza_l_stream = typeof(Company).Assembly.GetManifestResourceStream("SAPbobsCOM.Company.sql"))
                using (StreamReader callaza_l_reader = new StreamReader(callaza_l_stream))
                    callaza_l_sScript = callaza_l_reader.ReadToEnd();

                // Connections that apply the script at the same time wait for each other.
                CALLAZA_m_Atomic(() => CALLAZA_m_Execute("SELECT pg_advisory_xact_lock(7400121); " + callaza_l_sScript));

                if (string.IsNullOrEmpty(UserName))
                    UserName = DbUserName;
                CALLAZA_m_Execute("INSERT INTO \"OUSR\" (\"USER_CODE\", \"U_NAME\") VALUES ($1, $1) ON CONFLICT DO NOTHING", UserName);
                UserSignature = Convert.ToInt32(CALLAZA_m_Scalar("SELECT \"USERID\" FROM \"OUSR\" WHERE \"USER_CODE\" = $1", UserName));
                CompanyName = Convert.ToString(CALLAZA_m_Scalar("SELECT \"CompanyName\" FROM \"OADM\" LIMIT 1"));
                return 0;
            }
            catch (Exception callaza_l_ex)
            {
                return CALLAZA_m_SetError(callaza_l_ex.Message);
            }
        }

        public void StartTransaction()
        {
            if (callaza_i_bUserTransaction)
                throw new InvalidOperationException("A transaction is already open");
            callaza_i_pgTransaction = callaza_i_pgConnection.BeginTransaction();
            callaza_i_bUserTransaction = true;
        }

        public void EndTransaction(BoWfTransOpt endType)
        {
            if (!callaza_i_bUserTransaction)
                throw new InvalidOperationException("No transaction is open");
            try
            {
                if (endType == BoWfTransOpt.wf_Commit)
                    callaza_i_pgTransaction.Commit();
                else
                    callaza_i_pgTransaction.Rollback();
            }
            finally
            {
                callaza_i_pgTransaction.Dispose();
                callaza_i_pgTransaction = null;
                callaza_i_bUserTransaction = false;
            }
        }

        /// <summary>
        /// Returned as dynamic, as the framework assigns it to typed variables without a cast.
        /// </summary>
        public dynamic GetBusinessObject(BoObjectTypes Object)
        {
            switch (Object)
            {
                case BoObjectTypes.BoRecordset: return new Recordset(this);
                case BoObjectTypes.oUsers: return new Users(this);
                case BoObjectTypes.oIncomingPayments:
                case BoObjectTypes.oVendorPayments: return new Payments();
                case BoObjectTypes.oJournalEntries: return new JournalEntries(this);
                case BoObjectTypes.oChartOfAccounts: return new ChartOfAccounts();
                case BoObjectTypes.oUserTables: return new UserTablesMD(this);
                case BoObjectTypes.oUserFields: return new UserFieldsMD(this);
                case BoObjectTypes.oUserObjectsMD: return new UserObjectsMD(this);
                case BoObjectTypes.oUserPermissionTree: return new UserPermissionTree(this);
                case BoObjectTypes.oQueryCategories: return new QueryCategories(this);
                case BoObjectTypes.oUserQueries: return new UserQueries(this);
                case BoObjectTypes.oFormattedSearches: return new FormattedSearches(this);
                default: return new Documents(this, Object);
            }
        }

        public CompanyService GetCompanyService()
        {
            return new CompanyService(this);
        }

        public void GetLastError(out int errCode, out string errMsg)
        {
            errCode = callaza_i_iLastErrorCode;
            errMsg = callaza_i_sLastErrorMessage;
        }

        /// <summary>
        /// The key of the last object added.
        /// </summary>
        public void GetNewObjectCode(out string newObjectCode)
        {
            newObjectCode = callaza_i_sNewObjectCode;
        }

        #endregion

        #region --> Internal helpers of the stand-in objects

        /// <summary>
        /// Runs the work atomically: inside a savepoint of the open transaction (so that a failure
        /// leaves that transaction usable), or else in a transaction of its own.
        /// </summary>
        internal T CALLAZA_m_Atomic<T>(Func<T> callaza_a_fnWork)
        {
            bool callaza_l_bOwn = callaza_i_pgTransaction == null;
            if (callaza_l_bOwn)
                callaza_i_pgTransaction = callaza_i_pgConnection.BeginTransaction();
            else
                callaza_i_pgTransaction.Save("callaza_step");
            try
            {
                T callaza_l_result = callaza_a_fnWork();
                if (callaza_l_bOwn)
                    callaza_i_pgTransaction.Commit();
                else
                    callaza_i_pgTransaction.Release("callaza_step");
                return callaza_l_result;
            }
            catch
            {
                if (callaza_l_bOwn)
                    callaza_i_pgTransaction.Rollback();
                else
                    callaza_i_pgTransaction.Rollback("callaza_step");
                throw;
            }
            finally
            {
                if (callaza_l_bOwn)
                {
                    callaza_i_pgTransaction.Dispose();
                    callaza_i_pgTransaction = null;
                }
            }
        }

        /// <summary>
        /// Runs a write of an Add, Update or Remove: 0 on success, else -1 with the reason kept for
        /// GetLastError.
        /// </summary>
        internal int CALLAZA_m_Write(Action callaza_a_actWork)
        {
            try
            {
                CALLAZA_m_Atomic(() => { callaza_a_actWork(); return 0; });
                callaza_i_iLastErrorCode = 0;
                callaza_i_sLastErrorMessage = "";
                return 0;
            }
            catch (Exception callaza_l_ex)
            {
                return CALLAZA_m_SetError(callaza_l_ex.Message);
            }
        }

        internal int CALLAZA_m_SetError(string callaza_a_sMessage)
        {
            callaza_i_iLastErrorCode = -1;
            callaza_i_sLastErrorMessage = callaza_a_sMessage;
            return -1;
        }

        internal void CALLAZA_m_SetNewObjectCode(object callaza_a_oKey)
        {
            callaza_i_sNewObjectCode = Convert.ToString(callaza_a_oKey);
        }

        /// <summary>
        /// A command whose values are the positional parameters $1, $2, ...
        /// </summary>
        internal NpgsqlCommand CALLAZA_m_Command(string callaza_a_sSql, params object[] callaza_a_aoValues)
        {
            if (callaza_i_pgConnection == null)
                throw new InvalidOperationException("The company is not connected");
            NpgsqlCommand callaza_l_cmd = new NpgsqlCommand(callaza_a_sSql, callaza_i_pgConnection);
            foreach (object callaza_l_oValue in callaza_a_aoValues)
                callaza_l_cmd.Parameters.Add(new NpgsqlParameter { Value = callaza_l_oValue ?? DBNull.Value });
            return callaza_l_cmd;
        }

        internal int CALLAZA_m_Execute(string callaza_a_sSql, params object[] callaza_a_aoValues)
        {
            using (NpgsqlCommand callaza_l_cmd = CALLAZA_m_Command(callaza_a_sSql, callaza_a_aoValues))
                return callaza_l_cmd.ExecuteNonQuery();
        }

        internal object CALLAZA_m_Scalar(string callaza_a_sSql, params object[] callaza_a_aoValues)
        {
            using (NpgsqlCommand callaza_l_cmd = CALLAZA_m_Command(callaza_a_sSql, callaza_a_aoValues))
                return callaza_l_cmd.ExecuteScalar();
        }

        /// <summary>
        /// Runs a statement of structure built by the server's format() from the arguments, which
        /// quotes the names (%I) and literals (%L) it is given.
        /// </summary>
        internal void CALLAZA_m_Ddl(string callaza_a_sFormat, params object[] callaza_a_aoArguments)
        {
            string callaza_l_sSql = "SELECT format($1";
            object[] callaza_l_aoValues = new object[callaza_a_aoArguments.Length + 1];
            callaza_l_aoValues[0] = callaza_a_sFormat;
            for (int i = 0; i < callaza_a_aoArguments.Length; i++)
            {
                callaza_l_sSql += ", $" + (i + 2) + "::text";
                callaza_l_aoValues[i + 1] = callaza_a_aoArguments[i];
            }
            CALLAZA_m_Execute((string)CALLAZA_m_Scalar(callaza_l_sSql + ")", callaza_l_aoValues));
        }

        #endregion
    }
}
