/*
 * Data access over the NHibernate session supplied by GenericDao.GetSession: saving, updating,
 * loading, querying and deleting entities, mostly by reflecting on entity types and property
 * names. Entities that PropertiesCache reports as carrying a list index take a parent-aware path.
 * Saving one adds it to the parent's collection and saves the parent first; deleting one removes
 * it and renumbers the remaining siblings. Master-detail loading walks an entity's one-to-many
 * properties in PropertiesCache order and fills a MasterDetailContext with full or paged results.
 * Most methods log a failure and rethrow it; where a closeSession flag exists, passing false makes
 * the method flush the session before returning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using AutoMapper;
using log4net;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Dao;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services.Core.Queries;
using SyvaRex.Server.Services.SystemRemote.Dao;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using Expression = System.Linq.Expressions.Expression;


namespace SyvaRex.Server.Services.Core.Dao {
    public class EntityDao : GenericDao, IEntityDao {
        private static readonly ILog _Log = LogManager.GetLogger(typeof (EntityDao));
        /// <summary>
        /// Shared instance handed out by GetInstance. It is created on first request unless
        /// SetTestingInstance has already put one in place.
        /// </summary>
        private static IEntityDao _Instance;

        /// <summary>
        /// Accepts a comma-separated list of plain or dotted identifiers, each optionally followed
        /// by asc or desc, in any letter case, with nothing else before or after. For example "Name
        /// desc, Parent.Code" matches, while "Name; x" fails because the semicolon is not allowed.
        /// </summary>
        private static readonly Regex OrderByPattern =
            new Regex(@"^\s*[\w\.]+(\s+(asc|desc))?(\s*,\s*[\w\.]+(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase);

        public static IEntityDao GetInstance() {
            if (_Instance == null) {
                _Instance = new EntityDao();
            }
            return _Instance;
        }

        /// <summary>
        /// The next GetInstance returns newInstance. Passing null makes the following GetInstance
        /// build a fresh EntityDao.
        /// </summary>
        public static void SetTestingInstance(IEntityDao newInstance) {
            _Instance = newInstance;
        }

        /// <summary>
        /// Returns the named collection property of the entity, filtered and ordered by the
        /// session. A null or empty orderByColumnName skips validation and sends an empty filter
        /// to CreateFilter.
        /// </summary>
        public IList FilterCollection(Object entity, String propertyName, String orderByColumnName) {
            // The check runs before the string is concatenated into the filter query text.
            // Anything outside the pattern is therefore rejected before it can reach CreateFilter.
            if (!String.IsNullOrEmpty(orderByColumnName) && !OrderByPattern.IsMatch(orderByColumnName)) {
                throw new ArgumentException("Invalid order by column.", "orderByColumnName");
            }
            ISession session = GetSession();
            // The collection value is read by reflection, so an unknown propertyName leaves
            // GetProperty returning null and the call fails. An empty filter string applies no
            // ordering.
            IList objCollection = session.CreateFilter(entity.GetType().GetProperty(propertyName).GetValue(entity, null),
                                                       String.IsNullOrEmpty(orderByColumnName) ? String.Empty : "order by " + orderByColumnName).List();
            return objCollection;
        }

        public void FetchCollection(ref IGenericBaseEntity entity, String propertyName) {
            ISession session = GetSession();
            session.CreateCriteria(entity.GetType()).SetFetchMode(propertyName, FetchMode.Eager);
        }

        /// <summary>
        /// Any failure is logged and replaced by a ServerApplicationException with a fixed message,
        /// so callers see only that message and the original exception is only in the log.
        /// </summary>
        public void SaveOrUpdate(Object entity) {
            ISession session = GetSession();
            try {
                session.SaveOrUpdate(entity);
            } catch (Exception ex) {
                _Log.Error(ex);
                throw new ServerApplicationException("The entity can not be saved.");
            }
        }

        public void Update(Object entity) {
            ISession session = GetSession();
            try {
                // If the entity's type has a public method named Update, it is called with the
                // session and the entity instead of session.Update. If that name is overloaded,
                // GetMethod throws, and the exception is wrapped below like any other failure.
                MethodInfo methodInfo = entity.GetType().GetMethod("Update");
                if (methodInfo != null) {
                    var args = new object[] {session, entity};
                    methodInfo.Invoke(entity, args);
                } else {
                    session.Update(entity);
                }
            } catch (Exception ex) {
                _Log.Error(ex);
                throw new ServerApplicationException("The entity can not be saved.");
            }
        }

        /// <summary>
        /// Uses the same reflection hook as Update, but looks for a method named Save, and the
        /// hook's return value is taken as the new id. With closeSession false the session is
        /// flushed. The entity is then reloaded by that id, and the reloaded instance is what the
        /// method returns.
        /// </summary>
        public IGenericBaseEntity Save(bool closeSession, IGenericBaseEntity entity) {
            ISession session = GetSession();
            try {
                Object id;
                MethodInfo methodInfo = entity.GetType().GetMethod("Save");
                if (methodInfo != null) {
                    var args = new object[] {session, entity};
                    id = methodInfo.Invoke(entity, args);
                } else {
                    id = session.Save(entity);
                }

                if (!closeSession) {
                    session.Flush();
                }
                // Load returns the session's instance for the id, which may be a proxy. Callers
                // should keep using the returned reference rather than the one they passed in.
                entity = (IGenericBaseEntity) session.Load(entity.GetType(), id);
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
            return entity;
        }

        /// <summary>
        /// Passes closeSession true, so this overload never flushes.
        /// </summary>
        public IGenericBaseEntity Save(IGenericBaseEntity entity) {
            return Save(true, entity);
        }

        /// <summary>
        /// List-indexed entities go through the private overload, which saves the parent as well.
        /// Other entities are saved directly, without the entity's own Save hook and without a
        /// flush, and are then reloaded by id.
        /// </summary>
        public IGenericBaseEntity Save(IGenericBaseEntity entity, String parentCollectionName) {
            ISession session = GetSession();
            try {
                if (PropertiesCache.EntityContainsListIndex(entity.GetType())) {
                    entity = Save(entity, parentCollectionName, session);
                } else {
                    Object id = session.Save(entity);
                    entity = (IGenericBaseEntity) session.Load(entity.GetType(), id);
                }
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
            return entity;
        }

        /// <summary>
        /// This method takes care of adding a list item. It is similar to the save
        /// with the exception that it saves the parent entity as well. This is
        /// required to add a unique sequence number to the list item.
        /// </summary>
        private static IGenericBaseEntity Save(IGenericBaseEntity entity, String parentCollectionName, ISession session) {
            // Retrieve the parent
            PropertyInfo parentProperty = PropertiesCache.GetParentProperty(entity.GetType());
            // The parent is reached through the property PropertiesCache names as the parent
            // property. A null parent fails on the Id access in the next step.
            var parentEntity = (IGenericBaseEntity)entity.GetType().GetProperty(parentProperty.Name).GetValue(entity, null);
            // Re-fetching the parent by id makes the collection changed below belong to the
            // instance this session tracks.
            parentEntity = (IGenericBaseEntity) session.Load(parentEntity.GetType(), parentEntity.Id);

            // Prepare the relationship
            var collection = (IList) parentEntity.GetType().GetProperty(parentCollectionName).GetValue(parentEntity, null);
            // Points the child at the session's parent instance so that both sides of the
            // relationship refer to the same object.
            entity.GetType().GetProperty(parentProperty.Name).SetValue(entity, parentEntity, null);
            // The parent collection must implement IList; any other collection type fails the cast
            // above.
            collection.Add(entity);

            // Save the parent first so the sequence number is computed
            session.Save(parentEntity);

            // Save the list item again
            Object id = session.Save(entity);
            // The saved item is reloaded by its id so the caller gets the session's instance.
            entity = (IGenericBaseEntity) session.Load(entity.GetType(), id);

            return entity;
        }

        /// <summary>
        /// id may be a single id or an IList of ids. Arrays implement IList, so passing an int[] of
        /// {3, 7} adds two items to the collection. Each id is loaded as manyToOneEntityType and
        /// added to the parent's collection named parentCollectionName. The parent is then saved,
        /// and the session is flushed when closeSession is false.
        /// </summary>
        public void SaveManyToMany(bool closeSession, IGenericBaseEntity parent, Type manyToOneEntityType, Object id,
                                   String parentCollectionName) {
            var session = GetSession();
            // Reloading the parent makes the collection that is changed belong to the current
            // session's instance.
            parent = (IGenericBaseEntity) session.Load(parent.GetType(), parent.Id);
            if (id is IList) {
                foreach (Object itemId in (IList) id) {
                    AddManyToOneEntity(session, parent, manyToOneEntityType, itemId, parentCollectionName);
                }
            } else {
                AddManyToOneEntity(session, parent, manyToOneEntityType, id, parentCollectionName);
            }
            session.Save(parent);
            if (!closeSession) {
                session.Flush();
            }
        }

        private void AddManyToOneEntity(ISession session, IGenericBaseEntity parent, Type manyToOneEntityType,
                                        Object entityId, String parentCollectionName) {
            // session.Load may return an uninitialised proxy, so no query is needed just to add
            // the reference. If the collection is neither a generic set nor an IList, the item is
            // not added.
            var domainItem = (IGenericBaseEntity) session.Load(manyToOneEntityType, entityId);
            var collection = parent.GetType().GetProperty(parentCollectionName).GetValue(parent, null);
            // Generic sets are handled through reflection because their element type is only known
            // at run time.
            if (IsGenericSet(collection)) {
                InvokeOnSet(collection, "Add", domainItem);
            } else if (collection is IList) {
                ((IList) collection).Add(domainItem);
            }
        }

        /// <summary>
        /// True when the collection implements a generic ISet (an entity's set property, or the
        /// NHibernate persistent set standing in for it).
        /// </summary>
        private static bool IsGenericSet(object collection) {
            return collection != null && GetSetInterface(collection) != null;
        }

        private static Type GetSetInterface(object collection) {
            // Returns the first implemented interface that is a constructed ISet<T>, or null if
            // there is none. For example, a HashSet<Item> yields ISet<Item>.
            return collection.GetType().GetInterfaces().FirstOrDefault(
                i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof (ISet<>));
        }

        /// <summary>
        /// Calls Add of the set's ISet&lt;T&gt;, or Remove of the ICollection&lt;T&gt; it extends, with the given item.
        /// </summary>
        private static void InvokeOnSet(object collection, string methodName, object item) {
            Type setInterface = GetSetInterface(collection);
            // ISet<T> declares its own Add, so that lookup succeeds directly. Remove is declared
            // only on ICollection<T>, and GetMethod on an interface does not search inherited
            // interfaces, so Remove is found by building ICollection<T> with the same T.
            MethodInfo method = setInterface.GetMethod(methodName) ?? typeof (ICollection<>).MakeGenericType(setInterface.GetGenericArguments()).GetMethod(methodName);
            // A MethodInfo taken from an interface can be invoked on any object that implements
            // that interface.
            method.Invoke(collection, new[] {item});
        }

        /// <summary>
        /// Mirrors SaveManyToMany for one id: it removes the loaded item from the named collection,
        /// saves the parent, and flushes when closeSession is false.
        /// </summary>
        public void DeleteManyToMany(bool closeSession, IGenericBaseEntity parent, Type manyToOneEntityType, Object id,
                                     String parentCollectionName) {
            var session = GetSession();
            parent = (IGenericBaseEntity) session.Load(parent.GetType(), parent.Id);
            var domainItem = (IGenericBaseEntity) session.Load(manyToOneEntityType, id);

            var collection = parent.GetType().GetProperty(parentCollectionName).GetValue(parent, null);
            if (IsGenericSet(collection)) {
                InvokeOnSet(collection, "Remove", domainItem);
            } else if (collection is IList) {
                ((IList) collection).Remove(domainItem);
            }

            session.Save(parent);
            if (!closeSession) {
                session.Flush();
            }
        }

        /// <summary>
        /// Removes a list-indexed child from its parent's collection, deletes it, and renumbers the
        /// siblings that remain.
        /// </summary>
        private static void DeleteById(bool closeSession, IGenericBaseEntity entityToDelete, String parentCollectionName,
                                       ISession session) {
            PropertyInfo parentProperty = PropertiesCache.GetParentProperty(entityToDelete.GetType());
            var parentEntity =
                (IGenericBaseEntity) entityToDelete.GetType().GetProperty(parentProperty.Name).GetValue(entityToDelete,
                                                                                                        null);
            parentEntity = (IGenericBaseEntity) session.Load(parentEntity.GetType(), parentEntity.Id);
            // Remove it from the parent collection
            var collection = (IList) parentEntity.GetType().GetProperty(parentCollectionName).GetValue(parentEntity, null);
            collection.Remove(entityToDelete);
            // Clearing the child's parent reference keeps the deleted child from pointing back at
            // the parent.
            entityToDelete.GetType().GetProperty(parentProperty.Name).SetValue(entityToDelete, null, null);
            // Delete the child entity
            session.Delete(entityToDelete);
            // This flush runs whatever closeSession says, so the delete reaches the database
            // before the indices are rewritten.
            session.Flush();
            // Recalculate the indices of the parent collection
            PropertyInfo listIndexProperty = PropertiesCache.GetListIndexProperty(entityToDelete.GetType());
            // The remaining children are renumbered 0 to n-1 in the collection's current order.
            // For example, items at 0, 1 and 2 with item 1 removed end up at 0 and 1.
            var listIndex = 0;
            foreach (IGenericBaseEntity child in collection) {
                child.GetType().GetProperty(listIndexProperty.Name).SetValue(child, listIndex++, null);
            }
            session.Save(parentEntity);
            if (!closeSession) {
                session.Flush();
            }
        }

        /// <summary>
        /// Passes closeSession true, so this overload does not flush.
        /// </summary>
        public virtual void Update(IGenericBaseEntity entity) {
            Update(true, entity);
        }

        /// <summary>
        /// Works like Update(Object), with two differences: it rethrows the original exception
        /// instead of wrapping it, and it flushes when closeSession is false.
        /// </summary>
        public void Update(bool closeSession, IGenericBaseEntity entity) {
            ISession session = GetSession();
            try {
                MethodInfo methodInfo = entity.GetType().GetMethod("Update");
                if (methodInfo != null) {
                    var args = new object[] {session, entity};
                    methodInfo.Invoke(entity, args);
                } else {
                    session.Update(entity);
                }
                if (!closeSession) {
                    session.Flush();
                }
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IList LoadEntityList(Type persistentClass, Boolean clearSession) {
            ISession session = GetSession();
            if (clearSession) {
                // Clear evicts every object the session holds, and any unflushed changes to them
                // are discarded.
                session.Clear();
            }
            try {
                ICriteria criteria = session.CreateCriteria(persistentClass);
                // When the application flag is set, every property except those whose type is a
                // generic ISet<T> is given an eager fetch mode.
                if (NcServerApplication.FetchOneToManyDataSourcesEagerly) {
                    foreach (PropertyInfo property in persistentClass.GetProperties()) {
                        var propertyName = property.Name;
                        if (property.PropertyType.Name.Equals("ISet`1") && property.PropertyType.IsGenericType) {
                            continue;
                        }
                        criteria.SetFetchMode(propertyName, FetchMode.Eager);
                    }
                }
                return criteria.List();
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IList LoadEntityList(Type persistentClass, int recordsNumber) {
            ISession session = GetSession();
            try {
                ICriteria criteria = session.CreateCriteria(persistentClass);
                // Int32.MaxValue means no limit. Any other value, such as 50, caps the rows
                // returned at that number.
                if (recordsNumber != Int32.MaxValue) {
                    criteria.SetMaxResults(recordsNumber);
                }
                IList results = criteria.List();
                return results;
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public Object Load(Type persistentClass, Object id) {
            ISession session = GetSession();
            try {
                // NHibernate's Load may return a proxy without querying. A missing row then only
                // shows up when the proxy is first used, outside this try block.
                return session.Load(persistentClass, id);
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Loads the entity and fills a context with its one-to-many collections. When
        /// collectionName is null, index selects which collection is fetched, counted in
        /// PropertiesCache order, and Int32.MaxValue selects all of them. A startRowIndex of -1
        /// loads every row; any other value loads a page of maxResults rows starting there.
        /// </summary>
        public MasterDetailContext Load(Int32 index, Type persistentClass, Object id, Int32 startRowIndex, int maxResults, String collectionName) {
            ISession session = GetSession();
            try {
                var entity = (IGenericBaseEntity) session.Load(persistentClass, id);
                // Initialising the proxy here forces the database read inside the try block, so a
                // missing row is logged at this point.
                if (!NHibernate.NHibernateUtil.IsInitialized(entity)) {
                    NHibernate.NHibernateUtil.Initialize(entity);
                }
                // Get the one-to-many collection
                var context = new MasterDetailContext(entity);
                return GetOneToManyCollections(entity, collectionName, index, startRowIndex, maxResults, context);
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public ICollection GetOneToManyCollection(IGenericBaseEntity entity, String collectionName) {
            var context = new MasterDetailContext(entity);
            // Because a collectionName is given, only that collection is loaded and the index 0 is
            // not used. The startRowIndex of -1 loads it unpaged, and the grid data source for
            // that name is read back from the context.
            context = GetOneToManyCollections(entity, collectionName, 0, -1, -1, context);
            return context.GetCurrentGridDataSource(collectionName);
        }

        /// <summary>
        /// Every property from GetSortedByIndex gets an entry in the context. Properties that are
        /// not selected get an empty list, and the selected ones get their loaded results.
        /// BuildSortedDictionary runs only after all entries have been put.
        /// </summary>
        private MasterDetailContext GetOneToManyCollections(IGenericBaseEntity entity, String collectionName,
                                                            Int32 index, int startRowIndex, int maxResults, MasterDetailContext context) {
            Type entityType = entity.GetType();
            SortedDictionary<SortableCollectionType, PropertyInfo> sortedDictionary = PropertiesCache.GetSortedByIndex(entityType);
            Int32 gridsCounter = 0;
            foreach (var sortedProperty in sortedDictionary) {
                PropertyInfo property = sortedProperty.Value;
                // Retrieves the one-to-many collection and builds the sorted collection based on the list index
                OneToManyAttribute attribute = AttributeManager.Instance().OneToManyAttribute(entityType, property.Name);
                Type oneToManyDtoType = attribute.DtoType;
                // This empty result is what unselected properties store in the context.
                var searchResult = new FilterSearchResult(new ArrayList(), false);
                if (collectionName == null) {
                    // gridsCounter counts every property whether or not it is loaded. With index
                    // 1, therefore, only the second property in sorted order is fetched.
                    if (index.Equals(Int32.MaxValue) || (gridsCounter.Equals(index))) {
                        searchResult = GetFilterSearchResult(entity, entityType, attribute, startRowIndex, oneToManyDtoType, maxResults,
                                                             context);
                    }
                } else {
                    if (property.Name.Equals(collectionName)) {
                        searchResult = GetFilterSearchResult(entity, entityType, attribute, startRowIndex, oneToManyDtoType, maxResults,
                                                             context);
                    }
                }

                Int32? listIndex = AttributeManager.Instance().SortAttributeValue(entityType, property.Name);
                Int32 order = (!listIndex.HasValue) ? Int32.MaxValue : (Int32) listIndex;
                context.Put(new SortableCollectionType(property.Name, oneToManyDtoType, order, attribute.FilterVisible), searchResult.Results);
                // Incremented for every property, so the position matches the sorted order
                // regardless of which collections were loaded.
                gridsCounter++;
            }
            context.BuildSortedDictionary();
            return context;
        }

        /// <summary>
        /// With startRowIndex -1, every DTO whose inverse many-to-one property refers to the
        /// entity's id is loaded, using the list index property, with no row limit. Otherwise a
        /// page of up to maxResults rows starting at startRowIndex is loaded, and the context's
        /// Count is taken from that page result. Count is set only on the paged path.
        /// </summary>
        private FilterSearchResult GetFilterSearchResult(IGenericBaseEntity entity, Type entityType, OneToManyAttribute attribute, Int32 startRowIndex, Type oneToManyDtoType, int maxResults, MasterDetailContext context) {
            FilterSearchResult searchResult;
            if (startRowIndex.Equals(-1)) {
                var query = new GeneralSearchQuery();
                searchResult = query.LoadDtos(oneToManyDtoType, Int32.MaxValue, attribute.ListIndexPropertyName,
                                              attribute.InverseManyToOnePropertyName, entityType, entity.Id);
            } else {
                var query = new GeneralPageableSearchQuery();
                searchResult = query.LoadPageDtos(oneToManyDtoType, attribute.ListIndexPropertyName,
                                                  attribute.InverseManyToOnePropertyName, entityType, entity.Id, startRowIndex, maxResults, null);
                context.Count = searchResult.Count;
            }
            return searchResult;
        }

        public object LoadDefaultCatalogEntity(Type persistentClass) {
            ISession session = GetSession();
            try {
                ICriteria criteria = session.CreateCriteria(persistentClass);
                criteria.Add(Restrictions.Eq("IsDefault", true));
                IList results = criteria.List();
                // If no row has IsDefault true, indexing the empty list throws, and the exception
                // is logged and rethrown. If several rows match, whichever comes first in the
                // result list is returned.
                return results[0];
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IList LoadEntityList(Type persistentClass) {
            ISession session = GetSession();
            try {
                return session.CreateCriteria(persistentClass).List();
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IList<T> LoadEntityList<T>() {
            ISession session = GetSession();
            try {
                return session.CreateCriteria(typeof (T)).List<T>();
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IList LoadEntityListWithCriteria(Type persistentClass, AbstractCriterion criteria) {
            ISession session = GetSession();
            try {
                ICriteria hibernateCriteria = session.CreateCriteria(persistentClass);
                hibernateCriteria.Add(criteria);
                return hibernateCriteria.List();
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// With isDisjunction true, the expressions are combined with OR. Otherwise each is added
        /// on its own and the criteria joins them with AND, and an empty list then adds no
        /// restriction at all.
        /// </summary>
        public IList LoadEntityListWithCriteria(Type persistentClass, IList<SimpleExpression> criterias,
                                                Boolean isDisjunction) {
            ISession session = GetSession();
            try {
                ICriteria hibernateCriteria = session.CreateCriteria(persistentClass);
                if (isDisjunction) {
                    Disjunction disjunction = Restrictions.Disjunction();
                    foreach (SimpleExpression crVal in criterias) {
                        disjunction.Add(crVal);
                    }
                    hibernateCriteria.Add(disjunction);
                } else {
                    foreach (SimpleExpression crVal in criterias) {
                        hibernateCriteria.Add(crVal);
                    }
                }
                return hibernateCriteria.List();
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IGenericBaseEntity LoadEntityWithCriteria(Type persistentClass, SimpleExpression criteria) {
            ISession session = GetSession();
            try {
                ICriteria hibernateCriteria = session.CreateCriteria(persistentClass);
                hibernateCriteria.Add(criteria);
                // NHibernate's UniqueResult throws when more than one row matches and returns null
                // when none does. The as-cast also yields null for a result that is not an
                // IGenericBaseEntity.
                return hibernateCriteria.UniqueResult() as IGenericBaseEntity;
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IList LoadEntityListWithCriteria(Type persistentClass, IList criteria) {
            ISession session = GetSession();
            try {
                ICriteria hibernateCriteria = session.CreateCriteria(persistentClass);
                // Every element must be a SimpleExpression, or the foreach cast throws. All the
                // expressions are joined with AND.
                foreach (SimpleExpression crVal in criteria) {
                    hibernateCriteria.Add(crVal);
                }
                return hibernateCriteria.List();
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public void Delete(IGenericBaseEntity entity) {
            ISession session = GetSession();
            try {
                // No flush happens here, so the delete is only written when the session is
                // flushed.
                session.Delete(entity);
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public void DeleteById(Type persistentClass, Object id) {
            ISession session = GetSession();
            try {
                // The entity is loaded by id and then deleted, again without a flush.
                session.Delete(session.Load(persistentClass, id));
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// List-indexed types take the parent-aware path with the given collection name. All other
        /// types go to the three-argument overload, which does not use parentCollectionName.
        /// </summary>
        public void DeleteById(bool closeSession, Type persistentClass, Object entityId, String parentCollectionName) {
            if (PropertiesCache.EntityContainsListIndex(persistentClass)) {
                ISession session = GetSession();
                var entityToDelete = (IGenericBaseEntity) session.Load(persistentClass, entityId);
                DeleteById(closeSession, entityToDelete, parentCollectionName, session);
            } else {
                DeleteById(closeSession, persistentClass, entityId);
            }
        }

        public void DeleteById(bool closeSession, Type persistentClass, Object entityId) {
            ISession session = GetSession();
            try {
                Object entity = session.Load(persistentClass, entityId);

                if (PropertiesCache.EntityContainsListIndex(entity.GetType())) {
                    DeleteById(closeSession, (IGenericBaseEntity) entity, null, session);
                } else {
                    // If the logical deletion control property is null or empty, then
                    // delete the entity physically
                    String logicalDeletionPropertyName =
                        AttributeManager.Instance().LogicalDeletionPropertyNameValue(persistentClass);
                    // A null or empty logical-deletion property name means the row is deleted
                    // physically.
                    if ((logicalDeletionPropertyName == null) || (logicalDeletionPropertyName.Equals(String.Empty))) {
                        session.Delete(entity);
                        if (!closeSession) {
                            session.Flush();
                        }
                    } else {
                        // Handle the logical deletion of children
                        foreach (PropertyInfo property in persistentClass.GetProperties()) {
                            // Only properties declared as a generic ISet are
                            // searched for children.
                            if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof (ISet<>)) {
                                // Each element of the set is cast to GenericBaseEntity.
                                var children = (IEnumerable) property.GetValue(entity, null);
                                foreach (GenericBaseEntity child in children) {
                                    String logicalDeletionChildPropertyName =
                                        AttributeManager.Instance().LogicalDeletionPropertyNameValue(child.GetType());
                                    if ((logicalDeletionChildPropertyName == null) ||
                                        (logicalDeletionChildPropertyName.Equals(String.Empty))) {
                                        // break ends the loop over this set only, so the remaining
                                        // set properties are still examined.
                                        break;
                                    }
                                    // The recursive call deletes the child by its own type and id,
                                    // so each child with a logical-deletion property is marked
                                    // deleted the same way, including its own sets.
                                    DeleteById(closeSession, child.GetType(), child.Id);
                                }
                            }
                        }

                        Object deletedValue = AttributeManager.Instance().LogicalDeletionDeletedValue(persistentClass);
                        // The row is kept: only the logical-deletion property is set to the
                        // configured deleted value, and the entity is saved.
                        persistentClass.GetProperty(logicalDeletionPropertyName).SetValue(entity, deletedValue, null);
                        session.SaveOrUpdate(entity);
                        if (!closeSession) {
                            session.Flush();
                        }
                    }
                }
            } catch (Exception ex) {
                _Log.Error(ex);
                throw;
            }
        }

        public IList<TResult> GetData<TSource, TResult>(Expression<Func<TSource, bool>> predicate) {
            // The predicate is passed to the NHibernate LINQ provider. The identity Select that
            // follows does not change which rows are returned, and ToList is what executes the
            // query.
            IQueryable<TSource> data = GetSession().Query<TSource>().Where<TSource>(predicate);
            IQueryable<TSource> query;
            ParameterExpression queryParamExpr = Expression.Parameter(typeof (TSource),
                                                                       "data");
            query = data.Select(Expression.Lambda<Func<TSource, TSource>>(queryParamExpr,
                                                                           new[] {queryParamExpr}));

            // A new AutoMapper configuration is built on every call, mapping TSource to TResult by
            // its default conventions.
            IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<TSource, TResult>()).CreateMapper();
            return mapper.Map<List<TSource>, IList<TResult>>(query.ToList());
        }

        public IList<TSource> GetData<TSource>(Expression<Func<TSource, bool>> predicate) {
            IQueryable<TSource> data = GetSession().Query<TSource>().Where<TSource>(predicate);
            IQueryable<TSource> query;
            ParameterExpression queryParamExpr = Expression.Parameter(typeof (TSource),
                                                                       "data");
            query = data.Select(Expression.Lambda<Func<TSource, TSource>>(queryParamExpr,
                                                                           new[] { queryParamExpr }));
            // ToList executes the filtered query and returns the entities without any mapping.
            return query.ToList();
        }
    }
}
