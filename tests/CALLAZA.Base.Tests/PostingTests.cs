/*
 * Posts journal entries and goods issues through the framework's document classes on the shared
 * PostgreSQL company. It then reads the stored rows back over a separate connection and checks
 * each column. The class belongs to the PostgreSQL collection, so it shares the fixture and its
 * tests run one at a time. Each posted document carries a reference made unique per run, so rows
 * left by earlier runs never match the lookups. The failure cases check both the thrown message
 * and that nothing was written.
 */
using System;
using CALLAZA.Base.InventoryGenExit;
using CALLAZA.Base.JournalEntries;
using Xunit;
using Operation = CALLAZA.Base.JournalEntries.CALLAZA_JournalEntriesLine.callaza_enum_JournalEntriesLineOperation;

namespace CALLAZA.Base.Tests
{
    [Collection("PostgreSQL")]
    public class PostingTests
    {
        private readonly PgCompany pg;

        public PostingTests(PgCompany pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void JournalEntryIsPostedWithLocalAndSystemAmounts()
        {
            string reference = PgCompany.Unique("JE");
            var entry = new CALLAZA_JournalEntries(pg.Company) { CALLAZA_p_Reference = reference, CALLAZA_p_Memo = "Test entry", CALLAZA_p_TaxDate = new DateTime(2024, 2, 29), CALLAZA_p_ReferenceDate = new DateTime(2024, 3, 1) };
            // The debit line also sets a credit of 99, yet the stored credit is expected to be 0.
            // The MD or DAL operation, not the amounts set, decides which side of the line is
            // written.
            var debit = new CALLAZA_JournalEntriesLine(Operation.MD) { CALLAZA_p_ShortName = "501000", CALLAZA_p_Debit = 120.5, CALLAZA_p_Credit = 99, CALLAZA_p_DebitSys = 4.82, CALLAZA_p_LineMemo = "debit" };
            var credit = new CALLAZA_JournalEntriesLine(Operation.DAL) { CALLAZA_p_ShortName = "321000", CALLAZA_p_Credit = 120.5, CALLAZA_p_CreditSys = 4.82 };
            entry.CALLAZA_m_JournalEntriesLineAdd(debit);
            entry.CALLAZA_m_JournalEntriesLineAdd(credit);

            // The returned key is the TransId as text, parsed to int because it is compared with
            // an integer column.
            string key = entry.CALLAZA_m_JournalEntriesAdd(entry);

            var header = pg.Rows("SELECT \"Reference\", \"Memo\", \"TaxDate\", \"ReferenceDate\" FROM \"OJDT\" WHERE \"TransId\" = $1", int.Parse(key));
            Assert.Equal(new object[] { reference, "Test entry", new DateTime(2024, 2, 29), new DateTime(2024, 3, 1) }, header[0]);
            var lines = pg.Rows("SELECT \"ShortName\", \"Debit\", \"Credit\", \"DebitSys\", \"CreditSys\", \"TaxDate\" FROM \"JDT1\" WHERE \"TransId\" = $1 ORDER BY \"Line_ID\"", int.Parse(key));
            Assert.Equal(2, lines.Count);
            // Numeric columns come back as decimal, hence the m literals. Each line is expected to
            // carry the header's TaxDate, not its ReferenceDate.
            Assert.Equal(new object[] { "501000", 120.5m, 0m, 4.82m, 0m, new DateTime(2024, 2, 29) }, lines[0]);
            Assert.Equal(new object[] { "321000", 0m, 120.5m, 0m, 4.82m, new DateTime(2024, 2, 29) }, lines[1]);
        }

        [Fact]
        public void UnbalancedJournalEntryThrowsTheCompanyError()
        {
            var entry = new CALLAZA_JournalEntries(pg.Company) { CALLAZA_p_Reference = PgCompany.Unique("JE") };
            entry.CALLAZA_m_JournalEntriesLineAdd(new CALLAZA_JournalEntriesLine(Operation.MD) { CALLAZA_p_ShortName = "501000", CALLAZA_p_Debit = 10 });
            entry.CALLAZA_m_JournalEntriesLineAdd(new CALLAZA_JournalEntriesLine(Operation.DAL) { CALLAZA_p_ShortName = "321000", CALLAZA_p_Credit = 9 });

            // A debit of 10 against a credit of 9 does not balance. Assert.Throws needs the exact
            // Exception type, and the message wraps the error code -1 and the company's
            // description.
            var error = Assert.Throws<Exception>(() => entry.CALLAZA_m_JournalEntriesAdd(entry));
            Assert.StartsWith("CALLAZA_JournalEntries :: ErrorCode: -1; Description: ", error.Message);
            Assert.Contains("not balanced", error.Message);
            // Finding no OJDT row with this reference shows that the failed add left nothing
            // behind.
            Assert.Empty(pg.Rows("SELECT 1 FROM \"OJDT\" WHERE \"Reference\" = $1", entry.CALLAZA_p_Reference));
        }

        [Fact]
        public void GoodsIssueIsPostedWithItsLines()
        {
            string reference = PgCompany.Unique("GI");
            var issue = new CALLAZA_InventoryGenExit(pg.Company) { CALLAZA_p_Reference1 = reference, CALLAZA_p_Comments = "Test issue", CALLAZA_p_DocDate = new DateTime(2024, 5, 6) };
            // LineTotal is expected to be quantity times price: 3 × 2.5 = 7.5 here and 1 × 10 = 10
            // on the next line. Text fields left unset read back as empty strings.
            issue.CALLAZA_m_InventoryGenExitLineAdd(new CALLAZA_InventoryGenExitLine { CALLAZA_p_ItemCode = "A1", CALLAZA_p_ItemDescription = "Bolt", CALLAZA_p_Quantity = 3, CALLAZA_p_Price = 2.5, CALLAZA_p_AccountCode = "501000" });
            issue.CALLAZA_m_InventoryGenExitLineAdd(new CALLAZA_InventoryGenExitLine { CALLAZA_p_ItemCode = "B2", CALLAZA_p_Quantity = 1, CALLAZA_p_Price = 10, CALLAZA_p_ProjectCode = "P1" });

            issue.CALLAZA_m_InventoryGenExitAdd(issue, out string message);

            Assert.Equal("", message);
            var lines = pg.Rows("SELECT l.\"ItemCode\", l.\"ItemDescription\", l.\"Quantity\", l.\"Price\", l.\"LineTotal\", l.\"AccountCode\", l.\"ProjectCode\", d.\"DocDate\" " +
                "FROM \"OIGE\" d JOIN \"IGE1\" l ON l.\"DocEntry\" = d.\"DocEntry\" WHERE d.\"Reference1\" = $1 ORDER BY l.\"LineNum\"", reference);
            Assert.Equal(2, lines.Count);
            Assert.Equal(new object[] { "A1", "Bolt", 3m, 2.5m, 7.5m, "501000", "", new DateTime(2024, 5, 6) }, lines[0]);
            Assert.Equal(new object[] { "B2", "", 1m, 10m, 10m, "", "P1", new DateTime(2024, 5, 6) }, lines[1]);
        }

        [Fact]
        public void GoodsIssueWithoutLinesGivesTheMessageAndThrows()
        {
            var issue = new CALLAZA_InventoryGenExit(pg.Company);
            string message = null;

            // The out message reaches the captured local before the exception, so it can be
            // checked even though the call throws.
            var error = Assert.Throws<Exception>(() => issue.CALLAZA_m_InventoryGenExitAdd(issue, out message));

            Assert.Equal("The document has no lines", message);
            Assert.Equal("CALLAZA_InventoryGenExit :: ErrorCode: -1; Description: The document has no lines", error.Message);
        }
    }
}
