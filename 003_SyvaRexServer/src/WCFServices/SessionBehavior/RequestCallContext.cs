/*
 * Per-call data access context for the WCF service. As a call context initializer, it makes sure
 * the NHibernate session factory exists before each operation, and afterwards rolls back any open
 * transaction and closes the thread's sessions. The factory, configuration and cryptography
 * instance are static and shared by all threads. The session, stateless session, transaction and
 * client session context are ThreadStatic, so each worker thread keeps its own. Callers open a
 * transaction with BeginTransaction or its stateless variant and end it with the matching commit
 * or rollback, each of which also closes that session.
 */
using System;
using System.Configuration;
using System.Data;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using SyvaRex.Server.Common.Core.EventListeners;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.ClientSession;
using SyvaRex.Server.Data.Core.Utils;
using NHibernate;
using NHibernate.Event;
using ISession = NHibernate.ISession;
using NHibernate.JetDriver;
using NHibernate.Search.Event;

namespace SyvaRex.Server.WCFServices.SessionBehavior
{
  /// <summary>
  /// Holds the NHibernate session, transaction and client session context of the current service call.
  /// </summary>
  public class RequestCallContext : ICallContextInitializer
  {
    /// <summary>
    /// Built once by Init and shared by all threads; null until Init succeeds.
    /// </summary>
    private static ISessionFactory _SessionFactory;

    /// <summary>
    /// ThreadStatic, so each WCF worker thread sees its own session. AfterInvoke closes it after
    /// every service call; CloseSession can close it earlier.
    /// </summary>
    [ThreadStatic]
    private static ISession _Session;

    [ThreadStatic]
    private static IStatelessSession _StatelessSession;

    [ThreadStatic]
    private static ClientSessionContext _ClientSessionContext;

    /// <summary>
    /// One transaction slot per thread, shared by the ordinary and stateless variants, so only one
    /// of them can hold an open transaction at a time.
    /// </summary>
    [ThreadStatic]
    private static ITransaction _CurrentTransaction;

    protected static NHibernate.Cfg.Configuration _Configuration;

    private static Cryptography _Cryptography;

    public static DateTime LastIndexingDateTime { get; set; }

    public static Cryptography Cryptography
    {
      get
      {
        return _Cryptography;
      }
    }

    /// <summary>
    /// Opens a session on first access, without an interceptor. Unlike GetCurrentSession it does
    /// not call Init, so the factory must already exist.
    /// </summary>
    public static ISession Session
    {
      get
      {
        if (_Session == null)
        {
          _Session = _SessionFactory.OpenSession();
        }

        return _Session;
      }
    }

    public static IStatelessSession StatelessSession
    {
      get
      {
        if (_StatelessSession == null)
        {
          _StatelessSession = _SessionFactory.OpenStatelessSession();
        }

        return _StatelessSession;
      }
    }

    public static ISessionFactory SessionFactory
    {
      get
      {
        return _SessionFactory;
      }
    }

    public static ClientSessionContext ClientSessionContext
    {
      get
      {
        return _ClientSessionContext;
      }
      set
      {
        _ClientSessionContext = value;
      }
    }

    public NHibernate.Cfg.Configuration NHibernateConfiguration
    {
      get
      {
        return _Configuration;
      }
    }

    public static ITransaction CurrentTransaction
    {
      get
      {
        return _CurrentTransaction;
      }
      set
      {
        _CurrentTransaction = value;
      }
    }

    public static NHibernate.Dialect.Dialect Dialect
    {
      get
      {
        // Resolves the dialect from the configuration properties on every access, which needs a
        // configuration set by a successful Init.
        return NHibernate.Dialect.Dialect.GetDialect(_Configuration.Properties);
      }
    }

    /// <summary>
    /// Reuses the thread's stored session. When there is none, it builds the factory if needed,
    /// then opens and stores a session, with the interceptor when one is given.
    /// </summary>
    private static ISession GetCurrentSession(IInterceptor interceptor)
    {
      ISession session = _Session;

      if (session == null)
      {
        if (_SessionFactory == null)
        {
          Init();
        }

        session = interceptor != null ? _SessionFactory.OpenSession(interceptor) : _SessionFactory.OpenSession();
        _Session = session;
      }
      else if (!session.IsOpen)
      {
        session = interceptor != null ? _SessionFactory.OpenSession(interceptor) : _SessionFactory.OpenSession();
      }

      return session;
    }

    private static IStatelessSession GetCurrentStatelessSession(IInterceptor interceptor)
    {
      IStatelessSession statelessSession = _StatelessSession;

      if (statelessSession == null)
      {
        if (_SessionFactory == null)
        {
          Init();
        }

        statelessSession = _SessionFactory.OpenStatelessSession();
        _StatelessSession = statelessSession;
      }
      else
      {
        statelessSession = _SessionFactory.OpenStatelessSession();
      }

      return statelessSession;
    }

    /// <summary>
    /// Configures cryptography and builds the NHibernate session factory once.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static void Init()
    {
      // Once the factory exists, later calls, such as the one before every operation, return here.
      // Synchronized locks the method, so two threads cannot build factories at the same time.
      if (_SessionFactory != null)
      {
        return;
      }

      _Cryptography = Cryptography.GetInstance();
      // The key file paths come from the PrivateKeyFile and SessionKeyFile app settings. This step
      // runs again on a later Init if the factory build below fails, since the factory then stays
      // null.
      _Cryptography.ConfigurePrivateAndSessionProviders(ConfigurationManager.AppSettings.Get("PrivateKeyFile"), ConfigurationManager.AppSettings.Get("SessionKeyFile"));

      // Assigned again only after BuildSessionFactory succeeds, so a failed build leaves the
      // configuration null.
      _Configuration = null;

      try
      {
        NHibernate.Cfg.Configuration configuration = new NHibernate.Cfg.Configuration();
        configuration.AddAssembly("SyvaRex.Server");

        string userDefinedModule = ConfigurationManager.AppSettings.Get("WCFUserDefinedModule");

        // An optional extra mapping assembly named by WCFUserDefinedModule; a missing or empty
        // value skips it.
        if (userDefinedModule != null && !"".Equals(userDefinedModule))
        {
          configuration.AddAssembly(userDefinedModule);
        }

        // The same full-text index listener type is registered for delete, insert and update, each
        // as its own instance.
        configuration.SetListener(ListenerType.PostDelete, new FullTextIndexEventListener());
        configuration.SetListener(ListenerType.PostInsert, new FullTextIndexEventListener());
        configuration.SetListener(ListenerType.PostUpdate, new FullTextIndexEventListener());

        _SessionFactory = configuration.BuildSessionFactory();
        _Configuration = configuration;
      }
      catch (Exception ex)
      {
        throw new Exception("Could not intialize Hibernate session factory. " + ex.Message);
      }
    }

    object ICallContextInitializer.BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
    {
      // Returns no correlation state, so AfterInvoke receives null.
      Init();
      return null;
    }

    /// <summary>
    /// Rolls back a transaction the operation left open and closes the thread's sessions, so the
    /// next call on this thread starts clean.
    /// </summary>
    void ICallContextInitializer.AfterInvoke(object state)
    {
      try
      {
        if (_CurrentTransaction != null)
        {
          RollbackTransaction();
        }
      }
      finally
      {
        CloseSession();
        CloseStatelessSession();
      }
    }

    public static void CloseSession()
    {
      IDbConnection connection = null;
      // The field is cleared before closing, so even if Close throws, the thread opens a fresh
      // session next time.
      ISession session = _Session;
      _Session = null;

      if (session != null)
      {
        // Close returns a connection or null; a returned connection is closed as well.
        connection = session.Close();
      }

      if (connection != null)
      {
        connection.Close();
      }
    }

    /// <summary>
    /// Same clear-then-close order as CloseSession, with no connection to release.
    /// </summary>
    public static void CloseStatelessSession()
    {
      IStatelessSession statelessSession = _StatelessSession;
      _StatelessSession = null;

      if (statelessSession != null)
      {
        statelessSession.Close();
      }
    }

    public static void RollbackTransaction()
    {
      ITransaction transaction = _CurrentTransaction;

      try
      {
        try
        {
          // Cleared before rolling back, so a failed rollback does not leave the transaction in
          // the slot. The finally block closes the session either way.
          _CurrentTransaction = null;

          // Transactions already committed or rolled back are skipped, so a second rollback call
          // has no further effect on the transaction.
          if (transaction != null && !transaction.WasCommitted && !transaction.WasRolledBack)
          {
            transaction.Rollback();
          }
        }
        catch (HibernateException ex)
        {
          throw new ApplicationException("Transaction could not be rolledback. " + ex);
        }
      }
      finally
      {
        CloseSession();
      }
    }

    public static void RollbackTransactionOnStatelessSession()
    {
      ITransaction transaction = _CurrentTransaction;

      try
      {
        try
        {
          _CurrentTransaction = null;

          if (transaction != null && !transaction.WasCommitted && !transaction.WasRolledBack)
          {
            transaction.Rollback();
          }
        }
        catch (HibernateException ex)
        {
          throw new ApplicationException("Transaction could not be rolledback. " + ex);
        }
      }
      finally
      {
        CloseStatelessSession();
      }
    }

    public static void BeginTransaction()
    {
      ITransaction transaction = _CurrentTransaction;

      try
      {
        // Does nothing when this thread already has a transaction, so nested begins share the
        // outer one, and the first commit or rollback ends it for all.
        if (transaction == null)
        {
          if (_Session == null)
          {
            // The audit interceptor is attached only when both application flags are on and the
            // session is new. A session opened earlier through the Session property is used as is.
            if (NcServerApplication.EnableSyvaRexSystem && NcServerApplication.EnableAuditing)
            {
              AuditLogInterceptor interceptor = new AuditLogInterceptor();
              _Session = GetCurrentSession(interceptor);
            }
            else
            {
              _Session = GetCurrentSession(null);
            }
          }

          transaction = _Session.BeginTransaction();
          _CurrentTransaction = transaction;
        }
      }
      catch (HibernateException ex)
      {
        throw new ApplicationException("Transaction could not be started. " + ex);
      }
    }

    public static void BeginTransactionOnStatelessSession()
    {
      ITransaction transaction = _CurrentTransaction;

      try
      {
        if (transaction == null)
        {
          // Mirrors BeginTransaction for the stateless session, storing the transaction in the
          // same slot.
          if (_StatelessSession == null)
          {
            if (NcServerApplication.EnableSyvaRexSystem && NcServerApplication.EnableAuditing)
            {
              AuditLogInterceptor interceptor = new AuditLogInterceptor();
              _StatelessSession = GetCurrentStatelessSession(interceptor);
            }
            else
            {
              _StatelessSession = GetCurrentStatelessSession(null);
            }
          }

          transaction = _StatelessSession.BeginTransaction();
          _CurrentTransaction = transaction;
        }
      }
      catch (HibernateException ex)
      {
        throw new ApplicationException("Transaction could not be started. " + ex);
      }
    }

    public static void CommitTransaction()
    {
      ITransaction transaction = _CurrentTransaction;

      try
      {
        try
        {
          if (transaction != null && !transaction.WasCommitted && !transaction.WasRolledBack)
          {
            transaction.Commit();
          }

          // Cleared only after a successful commit. If Commit throws, the slot still holds the
          // transaction, so RollbackTransaction rolls it back and closes the session, and the
          // CloseSession in the finally block then finds no session and does nothing.
          _CurrentTransaction = null;
        }
        catch (HibernateException ex)
        {
          RollbackTransaction();
          throw new ApplicationException("Transaction could not be commited. " + ex);
        }
      }
      finally
      {
        CloseSession();
      }
    }

    /// <summary>
    /// Same sequence as CommitTransaction, but the stateless session is the one rolled back on
    /// failure and closed at the end.
    /// </summary>
    public static void CommitTransactionOnStatelessSession()
    {
      ITransaction transaction = _CurrentTransaction;

      try
      {
        try
        {
          if (transaction != null && !transaction.WasCommitted && !transaction.WasRolledBack)
          {
            transaction.Commit();
          }

          _CurrentTransaction = null;
        }
        catch (HibernateException ex)
        {
          RollbackTransactionOnStatelessSession();
          throw new ApplicationException("Transaction could not be commited. " + ex);
        }
      }
      finally
      {
        CloseStatelessSession();
      }
    }

    /// <summary>
    /// Compares the current dialect's string with the names of the two Nc SQL Server dialect types
    /// and MsSql2000Dialect.
    /// </summary>
    public static bool IsSqlServer()
    {
      NHibernate.Dialect.Dialect dialect = Dialect;

      return dialect.ToString().Equals(typeof(NcMsSql2005Dialect).ToString())
        || dialect.ToString().Equals(typeof(NHibernate.Dialect.MsSql2000Dialect).ToString())
        || dialect.ToString().Equals(typeof(NcMsSql2008Dialect).ToString());
    }

    /// <summary>
    /// JetDialect is the NHibernate dialect for Access (Jet) databases.
    /// </summary>
    public static bool IsMsAccessDesktop()
    {
      NHibernate.Dialect.Dialect dialect = Dialect;

      return dialect.ToString().Equals(typeof(JetDialect).ToString());
    }

    /// <summary>
    /// Custom means the Nc dialects for SQL Server 2005, SQL Server 2008 and Oracle.
    /// MsSql2000Dialect counts as SQL Server above but is not among these.
    /// </summary>
    public static bool IsSyvaRexCustomDialect()
    {
      NHibernate.Dialect.Dialect dialect = Dialect;

      return dialect.ToString().Equals(typeof(NcMsSql2005Dialect).ToString())
        || dialect.ToString().Equals(typeof(NcOracleDialect).ToString())
        || dialect.ToString().Equals(typeof(NcMsSql2008Dialect).ToString());
    }
  }
}
