using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using log4net;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Utils.Enums;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Settings;
using SyvaRex.Server.Services;

namespace SyvaRex.Client.Common
{
    /// <summary>
    /// IRemote that calls the server's CoreFacade and SecurityFacade. Both facades are created
    /// with new: when the application runs locally they are plain objects in this process; when
    /// NcApplication has configured .NET Remoting from the config file, the runtime hands back
    /// proxies of the well-known objects the config names, so the same calls go over the wire.
    /// Every call passes the session of the login (NcApplicationContext.SessionId) and asks the
    /// server to open and close its own session for the call.
    /// </summary>
    public class FacadeRemote : IRemote
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(FacadeRemote));

        /// <summary>
        /// Every desktop call is a complete unit of work on the server.
        /// </summary>
        private const bool CloseSession = true;

        private readonly CoreFacade _CoreFacade;
        private readonly SecurityFacade _SecurityFacade;

        public FacadeRemote()
        {
            _CoreFacade = new CoreFacade();
            _SecurityFacade = new SecurityFacade();
        }

        /// <summary>
        /// The session the server gave at login, or null before it.
        /// </summary>
        private static object SessionId
        {
            get { return NcApplicationContext.SessionId; }
        }

        #region Connection and login

        public bool PingServer()
        {
            return _CoreFacade.PingServer();
        }

        public SystemUsersEntity Login(string userName, string password, bool isTrustedConn)
        {
            LoginDTO loginDto = _SecurityFacade.Login(userName, password, isTrustedConn);
            if (loginDto == null)
            {
                return null;
            }

            NcApplicationContext.SessionId = loginDto.IdSession;
            _Log.Info("Logged in as " + userName);
            return loginDto.SystemUserEntity;
        }

        public SystemUsersEntity GetLoggedUser()
        {
            return _SecurityFacade.GetLoggedUser(SessionId);
        }

        #endregion

        #region Settings

        public IBaseApplicationSettings GetApplicationSettings(Type applicationSettingsType)
        {
            return _SecurityFacade.GetApplicationSettings(SessionId, applicationSettingsType);
        }

        public UserSettings GetLoggedUserSettings()
        {
            SystemUsersEntity loggedUser = NcApplicationContext.LoggedUser;
            return (UserSettings)_SecurityFacade.GetUserSettings(SessionId, loggedUser == null ? null : loggedUser.Id,
                                                                 typeof(UserSettings));
        }

        public void UpdateUserSettingValuesWithDefaults(object idSystemUser)
        {
            _SecurityFacade.UpdateUserSettingValuesWithDefaults(SessionId, CloseSession, idSystemUser);
        }

        public void UpdateUserSettingValues(IBaseUserSettings userSettings, object idSystemUser)
        {
            _SecurityFacade.UpdateUserSettingValues(SessionId, CloseSession, idSystemUser, userSettings);
        }

        public void UpdateApplicationSettingValues(IBaseApplicationSettings applicationSettings)
        {
            _SecurityFacade.UpdateApplicationSettingValues(SessionId, applicationSettings);
        }

        #endregion

        #region Security

        public void AddNewSystemObjects(IList currentSystemObjectsNames, int systemObjectType)
        {
            _SecurityFacade.AddNewSystemObjects(SessionId, CloseSession, currentSystemObjectsNames, systemObjectType);
        }

        public void AddNewApplicationObjects(IList currentSystemObjectsNames, int systemObjectType)
        {
            _SecurityFacade.AddNewApplicationObjects(SessionId, CloseSession, currentSystemObjectsNames, systemObjectType);
        }

        public Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(int systemObjectType)
        {
            return _SecurityFacade.GetCurrentUserActionPermissionList(SessionId, systemObjectType);
        }

        public void SetPassword(object userId, string oldEncryptedPassword, string newEncryptedPassword, bool isLoggedUser)
        {
            _SecurityFacade.SetPassword(SessionId, CloseSession, userId, oldEncryptedPassword, newEncryptedPassword, isLoggedUser);
        }

        public IList GetSystemUsersInRolesList(object idSystemRole)
        {
            return _SecurityFacade.GetSystemUsersInRolesList(SessionId, idSystemRole);
        }

        public IList GetSystemUserList()
        {
            return _SecurityFacade.GetSystemUserList(SessionId);
        }

        public IList GetSystemUserList(IList excludedSystemUserIds)
        {
            return _SecurityFacade.GetSystemUserList(SessionId, excludedSystemUserIds);
        }

        public IList GetSystemPermissionsList(object idSystemRole)
        {
            return _SecurityFacade.GetSystemPermissionsList(SessionId, idSystemRole);
        }

        public object SaveOrUpdateSystemRole(object idSystemRole, string name, IList systemUserIds,
            IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList,
            IList actionPermissionsDTOList, IList webActionPermissionsDTOList)
        {
            return _SecurityFacade.SaveOrUpdateSystemRole(SessionId, idSystemRole, name, systemUserIds,
                genericBaseEntityPermissionDTOList, executableObjectPermissionsDTOList, actionPermissionsDTOList,
                webActionPermissionsDTOList);
        }

        public object SaveOrUpdateSystemUser(object id, string username, string password, string firstName, string lastName,
            string email, int authenticationType, bool isSuperuser, IList<int> selectedRolesIds)
        {
            return _SecurityFacade.SaveOrUpdateSystemUser(SessionId, id, username, password, firstName, lastName, email,
                authenticationType, isSuperuser, selectedRolesIds);
        }

        #endregion

        #region Lists of data transfer objects

        public FilterSearchResult LoadDtos(Type dtoType, int maxResults)
        {
            return _CoreFacade.LoadDtos(SessionId, CloseSession, dtoType, maxResults);
        }

        public FilterSearchResult LoadPageDtos(Type dtoType, FilterDescription defValFilter, int startRowIndex, int maxResults,
            ICollection<SortTuple> sortList)
        {
            return _CoreFacade.LoadPageDtos(SessionId, CloseSession, dtoType, defValFilter, startRowIndex, maxResults, sortList);
        }

        public FilterSearchResult LoadDtosOnOneToMany(OneToManyContext oneToManyContext, int maxResults)
        {
            return _CoreFacade.LoadDtosOnOneToMany(SessionId, CloseSession, oneToManyContext, maxResults);
        }

        public FilterSearchResult LoadTextSearchDtos(Type dtoType, SearchContext searchContext, int maxResults)
        {
            return _CoreFacade.LoadTextSearchDtos(SessionId, CloseSession, dtoType, searchContext, maxResults);
        }

        public FilterSearchResult LoadTextSearchPageDtosByClientSort(Type dtoType, SearchContext searchContext,
            FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList)
        {
            return _CoreFacade.LoadTextSearchPageDtosByClientSort(SessionId, CloseSession, dtoType, searchContext,
                defValFilter, startRowIndex, maxResults, clientSortList);
        }

        /// <summary>
        /// All rows of the collection are loaded; one-to-many grids are not paged.
        /// </summary>
        public FilterSearchResult LoadTextSearchDtosOnOneToMany(Type dtoType, SearchContext searchContext,
            OneToManyContext oneToManyContext)
        {
            return _CoreFacade.LoadTextSearchDtosOnOneToMany(SessionId, CloseSession, dtoType, searchContext,
                int.MaxValue, oneToManyContext);
        }

        public FilterSearchResult LoadAdvancedFilterDtos(Type dtoType, FilterDescription filter, int maxResults)
        {
            return _CoreFacade.LoadAdvancedFilterDtos(SessionId, CloseSession, dtoType, filter, maxResults);
        }

        public FilterSearchResult LoadAdvancedFilterPageDtos(Type dtoType, FilterDescription filter,
            FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList)
        {
            return _CoreFacade.LoadAdvancedFilterPageDtos(SessionId, CloseSession, dtoType, filter, defValFilter,
                startRowIndex, maxResults, clientSortList);
        }

        public FilterSearchResult LoadAdvancedFilterDtosOnOneToMany(Type dtoType, FilterDescription filter,
            OneToManyContext oneToManyContext)
        {
            return _CoreFacade.LoadAdvancedFilterDtosOnOneToMany(SessionId, CloseSession, dtoType, filter,
                int.MaxValue, oneToManyContext);
        }

        public IList LoadDtosByRelevance(Type dtoType, string textToSearch)
        {
            return _CoreFacade.LoadDtosByRelevance(SessionId, CloseSession, dtoType, textToSearch);
        }

        /// <summary>
        /// The custom view of the given type for the entity with this id.
        /// </summary>
        public ICollection GetView(Type typeToShowInGrid, object id)
        {
            return _CoreFacade.GetView(SessionId, CloseSession, typeToShowInGrid, new[] { id });
        }

        #endregion

        #region Filters

        public void AddFilter(EntityFiltersEntity entity, string systemObjectTypeFullName)
        {
            _CoreFacade.AddFilter(SessionId, CloseSession, entity, systemObjectTypeFullName);
        }

        public IList<EntityFiltersDTO> GetFiltersByUser(Type entityType)
        {
            return _CoreFacade.GetFiltersByUser(SessionId, CloseSession, entityType);
        }

        public FilterSearchResult LoadDtosByFilterId(Type dtoType, object filterId)
        {
            return _CoreFacade.LoadDtosByFilterId(SessionId, CloseSession, dtoType, filterId);
        }

        public bool IsFilterDeletionAllowed(object filterId)
        {
            return _CoreFacade.IsFilterDeletionAllowed(SessionId, filterId);
        }

        #endregion

        #region Entities

        public IList LoadEntityList(Type persistentClass)
        {
            return _CoreFacade.LoadEntityList(SessionId, CloseSession, persistentClass);
        }

        public object Read(Type type, object id)
        {
            return _CoreFacade.Read(SessionId, CloseSession, type, id);
        }

        /// <summary>
        /// Loads the entity for editing, so the server locks the record until ReleaseLock.
        /// </summary>
        public MasterDetailContext LoadEntityMasterDetailContext(int index, Type type, object id,
            SortedDictionary<int, EntityAttributesData> visibleProperties, string collectionName)
        {
            return _CoreFacade.LoadEntityMasterDetailContext(SessionId, CloseSession, index, type, id, visibleProperties,
                                                             collectionName, true);
        }

        public ICollection LoadOneToManyCollection(IGenericBaseEntity entity, string collectionName)
        {
            return _CoreFacade.LoadOneToManyCollection(SessionId, CloseSession, entity, collectionName);
        }

        public MasterDetailContext CreateEmptyEntity(Type type)
        {
            return _CoreFacade.CreateEmptyEntity(SessionId, type);
        }

        public Notification ValidateObject(IGenericBaseEntity entity)
        {
            return _CoreFacade.ValidateObject(SessionId, CloseSession, entity);
        }

        /// <summary>
        /// A child record is saved into its parent's collection when the collection is named.
        /// </summary>
        public IGenericBaseEntity Save(IGenericBaseEntity entity, string parentCollectionName)
        {
            return parentCollectionName == null
                       ? _CoreFacade.Save(SessionId, CloseSession, entity)
                       : _CoreFacade.Save(SessionId, CloseSession, entity, parentCollectionName);
        }

        public IGenericBaseEntity Update(IGenericBaseEntity entity)
        {
            return _CoreFacade.Update(SessionId, CloseSession, entity);
        }

        public void ReleaseLock(IGenericBaseEntity entity)
        {
            _CoreFacade.ReleaseLock(SessionId, entity);
        }

        /// <summary>
        /// Deletes by id; with a collection name the record is removed from its parent's
        /// collection.
        /// </summary>
        public void DeleteEntityById(Type type, object id, string parentCollectionName)
        {
            if (parentCollectionName == null)
            {
                _CoreFacade.DeleteEntityById(SessionId, CloseSession, type, id);
            }
            else
            {
                _CoreFacade.DeleteEntityById(SessionId, CloseSession, type, id, parentCollectionName);
            }
        }

        public void DeleteManyToManyEntity(object id, Type entityType, IGenericBaseEntity parentEntity, string parentCollectionName)
        {
            _CoreFacade.DeleteManyToManyEntity(SessionId, CloseSession, id, entityType, parentEntity, parentCollectionName);
        }

        public Dictionary<string, IList> GetManyToOneDataSources(Type entityType)
        {
            return _CoreFacade.GetManyToOneDataSources(SessionId, CloseSession, entityType);
        }

        #endregion

        #region Enumerations

        public IList GetEnumObjectList(Type enumType, ResourceManager resourceManager)
        {
            return EnumManager.CreateEnumerationsList(enumType, resourceManager, null);
        }

        public IList CreateEnumerationsList(Type enumType, ResourceManager commonResourceManager,
            ResourceManager resourceManager)
        {
            return EnumManager.CreateEnumerationsList(enumType, commonResourceManager, resourceManager);
        }

        #endregion
    }
}
