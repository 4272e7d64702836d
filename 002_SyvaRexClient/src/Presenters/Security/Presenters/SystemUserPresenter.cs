using System;
using System.Text;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Client.Presenters.Security.Presenters
{
    /// <summary>
    /// Presenter of the system user form: shows the user (or an empty one to add), saves the
    /// entered data and opens the password dialog of an existing user.
    /// </summary>
    public class SystemUserPresenter : APresenter
    {
        private readonly ISystemUserForm _View;
        private object _IdSystemUser;

        public SystemUserPresenter(ISystemUserForm view, object idSystemUser)
        {
            _View = view;
            _IdSystemUser = idSystemUser;
        }

        /// <summary>
        /// True while the form adds a new user; only then is the password entered in the form.
        /// </summary>
        public bool AddMode
        {
            get { return _IdSystemUser == null; }
        }

        public void Initialize()
        {
            SystemUsersEntity systemUser = AddMode
                                               ? new SystemUsersEntity()
                                               : (SystemUsersEntity)Remote.GetInstance().Read(typeof(SystemUsersEntity), _IdSystemUser);
            _View.UpdateView(systemUser);

            _View.RaiseSave += OnSave;
            _View.RaiseChangePassword += OnChangePassword;
        }

        private void OnSave(object sender, EventArgs e)
        {
            ExecuteSafe(Save);
        }

        private void OnChangePassword(object sender, EventArgs e)
        {
            ExecuteSafe(() => _View.OpenSetPasswordForm(_IdSystemUser));
        }

        /// <summary>
        /// Saves the user when the input and the user's rules are valid; a new user's password is
        /// sent encrypted. The roles of the user stay as they are. The list of users is refreshed
        /// and the form closed.
        /// </summary>
        private void Save()
        {
            if (!_View.ValidateInput())
            {
                return;
            }

            SystemUsersContextData data = _View.ExtractSystemUsersContextData();
            // The user's own rules (a required user name, names and e-mail), as every entity form
            // checks them before it saves.
            Notification notification = Remote.GetInstance().ValidateObject(new SystemUsersEntity
                {
                    Username = data.Username, FirstName = data.FirstName, LastName = data.LastName, Email = data.Email
                });
            if (notification != null && !notification.IsValid())
            {
                StringBuilder message = new StringBuilder(LocalizationManager.GetLocalizedText(NcResx.MsgSaveNotPossible));
                foreach (NotificationMessage notificationMessage in notification.AllMessages)
                {
                    message.AppendLine().Append(LocalizationManager.GetLocalizedText(typeof(SystemUsersEntity).Name + notificationMessage.FieldName))
                           .Append(" - ").Append(notificationMessage.Message);
                }
                _View.ShowInformationMessage(message.ToString(), LocalizationManager.GetLocalizedText(NcResx.Information));
                return;
            }
            string password = AddMode ? Cryptography.GetInstance().Encrypt(data.Password) : null;
            _IdSystemUser = Remote.GetInstance().SaveOrUpdateSystemUser(_IdSystemUser, data.Username, password, data.FirstName,
                                                                        data.LastName, data.Email, data.AuthenticationType,
                                                                        data.IsSuperuser, null);
            _View.RefreshData();
            _View.Close();
        }
    }
}
