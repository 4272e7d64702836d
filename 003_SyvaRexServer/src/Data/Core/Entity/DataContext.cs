/*
 * Serializable holder for a parent entity plus a string-keyed map of lists; MasterDetailContext
 * extends it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Proxy;
using NHibernate.Proxy.Poco;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SyvaRex.Server.Data.Core.Entity {
  [Serializable]
  [DataContract]
  public class DataContext {

    protected IGenericBaseEntity _ParentEntity;
    /// <summary>
    /// Every instance creates this map empty, so it is non-null unless the setter assigns null.
    /// </summary>
    protected IDictionary<string, IList> _ManyToOneDataSourcesMap = new Dictionary<string, IList>();

    public DataContext( IGenericBaseEntity entity ) {
      _ParentEntity = entity;
    }
    /// <summary>
    /// ParentEntity and the map are the only data-contract members declared here.
    /// </summary>
    [DataMember]
    public IGenericBaseEntity ParentEntity {
      get { return _ParentEntity; }
      set { _ParentEntity = value; }
    }

    [DataMember]
    public IDictionary<string, IList> ManyToOneDataSourcesMap {
      get { return _ManyToOneDataSourcesMap; }
      set { _ManyToOneDataSourcesMap = value; }
    }

  }
}
