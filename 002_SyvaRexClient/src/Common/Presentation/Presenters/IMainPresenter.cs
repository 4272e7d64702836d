/*
 * Main presenter contract: initialize, set the language and show the default module.
 */
namespace SyvaRex.Client.Common.Presentation.Presenters
{
    public interface IMainPresenter
    {
        void SetLanguage(string cultureName);
        void ShowDefaultModule();        
        void Initialize();
    }
    
}
