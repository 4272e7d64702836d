using System;
using System.Configuration;
using Af.Server.Upgrade;
using MySqlConnector;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.Security.Settings;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using Xunit;

namespace SyvaRex.Tests.Server
{
    /// <summary>
    /// Starts the server in this process once per test run, the way the client's local mode
    /// (NcApplication, IsRemoteApplication=false) does, against the MariaDB database of
    /// App.config (syvarex_test), which it first empties:
    /// DatabaseSetup.Run (schema + seed), AXServerFactory.Register, the private and session keys,
    /// CreateRequestContext, the application and user settings sync, then the system objects sync.
    /// It also loads the public key, as the client's LoginHandler does, so that tests can encrypt
    /// passwords.
    ///
    /// Use: put [Collection(LocalServerCollection.Name)] on the test class and take the fixture in
    /// the constructor. Call the facades (new CoreFacade(), new SecurityFacade(), new AfFacade())
    /// directly; Login() signs the seed superuser in and returns the session object the facades
    /// take as sessionId. CountRows reads the database past NHibernate.
    /// </summary>
    public class LocalServerFixture : IDisposable
    {
        /// <summary>The superuser of the seed data (Af.Server/src/Upgrade/SeedData.sql).</summary>
        public const string AdminUsername = "admin";
        public const string AdminPassword = "Start123";

        public LocalServerFixture()
        {
            LeaveTestDatabase();
            DropAllTables();

            // NcApplication's UpgradeDatabase hook.
            DatabaseSetup.Run();
            AXServerFactory.Register();
            Cryptography.GetInstance().ConfigurePrivateAndSessionProviders(
                ConfigurationManager.AppSettings.Get("PrivateKeyFile"),
                ConfigurationManager.AppSettings.Get("SessionKeyFile"));
            AXServerFactory.GetInstance().CreateRequestContext(string.Empty, string.Empty);
            ISettingsManager settingsManager = new SettingsManager();
            settingsManager.UpdateApplicationSettingsWithTransactionProcessor();
            settingsManager.UpdateUserSettingsWithTransactionProcessor();
            new SystemObjectsManager().UpdateSystemObjectsWithTransactionProcessor(NcServerApplication.EnableSyvaRexSystem);

            Cryptography.GetInstance().ConfigurePublicKeyProvider(ConfigurationManager.AppSettings.Get("PublicKeyFile"));
        }

        /// <summary>The connection string of the hibernate-configuration section.</summary>
        public static string ConnectionString
        {
            get { return NcServerApplication.NetConnectionString; }
        }

        /// <summary>A password encrypted the way the client sends it (public key).</summary>
        public string Encrypt(string password)
        {
            return Cryptography.GetInstance().Encrypt(password);
        }

        /// <summary>Logs the seed superuser in; the result is the sessionId the facades take.</summary>
        public object Login()
        {
            return new SyvaRex.Server.Services.SecurityFacade().Login(AdminUsername, Encrypt(AdminPassword), false).IdSession;
        }

        /// <summary>Number of rows of a table, read with its own connection.</summary>
        public long CountRows(string table)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM " + table;
                    return Convert.ToInt64(command.ExecuteScalar());
                }
            }
        }

        public void Dispose()
        {
            RequestContext.GetInstance().CloseSession();
        }

        /// <summary>
        /// A test on the request context's SQLite database may have run first: the request context
        /// is then rebuilt on the configured database.
        /// </summary>
        private static void LeaveTestDatabase()
        {
            NcServerApplication.UseInMemoryDatabase = false;
            NcServerApplication.UseFileDatabase = false;
            if (AXServerFactory.GetInstance() != null)
            {
                RequestContext.GetInstance().ClearConfiguration();
            }
        }

        private static void DropAllTables()
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT GROUP_CONCAT(table_name) FROM information_schema.tables WHERE table_schema = DATABASE()";
                    object tables = command.ExecuteScalar();
                    if (tables == null || tables is DBNull)
                    {
                        return;
                    }
                    command.CommandText = "SET FOREIGN_KEY_CHECKS = 0; DROP TABLE " + tables + "; SET FOREIGN_KEY_CHECKS = 1";
                    command.ExecuteNonQuery();
                }
            }
        }
    }

    [CollectionDefinition(Name)]
    public class LocalServerCollection : ICollectionFixture<LocalServerFixture>
    {
        public const string Name = "LocalServer";
    }
}
