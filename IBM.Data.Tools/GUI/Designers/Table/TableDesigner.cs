/*
 * Drives a designer for one database table. It registers seven views and turns the edited table
 * object into DROP, CREATE, ALTER, GRANT/REVOKE and COMMENT script text by passing it to providers
 * on the parent connection; ALTER also passes the original copy. Before CREATE or ALTER text is
 * built, each view not yet activated is loaded from the original table and writes its contents
 * into the edited one, and viewActivated records this. Validation text held by the keys view is
 * added to, or becomes, a VSCreateDDLException message and is then cleared. After a successful
 * ALTER run, dropped items are removed, created ones are reset, and every view is notified.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Diagnostics;
using System.IO;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools;

namespace IBM.Data.Tools.GUI.Designers.Table
{
  using Table = IBM.Data.Tools.BravoZa.Table;

  /// <summary>
  /// Designer for a single table. InputObject is the edited table, OriginalInputObject is the copy
  /// used for comparison, and Mode selects CREATE or ALTER; these, ListOfDesignerViews and the
  /// script events all come from the base class.
  /// </summary>
  [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
  public class TableDesigner : IBMVSScriptDesigner
  {
    /// <summary>
    /// Filled from user settings through an out parameter in DesignerInitializer.
    /// </summary>
    public string StatementSeparator;
    /// <summary>
    /// One flag per view, in the order GetDesignerViews lists them (0 is columns, 6 is
    /// authorization). Create and alter generation skip reloading a view whose flag is true, and
    /// the whole array is passed to IsDirty_perf.
    /// </summary>
    public bool[] viewActivated;
    /// <summary>
    /// Set true at the end of OnSuccessfulScriptExecutionHandler_Method, after the views have been
    /// notified.
    /// </summary>
    public bool scriptExecuted;

    public delegate void AfterSaveEventHandler(object sender, EventArgs e);

    public TableDesigner()
      : base()
    {
      this.XMLManagerRootTagName = "TABLE";
      this.ManagerID = "TABLE";
      // Seven entries to match the seven views registered in GetDesignerViews; all start false.
      viewActivated = new bool[7];
      scriptExecuted = false; //#79837

    }

    /// <summary>
    /// Requires a non-null args array, though its contents are not read here. Reads the statement
    /// separator, subscribes the four script event handlers and prepares the toolbar images.
    /// </summary>
    protected override void DesignerInitializer(object[] args)
    {

      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

      if (args == null)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "ArgumentException: DesignerInitializer");
        throw new ArgumentException("DesignerInitializer");
      }

      UserSettingsUtil.getStatementSeparator(out this.StatementSeparator);
      base.OnExecuteAfterScriptHandler += new ScriptEventHandler(this.OnExecuteAfterScriptHandler_Method);
      base.OnExecuteBeforeScriptHandler += new ScriptEventHandler(this.OnExecuteBeforeScriptHandler_Method);
      base.OnSuccessfulScriptExecutionHandler += new ScriptEventHandler(this.OnSuccessfulScriptExecutionHandler_Method);
      base.OnShowScriptHandler += new ScriptEventHandler(this.OnShowScriptHandler_Method);

      DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
    }

    protected override void InitializeTheMasterDomModel(string xPath)
    {
      // The direct cast throws if the parent is not a DataConn; a null parent passes the check
      // below and leaves SQLAnalyzer unchanged. The xPath argument is not used.
      DataConn conn = (DataConn)base.InputObject.Parent;
      if (conn != null && conn.VsConnInst != null)
        base.SQLAnalyzer = new IBM.Data.Tools.db2vcmui.nongui.DB2SQLParserAnalyzer(conn.VsConnInst.GetXml());

    }

    protected override void PostInitialize()
    {
      // The first registered view, the columns view, becomes the default view.
      this.DefaultView = this.ListOfDesignerViews[0] as IBMVSDesignerView;

    }

    /// <summary>
    /// Returns a flat list of alternating entries, an assembly path followed by a full type name,
    /// one pair per view: seven pairs, 14 items. The index-based casts elsewhere in this class
    /// assume this pair order (index 1 keys, 2 indexes, 6 authorization), so inserting or
    /// reordering a pair shifts them.
    /// </summary>
    protected override System.Collections.ArrayList GetDesignerViews()
    {
      ArrayList retCollection = new ArrayList();
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

      // Every view is loaded from the same assembly in the tools folder.
      string designerDllPath = Path.Combine(Extension.Common.ExtensionUtil.ToolsLocation, "LandaNex.dll");

      retCollection.Add(designerDllPath);
      retCollection.Add("IBM.Data.Tools.GUI.Designers.Table.TableColumnsView");

      retCollection.Add(designerDllPath);
      retCollection.Add("IBM.Data.Tools.GUI.Designers.Table.TableKeysView");

      retCollection.Add(designerDllPath);
      retCollection.Add("IBM.Data.Tools.GUI.Designers.Table.TableIndexView");

      retCollection.Add(designerDllPath);
      retCollection.Add("IBM.Data.Tools.GUI.Designers.Table.TableXMLIndexView");

      retCollection.Add(designerDllPath);
      retCollection.Add("IBM.Data.Tools.GUI.Designers.Table.TableCheckConstraintsView");

      retCollection.Add(designerDllPath);
      retCollection.Add(@"IBM.Data.Tools.GUI.Designers.Triggers.TriggersView");

      retCollection.Add(designerDllPath);
      retCollection.Add("IBM.Data.Tools.GUI.Designers.AuthorizationView");

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
      return retCollection;
    }


    /// <summary>
    /// Asks the connection's table provider for DROP text. Returns null if the input is not a
    /// Table. A VSCreateDDLException is rethrown with its message and DDL, while any other
    /// exception is only traced and gives null.
    /// </summary>
    protected override string GenerateDropStatement()
    {
      string dropDDL = null;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

        Table inputObject = this.InputObject as Table;
        if (inputObject == null)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Table object is null ");
          return null;
        }

        DataConn conn = inputObject.Parent as DataConn;
        VSTable vsObject = conn.VsConnInst.TablesFolderProvider;
        dropDDL = vsObject.GetDropDDL(inputObject);

      }
      catch (VSCreateDDLException gE)
      {
        #region Catch: VSCreateDDLException

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, gE.Message);
        VsaiDB2Trace.FncData(161, 1, gE.Message);
        throw new VSCreateDDLException(gE.Message, gE.DDL);

        #endregion
      }
      catch (Exception e)
      {
        #region Catch: Exception
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Error in Code generation for drop");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.Message);
        VsaiDB2Trace.FncData(161, 2, e.Message);
        #endregion
      }
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, dropDDL);

      return dropDDL;
    }

    /// <summary>
    /// Builds CREATE text. It returns null when the input is not a Table, the parent is not a
    /// DataConn, or there is no table provider. Before calling GetCreateDDL, the columns view is
    /// repopulated whenever flag 0 is false, and the authorization view is loaded once, because its
    /// flag is then set.
    /// </summary>
    protected override string GenerateCreateStatement()
    {
      string createDDL = null;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
        Table inputObject = this.InputObject as Table;
        if (inputObject == null)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Table object is null ");
          return null;
        }

        DataConn conn = inputObject.Parent as DataConn;
        if (conn != null)
        {
          VSTable vsObject = conn.VsConnInst.TablesFolderProvider;

          if (vsObject != null)
          {

            if (viewActivated[0] == false)
            {
              TableColumnsView colView = this.ListOfDesignerViews[0] as TableColumnsView;
              colView.populateTblColWidget(new object());
              colView.populateTableColumns(inputObject);
            }


            //076974
            if (viewActivated[6] == false)
            {
              viewActivated[6] = true; // #47221
              // The authorization view is loaded from the original table and then writes its
              // privileges onto the edited table.
              AuthorizationView authView = this.ListOfDesignerViews[6] as AuthorizationView;
              authView.FromObject(OriginalInputObject);
              authView.setObjectPrivileges(inputObject);

            }
            createDDL = vsObject.GetCreateDDL(inputObject);
          }
        }
      }
      catch (VSCreateDDLException gE)
      {
        #region Catch: VSCreateDDLException
        // For a provider error, any pending keys-view validation text is appended and then
        // cleared, so it is reported only once. Example: message M and keys text K give M, a line
        // break, K and a trailing line break.
        string exceptionString = gE.Message;
        //9521 :

        if (ListOfDesignerViews.Count > 2)
        {
          TableKeysView keysView = this.ListOfDesignerViews[1] as TableKeysView;
          if (keysView != null && keysView.ValidationErrors_KeysView != null && keysView.ValidationErrors_KeysView.Trim().Length > 0)
          {
            exceptionString = exceptionString + " \r\n " + keysView.ValidationErrors_KeysView.Trim() + " \r\n ";
            keysView.ValidationErrors_KeysView = "";
          }
        }

        // Frames the text between a localized header line and a trailer line, each wrapped in
        // asterisks and naming the table designer: "* header designer *", the message, then "*
        // trailer designer *".
        string exception = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " " +
          CNLS.loadString("USER_ERROR_TABLEDESIGNER") + " *\r\n" + exceptionString
          + "\r\n* " + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " " +
          CNLS.loadString("USER_ERROR_TABLEDESIGNER") + " *";

        #region Error logging

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, exception);
        VsaiDB2Trace.FncData(162, 1, exception);

        #endregion

        throw new VSCreateDDLException(exception, gE.DDL);
        #endregion
      }
      catch (Exception e)
      {
        #region Catch : Exception
        // Any other failure is logged and reported to the caller as a script generation error,
        // carrying whatever was built before the failure.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Error in Code generation for create");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.Message);
        VsaiDB2Trace.FncData(162, 2, e.Message);
        // GetCreateDDL is the last step in the try block, so createDDL is still null whenever this
        // runs.
        throw new VSCreateDDLException(e.Message, createDDL);
        #endregion
      }

      //9521 : start   #9466 fix
      string valErrString = "";
      // Runs only after generation has succeeded, and only when more than two views exist. Any
      // keys-view validation text, trimmed and padded with line breaks, becomes the whole
      // exception message and is cleared. The generated DDL travels inside the exception instead
      // of being returned.
      if (ListOfDesignerViews.Count > 2)
      {
        TableKeysView keysView = this.ListOfDesignerViews[1] as TableKeysView;
        if (keysView != null && keysView.ValidationErrors_KeysView != null && keysView.ValidationErrors_KeysView.Trim().Length > 0)
        {
          valErrString = " \r\n " + keysView.ValidationErrors_KeysView.Trim() + " \r\n ";
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Error in Keys View: ");
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, valErrString);
          keysView.ValidationErrors_KeysView = "";
          throw new VSCreateDDLException(valErrString, createDDL);
        }
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
      return createDDL;
    }

    /// <summary>
    /// Builds ALTER text from OriginalInputObject and the edited InputObject. Returns null if
    /// either is not a Table, and returns null without calling the provider when IsDesignerDirty
    /// reports no change.
    /// </summary>
    protected override string GenerateAlterStatement()
    {
      string alterDDL = null;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

        Table newInput = this.InputObject as Table;
        Table inputObject = this.OriginalInputObject as Table;

        if (newInput == null || inputObject == null)
        {
          return null;
        }

        DataConn conn = newInput.Parent as DataConn;
        VSTable vsObject = conn.VsConnInst.TablesFolderProvider;


        // IsDesignerDirty first resyncs the two objects through ReSetTheObject and then compares
        // them.
        if (IsDesignerDirty() == 1)
        {

          if (viewActivated[0] == false)
          {
            // Unlike create, only the widget is repopulated here, and flag 0 stays false.
            TableColumnsView colView = this.ListOfDesignerViews[0] as TableColumnsView;
            colView.populateTblColWidget(new object());
          }


          if (viewActivated[6] == false)
          {
            viewActivated[6] = true;  //#46878
            AuthorizationView authView = this.ListOfDesignerViews[6] as AuthorizationView;
            authView.FromObject(OriginalInputObject); //#46878
            authView.setObjectPrivileges(newInput);

          }

          // Indexes, XML indexes, check constraints and triggers are loaded only on this path.
          // Each view reads the original table, then writes into the edited one, and its flag is
          // set so this happens once.
          if (viewActivated[2] == false)
          {
            viewActivated[2] = true;
            TableIndexView ivw = this.ListOfDesignerViews[2] as TableIndexView;
            ivw.FromObject(OriginalInputObject); //#46878
            ivw.setObjectIndexes(newInput);
          }

          if (viewActivated[3] == false)
          {
            viewActivated[3] = true;
            TableXMLIndexView xivw = this.ListOfDesignerViews[3] as TableXMLIndexView;
            xivw.FromObject(OriginalInputObject); //#46878
            xivw.setObjectXMLIndexes(newInput);
          }

          if (viewActivated[4] == false)
          {
            viewActivated[4] = true;
            TableCheckConstraintsView cv = this.ListOfDesignerViews[4] as TableCheckConstraintsView;
            cv.FromObject(OriginalInputObject); //#46878
            cv.setObjectConstraints(newInput);

          }
          if (viewActivated[5] == false)
          {
            //#46841-33112-Start
            viewActivated[5] = true;
            IBM.Data.Tools.GUI.Designers.Triggers.TriggersView tv = this.ListOfDesignerViews[5] as IBM.Data.Tools.GUI.Designers.Triggers.TriggersView;
            tv.FromObject(OriginalInputObject); //#46878
            tv.setObjectTriggers(newInput);
            //#46841-33112-End
          }
          // The original table is passed first and the edited table second.
          alterDDL = vsObject.GetAlterDDL(inputObject, newInput);
        }
      }
      catch (VSCreateDDLException gE)
      {
        #region Catch: VSCreateDDLException
        // Same keys-view merging and header/trailer framing as in GenerateCreateStatement.
        string exceptionString = gE.Message;
        //9521 : start 
        if (ListOfDesignerViews.Count > 2)
        {
          TableKeysView keysView = this.ListOfDesignerViews[1] as TableKeysView;
          if (keysView != null && keysView.ValidationErrors_KeysView != null && keysView.ValidationErrors_KeysView.Trim().Length > 0)
          {
            exceptionString = exceptionString + " \r\n " + keysView.ValidationErrors_KeysView.Trim() + " \r\n ";
            keysView.ValidationErrors_KeysView = "";
          }
        }
        //9451:end
        string exception = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " " +
          CNLS.loadString("USER_ERROR_TABLEDESIGNER") + " *\r\n" + exceptionString
          + "\r\n* " + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " " +
          CNLS.loadString("USER_ERROR_TABLEDESIGNER") + " *";

        #region Error logging

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, exception);
        VsaiDB2Trace.FncData(163, 1, exception);

        #endregion
        throw new VSCreateDDLException(exception, gE.DDL);
        #endregion
      }
      catch (Exception e)
      {
        #region Catch : Exception
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Error in code generation for alter");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.Message);
        VsaiDB2Trace.FncData(163, 2, e.Message);
        // GetAlterDDL is the last step in the try block, so alterDDL is still null whenever this
        // runs.
        throw new VSCreateDDLException(e.Message, alterDDL);
        #endregion
      }
      //9521 : start #9466 fix
      string valErrString = "";
      // Same check as in create: pending keys-view text turns a successful ALTER into an exception
      // that carries the DDL.
      if (ListOfDesignerViews.Count > 2)
      {
        TableKeysView keysView = this.ListOfDesignerViews[1] as TableKeysView;
        if (keysView != null && keysView.ValidationErrors_KeysView != null && keysView.ValidationErrors_KeysView.Trim().Length > 0)
        {
          valErrString = " \r\n " + keysView.ValidationErrors_KeysView.Trim() + " \r\n ";
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Error in Keys View: ");
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, valErrString);
          keysView.ValidationErrors_KeysView = "";
          throw new VSCreateDDLException(valErrString, alterDDL);
        }
      }
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, alterDDL);
      return alterDDL;
    }



    /// <summary>
    /// Produces GRANT/REVOKE text. CREATE mode uses only the edited table's privileges, and ALTER
    /// mode compares the original and edited privilege lists. Any other mode, a missing connection,
    /// or a provider that is not a VSPrivilegeTable leaves the result null; non-DDL exceptions are
    /// traced and also give null.
    /// </summary>
    protected override string GenerateGrantStatement()
    {
      Table inputObject = this.InputObject as Table;
      Table originalObject = this.OriginalInputObject as Table;

      DataConn ParentDataConn = inputObject != null ? inputObject.Parent as DataConn : null;
      if (inputObject == null)
        return null;

      string grantrevokeDDL = null;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
        if (ParentDataConn != null)
        {
          VSPrivilegeTable vsObject = ParentDataConn.VsConnInst.PrivilegeTableObjectProvider as VSPrivilegeTable;
          if (vsObject != null)
          {
            if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
              grantrevokeDDL = vsObject.GetGrantRevokeStatement(inputObject.ListOfPrivileges, inputObject);
            else if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
              grantrevokeDDL = vsObject.GetGrantRevokeStatement(originalObject.ListOfPrivileges, inputObject.ListOfPrivileges, inputObject);
          }
        }
      }
      catch (VSCreateDDLException gE)
      {
        #region Catch: VSCreateDDLException

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, gE.Message);
        VsaiDB2Trace.FncData(164, 1, gE.Message);
        throw new VSCreateDDLException(gE.Message, gE.DDL);

        #endregion
      }
      catch (Exception e)
      {
        #region Catch: Exception

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Error in code generation for privileges");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.Message);
        VsaiDB2Trace.FncData(164, 2, e.Message);
        #endregion
      }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
      return grantrevokeDDL;
    }

    protected override string GenerateComments()
    {
      string comments = null;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
        // ALTER mode hands off entirely to GenerateCommentsForAlter.
        if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
          return GenerateCommentsForAlter();
        Table inputObject = this.InputObject as Table;

        // A non-Table input makes this line throw, and the general catch turns that into a traced
        // stack trace and a null result.
        DataConn conn = inputObject.Parent as DataConn;

        if (conn != null)
        {
          VSTable vsObject = conn.VsConnInst.TablesFolderProvider;
          if (vsObject != null)
            comments = vsObject.GetComments(inputObject);
        }
      }
      catch (VSCreateDDLException gE)
      {
        #region Catch: VSCreateDDLException

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, gE.Message);
        VsaiDB2Trace.FncData(165, 1, gE.Message);
        throw new VSCreateDDLException(gE.Message, gE.DDL);

        #endregion
      }
      catch (Exception e)
      {
        #region Catch: Exception

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.StackTrace);
        VsaiDB2Trace.FncData(165, 2, e.Message);
        #endregion
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

      return comments;
    }

    /// <summary>
    /// Comment statements for the change from the original to the edited table. Returns null if
    /// either is not a Table or no provider is available.
    /// </summary>
    protected string GenerateCommentsForAlter()
    {
      string comments = null;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

        Table inputObject = this.InputObject as Table;
        Table originalObject = this.OriginalInputObject as Table;
        if (inputObject == null || originalObject == null)
        {
          return null;
        }

        DataConn conn = inputObject.Parent as DataConn;

        if (conn != null)
        {
          VSTable vsObject = conn.VsConnInst.TablesFolderProvider;

          if (vsObject != null)
            comments = vsObject.GetComments(originalObject, inputObject);
        }
      }
      catch (VSCreateDDLException gE)
      {
        #region Catch: VSCreateDDLException

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, gE.Message);
        VsaiDB2Trace.FncData(166, 1, gE.Message);
        throw new VSCreateDDLException(gE.Message, gE.DDL);

        #endregion
      }
      catch (Exception e)
      {
        #region Catch: Exception

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.StackTrace);
        VsaiDB2Trace.FncData(166, 2, e.StackTrace);
        #endregion
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
      return comments;
    }

    /// <summary>
    /// Gives the saved table to the first TableIndexView found, searching by type rather than fixed
    /// index, and stops there.
    /// </summary>
    private void cleanupIndexAfterSave()
    {

      Table inpObj = this.InputObject as Table;
      if (inpObj == null)
        return;

      for (int i = 0; i < this.ListOfDesignerViews.Count; i++)
      {
        TableIndexView indexView = this.ListOfDesignerViews[i] as TableIndexView;
        if (indexView != null)
        {
          indexView.CleanupAfterSave(inpObj);
          break;
        }
      }
    }
    /// <summary>
    /// Same search and single call as cleanupIndexAfterSave, for the first TableXMLIndexView.
    /// </summary>
    private void cleanupXMLIndexAfterSave()
    {
      Table inpObj = this.InputObject as Table;
      if (inpObj == null)
        return;

      for (int i = 0; i < this.ListOfDesignerViews.Count; i++)
      {
        //#43568
        TableXMLIndexView xindexView = this.ListOfDesignerViews[i] as TableXMLIndexView;
        if (xindexView != null)
        {
          xindexView.CleanupAfterSave(inpObj);
          break;
        }
      }
    }

    /// <summary>
    /// Subscribed in DesignerInitializer but has an empty body; post-run work happens in the
    /// successful-execution handler.
    /// </summary>
    public void OnExecuteAfterScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
    {
    }

    /// <summary>
    /// In ALTER mode, the edited table's columns, keys, constraints, indexes, XML indexes, triggers
    /// and privileges are cleaned up after a successful run. A non-Table input in ALTER mode
    /// returns early, before the views are notified and before scriptExecuted is set.
    /// </summary>
    public void OnSuccessfulScriptExecutionHandler_Method(object sender, IBMVSScriptEventArgs args)
    {
      if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
      {
        Table inpObj = this.InputObject as Table;
        if (inpObj == null)
          return;
        //Bug: 14963 : start

        cleanUpColumnsListAfterAlter();

        //Bug: 14963: end
        ////Bug: #18052
        this.cleanUpKeysListAfterAlter();
        this.cleanupIndexAfterSave();
        this.cleanupXMLIndexAfterSave();
        // Triggers and privileges are cleaned up by the table object itself, not through a view.
        inpObj.CleanUpTriggersListAfterAlter();
        inpObj.CleanPrivilegesListAfterSuccessfulSave();
        DataConn conn = null;
        if (this.InputObject != null && this.InputObject.Parent != null)
          conn = this.InputObject.Parent as DataConn;
        //Bug: 16895 Issue 4 (grant to bar)(alter to sys): start
        if (conn != null && conn.VsConnInst != null)
        {
          for (int i = 0; i < this.ListOfDesignerViews.Count; i++)
          {
            AuthorizationView authView = this.ListOfDesignerViews[i] as AuthorizationView;
            if (authView != null)
            {
              // Authorization views are disabled when the connection does not support
              // Feature_tbl_Schema; otherwise they refresh their enabled state for the saved
              // privileges.
              if (!conn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Feature_tbl_Schema))
              {
                ((IBMVSDesignerView)this.ListOfDesignerViews[i]).Enabled = false;
              }
              else
              {
                authView.ChangeEnabledValuesAfterSuccessfulSave();
              }
            }
          }
        }
        //Bug: 16895 Issue 4 (grant to bar)(alter to sys): end
      }

      // Views are notified only after the cleanup above, in every mode.
      Designer_AfterExecuteScriptMethod(sender, args); //#79837
      scriptExecuted = true;  //#79837
    }

    public void Designer_AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
    {
      // Forwards the event to each IBMVSDesignerView in ListOfDesignerViews, in list order; other
      // entries are skipped.
      IEnumerator er = this.ListOfDesignerViews.GetEnumerator();
      while (er.MoveNext())
      {
        IBMVSDesignerView csdview = er.Current as IBMVSDesignerView;
        if (csdview != null)
          csdview.AfterExecuteScriptMethod(sender, args);
      }
    }

    //Handler for OnExecuteBeforeScript Event in Designer.
    public void OnExecuteBeforeScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
    {
      // Same forwarding pattern as Designer_AfterExecuteScriptMethod, for the before-execute
      // event.
      IEnumerator er = this.ListOfDesignerViews.GetEnumerator();
      while (er.MoveNext())
      {
        IBMVSDesignerView ddview = er.Current as IBMVSDesignerView;
        if (ddview != null)
          ddview.OnExecuteBeforeScript(sender, args);
      }
    }

    //Handler for OnShowScript Event in Designer.
    public void OnShowScriptHandler_Method(object sender, IBMVSScriptEventArgs args)
    {
      // Same forwarding pattern, for the show-script event.
      IEnumerator er = this.ListOfDesignerViews.GetEnumerator();
      while (er.MoveNext())
      {
        IBMVSDesignerView ddview = er.Current as IBMVSDesignerView;
        if (ddview != null)
          ddview.OnShowScriptMethod(sender, args);
      }
    }

    //Bug: 14963 : start
    private void cleanUpColumnsListAfterAlter()
    {
      // Removes columns flagged DROP and resets CREATE flags to NONE. Flags are compared as enum
      // name strings. Keys are gathered first and removed after the loop, so the collection is not
      // changed while its keys are enumerated. Any error is traced and swallowed.
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

        Table tabObj = this.InputObject as Table;
        if (tabObj == null)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Table object is null ");
          return;
        }

        IEnumerator er = tabObj.ListOfColumns.Keys.GetEnumerator();
        System.Collections.ArrayList columnsToBeRemoved = new ArrayList();
        while (er.MoveNext())
        {
          TableColumn tc1 = tabObj.ListOfColumns[er.Current] as TableColumn;
          if (tc1 != null)
          {
            // Example: a column flagged DROP is removed, one flagged CREATE stays but becomes
            // NONE, and any other flag is left alone.
            if (tc1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.DROP.ToString())
            {
              columnsToBeRemoved.Add(er.Current);
            }
            else if (tc1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString())
            {
              //Reset action flag if  column is added and then on updated.
              tc1.ActionFlag = IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.NONE.ToString();
            }
          }
        }
        for (int i = 0; i < columnsToBeRemoved.Count; i++)
        {
          tabObj.ListOfColumns.Remove(columnsToBeRemoved[i]);
        }
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.Message);
        VsaiDB2Trace.FncData(167, 1, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
    }
    //Bug: 14963 : end
    //Bug: #18052
    //#start #71866 "keys modified"
    private void cleanUpKeysListAfterAlter()
    {
      // Runs the same pass (remove DROP items, reset CREATE to NONE) on unique keys, then foreign
      // keys, then check constraints. An exception at one stage skips the stages after it.
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);

        Table tabObj = this.InputObject as Table;
        if (tabObj == null)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, "Table object is null ");
          return;
        }

        IEnumerator er = tabObj.UniqueKeyList.Keys.GetEnumerator();
        System.Collections.ArrayList keysToBeRemoved = new ArrayList();
        while (er.MoveNext())
        {
          UniqueKey ukt1 = tabObj.UniqueKeyList[er.Current] as UniqueKey;
          if (ukt1 != null)
          {
            if (ukt1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.DROP.ToString())
              keysToBeRemoved.Add(er.Current);
            else if (ukt1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString())
              ukt1.ActionFlag = IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.NONE.ToString();

          }

        }
        for (int i = 0; i < keysToBeRemoved.Count; i++)
        {
          tabObj.UniqueKeyList.Remove(keysToBeRemoved[i]);
        }

        er = tabObj.ForeignKeyList.Keys.GetEnumerator();
        // A fresh removal list is used per collection, so keys gathered for one list are never
        // removed from another.
        keysToBeRemoved = new ArrayList();
        while (er.MoveNext())
        {
          ForeignKey fk1 = tabObj.ForeignKeyList[er.Current] as ForeignKey;
          if (fk1 != null)
          {
            if (fk1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.DROP.ToString())
              keysToBeRemoved.Add(er.Current);
            else if (fk1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString())
              fk1.ActionFlag = IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.NONE.ToString();
          }

        }
        for (int i = 0; i < keysToBeRemoved.Count; i++)
        {
          tabObj.ForeignKeyList.Remove(keysToBeRemoved[i]);
        }
        er = tabObj.CheckConstraintList.Keys.GetEnumerator();
        keysToBeRemoved = new ArrayList();

        while (er.MoveNext())
        {
          CheckConstraint ck1 = tabObj.CheckConstraintList[er.Current] as CheckConstraint;
          if (ck1 != null)
          {

            if (ck1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.DROP.ToString())
              keysToBeRemoved.Add(er.Current);
            else if (ck1.ActionFlag == IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString())
              ck1.ActionFlag = IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.NONE.ToString();
          }
        }

        for (int i = 0; i < keysToBeRemoved.Count; i++)
        {
          tabObj.CheckConstraintList.Remove(keysToBeRemoved[i]);
        }
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceError, e.Message);
        VsaiDB2Trace.FncData(168, 1, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNERS).TraceInfo);
    }
    //#end #71866

    public override int IsDesignerDirty()
    {
      // 10315: Sync the input and original object while checking the isditry status
      ReSetTheObject();
      // The direct cast throws InvalidCastException for a non-Table input. Returns 1 when
      // IsDirty_perf finds that the edited table differs from the original, given which views are
      // activated, and 0 otherwise; GenerateAlterStatement compares the result with 1.
      Table inputObject = (Table)this.InputObject;

      if (inputObject.IsDirty_perf(OriginalInputObject, viewActivated))
        return 1;
      return 0;
    }

  }
}
