using System.Collections.Generic;
namespace SyvaRex.Server.WCFServices
{
    using System;
    using System.Collections;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using SyvaRex.Server.Data.Core.Settings;
    using SyvaRex.Server.Data.Security.DTO;
    using SyvaRex.Server.Data.Security.Entity;
    using SyvaRex.Server.Services;
    using SyvaRex.Server.WCFServices.SessionBehavior;

    /// <summary>
    /// WCF face of SecurityFacade: one instance per client session; every operation hands on to
    /// the facade. NHibernateServiceBehavior sets up the RequestCallContext before each call.
    /// </summary>
    [NHibernateServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession,
      ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(
      RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SecurityFacadeService : ISecurityFacadeService
    {
        private readonly SecurityFacade _SecurityFacade = new SecurityFacade();

        public LoginDTO Login(String userName, String password, bool isTrustedConn)
        {
            return _SecurityFacade.Login(userName, password, isTrustedConn);
        }

        public IList GetSystemRolesList(object sessionId)
        {
            return _SecurityFacade.GetSystemRolesList(sessionId);
        }

        public IList GetSystemUsersInRolesList(object sessionId)
        {
            return _SecurityFacade.GetSystemUsersInRolesList(sessionId);
        }

        public IList GetSystemUsersInRolesListByRole(object sessionId, object idSystemRole)
        {
            return _SecurityFacade.GetSystemUsersInRolesList(sessionId, idSystemRole);
        }

        public void SetPassword(object sessionId, bool closeSession, object userId, string oldEncryptedPassword, string newEncryptedPassword, bool isLoggedUser)
        {
            _SecurityFacade.SetPassword(sessionId, closeSession, userId, oldEncryptedPassword, newEncryptedPassword, isLoggedUser);
        }

        public SystemUsersEntity GetLoggedUser(object sessionId)
        {
            return _SecurityFacade.GetLoggedUser(sessionId);
        }

        public object SaveOrUpdateSystemRole(object sessionId
                                                , object idSystemRole
                                                , string name
                                                , IList systemUserIds
                                                , IList genericBaseEntityPermissionDTOList
                                                , IList executableObjectPermissionsDTOList
                                                , IList actionPermissionsDTOList
                                                , IList webActionPermissionsDTOList)
        {
            return _SecurityFacade.SaveOrUpdateSystemRole(sessionId, idSystemRole, name, systemUserIds, genericBaseEntityPermissionDTOList,
                                                          executableObjectPermissionsDTOList, actionPermissionsDTOList, webActionPermissionsDTOList);
        }

        public IList GetSystemUserList(object sessionId)
        {
            return _SecurityFacade.GetSystemUserList(sessionId);
        }

        public IList GetSystemUserListByExludedUsers(object sessionId, IList excludedSystemUserIds)
        {
            return _SecurityFacade.GetSystemUserList(sessionId, excludedSystemUserIds);
        }

        public object SaveOrUpdateSystemUser(object sessionId, object id, string username
                                                            , string password
                                                            , string firstName
                                                            , string lastName
                                                            , string email
                                                            , int authenticationType
                                                            , bool isSuperuser
                                                            , IList<int> selectedRolesIds)
        {
            return _SecurityFacade.SaveOrUpdateSystemUser(sessionId, id, username, password, firstName, lastName, email,
                                                          authenticationType, isSuperuser, selectedRolesIds);
        }

        public void AddNewSystemObjects(object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType)
        {
            _SecurityFacade.AddNewSystemObjects(sessionId, closeSession, currentSystemObjectsNames, systemObjectType);
        }

        public void AddNewApplicationObjects(object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType)
        {
            _SecurityFacade.AddNewApplicationObjects(sessionId, closeSession, currentSystemObjectsNames, systemObjectType);
        }

        public Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(object sessionId, int systemObjectType)
        {
            return _SecurityFacade.GetCurrentUserActionPermissionList(sessionId, systemObjectType);
        }

        public IList GetSystemPermissionsList(object sessionId, object idSystemRole)
        {
            return _SecurityFacade.GetSystemPermissionsList(sessionId, idSystemRole);
        }

        public IBaseApplicationSettings GetApplicationSettings(object sessionId, System.Type applicationSettingsType)
        {
            return _SecurityFacade.GetApplicationSettings(sessionId, applicationSettingsType);
        }

        public IBaseUserSettings GetUserSettings(object sessionId, object idSystemUser, System.Type userSettingsType)
        {
            return _SecurityFacade.GetUserSettings(sessionId, idSystemUser, userSettingsType);
        }

        public void UpdateUserSettingValuesWithDefaults(object sessionId, bool closeSession, object idSystemUser)
        {
            _SecurityFacade.UpdateUserSettingValuesWithDefaults(sessionId, closeSession, idSystemUser);
        }

        public void UpdateUserSettingValues(object sessionId, bool closeSession, object idSystemUser, IBaseUserSettings userSettings)
        {
            _SecurityFacade.UpdateUserSettingValues(sessionId, closeSession, idSystemUser, userSettings);
        }

        public void UpdateApplicationSettingValues(object sessionId, IBaseApplicationSettings applicationSettings)
        {
            _SecurityFacade.UpdateApplicationSettingValues(sessionId, applicationSettings);
        }

        public Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionListByLoggedUser(object closeSession, int systemObjectType, SystemUsersEntity loggedUser)
        {
            return _SecurityFacade.GetCurrentUserActionPermissionList(closeSession, systemObjectType, loggedUser);
        }
    }
}
