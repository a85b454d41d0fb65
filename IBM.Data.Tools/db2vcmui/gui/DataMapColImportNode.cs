/*
 * Tree node for one data-mapping column that copies its column into a target tree, or takes it
 * back out. When the column is added, it also goes into a shared selection list, and the source
 * node turns bold. When it is removed, the column leaves the list and its source node turns
 * regular again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.gui
{
	internal class DataMapColImportNode : DataMapImportNode
	{
		public DataMapColImportNode(object co, String text) : base(co, text)
		{
			ImageIndex = COL_ICON;
			SelectedImageIndex = ImageIndex;
		}

		public override void MoveAndAppend (TreeView root, ArrayList list, bool remove, string schemaName)
		{
			// In remove mode the node first leaves its current tree, then the object bookkeeping
			// runs.
			if (remove)
                Remove();

			AddRemoveTheObject(list, remove, schemaName, root);
		}

		public override void AddRemoveTheObject (ArrayList list, bool remove, string schemaName, TreeView root)
		{
			DataMapColumnObject ddco = (DataMapColumnObject) Object;
            DataMapColImportNode newNode;
            if (!remove)
            {
                if (!list.Contains(Object))
                    list.Add(Object);

                // The new node's base constructor points ddco.UINode at the copy.
                newNode = new DataMapColImportNode(Object, ddco.FullName);
                newNode.NodeFont = new Font(TreeView.Font, FontStyle.Regular);
                root.Nodes.Add(newNode);
                newNode.Text = ddco.FullName;
				ddco.Selected = true;
                NodeFont = new Font(TreeView.Font, FontStyle.Bold);
                // Points UINode back at the source node, so a later removal can unbold and select
                // it.
                ddco.UINode = this;
            }
            else
            {
                if (list.Contains(Object))
                    list.Remove(Object);

                DataMapTableObject nt = ddco.ParentTable;
                // The source node is restyled only when the column's table belongs to the given
                // schema.
                if (nt.SchemaName.Equals(schemaName))
                {
                    ddco.UINode.NodeFont = new Font(ddco.UINode.TreeView.Font, FontStyle.Regular);
                    root.SelectedNode = ddco.UINode;
                }
                ddco.Selected = false;
            }
		}

	}
}
