using System;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// The message box of an error the user should read with its details: the DevExpress error
    /// box with the exception, which can be copied or sent by e-mail.
    /// </summary>
    public static class NcMessageBox
    {
        public static void ShowMessage(string message, Exception exception)
        {
            DxSuperMessageBox.ShowMessage(message, exception);
        }
    }
}
