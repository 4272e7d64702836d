using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

using NHibernate.Criterion;

using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Services
{
    /// <summary>
    /// Summary description for ICoreFacade.
    /// </summary>
    public interface ICoreFacade
    {
        /// <summary>
        /// Most members take sessionId and closeSession. The caller decides whether the server
        /// session ends once the call returns. maxResults caps how many rows come back.
        /// </summary>
        FilterSearchResult LoadDtosOnOneToMany(Object sessionId, bool closeSession, OneToManyContext oneToManyContext, int maxResults);

        FilterSearchResult LoadDtos(Object sessionId, bool closeSession, Type dtoType, int maxResults);

        FilterSearchResult LoadTextSearchDtos(Object sessionId, bool closeSession, Type dtoType, SearchContext searchContext, int maxResults);

        /// <summary>
        /// Summary of LoadTextSearchPageDtosByClientSort.
        /// </summary>
        /// <param name="sessionId">Client nhibernate session Id</param>
        /// <param name="closeSession">Determines if session should be closed or not</param>
        /// <param name="dtoType">The type requested</param>
        /// <param name="searchContext">Text searable properties</param>
        /// <param name="startRowIndex">The current page being requested</param>
        /// <param name="maxResults">Page Size</param>
        /// <returns></returns>
        FilterSearchResult LoadTextSearchPageDtosByClientSort(Object sessionId, bool closeSession, Type dtoType,
            SearchContext searchContext, FilterDescription defValFilter, int startRowIndex, int maxResults,
            ICollection<Common.Core.ValueObjects.SortTuple> clientSortList);

        /// <summary>
        /// Text search limited to one one-to-many collection. OneToManyContext names the parent
        /// side.
        /// </summary>
        FilterSearchResult LoadTextSearchDtosOnOneToMany(Object sessionId, bool closeSession, Type dtoType, SearchContext searchContext, int maxResults, OneToManyContext oneToManyContext);

        /// <summary>
        /// LoadAdvancedFilterDtos
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="closeSession"></param>
        /// <param name="dtoType"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        FilterSearchResult LoadAdvancedFilterDtos(Object sessionId, bool closeSession, Type dtoType, FilterDescription filter, int maxResults);

        /// <summary>
        /// LoadAdvancedFilterPageDtos
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="closeSession"></param>
        /// <param name="dtoType"></param>
        /// <param name="filter"></param>
        /// <param name="defValFilter"></param>
        /// <param name="clientSortList"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="maxResults"></param>
        /// <returns></returns>
        FilterSearchResult LoadAdvancedFilterPageDtos(Object sessionId, bool closeSession, Type dtoType,
            FilterDescription filter, FilterDescription defValFilter, int startRowIndex, int maxResults,
            ICollection<Common.Core.ValueObjects.SortTuple> clientSortList);

        FilterSearchResult LoadAdvancedFilterDtosOnOneToMany(Object sessionId, bool closeSession, Type dtoType, FilterDescription filter, int maxResults, OneToManyContext oneToManyContext);

        /// <summary>
        /// This overload has no closeSession flag. The other overloads let the caller choose.
        /// </summary>
        IList LoadEntityList(Object sessionId, Type persistentClass);

        IList LoadEntityList(Object sessionId, bool closeSession, Type persistentClass);

        /// <summary>
        /// recordsNumber caps how many entities are loaded.
        /// </summary>
        IList LoadEntityList(Object sessionId, bool closeSession, Type persistentClass, int recordsNumber);

        /// <summary>
        /// Criteria come as a non-generic Hashtable, so keys and values are untyped and each key
        /// appears only once.
        /// </summary>
        IList LoadEntityListWithCriteria(Object sessionId, Type persistentClass, Hashtable hashedCriteria);

        IGenericBaseEntity Update(Object sessionId, bool closeSession, IGenericBaseEntity genericBaseEntity);

        IGenericBaseEntity Save(Object sessionId, bool closeSession, IGenericBaseEntity entity);

        /// <summary>
        /// parentCollectionName places the save inside that collection of the parent. The shorter
        /// overload saves the entity on its own.
        /// </summary>
        IGenericBaseEntity Save(Object sessionId, bool closeSession, IGenericBaseEntity entity, string parentCollectionName);

        /// <summary>
        /// The same rule as Save: parentCollectionName removes the entity through the parent's
        /// collection.
        /// </summary>
        void DeleteEntityById(Object sessionId, bool closeSession, Type type, Object id, string parentCollectionName);

        void DeleteEntityById(Object sessionId, bool closeSession, Type type, Object id);

        /// <summary>
        /// Returns the typed base entity. Read below returns object.
        /// </summary>
        GenericBaseEntity Load(Object sessionId, bool closeSession, Type type, Object id);

        /// <summary>
        /// Reads the entity of this type with the given id.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="closeSession"></param>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        Object Read(Object sessionId, bool closeSession, Type type, Object id);

        MasterDetailContext LoadEntityMasterDetailContext(Object sessionId, bool closeSession, Type type, Object id);

        /// <summary>
        /// visibleProperties is a SortedDictionary, so properties are handled in ascending key
        /// order. index, collectionName and shouldLock shape what is loaded with the master.
        /// </summary>
        MasterDetailContext LoadEntityMasterDetailContext(Object sessionId, bool closeSession, Int32 index, Type type, Object id, SortedDictionary<int, EntityAttributesData> visibleProperties, string collectionName, bool shouldLock);

        /// <summary>
        /// Loads the master with one page of detail rows, starting at startRowIndex and holding at
        /// most maxResults rows.
        /// </summary>
        MasterDetailContext LoadEntityMasterPageDetailContext(Object sessionId, bool closeSession, Int32 index, Type type, Object id, int startRowIndex, int maxResults);

        /// <summary>
        /// Creates a new instance of the type passed.
        /// </summary>
        /// <param name="type">The requested type</param>
        /// <returns>The new constructed object</returns>
        Object Create(Object sessionId, Type type);

        /// <summary>
        /// Creates a new empty entity of the type passed.
        /// </summary>
        /// <param name="type">The requested type</param>
        /// <returns>The master detail context of the new entity</returns>
        MasterDetailContext CreateEmptyEntity(Object sessionId, Type type);

        /// <summary>
        /// Has no closeSession flag. The lock is identified by the entity passed in.
        /// </summary>
        void ReleaseLock(Object sessionId, IGenericBaseEntity genericBaseEntity);

        /// <summary>
        /// Returns a Notification holding the outcome rather than a bool.
        /// </summary>
        Notification ValidateObject(Object sessionId, bool closeSession, IGenericBaseEntity entity);

        /// <summary>
        /// Takes no session id, so it can be called without an open session.
        /// </summary>
        bool PingServer();

        /// <summary>
        /// id and nextId must both be records of entityType.
        /// </summary>
        void SwapRecords(Object sessionId, bool closeSession, Type entityType, Object id, Object nextId);

        IList<Data.Core.DTO.EntityFiltersDTO> GetFiltersByUser(Object sessionId, bool closeSession, Type entityType);

        void AddFilter(Object sessionId, bool closeSession, EntityFiltersEntity entity, string systemObjectTypeFullName);

        FilterSearchResult LoadDtosByFilterId(Object sessionId, bool closeSession, Type dtoType, Object filterId);

        /// <summary>
        /// Takes the session only, with no closeSession flag, since this call ends the session.
        /// </summary>
        void LogOff(Object session);

        bool IsFilterDeletionAllowed(Object sessionId, Object filterId);

        /// <summary>
        /// id names the related entity. parentEntity and parentCollectionName name the many-to-many
        /// collection it joins.
        /// </summary>
        void SaveManyToManyEntity(object sessionId, bool closeSession, object id, System.Type entityType, IGenericBaseEntity parentEntity, string parentCollectionName);

        /// <summary>
        /// Same arguments as SaveManyToManyEntity, removing the link instead.
        /// </summary>
        void DeleteManyToManyEntity(object sessionId, bool closeSession, object id, System.Type entityType, IGenericBaseEntity parentEntity, string parentCollectionName);

        /// <summary>
        /// Results are keyed by string in sorted order, at most one data source per key.
        /// </summary>
        SortedDictionary<string, IList> GetManyToOneDataSources(object sessionId, bool closeSession, Type entityType, SortedDictionary<int, EntityAttributesData> visibleProperties);
    }
}
