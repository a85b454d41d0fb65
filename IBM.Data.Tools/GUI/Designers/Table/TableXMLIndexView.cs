/*
 * Edits the XML indexes of a table inside a table designer. A keys-list grid shows one row per
 * index with its name and pattern, a property panel shows the selected index, and a pattern helper
 * widget below edits the pattern. FromObject loads the table's indexes of type "XML Index" into
 * grid rows, each row carrying a TableXMLIndexProperties object as user data, and keeps a clone of
 * the table as the baseline. Edits move between the row objects and the panel's shared object
 * through updateProperty, updatePropertyControlData, updateGridData and the helper's events. A
 * per-index action flag marks existing (NONE), added (CREATE) and removed (DROP) indexes; ToObject
 * rebuilds the table's index list from these flags, and CleanupAfterSave resets every row to NONE.
 * FromObject returns early until activateXMLIndexView has marked the view activated or a script
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.Table;


namespace IBM.Data.Tools.GUI.Designers.Table
	{
	/// <summary>
	/// Designer view whose state is the grid's per-row properties objects, the baseline clone of
	/// the table and the working index list; the parent TableDesigner drives it through activation
	/// and the ToObject and FromObject calls.
	/// </summary>
	[System.Reflection.Obfuscation(Feature="renaming",Exclude = true, ApplyToMembers = false)]
	public class TableXMLIndexView : IBMVSDesignerView
	{
		/// <summary>
		/// The list info view that is hosed within this view
		/// </summary>
		private IBM.Data.Tools.Widgets.KeysListWidget keysListWidget1;

			/// <summary>
			/// Required designer variable.
			/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Working list of indexes. FromObject sets it to the table's list, setObjectXMLIndexes
		/// rebuilds it, and CleanupAfterSave appends onto the baseline list before assigning it
		/// back to both tables.
		/// </summary>
		private System.Collections.Generic.List<IBM.Data.Tools.BravoZa.IIndex> indexList;
		/// <summary>
		/// When true, updateProperty returns at once. FromObject sets it while adding loaded rows
		/// so the property panel is not refreshed for each row, and clears it afterwards.
		/// </summary>
		private bool skipUpdateProp;
		/// <summary>
		/// Schema names read from the connection in InitializeTheChildren, then copied item by item
		/// into m_schemaList.
		/// </summary>
		private System.Collections.ArrayList schemaList;
		/// <summary>
		/// List box handed to each row's properties object as its SchemaList. It stays null when
		/// the designer's input has no connection parent or the connection has no live instance.
		/// </summary>
		private ListBox m_schemaList;
		/// <summary>
		/// Names of the table's columns whose data type is XML. popColumns rebuilds it on every
		/// activation, and rows receive it as their ColumnList.
		/// </summary>
		private ListBox m_columnList;
		/// <summary>
		/// Clone of the table taken by FromObject on first load. It is the baseline for removals
		/// (its matching index is flipped to DROP), for ToObject (its DROP entries are carried
		/// over) and for CleanupAfterSave.
		/// </summary>
		private IBM.Data.Tools.BravoZa.Table existingTable;
		/// <summary>
		/// Pattern helper widget under the grid. Its text box holds the selected row's pattern, and
		/// its events write back into that row.
		/// </summary>
		private IBM.Data.Tools.db2vcmui.gui.XMLPatternGen xmlPatternGen1;

			/// <summary>
			/// Child controls are built first because ExpandInitially is set on the helper that
			/// InitializeComponent creates; the view's XML root tag name is set in between.
			/// </summary>
			public TableXMLIndexView() : base()
			{
				
				InitializeComponent();

			   this.XMLManagerRootTagName = "INDEX_VIEW_ROOT";
				xmlPatternGen1.ExpandInitially = true;
				
			}		

			/// <summary>
			/// Two-column grid schema (name, pattern), replaced in init. FromObject also gives it
			/// to every loaded row as AvailableColumnsList.
			/// </summary>
			private DataTable dt = new DataTable();
			private TableXMLIndexProperties keyProp = new TableXMLIndexProperties();

			protected override void InitializeTheMasterDomModel(string xPath)
			{
			}
			/// <summary>
			/// Grid edit validation: cancels any cell edit on a row whose properties object is
			/// system generated, such as the index whose name matches the primary key, so those
			/// rows cannot be edited in place.
			/// </summary>
			private void m_Flex1_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
			{
				TableXMLIndexProperties kp = keysListWidget1.gridKeys.UserData(e.Row) as TableXMLIndexProperties;
				if (kp.SystemGenerated) 
				{
					e.Cancel = true;
				}
			}
		/// <summary>
		/// Runs after the keys widget has removed a row, so the property panel is refreshed for
		/// whichever row is then selected; any exception is ignored, so a removal never surfaces an
		/// error.
		/// </summary>
		private void AfterRemoveGridRowMethod()
		{
			try
			{
				updateProperty(this, new EventArgs());
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Sets up the grid through init first, then hooks edit validation and the two removal
		/// events, and finally loads the schema names that each row's property panel offers.
		/// </summary>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			init();
			
			keysListWidget1.gridKeys.Grid.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(m_Flex1_ValidateEdit);
			keysListWidget1.OnRemoveGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.RemoveGridRowEventHandler(RemoveGridRowMethod);
			keysListWidget1.OnAfterRemoveGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.AfterRemoveGridRowEventHandler(AfterRemoveGridRowMethod);
			schemaList = new System.Collections.ArrayList();
			IBM.Data.Tools.BravoZa.DataConn dataConnObj = null;
			// The connection is the parent of the designer's input object. Both checks keep a
			// missing input or parent from throwing and leave dataConnObj null.
			if (ParentDesigner.InputObject != null)
			{
				if (ParentDesigner.InputObject.Parent != null)
				{
					dataConnObj = ParentDesigner.InputObject.Parent as IBM.Data.Tools.BravoZa.DataConn;
				}
			}
			if (dataConnObj != null)
			{
				if (dataConnObj.VsConnInst != null)
				{
					// Schemas are read only with a live connection instance; otherwise
					// m_schemaList is never created and rows receive a null schema list.
					IBM.Data.Tools.Utilities.Common.UIUtilities.GetListOfSchemas(dataConnObj, out schemaList);
					m_schemaList = new ListBox();
					if (schemaList != null)
					{
						for (int loopCounter = 0; loopCounter < schemaList.Count; loopCounter ++)
						{
							m_schemaList.Items.Add(schemaList[loopCounter]);
						}
					}
				}
			}
			ToolbarActivateImage = DB2DesignerGraphics.GetXMLIndexImage();

			
		}

		/// <summary>
		/// Rebuilds m_columnList from scratch, keeping only columns whose data type, compared
		/// case-insensitively, is XML. For example, columns ID INTEGER and DOC xml give a list
		/// holding DOC. A table without a column list leaves an empty list box.
		/// </summary>
		private void popColumns(IBM.Data.Tools.BravoZa.Table tbl)
		{
			this.m_columnList = new ListBox();
			SortedList keys = tbl.ListOfColumns;
			if (keys == null)
			{
				return;
			}
			IEnumerator loopKeys = keys.Keys.GetEnumerator();
			while (loopKeys.MoveNext())
			{
				// The sorted list's key is used only to look up its value, which is read as a
				// TableColumn for its Name and DataType.
				IBM.Data.Tools.BravoZa.TableColumn existCol = keys[loopKeys.Current] as IBM.Data.Tools.BravoZa.TableColumn;
				if (existCol.DataType.ToUpperInvariant() == "XML")
				{
					this.m_columnList.Items.Add(existCol.Name);
				}
				
			}
		}

		/// <summary>
		/// Prepares the grid: a fresh two-column data table whose headers are localized strings
		/// with '&amp;' stripped so access-key markers do not show, then the handlers that tie grid
		/// and panel together. If the parent designer is not a TableDesigner, it logs and returns
		/// before any of this, leaving the grid without columns or handlers.
		/// </summary>
		private void init()
		{
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(726);

			try
			{
				TableDesigner table = ParentDesigner as TableDesigner;
				if (table == null)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "init: des is null");
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(726, 1, "init: des is null");
					return;
				}
				
				dt = new DataTable();
				// The widget is initialized before the column definition is applied to it.
				keysListWidget1.Initialize(this, null);
				dt.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("XMLINDEX_NAME").Replace("&", ""), System.Type.GetType("System.String"));
				dt.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_PATTERN").Replace("&", ""), System.Type.GetType("System.String"));
				this.keysListWidget1.SetGridColumnsDefinition(dt);
				// updateGrid pushes panel edits into the grid, updateProperty pulls the selected
				// row into the panel, addRow creates a new index row, and GridKeyTypeEdit blocks
				// direct edits of the pattern column.
				keysListWidget1.OnUpdateGridHandler	+= new IBM.Data.Tools.Widgets.KeysListWidget.UpdateGridEventHandler(this.updateGrid);
				keysListWidget1.OnUpdatePropertyHandler += new IBM.Data.Tools.Widgets.KeysListWidget.UpdatePropertyEventHandler(this.updateProperty);
				keysListWidget1.OnAddGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.AddGridRowEventHandler(this.addRow);
				keysListWidget1.gridKeys.GridBeforeEdit +=new IBM.Data.Tools.Widgets.GridControlWidget.BeforeEditEventHandler(GridKeyTypeEdit);
				


			}
			catch (Exception e)
			{
				IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "init:" + e.Message);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(726, 2, e.Message);

			}
			IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
		}

		/// <summary>
		/// Applies localized captions to the grid, the property panel, the pattern helper and the
		/// designer title.
		/// </summary>
		public override void NLSize()
		{
			keysListWidget1.GridDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("TABLE_INDEX_VIEW_GRIDTITLE");
			keysListWidget1.PropertiesDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("TABLE_INDEX_VIEW_PROPTITLE");
			
			xmlPatternGen1.TitleCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("MSG_XMLINDEX12");
			DesignerTitle = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEXS"); 
		
		}

		/// <summary>
		/// Gives the property panel and the grid access keys taken from their descriptions, then
		/// sets the widget's accessible name and description from its title caption.
		/// </summary>
		public override void Accesselize()
		{
			keysListWidget1.Accesselize();
			AssignTheHotKey(keysListWidget1.PropertiesDescription, keysListWidget1.propertyKeys);
			AssignTheHotKey(keysListWidget1.GridDescription, keysListWidget1.gridKeys);
			this.keysListWidget1.AccessibleName = keysListWidget1.TitleCaption;
			this.keysListWidget1.AccessibleDescription = keysListWidget1.TitleCaption;
		}

		/// <summary>
		/// Before-edit hook. Grid column 1 holds the name and column 2 the pattern (data columns 0
		/// and 1), so cancelling column 2 leaves the pattern editable only through the helper or
		/// the property panel.
		/// </summary>
		private void GridKeyTypeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Col == 2) 
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// After initialization, passes the keys widget to Collapse with false and sets the view's
		/// F1 help keyword.
		/// </summary>
		protected override void PostInitialize()
		{

			Collapse (keysListWidget1, false);
			this.F1HelpKeyword = "vs.ibmdb.dsgnr.xmlindexes";
		}

		public override  void ToXML()
		{
		}

		public override void FromXML()
		{
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container is released only on managed disposal; the base class is
			// called in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Places the keys widget at the top (652 by 280 at y 4) and the pattern helper below it at
		/// y 290. Wires the helper's load, document-loaded and pattern-changed events and the
		/// designer's activate, deactivate and close events to handlers in this class.
		/// </summary>
		private void InitializeComponent()
		{
			this.keysListWidget1 = new IBM.Data.Tools.Widgets.KeysListWidget();
			this.xmlPatternGen1 = new IBM.Data.Tools.db2vcmui.gui.XMLPatternGen();
			this.SuspendLayout();
			// 
			// keysListWidget1
			// 
			this.keysListWidget1.CodeGenerator = null;
			this.keysListWidget1.CollapseExpandButton = null;
			this.keysListWidget1.DataConnectionXML = null;
			this.keysListWidget1.ExpandInitially = false;
			this.keysListWidget1.GridDescription = "Enter the description for the list";
			this.keysListWidget1.IncludeConnectionXML = true;
			this.keysListWidget1.Location = new System.Drawing.Point(0, 4);
			this.keysListWidget1.MasterModelDOM = null;
			this.keysListWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.keysListWidget1.ModelDOMXpath = null;
			this.keysListWidget1.Name = "keysListWidget1";
			this.keysListWidget1.OriginalMasterModelDOM = null;
			this.keysListWidget1.PropertiesDescription = "Editing properties";
			this.keysListWidget1.Sectionlize = false;
			this.keysListWidget1.Size = new System.Drawing.Size(652, 280);
			this.keysListWidget1.TabIndex = 0;
			this.keysListWidget1.UIManager = null;
			this.keysListWidget1.Value = null;
			this.keysListWidget1.XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";
			this.keysListWidget1.Load += new System.EventHandler(this.keysListWidget1_Load);
			// 
			// xmlPatternGen1
			// 
			this.xmlPatternGen1.AllowDrop = true;
			this.xmlPatternGen1.CodeGenerator = null;
			this.xmlPatternGen1.CollapseExpandButton = null;
			this.xmlPatternGen1.DataConnectionXML = null;
			this.xmlPatternGen1.ExpandInitially = false;
			this.xmlPatternGen1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xmlPatternGen1.IncludeConnectionXML = true;
			this.xmlPatternGen1.Location = new System.Drawing.Point(3, 290);
			this.xmlPatternGen1.MasterModelDOM = null;
			this.xmlPatternGen1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.xmlPatternGen1.ModelDOMXpath = null;
			this.xmlPatternGen1.Name = "xmlPatternGen1";
			this.xmlPatternGen1.OriginalMasterModelDOM = null;
			this.xmlPatternGen1.Sectionlize = true;
			this.xmlPatternGen1.Size = new System.Drawing.Size(652, 300);
			this.xmlPatternGen1.TabIndex = 1;
			this.xmlPatternGen1.UIManager = null;
			this.xmlPatternGen1.Value = null;
			this.xmlPatternGen1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			this.xmlPatternGen1.Load += new System.EventHandler(this.xmlPatternGen1_Load);
			this.xmlPatternGen1.XMLDocumentLoaded += new IBM.Data.Tools.db2vcmui.gui.XMLPatternGen.XMLDocumentLoadedEventHandler(xmlPatternGen1_XMLDocumentLoaded);
			this.xmlPatternGen1.XMLPatternChanged += new IBM.Data.Tools.db2vcmui.gui.XMLPatternGen.XMLPatternChangedEventHandler(xmlPatternGen1_XMLPatternChanged);
			// 
			// TableXMLIndexView
			// 
			this.Controls.Add(this.keysListWidget1);
			this.Controls.Add(this.xmlPatternGen1);
			this.Name = "TableXMLIndexView";
			this.Size = new System.Drawing.Size(672, 681);
			this.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.DesignerExample_OnActivateHandler);
			this.OnCloseHandler += new IBMVSDesignerCore.CloseDesignerEventHandler(this.DesignerExample_OnCloseHandler);
			this.OnDeActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.DesignerExample_OnDeActivateHandler);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region EVENT HANDLERS
		#region Update Grid Event Handler
			/// <summary>
			/// Updates the grid event handler
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			/// 
		
			private void updateGrid(object sender, EventArgs e)
			{
				// Panel edit handler. Copies the panel's object onto the current row's object
				// through updateGridData, then rewrites data row gridCurIndex - 1 with the name
				// and pattern; grid rows start at 1 after the header, data rows at 0. For example,
				// editing the second index gives gridCurIndex 2 and DataSource row 1.
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(725);
				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				try
				{
					// Rows counts the header row, so 1 means no indexes are listed and there is
					// nothing to update.
					if (keysListWidget1.gridKeys.Rows <= 1)
					{
						return;
					}

					TableXMLIndexProperties kp = keysListWidget1.propertyKeys.PropertyClass as TableXMLIndexProperties;
					int index = keysListWidget1.gridCurIndex;
					this.updateGridData(index, kp);
					
					// The new DataTable is replaced at once by the grid's own source, so the write
					// below changes the bound data itself.
					DataTable gridDataSource = new DataTable();			
					gridDataSource = keysListWidget1.gridKeys.DataSource;
					gridDataSource.Rows[index-1].ItemArray = getDataForGridRow (kp);
					
				}
				catch (Exception e1)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updateGrid" + e1.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(725, 1, e1.StackTrace);
				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			}
			/// <summary>
			/// Marks every grid row and every table index as NONE, so each is treated as already
			/// existing and no create or drop is pending.
			/// </summary>
			public void setAllColumnActionFlagtoNone(IBM.Data.Tools.BravoZa.Table tbl)
			{
			   
				// Grid rows are 1-based, so the loop runs up to DataSource.Rows.Count inclusive;
				// rows without a properties object are skipped. FromObject calls this for the
				// edited table and for the baseline so both agree on NONE.
				for (int row = 1; row <= this.keysListWidget1.gridKeys.DataSource.Rows.Count; row++)
				{
					TableXMLIndexProperties indexProp = this.keysListWidget1.gridKeys.UserData(row) as TableXMLIndexProperties;
					if (indexProp != null)
					{
						indexProp.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE;
					}
				}

				// A table without an index list has only its grid rows reset. Every entry,
				// relational or XML, is set to NONE, stored as the enum's name text because Index
				// keeps its flag as a string.
				if (tbl.ListOfIndexes != null)
				{
					foreach(IBM.Data.Tools.BravoZa.Index idx in tbl.ListOfIndexes)
					{
						idx.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE.ToString();
					}
				}
			}
			#endregion Update Grid Event Handler

			#region Update Property Event Handler
			/// <summary>
			/// Updates the property event handler
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void updateProperty(object sender, EventArgs e)
			{
				// Selection handler that fills the property panel from the selected row; it
				// returns at once while FromObject is bulk-loading rows.
				if (skipUpdateProp)
					return;

				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(724);
				try
				{
					if (keysListWidget1.gridKeys.Rows <= 1)
					{
						return;
					}

					// The panel's shared properties object is created lazily on the first
					// selection.
					if (keysListWidget1.propertyKeys.PropertyClass == null)
					{
						initProperty();
					}

					// Without a selected row the panel is left as it is; SelectedRow holds the
					// cell values of the selected row.
					if (keysListWidget1.gridKeys.SelectedRow == null)
					{
						return;
					}
					object[] row = keysListWidget1.gridKeys.SelectedRow;

					if (row == null)
					{
						return;
					}
					// A cast failure, for user data of another type, is caught and logged below.
					TableXMLIndexProperties kp = (TableXMLIndexProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row);

					if (kp == null)
					{
						return;
					}

					// The name comes from the first cell, so a name typed directly into the grid
					// reaches the row object before the panel is refreshed.
					kp.Name = row[0].ToString();
					kp.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEX"); 
					
					
					// Copies the row into the panel and sets the read-only state from its action
					// flag, then mirrors the row's pattern into the helper's text box.
					updatePropertyControlData(keysListWidget1.gridKeys.Row, kp);
					xmlPatternGen1.txtQuery.Text = kp.XMLPattern;
					removeSelectRows();


				}
				catch (Exception e1)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updateProperty" + e1.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(724, 1, e1.StackTrace);
				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);



			}
			#endregion Update Property Event Handler

		#endregion
				

		#region METHODS
		#region Grid Methods
			/// <summary>
			/// Updates the grid data with the passed in index and class object
			/// </summary>
			/// <param name="index"></param>
			/// <param name="keyProp"></param>
			private void updateGridData(int index, TableXMLIndexProperties keyProp)
			{
				// Copies the panel's values onto the properties object stored on the grid's
				// current row, writes the name into grid column 1, and stores the object back as
				// that row's user data. The row written is always the grid's current Row.
				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(723);

				try
				{
						
					TableXMLIndexProperties oldKeyProp = keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Grid.Row) as TableXMLIndexProperties;
				
					if (keyProp == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updateGridData:this.keysListWidget1.propertyKeys.PropertyClass is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(723, 1, "updateGridData:this.keysListWidget1.propertyKeys.PropertyClass is null");
						return;
					}
					if (oldKeyProp == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updateGridData:this.keysListWidget1.gridKeys.UserData(this.keysListWidget1.gridKeys.Grid.Row) is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(723, 2, "updateGridData:this.keysListWidget1.gridKeys.UserData(this.keysListWidget1.gridKeys.Grid.Row) is null");
						return;
					}

					
					// ActionFlag, XMLPattern and SystemGenerated are not copied here, so a panel
					// edit never changes an index's new-or-existing state or its pattern; patterns
					// arrive through the helper's events.
					oldKeyProp.AvailableColumnsList = keyProp.AvailableColumnsList;
					oldKeyProp.Column = keyProp.Column;
					oldKeyProp.DataType = keyProp.DataType;
					oldKeyProp.Namespace = keyProp.Namespace;
					oldKeyProp.Comment = keyProp.Comment;
					oldKeyProp.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEXP"); 
					oldKeyProp.Name = keyProp.Name;
					oldKeyProp.Owner = keyProp.Owner;
					oldKeyProp.IsUnique = keyProp.IsUnique;

					// Grid column 1 is the name column, data column 0.
					keysListWidget1.gridKeys.Grid[keysListWidget1.gridKeys.Grid.Row,1] = keyProp.Name;

					keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Grid.Row, oldKeyProp);

				}
				catch(Exception e)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updateGridData" + e.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(723, 3, e.Message);
				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);

			}


			#endregion

			#region Property Methods
			/// <summary>
			/// Sets the read-only state of each editable property of the panel object. isEnabled is
			/// applied as ReadOnly, so true locks the fields. The Remove button follows
			/// SystemGenerated instead: a system-generated index cannot be removed.
			/// </summary>
			private void EnableFields(TableXMLIndexProperties pk2, bool isEnabled)
			{

				if (pk2.SystemGenerated)
				{
					keysListWidget1.btnRemove.Enabled = false;
				}
				else
				{
					keysListWidget1.btnRemove.Enabled = true;
				}

				// Each property is looked up by its command name. An existing command only has its
				// ReadOnly flag updated, while a missing one is added, built from the same flag,
				// so repeated calls do not duplicate commands. Names come from localized strings
				// except Owner, Column and Namespace, which are literal.
				if (pk2.PropertyCommands.Contains(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_NAME")))
				{
					pk2.PropertyCommands[IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_NAME")].ReadOnly = isEnabled;
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_NAME"), isEnabled, isEnabled));
				}
				if (pk2.PropertyCommands.Contains(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_IS_UNIQUE")))
				{
					pk2.PropertyCommands[IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_IS_UNIQUE")].ReadOnly = isEnabled; 
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_IS_UNIQUE"), isEnabled, isEnabled));
				}
				if (pk2.PropertyCommands.Contains("Owner"))
				{
					pk2.PropertyCommands["Owner"].ReadOnly = isEnabled;
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("Owner", isEnabled, isEnabled));
				}

				if (pk2.PropertyCommands.Contains(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_COMMENT")))
				{
					pk2.PropertyCommands[IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_COMMENT")].ReadOnly = isEnabled;
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_LIST_COMMENT"), isEnabled, isEnabled));
				}

				if (pk2.PropertyCommands.Contains("Column"))
				{
					pk2.PropertyCommands["Column"].ReadOnly = isEnabled;
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("Column", isEnabled, isEnabled));
				}
				
				if (pk2.PropertyCommands.Contains(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DataType")))
				{
					pk2.PropertyCommands[IBM.Data.Tools.Utilities.Common.CNLS.loadString("DataType")].ReadOnly = isEnabled;
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DataType"), isEnabled, isEnabled));
				}
				if (pk2.PropertyCommands.Contains("Namespace"))
				{
					pk2.PropertyCommands["Namespace"].ReadOnly = isEnabled;
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("Namespace", isEnabled, isEnabled));
				}

				if (pk2.PropertyCommands.Contains(IBM.Data.Tools.Utilities.Common.CNLS.loadString("XMLPattern")))
				{
					pk2.PropertyCommands[IBM.Data.Tools.Utilities.Common.CNLS.loadString("XMLPattern")].ReadOnly = isEnabled;
				}
				else
				{
					pk2.PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand(IBM.Data.Tools.Utilities.Common.CNLS.loadString("XMLPattern"), isEnabled, isEnabled));
				}
				// The pattern helper is enabled exactly when the fields are editable, so an
				// existing index cannot have its pattern changed from it.
				enableXMLPatternSelector(!isEnabled);
			}
		/// <summary>
		/// Enables and disables the XMLpattern selector
		/// </summary>
		/// <param name="b"></param>
			private void enableXMLPatternSelector(bool b)
			{
				xmlPatternGen1.Enabled = b;
			}
			/// <summary>
			/// Updates the properties control data based off the passed in parameters
			/// </summary>
			/// <param name="index"></param>
			/// <param name="keyProp"></param>
			private void updatePropertyControlData(int index, TableXMLIndexProperties keyProp)
			{
				// Fills the panel's shared object (PropertyClass) from keyProp and writes
				// keyProp's pattern into data column 1 of the grid's current row. It then locks or
				// unlocks the panel from keyProp's action flag and redraws it. The schema, column
				// and namespace pick lists come from this view's fields and the helper, not from
				// keyProp.
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(722);

				try
				{
					TableXMLIndexProperties tabProp = keysListWidget1.propertyKeys.PropertyClass as TableXMLIndexProperties;
					
					if (tabProp == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updatePropertyControlData:this.keysListWidget1.propertyKeys.PropertyClass is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(722, 1, "updatePropertyControlData:this.keysListWidget1.propertyKeys.PropertyClass is null");
						return;
					}
					if (keyProp == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updatePropertyControlData:keyProp is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(722, 2, "updatePropertyControlData:keyProp is null");
						return;
					}

					// The lists are reattached on every call, so the panel offers the current
					// schema names, XML columns and helper namespaces.
					tabProp.SchemaList = this.m_schemaList;
					tabProp.ColumnList = this.m_columnList;
					tabProp.NamespacesList = xmlPatternGen1.XmlIndexNameSpaces;
					tabProp.AvailableColumnsList = keyProp.AvailableColumnsList;
					tabProp.Column = keyProp.Column;
					tabProp.DataType = keyProp.DataType;
					tabProp.XMLPattern = keyProp.XMLPattern;
					DataTable gridDataSource = new DataTable();			
					gridDataSource = keysListWidget1.gridKeys.DataSource;
					// Grid Row counts the header, so data row Row - 1 is the selected index;
					// column 1 is the pattern.
					gridDataSource.Rows[keysListWidget1.gridKeys.Grid.Row - 1][1] = keyProp.XMLPattern;
					tabProp.Comment = keyProp.Comment;
					tabProp.Namespace = keyProp.Namespace;
					tabProp.IsUnique = keyProp.IsUnique;
					tabProp.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEX");
					tabProp.Name = keyProp.Name;
					tabProp.Owner = keyProp.Owner;
					
					// NONE (already existing) indexes are shown read-only; new (CREATE) ones stay
					// editable.
					if (keyProp.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE)
					{
						EnableFields(tabProp, true);
					}
					else
					{
						EnableFields(tabProp, false);
					}
					
					// Redraws the panel so the copied values and read-only changes show.
					keysListWidget1.propertyKeys.RefreshProperty();
				}
				catch (Exception e)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updatePropertyControlData:keyProp:" + e.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(722, 3, e.StackTrace);
				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			}
			private void removeSelectRows()
			{
			}
			
			
			/// <summary>
			/// Linear search that returns the first index whose Owner and Name both equal the
			/// row's, or null. Each element is cast to Index.
			/// </summary>
			private IBM.Data.Tools.BravoZa.Index getIndexFromList(TableXMLIndexProperties pk2, System.Collections.Generic.List<IBM.Data.Tools.BravoZa.IIndex> ldx)
			{
				foreach(IBM.Data.Tools.BravoZa.Index idx in ldx)
				{
					if (idx.Owner == pk2.Owner && idx.Name == pk2.Name) 
					{
						return idx;
					}
				}
				return null;
			}
			/// <summary>
			/// Removal handler. It reads the properties of the grid's current row, so it relies on
			/// that row still being present when the keys widget raises it. It changes only the
			/// baseline table; setObjectXMLIndexes later builds the new list from the baseline's
			/// DROP entries.
			/// </summary>
			private void RemoveGridRowMethod()
			{
				TableXMLIndexProperties pk2 = null;
				try
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(721);

					pk2 = (TableXMLIndexProperties)keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row);

					if (pk2 == null)
					{
						return;
					}
					string pk2Action = "";

					if (pk2 != null)
					{
						System.Collections.Generic.List<IBM.Data.Tools.BravoZa.IIndex> ldx = null;
						// existingTable must already hold the baseline from FromObject; if it is
						// null, the access throws and the catch below logs it.
						ldx = existingTable.ListOfIndexes;
						if (ldx != null && ldx.Count > 0)
						{
							// Matches on owner and name; only an index that already exists
							// (NONE) becomes DROP. A new index just disappears with its row.
							IBM.Data.Tools.BravoZa.Index idx = getIndexFromList(pk2, ldx);
							if (idx != null)
							{
								pk2Action = idx.ActionFlag.ToString();
								// Case-sensitive comparison of the stored flag text with NONE's
								// name; an index that is already DROP stays DROP on a second
								// removal.
								if (string.Compare (pk2Action, IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE.ToString(), false) == 0)
								{
									idx.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.DROP.ToString();
								}

							}

						}
					}
				}
				catch (Exception e)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, e.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(721, 1, e.Message);

				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			}
			/// <summary>
			/// Initializes the property
			/// </summary>
			private void initProperty()
			{
				
				// Creates the panel's shared properties object only when none exists.
				// getDataForGridRow is called for its side effect of giving the new object a
				// default name and the XML index type.
				if (keysListWidget1.propertyKeys.PropertyClass == null)
				{
					TableXMLIndexProperties pk2 = new TableXMLIndexProperties();
					keysListWidget1.propertyKeys.PropertyClass = pk2;
					getDataForGridRow (pk2);
				}
			}

			#endregion

			#region Misc Methods
			/// <summary>
			/// Add-row handler. The new index is flagged CREATE, so the panel stays editable and
			/// ToObject emits it as new. getDataForGridRow runs before the row is inserted, so with
			/// two indexes listed (Rows 3) the default name ends in 2; after AddRow, Rows is 4 and
			/// the new row's grid index is 3.
			/// </summary>
			private void addRow()
			{
				TableXMLIndexProperties pk2 = new TableXMLIndexProperties();
				pk2.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.CREATE;
				this.keysListWidget1.gridKeys.AddRow(getDataForGridRow (pk2));
				int count = keysListWidget1.gridKeys.Rows - 1;
				pk2.SchemaList = this.m_schemaList;
				pk2.ColumnList = this.m_columnList;
				pk2.NamespacesList = xmlPatternGen1.XmlIndexNameSpaces;
				keysListWidget1.gridKeys.UserData(count, pk2);
				// Clears the helper so it does not keep showing the previously selected index's
				// pattern.
				xmlPatternGen1.txtQuery.Text = "";
				// The first row ever added creates the panel object; later rows are copied into
				// the existing panel object.
				if (keysListWidget1.propertyKeys.PropertyClass == null)
				{
					initProperty();
				}
				else
				{
					updatePropertyControlData(count, pk2);
				}
				removeSelectRows();


			}
			/// <summary>
			/// Gets the data for grid row based off the parameters
			/// </summary>
			/// <param name="kp"></param>
			/// <returns></returns>
			private object[] getDataForGridRow(TableXMLIndexProperties kp)
			{
				
				// Builds the grid row values [name, pattern], sized to the data source's column
				// count, and returns null when the grid has no data source. A null name defaults
				// to the localized counter text plus Rows - 1; with the header and one index
				// listed, Rows is 2 and the name ends in 1. A null or blank type becomes the
				// localized XML index text.
				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				if (keysListWidget1.gridKeys.DataSource == null)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "getDataForGridRow: gridKey datasource is null");
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(720, 1, "getDataForGridRow: gridKey datasource is null");
					return null;
				}
				int colCount = keysListWidget1.gridKeys.DataSource.Columns.Count;
				object[] arr = new object[colCount];
				if (kp.Name == null)
				{
					int count = keysListWidget1.gridKeys.Rows-1;
					kp.Name = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_COUNTER") + count.ToString(); 
				}
				
				
				if ((kp.IndexType == null) || (kp.IndexType.Trim().Length == 0))
					kp.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEX"); 
				arr[0] = kp.Name;
				arr[1] = kp.XMLPattern;
				// Resizes grid columns 1 and 2, name and pattern, to fit their contents.
				keysListWidget1.gridKeys.Grid.AutoSizeCol(1); 
				keysListWidget1.gridKeys.Grid.AutoSizeCol(2);
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);

				return arr;
			}
			/// <summary>
			/// Variant used when loading existing indexes. It always overwrites the name with
			/// indexName and the type with the localized XML index text. It does not resize
			/// columns; FromObject resizes them once after all rows are added.
			/// </summary>
			private object[] getDataForGridRow(TableXMLIndexProperties kp, string indexName, string indexType)
			{
				
				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				if (keysListWidget1.gridKeys.DataSource == null)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "getDataForGridRow: gridKey datasource is null");
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(720, 1, "getDataForGridRow: gridKey datasource is null");
					return null;
				}
				int colCount = keysListWidget1.gridKeys.DataSource.Columns.Count;
				object[] arr = new object[colCount];				
				kp.Name = indexName;
				kp.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEX"); 
			
				arr[0] = kp.Name;
				arr[1] = kp.XMLPattern;
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);

				return arr;
			}
			/// <summary>
			/// Updates the properties for the selected column list
			/// </summary>
			/// <param name="e"></param>
			private void updatePropertyFromColumnList(IBM.Data.Tools.Widgets.GridControlWidget e)
			{
				// Column-selector handler. Takes the properties object of row gridCurIndex, passes
				// it to its own SetTableXMLIndexProperties, then copies it into the panel through
				// updatePropertyControlData.
				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(719);
				try
				{
					if (this.keysListWidget1.gridKeys.Rows <= 1)
					{
						return;
					}

					TableXMLIndexProperties tabProp = (TableXMLIndexProperties)this.keysListWidget1.gridKeys.UserData(this.keysListWidget1.gridCurIndex);
					DataTable gridDataSource = new DataTable();			
					gridDataSource = e.DataSource;
					tabProp.Column = tabProp.Column;
					tabProp.SetTableXMLIndexProperties(tabProp);
					
					updatePropertyControlData(this.keysListWidget1.gridCurIndex, tabProp);
				}
				catch (Exception e1)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updatePropertyFromColumnList:" + e1.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(719, 1, e1.StackTrace);
				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			}
			#endregion
		#endregion


		private void listWithPropertiesWidget1_Load(object sender, System.EventArgs e)
		{
	
		}

		private void keysListWidget1_Load(object sender, System.EventArgs e)
		{
	
		}

		/// <summary>
		/// All four column-selector button handlers resync the panel the same way, whichever button
		/// was used.
		/// </summary>
		private void columnsSelectorWidget1_ButtonAddClicked(object sender, IBM.Data.Tools.Widgets.GridControlWidget e)
		{
			updatePropertyFromColumnList(e);
		}

		private void columnsSelectorWidget1_ButtonRemoveClicked(object sender, IBM.Data.Tools.Widgets.GridControlWidget e)
		{
			updatePropertyFromColumnList(e);
		}

		private void columnsSelectorWidget1_MoveDownButtonClicked(object sender, IBM.Data.Tools.Widgets.GridControlWidget e)
		{
			updatePropertyFromColumnList(e);
		}

		private void columnsSelectorWidget1_MoveUpButtonClicked(object sender, IBM.Data.Tools.Widgets.GridControlWidget e)
		{
			updatePropertyFromColumnList(e);
		}
		
		/// <summary>
		/// Builds a two-column table (localized name and data type headers) of the input table's
		/// columns. It returns null when the input is not a table and an empty table when there are
		/// no columns. It also returns the empty table as soon as the loop finds the grid holding
		/// only its header row.
		/// </summary>
		private DataTable getAvailableColumns()
		{
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(718);
			DataTable table = new DataTable();
			table.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("COL_SEL_WGT_NAME"), System.Type.GetType("System.String"));
			table.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("COL_SEL_WGT_DATATYPE"), System.Type.GetType("System.String"));	
			
			IBM.Data.Tools.BravoZa.Table tbl = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
			if (tbl == null)
			{
				IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "getAvailableColumns: tbl is null");
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(718, 1, "getAvailableColumns: tbl is null");
				return null;
			}
			SortedList keys = tbl.ListOfColumns;
			if (keys == null)
			{
				return table;
			}
			
			IEnumerator loopKeys = keys.Keys.GetEnumerator();
			while (loopKeys.MoveNext())
			{
				IBM.Data.Tools.BravoZa.TableColumn existCol = keys[loopKeys.Current] as IBM.Data.Tools.BravoZa.TableColumn;
				
				if (keysListWidget1.gridKeys.Rows == 1)
				{
					return table;
				}
				object[] row = new object[2];
				if (existCol != null)
				{
					row[0] = existCol.Name;
					row[1] = existCol.DataType;
					table.Rows.Add(row);
				}
			}
			IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			return table;
			
		}
		/// <summary>
		/// Writes this view's indexes into the given table object.
		/// </summary>
		public override void ToObject(IBM.Data.Tools.BravoZa.Core obj)
		{
			setObjectXMLIndexes(obj);
		}


			/// <summary>
			/// Sets the IBMObject with the passed in information
			/// </summary>
			/// <param name="obj"></param>
			public void setObjectXMLIndexes(IBM.Data.Tools.BravoZa.Core obj)
			{
				// Rebuilds tbl.ListOfIndexes in three passes: the baseline's DROP entries, then
				// one new Index per grid row with the row's own action flag, then the table's
				// relational indexes that are neither dropped nor already listed. With XML indexes
				// A and B loaded and B removed, the result is B (DROP), A (NONE), then the
				// relational ones. Errors are logged and shown in a message box.
				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(717);
				try
				{
					IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
					if (tbl == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "ToObject: tbl is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(717, 1, "ToObject: tbl is null");
						return ;
					}
					// A fresh list is built on each call, so repeated saves do not accumulate
					// entries.
					indexList = null;
					indexList = new System.Collections.Generic.List<IBM.Data.Tools.BravoZa.IIndex>();
					System.Data.DataTable _dt = keysListWidget1.gridKeys.DataSource;
					if (_dt == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "ToObject: index grid datasource is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(717, 2, "ToObject: index grid datasource is null");
						return ;
					}
					// Dropped entries come only from the baseline because RemoveGridRowMethod
					// flags removals there; a removed row that was never in the baseline leaves
					// nothing behind.
					if (existingTable != null)
					{
						System.Collections.Generic.List<IBM.Data.Tools.BravoZa.IIndex> indexList0 = existingTable.ListOfIndexes;
						if (indexList0 != null)
						{
							foreach (IBM.Data.Tools.BravoZa.Index idx in indexList0)
							{

								if (idx.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.DROP.ToString()) 
								{
									this.indexList.Add(idx);
								}
							}
						}
					}
					
					// Rows without a properties object are logged and skipped.
					for (int row = 1; row <= _dt.Rows.Count; row++)
					{
						TableXMLIndexProperties _indexProp = this.keysListWidget1.gridKeys.UserData(row) as TableXMLIndexProperties;
						if (_indexProp != null)
						{
							IBM.Data.Tools.BravoZa.Index idx = new IBM.Data.Tools.BravoZa.Index ();
							if (idx != null)
							{
								idx.TableName = tbl.Name;
								idx.TableSchemaName = tbl.SchemaName;
								idx.Name = _indexProp.Name;
								idx.Column = _indexProp.Column;
								idx.DataType = _indexProp.DataType;
								idx.XMLPattern = _indexProp.XMLPattern;
								idx.Namespace = _indexProp.Namespace;


								idx.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEX"); 
								idx.IsUnique = _indexProp.IsUnique;
								idx.Owner = _indexProp.Owner;
								idx.Comment = _indexProp.Comment;
								idx.SystemGenerated = _indexProp.SystemGenerated;
								// The row's enum flag is stored as its name text, the form Index
								// uses.
								idx.ActionFlag = _indexProp.ActionFlag.ToString();

						
								// An index with the primary key's name is always saved as system
								// generated.
								if (tbl.Primary_Key != null && tbl.Primary_Key.Name.Equals(_indexProp.Name))
								{
									idx.SystemGenerated = true;
								}
								
								this.indexList.Add(idx);


							}
							else
							{
								IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "ToObject: tid is null for row:"+ row.ToString());
								IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(717, 3, "ToObject: tid is null for row:"+ row.ToString());
							}
						}
						else
						{
							IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "ToObject: indexProp is null for row:"+ row.ToString());
							IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(717, 4, "ToObject: indexProp is null for row:"+ row.ToString());
						}
					}


					if (this.indexList != null)
					{

						if (tbl.ListOfIndexes != null)
						{
							foreach (IBM.Data.Tools.BravoZa.Index idx in tbl.ListOfIndexes)
							{
								// Relational indexes are matched case-insensitively on their type
								// text. Other non-XML index types in tbl are not carried into the
								// new list unless the baseline has them as DROP.
								if (idx.IndexType != null && idx.IndexType.ToUpperInvariant() == "RELATIONAL INDEX" && 
									idx.ActionFlag != IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.DROP.ToString() &&
									!this.indexList.Contains(idx))
								{
									this.indexList.Add(idx);
								}
							}
						
						}
						// The table's previous list is replaced, not merged.
						tbl.ListOfIndexes = indexList;
					}
				}
				catch (Exception e)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "ToObject:" + e.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(694, 5, e.Message);
					MessageBox.Show("Error in TableIndexView_ToObject: " + e.Message);
				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);

			}
			/// <summary>
			/// Post-save step. Both tables end up with the baseline's index list plus one Index per
			/// grid row appended, and every row and every new Index is flagged NONE. Errors are
			/// logged and shown, and the final assignment after the try block still runs.
			/// </summary>
			public void CleanupAfterSave(IBM.Data.Tools.BravoZa.Table tbl)
			{
				
				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry(716);
				try
				{
					if (tbl == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "ToObject: tbl is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(716, 1, "ToObject: tbl is null");
						return ;
					}
					// After a save, every grid row is added on top of the baseline index list and
					// reset to NONE, so the indexes now count as existing and the editors lock.
					indexList = new System.Collections.Generic.List<IBM.Data.Tools.BravoZa.IIndex>();
					if (existingTable != null)
					{
						if (existingTable.ListOfIndexes != null)
						{
							indexList = existingTable.ListOfIndexes;
						}
					}


					// Grid rows are 1-based here too; DataSource Rows.Count equals the number of
					// index rows.
					System.Data.DataTable _dt = keysListWidget1.gridKeys.DataSource;

					for (int row = 1; row <= _dt.Rows.Count; row++)
					{
						TableXMLIndexProperties _indexProp = this.keysListWidget1.gridKeys.UserData(row) as TableXMLIndexProperties;
						if (_indexProp != null)
						{
							IBM.Data.Tools.BravoZa.Index idx = new IBM.Data.Tools.BravoZa.Index ();
							if (idx != null)
							{
								idx.TableName = tbl.Name;
								idx.TableSchemaName = tbl.SchemaName;
								idx.Name = _indexProp.Name;
								
								idx.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEX"); 
								idx.Owner = _indexProp.Owner;
								idx.Column = _indexProp.Column;
								idx.DataType = _indexProp.DataType;
								idx.XMLPattern = _indexProp.XMLPattern;
								idx.IsUnique = _indexProp.IsUnique;
								idx.Namespace = _indexProp.Namespace;
								idx.Comment = _indexProp.Comment;
								idx.SystemGenerated = _indexProp.SystemGenerated;
							
								// Resetting the row's own flag means its fields and the helper
								// lock on the next selection.
								_indexProp.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE;
								idx.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE.ToString();

								if (tbl.Primary_Key != null && tbl.Primary_Key.Name.Equals(_indexProp.Name))
								{
									idx.SystemGenerated = true;
								}

								this.indexList.Add(idx);
							}
							else
							{
								IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "ToObject: tid is null for row:"+ row.ToString());
								IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(716, 2, "ToObject: tid is null for row:"+ row.ToString());
							}
						}
					
					}

				}
				catch (Exception e)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "CleanupAfterSave:" + e.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(716, 3, e.Message);
					MessageBox.Show("Error in CleanupAfterSave: " + e.Message);
				}
				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);

				// The lists are written back only when a baseline exists; both tables then share
				// the same list object.
				if (this.indexList != null)
				{
					if (this.existingTable != null)
					{
						this.existingTable.ListOfIndexes = this.indexList;
						tbl.ListOfIndexes = this.indexList;;
					
					}
				}
			}
			/// <summary>
			/// Builds items in the UI with the data provided by the obj
			/// </summary>
			/// <param name="obj"></param>
			public override void FromObject(IBM.Data.Tools.BravoZa.Core obj)
			{
				// Does nothing until the designer marks activation slot 3 or a script has run, so
				// the grid stays empty until the view is first shown.
				if (!((TableDesigner)this.ParentDesigner).viewActivated[3] && !((TableDesigner)this.ParentDesigner).scriptExecuted)
					return;
				skipUpdateProp = false;

				IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);

				try
				{

					if (obj == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "FromObject: obj is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(715, 1, "FromObject: obj is null");
						return;
					}
					IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
					if (tbl == null)
					{
						IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "FromObject: tbl is null");
						IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(715, 2, "FromObject: tbl is null");
						return;
					}
					// When the grid already holds rows (header row plus data), the view is not
					// reloaded; the rows and the table's indexes are instead reset to NONE, the
					// state that marks an index as already existing in the database.
					if (keysListWidget1.gridKeys.Rows > 1)
					{
						setAllColumnActionFlagtoNone (tbl);
						setAllColumnActionFlagtoNone (existingTable);
						skipUpdateProp = false;
						return;
					}
					// The clone becomes the baseline for removals and saves, while indexList keeps
					// the live table's list.
					existingTable = (IBM.Data.Tools.BravoZa.Table)tbl.Clone();
					indexList = tbl.ListOfIndexes;
					// The helper receives the keys widget, the table and the connection instance;
					// this requires the input object to have a DataConn parent at this point.
					xmlPatternGen1.keyWidget = this.keysListWidget1;
					
					xmlPatternGen1.Table = tbl;
					IBM.Data.Tools.BravoZa.DataConn dataConnObj = null;
					dataConnObj = ParentDesigner.InputObject.Parent as IBM.Data.Tools.BravoZa.DataConn;
					xmlPatternGen1.vsConn = dataConnObj.VsConnInst;

				
					if (indexList == null)
					{
						return;
					}


					// Each entry is read as an Index. Only entries whose type text equals "XML
					// Index" exactly, case-sensitive, become rows; a null type counts as empty and
					// is skipped, as are relational indexes.
					foreach(IBM.Data.Tools.BravoZa.Index idx in indexList)
					{
						
						string idxname = idx.Name;
						string idxtype = idx.IndexType;
						if (idxtype == null)
						{
							idxtype = "";
						}
						
						if (idxtype.Equals("XML Index"))
						{
								
							TableXMLIndexProperties indexProp;
							indexProp = new TableXMLIndexProperties ();
							indexProp.SystemGenerated = idx.SystemGenerated;
							indexProp.Owner = idx.Owner;
							indexProp.Comment = idx.Comment;
							indexProp.Column = idx.Column;
							indexProp.DataType = idx.DataType;
							indexProp.XMLPattern = idx.XMLPattern;
							indexProp.IndexType = IBM.Data.Tools.Utilities.Common.CNLS.loadString("XML_INDEX");
							indexProp.Namespace = idx.Namespace;
							indexProp.IsUnique = idx.IsUnique;
							// Loaded indexes start as NONE, which makes their properties
							// read-only and disables the pattern helper until the index is
							// recreated as new.
							indexProp.ActionFlag = IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE;
							indexProp.SystemGenerated = idx.SystemGenerated;
							if (tbl.Primary_Key != null && tbl.Primary_Key.Name.Equals(idx.Name))
							{
								indexProp.SystemGenerated = true;
							} 
							// Every loaded row shares the grid's data table as its
							// available-columns list.
							indexProp.AvailableColumnsList = dt;
							// Suppresses updateProperty while the row is added; the flag is
							// cleared after the loop.
							skipUpdateProp = true;
							keysListWidget1.gridKeys.AddRow(getDataForGridRow (indexProp, idxname, idxtype));
							
							// Rows - 1 is the just-added row's grid index, where its properties
							// object is stored.
							int count = keysListWidget1.gridKeys.Rows - 1;
				
							keysListWidget1.gridKeys.UserData(count, indexProp);
						}
					}
					skipUpdateProp = false;
					this.keysListWidget1.gridKeys.Grid.AutoSizeCol(1);
					this.keysListWidget1.gridKeys.Grid.AutoSizeCol(2);
					// Selects the first index, if there is one, and fills the panel from it.
					if (this.keysListWidget1.gridKeys.Grid.Rows.Count > 1)
					{
						this.keysListWidget1.gridKeys.Grid.Row = 1;
					}
			
					updateProperty(this, new EventArgs());
				}
				catch (Exception e)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "FromObject:" + e.Message);
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(715, 3, e.Message);
					MessageBox.Show("In TableIndexView_FromObject: " + e.Message);
				}


				IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			
			}
			
			/// <summary>
			/// Activation delegates to activateXMLIndexView and always returns true.
			/// </summary>
			private bool DesignerExample_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
			{

				activateXMLIndexView(sender);
				return true;
			}

			/// <summary>
			/// Runs these steps on the first activation only: view 1 populates columns and
			/// activates its keys, slot 3 is set before FromObject so its guard lets the load
			/// through, the original input object is loaded, and view 2 is activated. Every
			/// activation then rebuilds the XML column list from the current input table.
			/// </summary>
			public bool activateXMLIndexView (object sender)
			{
				if (!((TableDesigner)this.ParentDesigner).viewActivated[3])
				{
					((TableKeysView)this.ParentDesigner.GetView(1)).populateColumnsAndActivateKeys(sender);
					((TableDesigner)this.ParentDesigner).viewActivated[3] = true;
					this.FromObject(this.ParentDesigner.OriginalInputObject);
					((TableIndexView)this.ParentDesigner.GetView(2)).activateIndexView(sender);
				}
				
				// Uses InputObject, the object being edited, while the first-time load above uses
				// OriginalInputObject.
				IBM.Data.Tools.BravoZa.Table tbl = this.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;

				if (tbl == null)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "FromObject: tbl is null");
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(714, 1, "FromObject: tbl is null");
					return true;
				}
				popColumns(tbl);
				
				return true;
			}
			/// <summary>
			/// Deactivation does nothing and always returns true.
			/// </summary>
			private bool DesignerExample_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
			{
				return true;
			}
			private void DesignerExample_OnCloseHandler( object sender , IBMVSDesignerCloseEventArgs args )
			{
			}
		/// <summary>
		/// Returns the key part of a key combination's text. Keys flags format as the key followed
		/// by its modifiers, separated by commas, so Control+A gives "A, CONTROL" after
		/// upper-casing and this returns "A". A value without a comma, such as a plain key, gives
		/// null.
		/// </summary>
		private  string getKey(Keys keyData)
		{
			string str;
			str = keyData.ToString().Trim().ToUpperInvariant();

			int index = str.IndexOf(",");
			if (index == -1 )
			{
				return null;
			}
			return str.Substring( 0, index);
		}

		/// <summary>
		/// Pattern edits from the helper apply only to rows that are not NONE, since existing
		/// indexes are read-only.
		/// </summary>
		private void xmlPatternGen1_XMLPatternChanged(object sender, EventArgs e)
		{
			// Takes the object of the grid's current Row and ignores the change if it is missing
			// or NONE. Otherwise it writes the helper's text into that object and also into the
			// object at gridCurIndex, takes the helper's selected namespace when the pattern has
			// one, and resyncs the panel from the latter.
			TableXMLIndexProperties kp = null;
			kp = (TableXMLIndexProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row);
			if (kp == null)
			{
				return;
			}
			if (kp.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE)
			{
				return;
			}
			kp.XMLPattern = xmlPatternGen1.txtQuery.Text;
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			try
			{
				if (this.keysListWidget1.gridKeys.Rows <= 1)
				{
					return;
				}
				TableXMLIndexProperties tabProp = (TableXMLIndexProperties)this.keysListWidget1.gridKeys.UserData(this.keysListWidget1.gridCurIndex);
				if (tabProp.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE)
				{
					return;
				}
				tabProp.XMLPattern = xmlPatternGen1.txtQuery.Text;
				// The namespace is overwritten only when the pattern uses one; otherwise the
				// previous namespace stays.
				if (xmlPatternGen1.XMLPatternHasNameSpace)
				{
					tabProp.Namespace = xmlPatternGen1.XMLPatternSelectedNameSpace;
				}
				tabProp.SetTableXMLIndexProperties(tabProp);
				updatePropertyControlData(this.keysListWidget1.gridCurIndex, tabProp);
			}
			catch (Exception e1)
			{
				IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceError, "updatePropertyFromColumnList:" + e1.Message);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(713, 1, e1.Message);
			}
			IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
		}

		private void xmlPatternGen1_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Uses the same guard and pattern copy as XMLPatternChanged, but copies the helper's
		/// Namespaces list into the row's NamespacesList before resyncing the panel. Any failure is
		/// swallowed without logging.
		/// </summary>
		private void xmlPatternGen1_XMLDocumentLoaded(object sender, EventArgs e)
		{
			TableXMLIndexProperties kp = null;
			kp = (TableXMLIndexProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row);
			if (kp == null)
			{
				return;
			}
			if (kp.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE)
			{
				return;
			}
			kp.XMLPattern = xmlPatternGen1.txtQuery.Text;
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.TABLE).TraceInfo);
			try
			{
				if (this.keysListWidget1.gridKeys.Rows <= 1)
				{
					return;
				}
				TableXMLIndexProperties tabProp = (TableXMLIndexProperties)this.keysListWidget1.gridKeys.UserData(this.keysListWidget1.gridCurIndex);
				if (tabProp.ActionFlag == IBM.Data.Tools.BravoZa.Table.ACTION_FLAG.NONE)
				{
					return;
				}
				tabProp.NamespacesList = xmlPatternGen1.Namespaces;
				tabProp.SetTableXMLIndexProperties(tabProp);
				updatePropertyControlData(this.keysListWidget1.gridCurIndex, tabProp);
			}
			catch
			{
			}
		}
	}
}
