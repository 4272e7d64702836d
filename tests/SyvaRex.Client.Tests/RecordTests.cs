using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using Xunit;

namespace SyvaRex.Client.Tests
{
    [Collection(ClientCollection.Name)]
    public class RecordTests
    {
        [Fact]
        public void RecordsAreAddedEditedAndCopiedInTheEntityFormAndRequiredFieldsLeftEmptyAreRefused()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<RecordJob>();
            }
        }

        /// <summary>
        /// A memo field of a record form that may stay empty gives no value for a number, and the
        /// empty text for a string.
        /// </summary>
        [Fact]
        public void AnEmptyMemoFieldGivesNoNumberAndAnEmptyText()
        {
            using (var memo = new SyvaRex.Client.Widgets.Dx.NcMemoEdit { EmptyInputAllowed = true, ValueType = typeof(int?) })
            {
                Assert.Null(memo.Value);
                memo.ValueType = typeof(string);
                Assert.Equal("", memo.Value);
            }
        }

        /// <summary>
        /// The entity audits table: a new record saved with its required fields empty is refused
        /// with the validators' message at those fields, and saved once they are filled; the
        /// record is then edited, opened by a double click on its row and copied into a new one. The
        /// audits are read-only records, so Delete record asks nothing and deletes nothing.
        /// </summary>
        private class RecordJob : DataJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form audits = OpenModule(main, typeof(EntityAuditsAction), "DxGenericTableForm", 0);
                ColumnView view = Grid(audits);
                Expect(() => RowCount(view).ToString(), "1", "the audit of the start");

                ClickToolbar(main, "AddRecord");
                Form add = WaitForForm("GenericEntityForm");
                Type(add, "AuditType", "Insert");
                Click(add, "_SaveButton");
                Expect(() => StatusText(add), "The record cannot be saved.", "the refusal in the status line");
                Expect(() => ErrorOf(Find(add, "SystemObjectName")) + "|" + ErrorOf(Find(add, "Username")) + "|" + ErrorOf(Find(add, "AuditType")),
                       " - Required field| - Required field|", "the validators' messages at the empty required fields");
                Check(RowCount(view) == 1, "the refused record was not saved");

                SetDate(add, "AuditEventTime", new DateTime(2024, 5, 17, 10, 30, 0));
                Type(add, "IdObjectInstance", "42");
                Type(add, "SystemObjectName", "Ledger");
                Type(add, "Username", "clerk");
                Click(add, "_SaveAndCloseButton");
                WaitUntil(() => !OnUi(main, () => add.Visible), "the form closes after Save and close");
                int row = WaitForRow(view, "Username", "clerk");
                Expect(() => RowCount(view) + " " + OnUi(view.GridControl, () => view.GetRowCellValue(row, "OperationType") + " " +
                                                         view.GetRowCellValue(row, "SystemObjectName") + " " + view.GetRowCellValue(row, "IdObjectInstance")),
                       "2 Insert Ledger 42", "the new record in the table");

                FocusRow(view, row);
                ClickToolbar(main, "EditRecord");
                Form edit = WaitForForm("GenericEntityForm");
                Expect(() => Find(edit, "AuditType").Text + " " + Find(edit, "Username").Text + " " + Find(edit, "AuditEventTime").Text,
                       "Insert clerk 5/17/2024", "the record's values in its form");
                Type(edit, "Username", "auditor");
                Click(edit, "_SaveAndCloseButton");
                WaitUntil(() => !OnUi(main, () => edit.Visible), "the form closes after Save and close");
                row = WaitForRow(view, "Username", "auditor");
                Expect(() => RowCount(view) + " " + SortedRows(view, "Username"), "2 admin,auditor", "the edited record in the table");

                // A double click on a row opens its record as Edit record does, and reaches a handler
                // added to the table form after it was made.
                bool heard = false;
                OnUi(audits, () => ((SyvaRex.Client.Controls.Dx.Core.Forms.DxGenericTableForm)audits).OnTableDoubleClick += (sender, e) => heard = true);
                DataGridView grid = OnUi(audits, () => Descendants<DataGridView>(view.GridControl).First());
                System.Drawing.Rectangle cell = OnUi(audits, () => grid.GetCellDisplayRectangle(grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index, row, false));
                ClickAt(grid, new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2), true);
                Form opened = WaitForForm("GenericEntityForm");
                Expect(() => Find(opened, "Username").Text, "auditor", "the double-clicked record in its form");
                Check(heard, "the table form's handler heard the double click");
                Click(opened, "_CloseButton");
                WaitUntil(() => !OnUi(main, () => opened.Visible), "the form closes");

                FocusRow(view, row);
                ClickToolbar(main, "CopyRecord");
                Form copy = WaitForForm("GenericEntityForm");
                Expect(() => Find(copy, "Username").Text + " " + Find(copy, "IdObjectInstance").Text, "auditor 42", "the copied values in the form");
                Type(copy, "IdObjectInstance", "43");
                Click(copy, "_SaveAndCloseButton");
                WaitUntil(() => !OnUi(main, () => copy.Visible), "the form closes after Save and close");
                Expect(() => RowCount(view) + " " + SortedRows(view, "IdObjectInstance"), "3 1,42,43", "the copy beside its original");

                FocusRow(view, WaitForRow(view, "IdObjectInstance", "43"));
                ClickToolbar(main, "DeleteRecord");
                System.Threading.Thread.Sleep(1000);
                Check(OpenForms().All(f => !f.Visible || !f.Modal), "Delete record asks nothing for a read-only record");
                Expect(() => RowCount(view).ToString(), "3", "the read-only audit stays");
            }
        }
    }
}
