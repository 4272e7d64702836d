using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Exceptions;
using SyvaRex.Server.Common.Core.Utils.ReflectionUtils;
using NHibernate.Event.Default;
using NHibernate.Event;
using NHibernate;
using SyvaRex.Server.Data.Core.Entity;
using NHibernate.Persister.Entity;
using NHibernate.Dialect;
using NHibernate.Collection;
using NHibernate.Util;
using NHibernate.Properties;

namespace SyvaRex.Server.Common.Core.EventListeners {
  /// <summary>
  /// Every inserted entity must implement IGenericBaseEntity, or the cast throws
  /// InvalidCastException.
  /// </summary>
  public class NcPostInsertEventListener : IPostInsertEventListener {

    public void OnPostInsert( NHibernate.Event.PostInsertEvent postInsertEvent ) {

      IGenericBaseEntity entity = (IGenericBaseEntity) postInsertEvent.Entity;
    }

  }
}
