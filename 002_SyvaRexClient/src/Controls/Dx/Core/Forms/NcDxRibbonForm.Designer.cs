namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    partial class NcDxRibbonForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.MainStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this._StatusBarProgress = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this._StatusBarLabel = new DevExpress.XtraBars.BarStaticItem();
            this.MainRibbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.BasicPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ClientPanel = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // MainStatusBar
            // 
            this.MainStatusBar.ItemLinks.Add(this._StatusBarProgress);
            this.MainStatusBar.ItemLinks.Add(this._StatusBarLabel);
            this.MainStatusBar.Location = new System.Drawing.Point(0, 424);
            this.MainStatusBar.Name = "MainStatusBar";
            this.MainStatusBar.Ribbon = this.MainRibbon;
            this.MainStatusBar.Size = new System.Drawing.Size(442, 25);
            // 
            // _StatusBarProgress
            // 
            this._StatusBarProgress.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this._StatusBarProgress.Caption = "Progress";
            this._StatusBarProgress.Edit = this.repositoryItemProgressBar1;
            this._StatusBarProgress.Id = 0;
            this._StatusBarProgress.Name = "_StatusBarProgress";
            this._StatusBarProgress.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // _StatusBarLabel
            // 
            this._StatusBarLabel.Id = 1;
            this._StatusBarLabel.Name = "_StatusBarLabel";
            this._StatusBarLabel.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // MainRibbon
            // 
            this.MainRibbon.AllowMinimizeRibbon = false;
            this.MainRibbon.ApplicationIcon = null;
            this.MainRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this._StatusBarProgress,
            this._StatusBarLabel});
            this.MainRibbon.Location = new System.Drawing.Point(0, 0);
            this.MainRibbon.MaxItemId = 2;
            this.MainRibbon.Name = "MainRibbon";
            this.MainRibbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.BasicPage});
            this.MainRibbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1});
            this.MainRibbon.SelectedPage = this.BasicPage;
            this.MainRibbon.Size = new System.Drawing.Size(442, 143);
            this.MainRibbon.StatusBar = this.MainStatusBar;
            // 
            // BasicPage
            // 
            this.BasicPage.Name = "BasicPage";
            this.BasicPage.Text = "ribbonPage1";
            // 
            // ClientPanel
            // 
            this.ClientPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClientPanel.Location = new System.Drawing.Point(0, 143);
            this.ClientPanel.Name = "ClientPanel";
            this.ClientPanel.Size = new System.Drawing.Size(442, 281);
            this.ClientPanel.TabIndex = 2;
            // 
            // NcDxRibbonForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 449);
            this.Controls.Add(this.ClientPanel);
            this.Controls.Add(this.MainStatusBar);
            this.Controls.Add(this.MainRibbon);
            this.Name = "NcDxRibbonForm";
            this.Ribbon = this.MainRibbon;
            this.StatusBar = this.MainStatusBar;
            this.Text = "NcDxRibbonForm";
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected DevExpress.XtraBars.Ribbon.RibbonStatusBar MainStatusBar;
        protected DevExpress.XtraEditors.PanelControl ClientPanel;
        protected DevExpress.XtraBars.Ribbon.RibbonControl MainRibbon;
        protected DevExpress.XtraBars.Ribbon.RibbonPage BasicPage;
        protected DevExpress.XtraBars.BarEditItem _StatusBarProgress;
        protected DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        protected DevExpress.XtraBars.BarStaticItem _StatusBarLabel;
    }
}
