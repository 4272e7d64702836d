/*
 * Declares a login view: two events, switches for the trusted-connection check and the username
 * and password fields, validation for each field, and a GetLoginDTO result.
 */
namespace SyvaRex.Client.Common.Security.Login
{
    using System;
    using System.Windows.Forms;
    using SyvaRex.Server.Common.Core.ValueObjects;

    public interface ILoginForm
    {
        event EventHandler RaiseLogin;
        event EventHandler RaiseTrustedConnCheckEditCheckedChanged;
        /// <summary>
        /// Close and ShowDialog match public methods of System.Windows.Forms.Form, so a Form
        /// subclass satisfies them without declaring them again.
        /// </summary>
        void Close();
        void ShowMessage(string p);
        void IsTrustedConnCheckEditVisible(bool isVisible);
        void IsTrustedConnCheckEditChecked(bool isChecked);
        void IsUsernameTextEditEnabled(bool enabled);
        void IsPasswordTextEditEnabled(bool enabled);
        DialogResult ShowDialog();
        Triplet<string, string, bool> GetLoginDTO();
        bool ValidateUsernameTextEdit();
        bool ValidatePasswordTextEdit();
    }
}
