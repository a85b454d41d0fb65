/*
 * Starts a DB2 stored-procedure debug session in Visual Studio and answers whether the Debug and
 * Execute commands apply. LaunchDebugger checks the names, shows the procedure options dialog,
 * builds DebuggingSettings in CreateDebuggingSettings, creates two named events, runs the
 * prescript, launches the engine through IVsDebugger in StartDebugger and then starts a
 * RunnerThread. The runner waits for the start event, runs the procedure as a debug task, stores
 * the DataSet in the DebugEventsHandler and always sets the stop event. When the debugger returns
 * to design mode the handler runs the postscript, waits up to three seconds, shows any DataSet in
 * a grid, unadvises and deletes leftover data and address breakpoints. The DataSet is the one
 * field both threads share, and each access locks the handler.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Reflection;

using IBM.Data.DB2;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

using db2psmd=IBM.Data.Tools.db2psmd;
using db2vdbtk = IBM.Data.Tools.db2vdbtk;
using dbgUtil=IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using Core = IBM.Data.Tools.BravoZa.Core;
using StoredProcedure = IBM.Data.Tools.BravoZa.StoredProcedure;

namespace IBM.Data.Tools.Debugger.DB2v8
{
    /// <summary>
    /// Exposed to COM with a fixed class GUID; the constructor is internal, so instances are
    /// created only by code in this assembly.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    [ComVisible(true), AutomationProxy(true), Guid("1159bd72-919b-4f4f-943e-8fa8e15b8438")]
    public class DB2DebugLaunch : IDebugLaunch
    {
        /// <summary>
        /// One tracer per method or nested-class step, static and so shared by every instance; each
        /// is entered and exited by the code it is named after.
        /// </summary>
        readonly static CTrace LaunchDebuggerTrace = new CTrace();
        readonly static CTrace ExecuteWithoutDebuggingTrace = new CTrace();
        readonly static CTrace QueryStatusDebugTrace = new CTrace();
        readonly static CTrace QueryStatusExecuteTrace = new CTrace();
        readonly static CTrace RunProcedureOptionsDialogTrace = new CTrace();
        readonly static CTrace CreateDebuggingSettingsTrace = new CTrace();
        readonly static CTrace StartDebuggerTrace = new CTrace();
        readonly static CTrace RunScriptTrace = new CTrace();
        readonly static CTrace SetDataSetTrace = new CTrace();
        readonly static CTrace runTrace = new CTrace();
        readonly static CTrace ExecuteCommandDebugTrace = new CTrace();
        readonly static CTrace AdviseDebugEventsTrace = new CTrace();
        readonly static CTrace ShowResultsInDataGridTrace = new CTrace();
        readonly static CTrace OnModeChangeTrace = new CTrace();
        readonly static CTrace DebugEventsHandlerTrace = new CTrace();
        readonly static CTrace RunnerThreadTrace = new CTrace();
        readonly static CTrace RunnerThreadInitTrace = new CTrace();
        readonly static CTrace BumperThreadRunTrace = new CTrace();
        /// <summary>
        /// File name passed to each tracer's enter call.
        /// </summary>
        readonly static string fileName = "DB2DebugLaunch.cs";

        /// <summary>
        /// Debug-state target from the package; null when the service is absent or of another type,
        /// and every use checks for null.
        /// </summary>
        private DebugEnvironment m_environment = null;

        internal DB2DebugLaunch()
        {
            m_environment = DebuggerPackage.s_Instance.TryGetService<IDebugEnvironment>() as DebugEnvironment;                
        }

        /// <summary>
        /// Entry point for debugging one procedure. Schema and specific name must be non-empty and
        /// the connection non-null, the connection being checked only after both names. Any
        /// exception thrown inside the try, including a cancelled options dialog, is caught at the
        /// end, traced and shown through ReportException instead of reaching the caller.
        /// </summary>
        public void LaunchDebugger(
            VSConnection connection,
            string procedureName,
            string procedureSchema,
            string specificName)
        {
            LaunchDebuggerTrace.enter("DB2DebugLaunch.LaunchDebugger", CTrace.traceComponents.Debugger, 1, fileName, 0);
            try
            {
                if (procedureSchema == null || procedureSchema == "")
                {
                    throw new SchemaNameNotSpecifiedException();
                }

                if (specificName == null || specificName == "")
                {
                    throw new SpecificNameNotSpecifiedException();
                }

                if (connection != null)
                {
                    ProcedureOptions procedureOptions = null;
                    // False means the user did not accept the dialog; the HRESULT exception only
                    // carries control to the catch below, which reports it.
                    if (!RunProcedureOptionsDialog(connection, procedureName, procedureSchema, specificName, out procedureOptions))
                    {
                        LaunchDebuggerTrace.text(0, "User canceled run options dialog");
                        throw Marshal.GetExceptionForHR(VSConstants.OLE_E_PROMPTSAVECANCELLED);
                    }
                    
                    VSCommand cleanupSessionCommand = null;
                    VSCommand setSessionCommand = null;
                    dbgUtil.DebuggingSettings settings = null;
                    // Schema comes before the procedure name here, matching the parameter order of
                    // CreateDebuggingSettings; it also returns the set-session and cleanup-session
                    // commands that the runner receives.
                    CreateDebuggingSettings(connection, procedureSchema, procedureName, out settings, out setSessionCommand, out cleanupSessionCommand);

                    // The handler gets the command configured in the dialog; the runner gets the
                    // whole options object plus the session commands.
                    VSCommand command = procedureOptions.command;
                    string startEventName = settings.getStartEventName();
                    string stopEventName = settings.getStopEventName();

                    // Named manual-reset events whose GUID names are stored in the settings, so
                    // code holding the settings can open the same events; both start unsignalled
                    // and stay set once set.
                    EventWaitHandle startEvent = new EventWaitHandle(false, EventResetMode.ManualReset, startEventName);
                    EventWaitHandle stopEvent = new EventWaitHandle(false, EventResetMode.ManualReset, stopEventName);
                    
                    DebugEventsHandler debugEventsHandler = new DebugEventsHandler(connection, command, procedureName, procedureSchema, specificName, procedureOptions.postscript, stopEvent, m_environment);
                    // If the prescript reports an error nothing is launched and no message is
                    // shown.
                    if (RunScript(connection, procedureOptions.prescript))
                    {
                        // The debugger is launched before the runner thread is created; the runner
                        // then waits on the start event, so its routine call cannot start ahead of
                        // the launch.
                        StartDebugger(settings, debugEventsHandler);
                        RunnerThread runner = new RunnerThread(procedureOptions, settings, setSessionCommand, cleanupSessionCommand, debugEventsHandler, startEvent, stopEvent);
                        runner.Start();
                    }
                }

                else
                {
                    LaunchDebuggerTrace.error(0, "connection == null", 0);
                    throw new ConnectionNotFoundException();
                }
            }
            catch (Exception ex)
            {
                LaunchDebuggerTrace.error(0, ex.ToString(), 0);
                DebuggerPackage.s_Instance.ReportException(ex, ResourceIDs.StepIntoExceptionCaption);
            }
            finally
            {
                LaunchDebuggerTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// Runs the procedure without a debugger, fully delegated to DebugLaunchHelpers; with no
        /// try here, exceptions reach the caller.
        /// </summary>
        public void ExecuteWithoutDebugging(
            VSConnection connection,
            string procedureName,
            string schemaName,
            string uniqueName)
        {
            ExecuteWithoutDebuggingTrace.enter("DB2DebugLaunch.ExecuteWithoutDebugging", CTrace.traceComponents.Debugger, 3, fileName, 0);
            DebugLaunchHelpers.ExecuteWithoutDebugging(
                connection,
                procedureName,
                schemaName,
                uniqueName);
            ExecuteWithoutDebuggingTrace.exit(0, 0);
        }

        /// <summary>
        /// Sets Visible and Enabled for the Debug command. Outside design mode both are false; with
        /// a connection that supports Debug_SP both start true and Enabled is then narrowed by the
        /// procedure's catalog debug mode; otherwise both are false. Exceptions are traced and keep
        /// whatever values were set before them.
        /// </summary>
        public void QueryStatusDebug(
            VSConnection connection,
            string procedureName,
            string procedureSchema,
            string specificName,
            out bool visible,
            out bool enabled)
        {
            QueryStatusDebugTrace.enter("DB2DebugLaunch.QueryStatusDebug", CTrace.traceComponents.Debugger, 7, fileName, 0);

            visible = false;
            enabled = false;

            try
            {
                _DTE dte = DebuggerPackage.s_Instance.GetService<_DTE>();
                if (dte.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode)
                {
                    // We're in break mode so disable the menu. We don't want
                    // someone to try nested debugging.
                    visible = false;
                    enabled = false;
                }

                // Check whether a connection object exists at all. If not, the menu
                // does not apply.
                else if ((connection != null) && (connection.IsFeatureSupported(ProviderFeature.Debug_SP) == true))
                {
                    // Before enabling the menu we check the SP attributes in the catalog.
                    string connectionXml = connection.GetXml();

                    //UNIX - The code below tends to correct the Connection Xml.
                    connectionXml = DebuggerPackage.CorrectConnectionStringInConnectionXml(connectionXml);
                    
                    dbgUtil.DebuggingSettings settings = new dbgUtil.DebuggingSettings();
                    settings.setConnectionXml(connectionXml);
                    // If building the daemon manager throws, the catch below keeps both flags
                    // false, since they are set true only after this line.
                    db2psmd.IDaemonManager daemonManager = db2psmd.DaemonManagerFactory.CreateDaemonManager(settings);

                    {
                        bool b = true;
                        enabled = b;
                        visible = b;
                    }

                    if (visible)
                    {
                        VSProc procFolder = connection.ProceduresFolderProvider;
                        string routineName = null;

                        // Providers that support specific names are looked up by specific name,
                        // all others by procedure name.
                        if (procFolder.SupportsSpecificName())
                        {
                            routineName = specificName;
                        }

                        else
                        {
                            routineName = procedureName;
                        }

                        // A null or empty detail string from the cache model leaves both flags
                        // true.
                        IBM.Data.Tools.VSCache.Model model = IBM.Data.Tools.VSCache.Model.createMaster();
                        string spDetails = model.GetVSServerObject(procFolder, procedureSchema, routineName);
                        if (spDetails != null && spDetails.Length > 0)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(spDetails);
                            // A missing DEBUG_MODE node also leaves the command enabled. When
                            // DEBUG_MODE is blank, DEBUG_MODE_EXT is read instead; if that node is
                            // absent the NullReferenceException is caught below with both flags
                            // still true.
                            XmlNode node = doc.SelectSingleNode("/SP/DEBUG_MODE");
                            if (node != null)
                            {
                                StoredProcedure sp = new StoredProcedure();
                                String debugMode = node.InnerText.Trim();
                                if (debugMode == null || debugMode.Trim().Length == 0)
                                {
                                    node = doc.SelectSingleNode("/SP/DEBUG_MODE_EXT");
                                    debugMode = node.InnerText.Trim();
                                }
                                // The command stays visible, but it is enabled only when the
                                // catalog's debug mode allows debugging.
                                enabled = (sp.getDebugMode(debugMode) == StoredProcedure.DebugModeOptions.ALLOW);
                            }
                        }
                    }
                }
                else
                {
                    visible = false;
                    enabled = false;
                }
            }
            catch (Exception exc)
            {
                QueryStatusDebugTrace.error(0, exc.ToString(), 0);
            }
            finally
            {
                QueryStatusDebugTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// Form without a connection: in design mode both flags equal canStart of a daemon manager
        /// built from empty settings.
        /// </summary>
        public void QueryStatusDebug(
            string procedureName,
            string procedureSchema,
            string specificName,
            out bool visible,
            out bool enabled)
        {
            QueryStatusDebugTrace.enter("DB2DebugLaunch.QueryStatusDebug", CTrace.traceComponents.Debugger, 7, fileName, 0);

            visible = false;
            enabled = false;

            try
            {
                _DTE dte = DebuggerPackage.s_Instance.GetService<_DTE>();
                if (dte.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode)
                {
                    // We're in break mode so disable the menu. We don't want
                    // someone to try nested debugging.
                    visible = false;
                    enabled = false;
                }
                else
                {
                    dbgUtil.DebuggingSettings settings = new dbgUtil.DebuggingSettings();
                    db2psmd.IDaemonManager daemonManager = db2psmd.DaemonManagerFactory.CreateDaemonManager(settings);
                    visible = enabled = daemonManager.canStart();
                }
            }
            catch (Exception exc)
            {
                QueryStatusDebugTrace.error(0, exc.ToString(), 0);
            }
            finally
            {
                QueryStatusDebugTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// Delegates the Execute command's state to DebugLaunchHelpers; the false defaults are
        /// replaced through the helper's out parameters.
        /// </summary>
        public void QueryStatusExecute(
            VSConnection connection,
            string procedureName,
            string procedureSchema,
            string specificName,
            out bool visible,
            out bool enabled)
        {
            QueryStatusExecuteTrace.enter("DB2DebugLaunch.QueryStatusExecute", CTrace.traceComponents.Debugger, 7, fileName, 0);
            visible = false;
            enabled = false;
            DebugLaunchHelpers.QueryStatusExecute(
                connection,
                procedureName,
                procedureSchema,
                specificName,
                out visible,
                out enabled);
            QueryStatusExecuteTrace.exit(0, 0);
        }

        /// <summary>
        /// Same delegation for the form without a connection.
        /// </summary>
        public void QueryStatusExecute(
            string procedureName,
            string procedureSchema,
            string specificName,
            out bool visible,
            out bool enabled)
        {
            QueryStatusExecuteTrace.enter("DB2DebugLaunch.QueryStatusExecute", CTrace.traceComponents.Debugger, 7, fileName, 0);
            visible = false;
            enabled = false;
            DebugLaunchHelpers.QueryStatusExecute(
                procedureName,
                procedureSchema,
                specificName,
                out visible,
                out enabled);
            QueryStatusExecuteTrace.exit(0, 0);
        }

        /// <summary>
        /// Shows the options dialog and returns true only when the user accepts; procedureOptions
        /// is meaningful only then.
        /// </summary>
        private static bool RunProcedureOptionsDialog(
            VSConnection vsConn,
            string procedureName,
            string schemaName,
            string uniqueName,
            out ProcedureOptions procedureOptions)
        {
            RunProcedureOptionsDialogTrace.enter("DB2DebugLaunch.RunProcedureOptionsDialog", CTrace.traceComponents.Debugger, 3, fileName, 0);
            bool result = false;
            procedureOptions = null;
            result = DebugLaunchHelpers.RunProcedureOptionsDialog(vsConn, procedureName, schemaName, uniqueName, null, out procedureOptions);
            RunProcedureOptionsDialogTrace.exit(0, result == true ? 1 : 0);
            return result;
        }        
                           
        /// <summary>
        /// Builds the DebuggingSettings for one launch and has the connection prepare the server
        /// side. Session timeout, maximum variable length and XML logging each come from
        /// UserSettingsUtil, using the DebuggingSettings default when a getter returns false. The
        /// finished settings are traced as XML.
        /// </summary>
        private void CreateDebuggingSettings(
            VSConnection vsConn,
            string schemaName,
            string procedureName,
            out dbgUtil.DebuggingSettings settings,
            out VSCommand setSessionCommand,
            out VSCommand cleanupSessionCommand)
            
        {
            CreateDebuggingSettingsTrace.enter("DB2DebugLaunch.CreateDebuggingSettings", CTrace.traceComponents.Debugger, 3, fileName, 0);
            bool success = false;
            try
            {
                settings = new dbgUtil.DebuggingSettings();
                long sessionTimeout = 0;
                int intValue = 0;
                // intValue is reused for both integer reads; the timeout is copied into
                // sessionTimeout before the second read overwrites it.
                success = dbgUtil.UserSettingsUtil.getDebugSessionTimeout(out intValue);
                if (success)
                {
                    sessionTimeout = intValue;
                }

                else
                {
                    sessionTimeout = dbgUtil.DebuggingSettings.DefaultSessionTimeout;
                }

                settings.setSessionTimeout(sessionTimeout);
                long maxVariableLength = 0;
                success = dbgUtil.UserSettingsUtil.getDebugMaxVariableLength(out intValue);
                if (success)
                {
                    maxVariableLength = intValue;
                }

                else
                {
                    maxVariableLength = dbgUtil.DebuggingSettings.DefaultMaxVariableLength;
                }

                settings.setMaxVariableLength(maxVariableLength);
                bool logXML = false;
                success = dbgUtil.UserSettingsUtil.getDebugLogXML(out logXML);
                if (!success)
                {
                    logXML = dbgUtil.DebuggingSettings.DefaultLogXML;
                }

                settings.setLogXML(logXML);
                string connectionXml = vsConn.GetXml();
                
                //UNIX These is a UNIX Specific code specific to LCase Connection string correction.
                connectionXml = DebuggerPackage.CorrectConnectionStringInConnectionXml(connectionXml);

                // The corrected connection XML is stored here and later travels to the engine
                // inside the settings XML.
                settings.setConnectionXml(connectionXml);
                settings.setRoutineName(procedureName);
                settings.setRoutineSchema(schemaName);
                // Low 31 bits of the tick count, so the id is never negative; for example Ticks
                // 0x800000005 gives 5. The same id goes to InitializeDebug and, as text, into the
                // runner's request.
                int sessionID = (int)(DateTime.Now.Ticks & 0x7FFFFFFF);
                
                // The "B" format gives the hyphenated GUID digits enclosed in braces; each launch
                // gets a new pair of event names.
                string startEventName = Guid.NewGuid().ToString("B");
                string stopEventName = Guid.NewGuid().ToString("B");
                settings.setSessionID(sessionID);
                settings.setStartEventName(startEventName);
                settings.setStopEventName(stopEventName);
                //set or remove debugger daemon host and port setting based on what the server returns (remote ds or not)
                string daemonhost = null;
                UInt16 daemonport = 0;
                setSessionCommand = null;
                cleanupSessionCommand = null;
                // The connection prepares the session for sessionID and returns the set-session
                // and cleanup commands plus an optional daemon host and port.
                vsConn.InitializeDebug(sessionID, out setSessionCommand, out cleanupSessionCommand, out daemonhost, out daemonport);

                // A null or empty host means no daemon endpoint, so host and port are both removed
                // and the settings never keep one without the other.
                if((daemonhost != null) && (daemonhost.Length > 0))
                {
                    settings.setDebuggerDaemonHost(daemonhost);
                    settings.setDebuggerDaemonPort(daemonport);
                }
                else
                {
                    settings.removeDebuggerDaemonHost();
                    settings.removeDebuggerDaemonPort();
                }

                CreateDebuggingSettingsTrace.xml(0, settings.asXML());
            }
            finally
            {
                CreateDebuggingSettingsTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// Launches the debug engine for the prepared session. It requires the IVsDebugger service
        /// and a daemon manager that can start, loads the engine assembly, creates the virtual
        /// project, fills a target-info block, advises the handler and calls LaunchDebugTargets for
        /// one target. Failures are traced and rethrown to LaunchDebugger.
        /// </summary>
        private void StartDebugger(
            dbgUtil.DebuggingSettings settings,
            DebugEventsHandler debugEventsHandler)
        {
            StartDebuggerTrace.enter("DB2DebugLaunch.StartDebugger", CTrace.traceComponents.Debugger, 3, fileName, 0);
            try
            {
                IVsDebugger debugger = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                if (debugger == null)
                {
                    StartDebuggerTrace.error(0, "DebuggerPackage.s_Instance.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsDebugger)) failed", 0);
                    throw new NullReferenceException();
                }

                //Make sure we can start the debugger daemon.
                db2psmd.IDaemonManager daemon = db2psmd.DaemonManagerFactory.CreateDaemonManager(settings);
                if (daemon.canStart() == false)
                {
                    throw new DaemonManagerNotFoundException();
                }

                //Load the debugger before starting it.
                Assembly.LoadFile(Path.Combine(VSHelperFncs.GetToolsInstallPath(), "db2vdbg91.dll"));

                //strat the virtual project
                DebuggerPackage.s_Instance.CreateVirtualProject();

                // The block is a VsDebugTargetInfo: size, remote machine, launch operation one,
                // registered name, the engine's class id, bstrExe (the routine), bstrArgs (the
                // settings), current dir, environment, 16 zero bytes (the port supplier), then
                // port name, options, the launch flags 512, the three standard handles, the id
                // count, the id list and stdout-to-output. A field before a pointer takes a
                // pointer's size, so the layout follows the process's pointer size (100 bytes in a
                // 32-bit process).
                int size = Marshal.SizeOf(typeof(VsDebugTargetInfo));
                // The fill loop zeroes the whole block first; the Int32 writes into pointer-sized
                // slots rely on that, since in a 64-bit process the upper four bytes of those
                // slots are never written.
                IntPtr debugTargetInfo = Marshal.AllocHGlobal(size);

                {
                    // Offsets are kept as long, so the addresses work in both 32-bit and 64-bit
                    // processes.
                    long off = debugTargetInfo.ToInt64();
                    for (long i = off; i < (off + size); ++i)
                    {
                        Marshal.WriteByte(new IntPtr(i), 0);
                    }
                }

                // The writes below cover 17 pointer-sized slots plus two 16-byte runs: 17 × 4 + 32
                // = 100 bytes with 4-byte pointers, 17 × 8 + 32 = 168 with 8-byte pointers.
                long ptr = debugTargetInfo.ToInt64();
                //DebugInfo Size
                Marshal.WriteInt32(new IntPtr(ptr), size);
                ptr += IntPtr.Size;

                //DebugInfo Options
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo LaunchOpts
                Marshal.WriteInt32(new IntPtr(ptr), 1);
                ptr += IntPtr.Size;

                //DebugInfo Hwnd
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo clsidCustom
                const string clsidDB2Debugger = "6eaefbd5-888f-44d9-9197-8ba86a3a9482";
                // GUID bytes go in Guid.ToByteArray byte order, one byte at a time.
                byte[] clsidDB2DebuggerBytes = new Guid(clsidDB2Debugger).ToByteArray();
                for (int i = 0; i < clsidDB2DebuggerBytes.Length; i++)
                {
                    Marshal.WriteByte(new IntPtr(ptr), clsidDB2DebuggerBytes[i]);
                    ptr++;
                }

                //DebugInfo bstrExe
                IntPtr bstrExe = Marshal.StringToBSTR(settings.getRoutineNameAndSchema());
                // Both BSTRs are allocated here, must stay valid through LaunchDebugTargets, and
                // are freed right after it.
                Marshal.WriteIntPtr(new IntPtr(ptr), bstrExe);
                ptr += IntPtr.Size;

                //DebugInfo bstrArgs
                IntPtr bstrArgs = Marshal.StringToBSTR(settings.asXML());
                Marshal.WriteIntPtr(new IntPtr(ptr), bstrArgs);
                ptr += IntPtr.Size;

                //DebugInfo bstrCurDir
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo bstrEnv
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo fSendStdoutToOutputWindow
                for (int i = 0; i < 16; i++)
                {
                    Marshal.WriteByte(new IntPtr(ptr), 0);
                    ptr++;
                }

                //DebugInfo pUnkProcess
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo pClientScriptNode
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo dwContinueCode
                Marshal.WriteInt32(new IntPtr(ptr), 512);
                ptr += IntPtr.Size;

                //DebugInfo pStartupCallback
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo pCallbackCookie
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo LaunchFlags
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo hStdInput
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo hStdOutput
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                //DebugInfo hStdError
                Marshal.WriteIntPtr(new IntPtr(ptr), IntPtr.Zero);
                ptr += IntPtr.Size;

                // The handler is advised before the launch so the mode changes this launch causes
                // reach it; its cookie is what lets OnModeChange act.
                debugEventsHandler.AdviseDebugEvents(debugger);

                // The environment is told Debugging before the launch and set back to Design if
                // the launch fails.
                if (m_environment != null)
                {
                    m_environment.ChangeDebugState(DebugState.Debugging);
                }

                int hr = debugger.LaunchDebugTargets(1, debugTargetInfo);
                if (ErrorHandler.Failed(hr))
                {
                    if (m_environment != null)
                    {
                        m_environment.ChangeDebugState(DebugState.Design);
                    }
                }
                // Memory is released before a failed HRESULT becomes an exception, so the throw
                // below does not skip the frees.
                if (debugTargetInfo != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(debugTargetInfo);
                    debugTargetInfo = IntPtr.Zero;
                }
                if (bstrExe != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(bstrExe);
                    bstrExe = IntPtr.Zero;
                }
                if (bstrArgs != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(bstrArgs);
                    bstrArgs = IntPtr.Zero;
                }
                
                if (ErrorHandler.Failed(hr))
                {
                    StartDebuggerTrace.error(0, "debugger.LaunchDebugTargets failed", hr);
                    throw Marshal.GetExceptionForHR(hr);
                }
            }
            catch (Exception exc)
            {
                // Traced and rethrown; LaunchDebugger's catch shows it to the user.
                StartDebuggerTrace.error(0, exc.ToString(), 0);
                throw exc;
            }

            finally
            {
                StartDebuggerTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// Runs a prescript or postscript through the connection's procedures folder. A null or
        /// empty script is success without touching the server; otherwise success means
        /// ExecuteScript returned a null error message. A null connection throws
        /// ArgumentNullException.
        /// </summary>
        private static bool RunScript(VSConnection connection, string script)
        {
            RunScriptTrace.enter("DB2DebugLaunch.RunScript", CTrace.traceComponents.Debugger, 3, fileName, 0);
            bool result = true;
            try
            {
                if (connection == null)
                {
                    RunScriptTrace.error(0, "connection == null", 0);
                    throw new ArgumentNullException("connection");
                }

                if (script != null && script.Length > 0)
                {
                    VSProc procFolder = connection.ProceduresFolderProvider;
                    string errorMessage = procFolder.ExecuteScript(script);
                    result = (errorMessage == null);
                }
            }
            finally
            {
                RunScriptTrace.exit(0, result ? 1 : 0);
            }
            return result;
        }

        internal class DebugEventsHandler : IVsDebuggerEvents
        {
            /// <summary>
            /// Cookie from AdviseDebuggerEvents; zero means not advised, and OnModeChange acts only
            /// while it is non-zero.
            /// </summary>
            uint m_dwDebuggerEventsCookie = 0;
            /// <summary>
            /// Result stored by the runner thread and read, disposed and cleared in OnModeChange;
            /// all access is under lock(this).
            /// </summary>
            DataSet m_dataSet = null;
            VSConnection m_connection = null;
            VSCommand m_command = null;
            string m_schemaName = null;
            string m_procedureName = null;
            string m_specificName = null;
            string m_postscript = null;

            /// <summary>
            /// Set by the runner when it finishes; OnModeChange waits on it before reading the
            /// result.
            /// </summary>
            EventWaitHandle m_stopEvent = null;

            DebugEnvironment m_environment = null;

            /// <summary>
            /// Rejects a null connection, command, procedure name, schema, specific name or stop
            /// event; the postscript and environment may be null.
            /// </summary>
            internal DebugEventsHandler(
                VSConnection connection,
                VSCommand command,
                string procedureName,
                string schema,
                string specificName,
                string postscript,
                EventWaitHandle stopEvent,
                DebugEnvironment environment)
            {
                DebugEventsHandlerTrace.enter("DB2DebugLaunch.DebugEventsHandler.DebugEventsHandler", CTrace.traceComponents.Debugger, 3, fileName, 0);
                try
                {
                    if (connection == null)
                    {
                        throw new ArgumentNullException("connection");
                    }

                    if (command == null)
                    {
                        throw new ArgumentNullException("command");
                    }

                    if (procedureName == null)
                    {
                        throw new ArgumentNullException("procedureName");
                    }

                    if (schema == null)
                    {
                        throw new ArgumentNullException("schema");
                    }

                    if (specificName == null)
                    {
                        throw new ArgumentNullException("specificName");
                    }

                    if (stopEvent == null)
                    {
                        throw new ArgumentNullException("stopEvent");
                    }

                    m_connection = connection;
                    m_command = command;
                    m_procedureName = procedureName;
                    m_schemaName = schema;
                    m_specificName = specificName;
                    m_postscript = postscript;
                    m_stopEvent = stopEvent;
                    m_environment = environment;
                }
                catch (Exception exc)
                {
                    DebugEventsHandlerTrace.error(0, exc.ToString(), 0);
                    throw exc;
                }
                finally
                {
                    DebugEventsHandlerTrace.exit(0, 0);
                }
            }

            /// <summary>
            /// Called from the runner thread; the lock pairs with the reads on the thread that
            /// receives OnModeChange.
            /// </summary>
            internal void SetDataSet(DataSet dataSet)
            {
                SetDataSetTrace.enter("DB2DebugLaunch.DebugEventsHandler.SetDataSet", CTrace.traceComponents.Debugger, 3, fileName, 0);
                lock (this)
                {
                    SetDataSetTrace.text(0, "locked this");
                    m_dataSet = dataSet;
                }
                SetDataSetTrace.exit(0, 0);
            }

            /// <summary>
            /// Registers this handler for debugger events and stores the cookie; returns E_POINTER
            /// for a null debugger, otherwise the HRESULT of AdviseDebuggerEvents.
            /// </summary>
            internal int AdviseDebugEvents(IVsDebugger debugger)
            {
                AdviseDebugEventsTrace.enter("DB2DebugLaunch.DebugEventsHandler.AdviseDebugEvents", CTrace.traceComponents.Debugger, 3, fileName, 0);
                int hr = 0;
                if (debugger == null)
                {
                    hr = VSConstants.E_POINTER;
                }
                else
                {
                    hr = debugger.AdviseDebuggerEvents(this, out m_dwDebuggerEventsCookie);
                }
                AdviseDebugEventsTrace.exit(0, hr);
                return hr;
            }

            /// <summary>
            /// Copies the fields under the lock and calls the grid helper outside it, so the lock
            /// is not held while results are displayed.
            /// </summary>
            private void ShowResultsInDataGrid()
            {
                ShowResultsInDataGridTrace.enter("DB2DebugLaunch.DebugEventsHandler.ShowResultsInDataGrid", CTrace.traceComponents.Debugger, 3, fileName, 0);
                VSCommand command = null;
                DataSet dataSet = null;
                string schemaName = null;
                string procedureName = null;
                string connectionName = null;
                VSConnection vsConn = null;
                string uniqueName = null;

                lock (this)
                {
                    command = m_command;
                    dataSet = m_dataSet;
                    schemaName = m_schemaName;
                    procedureName = m_procedureName;
                    connectionName = m_connection.DataConn.Name;
                    vsConn = m_connection;
                    uniqueName = m_specificName;
                }

                DebugLaunchHelpers.ShowResultsInDataGrid(
                    command, 
                    dataSet, 
                    schemaName, //authId
                    procedureName,
                    connectionName,
                    vsConn,
                    uniqueName);

                ShowResultsInDataGridTrace.exit(0, 0);
            }

            #region IVsDebuggerEvents Members

            public int OnModeChange(DBGMODE dbgmodeNew)
            {
                OnModeChangeTrace.enter("DB2DebugLaunch.DebugEventsHandler.OnModeChange", CTrace.traceComponents.Debugger, 3, fileName, 0);
                // hr starts at 0, which ErrorHandler.Succeeded accepts, so only the cookie and
                // mode tests decide whether anything happens.
                int hr = 0;
                try
                {
                    // Acts only while advised and when the new mode with the DBGMODE_Enc bit
                    // cleared is design mode, meaning the session has ended; other mode changes
                    // are ignored.
                    if (ErrorHandler.Succeeded(hr)
                        && m_dwDebuggerEventsCookie != 0
                        && ((dbgmodeNew & ~DBGMODE.DBGMODE_Enc) == DBGMODE.DBGMODE_Design))
                    {
                        OnModeChangeTrace.text(0, "Debug mode completed");

                        if (m_environment != null)
                        {
                            m_environment.ChangeDebugState(DebugState.Design);
                        }


                        // The postscript runs before results are shown, and its result is not
                        // checked.
                        RunScript(m_connection, m_postscript);

                        // Waits at most 3000 ms for the runner's stop event; on timeout it goes on
                        // with whatever DataSet has been stored by then, possibly none.
                        this.m_stopEvent.WaitOne(3000, false);

                        DataSet dataSet1 = null;
                        lock (this)
                        {
                            dataSet1 = m_dataSet;
                        }

                        if (dataSet1 == null)
                        {
                            OnModeChangeTrace.text(0, "no results");
                        }
                        else
                        {
                            OnModeChangeTrace.text(0, "showing results");

                            ShowResultsInDataGrid();
                        }

                        // The DataSet is disposed and cleared whether or not it was shown.
                        lock (this)
                        {
                            if (m_dataSet != null)
                            {
                                m_dataSet.Dispose();
                                m_dataSet = null;
                            }
                        }

                        // Unadvising zeroes the cookie so later mode changes are ignored; if the
                        // debugger service is missing, hr becomes E_FAIL, the cookie stays set and
                        // the breakpoint cleanup is skipped.
                        if (m_dwDebuggerEventsCookie != 0)
                        {
                            IVsDebugger debugger = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                            if (debugger == null)
                            {
                                hr = VSConstants.E_FAIL;
                            }
                            else
                            {
                                hr = debugger.UnadviseDebuggerEvents(m_dwDebuggerEventsCookie);
                                m_dwDebuggerEventsCookie = 0;
                            }
                        }

                        if (ErrorHandler.Succeeded(hr))
                        {
                            _DTE dte = DebuggerPackage.s_Instance.GetService<_DTE>();
                            EnvDTE.Debugger debugger = dte.Debugger;
                            Breakpoints breakpoints = debugger.Breakpoints;
                            // Deletes only data and address breakpoints of the language tested
                            // below; every other breakpoint is kept.
                            foreach (Breakpoint breakpoint in breakpoints)
                            {
                                string language = breakpoint.Language;
                                dbgBreakpointLocationType locType = breakpoint.LocationType;
                                if (language == "IBM SQL")
                                {
                                    if (locType == dbgBreakpointLocationType.dbgBreakpointLocationTypeData || 
                                        locType == dbgBreakpointLocationType.dbgBreakpointLocationTypeAddress)
                                    {
                                        breakpoint.Delete();
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    OnModeChangeTrace.exit(0, hr);
                }
                return hr;
            }

            #endregion
        }

        internal class RunnerThread
        {
            private ProcedureOptions m_procedureOptions;
            private dbgUtil.DebuggingSettings m_settings;
            private EventWaitHandle m_startEvent;
            private EventWaitHandle m_stopEvent;
            private System.Threading.Thread m_thread;
            private VSCommand m_setSessionCommand;
            private VSCommand m_cleanupSessionCommand;
            /// <summary>
            /// Set only by Stop and read by run, both under lock(this).
            /// </summary>
            private bool m_stopped;
            private DebugEventsHandler m_debugEventsHandler;

            /// <summary>
            /// Requires procedure options, settings and handler, each null throwing
            /// ArgumentNullException with a message naming it; the session commands and events are
            /// stored unchecked.
            /// </summary>
            public RunnerThread(
                ProcedureOptions procedureOptions,
                dbgUtil.DebuggingSettings settings,
                VSCommand setSessionCommand, 
                VSCommand clearSessionCommand,
                DebugEventsHandler handler,
                EventWaitHandle startEvent,
                EventWaitHandle stopEvent)
            {
                RunnerThreadTrace.enter("DB2DebugLaunch.RunnerThread.RunnerThread", CTrace.traceComponents.Debugger, 3, fileName, 0);
                try
                {
                    if (procedureOptions == null)
                    {
                        throw new ArgumentNullException("DebugLaunch.RunnerThread.RunnerThread: procedureOptions == null");
                    }

                    if (settings == null)
                    {
                        throw new ArgumentNullException("DebugLaunch.RunnerThread.RunnerThread: settings == null");
                    }

                    if (handler == null)
                    {
                        throw new ArgumentNullException("DebugLaunch.RunnerThread.RunnerThread: handler == null");
                    }

                    init(procedureOptions, settings, setSessionCommand, clearSessionCommand, handler, startEvent, stopEvent);
                }
                catch (Exception exc)
                {
                    RunnerThreadTrace.error(0, exc.ToString(), 0);
                    throw exc;
                }
                finally
                {
                    RunnerThreadTrace.exit(0, 0);
                }

            }

            /// <summary>
            /// Stores the arguments and creates the thread on run; nothing executes until Start.
            /// </summary>
            private void init(
                ProcedureOptions procedureOptions,
                dbgUtil.DebuggingSettings settings,
                VSCommand setSessionCommand,
                VSCommand clearSessionCommand,
                DebugEventsHandler handler,
                EventWaitHandle startEvent,
                EventWaitHandle stopEvent)
            {
                RunnerThreadInitTrace.enter("DB2DebugLaunch.RunnerThread.init", CTrace.traceComponents.Debugger, 3, fileName, 0);
                try
                {
                    this.m_procedureOptions = procedureOptions;
                    this.m_settings = settings;
                    this.m_setSessionCommand = setSessionCommand;
                    this.m_cleanupSessionCommand = clearSessionCommand;
                    this.m_debugEventsHandler = handler;
                    this.m_startEvent = startEvent;
                    this.m_stopEvent = stopEvent;

                    m_thread = new System.Threading.Thread(run);
                }
                finally
                {
                    RunnerThreadInitTrace.exit(0, 0);
                }
            }

            internal void Start()
            {
                m_thread.Start();
            }

            /// <summary>
            /// Sets the flag before the start event, both under the lock, so a thread released by
            /// this Set always sees the stop and only signals the stop event.
            /// </summary>
            internal void Stop()
            {
                lock (this)
                {
                    m_stopped = true;
                    this.m_startEvent.Set();
                }
            }

            /// <summary>
            /// Thread body. It waits with no timeout on the start event, released by Stop or by any
            /// code setting the named event, then runs the procedure unless stopped. Exceptions are
            /// traced and swallowed, and the finally block always sets the stop event so the
            /// handler's wait in OnModeChange ends.
            /// </summary>
            public void run()
            {
                runTrace.enter("DB2DebugLaunch.RunnerThread.run", CTrace.traceComponents.Debugger, 3, fileName, 0);

                bool shouldQuit;
                DataSet dataSet;

                try
                {
                    runTrace.text(0, "waiting for start event");
                    this.m_startEvent.WaitOne();

                    shouldQuit = false;
                    lock (this)
                    {
                        shouldQuit = this.m_stopped;
                    }

                    if (shouldQuit)
                    {
                        runTrace.text(0, "thread stopped before procedure run");
                        // Also set again in finally; a second Set on a manual-reset event has no
                        // further effect.
                        this.m_stopEvent.Set();
                    }
                    else
                    {
                        runTrace.text(0, "starting dataView.ExecuteCommand");
                        dataSet = ExecuteCommandDebug();
                        // A null DataSet, from anything but exactly one result set, is stored too,
                        // and the handler then shows nothing.
                        m_debugEventsHandler.SetDataSet(dataSet);
                    }
                }
                catch (Exception exc)
                {
                    runTrace.error(0, exc.ToString(), 0);
                }
                finally
                {
                    try
                    {
                        runTrace.text(0, "setting stop event");
                        this.m_stopEvent.Set();
                        runTrace.text(0, "set stop event");
                    }
                    catch (System.Exception exThreadStopException)
                    {
                        runTrace.error(0, exThreadStopException.ToString(), 0);
                    }

                    runTrace.exit(0, 0);
                }
            }

            /// <summary>
            /// Runs the procedure as a debug task for this session and returns its single DataSet.
            /// Each parameter of the dialog's command is rebuilt as a new DB2Parameter with the
            /// same name, type, size, direction, nullability, precision, scale, source column,
            /// source version and value.
            /// </summary>
            private DataSet ExecuteCommandDebug()
            {
                ExecuteCommandDebugTrace.enter("DB2DebugLaunch.RunnerThread.ExecuteCommandDebug", CTrace.traceComponents.Debugger, 3, "ProcParamDataView.cs", 0);
                
                DataSet dataSet = null;
                try
                {
                    string routineName = m_settings.getRoutineNameAndSchema();
                    VSCommand command = m_procedureOptions.command;
                    
                    ArrayList parameters = new ArrayList();
                    DbParameterCollection AdoDBParameters = command.DbCommandInst.Parameters;
                    
                    foreach (Object ADBParms in AdoDBParameters)
                    {
                        // A parameter that is not a DB2Parameter throws InvalidCastException here.
                        DB2Parameter IN_parameter = (DB2Parameter)ADBParms;
                        DB2Parameter parameter = new DB2Parameter(
                                  IN_parameter.ParameterName,
                                  IN_parameter.DB2Type,
                                  IN_parameter.Size,
                                  IN_parameter.Direction,
                                  IN_parameter.IsNullable,
                                  IN_parameter.Precision,
                                  IN_parameter.Scale,
                                  IN_parameter.SourceColumn,
                                  IN_parameter.SourceVersion,
                                  IN_parameter.Value);

                        parameters.Add(parameter);
                    }
                    
                    db2vdbtk.TaskServerDataAccess dataAccessServer = new db2vdbtk.TaskServerDataAccess();
                    TaskManager taskManager = null;
                    if (dataAccessServer != null)
                    {
                        ExecuteCommandDebugTrace.text(0, "Creating task manager");
                        taskManager = IBM.Data.Tools.db2vtask.TaskManager.createTaskManager(null);
                    }
                    else
                    {
                        ExecuteCommandDebugTrace.text(0, "dataAccessServer == null");
                    }

                    //Add IsolationLevel bug fix
                    DbCommitRollback iso = DbCommitRollback.NONE;
                    if(m_procedureOptions.commitAfterExecute == true)
                        iso = DbCommitRollback.Commit;


                    // The request carries the session id set in CreateDebuggingSettings as text,
                    // the copied parameters and the commit choice.
                    IBM.Data.Tools.db2vdbax.RuntimeSettingsRoutineDbg procparms
                        = new IBM.Data.Tools.db2vdbax.RuntimeSettingsRoutineDbg(
                        m_settings.getSessionID().ToString(), parameters, iso);
                    IBM.Data.Tools.db2vdbtk.TaskExecuteRoutineDbg task = null;

                    if (dataAccessServer != null)
                    {
                        ExecuteCommandDebugTrace.text(0, "Creating task named " + routineName);
                        task = dataAccessServer.createTaskExecuteRoutineDbg(
                            routineName,
                            procparms,
                            0,
                            null,
                            taskManager,
                            m_settings);

                        // The task title is the routine name with schema from the settings.
                        task.SetTaskTitle(routineName);
                    }
                    else
                    {
                        ExecuteCommandDebugTrace.text(0, "dataAccessServer == null");
                    }

                    if (task != null)
                    {
                        string errorMessage = null;

                        ExecuteCommandDebugTrace.text(0, "starting task.RunSync");

                        try
                        {
                            ArrayList result = task.RunSync(out errorMessage);
                            // No result set or more than one leaves dataSet null.
                            if (result.Count == 1)
                            {
                                dataSet = (DataSet)result[0];
                            }
                        }
                        catch (Exception exc)
                        {
                            ExecuteCommandDebugTrace.error(0, exc.ToString(), 0);        
                            throw exc;
                        }

                        ExecuteCommandDebugTrace.text(0, "completed task.RunSync");

                        // Checked after the result is read, so a non-empty error is written to the
                        // debug output and thrown as TaskExecutionFailedException, discarding any
                        // DataSet.
                        if (errorMessage != null && errorMessage.Length > 0)
                        {
                            DebuggerPackage.s_Instance.WriteDebugMessage(errorMessage + "\r\n");
                            throw new TaskExecutionFailedException(errorMessage);   
                        }
                    }
                    else
                    {
                        ExecuteCommandDebugTrace.text(0, "task == null");
                        // A null task ends the run with TaskCreationFailedException, which run
                        // traces and swallows.
                        throw new TaskCreationFailedException();
                    }
                }
                finally
                {
                    // The trace records 1 when a DataSet is returned and 0 otherwise.
                    ExecuteCommandDebugTrace.exit(0, (dataSet == null) ? 0 : 1);
                }

                return dataSet;
            }
        }
    }
}
