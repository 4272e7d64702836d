using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraNavBar;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Server.Data.Settings;
using Xunit;

namespace SyvaRex.Client.Tests
{
    /// <summary>
    /// The small jobs of the File, Accessories, Language and Help menus on the running client:
    /// password, settings, language, log out and exit, about, the accessories, connection setup,
    /// the error box and the welcome page.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class SettingsAndToolsTests
    {
        [Fact]
        public void PasswordChangeRefusesAWrongOldPasswordAndTakesTheRightOne()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<PasswordJob>();
            }
        }

        [Fact]
        public void ApplicationAndUserSettingsAreSavedAndReadBack()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<SettingsJob>();
            }
        }

        [Fact]
        public void AboutShowsTheProgramAndItsVersion()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<AboutJob>();
            }
        }

        [Fact]
        public void CalculatorNotepadAndExplorerStartTheirPrograms()
        {
            // The stand-ins of stubs/bin record their start in the file SYVAREX_STARTED_LOG names.
            string log = Path.Combine(Path.GetTempPath(), "syvarex-started-" + Guid.NewGuid() + ".log");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", StubsBin() + Path.PathSeparator + path);
            Environment.SetEnvironmentVariable("SYVAREX_STARTED_LOG", log);
            try
            {
                using (ClientApp app = new ClientApp())
                {
                    app.Do<AccessoriesJob>();
                    DateTime end = DateTime.Now.AddSeconds(30);
                    while (DateTime.Now < end && (!File.Exists(log) || File.ReadAllLines(log).Length < 3))
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                    Assert.Equal(new[] { "calc.exe", "explorer.exe", "notepad.exe" }, File.ReadAllLines(log).Select(l => l.Trim()).OrderBy(l => l));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("SYVAREX_STARTED_LOG", null);
                File.Delete(log);
            }
        }

        [Fact]
        public void AServerErrorShowsTheErrorBoxWithItsDetails()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<ErrorBoxJob>();
            }
        }

        [Fact]
        public void ConnectionSetupWritesTheServerAddressIntoTheConfigFile()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<ConnectionSetupJob>();
            }
        }

        [Fact]
        public void GermanAndEnglishMenusAfterTheRestartTheLanguageChangeOffers()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<GermanJob>();
            }
            // The restart was declined; the next start of the program is in German.
            using (ClientApp app = new ClientApp(emptyDatabase: false))
            {
                app.Do<EnglishJob>();
            }
            using (ClientApp app = new ClientApp(emptyDatabase: false))
            {
                app.Do<EnglishMenusJob>();
            }
        }

        [Fact]
        public void ExitEndsTheProgramAndLogOutStartsItAnewAtTheLoginForm()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<ExitJob>();
                Assert.True(app.HasEnded(30), "File > Exit ends the program");
            }
            using (ClientApp app = new ClientApp())
            {
                app.Do<LogOutJob>();
                Assert.True(app.HasEnded(30), "logging out ends this run of the program");
                // The program starts anew from its executable (the test's copy of Af.Client.exe),
                // as a process of its own, and shows the login form.
                string exe = Path.Combine(ClientApp.BinDirectory, "Af.Client.uitest.exe");
                int pid = 0;
                try
                {
                    DateTime end = DateTime.Now.AddSeconds(90);
                    while (DateTime.Now < end && (pid == 0 || !XWindows.Names().Contains("User name")))
                    {
                        System.Threading.Thread.Sleep(500);
                        pid = pid != 0 ? pid : Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(d => d.All(char.IsDigit))
                                                        .Select(int.Parse).FirstOrDefault(p => p != System.Diagnostics.Process.GetCurrentProcess().Id && CommandLine(p).Contains(exe));
                    }
                    Assert.True(pid != 0, "the program was started anew");
                    Assert.Contains("User name", XWindows.Names());
                }
                finally
                {
                    if (pid != 0)
                    {
                        System.Diagnostics.Process.GetProcessById(pid).Kill();
                    }
                }
            }
        }

        private static string CommandLine(int pid)
        {
            try
            {
                return File.ReadAllText("/proc/" + pid + "/cmdline").Replace('\0', ' ');
            }
            catch (IOException)
            {
                return "";
            }
            catch (UnauthorizedAccessException)
            {
                return "";
            }
        }

        private static string StubsBin([CallerFilePath] string source = null)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "bin"));
        }

        /// <summary>
        /// A job on the main window of the superuser.
        /// </summary>
        public abstract class LoggedInJob : UiJob
        {
            protected Form Main;

            protected override void Run()
            {
                Form login = WaitForForm("LoginForm");
                Type(login, "_UsernameTextEdit", "admin");
                Type(login, "_PasswordTextEdit", "Start123");
                Click(login, "_ConfirmBasicSimpleButton");
                Main = WaitForForm("MainForm");
                Work();
                // The program ends with its main window.
                if (!Gone(Main))
                {
                    Post(Main, Main.Close);
                }
            }

            protected abstract void Work();

            /// <summary>
            /// Runs the action as its menu item does; the action may open a modal dialog.
            /// </summary>
            protected void Execute<T>() where T : AAction
            {
                AAction action = OnUi(Main, () => NcApplicationContext.MenuManager.GetAction(typeof(T)));
                Check(action != null, typeof(T).Name + " is not among the actions");
                Post(Main, () => action.Execute(Main, EventArgs.Empty));
            }

            /// <summary>
            /// Clicks the item of the main menu as the user does; it may open a modal dialog.
            /// </summary>
            protected void ClickMenu(string group, string item)
            {
                MenuStrip menu = Descendants<MenuStrip>(Main).First();
                ToolStripItem found = OnUi(menu, () => menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == group)
                                                           .DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == item));
                Check(found != null, "no menu item " + group + " > " + item);
                Post(menu, found.PerformClick);
            }

            /// <summary>
            /// The texts of the main menu's groups and of one group's items, with the checked ones.
            /// </summary>
            protected string[] Menu(string group)
            {
                MenuStrip menu = Descendants<MenuStrip>(Main).First();
                return OnUi(menu, () => menu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text)
                                            .Concat(menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == group).DropDownItems.OfType<ToolStripMenuItem>()
                                                        .Select(i => i.Text + (i.Checked ? " (checked)" : "")))
                                            .ToArray());
            }

            /// <summary>
            /// True once the form is closed (a closed dialog is only hidden).
            /// </summary>
            protected static bool Gone(Form form)
            {
                return form.IsDisposed || !form.Visible || !OpenForms().Contains(form);
            }

            /// <summary>
            /// The message box that opens next (the client's information box or a WinForms one):
            /// its text, after it was closed with that button.
            /// </summary>
            protected static string Answer(string button)
            {
                Form box = WaitFor(() => OpenForms().FirstOrDefault(f => f.Visible && (f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DxInfoMessageBox")), "a message box");
                Control label = box.GetType().Name == "DxInfoMessageBox" ? Find(box, "_MessageLabel") : null;
                string text = label != null
                                  ? OnUi(label, () => label.Text)
                                  : OnUi(box, () => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                Button answer = Descendants<Button>(box).First(b => b.Text == button || b.DialogResult.ToString() == button);
                Post(answer, answer.PerformClick);
                WaitUntil(() => Gone(box), "the message box to close");
                return text;
            }
        }

        private class PasswordJob : LoggedInJob
        {
            protected override void Work()
            {
                Execute<ChangePasswordAction>();
                Form form = WaitForForm("ResetPasswordForm");
                Type(form, "_CurrentPasswordTextEdit", "wrong");
                Type(form, "_NewPasswordTextEdit", "Secret456");
                Type(form, "_NewPasswordConfirmTextEdit", "Secret456");
                Click(form, "_ConfirmButton");
                string refusal = Answer("OK");
                Check(refusal.Contains("old password is incorrect"), "refusal: " + refusal);
                Check(OnUi(form, () => form.Visible), "the password form stays after a wrong old password");

                Type(form, "_CurrentPasswordTextEdit", "Start123");
                Click(form, "_ConfirmButton");
                string success = Answer("OK");
                Check(success == "The password has been changed.", "success: " + success);
                WaitUntil(() => Gone(form), "the password form to close");

                // The new password is the current one now: changing it back takes it.
                Execute<ChangePasswordAction>();
                form = WaitForForm("ResetPasswordForm");
                Type(form, "_CurrentPasswordTextEdit", "Secret456");
                Type(form, "_NewPasswordTextEdit", "Start123");
                Type(form, "_NewPasswordConfirmTextEdit", "Start123");
                Click(form, "_ConfirmButton");
                Check(Answer("OK") == success, "the second change succeeds");
                WaitUntil(() => Gone(form), "the password form to close");
            }
        }

        private class AboutJob : LoggedInJob
        {
            protected override void Work()
            {
                ClickMenu("Help", "About");
                Form about = WaitForForm("AboutForm");
                Control version = Find(about, "_VersionNameLabel");
                Control project = Find(about, "_ProjectNameLabel");
                Check(OnUi(version, () => version.Text) == NcApplicationContext.Version, "version: " + OnUi(version, () => version.Text));
                Check(OnUi(project, () => project.Text) == OnUi(Main, () => Main.Text), "project: " + OnUi(project, () => project.Text));
                Click(about, "_OKButton");
                WaitUntil(() => Gone(about), "the about form to close");
            }
        }

        private class AccessoriesJob : LoggedInJob
        {
            protected override void Work()
            {
                ClickMenu("Accessories", "Calculator");
                ClickMenu("Accessories", "Notepad");
                ClickMenu("Accessories", "Explorer");
            }
        }

        private class ErrorBoxJob : LoggedInJob
        {
            protected override void Work()
            {
                // A language longer than the settings' value column holds (a MariaDB text, 65535 bytes) fails in the
                // database when the user settings are saved.
                Execute<UserSettingsAction>();
                Form form = WaitForForm("PropertyGridForm");
                PropertyGrid grid = Descendants<PropertyGrid>(form).First();
                OnUi(grid, () => TypeDescriptor.GetProperties(grid.SelectedObject)["DefaultLanguage"].SetValue(grid.SelectedObject, new string('x', 70000)));
                Click(form, "_ConfirmButton");
                Form box = WaitForForm("DxSuperMessageBox");

                // "Show problem details" opens the details: the operating system, the message and
                // the exception with its stack.
                NavBarControl show = (NavBarControl)Find(box, "_ShowDetailsNavBarControl");
                OnUi(show, () => show.Groups.First().Expanded = true);
                Control details = Find(box, "_DetailsMemoEdit");
                string text = OnUi(details, () => details.Visible ? details.Text : null);
                Check(text != null && text.StartsWith("Operating system: ") && text.Contains("Data too long") && text.Contains(" at "), "details: " + text);

                NavBarControl actions = (NavBarControl)Find(box, "navBarControl1");
                NavBarItemLink close = OnUi(actions, () => actions.Groups.SelectMany(g => g.ItemLinks.Cast<NavBarItemLink>()).First(l => l.Caption == "Close this window"));
                Post(actions, close.PerformClick);
                WaitUntil(() => Gone(box), "the error box to close");
                Check(OnUi(Main, () => Main.Visible), "the main window stays after the error");
            }
        }

        private class ConnectionSetupJob : LoggedInJob
        {
            protected override void Work()
            {
                // Shown in the menu of a remote client only; the program's config file gets the
                // server's address in the URLs of the facades.
                Execute<ConnectionSetupAction>();
                Form form = WaitForForm("ConnectionSetupForm");
                Type(form, "_ApplicationServerNameTextEdit", "appserver");
                Type(form, "_ChannelPortTextEdit", "8123");
                Click(form, "_ConfirmButton");
                Answer("Yes");
                // Not now: restarting would start the program anew.
                Answer("No");
                WaitUntil(() => Gone(form), "the connection setup form to close");

                XmlDocument config = new XmlDocument();
                config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                string[] urls = config.SelectNodes("//system.runtime.remoting/application/client/wellknown").Cast<XmlElement>().Select(e => e.GetAttribute("url")).ToArray();
                Check(urls.Length == 3 && urls.All(u => u.StartsWith("http://appserver:8123/")), "facades: " + string.Join(", ", urls));
            }
        }

        private class GermanJob : LoggedInJob
        {
            protected override void Work()
            {
                Check(Menu("Language").Contains("English (checked)"), "English at first");
                ClickMenu("Language", "German");
                string question = Answer("No");
                Check(question == "The application must be restarted for the change to take effect.\n\nDo you want to restart the application now?", "question: " + question);
            }
        }

        private class EnglishJob : LoggedInJob
        {
            protected override void Work()
            {
                string[] menu = Menu("Sprache");
                Check(new[] { "Datei", "Zubehör", "Sprache", "Hilfe", "Deutsch (checked)", "Englisch" }.All(menu.Contains), "German menus: " + string.Join(", ", menu));
                ClickMenu("Sprache", "Englisch");
                string question = Answer("No");
                Check(question.StartsWith("Die Anwendung muss neu gestartet werden"), "question: " + question);
            }
        }

        private class EnglishMenusJob : LoggedInJob
        {
            protected override void Work()
            {
                string[] menu = Menu("Language");
                Check(new[] { "File", "Accessories", "Language", "Help", "English (checked)", "German" }.All(menu.Contains), "English menus: " + string.Join(", ", menu));
            }
        }

        private class ExitJob : LoggedInJob
        {
            protected override void Work()
            {
                ClickMenu("File", "Exit");
                WaitUntil(() => Gone(Main), "the main window to close");
            }
        }

        private class LogOutJob : LoggedInJob
        {
            protected override void Work()
            {
                ClickMenu("File", "Log out");
                WaitUntil(() => Gone(Main), "the main window to close");
            }
        }

        /// <summary>
        /// The names of the windows on the X display (each control of a mono WinForms program is
        /// one), for a program running in another process.
        /// </summary>
        private static class XWindows
        {
            private delegate int ErrorHandler(IntPtr display, IntPtr error);

            [DllImport("libX11")]
            private static extern IntPtr XOpenDisplay(IntPtr name);

            [DllImport("libX11")]
            private static extern int XCloseDisplay(IntPtr display);

            [DllImport("libX11")]
            private static extern IntPtr XDefaultRootWindow(IntPtr display);

            [DllImport("libX11")]
            private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

            [DllImport("libX11")]
            private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);

            [DllImport("libX11")]
            private static extern int XFree(IntPtr data);

            [DllImport("libX11")]
            private static extern IntPtr XSetErrorHandler(IntPtr handler);

            // A window may go while the tree is read; its errors are ignored.
            private static readonly ErrorHandler IgnoreErrors = (display, error) => 0;

            public static List<string> Names()
            {
                List<string> names = new List<string>();
                IntPtr previous = XSetErrorHandler(Marshal.GetFunctionPointerForDelegate(IgnoreErrors));
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                try
                {
                    Collect(display, XDefaultRootWindow(display), names);
                }
                finally
                {
                    XCloseDisplay(display);
                    XSetErrorHandler(previous);
                }
                return names;
            }

            private static void Collect(IntPtr display, IntPtr window, List<string> names)
            {
                IntPtr name;
                if (XFetchName(display, window, out name) != 0 && name != IntPtr.Zero)
                {
                    names.Add(Marshal.PtrToStringAnsi(name));
                    XFree(name);
                }
                IntPtr root, parent, children;
                int count;
                if (XQueryTree(display, window, out root, out parent, out children, out count) == 0)
                {
                    return;
                }
                IntPtr[] list = new IntPtr[count];
                if (children != IntPtr.Zero)
                {
                    Marshal.Copy(children, list, 0, count);
                    XFree(children);
                }
                foreach (IntPtr child in list)
                {
                    Collect(display, child, names);
                }
            }
        }

        private class SettingsJob : LoggedInJob
        {
            protected override void Work()
            {
                // A changed value is saved; Cancel then drops the client's copy, so the next
                // opening reads the settings from the server.
                const string Layout = "DisableGenericEntityFormLayoutChanges";
                bool layout = (bool)EditSettings<ApplicationSettingsAction>(Layout, v => !(bool)v, "_ConfirmButton");
                EditSettings<ApplicationSettingsAction>(Layout, null, "_CancelButton");
                Check(!layout == (bool)EditSettings<ApplicationSettingsAction>(Layout, null, "_CancelButton"), "the application setting was read back");

                const string Records = "DefaultMaxNumberOfRecordsToShowInGrid";
                int records = (int)EditSettings<UserSettingsAction>(Records, v => (int)v + 23, "_ConfirmButton");
                EditSettings<UserSettingsAction>(Records, null, "_CancelButton");
                Check(records + 23 == (int)EditSettings<UserSettingsAction>(Records, null, "_CancelButton"), "the user setting was read back");
            }

            /// <summary>
            /// Opens the settings in the property grid, changes the property as the grid's editor
            /// does, closes the form with the button and gives the value shown on opening.
            /// </summary>
            private object EditSettings<T>(string property, Func<object, object> change, string button) where T : AAction
            {
                Execute<T>();
                Form form = WaitForForm("PropertyGridForm");
                PropertyGrid grid = Descendants<PropertyGrid>(form).First();
                object shown = OnUi(grid, () =>
                                              {
                                                  PropertyDescriptor descriptor = TypeDescriptor.GetProperties(grid.SelectedObject)[property];
                                                  object value = descriptor.GetValue(grid.SelectedObject);
                                                  if (change != null)
                                                  {
                                                      descriptor.SetValue(grid.SelectedObject, change(value));
                                                      grid.Refresh();
                                                  }
                                                  return value;
                                              });
                Click(form, button);
                WaitUntil(() => Gone(form), "the settings form to close");
                return shown;
            }
        }
    }
}
