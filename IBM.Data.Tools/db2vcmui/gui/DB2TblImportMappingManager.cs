/*
 * A Windows Forms control for choosing database columns to import. The user picks a schema and
 * browses its tables and columns in a multi-selection tree, then moves columns into a list on the
 * right or back again. The control must be set up through InitializeTheChildren before anything
 * else, because that call creates the lists every other method uses. A schema change rebuilds
 * ListOfTables and then the tree. Chosen columns persist in ListOfImportedTables across schema
 * changes, and table objects holding a chosen column are reused. OK, Cancel and Help only raise
 * events for the host.
 */
using System;
using System.Data ;
using System.Collections ;
using System.ComponentModel;
using System.Drawing ;
using System.Windows.Forms ;


using IBM.Data.DB2;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.db2vcmui.gui
{
  using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

  /// <summary>
  /// Summary description for DB2TblImportMappingManager.
  /// </summary>
  /// 

  public class DB2TblImportMappingManager : IBMVSBaseUIManager
  {
    #region constructor et al

    /// <summary>
    /// Designer setup runs first so the child controls exist before IME mode and the user's font
    /// settings are applied to this control.
    /// </summary>
    public DB2TblImportMappingManager()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      
      this.SqlAnalyzer=null;

      _CNLS.SetControlsImeModeProperty( this ) ;
     
      // Updating the settingss...
      IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForControl(this);

      helpProvider1 = new HelpProvider() ;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Child components are disposed only on an explicit Dispose call; on the finalizer path
      // (disposing false) they are left alone and only the base cleanup runs.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2TblImportMappingManager));
      this.AvailTblTree = new IBMVSMultiSelectionTreeView();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.dB2SchemaConnComboBox1 = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
      this.SchemaNameLabel = new System.Windows.Forms.Label();
      this.MoveLeftBtn = new System.Windows.Forms.Button();
      this.OkBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.HelpBtn = new System.Windows.Forms.Button();
      this.MoveRightItemBtn = new System.Windows.Forms.Button();
      this.AvailTblLabel = new System.Windows.Forms.Label();
      this.SelectedTblLbl = new System.Windows.Forms.Label();
      this.SelectedColListView = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.dataTable1 = new System.Data.DataTable();
      this.dataTable2 = new System.Data.DataTable();
      this.ExpandAllBtn = new System.Windows.Forms.Button();
      this.CollapseAllBtn = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
      this.SuspendLayout();
      // 
      // AvailTblTree
      // 
      resources.ApplyResources(this.AvailTblTree, "AvailTblTree");
      this.AvailTblTree.BackColor = System.Drawing.SystemColors.Window;
      this.AvailTblTree.FullRowSelect = true;
      this.AvailTblTree.HideSelection = false;
      this.AvailTblTree.ImageList = this.imageList1;
      this.AvailTblTree.ItemHeight = 16;
      this.AvailTblTree.Name = "AvailTblTree";
      this.AvailTblTree.SelNode = null;
      this.AvailTblTree.Sorted = true;
      this.AvailTblTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AvailTblTree_AfterSelect);
      this.AvailTblTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AvailTblTree_MouseMove);
      this.AvailTblTree.BeforeSelNodeChanged += new System.EventHandler(this.AvailTblTree_BeforeSelNodeChanged);
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // dB2SchemaConnComboBox1
      // 
      resources.ApplyResources(this.dB2SchemaConnComboBox1, "dB2SchemaConnComboBox1");
      this.dB2SchemaConnComboBox1.CurrentConnXML = null;
      this.dB2SchemaConnComboBox1.CurrentValue = "";
      this.dB2SchemaConnComboBox1.DB2SchemaName = "";
      this.dB2SchemaConnComboBox1.Name = "dB2SchemaConnComboBox1";
      this.dB2SchemaConnComboBox1.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.dB2SchemaConnComboBox1_OnDB2SchemaChanged);
      // 
      // SchemaNameLabel
      // 
      resources.ApplyResources(this.SchemaNameLabel, "SchemaNameLabel");
      this.SchemaNameLabel.Name = "SchemaNameLabel";
      // 
      // MoveLeftBtn
      // 
      resources.ApplyResources(this.MoveLeftBtn, "MoveLeftBtn");
      this.MoveLeftBtn.Name = "MoveLeftBtn";
      this.MoveLeftBtn.Click += new System.EventHandler(this.MoveLeftBtn_Click);
      // 
      // OkBtn
      // 
      resources.ApplyResources(this.OkBtn, "OkBtn");
      this.OkBtn.Name = "OkBtn";
      this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
      // 
      // CancelBtn
      // 
      resources.ApplyResources(this.CancelBtn, "CancelBtn");
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
      // 
      // HelpBtn
      // 
      resources.ApplyResources(this.HelpBtn, "HelpBtn");
      this.HelpBtn.Name = "HelpBtn";
      this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
      // 
      // MoveRightItemBtn
      // 
      resources.ApplyResources(this.MoveRightItemBtn, "MoveRightItemBtn");
      this.MoveRightItemBtn.Name = "MoveRightItemBtn";
      this.MoveRightItemBtn.Click += new System.EventHandler(this.button1_Click);
      // 
      // AvailTblLabel
      // 
      resources.ApplyResources(this.AvailTblLabel, "AvailTblLabel");
      this.AvailTblLabel.Name = "AvailTblLabel";
      // 
      // SelectedTblLbl
      // 
      resources.ApplyResources(this.SelectedTblLbl, "SelectedTblLbl");
      this.SelectedTblLbl.Name = "SelectedTblLbl";
      // 
      // SelectedColListView
      // 
      resources.ApplyResources(this.SelectedColListView, "SelectedColListView");
      this.SelectedColListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			   this.columnHeader1,
																			   this.columnHeader2});
      this.SelectedColListView.FullRowSelect = true;
      this.SelectedColListView.GridLines = true;
      this.SelectedColListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.SelectedColListView.HideSelection = false;
      this.SelectedColListView.Name = "SelectedColListView";
      this.SelectedColListView.SmallImageList = this.imageList1;
      this.SelectedColListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.SelectedColListView.UseCompatibleStateImageBehavior = false;
      this.SelectedColListView.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // columnHeader2
      // 
      resources.ApplyResources(this.columnHeader2, "columnHeader2");
      // 
      // dataTable1
      // 
      this.dataTable1.Namespace = "";
      this.dataTable1.TableName = "TABLE1";
      // 
      // dataTable2
      // 
      this.dataTable2.Namespace = "";
      this.dataTable2.TableName = "TABLE1";
      // 
      // ExpandAllBtn
      // 
      resources.ApplyResources(this.ExpandAllBtn, "ExpandAllBtn");
      this.ExpandAllBtn.Name = "ExpandAllBtn";
      this.ExpandAllBtn.Click += new System.EventHandler(this.ExpandBtn_Click);
      // 
      // CollapseAllBtn
      // 
      resources.ApplyResources(this.CollapseAllBtn, "CollapseAllBtn");
      this.CollapseAllBtn.Name = "CollapseAllBtn";
      this.CollapseAllBtn.Click += new System.EventHandler(this.CollapseBtn_Click);
      // 
      // DB2TblImportMappingManager
      // 
      this.Controls.Add(this.CollapseAllBtn);
      this.Controls.Add(this.ExpandAllBtn);
      this.Controls.Add(this.SelectedColListView);
      this.Controls.Add(this.SelectedTblLbl);
      this.Controls.Add(this.AvailTblLabel);
      this.Controls.Add(this.MoveRightItemBtn);
      this.Controls.Add(this.OkBtn);
      this.Controls.Add(this.CancelBtn);
      this.Controls.Add(this.HelpBtn);
      this.Controls.Add(this.MoveLeftBtn);
      this.Controls.Add(this.SchemaNameLabel);
      this.Controls.Add(this.dB2SchemaConnComboBox1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.AvailTblTree);
      this.Name = "DB2TblImportMappingManager";
      resources.ApplyResources(this, "$this");
      this.Load += new System.EventHandler(this.DB2TblImportMappingManager_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.DB2TblImportMappingManager_Paint);
      ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region member variables
    #region control variables

    private System.Windows.Forms.GroupBox groupBox1;
    private IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox dB2SchemaConnComboBox1;
    private IBMVSMultiSelectionTreeView AvailTblTree;
    private System.Windows.Forms.Button MoveLeftBtn;
    public System.Windows.Forms.Button OkBtn;
    public System.Windows.Forms.Button CancelBtn;
    public System.Windows.Forms.Button HelpBtn;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Assigning this public field directly skips the Utilities.FormatUserIdentifier step that the
    /// PreSelectedSchemaName setter applies.
    /// </summary>
    public string m_preSelectedSchemaName  = null;
    #endregion


    #region dialog events

    /// <summary>
    /// These events are raised by the matching button handlers with this control as the argument. A
    /// click does nothing when no handler is attached.
    /// </summary>
    public event DB2VSTblMappingWidgetManager.IBMVSDataMappingBtnCLickEventHandler OnOkClick;
    public event DB2VSTblMappingWidgetManager.IBMVSDataMappingBtnCLickEventHandler OnCancelClick;
    public event DB2VSTblMappingWidgetManager.IBMVSDataMappingBtnCLickEventHandler OnHelpClick;
    #endregion
    #region data members
    /// <summary>
    /// Holds one DataMapTableObject per table of the current schema. It is cleared and refilled on
    /// every tree population.
    /// </summary>
    public ArrayList ListOfTables = null ;
    /// <summary>
    /// Holds the chosen DataMapColumnObject entries, which are columns rather than tables, in the
    /// order they were added. It is not cleared on a schema change, so choices from several schemas
    /// can build up here.
    /// </summary>
    public ArrayList ListOfImportedTables = null ;
    #endregion
    private System.Windows.Forms.Button MoveRightItemBtn;
    private System.Windows.Forms.Label AvailTblLabel;
    private System.Windows.Forms.Label SelectedTblLbl;
    private System.Windows.Forms.Label SchemaNameLabel;
    private System.Windows.Forms.ImageList imageList1;
    public DB2SQLParserAnalyzer  SqlAnalyzer = null;
    private System.Windows.Forms.ToolTip m_AvailTblTreeToolTip;
    private System.Windows.Forms.ToolTip m_SelectedTreeTblToolTip;
    /// <summary>
    /// Scratch list used only inside button1_Click. It is emptied at the start and at the end of
    /// each move.
    /// </summary>
    private System.Collections.ArrayList m_listOfSelectedAvailTreeNodes = null ;

    #endregion

    private System.Windows.Forms.ListView SelectedColListView;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Data.DataTable dataTable1;
    private System.Data.DataTable dataTable2;
    /// <summary>
    /// The index within its parent of the node the tooltip was last built for, which the tooltip
    /// text is formatted with.
    /// </summary>
    private int m_oldNodeIndex = -1;
    /// <summary>
    /// The node the tooltip was last built for; null until the first hover.
    /// </summary>
    private TreeNode m_oldNode = null;
    public System.Windows.Forms.Button ExpandAllBtn;
    public System.Windows.Forms.Button CollapseAllBtn;
    private HelpProvider helpProvider1 ;
    /// <summary>
    /// When set, the table list is fetched through this connection; otherwise the schema combo's
    /// own SchemaTables is used.
    /// </summary>
    private IBM.Data.Tools.Provider.Common.VSConnection vsConnInst = null ;

    #region function members

    #region constructor

    protected override void InitializeTheMasterDomModel( string xPath )
    {

    }

    public IBM.Data.Tools.Provider.Common.VSConnection VsConnInst
    {
	      get { return vsConnInst; }
	      set { vsConnInst = value; }
    }
    /// <summary>
    /// This must run before any populate method or button handler, since it creates ListOfTables,
    /// ListOfImportedTables and the scratch list. Each call also adds another LostFocus
    /// subscription.
    /// </summary>
    protected override void InitializeTheChildren( IBMVSWidgetManager manager, string xPath )
    {
      // init
      this.ListOfTables = new System.Collections.ArrayList();
      this.ListOfImportedTables = new System.Collections.ArrayList();
      this.m_listOfSelectedAvailTreeNodes = new System.Collections.ArrayList();
      this.AvailTblTree.LostFocus += new System.EventHandler(this.AvailTblTree_LostFocus);
      AvailTblTree.ImageList = this.imageList1;

      dB2SchemaConnComboBox1.PopulateTheSchemaComboBox( base.DataConnectionXML );

      // Schema choice order: the pre-selected name wins when it is non-blank. Otherwise, if the
      // combo still has no schema, the first entry is chosen. With an empty combo nothing is
      // selected.
      if (PreSelectedSchemaName != null && PreSelectedSchemaName.Trim().Length != 0)
      {
        dB2SchemaConnComboBox1.DB2SchemaName = PreSelectedSchemaName;
      }
      if (dB2SchemaConnComboBox1.DB2SchemaName == null || dB2SchemaConnComboBox1.DB2SchemaName.Trim().Length == 0)
      {
        if (dB2SchemaConnComboBox1.SchemaBoxComboBox.Items.Count > 0)
        {
          dB2SchemaConnComboBox1.SchemaBoxComboBox.SelectedIndex = 0;
        }
      }

      #region Logic for tooltip on hover
      // The 10 ms initial delay and zero reshow delay make the hover tooltip appear almost at once
      // as the pointer moves from node to node.
      m_AvailTblTreeToolTip = new ToolTip();
      m_AvailTblTreeToolTip.InitialDelay = 10;
      m_AvailTblTreeToolTip.ReshowDelay = 0;

      m_SelectedTreeTblToolTip = new ToolTip();
      m_SelectedTreeTblToolTip.InitialDelay = 10;
      m_SelectedTreeTblToolTip.ReshowDelay = 0;

      #endregion

    }

    #region property
    /// <summary>
    /// The setter stores the value after Utilities.FormatUserIdentifier, so the getter returns the
    /// formatted form rather than the raw input.
    /// </summary>
    public string PreSelectedSchemaName
    {
      get { return this.m_preSelectedSchemaName; }
      set 
      {
        this.m_preSelectedSchemaName = Utilities.FormatUserIdentifier(value);
      }
    }

	  
    #endregion

    #region NLS
    public override void NLSize()
    {
      SchemaNameLabel.Text = CNLS.loadString("WIZ_SCHEMA_NAME");
      AvailTblLabel.Text = CNLS.loadString("AVAILABLE_MAPPING_TABLES");
      SelectedTblLbl.Text = CNLS.loadString("SELECTED_MAPPING_TABLES");

      dB2SchemaConnComboBox1.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
      dB2SchemaConnComboBox1.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");
      dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
      dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");


      string desc = CNLS.loadString("KEYCOLS_MOVE_BACK");
      MoveLeftBtn.AccessibleDescription = desc;
      MoveLeftBtn.AccessibleName = MoveLeftBtn.AccessibleDescription;
      // Each move button takes its hot key from a DESIGNER_* string, while its accessible name and
      // description come from the KEYCOLS_* string.
      base.AssignTheHotKey(CNLS.loadString("DESIGNER_MOVE_BACK"), MoveLeftBtn, desc);

      desc = CNLS.loadString("KEYCOLS_MOVE_FORWARD");
      MoveRightItemBtn.AccessibleDescription = desc;
      MoveRightItemBtn.AccessibleName = MoveRightItemBtn.AccessibleDescription;
      base.AssignTheHotKey(CNLS.loadString("DESIGNER_MOVE_FORWARD"), MoveRightItemBtn, desc);

      AvailTblTree.AccessibleName = CNLS.loadString("AVAILABLE_MAPPING_TABLES");
      AvailTblTree.AccessibleDescription = CNLS.loadString("AVAILABLE_MAPPING_TABLES");

      SelectedTblLbl.AccessibleName = CNLS.loadString("SELECTED_MAPPING_TABLES");
      SelectedTblLbl.AccessibleDescription = CNLS.loadString("SELECTED_MAPPING_TABLES");

      CancelBtn.Text = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
      HelpBtn.Text = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
      OkBtn.Text = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");

      HelpBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
      HelpBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");

      OkBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
      OkBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
      
      CancelBtn.AccessibleName = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
      CancelBtn.AccessibleDescription = CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");

      desc = CNLS.loadString("DESIGNER_COLLAPSE_ALL");
      CollapseAllBtn.Text = desc;
      CollapseAllBtn.AccessibleDescription = desc;
      CollapseAllBtn.AccessibleName = CollapseAllBtn.AccessibleDescription;
      base.AssignTheHotKey(desc, CollapseAllBtn, desc);
      desc = CNLS.loadString("DESIGNER_EXPAND_ALL");
      ExpandAllBtn.Text = desc;
      ExpandAllBtn.AccessibleDescription = desc;
      ExpandAllBtn.AccessibleName = ExpandAllBtn.AccessibleDescription;
      base.AssignTheHotKey(desc, ExpandAllBtn, desc);
      

      this.columnHeader1.Text = CNLS.loadString("INDX_WIZ_KEY_LIST_COLUMNS");
      this.columnHeader2.Text = CNLS.loadString("Type");

    }
    #endregion
    #region coding methods

    public override void ToXML()
    {
      object currentMapDom = this.MasterModelDOM;
    }
    public override void FromXML()
    {
    }

    #endregion

    /// <summary>
    /// Exit and cancel are never blocked; there is no check on the chosen columns, so leaving with
    /// nothing chosen is allowed.
    /// </summary>
    public override bool IsOkToExit()
    {
      return true;
    }

    public override bool IsOkToCancel()
    {
      return true;
    }
    #endregion

    #region Event handlers
    /// <summary>
    /// Switching schemas rebuilds the tree for the new schema. Columns already chosen from other
    /// schemas stay in the list view and in ListOfImportedTables.
    /// </summary>
    private void dB2SchemaConnComboBox1_OnDB2SchemaChanged(object sender, string schemaName)
    {
      this.PopulateTheAvailableTableTree();
    }

    /// <summary>
    /// A linear search of ListOfImportedTables that uses exact string Equals on FullName. The first
    /// match is returned, and colObj is null when there is no match.
    /// </summary>
    private bool columnAlreadySelected(string fullName, out DataMapColumnObject colObj)
    {
      colObj = null;
      foreach (DataMapColumnObject selectedColObj in this.ListOfImportedTables)
      {
        if (selectedColObj.FullName.Equals(fullName))
        {
          colObj = selectedColObj;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Builds the same model as PopulateTheAvailableTableTree, except that it always reads the
    /// combo's SchemaTables, never vsConnInst, and casts each nullable flag with no fallback.
    /// </summary>
    public void populateTree()
    {
        // Display wait cursor 
        System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

      #region get the list of tables in the db2
      this.ListOfTables.Clear();
      // SortedList returns the tables in key order, and each value is a TableObject.
      System.Collections.SortedList schemaTables = this.dB2SchemaConnComboBox1.SchemaTables;
      for (int i = 0; i < schemaTables.Count; i++)
      {
        DataMapTableObject dbTblObj = null;
        TableObject tblObj = (TableObject)schemaTables.GetByIndex(i);
        // If any column of this table is already chosen, its existing ParentTable is reused, along
        // with its column objects, Selected flags and UINodes. This keeps chosen columns bold
        // after the user leaves a schema and comes back. Example: with S.T.C1 chosen, returning to
        // schema S matches at j = 0 and builds no new objects for T.
        for (int j = 0; j < tblObj.Columns.Count; j++)
        {
          DataMapColumnObject selectedColObj;
          string colName = (string)tblObj.Columns[j];
          // Reuse works only if CombineTheNames produces exactly the string held in the chosen
          // column's FullName.
          string fullName = Utilities.CombineTheNames( tblObj.SchemaName, tblObj.Name, colName);
          if (columnAlreadySelected(fullName, out selectedColObj ))
          {
            dbTblObj = selectedColObj.ParentTable;
            break;
          }
        }
        if ( dbTblObj == null )
        {
          ArrayList colObjs = new ArrayList();
          dbTblObj = new DataMapTableObject(null, Utilities.ParseUserIdentifier(tblObj.Name), colObjs);
          dbTblObj.SchemaName = tblObj.SchemaName ;
          for (int j = 0; j < tblObj.Columns.Count; j++)
          {
            string colName = (string)tblObj.Columns[j];
            // ColDB2DataTypes and NullableAttributes are read by the same index j as Columns, so
            // all three must be parallel.
            IBMDB2DataType  dType = (IBMDB2DataType) tblObj.ColDB2DataTypes[j];
            bool nullable = (bool)  tblObj.NullableAttributes[j];
            // added for Whistler bug 228802
            // We need to parse the column name here. For delimited 
            // identifiers, we want to strip off the quotes.
            string parsedName = Utilities.ParseUserIdentifier(colName);
            DataMapColumnObject colObj = new DataMapColumnObject(
              null, 
              parsedName,
              colName,
              parsedName, 
              dbTblObj, 
              dType );
            colObj.Nullable = nullable ;
            // New columns start unchosen, so the tree draws them in the regular font.
            colObj.Selected = false ;
            colObjs.Add(colObj);
          }
        }
        this.ListOfTables.Add(dbTblObj);
      }
      #endregion

      PopulateTheDataTblMapTreeControl() ;

      // Remove wait cursor
      System.Windows.Forms.Cursor.Current = oldCursor;
    }

    public void PopulateTheAvailableTableTree()
    {
      // Display wait cursor 
      System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      #region get the list of tables in the db2
      this.ListOfTables.Clear();
      System.Collections.SortedList schemaTables = null;
      // Try to use the existing connection to retrieve the list of tables.

       if (null != vsConnInst)
 		    schemaTables = this.dB2SchemaConnComboBox1.GetVSSchemaTables(vsConnInst);
       else
        schemaTables = this.dB2SchemaConnComboBox1.SchemaTables;

      // Apart from where schemaTables comes from and the guarded nullable read, this loop matches
      // the one in populateTree.
      for (int i = 0; i < schemaTables.Count; i++)
      {
        DataMapTableObject dbTblObj = null;
        TableObject tblObj = (TableObject)schemaTables.GetByIndex(i);
        for (int j = 0; j < tblObj.Columns.Count; j++)
        {
          DataMapColumnObject selectedColObj;
          string colName = (string)tblObj.Columns[j];
          string fullName = Utilities.CombineTheNames( tblObj.SchemaName,tblObj.Name , colName);
          if (columnAlreadySelected(fullName, out selectedColObj ))
          {
            dbTblObj = selectedColObj.ParentTable;
            break;
          }
        }
        if ( dbTblObj == null )
        {
          ArrayList colObjs = new ArrayList();
          dbTblObj = new DataMapTableObject(null, Utilities.ParseUserIdentifier(tblObj.Name), colObjs);
          dbTblObj.SchemaName = tblObj.SchemaName ;
          for (int j = 0; j < tblObj.Columns.Count; j++)
          {
            string colName = (string)tblObj.Columns[j];
            IBMDB2DataType  dType = (IBMDB2DataType) tblObj.ColDB2DataTypes[j];
            // Hack for Driver const 
            bool nullable = true ;
            try
            {
              nullable = (bool)  tblObj.NullableAttributes[j];
            }
            catch(Exception e)
            {
            }
            // added for Whistler bug 228802
            // We need to parse the column name here. For delimited 
            // identifiers, we want to strip off the quotes.
            string parsedName = Utilities.ParseUserIdentifier(colName);
            DataMapColumnObject colObj = new DataMapColumnObject(
              null, 
              parsedName,
              colName,
              parsedName, 
              dbTblObj, 
              dType );
            colObj.Nullable = nullable ;
            colObj.Selected = false ;
            colObjs.Add(colObj);
          }
        }
        this.ListOfTables.Add(dbTblObj);
      }
      #endregion
      
        PopulateTheDataTblMapTreeControl();
      
        // Remove wait cursor
        System.Windows.Forms.Cursor.Current = oldCursor;
    }

    /// <summary>
    /// Rebuilds the tree from ListOfTables, reusing the nodes stored in each object's UINode where
    /// present. The fonts mark selection state. Scrolling stays off during the rebuild and is
    /// always turned back on at the end.
    /// </summary>
    public void PopulateTheDataTblMapTreeControl()
    {
      AvailTblTree.Scrollable = false;
      if (AvailTblTree.Nodes.Count != 0)
      {
        AvailTblTree.Nodes.Clear();
      }
      AvailTblTree.ClearSelNodes();
      // The tree's base font becomes bold italic, and every node then gets an explicit NodeFont.
      // Font(font, style) replaces the style, so nodes show only Regular or Bold.
      Font boldFont = new Font(this.AvailTblTree.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
      AvailTblTree.Font = boldFont;
      for (int i = 0; i < this.ListOfTables.Count; i++)
      {
        DataMapTableObject tableObj = (DataMapTableObject)this.ListOfTables[i];
        // A table object kept from an earlier population still carries its node, which is re-added
        // here instead of being created again.
        DataMapTblImportNode tblNode = (DataMapTblImportNode)tableObj.UINode;
        if (tblNode == null)
        {
          tblNode = new DataMapTblImportNode(tableObj, tableObj.FullName);
        }
        {
          int parentIndex = AvailTblTree.Nodes.Add(tblNode);
          int colsSelected = 0;
          // Add the columns...
          for (int j = 0; j < tableObj.ListOfColumns.Count; j++)
          {
            DataMapColumnObject colObj = (DataMapColumnObject)tableObj.ListOfColumns[j];
            DataMapColImportNode colUINode;
            if (colObj.UINode == null)
            {
              colUINode = new DataMapColImportNode(colObj, colObj.Name);
            }
            else
            {
              colUINode = (DataMapColImportNode)colObj.UINode;
							// A reused column node is detached from its old table node first,
							// because a TreeNode can belong to only one collection. Nodes.Clear
							// removed the table nodes from the tree, but their children stayed
							// attached to them.
							colUINode.Remove();
            }
            // Chosen columns are drawn bold and the rest regular. A table is bold when at least
            // one column is chosen. Example: three columns with one chosen gives colsSelected = 1,
            // so the table is bold.
            if (colObj.Selected == false)
            {
						    colUINode.NodeFont = new Font(this.AvailTblTree.Font, System.Drawing.FontStyle.Regular);
            }
            else
            {
              colsSelected++;
              colUINode.NodeFont = new Font(this.AvailTblTree.Font, System.Drawing.FontStyle.Bold);
            }
            AvailTblTree.Nodes[parentIndex].Nodes.Add(colUINode);
          }
          if (colsSelected != 0)
          {
            tblNode.NodeFont = new Font(this.AvailTblTree.Font, System.Drawing.FontStyle.Bold);
          }
          else
          {
            tblNode.NodeFont = new Font(this.AvailTblTree.Font, System.Drawing.FontStyle.Regular);
          }
        }
      }

      // The first table and its columns are deselected in the multi-selection control. The tree is
      // then hidden while scrolling is re-enabled and the first node is brought into view, and
      // then shown again.
      if (AvailTblTree.Nodes.Count != 0)
      {
        // Easy way of deselecting a treenode
        AvailTblTree.DeselectNode(AvailTblTree.Nodes[0], false);
        foreach (TreeNode childNode in this.AvailTblTree.Nodes[0].Nodes)
        {
          AvailTblTree.DeselectNode(childNode, false);
        }
        this.AvailTblTree.Visible = false;
        AvailTblTree.Scrollable = true;
        AvailTblTree.Nodes[0].EnsureVisible();
        this.AvailTblTree.Visible = true;
      }
      else
      {
        AvailTblTree.Scrollable = true;
      }

      // Clearing SelNode leaves no current node after a rebuild.
      this.AvailTblTree.SelNode = null;

    } // populateTree

    /// <summary>
    /// Moves the tree selection into the chosen list. A column node adds that column. A table node
    /// marks the table Selected and adds every column; columns already chosen are skipped inside
    /// addToTheSelectedListViewControl. Example: table T with A already chosen and B not adds only
    /// B. Objects already marked Selected are skipped entirely.
    /// </summary>
    private void button1_Click(object sender, System.EventArgs e)
    {
      if (AvailTblTree.SelNodes.Count == 0)
      {
        return;
      }
      this.m_listOfSelectedAvailTreeNodes.Clear();
      foreach (TreeNode tn in this.AvailTblTree.SelNodes)
      {
        if ( tn == null )
          continue ;
        DataMapImportNode dataMapImportNode = tn as DataMapImportNode;
        this.m_listOfSelectedAvailTreeNodes.Add(dataMapImportNode);
      }
      if (this.m_listOfSelectedAvailTreeNodes.Count == 0)
      {
        return;
      }
      foreach (DataMapImportNode dutn in this.m_listOfSelectedAvailTreeNodes)
      {
        // The node's own Selected flag is cleared here; the mapping object's Selected flag is
        // separate and is what the skip test reads.
        dutn.Selected = false;
        UIDataMappingObject uiObj = dutn.Object as UIDataMappingObject;
        if ( uiObj == null || uiObj.Selected )
          continue ;
        DataMapColumnObject  colObj = dutn.Object as DataMapColumnObject ;
        if ( colObj != null )
        {
          this.addToTheSelectedListViewControl(colObj);
        }
        else
        {
          // Any mapping object that is not a column is treated as a table.
          DataMapTableObject  tblObj = dutn.Object as DataMapTableObject ;
          tblObj.Selected = true ;
          foreach (DataMapColumnObject childColObj in tblObj.ListOfColumns )
          {
            this.addToTheSelectedListViewControl(childColObj);
          }
        }
        dutn.NodeFont = new System.Drawing.Font(this.AvailTblTree.Font, System.Drawing.FontStyle.Bold);
      }
      this.m_listOfSelectedAvailTreeNodes.RemoveRange(0, this.m_listOfSelectedAvailTreeNodes.Count);

    }

    /// <summary>
    /// Returns early for a column that is already chosen, so no duplicates reach the list view or
    /// ListOfImportedTables. Otherwise it increments the parent's NumSelectedColumns, marks the
    /// column chosen, adds a row and bolds the tree node. UINode must already exist, so the tree
    /// has to be populated first.
    /// </summary>
    private void addToTheSelectedListViewControl(DataMapColumnObject co)
    {
        if (co.Selected )
          return ;
        DataMapTableObject tbl = co.ParentTable;
        tbl.NumSelectedColumns++;
        co.Selected = true;
        // Not every data type supplies a formal declaration; fall back to VARCHAR.
        String lDataType = "VARCHAR";
        // If GetFormalDecl throws, the row shows VARCHAR as its type text.
        try{
				 lDataType = co.DType.GetFormalDecl(true, false);
			   }
        catch(Exception e){}

        // The FullName in the first cell is the key MoveLeftBtn_Click later passes to
        // columnAlreadySelected to find this column again.
        string[] items = { co.FullName, lDataType };
        ListViewItem  item = new ListViewItem(items);
        item.ImageIndex = 1;
        this.SelectedColListView.Items.Add(item);

        this.ListOfImportedTables.Add(co);
        // make this nodes font bold
         co.UINode.NodeFont = new System.Drawing.Font(this.AvailTblTree.Font, 
          System.Drawing.FontStyle.Bold);
    }

    /// <summary>
    /// Undoes choices for the selected rows. Each row's text is looked up in ListOfImportedTables.
    /// A match that is still chosen has its flags cleared, its font reset, its parent's counter
    /// decremented and its node deselected, and is removed from the list. Rows are removed only
    /// after the loop, because removing them while indexing SelectedItems would shift that
    /// collection. A row is removed even when its lookup fails.
    /// </summary>
    private void MoveLeftBtn_Click(object sender, System.EventArgs e)
    {
      if (this.SelectedColListView.SelectedItems.Count == 0)
      {
        return;
      }

      System.Collections.ArrayList removingItems = new System.Collections.ArrayList();
      for (int i = 0; i < this.SelectedColListView.SelectedItems.Count; i++)
      {
        ListViewItem item = this.SelectedColListView.SelectedItems[i] ;
        string fullName = item.Text ;
        removingItems.Add(item);
        DataMapColumnObject obj;
        if ( this.columnAlreadySelected(fullName, out obj ))
        {
          DataMapImportNode dataMapImportNode = obj.UINode as DataMapImportNode ;
          if ( dataMapImportNode != null && obj.Selected )
          {
            dataMapImportNode.Selected = false ;
            obj.Selected = false ;
            dataMapImportNode.NodeFont = new System.Drawing.Font(this.AvailTblTree.Font, System.Drawing.FontStyle.Regular);
            DataMapTableObject parentTable = obj.ParentTable ;
            parentTable.NumSelectedColumns-- ;
            // The table stops counting as wholly chosen as soon as any one column leaves. A later
            // move of the table node then re-adds only its unchosen columns.
            parentTable.Selected = false ;
            this.AvailTblTree.DeselectNode(dataMapImportNode, false);
            this.ListOfImportedTables.Remove(obj);

            // The table node is deselected in the tree only once none of its columns remain
            // chosen.
            if ( parentTable.NumSelectedColumns <= 0 )
            {
              this.AvailTblTree.DeselectNode(parentTable.UINode, false);
            }
          }
        }
      }
      foreach (ListViewItem lvItem in removingItems)
      {
        this.SelectedColListView.Items.Remove(lvItem);
      }
    }

    private void HelpBtn_Click(object sender, System.EventArgs e)
    {
      if (OnHelpClick != null )
      {
        this.OnHelpClick(this);
      }
    }

    private void CancelBtn_Click(object sender, System.EventArgs e)
    {
      if (OnCancelClick != null )
      {
        this.OnCancelClick(this);
      }
    }

    private void OkBtn_Click(object sender, System.EventArgs e)
    {
      if (OnOkClick != null)
      {
        this.OnOkClick(this);
      }
    }
    /// <summary>
    /// Finds the node under the pointer; empty space or a node of another type is ignored. The
    /// tooltip is rebuilt only when the hovered node changes. It is deactivated first, so a table
    /// node shows nothing. For a column, the formal declaration is used as the format string, with
    /// the node's index as argument {0}.
    /// </summary>
    private void displayTheToolTip(TreeView treeCtl, ToolTip tp, System.Windows.Forms.MouseEventArgs e)
    {
      TreeNode n = treeCtl.GetNodeAt(e.X, e.Y);
      DataMapImportNode dbNode = n as DataMapImportNode ;
      if ( dbNode == null )
        return ;
      int index =  dbNode.Index;
      // The tooltip is rebuilt only when the hovered node changes.
      if (dbNode != this.m_oldNode)
      {
        this.m_oldNode = dbNode;
        this.m_oldNodeIndex = index;

        if (tp != null && tp.Active)
        {
          tp.Active = false;
        }
        DataMapColumnObject columnObject = dbNode.Object as DataMapColumnObject;
        if ( columnObject != null )
        {
          tp.SetToolTip(treeCtl, string.Format( columnObject.DType.GetFormalDecl( true, false ) , m_oldNodeIndex));
          tp.Active = true;
        }
      }
    }

    private void AvailTblTree_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      displayTheToolTip( this.AvailTblTree , this.m_AvailTblTreeToolTip, e);
    }
    
    private void AvailTblTree_LostFocus(object sender, System.EventArgs e)
    {
    }
    /// <summary>
    /// Keeps the nodes' Selected flags in line with the multi-selection set. The proposed node is
    /// used, or the current one if there is none. For a column, the parent table is deselected when
    /// that column is off or any sibling is unselected; the parent is never auto-selected. For a
    /// table, the state is pushed to every column and the table itself is selected or deselected.
    /// </summary>
    private void AvailTblTree_BeforeSelNodeChanged(object sender, System.EventArgs ee)
    {
      IBMVSMSelTreeCancelEventArgs e = ee as IBMVSMSelTreeCancelEventArgs ;
      DataMapImportNode dbNode = e.Proposed as DataMapImportNode ;
      if ( dbNode == null )
      {
        dbNode = e.Current as DataMapImportNode ; 
        if ( dbNode == null)
          return ;
      }
      // And now let's find what the current selection should be
      if (this.AvailTblTree.SelNodes.Contains(dbNode))
      {
        dbNode.Selected = true ;
      }
      else
      {
        dbNode.Selected = false ;
      }
      // TableObject-Click 
      DataMapTableObject dataTableObj = dbNode.Object as DataMapTableObject ;
      if ( dataTableObj == null)
      {
        DataMapColumnObject colObj = dbNode.Object as DataMapColumnObject ;
        if ( colObj == null )
          return ;
        DataMapTableObject parentObj = colObj.ParentTable ;
        if ( dbNode.Selected == false )
        {
          this.AvailTblTree.DeselectNode(parentObj.UINode , false ) ;
        }
        else
        {
          // The loop stops at the first sibling missing from SelNodes, since one missing column is
          // enough to deselect the table.
          foreach (DataMapImportNode childNode in parentObj.UINode.Nodes)
          {
            if ( !this.AvailTblTree.SelNodes.Contains(childNode ))
            {
              childNode.Selected = false ;
              this.AvailTblTree.DeselectNode(parentObj.UINode, false) ;
              DataMapImportNode parentNode = parentObj.UINode as DataMapImportNode ;
              parentNode.Selected = false ;
              break ;
            }
          }
        }
      }
      else
      {
        DataMapImportNode  tableNode  = dataTableObj.UINode as DataMapImportNode;;
        tableNode.Selected = dbNode.Selected ;
        foreach (DataMapColumnObject childColObj in dataTableObj.ListOfColumns )
        {
          DataMapImportNode childNode = childColObj.UINode as DataMapImportNode;
          childNode.Selected = dbNode.Selected ;
          if (dbNode.Selected )
          {
            this.AvailTblTree.SelectNode(childColObj.UINode , false ) ;
          }
          else
          {
            this.AvailTblTree.DeselectNode(childColObj.UINode , false ) ;
          }
        }
        // Deselect the parent
        if ( dbNode.Selected == false )
        {
          this.AvailTblTree.DeselectNode(dbNode , false ) ;
        }
        else
        {
          this.AvailTblTree.SelectNode(dbNode , false ) ;
        }
      }
    }

		private void DB2TblImportMappingManager_Load(object sender, System.EventArgs e)
		{
			
		}

      /// <summary>
      /// Runs on every repaint, so the OK, Help and Cancel heights are readjusted each time the
      /// control is drawn.
      /// </summary>
      private void DB2TblImportMappingManager_Paint(object sender, PaintEventArgs e)
      {
	      IBM.Data.Tools.db2vcxml.UserSettingsUtil.fixControlHeight(e , CancelBtn);
	      IBM.Data.Tools.db2vcxml.UserSettingsUtil.fixControlHeight(e , HelpBtn);
	      IBM.Data.Tools.db2vcxml.UserSettingsUtil.fixControlHeight(e , OkBtn);
      }

    private void AvailTblTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      
    }

    /// <summary>
    /// These act on the whole tree, table and column levels alike.
    /// </summary>
    private void ExpandBtn_Click(object sender, EventArgs e)
    {
      this.AvailTblTree.ExpandAll();
    }

    private void CollapseBtn_Click(object sender, EventArgs e)
    {
      this.AvailTblTree.CollapseAll();
    }

    #endregion

    #endregion

  } // end of DB2TblImportMappingManager
} // end of Namespace
