#region Using Directives

using System;
using System.IO;
using System.Reflection;
using log4net.Config;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Tool.hbm2ddl;
using IInterceptor = Castle.DynamicProxy.IInterceptor;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;


#endregion

namespace SyvaRex.Server.UnitTestInfrastructure.TestBase
{
    /// <summary>
    /// Provides support for integration testing in less startup time for each test class.
    ///  Keeps a singleton hibernate configuration and session. Also supports class scoped
    ///  transactions.
    ///  
    /// This is used for <b>FILE database</b>integration tests, integration test DB is real file (NYI !!!)
    /// </summary>
    public class FileDatabaseTestBase : IntegrationTestBase, IDisposable
    {
        #region Locals

        private static Configuration _Configuration;
        private static ISessionFactory _SessionFactory;

        protected ISession _Session;

        public static bool RemoteObjConfigured = false;
        
        #endregion

        #region Constructors

        public FileDatabaseTestBase()
        {
            this.Init();
        }

        protected void Init()
        {
            // Configure log4net documented at ['application'] root app. My default configuraiton file is
            // App.config
            XmlConfigurator.Configure();

            new ConfigurationUtils().Init();
            // Set before Reset so that the schema rebuild below targets the file database.
            NcServerApplication.UseFileDatabase = true;

            this.Reset();
        }

        protected virtual void Reset()
        {
            // Set up the context instance
            IRequestContext requestContext = SessionContext.RequestContext.GetInstance();

            // check configuration is UnitTestInfA.DB.
            string curentConnString =
                requestContext.NHibernateConfiguration.GetProperty("connection.connection_string");
            string driverName = requestContext.NHibernateConfiguration.GetProperty("connection.driver_class");

            // Check the configuration
            if (HasIntegrationDatabaseChanged(curentConnString, driverName))
            {
                // Clear the existing setup
                requestContext.ClearConfiguration();
            }

            // create database schema...
            CreateNewDatabaseSchema();
        }

        private static bool HasIntegrationDatabaseChanged(string currentConnString, IEquatable<string> driverName)
        {
            // True only for a non-empty connection string containing "memory" paired with the
            // SQLite driver, meaning an in-memory setup is still cached in the request context.
            return !String.IsNullOrEmpty(currentConnString) && currentConnString.Contains("memory") &&
                   driverName.Equals(typeof(SQLite20Driver).AssemblyQualifiedName);
        }

        public FileDatabaseTestBase(Assembly assemblyContainingMapping)
        {
            //_Configuration is temparary taken from code, where mapping assembly is given 
            if (_Configuration == null)
            {
                // Static, so this is built once per AppDomain; later instances reuse the first
                // mapping assembly's configuration and session factory, whatever assembly they
                // pass.
                _Configuration =
                    new Configuration()
                        .SetProperty("connection.release_mode", "on_close")
                        .SetProperty("dialect", typeof(SQLiteDialect).AssemblyQualifiedName)
                        .SetProperty("connection.driver_class", typeof(SQLite20Driver).AssemblyQualifiedName)
                        .SetProperty("connection.connection_string", "data source=:memory:")
                        .SetProperty("show_sql", "true") //for debug pruposes.. 
                        .AddAssembly(assemblyContainingMapping);
                  

                _SessionFactory = _Configuration.BuildSessionFactory();
            }
            _Session = _SessionFactory.OpenSession();

            
            SchemaExport exporter = new SchemaExport(_Configuration);
            exporter.SetOutputFile(string.Format("{0}\\{1}Script.ddl", AppDomain.CurrentDomain.BaseDirectory, assemblyContainingMapping.GetName()));
            // Writes the DDL script to the output file without printing it or running it against a
            // database.
            exporter.Create(false, false);
            // Runs on the session's own connection, because a new connection to ":memory:" would
            // open a separate, empty database.
            exporter.Execute(true, true, false, _Session.Connection, Console.Out);
        }

        #endregion

        /// <summary>
        /// Disposes only this instance's session; the static session factory stays alive for later
        /// test classes.
        /// </summary>
        public void Dispose()
        {
            if (_Session != null)
                _Session.Dispose();
        }

        public void CreateNewDatabaseSchema()
        {
            SessionContext.RequestContext.GetInstance().CreateNewDatabaseSchema();
        }
    }
}
