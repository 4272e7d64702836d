/*
 * Declares the security service entry points. They cover login, user and role lists, saving users
 * and roles with their permissions, password changes, and registering system and application
 * objects. They also read and update application and user settings. Most members take an object
 * session id first, and some also take a closeSession flag. Action permissions come back as a
 * dictionary of ActionPermissionsDTO keyed by string.
 */
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Data.Core;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Data.Core.Validation;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Server.Services
{
    public interface ISecurityFacade
    {
        LoginDTO Login(string userName, string password, bool isTrustedConn);

        IList GetSystemRolesList(object sessionId);

        IList GetSystemUsersInRolesList(object sessionId);

        IList GetSystemUsersInRolesList(object sessionId, object idSystemRole);

        /// <summary>
        /// Takes both the old and the new password in encrypted form, plus whether the target user
        /// is the logged user.
        /// </summary>
        void SetPassword(object sessionId, bool closeSession, object userId, string oldEncryptedPassword, string newEncryptedPassword, bool isLoggedUser);

        SystemUsersEntity GetLoggedUser(object sessionId);

        /// <summary>
        /// Takes the role id, name, member user ids and four separate permission DTO lists in one
        /// call, and returns an object.
        /// </summary>
        object SaveOrUpdateSystemRole(object sessionId, object idSystemRole, string name, IList systemUserIds,
            IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList, IList actionPermissionsDTOList,
            IList webActionPermissionsDTOList);

        IList GetSystemUserList(object sessionId);

        /// <summary>
        /// This overload adds excluded user ids, the same parameter the DAO's GetSystemUserList
        /// takes.
        /// </summary>
        IList GetSystemUserList(object sessionId, IList excludedSystemUserIds);

        /// <summary>
        /// The authentication type is passed as an int, and the selected roles as a list of int
        /// ids.
        /// </summary>
        object SaveOrUpdateSystemUser(object sessionId, object id, string username, string password, string firstName, string lastName,
            string email, int authenticationType, bool isSuperuser, IList<int> selectedRolesIds);

        /// <summary>
        /// Takes object names plus an integer system object type; the next member takes the same
        /// arguments for application objects.
        /// </summary>
        void AddNewSystemObjects(object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType);

        void AddNewApplicationObjects(object sessionId, bool closeSession, IList currentSystemObjectsNames, int systemObjectType);

        Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(object sessionId, int systemObjectType);

        IList GetSystemPermissionsList(object sessionId, object idSystemRole);

        IBaseApplicationSettings GetApplicationSettings(object sessionId, System.Type applicationSettingsType);

        IBaseUserSettings GetUserSettings(object sessionId, object idSystemUser, System.Type userSettingsType);

        /// <summary>
        /// Resets the given user's setting values to their defaults.
        /// </summary>
        void UpdateUserSettingValuesWithDefaults(object sessionId, bool closeSession, object idSystemUser);

        void UpdateUserSettingValues(object sessionId, bool closeSession, object idSystemUser, IBaseUserSettings userSettings);

        void UpdateApplicationSettingValues(object sessionId, IBaseApplicationSettings applicationSettings);

        /// <summary>
        /// This overload takes the user entity explicitly, with the same last two parameters as the
        /// DAO's GetCurrentUserActionPermissionList.
        /// </summary>
        Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(object closeSession, int systemObjectType, SystemUsersEntity loggedUser);
    }
}
