/*
 * Hosts the column-definition page of a table designer: a name section (name, schema, tablespace,
 * comment), a grid of columns and a properties panel for the selected column. FromObject and
 * ToObject move data between these widgets and the designer's Table object, copying the name
 * fields and converting grid rows to and from the table's sorted column list, while the XML
 * methods do nothing. Grid rows are filled in FromObject only after a script has executed;
 * otherwise they are loaded on first use by populateTblColWidget or a collapse/expand click, both
 * guarded by the designer's viewActivated[0] flag. Activation rebuilds the grid's context menu
 * and, in ALTER mode, locks name and schema, and primary-key changes are pushed to the keys view,
 * which sits at index 1 of the designer's views.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.GUI.Designers.Table
{
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]

    public class TableColumnsView : IBMVSDesignerView //UserControl
    {
        /// <summary>
        /// Section holding the table name, schema, tablespace and comment fields; ToObject reads
        /// them back into the Table.
        /// </summary>
        private IBM.Data.Tools.Widgets.ObjectNameWidget objectNameWidget1;
        /// <summary>
        /// Grid of column rows; grid row 0 is never read as a column, so column rows run from 1 to
        /// Rows - 1 and row N maps to data-table row N - 1.
        /// </summary>
        public IBM.Data.Tools.Widgets.ColumnsGridWidget columnsGridWidget1;
        /// <summary>
        /// Shows the properties of the selected grid row; InitializeTheChildren registers it with
        /// the grid.
        /// </summary>
        public IBM.Data.Tools.Widgets.ColumnPropertiesWidget columnPropertiesWidget1; 
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set in PostInitialize; stays null when the parent designer is not a TableDesigner.
        /// </summary>
        public TableDesigner tblDesigner;
        private string DEFAULT_TABLE_NAME = CNLS.loadString("DEFAULT_TABLE_NAME");

        /// <summary>
        /// Sets the XML root tag and hooks the activate and deactivate handlers, so the activation
        /// work (context menu, ALTER locking, key icons) runs each time the designer activates this
        /// view.
        /// </summary>
        public TableColumnsView() 
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            XMLManagerRootTagName = "TABLE_COLUMNS_VIEW_ROOT";

            //subscribe to DeActivate event
            OnDeActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(TableColumnsView_OnDeActivateHandler);
            OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(TableColumnsView_OnActivateHandler);
        }
    
        /// <summary>
        /// Left empty because this view keeps its data in the Table object rather than in the
        /// master DOM.
        /// </summary>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
        }
        //all user interface elements are resized here whenever current language culture is modified.
        public override void NLSize()
        {
            // All feature checks below need the designer's input to be a Table whose parent is a
            // DataConn; for any other input only the titles and accessibility strings are set.
            IBMVSDesigner pardesgnr = this.ParentDesigner;

            this.DesignerTitle = CNLS.loadString("TABLE_COLUMNS_VIEW_TITLE");
            this.ToolbarActivateToolTip = CNLS.loadString("TABLE_COLUMNS_VIEW_TITLE");
       
            objectNameWidget1.NLSize();
            columnPropertiesWidget1.TitleCaption = CNLS.loadString("TABLE_COLUMNS_VIEW_COL_PROP_SEC");

            //set the field name text ...for the table based on its type
            IBM.Data.Tools.BravoZa.Table tb = pardesgnr.InputObject as IBM.Data.Tools.BravoZa.Table;
            if (tb != null)
            {
                DataConn dataConn = tb.Parent as DataConn;
                if (dataConn != null)
                {
                    VSTable tblfldrprov = dataConn.VsConnInst.TablesFolderProvider;
          
                    // The node-group label is applied first, so when the connection supports both
                    // node groups and DBSPACE the DBSPACE label set below replaces it.
                    bool hasNodeGroup = dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(
                        ProviderFeature.NodeGroup_NODEGROUPS);
                    if (hasNodeGroup)
                    {
                        objectNameWidget1.ObjectTableSpace_Label =
                                CNLS.loadString("OBJNAME_WGT_TABLE_NODEGROUP_NAME");
                    }
                    bool hasDbSpace =
                        dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(
                        ProviderFeature.TableCreate_DBSPACE);
                    if (hasDbSpace)
                    {
                        objectNameWidget1.ObjectTableSpace_Label =
                            CNLS.loadString("OBJNAME_WGT_TABLE_NODEGROUP_DBSPACE_NAME");
                    }
                    bool hasCommentOnTable = dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.TableAlter_COMMENT_ON);
                    // When comments on tables are unsupported, the comment field is hidden rather
                    // than disabled.
                    if (!hasCommentOnTable)
                    {
                        objectNameWidget1.ShowObjectComment(false);
                    }

                    bool supportsTableOnwerEdit = dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(
                             ProviderFeature.Table_OWNER);
                    // With owner support, the schema field keeps its role but is labelled as the
                    // owner.
                    if (supportsTableOnwerEdit)
                    {
                        objectNameWidget1.ObjectSchema_Label =
                                CNLS.loadString("OBJNAME_WGT_TABLE_IDS_OWNER");
                    }
                    bool supportsColumnCommentOnEdit = dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(
                             ProviderFeature.TableAlterColumn_COMMENT_ON);
                    if (!supportsColumnCommentOnEdit)
                    {
                        // The comment column is looked up by its localized header text, so this
                        // works only while that string matches the header built by
                        // DefineGridColumns.
                        this.columnsGridWidget1.gridColumns.Grid.Cols[
                                     CNLS.loadString("TABCOLS_WGT_COMMENT")].Visible
                        = false;
                    }
                }
            }

            //(Last step) set the localized string to the accessible name and description...
            string accisbltyInfo = "";
            // Each grid button gets the same localized string as both its accessible name and
            // description; the strings match the context-menu texts built in initContextMenu.
            accisbltyInfo = CNLS.loadString("TABCOLS_ADD");
            this.columnsGridWidget1.btnAdd.AccessibleName = accisbltyInfo;//"Add Button";
            this.columnsGridWidget1.btnAdd.AccessibleDescription = accisbltyInfo; //"Add Button";

            accisbltyInfo = "";
            accisbltyInfo = CNLS.loadString("TABCOLS_DELETE");
            this.columnsGridWidget1.btnRemove.AccessibleName = accisbltyInfo;//"Delete Button";
            this.columnsGridWidget1.btnRemove.AccessibleDescription = accisbltyInfo;//"Delete Button";

            accisbltyInfo = "";
            accisbltyInfo = CNLS.loadString("TABCOLS_MOVE_UP");
            this.columnsGridWidget1.btnUp.AccessibleName = accisbltyInfo;//"Up Button";
            this.columnsGridWidget1.btnUp.AccessibleDescription = accisbltyInfo;//"Up Button";

            accisbltyInfo = "";
            accisbltyInfo = CNLS.loadString("TABCOLS_MOVE_DOWN");
            this.columnsGridWidget1.btnDown.AccessibleName = accisbltyInfo; //"Down Button";
            this.columnsGridWidget1.btnDown.AccessibleDescription = accisbltyInfo;//"Down Button";

            accisbltyInfo = "";
            accisbltyInfo = CNLS.loadString("TABCOLS_WGT_IMPORT");
            this.columnsGridWidget1.btnImport.AccessibleName = accisbltyInfo;//"Import Button";
            this.columnsGridWidget1.btnImport.AccessibleDescription = accisbltyInfo;//"Import Button";
        }

        /// <summary>
        /// Lets each widget set up its own accessibility first, then names and describes each
        /// widget as a whole by its section title.
        /// </summary>
        public override void Accesselize()
        {
            this.objectNameWidget1.Accesselize();
            this.columnsGridWidget1.Accesselize();
            this.columnPropertiesWidget1.Accesselize();

            this.objectNameWidget1.AccessibleName = this.objectNameWidget1.TitleCaption;
            this.objectNameWidget1.AccessibleDescription = this.objectNameWidget1.TitleCaption;
            this.columnsGridWidget1.AccessibleName = this.columnsGridWidget1.TitleCaption;
            this.columnsGridWidget1.AccessibleDescription = this.columnsGridWidget1.TitleCaption;
            this.columnPropertiesWidget1.AccessibleName = this.columnPropertiesWidget1.TitleCaption;
            this.columnPropertiesWidget1.AccessibleDescription = this.columnPropertiesWidget1.TitleCaption;
        }
    
        /// <summary>
        /// The children take the view as their manager; the columns grid gets its columns, shows
        /// the selected column's properties and asks the view to import columns.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            // Each widget takes this view as its manager with no XPath, since its data is not read
            // from XML.
            this.objectNameWidget1.Initialize(this, null);
            this.columnsGridWidget1.Initialize(this, null);
            this.columnPropertiesWidget1.Initialize(this, null);
            // Registering the properties panel before the columns are defined lets the grid show
            // the properties of whichever row is selected.
            this.columnsGridWidget1.RegisterPropertyControl(columnPropertiesWidget1);
            this.columnsGridWidget1.SetGridColumnsDefinition(this.columnsGridWidget1.DefineGridColumns());
            // The grid's Import button is routed to OnImportMethod, which needs the connection
            // known only to this view.
            this.columnsGridWidget1.OnImportHandler += new IBM.Data.Tools.Widgets.ColumnsGridWidget.ImportEventHandler(this.OnImportMethod);
        }

        protected override void PostInitialize()
        {
            // The schema list is filled from the connection only when the parent is a
            // TableDesigner and its input is a Table under a DataConn.
            tblDesigner = this.ParentDesigner as TableDesigner;
            if (tblDesigner != null)
            {
                IBM.Data.Tools.BravoZa.Table tb = this.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
                if (tb != null)
                {
                    DataConn dataConn = tb.Parent as DataConn;
                    if (dataConn != null)
                    {
                        this.objectNameWidget1.txtObjectSchema.PopulateTheSchemaComboBox(dataConn.VsConnInst);
                    }
                }
            }
            // Binds the mnemonic of the table-definition section title to the name widget's
            // collapse/expand button.
            this.AssignTheSectionHotKey(
                CNLS.loadString("TABLE_COLUMNS_VIEW_TABLE_DEF_SEC"),
                this.objectNameWidget1.CollapseExpandButton
              );

            this.F1HelpKeyword = "vs.ibmdb.dsgnr.coldefinitions";
            // Grid focus and column selection may fail before the grid is shown; any exception is
            // ignored so the rest of initialization still runs.
            try
            {
                this.columnsGridWidget1.gridColumns.Grid.Focus();
                this.columnsGridWidget1.gridColumns.Grid.Col = 2;
                int colSelected = columnsGridWidget1.gridColumns.Grid.Col;
            }
            catch { }
            // Focus ends on the table name field, replacing the grid focus set just above.
            this.objectNameWidget1.txtObjectName.Focus();

            // The first click on the columns section triggers the lazy column load in
            // OnCollapseExpandButtonClick.
            this.columnsGridWidget1.CollapseExpandButton.Click += new System.EventHandler(this.OnCollapseExpandButtonClick);
        }

        public override void ToXML()
        {
            // Nothing is written to the DOM; the view's data is synchronized through ToObject
            // instead.
            System.Xml.XmlDocument masterDom = this.MasterModelDOM;

            //we do nothing instead call fromObject and toObject
            //because the data entered on this view is not xmlized
            //but instead synchronized to its BackingStore (Table object)
        }

        //nothing is done in FromXML...instead toObject and fromObject are 
        //called....
        public override void FromXML()
        {
        }
  
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released here; the base class finishes the disposal.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.objectNameWidget1 = new IBM.Data.Tools.Widgets.ObjectNameWidget();
            this.columnsGridWidget1 = new IBM.Data.Tools.Widgets.ColumnsGridWidget();
            this.columnPropertiesWidget1 = new IBM.Data.Tools.Widgets.ColumnPropertiesWidget();
            this.SuspendLayout();
            // 
            // objectNameWidget1
            // 
            this.objectNameWidget1.CodeGenerator = null;
            this.objectNameWidget1.DataConnectionXML = null;
            this.objectNameWidget1.ExpandInitially = true;
            this.objectNameWidget1.IncludeConnectionXML = true;
            this.objectNameWidget1.Location = new System.Drawing.Point(50, 15);
            this.objectNameWidget1.MasterModelDOM = null;
            this.objectNameWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.objectNameWidget1.ModelDOMXpath = null;
            this.objectNameWidget1.Name = "objectNameWidget1";
            this.objectNameWidget1.ObjectComment = "";
            this.objectNameWidget1.ObjectComment_Label = "";
            this.objectNameWidget1.ObjectName = "";
            this.objectNameWidget1.ObjectName_Label = "";
            this.objectNameWidget1.ObjectSchema = "";
            this.objectNameWidget1.ObjectSchema_Label = "";
            this.objectNameWidget1.ObjectTableSpace = "";
            this.objectNameWidget1.ObjectTableSpace_Label = "";
            this.objectNameWidget1.OriginalMasterModelDOM = null;
            this.objectNameWidget1.Sectionlize = true;
            this.objectNameWidget1.Size = new System.Drawing.Size(376, 117);
            this.objectNameWidget1.TabIndex = 0;
            this.objectNameWidget1.UIManager = null;
            this.objectNameWidget1.Value = null;
            this.objectNameWidget1.XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
            // 
            // columnsGridWidget1
            // 
            this.columnsGridWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.columnsGridWidget1.CodeGenerator = null;
            this.columnsGridWidget1.DataConnectionXML = null;
            this.columnsGridWidget1.ExpandInitially = false;
            this.columnsGridWidget1.IncludeConnectionXML = true;
            this.columnsGridWidget1.Location = new System.Drawing.Point(19, 150);
            this.columnsGridWidget1.MasterModelDOM = null;
            this.columnsGridWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.columnsGridWidget1.ModelDOMXpath = null;
            this.columnsGridWidget1.Name = "columnsGridWidget1";
            this.columnsGridWidget1.OriginalMasterModelDOM = null;
            this.columnsGridWidget1.Sectionlize = true;
            this.columnsGridWidget1.Size = new System.Drawing.Size(407, 200);
            this.columnsGridWidget1.TabIndex = 1;
            this.columnsGridWidget1.UIManager = null;
            this.columnsGridWidget1.Value = null;
            this.columnsGridWidget1.XMLManagerRootTagName = "TABLE_COLUMNS_WIDGET";
            // 
            // columnPropertiesWidget1
            // 
            this.columnPropertiesWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.columnPropertiesWidget1.CodeGenerator = null;
            this.columnPropertiesWidget1.DataConnectionXML = null;
            this.columnPropertiesWidget1.ExpandInitially = false;
            this.columnPropertiesWidget1.IncludeConnectionXML = true;
            this.columnPropertiesWidget1.Location = new System.Drawing.Point(63, 346);
            this.columnPropertiesWidget1.MasterModelDOM = null;
            this.columnPropertiesWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.columnPropertiesWidget1.ModelDOMXpath = null;
            this.columnPropertiesWidget1.Name = "columnPropertiesWidget1";
            this.columnPropertiesWidget1.OriginalMasterModelDOM = null;
            this.columnPropertiesWidget1.Sectionlize = true;
            this.columnPropertiesWidget1.Size = new System.Drawing.Size(282, 265);
            this.columnPropertiesWidget1.TabIndex = 2;
            this.columnPropertiesWidget1.UIManager = null;
            this.columnPropertiesWidget1.Value = null;
            this.columnPropertiesWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // TableColumnsView
            // 
            this.Controls.Add(this.columnPropertiesWidget1);
            this.Controls.Add(this.columnsGridWidget1);
            this.Controls.Add(this.objectNameWidget1);
            this.Name = "TableColumnsView";
            this.Size = new System.Drawing.Size(457, 748);
            this.Load += new System.EventHandler(this.TableColumnsView_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void TableColumnsView_Load(object sender, System.EventArgs e)
        {
        }

        private void newObjectNameWidget1_Load(object sender, System.EventArgs e)
        {

        }

        private void tableColumnsWidget1_Load(object sender, System.EventArgs e)
        {

        }

        #region FromObject/ToObject(Core obj)
        //populates the user interface from the assigned BackingObject[Table]
        public override void FromObject(Core obj)
        {
            // Any exception while filling the UI is written to the trace and swallowed, so the
            // view may be left partly filled.
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);

                IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
                if (tbl == null)
                    return;

                // When the designer carries user data and the table has no name (null or blank),
                // the third entry of that data is used as the name; a non-string entry there
                // throws and is caught below.
                object[] UserData = this.ParentDesigner.UserData;
                if (UserData != null)
                {
                    if (UserData[2] != null)
                    {
                        if (tbl.Name == null || tbl.Name.Trim().Length == 0)
                        {
                            tbl.Name = (string)UserData[2];
                        }
                    }
                }

                this.objectNameWidget1.ObjectName = tbl.Name;
                this.objectNameWidget1.ObjectSchema = tbl.SchemaName;
                this.objectNameWidget1.ObjectTableSpace = tbl.TableSpace;
                this.objectNameWidget1.ObjectComment = tbl.Comment;

                // Columns are loaded here only after a script has run; before that they are loaded
                // lazily by populateTblColWidget or the collapse/expand click.
                if (((TableDesigner)this.ParentDesigner).scriptExecuted)
                {
                    setColumnsFromObject(tbl);
                }
              
                // In ALTER mode the name and schema of an existing table cannot be changed.
                if (this.Mode == IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                {
                    restrictUIForAlter();
                }

            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceError, ex.Message);
                VsaiDB2Trace.FncData(156, 1, ex.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);
        }

        /// <summary>
        /// Rebuilds every grid row from the table's sorted column list in key order, pairing each
        /// TableColumn with a new properties object from the table. A null table or an empty list
        /// leaves the grid untouched, so old rows stay in place.
        /// </summary>
        public void setColumnsFromObject(IBM.Data.Tools.BravoZa.Table tbl)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);

            if (tbl == null || tbl.ListOfColumns == null || tbl.ListOfColumns.Count == 0)
                return;

            System.Collections.SortedList listOfCols = tbl.ListOfColumns;
            // Cell-enter and row/column-change handling is switched off only while the grid
            // contents are cleared, so clearing does not run selection logic on rows that are
            // being removed.
            this.columnsGridWidget1.SkipEnterCell_And_AfterRowColChange= true;
            this.columnsGridWidget1.gridColumns.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);
            this.columnsGridWidget1.SkipEnterCell_And_AfterRowColChange = false;
            System.Collections.IEnumerator keyEnum = listOfCols.Keys.GetEnumerator();
            TableColumnProperties tableColProps = null;
            while (keyEnum.MoveNext())
            {
                TableColumn tableCol = listOfCols[keyEnum.Current] as TableColumn;
                tableColProps = null;
                if (tbl != null)
                {
                    // Each row gets its own properties object, created by the table, which wraps
                    // the column.
                    tableColProps = tbl.CreateUIParamPropertyInst() as TableColumnProperties;
                }
                if (tableCol != null)
                {
                    tableColProps.ContainedObject = tableCol;
                }
                // Per-row field enabling is skipped while adding rows and run once after the loop,
                // using the last column's data type.
                this.columnsGridWidget1.skipEnableDisableCall = true;
                this.columnsGridWidget1.AddGridRow(tableColProps);
                this.columnsGridWidget1.skipEnableDisableCall = false;
                // Selects the row just added (the last one) so the primary-key icon is set on it.
                this.columnsGridWidget1.gridColumns.Row = columnsGridWidget1.gridColumns.Rows - 1;
                this.columnsGridWidget1.setPKIcon(columnsGridWidget1.gridColumns.Row);
            } // while (keyEnum.MoveNext())
            this.columnsGridWidget1.EnableDisableFields(tableColProps.DataType);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);
        }

        /// <summary>
        /// Rebinds the existing grid rows to the columns of the given table without adding or
        /// removing rows; row N takes the Nth column in key order. It does nothing when the list is
        /// null or empty, or when its count differs from the grid's column rows.
        /// </summary>
        public void UpdateColumnsFromObject(IBM.Data.Tools.BravoZa.Table tbl)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);

            if (tbl == null ||
               tbl.ListOfColumns == null ||
               tbl.ListOfColumns.Count == 0)
                return;

            System.Collections.SortedList listOfCols = tbl.ListOfColumns;

            System.Collections.IEnumerator keyEnum = listOfCols.Keys.GetEnumerator();
            int row = 1;
            // Example: 3 columns and Rows == 4 (row 0 plus rows 1 to 3) pass; 3 columns and Rows
            // == 3 return without changes.
            if (listOfCols.Count != (columnsGridWidget1.gridColumns.Rows - 1))
            {
                //this means the grid columns recived from the data grid 
                //has lost some columns
                return;

            }
            TableColumnProperties tableColProps = null;
            while (keyEnum.MoveNext())
            {
                TableColumn tableCol = listOfCols[keyEnum.Current] as TableColumn;
                tableColProps = null;
                tableColProps =
                    columnsGridWidget1.gridColumns.UserData(row++)
                    as TableColumnProperties;
                // Rows without properties, and list entries that are not TableColumns, are
                // skipped, but the row counter still advances so later columns stay aligned.
                if (tableColProps != null && tableCol != null)
                {
                    tableColProps.ContainedObject = tableCol;
                    // row was already incremented above, so row - 1 is the row just updated.
                    this.columnsGridWidget1.setPKIcon(row - 1);
                }
            } // while (keyEnum.MoveNext())

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);
        }

        //This is called when Table object is in ALTER Mode ie; the designer is currently been opened for ALTER
        private void restrictUIForAlter()
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);

                //Table name and schema are disabled in ALTER mode
                this.objectNameWidget1.EnableField(
                    ObjectNameWidget.OBJECT_FIELDS.OBJECT_NAME, false);
                this.objectNameWidget1.EnableField(
                    ObjectNameWidget.OBJECT_FIELDS.OBJECT_SCHEMA, false);
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceError, ex.Message);
                VsaiDB2Trace.FncData(157, 1, ex.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);
        }

        //populate back from the UI Widget into teh assigned BackingStore Table Object
        public override void ToObject(Core obj)
        {
            // Errors while writing back are traced and swallowed; the Table may then hold a
            // partial update.
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);

                IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
                if (tbl == null)
                    return;

                // Name fields are copied before the columns, so a failure in populateTableColumns
                // still leaves the new name, schema, tablespace and comment on the table.
                tbl.Name = objectNameWidget1.ObjectName;
                tbl.SchemaName = objectNameWidget1.ObjectSchema;
                tbl.TableSpace = objectNameWidget1.ObjectTableSpace;
                tbl.Comment = objectNameWidget1.ObjectComment;
                populateTableColumns(tbl);
            }
            catch (Exception ex)
            {

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceError, ex.Message);
                VsaiDB2Trace.FncData(155, 1, ex.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);
        }

        /// <summary>
        /// Replaces the table's column list with clones of the columns held by the grid rows, keyed
        /// by grid position minus one. The list is cleared before the data source is checked, so a
        /// missing data source leaves the table with no columns.
        /// </summary>
        public void populateTableColumns(IBM.Data.Tools.BravoZa.Table tbl)
        {
            System.Collections.SortedList listOfCols = tbl.ListOfColumns;
            if (listOfCols == null)
                return;
            // Clearing the list the table already holds means the table is updated in place; the
            // assignment at the end gives back the same list.
            listOfCols.Clear();
            System.Data.DataTable dt = columnsGridWidget1.gridColumns.DataSource;
            if (dt == null)
                return;

            // Grid rows start at 1, so the loop runs to dt.Rows.Count inclusive; with 3 data rows
            // it reads grid rows 1, 2 and 3 and adds keys 0, 1 and 2.
            for (int rows = 1; rows <= dt.Rows.Count; rows++)
            {
                TableColumn tableCol = null;
                TableColumnProperties tableColProps =
                         (TableColumnProperties)
                          columnsGridWidget1.gridColumns.UserData(rows);
                // A row without properties adds no entry but still uses up its key, so the keys
                // can have gaps, for example 0 and 2 when row 2 is empty.
                if (tableColProps != null)
                {
                    // The list receives the result of Clone, not the object wrapped by the row.
                    tableCol = (TableColumn)
                        ((TableColumn)tableColProps.ContainedObject).Clone();
                    //key increments with every entry from 0
                    listOfCols.Add(rows - 1, tableCol);
                }
            }
            // SortedList orders integer keys ascending, so the table's columns follow grid order
            // when enumerated later.
            tbl.ListOfColumns = listOfCols;
        }

        /// <summary>
        /// This function is called after every time the values in the PK1..9
        /// positions are changed in the Columns View..This function is called
        /// after the case has been validated
        /// </summary>
        public void OnAfterUpdatePKeyInfoMethod()
        {
            //we find the view handler for the PK Keys and let it refresh
            //its primary key information
            if (this.ParentDesigner != null && 
                this.ParentDesigner.ListOfDesignerViews.Count > 1)
            {
                // Relies on the keys view being the designer's second view; the Count check above
                // keeps the index in range, and any other view type is ignored.
                TableKeysView  tblKeysView = 
                        this.ParentDesigner.ListOfDesignerViews[1]
                                as TableKeysView;
                if (tblKeysView != null)
                {
                    // Sets the changed flag before asking the keys view to refresh, so the refresh
                    // sees the change.
                    tblKeysView.pkPropertyChanged = true;
                    tblKeysView.UpdatePKeyInfoFromColumnsView();

                }
            }
        }
        /// <summary>
        /// Opens the column-import dialog for the current connection and appends the chosen columns
        /// to the grid. It returns early when the sender is not a columns grid or the designer
        /// input is not a Table under a DataConn; any other failure is traced and swallowed.
        /// </summary>
        public void OnImportMethod(object sender, System.EventArgs e)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);

                IBM.Data.Tools.Widgets.ColumnsGridWidget columnsWidget = sender as IBM.Data.Tools.Widgets.ColumnsGridWidget;
              
                if (columnsWidget == null)
                    return;

                IBM.Data.Tools.BravoZa.Table tb = this.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
                if (tb == null)
                    return;
                IBM.Data.Tools.BravoZa.DataConn dataConn = tb.Parent as IBM.Data.Tools.BravoZa.DataConn;
                if (dataConn == null)
                    return;

                IBM.Data.Tools.db2vcmui.gui.IBMVSTblMappingImport tblMapImport2 =
                    new IBM.Data.Tools.db2vcmui.gui.IBMVSTblMappingImport();

                tblMapImport2.VsConnInst = dataConn.VsConnInst;
                // The dialog reuses the grid's SQL analyzer and starts from the schema currently
                // typed in the name section.
                tblMapImport2.SetSQLAnalyzer(columnsWidget.m_db2ParserAnalyzer);

                tblMapImport2.Init(columnsWidget.DataConnectionXML, CNLS.loadString("IMPORT"),
                    this.objectNameWidget1.ObjectSchema);
                tblMapImport2.ShowDialog();

                // A cancelled dialog is disposed and nothing is imported.
                if (tblMapImport2.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    tblMapImport2.Dispose();
                    return;
                }

                // Get the new columns and populate the grid
                System.Collections.ArrayList newcollsArrayList = tblMapImport2.ListOfImportedTables;
                // The imported list is read before the dialog is disposed, and only then passed to
                // the grid.
                tblMapImport2.Dispose();

                columnsGridWidget1.PopulateTheTableColumnListWithImportedCols(newcollsArrayList);
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceError,
                    "Error in importing columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceError, exc.Message);

                VsaiDB2Trace.FncData(158, 1, exc.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceInfo);


        }
 
        #region ContextMenu
        /// <summary>
        /// Builds a fresh context menu for the grid on each activation and disposes the one it
        /// replaces, so repeated activations do not pile up menus. Each item forwards to the
        /// matching grid button handler.
        /// </summary>
        private void initContextMenu()
        {
            ContextMenu contextMenu2 = new ContextMenu();

            MenuItem AddItem = new MenuItem();
            AddItem.Text = CNLS.loadString("TABCOLS_ADD");
            MenuItem DeleteItem = new MenuItem();
            DeleteItem.Text = CNLS.loadString("TABCOLS_DELETE");
            MenuItem UpItem = new MenuItem();
            UpItem.Text = CNLS.loadString("TABCOLS_MOVE_UP");
            MenuItem DownItem = new MenuItem();
            DownItem.Text = CNLS.loadString("TABCOLS_MOVE_DOWN");
            MenuItem ImportItem = new MenuItem();
            ImportItem.Text = CNLS.loadString("TABCOLS_WGT_IMPORT");

            contextMenu2.MenuItems.AddRange(new MenuItem[] { AddItem, DeleteItem, UpItem, DownItem, ImportItem });

            AddItem.Click += new System.EventHandler(this.add);
            DeleteItem.Click += new System.EventHandler(this.remove);
            UpItem.Click += new System.EventHandler(this.up);
            DownItem.Click += new System.EventHandler(this.down);
            ImportItem.Click += new System.EventHandler(this.import);

            ContextMenu oldContextMenu = this.columnsGridWidget1.ContextMenu;
            this.columnsGridWidget1.ContextMenu = contextMenu2;
            if (oldContextMenu != null)
                oldContextMenu.Dispose();
        }
        /// <summary>
        /// Context-menu items call the grid's button handlers with this view as sender, so they
        /// behave like the buttons.
        /// </summary>
        public void add(object sender, System.EventArgs e)
        {
            this.columnsGridWidget1.btnAdd_Click(this, new System.EventArgs());
        }

        public void remove(object sender, System.EventArgs e)
        {
            this.columnsGridWidget1.btnRemove_Click(this, new System.EventArgs());
        }

        public void up(object sender, System.EventArgs e)
        {
            this.columnsGridWidget1.btnUp_Click(this, new System.EventArgs());
        }

        public void down(object sender, System.EventArgs e)
        {
            this.columnsGridWidget1.btnDown_Click(this, new System.EventArgs());
        }

        public void import(object sender, System.EventArgs e)
        {
            this.columnsGridWidget1.btnImport_Click(this, new System.EventArgs());
        }

        #endregion

        //handler that is called when the designer is activated
        private bool TableColumnsView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            // The context menu is rebuilt here because this handler runs on every activation of
            // the view.
            initContextMenu();
            //check if the mode is Alter mode before trying ot disable UI
            if (this.Mode == IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                restrictUIForAlter();
            // Key icons are redrawn for every column row (1 to Rows - 1), since key changes may
            // have been made in the keys view while this view was inactive.
            for (int rows = 1;rows < columnsGridWidget1.gridColumns.Rows; rows++)
            {
                columnsGridWidget1.setPKIcon(rows);
            }

            //This is a work around to refresh prop grid information
            //since we use a singleton property window for all tables

            columnsGridWidget1.ColProperties.ColumnProperty.RefreshProperty();
            // Returning true lets the activation proceed.
            objectNameWidget1.txtObjectName.Focus();
            return true;
        }

        //handler that is called when the designer is deactivated
        private bool TableColumnsView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            // Deactivation needs no work here; returning true lets it proceed.
            return true;
        }

        //function to validate the table's column data
        private bool ValidateData()
        {
            try
            {
                if (!StringUtil.bIsStringValid(objectNameWidget1.ObjectName))
                {
                    MessageBox.Show(CNLS.loadString("TABCOLS_NO_TABLE_NAME"));
                    return false;
                }

                int i = 0;
                System.Data.DataTable dt = columnsGridWidget1.gridColumns.DataSource;
                for (i = 0; i < columnsGridWidget1.gridColumns.Rows - 1; i++)
                {
                    object[] myobjarr = dt.Rows[i].ItemArray;

                    if ((myobjarr[0] == null || myobjarr[0].ToString().Length == 0))
                    {
                        System.Windows.Forms.MessageBox.Show(CNLS.loadString("TABCOLS_NO_COLUMN_NAME"));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {  
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER_TABLE).TraceError, ex.Message);
                VsaiDB2Trace.FncData(159, 1, ex.StackTrace);
            }
            return true;
        }

        private void TableColumnsView_OnCloseHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
        
        }

        //returns a list box filled with the schema names known to the schema field
        public ListBox SchemaList()
        {
            // Fills a new list box with the name of every schema known to the schema field, in the
            // order of its sorted list.
            ListBox listBox = new ListBox();
            object pardesgnr = this.ParentDesigner.ListOfDesignerViews[0];

            System.Collections.SortedList sortedSchemaList = this.objectNameWidget1.txtObjectSchema.ListOfSchemaObjects;

            for (int i = 0; i < sortedSchemaList.Count; i++)
            {
                IBM.Data.Tools.db2vcmui.gui.SchemaObject schema = sortedSchemaList.GetByIndex(i) as IBM.Data.Tools.db2vcmui.gui.SchemaObject;

                listBox.Items.Add(schema.Name);
            }
         
            return listBox;
        }

        /// <summary>
        /// Script execution enables some grid cells, so they are disabled again for ALTER after it
        /// finishes.
        /// </summary>
        public override void AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
        {
            //Reset all fields to be Disabled, as some fields have been Enabled
            columnsGridWidget1.disableGridCellsForAlter();
        }
        //This method populates the tablespaces for the combo box for Objname wdgt
        public void PopulateTheTableSpaceComboBox()
        {
            try
            {
                // Adds each tablespace name from the connection to the tablespace combo box,
                // formatted as a model identifier; blank names and names already in the box are
                // skipped, so calling it again adds no duplicates.
                System.Collections.ArrayList tblspcNames = new System.Collections.ArrayList();
                IBM.Data.Tools.BravoZa.Table tb = this.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
                if (tb == null)
                    return;
              
                IBM.Data.Tools.BravoZa.DataConn dataConn = tb.Parent as IBM.Data.Tools.BravoZa.DataConn;
                if (dataConn == null)
                    return;
              
                // The out parameter replaces the list created above.
                UIUtilities.GetListOfTablespaces(dataConn, out tblspcNames);

                if (tblspcNames != null)
                {
                    for (int i = 0; i < tblspcNames.Count; i++)
                    {
                        // Duplicates are checked after formatting, so two raw names that format to
                        // the same identifier give one entry.
                        string tablespaceName = SQLIdentifierFormatter.FormatModelIdentifier(((string)tblspcNames[i]));
                            // keep the items unique
                            if (tablespaceName != null && 
                                tablespaceName.Trim().Length != 0 &&
                                !this.objectNameWidget1.cmbObjectTablespace.Items.Contains(tablespaceName))
                            {
                                this.objectNameWidget1.cmbObjectTablespace.Items.Add(tablespaceName);
                            }
                    }

                }
            }
            catch (Exception e5)
            {
                // Failures are traced and swallowed; names added before the failure stay in the
                // combo box.
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.DESIGNER_TABLE).TraceError, e5.StackTrace);
                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(160, 1, e5.StackTrace);
            }
        }
        /// <summary>
        /// Returns the text before the first comma of the key's name, which is the key itself when
        /// modifiers are present: for Alt+C, "C, Alt" gives "C". Without a comma it returns null.
        /// </summary>
        private string getKey(Keys keyData)
        {
            string keyStr = keyData.ToString().Trim().ToUpperInvariant();
            int ind = keyStr.IndexOf("" + ",");
            if (ind == -1)
                return null;

            return (keyStr.Substring(0,ind));
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only key names where "ALT" appears after the start are handled, for example "C,
            // ALT"; a bare Alt key gives index 0 and is skipped.
            if (keyData.ToString().ToUpperInvariant().IndexOf("ALT") > 0)
            {
                //we found the ALT we need to contiue 
                //the process here

                string keyInString = this.getKey(keyData);
                // The ampersand turns the key into a mnemonic marker, so Alt+C searches the
                // section titles for "&C".
                keyInString = "&" + keyInString;

                //now verify with the strings

                System.Diagnostics.Trace.WriteLine(keyInString);
                //if the character was found in the string
                if (CNLS.loadString("TABLE_COLUMNS_VIEW_COLS_SEC").ToUpperInvariant().IndexOf(
                    keyInString.ToUpperInvariant()) >= 0)
                {
                    //we have a match for the columns widget
                    this.columnsGridWidget1.CollapseExpandButton.Focus();
                }
                else  if (CNLS.loadString("TABLE_COLUMNS_VIEW_COL_PROP_SEC").ToUpperInvariant().IndexOf(
                    keyInString.ToUpperInvariant()) >= 0)
                {
                    //we have a match for the column properties widget
                    this.columnPropertiesWidget1.CollapseExpandButton.Focus();
                }

            }
            // The key is always passed on to the base class, so the mnemonic focus change does not
            // consume it; when both titles contain the mnemonic, the columns section wins because
            // it is checked first.
            return base.ProcessCmdKey (ref msg, keyData);
        }

        /// <summary>
        /// Makes sure the grid is loaded before a script is generated, then restores the row
        /// selection and focus in the grid.
        /// </summary>
        public override void OnExecuteBeforeScript(object sender, IBMVSScriptEventArgs args)
        {
            populateTblColWidget(sender);

            // When in Alter Mode, if the following happens:
            // 1. Click tab to Columns View 
            // 2. Add a new Column 
            // 3. Switch to Keys View and change the Column name in Keys View combo 
            // 4. Go back to Columns View, modifying any field, switch to Script, Press Ctrl+Enter
            // >>>The selection in the Keys View column combo box disappears.
            // We are using a work-around to set it back to the previous state!

            // Reselect the row
            int currentRow = columnsGridWidget1.gridColumns.Row;
            // Setting the row to its own value makes the grid select it again; column 1 is then
            // chosen and focus returns to the grid.
            columnsGridWidget1.gridColumns.Row = currentRow;
            // Select Column: Data Type
            columnsGridWidget1.gridColumns.Col = 1;
            // Set focus on the grid...
            columnsGridWidget1.gridColumns.SetFocus();
            
        }

        /// <summary>
        /// Loads the grid once, from the Clone of the designer's original input object rather than
        /// the object itself, then marks view 0 as activated and activates the keys view. Later
        /// calls do nothing until the flag is cleared.
        /// </summary>
        public void populateTblColWidget(object sender)
        {
            if (!((TableDesigner)this.ParentDesigner).viewActivated[0])
            {    
                 this.setColumnsFromObject((IBM.Data.Tools.BravoZa.Table)this.ParentDesigner.OriginalInputObject.Clone());
                 ((TableDesigner)this.ParentDesigner).viewActivated[0] = true;
                 ((TableKeysView)this.ParentDesigner.GetView(1)).activateKeysView(sender);
            }
        }
        /// <summary>
        /// Does the same one-time load as populateTblColWidget, sharing the viewActivated[0] flag,
        /// and then moves focus into the grid; later clicks only expand or collapse the section.
        /// </summary>
        public void OnCollapseExpandButtonClick(Object sender,System.EventArgs e)
        {
            if (!((TableDesigner)this.ParentDesigner).viewActivated[0])
            {
                this.setColumnsFromObject((IBM.Data.Tools.BravoZa.Table)this.ParentDesigner.OriginalInputObject.Clone());
                ((TableDesigner)this.ParentDesigner).viewActivated[0] = true;
              
                ((TableKeysView)this.ParentDesigner.GetView(1)).activateKeysView(sender);
                this.columnsGridWidget1.gridColumns.SetFocus();

            }
        }
        #endregion //FromObject/ToObject
    }
}
