/*
 * Implements IRequestContextFactory by passing each call to the matching
 * RequestContext.GetInstance overload, with no credentials or with a username and password.
 */
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace SyvaRex.Server.Services.SystemRemote
{
    public class RequestContextFactory : IRequestContextFactory
    {
        public IRequestContext CreateRequestContext()
        {
            return RequestContext.GetInstance();
        }

        public IRequestContext CreateRequestContext(string username, string password)
        {
            return RequestContext.GetInstance(username, password);
        }
    }
}
