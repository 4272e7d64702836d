/*
 * Password change dialog: it exposes the current, new and confirmation passwords as read-only
 * text, raises RaiseChangePassword, and shows information messages.
 */
using System;
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Common.Security.Forms
{
    public interface ISetPasswordForm : INcForm
    {
        event EventHandler RaiseChangePassword;
        string GetCurrentPassword { get;}
        string GetNewPassword { get; }
        string GetNewPasswordConfirm { get; }
        void ShowInformationMessage(string message, string caption);
    }
}
