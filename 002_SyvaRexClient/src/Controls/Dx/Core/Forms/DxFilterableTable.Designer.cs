namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    partial class DxFilterableTable
    {
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraEditors.LabelControl _TitleLabel;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel _SearchFilterPanel;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        private DevExpress.XtraEditors.PanelControl _MainPanel;
        private DevExpress.XtraEditors.PanelControl _Panel1;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this._SearchFilterPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this._MainPanel = new DevExpress.XtraEditors.PanelControl();
            this._Panel1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerRight.SuspendLayout();
            this._SearchFilterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MainPanel)).BeginInit();
            this._MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Panel1)).BeginInit();
            this.SuspendLayout();
            // 
            // _TitleLabel
            // 
            this._TitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._TitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._TitleLabel.Appearance.ForeColor = System.Drawing.Color.Black;
            this._TitleLabel.Appearance.Options.UseBackColor = true;
            this._TitleLabel.Appearance.Options.UseFont = true;
            this._TitleLabel.Appearance.Options.UseForeColor = true;
            this._TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._TitleLabel.Location = new System.Drawing.Point(2, 2);
            this._TitleLabel.Name = "_TitleLabel";
            this._TitleLabel.Size = new System.Drawing.Size(4, 16);
            this._TitleLabel.TabIndex = 1;
            this._TitleLabel.Text = " ";
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerRight});
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.Controls.Add(this._SearchFilterPanel);
            this.hideContainerRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.hideContainerRight.Location = new System.Drawing.Point(473, 0);
            this.hideContainerRight.Name = "hideContainerRight";
            this.hideContainerRight.Size = new System.Drawing.Size(19, 373);
            // 
            // _SearchFilterPanel
            // 
            this._SearchFilterPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this._SearchFilterPanel.Appearance.Options.UseBackColor = true;
            this._SearchFilterPanel.Controls.Add(this.dockPanel1_Container);
            this._SearchFilterPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this._SearchFilterPanel.ID = new System.Guid("37b331c1-bc39-4e78-9baf-284d1c1b05b1");
            this._SearchFilterPanel.Location = new System.Drawing.Point(0, 0);
            this._SearchFilterPanel.Name = "_SearchFilterPanel";
            this._SearchFilterPanel.Options.AllowDockBottom = false;
            this._SearchFilterPanel.Options.AllowDockFill = false;
            this._SearchFilterPanel.Options.AllowDockLeft = false;
            this._SearchFilterPanel.Options.AllowDockTop = false;
            this._SearchFilterPanel.Options.AllowFloating = false;
            this._SearchFilterPanel.Options.FloatOnDblClick = false;
            this._SearchFilterPanel.Options.ShowCloseButton = false;
            this._SearchFilterPanel.OriginalSize = new System.Drawing.Size(463, 200);
            this._SearchFilterPanel.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this._SearchFilterPanel.SavedIndex = 0;
            this._SearchFilterPanel.Size = new System.Drawing.Size(463, 373);
            this._SearchFilterPanel.Text = "dockPanel1";
            this._SearchFilterPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(457, 345);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // _MainPanel
            // 
            this._MainPanel.Controls.Add(this._Panel1);
            this._MainPanel.Controls.Add(this._TitleLabel);
            this._MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainPanel.Location = new System.Drawing.Point(0, 0);
            this._MainPanel.Name = "_MainPanel";
            this._MainPanel.Size = new System.Drawing.Size(473, 373);
            this._MainPanel.TabIndex = 14;
            // 
            // _Panel1
            // 
            this._Panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._Panel1.Location = new System.Drawing.Point(0, 24);
            this._Panel1.Name = "_Panel1";
            this._Panel1.Size = new System.Drawing.Size(473, 349);
            this._Panel1.TabIndex = 3;
            // 
            // DxFilterableTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._MainPanel);
            this.Controls.Add(this.hideContainerRight);
            this.Name = "DxFilterableTable";
            this.Size = new System.Drawing.Size(492, 373);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerRight.ResumeLayout(false);
            this._SearchFilterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._MainPanel)).EndInit();
            this._MainPanel.ResumeLayout(false);
            this._MainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Panel1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
