/*
 * Builds the login dialog as a passive view that a presenter drives through ILoginForm. Pressing
 * the confirm button shows a splash screen and raises RaiseLogin, so the presenter can read
 * GetLoginDTO and run the Validate methods. Failures the handlers throw are caught here: client
 * and server application exceptions show a message and return focus to the username box, and any
 * other exception closes the form. The presenter can also show or hide and check the
 * trusted-connection box, and enable the credential boxes, through the UI action methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Security.Login;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Client.Controls.Core.Common.Forms;

namespace SyvaRex.Client.Controls.Core.Security.Authorization
{
    public class LoginForm : MsForm, ILoginForm
    {
        #region Declaring Controls

        /// <summary>
        /// Created in the constructor with components, so it is disposed along with the other
        /// components in Dispose.
        /// </summary>
        private KryptonManager _KryptonManager;
        /// <summary>
        /// Owns the components built with it in InitializeComponent and the KryptonManager; Dispose
        /// releases them only when disposing is true.
        /// </summary>
        private IContainer components;
        private NcMaskedTextBox _PasswordTextEdit;
        private NcTextEdit _UsernameTextEdit;
        private NcCheckBox _TrustedConnCheckEdit;
        private NcLabel _PasswordLabel;
        private NcLabel _NameLabel;
        private NcLabel _LoginSubTitleLabel;
        private NcGradientLabel _LoginFooterLabel;
        private NcGradientLabel _NcGradientLabel2;
        private NcGradientLabel _NcGradientLabel3;
        private NcGradientLabel _NcGradientLabel4;
        private NcGradientLabel _NcGradientLabel5;
        private NcGradientLabel _NcGradientLabel6;
        private NcGradientLabel _NcGradientLabel7;
        private NcGradientLabel _NcGradientLabel8;
        private NcGradientLabel _NcGradientLabel9;
        private NcGradientLabel _NcGradientLabel10;
        private PictureBox _LoginPictureBox;
        private KryptonButton _ConfirmBasicSimpleButton;
        private KryptonButton _CancelButton;

        #endregion

        #region Declaring Events

        /// <summary>
        /// Raised only from the confirm click, inside the try block, so an exception thrown by a
        /// handler is reported by that click handler.
        /// </summary>
        public event EventHandler RaiseLogin;
        /// <summary>
        /// Re-raised from the checkbox's CheckedChanged with the checkbox as sender.
        /// </summary>
        public event EventHandler RaiseTrustedConnCheckEditCheckedChanged;

        #endregion

        #region Private Member

        private static readonly ILog _Log = LogManager.GetLogger(typeof(LoginForm));

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because LocalizeText writes into controls it
        /// creates; the UI culture is set before LocalizeText so that every lookup uses it.
        /// </summary>
        public LoginForm(Image headerImage)
        {
            InitializeComponent();

            #region Localization

            LocalizationManager.Instance().SetCurrentUICulture(NcApplication.GetTwoLetterISOLanguageName);
            LocalizeText();

            #endregion

            _StatusStrip.Visible = false;
            _LoginPictureBox.Image = headerImage;

            _KryptonManager = new KryptonManager(components);
            _KryptonManager.GlobalPaletteMode = PaletteModeManager.Office2007Silver;
        }

        #endregion

        #region Localization

        /// <summary>
        /// Replaces the designer's placeholder captions, including the window title, with localized
        /// text.
        /// </summary>
        private void LocalizeText()
        {
            _ConfirmBasicSimpleButton.Text = LocalizationManager.GetLocalizedText("LoginForm_ConfirmBasicSimpleButton");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");

            _TrustedConnCheckEdit.Text = LocalizationManager.GetLocalizedText("LoginForm_TrustedConnCheckEdit");
            _PasswordLabel.Text = LocalizationManager.GetLocalizedText("LoginForm_PasswordLabel");
            _NameLabel.Text = LocalizationManager.GetLocalizedText("LoginForm_NameLabel");            
            this.Text = LocalizationManager.GetLocalizedText("LoginForm");

            _LoginSubTitleLabel.Text = LocalizationManager.GetLocalizedText(ApplicationConstants.LocalizationKeyLoginSubTitle);
            _LoginFooterLabel.Text = LocalizationManager.GetLocalizedText(ApplicationConstants.LocalizationKeyLoginFooter);
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// The splash is stopped in each reporting catch before its message box, so it does not
        /// cover the message; the finally block stops it again on every path, including success.
        /// </summary>
        private void OnConfirmBasicSimpleButtonClick(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    NcSplashScreen.Start(LocalizationManager.GetLocalizedText(NcResx.SplashLoginWaitingText));

                    if (this.RaiseLogin != null)
                    {
                        this.RaiseLogin(sender, e);
                    }
                }
                catch (ClientApplicationException ex)
                {
                    _Log.Info(ex);
                    NcSplashScreen.Stop();
                    MessageBox.Show(ex.Message);
                    PostExceptionAction();
                }
                catch (ServerApplicationException ex)
                {
                    // The prefix is looked up by the exception's class name, so an exception of
                    // type Foo uses the localization key "Foo".
                    var errorResult = LocalizationManager.GetLocalizedText(ex.GetType().Name) + " " + ex.Message;
                    NcSplashScreen.Stop();
                    MessageBox.Show(errorResult);
                    PostExceptionAction();
                }
                catch (Exception ex)
                {
                    // Unexpected failures are shown in the detailed message box and end the login
                    // dialog instead of allowing a retry.
                    ANcFactory.Instance().CreateSuperMessageBox(ex.Message, ex);
                    this.Close();
                }
            }
            finally
            {
                NcSplashScreen.Stop();
            }
        }

        /// <summary>
        /// Selects the username text so the user can type over it, and reactivates the form after
        /// the message box has taken focus.
        /// </summary>
        private void PostExceptionAction()
        {
            _UsernameTextEdit.Focus();
            _UsernameTextEdit.SelectAll();
            this.Activate();
        }

        private void TrustedConnCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RaiseTrustedConnCheckEditCheckedChanged != null)
            {
                this.RaiseTrustedConnCheckEditCheckedChanged(sender, e);
            }
        }
        #endregion

        #region Interface
        #region UI Actions

        public void ShowMessage(String message)
        {
            ANcFactory.Instance().CreateInfoMessageBox(message);
        }

        /// <summary>
        /// Sets the checkbox's visibility, despite the "Is" prefix.
        /// </summary>
        public void IsTrustedConnCheckEditVisible(bool isVisible)
        {
            _TrustedConnCheckEdit.Visible = isVisible;
        }

        public void IsTrustedConnCheckEditChecked(bool isChecked)
        {
            _TrustedConnCheckEdit.Checked = isChecked;
        }

        public void IsUsernameTextEditEnabled(bool enabled)
        {
            _UsernameTextEdit.Enabled = enabled;
        }

        public void IsPasswordTextEditEnabled(bool enabled)
        {
            _PasswordTextEdit.Enabled = enabled;
        }

        #endregion

        #region UI Values

        /// <summary>
        /// Reads the three control values at the moment of the call, in the order username,
        /// password, trusted-connection flag; the password comes back as plain text.
        /// </summary>
        public Triplet<string, string, bool> GetLoginDTO()
        {
            var username = _UsernameTextEdit.Text;
            var password = _PasswordTextEdit.Text;
            var trustedConn = _TrustedConnCheckEdit.Checked;

            var loginData = new Triplet<string, string, bool>(username, password, trustedConn);
            return loginData;
        }

        #endregion

        #region Control Validation

        /// <summary>
        /// Returns the control's own Validate result.
        /// </summary>
        public bool ValidateUsernameTextEdit()
        {
            if (!_UsernameTextEdit.Validate()) return false;
            
            return true;
        }

        public bool ValidatePasswordTextEdit()
        {
            if (!_PasswordTextEdit.Validate()) return false;

            return true;
        }

        #endregion
        #endregion

        /// <summary>
        /// The button also has DialogResult.Cancel and is the form's CancelButton, so pressing Esc
        /// ends up here as well.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the designer components container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The 430-pixel-wide, 1-pixel-tall gradient labels form grey-over-white separator lines,
        /// for example at y 158 and 159. Each SetChildIndex(…, 0) call brings a control to the
        /// front in turn, so the picture box ends at the back and the buttons end on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
            this._PasswordTextEdit = new NcMaskedTextBox(this.components);
            this._UsernameTextEdit = new NcTextEdit(this.components);
            this._TrustedConnCheckEdit = new NcCheckBox(this.components);
            this._PasswordLabel = new NcLabel();
            this._NameLabel = new NcLabel();
            this._LoginSubTitleLabel = new NcLabel();
            this._LoginFooterLabel = new NcGradientLabel();
            this._NcGradientLabel2 = new NcGradientLabel();
            this._NcGradientLabel3 = new NcGradientLabel();
            this._NcGradientLabel4 = new NcGradientLabel();
            this._NcGradientLabel5 = new NcGradientLabel();
            this._NcGradientLabel6 = new NcGradientLabel();
            this._NcGradientLabel7 = new NcGradientLabel();
            this._NcGradientLabel8 = new NcGradientLabel();
            this._NcGradientLabel9 = new NcGradientLabel();
            this._NcGradientLabel10 = new NcGradientLabel();
            this._LoginPictureBox = new PictureBox();
            this._ConfirmBasicSimpleButton = new KryptonButton();
            this._CancelButton = new KryptonButton();
            ((ISupportInitialize)(this._LoginPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _PasswordTextEdit
            // 
            this._PasswordTextEdit.IsRequiredField = false;
            this._PasswordTextEdit.Location = new Point(148, 201);
            this._PasswordTextEdit.Name = "_PasswordTextEdit";
            this._PasswordTextEdit.PasswordChar = '*';
            this._PasswordTextEdit.Size = new Size(204, 20);
            this._PasswordTextEdit.TabIndex = 8;
            this._PasswordTextEdit.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            this._PasswordTextEdit.Value = "";
            this._PasswordTextEdit.ValueType = null;
            // 
            // _UsernameTextEdit
            // 
            this._UsernameTextEdit.FieldName = null;
            this._UsernameTextEdit.IsRequiredField = false;
            this._UsernameTextEdit.Location = new Point(148, 166);
            this._UsernameTextEdit.Name = "_UsernameTextEdit";
            this._UsernameTextEdit.Size = new Size(204, 20);
            this._UsernameTextEdit.TabIndex = 5;
            this._UsernameTextEdit.Value = "";
            this._UsernameTextEdit.ValueType = null;
            // 
            // _TrustedConnCheckEdit
            // 
            this._TrustedConnCheckEdit.AutoSize = false;
            this._TrustedConnCheckEdit.CheckedDefault = false;
            this._TrustedConnCheckEdit.Cursor = Cursors.Arrow;
            this._TrustedConnCheckEdit.LabelStyle = LabelStyle.NormalControl;
            this._TrustedConnCheckEdit.Location = new Point(148, 137);
            this._TrustedConnCheckEdit.Name = "_TrustedConnCheckEdit";
            this._TrustedConnCheckEdit.Size = new Size(154, 20);
            this._TrustedConnCheckEdit.TabIndex = 2;
            this._TrustedConnCheckEdit.Text = "WindowsAuthentication";
            this._TrustedConnCheckEdit.Values.Text = "WindowsAuthentication";
            this._TrustedConnCheckEdit.CheckedChanged += new EventHandler(this.TrustedConnCheckEdit_CheckedChanged);
            // 
            // _PasswordLabel
            // 
            this._PasswordLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this._PasswordLabel.Location = new Point(30, 201);
            this._PasswordLabel.Name = "_PasswordLabel";
            this._PasswordLabel.Size = new Size(62, 20);
            this._PasswordLabel.TabIndex = 7;
            this._PasswordLabel.Values.Text = "Password";
            // 
            // _NameLabel
            // 
            this._NameLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this._NameLabel.Location = new Point(30, 166);
            this._NameLabel.Name = "_NameLabel";
            this._NameLabel.Size = new Size(68, 20);
            this._NameLabel.TabIndex = 4;
            this._NameLabel.Values.Text = "UserName";
            // 
            // _LoginSubTitleLabel
            // 
            this._LoginSubTitleLabel.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this._LoginSubTitleLabel.ForeColor = Color.DimGray;
            this._LoginSubTitleLabel.Location = new Point(3, 18);
            this._LoginSubTitleLabel.Name = "_LoginSubTitleLabel";
            this._LoginSubTitleLabel.Size = new Size(104, 20);
            this._LoginSubTitleLabel.TabIndex = 0;
            this._LoginSubTitleLabel.Values.Text = "[Company name]";
            // 
            // _LoginFooterLabel
            // 
            this._LoginFooterLabel.BackColor = Color.White;
            this._LoginFooterLabel.BackColorBegin = Color.WhiteSmoke;
            this._LoginFooterLabel.BackColorEnd = Color.FromArgb(64, 64, 64);
            this._LoginFooterLabel.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._LoginFooterLabel.ForeColor = Color.White;
            this._LoginFooterLabel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._LoginFooterLabel.Location = new Point(0, 310);
            this._LoginFooterLabel.Name = "_LoginFooterLabel";
            this._LoginFooterLabel.Padding = new Padding(3, 3, 0, 0);
            this._LoginFooterLabel.Size = new Size(430, 20);
            this._LoginFooterLabel.TabIndex = 34;
            this._LoginFooterLabel.Text = "P o w e r e d   b y   Z e n i t h w o r k s";
            // 
            // _NcGradientLabel2
            // 
            this._NcGradientLabel2.BackColorBegin = Color.White;
            this._NcGradientLabel2.BackColorEnd = Color.White;
            this._NcGradientLabel2.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel2.ForeColor = Color.White;
            this._NcGradientLabel2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel2.Location = new Point(0, 159);
            this._NcGradientLabel2.Name = "_NcGradientLabel2";
            this._NcGradientLabel2.Size = new Size(430, 1);
            this._NcGradientLabel2.TabIndex = 39;
            this._NcGradientLabel2.Text = " ";
            // 
            // _NcGradientLabel3
            // 
            this._NcGradientLabel3.BackColor = Color.Gray;
            this._NcGradientLabel3.BackColorBegin = Color.Silver;
            this._NcGradientLabel3.BackColorEnd = Color.Silver;
            this._NcGradientLabel3.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel3.ForeColor = Color.Gray;
            this._NcGradientLabel3.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel3.Location = new Point(0, 158);
            this._NcGradientLabel3.Name = "_NcGradientLabel3";
            this._NcGradientLabel3.Size = new Size(430, 1);
            this._NcGradientLabel3.TabIndex = 3;
            this._NcGradientLabel3.Text = " ";
            // 
            // _NcGradientLabel4
            // 
            this._NcGradientLabel4.BackColor = Color.Gray;
            this._NcGradientLabel4.BackColorBegin = Color.Silver;
            this._NcGradientLabel4.BackColorEnd = Color.Silver;
            this._NcGradientLabel4.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel4.ForeColor = Color.Gray;
            this._NcGradientLabel4.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel4.Location = new Point(0, 193);
            this._NcGradientLabel4.Name = "_NcGradientLabel4";
            this._NcGradientLabel4.Size = new Size(430, 1);
            this._NcGradientLabel4.TabIndex = 6;
            this._NcGradientLabel4.Text = " ";
            // 
            // _NcGradientLabel5
            // 
            this._NcGradientLabel5.BackColorBegin = Color.White;
            this._NcGradientLabel5.BackColorEnd = Color.White;
            this._NcGradientLabel5.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel5.ForeColor = Color.White;
            this._NcGradientLabel5.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel5.Location = new Point(0, 194);
            this._NcGradientLabel5.Name = "_NcGradientLabel5";
            this._NcGradientLabel5.Size = new Size(430, 1);
            this._NcGradientLabel5.TabIndex = 41;
            this._NcGradientLabel5.Text = " ";
            // 
            // _NcGradientLabel6
            // 
            this._NcGradientLabel6.BackColor = Color.Gray;
            this._NcGradientLabel6.BackColorBegin = Color.Silver;
            this._NcGradientLabel6.BackColorEnd = Color.Silver;
            this._NcGradientLabel6.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel6.ForeColor = Color.Gray;
            this._NcGradientLabel6.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel6.Location = new Point(0, 228);
            this._NcGradientLabel6.Name = "_NcGradientLabel6";
            this._NcGradientLabel6.Size = new Size(430, 1);
            this._NcGradientLabel6.TabIndex = 9;
            this._NcGradientLabel6.Text = " ";
            // 
            // _NcGradientLabel7
            // 
            this._NcGradientLabel7.BackColorBegin = Color.White;
            this._NcGradientLabel7.BackColorEnd = Color.White;
            this._NcGradientLabel7.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel7.ForeColor = Color.White;
            this._NcGradientLabel7.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel7.Location = new Point(0, 229);
            this._NcGradientLabel7.Name = "_NcGradientLabel7";
            this._NcGradientLabel7.Size = new Size(430, 1);
            this._NcGradientLabel7.TabIndex = 43;
            this._NcGradientLabel7.Text = " ";
            // 
            // _NcGradientLabel8
            // 
            this._NcGradientLabel8.BackColor = Color.Gray;
            this._NcGradientLabel8.BackColorBegin = Color.DimGray;
            this._NcGradientLabel8.BackColorEnd = Color.DimGray;
            this._NcGradientLabel8.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel8.ForeColor = Color.Gray;
            this._NcGradientLabel8.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel8.Location = new Point(0, 308);
            this._NcGradientLabel8.Name = "_NcGradientLabel8";
            this._NcGradientLabel8.Size = new Size(430, 1);
            this._NcGradientLabel8.TabIndex = 46;
            this._NcGradientLabel8.Text = " ";
            // 
            // _NcGradientLabel9
            // 
            this._NcGradientLabel9.BackColorBegin = Color.White;
            this._NcGradientLabel9.BackColorEnd = Color.White;
            this._NcGradientLabel9.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel9.ForeColor = Color.White;
            this._NcGradientLabel9.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel9.Location = new Point(0, 309);
            this._NcGradientLabel9.Name = "_NcGradientLabel9";
            this._NcGradientLabel9.Size = new Size(430, 1);
            this._NcGradientLabel9.TabIndex = 45;
            this._NcGradientLabel9.Text = " ";
            // 
            // _NcGradientLabel10
            // 
            this._NcGradientLabel10.BackColorBegin = Color.Silver;
            this._NcGradientLabel10.BackColorEnd = Color.Silver;
            this._NcGradientLabel10.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel10.ForeColor = Color.White;
            this._NcGradientLabel10.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel10.Location = new Point(0, 114);
            this._NcGradientLabel10.Name = "_NcGradientLabel10";
            this._NcGradientLabel10.Size = new Size(430, 1);
            this._NcGradientLabel10.TabIndex = 1;
            this._NcGradientLabel10.Text = " ";
            // 
            // _LoginPictureBox
            // 
            this._LoginPictureBox.ImeMode = ImeMode.NoControl;
            this._LoginPictureBox.Location = new Point(0, 0);
            this._LoginPictureBox.Name = "_LoginPictureBox";
            this._LoginPictureBox.Size = new Size(430, 116);
            this._LoginPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this._LoginPictureBox.TabIndex = 11;
            this._LoginPictureBox.TabStop = false;
            // 
            // _ConfirmBasicSimpleButton
            // 
            this._ConfirmBasicSimpleButton.Location = new Point(262, 254);
            this._ConfirmBasicSimpleButton.Name = "_ConfirmBasicSimpleButton";
            this._ConfirmBasicSimpleButton.PaletteMode = PaletteMode.Office2007Black;
            this._ConfirmBasicSimpleButton.Size = new Size(90, 25);
            this._ConfirmBasicSimpleButton.TabIndex = 11;
            this._ConfirmBasicSimpleButton.Values.Image = global::SyvaRex.Client.Properties.Resources.key;
            this._ConfirmBasicSimpleButton.Values.Text = "Login";
            this._ConfirmBasicSimpleButton.Click += new EventHandler(this.OnConfirmBasicSimpleButtonClick);
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Location = new Point(148, 254);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.PaletteMode = PaletteMode.Office2007Black;
            this._CancelButton.Size = new Size(90, 25);
            this._CancelButton.TabIndex = 10;
            this._CancelButton.Values.Image = global::SyvaRex.Client.Properties.Resources.cross1;
            this._CancelButton.Values.Text = "Cancel";
            this._CancelButton.Click += new EventHandler(this._CancelButton_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this._ConfirmBasicSimpleButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new Size(430, 330);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ConfirmBasicSimpleButton);
            this.Controls.Add(this._NcGradientLabel10);
            this.Controls.Add(this._NcGradientLabel8);
            this.Controls.Add(this._NcGradientLabel9);
            this.Controls.Add(this._NcGradientLabel6);
            this.Controls.Add(this._NcGradientLabel7);
            this.Controls.Add(this._NcGradientLabel4);
            this.Controls.Add(this._NcGradientLabel5);
            this.Controls.Add(this._NcGradientLabel3);
            this.Controls.Add(this._NcGradientLabel2);
            this.Controls.Add(this._LoginFooterLabel);
            this.Controls.Add(this._LoginSubTitleLabel);
            this.Controls.Add(this._PasswordTextEdit);
            this.Controls.Add(this._UsernameTextEdit);
            this.Controls.Add(this._TrustedConnCheckEdit);
            this.Controls.Add(this._PasswordLabel);
            this.Controls.Add(this._NameLabel);
            this.Controls.Add(this._LoginPictureBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.PaletteMode = PaletteMode.Office2010Silver;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LoginForm";
            this.Controls.SetChildIndex(this._LoginPictureBox, 0);
            this.Controls.SetChildIndex(this._NameLabel, 0);
            this.Controls.SetChildIndex(this._PasswordLabel, 0);
            this.Controls.SetChildIndex(this._TrustedConnCheckEdit, 0);
            this.Controls.SetChildIndex(this._UsernameTextEdit, 0);
            this.Controls.SetChildIndex(this._PasswordTextEdit, 0);
            this.Controls.SetChildIndex(this._LoginSubTitleLabel, 0);
            this.Controls.SetChildIndex(this._LoginFooterLabel, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel2, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel3, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel5, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel4, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel7, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel6, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel9, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel8, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel10, 0);
            this.Controls.SetChildIndex(this._ConfirmBasicSimpleButton, 0);
            this.Controls.SetChildIndex(this._CancelButton, 0);
            ((ISupportInitialize)(this._LoginPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
