using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using DevExpress.XtraEditors;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Core.Localization;
using Xunit;

namespace SyvaRex.Client.Tests
{
    [Collection(ClientCollection.Name)]
    public class TableTests
    {
        [Fact]
        public void AModuleTableLoadsPagesSortsGroupsAndRefreshes()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<PagingJob>();
            }
        }

        [Fact]
        public void TheTextSearchAndTheAdvancedFilterSelectTheRecordsAlsoOnTheNextPages()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SearchJob>();
            }
        }

        [Fact]
        public void AnAdvancedFilterIsSavedListedLoadedByItsRowAndDeleted()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SavedFilterJob>();
            }
        }

        [Fact]
        public void ASavedFilterIsDeletedByAClickOnTheDeleteButtonOfItsRow()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<DeletedFilterJob>();
            }
        }

        /// <summary>
        /// A click on the delete button of a saved filter's row and Yes delete the filter.
        /// </summary>
        private class DeletedFilterJob : DataJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form audits = OpenModule(main, typeof(EntityAuditsAction), "DxGenericTableForm", 2);
                ColumnView filters = SaveFilter(audits, "All");

                DataGridView grid = OnUi(audits, () => Descendants<DataGridView>(filters.GridControl).First());
                DevExpress.XtraBars.Docking.DockPanel panel = (DevExpress.XtraBars.Docking.DockPanel)Find(audits, "_SearchFilterPanel");
                // Slid out with the focus in it, the panel stays out, as it does under the mouse.
                OnUi(audits, () => { panel.Show(); grid.Focus(); });
                System.Drawing.Rectangle delete = OnUi(audits, () => grid.GetCellDisplayRectangle(
                    grid.Columns.Cast<DataGridViewColumn>().Single(c => c.Name == filters.Columns["Delete"].Name).Index, 0, false));
                ClickAt(grid, new System.Drawing.Point(delete.X + delete.Width / 2, delete.Y + delete.Height / 2));
                Answer(audits, LocalizationManager.GetLocalizedText("Yes"));
                Expect(() => OnUi(audits, () => Rows(filters, "Name")), "", "the filters after the delete");
            }
        }

        /// <summary>
        /// The search by fields Journal AND bob is saved in the add filter form and listed under
        /// the saved filters; after the fields are cleared, a click on its row fills them and
        /// searches again; its delete button asks and deletes it.
        /// </summary>
        private class SavedFilterJob : DataJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form audits = OpenAuditsWithSampleRecords(main);
                ColumnView view = Grid(audits);
                Type(audits, "SystemObjectName", "Journal");
                Type(audits, "Username", "bob");
                ClickFilter(audits, "_AdvancedSearchButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 1 (1) bob", "Journal AND bob");
                ColumnView filters = SaveFilter(audits, "Journal and bob");

                ClickFilter(audits, "_AdvancedClearButton");
                ClickFilter(audits, "_AdvancedSearchButton");
                Expect(() => Pager(audits) + " " + Find(audits, "Username").Text, "1 / 4 (7) ", "the cleared search (the save of the filter was audited too)");
                OnUi(audits, () => filters.FocusedRowHandle = GridControl.InvalidRowHandle);
                OnUi(audits, () => filters.FocusedRowHandle = 0);
                Expect(() => Pager(audits) + " " + Rows(view, "Username") + " " + Find(audits, "SystemObjectName").Text, "1 / 1 (1) bob Journal", "the search of the saved filter");
                RadioGroup searchOperator = (RadioGroup)Find(audits, "_OperatorRadioGroup");
                Expect(() => OnUi(searchOperator, () => searchOperator.SelectedIndex).ToString(), "0", "AND chosen, as the filter was saved");

                OnUi(audits, () =>
                {
                    filters.FocusedColumn = filters.Columns["Delete"];
                    filters.ShowEditor();
                    ButtonEdit delete = (ButtonEdit)filters.ActiveEditor;
                    Post(delete, () => delete.PerformClick(delete.Properties.Buttons[0]));
                });
                Answer(audits, LocalizationManager.GetLocalizedText("Yes"));
                Expect(() => Rows(filters, "Name"), "", "the filters after the delete");
            }
        }

        /// <summary>
        /// The entity audits table, two records a page, on the audit of the start and the four
        /// audits typed in: the pager walks the pages, a click on a header sorts all records on
        /// the server, the header menu groups the page, Refresh loads the first page again in the
        /// same layout and the layout reset undoes sorting and grouping.
        /// </summary>
        private class PagingJob : DataJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form audits = OpenAuditsWithSampleRecords(main);
                ColumnView view = Grid(audits);
                DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)view;

                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 3 (5) dave,bob", "the first page, newest first");
                Click(audits, "_NextPageButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "2 / 3 (5) alice,carol", "the next page");
                Click(audits, "_LastPageButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "3 / 3 (5) admin", "the last page");
                Click(audits, "_FirstPageButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 3 (5) dave,bob", "the first page again");

                ClickHeader(view, "Username", MouseButtons.Left);
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 3 (5) admin,alice", "sorted by user name");
                ClickHeader(view, "Username", MouseButtons.Left);
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 3 (5) dave,carol", "sorted by user name, descending");
                Click(audits, "_NextPageButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "2 / 3 (5) bob,alice", "the next page in that order");
                ClickHeader(view, "OperationType", MouseButtons.Left);
                Expect(() => Pager(audits) + " " + Rows(view, "OperationType"), "2 / 3 (5) Insert,Update", "sorted by the operation");
                ClickHeader(view, "Username", MouseButtons.Left);
                ClickHeader(view, "Username", MouseButtons.Left);
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "2 / 3 (5) bob,alice", "sorted by user name, descending");

                ChooseColumnMenu(view, "OperationType", "Group By This Column");
                Expect(() => OnUi(view.GridControl, () => gridView.GroupCount + " " + gridView.IsGroupRow(gridView.GetVisibleRowHandle(0))),
                       "1 True", "the page grouped by the operation");

                ClickToolbar(main, "RefreshData");
                Expect(() => Pager(audits) + " " + Rows(view, "Username") + " " + OnUi(view.GridControl, () => gridView.GroupCount),
                       "1 / 3 (5) carol,dave 1", "the first page again after Refresh (dave, carol), grouped as before (Insert, Update)");

                ClickToolbar(main, "ResetGridLayout");
                Expect(() => Pager(audits) + " " + Rows(view, "Username") + " " + OnUi(view.GridControl, () => gridView.GroupCount),
                       "1 / 3 (5) dave,bob 0", "the layout reset, neither sorted nor grouped");
            }
        }

        /// <summary>
        /// The filter panel of the audits table: the general search in all text fields and in
        /// the user name only, anywhere and at the start, with its next page; the search by
        /// individual fields joined by AND and by OR, with its next page, and a date interval.
        /// </summary>
        private class SearchJob : DataJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form audits = OpenAuditsWithSampleRecords(main);
                ColumnView view = Grid(audits);

                Type(audits, "_SearchTextEdit", "Le");
                ClickFilter(audits, "_SearchButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 1 (2) alice,carol", "the records with 'Le' in a text field");

                CheckedListBox fields = (CheckedListBox)Find(audits, "_FieldsListBox");
                OnUi(fields, () =>
                {
                    for (int i = 0; i < fields.Items.Count; i++)
                    {
                        fields.SetItemChecked(i, fields.Items[i].ToString() == LocalizationManager.GetLocalizedText("EntityAuditsDTOUsername"));
                    }
                });
                Type(audits, "_SearchTextEdit", "a");
                ClickFilter(audits, "_SearchButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 2 (4) dave,alice", "the users with an 'a' in the name");
                Click(audits, "_NextPageButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "2 / 2 (4) carol,admin", "their next page");
                RadioGroup location = (RadioGroup)Find(audits, "_LocationRadioGroup");
                Check(OnUi(location, () => string.Join(",", Descendants<RadioButton>(location).Select(b => b.Text))) == "At start,Anywhere",
                      "the location choices show their texts");
                OnUi(location, () => location.SelectedIndex = 0);
                ClickFilter(audits, "_SearchButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 1 (2) alice,admin", "the users whose name starts with 'a'");
                ClickFilter(audits, "_ClearButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 3 (5) dave,bob", "all records after Clear");

                Type(audits, "SystemObjectName", "Journal");
                Type(audits, "Username", "bob");
                ClickFilter(audits, "_AdvancedSearchButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 1 (1) bob", "Journal AND bob");
                Type(audits, "SystemObjectName", "Ledger");
                Type(audits, "Username", "dave");
                RadioGroup searchOperator = (RadioGroup)Find(audits, "_OperatorRadioGroup");
                OnUi(searchOperator, () => searchOperator.SelectedIndex = 1);
                ClickFilter(audits, "_AdvancedSearchButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 2 (3) dave,alice", "Ledger OR dave");
                Click(audits, "_NextPageButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "2 / 2 (3) carol", "the next page of Ledger OR dave");

                ClickFilter(audits, "_AdvancedClearButton");
                NcSuperDateIntervalSelector dates = (NcSuperDateIntervalSelector)Find(audits, "AuditEventTime");
                OnUi(dates, () =>
                {
                    dates.FromValue = new DateTime(2024, 2, 1);
                    dates.ToValue = new DateTime(2024, 3, 31);
                });
                OnUi(searchOperator, () => searchOperator.SelectedIndex = 0);
                ClickFilter(audits, "_AdvancedSearchButton");
                Expect(() => Pager(audits) + " " + Rows(view, "Username"), "1 / 1 (2) bob,alice", "the audits of February and March");
            }
        }
    }

    /// <summary>
    /// A job on the module tables and record forms of the framework's own entities.
    /// </summary>
    public abstract class DataJob : ModuleTableJob
    {
        /// <summary>
        /// Opens the module as its menu item does, with the page size the action gives its table,
        /// and returns its table form (not the one given as already open).
        /// </summary>
        protected static Form OpenModule(Form main, System.Type actionType, string formTypeName, int recordsPerPage, params Form[] open)
        {
            AModuleAction action = (AModuleAction)OnUi(main, () => NcApplicationContext.MenuManager.GetAction(actionType));
            OnUi(main, () => action.RecordsPerPage = recordsPerPage);
            OpenModule(main, actionType, formTypeName);
            return WaitFor(() => OpenForms().FirstOrDefault(f => f.GetType().Name == formTypeName && f.Visible && !open.Contains(f)),
                           "the table of " + actionType.Name);
        }

        /// <summary>
        /// Clicks the button of the main window's record toolbar that performs that action.
        /// </summary>
        protected static void ClickToolbar(Form main, string actionKey)
        {
            string caption = SyvaRex.Server.Common.Core.Localization.LocalizationManager.GetLocalizedText(actionKey);
            ToolStripItem button = OnUi(main, () => Descendants<ToolStrip>(main).Where(s => !(s is MenuStrip))
                .SelectMany(s => s.Items.Cast<ToolStripItem>()).FirstOrDefault(i => i.Text == caption));
            Check(button != null, "the record toolbar has no button " + actionKey);
            WaitUntil(() => OnUi(main, () => button.Enabled && button.Available), "the toolbar button " + actionKey + " is enabled");
            Post(main, button.PerformClick);
        }

        protected static ColumnView Grid(Form form)
        {
            DevExpress.XtraGrid.GridControl grid = WaitFor(() => Descendants<DevExpress.XtraGrid.GridControl>(form).FirstOrDefault(),
                                                           "the grid of " + form.Name);
            return (ColumnView)OnUi(form, () => grid.MainView);
        }

        /// <summary>
        /// The handle of the first row whose field has that value, once there is one.
        /// </summary>
        protected static int WaitForRow(ColumnView view, string field, object value)
        {
            Control grid = view.GridControl;
            return (int)WaitFor(() => OnUi(grid, () => (object)Enumerable.Range(0, view.RowCount)
                .Cast<int?>().FirstOrDefault(r => Equals(view.GetRowCellValue(r.Value, field), value))), "a row with " + field + " " + value);
        }

        protected static void FocusRow(ColumnView view, int row)
        {
            OnUi(view.GridControl, () => view.FocusedRowHandle = row);
        }

        protected static int RowCount(ColumnView view)
        {
            return OnUi(view.GridControl, () => view.RowCount);
        }

        /// <summary>
        /// The message the editor shows beside it (its error provider's).
        /// </summary>
        protected static string ErrorOf(Control editor)
        {
            return OnUi(editor, () =>
            {
                for (System.Type type = editor.GetType(); type != null; type = type.BaseType)
                {
                    foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                    {
                        ErrorProvider provider = field.GetValue(editor) as ErrorProvider;
                        if (provider != null)
                        {
                            return provider.GetError(editor);
                        }
                    }
                }
                return null;
            });
        }

        protected static void SetDate(Control root, string name, DateTime value)
        {
            SyvaRex.Client.Widgets.Core.NcDateTimePicker picker = (SyvaRex.Client.Widgets.Core.NcDateTimePicker)Find(root, name);
            OnUi(picker, () => picker.Value = value);
        }

        /// <summary>
        /// Adds an audit record through the entity form of the audits table's Add record.
        /// </summary>
        protected static void AddAudit(Form main, DateTime time, string idObjectInstance, string auditType, string systemObjectName, string username)
        {
            ClickToolbar(main, "AddRecord");
            Form add = WaitForForm("GenericEntityForm");
            SetDate(add, "AuditEventTime", time);
            Type(add, "IdObjectInstance", idObjectInstance);
            Type(add, "AuditType", auditType);
            Type(add, "SystemObjectName", systemObjectName);
            Type(add, "Username", username);
            Click(add, "_SaveAndCloseButton");
            WaitUntil(() => !OnUi(main, () => add.Visible), "the record form closes after Save and close");
        }

        /// <summary>
        /// Clicks the column's header, as the user does with the mouse.
        /// </summary>
        protected static void ClickHeader(ColumnView view, string field, MouseButtons button)
        {
            DataGridView grid = Descendants<DataGridView>(view.GridControl).First();
            OnUi(grid, () =>
            {
                DataGridViewColumn column = grid.Columns.Cast<DataGridViewColumn>()
                    .First(c => c.Tag is DevExpress.XtraGrid.Columns.GridColumn && ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName == field);
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(column.Index, -1, 5, 5, new MouseEventArgs(button, 1, 5, 5, 0)) });
            });
        }

        /// <summary>
        /// Opens the column's header menu with a right click and chooses the item.
        /// </summary>
        protected static void ChooseColumnMenu(ColumnView view, string field, string item)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)view;
            DevExpress.Utils.Menu.DXMenuItem chosen = null;
            DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler handler = (sender, e) =>
            {
                chosen = e.Menu.Items.Cast<DevExpress.Utils.Menu.DXMenuItem>().FirstOrDefault(i => i.Caption == item);
                e.Allow = false;
            };
            OnUi(view.GridControl, () => gridView.ShowGridMenu += handler);
            try
            {
                ClickHeader(view, field, MouseButtons.Right);
            }
            finally
            {
                OnUi(view.GridControl, () => gridView.ShowGridMenu -= handler);
            }
            Check(chosen != null, "the header menu of " + field + " has no item " + item);
            OnUi(view.GridControl, () => chosen.GenerateClickEvent());
        }

        /// <summary>
        /// The pager's page, pages and number of records, as "2 / 3 (5)".
        /// </summary>
        protected static string Pager(Form form)
        {
            Control label = Find(form, "_PageLabel");
            string text = OnUi(label, () => label.Text);
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(text, @"^(\d+ / \d+) .*: (\d+)\)$");
            return match.Success ? match.Groups[1].Value + " (" + match.Groups[2].Value + ")" : text;
        }

        /// <summary>
        /// The entity audits table with two records a page, in the default layout, after four
        /// audits were typed in through its record form; the fresh database has one audit of its
        /// own, the start's (admin).
        /// </summary>
        protected static Form OpenAuditsWithSampleRecords(Form main)
        {
            Form audits = OpenModule(main, typeof(EntityAuditsAction), "DxGenericTableForm", 2);
            ClickToolbar(main, "ResetGridLayout");
            Expect(() => Pager(audits), "1 / 1 (1)", "the audit of the start");
            AddAudit(main, new DateTime(2024, 1, 5), "7", "Insert", "Ledger", "carol");
            AddAudit(main, new DateTime(2024, 2, 5), "8", "Delete", "Ledger", "alice");
            AddAudit(main, new DateTime(2024, 3, 5), "9", "Insert", "Journal", "bob");
            AddAudit(main, new DateTime(2024, 4, 5), "10", "Update", "Journal", "dave");
            Expect(() => Pager(audits), "1 / 3 (5)", "the five audits");
            return audits;
        }

        /// <summary>
        /// Saves the search of the table's filter panel as a filter of that name in the add
        /// filter form; the view of the saved filters, which lists it. Read through the form:
        /// the filter panel's windows are made on the program's thread.
        /// </summary>
        protected static ColumnView SaveFilter(Form table, string name)
        {
            ClickFilter(table, "_SaveFilterButton");
            Form add = WaitForForm("AddFilterForm");
            Type(add, "Name", name);
            Click(add, "_SaveAndCloseButton");
            Expect(() => OnUi(table, () => add.Visible).ToString(), "False", "the add filter form closes");
            GridControl filtersGrid = (GridControl)Find(Find(table, "_FiltersGrid"), "_GridControl");
            ColumnView filters = (ColumnView)OnUi(table, () => filtersGrid.MainView);
            Expect(() => OnUi(table, () => Rows(filters, "Name")), name, "the saved filter");
            return filters;
        }

        /// <summary>
        /// Waits until the value is the expected one; fails at once when the program shows an
        /// error.
        /// </summary>
        protected static void Expect(Func<string> actual, string expected, string what)
        {
            string last = null;
            DateTime end = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < end)
            {
                string error = ErrorShown();
                if (error != null)
                {
                    throw new InvalidOperationException(what + ": " + error);
                }
                last = actual();
                if (last == expected)
                {
                    return;
                }
                System.Threading.Thread.Sleep(200);
            }
            throw new InvalidOperationException(what + ": expected '" + expected + "', found '" + last + "'");
        }

        protected static string Rows(ColumnView view, string field)
        {
            return OnUi(view.GridControl, () => string.Join(",", Enumerable.Range(0, view.RowCount).Select(r => view.GetRowCellValue(r, field))));
        }

        /// <summary>
        /// The values of the field in all rows, in alphabetical order.
        /// </summary>
        protected static string SortedRows(ColumnView view, string field)
        {
            return string.Join(",", Rows(view, field).Split(',').OrderBy(v => v, StringComparer.Ordinal));
        }

        /// <summary>
        /// Slides out the table's search filter panel, as a click on its tab does.
        /// </summary>
        protected static void ShowFilter(Form table)
        {
            DevExpress.XtraBars.Docking.DockPanel panel = (DevExpress.XtraBars.Docking.DockPanel)Find(table, "_SearchFilterPanel");
            OnUi(table, panel.Show);
        }

        /// <summary>
        /// Clicks a button of the search filter panel, which slides out first.
        /// </summary>
        protected static void ClickFilter(Form table, string name)
        {
            ShowFilter(table);
            Control button = Find(table, name);
            // Posted through the form: the button of the panel has no window of its own yet.
            Post(table, ((Button)button).PerformClick);
        }

        /// <summary>
        /// The text of the form's status line.
        /// </summary>
        protected static string StatusText(Form form)
        {
            return OnUi(form, () => string.Join("|", Descendants<StatusStrip>(form).SelectMany(s => s.Items.Cast<ToolStripItem>())
                .Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t))));
        }
    }
}
