/*
 * Replaces NHibernate's default save-or-update handling so that the session's IsDirty is called
 * for the event's entity before the base behaviour runs.
 */
using NHibernate.Event.Default;
using SyvaRex.Server.Data.Core.Entity;
using NHibernate;
using NHibernate.Event;

namespace SyvaRex.Server.Common.Core.EventListeners
{
    public class NcUpdateEventListener : DefaultUpdateEventListener
    {       
        protected override object PerformSaveOrUpdate(SaveOrUpdateEvent saveOrUpdateEvent)
        {
            // The cast throws for an entity that does not implement IGenericBaseEntity, while a
            // null entity casts to null and skips the session call.
            IGenericBaseEntity entity = (IGenericBaseEntity)saveOrUpdateEvent.Entity;
            if (entity != null)
            {
                ISession ns = saveOrUpdateEvent.Session;
                ns.IsDirty();
            }
            return base.PerformSaveOrUpdate(saveOrUpdateEvent);
        }
    }
}
