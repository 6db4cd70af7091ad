/*
 * Holds a form's items in the order they were added, together with a parallel ArrayList of their
 * UIDs that is kept index for index with CollectionBase's inner list. A UID lookup is therefore an
 * IndexOf on the names followed by the same index into List. Both add methods append to both
 * lists. Removal goes through List, so OnRemoveComplete and OnClearComplete keep the names
 * aligned. The filter properties build new collections that hold the same item objects but have
 * their own name lists, so changing a filtered collection leaves this one unchanged.
 */
using System;
using System.Collections;

namespace CALLAZA.Base.Form
{
    public class CALLAZA_Items : CollectionBase
    {
        /// <summary>
        /// Entry i is the UID of List[i]; a UID is never added twice because both add methods check
        /// this list first.
        /// </summary>
        ArrayList callaza_i_alNames;
        CALLAZA_Form callaza_i_clsForm;

        string callaza_i_sBaseFormName = "CALLAZA_Items";

        public CALLAZA_Items(CALLAZA_Form callaza_a_clsForm)
        {
            callaza_i_clsForm = callaza_a_clsForm;
            callaza_i_alNames = new ArrayList();
        }
        
        #region Prop In
        
        public CALLAZA_Form CALLAZA_p_ParentForm
        {
            get { return callaza_i_clsForm; }
        }
        
        /// <summary>
        /// A new collection is built on each read; its items still report this collection as their
        /// CALLAZA_p_ParentCollection.
        /// </summary>
        public CALLAZA_Items CALLAZA_p_ItemsChanged
        {
            get
            {
                CALLAZA_Items callaza_l_clsItems = new CALLAZA_Items(callaza_i_clsForm);
                foreach (CALLAZA_Item callaza_l_clsItem in this)
                {
                    if (callaza_l_clsItem.CALLAZA_p_ValueChanged)
                    {
                        callaza_l_clsItems.CALLAZA_m_Add(callaza_l_clsItem);
                    }
                }
                return callaza_l_clsItems;
            }
        }
        
        public CALLAZA_Items CALLAZA_p_MandatoryItems
        {
            get
            {
                CALLAZA_Items callaza_l_clsItems = new CALLAZA_Items(callaza_i_clsForm);
                foreach (CALLAZA_Item callaza_l_clsItem in this)
                {
                    if (callaza_l_clsItem.CALLAZA_p_Mandatory)
                    {
                        callaza_l_clsItems.CALLAZA_m_Add(callaza_l_clsItem);
                    }
                }
                return callaza_l_clsItems;
            }
        }
        
        public CALLAZA_Items CALLAZA_p_ForeignKeyItems
        {
            get
            {
                // Keyed by CALLAZA_p_ForeignKeyIndex, so the result is ordered by that string and
                // not by when items were added; two items with the same index make Add throw an
                // ArgumentException.
                SortedList callaza_l_slForeignKeyItems = new SortedList();
                CALLAZA_Items callaza_l_clsItems = new CALLAZA_Items(callaza_i_clsForm);
                foreach (CALLAZA_Item callaza_l_clsItem in this)
                {
                    if (callaza_l_clsItem.CALLAZA_p_ForeignKey)
                    {
                        callaza_l_slForeignKeyItems.Add(callaza_l_clsItem.CALLAZA_p_ForeignKeyIndex, callaza_l_clsItem);
                    }
                }

                // GetByIndex walks the keys in sorted order, for example indexes "2", "1" and "3"
                // produce the items in the order 1, 2, 3.
                for (int callaza_l_iIndex = 0; callaza_l_iIndex < callaza_l_slForeignKeyItems.Count; callaza_l_iIndex++)
                {
                    callaza_l_clsItems.CALLAZA_m_Add((CALLAZA_Item)callaza_l_slForeignKeyItems.GetByIndex(callaza_l_iIndex));
                }

                return callaza_l_clsItems;
            }
        }
        
        /// <summary>
        /// The first primary key item in insertion order, or null when there is none; any later
        /// primary key items are ignored.
        /// </summary>
        public CALLAZA_Item CALLAZA_p_PrimaryKeyItem
        {
            get
            {
                CALLAZA_Item callaza_l_clsItem = null;
                foreach (CALLAZA_Item callaza_l_clsItemsCol in this)
                {
                    if (callaza_l_clsItemsCol.CALLAZA_p_PrimaryKey)
                    {
                        callaza_l_clsItem = callaza_l_clsItemsCol;
                        break;
                    }
                }
                return callaza_l_clsItem;
            }
        }
        
        #endregion
        
        #region Prop InOut
        
        /// <summary>
        /// The UID comparison is case-sensitive. An unknown UID throws instead of returning null,
        /// which is how CALLAZA_FormDataSupply fails on a column that has no matching item.
        /// </summary>
        public CALLAZA_Item this[string callaza_a_sItemUID]
        {
            get
            {
                CALLAZA_Item callaza_l_clsItem = null;
                int callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sItemUID);

                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsItem = (CALLAZA_Item)List[callaza_l_iIndex];
                }
                else
                {
                    throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Item_01") + " {" + callaza_a_sItemUID + "} !");
                }

                return callaza_l_clsItem;
            }
        }
        
        public CALLAZA_Item this[int callaza_a_iIndex]
        {
            get
            {
                CALLAZA_Item callaza_l_clsItem = null;

                if (callaza_a_iIndex >= 0 && callaza_a_iIndex < List.Count)
                {
                    callaza_l_clsItem = (CALLAZA_Item)List[callaza_a_iIndex];
                }
                else
                {
                    throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Item_02") + " [" + callaza_a_iIndex.ToString() + "] !");
                }

                return callaza_l_clsItem;
            }
        }
        
        /// <summary>
        /// List.IndexOf uses Equals, and CALLAZA_Item defines no override, so only the same
        /// instance is found; a different object with the same UID throws.
        /// </summary>
        public CALLAZA_Item this[CALLAZA_Item callaza_a_clsItem]
        {
            get
            {
                CALLAZA_Item callaza_l_clsItem = null;
                int callaza_l_iIndex = List.IndexOf(callaza_a_clsItem);

                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsItem = (CALLAZA_Item)List[callaza_l_iIndex];
                }
                else
                {
                    throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_Item_03") + " {" + callaza_a_clsItem.CALLAZA_p_ItemUID + "} !");
                }

                return callaza_l_clsItem;
            }
        }
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Returns null when the UID is already present and leaves the existing item in place; the
        /// name is added before the item so both lists keep the same length.
        /// </summary>
        public CALLAZA_Item CALLAZA_m_Add(string callaza_a_sItemUID)
        {
            CALLAZA_Item callaza_l_clsItem = null;
            if (!callaza_i_alNames.Contains(callaza_a_sItemUID))
            {
                callaza_l_clsItem = new CALLAZA_Item(callaza_a_sItemUID, this);
                callaza_i_alNames.Add(callaza_a_sItemUID);
                List.Add(callaza_l_clsItem);
            }
            return callaza_l_clsItem;
        }
        
        /// <summary>
        /// Returns false on a duplicate UID; the added item keeps its original parent collection.
        /// </summary>
        public bool CALLAZA_m_Add(CALLAZA_Item callaza_a_clsItem)
        {
            bool callaza_l_bReturn = false;

            if (!callaza_i_alNames.Contains(callaza_a_clsItem.CALLAZA_p_ItemUID))
            {
                callaza_i_alNames.Add(callaza_a_clsItem.CALLAZA_p_ItemUID);
                List.Add(callaza_a_clsItem);
                callaza_l_bReturn = true;
            }

            return callaza_l_bReturn;
        }
        
        /// <summary>
        /// Never returns false: an unknown UID throws. List.RemoveAt fires OnRemoveComplete, which
        /// removes the matching name.
        /// </summary>
        public bool CALLAZA_m_Remove(string callaza_a_sItemUID)
        {
            bool callaza_l_bReturn = false;
            int callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sItemUID);

            if (callaza_l_iIndex != -1)
            {
                List.RemoveAt(callaza_l_iIndex);
                callaza_l_bReturn = true;
            }
            else
            {
                throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_Remove_01"));
            }

            return callaza_l_bReturn;
        }
        
        public bool CALLAZA_m_Remove(CALLAZA_Item callaza_a_clsItem)
        {
            bool callaza_l_bReturn = false;
            int callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_clsItem.CALLAZA_p_ItemUID);

            if (callaza_l_iIndex != -1)
            {
                List.RemoveAt(callaza_l_iIndex);
                callaza_l_bReturn = true;
            }
            else
            {
                throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_Remove_02"));
            }

            return callaza_l_bReturn;
        }
        
        public bool CALLAZA_m_Contains(string callaza_a_sItemUID)
        {
            return callaza_i_alNames.Contains(callaza_a_sItemUID);
        }
        
        /// <summary>
        /// Clears the flag that both value setters of CALLAZA_Item set; CALLAZA_FormDataSupply
        /// calls this after every load or row change.
        /// </summary>
        public void CALLAZA_m_ResetItemsChangedProperty()
        {
            foreach (CALLAZA_Item callaza_l_clsItem in this)
            {
                callaza_l_clsItem.CALLAZA_p_ValueChanged = false;
            }
        }
        
        #endregion
        
        #region Protected Methods
        
        /// <summary>
        /// Removes the name at the same index as the removed item, so the lookup by UID stays
        /// aligned for every removal made through List.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            callaza_i_alNames.RemoveAt(index);
            base.OnRemoveComplete(index, value);
        }
        
        /// <summary>
        /// Runs after Clear(), so the name list empties together with the items.
        /// </summary>
        protected override void OnClearComplete()
        {
            callaza_i_alNames.Clear();
            base.OnClearComplete();
        }
        
        #endregion
    }
}
