namespace SyvaRex.Client.Controls.Core.Core.Controls.Lookup {


    partial class LookupComboBox {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._ToolTip = new System.Windows.Forms.ToolTip( this.components );
            this._EditItemButton = new SyvaRex.Client.Widgets.Core.NcButton();
            this._AddItemButton = new SyvaRex.Client.Widgets.Core.NcButton();
            this._LookupButton = new SyvaRex.Client.Widgets.Core.NcButton();
            this._LookupTextEdit = new SyvaRex.Client.Widgets.Core.NcTextEdit( this.components );
            this.SuspendLayout();
            // 
            // _EditItemButton
            // 
            this._EditItemButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._EditItemButton.Image = global::SyvaRex.Client.Properties.Resources.grey_edit_16;
            this._EditItemButton.Location = new System.Drawing.Point( 295, -1 );
            this._EditItemButton.Name = "_EditItemButton";
            this._EditItemButton.Size = new System.Drawing.Size( 21, 21 );
            this._EditItemButton.TabIndex = 3;
            this._EditItemButton.UseVisualStyleBackColor = true;
            this._EditItemButton.Click += new System.EventHandler( this._EditItemButton_Click );
            // 
            // _AddItemButton
            // 
            this._AddItemButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._AddItemButton.Image = global::SyvaRex.Client.Properties.Resources.grey_add_16;
            this._AddItemButton.Location = new System.Drawing.Point( 274, -1 );
            this._AddItemButton.Name = "_AddItemButton";
            this._AddItemButton.Size = new System.Drawing.Size( 21, 21 );
            this._AddItemButton.TabIndex = 2;
            this._AddItemButton.UseVisualStyleBackColor = true;
            this._AddItemButton.Click += new System.EventHandler( this._AddItemButton_Click );
            // 
            // _LookupButton
            // 
            this._LookupButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._LookupButton.Image = global::SyvaRex.Client.Properties.Resources.grey_select_16;
            this._LookupButton.Location = new System.Drawing.Point( 253, -1 );
            this._LookupButton.Name = "_LookupButton";
            this._LookupButton.Size = new System.Drawing.Size( 21, 21 );
            this._LookupButton.TabIndex = 1;
            this._LookupButton.UseVisualStyleBackColor = true;
            this._LookupButton.Click += new System.EventHandler( this.OnLookupClick );
            // 
            // _LookupTextEdit
            // 
            this._LookupTextEdit.Anchor = ( System.Windows.Forms.AnchorStyles ) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right );
            this._LookupTextEdit.FieldName = null;
            this._LookupTextEdit.IsRequiredField = false;
            this._LookupTextEdit.Location = new System.Drawing.Point( 0, 0 );
            this._LookupTextEdit.Name = "_LookupTextEdit";
            this._LookupTextEdit.ReadOnly = true;
            this._LookupTextEdit.Size = new System.Drawing.Size( 252, 20 );
            this._LookupTextEdit.TabIndex = 0;
            this._LookupTextEdit.Value = "";
            this._LookupTextEdit.ValueType = null;
            // 
            // LookupComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._EditItemButton );
            this.Controls.Add( this._AddItemButton );
            this.Controls.Add( this._LookupButton );
            this.Controls.Add( this._LookupTextEdit );
            this.Name = "LookupComboBox";
            this.Size = new System.Drawing.Size( 316, 20 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private SyvaRex.Client.Widgets.Core.NcTextEdit _LookupTextEdit;
        private SyvaRex.Client.Widgets.Core.NcButton _LookupButton;
        private SyvaRex.Client.Widgets.Core.NcButton _EditItemButton;
        private SyvaRex.Client.Widgets.Core.NcButton _AddItemButton;
        private System.Windows.Forms.ToolTip _ToolTip;

    }
}
