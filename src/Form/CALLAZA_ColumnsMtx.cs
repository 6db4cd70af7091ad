using System;
using System.Collections;

namespace CALLAZA.Base.Form
{

    /// <summary>
    /// Clase que almacena un grupo de columnas compuestas por sus propiedades CALLAZA.
    /// </summary>
    /// <remarks>
    /// Objeto CALLAZA acedible desde CALLAZA_Form
    /// </remarks>
    public class CALLAZA_ColumnsMtx : CollectionBase
    {
        #region "Atributes"

        /// <summary>
        /// Column UIDs in the same order as the inner list; lookups and removals depend on both
        /// lists sharing indexes.
        /// </summary>
        private ArrayList callaza_i_alNames;

        private CALLAZA_Matrix callaza_i_clsMatrix;

        private String callaza_i_sBaseFormName = "CALLAZA_ColumnsMtx";

        #endregion

        #region "Constructors"

        /// <summary>
        /// Constructor vacio con la matriz a la que estará asociada la colección de columnas.
        /// </summary>
        public CALLAZA_ColumnsMtx(CALLAZA_Matrix callaza_a_clsMatrix)
        {
            callaza_i_clsMatrix = callaza_a_clsMatrix;
            callaza_i_alNames = new ArrayList();
        }

        #endregion

        #region "Collection class implementation"

        /// <summary>
        /// Matriz que contiene la colección de columnas.
        /// </summary>
        public CALLAZA_Matrix CALLAZA_p_ParentMatrix
        {
            get { return callaza_i_clsMatrix; }
        }

        /// <summary>
        /// Devuelve la colección de columnas cuyo valor ha cambiado.
        /// </summary>
        public CALLAZA_ColumnsMtx CALLAZA_p_ColumnsChanged
        {
            get
            {
                // Returns a new collection holding the same column objects, so changes to those
                // columns show in this collection too, while removing one from the result leaves
                // this collection unchanged.
                CALLAZA_ColumnsMtx callaza_l_clsColumnsMtx_return = new CALLAZA_ColumnsMtx(callaza_i_clsMatrix);
                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in this)
                {
                    if (callaza_l_clsColumnMtx.CALLAZA_p_ValueChanged)
                    {
                        callaza_l_clsColumnsMtx_return.CALLAZA_m_Add(callaza_l_clsColumnMtx);
                    }
                }
                return callaza_l_clsColumnsMtx_return;
            }
        }

        /// <summary>
        /// Devuelve la colección de columnas mandatorias de la matriz.
        /// </summary>
        public CALLAZA_ColumnsMtx CALLAZA_p_MandatoryColumns
        {
            get
            {
                // Built again on every read from the current mandatory flags; nothing is cached.
                CALLAZA_ColumnsMtx callaza_l_clsColumnsMtx_return = new CALLAZA_ColumnsMtx(callaza_i_clsMatrix);
                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in this)
                {
                    if (callaza_l_clsColumnMtx.CALLAZA_p_Mandatory)
                    {
                        callaza_l_clsColumnsMtx_return.CALLAZA_m_Add(callaza_l_clsColumnMtx);
                    }
                }
                return callaza_l_clsColumnsMtx_return;
            }
        }
        /// <summary>
        /// Obtener una columna por medio de su identificador.
        /// </summary>
        public CALLAZA_ColumnMtx this[String callaza_a_sColumnUID]
        {
            get
            {
                CALLAZA_ColumnMtx callaza_l_clsColumnMtx_return = null;
                String callaza_l_sMsg = "";
                // Searches by UID only; an alias is not matched here, unlike CALLAZA_m_Contains.
                Int32 callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sColumnUID);
                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsColumnMtx_return = (CALLAZA_ColumnMtx)this.List[callaza_l_iIndex];
                }
                else
                {
                    // The %par1% placeholder in the localized message is replaced with the missing
                    // UID.
                    callaza_l_sMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_ColumnMtx_01").Replace("%par1%", callaza_a_sColumnUID);
                    throw new IndexOutOfRangeException(callaza_l_sMsg);
                }
                return (callaza_l_clsColumnMtx_return);
            }
        }

        /// <summary>
        /// Obtener una columna por medio del indice.
        /// </summary>
        public CALLAZA_ColumnMtx this[Int32 callaza_a_iIndex]
        {
            get
            {
                CALLAZA_ColumnMtx callaza_l_clsColumnMtx_return = null;
                String callaza_l_sMsg = "";
                if (callaza_a_iIndex >= 0 && callaza_a_iIndex < this.List.Count)
                {
                    callaza_l_clsColumnMtx_return = (CALLAZA_ColumnMtx)this.List[callaza_a_iIndex];
                }
                else
                {
                    callaza_l_sMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_ColumnMtx_02").Replace("%par1%", callaza_a_iIndex.ToString());
                    throw new IndexOutOfRangeException(callaza_l_sMsg);
                }
                return (callaza_l_clsColumnMtx_return);
            }
        }

        /// <summary>
        /// Obtener una columna por medio de la columna cargada en memoria.
        /// </summary>
        public CALLAZA_ColumnMtx this[CALLAZA_ColumnMtx callaza_a_clsColumnMtx]
        {
            get
            {
                CALLAZA_ColumnMtx callaza_l_clsColumnMtx_return = null;
                String callaza_l_sMsg = "";
                // Matches by reference; the error message reads the UID of the given column, so a
                // null argument throws a null reference error instead.
                Int32 callaza_l_iIndex = this.List.IndexOf(callaza_a_clsColumnMtx);
                if (callaza_l_iIndex != -1)
                {
                    callaza_l_clsColumnMtx_return = (CALLAZA_ColumnMtx)this.List[callaza_l_iIndex];
                }
                else
                {
                    callaza_l_sMsg = CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_ColumnMtx_03").Replace("%par1%", callaza_a_clsColumnMtx.CALLAZA_p_ColumnUID);
                    throw new IndexOutOfRangeException(callaza_l_sMsg);
                }
                return (callaza_l_clsColumnMtx_return);
            }
        }

        /// <summary>
        /// Añadir una columna utilizando su identificador.
        /// </summary>
        public CALLAZA_ColumnMtx CALLAZA_m_Add(String callaza_a_sColumnUID)
        {
            CALLAZA_ColumnMtx callaza_l_clsColumnMtx_return = null;
            // A duplicate UID leaves the collection unchanged and returns null.
            if (!callaza_i_alNames.Contains(callaza_a_sColumnUID))
            {
                callaza_l_clsColumnMtx_return = new CALLAZA_ColumnMtx(callaza_a_sColumnUID, this);
                callaza_i_alNames.Add(callaza_a_sColumnUID);
                this.List.Add(callaza_l_clsColumnMtx_return);
            }
            return (callaza_l_clsColumnMtx_return);
        }

        /// <summary>
        /// Añadir una columna utilizando su objeto CALLAZA.Base.Form.CALLAZA_ColumnMtx
        /// </summary>
        public Boolean CALLAZA_m_Add(CALLAZA_ColumnMtx callaza_a_clsColumnMtx)
        {
            Boolean callaza_l_bReturn = false;
            // The column keeps its original parent collection even when it is added to another
            // one, as the filtered collections do.
            if (!callaza_i_alNames.Contains(callaza_a_clsColumnMtx.CALLAZA_p_ColumnUID))
            {
                callaza_i_alNames.Add(callaza_a_clsColumnMtx.CALLAZA_p_ColumnUID);
                this.List.Add(callaza_a_clsColumnMtx);
                callaza_l_bReturn = true;
            }

            return (callaza_l_bReturn);
        }

        /// <summary>
        /// Elimina una columna utilizando su identificador.
        /// </summary>
        public Boolean CALLAZA_m_Remove(String callaza_a_sColumnUID)
        {
            Boolean callaza_l_bReturn = false;
            Int32 callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_sColumnUID);
            if (callaza_l_iIndex != -1)
            {
                // OnRemoveComplete removes the matching UID from the name list.
                base.List.RemoveAt(callaza_l_iIndex);
                callaza_l_bReturn = true;
            }
            else
                throw new IndexOutOfRangeException(CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(callaza_i_sBaseFormName, "CALLAZA_m_Remove_01"));

            return (callaza_l_bReturn);
        }

        /// <summary>
        /// Elimina una columna utilizando su objeto CALLAZA.Base.Form.CALLAZA_ColumnMtx
        /// </summary>
        public Boolean CALLAZA_m_Remove(CALLAZA_ColumnMtx callaza_a_clsColumnMtx)
        {
            Boolean callaza_l_bReturn = false;
            Int32 callaza_l_iIndex = callaza_i_alNames.IndexOf(callaza_a_clsColumnMtx.CALLAZA_p_ColumnUID);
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
        /// Comprueba si existe una columna por su identificador o por su ColumnAlias (campo del datosource).
        /// </summary>
        public Boolean CALLAZA_m_Contains(String callaza_a_sColumnUID_OR_ColumnAlias)
        {
            CALLAZA_ColumnMtx callaza_l_clsColumnMtx_OUT = null;
            return CALLAZA_m_Contains(callaza_a_sColumnUID_OR_ColumnAlias, out callaza_l_clsColumnMtx_OUT);
        }

        /// <summary>
        /// Comprueba si existe una columna por su identificador o por su ColumnAlias (campo del datosource) eta función devuelve la columna en vez del bolean.
        /// </summary>
        public Boolean CALLAZA_m_Contains(String callaza_a_sColumnUID_OR_ColumnAlias, out CALLAZA_ColumnMtx callaza_a_clsColumnMtx)
        {
            Boolean callaza_l_bReturn = false;
            callaza_a_clsColumnMtx = null;
            // The UID is tried first; the alias is searched only when no UID matches, and the
            // first column with that alias wins.
            if (callaza_i_alNames.Contains(callaza_a_sColumnUID_OR_ColumnAlias))
            {
                callaza_a_clsColumnMtx = this[callaza_a_sColumnUID_OR_ColumnAlias];
                callaza_l_bReturn = true;
            }
            else
            {
                foreach (CALLAZA_ColumnMtx callaza_l_clsColumnMtx in this)
                {
                    // Columns without a data source have an empty alias, so an empty search string
                    // matches the first of them.
                    if (callaza_l_clsColumnMtx.CALLAZA_p_ColumnAlias == callaza_a_sColumnUID_OR_ColumnAlias)
                    {
                        callaza_a_clsColumnMtx = callaza_l_clsColumnMtx;
                        callaza_l_bReturn = true;
                        break;
                    }
                }
            }
            return (callaza_l_bReturn);
        }

        /// <summary>
        /// Resetear la propiedad CALLAZA_p_ValueChanged que indica si la columna ha sido modificada
        /// </summary>
        public void CALLAZA_m_ResetColumnsChangedProperty()
        {
            // Clears only the changed flags; values and data sources are left as they are.
            foreach (Object callaza_l_objColumnMtx in this)
            {
                ((CALLAZA_ColumnMtx)callaza_l_objColumnMtx).CALLAZA_p_ValueChanged = false;
            }
        }

        protected override void OnRemoveComplete(Int32 index, Object value)
        {
            // Keeps the name list aligned with the item list after any removal from the base
            // collection.
            callaza_i_alNames.RemoveAt(index);
            base.OnRemoveComplete(index, value);
        }

        protected override void OnClearComplete()
        {
            // Empties the UID list together with the items so the same columns can be added again.
            callaza_i_alNames.Clear();
            base.OnClearComplete();
        }
        #endregion
    }
}
