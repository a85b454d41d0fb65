/*
 * Runs one stored procedure debug session for the IDE. LaunchDebugger refuses to start while the
 * IDE debugger runs, builds DebuggingSettings and a debug connection from a fresh ConnectionPool,
 * shows the run-options dialog, starts the daemon and a client session, hands a launch block to
 * IVsDebugger in handleLaunch, then calls NotifyDebugReady to switch debugging on and run the
 * routine as an asynchronous task. The task reports back through the listener overrides: result
 * sets are marshalled to the UI thread, and OnTaskCompleted switches debugging off, commits or
 * rolls back and returns the connection. OnModeChange tears the session down once the IDE debugger
 * reaches design mode, and lockObj guards the fields these callbacks share.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// Launches stored procedure debugger for both Unified and EE servers
    /// </summary>
    [ComVisible(true), AutomationProxy(true), Guid("0BC39053-4C1C-4a4b-8523-779AF42B5EBE")]
    public class UnifiedDebugLaunch : TaskListener, IDebugLaunchUnified, IVsDebuggerEvents
    {
        /// <summary>
        /// Trace category passed, with className, to every TraceScope this class creates.
        /// </summary>
        private const TraceWriter.TraceCategory cci = TraceWriter.TraceCategory.DebugUnifiedLaunch;
        private static readonly string className = "UnifiedDebugLaunch";

        /// <summary>
        /// Created anew by each LaunchDebugger call on the launching thread, so
        /// OnDebugToolbarOutput can marshal result sets from the task thread back to that thread.
        /// </summary>
        private UnifiedDebugLaunch.ResultSetInvoker debugToolbarCtrl = null;
        /// <summary>
        /// Filled through an out argument by the run-options dialog and supplies the command, the
        /// pre-run and post-run scripts and the commit choice. It is null between the reset in
        /// LaunchDebugger and the dialog, so every reader runs only after the dialog has been
        /// shown.
        /// </summary>
        private RunOptions runOptions = null;
        private DebuggingSettings debuggingSettings = null;
        /// <summary>
        /// Starts as the HOST=...;PORT=... string built in LaunchDebugger and is replaced by the
        /// DB2 connection's own debug string when that one is not blank.
        /// </summary>
        private string debugInfoStr = null;
        /// <summary>
        /// Set to true once, under lockObj, by the first OnTaskCompleted call. NotifyDebugReady
        /// reads it to choose between running the routine and only releasing the ready event.
        /// LaunchDebugger resets it to false.
        /// </summary>
        private bool connectionClosed = false;

        // Connection to the server on which the debug session will take place
        private DbConnection debugConn;
        /// <summary>
        /// Begun on debugConn only after the daemon has started. OnTaskCompleted commits or rolls
        /// it back and then sets it to null.
        /// </summary>
        private DbTransaction debugTrans = null;
        /// <summary>
        /// Holds the two references LaunchDebugger takes with AddRef. OnTaskCompleted releases one
        /// and OnModeChange the other, and the field is cleared only when Release returns zero.
        /// </summary>
        private UnifiedDebugger debugger = null;
        /// <summary>
        /// Built by the daemon manager factory for each launch. When it is a ClientDebugHost, its
        /// host and port replace the daemon settings. OnModeChange stops it.
        /// </summary>
        private Client.ClientSession daemonKeyInfo = null;
        /// <summary>
        /// Non-zero only while this object is advised for debugger events. OnModeChange acts only
        /// when it is non-zero and zeroes it on unadvise, so a later design-mode notification does
        /// nothing.
        /// </summary>
        private uint debugModeCookie = 0;
        /// <summary>
        /// Written under lockObj by SetResultSet and cleared at each launch.
        /// </summary>
        private DataSet debugOutputData = null;
        private string routineSchema;
        private string routineName;
        private string specificName = null;
        /// <summary>
        /// A new pool per launch; the next launch disposes the previous one. LaunchDebugger
        /// registers it in ObjectMap under connectionPoolName so the settings can refer to it by
        /// name.
        /// </summary>
        private ConnectionPool connPool;
        /// <summary>
        /// Set under lockObj just before the task starts and cleared by the first OnTaskCompleted.
        /// </summary>
        private DbCommand debuggedCommand = null;
        /// <summary>
        /// Named manual-reset event, created unsignaled. Once Set it stays signaled, which releases
        /// whatever waits on that name. It is set when the session ends, when the task finished
        /// before the run, when the run fails and when stopping the IDE debugger fails.
        /// </summary>
        private EventWaitHandle debugReadyEvent = null;
        /// <summary>
        /// ObjectMap key, a GUID in "D" format, under which the client transaction of the debugger
        /// is registered. It is unregistered by OnModeChange, by the next launch or by the
        /// finalizer.
        /// </summary>
        private string transactionName = null;
        /// <summary>
        /// ObjectMap key, a GUID in "D" format, for connPool. Only the finalizer unregisters it.
        /// </summary>
        private string connectionPoolName = null;

        /// <summary>
        /// Task that runs the routine, with this object as its listener. OnModeChange removes the
        /// listener and clears the field.
        /// </summary>
        private TaskExecuteRoutine taskExecuteRoutine = null;
        /// <summary>
        /// May be null because the service lookup uses an "as" cast. Every use checks for null
        /// first.
        /// </summary>
        private DebugEnvironment debugEnvironment;
        /// <summary>
        /// Guards connectionClosed, debuggedCommand, runOptions, debugOutputData and the routine
        /// names shared by the UI thread and the task callbacks.
        /// </summary>
        private object lockObj = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        internal UnifiedDebugLaunch()
        {
            // Get the IDebugEnvironment from where it is registered
            this.debugEnvironment = DebuggerPackage.s_Instance.TryGetService<IDebugEnvironment>() as DebugEnvironment;
        }

        /// <summary>
        /// An opportunity to do cleanup.
        /// </summary>
        ~UnifiedDebugLaunch()
        {
            // Drops the ObjectMap entries this instance still owns. Each name is nulled after
            // unregistering, so it is unregistered at most once.
            if (this.transactionName != null)
            {
                ObjectMap.UnregisterObject(this.transactionName);
                this.transactionName = null;
            }

            if (this.connectionPoolName != null)
            {
                ObjectMap.UnregisterObject(this.connectionPoolName);
                this.connectionPoolName = null;
            }
        }

        #region IDebugLaunchUnified Members

        /// <summary>
        /// Launches the debug session
        /// </summary>
        public void LaunchDebugger(VSProc canDebugThisObject, string routineName, string routineSchema, string specificName, string routineVersion)
        {
            // Every exception raised inside is caught by the outer catch, traced and shown through
            // ReportException, so callers never receive one. The trace exit runs on every path.
            TraceScope trace = new TraceScope("LaunchDebugger", cci, 1, className);
            try
            {
                // Null and empty are treated alike for both the schema and the specific name. The
                // routine name itself is not checked.
                if (routineSchema == null || routineSchema == "")
                {
                    throw new SchemaNameNotSpecifiedException();
                }
                if (specificName == null || specificName == "")
                {
                    throw new SpecificNameNotSpecifiedException();
                }

                DebuggerPackage.StartWaitCursor();
                string connectionString = canDebugThisObject.VsConnectionInst.DataConn.ConnString;
                string dbServerInvariantName = canDebugThisObject.VsConnectionInst.DataConn.InvariantName;

                IVsDebugger pidbg = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                DBGMODE[] dbgmodes = new DBGMODE[1];
                pidbg.GetMode(dbgmodes);

                // The edit-and-continue bit is masked off, so Run or Break combined with it still
                // counts as running. Only Run and Break refuse the launch, and Design goes ahead.
                dbgmodes[0] = dbgmodes[0] & ~DBGMODE.DBGMODE_Enc;
                if (dbgmodes[0] == DBGMODE.DBGMODE_Run || dbgmodes[0] == DBGMODE.DBGMODE_Break)
                {
                    trace.log(0, "Debugger is already running, mode : " + dbgmodes[0].ToString());
                    throw new DebuggerAlreadyRunningException();
                }

                // Resets every per-session field, so nothing from an earlier session leaks in. The
                // old pool is disposed and the old transaction name unregistered before new values
                // are assigned.
                runOptions = null;
                debuggingSettings = null;
                debugInfoStr = null;
                connectionClosed = false;

                debugConn = null;
                debugTrans = null;
                daemonKeyInfo = null;
                debugModeCookie = 0;
                debugOutputData = null;
                this.routineSchema = null;
                this.routineName = null;
                this.specificName = null;

                if (connPool != null)
                {
                    connPool.Dispose();
                    connPool = null;
                }
                debuggedCommand = null;
                debugReadyEvent = null;
                if (this.transactionName != null)
                {
                    ObjectMap.UnregisterObject(this.transactionName);
                    this.transactionName = null;
                }

                this.routineName = routineName;
                this.routineSchema = routineSchema;
                this.specificName = specificName;
                this.connPool = new ConnectionPool(connectionString, dbServerInvariantName);

                // The control is created here so its window handle belongs to this thread, which
                // is the thread Invoke later runs the designer call on.
                this.debugToolbarCtrl = new UnifiedDebugLaunch.ResultSetInvoker();

                IDaemonEndpoint dbgSvrs = DebuggerPackage.s_Instance.GetService<IDaemonEndpoint>();
                string daemonHost = dbgSvrs.GetHost();
                ushort daemonPort = dbgSvrs.GetPort();
                string hostConnectionString = null;
                // An empty daemon host means the daemon is reached through the routine's own
                // connection string. Otherwise a connection string is resolved from the host name.
                if (daemonHost == null || daemonHost.Length <= 0)
                    hostConnectionString = connectionString;
                else
                    hostConnectionString = ProcedureDesignerHelper.ResolveConnectionString(daemonHost);

                string connectionXml = canDebugThisObject.VsConnectionInst.GetXml();
                connectionXml = DebuggerPackage.CorrectConnectionStringInConnectionXml(connectionXml);

                // The connection XML is corrected before it goes into the settings, so the
                // settings carry the fixed connection string.
                this.debuggingSettings = ProcedureDesignerHelper.CreateDebuggingSettings(connectionXml, "", hostConnectionString, daemonPort, "");
                uint pid = (uint)Process.GetCurrentProcess().Id;
                uint tid = (uint)System.Threading.Thread.CurrentThread.ManagedThreadId;
                uint cid = 0;

                string did = this.debuggingSettings.getDebuggerDaemonHost();
                ushort tl = this.debuggingSettings.getTraceLevel();
                string clientName = "";

                // Always true here because daemonKeyInfo was nulled during the reset, so every
                // launch creates a new daemon manager.
                if (this.daemonKeyInfo == null)
                {
                    this.daemonKeyInfo = Client.DaemonManagerFactory.Create(ref this.debuggingSettings);
                }

                // For a ClientDebugHost the host and port come from the daemon manager, but a
                // non-zero port from the endpoint service wins. Example: the host reports 4000 and
                // the service 0, so 4000 is kept; with the service at 5000, 5000 is used.
                if (this.daemonKeyInfo is Client.ClientDebugHost)
                {
                    ((Client.ClientDebugHost)this.daemonKeyInfo).
                        GetHostAndPortNumber(out did, out daemonPort);

                    this.debuggingSettings.setDebuggerDaemonHost(did);
                    IDaemonEndpoint debugServers = DebuggerPackage.s_Instance.GetService<IDaemonEndpoint>();

                    ushort selectedDaemonPort = debugServers.GetPort();

                    if (selectedDaemonPort != 0)
                    {
                        daemonPort = selectedDaemonPort;
                    }

                    this.debuggingSettings.setDebuggerDaemonPort(daemonPort);
                }

                // Example: did "h", port 4000, clientName "", pid 1200, tid 9, cid 0 and trace
                // level 0 give
                // "HOST=h;PORT=4000;NAME=;PROCESSID=1200;THREADID=9;CONNECTIONID=0;TRACELEVEL=0;NEXTID=".
                this.debugInfoStr = string.Format("HOST={0};PORT={1};NAME={2};PROCESSID={3};THREADID={4};CONNECTIONID={5};TRACELEVEL={6};NEXTID=", did, daemonPort, clientName, pid, tid, cid, tl);

                trace.log(0, "VS Debugger launch debugInfo is : " + this.debugInfoStr);

                // The pool-wide debug info is in place only while the debug connection is created
                // by NewConnection, and it is cleared again right after CrackDebugInfo.
                DB2ConnPool.SetDebugInfo(this.debugInfoStr);

                trace.log(0, "check if the Debugger daemon is running and obtain its connection info ... ");

                this.debugConn = this.connPool.NewConnection();

                // Only a DB2Connection can replace the debug string and store it in the settings.
                // For other connection types the settings keep no debug info string here.
                if (this.debugConn is DB2Connection)
                {
                    string debugInfoStrIBMFormat = "";

                    debugInfoStrIBMFormat = ((DB2Connection)this.debugConn).InternalProperty2;

                    if (debugInfoStrIBMFormat.Trim().Length > 0)
                    {
                        this.debugInfoStr = debugInfoStrIBMFormat;
                    }

                    trace.log(0, "Connection debugInfo is : " + this.debugInfoStr);
                    this.debuggingSettings.setDebugInfoString(this.debugInfoStr);
                }

                // The locals are passed by ref, so they may be overwritten from the final debug
                // string. The process, thread and connection IDs, the client name and the host and
                // port used later come from these locals after this call.
                UnifiedDebugger.CrackDebugInfo(this.debugInfoStr, ref did, ref daemonPort, ref clientName, ref pid, ref tid, ref cid, ref tl);

                DB2ConnPool.SetDebugInfo(""); // Reset

                // Example: client name "app" and pid 1200 give "app@1200", the ID used for the
                // client session and stored in the settings.
                clientName = string.Format("{0}@{1}", clientName, pid);

                // The connection is attached only for the dialog and detached right after it,
                // whatever the dialog returns.
                VSConnection connection = this.connPool.AttachConnection(this.debugConn);

                this.debugTrans = null; // Never commitable

                if (connection == null)
                {
                    trace.logError(0, "Don't have a connection", 0);
                    throw new ConnectionNotFoundException();
                }

                this.runOptions = null;
                // Passing null leaves the parameter values unset in the dialog. A false result
                // ends the launch with a trace only, before any daemon, transaction or client
                // session is started.
                bool successfulSetup = this.LaunchUnifiedDebugger(routineName, routineSchema, specificName, null, connection);
                this.connPool.DetachConnection();
                connection = null;

                if (!successfulSetup)
                {
                    trace.log(0, "Failed to initialize client threads to the daemon");
                }
                else
                {
                    this.debuggingSettings.setRoutineName(routineName);
                    this.debuggingSettings.setRoutineSchema(routineSchema);
                    if (routineVersion != null)
                        this.debuggingSettings.setVersion(routineVersion);

                    // The pool is registered under a fresh GUID name, so the settings carry only
                    // the name and a consumer looks the pool up through ObjectMap.
                    this.connectionPoolName = Guid.NewGuid().ToString("D");
                    ObjectMap.RegisterObject(this.connectionPoolName, this.connPool);
                    this.debuggingSettings.setConnectionPoolName(this.connectionPoolName);

                    string stopEventName = this.debuggingSettings.getStopEventName();
                    // The event is created unsignaled before the daemon starts, so it already
                    // exists under its name when anything opens or waits on it.
                    this.debugReadyEvent = new EventWaitHandle(false, EventResetMode.ManualReset, stopEventName);

                    ProcedureDesignerHelper.StartDaemon(ref this.daemonKeyInfo, ref this.debuggingSettings);
                    // The transaction is begun after the daemon starts and before the pre-run
                    // script and the routine run on the same connection. OnTaskCompleted's commit
                    // or rollback therefore closes it.
                    this.debugTrans = this.debugConn.BeginTransaction();

                    // A pre-run script that returns any output counts as failed, and the client
                    // session is then never started.
                    if (this.checkDetectionResults(this.debugConn, this.runOptions.PreRunScript))
                    {
                        this.debuggingSettings.setProcessID(pid.ToString());
                        this.debuggingSettings.setThreadID(tid.ToString());
                        this.debuggingSettings.setConnectionID(cid.ToString());
                        this.debuggingSettings.setClientID(clientName);

                        this.debugger = new UnifiedDebugger(this.debuggingSettings, this.connPool);
                        // Two references: one is released when the task completes and the other
                        // when the IDE debugger returns to design mode, so the debugger survives
                        // until both have happened.
                        this.debugger.AddRef();
                        this.debugger.AddRef();
                        DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStartingSession);
                        this.debugger.Initialize();
                        this.debugger.StartClientSession(clientName, did, daemonPort);

                        this.transactionName = Guid.NewGuid().ToString("D");
                        // The client transaction is published under a GUID name that the settings
                        // carry, so it can be looked up through ObjectMap while the session runs.
                        ObjectMap.RegisterObject(this.transactionName, this.debugger.ClientTransaction);
                        this.debuggingSettings.setTransactionName(this.transactionName);

                        try
                        {
                            // If the IDE launch throws, the client session is ended and both
                            // references are released before the exception is rethrown to the
                            // outer catch, which reports it.
                            this.handleLaunch(this.debuggingSettings);
                        }
                        catch (Exception)
                        {
                            DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingSession);
                            this.debugger.EndClientSession(clientName, did, daemonPort);
                            this.debugger.Release();
                            this.debugger.Release();
                            throw;
                        }

                        // Runs on the launching thread right after the IDE debugger accepted the
                        // launch.
                        this.NotifyDebugReady();
                    }
                }
            }
            catch (Exception e)
            {
                trace.logError(0, e.ToString(), Marshal.GetHRForException(e));
                DebuggerPackage.s_Instance.ReportException(e, ResourceIDs.StepIntoExceptionCaption);
            }
            trace.exit(0, 0);
        }

        public void QueryStatusDebug(VSProc canDebugThisObject, string routineName, string routineSchema, string specifcName, out bool fSupported, out bool fEnabled)
        {
            // Both outputs start true and are forced to false unless every check passes.
            fEnabled = fSupported = true;

            EnvDTE._DTE dte = (EnvDTE._DTE)Package.GetGlobalService(typeof(EnvDTE._DTE));

            // Only design mode counts as available, so the command is off while any debug session
            // runs.
            bool fAvailable = (dte.Debugger.CurrentMode == EnvDTE.dbgDebugMode.dbgDesignMode);
            bool fIsCLR = false;
            bool fChecked = false;
            bool fFeatureSupported;

            VSConnection vsconn = canDebugThisObject.VsConnectionInst;
            fFeatureSupported = vsconn != null && vsconn.ListOfFeatures.IsFeatureSupported(ProviderFeature.NativeStoredProcedures);

            if (fAvailable && fFeatureSupported)
            {
                // SupportsSpecificName decides whether the specific name or the routine name is
                // the lookup key for the server object.
                string nameOfObject = (canDebugThisObject.SupportsSpecificName()) ? specifcName : routineName;

                Model model = Model.createMaster();
                string spText = model.GetVSServerObject(canDebugThisObject, routineSchema, nameOfObject);
                // fChecked is set whether or not text came back, so an empty result still reaches
                // the final test, with fIsCLR left false.
                fChecked = true;

                if (spText != null && spText.Length > 0)
                {
                    XmlDocument doc = new XmlDocument();
                    // LoadXml throws on malformed text, and that exception leaves this method.
                    doc.LoadXml(spText);

                    XmlNode node = doc.SelectSingleNode("Content/Parm/Language");
                    if (node != null)
                    {
                        string text = node.InnerText.Trim();

                        // Exact, case-sensitive match of the trimmed text against "JAVA". A
                        // missing Language node leaves fIsCLR false, and the command is off.
                        fIsCLR = "JAVA".Equals(text);
                    }
                }
            }

            if (fAvailable && fFeatureSupported && fIsCLR && fChecked)
            {
                fSupported = true;
                fEnabled = true;
                return;
            }

            fEnabled = fSupported = false;
        }

        public void QueryStatusDebug(string routineName, string routineSchema, string specifcName, out bool fSupported, out bool fEnabled)
        {
            // Without a routine object only the IDE mode is checked: both outputs are true exactly
            // in design mode.
            fEnabled = fSupported = true;

            EnvDTE._DTE dte = (EnvDTE._DTE)Package.GetGlobalService(typeof(EnvDTE._DTE));

            bool fAvailable = (dte.Debugger.CurrentMode == EnvDTE.dbgDebugMode.dbgDesignMode);
            bool fReportedToBeCorrectKind = false;
            bool fChecked = false;

            if (fAvailable)
            {
                fReportedToBeCorrectKind = true;
                fChecked = true;
            }

            if (fAvailable && fReportedToBeCorrectKind && fChecked)
            {
                fSupported = true;
                fEnabled = true;
                return;
            }

            fEnabled = fSupported = false;
        }
        #endregion // IDebugLaunchUnified Members

        #region Private implementation

        private bool LaunchUnifiedDebugger(string aRoutineName, string aSchema, string aSpecificName, string aParameterValues, VSConnection aConnection)
        {
            TraceScope trace = new TraceScope("LaunchUnifiedDebugger", cci, 3, className, 0);
            // The dialog result is written straight into runOptions through the out argument. The
            // callee has to assign an out argument, so the field is overwritten on every call,
            // whatever the dialog returns.
            bool ret = ProcedureDesignerHelper.ShowRunOptionsDialog(aConnection, aRoutineName, aSchema, aSpecificName, aParameterValues, out this.runOptions);
            trace.exit(0, (ret == true) ? 1 : 0);
            return ret;
        }

        /// <summary>
        /// Steps in order: start the package session, find IVsDebugger, load the tools assembly,
        /// create the virtual project, build the launch block, advise for events, queue the
        /// mode-change task, mark the state Debugging, launch, free the memory, and throw if the
        /// launch failed.
        /// </summary>
        private void handleLaunch(DebuggingSettings debuggingSettings)
        {
            TraceScope trace = new TraceScope("handleLaunch", cci, 3, className, 0);
            try
            {
                String str = "Debugger GUID";

                DebuggerPackage.s_Instance.session.StartSession(debuggingSettings);
                IVsDebugger vsDebugger = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                if (null == vsDebugger)
                {
                    // Without the debugger service nothing has been allocated yet, and the
                    // NullReferenceException is traced and rethrown by the catch below.
                    trace.logError(0, "Service IVsDebugger not found, dll failed to load", 0);
                    throw new NullReferenceException();
                }

                // LoadFile throws when the file is missing, and the launch then fails before any
                // memory is allocated.
                Assembly.LoadFile(Path.Combine(VSHelperFncs.GetToolsInstallPath(), "DTE2.dll"));
                // this will force creation of all the necessary menu items.
                DebuggerPackage.s_Instance.CreateVirtualProject();

                // The block is 100 bytes: size 4, three header ints 12, 16 Guid bytes, two string
                // pointers of 4 each, two zero ints, 16 zero bytes and nine trailer ints of 36, so
                // 4+12+16+4+4+4+4+16+36 = 100.
                int cbLaunchStructSize = 100;
                IntPtr unmanagedBlobWithLaunchStruct = Marshal.AllocCoTaskMem(cbLaunchStructSize);
                int address = unmanagedBlobWithLaunchStruct.ToInt32();
                int currentAddress;

                // Reset memory to all 0's
                for (int i = address; i < address + cbLaunchStructSize; ++i)
                {
                    // All 100 bytes are zeroed first, so any byte that is not written below reads
                    // as zero.
                    Marshal.WriteByte((IntPtr)i, (byte)0);
                }
                currentAddress = address;

                // The first int holds the block's own size, 100.
                Marshal.WriteInt32((IntPtr)currentAddress, cbLaunchStructSize); // 4 for size
                currentAddress += 4;

                // These three ints take offsets 4, 8 and 12, and the 16 Guid bytes follow at
                // offsets 16 to 31.
                int[] headerValues = { 0, 1, 0 };
                foreach (int headerValue in headerValues)
                {
                    Marshal.WriteInt32((IntPtr)currentAddress, headerValue);
                    currentAddress += 4;
                }

                byte[] engineIDGuidBytes = (new Guid(str)).ToByteArray();

                for (int i = 0; i < engineIDGuidBytes.Length; i++, currentAddress++) // 16 for the engine guid
                    Marshal.WriteByte((IntPtr)currentAddress, engineIDGuidBytes[i]);

                // The settings XML becomes a BSTR whose pointer goes at offset 32. This method
                // owns the BSTR and frees it after the launch call.
                IntPtr debugSessionXMLIntPtr = Marshal.StringToBSTR(debuggingSettings.asXML());
                Marshal.WriteInt32((IntPtr)currentAddress, debugSessionXMLIntPtr.ToInt32());  // 4 for the XML string config
                currentAddress += 4;

                string storedProcedureNameAndSchema = debuggingSettings.getRoutineNameAndSchema();

                // The routine name and schema BSTR pointer goes at offset 36 and is freed with the
                // other string after the launch.
                IntPtr storedProcedureNameAndSchemaIntPtr = Marshal.StringToBSTR(storedProcedureNameAndSchema);

                Marshal.WriteInt32((IntPtr)currentAddress, storedProcedureNameAndSchemaIntPtr.ToInt32());  // 4 for the object name
                currentAddress += 4;

                // Offsets 40 and 44 are written as zero, and the 16 zero bytes that follow fill
                // offsets 48 to 63.
                Marshal.WriteInt32((IntPtr)currentAddress, 0);
                currentAddress += 4;

                Marshal.WriteInt32((IntPtr)currentAddress, 0);
                currentAddress += 4;

                for (int i = 0; i < 16; i++, currentAddress++)
                {
                    Marshal.WriteByte((IntPtr)currentAddress, 0);
                }

                // Nine ints fill offsets 64 to 99, and 512 lands at offset 72.
                int[] trailerValues = { 0, 0, 512, 0, 0, 0, 0, 0, 0 };
                foreach (int trailerValue in trailerValues)
                {
                    Marshal.WriteInt32((IntPtr)currentAddress, trailerValue);
                    currentAddress += 4;
                }

                // Advising before the launch means the mode changes the launch causes already
                // reach OnModeChange.
                this.AdviseDebugger(vsDebugger);

                // DebugMode gets changed async so you can't just call IsAutoAttachDebugger and expect it to work.
                ITaskManager mgr = DebuggerPackage.s_Instance.GetService<ITaskManager>();
                if (null != mgr)
                {
                    // The mode-change task is queued only when the task manager service exists.
                    mgr.AddTask(new DebugModeChangeTask(ResourceIDs.StartingDebugger, DBGMODE.DBGMODE_Break));
                }

                if (this.debugEnvironment != null)
                {
                    // The state is set to Debugging before the launch and set back to NotDebugging
                    // only if the launch fails.
                    this.debugEnvironment.OnDebugStateChanged(DebugState.Debugging);
                }

                int hr = vsDebugger.LaunchDebugTargets(1, unmanagedBlobWithLaunchStruct);
                if (Microsoft.VisualStudio.ErrorHandler.Failed(hr) && this.debugEnvironment != null)
                {
                    this.debugEnvironment.OnDebugStateChanged(DebugState.NotDebugging);
                }

                // The block and both strings must stay valid during LaunchDebugTargets, so they
                // are freed only after it returns, whether or not it succeeded.
                if (unmanagedBlobWithLaunchStruct != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(unmanagedBlobWithLaunchStruct);
                    unmanagedBlobWithLaunchStruct = IntPtr.Zero;
                }
                if (debugSessionXMLIntPtr != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(debugSessionXMLIntPtr);
                    debugSessionXMLIntPtr = IntPtr.Zero;
                }
                if (storedProcedureNameAndSchemaIntPtr != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(storedProcedureNameAndSchemaIntPtr);
                    storedProcedureNameAndSchemaIntPtr = IntPtr.Zero;
                }

                if (Microsoft.VisualStudio.ErrorHandler.Failed(hr))
                {
                    trace.logError(0, "IVsDebugger.LaunchDebugTargets failed", hr);
                    // The failure is turned into an exception only after the memory is freed.
                    throw Marshal.GetExceptionForHR(hr);
                }
            }
            catch (Exception e)
            {
                // Any failure is traced and rethrown, so LaunchDebugger's handler ends the client
                // session and releases the debugger.
                trace.logError(0, e.ToString(), 0);
                throw e;
            }
            finally
            {
                trace.exit(0, 0);
            }
        }

        /// <summary>
        /// Runs the given script through the procedures provider of the connection.
        /// </summary>
        /// <returns>true when there is no script or it ran without error, false otherwise</returns>
        private bool checkDetectionResults(DbConnection dbConn, string sql)
        {
            TraceScope trace = new TraceScope("checkDetectionResults", cci, 3, className, 0);
            bool ret = true;
            try
            {
                // A null connection throws ArgumentNullException. Nothing here catches it, so it
                // reaches the caller.
                if (null == dbConn)
                {
                    trace.logError(0, "No connection to run the script on", 0);
                    throw new ArgumentNullException("detection failed");
                }

                // A null or empty script runs nothing and counts as success.
                if (sql != null && sql.Length > 0)
                {
                    VSConnection vsConnection = this.connPool.AttachConnection(dbConn);
                    if (null == vsConnection)
                    {
                        trace.logError(0, "Don't have a connection", 0);
                        throw new NoConnectionAvailableException();
                    }

                    // Only the procedures provider is taken from the attached connection, which is
                    // detached before the script runs through that provider.
                    VSProc vsProcess = vsConnection.ProceduresFolderProvider;
                    this.connPool.DetachConnection();
                    vsConnection = null;

                    // Success means ExecuteScript returned null. Any string, even an empty one,
                    // counts as failure.
                    ret = null == vsProcess.ExecuteScript(sql);
                }
            }
            finally
            {
                trace.exit(0, (ret == true) ? 1 : 0);
            }
            return ret;
        }

        internal void SetResultSet(DataSet other)
        {
            TraceScope trace = new TraceScope("SetResultSet", cci, 3, className, 0);

            // Locked because the task callbacks and the UI thread read the shared fields under the
            // same lock.
            lock (this.lockObj)
            {
                trace.log(0, "Caching the debug results for the debug toolbar display");

                this.debugOutputData = other;
            }
            trace.exit(0, 0);
        }

        internal int AdviseDebugger(IVsDebugger pDBG)
        {
            TraceScope trace = new TraceScope("AdviseDebugger", cci, 3, className, 0);

            int hr = VSConstants.S_OK;
            // A null debugger gives E_POINTER without touching the cookie. Otherwise the cookie
            // comes back through the out argument and stays non-zero while advised.
            if (pDBG == null)
            {
                hr = VSConstants.E_POINTER;
            }
            else
            {
                hr = pDBG.AdviseDebuggerEvents(this, out this.debugModeCookie);
            }
            trace.exit(0, hr);
            return hr;
        }

        private void OnDebugToolbarOutput(DataSet dataSet)
        {
            // Called on the task thread for each result set. The shared fields are copied under
            // lockObj, and the synchronous UI call happens outside the lock.
            TraceScope trace = new TraceScope("OnDebugToolbarOutput", cci, 3, className, 0);

            VSCommand debugCommand = null;
            string aRoutineSchema = null;
            string aRoutineName = null;
            string aConnectionName = null;
            VSConnection vsConnection = null;
            string aSpecificName = null;

            try
            {
                lock (this.lockObj)
                {
                    debugCommand = this.runOptions.Command;
                    aRoutineSchema = this.routineSchema;
                    aRoutineName = this.routineName;
                    // The attach is inside the lock so it pairs with the current debugConn. The
                    // finally block detaches it even when the cast or the UI call throws.
                    vsConnection = this.connPool.AttachConnection(this.debugConn);
                    if (vsConnection == null)
                    {
                        trace.logError(0, "Don't have a connection", 0);
                        throw new NoConnectionAvailableException();
                    }
                    aSpecificName = this.specificName;
                }

                // The data connection must be a Core. Any other type throws InvalidCastException,
                // which leaves this method after the detach.
                aConnectionName = ((Core)vsConnection.DataConn).Name;

                // Control.Invoke blocks this thread until the designer call finishes on the thread
                // that owns the control.
                debugToolbarCtrl.InvokeOnUiThread(debugCommand, dataSet, aRoutineSchema, aRoutineName,
                       aConnectionName, vsConnection, aSpecificName);
            }
            finally
            {
                if (vsConnection != null)
                {
                    this.connPool.DetachConnection();
                    vsConnection = null;
                }
            }
            trace.exit(0, 0);
        }

        #endregion

        #region DEBUGTOOLBAR

        /// <summary>
        /// We need an updating control that we'll use to fire on the
        /// main thread from
        /// </summary>
        private class ResultSetInvoker : System.Windows.Forms.Control
        {
            /// <summary>
            /// Delegate bound once in the constructor to debugToolbarUpdateUI and reused for every
            /// Invoke.
            /// </summary>
            private InvokeCommandDelegate invokeCommand;

            public ResultSetInvoker()
            {
                // CreateControl creates the window handle now. Invoke needs a handle and runs the
                // call on the thread that created it, which is the thread that built this control.
                CreateControl();
                invokeCommand = new InvokeCommandDelegate(this.debugToolbarUpdateUI);
            }

            private void debugToolbarUpdateUI(VSCommand vsCmdDebug, DataSet dataSet, string aRoutineSchema,
                string aRoutineName, string aConnectionName, VSConnection aConnection,
                string aSpecificName)
            {
                // Runs on the control's thread and opens the designer for the result set with the
                // routine and connection details.
                ProcedureDesignerHelper.OpenDesignerForDataSet(vsCmdDebug, dataSet, aRoutineSchema, aRoutineName,
                     aConnectionName, aConnection, aSpecificName);
            }

            /// <summary>
            /// Cause the thing to be updated
            /// </summary>
            public void InvokeOnUiThread(VSCommand vsCmdDebug, DataSet dataSet,
                                         string aRoutineSchema, string aRoutineName,
                                         string aConnectionName, VSConnection aConnection,
                                         string aSpecificName)
            {
                // The argument array must follow the order of the delegate's parameters.
                Invoke(invokeCommand, new object[] { vsCmdDebug, dataSet, aRoutineSchema,
                       aRoutineName, aConnectionName, aConnection, aSpecificName });
            }

            private delegate void InvokeCommandDelegate(VSCommand vsCmdDebug, DataSet dataSet, string aRoutineSchema, string aRoutineName, string aConnectionName, VSConnection aConnection, string aSpecificName);
        }
        #endregion

        #region int IVsDebuggerEvents.OnModeChange(DBGMODE dbgmodeNew)
        /// <summary>
        /// Called when the debugger mode changes; once design mode is reached the debug session is ended and cleaned up.
        /// </summary>
        /// <param name="dbgmodeNew">DBG_MODE value</param>
        /// <returns>HRESULT</returns>
        public int OnModeChange(DBGMODE dbgmodeNew)
        {
            TraceScope trace = new TraceScope("OnModeChange", cci, 3, className, 0);
            // The edit-and-continue bit is masked off before logging and testing, so Design plus
            // that bit still counts as design mode.
            trace.log(0, "New debug mode : " + ((DBGMODE)(dbgmodeNew & ~DBGMODE.DBGMODE_Enc)).ToString());
            int hr = VSConstants.S_OK;
            try
            {
                // hr is still S_OK here, so the test rests on the cookie and the mode. The cookie
                // check means only a session this object advised for is torn down, and only once.
                if (Microsoft.VisualStudio.ErrorHandler.Succeeded(hr) &&
                    this.debugModeCookie != 0 &&
                    (dbgmodeNew & ~DBGMODE.DBGMODE_Enc) == DBGMODE.DBGMODE_Design)
                {
                    trace.log(0, "case DBGMODE_Design");
                    if (this.debugEnvironment != null)
                    {
                        this.debugEnvironment.OnDebugStateChanged(DebugState.NotDebugging);
                    }

                    // Reset the DB2ConnPool - At this point the debug session has ended
                    DB2ConnPool.SetDebugInfo("");

                    if (this.debugModeCookie != 0)
                    {
                        IVsDebugger pbgService = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                        if (pbgService == null)
                        {
                            hr = VSConstants.E_FAIL;
                        }
                        else
                        {
                            // The cookie is zeroed after unadvising, so a second design-mode
                            // notification skips the whole teardown.
                            hr = pbgService.UnadviseDebuggerEvents(this.debugModeCookie);
                            this.debugModeCookie = 0;
                        }
                    }

                    if (this.debugger == null)
                    {
                        trace.log(0, "No client session to end");
                    }
                    else
                    {
                        // The event is set before the client session ends, so a waiter on that
                        // name is released even if EndClientSession throws.
                        if (this.debugReadyEvent != null)
                            this.debugReadyEvent.Set();

                        // Host, port and client ID come from the settings stored at launch. A
                        // failure is only traced, so the later steps still run.
                        try
                        {
                            string daemonHost = this.debuggingSettings.getDebuggerDaemonHost();
                            int daemonPort = this.debuggingSettings.getDebuggerDaemonPort();
                            string clientId = this.debuggingSettings.getClientID();
                            trace.log(0, "Ending the client session");
                            DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingSession);
                            this.debugger.EndClientSession(clientId, daemonHost, daemonPort);
                        }
                        catch (Exception e)
                        {
                            trace.logError(0, e.ToString(), 0);
                        }
                    }

                    if (this.debugger != null)
                    {
                        trace.log(0, "Releasing the debugger");
                        // This Release pairs with one of the two AddRef calls made at launch;
                        // OnTaskCompleted releases the other.
                        if (this.debugger.Release() == 0)
                        {
                            this.debugger = null;
                        }
                    }

                    try
                    {
                        // A failure to stop the daemon is only traced, so the status bar and the
                        // cleanup below still run.
                        if (this.daemonKeyInfo != null)
                        {
                            trace.log(0, "Stopping the debugger daemon");
                            ProcedureDesignerHelper.StopDaemon(ref this.daemonKeyInfo);
                        }
                    }
                    catch (Exception e)
                    {
                        trace.logError(0, e.ToString(), 0);
                    }

                    DebuggerPackage.SetStatusBarText(ResourceIDs.StatusNotRunning);

                    // Taken under lockObj so the task callbacks, which run under the same lock, do
                    // not see a half-cleared task or transaction name.
                    lock (this.lockObj)
                    {
                        trace.log(0, "Preparing for the next debug session");
                        try
                        {
                            // Removing the listener stops further task callbacks for this session.
                            // A failure is traced and the field is cleared anyway.
                            if (this.taskExecuteRoutine != null)
                                this.taskExecuteRoutine.RemoveListener(this);
                        }
                        catch (Exception e)
                        {
                            trace.logError(0, e.ToString(), Marshal.GetHRForException(e));
                        }
                        this.taskExecuteRoutine = null;

                        if (this.transactionName != null)
                        {
                            ObjectMap.UnregisterObject(this.transactionName);
                            this.transactionName = null;
                        }

                        DebuggerPackage.s_Instance.session.EndSession();
                    }
                }
            }
            catch (Exception e)
            {
                // Any other exception becomes the returned HRESULT rather than escaping to the IDE
                // debugger.
                hr = Marshal.GetHRForException(e);
                trace.logError(0, e.ToString(), hr);
            }
            finally
            {
                trace.exit(0, hr);
            }

            return hr;
        }
        #endregion // int IVsDebuggerEvents.OnModeChange(DBGMODE dbgmodeNew)

        #region void NotifyDebugReady()
        /// <summary>
        /// Turns debugging on for the debug connection and runs the routine, or releases
        /// the waiting process when the session has already finished.
        /// </summary>
        public void NotifyDebugReady()
        {
            TraceScope trace = new TraceScope("NotifyDebugReady", cci, 2, className, 0);
            try
            {
                bool successFlag = false;

                // Read under lockObj because OnTaskCompleted sets it on the task thread.
                lock (this.lockObj)
                {
                    successFlag = this.connectionClosed;
                }

                if (!successFlag)
                {
                    trace.log(0, "Connecting Debugger and Process back together !!!!");

                    // DebugOn is set on the attached wrapper of debugConn before the routine runs
                    // on that connection, and the wrapper is detached right after.
                    VSConnection vsConnection = this.connPool.AttachConnection(this.debugConn);
                    if (vsConnection == null)
                    {
                        trace.logError(0, "Don't have a connection", 0);
                        throw new NoConnectionAvailableException();
                    }
                    vsConnection.DebugOn = true;
                    this.connPool.DetachConnection();
                    vsConnection = null;

                    trace.log(0, "Debugger and Process linked !!!!");

                    this.executeDebugCommand();
                }
                else
                {
                    trace.log(0, "Session already finished, unlocking the process.");
                    // The routine is not run again. Setting the event only releases whatever waits
                    // on it.
                    this.debugReadyEvent.Set();
                }
            }
            catch (Exception e)
            {
                trace.logError(0, e.ToString(), 0);
                // On any failure the message is shown in the debug output and the event is set, so
                // a waiter is not left blocked. Errors in that step are only traced.
                try
                {
                    DebuggerPackage.s_Instance.WriteDebugMessage(e.Message + Environment.NewLine);
                    this.debugReadyEvent.Set();
                }
                catch (Exception e1)
                {
                    trace.logError(1, e1.ToString(), 0);
                }
            }
            finally
            {
                trace.exit(0, 0);
            }
        }
        #endregion // void NotifyDebugReady()


        #region Connection mgt
        /// <summary>
        /// Executes the stored procedure using a connection from the connection pool
        /// </summary>
        private void executeDebugCommand()
        {
            TraceScope trace = new TraceScope("executeDebugCommand", cci, 2, className, 0);
            try
            {
                DebuggerPackage.SetStatusBarText(ResourceIDs.StatusRunningSession);
                // Prepare the debugged command
                string procName = this.debuggingSettings.getRoutineNameAndSchema();
                // The dialog's command is bound to the debug connection and its transaction. A
                // CommandTimeout of 0 means no time limit, so the call can stay stopped at a
                // breakpoint.
                VSCommand debugCommand = this.runOptions.Command;
                debugCommand.DbCommandInst.Connection = this.debugConn;
                debugCommand.DbCommandInst.Transaction = this.debugTrans;
                debugCommand.DbCommandInst.CommandTimeout = 0;

                TaskServerDataAccess sda = new TaskServerDataAccess();
                TaskManager tm = null;

                // sda was just created, so it is never null here and a task manager is always
                // created.
                if (sda != null)
                {
                    trace.log(0, "Creating the task manager.");
                    tm = TaskManager.createTaskManager();
                }
                else trace.log(0, "Cancel Debug.");

                // Create a task to execute the stored procedure.
                RuntimeSettingsRoutine rsr = new RuntimeSettingsRoutine(null, null, this.runOptions.Command, VSTransactionOption.VSTO_AUTOCOMMIT);
                // The connection is attached only while the version is set and the task is
                // created, then detached.
                VSConnection connection = this.connPool.AttachConnection(this.debugConn);
                if (connection == null)
                {
                    trace.logError(0, "Don't have a connection", 0);
                    throw new NoConnectionAvailableException();
                }

                // The version is set inside debugTrans before the task is created. OnTaskCompleted
                // sets it back to empty.
                if (this.debuggingSettings.hasVersion())
                {
                    string debuggerDotNetVersion = this.debuggingSettings.getVersion();
                    this.set_CurrentRoutineVersion(connection, this.debugTrans, debuggerDotNetVersion);
                }

                this.taskExecuteRoutine = sda.createTaskExecuteProcedure(rsr, tm, connection, true);
                this.connPool.DetachConnection();
                connection = null;
                // The title is the routine name and schema, which OnTaskCompleted traces.
                this.taskExecuteRoutine.SetTaskTitle(procName);

                // Give the result-set events to the DebugLaunch object since we need to update the toolbar
                if (this.taskExecuteRoutine != null)
                {
                    trace.log(0, "Firing execute routine task");
                    try
                    {
                        // The listener is added before RunAsync, so even a task that ends at once
                        // still reports its completion here.
                        this.taskExecuteRoutine.AddListener(this);

                        lock (this.lockObj)
                        {
                            // Set under lockObj because OnTaskCompleted clears it on another
                            // thread.
                            this.debuggedCommand = this.runOptions.Command.DbCommandInst;
                        }

                        this.taskExecuteRoutine.RunAsync();
                        trace.log(0, "Execute routine task started");
                    }
                    catch (Exception exc)
                    {
                        trace.logError(0, exc.ToString(), 0);
                        throw exc;
                    }
                }
            }
            finally
            {
                trace.exit(0, 0);
            }
        }

        public override bool OnTaskAdded(Object sender, AddRemoveTaskEventArgs e)
        {
            // Only traces; the result comes from the base TaskAdded.
            TraceScope trace = new TraceScope("OnTaskAdded", cci, 10, className);
            bool ret = base.TaskAdded(sender, e);
            trace.exit(0, (ret == true) ? 1 : 0);
            return ret;
        }

        public override bool OnTaskCompleted(Object sender, TaskCompletedEventArgs e)
        {
            // The whole body runs under lockObj. The connectionClosed test-and-set lets only the
            // first completion run the cleanup; a repeated completion returns false without
            // touching the connection.
            TraceScope trace = new TraceScope("OnTaskCompleted", cci, 2, className);

            if (sender is IBM.Data.Tools.Task.Common.Task)
            {
                string taskTitle = ((IBM.Data.Tools.Task.Common.Task)sender).GetTaskTitle();
                trace.log(0, taskTitle != null ? taskTitle : "Untitled");
            }

            bool ret = false;

            lock (this.lockObj)
            {
                try
                {
                    bool invokedOperationExecuted = false;
                    lock (this.lockObj)
                    {
                        invokedOperationExecuted = this.connectionClosed;
                        if (!invokedOperationExecuted)
                        {
                            this.connectionClosed = true;
                            this.debuggedCommand = null;
                        }
                    }

                    if (!invokedOperationExecuted)
                    {
                        try
                        {
                            VSConnection connection = this.connPool.AttachConnection(this.debugConn);
                            if (connection != null)
                            {
                                // Debugging is switched off and the version cleared before the
                                // scripts and the commit, so those run as ordinary statements.
                                // Failures are only traced.
                                connection.DebugOn = false;
                                if (this.debuggingSettings.hasVersion())
                                    this.set_CurrentRoutineVersion(connection, this.debugTrans, "");
                                this.connPool.DetachConnection();
                                connection = null;
                            }
                            else
                                trace.logError(0, "Don't have a connection", 0);
                        }
                        catch (Exception exc)
                        {
                            trace.logError(0, exc.ToString(), Marshal.GetHRForException(exc));
                        }

                        // Any completion code other than TC_ERROR takes the success path: the
                        // post-run script runs, with its result ignored, then the transaction is
                        // committed or rolled back as the dialog chose.
                        if (TaskCompletionCode.TC_ERROR != e.CompletionCode)
                        {
                            trace.log(0, "Task complete event, TC_SUCCESS");

                            this.checkDetectionResults(this.debugConn, this.runOptions.PostRunScript);

                            if (this.runOptions.CommitAfterRun)
                            {
                                trace.log(0, "Commit the transaction");
                                this.debugTrans.Commit();
                            }
                            else
                            {
                                trace.log(0, "Rollback the transaction");
                                this.debugTrans.Rollback();
                            }
                            this.debugTrans = null;
                        }
                        else
                        {
                            trace.log(0, "Task complete event, TC_ERROR");

                            // On error the rollback runs only when the connection is open and
                            // neither executing nor fetching. Example: Open|Executing skips the
                            // rollback and only drops the reference.
                            if (this.debugTrans == null)
                            {
                                trace.log(0, "Stopping the debugger");
                            }
                            else
                            {
                                ConnectionState state = this.debugTrans.Connection.State;
                                if ((state & ConnectionState.Open) != ConnectionState.Open)
                                {
                                    trace.log(0, "Connection state : " + state.ToString());
                                }
                                else if ((state & ConnectionState.Executing) != 0 || (state & ConnectionState.Fetching) != 0)
                                {
                                    trace.log(1, "Connection state : " + state.ToString());
                                }
                                else
                                {
                                    trace.log(0, "Rollback the transaction");
                                    this.debugTrans.Rollback();
                                }
                                this.debugTrans = null;
                            }

                            EnvDTE.DTE dte = (EnvDTE.DTE)Package.GetGlobalService(typeof(EnvDTE.DTE));
                            EnvDTE.Debugger vsDebugger = dte.Debugger;
                            try
                            {
                                // Stopping the IDE debugger without waiting for design mode leads
                                // to OnModeChange later. If Stop throws, the event is set instead.
                                vsDebugger.Stop(false);
                            }
                            catch (Exception ee)
                            {
                                trace.logError(0, ee.ToString(), Marshal.GetHRForException(ee));
                                this.debugReadyEvent.Set(); // free process from timeout
                            }
                        }

                        if (this.debugger != null)
                        {
                            trace.log(0, "Releasing the debugger");
                            // Releases the reference OnModeChange does not release.
                            if (this.debugger.Release() == 0)
                            {
                                this.debugger = null;
                            }
                        }

                        if (this.debugConn != null)
                        {
                            trace.log(0, "Returning the debug connection to the pool");
                            // The connection goes back to the pool and the field is nulled, so
                            // this session no longer uses it.
                            this.connPool.ReturnConnection(this.debugConn);
                            this.debugConn = null;
                        }
                        else
                        {
                            trace.log(0, "No debug connection to return");
                        }

                        // The base listener is told only on the first completion, and its answer
                        // becomes the return value.
                        ret = base.TaskCompleted(sender, e);
                    }
                }
                catch (Exception exc)
                {
                    trace.logError(0, exc.ToString(), Marshal.GetHRForException(exc));
                }
            }
            trace.exit(0, (ret == true) ? 1 : 0);
            return ret;
        }

        public override void OnTaskManagerShuttingDown(TaskManager sender)
        {
            TraceScope trace = new TraceScope("OnTaskManagerShuttingDown", cci, 10, className);
            // Only traces and defers to the base listener.
            base.TaskManagerShuttingDown(sender);
            trace.exit(0, 0);
        }

        public override bool OnTaskMessageAdded(Object sender, MessageEventArgs e)
        {
            TraceScope trace = new TraceScope("OnTaskMessageAdded", cci, 2, className);
            string theMessage = e.Message;
            trace.log(0, theMessage);
            // Each task message is traced and copied to the debug output with a newline appended.
            DebugOutput.WriteDebugOutput(theMessage + Environment.NewLine);

            bool ret = base.TaskMessageAdded(sender, e);
            trace.exit(0, (ret == true) ? 1 : 0);
            return ret;
        }

        public override bool OnTaskRemoved(Object sender, AddRemoveTaskEventArgs e)
        {
            TraceScope trace = new TraceScope("OnTaskRemoved", cci, 10, className);
            // Only traces; the result comes from the base TaskRemoved.
            bool ret = base.TaskRemoved(sender, e);
            trace.exit(0, (ret == true) ? 1 : 0);
            return ret;
        }

        public override bool OnTaskRemovePending(TaskManager sender, IBM.Data.Tools.Task.Common.Task t)
        {
            TraceScope trace = new TraceScope("OnTaskRemovePending", cci, 10, className);
            // Only traces; the result comes from the base TaskRemovePending.
            bool ret = base.TaskRemovePending(sender, t);
            trace.exit(0, (ret == true) ? 1 : 0);
            return ret;
        }

        public override bool OnTaskResultSetAdded(Object sender, ResultsetEventArgs e)
        {
            TraceScope trace = new TraceScope("OnTaskResultSetAdded", cci, 2, className);
            bool ret = false;
            DataSet resultDataSet = e.Result;

            // Each result set is handed to the designer before the base listener sees it. Because
            // the UI call is synchronous, the task thread waits for it.
            this.OnDebugToolbarOutput(resultDataSet);

            ret = base.TaskResultSetAdded(sender, e);
            trace.exit(0, (ret == true) ? 1 : 0);
            return ret;
        }
        #endregion // Connection mgt

        #region ROUTINE VERSION
        /// <summary>
        /// Sets the given version as the current routine version through the procedures provider of the connection.
        /// </summary>
        /// <param name="aVSConn">a VSConnection instance</param>
        /// <param name="aDbTrans">a DbTransaction instance</param>
        /// <param name="aVersion">a string</param>
        private void set_CurrentRoutineVersion(VSConnection aVSConn, DbTransaction aDbTrans, string aVersion)
        {
            // A null command from the provider means nothing runs. Binding the command to the
            // given transaction runs it inside that transaction, and an empty version is what the
            // completion path passes to clear the setting.
            VSCommand aCmd = aVSConn.ProceduresFolderProvider.GetSetCurrentRoutineVersion(aVersion);
            if (aCmd != null)
            {
                aCmd.DbCommandInst.Transaction = aDbTrans;
                aCmd.ExecuteCommand();
            }
        }
        #endregion ROUTINE VERSION
    }
}
