/*
 * Opens the form CT_FORM against a PostgreSQL-backed company supplied by the PgCompany fixture and
 * drives its wrappers: item values in screen and database formats, matrix rows, record browsing,
 * insert, update and delete, the CALLAZA_Bussiness helpers and the mandatory-field checks. Each
 * test gets a fresh form from Open, which points the add-on segment at the Forms and Sql folders
 * beside the test assembly. Tests that write data first recreate the user table CT_TFRM with
 * NewTable, fill it with Insert, read it back with Row and drop it in a finally block. The xUnit
 * collection attribute makes these tests share one fixture and keeps them from running in parallel
 * with other tests of that collection.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using CALLAZA.Base.AddOn;
using CALLAZA.Base.Bussiness;
using CALLAZA.Base.Form;
using SAPbobsCOM;
using SAPbouiCOM;
using Xunit;

namespace CALLAZA.Base.Tests
{
    /// <summary>
    /// The form CT_FORM (Forms/CT_FORM.srf, its data-source file Forms/CT_FORM.xml and its SQL
    /// source Sql/CT_FORM.xml) opened on a segment as an add-on opens it, then worked through the
    /// stand-in client. Its items and matrix mtx1 are mapped to the user table CT_TFRM.
    /// </summary>
    [Collection("PostgreSQL")]
    public class FormPartsTests
    {
        private const string Table = "CT_TFRM";
        /// <summary>
        /// One fixture instance is shared by every test in the PostgreSQL collection, so state left
        /// in the database carries over between tests.
        /// </summary>
        private readonly PgCompany pg;

        public FormPartsTests(PgCompany pg)
        {
            this.pg = pg;
        }

        /// <summary>
        /// Passes the name CT_FORM, which ties the form to the CT_FORM files under the Forms and
        /// Sql folders.
        /// </summary>
        private class CtForm : CALLAZA_Form
        {
            public CtForm(CALLAZA_AddOn segment) : base(segment, "CT_FORM", null) { }
        }

        [Fact]
        public void ItemValuesGoBetweenScreenAndDatabaseFormats()
        {
            var form = Open();
            var items = form.CALLAZA_p_Items;

            // Dates go in as dd.MM.yyyy and come out converted as yyyyMMdd: 07.03.2024 becomes
            // 20240307, or 2024-03-07 when CALLAZA_m_ValueDateConverted is given true.
            items["txtDay"].CALLAZA_p_Value = "07.03.2024";
            Assert.Equal("20240307", items["txtDay"].CALLAZA_p_ValueConverted);
            Assert.Equal("07.03.2024", items["txtDay"].CALLAZA_p_Value);
            Assert.Equal("2024-03-07", items["txtDay"].CALLAZA_m_ValueDateConverted(true));
            // The comma is read as a thousands separator, so 1,234.5 converts to 1234.5; in the
            // other direction, .25 set as a converted value is shown as 0.25.
            items["txtQty"].CALLAZA_p_Value = "1,234.5";
            Assert.Equal("1234.5", items["txtQty"].CALLAZA_p_ValueConverted);
            items["txtQty"].CALLAZA_p_ValueConverted = ".25";
            Assert.Equal("0.25", items["txtQty"].CALLAZA_p_Value);

            // The check box starts as N, a click turns it to Y, and setting FALSE clears the
            // client check box.
            Assert.Equal("N", items["chkOK"].CALLAZA_p_Value);
            items["chkOK"].CALLAZA_m_Click();
            Assert.Equal("Y", items["chkOK"].CALLAZA_p_Value);
            items["chkOK"].CALLAZA_p_Value = "FALSE";
            Assert.False(items["chkOK"].CALLAZA_p_SboCheckBox.Checked);
            // A combo selected through the client object reports its value B through Value and its
            // text Beta through CALLAZA_p_ComboDescription.
            items["cmbKind"].CALLAZA_p_SboComboBox.Select("B", BoSearchKey.psk_ByValue);
            Assert.Equal("B", items["cmbKind"].CALLAZA_p_Value);
            Assert.Equal("Beta", items["cmbKind"].CALLAZA_p_ComboDescription);
            ((EditText)form.CALLAZA_p_SboForm.Items.Item("txtName").Specific).String = "Anna";
            // Text written straight into the client's EditText is seen by the item, so the item
            // reads its value from the client field.
            Assert.Equal("Anna", items["txtName"].CALLAZA_p_Value);

            Assert.Equal(new[] { "txtName", "txtQty", "cmbKind" }, Uids(items.CALLAZA_p_MandatoryItems));
            // Only changes made through the item wrappers (value setters and Click) are listed;
            // the combo select and the text typed into the client field are absent.
            Assert.Equal(new[] { "txtDay", "txtQty", "chkOK" }, Uids(items.CALLAZA_p_ItemsChanged));
        }

        [Fact]
        public void MatrixRowsAreFilledFoundExportedRenumberedAndSwitched()
        {
            var form = Open();
            var mtx = form.CALLAZA_p_Matrixes["mtx1"];

            // Query columns meet matrix columns by UID or by data-source alias.
            mtx.CALLAZA_m_SetMatrixFromDataSupply("SELECT * FROM (VALUES (7, 'Anna', '20240307', 1.5), (8, 'Boris', '20240308', 2)) AS v(\"colKey\", \"MX_CALLAZA_NAME\", \"colDay\", \"colQty\")");
            Assert.Equal(2, mtx.CALLAZA_m_RowsCount());
            // Each record begins with the row number and shows screen formats: 20240308 appears as
            // 08.03.2024 and quantity 2 as 2.
            Assert.Equal(new ArrayList { "2", "8", "Boris", "08.03.2024", "2" }, mtx.CALLAZA_m_GetRecordValues(2));
            // Column index 3 counts the row-number column as 0, so it addresses colDay and returns
            // the date converted back to 20240308.
            Assert.Equal("20240308", mtx.CALLAZA_m_GetCellValueConverted(3, 2));
            mtx.CALLAZA_m_SetCellValue("colQty", 1, "1,000.5");
            Assert.Equal("1000.5", mtx.CALLAZA_m_GetCellValueConverted("colQty", 1));

            mtx.CALLAZA_m_AddRow();
            mtx.CALLAZA_m_SetCellValue("colName", 3, "Anna");
            // A new row holds blank defaults: key 0, empty name and date, quantity 0.
            Assert.Equal(new ArrayList { "3", "0", "Anna", "", "0" }, mtx.CALLAZA_m_GetRecordValues(3));
            // Equality matching finds both Anna rows.
            Assert.Equal(new ArrayList { 1, 3 }, mtx.CALLAZA_m_GetRowsEqualValue("colName", "Anna"));
            // The containment search finds Boris from both bor and ORI, so it ignores case and
            // returns a single row number.
            Assert.Equal(2, mtx.CALLAZA_m_GetRowContainValue("colName", "bor"));
            Assert.Equal(2, mtx.CALLAZA_m_GetRowContainValue("colName", "ORI"));
            mtx.CALLAZA_m_SelectRowsEqualValue("colName", "Anna");
            Assert.Equal(new ArrayList { 1, 3 }, mtx.CALLAZA_m_GetSelectedRows());

            // The DataTable names each column by UID and stores the alias as the caption; its
            // values are converted, as in 20240307 and 1000.5.
            DataTable records = mtx.CALLAZA_m_GetRecordsConverted(mtx.CALLAZA_m_GetSelectedRows());
            Assert.Equal("MX_CALLAZA_NAME", records.Columns["colName"].Caption);
            Assert.Equal(new object[] { "1", "7", "Anna", "20240307", "1000.5" }, records.Rows[0].ItemArray);

            // Deleting rows 1 and 2 leaves the former row 3, renumbered to 1.
            mtx.CALLAZA_m_DeleteRows(new ArrayList { 1, 2 });
            Assert.Equal(new ArrayList { "1", "0", "Anna", "", "0" }, mtx.CALLAZA_m_GetRecordValues(1));
            // After the last row is deleted, CALLAZA_m_GetRecordValues(1) returns the blank
            // defaults of a new row.
            mtx.CALLAZA_m_DeleteRow(1);
            Assert.Equal(new ArrayList { "1", "0", "", "", "0" }, mtx.CALLAZA_m_GetRecordValues(1));

            mtx.CALLAZA_m_Clear();
            // records is a copy taken before the deletions, so it still holds rows 1 and 3, and
            // the second one is loaded as row 2 with its blank values.
            mtx.CALLAZA_m_SetMatrixFromDataTable(records, true);
            Assert.Equal(new ArrayList { "2", "0", "Anna", "", "0" }, mtx.CALLAZA_m_GetRecordValues(2));

            // Switching to mtx2 hides mtx1 and shows mtx2.
            form.CALLAZA_p_Matrixes.CALLAZA_m_SwitchMatrixEnable("mtx2");
            Assert.Equal(new[] { false, true }, new[] { mtx.CALLAZA_p_SboItem.Visible, form.CALLAZA_p_Matrixes["mtx2"].CALLAZA_p_SboItem.Visible });
        }

        [Fact]
        public void RecordsAreBrowsedFirstPreviousNextLastAndRefreshed()
        {
            NewTable();
            try
            {
                Insert(1, "Anna", new DateTime(2024, 3, 7), 1.5m);
                Insert(2, "Boris", new DateTime(2024, 3, 8), 2m);
                var form = Open();
                var items = form.CALLAZA_p_Items;
                var supply = form.CALLAZA_p_FormDataSupply;
                // Reads the SELECT with index 1 from the form's SQL source file; the
                // descending-order test below edits its ORDER BY clause.
                string select = form.CALLAZA_p_Bussiness.CALLAZA_m_GetSelectFromXml(form.CALLAZA_p_SqlSourceFileName, 1);

                supply.CALLAZA_m_GetDataSupply(select);
                supply.CALLAZA_m_MoveLast();
                Assert.Equal(new[] { "Boris", "08.03.2024", "2" }, Values(items));
                // Two steps back from the last of two records stop at record 0 rather than passing
                // it.
                supply.CALLAZA_m_MovePrevious();
                supply.CALLAZA_m_MovePrevious();
                Assert.Equal(new[] { "Anna", "07.03.2024", "1.5" }, Values(items));
                Assert.Equal(0, supply.CALLAZA_p_CurrentRecord);
                // Two steps forward from record 0 stop at record 1, the last one.
                supply.CALLAZA_m_MoveNext();
                supply.CALLAZA_m_MoveNext();
                Assert.Equal(1, supply.CALLAZA_p_CurrentRecord);

                Insert(3, "Cyril", new DateTime(2024, 3, 9), 3m);
                // A refresh runs the query again, so the row inserted after the first load is
                // counted and reached by MoveLast.
                supply.CALLAZA_m_RefreshDataSupply();
                supply.CALLAZA_m_MoveLast();
                Assert.Equal(new[] { "Cyril", "09.03.2024", "3" }, Values(items));
                Assert.Equal(3, supply.CALLAZA_p_RecordCount);
                // A refresh shows the new values of the row it stands on.
                pg.Rows("UPDATE \"@CT_TFRM\" SET \"U_CT_QTY\" = 4 WHERE \"U_CT_FRM\" = 3");
                supply.CALLAZA_m_RefreshDataSupply();
                supply.CALLAZA_m_MoveLast();
                Assert.Equal(new[] { "Cyril", "09.03.2024", "4" }, Values(items));

                // A new query shows its own first row, even where the old one showed row 0.
                supply.CALLAZA_m_MoveFirst();
                // A value typed into the item before the new query is discarded once a record is
                // loaded.
                items["txtName"].CALLAZA_p_Value = "typed";
                supply.CALLAZA_m_GetDataSupply(select.Replace("ORDER BY \"Code\"", "ORDER BY \"Code\" DESC"));
                supply.CALLAZA_m_MoveFirst();
                Assert.Equal("Cyril", items["txtName"].CALLAZA_p_Value);
                // Loading a record leaves no item marked as changed.
                Assert.Empty(Uids(items.CALLAZA_p_ItemsChanged));
            }
            finally
            {
                pg.DropUserTable(Table);
            }
        }

        [Fact]
        public void RecordIsInsertedEstablishedUpdatedAndDeleted()
        {
            NewTable();
            try
            {
                // With 41 as the largest existing key, the insert below must get 42.
                Insert(41, "Old", new DateTime(2024, 1, 1), 1m);
                var form = Open();
                var items = form.CALLAZA_p_Items;
                var process = form.CALLAZA_p_FormDataProcess;
                // ADD mode makes the mandatory check apply.
                form.CALLAZA_p_SboForm.Mode = BoFormMode.fm_ADD_MODE;
                ((EditText)form.CALLAZA_p_SboForm.Items.Item("txtName").Specific).String = "Anna";
                items["txtDay"].CALLAZA_p_Value = "07.03.2024";
                items["txtQty"].CALLAZA_p_Value = "2.5";
                items["chkOK"].CALLAZA_m_Click();
                items["cmbKind"].CALLAZA_p_SboComboBox.Select("A", BoSearchKey.psk_ByValue);
                // Only the additive value whose table is CT_TFRM is written; the one for CT_TOTHER
                // never reaches this row.
                form.CALLAZA_p_AdditiveValues.CALLAZA_m_Add("note", Table, "U_CT_NOTE", "from add-on");
                form.CALLAZA_p_AdditiveValues.CALLAZA_m_Add("other", "CT_TOTHER", "U_CT_NOTE", "not here");
                // The check's message becomes the assertion's failure text.
                Assert.True(process.CALLAZA_m_TestMandatoryItems(out string message), message);

                // The next key is the largest key + 1; Code and Name are the key padded to 8.
                Assert.False(process.CALLAZA_m_RecordInsert(Table, out string key, items, form.CALLAZA_p_AdditiveValues).CALLAZA_p_IsError);
                Assert.Equal("42", key);
                // The row holds all item values: the date as a DateTime, 2.5 as a decimal, the
                // check box as Y, the combo as A and the note from the additive value.
                Assert.Equal(new object[] { "00000042", 42, "Anna", new DateTime(2024, 3, 7), 2.5m, "Y", "A", "from add-on" }, Row("00000042"));

                // Establish creates row 43 from the items without additive values and sets
                // CALLAZA_p_RecordOnlyEstablished; a later update clears it.
                Assert.False(process.CALLAZA_m_RecordEstablish(Table, out key, items, null).CALLAZA_p_IsError);
                Assert.Equal("43", key);
                Assert.True(process.CALLAZA_p_RecordOnlyEstablished);

                items["txtName"].CALLAZA_p_Value = "Anna B";
                Assert.False(process.CALLAZA_m_RecordUpdate(Table, "42", items, form.CALLAZA_p_AdditiveValues).CALLAZA_p_IsError);
                Assert.Equal("Anna B", Row("00000042")[2]);
                Assert.False(process.CALLAZA_p_RecordOnlyEstablished);

                var mtx = form.CALLAZA_p_Matrixes["mtx1"];
                mtx.CALLAZA_m_AddRow();
                mtx.CALLAZA_m_SetCellValue("colName", 1, "Line");
                mtx.CALLAZA_m_SetCellValue("colDay", 1, "09.03.2024");
                // The matrix row overwrites name and date of row 43, while its quantity stays at
                // the 2.5 that the establish call took from the items.
                Assert.False(process.CALLAZA_m_RecordUpdateFromMatrixRow(1, Table, "43", mtx.CALLAZA_p_ColumnsMtx, null).CALLAZA_p_IsError);
                Assert.Equal(new object[] { "Line", new DateTime(2024, 3, 9), 2.5m }, Row("00000043").Skip(2).Take(3).ToArray());

                Assert.False(process.CALLAZA_m_RecordDelete(Table, "43").CALLAZA_p_IsError);
                Assert.Null(Row("00000043"));
            }
            finally
            {
                pg.DropUserTable(Table);
            }
        }

        [Fact]
        public void BusinessClassWorksItemsAndCellsAndSavesMatrixAndDataTable()
        {
            NewTable();
            try
            {
                var form = Open();
                var bus = form.CALLAZA_p_Bussiness;
                var sbo = form.CALLAZA_p_SboForm;

                // Setting values works with either the client form or the form UID.
                Assert.True(bus.CALLAZA_m_SetItemValue(sbo, "txtName", "Anna"));
                bus.CALLAZA_m_SetItemValue(form.CALLAZA_p_FormUID, "chkOK", "Y");
                bus.CALLAZA_m_SetItemValue(sbo, "cmbKind", "B");
                bus.CALLAZA_m_SetItemValue(sbo, "lblInfo", "Saved");
                // The returned values have the item's type: a string for text and combo, a bool
                // for the check box, and the caption for the label.
                Assert.Equal(new object[] { "Anna", true, "B", "Saved" }, new[] { "txtName", "chkOK", "cmbKind", "lblInfo" }.Select(uid => bus.CALLAZA_m_GetItemValue(form.CALLAZA_p_FormUID, uid)).ToArray());
                // Once the values are set, the form is in update mode, and the combo counts as
                // changed.
                Assert.Equal(BoFormMode.fm_UPDATE_MODE, sbo.Mode);
                Assert.True(form.CALLAZA_p_Items["cmbKind"].CALLAZA_p_ValueChanged);

                // Columns are filled by data-source alias, else by position ("Col4").
                bus.CALLAZA_m_SetMatrixFromDataSupply(sbo, "mtx1", "SELECT * FROM (VALUES (0, 'Anna', '20240307', 1.5), (0, 'Boris', '20240308', 2)) AS v(\"MX_CALLAZA_FRM\", \"MX_CALLAZA_NAME\", \"MX_CALLAZA_DAY\", \"Col4\")");
                bus.CALLAZA_m_SetMatrixCellValue(sbo, "mtx1", "colQty", 2, "3");
                Assert.Equal("3", bus.CALLAZA_m_GetMatrixCellValue(sbo, "mtx1", "colQty", 2));
                // The form's display value of a combo cell is its description.
                Matrix kinds = sbo.Items.Item("mtx2").Specific;
                kinds.AddRow();
                kinds.Columns.Item("colKind").Cells.Item(1).Specific.Select("B", BoSearchKey.psk_ByValue);
                Assert.Equal("Beta", bus.CALLAZA_m_GetMatrixCellValueFromSAPForm(kinds, "colKind", 1));
                bus.CALLAZA_m_SetMatrixCellValue(sbo, "mtx1", "colQty", 1, "4");
                // Matrix records come back in database format, with the date as 20240307.
                Assert.Equal(new object[] { "1", "0", "Anna", "20240307", "4" }, bus.CALLAZA_m_GetMatrixRecords(sbo, "mtx1").Rows[0].ItemArray);
                Assert.Equal(new ArrayList { 2 }, bus.CALLAZA_m_GetMatrixRowsIndexes(sbo, "mtx1", "colName", "Boris"));
                bus.CALLAZA_m_SelectMatrixRows(sbo, "mtx1", "colName", "Boris");
                Assert.Equal(new ArrayList { 2 }, bus.CALLAZA_m_GetMatrixSelectedRows(sbo, "mtx1"));
                DataTable records = bus.CALLAZA_m_GetMatrixRecords(sbo, "mtx1");
                Assert.Equal(new object[] { "2", "0", "Boris", "20240308", "3" }, records.Rows[1].ItemArray);

                // Column 1 is the key (largest + 1 on Add); "_CALLAZA_" columns map to U_CT_<suffix>.
                bus.CALLAZA_m_FillMatrixToCompany(sbo, "mtx1", Table, new ArrayList { 1, 2 }, CALLAZA_Bussiness.callaza_enum_MatrixOperation.Add);
                Assert.Equal(new object[] { "00000002", 2, "Boris", new DateTime(2024, 3, 8), 3m, "", "", "" }, Row("00000002"));
                Assert.Equal(new object[] { 1, "Anna" }, Row("00000001").Skip(1).Take(2).ToArray());

                // The caller's own mapping, not the one the matrix save built, puts the name into the note.
                var mapping = new CALLAZA_Bussiness.CALLAZA_MatrixCompanyMapping(bus);
                mapping.CALLAZA_m_AddMappingValuesPK("colKey", "U_CT_FRM");
                mapping.CALLAZA_m_AddMappingValues("colName", "U_CT_NOTE");
                bus.CALLAZA_m_FillMatrixToCompany(sbo, "mtx1", Table, new ArrayList { 2 }, mapping, CALLAZA_Bussiness.callaza_enum_MatrixOperation.Add);
                // The row is added under key 3, with only the key and the note filled, because the
                // given mapping names no other field.
                Assert.Equal(new object[] { "00000003", 3, "", "", "", "", "", "Boris" }, Row("00000003"));
                var update = new DataTable();
                update.Columns.Add("colKey");
                update.Columns.Add("colName");
                update.Rows.Add("2", "Boris B");
                // The update finds row 2 through the key column and changes only the mapped note.
                bus.CALLAZA_m_FillDataTableToCompany(Table, update, mapping, CALLAZA_Bussiness.callaza_enum_MatrixOperation.Update);
                Assert.Equal(new object[] { "00000002", 2, "Boris", new DateTime(2024, 3, 8), 3m, "", "", "Boris B" }, Row("00000002"));

                // Under a two-digit-year date format, a date of another century keeps its century.
                object template = pg.Rows("SELECT \"DateTemplate\" FROM \"OADM\"")[0][0];
                pg.Rows("UPDATE \"OADM\" SET \"DateTemplate\" = 0");
                try
                {
                    // The add-on reads the changed setting again before the date is saved.
                    form.CALLAZA_p_AddOn.CALLAZA_m_HandleVseobecneNastavenia();
                    bus.CALLAZA_m_SetMatrixCellValue(sbo, "mtx1", "colDay", 1, "19850512");
                    // Row 1 is added again and gets key 4, one more than the largest key 3, whose
                    // date field is index 3 of the row.
                    bus.CALLAZA_m_FillMatrixToCompany(sbo, "mtx1", Table, new ArrayList { 1 }, CALLAZA_Bussiness.callaza_enum_MatrixOperation.Add);
                    Assert.Equal(new DateTime(1985, 5, 12), Row("00000004")[3]);
                }
                finally
                {
                    pg.Rows("UPDATE \"OADM\" SET \"DateTemplate\" = $1", template);
                }

                // A password takes 30 keys at most, each shown as a star.
                string password = "";
                // The key codes cycle through a to z; after 40 presses both the password and the
                // item text stop at 30 characters.
                for (int key = 0; key < 40; key++)
                    bus.CALLAZA_m_CitajHeslo('a' + key % 26, BoModifiersEnum.mt_None, form.CALLAZA_p_Items["txtName"], ref password);
                Assert.Equal(new[] { 30, 30 }, new[] { password.Length, form.CALLAZA_p_Items["txtName"].CALLAZA_p_ValueConverted.Length });
            }
            finally
            {
                pg.DropUserTable(Table);
            }
        }

        [Fact]
        public void MandatoryChecksNameTheEmptyFieldsInAddAndUpdateModeOnly()
        {
            var form = Open();
            var process = form.CALLAZA_p_FormDataProcess;
            var mtx = form.CALLAZA_p_Matrixes["mtx1"];
            string message;
            mtx.CALLAZA_m_AddRow();
            // Outside add and update mode, both checks pass with an empty message even though a
            // blank row exists.
            Assert.True(process.CALLAZA_m_TestMandatoryItems(out message));
            Assert.True(process.CALLAZA_m_TestMandatoryColumnsU(out message, "mtx1", false));
            Assert.Equal("", message);

            form.CALLAZA_p_SboForm.Mode = BoFormMode.fm_ADD_MODE;
            form.CALLAZA_p_Items["txtQty"].CALLAZA_p_Value = "0";
            // A zero counts as filled in the item values, as empty in the client's fields.
            Assert.False(process.CALLAZA_m_TestMandatoryItems(out message));
            // The message lists the labels of the empty mandatory items in form order.
            Assert.Equal("Fill in the mandatory fields: Name Kind", message);
            Assert.False(process.CALLAZA_m_TestMandatoryItemsU(out message));
            Assert.Equal("Fill in the mandatory fields: Name Quantity Kind", message);

            form.CALLAZA_p_SboForm.Mode = BoFormMode.fm_UPDATE_MODE;
            mtx.CALLAZA_m_AddRow();
            mtx.CALLAZA_m_SetCellValue("colName", 2, "Line");
            mtx.CALLAZA_m_SetCellValue("colQty", 2, "1");
            // Both variants of the column check must report the same words.
            foreach (bool client in new[] { false, true })
            {
                Assert.False(client ? process.CALLAZA_m_TestMandatoryColumnsU(out message, "mtx1", false) : process.CALLAZA_m_TestMandatoryColumns(out message, "mtx1", false));
                Assert.StartsWith("Fill in the mandatory columns:", message);
                // The words after the 30-character prefix are sorted, so only which words appear
                // matters, not their order.
                Assert.Equal(new[] { "Line", "Line", "name", "quantity" }, message.Substring(30).Split(' ').Where(w => w != "").OrderBy(w => w));
            }
            // Leaving out the empty bottom row leaves the filled row.
            mtx.CALLAZA_m_DeleteRow(1);
            mtx.CALLAZA_m_AddRow();
            // With true the bottom row is left out and only the filled row is checked; with false
            // the blank bottom row fails.
            Assert.True(process.CALLAZA_m_TestMandatoryColumns(out message, "mtx1", true), message);
            Assert.False(process.CALLAZA_m_TestMandatoryColumns(out message, "mtx1", false));
            // A numeric cell that the user empties is not filled either.
            ((EditText)((Matrix)form.CALLAZA_p_SboForm.Items.Item("mtx1").Specific).Columns.Item("colQty").Cells.Item(1).Specific).String = "";
            Assert.False(process.CALLAZA_m_TestMandatoryColumns(out message, "mtx1", true));
            // Only the quantity of row 1 is reported once its client cell is emptied.
            Assert.Equal("Fill in the mandatory columns: Line quantity", message);
        }

        #region Helpers

        /// <summary>
        /// Builds a new form on a fresh segment for each call, so no form state crosses tests.
        /// </summary>
        private CALLAZA_Form Open()
        {
            // The folder of the built test assembly, taken from its code base URI and kept with a
            // trailing separator.
            string dir = Path.GetDirectoryName(new Uri(typeof(FormPartsTests).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;
            CALLAZA_AddOn segment = pg.Segment();
            segment.CALLAZA_p_FormsDirectoryPath = dir + "Forms" + Path.DirectorySeparatorChar;
            segment.CALLAZA_p_SqlSourceDirectoryPath = dir + "Sql" + Path.DirectorySeparatorChar;
            var form = new CtForm(segment);
            // The form is bound to its client form before it is returned, since every test reaches
            // it through CALLAZA_p_SboForm.
            form.CALLAZA_m_AssignSboForm();
            return form;
        }

        /// <summary>
        /// UIDs in the collection's own order, which the mandatory and changed-item assertions
        /// compare exactly.
        /// </summary>
        private static string[] Uids(CALLAZA_Items items)
        {
            return items.Cast<CALLAZA_Item>().Select(i => i.CALLAZA_p_ItemUID).ToArray();
        }

        private static string[] Values(CALLAZA_Items items)
        {
            return new[] { "txtName", "txtDay", "txtQty" }.Select(uid => items[uid].CALLAZA_p_Value).ToArray();
        }

        /// <summary>
        /// The user table CT_TFRM with its key field U_CT_FRM and the fields the form maps.
        /// </summary>
        private void NewTable()
        {
            // Dropping first lets the table be created even when an earlier run left it behind.
            pg.DropUserTable(Table);
            pg.UserTable(Table, "Form parts test", Tuple.Create("CT_FRM", BoFieldTypes.db_Numeric), Tuple.Create("CT_NAME", BoFieldTypes.db_Alpha), Tuple.Create("CT_DAY", BoFieldTypes.db_Date), Tuple.Create("CT_QTY", BoFieldTypes.db_Float), Tuple.Create("CT_OK", BoFieldTypes.db_Alpha), Tuple.Create("CT_KIND", BoFieldTypes.db_Alpha), Tuple.Create("CT_NOTE", BoFieldTypes.db_Alpha));
        }

        private void Insert(int key, string name, DateTime day, decimal qty)
        {
            // Code and Name both get the key padded to eight digits, as in 41 becoming 00000041;
            // U_CT_OK, U_CT_KIND and U_CT_NOTE stay NULL.
            pg.Rows("INSERT INTO \"@CT_TFRM\" (\"Code\", \"Name\", \"U_CT_FRM\", \"U_CT_NAME\", \"U_CT_DAY\", \"U_CT_QTY\") VALUES ($1, $1, $2, $3, $4, $5)", key.ToString("D8"), key, name, day, qty);
        }

        private object[] Row(string code)
        {
            // The column order matches the expected arrays in the tests: Name, key, name, day,
            // quantity, OK, kind, note.
            var rows = pg.Rows("SELECT \"Name\", \"U_CT_FRM\", \"U_CT_NAME\", \"U_CT_DAY\", \"U_CT_QTY\", \"U_CT_OK\", \"U_CT_KIND\", \"U_CT_NOTE\" FROM \"@CT_TFRM\" WHERE \"Code\" = $1", code);
            // Returns null when no row has this Code, and turns each DBNull into an empty string
            // so NULL fields compare as "".
            return rows.Count == 0 ? null : rows[0].Select(v => v is DBNull ? "" : v).ToArray();
        }

        #endregion
    }
}
