using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Security;

namespace SyvaRex.Client.Presenters.Security.Presenters
{
    /// <summary>
    /// Presenter of the password dialog: checks that the new password was typed the same twice
    /// and sends the current and the new password encrypted to the server.
    /// </summary>
    public class SetPasswordPresenter : APresenter
    {
        private readonly ISetPasswordForm _View;
        private readonly object _IdSystemUser;

        public SetPasswordPresenter(ISetPasswordForm view, object idSystemUser)
        {
            _View = view;
            _IdSystemUser = idSystemUser;
        }

        public void Initialize()
        {
            _View.RaiseChangePassword += OnChangePassword;
        }

        private void OnChangePassword(object sender, EventArgs e)
        {
            ExecuteSafe(ChangePassword);
        }

        private void ChangePassword()
        {
            if (!_View.GetNewPassword.Equals(_View.GetNewPasswordConfirm))
            {
                _View.ShowInformationMessage("The new password and its confirmation differ.",
                                             LocalizationManager.GetLocalizedText(NcResx.Information));
                return;
            }

            bool isLoggedUser = NcApplicationContext.LoggedUser != null && _IdSystemUser != null &&
                                _IdSystemUser.Equals(NcApplicationContext.LoggedUser.Id);
            string encryptedOldPassword = Cryptography.GetInstance().Encrypt(_View.GetCurrentPassword);
            string encryptedNewPassword = Cryptography.GetInstance().Encrypt(_View.GetNewPassword);
            Remote.GetInstance().SetPassword(_IdSystemUser, encryptedOldPassword, encryptedNewPassword, isLoggedUser);

            _View.ShowInformationMessage(LocalizationManager.GetLocalizedText(NcResx.PasswordChangedSuccess), LocalizationManager.GetLocalizedText(NcResx.Information));
            _View.Close();
        }
    }
}
