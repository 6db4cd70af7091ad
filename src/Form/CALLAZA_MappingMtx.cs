namespace CALLAZA.Base.Form
{
    /// <summary>
    /// Where a matrix column is stored: one user-table field per user table, as CALLAZA_Mapping is
    /// for an item.
    /// </summary>
    public class CALLAZA_MappingMtx : CALLAZA_Mapping
    {
        public CALLAZA_MappingMtx(CALLAZA_ColumnMtx callaza_a_clsColumnMtx)
        {
        }
    }
}
