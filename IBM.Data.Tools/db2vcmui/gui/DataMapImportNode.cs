/*
 * Base tree node that links a data-mapping object and its UI node both ways through UINode. It
 * also provides no-op move hooks for the table and column node subclasses.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.gui
{
    internal class DataMapImportNode : TreeNode
	{	
		/// <summary>
		/// Image list indexes for table and column icons.
		/// </summary>
		public const int TABLE_ICON = 0;
        public const int COL_ICON = 1;

		public bool Selected;
		public object Object;
		public DataMapImportNode(object o, String text) : base(text)
		{
            // The object must be a UIDataMappingObject; any other type makes the cast throw.
            UIDataMappingObject ddo = (UIDataMappingObject)o;
			ddo.UINode = this;
			Object = o;
			ImageIndex = TABLE_ICON;
			SelectedImageIndex = ImageIndex;
		}

		public virtual void AddRemoveTheObject (ArrayList list, bool remove, String schemaName, TreeView root)
		{

		}

		public virtual void MoveAndAppend (TreeView root, ArrayList list, bool remove, String schemaName)
		{

		}
	}
}
