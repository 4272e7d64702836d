/*
 * Saves a filter entity for the logged-in user after linking it to the system object found by its
 * type full name. The user comes from the current RequestContext when one exists and otherwise
 * from RequestCallContext. After the update, the same user is written back to whichever of the two
 * it came from.
 */
using System;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.WCFServices.SessionBehavior;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Data;
using SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable()]
    public class AddNewFilterService : IServiceProcessor
    {
        private readonly EntityFiltersEntity _Entity;
        private readonly String _SystemObjectTypeFullName;

        public AddNewFilterService(EntityFiltersEntity entity, String systemObjectTypeFullName)
        {
            this._Entity = entity;
            this._SystemObjectTypeFullName = systemObjectTypeFullName;
        }

        public void Process()
        {
            IRequestContext requestContext = RequestContext.GetInstance();

            SystemUsersEntity loggedUser = requestContext == null ? RequestCallContext.ClientSessionContext.Loggeduser : requestContext.ClientSessionContext.Loggeduser;

            SystemObjectsEntity systemObjectToWorkWith = NcServerApplication.GetSystemObjectsEntity(_SystemObjectTypeFullName);
            // An unknown type name ends processing silently: the entity is not linked, nothing is
            // saved and no error is raised.
            if (systemObjectToWorkWith == null)
            {
                return;
            }

            _Entity.SystemObject = systemObjectToWorkWith;

            // Runs only after SystemObject is set, so the saved filter carries the object that was
            // looked up.
            EntityFiltersDao.GetInstance().Update(loggedUser, _Entity);

            if (requestContext == null)
            {
                RequestCallContext.ClientSessionContext.Loggeduser = loggedUser;
            }
            else
            {
                requestContext.ClientSessionContext.Loggeduser = loggedUser;
            }
        }
    }
}
