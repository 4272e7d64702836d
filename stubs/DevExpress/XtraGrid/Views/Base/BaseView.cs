// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. A view is the part of a grid control that shows the data; the grid view hands its
// rows on to a System.Windows.Forms.DataGridView. Export writes plain files, printing goes through
// System.Drawing.Printing.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl _GridControl;
        private string _Name = string.Empty;
        private int _UpdateLock;
        private bool _LayoutChangedWhileLocked;

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;

        /// <summary>
        /// The grid control that shows this view.
        /// </summary>
        [Browsable(false)]
        public GridControl GridControl
        {
            get { return _GridControl; }
            set
            {
                if (_GridControl == value)
                    return;
                _GridControl = value;
                OnGridControlChanged();
            }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value ?? string.Empty; }
        }

        public object Tag { get; set; }

        /// <summary>
        /// The data shown: the grid control's data source.
        /// </summary>
        [Browsable(false)]
        public virtual object DataSource
        {
            get { return _GridControl == null ? null : _GridControl.DataSource; }
        }

        [Browsable(false)]
        public virtual string DataMember
        {
            get { return _GridControl == null ? string.Empty : _GridControl.DataMember; }
        }

        /// <summary>
        /// The number of data rows in the view (after filtering).
        /// </summary>
        [Browsable(false)]
        public virtual int RowCount
        {
            get { return 0; }
        }

        [Browsable(false)]
        public bool IsLoading
        {
            get { return _UpdateLock > 0; }
        }

        [Browsable(false)]
        public bool IsUpdateLocked
        {
            get { return _UpdateLock > 0; }
        }

        public virtual void BeginUpdate()
        {
            _UpdateLock++;
        }

        public virtual void EndUpdate()
        {
            if (_UpdateLock == 0 || --_UpdateLock > 0)
                return;
            if (_LayoutChangedWhileLocked)
            {
                _LayoutChangedWhileLocked = false;
                LayoutChanged();
            }
        }

        public void CancelUpdate()
        {
            if (_UpdateLock > 0)
                _UpdateLock--;
        }

        public void BeginDataUpdate()
        {
            BeginUpdate();
        }

        public void EndDataUpdate()
        {
            RefreshData();
            EndUpdate();
        }

        /// <summary>
        /// Redraws the view after a change of columns or options (deferred inside BeginUpdate).
        /// </summary>
        public virtual void LayoutChanged()
        {
            if (_UpdateLock > 0)
            {
                _LayoutChangedWhileLocked = true;
                return;
            }
            OnLayoutChanged();
        }

        protected virtual void OnLayoutChanged()
        {
        }

        /// <summary>
        /// Reads the data source again.
        /// </summary>
        public virtual void RefreshData()
        {
        }

        public virtual void PopulateColumns()
        {
        }

        protected virtual void OnGridControlChanged()
        {
        }

        /// <summary>
        /// The grid control's data source changed.
        /// </summary>
        protected internal virtual void OnDataSourceChanged()
        {
        }

        /// <summary>
        /// The control that shows this view inside the grid control.
        /// </summary>
        protected internal abstract Control GetViewControl();

        /// <summary>
        /// The shown rows and visible columns as display texts, for export and printing.
        /// </summary>
        public abstract TableData CreateExportData();

        #region Export and print

        public void Export(ExportTarget target, string filePath)
        {
            TableExporter.Export(CreateExportData(), target, filePath, null);
        }

        public void Export(ExportTarget target, string filePath, object options)
        {
            TableExporter.Export(CreateExportData(), target, filePath, options);
        }

        public void ExportToXls(string filePath) { Export(ExportTarget.Xls, filePath); }
        public void ExportToXls(string filePath, XlsExportOptions options) { Export(ExportTarget.Xls, filePath, options); }
        public void ExportToXlsx(string filePath) { Export(ExportTarget.Xlsx, filePath); }
        public void ExportToXlsx(string filePath, XlsxExportOptions options) { Export(ExportTarget.Xlsx, filePath, options); }
        public void ExportToHtml(string filePath) { Export(ExportTarget.Html, filePath); }
        public void ExportToMht(string filePath) { Export(ExportTarget.Mht, filePath); }
        public void ExportToPdf(string filePath) { Export(ExportTarget.Pdf, filePath); }
        public void ExportToRtf(string filePath) { Export(ExportTarget.Rtf, filePath); }
        public void ExportToText(string filePath) { Export(ExportTarget.Text, filePath); }
        public void ExportToText(string filePath, TextExportOptions options) { Export(ExportTarget.Text, filePath, options); }
        public void ExportToCsv(string filePath) { Export(ExportTarget.Csv, filePath); }
        public void ExportToXml(string filePath) { Export(ExportTarget.Xml, filePath); }

        public void ExportToHtml(Stream stream)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(TableExporter.BuildHtml(CreateExportData()));
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Asks for a printer and prints the view.
        /// </summary>
        public void Print()
        {
            TablePrintDocument.PrintWithDialog(CreateExportData(), _GridControl == null ? null : _GridControl.FindForm());
        }

        public void ShowPrintPreview()
        {
            TablePrintDocument.ShowPreview(CreateExportData(), _GridControl == null ? null : _GridControl.FindForm());
        }

        #endregion

        #region Events raised by the view control

        protected internal virtual void RaiseClick(EventArgs e)
        {
            EventHandler handler = Click;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void RaiseDoubleClick(EventArgs e)
        {
            EventHandler handler = DoubleClick;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void RaiseKeyDown(KeyEventArgs e)
        {
            KeyEventHandler handler = KeyDown;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void RaiseKeyUp(KeyEventArgs e)
        {
            KeyEventHandler handler = KeyUp;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void RaiseKeyPress(KeyPressEventArgs e)
        {
            KeyPressEventHandler handler = KeyPress;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void RaiseMouseDown(MouseEventArgs e)
        {
            MouseEventHandler handler = MouseDown;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void RaiseMouseUp(MouseEventArgs e)
        {
            MouseEventHandler handler = MouseUp;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        public virtual void BeginInit()
        {
            BeginUpdate();
        }

        public virtual void EndInit()
        {
            EndUpdate();
        }
    }
}
