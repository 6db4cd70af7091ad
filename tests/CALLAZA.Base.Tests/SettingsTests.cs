/*
 * Checks that the segment's date, time and number conversions follow the company's display
 * settings in the OADM row. The constructor, which xUnit runs for each test, saves that row's five
 * columns, and Dispose writes them back, so no change outlives a test. Settings writes new values
 * and has the segment reread them through CALLAZA_m_HandleVseobecneNastavenia before any
 * conversion is checked. Several tests also set the thread culture to show that parsing does not
 * follow it.
 */
using System;
using System.Globalization;
using System.Threading;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.Bussiness;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// The company's display settings (the stand-in's OADM row, put back after each test) and the
    /// business class's parsing and conversions that follow them.
    /// </summary>
    [Collection("PostgreSQL")]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// The column order matches $1 to $5 in both UPDATE statements and in the saved row.
        /// </summary>
        private const string Columns = "\"ThousandsSeparator\", \"DecimalSeparator\", \"DateSeparator\", \"DateTemplate\", \"TimeTemplate\"";
        private readonly PgCompany pg;
        private readonly object[] saved;
        private readonly CALLAZA_AddOn segment;
        private readonly CALLAZA_Bussiness bus;

        public SettingsTests(PgCompany pg)
        {
            this.pg = pg;
            // Only the first row is kept, and the UPDATE statements have no WHERE, so they change
            // every row.
            saved = pg.Rows("SELECT " + Columns + " FROM \"OADM\"")[0];
            segment = pg.Segment();
            bus = segment.CALLAZA_p_Bussiness;
        }

        public void Dispose()
        {
            // The saved object[] is passed as the params array itself, so its five values fill $1
            // to $5.
            pg.Rows("UPDATE \"OADM\" SET (" + Columns + ") = ($1, $2, $3, $4, $5)", saved);
        }

        [Fact]
        public void CompanySettingsDriveDateTimeAndNumberConversions()
        {
            Settings(",", ".", ".", 1, 0);
            // Thousands ',', decimal '.', date separator '.', date template 1 and time template 0
            // map to dt_DDMMCCYY and tt_24H.
            Assert.Equal(new[] { "dt_DDMMCCYY", ".", "tt_24H", ".", "," }, new[] { segment.CALLAZA_p_DateFormat, segment.CALLAZA_p_DateSeparator, segment.CALLAZA_p_TimeFormat, segment.CALLAZA_p_DecimalSeparator, segment.CALLAZA_p_ThousandSeparator });

            Assert.Equal("07.03.2024", bus.CALLAZA_m_ConvertDateSqlToSap("20240307"));
            // The true flag gives the dashed yyyy-MM-dd form, and false gives yyyyMMdd.
            Assert.Equal("2024-03-07", bus.CALLAZA_m_ConvertDateSapToSql("07.03.2024", true, pg.Company));
            Assert.Equal("07.03.2024", bus.CALLAZA_m_ConvertDateTimeToSap(new DateTime(2024, 3, 7)));
            Assert.Equal(new DateTime(2024, 3, 7), bus.CALLAZA_m_ConvertDateSapToDateTime("07.03.2024"));
            Assert.Equal(bus.CALLAZA_m_ConvertDateTimeToSap(DateTime.Today), bus.CALLAZA_m_GetCurrentDateForSAP());
            // Month 13 must fail rather than roll over into the next year.
            Assert.Throws<ArgumentOutOfRangeException>(() => bus.CALLAZA_m_ConvertDateSqlToDateTime("20241301"));

            Assert.Equal("09:05", bus.CALLAZA_m_ConvertTimeSqlToSap("0905"));
            // An hour without a leading zero is padded, so 9:05 becomes 0905.
            Assert.Equal("0905", bus.CALLAZA_m_ConvertTimeSapToSql("9:05"));
            // The client's culture shows the current time as "2:05 PM"; it comes back as "1405".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            string before = DateTime.Now.ToString("HHmm");
            // Reading the clock before and after the call allows for the minute changing during
            // it.
            Assert.Contains(bus.CALLAZA_m_GetCurrentTimeForSQL(), new[] { before, DateTime.Now.ToString("HHmm") });

            Assert.Equal("1234.5", bus.CALLAZA_m_ConvertNumberSapToSql("1,234.5"));
            Assert.Equal("0", bus.CALLAZA_m_ConvertNumberSapToSql(""));
            // 2.345 rounds up to 2.35, and whole numbers keep two decimals.
            Assert.Equal("2.35", bus.CALLAZA_m_TransformNumberToString(2.345m, 2));
            Assert.Equal("5.00", bus.CALLAZA_m_TransformNumberToString(5m, 2));
        }

        [Fact]
        public void DatesAndTimesFollowEachCompanyFormat()
        {
            // Each tuple holds the template, the separator and the expected text, and every text
            // must also convert back to 20240307.
            foreach (var format in new[] { Tuple.Create(0, ".", "07.03.24"), Tuple.Create(1, "/", "07/03/2024"), Tuple.Create(2, "-", "03-07-24"), Tuple.Create(3, ".", "03.07.2024"), Tuple.Create(4, ".", "2024.03.07") })
            {
                Settings(",", ".", format.Item2, format.Item1, 0);
                Assert.Equal(format.Item3, bus.CALLAZA_m_ConvertDateSqlToSap("20240307"));
                Assert.Equal("20240307", bus.CALLAZA_m_ConvertDateSapToSql(format.Item3, false, pg.Company));
            }
            // Day, month name (in the client's language, any case) and year.
            Settings(",", ".", " ", 5, 1);
            Assert.Equal("2024-03-07", bus.CALLAZA_m_ConvertDateSapToSql("07 March 2024", true, pg.Company));
            Assert.Equal("20240307", bus.CALLAZA_m_ConvertDateSapToSql("07 MARCH 2024", false, pg.Company));
            Assert.Equal("07 March 2024", bus.CALLAZA_m_ConvertDateSqlToSap("20240307"));

            Assert.Equal("2:05PM", bus.CALLAZA_m_ConvertTimeSqlToSap("1405"));
            // Hour 00 shows as 12 with AM, and 12:00 PM, with a space before PM, converts to 1200.
            Assert.Equal("12:30AM", bus.CALLAZA_m_ConvertTimeSqlToSap("0030"));
            Assert.Equal("1405", bus.CALLAZA_m_ConvertTimeSapToSql("2:05PM"));
            Assert.Equal("0030", bus.CALLAZA_m_ConvertTimeSapToSql("12:30AM"));
            Assert.Equal("1200", bus.CALLAZA_m_ConvertTimeSapToSql("12:00 PM"));
        }

        [Fact]
        public void NumbersFollowTheCompanySeparators()
        {
            Settings(".", ",", ".", 1, 0);
            // With the separators swapped, the dot is dropped as the thousands separator and the
            // comma becomes the decimal point.
            Assert.Equal("1234.5", bus.CALLAZA_m_ConvertNumberSapToSql("1.234,5"));
            Assert.Equal("1234,5", bus.CALLAZA_m_ConvertNumberSqlToSap("1234.5"));
            Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
            // With the extra true argument the result uses a decimal comma.
            Assert.Equal("5,50", bus.CALLAZA_m_TransformNumberToString(5.5m, 2, true));

            // The host stores a space as the thousands separator as BEL.
            Settings("\a", ",", ".", 1, 0);
            Assert.Equal(" ", segment.CALLAZA_p_ThousandSeparator);
            Assert.Equal("1234.5", bus.CALLAZA_m_ConvertNumberSapToSql("1 234,5"));
        }

        [Fact]
        public void ParsingUsesUsCultureAndNamesTheUnparsableValue()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
            // Under sk-SK, which uses a decimal comma, the values still parse with US rules.
            Assert.Equal(1234.5m, bus.CALLAZA_m_ParseDecimal("1,234.5"));
            Assert.Equal(0.5, bus.CALLAZA_m_ParseDouble("0.5"));
            Assert.Equal(42, bus.CALLAZA_m_ParseInt("42"));
            Assert.Equal(new DateTime(2024, 3, 15), bus.CALLAZA_m_ParseDateTime("20240315"));

            Assert.StartsWith("CALLAZA_Bussiness :: ParseInt :: The value '1,000' cannot be converted to Int : ", Assert.Throws<Exception>(() => bus.CALLAZA_m_ParseInt("1,000")).Message);
            Assert.StartsWith("CALLAZA_Bussiness :: ParseDateTime :: The value '20241345' cannot be converted to DateTime : ", Assert.Throws<Exception>(() => bus.CALLAZA_m_ParseDateTime("20241345")).Message);
            // An empty string fails here, unlike ConvertNumberSapToSql, which returns 0 for it.
            Assert.StartsWith("CALLAZA_Bussiness :: ParseDecimal :: ", Assert.Throws<Exception>(() => bus.CALLAZA_m_ParseDecimal("")).Message);
        }

        /// <summary>
        /// Changes the company's settings and has the segment read them again.
        /// </summary>
        private void Settings(string thousands, string decimals, string dateSeparator, int dateTemplate, int timeTemplate)
        {
            pg.Rows("UPDATE \"OADM\" SET (" + Columns + ") = ($1, $2, $3, $4, $5)", thousands, decimals, dateSeparator, dateTemplate, timeTemplate);
            segment.CALLAZA_m_HandleVseobecneNastavenia();
        }
    }
}
