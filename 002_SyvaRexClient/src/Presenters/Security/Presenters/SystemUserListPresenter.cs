/*
 * Presents a list of system users. Initialize builds the view's table data through the base class,
 * then wires the view's add, edit, double-click, refresh and delete events to handlers. Add and
 * edit open the user form, passing either no id or the selected row's id. Refresh and delete go
 * through ExecuteSafe and the base class's table routines. SetPassword encrypts both passwords
 * locally before handing them to the remote service.
 */
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security;
using SyvaRex.Client.Common.Security.Controls;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Server.Common.Security;
using System;

namespace SyvaRex.Client.Presenters.Security.Presenters
{
    public class SystemUserListPresenter : ATablePresenter
    {
        private readonly ISystemUserListForm _SystemUserListView;

        public SystemUserListPresenter(ISystemUserListForm view, System.Type dtoType)
            : base(dtoType)
        {
            _SystemUserListView = view;
        }

        public void Initialize()
        {
            // Handlers are attached only after the table is built, so events raised while building
            // are not handled here.
            BuildGuiAndInitData(_SystemUserListView);
            SubscribeToWindowsDesktopViewEvents();
        }

        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            _SystemUserListView.RaiseEdit += this.RaiseEditRecordEventReceived;
            _SystemUserListView.RaiseAdd += this.AddRecordEventReceived;
            _SystemUserListView.RaiseRefreshData += this.RefreshDataEventReceived;            
            // Double-clicking a row takes the same path as the edit command.
            _SystemUserListView.OnTableDoubleClick += this.RaiseEditRecordEventReceived;
            _SystemUserListView.RaiseDelete += this.RaiseDeleteEventReceived;
            SubscribeToCommonTableViewEvents();
        }

        private void RaiseDeleteEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(DeleteRecord);
        }

        private void RefreshDataEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(RefreshData);
        }

        public void RefreshData()
        {
            RefreshData(_SystemUserListView);
        }

        private void AddRecordEventReceived(object sender, EventArgs e)
        {
            Execute(AddRecord);
        }

        private void RaiseEditRecordEventReceived(object sender, EventArgs e)
        {
            Execute(EditRecord);
        }

        #region Basic Data Manipulation
        private void AddRecord()
        {
            // Add differs from edit only in passing a null id instead of the selected row's id.
            _SystemUserListView.ShowSystemUserForm(null);
        }

        private void EditRecord()
        {
            object id = _SystemUserListView.GetSelectedObjectId(null);
            // With no row selected the id is null and no form opens.
            if (id != null)
            {
                _SystemUserListView.ShowSystemUserForm(id);
            }
        }

        public void SetPassword(SetPasswordContextData data)
        {
            object userId = data.UserId;
            string oldPassword = data.OldPassword;
            string newPassword = data.NewPassword;
            // Both passwords are encrypted with the shared Cryptography instance, so the remote
            // call receives only the encrypted strings.
            string encryptedOldPassword = Cryptography.GetInstance().Encrypt(oldPassword);
            string encryptedNewPassword = Cryptography.GetInstance().Encrypt(newPassword);
            Remote.GetInstance().SetPassword(userId, encryptedOldPassword, encryptedNewPassword, false);
            // This is reached only if the remote call returns without throwing, so the success
            // message never follows a failed change.
            _SystemUserListView.ShowInformationMessage(NcResx.PasswordChangedSuccess, NcResx.Information);
        }

        #endregion
    }
}
