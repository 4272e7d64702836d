using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SyvaRex.Client.Presenters.Security.Presenters;
using SyvaRex.Server.Common.Core.Localization;
using System.ComponentModel;
using System.Drawing;
using SyvaRex.Client.Widgets.Core;

namespace SyvaRex.Client.Controls.Core.Security.Forms
{
    public class SetPasswordForm : SyvaRex.Client.Controls.Core.Common.Forms.MsForm,
        SyvaRex.Client.Common.Security.Forms.ISetPasswordForm,
        SyvaRex.Client.Common.Presentation.Forms.INcForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        IContainer components = null;
        NcMaskedTextBox _CurrentPasswordTextEdit;
        NcLabel _CurrentPasswordLabel;
        NcMaskedTextBox _NewPasswordTextEdit;
        NcLabel _NewPasswordLabel;
        NcMaskedTextBox _NewPasswordConfirmTextEdit;
        NcLabel _NewPasswordConfirmLabel;
        ComponentFactory.Krypton.Toolkit.KryptonButton _ConfirmButton;
        ComponentFactory.Krypton.Toolkit.KryptonButton _CancelButton;
        NcGradientLabel _NcGradientLabel3;

        readonly SetPasswordPresenter _SetPasswordPresenter;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetPasswordForm));
            _CurrentPasswordTextEdit = new SyvaRex.Client.Widgets.Core.NcMaskedTextBox(this.components);
            _CurrentPasswordLabel = new SyvaRex.Client.Widgets.Core.NcLabel();
            _NewPasswordTextEdit = new SyvaRex.Client.Widgets.Core.NcMaskedTextBox(this.components);
            _NewPasswordLabel = new SyvaRex.Client.Widgets.Core.NcLabel();
            _NewPasswordConfirmTextEdit = new SyvaRex.Client.Widgets.Core.NcMaskedTextBox(this.components);
            _NewPasswordConfirmLabel = new SyvaRex.Client.Widgets.Core.NcLabel();
            _ConfirmButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _CancelButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _NcGradientLabel3 = new SyvaRex.Client.Widgets.Core.NcGradientLabel();
            this.SuspendLayout();
            // 
            // _CurrentPasswordTextEdit
            // 
            this._CurrentPasswordTextEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._CurrentPasswordTextEdit.IsRequiredField = false;
            this._CurrentPasswordTextEdit.Location = new System.Drawing.Point(159, 19);
            this._CurrentPasswordTextEdit.Name = "_CurrentPasswordTextEdit";
            this._CurrentPasswordTextEdit.PasswordChar = '*';
            this._CurrentPasswordTextEdit.Size = new System.Drawing.Size(186, 20);
            this._CurrentPasswordTextEdit.TabIndex = 2;
            this._CurrentPasswordTextEdit.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this._CurrentPasswordTextEdit.Value = "";
            this._CurrentPasswordTextEdit.ValueType = null;
            // 
            // _CurrentPasswordLabel
            // 
            this._CurrentPasswordLabel.Location = new System.Drawing.Point(12, 19);
            this._CurrentPasswordLabel.Name = "_CurrentPasswordLabel";
            this._CurrentPasswordLabel.Size = new System.Drawing.Size(103, 20);
            this._CurrentPasswordLabel.TabIndex = 1;
            this._CurrentPasswordLabel.Values.Text = "CurrentPassword";
            // 
            // _NewPasswordTextEdit
            // 
            this._NewPasswordTextEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._NewPasswordTextEdit.IsRequiredField = true;
            this._NewPasswordTextEdit.Location = new System.Drawing.Point(159, 45);
            this._NewPasswordTextEdit.Name = "_NewPasswordTextEdit";
            this._NewPasswordTextEdit.PasswordChar = '*';
            this._NewPasswordTextEdit.Size = new System.Drawing.Size(186, 20);
            this._NewPasswordTextEdit.TabIndex = 4;
            this._NewPasswordTextEdit.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this._NewPasswordTextEdit.Value = "";
            this._NewPasswordTextEdit.ValueType = null;
            // 
            // _NewPasswordLabel
            // 
            this._NewPasswordLabel.Location = new System.Drawing.Point(12, 45);
            this._NewPasswordLabel.Name = "_NewPasswordLabel";
            this._NewPasswordLabel.Size = new System.Drawing.Size(87, 20);
            this._NewPasswordLabel.TabIndex = 3;
            this._NewPasswordLabel.Values.Text = "NewPassword";
            // 
            // _NewPasswordConfirmTextEdit
            // 
            this._NewPasswordConfirmTextEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._NewPasswordConfirmTextEdit.IsRequiredField = true;
            this._NewPasswordConfirmTextEdit.Location = new System.Drawing.Point(159, 71);
            this._NewPasswordConfirmTextEdit.Name = "_NewPasswordConfirmTextEdit";
            this._NewPasswordConfirmTextEdit.PasswordChar = '*';
            this._NewPasswordConfirmTextEdit.Size = new System.Drawing.Size(186, 20);
            this._NewPasswordConfirmTextEdit.TabIndex = 6;
            this._NewPasswordConfirmTextEdit.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this._NewPasswordConfirmTextEdit.Value = "";
            this._NewPasswordConfirmTextEdit.ValueType = null;
            // 
            // _NewPasswordConfirmLabel
            // 
            this._NewPasswordConfirmLabel.Location = new System.Drawing.Point(12, 71);
            this._NewPasswordConfirmLabel.Name = "_NewPasswordConfirmLabel";
            this._NewPasswordConfirmLabel.Size = new System.Drawing.Size(130, 20);
            this._NewPasswordConfirmLabel.TabIndex = 5;
            this._NewPasswordConfirmLabel.Values.Text = "NewPasswordConfirm";
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this._ConfirmButton.Location = new System.Drawing.Point(159, 115);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._ConfirmButton.Size = new System.Drawing.Size(90, 25);
            this._ConfirmButton.TabIndex = 8;
            this._ConfirmButton.Values.Image = global::SyvaRex.Client.Properties.Resources.tick;
            this._ConfirmButton.Values.Text = "Confirm";
            this._ConfirmButton.Click += new EventHandler(OnConfirmButtonClick);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(255, 115);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._CancelButton.Size = new System.Drawing.Size(90, 25);
            this._CancelButton.TabIndex = 9;
            this._CancelButton.Values.Image = global::SyvaRex.Client.Properties.Resources.cross1;
            this._CancelButton.Values.Text = "Cancel";
            this._CancelButton.Click += new EventHandler(_CancelButton_Click);
            // 
            // _NcGradientLabel3
            // 
            this._NcGradientLabel3.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._NcGradientLabel3.BackColor = System.Drawing.Color.Gray;
            this._NcGradientLabel3.BackColorBegin = System.Drawing.Color.Silver;
            this._NcGradientLabel3.BackColorEnd = System.Drawing.Color.Silver;
            this._NcGradientLabel3.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel3.ForeColor = System.Drawing.Color.Gray;
            this._NcGradientLabel3.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._NcGradientLabel3.Location = new System.Drawing.Point(0, 104);
            this._NcGradientLabel3.Name = "_NcGradientLabel3";
            this._NcGradientLabel3.Size = new System.Drawing.Size(376, 1);
            this._NcGradientLabel3.TabIndex = 7;
            this._NcGradientLabel3.Text = " ";
            // 
            // SetPasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = _CancelButton;
            this.ClientSize = new System.Drawing.Size(376, 171);
            this.Controls.Add(this._NcGradientLabel3);
            this.Controls.Add(this._ConfirmButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._NewPasswordConfirmTextEdit);
            this.Controls.Add(this._NewPasswordConfirmLabel);
            this.Controls.Add(this._NewPasswordTextEdit);
            this.Controls.Add(this._NewPasswordLabel);
            this.Controls.Add(this._CurrentPasswordTextEdit);
            this.Controls.Add(this._CurrentPasswordLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SetPasswordForm";
            this.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SetPasswordForm";
            this.Controls.SetChildIndex(this._CurrentPasswordLabel, 0);
            this.Controls.SetChildIndex(this._CurrentPasswordTextEdit, 0);
            this.Controls.SetChildIndex(this._NewPasswordLabel, 0);
            this.Controls.SetChildIndex(this._NewPasswordTextEdit, 0);
            this.Controls.SetChildIndex(this._NewPasswordConfirmLabel, 0);
            this.Controls.SetChildIndex(this._NewPasswordConfirmTextEdit, 0);
            this.Controls.SetChildIndex(this._CancelButton, 0);
            this.Controls.SetChildIndex(this._ConfirmButton, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel3, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        public event EventHandler RaiseChangePassword;

        public SetPasswordForm(object idSystemUser)
        {
            InitializeComponent();
            _SetPasswordPresenter = new SetPasswordPresenter(this, idSystemUser);
            _SetPasswordPresenter.Initialize();

            _StatusStrip.Visible = false;
            Text = LocalizationManager.GetLocalizedText("SetPasswordForm");
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _NewPasswordConfirmLabel.Text = LocalizationManager.GetLocalizedText("NewPasswordConfirm");
            _NewPasswordLabel.Text = LocalizationManager.GetLocalizedText("NewPassword");
            _CurrentPasswordLabel.Text = LocalizationManager.GetLocalizedText("CurrentPassword");
        }

        public string GetCurrentPassword
        {
            get { return _CurrentPasswordTextEdit.Text; }
        }

        public string GetNewPassword
        {
            get { return _NewPasswordTextEdit.Text; }
        }

        public string GetNewPasswordConfirm
        {
            get { return _NewPasswordConfirmTextEdit.Text; }
        }

        public bool ValidateInput()
        {
            bool isvalid = true;

            if (!(_NewPasswordTextEdit.Text.Equals(_NewPasswordConfirmTextEdit.Text)))
                isvalid = false;

            isvalid &=
                  SyvaRex.Server.Common.Attributes.Validation.ValidatorUtils
                  .ValidateInput(Controls);

            return isvalid;
        }

        void OnConfirmButtonClick(object sender, EventArgs e)
        {
            SyvaRex.Client.Common.Presentation.Exceptions
                .ExceptionEventHandler.Run(RaiseChangePassword, sender, e);
        }
        void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region ISetPasswordForm Members

        Form SyvaRex.Client.Common.Presentation.Forms.INcForm.MdiParent
        {
            get
            {
                return MdiParent;
            }
            set
            {
                MdiParent = value;
            }
        }

        bool SyvaRex.Client.Common.Presentation.Forms.INcForm.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        #endregion
    }
}
