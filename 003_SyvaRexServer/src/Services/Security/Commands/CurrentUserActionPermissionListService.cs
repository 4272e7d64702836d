using System;
using System.Collections.Generic;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;

namespace SyvaRex.Server.Services.Security.Commands
{
    /// <summary>
    /// Lists the permissions of the logged user on the actions of one system object type, keyed by
    /// action name.
    /// </summary>
    [Serializable]
    public class CurrentUserActionPermissionListService : IServiceProcessor
    {
        private readonly int _SystemObjectType;
        private Dictionary<string, ActionPermissionsDTO> _Result;

        public CurrentUserActionPermissionListService(int systemObjectType)
        {
            _SystemObjectType = systemObjectType;
        }

        public void Process()
        {
            IRequestContext requestContext = RequestContext.GetInstance();
            var loggedUser = requestContext == null
                                 ? RequestCallContext.ClientSessionContext.Loggeduser
                                 : requestContext.ClientSessionContext.Loggeduser;
            _Result = SecurityDao.GetInstance().GetCurrentUserActionPermissionList(_SystemObjectType, loggedUser);
        }

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public Dictionary<string, ActionPermissionsDTO> Result
        {
            get { return _Result; }
        }
    }
}
