/*
 * Provides the data page of the OLE DB table function designer: the user picks a provider table or
 * types a query, sample rows are fetched, columns are chosen and mapped to DB2 types, and ToObject
 * turns those choices into the function's RETURNS clause, external name and optional CREATE VIEW
 * or CREATE TABLE scripts. Column metadata comes from the OLEDBListColumns table function, run
 * through the sample data widget's connection, and is cached in six parallel lists in values,
 * which the column selector, the mapping grid and updateSelectedColumnGrid read or edit by index.
 * Connection strings and option settings are read from the first designer view through getFnView.
 * Each successful sample-data refresh records a temporary function name in tempFnNames so those
 * functions can be dropped later, and refreshes run through populateControls, gated by the
 * firstTime flag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using EnvDTE;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Common;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Util;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.GUI.Designers.OLEDB;
using IBM.Data.Tools.GUI.Designers.QBuilderHandle;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Widgets;



namespace IBM.Data.Tools.GUI.Designers.Oledb
{
  /// <summary>
  /// ************************************************************
  /// Function Creation UI widget class
  /// ************************************************************
  /// 
  /// Each widget must inherit IBMVSWidgetManager
  /// </summary>
  /// 
  [System.Reflection.Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=false)]
  public partial class OLEDBDataView : IBMVSDesignerView
  {
    /// <summary>
    /// WinForms designer required Component stuff
    /// Designer starts here.
    /// </summary>    
    private System.ComponentModel.IContainer components = null;
    public OLEDBTableFunctionDesigner OLEDBTblFnDesigner;
    public OLEDBSourceDataWidget OLEDBSourceDataWidget1;
    public OLEDBShowSampleDataWidget OLEDBShowSampleDataWidget1;
    public ColumnsSelectorWidget columnsSelectorWidget1;
    public OLEDBColumnMappingWidget OLEDBColumnMappingWidget;
    /// <summary>
    /// Window handle found when the Query Designer is opened; DocumentsClosing reads the SQL text
    /// back through it and resets it to 0.
    /// </summary>
    public int validHandle = 0;
    /// <summary>
    /// Gate for populateControls: true means the next call refreshes, and a call made while it is
    /// false only sets it back to true.
    /// </summary>
    public bool firstTime = true;  
    /// <summary>
    /// Six parallel lists filled by getColumnsInfo: names, OLE DB types, DB2 types, column sizes,
    /// precisions and scales, all indexed by column position.
    /// </summary>
    private ArrayList[] values;
    /// <summary>
    /// DB2 type strings with length or precision and scale attached, one per column, built by
    /// handleSampleContent in the same order as the names.
    /// </summary>
    private ArrayList returnType;
    private Document xd;
    private DocumentEvents _documentEvents;
    /// <summary>
    /// Connection string read from the function view's provider widget; it is put into generated
    /// SQL as it stands, so it carries its own quotes.
    /// </summary>
    public string connString;
    /// <summary>
    /// The selected table name in table mode, or the trimmed SQL text in query mode; null after the
    /// table combo is disabled.
    /// </summary>
    public string table;
    /// <summary>
    /// Starts as an empty string, so the first activation with a connection string differs from it
    /// and fills the table combo.
    /// </summary>
    public System.String prevConnString = "";
    public bool tempFnCreated;
    /// <summary>
    /// Set by the Run button and cleared on every edit of the SQL text; OnExecuteBeforeScript warns
    /// when a query has not been run.
    /// </summary>
    public bool queryExecuted;
    /// <summary>
    /// Names of temporary sample-data functions; it starts with 50 slots and handleSampleContent
    /// doubles it when full.
    /// </summary>
    public System.String[] tempFnNames;
    /// <summary>
    /// Number of used slots in tempFnNames; also passed to dropTempFunction as the count to drop.
    /// </summary>
    public int tempFnCt;

    /// <summary>
    /// Set once every fetched column has been added to the mapping grid, which makes
    /// addRowToColMappingWidget return early until a row is removed.
    /// </summary>
    public bool isMaxCt;
    /// <summary>
    /// The constructor.
    /// Must be public since it is accessed dynamically.
    /// </summary>
    public OLEDBDataView()
    {
      InitializeComponent();

      // Activation refreshes the table list when the connection changes; deactivation always
      // allows leaving the view.
      this.OnDeActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(OLEDBDataView_OnDeActivateHandler);
      this.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(OLEDBDataView_OnActivateHandler);

      this.tempFnNames = new String[50];
      // Six slots match the six columns returned by OLEDBListColumns.
      this.values = new ArrayList[6];
    }


    /// <summary>
    /// Initialize the children objects here
    /// </summary>
    /// <param name="manager"></param>
    /// <param name="xPath"></param>
    protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
    {
      DataConn connection = null;
      // The sample data widget only gets a connection when the edited object is an OleDbFunction
      // whose parent is a DataConn; getColumnsInfo and isColumnEnumerationAllowed run their SQL
      // through it.
      OleDbFunction fn = this.ParentDesigner.InputObject as OleDbFunction;
      if (fn != null)
      {
        connection = fn.Parent as DataConn;
        if (connection != null)
        {
          OLEDBShowSampleDataWidget1.vsConn = connection.VsConnInst;
        }
      }

      // data table select widget
      this.OLEDBSourceDataWidget1.Initialize(this);
      this.OLEDBSourceDataWidget1.TitleCaption = CNLS.loadString("OLEDBSRCDATA_WGT_SECTION_TITLE");
      this.OLEDBSourceDataWidget1.ExpandInitially = true;
      this.OLEDBSourceDataWidget1.comboTblName.SelectedIndexChanged += new System.EventHandler(this.comboTblName_SelectedIndexChanged);
      // Edits in the SQL editor toggle the Run button and update table, so the query text is kept
      // current between refreshes.
      OLEDBSourceDataWidget1.ibmvssqlEditor1.db2IntellisenseEditorWidget.DocumentTextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(this.db2IntellisenseEditorWidget_TextChanged);
      this.OLEDBSourceDataWidget1.ButtonClicked += new OLEDBSourceDataWidget.ButtonClickedEventHandler(this.OLEDBSourceDataWidget1_ButtonClicked);
      this.OLEDBSourceDataWidget1.comboTblName.SelectedIndexChanged += new System.EventHandler(this.comboTblName_SelectedIndexChanged);
      this.OLEDBSourceDataWidget1.btnExecuteQuery.Click += new System.EventHandler(this.btnExecuteQuery_Click);
      this.OLEDBSourceDataWidget1.radioBtnTbl.Click += new System.EventHandler(this.radioBtnTbl_Click);
      this.OLEDBSourceDataWidget1.radioBtnQuery.Click += new System.EventHandler(this.radioBtnQuery_Click);
      // Init runs after the event wiring above, so changes it makes to the widget's controls reach
      // this view's handlers.
      this.OLEDBSourceDataWidget1.Init(DataConnectionXML);

      // show sample data
      this.OLEDBShowSampleDataWidget1.Initialize(this);
      this.OLEDBShowSampleDataWidget1.TitleCaption = CNLS.loadString("OLEDBSPLDATA_WGT_SECTION_TITLE");
      this.OLEDBShowSampleDataWidget1.ExpandInitially = false;

      // column names select widget      
      object[] args = new object[1];
      // Single argument passed to the column selector's Initialize; the order column and up/down
      // buttons are hidden below as well.
      args[0] = false;

      this.columnsSelectorWidget1.Initialize(this, args);
      this.columnsSelectorWidget1.ShowOrderColumn(false);
      this.columnsSelectorWidget1.ShowUpAndDownButtons(false);
      this.columnsSelectorWidget1.TitleCaption = CNLS.loadString("OLEDBDATACOL_WGT_SECTION_TITLE");
      this.columnsSelectorWidget1.btnForward.Click += new System.EventHandler(this.btnForward_Click);
      this.columnsSelectorWidget1.btnBack.Click += new System.EventHandler(this.btnBack_Click);
      this.columnsSelectorWidget1.DefineAvailableGridColumns();

      //columns mapping widget
      this.OLEDBColumnMappingWidget.TitleCaption = CNLS.loadString("OLEDBCOLMAPPING_WGT_SECTION_TITLE");
      this.OLEDBColumnMappingWidget.Initialize(this);
      // A property change in the mapping grid is copied back to values and to the selected-columns
      // grid by updateSelectedColumnGrid.
      this.OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.ColProperties.ColumnProperty.SelectedItemValueChanged += new PropertyControlWidget.SelectValueEventHandler(this.ColumnProperty_SelectedItemValueChanged);
      ToolbarActivateImage = DB2DesignerGraphics.GetFunctionDataViewImage();
    } // EOM

    /// <summary>
    /// To handle the Language change at runtime
    /// </summary>

    public override void NLSize()
    {
      // Title and tooltip share one localized string and are reloaded when the language changes,
      // then each child widget reloads its own text.
      this.DesignerTitle = CNLS.loadString("OLEDB_FN_DATA_VIEW");
      this.ToolbarActivateToolTip = CNLS.loadString("OLEDB_FN_DATA_VIEW");
      //call all children
      this.OLEDBSourceDataWidget1.NLSize();
      this.OLEDBShowSampleDataWidget1.NLSize();
      this.columnsSelectorWidget1.NLSize();
      this.OLEDBColumnMappingWidget.NLSize();
    } // EOM

    /// <summary>
    /// To handle the Accessibility. Just pass it to all children
    /// If this is not done as part of load, do it here.
    /// </summary>
    public override void Accesselize()
    {
      //call all children
      this.OLEDBSourceDataWidget1.Accesselize();
      this.OLEDBShowSampleDataWidget1.Accesselize();
      this.columnsSelectorWidget1.Accesselize();
      this.OLEDBColumnMappingWidget.Accesselize();
    } // EOM

    protected override void PostInitialize()
    {
      this.F1HelpKeyword = "vs.ibmdb.dsgnr.functiondata";
    }


    /// <summary>
    ///We do not have any UI specific Params that need the use of XML Manager, 
    ///So just call the children ToXML and accumulate in this for a single view.
    /// </summary> 
    public override void ToXML()
    {
      // Only reads MasterModelDOM; the view adds nothing of its own to the model.
      XmlDocument ldom = this.MasterModelDOM; //no need to cache it here. it maintains a cache.
    } //EOM

    /// <summary>
    ///We do not have any UI specific Params that need the use of XML Manager, 
    ///So just call the children FromXML and accumulate in this for a single view.
    /// </summary> 
    public override void FromXML()
    {
    } //EOM

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer components container is disposed here; the base class handles the rest.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    } //EOM


    /// <summary> 
    /// WinForms designer required method 
    /// </summary>
    private void InitializeComponent()
    {
      this.OLEDBSourceDataWidget1 = new OLEDBSourceDataWidget();
      this.OLEDBShowSampleDataWidget1 = new OLEDBShowSampleDataWidget();
      this.columnsSelectorWidget1 = new ColumnsSelectorWidget();
      this.OLEDBColumnMappingWidget = new OLEDBColumnMappingWidget();
      this.SuspendLayout();
      // 
      // OLEDBSourceDataWidget1
      // 
      this.OLEDBSourceDataWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.OLEDBSourceDataWidget1.AutoSize = true;
      this.OLEDBSourceDataWidget1.CodeGenerator = null;
      this.OLEDBSourceDataWidget1.CollapseExpandButton = null;
      this.OLEDBSourceDataWidget1.Connection = null;
      this.OLEDBSourceDataWidget1.DataConnectionXML = null;
      this.OLEDBSourceDataWidget1.ExpandInitially = true;
      this.OLEDBSourceDataWidget1.IncludeConnectionXML = true;
      this.OLEDBSourceDataWidget1.Location = new System.Drawing.Point(50, 15);
      this.OLEDBSourceDataWidget1.MasterModelDOM = null;
      this.OLEDBSourceDataWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
      this.OLEDBSourceDataWidget1.ModelDOMXpath = null;
      this.OLEDBSourceDataWidget1.Name = "OLEDBSourceDataWidget1";
      this.OLEDBSourceDataWidget1.OriginalMasterModelDOM = null;
      this.OLEDBSourceDataWidget1.Sectionlize = true;
      this.OLEDBSourceDataWidget1.Size = new System.Drawing.Size(376, 218);
      this.OLEDBSourceDataWidget1.TabIndex = 0;
      this.OLEDBSourceDataWidget1.Table = null;
      this.OLEDBSourceDataWidget1.UIManager = null;
      this.OLEDBSourceDataWidget1.Value = null;
      this.OLEDBSourceDataWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
      // 
      // OLEDBShowSampleDataWidget1
      // 
      this.OLEDBShowSampleDataWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.OLEDBShowSampleDataWidget1.AutoSize = true;
      this.OLEDBShowSampleDataWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.OLEDBShowSampleDataWidget1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
      this.OLEDBShowSampleDataWidget1.CodeGenerator = null;
      this.OLEDBShowSampleDataWidget1.CollapseExpandButton = null;
      this.OLEDBShowSampleDataWidget1.Connection = null;
      this.OLEDBShowSampleDataWidget1.DataConnectionXML = null;
      this.OLEDBShowSampleDataWidget1.ExpandInitially = false;
      this.OLEDBShowSampleDataWidget1.IncludeConnectionXML = true;
      this.OLEDBShowSampleDataWidget1.Location = new System.Drawing.Point(77, 240);
      this.OLEDBShowSampleDataWidget1.MasterModelDOM = null;
      this.OLEDBShowSampleDataWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
      this.OLEDBShowSampleDataWidget1.ModelDOMXpath = null;
      this.OLEDBShowSampleDataWidget1.Name = "OLEDBShowSampleDataWidget1";
      this.OLEDBShowSampleDataWidget1.OriginalMasterModelDOM = null;
      this.OLEDBShowSampleDataWidget1.Sectionlize = true;
      this.OLEDBShowSampleDataWidget1.Size = new System.Drawing.Size(376, 237);
      this.OLEDBShowSampleDataWidget1.TabIndex = 1;
      this.OLEDBShowSampleDataWidget1.Table = null;
      this.OLEDBShowSampleDataWidget1.UIManager = null;
      this.OLEDBShowSampleDataWidget1.Value = null;
      this.OLEDBShowSampleDataWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
      // 
      // columnsSelectorWidget1
      // 
      this.columnsSelectorWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.columnsSelectorWidget1.AutoSize = true;
      this.columnsSelectorWidget1.CodeGenerator = null;
      this.columnsSelectorWidget1.CollapseExpandButton = null;
      this.columnsSelectorWidget1.DataConnectionXML = null;
      this.columnsSelectorWidget1.ExpandInitially = true;
      this.columnsSelectorWidget1.IncludeConnectionXML = true;
      this.columnsSelectorWidget1.Location = new System.Drawing.Point(55, 485);
      this.columnsSelectorWidget1.MasterModelDOM = null;
      this.columnsSelectorWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
      this.columnsSelectorWidget1.ModelDOMXpath = null;
      this.columnsSelectorWidget1.Name = "columnsSelectorWidget1";
      this.columnsSelectorWidget1.OriginalMasterModelDOM = null;
      this.columnsSelectorWidget1.Sectionlize = true;
      this.columnsSelectorWidget1.Size = new System.Drawing.Size(376, 220);
      this.columnsSelectorWidget1.TabIndex = 2;
      this.columnsSelectorWidget1.UIManager = null;
      this.columnsSelectorWidget1.Value = null;
      this.columnsSelectorWidget1.XMLManagerRootTagName = "COLUMN_SELECTOR_WIDGET";
      // 
      // OLEDBColumnMappingWidget
      // 
      this.OLEDBColumnMappingWidget.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.OLEDBColumnMappingWidget.AutoSize = true;
      this.OLEDBColumnMappingWidget.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.OLEDBColumnMappingWidget.CodeGenerator = null;
      this.OLEDBColumnMappingWidget.CollapseExpandButton = null;
      this.OLEDBColumnMappingWidget.DataConnectionXML = null;
      this.OLEDBColumnMappingWidget.ExpandInitially = true;
      this.OLEDBColumnMappingWidget.IncludeConnectionXML = true;
      this.OLEDBColumnMappingWidget.Location = new System.Drawing.Point(55, 715);
      this.OLEDBColumnMappingWidget.MasterModelDOM = null;
      this.OLEDBColumnMappingWidget.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
      this.OLEDBColumnMappingWidget.ModelDOMXpath = null;
      this.OLEDBColumnMappingWidget.Name = "OLEDBColumnMappingWidget";
      this.OLEDBColumnMappingWidget.OriginalMasterModelDOM = null;
      this.OLEDBColumnMappingWidget.Sectionlize = true;
      this.OLEDBColumnMappingWidget.Size = new System.Drawing.Size(500, 270);
      this.OLEDBColumnMappingWidget.TabIndex = 3;
      this.OLEDBColumnMappingWidget.UIManager = null;
      this.OLEDBColumnMappingWidget.Value = null;
      this.OLEDBColumnMappingWidget.XMLManagerRootTagName = "OLEDB_COLUMN_MAPPING_WIDGET";
      // 
      // OLEDBDataView
      // 
      this.Controls.Add(this.OLEDBSourceDataWidget1);
      this.Controls.Add(this.OLEDBShowSampleDataWidget1);
      this.Controls.Add(this.columnsSelectorWidget1);
      this.Controls.Add(this.OLEDBColumnMappingWidget);
      this.Name = "OLEDBDataView";
      this.Size = new System.Drawing.Size(550, 1000);
      this.Load += new System.EventHandler(this.OLEDBDataView_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #region MAIN_DATA_OBJECT_READERS_WRITERS

    /// <summary>
    /// Load handler wired in InitializeComponent; it does no work.
    /// </summary>
    private void OLEDBDataView_Load(object sender, System.EventArgs e)
    {
    }
    public override void FromObject(Core obj)
    {
      // Reading the function back into the page is not done here; only the trace exit is written.
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);
    }

    //Take current Designer contents and set the OLE DB function.
    public override void ToObject(Core obj)
    {
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);

        OleDbFunction fn = obj as OleDbFunction;
        if (fn == null)
        {
          return;
        }

        // Every generated field is reset first, so a failure later in the method leaves empty
        // strings instead of values from an earlier call.
        fn.m_externalName = "";
        fn.m_oleFnTblComment = "";
        fn.m_oleFnTblSQL = "";
        fn.m_oleFnViewComment = "";
        fn.m_oleFnViewSQL = "";
        fn.m_returnsClause = "";

        int numRows = this.OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.gridColumns.Rows;
        String val1 = null;
        String val2 = null;
        String val = null;
        StringBuilder returnStr = new StringBuilder(200);
        // Row 0 of the mapping grid is skipped; each later row adds "name" TYPE plus a size suffix
        // chosen by the type's required-property flags. With rows A INTEGER and B VARCHAR length
        // 10 (if VARCHAR asks for a length), numRows is 3 and the text is "A" INTEGER, "B"
        // VARCHAR(10)).
        for (int i = 1; i < numRows; i++)
        {
          val1 = this.OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.gridColumns.GetValue(1, i);
          returnStr.Append("\"");
          returnStr.Append(val1);

          val2 = this.OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.gridColumns.GetValue(3, i);
          returnStr.Append("\" ");
          returnStr.Append(val2);

          String subTypeStr = "";
          bool isVarChar = false;
          // subTypeStr and isVarChar are passed by value, so only the returned list is used; its
          // first entry is the numeric type code.
          ArrayList parsedTypeList = OLEDBConstants.parseDB2Type(val2, subTypeStr, isVarChar);
          int type = (int)parsedTypeList[0];

          bool[] reqbleProperties = new bool[3];
          reqbleProperties = OLEDBConstants.getReqdPropertiesForDType(type);
          OLEDBTblFnColumnProperties props = (OLEDBTblFnColumnProperties)this.OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.gridColumns.UserData(i);

          // Flag 0 asks for precision and scale, flag 1 for a length; precision and scale take
          // priority when both are set.
          if (reqbleProperties[0])
          {
            val = props.Precision.ToString();
            returnStr.Append("(");
            returnStr.Append(val);

            val = props.Scale.ToString();
            returnStr.Append(",");
            returnStr.Append(val);

            returnStr.Append(")");
          }
          else if (reqbleProperties[1])
          {
            val = props.Length.ToString();
            returnStr.Append("(");
            returnStr.Append(val);
            returnStr.Append(")");
          }

          // Columns are separated by ", " and the last one gets a closing parenthesis; the CREATE
          // TABLE text below supplies the matching opening one.
          if (i < numRows - 1)
          {
            returnStr.Append(", ");
          }
          else
          {
            returnStr.Append(")");
          }
        }
        // With no table or query chosen the RETURNS clause is set to null rather than to an empty
        // string.
        if (this.table == null)
        {
          fn.m_returnsClause = null;
        }
        else
        {
          fn.m_returnsClause = returnStr.ToString();
        }

        fn.m_language = "OLEDB";

        string extStr="";
        string tableName = null;
        if (this.table == null || this.table == "")
        {
          tableName = "";
        }
        else
        {
          tableName = this.table;
        }

        // Throws if getFnView returns null; the catch below then logs the message and the external
        // name stays empty.
        connString = this.getFnView().OLEDBProviderWidget1.GetConnString();

        if (connString == null)
        {
          extStr = "'!" + tableName + "!";
        }
        else
        {
          // The first character of the connection string is dropped and replaced by the '!table!
          // prefix: table T with connection string 'abc' gives '!T!abc'. In query mode the table
          // part is the SQL text.
          extStr = "'!" + tableName + "!" + connString.Substring(1, connString.Length - 1);
        }

        fn.m_externalName = extStr;

        if (this.getFnView().OLEDBOptionsWidget1.checkBoxView.Checked)
        {
          string optionViewId = this.getFnView().OLEDBOptionsWidget1.txtViewName.Text.Trim();
          // The view selects every column of the new function with an empty argument list, aliased
          // as T.
          string str = "CREATE VIEW " + optionViewId + "\r\n";
          str = str + "AS (SELECT * FROM TABLE(" + fn.Name + " ()) AS T)\r\n";
          fn.m_oleFnViewSQL = str;

          String viewComment = this.getFnView().OLEDBOptionsWidget1.txtViewComment.Text;

          if ( (viewComment != null) && (viewComment.Length != 0))
          {
            // Single quotes in the comment are doubled so it stays one SQL string literal: it's
            // becomes it''s.
            String commentView = "COMMENT ON TABLE " + optionViewId + " IS '" + viewComment.Replace("'", "''") + "'\r\n";
            fn.m_oleFnViewComment = commentView;
          }
        }

        if (this.getFnView().OLEDBOptionsWidget1.checkBoxTbl.Checked)
        {
          string optionTblId = this.getFnView().OLEDBOptionsWidget1.txtTblName.Text.Trim();
          string str = "CREATE TABLE " + optionTblId + "\r\n(";
          // The "@" line separates the CREATE TABLE from the INSERT that copies the function's
          // rows into the new table.
          str = str + returnStr.ToString() + "\r\n\r\n@\r\n";
          str += "INSERT INTO " + optionTblId;
          str += "\r\nSELECT * FROM TABLE(" + fn.Name + "()) AS T\r\n";
          fn.m_oleFnTblSQL = str;

          String tblComment = this.getFnView().OLEDBOptionsWidget1.txtTblComment.Text;

          if ((tblComment != null) && (tblComment.Length != 0))
          {
            String commentTbl = "COMMENT ON TABLE " + optionTblId + " IS '" + tblComment.Replace("'", "''") + "'\r\n";
            fn.m_oleFnTblComment = commentTbl;
          }
        }
      }
      catch (Exception exc)
      {
        // Any failure is only traced; the function keeps whatever fields were set before the
        // exception.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceError, exc.Message);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);
    } //EOF

    #endregion MAIN_DATA_OBJECT_READERS_WRITERS

    #region HANDLE EVENTS

    private bool OLEDBDataView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
    {
      // Nothing happens when either string is null; otherwise a changed connection string clears
      // the SQL editor and reloads the table list before the new value is remembered.
      if (this.prevConnString != null && (this.getFnView().connString) != null)
      {
        if (!this.prevConnString.Equals(getFnView().connString))
        {
          //clear the sql textbox
          this.OLEDBSourceDataWidget1.ibmvssqlEditor1.Text = "";
          populateTblNameCombo();
        }
        this.prevConnString = this.getFnView().connString;
      }
      return true;
    }

    private bool OLEDBDataView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
    {
      return true;
    }

    private bool ValidateData()
    {
      return true;
    }

    /// <summary>
    /// Drops every temporary function recorded so far, up to tempFnCt.
    /// </summary>
    private void OLEDBDataView_OnCloseHandler(object sender, IBMVSDesignerActivateEventArgs args)
    {
      this.OLEDBShowSampleDataWidget1.dropTempFunction(tempFnNames, tempFnCt);
    } //EOF

    /// <summary>
    /// The closing document cannot be told apart from its argument, so the SQL text is read back
    /// through validHandle. Empty or whitespace text leaves the editor as it is. The handle is
    /// reset to 0 afterwards in every case.
    /// </summary>
    /// <summary>
    /// The source data widget's query builder button: opens the Query Designer on the query's
    /// SQL; when its document closes, DocumentEvents_DocumentClosing brings the SQL back.
    /// </summary>
    private void OLEDBSourceDataWidget1_ButtonClicked(object sender, EventArgs e)
    {
      // Without a DTE object or an active document after the command, the method returns without
      // opening or tracking anything.
      EnvDTE._DTE dte = this.ParentDesigner == null ? null : this.ParentDesigner.GetTheDTEObject();
      if (dte == null)
        return;
      dte.ExecuteCommand("Data.NewQuery", "");
      xd = dte.ActiveDocument;
      if (xd == null)
        return;
      _documentEvents = dte.Events.get_DocumentEvents(xd);
      // The closing handler is attached to the new query document only, so closing that document
      // copies its SQL back into the editor.
      _documentEvents.DocumentClosing += new _dispDocumentEvents_DocumentClosingEventHandler(DocumentEvents_DocumentClosing);
      int mainWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle.ToInt32();
      // Win32Window.HwndGet receives the document window's caption, the main window handle and the
      // current SQL text, and sets validHandle for the closing handler.
      Win32Window.HwndGet(xd.ActiveWindow.Caption, mainWindow, out validHandle, this.OLEDBSourceDataWidget1.ibmvssqlEditor1.Text);
    }

    private void DocumentEvents_DocumentClosing(Document Document)
    {
      StringBuilder windoText = new StringBuilder(255);

      // the closing document cannot be distinguished directly,
      // so the text is read via the stored window handle value

      string text = null;

      // The Document argument is not used; the text comes only from the handle saved by the query
      // builder button.
      text = Win32Window.GetWindowsText(validHandle);

      // Empty or whitespace text leaves the editor unchanged.
      if (text != null && (text.Trim()).Length > 0)
      {
        this.OLEDBSourceDataWidget1.ibmvssqlEditor1.Text = text;
      }
      // Resetting the handle stops a later closing event from reading this window again.
      validHandle = 0;
      return;
    }

    public OLEDBFunctionView getFnView()
    {
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);

        if (this.ParentDesigner != null)
        {
          // A function view is returned only when the designer has more than one view and its
          // first view is an OLEDBFunctionView; otherwise, or on an exception, the result is null.
          if (this.ParentDesigner.ListOfDesignerViews.Count > 1)
          {
            OLEDBFunctionView fn = this.ParentDesigner.ListOfDesignerViews[0] as OLEDBFunctionView;

            if (fn != null)
            {
              return fn;
            }
          }
        }
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceError, e.Message);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);
      return null;
    } //EOF

    #endregion HANDLE EVENTS

    /// <summary>
    ///  Handle methods
    /// </summary>
    #region APP_HANDLING_METHODS

    /// <summary>
    /// methods to populate the table-views combo with names of tables/views in the database
    /// </summary>

    public void populateTblNameCombo()
    {
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);

        if (this.getFnView() != null)
        {
          bool flag = false;
          // initializeTblsCombo fills the combo from the provider's table list and returns false
          // when it disables the combo.
          flag = this.OLEDBSourceDataWidget1.initializeTblsCombo(getFnView().getTablesInOLEDBProvider());
          //if above method returned false, combo got disabled. Clear other related controls.
          if (!flag)
          {
            // Six matches the six metadata lists in values; each list is emptied in place and null
            // entries are skipped.
            for (int i = 0; i < 6; i++)
            {
              if (this.values[i] != null)
              {
                this.values[i].Clear();
              }
            }
            this.OLEDBShowSampleDataWidget1.clearTheWidget();
            getAvailableColumns(null, null);
            this.OLEDBColumnMappingWidget.clearTheWidget();
            this.table = null;
          }
          else
          {
            // Choosing the first table raises SelectedIndexChanged when the index changes, which
            // runs populateControls.
            this.OLEDBSourceDataWidget1.comboTblName.SelectedIndex = 0;
          }
        }
      } //EOTry
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceError, e.Message);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);
    } // EOM

    /// <summary>
    /// populate all the controls with the selected values
    /// </summary>
    /// 
    public void populateControls()
    {
      if (firstTime)
      {
        // The previous temporary function is dropped before a new one is created by
        // handleSampleContent.
        if (this.tempFnCreated)
        {
          this.OLEDBShowSampleDataWidget1.dropTempFunction(this.OLEDBShowSampleDataWidget1.fnName);
        }
        this.handleSampleContent();
        // The selected-columns grid and the mapping grid are cleared because their columns belong
        // to the old table or query.
        int numRows = this.columnsSelectorWidget1.gridSelectedColumns.Rows;
        for (int i = 0; i < numRows - 1; i++)
        {
          this.columnsSelectorWidget1.gridSelectedColumns.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);
        }
        this.OLEDBColumnMappingWidget.clearTheWidget();

        firstTime = false;
        // isMaxCt is cleared so columns from the new source can be added again.
        isMaxCt = false;
      }
      else
      {
        firstTime = true;
      }
    } // EOM

    //event for table name combo select changed
    private void comboTblName_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      this.populateControls();
    } // EOM

    //event for Run SQL Query button
    private void btnExecuteQuery_Click(object sender, System.EventArgs e)
    {
      this.queryExecuted = true;
      // firstTime is set first so this click always refreshes, whatever the flag held before.
      firstTime = true;
      this.populateControls();

     }//EOM
    // event for Table radio button
    private void radioBtnTbl_Click(object sender, System.EventArgs e)
    {
      firstTime = true;
      this.populateControls();
    } // EOM

    // event for Query radio button
    private void radioBtnQuery_Click(object sender, System.EventArgs e)
    {
      // The query builder button is enabled only while the provider widget's OLE DB connection
      // option is enabled.
      if(this.getFnView().OLEDBProviderWidget1.rbtnSelOLEDBConn.Enabled == true)
      {
        this.OLEDBSourceDataWidget1.btnQueryBuilder.Enabled = true;
      }
      this.firstTime = true;
      this.populateControls();
    } // EOM

    //event to handle text change in sql editor window
    private void db2IntellisenseEditorWidget_TextChanged(object sender, System.EventArgs e)
    {
      if (this.OLEDBSourceDataWidget1.ibmvssqlEditor1.Text.Length > 0)
      {
        this.OLEDBSourceDataWidget1.btnExecuteQuery.Enabled = true;
      }
      else
      {
        this.OLEDBSourceDataWidget1.btnExecuteQuery.Enabled = false;
      }
      // Stores the trimmed SQL text as the source and marks the query as not run, so
      // OnExecuteBeforeScript warns until Run is clicked again.
      this.table = this.OLEDBSourceDataWidget1.ibmvssqlEditor1.Text.Trim();
      this.queryExecuted = false;
    }

    // common method to handle the sample data contents on show sample data widget
    // creates temp table functions from either table name or custom query 
    protected void handleSampleContent()
    {
      OLEDBFunctionView OLEDBView = this.getFnView();
      // Throws if getFnView returns null; the empty catch at the end of this method does not cover
      // this line.
      this.connString = OLEDBView.OLEDBProviderWidget1.GetConnString();
 
      string subTypeStr, temp;
      ArrayList temp1 = new ArrayList();
      this.returnType = new ArrayList();
      ArrayList itemTypeList;


      ArrayList[] returnList = null;
      int type = -1;
      int count = 0;
      int precision = 0;
      int scale = 0;
      int length = 0;
      tempFnCreated = false;
      try
      {

        if (this.OLEDBSourceDataWidget1.radioBtnTbl.Checked == true)
        {
          this.table = this.OLEDBSourceDataWidget1.comboTblName.Text;
        }
        else
        {
          this.table = this.OLEDBSourceDataWidget1.ibmvssqlEditor1.Text.Trim();
        }
        if (this.table != null && this.table.Length > 0)
        {
          string queryText = "";
          if (this.OLEDBSourceDataWidget1.radioBtnTbl.Checked)
          {
            // In table mode the name is bracketed in a query: table Orders gives SELECT [Orders].*
            // FROM [Orders].
            queryText = "SELECT [" + this.table + "].* FROM [" + this.table + "]";
          }
          else
          {
            queryText = this.table;
          }
          // Column metadata is requested for the query first and then for the bare table name or
          // SQL text; only when both fail is the error shown and the page cleared.
          if (isColumnEnumerationAllowed(connString, queryText))
          {
            returnList = getColumnsInfo(connString, queryText);
          }
          else if (isColumnEnumerationAllowed(connString, this.table))
          {
            returnList = getColumnsInfo(connString, this.table);
          }
          else
          {
            MessageBox.Show(this, CNLS.loadString("OLEDB_FN_COL_ENUMERATION_NOT_SUPP"), CNLS.loadString("DB2_GENERAL_ERROR"));
            // A fresh array of six null lists replaces the cached metadata.
            this.values = new ArrayList[6];
            this.OLEDBShowSampleDataWidget1.clearTheWidget();
            getAvailableColumns(null, null);
            this.OLEDBColumnMappingWidget.clearTheWidget();

            //reconnect connection so that table combo can be populated from before conn
             if(this.OLEDBShowSampleDataWidget1.vsConn.DbConnectionInst.State != ConnectionState.Closed)
              this.OLEDBShowSampleDataWidget1.vsConn.DbConnectionInst.Close();

             // The sample connection is closed and opened again so the table combo can still be
             // filled from it.
             if(this.OLEDBShowSampleDataWidget1.vsConn.DbConnectionInst.State != ConnectionState.Open)
              this.OLEDBShowSampleDataWidget1.vsConn.DbConnectionInst.Open();
          }
        }
        else
        {
          getAvailableColumns(null, null);
          this.OLEDBShowSampleDataWidget1.clearTheWidget();
        }

        // With no metadata, count stays 0 and no types are built, but sample data is still
        // requested with the empty lists.
        if (returnList != null)
        {
          count = returnList[0].Count;
        }
        for (int pos = 0; pos < count; pos++)
        {
          string stype2 = "";
          string stype3 = "";
          bool flag = false;
          // returnList[2] holds the DB2 type text; the parse returns the type code, the base type
          // name and a flag used for FOR BIT DATA.
          itemTypeList = OLEDBConstants.parseDB2Type(returnList[2][pos].ToString(), stype2, flag);
          stype3 = itemTypeList[1].ToString();
          flag = (bool)itemTypeList[2];
          type = (int)itemTypeList[0];


          bool requiresPrecAndScale = false;
          bool requiresLength = false;
          bool requiresSubtype = false;
          temp1.Add(returnList[0][pos].ToString());
          bool[] properties = OLEDBConstants.getReqdPropertiesForDType(type);
          requiresPrecAndScale = properties[0];
          requiresLength = properties[1];
          requiresSubtype = properties[2];

          // If the base name is DECIMAL with precision 10 and scale 2, the entry becomes
          // DECIMAL(10,2).
          if (requiresPrecAndScale == true)
          {
            values[3][pos] = values[4][pos];
            precision = (int)returnList[4][pos];
            scale = (int)returnList[5][pos];
            stype3 = stype3 + "(" + precision + "," + scale + ")";
          }
          // A type needing a length and a subtype becomes CHAR(20) FOR BIT DATA when the flag is
          // set, or CHAR(20) otherwise; one needing only a length becomes VARCHAR(20).
          if (requiresLength && requiresSubtype)
          {
            length = (int)returnList[3][pos];
            if (flag)
            {
              stype3 = stype3 + "(" + length + ") FOR BIT DATA";
            }
            else
            {
              stype3 = stype3 + "(" + length + ")";
            }
          }
          if (requiresLength && !requiresSubtype)
          {
            length = (int)returnList[3][pos];
            stype3 = stype3 + "(" + length + ")";
          }
          this.returnType.Add(stype3);
        }

        temp = "";
        if (this.OLEDBSourceDataWidget1.radioBtnTbl.Checked)
        {
          temp = this.OLEDBSourceDataWidget1.comboTblName.Text;
        }
        else
        {
          temp = this.OLEDBSourceDataWidget1.ibmvssqlEditor1.Text;
        }

        // Every temp function created for sample data is recorded. tempFnNames grows as needed,
        // and the recorded names are dropped on close and after script execution.
        if (OLEDBShowSampleDataWidget1.GetSampleData(temp1,returnType,false,this.connString,temp))
        {
          this.tempFnCreated = true;
          if (tempFnCt >= this.tempFnNames.Length)
          {
            // Doubling keeps room for the next name: when all 50 slots are used the array grows to
            // 100.
            Array.Resize(ref this.tempFnNames, this.tempFnNames.Length * 2);
          }
          this.tempFnNames[tempFnCt] = OLEDBShowSampleDataWidget1.fnName;
          tempFnCt++;
        }
        // The available-columns grid is refilled with the same names and types used for the sample
        // data.
        getAvailableColumns(temp1, returnType);
      }//EOT
      catch
      {
      }
      //EOTC
    } //EOM


    /// <summary>
    /// This method gets the columns of the table selected 
    /// from the combobox after a call to OLEDBListColumns table function
    /// </summary>
    ///
    public ArrayList[] getColumnsInfo(string connString, string table)
    {
      // With no connection string or table, nothing is queried and null is returned.
      if (connString == null || table == null)
      {
        return null;
      }

      ArrayList nameList = new ArrayList();
      ArrayList typeList = new ArrayList();
      ArrayList columnTypeList = new ArrayList();
      ArrayList columnSizeList = new ArrayList();
      ArrayList precisionList = new ArrayList();
      ArrayList scaleList = new ArrayList();

      // values is replaced before the query, so on every failure path it holds six null lists.
      this.values = new ArrayList[6];

      // The connection string is put in unchanged and the table or query is quoted with single
      // quotes doubled: O'Neil becomes 'O''Neil'.
      StringBuilder sqlString = new StringBuilder("SELECT NAME, TYPE, DB2TYPE, COLUMNSIZE, PRECISION, SCALE FROM TABLE(OLEDBListColumns(" + connString + ",'" + table.Replace("'", "''") + "')) AS T");
      try
      {
        string error = null;
        ArrayList resultSetList = OLEDBShowSampleDataWidget1.vsConn.ExecuteScript(sqlString.ToString(), VSTransactionOption.Commit, out error);
        if (resultSetList.Count > 0)
        {
          DataSet ds = resultSetList[0] as DataSet;

          // Error text from the script goes to the output pane and the method returns null instead
          // of the lists.
          if (error != null && error.Length != 0)
          {
            IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + error);
          }
          else
          {
            Int32 columnSize = 0;
            Int32 precision = 0;
            Int32 scale = 0;

            string sanitizedDB2Type = "";

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
              nameList.Add(ds.Tables[0].Rows[i][0].ToString().Trim());

              typeList.Add(ds.Tables[0].Rows[i][1].ToString().Trim());
              // A DB2 type starting with DEC( is rewritten, so DEC(10,2) is stored as
              // DECIMAL(10,2).
              if (ds.Tables[0].Rows[i][2].ToString().Trim().StartsWith("DEC("))
              {
                sanitizedDB2Type = ds.Tables[0].Rows[i][2].ToString().Replace("DEC", "DECIMAL");
                columnTypeList.Add(sanitizedDB2Type.Trim());
              }
              else
              {
                columnTypeList.Add(ds.Tables[0].Rows[i][2].ToString().Trim());
              }
              //section to handle the Varchars with 2G sizes or number greater than 32768
              int stOfColSiz = Convert.ToInt32(ds.Tables[0].Rows[i][3].ToString().Trim());
              // Sizes above 32768 are capped: a reported size of 2147483647 is stored as 32768.
              if (stOfColSiz > 32768)
              {
                columnSize = 32768;
                columnSizeList.Add(columnSize);
              }
              else
              {
                columnSize = Convert.ToInt32(ds.Tables[0].Rows[i][3].ToString().Trim());
                columnSizeList.Add(columnSize);
              }

              precision = Convert.ToInt32(ds.Tables[0].Rows[i][4].ToString().Trim());
              precisionList.Add(precision);
              scale = Convert.ToInt32(ds.Tables[0].Rows[i][5].ToString().Trim());
              scaleList.Add(scale);
            }
            this.values[0] = nameList;
            this.values[1] = typeList;
            this.values[2] = columnTypeList;
            this.values[3] = columnSizeList;
            this.values[4] = precisionList;
            this.values[5] = scaleList;

            // The six lists stay parallel because each row adds one entry to every list.
            return values;
          }
        }
      }
      catch (VSCommandException e)
      {
        //do nothing
      }
      return null;
    }// EOM

    //method to update available Columns and populate the gridAvailableColumns
    private void getAvailableColumns(ArrayList rtnTable, ArrayList rtnType)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);

      DataTable availGrid = new DataTable();
      availGrid.Columns.Add(CNLS.loadString("COL_SEL_WGT_NAME"), typeof(string)); // store the names here
      availGrid.Columns.Add(CNLS.loadString("COL_SEL_WGT_DATATYPE"), typeof(string)); // store the datatype

      Object[] coldata = new Object[2];
      // Either list being null clears both grids and leaves the Forward and Back buttons as they
      // are.
      if (rtnTable == null || rtnType == null)
      {
       columnsSelectorWidget1.gridAvailableColumns.DataSource.Clear();
       columnsSelectorWidget1.gridSelectedColumns.DataSource.Clear();
       return;
      }
      else
      {
        for (int i = 0; i < rtnTable.Count; i++)
        {
          coldata[0] = rtnTable[i].ToString();
          // rtnType is indexed in step with rtnTable, so it must have at least as many entries.
          coldata[1] = rtnType[i].ToString();
          availGrid.Rows.Add(coldata);
        }
      }

      columnsSelectorWidget1.GridAvailableColumns.DataSource = availGrid;
      // Forward and Back are enabled only when the cached metadata holds at least one column name.
      if (this.values[0].Count != 0)
      {
        columnsSelectorWidget1.btnForward.Enabled = true;
        columnsSelectorWidget1.btnBack.Enabled = true;
      }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DC_Script).TraceInfo);
    }

    #region BUTTON CLICK HANDLER METHODS FOR COLUMNS SECTION

    //event handler for forward (select append) button
    private void btnForward_Click(object sender, EventArgs e)
    {
      addRowToColMappingWidget();
    } // EOM


    //method to add values to the Column Mapping Widget (right grid)
    private void addRowToColMappingWidget()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DC_OLEDB).TraceInfo);
      DataTable selectData = columnsSelectorWidget1.gridSelectedColumns.DataSource;
   
      ArrayList colMapData = new ArrayList();
      ArrayList selectDataList = new ArrayList();

      // Nothing is added when no metadata is cached or every column has already been added.
      if (values[0] == null || values[0].Count == 0 || this.isMaxCt == true)
      {
        return;
      }

      // The column to add is taken from the last row of the selected-columns grid and matched by
      // name against values.
      string rowName = selectData.Rows[selectData.Rows.Count-1][0].ToString();
      for (int i = 0; i < values[0].Count; i++)
      {
        String temp = values[0][i].ToString();

        if (temp.Equals(rowName))
        {
          string tempType = values[2][i].ToString();

          // A type such as DECIMAL(10,2) is cut to DECIMAL; the size is sent separately as width,
          // precision and scale.
          if (tempType.EndsWith(")"))
          {
            int pos = tempType.IndexOf('(');
            tempType = tempType.Substring(0, pos);
          }

          colMapData.Add(values[0][i].ToString()); // Col Alias
          colMapData.Add(values[1][i].ToString()); // Col Name
          colMapData.Add(tempType); // Col Type
          colMapData.Add(values[3][i].ToString()); // Col Width
          selectDataList.Add(values[0][i].ToString()); // Col Alias
          selectDataList.Add(values[1][i].ToString()); // Col Name
          selectDataList.Add(tempType); // Col Type
          selectDataList.Add(values[3][i].ToString()); // Col Width
          selectDataList.Add(values[4][i].ToString()); 
          selectDataList.Add(values[5][i].ToString()); 
          // The mapping grid receives a six-entry list with precision and scale and a four-entry
          // list with alias, name, type and width.
          OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.AddGridRow(null, selectDataList, colMapData);
          // When the selected grid holds as many rows as there are fetched columns, later Forward
          // clicks do nothing.
          if (selectData.Rows.Count == values[0].Count)
          {
            this.isMaxCt = true;
          }
        }
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DC_Script).TraceInfo);
    } //EOM

    //method to remove values from the Column Mapping Widget (right grid)
    private void removeRowFromColMappingWidget()
    {
      int pos = 0;
      string selColName = null;
      string colMapName = null;

      DataTable selectData = columnsSelectorWidget1.gridSelectedColumns.DataSource;
      DataTable colMapData = OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.gridColumns.DataSource;

      bool found = true;

      // Mapping rows are scanned in order and the scan stops at the first one whose name is no
      // longer in the selected-columns grid.
      for (int i = 0; ((i < OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.gridColumns.Rows - 1) && found != false); i++)
      {
        pos = i;
        colMapName = colMapData.Rows[i][0].ToString();
        found = false;
            
        for (int j = 0; ((j < columnsSelectorWidget1.gridSelectedColumns.Rows) && (!found)); j++)
        {
          try
          {
            selColName = selectData.Rows[j][0].ToString();
            if (selColName.Equals(colMapName))
            {
              found = true;
            }
          }
          catch (Exception ex)
          {
          }
        }
      }
      // The grid row index is one higher than the data row index. With mapping rows A, B, C and
      // selected A, C, the scan stops at B, pos is 1 and grid row 2 is removed.
      this.OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.RemoveGridRow(pos + 1);
      // A removal reopens room, so Forward can add columns again.
      this.isMaxCt = false;
    } //EOM

    //event handler for back(de-select remove) button
    private void btnBack_Click(object sender, EventArgs e)
    {
      removeRowFromColMappingWidget();
    } //EOM
    #endregion

    /// method to verify if providers support enumeration of columns
    /// if above returns column set -> is true, else call method with table name instead of query
    /// false indicates provider does not support NULL as first argument
    public bool isColumnEnumerationAllowed(string connString, string table)
    {
      if (connString == null || table == null)
      {
        return false;
      }

      // Only the column names are asked for; the quoting of the table or query matches
      // getColumnsInfo.
      StringBuilder sqlString = new StringBuilder("SELECT NAME FROM TABLE(OLEDBListColumns(" + connString + ",'" + table.Replace("'", "''") + "')) AS T");
      string error = "";
      try
      {
        ArrayList resultSetList = OLEDBShowSampleDataWidget1.vsConn.ExecuteScript(sqlString.ToString(), VSTransactionOption.Commit, out error);
        // Any returned result set counts as success, even one with no rows, and the error text is
        // not checked.
        if (resultSetList.Count > 0)
        {
          return true;
        }
      }
      catch (VSCommandException e)
      {
        //do nothing
      }
      // A VSCommandException or an empty result list gives false, and handleSampleContent then
      // tries the next form of the source.
      return false;
    }// EOM
    #endregion APP_HANDLING_METHODS
    /// <summary>
    /// Drops the temporarily created sample data functions after script execution.
    /// </summary>
    /// <param name="sender">dte command sender</param>
    /// <param name="args">arguments passed to command</param>
    public override void AfterExecuteScriptMethod(Object sender, IBMVSScriptEventArgs args)
    {
      // Passes all recorded temporary function names, up to tempFnCt, to the sample data widget to
      // drop.
      this.OLEDBShowSampleDataWidget1.dropTempFunction(tempFnNames, tempFnCt);
    }
    public void dropTempFns()
    {
      // Same drop as after script execution, for callers outside the script events.
      this.OLEDBShowSampleDataWidget1.dropTempFunction(tempFnNames, tempFnCt);
    }

    public override void OnExecuteBeforeScript(Object sender, IBMVSScriptEventArgs args)
    {
      // Only a message is shown; args is left unchanged.
      if (this.OLEDBSourceDataWidget1.radioBtnQuery.Checked == true && (!this.queryExecuted))
      {
        MessageBox.Show(this, CNLS.loadString("OLEDB_FN_QUERY_NOT_RUN"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void updateSelectedColumnGrid()
    {
      // This local list shadows the values field; its entries are the grid row number, name, type,
      // length, precision and scale.
      ArrayList values = this.OLEDBColumnMappingWidget.OLEDBColumnGridWidget1.getDataForChangedRow();
      int currRow = (int)values[0];
      string type = values[2].ToString();
      string subType = "";
      bool flag = false;
      ArrayList types = OLEDBConstants.parseDB2Type(type, subType, flag);
      int typ = (int)types[0];
      bool[] list = new bool[3];
      list = OLEDBConstants.getReqdPropertiesForDType(typ);
      string columnType = values[2].ToString();

      // With flag 0 set, type DECIMAL, precision 8 and scale 3 give DECIMAL(8,3); with only flag
      // 1, length 20 gives VARCHAR(20) for a VARCHAR row.
      if (list[0] == true)
      {
        columnType = columnType + "(";
        columnType = columnType + values[4].ToString();
        columnType = columnType + ",";
        columnType = columnType + values[5].ToString();
        columnType = columnType + ")";
      }
      else if (list[1] == true)
      {
        columnType = columnType + "(";
        columnType = columnType + values[3].ToString();
        columnType = columnType + ")";
      }

      for (int k = 0; k < this.values[0].Count; k++)
      {
        // Every cached column whose name matches gets the new type and sizes, stored as strings.
        if (values[1].ToString().Equals(this.values[0][k].ToString()))
        {
          this.values[2][k] = values[2].ToString();
          this.values[3][k] = values[3].ToString();
          this.values[4][k] = values[4].ToString();
          this.values[5][k] = values[5].ToString();
        }
      }
      // currRow counts the header row, so data row currRow - 1 of the selected-columns grid gets
      // the new name and full type.
      columnsSelectorWidget1.gridSelectedColumns.DataSource.Rows[currRow-1][0] = values[1].ToString();

      columnsSelectorWidget1.gridSelectedColumns.DataSource.Rows[currRow-1][1] = columnType.ToString();
    }
    private void ColumnProperty_SelectedItemValueChanged(object sender, EventArgs e)
    {
      this.updateSelectedColumnGrid();
    }
    }

}
