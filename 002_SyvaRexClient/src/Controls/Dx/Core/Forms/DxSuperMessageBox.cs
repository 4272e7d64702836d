/*
 * An error dialog that logs the given exception and opens with its details panel hidden and the
 * form shortened by that panel's height. ShowMessage stops the splash screen and shows the dialog
 * modally. Expanding or collapsing the "Show problem details" group calls ShowHideMessage, which
 * shows or hides the panel, resizes the form and flips _IsCollapsed. The copy and e-mail actions
 * build their text through GetErrorMessage, the same way the details memo is filled.
 */
namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    #region Usings

    using System;
    using System.Windows.Forms;

    using log4net;

    using SyvaRex.Client.Common.Presentation.Forms;
    using SyvaRex.Client.Common.Utils.Email;

    using DevExpress.XtraEditors;

    #endregion

    public partial class DxSuperMessageBox : XtraForm
    {
        #region Constants, Enums

        private static readonly ILog _Log = LogManager.GetLogger(typeof(DxSuperMessageBox));

        #endregion

        #region Fields

        /// <summary>
        /// Panel height from the designer layout (167), read once in the constructor; the form
        /// shrinks and grows by exactly this amount each time.
        /// </summary>
        public int _MessagePanelHeight;

        /// <summary>
        /// Starts true to match the constructor, which hides the panel.
        /// </summary>
        public bool _IsCollapsed = true;

        private readonly string _Message;

        private readonly Exception _Ex;

        #endregion

        #region Constructors and Destructors

        public DxSuperMessageBox()
        {
            this.InitializeComponent();
        }

        public DxSuperMessageBox(string message, Exception ex)
        {
            this.InitializeComponent();
            this.BringToFront();
            _Log.Info(ex);

            _Message = message;
            _Ex = ex;
            // Read before the panel is hidden and the form is shortened, so it keeps the designer
            // height.
            this._MessagePanelHeight = this._MessagePanel.Size.Height;
            this._MessagePanel.Visible = false;
            this.Height -= this._MessagePanelHeight;
        }

        #endregion

        #region Properties

        #endregion

        #region Public Methods

        public static void ShowMessage(string message, Exception ex)
        {
            NcSplashScreen.Stop();
            var msg = new DxSuperMessageBox(message, ex);
            try
            {
                msg.ShowDialog();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both group events land here, so the panel's state follows _IsCollapsed rather than the
        /// event that fired.
        /// </summary>
        private void ShowHideMessage()
        {
            if (this._IsCollapsed)
            {
                this._MessagePanel.Visible = true;
                string msg = GetErrorMessage();
                // The text is rebuilt on every expand rather than cached.
                this._DetailsMemoEdit.Text = msg;
                this.Height += this._MessagePanelHeight;
            }
            else
            {
                this._MessagePanel.Visible = false;
                this.Height -= this._MessagePanelHeight;
            }

            // Flipped after either branch, so the next call takes the other one.
            this._IsCollapsed = !this._IsCollapsed;
        }

        private string GetErrorMessage()
        {
            string msg = GetOSMessage();

            if (this._Ex != null)
            {
                try
                {
                    // The exception's ToString output (type, message and stack trace) follows its
                    // message and a blank line.
                    msg += this._Ex.Message + "\r\n\r\n" + this._Ex;
                }
                catch (Exception ex)
                {
                    // Used if building the text above throws; it records the stack trace of that
                    // second exception.
                    msg += "Problems in exception message: " + this._Ex.Message + "\r\n\r\n" + ex.StackTrace;
                }
            }

            return msg;
        }

        private static string GetOSMessage()
        {
            // Ends with a blank line so any exception text starts as its own paragraph.
            string msg = "Operating system: " + Environment.OSVersion.Platform + Environment.NewLine + "Version: "
                         + Environment.OSVersion.VersionString + Environment.NewLine + "Service pack: "
                         + Environment.OSVersion.ServicePack + Environment.NewLine + Environment.NewLine;

            return msg;
        }

        private void _CloseNavBarItem_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.Close();
            this.Dispose(true);
        }

        private void _EmailNavBarItem_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Sends the same OS and exception text that the details memo shows.
            EmailManager.SendEmailViaDefaultEmailClient(GetErrorMessage());
        }

        private void _CopyNavBarItem_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string msg = GetErrorMessage();
            Clipboard.SetText(msg);
        }

        private void OnShowNavBarGroupCollapsed(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {
            ShowHideMessage();
        }

        private void OnShowNavBarGroupExpanded(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {
            ShowHideMessage();
        }

        #endregion

        #region Other Events

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
