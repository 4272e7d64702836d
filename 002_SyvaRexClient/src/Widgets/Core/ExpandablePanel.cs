/*
 * A user control that shows one hosted control under a clickable horizontal header and, when
 * collapsed, swaps both for a vertical header strip on the right edge. Clicking either header runs
 * CollapseOrExpand, which flips the visibility of the three parts, raises RaiseExpand or
 * RaiseCollapse, and then inverts _Collapsed. The constructor calls CollapseOrExpand once while
 * _Collapsed is still false, so every new panel starts collapsed. The hosted control sits in
 * _MainPanel, docked to fill it, and AddControlToMainPanel accepts only one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Client.Common.Presentation.Exceptions;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// Represents the expandable panel that contains a single control that will be displayed in the panel 
    /// If the user decides to expand or collapse the panel they just click the header of the panel   
    /// </summary>
    public class ExpandablePanel : UserControl
    {
        #region Fields

        private IContainer components;
        private Panel _MainPanel;
        private ToolTip _ToolTip;
        private KryptonHeader _TitleLabel;
        private KryptonHeader _TitleVerticalLabel;
        /// <summary>
        /// False means expanded. CollapseOrExpand reads it before flipping it, so it describes the
        /// state before the current toggle.
        /// </summary>
        private bool _Collapsed;

        #endregion Fields

        #region Events
        
        public event EventHandler RaiseExpand;
        public event EventHandler RaiseCollapse;
        
        #endregion
        
        #region Constructors

        public ExpandablePanel()
        {            
            InitializeComponent();

            // Runs while _Collapsed is false, so the panel ends up collapsed. No handler can be
            // subscribed yet, so RaiseCollapse reaches nobody here.
            CollapseOrExpand();
        }

        public ExpandablePanel(string caption, Control mainControl) :
            this()
        {
            // Added directly, without the one-control check, so a later AddControlToMainPanel call
            // on this instance throws.
            _MainPanel.Controls.Add(mainControl);
            mainControl.Dock = DockStyle.Fill;
            Caption = caption;
        }

        #endregion Constructors

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._MainPanel = new System.Windows.Forms.Panel();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TitleLabel = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            this._TitleVerticalLabel = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            this.SuspendLayout();
            // 
            // _MainPanel
            // 
            this._MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._MainPanel.BackColor = System.Drawing.Color.Transparent;
            this._MainPanel.Location = new System.Drawing.Point(0, 42);
            this._MainPanel.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this._MainPanel.Name = "_MainPanel";
            this._MainPanel.Size = new System.Drawing.Size(339, 304);
            this._MainPanel.TabIndex = 1;
            // 
            // _TitleLabel
            // 
            this._TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._TitleLabel.AutoSize = false;
            this._TitleLabel.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this._TitleLabel.Location = new System.Drawing.Point(0, 0);
            this._TitleLabel.Name = "_TitleLabel";
            this._TitleLabel.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.SparkleBlue;
            this._TitleLabel.Size = new System.Drawing.Size(336, 38);
            this._TitleLabel.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            this._TitleLabel.TabIndex = 5;
            this._TitleLabel.Values.Description = "";
            this._TitleLabel.Values.Heading = "kryptonHeader1";
            this._TitleLabel.Values.Image = global::SyvaRex.Client.Properties.Resources.matte_grey_arrow_more;
            this._TitleLabel.Click += new System.EventHandler(this._TitleLabel_Click);
            // 
            // _TitleVerticalLabel
            // 
            this._TitleVerticalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._TitleVerticalLabel.AutoSize = false;
            this._TitleVerticalLabel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this._TitleVerticalLabel.Location = new System.Drawing.Point(300, 0);
            this._TitleVerticalLabel.Name = "_TitleVerticalLabel";
            this._TitleVerticalLabel.Orientation = ComponentFactory.Krypton.Toolkit.VisualOrientation.Right;
            this._TitleVerticalLabel.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
            this._TitleVerticalLabel.Size = new System.Drawing.Size(36, 343);
            this._TitleVerticalLabel.StateCommon.Content.LongText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._TitleVerticalLabel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._TitleVerticalLabel.TabIndex = 0;
            this._TitleVerticalLabel.Values.Description = "";
            this._TitleVerticalLabel.Values.Heading = "kryptonHeader1";
            this._TitleVerticalLabel.Values.Image = global::SyvaRex.Client.Properties.Resources.matte_grey_arrow_more_less;
            this._TitleVerticalLabel.Click += new System.EventHandler(this._TitleVerticalLabel_Click);
            // 
            // ExpandablePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._TitleVerticalLabel);
            this.Controls.Add(this._TitleLabel);
            this.Controls.Add(this._MainPanel);
            this.Name = "ExpandablePanel";
            this.Size = new System.Drawing.Size(339, 346);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #region Form Event Handlers

        private void _CollapseExpandPictureBox_Click(object sender, EventArgs e)
        {
            CollapseOrExpand();
        }

        private void CollapseOrExpand()
        {        
            // If the panel is collapsed
            if (_Collapsed)
            {
                // Show maincontrol panel
                _MainPanel.Visible = true;
                _TitleLabel.Visible = true;
                _TitleVerticalLabel.Visible = false;
                
                // Raise the expand event
                if (RaiseExpand != null)
                {
                    // Handlers receive null rather than EventArgs.Empty, and RaiseCollapse below
                    // does the same.
                    RaiseExpand(this, null);
                }
            }
            else // panel is expanded
            {
                // Hide main control panel
                _MainPanel.Visible = false;
                _TitleLabel.Visible = false;
                _TitleVerticalLabel.Visible = true;
                
                // Raise the collapse event
                if (RaiseCollapse != null)
                {
                    RaiseCollapse(this, null);
                }                
            }

            // Switch the value
            _Collapsed = !_Collapsed;
        }
        #endregion Form Event Handlers

        #region Properties

        public string Caption
        {
            set
            {
                // Both headers get the same caption, each with leading spaces. Caption has no
                // getter, so the text cannot be read back.
                _TitleLabel.Text = "     " + value;
                _TitleVerticalLabel.Text = "      " + value;
            }
        }

        #endregion Properties

        #region Public Methods

        public void AddControlToMainPanel(Control control)
        {
            // Counts any child already in _MainPanel, including one added by the caption
            // constructor.
            if (_MainPanel.Controls.Count == 0)
            {
                _MainPanel.Controls.Add(control);
                control.Dock = DockStyle.Fill;
            }
            else
            {
                throw new ClientApplicationException("Main panel on the NcExpandablePanel can hold only one control!");
            }
        }

        #endregion Public Methods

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
