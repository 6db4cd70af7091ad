// Stand-in for the ERP client's UI API: the matrix, its columns and cells. Rows (from 1) hold the
// cell values; a column bound to a user data source exchanges values with it through GetLineData,
// SetLineData and AddRow, as in the client.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace SAPbouiCOM
{
    public class Matrix
    {
        internal readonly List<Dictionary<string, string>> callaza_i_rows = new List<Dictionary<string, string>>();
        readonly List<int> callaza_i_selected = new List<int>();

        internal Matrix(Item callaza_a_item, XmlElement callaza_a_specific)
        {
            Item = callaza_a_item;
            Columns = new Columns();
            if (callaza_a_specific == null) return;
            SelectionMode = (BoMatrixSelect)Layout.Int(callaza_a_specific, "SelectionMode", 0);
            foreach (XmlElement callaza_l_column in callaza_a_specific.SelectNodes("columns/action/column"))
                Columns.callaza_i_list.Add(new Column(this, callaza_l_column));
        }

        public Item Item { get; private set; }
        public Columns Columns { get; private set; }
        public int RowCount { get { return callaza_i_rows.Count; } }
        public BoMatrixSelect SelectionMode { get; set; }

        /// <summary>Copies the row's cells into the columns' user data sources.</summary>
        public void GetLineData(int RowNum)
        {
            Dictionary<string, string> callaza_l_row = CALLAZA_m_Row(RowNum);
            foreach (Column callaza_l_column in Columns)
            {
                string callaza_l_sValue;
                UserDataSource callaza_l_uds = callaza_l_column.CALLAZA_p_UserDataSource;
                if (callaza_l_uds != null) callaza_l_uds.ValueEx = callaza_l_row.TryGetValue(callaza_l_column.UniqueID, out callaza_l_sValue) ? callaza_l_sValue : "";
            }
        }

        /// <summary>Copies the columns' user data sources into the row's cells.</summary>
        public void SetLineData(int RowNum)
        {
            CALLAZA_m_Fill(CALLAZA_m_Row(RowNum));
        }

        /// <summary>Adds rows filled from the columns' user data sources, at the end or after row Position.</summary>
        public void AddRow(int RowCount = 1, int Position = -1)
        {
            for (int i = 0; i < RowCount; i++)
            {
                Dictionary<string, string> callaza_l_row = new Dictionary<string, string>();
                CALLAZA_m_Fill(callaza_l_row);
                callaza_i_rows.Insert(Position < 0 ? callaza_i_rows.Count : Position + i, callaza_l_row);
            }
        }

        public void DeleteRow(int RowNum)
        {
            CALLAZA_m_Row(RowNum);
            callaza_i_rows.RemoveAt(RowNum - 1);
            callaza_i_selected.Remove(RowNum);
            for (int i = 0; i < callaza_i_selected.Count; i++)
                if (callaza_i_selected[i] > RowNum) callaza_i_selected[i]--;
        }

        public void Clear()
        {
            callaza_i_rows.Clear();
            callaza_i_selected.Clear();
        }

        public void SelectRow(int RowNum, bool Select, bool MultiSelect)
        {
            CALLAZA_m_Row(RowNum);
            if (!Select) { callaza_i_selected.Remove(RowNum); return; }
            if (!MultiSelect || SelectionMode == BoMatrixSelect.ms_Single) callaza_i_selected.Clear();
            if (!callaza_i_selected.Contains(RowNum)) callaza_i_selected.Add(RowNum);
        }

        public void ClearSelections()
        {
            callaza_i_selected.Clear();
        }

        /// <summary>The selected row after RowNum (0 = the first), in row or selection order; -1 when none.</summary>
        public int GetNextSelectedRow(int RowNum = 0, BoOrderType OrderType = BoOrderType.ot_SelectionOrder)
        {
            List<int> callaza_l_order = new List<int>(callaza_i_selected);
            int callaza_l_iNext;
            if (OrderType == BoOrderType.ot_RowOrder)
            {
                callaza_l_order.Sort();
                callaza_l_iNext = callaza_l_order.FindIndex(r => r > RowNum);
            }
            else callaza_l_iNext = RowNum == 0 ? 0 : callaza_l_order.IndexOf(RowNum) + 1;
            return callaza_l_iNext >= 0 && callaza_l_iNext < callaza_l_order.Count ? callaza_l_order[callaza_l_iNext] : -1;
        }

        public void SetCellWithoutValidation(int RowNum, string ColUID, string Value)
        {
            CALLAZA_m_Row(RowNum)[Columns.Item(ColUID).UniqueID] = Value;
        }

        internal Dictionary<string, string> CALLAZA_m_Row(int callaza_a_iRow)
        {
            if (callaza_a_iRow < 1 || callaza_a_iRow > callaza_i_rows.Count) throw new Exception("Matrix - Row invalid: " + callaza_a_iRow);
            return callaza_i_rows[callaza_a_iRow - 1];
        }

        void CALLAZA_m_Fill(Dictionary<string, string> callaza_a_row)
        {
            foreach (Column callaza_l_column in Columns)
            {
                UserDataSource callaza_l_uds = callaza_l_column.CALLAZA_p_UserDataSource;
                if (callaza_l_uds != null) callaza_a_row[callaza_l_column.UniqueID] = callaza_l_uds.ValueEx;
            }
        }
    }

    public class Columns : IEnumerable
    {
        internal readonly List<Column> callaza_i_list = new List<Column>();

        public int Count { get { return callaza_i_list.Count; } }

        public Column Item(object Index) { return CALLAZA_Collection.CALLAZA_m_Item(callaza_i_list, Index, c => c.UniqueID, "Column - Invalid column: "); }

        public IEnumerator GetEnumerator() { return callaza_i_list.GetEnumerator(); }
    }

    public class Column
    {
        internal readonly Matrix callaza_i_matrix;
        internal readonly string callaza_i_sValOn, callaza_i_sValOff;

        internal Column(Matrix callaza_a_matrix, XmlElement callaza_a_xml)
        {
            callaza_i_matrix = callaza_a_matrix;
            UniqueID = callaza_a_xml.GetAttribute("uid");
            Type = (BoFormItemTypes)Layout.Int(callaza_a_xml, "type", (int)BoFormItemTypes.it_EDIT);
            DataBind = DataBind.CALLAZA_m_From(callaza_a_xml);
            ValidValues = ValidValues.CALLAZA_m_From(callaza_a_xml);
            callaza_i_sValOn = Layout.Text(callaza_a_xml, "val_on", "Y");
            callaza_i_sValOff = Layout.Text(callaza_a_xml, "val_off", "N");
            Cells = new Cells(this);
        }

        public string UniqueID { get; private set; }
        public BoFormItemTypes Type { get; private set; }
        public DataBind DataBind { get; private set; }
        public ValidValues ValidValues { get; private set; }
        public Cells Cells { get; private set; }
        public string ChooseFromListUID { get; set; }
        public string ChooseFromListAlias { get; set; }

        /// <summary>
        /// Only a column bound with an empty table name and an alias gets a source here, so
        /// GetLineData, SetLineData and AddRow skip columns bound to a DB data source. In the
        /// client, GetLineData and SetLineData also move values between a row and a DB data source
        /// at its offset.
        /// </summary>
        internal UserDataSource CALLAZA_p_UserDataSource
        {
            get
            {
                return DataBind.DataBound && DataBind.TableName == "" && DataBind.Alias != ""
                    ? callaza_i_matrix.Item.callaza_i_form.DataSources.UserDataSources.Item(DataBind.Alias) : null;
            }
        }
    }

    public class Cells
    {
        readonly Column callaza_i_column;
        internal Cells(Column callaza_a_column) { callaza_i_column = callaza_a_column; }

        /// <summary>The cell of row Index (from 1).</summary>
        public Cell Item(object Index) { return new Cell(callaza_i_column, Convert.ToInt32(Index)); }
    }

    public class Cell : IHolder
    {
        readonly Column callaza_i_column;
        readonly int callaza_i_iRow;

        internal Cell(Column callaza_a_column, int callaza_a_iRow)
        {
            callaza_i_column = callaza_a_column;
            callaza_i_iRow = callaza_a_iRow;
        }

        /// <summary>The cell's control: EditText, ComboBox, CheckBox, ... as the column's type says.</summary>
        public dynamic Specific { get { return Controls.CALLAZA_m_Make(callaza_i_column.Type, this, true); } }

        Item IHolder.Item { get { return callaza_i_column.callaza_i_matrix.Item; } }
        string IHolder.ColUID { get { return callaza_i_column.UniqueID; } }
        int IHolder.Row { get { return callaza_i_iRow; } }
        DataBind IHolder.Bind { get { return callaza_i_column.DataBind; } }
        ValidValues IHolder.ValidValues { get { return callaza_i_column.ValidValues; } }
        string IHolder.ValOn { get { return callaza_i_column.callaza_i_sValOn; } }
        string IHolder.ValOff { get { return callaza_i_column.callaza_i_sValOff; } }
        string IHolder.Value
        {
            get
            {
                string callaza_l_sValue;
                return callaza_i_column.callaza_i_matrix.CALLAZA_m_Row(callaza_i_iRow).TryGetValue(callaza_i_column.UniqueID, out callaza_l_sValue) ? callaza_l_sValue : "";
            }
            set
            {
                callaza_i_column.callaza_i_matrix.Item.CALLAZA_m_Changed(((IHolder)this).Value, value, true);
                callaza_i_column.callaza_i_matrix.CALLAZA_m_Row(callaza_i_iRow)[callaza_i_column.UniqueID] = value;
            }
        }
    }
}
