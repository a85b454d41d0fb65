/*
 * Runs one stored procedure debug session for the IDE against DB2 or Informix connections.
 * LaunchDebugger picks the session manager host from the settings, a saved connection name or the
 * routine's connection, resolves it to an IPv4 address, builds DebuggingSettings and a runner
 * connection from a fresh ConnectionPool, shows the options dialog, starts the daemon manager and
 * a client session, launches the IDE debugger through StartDebugger, and then calls run to switch
 * debugging on and execute the routine as an asynchronous task. Task callbacks show result sets on
 * the UI thread and, on completion, end the transaction and return the connection; OnModeChange
 * tears the session down at design mode, and m_lock guards the shared fields.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Debugger.Unified.Client;

using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Debugger.Unified;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.DB2;
using IBM.Data.Informix;
using System.Xml;
using Trace = IBM.Data.Tools.db2vutlx.Trace;
using IDaemonManager = IBM.Data.Tools.db2psmd.IDaemonManager;
using RuntimeSettingsRoutine = IBM.Data.Tools.Task.Common.RuntimeSettingsRoutine;
using Process = System.Diagnostics.Process;
using Thread = System.Threading.Thread;
#pragma warning disable 0169

namespace IBM.Data.Tools.Debugger.Unified {
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    [ComVisible(true)]
    [Guid("45e15c5c-da63-410a-87b4-95bf9439c187")]
    [AutomationProxy(true)]
    public class UnifiedDebugLaunch : TaskListener, IDebugLaunchUnified, IVsDebuggerEvents {

        /// <summary>
        /// Guards m_stopped, m_executingCommand, m_dataSet, m_task and the copies taken for the
        /// grid, which the task thread and the UI thread share.
        /// </summary>
        private object m_lock = new object();

        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
        /// <summary>
        /// Source name passed to every Trace this class creates.
        /// </summary>
        private static string fileName = "UnifiedDebugLaunch.cs";

        /// <summary>
        /// Static, so shared by all instances and overwritten at the start of every launch, even
        /// one that fails. ProcedureSchema is what goes into the settings as the routine schema.
        /// </summary>
        public static string ProcedureName;
        public static string ProcedureSchema;
        /// <summary>
        /// Static moniker string rebuilt from the routine's connection string on every launch.
        /// </summary>
        public static string monikConstr;



        /// <summary>
        /// Hidden control that carries the grid display over to the thread that created it.
        /// </summary>
        class DataSetViewer : Control {
            private delegate void DataSetShower(VSCommand cmd, DataSet ds, string schemaName, string procedureName, string dataConnectionName, VSConnection vsConn, string uniqueName);
            /// <summary>
            /// Delegate bound once to _ShowDataSetInGrid and reused for every call.
            /// </summary>
            private DataSetShower m_dataSetShower;

            public DataSetViewer() {
                // CreateControl creates the window handle now. Invoke needs a handle and runs the
                // call on the thread that created it, here the launching thread.
                CreateControl();
                m_dataSetShower = new DataSetShower(_ShowDataSetInGrid);
            }

            private void _ShowDataSetInGrid(VSCommand cmd, DataSet ds, string schemaName, string procedureName, string dataConnectionName, VSConnection vsConn, string uniqueName) {
                DebugLaunchHelpers.ShowResultsInDataGrid(cmd, ds, schemaName, procedureName, dataConnectionName, vsConn, uniqueName);
            }

            public void ShowDataSetInGrid(VSCommand cmd, DataSet ds, string schemaName, string procedureName, string dataConnectionName, VSConnection vsConn, string uniqueName) {
                // Control.Invoke blocks the caller until the grid display finishes. The argument
                // array must follow the delegate's parameter order.
                this.Invoke(m_dataSetShower, new object[] { cmd, ds, schemaName, procedureName, dataConnectionName, vsConn, uniqueName });
            }
        }

        private DataSetViewer m_dataSetViewer;
        /// <summary>
        /// Filled through an out argument by the options dialog and holds the command, the
        /// pre-script and post-script and the commit choice.
        /// </summary>
        private ProcedureOptions m_procedureOptions;
        private DebuggingSettings m_settings;

        /// <summary>
        /// Starts as the short "M&lt;host&gt;:&lt;port&gt;,L&lt;level&gt;" form and is replaced by
        /// the connection's own debug string when that one is not blank.
        /// </summary>
        private string m_debugInfo;

        /// <summary>
        /// Set once, under m_lock, by the first TaskCompleted call. run reads it to decide whether
        /// to execute or only release the stop event.
        /// </summary>
        private bool m_stopped;

        /// <summary>
        /// Runner connection from the pool. TaskCompleted returns it to the pool and clears the
        /// field.
        /// </summary>
        private DbConnection m_spConnection;
        /// <summary>
        /// Assigned null at launch. TaskCompleted null-checks it before any commit or rollback and
        /// nulls it afterwards.
        /// </summary>
        private DbTransaction m_spTransaction;

        /// <summary>
        /// Holds the two references taken at launch. TaskCompleted releases one and OnModeChange
        /// the other, and the field is cleared only when Release returns zero.
        /// </summary>
        private UnifiedDebugger m_debugger;
        private IDaemonManager m_daemonManager;
        /// <summary>
        /// Non-zero only while advised for debugger events. OnModeChange tears down only when it is
        /// non-zero and zeroes it on unadvise.
        /// </summary>
        private uint m_dwDebuggerEventsCookie;

        private DataSet m_dataSet;
        private string m_schemaName;
        private string m_procedureName;
        private string m_specificName;
        private ConnectionPool m_connectionPool;
        private DbCommand m_executingCommand;
        /// <summary>
        /// Named manual-reset event that stays signaled once set, releasing whatever waits on that
        /// name.
        /// </summary>
        private EventWaitHandle m_stopEvent;
        /// <summary>
        /// ObjectMap key in GUID "B" format for the client transaction. It is unregistered by
        /// OnModeChange, by the next launch or by the finalizer.
        /// </summary>
        private string m_transactionName;
        /// <summary>
        /// ObjectMap key in GUID "B" format for the pool. Only the finalizer unregisters it.
        /// </summary>
        private string m_connectionPoolName;
        private TaskExecuteRoutine m_task;
        /// <summary>
        /// Null when the debug environment service is missing or of another type. Every use checks
        /// for null.
        /// </summary>
        private DebugEnvironment m_environment;

        internal UnifiedDebugLaunch() {
            // TryGetService with an "as" cast leaves m_environment null rather than throwing when
            // the service is unavailable.
            m_environment = DebuggerPackage.s_Instance.TryGetService<IDebugEnvironment>() as DebugEnvironment;
        }
        ~UnifiedDebugLaunch() {
            // Drops the ObjectMap entries still owned. Each name is nulled, so it is unregistered
            // at most once.
            if (null != m_transactionName) {
                ObjectMap.UnregisterObject(m_transactionName);
                m_transactionName = null;
            }
            if (null != m_connectionPoolName) {
                ObjectMap.UnregisterObject(m_connectionPoolName);
                m_connectionPoolName = null;
            }
        }

        public void LaunchDebugger(VSProc vsProc, string procedureName, string procedureSchema, string specificName, string version) {
            // All exceptions inside the try are traced and shown through ReportException, so
            // callers never receive one.
            Trace trace = new Trace("UnifiedDebugLaunch.LaunchDebugger(VSProc, string, string, string, string)", traceDebugger, 1, fileName);
            VsaiDB2Trace.FncEntry(TraceComp.DEBUGUI);
            // The statics are set before the try, so even a launch that fails leaves them at this
            // routine.
            ProcedureName = procedureName;
            ProcedureSchema = procedureSchema;
            try {
                // Session manager configuration: its host, port and saved connection name decide
                // where the daemon is reached.
                IPersistSessionManagerConfiguration vspersistsmconfig = DebuggerPackage.s_Instance.GetService<IPersistSessionManagerConfiguration>();

                // Null and empty are treated alike. The procedure name itself is not checked.
                if (procedureSchema == null || procedureSchema == "")
                    throw new SchemaNameNotSpecifiedException();
                if (specificName == null || specificName == "")
                    throw new SpecificNameNotSpecifiedException();

                DebuggerPackage.StartWaitCursor();

                string vsconnstr = vsProc.VsConnectionInst.DataConn.ConnString;
                string invName = vsProc.VsConnectionInst.DataConn.InvariantName;

                string sessionManagerHost = vspersistsmconfig.DebugDaemonHost;
                ushort sessionManagerPort = vspersistsmconfig.Port;

                DBGMODE[] dbgMode = new DBGMODE[1];
                IVsDebugger vsDebugger = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                vsDebugger.GetMode(dbgMode);
                // The edit-and-continue bit is masked off, so only a plain Run or Break refuses
                // the launch.
                dbgMode[0] = dbgMode[0] & ~DBGMODE.DBGMODE_Enc;
                if (dbgMode[0] == DBGMODE.DBGMODE_Run ||
                    dbgMode[0] == DBGMODE.DBGMODE_Break) {
                    trace.text(0, "Debugger is running in mode " + dbgMode[0].ToString());
                    throw new DebuggerAlreadyRunningException();
                }

                // Every per-session field is reset. The old pool is disposed and the old
                // transaction name unregistered before new values are set.
                m_procedureOptions = null;
                m_settings = null;
                m_debugInfo = null;
                m_stopped = false;
                m_spConnection = null;
                m_spTransaction = null;
                m_daemonManager = null;
                m_dwDebuggerEventsCookie = 0;
                m_dataSet = null;
                m_schemaName = null;
                m_procedureName = null;
                m_specificName = null;

                if (null != m_connectionPool) {
                    m_connectionPool.Dispose();
                    m_connectionPool = null;
                }

                m_executingCommand = null;
                m_stopEvent = null;
                if (null != m_transactionName) {
                    ObjectMap.UnregisterObject(m_transactionName);
                    m_transactionName = null;
                }

                m_procedureName = procedureName;
                m_schemaName = procedureSchema;
                m_specificName = specificName;

                m_connectionPool = new ConnectionPool(vsconnstr, invName);

                // Case-sensitive textual replacements. Example: "Database=DB;User
                // ID=u;Server=h:50000;" for IBM.Data.DB2 becomes
                // "Database%3dDB%3User+ID%3du%3Server%3dh:50000%3:IBM.Data.DB2".
                monikConstr = vsconnstr;
                monikConstr = monikConstr.Replace("Database=", "Database%3d");
                monikConstr = monikConstr.Replace("User ID=", "User+ID%3d");
                monikConstr = monikConstr.Replace("Server=", "Server%3d");
                monikConstr = monikConstr.Replace(";;", ";");
                monikConstr = monikConstr.Replace(";", "%3");
                monikConstr = monikConstr + ":" + invName;

                // Created on the launching thread, which is the thread result sets are shown on.
                m_dataSetViewer = new DataSetViewer();

                string sspersistcs = vspersistsmconfig.ConnectionName;
                string dConnStr = null;
                string dDebugDaemonHost = null;
                ushort dDebuggerDaemonPort = 0;
                // Three sources in order of precedence: the host from the settings; else the host
                // inside the connection string of the saved connection name; else the host inside
                // the routine's own connection string. The port always comes from the
                // configuration.
                if (sessionManagerHost.Trim().Length > 0) // SM address set in Settings Dialog -- overrides everything
                {
                    dDebugDaemonHost = sessionManagerHost.Trim();
                    dDebuggerDaemonPort = sessionManagerPort;
                    //work with IPV4 addressing, otherwise the IPV6, will not get an cconnection.
                    try {
                        // The first IPv4 address replaces the typed name. If resolution fails, the
                        // name is kept as typed, and dConnStr stays null in this branch.
                        IPAddress[] ipaddresses = Dns.GetHostAddresses(dDebugDaemonHost);
                        for (int ipcount = 0; ipcount < ipaddresses.Length; ipcount++) {
                            if (ipaddresses[ipcount].AddressFamily == AddressFamily.InterNetwork) {
                                dDebugDaemonHost = ipaddresses[ipcount].ToString();
                                break;
                            }
                        }
                    } catch { }
                } else if (sspersistcs != null && sspersistcs.Trim().Length > 0) {
                    // The saved connection name is turned into a connection string, and
                    // getDebugDaemonHost takes and resolves its Server value.
                    dConnStr = DebugLaunchHelpers.ConnectionStringFromConnectionName(sspersistcs);
                    sessionManagerHost = UnifiedDebugLaunch.getDebugDaemonHost(dConnStr);
                    sessionManagerPort = vspersistsmconfig.Port;

                    dDebuggerDaemonPort = vspersistsmconfig.Port;
                    dDebugDaemonHost = sessionManagerHost;
                } else {
                    // Without any configured host or name, the routine's own connection string
                    // supplies both the host and the session manager connection string.
                    sessionManagerHost = UnifiedDebugLaunch.getDebugDaemonHost(vsconnstr);
                    sessionManagerPort = vspersistsmconfig.Port;

                    dDebuggerDaemonPort = vspersistsmconfig.Port;
                    dDebugDaemonHost = sessionManagerHost;
                    dConnStr = vsconnstr;
                }

                // Null means no host could be found, for example a connection string without
                // "Server=", and the launch fails with a localized message.
                if (dDebugDaemonHost == null) {
                    throw new Exception(CNLS.loadString("UNIFIEDDEBUGGER_SM_HOST_STANDALONE"));
                }

                //Work with PV4 only allow the IP addressing, could work with IPV6.
                try {
                    if (dDebugDaemonHost.Trim().Equals("127.0.0.1")) {
                        IPAddress[] ipaddresses = Dns.GetHostAddresses(Dns.GetHostName());
                        for (int ipcount = 0; ipcount < ipaddresses.Length; ipcount++) {
                            if (ipaddresses[ipcount].AddressFamily == AddressFamily.InterNetwork) {
                                dDebugDaemonHost = ipaddresses[ipcount].ToString();
                                break;
                            }
                        }
                    }
                } catch { }
                string vsConnXML = vsProc.VsConnectionInst.GetXml();
                vsConnXML = DebuggerPackage.CorrectConnectionStringInConnectionXml(vsConnXML);
                // The corrected connection XML, the session manager connection string (null when
                // the host came from the settings) and the daemon port go into the settings.
                m_settings = DebugLaunchHelpers.CreateDebuggingSettings(vsConnXML, "UnifiedDebugger", dConnStr,
                                                                dDebuggerDaemonPort, "Procedure");
                // Not null here: in the last two branches it equals dDebugDaemonHost, which was
                // checked above. A configured or derived host overrides the settings' host and
                // port.
                if (sessionManagerHost.Trim().Length > 0) {
                    m_settings.setDebuggerDaemonHost(sessionManagerHost);
                    m_settings.setDebuggerDaemonPort(sessionManagerPort);
                    // alternate field only used in ZLinux
                    m_settings.AlternateHost = sessionManagerHost;
                }

                // Process and managed thread IDs of the caller. They may be overwritten by
                // CrackDebugInfo and then go into the settings.
                UInt32 pid = (UInt32)Process.GetCurrentProcess().Id;
                UInt32 tid = (UInt32)Thread.CurrentThread.ManagedThreadId;
                UInt32 cid = 0;
                ushort traceLevel = m_settings.getTraceLevel();


                string clientId = "";

                // Always true because m_daemonManager was nulled in the reset, so each launch
                // creates a new daemon manager.
                if (m_daemonManager == null) {
                    m_daemonManager = DaemonManagerFactoryUD.CreateDaemonManager(ref m_settings);
                }

                {
                    // For a lookup-capable daemon manager the host must parse as an IP literal, or
                    // isSocketValid throws, and the resolved host, port and connection string are
                    // then pushed into the settings.
                    if (m_daemonManager is ILookupDaemonHost) {
                        bool retValue = isSocketValid(dDebugDaemonHost, dDebuggerDaemonPort);
                        if (!retValue)
                            return;
                        m_settings.setSessionManagerConnectionString(dConnStr);
                        m_settings.setDebuggerDaemonHost(dDebugDaemonHost);
                        m_settings.setDebuggerDaemonPort(dDebuggerDaemonPort);
                        m_settings.AlternateHost = dDebugDaemonHost;

                        m_settings.setDebuggerDaemonHost(dDebugDaemonHost);
                        m_settings.setDebuggerDaemonPort(dDebuggerDaemonPort);
                        (m_daemonManager as ILookupDaemonHost).TaskSet();
                    }
                }
                // Only arguments 0, 1 and 6 appear in the format. Example: host "h", port 4000 and
                // trace level 0 give "Mh:4000,L0".
                m_debugInfo = String.Format("M{0}:{1},L{6}", dDebugDaemonHost, dDebuggerDaemonPort, clientId,
                    pid, tid, cid, traceLevel);
                trace.text(0, "Initial debug info: " + m_debugInfo);

                // The exact invariant name selects the Informix pool; any other provider goes to
                // the DB2 pool. The value is in place only while the runner connection is created.
                if (invName.Equals("IBM.Data.Informix")) {
                    IfxConnPool.SetDebugInfo(m_debugInfo);
                } else {
                    DB2ConnPool.SetDebugInfo(m_debugInfo);
                }

                trace.text(0, "Getting runner connection.");
                m_spConnection = m_connectionPool.NewConnection();

                // Either provider type may report a longer debug string. When it is not blank it
                // replaces m_debugInfo and goes into the settings.
                if (m_spConnection is DB2Connection) {
                    string proxDebugInfo = "";
                    proxDebugInfo = ((DB2Connection)m_spConnection).InternalProperty2;
                    if (proxDebugInfo.Trim().Length > 0) {
                        m_debugInfo = proxDebugInfo;
                    }
                    trace.text(0, "Complete debug info: " + m_debugInfo);
                    m_settings.setDebugInfoString(m_debugInfo);
                } else if (m_spConnection is IfxConnection) {
                    string proxDebugInfo = "";
                    proxDebugInfo = ((IfxConnection)m_spConnection).InternalProperty2;
                    if (proxDebugInfo.Trim().Length > 0) {
                        m_debugInfo = proxDebugInfo;
                    }
                    trace.text(0, "Complete debug info: " + m_debugInfo);
                    m_settings.setDebugInfoString(m_debugInfo);
                }
                // The locals are passed by ref, so the host, port, client ID, IDs and trace level
                // used afterwards come from the final debug string.
                UnifiedDebugger.CrackDebugInfo(m_debugInfo, ref dDebugDaemonHost, ref dDebuggerDaemonPort, ref clientId, ref pid, ref tid, ref cid, ref traceLevel);

                // Cleared with an empty string and then null, right after the runner connection
                // exists. Errors are ignored so they cannot abort the launch.
                try {
                    if (invName.Equals("IBM.Data.Informix")) {
                        IfxConnPool.SetDebugInfo("");
                        IfxConnPool.SetDebugInfo(null);
                    } else {
                        DB2ConnPool.SetDebugInfo("");
                        DB2ConnPool.SetDebugInfo(null);
                    }
                } catch { }

                // Example: client ID "app" and pid 1200 give "app:1200".
                clientId = String.Format("{0}:{1}", clientId, pid);
                // Attached only for the options dialog. A null result fails the launch with
                // ConnectionNotFoundException.
                VSConnection vsConnection = m_connectionPool.AttachConnection(m_spConnection);
                m_spTransaction = null;
                if (null != vsConnection) {
                    m_procedureOptions = null;
                    // Null is passed as the version argument of the dialog. A false result ends
                    // the launch before any daemon or session starts.
                    bool ok = RunProcedureOptionsDialog(procedureName, procedureSchema, specificName, null, vsConnection);
                    m_connectionPool.DetachConnection();
                    vsConnection = null;
                    if (!ok) {
                        trace.text(0, "User canceled run options dialog");
                    } else {
                        m_settings.setRoutineName(procedureName);
                        m_settings.setRoutineSchema(ProcedureSchema);
                        if (version != null)
                            m_settings.setVersion(version);
                        // The pool is registered under a fresh GUID so the settings can carry it
                        // by name.
                        m_connectionPoolName = System.Guid.NewGuid().ToString("B");
                        ObjectMap.RegisterObject(m_connectionPoolName, m_connectionPool);
                        m_settings.setConnectionPoolName(m_connectionPoolName);
                        string stopEventName = m_settings.getStopEventName();
                        // Created unsignaled before the daemon manager starts, so the named event
                        // already exists for any waiter.
                        m_stopEvent = new EventWaitHandle(false, EventResetMode.ManualReset, stopEventName);
                        DebugLaunchHelpers.startDaemonManager(ref m_daemonManager, ref m_settings);
                        // Any output from the pre-script counts as failure, and the session is
                        // then not started.
                        if (RunScript(m_spConnection, m_procedureOptions.prescript)) {
                            m_settings.setProcessID(pid.ToString());
                            m_settings.setThreadID(tid.ToString());
                            m_settings.setConnectionID(cid.ToString());
                            m_settings.setClientID(clientId.ToString());
                            VsaiDB2Trace.FncData(TraceComp.DEBUGUI, 1, "Settings: " + m_settings.ToString());
                            VsaiDB2Trace.FncData(TraceComp.DEBUGUI, 2, "Session Maneger Connection String: " + dConnStr);

                            m_debugger = new UnifiedDebugger(m_settings, m_connectionPool);
                            // Two references: TaskCompleted releases one and OnModeChange the
                            // other.
                            m_debugger.AddRef();
                            m_debugger.AddRef();
                            DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStartingSession);
                            m_debugger.Initialize();
                            m_debugger.StartClientSession(clientId, dDebugDaemonHost, dDebuggerDaemonPort);
                            m_transactionName = System.Guid.NewGuid().ToString("B");
                            // The client transaction is published under a GUID name that the
                            // settings carry.
                            ObjectMap.RegisterObject(m_transactionName, m_debugger.ClientTransaction);
                            m_settings.setTransactionName(m_transactionName);
                            try {
                                // If the IDE launch throws, the client session is ended and both
                                // references are released before the rethrow reaches the outer
                                // handler.
                                StartDebugger(m_settings);
                            } catch (Exception x) {
                                VsaiDB2Trace.FncData(TraceComp.DEBUGUI, 3, "ERROR: " + x.Message);
                                DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingSession);
                                m_debugger.EndClientSession(clientId, dDebugDaemonHost, dDebuggerDaemonPort);
                                m_debugger.Release();
                                m_debugger.Release();
                                throw;
                            }
                            // Runs on this thread right after the IDE debugger accepted the
                            // launch.
                            run();
                        }
                    }
                } else {
                    trace.error(0, "connection == null", 0);
                    throw new ConnectionNotFoundException();
                }
            } catch (Exception e) {
                trace.error(0, e.ToString(), Marshal.GetHRForException(e));
                DebuggerPackage.s_Instance.ReportException(e, ResourceIDs.StepIntoExceptionCaption);
            }
            trace.exit(0, 0);
        }

        public static bool isSocketValid(string sHost, ushort sPort) {
            try {
                // Returns true when the host parses as an IP literal; otherwise an exception
                // leaves the method. The port only appears in the error text.
                IPAddress ipadd = IPAddress.Parse(sHost);
            } catch (System.Net.Sockets.SocketException se)
            {
                string strErr = CNLS.loadString("DB2VDBGC_ERROR_COMMUNICATING_WITH_SM");
                strErr = String.Format(strErr, sHost, sPort);
                strErr = strErr + "\r\n\r\n" + se.Message;
                throw new Exception(strErr);
            }
            return true;
        }

        public static string getDebugDaemonHost(string sessionManagerConnectionString) {
            string host = null;
            // Case-sensitive search for "Server=". Example: "Database=DB;Server=h:50000;UID=u"
            // gives "h"; without a port the text is cut at ';', and with neither the rest of the
            // string is kept.
            int idx = sessionManagerConnectionString.IndexOf("Server=");
            if (idx > -1) {
                host = sessionManagerConnectionString.Substring(idx + 7);
                idx = host.IndexOf(":");
                if (idx < 0)
                    idx = host.IndexOf(";");
                if (idx > -1)
                    host = host.Substring(0, idx);
            }
            if (host != null) {
                // The first IPv4 address replaces the name; with none, the name stays. DNS errors
                // are not caught here. Without "Server=" the result is null and no lookup happens.
                IPAddress[] ipaddresses = Dns.GetHostAddresses(host);
                for (idx = 0; idx < ipaddresses.Length; idx++) {
                    if (ipaddresses[idx].AddressFamily == AddressFamily.InterNetwork) {
                        host = ipaddresses[idx].ToString();
                        break;
                    }
                }
            }
            return host;
        }

        private void CheckSessionManagerSupport(VSConnection m_connection) {
            // A null connection passes. A connection without the session manager feature throws
            // SessionManagerNotSupportedException.
            if (m_connection != null) {
                if (!m_connection.ListOfFeatures.IsFeatureSupported(ProviderFeature.DEBUGGER_SESSION_MGR)) {
                    throw new SessionManagerNotSupportedException();
                }
            }
        }

        /// <summary>
        /// The command is visible and enabled only in design mode, when the connection supports the
        /// unified debugger, and when the routine qualifies. "SQL" is matched case-sensitively and
        /// "SPL" case-insensitively. An empty DEBUG_MODE falls back to DEBUG_MODE_EXT, and when a
        /// mode node is present, eligibility becomes whether the mode maps to Allow.
        /// </summary>
        public void QueryStatusDebug(VSProc vsProc, string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled) {
            VsaiDB2Trace.FncEntry(TraceComp.DEBUGUI);
            visible = enabled = true;
            EnvDTE.DTE pDTE = (EnvDTE.DTE)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(EnvDTE.DTE));
            bool isDbg = (pDTE.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode);
            bool imvcvEligible = false;
            bool SMsupported = false;

            // A null connection counts as unsupported, and the command is then hidden and
            // disabled.
            SMsupported = (vsProc.VsConnectionInst != null) ? vsProc.VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Unified_Debugger) : false;

            if (!isDbg)
                if (SMsupported) {
                    string procedure;
                    if (vsProc.SupportsSpecificName()) {
                        procedure = specificName;
                    } else {
                        procedure = procedureName;
                    }
                    Model modeletor = Model.createMaster();
                    String dStr = modeletor.GetVSServerObject(vsProc, procedureSchema, procedure);
                    VsaiDB2Trace.FncData(TraceComp.DEBUGUI, 1, dStr);
                    string[] split = procedureSchema.Split(new char[] { '.' });
                    procedureSchema = split[0];
                    // Eligibility starts true, so an empty or missing object description, or one
                    // without a LANGUAGE node, leaves the routine eligible.
                    imvcvEligible = true;
                    if (dStr != null && dStr.Length > 0) {
                        XmlDocument xdoc = new XmlDocument();
                        // Malformed XML throws from LoadXml, and the exception leaves this method.
                        xdoc.LoadXml(dStr);
                        XmlNode lanNode = xdoc.SelectSingleNode("/SP/LANGUAGE");
                        if (lanNode != null) {
                            String language = lanNode.InnerText.Trim();
                            imvcvEligible = ("SQL".Equals(language));
                            if (!imvcvEligible) {
                                imvcvEligible = ("SPL".Equals(language.ToUpperInvariant().Trim()));
                            }
                        }
                        XmlNode dbgModeNode = xdoc.SelectSingleNode("/SP/DEBUG_MODE");
                        if (dbgModeNode != null) {
                            StoredProcedure sp = new StoredProcedure();
                            string dbgModeStr = dbgModeNode.InnerText.Trim();
                            if ((dbgModeStr == null) || (dbgModeStr.Trim().Length == 0)) {
                                dbgModeNode = xdoc.SelectSingleNode("/SP/DEBUG_MODE_EXT");
                                if (dbgModeNode != null) {
                                    dbgModeStr = dbgModeNode.InnerText.Trim();
                                }
                            }
                            imvcvEligible = (sp.getDebugMode(dbgModeStr) == RoutineCore.DebugModeOptions.ALLOW);
                        }
                    }
                }

            if ((!isDbg) && (SMsupported != false) && (imvcvEligible == true))
                visible = true;
            else
                visible = false;


            // The nested tests make enabled always equal to visible.
            if (visible) {
                if (imvcvEligible) {
                    enabled = true;
                } else
                    enabled = false;
            } else
                enabled = false;
        }

        public void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled) {
            visible = enabled = true;
            EnvDTE.DTE pDTE = (EnvDTE.DTE)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(EnvDTE.DTE));
            bool isDbg = (pDTE.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode);
            bool imvcvEligible = false;
            bool SMsupported = false;

            // Without a routine object only the IDE mode counts: visible and enabled are true
            // exactly in design mode.
            if (!isDbg) {
                SMsupported = true;
                imvcvEligible = true;
            }

            if ((!isDbg) && (SMsupported != false) && (imvcvEligible == true))
                visible = enabled = true;
            else
                visible = enabled = false;
        }

        private bool RunProcedureOptionsDialog(
          String procedureName,
          String schemaName,
          String uniqueName,
          String version,
          VSConnection spConnection
          ) {
            Trace trace = new Trace("UnifiedDebugLaunch.RunProcedureOptionsDialog(string, string)", traceDebugger, 3, fileName);
            // The out argument assigns m_procedureOptions on every call, whatever the dialog
            // returns.
            bool ok = DebugLaunchHelpers.RunProcedureOptionsDialog(spConnection, procedureName, schemaName, uniqueName, version, out m_procedureOptions);
            trace.exit(0, ok ? 1 : 0);
            return ok;
        }
#region StartDebugger
        private void StartDebugger(DebuggingSettings settings) {
            // Steps in order: start the package session, find IVsDebugger, load the tools
            // assembly, create the virtual project, build the launch block, advise for events,
            // queue the mode-change task, mark the state Debugging, launch, free, and throw if the
            // launch failed.
            Trace trace = new Trace("UnifiedDebugLaunch.StartDebugger(DebuggingSettings)", traceDebugger, 3, fileName);
            try {
                DebuggerPackage.s_Instance.session.StartSession(settings);
                IVsDebugger debugger = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                if (null == debugger) {
                    trace.error(0, "DebuggerPackage.s_Instance.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsDebugger)) failed", 0);
                    throw new NullReferenceException();
                }

                // LoadFile throws when the file is missing, and the failure is rethrown before any
                // memory is allocated.
                Assembly.LoadFile(Path.Combine(VSHelperFncs.GetToolsInstallPath(), "db2vdbg91.dll"));

                DebuggerPackage.s_Instance.CreateVirtualProject();

                // The launch block is a VsDebugTargetInfo, zeroed first and then filled field by
                // field: size, remote machine, launch operation one, registered name, the engine's
                // class id, settings BSTR, program-name BSTR, current dir, environment, port
                // supplier's id (sixteen zero bytes), port name, options, the launch flags 512, the
                // three standard handles, the id count, the id list and stdout-to-output. A field
                // before a pointer takes a pointer's size, so the layout follows the process's
                // pointer size (100 bytes in a 32-bit process).
                int sizeof_VS_DEBUG_EXEINGINFO1 = Marshal.SizeOf(typeof(VsDebugTargetInfo));

                // Every byte is zeroed first, because the int fields written into pointer-sized
                // slots leave the upper four bytes of each slot untouched in a 64-bit process.
                IntPtr prgProgram = Marshal.AllocCoTaskMem(sizeof_VS_DEBUG_EXEINGINFO1);
                long ptrToznull = prgProgram.ToInt64();
                for (long ii = ptrToznull; ii < ptrToznull + sizeof_VS_DEBUG_EXEINGINFO1; ++ii)
                    Marshal.WriteByte(new IntPtr(ii), 0);
                Marshal.WriteInt32(new IntPtr(ptrToznull), sizeof_VS_DEBUG_EXEINGINFO1);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteInt32(new IntPtr(ptrToznull), 1);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                byte[] guid = new Guid("6eaefbd5-888f-44d9-9197-8ba86a3a9482").ToByteArray();
                for (int ii = 0; ii < guid.Length; ii++) {
                    Marshal.WriteByte(new IntPtr(ptrToznull), guid[ii]);
                    ++ptrToznull;
                }

                // This method owns both BSTRs and frees them after LaunchDebugTargets returns.
                IntPtr xmlSettings = Marshal.StringToBSTR(settings.asXML());
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), xmlSettings);
                ptrToznull += IntPtr.Size;
                string routineNameAndSchema = settings.getRoutineNameAndSchema();
                IntPtr programName = Marshal.StringToBSTR(routineNameAndSchema);
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), programName);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                for (int i = 0; i < ((4 * 4)); i++) {
                    Marshal.WriteByte(new IntPtr(ptrToznull), 0);
                    ++ptrToznull;
                }

                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteInt32(new IntPtr(ptrToznull), 512);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteInt32(new IntPtr(ptrToznull), IntPtr.Zero.ToInt32());
                ptrToznull += IntPtr.Size;
                Marshal.WriteIntPtr(new IntPtr(ptrToznull), IntPtr.Zero);
                ptrToznull += IntPtr.Size;
                Marshal.WriteInt32(new IntPtr(ptrToznull), IntPtr.Zero.ToInt32());
                ptrToznull += IntPtr.Size;

                // allows us to connect to the UnifiedDebugger
                AdviseDebugEvents(debugger);

                // The mode-change task is queued only when the task manager service is available.
                ITaskManager taskManager =
                  DebuggerPackage.s_Instance.GetService<ITaskManager>();
                if (null != taskManager)
                    taskManager.AddTask(new DebugModeChangeTask(ResourceIDs.StartingDebugger, DBGMODE.DBGMODE_Break));

                // The state is marked Debugging before the launch and set back to Design only if
                // the launch fails.
                if (null != m_environment)
                    m_environment.ChangeDebugState(DebugState.Debugging);

                int hr = debugger.LaunchDebugTargets(1, prgProgram);

                if (ErrorHandler.Failed(hr))
                    if (null != m_environment)
                        m_environment.ChangeDebugState(DebugState.Design);

                // The block and the strings must stay valid during LaunchDebugTargets, so they are
                // freed only after it returns, whether or not it succeeded.
                if (prgProgram != IntPtr.Zero) {
                    Marshal.FreeCoTaskMem(prgProgram);
                    prgProgram = IntPtr.Zero;
                }
                if (xmlSettings != IntPtr.Zero) {
                    Marshal.FreeBSTR(xmlSettings);
                    xmlSettings = IntPtr.Zero;
                }
                if (programName != IntPtr.Zero) {
                    Marshal.FreeBSTR(programName);
                    programName = IntPtr.Zero;
                }
                // The failure becomes an exception only after the memory has been freed.
                if (ErrorHandler.Failed(hr)) {
                    trace.error(0, "debugger.LaunchDebugTargets failed", hr);
                    throw Marshal.GetExceptionForHR(hr);
                }
            } catch (Exception x) {
                trace.error(0, x.ToString(), 0);
                // Traced and rethrown, so LaunchDebugger's handler ends the client session and
                // releases both references.
                throw x;
            } finally {
                trace.exit(0, 0);
            }
        }
#endregion
        private bool RunScript(DbConnection connection, string script) {
            Trace trace = new Trace("UnifiedDebug.RunScript(VSConnection, string)", traceDebugger, 3, fileName);
            bool rc = true;
            try {
                // A null connection throws ArgumentNullException, which this method does not
                // catch.
                if (connection == null) {
                    trace.error(0, "connection == null", 0);
                    throw new ArgumentNullException("connection");
                }
                // A null or empty script runs nothing and counts as success.
                if ((script != null) && (script.Length > 0)) {
                    VSConnection vsConnection = m_connectionPool.AttachConnection(connection);
                    if (vsConnection == null) {
                        trace.error(0, "vsConnection == null", 0);
                        throw new NoConnectionAvailableException();
                    }

                    // Only the procedures provider is kept, and the connection is detached before
                    // the script runs through it.
                    VSProc vsProc = vsConnection.ProceduresFolderProvider;
                    m_connectionPool.DetachConnection();
                    vsConnection = null;

                    string output = vsProc.ExecuteScript(script);
                    // Success means ExecuteScript returned null. Any string, even an empty one,
                    // counts as failure.
                    rc = (null == output);
                }
            } finally {
                trace.exit(0, rc ? 1 : 0);
            }
            return rc;
        }

        /// <summary>
        /// To store the results of executing the stored procedure for use later when the stored
        /// procedure has completed.
        /// </summary>
        /// <param name="dataSet">
        /// The DataSet object to store
        /// </param>
        internal void SetDataSet(DataSet dataSet) {
            Trace trace = new Trace("UnifiedDebugLaunch.SetDataSet(DataSet)", traceDebugger, 3, fileName);
            // Locked because the task callbacks and the UI thread use the same lock for the shared
            // fields.
            lock (m_lock) {
                trace.text(0, "locked this");
                m_dataSet = dataSet;
            }
            trace.exit(0, 0);
        }

        /// <summary>
        /// Configure the debug environment so that we receive debug events.
        /// </summary>
        /// <param name="debugger">
        /// The debugger to subscribe to.
        /// </param>
        internal int AdviseDebugEvents(IVsDebugger debugger) {
            Trace trace = new Trace("UnifiedDebugLaunch.AdviseDebugEvents", traceDebugger, 3, fileName);
            int hr = VSConstants.S_OK;
            // A null debugger gives E_POINTER and leaves the cookie alone. Otherwise the cookie
            // comes back through the out argument.
            if (null == debugger) {
                hr = VSConstants.E_POINTER;
            } else {
                hr = debugger.AdviseDebuggerEvents(this, out m_dwDebuggerEventsCookie);
            }
            trace.exit(0, hr);
            return hr;
        }

        /// <summary>
        /// If connection stays open after procedure complete, show procedure results in a data folder.
        /// </summary>
        /// <param name="ds"></param>
        private void ShowResultsInDataGrid(DataSet ds) {
            Trace trace = new Trace("UnifiedDebugLaunch.ShowResultsInDataGrid()", traceDebugger, 3, fileName);
            VSCommand command = null;
            string schemaName, procedureName, dataConnectionName;
            schemaName = procedureName = dataConnectionName = null;
            VSConnection vsConn = null;
            string specificName;

            try {
                // The shared fields are copied and the runner connection attached under m_lock,
                // and the grid call is made outside the lock. The finally block detaches even when
                // the display throws.
                lock (m_lock) {
                    command = m_procedureOptions.command;
                    schemaName = m_schemaName;
                    procedureName = m_procedureName;
                    vsConn = m_connectionPool.AttachConnection(m_spConnection);
                    if (vsConn == null) {
                        trace.error(0, "vsConn == null", 0);
                        throw new NoConnectionAvailableException();
                    }
                    specificName = m_specificName;
                }

                dataConnectionName = vsConn.DataConn.Name;
                // Blocks the task thread until the grid has been shown on the viewer's thread.
                m_dataSetViewer.ShowDataSetInGrid(command, ds, schemaName, procedureName,
                                                dataConnectionName, vsConn, specificName);
            } finally {
                if (vsConn != null) {
                    m_connectionPool.DetachConnection();
                    vsConn = null;
                }
            }
            trace.exit(0, 0);
        }

        /// <summary>
        /// The entry point for receiving debug event information about debug mode changes.
        /// </summary>
        /// <param name="dbgmodeNew">
        /// The new debugging mode.
        /// </param>
        public int OnModeChange(DBGMODE dbgmodeNew) {
            Trace trace = new Trace("UnifiedDebugLaunch.OnModeChange(DBGMODE)", traceDebugger, 3, fileName);
            // The edit-and-continue bit is masked off, so Design plus that bit still triggers the
            // teardown.
            trace.text(0, "Debug mode changed to " + (dbgmodeNew & ~DBGMODE.DBGMODE_Enc).ToString());
            int rc = VSConstants.S_OK;
            try {
                // rc is still S_OK here, so the test rests on the cookie and the mode. Zeroing the
                // cookie below makes the teardown run once.
                if (ErrorHandler.Succeeded(rc) &&
                    m_dwDebuggerEventsCookie != 0 &&
                    (dbgmodeNew & ~DBGMODE.DBGMODE_Enc) == DBGMODE.DBGMODE_Design
                   ) {
                    trace.text(0, "Debug mode completed");

                    if (null != m_environment)
                        m_environment.ChangeDebugState(DebugState.Design);

                    // Only the DB2 pool's debug info is cleared here.
                    DB2ConnPool.SetDebugInfo("");

                    if (0 != m_dwDebuggerEventsCookie) {
                        IVsDebugger debugger = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                        if (null == debugger) {
                            rc = VSConstants.E_FAIL;
                        } else {
                            rc = debugger.UnadviseDebuggerEvents(m_dwDebuggerEventsCookie);
                            m_dwDebuggerEventsCookie = 0;
                        }
                    }

                    if (m_debugger != null) {
                        // The stop event is set before the client session ends, so a waiter is
                        // released even if EndClientSession throws.
                        if (m_stopEvent != null) {
                            m_stopEvent.Set();
                        }

                        try {
                            string sessionManHost = m_settings.getDebuggerDaemonHost();
                            int sessionManPort = m_settings.getDebuggerDaemonPort();
                            string clientId = m_settings.getClientID();
                            trace.text(0, "Ending client session");
                            DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingSession);
                            // Host, port and client ID come from the settings stored at launch.
                            // Failures are only traced, so the later steps still run.
                            m_debugger.EndClientSession(clientId, sessionManHost, sessionManPort);
                        } catch (Exception e) {
                            trace.error(0, e.ToString(), 0);
                        }
                    } else {
                        trace.text(0, "m_debugger == null; can not end client session");
                    }

                    if (m_debugger != null) {
                        trace.text(0, "Releasing debugger");
                        // This Release pairs with one of the two AddRef calls made at launch.
                        if (m_debugger.Release() == 0) {
                            m_debugger = null;
                        }
                    }
                    {
                        try {
                            if (m_daemonManager != null) {
                                trace.text(0, "Stopping daemon manager.");
                                // A failure to stop the daemon manager is only traced.
                                DebugLaunchHelpers.stopDaemonManager(ref m_daemonManager);
                            }
                        } catch (Exception e) {
                            trace.error(0, e.ToString(), 0);
                        }
                    }
                    DebuggerPackage.SetStatusBarText(ResourceIDs.StatusNotRunning);

                    // Under m_lock so the task callbacks never see a half-cleared task or
                    // transaction name. The listener removal error is traced and the field is
                    // cleared anyway.
                    lock (m_lock) {
                        trace.text(0, "Notifying, unlistening and destroying task");
                        try {
                            if (null != m_task)
                                m_task.RemoveListener(this);
                        } catch (Exception e) {
                            trace.error(0, e.ToString(), Marshal.GetHRForException(e));
                        }
                        m_task = null;
                        if (m_transactionName != null) {
                            ObjectMap.UnregisterObject(m_transactionName);
                            m_transactionName = null;
                        }
                        DebuggerPackage.s_Instance.session.EndSession();
                    }
                }
            } catch (Exception x) {
                rc = Marshal.GetHRForException(x);
                trace.error(0, x.ToString(), rc);
            } finally {
                trace.exit(0, rc);
            }
            return rc;
        }

        public void run() {
            Trace trace = new Trace("DB2DebugLaunch.run()", traceDebugger, 2, fileName);
            try {
                bool stopped = false;
                // Read under m_lock because TaskCompleted sets it on the task thread.
                lock (m_lock) {
                    stopped = m_stopped;
                }
                if (stopped) {
                    trace.text(0, "thread stopped before procedure run");
                    // The task already finished, so nothing is executed; setting the event only
                    // releases the waiter.
                    m_stopEvent.Set();
                } else {
                    trace.text(0, "setting DebugOn = true");
                    VSConnection vsConnection = m_connectionPool.AttachConnection(m_spConnection);
                    if (vsConnection == null) {
                        trace.error(0, "vsConnection == null", 0);
                        throw new NoConnectionAvailableException();
                    }

                    // DebugOn is set on the runner connection's wrapper before the routine runs on
                    // it.
                    vsConnection.DebugOn = true;
                    m_connectionPool.DetachConnection();
                    vsConnection = null;
                    trace.text(0, "starting ExecuteCommandDebug");
                    ExecuteCommandDebug();
                }
            } catch (Exception x) {
                trace.error(0, x.ToString(), 0);
                // Any failure is written to the debug output and the stop event is set, so a
                // waiter is not left blocked. Errors in that step are only traced.
                try {
                    DebuggerPackage.s_Instance.WriteDebugMessage(x.Message + Environment.NewLine);
                    m_stopEvent.Set();
                } catch (Exception x1) {
                    trace.error(1, x1.ToString(), 0);
                }
            } finally {
                trace.exit(0, 0);
            }
        }

        /// <summary>
        /// Run the procedure as an asynchronous task on the runner connection.
        /// </summary>
        private void ExecuteCommandDebug() {
            Trace trace = new Trace("DB2DebugLaunch.ExecuteCommandDebug()", traceDebugger, 2, fileName);
            try {
                string name;
                VSCommand command;
                TaskServerDataAccess taskServerDataAccess;
                TaskManager taskManager;

                DebuggerPackage.SetStatusBarText(ResourceIDs.StatusRunningSession);

                name = m_settings.getRoutineNameAndSchema();

                command = m_procedureOptions.command;
                // The dialog's command is bound to the runner connection. A CommandTimeout of 0
                // means no time limit, so the call can stay stopped at a breakpoint.
                command.DbCommandInst.Connection = m_spConnection;
                command.DbCommandInst.Transaction = m_spTransaction;
                command.DbCommandInst.CommandTimeout = 0;
                taskServerDataAccess = new TaskServerDataAccess();
                taskManager = null;
                // taskServerDataAccess was just created, so it is never null and a task manager is
                // always created.
                if (taskServerDataAccess != null) {
                    trace.text(0, "Creating task manager");
                    taskManager = TaskManager.createTaskManager();
                } else
                    trace.text(0, "dataAccessServer == null");

                // The routine task is created with VSTransactionOption.None.
                RuntimeSettingsRoutine routineTasksSettings = new RuntimeSettingsRoutine(null, null, m_procedureOptions.command, VSTransactionOption.None);
                VSConnection vsConnection = m_connectionPool.AttachConnection(m_spConnection);
                if (vsConnection == null) {
                    trace.error(0, "vsConnection == null", 0);
                    throw new NoConnectionAvailableException();
                }
                // we'll need to set the current routine version for the debugger to get both the src and the version.
                if (m_settings.hasVersion()) {
                    string cVersion = m_settings.getVersion();
                    SetCurrentRoutineVersion(vsConnection, m_spTransaction, cVersion);
                }
                // The connection is attached only to set the version and create the task, then
                // detached.
                m_task = taskServerDataAccess.createTaskExecuteProcedure(routineTasksSettings, taskManager, vsConnection, true);
                m_connectionPool.DetachConnection();
                vsConnection = null;
                m_task.SetTaskTitle(name);
                if (m_task != null) {
                    trace.text(0, "starting task.RunSync");
                    try {
                        // The listener is added before RunAsync, so even a task that ends at once
                        // reports its completion here.
                        m_task.AddListener(this);
                        lock (m_lock) {
                            // Set under m_lock because TaskCompleted clears it on another thread.
                            m_executingCommand = m_procedureOptions.command.DbCommandInst;
                        }
                        m_task.RunAsync();
                    } catch (Exception e) {
                        trace.error(0, e.ToString(), 0);
                        throw e;
                    }

                    trace.text(0, "completed task.RunSync");
                }
            } finally {
                trace.exit(0, 0);
            }
        }

        /// <summary>
        /// A task has been added to the Task Manager.
        /// </summary>
        /// <param name="sender">
        /// The Task Manager adding the task.
        /// </param>
        /// <param name="eventData">
        /// The data about the task added.
        /// </param>
        /// <returns>
        /// True if the listener is able to accept more tasks, false otherwise.
        /// </returns>
        public override bool TaskAdded(object sender, AddRemoveTaskEventArgs eventData) {
            Trace trace = new Trace("UnifiedDebuggerLaunch.TaskAdded", traceDebugger, 10, fileName);
            // Only traces; the result comes from the base TaskAdded.
            bool ok = base.TaskAdded(sender, eventData);
            trace.exit(0, ok ? 1 : 0);
            return ok;
        }

        /// <summary>
        /// A task has been completed so clean up.
        /// </summary>
        /// <param name="sender">
        /// The Task Manager completing the task.
        /// </param>
        /// <param name="eventData">
        /// The data about the task completed.
        /// </param>
        public override bool TaskCompleted(object sender, TaskCompletedEventArgs eventData) {
            Trace trace = new Trace("UnifiedDebugLaunch.TaskCompleted(object, TaskCompletedEventArgs)", traceDebugger, 2, fileName);

            if (sender is IBM.Data.Tools.Task.Common.Task) {
                string str = ((IBM.Data.Tools.Task.Common.Task)sender).GetTaskTitle();
                trace.text(0, (str != null ? str : "(null)"));
            }
            bool ok = false;
            // The whole body runs under m_lock. The m_stopped test-and-set lets only the first
            // completion clean up, and a repeated one returns false.
            lock (m_lock) {
                try {
                    bool stopped;
                    lock (m_lock) {
                        stopped = m_stopped;
                        if (!stopped) {
                            m_stopped = true;
                            m_executingCommand = null;
                        }
                    }
                    if (!stopped) {
                        try {
                            VSConnection vsConnection = m_connectionPool.AttachConnection(m_spConnection);
                            if (vsConnection != null) {
                                // Debugging is switched off before the post-script or rollback
                                // runs. Failures here are only traced.
                                vsConnection.DebugOn = false;
                                // we'll need to clear the current routine version so the procedure_source data is correct.
                                if (m_settings.hasVersion()) {
                                    SetCurrentRoutineVersion(vsConnection, m_spTransaction, "");
                                }
                                m_connectionPool.DetachConnection();
                                vsConnection = null;
                            } else {
                                trace.error(0, "vsConnection == null", 0);
                            }
                        } catch (Exception e) {
                            trace.error(0, e.ToString(), Marshal.GetHRForException(e));
                        }
                        // Only FAIL takes the error path; any other completion code runs the
                        // post-script and the commit-or-rollback choice.
                        if (eventData.CompletionCode == TaskCompletionCode.FAIL) {
                            trace.text(0, "Task failed");
                            if (m_spTransaction != null) {
                                // A rollback runs only when the connection is open and neither
                                // executing nor fetching. Example: Open|Fetching only logs and
                                // drops the reference.
                                if ((ConnectionState.Open & m_spTransaction.Connection.State) == ConnectionState.Open) {
                                    if ((ConnectionState.Executing & m_spTransaction.Connection.State) == 0 &&
                                      (ConnectionState.Fetching & m_spTransaction.Connection.State) == 0) {
                                        trace.text(0, "Rolling back transaction");
                                        m_spTransaction.Rollback();
                                    } else {
                                        trace.text(1, "transaction cannot be rolled back; connection is " + m_spTransaction.Connection.State.ToString());
                                    }
                                } else {
                                    trace.text(0, "transaction cannot be rolled back; connection is " + m_spTransaction.Connection.State.ToString());
                                }
                                m_spTransaction = null;
                            } else {
                                trace.text(0, "m_spTransaction == null; can not rollback");
                            }
                            DTE application = (DTE)Package.GetGlobalService(typeof(DTE));
                            EnvDTE.Debugger debugger = application.Debugger;
                            try {
                                // Stopping the IDE debugger without waiting for design mode leads
                                // to OnModeChange later. If Stop throws, the stop event is set
                                // instead.
                                debugger.Stop(false);
                            } catch (Exception e) {
                                trace.error(0, e.ToString(), Marshal.GetHRForException(e));
                                m_stopEvent.Set();
                            }
                        } else {
                            trace.text(0, "Running post script.");
                            // The post-script's result is ignored; the commit or rollback follows
                            // the dialog's choice whenever a transaction exists.
                            RunScript(m_spConnection, m_procedureOptions.postscript);
                            if (m_spTransaction != null) {
                                if (m_procedureOptions.commitAfterExecute) {
                                    trace.text(0, "Committing transaction");
                                    m_spTransaction.Commit();
                                } else {
                                    trace.text(0, "Rolling back transaction");
                                    m_spTransaction.Rollback();
                                }
                            }
                            m_spTransaction = null;
                        }
                        if (m_debugger != null) {
                            trace.text(0, "Releasing debugger");
                            // Releases the reference OnModeChange does not release.
                            if (m_debugger.Release() == 0) {
                                m_debugger = null;
                            }
                        }
                        if (m_spConnection != null) {
                            trace.text(0, "Returning runner connection.");
                            // The runner connection goes back to the pool and the field is nulled.
                            m_connectionPool.ReturnConnection(m_spConnection);
                            m_spConnection = null;
                        } else {
                            trace.text(0, "m_spConnection == null; can not return connection");
                        }
                        // The base listener is told only on the first completion, and its answer
                        // is the return value.
                        ok = base.TaskCompleted(sender, eventData);
                    }
                } catch (Exception e) {
                    trace.error(0, e.ToString(), Marshal.GetHRForException(e));
                }
            }
            trace.exit(0, ok ? 1 : 0);
            return ok;
        }

        /// <summary>
        /// The task manager is shutting down.
        /// </summary>
        /// <param name="taskManager">
        /// The Task Manager who is shutting down.
        /// </param>
        public override void TaskManagerShuttingDown(TaskManager taskManager) {
            Trace trace = new Trace("UnifiedDebuggerLaunch.TaskManagerShuttingDown", traceDebugger, 10, fileName);
            // Only traces and defers to the base listener.
            base.TaskManagerShuttingDown(taskManager);
            trace.exit(0, 0);
        }

        /// <summary>
        /// A task has added a message string to its message queue.
        /// </summary>
        /// <param name="sender">
        /// The Task adding the message.
        /// </param>
        /// <param name="eventData">
        /// The data about the message.
        /// </param>
        public override bool TaskMessageAdded(object sender, MessageEventArgs eventData) {
            Trace trace = new Trace("UnifiedDebuggerLaunch.TaskMessageAdded(object, MessageEventArgs)", traceDebugger, 2, fileName);
            string str = eventData.Message;
            trace.text(0, str);
            // Each task message is traced and copied to the debug output with a newline appended.
            DebugOutput.OutputDebugString(str + "\n");
            bool ok = base.TaskMessageAdded(sender, eventData);
            trace.exit(0, ok ? 1 : 0);
            return ok;
        }

        /// <summary>
        ///  A task has been removed from the Task Manager.
        /// </summary>
        /// <param name="sender">
        /// The Task Manager which is removing a task.
        /// </param>
        /// <param name="eventData">
        /// The data about the task being removed.
        /// </param>
        /// <returns>
        /// True if the listener is able to accept more tasks, false otherwise.
        /// </returns>
        public override bool TaskRemoved(object sender, AddRemoveTaskEventArgs eventData) {
            Trace trace = new Trace("UnifiedDebuggerLaunch.TaskRemoved", traceDebugger, 10, fileName);
            // Only traces; the result comes from the base TaskRemoved.
            bool ok = base.TaskRemoved(sender, eventData);
            trace.exit(0, ok ? 1 : 0);
            return ok;
        }

        /// <summary>
        /// A task is about to be removed from the Task Manager.
        /// </summary>
        /// <param name="taskManager">
        /// The Task Manager which is removing a task.
        /// </param>
        /// <param name="oldTask">
        /// The task being removed.
        /// </param>
        /// <returns>
        /// True if the listener can accept more tasks, false otherwise.
        /// </returns>
        public override bool TaskRemovePending(TaskManager taskManager, IBM.Data.Tools.Task.Common.Task oldTask) {
            Trace trace = new Trace("UnifiedDebuggerLaunch.TaskRemovePending", traceDebugger, 10, fileName);
            // Only traces; the result comes from the base TaskRemovePending.
            bool ok = base.TaskRemovePending(taskManager, oldTask);
            trace.exit(0, ok ? 1 : 0);
            return ok;
        }

        /// <summary>
        /// A task has placed a result set next to the message queue.
        /// </summary>
        /// <param name="sender">
        /// The Task adding the result set.
        /// </param>
        /// <param name="eventData">
        /// The data about the result set.
        /// </param>
        public override bool TaskResultSetAdded(object sender, ResultsetEventArgs eventData) {
            Trace trace = new Trace("UnifiedDebugLaunch.TaskResultSetAdded(object, ResultsetEventArgs)", traceDebugger, 2, fileName);
            bool ok = false;
            // This local is separate from the field of the same name, and the field is not changed
            // here. The grid is shown before the base listener is told.
            DataSet m_dataSet = eventData.Result;
            ShowResultsInDataGrid(m_dataSet);
            ok = base.TaskResultSetAdded(sender, eventData);
            trace.exit(0, ok ? 1 : 0);
            return ok;
        }

        private void SetCurrentRoutineVersion(VSConnection vsCon, DbTransaction transaction, string version) {
            // A null command from the provider means nothing runs. The command runs inside the
            // given transaction, and an empty version is what TaskCompleted passes to clear the
            // setting.
            VSCommand vsCommand = vsCon.ProceduresFolderProvider.GetSetCurrentRoutineVersion(version);
            if (vsCommand != null) {
                vsCommand.DbCommandInst.Transaction = transaction;
                vsCommand.ExecuteCommand();
            }
        }
    }
    }
