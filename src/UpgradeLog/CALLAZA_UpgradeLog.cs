using System;
using System.Collections;
using System.IO;
using CALLAZA.Base.AddOn;

namespace CALLAZA.Base.UpgradeLog
{
    /// <summary>
    /// The upgrade log shared by the database, code-list and user-field upgrades: section headers,
    /// plain lines, aligned result lines and the company's last error. A null log writes nothing.
    /// </summary>
    public static class CALLAZA_UpgradeLog
    {
        #region Methods

        /// <summary>
        /// Writes the header of a section of the upgrade, with the segment's code and the time.
        /// </summary>
        public static void CALLAZA_m_StartLog(StreamWriter callaza_a_swLog, CALLAZA_AddOn callaza_a_clsAddOn, Hashtable callaza_a_htTemp, string callaza_a_sSection)
        {
            CALLAZA_m_WriteLog(callaza_a_swLog, callaza_a_clsAddOn, "");
            CALLAZA_m_WriteLog(callaza_a_swLog, callaza_a_clsAddOn, "===== " + callaza_a_sSection + " :: " + callaza_a_clsAddOn.CALLAZA_p_AddOnCode + " :: " + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + " =====");
        }

        /// <summary>
        /// Appends one line and flushes it, so the log survives a stopped client.
        /// </summary>
        public static void CALLAZA_m_WriteLog(StreamWriter callaza_a_swLog, CALLAZA_AddOn callaza_a_clsAddOn, string callaza_a_sText)
        {
            if (callaza_a_swLog != null)
            {
                callaza_a_swLog.WriteLine(callaza_a_sText);
                callaza_a_swLog.Flush();
            }
        }

        /// <summary>
        /// Logs the company's last error after a failed add or update, with the name of the step.
        /// </summary>
        public static void CALLAZA_m_ErrorWriteLog(StreamWriter callaza_a_swLog, CALLAZA_AddOn callaza_a_clsAddOn, string callaza_a_sMethod)
        {
            int callaza_l_iErrCode;
            string callaza_l_sErrMsg;

            callaza_a_clsAddOn.CALLAZA_p_SboCompany.GetLastError(out callaza_l_iErrCode, out callaza_l_sErrMsg);
            CALLAZA_m_WriteLog(callaza_a_swLog, callaza_a_clsAddOn, "\tERROR :: " + callaza_a_sMethod + " :: " + callaza_l_iErrCode.ToString() + " :: " + callaza_l_sErrMsg);
        }

        /// <summary>
        /// Pads the name part of "name + distance + status" with dots to the width, so the statuses
        /// line up in a column, writes the line to the log and returns it.
        /// </summary>
        public static string CALLAZA_m_AlignMessage(StreamWriter callaza_a_swLog, CALLAZA_AddOn callaza_a_clsAddOn, int callaza_a_iWidth, string callaza_a_sText, string callaza_a_sDistance)
        {
            string callaza_l_sMessage = callaza_a_sText;
            int callaza_l_iIndex = callaza_a_sText.IndexOf(callaza_a_sDistance);

            if (callaza_l_iIndex != -1)
            {
                string callaza_l_sName = callaza_a_sText.Substring(0, callaza_l_iIndex);
                int callaza_l_iLength = callaza_l_sName.TrimStart('\r', '\n').Length;
                callaza_l_sMessage = callaza_l_sName + new string('.', Math.Max(callaza_a_iWidth - callaza_l_iLength, 0)) + callaza_a_sText.Substring(callaza_l_iIndex);
            }

            CALLAZA_m_WriteLog(callaza_a_swLog, callaza_a_clsAddOn, callaza_l_sMessage);
            return callaza_l_sMessage;
        }

        #endregion
    }
}
