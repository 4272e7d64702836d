using System;
using SyvaRex.Server.Data.Core.ClientSession;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Tool.hbm2ddl;
using SyvaRex.Server.Common.Core.EventListeners;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data;

namespace SyvaRex.Server.Services.Web
{
    /// <summary>
    /// This is a wrapper / factory for NHibernate Session. It provides access to the Factory and Session instances.
    /// Created for providing a way to avoid passing any extra parameters to ServiceProcessor constructors
    /// </summary>
    public class WebRequestContext : IRequestContext
    {
        /// <summary>
        /// Static, so every instance overwrites the same factory field in its constructor.
        /// </summary>
        public static ISessionFactory _Factory;
        public ISession _ActiveSession;
        public IStatelessSession _CurrentStatelessSession;
        public ClientSessionContext _ClientSessionContext;
        /// <summary>
        /// One transaction at a time, on the stateful or on the stateless session of this
        /// instance, as in RequestContext.
        /// </summary>
        public ITransaction _CurrentTransaction;

        /// <summary>
        /// Private constructor to prevent default constructor
        /// </summary>
        private WebRequestContext() : this(false)
        {

        }

        /// <summary>
        /// Constructor containing a flag that will decide whether or not to open a session or not.
        /// This should be used only in cases where there is no user logged and there is a need to get
        /// the NHibernate configuration.
        /// </summary>
        public WebRequestContext(bool openSession)
        {
            _Factory = WebSessionFactory.GetInstance().GetNHibernateFactory();

            if(openSession)
            {
                // When auditing is active only the stateful session is opened, with the audit
                // interceptor; no stateless session exists in that branch.
                if (NcServerApplication.EnableSyvaRexSystem && NcServerApplication.EnableAuditing)
                {
                    AuditLogInterceptor _AuditLog = new AuditLogInterceptor();
                    _ActiveSession = _Factory.OpenSession(_AuditLog);                    
                }
                else
                {
                    _ActiveSession = _Factory.OpenSession();
                    _CurrentStatelessSession = _Factory.OpenStatelessSession();
                }
            }
        }

        #region SessionContext Members

        public ISession CurrentSession
        {
            get { return _ActiveSession; }
            set { _ActiveSession = value; }
        }

        public IStatelessSession CurrentStatelessSession
        {
            get { return _CurrentStatelessSession; }
            set { _CurrentStatelessSession = value; }
        }

        public ISessionFactory SessionFactory
        {
            get { return _Factory; }
        }

        public ITransaction CurrentTransaction
        {
            get { return _CurrentTransaction; }
            set { _CurrentTransaction = value; }
        }

        #endregion


        #region IRequestContext methods

        public void FlushSession()
        {
            if (_ActiveSession != null && _ActiveSession.IsOpen)
            {
                _ActiveSession.Flush();
            }
        }

        /// <summary>
        /// While a transaction is pending, a second begin does nothing.
        /// </summary>
        public void BeginTransaction()
        {
            if (_CurrentTransaction == null)
            {
                _CurrentTransaction = _ActiveSession.BeginTransaction();
            }
        }

        public void BeginTransactionOnStatelessSession()
        {
            if (_CurrentTransaction == null)
            {
                _CurrentTransaction = _CurrentStatelessSession.BeginTransaction();
            }
        }

        /// <summary>
        /// The transaction is cleared only after a successful commit, so a failed commit can still
        /// be rolled back. The request handler closes the sessions afterwards.
        /// </summary>
        public void CommitTransaction()
        {
            ITransaction tx = _CurrentTransaction;
            if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
            {
                tx.Commit();
            }
            _CurrentTransaction = null;
        }

        public void CommitTransactionOnStatelessSession()
        {
            CommitTransaction();
        }

        public void RollbackTransaction()
        {
            ITransaction tx = _CurrentTransaction;
            _CurrentTransaction = null;
            if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
            {
                tx.Rollback();
            }
        }

        public void RollbackTransactionOnStatelessSession()
        {
            RollbackTransaction();
        }

        /// <summary>
        /// The configuration and factory belong to the process-wide WebSessionFactory, so only
        /// this request's sessions and transaction are dropped.
        /// </summary>
        public void ClearConfiguration()
        {
            CloseSession();
            _CurrentTransaction = null;
            _ActiveSession = null;
            _CurrentStatelessSession = null;
        }

        /// <summary>
        /// Drops and recreates the schema of the mapped classes over the connection of this
        /// request's session.
        /// </summary>
        public void CreateNewDatabaseSchema()
        {
            SchemaExport export = new SchemaExport(NHibernateConfiguration);
            export.Execute(true, true, false, _ActiveSession.Connection, Console.Out);
        }

        /// <summary>
        /// Closes the stateful session only if it is still open, then always tries the stateless
        /// one.
        /// </summary>
        public void CloseSession()
        {
            if (_ActiveSession != null && _ActiveSession.IsOpen)
            {
                _ActiveSession.Close();
            }

            CloseStatelessSession();
        }

        public void CloseStatelessSession()
        {
            if (_CurrentStatelessSession  != null )
            {
                _CurrentStatelessSession.Close();
            }
        }

        /// <summary>
        /// Goes through the factory's current-session context, not the session held by this
        /// instance.
        /// </summary>
        public ISession GetCurrentSession()
        {
            return _Factory.GetCurrentSession();
        }

        public ClientSessionContext ClientSessionContext
        {
            get { return _ClientSessionContext; }
            set { _ClientSessionContext = value; }
        }

        /// <summary>
        /// Compares dialect type names as strings, so only these exact dialect classes count, not
        /// subclasses.
        /// </summary>
        public bool IsSqlServer()
        {
            Dialect _Dialect = WebSessionFactory.GetInstance().Dialect;
            return _Dialect.ToString().Equals(typeof(NcMsSql2005Dialect).ToString()) ||
                    _Dialect.ToString().Equals(typeof(MsSql2000Dialect).ToString()) ||
                    _Dialect.ToString().Equals(typeof(NcMsSql2008Dialect).ToString());
        }

        public bool IsMsAccessDesktop()
        {
            return false;
        }

        /// <summary>
        /// Returns true if the current DB Engine is SQLServer 2005, SQLServer 2008 or Oracle
        /// </summary>
        /// <returns></returns>
        public bool IsSyvaRexCustomDialect()
        {
            Dialect _Dialect = WebSessionFactory.GetInstance().Dialect;
            return _Dialect.ToString().Equals(typeof(NcMsSql2005Dialect).ToString()) ||
                        _Dialect.ToString().Equals(typeof(NcOracleDialect).ToString()) ||
                        _Dialect.ToString().Equals(typeof(NcMsSql2008Dialect).ToString());
        }

        public Dialect Dialect
        {
            get 
            {
                return WebSessionFactory.GetInstance().Dialect;
            }
        }

        public Configuration NHibernateConfiguration
        {
            get
            {
                return WebSessionFactory.GetInstance().NHibernateConfiguration;
            }
        }

        #endregion
    }
}
