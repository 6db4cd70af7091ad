/*
 * Carries the progress of an insertion to event handlers. It holds two separate counter pairs: an
 * overall maximum and current value, and a row count and current row. It also holds an object name
 * and a message. Everything is set once in the constructor and read through getters.
 */
using System;

namespace CALLAZA.Base.CodeListSql
{
    public class CALLAZA_InsertingEventArgs : EventArgs
    {
         private long callaza_i_lInsertingProgressMaxValue;
		private long callaza_i_lInsertingProgressCurrentValue;
        private long callaza_i_lInsertingTableRowsCount;
		private long callaza_i_lInsertingTableCurrentRow;
		private string callaza_i_sInsertingCurrentObject = "";
		private string callaza_i_sInsertingCurrentMessage = "";

        /// <summary>
        /// The parameter order differs from the field order: the object name and message come
        /// before the row count and current row, so callers must pass the two long pairs around the
        /// strings.
        /// </summary>
        public CALLAZA_InsertingEventArgs(
        long callaza_a_lInsertingProgressMaxValue,
        long callaza_a_lInsertingProgressCurrentValue,
		string callaza_a_sInsertingCurrentObject,
		string callaza_a_sInsertingCurrentMessage,
        long callaza_a_lInsertingTableRowsCount,
        long callaza_a_lInsertingTableCurrentRow			
			) :
			base()
		{
            this.callaza_i_lInsertingProgressMaxValue = callaza_a_lInsertingProgressMaxValue;
            this.callaza_i_lInsertingProgressCurrentValue = callaza_a_lInsertingProgressCurrentValue;
            this.callaza_i_sInsertingCurrentObject = callaza_a_sInsertingCurrentObject;
            this.callaza_i_sInsertingCurrentMessage = callaza_a_sInsertingCurrentMessage;
			this.callaza_i_lInsertingTableRowsCount = callaza_a_lInsertingTableRowsCount;
			this.callaza_i_lInsertingTableCurrentRow = callaza_a_lInsertingTableCurrentRow;
		}

		public long CALLAZA_p_InsertingProgressMaxValue
		{
            get { return this.callaza_i_lInsertingProgressMaxValue; }
		}

		public long CALLAZA_p_InsertingProgressCurrentValue
		{
            get { return this.callaza_i_lInsertingProgressCurrentValue; }
		}

	
		public string CALLAZA_p_InsertingCurrentObject
		{
            get { return this.callaza_i_sInsertingCurrentObject; }
		}

		public string CALLAZA_p_InsertingCurrentMessage
		{
            get { return this.callaza_i_sInsertingCurrentMessage; }
		}

        /// <summary>
        /// This pair is independent of the overall progress pair; for example, a handler may show 3
        /// of 10 overall and 250 of 1000 rows at the same time.
        /// </summary>
        public long CALLAZA_p_InsertingTableRowsCount
		{
            get { return this.callaza_i_lInsertingTableRowsCount; }
        }

        public long CALLAZA_p_InsertingTableCurrentRow
        {
            get { return this.callaza_i_lInsertingTableCurrentRow; }
        }
	}
}
