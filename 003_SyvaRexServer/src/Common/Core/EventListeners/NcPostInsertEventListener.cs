/*
 * NHibernate post-insert listener. The synchronous handler only casts the inserted entity to
 * IGenericBaseEntity, so an entity of any other type raises InvalidCastException during the flush.
 * The async variant calls the same handler, ignores its cancellation token and returns an already
 * completed task, which means any exception surfaces synchronously.
 */
using System.Threading;
using System.Threading.Tasks;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Exceptions;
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
  public class NcPostInsertEventListener : IPostInsertEventListener {

    public void OnPostInsert( NHibernate.Event.PostInsertEvent postInsertEvent ) {

      IGenericBaseEntity entity = (IGenericBaseEntity) postInsertEvent.Entity;
    }

    /// <summary>
    /// The asynchronous twin NHibernate 5 calls on async flushes; it does the same work.
    /// </summary>
    public Task OnPostInsertAsync( PostInsertEvent postInsertEvent, CancellationToken cancellationToken ) {
      OnPostInsert( postInsertEvent );
      return Task.CompletedTask;
    }

  }
}
