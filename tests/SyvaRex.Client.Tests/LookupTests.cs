using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraVerticalGrid;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Client.Widgets.Dx.Repositories;
using Xunit;

namespace SyvaRex.Client.Tests
{
    [Collection(ClientCollection.Name)]
    public class LookupTests
    {
        [Fact]
        public void TheUserOfASessionIsChosenInItsRecordForm()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SessionUserJob>();
            }
        }

        [Fact]
        public void TheUserOfASessionIsChosenInItsRibbonRecordForm()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<RibbonSessionUserJob>();
            }
        }

        [Fact]
        public void AClickAfterTheUserIsChosenOpensTheDateDropDown()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SessionEndJob>();
            }
        }

        [Fact]
        public void ADayPickedForTheEmptyEndDateOfASessionIsSaved()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<PickedSessionEndJob>();
            }
        }

        /// <summary>
        /// A job on the user of a client session.
        /// </summary>
        private abstract class SessionJob : AdministrationJob
        {
            /// <summary>
            /// Opens the record form (of that type) of the session of that user from the sessions
            /// table's view.
            /// </summary>
            protected static Form EditSession(Form main, ColumnView view, string username, string formTypeName)
            {
                FocusRow(view, WaitForRow(view, "Username", username));
                ClickToolbar(main, "EditRecord");
                return WaitForForm(formTypeName);
            }

            /// <summary>
            /// Chooses the item in the open drop-down of the editor and closes it; the items it
            /// offered, in alphabetical order.
            /// </summary>
            protected static string ChooseInDropDown(LookUpEdit lookup, string item)
            {
                return OnUi(lookup, () =>
                {
                    ListView list = Descendants<ListView>((Control)typeof(PopupBaseEdit).GetField("_PopupForm",
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(lookup)).Single();
                    string items = string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == item).Selected = true;
                    lookup.ClosePopup();
                    return items;
                });
            }
        }

        /// <summary>
        /// The record form of a client session shows its user (a many-to-one property) in a
        /// drop-down of all users: another user chosen there is saved with the session, and the
        /// form shows it again when the session is opened anew.
        /// </summary>
        private class SessionUserJob : SessionJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                AddUserAna(main);

                Form sessions = RunAction<ClientSessionAction>(main, "DxGenericTableForm");
                ColumnView view = Grid(sessions);
                Form session = EditSession(main, view, "admin", "GenericEntityForm");
                LookUpEdit lookup = (LookUpEdit)Find(Find(session, "User"), "_NcComboBox");
                Check(OnUi(lookup, () => lookup.Text) == "admin", "the form shows the session's user");

                // The drop-down lists the users; ana is chosen in it.
                OnUi(lookup, lookup.ShowPopup);
                Check(OnUi(lookup, () => lookup.IsPopupOpen), "the drop-down of the user opens");
                string offered = ChooseInDropDown(lookup, "ana");
                Check(offered == "admin,ana", "the drop-down offers the users: " + offered);
                Check(OnUi(lookup, () => lookup.Text) == "ana", "ana is chosen");
                Click(session, "_SaveAndCloseButton");
                WaitUntil(() => !OnUi(main, () => session.Visible), "the form closes after Save and close");
                WaitForRow(view, "Username", "ana");
                Check(OnUi(sessions, () => view.RowCount) == 1, "the session, now ana's, is listed once");

                session = EditSession(main, view, "ana", "GenericEntityForm");
                lookup = (LookUpEdit)Find(Find(session, "User"), "_NcComboBox");
                Check(OnUi(lookup, () => lookup.Text) == "ana", "the form shows the saved user");
            }
        }

        /// <summary>
        /// After the user is chosen in the drop-down of a session's record form, a click on the
        /// drop-down button of its end date opens the calendar.
        /// </summary>
        private class SessionEndJob : SessionJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form sessions = RunAction<ClientSessionAction>(main, "DxGenericTableForm");
                ColumnView view = Grid(sessions);
                Form session = EditSession(main, view, "admin", "GenericEntityForm");
                LookUpEdit lookup = (LookUpEdit)Find(Find(session, "User"), "_NcComboBox");
                OnUi(lookup, lookup.ShowPopup);
                ChooseInDropDown(lookup, "admin");

                DateTimePicker end = (DateTimePicker)Find(session, "SessionEnd");
                bool opened = false;
                OnUi(end, () => end.DropDown += delegate { opened = true; });
                ClickAt(end, OnUi(end, () => new System.Drawing.Point(end.Width - 8, end.Height / 2)));
                WaitUntil(() => opened || ErrorShown() != null, "the calendar of the end date");
                Check(ErrorShown() == null, ErrorShown());
            }
        }

        /// <summary>
        /// A day that the calendar writes into the empty end date of a session's record form is
        /// the field's value, is saved with the session and is listed in the sessions table.
        /// </summary>
        private class PickedSessionEndJob : SessionJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                Form sessions = RunAction<ClientSessionAction>(main, "DxGenericTableForm");
                ColumnView view = Grid(sessions);
                Form session = EditSession(main, view, "admin", "GenericEntityForm");
                NcDateTimePicker end = (NcDateTimePicker)Find(session, "SessionEnd");
                Check(OnUi(end, () => end.Value) == null, "the open session's end is empty");

                // The calendar writes the picked day into the base control.
                DateTime day = DateTime.Today.AddDays(-1);
                OnUi(end, () => ((DateTimePicker)end).Value = day);
                Check(OnUi(end, () => end.Value) == day, "the end date holds the picked day");
                Click(session, "_SaveAndCloseButton");
                WaitUntil(() => !OnUi(main, () => session.Visible), "the form closes after Save and close");
                WaitUntil(() => Equals(OnUi(sessions, () => view.GetRowCellValue(WaitForRow(view, "Username", "admin"), "SessionEnd")), day),
                          "the table lists the saved end date");
            }
        }

        /// <summary>
        /// With the ribbon record forms, the record form of a client session shows its user in a
        /// row of the vertical grid: a click on the row's drop-down button lists all users, another
        /// user chosen there is saved with the session, and the row shows it again when the session
        /// is opened anew.
        /// </summary>
        private class RibbonSessionUserJob : SessionJob
        {
            protected override void Run()
            {
                Form main = Login("admin", "Start123");
                AddUserAna(main);

                UseRibbonForms(main);
                Form sessions = RunAction<ClientSessionAction>(main, "DxGenericTableForm");
                ColumnView view = Grid(sessions);
                Form session = EditSession(main, view, "admin", "GenericEntityRibbonForm");
                EntityLookUpEdit lookup = UserEditor(session);
                Check(OnUi(lookup, () => lookup.Text) == "admin", "the row shows the session's user");

                // The row's drop-down button lists the users; ana is chosen in the list.
                OnUi(lookup, () => lookup.PerformClick(lookup.Properties.Buttons[0]));
                Check(OnUi(lookup, () => lookup.IsPopupOpen), "the drop-down of the user opens");
                string offered = ChooseInDropDown(lookup, "ana");
                Check(offered == "admin,ana", "the drop-down offers the users: " + offered);
                Check(OnUi(lookup, () => lookup.Text) == "ana", "ana is chosen");
                ClickToolbar(session, "SaveAndClose");
                WaitUntil(() => !OnUi(main, () => session.Visible), "the form closes after Save and close");
                WaitForRow(view, "Username", "ana");
                Check(OnUi(sessions, () => view.RowCount) == 1, "the session, now ana's, is listed once");

                session = EditSession(main, view, "ana", "GenericEntityRibbonForm");
                lookup = UserEditor(session);
                Check(OnUi(lookup, () => lookup.Text) == "ana", "the row shows the saved user");
            }

            /// <summary>
            /// The editor of the vertical grid's User row, opened as a click on its value does.
            /// </summary>
            private static EntityLookUpEdit UserEditor(Form session)
            {
                VGridControl grid = (VGridControl)Find(session, "_VGridControl");
                return OnUi(grid, () =>
                {
                    grid.FocusedRow = grid.Rows["User"];
                    grid.ShowEditor();
                    return (EntityLookUpEdit)grid.ActiveEditor;
                });
            }
        }
    }
}
