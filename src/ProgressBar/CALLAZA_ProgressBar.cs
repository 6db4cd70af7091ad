/*
 * Draws a text progress bar by filling an SAP edit text with "|" signs. The constructor sizes the
 * bar from the item's width. Callers then set the maximum and current values and call
 * CALLAZA_m_Refresh, which rewrites the text only when the sign count has grown. CALLAZA_m_Restore
 * zeroes the counters between runs so the next run draws from the start, but it leaves the current
 * text as it is until the next redraw.
 */
namespace CALLAZA.Base.ProgressBar
{
    public class CALLAZA_ProgressBar
    {
        #region --> Private Properties

        private SAPbouiCOM.EditText callaza_i_sboEditText;

        private long			    callaza_i_lProgressCurrentValue;
        private long                callaza_i_lProgressMaxValue;
        private long				callaza_i_lCountOfLastDrawingSigns;
        private long				callaza_i_lCountOfDrawingSigns;
        private long				callaza_i_lCountOfSignsPerProgressBar;
        
        private string			    callaza_i_sSignValue			= "|";

        #endregion

        #region --> Constructor

        public CALLAZA_ProgressBar(SAPbouiCOM.Form callaza_a_sboForm, string callaza_a_sboEditTextUid)
        {
            long lModulo = 0;
            long callaza_l_lItemWidth = 0;

            SAPbouiCOM.Item callaza_l_sboItem = callaza_a_sboForm.Items.Item(callaza_a_sboEditTextUid);

            // The item's edit text is kept and used after the item itself is released below.
            callaza_i_sboEditText = callaza_l_sboItem.Specific;
            callaza_l_lItemWidth = callaza_l_sboItem.Width;

            if (callaza_l_sboItem != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(callaza_l_sboItem);
                callaza_l_sboItem = null;
            }

            // One sign per 4 width units, with the remainder dropped: a width of 150 gives 37
            // signs, the length used in the Refresh example.
            callaza_i_lCountOfSignsPerProgressBar = System.Math.DivRem(callaza_l_lItemWidth, 4, out lModulo);

        }

        #endregion

        #region --> Properties

        public long CALLAZA_p_ProgressCurrentValue
        {
            get { return callaza_i_lProgressCurrentValue; }
            set { callaza_i_lProgressCurrentValue = value;}
        }

        public long CALLAZA_p_ProgressMaxValue
        {
            get { return callaza_i_lProgressMaxValue; }
            set { callaza_i_lProgressMaxValue = value; }
        }

        public long CALLAZA_p_CountOfDrawingSigns
        {
            get { return callaza_i_lCountOfDrawingSigns; }
        }

        #endregion

        #region --> Methods

        /// <summary>
        /// Sign count is floor(current * length / max), e.g. 30 of 120 with a length of 37 gives 9.
        /// </summary>
        public void CALLAZA_m_Refresh()
        {
            // With max at 0 the division gives infinity or NaN, which draws nothing, so set the
            // max before calling this.
            double callaza_l_dExactSigns = (double) callaza_i_lProgressCurrentValue * (double) callaza_i_lCountOfSignsPerProgressBar / (double) callaza_i_lProgressMaxValue;
            callaza_i_lCountOfDrawingSigns = (long) System.Math.Floor(callaza_l_dExactSigns);
            
            //ProgressBar
            if (callaza_i_lCountOfDrawingSigns > callaza_i_lCountOfLastDrawingSigns)
            {
                // Because the drawn count is remembered, repeat calls at the same or a lower value
                // skip the write, and the bar never shrinks before Restore.
                callaza_i_lCountOfLastDrawingSigns = callaza_i_lCountOfDrawingSigns;

                string callaza_l_sValue = "";

                // The whole string is rebuilt from empty each time, not appended to what is
                // already shown.
                for (long i = 0; i < callaza_i_lCountOfDrawingSigns; i++)
                {
                    callaza_l_sValue = callaza_l_sValue + callaza_i_sSignValue;
                }

                callaza_i_sboEditText.String = callaza_l_sValue;
            }
        }

        public void CALLAZA_m_Restore()
        {
            // The edit text is not touched here; the old signs stay visible until a later Refresh
            // draws at least one sign.
            callaza_i_lProgressCurrentValue   = 0;
            callaza_i_lProgressMaxValue       = 0;
            callaza_i_lCountOfLastDrawingSigns = 0;
            callaza_i_lCountOfDrawingSigns     = 0;
        }
        
        #endregion
    }
}
