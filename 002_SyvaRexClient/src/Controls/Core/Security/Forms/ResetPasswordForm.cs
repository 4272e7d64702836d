/*
 * Dialog that collects the current password and a new password typed twice, then hands the change
 * off to a SetPasswordPresenter. The constructor builds the controls, creates and initializes the
 * presenter with this form and the user id, and then swaps the designer captions for localized
 * text. Confirm only raises RaiseChangePassword; reading the three password properties and calling
 * ValidateInput are left to whoever handles that event.
 */
using System;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Client.Presenters.Security.Presenters;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common.Security.Forms;

namespace SyvaRex.Client.Controls.Core.Security.Forms{
    public class ResetPasswordForm : NcDxForm, ISetPasswordForm, INcForm{
         private System.ComponentModel.IContainer components;
         protected DevExpress.XtraEditors.SimpleButton _CancelButton;
         protected DevExpress.XtraEditors.SimpleButton _ConfirmButton;
         private DevExpress.XtraEditors.TextEdit _CurrentPasswordTextEdit;
         private DevExpress.XtraEditors.TextEdit _NewPasswordTextEdit;
         private DevExpress.XtraEditors.TextEdit _NewPasswordConfirmTextEdit;
         private DevExpress.XtraEditors.LabelControl _CurrentPasswordLabel;
         private DevExpress.XtraEditors.LabelControl _NewPasswordLabel;
         private DevExpress.XtraEditors.LabelControl _NewPasswordConfirmLabel;
         private DevExpress.XtraEditors.PanelControl panelControl1;

         private readonly SetPasswordPresenter _SetPasswordPresenter;

         public event EventHandler RaiseChangePassword;

         /// <summary>
         /// Releases the designer's component container along with the form.
         /// </summary>
         protected override void Dispose(bool disposing){
             if(disposing && (components != null)){
                 components.Dispose();
             }
             base.Dispose(disposing);
         }

         private void InitializeComponent(){
             this._CancelButton = new DevExpress.XtraEditors.SimpleButton();
             this._ConfirmButton = new DevExpress.XtraEditors.SimpleButton();
             this._CurrentPasswordTextEdit = new DevExpress.XtraEditors.TextEdit();
             this._NewPasswordTextEdit = new DevExpress.XtraEditors.TextEdit();
             this._NewPasswordConfirmTextEdit = new DevExpress.XtraEditors.TextEdit();
             this._CurrentPasswordLabel = new DevExpress.XtraEditors.LabelControl();
             this._NewPasswordLabel = new DevExpress.XtraEditors.LabelControl();
             this._NewPasswordConfirmLabel = new DevExpress.XtraEditors.LabelControl();
             this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
             ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this._CurrentPasswordTextEdit.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this._NewPasswordTextEdit.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this._NewPasswordConfirmTextEdit.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
             this.panelControl1.SuspendLayout();
             this.SuspendLayout();
             // 
             // _CancelButton
             // 
             this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
             this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
             this._CancelButton.Image = global::SyvaRex.Client.Properties.Resources.cross1;
             this._CancelButton.Location = new System.Drawing.Point(278, 112);
             this._CancelButton.Name = "_CancelButton";
             this._CancelButton.Size = new System.Drawing.Size(81, 27);
             this._CancelButton.TabIndex = 2;
             this._CancelButton.Text = "Cancel";
             this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
             // 
             // _ConfirmButton
             // 
             this._ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
             this._ConfirmButton.Image = global::SyvaRex.Client.Properties.Resources.tick;
             this._ConfirmButton.Location = new System.Drawing.Point(195, 112);
             this._ConfirmButton.Name = "_ConfirmButton";
             this._ConfirmButton.Size = new System.Drawing.Size(81, 27);
             this._ConfirmButton.TabIndex = 1;
             this._ConfirmButton.Text = "Confirm";
             this._ConfirmButton.Click += new System.EventHandler(this.OnConfirmButtonClick);
             // 
             // _CurrentPasswordTextEdit
             // 
             this._CurrentPasswordTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
             this._CurrentPasswordTextEdit.Location = new System.Drawing.Point(156, 10);
             this._CurrentPasswordTextEdit.Name = "_CurrentPasswordTextEdit";
             this._CurrentPasswordTextEdit.Properties.PasswordChar = '*';
             this._CurrentPasswordTextEdit.Size = new System.Drawing.Size(174, 20);
             this._CurrentPasswordTextEdit.TabIndex = 1;
             // 
             // _NewPasswordTextEdit
             // 
             this._NewPasswordTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
             this._NewPasswordTextEdit.Location = new System.Drawing.Point(156, 34);
             this._NewPasswordTextEdit.Name = "_NewPasswordTextEdit";
             this._NewPasswordTextEdit.Properties.PasswordChar = '*';
             this._NewPasswordTextEdit.Size = new System.Drawing.Size(174, 20);
             this._NewPasswordTextEdit.TabIndex = 3;
             // 
             // _NewPasswordConfirmTextEdit
             // 
             this._NewPasswordConfirmTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
             this._NewPasswordConfirmTextEdit.Location = new System.Drawing.Point(156, 58);
             this._NewPasswordConfirmTextEdit.Name = "_NewPasswordConfirmTextEdit";
             this._NewPasswordConfirmTextEdit.Properties.PasswordChar = '*';
             this._NewPasswordConfirmTextEdit.Size = new System.Drawing.Size(174, 20);
             this._NewPasswordConfirmTextEdit.TabIndex = 5;
             // 
             // _CurrentPasswordLabel
             // 
             this._CurrentPasswordLabel.Location = new System.Drawing.Point(11, 13);
             this._CurrentPasswordLabel.Name = "_CurrentPasswordLabel";
             this._CurrentPasswordLabel.Size = new System.Drawing.Size(114, 13);
             this._CurrentPasswordLabel.TabIndex = 0;
             this._CurrentPasswordLabel.Text = "_CurrentPasswordLabel";
             // 
             // _NewPasswordLabel
             // 
             this._NewPasswordLabel.Location = new System.Drawing.Point(11, 37);
             this._NewPasswordLabel.Name = "_NewPasswordLabel";
             this._NewPasswordLabel.Size = new System.Drawing.Size(98, 13);
             this._NewPasswordLabel.TabIndex = 2;
             this._NewPasswordLabel.Text = "_NewPasswordLabel";
             // 
             // _NewPasswordConfirmLabel
             // 
             this._NewPasswordConfirmLabel.Location = new System.Drawing.Point(11, 61);
             this._NewPasswordConfirmLabel.Name = "_NewPasswordConfirmLabel";
             this._NewPasswordConfirmLabel.Size = new System.Drawing.Size(110, 13);
             this._NewPasswordConfirmLabel.TabIndex = 4;
             this._NewPasswordConfirmLabel.Text = "_NewPasswordConfirm";
             // 
             // panelControl1
             // 
             this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
             this.panelControl1.Controls.Add(this._CurrentPasswordTextEdit);
             this.panelControl1.Controls.Add(this._NewPasswordConfirmLabel);
             this.panelControl1.Controls.Add(this._NewPasswordTextEdit);
             this.panelControl1.Controls.Add(this._NewPasswordLabel);
             this.panelControl1.Controls.Add(this._NewPasswordConfirmTextEdit);
             this.panelControl1.Controls.Add(this._CurrentPasswordLabel);
             this.panelControl1.Location = new System.Drawing.Point(12, 12);
             this.panelControl1.Name = "panelControl1";
             this.panelControl1.Size = new System.Drawing.Size(347, 90);
             this.panelControl1.TabIndex = 0;
             // 
             // ResetPasswordForm
             // 
             this.AcceptButton = this._ConfirmButton;
             this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
             this.CancelButton = this._CancelButton;
             this.ClientSize = new System.Drawing.Size(371, 172);
             this.Controls.Add(this.panelControl1);
             this.Controls.Add(this._CancelButton);
             this.Controls.Add(this._ConfirmButton);
             this.Name = "ResetPasswordForm";
             this.ShowInTaskbar = false;
             this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
             this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
             this.Text = "Reset Password";
             this.Controls.SetChildIndex(this._ConfirmButton, 0);
             this.Controls.SetChildIndex(this._CancelButton, 0);
             this.Controls.SetChildIndex(this.panelControl1, 0);
             ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this._CurrentPasswordTextEdit.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this._NewPasswordTextEdit.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this._NewPasswordConfirmTextEdit.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
             this.panelControl1.ResumeLayout(false);
             this.panelControl1.PerformLayout();
             this.ResumeLayout(false);
         }

         public ResetPasswordForm(object idSystemUser){
             InitializeComponent();
             // The presenter gets this form after InitializeComponent has created the edits, so
             // Initialize can already reach them.
             _SetPasswordPresenter = new SetPasswordPresenter(this, idSystemUser);
             _SetPasswordPresenter.Initialize();
             _BottomStatusBar.Visible = false;
             // Localized captions must come after InitializeComponent, which sets the placeholder
             // designer text.
             Text = LocalizationManager.GetLocalizedText("SetPasswordForm");
             _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
             _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
             _NewPasswordConfirmLabel.Text = LocalizationManager.GetLocalizedText("NewPasswordConfirm");
             _NewPasswordLabel.Text = LocalizationManager.GetLocalizedText("NewPassword");
             _CurrentPasswordLabel.Text = LocalizationManager.GetLocalizedText("CurrentPassword");
         }

         /// <summary>
         /// Returns the edit's raw text with no trimming, so surrounding spaces count as part of
         /// the password.
         /// </summary>
         public string GetCurrentPassword{
             get { return _CurrentPasswordTextEdit.Text; }
         }

         public string GetNewPassword{
             get { return _NewPasswordTextEdit.Text; }
         }

         public string GetNewPasswordConfirm{
             get { return _NewPasswordConfirmTextEdit.Text; }
         }

         /// <summary>
         /// Uses ordinal, case-sensitive equality, so "Abc1" and "abc1" count as a mismatch. Using
         /// &amp;= means ValidatorUtils still checks the form's controls after a mismatch, and any
         /// single failure makes the result false.
         /// </summary>
         public bool ValidateInput(){
             bool valid=true;
             if(!_NewPasswordTextEdit.Text.Equals(_NewPasswordConfirmTextEdit.Text)){
                 valid = false;
             }
             valid &= ValidatorUtils.ValidateInput(Controls);
             return valid;
         }

         private void OnConfirmButtonClick(object sender, EventArgs e){
             // Passes the click's sender and arguments through ExceptionEventHandler instead of
             // invoking the event directly.
             ExceptionEventHandler.Run(RaiseChangePassword, sender, e);
         }

        /// <summary>
        /// This button is also the form's CancelButton, so pressing Esc runs this handler and
        /// closes the dialog.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e){
            Close();
        }

        /// <summary>
        /// Explicit INcForm members forward straight to the Form's own MdiParent and Visible.
        /// </summary>
        System.Windows.Forms.Form INcForm.MdiParent{
            get { return MdiParent; }
            set { MdiParent = value; }
        }

        bool INcForm.Visible{
            get { return Visible; }
            set { Visible = value; }
        }
    }
}
