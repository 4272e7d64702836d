using DevExpress.XtraEditors;
namespace SyvaRex.Client.Controls.Core.Security.Forms
{
    partial class SysObjectForm
    {
        private System.ComponentModel.IContainer components = null;
        protected DevExpress.XtraEditors.SimpleButton _CancelButton;
        protected DevExpress.XtraEditors.SimpleButton _ConfirmButton;
        private DevExpress.XtraEditors.LabelControl _NameLabel;
        private DevExpress.XtraEditors.LabelControl _DescriptionLabel;
        private DevExpress.XtraEditors.LabelControl _SystemObjectTypeLabel;
        private DevExpress.XtraEditors.LabelControl _LockTypeLabel;
        private DevExpress.XtraEditors.TextEdit _NameTextEdit;
        private DevExpress.XtraEditors.TextEdit _DescriptionTextEdit;
        private DevExpress.XtraEditors.TextEdit _SystemObjectTypeTextEdit;
        private DevExpress.XtraEditors.ListBoxControl _LockTypeListBox;
        private DevExpress.XtraEditors.PanelControl panelControl1;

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
        private void InitializeComponent()
        {
            this._CancelButton = new DevExpress.XtraEditors.SimpleButton();
            this._ConfirmButton = new DevExpress.XtraEditors.SimpleButton();
            this._NameLabel = new DevExpress.XtraEditors.LabelControl();
            this._DescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this._SystemObjectTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this._LockTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this._NameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this._DescriptionTextEdit = new DevExpress.XtraEditors.TextEdit();
            this._SystemObjectTypeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this._LockTypeListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._NameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DescriptionTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SystemObjectTypeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LockTypeListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Image = global::SyvaRex.Client.Properties.Resources.cross1;
            this._CancelButton.Location = new System.Drawing.Point(528, 196);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(81, 27);
            this._CancelButton.TabIndex = 2;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // _ConfirmButton
            // 
            this._ConfirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ConfirmButton.Image = global::SyvaRex.Client.Properties.Resources.tick;
            this._ConfirmButton.Location = new System.Drawing.Point(445, 196);
            this._ConfirmButton.Name = "_ConfirmButton";
            this._ConfirmButton.Size = new System.Drawing.Size(81, 27);
            this._ConfirmButton.TabIndex = 1;
            this._ConfirmButton.Text = "Confirm";
            this._ConfirmButton.Click += new System.EventHandler(this.OnConfirmClick);
            // 
            // _NameLabel
            // 
            this._NameLabel.Location = new System.Drawing.Point(11, 11);
            this._NameLabel.Name = "_NameLabel";
            this._NameLabel.Size = new System.Drawing.Size(31, 13);
            this._NameLabel.TabIndex = 0;
            this._NameLabel.Text = "Name:";
            // 
            // _DescriptionLabel
            // 
            this._DescriptionLabel.Location = new System.Drawing.Point(11, 36);
            this._DescriptionLabel.Name = "_DescriptionLabel";
            this._DescriptionLabel.Size = new System.Drawing.Size(57, 13);
            this._DescriptionLabel.TabIndex = 2;
            this._DescriptionLabel.Text = "Description:";
            // 
            // _SystemObjectTypeLabel
            // 
            this._SystemObjectTypeLabel.Location = new System.Drawing.Point(11, 61);
            this._SystemObjectTypeLabel.Name = "_SystemObjectTypeLabel";
            this._SystemObjectTypeLabel.Size = new System.Drawing.Size(95, 13);
            this._SystemObjectTypeLabel.TabIndex = 4;
            this._SystemObjectTypeLabel.Text = "SystemObjectType:";
            // 
            // _LockTypeLabel
            // 
            this._LockTypeLabel.Location = new System.Drawing.Point(11, 86);
            this._LockTypeLabel.Name = "_LockTypeLabel";
            this._LockTypeLabel.Size = new System.Drawing.Size(49, 13);
            this._LockTypeLabel.TabIndex = 6;
            this._LockTypeLabel.Text = "LockType:";
            // 
            // _NameTextEdit
            // 
            this._NameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._NameTextEdit.Location = new System.Drawing.Point(120, 8);
            this._NameTextEdit.Name = "_NameTextEdit";
            this._NameTextEdit.Size = new System.Drawing.Size(458, 20);
            this._NameTextEdit.TabIndex = 1;
            // 
            // _DescriptionTextEdit
            // 
            this._DescriptionTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DescriptionTextEdit.Location = new System.Drawing.Point(120, 33);
            this._DescriptionTextEdit.Name = "_DescriptionTextEdit";
            this._DescriptionTextEdit.Size = new System.Drawing.Size(458, 20);
            this._DescriptionTextEdit.TabIndex = 3;
            // 
            // _SystemObjectTypeTextEdit
            // 
            this._SystemObjectTypeTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._SystemObjectTypeTextEdit.Location = new System.Drawing.Point(120, 58);
            this._SystemObjectTypeTextEdit.Name = "_SystemObjectTypeTextEdit";
            this._SystemObjectTypeTextEdit.Size = new System.Drawing.Size(458, 20);
            this._SystemObjectTypeTextEdit.TabIndex = 5;
            // 
            // _LockTypeListBox
            // 
            this._LockTypeListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._LockTypeListBox.Location = new System.Drawing.Point(120, 85);
            this._LockTypeListBox.Name = "_LockTypeListBox";
            this._LockTypeListBox.Size = new System.Drawing.Size(184, 77);
            this._LockTypeListBox.TabIndex = 7;
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Controls.Add(this._NameLabel);
            this.panelControl1.Controls.Add(this._LockTypeListBox);
            this.panelControl1.Controls.Add(this._DescriptionLabel);
            this.panelControl1.Controls.Add(this._SystemObjectTypeTextEdit);
            this.panelControl1.Controls.Add(this._SystemObjectTypeLabel);
            this.panelControl1.Controls.Add(this._DescriptionTextEdit);
            this.panelControl1.Controls.Add(this._LockTypeLabel);
            this.panelControl1.Controls.Add(this._NameTextEdit);
            this.panelControl1.Location = new System.Drawing.Point(12, 12);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(597, 172);
            this.panelControl1.TabIndex = 0;
            // 
            // SysObjectForm
            // 
            this.AcceptButton = this._ConfirmButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(621, 260);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ConfirmButton);
            this.Name = "SysObjectForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System Object";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnSystemUserFormFormClosing);
            this.Controls.SetChildIndex(this._ConfirmButton, 0);
            this.Controls.SetChildIndex(this._CancelButton, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._NameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DescriptionTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SystemObjectTypeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LockTypeListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
