using System;
using System.Collections;
using System.Reflection;
using SyvaRex.Server.Common.Core.Exceptions;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Audit.Entity;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Utils;
using System.Collections.Generic;
using log4net;
using SyvaRex.Server.Modules.Audit;
using SyvaRex.Server.WCFServices;
using SessionBehavior = SyvaRex.Server.WCFServices.SessionBehavior;
using NHibernate;

namespace SyvaRex.Server.Common.Core.EventListeners
{
	/// <summary>
	/// AuditLogInterceptor
	/// </summary>
	[Serializable]
	public class AuditLogInterceptor: EmptyInterceptor 
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Queues an audit record for an updated IAuditable entity; the record is written later in
		/// PostFlush. Returns true only when a record was queued.
		/// </summary>
		public override bool OnFlushDirty(object entity,
			object id,
			object[] currentState,
			object[] previousState,
			string[] propertyNames,
			NHibernate.Type.IType[] types) 
		{
			if ( entity is IAuditable ) 
			{
				EntityAuditsEntity entityAudit = AuditManager.GetInstance().ProcessUpdateEvent((IGenericBaseEntity)entity);

				if( entityAudit != null )
				{
					bool entityToUpdateIsSoftdeletedEntity = ( entity is ISoftDeleteable && ((ISoftDeleteable)entity).IsDeleted );
					if (entityToUpdateIsSoftdeletedEntity)
					{	// no need to audit a soft deleted entity. If we audit a soft deleted entity we would be able to argue for what we
						// do actually keep the old entity in the database. Still this audit is for nothing, as the update actually realy is a delete, and should be considered that way.
						return false;
					}
					_UpdateEvents.Add(entityAudit);
					return true;
				}
			}

			return false;
		} 
		
		/// <summary>
		/// Audit records are held per interceptor instance until PostFlush, then cleared.
		/// </summary>
		readonly ISet<EntityAuditsEntity> _InsertEvents = new HashSet<EntityAuditsEntity>();
		readonly ISet<EntityAuditsEntity> _UpdateEvents = new HashSet<EntityAuditsEntity>();

		/// <summary>
		/// Queues an audit record for a new IAuditable entity. Its id may not be assigned yet, so
		/// PostFlush fills it in.
		/// </summary>
		public override bool OnSave(
			object entity,
			object id,
			object[] state,
			string[] propertyNames,
			NHibernate.Type.IType[] types) 
		{
		
			if ( entity is IAuditable ) 
			{
				EntityAuditsEntity entityAudit = AuditManager.GetInstance().ProcessPostInsertEvent((IGenericBaseEntity)entity);
				if( entityAudit != null )
				{
					_InsertEvents.Add(entityAudit );
					return true;
				}
			}

			return false;
		} 

		/// <summary>
		/// Audit rows are saved in a separate session opened here, not in the session being
		/// flushed, which is still inside its own flush.
		/// </summary>
		public override void PostFlush(ICollection entities) 
		{
			
			if( _UpdateEvents.Count > 0 || _InsertEvents.Count > 0  )
			{
				log.Info("In postFlush of AuditLogInterceptor..");
				AXServerFactory serverFactory = AXServerFactory.GetInstance( );
				IRequestContext requestContext =
					( serverFactory == null ) ? null : serverFactory.CreateRequestContext( );
				// Without a request context, the session factory comes from the call context.
				ISessionFactory sessionFactoryToUse =
					( requestContext == null ) ? SessionBehavior.RequestCallContext.SessionFactory : requestContext.SessionFactory;
				ISession session = sessionFactoryToUse.OpenSession();

				try 
				{
					foreach (EntityAuditsEntity entityAudit in _UpdateEvents) 
					{
						session.Save(entityAudit);
					}
					foreach (EntityAuditsEntity entityAudit in _InsertEvents) 
					{
						ISession dbSession = ( requestContext == null ) ? SessionBehavior.RequestCallContext.Session : requestContext.CurrentSession;
						// By now the flushed session has assigned the entity's identifier, so it
						// can be read and stored on the audit record.
						object realId = dbSession.GetIdentifier( entityAudit.Entity );
						entityAudit.IdObjectInstance = realId.ToString();
						session.Save( entityAudit );
					}
					session.Flush( );
				} 
				catch (HibernateException he) 
				{
					// Wraps the Hibernate error in a CallbackException so it comes back through
					// the interceptor callback.
					throw new CallbackException( he);
				}
				finally 
				{
					// The queues are cleared even after a failure, so audit records from a failed
					// flush are dropped and never carried into the next flush.
					_InsertEvents.Clear( );
					_UpdateEvents.Clear( );

					// Close runs in finally, so the separate session is closed after a failed
					// save or flush too.
					session.Close( );
				}
			}
		}

	}
}
