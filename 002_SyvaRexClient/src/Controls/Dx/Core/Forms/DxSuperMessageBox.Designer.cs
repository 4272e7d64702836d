namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    #region Usings

    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraNavBar;
    using DevExpress.XtraNavBar.ViewInfo;

    using SyvaRex.Client.Properties;

    using Label = DevExpress.XtraEditors.LabelControl;

    #endregion

    public partial class DxSuperMessageBox
    {
        #region Fields

        private IContainer components;

        private Label labelControl1;

        private PanelControl _MessagePanel;

        private MemoEdit _DetailsMemoEdit;

        private NavBarControl navBarControl1;

        private NavBarGroup _ActionsNavBarGroup;

        private NavBarItem _CloseNavBarItem;

        private NavBarItem _EmailNavBarItem;

        private NavBarItem _CopyNavBarItem;

        private PictureBox pictureBox1;

        private NavBarControl _ShowDetailsNavBarControl;

        private NavBarGroup _ShowDetailsNavBarGroup;

        private LabelControl labelControl2;

        #endregion

        #region Methods

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DxSuperMessageBox));
            this.labelControl1 = new Label();
            this._MessagePanel = new PanelControl();
            this._DetailsMemoEdit = new MemoEdit();
            this.navBarControl1 = new NavBarControl();
            this._ActionsNavBarGroup = new NavBarGroup();
            this._CloseNavBarItem = new NavBarItem();
            this._EmailNavBarItem = new NavBarItem();
            this._CopyNavBarItem = new NavBarItem();
            this.pictureBox1 = new PictureBox();
            this._ShowDetailsNavBarControl = new NavBarControl();
            this._ShowDetailsNavBarGroup = new NavBarGroup();
            this.labelControl2 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this._MessagePanel)).BeginInit();
            this._MessagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DetailsMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ShowDetailsNavBarControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _MessagePanel
            // 
            this._MessagePanel.Anchor =
                ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this._MessagePanel.Appearance.BackColor = Color.White;
            this._MessagePanel.Appearance.Options.UseBackColor = true;
            this._MessagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._MessagePanel.Controls.Add(this._DetailsMemoEdit);
            this._MessagePanel.Location = new Point(1, 231);
            this._MessagePanel.Name = "_MessagePanel";
            this._MessagePanel.Size = new Size(501, 167);
            this._MessagePanel.TabIndex = 3;
            // 
            // _DetailsMemoEdit
            // 
            this._DetailsMemoEdit.Dock = DockStyle.Fill;
            this._DetailsMemoEdit.Location = new Point(0, 0);
            this._DetailsMemoEdit.Name = "_DetailsMemoEdit";
            this._DetailsMemoEdit.Properties.Appearance.BackColor = Color.White;
            this._DetailsMemoEdit.Properties.Appearance.Options.UseBackColor = true;
            this._DetailsMemoEdit.Properties.AppearanceDisabled.BackColor = Color.White;
            this._DetailsMemoEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this._DetailsMemoEdit.Properties.AppearanceReadOnly.BackColor = Color.White;
            this._DetailsMemoEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this._DetailsMemoEdit.Properties.ReadOnly = true;
            this._DetailsMemoEdit.Size = new Size(501, 167);
            this._DetailsMemoEdit.TabIndex = 0;
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this._ActionsNavBarGroup;
            this.navBarControl1.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            this.navBarControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.navBarControl1.ExplorerBarShowGroupButtons = false;
            this.navBarControl1.Font = new Font("Tahoma", 10F);
            this.navBarControl1.Groups.AddRange(new[] { this._ActionsNavBarGroup });
            this.navBarControl1.Items.AddRange(new[] { this._CloseNavBarItem, this._EmailNavBarItem, this._CopyNavBarItem });
            this.navBarControl1.LinkInterval = 2;
            this.navBarControl1.Location = new Point(93, 78);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 362;
            this.navBarControl1.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl1.Size = new Size(398, 112);
            this.navBarControl1.TabIndex = 3;
            this.navBarControl1.Text = "navBarControl1";
            this.navBarControl1.View = new StandardSkinExplorerBarViewInfoRegistrator("iMaginary");
            // 
            // _ActionsNavBarGroup
            // 
            this._ActionsNavBarGroup.Caption = "Actions";
            this._ActionsNavBarGroup.Expanded = true;
            this._ActionsNavBarGroup.ItemLinks.AddRange(new[]
                                                            {
                                                                new NavBarItemLink(this._CloseNavBarItem), 
                                                                new NavBarItemLink(this._EmailNavBarItem), 
                                                                new NavBarItemLink(this._CopyNavBarItem)
                                                            });
            this._ActionsNavBarGroup.Name = "_ActionsNavBarGroup";
            // _CloseNavBarItem
            // 
            this._CloseNavBarItem.Appearance.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._CloseNavBarItem.Appearance.Options.UseFont = true;
            this._CloseNavBarItem.AppearanceHotTracked.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._CloseNavBarItem.AppearanceHotTracked.Options.UseFont = true;
            this._CloseNavBarItem.AppearancePressed.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._CloseNavBarItem.AppearancePressed.Options.UseFont = true;
            this._CloseNavBarItem.Caption = "Close this window";
            this._CloseNavBarItem.Name = "_CloseNavBarItem";
            this._CloseNavBarItem.SmallImage = Resources.Arrow_Right_G_h;
            this._CloseNavBarItem.LinkClicked += this._CloseNavBarItem_LinkClicked;

            // _EmailNavBarItem
            // 
            this._EmailNavBarItem.Appearance.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._EmailNavBarItem.Appearance.Options.UseFont = true;
            this._EmailNavBarItem.AppearanceHotTracked.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._EmailNavBarItem.AppearanceHotTracked.Options.UseFont = true;
            this._EmailNavBarItem.AppearancePressed.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._EmailNavBarItem.AppearancePressed.Options.UseFont = true;
            this._EmailNavBarItem.Caption = "Send e-mail with detail message";
            this._EmailNavBarItem.Name = "_EmailNavBarItem";
            this._EmailNavBarItem.SmallImage = Resources.Arrow_Right_G_h;
            this._EmailNavBarItem.LinkClicked += this._EmailNavBarItem_LinkClicked;
            // 
            // _CopyNavBarItem
            // 
            this._CopyNavBarItem.Appearance.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._CopyNavBarItem.Appearance.Options.UseFont = true;
            this._CopyNavBarItem.AppearanceHotTracked.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._CopyNavBarItem.AppearanceHotTracked.Options.UseFont = true;
            this._CopyNavBarItem.AppearancePressed.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._CopyNavBarItem.AppearancePressed.Options.UseFont = true;
            this._CopyNavBarItem.Caption = "Copy message to clipboard";
            this._CopyNavBarItem.Name = "_CopyNavBarItem";
            this._CopyNavBarItem.SmallImage = Resources.Arrow_Right_G_h;
            this._CopyNavBarItem.LinkClicked += this._CopyNavBarItem_LinkClicked;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.Error_h;
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(36, 36);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // _ShowDetailsNavBarControl
            // 
            this._ShowDetailsNavBarControl.ActiveGroup = this._ShowDetailsNavBarGroup;

            this._ShowDetailsNavBarControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            this._ShowDetailsNavBarControl.Groups.AddRange(new[] { this._ShowDetailsNavBarGroup });
            this._ShowDetailsNavBarControl.Location = new Point(1, 207);
            this._ShowDetailsNavBarControl.Name = "_ShowDetailsNavBarControl";
            this._ShowDetailsNavBarControl.OptionsNavPane.ExpandedWidth = 156;
            this._ShowDetailsNavBarControl.Size = new Size(501, 24);
            this._ShowDetailsNavBarControl.TabIndex = 4;
            this._ShowDetailsNavBarControl.Text = "navBarControl2";
            this._ShowDetailsNavBarControl.View = new StandardSkinExplorerBarViewInfoRegistrator("iMaginary");
            this._ShowDetailsNavBarControl.GroupExpanded += this.OnShowNavBarGroupExpanded;
            this._ShowDetailsNavBarControl.GroupCollapsed += this.OnShowNavBarGroupCollapsed;
            // 
            // _ShowDetailsNavBarGroup
            // 
            this._ShowDetailsNavBarGroup.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            this._ShowDetailsNavBarGroup.Appearance.Options.UseFont = true;
            this._ShowDetailsNavBarGroup.Caption = "Show problem details";
            this._ShowDetailsNavBarGroup.Name = "_ShowDetailsNavBarGroup";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.labelControl1.Appearance.ForeColor = Color.SteelBlue;
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new Point(93, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(305, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Application has encountered a serious problem";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new Point(93, 37);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(398, 41);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Additional details about what went wrong will help us to improve application.\r\nPlease, choose one of the actions below.";
            // 
            // DxSuperMessageBox
            // 
            this.Appearance.BackColor = Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(503, 400);
            this.Controls.Add(this._MessagePanel);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this._ShowDetailsNavBarControl);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.navBarControl1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "DxSuperMessageBox";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Error";
            ((System.ComponentModel.ISupportInitialize)(this._MessagePanel)).EndInit();
            this._MessagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DetailsMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ShowDetailsNavBarControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
