/*
 * Edits a table's relational indexes through a keys list grid, a property panel and a column
 * selector for the current index. Each grid row keeps its own TableIndexProperties in the row's
 * UserData, while the panel shows a separate object whose values are copied in and out. FromObject
 * fills the grid only after the view has been activated or a script has run, and it keeps a clone
 * of the table as a baseline. Loaded rows are NONE and read-only, and added rows are CREATE.
 * Removing a loaded row marks its baseline entry DROP, setObjectIndexes writes drops, grid rows
 * and non-relational indexes back to the table, and CleanupAfterSave turns the saved state into
 * the new baseline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.GUI.Designers.Table
{
	/// <summary>
	/// The table designer's index view (view 2, named by TableDesigner): the relational indexes of
	/// the table in a list, the selected index's properties (TableIndexProperties) and its columns
	/// with their order. It works as TableXMLIndexView does for the XML indexes: loaded indexes
	/// are NONE, new rows CREATE, removed loaded indexes DROP on the baseline copy.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	public class TableIndexView : IBMVSDesignerView
	{
		/// <summary>
		/// The index type text of relational indexes in the model (ColumnsCore.SetIndexesXml).
		/// </summary>
		private const string RELATIONAL_INDEX = "Relational Index";

		/// <summary>
		/// Grid of indexes plus property panel; grid row 0 is the header, so grid row N matches
		/// DataTable row N-1.
		/// </summary>
		private IBM.Data.Tools.Widgets.KeysListWidget keysListWidget1;
		/// <summary>
		/// Available and selected column grids for the index on the current row.
		/// </summary>
		private IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget columnsSelectorWidget1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Rebuilt from scratch by setObjectIndexes and CleanupAfterSave, then assigned to the
		/// table.
		/// </summary>
		private List<IIndex> indexList;
		/// <summary>
		/// True while FromObject adds loaded rows, so updateProperty returns at once for rows that
		/// are only partly set up.
		/// </summary>
		private bool skipUpdateProp;
		/// <summary>
		/// Stays null unless the input object's parent is a DataConn with a live connection; it is
		/// handed to every properties object.
		/// </summary>
		private ListBox m_schemaList;
		/// <summary>
		/// Clone taken on the first load in FromObject. Removals mark DROP here, so a removal made
		/// before that load marks nothing.
		/// </summary>
		private IBM.Data.Tools.BravoZa.Table existingTable;

		public TableIndexView() : base()
		{
			InitializeComponent();
			this.XMLManagerRootTagName = "INDEX_VIEW_ROOT";
			// The column selector starts expanded, unlike the designer default set in
			// InitializeComponent.
			columnsSelectorWidget1.ExpandInitially = true;
		}

		protected override void InitializeTheMasterDomModel(string xPath)
		{
		}

		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			keysListWidget1.Initialize(this, null);
			DataTable gridDefn = new DataTable();
			// The "&" mnemonic markers are removed from the localized headers; the two columns
			// match the two cells built by getDataForGridRow.
			gridDefn.Columns.Add(CNLS.loadString("INDEX_LIST_NAME").Replace("&", ""), typeof(string));
			gridDefn.Columns.Add(CNLS.loadString("KEYS_LIST_INDEX_COLUMNS").Replace("&", ""), typeof(string));
			keysListWidget1.SetGridColumnsDefinition(gridDefn);
			// Panel edits go to updateGrid, row changes to updateProperty, and adds and removes to
			// the row handlers below.
			keysListWidget1.OnUpdateGridHandler += new IBM.Data.Tools.Widgets.KeysListWidget.UpdateGridEventHandler(this.updateGrid);
			keysListWidget1.OnUpdatePropertyHandler += new IBM.Data.Tools.Widgets.KeysListWidget.UpdatePropertyEventHandler(this.updateProperty);
			keysListWidget1.OnAddGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.AddGridRowEventHandler(this.addRow);
			// RemoveGridRowMethod runs before the row is gone and AfterRemoveGridRowMethod runs
			// after it.
			keysListWidget1.OnRemoveGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.RemoveGridRowEventHandler(this.RemoveGridRowMethod);
			keysListWidget1.OnAfterRemoveGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.AfterRemoveGridRowEventHandler(this.AfterRemoveGridRowMethod);
			keysListWidget1.gridKeys.Grid.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.m_Flex1_ValidateEdit);

			columnsSelectorWidget1.Initialize(this, null);
			// The order column is shown because each index column carries its order in the third
			// column of newColumnsList.
			columnsSelectorWidget1.ShowOrderColumn(true);
			columnsSelectorWidget1.DefineAvailableGridColumns();
			// All four selector buttons route to one handler, which copies the selected grid into
			// the current index.
			columnsSelectorWidget1.ButtonAddClicked += new IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget.AddEventHandler(this.updatePropertyFromColumnList);
			columnsSelectorWidget1.ButtonRemoveClicked += new IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget.RemoveEventHandler(this.updatePropertyFromColumnList);
			columnsSelectorWidget1.MoveUpButtonClicked += new IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget.MoveUpEventHandler(this.updatePropertyFromColumnList);
			columnsSelectorWidget1.MoveDownButtonClicked += new IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget.MoveDownEventHandler(this.updatePropertyFromColumnList);

			DataConn dataConnObj = null;
			// Without an input object or a DataConn parent, m_schemaList stays null.
			if (ParentDesigner.InputObject != null)
				dataConnObj = ParentDesigner.InputObject.Parent as DataConn;
			if (dataConnObj != null && dataConnObj.VsConnInst != null)
			{
				ArrayList schemaList;
				UIUtilities.GetListOfSchemas(dataConnObj, out schemaList);
				m_schemaList = new ListBox();
				if (schemaList != null)
				{
					foreach (object schema in schemaList)
						m_schemaList.Items.Add(schema);
				}
			}
			// Loading waits for activation; see activateIndexView.
			this.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.TableIndexView_OnActivateHandler);
			ToolbarActivateImage = DB2DesignerGraphics.GetIndexesViewImage();
		}

		public override void NLSize()
		{
			keysListWidget1.GridDescription = CNLS.loadString("TABLE_INDEX_VIEW_GRIDTITLE");
			keysListWidget1.PropertiesDescription = CNLS.loadString("TABLE_INDEX_VIEW_PROPTITLE");
			columnsSelectorWidget1.TitleCaption = CNLS.loadString("KEYS_LIST_INDEX_COLUMNS");
			columnsSelectorWidget1.NLSize();
			DesignerTitle = CNLS.loadString("TABLE_INDEX_VIEW_TITLE");
		}

		public override void Accesselize()
		{
			keysListWidget1.Accesselize();
			columnsSelectorWidget1.Accesselize();
			this.keysListWidget1.AccessibleName = keysListWidget1.TitleCaption;
			this.keysListWidget1.AccessibleDescription = keysListWidget1.TitleCaption;
		}

		protected override void PostInitialize()
		{
			Collapse(keysListWidget1, false);
			this.F1HelpKeyword = "vs.ibmdb.dsgnr.indexes";
		}

		public override void ToXML()
		{
		}

		public override void FromXML()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.keysListWidget1 = new IBM.Data.Tools.Widgets.KeysListWidget();
			this.columnsSelectorWidget1 = new IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget();
			this.SuspendLayout();
			//
			// keysListWidget1
			//
			this.keysListWidget1.ExpandInitially = false;
			this.keysListWidget1.GridDescription = "Enter the description for the list";
			this.keysListWidget1.Location = new System.Drawing.Point(0, 4);
			this.keysListWidget1.Name = "keysListWidget1";
			this.keysListWidget1.PropertiesDescription = "Editing properties";
			this.keysListWidget1.Sectionlize = false;
			this.keysListWidget1.Size = new System.Drawing.Size(652, 280);
			this.keysListWidget1.TabIndex = 0;
			this.keysListWidget1.XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";
			//
			// columnsSelectorWidget1
			//
			this.columnsSelectorWidget1.ExpandInitially = false;
			this.columnsSelectorWidget1.Location = new System.Drawing.Point(3, 290);
			this.columnsSelectorWidget1.Name = "columnsSelectorWidget1";
			this.columnsSelectorWidget1.Sectionlize = true;
			this.columnsSelectorWidget1.Size = new System.Drawing.Size(652, 200);
			this.columnsSelectorWidget1.TabIndex = 1;
			this.columnsSelectorWidget1.XMLManagerRootTagName = "COLUMNS_SELECTOR";
			//
			// TableIndexView
			//
			this.Controls.Add(this.keysListWidget1);
			this.Controls.Add(this.columnsSelectorWidget1);
			this.Name = "TableIndexView";
			this.Size = new System.Drawing.Size(672, 520);
			this.ResumeLayout(false);
		}

		#region Grid and properties

		/// <summary>
		/// System-generated indexes (those of the primary key) are not edited in place.
		/// </summary>
		private void m_Flex1_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
		{
			// e.Row is a grid row including the header; rows without a properties object are left
			// editable.
			TableIndexProperties kp = keysListWidget1.gridKeys.UserData(e.Row) as TableIndexProperties;
			if (kp != null && kp.SystemGenerated)
				e.Cancel = true;
		}

		private object[] getDataForGridRow(TableIndexProperties kp)
		{
			object[] arr = new object[2];
			// An unnamed index gets a localized prefix plus the grid row count including the
			// header. With a header and two rows, addRow names the new third row prefix + "3". The
			// name is stored on kp, so it sticks.
			if (kp.Name == null)
				kp.Name = CNLS.loadString("KEYS_LIST_INDEX") + keysListWidget1.gridKeys.Rows.ToString();
			arr[0] = kp.Name;
			arr[1] = kp.Columns;
			return arr;
		}

		/// <summary>
		/// The property panel's edits go back into the row's own properties object and the row.
		/// </summary>
		private void updateGrid(object sender, EventArgs e)
		{
			// Only the header exists, so there is no row to update.
			if (keysListWidget1.gridKeys.Rows <= 1)
				return;
			TableIndexProperties kp = keysListWidget1.propertyKeys.PropertyClass as TableIndexProperties;
			int index = keysListWidget1.gridCurIndex;
			TableIndexProperties rowProp = keysListWidget1.gridKeys.UserData(index) as TableIndexProperties;
			if (kp == null || rowProp == null)
				return;
			// The panel object is shared by all rows, so its values are copied into the row's own
			// object rather than stored in the row.
			rowProp.SetTableIndexProperties(kp);
			rowProp.Comment = kp.Comment;
			rowProp.Cluster = kp.Cluster;
			rowProp.AllowReverseScan = kp.AllowReverseScan;
			// gridCurIndex counts the header, so the DataTable row is one less.
			keysListWidget1.gridKeys.DataSource.Rows[index - 1].ItemArray = getDataForGridRow(rowProp);
		}

		/// <summary>
		/// Shows the current row's index in the property panel and its columns in the selector;
		/// loaded indexes (NONE) are read-only.
		/// </summary>
		private void updateProperty(object sender, EventArgs e)
		{
			// Skipped while FromObject is adding rows, or when only the header exists.
			if (skipUpdateProp || keysListWidget1.gridKeys.Rows <= 1)
				return;
			TableIndexProperties kp = keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row) as TableIndexProperties;
			if (kp == null)
				return;
			TableIndexProperties panel = keysListWidget1.propertyKeys.PropertyClass as TableIndexProperties;
			if (panel == null)
			{
				// The panel object is created once and reused; each selection copies the row's
				// values into it.
				panel = new TableIndexProperties();
				keysListWidget1.propertyKeys.PropertyClass = panel;
			}
			panel.SchemaList = m_schemaList;
			panel.SetTableIndexProperties(kp);
			panel.Comment = kp.Comment;
			panel.Cluster = kp.Cluster;
			panel.AllowReverseScan = kp.AllowReverseScan;
			panel.ActionFlag = kp.ActionFlag;
			// NONE marks an index loaded from the model; such indexes are shown but not edited.
			// CREATE rows stay editable.
			bool readOnly = kp.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE;
			keysListWidget1.propertyKeys.Enabled = !readOnly;
			// System-generated indexes, such as the primary key's, cannot be removed.
			keysListWidget1.btnRemove.Enabled = !kp.SystemGenerated;
			keysListWidget1.propertyKeys.RefreshProperty();
			// The columns are shown before the selector's enabled state is set, so a read-only
			// index still lists its columns.
			showColumns(kp);
			columnsSelectorWidget1.Enabled = !readOnly;
		}

		/// <summary>
		/// The available grid holds the table's columns less the index's own; the selected grid
		/// the index's columns with their order.
		/// </summary>
		private void showColumns(TableIndexProperties kp)
		{
			DataTable selected = kp.ColumnsList;
			if (selected == null)
			{
				// An index without a column list gets an empty one stored on it, so later selector
				// edits have a table to land in.
				selected = newColumnsList();
				kp.ColumnsList = selected;
			}
			DataTable available = getAvailableColumns();
			if (available != null)
			{
				// The loop walks backwards so RemoveAt does not shift rows not yet visited. Names
				// are compared case-sensitively. For example, table columns A, B, C and index
				// column B leave A and C available.
				for (int i = available.Rows.Count - 1; i >= 0; i--)
				{
					foreach (DataRow row in selected.Rows)
					{
						if (string.Compare(row[0].ToString(), available.Rows[i][0].ToString(), false) == 0)
						{
							available.Rows.RemoveAt(i);
							break;
						}
					}
				}
				// When the input is not a table, the available grid keeps its previous contents.
				columnsSelectorWidget1.gridAvailableColumns.DataSource = available;
			}
			columnsSelectorWidget1.gridSelectedColumns.DataSource = selected;
		}

		private static DataTable newColumnsList()
		{
			DataTable dt = new DataTable();
			// Columns are name, data type and order; showColumns matches on column 0.
			dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_NAME"), typeof(string));
			dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_DATATYPE"), typeof(string));
			dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_ORDER"), typeof(string));
			return dt;
		}

		/// <summary>
		/// The input table's columns (name, data type); null when the input is no table.
		/// </summary>
		private DataTable getAvailableColumns()
		{
			IBM.Data.Tools.BravoZa.Table tbl = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
			if (tbl == null)
				return null;
			DataTable table = new DataTable();
			table.Columns.Add(CNLS.loadString("COL_SEL_WGT_NAME"), typeof(string));
			table.Columns.Add(CNLS.loadString("COL_SEL_WGT_DATATYPE"), typeof(string));
			// ListOfColumns is a SortedList, so the rows come in key order.
			SortedList cols = tbl.ListOfColumns;
			if (cols == null)
				return table;
			foreach (object key in cols.Keys)
			{
				TableColumn col = cols[key] as TableColumn;
				// Entries that are not TableColumn are skipped.
				if (col != null)
					table.Rows.Add(new object[] { col.Name, col.DataType });
			}
			return table;
		}

		/// <summary>
		/// The selector's selected grid becomes the current index's column list.
		/// </summary>
		private void updatePropertyFromColumnList(object sender, IBM.Data.Tools.Widgets.GridControlWidget e)
		{
			if (keysListWidget1.gridKeys.Rows <= 1)
				return;
			TableIndexProperties kp = keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex) as TableIndexProperties;
			if (kp == null)
				return;
			// The row's Columns cell and the panel are refreshed from the new list, so both show
			// the change.
			kp.ColumnsList = columnsSelectorWidget1.gridSelectedColumns.DataSource;
			keysListWidget1.gridKeys.DataSource.Rows[keysListWidget1.gridCurIndex - 1].ItemArray = getDataForGridRow(kp);
			TableIndexProperties panel = keysListWidget1.propertyKeys.PropertyClass as TableIndexProperties;
			if (panel != null)
			{
				panel.ColumnsList = kp.ColumnsList;
				keysListWidget1.propertyKeys.RefreshProperty();
			}
		}

		/// <summary>
		/// New rows are CREATE, so saving creates them.
		/// </summary>
		private void addRow()
		{
			TableIndexProperties kp = new TableIndexProperties();
			kp.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.CREATE;
			kp.SchemaList = m_schemaList;
			IBM.Data.Tools.BravoZa.Table tbl = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
			// A new index's owner defaults to the table's schema.
			if (tbl != null)
				kp.Owner = tbl.SchemaName;
			kp.ColumnsList = newColumnsList();
			keysListWidget1.gridKeys.AddRow(getDataForGridRow(kp));
			// After AddRow the new row is the last one, at grid index Rows - 1.
			keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Rows - 1, kp);
			updateProperty(this, EventArgs.Empty);
		}

		/// <summary>
		/// Runs before the row goes: a loaded index (NONE) on the baseline copy becomes DROP.
		/// </summary>
		private void RemoveGridRowMethod()
		{
			TableIndexProperties kp = keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row) as TableIndexProperties;
			// This runs while Row still points at the row being removed. Without a baseline or its
			// index list, nothing is marked.
			if (kp == null || existingTable == null || existingTable.ListOfIndexes == null)
				return;
			foreach (Index idx in existingTable.ListOfIndexes)
			{
				// The match is on owner and name. Only a loaded (NONE) entry becomes DROP; a
				// CREATE row has no baseline entry and simply disappears.
				if (idx.Owner == kp.Owner && idx.Name == kp.Name &&
					idx.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE.ToString())
				{
					idx.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.DROP.ToString();
					break;
				}
			}
		}

		private void AfterRemoveGridRowMethod()
		{
			if (keysListWidget1.gridKeys.Rows <= 1)
			{
				// Once the last row is gone, the selected grid is emptied so the removed index's
				// columns no longer show.
				columnsSelectorWidget1.gridSelectedColumns.DataSource = newColumnsList();
				return;
			}
			updateProperty(this, EventArgs.Empty);
		}

		#endregion

		#region Model

		private static bool isRelational(Index idx)
		{
			// A null type counts as relational; the comparison ignores case, so "relational index"
			// matches too.
			return idx.IndexType == null || idx.IndexType.ToUpperInvariant() == RELATIONAL_INDEX.ToUpperInvariant();
		}

		public override void ToObject(Core obj)
		{
			setObjectIndexes(obj);
		}

		/// <summary>
		/// The table's index list becomes: the relational indexes dropped here, the grid's
		/// indexes, and the table's other (XML) indexes, which the XML index view owns.
		/// </summary>
		public void setObjectIndexes(Core obj)
		{
			IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
			// Without a table or an initialized grid, the table's list is left untouched.
			if (tbl == null || keysListWidget1.gridKeys.DataSource == null)
				return;
			indexList = new List<IIndex>();
			// Baseline drops go first, so the saved list still carries drops whose rows have left
			// the grid.
			if (existingTable != null && existingTable.ListOfIndexes != null)
			{
				foreach (Index idx in existingTable.ListOfIndexes)
				{
					if (isRelational(idx) && idx.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.DROP.ToString())
						indexList.Add(idx);
				}
			}
			// The loop runs from 1 to Count inclusive because grid row 0 is the header.
			for (int row = 1; row <= keysListWidget1.gridKeys.DataSource.Rows.Count; row++)
			{
				TableIndexProperties kp = keysListWidget1.gridKeys.UserData(row) as TableIndexProperties;
				if (kp != null)
					indexList.Add(indexFromProperties(tbl, kp, kp.ActionFlag.ToString()));
			}
			// Non-relational indexes are kept as they are; the grid supplies every relational one.
			// Contains stops the same instance from being added twice.
			if (tbl.ListOfIndexes != null)
			{
				foreach (Index idx in tbl.ListOfIndexes)
				{
					if (!isRelational(idx) && !indexList.Contains(idx))
						indexList.Add(idx);
				}
			}
			// This replaces the whole list, so anything not collected above leaves the model.
			tbl.ListOfIndexes = indexList;
		}

		private static Index indexFromProperties(IBM.Data.Tools.BravoZa.Table tbl, TableIndexProperties kp, string actionFlag)
		{
			Index idx = new Index();
			idx.TableName = tbl.Name;
			idx.TableSchemaName = tbl.SchemaName;
			idx.Name = kp.Name;
			idx.Owner = kp.Owner;
			// The owner is used as both the owner and the schema name of the index.
			idx.SchemaName = kp.Owner;
			idx.IndexType = RELATIONAL_INDEX;
			idx.Comment = kp.Comment;
			idx.IsUnique = kp.IsUnique;
			idx.Cluster = kp.Cluster;
			idx.AllowReverseScan = kp.AllowReverseScan;
			idx.PageSplit = kp.PageSplit;
			idx.PCTFREE = kp.PCTFREE;
			idx.MINPCTREE = kp.MINPCTREE;
			idx.LEVEL2PCTREE = kp.LEVEL2PCTREE;
			idx.ColumnsList = kp.ColumnsList;
			idx.SystemGenerated = kp.SystemGenerated;
			// An index named like the primary key is always flagged as system generated.
			if (tbl.Primary_Key != null && tbl.Primary_Key.Name != null && tbl.Primary_Key.Name.Equals(kp.Name))
				idx.SystemGenerated = true;
			idx.ActionFlag = actionFlag;
			return idx;
		}

		/// <summary>
		/// After a save every row counts as existing (NONE) and becomes the new baseline.
		/// </summary>
		public void CleanupAfterSave(IBM.Data.Tools.BravoZa.Table tbl)
		{
			if (tbl == null || keysListWidget1.gridKeys.DataSource == null)
				return;
			// Relational drops are not carried over, so after a save only the grid rows and the
			// non-dropped other indexes remain.
			indexList = new List<IIndex>();
			for (int row = 1; row <= keysListWidget1.gridKeys.DataSource.Rows.Count; row++)
			{
				TableIndexProperties kp = keysListWidget1.gridKeys.UserData(row) as TableIndexProperties;
				if (kp != null)
				{
					kp.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE;
					indexList.Add(indexFromProperties(tbl, kp, IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE.ToString()));
				}
			}
			if (tbl.ListOfIndexes != null)
			{
				foreach (Index idx in tbl.ListOfIndexes)
				{
					if (!isRelational(idx) && idx.ActionFlag != IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.DROP.ToString())
						indexList.Add(idx);
				}
			}
			tbl.ListOfIndexes = indexList;
			if (existingTable != null)
				existingTable.ListOfIndexes = new List<IIndex>(indexList);
			updateProperty(this, EventArgs.Empty);
		}

		/// <summary>
		/// Loads the relational indexes into the grid once the view has been activated (or a
		/// script has run); a grid already filled is only reset to NONE.
		/// </summary>
		public override void FromObject(Core obj)
		{
			TableDesigner designer = this.ParentDesigner as TableDesigner;
			// viewActivated[2] is this view's slot; see activateIndexView.
			if (designer == null || (!designer.viewActivated[2] && !designer.scriptExecuted))
				return;
			IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
			if (tbl == null)
				return;
			// A grid that is already filled is not reloaded, and existingTable is not cloned
			// again.
			if (keysListWidget1.gridKeys.Rows > 1)
			{
				for (int row = 1; row <= keysListWidget1.gridKeys.DataSource.Rows.Count; row++)
				{
					TableIndexProperties kp = keysListWidget1.gridKeys.UserData(row) as TableIndexProperties;
					if (kp != null)
						kp.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE;
				}
				return;
			}
			// The clone is taken before any rows are built and before the null-list check, so a
			// table without indexes still gets a baseline.
			existingTable = (IBM.Data.Tools.BravoZa.Table)tbl.Clone();
			if (tbl.ListOfIndexes == null)
				return;
			skipUpdateProp = true;
			try
			{
				foreach (Index idx in tbl.ListOfIndexes)
				{
					if (!isRelational(idx))
						continue;
					TableIndexProperties kp = new TableIndexProperties();
					kp.SchemaList = m_schemaList;
					kp.Name = idx.Name;
					kp.Owner = idx.Owner;
					kp.Comment = idx.Comment;
					kp.IsUnique = idx.IsUnique;
					kp.Cluster = idx.Cluster;
					kp.AllowReverseScan = idx.AllowReverseScan;
					// An empty PageSplit leaves the properties object's own value in place.
					if (idx.PageSplit != null && idx.PageSplit.Length > 0)
						kp.PageSplit = idx.PageSplit;
					kp.PCTFREE = idx.PCTFREE;
					kp.MINPCTREE = idx.MINPCTREE;
					kp.LEVEL2PCTREE = idx.LEVEL2PCTREE;
					kp.ColumnsList = idx.ColumnsList;
					kp.SystemGenerated = idx.SystemGenerated;
					if (tbl.Primary_Key != null && tbl.Primary_Key.Name != null && tbl.Primary_Key.Name.Equals(idx.Name))
						kp.SystemGenerated = true;
					kp.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE;
					keysListWidget1.gridKeys.AddRow(getDataForGridRow(kp));
					keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Rows - 1, kp);
				}
			}
			finally
			{
				skipUpdateProp = false;
			}
			// Row 0 is the header, so the first index is selected.
			if (keysListWidget1.gridKeys.Grid.Rows.Count > 1)
				keysListWidget1.gridKeys.Grid.Row = 1;
			// This call comes after skipUpdateProp is cleared, so the first row's properties show.
			updateProperty(this, EventArgs.Empty);
		}

		#endregion

		#region Activation

		private bool TableIndexView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{
			activateIndexView(sender);
			return true;
		}

		/// <summary>
		/// On first activation the keys view populates first (the key columns and the primary
		/// key's index), then this view loads from the original input object; later the current
		/// index's columns are shown again so column edits in the columns view appear.
		/// </summary>
		public bool activateIndexView(object sender)
		{
			TableDesigner designer = this.ParentDesigner as TableDesigner;
			if (designer == null)
				return true;
			if (!designer.viewActivated[2])
			{
				((TableKeysView)this.ParentDesigner.GetView(1)).populateColumnsAndActivateKeys(sender);
				designer.viewActivated[2] = true;
				this.FromObject(this.ParentDesigner.OriginalInputObject);
			}
			// Runs on every activation, so column edits made in other views appear in the
			// available grid.
			updateProperty(this, EventArgs.Empty);
			return true;
		}

		#endregion
	}
}
