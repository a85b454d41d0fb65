/*
 * Keeps a multi-node selection on a TreeView by painting nodes with the system highlight colors
 * and tracking them in m_selNodes, and SelectNode and DeselectNode keep the colors and the list in
 * step. A left or right mouse press on a node goes through HighLight, which clears every other
 * node unless the Control flag is set and then marks the pressed node. It then raises
 * BeforeSelNodeChanged with the node as Proposed. Key handlers maintain the Control flag. Entering
 * the control raises the same event for the current node, or for the first root when none is
 * selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// Summary description for IBMVSMultiSelectionTreeView.
	
	public class IBMVSMultiSelectionTreeView : System.Windows.Forms.TreeView
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Nodes currently painted as selected; SelectNode adds a node only when absent, so the
		/// list holds no duplicates.
		/// </summary>
		private System.Collections.ArrayList m_selNodes = new System.Collections.ArrayList();
		private EventHandler ew;
		/// <summary>
		/// Set by KeyDown only when the key is Control; any other key down or any key up clears it.
		/// HighLight reads it to keep earlier selections.
		/// </summary>
		private bool m_contrlKeyIsDown;

		public event EventHandler BeforeSelNodeChanged
		{
			add
			{
				EventHandler handler = ew;
				EventHandler oldHandler;
				// Compare-and-swap loop: it stores the combined delegate only if ew still holds
				// the value read, and otherwise retries with the newer value so concurrent add or
				// remove calls lose no handler.
				do
				{
					oldHandler = handler;
					EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                    handler=Interlocked.CompareExchange(ref ew,newHandler,oldHandler);
				}
                while (!object.ReferenceEquals(handler, oldHandler));

			}

            remove
            {						
                EventHandler handler = ew;
                EventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                    handler=Interlocked.CompareExchange(ref ew,newHandler,oldHandler);
                }
                while (!object.ReferenceEquals(handler, oldHandler));                
            }
		}
		public IBMVSMultiSelectionTreeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		 
		private void InitializeComponent()
		{
			this.HideSelection = true;
			this.KeyDown +=new KeyEventHandler(IBMVSMultiSelectionTreeView_KeyDown);
			this.KeyUp +=new KeyEventHandler(IBMVSMultiSelectionTreeView_KeyUp);
			this.Enter +=new EventHandler(IBMVSMultiSelectionTreeView_Enter);
			this.MouseDown +=new MouseEventHandler(IBMVSMultiSelectionTreeView_MouseDown);
		}
		#endregion

		private void IBMVSMultiSelectionTreeView_MouseDown(object sender, MouseEventArgs e)
		{ 
			if(e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				Point pnt= new System.Drawing.Point(e.X,e.Y);
				TreeNode tempNode = GetNodeAt(pnt);

				if(tempNode != null)
				{
					HighLight(tempNode);
                    executeTheOnBeforeSelect(tempNode);
				}
			}			

		}

		private void HighLight(TreeNode selectedNode)
		{
			// Pre-order walk: first child, else next sibling, else the next sibling of the nearest
			// ancestor that has one. For root A with children A1 and A2 plus root B, the order is
			// A, A1, A2, B.
			TreeNode tempNode=Nodes[0];
			while(tempNode != null)
			{
				// With Control held, nothing is deselected, so the pressed node is added to the
				// existing selection.
				if(tempNode != selectedNode && !m_contrlKeyIsDown)	
				{
					DeselectNode(tempNode,false);
				}
				if(tempNode.Nodes.Count>0)
					tempNode=tempNode.Nodes[0];
				else if (tempNode.NextNode != null)
					tempNode = tempNode.NextNode;
				else
					tempNode = NextNodeAfterSubtree(tempNode);
			}
			SelectNode(selectedNode, false);
			return;
		}

		private static TreeNode NextNodeAfterSubtree(TreeNode node)
		{
			// Climbs until an ancestor has a next sibling; past the top level it yields null,
			// which ends the callers' walks.
			TreeNode parent = node.Parent;
			while (parent != null && parent.NextNode == null)
				parent = parent.Parent;
			return parent != null ? parent.NextNode : null;
		}

		private void executeTheOnBeforeSelect(TreeNode selectedNode) 
        {            
			IBMVSMSelTreeCancelEventArgs ibmvMSelTreeCancelEventArgs = new IBMVSMSelTreeCancelEventArgs();
			// Handlers get only Proposed; Current stays null.
			ibmvMSelTreeCancelEventArgs.Proposed = selectedNode;
			if(ew!=null)
				ew(this, ibmvMSelTreeCancelEventArgs);				
		}
		
		private void IBMVSMultiSelectionTreeView_Enter(object sender, EventArgs e)
		{
			if(SelectedNode != null)
			{
				// The setter marks this node without clearing others, unlike the HighLight path
				// below.
				SelNode = SelectedNode;
				executeTheOnBeforeSelect(SelectedNode);				
			}
			else if(Nodes != null && Nodes.Count != 0)
			{
				SelectedNode=Nodes[0];
				HighLight(SelectedNode);
				executeTheOnBeforeSelect(SelectedNode);
			}
			else
				SelectNode(null,false);

		}

		public ArrayList SelNodes
		{
			get
			{
				return m_selNodes;
			}
		}

		/// <summary>
		/// The getter returns the TreeView's own single SelectedNode, not the multi-selection held
		/// in SelNodes.
		/// </summary>
		public TreeNode SelNode
		{
			get
			{
				return SelectedNode;
			}
			set
			{
				SelectedNode = value;
				SelectNode(value, false);
			}
		}

		public void ClearSelNodes()
		{
			m_selNodes.Clear();
			// The list is emptied first; the walk then repaints any node whose BackColor equals
			// the highlight color, so the work is driven by color rather than by the list.
			if(Nodes == null || Nodes.Count==0)
				return;
			TreeNode tempNode = Nodes[0];
			while (tempNode != null)
			{
				if(tempNode.BackColor==SystemColors.Highlight)
				{
					DeselectNode(tempNode, false);
				}
				if (tempNode.Nodes.Count > 0)
					tempNode = tempNode.Nodes[0];
				else if (tempNode.NextNode != null)
					tempNode = tempNode.NextNode;
				else
					tempNode = NextNodeAfterSubtree(tempNode);
			}

		}

		public void DeselectNode(TreeNode node, bool select)
		{
			if (node == null)
				return;
			// Restores the tree's own colors and drops the node from the list; a null node is
			// ignored.
			node.BackColor = this.BackColor;
			node.ForeColor = this.ForeColor;
			if(m_selNodes.Contains(node))
				m_selNodes.Remove(node);

		}
    
		public void SelectNode(TreeNode node, bool select)
		{
			if (node == null)
				return;
			node.BackColor = SystemColors.Highlight;
			node.ForeColor = SystemColors.HighlightText;
			if(!m_selNodes.Contains(node))
				m_selNodes.Add(node);
		}

		private void IBMVSMultiSelectionTreeView_KeyDown(object sender, KeyEventArgs e)
		{
			// Pressing Ctrl alone reports ControlKey as KeyCode; Keys.Control is the modifier
			// flag.
			if(e.KeyCode == Keys.ControlKey ||  e.KeyCode == Keys.Control)
			{
				m_contrlKeyIsDown = true;
			}
			else
				m_contrlKeyIsDown = false;
		}

		private void IBMVSMultiSelectionTreeView_KeyUp(object sender, KeyEventArgs e)
		{
			m_contrlKeyIsDown = false;
		}
    }

	/// <summary>
	/// Summary description for IBMVSMSelTreeCancelEventArgs.
	/// </summary>
	public class IBMVSMSelTreeCancelEventArgs : System.ComponentModel.CancelEventArgs
	{
	
		public object Current;
		public object Proposed;
	}
}
