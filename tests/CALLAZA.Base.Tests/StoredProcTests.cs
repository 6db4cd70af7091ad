/*
 * Runs PostgreSQL set-returning functions as stored procedures through the business class and
 * CALLAZA_StoredProc, and checks the CALLAZA_ResultSP they return. NewProcedure creates a uniquely
 * named function whose status depends on the sign of its int argument and whose first row echoes
 * its arguments; each test drops it in a finally block. The tests cover quoted and Unicode
 * arguments, typed and untyped argument lists under a culture that writes decimals with a comma,
 * the messages for a missing procedure, a mismatched type list and a failing call, and
 * m_CheckBeforeActions with a function text or a plain command.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.StoredProcs;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// Stored procedures, which the stand-in keeps as PostgreSQL functions returning a set: the first
    /// row's first two columns are the status (code "0" is OK) and its message.
    /// </summary>
    [Collection("PostgreSQL")]
    public class StoredProcTests
    {
        private readonly PgCompany pg;

        public StoredProcTests(PgCompany pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void ProcedureRunsWithItsArgumentsAndReportsItsStatusRow()
        {
            CALLAZA_AddOn segment = pg.Segment();
            string name = NewProcedure();
            try
            {
                // p_num is left at its default, so the echo ends in |0. The apostrophe in O'Neil
                // must come back unchanged, and 5 is not negative, so the status code is 0.
                CALLAZA_ResultSP result = segment.CALLAZA_p_Bussiness.CALLAZA_m_RunStoredProcedure(name, new ArrayList { "O'Neil", 5 });
                Assert.False(result.CALLAZA_p_IsError);
                Assert.Equal("0", result.CALLAZA_p_ErrorCode);
                Assert.Equal("O'Neil|5|0", result.CALLAZA_p_ResultTable.Rows[0]["Echo"]);
                // Two rows come back: the echo row and the function's fixed second row. The status
                // is read from the first row's first two columns.
                Assert.Equal(2, result.CALLAZA_p_ResultTable.Rows.Count);

                // -1 makes the function return code 7 with "negative x", which the result formats
                // as ERROR {7}: negative x.
                result = segment.CALLAZA_p_Bussiness.CALLAZA_m_RunStoredProcedure(name, new ArrayList { "x", -1 });
                Assert.True(result.CALLAZA_p_IsError);
                Assert.Equal("ERROR {7}: negative x", result.CALLAZA_p_ErrorDescription);

                // Typed arguments: a Unicode text, an int and a decimal, whatever the thread's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
                var runner = new CALLAZA_StoredProc(segment, pg.Company);
                // The type list runs in step with the arguments. Under the comma-decimal culture,
                // 1.5m must still reach the numeric parameter as 1.5, and the error message serves
                // as the assertion's failure text.
                result = runner.CALLAZA_m_RunSP(name, new ArrayList { "Žltý", 5, 1.5m }, new ArrayList { "NV", "I", "D" });
                Assert.False(result.CALLAZA_p_IsError, result.CALLAZA_p_ErrorMsg);
                Assert.Equal("Žltý|5|1.5", result.CALLAZA_p_ResultTable.Rows[0]["Echo"]);

                // Untyped decimal and date arguments are written too, whatever the thread's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
                // The DateTime must reach the date parameter in ISO form, not in the culture's own
                // form, as the echoed 2024-03-07 shows.
                result = runner.CALLAZA_m_RunBatchSP(name, new ArrayList { "x", 5, 1.5m, new DateTime(2024, 3, 7) }, 1, 1);
                Assert.Equal("x|5|1.5|2024-03-07", result.CALLAZA_p_ResultTable.Rows[0]["Echo"]);
            }
            finally
            {
                pg.Rows("DROP FUNCTION \"" + name + "\"");
            }
        }

        [Fact]
        public void MissingOrFailingProcedureComesBackAsError()
        {
            CALLAZA_AddOn segment = pg.Segment();
            string name = NewProcedure();
            try
            {
                var runner = new CALLAZA_StoredProc(segment, pg.Company);
                // A name with no such function gives an error result instead of an exception.
                CALLAZA_ResultSP result = runner.CALLAZA_m_RunSP("CT_NOSUCH", new ArrayList());
                Assert.True(result.CALLAZA_p_IsError);
                Assert.Equal("Stored procedure {CT_NOSUCH} does not exist !", result.CALLAZA_p_ErrorMsg);

                // Two arguments with one type are reported as an error result that names the
                // procedure.
                result = runner.CALLAZA_m_RunSP(name, new ArrayList { "x", 1 }, new ArrayList { "V" });
                Assert.Equal("Stored procedure {" + name + "}: the parameters and the parameter types differ in number !", result.CALLAZA_p_ErrorMsg);

                // y is not an integer, so the database rejects the call. The message starts with
                // the procedure name and a newline, and the database text follows.
                result = runner.CALLAZA_m_RunSP(name, new ArrayList { "x", "y" });
                Assert.True(result.CALLAZA_p_IsError);
                Assert.StartsWith("Stored procedure failed {" + name + "} : " + Environment.NewLine, result.CALLAZA_p_ErrorMsg);
                Assert.Contains("integer", result.CALLAZA_p_ErrorMsg);
                // The failed call leaves no transaction open on the shared company.
                Assert.False(pg.Company.InTransaction);
            }
            finally
            {
                pg.Rows("DROP FUNCTION \"" + name + "\"");
            }
        }

        [Fact]
        public void CheckBeforeActionsRecreatesAndRunsItsProcedureOrRunsACommand()
        {
            CALLAZA_AddOn segment = pg.Segment();
            // The name is built from the segment's prefix and add-on code. The check text creates
            // a function under this name, so the finally block drops it by the same name.
            string name = "sp_" + segment.CALLAZA_p_PrefixNamespace + segment.CALLAZA_p_AddOnCode + "_SelectBeforeActions";
            string check = "CREATE FUNCTION \"" + name + "\"() RETURNS TABLE(\"CALLAZA_ErrCode\" text, \"CALLAZA_ErrMsg\" text) LANGUAGE sql AS $$ "
                + "SELECT CASE WHEN count(*) = 0 THEN '0' ELSE '3' END, 'open documents: ' || count(*) FROM \"OIGE\" WHERE \"Comments\" = 'blocking' $$";
            // Clears blocking rows left by an earlier run, so that the first check counts zero and
            // passes.
            pg.Rows("DELETE FROM \"OIGE\" WHERE \"Comments\" = 'blocking'");
            try
            {
                // With no blocking rows the function returns code 0, so the check passes; the
                // message serves as the failure text.
                Assert.True(segment.CALLAZA_p_Bussiness.m_CheckBeforeActions(check, out string message), message);

                // A text that is not a function definition runs as a plain command; here it adds
                // one blocking row.
                Assert.True(segment.CALLAZA_p_Bussiness.m_CheckBeforeActions("INSERT INTO \"OIGE\" (\"Comments\") VALUES ('blocking')", out message), message);
                // Running the same CREATE FUNCTION text again must replace the function rather
                // than fail as a duplicate. The count is now 1, so code 3 and its message come
                // back.
                Assert.False(segment.CALLAZA_p_Bussiness.m_CheckBeforeActions(check, out message));
                Assert.Equal("open documents: 1", message);

                // A failing command returns false with a non-empty message instead of throwing.
                Assert.False(segment.CALLAZA_p_Bussiness.m_CheckBeforeActions("DELETE FROM \"NOSUCH\"", out message));
                Assert.NotEqual("", message);
            }
            finally
            {
                // Removes the blocking row and the function even when an assertion failed.
                pg.Rows("DELETE FROM \"OIGE\" WHERE \"Comments\" = 'blocking'");
                pg.Rows("DROP FUNCTION IF EXISTS \"" + name + "\"");
            }
        }

        /// <summary>
        /// A procedure whose status is an error for a negative number, and whose rows echo its arguments.
        /// </summary>
        private string NewProcedure()
        {
            // p_num and p_day have defaults, so callers may pass two, three or four arguments.
            // When p_day is NULL, '|' || p_day is NULL, and COALESCE turns it into an empty
            // suffix.
            string name = PgCompany.Unique("CT_SP");
            pg.Rows("CREATE FUNCTION \"" + name + "\"(p_text text, p_int int, p_num numeric DEFAULT 0, p_day date DEFAULT NULL) "
                + "RETURNS TABLE(\"CALLAZA_ErrCode\" text, \"CALLAZA_ErrMsg\" text, \"Echo\" text) LANGUAGE sql AS $$ "
                + "SELECT CASE WHEN p_int < 0 THEN '7' ELSE '0' END, CASE WHEN p_int < 0 THEN 'negative ' || p_text ELSE '' END, "
                + "p_text || '|' || p_int || '|' || p_num || COALESCE('|' || p_day, '') UNION ALL SELECT '0', '', 'next' $$");
            return name;
        }
    }
}
