/*
 * INcForm that can also show an information message with a caption.
 */
namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface IMsForm : INcForm
    {        
        void ShowInformationMessage(string message,string caption);
    }
}
