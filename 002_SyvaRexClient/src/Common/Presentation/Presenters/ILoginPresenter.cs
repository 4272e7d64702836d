/*
 * Login presenter that reports, read-only, whether the login succeeded.
 */
namespace SyvaRex.Client.Common.Presentation.Presenters
{
    public interface ILoginPresenter
    {
        bool IsLoginSuccessful { get; }
    }
}
