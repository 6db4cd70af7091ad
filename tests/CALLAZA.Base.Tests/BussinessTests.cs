/*
 * Integration tests that drive CALLAZA_Bussiness through a CALLAZA_AddOn taken from the PostgreSQL
 * fixture. Each test puts the rows it needs into the framework or client tables with plain SQL,
 * calls the service and checks what it reads back or writes. The tests share one database through
 * the "PostgreSQL" collection, so they either clear the rows they depend on or work under keys
 * from PgCompany.Unique, which keeps runs from mixing. The UI tests build a form through the
 * client stub's batch XML in Form, and Keys flattens Hashtable results into one pipe-joined string
 * so that one assert can check several keys.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.Bussiness;
using CALLAZA.Base.DBGenerSql;
using SAPbobsCOM;
using SAPbouiCOM;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// Jobs 15-21: the business services on the statement catalogue, on the framework's own tables
    /// as CALLAZA_m_DBGenerCompany creates them from the shipped package.
    /// </summary>
    [Collection("PostgreSQL")]
    public class BussinessTests
    {
        private readonly PgCompany pg;
        private readonly CALLAZA_AddOn sg;
        private readonly CALLAZA_Bussiness bu;

        public BussinessTests(PgCompany pg)
        {
            this.pg = pg;
            sg = pg.Segment();
            // The prefix is set before any service call; the module rows written later carry it in
            // U_CALLAZA_NS.
            sg.CALLAZA_p_PrefixNamespace = "CALLAZA";
            bu = sg.CALLAZA_p_Bussiness;
            // xUnit makes a new instance for every test, so this runs before each one.
            pg.FrameworkTables();
        }

        [Fact]
        public void SettingsAreReadInTwoStepsAndTheLicenceIsUpdatedWithItsHistory()
        {
            // The settings table is emptied so that the first read finds no row and UpdateLic has
            // to create the row. Only add-on TS history is removed, so the history read at the end
            // holds just this run's licences.
            Exec("DELETE FROM \"@CALLAZA_NAS\"");
            Exec("DELETE FROM \"@CALLAZA_HLIC\" WHERE \"U_CALLAZA_ADDON\" = 'TS'");
            // Main settings and DF each get exactly one row, and the test reads both back at the
            // end.
            Exec("DELETE FROM \"@CALLAZA_NASX\"; INSERT INTO \"@CALLAZA_NASX\" (\"Code\", \"Name\", \"U_CALLAZA_LIC\") VALUES ('1', '1', 'MAIN')");
            Exec("DELETE FROM \"@CALLAZA_DF\"; INSERT INTO \"@CALLAZA_DF\" (\"Code\", \"Name\", \"U_CALLAZA_ICO\") VALUES ('1', '1', '12345678')");

            Assert.True(bu.CALLAZA_m_ExistLic("CALLAZA_LIC"));
            Assert.False(bu.CALLAZA_m_ExistLic("CALLAZA_NONE"));
            Assert.Equal(0, bu.CALLAZA_m_GetNastavenia().Rows.Count);
            // The quote in L'1 tests that the value survives being written through SQL and read
            // back unchanged.
            bu.CALLAZA_m_UpdateLic("L'1", "CALLAZA_LIC");
            Assert.Equal("L'1", bu.CALLAZA_m_GetNastavenia("CALLAZA_LIC"));
            // The backup is taken between the two updates, so only L'1 goes into history. After
            // two updates the settings table still has a single row, which shows that the second
            // call updated the row and did not insert another.
            bu.CALLAZA_m_BackupOldLicence();
            bu.CALLAZA_m_UpdateLic("L2", "CALLAZA_LIC");
            Assert.Equal("L2", bu.CALLAZA_m_GetNastavenia("CALLAZA_LIC"));
            Assert.Single(pg.Rows("SELECT 1 FROM \"@CALLAZA_NAS\""));
            // A key with no value gives an empty string rather than an error.
            Assert.Equal("", bu.CALLAZA_m_GetNastavenia("CALLAZA_NONE"));
            Assert.Equal("MAIN", bu.CALLAZA_m_GetNastaveniaMain("CALLAZA_LIC"));
            Assert.Equal("12345678", bu.CALLAZA_m_GetNastaveniaDF("CALLAZA_ICO"));

            // The current licence L2 comes first with an empty Kod, so it is read from the
            // settings. The backed-up L'1 follows with the code of its history row.
            DataTable history = bu.CALLAZA_m_GetHistLicences();
            Assert.Equal(new[] { "L2", "L'1" }, history.Rows.Cast<DataRow>().Select(r => r["Licencia"]));
            Assert.Equal("", history.Rows[0]["Kod"]);
            Assert.NotEqual("", history.Rows[1]["Kod"]);
        }

        [Fact]
        public void VersionTablesAreCheckedAndRead()
        {
            // The TS row stores akt as N and tdb as 9. The VDEF rows hold the same kind of data as
            // key/value pairs.
            Exec("DELETE FROM \"@CALLAZA_VER\" WHERE \"Code\" = 'TS'");
            Exec("INSERT INTO \"@CALLAZA_VER\" (\"Code\", \"Name\", \"U_CALLAZA_CODE\", \"U_CALLAZA_VAD\", \"U_CALLAZA_VDB\", \"U_CALLAZA_VSP\", \"U_CALLAZA_VOB\", \"U_CALLAZA_VCL\", \"U_CALLAZA_VCLC\", \"U_CALLAZA_AKT\", \"U_CALLAZA_VUP\", \"U_CALLAZA_TDB\") " +
                "VALUES ('TS', 'TS', 'TS', '2.0', '3', '4', '5', '6', '7', 'N', '8', '9')");
            Exec("DELETE FROM \"@CALLAZA_VDEF\" WHERE \"U_CALLAZA_CODE\" = 'TS'");
            Exec("INSERT INTO \"@CALLAZA_VDEF\" (\"Code\", \"Name\", \"U_CALLAZA_CODE\", \"U_CALLAZA_KEY\", \"U_CALLAZA_VALUE\") VALUES ('TS1', 'TS1', 'TS', 'ad', '1.0'), ('TS2', 'TS2', 'TS', 'db', '2')");
            // The add-on version 2.0 equals U_CALLAZA_VAD, and the TDB file version 9 equals
            // U_CALLAZA_TDB.
            sg.CALLAZA_p_AddOnVersion = "2.0";
            sg.CALLAZA_p_CompanyTDBFileVersion = "9";
            var info = new Hashtable();

            // When the fourth argument is true, akt is reported as Y even though the row holds N,
            // and tdb is Y while 9 equals 9.
            Assert.True(bu.CALLAZA_m_CheckVersionTable88("CALLAZA_VER", "TS", true, ref info));
            Assert.Equal("TS|2.0|3|4|5|6|7|Y|8|Y", Keys(info, "pk ad db sp ob cl clc akt up tdb"));
            // When the fourth argument is false, the stored N comes back.
            Assert.True(bu.CALLAZA_m_CheckVersionTable88("CALLAZA_VER", "TS", false, ref info));
            Assert.Equal("N", info["akt"]);
            // With the TDB version now 10, tdb turns N. With the last argument true, akt reads Y
            // even though the fourth argument is false.
            sg.CALLAZA_p_CompanyTDBFileVersion = "10";
            Assert.True(bu.CALLAZA_m_CheckVersionTable88("CALLAZA_VER", "TS", false, ref info, true));
            Assert.Equal("Y|N", Keys(info, "akt tdb"));
            // The 2007 check fills the same first seven keys plus the stored akt, and sets no tdb.
            Assert.True(bu.CALLAZA_m_CheckVersionTable2007("CALLAZA_VER", "TS", ref info));
            Assert.Equal("TS|2.0|3|4|5|6|7|N", Keys(info, "pk ad db sp ob cl clc akt"));
            // With "2007" the attribute is read from a column of the version row (ob gives VOB,
            // 5). With "2004" it is read from the key/value rows of VDEF (db gives 2).
            Assert.Equal("5", bu.CALLAZA_m_GetVerAttribute("2007", "CALLAZA_VER", "ob"));
            Assert.Equal("2", bu.CALLAZA_m_GetVerAttribute("2004", "CALLAZA_VDEF", "db"));
            // The TS key/value rows become one row whose columns are named after the keys. sp has
            // no row, so it comes back empty.
            DataTable moved = bu.CALLAZA_m_MoveVersionTable2007("CALLAZA_VDEF", "TS");
            Assert.Equal("TS|1.0|2|", moved.Rows[0]["code"] + "|" + moved.Rows[0]["ad"] + "|" + moved.Rows[0]["db"] + "|" + moved.Rows[0]["sp"]);

            // ExistAddonSP is true once a function named after the add-on code TS exists. The
            // finally drops it even when the assert fails, so the next run starts without it.
            Exec("CREATE OR REPLACE FUNCTION \"sp_TS_Exists\"() RETURNS SETOF int LANGUAGE sql AS 'SELECT 1'");
            try
            {
                Assert.True(bu.CALLAZA_m_ExistAddonSP());
            }
            finally
            {
                Exec("DROP FUNCTION \"sp_TS_Exists\"()");
            }

            // No row of the code, a table without the version fields: false, every key empty.
            Assert.Equal(0, bu.CALLAZA_m_MoveVersionTable2007("CALLAZA_VDEF", "XX").Rows.Count);
            Assert.False(bu.CALLAZA_m_CheckVersionTable88("CALLAZA_VER", "XX", true, ref info));
            Assert.False(bu.CALLAZA_m_CheckVersionTable88("CALLAZA_VDEF", "TS", true, ref info));
            Assert.False(bu.CALLAZA_m_CheckVersionTable2007("CALLAZA_VDEF", "TS", ref info));
            // info is the same Hashtable that earlier held the TS values. A failed check therefore
            // empties all eight keys rather than leaving the old ones in place.
            Assert.Equal("|||||||", Keys(info, "pk ad db sp ob cl clc akt"));
        }

        [Fact]
        public void CodeListVersionsCurrenciesBranchesAndUserRefAreRead()
        {
            // A unique segment keeps rows from earlier runs out of the result.
            string segment = PgCompany.Unique("SG");
            bu.CALLAZA_m_UpdateVCLS(segment, "TAB1", "1");
            bu.CALLAZA_m_UpdateVCLS(segment, "TAB1", "2");
            bu.CALLAZA_m_UpdateVCLS(segment, "TAB2", "1");
            // The second update for TAB1 replaces version 1 with 2 rather than adding a row, so
            // each table appears once.
            Assert.Equal(new[] { "TAB1=2", "TAB2=1" }, bu.CALLAZA_m_GetVCLS(segment).Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]));

            // ON CONFLICT DO NOTHING lets reruns insert without failing on currencies that already
            // exist.
            Exec("INSERT INTO \"OCRN\" VALUES ('USD', 'Dollar'), ('EUR', 'Euro') ON CONFLICT DO NOTHING");
            var currencies = bu.CALLAZA_m_GetCurrencies().Cast<string>().ToList();
            Assert.Contains("USD", currencies);
            // Comparing the list with its own ordinal sort shows that the service returns the
            // currencies already sorted.
            Assert.Equal(currencies.OrderBy(c => c, StringComparer.Ordinal), currencies);

            // EnableBranches follows the MltpBrnchs flag in OADM. The test leaves the flag at N.
            Exec("UPDATE \"OADM\" SET \"MltpBrnchs\" = 'Y'");
            Assert.True(bu.CALLAZA_m_EnableBranches());
            Exec("UPDATE \"OADM\" SET \"MltpBrnchs\" = 'N'");
            Assert.False(bu.CALLAZA_m_EnableBranches());

            Assert.Equal(pg.Company.DbUserName, bu.CALLAZA_m_GetUserRef());
        }

        [Fact]
        public void CompanyAndUserInformationIsRead()
        {
            int user = pg.Company.UserSignature;
            // The current user gets a known e-mail and phone. The employee row is replaced, so
            // only one OHEM row belongs to the user.
            Exec("UPDATE \"OUSR\" SET \"eMail\" = 'me@x.sk', \"MobilePhoneNumber\" = '0900' WHERE \"USERID\" = $1", user);
            Exec("DELETE FROM \"OHEM\" WHERE \"userId\" = $1", user);
            Exec("INSERT INTO \"OHEM\" (\"userId\", \"firstName\", \"lastName\") VALUES ($1, 'Jana', 'Nova')", user);

            Assert.Equal(pg.Company.UserName, bu.CALLAZA_m_GetUserName());
            // The out overload is true and gives the name for an existing user id, and false for
            // -1.
            Assert.True(bu.CALLAZA_m_GetUserName(user, out string name));
            Assert.Equal(pg.Company.UserName, name);
            Assert.False(bu.CALLAZA_m_GetUserName(-1, out name));
            Assert.Equal(pg.Company.UserName, bu.CALLAZA_m_GetCurrentUserName());
            Hashtable contact = bu.CALLAZA_m_GetUserContact(user);
            Assert.Equal("me@x.sk|0900", contact["eMail"] + "|" + contact["MobilePhoneNumber"]);
            // The keys are seeded in advance and filled by GetEmployeeInfo. OFFICETEL's "?" is
            // replaced because the inserted employee has no office phone.
            var employee = new Hashtable { { "USERCODE", "" }, { "FIRSTNAME", "" }, { "LASTNAME", "" }, { "OFFICETEL", "?" } };
            bu.CALLAZA_m_GetEmployeeInfo(user, ref employee);
            Assert.Equal(pg.Company.UserName + "|Jana|Nova|", Keys(employee, "USERCODE FIRSTNAME LASTNAME OFFICETEL"));

            Assert.True(bu.CALLAZA_m_ObjectPermission("oInvoices", true));
            Assert.False(bu.CALLAZA_m_ObjectPermission("oUnknown", true));
            string value = "";
            // The value comes back through ref, and the bool says whether the property name was
            // known.
            Assert.True(bu.CALLAZA_m_GetAdminInfo("DecimalSeparator", ref value));
            Assert.Equal(".", value);
            Assert.True(bu.CALLAZA_m_GetAdminInfo("DateTemplate", ref value));
            Assert.Equal("dt_DDMMCCYY", value);
            Assert.False(bu.CALLAZA_m_GetAdminInfo("Unknown", ref value));
            Assert.True(bu.CALLAZA_m_GetCompanyInfo("EnableAccountSegmentation", ref value));
            // A boolean company property comes back as bool.FalseString, that is "False".
            Assert.Equal(bool.FalseString, value);
            Assert.False(bu.CALLAZA_m_GetCompanyInfo("Unknown", ref value));

            // CALLAZA_NAS already exists from the framework tables, so Add fails. The last error
            // is then formatted as ErrorCode and Description.
            UserTablesMD table = pg.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserTables);
            table.TableName = "CALLAZA_NAS";
            Assert.NotEqual(0, table.Add());
            Assert.StartsWith("ErrorCode: -1; Description: ", bu.CALLAZA_m_CompanyGetLastErrorMessage());

            // The values match the test assembly's name, so the attributes are read from the test
            // assembly and not from the library. Product comes back empty.
            Assert.Equal("CALLAZA.Base.Tests", bu.CALLAZA_m_GetAssemblyAttribute("AssemblyName"));
            Assert.Equal("CALLAZA.Base.Tests", bu.CALLAZA_m_GetAssemblyAttribute("Company"));
            Assert.Equal("", bu.CALLAZA_m_GetAssemblyAttribute("Product"));
        }

        [Fact]
        public void UserFieldsTheirIdsNamesAndTheNextKeyAreRead()
        {
            // The array compare checks order as well as content, so the eight fields must come
            // back in this sequence.
            Assert.Equal(new[] { "U_CALLAZA_ADN", "U_CALLAZA_SGM", "U_CALLAZA_USER", "U_CALLAZA_FORM", "U_CALLAZA_SNAME", "U_CALLAZA_COLSC", "U_CALLAZA_COLST", "U_CALLAZA_DFLT" },
                bu.CALLAZA_m_GetUserFields(pg.Company, "CALLAZA_SORT", "CALLAZA", "").ToArray());
            Assert.Equal(new[] { "U_CALLAZA_CODE" }, bu.CALLAZA_m_GetUserFields(pg.Company, "RDOC", "CALLAZA", "OTHER").ToArray());

            int field = bu.CALLAZA_m_GetFieldUID("@CALLAZA_SORT", "U_CALLAZA_USER");
            // The id is the FieldID that CUFD stores under the table name with @ and the alias
            // without U_. An unknown field gives -1.
            Assert.Equal(pg.Rows("SELECT \"FieldID\" FROM \"CUFD\" WHERE \"TableID\" = '@CALLAZA_SORT' AND \"AliasID\" = 'CALLAZA_USER'")[0][0], field);
            Assert.Equal(-1, bu.CALLAZA_m_GetFieldUID("@CALLAZA_SORT", "U_CALLAZA_NONE"));
            // The field name is looked up from the id passed as a string. An id that is not found
            // gives an empty string.
            Assert.Equal("User", bu.CALLAZA_m_GetFieldName("@CALLAZA_SORT", field.ToString()));
            Assert.Equal("", bu.CALLAZA_m_GetFieldName("@CALLAZA_SORT", "999"));

            // The key column of table X_TK is U_X_K.
            string prefix = PgCompany.Unique("CT");
            pg.UserTable(prefix + "_TK", "Keys", Tuple.Create(prefix + "_K", BoFieldTypes.db_Numeric));
            try
            {
                // An empty table gives 1. After keys 7 and 12 the result is 13, that is the
                // highest key plus one and not the row count plus one (which would be 3).
                Assert.Equal("1", bu.CALLAZA_m_GetUserTableNewPrimaryKey(prefix + "_TK"));
                Exec("INSERT INTO \"@" + prefix + "_TK\" VALUES ('a', 'a', 7), ('b', 'b', 12)");
                Assert.Equal("13", bu.CALLAZA_m_GetUserTableNewPrimaryKey(prefix + "_TK"));
            }
            finally
            {
                // The table is dropped even when an assert fails.
                pg.DropUserTable(prefix + "_TK");
            }
        }

        [Fact]
        public void ModulesAreKeptAndOnlyRegisteredOrDemoPermittedOnesAreAllowed()
        {
            string modul = PgCompany.Unique("M");
            // The flag after the semicolon decides the demo case. With the bool that follows the
            // module true, the D module and submodule S (flag Y) pass, while the module itself
            // (flag N) does not.
            sg.CALLAZA_p_Moduls[modul] = "salt;N";
            sg.CALLAZA_p_Moduls[modul + "D"] = "salt;Y";
            sg.CALLAZA_p_SubModuls[modul + ";S"] = "salt;Y";
            Assert.False(bu.CALLAZA_m_IsRegisteredModul(modul));

            // The second call for the same module and empty submodule renames the row to "Module
            // one" instead of adding one. S gets its own row.
            bu.CALLAZA_m_SetModuls(new ArrayList { modul, "", "Module", "Y" });
            bu.CALLAZA_m_SetModuls(new ArrayList { modul, "", "Module one", "Y" });
            bu.CALLAZA_m_SetModuls(new ArrayList { modul, "S", "Sub", "Y" });
            bu.CALLAZA_m_ActiveModuls(new ArrayList { modul, "", "N" });
            // A stored registration string that is not a real registration still leaves the module
            // unregistered.
            bu.CALLAZA_m_RegistryModuls(new ArrayList { modul, "", "not-a-registration" });
            // Rows are ordered by submodule, so the empty one comes before S. S has no
            // registration, which COALESCE turns into an empty field.
            Assert.Equal(new[] { "|Module one|N|not-a-registration|CALLAZA", "S|Sub|Y||CALLAZA" },
                pg.Rows("SELECT \"U_CALLAZA_SUBMODUL\", \"U_CALLAZA_NAME\", \"U_CALLAZA_ACTIVE\", COALESCE(\"U_CALLAZA_REG\", ''), \"U_CALLAZA_NS\" FROM \"@CALLAZA_MODUL\" WHERE \"U_CALLAZA_MODUL\" = $1 ORDER BY 1", modul)
                    .Select(r => string.Join("|", r)));

            Assert.False(bu.CALLAZA_m_IsRegisteredModul(modul));
            Assert.False(bu.CALLAZA_m_IsRegisteredModul(modul, "S"));
            // With the last argument true, the refusal is also shown as a message box, which the
            // stub application records.
            Assert.False(bu.CALLAZA_m_IsPermittedModul(modul, false, true));
            Assert.Equal("This module is not registered or not permitted !", sg.CALLAZA_p_SboApplication.MessageBoxText);
            Assert.False(bu.CALLAZA_m_IsPermittedModul(modul, "S", false, false));
            Assert.False(bu.CALLAZA_m_IsPermittedModul(modul, true, false));
            Assert.True(bu.CALLAZA_m_IsPermittedModul(modul + "D", true, false));
            Assert.True(bu.CALLAZA_m_IsPermittedModul(modul, "S", true, false));
        }

        [Fact]
        public void ReportLayoutsAreRegisteredPerLanguageAndVersionWithTheirMenuEntry()
        {
            string rpt = PgCompany.Unique("R");
            // One folder per language, each with a layout file whose text names the language. Only
            // the SK folder is given to the service, yet the CZ and EN layouts get their own
            // files, so it finds them next to the SK folder.
            string dir = Path.Combine(Path.GetTempPath(), rpt) + Path.DirectorySeparatorChar;
            foreach (string lng in new[] { "SK", "CZ", "EN" })
            {
                Directory.CreateDirectory(dir + lng);
                File.WriteAllText(Path.Combine(dir + lng, rpt + ".rpt"), "layout " + lng);
            }
            sg.CALLAZA_p_RptDirectoryPath = dir + "SK" + Path.DirectorySeparatorChar;
            var result = new ArrayList();
            try
            {
                Assert.True(bu.CALLAZA_m_SetRpts(new ArrayList { rpt, "RCRI", rpt + " SK", rpt + " CZ", rpt + " EN", "1" }, ref result));
                // One result entry is returned per language, in the order SK, CZ, EN.
                Assert.Equal(new[] { rpt + " SK...T", rpt + " CZ...T", rpt + " EN...T" }, result.ToArray());
                // Registering the same version again still succeeds. The query below then finds
                // one row per language and no duplicates.
                Assert.True(bu.CALLAZA_m_SetRpts(new ArrayList { rpt, "RCRI", rpt + " SK", rpt + " CZ", rpt + " EN", "1" }, ref result));
                var layouts = pg.Rows("SELECT \"U_CALLAZA_CODE\", \"DocName\", \"Language\", \"Template\", \"DocCode\" FROM \"RDOC\" WHERE \"U_CALLAZA_CODE\" LIKE $1 ORDER BY 3", rpt + "|%");
                // Each code is the report, language and version joined by bars, and Template holds
                // the file's bytes. The rows are ordered by Language, which puts EN first.
                Assert.Equal(new[] { rpt + "|EN|1|" + rpt + " EN|3|layout EN", rpt + "|CZ|1|" + rpt + " CZ|26|layout CZ", rpt + "|SK|1|" + rpt + " SK|27|layout SK" },
                    layouts.Select(r => r[0] + "|" + r[1] + "|" + r[2] + "|" + System.Text.Encoding.UTF8.GetString((byte[])r[3])));

                sg.CALLAZA_p_RptSAPMenu = true;
                // Of the three names, the menu entry takes Menu EN. Its ObjectKey is the DocCode
                // of the EN layout, the first row read above.
                sg.CALLAZA_p_RptSAPMenus[rpt] = "M" + rpt + "|43520|Menu SK|Menu CZ|Menu EN|1|5";
                Assert.True(bu.CALLAZA_m_ChangeRptSAPMenu());
                Assert.Equal("Menu EN|43520|M" + rpt + "|" + layouts[0][4] + "|5", string.Join("|", pg.Rows("SELECT \"Name\", \"Father\", \"MenuUID\", \"ObjectKey\", \"SortOrder\" FROM \"OCMN\" WHERE \"GUID\" = $1", "M" + rpt)[0]));

                // A new version replaces the layouts, and the menu entry is pointed at the new one.
                Assert.True(bu.CALLAZA_m_SetRpts(new ArrayList { rpt, "RCRI", rpt + " SK", rpt + " CZ", rpt + " EN", "2" }, ref result));
                layouts = pg.Rows("SELECT \"U_CALLAZA_CODE\", \"DocCode\" FROM \"RDOC\" WHERE \"U_CALLAZA_CODE\" LIKE $1 ORDER BY \"Language\"", rpt + "|%");
                // Only version 2 rows remain, three of them, so the version 1 layouts were
                // removed.
                Assert.Equal(new[] { rpt + "|EN|2", rpt + "|CZ|2", rpt + "|SK|2" }, layouts.Select(r => r[0]));
                sg.CALLAZA_p_RptSAPMenus[rpt] = "M" + rpt + "|43520|Menu SK|Menu CZ|Menu EN 2|2|5";
                Assert.True(bu.CALLAZA_m_ChangeRptSAPMenu());
                // Single shows the menu entry was updated in place, with the new EN name and the
                // new layout's DocCode.
                Assert.Equal("Menu EN 2|" + layouts[0][1], string.Join("|", pg.Rows("SELECT \"Name\", \"ObjectKey\" FROM \"OCMN\" WHERE \"GUID\" = $1", "M" + rpt).Single()));
            }
            finally
            {
                // The temporary layout files are removed even when an assert fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SortOrdersAreSavedPerFormAndUserWithOneDefault()
        {
            string form = PgCompany.Unique("F");
            string newSorting = "";
            // The string returned is later handed to CALLAZA_m_GetDataTable. newSorting comes back
            // as the "Define New" entry.
            string vv = bu.m_SortTableGetVV(form, ref newSorting);
            Assert.Equal("Define New", newSorting);
            Assert.True(bu.m_SortTableUpSert(form, "By name", "C1;C2", "Name;Date", true, false, "", out string error), error);
            Assert.True(bu.m_SortTableUpSert(form, "By date", "C2", "Date", true, false, "", out error), error);
            DataTable values = bu.CALLAZA_m_GetDataTable(vv);
            // The Define New entry has Kod 0 and is listed first. The saved orders follow in the
            // order they were saved, and their codes are kept for later calls.
            Assert.Equal(new[] { "0|Define New", "|By name", "|By date" }, values.Rows.Cast<DataRow>().Select(r => (r["Kod"].ToString() == "0" ? "0" : "") + "|" + r["Popis"]));
            string byName = values.Rows[1]["Kod"].ToString(), byDate = values.Rows[2]["Kod"].ToString();

            string name = "", columns = "";
            // In "sort" mode the call is true for an existing name and returns its columns.
            // "rename" is true only for a free name. "add" with a taken name is true and proposes
            // a new name starting "By name_".
            Assert.True(bu.m_SortTableTestName(form, "By name", "sort", ref name, ref columns));
            Assert.Equal("C1;C2", columns);
            Assert.False(bu.m_SortTableTestName(form, "Other", "sort", ref name, ref columns));
            Assert.False(bu.m_SortTableTestName(form, "By name", "rename", ref name, ref columns));
            Assert.True(bu.m_SortTableTestName(form, "Other", "rename", ref name, ref columns));
            Assert.True(bu.m_SortTableTestName(form, "By name", "add", ref name, ref columns));
            Assert.StartsWith("By name_", name);
            string code = "";
            // Asking for columns C2 finds By date, which has exactly those columns. The call
            // returns 1 with its code and name and asks by message box whether to reuse it.
            Assert.Equal(1, bu.m_SortTableTestColsC(form, "C2", ref code, ref name));
            Assert.Equal(byDate + "|By date", code + "|" + name);
            Assert.Equal("A sort order with the same columns already exists:\r\nBy date\r\nDo you want to use it?", sg.CALLAZA_p_SboApplication.MessageBoxText);

            // Before any SetDflt the call gives By date, the later of the two saved orders.
            bu.m_SortTableGetDflt(form, "D", "DC", "DT", ref name, ref columns);
            Assert.Equal("By date|C2", name + "|" + columns);
            Assert.True(bu.m_SortTableSetDflt(form, byName, out error), error);
            bu.m_SortTableGetDflt(form, "D", "DC", "DT", ref name, ref columns);
            Assert.Equal("By name|C1;C2", name + "|" + columns);
            // After this upsert of By name's code, no default is found, and GetDflt hands back its
            // fallback arguments D and DC.
            Assert.True(bu.m_SortTableUpSert(form, "Named", "C3", "Third", false, true, byName, out error), error);
            bu.m_SortTableGetDflt(form, "D", "DC", "DT", ref name, ref columns);
            Assert.Equal("D|DC", name + "|" + columns);

            SAPbouiCOM.Form sortForm = Form(sg.CALLAZA_p_SboApplication);
            bu.m_SortTableBrowse(sortForm, form);
            // m_SortTableBrowse fills the matrix of the form built by Form. Columns 2 to 5 of row
            // 1 are read through each cell's control.
            dynamic matrix = sortForm.Items.Item("CALLAZA_MSort").Specific;
            Assert.Equal(2, matrix.RowCount);
            Assert.Equal("By date|Date|N|C2", string.Join("|", Enumerable.Range(2, 4).Select(c => (string)matrix.Columns.Item(c).Cells.Item(1).Specific.String)));
            Assert.True(bu.m_SortTableDelete(byDate, out error), error);
            // Deleting By date leaves the Define New entry and the one remaining order.
            Assert.Equal(2, bu.CALLAZA_m_GetDataTable(vv).Rows.Count);
        }

        [Fact]
        public void UiHelpersWorkOnTheClientsForms()
        {
            SAPbouiCOM.Application app = sg.CALLAZA_p_SboApplication;
            SAPbouiCOM.Form form = Form(app);
            bu.CALLAZA_m_SetItemValue(form, "CALLAZA_E1", "501000");
            // DetailAccount opens form type 804 in find mode, and the 501000 that SetItemValue put
            // into CALLAZA_E1 arrives in that form's item 13.
            bu.CALLAZA_m_DetailAccount(form, "CALLAZA_N1");
            SAPbouiCOM.Form accounts = app.Forms.GetFormByTypeAndCount(804, 1);
            Assert.Equal(BoFormMode.fm_FIND_MODE, accounts.Mode);
            Assert.Equal("501000", bu.CALLAZA_m_GetItemValue(accounts, "13"));

            // The list names the items to leave enabled, so only CB stays enabled.
            bu.CALLAZA_m_DisableAllItems_X(form, new ArrayList { "CB" });
            Assert.Equal("CB", string.Join(",", form.Items.Cast<SAPbouiCOM.Item>().Where(i => i.Enabled).Select(i => i.UniqueID)));
            // LB stays disabled, while CALLAZA_E1 and the matrix are enabled again.
            bu.CALLAZA_m_EnableAllItems_1(form, "LB");
            Assert.False(form.Items.Item("LB").Enabled);
            bu.CALLAZA_m_EnableItem(form, "LB", false);
            bu.CALLAZA_m_DisableItem(form.UniqueID, "LB");
            // The int overload identifies the form by type, and this type is what Form gives the
            // test's form.
            bu.CALLAZA_m_DisableItem(7001, "CB");
            Assert.Equal("CALLAZA_E1,CALLAZA_MSort", string.Join(",", form.Items.Cast<SAPbouiCOM.Item>().Where(i => i.Enabled).Select(i => i.UniqueID)));
            bu.CALLAZA_m_UnVisibleItem(form, "CB");
            bu.CALLAZA_m_UnVisibleItem(form.UniqueID, "LB");
            Assert.False(form.Items.Item("CB").Visible || form.Items.Item("LB").Visible);
            bu.CALLAZA_m_VisibleItem(form, "CB");
            Assert.True(form.Items.Item("CB").Visible);
            bu.CALLAZA_m_SetFocus(7001, "CALLAZA_E1");
            // The throw follows the SetFocus. DisableAllItems_X disabled the same item without
            // error before it had the focus.
            Assert.Throws<Exception>(() => bu.CALLAZA_m_DisableItem(form, "CALLAZA_E1"));

            bu.CALLAZA_m_LinkToBObject(form, "LB", (BoLinkedObject)2, "2");
            Assert.Equal("2", form.Items.Item("LB").Specific.LinkedObjectType);
            // LB is linked to CALLAZA_E1 in the form XML, so its value is the 501000 set earlier.
            Assert.Equal("501000", bu.CALLAZA_m_GetItemValueOfLinkedButton(form, "LB"));
            bu.CALLAZA_m_PridajHodnotuCB(form, "CB", "A", "Alpha");
            Assert.Equal(1, form.Items.Item("CB").Specific.ValidValues.Count);
            Assert.False(bu.CALLAZA_m_JeZatvorenyFormular(form.UniqueID));
            Assert.True(bu.CALLAZA_m_JeZatvorenyFormular("NOFORM"));
            dynamic matrix = form.Items.Item("CALLAZA_MSort").Specific;
            matrix.AddRow();
            // A freshly added row is not selected until SelectRow. The second call goes through
            // the form-uid overload.
            Assert.False(bu.CALLAZA_m_JeVybratyRiadokMatice(form, "CALLAZA_MSort"));
            matrix.SelectRow(1, true, false);
            Assert.True(bu.CALLAZA_m_JeVybratyRiadokMatice(form.UniqueID, "CALLAZA_MSort"));
        }

        [Fact]
        public void TextDateAndNumberUtilitiesConvert()
        {
            // 42 is padded to 5 characters as 00042. 123456 is already longer than 4, so it is
            // returned whole rather than cut.
            Assert.Equal("00042", bu.CALLAZA_m_DoplnNaPocetZnakov("42", 5));
            Assert.Equal("123456", bu.CALLAZA_m_DoplnNaPocetZnakov(123456, 4));
            // 930 is read as hours 9 and minutes 30.
            Assert.Equal("09:30", bu.CALLAZA_m_PremenCasIntNaString(930));
            // A listed code after the number is removed. Without a list, a leading EUR is removed
            // and the sign and grouping are kept.
            Assert.Equal("100", bu.CALLAZA_m_OdstranKodMeny("100 EUR", new ArrayList { "USD", "EUR" }));
            Assert.Equal("-1,234.50", bu.CALLAZA_m_OdstranKodMeny("EUR -1,234.50"));
            // The sum keeps the two decimals of the first operand: 5.00 plus 1 gives 6.00.
            Assert.Equal("6.00", bu.CALLAZA_m_SpocitajDvaStringyFormatDatovy("5.00", "1"));
            Assert.Equal("3.5", bu.CALLAZA_m_OdcitajDvaDecimale("5", "1.5"));
            // Both dd.MM.yy and ddMMyy become yyyyMMdd. An empty string gives the unquoted NULL.
            Assert.Equal("20130201", bu.CALLAZA_m_StringToDate("01.02.13"));
            Assert.Equal("'20130201'", bu.CALLAZA_m_StringToDateSUvodzovkami("010213"));
            Assert.Equal("NULL", bu.CALLAZA_m_StringToDateSUvodzovkami(""));
            // Halves round away from zero, 2.5 to 3 and -2.5 to -3, where banker's rounding would
            // give 2 and -2. 1.235 at 2 digits gives 1.24. Negative digits round to the left of
            // the point: 1234 at -2 gives 1200.
            Assert.Equal(new[] { 3m, -3m, 1.24m, 1.23m, 1200m }, new[] { bu.CALLAZA_m_ZaokruhliMatematicky(2.5m, 0), bu.CALLAZA_m_ZaokruhliMatematicky(-2.5m, 0),
                bu.CALLAZA_m_ZaokruhliMatematicky(1.235m, 2), bu.CALLAZA_m_ZaokruhliMatematicky(1.234m, 2), bu.CALLAZA_m_ZaokruhliMatematicky(1234m, -2) });
            bu.CALLAZA_m_RozdelCisloDecimal("12.50", out string whole, out string fraction);
            Assert.Equal("12|50", whole + "|" + fraction);
            // Without a decimal point the fraction part is empty.
            bu.CALLAZA_m_RozdelCisloDecimal("12", out whole, out fraction);
            Assert.Equal("12|", whole + "|" + fraction);
            // An empty code page strips the diacritics. With 852 the character is recoded instead.
            Assert.Equal("Zlty kon", bu.CALLAZA_m_PrekodujRetazec("Žltý kôň", "", false));
            Assert.Equal("\u009F", bu.CALLAZA_m_PrekodujRetazec("č", "852", false));
            // The last day carries a four-digit year, the first day a two-digit one.
            Assert.Equal("31.12." + DateTime.Now.Year, bu.CALLAZA_m_VratPoslednyDenVRoku());
            Assert.Equal("01.01." + DateTime.Now.ToString("yy"), bu.CALLAZA_m_VratPrvyDenVRoku());
            Assert.Matches(@"^\d{4}\.\d{2}\.\d{2}$", bu.CALLAZA_m_GetDate());
            Assert.Matches(@"^\d{4}$", bu.CALLAZA_m_GetTime(false));
        }

        /// <summary>
        /// A form of type 7001: an edit field, a combo, a linked button and the sort-order matrix
        /// (a row-number column and five columns bound to user data sources).
        /// </summary>
        private static SAPbouiCOM.Form Form(SAPbouiCOM.Application app)
        {
            // The unique uid keeps this form apart from forms that other tests built in the same
            // client.
            string uid = PgCompany.Unique("F");
            string sources = string.Concat(Enumerable.Range(0, 6).Select(i => "<datasource uid=\"U" + i + "\" type=\"9\" size=\"254\"/>"));
            // Each column is bound with an empty table and an alias U0 to U5. That is the case the
            // stub matrix treats as a user-data-source column, so AddRow and SetLineData fill its
            // cells from U0 to U5.
            string columns = string.Concat(Enumerable.Range(0, 6).Select(i => "<column uid=\"C" + i + "\"><databind databound=\"1\" table=\"\" alias=\"U" + i + "\"/></column>"));
            string xml = "<Application><forms><action type=\"add\"><form uid=\"" + uid + "\" FormType=\"7001\" visible=\"1\">"
                + "<datasources><userdatasources><action type=\"add\">" + sources + "</action></userdatasources></datasources><items><action type=\"add\">"
                + "<item uid=\"CALLAZA_E1\" type=\"16\"/><item uid=\"CB\" type=\"113\"/><item uid=\"LB\" type=\"116\" linkto=\"CALLAZA_E1\"/>"
                + "<item uid=\"CALLAZA_MSort\" type=\"127\"><specific><columns><action type=\"add\">" + columns + "</action></columns></specific></item>"
                + "</action></items></form></action></forms></Application>";
            // The client builds the form from the batch XML, after which it is looked up by its
            // uid.
            app.LoadBatchActions(ref xml);
            return app.Forms.Item(uid);
        }

        private static string Keys(Hashtable table, string keys)
        {
            // Keys that are missing from the table are joined as empty fields. For example, "akt
            // tdb" gives "Y|N".
            return string.Join("|", keys.Split(' ').Select(k => table[k]));
        }

        private void Exec(string sql, params object[] values)
        {
            // $1 and the following placeholders take the values in order. Any rows returned are
            // discarded.
            pg.Rows(sql, values);
        }
    }
}
