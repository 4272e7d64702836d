/*
 * Declares the contract for a form bound to a SystemUsersEntity: four EventHandler events that it
 * raises, plus methods to load the entity, validate it, extract context data, open a password form
 * and refresh.
 */
namespace SyvaRex.Client.Common.Security.Forms
{
    using System;
    using SyvaRex.Client.Common.Presentation.Context;
    using SyvaRex.Client.Common.Presentation.Forms;
    using SyvaRex.Server.Data.Security.Entity;

    public interface ISystemUserForm : INcForm
    {
        event EventHandler RaiseSave;
        event EventHandler RaiseFormClosing;
        event EventHandler RaiseChangePassword;
        event EventHandler RaiseRefreshData;

        void UpdateView(SystemUsersEntity systemUsersEntity);
        bool ValidateInput();
        SystemUsersContextData ExtractSystemUsersContextData();
        void OpenSetPasswordForm(object idSystemUser);
        void ShowInformationMessage(String message, String caption);
        void RefreshData();
    }
}
