/*
 * A user control that switches between an expanded view, a horizontal title bar over a content
 * panel, and a collapsed view showing only a narrow vertical title strip. Clicks on the corner
 * picture box, the horizontal title or the vertical strip all go to CollapseOrExpand. That method
 * swaps visibility, icon and tooltip, raises the matching event, then flips _Collapsed. The
 * constructor runs one toggle right after InitializeComponent, so every new panel starts
 * collapsed. Content lives as a single child docked to fill the main panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
 
namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// Represents a standard <see cref="System.Windows.Forms.Panel">Panel</see> which provides
    /// basic functionality for creating custom 'ExpandablePanel' components
    /// 
    /// </summary>
    public class NcExpandablePanel : UserControl
    {
        #region fields

        private IContainer components;
        private PictureBox _CollapseExpandPictureBox;
        private Panel _MainPanel;
        private NcGradientLabel _TitleLabel;
        private NcVerticalLabel _TitleVerticalLabel;
        private ToolTip _ToolTip;
        /// <summary>
        /// False at construction; it describes the state before the next toggle, and
        /// CollapseOrExpand reads it to choose which view to show.
        /// </summary>
        private bool _Collapsed;

        #endregion fields


        #region destructor
        ///// <summary>
        ///// Clean up any resources being used.
        ///// </summary>
        ///// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion destructor


        #region initialization

        ///// <summary>
        ///// Required method for Designer support - do not modify
        ///// the contents of this method with the code editor.
        ///// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NcExpandablePanel));
            this._MainPanel = new System.Windows.Forms.Panel();
            this._CollapseExpandPictureBox = new System.Windows.Forms.PictureBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TitleVerticalLabel = new SyvaRex.Client.Widgets.Core.NcVerticalLabel();
            this._TitleLabel = new SyvaRex.Client.Widgets.Core.NcGradientLabel();
            ((System.ComponentModel.ISupportInitialize)(this._CollapseExpandPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainPanel
            // 
            this._MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._MainPanel.Location = new System.Drawing.Point(0, 24);
            this._MainPanel.Name = "_MainPanel";
            this._MainPanel.Size = new System.Drawing.Size(339, 322);
            this._MainPanel.TabIndex = 1;
            // 
            // _CollapseExpandPictureBox
            // 
            this._CollapseExpandPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CollapseExpandPictureBox.BackColor = System.Drawing.Color.Silver;
            this._CollapseExpandPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._CollapseExpandPictureBox.Image = global::SyvaRex.Client.Properties.Resources.Forward_02_h;
            this._CollapseExpandPictureBox.Location = new System.Drawing.Point(318, 4);
            this._CollapseExpandPictureBox.Name = "_CollapseExpandPictureBox";
            this._CollapseExpandPictureBox.Size = new System.Drawing.Size(16, 16);
            this._CollapseExpandPictureBox.TabIndex = 0;
            this._CollapseExpandPictureBox.TabStop = false;
            this._ToolTip.SetToolTip(this._CollapseExpandPictureBox, "Show/collapse");
            this._CollapseExpandPictureBox.Click += new System.EventHandler(this._CollapseExpandPictureBox_Click);
            // 
            // _TitleVerticalLabel
            // 
            this._TitleVerticalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._TitleVerticalLabel.BackColor = System.Drawing.Color.Silver;
            this._TitleVerticalLabel.BackColorBegin = System.Drawing.Color.Silver;
            this._TitleVerticalLabel.BackColorEnd = System.Drawing.Color.White;
            this._TitleVerticalLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._TitleVerticalLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this._TitleVerticalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._TitleVerticalLabel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this._TitleVerticalLabel.Location = new System.Drawing.Point(314, 0);
            this._TitleVerticalLabel.Name = "_TitleVerticalLabel";
            this._TitleVerticalLabel.Padding = new System.Windows.Forms.Padding(4, 6, 0, 0);
            this._TitleVerticalLabel.Size = new System.Drawing.Size(24, 346);
            this._TitleVerticalLabel.TabIndex = 4;
            this._TitleVerticalLabel.Text = "       ncVerticalLabel1";
            this._ToolTip.SetToolTip(this._TitleVerticalLabel, "Show");
            this._TitleVerticalLabel.Visible = false;
            this._TitleVerticalLabel.Click += new System.EventHandler(this._TitleVerticalLabel_Click);
            // 
            // _TitleLabel
            // 
            this._TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._TitleLabel.BackColor = System.Drawing.Color.Silver;
            this._TitleLabel.BackColorBegin = System.Drawing.Color.Silver;
            this._TitleLabel.BackColorEnd = System.Drawing.Color.White;
            this._TitleLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._TitleLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this._TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._TitleLabel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this._TitleLabel.Image = ((System.Drawing.Image)(resources.GetObject("_TitleLabel.Image")));
            this._TitleLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._TitleLabel.Location = new System.Drawing.Point(0, 0);
            this._TitleLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this._TitleLabel.Name = "_TitleLabel";
            this._TitleLabel.Padding = new System.Windows.Forms.Padding(2, 4, 0, 0);
            this._TitleLabel.Size = new System.Drawing.Size(339, 24);
            this._TitleLabel.TabIndex = 0;
            this._TitleLabel.Text = "       label1";
            this._TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ToolTip.SetToolTip(this._TitleLabel, "Collapse");
            this._TitleLabel.Click += new System.EventHandler(this._TitleLabel_Click);
            // 
            // NcExpandablePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._CollapseExpandPictureBox);
            this.Controls.Add(this._TitleVerticalLabel);
            this.Controls.Add(this._MainPanel);
            this.Controls.Add(this._TitleLabel);
            this.Name = "NcExpandablePanel";
            this.Size = new System.Drawing.Size(339, 346);
            ((System.ComponentModel.ISupportInitialize)(this._CollapseExpandPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion initialization


        #region events

        /// <summary>
        /// Both events are raised with null EventArgs, so handlers must not read the second
        /// argument.
        /// </summary>
        public event EventHandler RaiseExpand;
        public event EventHandler RaiseCollapse;

        #endregion events


        #region construction

        /// <summary>
        /// _Collapsed starts false, so this toggle takes the collapse branch and leaves _Collapsed
        /// true. No handler can be subscribed yet, so RaiseCollapse fires to nobody here.
        /// </summary>
        public NcExpandablePanel()
        {
            InitializeComponent();
            CollapseOrExpand();
        }

        /// <summary>
        /// The control is added after this() has collapsed the panel, so it stays hidden until the
        /// first expand. It fills the main panel, so a later AddControlToMainPanel call will throw.
        /// </summary>
        public NcExpandablePanel(string caption, Control mainControl) : this()
        {
            this._MainPanel.Controls.Add(mainControl);
            mainControl.Dock = DockStyle.Fill;
            Caption = caption;
        }

        #endregion construction


        #region events

        private void _CollapseExpandPictureBox_Click(object sender, EventArgs e)
        {
            CollapseOrExpand();
        }

       #endregion events


        #region privates

        /// <summary>
        /// The flag flips only after the event is raised, so a handler still sees the old value of
        /// _Collapsed.
        /// </summary>
        private void CollapseOrExpand()
        {
            if (this._Collapsed)
            {
                //show panel
                _CollapseExpandPictureBox.Image = Properties.Resources.Forward_02_h;
                _CollapseExpandPictureBox.BackColor = _TitleLabel.BackColorEnd;
                _MainPanel.Visible = true;
                _TitleLabel.Visible = true;
                _TitleVerticalLabel.Visible = false;
                _ToolTip.SetToolTip(_CollapseExpandPictureBox, "Collapse");

                //raise expand event
                if (RaiseExpand != null)
                    RaiseExpand(this, null);
            }
            else
            {
                _CollapseExpandPictureBox.Image = Properties.Resources.Back_02_h;
                _CollapseExpandPictureBox.BackColor = _TitleVerticalLabel.BackColorBegin;
                _MainPanel.Visible = false;
                _TitleLabel.Visible = false;
                _TitleVerticalLabel.Visible = true;
                _ToolTip.SetToolTip(_CollapseExpandPictureBox, "Show");

                //raise collapse event
                if (RaiseCollapse != null)
                    RaiseCollapse(this, null);
            }

            _Collapsed = !_Collapsed;
        }

        /// <summary>
        /// The main panel accepts one control; if anything is already there, whether added here or
        /// by the constructor, this throws instead of stacking controls.
        /// </summary>
        public void AddControlToMainPanel(Control control)
        {
            if (_MainPanel.Controls.Count == 0)
            {
                this._MainPanel.Controls.Add(control);
                control.Dock = DockStyle.Fill;
            }
            else
                throw new Common.Presentation.Exceptions.ClientApplicationException("Main panel on the NcExpandablePanel can hold only one control!");
        }

        /// <summary>
        /// Sets the title
        /// </summary>
        public string Caption
        {
            // There is no getter. Each call overwrites both titles, replacing the designer
            // placeholder text.
            set
            {
                _TitleLabel.Text = "     " + value;
                _TitleVerticalLabel.Text = "      " + value;
            }
        }

        #endregion privates

        private void _TitleLabel_Click(object sender, EventArgs e)
        {
            CollapseOrExpand();
        }

        private void _TitleVerticalLabel_Click(object sender, EventArgs e)
        {
            CollapseOrExpand();
        }
    }
}
