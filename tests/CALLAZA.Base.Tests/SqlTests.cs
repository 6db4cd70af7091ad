/*
 * Exercises the business class's SQL helpers and CALLAZA_DataSupply against a PostgreSQL database
 * shared by the "PostgreSQL" test collection. Tests that need data create a uniquely named table
 * with NewTable and drop it in a finally block, so a failed assertion still leaves the database
 * without it. The assertions pin down several behaviours: values come back as strings, with dates
 * in a culture form or in XML form depending on a switch. They also cover how the row cursor
 * moves, how failures turn into messages, and that no failure leaves a transaction open on the
 * shared company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CALLAZA.Base.Bussiness;
using CALLAZA.Base.DataSupply;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// SQL through the segment's business class and CALLAZA_DataSupply, on a table of the test's own.
    /// </summary>
    [Collection("PostgreSQL")]
    public class SqlTests
    {
        /// <summary>
        /// Shared by every test in the collection, so each test removes what it creates instead of
        /// relying on a fresh database.
        /// </summary>
        private readonly PgCompany pg;

        public SqlTests(PgCompany pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void QueryResultComesBackAsStringTableByFieldsOrByXml()
        {
            CALLAZA_Bussiness bus = pg.Segment().CALLAZA_p_Bussiness;
            // Two rows whose Code values sort as A then B, so the ORDER BY below fixes which one
            // is Rows[0].
            string table = NewTable("('A', 7, 12.5, '2024-01-31'), ('B', 2, 0.1, '2024-12-31')");
            try
            {
                string sql = "SELECT \"Code\", \"Qty\", \"Amt\", \"Day\" FROM \"" + table + "\" ORDER BY \"Code\"";
                // Without the XML switch every column is text: the int 7 becomes "7",
                // numeric(19,6) 12.5 becomes "12.5" without trailing zeros, and the timestamp is
                // written month/day/year with a 12-hour time.
                DataTable dt = bus.CALLAZA_m_GetDataTable(sql);
                Assert.Equal(new[] { "Code", "Qty", "Amt", "Day" }, Names(dt));
                Assert.Equal(new object[] { "A", "7", "12.5", "1/31/2024 12:00:00 AM" }, dt.Rows[0].ItemArray);
                Assert.Equal(new object[] { "B", "2", "0.1", "12/31/2024 12:00:00 AM" }, dt.Rows[1].ItemArray);

                // The switch stays set on this business object for the rest of the test, so the
                // LIMIT 0 query further down also takes the XML path.
                bus.CALLAZA_p_GetDataTableAsXML = true;
                dt = bus.CALLAZA_m_GetDataTable(sql);
                // On the XML path the table takes the name row and dates come back in ISO 8601
                // form without an offset, unlike the culture form above.
                Assert.Equal("row", dt.TableName);
                Assert.Equal(new object[] { "A", "7", "12.5", "2024-01-31T00:00:00" }, dt.Rows[0].ItemArray);
                Assert.Equal(2, dt.Rows.Count);

                // With no rows the column names are still reported, so callers can read the schema
                // of an empty result.
                dt = bus.CALLAZA_m_GetDataTable(sql + " LIMIT 0");
                Assert.Equal(new[] { "Code", "Qty", "Amt", "Day" }, Names(dt));
                Assert.Equal(0, dt.Rows.Count);

                // Failures surface as a plain Exception whose message starts with the method's own
                // prefix and then carries the database text, which names the missing table.
                var error = Assert.Throws<Exception>(() => bus.CALLAZA_m_GetDataTable("SELECT * FROM \"NOSUCH_TABLE\""));
                Assert.StartsWith("GetDataTable :: ", error.Message);
                Assert.Contains("NOSUCH_TABLE", error.Message);
                // The company is shared with the other tests in the collection, so a failed query
                // must leave no transaction behind.
                Assert.False(pg.Company.InTransaction);
            }
            finally
            {
                pg.Rows("DROP TABLE \"" + table + "\"");
            }
        }

        [Fact]
        public void DataSupplyReadsRowsByIndexNameAndEnumeration()
        {
            // Ten rows numbered 0 to 9 with a Text column r0 to r9, so a row's index, its N value
            // and its Text suffix all agree.
            string sql = "SELECT n AS \"N\", 'r' || n AS \"Text\" FROM generate_series(0, 9) n ORDER BY n";
            // One supply serves the indexed reads, the enumeration and the error cases; the using
            // block disposes it.
            using (var supply = new CALLAZA_DataSupply(pg.Company, sql))
            {
                // Out of order, so the cursor moves by one, from the first row and from the last.
                foreach (int i in new[] { 6, 2, 3, 9, 8, 0, 5, 4, 7, 1 })
                {
                    CALLAZA_Row row = supply.CALLAZA_p_Rows[i];
                    Assert.Equal(i.ToString(), row.CALLAZA_p_Columns["N"].CALLAZA_p_Value);
                    Assert.Equal("r" + i, row.CALLAZA_p_Columns[1].CALLAZA_p_Value);
                    // After an indexed read the cursor reports that row as current, whichever
                    // direction it had to move to reach it.
                    Assert.Equal(i, supply.CALLAZA_p_Rows.CALLAZA_p_CurrentRowIndex);
                }
                var texts = new List<string>();
                // Enumeration after the scattered reads still starts at row 0 and yields all ten
                // rows in order.
                foreach (CALLAZA_Row row in supply.CALLAZA_p_Rows)
                    texts.Add(row.CALLAZA_p_Columns["Text"].CALLAZA_p_Value);
                Assert.Equal(new[] { "r0", "r1", "r2", "r3", "r4", "r5", "r6", "r7", "r8", "r9" }, texts);

                // Lookup by name is case-sensitive: the query aliases the column as N, so n is not
                // found. Index 2 is past the two columns, and row 10 is past rows 0 to 9.
                Assert.Equal("Column {n} does not exist !", Assert.Throws<IndexOutOfRangeException>(() => supply.CALLAZA_p_Columns["n"]).Message);
                Assert.Equal("Column index [2] is out of range !", Assert.Throws<IndexOutOfRangeException>(() => supply.CALLAZA_p_Columns[2]).Message);
                Assert.Equal("Row index [10] is out of range !", Assert.Throws<IndexOutOfRangeException>(() => supply.CALLAZA_p_Rows[10]).Message);
            }

            CALLAZA_Bussiness bus = pg.Segment().CALLAZA_p_Bussiness;
            // The business class can also build a supply straight from SQL text.
            Assert.Equal("r0", bus.CALLAZA_m_GetDataSupply(sql).CALLAZA_p_Rows[0].CALLAZA_p_Columns["Text"].CALLAZA_p_Value);
            // A recordset handed in after it was read to its end still gives its first row as row 0.
            var recordset = (SAPbobsCOM.Recordset)pg.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            recordset.DoQuery(sql);
            while (!recordset.EoF)
                recordset.MoveNext();
            Assert.Equal("r0", bus.CALLAZA_m_GetDataSupply(recordset).CALLAZA_p_Rows[0].CALLAZA_p_Columns["Text"].CALLAZA_p_Value);
            // The first value of the first row comes back as text, and the assertion requires 0.3,
            // not the full binary sum 0.30000000000000004.
            Assert.Equal("0.3", bus.CALLAZA_m_GetFirstValueFromRecord("SELECT 0.1::float8 + 0.2::float8"));
            // A query with no rows gives the empty string instead of null or an exception.
            Assert.Equal("", bus.CALLAZA_m_GetFirstValueFromRecord(sql + " LIMIT 0"));

            // The constructor runs the query itself, so a bad column fails at construction, and
            // the message quotes the SQL in braces.
            var error = Assert.Throws<Exception>(() => new CALLAZA_DataSupply(pg.Company, "SELECT nosuch"));
            Assert.StartsWith("CALLAZA_DataSupply :: [SQL Command] {SELECT nosuch} ", error.Message);
            Assert.False(pg.Company.InTransaction);
        }

        [Fact]
        public void CommandRunsOrReportsItsError()
        {
            CALLAZA_Bussiness bus = pg.Segment().CALLAZA_p_Bussiness;
            string table = NewTable("");
            try
            {
                // This overload has no out parameter; the end of the test shows that it throws
                // when it fails.
                bus.CALLAZA_m_ExecSQLCommand("INSERT INTO \"" + table + "\" (\"Code\") VALUES ('A')");
                // The out overload reports success as true with an empty error text.
                Assert.True(bus.CALLAZA_m_ExecSQLCommand("UPDATE \"" + table + "\" SET \"Qty\" = 5", out string err));
                Assert.Equal("", err);
                // The read-back compares Qty with the int 5, confirming that the update reached
                // the row.
                Assert.Equal(new object[] { "A", 5 }, pg.Rows("SELECT \"Code\", \"Qty\" FROM \"" + table + "\"")[0]);

                // Putting 'x' into an int column fails in the database. The out overload returns
                // false with the database message, which mentions integer, instead of throwing.
                Assert.False(bus.CALLAZA_m_ExecSQLCommand("UPDATE \"" + table + "\" SET \"Qty\" = 'x'", out err));
                Assert.Contains("integer", err);
                // ThrowsAny accepts any exception type, because only the message naming the table
                // is checked.
                Assert.Contains("NOSUCH", Assert.ThrowsAny<Exception>(() => bus.CALLAZA_m_ExecSQLCommand("DELETE FROM \"NOSUCH\"")).Message);
            }
            finally
            {
                pg.Rows("DROP TABLE \"" + table + "\"");
            }
        }

        [Fact]
        public void BatchCommitsOrRollsBackAsAWhole()
        {
            CALLAZA_Bussiness bus = pg.Segment().CALLAZA_p_Bussiness;
            string table = NewTable("");
            // Prefix reused for each statement of a batch. Statements are separated by {|}, and
            // the first batch's trailing separator shows that an empty last piece is accepted.
            string insert = "INSERT INTO \"" + table + "\" (\"Code\", \"Qty\") VALUES ";
            try
            {
                Assert.True(bus.CALLAZA_m_ExecSQLCommandH(insert + "('A', 1){|}" + insert + "('B', 2){|}", out string err));
                Assert.Equal("", err);

                // The second statement fails on 'x' for an int column, so C, from the first
                // statement, is undone with the rest, and E is not kept either.
                Assert.False(bus.CALLAZA_m_ExecSQLCommandH(insert + "('C', 3){|}" + insert + "('D', 'x'){|}" + insert + "('E', 5)", out err));
                Assert.Contains("integer", err);
                // A failed batch leaves no transaction open behind it.
                Assert.False(pg.Company.InTransaction);

                // Inside the caller's transaction the batch neither commits nor rolls back.
                pg.Company.StartTransaction();
                Assert.True(bus.CALLAZA_m_ExecSQLCommandH(insert + "('F', 6)", out err));
                Assert.True(pg.Company.InTransaction);
                // Rolling back the outer transaction removes F, which shows that the batch did not
                // commit on its own.
                pg.Company.EndTransaction(SAPbobsCOM.BoWfTransOpt.wf_RollBack);

                // Only A and B survive: C to E went with the failed batch, and F went with the
                // rolled-back outer transaction.
                var codes = pg.Rows("SELECT \"Code\" FROM \"" + table + "\" ORDER BY 1").ConvertAll(r => r[0]);
                Assert.Equal(new object[] { "A", "B" }, codes);
            }
            finally
            {
                pg.Rows("DROP TABLE \"" + table + "\"");
            }
        }

        /// <summary>
        /// Creates a uniquely named table with one column of each kind the tests read back
        /// (varchar, int, numeric, timestamp) and inserts the given VALUES list unless it is empty.
        /// The caller drops the table.
        /// </summary>
        private string NewTable(string values)
        {
            string table = PgCompany.Unique("CT_SQL");
            pg.Rows("CREATE TABLE \"" + table + "\" (\"Code\" varchar(10), \"Qty\" int, \"Amt\" numeric(19,6), \"Day\" timestamp)");
            if (values != "")
                pg.Rows("INSERT INTO \"" + table + "\" VALUES " + values);
            return table;
        }

        /// <summary>
        /// Column names in table order, for comparing a DataTable's schema with an expected array.
        /// </summary>
        private static string[] Names(DataTable dt)
        {
            var names = new List<string>();
            foreach (DataColumn column in dt.Columns)
                names.Add(column.ColumnName);
            return names.ToArray();
        }
    }
}
