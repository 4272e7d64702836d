/*
 * Reads and writes security data through NHibernate: system users, roles, system objects,
 * permissions and per-instance object locks. The query methods take the session from the inherited
 * GetSession, run an HQL or named query, and log any exception before rethrowing it. The role and
 * user save and update methods rebuild the in-memory sets of user-in-role links and permission
 * rows, then Save or Update the parent and Flush. The lock methods read the logged user from the
 * per-request context when there is one, otherwise from RequestCallContext. ReleaseLocks copies
 * each lock into a history row before deleting it, and callers reach the single shared instance
 * through GetInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Dao;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Security;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.SystemData;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Services.SystemRemote.Dao;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;
using NHibernate;
using NHibernate.Criterion;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;
using OperationType = SyvaRex.Server.Data.Security.Enum.SecurityEnums.SystemOperations;
using LockType = SyvaRex.Server.Data.Security.Permissions.LockTypeEnum;

namespace SyvaRex.Server.Services.Security.Dao
{
    /// <summary>
    /// A class handling access to security data in the database using NHibernate.ISession.
    /// It is a singleton.
    ///	</summary>
    public class SecurityDao : GenericDao, ISecurityDao
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(SecurityDao));
        /// <summary>
        /// Created on the first GetInstance call and reused after that for the rest of the process.
        /// </summary>
        private static SecurityDao _Instance;

        /// <summary>A private constructor.</summary>
        private SecurityDao() { }

        /// <summary>Static meyers singleton. A meyers singlton holds one instance of a class 
        /// in a private static field, and offers a public method that returns a reference to the instance 
        /// held by the class. You ask the class for its instance instead of creating one.
        /// Or "Give me an instance if you don't mind." 
        ///	</summary>
        public static SecurityDao GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new SecurityDao();
            }
            return _Instance;
        }

        /// <summary>
        /// Get system user entity by user name.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <returns>SystemUsersEntity.</returns>
        public SystemUsersEntity GetSystemUserEntity(string userName)
        {
            AXServerFactory serverFactory = AXServerFactory.GetInstance();

            if (serverFactory == null)
            {
                throw new ServerApplicationException("Server factory in web application cannot be null. Please set DefaultApplicationProjectFactory in web.config.");
            }
            // Unlike the other lookups, this one gets its session from a request context built by
            // the server factory, and it flushes that context after the read.
            IRequestContext rc = serverFactory.CreateRequestContext();
            IQuery q = rc.CurrentSession.CreateQuery("from SystemUsersEntity u where u.Username = :userName");
            q.SetString("userName", userName);
            IList result = q.List();
            rc.FlushSession();

            // Returns the first matching user, or null when no user has that name.
            return (result.Count > 0) ? (SystemUsersEntity)result[0] : null;
        }

        /// <summary>
        /// Login.
        /// </summary>
        /// <param name="username">User name.</param>
        /// <param name="password">Password.</param>
        public object[] Login(string username, string password)
        {
            // Delegates to the three-argument overload with the flag false.
            return Login(username, password, false);
        }

        /// <summary>
        /// Login.
        /// </summary>
        /// <param name="username">User name.</param>
        /// <param name="password">Password.</param>
        /// <param name="isTrustedConn">determines if this connection is trusted</param>
        public object[] Login(string username, string password, bool isTrustedConn)
        {
            IList result = new ArrayList();
            SystemUsersEntity entity = null;
            try
            {
                // Any exception from the lookup is logged at Info level only, so it ends up the
                // same as a failed login: entity stays null.
                entity = UsersDao.GetInstance().GetUsersEntity(username, password, isTrustedConn);
            }
            catch (Exception ex)
            {
                _Log.Info(ex);
            }

            if (entity != null)
            {
                result.Add(entity);
            }
            // The result always has exactly one element: the username when a user was found,
            // otherwise null. For example, an unknown name or a lookup that throws gives an array
            // holding one null.
            object[] resultToReturn = new object[1];
            if (result.Count > 0)
            {
                resultToReturn[0] = username;
            }
            return resultToReturn;
        }

        /// <summary>
        /// Getting the list of all system user.
        /// </summary>
        /// <returns>List of system user.</returns>
        public IList GetSystemUserList()
        {
            // A null exclusion list selects the unfiltered named query.
            return GetSystemUserList(null);
        }

        /// <summary>
        /// Getting the list of all system user except those that have ID's which are in the "excludedSystemUserIds" parameter.
        /// </summary>
        /// <param name="excludedSystemUserIds">list of system IDs that we want to exclude from the result list</param>
        /// <returns>List of system user.</returns>
        public IList GetSystemUserList(IList excludedSystemUserIds)
        {
            ISession session = GetSession();
            try
            {
                IQuery query = session.GetNamedQuery("GetSystemUsers");
                // Starts with the unfiltered query and swaps it for the exclusion query only when
                // a list is given. An empty but non-null list still takes the exclusion branch.
                if (excludedSystemUserIds != null)
                {
                    query = session.GetNamedQuery("GetSystemUsersByExcludedSystemUserIds");
                    query.SetParameterList("excludedSystemUserIds", excludedSystemUserIds);
                }
                return query.List();
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                // A bare throw rethrows the logged exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Get the list of all existing system roles.
        /// </summary>
        public IList GetSystemRoleList()
        {
            ISession session = GetSession();
            try
            {
                IQuery query = session.GetNamedQuery("GetSystemRoles");
                return query.List();
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Get all the list of all SystemUsers in the different systemRoles.
        /// </summary>
        public IList GetSystemUserInRoleList()
        {
            // Null means no role filter, so links from every role are returned.
            return this.GetSystemUserInRoleList(null);
        }


        /// <summary>
        /// Projects each user-in-role link into a SystemUsersDTO built from the linked user's
        /// fields. Because no distinct is applied, a user in three roles appears three times when
        /// no role id is given.
        /// </summary>
        public IList GetSystemUserInRoleList(object idSystemRole)
        {
            ISession session = GetSession();
            try
            {
                string hql = @"select new SystemUsersDTO(
                    SystemUsersInRoles.SystemUser.Id, 
                    SystemUsersInRoles.SystemUser.FirstName, 
                    SystemUsersInRoles.SystemUser.LastName, 
                    SystemUsersInRoles.SystemUser.Username, 
                    SystemUsersInRoles.SystemUser.Email, 
                    SystemUsersInRoles.SystemUser.AuthenticationType, 
                    SystemUsersInRoles.SystemUser.IsSuperuser) 
                    from  
                    SystemUsersInRolesEntity SystemUsersInRoles 
                ";
                if (idSystemRole != null)
                {
                    hql += " where SystemUsersInRoles.SystemRole.Id = :idSystemRole";
                }
                IQuery query = session.CreateQuery(hql);
                // The where clause and its parameter are added under the same null test. This
                // keeps the query from ever having an unbound parameter or a parameter with no
                // placeholder.
                if (idSystemRole != null)
                {
                    query.SetParameter("idSystemRole", idSystemRole);
                }
                IList systemUsersLightDTOList = query.List();
                return systemUsersLightDTOList;
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                throw;
            }
        }


        /// <summary>
        /// Get system object.
        /// </summary>
        /// <param name="objectName">Object name.</param>
        public SystemObjectsEntity GetSystemObject(string objectName)
        {
            ISession session = GetSession();
            try
            {
                IQuery query = session.CreateQuery("from SystemObjectsEntity SystemObjects where SystemObjects.Name =:objectName");
                query.SetString("objectName", objectName);
                // Marks the query as cacheable, so repeated lookups of the same name can be served
                // from NHibernate's query cache when that cache is enabled.
                query.SetCacheable(true);
                IList retVal = query.List();
                // First match or null. GetSystemObjectLockType relies on the null to mean an
                // unknown object.
                return (retVal.Count > 0) ? (SystemObjectsEntity)retVal[0] : null;
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Get type of the lock for the system object.
        /// </summary>
        /// <param name="objectName">Object name.</param>
        public int GetSystemObjectLockType(string objectName)
        {
            SystemObjectsEntity systemObject = GetSystemObject(objectName);
            if (systemObject == null)
            {
                // An object name that is not registered means no locking, rather than an error.
                return (int)LockType.NoLock;
            }
            return systemObject.LockType;
        }

        /// <summary>
        /// Getting the list of permissions on o object for the current user.
        /// </summary>
        /// <param name="objectName">Object name.</param>
        /// <returns>List of SystemPermissionsEntity.</returns>
        public IList GetCurrentUserPermissionsOnObject(string objectName)
        {
            var requestContext = SessionContext.RequestContext.GetInstance();
            // Takes the request context when it exists, otherwise falls back to
            // RequestCallContext. The lock methods below repeat the same fallback.
            object idLoggedUser = requestContext != null ? requestContext.ClientSessionContext.IdLoggedUser : RequestCallContext.ClientSessionContext.IdLoggedUser;

            ISession session = GetSession();
            try
            {
                // The named query is bound with both the logged user's id and the object name.
                IQuery query = session.GetNamedQuery("GetCurrentUserPermissionsOnObject");
                query.SetParameter("idLoggedUser", idLoggedUser);
                query.SetString("objectName", objectName);
                return query.List();
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Get a system object entity by its name.
        /// </summary>
        public SystemObjectsEntity GetSystemObjectByName(string systemObjectName)
        {
            SimpleExpression criteria = Restrictions.Eq("Name", systemObjectName);
            // Same lookup as GetSystemObject, but made through EntityDao criteria and without the
            // query cache. It returns null when nothing matches.
            IList systemObjectsEntities = EntityDao.GetInstance().LoadEntityListWithCriteria(typeof(SystemObjectsEntity), criteria);
            if (systemObjectsEntities.Count > 0)
            {
                return (SystemObjectsEntity)systemObjectsEntities[0];
            }
            return null;
        }

        /// <summary>
        /// Locking the current system object.
        /// </summary>
        public void RegisterLock(string systemObjectName, object idObjectInstance)
        {
            var requestContext = SessionContext.RequestContext.GetInstance();
            // The lock row refers to the current client session and the logged user, both taken
            // from the same context fallback.
            var clientSessionEntity = (ClientSessionsEntity)EntityDao.GetInstance().Load(typeof(ClientSessionsEntity), requestContext != null ? requestContext.ClientSessionContext.IdClientSession : RequestCallContext.ClientSessionContext.IdClientSession);
            var loggedUser = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof(SystemUsersEntity), requestContext != null ? requestContext.ClientSessionContext.IdLoggedUser : RequestCallContext.ClientSessionContext.IdLoggedUser);

            SystemObjectLocksEntity lockEntity = new SystemObjectLocksEntity();
            lockEntity.ClientSession = clientSessionEntity;
            // The instance id is stored as its ToString form, which is also how
            // GetSystemObjectLocks matches it. A null idObjectInstance throws at this call.
            lockEntity.IdObjectInstance = idObjectInstance.ToString();
            lockEntity.LockBegin = DateTime.Now;
            // When no system object has this name, the lock's SystemObject is left null.
            lockEntity.SystemObject = GetSystemObjectByName(systemObjectName);
            lockEntity.SystemUser = loggedUser;

            EntityDao.GetInstance().Save(lockEntity);
        }

        /// <summary>
        /// Method for releasing locks on system object instances.
        /// </summary>
        public void ReleaseLocks(string systemObjectName, object idObjectInstance, bool otherUsers)
        {
            ISession session = GetSession();
            try
            {
                // With otherUsers true, this releases locks other users hold on the instance; with
                // false, it releases the logged user's own locks. Both use the session this method
                // opened.
                IList systemObjectLockList = GetSystemObjectLocks(session, otherUsers, systemObjectName, idObjectInstance);
                foreach (SystemObjectLocksEntity lockEntity in systemObjectLockList)
                {
                    SystemObjectLockHistoryEntity lockEntityHistory = new SystemObjectLockHistoryEntity();
                    lockEntityHistory.ClientSession = lockEntity.ClientSession;
                    lockEntityHistory.IdObjectInstance = lockEntity.IdObjectInstance;
                    lockEntityHistory.LockBegin = lockEntity.LockBegin;
                    var requestContext = SessionContext.RequestContext.GetInstance();
                    // LockEnd is set only for locks owned by the logged user. Locks of other users
                    // are archived with no end time.
                    if (lockEntity.SystemUser.Id.Equals(requestContext != null ? requestContext.ClientSessionContext.IdLoggedUser : RequestCallContext.ClientSessionContext.IdLoggedUser))
                    {
                        lockEntityHistory.LockEnd = DateTime.Now;
                    }
                    lockEntityHistory.SystemObject = lockEntity.SystemObject;
                    lockEntityHistory.SystemUser = lockEntity.SystemUser;

                    // The history row is saved before the lock is deleted, so each released lock
                    // leaves exactly one history row. Nothing is flushed here.
                    session.SaveOrUpdate(lockEntityHistory);
                    session.Delete(lockEntity);
                }
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Getting the list of system object locks.
        /// </summary>
        /// <param name="objectName">Object name.</param>
        /// <param name="idObjectInstance">Object instance's id.</param>
        /// <param name="otherUsers">otherUsers</param>
        /// <returns>List of SystemObjectLocksEntity.</returns>
        public IList GetSystemObjectLocks(string systemObjectName, object idObjectInstance, bool otherUsers)
        {
            ISession session = GetSession();
            try
            {
                // The public overload only supplies the session and logging. The private overload
                // does the work so that ReleaseLocks can reuse its own session.
                return GetSystemObjectLocks(session, otherUsers, systemObjectName, idObjectInstance);
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                throw;
            }
        }

        private static IList GetSystemObjectLocks(ISession session, bool otherUsers, string systemObjectName, object idObjectInstance)
        {
            string hql = GetSystemObjectLocksHql(otherUsers);
            IQuery query = session.CreateQuery(hql);
            query.SetString("systemObjectName", systemObjectName);
            // The instance id is bound as a string to match the string that RegisterLock stores.
            query.SetParameter<string>("IdObjectInstance", idObjectInstance.ToString());
            var requestContext = SessionContext.RequestContext.GetInstance();
            // Both HQL variants reference idLoggedUser, so it is always bound.
            query.SetParameter("idLoggedUser", requestContext != null ? requestContext.ClientSessionContext.IdLoggedUser : RequestCallContext.ClientSessionContext.IdLoggedUser);
            return query.List();
        }

        private static string GetSystemObjectLocksHql(bool otherUsers)
        {
            string hql = @"from SystemObjectLocksEntity SystemObjectLocks 
                   where
                   SystemObjectLocks.SystemObject.Name = :systemObjectName
                   and SystemObjectLocks.IdObjectInstance = :IdObjectInstance  
                ";
            // False keeps the logged user's locks and true keeps everyone else's. For example,
            // with logged user 5 and otherUsers true, only locks whose user id is not 5 are
            // returned.
            if (!otherUsers)
            {
                hql += " and SystemObjectLocks.SystemUser.Id = :idLoggedUser";
            }
            else
            {
                hql += " and SystemObjectLocks.SystemUser.Id <> :idLoggedUser";
            }
            return hql;
        }

        /// <summary>
        /// Try to locked by other users.
        /// </summary>
        public IList GetSystemObjectLocksByOther(string objectName, object idObjectInstance)
        {
            // True selects locks held by users other than the logged one.
            return this.GetSystemObjectLocks(objectName, idObjectInstance, true);
        }

        /// <summary>
        /// Try to lock by current user.
        /// </summary>
        public IList GetSystemObjectLocksByCurrentUser(string objectName, object idObjectInstance)
        {
            // False selects only the logged user's locks.
            return this.GetSystemObjectLocks(objectName, idObjectInstance, false);
        }


        /// <summary>
        /// A null id creates a new role, and any other id updates that role. Both paths return the
        /// role's id.
        /// </summary>
        public object SaveOrUpdateSystemRole(object idSystemRole, string name,IList systemUserIds, IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList, IList actionPermissionsDTOList, IList webActionPermissionsDTOList)
        {
            if (idSystemRole == null)
            {
                return this.SaveSystemRole(name, systemUserIds, genericBaseEntityPermissionDTOList, executableObjectPermissionsDTOList, actionPermissionsDTOList, webActionPermissionsDTOList);
            }
            else
            {
                return this.UpdateSystemRole(idSystemRole ,name, systemUserIds, genericBaseEntityPermissionDTOList, executableObjectPermissionsDTOList, actionPermissionsDTOList, webActionPermissionsDTOList);
            }
        }
 
 
        /// <summary>
        /// Save a new system role with its users and permissions.
        /// </summary>
        public object SaveSystemRole(string name, IList systemUserIds, IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList, IList actionPermissionsDTOList, IList webActionPermissionsDTOList)
        {
            ISession session = GetSession();

            // All system objects are loaded once into a dictionary keyed by Id, so each permission
            // DTO resolves its IdSystemObject without a query per permission.
            IList systemObjectList = EntityDao.GetInstance().LoadEntityList(typeof(SystemObjectsEntity));
            IDictionary systemObjectHashtable = HashtableUtils.GetHashtable(systemObjectList,"Id");

            SystemRolesEntity systemRole = new SystemRolesEntity();
            systemRole.Name = name;
            AddSystemUserListToSystemRole(systemUserIds, session, systemRole);

            AddSystemPermissionListToSystemRole(genericBaseEntityPermissionDTOList,
                executableObjectPermissionsDTOList,
                actionPermissionsDTOList,
                webActionPermissionsDTOList,
                systemObjectHashtable,
                systemRole);
            session.Save(systemRole);
            // Flush writes the new role and its sets before the id is handed back to the caller.
            session.Flush();
            return systemRole.Id;
        }

        public object UpdateSystemRole(object idSystemRole, string name, IList systemUserIds, IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList, IList actionPermissionsDTOList, IList webActionPermissionsDTOList)
        {
            ISession session = GetSession();

            // Load does not query at once. An id with no row fails only when the proxy is first
            // initialized, here at the Name assignment.
            SystemRolesEntity systemRole = (SystemRolesEntity)session.Load(typeof(SystemRolesEntity), idSystemRole);

            IList systemObjectList = EntityDao.GetInstance().LoadEntityList(typeof(SystemObjectsEntity));
            IDictionary systemObjectHashtable = HashtableUtils.GetHashtable(systemObjectList, "Id");

            systemRole.Name = name;
            // Both sets are emptied and rebuilt from the arguments, so the update replaces the
            // role's users and permissions as a whole. Anything left out of the arguments drops
            // out of the role's sets.
            systemRole.SystemUsersInRolesSet.Clear();
            systemRole.SystemPermissionsSet.Clear();
            AddSystemUserListToSystemRole(systemUserIds, session, systemRole);

            AddSystemPermissionListToSystemRole(genericBaseEntityPermissionDTOList,
                executableObjectPermissionsDTOList,
                actionPermissionsDTOList,
                webActionPermissionsDTOList,
                systemObjectHashtable,
                systemRole);
            session.Update(systemRole);
            session.Flush();
            return systemRole.Id;
        }

        private static void AddSystemUserListToSystemRole(IEnumerable systemUserIds, ISession session, SystemRolesEntity systemRole)
        {
            // Adds one link per id, each loading its user as a proxy. A null list throws here, so
            // callers must pass an empty list for no users.
            foreach (object idSystemUser in systemUserIds)
            {
                var systemUser = (SystemUsersEntity)session.Load(typeof(SystemUsersEntity), idSystemUser);
                
                SystemUsersInRolesEntity systemUserInRole = new SystemUsersInRolesEntity();
                systemUserInRole.SystemRole = systemRole;
                systemUserInRole.SystemUser = systemUser;
                systemRole.SystemUsersInRolesSet.Add(systemUserInRole);
            }
        }


        private static void AddSystemPermissionListToSystemRole(IList genericBaseEntityPermissionDTOList,
            IList executableObjectPermissionsDTOList, 
            IList actionPermissionsDTOList,
            IList webActionPermissionsDTOList, 
            IDictionary systemObjectHashtable,
            SystemRolesEntity systemRole)
        {
            object idSystemObject;
            // One permission row is added per flag that is true. For example, a DTO with Read and
            // Write set gives two rows for that object, one of type Read and one of type Write.
            // The foreach casts each item, so an item of another type throws.
            foreach (GenericBaseEntityPermissionsDTO genericBaseEntityPermissionsDTO in genericBaseEntityPermissionDTOList)
            {
                idSystemObject = genericBaseEntityPermissionsDTO.IdSystemObject;
                
                if (genericBaseEntityPermissionsDTO.OperationTypeRead)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.Read);
                }
                if (genericBaseEntityPermissionsDTO.OperationTypeWrite)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.Write);
                }
                if (genericBaseEntityPermissionsDTO.OperationTypeCreate)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.Create);
                }
                if (genericBaseEntityPermissionsDTO.OperationTypeDelete)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.Delete);
                }
            }

            object idSystemObject2;
            // Executable objects carry only the Execute flag, so each DTO adds at most one row.
            foreach (ExecutableObjectPermissionsDTO executableObjectPermissionsDTO in executableObjectPermissionsDTOList)
            {
                idSystemObject2 = executableObjectPermissionsDTO.IdSystemObject;
                
                if (executableObjectPermissionsDTO.OperationTypeExecute)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject2, systemRole, (int)OperationType.Execute);
                }
            }

            // Action and web action lists both hold ActionPermissionsDTO items with the same four
            // flags, so both go through AddActions.
            AddActions(systemObjectHashtable, systemRole, actionPermissionsDTOList);

            AddActions(systemObjectHashtable, systemRole, webActionPermissionsDTOList);
        }

        private static void AddActions(IDictionary systemObjectHashtable, SystemRolesEntity systemRole, IList actionPermissionsDTOList)
        {
            object idSystemObject;
            // Each DTO adds up to four rows, one per menu or navigation flag that is set. A DTO
            // with no flag set adds nothing.
            foreach (ActionPermissionsDTO actionPermissionDTO in actionPermissionsDTOList)
            {
                idSystemObject = actionPermissionDTO.IdSystemObject;

                if (actionPermissionDTO.OperationTypeVisibleInMenu)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.VisibleInMenu);
                }
                if (actionPermissionDTO.OperationTypeEnabledInMenu)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.EnabledInMenu);
                }
                if (actionPermissionDTO.OperationTypeVisibleInNavigation)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.VisibleInNavigation);
                }
                if (actionPermissionDTO.OperationTypeEnabledInNavigation)
                {
                    AddSystemPermissionToSystemRole(systemObjectHashtable, idSystemObject, systemRole, (int)OperationType.EnabledInNavigation);
                }
            }
        }

        private static void AddSystemPermissionToSystemRole(IDictionary systemObjectHashtable, object idSystemObject, SystemRolesEntity systemRole, int operationType)
        {
            SystemPermissionsEntity systemPermission = new SystemPermissionsEntity();
            systemPermission.OperationType = operationType;
            // An id missing from the dictionary gives null from the non-generic indexer, and the
            // permission is then added with no system object.
            systemPermission.SystemObject = (SystemObjectsEntity)systemObjectHashtable[idSystemObject];
            systemPermission.SystemRole = systemRole;
            systemRole.SystemPermissionsSet.Add(systemPermission);
        }

        /// <summary>
        /// Update system object.
        /// </summary>
        public void UpdateSystemObject(object idSystemObject, string description, int lockType)
        {
            ISession session = GetSession();
            SystemObjectsEntity systemObjectEntity = (SystemObjectsEntity)session.Load(typeof(SystemObjectsEntity), idSystemObject);
            systemObjectEntity.Description = description;
            // Only the description and lock type change, and Flush writes them at once.
            systemObjectEntity.LockType = lockType;
            session.Save(systemObjectEntity);
            session.Flush();
        }

        /// <summary>
        /// Update system user.
        /// </summary>
        public object SaveOrUpdateSystemUser(object id, string username, string password, string firstName, string lastName, string email, int authenticationType, bool isSuperuser, IList<int> selectedRolesIds)
        {
            // Only creation takes the password. The update path has no password argument and
            // leaves the stored one as it is.
            if (id == null)
            {
                //Creating (and not updating) a user
                return this.SaveSystemUser(id, username, password, firstName, lastName, email, authenticationType, isSuperuser, selectedRolesIds);
            }
            else
            {
                //Updating (and not creating) a user
                return this.UpdateSystemUser(id, username, firstName, lastName, email, authenticationType, isSuperuser, selectedRolesIds);
            }
        }

        /// <summary>
        /// Create system user.
        /// </summary>
        public object SaveSystemUser(object id, string username, string password, string firstName, string lastName, string email, int authenticationType, bool isSuperuser, IList<int> selectedRolesIds)
        {
            ISession session = GetSession();

            SystemUsersEntity systemUser = new SystemUsersEntity();
            // Role links are attached before the fields are set. A null role list adds none.
            AddRoles(selectedRolesIds, systemUser, session);
            systemUser.Username = username;
            systemUser.Password = password;
            systemUser.FirstName = firstName;
            systemUser.LastName = lastName;
            systemUser.Email = email;
            systemUser.AuthenticationType = authenticationType;
            systemUser.IsSuperuser = isSuperuser;
            // DateCreated is stamped with local server time and is set only on creation.
            systemUser.DateCreated = DateTime.Now;
            session.Save(systemUser);
            session.Flush();
            return systemUser.Id;
        }

        private void AddRoles(IList<int> selectedRolesIds, SystemUsersEntity systemUser, ISession session)
        {
            // Each role id becomes a new link whose role is a Load proxy, so a missing role id
            // fails only when that proxy is first used.
            if (selectedRolesIds != null)
            {
                foreach (int selectedRolesId in selectedRolesIds)
                {
                    SystemUsersInRolesEntity systemUserInRole = new SystemUsersInRolesEntity();
                    systemUserInRole.SystemUser = systemUser;
                    systemUserInRole.SystemRole = (SystemRolesEntity)session.Load(typeof(SystemRolesEntity), selectedRolesId);
                    systemUser.SystemUsersInRolesSet.Add(systemUserInRole);
                }
            }
        }

        public object UpdateSystemUser(object id, string username, string firstName, string lastName, string email, int authenticationType, bool isSuperuser, IList<int> selectedRolesIds)
        {
            ISession session = GetSession();
            SystemUsersEntity systemUser = (SystemUsersEntity)session.Load(typeof(SystemUsersEntity), id);
            // With a non-null list, every existing link row is deleted and the set cleared before
            // the new links are added. With null, the roles stay as they are, because AddRoles
            // then adds nothing. For example, null keeps all roles, while an empty list removes
            // them all.
            if (selectedRolesIds != null)
            {
                foreach (SystemUsersInRolesEntity systemUserInRole in systemUser.SystemUsersInRolesSet)
                {
                    session.Delete(systemUserInRole);
                }
                systemUser.SystemUsersInRolesSet.Clear();
            }
            AddRoles(selectedRolesIds, systemUser, session); 
            systemUser.Username = username;
            systemUser.FirstName = firstName;
            systemUser.LastName = lastName;
            systemUser.Email = email;
            systemUser.AuthenticationType = authenticationType;
            systemUser.IsSuperuser = isSuperuser;
            session.Update(systemUser);
            session.Flush();
            return systemUser.Id;
        }

        /// <summary>
        /// Get the list of action permissions for the current user, given the type of system object.
        /// </summary>
        /// <param name="systemObjectType">
        /// Corresponds to the value of one of the constants defined in SystemObjectTypes.
        /// Example : a screen, a form, a list
        /// </param>
        /// <returns>map with the permissions : key = objectName, value = ActionPermissionsDTO </returns>
        public Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(int systemObjectType, SystemUsersEntity loggedUser)
        {
            ISession session = GetSession();

            Dictionary<string, ActionPermissionsDTO> actionPermissionsDTODic = new Dictionary<string, ActionPermissionsDTO>();
            // A superuser gets all four flags on every matching object. Everyone else gets only
            // the flags backed by permission rows.
            if (loggedUser.IsSuperuser)
            {
                SimpleExpression systemObjectCriterion = Restrictions.Eq("SystemObjectType", systemObjectType);
                AXServerFactory serverFactory = AXServerFactory.GetInstance();
                // Uses the server factory's entity DAO when a factory exists, otherwise the shared
                // EntityDao.
                IList systemObjects = serverFactory != null ?
                    serverFactory.CreateEntityDao().LoadEntityListWithCriteria(typeof(SystemObjectsEntity), systemObjectCriterion) :
                    EntityDao.GetInstance().LoadEntityListWithCriteria(typeof(SystemObjectsEntity), systemObjectCriterion);

                // The database list is used only when EnableSyvaRexSystem is true. Otherwise the
                // objects come from ApplicationObjects, and the query result above goes unused.
                var collectionToLoop = NcServerApplication.EnableSyvaRexSystem ? systemObjects : NcServerApplication.ApplicationObjects.Values;
                foreach (SystemObjectsEntity entity in collectionToLoop)
                {
                    ActionPermissionsDTO actionPermissionsDTO;
                    var cmd = entity.Name;
                    actionPermissionsDTODic.TryGetValue(cmd, out actionPermissionsDTO);

                    if (actionPermissionsDTO == null)
                    {
                        // The id is 0 because no permission row stands behind a superuser's grant.
                        actionPermissionsDTO = new ActionPermissionsDTO(0, cmd, entity.Description);
                    }
                    actionPermissionsDTO.OperationTypeEnabledInMenu = true;
                    actionPermissionsDTO.OperationTypeVisibleInMenu = true;
                    actionPermissionsDTO.OperationTypeEnabledInNavigation = true;
                    actionPermissionsDTO.OperationTypeVisibleInNavigation = true;
                    // Objects with the same name merge into one entry. The existing DTO is changed
                    // in place, so it is added only the first time.
                    if (actionPermissionsDTODic.ContainsKey(cmd) == false)
                    {
                        actionPermissionsDTODic.Add(cmd, actionPermissionsDTO);
                    }
                }
            }
            else
            {
                IQuery query = session.GetNamedQuery("GetCurrentUserActionPermissionList");
                query.SetInt32("SystemObjectType", systemObjectType);
                query.SetParameter("loggedUserId", loggedUser.Id);
                query.SetInt32("VisibleInMenu", (int)OperationType.VisibleInMenu);
                query.SetInt32("EnabledInMenu", (int)OperationType.EnabledInMenu);
                query.SetInt32("VisibleInNavigation", (int)OperationType.VisibleInNavigation);
                query.SetInt32("EnabledInNavigation", (int)OperationType.EnabledInNavigation);
                // The named query is given the four action operation values, so each returned row
                // carries one of them.
                IList systemPermissions = query.List();


                foreach (SystemPermissionsEntity systemPermission in systemPermissions)
                {
                    ActionPermissionsDTO actionPermissionsDTO;
                    var cmd = systemPermission.SystemObject.Name;

                    // Rows are grouped by object name, and each row turns on one flag. For
                    // example, rows (Orders, VisibleInMenu) and (Orders, EnabledInMenu) give one
                    // Orders entry with those two flags true and the id of the first row.
                    actionPermissionsDTODic.TryGetValue(cmd, out actionPermissionsDTO);

                    if (actionPermissionsDTO == null)
                    {
                        actionPermissionsDTO = new ActionPermissionsDTO(systemPermission.Id, cmd,
                            systemPermission.SystemObject.Description);
                    }
                    if (systemPermission.OperationType == (int)OperationType.EnabledInMenu)
                    {
                        actionPermissionsDTO.OperationTypeEnabledInMenu = true;
                    }
                    else if (systemPermission.OperationType == (int)OperationType.VisibleInMenu)
                    {
                        actionPermissionsDTO.OperationTypeVisibleInMenu = true;
                    }
                    else if (systemPermission.OperationType == (int)OperationType.EnabledInNavigation)
                    {
                        actionPermissionsDTO.OperationTypeEnabledInNavigation = true;
                    }
                    else if (systemPermission.OperationType == (int)OperationType.VisibleInNavigation)
                    {
                        actionPermissionsDTO.OperationTypeVisibleInNavigation = true;
                    }
                    if (actionPermissionsDTODic.ContainsKey(cmd) == false)
                    {
                        actionPermissionsDTODic.Add(cmd, actionPermissionsDTO);
                    }
                }
            }
            return actionPermissionsDTODic;
        }

        /// <summary>
        /// This predicate and the three after it compare a row's single OperationType with one
        /// action operation, the same values AddActions writes.
        /// </summary>
        public bool IsActionVisibleInMenu(SystemPermissionsEntity entity)
        {
            return entity.OperationType == (int)OperationType.VisibleInMenu;
        }

        public bool IsActionEnabledInMenu(SystemPermissionsEntity entity)
        {
            return entity.OperationType == (int)OperationType.EnabledInMenu;
        }

        public bool IsActionVisibleInNavigation(SystemPermissionsEntity entity)
        {
            return entity.OperationType == (int)OperationType.VisibleInNavigation;
        }

        public bool IsActionEnabledInNavigation(SystemPermissionsEntity entity)
        {
            return entity.OperationType == (int)OperationType.EnabledInNavigation;
        }
        /// <summary>
        /// Returns every permission row of the role, of all operation types, with no grouping by
        /// object.
        /// </summary>
        public IList GetSystemPermissionsList(object idSystemRole)
        {
            ISession session = this.GetSession();
            try
            {
                IQuery query = session.CreateQuery("select p from SystemPermissionsEntity p where p.SystemRole.Id =:idSystemRole");
                query.SetParameter("idSystemRole", idSystemRole);
                IList systemPermissionsList = query.List();
                return systemPermissionsList;
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                throw;
            }

        }
    }
}
