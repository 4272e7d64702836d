using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SyvaRex.Client.Tests
{
    /// <summary>
    /// The client in remote mode (IsRemoteApplication=true): with the server host running it pings
    /// the host, logs in there and opens the main window with the System menu; without a host it
    /// offers the connection set-up (or says the server is not available) and ends.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class RemoteStartTests
    {
        [Fact]
        public void TheSuperuserLogsInOnTheServerHostAndGetsTheMainWindowWithTheSystemMenu()
        {
            using (new ServerHost())
            using (ClientApp app = new ClientApp(true))
            {
                app.Do<LoginJob>();
                app.Do<ExitJob>();
                Assert.True(app.HasEnded(30), "closing the main window ends the program");
            }
        }

        [Fact]
        public void WithoutTheServerHostTheProgramSaysSoAndEnds()
        {
            ServerHost.WaitForFreePorts();
            using (ClientApp app = new ClientApp(true))
            {
                app.Do<NoServerJob>();
                Assert.True(app.HasEnded(30), "the program ends after the message");
            }
        }

        private class LoginJob : UiJob
        {
            protected override void Run()
            {
                Form login = WaitForForm("LoginForm");
                Type(login, "_UsernameTextEdit", "admin");
                Type(login, "_PasswordTextEdit", "Start123");
                Click(login, "_ConfirmBasicSimpleButton");
                Form main = WaitForForm("MainForm");
                MenuStrip menu = Descendants<MenuStrip>(main).First();
                string[] groups = OnUi(menu, () => menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).ToArray());
                // Remote mode: the security actions show (AAction.SetSecurityActionsVisible).
                Check(groups.Contains("File") && groups.Contains("System"), "main menu: " + string.Join(", ", groups));
                ToolStripMenuItem system = OnUi(menu, () => menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "System"));
                string[] systemItems = OnUi(menu, () => system.DropDownItems.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).ToArray());
                Check(systemItems.Length == 6 && new[] { "Object locks", "Audit log", "Client sessions", "System objects" }.All(systemItems.Contains),
                      "System menu: " + string.Join(", ", systemItems));
                ToolStripMenuItem file = OnUi(menu, () => menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "File"));
                string[] fileItems = OnUi(menu, () => file.DropDownItems.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).ToArray());
                Check(fileItems.Contains("Change password") && fileItems.Contains("User settings"), "File menu: " + string.Join(", ", fileItems));
            }
        }

        private class ExitJob : UiJob
        {
            protected override void Run()
            {
                Form main = WaitForForm("MainForm");
                Post(main, main.Close);
            }
        }

        /// <summary>
        /// The ping fails: NcApplication shows the connection set-up form (the host could not be
        /// reached) or the 'server is not available' message (no answer in time); cancelling it
        /// ends the program.
        /// </summary>
        private class NoServerJob : UiJob
        {
            protected override void Run()
            {
                // MessageBoxForm: the form of MessageBox.Show under mono; DxSuperMessageBox: an error.
                Form shown = WaitFor(() => OpenForms().FirstOrDefault(f => f.Visible && (f.GetType().Name == "ConnectionSetupForm" || f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DxSuperMessageBox")),
                                     "the connection set-up or the message", 60);
                string text = OnUi(shown, () => shown.Text + " " + string.Join(" ", Descendants<Control>(shown).Select(c => c.Text)));
                Check(shown.GetType().Name == "ConnectionSetupForm" || text.Contains("Server is not available"), shown.GetType().Name + ": " + text);
                Check(OpenForms().All(f => f.GetType().Name != "LoginForm"), "no login without a server");
                Post(shown, shown.Close);
            }
        }

        /// <summary>
        /// Af.Server.Host.exe (copied beside the tests by the project reference) as a process on the
        /// UI tests' database, emptied first: a copy of the program named Af.Server.Host.uitest.exe
        /// with its own config file, so the start prepares the schema and the seed there.
        /// </summary>
        private sealed class ServerHost : IDisposable
        {
            private static readonly int[] Ports = { 8100, 8101, 8102, 8103 };

            private readonly Process _Process;
            private readonly StringBuilder _Output = new StringBuilder();
            private readonly ManualResetEvent _Ready = new ManualResetEvent(false);
            private volatile bool _Started;

            public ServerHost()
            {
                WaitForFreePorts();
                string directory = ClientApp.BinDirectory;
                string exe = Path.Combine(directory, "Af.Server.Host.uitest.exe");
                File.Delete(exe);
                File.Copy(Path.Combine(directory, "Af.Server.Host.exe"), exe);
                string config = File.ReadAllText(Path.Combine(directory, "Af.Server.Host.exe.config"))
                    .Replace("Database=syvarex;", "Database=" + ClientApp.Database + ";");
                File.WriteAllText(exe + ".config", config);
                ClientApp.DropAllTables(ClientApp.ConnectionString(config));

                ProcessStartInfo startInfo = new ProcessStartInfo("mono", "--debug \"" + exe + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = directory
                };
                startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
                _Process = new Process { StartInfo = startInfo };
                _Process.OutputDataReceived += (sender, e) =>
                {
                    lock (_Output)
                    {
                        _Output.AppendLine(e.Data);
                    }
                    _Started |= e.Data != null && e.Data.StartsWith("Server host ready");
                    if (e.Data == null || _Started)
                    {
                        _Ready.Set();
                    }
                };
                _Process.Start();
                _Process.BeginOutputReadLine();
                if (!_Ready.WaitOne(TimeSpan.FromSeconds(120)) || !_Started)
                {
                    Dispose();
                    throw new InvalidOperationException("The server host did not start:\n" + _Output);
                }
            }

            public void Dispose()
            {
                if (!_Process.HasExited)
                {
                    _Process.Kill();
                }
                _Process.WaitForExit(10000);
            }

            /// <summary>
            /// The host's ports are fixed; another test or run may hold them for a while.
            /// </summary>
            public static void WaitForFreePorts()
            {
                DateTime end = DateTime.Now.AddMinutes(5);
                while (!Ports.All(IsFree))
                {
                    if (DateTime.Now > end)
                    {
                        throw new InvalidOperationException("The server host's ports 8100-8103 stay busy");
                    }
                    Thread.Sleep(2000);
                }
            }

            private static bool IsFree(int port)
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    listener.Start();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
                finally
                {
                    listener.Stop();
                }
            }
        }
    }
}
