#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.Dao;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Commands;
using SyvaRex.Server.Services.Core.Commands.Permissions;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Core.Queries;
using SyvaRex.Server.Services.Security.Commands;
using SyvaRex.Server.Services.SystemRemote;
#endregion

namespace SyvaRex.Server.Services
{
    /// <summary>
    /// Contains the public facade operations.
    /// </summary>
    public class CoreFacade : MarshalByRefObject, ICoreFacade
    {
        /// <summary>
        /// Loads a specific collection on a create-edit grid.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">A flag indicating if the session must be closed.</param>
        /// <param name="oneToManyContext">The oneToManyContext.</param>
        /// <returns>
        /// A <see cref="FilterSearchResult"/> containing the list of requested
        /// entities.
        /// </returns>
        public FilterSearchResult LoadDtosOnOneToMany(object sessionId, bool closeSession, OneToManyContext oneToManyContext, int maxResults)
        {
            if (closeSession)
            {
                IRemoteHandler remoteHandler = new StatelessRemoteSecureRequestHandler(sessionId);
                var loadDataTransferObjectResultService = new LoadDataTransferObjectResultService(oneToManyContext, maxResults);
                loadDataTransferObjectResultService = (LoadDataTransferObjectResultService)remoteHandler.ProcessRequest(loadDataTransferObjectResultService);
                return loadDataTransferObjectResultService.FilterSearchResult;
            }
            else
            {
                return new FilterSearchResult(new ArrayList(), false);
            }
        }

        /// <summary>
        /// Loads a specific collection for a specified type.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">A flag indicating if the session must be closed.</param>
        /// <param name="dtoType">Data transfer object type.</param>
        /// <returns>
        /// A <see cref="FilterSearchResult"/> containing the list of requested
        /// entities.
        /// </returns>
        public FilterSearchResult LoadDtos(object sessionId, bool closeSession, Type dtoType, int maxResults)
        {
            IRemoteHandler remoteHandler = new StatelessRemoteSecureRequestHandler(sessionId);
            var loadDataTransferObjectResultService = new LoadDataTransferObjectResultService(dtoType, maxResults);
            loadDataTransferObjectResultService = (LoadDataTransferObjectResultService)remoteHandler.ProcessRequest(loadDataTransferObjectResultService);
            return loadDataTransferObjectResultService.FilterSearchResult;
        }

        /// <summary>
        /// Loads a specific collection for a specified type.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">A flag indicating if the session must be closed.</param>
        /// <param name="dtoType">Data transfer object type.</param>
        /// <param name="startRowIndex"> starting row index.</param>
        /// <param name="maxResults">maximum number of listable records.</param>
        /// <param name="sortList">The sortList.</param>
        /// <returns> A <see cref="FilterSearchResult"/> containing the list of requested
        /// entities.</returns>
        public FilterSearchResult LoadPageDtos(object sessionId, bool closeSession, Type dtoType, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> sortList)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (defValFilter == null)
            {
                var loadPageDtosService = new LoadPageDtosService(dtoType, startRowIndex, maxResults, sortList);
                loadPageDtosService = (LoadPageDtosService)remoteHandler.ProcessRequest(loadPageDtosService);
                return loadPageDtosService.FilterSearchResult;

            }
            AdvancedFilterPageableSearchQuery query = new AdvancedFilterPageableSearchQuery(dtoType,null,defValFilter, maxResults, startRowIndex, null);
            return query.LoadAdvancedFilterPageDtos(dtoType, null, defValFilter, maxResults, null, null, null, null, null, startRowIndex, sortList);
        }

        /// <summary>
        /// Loads a specific collection for a specified type.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">A flag indicating if the session must be closed.</param>
        /// <param name="dtoType">Data transfer object type.</param>
        /// <param name="searchContext">the search context.</param>
        /// <param name="maxResults">maximum number of listable records.</param>
        /// <returns>A <see cref="FilterSearchResult"/> containing the list of requested
        /// entities.</returns>
        public FilterSearchResult LoadTextSearchDtos(object sessionId, bool closeSession, Type dtoType, SearchContext searchContext, int maxResults)
        {
            IRemoteHandler remoteHandler = new StatelessRemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                var loadDataTransferObjectResultService = new LoadDataTransferObjectResultService(dtoType, searchContext, maxResults);
                loadDataTransferObjectResultService = (LoadDataTransferObjectResultService)remoteHandler.ProcessRequest(loadDataTransferObjectResultService);
                return loadDataTransferObjectResultService.FilterSearchResult;
            }
            else
            {
                TextFilterSearchQuery query = new TextFilterSearchQuery();
                return query.LoadTextSearchDtos(dtoType, searchContext, int.MaxValue);
            }
        }

        /// <summary>
        /// Loads the text search page dtos by client sort.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="searchContext">The search context.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maxResults">The max results.</param>
        /// <param name="clientSortList">The client sort list.</param>
        /// <returns></returns>
        public FilterSearchResult LoadTextSearchPageDtosByClientSort(object sessionId, bool closeSession, Type dtoType, SearchContext searchContext, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                var loadPageDtosService = new LoadPageDtosService(dtoType, searchContext, startRowIndex, maxResults, clientSortList) { DefaultValuesFilter = defValFilter };
                loadPageDtosService = (LoadPageDtosService)remoteHandler.ProcessRequest(loadPageDtosService);
                return loadPageDtosService.FilterSearchResult;
            }
            else
            {
                TextSearchPageableSearchQuery query = new TextSearchPageableSearchQuery(dtoType, searchContext, maxResults, startRowIndex, null);
                return query.LoadTextSearchPageDtos(dtoType, searchContext, defValFilter, startRowIndex, maxResults, null, null, null, null, null, null);
            }
        }

        /// <summary>
        /// Loads the text search dtos on one to many.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="searchContext">The search context.</param>
        /// <param name="maxResults">The max results.</param>
        /// <param name="oneToManyContext">The one to many context.</param>
        /// <returns></returns>
        public FilterSearchResult LoadTextSearchDtosOnOneToMany(object sessionId, bool closeSession, Type dtoType, SearchContext searchContext, int maxResults, OneToManyContext oneToManyContext)
        {
            if (closeSession)
            {
                IRemoteHandler remoteHandler = new StatelessRemoteSecureRequestHandler(sessionId);
                var loadDataTransferObjectResultService = new LoadDataTransferObjectResultService(dtoType, searchContext, maxResults, oneToManyContext);
                loadDataTransferObjectResultService = (LoadDataTransferObjectResultService)remoteHandler.ProcessRequest(loadDataTransferObjectResultService);
                return loadDataTransferObjectResultService.FilterSearchResult;
            }
            else
            {
                return new FilterSearchResult(new ArrayList(), false);
            }
        }

        /// <summary>
        /// Loads the advanced filter data transfer object.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="maxResults">The max results.</param>
        /// <returns></returns>
        public FilterSearchResult LoadAdvancedFilterDtos(object sessionId, bool closeSession, Type dtoType, FilterDescription filter, int maxResults)
        {
            IRemoteHandler remoteHandler = new StatelessRemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                var loadDataTransferObjectResultService = new LoadDataTransferObjectResultService(dtoType, filter, maxResults);
                loadDataTransferObjectResultService = (LoadDataTransferObjectResultService)remoteHandler.ProcessRequest(loadDataTransferObjectResultService);
                return loadDataTransferObjectResultService.FilterSearchResult;
            }
            else
            {
                AdvancedFilterSearchQuery query = new AdvancedFilterSearchQuery();
                return query.LoadAdvancedFilterDtos(dtoType, filter, int.MaxValue);
            }
        }

        /// <summary>
        /// Loads the advanced filter page data transfer object.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="defValFilter">The def val filter.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maxResults">The max results.</param>
        /// <param name="clientSortList">The client sort list.</param>
        /// <returns></returns>
        public FilterSearchResult LoadAdvancedFilterPageDtos(object sessionId, bool closeSession, Type dtoType, FilterDescription filter, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                var loadPageDtosService = new LoadPageDtosService(dtoType, filter, startRowIndex, maxResults, clientSortList) { DefaultValuesFilter = defValFilter };
                loadPageDtosService = (LoadPageDtosService)remoteHandler.ProcessRequest(loadPageDtosService);
                return loadPageDtosService.FilterSearchResult;
            }
            else
            {
                AdvancedFilterPageableSearchQuery query = new AdvancedFilterPageableSearchQuery(dtoType, filter, defValFilter, maxResults,
                                                                                  startRowIndex, null);
                return query.LoadAdvancedFilterPageDtos(dtoType, filter, defValFilter, maxResults, null, null, null, null, null, startRowIndex, null);
            }
        }

        /// <summary>
        /// Loads the advanced filter dtos on one to many.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="maxResults">The max results.</param>
        /// <param name="oneToManyContext">The one to many context.</param>
        /// <returns></returns>
        public FilterSearchResult LoadAdvancedFilterDtosOnOneToMany(object sessionId, bool closeSession, Type dtoType, FilterDescription filter, int maxResults, OneToManyContext oneToManyContext)
        {
            if (closeSession)
            {
                IRemoteHandler remoteHandler = new StatelessRemoteSecureRequestHandler(sessionId);
                var loadDataTransferObjectResultService = new LoadDataTransferObjectResultService(dtoType, filter, maxResults, oneToManyContext);
                loadDataTransferObjectResultService = (LoadDataTransferObjectResultService)remoteHandler.ProcessRequest(loadDataTransferObjectResultService);
                return loadDataTransferObjectResultService.FilterSearchResult;
            }
            else
            {
                return new FilterSearchResult(new ArrayList(), false);
            }
        }

        /// <summary>
        /// Loads a specific entity collection for the given type.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="persistentClass">Object type.</param>
        /// <returns> List of entities of the specified type.</returns>
        public IList LoadEntityList(object sessionId, Type persistentClass)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var service = new LoadEntityListService(persistentClass);
            service = (LoadEntityListService)remoteHandler.ProcessRequest(service);
            return service.EntityList;
        }

        /// <summary>
        /// Returns a collection of the specified type.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="persistentClass">The persistent class.</param>
        /// <returns>
        /// List of entities of the specified type.
        /// </returns>
        public IList LoadEntityList(object sessionId, bool closeSession, Type persistentClass)
        {
            return LoadEntityList(sessionId, closeSession, persistentClass, int.MaxValue);
        }

        /// <summary>
        /// Returns a collection of the specified type.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">if set to <c>true</c> the session has to be closed.</param>
        /// <param name="persistentClass">Object type.</param>
        /// <param name="recordsNumber">Number of records to fetch</param>
        /// <returns>List of entities of the specified type.</returns>
        public IList LoadEntityList(object sessionId, bool closeSession, Type persistentClass, int recordsNumber)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession) // use proxy
            {
                var loadEntityListService = new LoadEntityListService(persistentClass, recordsNumber);
                loadEntityListService = (LoadEntityListService)remoteHandler.ProcessRequest(loadEntityListService);
                return loadEntityListService.EntityList;
            }
            else
            {
                return EntityDao.GetInstance().LoadEntityList(persistentClass, false);
            }
        }

        /// <summary>
        /// Return a collection of the specified type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sessionId">Session ID</param>
        /// <param name="closeSession">if is from a remote object</param>
        /// <returns>List of entities of the specified type.</returns>
        public IList<T> LoadEntityList<T>(object sessionId, bool closeSession)
        {
            if (closeSession) // use proxy
            {
                IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
                var service = new LoadEntityListService<T>();
                service = (LoadEntityListService<T>)remoteHandler.ProcessRequest(service);
                return service.List;
            }
            return null;
        }

        /// <summary>
        /// Loads the entity list with criteria.
        /// </summary>
        /// <param name="sessionId">Session ID</param>
        /// <param name="persistentClass">The persistent class.</param>
        /// <param name="hashedCriteria">The criteria as a Hashtable.</param>
        /// <returns>List of entities using the criteria.</returns>
        public IList LoadEntityListWithCriteria(object sessionId, Type persistentClass, Hashtable hashedCriteria)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            var service = new LoadEntityListService(persistentClass, hashedCriteria);
            service = (LoadEntityListService)remoteHandler.ProcessRequest(service);
            return service.EntityList;
        }

        /// <summary>
        /// Updates the entity.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="genericBaseEntity">Object to be saved or updated.</param>
        /// <returns>
        /// Updated entity.
        /// </returns>
        public IGenericBaseEntity Update(object sessionId, bool closeSession, IGenericBaseEntity genericBaseEntity)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                var updateEntityService = new UpdateEntityService(genericBaseEntity);
                updateEntityService = (UpdateEntityService)remoteHandler.ProcessRequest(updateEntityService);
                return updateEntityService.GenericBaseEntity;
            }
            else
            {
                EntityDao.GetInstance().Update(false, genericBaseEntity);
                return genericBaseEntity;
            }
            
        }

        /// <summary>
        /// Saves the entity.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entity">Object to be saved or updated.</param>
        /// <returns>
        /// Saved entity.
        /// </returns>
        public IGenericBaseEntity Save(object sessionId, bool closeSession, IGenericBaseEntity entity)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                var saveService = new SaveService(entity);
                saveService = (SaveService)remoteHandler.ProcessRequest(saveService);
                return saveService.GenericBaseEntity;
            }
            else
            {
                return EntityDao.GetInstance().Save(false, entity);
            }

        }

        /// <summary>
        /// Saves the entity.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entity">Object to be saved or updated.</param>
        /// <param name="parentCollectionName">Name of the parent collection.</param>
        /// <returns>
        /// Saved entity.
        /// </returns>
        public IGenericBaseEntity Save(object sessionId, bool closeSession, IGenericBaseEntity entity, string parentCollectionName)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession)
            {
                var saveService = new SaveService(entity, parentCollectionName);
                saveService = (SaveService)remoteHandler.ProcessRequest(saveService);
                return saveService.GenericBaseEntity;
            }
            else
            {
                return EntityDao.GetInstance().Save(false, entity);
            }
        }

        /// <summary>
        /// Deletes an entity by Id.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="type">Type.</param>
        /// <param name="id">Entity ID.</param>
        /// <param name="parentCollectionName">Name of the parent collection.</param>
        public void DeleteEntityById(object sessionId, bool closeSession, Type type, object id, string parentCollectionName)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            var deleteEntityService = new DeleteEntityService(DeleteEntityServiceAction.GenericDelete, closeSession, type, id, parentCollectionName);
            remoteHandler.ProcessRequest(deleteEntityService);
        }

        public void DeleteEntityById(object sessionId, bool closeSession, Type type, object id)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            var deleteEntityService = new DeleteEntityService(DeleteEntityServiceAction.DeleteById, closeSession, type, id);
            remoteHandler.ProcessRequest(deleteEntityService);
        }
        
        /// <summary>
        /// Loads an entity.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="type">Type.</param>
        /// <param name="id">Entity ID.</param>
        /// <returns>The generic object.</returns>
        public GenericBaseEntity Load(object sessionId, bool closeSession, Type type, object id)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession) // use proxy
            {
                var loadEntityService = new LoadEntityService(type, id);
                loadEntityService = (LoadEntityService)remoteHandler.ProcessRequest(loadEntityService);
                return (GenericBaseEntity)loadEntityService.Entity;
            }
            else
            {
                return (GenericBaseEntity)EntityDao.GetInstance().Load(type, id);
            }
        }

        public object Read(object sessionId, bool closeSession, Type type, object id)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession) // use proxy
            {
                var readEntityService = new ReadEntityService(type, id);
                readEntityService = (ReadEntityService)remoteHandler.ProcessRequest(readEntityService);
                return readEntityService.Entity;
            }
            else
            {
                return EntityDao.GetInstance().Load(type, id);
            }
        }

        /// <summary>
        /// Loads the entity master detail context which contains the entity itself,
        /// along with many-to-one and one-to-many visible properties.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="type">The type.</param>
        /// <param name="id">The id.</param>
        /// <returns>Loaded entity master detail context.</returns>
        public MasterDetailContext LoadEntityMasterDetailContext(object sessionId, bool closeSession, Type type, object id)
        {
            return LoadEntityMasterDetailContext(sessionId, closeSession, int.MaxValue, type, id, new SortedDictionary<int, EntityAttributesData>(), null, true);
        }

        /// <summary>
        /// Loads a specific entity master detail context which contains a detail entity.
        /// Used for the master-detail variation of grid control or for opening the form
        /// for an entity (master entity + child entities + detail entity).
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="index">row index.</param>
        /// <param name="type">Master object type.</param>
        /// <param name="id">Master object ID.</param>
        /// <param name="visibleProperties">The visible properties.</param>
        /// <param name="collectionName">Name of the collection.</param>
        /// <returns>Loaded entity master detail context.</returns>
        public MasterDetailContext LoadEntityMasterDetailContext(object sessionId, bool closeSession, int index, Type type, object id, SortedDictionary<int, EntityAttributesData> visibleProperties, string collectionName, bool shouldLock)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            if (closeSession) // use proxy
            {
                var service = new ReadEntityService(ReadEntityServicesActions.LoadDetail, index, type, id, -1, -1, visibleProperties, collectionName, shouldLock);
                service = (ReadEntityService)remoteHandler.ProcessRequest(service);
                return service.Context;
            }
            else
            {
                return EntityDao.GetInstance().Load(index, type, id, -1, -1, null);
            }
        }

        /// <summary>
        /// Loads the entity master page detail context.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="index">row index.</param>
        /// <param name="type">Type of the dto.</param>
        /// <param name="id">The id.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maxResults">The max results.</param>
        /// <returns></returns>
        public MasterDetailContext LoadEntityMasterPageDetailContext(object sessionId, bool closeSession, int index, Type type, object id, int startRowIndex, int maxResults)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            if (closeSession) // use proxy
            {
                var service = new ReadEntityService(ReadEntityServicesActions.LoadDetail, index, type, id, startRowIndex, maxResults, new SortedDictionary<int, EntityAttributesData>(), null, false);
                service = (ReadEntityService)remoteHandler.ProcessRequest(service);
                return service.Context;
            }
            else
            {
                return EntityDao.GetInstance().Load(index, type, id, startRowIndex, maxResults, null);
            }
        }

        /// <summary>
        /// Creates an specific entity.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="type">Type.</param>
        /// <returns>Empty entity object.</returns>
        public object Create(object sessionId, Type type)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            var service = new CreateEntityCommand(type, false);
            service = (CreateEntityCommand)remoteHandler.ProcessRequest(service);
            return service.Entity;
        }

        /// <summary>
        /// Creates the empty entity.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="type">The type.</param>
        /// <returns>Master detail context containing an empty entity.</returns>
        public MasterDetailContext CreateEmptyEntity(object sessionId, Type type)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            var service = new CreateEntityCommand(type, true);
            service = (CreateEntityCommand)remoteHandler.ProcessRequest(service);
            return service.MasterDetailContext;
        }

        /// <summary>
        /// Releases the lock on specified entity.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="genericBaseEntity">The generic base entity.</param>
        public void ReleaseLock(object sessionId, IGenericBaseEntity genericBaseEntity)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            var releaseLockService = new ReleaseLockService(genericBaseEntity);

            remoteHandler.ProcessRequest(releaseLockService);
        }

        /// <summary>
        /// Validates the object.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entity">Object to be validated.</param>
        /// <returns>
        /// Notification object.
        /// </returns>
        public Notification ValidateObject(object sessionId, bool closeSession, IGenericBaseEntity entity)
        {
            var notificationService = new NotificationService(entity);

            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            if (closeSession)
            {
                notificationService = (NotificationService)remoteHandler.ProcessRequest(notificationService);
            }
            else
            {
                notificationService.Process();
            }

            return notificationService.Notification;
        }

        /// <summary>
        /// Test for server connection.
        /// </summary>
        /// <returns>
        /// True, if the server is responding.
        /// </returns>
        public bool PingServer()
        {
            return SyvaRex.Server.Data.NcServerApplication.IsServerReady;
        }

        /// <summary>
        /// Swap consecutive records.
        /// </summary>
        /// <param name="sessionId">Session ID</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="id">ID of one record.</param>
        /// <param name="nextId">ID of another record.</param>
        public void SwapRecords(object sessionId, bool closeSession, Type entityType, object id, object nextId)
        {
            var swapRecordsService = new SwapRecordsService(entityType, id, nextId);
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            if (closeSession) // use proxy
            {
                remoteHandler.ProcessRequest(swapRecordsService);
            }
            else
            {
                swapRecordsService.Process();
            }
        }

        /// <summary>
        /// Gets the filters by user.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entityType">Name of the entity.</param>
        /// <returns>List of filters for the entity and current user.</returns>
        public IList<EntityFiltersDTO> GetFiltersByUser(object sessionId, bool closeSession, Type entityType)
        {
            if (closeSession)
            {
                IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
                var filtersLoadingService = new FiltersResultLoadService(entityType);
                filtersLoadingService = (FiltersResultLoadService)remoteHandler.ProcessRequest(filtersLoadingService);
                return filtersLoadingService.Filters;
            }
            else
            {
                return new List<EntityFiltersDTO>();
            }
        }

        /// <summary>
        /// Adds the filter.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entity">The entity.</param>
        /// <param name="systemObjectTypeFullName">Full name of the system object type.</param>
        public void AddFilter(object sessionId, bool closeSession, EntityFiltersEntity entity, string systemObjectTypeFullName)
        {
            if (closeSession)
            {
                IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
                var addNewEntityService = new AddNewFilterService(entity, systemObjectTypeFullName);
                remoteHandler.ProcessRequest(addNewEntityService);
            }
        }

        /// <summary>
        /// Loads the filter with the specified result.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="filterId">The filter id.</param>
        /// <returns>The filter with the result.</returns>
        public FilterSearchResult LoadDtosByFilterId(object sessionId, bool closeSession, Type dtoType, object filterId)
        {
            if (closeSession)
            {
                IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
                var loadFilterService = new FiltersResultLoadService(dtoType, filterId);
                loadFilterService = (FiltersResultLoadService)remoteHandler.ProcessRequest(loadFilterService);
                return loadFilterService.Result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Logs the off.
        /// </summary>
        /// <param name="session">The session.</param>
        public void LogOff(object session)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(session);
            var logOffService = new LogOffService(session);
            remoteHandler.ProcessRequest(logOffService);
        }

        /// <summary>
        /// Determines whether [is filter deletion allowed] [the specified session id].
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="filterId">The filter id.</param>
        /// <returns>
        /// <see langword="true"/> if [is filter deletion allowed] [the specified session id]; otherwise, <see langword="false"/>.
        /// </returns>
        public bool IsFilterDeletionAllowed(object sessionId, object filterId)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var loadFilterService = new FiltersResultLoadService(filterId);
            loadFilterService = (FiltersResultLoadService)remoteHandler.ProcessRequest(loadFilterService);

            return loadFilterService.IsFilterDeletionAllowed;
        }

        /// <summary>
        /// Saves a many to many entity via its parent entity.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="id">The id.</param>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="parentEntity">The parent entity.</param>
        /// <param name="parentCollectionName">Name of the parent collection.</param>
        public void SaveManyToManyEntity(object sessionId, bool closeSession, object id, Type entityType, IGenericBaseEntity parentEntity, string parentCollectionName)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var manageManyToManyService = new ManageManyToManyService(closeSession, id, entityType, parentEntity, parentCollectionName, ManageManyToManyService.ManageType.Add);
            remoteHandler.ProcessRequest(manageManyToManyService);
        }

        /// <summary>
        /// Deletes a many to many entity via its parent entity.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="id">The id.</param>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="parentEntity">The parent entity.</param>
        /// <param name="parentCollectionName">Name of the parent collection.</param>
        public void DeleteManyToManyEntity(object sessionId, bool closeSession, object id, Type entityType, IGenericBaseEntity parentEntity, string parentCollectionName)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var manageManyToManyService = new ManageManyToManyService(closeSession, id, entityType, parentEntity, parentCollectionName, ManageManyToManyService.ManageType.Delete);
            remoteHandler.ProcessRequest(manageManyToManyService);
        }

        /// <summary>
        /// Gets the many to one data sources given a type. It only returns the first level many to
        /// one data sources. Currently is the one being used on the create-edit and grid form.
        /// </summary>
        /// <param name="entityType">Given type.</param>
        /// <param name="visibleProperties">Visible properties.</param>
        /// <returns>
        /// Dictionary where the key is the type name and the
        /// value is the list.
        /// </returns>
        public SortedDictionary<string, IList> GetManyToOneDataSources(object sessionId, bool closeSession, Type entityType, SortedDictionary<int, EntityAttributesData> visibleProperties)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            if (closeSession)
            {
                var manyToOneDataSourcesService = new ManyToOneDataSourcesService(ManyToOneDataSourcesServiceAction.Default, entityType, visibleProperties);
                manyToOneDataSourcesService = (ManyToOneDataSourcesService)remoteHandler.ProcessRequest(manyToOneDataSourcesService);

                return manyToOneDataSourcesService.Result;
            }
            else
            {
                var manyToOneDataSourcesService = new ManyToOneDataSourcesService(ManyToOneDataSourcesServiceAction.Default, entityType, visibleProperties);
                return manyToOneDataSourcesService.GetManyToOneDataSources(new List<string>());
            }
        }

        /// <summary>
        /// Loads the DTOs by relevance.
        /// </summary>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="dtoType">Type of the dto.</param>
        /// <param name="textToSearch">The text to search.</param>
        /// <returns>
        /// List of DTOs sorted by relevance.
        /// </returns>
        public IList LoadDtosByRelevance(object sessionId, bool closeSession, Type dtoType, string textToSearch)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var service = new HibernateSearchByRelevanceService(dtoType, textToSearch);
            remoteHandler.ProcessRequest(service);
            return service.DtosByRelevance;
        }

        /// <summary>
        /// Loads a composition collection for specified entity. It also contains 
        /// mechanism for notify the client for changes in the transfered collection.
        /// </summary>
        /// <param name="sessionId">The SessionId.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entity">Host entity.</param>
        /// <param name="collectionName">Name of the collection.</param>
        /// <returns>
        /// Composition collection.
        /// </returns>
        public ICollection LoadOneToManyCollection(object sessionId, bool closeSession, IGenericBaseEntity entity, string collectionName)
        {
            IRemoteHandler remoteHandler = new RemoteSecureRequestHandler(sessionId);
            var readEntityService = new ReadEntityService(entity, collectionName);
            readEntityService = (ReadEntityService)remoteHandler.ProcessRequest(readEntityService);
            return readEntityService.OneToManyCollection;
        }

        /// <summary>
        /// Gets the many to one filter data sources given a type.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns>
        /// The data sources of the many to one filter.
        /// </returns>
        public Dictionary<string, IList> GetManyToOneDataSources(object sessionId, bool closeSession, Type entityType)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            if (closeSession)
            {
                var manyToOneDataSourcesService = new ManyToOneDataSourcesService(ManyToOneDataSourcesServiceAction.Filter, entityType);
                manyToOneDataSourcesService = (ManyToOneDataSourcesService)remoteHandler.ProcessRequest(manyToOneDataSourcesService);

                return manyToOneDataSourcesService.FilterDataSources;
            }
            else
            {
                var manyToOneDataSourcesService = new ManyToOneDataSourcesService(ManyToOneDataSourcesServiceAction.Filter, entityType);
                return manyToOneDataSourcesService.GetManyToOneFilterDataSources(entityType);
            }
        }

        /// <summary>
        /// Generically returns a views with the specified parameters.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="typeToShowInGrid">The type to show.</param>
        /// <param name="parameters">Extra parameters for the view.</param>
        /// <returns>
        /// View with the specified parameters.
        /// </returns>
        public ICollection GetView(object sessionId, bool closeSession, Type typeToShowInGrid, object[] parameters)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var customViewService = new CustomViewService(typeToShowInGrid, parameters);
            customViewService = (CustomViewService)remoteHandler.ProcessRequest(customViewService);

            return customViewService.Result;
        }

        /// <summary>
        /// Generically performs a custom update with the specified data.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="data">Data to save/update/save.</param>
        /// <param name="saveOrUpdateClassType">Type of the save or update class.</param>
        public void CustomUpdate(object sessionId, bool closeSession, object[] data, Type saveOrUpdateClassType)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var customSaveOrUpdateService = new CustomSaveOrUpdateService(CustomSaveOrUpdateServiceAction.Edit, saveOrUpdateClassType, data);
            remoteHandler.ProcessRequest(customSaveOrUpdateService);
        }

        /// <summary>
        /// Generically performs a custom save with the specified data.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="usingWindowsForms">if set to <c>true</c> the client application is a Windows Forms client application.</param>
        /// <param name="data">Data to save/update/save.</param>
        /// <param name="saveOrUpdateClassType">Type of the save or update class.</param>
        /// <returns>
        /// Result of the save transaction.
        /// </returns>
        public IGenericBaseEntity CustomSave(object sessionId, bool usingWindowsForms, object[] data, Type saveOrUpdateClassType)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var customSaveOrUpdateService = new CustomSaveOrUpdateService(CustomSaveOrUpdateServiceAction.Add, saveOrUpdateClassType, data);
            customSaveOrUpdateService = (CustomSaveOrUpdateService)remoteHandler.ProcessRequest(customSaveOrUpdateService);
            return customSaveOrUpdateService.Result;
        }

        /// <summary>
        /// Loads the page entity list for the given type.
        /// </summary>
        /// <param name="dtoType">Type.</param>
        /// <param name="filter">filter.</param>
        /// <param name="startRowIndex">start row index.</param>
        /// <param name="maxResults">Maximum results numbers.</param>
        /// <param name="sortList">The sortList.</param>
        /// <returns>List of entities of the specified type.</returns>
        public FilterSearchResult LoadPageDtos(Type dtoType, FilterDescription filter, int startRowIndex, int maxResults, ICollection<SortTuple> sortList)
        {
            AdvancedFilterPageableSearchQuery query = new AdvancedFilterPageableSearchQuery(dtoType, filter, null, maxResults, startRowIndex, sortList);
            return query.LoadAdvancedFilterPageDtos(dtoType, filter, null, maxResults, null, null, null, null, null, startRowIndex, sortList);
        }

        /// <summary>
        /// Returns a list of entities filter following a specific interpretation.
        /// </summary>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="sessionId">The session id.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>
        /// A list of entities filter following a specific interpretation.
        /// </returns>
        public IList<TResult> GetData<TSource, TResult>(object sessionId, Expression<Func<TSource, bool>> predicate)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var service = new DataService<TSource, TResult>(predicate);
            service = (DataService<TSource, TResult>)remoteHandler.ProcessRequest(service);
            return service.Result;
        }

        /// <summary>
        /// Returns a list of entities filter following a specific interpretation.
        /// </summary>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <param name="sessionId">The session id.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>
        /// Returns a list of entities filter following a specific interpretation.
        /// </returns>
        public IList<TSource> GetData<TSource>(object sessionId, Expression<Func<TSource, bool>> predicate)
        {
            IRemoteHandler remoteHandler = new RemoteRequestHandler(sessionId);
            var service = new DataService<TSource>(predicate);
            service = (DataService<TSource>)remoteHandler.ProcessRequest(service);
            return service.Result;
        }
    }
}
