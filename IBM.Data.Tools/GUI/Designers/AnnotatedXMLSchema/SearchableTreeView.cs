using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// The tree of the mapping designer's schema (MappingXSD): a tree view with a find dialog
	/// (ISearchable) that selects the nodes whose text holds the searched text, in document order
	/// from the selected node; it reports its scrolling (OnScroll), so the diagram's links follow
	/// their nodes, and its painting can be switched off while the diagram repaints.
	/// </summary>
	public class SearchableTreeView : TreeView, ISearchable
	{
		public delegate void ScrollEventHandler(object sender, EventArgs e);
		public event ScrollEventHandler OnScroll;

		private const int WM_HSCROLL = 0x114;
		private const int WM_VSCROLL = 0x115;

		private FindDialog m_findDialog;
		private TreeNode m_firstMatch;
		private bool m_painting = true;

		public SearchableTreeView()
		{
			m_findDialog = new FindDialog();
			m_findDialog.Search += new SearchEventHandler(this.findDialog_Search);
		}

		public FindDialog FindDialog
		{
			get { return m_findDialog; }
		}

		/// <summary>
		/// False stops the tree's painting, true starts it again.
		/// </summary>
		public void ControlPaint(bool paint)
		{
			if (paint == m_painting)
				return;
			m_painting = paint;
			if (paint)
				this.EndUpdate();
			else
				this.BeginUpdate();
		}

		public void findToolStripMenuItem_Click(object sender, EventArgs e)
		{
			m_findDialog.Show(this.SelectedNode == null ? "" : this.SelectedNode.Text, false, true);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WM_VSCROLL || m.Msg == WM_HSCROLL)
				raiseScroll();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			raiseScroll();
		}

		private void raiseScroll()
		{
			if (OnScroll != null)
				OnScroll(this, EventArgs.Empty);
		}

		private static void addInOrder(TreeNodeCollection nodes, List<TreeNode> list)
		{
			foreach (TreeNode node in nodes)
			{
				list.Add(node);
				addInOrder(node.Nodes, list);
			}
		}

		/// <summary>
		/// Selects the next node after the selected one (wrapping round) whose text holds the
		/// searched text; the series finishes when it comes back to its first match.
		/// </summary>
		private void findDialog_Search(object sender, SearchEventArgs e)
		{
			if (m_findDialog.SearchMode == FindDialog.SearchModes.NewSearch)
				m_firstMatch = null;
			List<TreeNode> nodes = new List<TreeNode>();
			addInOrder(this.Nodes, nodes);
			StringComparison comparison = e.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			int start = this.SelectedNode == null ? -1 : nodes.IndexOf(this.SelectedNode);
			TreeNode found = null;
			for (int i = 1; i <= nodes.Count; i++)
			{
				TreeNode node = nodes[(start + i + nodes.Count) % nodes.Count];
				if (node.Text.IndexOf(e.SearchText, comparison) >= 0)
				{
					found = node;
					break;
				}
			}
			if (found == null)
			{
				m_findDialog.SearchMode = FindDialog.SearchModes.SearchFailed;
				return;
			}
			this.SelectedNode = found;
			if (m_firstMatch == null)
			{
				m_firstMatch = found;
				m_findDialog.SearchMode = FindDialog.SearchModes.SearchFound;
			}
			else if (found == m_firstMatch)
				m_findDialog.SearchMode = FindDialog.SearchModes.SearchFinished;
			else
				m_findDialog.SearchMode = FindDialog.SearchModes.SearchFound;
		}
	}
}
