/*
 * Declares the data access contract for security. It lists users, roles and role memberships,
 * looks up a system object and the current user's permissions on it, and manages locks on object
 * instances. Locks are registered, queried and released for an object's name together with an
 * instance id.
 */
using System.Collections;
using System.Collections.Generic;

using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.DTO;
namespace SyvaRex.Server.Data.Core.Dao
{
    /// <summary>
    /// Security Dao interface
    /// </summary>
    public interface ISecurityDao
    {
        /// <summary>
        /// Gets the system user list.
        /// </summary>
        /// <param name="excludedSystemUserIds">The excluded system user ids.</param>
        /// <returns></returns>
        IList GetSystemUserList(IList excludedSystemUserIds);
        IList GetSystemRoleList();
        IList GetSystemUserInRoleList();
        SystemObjectsEntity GetSystemObject(string objectName);
        IList GetCurrentUserPermissionsOnObject(string objectName);
        /// <summary>
        /// Locks are addressed by object name plus instance id, the same pair that RegisterLock and
        /// both lock queries take.
        /// </summary>
        void ReleaseLocks(string objectName, object idObjectInstance, bool otherUsers);
        void RegisterLock(string objectName, object idObjectInstance);
        IList GetSystemObjectLocksByCurrentUser(string objectName, object idObjectInstance);
        
        IList GetSystemObjectLocksByOther(string name, object idObjectInstance);
        /// <summary>
        /// The lock type is looked up by object name alone, not per instance.
        /// </summary>
        int GetSystemObjectLockType(string objectName);

        /// <summary>
        /// Unlike the other members, this takes the user explicitly and returns permissions keyed
        /// by string.
        /// </summary>
        Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(int systemObjectType, SystemUsersEntity loggedUser);
    }
}
