using System;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;

namespace SyvaRex.Server.Services.Security.Commands
{
    /// <summary>
    /// Returns the user of the client session the request runs in (the anonymous user when the
    /// request carries no session).
    /// </summary>
    [Serializable]
    public class LoggedUserService : IServiceProcessor
    {
        private SystemUsersEntity _User;

        public void Process()
        {
            IRequestContext requestContext = RequestContext.GetInstance();
            _User = requestContext == null
                        ? RequestCallContext.ClientSessionContext.Loggeduser
                        : requestContext.ClientSessionContext.Loggeduser;
        }

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public SystemUsersEntity User
        {
            get { return _User; }
        }
    }
}
