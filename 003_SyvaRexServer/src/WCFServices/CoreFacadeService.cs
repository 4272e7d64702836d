/*
 * Exposes the server's core data operations as a session-bound WCF contract: loading, paging,
 * text-searching and filtering lists; master-detail loads; creating, saving, deleting and
 * validating entities; and saved filters. The file also declares a small enum and delegate for
 * asynchronous work. ICoreFacadeService is the wire contract, and CoreFacadeService answers each
 * operation with a single call into the CoreFacade it holds. Most operations receive the target
 * type as a string, and ClassForName turns that string into a Type before the facade is called.
 * Operations that carry entities, contexts or Type values pass them through unchanged.
 */
namespace SyvaRex.Server.WCFServices
{
    using SyvaRex.Server.WCFServices.ContractsOperationBehavior;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ServiceModel;
    using SyvaRex.Server.Data.Core;
    using SyvaRex.Server.Data.Core.Entity;
    using SyvaRex.Server.Data.Core.Settings;
    using SyvaRex.Server.Data.Security;
    using SyvaRex.Server.Data.Security.DTO;
    using SyvaRex.Server.Data.Security.Entity;
    using SyvaRex.Server.Data.Core.SearchFilter;
    using SyvaRex.Server.Common.Core.ValueObjects;
    using SyvaRex.Server.Common.Attributes;
    using SyvaRex.Server.Data.Core.DTO;
    using System.ServiceModel.Activation;
    using SyvaRex.Server.Common.Core.Reflection;
    using SyvaRex.Server.Services;
    using SyvaRex.Server.WCFServices.SessionBehavior;

    /// <summary>
    /// SessionMode.Required makes WCF refuse bindings that cannot carry a session, and the
    /// PerSession instancing below depends on a session to keep one service object per client. The
    /// known types let the serializer recognise these types where they sit behind object,
    /// ICollection or interface-typed members.
    /// </summary>
    [ServiceContract(SessionMode = System.ServiceModel.SessionMode.Required)]
    [ServiceKnownType(typeof(SortableCollectionType))]
    [ServiceKnownType(typeof(SortedList<SortableCollectionType, ICollection>))]
    [ServiceKnownType(typeof(SessionDTO))]
    public interface ICoreFacadeService
    {
        /// <summary>
        /// Beyond the plain master-detail load, this takes a row index, a visible-property map
        /// keyed by int, a collection name and a lock flag. The implementation forwards all of them
        /// to an eight-argument LoadEntityMasterDetailContext on the facade.
        /// </summary>
        [OperationContract(Name = "LoadEntityMasterDetailContextWithVisiblePropertiesOnly"),
        UseNetDataContractSerializerAttribute]
        MasterDetailContext LoadEntityMasterDetailContextWithVisiblePropertiesOnly(object sessionId, bool closeSession,
            int index, string type, object id,
            SortedDictionary<int, EntityAttributesData> visibleProperties, string collectionName, bool shouldLock);

        /// <summary>
        /// Shares its C# name with the three-argument GetManyToOneDataSources. WCF accepts both
        /// only because that one is published as GetManyToOneFilterDataSources while this one keeps
        /// the default name. This one returns a SortedDictionary; the other returns a Dictionary.
        /// </summary>
        [UseNetDataContractSerializerAttribute()]
        [OperationContract]
        SortedDictionary<string, IList> GetManyToOneDataSources(object sessionId, bool closeSession, string entityType
            , SortedDictionary<int, EntityAttributesData> visibleProperties);


        /// <summary>
        /// This is the only list query without a type-name argument: whatever identifies the rows
        /// travels inside OneToManyContext, so nothing is resolved before the facade call.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadDtosOnOneToMany(object sessionId, bool closeSession, OneToManyContext oneToManyContext, int maxResults);

        /// <summary>
        /// maxResults is forwarded untouched, and the contract itself places no bound on it.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute()]
        FilterSearchResult LoadDtos(object sessionId, bool closeSession, string dtoType, int maxResults);

        /// <summary>
        /// Published as LoadPageSortedDtos, so clients call that name rather than LoadPageDtos.
        /// Changing Name breaks existing clients, while renaming the C# method does not.
        /// startRowIndex and maxResults select the page.
        /// </summary>
        [OperationContract(Name = "LoadPageSortedDtos")]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadPageDtos(object sessionId, bool closeSession, string dtoType, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> sortList);

        /// <summary>
        /// Same shape as LoadDtos, with a SearchContext between the type name and maxResults.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadTextSearchDtos(object sessionId, bool closeSession, string dtoType, SearchContext searchContext, int maxResults);

        /// <summary>
        /// Adds paging to the text search: it takes LoadTextSearchDtos' arguments plus
        /// defValFilter, startRowIndex, maxResults and a sort list supplied by the client.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadTextSearchPageDtosByClientSort(object sessionId, bool closeSession, string dtoType, SearchContext searchContext, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList);

        /// <summary>
        /// Mind the parameter order: maxResults comes before oneToManyContext here, whereas
        /// LoadDtosOnOneToMany takes the context first.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadTextSearchDtosOnOneToMany(object sessionId, bool closeSession, string dtoType, SearchContext searchContext, int maxResults, OneToManyContext oneToManyContext);

        /// <summary>
        /// The advanced-filter family mirrors the text-search family, with a FilterDescription in
        /// place of the SearchContext.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadAdvancedFilterDtos(object sessionId, bool closeSession, string dtoType, FilterDescription filter, int maxResults);

        /// <summary>
        /// Takes two FilterDescription values, filter and defValFilter, in that order. Swapping
        /// them at a call site still compiles because both have the same type.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadAdvancedFilterPageDtos(object sessionId, bool closeSession, string dtoType, FilterDescription filter, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList);

        /// <summary>
        /// As in LoadTextSearchDtosOnOneToMany, maxResults precedes oneToManyContext.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadAdvancedFilterDtosOnOneToMany(object sessionId, bool closeSession, string dtoType, FilterDescription filter, int maxResults, OneToManyContext oneToManyContext);


        /// <summary>
        /// The two LoadEntityListByType overloads differ only by closeSession. This one, without
        /// it, is published as LoadEntityListByTypeBasic, so a client chooses the overload by
        /// operation name, not by argument list.
        /// </summary>
        [OperationContract(Name ="LoadEntityListByTypeBasic")]
        [UseNetDataContractSerializerAttribute]
        System.Collections.IList LoadEntityListByType(object sessionId,
                                                        string persistentClass );

        /// <summary>
        /// The explicit Name matches the method name. This overload keeps the plain name, and its
        /// sibling takes the Basic one.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract(Name ="LoadEntityListByType")]
        System.Collections.IList LoadEntityListByType(object sessionId, bool closeSession,
                                                        string persistentClass);

        /// <summary>
        /// Like LoadEntityListByType, but passes recordsNumber on as a fourth argument to the
        /// facade's LoadEntityList.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract(Name ="LoadEntityListByTypeAndRecordsNumber")]
        System.Collections.IList LoadEntityListByTypeAndRecordsNumber(object sessionId, bool closeSession,
                                                        string persistentClass,
                                                        int recordsNumber);

        
        /// <summary>
        /// Criteria arrive as a non-generic Hashtable, so keys and values are untyped on the wire.
        /// Like the Basic list load, this operation has no closeSession argument.
        /// </summary>
        [OperationContract]
        [UseNetDataContractSerializerAttribute]
        System.Collections.IList LoadEntityListWithCriteria(object sessionId, 
                                                            string persistentClass, 
                                                            System.Collections.Hashtable hashedCriteria);


        /// <summary>
        /// Update, Save and SaveWithParentCollectionName carry the entity itself rather than a type
        /// name, so no type resolution happens for them.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        IGenericBaseEntity Update(object sessionId, bool closeSession,
                                          IGenericBaseEntity genericBaseEntity);


        /// <summary>
        /// Published under an explicit Name equal to the method name, beside
        /// SaveWithParentCollectionName. The implementation calls the three-argument facade Save.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract(Name="Save")]
        IGenericBaseEntity Save(object sessionId, bool closeSession, 
                                          IGenericBaseEntity entity);


        /// <summary>
        /// Reaches the same facade Save as the operation above, with parentCollectionName as an
        /// extra fourth argument.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract(Name="SaveWithParentCollectionName")]
        IGenericBaseEntity SaveWithParentCollectionName(object sessionId, bool closeSession, 
                                          IGenericBaseEntity entity, string parentCollectionName);



        /// <summary>
        /// This overload keeps the default wire name DeleteEntityById and passes a parent
        /// collection name. The overload below is published as DeleteEntityByIdSimple.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        void DeleteEntityById(object sessionId, bool closeSession,
                              string type, object id, string parentCollectionName);
        /// <summary>
        /// Método que faz la eliminación directa de una entidad.
        /// Esta metodo debe ser usado cuando la entidad no necesite de ninguna otra acción intermedia.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract(Name="DeleteEntityByIdSimple")]        
        void DeleteEntityById(object sessionId, bool closeSession,
                              string entityType, object id);
        /// <summary>
        /// Load returns the concrete GenericBaseEntity, while Read below returns object. Both take
        /// a type name and an id.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        GenericBaseEntity Load(object sessionId, bool closeSession, string type, object id);

        [UseNetDataContractSerializerAttribute()]
        [OperationContract]
        object Read(object sessionId, bool closeSession, string type, object id);


        /// <summary>
        /// The four-argument master-detail load. It reaches a different facade overload than
        /// LoadEntityMasterDetailContextWithVisiblePropertiesOnly.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract(Name="LoadEntityMasterDetailContext")]
        
        MasterDetailContext LoadEntityMasterDetailContext(object sessionId, bool closeSession,
                              string type, object id);

        /// <summary>
        /// index, startRowIndex and maxResults are forwarded unchanged to the facade's
        /// LoadEntityMasterPageDetailContext.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        MasterDetailContext LoadEntityMasterPageDetailContext(object sessionId,
                              bool closeSession, int index, string type, object id,
                              int startRowIndex, int maxResults);


        /// <summary>
        /// Create returns object and CreateEmptyEntity returns a MasterDetailContext. Neither takes
        /// closeSession.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        object Create(object sessionId, string type);

        [OperationContract, UseNetDataContractSerializerAttribute]
        MasterDetailContext CreateEmptyEntity(object sessionId, string type);


        /// <summary>
        /// Metodo que libera el lock de la entidad, y hace un "cancel" sobre el session.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract]
        void ReleaseLock(object sessionId, IGenericBaseEntity genericBaseEntity);

        /// <summary>
        /// The result comes back as a Notification, not as an exception, so callers must inspect
        /// it.
        /// </summary>
        [UseNetDataContractSerializerAttribute]
        [OperationContract()]
        SyvaRex.Server.Common.Attributes.Validation.Notification ValidateObject(object sessionId, bool closeSession, IGenericBaseEntity entity);
        /// <summary>
        /// Method to ping the server to see if it is alive.
        /// </summary>
        /// <returns>true if works; false in other case.</returns>
        [OperationContract, UseNetDataContractSerializerAttribute]
        bool PingServer();

        /// <summary>
        /// Takes two ids of the same entity type: id and nextId.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        void SwapRecords(object sessionId, bool closeSession, string entityType, object id, object nextId);


        /// <summary>
        /// The entity type is a resolved type name, but the result is a list of EntityFiltersDTO
        /// rather than FilterSearchResult.
        /// </summary>
        [OperationContract(), UseNetDataContractSerializerAttribute]
        IList<EntityFiltersDTO> GetFiltersByUser(object sessionId, bool closeSession, string entityType);



        /// <summary>
        /// systemObjectTypeFullName stays a string and is not passed through ClassForName. Only the
        /// filter entity and that name reach the facade.
        /// </summary>
        [OperationContract(), UseNetDataContractSerializerAttribute]
        void AddFilter(object sessionId, bool closeSession, EntityFiltersEntity entity, string systemObjectTypeFullName);

        /// <summary>
        /// Runs a stored filter identified by filterId against the DTO type named by dtoType.
        /// </summary>
        [OperationContract(), UseNetDataContractSerializerAttribute]
        FilterSearchResult LoadDtosByFilterId(object sessionId, bool closeSession, string dtoType, object filterId);

        #region V3.0

        /// <summary>
        /// Log off para cerrar el service session en el server.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        void LogOff(object session);

        /// <summary>
        /// Takes no closeSession argument and no type name, only the session and the filter id.
        /// </summary>
        [OperationContract(), UseNetDataContractSerializerAttribute]
        bool IsFilterDeletionAllowed(object sessionId, object filterId);


        /// <summary>
        /// The many-to-many pair takes id before entityType, the reverse of Load, Read and
        /// DeleteEntityById.
        /// </summary>
        [OperationContract(), UseNetDataContractSerializerAttribute]
        void SaveManyToManyEntity(object sessionId, bool closeSession, object id, string entityType, IGenericBaseEntity parentEntity, string parentCollectionName);

        /// <summary>
        /// Same arguments and order as SaveManyToManyEntity.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        void DeleteManyToManyEntity(object sessionId, bool closeSession, object id, string entityType, IGenericBaseEntity parentEntity, string parentCollectionName);

        /// <summary>
        /// Takes the owning entity and a collection name instead of a type name, so nothing is
        /// resolved before the call.
        /// </summary>
        [OperationContract(), UseNetDataContractSerializerAttribute]
        ICollection LoadOneToManyCollection(object sessionId, bool closeSession, IGenericBaseEntity entity, string collectionName);

        #endregion

        #region 2012-08-19
        

        /// <summary>
        /// Published as GetManyToOneFilterDataSources to keep it apart from the four-argument
        /// overload of the same C# name.
        /// </summary>
        [OperationContract(Name="GetManyToOneFilterDataSources"), UseNetDataContractSerializerAttribute]
        Dictionary<string, IList> GetManyToOneDataSources(object sessionId, bool closeSession, string entityType);

        #endregion





        #region CustomActions 2013-05-20
        /// <summary>
        /// These three operations take a System.Type directly instead of a type name, so
        /// ClassForName is not involved and the serializer must carry the Type value itself.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        ICollection GetView(object sessionId, Type typeToShowInGrid, object[] parameters);

        /// <summary>
        /// usingWindowsForms and the untyped data array are forwarded as received, together with
        /// the Type.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        void CustomUpdate(object sessionId, bool usingWindowsForms, object[] data, Type saveOrUpdateClassType);

        /// <summary>
        /// Same arguments as CustomUpdate, but returns the resulting entity.
        /// </summary>
        [OperationContract, UseNetDataContractSerializerAttribute]
        IGenericBaseEntity CustomSave(object sessionId, bool usingWindowsForms, object[] data, Type saveOrUpdateClassType);

        #endregion


    }

    /// <summary>
    /// WCF face of CoreFacade: one instance per client session; every operation hands on to the
    /// facade, resolving the type names the contract passes as strings ("Class, Assembly").
    /// NHibernateServiceBehavior sets up the RequestCallContext before each call.
    /// </summary>
    [NHibernateServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession,
      ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(
      RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class CoreFacadeService : ICoreFacadeService
    {
        /// <summary>
        /// Created once per service instance. Under PerSession instancing, each client session gets
        /// its own CoreFacade. With ConcurrencyMode.Multiple, overlapping calls from the same
        /// session run on this one object at the same time.
        /// </summary>
        private readonly CoreFacade _CoreFacade = new CoreFacade();

        /// <summary>
        /// Throws when the name cannot be resolved.
        /// </summary>
        private static Type ClassForName(string typeName)
        {
            // Resolves through the ReflectionManager instance returned by GetInstance. Callers
            // evaluate ClassForName as an argument before the facade method runs, so an
            // unresolvable name throws here and the facade is never entered.
            return ReflectionManager.GetInstance().ClassForName(typeName);
        }

        public MasterDetailContext LoadEntityMasterDetailContextWithVisiblePropertiesOnly(object sessionId, bool closeSession,
            int index, string type, object id,
            SortedDictionary<int, EntityAttributesData> visibleProperties, string collectionName, bool shouldLock)
        {
            // Passes index, visibleProperties, collectionName and shouldLock through in the same
            // order they arrived, with only the type name converted.
            return _CoreFacade.LoadEntityMasterDetailContext(sessionId, closeSession, index, ClassForName(type), id, visibleProperties, collectionName, shouldLock);
        }

        public SortedDictionary<string, IList> GetManyToOneDataSources(object sessionId, bool closeSession, string entityType
            , SortedDictionary<int, EntityAttributesData> visibleProperties)
        {
            return _CoreFacade.GetManyToOneDataSources(sessionId, closeSession, ClassForName(entityType), visibleProperties);
        }

        public FilterSearchResult LoadDtosOnOneToMany(object sessionId, bool closeSession, OneToManyContext oneToManyContext, int maxResults)
        {
            return _CoreFacade.LoadDtosOnOneToMany(sessionId, closeSession, oneToManyContext, maxResults);
        }

        public FilterSearchResult LoadDtos(object sessionId, bool closeSession, string dtoType, int maxResults)
        {
            // Example: dtoType names a DTO class, ClassForName yields its Type, and LoadDtos
            // receives that Type together with maxResults.
            return _CoreFacade.LoadDtos(sessionId, closeSession, ClassForName(dtoType), maxResults);
        }

        public FilterSearchResult LoadPageDtos(object sessionId, bool closeSession, string dtoType, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> sortList)
        {
            return _CoreFacade.LoadPageDtos(sessionId, closeSession, ClassForName(dtoType), defValFilter, startRowIndex, maxResults, sortList);
        }

        public FilterSearchResult LoadTextSearchDtos(object sessionId, bool closeSession, string dtoType, SearchContext searchContext, int maxResults)
        {
            return _CoreFacade.LoadTextSearchDtos(sessionId, closeSession, ClassForName(dtoType), searchContext, maxResults);
        }

        public FilterSearchResult LoadTextSearchPageDtosByClientSort(object sessionId, bool closeSession, string dtoType, SearchContext searchContext, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList)
        {
            return _CoreFacade.LoadTextSearchPageDtosByClientSort(sessionId, closeSession, ClassForName(dtoType), searchContext, defValFilter, startRowIndex, maxResults, clientSortList);
        }

        public FilterSearchResult LoadTextSearchDtosOnOneToMany(object sessionId, bool closeSession, string dtoType, SearchContext searchContext, int maxResults, OneToManyContext oneToManyContext)
        {
            return _CoreFacade.LoadTextSearchDtosOnOneToMany(sessionId, closeSession, ClassForName(dtoType), searchContext, maxResults, oneToManyContext);
        }

        public FilterSearchResult LoadAdvancedFilterDtos(object sessionId, bool closeSession, string dtoType, FilterDescription filter, int maxResults)
        {
            return _CoreFacade.LoadAdvancedFilterDtos(sessionId, closeSession, ClassForName(dtoType), filter, maxResults);
        }

        public FilterSearchResult LoadAdvancedFilterPageDtos(object sessionId, bool closeSession, string dtoType, FilterDescription filter, FilterDescription defValFilter, int startRowIndex, int maxResults, ICollection<SortTuple> clientSortList)
        {
            return _CoreFacade.LoadAdvancedFilterPageDtos(sessionId, closeSession, ClassForName(dtoType), filter, defValFilter, startRowIndex, maxResults, clientSortList);
        }

        public FilterSearchResult LoadAdvancedFilterDtosOnOneToMany(object sessionId, bool closeSession, string dtoType, FilterDescription filter, int maxResults, OneToManyContext oneToManyContext)
        {
            return _CoreFacade.LoadAdvancedFilterDtosOnOneToMany(sessionId, closeSession, ClassForName(dtoType), filter, maxResults, oneToManyContext);
        }

        public IList LoadEntityListByType(object sessionId, string persistentClass)
        {
            // Calls the two-argument LoadEntityList, so no closeSession value reaches the facade.
            return _CoreFacade.LoadEntityList(sessionId, ClassForName(persistentClass));
        }

        public IList LoadEntityListByType(object sessionId, bool closeSession, string persistentClass)
        {
            // Same facade method as the overload above, with closeSession inserted as the second
            // argument.
            return _CoreFacade.LoadEntityList(sessionId, closeSession, ClassForName(persistentClass));
        }

        public IList LoadEntityListByTypeAndRecordsNumber(object sessionId, bool closeSession, string persistentClass, int recordsNumber)
        {
            // The only list load that hands a record count to LoadEntityList.
            return _CoreFacade.LoadEntityList(sessionId, closeSession, ClassForName(persistentClass), recordsNumber);
        }

        public IList LoadEntityListWithCriteria(object sessionId, string persistentClass, Hashtable hashedCriteria)
        {
            // The Hashtable is handed over as received; it is not copied or checked here.
            return _CoreFacade.LoadEntityListWithCriteria(sessionId, ClassForName(persistentClass), hashedCriteria);
        }

        public IGenericBaseEntity Update(object sessionId, bool closeSession, IGenericBaseEntity genericBaseEntity)
        {
            return _CoreFacade.Update(sessionId, closeSession, genericBaseEntity);
        }

        public IGenericBaseEntity Save(object sessionId, bool closeSession, IGenericBaseEntity entity)
        {
            return _CoreFacade.Save(sessionId, closeSession, entity);
        }

        public IGenericBaseEntity SaveWithParentCollectionName(object sessionId, bool closeSession, IGenericBaseEntity entity, string parentCollectionName)
        {
            // Maps the differently named operation onto the four-argument facade Save.
            return _CoreFacade.Save(sessionId, closeSession, entity, parentCollectionName);
        }

        public void DeleteEntityById(object sessionId, bool closeSession, string type, object id, string parentCollectionName)
        {
            // Both delete overloads resolve the type first; this one adds parentCollectionName as
            // the fifth argument.
            _CoreFacade.DeleteEntityById(sessionId, closeSession, ClassForName(type), id, parentCollectionName);
        }

        public void DeleteEntityById(object sessionId, bool closeSession, string entityType, object id)
        {
            // Reaches the four-argument facade DeleteEntityById, without a parent collection name.
            _CoreFacade.DeleteEntityById(sessionId, closeSession, ClassForName(entityType), id);
        }

        public GenericBaseEntity Load(object sessionId, bool closeSession, string type, object id)
        {
            return _CoreFacade.Load(sessionId, closeSession, ClassForName(type), id);
        }

        public object Read(object sessionId, bool closeSession, string type, object id)
        {
            return _CoreFacade.Read(sessionId, closeSession, ClassForName(type), id);
        }

        public MasterDetailContext LoadEntityMasterDetailContext(object sessionId, bool closeSession, string type, object id)
        {
            return _CoreFacade.LoadEntityMasterDetailContext(sessionId, closeSession, ClassForName(type), id);
        }

        public MasterDetailContext LoadEntityMasterPageDetailContext(object sessionId, bool closeSession, int index, string type, object id, int startRowIndex, int maxResults)
        {
            return _CoreFacade.LoadEntityMasterPageDetailContext(sessionId, closeSession, index, ClassForName(type), id, startRowIndex, maxResults);
        }

        public object Create(object sessionId, string type)
        {
            // Create passes no closeSession and returns whatever object the facade builds for the
            // resolved type.
            return _CoreFacade.Create(sessionId, ClassForName(type));
        }

        public MasterDetailContext CreateEmptyEntity(object sessionId, string type)
        {
            return _CoreFacade.CreateEmptyEntity(sessionId, ClassForName(type));
        }

        public void ReleaseLock(object sessionId, IGenericBaseEntity genericBaseEntity)
        {
            // Takes the entity itself, with no closeSession and no type name.
            _CoreFacade.ReleaseLock(sessionId, genericBaseEntity);
        }

        public SyvaRex.Server.Common.Attributes.Validation.Notification ValidateObject(object sessionId, bool closeSession, IGenericBaseEntity entity)
        {
            return _CoreFacade.ValidateObject(sessionId, closeSession, entity);
        }

        public bool PingServer()
        {
            return _CoreFacade.PingServer();
        }

        public void SwapRecords(object sessionId, bool closeSession, string entityType, object id, object nextId)
        {
            _CoreFacade.SwapRecords(sessionId, closeSession, ClassForName(entityType), id, nextId);
        }

        public IList<EntityFiltersDTO> GetFiltersByUser(object sessionId, bool closeSession, string entityType)
        {
            return _CoreFacade.GetFiltersByUser(sessionId, closeSession, ClassForName(entityType));
        }

        public void AddFilter(object sessionId, bool closeSession, EntityFiltersEntity entity, string systemObjectTypeFullName)
        {
            // systemObjectTypeFullName reaches the facade as the raw string, unlike the type names
            // in the other operations.
            _CoreFacade.AddFilter(sessionId, closeSession, entity, systemObjectTypeFullName);
        }

        public FilterSearchResult LoadDtosByFilterId(object sessionId, bool closeSession, string dtoType, object filterId)
        {
            return _CoreFacade.LoadDtosByFilterId(sessionId, closeSession, ClassForName(dtoType), filterId);
        }

        public void LogOff(object session)
        {
            // The argument named session is forwarded as the facade's first argument, the same
            // slot other calls use for sessionId.
            _CoreFacade.LogOff(session);
        }

        public bool IsFilterDeletionAllowed(object sessionId, object filterId)
        {
            return _CoreFacade.IsFilterDeletionAllowed(sessionId, filterId);
        }

        public void SaveManyToManyEntity(object sessionId, bool closeSession, object id, string entityType, IGenericBaseEntity parentEntity, string parentCollectionName)
        {
            // Resolves entityType between id and parentEntity, keeping the facade's argument order
            // the same as the contract's.
            _CoreFacade.SaveManyToManyEntity(sessionId, closeSession, id, ClassForName(entityType), parentEntity, parentCollectionName);
        }

        public void DeleteManyToManyEntity(object sessionId, bool closeSession, object id, string entityType, IGenericBaseEntity parentEntity, string parentCollectionName)
        {
            _CoreFacade.DeleteManyToManyEntity(sessionId, closeSession, id, ClassForName(entityType), parentEntity, parentCollectionName);
        }

        public ICollection LoadOneToManyCollection(object sessionId, bool closeSession, IGenericBaseEntity entity, string collectionName)
        {
            return _CoreFacade.LoadOneToManyCollection(sessionId, closeSession, entity, collectionName);
        }

        public Dictionary<string, IList> GetManyToOneDataSources(object sessionId, bool closeSession, string entityType)
        {
            // Returns the facade's Dictionary as is, while the four-argument overload returns a
            // SortedDictionary.
            return _CoreFacade.GetManyToOneDataSources(sessionId, closeSession, ClassForName(entityType));
        }

        /// <summary>
        /// A call through the service always runs on the server's own session.
        /// </summary>
        public ICollection GetView(object sessionId, Type typeToShowInGrid, object[] parameters)
        {
            // The contract has no closeSession argument here; the service passes a fixed true in
            // that position.
            return _CoreFacade.GetView(sessionId, true, typeToShowInGrid, parameters);
        }

        public void CustomUpdate(object sessionId, bool usingWindowsForms, object[] data, Type saveOrUpdateClassType)
        {
            // The Type arrives already deserialized and is handed on as received;
            // usingWindowsForms is forwarded as received.
            _CoreFacade.CustomUpdate(sessionId, usingWindowsForms, data, saveOrUpdateClassType);
        }

        public IGenericBaseEntity CustomSave(object sessionId, bool usingWindowsForms, object[] data, Type saveOrUpdateClassType)
        {
            // Same forwarding as CustomUpdate, returning the entity produced by the facade's
            // CustomSave.
            return _CoreFacade.CustomSave(sessionId, usingWindowsForms, data, saveOrUpdateClassType);
        }
    }
}

namespace SyvaRex.Server.WCFServices.AsyncOperation
{
    /// <summary>
    /// States an asynchronous operation can report. Unknown is 0, so it is the value of
    /// default(AsyncStatus) and of any enum field never assigned.
    /// </summary>
    public enum AsyncStatus
    {
        Unknown = 0,
        Queued = 1,
        Started = 2,
        Completed = 3,
        /// <summary>
        /// Values are explicit, so inserting a member does not shift the numbers of existing ones;
        /// keep them fixed if they are stored or sent anywhere.
        /// </summary>
        Canceled = 4,
    }

    /// <summary>
    /// Generic callback that turns one TInput into one TOutput. Any method with a matching
    /// signature can be bound to it.
    /// </summary>
    public delegate TOutput PendingOperationEventHandler<TInput, TOutput>(TInput data);

}
