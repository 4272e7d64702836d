// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The grid control is a System.Windows.Forms control that hosts its main view (a grid
// view showing the rows in a DataGridView) and, optionally, a navigator ToolStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// The views known to a grid control.
    /// </summary>
    public class ViewRepositoryCollection : IEnumerable<BaseView>, IEnumerable
    {
        private readonly List<BaseView> _Views = new List<BaseView>();
        private readonly GridControl _Owner;

        internal ViewRepositoryCollection(GridControl owner)
        {
            _Owner = owner;
        }

        public int Count { get { return _Views.Count; } }

        public BaseView this[int index] { get { return _Views[index]; } }

        public void Add(BaseView view)
        {
            if (view == null || _Views.Contains(view))
                return;
            _Views.Add(view);
            view.GridControl = _Owner;
        }

        public void AddRange(BaseView[] views)
        {
            if (views == null)
                return;
            foreach (BaseView view in views)
                Add(view);
        }

        public void Remove(BaseView view)
        {
            _Views.Remove(view);
        }

        public bool Contains(BaseView view)
        {
            return _Views.Contains(view);
        }

        public IEnumerator<BaseView> GetEnumerator()
        {
            return _Views.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Views.GetEnumerator();
        }
    }

    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;
        /// <summary>The handle of the row for new records.</summary>
        public const int NewItemRowHandle = int.MinValue + 1;
        /// <summary>The handle of the auto-filter row.</summary>
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private object _DataSource;
        private string _DataMember = string.Empty;
        private BaseView _MainView;
        private readonly ViewRepositoryCollection _ViewCollection;
        private readonly RepositoryItemCollection _RepositoryItems = new RepositoryItemCollection();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();
        private bool _UseEmbeddedNavigator;
        private ToolStrip _Navigator;
        private ToolStripLabel _NavigatorLabel;
        private Control _ViewControl;
        private int _InitLock;

        public GridControl()
        {
            _ViewCollection = new ViewRepositoryCollection(this);
            Size = new Size(400, 200);
        }

        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                _DataSource = value;
                OnDataSourceChanged();
            }
        }

        public string DataMember
        {
            get { return _DataMember; }
            set
            {
                _DataMember = value ?? string.Empty;
                OnDataSourceChanged();
            }
        }

        private void OnDataSourceChanged()
        {
            if (_InitLock > 0)
                return;
            foreach (BaseView view in _ViewCollection)
                view.OnDataSourceChanged();
            if (_MainView != null && !_ViewCollection.Contains(_MainView))
                _MainView.OnDataSourceChanged();
            UpdateNavigator();
        }

        /// <summary>
        /// The view shown by the control.
        /// </summary>
        public BaseView MainView
        {
            get { return _MainView; }
            set
            {
                if (_MainView == value)
                    return;
                _MainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    if (!_ViewCollection.Contains(value))
                        _ViewCollection.Add(value);
                }
                ShowMainView();
                if (_InitLock == 0 && value != null)
                    value.OnDataSourceChanged();
            }
        }

        [Browsable(false)]
        public BaseView DefaultView
        {
            get { return _MainView; }
        }

        [Browsable(false)]
        public BaseView FocusedView
        {
            get { return _MainView; }
        }

        public ViewRepositoryCollection ViewCollection { get { return _ViewCollection; } }

        /// <summary>
        /// Repository items shared by the columns of the views.
        /// </summary>
        public RepositoryItemCollection RepositoryItems { get { return _RepositoryItems; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        /// <summary>
        /// Shows a navigator bar (first, previous, next, last record) under the view.
        /// </summary>
        public bool UseEmbeddedNavigator
        {
            get { return _UseEmbeddedNavigator; }
            set
            {
                _UseEmbeddedNavigator = value;
                UpdateNavigator();
            }
        }

        private void ShowMainView()
        {
            SuspendLayout();
            if (_ViewControl != null)
                Controls.Remove(_ViewControl);
            _ViewControl = _MainView == null ? null : _MainView.GetViewControl();
            if (_ViewControl != null)
            {
                _ViewControl.Dock = DockStyle.Fill;
                Controls.Add(_ViewControl);
                _ViewControl.BringToFront();
            }
            ResumeLayout(true);
        }

        private void UpdateNavigator()
        {
            if (!_UseEmbeddedNavigator)
            {
                if (_Navigator != null)
                    _Navigator.Visible = false;
                return;
            }
            if (_Navigator == null)
            {
                _Navigator = new ToolStrip();
                _Navigator.Dock = DockStyle.Bottom;
                _Navigator.GripStyle = ToolStripGripStyle.Hidden;
                _Navigator.Items.Add(new ToolStripButton("|<", null, delegate { Navigate(int.MinValue); }));
                _Navigator.Items.Add(new ToolStripButton("<", null, delegate { Navigate(-1); }));
                _NavigatorLabel = new ToolStripLabel();
                _Navigator.Items.Add(_NavigatorLabel);
                _Navigator.Items.Add(new ToolStripButton(">", null, delegate { Navigate(1); }));
                _Navigator.Items.Add(new ToolStripButton(">|", null, delegate { Navigate(int.MaxValue); }));
                Controls.Add(_Navigator);
                ColumnView view = _MainView as ColumnView;
                if (view != null)
                    view.FocusedRowChanged += delegate { UpdateNavigatorText(); };
            }
            _Navigator.Visible = true;
            UpdateNavigatorText();
        }

        private void Navigate(int step)
        {
            ColumnView view = _MainView as ColumnView;
            if (view == null)
                return;
            if (step == int.MinValue)
                view.MoveFirst();
            else if (step == int.MaxValue)
                view.MoveLast();
            else
                view.MoveBy(step);
            UpdateNavigatorText();
        }

        private void UpdateNavigatorText()
        {
            if (_NavigatorLabel == null)
                return;
            ColumnView view = _MainView as ColumnView;
            int count = view == null ? 0 : view.RowCount;
            int position = view == null || !view.IsDataRow(view.FocusedRowHandle) ? 0 : view.FocusedRowHandle + 1;
            _NavigatorLabel.Text = "Record " + position + " of " + count;
        }

        /// <summary>
        /// Reads the data source again and redraws.
        /// </summary>
        public void RefreshDataSource()
        {
            if (_MainView != null)
                _MainView.RefreshData();
            UpdateNavigator();
        }

        public void ForceInitialize()
        {
            if (_MainView != null && _ViewControl == null)
                ShowMainView();
        }

        public void BeginUpdate()
        {
            if (_MainView != null)
                _MainView.BeginUpdate();
        }

        public void EndUpdate()
        {
            if (_MainView != null)
                _MainView.EndUpdate();
        }

        public void Print()
        {
            if (_MainView != null)
                _MainView.Print();
        }

        public void ShowPrintPreview()
        {
            if (_MainView != null)
                _MainView.ShowPrintPreview();
        }

        public void ExportToXls(string filePath) { if (_MainView != null) _MainView.ExportToXls(filePath); }
        public void ExportToXlsx(string filePath) { if (_MainView != null) _MainView.ExportToXlsx(filePath); }
        public void ExportToHtml(string filePath) { if (_MainView != null) _MainView.ExportToHtml(filePath); }
        public void ExportToMht(string filePath) { if (_MainView != null) _MainView.ExportToMht(filePath); }
        public void ExportToPdf(string filePath) { if (_MainView != null) _MainView.ExportToPdf(filePath); }
        public void ExportToRtf(string filePath) { if (_MainView != null) _MainView.ExportToRtf(filePath); }
        public void ExportToText(string filePath) { if (_MainView != null) _MainView.ExportToText(filePath); }
        public void ExportToCsv(string filePath) { if (_MainView != null) _MainView.ExportToCsv(filePath); }

        /// <summary>
        /// The view's inner control got the focus: raised as GotFocus of the grid control.
        /// </summary>
        internal void NotifyInnerGotFocus()
        {
            base.OnGotFocus(EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (_ViewControl != null && _ViewControl.CanFocus)
                _ViewControl.Focus();
        }

        public void BeginInit()
        {
            _InitLock++;
        }

        public void EndInit()
        {
            if (_InitLock > 0 && --_InitLock == 0)
                OnDataSourceChanged();
        }
    }
}
