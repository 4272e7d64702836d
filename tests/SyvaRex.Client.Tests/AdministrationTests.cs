using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using SyvaRex.Client.Controls.Dx.Common.Actions;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Security.Enum;
using Xunit;

namespace SyvaRex.Client.Tests
{
    /// <summary>
    /// The administration jobs of the running client: users, roles, system objects, locks,
    /// sessions and audits, and what a user with fewer permissions may do.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class AdministrationTests
    {
        [Fact]
        public void UsersAreAddedEditedAndGivenPasswords()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<UsersJob>();
            }
            using (ClientApp app = new ClientApp(emptyDatabase: false))
            {
                app.Do<NewPasswordJob>();
            }
        }

        private class UsersJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form users = RunAction<SystemUsersAction>(main, "DxSystemUsersForm");
                ColumnView view = Grid(users);

                // A user name is required, as the user's rules say.
                ClickToolbar(main, "AddRecord");
                Form user = WaitForForm("SysUserForm");
                FillUser(user, "", "Ana", "Lind", "ana@localhost", "Ana123");
                Click(user, "_ConfirmButton");
                string refusal = CloseMessage(user);
                Check(refusal.Contains(LocalizationManager.GetLocalizedText("SystemUsersEntityUsername")), "refusal: " + refusal);
                Check(OnUi(user, () => user.Visible), "the user form stays after the refusal");

                FillUser(user, "ana", "Ana", "Lind", "ana@localhost", "Ana123");
                Click(user, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => user.Visible), "the user form closes after the save");
                int row = WaitForRow(view, "Username", "ana");
                Check(Equals(OnUi(users, () => view.GetRowCellValue(row, "LastName")), "Lind"), "the new user's last name is listed");

                // Edit: the form shows the user; the password is set in its own dialog.
                FocusRow(view, row);
                ClickToolbar(main, "EditRecord");
                user = WaitForForm("SysUserForm");
                Check(Find(user, "_UsernameTextEdit").Text == "ana" && !OnUi(user, () => Find(user, "_PasswordTextEdit").Enabled),
                      "the edit form shows the user, its password locked");
                Type(user, "_LastNameTextEdit", "Berg");
                Click(user, "_ChangePasswordButton");
                Form password = WaitForForm("ResetPasswordForm");
                Type(password, "_NewPasswordTextEdit", "Ana456");
                Type(password, "_NewPasswordConfirmTextEdit", "Ana456");
                Click(password, "_ConfirmButton");
                CloseMessage(password);
                WaitUntil(() => !OnUi(main, () => password.Visible), "the password form closes");
                Click(user, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => user.Visible), "the user form closes after the edit");
                WaitUntil(() => Equals(OnUi(users, () => view.GetRowCellValue(WaitForRow(view, "Username", "ana"), "LastName")), "Berg"),
                          "the edited last name is listed");
                Post(main, main.Close);
            }
        }

        private class NewPasswordJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("ana", "Ana456");
                Check(OnUi(main, () => NcApplicationContext.LoggedUser.LastName) == "Berg", "ana is logged in with the password the administrator set");
            }
        }

        [Fact]
        public void RolesHoldUsersAndPermissions()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<RolesJob>();
            }
        }

        private class RolesJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form roles = RunAction<SystemRolesAction>(main, "DxSystemRoleListForm");
                ColumnView view = Grid(roles);

                ClickToolbar(main, "AddRecord");
                Form role = WaitForForm("RoleForm");
                Type(role, "_NameTextEdit", "Readers");
                Click(role, "_AddUserButton");
                Form selection = WaitForForm("SelectionForm");
                ColumnView candidates = Grid(selection);
                int admin = WaitForRow(candidates, "Username", "admin");
                OnUi(selection, () => candidates.SelectRow(admin));
                Click(selection, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => selection.Visible), "the selection closes");
                DataGridView members = (DataGridView)Find(role, "_UsersGridView");
                Check(OnUi(role, () => members.Rows.Count == 1 && Equals(members.Rows[0].Cells["Username"].Value, "admin")), "admin is in the role");

                // Permissions: the role may read the tasks and run the calculator from the menu.
                SelectTab(role, "_PermissionsTabControl", 0);
                Tick(role, "_GenericBaseEntityPermissionsGridView", "TasksEntity", "OperationTypeRead");
                SelectTab(role, "_PermissionsTabControl", 2);
                Tick(role, "_ActionPermissionsGridView", "CalculatorAction", "OperationTypeVisibleInMenu", "OperationTypeEnabledInMenu");
                Click(role, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => role.Visible), "the role form closes after the save");
                int readers = WaitForRow(view, "Name", "Readers");

                // The role form shows what was saved; a user taken out of the role leaves it.
                FocusRow(view, readers);
                ClickToolbar(main, "EditRecord");
                role = WaitForForm("RoleForm");
                members = (DataGridView)Find(role, "_UsersGridView");
                Check(OnUi(role, () => members.Rows.Count == 1 && Equals(members.Rows[0].Cells["Username"].Value, "admin")), "admin is saved in the role");
                Check(Ticked(role, "_GenericBaseEntityPermissionsGridView", "TasksEntity") == "OperationTypeRead", "the entity permissions are saved: "
                      + Ticked(role, "_GenericBaseEntityPermissionsGridView", "TasksEntity"));
                Check(Ticked(role, "_ActionPermissionsGridView", "CalculatorAction") == "OperationTypeEnabledInMenu OperationTypeVisibleInMenu",
                      "the action permissions are saved: " + Ticked(role, "_ActionPermissionsGridView", "CalculatorAction"));
                OnUi(role, () => members.CurrentCell = members.Rows[0].Cells["Username"]);
                Click(role, "_RemoveUserButton");
                WaitUntil(() => OnUi(role, () => members.Rows.Count == 0), "admin leaves the users list");
                Click(role, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => role.Visible), "the role form closes after the second save");

                FocusRow(view, WaitForRow(view, "Name", "Readers"));
                ClickToolbar(main, "EditRecord");
                role = WaitForForm("RoleForm");
                members = (DataGridView)Find(role, "_UsersGridView");
                Check(OnUi(role, () => members.Rows.Count == 0), "the role is saved without users");
                Check(Ticked(role, "_GenericBaseEntityPermissionsGridView", "TasksEntity") == "OperationTypeRead", "the permissions stay");
                Click(role, "_CancelButton");
                WaitUntil(() => !OnUi(main, () => role.Visible), "the role form closes");
            }
        }

        [Fact]
        public void SystemObjectsGetALockType()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SystemObjectsJob>();
            }
        }

        private class SystemObjectsJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form objects = RunAction<SystemObjectsAction>(main, "DxSystemObjectListForm");
                ColumnView view = Grid(objects);
                string users = ClassName("SystemUsersEntity");
                int row = WaitForRow(view, "Name", users);
                Check(Equals(OnUi(objects, () => view.GetRowCellValue(row, "LockType")), 0), "a system object starts without a lock");

                FocusRow(view, row);
                ClickToolbar(main, "EditRecord");
                Form systemObject = WaitForForm("SysObjectForm");
                Check(Find(systemObject, "_NameTextEdit").Text == users, "the form shows the object");
                ListBox lockTypes = (ListBox)Find(systemObject, "_LockTypeListBox");
                OnUi(lockTypes, () => lockTypes.SelectedIndex = (int)SecurityEnums.SystemLockTypes.Pessimistic);
                Type(systemObject, "_DescriptionTextEdit", "Users, locked while one is edited");
                Click(systemObject, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => systemObject.Visible), "the system object form closes after the save");
                WaitUntil(() => Equals(OnUi(objects, () => view.GetRowCellValue(WaitForRow(view, "Name", users), "LockType")),
                                       (int)SecurityEnums.SystemLockTypes.Pessimistic), "the list shows the new lock type");

                FocusRow(view, WaitForRow(view, "Name", users));
                ClickToolbar(main, "EditRecord");
                systemObject = WaitForForm("SysObjectForm");
                lockTypes = (ListBox)Find(systemObject, "_LockTypeListBox");
                Check(OnUi(lockTypes, () => lockTypes.SelectedIndex) == (int)SecurityEnums.SystemLockTypes.Pessimistic
                      && Find(systemObject, "_DescriptionTextEdit").Text == "Users, locked while one is edited", "the form shows what was saved");
                Click(systemObject, "_CancelButton");
                WaitUntil(() => !OnUi(main, () => systemObject.Visible), "the system object form closes");
            }
        }

        [Fact]
        public void ALockIsSeenAndReleased()
        {
            using (ClientApp holder = new ClientApp())
            {
                holder.Do<LockHolderJob>();
                using (ClientApp administrator = new ClientApp(emptyDatabase: false))
                {
                    administrator.Do<ReleaseLockJob>();
                }
            }
        }

        /// <summary>
        /// Client sessions are locked while one is edited: the first client edits its own.
        /// </summary>
        private class LockHolderJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form objects = RunAction<SystemObjectsAction>(main, "DxSystemObjectListForm");
                ColumnView view = Grid(objects);
                FocusRow(view, WaitForRow(view, "Name", ClassName("ClientSessionsEntity")));
                ClickToolbar(main, "EditRecord");
                Form systemObject = WaitForForm("SysObjectForm");
                ListBox lockTypes = (ListBox)Find(systemObject, "_LockTypeListBox");
                OnUi(lockTypes, () => lockTypes.SelectedIndex = (int)SecurityEnums.SystemLockTypes.Pessimistic);
                Click(systemObject, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => systemObject.Visible), "the system object form closes after the save");

                Form sessions = RunAction<ClientSessionAction>(main, "DxGenericTableForm");
                view = Grid(sessions);
                FocusRow(view, WaitForRow(view, "Username", "admin"));
                ClickToolbar(main, "EditRecord");
                WaitForForm("GenericEntityForm");
            }
        }

        /// <summary>
        /// A second client sees the lock in the locks module and deletes it, which releases it.
        /// </summary>
        private class ReleaseLockJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form locks = RunAction<SystemObjectLocksAction>(main, "DxSystemObjectLocksForm");
                ColumnView view = Grid(locks);
                int row = WaitForRow(view, "SystemObject", ClassName("ClientSessionsEntity"));
                Check(OnUi(locks, () => Equals(view.GetRowCellValue(row, "SystemUser"), "admin") && Equals(view.GetRowCellValue(row, "IdObjectInstance"), "1")),
                      "the lock names its user and record");
                FocusRow(view, row);
                ClickToolbar(main, "DeleteRecord");
                Answer(main, LocalizationManager.GetLocalizedText("Yes"));
                WaitUntil(() => OnUi(locks, () => view.RowCount == 0), "the lock leaves the list");
            }
        }

        [Fact]
        public void SessionsAndAuditsAreListed()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SessionsAndAuditsJob>();
            }
        }

        private class SessionsAndAuditsJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form sessions = RunAction<ClientSessionAction>(main, "DxGenericTableForm");
                ColumnView view = Grid(sessions);
                int row = WaitForRow(view, "Username", "admin");
                Check(OnUi(sessions, () => view.GetRowCellValue(row, "SessionStart") is DateTime
                      && DateTime.Now - (DateTime)view.GetRowCellValue(row, "SessionStart") < TimeSpan.FromMinutes(5)
                      && Convert.ToString(view.GetRowCellValue(row, "SessionEnd")) == ""), "the session of this login is listed, still open");

                // With auditing on, adding a user leaves an audit.
                Form users = AddUserAna(main);
                ColumnView userView = Grid(users);
                string id = Convert.ToString(OnUi(users, () => userView.GetRowCellValue(WaitForRow(userView, "Username", "ana"), "Id")));

                Form audits = RunAction<EntityAuditsAction>(main, "DxGenericTableForm");
                view = Grid(audits);
                row = WaitForRow(view, "IdObjectInstance", id);
                Check(OnUi(audits, () => Equals(view.GetRowCellValue(row, "OperationType"), "Insert")
                      && Equals(view.GetRowCellValue(row, "SystemObjectName"), ClassName("SystemUsersEntity"))
                      && Equals(view.GetRowCellValue(row, "Username"), "admin")), "the audit of the new user: " + Dump(view));
            }
        }

        [Fact]
        public void AUserWithFewerPermissionsSeesFewerMenusAndIsRefusedAForbiddenEdit()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<ClerkRoleJob>();
            }
            using (ClientApp app = new ClientApp(emptyDatabase: false))
            {
                app.Do<ClerkJob>();
            }
        }

        /// <summary>
        /// The administrator adds the user ana in the role Clerks, which may see the users, run the
        /// calculator and leave the program, and nothing else.
        /// </summary>
        private class ClerkRoleJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Check(MenuGroups(main).Length > 2, "the superuser's menu: " + string.Join(", ", MenuGroups(main)));
                AddUserAna(main);

                RunAction<SystemRolesAction>(main, "DxSystemRoleListForm");
                ClickToolbar(main, "AddRecord");
                Form role = WaitForForm("RoleForm");
                Type(role, "_NameTextEdit", "Clerks");
                Click(role, "_AddUserButton");
                Form selection = WaitForForm("SelectionForm");
                ColumnView candidates = Grid(selection);
                int ana = WaitForRow(candidates, "Username", "ana");
                OnUi(selection, () => candidates.SelectRow(ana));
                Click(selection, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => selection.Visible), "the selection closes");
                SelectTab(role, "_PermissionsTabControl", 0);
                Tick(role, "_GenericBaseEntityPermissionsGridView", "SystemUsersEntity", "OperationTypeRead");
                SelectTab(role, "_PermissionsTabControl", 2);
                foreach (string action in new[] { "FileGroupAction", "ExitAction", "AccessoriesGroupAction", "CalculatorAction", "SystemGroupAction", "SystemUsersAction" })
                {
                    Tick(role, "_ActionPermissionsGridView", action, "OperationTypeVisibleInMenu", "OperationTypeEnabledInMenu");
                }
                Click(role, "_ConfirmButton");
                WaitUntil(() => !OnUi(main, () => role.Visible), "the role form closes after the save");
                Post(main, main.Close);
            }
        }

        /// <summary>
        /// ana's menu holds only what her role allows; she may read the users but not change one.
        /// </summary>
        private class ClerkJob : AdministrationJob
        {
            protected override void Run()
            {
                Form main = Login("ana", "Ana123");
                string[] groups = MenuGroups(main);
                Check(groups.SequenceEqual(new[] { LocalizationManager.GetLocalizedText("FileGroupAction"), LocalizationManager.GetLocalizedText("AccessoriesGroupAction") }),
                      "ana's menu: " + string.Join(", ", groups));

                Form users = RunAction<SystemUsersAction>(main, "DxSystemUsersForm");
                ColumnView view = Grid(users);
                FocusRow(view, WaitForRow(view, "Username", "admin"));
                ClickToolbar(main, "EditRecord");
                Form user = WaitForForm("SysUserForm");
                Type(user, "_LastNameTextEdit", "Changed");
                Click(user, "_ConfirmButton");
                string refusal = CloseMessage(user);
                Check(refusal.Contains(LocalizationManager.GetLocalizedText("WritePermissionException")), "refusal: " + refusal);
                Click(user, "_CancelButton");
                WaitUntil(() => !OnUi(main, () => user.Visible), "the user form closes");
                Check(Equals(OnUi(users, () => view.GetRowCellValue(WaitForRow(view, "Username", "admin"), "LastName")), "Administrator"), "admin is unchanged");
            }
        }
    }

    /// <summary>
    /// Steps the administration jobs share.
    /// </summary>
    public abstract class AdministrationJob : UiJob
    {
        protected static Form Login(string username, string password)
        {
            Form login = WaitForForm("LoginForm");
            Type(login, "_UsernameTextEdit", username);
            Type(login, "_PasswordTextEdit", password);
            Click(login, "_ConfirmBasicSimpleButton");
            return WaitForForm("MainForm");
        }

        /// <summary>
        /// Runs the action as its menu item does and waits for its new module form. The security
        /// actions have no menu item in local mode (AAction.SetSecurityActionsVisible): their item
        /// is made here as the menu generator makes it, without showing it.
        /// </summary>
        protected static Form RunAction<T>(Form main, string formName) where T : AAction
        {
            IList<Form> before = OpenForms();
            AAction action = OnUi(main, () => NcApplicationContext.MenuManager.GetAction(typeof(T)));
            Check(action != null, typeof(T).Name + " is not among the logged user's actions");
            Post(main, () =>
            {
                DxMenuModuleController item = action.Component as DxMenuModuleController;
                if (item == null)
                {
                    item = new DxMenuModuleController();
                    item.Name = typeof(T).Name;
                    item.ShowDialog = action.ShowDialog;
                    AModuleAction moduleAction = action as AModuleAction;
                    if (moduleAction != null && moduleAction.ModuleType != null)
                    {
                        item.ModuleType = moduleAction.ModuleType;
                        item.DtoType = moduleAction.DtoType;
                        item.RecordsPerPage = moduleAction.RecordsPerPage;
                    }
                    item.Action = action;
                    action.MainForm = (SyvaRex.Client.Common.Presentation.Forms.IMainForm)main;
                    action.Component = item;
                }
                action.Execute(item, EventArgs.Empty);
            });
            return WaitFor(() => OpenForms().FirstOrDefault(f => f.GetType().Name == formName && f.Visible && !before.Contains(f)), "the module " + formName);
        }

        /// <summary>
        /// Clicks the button of the main window's record toolbar that performs that action.
        /// </summary>
        protected static void ClickToolbar(Form main, string actionKey)
        {
            string caption = LocalizationManager.GetLocalizedText(actionKey);
            ToolStripItem button = OnUi(main, () => Descendants<ToolStrip>(main).SelectMany(s => s.Items.Cast<ToolStripItem>())
                .FirstOrDefault(i => i.Text == caption));
            Check(button != null, "the record toolbar has no button " + caption);
            WaitUntil(() => OnUi(main, () => button.Enabled && button.Available), "the toolbar button " + caption + " is enabled");
            Post(main, button.PerformClick);
        }

        protected static void SelectTab(Form form, string name, int index)
        {
            TabControl tabs = (TabControl)Find(form, name);
            OnUi(tabs, () => tabs.SelectedIndex = index);
        }

        /// <summary>
        /// The row of a role form's permission grid whose system object name has the class name.
        /// </summary>
        private static DataGridViewRow PermissionRow(DataGridView grid, string className)
        {
            return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToString(r.Cells["SystemObjectName"].Value).Split(',')[0].EndsWith("." + className));
        }

        /// <summary>
        /// Ticks the boxes of the system object's row in a role form's permission grid, as a
        /// click in each does.
        /// </summary>
        protected static void Tick(Form form, string gridName, string className, params string[] columns)
        {
            DataGridView grid = (DataGridView)Find(form, gridName);
            OnUi(grid, () =>
            {
                DataGridViewRow row = PermissionRow(grid, className);
                Check(row != null, gridName + " has no row for " + className);
                foreach (string column in columns)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[column];
                    grid.CurrentCell = cell;
                    grid.BeginEdit(false);
                    cell.EditingCellFormattedValue = true;
                    grid.NotifyCurrentCellDirty(true);
                    grid.EndEdit();
                }
            });
        }

        /// <summary>
        /// The ticked columns of the system object's row, by name, in order.
        /// </summary>
        protected static string Ticked(Form form, string gridName, string className)
        {
            DataGridView grid = (DataGridView)Find(form, gridName);
            return OnUi(grid, () =>
            {
                DataGridViewRow row = PermissionRow(grid, className);
                return row == null ? "no row" : string.Join(" ", grid.Columns.Cast<DataGridViewColumn>()
                    .Where(c => c is DataGridViewCheckBoxColumn && Equals(row.Cells[c.Index].Value, true)).Select(c => c.Name).OrderBy(n => n));
            });
        }

        /// <summary>
        /// Fills the user form as a user types.
        /// </summary>
        protected static void FillUser(Form user, string username, string firstName, string lastName, string email, string password)
        {
            Type(user, "_UsernameTextEdit", username);
            Type(user, "_FirstNameTextEdit", firstName);
            Type(user, "_LastNameTextEdit", lastName);
            Type(user, "_EmailTextEdit", email);
            Type(user, "_PasswordTextEdit", password);
            Type(user, "_PasswordConfirmTextEdit", password);
        }

        /// <summary>
        /// Adds the user ana (password Ana123) in the users form, as the administrator does, and
        /// gives the users form once it lists her.
        /// </summary>
        protected static Form AddUserAna(Form main)
        {
            Form users = RunAction<SystemUsersAction>(main, "DxSystemUsersForm");
            ClickToolbar(main, "AddRecord");
            Form user = WaitForForm("SysUserForm");
            FillUser(user, "ana", "Ana", "Lind", "ana@localhost", "Ana123");
            Click(user, "_ConfirmButton");
            WaitUntil(() => !OnUi(main, () => user.Visible), "the user form closes after the save");
            WaitForRow(Grid(users), "Username", "ana");
            return users;
        }

        /// <summary>
        /// Waits for the message box the form opens, closes it and gives its texts.
        /// </summary>
        protected static string CloseMessage(Form owner)
        {
            Form[] before = { owner };
            Form box = WaitFor(() => OpenForms().FirstOrDefault(f => f.Visible && f.Modal && f != owner
                && f.GetType().Name != "SysUserForm" && f.GetType().Name != "ResetPasswordForm" && f.GetType().Name != "RoleForm"
                && f.GetType().Name != "SelectionForm" && f.GetType().Name != "SysObjectForm"), "a message of " + owner.Name);
            // A plain message box draws its text: it is read from the box's own fields.
            string text = OnUi(box, () => box.Text + " " + string.Join(" ", All(box).Select(c => c.Text)) + " " + string.Join(" ",
                box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))));
            Post(box, box.Close);
            WaitUntil(() => !OnUi(owner, () => box.Visible), "the message closes");
            return text;
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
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

        /// <summary>
        /// The system object name of a framework security entity: class and assembly.
        /// </summary>
        protected static string ClassName(string entity)
        {
            return "SyvaRex.Server.Data.Security.Entity." + entity + ", SyvaRex.Server";
        }

        protected static string Dump(ColumnView view)
        {
            return OnUi(view.GridControl, () => string.Join(" | ", Enumerable.Range(0, view.RowCount).Select(r => view.GetDataRow(r) == null ? "?" : string.Join(";",
                view.GetDataRow(r).Table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName + "=" + view.GetDataRow(r)[c])))));
        }

        /// <summary>
        /// The captions of the main menu's groups.
        /// </summary>
        protected static string[] MenuGroups(Form main)
        {
            MenuStrip menu = Descendants<MenuStrip>(main).First();
            return OnUi(menu, () => menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).ToArray());
        }

        protected static ColumnView Grid(Form form)
        {
            GridControl grid = WaitFor(() => Descendants<GridControl>(form).FirstOrDefault(), "the grid of " + form.Name);
            return (ColumnView)OnUi(form, () => grid.MainView);
        }
    }
}
