// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The tree list is a multi-column tree shown in a System.Windows.Forms.DataGridView
// in virtual mode: one grid row per visible node, the first column drawn with the indent and the
// expand button of the node.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum SummaryItemType
    {
        Sum,
        Min,
        Max,
        Count,
        Average,
        Custom,
        None
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; private set; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class TreeListAppearanceCollection
    {
        private readonly AppearanceObject[] _All;

        internal TreeListAppearanceCollection(TreeList owner)
        {
            FocusedRow = new AppearanceObject();
            FocusedCell = new AppearanceObject();
            VertLine = new AppearanceObject();
            HorzLine = new AppearanceObject();
            Row = new AppearanceObject();
            EvenRow = new AppearanceObject();
            OddRow = new AppearanceObject();
            HeaderPanel = new AppearanceObject();
            SelectedRow = new AppearanceObject();
            HideSelectionRow = new AppearanceObject();
            Empty = new AppearanceObject();
            _All = new[] { FocusedRow, FocusedCell, VertLine, HorzLine, Row, EvenRow, OddRow, HeaderPanel, SelectedRow, HideSelectionRow, Empty };
            foreach (AppearanceObject appearance in _All)
                appearance.Changed += delegate { owner.OnOptionsChanged(); };
        }

        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject FocusedCell { get; private set; }
        public AppearanceObject VertLine { get; private set; }
        public AppearanceObject HorzLine { get; private set; }
        public AppearanceObject Row { get; private set; }
        public AppearanceObject EvenRow { get; private set; }
        public AppearanceObject OddRow { get; private set; }
        public AppearanceObject HeaderPanel { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject Empty { get; private set; }
    }

    public class TreeListOptionsBehavior
    {
        private readonly TreeList _Owner;
        private bool _Editable = true;

        internal TreeListOptionsBehavior(TreeList owner)
        {
            _Owner = owner;
            AutoPopulateColumns = true;
        }

        public bool Editable { get { return _Editable; } set { _Editable = value; _Owner.OnOptionsChanged(); } }
        public bool AutoPopulateColumns { get; set; }
    }

    public class TreeListOptionsView
    {
        private readonly TreeList _Owner;
        private bool _ShowIndicator = true;
        private bool _ShowColumns = true;
        private bool _ShowHorzLines = true;
        private bool _ShowVertLines = true;
        private bool _ShowRoot = true;
        private bool _ShowButtons = true;
        private bool _AutoWidth = true;

        internal TreeListOptionsView(TreeList owner)
        {
            _Owner = owner;
        }

        public bool ShowIndicator { get { return _ShowIndicator; } set { _ShowIndicator = value; _Owner.OnOptionsChanged(); } }
        public bool ShowColumns { get { return _ShowColumns; } set { _ShowColumns = value; _Owner.OnOptionsChanged(); } }
        public bool ShowHorzLines { get { return _ShowHorzLines; } set { _ShowHorzLines = value; _Owner.OnOptionsChanged(); } }
        public bool ShowVertLines { get { return _ShowVertLines; } set { _ShowVertLines = value; _Owner.OnOptionsChanged(); } }
        public bool ShowRoot { get { return _ShowRoot; } set { _ShowRoot = value; _Owner.OnOptionsChanged(); } }
        public bool ShowButtons { get { return _ShowButtons; } set { _ShowButtons = value; _Owner.OnOptionsChanged(); } }
        public bool AutoWidth { get { return _AutoWidth; } set { _AutoWidth = value; _Owner.OnOptionsChanged(); } }
    }

    public class TreeListOptionsSelection
    {
        private readonly TreeList _Owner;
        private bool _MultiSelect;

        internal TreeListOptionsSelection(TreeList owner)
        {
            _Owner = owner;
            EnableAppearanceFocusedRow = true;
            EnableAppearanceFocusedCell = true;
        }

        public bool MultiSelect { get { return _MultiSelect; } set { _MultiSelect = value; _Owner.OnOptionsChanged(); } }
        public bool EnableAppearanceFocusedRow { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    /// <summary>
    /// The selected nodes; without multi-select, the focused node.
    /// </summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>, IEnumerable
    {
        private readonly List<TreeListNode> _Nodes = new List<TreeListNode>();
        private readonly TreeList _Owner;

        internal TreeListMultiSelection(TreeList owner)
        {
            _Owner = owner;
        }

        private List<TreeListNode> Current
        {
            get
            {
                if (_Owner.OptionsSelection.MultiSelect)
                    return _Nodes;
                List<TreeListNode> focused = new List<TreeListNode>();
                if (_Owner.FocusedNode != null)
                    focused.Add(_Owner.FocusedNode);
                return focused;
            }
        }

        public int Count { get { return Current.Count; } }
        public TreeListNode this[int index] { get { return Current[index]; } }

        public bool Contains(TreeListNode node)
        {
            return Current.Contains(node);
        }

        public void Add(TreeListNode node)
        {
            if (node == null || _Nodes.Contains(node))
                return;
            _Nodes.Add(node);
            _Owner.OnSelectionChanged();
        }

        public void Remove(TreeListNode node)
        {
            if (_Nodes.Remove(node))
                _Owner.OnSelectionChanged();
        }

        public void Clear()
        {
            _Nodes.Clear();
            _Owner.OnSelectionChanged();
        }

        internal void Set(IEnumerable<TreeListNode> nodes)
        {
            _Nodes.Clear();
            _Nodes.AddRange(nodes);
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return Current.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A multi-column tree: nodes added from code (AppendNode) or built from a data source by key
    /// and parent fields, shown in a DataGridView with the tree drawn in the first column.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        private const int Indent = 16;
        private readonly TreeListColumnCollection _Columns;
        private readonly TreeListNodes _Nodes;
        private readonly TreeListAppearanceCollection _Appearance;
        private readonly TreeListOptionsBehavior _OptionsBehavior;
        private readonly TreeListOptionsView _OptionsView;
        private readonly TreeListOptionsSelection _OptionsSelection;
        private readonly TreeListMultiSelection _Selection;
        private readonly DataGridView _Grid;
        private readonly List<TreeListNode> _Visible = new List<TreeListNode>();
        private readonly List<TreeListColumn> _ShownColumns = new List<TreeListColumn>();
        private object _DataSource;
        private string _KeyFieldName = "ID";
        private string _ParentFieldName = "ParentID";
        private object _RootValue = 0;
        private IList _List;
        private PropertyDescriptorCollection _Properties;
        private TreeListNode _FocusedNode;
        private int _NextId;
        private int _UpdateLock;
        private bool _Syncing;
        private string _ColumnSignature;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event EventHandler SelectionChanged;
        public event TreeListMenuEventHandler ShowTreeListMenu;

        public TreeList()
        {
            _Columns = new TreeListColumnCollection(this);
            _Nodes = new TreeListNodes(this, null);
            _Appearance = new TreeListAppearanceCollection(this);
            _OptionsBehavior = new TreeListOptionsBehavior(this);
            _OptionsView = new TreeListOptionsView(this);
            _OptionsSelection = new TreeListOptionsSelection(this);
            _Selection = new TreeListMultiSelection(this);

            _Grid = new DataGridView();
            _Grid.Dock = DockStyle.Fill;
            _Grid.VirtualMode = true;
            _Grid.AllowUserToAddRows = false;
            _Grid.AllowUserToDeleteRows = false;
            _Grid.AllowUserToResizeRows = false;
            _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _Grid.BackgroundColor = SystemColors.Window;
            _Grid.RowHeadersWidth = 24;
            _Grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _Grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _Grid.CellValueNeeded += OnCellValueNeeded;
            _Grid.CellValuePushed += OnCellValuePushed;
            _Grid.CellPainting += OnCellPainting;
            _Grid.CellFormatting += OnCellFormatting;
            _Grid.CellBeginEdit += OnCellBeginEdit;
            _Grid.CurrentCellChanged += OnCurrentCellChanged;
            _Grid.SelectionChanged += OnGridSelectionChanged;
            _Grid.CellMouseClick += OnCellMouseClick;
            _Grid.CellDoubleClick += OnCellDoubleClick;
            _Grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            _Grid.ColumnWidthChanged += OnColumnWidthChanged;
            _Grid.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            _Grid.KeyDown += OnGridKeyDown;
            _Grid.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            _Grid.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
            _Grid.MouseDown += delegate(object sender, MouseEventArgs e) { OnMouseDown(e); };
            _Grid.MouseUp += delegate(object sender, MouseEventArgs e) { OnMouseUp(e); };
            _Grid.HandleCreated += delegate { ResyncLater(); };
            _Grid.VisibleChanged += delegate { ResyncLater(); };
            Controls.Add(_Grid);
            Size = new Size(300, 200);
        }

        /// <summary>
        /// The DataGridView picks its own current row when it is created or shown; the focused node
        /// and the selection are put back afterwards.
        /// </summary>
        private void ResyncLater()
        {
            if (!_Grid.IsHandleCreated)
                return;
            _Grid.BeginInvoke(new MethodInvoker(delegate
            {
                if (_UpdateLock == 0 && !_Grid.IsDisposed)
                    SyncUI();
            }));
        }

        #region Properties

        public TreeListColumnCollection Columns { get { return _Columns; } }
        public TreeListNodes Nodes { get { return _Nodes; } }
        public TreeListAppearanceCollection Appearance { get { return _Appearance; } }
        public TreeListOptionsBehavior OptionsBehavior { get { return _OptionsBehavior; } }
        public TreeListOptionsView OptionsView { get { return _OptionsView; } }
        public TreeListOptionsSelection OptionsSelection { get { return _OptionsSelection; } }
        public TreeListMultiSelection Selection { get { return _Selection; } }

        /// <summary>
        /// Rows (a DataTable, DataView or list) that become nodes by KeyFieldName and
        /// ParentFieldName.
        /// </summary>
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                _DataSource = value;
                RefreshDataSource();
            }
        }

        public string KeyFieldName { get { return _KeyFieldName; } set { _KeyFieldName = value ?? string.Empty; RefreshDataSourceIfBound(); } }
        public string ParentFieldName { get { return _ParentFieldName; } set { _ParentFieldName = value ?? string.Empty; RefreshDataSourceIfBound(); } }

        /// <summary>
        /// The parent value that marks a root record.
        /// </summary>
        public object RootValue { get { return _RootValue; } set { _RootValue = value; RefreshDataSourceIfBound(); } }

        [Browsable(false)]
        public TreeListNode FocusedNode
        {
            get { return _FocusedNode; }
            set { SetFocusedNode(value, true); }
        }

        [Browsable(false)]
        public TreeListColumn FocusedColumn
        {
            get { return _Grid.CurrentCell == null ? null : ColumnAt(_Grid.CurrentCell.ColumnIndex); }
        }

        [Browsable(false)]
        public int AllNodesCount
        {
            get
            {
                int count = 0;
                ForEachNode(_Nodes, delegate { count++; });
                return count;
            }
        }

        #endregion

        #region Nodes

        /// <summary>
        /// Adds a node under a parent (null for a root): nodeData is an array of values in column
        /// order, or a record whose fields are read by the columns' field names.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNode node = new TreeListNode(this, parentNode, _NextId++);
            object[] values = nodeData as object[];
            if (values != null)
            {
                for (int i = 0; i < values.Length && i < _Columns.Count; i++)
                    node.SetValueSilently(_Columns[i], values[i]);
            }
            else if (nodeData != null)
            {
                node.DataRecord = nodeData;
            }
            (parentNode == null ? _Nodes : parentNode.Nodes).AddCore(node);
            OnNodesChanged();
            return node;
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, FindNodeByID(parentNodeId));
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        public void ClearNodes()
        {
            _Nodes.ClearCore();
            _Selection.Set(new TreeListNode[0]);
            _FocusedNode = null;
            OnNodesChanged();
        }

        public TreeListNode FindNodeByID(int id)
        {
            TreeListNode found = null;
            ForEachNode(_Nodes, delegate(TreeListNode node) { if (found == null && node.Id == id) found = node; });
            return found;
        }

        /// <summary>
        /// The node made from the record with this key value, or null.
        /// </summary>
        public TreeListNode FindNodeByKeyID(object keyValue)
        {
            return FindNodeByFieldValue(_KeyFieldName, keyValue);
        }

        public TreeListNode FindNodeByFieldValue(string fieldName, object value)
        {
            TreeListNode found = null;
            ForEachNode(_Nodes, delegate(TreeListNode node)
            {
                if (found == null && Equals(GetFieldValue(node, fieldName), value))
                    found = node;
            });
            return found;
        }

        /// <summary>
        /// The data source record (a DataRowView for tables) of a node.
        /// </summary>
        public object GetDataRecordByNode(TreeListNode node)
        {
            return node == null ? null : node.DataRecord;
        }

        private static void ForEachNode(TreeListNodes nodes, Action<TreeListNode> action)
        {
            foreach (TreeListNode node in nodes)
            {
                action(node);
                ForEachNode(node.Nodes, action);
            }
        }

        public void ExpandAll()
        {
            BeginUpdate();
            ForEachNode(_Nodes, delegate(TreeListNode node) { node.Expanded = true; });
            EndUpdate();
        }

        public void CollapseAll()
        {
            BeginUpdate();
            ForEachNode(_Nodes, delegate(TreeListNode node) { node.Expanded = false; });
            EndUpdate();
        }

        internal void OnNodeExpandedChanged(TreeListNode node)
        {
            OnNodesChanged();
            NodeEventHandler handler = node.Expanded ? AfterExpand : AfterCollapse;
            if (handler != null && _UpdateLock == 0)
                handler(this, new NodeEventArgs(node));
        }

        internal void OnNodesChanged()
        {
            if (_UpdateLock == 0)
                SyncUI();
        }

        internal void OnNodeValueChanged(TreeListNode node, TreeListColumn column)
        {
            if (_UpdateLock == 0)
                _Grid.Invalidate();
        }

        internal object GetRecordValue(TreeListNode node, TreeListColumn column)
        {
            return GetFieldValue(node, column.FieldName);
        }

        private object GetFieldValue(TreeListNode node, string fieldName)
        {
            object record = node.DataRecord;
            if (record == null || string.IsNullOrEmpty(fieldName))
                return null;
            PropertyDescriptor property = _Properties != null ? _Properties.Find(fieldName, true) : null;
            if (property == null)
                property = TypeDescriptor.GetProperties(record).Find(fieldName, true);
            if (property == null)
                return null;
            object value = property.GetValue(record);
            return value is DBNull ? null : value;
        }

        private void RefreshDataSourceIfBound()
        {
            if (_DataSource != null)
                RefreshDataSource();
        }

        /// <summary>
        /// Builds the nodes from the data source again.
        /// </summary>
        public void RefreshDataSource()
        {
            BeginUpdate();
            try
            {
                _Nodes.ClearCore();
                _Selection.Set(new TreeListNode[0]);
                _FocusedNode = null;
                _List = _DataSource == null ? null : ListBindingHelper.GetList(_DataSource) as IList;
                _Properties = _List == null ? null : ListBindingHelper.GetListItemProperties(_List);
                if (_List == null)
                    return;
                if (_Columns.Count == 0 && _OptionsBehavior.AutoPopulateColumns)
                    PopulateColumns();
                Dictionary<object, TreeListNode> byKey = new Dictionary<object, TreeListNode>();
                List<KeyValuePair<TreeListNode, object>> pending = new List<KeyValuePair<TreeListNode, object>>();
                foreach (object record in _List)
                {
                    TreeListNode node = new TreeListNode(this, null, _NextId++);
                    node.DataRecord = record;
                    object key = ReadField(record, _KeyFieldName);
                    if (key != null && !byKey.ContainsKey(key))
                        byKey[key] = node;
                    pending.Add(new KeyValuePair<TreeListNode, object>(node, ReadField(record, _ParentFieldName)));
                }
                foreach (KeyValuePair<TreeListNode, object> pair in pending)
                {
                    TreeListNode parent;
                    object parentKey = pair.Value;
                    if (parentKey != null && !Equals(parentKey, _RootValue) && byKey.TryGetValue(parentKey, out parent) && parent != pair.Key)
                        pair.Key.SetParent(parent);
                    else
                        _Nodes.AddCore(pair.Key);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private object ReadField(object record, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
                return null;
            PropertyDescriptor property = _Properties == null ? null : _Properties.Find(fieldName, true);
            object value = property == null ? null : property.GetValue(record);
            return value is DBNull ? null : value;
        }

        /// <summary>
        /// Adds a visible column for every field of the data source (except key and parent).
        /// </summary>
        public void PopulateColumns()
        {
            if (_Properties == null)
                return;
            BeginUpdate();
            _Columns.Clear();
            foreach (PropertyDescriptor property in _Properties)
            {
                if (property.Name == _KeyFieldName || property.Name == _ParentFieldName || !property.IsBrowsable)
                    continue;
                _Columns.AddVisible(property.Name);
            }
            EndUpdate();
        }

        #endregion

        #region Columns

        internal void OnColumnsChanged()
        {
            if (_UpdateLock == 0)
                SyncUI();
        }

        internal void SetColumnVisibleIndex(TreeListColumn column, int index)
        {
            List<TreeListColumn> visible = GetVisibleColumns();
            visible.Remove(column);
            if (index >= 0)
                visible.Insert(Math.Min(index, visible.Count), column);
            else
                column.SetVisibleIndexCore(-1);
            for (int i = 0; i < visible.Count; i++)
                visible[i].SetVisibleIndexCore(i);
            OnColumnsChanged();
        }

        public List<TreeListColumn> GetVisibleColumns()
        {
            List<TreeListColumn> visible = new List<TreeListColumn>();
            foreach (TreeListColumn column in _Columns)
            {
                if (column.VisibleIndex >= 0)
                    visible.Add(column);
            }
            visible.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            return visible;
        }

        public void BestFitColumns()
        {
            BeginUpdate();
            foreach (TreeListColumn column in GetVisibleColumns())
                FitColumn(column);
            EndUpdate();
        }

        internal void BestFitColumn(TreeListColumn column)
        {
            FitColumn(column);
            OnColumnsChanged();
        }

        private void FitColumn(TreeListColumn column)
        {
            int width = TextRenderer.MeasureText(column.GetCaption(), Font).Width + 20;
            bool first = _ShownColumns.Count > 0 && _ShownColumns[0] == column;
            ForEachNode(_Nodes, delegate(TreeListNode node)
            {
                int extra = first ? (node.Level + 1) * Indent + 6 : 8;
                width = Math.Max(width, TextRenderer.MeasureText(node.GetDisplayText(column), Font).Width + extra);
            });
            column.SetWidthCore(Math.Min(width, 600));
        }

        #endregion

        #region Updating the DataGridView

        public void BeginUpdate()
        {
            _UpdateLock++;
        }

        public void EndUpdate()
        {
            if (_UpdateLock > 0 && --_UpdateLock == 0)
                SyncUI();
        }

        internal void OnOptionsChanged()
        {
            if (_UpdateLock == 0)
                SyncUI();
        }

        private void SyncUI()
        {
            if (_UpdateLock > 0)
                return;
            _Syncing = true;
            try
            {
                ApplySorting();
                _Visible.Clear();
                CollectVisible(_Nodes);
                SyncColumns();
                _Grid.RowHeadersVisible = _OptionsView.ShowIndicator;
                _Grid.ColumnHeadersVisible = _OptionsView.ShowColumns;
                _Grid.MultiSelect = _OptionsSelection.MultiSelect;
                _Grid.CellBorderStyle = _OptionsView.ShowHorzLines && _OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single
                    : _OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.SingleHorizontal
                    : _OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
                _Grid.GridColor = _Appearance.VertLine.GetBackColor(_Appearance.HorzLine.GetBackColor(SystemColors.ControlDark));
                _Grid.DefaultCellStyle.BackColor = _Appearance.Row.GetBackColor(SystemColors.Window);
                _Grid.DefaultCellStyle.ForeColor = _Appearance.Row.GetForeColor(SystemColors.WindowText);
                _Grid.DefaultCellStyle.SelectionBackColor = _Appearance.FocusedRow.GetBackColor(SystemColors.Highlight);
                _Grid.DefaultCellStyle.SelectionForeColor = _Appearance.FocusedRow.GetForeColor(SystemColors.HighlightText);
                _Grid.BackgroundColor = _Appearance.Empty.GetBackColor(SystemColors.Window);
                int total = _Grid.ColumnCount == 0 ? 0 : _Visible.Count;
                if (_Grid.RowCount != total)
                {
                    _Grid.CurrentCell = null;
                    _Grid.RowCount = total;
                }
                if (_FocusedNode != null && !_Visible.Contains(_FocusedNode))
                    _FocusedNode = _Visible.Count > 0 ? FirstVisibleAncestor(_FocusedNode) : null;
                SyncCurrentCell();
                SyncSelection();
                _Grid.Invalidate();
            }
            finally
            {
                _Syncing = false;
            }
        }

        private TreeListNode FirstVisibleAncestor(TreeListNode node)
        {
            while (node != null && !_Visible.Contains(node))
                node = node.ParentNode;
            return node;
        }

        private void ApplySorting()
        {
            foreach (TreeListColumn column in _Columns)
            {
                if (column.SortOrder == ColumnSortOrder.None)
                    continue;
                TreeListColumn sortColumn = column;
                int direction = column.SortOrder == ColumnSortOrder.Descending ? -1 : 1;
                _Nodes.Sort(delegate(TreeListNode a, TreeListNode b)
                {
                    return direction * XtraGrid.Views.Base.ColumnView.CompareValues(a.GetValue(sortColumn), b.GetValue(sortColumn));
                });
                return;
            }
        }

        private void CollectVisible(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                _Visible.Add(node);
                if (node.Expanded)
                    CollectVisible(node.Nodes);
            }
        }

        private void SyncColumns()
        {
            _ShownColumns.Clear();
            _ShownColumns.AddRange(GetVisibleColumns());
            string signature = string.Join("|", _ShownColumns.ConvertAll(c => c.GetHashCode().ToString(CultureInfo.InvariantCulture)).ToArray());
            if (signature != _ColumnSignature)
            {
                _ColumnSignature = signature;
                _Grid.CurrentCell = null;
                _Grid.RowCount = 0;
                _Grid.Columns.Clear();
                foreach (TreeListColumn column in _ShownColumns)
                {
                    DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
                    gridColumn.Tag = column;
                    gridColumn.Name = column.Name;
                    gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    _Grid.Columns.Add(gridColumn);
                }
            }
            foreach (DataGridViewColumn gridColumn in _Grid.Columns)
            {
                TreeListColumn column = (TreeListColumn)gridColumn.Tag;
                gridColumn.HeaderText = column.GetCaption();
                gridColumn.ReadOnly = !CanEdit(column);
                gridColumn.Resizable = column.OptionsColumn.AllowSize && !column.OptionsColumn.FixedWidth ? DataGridViewTriState.True : DataGridViewTriState.False;
                if (_OptionsView.AutoWidth && !column.OptionsColumn.FixedWidth)
                {
                    gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    gridColumn.FillWeight = Math.Max(1, column.Width);
                }
                else
                {
                    gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    gridColumn.Width = column.Width;
                }
                HorizontalAlignment alignment = column.AppearanceCell.TextOptions.GetHorizontalAlignment(HorizontalAlignment.Left);
                gridColumn.DefaultCellStyle.Alignment = alignment == HorizontalAlignment.Right ? DataGridViewContentAlignment.MiddleRight
                    : alignment == HorizontalAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                column.AppearanceCell.ApplyTo(gridColumn.DefaultCellStyle);
                gridColumn.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                    : column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        private bool CanEdit(TreeListColumn column)
        {
            return _OptionsBehavior.Editable && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly;
        }

        private TreeListColumn ColumnAt(int index)
        {
            return index >= 0 && index < _Grid.Columns.Count ? _Grid.Columns[index].Tag as TreeListColumn : null;
        }

        private TreeListNode NodeAt(int rowIndex)
        {
            return rowIndex >= 0 && rowIndex < _Visible.Count ? _Visible[rowIndex] : null;
        }

        private void SyncCurrentCell()
        {
            int row = _FocusedNode == null ? -1 : _Visible.IndexOf(_FocusedNode);
            if (row < 0 || _Grid.ColumnCount == 0)
                return;
            int column = _Grid.CurrentCell == null ? 0 : _Grid.CurrentCell.ColumnIndex;
            if (_Grid.CurrentCell != null && _Grid.CurrentCell.RowIndex == row)
                return;
            try
            {
                _Grid.CurrentCell = _Grid[column, row];
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void SyncSelection()
        {
            if (_Grid.RowCount == 0)
                return;
            _Grid.ClearSelection();
            foreach (TreeListNode node in _Selection)
            {
                int row = _Visible.IndexOf(node);
                if (row >= 0)
                    _Grid.Rows[row].Selected = true;
            }
        }

        private void SetFocusedNode(TreeListNode node, bool moveCurrentCell)
        {
            if (_FocusedNode == node)
                return;
            TreeListNode old = _FocusedNode;
            _FocusedNode = node;
            if (node != null && moveCurrentCell)
            {
                bool expanded = false;
                for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
                {
                    if (!parent.Expanded)
                    {
                        parent.SetExpandedSilently(true);
                        expanded = true;
                    }
                }
                if (expanded)
                    SyncUI();
                _Syncing = true;
                try
                {
                    SyncCurrentCell();
                    if (!_OptionsSelection.MultiSelect)
                        SyncSelection();
                }
                finally
                {
                    _Syncing = false;
                }
            }
            FocusedNodeChangedEventHandler handler = FocusedNodeChanged;
            if (handler != null)
                handler(this, new FocusedNodeChangedEventArgs(old, node));
            if (!_OptionsSelection.MultiSelect)
                OnSelectionChanged();
        }

        internal void OnSelectionChanged()
        {
            if (!_Syncing)
            {
                _Syncing = true;
                try
                {
                    SyncSelection();
                }
                finally
                {
                    _Syncing = false;
                }
            }
            EventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region DataGridView events

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            TreeListNode node = NodeAt(e.RowIndex);
            TreeListColumn column = ColumnAt(e.ColumnIndex);
            e.Value = node == null || column == null ? null : node.GetValue(column);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            TreeListNode node = NodeAt(e.RowIndex);
            TreeListColumn column = ColumnAt(e.ColumnIndex);
            if (node == null || column == null)
                return;
            e.Value = column.GetDisplayText(e.Value);
            e.FormattingApplied = true;
            if (node == _FocusedNode && _Grid.CurrentCell != null && _Grid.CurrentCell.ColumnIndex == e.ColumnIndex && _Appearance.FocusedCell.ShouldUseBackColor)
                e.CellStyle.SelectionBackColor = _Appearance.FocusedCell.BackColor;
            if (!_Grid.ContainsFocus && _Appearance.HideSelectionRow.ShouldUseBackColor)
                e.CellStyle.SelectionBackColor = _Appearance.HideSelectionRow.BackColor;
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            TreeListNode node = NodeAt(e.RowIndex);
            TreeListColumn column = ColumnAt(e.ColumnIndex);
            if (node == null || column == null)
                return;
            object old = node.GetValue(column);
            object value = e.Value;
            if (old != null && value is string && !(old is string))
            {
                try
                {
                    value = XtraGrid.Views.Base.ColumnView.ConvertValue(value, old.GetType());
                }
                catch (FormatException)
                {
                    return;
                }
            }
            node.SetValue(column, value);
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            TreeListColumn column = ColumnAt(e.ColumnIndex);
            e.Cancel = column == null || !CanEdit(column) || NodeAt(e.RowIndex) == null;
        }

        /// <summary>
        /// The left edge of the expand button of a node in the first column.
        /// </summary>
        private int ButtonLeft(TreeListNode node, Rectangle cell)
        {
            return cell.X + 3 + (node.Level + (_OptionsView.ShowRoot ? 0 : -1)) * Indent;
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != FirstDisplayedColumnIndex())
                return;
            TreeListNode node = NodeAt(e.RowIndex);
            if (node == null)
                return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            e.PaintBackground(e.ClipBounds, selected);
            int left = ButtonLeft(node, e.CellBounds);
            if (node.HasChildren && _OptionsView.ShowButtons)
            {
                Rectangle glyph = new Rectangle(left, e.CellBounds.Y + (e.CellBounds.Height - 9) / 2, 9, 9);
                e.Graphics.FillRectangle(SystemBrushes.Window, glyph);
                e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, glyph);
                e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 2, glyph.Y + 4, glyph.X + 6, glyph.Y + 4);
                if (!node.Expanded)
                    e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 4, glyph.Y + 2, glyph.X + 4, glyph.Y + 6);
            }
            Rectangle text = new Rectangle(left + Indent, e.CellBounds.Y, Math.Max(0, e.CellBounds.Right - left - Indent - 2), e.CellBounds.Height);
            Color fore = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture), e.CellStyle.Font, text, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            e.Handled = true;
        }

        private int FirstDisplayedColumnIndex()
        {
            DataGridViewColumn first = _Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            return first == null ? -1 : first.Index;
        }

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (_Syncing || _Grid.CurrentCell == null)
                return;
            if (!_Grid.ContainsFocus && Control.MouseButtons == MouseButtons.None)
            {
                ResyncLater();
                return;
            }
            TreeListNode node = NodeAt(_Grid.CurrentCell.RowIndex);
            if (node != null)
                SetFocusedNode(node, false);
        }

        private void OnGridSelectionChanged(object sender, EventArgs e)
        {
            if (_Syncing || !_OptionsSelection.MultiSelect)
                return;
            List<TreeListNode> nodes = new List<TreeListNode>();
            foreach (DataGridViewRow row in _Grid.SelectedRows)
            {
                TreeListNode node = NodeAt(row.Index);
                if (node != null)
                    nodes.Add(node);
            }
            _Selection.Set(nodes);
            EventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            TreeListNode node = NodeAt(e.RowIndex);
            if (node == null)
                return;
            if (e.Button == MouseButtons.Right)
            {
                Rectangle cell = _Grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                SetFocusedNode(node, true);
                ShowMenu(new TreeListMenu(this, null), new Point(cell.X + e.X, cell.Y + e.Y));
                return;
            }
            if (e.ColumnIndex != FirstDisplayedColumnIndex() || !node.HasChildren)
                return;
            Rectangle bounds = _Grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            int left = ButtonLeft(node, bounds) - bounds.X;
            if (e.X >= left - 2 && e.X <= left + 12)
                node.Expanded = !node.Expanded;
        }

        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            TreeListNode node = NodeAt(e.RowIndex);
            if (node != null && node.HasChildren && !CanEdit(ColumnAt(e.ColumnIndex) ?? new TreeListColumn()))
                node.Expanded = !node.Expanded;
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            TreeListColumn column = ColumnAt(e.ColumnIndex);
            if (column == null)
                return;
            if (e.Button == MouseButtons.Right)
            {
                Rectangle header = _Grid.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                ShowMenu(BuildColumnMenu(column), new Point(header.X + e.X, header.Y + e.Y));
                return;
            }
            if (e.Button == MouseButtons.Left && column.OptionsColumn.AllowSort)
                SortBy(column, column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending);
        }

        private void SortBy(TreeListColumn column, ColumnSortOrder order)
        {
            BeginUpdate();
            foreach (TreeListColumn other in _Columns)
                other.SortOrder = ColumnSortOrder.None;
            column.SortOrder = order;
            EndUpdate();
        }

        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (_Syncing)
                return;
            TreeListColumn column = e.Column.Tag as TreeListColumn;
            if (column != null && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                column.SetWidthCore(e.Column.Width);
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
            TreeListNode node = _FocusedNode;
            if (e.Handled || node == null)
                return;
            if ((e.KeyCode == Keys.Right || e.KeyCode == Keys.Add) && node.HasChildren && !node.Expanded)
            {
                node.Expanded = true;
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Subtract) && node.Expanded)
            {
                node.Expanded = false;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Left && node.ParentNode != null)
            {
                FocusedNode = node.ParentNode;
                e.Handled = true;
            }
        }

        private TreeListMenu BuildColumnMenu(TreeListColumn column)
        {
            TreeListMenu menu = new TreeListMenu(this, column);
            if (column.OptionsColumn.AllowSort)
            {
                menu.Items.Add(new DXMenuItem("Sort Ascending", delegate { SortBy(column, ColumnSortOrder.Ascending); }));
                menu.Items.Add(new DXMenuItem("Sort Descending", delegate { SortBy(column, ColumnSortOrder.Descending); }));
                DXMenuItem clear = new DXMenuItem("Clear Sorting", delegate { column.SortOrder = ColumnSortOrder.None; });
                clear.Enabled = column.SortOrder != ColumnSortOrder.None;
                menu.Items.Add(clear);
            }
            DXMenuItem bestFit = new DXMenuItem("Best Fit", delegate { BestFitColumn(column); });
            bestFit.BeginGroup = true;
            menu.Items.Add(bestFit);
            menu.Items.Add(new DXMenuItem("Best Fit (all columns)", delegate { BestFitColumns(); }));
            DXMenuItem expand = new DXMenuItem("Expand All", delegate { ExpandAll(); });
            expand.BeginGroup = true;
            menu.Items.Add(expand);
            menu.Items.Add(new DXMenuItem("Collapse All", delegate { CollapseAll(); }));
            return menu;
        }

        private void ShowMenu(TreeListMenu menu, Point gridPoint)
        {
            TreeListMenuEventArgs args = new TreeListMenuEventArgs(menu, PointToClient(_Grid.PointToScreen(gridPoint)));
            TreeListMenuEventHandler handler = ShowTreeListMenu;
            if (handler != null)
                handler(this, args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0)
                args.Menu.ShowPopup(_Grid, gridPoint);
        }

        #endregion

        #region Export and print

        /// <summary>
        /// The visible nodes and columns as texts (indented in the first column).
        /// </summary>
        public TableData CreateExportData()
        {
            TableData table = new TableData();
            table.Title = FindForm() == null ? Name : FindForm().Text;
            List<TreeListColumn> columns = GetVisibleColumns();
            foreach (TreeListColumn column in columns)
                table.AddColumn(column.GetCaption(), column.Width, column.AppearanceCell.TextOptions.GetHorizontalAlignment(HorizontalAlignment.Left));
            foreach (TreeListNode node in _Visible)
            {
                string[] cells = new string[columns.Count];
                for (int i = 0; i < columns.Count; i++)
                    cells[i] = (i == 0 ? new string(' ', node.Level * 2) : string.Empty) + node.GetDisplayText(columns[i]);
                table.Rows.Add(new TableRow(cells));
            }
            return table;
        }

        public void Export(ExportTarget target, string filePath)
        {
            TableExporter.Export(CreateExportData(), target, filePath);
        }

        public void ShowPrintPreview()
        {
            TablePrintDocument.ShowPreview(CreateExportData(), FindForm());
        }

        public void Print()
        {
            TablePrintDocument.PrintWithDialog(CreateExportData(), FindForm());
        }

        #endregion

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }
}
