using SyvaRex.Client.Common.Core.ValueObjects;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A form or control that shows the standard message boxes for its presenter.
    /// </summary>
    public interface IMessageShowableComponent
    {
        void ShowInformationMessage(string message, string caption);

        void ShowErrorMessage(string message, string caption);

        bool ShowYesNoConfirmMessage(string message);

        /// <summary>
        /// Asks e.Question (or the text of e.QuestionKey) and sets e.Answer.
        /// </summary>
        void ShowYesNoMessageBox(object sender, AnswerArg e);
    }
}
