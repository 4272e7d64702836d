/*
 * Builds audit records for inserts, updates and deletes of entities. Inserts and updates hand a
 * new EntityAuditsEntity back to the caller. Deletes save one through the NHibernate session
 * passed in, and only for entities that implement IAuditable. Every path goes through
 * CreateAuditEntity, which returns null unless both the system and the auditing flags are on. It
 * takes the user name from the client session context, or else from the web request.
 */
using System;
using System.Web;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Audit.Entity;
using SyvaRex.Server.Data.Core.ClientSession;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.WCFServices.SessionBehavior;
using NHibernate;

namespace SyvaRex.Server.Modules.Audit
{
    public class AuditManager
    {
        /// <summary>
        /// The single shared instance, created on the first call to GetInstance.
        /// </summary>
        private static AuditManager _Instance;
        public static AuditManager GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new AuditManager();
            }

            return _Instance;
        }

        /// <summary>
        /// Unlike the delete path, there is no IAuditable check here, and the result is null when
        /// auditing is off.
        /// </summary>
        public EntityAuditsEntity ProcessPostInsertEvent(IGenericBaseEntity entity)
        {
            return CreateAuditEntity("Insert", entity);
        }

        public EntityAuditsEntity ProcessUpdateEvent(IGenericBaseEntity entity)
        {
            return CreateAuditEntity("Update", entity);
        }

        public void ProcessDeleteEvent(IGenericBaseEntity entity, ISession session)
        {
            SaveAuditEntity("Delete", entity, session);
        }

        private static EntityAuditsEntity CreateAuditEntity(string operationType, IGenericBaseEntity entity)
        {
            if (Data.NcServerApplication.EnableSyvaRexSystem && Data.NcServerApplication.EnableAuditing)
            {
                EntityAuditsEntity auditEntity = new EntityAuditsEntity();
                auditEntity.Entity = entity;
                auditEntity.AuditEventTime = DateTime.Now;
                // Id is checked for null before ToString, so an entity without an id gets a null
                // instance id; an Id of 42 is stored as "42".
                auditEntity.IdObjectInstance = (entity.Id == null) ? null : entity.Id.ToString();
                auditEntity.AuditType = operationType;
                auditEntity.SystemObjectName = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(entity.GetType());

                AXServerFactory appFactory = AXServerFactory.GetInstance();

                // Takes the request context from the factory when one exists, and otherwise the
                // per-call context.
                ClientSessionContext context = (appFactory == null) ? RequestCallContext.ClientSessionContext : appFactory.CreateRequestContext().ClientSessionContext;

                // Without a client session context, the web request's user name is used, or the
                // fixed name SYVAREX SYSTEM when there is no web request.
                if (context == null)
                {
                    if (HttpContext.Current == null)
                    {
                        auditEntity.Username = "SYVAREX SYSTEM";
                    }
                    else
                    {
                        auditEntity.Username = HttpContext.Current.User.Identity.Name;
                    }
                }
                else
                {
                    auditEntity.Username = context.Loggeduser.Username;
                }

                return auditEntity;
            }

            return null;
        }

        private static void SaveAuditEntity(string auditType, IGenericBaseEntity entity, ISession session)
        {
            if (entity is IAuditable)
            {
                EntityAuditsEntity auditEntity = CreateAuditEntity(auditType, entity);
                if (auditEntity != null)
                {
                    // Saved through the session passed in, not through one opened here.
                    session.Save(auditEntity);
                }
            }
        }
    }
}
