namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A form or control with a status line for a short summary, such as the number of records.
    /// </summary>
    public interface ISummaryMessageShowable
    {
        void ShowSummaryMessage(string summaryMessage);
    }
}
