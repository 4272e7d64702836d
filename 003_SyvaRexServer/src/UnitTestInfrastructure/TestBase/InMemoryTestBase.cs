/*
 * Sets up an in-memory SQLite database for tests through NHibernate. The parameterless and
 * config-file constructors go through Init, which loads the configuration, flags in-memory use and
 * rebuilds the schema via the request context. The assembly constructor instead builds a static
 * configuration and session factory once, then opens its own session and exports the schema onto
 * that session's connection. Dispose closes only the instance's session; the static factory is
 * shared.
 */
using System;
using System.Reflection;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using ISession = NHibernate.ISession;

namespace SyvaRex.Server.UnitTestInfrastructure.TestBase
{
    public class InMemoryTestBase : IntegrationTestBase, IDisposable
    {
        private const string ConnString = "data source=:memory:";
        private readonly string _ConfigFileName;

        private static Configuration _Configuration;
        protected static NHibernate.ISessionFactory _SessionFactory;
        protected ISession _Session;

        public InMemoryTestBase(string configFileName)
        {
            _ConfigFileName = configFileName;
            Init();
        }

        /// <summary>
        /// _ConfigFileName stays null here, so the configuration keeps its default file.
        /// </summary>
        public InMemoryTestBase()
        {
            Init();
        }

        public InMemoryTestBase(Assembly assemblyContainingMapping)
        {
            // Built once per process and reused by later instances, even ones given a different
            // mapping assembly.
            if (_Configuration == null)
            {
                // With on_close release, the session keeps one connection open, and an SQLite
                // :memory: database lasts only as long as its connection.
                _Configuration = new Configuration()
                    .SetProperty("connection.release_mode", "on_close")
                    .SetProperty("dialect", typeof(SQLiteDialect).AssemblyQualifiedName)
                    .SetProperty("connection.driver_class", typeof(SQLite20Driver).AssemblyQualifiedName)
                    .SetProperty("connection.connection_string", ConnString)
                    .SetProperty("show_sql", "true")
                    .AddAssembly(assemblyContainingMapping);

                _SessionFactory = _Configuration.BuildSessionFactory();

            }
            _Session = _SessionFactory.OpenSession();
            var schemaExport = new NHibernate.Tool.hbm2ddl.SchemaExport(_Configuration);
            schemaExport.SetOutputFile(string.Format(@"{0}\{1}Script.ddl", AppDomain.CurrentDomain.BaseDirectory, assemblyContainingMapping.GetName()));
            schemaExport.Create(false, false);
            // The schema is run on the session's own connection, because a fresh connection would
            // open a separate, empty in-memory database.
            schemaExport.Execute(true, true, false, _Session.Connection, Console.Out);
        }

        protected void Init()
        {
            CreateConfiguration();
            // Set before the request context is read, so its configuration reflects in-memory
            // mode.
            NcServerApplication.UseInMemoryDatabase = true;
            IRequestContext requestContext = RequestContext.GetInstance();
            var ourCurrentConnString = requestContext.NHibernateConfiguration.GetProperty("connection.connection_string");
            if (HasIntegrationDatabaseChanged(ourCurrentConnString))
            {
                requestContext.ClearConfiguration();
            }
            CreateNewDatabaseSchema();
        }

        protected virtual void CreateConfiguration()
        {
            ConfigurationUtils configurationUtils = _ConfigFileName == null ? new ConfigurationUtils() : new ConfigurationUtils(_ConfigFileName);
            configurationUtils.Init();
        }

        static bool HasIntegrationDatabaseChanged(string currentConnString)
        {
            // Empty or ":memory:" strings return false; any other string, such as a file-based
            // source, returns true.
            return !string.IsNullOrEmpty(currentConnString) && !currentConnString.Equals(ConnString);
        }

        public void Dispose()
        {
            if (_Session != null)
            {
                _Session.Dispose();
            }
        }

        public void CreateNewDatabaseSchema()
        {
            RequestContext.GetInstance().CreateNewDatabaseSchema();
        }
    }
}
