/*
 * Loads a form with one field bound to a user data source and checks what a CALLAZA_ProgressBar
 * writes into that source as its values change. The bar is a run of '|' signs whose length is the
 * share current/max of the field's width. It is redrawn only when that count grows, and
 * CALLAZA_m_Restore lets a shorter bar be drawn again.
 */
using CALLAZA.Base.ProgressBar;
using Xunit;

namespace CALLAZA.Base.Tests
{
    public class ProgressBarTests
    {
        [Fact]
        public void BarDrawsItsShareOfTheFieldWidthOnlyWhenItGrows()
        {
            string layout = "<Application><forms><action type=\"add\"><form uid=\"PB_1\" FormType=\"PB\" visible=\"1\">"
                + "<datasources><userdatasources><action type=\"add\"><datasource uid=\"UD_BAR\" type=\"9\" size=\"254\"/></action></userdatasources></datasources>"
                + "<items><action type=\"add\"><item uid=\"BAR\" type=\"16\" left=\"5\" top=\"5\" width=\"150\" height=\"14\">"
                + "<specific><databind databound=\"1\" table=\"\" alias=\"UD_BAR\"/></specific></item></action></items>"
                + "</form></action></forms></Application>";
            var app = new SAPbouiCOM.Application();
            // LoadBatchActions takes the layout by ref and adds form PB_1, whose 150-wide item BAR
            // is bound to UD_BAR.
            app.LoadBatchActions(ref layout);
            var form = app.Forms.Item("PB_1");
            var field = form.DataSources.UserDataSources.Item("UD_BAR");

            // Width 150 gives a bar of 37 signs; 30 of 120 draws floor(9.25) = 9.
            var bar = new CALLAZA_ProgressBar(form, "BAR") { CALLAZA_p_ProgressMaxValue = 120, CALLAZA_p_ProgressCurrentValue = 30 };
            bar.CALLAZA_m_Refresh();
            Assert.Equal(new string('|', 9), field.ValueEx);

            // 31 of 120 is still 9 signs: nothing is redrawn.
            field.ValueEx = "x";
            bar.CALLAZA_p_ProgressCurrentValue = 31;
            bar.CALLAZA_m_Refresh();
            // The marker x is still there, so Refresh wrote nothing: 31 × 37 / 120 ≈ 9.56 also
            // floors to 9.
            Assert.Equal("x", field.ValueEx);

            bar.CALLAZA_p_ProgressCurrentValue = 120;
            bar.CALLAZA_m_Refresh();
            // At 120 of 120 the bar fills all 37 signs.
            Assert.Equal(new string('|', 37), field.ValueEx);

            // After Restore a shorter bar is drawn again: 1 of 10 gives floor(3.7) = 3.
            bar.CALLAZA_m_Restore();
            bar.CALLAZA_p_ProgressMaxValue = 10;
            bar.CALLAZA_p_ProgressCurrentValue = 1;
            bar.CALLAZA_m_Refresh();
            Assert.Equal("|||", field.ValueEx);

            // An exact step keeps its sign: 3 of 37 draws 3.
            bar.CALLAZA_m_Restore();
            bar.CALLAZA_p_ProgressMaxValue = 37;
            bar.CALLAZA_p_ProgressCurrentValue = 3;
            bar.CALLAZA_m_Refresh();
            Assert.Equal("|||", field.ValueEx);
        }
    }
}
