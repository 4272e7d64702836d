using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;

namespace SyvaRex.Client.Tests
{
    /// <summary>
    /// Runs the Af client as its start command does: Af.Client.exe (Program.Main, NcApplication.Run)
    /// in an AppDomain of its own, so that the entry assembly and the configuration are the
    /// program's. The configuration is Af.Client.exe.config with the database syvarex_uitest,
    /// emptied first, so the start creates the schema and the seed as on a fresh installation.
    /// Jobs (UiJob subclasses) run inside that AppDomain and drive the real forms.
    /// </summary>
    public sealed class ClientApp : IDisposable
    {
        /// <summary>
        /// syvarex_uitest, or the database SYVAREX_UITEST_DATABASE names (one per developer running
        /// the UI tests at the same time).
        /// </summary>
        public static readonly string Database = Environment.GetEnvironmentVariable("SYVAREX_UITEST_DATABASE") ?? "syvarex_uitest";

        /// <summary>
        /// The folder of the test assembly, which holds the programs' builds (the runner may run
        /// the tests in the runner's AppDomain, -noappdomain in .ci/test, whose base folder is the runner's).
        /// </summary>
        public static readonly string BinDirectory = Path.GetDirectoryName(typeof(ClientApp).Assembly.Location);

        private readonly AppDomain _Domain;
        private readonly Thread _Thread;

        /// <summary>
        /// Starts the client; remote: with IsRemoteApplication=true and a ping timeout of a few
        /// seconds, on the server host the test started (the database is the host's, left as it is);
        /// emptyDatabase false: on the database the previous client left, as a second start does.
        /// </summary>
        public ClientApp(bool isRemoteApplication = false, bool emptyDatabase = true)
        {
            string directory = BinDirectory;
            string config = File.ReadAllText(Path.Combine(directory, "Af.Client.exe.config"))
                .Replace("Database=syvarex;", "Database=" + Database + ";");
            if (isRemoteApplication)
            {
                config = config.Replace("\"IsRemoteApplication\" value=\"false\"", "\"IsRemoteApplication\" value=\"true\"");
                config = Regex.Replace(config, "\"ApplicationServerPingTimeout\" value=\"\\d+\"", "\"ApplicationServerPingTimeout\" value=\"4\"");
            }
            // The program runs as a copy named Af.Client.uitest.exe: once System.Web is loaded (the
            // localisation's global resources), mono reads the entry assembly's own config file. A
            // new file each time: an earlier client's AppDomain may still have the old one mapped.
            string exe = Path.Combine(directory, "Af.Client.uitest.exe");
            File.Delete(exe);
            File.Copy(Path.Combine(directory, "Af.Client.exe"), exe);
            string configFile = exe + ".config";
            File.WriteAllText(configFile, config);
            if (!isRemoteApplication && emptyDatabase)
            {
                DropAllTables(ConnectionString(config));
            }

            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = directory, ConfigurationFile = configFile };
            _Domain = AppDomain.CreateDomain("Af.Client", null, setup);
            _Thread = new Thread(() => _Domain.ExecuteAssembly(exe));
            _Thread.SetApartmentState(ApartmentState.STA);
            _Thread.IsBackground = true;
            _Thread.Start();
        }

        /// <summary>
        /// Runs a job in the client's AppDomain; null when it passed, else what went wrong.
        /// </summary>
        public string Run<T>() where T : UiJob
        {
            UiJob job = (UiJob)_Domain.CreateInstanceFromAndUnwrap(typeof(T).Assembly.Location, typeof(T).FullName);
            return job.Execute();
        }

        /// <summary>
        /// Runs a job and fails the test with the job's failure.
        /// </summary>
        public void Do<T>() where T : UiJob
        {
            string failure = Run<T>();
            Xunit.Assert.True(failure == null, failure);
        }

        /// <summary>
        /// True once Program.Main has returned (the message loop ended).
        /// </summary>
        public bool HasEnded(int seconds)
        {
            return _Thread.Join(seconds * 1000);
        }

        public void Dispose()
        {
            if (_Thread.IsAlive)
            {
                Run<CloseAllJob>();
                _Thread.Join(30000);
            }
        }

        /// <summary>
        /// The connection string of a program's config file.
        /// </summary>
        public static string ConnectionString(string config)
        {
            return Regex.Match(config, "<property name=\"connection.connection_string\">([^<]+)<").Groups[1].Value;
        }

        public static void DropAllTables(string connectionString)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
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

        /// <summary>
        /// Closes every open form, the main window last, which ends the message loop.
        /// </summary>
        private class CloseAllJob : UiJob
        {
            protected override void Run()
            {
                foreach (System.Windows.Forms.Form form in OpenForms())
                {
                    Post(form, form.Close);
                }
            }
        }
    }
}
