/*
 * Wraps each remote service call in session validation, client-session setup and a database
 * transaction. A handler is built from a session DTO whose plain id must match its encrypted copy.
 * ProcessRequest then prepares logging and the client session context, begins a transaction, runs
 * the Before, Process and After steps, commits, and on failure rolls back and rethrows, closing
 * the session in every case. Each step goes to RequestContext.GetInstance() when
 * AXServerFactory.GetInstance() is non-null and that context exists, and otherwise to the static
 * RequestCallContext. Subclasses change only the hooks or, for the stateless variant, switch to
 * the stateless-session operations.
 */
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.ClientSession;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;
using log4net;
using System;
using System.Web;
using System.Web.Security;

namespace SyvaRex.Server.Services.SystemRemote
{
    [Serializable]
    public abstract class ARemoteRequestHandler : MarshalByRefObject, IRemoteHandler
    {
        #region Properties

        /// <summary>
        /// Holds the verified session id, or null when EnableSyvaRexSystem is off, the
        /// parameterless constructor was used, or the ASP.NET sign-out path ran; a null id makes
        /// SetClientSession fall back to an anonymous user.
        /// </summary>
        protected Object _IdSession;

        #endregion

        #region Abstract methods

        public abstract void BeforeSecureProcessing(IServiceProcessor serviceProcessor);
        public abstract void AfterSecureProcessing(IServiceProcessor serviceProcessor);

        #endregion

        #region Constructors

        protected ARemoteRequestHandler()
        {
        }

        protected ARemoteRequestHandler(Object idSession)
        {
            // Validation happens only when EnableSyvaRexSystem is set; otherwise the id is dropped
            // and every request runs with an anonymous client session.
            _IdSession = NcServerApplication.EnableSyvaRexSystem ? GetSessionId(idSession) : null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the DTO's session id only after its encrypted copy decrypts to the same integer;
        /// a null argument either signs the web user out or throws.
        /// </summary>
        static Object GetSessionId(Object idSession)
        {
            if (idSession == null)
            {
                #region <<<<<{ASP.NET Code}>>>>>
                // Inside an ASP.NET request a missing session signs the user out, redirects to the
                // login page and ends the response; outside a web context it throws
                // PermissionException instead.
                if (HttpContext.Current != null)
                {
                    FormsAuthentication.SignOut();
                    FormsAuthentication.RedirectToLoginPage();
                    HttpContext.Current.Response.End();
                    return null;
                }

                #endregion

                throw new PermissionException("SessionError");
            }

            // The cast throws InvalidCastException for any argument that is not a SessionDTO.
            var sessionDTO = (SessionDTO)idSession;

            // The encrypted copy is decrypted and converted to int so that it can be compared with
            // the plain id.
            var idSessionDecrypted=Convert.ToInt32(SyvaRex.Server.Common.Security.Cryptography.GetInstance().DecryptSession(sessionDTO.EncryptedIdSession));

            // A mismatch, for example IdSession 42 while the encrypted value decrypts to 41,
            // rejects the request; the cast also requires IdSession to unbox as an int.
            if ((int)sessionDTO.IdSession != idSessionDecrypted)
            {
                throw new PermissionException("SessionError");
            }

            return sessionDTO.IdSession;
        }
        
        /// <summary>
        /// Runs one request as a unit of work: the client session is set up, the hooks and Process
        /// run inside the transaction, and the session is closed in finally after either a commit
        /// or a rollback.
        /// </summary>
        public virtual IServiceProcessor ProcessRequest(IServiceProcessor serviceProcessor)
        {
            #region Transaction control.
            // The context is chosen once here and reused for begin, commit, rollback and close, so
            // all four calls reach the same store.
            var sessionFactory = AXServerFactory.GetInstance();
            IRequestContext requestContext = null;
            if (sessionFactory != null)
            {
                requestContext = SessionContext.RequestContext.GetInstance();
            }
            
            try
            {
                // Client session setup sits inside the try block, so a failure there still reaches
                // the rollback attempt, whose own errors are only logged, and the session close.
                LogAndSetUpClientSession();
                if (requestContext == null)
                    RequestCallContext.BeginTransaction();
                else
                    requestContext.BeginTransaction();
                // Order matters: BeforeSecureProcessing can throw before Process runs, and
                // AfterSecureProcessing runs before the commit, so a failure in either one also
                // rolls the transaction back.
                BeforeSecureProcessing(serviceProcessor);
                serviceProcessor.Process();
                AfterSecureProcessing(serviceProcessor);

                if (requestContext == null)
                    RequestCallContext.CommitTransaction();
                else
                    requestContext.CommitTransaction();
            }
            catch (Exception ex)
            {
                _Log.Info(ex);
                // A rollback failure is logged and swallowed, so the throw below rethrows the
                // original exception rather than the rollback error.
                try
                {
                    if (requestContext == null)
                        RequestCallContext.RollbackTransaction();
                    else
                        requestContext.RollbackTransaction();
                }
                catch (Exception exc)
                {
                    _Log.Info(exc);
                }

                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                if (requestContext == null)
                    RequestCallContext.CloseSession();
                else
                    requestContext.CloseSession();
            }
            #endregion
            // Returns the same instance that was passed in, carrying whatever state Process left
            // on it.
            return serviceProcessor;
        }

        protected void LogAndSetUpClientSession()
        {
            // The log context is cleared first, so it holds only this request's client session id.
            LogContext.remove();
            LogContext.putClientSessionId(GetIdClientSession());
            SetClientSession();
        }

        /// <summary>
        /// Compute client session info get the client session id and sets up the client session
        /// of the request.
        /// </summary>
        void SetClientSession()
        {
            // Repeats the context choice made in ProcessRequest, so the client session lands in
            // the same store that the transaction calls use.
            var sessionFactory = AXServerFactory.GetInstance();
            IRequestContext requestContext = null;
            if (sessionFactory != null)
            {
                requestContext = SessionContext.RequestContext.GetInstance();
            }
            ClientSessionContext session;
            // A non-null id fetches the existing context from ClientSessionManager; a null id gets
            // a new context with no id and an anonymous user.
            if (GetIdClientSession() != null)
            {
                session = ClientSessionManager.GetContext(GetIdClientSession());
                if (requestContext == null)
                    RequestCallContext.ClientSessionContext = session;
                else
                    requestContext.ClientSessionContext = session;
            }
            else
            {
                SystemUsersEntity anonymousUser = SystemUsersEntity.CreateAnonymousUser();
                if (requestContext == null)
                    RequestCallContext.ClientSessionContext = new ClientSessionContext(null, anonymousUser);
                else
                    requestContext.ClientSessionContext = new ClientSessionContext(null, anonymousUser);
            }
        }

        /// <summary>
        /// Gets the id of the client session
        /// </summary>
        Object GetIdClientSession()
        {
            return _IdSession;
        }
    
        #endregion

        #region Fields

        protected static readonly ILog _Log = LogManager.GetLogger(typeof(ARemoteRequestHandler));

        #endregion
    }

    /// <summary>
    /// Concrete handler with empty hooks: requests get the base session, transaction and
    /// client-context handling but no permission or lock checks.
    /// </summary>
    [Serializable]
    public class RemoteRequestHandler : ARemoteRequestHandler
    {
        #region Constructors
        public RemoteRequestHandler()
        {
        }

        public RemoteRequestHandler(Object idSession)
            : base(idSession)
        {
        }
        #endregion
        #region Implementation of ARemoteRequestHandler
        public override void BeforeSecureProcessing(IServiceProcessor serviceProcessor)
        {
        }

        public override void AfterSecureProcessing(IServiceProcessor serviceProcessor)
        {
        }
        #endregion
    }

    /// <summary>
    /// Variant of RemoteRequestHandler that keeps its empty hooks but runs every request on a
    /// stateless session.
    /// </summary>
    [Serializable]
    public class StatelessRemoteRequestHandler : RemoteRequestHandler
    {
        #region Constructors
        public StatelessRemoteRequestHandler(Object sessionId)
            : base(sessionId)
        {
        }
        #endregion
        #region Methods

        #region IRemoteHandler Members
        /// <summary>
        /// Follows the same sequence as the base ProcessRequest, but the begin, commit, rollback
        /// and close calls all use the stateless-session variants.
        /// </summary>
        public override IServiceProcessor ProcessRequest(IServiceProcessor serviceProcessor)
        {
            var sessionFactory = AXServerFactory.GetInstance();
            IRequestContext requestContext = null;
            if (sessionFactory != null)
            {
                requestContext = SessionContext.RequestContext.GetInstance();
            }

            #region Transaction control
            try
            {
                LogAndSetUpClientSession();
                if (requestContext == null)
                    RequestCallContext.BeginTransactionOnStatelessSession();
                else
                    requestContext.BeginTransactionOnStatelessSession();
                BeforeSecureProcessing(serviceProcessor);
                serviceProcessor.Process();
                AfterSecureProcessing(serviceProcessor);

                if (requestContext == null)
                    RequestCallContext.CommitTransactionOnStatelessSession();
                else
                    requestContext.CommitTransactionOnStatelessSession();
            }
            catch (Exception ex)
            {
                _Log.Info(ex);
                try
                {
                    if (requestContext == null)
                        RequestCallContext.RollbackTransactionOnStatelessSession();
                    else
                        requestContext.RollbackTransactionOnStatelessSession();
                }
                catch (Exception exc)
                {
                    _Log.Info(exc);
                }

                throw;
            }
            finally
            {
                if (requestContext == null)
                    RequestCallContext.CloseStatelessSession();
                else
                    requestContext.CloseStatelessSession();
            }
            #endregion
            return serviceProcessor;
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Handler whose hooks enforce permissions and locks according to the interfaces the processor
    /// implements; with EnableSyvaRexSystem off, both hooks do nothing.
    /// </summary>
    public class RemoteSecureRequestHandler : ARemoteRequestHandler
    {
        #region Constructors

        public RemoteSecureRequestHandler(Object idSession)
            : base(idSession)
        {
        }

        #endregion

        #region Implementation of ARemoteRequestHandler
        /// <summary>
        /// The permission check runs first, so a denied call throws before any lock is taken.
        /// </summary>
        public override void BeforeSecureProcessing(IServiceProcessor serviceProcessor)
        {
            if (NcServerApplication.EnableSyvaRexSystem)
            {
                #region Check Permission
                if (serviceProcessor is ISecure)
                    ((ISecure)serviceProcessor).CheckPermission();
                #endregion

                #region Check Lock
                // A processor may implement several of these interfaces, and it gets each matching
                // step in this order: take its lock, then check write locks, then check delete
                // locks.
                if (serviceProcessor is ILocking)
                    ((ILocking)serviceProcessor).LockObject();
                if (serviceProcessor is IWriteLockChecking)
                    ((IWriteLockChecking)serviceProcessor).CheckLocks(OperationTypeConstants.End);
                if (serviceProcessor is IDeleteLockChecking)
                    ((IDeleteLockChecking)serviceProcessor).CheckLocks(3);
                #endregion
            }
        }

        public override void AfterSecureProcessing(IServiceProcessor serviceProcessor)
        {
            // Locks are released only after Process succeeds; if Process or a before-step throws,
            // this hook is skipped.
            if (NcServerApplication.EnableSyvaRexSystem && serviceProcessor is ILockReleasing)
                ((ILockReleasing)serviceProcessor).ReleaseLocks();
        }
        #endregion
    }
}
