/*
 * Serializable event-argument object that describes one one-to-many collection. It holds the
 * collection name, DTO element type, parent collection type, inverse many-to-one property name and
 * a list column index. Only CollectionName and ParentId can change after construction, because the
 * other properties have private setters. The constructor does not set ParentId, so it starts null.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SyvaRex.Server.Data.Core.Entity {
  [Serializable]
  [DataContract]
  public class OneToManyContext :EventArgs{

    public OneToManyContext( string collectionName, Type dtoCollectionType, Type parentCollectionType, string inverseManyToOnePropertyName, string listColumnIndex) {

      CollectionName = collectionName;
      DtoCollectionType = dtoCollectionType;
      ParentCollectionType = parentCollectionType;
      InverseManyToOnePropertyName = inverseManyToOnePropertyName;
      ListColumnIndex = listColumnIndex;
    }

    [DataMember]
    public string CollectionName { get; set; }

    [DataMember]
    public Type DtoCollectionType { get; private set; }

    [DataMember]
    public string InverseManyToOnePropertyName { get; private set; }
    
    [DataMember]
    public string ListColumnIndex { get; private set; }

    [DataMember]
    public Object ParentId { get; set; }

    [DataMember]
    public Type ParentCollectionType { get; private set; }
  }
}
