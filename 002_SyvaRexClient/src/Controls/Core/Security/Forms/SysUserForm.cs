/*
 * Provides a modal dialog for creating or editing a system user, acting as the view for
 * SystemUserPresenter. The constructor builds the controls, then creates and initializes the
 * presenter with this form and the user id, and then localizes every caption. The presenter fills
 * the fields through UpdateView. The form reports user actions back through the Raise events and
 * offers ValidateInput, ExtractSystemUsersContextData and OpenSetPasswordForm as the
 * presenter-facing members.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Client.Presenters.Security.Presenters;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;

namespace SyvaRex.Client.Controls.Core.Security.Forms
{
    public class SysUserForm : NcDxForm, ISystemUserForm, INcForm
    {
        #region Members
        #region Views
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.GroupControl _AuthenticationTypeGroupBox;
        private DevExpress.XtraEditors.GroupControl _UserDataGroupBox;
        protected DevExpress.XtraEditors.SimpleButton _CancelButton;
        protected DevExpress.XtraEditors.SimpleButton _ConfirmButton;
        private DevExpress.XtraEditors.SimpleButton _ChangePasswordButton;
        private DevExpress.XtraEditors.RadioGroup _ApplicationAuthenticationTypeRadioGroup;
        private DevExpress.XtraEditors.LabelControl _FirstNameLabel;
        private DevExpress.XtraEditors.LabelControl _LastNameLabel;
        private DevExpress.XtraEditors.LabelControl _EmailLabel;
        private DevExpress.XtraEditors.LabelControl _PasswordConfirmLabel;
        private DevExpress.XtraEditors.LabelControl _PasswordLabel;
        private DevExpress.XtraEditors.CheckEdit _IsSuperuserCheckBox;
        private DevExpress.XtraEditors.TextEdit _PasswordConfirmTextEdit;
        private DevExpress.XtraEditors.TextEdit _PasswordTextEdit;
        private DevExpress.XtraEditors.TextEdit _EmailTextEdit;
        private DevExpress.XtraEditors.TextEdit _LastNameTextEdit;
        private DevExpress.XtraEditors.TextEdit _FirstNameTextEdit;
        private DevExpress.XtraEditors.TextEdit _UsernameTextEdit;
        private DevExpress.XtraEditors.LabelControl _UsernameLabel;
        #endregion

        /// <summary>
        /// Created once in the constructor with this form as its view, and kept for the form's
        /// lifetime.
        /// </summary>
        private readonly SystemUserPresenter _SystemUserPresenter;

        /// <summary>
        /// Raised from the Confirm button through ExceptionEventHandler.Run.
        /// </summary>
        public event EventHandler RaiseSave;

        public event EventHandler RaiseFormClosing;

        /// <summary>
        /// Raised directly from the Change Password button click.
        /// </summary>
        public event EventHandler RaiseChangePassword;

        public event EventHandler RaiseRefreshData;
        #endregion

        #region Constructors
        public SysUserForm(Object idSystemUser)
        {
            // Must run first, because the presenter receives this form and the view methods read
            // these controls.
            InitializeComponent();

            _SystemUserPresenter = new SystemUserPresenter(this, idSystemUser);
            _SystemUserPresenter.Initialize();

            // set captions
            Text = LocalizationManager.GetLocalizedText("SystemUserForm");

            var radioGroupItems = _ApplicationAuthenticationTypeRadioGroup.Properties.Items;
            foreach (RadioGroupItem radioGroupItem in radioGroupItems)
            {
                // Each item's boxed int Value is compared to the Application enum value; every
                // item that does not match gets the "Windows" text.
                radioGroupItem.Description = LocalizationManager.GetLocalizedText(radioGroupItem.Value.Equals((int)SecurityEnums.AuthenticationTypes.Application) ? "Application" : "Windows");
            }

            _AuthenticationTypeGroupBox.Text = LocalizationManager.GetLocalizedText("AuthenticationType");

            _FirstNameLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityFirstName");
            _LastNameLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityLastName");
            _UsernameLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityUsername");
            _EmailLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityEmail");
            _PasswordConfirmLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityPasswordConfirm");
            _PasswordLabel.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityPassword");
            _IsSuperuserCheckBox.Text = LocalizationManager.GetLocalizedText("SystemUsersEntityIsSuperuser");
            _UserDataGroupBox.Text = LocalizationManager.GetLocalizedText("UserData");

            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _ChangePasswordButton.Text = LocalizationManager.GetLocalizedText("ChangePassword");
        }
        #endregion
        
        #region Overriden Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Members

        public void UpdateView(SystemUsersEntity systemUsersEntity)
        {
            Text = systemUsersEntity.Username;

            _FirstNameTextEdit.Text = systemUsersEntity.FirstName;
            _LastNameTextEdit.Text = systemUsersEntity.LastName;
            _UsernameTextEdit.Text = systemUsersEntity.Username;
            _EmailTextEdit.Text = systemUsersEntity.Email;
            _IsSuperuserCheckBox.Checked = systemUsersEntity.IsSuperuser;

            // A non-null Id marks an existing user, so the password fields are locked; passwords
            // are then changed through the Change Password button.
            if (systemUsersEntity.Id != null)
            {
                _PasswordTextEdit.Enabled = false;
                _PasswordConfirmTextEdit.Enabled = false;
            }

            // Only a logged-in superuser can grant or revoke superuser rights; for anyone else the
            // box shows the value but stays read-only.
            _IsSuperuserCheckBox.Enabled = NcApplicationContext.LoggedUser.IsSuperuser;

            // Windows maps to index 1, and every other value, Application included, maps to index
            // 0.
            if (systemUsersEntity.AuthenticationType == (int)SecurityEnums.AuthenticationTypes.Windows)
            {
                _ApplicationAuthenticationTypeRadioGroup.SelectedIndex = 1;
            }
            else
            {
                _ApplicationAuthenticationTypeRadioGroup.SelectedIndex = 0;
            }
        }

        public Boolean ValidateInput()
        {
            Boolean result = true;

            // At add mode
            if (_SystemUserPresenter.AddMode)
            {
                // In add mode a mismatch fails validation, e.g. "abc" against "abd" gives false.
                if (!_PasswordTextEdit.Text.Equals(_PasswordConfirmTextEdit.Text))
                {
                    result = false;
                }
            }

            // The non-short-circuit &= still runs the control validators when the password check
            // has already failed, so every invalid control is flagged in one pass.
            result &= ValidatorUtils.ValidateInput(Controls);
            return result;
        }

        public SystemUsersContextData ExtractSystemUsersContextData()
        {
            // The authentication type is taken from the radio index, not from the item values.
            return new SystemUsersContextData(_FirstNameTextEdit.Text, _LastNameTextEdit.Text, _UsernameTextEdit.Text, _PasswordTextEdit.Text, _EmailTextEdit.Text, _IsSuperuserCheckBox.Checked, GetAuthenticationType());
        }

        public void OpenSetPasswordForm(Object idSystemUser)
        {
            ISetPasswordForm setPasswordForm = ANcFactory.Instance().CreateSetPasswordForm(idSystemUser);
            // ShowDialog blocks until the password dialog closes.
            setPasswordForm.ShowDialog();
        }
        #endregion

        private int GetAuthenticationType()
        {
            // Index 0 returns 0 and index 1 returns 1; when nothing is selected (index -1), -1 is
            // returned.
            if (_ApplicationAuthenticationTypeRadioGroup.SelectedIndex == 0)
            {
                return 0;
            }
            if (_ApplicationAuthenticationTypeRadioGroup.SelectedIndex == 1)
            {
                return 1;
            }

            return -1;
        }

        #region Events
        private void OnChangePasswordButtonClick(object sender, EventArgs e)
        {
            RaiseChangePassword(sender, e);
        }

        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            // Wrapping in ExceptionEventHandler.Run lets handler exceptions go to that shared
            // helper rather than escape the click.
            ExceptionEventHandler.Run(RaiseSave, sender, e);
        }

        private void OnSystemUserFormFormClosing(object sender, FormClosingEventArgs e)
        {
            ExceptionEventHandler.Run(RaiseFormClosing, sender, e);
        }

        /// <summary>
        /// Close raises FormClosing, so RaiseFormClosing fires on cancel as well; Escape reaches
        /// here too, because this button is the form's CancelButton.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        
        #region Other Required Methods (WinForms)
        /// <summary>
        /// Designer layout and event wiring; the English captions set here are overwritten by the
        /// localized texts in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            _AuthenticationTypeGroupBox = new DevExpress.XtraEditors.GroupControl();
            _ApplicationAuthenticationTypeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            _UserDataGroupBox = new DevExpress.XtraEditors.GroupControl();
            _ChangePasswordButton = new DevExpress.XtraEditors.SimpleButton();
            _UsernameTextEdit = new DevExpress.XtraEditors.TextEdit();
            _UsernameLabel = new DevExpress.XtraEditors.LabelControl();
            _PasswordConfirmTextEdit = new DevExpress.XtraEditors.TextEdit();
            _PasswordTextEdit = new DevExpress.XtraEditors.TextEdit();
            _EmailTextEdit = new DevExpress.XtraEditors.TextEdit();
            _LastNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            _FirstNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            _IsSuperuserCheckBox = new DevExpress.XtraEditors.CheckEdit();
            _PasswordConfirmLabel = new DevExpress.XtraEditors.LabelControl();
            _PasswordLabel = new DevExpress.XtraEditors.LabelControl();
            _EmailLabel = new DevExpress.XtraEditors.LabelControl();
            _LastNameLabel = new DevExpress.XtraEditors.LabelControl();
            _FirstNameLabel = new DevExpress.XtraEditors.LabelControl();
            _CancelButton = new DevExpress.XtraEditors.SimpleButton();
            _ConfirmButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._AuthenticationTypeGroupBox)).BeginInit();
            this._AuthenticationTypeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ApplicationAuthenticationTypeRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._UserDataGroupBox)).BeginInit();
            this._UserDataGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._UsernameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PasswordConfirmTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PasswordTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._EmailTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LastNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._FirstNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._IsSuperuserCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _AuthenticationTypeGroupBox
            // 
            this._AuthenticationTypeGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._AuthenticationTypeGroupBox.Controls.Add(this._ApplicationAuthenticationTypeRadioGroup);
            this._AuthenticationTypeGroupBox.Location = new System.Drawing.Point(11, 11);
            this._AuthenticationTypeGroupBox.Name = "_AuthenticationTypeGroupBox";
            this._AuthenticationTypeGroupBox.Size = new System.Drawing.Size(332, 58);
            this._AuthenticationTypeGroupBox.TabIndex = 0;
            this._AuthenticationTypeGroupBox.Text = "Authentication type";
            // 
            // _ApplicationAuthenticationTypeRadioGroup
            // 
            this._ApplicationAuthenticationTypeRadioGroup.Location = new System.Drawing.Point(5, 23);
            this._ApplicationAuthenticationTypeRadioGroup.Name = "_ApplicationAuthenticationTypeRadioGroup";
            this._ApplicationAuthenticationTypeRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._ApplicationAuthenticationTypeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this._ApplicationAuthenticationTypeRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ApplicationAuthenticationTypeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Application"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Windows")});
            this._ApplicationAuthenticationTypeRadioGroup.Size = new System.Drawing.Size(268, 31);
            this._ApplicationAuthenticationTypeRadioGroup.TabIndex = 0;
            // 
            // _UserDataGroupBox
            // 
            this._UserDataGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._UserDataGroupBox.Controls.Add(this._ChangePasswordButton);
            this._UserDataGroupBox.Controls.Add(this._UsernameTextEdit);
            this._UserDataGroupBox.Controls.Add(this._UsernameLabel);
            this._UserDataGroupBox.Controls.Add(this._PasswordConfirmTextEdit);
            this._UserDataGroupBox.Controls.Add(this._PasswordTextEdit);
            this._UserDataGroupBox.Controls.Add(this._EmailTextEdit);
            this._UserDataGroupBox.Controls.Add(this._LastNameTextEdit);
            this._UserDataGroupBox.Controls.Add(this._FirstNameTextEdit);
            this._UserDataGroupBox.Controls.Add(this._IsSuperuserCheckBox);
            this._UserDataGroupBox.Controls.Add(this._PasswordConfirmLabel);
            this._UserDataGroupBox.Controls.Add(this._PasswordLabel);
            this._UserDataGroupBox.Controls.Add(this._EmailLabel);
            this._UserDataGroupBox.Controls.Add(this._LastNameLabel);
            this._UserDataGroupBox.Controls.Add(this._FirstNameLabel);
            this._UserDataGroupBox.Location = new System.Drawing.Point(11, 75);
            this._UserDataGroupBox.Name = "_UserDataGroupBox";
            this._UserDataGroupBox.Size = new System.Drawing.Size(332, 231);
            this._UserDataGroupBox.TabIndex = 1;
            this._UserDataGroupBox.Text = "User data";
            // 
            // _ChangePasswordButton
            // 
            this._ChangePasswordButton.Image = global::SyvaRex.Client.Properties.Resources.grey_key_16;
            this._ChangePasswordButton.Location = new System.Drawing.Point(141, 172);
            this._ChangePasswordButton.Name = "_ChangePasswordButton";
            this._ChangePasswordButton.Size = new System.Drawing.Size(132, 24);
            this._ChangePasswordButton.TabIndex = 12;
            this._ChangePasswordButton.Text = "Change Password";
            this._ChangePasswordButton.Click += new System.EventHandler(this.OnChangePasswordButtonClick);
            // 
            // _UsernameTextEdit
            // 
            this._UsernameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._UsernameTextEdit.Location = new System.Drawing.Point(141, 75);
            this._UsernameTextEdit.Name = "_UsernameTextEdit";
            this._UsernameTextEdit.Size = new System.Drawing.Size(170, 20);
            this._UsernameTextEdit.TabIndex = 5;
            // 
            // _UsernameLabel
            // 
            this._UsernameLabel.Location = new System.Drawing.Point(12, 78);
            this._UsernameLabel.Name = "_UsernameLabel";
            this._UsernameLabel.Size = new System.Drawing.Size(79, 13);
            this._UsernameLabel.TabIndex = 4;
            this._UsernameLabel.Text = "_UsernameLabel";
            // 
            // _PasswordConfirmTextEdit
            // 
            this._PasswordConfirmTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._PasswordConfirmTextEdit.Location = new System.Drawing.Point(141, 147);
            this._PasswordConfirmTextEdit.Name = "_PasswordConfirmTextEdit";
            this._PasswordConfirmTextEdit.Properties.PasswordChar = '*';
            this._PasswordConfirmTextEdit.Size = new System.Drawing.Size(170, 20);
            this._PasswordConfirmTextEdit.TabIndex = 11;
            // 
            // _PasswordTextEdit
            // 
            this._PasswordTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._PasswordTextEdit.Location = new System.Drawing.Point(141, 123);
            this._PasswordTextEdit.Name = "_PasswordTextEdit";
            this._PasswordTextEdit.Properties.PasswordChar = '*';
            this._PasswordTextEdit.Size = new System.Drawing.Size(170, 20);
            this._PasswordTextEdit.TabIndex = 9;
            // 
            // _EmailTextEdit
            // 
            this._EmailTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._EmailTextEdit.Location = new System.Drawing.Point(141, 99);
            this._EmailTextEdit.Name = "_EmailTextEdit";
            this._EmailTextEdit.Size = new System.Drawing.Size(170, 20);
            this._EmailTextEdit.TabIndex = 7;
            // 
            // _LastNameTextEdit
            // 
            this._LastNameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._LastNameTextEdit.Location = new System.Drawing.Point(141, 51);
            this._LastNameTextEdit.Name = "_LastNameTextEdit";
            this._LastNameTextEdit.Size = new System.Drawing.Size(170, 20);
            this._LastNameTextEdit.TabIndex = 3;
            // 
            // _FirstNameTextEdit
            // 
            this._FirstNameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._FirstNameTextEdit.Location = new System.Drawing.Point(141, 27);
            this._FirstNameTextEdit.Name = "_FirstNameTextEdit";
            this._FirstNameTextEdit.Size = new System.Drawing.Size(170, 20);
            this._FirstNameTextEdit.TabIndex = 1;
            // 
            // _IsSuperuserCheckBox
            // 
            this._IsSuperuserCheckBox.Location = new System.Drawing.Point(139, 203);
            this._IsSuperuserCheckBox.Name = "_IsSuperuserCheckBox";
            this._IsSuperuserCheckBox.Properties.Caption = "Is superuser?";
            this._IsSuperuserCheckBox.Size = new System.Drawing.Size(172, 19);
            this._IsSuperuserCheckBox.TabIndex = 13;
            // 
            // _PasswordConfirmLabel
            // 
            this._PasswordConfirmLabel.Location = new System.Drawing.Point(11, 150);
            this._PasswordConfirmLabel.Name = "_PasswordConfirmLabel";
            this._PasswordConfirmLabel.Size = new System.Drawing.Size(114, 13);
            this._PasswordConfirmLabel.TabIndex = 10;
            this._PasswordConfirmLabel.Text = "_PasswordConfirmLabel";
            // 
            // _PasswordLabel
            // 
            this._PasswordLabel.Location = new System.Drawing.Point(14, 126);
            this._PasswordLabel.Name = "_PasswordLabel";
            this._PasswordLabel.Size = new System.Drawing.Size(77, 13);
            this._PasswordLabel.TabIndex = 8;
            this._PasswordLabel.Text = "_PasswordLabel";
            // 
            // _EmailLabel
            // 
            this._EmailLabel.Location = new System.Drawing.Point(12, 102);
            this._EmailLabel.Name = "_EmailLabel";
            this._EmailLabel.Size = new System.Drawing.Size(55, 13);
            this._EmailLabel.TabIndex = 6;
            this._EmailLabel.Text = "_EmailLabel";
            // 
            // _LastNameLabel
            // 
            this._LastNameLabel.Location = new System.Drawing.Point(12, 54);
            this._LastNameLabel.Name = "_LastNameLabel";
            this._LastNameLabel.Size = new System.Drawing.Size(78, 13);
            this._LastNameLabel.TabIndex = 2;
            this._LastNameLabel.Text = "_LastNameLabel";
            // 
            // _FirstNameLabel
            // 
            this._FirstNameLabel.Location = new System.Drawing.Point(11, 30);
            this._FirstNameLabel.Name = "_FirstNameLabel";
            this._FirstNameLabel.Size = new System.Drawing.Size(79, 13);
            this._FirstNameLabel.TabIndex = 0;
            this._FirstNameLabel.Text = "_FirstNameLabel";
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Image = global::SyvaRex.Client.Properties.Resources.cross1;
            this._CancelButton.Location = new System.Drawing.Point(262, 317);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(81, 27);
            this._CancelButton.TabIndex = 3;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ConfirmButton.Image = global::SyvaRex.Client.Properties.Resources.tick;
            this._ConfirmButton.Location = new System.Drawing.Point(179, 317);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.Size = new System.Drawing.Size(81, 27);
            this._ConfirmButton.TabIndex = 2;
            this._ConfirmButton.Text = "Confirm";
            this._ConfirmButton.Click += new System.EventHandler(this.OnConfirmButtonClick);
            // 
            // SysUserForm
            // 
            this.AcceptButton = this._ConfirmButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(355, 379);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ConfirmButton);
            this.Controls.Add(this._UserDataGroupBox);
            this.Controls.Add(this._AuthenticationTypeGroupBox);
            this.Name = "SysUserForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System User";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnSystemUserFormFormClosing);
            this.Controls.SetChildIndex(this._AuthenticationTypeGroupBox, 0);
            this.Controls.SetChildIndex(this._UserDataGroupBox, 0);
            this.Controls.SetChildIndex(this._ConfirmButton, 0);
            this.Controls.SetChildIndex(this._CancelButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._AuthenticationTypeGroupBox)).EndInit();
            this._AuthenticationTypeGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ApplicationAuthenticationTypeRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._UserDataGroupBox)).EndInit();
            this._UserDataGroupBox.ResumeLayout(false);
            this._UserDataGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._UsernameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PasswordConfirmTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PasswordTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._EmailTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LastNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._FirstNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._IsSuperuserCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Explicit INcForm members forward to the Form properties of the same name.
        /// </summary>
        Form INcForm.MdiParent
        {
            get { return MdiParent; }
            set { MdiParent = value; }
        }

        Boolean INcForm.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }
        #endregion

        public void RefreshData()
        {
            // Passes this form as sender and null event arguments, so handlers must not rely on
            // the EventArgs.
            RaiseRefreshData(this, null);
        }
    }
}
