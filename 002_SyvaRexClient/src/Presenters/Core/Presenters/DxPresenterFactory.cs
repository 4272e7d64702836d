/*
 * Supplies the presenters for the main form and the login form. Each call builds a new presenter
 * around the form it receives and keeps no cache, so two calls give two separate presenters.
 */
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Common.Security.Login;
using SyvaRex.Client.Presenters.Security.Authorization.Presenters;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    public class DxPresenterFactory : IPresentersFactory
    {
        #region IPresentersFactory Members

        public IMainPresenter CreateMainPresenter(IMainForm mainForm)
        {
            return new DxMainModulePresenter(mainForm);
        }

        public ILoginPresenter CreateLoginPresenter(ILoginForm loginForm)
        {
            return new LoginPresenter(loginForm);
        }

        #endregion
    }
}
