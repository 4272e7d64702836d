/*
 * Shows and edits one system user as the view half of a SystemUserPresenter. The constructor
 * builds the controls, hands this form and the user id to the presenter, runs its Initialize, and
 * then sets localized captions. The presenter fills the controls through UpdateView and reads them
 * back through ValidateInput and ExtractSystemUsersContextData. Button clicks, closing and
 * RefreshData reach it only by raising the four public events. The authentication type crosses
 * this boundary as an int: 0 for Application and 1 for Windows.
 */
namespace SyvaRex.Client.Controls.Core.Security.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using SyvaRex.Client.Common;
    using SyvaRex.Client.Common.ApplicationEngine;
    using SyvaRex.Client.Common.Presentation.Context;
    using SyvaRex.Client.Common.Presentation.Exceptions;
    using SyvaRex.Client.Common.Presentation.Forms;
    using SyvaRex.Client.Common.Security.Forms;
    using SyvaRex.Client.Controls.Core.Common.Forms;
    using SyvaRex.Client.Presenters.Security.Presenters;
    using SyvaRex.Client.Widgets.Core;
    using SyvaRex.Server.Common.Attributes.Validation;
    using SyvaRex.Server.Common.Core.Localization;
    using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;

    public class SystemUserForm:MsForm, ISystemUserForm
    {
        private IContainer components;
        private NcRadioButton _ApplicationAuthenticationTypeRadioButton;
        private NcRadioButton _WindowsAuthenticationTypeRadioButton;
        private NcTextEdit _FirstNameTextEdit;
        private NcLabel _FirstNameLabel;
        private NcLabel _PasswordLabel;
        private NcLabel _PasswordConfirmLabel;
        private NcTextEdit _EmailTextEdit;
        private NcLabel _EmailLabel;
        private NcTextEdit _UsernameTextEdit;
        private NcLabel _UsernameLabel;
        private NcTextEdit _LastNameTextEdit;
        private NcLabel _LastNameLabel;
        private NcCheckBox _IsSuperuserCheckBox;
        private NcMaskedTextBox _PasswordConfirmTextEdit;
        private NcMaskedTextBox _PasswordTextEdit;
        private KryptonGroupBox _AuthenticationTypeGroupBox;
        private KryptonGroupBox _UserDataGroupBox;
        private KryptonButton _CancelButton;
        private KryptonButton _ChangePasswordButton;
        private KryptonButton _ConfirmButton;

        /// <summary>
        /// Created once in the constructor. Its AddMode flag decides whether ValidateInput compares
        /// the two password boxes.
        /// </summary>
        private readonly SystemUserPresenter _SystemUserPresenter;

        /// <summary>
        /// Raised by the view command handlers and by RefreshData below, with the sender and
        /// arguments passed through.
        /// </summary>
        public event EventHandler RaiseSave;
        public event EventHandler RaiseFormClosing;
        public event EventHandler RaiseChangePassword;
        public event EventHandler RaiseRefreshData;

        #region "Constructors"

        public SystemUserForm(object idSystemUser)
        {
            // The controls must exist before the presenter is built, because the presenter is
            // given this form as its view and may fill it during Initialize.
            InitializeComponent();

            this._SystemUserPresenter = new SystemUserPresenter(this, idSystemUser);
            this._SystemUserPresenter.Initialize();

            // Runs after Initialize, so this localized title replaces any title set while the
            // presenter initialized.
            this.Text = LocalizationManager.GetLocalizedText("SystemUserForm");

            this._ApplicationAuthenticationTypeRadioButton.Text = LocalizationManager.GetLocalizedText("Application");
            this._WindowsAuthenticationTypeRadioButton.Text = LocalizationManager.GetLocalizedText("Windows");
            this._AuthenticationTypeGroupBox.Text = LocalizationManager.GetLocalizedText("AuthenticationType");

            this._FirstNameLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityFirstName");
            this._LastNameLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityLastName");
            this._UsernameLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityUsername");
            this._EmailLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityEmail");
            this._PasswordConfirmLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityPasswordConfirm");
            this._PasswordLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityPassword");
            this._IsSuperuserCheckBox.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityIsSuperuser");
            this._UserDataGroupBox.Text = LocalizationManager.GetLocalizedText("UserData");
 
            this._ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            this._CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            this._ChangePasswordButton.Text = LocalizationManager.GetLocalizedText("ChangePassword");
        }

        #endregion

        /// <summary>
        /// The components container owns the text boxes and checkbox that were created with it, so
        /// disposing it releases them too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemUserForm));
            this._PasswordConfirmTextEdit = new NcMaskedTextBox(this.components);
            this._PasswordTextEdit = new NcMaskedTextBox(this.components);
            this._IsSuperuserCheckBox = new NcCheckBox(this.components);
            this._PasswordLabel = new NcLabel();
            this._PasswordConfirmLabel = new NcLabel();
            this._EmailTextEdit = new NcTextEdit(this.components);
            this._EmailLabel = new NcLabel();
            this._UsernameTextEdit = new NcTextEdit(this.components);
            this._UsernameLabel = new NcLabel();
            this._LastNameTextEdit = new NcTextEdit(this.components);
            this._LastNameLabel = new NcLabel();
            this._FirstNameTextEdit = new NcTextEdit(this.components);
            this._FirstNameLabel = new NcLabel();
            this._WindowsAuthenticationTypeRadioButton = new NcRadioButton();
            this._ApplicationAuthenticationTypeRadioButton = new NcRadioButton();
            this._AuthenticationTypeGroupBox = new KryptonGroupBox();
            this._CancelButton = new KryptonButton();
            this._UserDataGroupBox = new KryptonGroupBox();
            this._ChangePasswordButton = new KryptonButton();
            this._ConfirmButton = new KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this._AuthenticationTypeGroupBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._AuthenticationTypeGroupBox.Panel)).BeginInit();
            this._AuthenticationTypeGroupBox.Panel.SuspendLayout();
            this._AuthenticationTypeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._UserDataGroupBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._UserDataGroupBox.Panel)).BeginInit();
            this._UserDataGroupBox.Panel.SuspendLayout();
            this._UserDataGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PasswordConfirmTextEdit
            // 
            this._PasswordConfirmTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._PasswordConfirmTextEdit.IsRequiredField = false;
            this._PasswordConfirmTextEdit.Location = new System.Drawing.Point(143, 144);
            this._PasswordConfirmTextEdit.Name = "_PasswordConfirmTextEdit";
            this._PasswordConfirmTextEdit.PasswordChar = '*';
            this._PasswordConfirmTextEdit.Size = new System.Drawing.Size(244, 20);
            this._PasswordConfirmTextEdit.TabIndex = 11;
            this._PasswordConfirmTextEdit.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this._PasswordConfirmTextEdit.Value = "";
            this._PasswordConfirmTextEdit.ValueType = null;
            // 
            // _PasswordTextEdit
            // 
            this._PasswordTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._PasswordTextEdit.IsRequiredField = false;
            this._PasswordTextEdit.Location = new System.Drawing.Point(143, 118);
            this._PasswordTextEdit.Name = "_PasswordTextEdit";
            this._PasswordTextEdit.PasswordChar = '*';
            this._PasswordTextEdit.Size = new System.Drawing.Size(244, 20);
            this._PasswordTextEdit.TabIndex = 9;
            this._PasswordTextEdit.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this._PasswordTextEdit.Value = "";
            this._PasswordTextEdit.ValueType = null;
            // 
            // _IsSuperuserCheckBox
            // 
            this._IsSuperuserCheckBox.AutoSize = false;
            this._IsSuperuserCheckBox.CheckedDefault = false;
            this._IsSuperuserCheckBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._IsSuperuserCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this._IsSuperuserCheckBox.Location = new System.Drawing.Point(143, 173);
            this._IsSuperuserCheckBox.Name = "_IsSuperuserCheckBox";
            this._IsSuperuserCheckBox.Size = new System.Drawing.Size(244, 20);
            this._IsSuperuserCheckBox.TabIndex = 12;
            this._IsSuperuserCheckBox.Text = "IsSuperuser";
            this._IsSuperuserCheckBox.Values.Text = "IsSuperuser";
            // 
            // _PasswordLabel
            // 
            this._PasswordLabel.Location = new System.Drawing.Point(11, 116);
            this._PasswordLabel.Name = "_PasswordLabel";
            this._PasswordLabel.Size = new System.Drawing.Size(62, 20);
            this._PasswordLabel.TabIndex = 8;
            this._PasswordLabel.Values.Text = "Password";
            // 
            // _PasswordConfirmLabel
            // 
            this._PasswordConfirmLabel.Location = new System.Drawing.Point(11, 142);
            this._PasswordConfirmLabel.Name = "_PasswordConfirmLabel";
            this._PasswordConfirmLabel.Size = new System.Drawing.Size(106, 20);
            this._PasswordConfirmLabel.TabIndex = 10;
            this._PasswordConfirmLabel.Values.Text = "PasswordConfirm";
            // 
            // _EmailTextEdit
            // 
            this._EmailTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._EmailTextEdit.FieldName = null;
            this._EmailTextEdit.IsRequiredField = false;
            this._EmailTextEdit.Location = new System.Drawing.Point(143, 91);
            this._EmailTextEdit.Name = "_EmailTextEdit";
            this._EmailTextEdit.Size = new System.Drawing.Size(244, 20);
            this._EmailTextEdit.TabIndex = 7;
            this._EmailTextEdit.Value = "";
            this._EmailTextEdit.ValueType = null;
            // 
            // _EmailLabel
            // 
            this._EmailLabel.Location = new System.Drawing.Point(11, 90);
            this._EmailLabel.Name = "_EmailLabel";
            this._EmailLabel.Size = new System.Drawing.Size(40, 20);
            this._EmailLabel.TabIndex = 6;
            this._EmailLabel.Values.Text = "Email";
            // 
            // _UsernameTextEdit
            // 
            this._UsernameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._UsernameTextEdit.FieldName = null;
            this._UsernameTextEdit.IsRequiredField = false;
            this._UsernameTextEdit.Location = new System.Drawing.Point(143, 65);
            this._UsernameTextEdit.Name = "_UsernameTextEdit";
            this._UsernameTextEdit.Size = new System.Drawing.Size(244, 20);
            this._UsernameTextEdit.TabIndex = 5;
            this._UsernameTextEdit.Value = "";
            this._UsernameTextEdit.ValueType = null;
            // 
            // _UsernameLabel
            // 
            this._UsernameLabel.Location = new System.Drawing.Point(11, 64);
            this._UsernameLabel.Name = "_UsernameLabel";
            this._UsernameLabel.Size = new System.Drawing.Size(65, 20);
            this._UsernameLabel.TabIndex = 4;
            this._UsernameLabel.Values.Text = "Username";
            // 
            // _LastNameTextEdit
            // 
            this._LastNameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._LastNameTextEdit.FieldName = null;
            this._LastNameTextEdit.IsRequiredField = false;
            this._LastNameTextEdit.Location = new System.Drawing.Point(143, 39);
            this._LastNameTextEdit.Name = "_LastNameTextEdit";
            this._LastNameTextEdit.Size = new System.Drawing.Size(244, 20);
            this._LastNameTextEdit.TabIndex = 3;
            this._LastNameTextEdit.Value = "";
            this._LastNameTextEdit.ValueType = null;
            // 
            // _LastNameLabel
            // 
            this._LastNameLabel.Location = new System.Drawing.Point(11, 38);
            this._LastNameLabel.Name = "_LastNameLabel";
            this._LastNameLabel.Size = new System.Drawing.Size(65, 20);
            this._LastNameLabel.TabIndex = 2;
            this._LastNameLabel.Values.Text = "LastName";
            // 
            // _FirstNameTextEdit
            // 
            this._FirstNameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._FirstNameTextEdit.FieldName = null;
            this._FirstNameTextEdit.IsRequiredField = false;
            this._FirstNameTextEdit.Location = new System.Drawing.Point(143, 13);
            this._FirstNameTextEdit.Name = "_FirstNameTextEdit";
            this._FirstNameTextEdit.Size = new System.Drawing.Size(244, 20);
            this._FirstNameTextEdit.TabIndex = 1;
            this._FirstNameTextEdit.Value = "";
            this._FirstNameTextEdit.ValueType = null;
            // 
            // _FirstNameLabel
            // 
            this._FirstNameLabel.Location = new System.Drawing.Point(11, 12);
            this._FirstNameLabel.Name = "_FirstNameLabel";
            this._FirstNameLabel.Size = new System.Drawing.Size(66, 20);
            this._FirstNameLabel.TabIndex = 0;
            this._FirstNameLabel.Values.Text = "FirstName";
            // 
            // _WindowsAuthenticationTypeRadioButton
            // 
            this._WindowsAuthenticationTypeRadioButton.AutoSize = false;
            this._WindowsAuthenticationTypeRadioButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._WindowsAuthenticationTypeRadioButton.Location = new System.Drawing.Point(143, 10);
            this._WindowsAuthenticationTypeRadioButton.Name = "_WindowsAuthenticationTypeRadioButton";
            this._WindowsAuthenticationTypeRadioButton.Size = new System.Drawing.Size(73, 20);
            this._WindowsAuthenticationTypeRadioButton.TabIndex = 1;
            this._WindowsAuthenticationTypeRadioButton.Values.Text = "Windows";
            // 
            // _ApplicationAuthenticationTypeRadioButton
            // 
            this._ApplicationAuthenticationTypeRadioButton.AutoSize = false;
            this._ApplicationAuthenticationTypeRadioButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._ApplicationAuthenticationTypeRadioButton.Location = new System.Drawing.Point(15, 10);
            this._ApplicationAuthenticationTypeRadioButton.Name = "_ApplicationAuthenticationTypeRadioButton";
            this._ApplicationAuthenticationTypeRadioButton.Size = new System.Drawing.Size(84, 20);
            this._ApplicationAuthenticationTypeRadioButton.TabIndex = 0;
            this._ApplicationAuthenticationTypeRadioButton.Values.Text = "Application";
            // 
            // _AuthenticationTypeGroupBox
            // 
            this._AuthenticationTypeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._AuthenticationTypeGroupBox.Location = new System.Drawing.Point(12, 12);
            this._AuthenticationTypeGroupBox.Name = "_AuthenticationTypeGroupBox";
            this._AuthenticationTypeGroupBox.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            // 
            // _AuthenticationTypeGroupBox.Panel
            // 
            this._AuthenticationTypeGroupBox.Panel.Controls.Add(this._WindowsAuthenticationTypeRadioButton);
            this._AuthenticationTypeGroupBox.Panel.Controls.Add(this._ApplicationAuthenticationTypeRadioButton);
            this._AuthenticationTypeGroupBox.Size = new System.Drawing.Size(425, 63);
            this._AuthenticationTypeGroupBox.TabIndex = 1;
            this._AuthenticationTypeGroupBox.Text = "AuthenticationType";
            this._AuthenticationTypeGroupBox.Values.Heading = "AuthenticationType";
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(347, 335);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._CancelButton.Size = new System.Drawing.Size(90, 25);
            this._CancelButton.TabIndex = 5;
            this._CancelButton.Values.Image = global::SyvaRex.Client.Properties.Resources.cross1;
            this._CancelButton.Values.Text = "Cancel";
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _UserDataGroupBox
            // 
            this._UserDataGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._UserDataGroupBox.Location = new System.Drawing.Point(12, 86);
            this._UserDataGroupBox.Name = "_UserDataGroupBox";
            this._UserDataGroupBox.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            // 
            // _UserDataGroupBox.Panel
            // 
            this._UserDataGroupBox.Panel.Controls.Add(this._PasswordConfirmTextEdit);
            this._UserDataGroupBox.Panel.Controls.Add(this._FirstNameTextEdit);
            this._UserDataGroupBox.Panel.Controls.Add(this._PasswordTextEdit);
            this._UserDataGroupBox.Panel.Controls.Add(this._FirstNameLabel);
            this._UserDataGroupBox.Panel.Controls.Add(this._IsSuperuserCheckBox);
            this._UserDataGroupBox.Panel.Controls.Add(this._LastNameLabel);
            this._UserDataGroupBox.Panel.Controls.Add(this._PasswordLabel);
            this._UserDataGroupBox.Panel.Controls.Add(this._LastNameTextEdit);
            this._UserDataGroupBox.Panel.Controls.Add(this._PasswordConfirmLabel);
            this._UserDataGroupBox.Panel.Controls.Add(this._UsernameLabel);
            this._UserDataGroupBox.Panel.Controls.Add(this._EmailTextEdit);
            this._UserDataGroupBox.Panel.Controls.Add(this._UsernameTextEdit);
            this._UserDataGroupBox.Panel.Controls.Add(this._EmailLabel);
            this._UserDataGroupBox.Size = new System.Drawing.Size(425, 232);
            this._UserDataGroupBox.TabIndex = 2;
            this._UserDataGroupBox.Text = "User Data";
            this._UserDataGroupBox.Values.Heading = "User Data";
            // 
            // _ChangePasswordButton
            // 
            this._ChangePasswordButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ChangePasswordButton.Location = new System.Drawing.Point(12, 335);
            this._ChangePasswordButton.Name = "_ChangePasswordButton";
            this._ChangePasswordButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._ChangePasswordButton.Size = new System.Drawing.Size(144, 25);
            this._ChangePasswordButton.TabIndex = 3;
            this._ChangePasswordButton.Values.Image = global::SyvaRex.Client.Properties.Resources.key;
            this._ChangePasswordButton.Values.Text = "Change Password";
            this._ChangePasswordButton.Click += new System.EventHandler(this.OnChangePasswordButtonClick);
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ConfirmButton.Location = new System.Drawing.Point(251, 335);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._ConfirmButton.Size = new System.Drawing.Size(90, 25);
            this._ConfirmButton.TabIndex = 4;
            this._ConfirmButton.Values.Image = global::SyvaRex.Client.Properties.Resources.tick;
            this._ConfirmButton.Values.Text = "Confirm";
            this._ConfirmButton.Click += new System.EventHandler(this.OnConfirmButtonClick);
            // 
            // SystemUserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(455, 399);
            this.Controls.Add(this._ConfirmButton);
            this.Controls.Add(this._ChangePasswordButton);
            this.Controls.Add(this._UserDataGroupBox);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._AuthenticationTypeGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SystemUserForm";
            this.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SystemUserForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnSystemUserFormFormClosing);
            this.Controls.SetChildIndex(this._AuthenticationTypeGroupBox, 0);
            this.Controls.SetChildIndex(this._CancelButton, 0);
            this.Controls.SetChildIndex(this._UserDataGroupBox, 0);
            this.Controls.SetChildIndex(this._ChangePasswordButton, 0);
            this.Controls.SetChildIndex(this._ConfirmButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this._AuthenticationTypeGroupBox.Panel)).EndInit();
            this._AuthenticationTypeGroupBox.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._AuthenticationTypeGroupBox)).EndInit();
            this._AuthenticationTypeGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._UserDataGroupBox.Panel)).EndInit();
            this._UserDataGroupBox.Panel.ResumeLayout(false);
            this._UserDataGroupBox.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._UserDataGroupBox)).EndInit();
            this._UserDataGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region "ISystemUserForm Members"

        /// <summary>
        /// Copies the entity into the controls and uses the username as the window title.
        /// </summary>
        public void UpdateView(SystemUsersEntity systemUsersEntity)
        {
            this.Text = systemUsersEntity.Username;
            this._FirstNameTextEdit.Text = systemUsersEntity.FirstName;
            this._LastNameTextEdit.Text = systemUsersEntity.LastName;
            this._UsernameTextEdit.Text = systemUsersEntity.Username;
            this._EmailTextEdit.Text = systemUsersEntity.Email;
            this._IsSuperuserCheckBox.Checked = systemUsersEntity.IsSuperuser;

            // A non-null Id means an existing user. Its password boxes are locked, and the
            // password can then be changed only through the Change Password button's dialog.
            if (systemUsersEntity.Id != null)
            {
                this._PasswordTextEdit.Enabled = false;
                this._PasswordConfirmTextEdit.Enabled = false;
            }

            // Only a logged-in superuser can grant or remove the superuser flag; for anyone else
            // the checkbox is shown read-only.
            this._IsSuperuserCheckBox.Enabled = NcApplicationContext.LoggedUser.IsSuperuser;

            // Any value other than the Windows enum value, including unknown ones, selects the
            // Application option.
            if (systemUsersEntity.AuthenticationType == (int)SecurityEnums.AuthenticationTypes.Windows)
            {
                this._WindowsAuthenticationTypeRadioButton.Checked = true;
            }
            else
            {
                this._ApplicationAuthenticationTypeRadioButton.Checked = true; 
            }

        }

        public bool ValidateInput()
        {
            bool valid = true;

            // The two password boxes are compared only when a user is being added. For example,
            // "abc" and "abd" fail here, while in edit mode both boxes are disabled and skipped.
            if (this._SystemUserPresenter.AddMode)
            {
                if (!this._PasswordTextEdit.Text.Equals(this._PasswordConfirmTextEdit.Text))
                {
                    valid = false;
                }
            } 
            
            // The &= operator does not short-circuit, so the control validation still runs and
            // marks its fields even when the passwords differ.
            valid &= ValidatorUtils.ValidateInput(this.Controls);

            return valid;
        }

        public SystemUsersContextData ExtractSystemUsersContextData()
        {
            // The password is taken as raw text even when its box is disabled. The authentication
            // type comes from GetAuthenticationType.
            return new SystemUsersContextData(
                this._FirstNameTextEdit.Text, this._LastNameTextEdit.Text, this._UsernameTextEdit.Text, this._PasswordTextEdit.Text, 
                this._EmailTextEdit.Text, this._IsSuperuserCheckBox.Checked, this.GetAuthenticationType());
        }

        public void OpenSetPasswordForm(object idSystemUser)
        {
            // The factory builds the dialog for the given user id, and ShowDialog blocks until
            // that dialog closes.
            ISetPasswordForm setPasswordForm = ANcFactory.Instance().CreateSetPasswordForm(idSystemUser);

            setPasswordForm.ShowDialog();
        }

        #endregion

        #region "Private Methods"

        private int GetAuthenticationType()
        {
            if (this._ApplicationAuthenticationTypeRadioButton.Checked)
            {
                // Application is checked first, so it wins if both options were somehow checked.
                return 0;
            }
            else if (this._WindowsAuthenticationTypeRadioButton.Checked)
            {
                return 1;
            }

            // Returned when neither option is checked, such as before UpdateView has run.
            return -1;
        }

        #endregion       

        #region "View Commands"

        private void OnChangePasswordButtonClick(object sender, EventArgs e)
        {
            // Raised directly, not through ExceptionEventHandler.Run as save and closing are.
            this.RaiseChangePassword(sender, e);
        }

        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            // Save is raised through ExceptionEventHandler.Run rather than being invoked directly.
            ExceptionEventHandler.Run(this.RaiseSave, sender, e);
        }

        private void OnSystemUserFormFormClosing(object sender, FormClosingEventArgs e)
        {
            ExceptionEventHandler.Run(this.RaiseFormClosing, sender, e);
        }
        #endregion

        /// <summary>
        /// Close raises FormClosing, so RaiseFormClosing still reaches the presenter on cancel. The
        /// form's CancelButton setting also routes the Escape key to this button.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void RefreshData()
        {
            // Raised with this form as sender and null event arguments.
            this.RaiseRefreshData(this, null);
        }
    }
}
