using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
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

namespace SyvaRex.Client.Common
{
    /// <summary>
    /// The server operations the client calls, without the session arguments of the facades:
    /// an implementation adds the session it got at login and asks the server to open and close
    /// its own session for every call.
    /// </summary>
    public interface IRemote
    {
        #region Connection and login

        bool PingServer();

        /// <summary>
        /// Logs the user in and keeps the session of the login for all later calls. Returns the
        /// logged user.
        /// </summary>
        SystemUsersEntity Login(string userName, string password, bool isTrustedConn);

        SystemUsersEntity GetLoggedUser();

        #endregion

        #region Settings

        IBaseApplicationSettings GetApplicationSettings(Type applicationSettingsType);

        UserSettings GetLoggedUserSettings();

        void UpdateUserSettingValuesWithDefaults(object idSystemUser);

        void UpdateUserSettingValues(IBaseUserSettings userSettings, object idSystemUser);

        void UpdateApplicationSettingValues(IBaseApplicationSettings applicationSettings);

        #endregion

        #region Security

        void AddNewSystemObjects(IList currentSystemObjectsNames, int systemObjectType);

        void AddNewApplicationObjects(IList currentSystemObjectsNames, int systemObjectType);

        Dictionary<string, ActionPermissionsDTO> GetCurrentUserActionPermissionList(int systemObjectType);

        void SetPassword(object userId, string oldEncryptedPassword, string newEncryptedPassword, bool isLoggedUser);

        IList GetSystemUsersInRolesList(object idSystemRole);

        IList GetSystemUserList();

        IList GetSystemUserList(IList excludedSystemUserIds);

        IList GetSystemPermissionsList(object idSystemRole);

        object SaveOrUpdateSystemRole(object idSystemRole, string name, IList systemUserIds,
            IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList,
            IList actionPermissionsDTOList, IList webActionPermissionsDTOList);

        object SaveOrUpdateSystemUser(object id, string username, string password, string firstName, string lastName,
            string email, int authenticationType, bool isSuperuser, IList<int> selectedRolesIds);

        #endregion

        #region Lists of data transfer objects

        FilterSearchResult LoadDtos(Type dtoType, int maxResults);

        FilterSearchResult LoadPageDtos(Type dtoType, FilterDescription defValFilter, int startRowIndex, int maxResults,
            ICollection<SortTuple> sortList);

        FilterSearchResult LoadDtosOnOneToMany(OneToManyContext oneToManyContext, int maxResults);

        FilterSearchResult LoadTextSearchDtos(Type dtoType, SearchContext searchContext, int maxResults);

        FilterSearchResult LoadTextSearchPageDtosByClientSort(Type dtoType, SearchContext searchContext,
            FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList);

        FilterSearchResult LoadTextSearchDtosOnOneToMany(Type dtoType, SearchContext searchContext,
            OneToManyContext oneToManyContext);

        FilterSearchResult LoadAdvancedFilterDtos(Type dtoType, FilterDescription filter, int maxResults);

        FilterSearchResult LoadAdvancedFilterPageDtos(Type dtoType, FilterDescription filter,
            FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList);

        FilterSearchResult LoadAdvancedFilterDtosOnOneToMany(Type dtoType, FilterDescription filter,
            OneToManyContext oneToManyContext);

        IList LoadDtosByRelevance(Type dtoType, string textToSearch);

        ICollection GetView(Type typeToShowInGrid, object id);

        #endregion

        #region Filters

        void AddFilter(EntityFiltersEntity entity, string systemObjectTypeFullName);

        IList<EntityFiltersDTO> GetFiltersByUser(Type entityType);

        FilterSearchResult LoadDtosByFilterId(Type dtoType, object filterId);

        bool IsFilterDeletionAllowed(object filterId);

        #endregion

        #region Entities

        IList LoadEntityList(Type persistentClass);

        object Read(Type type, object id);

        MasterDetailContext LoadEntityMasterDetailContext(int index, Type type, object id,
            SortedDictionary<int, EntityAttributesData> visibleProperties, string collectionName);

        ICollection LoadOneToManyCollection(IGenericBaseEntity entity, string collectionName);

        MasterDetailContext CreateEmptyEntity(Type type);

        Notification ValidateObject(IGenericBaseEntity entity);

        IGenericBaseEntity Save(IGenericBaseEntity entity, string parentCollectionName);

        IGenericBaseEntity Update(IGenericBaseEntity entity);

        void ReleaseLock(IGenericBaseEntity entity);

        void DeleteEntityById(Type type, object id, string parentCollectionName);

        void DeleteManyToManyEntity(object id, Type entityType, IGenericBaseEntity parentEntity, string parentCollectionName);

        Dictionary<string, IList> GetManyToOneDataSources(Type entityType);

        #endregion

        #region Enumerations

        /// <summary>
        /// One EnumObject per member of the enumeration: Id is the member, Name its text
        /// localised by the given resources.
        /// </summary>
        IList GetEnumObjectList(Type enumType, ResourceManager resourceManager);

        /// <summary>
        /// One EnumObject per member of the enumeration: Id is the member itself, Name its text
        /// localised by the application resources or else by the common ones.
        /// </summary>
        IList CreateEnumerationsList(Type enumType, ResourceManager commonResourceManager,
            ResourceManager resourceManager);

        #endregion
    }
}
