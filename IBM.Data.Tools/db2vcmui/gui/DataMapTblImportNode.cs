/*
 * Table node that moves its unselected column children in one step by handing each one to the
 * column node's own move logic.
 */
using System.Collections;
using System.Windows.Forms;
namespace IBM.Data.Tools.db2vcmui.gui
{
	internal class DataMapTblImportNode : DataMapImportNode
    {
		public DataMapTblImportNode(object to, string text) : base(to, text)
		{
			ImageIndex = TABLE_ICON;
			SelectedImageIndex = ImageIndex;
		}

		public override void MoveAndAppend (TreeView root, ArrayList list, bool remove, string schemaName)
        {
			// Children are gathered first because removing them inside the foreach over Nodes
			// would change the collection being enumerated.
			ArrayList toMove = new ArrayList();
			foreach (DataMapImportNode dmiNode in Nodes)
            {
				DataMapColumnObject dmco = (DataMapColumnObject)dmiNode.Object;
				if (!dmco.Selected)
                {
					DataMapTableObject dmt = dmco.ParentTable;
					// Each column that is moved adds one to its parent table's selected-column
					// count.
					dmt.NumSelectedColumns++;
					toMove.Add(dmiNode);
				}
			}
			foreach (DataMapImportNode dmi in toMove)
            {
				if (remove)
                {
					dmi.Remove();
				}
				dmi.AddRemoveTheObject(list, remove, schemaName, root);
			}
		}
	}
}
