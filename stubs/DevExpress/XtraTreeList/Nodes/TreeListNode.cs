// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Nodes of the tree list: each holds one value per column and its child nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<TreeListColumn, object> _Values = new Dictionary<TreeListColumn, object>();
        private readonly TreeListNodes _Nodes;
        private bool _Expanded;

        internal TreeListNode(TreeList treeList, TreeListNode parent, int id)
        {
            TreeList = treeList;
            ParentNode = parent;
            Id = id;
            _Nodes = new TreeListNodes(treeList, this);
        }

        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public int Id { get; private set; }
        public TreeListNodes Nodes { get { return _Nodes; } }
        public object Tag { get; set; }

        /// <summary>
        /// The data source record the node was made from, if any.
        /// </summary>
        internal object DataRecord { get; set; }

        public bool HasChildren { get { return _Nodes.Count > 0; } }

        public int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }

        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                if (_Expanded == value)
                    return;
                _Expanded = value;
                if (TreeList != null)
                    TreeList.OnNodeExpandedChanged(this);
            }
        }

        public bool Selected
        {
            get { return TreeList != null && TreeList.Selection.Contains(this); }
            set
            {
                if (TreeList == null)
                    return;
                if (value)
                    TreeList.Selection.Add(this);
                else
                    TreeList.Selection.Remove(this);
            }
        }

        public bool Focused
        {
            get { return TreeList != null && TreeList.FocusedNode == this; }
        }

        /// <summary>
        /// The value in a column: the column itself, its field name or its index.
        /// </summary>
        public object this[object column]
        {
            get { return GetValue(column); }
            set { SetValue(column, value); }
        }

        private TreeListColumn ResolveColumn(object column)
        {
            TreeListColumn result = column as TreeListColumn;
            if (result != null || TreeList == null)
                return result;
            if (column is string)
                return TreeList.Columns[(string)column];
            if (column is int)
            {
                int index = (int)column;
                return index >= 0 && index < TreeList.Columns.Count ? TreeList.Columns[index] : null;
            }
            return null;
        }

        public object GetValue(object column)
        {
            TreeListColumn resolved = ResolveColumn(column);
            if (resolved == null)
                return null;
            object value;
            if (_Values.TryGetValue(resolved, out value))
                return value;
            return TreeList == null ? null : TreeList.GetRecordValue(this, resolved);
        }

        public void SetValue(object column, object value)
        {
            TreeListColumn resolved = ResolveColumn(column);
            if (resolved == null)
                return;
            _Values[resolved] = value is DBNull ? null : value;
            if (TreeList != null)
                TreeList.OnNodeValueChanged(this, resolved);
        }

        internal void SetValueSilently(TreeListColumn column, object value)
        {
            _Values[column] = value is DBNull ? null : value;
        }

        internal void SetExpandedSilently(bool expanded)
        {
            _Expanded = expanded;
        }

        /// <summary>
        /// Moves a new node under a parent (while nodes are built from a data source).
        /// </summary>
        internal void SetParent(TreeListNode parent)
        {
            ParentNode = parent;
            parent.Nodes.AddCore(this);
        }

        public string GetDisplayText(object column)
        {
            TreeListColumn resolved = ResolveColumn(column);
            return resolved == null ? string.Empty : resolved.GetDisplayText(GetValue(resolved));
        }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (TreeListNode child in _Nodes)
                child.ExpandAll();
        }

        public bool IsVisible
        {
            get
            {
                for (TreeListNode parent = ParentNode; parent != null; parent = parent.ParentNode)
                {
                    if (!parent.Expanded)
                        return false;
                }
                return true;
            }
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        private readonly List<TreeListNode> _Nodes = new List<TreeListNode>();
        private readonly TreeList _TreeList;
        private readonly TreeListNode _Owner;

        internal TreeListNodes(TreeList treeList, TreeListNode owner)
        {
            _TreeList = treeList;
            _Owner = owner;
        }

        public int Count { get { return _Nodes.Count; } }
        public TreeListNode this[int index] { get { return _Nodes[index]; } }
        public TreeListNode FirstNode { get { return _Nodes.Count == 0 ? null : _Nodes[0]; } }
        public TreeListNode LastNode { get { return _Nodes.Count == 0 ? null : _Nodes[_Nodes.Count - 1]; } }
        public TreeListNode ParentNode { get { return _Owner; } }

        /// <summary>
        /// Adds a node with values in column order.
        /// </summary>
        public TreeListNode Add(object nodeData)
        {
            return _TreeList.AppendNode(nodeData, _Owner);
        }

        internal void AddCore(TreeListNode node)
        {
            _Nodes.Add(node);
        }

        internal void Sort(Comparison<TreeListNode> comparison)
        {
            List<TreeListNode> copy = new List<TreeListNode>(_Nodes);
            Dictionary<TreeListNode, int> order = new Dictionary<TreeListNode, int>();
            for (int i = 0; i < copy.Count; i++)
                order[copy[i]] = i;
            copy.Sort(delegate(TreeListNode a, TreeListNode b)
            {
                int result = comparison(a, b);
                return result != 0 ? result : order[a].CompareTo(order[b]);
            });
            _Nodes.Clear();
            _Nodes.AddRange(copy);
            foreach (TreeListNode node in _Nodes)
                node.Nodes.Sort(comparison);
        }

        public void Remove(TreeListNode node)
        {
            if (_Nodes.Remove(node))
                _TreeList.OnNodesChanged();
        }

        public void Clear()
        {
            _Nodes.Clear();
            _TreeList.OnNodesChanged();
        }

        internal void ClearCore()
        {
            _Nodes.Clear();
        }

        public int IndexOf(TreeListNode node)
        {
            return _Nodes.IndexOf(node);
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return _Nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Nodes.GetEnumerator();
        }
    }
}
