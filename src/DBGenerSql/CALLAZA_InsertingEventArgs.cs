/*
 * Carries one progress report for an insertion step: a maximum and a current progress value, plus
 * the name of the object being processed and a message. All four values are set once by the
 * constructor and exposed through read-only properties.
 */
using System;

namespace CALLAZA.Base.DBGenerSql
{
    public class CALLAZA_InsertingEventArgs : EventArgs
    {
        private long callaza_i_lInsertingProgressMaxValue;
        private long callaza_i_lInsertingProgressCurrentValue;
        /// <summary>
        /// These empty-string initializers are always replaced by the constructor, which stores
        /// whatever it is given, null included.
        /// </summary>
        private string callaza_i_sInsertingCurrentObject = "";
        private string callaza_i_sInsertingCurrentMessage = "";

        // create EventArgs object
        public CALLAZA_InsertingEventArgs(long callaza_a_iInsertingProgressMaxValue,
                                      long callaza_a_iInsertingProgressCurrentValue,
                                      string callaza_a_sInsertingCurrentObject,
                                      string callaza_a_sInsertingCurrentMessage)
        {
            callaza_i_lInsertingProgressMaxValue = callaza_a_iInsertingProgressMaxValue;
            callaza_i_lInsertingProgressCurrentValue = callaza_a_iInsertingProgressCurrentValue;
            callaza_i_sInsertingCurrentObject = callaza_a_sInsertingCurrentObject;
            callaza_i_sInsertingCurrentMessage = callaza_a_sInsertingCurrentMessage;
        }

        /// <summary>
        /// There are no setters, so a handler always sees the values exactly as they were when the
        /// event was raised.
        /// </summary>
        public long CALLAZA_p_InsertingProgressMaxValue
        {
            get { return callaza_i_lInsertingProgressMaxValue; }
        }

        public long CALLAZA_p_InsertingProgressCurrentValue
        {
            get { return callaza_i_lInsertingProgressCurrentValue; }
        }

        public string CALLAZA_p_InsertingCurrentObject
        {
            get { return callaza_i_sInsertingCurrentObject; }
        }

        public string CALLAZA_p_InsertingCurrentMessage
        {
            get { return callaza_i_sInsertingCurrentMessage; }
        }
    }
}
