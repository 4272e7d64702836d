/*
 * Declares a factory that builds the main presenter and the login presenter, each from the form
 * interface passed to it.
 */
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Login;

namespace SyvaRex.Client.Common.Core.Controls
{       
    public interface IPresentersFactory
    {
        IMainPresenter CreateMainPresenter(IMainForm mainForm);
        ILoginPresenter CreateLoginPresenter(ILoginForm loginForm);
    }
}
