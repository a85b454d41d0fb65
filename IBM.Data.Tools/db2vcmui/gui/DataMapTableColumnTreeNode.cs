namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// A column of a table mapping in the mapping tree, under its table's node. Edits of the node go
	/// to its DataMapColumnObject; adding, removing and moving work on its table's column list.
	/// </summary>
	public class DataMapTableColumnTreeNode : DataTblTreeNode
	{
		public DataMapTableColumnTreeNode(DataMapColumnObject col, string nodeText, DB2VSTblMappingWidgetManager manager) : base(col, nodeText, manager)
		{
			ImageIndex = COLUMN_NODE;
			SelectedImageIndex = COLUMN_NODE;
			NodeType = DataTblTreeNodeType.COLUMN;
		}

		private DataMapColumnObject Column
		{
			get { return (DataMapColumnObject)Object; }
		}

		private DataTblTreeNode TableNode
		{
			get { return Parent as DataTblTreeNode; }
		}

		public override bool IsColAlreadyInTheList(DataMapColumnObject o)
		{
			return TableNode != null && TableNode.IsColAlreadyInTheList(o);
		}

		public override DataMapTableObject GetTheTableMappingObject()
		{
			return Column.ParentTable;
		}

		/// <summary>
		/// A column's name is its target (DataSet) name.
		/// </summary>
		public override bool UpdateTheName(string name)
		{
			Column.Name = name;
			Column.TargetName = name;
			if (Manager != null)
			{
				Manager.m_ignoreSelectedIndexChange = true;
				Manager.TargetNameTextField.Text = name;
				Manager.m_ignoreSelectedIndexChange = false;
			}
			return true;
		}

		public override void UpdateTheSourceColumn(string colName)
		{
			Column.SourceName = colName;
		}

		public override void UpdateTheTableName(string name)
		{
			if (TableNode != null)
				TableNode.UpdateTheTableName(name);
		}

		public override void UpdateTheSourceTblName(string name)
		{
			if (TableNode != null)
				TableNode.UpdateTheSourceTblName(name);
		}

		/// <summary>
		/// Shows the column and its table in the manager's fields.
		/// </summary>
		public override void DisplayData(ref DataMapColumnObject col, ref DataMapTableObject tbl)
		{
			col = Column;
			tbl = col.ParentTable;
			if (Manager == null)
				return;

			Manager.m_ignoreSelectedIndexChange = true;
			Manager.ImagePanelLabel.Visible = false;
			Manager.ImagePanel.Visible = false;
			Manager.DataTblMappingGroupBox.Visible = true;
			SetColumnWidgetsVisibility(true);
			if (tbl != null)
			{
				Manager.SourceTableTextField.Text = tbl.SourceTableName;
				Manager.TblNameTextField.Text = tbl.TableName;
			}
			Manager.SrcColTextField.Text = col.SourceName;
			Manager.TargetNameTextField.Text = col.TargetName;
			Manager.NullableCheckBox.Checked = col.Nullable;
			if (col.DType != null)
				Manager.ibmdB2DataTypeWidget1.IBMDB2DataTypeDBTypeObject = col.DType;
			Manager.m_ignoreSelectedIndexChange = false;
		}

		/// <summary>
		/// Takes the column out of its table and the tree, and selects a neighbour.
		/// </summary>
		public override void RemoveTheNode()
		{
			System.Windows.Forms.TreeNode selectedNode = NextNode;
			if (selectedNode == null)
				selectedNode = PrevNode;
			if (selectedNode == null)
				selectedNode = Parent;
			if (Column.ParentTable != null)
				Column.ParentTable.ListOfColumns.Remove(Column);
			System.Windows.Forms.TreeView tree = TreeView;
			Remove();
			if (selectedNode != null && tree != null)
				tree.SelectedNode = selectedNode;
		}

		/// <summary>
		/// A new column goes into the column's table.
		/// </summary>
		public override DataTblTreeNode AddTheNode(string name, UIDataMappingObject obj)
		{
			return (TableNode == null) ? null : TableNode.AddTheNode(obj);
		}

		public override DataTblTreeNode AddTheNode(UIDataMappingObject obj)
		{
			return (TableNode == null) ? null : TableNode.AddTheNode(obj);
		}

		public override void MoveUp()
		{
			Move(-1);
		}

		public override void MoveDown()
		{
			Move(1);
		}

		/// <summary>
		/// Moves the column one place within its table, in the tree and in the column list alike.
		/// </summary>
		private void Move(int offset)
		{
			System.Windows.Forms.TreeNode parent = Parent;
			if (parent == null)
				return;
			int index = Index;
			int newIndex = index + offset;
			if (newIndex < 0 || newIndex >= parent.Nodes.Count)
				return;
			System.Windows.Forms.TreeView tree = TreeView;
			if (Column.ParentTable != null)
			{
				System.Collections.IList columns = Column.ParentTable.ListOfColumns;
				columns.Remove(Column);
				columns.Insert(System.Math.Min(newIndex, columns.Count), Column);
			}
			parent.Nodes.RemoveAt(index);
			parent.Nodes.Insert(newIndex, this);
			if (tree != null)
				tree.SelectedNode = this;
		}
	}
}
