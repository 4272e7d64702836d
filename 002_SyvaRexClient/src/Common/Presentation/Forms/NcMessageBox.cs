using System;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    /// <summary>
    /// Shows a message with the exception behind it in the message box of the UI suite.
    /// </summary>
    public static class NcMessageBox
    {
        public static void ShowMessage(string message, Exception exception)
        {
            NcSplashScreen.Stop();
            ANcFactory.Instance().CreateSuperMessageBox(message, exception);
        }
    }
}
