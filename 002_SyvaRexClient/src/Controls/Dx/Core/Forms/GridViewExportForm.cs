/*
 * Shows a fixed-size modal dialog that exports a DevExpress GridView to one of eight formats
 * chosen by clicking a hyperlink. The constructor builds the layout, wires the close button, keeps
 * the grid and file-name prefix, then swaps the designer captions for localized text. Each link's
 * OpenLink handler passes its own ExportType to Export, which reads the three option checkboxes at
 * that moment and hands everything to an XtraGridExporter. No handler closes the dialog, so one
 * opening can produce several exports until Close is pressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using static SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Client.Properties;
using SyvaRex.Client.Widgets.Dx;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public class GridViewExportForm : DevExpress.XtraEditors.XtraForm
    {
        #region " Fields "
        private IContainer components;
        private NcSimpleButton _CloseButton;
        private GroupControl _ExportSettingsGroup;
        private CheckEdit _ExportWithOrWithoutSubGroupsCheckBox;
        private CheckEdit _ExportWithOrWithoutDesignCheckBox;
        private GroupControl _ExportTypeGroupBox;
        private HyperLinkEdit _ExportToExcelNCLinkLabel;
        private HyperLinkEdit _ExportToExcel2007NCLinkLabel;
        private HyperLinkEdit _ExportToMhtNCLinkLabel;
        private HyperLinkEdit _ExportToPdfNCLinkLabel;
        private HyperLinkEdit _ExportToTxtNCLinkLabel;
        private HyperLinkEdit _ExportToXmlNCLinkLabel;
        private HyperLinkEdit _ExportToHtmlNCLinkLabel;
        private HyperLinkEdit _ExportToRtfNCLinkLabel;
        private CheckEdit _ExportAutoWidthCheckBox;
        /// <summary>
        /// The grid given to every export from this dialog; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly GridView _GridView;
        /// <summary>
        /// Passed unchanged to each exporter; this form never reads or alters it.
        /// </summary>
        private readonly string _FileNamePrefix;
        #endregion

        #region " Constructor "
        public GridViewExportForm(GridView gridView, string fileNamePrefix)
        {
            // Has to run first: the Click wiring and LocalizeText below both use controls that are
            // still null until it creates them.
            InitializeComponent();
            // The designer code gives the close button no Click handler, so without this line the
            // button would do nothing.
            _CloseButton.Click += OnClickCancelSimpleButtonHandler;

            _GridView    = gridView;
            _FileNamePrefix = fileNamePrefix;

            LocalizeText();
        }
        #endregion

        #region " Designer "
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an options group with three checkboxes and a format group with eight links in
        /// two columns (x 14 and 295) at rows y 36, 96, 156 and 216. The BeginInit and
        /// SuspendLayout calls hold off layout until every property is set and are paired with the
        /// EndInit and ResumeLayout calls at the end. The captions set here are lookup keys that
        /// LocalizeText overwrites.
        /// </summary>
        private void InitializeComponent()
        {
            this._CloseButton = new NcSimpleButton();
            this._ExportSettingsGroup = new GroupControl();
            this._ExportWithOrWithoutSubGroupsCheckBox = new CheckEdit();
            this._ExportWithOrWithoutDesignCheckBox = new CheckEdit();
            this._ExportTypeGroupBox = new GroupControl();
            this._ExportToRtfNCLinkLabel = new HyperLinkEdit();
            this._ExportToMhtNCLinkLabel = new HyperLinkEdit();
            this._ExportToPdfNCLinkLabel = new HyperLinkEdit();
            this._ExportToTxtNCLinkLabel = new HyperLinkEdit();
            this._ExportToXmlNCLinkLabel = new HyperLinkEdit();
            this._ExportToHtmlNCLinkLabel = new HyperLinkEdit();
            this._ExportToExcel2007NCLinkLabel = new HyperLinkEdit();
            this._ExportToExcelNCLinkLabel = new HyperLinkEdit();
            this._ExportAutoWidthCheckBox = new CheckEdit();
            ((ISupportInitialize)(this._ExportSettingsGroup)).BeginInit();
            this._ExportSettingsGroup.SuspendLayout();
            ((ISupportInitialize)(this._ExportWithOrWithoutSubGroupsCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportWithOrWithoutDesignCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportTypeGroupBox)).BeginInit();
            this._ExportTypeGroupBox.SuspendLayout();
            ((ISupportInitialize)(this._ExportToRtfNCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportToMhtNCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportToPdfNCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportToTxtNCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportToXmlNCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportToHtmlNCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportToExcel2007NCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportToExcelNCLinkLabel.Properties)).BeginInit();
            ((ISupportInitialize)(this._ExportAutoWidthCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // _CloseButton
            //
            this._CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._CloseButton.Location = new Point(506, 423);
            this._CloseButton.Name = "_CloseButton";
            this._CloseButton.Size = new Size(75, 23);
            this._CloseButton.TabIndex = 2;
            this._CloseButton.Text = "Close";
            //
            // _ExportSettingsGroup
            //
            this._ExportSettingsGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._ExportSettingsGroup.Controls.Add(this._ExportAutoWidthCheckBox);
            this._ExportSettingsGroup.Controls.Add(this._ExportWithOrWithoutSubGroupsCheckBox);
            this._ExportSettingsGroup.Controls.Add(this._ExportWithOrWithoutDesignCheckBox);
            this._ExportSettingsGroup.Location = new Point(11, 12);
            this._ExportSettingsGroup.Name = "_ExportSettingsGroup";
            this._ExportSettingsGroup.Size = new Size(570, 109);
            this._ExportSettingsGroup.TabIndex = 0;
            this._ExportSettingsGroup.Text = "ExportSettings";
            //
            // _ExportWithOrWithoutSubGroupsCheckBox
            //
            this._ExportWithOrWithoutSubGroupsCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._ExportWithOrWithoutSubGroupsCheckBox.Location = new Point(17, 54);
            this._ExportWithOrWithoutSubGroupsCheckBox.Name = "_ExportWithOrWithoutSubGroupsCheckBox";
            this._ExportWithOrWithoutSubGroupsCheckBox.Properties.Caption = "ExportWithOrWithoutSubGroups";
            this._ExportWithOrWithoutSubGroupsCheckBox.Size = new Size(548, 19);
            this._ExportWithOrWithoutSubGroupsCheckBox.TabIndex = 2;
            //
            // _ExportWithOrWithoutDesignCheckBox
            //
            this._ExportWithOrWithoutDesignCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._ExportWithOrWithoutDesignCheckBox.Location = new Point(17, 30);
            this._ExportWithOrWithoutDesignCheckBox.Name = "_ExportWithOrWithoutDesignCheckBox";
            this._ExportWithOrWithoutDesignCheckBox.Properties.Caption = "ExportWithOrWithoutDesign";
            this._ExportWithOrWithoutDesignCheckBox.Size = new Size(548, 19);
            this._ExportWithOrWithoutDesignCheckBox.TabIndex = 1;
            //
            // _ExportTypeGroupBox
            //
            this._ExportTypeGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._ExportTypeGroupBox.Controls.Add(this._ExportToRtfNCLinkLabel);
            this._ExportTypeGroupBox.Controls.Add(this._ExportToMhtNCLinkLabel);
            this._ExportTypeGroupBox.Controls.Add(this._ExportToPdfNCLinkLabel);
            this._ExportTypeGroupBox.Controls.Add(this._ExportToTxtNCLinkLabel);
            this._ExportTypeGroupBox.Controls.Add(this._ExportToXmlNCLinkLabel);
            this._ExportTypeGroupBox.Controls.Add(this._ExportToHtmlNCLinkLabel);
            this._ExportTypeGroupBox.Controls.Add(this._ExportToExcel2007NCLinkLabel);
            this._ExportTypeGroupBox.Controls.Add(this._ExportToExcelNCLinkLabel);
            this._ExportTypeGroupBox.Location = new Point(11, 127);
            this._ExportTypeGroupBox.Name = "_ExportTypeGroupBox";
            this._ExportTypeGroupBox.Size = new Size(571, 288);
            this._ExportTypeGroupBox.TabIndex = 1;
            this._ExportTypeGroupBox.Text = "ExportType";
            //
            // _ExportToRtfNCLinkLabel
            //
            this._ExportToRtfNCLinkLabel.EditValue = "ExportToRtf";
            this._ExportToRtfNCLinkLabel.Location = new Point(14, 96);
            this._ExportToRtfNCLinkLabel.Name = "_ExportToRtfNCLinkLabel";
            this._ExportToRtfNCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToRtfNCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToRtfNCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToRtfNCLinkLabel.Properties.Image = Resources.File_rtf;
            this._ExportToRtfNCLinkLabel.Size = new Size(222, 54);
            this._ExportToRtfNCLinkLabel.TabIndex = 2;
            this._ExportToRtfNCLinkLabel.OpenLink += new OpenLinkEventHandler(this.OnExportToRtfOpenLink);
            //
            // _ExportToMhtNCLinkLabel
            //
            this._ExportToMhtNCLinkLabel.EditValue = "ExportToMht";
            this._ExportToMhtNCLinkLabel.Location = new Point(295, 156);
            this._ExportToMhtNCLinkLabel.Name = "_ExportToMhtNCLinkLabel";
            this._ExportToMhtNCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToMhtNCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToMhtNCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToMhtNCLinkLabel.Properties.Image = Resources.File_internet_explorer;
            this._ExportToMhtNCLinkLabel.Size = new Size(222, 54);
            this._ExportToMhtNCLinkLabel.TabIndex = 5;
            this._ExportToMhtNCLinkLabel.OpenLink += new OpenLinkEventHandler(this._ExportToMhtNCLinkLabel_OpenLink);
            //
            // _ExportToPdfNCLinkLabel
            //
            this._ExportToPdfNCLinkLabel.EditValue = "ExportToPdf";
            this._ExportToPdfNCLinkLabel.Location = new Point(295, 216);
            this._ExportToPdfNCLinkLabel.Name = "_ExportToPdfNCLinkLabel";
            this._ExportToPdfNCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToPdfNCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToPdfNCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToPdfNCLinkLabel.Properties.Image = Resources.File_Pdf;
            this._ExportToPdfNCLinkLabel.Size = new Size(222, 54);
            this._ExportToPdfNCLinkLabel.TabIndex = 7;
            this._ExportToPdfNCLinkLabel.OpenLink += new OpenLinkEventHandler(this._ExportToPdfNCLinkLabel_OpenLink);
            //
            // _ExportToTxtNCLinkLabel
            //
            this._ExportToTxtNCLinkLabel.EditValue = "ExportToTxt";
            this._ExportToTxtNCLinkLabel.Location = new Point(295, 96);
            this._ExportToTxtNCLinkLabel.Name = "_ExportToTxtNCLinkLabel";
            this._ExportToTxtNCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToTxtNCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToTxtNCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToTxtNCLinkLabel.Properties.Image = Resources.File_Txt;
            this._ExportToTxtNCLinkLabel.Size = new Size(222, 54);
            this._ExportToTxtNCLinkLabel.TabIndex = 3;
            this._ExportToTxtNCLinkLabel.OpenLink += new OpenLinkEventHandler(this.OnExportToTxtOpenLink);
            //
            // _ExportToXmlNCLinkLabel
            //
            this._ExportToXmlNCLinkLabel.EditValue = "ExportToXml";
            this._ExportToXmlNCLinkLabel.Location = new Point(14, 216);
            this._ExportToXmlNCLinkLabel.Name = "_ExportToXmlNCLinkLabel";
            this._ExportToXmlNCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToXmlNCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToXmlNCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToXmlNCLinkLabel.Properties.Image = Resources.File_xml;
            this._ExportToXmlNCLinkLabel.Size = new Size(222, 54);
            this._ExportToXmlNCLinkLabel.TabIndex = 6;
            this._ExportToXmlNCLinkLabel.OpenLink += new OpenLinkEventHandler(this._ExportToXmlNCLinkLabel_OpenLink);
            //
            // _ExportToHtmlNCLinkLabel
            //
            this._ExportToHtmlNCLinkLabel.EditValue = "ExportToHtml";
            this._ExportToHtmlNCLinkLabel.Location = new Point(14, 156);
            this._ExportToHtmlNCLinkLabel.Name = "_ExportToHtmlNCLinkLabel";
            this._ExportToHtmlNCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToHtmlNCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToHtmlNCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToHtmlNCLinkLabel.Properties.Image = Resources.File_Html;
            this._ExportToHtmlNCLinkLabel.Size = new Size(222, 54);
            this._ExportToHtmlNCLinkLabel.TabIndex = 4;
            this._ExportToHtmlNCLinkLabel.OpenLink += new OpenLinkEventHandler(this.OnExportToHtmlOpenLink);
            //
            // _ExportToExcel2007NCLinkLabel
            //
            this._ExportToExcel2007NCLinkLabel.EditValue = "ExportToExcel2007";
            this._ExportToExcel2007NCLinkLabel.Location = new Point(295, 36);
            this._ExportToExcel2007NCLinkLabel.Name = "_ExportToExcel2007NCLinkLabel";
            this._ExportToExcel2007NCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToExcel2007NCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToExcel2007NCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToExcel2007NCLinkLabel.Properties.Image = Resources.File_Excel2007;
            this._ExportToExcel2007NCLinkLabel.Size = new Size(222, 54);
            this._ExportToExcel2007NCLinkLabel.TabIndex = 1;
            this._ExportToExcel2007NCLinkLabel.OpenLink += new OpenLinkEventHandler(this.OnExportToExcel2007OpenLink);
            //
            // _ExportToExcelNCLinkLabel
            //
            this._ExportToExcelNCLinkLabel.EditValue = "ExportToExcel";
            this._ExportToExcelNCLinkLabel.Location = new Point(14, 36);
            this._ExportToExcelNCLinkLabel.Name = "_ExportToExcelNCLinkLabel";
            this._ExportToExcelNCLinkLabel.Properties.Appearance.BackColor = Color.Transparent;
            this._ExportToExcelNCLinkLabel.Properties.Appearance.Options.UseBackColor = true;
            this._ExportToExcelNCLinkLabel.Properties.BorderStyle = BorderStyles.NoBorder;
            this._ExportToExcelNCLinkLabel.Properties.Image = Resources.File_Excel;
            this._ExportToExcelNCLinkLabel.Size = new Size(222, 54);
            this._ExportToExcelNCLinkLabel.TabIndex = 0;
            this._ExportToExcelNCLinkLabel.OpenLink += new OpenLinkEventHandler(this.OnExportToExcelOpenLink);
            //
            // _ExportAutoWidthCheckBox
            //
            this._ExportAutoWidthCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._ExportAutoWidthCheckBox.Location = new Point(17, 78);
            this._ExportAutoWidthCheckBox.Name = "_ExportAutoWidthCheckBox";
            this._ExportAutoWidthCheckBox.Properties.Caption = "ExportAutoWidth";
            this._ExportAutoWidthCheckBox.Size = new Size(548, 19);
            this._ExportAutoWidthCheckBox.TabIndex = 3;
            //
            // GridViewExportForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(594, 456);
            this.Controls.Add(this._ExportTypeGroupBox);
            this.Controls.Add(this._ExportSettingsGroup);
            this.Controls.Add(this._CloseButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridViewExportForm";
            this.Text = "GridViewExportForm";
            ((ISupportInitialize)(this._ExportSettingsGroup)).EndInit();
            this._ExportSettingsGroup.ResumeLayout(false);
            ((ISupportInitialize)(this._ExportWithOrWithoutSubGroupsCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportWithOrWithoutDesignCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportTypeGroupBox)).EndInit();
            this._ExportTypeGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this._ExportToRtfNCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportToMhtNCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportToPdfNCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportToTxtNCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportToXmlNCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportToHtmlNCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportToExcel2007NCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportToExcelNCLinkLabel.Properties)).EndInit();
            ((ISupportInitialize)(this._ExportAutoWidthCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region " Public Methods "
        /// <summary>
        /// ShowDialog blocks the caller until the user closes the dialog; every export happens
        /// while it is open.
        /// </summary>
        public static void Show(GridView gridView, string fileNamePrefix)
        {
            GridViewExportForm gridViewExportForm = new GridViewExportForm(gridView, fileNamePrefix);
            gridViewExportForm.ShowDialog();
        }
        #endregion

        #region " Private Methods "
        /// <summary>
        /// Each lookup key is the same as the caption the designer gave that control, so a key with
        /// no translation still maps one-to-one to its control.
        /// </summary>
        private void LocalizeText()
        {
            //
            // GroupControl
            //
            Text = LocalizationManager.GetLocalizedText("Export");
            _CloseButton.Text = LocalizationManager.GetLocalizedText("Close");
            _ExportSettingsGroup.Text = LocalizationManager.GetLocalizedText("ExportSettings");
            _ExportWithOrWithoutDesignCheckBox.Text = LocalizationManager.GetLocalizedText("ExportWithOrWithoutDesign");
            _ExportWithOrWithoutSubGroupsCheckBox.Text = LocalizationManager.GetLocalizedText("ExportWithOrWithoutSubGroups");
            _ExportTypeGroupBox.Text = LocalizationManager.GetLocalizedText("ExportType");
            //
            // LinkLabel
            //
            _ExportToExcelNCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToExcel");
            _ExportToTxtNCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToTxt");
            _ExportToHtmlNCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToHtml");
            _ExportToXmlNCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToXml");
            _ExportAutoWidthCheckBox.Text = LocalizationManager.GetLocalizedText("ExportAutoWidth");
            _ExportToExcel2007NCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToExcel2007");
            _ExportToRtfNCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToRtf");
            _ExportToMhtNCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToMht");
            _ExportToPdfNCLinkLabel.Text = LocalizationManager.GetLocalizedText("ExportToPdf");
        }

        void OnClickCancelSimpleButtonHandler(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A new exporter is built on every click and the checkboxes are read only then. Toggling
        /// an option between two exports therefore affects only the later one, and no state carries
        /// over from one export to the next.
        /// </summary>
        protected void Export(ExportType exportType)
        {
            XtraGridExporter xtraGridExporter = new XtraGridExporter(_GridView,
                                                                     _FileNamePrefix,
                                                                     _ExportWithOrWithoutSubGroupsCheckBox.Checked,
                                                                     _ExportWithOrWithoutDesignCheckBox.Checked,
                                                                     _ExportAutoWidthCheckBox.Checked,
                                                                     exportType);
            xtraGridExporter.Export();
        }
        
        /// <summary>
        /// Setting Handled after the export stops the HyperLinkEdit from trying to open its
        /// EditValue text as a link itself; every handler below does the same.
        /// </summary>
        void OnExportToExcelOpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Xls);
            e.Handled = true;
        }
        
        void OnExportToExcel2007OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Xlsx);
            e.Handled = true;
        }
        
        void OnExportToRtfOpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Rtf);
            e.Handled = true;
        }
        
        void OnExportToTxtOpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Txt);
            e.Handled = true;
        }
        
        void OnExportToHtmlOpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Html);
            e.Handled = true;
        }
        
        /// <summary>
        /// The Mht, Xml and Pdf handlers follow the same pattern and differ only in the ExportType
        /// they pass.
        /// </summary>
        void _ExportToMhtNCLinkLabel_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Mht);
            e.Handled = true;
        }
        
        void _ExportToXmlNCLinkLabel_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Xml);
            e.Handled = true;
        }
        
        void _ExportToPdfNCLinkLabel_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Export(ExportType.Pdf);
            e.Handled = true;
        }
        #endregion
    }
}
