/*
 * Saves a new or existing system user as a lockable command that checks permissions. The
 * constructor records the user fields and registers checks on SystemUsersEntity: a null id asks
 * for create permission, and any other id asks for write permission and adds lock data for that
 * id. Process hands the fields unchanged to SecurityDao.SaveOrUpdateSystemUser and keeps the
 * return value, which Result exposes. Result stays null until Process has run.
 */
using System;
using System.Collections.Generic;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Common.Core.Exceptions;

namespace SyvaRex.Server.Services.Security.Commands
{
    [Serializable]
    public class SaveOrUpdateSystemUserService : ALockableSecure,
                                                 ISecure,
                                                 IWriteLockChecking,
                                                 ILockReleasing,
                                                 ISecureLockProcessor,
                                                 IServiceProcessor
    {
        /// <summary>
        /// Not readonly because Process assigns it after construction; its type is whatever the DAO
        /// call returns.
        /// </summary>
        private object _Result;
        private readonly object _Id;
        private readonly string _Username;
        /// <summary>
        /// The password is kept exactly as given and passed on in Process, with no hashing or
        /// validation in this class.
        /// </summary>
        private readonly string _Password;
        private readonly string _FirstName;
        private readonly string _LastName;
        private readonly string _Email;
        private readonly int _AuthenticationType;
        private readonly bool _IsSuperuser;
        /// <summary>
        /// Only the list reference is stored, so any changes the caller makes to the list before
        /// Process runs are what gets saved.
        /// </summary>
        private readonly IList<int> _selectedRolesIds;

        /// <param name="id">id</param>
        /// <param name="username">username</param>
        /// <param name="password">password</param>
        /// <param name="firstName">firstName</param>
        /// <param name="lastName">lastName</param>
        /// <param name="email">email</param>
        /// <param name="authenticationType">authenticationType</param>
        /// <param name="isSuperuser">isSuperuser</param>
        /// <param name="selectedRolesIds">selectedRolesIds</param>
        public SaveOrUpdateSystemUserService(object id,
                                                   string username,
                                                   string password,
                                                   string firstName,
                                                   string lastName,
                                                   string email,
                                                   int authenticationType,
                                                   bool isSuperuser,
                                                   IList<int> selectedRolesIds)
        {
            _Id = id;
            _Username = username;
            _Password = password;
            _FirstName = firstName;
            _LastName = lastName;
            _Email = email;
            _AuthenticationType = authenticationType;
            _IsSuperuser = isSuperuser;
            _selectedRolesIds = selectedRolesIds;
            Type entityType = typeof(SystemUsersEntity);
            // A null id means a new user, so only create permission is checked and no lock data is
            // added.
            if (id == null)
            {
                this.AddCreatePermissionToCheck(entityType);
            }
            else
            {
                this.AddWritePermissionToCheck(entityType);
                // The lock data pairs the entity type with this id and is registered together with
                // the write check.
                this.AddLockData(entityType, id);
            }
        }


        public override void Process()
        {
            // All nine values are passed in constructor order, and the authentication type travels
            // as a plain int.
            _Result = SecurityDao.GetInstance().SaveOrUpdateSystemUser(
                                                                 _Id,
                                                                 _Username,
                                                                 _Password,
                                                                 _FirstName,
                                                                 _LastName,
                                                                 _Email,
                                                                 _AuthenticationType,
                                                                 _IsSuperuser,
                                                                 _selectedRolesIds);
        }


        public  object Result
        {
            get { return _Result; }
        }
    }
}
