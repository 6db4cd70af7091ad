/*
 * Drives the upgrade jobs CALLAZA_DBGenerSQL, CALLAZA_CodeListSQL and CALLAZA_UdfProcessor against
 * PostgreSQL, using packages read from the Upgrade folder beside the test binaries, and reads the
 * results back with SQL. Every job writes to one StreamWriter over a MemoryStream, passed by ref,
 * which Log flushes and decodes. Each job reports progress through events and a ref counter. The
 * constructor and Dispose both call Drop, so each test starts and ends without the CT8_ and CT9_
 * tables, rows and functions that the packages create.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.CodeListSql;
using CALLAZA.Base.DBGenerSql;
using CALLAZA.Base.UdfProcessor;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// The upgrade jobs with the packages in Upgrade/ (prefix CT8_), read back with SQL.
    /// </summary>
    [Collection("PostgreSQL")]
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// Ends in a directory separator, so file names can be appended by plain concatenation.
        /// </summary>
        private static readonly string Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Upgrade") + Path.DirectorySeparatorChar;
        private readonly PgCompany pg;
        /// <summary>
        /// Collects everything the jobs log during one test; Log decodes it.
        /// </summary>
        private readonly MemoryStream logStream = new MemoryStream();
        /// <summary>
        /// Not readonly, because the job constructors take it by ref.
        /// </summary>
        private StreamWriter log;

        public UpgradeTests(PgCompany pg)
        {
            this.pg = pg;
            log = new StreamWriter(logStream);
            // Clears leftovers of an earlier failed run before the test starts, since the database
            // is shared.
            Drop();
        }

        public void Dispose()
        {
            Drop();
        }

        [Fact]
        public void DBGenerSqlCreatesThenUpdatesTablesFieldsSqlObjectsObjectsAndPermissions()
        {
            var segment = Segment();
            var generator = Generator(segment);
            var events = new List<DBGenerSql.CALLAZA_InsertingEventArgs>();
            // Events are kept to check the progress values and messages after the jobs have run.
            generator.callaza_Inserting += (sender, e) => events.Add(e);
            var company = Package("company.xml");
            // Each job reads its own key: COMPANY_DS for tables and fields, SP_DS for SQL objects,
            // OB_DS for objects and UP_DS for permissions.
            var ht = new Hashtable { ["COMPANY_DS"] = company, ["SP_DS"] = Package("sql.xml"), ["OB_DS"] = Package("objects.xml"), ["UP_DS"] = Package("permissions.xml") };
            // One counter, carried by ref through all four calls, so progress values keep rising
            // from job to job.
            int count = 0;

            Assert.True(generator.CALLAZA_m_DBGenerCompany(ht, 20, ref count));
            Assert.True(generator.CALLAZA_m_DBGenerStoredProcedures(ht, 20, ref count, out string error), error);
            Assert.True(generator.CALLAZA_m_DBGenerObjects(ht, 20, ref count));
            Assert.True(generator.CALLAZA_m_DBGenerPermission(ht, 20, ref count));

            // Descriptions come from the SK columns because Segment sets the messages language to
            // SK; the EN test below gets Header instead.
            Assert.Equal(new object[] { "Hlavicka", 3 }, pg.Rows("SELECT \"TableDescription\", \"TableType\" FROM \"OUTB\" WHERE \"TableName\" = 'CT8_TAB1'").Single());
            // CT8_SKIP is in the package but is not created.
            Assert.Empty(pg.Rows("SELECT 1 FROM \"OUTB\" WHERE \"TableName\" = 'CT8_SKIP'"));
            Assert.Equal(new[] { "CT8_F1 Druh 0 10 A", "CT8_F2 Suma 4 " }, Fields("@CT8_TAB1"));
            // The physical varchar length follows the declared size of 10.
            Assert.Equal(10, ColumnSize("@CT8_TAB1", "U_CT8_F1"));
            Assert.Equal(42, pg.Rows("SELECT ct8_double(21)").Single()[0]);
            Assert.Empty(pg.Rows("SELECT * FROM ct8_codes()"));
            Assert.Single(pg.Rows("SELECT 1 FROM pg_indexes WHERE indexname = 'ct8_tab1_f1'"));
            Assert.Empty(pg.Rows("SELECT * FROM ct8_v_tab1"));
            Assert.Equal(new object[] { "Objekt", "CT8_TAB1", "Y", "CT8_OBJ_M", "Objekt", 43520, 5, "Y", "<form uid=\"CT8\"/>" },
                pg.Rows("SELECT \"Name\", \"TableName\", \"CanFind\", \"MenuUID\", \"MenuCaption\", \"FatherMenuID\", \"Position\", \"UseUniqueFormType\", \"NewFormSrf\" FROM \"OUDO\" WHERE \"Code\" = 'CT8_OBJ'").Single());
            // Object lines via Lines: the child table, two UDO2 columns, the form column in UDO3
            // and the child column in UDO4.
            Assert.Equal(new object[] { "CT8_TAB1L", "Code Kod", "U_CT8_F1 Druh", "Code Code N", "U_CT8_L1 Riadok Y Y 2" }, Lines());
            Assert.Equal(new[] { "CT8_OBJ Objekt CT8_ROOT 0", "CT8_ROOT Doplnok  1" },
                pg.Rows("SELECT \"PermissionID\" || ' ' || \"Name\" || ' ' || \"ParentID\" || ' ' || \"Options\" FROM \"OUPT\" WHERE \"PermissionID\" LIKE 'CT8%' ORDER BY 1").Select(r => r[0]));
            // One tick a row, but none for the rows that CLCreateSK skips (CT8_SKIP, CT8_F3).
            Assert.Equal(21, count);
            // Progress values run from 1 to 21 without gaps, one event per counted tick.
            Assert.Equal(Enumerable.Range(1, 21), events.Select(e => (int)e.CALLAZA_p_InsertingProgressCurrentValue));
            // Names are padded with dots to the width of 30 and followed by a tab and the status:
            // CT8_TAB1.U_CT8_F1 has 17 characters, so it gets 13 dots.
            Assert.Contains("\r\nCT8_TAB1.U_CT8_F1.............\t..... OK\nCT8_TAB1.U_CT8_F2.............\t..... OK", Log());
            // Index 18 is the nineteenth event, the object step, whose message is the padded code
            // and OK.
            Assert.Equal("CT8_OBJ.......................\t..... OK", events[18].CALLAZA_p_InsertingCurrentMessage);

            // The next release: a new description, a grown field, the SQL objects made again, the object updated.
            company.Tables["Table"].Rows[0]["DescriptionSK"] = "Hlavicka 2";
            company.Tables["Column"].Rows[0]["Size"] = "20";
            DataRow line = company.Tables["Column"].Select("Name = 'CT8_L1'")[0];
            line["DescriptionSK"] = "Riadok X";
            // The line field's new description and smaller size are not applied. The log says
            // NOTMOD, and its description stays Riadok with size 11.
            line["Size"] = "5";
            ((DataSet)ht["OB_DS"]).Tables["Object"].Rows[0]["NameSK"] = "Objekt 2";
            // Permissions are not run again; the counter simply continues from 21.
            Assert.True(generator.CALLAZA_m_DBGenerCompany(ht, 20, ref count));
            Assert.True(generator.CALLAZA_m_DBGenerStoredProcedures(ht, 20, ref count, out error), error);
            Assert.True(generator.CALLAZA_m_DBGenerObjects(ht, 20, ref count));

            Assert.Equal("Hlavicka 2", pg.Rows("SELECT \"TableDescription\" FROM \"OUTB\" WHERE \"TableName\" = 'CT8_TAB1'").Single()[0]);
            Assert.Equal("CT8_F1 Druh 0 20 A", Fields("@CT8_TAB1")[0]);
            Assert.Equal(20, ColumnSize("@CT8_TAB1", "U_CT8_F1"));
            Assert.Equal("Objekt 2", pg.Rows("SELECT \"Name\" FROM \"OUDO\" WHERE \"Code\" = 'CT8_OBJ'").Single()[0]);
            Assert.Equal(new object[] { "CT8_TAB1L", "Code Kod", "U_CT8_F1 Druh", "Code Code N", "U_CT8_L1 Riadok Y Y 2" }, Lines());
            // MOD marks a table or field that was updated, and NOTMOD one that was left as it was.
            Assert.Contains("CT8_TAB1......................\t..... MOD", Log());
            Assert.Contains("CT8_TAB1.U_CT8_F1.............\t..... MOD", Log());
            Assert.Contains("CT8_TAB1L.U_CT8_L1............\t..... NOTMOD", Log());
            Assert.Equal(new[] { "CT8_L1 Riadok 2 11 " }, Fields("@CT8_TAB1L"));
            // Distinct and sorted, so the check does not depend on how often, or in which order,
            // each SQL object was reported over both runs.
            Assert.Equal(new[] { "ct8_codes", "ct8_double", "ct8_tab1_f1", "ct8_v_tab1" }, events.Where(e => e.CALLAZA_p_InsertingCurrentObject.StartsWith("ct8")).Select(e => e.CALLAZA_p_InsertingCurrentObject).Distinct().OrderBy(n => n));
        }

        [Fact]
        public void CodeListSqlDeletesAndImportsKeepingMarkedRowsAndSkippingCurrentVersions()
        {
            var segment = Segment();
            // Needs the framework tables, including the code-list version table, plus the tables
            // of company.xml.
            CreateTables(segment);
            // Row A is marked DFD and row C PKG. The delete below removes only PKG rows, so A
            // survives and C is gone.
            pg.Rows("INSERT INTO \"@CT8_TKIND\" (\"Code\", \"Name\", \"U_CT8_KIND\", \"U_CT8_CALLAZA\") VALUES ('A', 'Mine', 'A', 'DFD'), ('C', 'Old', 'C', 'PKG')");
            pg.Rows("INSERT INTO \"@CT8_TSORT\" (\"Code\", \"Name\", \"U_CT8_SORT\") VALUES ('T', 'Kept', 'T')");
            // Records version 2 for both tables in segment TS. That version table is then read
            // into CL_VCLSDT below.
            segment.CALLAZA_p_Bussiness.CALLAZA_m_UpdateVCLS("TS", "CT8_TSORT", "2");
            segment.CALLAZA_p_Bussiness.CALLAZA_m_UpdateVCLS("TS", "CT8_TKIND", "2");
            // Width 20 sets the dot padding: CT8_TKIND has 9 characters and gets 11 dots.
            var codeList = new CALLAZA_CodeListSQL(segment, pg.Company, ref log) { CALLAZA_p_GenOK = "OK", CALLAZA_p_GenChyba = "ERR", CALLAZA_p_ProcessMessageWidth = 20 };
            var deleted = new List<string>();
            var inserted = new List<string>();
            codeList.callaza_Deleting += (sender, e) => deleted.Add(e.CALLAZA_p_DeletingCurrentObject + " " + e.CALLAZA_p_DeletingProgressCurrentValue);
            codeList.callaza_Inserting += (sender, e) => inserted.Add(e.CALLAZA_p_InsertingCurrentObject + " " + e.CALLAZA_p_InsertingProgressCurrentValue + " " + e.CALLAZA_p_InsertingTableCurrentRow + "/" + e.CALLAZA_p_InsertingTableRowsCount);
            // The job also writes CL_VCLSAL, the names of the lists it worked on, back into this
            // Hashtable.
            var ht = new Hashtable { ["CL_XSD"] = Dir + "cl.xsd", ["CL_XML"] = Dir + "cl.xml", ["MAIN"] = false, ["CL_VCLSDT"] = segment.CALLAZA_p_Bussiness.CALLAZA_m_GetVCLS("TS") };
            int count = 0;

            // Removes the PKG rows of the lists that will be imported; @CT8_TSORT keeps its row.
            Assert.True(codeList.CALLAZA_m_DeleteCodeListFromSQL(ht, "U_CT8_CALLAZA", "PKG", 5, ref count));
            Assert.True(codeList.CALLAZA_m_InsertCodeListToSQL(ht, 5, ref count));

            // CT8_TSORT is absent because its recorded version 2 is not replaced.
            Assert.Equal(new[] { "CT8_TKIND", "CT8_TKIND_2" }, ((ArrayList)ht["CL_VCLSAL"]).Cast<string>());
            // CT8_TKIND_2 fills @CT8_TKIND too: its row is looked up in the column U_CT8_KIND.
            Assert.Equal(new[] { "A Mine A DFD", "B O'Neil B PKG 1.500000 2024-01-31", "D Delta D PKG" },
                pg.Rows("SELECT concat_ws(' ', \"Code\", \"Name\", \"U_CT8_KIND\", \"U_CT8_CALLAZA\", \"U_CT8_RATE\", \"U_CT8_VALID\") FROM \"@CT8_TKIND\" ORDER BY \"Code\"").Select(r => r[0]));
            Assert.Equal("T", pg.Rows("SELECT string_agg(\"Code\", ',') FROM \"@CT8_TSORT\"").Single()[0]);
            // Versions after the run: CT8_TKIND moves from 2 to 3, CT8_TKIND_2 gets 1, and
            // CT8_TSORT stays at 2.
            Assert.Equal(new[] { "CT8_TKIND 3", "CT8_TKIND_2 1", "CT8_TSORT 2" }, pg.Rows("SELECT \"U_CALLAZA_TABCL\" || ' ' || \"U_CALLAZA_VCL\" FROM \"@CALLAZA_V_CLS\" WHERE \"U_CALLAZA_SG\" = 'TS' AND \"U_CALLAZA_TABCL\" LIKE 'CT8%' ORDER BY 1").Select(r => r[0]));
            // Both calls share the counter, so the delete events carry 3 and 4 and the insert
            // events continue at 5 and 6.
            Assert.Equal(new[] { "CT8_TKIND 3", "CT8_TKIND_2 4" }, deleted);
            // Each insert event also gives the row within its list and that list's row count: two
            // rows for CT8_TKIND and one for CT8_TKIND_2.
            Assert.Equal(new[] { "CT8_TKIND 5 1/2", "CT8_TKIND_2 6 1/1" }, inserted);
            Assert.Contains("CT8_TKIND...........\t..... OK", Log());
            // Row-level log lines name the list and the row number, padded to the same width.
            Assert.Contains("CT8_TKIND : 1.......\t..... OK", Log());
        }

        [Fact]
        public void UdfProcessorSetsValidValuesQueriesAndSearchesThenRemovesThem()
        {
            var segment = Segment();
            CreateTables(segment);
            // The processor takes the business object rather than the company, and writes to the
            // same log.
            var processor = new CALLAZA_UdfProcessor(segment.CALLAZA_p_Bussiness, ref log) { CALLAZA_p_GenOK = "OK", CALLAZA_p_GenChyba = "ERR", CALLAZA_p_ProcessMessageWidth = 20 };
            var events = new List<string>();
            processor.callaza_Inserting += (sender, e) => events.Add(e.CALLAZA_p_InsertingProgressCurrentValue + " " + e.CALLAZA_p_InsertingCurrentObject + " | " + e.CALLAZA_p_InsertingCurrentMessage);
            var ht = new Hashtable { ["CL_UDFXML"] = Dir + "udf.xml", ["CL_UDFXSD"] = Dir + "udf.xsd" };
            int count = 0;

            Assert.True(processor.CALLAZA_m_StartUdfProcessing(ht, 3, ref count));

            // Valid values of U_CT8_F1 in index order: A with Alpha, then the table name with its
            // description.
            Assert.Equal(new[] { "A Alpha", "CT8_TAB1 Hlavicka" }, pg.Rows("SELECT u.\"Value\" || ' ' || u.\"Description\" FROM \"UFD1\" u JOIN \"CUFD\" c ON c.\"TableID\" = u.\"TableID\" AND c.\"FieldID\" = u.\"FieldID\" WHERE c.\"TableID\" = '@CT8_TAB1' AND c.\"AliasID\" = 'CT8_F1' ORDER BY u.\"IndexID\"").Select(r => r[0]));
            var category = pg.Rows("SELECT \"CategoryId\", \"Name\", \"Permissions\" FROM \"OQCN\" WHERE \"U_CALLAZA_CODE\" = 'CT8QRY0'").Single();
            Assert.Equal(new object[] { "CT8 queries", "YYYYYYYYYYYYYYYYYYYY" }, category.Skip(1));
            // Rows takes $1 parameters after the SQL; category[0] is the CategoryId found above.
            var queries = pg.Rows("SELECT \"IntrnalKey\", \"U_CALLAZA_CODE\", \"QName\", \"Query\" FROM \"OUQR\" WHERE \"QCategory\" = $1 ORDER BY 2", category[0]);
            Assert.Equal(new[] { "CT8QRY01 Kinds (CALLAZA_TESTS)", "CT8QRY02 Kinds" }, queries.Select(q => q[1] + " " + q[2]));
            // The second search row's form id is derived in SQL from the table's TblNum, so the
            // expectation follows whatever number the table received.
            int form = (int)pg.Rows("SELECT \"TblNum\" + 11000 FROM \"OUTB\" WHERE \"TableName\" = 'CT8_TAB1'").Single()[0];
            // Both search rows point at queries[1], CT8QRY02, since the queries are ordered by
            // code.
            Assert.Equal(new[] { "134 U_CT8_F1 -1 1 Y Y U_CT8_F2 N " + queries[1][0], form + " U_CT8_F1 -1 1 Y Y U_CT8_F2 N " + queries[1][0] },
                Searches());
            Assert.Equal(3, count);
            // Messages shorter than 20 are padded with dots; the one with the query name is longer
            // and keeps its full text without dots.
            Assert.Equal(new[] { "1 CT8_TAB1.U_CT8_F1 | CT8_TAB1.U_CT8_F1...\t..... OK", "2 CT8_TAB1.U_CT8_F1:Kinds (CT8QRY02) | CT8_TAB1.U_CT8_F1:Kinds (CT8QRY02)\t..... OK", "3 Kinds (CT8QRY01) | Kinds (CT8QRY01)....\t..... OK" }, events);

            // A second package removes what the first one set up.
            ht["CL_UDFXML"] = Dir + "udf-remove.xml";
            Assert.True(processor.CALLAZA_m_StartUdfProcessing(ht, 2, ref count));

            Assert.Empty(pg.Rows("SELECT 1 FROM \"OUQR\" WHERE \"U_CALLAZA_CODE\" LIKE 'CT8%'"));
            Assert.Empty(Searches());
            // The queries and the searches are removed, but the category itself stays.
            Assert.Single(pg.Rows("SELECT 1 FROM \"OQCN\" WHERE \"U_CALLAZA_CODE\" = 'CT8QRY0'"));
        }

        [Fact]
        public void OnlyNamesHoldingOneOfThePrefixesAreCreated()
        {
            var segment = Segment();
            // A second prefix. XX_CT starts with neither CT8_ nor CT9_, so it is not created.
            segment.CALLAZA_p_PrefixNamespace2 = "CT9_";
            var generator = Generator(segment);
            var ht = new Hashtable
            {
                ["COMPANY_DS"] = Xml("<DataBase><Table><Name>CT9_NEW</Name><Description>New</Description><Column><Name>CT9_F</Name><Description>F</Description>" +
                    "<BoFieldType>db_Alpha</BoFieldType><BoFldSubType></BoFldSubType><Size>5</Size></Column></Table><Table><Name>XX_CT</Name><Description>Other</Description></Table></DataBase>"),
                ["UP_DS"] = Xml("<Permissions><Permission><PermissionID>CT9_P</PermissionID><Name>P</Name><Options>bou_FullNone</Options><ParentID></ParentID><lng>SK</lng><level>1</level></Permission>" +
                    "<Permission><PermissionID>XX_CT</PermissionID><Name>X</Name><Options>bou_FullNone</Options><ParentID></ParentID><lng>SK</lng><level>1</level></Permission></Permissions>"),
            };
            int count = 0;

            Assert.True(generator.CALLAZA_m_DBGenerCompany(ht, 3, ref count));
            Assert.True(generator.CALLAZA_m_DBGenerPermission(ht, 5, ref count));

            // Only CT9_NEW reaches OUTB; XX_CT was skipped.
            Assert.Equal(new[] { "CT9_NEW" }, pg.Rows("SELECT \"TableName\" FROM \"OUTB\" WHERE \"TableName\" IN ('CT9_NEW', 'XX_CT')").Select(r => r[0]));
            Assert.Equal(new[] { "CT9_F F 0 5 " }, Fields("@CT9_NEW"));
            Assert.Equal(new[] { "CT9_P" }, pg.Rows("SELECT \"PermissionID\" FROM \"OUPT\" WHERE \"PermissionID\" IN ('CT9_P', 'XX_CT')").Select(r => r[0]));
            // The skipped name is logged under the EXIST status text.
            Assert.Contains("XX_CT.........................\t..... EXIST", Log());
            Assert.Equal(5, count);
        }

        [Fact]
        public void AFailingSqlObjectStopsItsKindAndTicksOnceWhileSkippedRowsDoNot()
        {
            var segment = Segment();
            var generator = Generator(segment);
            var events = new List<string>();
            generator.callaza_Inserting += (sender, e) => events.Add(e.CALLAZA_p_InsertingProgressCurrentValue + " " + e.CALLAZA_p_InsertingCurrentMessage);
            // ct8_one is marked CLCreateSK No and gets no tick. ct8_v_bad refers to a missing
            // relation and fails, so the view kind stops and ct8_v_tab1 is not made.
            var ht = new Hashtable
            {
                ["SP_DS"] = Xml("<StoredProcedures><function uid=\"2\"><name>ct8_two</name><content>CREATE FUNCTION ct8_two() RETURNS int LANGUAGE sql AS 'SELECT 2'</content></function>" +
                    "<function uid=\"1\"><name>ct8_one</name><content>CREATE FUNCTION ct8_one() RETURNS int LANGUAGE sql AS 'SELECT 1'</content><CLCreateSK>No</CLCreateSK></function>" +
                    "<view uid=\"1\"><name>ct8_v_bad</name><content>CREATE VIEW ct8_v_bad AS SELECT * FROM ct8_nosuch</content></view>" +
                    "<view uid=\"2\"><name>ct8_v_tab1</name><content>CREATE VIEW ct8_v_tab1 AS SELECT 1 AS one</content></view></StoredProcedures>"),
            };
            int count = 0;

            Assert.False(generator.CALLAZA_m_DBGenerStoredProcedures(ht, 3, ref count, out string error));

            // One query checks that ct8_two exists and returns 2, and that none of ct8_one,
            // ct8_v_bad and ct8_v_tab1 exists; COUNT gives bigint, hence 0L.
            Assert.Equal(new object[] { 2, 0L }, pg.Rows("SELECT ct8_two(), (SELECT COUNT(*) FROM pg_proc WHERE proname = 'ct8_one') + (SELECT COUNT(*) FROM pg_views WHERE viewname IN ('ct8_v_bad', 'ct8_v_tab1'))").Single());
            // The failing view still takes one tick, logged as ERR.
            Assert.Equal(new[] { "1 ct8_two.......................\t..... OK", "2 ct8_v_bad.....................\t..... ERR" }, events);
            Assert.StartsWith("CreateDBObject ::(V) ", error);
            Assert.Contains("ct8_nosuch", error);
            // The job shows the same error text in the application's message box.
            Assert.Equal(error, segment.CALLAZA_p_SboApplication.MessageBoxText);
        }

        [Fact]
        public void WithoutColumnsOfTheMessagesLanguageTheBaseColumnsAndItsPermissionRowsAreUsed()
        {
            var segment = Segment();
            // With EN, the expected texts are the base ones: Header for Hlavicka, Kind for Druh,
            // Line for Riadok, Add-on for Doplnok.
            segment.CALLAZA_p_MessagesLng = "EN";
            var generator = Generator(segment);
            var ht = new Hashtable { ["COMPANY_DS"] = Package("company.xml"), ["OB_DS"] = Package("objects.xml"), ["UP_DS"] = Package("permissions.xml") };
            int count = 0;

            Assert.True(generator.CALLAZA_m_DBGenerCompany(ht, 0, ref count));
            Assert.True(generator.CALLAZA_m_DBGenerObjects(ht, 0, ref count));
            Assert.True(generator.CALLAZA_m_DBGenerPermission(ht, 0, ref count));

            Assert.Equal("Header", pg.Rows("SELECT \"TableDescription\" FROM \"OUTB\" WHERE \"TableName\" = 'CT8_TAB1'").Single()[0]);
            Assert.Equal("CT8_F1 Kind 0 10 A", Fields("@CT8_TAB1")[0]);
            Assert.Equal(new object[] { "Object", "Object" }, pg.Rows("SELECT \"Name\", \"MenuCaption\" FROM \"OUDO\" WHERE \"Code\" = 'CT8_OBJ'").Single());
            Assert.Equal(new object[] { "CT8_TAB1L", "Code Code", "U_CT8_F1 Kind", "Code Code N", "U_CT8_L1 Line Y Y 2" }, Lines());
            // Only the root permission appears, under its base-language name.
            Assert.Equal(new[] { "CT8_ROOT Add-on" }, pg.Rows("SELECT \"PermissionID\" || ' ' || \"Name\" FROM \"OUPT\" WHERE \"PermissionID\" LIKE 'CT8%'").Select(r => r[0]));
        }

        [Fact]
        public void CancelStopsEachJobBeforeItsNextItem()
        {
            var segment = Segment();
            CreateTables(segment);
            var generator = Generator(segment);
            // Each handler sets the cancel flag at the first progress event, so each job stops
            // before its next item.
            generator.callaza_Inserting += (sender, e) => generator.CALLAZA_p_Storno = true;
            var codeList = new CALLAZA_CodeListSQL(segment, pg.Company, ref log) { CALLAZA_p_GenStorno = "STORNO CL" };
            codeList.callaza_Deleting += (sender, e) => codeList.CALLAZA_p_Storno = true;
            var processor = new CALLAZA_UdfProcessor(segment.CALLAZA_p_Bussiness, ref log) { CALLAZA_p_GenStorno = "STORNO UDF" };
            processor.callaza_Inserting += (sender, e) => processor.CALLAZA_p_Storno = true;
            pg.Rows("INSERT INTO \"@CT8_TKIND\" (\"Code\", \"Name\") VALUES ('K', 'K'); INSERT INTO \"@CT8_TSORT\" (\"Code\", \"Name\") VALUES ('S', 'S')");
            // All three jobs read their inputs from this one Hashtable.
            var ht = new Hashtable { ["UP_DS"] = Package("permissions.xml"), ["CL_XSD"] = Dir + "cl.xsd", ["CL_XML"] = Dir + "cl.xml", ["MAIN"] = true, ["CL_UDFXML"] = Dir + "udf.xml", ["CL_UDFXSD"] = Dir + "udf.xsd" };
            int count = 0;

            // Only CT8_ROOT is created before the cancel takes effect; the job returns false and
            // shows its cancel text.
            Assert.False(generator.CALLAZA_m_DBGenerPermission(ht, 2, ref count));
            Assert.Equal(new[] { "CT8_ROOT" }, pg.Rows("SELECT \"PermissionID\" FROM \"OUPT\" WHERE \"PermissionID\" LIKE 'CT8%'").Select(r => r[0]));
            Assert.Equal("STORNO", segment.CALLAZA_p_SboApplication.MessageBoxText);

            // The delete stops after clearing @CT8_TKIND, so @CT8_TSORT keeps its one row; COUNT
            // gives bigint, hence 0L and 1L.
            Assert.False(codeList.CALLAZA_m_DeleteCodeListFromSQL(ht, "", "", 2, ref count));
            Assert.Equal(new object[] { 0L, 1L }, pg.Rows("SELECT (SELECT COUNT(*) FROM \"@CT8_TKIND\"), (SELECT COUNT(*) FROM \"@CT8_TSORT\")").Single());
            Assert.Equal("STORNO CL", segment.CALLAZA_p_SboApplication.MessageBoxText);

            Assert.False(processor.CALLAZA_m_StartUdfProcessing(ht, 3, ref count));
            Assert.Empty(Searches());
            Assert.Equal("STORNO UDF", segment.CALLAZA_p_SboApplication.MessageBoxText);
            // Three ticks in total, one for each job before it stopped.
            Assert.Equal(3, count);
            // Line endings are normalised because the jobs mix \r\n and \n; the last log line is
            // the UDF cancel text.
            Assert.EndsWith("STORNO UDF\n", Log().Replace("\r\n", "\n"));
        }

        #region Helpers

        /// <summary>
        /// A fresh segment with prefix CT8_ and SK messages, which the package names and the
        /// expected texts assume.
        /// </summary>
        private CALLAZA_AddOn Segment()
        {
            var segment = pg.Segment();
            segment.CALLAZA_p_PrefixNamespace = "CT8_";
            segment.CALLAZA_p_MessagesLng = "SK";
            return segment;
        }

        /// <summary>
        /// Short fixed status words, so log lines and events can be compared exactly; width 30 sets
        /// the dot padding.
        /// </summary>
        private CALLAZA_DBGenerSQL Generator(CALLAZA_AddOn segment)
        {
            return new CALLAZA_DBGenerSQL(segment, pg.Company, ref log) { CALLAZA_p_GenOK = "OK", CALLAZA_p_ModOK = "MOD", CALLAZA_p_Exist = "EXIST", CALLAZA_p_NotModOK = "NOTMOD", CALLAZA_p_GenChyba = "ERR", CALLAZA_p_GenStorno = "STORNO", CALLAZA_p_ProcessMessageWidth = 30 };
        }

        /// <summary>
        /// The framework's tables (code-list versions among them) and the tables of company.xml.
        /// </summary>
        private void CreateTables(CALLAZA_AddOn segment)
        {
            int count = 0;
            pg.FrameworkTables();
            segment.CALLAZA_p_PrefixNamespace = "CT8_";
            var ht = new Hashtable { ["COMPANY_DS"] = Package("company.xml") };
            Assert.True(Generator(segment).CALLAZA_m_DBGenerCompany(ht, 0, ref count));
        }

        /// <summary>
        /// Builds a package DataSet from inline XML, for tests that need only a few rows.
        /// </summary>
        private static DataSet Xml(string xml)
        {
            var ds = new DataSet();
            ds.ReadXml(new StringReader(xml));
            return ds;
        }

        /// <summary>
        /// Loads a package file from the Upgrade folder.
        /// </summary>
        private static DataSet Package(string file)
        {
            var ds = new DataSet();
            ds.ReadXml(Dir + file);
            return ds;
        }

        /// <summary>
        /// Flushes first because the writer buffers. The stream holds everything written since the
        /// test began, decoded as UTF-8, the writer's default encoding.
        /// </summary>
        private string Log()
        {
            log.Flush();
            return Encoding.UTF8.GetString(logStream.ToArray());
        }

        /// <summary>
        /// One line per field of a user table in FieldID order; concat_ws leaves out NULL values.
        /// </summary>
        private string[] Fields(string table)
        {
            return pg.Rows("SELECT concat_ws(' ', \"AliasID\", \"Descr\", \"Type\", \"EditSize\", \"DefaultValue\") FROM \"CUFD\" WHERE \"TableID\" = $1 ORDER BY \"FieldID\"", table).Select(r => (string)r[0]).ToArray();
        }

        /// <summary>
        /// The varchar length as PostgreSQL created the column, to check that a size change reached
        /// the physical table.
        /// </summary>
        private int ColumnSize(string table, string column)
        {
            return (int)pg.Rows("SELECT character_maximum_length FROM information_schema.columns WHERE table_name = $1 AND column_name = $2", table, column).Single()[0];
        }

        /// <summary>
        /// Object lines in a fixed order: child table names, then the UDO2, UDO3 and UDO4 rows, one
        /// string each.
        /// </summary>
        private object[] Lines()
        {
            return pg.Rows("SELECT (SELECT string_agg(\"TableName\", ',') FROM \"UDO1\" WHERE \"Code\" = 'CT8_OBJ')")
                .Concat(pg.Rows("SELECT \"ColumnAlias\" || ' ' || \"ColumnDescription\" FROM \"UDO2\" WHERE \"Code\" = 'CT8_OBJ' ORDER BY \"LineId\""))
                .Concat(pg.Rows("SELECT concat_ws(' ', \"FormColumnAlias\", \"FormColumnDescription\", \"Editable\") FROM \"UDO3\" WHERE \"Code\" = 'CT8_OBJ'"))
                .Concat(pg.Rows("SELECT concat_ws(' ', \"ColumnAlias\", \"ColumnDescription\", \"Editable\", \"ColumnIsUsed\", \"ColumnNumber\") FROM \"UDO4\" WHERE \"Code\" = 'CT8_OBJ'"))
                .Select(r => r[0]).ToArray();
        }

        /// <summary>
        /// Search rows for item U_CT8_F1 in IndexID order, one string each.
        /// </summary>
        private string[] Searches()
        {
            return pg.Rows("SELECT concat_ws(' ', \"FormID\", \"ItemID\", \"ColID\", \"Action\", \"Refresh\", \"ByField\", \"FieldID\", \"ForceRefresh\", \"QueryID\") FROM \"CSHS\" WHERE \"ItemID\" = 'U_CT8_F1' ORDER BY \"IndexID\"").Select(r => (string)r[0]).ToArray();
        }

        /// <summary>
        /// Removes all that the packages make, so that each test starts from none of it.
        /// </summary>
        private void Drop()
        {
            // IF EXISTS keeps the cleanup from failing when a test never made an object.
            pg.Rows("DROP VIEW IF EXISTS ct8_v_tab1, ct8_v_bad; DROP FUNCTION IF EXISTS ct8_double, ct8_codes, ct8_one, ct8_two");
            // Matches @CT8_ and @CT9_ tables by regex; CASCADE also drops views that depend on
            // them.
            foreach (object[] table in pg.Rows("SELECT tablename FROM pg_tables WHERE tablename ~ '^@CT[89]_'"))
                pg.Rows("DROP TABLE \"" + table[0] + "\" CASCADE");
            // Metadata rows for those tables, fields, objects, permissions, searches and queries.
            pg.Rows("DELETE FROM \"CUFD\" WHERE \"TableID\" ~ '^@CT[89]_'; DELETE FROM \"UFD1\" WHERE \"TableID\" ~ '^@CT8_'; DELETE FROM \"OUTB\" WHERE \"TableName\" ~ '^CT[89]_'; " +
                "DELETE FROM \"OUDO\" WHERE \"Code\" ~ '^CT8_'; DELETE FROM \"UDO1\" WHERE \"Code\" ~ '^CT8_'; DELETE FROM \"UDO2\" WHERE \"Code\" ~ '^CT8_'; " +
                "DELETE FROM \"UDO3\" WHERE \"Code\" ~ '^CT8_'; DELETE FROM \"UDO4\" WHERE \"Code\" ~ '^CT8_'; DELETE FROM \"OUPT\" WHERE \"PermissionID\" ~ '^CT[89]_'; " +
                "DELETE FROM \"CSHS\" WHERE \"ItemID\" = 'U_CT8_F1'; DELETE FROM \"OUQR\" WHERE \"U_CALLAZA_CODE\" ~ '^CT8'; DELETE FROM \"OQCN\" WHERE \"U_CALLAZA_CODE\" ~ '^CT8'");
            // The version table may not exist yet, so it is cleaned only when found.
            if (pg.Rows("SELECT 1 FROM pg_tables WHERE tablename = '@CALLAZA_V_CLS'").Count > 0)
                pg.Rows("DELETE FROM \"@CALLAZA_V_CLS\" WHERE \"U_CALLAZA_TABCL\" ~ '^CT8_'");
        }

        #endregion
    }
}
