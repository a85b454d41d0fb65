#define TRACE
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Xml;

using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI;
using System.Reflection;

using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.GUI.Designers.Table
{
  /// <summary>
  /// UI for the DB2 table-check constraints
  /// </summary>
#if !WINEA
  [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
#endif //!WINEA
  public  class TableCheckConstraintsView : IBM.Data.Tools.GUI.Designers.IBMVSDesignerView
  {

    private KeysListWidget keysListWidget1;
    private IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor ibmvssqlEditor1;
    

    #region Class level variables
    private IContainer components = null;
    public TableDesigner tblDesigner;
    #region --- skipUpdateProp -----
    /// <summary>
    /// Set to true in the add and remove methods. UpdatePropertyMethod returns early once while it is set.
    /// </summary>
    private bool skipUpdateProp = false;
    #endregion --- skipUpdateProp -----

    #region --- m_checkConst ---
    /// <summary>
    /// valid only for a new object
    /// </summary>
    private CheckConstraint m_checkConst = null;

    #region --- existingTable ---
    /// <summary>
    /// An empty table.
    /// Used for storing the existing check constraints. 
    /// Can get the deleted cc later.
    /// </summary>
    private IBM.Data.Tools.BravoZa.Table existingTable = null;
    #endregion --- existingTable ---

    #endregion --- m_checkConst ---

    #endregion Class level variables
    #region constructors
    /// <summary>
    /// This is the constructor
    /// </summary>
    public TableCheckConstraintsView() : base()
    {
      InitializeComponent();
      XMLManagerRootTagName = "CHECK_CONSTRAINTS_VIEW_ROOT";
      base.OnDeActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.TableCheckConstraintsView_OnDeActivateHandler);
      base.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.TableCheckConstraintsView_OnActivateHandler);
    }


    protected override void InitializeTheMasterDomModel(string xPath)
    {
    }

 
    protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
    {
      tblDesigner = ParentDesigner as TableDesigner;
      keyListWidgetInit();
      ibmvssqlEditorInit();
      ToolbarActivateImage = DB2DesignerGraphics.GetCheckConstraintsViewImage();
    }

   
    
    #region keylist 1 XXX Check constraint list 
    private void keyListWidgetInit()
    {
      this.keysListWidget1.Initialize(this, null);
      keysListWidget1.SetGridAsListBox();
      keysListWidget1.Sectionlize = true;
      keysListWidget1.ExpandInitially = true;
      keysListWidget1.OnUpdateGridHandler += new KeysListWidget.UpdateGridEventHandler(this.UpdateGridMethod);
      keysListWidget1.OnUpdatePropertyHandler += new KeysListWidget.UpdatePropertyEventHandler(this.UpdatePropertyMethod);
      keysListWidget1.OnAddGridRowHandler += new KeysListWidget.AddGridRowEventHandler(this.AddGridRowMethod);
      keysListWidget1.OnRemoveGridRowHandler += new KeysListWidget.RemoveGridRowEventHandler(this.RemoveGridRowMethod);
      keysListWidget1.OnAfterRemoveGridRowHandler += new KeysListWidget.AfterRemoveGridRowEventHandler(this.AfterRemoveGridRowMethod);

    }
    #endregion keylist 1 XXX Check constraint list 

    

   
    
    #region ssqlEditor XXX ssql editor 
    private void ibmvssqlEditorInit()
    {

      ibmvssqlEditor1.Initialize(this, null);
      ibmvssqlEditor1.Initialize(DataConnectionXML);
      ibmvssqlEditor1.Sectionlize = true;
      ibmvssqlEditor1.ExpandInitially = true;
        

    }
    #endregion ssqlEditor XXX ssql editor 

    #region Native Language Support
    /// <summary>
    /// This method should be handle NL. It is called when this object's language property is changed.
    /// </summary>
    public override void NLSize()
    {
      this.DesignerTitle = CNLS.loadString("TABLE_CHECK_CONSTRAINTS_VIEW_TITLE");
      this.ToolbarActivateToolTip = CNLS.loadString("TABLE_CHECK_CONSTRAINTS_VIEW_TITLE");

      keysListWidget1.PropertiesDescription = CNLS.loadString("CHK_CONST_PROP_TITLE");
      keysListWidget1.GridDescription = CNLS.loadString("CHK_CONST_GRID_TITLE");
      keysListWidget1.TitleCaption = CNLS.loadString("CHK_CONST_LIST_SEC_TITLE");
      ibmvssqlEditor1.TitleCaption = CNLS.loadString("CHK_CONST_EXPRESSION_SEC_TITLE");

      keysListWidget_NLSize();
      ibmvssqlEditor1.NLSize();
    }

    /// <summary>
    /// This method should be handle NL for the list widget. It is called when this object's language property is changed.
    /// </summary>
    public void keysListWidget_NLSize()
    {
      String s="";

      s = CNLS.loadString("CHK_CONST_ADD"); 
      keysListWidget1.btnAdd.AccessibleName = s;
      keysListWidget1.btnAdd.AccessibleDescription = s;

      s="";
      s = CNLS.loadString("CHK_CONST_DELETE"); 
      keysListWidget1.btnRemove.AccessibleName = s;
      keysListWidget1.btnRemove.AccessibleDescription = s;
    }
    #endregion Native Language Support

    /// <summary>
    /// This method should be handle accessibility. It is called when this object's language property is changed.
    /// </summary>
    public override void Accesselize()
    {
      keysListWidget1.Accesselize();
      ibmvssqlEditor1.Accesselize();

      keysListWidget1.AccessibleName      = 
          keysListWidget1.TitleCaption;
      keysListWidget1.AccessibleDescription  = 
          keysListWidget1.TitleCaption;
      ibmvssqlEditor1.AccessibleName      =
          ibmvssqlEditor1.TitleCaption;
      ibmvssqlEditor1.AccessibleDescription  =
          ibmvssqlEditor1.TitleCaption;
    }

    protected override void PostInitialize()
    {
      F1HelpKeyword = "vs.ibmdb.dsgnr.chkconstraints";
    }
    #region to and fromXML Method
    public override void ToXML()
    {
      XmlNode ccNode = MasterModelDOM;
    }
    public override void FromXML()
    {
    }
    #endregion
    private bool TableCheckConstraintsView_OnActivateHandler(Object sender, IBMVSDesignerActivateEventArgs args)
    {
      if (!((TableDesigner)ParentDesigner).viewActivated[4])
      {
        ((TableDesigner)ParentDesigner).viewActivated[4] = true;
        FromObject( ParentDesigner.OriginalInputObject);
      }

      #region Table Keys view activation
      try
      {
        IBM.Data.Tools.BravoZa.Table t = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
       
        if (t != null && t.ListOfColumns != null)
        {
          existingTable.ListOfColumns = t.ListOfColumns;
        }
        if (keysListWidget1.gridKeys.Rows <= 1)
        {
          keysListWidget1.btnAdd.Focus();
        }
        else
        {
          keysListWidget1.gridKeys.Focus();
        }
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceError, "Error on activation of the Table Keys View");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceError, e.Message);
        VsaiDB2Trace.FncData(150, 1, e.StackTrace);
      }
      #endregion Table Keys view activation
      return true;
    }

    private bool TableCheckConstraintsView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
    {
      return ValidateData();
    }


    #region Class implementation

    private void TableCheckConstraintsView_OnCloseHandler(object sender, IBM.Data.Tools.GUI.Designers.IBMVSDesignerActivateEventArgs args)
    {
        return;
    }

    #endregion Class implementation
    #region Class dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing == true && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Class dispose

    #region Component Designer generated code
    /// <summary>
    /// This function is called when this control is initially loaded
    /// </summary>
    #region --- InitializeComponent Fn FrameWork Generated  ---
    private void InitializeComponent()
    {
      this.keysListWidget1 = new IBM.Data.Tools.Widgets.KeysListWidget();
      this.ibmvssqlEditor1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
      this.SuspendLayout();
      // 
      // keysListWidget1
      // 
      this.keysListWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.keysListWidget1.CodeGenerator = null;
      this.keysListWidget1.CollapseExpandButton = null;
      this.keysListWidget1.DataConnectionXML = null;
      this.keysListWidget1.ExpandInitially = false;
      this.keysListWidget1.GridDescription = "Enter the description for the list";
      this.keysListWidget1.IncludeConnectionXML = true;
      this.keysListWidget1.Location = new System.Drawing.Point(15, 16);
      this.keysListWidget1.MasterModelDOM = null;
      this.keysListWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
      this.keysListWidget1.ModelDOMXpath = null;
      this.keysListWidget1.Name = "keysListWidget1";
      this.keysListWidget1.OriginalMasterModelDOM = null;
      this.keysListWidget1.PropertiesDescription = "Editing properties";
      this.keysListWidget1.Sectionlize = true;
      this.keysListWidget1.Size = new System.Drawing.Size(549, 271);
      this.keysListWidget1.TabIndex = 0;
      this.keysListWidget1.UIManager = null;
      this.keysListWidget1.Value = null;
      this.keysListWidget1.XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";
      this.keysListWidget1.Load += new System.EventHandler(this.keysListWidget1_Load);
      // 
      // ibmvssqlEditor1
      // 
      this.ibmvssqlEditor1.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
      this.ibmvssqlEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.ibmvssqlEditor1.CodeGenerator = null;
      this.ibmvssqlEditor1.CollapseExpandButton = null;
      this.ibmvssqlEditor1.DataConnectionXML = null;
      this.ibmvssqlEditor1.DB2SQLAnalyzer = null;
      this.ibmvssqlEditor1.DontDisplaySQLError = false;
      this.ibmvssqlEditor1.ExpandInitially = false;
      this.ibmvssqlEditor1.IncludeConnectionXML = true;
      this.ibmvssqlEditor1.Location = new System.Drawing.Point(15, 317);
      this.ibmvssqlEditor1.MasterModelDOM = null;
      this.ibmvssqlEditor1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
      this.ibmvssqlEditor1.ModelDOMXpath = null;
      this.ibmvssqlEditor1.Name = "ibmvssqlEditor1";
      this.ibmvssqlEditor1.OriginalMasterModelDOM = null;
      this.ibmvssqlEditor1.ReadOnly = false;
      this.ibmvssqlEditor1.Sectionlize = true;
      this.ibmvssqlEditor1.Size = new System.Drawing.Size(531, 300);
      this.ibmvssqlEditor1.SQLValidateButton = null;
      this.ibmvssqlEditor1.TabIndex = 1;
      this.ibmvssqlEditor1.UIManager = null;
      this.ibmvssqlEditor1.Value = null;
      this.ibmvssqlEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
      this.ibmvssqlEditor1.Validated += new System.EventHandler(this.ibmvssqlEditor1_Validated);
      // 
      // TableCheckConstraintsView
      // 
      this.Controls.Add(this.ibmvssqlEditor1);
      this.Controls.Add(this.keysListWidget1);
      this.Name = "TableCheckConstraintsView";
      this.Size = new System.Drawing.Size(689, 529);
      this.Load += new System.EventHandler(this.TableCheckConstraintsView_Load);
      this.ResumeLayout(false);

    }
    #endregion --- InitializeComponent Fn FrameWork Generated  ---
    #endregion Component Designer generated code

    private void TableCheckConstraintsView_Load(object sender, System.EventArgs e)
    {

    }

    #region event handlers
    #region event handlers of the keys list widget
   #region --- UpdateGridMethod ---
    /// <summary>
    /// This delegate is invoked when the data in the keyListWidget and the property grid has
    /// to be synchronized.
    /// Important: when updating grid, tell it to move to previous index. (see Update property method)
    /// </summary>
    /// <param name="sender">The sender of this event </param>
    /// <param name="e">The event arguments passed</param>
     private void UpdateGridMethod(object sender, EventArgs e)
    {
       try
       {
         if (keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS)
         {
           return;
         }
         CheckConstraintProperties cc =
             keysListWidget1.propertyKeys.PropertyClass as CheckConstraintProperties;

         int curIndex = keysListWidget1.gridCurIndex;
         // bug #56324: must remember to save the userdata into grid:
         keysListWidget1.gridKeys.UserData(curIndex, cc);
         DataTable dt = keysListWidget1.gridKeys.DataSource;
         dt.Rows[curIndex - 1].ItemArray = getDataForGridRow(cc);
       }
       catch (Exception ex)
       {
         VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceError, ex.Message);
          
       }

    }
    /// <summary>
    /// Update grid row on grid event
    /// </summary>
    private object[] getDataForGridRow(CheckConstraintProperties cc)
    {
      object[] ss=null;
      try
      {

      // last column contains the user data:
      int n = keysListWidget1.gridKeys.DataSource.Columns.Count;
       ss  = new object[n];

      ss[0] = cc.Name;
      // no need to update the expression on grid update, it's handled in UpdatePropertyMethod

      
        // cc itself stored in the UserData actually, no need to fill up here, but had to add the column!!!

      }
      catch (Exception)
      {
      }
      return ss;
    }


   #endregion --- UpdateGridMethod ---
   #region --- UpdatePropertyMethod ---
    /// <summary>
    /// This delegate is invoked when the data in the keyListWidget and the property grid has
    /// to be synchronized.
    /// </summary>
    /// <param name="sender">The sender of this event </param>
    /// <param name="e">The event arguments passed</param>
     private void UpdatePropertyMethod(object sender, EventArgs e)
    {
       try
       {
         if (keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS || skipUpdateProp)
         {
           skipUpdateProp = false;
           return;
         }

         object[] ss = keysListWidget1.gridKeys.DataSource.Rows[keysListWidget1.gridPrevIndex - 1].ItemArray;
         CheckConstraintProperties cc =
             (CheckConstraintProperties) keysListWidget1.propertyKeys.PropertyClass;
         // Update PropertyClass
         if (cc != null && ss!=null)
         {
          cc.Name = ss[0].ToString();
             keysListWidget1.gridKeys.UserData(keysListWidget1.gridPrevIndex, cc);

         }
         CheckConstraintProperties cc1 = (CheckConstraintProperties)keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
         if (cc1 != null)
         {
           ibmvssqlEditor1.Text = cc1.Expression;
           keysListWidget1.propertyKeys.PropertyClass = cc1;
         }
         keysListWidget1.propertyKeys.RefreshProperty();

       }
       catch (Exception)
       {
         
       }

    }

    #endregion --- UpdatePropertyMethod ---

    #region --- AddGridRowMethod ---
    /// <summary>
    /// Creates new CheckConstraintProperties for the new row.
    /// </summary>
    /// <param name="propObject">CheckConstraint object</param>
    private void AddGridRowMethod(CheckConstraint propObject)
    {
      #region Add row method
      try
      {
        if (propObject == null)
        {
          return;
        }
        CheckConstraintProperties ccProp = m_checkConst.CreateUIParamPropertyInst() as CheckConstraintProperties;
        if (ccProp == null)
        {
          return;
        }
        ccProp.ContainedObject = propObject;
        addGridRow(ccProp);
      }
      catch (Exception)
      {

      }
      #endregion Add row method
    }
    /// <summary>
    /// Creates new CheckConstraintProperties for the new row.
    /// </summary>
    private void AddGridRowMethod()
    {
      #region Add row method
      try
      {
        CheckConstraintProperties ccProp = m_checkConst.CreateUIParamPropertyInst() as CheckConstraintProperties;
        addGridRow(ccProp);
      }
      catch (Exception)
      {

      }
      #endregion Add row method
    }

    private void addGridRow(CheckConstraintProperties ccProp)
    {
      try
      {
        skipUpdateProp = true;

        keysListWidget1.gridKeys.AddRow(getDataForGridRow(ccProp));

        int rowIdx = keysListWidget1.gridKeys.Rows - 1; // Index of added row in grid control
        keysListWidget1.gridKeys.Row = keysListWidget1.gridKeys.Rows - 1;

        ibmvssqlEditor1.Text = ccProp.Expression;
        ccProp.ContainedObject.PositionProp = rowIdx;
        keysListWidget1.gridKeys.UserData(rowIdx, ccProp);
        keysListWidget1.propertyKeys.PropertyClass =
            keysListWidget1.gridKeys.UserData(rowIdx) as CheckConstraintProperties;
        CheckConstraintProperties ucc = keysListWidget1.propertyKeys.PropertyClass as CheckConstraintProperties;
        ucc.AddPropertyCommands();
      }
      catch (Exception)
      {

      }
    }
    #endregion --- AddGridRowMethod ---
    #region --- RemoveGridRowMethod ---
    /// <summary>
    /// remove method reset flag to skip update property. Timing: remove method -> update grid -> update property
    /// Note, when changing the index item, if grid, listView is updated first, then PropertyDirty is safe to be true
    /// Otherwise, it turns undirty immediately.
    /// </summary>
    private void RemoveGridRowMethod()
    {
      skipUpdateProp = true;
      #region body of remove method
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
        CheckConstraintProperties cc = (CheckConstraintProperties)keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row);
        
        if (cc == null)
        {
          return;
        }

        string state = "";
        if (cc != null) 
        {
          CheckConstraint chkCons = null;
          for (int i = 1; existingTable.CheckConstraintList != null && i <= existingTable.CheckConstraintList.Count; i++)
          {
            chkCons = existingTable.CheckConstraintList[i] as CheckConstraint;
            if ((chkCons != null) && (((CheckConstraint)cc.ContainedObject).SchemaName == chkCons.SchemaName) && (cc.Name == chkCons.Name))
            {
              state = chkCons.ActionFlag.ToString();
              if (state.CompareTo(CheckConstraint.ACTION_FLAG.CREATE.ToString()) == 0)
              {
                // staged Check Cons should not be removed, but flag reset to UNCHANGED,
                // so next time when added, can be contructed into sql successfully.
                chkCons.ActionFlag = CheckConstraint.ACTION_FLAG.NONE.ToString();
                break;
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceError, e.Message);
        VsaiDB2Trace.FncData(151, 1, e.StackTrace);
      }
      #endregion Table Keys view deactivation
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
    }

   #endregion --- RemoveGridRowMethod ---
    #endregion event handlers 
    #endregion event handlers of the keys list widget
    private void keysListWidget1_Load(object sender, System.EventArgs e)
    {

    }

    public void UpdateObjectWithExpressionData(object sender, GridControlWidget grid)
    {
      try
      {
        int curIndex = keysListWidget1.gridCurIndex;
        CheckConstraintProperties cc = keysListWidget1.gridKeys.UserData(curIndex) as CheckConstraintProperties;
        if (cc != null)
        {
          cc.Expression = ibmvssqlEditor1.Text;
          keysListWidget1.gridKeys.UserData(curIndex, cc);
        }
      }
      catch (Exception)
      {

      }
    }

    #endregion -------event handlers -------

    #region  -------------toObject methods ---------------

    public override void ToObject(Core obj)
    {
      setObjectConstraints(obj);
    }
    public void setObjectConstraints(Core obj)
    {
      try
      {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
      if (obj == null ) return;
      IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
      if (tbl == null) return;
      SortedList tmpList = null;

      tmpList = tbl.CheckConstraintList;
      if (tmpList != null) tmpList.Clear();
      else tmpList = new SortedList();
      int keyID = 1;

      if (existingTable != null && existingTable.CheckConstraintList != null)
      {
        foreach (object i in existingTable.CheckConstraintList.Keys)
        {
          IBM.Data.Tools.BravoZa.CheckConstraint chkCons = existingTable.CheckConstraintList[i] as IBM.Data.Tools.BravoZa.CheckConstraint;
          if (chkCons.ActionFlag == IBM.Data.Tools.BravoZa.CheckConstraint.ACTION_FLAG.NONE.ToString())
          {
            tmpList.Add(keyID++, chkCons);
          }
        }
      }

      DataTable grid = keysListWidget1.gridKeys.DataSource;
      for (int i = 1; i <= grid.Rows.Count; i++)
      {
        CheckConstraintProperties cc = keysListWidget1.gridKeys.UserData(i) as CheckConstraintProperties;
        if (cc != null)
        {
          // we do clone instead, to avoid this situation:
          // property fields updated from cc, which has an attached CheckConstraint as
          // ContainedObject, which is also in the table object's ConstraintList;
          // then when we want to get the attached CheckConstraint from the property obj cc, 
          // we can no longer get it, we got the Table instead. if clone, we can have both
          tmpList.Add(keyID++, (CheckConstraint) ((CheckConstraint)cc.ContainedObject).Clone());
        }
      }
      if (tmpList != null)
      tbl.CheckConstraintList = tmpList;
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceError, e.Message);
        VsaiDB2Trace.FncData(152, 1, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
    }
    #endregion -------------toObject methods ---------------
    #region -------------fromObject methods ---------------

    public override void FromObject( IBM.Data.Tools.BravoZa.Core obj)
    {
      if (!((TableDesigner)ParentDesigner).viewActivated[4]
        && !((TableDesigner)ParentDesigner).scriptExecuted) return;
      try
      {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
      keysListWidget1.gridKeys.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);

      
      m_checkConst = new CheckConstraint();

      //-*added on 08-03-2004 to prevent null setting
      DataConn parent = null;
      if (ParentDesigner != null && ParentDesigner.InputObject != null && ParentDesigner.InputObject.Parent != null)
      {
        parent = ParentDesigner.InputObject.Parent as DataConn;
      }
      if (parent != null) m_checkConst.Parent = parent;

       if (obj == null ) return;
      IBM.Data.Tools.BravoZa.Table tbl = obj as IBM.Data.Tools.BravoZa.Table;
      if (tbl == null) return;
      existingTable = (IBM.Data.Tools.BravoZa.Table)tbl.Clone();
      if (existingTable == null) return;

      SortedList list = existingTable.CheckConstraintList;

      if (list != null && list.Count != 0)
      {
        foreach (object i  in list.Keys)
        {
          CheckConstraint chkCons = list[i] as CheckConstraint;
          if (chkCons != null)
          {
            chkCons.OriginalName = chkCons.Name;
            AddGridRowMethod(chkCons);
          }
        }
      }

      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceError, e.Message);
        VsaiDB2Trace.FncData(153, 1, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
    }

    #endregion -------------fromObject methods ---------------
    #region --- ValidateData ---
    private bool ValidateData()
    {
      #region ValidateData body -- not used for now
      try
      {
        for (int i = 0; i < keysListWidget1.gridKeys.Rows - 1; i++)
        {
          object[] tmp = keysListWidget1.gridKeys.DataSource.Rows[i].ItemArray;
          if (tmp[0] != null)
          {
            int nameLength = tmp[0].ToString().Length;
          }
        }
      }
      catch (Exception)
      {

      }
      return true;
      #endregion ValidateData body
    }
    #endregion --- ValidateData ---
    #region --- AfterRemoveGridRowMethod
    /// <summary>
    /// AfterRemoveGridRowMethod
    /// </summary>
    private void AfterRemoveGridRowMethod()
    {
      skipUpdateProp = false;

        try
        {
          VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
          CheckConstraintProperties cc = null;
          if ( keysListWidget1.gridKeys.Rows == keysListWidget1.DEFAULT_NUM_ROWS) // grid control cleared to only the default rows
          {
            ibmvssqlEditor1.Text = "";
          }
          else
            if (keysListWidget1.gridCurIndex == keysListWidget1.gridKeys.Rows  - 1 ) // len - 1 is the last data row
            {
              if ((cc = (CheckConstraintProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex)) != null)
              {
                ibmvssqlEditor1.Text = cc.Expression;
              }
            }
            else
            {
              cc = (CheckConstraintProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
              if (cc != null)
              {
                ibmvssqlEditor1.Text = cc.Expression;
              }
            }

        }
        catch (Exception e)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceError, e.Message);
          VsaiDB2Trace.FncData(154, 1, e.StackTrace);
        }
        VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UI_TABLE_VIEW).TraceInfo);
    }
    #endregion --- AfterRemoveGridRowMethod
    #region implement dependent abstract functions

      public override void AfterExecuteScriptMethod(Object sender, IBMVSScriptEventArgs args)
      {

      }
     #endregion implement dependent abstract functions
    #region +++ Tooltip on ALT keys +++

    private string getKey(System.Windows.Forms.Keys keyData)
    {
      string keyString = keyData.ToString().Trim().ToUpperInvariant();
      int ind = keyString.IndexOf(",");
      if (ind == -1) return null;
      return keyString.Substring(0, ind);
    } // getKey



    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
      if (keyData.ToString().ToUpperInvariant().IndexOf("ALT") > 0)
      {
        // alt key
        string widgetKey = getKey(keyData);
        widgetKey = "&" + widgetKey; // add "&"
        System.Diagnostics.Trace.WriteLine(widgetKey);


        // Check for constraint section
        if (CNLS.loadString("CHK_CONST_LIST_SEC_TITLE").ToUpperInvariant().IndexOf(widgetKey.ToUpperInvariant()) >= 0)
        {
          this.keysListWidget1.CollapseExpandButton.Focus();
        }

        // Check for expression section
        else if (CNLS.loadString("CHK_CONST_EXPRESSION_SEC_TITLE").ToUpperInvariant().IndexOf(widgetKey.ToUpperInvariant()) >= 0)
        {
          ibmvssqlEditor1.CollapseExpandButton.Focus();
        }


      }
      return base.ProcessCmdKey(ref msg, keyData);
    } // ProcessCmdKey

    #endregion +++ Tooltip on ALT keys +++
 
  private void ibmvssqlEditor1_Validated(object sender, System.EventArgs e)
  {
      UpdateObjectWithExpressionData(null, null);
    
    }



  }//class TableCheckConstraintsView
} //namespace IBM.Data.Tools.GUI.Designers.Table
