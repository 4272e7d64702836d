/*
 * Reads the focused node, the selected nodes and their id-column values from a DevExpress
 * TreeList. An empty selection yields null rather than an empty list, so callers must check for
 * null.
 */
using System.Collections;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace SyvaRex.Client.Controls.Dx.Common.Trees
{
	public class TreeListHelper
	{
		public static TreeListNode GetSelectedNode(TreeList treeList)
		{
			if (treeList.FocusedNode == null)
			{
				return null;
			}
			TreeListNode node = treeList.FocusedNode;
			return node;
		}

		public static IList GetSelectedNodes(TreeList treeList)
		{
			TreeListMultiSelection selections = treeList.Selection;
			// Returns null, not an empty list, when nothing is selected.
			if (selections.Count == 0)
			{
				return null;
			}
			IList selectedNodes = new ArrayList();
			foreach (TreeListNode node in selections)
			{
				selectedNodes.Add(node);
			}
			return selectedNodes;
		}

		// returns a string containing an Id for the only selected node
		public static string GetSelectedNodeId(TreeList treeList, string idFieldName)
		{
			// Reads FocusedNode, not Selection, so with several nodes selected it returns only the
			// focused node's id.
			if (treeList.FocusedNode == null)
			{
				return null;
			}
			TreeListColumn treeListColumn = treeList.Columns[idFieldName];
			// The cell value is turned into text with ToString; for example, 42 becomes "42".
			string id = treeList.FocusedNode[treeListColumn].ToString();
			return id;
		}

		// returns a collection of strings representing Ids for selected nodes
		public static IList GetSelectedNodesIds(TreeList treeList, string idFieldName)
		{
			TreeListMultiSelection selections = treeList.Selection;
			if (selections.Count == 0)
			{
				return null;
			}
			IList selectedNodesIds = new ArrayList();
			// The column is looked up once and reused for every selected node.
			TreeListColumn treeListColumn = treeList.Columns[idFieldName];
			foreach (TreeListNode node in selections)
			{
				string id = node[treeListColumn].ToString();
				selectedNodesIds.Add(id);
			}
			return selectedNodesIds;
		}
	}
}
