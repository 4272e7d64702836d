/*
 * NHibernate-based data access contract for entities, mostly typed as IGenericBaseEntity. It
 * covers loading lists or single objects by type, id or criteria, saving, updating and deleting.
 * It also manages many-to-many links and one-to-many collections and exposes the underlying
 * ISession. Many overloads differ only by an extra closeSession flag or a parentCollectionName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Data.Core.Entity;
using NHibernate;
using NHibernate.Criterion;

namespace SyvaRex.Server.Data.Core.Dao {

  public interface IEntityDao {

    IList FilterCollection( Object entity, string propertyName, string orderByColumnName );
    /// <summary>
    /// The entity is passed by ref, so an implementation can place a different instance in the
    /// caller's variable.
    /// </summary>
    void FetchCollection( ref IGenericBaseEntity entity, string propertyName );

    void SaveOrUpdate(Object entity);
    void Update(Object entity);

    IGenericBaseEntity Save( Boolean closeSession, IGenericBaseEntity entity );
    IGenericBaseEntity Save( IGenericBaseEntity entity );
    IGenericBaseEntity Save( IGenericBaseEntity entity, string parentCollectionName);

    void SaveManyToMany( Boolean closeSession, IGenericBaseEntity parent, System.Type manyToOneEntityType, object id, string parentCollectionName);
    void DeleteManyToMany( Boolean closeSession, IGenericBaseEntity parent, System.Type manyToOneEntityType, object id, string parentCollectionName);

    void Update( IGenericBaseEntity entity );
    void Update( Boolean closeSession, IGenericBaseEntity entity );

    IList LoadEntityList( Type persistentClass, Boolean clearSession );
    IList LoadEntityList( Type persistentClass, int recordsNumber );
    object Load( Type persistentClass, Object id );
    /// <summary>
    /// Returns a MasterDetailContext, whose OneToManyMap pairs each collection descriptor with its
    /// items.
    /// </summary>
    MasterDetailContext Load( int index, Type persistentClass, Object id, int startRowIndex, int maxResults, string collectionName);
    object LoadDefaultCatalogEntity( Type persistentClass );
    IList LoadEntityList( Type persistentClass );

    IList<T> LoadEntityList<T>();

    /// <summary>
    /// The criteria overloads accept an AbstractCriterion, a single SimpleExpression, a list of
    /// SimpleExpressions plus a disjunction flag, or an untyped list.
    /// </summary>
    IList LoadEntityListWithCriteria( Type persistentClass, AbstractCriterion criteria );
    IGenericBaseEntity LoadEntityWithCriteria( Type persistentClass, SimpleExpression criteria );
    IList LoadEntityListWithCriteria( Type persistentClass, IList<SimpleExpression> criterias, bool isDisjunction );
    IList LoadEntityListWithCriteria( Type persistentClass, IList criteria );

    void Delete( IGenericBaseEntity entity );
    void DeleteById( Boolean closeSession, Type persistentClass, Object entityId, string parentCollectionName );
    void DeleteById( Boolean closeSession, Type persistentClass, Object entityId );
    void DeleteById( Type persistentClass, Object id );
    ISession GetSession();
    /// <summary>
    /// Returns the named one-to-many collection of the given entity as a plain ICollection.
    /// </summary>
    ICollection GetOneToManyCollection( IGenericBaseEntity entity, string collectionName );
  }
}
