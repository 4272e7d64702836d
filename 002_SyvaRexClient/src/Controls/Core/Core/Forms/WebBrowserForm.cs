/*
 * Shows a web page in a resizable window: the panel fills the form and the browser fills the
 * panel, so both follow the form's size. Passing a Uri opens that page at once, while the
 * parameterless constructor leaves the browser empty.
 */
using DevExpress.XtraPrinting;
using SyvaRex.Client.Common.Core.Generators;
using System;

namespace SyvaRex.Client.Controls.Core.Core.Forms
{
    public class WebBrowserForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;

        #region UI

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.WebBrowser _WebBrowser;

        #endregion

        private readonly Uri _Uri;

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
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this._WebBrowser = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this._WebBrowser);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(774, 678);
            this.panelControl1.TabIndex = 0;
            // 
            // _WebBrowser
            // 
            this._WebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._WebBrowser.Location = new System.Drawing.Point(2, 2);
            this._WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._WebBrowser.Name = "_WebBrowser";
            this._WebBrowser.Size = new System.Drawing.Size(770, 674);
            this._WebBrowser.TabIndex = 0;
            // 
            // WebBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 678);
            this.Controls.Add(this.panelControl1);
            this.Name = "WebBrowserForm";
            this.Text = "WebBrowserForm";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public WebBrowserForm()
        {
            InitializeComponent();   
        }

        public WebBrowserForm(Uri uri)
        {
            _Uri =  uri;
            InitializeComponent();
            // Navigating must come after InitializeComponent, because that call creates the
            // browser control.
            _WebBrowser.Navigate(uri);
        }
    }
}
