using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Common.Actions;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using Xunit;

namespace SyvaRex.Client.Tests
{
    [Collection(ClientCollection.Name)]
    public class FindExportPrintTests
    {
        [Fact]
        public void FindFindNextAndFindPreviousWalkTheMatchingRowsOfTheActiveTable()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<FindJob>();
            }
        }

        /// <summary>
        /// The system objects table: Search > Find opens the find dialog, whose Find button
        /// focuses the first row holding the text; Find next and Find previous of the menu move to
        /// the next and the previous such row, wrapping around at the ends.
        /// </summary>
        private class FindJob : ModuleTableJob
        {
            protected override void Run()
            {
                Form main = LogIn();
                Form table = OpenModule(main, typeof(SystemObjectsAction), "DxSystemObjectListForm");
                NcXtraGrid grid = Descendants<NcXtraGrid>(table).First();
                const string text = "roles";
                int[] matches = OnUi(grid, () => Enumerable.Range(0, grid.RowCount)
                    .Where(r => Enumerable.Range(0, grid.ColumnsCount)
                        .Any(c => (grid.GetCellValueAt(r, c) ?? "").ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                    .ToArray());
                Check(matches.Length >= 3 && matches[0] > 0, "rows holding '" + text + "': " + string.Join(", ", matches));

                ClickMenu(main, "Search", "Find");
                Form dialog = WaitForForm("SimpleFindDialogForm");
                Type(dialog, "_SearchTextEdit", text);
                Click(dialog, "_FindButton");
                WaitForFocusedRow(grid, matches[0], "Find");

                ClickMenu(main, "Search", "Find next");
                WaitForFocusedRow(grid, matches[1], "Find next");
                ClickMenu(main, "Search", "Find next");
                WaitForFocusedRow(grid, matches[2], "Find next again");
                ClickMenu(main, "Search", "Find previous");
                WaitForFocusedRow(grid, matches[1], "Find previous");
                ClickMenu(main, "Search", "Find previous");
                ClickMenu(main, "Search", "Find previous");
                WaitForFocusedRow(grid, matches[matches.Length - 1], "Find previous from the first match (wraps to the last)");
                ClickMenu(main, "Search", "Find next");
                WaitForFocusedRow(grid, matches[0], "Find next from the last match (wraps to the first)");
            }
        }
    }

    /// <summary>
    /// A job on a module table: logs in as the superuser and opens a module as its menu item
    /// does.
    /// </summary>
    public abstract class ModuleTableJob : UiJob
    {
        protected static Form LogIn()
        {
            Form login = WaitForForm("LoginForm");
            Type(login, "_UsernameTextEdit", "admin");
            Type(login, "_PasswordTextEdit", "Start123");
            Click(login, "_ConfirmBasicSimpleButton");
            return WaitForForm("MainForm");
        }

        /// <summary>
        /// Runs the module action as its menu item does (the security actions are hidden from
        /// the local-mode menu) and returns the module's table form.
        /// </summary>
        /// <summary>
        /// Clicks the item of the main menu's group, as the user does.
        /// </summary>
        protected static void ClickMenu(Form main, string group, string item)
        {
            MenuStrip menu = Descendants<MenuStrip>(main).First();
            ToolStripItem menuItem = OnUi(menu, () => menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == group)
                .DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item));
            Check(OnUi(menu, () => menuItem.Enabled), group + " > " + item + " is disabled");
            Post(menu, menuItem.PerformClick);
        }

        protected static void WaitForFocusedRow(NcXtraGrid grid, int row, string what)
        {
            int focused = -1;
            try
            {
                WaitUntil(() => (focused = OnUi(grid, () => grid.GridView.FocusedRowHandle)) == row, what, 10);
            }
            catch (TimeoutException)
            {
                throw new InvalidOperationException(what + ": row " + focused + " is focused, not row " + row);
            }
        }

        protected static Form OpenModule(Form main, System.Type actionType, string formTypeName)
        {
            AAction action = OnUi(main, () => NcApplicationContext.MenuManager.GetAction(actionType));
            Check(action != null, actionType.Name + " is not among the logged user's actions");
            Post(main, () =>
            {
                // The menu generator's item for the action; a security action has none in local
                // mode, so it is made here as DxMenuGenerator makes it, without showing it.
                DxMenuModuleController item = action.Component as DxMenuModuleController;
                if (item == null)
                {
                    AModuleAction moduleAction = (AModuleAction)action;
                    item = new DxMenuModuleController();
                    item.Name = actionType.Name;
                    item.MenuId = actionType.Name;
                    item.ShowDialog = action.ShowDialog;
                    item.ModuleType = moduleAction.ModuleType;
                    item.DtoType = moduleAction.DtoType;
                    item.RecordsPerPage = moduleAction.RecordsPerPage;
                    item.Action = action;
                    action.MainForm = (IMainForm)main;
                    action.Component = item;
                }
                action.Execute(item, EventArgs.Empty);
            });
            return WaitForForm(formTypeName);
        }
    }
}
