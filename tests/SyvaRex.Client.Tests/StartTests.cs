using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyvaRex.Client.Tests
{
    [Collection(ClientCollection.Name)]
    public class StartTests
    {
        [Fact]
        public void WrongPasswordIsRefusedThenTheSuperuserGetsTheMainWindowWithItsMenus()
        {
            using (ClientApp app = new ClientApp())
            {
                app.Do<LoginJob>();
                app.Do<ExitJob>();
                Assert.True(app.HasEnded(30), "closing the main window ends the program");
            }
        }

        private class LoginJob : UiJob
        {
            protected override void Run()
            {
                Form login = WaitForForm("LoginForm");
                Type(login, "_UsernameTextEdit", "admin");
                Type(login, "_PasswordTextEdit", "wrong");
                Click(login, "_ConfirmBasicSimpleButton");
                Form refusal = WaitFor(() => OpenForms().FirstOrDefault(f => f != login && f.Visible), "the refusal of the wrong password");
                OnUi(refusal, refusal.Close);
                Check(OnUi(login, () => login.Visible), "the login form stays after a wrong password");

                Type(login, "_PasswordTextEdit", "Start123");
                Click(login, "_ConfirmBasicSimpleButton");
                Form main = WaitForForm("MainForm");
                MenuStrip menu = Descendants<MenuStrip>(main).First();
                string[] groups = OnUi(menu, () => menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                // Local mode: the security actions show only in a remote application (AAction.SetSecurityActionsVisible).
                Check(groups.Contains("File") && groups.Contains("Help") && !groups.Contains("System"), "main menu: " + string.Join(", ", groups));
                ToolStripMenuItem file = OnUi(menu, () => menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "File"));
                string[] fileItems = OnUi(menu, () => file.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                Check(fileItems.Contains("Exit"), "File menu: " + string.Join(", ", fileItems));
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
    }

    /// <summary>
    /// The client's UI tests run one after another: one program, one display.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ClientCollection
    {
        public const string Name = "Client";
    }
}
