/*
 * Runs CALLAZA_Record against a fresh user table per test, built with a text, a numeric, a date
 * and a float field, and reads rows back over the fixture's own connection. The first test adds,
 * updates and removes a row. The failure test shows which problems come back as a result with
 * CALLAZA_p_IsError set and which are thrown. Each test drops its table in finally, so a failed
 * assertion leaves no table or field metadata behind.
 */
using System;
using CALLAZA.Base.Record;
using SAPbobsCOM;
using Xunit;

namespace CALLAZA.Base.Tests
{
    [Collection("PostgreSQL")]
    public class RecordTests
    {
        private readonly PgCompany pg;

        public RecordTests(PgCompany pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void RowIsAddedUpdatedKeepingUnsetFieldsAndRemoved()
        {
            string table = NewTable();
            try
            {
                var record = new CALLAZA_Record(pg.Company, table);
                record.CALLAZA_p_Code = "1";
                record.CALLAZA_p_Name = "First";
                // Values go in as text, with the date as yyyyMMdd and the amount with a dot. They
                // come back typed as int, DateTime and decimal.
                record.CALLAZA_m_SetUserFieldAndValue("U_TEXT", "abc");
                record.CALLAZA_m_SetUserFieldAndValue("U_QTY", "7");
                record.CALLAZA_m_SetUserFieldAndValue("U_DAY", "20240131");
                record.CALLAZA_m_SetUserFieldAndValue("U_AMT", "12.5");
                Assert.False(record.CALLAZA_m_Add().CALLAZA_p_IsError);
                Assert.Equal(new object[] { "First", "abc", 7, new DateTime(2024, 1, 31), 12.5m }, Row(table, "1"));

                // Code is set again before each call, and the update names only U_AMT, so the
                // other fields are expected to keep their stored values.
                record.CALLAZA_p_Code = "1";
                record.CALLAZA_m_SetUserFieldAndValue("U_AMT", "3.25");
                Assert.False(record.CALLAZA_m_Update().CALLAZA_p_IsError);
                Assert.Equal(new object[] { "First", "abc", 7, new DateTime(2024, 1, 31), 3.25m }, Row(table, "1"));

                record.CALLAZA_p_Code = "1";
                Assert.False(record.CALLAZA_m_Remove().CALLAZA_p_IsError);
                Assert.Null(Row(table, "1"));
            }
            finally
            {
                pg.DropUserTable(table);
            }
        }

        [Fact]
        public void FailuresComeBackAsResultsOrExceptions()
        {
            string table = NewTable();
            try
            {
                var record = new CALLAZA_Record(pg.Company, "NOSUCH" + table);
                // A table that does not exist is reported in the result with the error code
                // CALLAZA rather than thrown.
                var result = record.CALLAZA_m_Add();
                Assert.True(result.CALLAZA_p_IsError);
                Assert.Equal("CALLAZA", result.CALLAZA_p_ErrorCode);
                Assert.Contains("Invalid UserTable name", result.CALLAZA_p_ErrorMsg);

                record = new CALLAZA_Record(pg.Company, table) { CALLAZA_p_Code = "9" };
                record.CALLAZA_m_SetUserFieldAndValue("U_TEXT", "x");
                result = record.CALLAZA_m_Update();
                Assert.True(result.CALLAZA_p_IsError);
                Assert.Contains("Code {9} invalid", result.CALLAZA_p_ErrorMsg);
                // The user fields that were set are cleared even when the update fails.
                Assert.Empty(record.CALLAZA_p_UserFields);

                record.CALLAZA_p_Code = "1";
                Assert.False(record.CALLAZA_m_Add().CALLAZA_p_IsError);
                record.CALLAZA_p_Code = "1";
                // The company refuses a second add with Code 1, and its code -1 comes back in the
                // result.
                result = record.CALLAZA_m_Add();
                Assert.True(result.CALLAZA_p_IsError);
                Assert.Equal("-1", result.CALLAZA_p_ErrorCode);

                record.CALLAZA_p_Code = "2";
                record.CALLAZA_m_SetUserFieldAndValue("U_NOPE", "x");
                // An unknown field is thrown instead, with the operation in the message, and no
                // row with Code 2 is written.
                var error = Assert.Throws<Exception>(() => record.CALLAZA_m_Add());
                Assert.StartsWith("CALLAZA_Record :: Operation :: Add :: ", error.Message);
                Assert.Contains("UserField {U_NOPE}", error.Message);
                Assert.Null(Row(table, "2"));
            }
            finally
            {
                pg.DropUserTable(table);
            }
        }

        /// <summary>
        /// A user table with a text, a number, a date and an amount field.
        /// </summary>
        private string NewTable()
        {
            string table = PgCompany.Unique("CT_REC");
            // Field names are given without the U_ prefix, and the columns read back are U_TEXT,
            // U_QTY, U_DAY and U_AMT.
            pg.UserTable(table, "Record test", Tuple.Create("TEXT", BoFieldTypes.db_Alpha), Tuple.Create("QTY", BoFieldTypes.db_Numeric), Tuple.Create("DAY", BoFieldTypes.db_Date), Tuple.Create("AMT", BoFieldTypes.db_Float));
            return table;
        }

        private object[] Row(string table, string code)
        {
            var rows = pg.Rows("SELECT \"Name\", \"U_TEXT\", \"U_QTY\", \"U_DAY\", \"U_AMT\" FROM \"@" + table + "\" WHERE \"Code\" = $1", code);
            // Returning null when no row exists lets callers assert a removal or a refused add.
            return rows.Count == 0 ? null : rows[0];
        }
    }
}
