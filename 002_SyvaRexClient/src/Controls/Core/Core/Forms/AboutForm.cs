/*
 * Shows an about dialog with a two-column table of bold captions and their values for project,
 * customer, producer and version, a project title above a thin gradient rule, and an OK button. On
 * Load, the designer placeholders are replaced with localized texts and the application version.
 * OK, or Escape through CancelButton, closes the form.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Controls.Core.Core.Forms
{
	public class AboutForm : NcForm
	{
		#region Private members

		private System.ComponentModel.IContainer components;
        private TableLayoutPanel _ContentTableLayoutPanel;
        private NcLabel _VersionNameLabel;
        private NcLabel _ProducerNameLabel;
        private NcLabel _CustomerNameLabel;
        private NcLabel _ProjectNameLabel;
        private NcLabel _VersionLabel;
        private NcLabel _ProducerLabel;
        private NcLabel _ProjectLabel;
        private NcLabel _CustomerLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _OKButton;
        private NcLabel _ProjectNameTitle;
        private NcGradientLabel _NcGradientLabel3;
        private NcGradientLabel ncGradientLabel1;
        #endregion

        #region Constructors

		/// <summary>
		/// Create a new instance of <see cref="AboutForm"/>.
		/// </summary>
		public AboutForm()
		{
			InitializeComponent();
            _StatusStrip.Visible = false;// turn off the footer, we don't need it on this form.
		}

		#endregion

		#region Private Methods


		/// <summary>
		/// Runs on Load, after InitializeComponent has set placeholder texts such as "ProjectName",
		/// so these values replace them. The project name key is read twice: once for the table
		/// cell and once for the title label.
		/// </summary>
		private void AboutForm_Load(object sender, EventArgs e)
		{   
            // get text for labels
            _ProjectNameLabel.Text = LocalizationManager.GetLocalizedText(ApplicationConstants.LocalizationKeyProjectName);
            _ProjectNameTitle.Text = LocalizationManager.GetLocalizedText(ApplicationConstants.LocalizationKeyProjectName);
            // The version comes from the application context rather than from localization, so it
            // is shown as is in every language.
            _VersionNameLabel.Text = NcApplicationContext.Version;
            _ProducerNameLabel.Text = LocalizationManager.GetLocalizedText(ApplicationConstants.LocalizationKeyProducerName);
            _CustomerNameLabel.Text = LocalizationManager.GetLocalizedText(ApplicationConstants.LocalizationKeyCustomerName);
            Text = LocalizationManager.GetLocalizedText("About");
		}
		#endregion

		#region Private methods


		/// <summary>
		/// The button also carries DialogResult.Cancel and is the form's CancelButton. When the
		/// form is shown modally, Escape raises this same Click, and the dialog result reads
		/// Cancel.
		/// </summary>
		private void _OKButton_Click(object sender, EventArgs e)
		{
			Close();
		}

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this._ContentTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._VersionNameLabel = new NcLabel();
            this._ProducerNameLabel = new NcLabel();
            this._CustomerNameLabel = new NcLabel();
            this._ProjectNameLabel = new NcLabel();
            this._VersionLabel = new NcLabel();
            this._ProducerLabel = new NcLabel();
            this._ProjectLabel = new NcLabel();
            this._CustomerLabel = new NcLabel();
            this._OKButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._ProjectNameTitle = new NcLabel();
            this._NcGradientLabel3 = new Widgets.Core.NcGradientLabel();
            this.ncGradientLabel1 = new Widgets.Core.NcGradientLabel();
            this._ContentTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ContentTableLayoutPanel
            // 
            this._ContentTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._ContentTableLayoutPanel.ColumnCount = 2;
            this._ContentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this._ContentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ContentTableLayoutPanel.Controls.Add(this._VersionNameLabel, 1, 3);
            this._ContentTableLayoutPanel.Controls.Add(this._ProducerNameLabel, 1, 2);
            this._ContentTableLayoutPanel.Controls.Add(this._CustomerNameLabel, 1, 1);
            this._ContentTableLayoutPanel.Controls.Add(this._ProjectNameLabel, 1, 0);
            this._ContentTableLayoutPanel.Controls.Add(this._VersionLabel, 0, 3);
            this._ContentTableLayoutPanel.Controls.Add(this._ProducerLabel, 0, 2);
            this._ContentTableLayoutPanel.Controls.Add(this._ProjectLabel, 0, 0);
            this._ContentTableLayoutPanel.Controls.Add(this._CustomerLabel, 0, 1);
            this._ContentTableLayoutPanel.Location = new System.Drawing.Point(9, 58);
            this._ContentTableLayoutPanel.Name = "_ContentTableLayoutPanel";
            this._ContentTableLayoutPanel.RowCount = 4;
            this._ContentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._ContentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._ContentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._ContentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._ContentTableLayoutPanel.Size = new System.Drawing.Size(488, 125);
            this._ContentTableLayoutPanel.TabIndex = 2;
            // 
            // _VersionNameLabel
            // 
            this._VersionNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._VersionNameLabel.Location = new System.Drawing.Point(153, 96);
            this._VersionNameLabel.Name = "_VersionNameLabel";
            this._VersionNameLabel.Size = new System.Drawing.Size(332, 26);
            this._VersionNameLabel.TabIndex = 7;
            this._VersionNameLabel.Values.Text = "VersionName";
            // 
            // _ProducerNameLabel
            // 
            this._ProducerNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ProducerNameLabel.Location = new System.Drawing.Point(153, 65);
            this._ProducerNameLabel.Name = "_ProducerNameLabel";
            this._ProducerNameLabel.Size = new System.Drawing.Size(332, 25);
            this._ProducerNameLabel.TabIndex = 5;
            this._ProducerNameLabel.Values.Text = "ProducerName";
            // 
            // _CustomerNameLabel
            // 
            this._CustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CustomerNameLabel.Location = new System.Drawing.Point(153, 34);
            this._CustomerNameLabel.Name = "_CustomerNameLabel";
            this._CustomerNameLabel.Size = new System.Drawing.Size(332, 25);
            this._CustomerNameLabel.TabIndex = 3;
            this._CustomerNameLabel.Values.Text = "CustomerName";
            // 
            // _ProjectNameLabel
            // 
            this._ProjectNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ProjectNameLabel.Location = new System.Drawing.Point(153, 3);
            this._ProjectNameLabel.Name = "_ProjectNameLabel";
            this._ProjectNameLabel.Size = new System.Drawing.Size(332, 25);
            this._ProjectNameLabel.TabIndex = 1;
            this._ProjectNameLabel.Values.Text = "ProjectName";
            // 
            // _VersionLabel
            // 
            this._VersionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._VersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._VersionLabel.Location = new System.Drawing.Point(3, 96);
            this._VersionLabel.Name = "_VersionLabel";
            this._VersionLabel.Size = new System.Drawing.Size(144, 26);
            this._VersionLabel.TabIndex = 6;
            this._VersionLabel.Values.Text = "Version";
            // 
            // _ProducerLabel
            // 
            this._ProducerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ProducerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._ProducerLabel.Location = new System.Drawing.Point(3, 65);
            this._ProducerLabel.Name = "_ProducerLabel";
            this._ProducerLabel.Size = new System.Drawing.Size(144, 25);
            this._ProducerLabel.TabIndex = 4;
            this._ProducerLabel.Values.Text = "Producer";
            // 
            // _ProjectLabel
            // 
            this._ProjectLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ProjectLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._ProjectLabel.Location = new System.Drawing.Point(3, 3);
            this._ProjectLabel.Name = "_ProjectLabel";
            this._ProjectLabel.Size = new System.Drawing.Size(144, 25);
            this._ProjectLabel.TabIndex = 0;
            this._ProjectLabel.Values.Text = "Project";
            // 
            // _CustomerLabel
            // 
            this._CustomerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CustomerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._CustomerLabel.Location = new System.Drawing.Point(3, 34);
            this._CustomerLabel.Name = "_CustomerLabel";
            this._CustomerLabel.Size = new System.Drawing.Size(144, 25);
            this._CustomerLabel.TabIndex = 2;
            this._CustomerLabel.Values.Text = "Customer";
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._OKButton.Location = new System.Drawing.Point(407, 208);
            this._OKButton.Name = "_OKButton";
            this._OKButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            this._OKButton.Size = new System.Drawing.Size(90, 25);
            this._OKButton.TabIndex = 3;
            this._OKButton.Values.Text = "OK";
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _ProjectNameTitle
            // 
            this._ProjectNameTitle.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            this._ProjectNameTitle.Location = new System.Drawing.Point(9, 15);
            this._ProjectNameTitle.Name = "_ProjectNameTitle";
            this._ProjectNameTitle.Size = new System.Drawing.Size(126, 29);
            this._ProjectNameTitle.TabIndex = 1;
            this._ProjectNameTitle.Values.Text = "ProjectName";
            // 
            // _NcGradientLabel3
            // 
            this._NcGradientLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._NcGradientLabel3.BackColor = System.Drawing.Color.Gray;
            this._NcGradientLabel3.BackColorBegin = System.Drawing.Color.DarkGray;
            this._NcGradientLabel3.BackColorEnd = System.Drawing.SystemColors.Control;
            this._NcGradientLabel3.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._NcGradientLabel3.ForeColor = System.Drawing.Color.Gray;
            this._NcGradientLabel3.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this._NcGradientLabel3.Location = new System.Drawing.Point(13, 41);
            this._NcGradientLabel3.Name = "_NcGradientLabel3";
            this._NcGradientLabel3.Size = new System.Drawing.Size(485, 1);
            this._NcGradientLabel3.TabIndex = 8;
            this._NcGradientLabel3.Text = " ";
            // 
            // ncGradientLabel1
            // 
            this.ncGradientLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ncGradientLabel1.BackColor = System.Drawing.Color.Gray;
            this.ncGradientLabel1.BackColorBegin = System.Drawing.Color.Silver;
            this.ncGradientLabel1.BackColorEnd = System.Drawing.Color.Silver;
            this.ncGradientLabel1.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ncGradientLabel1.ForeColor = System.Drawing.Color.Gray;
            this.ncGradientLabel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.ncGradientLabel1.Location = new System.Drawing.Point(0, 198);
            this.ncGradientLabel1.Name = "ncGradientLabel1";
            this.ncGradientLabel1.Size = new System.Drawing.Size(510, 1);
            this.ncGradientLabel1.TabIndex = 9;
            this.ncGradientLabel1.Text = " ";
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.CancelButton = this._OKButton;
            this.ClientSize = new System.Drawing.Size(509, 263);
            this.Controls.Add(this.ncGradientLabel1);
            this.Controls.Add(this._NcGradientLabel3);
            this.Controls.Add(this._ProjectNameTitle);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._ContentTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutForm";
            this.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AboutForm";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.Controls.SetChildIndex(this._ContentTableLayoutPanel, 0);
            this.Controls.SetChildIndex(this._OKButton, 0);
            this.Controls.SetChildIndex(this._ProjectNameTitle, 0);
            this.Controls.SetChildIndex(this._NcGradientLabel3, 0);
            this.Controls.SetChildIndex(this.ncGradientLabel1, 0);
            this._ContentTableLayoutPanel.ResumeLayout(false);
            this._ContentTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
