namespace SyvaRex.Client.Widgets.Core
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SyvaRex.Client.Properties;
    using SyvaRex.Server.Common.Core.Enums;
    using SyvaRex.Server.Common.Core.Localization;
    
    public partial class NcSuperDateIntervalSelector
    {
        private NcDateTimePicker _ToDateTimePicker;
        private Label _ToLabel;
        private IContainer components;
        private NcDateTimePicker _FromDateTimePicker;
        private ToolStrip _DateTimeIntervalToolStrip;
        private ToolStripDropDownButton _SetDateTimeIntervalButton;
        private ToolStripMenuItem _YesterdayToolStripMenuItem;
        private ToolStripButton _MoveDateTimeIntervalBackButton;
        private ToolStripButton _MoveDateTimeIntervalForwardButton;
        private ToolStripMenuItem _TodayToolStripMenuItem;
        private ToolStripMenuItem _TomorrowToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem _LastWeekToolStripMenuItem;
        private ToolStripMenuItem _CurrentWeekToolStripMenuItem;
        private ToolStripMenuItem _NextWeekToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem _LastMonthToolStripMenuItem;
        private ToolStripMenuItem _CurrentMonthToolStripMenuItem;
        private ToolStripMenuItem _NextMonthToolStripMenuItem;
        private ToolStripMenuItem _LastYearToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem _CurrentYearToolStripMenuItem;
        private ToolStripMenuItem _NextYearToolStripMenuItem;
        private TableLayoutPanel _MainTableLayoutPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(NcSuperDateIntervalSelector));
            this._ToDateTimePicker = new NcDateTimePicker(this.components);
            this._ToLabel = new System.Windows.Forms.Label();
            this._DateTimeIntervalToolStrip = new System.Windows.Forms.ToolStrip();
            this._SetDateTimeIntervalButton = new System.Windows.Forms.ToolStripDropDownButton();
            this._YesterdayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TodayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TomorrowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._LastWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._CurrentWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._NextWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._LastMonthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._CurrentMonthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._NextMonthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this._LastYearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._CurrentYearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._NextYearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._MoveDateTimeIntervalBackButton = new System.Windows.Forms.ToolStripButton();
            this._MoveDateTimeIntervalForwardButton = new System.Windows.Forms.ToolStripButton();
            this._FromDateTimePicker = new NcDateTimePicker(this.components);
            this._MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DateTimeIntervalToolStrip.SuspendLayout();
            this._MainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ToDateTimePicker
            // 
            this._ToDateTimePicker.AllowNull = false;
            this._ToDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ToDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._ToDateTimePicker.IsRequiredField = false;
            this._ToDateTimePicker.Location = new System.Drawing.Point(221, 0);
            this._ToDateTimePicker.Margin = new System.Windows.Forms.Padding(0);
            this._ToDateTimePicker.Name = "_ToDateTimePicker";
            this._ToDateTimePicker.Size = new System.Drawing.Size(196, 20);
            this._ToDateTimePicker.TabIndex = 5;
            this._ToDateTimePicker.Value = new System.Nullable<System.DateTime>(new System.DateTime(2007, 7, 11, 0, 56, 48, 250));
            // 
            // _ToLabel
            // 
            this._ToLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ToLabel.Location = new System.Drawing.Point(196, 0);
            this._ToLabel.Margin = new System.Windows.Forms.Padding(0);
            this._ToLabel.Name = "_ToLabel";
            this._ToLabel.Size = new System.Drawing.Size(25, 21);
            this._ToLabel.TabIndex = 4;
            this._ToLabel.Text = "to";
            this._ToLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _DateTimeIntervalToolStrip
            // 
            this._DateTimeIntervalToolStrip.AutoSize = false;
            this._DateTimeIntervalToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._DateTimeIntervalToolStrip.GripMargin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._DateTimeIntervalToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._DateTimeIntervalToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SetDateTimeIntervalButton,
            this._MoveDateTimeIntervalBackButton,
            this._MoveDateTimeIntervalForwardButton});
            this._DateTimeIntervalToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._DateTimeIntervalToolStrip.Location = new System.Drawing.Point(417, 0);
            this._DateTimeIntervalToolStrip.Name = "_DateTimeIntervalToolStrip";
            this._DateTimeIntervalToolStrip.Padding = new System.Windows.Forms.Padding(0);
            this._DateTimeIntervalToolStrip.Size = new System.Drawing.Size(76, 21);
            this._DateTimeIntervalToolStrip.TabIndex = 11;
            this._DateTimeIntervalToolStrip.Text = "toolStrip1";
            // 
            // _SetDateTimeIntervalButton
            // 
            this._SetDateTimeIntervalButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._SetDateTimeIntervalButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._YesterdayToolStripMenuItem,
            this._TodayToolStripMenuItem,
            this._TomorrowToolStripMenuItem,
            this.toolStripMenuItem1,
            this._LastWeekToolStripMenuItem,
            this._CurrentWeekToolStripMenuItem,
            this._NextWeekToolStripMenuItem,
            this.toolStripMenuItem2,
            this._LastMonthToolStripMenuItem,
            this._CurrentMonthToolStripMenuItem,
            this._NextMonthToolStripMenuItem,
            this.toolStripMenuItem3,
            this._LastYearToolStripMenuItem,
            this._CurrentYearToolStripMenuItem,
            this._NextYearToolStripMenuItem});
            this._SetDateTimeIntervalButton.Image = global::SyvaRex.Client.Properties.Resources.calendar;
            this._SetDateTimeIntervalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._SetDateTimeIntervalButton.Margin = new System.Windows.Forms.Padding(0);
            this._SetDateTimeIntervalButton.Name = "_SetDateTimeIntervalButton";
            this._SetDateTimeIntervalButton.Size = new System.Drawing.Size(29, 21);
            this._SetDateTimeIntervalButton.Text = "Set predefined interval";
            // 
            // _YesterdayToolStripMenuItem
            // 
            this._YesterdayToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_blue;
            this._YesterdayToolStripMenuItem.Name = "_YesterdayToolStripMenuItem";
            this._YesterdayToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._YesterdayToolStripMenuItem.Text = "&Yesterday";
            // 
            // _TodayToolStripMenuItem
            // 
            this._TodayToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_yellow;
            this._TodayToolStripMenuItem.Name = "_TodayToolStripMenuItem";
            this._TodayToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._TodayToolStripMenuItem.Text = "&Today";
            // 
            // _TomorrowToolStripMenuItem
            // 
            this._TomorrowToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_red;
            this._TomorrowToolStripMenuItem.Name = "_TomorrowToolStripMenuItem";
            this._TomorrowToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._TomorrowToolStripMenuItem.Text = "&Tomorrow";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(150, 6);
            // 
            // _LastWeekToolStripMenuItem
            // 
            this._LastWeekToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_blue;
            this._LastWeekToolStripMenuItem.Name = "_LastWeekToolStripMenuItem";
            this._LastWeekToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._LastWeekToolStripMenuItem.Text = "&Last week";
            // 
            // _CurrentWeekToolStripMenuItem
            // 
            this._CurrentWeekToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_yellow;
            this._CurrentWeekToolStripMenuItem.Name = "_CurrentWeekToolStripMenuItem";
            this._CurrentWeekToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._CurrentWeekToolStripMenuItem.Text = "&Current week";
            // 
            // _NextWeekToolStripMenuItem
            // 
            this._NextWeekToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_red;
            this._NextWeekToolStripMenuItem.Name = "_NextWeekToolStripMenuItem";
            this._NextWeekToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._NextWeekToolStripMenuItem.Text = "&Next week";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(150, 6);
            // 
            // _LastMonthToolStripMenuItem
            // 
            this._LastMonthToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_blue;
            this._LastMonthToolStripMenuItem.Name = "_LastMonthToolStripMenuItem";
            this._LastMonthToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._LastMonthToolStripMenuItem.Text = "&Last month";
            // 
            // _CurrentMonthToolStripMenuItem
            // 
            this._CurrentMonthToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_yellow;
            this._CurrentMonthToolStripMenuItem.Name = "_CurrentMonthToolStripMenuItem";
            this._CurrentMonthToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._CurrentMonthToolStripMenuItem.Text = "&Current month";
            // 
            // _NextMonthToolStripMenuItem
            // 
            this._NextMonthToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_red;
            this._NextMonthToolStripMenuItem.Name = "_NextMonthToolStripMenuItem";
            this._NextMonthToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._NextMonthToolStripMenuItem.Text = "&Next month";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(150, 6);
            // 
            // _LastYearToolStripMenuItem
            // 
            this._LastYearToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_blue;
            this._LastYearToolStripMenuItem.Name = "_LastYearToolStripMenuItem";
            this._LastYearToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._LastYearToolStripMenuItem.Text = "&Last year";
            // 
            // _CurrentYearToolStripMenuItem
            // 
            this._CurrentYearToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_yellow;
            this._CurrentYearToolStripMenuItem.Name = "_CurrentYearToolStripMenuItem";
            this._CurrentYearToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._CurrentYearToolStripMenuItem.Text = "&Current year";
            // 
            // _NextYearToolStripMenuItem
            // 
            this._NextYearToolStripMenuItem.Image = global::SyvaRex.Client.Properties.Resources.bullet_red;
            this._NextYearToolStripMenuItem.Name = "_NextYearToolStripMenuItem";
            this._NextYearToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._NextYearToolStripMenuItem.Text = "&Next year";
            // 
            // _MoveDateTimeIntervalBackButton
            // 
            this._MoveDateTimeIntervalBackButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._MoveDateTimeIntervalBackButton.Image = ((System.Drawing.Image)(resources.GetObject("_MoveDateTimeIntervalBackButton.Image")));
            this._MoveDateTimeIntervalBackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._MoveDateTimeIntervalBackButton.Margin = new System.Windows.Forms.Padding(0);
            this._MoveDateTimeIntervalBackButton.Name = "_MoveDateTimeIntervalBackButton";
            this._MoveDateTimeIntervalBackButton.Size = new System.Drawing.Size(23, 21);
            this._MoveDateTimeIntervalBackButton.Text = "Move interval backward";
            // 
            // _MoveDateTimeIntervalForwardButton
            // 
            this._MoveDateTimeIntervalForwardButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._MoveDateTimeIntervalForwardButton.Image = ((System.Drawing.Image)(resources.GetObject("_MoveDateTimeIntervalForwardButton.Image")));
            this._MoveDateTimeIntervalForwardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._MoveDateTimeIntervalForwardButton.Margin = new System.Windows.Forms.Padding(0);
            this._MoveDateTimeIntervalForwardButton.Name = "_MoveDateTimeIntervalForwardButton";
            this._MoveDateTimeIntervalForwardButton.Size = new System.Drawing.Size(23, 21);
            this._MoveDateTimeIntervalForwardButton.Text = "Move interval forward";
            // 
            // _FromDateTimePicker
            // 
            this._FromDateTimePicker.AllowNull = false;
            this._FromDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._FromDateTimePicker.IsRequiredField = false;
            this._FromDateTimePicker.Location = new System.Drawing.Point(0, 0);
            this._FromDateTimePicker.Margin = new System.Windows.Forms.Padding(0);
            this._FromDateTimePicker.Name = "_FromDateTimePicker";
            this._FromDateTimePicker.Size = new System.Drawing.Size(196, 20);
            this._FromDateTimePicker.TabIndex = 3;
            this._FromDateTimePicker.Value = new System.Nullable<System.DateTime>(new System.DateTime(2007, 7, 11, 0, 56, 48, 250));
            // 
            // _MainTableLayoutPanel
            // 
            this._MainTableLayoutPanel.ColumnCount = 4;
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this._MainTableLayoutPanel.Controls.Add(this._ToLabel, 1, 0);
            this._MainTableLayoutPanel.Controls.Add(this._DateTimeIntervalToolStrip, 3, 0);
            this._MainTableLayoutPanel.Controls.Add(this._FromDateTimePicker, 0, 0);
            this._MainTableLayoutPanel.Controls.Add(this._ToDateTimePicker, 2, 0);
            this._MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._MainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._MainTableLayoutPanel.Name = "_MainTableLayoutPanel";
            this._MainTableLayoutPanel.RowCount = 1;
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._MainTableLayoutPanel.Size = new System.Drawing.Size(493, 21);
            this._MainTableLayoutPanel.TabIndex = 12;
            // 
            // NcSuperDateIntervalSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._MainTableLayoutPanel);
            this.Name = "NcSuperDateIntervalSelector";
            this.Size = new System.Drawing.Size(493, 21);
            this._DateTimeIntervalToolStrip.ResumeLayout(false);
            this._DateTimeIntervalToolStrip.PerformLayout();
            this._MainTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
