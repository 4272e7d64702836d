/*
 * Replaces NHibernate's default delete handling so that every deleted entity is reported to the
 * audit manager first, and entities implementing ISoftDeleteable are flagged instead of removed.
 * The audit call receives the entity cast to IGenericBaseEntity, so any entity deleted through
 * this listener must implement it or the cast throws.
 */
using log4net;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Modules.Audit;
using NHibernate.Engine;
using NHibernate.Event;
using NHibernate.Event.Default;
using NHibernate.Impl;
using NHibernate.Persister.Entity;

namespace SyvaRex.Server.Common.Core.EventListeners
{
    public class NcDeleteEventListener: DefaultDeleteEventListener
    {
        protected override void DeleteEntity(IEventSource session, object entity, EntityEntry entityEntry, bool isCascadeDeleteEnabled, IEntityPersister persister, System.Collections.Generic.ISet<object> transientEntities)
        {
           if(entity!=null)
           { 
               AuditManager.GetInstance().ProcessDeleteEvent((IGenericBaseEntity)entity, session);
           }

            if (entity is ISoftDeleteable)
            {
                var baseEntity = (ISoftDeleteable)entity;
                baseEntity.IsDeleted = true;
                if (_Log.IsDebugEnabled)
                {
                    _Log.Debug("Soft deleting " + MessageHelper.InfoString(persister, entityEntry.Id, session.Factory));
                }

                // Cascades still run as they would for a real delete, so associated entities get
                // their own delete events. base.DeleteEntity is not called, so the row stays and
                // only IsDeleted changes.
                CascadeBeforeDelete(session, persister, entity, entityEntry, transientEntities);
                CascadeAfterDelete(session, persister, entity, transientEntities);
            }
            else { 
              base.DeleteEntity(session,entity,entityEntry,isCascadeDeleteEnabled,persister,transientEntities);
            }

        }


        private static readonly ILog _Log = LogManager.GetLogger(typeof (NcDeleteEventListener));
    }
}
