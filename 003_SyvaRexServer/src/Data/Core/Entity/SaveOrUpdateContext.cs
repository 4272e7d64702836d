/*
 * Serializable data-contract carrier for a single integer Id; the parameterless constructor leaves
 * it at 0.
 */
using System;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Proxy;
using NHibernate.Proxy.Poco;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SyvaRex.Server.Data.Core.Entity {
  [Serializable]
  [DataContract]
  public class SaveOrUpdateContext  {

    protected int _Id;

    public SaveOrUpdateContext() {}

    public SaveOrUpdateContext(int id) {
      _Id = id;
    }

    [DataMember]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }

  }
}
