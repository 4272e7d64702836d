/*
 * Keeps one process-wide NHibernate session factory and configuration, which GetInstance builds
 * once with one of three initialisers: SQLite in memory, SQLite in a temp file, or the configured
 * database. Callers take the singleton, call BeginTransaction, work through CurrentSession, and
 * finish with CommitTransaction or RollbackTransaction, both of which close the thread's session.
 * The stateless-session methods follow the same pattern. Session and transaction fields are
 * thread-static, so each thread sees only its own, while the factory, configuration and
 * credentials are shared by all threads. ClearConfiguration and CreateNewDatabaseSchema reset or
 * rebuild that shared state.
 */
using System;
using System.IO;
using System.Reflection;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.ClientSession;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Metadata;
using NHibernate.Search.Event;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Driver;
using NHibernate.Dialect;
using log4net;
using SyvaRex.Server.Data.Core.Utils;
using NHibernate.Engine;
using NHibernate.JetDriver;
using System.Configuration;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using System.Web;
using SyvaRex.Server.Common.Core.EventListeners;
using SyvaRex.Server.Data;
using Configuration = NHibernate.Cfg.Configuration;
using Environment = System.Environment;

namespace SyvaRex.Server.Services.SystemRemote.SessionContext
{
	/// <summary>
	/// Instances of this class contain information about current context of operation. 
	/// These include information about logged in User, current session and configuration settings that are provided in configuration files.
	/// </summary>
	public class RequestContext : IRequestContext
	{
		/// <summary>
		/// Singleton returned by GetInstance; SetTestingInstance can replace it, and
		/// ClearConfiguration or a failed initialisation sets it back to null.
		/// </summary>
		protected static IRequestContext _Instance = null;

		/// <summary>
		/// Stays null until a factory has been built successfully.
		/// </summary>
		protected static Configuration _Configuration;
		protected static ISessionFactory _SessionFactory;
		/// <summary>
		/// Thread-static: every thread has its own client session context, session, stateless
		/// session and transaction, while the static fields above are shared.
		/// </summary>
		[ThreadStatic]
		public static ClientSessionContext _ClientSessionContext;
		[ThreadStatic]
		public static ISession _CurrentSession = null;
		[ThreadStatic]
		public static IStatelessSession _CurrentStatelessSession = null;
		[ThreadStatic]
		public static ITransaction _CurrentTransaction = null;
		private static readonly ILog Log = LogManager.GetLogger(typeof(RequestContext));

		/// <summary>
		/// Roaming application data folder, substituted for %APPDATA% in connection strings.
		/// </summary>
		private static readonly string UserProfileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

		/// <summary>
		/// Name of the cached serialized configuration, kept in the directory given by
		/// APP_CONFIG_PATH.
		/// </summary>
		private const string SerializedConfiguration = "configurtion.serialized";
		/// <summary>
		/// Set by GetInstance(username, password) and formatted into the connection string as {0}
		/// and {1}; shared by all threads.
		/// </summary>
		private static string _Password;
		private static string _Username;
		private static string _FileDatabasePath;
		/// <summary>
		/// Set by CreateNewDatabaseSchema and consumed by the next GetInstance call.
		/// </summary>
		private static bool _ExportNewSchema = false;

		#region Constructors

		public RequestContext() { }

		#endregion

		/// <summary>
		/// Once a test instance is installed, _Instance is no longer null, so GetInstance returns
		/// it without initialising anything.
		/// </summary>
		public static void SetTestingInstance(IRequestContext newInstance)
		{
			_Instance = newInstance;
		}


		#region GetInstance

		/// <summary>
		/// Getter of singleton object
		/// </summary>
		/// <returns>Singleton object</returns>
		public static IRequestContext GetInstance()
		{
			// When the server factory is null, no instance is created and whatever _Instance
			// already holds, possibly null, is returned.
			AXServerFactory serverFactory = AXServerFactory.GetInstance();
			if (serverFactory != null)
			{
				if (_Instance == null)
				{

					// Assigned before initialisation; the catch below clears it again so a later
					// call retries from scratch.
					_Instance = new RequestContext();

					try
					{
						// Only one initialiser runs: in-memory SQLite takes precedence over the
						// file database, which takes precedence over the configured database.
						if (NcServerApplication.UseInMemoryDatabase)
						{
							InitInMemory();
						}
						else if (NcServerApplication.UseFileDatabase)
						{
							InitFileDatabase();
						}
						else
						{
							Init();
						}

					}
					catch (Exception e)
					{
						Log.Info(e);
						_Instance = null;
						// The wrapper carries the inner message and stack trace only as text, not
						// as an InnerException.
						throw new Exception("RequestContext GetInstance error. " + e.Message +
							" Here are the details: " + e.StackTrace);
					}
				}


			}

			if (_ExportNewSchema)
			{
				// The flag is cleared before exporting because CreateNewSessionBySchemaExport
				// calls GetInstance again, which would otherwise repeat the export.
				_ExportNewSchema = false;
				CreateNewSessionBySchemaExport();
			}

			return _Instance;
		}

		/// <summary>
		/// Store credentials before the first initialisation, because Init reads them when it
		/// builds the connection string; changing them later does not affect the existing factory.
		/// </summary>
		public static IRequestContext GetInstance(string username, string password)
		{
			_Username = username;
			_Password = password;

			return GetInstance();
		}

		#endregion

		public ClientSessionContext ClientSessionContext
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
		public ISession CurrentSession
		{
			get
			{
				// Opened lazily on first access in each thread; the audit interceptor is used only
				// when both the system switch and the auditing switch are on.
				if (_CurrentSession == null)
				{
					if (NcServerApplication.EnableSyvaRexSystem && NcServerApplication.EnableAuditing)
					{
						AuditLogInterceptor auditInterceptor = new AuditLogInterceptor();
						_CurrentSession = GetCurrentSession(auditInterceptor);
					}
					else
					{
						_CurrentSession = GetCurrentSession(null);
					}

				}
				return _CurrentSession;
			}

			set { _CurrentSession = value; }
		}

		public IStatelessSession CurrentStatelessSession
		{
			get
			{
				if (_CurrentStatelessSession == null)
				{

					_CurrentStatelessSession = GetCurrentStatelessSession(null);

				}
				return _CurrentStatelessSession;
			}

			set { _CurrentStatelessSession = value; }
		}

		private static IStatelessSession GetCurrentStatelessSession(IInterceptor interceptor)
		{
			IStatelessSession session = _CurrentStatelessSession;

			if (session != null)
			{
				session = _SessionFactory.OpenStatelessSession();
			}
			else
			{
				// Init is the fallback when no factory exists; it always targets the configured
				// database, never the SQLite initialisers.
				if (_SessionFactory == null)
				{
					Init();
				}

				session = _SessionFactory.OpenStatelessSession();
				_CurrentStatelessSession = session;
			}



			return session;
		}

		/// <summary>
		/// Returns the thread's stored session, or opens one with the given interceptor and stores
		/// it when none exists.
		/// </summary>
		private static ISession GetCurrentSession(IInterceptor interceptor)
		{
			ISession session = _CurrentSession;

			if (session == null)
			{
				if (_SessionFactory == null)
				{
					Init();
				}

				// if no interceptor is supplied at session open ins specified in NHibernate.Cfg.Configuration SetInterceptor() methid is used
				session = (interceptor != null ? _SessionFactory.OpenSession(interceptor) : _SessionFactory.OpenSession());
				_CurrentSession = session;
			}
			else if (!session.IsOpen)
			{
				session = (interceptor != null ? _SessionFactory.OpenSession(interceptor) : _SessionFactory.OpenSession());
			}

			return session;
		}

		/// <summary>
		/// Builds a connection string for arbitrary credentials from the entry named after this
		/// machine, without touching the shared factory.
		/// </summary>
		public static string GetConnectionString(string username, string password)
		{
			Configuration conf = new Configuration();
			conf.SetProperty("connection.connection_string_name", Environment.MachineName);
			return GetConnectionString(conf, username, password);
		}


		#region Init

		/// <summary>
		/// Synchronized locks on the type, so concurrent first calls build only one factory; the
		/// null check lets later callers return at once.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private static void Init()
		{
			if (_SessionFactory != null)
			{
				return;
			}
			_Configuration = null;

			try
			{
				HttpContext context = HttpContext.Current;


				string serviceSourceAssemblyName;
				string loadFromFile = ConfigurationManager.AppSettings.Get("TryToLoadFromFileWhenDesktopApplication");

				Configuration conf = null;
				// When TryToLoadFromFileWhenDesktopApplication is true, the cached serialized
				// configuration is tried first; a null result means there is no usable cache.
				if (loadFromFile != null && Convert.ToBoolean(loadFromFile))
				{
					conf = LoadConfigurationFromFile();
				}

				if (conf == null)
				{
					conf = new Configuration();
					// The connection string entry is looked up by this machine's name, so the
					// config file needs a connectionStrings entry named after each host.
					conf.SetProperty("connection.connection_string_name", Environment.MachineName);
					conf = GetConfiguration(conf, out serviceSourceAssemblyName);

					if (loadFromFile != null && Convert.ToBoolean(loadFromFile))
					{
						// The cache is written before the connection string is set, so credentials
						// never reach the file and the string is rebuilt on every start.
						SaveConfigurationToFile(conf);
					}
				}

				string connectionString = GetConnectionString(conf);


				conf.SetProperty("connection.connection_string", connectionString);

				// Replaces the delete listeners with the custom one; the full-text index listeners
				// below keep the search index in step after each delete, insert and update.
				conf.EventListeners.DeleteEventListeners = new[] { new NcDeleteEventListener() };

				conf.SetListener(NHibernate.Event.ListenerType.PostDelete, new FullTextIndexEventListener());
				conf.SetListener(NHibernate.Event.ListenerType.PostInsert, new FullTextIndexEventListener());
				conf.SetListener(NHibernate.Event.ListenerType.PostUpdate, new FullTextIndexEventListener());

				_SessionFactory = conf.BuildSessionFactory();
				// Configuration is published only after the factory builds, so a failure leaves
				// both fields null and the next call retries.
				_Configuration = conf;
			}
			catch (Exception exc)
			{
				// Logs up to three levels of inner exceptions, then rethrows the original
				// exception with its stack intact.
				Exception innerException = exc.InnerException;
				if (innerException != null)
				{
					Log.Error(string.Format("{0} {1}", innerException.Message, innerException.StackTrace));
					Exception innerException1 = innerException.InnerException;
					if (innerException1 != null)
					{
						Log.Error(string.Format("{0} {1}", innerException1.Message, innerException1.StackTrace));
						Exception innerException2 = innerException1.InnerException;
						if (innerException2 != null)
							Log.Error(string.Format("{0} {1}", innerException2.Message, innerException2.StackTrace));
					}
				}
				Log.Error(exc.StackTrace);
				throw;
			}
		}
		#endregion

		/// <summary>
		/// The cache is valid only when it is newer than both the calling assembly and the
		/// application config file, so rebuilding or editing either one forces a fresh
		/// configuration.
		/// </summary>
		private static bool IsConfigurationFileValid
		{
			get
			{
				Assembly assembly = Assembly.GetCallingAssembly();

				if (assembly.Location == null)
				{
					return false;
				}

				string appPath = AppDomain.CurrentDomain.GetData("APP_CONFIG_PATH") as String;

				FileInfo file = new FileInfo(appPath + "\\" + SerializedConfiguration);
				FileInfo assemblyFile = new FileInfo(assembly.Location);
				string configFileLocation = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE") as String;
				FileInfo configFile = new FileInfo(configFileLocation);

				// A missing cache file reports the earliest possible file time, so it fails this
				// check.
				if (file.LastWriteTime < assemblyFile.LastWriteTime)
				{
					return false;
				}

				if (file.LastWriteTime < configFile.LastWriteTime)
				{
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// FileMode.Create overwrites any earlier cache; BinaryFormatter requires the Configuration
		/// graph to be serializable.
		/// </summary>
		private static void SaveConfigurationToFile(Configuration configuration)
		{
			string appPath = AppDomain.CurrentDomain.GetData("APP_CONFIG_PATH") as string;

			using (FileStream stream = File.Open(appPath + "\\" + SerializedConfiguration, FileMode.Create))
			{
				BinaryFormatter bin = new BinaryFormatter();
				bin.Serialize(stream, configuration);
			}
		}

		private static Configuration LoadConfigurationFromFile()
		{
			if (!IsConfigurationFileValid)
			{
				return null;
			}

			try
			{
				string appPath = AppDomain.CurrentDomain.GetData("APP_CONFIG_PATH") as string;
				using (FileStream stream = File.Open(appPath + "\\" + SerializedConfiguration, FileMode.Open))
				{
					BinaryFormatter bin = new BinaryFormatter();
					// Any read error, or an object of another type, yields null, and Init then
					// builds the configuration afresh.
					return bin.Deserialize(stream) as Configuration;
				}
			}
			catch (Exception)
			{

				return null;
			}


		}


		public Configuration NHibernateConfiguration
		{
			get { return _Configuration; }
		}




		protected static string GetConnectionString(Configuration conf)
		{
			return GetConnectionString(conf, _Username, _Password);
		}

		/// <summary>
		/// Takes connection.connection_string if it is present, otherwise the named entry from the
		/// application config, then expands %APPDATA% and formats in the credentials:
		/// "User={0};Pwd={1}" with ("u", "p") becomes "User=u;Pwd=p".
		/// </summary>
		protected static string GetConnectionString(Configuration conf, string username, string password)
		{
			string connectionString;

			if (conf.Properties.ContainsKey("connection.connection_string"))
			{
				connectionString = conf.Properties["connection.connection_string"];
			}
			else
			{
				string connectionStringName = conf.Properties["connection.connection_string_name"];
				ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionStringName];
				connectionString = settings != null ? settings.ToString() : null;
			}

			if (connectionString == null)
			{
				throw new ApplicationException("The connection string in configuration file is not set. "
					+ "Please check for NHibernate documentation how to set the connection_string property.");
			}

			if (connectionString.Contains("%APPDATA%"))
			{
				connectionString = connectionString.Replace("%APPDATA%", UserProfileDirectory);
			}


			// Literal braces in the stored string must be doubled, or string.Format throws
			// FormatException; null credentials format as empty text.
			connectionString = string.Format(connectionString, username, password);

			return connectionString;
		}

		/// <summary>
		/// Clears the thread's field before closing, so the next CurrentSession access opens a
		/// fresh session even if Close throws; a connection returned by Close is closed too.
		/// </summary>
		public void CloseSession()
		{
			IDbConnection connection = null;
			ISession session = _CurrentSession;
			_CurrentSession = null;

			if (session != null)
			{
				connection = session.Close();
			}

			if (connection != null)
			{
				connection.Close();
			}
		}

		public void CloseStatelessSession()
		{
			IStatelessSession session = _CurrentStatelessSession;
			_CurrentStatelessSession = null;

			if (session != null)
			{

				session.Close();


			}

		}

		/// <summary>
		/// Clears the thread's transaction first, rolls back only a transaction that is still
		/// active, and always closes the thread's session, even when rollback fails and is rethrown
		/// as ApplicationException.
		/// </summary>
		public void RollbackTransaction()
		{
			ITransaction tx = _CurrentTransaction;

			try
			{
				_CurrentTransaction = null;
				if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
				{
					tx.Rollback();
				}
			}
			catch (HibernateException ex)
			{
				throw new ApplicationException("Transaction could not be rolledback. " + ex);
			}
			finally
			{
				CloseSession();

			}
		}

		public void RollbackTransactionOnStatelessSession()
		{
			ITransaction tx = _CurrentTransaction;

			try
			{
				_CurrentTransaction = null;

				if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
				{
					tx.Rollback();
				}

			}
			catch (HibernateException ex)
			{
				throw new ApplicationException("Transaction could not be rolledback. " + ex);
			}
			finally
			{
				CloseStatelessSession();


			}
		}

		/// <summary>
		/// Does nothing when the thread already has a transaction; that field is shared with the
		/// normal-session methods, so a thread holds at most one transaction of either kind.
		/// </summary>
		public void BeginTransactionOnStatelessSession()
		{

			ITransaction tx = _CurrentTransaction;
			try
			{
				if (tx == null)
				{
					if (_CurrentStatelessSession == null)
					{
						if (NcServerApplication.EnableSyvaRexSystem && NcServerApplication.EnableAuditing)
						{
							AuditLogInterceptor auditInterceptor = new AuditLogInterceptor();
							_CurrentStatelessSession = GetCurrentStatelessSession(auditInterceptor);


						}
						else
						{
							_CurrentStatelessSession = GetCurrentStatelessSession(null);

						}
					}
					tx = _CurrentStatelessSession.BeginTransaction();
					_CurrentTransaction = tx;
				}
			}
			catch (HibernateException ex)
			{
				throw new ApplicationException("Transaction could not be started. " + ex);
			}
		}

		/// <summary>
		/// Opens the thread's session if needed and starts a transaction on it; a second call
		/// before commit or rollback reuses the existing transaction.
		/// </summary>
		public void BeginTransaction()
		{

			ITransaction tx = _CurrentTransaction;
			try
			{
				if (tx == null)
				{
					if (_CurrentSession == null)
					{
						if (NcServerApplication.EnableSyvaRexSystem && NcServerApplication.EnableAuditing)
						{
							AuditLogInterceptor auditInterceptor = new AuditLogInterceptor();
							_CurrentSession = GetCurrentSession(auditInterceptor);


						}
						else
						{
							_CurrentSession = GetCurrentSession(null);

						}
					}
					tx = _CurrentSession.BeginTransaction();
					_CurrentTransaction = tx;
				}
			}
			catch (HibernateException ex)
			{
				throw new ApplicationException("Transaction could not be started. " + ex);
			}
		}

		public void CommitTransactionOnStatelessSession()
		{
			ITransaction tx = _CurrentTransaction;

			try
			{
				if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
				{
					tx.Commit();
				}

				_CurrentTransaction = null;
			}
			catch (HibernateException ex)
			{
				RollbackTransactionOnStatelessSession();

				throw new ApplicationException("Transaction could not be commited. " + ex);
			}
			finally
			{
				CloseStatelessSession();

			}
		}

		/// <summary>
		/// On a HibernateException from Commit, it calls RollbackTransaction, which clears the
		/// transaction and closes the session, then throws; the finally block closes again, which
		/// is harmless because the session field is already null.
		/// </summary>
		public void CommitTransaction()
		{

			ITransaction tx = _CurrentTransaction;
			try
			{
				if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
				{
					tx.Commit();
				}

				// Cleared here only after a successful commit; on failure, RollbackTransaction
				// clears it.
				_CurrentTransaction = null;
			}
			catch (HibernateException ex)
			{
				RollbackTransaction();


				throw new ApplicationException("Transaction could not be commited. " + ex);
			}
			finally
			{
				CloseSession();

			}
		}

		/// <summary>
		/// Flushes the thread's session when one is open; no session is opened for it.
		/// </summary>
		public void FlushSession()
		{
			if (_CurrentSession != null && _CurrentSession.IsOpen)
			{
				_CurrentSession.Flush();
			}
		}

		public ITransaction CurrentTransaction
		{
			get { return _CurrentTransaction; }
			set { _CurrentTransaction = value; }
		}

		/// <summary>
		/// Compares the dialect's string form with each listed type's name, so a dialect type not
		/// in the list counts as not SQL Server.
		/// </summary>
		public bool IsSqlServer()
		{
			NHibernate.Dialect.Dialect dialect = Dialect;
			return dialect.ToString().Equals(typeof(NcMsSql2005Dialect).ToString())
				|| dialect.ToString().Equals(typeof(MsSql2000Dialect).ToString())
				|| dialect.ToString().Equals(typeof(MsSql2005Dialect).ToString())
				|| dialect.ToString().Equals(typeof(MsSql2008Dialect).ToString())
				|| dialect.ToString().Equals(typeof(NcMsSql2008Dialect).ToString());
		}

		public bool IsMsAccessDesktop()
		{
			NHibernate.Dialect.Dialect dialect = Dialect;
			return dialect.ToString().Equals(typeof(JetDialect).ToString());
		}

		public bool IsSyvaRexCustomDialect()
		{
			NHibernate.Dialect.Dialect dialect = Dialect;
			return dialect.ToString().Equals(typeof(NcMsSql2005Dialect).ToString())
				|| dialect.ToString().Equals(typeof(NcOracleDialect).ToString()) || dialect.ToString().Equals(typeof(NcMsSql2008Dialect).ToString());
		}

		public ISessionFactory SessionFactory
		{
			get { return _SessionFactory; }
		}

		/// <summary>
		/// Built anew from the configuration properties on every access; throws
		/// NullReferenceException while _Configuration is still null.
		/// </summary>
		public NHibernate.Dialect.Dialect Dialect
		{
			get { return NHibernate.Dialect.Dialect.GetDialect(_Configuration.Properties); }
		}

		#region SQL lite init

		/// <summary>
		/// An in-memory SQLite database exists only as long as its connection.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private static void InitInMemory()
		{
			InitTestDatabase("data source=:memory:");
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private static void InitTestDatabase(string connectionString)
		{

			if (_SessionFactory != null)
			{
				return;
			}

			_Configuration = null;
			try
			{
				string serviceSourceAssemblyName;

				Configuration conf = new Configuration();
				conf.SetProperty("connection.connection_string_name", Environment.MachineName);
				conf = GetConfiguration(conf, out serviceSourceAssemblyName);
				// The on_close release mode keeps one connection for the session's whole life,
				// which an in-memory SQLite database needs to keep its tables; dialect and driver
				// are forced to SQLite whatever the config says.
				conf.SetProperty("connection.release_mode", "on_close")
					.SetProperty("dialect", typeof(SQLiteDialect).AssemblyQualifiedName)
					.SetProperty("connection.driver_class", typeof(SQLite20Driver).AssemblyQualifiedName)
					.SetProperty("connection.connection_string", connectionString)
					.SetProperty("show_sql", "true");
				// Unlike Init, no full-text index listeners are registered for the SQLite
				// databases.
				conf.EventListeners.DeleteEventListeners = (new[] { new NcDeleteEventListener() });

				_SessionFactory = conf.BuildSessionFactory();
				_Configuration = conf;

				if (NcServerApplication.CreateDdlScriptFile)
				{
					SchemaExport export = new SchemaExport(_Configuration);

					// With no user module, the script is written to the base directory as
					// SyvaRex.ServerScript.ddl; Create(false, false) neither echoes it to the
					// console nor runs it.
					export.SetOutputFile(
						String.Format("{0}\\{1}Script.ddl", AppDomain.CurrentDomain.BaseDirectory, serviceSourceAssemblyName));
					export.Create(false, false);

				}
			}

			catch (Exception e)
			{
				Console.WriteLine(e);
				throw new Exception("Could not intialize Hibernate session factory. " + e.Message);
			}
		}

		/// <summary>
		/// Adds mappings from SyvaRex.Server when the system is enabled, and from the
		/// UserDefinedModule assembly when that setting is non-empty; the out name is the user
		/// module if one is given, else SyvaRex.Server even when that assembly was not added.
		/// </summary>
		private static Configuration GetConfiguration(Configuration conf, out string assemblyNameToExport)
		{
			assemblyNameToExport = "SyvaRex.Server";
			if (NcServerApplication.EnableSyvaRexSystem)
			{
				// for syvarex schema creation                               
				conf.AddAssembly("SyvaRex.Server");
			}

			string assemblyName = ConfigurationManager.AppSettings.Get("UserDefinedModule");
			if (assemblyName != null && !"".Equals(assemblyName))
			{
				assemblyNameToExport = assemblyName;
				conf.AddAssembly(assemblyNameToExport);
			}
			return conf;
		}

		private static void CreateNewSessionBySchemaExport()
		{
			ISession session = GetInstance().CurrentSession;

			SchemaExport export = new SchemaExport(_Configuration);
			// Prints the DDL and runs it on the session's own connection, which for in-memory
			// SQLite is the only connection that sees that database.
			export.Execute(true, true, false, session.Connection, Console.Out);
		}
		#endregion

		#region FileDatabase

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private static void InitFileDatabase()
		{

			string connectionString = "Data Source={0};New=True;UTF8Encoding=True;Version=3";
			// GetTempFileName creates an empty file; it is deleted so that SQLite, with New=True,
			// creates the database itself at that path.
			string tempDbFile = Path.GetTempFileName();
			_FileDatabasePath = tempDbFile;

			connectionString = string.Format(connectionString, tempDbFile);

			File.Delete(tempDbFile);
			// Only makes sure the directory exists; SQLite creates the file when the database is
			// first opened.
			CreateDatabase(_FileDatabasePath);
			InitTestDatabase(connectionString);

		}


		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static void CreateDatabase(string path)
		{
			string directoryPath = Path.GetDirectoryName(path);
			if (!Directory.Exists(directoryPath))
				Directory.CreateDirectory(directoryPath);

		}

		#endregion


		/// <summary>
		/// Closes only the calling thread's session, deletes the temp database file if one was
		/// made, and drops the factory and singleton so the next GetInstance initialises from
		/// scratch.
		/// </summary>
		public void ClearConfiguration()
		{
			DestroySession();

			if (File.Exists(_FileDatabasePath))
			{
				File.Delete(_FileDatabasePath);
			}

			_SessionFactory = null;
			_Instance = null;
		}

		/// <summary>
		/// Closes this thread's session and sets the export flag; the schema is rebuilt on the next
		/// GetInstance call from any thread.
		/// </summary>
		public void CreateNewDatabaseSchema()
		{
			DestroySession();
			_ExportNewSchema = true;
		}

		/// <summary>
		/// Closes and clears only the normal session; the stateless session and transaction fields
		/// are left as they are.
		/// </summary>
		private void DestroySession()
		{
			if (CurrentSession.IsOpen)
			{
				CurrentSession.Close();
			}

			CurrentSession = null;
		}

	}
}
