/*
 * Holds a parent entity with its one-to-many collections, each keyed by a SortableCollectionType
 * descriptor. GetBuildViewContext builds an empty layout from a persistent type's collection
 * properties, adds one empty ArrayList per property, then copies the sorted list into a
 * dictionary. The SortedList orders keys by their Index through CompareTo. The dictionary is a
 * separate snapshot, so entries added with Put after BuildSortedDictionary are missing from it
 * until that method runs again. Dictionary lookups use reference equality, because the descriptor
 * class does not override Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Exceptions;
using SyvaRex.Server.Data.Core.Dao;
using NHibernate;
using NHibernate.Collection;
using NHibernate.Proxy;
using System.Reflection;
using NHibernate.Proxy.Poco;
using AutoMapper;
using SyvaRex.Server.Data.Security.Entity;

using SyvaRex.Server.Common;
namespace SyvaRex.Server.Data.Core.Entity {
  [Serializable]
  [KnownType( typeof(SortableCollectionType))]
  [KnownType( typeof(ICollection))]
  [KnownType( typeof(SortedList<SortableCollectionType,ICollection>))] 
  public class MasterDetailContext : DataContext {

    private int _Count;
    private SortedList<SortableCollectionType, ICollection> _OneToManyMap = new SortedList<SortableCollectionType, ICollection>();
    private Dictionary<SortableCollectionType, ICollection> _OneToManyDictionary = new Dictionary<SortableCollectionType, ICollection>();

    public MasterDetailContext( IGenericBaseEntity entity )
      : base( entity ) {
      _ParentEntity = entity;
    }

    public static MasterDetailContext GetBuildViewContext( Type persistentClass ) {
      MasterDetailContext masterDetailContext = new MasterDetailContext( null );

      Type daoClass = persistentClass;

      // The cache supplies the type's collection properties, already keyed and sorted.
      SortedDictionary<SortableCollectionType, PropertyInfo> sortedCollectionMapping = PropertiesCache.GetSortedByIndex( daoClass );

      foreach ( var pair in sortedCollectionMapping ) {
        PropertyInfo pi = pair.Value;
        SyvaRex.Server.Common.Attributes.OneToManyAttribute att = AttributeManager.Instance().OneToManyAttribute( daoClass, pi.Name );
        int? sortAtt = AttributeManager.Instance().SortAttributeValue(daoClass, pi.Name);
        // Properties without a sort attribute get int.MaxValue, which places them after all
        // explicitly sorted ones.
        int sortableIndex = !sortAtt.HasValue ? int.MaxValue : sortAtt.Value;
        // Every cached property must carry a OneToMany attribute, because att is read without a
        // null check. CompareTo never returns 0, so Add never rejects a key as a duplicate, and
        // two collections with the same index are both kept.
        masterDetailContext.Put( new SortableCollectionType( pi.Name, att.DtoType, sortableIndex, att.FilterVisible), new ArrayList()  );
      }

      masterDetailContext.BuildSortedDictionary();

      return masterDetailContext;

    }  

    public SortedList<SortableCollectionType, ICollection> OneToManyMap {
      get { return _OneToManyMap; }
      set { _OneToManyMap = value; }
    }

    public void BuildSortedDictionary() {
      // Keys are distinct descriptor instances compared by reference, so this copy does not hit a
      // duplicate-key error.
      _OneToManyDictionary = _OneToManyMap.ToDictionary( x => x.Key, x => x.Value );
    }

    public Dictionary<SortableCollectionType, ICollection> OneToManyDictionary {
      get { return _OneToManyDictionary; }
      set { _OneToManyDictionary = value; }
    }

    /// <summary>
    /// Adds only to the sorted list; the dictionary changes only when BuildSortedDictionary is
    /// called.
    /// </summary>
    public void Put( SortableCollectionType key, ICollection item ) {
      _OneToManyMap.Add( key, item );
    }

    [DataMember]
    public int Count {
      get { return _Count; }
      set { _Count = value; }
    }

    /// <summary>
    /// Scans the sorted list, not the dictionary, by CollectionName and returns the first match. An
    /// unknown name yields a new empty ArrayList rather than null, and the cast throws if the
    /// matched collection is not an IList.
    /// </summary>
    public IList GetCurrentGridDataSource( string collectionName ) {

      SortedList<SortableCollectionType, System.Collections.ICollection> collections = OneToManyMap;

      foreach ( KeyValuePair<SortableCollectionType, System.Collections.ICollection> pair in collections ) {
        if ( pair.Key.CollectionName.Equals( collectionName ) ) {
          return (IList) pair.Value;
        }
      }

      return new ArrayList();
    }

  }
}
