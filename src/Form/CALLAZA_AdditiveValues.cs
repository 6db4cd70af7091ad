/*
 * Keeps additive field entries in a CollectionBase list together with a parallel ArrayList of
 * their identifiers, where the identifier at each index belongs to the entry at the same index.
 * Both Add methods check the identifier list first, so through them an identifier is stored at
 * most once. Lookups and removals by identifier find the index in that list and then use it on the
 * entry list. Removing through the list triggers OnRemoveComplete, which drops the identifier at
 * the same index, and clearing triggers OnClearComplete, so both lists stay the same length.
 * Unknown entries make lookups and removals throw IndexOutOfRangeException with a text from
 * CALLAZA_Lang.
 */
using SAPbouiCOM;
using System;
using System.Collections;

namespace CALLAZA.Base.Form
{
    /// <summary>
    /// Clase que almacena un campo aditivo.
    /// </summary>
    /// <remarks>
    /// Obejto CALLAZA acedible desde CALLAZA_Form.CALLAZA_p_AdditiveValues
    /// </remarks>
    public class CALLAZA_AdditiveValues : CollectionBase
    {
        #region "Attributes"

        /// <summary>
        /// Identifiers in the same order as the entries in List; must stay index-aligned with it.
        /// </summary>
        private ArrayList callaza_i_alNames;

        private CALLAZA_Form callaza_i_clsForm;

        /// <summary>
        /// Key passed to CALLAZA_Lang to pick this class's error message texts.
        /// </summary>
        private String callaza_i_sBaseFormName = "CALLAZA_AdditiveValues";

        #endregion

        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callaza_a_clsForm">Formulario</param>
        public CALLAZA_AdditiveValues(CALLAZA_Form callaza_a_clsForm)
        {
            callaza_i_clsForm = callaza_a_clsForm;
            callaza_i_alNames = new ArrayList();
        }

        #endregion

        #region "Collection class implementation"

        /// <summary>
        /// Formulario.
        /// </summary>
        public CALLAZA_Form CALLAZA_p_ParentForm
        {
            get { return callaza_i_clsForm; }
        }

        /// <summary>
        /// Busqueda de un campo aditivo por su identificador.
        /// </summary>
        public CALLAZA_AdditiveValue this[String callaza_a_sIdentifier]
        {
            get
            {
                CALLAZA_AdditiveValue callaza_l_clsAdditiveValue = null;
                // ArrayList.IndexOf compares strings by value and case-sensitively, so the
                // identifier must match its exact casing.
                Int32 callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sIdentifier);
                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsAdditiveValue = (CALLAZA_AdditiveValue)this.List[callaza_l_iIndex];
                }
                else
                    throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_AdditiveValue_01"));
                return (callaza_l_clsAdditiveValue);
            }
        }

        /// <summary>
        /// Busqueda de un campo aditivo por el índice.
        /// </summary>
        public CALLAZA_AdditiveValue this[Int32 callaza_a_iIndex]
        {
            get
            {
                CALLAZA_AdditiveValue callaza_l_clsAdditiveValue = null;
                // Explicit range check, so an out-of-range index throws with the localized message
                // instead of the list's own ArgumentOutOfRangeException.
                if (callaza_a_iIndex >= 0 && callaza_a_iIndex < this.List.Count)
                {
                    callaza_l_clsAdditiveValue = (CALLAZA_AdditiveValue)this.List[callaza_a_iIndex];
                }
                else
                    throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_AdditiveValue_02"));
                return (callaza_l_clsAdditiveValue);
            }
        }

        /// <summary>
        /// Busqueda de un campo aditivo por el objeto del campo aditivo.
        /// </summary>
        public CALLAZA_AdditiveValue this[CALLAZA_AdditiveValue callaza_a_clsAdditiveValue]
        {
            get
            {
                CALLAZA_AdditiveValue callaza_l_clsAdditiveValue = null;
                // CALLAZA_AdditiveValue does not override Equals, so this matches only the same
                // object reference and returns that same object; a different object with an equal
                // identifier is not found.
                Int32 callaza_l_iIndex = this.List.IndexOf(callaza_a_clsAdditiveValue);
                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsAdditiveValue = (CALLAZA_AdditiveValue)this.List[callaza_l_iIndex];
                }
                else
                    throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_AdditiveValue_03"));
                return (callaza_l_clsAdditiveValue);
            }
        }

        /// <summary>
        /// Añadir un campo aditivo
        /// </summary>
        public CALLAZA_AdditiveValue CALLAZA_m_Add(String callaza_a_sIdentifier, String callaza_a_sTable, String callaza_a_sField, String callaza_a_sValue)
        {
            CALLAZA_AdditiveValue callaza_l_clsAdditiveValue = null;
            // A duplicate identifier adds nothing and returns null, so callers must check the
            // result; adding A twice returns an entry the first time and null the second.
            if (!callaza_i_alNames.Contains(callaza_a_sIdentifier))
            {
                callaza_l_clsAdditiveValue = new CALLAZA_AdditiveValue(callaza_a_sIdentifier, callaza_a_sTable, callaza_a_sField, callaza_a_sValue, this);
                // Identifier and entry are appended together, so index n refers to the same item
                // in both lists.
                callaza_i_alNames.Add(callaza_a_sIdentifier);
                this.List.Add(callaza_l_clsAdditiveValue);
            }
            return (callaza_l_clsAdditiveValue);
        }

        /// <summary>
        /// Añadir un campo aditivo
        /// </summary>
        public Boolean CALLAZA_m_Add(CALLAZA_AdditiveValue callaza_a_clsAdditiveValue)
        {
            Boolean callaza_l_bReturn = false;
            // Returns false for a duplicate identifier; the added object keeps its own parent
            // reference, which may point to another collection.
            if (!callaza_i_alNames.Contains(callaza_a_clsAdditiveValue.CALLAZA_p_Identifier))
            {
                callaza_i_alNames.Add(callaza_a_clsAdditiveValue.CALLAZA_p_Identifier);
                this.List.Add(callaza_a_clsAdditiveValue);
                callaza_l_bReturn = true;
            }
            return (callaza_l_bReturn);
        }

        /// <summary>
        /// Eliminar campo aditivo
        /// </summary>
        public Boolean CALLAZA_m_Remove(String callaza_a_sIdentifier)
        {
            Boolean callaza_l_bReturn = false;
            Int32 callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sIdentifier);
            if (callaza_l_iIndex != -1)
            {
                // Removing from List fires OnRemoveComplete, which deletes the identifier at the
                // same index; with identifiers [A, B], removing A calls RemoveAt(0) on both and
                // leaves [B]. An unknown identifier throws rather than returning false.
                base.List.RemoveAt(callaza_l_iIndex);
                callaza_l_bReturn = true;
            }
            else
                throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_Remove_01"));
            return (callaza_l_bReturn);
        }

        /// <summary>
        /// Eliminar campo aditivo
        /// </summary>
        public Boolean CALLAZA_m_Remove(CALLAZA_AdditiveValue callaza_a_clsAdditiveValue)
        {
            Boolean callaza_l_bReturn = false;
            // Matches by identifier, not by reference, so whatever stored entry has the argument's
            // identifier is the one removed.
            Int32 callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_clsAdditiveValue.CALLAZA_p_Identifier);
            if (callaza_l_iIndex != -1)
            {
                base.List.RemoveAt(callaza_l_iIndex);
                callaza_l_bReturn = true;
            }
            else
                throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_Remove_02"));
            return (callaza_l_bReturn);
        }

        /// <summary>
        /// Ver si existe el campo aditivo
        /// </summary>
        public Boolean CALLAZA_m_Contains(String callaza_a_sIdentifier)
        {
            // Checks only the identifier list and never throws, unlike the string indexer.
            return (callaza_i_alNames.Contains(callaza_a_sIdentifier));
        }

        protected override void OnRemoveComplete(Int32 index, Object value)
        {
            // Keeps the identifier list aligned after each removal made through List.
            callaza_i_alNames.RemoveAt(index);
            base.OnRemoveComplete(index, value);
        }

        protected override void OnClearComplete()
        {
            // Clearing the collection empties List; this empties the identifiers to match.
            callaza_i_alNames.Clear();
            base.OnClearComplete();
        }
        #endregion
    }
}
