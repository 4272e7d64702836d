/*
 * Base user control that sends message boxes and splash-screen calls to shared helpers: the
 * WidgetUtils singleton and the static NcSplashScreen. Most of these methods are virtual, so a
 * derived control can change how feedback is shown. ShowYesNoMessageBox has an event-handler shape
 * and returns its result through the argument it receives.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Utils.Forms;

namespace SyvaRex.Client.Controls.Core.Core.Controls
{
    public partial class NcUserControl : UserControl
    {

        public NcUserControl()
        {
            InitializeComponent();
        }

        #region MessageBox

        public bool ShowYesNoConfirmMessage(String message)
        {
            return WidgetUtils.GetInstance().ShowYesNoConfirmMessage(message);
        }

        public virtual void ShowInformationMessage(String message, String caption)
        {
            WidgetUtils.GetInstance().ShowInformationMessage(message, caption);
        }

        public virtual void ShowErrorMessage(String message, String caption)
        {
            WidgetUtils.GetInstance().ShowErrorMessage(message, caption);
        }


        public virtual void StartSplash()
        {
            NcSplashScreen.Start();
        }

        public virtual void StartSplash(string waitingText)
        {
            NcSplashScreen.Start(waitingText);
        }

        public virtual void StopSplash()
        {
            NcSplashScreen.Stop();
        }


        /// <summary>
        /// Gives its answer by setting e.Answer. A non-empty QuestionKey takes priority and is
        /// resolved through LocalizationManager; otherwise the plain Question text is shown.
        /// </summary>
        public void ShowYesNoMessageBox(Object sender, AnswerArg e)
        {
            String test = e.QuestionKey;
            String question = e.Question;
            if (!String.IsNullOrEmpty(test))
            {
                question = LocalizationManager.GetLocalizedText(e.QuestionKey);
            }

            // The answer is true only when the user clicks Yes, and the caption is always the
            // fixed text "Question".
            Boolean answer = MessageBox.Show(question, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes);
            e.Answer = answer;
        }

        #endregion MessageBox

        /// <summary>
        /// Does nothing by default, so calling it on this base class shows nothing.
        /// </summary>
        public virtual void ShowSummaryMessage(String summaryMessage)
        {
        }
    }
}
