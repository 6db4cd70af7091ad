using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Collections.Generic;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.DBGenerSql;
using CALLAZA.Base.MainAddOn;
using Npgsql;
using SAPbobsCOM;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// The stand-in company connected to the PostgreSQL database that the CALLAZA_PG_HOST, _DB, _USER
    /// and _PASSWORD variables name, shared by the tests of the "PostgreSQL" collection (which run one
    /// after another), and a second connection of its own to read back what they wrote.
    /// </summary>
    public class PgCompany
    {
        public PgCompany()
        {
            Company = new Company { Server = Setting("HOST", "127.0.0.1"), CompanyDB = Setting("DB", "callaza"), DbUserName = Setting("USER", "callaza"), DbPassword = Setting("PASSWORD", "callaza") };
            if (Company.Connect() != 0)
            {
                Company.GetLastError(out int code, out string message);
                throw new InvalidOperationException("Connect: " + message);
            }
        }

        public Company Company { get; }

        private bool frameworkTables;

        /// <summary>
        /// The rows of a query with positional parameters ($1, ...), run on a connection of its own.
        /// </summary>
        public List<object[]> Rows(string sql, params object[] values)
        {
            var rows = new List<object[]>();
            var csb = new NpgsqlConnectionStringBuilder { Host = Company.Server, Database = Company.CompanyDB, Username = Company.DbUserName, Password = Company.DbPassword, SearchPath = "dbo,public" };
            using (var connection = new NpgsqlConnection(csb.ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    foreach (object value in values)
                        command.Parameters.Add(new NpgsqlParameter { Value = value });
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                }
            }
            return rows;
        }

        /// <summary>
        /// A segment as an add-on program makes it: the main add-on holds a new stand-in client and
        /// this company.
        /// </summary>
        public CALLAZA_AddOn Segment(string mode = "RELEASE")
        {
            var main = new CALLAZA_MainAddOn { CALLAZA_p_AddOnName = "CALLAZA_TESTS", CALLAZA_p_AddOnCode = "CT", CALLAZA_p_Application = new SAPbouiCOM.Application(), CALLAZA_p_SboCompany = Company, CALLAZA_p_ApplicationMode = mode, CALLAZA_p_CLCReq = "SK" };
            return new CALLAZA_AddOn(main, "CALLAZA_TESTSEGMENT", "TS");
        }

        /// <summary>
        /// The framework's own tables, created once per run from its shipped package by
        /// CALLAZA_m_DBGenerCompany, as a segment with the prefix CALLAZA creates them.
        /// </summary>
        public void FrameworkTables()
        {
            if (frameworkTables) return;
            CALLAZA_AddOn segment = Segment();
            segment.CALLAZA_p_PrefixNamespace = "CALLAZA";
            var package = new DataSet();
            package.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBGenerSql", "Package", "CALLAZA_Base_Company.xml"));
            StreamWriter log = null;
            int done = 0;
            Assert.True(new CALLAZA_DBGenerSQL(segment, Company, ref log).CALLAZA_m_DBGenerCompany(new Hashtable { { "COMPANY_DS", package } }, 100, ref done), segment.CALLAZA_p_SboApplication.MessageBoxText);
            frameworkTables = true;
        }

        /// <summary>
        /// A user table and its fields, made with the metadata objects.
        /// </summary>
        public void UserTable(string table, string description, params Tuple<string, BoFieldTypes>[] fields)
        {
            UserTablesMD tables = Company.GetBusinessObject(BoObjectTypes.oUserTables);
            tables.TableName = table;
            tables.TableDescription = description;
            Assert.Equal(0, tables.Add());
            foreach (var field in fields)
            {
                UserFieldsMD md = Company.GetBusinessObject(BoObjectTypes.oUserFields);
                md.TableName = "@" + table;
                md.Name = field.Item1;
                md.Description = field.Item1;
                md.Type = field.Item2;
                md.EditSize = 50;
                Assert.Equal(0, md.Add());
            }
        }

        public void DropUserTable(string table)
        {
            Rows("DROP TABLE IF EXISTS \"@" + table + "\"");
            Rows("DELETE FROM \"CUFD\" WHERE \"TableID\" = $1", "@" + table);
            Rows("DELETE FROM \"OUTB\" WHERE \"TableName\" = $1", table);
        }

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable("CALLAZA_PG_" + name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }

    [CollectionDefinition("PostgreSQL")]
    public class PostgreSqlCollection : ICollectionFixture<PgCompany>
    {
    }
}
