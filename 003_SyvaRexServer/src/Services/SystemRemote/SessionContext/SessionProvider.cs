using NHibernate;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.WCFServices.SessionBehavior;

namespace SyvaRex.Server.Services.SystemRemote.SessionContext
{
    /// <summary>
    /// Hands the DAOs and queries the session of the current request: the request context's
    /// when a server factory is registered, otherwise the WCF call context's.
    /// </summary>
    public static class SessionProvider
    {
        public static ISession GetSession()
        {
            IRequestContext requestContext = GetRequestContext();
            return requestContext == null ? RequestCallContext.Session : requestContext.CurrentSession;
        }

        public static IStatelessSession GetStatelessSession()
        {
            IRequestContext requestContext = GetRequestContext();
            return requestContext == null ? RequestCallContext.StatelessSession : requestContext.CurrentStatelessSession;
        }

        private static IRequestContext GetRequestContext()
        {
            return AXServerFactory.GetInstance() == null ? null : RequestContext.GetInstance();
        }
    }
}
