/*
 * Keeps one query result and a row cursor for a form, and copies the chosen row into the form's
 * items by matching each result column to the item whose UID equals the column name, writing
 * through CALLAZA_p_ValueConverted. CALLAZA_m_GetDataSupply and CALLAZA_m_RefreshDataSupply load
 * rows without showing any of them. The Move and Refresh methods then pick a row, and
 * CALLAZA_m_SetItemValues clamps that row into range and copies it. After its work, each public
 * loading or moving method clears the items' changed flags, so values copied from the database do
 * not count as edits. CALLAZA_m_SetItemsValuesFromRecord is separate: it copies the first row of
 * its own query and leaves the cursor alone.
 */
using System;
using CALLAZA.Base.DataSupply;

namespace CALLAZA.Base.Form
{
    public class CALLAZA_FormDataSupply
    {
        CALLAZA_Form callaza_i_clsForm = null;
        SAPbobsCOM.Company callaza_i_sboCompany = null;

        /// <summary>
        /// Current result set, null until the first load and replaced on each retrieve; the cursor
        /// fields below index into its rows.
        /// </summary>
        CALLAZA_DataSupply callaza_i_clsDataSupply = null;
        /// <summary>
        /// Select text of the last CALLAZA_m_GetDataSupply call, rerun by
        /// CALLAZA_m_RefreshDataSupply; it stays empty until a load.
        /// </summary>
        string callaza_i_sDataSupplySelect = "";

        const int callaza_i_iFirstRecord = 0;
        /// <summary>
        /// Row count and the last valid index (count minus one), for example 5 rows give 4 and 0
        /// rows give -1.
        /// </summary>
        int callaza_i_iRecordCount = 0;
        int callaza_i_iLastRecord = 0;
        /// <summary>
        /// Current row, with -1 meaning no row has been shown since the last
        /// CALLAZA_m_GetDataSupply.
        /// </summary>
        int callaza_i_iCurrentRecord = -1;
        /// <summary>
        /// Row last copied into the items, with -1 for none; CALLAZA_m_SetItemValues skips the copy
        /// when asked for this same row again.
        /// </summary>
        int callaza_i_iLastSelectedRecord = -1;

        /// <summary>
        /// When true, the current row is copied again even if it was the last one copied, which
        /// overwrites anything written to the items since.
        /// </summary>
        bool callaza_i_bAlwaysRefreshRecord = false;

        public CALLAZA_FormDataSupply(CALLAZA_Form callaza_a_clsForm)
        {
            callaza_i_clsForm = callaza_a_clsForm;
            callaza_i_sboCompany = callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany;
        }

        public CALLAZA_Form CALLAZA_p_ParentForm
        {
            get { return callaza_i_clsForm; }
        }

        public CALLAZA_DataSupply CALLAZA_p_DataSupply
        {
            get { return callaza_i_clsDataSupply; }
        }
        
        public string CALLAZA_p_DataSupplySelect
        {
            get { return callaza_i_sDataSupplySelect; }
        }
        
        public int CALLAZA_p_RecordCount
        {
            get { return callaza_i_iRecordCount; }
        }
            
        public int CALLAZA_p_CurrentRecord
        {
            get { return callaza_i_iCurrentRecord; }
        }

        public int CALLAZA_p_LastSelectedRecord
        {
            get { return callaza_i_iLastSelectedRecord; }
        }

        public bool CALLAZA_p_AlwaysRefreshRecord
        {
            set { callaza_i_bAlwaysRefreshRecord = value; }
        }
        
        /// <summary>
        /// Runs the query, keeps the select text for later refreshes, forgets the rows of the last
        /// query and clears every changed flag; it does not show a row.
        /// </summary>
        public void CALLAZA_m_GetDataSupply(string callaza_a_sDataSupplySelect)
        {
            callaza_i_sDataSupplySelect = callaza_a_sDataSupplySelect;
            CALLAZA_m_RetrieveDataSupply(callaza_i_sDataSupplySelect);
            // Reset after the load, so the next CALLAZA_m_MoveNext steps from -1 to 0 and shows
            // the first row.
            callaza_i_iCurrentRecord = -1;

            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }
        
        /// <summary>
        /// Reruns the stored select but keeps the current row number; no row is copied until a Move
        /// or Refresh call, which clamps the number if the new result is shorter.
        /// </summary>
        public void CALLAZA_m_RefreshDataSupply()
        {
            CALLAZA_m_RetrieveDataSupply(callaza_i_sDataSupplySelect);

            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }
        
        public void CALLAZA_m_RefreshCurrentItemsValues()
        {
            // Forgetting the last copied row forces the current row to be copied again, even when
            // it is already shown.
            callaza_i_iLastSelectedRecord = -1;
            CALLAZA_m_SetItemValues(callaza_i_iCurrentRecord);

            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }
        
        /// <summary>
        /// The number may be out of range; CALLAZA_m_SetItemValues clamps it, so 9 with 5 rows
        /// shows row 4 and -3 shows row 0.
        /// </summary>
        public void CALLAZA_m_RefreshItemsValues(int callaza_a_iRecordNumber)
        {
            callaza_i_iCurrentRecord = callaza_a_iRecordNumber;
            CALLAZA_m_SetItemValues(callaza_i_iCurrentRecord);
            
            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }
        
        /// <summary>
        /// Returns true only when the query has a row, in which case every column of that row is
        /// written to its item; with no rows no item is touched and false is returned.
        /// </summary>
        public bool CALLAZA_m_SetItemsValuesFromRecord(string callaza_a_sSelect)
        {
            bool callaza_l_bReturn = false;

            CALLAZA_DataSupply callaza_l_clsDataSupply = null;
            CALLAZA_Item callaza_l_clsItem = null;

            try
            {
                callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                
                // Temporary result, disposed in the finally block; the stored result and cursor
                // are not touched.
                callaza_l_clsDataSupply = new CALLAZA_DataSupply(callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_p_SboCompany, callaza_a_sSelect);
                if (callaza_l_clsDataSupply.CALLAZA_p_Rows.Count > 0)
                {
                    CALLAZA_Row callaza_l_clsRow = callaza_l_clsDataSupply.CALLAZA_p_Rows[0];
                    foreach (CALLAZA_Column callaza_l_clsColumn in callaza_l_clsDataSupply.CALLAZA_p_Columns)
                    {
                        string callaza_l_sColumnName = callaza_l_clsColumn.CALLAZA_p_Name;
                        // Every column name must be an item UID on the form, otherwise the lookup
                        // throws and the whole call fails; the message then names no earlier item.
                        callaza_l_clsItem = null;
                        callaza_l_clsItem = callaza_i_clsForm.CALLAZA_p_Items[callaza_l_sColumnName];
                        callaza_l_clsItem.CALLAZA_p_ValueConverted = callaza_l_clsRow.CALLAZA_p_Columns[callaza_l_clsColumn].CALLAZA_p_Value;
                    }
                    callaza_l_bReturn = true;
                }
            }
            catch (Exception callaza_l_clsException)
            {
                // The wrapped message names the item being written, or no item when the lookup
                // itself failed.
                throw new Exception("CALLAZA_FormDataSupply :: " + (callaza_l_clsItem != null ? callaza_l_clsItem.CALLAZA_p_ItemUID : "") + "::" + callaza_l_clsException.Message);
            }
            finally
            {
                // Runs on success and on failure, so the changed flags are cleared even when
                // copying stopped partway.
                callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
                if (callaza_l_clsDataSupply != null)
                {
                    callaza_l_clsDataSupply.Dispose();
                }
            }

            return callaza_l_bReturn;
        }
        
        public void CALLAZA_m_MoveFirst()
        {
            CALLAZA_m_SetItemValues(callaza_i_iFirstRecord);
            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }

        /// <summary>
        /// The field is decremented before clamping: from -1 (nothing shown) it becomes -2, which
        /// is clamped to the first row.
        /// </summary>
        public void CALLAZA_m_MovePrevious()
        {
            CALLAZA_m_SetItemValues(--callaza_i_iCurrentRecord);
            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }
        
        /// <summary>
        /// From the last row, for example 4 of 5 rows, the field becomes 5 and is clamped back to
        /// 4; that row was the last one copied, so nothing is rewritten unless AlwaysRefreshRecord
        /// is set.
        /// </summary>
        public void CALLAZA_m_MoveNext()
        {
            CALLAZA_m_SetItemValues(++callaza_i_iCurrentRecord);
            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }

        public void CALLAZA_m_MoveLast()
        {
            CALLAZA_m_SetItemValues(callaza_i_iLastRecord);
            callaza_i_clsForm.CALLAZA_p_Items.CALLAZA_m_ResetItemsChangedProperty();
        }

        private void CALLAZA_m_RetrieveDataSupply(string callaza_a_sDataSupplySelect)
        {
            // The old result is disposed before the new one is loaded, so only one result is held
            // at a time; its rows and the row last copied from it are forgotten, also when the new
            // query fails.
            if (callaza_i_clsDataSupply != null)
            {
                callaza_i_clsDataSupply.Dispose();
                callaza_i_clsDataSupply = null;
                callaza_i_iRecordCount = 0;
                callaza_i_iLastSelectedRecord = -1;
            }
            
            callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
            callaza_i_clsDataSupply = new CALLAZA_DataSupply(callaza_i_sboCompany, callaza_a_sDataSupplySelect);
            callaza_i_iRecordCount = callaza_i_clsDataSupply.CALLAZA_p_Rows.Count;
            // With 0 rows this becomes -1, and CALLAZA_m_SetItemValues then copies nothing because
            // the count is 0.
            callaza_i_iLastRecord = callaza_i_iRecordCount - 1;
        }
        
        /// <summary>
        /// Does nothing when there are no rows. Otherwise it clamps the requested index to
        /// 0..LastRecord, stores it as current and copies that row's columns into the items.
        /// </summary>
        private void CALLAZA_m_SetItemValues(int callaza_a_iRecord)
        {
            CALLAZA_Item callaza_l_clsItem = null;

            try
            {
                if (callaza_i_iRecordCount > 0)
                {
                    if (callaza_a_iRecord > callaza_i_iLastRecord)
                    {
                        callaza_i_iCurrentRecord = callaza_i_iLastRecord;
                    }
                    else if (callaza_a_iRecord < 0)
                    {
                        callaza_i_iCurrentRecord = callaza_i_iFirstRecord;
                    }
                    else
                    {
                        callaza_i_iCurrentRecord = callaza_a_iRecord;
                    }
                
                    if (callaza_i_iCurrentRecord >= 0 && callaza_i_iCurrentRecord <= callaza_i_iLastRecord)
                    {
                        // Skipping a repeat copy keeps edits made in the items while the user
                        // stays on the same row.
                        if (callaza_i_iCurrentRecord != callaza_i_iLastSelectedRecord || callaza_i_bAlwaysRefreshRecord)
                        {
                            callaza_i_clsForm.CALLAZA_p_AddOn.CALLAZA_m_SetCultureInfoUS();
                            CALLAZA_Row callaza_l_clsRow = callaza_i_clsDataSupply.CALLAZA_p_Rows[callaza_i_iCurrentRecord];
                            foreach (CALLAZA_Column callaza_l_clsColumn in callaza_i_clsDataSupply.CALLAZA_p_Columns)
                            {
                                // Cleared first, so a missing item UID is not reported as the
                                // item before.
                                callaza_l_clsItem = null;
                                callaza_l_clsItem = callaza_i_clsForm.CALLAZA_p_Items[callaza_l_clsColumn.CALLAZA_p_Name];
                                callaza_l_clsItem.CALLAZA_p_ValueConverted = callaza_l_clsRow.CALLAZA_p_Columns[callaza_l_clsColumn].CALLAZA_p_Value;
                            }
                            // Recorded only after every column has been copied; if a write throws,
                            // the old value stays, so a retry copies the row again.
                            callaza_i_iLastSelectedRecord = callaza_i_iCurrentRecord;
                        }
                    }
                }
            }
            catch (Exception callaza_l_clsException)
            {
                throw new Exception("CALLAZA_FormDataSupply :: " + (callaza_l_clsItem != null ? callaza_l_clsItem.CALLAZA_p_ItemUID : "") + "::" + callaza_l_clsException.Message);
            }
        }
    }
}
