// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The grid view shows its rows in a System.Windows.Forms.DataGridView in virtual
// mode: the view keeps the row order (filter, sort, groups), the DataGridView draws the cells. Cell
// editors are repository-item editors placed over the cell; the group panel and the filter panel are
// plain panels above and below the grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        private readonly GridOptionsView _OptionsView;
        private readonly GridOptionsCustomization _OptionsCustomization;
        private readonly GridOptionsMenu _OptionsMenu = new GridOptionsMenu();
        private readonly GridViewAppearances _Appearance;
        private string _GroupPanelText = string.Empty;
        private object _Images;

        private readonly List<DisplayRow> _Display = new List<DisplayRow>();
        private readonly Dictionary<int, int> _DisplayIndexByHandle = new Dictionary<int, int>();
        private readonly Dictionary<int, DisplayRow> _GroupRows = new Dictionary<int, DisplayRow>();
        private readonly HashSet<string> _ExpandedGroups = new HashSet<string>();
        private bool _DisplayDirty = true;

        private Panel _Host;
        private GridDataGridView _Grid;
        private FlowLayoutPanel _GroupPanel;
        private Panel _FilterPanel;
        private Label _FilterLabel;
        private string _ColumnSignature;
        private readonly List<GridColumn> _ShownColumns = new List<GridColumn>();
        private bool _Syncing;
        private int _EventDepth;
        private bool _SyncPending;

        private BaseEdit _ActiveEditor;
        private int _EditorRowHandle = GridControl.InvalidRowHandle;
        private GridColumn _EditorColumn;
        private bool _ClosingEditor;

        private Point _HeaderMouseDown;
        private int _HeaderMouseDownColumn = -1;
        private int _MouseDownRow = -1;
        private int _MouseDownColumn = -1;
        private bool _MouseDownOnCurrentCell;

        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event GridMenuEventHandler ShowGridMenu;
        public event RowClickEventHandler RowClick;
        public event EventHandler EndGrouping;
        public event RowObjectEventHandler GroupRowExpanded;
        public event RowObjectEventHandler GroupRowCollapsed;

        private struct DisplayRow
        {
            public int Handle;
            public bool IsGroup;
            public int Level;
            public GridColumn Column;
            public object Value;
            public int FirstDataHandle;
            public int Count;
            public string Key;
        }

        public GridView()
        {
            _OptionsView = new GridOptionsView(this);
            _OptionsCustomization = new GridOptionsCustomization(this);
            _Appearance = new GridViewAppearances(this);
        }

        public GridView(GridControl gridControl) : this()
        {
            GridControl = gridControl;
        }

        #region Options

        public GridOptionsView OptionsView { get { return _OptionsView; } }
        public GridOptionsCustomization OptionsCustomization { get { return _OptionsCustomization; } }
        public GridOptionsMenu OptionsMenu { get { return _OptionsMenu; } }
        public GridViewAppearances Appearance { get { return _Appearance; } }

        /// <summary>
        /// The hint shown in the empty group panel.
        /// </summary>
        public string GroupPanelText
        {
            get { return _GroupPanelText; }
            set { _GroupPanelText = value ?? string.Empty; LayoutChanged(); }
        }

        /// <summary>
        /// The images of column headers (an ImageList), picked by GridColumn.ImageIndex.
        /// </summary>
        public object Images
        {
            get { return _Images; }
            set { _Images = value; LayoutChanged(); }
        }

        internal void OnOptionsChangedInternal()
        {
            LayoutChanged();
        }

        #endregion

        #region Grouping

        /// <summary>
        /// The columns the view is grouped by, outermost first.
        /// </summary>
        public List<GridColumn> GetGroupedColumns()
        {
            List<GridColumn> grouped = new List<GridColumn>();
            foreach (GridColumn column in Columns)
            {
                if (column.GroupIndex >= 0)
                    grouped.Add(column);
            }
            grouped.Sort((a, b) => a.GroupIndex.CompareTo(b.GroupIndex));
            return grouped;
        }

        public int GroupCount
        {
            get { return GetGroupedColumns().Count; }
        }

        internal override void SetColumnGroupIndex(GridColumn column, int index)
        {
            List<GridColumn> grouped = GetGroupedColumns();
            grouped.Remove(column);
            if (index >= 0)
                grouped.Insert(Math.Min(index, grouped.Count), column);
            else
                column.SetGroupIndexCore(-1);
            for (int i = 0; i < grouped.Count; i++)
                grouped[i].SetGroupIndexCore(i);
            MarkDataDirty();
            _DisplayDirty = true;
            EventHandler handler = EndGrouping;
            if (handler != null)
                handler(this, EventArgs.Empty);
            LayoutChanged();
        }

        public void ClearGrouping()
        {
            foreach (GridColumn column in Columns)
                column.SetGroupIndexCore(-1);
            MarkDataDirty();
            _DisplayDirty = true;
            EventHandler handler = EndGrouping;
            if (handler != null)
                handler(this, EventArgs.Empty);
            LayoutChanged();
        }

        protected override List<GridColumn> GetSortColumns()
        {
            List<GridColumn> sorted = GetGroupedColumns();
            foreach (GridColumn column in base.GetSortColumns())
            {
                if (column.GroupIndex < 0)
                    sorted.Add(column);
            }
            return sorted;
        }

        protected override void OnRowsRebuilt()
        {
            base.OnRowsRebuilt();
            _DisplayDirty = true;
        }

        private void EnsureDisplay()
        {
            EnsureData();
            if (!_DisplayDirty)
                return;
            _DisplayDirty = false;
            _Display.Clear();
            _DisplayIndexByHandle.Clear();
            _GroupRows.Clear();
            List<GridColumn> grouped = GetGroupedColumns();
            int groupCounter = 0;
            BuildGroups(grouped, 0, 0, RowCount, string.Empty, true, ref groupCounter, null);
            for (int i = 0; i < _Display.Count; i++)
                _DisplayIndexByHandle[_Display[i].Handle] = i;
        }

        /// <summary>
        /// Adds the rows of [start, end) to the display: group rows for the level's column, then
        /// (when expanded) the next level or the data rows. With a key collector, walks every group.
        /// </summary>
        private void BuildGroups(List<GridColumn> grouped, int level, int start, int end, string parentKey, bool visible, ref int groupCounter, ICollection<string> allKeys)
        {
            if (level >= grouped.Count)
            {
                if (visible && allKeys == null)
                {
                    for (int handle = start; handle < end; handle++)
                        _Display.Add(new DisplayRow { Handle = handle, Level = level });
                }
                return;
            }
            GridColumn column = grouped[level];
            int runStart = start;
            while (runStart < end)
            {
                object value = GetSortValueByHandle(runStart, column);
                int runEnd = runStart + 1;
                while (runEnd < end && CompareValues(GetSortValueByHandle(runEnd, column), value) == 0)
                    runEnd++;
                string key = parentKey + "\u0001" + Convert.ToString(value, CultureInfo.InvariantCulture);
                bool expanded = _ExpandedGroups.Contains(key);
                if (allKeys != null)
                {
                    allKeys.Add(key);
                }
                else if (visible)
                {
                    DisplayRow group = new DisplayRow
                    {
                        Handle = -(++groupCounter),
                        IsGroup = true,
                        Level = level,
                        Column = column,
                        Value = GetRowCellValue(runStart, column),
                        FirstDataHandle = runStart,
                        Count = runEnd - runStart,
                        Key = key
                    };
                    _Display.Add(group);
                    _GroupRows[group.Handle] = group;
                }
                BuildGroups(grouped, level + 1, runStart, runEnd, key, visible && expanded, ref groupCounter, allKeys);
                runStart = runEnd;
            }
        }

        public override bool IsGroupRow(int rowHandle)
        {
            if (rowHandle >= 0)
                return false;
            EnsureDisplay();
            return _GroupRows.ContainsKey(rowHandle);
        }

        public bool GetRowExpanded(int rowHandle)
        {
            DisplayRow group;
            EnsureDisplay();
            return _GroupRows.TryGetValue(rowHandle, out group) && _ExpandedGroups.Contains(group.Key);
        }

        public void SetRowExpanded(int rowHandle, bool expanded)
        {
            DisplayRow group;
            EnsureDisplay();
            if (!_GroupRows.TryGetValue(rowHandle, out group))
                return;
            if (expanded ? !_ExpandedGroups.Add(group.Key) : !_ExpandedGroups.Remove(group.Key))
                return;
            string key = group.Key;
            _DisplayDirty = true;
            LayoutChanged();
            RowObjectEventHandler handler = expanded ? GroupRowExpanded : GroupRowCollapsed;
            if (handler != null)
            {
                EnsureDisplay();
                int newHandle = rowHandle;
                foreach (KeyValuePair<int, DisplayRow> pair in _GroupRows)
                {
                    if (pair.Value.Key == key)
                        newHandle = pair.Key;
                }
                handler(this, new RowObjectEventArgs(newHandle));
            }
        }

        public void ExpandGroupRow(int rowHandle) { SetRowExpanded(rowHandle, true); }
        public void CollapseGroupRow(int rowHandle) { SetRowExpanded(rowHandle, false); }

        public void ExpandAllGroups()
        {
            int counter = 0;
            List<string> keys = new List<string>();
            EnsureData();
            BuildGroups(GetGroupedColumns(), 0, 0, RowCount, string.Empty, true, ref counter, keys);
            foreach (string key in keys)
                _ExpandedGroups.Add(key);
            _DisplayDirty = true;
            LayoutChanged();
        }

        public void CollapseAllGroups()
        {
            _ExpandedGroups.Clear();
            _DisplayDirty = true;
            LayoutChanged();
        }

        /// <summary>
        /// The value a group row stands for.
        /// </summary>
        public object GetGroupRowValue(int rowHandle)
        {
            DisplayRow group;
            EnsureDisplay();
            return _GroupRows.TryGetValue(rowHandle, out group) ? group.Value : null;
        }

        public int GetChildRowCount(int rowHandle)
        {
            DisplayRow group;
            EnsureDisplay();
            return _GroupRows.TryGetValue(rowHandle, out group) ? group.Count : 0;
        }

        /// <summary>
        /// The caption of a group row: column, value and number of rows.
        /// </summary>
        public string GetGroupRowDisplayText(int rowHandle)
        {
            DisplayRow group;
            EnsureDisplay();
            if (!_GroupRows.TryGetValue(rowHandle, out group))
                return string.Empty;
            return group.Column.GetCaption() + ": " + GetColumnDisplayText(group.Column, group.Value, rowHandle) + " (" + group.Count + ")";
        }

        /// <summary>
        /// The rows in shown order (group rows and the data rows of expanded groups).
        /// </summary>
        public int GetVisibleRowHandle(int visibleIndex)
        {
            EnsureDisplay();
            return visibleIndex >= 0 && visibleIndex < _Display.Count ? _Display[visibleIndex].Handle : GridControl.InvalidRowHandle;
        }

        public int GetVisibleIndex(int rowHandle)
        {
            EnsureDisplay();
            int index;
            return _DisplayIndexByHandle.TryGetValue(rowHandle, out index) ? index : -1;
        }

        #endregion

        #region Building the DataGridView

        protected internal override Control GetViewControl()
        {
            if (_Host == null)
                CreateControls();
            return _Host;
        }

        private void CreateControls()
        {
            _Host = new Panel();
            _Host.Dock = DockStyle.Fill;

            _Grid = new GridDataGridView();
            _Grid.Dock = DockStyle.Fill;
            _Grid.VirtualMode = true;
            _Grid.AutoGenerateColumns = false;
            _Grid.AllowUserToAddRows = false;
            _Grid.AllowUserToDeleteRows = false;
            _Grid.AllowUserToResizeRows = false;
            _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _Grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _Grid.BackgroundColor = SystemColors.Window;
            _Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _Grid.RowHeadersWidth = 24;
            _Grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _Grid.StandardTab = true;
            _Grid.CellValueNeeded += OnCellValueNeeded;
            _Grid.CellValuePushed += OnCellValuePushed;
            _Grid.CellFormatting += OnCellFormatting;
            _Grid.CellParsing += OnCellParsing;
            _Grid.CellPainting += OnCellPainting;
            _Grid.RowPostPaint += OnRowPostPaint;
            _Grid.CellBeginEdit += OnCellBeginEdit;
            _Grid.CurrentCellChanged += OnCurrentCellChanged;
            _Grid.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
            _Grid.SelectionChanged += OnGridSelectionChanged;
            _Grid.CellMouseDown += OnCellMouseDown;
            _Grid.CellMouseClick += OnCellMouseClick;
            _Grid.CellDoubleClick += OnCellDoubleClick;
            _Grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            _Grid.ColumnWidthChanged += OnColumnWidthChanged;
            _Grid.ColumnDisplayIndexChanged += OnColumnDisplayIndexChanged;
            _Grid.DataError += OnDataError;
            _Grid.Scroll += delegate { if (_ActiveEditor != null) CloseEditor(); };
            _Grid.KeyDown += OnGridKeyDown;
            _Grid.KeyUp += delegate(object sender, KeyEventArgs e) { RaiseKeyUp(e); };
            _Grid.KeyPress += delegate(object sender, KeyPressEventArgs e) { RaiseKeyPress(e); };
            _Grid.MouseDown += OnGridMouseDown;
            _Grid.MouseMove += OnGridMouseMove;
            _Grid.MouseUp += delegate(object sender, MouseEventArgs e) { RaiseMouseUp(e); };
            _Grid.Click += delegate(object sender, EventArgs e) { RaiseClick(e); };
            _Grid.DoubleClick += delegate(object sender, EventArgs e) { RaiseDoubleClick(e); };
            _Grid.GotFocus += delegate
            {
                if (GridControl != null)
                    GridControl.NotifyInnerGotFocus();
            };
            _Grid.Enter += delegate { _Grid.Invalidate(); };
            _Grid.Leave += delegate { _Grid.Invalidate(); };

            _GroupPanel = new FlowLayoutPanel();
            _GroupPanel.Dock = DockStyle.Top;
            _GroupPanel.Height = 30;
            _GroupPanel.Padding = new Padding(4, 4, 4, 2);
            _GroupPanel.AllowDrop = true;
            _GroupPanel.DragEnter += OnGroupPanelDragEnter;
            _GroupPanel.DragDrop += OnGroupPanelDragDrop;
            _GroupPanel.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                    ShowMenu(GridMenuType.Group, null, new GridHitInfo(GridHitTest.GroupPanel, GridControl.InvalidRowHandle, null, e.Location), _GroupPanel, e.Location);
            };

            _FilterPanel = new Panel();
            _FilterPanel.Dock = DockStyle.Bottom;
            _FilterPanel.Height = 22;
            _FilterPanel.BackColor = SystemColors.Info;
            LinkLabel clear = new LinkLabel();
            clear.Text = "Clear Filter";
            clear.AutoSize = true;
            clear.Dock = DockStyle.Right;
            clear.Padding = new Padding(0, 4, 4, 0);
            clear.LinkClicked += delegate { ClearColumnsFilter(); };
            _FilterLabel = new Label();
            _FilterLabel.Dock = DockStyle.Fill;
            _FilterLabel.TextAlign = ContentAlignment.MiddleLeft;
            _FilterLabel.AutoEllipsis = true;
            _FilterPanel.Controls.Add(_FilterLabel);
            _FilterPanel.Controls.Add(clear);

            _Host.Controls.Add(_Grid);
            _Host.Controls.Add(_GroupPanel);
            _Host.Controls.Add(_FilterPanel);
            _Host.HandleCreated += delegate { SyncUI(); };
            _Grid.HandleCreated += delegate { ResyncLater(); };
            _Grid.VisibleChanged += delegate { ResyncLater(); };
            SyncUI();
        }

        /// <summary>
        /// The DataGridView picks its own current row when it is created or shown; the focused row
        /// and the selection are put back afterwards.
        /// </summary>
        private void ResyncLater()
        {
            if (_Grid == null || !_Grid.IsHandleCreated)
                return;
            _Grid.BeginInvoke(new MethodInvoker(delegate
            {
                if (_Grid != null && !_Grid.IsDisposed)
                    SyncUI();
            }));
        }

        protected override void OnLayoutChanged()
        {
            _DisplayDirty = true;
            if (_Grid == null)
                return;
            if (_EventDepth > 0 && _Grid.IsHandleCreated)
            {
                if (_SyncPending)
                    return;
                _SyncPending = true;
                _Grid.BeginInvoke(new MethodInvoker(delegate
                {
                    _SyncPending = false;
                    SyncUI();
                }));
                return;
            }
            SyncUI();
        }

        protected override void OnDataChanged()
        {
            _DisplayDirty = true;
            base.OnDataChanged();
        }

        private bool ShowFilterRow
        {
            get { return _OptionsView.ShowAutoFilterRow && _OptionsCustomization.AllowFilter; }
        }

        private int FilterRowOffset
        {
            get { return ShowFilterRow ? 1 : 0; }
        }

        private bool IsFilterRow(int gridRowIndex)
        {
            return ShowFilterRow && gridRowIndex == 0;
        }

        private bool HasSelectorColumn
        {
            get { return OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect; }
        }

        /// <summary>
        /// Brings the DataGridView in line with the view: columns, options, row count, focus and
        /// selection, the group and filter panels.
        /// </summary>
        private void SyncUI()
        {
            if (_Grid == null || IsUpdateLocked)
                return;
            if (_ActiveEditor != null && !_ClosingEditor)
                HideEditor();
            bool oldSyncing = _Syncing;
            _Syncing = true;
            try
            {
                EnsureDisplay();
                SyncColumns();
                ApplyOptions();
                int total = _Grid.ColumnCount == 0 ? 0 : _Display.Count + FilterRowOffset;
                if (_Grid.RowCount != total)
                {
                    if (_Grid.CurrentCell != null && total <= _Grid.CurrentCell.RowIndex)
                        _Grid.CurrentCell = null;
                    _Grid.RowCount = total;
                }
                if (ShowFilterRow && total > 0)
                    _Grid.Rows[0].Frozen = true;
                SyncCurrentCell();
                SyncSelection();
                UpdateGroupPanel();
                UpdateFilterPanel();
                _Grid.Invalidate();
            }
            finally
            {
                _Syncing = oldSyncing;
            }
        }

        private char ColumnKind(GridColumn column)
        {
            if (column.ColumnEdit is RepositoryItemCheckEdit)
                return 'C';
            if (column.ColumnEdit != null)
                return 'T';
            Type type = Nullable.GetUnderlyingType(GetColumnType(column)) ?? GetColumnType(column);
            if (type == typeof(bool))
                return 'C';
            if (type == typeof(byte[]) || typeof(Image).IsAssignableFrom(type))
                return 'I';
            return 'T';
        }

        private void SyncColumns()
        {
            _ShownColumns.Clear();
            foreach (GridColumn column in GetVisibleColumns())
            {
                if (column.GroupIndex >= 0 && !_OptionsView.ShowGroupedColumns)
                    continue;
                _ShownColumns.Add(column);
            }
            System.Text.StringBuilder signature = new System.Text.StringBuilder(HasSelectorColumn ? "S|" : "|");
            foreach (GridColumn column in _ShownColumns)
                signature.Append(column.GetHashCode()).Append(ColumnKind(column)).Append('|');
            if (signature.ToString() != _ColumnSignature)
            {
                _ColumnSignature = signature.ToString();
                _Grid.CurrentCell = null;
                _Grid.RowCount = 0;
                _Grid.Columns.Clear();
                if (HasSelectorColumn)
                {
                    DataGridViewCheckBoxColumn selector = new DataGridViewCheckBoxColumn();
                    selector.Name = "__selector";
                    selector.HeaderText = string.Empty;
                    selector.Width = 24;
                    selector.Resizable = DataGridViewTriState.False;
                    selector.SortMode = DataGridViewColumnSortMode.NotSortable;
                    _Grid.Columns.Add(selector);
                }
                foreach (GridColumn column in _ShownColumns)
                {
                    DataGridViewColumn gridColumn;
                    switch (ColumnKind(column))
                    {
                        case 'C':
                            gridColumn = new DataGridViewCheckBoxColumn();
                            break;
                        case 'I':
                            DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
                            imageColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
                            imageColumn.DefaultCellStyle.NullValue = null;
                            gridColumn = imageColumn;
                            break;
                        default:
                            gridColumn = new DataGridViewTextBoxColumn();
                            break;
                    }
                    gridColumn.Tag = column;
                    gridColumn.Name = column.Name;
                    gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    _Grid.Columns.Add(gridColumn);
                }
                if (_Grid.Columns.Count == 0 && GroupCount > 0)
                    _Grid.Columns.Add(new DataGridViewTextBoxColumn { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            bool autoWidth = _OptionsView.ColumnAutoWidth;
            foreach (DataGridViewColumn gridColumn in _Grid.Columns)
            {
                GridColumn column = gridColumn.Tag as GridColumn;
                if (column == null)
                    continue;
                gridColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.GetCaption() : string.Empty;
                gridColumn.ToolTipText = column.ToolTip;
                gridColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                bool fixedWidth = column.OptionsColumn.FixedWidth;
                gridColumn.Resizable = column.OptionsColumn.AllowSize && !fixedWidth && _OptionsCustomization.AllowColumnResizing
                    ? DataGridViewTriState.True : DataGridViewTriState.False;
                if (autoWidth && !fixedWidth)
                {
                    gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    gridColumn.FillWeight = Math.Max(1, column.Width);
                }
                else
                {
                    gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    gridColumn.Width = column.Width;
                }
                HorizontalAlignment defaultAlignment = FormatIsNumberType(GetColumnType(column)) && column.ColumnEdit == null ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                HorizontalAlignment alignment = column.AppearanceCell.TextOptions.GetHorizontalAlignment(defaultAlignment);
                gridColumn.DefaultCellStyle.Alignment = alignment == HorizontalAlignment.Right ? DataGridViewContentAlignment.MiddleRight
                    : alignment == HorizontalAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                column.AppearanceCell.ApplyTo(gridColumn.DefaultCellStyle);
                gridColumn.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                    : column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
            for (int i = 0; i < _ShownColumns.Count; i++)
            {
                DataGridViewColumn gridColumn = FindGridColumn(_ShownColumns[i]);
                if (gridColumn != null)
                    gridColumn.DisplayIndex = i + (HasSelectorColumn ? 1 : 0);
            }
        }

        private void ApplyOptions()
        {
            _Grid.RowHeadersVisible = _OptionsView.ShowIndicator;
            _Grid.ColumnHeadersVisible = _OptionsView.ShowColumnHeaders;
            _Grid.MultiSelect = OptionsSelection.MultiSelect;
            _Grid.AllowUserToOrderColumns = _OptionsCustomization.AllowColumnMoving;
            _Grid.AllowUserToResizeColumns = _OptionsCustomization.AllowColumnResizing;
            _Grid.ReadOnly = false;
            if (_OptionsView.RowAutoHeight)
            {
                _Grid.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                _Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            }
            else
            {
                _Grid.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                _Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            }
            bool horizontal = _OptionsView.ShowHorizontalLines != DefaultBoolean.False;
            bool vertical = _OptionsView.ShowVerticalLines != DefaultBoolean.False;
            _Grid.CellBorderStyle = horizontal && vertical ? DataGridViewCellBorderStyle.Single
                : horizontal ? DataGridViewCellBorderStyle.SingleHorizontal
                : vertical ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;

            DataGridViewCellStyle style = _Grid.DefaultCellStyle;
            style.BackColor = _Appearance.Row.GetBackColor(SystemColors.Window);
            style.ForeColor = _Appearance.Row.GetForeColor(SystemColors.WindowText);
            style.Font = _Appearance.Row.GetFont(_Grid.Font);
            style.SelectionBackColor = _Appearance.FocusedRow.GetBackColor(SystemColors.Highlight);
            style.SelectionForeColor = _Appearance.FocusedRow.GetForeColor(SystemColors.HighlightText);
            if (_OptionsView.EnableAppearanceEvenRow || _OptionsView.EnableAppearanceOddRow)
            {
                AppearanceObject alternate = _OptionsView.EnableAppearanceOddRow ? _Appearance.OddRow : _Appearance.EvenRow;
                _Grid.AlternatingRowsDefaultCellStyle.BackColor = alternate.GetBackColor(style.BackColor);
                _Grid.AlternatingRowsDefaultCellStyle.ForeColor = alternate.GetForeColor(style.ForeColor);
            }
            if (_Appearance.HeaderPanel.ShouldUseBackColor || _Appearance.HeaderPanel.ShouldUseForeColor || _Appearance.HeaderPanel.ShouldUseFont)
            {
                _Grid.EnableHeadersVisualStyles = false;
                _Appearance.HeaderPanel.ApplyTo(_Grid.ColumnHeadersDefaultCellStyle);
            }
            _Grid.BackgroundColor = _Appearance.Empty.GetBackColor(SystemColors.Window);
        }

        private DataGridViewColumn FindGridColumn(GridColumn column)
        {
            if (_Grid == null || column == null)
                return null;
            foreach (DataGridViewColumn gridColumn in _Grid.Columns)
            {
                if (gridColumn.Tag == column)
                    return gridColumn;
            }
            return null;
        }

        private GridColumn ColumnAt(int gridColumnIndex)
        {
            return gridColumnIndex >= 0 && gridColumnIndex < _Grid.Columns.Count ? _Grid.Columns[gridColumnIndex].Tag as GridColumn : null;
        }

        private bool IsSelectorColumn(int gridColumnIndex)
        {
            return gridColumnIndex >= 0 && gridColumnIndex < _Grid.Columns.Count && _Grid.Columns[gridColumnIndex].Name == "__selector";
        }

        /// <summary>
        /// The row handle shown in a DataGridView row (data or group), or the invalid handle.
        /// </summary>
        private int HandleAt(int gridRowIndex)
        {
            int index = gridRowIndex - FilterRowOffset;
            return index >= 0 && index < _Display.Count ? _Display[index].Handle : GridControl.InvalidRowHandle;
        }

        private int GridRowOf(int rowHandle)
        {
            int index;
            return _DisplayIndexByHandle.TryGetValue(rowHandle, out index) ? index + FilterRowOffset : -1;
        }

        private void SyncCurrentCell()
        {
            int handle = FocusedRowHandle;
            int gridRow = GridRowOf(handle);
            if (gridRow < 0 || _Grid.ColumnCount == 0)
                return;
            int gridColumn = _Grid.CurrentCell != null ? _Grid.CurrentCell.ColumnIndex : -1;
            DataGridViewColumn focused = FindGridColumn(FocusedColumn);
            if (focused != null)
                gridColumn = focused.Index;
            if (gridColumn < 0 || !_Grid.Columns[gridColumn].Visible)
                gridColumn = FirstShownGridColumn();
            if (gridColumn < 0)
                return;
            if (_Grid.CurrentCell != null && _Grid.CurrentCell.RowIndex == gridRow && _Grid.CurrentCell.ColumnIndex == gridColumn)
                return;
            try
            {
                _Grid.CurrentCell = _Grid[gridColumn, gridRow];
            }
            catch (InvalidOperationException)
            {
            }
        }

        private int FirstShownGridColumn()
        {
            DataGridViewColumn first = _Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            return first == null ? -1 : first.Index;
        }

        private void SyncSelection()
        {
            if (_Grid.RowCount == 0)
                return;
            _Grid.ClearSelection();
            foreach (int handle in GetSelectedRows())
            {
                int gridRow = GridRowOf(handle);
                if (gridRow >= 0)
                    _Grid.Rows[gridRow].Selected = true;
            }
            if (HasSelectorColumn)
                _Grid.InvalidateColumn(0);
        }

        private void UpdateGroupPanel()
        {
            _GroupPanel.Visible = _OptionsView.ShowGroupPanel;
            if (!_GroupPanel.Visible)
                return;
            _GroupPanel.BackColor = _Appearance.GroupPanel.GetBackColor(SystemColors.ControlDark);
            _GroupPanel.SuspendLayout();
            _GroupPanel.Controls.Clear();
            List<GridColumn> grouped = GetGroupedColumns();
            if (grouped.Count == 0)
            {
                Label hint = new Label();
                hint.AutoSize = true;
                hint.ForeColor = _Appearance.GroupPanel.GetForeColor(SystemColors.ControlLightLight);
                hint.Text = string.IsNullOrEmpty(_GroupPanelText) ? "Drag a column header here to group by that column" : _GroupPanelText;
                hint.Padding = new Padding(0, 4, 0, 0);
                _GroupPanel.Controls.Add(hint);
            }
            foreach (GridColumn column in grouped)
            {
                GridColumn groupColumn = column;
                Label label = new Label();
                label.AutoSize = true;
                label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                label.BackColor = SystemColors.Control;
                label.Padding = new Padding(3);
                label.Margin = new Padding(0, 0, 6, 0);
                label.Text = column.GetCaption() + (column.SortOrder == ColumnSortOrder.Descending ? " \u25BC" : " \u25B2");
                label.Cursor = Cursors.Hand;
                label.MouseUp += delegate(object sender, MouseEventArgs e)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        SetColumnSortOrder(groupColumn, groupColumn.SortOrder == ColumnSortOrder.Descending ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending, false);
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        ShowMenu(GridMenuType.Group, groupColumn, new GridHitInfo(GridHitTest.GroupPanelColumn, GridControl.InvalidRowHandle, groupColumn, e.Location), label, e.Location);
                    }
                };
                _GroupPanel.Controls.Add(label);
            }
            _GroupPanel.ResumeLayout();
        }

        private void UpdateFilterPanel()
        {
            string filter = ActiveFilterString;
            _FilterPanel.Visible = _OptionsView.ShowFilterPanel && filter.Length > 0;
            _FilterLabel.Text = filter;
            _Appearance.FilterPanel.ApplyTo(_FilterPanel);
        }

        #endregion

        #region DataGridView events: values, formatting, painting

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (IsFilterRow(e.RowIndex))
            {
                e.Value = column != null && ColumnKind(column) == 'T' ? GetAutoFilterText(column) : null;
                return;
            }
            int handle = HandleAt(e.RowIndex);
            if (!IsDataRow(handle))
            {
                e.Value = null;
                return;
            }
            if (IsSelectorColumn(e.ColumnIndex))
            {
                e.Value = IsRowSelected(handle);
                return;
            }
            if (column == null)
                return;
            object value = GetRowCellValue(handle, column);
            switch (ColumnKind(column))
            {
                case 'C':
                    RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
                    e.Value = check != null ? check.GetCheckState(value) == CheckState.Checked : value is bool && (bool)value;
                    break;
                case 'I':
                    e.Value = RepositoryItemPictureEdit.ToImage(value);
                    break;
                default:
                    e.Value = value;
                    break;
            }
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (IsFilterRow(e.RowIndex))
            {
                e.CellStyle.BackColor = SystemColors.Info;
                e.CellStyle.SelectionBackColor = SystemColors.Info;
                e.CellStyle.SelectionForeColor = SystemColors.InfoText;
                return;
            }
            int handle = HandleAt(e.RowIndex);
            if (!IsDataRow(handle))
                return;
            if (column != null && ColumnKind(column) == 'T')
            {
                e.Value = GetColumnDisplayText(column, GetRowCellValue(handle, column), handle);
                e.FormattingApplied = true;
            }
            AppearanceObject appearance = new AppearanceObject();
            RowStyleEventHandler rowStyle = RowStyle;
            if (rowStyle != null)
                rowStyle(this, new RowStyleEventArgs(handle, appearance));
            RowCellStyleEventHandler cellStyle = RowCellStyle;
            if (cellStyle != null && column != null)
                cellStyle(this, new RowCellStyleEventArgs(handle, column, appearance));
            if (appearance.ShouldUseBackColor || !appearance.BackColor.IsEmpty)
                e.CellStyle.BackColor = appearance.BackColor;
            if (appearance.ShouldUseForeColor || !appearance.ForeColor.IsEmpty)
                e.CellStyle.ForeColor = appearance.ForeColor;
            if (appearance.Font != null)
                e.CellStyle.Font = appearance.Font;

            bool focusedRow = handle == FocusedRowHandle;
            bool gridFocused = _Grid.ContainsFocus;
            AppearanceObject selection;
            if (!gridFocused && OptionsSelection.EnableAppearanceHideSelection)
                selection = _Appearance.HideSelectionRow;
            else if (focusedRow && _Grid.CurrentCell != null && _Grid.CurrentCell.ColumnIndex == e.ColumnIndex && OptionsSelection.EnableAppearanceFocusedCell)
                selection = _Appearance.FocusedCell.ShouldUseBackColor ? _Appearance.FocusedCell : _Appearance.FocusedRow;
            else if (focusedRow && OptionsSelection.EnableAppearanceFocusedRow)
                selection = _Appearance.FocusedRow;
            else
                selection = _Appearance.SelectedRow;
            Color defaultBack = gridFocused ? SystemColors.Highlight : SystemColors.ControlLight;
            Color defaultFore = gridFocused ? SystemColors.HighlightText : SystemColors.ControlText;
            e.CellStyle.SelectionBackColor = selection.GetBackColor(_Appearance.FocusedRow.GetBackColor(defaultBack));
            e.CellStyle.SelectionForeColor = selection.GetForeColor(_Appearance.FocusedRow.GetForeColor(defaultFore));
            if (selection.ShouldUseFont)
                e.CellStyle.Font = selection.Font;
        }

        private void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null || IsFilterRow(e.RowIndex) || !(e.Value is string))
                return;
            Type type = GetColumnType(column);
            try
            {
                e.Value = ConvertValue(e.Value, type);
                e.ParsingApplied = true;
            }
            catch (FormatException)
            {
                decimal number;
                Type target = Nullable.GetUnderlyingType(type) ?? type;
                if (FormatIsNumberType(target) && decimal.TryParse((string)e.Value, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                {
                    e.Value = Convert.ChangeType(number, target, CultureInfo.CurrentCulture);
                    e.ParsingApplied = true;
                }
            }
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            _EventDepth++;
            try
            {
                GridColumn column = ColumnAt(e.ColumnIndex);
                if (IsFilterRow(e.RowIndex))
                {
                    string text = e.Value == null ? string.Empty : Convert.ToString(e.Value, CultureInfo.CurrentCulture);
                    GridColumn filterColumn = column;
                    _Grid.BeginInvoke(new MethodInvoker(delegate { SetAutoFilterValue(filterColumn, text); }));
                    return;
                }
                int handle = HandleAt(e.RowIndex);
                if (!IsDataRow(handle))
                    return;
                if (IsSelectorColumn(e.ColumnIndex))
                {
                    if (e.Value is bool && (bool)e.Value)
                        SelectRow(handle);
                    else
                        UnselectRow(handle);
                    return;
                }
                if (column == null)
                    return;
                object value = e.Value;
                if (ColumnKind(column) == 'C')
                {
                    bool isChecked = value is bool && (bool)value;
                    RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
                    value = check != null ? check.GetValueByState(isChecked ? CheckState.Checked : CheckState.Unchecked) : isChecked;
                }
                try
                {
                    SetRowCellValue(handle, column, value);
                }
                catch (Exception ex)
                {
                    _Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = ex.Message;
                }
            }
            finally
            {
                _EventDepth--;
            }
        }

        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Exception != null)
                _Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = e.Exception.Message;
        }

        private static bool UsesPainter(RepositoryItem item)
        {
            RepositoryItemButtonEdit button = item as RepositoryItemButtonEdit;
            if (item is RepositoryItemHyperLinkEdit || item is RepositoryItemPictureEdit || item is RepositoryItemProgressBar)
                return true;
            return button != null && button.TextEditStyle != TextEditStyles.Standard;
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                GridColumn headerColumn = ColumnAt(e.ColumnIndex);
                ImageList images = _Images as ImageList;
                if (headerColumn != null && images != null && headerColumn.ImageIndex >= 0 && headerColumn.ImageIndex < images.Images.Count)
                {
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                    Image image = images.Images[headerColumn.ImageIndex];
                    int x = headerColumn.ImageAlignment == StringAlignment.Far ? e.CellBounds.Right - image.Width - 4
                        : headerColumn.ImageAlignment == StringAlignment.Center ? e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2 : e.CellBounds.X + 4;
                    e.Graphics.DrawImage(image, x, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2, image.Width, image.Height);
                    e.Handled = true;
                }
                return;
            }
            if (IsFilterRow(e.RowIndex))
            {
                GridColumn filterColumn = ColumnAt(e.ColumnIndex);
                if (filterColumn == null || ColumnKind(filterColumn) != 'T')
                {
                    e.PaintBackground(e.ClipBounds, false);
                    e.Handled = true;
                }
                return;
            }
            int handle = HandleAt(e.RowIndex);
            if (IsGroupRow(handle))
            {
                using (SolidBrush brush = new SolidBrush(_Appearance.GroupRow.GetBackColor(SystemColors.Control)))
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                e.Graphics.DrawLine(SystemPens.ControlDark, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
                e.Handled = true;
                return;
            }
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null || column.ColumnEdit == null || !UsesPainter(column.ColumnEdit) || !IsDataRow(handle))
                return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            e.PaintBackground(e.ClipBounds, selected);
            BaseEditViewInfo info = column.ColumnEdit.CreateViewInfo();
            info.EditValue = GetRowCellValue(handle, column);
            Rectangle bounds = e.CellBounds;
            bounds.Width -= 1;
            bounds.Height -= 1;
            info.Bounds = bounds;
            AppearanceObject appearance = new AppearanceObject();
            appearance.ForeColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            appearance.Options.UseForeColor = true;
            appearance.Font = e.CellStyle.Font;
            appearance.Options.UseFont = e.CellStyle.Font != null;
            info.PaintAppearance = appearance;
            column.ColumnEdit.CreatePainter().Draw(e.Graphics, info);
            e.Handled = true;
        }

        private void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (IsFilterRow(e.RowIndex))
                return;
            int handle = HandleAt(e.RowIndex);
            DisplayRow group;
            if (!_GroupRows.TryGetValue(handle, out group))
                return;
            int left = (_Grid.RowHeadersVisible ? _Grid.RowHeadersWidth : 0) - _Grid.HorizontalScrollingOffset + group.Level * 16 + 4;
            Rectangle bounds = e.RowBounds;
            bool expanded = _ExpandedGroups.Contains(group.Key);
            Rectangle glyph = new Rectangle(left, bounds.Y + (bounds.Height - 9) / 2, 9, 9);
            e.Graphics.FillRectangle(SystemBrushes.Window, glyph);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, glyph);
            e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 2, glyph.Y + 4, glyph.X + 6, glyph.Y + 4);
            if (!expanded)
                e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 4, glyph.Y + 2, glyph.X + 4, glyph.Y + 6);
            Rectangle text = new Rectangle(glyph.Right + 6, bounds.Y, Math.Max(0, bounds.Right - glyph.Right - 6), bounds.Height);
            Font font = _Appearance.GroupRow.GetFont(_Grid.Font);
            using (Font bold = new Font(font, FontStyle.Bold))
            {
                bool focused = handle == FocusedRowHandle && _Grid.ContainsFocus;
                Color fore = focused ? SystemColors.Highlight : _Appearance.GroupRow.GetForeColor(SystemColors.ControlText);
                TextRenderer.DrawText(e.Graphics, GetGroupRowDisplayText(handle), bold, text, fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }

        #endregion

        #region DataGridView events: focus, selection, mouse, keys

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (_Syncing || _Grid.CurrentCell == null)
                return;
            if (IsFilterRow(_Grid.CurrentCell.RowIndex))
                return;
            // The DataGridView also moves its current cell by itself (when created or shown);
            // only moves made while it has the focus are the user's.
            if (!_Grid.ContainsFocus && Control.MouseButtons == MouseButtons.None)
            {
                ResyncLater();
                return;
            }
            _EventDepth++;
            _Syncing = true;
            try
            {
                GridColumn column = ColumnAt(_Grid.CurrentCell.ColumnIndex);
                if (column != null)
                    FocusedColumn = column;
                int handle = HandleAt(_Grid.CurrentCell.RowIndex);
                if (handle != GridControl.InvalidRowHandle && handle != FocusedRowHandle)
                    FocusedRowHandle = handle;
            }
            finally
            {
                _Syncing = false;
                _EventDepth--;
            }
        }

        protected override void OnFocusedRowChangedCore(int previous, int current)
        {
            base.OnFocusedRowChangedCore(previous, current);
            if (_ActiveEditor != null && _EditorRowHandle != current && !_ClosingEditor)
                CloseEditor();
            if (_Grid == null || _Syncing)
                return;
            _Syncing = true;
            try
            {
                EnsureDisplay();
                SyncCurrentCell();
                if (!OptionsSelection.MultiSelect)
                    SyncSelection();
            }
            finally
            {
                _Syncing = false;
            }
        }

        protected override void OnSelectionChangedCore()
        {
            base.OnSelectionChangedCore();
            if (_Grid == null || _Syncing)
                return;
            _Syncing = true;
            try
            {
                EnsureDisplay();
                SyncSelection();
            }
            finally
            {
                _Syncing = false;
            }
        }

        private void OnGridSelectionChanged(object sender, EventArgs e)
        {
            if (_Syncing)
                return;
            if (!OptionsSelection.MultiSelect || Control.MouseButtons == MouseButtons.Left && IsSelectorColumn(_MouseDownColumn))
                return;
            List<int> handles = new List<int>();
            foreach (DataGridViewRow row in _Grid.SelectedRows)
            {
                int handle = HandleAt(row.Index);
                if (IsDataRow(handle))
                    handles.Add(handle);
            }
            _EventDepth++;
            try
            {
                SetSelectionFromUser(handles);
                if (HasSelectorColumn)
                    _Grid.InvalidateColumn(0);
            }
            finally
            {
                _EventDepth--;
            }
        }

        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (_Grid.IsCurrentCellDirty && _Grid.CurrentCell is DataGridViewCheckBoxCell)
                _Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void OnCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            _MouseDownRow = e.RowIndex;
            _MouseDownColumn = e.ColumnIndex;
            _MouseDownOnCurrentCell = _Grid.CurrentCell != null && _Grid.CurrentCell.RowIndex == e.RowIndex && _Grid.CurrentCell.ColumnIndex == e.ColumnIndex;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.Button != MouseButtons.Right || IsFilterRow(e.RowIndex))
                return;
            int handle = HandleAt(e.RowIndex);
            if (handle != GridControl.InvalidRowHandle && handle != FocusedRowHandle)
                FocusedRowHandle = handle;
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || IsFilterRow(e.RowIndex))
                return;
            int handle = HandleAt(e.RowIndex);
            Rectangle cell = _Grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            Point gridPoint = new Point(cell.X + e.X, cell.Y + e.Y);
            if (e.Button == MouseButtons.Right)
            {
                GridHitInfo hit = CalcGridHitInfo(gridPoint);
                ShowMenu(GridMenuType.Row, ColumnAt(e.ColumnIndex), hit, _Grid, gridPoint);
                return;
            }
            RowClickEventHandler rowClick = RowClick;
            if (rowClick != null)
                rowClick(this, new RowClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, gridPoint.X, gridPoint.Y, 0), handle));
            if (e.Button != MouseButtons.Left)
                return;
            if (IsGroupRow(handle))
            {
                DisplayRow group = _GroupRows[handle];
                int left = (_Grid.RowHeadersVisible ? _Grid.RowHeadersWidth : 0) - _Grid.HorizontalScrollingOffset + group.Level * 16;
                if (gridPoint.X >= left && gridPoint.X <= left + 18)
                    SetRowExpanded(handle, !_ExpandedGroups.Contains(group.Key));
                return;
            }
            if (IsSelectorColumn(e.ColumnIndex))
                _Grid.EndEdit();
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null || !IsDataRow(handle))
                return;
            RepositoryItem item = column.ColumnEdit;
            RepositoryItemButtonEdit buttons = item as RepositoryItemButtonEdit;
            RepositoryItemHyperLinkEdit link = item as RepositoryItemHyperLinkEdit;
            if (link != null && link.SingleClick)
            {
                HyperLinkEdit editor = ShowEditorAt(handle, column) as HyperLinkEdit;
                if (editor != null)
                    editor.ShowBrowser();
                return;
            }
            if (buttons != null && buttons.TextEditStyle != TextEditStyles.Standard && link == null)
            {
                ButtonEdit editor = ShowEditorAt(handle, column) as ButtonEdit;
                if (editor != null)
                {
                    EditorButton button = editor.GetButtonAt(new Point(e.X, e.Y));
                    // Clicked after this event: the DataGridView reads the clicked row after it, and a handler may remove the row.
                    if (button != null && button.Enabled)
                        _Grid.BeginInvoke(new MethodInvoker(delegate { editor.PerformClick(button); }));
                }
                return;
            }
            if (item != null && !(item is RepositoryItemCheckEdit) && _MouseDownOnCurrentCell && _MouseDownRow == e.RowIndex)
                ShowEditorAt(handle, column);
        }

        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || IsFilterRow(e.RowIndex))
                return;
            int handle = HandleAt(e.RowIndex);
            if (IsGroupRow(handle))
                SetRowExpanded(handle, !GetRowExpanded(handle));
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null)
                return;
            if (e.Button == MouseButtons.Right)
            {
                Rectangle header = _Grid.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                Point point = new Point(header.X + e.X, header.Y + e.Y);
                if (_OptionsMenu.EnableColumnMenu)
                    ShowMenu(GridMenuType.Column, column, new GridHitInfo(GridHitTest.Column, GridControl.InvalidRowHandle, column, point), _Grid, point);
                return;
            }
            if (e.Button != MouseButtons.Left || !CanSort(column))
                return;
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                SetColumnSortOrder(column, ColumnSortOrder.None, false);
                return;
            }
            ColumnSortOrder next = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            SetColumnSortOrder(column, next, (Control.ModifierKeys & Keys.Shift) == 0);
        }

        private bool CanSort(GridColumn column)
        {
            if (column.OptionsColumn.AllowSort == DefaultBoolean.False)
                return false;
            return column.OptionsColumn.AllowSort == DefaultBoolean.True || _OptionsCustomization.AllowSort;
        }

        private bool CanGroup(GridColumn column)
        {
            return column != null && _OptionsCustomization.AllowGroup && column.OptionsColumn.AllowGroup;
        }

        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (_Syncing)
                return;
            GridColumn column = e.Column.Tag as GridColumn;
            if (column != null && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                column.SetWidthCore(e.Column.Width);
        }

        private void OnColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (_Syncing)
                return;
            _Syncing = true;
            try
            {
                List<DataGridViewColumn> ordered = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn gridColumn in _Grid.Columns)
                    ordered.Add(gridColumn);
                ordered.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
                int index = 0;
                foreach (DataGridViewColumn gridColumn in ordered)
                {
                    GridColumn column = gridColumn.Tag as GridColumn;
                    if (column != null)
                        column.SetVisibleIndexCore(index++);
                }
            }
            finally
            {
                _Syncing = false;
            }
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            RaiseKeyDown(e);
            if (e.Handled || _Grid.CurrentCell == null)
                return;
            int handle = HandleAt(_Grid.CurrentCell.RowIndex);
            if (IsGroupRow(handle))
            {
                if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Add)
                    SetRowExpanded(handle, true);
                else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Subtract)
                    SetRowExpanded(handle, false);
                else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                    SetRowExpanded(handle, !GetRowExpanded(handle));
                else
                    return;
                e.Handled = true;
                return;
            }
            GridColumn column = ColumnAt(_Grid.CurrentCell.ColumnIndex);
            if ((e.KeyCode == Keys.F2 || (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)) && column != null && column.ColumnEdit != null
                && !(column.ColumnEdit is RepositoryItemCheckEdit) && IsDataRow(handle))
            {
                if (ShowEditorAt(handle, column) != null)
                    e.Handled = true;
            }
        }

        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            RaiseMouseDown(e);
            DataGridView.HitTestInfo hit = _Grid.HitTest(e.X, e.Y);
            _HeaderMouseDownColumn = hit.Type == DataGridViewHitTestType.ColumnHeader && e.Button == MouseButtons.Left ? hit.ColumnIndex : -1;
            _HeaderMouseDown = e.Location;
        }

        private void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            if (_HeaderMouseDownColumn < 0 || e.Button != MouseButtons.Left || _OptionsCustomization.AllowColumnMoving)
                return;
            if (Math.Abs(e.X - _HeaderMouseDown.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - _HeaderMouseDown.Y) < SystemInformation.DragSize.Height)
                return;
            GridColumn column = ColumnAt(_HeaderMouseDownColumn);
            _HeaderMouseDownColumn = -1;
            if (CanGroup(column) && _GroupPanel.Visible)
                _Grid.DoDragDrop(column, DragDropEffects.Move);
        }

        private void OnGroupPanelDragEnter(object sender, DragEventArgs e)
        {
            GridColumn column = e.Data.GetData(typeof(GridColumn)) as GridColumn;
            e.Effect = column != null && column.View == this && CanGroup(column) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void OnGroupPanelDragDrop(object sender, DragEventArgs e)
        {
            GridColumn column = e.Data.GetData(typeof(GridColumn)) as GridColumn;
            if (column != null && column.View == this && column.GroupIndex < 0)
                column.GroupIndex = GroupCount;
        }

        #endregion

        #region Menus

        private void ShowMenu(GridMenuType type, GridColumn column, GridHitInfo hit, Control showOn, Point location)
        {
            GridViewMenu menu;
            if (type == GridMenuType.Column)
                menu = BuildColumnMenu(column);
            else if (type == GridMenuType.Group)
                menu = BuildGroupPanelMenu(column);
            else
                menu = new GridViewMenu(this);
            Point gridControlPoint = GridControl == null ? location : GridControl.PointToClient(showOn.PointToScreen(location));
            GridMenuEventArgs args = new GridMenuEventArgs(type, menu, hit, gridControlPoint);
            GridMenuEventHandler handler = ShowGridMenu;
            if (handler != null)
                handler(this, args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0)
                args.Menu.ShowPopup(showOn, location);
        }

        private GridViewMenu BuildColumnMenu(GridColumn column)
        {
            GridViewColumnMenu menu = new GridViewColumnMenu(this, column);
            if (CanSort(column))
            {
                menu.Items.Add(new DXMenuItem("Sort Ascending", delegate { SetColumnSortOrder(column, ColumnSortOrder.Ascending, true); }));
                menu.Items.Add(new DXMenuItem("Sort Descending", delegate { SetColumnSortOrder(column, ColumnSortOrder.Descending, true); }));
                DXMenuItem clear = new DXMenuItem("Clear Sorting", delegate { SetColumnSortOrder(column, ColumnSortOrder.None, false); });
                clear.Enabled = column.SortOrder != ColumnSortOrder.None;
                menu.Items.Add(clear);
            }
            if (CanGroup(column))
            {
                DXMenuItem group = column.GroupIndex < 0
                    ? new DXMenuItem("Group By This Column", delegate { column.GroupIndex = GroupCount; })
                    : new DXMenuItem("UnGroup", delegate { column.GroupIndex = -1; });
                group.BeginGroup = true;
                menu.Items.Add(group);
                menu.Items.Add(new DXMenuItem(_OptionsView.ShowGroupPanel ? "Hide Group By Box" : "Show Group By Box",
                    delegate { _OptionsView.ShowGroupPanel = !_OptionsView.ShowGroupPanel; }));
            }
            if (_OptionsCustomization.AllowQuickHideColumns)
            {
                DXMenuItem hide = new DXMenuItem("Hide This Column", delegate { column.Visible = false; });
                hide.BeginGroup = true;
                menu.Items.Add(hide);
            }
            DXMenuItem bestFit = new DXMenuItem("Best Fit", delegate { BestFitColumn(column); });
            bestFit.BeginGroup = true;
            menu.Items.Add(bestFit);
            menu.Items.Add(new DXMenuItem("Best Fit (all columns)", delegate { BestFitColumns(); }));
            if (_OptionsCustomization.AllowFilter)
            {
                DXMenuItem filterRow = new DXMenuItem(_OptionsView.ShowAutoFilterRow ? "Hide Auto Filter Row" : "Show Auto Filter Row",
                    delegate { _OptionsView.ShowAutoFilterRow = !_OptionsView.ShowAutoFilterRow; });
                filterRow.BeginGroup = true;
                menu.Items.Add(filterRow);
                DXMenuItem clearFilter = new DXMenuItem("Clear Filter", delegate { ClearColumnsFilter(); });
                clearFilter.Enabled = ActiveFilterString.Length > 0;
                menu.Items.Add(clearFilter);
            }
            return menu;
        }

        private GridViewMenu BuildGroupPanelMenu(GridColumn column)
        {
            GridViewGroupPanelMenu menu = new GridViewGroupPanelMenu(this);
            if (!_OptionsMenu.EnableGroupPanelMenu)
                return menu;
            menu.Items.Add(new DXMenuItem("Full Expand", delegate { ExpandAllGroups(); }));
            menu.Items.Add(new DXMenuItem("Full Collapse", delegate { CollapseAllGroups(); }));
            DXMenuItem clear = new DXMenuItem("Clear Grouping", delegate { ClearGrouping(); });
            clear.BeginGroup = true;
            clear.Enabled = GroupCount > 0;
            menu.Items.Add(clear);
            if (column != null)
                menu.Items.Add(new DXMenuItem("UnGroup " + column.GetCaption(), delegate { column.GroupIndex = -1; }));
            return menu;
        }

        #endregion

        #region Hit info

        /// <summary>
        /// What is under a point given in the grid control's client coordinates.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            if (_Grid == null || GridControl == null)
                return new GridHitInfo();
            Point screen = GridControl.PointToScreen(point);
            if (_GroupPanel.Visible && _GroupPanel.RectangleToScreen(_GroupPanel.ClientRectangle).Contains(screen))
                return new GridHitInfo(GridHitTest.GroupPanel, GridControl.InvalidRowHandle, null, point);
            if (_FilterPanel.Visible && _FilterPanel.RectangleToScreen(_FilterPanel.ClientRectangle).Contains(screen))
                return new GridHitInfo(GridHitTest.FilterPanel, GridControl.InvalidRowHandle, null, point);
            return CalcGridHitInfo(_Grid.PointToClient(screen));
        }

        public GridHitInfo CalcHitInfo(int x, int y)
        {
            return CalcHitInfo(new Point(x, y));
        }

        private GridHitInfo CalcGridHitInfo(Point gridPoint)
        {
            DataGridView.HitTestInfo hit = _Grid.HitTest(gridPoint.X, gridPoint.Y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    {
                        int handle = IsFilterRow(hit.RowIndex) ? GridControl.AutoFilterRowHandle : HandleAt(hit.RowIndex);
                        bool group = IsGroupRow(handle);
                        GridHitInfo info = new GridHitInfo(group ? GridHitTest.Row : GridHitTest.RowCell, handle, group ? null : ColumnAt(hit.ColumnIndex), gridPoint);
                        info.InGroupRow = group;
                        return info;
                    }
                case DataGridViewHitTestType.RowHeader:
                    return new GridHitInfo(GridHitTest.RowIndicator, HandleAt(hit.RowIndex), null, gridPoint);
                case DataGridViewHitTestType.ColumnHeader:
                    return new GridHitInfo(GridHitTest.Column, GridControl.InvalidRowHandle, ColumnAt(hit.ColumnIndex), gridPoint);
                case DataGridViewHitTestType.TopLeftHeader:
                    return new GridHitInfo(GridHitTest.ColumnPanel, GridControl.InvalidRowHandle, null, gridPoint);
                default:
                    return new GridHitInfo(GridHitTest.EmptyRow, GridControl.InvalidRowHandle, null, gridPoint);
            }
        }

        #endregion

        #region Best fit

        /// <summary>
        /// Sizes every visible column to its header and cell texts.
        /// </summary>
        public void BestFitColumns()
        {
            BeginUpdate();
            try
            {
                foreach (GridColumn column in GetVisibleColumns())
                    FitColumn(column);
            }
            finally
            {
                EndUpdate();
            }
            LayoutChanged();
        }

        internal override void BestFitColumn(GridColumn column)
        {
            FitColumn(column);
            LayoutChanged();
        }

        private void FitColumn(GridColumn column)
        {
            if (column.OptionsColumn.FixedWidth)
                return;
            Font font = _Grid != null ? _Grid.Font : Control.DefaultFont;
            int width = TextRenderer.MeasureText(column.OptionsColumn.ShowCaption ? column.GetCaption() : string.Empty, font).Width + 24;
            int rows = Math.Min(RowCount, 1000);
            char kind = ColumnKind(column);
            if (kind == 'C')
                width = Math.Max(width, 30);
            else if (kind == 'T')
            {
                for (int handle = 0; handle < rows; handle++)
                {
                    string text = GetRowCellDisplayText(handle, column);
                    if (text.Length > 0)
                        width = Math.Max(width, TextRenderer.MeasureText(text, font).Width + 10);
                }
            }
            column.SetWidthCore(Math.Min(width, 600));
        }

        #endregion

        #region Cell editors

        public override BaseEdit ActiveEditor
        {
            get { return _ActiveEditor; }
        }

        private bool CanEditCell(GridColumn column)
        {
            return column != null && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && column.OptionsColumn.AllowEdit
                && !column.OptionsColumn.ReadOnly && column.OptionsColumn.AllowFocus;
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (IsFilterRow(e.RowIndex))
            {
                e.Cancel = column == null || ColumnKind(column) != 'T' || !column.OptionsFilter.AllowFilter;
                return;
            }
            int handle = HandleAt(e.RowIndex);
            if (IsSelectorColumn(e.ColumnIndex))
            {
                e.Cancel = !IsDataRow(handle);
                return;
            }
            if (!IsDataRow(handle) || !CanEditCell(column))
            {
                e.Cancel = true;
                return;
            }
            if (column.ColumnEdit != null && !(column.ColumnEdit is RepositoryItemCheckEdit))
            {
                e.Cancel = true;
                _Grid.BeginInvoke(new MethodInvoker(delegate { ShowEditorAt(handle, column); }));
            }
        }

        public override void ShowEditor()
        {
            GridColumn column = FocusedColumn;
            if (column == null && _Grid != null && _Grid.CurrentCell != null)
                column = ColumnAt(_Grid.CurrentCell.ColumnIndex);
            if (column == null || !IsDataRow(FocusedRowHandle))
                return;
            if (column.ColumnEdit == null || column.ColumnEdit is RepositoryItemCheckEdit)
            {
                if (_Grid != null && CanEditCell(column))
                    _Grid.BeginEdit(true);
                return;
            }
            ShowEditorAt(FocusedRowHandle, column);
        }

        /// <summary>
        /// Opens the column's editor over a cell: made by CreateEditor, given the column item's
        /// settings with Assign, marked as in-place and filled with the cell value.
        /// </summary>
        private BaseEdit ShowEditorAt(int rowHandle, GridColumn column)
        {
            if (_Grid == null || column.ColumnEdit == null || !CanEditCell(column) || !IsDataRow(rowHandle))
                return null;
            if (_ActiveEditor != null)
            {
                if (_EditorRowHandle == rowHandle && _EditorColumn == column)
                    return _ActiveEditor;
                CloseEditor();
                if (_ActiveEditor != null)
                    return null;
            }
            DataGridViewColumn gridColumn = FindGridColumn(column);
            int gridRow = GridRowOf(rowHandle);
            if (gridColumn == null || gridRow < 0)
                return null;
            _Syncing = true;
            try
            {
                if (FocusedRowHandle != rowHandle)
                    FocusedRowHandle = rowHandle;
                FocusedColumn = column;
                _Grid.CurrentCell = _Grid[gridColumn.Index, gridRow];
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            finally
            {
                _Syncing = false;
            }
            Rectangle bounds = _Grid.GetCellDisplayRectangle(gridColumn.Index, gridRow, false);
            if (bounds.IsEmpty)
                return null;
            RepositoryItem item = column.ColumnEdit;
            BaseEdit editor = item.CreateEditor();
            editor.Properties.Assign(item);
            editor.Properties.BorderStyle = BorderStyles.NoBorder;
            editor.SetInplaceType(InplaceType.Grid);
            editor.EditValue = GetRowCellValue(rowHandle, column);
            editor.IsModified = false;
            editor.Bounds = bounds;
            _ActiveEditor = editor;
            _EditorRowHandle = rowHandle;
            _EditorColumn = column;
            _Grid.Controls.Add(editor);
            editor.Leave += OnEditorLeave;
            editor.KeyDown += OnEditorKeyDown;
            editor.Focus();
            RaiseShownEditor();
            return editor;
        }

        private void OnEditorLeave(object sender, EventArgs e)
        {
            BaseEdit editor = (BaseEdit)sender;
            if (_Grid != null && _Grid.IsHandleCreated)
            {
                _Grid.BeginInvoke(new MethodInvoker(delegate
                {
                    if (_ActiveEditor == editor && !editor.ContainsFocus)
                        CloseEditor();
                }));
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
                return;
            if (e.KeyCode == Keys.Escape)
            {
                HideEditor();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter && (e.Modifiers == Keys.None || e.Control) && (!(sender is MemoEdit) || e.Control))
            {
                PopupBaseEdit popup = sender as PopupBaseEdit;
                if (popup != null && popup.IsPopupOpen)
                    return;
                CloseEditor();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Tab)
            {
                CloseEditor();
                if (_ActiveEditor == null && _Grid != null)
                {
                    _Grid.Focus();
                    SendKeys.Send(e.Shift ? "+{TAB}" : "{TAB}");
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Saves the editor's value into the cell when it changed and is valid.
        /// </summary>
        public override bool PostEditor()
        {
            BaseEdit editor = _ActiveEditor;
            if (editor == null)
                return true;
            if (!editor.IsModified)
                return true;
            if (!editor.DoValidate())
                return false;
            try
            {
                SetRowCellValue(_EditorRowHandle, _EditorColumn, editor.EditValue);
            }
            catch (FormatException ex)
            {
                editor.ErrorText = ex.Message;
                return false;
            }
            editor.IsModified = false;
            return true;
        }

        public override void CloseEditor()
        {
            BaseEdit editor = _ActiveEditor;
            if (editor == null || _ClosingEditor)
                return;
            _ClosingEditor = true;
            try
            {
                if (!PostEditor())
                {
                    string message = string.IsNullOrEmpty(editor.ErrorText) ? "Invalid value." : editor.ErrorText;
                    DialogResult answer = MessageBox.Show(editor.FindForm(), message + Environment.NewLine + "Do you want to correct the value?",
                        "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (answer == DialogResult.Yes)
                    {
                        editor.Focus();
                        return;
                    }
                }
                HideEditorCore();
            }
            finally
            {
                _ClosingEditor = false;
            }
            if (!IsUpdateLocked)
                SyncUI();
        }

        public override void HideEditor()
        {
            if (_ActiveEditor == null)
                return;
            HideEditorCore();
        }

        private void HideEditorCore()
        {
            BaseEdit editor = _ActiveEditor;
            _ActiveEditor = null;
            _EditorColumn = null;
            _EditorRowHandle = GridControl.InvalidRowHandle;
            if (editor == null)
                return;
            editor.Leave -= OnEditorLeave;
            editor.KeyDown -= OnEditorKeyDown;
            bool hadFocus = editor.ContainsFocus;
            if (_Grid != null)
            {
                _Grid.Controls.Remove(editor);
                if (hadFocus)
                    _Grid.Focus();
                if (_Grid.IsHandleCreated)
                    _Grid.BeginInvoke(new MethodInvoker(editor.Dispose));
                else
                    editor.Dispose();
            }
            RaiseHiddenEditor();
        }

        #endregion

        #region Export and layout

        protected override void AddExportRows(TableData table, List<GridColumn> columns)
        {
            if (GroupCount == 0)
            {
                base.AddExportRows(table, columns);
                return;
            }
            EnsureDisplay();
            foreach (DisplayRow row in _Display)
            {
                if (row.IsGroup)
                    table.Rows.Add(new TableRow(GetGroupRowDisplayText(row.Handle), row.Level));
                else
                    table.Rows.Add(new TableRow(GetExportCells(row.Handle, columns)));
            }
        }

        protected override void WriteViewOptions(XmlWriter writer)
        {
            writer.WriteAttributeString("ShowGroupPanel", XmlConvert.ToString(_OptionsView.ShowGroupPanel));
            writer.WriteAttributeString("ShowAutoFilterRow", XmlConvert.ToString(_OptionsView.ShowAutoFilterRow));
        }

        protected override void ReadViewOptions(XmlElement root)
        {
            if (root.HasAttribute("ShowGroupPanel"))
                _OptionsView.ShowGroupPanel = XmlConvert.ToBoolean(root.GetAttribute("ShowGroupPanel"));
            if (root.HasAttribute("ShowAutoFilterRow"))
                _OptionsView.ShowAutoFilterRow = XmlConvert.ToBoolean(root.GetAttribute("ShowAutoFilterRow"));
        }

        #endregion

        /// <summary>
        /// Redraws one row.
        /// </summary>
        public void RefreshRow(int rowHandle)
        {
            int gridRow = _Grid == null ? -1 : GridRowOf(rowHandle);
            if (gridRow >= 0)
                _Grid.InvalidateRow(gridRow);
        }

        public void InvalidateRow(int rowHandle)
        {
            RefreshRow(rowHandle);
        }

        /// <summary>
        /// Scrolls a row into view.
        /// </summary>
        public void MakeRowVisible(int rowHandle)
        {
            EnsureDisplay();
            int gridRow = _Grid == null ? -1 : GridRowOf(rowHandle);
            if (gridRow < 0)
                return;
            try
            {
                if (gridRow < _Grid.FirstDisplayedScrollingRowIndex || gridRow >= _Grid.FirstDisplayedScrollingRowIndex + _Grid.DisplayedRowCount(false))
                    _Grid.FirstDisplayedScrollingRowIndex = gridRow;
            }
            catch (InvalidOperationException)
            {
            }
        }

        [Browsable(false)]
        public int TopRowIndex
        {
            get { return _Grid == null ? 0 : Math.Max(0, _Grid.FirstDisplayedScrollingRowIndex - FilterRowOffset); }
            set { MakeRowVisible(GetVisibleRowHandle(value)); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _Host != null)
            {
                HideEditor();
                _Host.Dispose();
                _Host = null;
                _Grid = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The DataGridView of the view, double-buffered.
        /// </summary>
        private class GridDataGridView : DataGridView
        {
            public GridDataGridView()
            {
                DoubleBuffered = true;
            }
        }
    }
}
