using System;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.DB2;
using IBM.Data.Tools;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.DriverPackage.Framework;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Connection;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Debugger.Unified.Client;

namespace IBM.Data.Tools.Debugger.Unified
{
	[ComVisible(false)]
    public class DebuggerSession : IVsDebuggerEvents
	{
        private const TraceWriter.TraceCategory c_TraceCategory = TraceWriter.TraceCategory.Debugger;

        private static readonly string FunctionNm = "DebuggerSession";

        private DebuggingSettings m_dbg;
        private UnifiedDebugger m_sp;
        private string m_RemoteDebugger;
        private ClientSession m_DebugTarget;
        private uint m_vsDebuggerCookie;
        private ConnectionPool m_pool;
        private EventWaitHandle m_sync;
        private string m_PoolObjectName;
        private string m_RemoteTransaction;
        private DebugEnvironment m_debugEnvironment;
        private object m_lock = new object();

        internal DebuggerSession()
        {
            m_debugEnvironment = DebuggerPackage.s_Instance.TryGetService<IDebugEnvironment>() as DebugEnvironment;
        }

        ~DebuggerSession()
        {
            if(m_PoolObjectName != null)
            {
                ObjectMap.UnregisterObject(m_PoolObjectName);
                m_PoolObjectName = null;
            }
            if(m_RemoteDebugger != null)
            {
                ObjectMap.UnregisterObject(m_RemoteDebugger);
                m_RemoteDebugger = null;
            }
        }

        public void BeginDebugSession (Provider.Common.VSProc proc, ConnectionMap cmap, uint debugMode, string filename,
                                        ushort daemonPort, EnvDTE.Project project, string hostIfProvided)
        {
            TraceScope handle = new TraceScope("BeginDebugSession", c_TraceCategory, 1, FunctionNm);
            try
            {
                DebuggerPackage.StartWaitCursor();

                DebuggerPackage.s_Instance.ShowServerExplorer();

                string connString   = null;
                string invariant    = null;

                // Assume all of the information is valid now, this could be
                // a problem if users have an open connection in Server Explorer,
                // and it'll have to be resolved later IF that becomes an issue
                connString = proc.VsConnectionInst.DataConn.ConnString;
                invariant = proc.VsConnectionInst.DataConn.InvariantName;

                // Cleanup from a previous run if we didn't terminate properly
                m_dbg				= null;
                m_DebugTarget       = null;
                m_vsDebuggerCookie	= 0;
                m_pool				= null;
                m_sync				= null;

                m_pool = new ConnectionPool(connString, invariant);

                // Create a debugging settings object from the XML string,
                // verifies that they are still OK as well.
                String combinedFile = ProcedureDesignerHelper.ResolveConnectionString(filename);

                m_dbg = ProcedureDesignerHelper.CreateDebuggingSettings(proc.VsConnectionInst.GetXml(), "N/A", combinedFile, daemonPort, "N/A");

                // Set our default host based upon what the user requested, or attempt to locate what we think
                // the user wants based upon the connection used.
                string host = null;
                if(hostIfProvided != null && hostIfProvided.Trim().Length > 0)
                {
                    // If the user has specified a debugger host, set it up here
                    host = hostIfProvided;
                    DebuggingSettings.DefaultDaemonHost = host;
                }
                else
                {
                    host = m_dbg.getDebuggerDaemonHost();
                }

                ushort port = m_dbg.getDebuggerDaemonPort();
                ushort traceLevel = m_dbg.getTraceLevel();

                // Connect to the server as soon as possible - so that we get the information that we need
                // back
                if(m_DebugTarget == null)
                {
                    m_DebugTarget = DaemonManagerFactory.Create(ref m_dbg);
                }

                if(m_DebugTarget is ClientDebugHost)
                {
                    if(hostIfProvided == null || hostIfProvided.Trim().Length == 0)
                    {
                        ((ClientDebugHost)m_DebugTarget).GetDaemonHostPort(out host, out port);
                    }

                    // Now the port & host information are collected, save it
                    m_dbg.setDebuggerDaemonHost(host);
                    if(daemonPort != 0)
                    {
                        port = daemonPort;
                    }
                    m_dbg.setDebuggerDaemonPort(port);
                }

                // Updated - now we can add these items to the string which gets
                // passed into the control process
                string dbgInfo = String.Format("{0}:{1}:{2}", host, port.ToString(), traceLevel.ToString());
                m_dbg.setDebugInfoString(dbgInfo);

                // Save a copy of this in the global map - do this here because
                // it may be possible to change it later
                m_PoolObjectName = Guid.NewGuid().ToString();
                ObjectMap.RegisterObject(m_PoolObjectName, m_pool);
                m_dbg.setConnectionPoolName(m_PoolObjectName);

                string stopEvName = m_dbg.getStopEventName();
                m_sync = new EventWaitHandle( false, EventResetMode.ManualReset, stopEvName );

                ProcedureDesignerHelper.StartDaemon(ref m_DebugTarget, ref m_dbg);

                // Create a new instance of the udebug object. Pass the Debuggingsetting from this method into
                // the UnifiedDebugger class.
                m_sp = new UnifiedDebugger(m_dbg, m_pool);

                m_RemoteDebugger = System.Guid.NewGuid().ToString();
                ObjectMap.RegisterObject(m_RemoteDebugger, m_sp);

                m_dbg.setDebuggerName(m_RemoteDebugger);

                m_sp.AddRef();

                m_sp.Initialize();

                // Now - create the transaction object, and store it in the global map
                m_RemoteTransaction = Guid.NewGuid().ToString();
                ObjectMap.RegisterObject(m_RemoteTransaction, m_sp.ClientTransaction);

                // Provide the transaction name to the debugger application - this is
                // also provided to the debugger DLL as it attaches
                m_dbg.setTransactionName(m_RemoteTransaction);

                // Now that we're prepared to launch the debugger
                try
                {
				   this.AttachSession(m_dbg, cmap, debugMode, project);
                }
                catch (Exception)
                {
                    //Release the debug object created ,if the launch fails.
                    m_sp.Release();
                    throw;
                }

            }
            catch (Exception e)
            {
                handle.TraceExit(0, e.ToString(), Marshal.GetHRForException(e));
                DebuggerPackage.s_Instance.ReportException(e, ResourceIDs.StepIntoExceptionCaption);
            }
            handle.TraceExit(0, 0);
        }


        /// <summary>
        /// This method actually begins a debug session, it takes care of any errors that occur after connection
        /// </summary>
        /// <param name="debugInfo">Settings of the debug session</param>
        /// <param name="cmap"> A map of connections created while nDB2 is identifying type objects</param>
        /// <param name="debugMode">Launch flags passed to the debugger</param>
        /// <param name="project">Project whose active configuration controls the launch</param>
        private void AttachSession(DebuggingSettings debugInfo, ConnectionMap cmap, uint debugMode, EnvDTE.Project project)
        {
            TraceScope handle = new TraceScope("AttachSession", c_TraceCategory, 3, FunctionNm, 0);
            try
            {
                try
                {
                    // The debugger needs to know the host/port that nDB2's agent is listening on, map that
                    // in this call, if it were to fail then control may be messed up forever ...
                    DebuggerPackage.s_Instance.session.StartSession(debugInfo, cmap);

                    IVsDebugger dbg = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                    if(dbg == null)
                    {
                        handle.TraceExit(0, "IVsDebugger service is not available", 0);
                        throw new NullReferenceException();
                    }

                    Assembly.LoadFile(Path.Combine(VSHelperFncs.GetToolsInstallPath(), "DebugEngine.dll"));

                    DebuggerPackage.s_Instance.CreateVirtualProject();

                    // Get the configuration associated with this project, it's necessary for us to know the
                    // user's intent
                    EnvDTE.Configuration ConfigMgr = project.ConfigurationManager.ActiveConfiguration;
                    bool aspDbg     = (bool)ConfigMgr.Properties.Item(DB2ProjectProp.AspDbg).Value;
                    bool aspxDbg    = (bool)ConfigMgr.Properties.Item(DB2ProjectProp.AspxDbg).Value;
                    bool sqlDbg     = (bool)ConfigMgr.Properties.Item(DB2ProjectProp.SQLDbg).Value;
                    bool nativeDbg  = (bool)ConfigMgr.Properties.Item(DB2ProjectProp.NativeDbg).Value;
                    bool remoteDbg  = (bool)ConfigMgr.Properties.Item(DB2ProjectProp.RemoteDbg).Value;

                    VSLangProj.prjStartAction startAction = (VSLangProj.prjStartAction) ConfigMgr.Properties.Item(DB2ProjectProp.StartAction).Value;
                    string		programArgs     = ConfigMgr.Properties.Item(DB2ProjectProp.LaunchArgs)    .Value as string;
                    object      startPage       = ConfigMgr.Properties.Item(DB2ProjectProp.StartPage).Value;
                    string		startExe        = ConfigMgr.Properties.Item(DB2ProjectProp.StartExe)      .Value as string;
                    string		startUrl        = ConfigMgr.Properties.Item(DB2ProjectProp.StartURL)      .Value as string;
                    bool        startBrowser    = (bool)ConfigMgr.Properties.Item(DB2ProjectProp.StartWithBrowser).Value;
                    string		workDir         = ConfigMgr.Properties.Item(DB2ProjectProp.StartWorkingDir).Value as string;
                    bool        vsHostDbg       = (bool)ConfigMgr.Properties.Item(DB2ProjectProp.VSHostDbg).Value;
                    string      buildPath       = ConfigMgr.Properties.Item(DB2ProjectProp.OutputPath).Value as string;
                    string		projDir         = project.Properties.Item(DB2ProjectProp.FullPath).Value as string;
                    string		assemblynm      = project.Properties.Item(DB2ProjectProp.AssemblyNm).Value as string;
                    object      debuggerApp     = project.Properties.Item(DB2ProjectProp.DebuggerApp).Value;

                    if(remoteDbg  == true) throw new RemoteDebugException();
                    if(vsHostDbg  == true) throw new VHostDebugException();

                    string startTarget = "";
                    switch(startAction)
                    {   // Look for the assembly or load it ...
                        case VSLangProj.prjStartAction.prjStartActionURL:
                        {
                            startTarget = startUrl;
                        }
                        break;
                        case VSLangProj.prjStartAction.prjStartActionNone:
                        break;
                        case VSLangProj.prjStartAction.prjStartActionProject:
                        {
                            startTarget = Path.Combine(Path.Combine(projDir, buildPath), assemblynm);
                        }
                        break;
                        case VSLangProj.prjStartAction.prjStartActionProgram:
                        {   // Custom program
                            startTarget = startExe;
                        }
                        break;
                        default:
                        break;
                    }

                    if(workDir == null || workDir.Length == 0)
                    {
                        workDir = Path.Combine(projDir, buildPath);
                    }

                    Guid db2Engine = new Guid("{00000000-0000-0000-0000-000000000000}");
                    // This will be a binary debugger, they all share a common GUID
                    Guid clsid = Microsoft.VisualStudio.VSConstants.CLSID_ComPlusOnlyDebugEngine;

                    System.Collections.Generic.List<Guid> clsidArray = new System.Collections.Generic.List<Guid>();
                    clsidArray.Add(clsid);
                    clsidArray.Add(db2Engine);

                    if(aspDbg     == true) throw new ScriptDebugException();
                    if(aspxDbg    == true) throw new ScriptDebugException();
                    if(nativeDbg  == true) throw new NativeDebugException();
                    if(sqlDbg     == true) throw new SqlServerDebugException();

                    Guid [] dbgArray = clsidArray.ToArray();
                    IntPtr debugEngines = IntPtr.Zero;

                    if(dbgArray.Length > 0)
                    {
                        int iSize = dbgArray[0].ToByteArray().Length;
                        debugEngines = Marshal.AllocHGlobal(dbgArray.Length * iSize);
                        int pDebugEngines = debugEngines.ToInt32();
                        for(int curr= 0; curr < dbgArray.Length; curr++)
                        {
                            byte [] bGuid = dbgArray[curr].ToByteArray();
                            for(int i = 0; i < bGuid.Length; i++)
                            {
                                Marshal.WriteByte((IntPtr)pDebugEngines, bGuid[i]);
                                ++pDebugEngines;
                            }
                        }
                    }

                    uint marshalSize = 124;
                    VsDebugTargetInfo2 vstarg = new VsDebugTargetInfo2();
                    vstarg.cbSize              = (uint)marshalSize;
                    vstarg.dlo                 = (uint) DEBUG_LAUNCH_OPERATION.DLO_CreateProcess;
                    vstarg.LaunchFlags         = debugMode;
                    vstarg.bstrRemoteMachine   = null;
                    vstarg.bstrExe             = startTarget;
                    vstarg.bstrArg             = programArgs;
                    vstarg.bstrCurDir          = workDir;
                    vstarg.bstrEnv             = null;
                    vstarg.guidLaunchDebugEngine = clsid;
                    vstarg.dwDebugEngineCount  = (uint)dbgArray.Length;
                    vstarg.pDebugEngines       = debugEngines;
                    vstarg.guidPortSupplier    = Guid.Empty;
                    vstarg.bstrPortName        = null;
                    vstarg.bstrOptions         = null;
                    vstarg.hStdInput           = 0;
                    vstarg.hStdOutput          = 0;
                    vstarg.hStdError           = 0;
                    vstarg.fSendToOutputWindow = 0;
                    vstarg.dwProcessId         = 0;
                    vstarg.pUnknown            = null;
                    vstarg.guidProcessLanguage = Guid.Empty;
                    vstarg.dwReserved          = 0;

                    AdviseEvents(dbg);

                    IntPtr vsall = Marshal.AllocHGlobal((int) marshalSize);
                    IntPtr ptrvs = vsall;
                    Marshal.StructureToPtr(vstarg, ptrvs, false);
                    IVsDebugger2 dbg2 = ((IVsDebugger2) dbg);

                    ITaskManager taskManager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
                    if(taskManager != null)
                    {
                        taskManager.AddTask(new DebugModeChangeTask(ResourceIDs.StartingDebugger, DBGMODE.DBGMODE_Break));
                    }
                    if(m_debugEnvironment != null)
                    {
                        m_debugEnvironment.OnDebugStateChanged(DebugState.Running);
                    }

                    // The way this call works is a little strange, you can do it
                    // synchronously or asychronously.  The mode is specified by
                    // the dlo member of VsDebugTargetInfo2.
                    int hr = dbg2.LaunchDebugTargets2(1, vsall);
                    if(Microsoft.VisualStudio.ErrorHandler.Failed(hr))
                    {
                        if(m_debugEnvironment != null) m_debugEnvironment.OnDebugStateChanged(DebugState.Stopped);
                    }

                    // Deallocate the UTS parameters ...
                    if(ptrvs != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(ptrvs, typeof(VsDebugTargetInfo2));
                        ptrvs = IntPtr.Zero;
                    }
                    if(vsall != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(vsall);
                        vsall = IntPtr.Zero;
                    }

                    // Okay, cleanup the debugEngines pointer
                    if(debugEngines != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(debugEngines);
                        debugEngines = IntPtr.Zero;
                    }

                    if(Microsoft.VisualStudio.ErrorHandler.Failed(hr))
                    {
                        handle.TraceExit(0, "LaunchDebugTargets2 failed", hr);
                        throw Marshal.GetExceptionForHR(hr);
                    }
                }
                catch(Exception Ex)
                {
                    // Try to kill any started VS process (may not be running)
                    try
                    {
                        EnvDTE._DTE dte = DebuggerPackage.s_Instance.GetService<EnvDTE._DTE>();
                        EnvDTE.Debugger db = dte.Debugger;

                        if (db.CurrentMode != EnvDTE.dbgDebugMode.dbgDesignMode)
                            db.TerminateAll();
                    }
                    catch(Exception)
                    {   // do nothing and rethrow the original exception Ex
                    }
                    handle.TraceExit(0, Ex.ToString(), 0);
                    throw Ex;
                }
            }
            finally
            {
                handle.TraceExit(0, 0);
            }
		}

		/// <summary>
		/// This method is called to advise the debugger of debugger modes within VStudio
		/// </summary>
		/// <param name="debugger">Debugger to advise</param>
		internal int AdviseEvents(IVsDebugger debugger)
		{
            TraceScope handle = new TraceScope("AdviseEvents", c_TraceCategory, 3, FunctionNm, 0);

			int hr=0;
			if(debugger==null)
			{
				hr = VSConstants.E_POINTER;
			}
			else
			{
				hr=debugger.AdviseDebuggerEvents( this, out  m_vsDebuggerCookie );
			}
			handle.TraceExit(0, hr);
			return hr;
		}// end of AdviseEvents

        /// <summary>This method is called to when there is a change in the Debugger Mode</summary>
        /// <param name="dbgmodeNew">The changed DBGMODE for the debugger.</param>
        /// <returns>S_OK if it succeeds, otherwise an error code.</returns>
        public int OnModeChange(DBGMODE dbgmodeNew)
        {
            TraceScope handle = new TraceScope("OnModeChange", c_TraceCategory, 3, "DebuggerSession.OnModeChange", 0);
			handle.TraceLine(0, "OnModeChange: " + ((DBGMODE)(dbgmodeNew & ~DBGMODE.DBGMODE_Enc)).ToString());

            int hr     = VSConstants.S_OK;
            try
            {
                try
                {
                    if(Microsoft.VisualStudio.ErrorHandler.Succeeded(hr))
                    {
                        // Only the change back to design mode ends the session
                        if(m_vsDebuggerCookie != 0 && (dbgmodeNew & ~DBGMODE.DBGMODE_Enc) == DBGMODE.DBGMODE_Design)
                        {
                            handle.TraceLine(0, "Debugging ended");
                            if(m_debugEnvironment != null)
                            {
                                m_debugEnvironment.OnDebugStateChanged(DebugState.Stopped);
                            }
                            DB2ConnPool.SetDebugInfo("");

                            if(m_vsDebuggerCookie != 0)
                            {   // Remove the cookie attached to the debugger interface
                                // since we're done looking at it
                                IVsDebugger debugger = DebuggerPackage.s_Instance.GetService<IVsDebugger>();
                                if(debugger == null)
                                {
                                    hr = VSConstants.E_FAIL;
                                }
                                else
                                {
                                    hr = debugger.UnadviseDebuggerEvents(m_vsDebuggerCookie);
                                    m_vsDebuggerCookie = 0;
                                }
                            }

                            if(m_sync != null)
                            {
                                handle.TraceLine(0, "Signalling stop event");
                                m_sync.Set();
                            }
                            else
                            {
                                handle.TraceLine(0, "No stop event");
                            }

                            if(m_sp != null)
                            {
                                try
                                {
                                    string host     = m_dbg.getDebuggerDaemonHost();
                                    int port        = m_dbg.getDebuggerDaemonPort();
                                    string clientID = m_dbg.getClientID();
                                    if(clientID != null)
                                    {
                                        handle.TraceLine(0, "Ending client session");
                                        DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingSession);
                                        // We could be blocking inside the binary debuggers internals, we just need to get them to dislodge.
                                        if(m_sync != null) m_sync.Set();
                                        m_sp.EndClientSession(clientID, host, port);
                                    }
                                    else
                                    {
                                        handle.TraceLine(0, "No client session");
                                    }
                                }
                                catch(Exception Ex)
                                {   // Tell the user that we couldn't remotely shutdown the app
                                    handle.TraceExit(0, Ex.ToString(), 0);
                                }
                            }
                            else
                            {
                                handle.TraceLine(0, "No debugger object");
                            }

                            if(m_sp != null)
                            {
                                handle.TraceLine(0, "Releasing debugger object");
                                if(m_sp.Release() == 0)
                                {
                                    m_sp = null;
                                }
                            }

                            try
                            {
                                if(m_DebugTarget != null)
                                {
                                    handle.TraceLine(0, "Stopping daemon");
                                    ProcedureDesignerHelper.StopDaemon(ref m_DebugTarget);
                                }
                            }
                            catch(Exception Ex)
                            {   // Ignore this one, the client object may already be released
                                handle.TraceExit(0, Ex.ToString(), 0);
                            }

                            DebuggerPackage.SetStatusBarText(ResourceIDs.StatusNotRunning);
                            lock(m_lock)
                            {
                                DebuggerPackage.s_Instance.session.EndSession();
                            }
                            DebuggerPackage.s_Instance.session.EndSession();
                        }
                    }
                }
                catch( Exception e )
                {
                    hr = Marshal.GetHRForException( e );
                    handle.TraceExit(0, e.ToString(), hr);
                }   // end catch
            }
            finally
            {
                handle.TraceExit(0, hr);
            }
            return hr;
        }// end of OnModeChange
	}
}
