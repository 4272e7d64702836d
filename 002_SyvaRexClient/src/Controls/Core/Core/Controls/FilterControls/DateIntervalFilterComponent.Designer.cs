namespace SyvaRex.Client.Controls.Core.Core.Controls.FilterControls {
    partial class DateIntervalFilterComponent {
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
            this._GroupBoxLabel = new System.Windows.Forms.GroupBox();
            this._PeriodComboBox = new SyvaRex.Client.Widgets.Core.NcComboBox( this.components );
            this._ToDateTimePicker = new SyvaRex.Client.Widgets.Core.NcDateTimePicker( this.components );
            this.ncLabel2 = new SyvaRex.Client.Widgets.Core.NcLabel();
            this._FromDateTimePicker = new SyvaRex.Client.Widgets.Core.NcDateTimePicker( this.components );
            this._PeriodRadioButton = new System.Windows.Forms.RadioButton();
            this._DateIntervalRadioButton = new System.Windows.Forms.RadioButton();
            this._GroupBoxLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBoxLabel
            // 
            this._GroupBoxLabel.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._GroupBoxLabel.Controls.Add( this._PeriodComboBox );
            this._GroupBoxLabel.Controls.Add( this._ToDateTimePicker );
            this._GroupBoxLabel.Controls.Add( this.ncLabel2 );
            this._GroupBoxLabel.Controls.Add( this._FromDateTimePicker );
            this._GroupBoxLabel.Controls.Add( this._PeriodRadioButton );
            this._GroupBoxLabel.Controls.Add( this._DateIntervalRadioButton );
            this._GroupBoxLabel.Location = new System.Drawing.Point( 3, 3 );
            this._GroupBoxLabel.Name = "_GroupBoxLabel";
            this._GroupBoxLabel.Size = new System.Drawing.Size( 588, 79 );
            this._GroupBoxLabel.TabIndex = 1;
            this._GroupBoxLabel.TabStop = false;
            this._GroupBoxLabel.Text = "Filter date interval selection";
            // 
            // _PeriodComboBox
            // 
            this._PeriodComboBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._PeriodComboBox.DefaultSelectedValue = null;
            this._PeriodComboBox.FormattingEnabled = true;
            this._PeriodComboBox.IsRequiredField = false;
            this._PeriodComboBox.Location = new System.Drawing.Point( 151, 48 );
            this._PeriodComboBox.Name = "_PeriodComboBox";
            this._PeriodComboBox.Size = new System.Drawing.Size( 200, 21 );
            this._PeriodComboBox.TabIndex = 5;
            // 
            // _ToDateTimePicker
            // 
            this._ToDateTimePicker.AllowNull = true;
            this._ToDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._ToDateTimePicker.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._ToDateTimePicker.DefaultValue = new System.Nullable<System.DateTime>( System.DateTime.Now );
            this._ToDateTimePicker.IsRequiredField = false;
            this._ToDateTimePicker.Location = new System.Drawing.Point( 383, 25 );
            this._ToDateTimePicker.Name = "_ToDateTimePicker";
            this._ToDateTimePicker.Size = new System.Drawing.Size( 200, 20 );
            this._ToDateTimePicker.TabIndex = 4;
            this._ToDateTimePicker.Value = new System.Nullable<System.DateTime>( new System.DateTime( 2008, 5, 31, 1, 20, 55, 125 ) );
            // 
            // ncLabel2
            // 
            this.ncLabel2.AutoSize = true;
            this.ncLabel2.Location = new System.Drawing.Point( 357, 28 );
            this.ncLabel2.Name = "ncLabel2";
            this.ncLabel2.Size = new System.Drawing.Size( 20, 13 );
            this.ncLabel2.TabIndex = 3;
            this.ncLabel2.Text = "To";
            // 
            // _FromDateTimePicker
            // 
            this._FromDateTimePicker.AllowNull = true;
            this._FromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._FromDateTimePicker.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._FromDateTimePicker.DefaultValue = new System.Nullable<System.DateTime>( System.DateTime.Now );
            this._FromDateTimePicker.IsRequiredField = false;
            this._FromDateTimePicker.Location = new System.Drawing.Point( 151, 25 );
            this._FromDateTimePicker.Name = "_FromDateTimePicker";
            this._FromDateTimePicker.Size = new System.Drawing.Size( 200, 20 );
            this._FromDateTimePicker.TabIndex = 2;
            this._FromDateTimePicker.Value = new System.Nullable<System.DateTime>( new System.DateTime( 2008, 5, 31, 1, 20, 55, 125 ) );
            // 
            // _PeriodRadioButton
            // 
            this._PeriodRadioButton.AutoSize = true;
            this._PeriodRadioButton.Location = new System.Drawing.Point( 24, 52 );
            this._PeriodRadioButton.Name = "_PeriodRadioButton";
            this._PeriodRadioButton.Size = new System.Drawing.Size( 96, 17 );
            this._PeriodRadioButton.TabIndex = 1;
            this._PeriodRadioButton.TabStop = true;
            this._PeriodRadioButton.Text = "Save as period";
            this._PeriodRadioButton.UseVisualStyleBackColor = true;
            // 
            // _DateIntervalRadioButton
            // 
            this._DateIntervalRadioButton.AutoSize = true;
            this._DateIntervalRadioButton.Location = new System.Drawing.Point( 24, 29 );
            this._DateIntervalRadioButton.Name = "_DateIntervalRadioButton";
            this._DateIntervalRadioButton.Size = new System.Drawing.Size( 123, 17 );
            this._DateIntervalRadioButton.TabIndex = 0;
            this._DateIntervalRadioButton.TabStop = true;
            this._DateIntervalRadioButton.Text = "Save as fixed values";
            this._DateIntervalRadioButton.UseVisualStyleBackColor = true;
            // 
            // DateIntervalFilterComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._GroupBoxLabel );
            this.Name = "DateIntervalFilterComponent";
            this.Size = new System.Drawing.Size( 597, 85 );
            this._GroupBoxLabel.ResumeLayout( false );
            this._GroupBoxLabel.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupBoxLabel;
        private System.Windows.Forms.RadioButton _PeriodRadioButton;
        private System.Windows.Forms.RadioButton _DateIntervalRadioButton;
        private SyvaRex.Client.Widgets.Core.NcComboBox _PeriodComboBox;
        private SyvaRex.Client.Widgets.Core.NcDateTimePicker _ToDateTimePicker;
        private SyvaRex.Client.Widgets.Core.NcLabel ncLabel2;
        private SyvaRex.Client.Widgets.Core.NcDateTimePicker _FromDateTimePicker;

        public DateIntervalFilterComponent() {
            this.InitializeComponent();
            this._FromDateTimePicker.Value = System.Windows.Forms.DateTimePicker.MinimumDateTime;
            this._ToDateTimePicker.Value = System.Windows.Forms.DateTimePicker.MinimumDateTime;
            this._FromDateTimePicker.AllowNull = true;
            this._ToDateTimePicker.AllowNull = true;
        }

        #region properties

        public System.Windows.Forms.GroupBox GroupBoxLabel {
            set {
                this._GroupBoxLabel = value;
            }
            get {
                return this._GroupBoxLabel;
            }
        }

        public System.Windows.Forms.RadioButton PeriodRadioButton {
            set {
                this._PeriodRadioButton = value;
            }
            get {
                return this._PeriodRadioButton;
            }
        }

        public System.Windows.Forms.RadioButton DateIntervalRadioButton {
            set {
                this._DateIntervalRadioButton = value;
            }
            get {
                return this._DateIntervalRadioButton;
            }
        }

        public SyvaRex.Client.Widgets.Core.NcComboBox PeriodComboBox {
            set {
                this._PeriodComboBox = value;
            }
            get {
                return this._PeriodComboBox;
            }
        }

        public SyvaRex.Client.Widgets.Core.NcDateTimePicker ToDateTimePicker {
            set {
                this._ToDateTimePicker = value;
            }
            get {
                return this._ToDateTimePicker;
            }
        }

        public SyvaRex.Client.Widgets.Core.NcDateTimePicker FromDateTimePicker {
            set {
                this._FromDateTimePicker = value;
            }
            get {
                return this._FromDateTimePicker;
            }
        }

        #endregion

    }
}
