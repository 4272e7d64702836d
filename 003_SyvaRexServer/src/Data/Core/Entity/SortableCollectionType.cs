/*
 * Describes a named collection with its element type, a sort index and a filter-visibility flag,
 * and orders by index when used as a sorted key.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SyvaRex.Server.Data.Core.Entity {
  [Serializable]
  [DataContract]
  public class SortableCollectionType : IComparable {

    private string _CollectionName;
    private Type _CollectionType;
    private int _Index;
    private bool _filterVisible;

    public SortableCollectionType( string collectionName, Type collectionType, int index, bool filterVisible) {
      _filterVisible = filterVisible;
      _CollectionName = collectionName;
      _CollectionType = collectionType;
      _Index = index;
    }

    /// <summary>
    /// This constructor leaves Index at 0 and FilterVisible false.
    /// </summary>
    public SortableCollectionType( string collectionName, Type collectionType ) {
      _CollectionName = collectionName;
      _CollectionType = collectionType;
    }

    /// <summary>
    /// Never returns 0. A lower Index than the other gives -1, and everything else, including an
    /// equal Index or the same instance, gives 1: index 2 against 5 yields -1, while 5 against 5
    /// yields 1. A non-matching type makes the cast throw, and null throws when its Index is read.
    /// </summary>
    public int CompareTo( object obj ) {

      SortableCollectionType sct = (SortableCollectionType) obj;
      if ( sct._Index > this._Index )
        return -1;

      return 1;
    }

    [DataMember]
    public string CollectionName {
      get { return _CollectionName; }
      set { _CollectionName = value; }
    }

    [DataMember]
    public Type CollectionType {
      get { return _CollectionType; }
      set { _CollectionType = value; }
    }

    [DataMember]
    public int Index {
      get { return _Index; }
      set { _Index = value; }
    }

    [DataMember]
    public bool FilterVisible {
      get { return _filterVisible; }
      set { _filterVisible = value; }
    }

  }
}
