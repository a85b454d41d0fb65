/*
 * Implements the designer for stored procedures: it keeps an edited procedure object and its
 * original, and turns them into a create, always-create, alter or drop script through the
 * connection's procedures-folder provider. The views come from GetDesignerViews, and their order
 * fixes their positions in ListOfDesignerViews: the main view is at index 0 and the authorization
 * view at index 1. Code generation fills those views when their viewActivated flag is still false.
 * After a script runs successfully, the designer fills in missing schema, specific-name and
 * version values and, in ALTER mode, computes a new moniker. DesignerInitializer subscribes to
 * debugger and debug-environment events, the close handler unsubscribes from both, and a mode
 * change switches the main view between design and debug display.
 */
namespace IBM.Data.Tools.GUI.Designers.SP
{
  using System;
  using System.Collections;
  using EnvDTE;
  using System.ComponentModel;
  using System.IO;
  using System.Windows.Forms;
  using System.Reflection;
  using System.Xml;
  using System.Xml.Schema;
  using IBM.Data.Tools.VSCache;
  using IBM.Data.Tools.Debugger;
  using IBM.Data.Tools.DataType.Common;
  using IBM.Data.Tools.Extension.Common;
  using IBM.Data.Tools.BravoZa;
  using IBMO = IBM.Data.Tools.BravoZa;
  using IBM.Data.Tools.Utilities.Common;
  using MDH = IBM.Data.Tools.VSCache.Model;
  using MOUT = IBM.Data.Tools.Provider.Common;
  using MOUIUTILS = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;
  using NONGUIPARSER = IBM.Data.Tools.db2vcmui.nongui;

  [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
  public class SPDesigner : IBM.Data.Tools.GUI.Designers.IBMVSScriptDesigner , IDebuggable , IBM.Data.Tools.Utilities.Common.IExecutable, Microsoft.VisualStudio.Shell.Interop.IVsDebuggerEvents, ISupportBreakpoints, IDebugEnvironmentEvents
  {

    /// <summary>
    /// Built in DesignerInitializer from the connection XML, object name and schema. Its error
    /// events are routed to OnNonGuiErrorEvent, which shows them in a message box.
    /// </summary>
    internal VSSPManager SPManager = null;
    /// <summary>
    /// Created in DesignerInitializer and handed to SPManager, so the designer and the manager
    /// share this one analyzer instance.
    /// </summary>
    internal IBM.Data.Tools.db2vcmui.nongui.DB2SQLParserAnalyzer SQLParserAnalyzer = null;
    /// <summary>
    /// Holds the located body of the original procedure. isSQLBodyDirty fills it on its first
    /// comparison. The successful-execution handler sets it back to null, so the next dirty check
    /// locates the body again. setUnitTestSPSQLBody copies it into both objects only while it is
    /// set.
    /// </summary>
    internal string origSQLBodyStr = null;
    public bool success = false;
    /// <summary>
    /// One flag per designer view position: 0 for the main view, 1 for the authorization view.
    /// While flag 0 is false, script generation repopulates the parameter widget. While flag 1 is
    /// false, generation loads the authorization view and then sets the flag. Both flags are passed
    /// to IsDirty_perf.
    /// </summary>
    public bool[] viewActivated = null;
    /// <summary>
    /// Set to true, together with success, at the end of the successful-execution handler, whatever
    /// mode the designer is in.
    /// </summary>
    public bool scriptExecuted = false;
    public IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator CodeGenerator;

    //For debugging
    private Microsoft.VisualStudio.Shell.Interop.IVsDebugger vsDebugger;
    /// <summary>
    /// Cookie returned by AdviseDebuggerEvents. Zero means not subscribed, and
    /// UnAdviseDebugListener resets it to zero, so a second unadvise does nothing.
    /// </summary>
    private uint m_dwDebuggerEventsCookie;
    /// <summary>
    /// Starts as Design. DesignerInitializer refreshes it from the debug-environment service and
    /// DebugModeChanged overwrites it. InDebugMode is true only for the Debugging state.
    /// </summary>
    private IBM.Data.Tools.Utilities.Common.DebugState m_currentDebugMode = Utilities.Common.DebugState.Design;
    private IBM.Data.Tools.Utilities.Common.IDebugEnvironment debugEnvironment;

    /// <summary>
    /// Sets the XML root tag and manager ID. The new two-element array starts with both view flags
    /// false.
    /// </summary>
    public SPDesigner ()
    {
      this.XMLManagerRootTagName = "SP";
      ManagerID = "PROCEDURE";
      viewActivated = new bool[2];
      scriptExecuted = false;
    }

    /// <summary>
    /// args[0] is the object name and args[1] the schema. The as-casts turn non-string values into
    /// null, but an array shorter than two elements throws. SPManager must exist before the parser
    /// is assigned into it. Each debug service is optional, and a missing one simply leaves that
    /// subscription out.
    /// </summary>
    protected override void DesignerInitializer ( object [] args )
    {
      String objName = args[0] as String;
      String schemaName = args[1] as String;

      SPManager = new VSSPManager( this.DataConnectionXML, objName, schemaName );
      SPManager.OnErrorEvent += new EventHandler(OnNonGuiErrorEvent);

		  this.SQLParserAnalyzer = new IBM.Data.Tools.db2vcmui.nongui.DB2SQLParserAnalyzer ( this.DataConnectionXML );
		  this.SPManager.SQLParserAnalyzer = this.SQLParserAnalyzer;

      DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
      OnExecuteBeforeScriptHandler += new ScriptEventHandler ( OnExecuteBeforeScriptHandler_Method );
      OnSuccessfulScriptExecutionHandler += new ScriptEventHandler ( OnSuccessfulScriptExecutionHandler_Method );
      this.OnCloseHandler += new IBMVSDesignerCore.CloseDesignerEventHandler(SPDesigner_OnCloseHandler);
      this.OnExecuteAfterScriptHandler += new ScriptEventHandler ( SPDesigner_OnExecuteAfterScriptHandler );
      //Initialize debug capabilities
      IBMDesFMPkg pkg = IBMVSDesignerManager.GetDesignerPackage();
      // Without the debugger service no debugger events are advised. The cookie then stays zero,
      // so the unadvise on close does nothing.
      vsDebugger = pkg.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsDebugger)) as Microsoft.VisualStudio.Shell.Interop.IVsDebugger;
      if ( vsDebugger != null )
        this.AdviseDebugEvents ( vsDebugger );
      // When the debug-environment service exists, this designer registers for DebugModeChanged
      // and reads the current state, so PostInitialize can show the matching display mode.
      Object obj = pkg.GetService( typeof ( IBM.Data.Tools.Utilities.Common.IDebugEnvironment ) ) ;
      if ( obj != null ) 
      {
        debugEnvironment = obj as IBM.Data.Tools.Utilities.Common.IDebugEnvironment;
        if ( debugEnvironment != null )
        {
          debugEnvironment.AdviseDebugEnvironmentEvents( this );
          debugEnvironment.GetDebugState(out m_currentDebugMode);
        }
      }
    }

    internal int AdviseDebugEvents(Microsoft.VisualStudio.Shell.Interop.IVsDebugger debugger)
    {
      // Returns an HRESULT: E_POINTER when no debugger is given, otherwise the debugger's own
      // result. If the call throws, the exception is only traced and 0 is returned.
      int rc = 0;

      VSTrace.EnterIf ( VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo );
      try
      {
        if (debugger == null)
          rc = Microsoft.VisualStudio.VSConstants.E_POINTER; //ERROR -2147467261
        else
          rc = debugger.AdviseDebuggerEvents(this, out m_dwDebuggerEventsCookie);
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.Message);
      }
      VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo );
      return rc;
    }

    internal void UnAdviseDebugListener(Microsoft.VisualStudio.Shell.Interop.IVsDebugger vsDebugger)
    {
      try
      {
        VSTrace.EnterIf ( VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo );
        // Runs only when a subscription cookie exists. Clearing the cookie afterwards makes
        // repeated calls harmless.
        if ((vsDebugger != null) && (m_dwDebuggerEventsCookie != 0))
        {
          vsDebugger.UnadviseDebuggerEvents(m_dwDebuggerEventsCookie);
          m_dwDebuggerEventsCookie = 0;
        }
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.Message);
      }
      VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo );
    }

    protected override void InitializeTheMasterDomModel(string xPath)
    {
      // Appends five empty nodes to the designer's XML model.
      CreateAndAppendNode( "RESULT_SETS", null);
      CreateAndAppendNode( "PARM_COUNT", null);
      CreateAndAppendNode( "LANGUAGE", null);
      CreateAndAppendNode( "PARM_STYLE", null);
      CreateAndAppendNode( "SOURCE", null);
	          // The direct cast throws if the parent is something other than a DataConn. A null
	          // parent gives null, and the null-conditional check then skips building the
	          // analyzer.
	          IBMO.DataConn dc = (IBMO.DataConn)InputObject.Parent;
       if (dc?.VsConnInst != null)
       {
          SQLAnalyzer = new NONGUIPARSER.DB2SQLParserAnalyzer (dc.VsConnInst.GetXml ());
       }
    }
    protected override string GenerateAlterStatement()
    {
      String alterStatement = null;

      try
      {
        VSTrace.EnterIf ( VSTrace.GetTraceSwitch(VSComponent.CODEGEN).TraceInfo );

        // Both objects must be stored procedures, otherwise no alter statement is produced.
        StoredProcedure inputStoredProcedure = this.InputObject as StoredProcedure;
        StoredProcedure originalStoredProcedure = this.OriginalInputObject as StoredProcedure;

        if (inputStoredProcedure == null || originalStoredProcedure == null)
        {
          return null;
        }

        DataConn pDataConnection = inputStoredProcedure.Parent as DataConn;
        MOUT.VSProc prov = pDataConnection.VsConnInst.ProceduresFolderProvider;

        // IsDesignerDirty also resets the object and may rewrite both SQL bodies, so this check
        // has side effects. Alter DDL is produced only when it reports 1.
        if (IsDesignerDirty() == 1)
        {
          if (!viewActivated[0])
          {
            SPMainView smv = ListOfDesignerViews[0] as SPMainView;
            smv.populateSPParamWidget();
          }

          // The authorization view is loaded from the original object and its privileges are
          // applied to the edited one, only while flag 1 is false. Setting the flag first keeps
          // later generations from loading it again.
          if (!viewActivated[1])
          {
            viewActivated[1] = true;
            AuthorizationView auth1 = ListOfDesignerViews[1] as AuthorizationView;
            auth1.FromObject(OriginalInputObject);
            auth1.setObjectPrivileges(inputStoredProcedure);
          }

          // The provider builds the alter DDL by comparing the original procedure with the edited
          // one.
          alterStatement = prov.GetAlterDDL(originalStoredProcedure, inputStoredProcedure);
        }
      }
      catch (MOUT.VSCreateDDLException ve)
      {
        String dispMesg = ve.Message;
        // Wraps the provider message between header and trailer lines loaded from resources, for
        // example "* <header> <designer> *", the message, then "* <trailer> <designer> *". The
        // rethrown exception keeps the DDL of the original exception.
        String creDispMesg = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " "
          + CNLS.loadString("USER_ERROR_SPDESIGNER") + " *\r\n" + dispMesg + "\r\n* "
          + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " "
          + CNLS.loadString("USER_ERROR_SPDESIGNER") + " *";

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, creDispMesg);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (134, 1, creDispMesg.ToString());
        throw new MOUT.VSCreateDDLException(creDispMesg, ve.DDL);
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, "Error in Code generation for create");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (134, 2, e.StackTrace);
      }

      // Other exceptions are only traced, so a failed generation returns null to the caller.
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CODEGEN).TraceError, alterStatement);

      return alterStatement;
    }

    public override IBMVSCodeGenerator.CodeGeneratorMode Mode
    {
      get
      {
        return base.Mode;
      }

      set
      {
        base.Mode = value;
      }
    }

    protected override void PostInitialize()
    {
      // Index 0 must hold a designer view, otherwise Activate throws on null.
      IBMVSDesignerView dv =  ListOfDesignerViews[0] as IBMVSDesignerView;
      dv.Activate ();
      // The SQL body section is expanded first. The display is then switched to debug mode only if
      // the stored debug state is Debugging.
      OpenSQLBodySection ( true );
      // check the debugging state and display appropriately
      UpdateCodeDisplayMode(!this.InDebugMode() );
    }

    public override void NLSize()
    {
    }

    public override void Accesselize()
    {
    }

    public void ActivateMainView ()
    {
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        // The active view changes only when index 0 really holds an SPMainView.
        SPMainView mv = ListOfDesignerViews[0] as SPMainView;
        if ( mv != null )
          CurrentActiveView = mv;
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (135, 1, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
    }

    public void OpenSQLBodySection ( bool openFlag )
    {
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

        IBM.Data.Tools.GUI.Designers.SP.SPMainView smv = ListOfDesignerViews[0] as IBM.Data.Tools.GUI.Designers.SP.SPMainView;
        // Collapse takes a collapse flag, so openFlag is inverted. Nothing happens when view 0 is
        // not an SPMainView or its body widget is null.
        if ( smv != null )
          if ( smv.m_cw != null )
            smv.Collapse ( smv.m_cw, !openFlag );
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (136, 1, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
    }

    public void OpenParameterSection ( bool openFlag )
    {
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

        // Same inversion as for the SQL body section, applied to the parameter widget.
        IBM.Data.Tools.GUI.Designers.SP.SPMainView smv = ListOfDesignerViews[0] as IBM.Data.Tools.GUI.Designers.SP.SPMainView;
        if ( smv != null )
          if ( smv.spParamWidge1 != null )
            smv.Collapse ( smv.spParamWidge1, !openFlag );
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (137, 1, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
    }

    public override void ToXML()
    {
    }

    //Simulates the Aqua Editor's versioned designer pattern - Extenders that need the designer to replace in order to
    // leverage the versioned designer pattern should override this function to return the list of supported
    protected override System.Collections.ArrayList GetDesignerViews()
    {
      // The list alternates an assembly path and a view type name, giving two pairs: main view
      // first, then authorization view. This order sets the view indexes 0 and 1 that
      // viewActivated and the index casts elsewhere rely on. Both pairs use the same assembly file
      // in the tools location.
      System.Collections.ArrayList designerViews = new System.Collections.ArrayList();
      try
      {
        // Get the name of this assembly
        string assemblyName = Path.Combine(IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation,"LandaNex.dll");
        designerViews.Add(assemblyName);
        designerViews.Add("IBM.Data.Tools.GUI.Designers.SP.SPMainView");

        if ( this.InputObject != null && this.InputObject.Parent != null )
        { Object o = this.InputObject.Parent; }
        designerViews.Add(assemblyName);
        designerViews.Add("IBM.Data.Tools.GUI.Designers.AuthorizationView");
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
      }

      return designerViews;
    }

    protected override System.Collections.ArrayList GetDesignerToolBarItems()
    {
      System.Collections.ArrayList designerToolBarItems = new System.Collections.ArrayList();
      try
      {
        //TOOL BAR ITEMS,SEPARATOR SHOULD BE PLACED BASED ON THE ORDER OF CREATION
        IBMVSDesignerToolBarItem executeItem = new IBMVSDesignerToolBarItem();
        // The run item is created hidden and disabled.
        executeItem.ToolBarItemLabel = CNLS.loadString("SP_TB_RUN");
        bool visible = false;
        bool enabled = false;
        executeItem.Enabled = enabled;
        executeItem.Visible = visible;
        executeItem.ToolBarItemImage = DB2DesignerGraphics.GetExecuteSQLCodeImage();
        executeItem.ToolBarItemToolTip = CNLS.loadString("SP_TB_RUN");
        executeItem.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(SPDesigner_OnExecute);
        designerToolBarItems.Add(executeItem);

        // Step into the debugger
        bool stepinto = true;
        if (stepinto)
        {
          IBMVSDesignerToolBarItem stepIntoItem = new IBMVSDesignerToolBarItem();
          stepIntoItem.ToolBarItemLabel = CNLS.loadString("SP_TB_STEP_INTO");
          visible = false;
          enabled = false;
          // Set the availability of debugging based upon the type of stored procedure
          enabled = this.EnableOrDisableStepInto();
          // The step-into item stays hidden. It is enabled only when the procedure's debug mode is
          // ALLOW, and that is checked once, when the toolbar is built.
          stepIntoItem.Enabled = enabled;
          stepIntoItem.Visible = visible;
          stepIntoItem.ToolBarItemImage = DB2DesignerGraphics.GetStepIntoSQLCodeImage();
          stepIntoItem.ToolBarItemToolTip = CNLS.loadString("SP_TB_STEP_INTO");
          stepIntoItem.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(SPDesigner_OnStepInto);
          designerToolBarItems.Add(stepIntoItem);
        }

        // check syntax
        IBMVSDesignerToolBarItem syntaxCheckItem = new IBMVSDesignerToolBarItem();
        syntaxCheckItem.ToolBarItemLabel = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
        // Syntax check is enabled from the start. Its visibility is left at the item's default.
        syntaxCheckItem.Enabled = true;
        syntaxCheckItem.ToolBarItemToolTip = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
        syntaxCheckItem.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(this.SyntaxCheck_OnMenu2Click);
        syntaxCheckItem.ToolBarItemImage = DB2DesignerGraphics.GetSQLViewSyntaxCheckImage();
        designerToolBarItems.Add(syntaxCheckItem);
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
      }

      return designerToolBarItems;
    }

    private void SyntaxCheck_OnMenu2Click (object sender, EventArgs args)
    {
      // Cursor may be reset while the process is in progress; caching needed
      Cursor origCursor = Cursor.Current;
      try
      {
        Cursor.Current = Cursors.WaitCursor;
        DataConn dc = this.getDataConnectionFromHierarchy ();

        if ( dc != null )
        {
          String errorText =null;
          // The script is prepared (validated) in a transaction that is rolled back, and the
          // option is set back to Execute afterwards, also when generating or running it throws.
          dc.VsConnInst.vsDbCommandInstOption = Provider.Common.VSDbCommandInstOption.Prepare;
          try
          {
            // The script text comes from GenerateCode, so its content depends on the current Mode.
            // Validation output is gathered on the connection rather than returned.
            dc.VsConnInst.ExecuteScript ( GenerateCode(), Provider.Common.VSTransactionOption.Rollback, out errorText );
          }
          finally
          {
            dc.VsConnInst.vsDbCommandInstOption = Provider.Common.VSDbCommandInstOption.Execute;
          }

          // If no validation result was collected, ToString throws here. The empty catch then
          // swallows it and no dialog appears.
          Form sqlResultDialog = null;
          sqlResultDialog = new IBM.Data.Tools.Widgets.sqlValidationResult(dc.VsConnInst.SQLValidateResult.ToString ().Trim ());

          sqlResultDialog.ShowDialog();
          // The result buffer is cleared and dropped after the dialog closes, so the next check
          // starts empty.
          dc.VsConnInst.SQLValidateResult.Clear();
          dc.VsConnInst.SQLValidateResult = null;
        }
      }
      catch
      {}

      // Runs after the empty catch as well, so the cursor is restored after any failure.
      Cursor.Current = origCursor;
    }

    private bool EnableOrDisableStepInto()
    {
      // True only when the input object is a StoredProcedure whose DebugMode is ALLOW.
      bool enable = false;
      if (this.InputObject is StoredProcedure)
      {
        StoredProcedure sp = (StoredProcedure)this.InputObject;
        StoredProcedure.DebugModeOptions debugMode = sp.DebugMode;
        if (debugMode == StoredProcedure.DebugModeOptions.ALLOW)
          enable = true;
      }
      return enable;
    }

    //Callback function for execute toolbar item
    private void SPDesigner_OnExecute (object sender, EventArgs args)
    {
      // Exceptions from Execute are only traced, so a failed run does not reach the toolbar.
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        this.Execute();
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
    }

    //Callback function for step into toolbar item
    private void SPDesigner_OnStepInto(object sender, EventArgs args)
    {
      // LaunchDebugger has no catch of its own, so its failures are traced here.
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        this.LaunchDebugger();
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (138, 1, e.StackTrace);
      }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
    }

    public override void GetScriptSQLIdentifiers ( out string objectName, out string schemaName, out string specificName )
    {
      // All three values are read from the designer's XML under SP_IDENTIFICATION, relative to the
      // current node.
      objectName = GetXmlNodeValueRelative ( "SP_IDENTIFICATION/PROCNAME" );
      schemaName = GetXmlNodeValueRelative ( "SP_IDENTIFICATION/PROCSCHEMA" );
      specificName = GetXmlNodeValueRelative ( "SP_IDENTIFICATION/SPECIFICNAME" );
    }

    private void SPDesigner_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
    {

      // Unsubscribes from debugger events using the stored cookie, then fetches the
      // debug-environment service again and unsubscribes from it.
      if (vsDebugger != null)
        UnAdviseDebugListener(vsDebugger);

      // Unadvise from debug environment changes
      IBMDesFMPkg pkg = IBMVSDesignerManager.GetDesignerPackage();
      Object obj = pkg.GetService( typeof ( IBM.Data.Tools.Utilities.Common.IDebugEnvironment ) ) ;
      if ( obj != null )
      {
        debugEnvironment = obj as IBM.Data.Tools.Utilities.Common.IDebugEnvironment;
        if ( debugEnvironment != null )
        debugEnvironment.UnadviseDebugEnvironmentEvents(this);
      }
    }
    public void OnExecuteBeforeScriptHandler_Method ( object sender, IBMVSScriptEventArgs args )
    {
      // Forwards the before-script event to the views in list order and skips any entry that is
      // not a designer view.
      IEnumerator enumerator = this.ListOfDesignerViews.GetEnumerator();

		  while (enumerator.MoveNext())
		  {
			  IBMVSDesignerView view = enumerator.Current as IBMVSDesignerView;
			  if (view != null)
				  view.OnExecuteBeforeScript(sender, args);
		  }
    }
    public void OnSuccessfulScriptExecutionHandler_Method ( object sender, IBMVSScriptEventArgs args )
    {
      // Renable sql body
      origSQLBodyStr = null;

      // From here on the procedure's identifiers are completed with connection defaults. Any
      // exception in that block is swallowed, and the ALTER-mode work and the success flags still
      // follow.
      StoredProcedure inputStoredProcedure = this.InputObject as StoredProcedure;

      if ( inputStoredProcedure == null )
        return;

      DataConn dc =null;
      if ( this.InputObject != null && this.InputObject.Parent != null )
      {
        dc = this.InputObject.Parent as DataConn;
      }
      if (dc != null && dc.VsConnInst != null)
      {
		    try
		    {
		      // A missing schema is taken from the current schema or else the connection user.
		      // Example: when the current schema is myschema and quoted identifiers are not a
		      // feature, the result is MYSCHEMA. With the feature, the helper builds the quoted
		      // form. The user name is never upper-cased.
		      if (inputStoredProcedure.SchemaName == null || inputStoredProcedure.SchemaName.Length == 0)
		      {
            if ( dc.VsConnInst.CurrentSchema != null )
            {
              if (dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_CHECKS_FOR_QUOTED_IDENTIFIERS))
                  inputStoredProcedure.SchemaName = MOUIUTILS.getQuotedNameForObject(dc.VsConnInst.CurrentSchema);
              else
                  inputStoredProcedure.SchemaName = dc.VsConnInst.CurrentSchema.ToUpperInvariant(  );
            }
		        else
            {
              if (dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_CHECKS_FOR_QUOTED_IDENTIFIERS))
                  inputStoredProcedure.SchemaName = MOUIUTILS.getQuotedNameForObject(dc.UserName);
              else
                  inputStoredProcedure.SchemaName = dc.UserName;
            }
		      }
		      else
		      {
            // With the quoted-identifier feature, a given schema containing no double quote is
            // reformatted by FormatModelIdentifier. A schema that already contains a quote is kept
            // as it is.
            if (dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_CHECKS_FOR_QUOTED_IDENTIFIERS))
            {
		          if (inputStoredProcedure.SchemaName.IndexOf("\"", 0) == -1) // not a quoted name
		          {
		            inputStoredProcedure.SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(inputStoredProcedure.SchemaName);
		          }
            }
		      }

          if (inputStoredProcedure.SpecificSchema == null || inputStoredProcedure.SpecificSchema.Length == 0)
          {
            // The specific schema takes the current schema exactly as returned, without quoting or
            // upper-casing. If there is none, the user name is used, quoted when the feature
            // applies.
            if (dc.VsConnInst.CurrentSchema != null)
              inputStoredProcedure.SpecificSchema = dc.VsConnInst.CurrentSchema;
            else
            {
              if (dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_CHECKS_FOR_QUOTED_IDENTIFIERS))
                  inputStoredProcedure.SpecificSchema = MOUIUTILS.getQuotedNameForObject(dc.UserName);
              else
                  inputStoredProcedure.SpecificSchema = dc.UserName;
            }
          }

		      if (inputStoredProcedure.SpecificName == null || inputStoredProcedure.SpecificName.Length == 0)
		      {
		        // The provider derives the specific name from schema, name and parameter count. On
		        // platform "OS390" an empty answer falls back to the procedure name.
		        inputStoredProcedure.SpecificName = dc.VsConnInst.ProceduresFolderProvider.GetSpecificName(inputStoredProcedure.SchemaName,
		          inputStoredProcedure.Name, inputStoredProcedure.ParamList.Count);
		        if ((inputStoredProcedure.SpecificName == null || inputStoredProcedure.SpecificName.Length == 0) && dc.DbPlatformName.Equals("OS390"))
		        {
		          inputStoredProcedure.SpecificName = inputStoredProcedure.Name ;
		        }
		      }
 					int major, minor;
					// Major and minor are parsed from the server version string. Cursor parameters
					// are adjusted only on platform "UW".
					IBM.Data.Tools.Utilities.Common.UIUtilities.getDBMajorMinorVersion(dc.VsConnInst.DbConnectionInst.ServerVersion, out major, out minor);

		      // Version 9.7 or later, so a server at 10.1 passes this test though its minor is 1.
		      if (dc.DbPlatformName.Equals("UW") && (major > 9 || (major == 9 && minor >= 7)))
		      {
		        setActionFlagForCURSORParams();
		      }

		      // VersionWork : Set the version when the object is created
		      MOUT.VSProc procProvider = dc.VsConnInst.ProceduresFolderProvider;
		      // When the provider reports that this procedure does not support versions, the
		      // provider's default version is stored.
		      if ( procProvider != null && procProvider.SupportsVersion( inputStoredProcedure ) == false )
		      {
		        inputStoredProcedure.Version = procProvider.GetDefaultVersion( inputStoredProcedure );
		      }

		      // Processing for new SPs which are created from Database Folder
		      if (inputStoredProcedure.Sp_Mode == StoredProcedure.DesignerOpenMode.NEW_SP_FROM_STANDALONE_FOLDER)
		      {
		        // A procedure opened as a new standalone-folder object is switched to the folder
		        // mode after its first successful execution.
		        inputStoredProcedure.Sp_Mode = StoredProcedure.DesignerOpenMode.NEW_SP_FROM_FOLDER;
		      }
        }
        catch (Exception)
        {
        }
      }

      // The early return above guarantees inputStoredProcedure is not null in this branch.
      if (Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
      {
        #region Update To AQUA CACHE
        if (dc != null && dc.VsConnInst != null)
        {
          // Handle grants
          for (int i = 0; i < ListOfDesignerViews.Count; i++)
          {
            IBM.Data.Tools.GUI.Designers.AuthorizationView auth1 = ListOfDesignerViews[i] as IBM.Data.Tools.GUI.Designers.AuthorizationView;
            if (auth1 != null)
            {
              // Without the feature for appending versions to secondary objects, each
              // authorization view is disabled. With it, the view updates its enabled values.
              if (!dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_APPEND_VERSION_FOR_SECONDARY_OBJECTS))
              {
                  IBMVSDesignerView view = (IBMVSDesignerView)ListOfDesignerViews[i];
                  view.Enabled = false;
              }
              else
                  auth1.ChangeEnabledValuesAfterSuccessfulSave();
            }
          }
        }

        inputStoredProcedure.CleanPrivilegesListAfterSuccessfulSave ();

        if (dc != null)
        {
          // The moniker is rebuilt from the current identifiers and compared with the old one.
          string prevMoniker = Moniker;
          Provider.Common.VSProc prProv = dc.VsConnInst.ProceduresFolderProvider;
          string procName = inputStoredProcedure.Name;
          string schemaName = inputStoredProcedure.SchemaName;
          string specificName = inputStoredProcedure.SpecificName;
          string connGuidStr = Provider.Common.VSProviderUtil.GetConnGuidFromConnStr(dc.ConnString);
          string p_dbAlias = dc.InvariantName;
          string sp_schema = inputStoredProcedure.SpecificSchema;	// defect 124509
          string p_version = inputStoredProcedure.Version;  // defect 124509

						// Double quotes are replaced by spaces and the text is trimmed. Example:
						// "ADMIN" in quotes becomes " ADMIN " and then ADMIN. A quote inside a
						// name leaves a space there.
						if (procName != null)
							procName = procName.Replace("\"", " ").Trim();
						if (schemaName != null)
							schemaName = schemaName.Replace("\"", " ").Trim();
						if (specificName != null)
							specificName = specificName.Replace("\"", " ").Trim();
						if (sp_schema != null)
							sp_schema = sp_schema.Replace("\"", " ").Trim();

          // VersionWork
          // renew the name with signature in the moniker if it is IDS
          if (dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_CHECKS_FOR_QUOTED_IDENTIFIERS))
          {
            // Builds the signature, stores it and sets informixSupported, which later makes the
            // debug and execute paths use the signature. When the server object is found, its
            // PROCID becomes the moniker version, Version is cleared and the specific schema is
            // replaced. Failures are swallowed, and the earlier values are kept.
            try
            {
              MOUT.VSProc procProv = dc.VsConnInst.ProceduresFolderProvider;
              MDH mdbh = MDH.createMaster();
              String signatureIDS = getSignatureIDS(inputStoredProcedure.ParamList, inputStoredProcedure.Name);
              inputStoredProcedure.SignatureForIDS = signatureIDS;
              inputStoredProcedure.informixSupported = true;
              String retStr = mdbh.GetVSServerObject(procProv, schemaName, signatureIDS);
              if (retStr != null)
              {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(retStr);
                XmlNode spNode = doc.SelectSingleNode("SP");

                inputStoredProcedure.ProcID = MOUIUTILS.GetChildNodeToString(spNode, "PROCID");
		            p_version = inputStoredProcedure.ProcID;
		            inputStoredProcedure.Version = "";
		            sp_schema = MOUIUTILS.GetChildNodeToString(spNode, "SPECIFICSCHEMA");
		            inputStoredProcedure.SpecificSchema = sp_schema;
              }
            }
            catch
              {}
          }
          // The provider combines names, connection GUID, alias, specific schema and version into
          // the moniker string.
          String newMoniker = prProv.GenerateMoniker(procName, schemaName, specificName,
            connGuidStr, p_dbAlias, sp_schema, p_version);

          // The moniker is only assigned when it changed. Inside that case, an empty schema is
          // filled with the quote-stripped schema.
          if ( prevMoniker != newMoniker )
          {
            this.Moniker = newMoniker;

            // VSPOINT: Update schema in case previously was empty and was set to default schema.
            if (inputStoredProcedure.SchemaName == null || inputStoredProcedure.SchemaName.Length == 0)
            {
              inputStoredProcedure.SchemaName = schemaName;
            }
          }
        }
        #endregion Update To AQUA CACHE
      }
      // Reached in every mode, even when the identifier block above failed.
      this.success = true;
      this.scriptExecuted = true;
    }
    public void SPDesigner_OnExecuteAfterScriptHandler ( object sender, IBMVSScriptEventArgs args )
    {
    }

    protected virtual void OnNonGuiErrorEvent(object sender, EventArgs ee)
    {
      // The cast happens before the try. The payload must be an IBMVSNetEventArgs carrying the
      // message text as EventDataObject and the title as StringData.
      IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs args = (IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs)ee;
      try
      {
        String msgStr = (String)args.EventDataObject;
        String title = args.StringData;
        IBMVSDesignerView dv = CurrentActiveView;
        // The box is owned by the current active view.
        MessageBox.Show(dv, msgStr, title);
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (139, 1, e.StackTrace);
      }
      return;
    }

    protected override string GenerateCreateStatement()
      {
      String createStatement = null;

      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

        // A non-procedure input object makes the next line throw. The general catch traces that,
        // and null is returned.
        StoredProcedure inputSP = this.InputObject as StoredProcedure;
        DataConn dc = inputSP.Parent as DataConn;

        if ( dc != null )
        {
          Provider.Common.VSProc prov = dc.VsConnInst.ProceduresFolderProvider;
          if ( prov!=null )
          {
            // Before generating, the same view preparation as in the alter path is done. Unlike
            // alter, no dirtiness is required.
            if ( !viewActivated[0] )
            {
              SPMainView smv = ListOfDesignerViews[0] as SPMainView;
              smv.populateSPParamWidget ();
            }

            if ( !viewActivated[1] )
            {
              viewActivated[1] = true;
              AuthorizationView auth1 = ListOfDesignerViews[1] as AuthorizationView;
              auth1.FromObject ( OriginalInputObject );
              auth1.setObjectPrivileges ( inputSP );
            }

            // Null is returned when the parent is not a connection or there is no procedure
            // provider.
            createStatement = prov.GetCreateDDL(inputSP);
          }
        }
      }
      catch (MOUT.VSCreateDDLException ve)
      {
        String dispMesg = ve.Message;
        String creDispMesg = "* " + CNLS.loadString("USER_ERROR_DESIGNER_HEADER") + " "
          + CNLS.loadString("USER_ERROR_SPDESIGNER") + " *\r\n" + dispMesg + "\r\n* "
          + CNLS.loadString("USER_ERROR_DESIGNER_TRAILER") + " "
          + CNLS.loadString("USER_ERROR_SPDESIGNER") + " *";

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, creDispMesg);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (140, 1, creDispMesg.ToString());

        throw new MOUT.VSCreateDDLException(creDispMesg, ve.DDL);
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, "Error in Code generation for create");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (140, 2, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

      return createStatement;
    }

    protected override string GenerateComments ()
    {
      String comments = null;

  		try
		  {
	  		VSTrace.EnterIf(VSTrace.GetTraceSwitch ( VSComponent.DESIGNER ).TraceInfo );

        // In ALTER mode the alter comparison replaces this path, and the method returns straight
        // away with its result.
        if (Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
			    return GenerateCommentsForAlter();

        StoredProcedure inputSP = this.InputObject as StoredProcedure;
        DataConn dc = inputSP.Parent as DataConn;
        if (dc != null)
        {
          Provider.Common.VSProc prov = dc.VsConnInst.ProceduresFolderProvider;
          if (prov != null)
          {
            // Comments for a single procedure come from the provider. Provider DDL errors are
            // rethrown with the same message and DDL, while other errors are traced and give null.
            comments = prov.GetComments(inputSP);
          }
        }
      }
      catch (Provider.Common.VSCreateDDLException ve)
       {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, ve.Message);
        throw ( new Provider.Common.VSCreateDDLException ( ve.Message, ve.DDL ) );
       }
       catch ( Exception e )
       {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
       }
	  	VSTrace.ExitIf(VSTrace.GetTraceSwitch ( VSComponent.DESIGNER ).TraceInfo );
      return comments;
    }

    protected String GenerateCommentsForAlter ()
    {
      String comments = null;

  		try
		  {
	  		VSTrace.EnterIf(VSTrace.GetTraceSwitch ( VSComponent.DESIGNER ).TraceInfo );

			// Both the edited and the original object must be stored procedures, otherwise null is
			// returned.
			StoredProcedure newStoredProcedure = this.InputObject as StoredProcedure;
			StoredProcedure origStoredProcedure = this.OriginalInputObject as StoredProcedure;

			if (newStoredProcedure == null || origStoredProcedure == null)
			{
				return null;
			}

        DataConn dc = newStoredProcedure.Parent as DataConn;
        if (dc != null)
        {
          Provider.Common.VSProc prov = dc.VsConnInst.ProceduresFolderProvider;
          if (prov != null)
          {
            // The provider builds comments from the difference between the original and the edited
            // procedure.
            comments = prov.GetComments(origStoredProcedure, newStoredProcedure);
          }
        }
      }
      catch (Provider.Common.VSCreateDDLException ve)
       {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, ve.Message);
        throw ( new Provider.Common.VSCreateDDLException ( ve.Message, ve.DDL ) );
       }
       catch ( Exception e )
       {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
       }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch ( VSComponent.DESIGNER ).TraceInfo );

      return comments;
    }

    protected override string GenerateGrantStatement()
    {
      // No grant text is produced by this override.
      return null;
    }

    protected override string GenerateDropStatement()
    {
	    // Starts as an empty string, so a non-DDL failure returns "" rather than null.
	    String stmt = "";
	    try
	    {
	      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
	      StoredProcedure p_SP = this.InputObject as StoredProcedure;
        DataConn dc = p_SP.Parent as DataConn;
        // The drop DDL is built from the edited object's identifiers by the provider.
        stmt = dc.VsConnInst.ProceduresFolderProvider.GetDropDDL ( p_SP );
	    }
      catch (MOUT.VSCreateDDLException ve)
      {
	      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, ve.Message);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (141, 1, ve.StackTrace);
	      throw ( new IBM.Data.Tools.Provider.Common.VSCreateDDLException ( ve.Message, ve.DDL ) );
	    }
	    catch (Exception e)
	    {
	      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.StackTrace);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (141, 2, e.StackTrace);
	    }

	    VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);

      return stmt;
    }

    public override int IsDesignerDirty ()
    {
      // The object is reset before comparing. Returns 1 if the SQL body or the procedure's other
      // state differs from the original, otherwise 0.
      this.ReSetTheObject ();

      //check to see if builder has been dirtied
      if (isSQLBodyDirty ())
      {
        return 1;
      }

      // The direct cast throws if the input object is not a stored procedure.
      StoredProcedure spProc = (StoredProcedure)InputObject;
      if (spProc.IsDirty_perf ( OriginalInputObject, viewActivated ))
        return 1;

      return 0;
    }

    public bool isSQLBodyDirty ()
    {
      // Returns false, meaning clean, when either object is missing or is not a stored procedure.
      if ( InputObject == null || OriginalInputObject == null )
        return false;

      StoredProcedure newStoredProcedure = this.InputObject as StoredProcedure;
      StoredProcedure origStoredProcedure = this.OriginalInputObject as StoredProcedure;

      if (newStoredProcedure == null || origStoredProcedure == null)
      {
        return false;
      }

      // Bodies that are both null or both empty count as unchanged.
      if (((origStoredProcedure.SQLBody == null) && (newStoredProcedure.SQLBody == null)) ||
         ((origStoredProcedure.SQLBody.Length == 0) && (newStoredProcedure.SQLBody.Length == 0)))
        return false;

      if (origStoredProcedure.SQLBody != null && newStoredProcedure.SQLBody != null)
      {
        // On the first comparison the original body is located and cached. It is then written into
        // both the original and the edited object wherever it differs, and isBodySPLocated is set,
        // so the first check after loading reports clean.
        if (origSQLBodyStr == null)
        {
          origSQLBodyStr = IBMVSDesignerUtilities.LocateSPBody(origStoredProcedure.SQLBody);

          if (!origSQLBodyStr.Equals(origStoredProcedure.SQLBody))
          {
            origStoredProcedure.SQLBody = origSQLBodyStr;
            origStoredProcedure.isBodySPLocated = true;
          }

          if (!origSQLBodyStr.Equals(newStoredProcedure.SQLBody))
          {
            newStoredProcedure.SQLBody = origSQLBodyStr;
            newStoredProcedure.isBodySPLocated = true;
          }
        }

        // A case-sensitive comparison: any later edit to the edited body, even in case only, makes
        // it dirty.
        if (string.Compare(origSQLBodyStr, newStoredProcedure.SQLBody, false) == 0)
          return false;

        return true;
      }

      return true;
    }

    /// <summary>
    /// Start debugging.
    /// </summary>
    public void LaunchDebugger ()
    {
      // Exceptions are not caught here, only the trace exit runs. The step-into toolbar handler
      // traces them.
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry (616);
        StoredProcedure p_SP = this.InputObject as StoredProcedure;
        DataConn pDataConnection = p_SP.Parent as DataConn;
        Provider.Common.VSProc proc = pDataConnection.VsConnInst.ProceduresFolderProvider;

        String schemaName = p_SP.SchemaName;
        // With the module feature and a non-blank module, the schema is qualified by it. Example:
        // schema S and module M give S.M.
        if (pDataConnection.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_OBJECT_SCHEMA_INCLUDES_MODULE)
          && p_SP != null && p_SP.ModuleName != null && p_SP.ModuleName.Trim ().Length > 0)
          schemaName = schemaName + "." + p_SP.ModuleName;

        // Procedures flagged by the successful-execution handler are debugged by their signature.
        // All others use their specific name.
        if (p_SP.informixSupported)
        {
        proc.LaunchDebugger(p_SP.Name, schemaName, p_SP.SignatureForIDS);
      }
        else
        {
          proc.LaunchDebugger(p_SP.Name, schemaName, p_SP.SpecificName);
        }
      }
      finally
      {
        VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
      }
    }

    /// <summary>
    /// Returns whether the menu item needs to be displayed as well as whether it needs
    /// to be enabled.
    /// </summary>
    /// <param name="visible"></param>
    /// <param name="enabled"></param>
    public void QueryStatusDebug ( out bool visible, out bool enabled )
    {
      // Both outputs start as false and end true only when the main view and the provider both
      // agree. Exceptions propagate after the trace exit.
      visible = enabled = false;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry (615);
        bool execVisible = false;
        bool execEnabled = false;
        SPMainView mv = ListOfDesignerViews[0] as SPMainView;
        if ( mv != null )
          mv.QueryStatusDebug ( out execVisible, out execEnabled );

        StoredProcedure p_SP = this.InputObject as StoredProcedure;
        DataConn pDataConnection = p_SP.Parent as DataConn;
        bool vis = false, status = false;

        Provider.Common.VSProc proc = pDataConnection.VsConnInst.ProceduresFolderProvider;
        // For flagged procedures the signature is passed in place of the name. The schema is used
        // without any module suffix.
        if (p_SP.informixSupported)
          proc.QueryStatusDebug(p_SP.SignatureForIDS, p_SP.SchemaName, p_SP.SpecificName, out vis, out status);
        else
          proc.QueryStatusDebug(p_SP.Name, p_SP.SchemaName, p_SP.SpecificName, out vis, out status);

        visible = execVisible && vis;
        enabled = execEnabled && status;
      }
      finally
      {
        VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
      }
    }
    /// <summary>
    /// Execute the stored procedure.
    /// </summary>
    public void Execute()
    {
      // Without a connection only a trace message is written and nothing runs.
      try {
        VSTrace.EnterIf ( VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo );
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry (614);
        StoredProcedure sp = this.InputObject as StoredProcedure;
        DataConn dc = sp.Parent as DataConn;
        if (dc != null)
        {
          // With the quoted-identifier feature the procedure is run by its signature and plain
          // schema. Otherwise the module-qualified schema and the specific name are used.
          if (dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_CHECKS_FOR_QUOTED_IDENTIFIERS))
            IBM.Data.Tools.Utilities.Common.DebugLaunch.ExecuteWithoutDebugging(dc.VsConnInst, sp.Name, sp.SchemaName, sp.SignatureForIDS);
          else
          {
            String pSchemaName = sp.SchemaName;
            if (dc.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_OBJECT_SCHEMA_INCLUDES_MODULE)
              && sp != null && sp.ModuleName != null && sp.ModuleName.Trim().Length > 0)
              pSchemaName = pSchemaName + "." + sp.ModuleName;
            IBM.Data.Tools.Utilities.Common.DebugLaunch.ExecuteWithoutDebugging(dc.VsConnInst, sp.Name, pSchemaName, sp.SpecificName);
          }
        }
        else
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, dc == null ? "dc == null" : "ConnectionStringFromVSConnection failed");
          IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (614, 1, dc == null ? "dc == null" : "ConnectionStringFromVSConnection failed");
        }
      }
      finally
      {
        VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
      }
    }

    /// <summary>
    /// Returns whether the menu item needs to be displayed as well as whether it needs
    /// to be enabled.
    /// </summary>
    /// <param name="visible"></param>
    /// <param name="enabled"></param>
    public void QueryStatusExecute ( out bool visible, out bool enabled )
    {
      visible = false;
      enabled = false;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry (613);
        bool execVisible = false, execEnabled = false;
        SPMainView mv = ListOfDesignerViews[0] as SPMainView;
        if ( mv != null )
          mv.QueryStatusExecute ( out execVisible, out execEnabled );

        StoredProcedure p_sp = this.InputObject as StoredProcedure;
        DataConn dc = p_sp.Parent as DataConn;
        bool vis = false, status = false;
        // Without a connection, vis and status stay false, so both outputs end false.
        if (dc != null)
        {
          // Get debug engine information if a debug engine is available
          IBM.Data.Tools.Utilities.Common.DebugLaunch.QueryStatusExecute(dc.VsConnInst, p_sp.Name, p_sp.SchemaName, p_sp.SpecificName,
          out vis, out status);
        }
        else
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, dc == null ? "dc == null" : "ConnectionStringFromVSConnection failed");
          IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (613, 1, dc == null ? "dc == null" : "ConnectionStringFromVSConnection failed");
        }

        visible = execVisible && vis;
        enabled = execEnabled && status;

      }
      finally
      {
        VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
      }
    }

    internal bool InDebugMode()
    {
      return (m_currentDebugMode == Utilities.Common.DebugState.Debugging);
    }

    public int OnModeChange(Microsoft.VisualStudio.Shell.Interop.DBGMODE dbgmodeNew)
    {
      int rc = 0;

      // The edit-and-continue bit is masked off, so a break state with or without it counts as a
      // break. Any other mode leaves the view unchanged.
      if (((int)dbgmodeNew & ~((int)Microsoft.VisualStudio.Shell.Interop.DBGMODE.DBGMODE_Enc)) == (int)Microsoft.VisualStudio.Shell.Interop.DBGMODE.DBGMODE_Break)
      {
        IBMDesFMPkg pkg = IBMVSDesignerManager.GetDesignerPackage();
        _DTE dte = (_DTE)pkg.GetService(typeof(_DTE));
        Document doc = dte.ActiveDocument;
        // Only a designer whose moniker matches the active document's name reacts. It expands the
        // SQL body and focuses it. The method returns 0 in every case.
        if (doc != null && doc.Name == this.Moniker)
        {
          SPMainView mv = this.ListOfDesignerViews.Count > 0 ? this.ListOfDesignerViews[0] as SPMainView : null;
          if (mv != null && mv.m_cw != null)
          {
            mv.Activate();
            mv.Collapse(mv.m_cw, false);
            mv.m_cw.Focus();
          }
        }
      }

      return rc;
    }

    public void UpdateCodeDisplayMode(bool inDesignMode)
    {
      // True means design mode and ends the debug display. False starts it. Nothing happens when
      // view 0 is missing or is not an SPMainView.
      SPMainView mv = this.ListOfDesignerViews.Count > 0 ? this.ListOfDesignerViews[0] as SPMainView : null;

      if (mv != null)
      {
        if (!inDesignMode)
          mv.StartDebugMode();
        else
          mv.EndDebugMode();
      }
    }

    public bool SupportsCustomValidation()
    {
      return false;
    }

    public bool ValidateBreakpointLocation(Object bufferObject, int iLine, int iCol, ref int pStartIndex, ref int pStartLine, ref int pEndIndex, ref int pEndLine)
    {
      // The cast throws if the buffer is not an IVsTextBuffer. The method writes fixed values into
      // the four ref arguments and returns false.
      Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer textBuffer = (Microsoft.VisualStudio.TextManager.Interop.IVsTextBuffer)bufferObject;

      pStartIndex = 101;
      pStartLine = 202;
      pEndIndex = 303;
      pEndLine = 404;
      return false;
    }

    public bool SupportsNamedVariableBreakpoints()
    {
      // The direct cast throws on a parent that is not a connection. True only when the provider
      // lists the named-variable breakpoint feature.
      DataConn pDataConnection = (DataConn)this.InputObject.Parent;
       return (pDataConnection != null && pDataConnection.VsConnInst != null && pDataConnection.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.FEATURE_SUPPORT_NAMED_VARIABLE_BREAK_POINTS));
    }

    private static bool ConnectionStringFromVSConnection (IBM.Data.Tools.Provider.Common.VSConnection vsConn, out string connectionString)
    {
        // Fetches three data services from the global service provider and hands them, with the
        // connection, to the helper that builds the string.
        Microsoft.VisualStudio.Data.DataProviderManager dpm = (Microsoft.VisualStudio.Data.DataProviderManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataProviderManager));
        Microsoft.VisualStudio.Data.DataConnectionFactory connFactory = (Microsoft.VisualStudio.Data.DataConnectionFactory)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataConnectionFactory));
        Microsoft.VisualStudio.Data.DataExplorerConnectionManager connMgr = (Microsoft.VisualStudio.Data.DataExplorerConnectionManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager));
        return IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringFromVSConnection (dpm, connFactory, connMgr, vsConn, out connectionString);
    }

    public override String GenerateCode()
    {
      // Code is cleared first, so an unknown mode returns null.
      Code = null;

      ToXML();

      this.ReSetTheObject();

      // Always-create writes header, drop, separator, create, comments, grant and trailer. Create
      // writes the same without the drop. Drop writes header, separator, drop and trailer.
      if (Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALWAYS_CREATE)
      {
        generateHeader();
        generateDrop();
        writeCode(statementSeparator);

        try
        {
          writeCode(GenerateCreateStatement());
        }
        catch (Exception e)
        {
          throw (e);
        }

        generateComments();
        generateGrant();
        generateTrailer();
      }
      else if (Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
      {
        generateHeader();
        writeCode(statementSeparator);
        try
        {
          writeCode(GenerateCreateStatement());
        }
        catch (MOUT.VSCreateDDLException ex)
        {
          throw new MOUT.VSCreateDDLException(ex.Message, ex.DDL);
        }
        catch (Exception exc)
        {
          throw exc;
        }

        generateComments();
        generateGrant();
        generateTrailer();
      }
      else if (Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
      {
        generateHeader();

        // In ALTER mode a separator follows the header only when the header text is not blank.
        if ((this.ScriptHeaderText != null) && 
            (this.ScriptHeaderText.Trim().Length != 0))
        {
          writeCode(statementSeparator);
        }
        try
        {
          string alterStmt = GenerateAlterStatement();
          string stmt2Write = alterStmt;
          DataConn pDataConnection = null;
          if ( this.InputObject != null && this.InputObject.Parent != null )
          {
            pDataConnection = ( DataConn ) this.InputObject.Parent;
          }

          // Applies to platform "OS390" when the alter text is only being shown. The text is cut
          // before ";CREATE". Example: "ALTER PROCEDURE P ...;CREATE ..." writes "ALTER PROCEDURE
          // P ...". Text starting with lowercase "alter procedure;CREATE" writes an empty string.
          // Text starting with neither case of "alter procedure" is written trimmed.
          if ( ( pDataConnection != null ) &&
                ( pDataConnection.DbPlatformName.ToUpperInvariant () == "OS390" ) &&
                ( alterStmt != null && alterStmt.Length != 0 ) &&
                ( this.onlyShowScript == true ) )
          {
            stmt2Write = null;
            alterStmt = alterStmt.Trim();
            String appendString = ";CREATE";
            if (alterStmt.StartsWith("alter procedure") || alterStmt.StartsWith("ALTER PROCEDURE"))
            {
              if (alterStmt.StartsWith("alter procedure" + appendString) == true)
              {
                stmt2Write = "";
              }
              else
              {
                String[] sep = { ";CREATE" };
                String[] splitStmt = alterStmt.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                // If splitting yields no non-empty first part, stmt2Write stays null.
                if (splitStmt != null && splitStmt.Length >= 1 && splitStmt[0] != null && splitStmt[0].Length != 0)
                {
                  stmt2Write = splitStmt[0];
                }
              }
            }
            else
            {
              // test for create for upper case
              stmt2Write = alterStmt;
            }
          }
          writeCode(stmt2Write);
          IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData (612, 1, stmt2Write);
        }
        catch (Exception e)
        {
          throw (e);
        }

        generateComments();

        generateGrant();

        generateTrailer();
      }
      else if (Mode == IBMVSCodeGenerator.CodeGeneratorMode.DROP)
      {
        generateHeader();
        writeCode(statementSeparator);
        try
        {
          generateDrop();
        }
        catch (Exception e)
        {
          throw (e);
        }
        generateTrailer();
      }
      return Code;
    }

    public String getSignatureIDS (SortedList paramList, String spName)
    {
      String signature = spName;

      // UnQuote the procedure name
      signature = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes ( signature );

      // A procedure with no parameters gives just the unquoted name, without parentheses.
      int paramListCount = paramList.Count;
      if (paramListCount == 0)
          return signature;

      signature += "(";
      // Parameters are looked up by the keys 1 through Count, so the list must be keyed by those
      // positions.
      for (int i = 1; i <= paramListCount; i++)
      {
          Parameter p = (Parameter)paramList[i];

          // Only on platform "IDS" are out and inout parameters prefixed with their lowercased
          // mode. Example: MYPROC with IN INTEGER and OUT CHAR gives MYPROC(integer,out char).
          if (p.VsConnInst.DataConn.DbPlatformName.Equals("IDS"))
          {
              if (p.Mode.ToString().ToLowerInvariant().Equals("out") || p.Mode.ToString().ToLowerInvariant().Equals("inout"))
                  signature += p.Mode.ToString().ToLowerInvariant() + " ";
          }

          signature += p.DataType.ToString().ToLowerInvariant() + ",";
      }

      // Removes the trailing comma left by the last parameter before closing the parenthesis.
      signature = signature.Remove(signature.Length - 1);
      signature += ")";
      return signature;
    }

    public void setUnitTestSPSQLBody()
    {
      // Does nothing until isSQLBodyDirty has cached the original body. Once it has, both objects
      // receive that body.
      if (origSQLBodyStr != null)
      {
        StoredProcedure newStoredProcedure = this.InputObject as StoredProcedure;
        StoredProcedure origStoredProcedure = this.OriginalInputObject as StoredProcedure;

        // Special logic to enable creation/alter from SQL parse tree
        newStoredProcedure.SQLBody = origSQLBodyStr;
        origStoredProcedure.SQLBody = origSQLBodyStr;
      }
    }

    /// <summary>
    /// VSPOINT: Updates the Action flag for Cursor Params of SP
    /// As validation is not done for CURSOR WITH RETURN params we alter the flag from V to A.
    /// </summary>
    private void setActionFlagForCURSORParams()
    {
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
        StoredProcedure inputSP = this.InputObject as StoredProcedure;

        if (inputSP == null)
        {
           VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, "Stored Procedure object is null ");
           return;
        }

        // Walks all parameters by key. Entries that are not Parameter objects are skipped.
        IEnumerator eKeys = inputSP.ParamList.Keys.GetEnumerator();

        while( eKeys.MoveNext() )
        {
          Object key = eKeys.Current;
          Parameter param = inputSP.ParamList[key] as Parameter;

          if (param != null)
          {
						// A cursor parameter matches either by its data type directly or after
						// quotes are removed from the type name.
						if ( (param.DataType.Equals(VSDataType.SQL_TYPE_CURSOR)) || (MOUIUTILS.getObjectNameWithoutQuotes(param.DataType).Equals(VSDataType.SQL_TYPE_CURSOR) ) )
              {
							// Only new cursor parameters (CREATE) are accepted as they are (NONE);
							// other flags are kept.
							if (param.ActionFlag == ServerCore.ACTION_FLAG.CREATE.ToString())
                {
								param.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
                }
              }
          }
        }
      }
      catch (Exception e)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceError, e.Message);
      }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DESIGNER).TraceInfo);
    }

    /// <summary>
    /// Stores the new state and switches the display. Design ends the debug display, and any other
    /// state, not only Debugging, starts it.
    /// </summary>
    int IDebugEnvironmentEvents.DebugModeChanged(Utilities.Common.DebugState newMode)
    {
      m_currentDebugMode = newMode;
      UpdateCodeDisplayMode((newMode == Utilities.Common.DebugState.Design));
      return 0;
    }

  }
}
