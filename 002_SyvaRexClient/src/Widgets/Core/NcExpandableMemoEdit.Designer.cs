namespace SyvaRex.Client.Widgets.Core
{
    partial class NcExpandableMemoEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._NcMemoEdit = new NcMemoEdit(this.components);
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ExpandButton = new NcButton();
            this.SuspendLayout();
            // 
            // _NcMemoEdit
            // 
            this._NcMemoEdit.AcceptsReturn = true;
            this._NcMemoEdit.AcceptsTab = true;
            this._NcMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._NcMemoEdit.FieldName = null;
            this._NcMemoEdit.IsRequiredField = false;
            this._NcMemoEdit.Location = new System.Drawing.Point(0, 0);
            this._NcMemoEdit.Multiline = true;
            this._NcMemoEdit.Name = "_NcMemoEdit";
            this._NcMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._NcMemoEdit.Size = new System.Drawing.Size(100, 20);
            this._NcMemoEdit.TabIndex = 0;
            this._NcMemoEdit.Value = "";
            this._NcMemoEdit.ValueType = null;
            // 
            // _ExpandButton
            // 
            this._ExpandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ExpandButton.Image = global::SyvaRex.Client.Properties.Resources.grey_zoom_16;
            this._ExpandButton.Location = new System.Drawing.Point(101, 0);
            this._ExpandButton.Name = "_ExpandButton";
            this._ExpandButton.Size = new System.Drawing.Size(20, 20);
            this._ExpandButton.TabIndex = 1;
            this._ToolTip.SetToolTip(this._ExpandButton, "Expand input control.");
            this._ExpandButton.UseVisualStyleBackColor = true;
            this._ExpandButton.Click += new System.EventHandler(this._ExpandButton_Click);
            // 
            // _ToolTip
            // 
            this._ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this._ToolTip.ToolTipTitle = "Expand input control";
            // 
            // NcExpandableMemoEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ExpandButton);
            this.Controls.Add(this._NcMemoEdit);
            this.Name = "NcExpandableMemoEdit";
            this.Size = new System.Drawing.Size(121, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private NcMemoEdit _NcMemoEdit;
        private NcButton _ExpandButton;
        private System.Windows.Forms.ToolTip _ToolTip;
    }
}
