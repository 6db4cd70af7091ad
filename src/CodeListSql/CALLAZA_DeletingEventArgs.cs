/*
 * Carries the progress of a deletion to event handlers: a maximum and a current progress value,
 * plus the name of the object being worked on and a message, all fixed when the object is built
 * and readable only through getters.
 */
using System;

namespace CALLAZA.Base.CodeListSql
{
    public class CALLAZA_DeletingEventArgs : EventArgs
    {
         private long callaza_i_lDeletingProgressMaxValue;
        private long callaza_i_lDeletingProgressCurrentValue;
        private string callaza_i_sDeletingCurrentObject = "";
        private string callaza_i_sDeletingCurrentMessage = "";

        /// <summary>
        /// No argument is checked, so a null string passed here replaces the empty-string default
        /// and comes back as null from the matching getter.
        /// </summary>
        public CALLAZA_DeletingEventArgs(
            long callaza_a_lDeletingProgressMaxValue,
            long callaza_a_lDeletingProgressCurrentValue,
            string callaza_a_sDeletingCurrentObject,
            string callaza_a_sDeletingCurrentMessage) :
            base()
        {
            this.callaza_i_lDeletingProgressMaxValue = callaza_a_lDeletingProgressMaxValue;
            this.callaza_i_lDeletingProgressCurrentValue = callaza_a_lDeletingProgressCurrentValue;
            this.callaza_i_sDeletingCurrentObject = callaza_a_sDeletingCurrentObject;
            this.callaza_i_sDeletingCurrentMessage = callaza_a_sDeletingCurrentMessage;
        }

        /// <summary>
        /// Nothing ties the current value to this maximum, so a handler that works out a percentage
        /// must itself guard against a maximum of zero.
        /// </summary>
        public long CALLAZA_p_DeletingProgressMaxValue
        {
           get { return this.callaza_i_lDeletingProgressMaxValue; }
        }

        public long CALLAZA_p_DeletingProgressCurrentValue
        {
            get { return this.callaza_i_lDeletingProgressCurrentValue; }
        }

        
        public string CALLAZA_p_DeletingCurrentObject
        {
           get { return this.callaza_i_sDeletingCurrentObject; }
        }

        public string CALLAZA_p_DeletingCurrentMessage
        {
            get { return this.callaza_i_sDeletingCurrentMessage; }
        }
    }
}
