/*
 * Exposes login, role, user, permission and settings operations behind one remotable class. Most
 * methods wrap their arguments in a service object, pass it to a request handler's ProcessRequest,
 * cast the returned object back to the service type, and read a result property from it.
 * RemoteSecureRequestHandler, built from the session id, runs most calls. RemoteRequestHandler
 * runs login, password change, logged-user lookup and the session-based permission lookup. Methods
 * with a closeSession flag go through the handler only when the flag is true; otherwise they call
 * a helper, manager or DAO directly. The class keeps no fields, but AddNewApplicationObjects
 * writes into the shared NcServerApplication.ApplicationObjects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;

using AutoMapper;

using SyvaRex.Server.Services;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Services.Security;

using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Data.Security;
using SyvaRex.Server.Data.Security.DTO;

using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Services.Security.Business;
using SyvaRex.Server.Services.Security.Commands;

using SyvaRex.Server.Common.Core;

using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data;

namespace SyvaRex.Server.Services
{
    /// <summary>
    /// Deriving from MarshalByRefObject means remoting clients get a proxy, so each method runs in
    /// the server's process, not on a copy.
    /// </summary>
    public class SecurityFacade :MarshalByRefObject, ISecurityFacade
    {

        /// <summary>
        /// Login uses a handler built without a session id, unlike the other operations. The
        /// credentials and the trusted-connection flag travel inside the service object.
        /// </summary>
        public LoginDTO Login(string userName, string password, bool IsTrustedConn)
        {
            RemoteRequestHandler remoteHandler = new RemoteRequestHandler();
            LoginUserService serviceHandler = new LoginUserService(userName, password, IsTrustedConn);
            // ProcessRequest is typed to return a general object, so the cast is required. It
            // throws InvalidCastException if the handler returns a different type, before LoginDto
            // is read.
            serviceHandler = (LoginUserService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.LoginDto;
        }

        /// <summary>
        /// The secure handler is built from sessionId. The role list is read from ResultList on the
        /// processed service.
        /// </summary>
        public IList GetSystemRolesList(Object sessionId)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SystemRolesListService serviceHandler = new SystemRolesListService();
            serviceHandler = (SystemRolesListService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.ResultList;
        }

        /// <summary>
        /// With no role id, the service is built from its parameterless constructor. The overload
        /// below narrows the query.
        /// </summary>
        public IList GetSystemUsersInRolesList(Object sessionId)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SystemUsersInRolesListService serviceHandler = new SystemUsersInRolesListService();
            serviceHandler = (SystemUsersInRolesListService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.ResultList;
        }

        /// <summary>
        /// idSystemRole is passed through unchanged to the service constructor. The facade does not
        /// check it.
        /// </summary>
        public IList GetSystemUsersInRolesList(Object sessionId, Object idSystemRole)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SystemUsersInRolesListService serviceHandler = new SystemUsersInRolesListService(idSystemRole);
            serviceHandler = (SystemUsersInRolesListService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.ResultList;
        }
        
        /// <summary>
        /// With closeSession true, the change runs as a service through the session's handler. With
        /// false, SecurityHelper.SetPassword is called directly with false as its first argument,
        /// and the handler built here is not used.
        /// </summary>
        public void SetPassword(Object sessionId, bool closeSession, Object userId, string oldEncryptedPassword, string newEncryptedPassword, bool isLoggedUser)
        {
            RemoteRequestHandler remoteHandler = new RemoteRequestHandler(sessionId);
            if (closeSession)
            {
                SetPasswordService serviceHandler = new SetPasswordService(userId, oldEncryptedPassword, newEncryptedPassword, isLoggedUser);
                remoteHandler.ProcessRequest(serviceHandler);
            }
            else
            {
                // Same arguments as the service path, but nothing is sent through ProcessRequest.
                SecurityHelper.SetPassword(false, userId, oldEncryptedPassword, newEncryptedPassword, isLoggedUser);
            }
        }

        /// <summary>
        /// Uses the non-secure handler bound to the session. It returns the User that the service
        /// filled in while it was processed.
        /// </summary>
        public SystemUsersEntity GetLoggedUser(Object sessionId)
        {
            RemoteRequestHandler remoteHandler = new RemoteRequestHandler(sessionId);
            LoggedUserService serviceHandler = new LoggedUserService();
            serviceHandler = (LoggedUserService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.User;
        }

        /// <summary>
        /// The role name, member user ids and four permission lists all go into one service call.
        /// The returned object is whatever the service puts in Result.
        /// </summary>
        public Object SaveOrUpdateSystemRole(Object sessionId, Object idSystemRole, string name, IList systemUserIds, IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList, IList actionPermissionsDTOList, IList webActionPermissionsDTOList)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SaveOrUpdateSystemRoleService serviceHandler = new SaveOrUpdateSystemRoleService(idSystemRole, name, systemUserIds, genericBaseEntityPermissionDTOList, executableObjectPermissionsDTOList, actionPermissionsDTOList, webActionPermissionsDTOList);
            serviceHandler = (SaveOrUpdateSystemRoleService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }

        /// <summary>
        /// Returns every user the service lists. The overload below can leave some ids out.
        /// </summary>
        public IList GetSystemUserList(Object sessionId)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SystemUserListService serviceHandler = new SystemUserListService();
            serviceHandler = (SystemUserListService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }

        /// <summary>
        /// excludedSystemUserIds is passed through to the service, which decides how it is matched.
        /// </summary>
        public IList GetSystemUserList(Object sessionId, IList excludedSystemUserIds)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SystemUserListService serviceHandler = new SystemUserListService(excludedSystemUserIds);
            serviceHandler = (SystemUserListService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }
        
        /// <summary>
        /// Unlike the non-generic IList arguments elsewhere, role ids here are typed
        /// IList&lt;int&gt;. authenticationType is a plain int and is passed through unchanged.
        /// </summary>
        public Object SaveOrUpdateSystemUser(Object sessionId, Object id, string username, string password, string firstName, string lastName, string email, int authenticationType, bool isSuperuser, IList<int> selectedRolesIds)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SaveOrUpdateSystemUserService serviceHandler = new SaveOrUpdateSystemUserService(id, username, password, firstName, lastName, email,
                                                                                       authenticationType, isSuperuser, selectedRolesIds);
            serviceHandler = (SaveOrUpdateSystemUserService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }

        /// <summary>
        /// With closeSession true, the names go through AddNewSystemObjectsService on the secure
        /// handler. With false, a new SystemObjectsManager writes them to the database directly.
        /// </summary>
        public void AddNewSystemObjects(Object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                AddNewSystemObjectsService serviceHandler = new AddNewSystemObjectsService(currentSystemObjectsNames, systemObjectType);
                remoteHandler.ProcessRequest(serviceHandler);
            }
            else
            {
                ISystemObjectsManager systemObjectsManager = new SystemObjectsManager();
                systemObjectsManager.AddNewSystemObjectsListInDatabase(currentSystemObjectsNames, systemObjectType);
            }
        }

        /// <summary>
        /// No handler is involved. Each name is stored in the shared ApplicationObjects under that
        /// name, with a new SystemObjectsEntity built from it.
        /// </summary>
        public void AddNewApplicationObjects(Object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType)
        {
            // The foreach casts each element to string, so a non-string element throws
            // InvalidCastException. A null list throws NullReferenceException, and an empty list
            // changes nothing.
            foreach (string soName in currentSystemObjectsNames)
            {
                NcServerApplication.ApplicationObjects.Put(soName, new SystemObjectsEntity(soName));
            }
        }

        /// <summary>
        /// This overload resolves the user through the session handler. The dictionary it returns
        /// is keyed by string.
        /// </summary>
        public Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(Object sessionId, int systemObjectType)
        {
            RemoteRequestHandler remoteHandler = new RemoteRequestHandler(sessionId);
            CurrentUserActionPermissionListService serviceHandler = new CurrentUserActionPermissionListService(systemObjectType);
            serviceHandler = (CurrentUserActionPermissionListService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }
        
        /// <summary>
        /// Lists the permissions for the given role through the secure handler. The facade passes
        /// idSystemRole through unchanged.
        /// </summary>
        public IList GetSystemPermissionsList(Object sessionId, Object idSystemRole)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            SystemPermissionsListService serviceHandler = new SystemPermissionsListService(idSystemRole);
            serviceHandler = (SystemPermissionsListService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }
        
       
        /// <summary>
        /// The settings Type goes to the service, which builds the IBaseApplicationSettings
        /// instance returned from Result.
        /// </summary>
        public IBaseApplicationSettings GetApplicationSettings(object sessionId, Type applicationSettingsType)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            ApplicationSettingsService serviceHandler = new ApplicationSettingsService(applicationSettingsType);
            serviceHandler = (ApplicationSettingsService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }

        /// <summary>
        /// Both the user id and the settings Type go to the service. The caller gets back the
        /// IBaseUserSettings it builds.
        /// </summary>
        public IBaseUserSettings GetUserSettings(Object sessionId, Object idSystemUser, Type userSettingsType)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            UserSettingsService serviceHandler = new UserSettingsService(idSystemUser, userSettingsType);
            serviceHandler = (UserSettingsService)remoteHandler.ProcessRequest(serviceHandler);
            return serviceHandler.Result;
        }
        
        /// <summary>
        /// closeSession true runs the service, built with only the user id, through the handler.
        /// false calls AddUserSettingValuesWithDefaults on the SettingsDao singleton instead.
        /// </summary>
        public void UpdateUserSettingValuesWithDefaults(Object sessionId, bool closeSession, Object idSystemUser)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                UpdateUserSettingValuesService serviceHandler = new UpdateUserSettingValuesService(idSystemUser);
                remoteHandler.ProcessRequest(serviceHandler);
            }
            else
            {
                SettingsDao.GetInstance().AddUserSettingValuesWithDefaults(idSystemUser);
            }
        }

        /// <summary>
        /// Same branching as the defaults method above, but this time the caller's userSettings go
        /// into the service constructor or into the DAO's UpdateUserSettingValues call.
        /// </summary>
        public void UpdateUserSettingValues(Object sessionId, bool closeSession, Object idSystemUser, IBaseUserSettings userSettings)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                UpdateUserSettingValuesService serviceHandler = new UpdateUserSettingValuesService(idSystemUser, userSettings);
                remoteHandler.ProcessRequest(serviceHandler);
            }
            else
            {
                SettingsDao.GetInstance().UpdateUserSettingValues(idSystemUser, userSettings);
            }
        }

        /// <summary>
        /// This update always goes through the secure handler. There is no direct DAO path.
        /// </summary>
        public void UpdateApplicationSettingValues(Object sessionId, IBaseApplicationSettings applicationSettings)
        {
            RemoteSecureRequestHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            UpdateApplicationSettingValuesService serviceHandler = new UpdateApplicationSettingValuesService(applicationSettings);
            remoteHandler.ProcessRequest(serviceHandler);
        }

        /// <summary>
        /// No request handler is created here. Permissions come straight from the SecurityDao
        /// singleton for the loggedUser passed in, not for a user resolved from a session.
        /// </summary>
        public Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(Object closeSession, int systemObjectType, SystemUsersEntity loggedUser)
        {
            return SecurityDao.GetInstance().GetCurrentUserActionPermissionList(systemObjectType, loggedUser);
        }



    }
}
