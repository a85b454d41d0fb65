/*
 * Starts a debug session for a DB2 routine inside Visual Studio and answers whether the Debug and
 * Execute commands apply. LaunchDebugger checks its arguments, shows the run-options dialog, fills
 * DebuggingSettings from stored user settings and the connection, creates two named manual-reset
 * events, runs the pre-run script, hands a hand-built target block to
 * IVsDebugger.LaunchDebugTargets and then starts a DebugSessionRunner thread. The runner waits on
 * the start event, invokes the routine through the debug task layer, passes the DataSet to the
 * DebugEventSink and always sets the stop event. When the debugger returns to design mode, the
 * sink runs the post-run script, waits briefly for the stop event, opens the designer on any
 * DataSet, unadvises itself and deletes leftover data and address breakpoints. The DataSet field
 * is the one piece of state both threads touch, and each access locks the sink.
 */
#pragma warning disable 1591, 1572

using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections;
using System.Threading;

using Microsoft.Win32;
using Microsoft.VisualStudio;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.DB2;

using IBM.Data.Tools.CommandManagement;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;



namespace IBM.Data.Tools.Debugger.DB2v8
{
/////////////////////////////////////////////////////////////////////////////
///
/// Class:  DB2DebugLaunch
/// <summary>
/// A public interface to a class that supports debug launch for Microsoft Visual Studio.
/// The methods can be used via OLE Automation or managed code.
/// </summary>
[AutomationProxy(true)]
[ Guid("b541653b-3392-4ec9-8d7a-b8d8511bf344")]
[ ComVisible(true)]
public class DB2DebugLaunch : IDebugLaunch
{
   
   /// <summary>
   /// Debug-state target set by the constructor and handed on to each DebugEventSink; null when the
   /// package has no IDebugEnvironment service or has one of another type, so every use tests for
   /// null first.
   /// </summary>
   DebugEnvironment           m_DebugEnvironment;

   /// <summary>
   /// One tracer per method, constructor or nested-class step, each named after the code that calls
   /// its TraceEnter and TraceExit; being static, each is shared by every instance.
   /// </summary>
   private static TraceWriter s_LaunchDebuggerTrace      = new TraceWriter();
   private static TraceWriter s_ExecuteTrace             = new TraceWriter();
   private static TraceWriter s_QueryStatusDebugTrace    = new TraceWriter();
   private static TraceWriter s_QueryStatusExecuteTrace  = new TraceWriter();
   private static TraceWriter s_ShowRunOptionsTrace      = new TraceWriter();
   private static TraceWriter s_PrepareSettingsTrace     = new TraceWriter();
   private static TraceWriter s_LaunchTargetTrace        = new TraceWriter();
   private static TraceWriter s_ExecuteScriptTrace       = new TraceWriter();
   private static TraceWriter s_SetResultDataTrace       = new TraceWriter();
   private static TraceWriter s_RunSessionTrace          = new TraceWriter();
   private static TraceWriter s_ResultDataTrace          = new TraceWriter();
   private static TraceWriter s_AdviseTrace              = new TraceWriter();
   private static TraceWriter s_OpenDesignerTrace        = new TraceWriter();
   private static TraceWriter s_ModeChangeTrace          = new TraceWriter();
   private static TraceWriter s_SinkConstructorTrace     = new TraceWriter();
   private static TraceWriter s_RunnerConstructorTrace   = new TraceWriter();
   private static TraceWriter s_RunnerInitializeTrace    = new TraceWriter();

   /// <summary>
   /// Component name passed to every TraceEnter in this class and in both nested classes.
   /// </summary>
   private static string      s_TraceComponent           = "Debugger";

   /// <summary>
   /// HRESULT used to report a cancelled run-options dialog; the unchecked cast is needed because
   /// 0x8004000C is above int.MaxValue, so as an int it is negative.
   /// </summary>
   private const int          OLE_E_PROMPTSAVECANCELLED  = unchecked((int)0x8004000C);

   /// <summary>
   /// Debug engine assembly, loaded from the tools install folder before each launch.
   /// </summary>
   private const string       DebugEngineAssemblyFile    = "DebugEngine.dll";
   
  #region Constructor
  internal DB2DebugLaunch() : base()
  {
    // TryGetService with the as-cast leaves the field null instead of throwing when the service is
    // missing or not a DebugEnvironment.
    m_DebugEnvironment = DebuggerPackage.s_Instance.TryGetService<IDebugEnvironment>() as DebugEnvironment;
  }
  #endregion

  #region Public methods

  /////////////////////////////////////////////////////////////////////////////
  ///
  /// Method:  LaunchDebugger
  /// <summary>
  /// This method can be used to launch a debug session for a DB2 UDB routine from your
  /// add-in code.  This method can be called from unmanaged or managed code (using OLE
  /// Automation and managed code respectively).
  /// </summary>
  public void LaunchDebugger(VSConnection conn, string routine, string schema, string specificName)
  {
    // Everything after this runs inside one try, so any failure, including a cancelled dialog, is
    // traced and shown to the user through ReportException instead of reaching the caller.
    s_LaunchDebuggerTrace.TraceEnter("BEGIN:DB2DebugLaunch.LaunchDebug(VSConnection conn, string schema, string routine, string args)", TraceWriter.TraceCategory.Debugger, 1, s_TraceComponent, 0);
    try
    {
      VSCommand                  routineInvoker                = null;
      VSCommand                  serverStopCommand             = null;
      DebuggingSettings          debugSettings                 = null;
      RunOptions                 runOptions                    = null;
      
      // Schema and specific name must be non-empty; the routine name is not checked here, and a
      // null one is rejected at the latest by the DebugEventSink constructor, whose exception ends
      // up in the catch below.
      if (String.IsNullOrEmpty(schema))
        throw new SchemaNameNotSpecifiedException();

      if (string.IsNullOrEmpty(specificName))
        throw new SpecificNameNotSpecifiedException();

      // The connection is checked after both names, so when several arguments are bad the name
      // exceptions are the ones reported.
      if (conn == null)
      {
        s_LaunchDebuggerTrace.TraceError(0, "DB2DebugLaunch.LaunchDebugger - conn == null", 0);
        throw new ConnectionNotFoundException();
      }

      // False means the user did not accept the dialog; the HRESULT exception exists only to jump
      // to the catch below, which reports it like any other failure.
      if (!ShowRunOptions(conn, routine, schema, specificName, out runOptions))
      {
        s_LaunchDebuggerTrace.TraceMessage(0, "DB2DebugLaunch.LaunchDebugger - run options not accepted");
        throw Marshal.GetExceptionForHR(OLE_E_PROMPTSAVECANCELLED);
      }
     
      // Fills debugSettings with timeouts, connection XML, routine, session id, event names and
      // daemon endpoint, and returns the routine invoker and server stop command prepared by the
      // connection; these go to the runner.
      LaunchDebug(conn, schema, routine, out debugSettings, out routineInvoker, out serverStopCommand);
      // The sink receives the command configured in the dialog, while the runner receives the
      // invoker from LaunchDebug along with the whole runOptions.
      VSCommand command             = runOptions.Command;
            
      string startEventName         = debugSettings.getStartEventName();
      string stopEventName          = debugSettings.getStopEventName();
      
      // Named events built from the GUID names stored in debugSettings, so any code holding the
      // settings can open the same events by name; both start unsignalled and, being manual-reset,
      // stay signalled once set.
      EventWaitHandle startEvent    = new EventWaitHandle(false, EventResetMode.ManualReset, startEventName);
      EventWaitHandle stopEvent     = new EventWaitHandle(false, EventResetMode.ManualReset, stopEventName);
      
      // The sink holds the post-run script and the stop event for the end of the session; it is
      // registered with the debugger inside LaunchDebug, not here.
      DebugEventSink eventSink      = new DebugEventSink(conn, command, routine, schema, specificName, runOptions.PostRunScript, stopEvent, m_DebugEnvironment);
      // If the pre-run script reports an error nothing is launched and no message is shown; the
      // events and the sink are simply dropped.
      if (ExecuteScript(conn, runOptions.PreRunScript))
      {
        // The debugger is launched before the runner thread exists; the runner only waits on the
        // start event, so the launch is never racing against the routine call.
        LaunchDebug(debugSettings, eventSink);
        DebugSessionRunner sessionRunner = new DebugSessionRunner(runOptions, debugSettings, routineInvoker, serverStopCommand, eventSink, startEvent, stopEvent);
        // Returns at once; the routine runs on the runner's own thread.
        sessionRunner.StartThread();
      }
    }
     
     catch(Exception exception1)
     {
       s_LaunchDebuggerTrace.TraceError(0, exception1.ToString(), 0);
       DebuggerPackage.s_Instance.ReportException(exception1, ResourceIDs.StepIntoExceptionCaption);
     }
     finally
     {
       s_LaunchDebuggerTrace.TraceExit(0, 0);
     }
  }

  /// <summary>
  /// Runs the routine with no debugger attached, fully delegated to ProcedureDesignerHelper; with
  /// no try here, exceptions from the helper reach the caller.
  /// </summary>
  public void ExecuteWithoutDebugging(VSConnection conn, string schema, string routine, string args)
  {
    s_ExecuteTrace.TraceEnter("BEGIN:DB2DebugLaunch.ExecuteWithoutDebugging(VSConnection conn, string schema, string routine, string args)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
    ProcedureDesignerHelper.RunProcedure(conn, schema, routine, args);
    s_ExecuteTrace.TraceExit(0, 0);
  }

  /// <summary>
  /// Sets both flags for the Debug command. They stay false unless Visual Studio is in design mode,
  /// the connection supports the Debugging feature and the daemon manager built for that connection
  /// reports IsSupported; any exception is traced and leaves both false.
  /// </summary>
  public void QueryStatusDebug(VSConnection conn, string schema, string routine, string args, out bool invokeSupported, out bool invokeEnabled)
    {
     s_QueryStatusDebugTrace.TraceEnter("BEGIN:DB2DebugLaunch.QueryStatusDebug(VSConnection conn, string schema, string routine, string args, out bool invokeSupported, out bool invokeEnabled)", TraceWriter.TraceCategory.Debugger, 7, s_TraceComponent, 0);
     invokeSupported = false;
     invokeEnabled = false;
     try
     {
        // Any mode other than design, running or break, disables the command, so a second session
        // cannot start while one is active.
        if (DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>().Debugger.CurrentMode != EnvDTE.dbgDebugMode.dbgDesignMode)
        {
           invokeSupported = false;
           invokeEnabled = false;
        }
        else if (conn == null || !conn.IsFeatureSupported(ProviderFeature.Debugging))
        {
           invokeSupported = false;
           invokeEnabled = false;
        }
        else
        {
           // Only the corrected connection XML goes into the settings; the daemon manager is
           // created from it and asked whether debugging is supported for that server.
           String connectionXml = conn.GetXml();
           connectionXml = DebuggerPackage.CorrectConnectionStringInConnectionXml(connectionXml);
           DebuggingSettings debugSettings = new DebuggingSettings();
           debugSettings.setConnectionXml(connectionXml);
           DebugSession iDB2PSM = DaemonManagerFactory.Create(debugSettings);
           invokeEnabled = iDB2PSM.IsSupported();
           // On this path supported and enabled are always equal.
           invokeSupported = invokeEnabled;
        }
     }
     catch(Exception exception)
     {
       s_QueryStatusDebugTrace.TraceError(0, exception.ToString(), 0);
     }
     finally
     {
       s_QueryStatusDebugTrace.TraceExit(0, 0);
     }
  }

  /// <summary>
  /// Form without a connection: the daemon manager is built from empty settings, so in design mode
  /// the answer is whatever IsSupported reports for default settings.
  /// </summary>
  public void QueryStatusDebug(string connDataSourceName, string schema, string routine, out bool invokeSupported, out bool invokeEnabled)
    {
     s_QueryStatusDebugTrace.TraceEnter("BEGIN:DB2DebugLaunch.QueryStatusDebug(VSConnection conn, string schema, string routine, out bool invokeSupported, out bool invokeEnabled)", TraceWriter.TraceCategory.Debugger, 7, s_TraceComponent, 0);
     invokeSupported = false;
     invokeEnabled = false;
     try
     {
        if (DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>().Debugger.CurrentMode != EnvDTE.dbgDebugMode.dbgDesignMode)
        {
           invokeSupported = false;
           invokeEnabled = false;
        }
        else
        {
           DebuggingSettings debugSettings = new DebuggingSettings();
           DebugSession iDB2PSM = DaemonManagerFactory.Create(debugSettings);
           invokeEnabled = iDB2PSM.IsSupported();
           invokeSupported = invokeEnabled;
        }
     }
     catch(Exception exception)
     {
       s_QueryStatusDebugTrace.TraceError(0, exception.ToString(), 0);
     }
     finally
     {
       s_QueryStatusDebugTrace.TraceExit(0, 0);
     }
  }
  
  /// <summary>
  /// Delegates the Execute command's state to ProcedureDesignerHelper; the false defaults are
  /// replaced by the helper's out parameters.
  /// </summary>
  public void QueryStatusExecute(VSConnection conn, string schema, string routine, string args, out bool invokeSupported, out bool invokeEnabled)
    {
     s_QueryStatusExecuteTrace.TraceEnter("BEGIN:DB2DebugLaunch.QueryStatusExecute(VSConnection conn, string schema, string routine, string args, out bool invokeSupported, out bool invokeEnabled)", TraceWriter.TraceCategory.Debugger, 7, s_TraceComponent, 0);
     invokeSupported = false;
     invokeEnabled = false;
     ProcedureDesignerHelper.GetDebuggerRunState(conn, schema, routine, args, out invokeSupported, out invokeEnabled);
     s_QueryStatusExecuteTrace.TraceExit(0, 0);
  }
  
  /// <summary>
  /// Same delegation for the form that has a data source name instead of a connection.
  /// </summary>
  public void QueryStatusExecute(string connDataSourceName, string schema, string routine, out bool invokeSupported, out bool invokeEnabled)
    {
        s_QueryStatusExecuteTrace.TraceEnter("BEGIN:DB2DebugLaunch.QueryStatusExecute(string connDataSourceName, string schema, string routine, out bool invokeSupported, out bool invokeEnabled)", TraceWriter.TraceCategory.Debugger, 7, s_TraceComponent, 0);
        invokeSupported = false;
        invokeEnabled = false;
        ProcedureDesignerHelper.GetDebuggerRunStateForSession(connDataSourceName, schema, routine, out invokeSupported, out invokeEnabled);
        s_QueryStatusExecuteTrace.TraceExit(0, 0);
    }

   /// <summary>
   /// Shows the run-options dialog and returns true only when the user accepts; runOptions is
   /// meaningful only then.
   /// </summary>
   static bool ShowRunOptions(VSConnection conn, string routine, string schema, string specificName, out RunOptions runOptions)
    {
        s_ShowRunOptionsTrace.TraceEnter("BEGIN:DB2DebugLaunch.LaunchDebug(VSConnection conn, string schema, string routine, string args, out DebuggingSettings debugSettings)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
        bool result = false;
        runOptions = null;
        result = ProcedureDesignerHelper.ShowRunOptionsDialog(conn, routine, schema, specificName, null, out runOptions);
        s_ShowRunOptionsTrace.TraceExit(0, result ? 1 : 0);
        return result;
    }

  /// <summary>
  /// Builds the DebuggingSettings for one launch and has the connection prepare the server side.
  /// Session timeout, maximum variable length and XML logging are each read through
  /// ControlInitializer and fall back to the DebuggingSettings default when the read returns false.
  /// The finished settings are traced as XML.
  /// </summary>
  private void LaunchDebug(VSConnection conn, string schema, string routine, out DebuggingSettings debugSettings, out VSCommand routineInvoker, out VSCommand serverStopCommand)
    {
        s_PrepareSettingsTrace.TraceEnter("BEGIN:DB2DebugLaunch.LaunchDebug(VSConnection conn, string schema, string routine, string args, out DebuggingSettings debugSettings, out VSCommand routineInvoker, out VSCommand serverStopCommand)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
    try
    {
      debugSettings                 = new DebuggingSettings();
      
      long currentTimeout           = 0;
      int sessionTimeout            = 0;
      // The int read from the registry is widened into the long the setter takes; the default is
      // used only when no value was read.
      if (ControlInitializer.getSessionTimeOutFromRegistry(ref sessionTimeout))
      {
        currentTimeout = sessionTimeout;
      }
      else
      {
        currentTimeout = DebuggingSettings.DefaultSessionTimeout;
      }
      debugSettings.setSessionTimeout(currentTimeout);
      
      long currentMaxVariableLength = 0;
      int maxVariableLength         = 0;
      if (ControlInitializer.getMaxVariableLengthFromRegistry(ref maxVariableLength))
      {
        currentMaxVariableLength = maxVariableLength;
      }
      else
      {
        currentMaxVariableLength = DebuggingSettings.DefaultMaxVariableLength;
      }
      debugSettings.setMaxVariableLength(currentMaxVariableLength);
      
      bool debugLogXML              = false;
      if (ControlInitializer.getDebugLogXMLFromRegistry(ref debugLogXML))
      {
        debugSettings.setLogXML(debugLogXML);
      }
      else
      {
        debugSettings.setLogXML(DebuggingSettings.DefaultLogXML);
      }
      
      String currentConnectionString = conn.GetXml();
            // The corrected XML is what the settings carry, and it is also what LaunchDebug later
            // passes to the engine inside the settings XML.
            currentConnectionString = DebuggerPackage.CorrectConnectionStringInConnectionXml(currentConnectionString);
      debugSettings.setConnectionXml(currentConnectionString);
      debugSettings.setRoutineName(routine);
      debugSettings.setRoutineSchema(schema);
      DateTime now                  = DateTime.Now;
      // Low 31 bits of the current tick count, so the id is never negative; for example Ticks
      // 0x800000005 gives 5. The same id goes to InitializeDebug and, as text, into the run
      // request built by the runner.
      int sessionID                 = (int)(now.Ticks & 0x7FFFFFFF);
      // A fresh GUID string for each event name gives every launch its own start and stop pair.
      String startEventName         = Guid.NewGuid().ToString();
      String stopEventName          = Guid.NewGuid().ToString();
      debugSettings.setSessionID(sessionID);
      debugSettings.setStartEventName(startEventName);
      debugSettings.setStopEventName(stopEventName);
      String debuggerDaemonHost     = null;
      ushort debuggerDaemonPort     = 0;
      
      routineInvoker = null;
      serverStopCommand = null;
      // The connection prepares the session for sessionID and returns the routine invoker, the
      // stop command and, optionally, a debugger daemon host and port.
      conn.InitializeDebug(sessionID, out routineInvoker, out serverStopCommand, out debuggerDaemonHost, out debuggerDaemonPort);
      // A null or empty host means no daemon endpoint: host and port are both removed so the
      // settings never keep one without the other.
      if (debuggerDaemonHost != null && debuggerDaemonHost.Length > 0)
      {
        debugSettings.setDebuggerDaemonHost(debuggerDaemonHost);
        debugSettings.setDebuggerDaemonPort(debuggerDaemonPort);
      }
      else
      {
        debugSettings.removeDebuggerDaemonHost();
        debugSettings.removeDebuggerDaemonPort();
      }
      s_PrepareSettingsTrace.TraceData(0, debugSettings.asXML());
    }
        finally
        {
            s_PrepareSettingsTrace.TraceExit(0, 0);
        }
  }

  
  /// <summary>
  /// Launches the debug engine for the prepared session. It requires the IVsDebugger service and a
  /// daemon manager that supports these settings, loads the engine assembly, creates the virtual
  /// project, writes a 100-byte target block by hand, advises the sink and calls LaunchDebugTargets
  /// for one target. Failures are traced and rethrown to LaunchDebugger.
  /// </summary>
  void LaunchDebug(DebuggingSettings debugSettings, DebugEventSink debugEventSink)
  {
    s_LaunchTargetTrace.TraceEnter("BEGIN:DB2DebugLaunch.LaunchDebug(DebuggingSettings debugSettings, DebugSessionWatcher debugSessionWatcher)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
    try
    {
      IVsDebugger vsDebugger         = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
      if (vsDebugger == null)
      {
        s_LaunchTargetTrace.TraceError(0, "DB2DebugLaunch.LaunchDebug - vsDebugger == null", 0);
        throw new NullReferenceException();
      }

      DebugSession iDB2PSM           = DaemonManagerFactory.Create(debugSettings);
      if (!iDB2PSM.IsSupported())
        throw new DaemonManagerNotFoundException();

      // The engine assembly is loaded into this process before launching; the returned Assembly is
      // not kept.
      Assembly.LoadFile(Path.Combine(VSHelperFncs.GetToolsInstallPath(), DebugEngineAssemblyFile));
      DebuggerPackage.s_Instance.CreateVirtualProject();

      // The block is addressed through int offsets from ToInt32, which requires the address to fit
      // in an int; after all writes below Context has advanced exactly 100 bytes.
      int DebugTargetInfoSize        = 100;
      IntPtr pDebugTargetInfo        = Marshal.AllocHGlobal(DebugTargetInfoSize);
      IntPtr RoutineNameAndSchema    = IntPtr.Zero;
      IntPtr debugSettingsXmlPointer = IntPtr.Zero;
      int Context                    = pDebugTargetInfo.ToInt32();
      int i;

      // Zero-fills all 100 bytes so any field not written below reads as zero.
      for (i = Context; i < Context + DebugTargetInfoSize; i++)
      {
        Marshal.WriteByte((IntPtr)i, 0);
      }

      // Bytes 0 to 15: the block size 100, then 0, 1 and 0, four bytes each.
      Marshal.WriteInt32((IntPtr)Context, DebugTargetInfoSize); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 1); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;

      // Bytes 16 to 31 hold the engine GUID in Guid.ToByteArray byte order.
      byte[] DebugEngineBytes = (new Guid(DB2PSMConstants.DebugEngineID)).ToByteArray();
      int k = 0;
      while (k < DebugEngineBytes.Length)
      {
        Marshal.WriteByte((IntPtr)Context, DebugEngineBytes[k]);
        k++;
        Context++;
      }

      // Bytes 32 to 39 hold two BSTR pointers, the routine name with schema and the settings XML;
      // both strings must stay valid through LaunchDebugTargets and are freed after it.
      RoutineNameAndSchema = Marshal.StringToBSTR(debugSettings.getRoutineNameAndSchema());
      Marshal.WriteInt32((IntPtr)Context, RoutineNameAndSchema.ToInt32()); Context = Context + 4;
      debugSettingsXmlPointer = Marshal.StringToBSTR(debugSettings.asXML());
      Marshal.WriteInt32((IntPtr)Context, debugSettingsXmlPointer.ToInt32()); Context = Context + 4;
      // Bytes 40 to 47 are zero, followed by a 16-byte zero run at 48 to 63.
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;

      for (i = 0; i < 16; i++) /* pad */
      {
        Marshal.WriteByte((IntPtr)Context, 0);
        Context++;
      }

      // Bytes 64 to 99 are nine four-byte fields, all zero except 512 at offset 72; offset 100 is
      // the end of the allocation.
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 512); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;
      Marshal.WriteInt32((IntPtr)Context, 0); Context = Context + 4;

      // The sink is advised before launching so the mode changes caused by this launch reach it;
      // the cookie it stores is what later lets OnModeChange act.
      debugEventSink.AdviseDebugger(vsDebugger);
      // The environment is told Debugging before the launch and reset to None if the launch fails.
      if (m_DebugEnvironment != null)
      {
        m_DebugEnvironment.OnDebugStateChanged(DebugState.Debugging);
      }

      int hr = vsDebugger.LaunchDebugTargets(1, pDebugTargetInfo);
      if (ErrorHandler.Failed(hr))
      {
        if (m_DebugEnvironment != null)
        {
          m_DebugEnvironment.OnDebugStateChanged(DebugState.None);
        }
      }

      // Unmanaged memory is released before a failed HRESULT is turned into an exception, so the
      // throw below does not skip the frees.
      if (pDebugTargetInfo != IntPtr.Zero)
      {
        Marshal.FreeHGlobal(pDebugTargetInfo);
        pDebugTargetInfo = IntPtr.Zero;
      }
      if (RoutineNameAndSchema != IntPtr.Zero)
      {
        Marshal.FreeBSTR(RoutineNameAndSchema);
        RoutineNameAndSchema = IntPtr.Zero;
      }
      if (debugSettingsXmlPointer != IntPtr.Zero)
      {
        Marshal.FreeBSTR(debugSettingsXmlPointer);
        debugSettingsXmlPointer = IntPtr.Zero;
      }

      if (ErrorHandler.Failed(hr))
      {
        s_LaunchTargetTrace.TraceError(0, "DB2DebugLaunch.LaunchDebug - LaunchDebugTargets failed", hr);
        throw Marshal.GetExceptionForHR(hr);
      }
    }
    catch (Exception e)
    {
      // Traced here and rethrown; LaunchDebugger's catch reports it to the user.
      s_LaunchTargetTrace.TraceError(0, e.ToString(), 0);
      throw e;
    }
        finally
        {
            s_LaunchTargetTrace.TraceExit(0, 0);
        }
  }

  /// <summary>
  /// Runs a pre- or post-run script through the connection's procedures folder. A null or empty
  /// script counts as success without touching the server; otherwise success means ExecuteScript
  /// returned a null error string. A null connection throws ArgumentNullException.
  /// </summary>
  private static bool ExecuteScript(VSConnection conn, string script)
  {
    s_ExecuteScriptTrace.TraceEnter("BEGIN:DB2DebugLaunch.LaunchDebug(DebuggingSettings debugSettings, DebugSessionWatcher debugSessionWatcher)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
    bool result = true;
    try
    {
      if (conn == null)
      {
        s_ExecuteScriptTrace.TraceError(0, "...END:DB2DebugLaunch.LaunchDebug - conn == null", 0);
        throw new ArgumentNullException("conn");
      }
      else if (script != null && script.Length > 0)
      {
         String err                 = conn.ProceduresFolderProvider.ExecuteScript(script);
         result = (err == null);
      }
    }
    finally
    {
      s_ExecuteScriptTrace.TraceExit(0, result ? 1 : 0);
    }
    return result;
  }

   #endregion 

  /////////////////////////////////////////////////////////////////////////////
  ///
  /// Nested Class:  DebugEventSink 
  internal class DebugEventSink : IVsDebuggerEvents
  {
    #region Member Variables

    /// <summary>
    /// Cookie from AdviseDebuggerEvents; zero means not advised. OnModeChange does its
    /// end-of-session work only while it is non-zero and clears it once unadvised.
    /// </summary>
    private uint                m_VsDebuggerCookie;
    
    /// <summary>
    /// Result written by the runner thread through SetResultData and read, disposed and cleared by
    /// OnModeChange; every access is inside lock(this).
    /// </summary>
    private DataSet             m_DebuggerDaemonDataSet;
    
    private VSConnection        m_Conn;
    private VSCommand           m_RoutineInvoker;
    private string              m_RoutineSchema;
    private string              m_RoutineName;
    private string              m_SpecificName;
    private string              m_PostRunScript;

    /// <summary>
    /// Set by the runner when it finishes; OnModeChange waits on it before reading the result.
    /// </summary>
    private EventWaitHandle     m_StopEvent;

    private DebugEnvironment    m_DebugEnvironment;

    #endregion

    #region Constructor
    /// <summary>
    /// Rejects a null connection, command, routine name, schema, specific name or stop event with
    /// ArgumentNullException; the post-run script and debug environment may be null.
    /// </summary>
    internal DebugEventSink(VSConnection conn
      , VSCommand routineInvoker
      , string routineName
      , string routineSchema
      , string specificName
      , string postRunScript
      , EventWaitHandle stopEvent
      , DebugEnvironment debugEnvironment)
    {      
      s_SinkConstructorTrace.TraceEnter("BEGIN:DebugSessionWatcher.Constructor(VSConnection conn, VSCommand routineInvoker, string serverStopCommand, string routineInvocationArgs, string routineName, string  routineSchema, EventWaitHandle stopEvent, DebugEnvironment debugEnvironment)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
      try
      {
        if (conn == null)
          throw new ArgumentNullException("conn");
        if (routineInvoker == null)
          throw new ArgumentNullException("routineInvoker");
        if (routineName == null)
          throw new ArgumentNullException("routineName");
        if (routineSchema == null)
          throw new ArgumentNullException("routineSchema");
        if (specificName == null)
          throw new ArgumentNullException("specificName");
        if (stopEvent == null)
          throw new ArgumentNullException("stopEvent");
        m_Conn                  = conn;
        m_RoutineInvoker        = routineInvoker;
        m_RoutineName           = routineName;
        m_RoutineSchema         = routineSchema;
        m_SpecificName          = specificName;
        m_PostRunScript         = postRunScript;
        m_StopEvent             = stopEvent;
        m_DebugEnvironment      = debugEnvironment;
      }
      catch (Exception exception)
      {
        s_SinkConstructorTrace.TraceError(0, exception.ToString(), 0);
        throw exception;
      }
      finally
      {
        s_SinkConstructorTrace.TraceExit(0, 0);
      }
     }
   #endregion

  #region Public methods
  /// <summary>
  /// Called from the runner thread; the lock pairs with the reads in OnModeChange and
  /// debugSessionCalled on the thread that receives debugger events.
  /// </summary>
  internal void SetResultData(DataSet debuggerDaemonDataSet)
  {
        s_SetResultDataTrace.TraceEnter("BEGIN:DebugSessionWatcher.TakeAdviseSink(DataSet debuggerDaemonDataSet)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
        lock (this)
        {
           s_SetResultDataTrace.TraceMessage(0, "...END:DebugSessionWatcher.TakeAdviseSink(DataSet debuggerDaemonDataSet) - lock(this) {...}");
            m_DebuggerDaemonDataSet = debuggerDaemonDataSet;
        }
        s_SetResultDataTrace.TraceExit(0, 0);
  }

  /// <summary>
  /// Registers this sink for debugger events and keeps the cookie; returns E_POINTER for a null
  /// debugger, otherwise the HRESULT of AdviseDebuggerEvents.
  /// </summary>
  internal int AdviseDebugger(IVsDebugger vsDebugger)
  {
    s_AdviseTrace.TraceEnter("BEGIN:DebugSessionWatcher.enableVsDebugNotify(IVsDebugger vsDebugger)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
    int returnStatus            = VSConstants.S_OK;
    if (vsDebugger == null)
    {
      returnStatus              = VSConstants.E_POINTER;    
    }
    else
    {
      returnStatus              = vsDebugger.AdviseDebuggerEvents(this, out m_VsDebuggerCookie);
    }
    s_AdviseTrace.TraceExit(0, returnStatus);
    return returnStatus;
  }

  #region IVsDebuggerEvents Members

  /// <summary>
  /// Copies the fields under the lock and opens the designer outside it, so the lock is not held
  /// during the designer call. The connection's DataConn is cast to the Core type only for its
  /// Name; any other type throws InvalidCastException.
  /// </summary>
  private void debugSessionCalled()
  {
    s_OpenDesignerTrace.TraceEnter("BEGIN:DebugSessionWatcher.debugSessionCalled()", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
    VSCommand                  routineInvoker                = null;
    DataSet                    debuggerDaemonDataSet         = null;
    string                     routineSchema                 = null;
    string                     routineName                   = null;
    string                     connectionName                = null;
    VSConnection               conn                          = null;
    string                     specificName                  = null;
    
    lock (this)
    {
      routineInvoker            = m_RoutineInvoker;
      debuggerDaemonDataSet     = m_DebuggerDaemonDataSet;
      routineSchema             = m_RoutineSchema;
      routineName               = m_RoutineName;
      connectionName            = ((IBM.Data.Tools.BravoZa.Core)m_Conn.DataConn).Name;
      conn                      = m_Conn;
      specificName              = m_SpecificName;
    }

    ProcedureDesignerHelper.OpenDesignerForDataSet(routineInvoker, debuggerDaemonDataSet, routineSchema, routineName, connectionName, conn, specificName);
    s_OpenDesignerTrace.TraceExit(0, 0);
  }

  /// <summary>
  /// Invoked when the debug mode changes.
  /// </summary>
  /// <param name="newMode">The new debugging mode; one of the <see cref="DBGMODE"/> values.</param>
  /// <returns>If successful, returns <see cref="VSConstants.S_OK"/>; otherwise, returns an error code.</returns>
  public int OnModeChange(DBGMODE newMode)
  {
    s_ModeChangeTrace.TraceEnter("BEGIN:DebugSessionWatcher.OnModeChange(DBGMODE newMode)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
    int                        returnStatus                  = VSConstants.S_OK;
    try
    {
      // returnStatus starts at S_OK, so this test always passes on entry.
      if (ErrorHandler.Succeeded(returnStatus))
      {
        // Acts only while advised and when the new mode, with the DBGMODE_EncMask bits cleared, is
        // design mode, meaning the session has ended; every other mode change is ignored.
        if (0 != m_VsDebuggerCookie && (newMode & ~DBGMODE.DBGMODE_EncMask) == DBGMODE.DBGMODE_Design)
        {
          s_ModeChangeTrace.TraceMessage(0, "...END:DebugSessionWatcher.OnModeChange(DBGMODE newMode) - design mode");
          if (m_DebugEnvironment != null)
          {
            m_DebugEnvironment.OnDebugStateChanged(DebugState.None);
          }
          // The post-run script runs before any result is shown, and its success or failure does
          // not change what follows.
          ExecuteScript(m_Conn, m_PostRunScript);
          // Waits at most 3000 ms for the runner to set the stop event; on timeout the code goes
          // on and shows whatever result has been stored by then, possibly none.
          m_StopEvent.WaitOne(3000, false);
          DataSet                    debuggerDaemonDlg           = null;
          lock (this)
          {
            debuggerDaemonDlg       = m_DebuggerDaemonDataSet;
          }
          if (debuggerDaemonDlg != null)
          {
             s_ModeChangeTrace.TraceMessage(0, "...END:DebugSessionWatcher.OnModeChange(DBGMODE newMode) - (debuggerDaemonDlg != null)");
            debugSessionCalled();
          }
          else 
          {
             s_ModeChangeTrace.TraceMessage(0, "...END:DebugSessionWatcher.OnModeChange(DBGMODE newMode) - (debuggerDaemonDlg == null)");
          }
          // The DataSet is disposed and cleared whether or not it was shown.
          lock (this)
          {
            if (m_DebuggerDaemonDataSet != null)
            {
              m_DebuggerDaemonDataSet.Dispose();
              m_DebuggerDaemonDataSet = null;
            }
          }
          // Unadvising zeroes the cookie so later mode changes are ignored. If the debugger
          // service is missing, the cookie stays set, returnStatus becomes E_FAIL and the
          // breakpoint cleanup below is skipped.
          if (0 != m_VsDebuggerCookie)
          {
            IVsDebugger              vsDebugger                  = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
            if (vsDebugger != null)
            {
              returnStatus            = vsDebugger.UnadviseDebuggerEvents(m_VsDebuggerCookie);
              m_VsDebuggerCookie      = 0;
            }
            else
            {
              returnStatus            = VSConstants.E_FAIL;    
            }
          }
          if (ErrorHandler.Succeeded(returnStatus))
          {
             EnvDTE._DTE          DTEObject                   = DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>();
             EnvDTE.Debugger      vsDebugger2                 = DTEObject.Debugger;
             EnvDTE.Breakpoints   vsBreakpoints               = vsDebugger2.Breakpoints;
             // Deletes only data and address breakpoints whose language equals
             // DB2PSMConstants.BreakpointLanguage; every other breakpoint, including line
             // breakpoints of that language, is kept.
             foreach (EnvDTE.Breakpoint breakpoint in vsBreakpoints)
             {
               string            breakpointLanguage        = breakpoint.Language;
               EnvDTE.dbgBreakpointLocationType type       = breakpoint.LocationType;
               if (breakpointLanguage == DB2PSMConstants.BreakpointLanguage)
               {
                 if (type == EnvDTE.dbgBreakpointLocationType.dbgBreakpointLocationTypeData
                   || type == EnvDTE.dbgBreakpointLocationType.dbgBreakpointLocationTypeAddress)
                 {
                   breakpoint.Delete();
                 }
               }
             }
          }
        }
      }
    }
    finally
    {
      s_ModeChangeTrace.TraceExit(0, returnStatus);
    }
    return returnStatus;
  }

  #endregion
  #endregion
  }
  /////////////////////////////////////////////////////////////////////////////
  ///
  /// Nested Class:  DebugSessionRunner 
  internal class DebugSessionRunner
  {
    #region Member Variables
    
    private RunOptions          m_RunOptions;
    private DebuggingSettings   m_DebugSettings;
    private EventWaitHandle     m_DebugStartEvent;
    private EventWaitHandle     m_DebugStopEvent;

    /// <summary>
    /// Created unstarted in cInitialize; StartThread starts it.
    /// </summary>
    private Thread              m_Thread;

    private VSCommand           m_RoutineInvoker;

    private VSCommand           m_ServerStopCommand;
    /// <summary>
    /// Set only by SignalCancel and read by RunDebugSession, both under lock(this).
    /// </summary>
    private bool                m_Cancel;

    private DebugEventSink      m_DebugEventSink;

    #endregion
    
    #region Constructor
    /// <summary>
    /// Requires run options, settings and sink; the invoker, stop command and both events are
    /// stored without checks.
    /// </summary>
    public DebugSessionRunner(RunOptions runOptions
      , DebuggingSettings debugSettings
      , VSCommand routineInvoker
      , VSCommand serverStopCommand
      , DebugEventSink debugEventSink
      , EventWaitHandle startEvent
      , EventWaitHandle stopEvent)
    {
      s_RunnerConstructorTrace.TraceEnter("BEGIN:-DebuggerDaemon.Constructor", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
      try
      {
        if (runOptions == null)
          throw new ArgumentNullException("runOptions");
        if (debugSettings == null)
          throw new ArgumentNullException("debugSettings");
        if (debugEventSink == null)
          throw new ArgumentNullException("debugEventSink");

        cInitialize(runOptions
          , debugSettings
          , routineInvoker
          , serverStopCommand
          , debugEventSink
          , startEvent
          , stopEvent);
      }
      catch (Exception exception)
      {
        s_RunnerConstructorTrace.TraceError(0, exception.ToString(), 0);
        throw exception;
      }
      finally
      {
        s_RunnerConstructorTrace.TraceExit(0, 0);
      }
    }
     #endregion
    
    #region Private methods
       /// <summary>
       /// Stores the arguments and creates the thread; nothing runs until StartThread.
       /// </summary>
       private void cInitialize(RunOptions runOptions
        , DebuggingSettings debugSettings
        , VSCommand routineInvoker
        , VSCommand serverStopCommand
        , DebugEventSink debugEventSink
        , EventWaitHandle startEvent
        , EventWaitHandle stopEvent)
    {
      s_RunnerInitializeTrace.TraceEnter("BEGIN:DebuggerDaemon.cInitialize(VSConnection conn, VSCommand routineInvoker, string routineName, string routineSchema, string routineInvocationArgs, DebuggingSettings debugSettings, EventWaitHandle stopEvent, DebugEnvironment debugEnvironment)", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
      try
      {
        m_RunOptions            = runOptions;
        m_DebugSettings         = debugSettings;
        m_RoutineInvoker        = routineInvoker;
        m_ServerStopCommand     = serverStopCommand;
        m_DebugEventSink        = debugEventSink;
        m_DebugStartEvent       = startEvent;
        m_DebugStopEvent        = stopEvent;

        m_Thread                = new Thread(new ThreadStart(this.RunDebugSession));
      }
      finally
      {
        s_RunnerInitializeTrace.TraceExit(0, 0);
      }
    }
    
    internal void StartThread()
    {
      m_Thread.Start();
    }

    /// <summary>
    /// The flag is set before the start event, both under the lock, so a thread released by this
    /// Set always sees the cancel and only signals stop.
    /// </summary>
    internal void SignalCancel()
    {
      lock (this)
      {
        m_Cancel                = true;
        m_DebugStartEvent.Set();
      }
    }

     
    /// <summary>
    /// Thread body. It waits with no timeout on the start event, released by SignalCancel or by any
    /// code that sets the named event, then either runs the routine or, when cancelled, only
    /// signals stop. Exceptions are traced and swallowed, and the finally block always sets the
    /// stop event so the sink's wait in OnModeChange ends.
    /// </summary>
    public void RunDebugSession()
    {
      s_RunSessionTrace.TraceEnter("BEGIN:DebuggerDaemon.doMonitoring()", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
      try
      {
        s_RunSessionTrace.TraceMessage(0, "******* 1");
         m_DebugStartEvent.WaitOne();
        bool                       cancelCopy                  = false;
        lock (this)
        {
          cancelCopy              = m_Cancel;
        }
        if (!cancelCopy)
        {
           s_RunSessionTrace.TraceMessage(0, "...END:DebuggerDaemon.doMonitoring() - (!cancelCopy)");
          // A null result, from anything but exactly one result set, is still stored, and the sink
          // then shows nothing.
          DataSet                  ddConfiguration             = getDebuggerDaemonConfiguration();
          m_DebugEventSink.SetResultData(ddConfiguration);
        }
        else
        {
           s_RunSessionTrace.TraceMessage(0, "...END:DebuggerDaemon.doMonitoring() - !(!cancelCopy)");
          // Also set again in finally; setting a manual-reset event twice has no further effect.
          m_DebugStopEvent.Set();
        }
      }
      catch (Exception exception)
      {
        s_RunSessionTrace.TraceError(0, exception.ToString(), 0);
      }
      finally 
      {
      
        try
        {
          s_RunSessionTrace.TraceMessage(0, "******** 2");
          m_DebugStopEvent.Set();
          s_RunSessionTrace.TraceMessage(0, "******** 3");
        }
        catch (Exception exception)
        {
          s_RunSessionTrace.TraceError(0, exception.ToString(), 0);
        }
        s_RunSessionTrace.TraceExit(0, 0);
      }
   }

    /// <summary>
    /// Runs the routine through the debug task layer for this session and returns its single
    /// DataSet. Each parameter of the dialog's command is rebuilt as a new DB2Parameter with the
    /// same name, type, size, direction, nullability, precision, scale, source column, source
    /// version and value; a parameter of another type throws InvalidCastException.
    /// </summary>
    private DataSet getDebuggerDaemonConfiguration()
    {
      s_ResultDataTrace.TraceEnter("BEGIN:DebuggerDaemon.getDebuggerDaemonConfiguration()", TraceWriter.TraceCategory.Debugger, 3, s_TraceComponent, 0);
      DataSet                    result                        = null;
      try
      {
        String                   routineNameAndSchema          = m_DebugSettings.getRoutineNameAndSchema();
        VSCommand                routineInvoker                = m_RunOptions.Command;
        ArrayList                managedServerArgs             = new ArrayList();
        DbParameterCollection    managedServerArgsIn           = routineInvoker.DbCommandInst.Parameters;
        foreach (DbParameter param in managedServerArgsIn)
        {
          DB2Parameter           inParam                       = (DB2Parameter) param;
          DB2Parameter           inCopy                        = new DB2Parameter(inParam.ParameterName
            , inParam.DB2Type
            , inParam.Size
            , inParam.Direction
            , inParam.IsNullable
            , inParam.Precision
            , inParam.Scale
            , inParam.SourceColumn
            , inParam.SourceVersion
            , inParam.Value);
          managedServerArgs.Add(inCopy);
        }

        DebugDataSource            dbProviderProcedureInvoker    = new DebugDataSource();
        s_ResultDataTrace.TraceMessage(0, "...END:DebuggerDaemon.getDebuggerDaemonConfiguration() - create task factory");
        // The task factory is created with no context, and invoke below is also given a null
        // context.
        DebugTaskFactory           taskFactory                   = DebugTaskFactory.Create((DebugTaskContext)null);

        // LEAVE_DB_UNCHANGED unless the user chose CommitAfterRun in the dialog, which selects
        // COMMIT.
        DbCommitRollback           noCommit                      = DbCommitRollback.LEAVE_DB_UNCHANGED;
        if (m_RunOptions.CommitAfterRun)
        {
          noCommit                = DbCommitRollback.COMMIT;
        }      
        
    // The same session id that was passed to InitializeDebug, sent as text in the run request.
    int sessionID = m_DebugSettings.getSessionID();

        DebugCommandRequest dbProviderProcedurePreferences 
          = new DebugCommandRequest(sessionID.ToString()
          , managedServerArgs
          , noCommit);
      
        DebugTask                  dbProviderProcedure           = null;
        s_ResultDataTrace.TraceMessage(0, "...END:DebuggerDaemon.getDebuggerDaemonConfiguration() - Begin Klong " + routineNameAndSchema);
        dbProviderProcedure = dbProviderProcedureInvoker.invoke(routineNameAndSchema, dbProviderProcedurePreferences, 0, (DebugTaskContext)null, taskFactory, m_DebugSettings);
        ((IDebugResultSource)dbProviderProcedure).setRoutineNameAndSchema(routineNameAndSchema);

        String err                   = null;
        // A null task ends the run with TaskCreationException.
        if (dbProviderProcedure == null)
        {
          s_ResultDataTrace.TraceMessage(0, "...END:DebuggerDaemon.getDebuggerDaemonConfiguration() - Invoke Routine NULL");
          throw new TaskCreationException();
        }
        s_ResultDataTrace.TraceMessage(0, "...END:DebuggerDaemon.getDebuggerDaemonConfiguration() - End Klong");
        try
        {
          ArrayList resultSetArray   = ((IDebugResultSource)dbProviderProcedure).getResultSetStream(out err);
          // No result set or more than one leaves result null.
          if (resultSetArray.Count == 1)
            result                   = (DataSet)resultSetArray[0]; 
        }
        catch(Exception exception)
        {
          s_ResultDataTrace.TraceError(0, exception.ToString(), 0);
          throw exception;
        }
        s_ResultDataTrace.TraceMessage(0, "...END:DebuggerDaemon.getDebuggerDaemonConfiguration() - result set read");
        // Checked after the result is read, so a non-empty error is written to the debug output
        // and thrown as DebuggerMessageException, discarding any result.
        if (err != null && err.Length > 0)
        {
          DebuggerPackage.s_Instance.WriteDebugMessage(err + Environment.NewLine);
          throw new DebuggerMessageException(err);
        }
      }
      finally
      {
        // The trace records 1 when a DataSet is returned and 0 otherwise.
        s_ResultDataTrace.TraceExit(0, result == null ? 0 : 1);
      }
      return result;
    }

    #endregion
  }
}
}
  
#pragma warning restore 1591, 1572
