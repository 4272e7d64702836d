/*
 * Handles a request by taking a service processor and returning one.
 */
namespace SyvaRex.Server.Data.Core.Request
{
    public interface IRemoteHandler
    {
        IServiceProcessor ProcessRequest(IServiceProcessor serviceProcessor);
    }
}
