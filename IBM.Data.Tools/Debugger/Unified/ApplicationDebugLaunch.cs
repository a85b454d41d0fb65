using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;


using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Debugger.Unified.Client;
using IBM.Data.Tools.Task.Common;

using Microsoft.VisualStudio.Shell.Interop;
using ErrorHandler = Microsoft.VisualStudio.ErrorHandler;
using EnvDTE;
using IBM.Data.Tools.Debugger.Unified;
using IDaemonManager = IBM.Data.Tools.db2psmd.IDaemonManager;

namespace IBM.Data.Tools.Debugger.Unified
{
	/// <summary>
	/// Launches an application project under the Visual Studio debugger with database debugging enabled.
	/// </summary>
	[ComVisible(false)]
	public class ApplicationDebugLaunch 
		: Microsoft.VisualStudio.Shell.Interop.IVsDebuggerEvents
	{
		#region Constants
		static private string fileName = "ApplicationDebugLaunch.cs";
		private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
		#endregion

		#region Fields
	
		/// <summary>
		/// Settings for this debugger instance.
		/// </summary>
		DebuggingSettings m_settings = null;

		/// <summary>
		/// Debugger instance.
		/// </summary>
		UnifiedDebugger	m_debugger = null;

		/// <summary>
		/// Registered name of the debugger instance, for accessing remotely
		/// </summary>
		string m_debuggerName = null;
		
		/// <summary>
		/// Some of the logic for managing the debug daemon is encapsulated in an IDaemonManager object
		/// </summary>
		IDaemonManager  m_daemonManager = null;

		/// <summary>
		/// Remember the debugger events cookie so we can unadvise in OnModeChange
		/// </summary>
		uint	m_dwDebuggerEventsCookie = 0;

		/// <summary>
		/// Connection pool to use with any connections that we create
		/// </summary>
		ConnectionPool m_connectionPool = null;

		/// <summary>
		/// IDaemonManager and/or ConnctionPool will monitor for this event that indicates that
		/// the user has stopped debugging
		/// </summary>
		EventWaitHandle m_stopEvent = null;

		/// <summary>
		/// Handle instances of serialized object names (registered names in the object map).
		/// </summary>
		String m_connectionPoolName = null;

		/// <summary>
		/// This is the name of the CORBA Transaction object that we pass to our DebugTcnv or
		/// DebugMonitor class so that the monitor can use it to query for status.
		/// </summary>
		string m_transactionName = null;

		/// <summary>
		/// Lock to insure session info is ended in a thread safe way.
		/// </summary>
		private object m_lock = new Object();

		#endregion

		/// <summary>
		/// Reference to Data Development global debug environment state variables
		/// </summary>
		DebugEnvironment m_environment;
		
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		internal ApplicationDebugLaunch()
		{
			// Get the debug environment object so we can set global debug state variables
			m_environment = DebuggerPackage.s_Instance.TryGetService<IDebugEnvironment>() as DebugEnvironment;
		}

		/// <summary>
		/// The finalizer removes the pool and debugger registrations from the object map if they
		/// are still set. The transaction registration is not removed here.
		/// </summary>
		~ApplicationDebugLaunch()
		{
			if ( m_connectionPoolName != null )
			{
				ObjectMap.UnregisterObject ( m_connectionPoolName );
				m_connectionPoolName = null;
			}
			if ( m_debuggerName != null )
			{
				ObjectMap.UnregisterObject ( m_debuggerName );
				m_debuggerName = null;
			}

		}
		#endregion
		
		#region	LaunchDebugger overloading
		
		public void LaunchDebugger(VSProc vsProc, ConnectionMap connectionMap, uint flags, String sessionManagerConnectionName, ushort sessionManagerPort, EnvDTE.Project project, String sessionManagerHost)
		{
			// Define a new trace object for this method.
			Trace trace = new Trace("ApplicationDebugLaunch.LaunchDebugger(VSProc, ConnectionMap, uint, ushort, EnvDTE.Project)",
				traceDebugger, 4, fileName);

			try
			{
				// Set wait cursor
				DebuggerPackage.StartWaitCursor();

				// Make sure the server explorer is visible
				DebuggerPackage.s_Instance.ShowServerExplorer();

				IBM.Data.Tools.BravoZa.DataConn dataConnection = vsProc.VsConnectionInst.DataConn;
				string providerInvariantName = dataConnection.InvariantName;
				String hostName = "";
				ushort sessionPort = 0;
				ushort traceLevel = 0;
				
				// Resetting the per-launch state lets one instance be launched again without
				// keeping references from an earlier session.
				m_settings = null;  
				m_daemonManager = null;
				m_dwDebuggerEventsCookie = 0;
				m_connectionPool = null;
				m_stopEvent = null;

				string connectionString = DebugLaunchHelpers.ConnectionStringFromConnectionName(sessionManagerConnectionName);

				// Create a connection pool
				m_connectionPool = new ConnectionPool(connectionString, providerInvariantName);


				// An explicit session manager host wins over the one derived from the connection
				// string. Here the first IPv4 address replaces the name, and a failed DNS lookup
				// leaves the trimmed name unchanged.
				if (sessionManagerHost != null && sessionManagerHost.Trim().Length > 0)
				{
					hostName = sessionManagerHost.Trim();
					try
					{
						System.Net.IPAddress[] addresses = System.Net.Dns.GetHostAddresses(hostName);
						for (int i = 0; i < addresses.Length; i++)
						{
							if (addresses[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
							{
								hostName = addresses[i].ToString();
								break;
							}
						}
					}
					catch
					{
					}
				}
				else
					hostName = UnifiedDebugLaunch.getDebugDaemonHost(connectionString);

				// A null host can only come from getDebugDaemonHost. An empty or whitespace host
				// passed in also ends up on this path.
				if (hostName == null)
					throw new Exception(CNLS.loadString("UNIFIEDDEBUGGER_SM_HOST_APPLICATION"));

				try
				{
					if (hostName.Trim().Equals("127.0.0.1"))
					{
						System.Net.IPAddress[] addresses = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
						for (int i = 0; i < addresses.Length; i++)
						{
							if (addresses[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
							{
								hostName = addresses[i].ToString();
								break;
							}
						}
					}
				}
				catch
				{
				}

				// The static defaults are set before CreateDebuggingSettings, so settings created
				// from here on pick up this host and port.
				DebuggingSettings.DefaultDaemonHost = hostName;
				// A zero port means the default 4553 is used. Note that CreateDebuggingSettings
				// still receives the raw value, which may be 0, and the chosen port is applied
				// afterwards.
				if (sessionManagerPort == 0)
					sessionPort = 4553;
				else
					sessionPort = sessionManagerPort;
				DebuggingSettings.DefaultDaemonPort = sessionPort;				

				m_settings = 
					DebugLaunchHelpers.CreateDebuggingSettings(vsProc.VsConnectionInst.GetXml(), "UnifiedDebugger", 
										connectionString, sessionManagerPort, "Application");
				m_settings.setDebuggerDaemonHost(hostName);

				m_settings.setDebuggerDaemonPort(sessionPort);

				traceLevel = m_settings.getTraceLevel();

				if (m_daemonManager == null)
				{
					m_daemonManager = DaemonManagerFactoryUD.CreateDaemonManager(ref m_settings);
				}

				// This returns silently, without reporting an error, when a lookup-style daemon
				// host cannot be reached. The pool is created but never registered.
				if (m_daemonManager is ILookupDaemonHost && !UnifiedDebugLaunch.isSocketValid(hostName, sessionPort))
				{
					return;
				}

				String debugInfoString = String.Format("M{0}:{1},L{2}", hostName, sessionPort, traceLevel);
				m_settings.setDebugInfoString(debugInfoString);

				// Registered names are brace-formatted GUIDs, for example "{xxxxxxxx-xxxx-...}".
				// Each name is stored in the settings so remote parties can look up the object.
				m_connectionPoolName = Guid.NewGuid().ToString("B");
				ObjectMap.RegisterObject(m_connectionPoolName, m_connectionPool);
				m_settings.setConnectionPoolName(m_connectionPoolName);

				// Set up event used later to notify debugger to stop.
				String stopEventName = m_settings.getStopEventName();
				// This is a named, manual-reset event. Once OnModeChange sets it, it stays
				// signalled for every waiter on that name.
				m_stopEvent = new EventWaitHandle(false, EventResetMode.ManualReset, stopEventName);

				DebugLaunchHelpers.startDaemonManager(ref m_daemonManager, ref m_settings);

				// java change b231879: fix build break
				// java change b192488: We need to remove invariant name because the UnifiedDebugger constructor signature changed.
				m_debugger = new UnifiedDebugger(m_settings, m_connectionPool);
				// end java change b192488

				m_debuggerName = Guid.NewGuid().ToString("B");
				ObjectMap.RegisterObject(m_debuggerName, m_debugger);
				m_settings.setDebuggerName(m_debuggerName);

				// The AddRef here is balanced by the Release in OnModeChange, or by the Release in
				// the catch below if launching fails.
				m_debugger.AddRef();
				m_debugger.Initialize();

				// Make the CORBA Transaction object available for the Monitor
				m_transactionName = Guid.NewGuid().ToString("B");
				ObjectMap.RegisterObject(m_transactionName, m_debugger.ClientTransaction);
				m_settings.setTransactionName(m_transactionName);
				
				try
				{
					// Any failure here releases the debugger and rethrows. The outer catch then
					// traces and reports the exception, so callers never see it.
					StartDebugger(m_settings, connectionMap, flags, project);
				}
				catch (Exception)
				{
					//work around: if there is a syntax error in the stored procedure, client hangs on debugger.GetMessage().
					//Instead of letting the debugger through Release(): m_dwDebuggerEventsCookie should be 0.
					m_debugger.Release();
					if (m_dwDebuggerEventsCookie != 0)
					{
						Microsoft.VisualStudio.Shell.Interop.IVsDebugger vsDebugger = DebuggerPackage.s_Instance.GetService<Microsoft.VisualStudio.Shell.Interop.IVsDebugger>();
						if (vsDebugger != null)
							vsDebugger.UnadviseDebuggerEvents(m_dwDebuggerEventsCookie);
						m_dwDebuggerEventsCookie = 0;
					}
					//java change b202099: Don't end session here.  This does not need to be duplicated
					//                     without an error and in fact the ending session code does
					//                     not include end debug engine monitor.  This leads to a
					//                     orphan debug.exe instance remaining.
					throw;
				}
			}
			catch (Exception ex)
			{
				// The HRESULT comes from whatever exception type was thrown, so it is not a
				// meaningful code by itself.
				trace.error(0, ex.ToString(), Marshal.GetHRForException(ex)); // hr could be anything

				DebuggerPackage.s_Instance.ReportException(ex, ResourceIDs.StepIntoExceptionCaption);
			}

			// Signal end of trace.
			trace.exit(0, 0);
		}
		
		#endregion
		
		#region	private StartDebugger method
		/// <summary>
		/// Starts the debugger.
		/// </summary>
		/// <param name="settings">Debugging Settings.</param>
		/// <param name="connectionMap">ConnectionMap for debugging.</param>
		/// <param name="flags">__VSDBGLAUNCHFLAGS</param>
		private void StartDebugger(DebuggingSettings settings, ConnectionMap connectionMap, uint flags, EnvDTE.Project project)
		{
			// Define a new trace object for this method.
			Trace trace = new Trace("ApplicationDebugLaunch.StartDebugger(DebuggingSettings, ConnectionMap, __VSDBGLAUNCHFLAGS, EnvDTE.Project)", traceDebugger, 4, fileName, 0);
			
			

			try
			{
				// Start the debug session.
				DebuggerPackage.s_Instance.session.StartSession(settings, connectionMap); //java change b189114
				// Obtain the Debugger service.
				Microsoft.VisualStudio.Shell.Interop.IVsDebugger debugger = DebuggerPackage.s_Instance.GetService<Microsoft.VisualStudio.Shell.Interop.IVsDebugger>();
				if (debugger == null)
				{
					trace.error(0, "DebuggerPackage.s_Instance.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsDebugger)) failed", 0);
					throw new NullReferenceException();
				}

				// We need to pre-load db2vdbg.dll before we launch the debugger
				System.Reflection.Assembly.LoadFile(Path.Combine(VSHelperFncs.GetToolsInstallPath(), "db2vdbg91.dll"));

				// Every configuration property below is read by name and cast. A missing property
				// or a non-boolean value throws and aborts the launch.
				DebuggerPackage.s_Instance.CreateVirtualProject();
				
				Configuration activeConfiguration = project.ConfigurationManager.ActiveConfiguration;
				
				Boolean enableASPDebugging = (Boolean)activeConfiguration.Properties.Item("EnableASPDebugging").Value;
				Boolean enableASPXDebugging = (Boolean)activeConfiguration.Properties.Item("EnableASPXDebugging").Value;
				Boolean enableSQLServerDebugging = (Boolean)activeConfiguration.Properties.Item("EnableSQLServerDebugging").Value;
				Boolean enableUnmanagedDebugging = (Boolean)activeConfiguration.Properties.Item("EnableUnmanagedDebugging").Value;
				Boolean remoteDebugEnabled = (Boolean)activeConfiguration.Properties.Item("RemoteDebugEnabled").Value;
				VSLangProj.prjStartAction startAction = (VSLangProj.prjStartAction)activeConfiguration.Properties.Item("StartAction").Value;
				String startArguments = activeConfiguration.Properties.Item("StartArguments").Value as String;
				String startPage = activeConfiguration.Properties.Item("StartPage").Value as String;
				String startProgram = activeConfiguration.Properties.Item("StartProgram").Value as String;
				String startURL = activeConfiguration.Properties.Item("StartURL").Value as String;
				Boolean startWithIE = (Boolean)activeConfiguration.Properties.Item("StartWithIE").Value;
				String startWorkingDirectory = activeConfiguration.Properties.Item("StartWorkingDirectory").Value as String;
				Boolean useVSHostingProcess = (Boolean)activeConfiguration.Properties.Item("UseVSHostingProcess").Value;
				String outputPath = activeConfiguration.Properties.Item("OutputPath").Value as String;

				String fullPath = project.Properties.Item("FullPath").Value as String;
				String outputFileName = project.Properties.Item("OutputFileName").Value as String;
				String startupObject = project.Properties.Item("StartupObject").Value as String;

				// Remote debugging and the hosting process are rejected before any unmanaged
				// memory is allocated.
				if (remoteDebugEnabled)
					throw new RemoteDebuggingException();

				if (useVSHostingProcess)
					throw new VHostDebuggingException();

				// Compute the name of the file to launch.
				String fileToLaunch = "";
				// Only these four start actions are handled. prjStartActionNone leaves an empty
				// executable path.
				switch (startAction)
				{
					case VSLangProj.prjStartAction.prjStartActionProject:
						fileToLaunch = Path.Combine(Path.Combine(fullPath, outputPath), outputFileName);
						break;
					case VSLangProj.prjStartAction.prjStartActionProgram:
						fileToLaunch = startProgram;
						break;
					case VSLangProj.prjStartAction.prjStartActionURL:
						fileToLaunch = startURL;
						break;
					case VSLangProj.prjStartAction.prjStartActionNone:
						break;
				}

				// With no working directory configured, the project output folder is used, the
				// same folder that the project start action launches from.
				if (startWorkingDirectory == null || startWorkingDirectory.Length == 0)
					startWorkingDirectory = Path.Combine(fullPath, outputPath);

				Guid clsidManagedEngine = new Guid("6eaefbd5-888f-44d9-9197-8ba86a3a9482");
				Guid clsidComPlusNativeEngine = Microsoft.VisualStudio.VSConstants.CLSID_ComPlusOnlyDebugEngine;

				// These are the Guids we will want to debug within. Although these are "native" guids, they 
				// need a .net locator. 
				Guid cpp = new Guid("{92EF0900-2251-11D2-B72E-0000F87572EF}");
				Guid native = new Guid("{E04BDE58-45EC-48DB-9807-513F78865212}");
				Guid script = new Guid("{F200A7E7-DEA5-11D0-B854-00A0244A1DE2}"); //we don't want this

				List<Guid> debugGuids = new List<Guid>();

				// We always want managed and native
				debugGuids.Add(clsidComPlusNativeEngine); 
				debugGuids.Add(clsidManagedEngine);

				// ASP, ASPX, unmanaged and SQL Server debugging are each refused. The engine list
				// therefore always holds exactly the two engines added above.
				if (enableASPDebugging)
					throw new ScriptDebuggingException();

				if (enableASPXDebugging)
					throw new ScriptDebuggingException();

				if (enableUnmanagedDebugging)
					throw new NativeDebuggingException();

				if (enableSQLServerDebugging)
					throw new SQLServerDebuggingException();

				Guid[] arrGuids = debugGuids.ToArray();
				IntPtr rgGuids = IntPtr.Zero;

				// Marshall the array to a blob of memory
				if (arrGuids.Length > 0)
				{
					// Each Guid is 16 bytes, so two engines need a 32-byte buffer. The bytes are
					// written back to back in ToByteArray order.
					int size = arrGuids[0].ToByteArray().Length; // should all be the same
					rgGuids = Marshal.AllocHGlobal(arrGuids.Length * size);
					// ToInt32 limits this copy loop to 32-bit address values.
					int pBlob = rgGuids.ToInt32();
					for (int i = 0; i < arrGuids.Length; i++)
					{
						byte[] guidArray = arrGuids[i].ToByteArray();

						for (int k = 0; k < guidArray.Length; k++)
						{
							Marshal.WriteByte((IntPtr) pBlob++, guidArray[k]);
						}
					}
				}

				// We don't use the hostname here, because we do not allow for launch
				// debug on remote machines (pd does not support that). If you wanted to
				// use the host name, you could do a netuse, map to a local drive, and
				// then define the launch directories as local;
				int sizeOfDebugInfo = 124;
				
				// cbSize is fixed at 124 rather than computed from the structure. The same number
				// sizes the unmanaged buffer below, so the two must stay equal.
				VsDebugTargetInfo2 info = new VsDebugTargetInfo2();
				info.cbSize = (uint)sizeOfDebugInfo;
				info.dlo = (uint)DEBUG_LAUNCH_OPERATION.DLO_CreateProcess;//Launch new process
				info.LaunchFlags = flags;
				info.bstrRemoteMachine = null;//don't need this
				info.bstrExe = fileToLaunch;
				info.bstrArg = startArguments;
				info.bstrCurDir = startWorkingDirectory;
				info.bstrEnv = null;
				// The ComPlus engine starts the process, and both engines are attached through
				// pDebugEngines.
				info.guidLaunchDebugEngine = clsidComPlusNativeEngine;
				info.dwDebugEngineCount = (uint)(arrGuids.Length);
				info.pDebugEngines = rgGuids;
				info.guidPortSupplier = Guid.Empty;
				info.bstrPortName = null;
				info.bstrOptions = null;
				info.hStdInput = IntPtr.Zero;
				info.hStdOutput = IntPtr.Zero;
				info.hStdError = IntPtr.Zero;
				info.fSendToOutputWindow = false;
				info.dwProcessId = 0;
				info.pUnknown = null;
				info.guidProcessLanguage = Guid.Empty;
				info.dwReserved = 0;

				// Advising happens before the launch, so OnModeChange sees the cookie as non-zero
				// once the mode changes.
				AdviseDebugEvents(debugger);

				IntPtr targetInfo = Marshal.AllocHGlobal(sizeOfDebugInfo);
				IntPtr copy = targetInfo;
				Marshal.StructureToPtr(info, copy, false);

				IVsDebugger2 debugger2 = (IVsDebugger2)debugger;
              
				// Notify the rest of VS that we are planning on entering debug mode.
				ITaskManager taskManager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
				// The task notice and the STARTING state are published before the launch. A failed
				// HRESULT below resets the state to STOPPED.
				if (taskManager != null)
					taskManager.AddTask(new DebugModeChangeTask(ResourceIDs.StartingDebugger, DBGMODE.DBGMODE_Break));

				// Set data_dev global debug state variables
				if (m_environment != null)
				{
					m_environment.ChangeDebugState (DebugState.Debugging);
				}
				// Call debugger.LaunchDebugTargets2()
				// java change b213217
				int hr = debugger2.LaunchDebugTargets2(1, targetInfo);
				// end java change b213217
				
				// It seems that when the debugger is running, the DBGMODE will not return to DesignMode.
				if ( ErrorHandler.Failed( hr ) && m_environment != null)
					m_environment.ChangeDebugState(DebugState.Design);

				// Both the structure's BSTR fields and the GUID buffer are freed before a failure
				// is examined. If an exception is thrown before this point, they are not freed.
				if (copy != IntPtr.Zero)
				{
					Marshal.DestroyStructure(copy, typeof(VsDebugTargetInfo2));
					copy = IntPtr.Zero;
				}

				if (targetInfo != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(targetInfo);
					targetInfo = IntPtr.Zero;
				}

				if (rgGuids != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(rgGuids);
					rgGuids = IntPtr.Zero;
				}

				// If it fails, raise an exception.
				if (ErrorHandler.Failed(hr))
				{
					trace.error(0, "debugger.LaunchDebugTargets failed", hr);
					// GetExceptionForHR turns the failed HRESULT into the exception that the catch
					// below rethrows.
					throw Marshal.GetExceptionForHR(hr);
				}
			}
			catch (Exception ex)
			{
				try
				{
					_DTE dte = DebuggerPackage.s_Instance.GetService<_DTE>();
					EnvDTE.Debugger d = dte.Debugger;
					// Anything already running under the IDE debugger is terminated so no
					// half-started debug mode stays active. Errors here are ignored.
					if (d.CurrentMode != dbgDebugMode.dbgDesignMode)
						d.TerminateAll();
				}
				catch (Exception)
				{
				}
				trace.error(0, ex.ToString(), 0);

				// Using "throw ex" resets the stack trace to this line.
				throw ex;
			}
			finally
			{
				// Signal end of trace.
				trace.exit(0, 0);	
			}
		}
		#endregion

		#region IVsDebugger Members
		
		/// <summary>
		/// This method requests the debugger to notify our object 
		/// IVsDebugEvents2::OnModeChange for any debugger state changes. 
		/// </summary>
		/// <param name="debugger"></param>
		/// <returns></returns>
		internal int AdviseDebugEvents(Microsoft.VisualStudio.Shell.Interop.IVsDebugger debugger)
		{ 
			// Define a new trace object for this method.
			Trace trace = new Trace("ApplicationDebugLaunch.AdviseDebugEvents", traceDebugger, 4, fileName, 0);
			// Both outcomes go back to the caller. The launch path ignores the returned value.
			int hr = 0;

			if (debugger == null) {
			hr = Microsoft.VisualStudio.VSConstants.E_POINTER;
			} else {

			// Ask the debugger to advise us of debugger mode changes
			hr = debugger.AdviseDebuggerEvents(this, out m_dwDebuggerEventsCookie);
			}
			
			// Signal end of trace.
			trace.exit(0, hr);

			return hr;
		}
		#endregion

		#region IVsDebugEvents2 Members

    /// <summary>
    /// Called by the debugger when the debugger mode changes. 
    /// </summary>
    /// <param name="dbgmodeNew">New mode of the debugger</param>
    /// <returns></returns>
    public int OnModeChange(Microsoft.VisualStudio.Shell.Interop.DBGMODE dbgmodeNew)
    {
      IBM.Data.Tools.db2vutlx.Trace trace = new IBM.Data.Tools.db2vutlx.Trace("ApplicationDebugLaunch.OnModeChange(DBGMODE)", traceDebugger, 4, "ApplicationDebugLaunch.cs", 0);
      // The Enc bit is masked off, so the trace names only the base mode.
      trace.text(0, "Debug mode changed to " + ((Microsoft.VisualStudio.Shell.Interop.DBGMODE)((int)dbgmodeNew & (int)~Microsoft.VisualStudio.Shell.Interop.DBGMODE.DBGMODE_Enc)).ToString());

      int hr = Microsoft.VisualStudio.VSConstants.S_OK;
      try
      {
        // A zero cookie means no advise is pending or it was already undone. Every mode change is
        // then ignored.
        if (Microsoft.VisualStudio.ErrorHandler.Succeeded(hr) &&
            this.m_dwDebuggerEventsCookie != 0)
        {
          // While debugging, we should be in none of Design, Run, or Break mode.
          // Unadvise and Release when we go back to Design mode.
          if (((int)dbgmodeNew & (int)~Microsoft.VisualStudio.Shell.Interop.DBGMODE.DBGMODE_Enc) == 0)
          {
            trace.text(0, "Debug mode completed");

            // java change b198464 start
            // apply VS2010 related changes
            if (m_environment != null)
            {
              m_environment.ChangeDebugState(DebugState.Design);
            }

            // end java change b198464

			// Clear the debug info on the provider connection pools.
			try
			{
				// Each provider pool is cleared both with "" and with null. Any provider error is
				// swallowed so that cleanup continues.
				IBM.Data.DB2.DB2ConnPool.SetDebugInfo("");
				IBM.Data.DB2.DB2ConnPool.SetDebugInfo((string)null);
				IBM.Data.Informix.IfxConnPool.SetDebugInfo("");
				IBM.Data.Informix.IfxConnPool.SetDebugInfo((string)null);
			}
			catch
			{
			}

			// Unadvise so we don't get this function called anymore unless we need to.
			if (this.m_dwDebuggerEventsCookie != 0)
			{
				Microsoft.VisualStudio.Shell.Interop.IVsDebugger debugger2 = DebuggerPackage.s_Instance.GetService<Microsoft.VisualStudio.Shell.Interop.IVsDebugger>();
				if (debugger2 == null)
				{
					hr = Microsoft.VisualStudio.VSConstants.E_FAIL;
				}
				else
				{
					hr = debugger2.UnadviseDebuggerEvents(this.m_dwDebuggerEventsCookie);
					// The cookie is cleared only after a successful service lookup. If the lookup
					// fails, hr becomes E_FAIL and later mode changes still run this cleanup.
					this.m_dwDebuggerEventsCookie = 0;
				}
			}

			if (m_stopEvent != null)
			{
				trace.text(0, "Setting m_stopEvent");
				// Setting the stop event first releases the routers and the pool waiting on it,
				// before the client session ends.
				m_stopEvent.Set();
			}
			else
			{
				trace.text(0, "m_stopEvent == null; cannot stop router");
			}

			// java change b197509: rewrote the method so the client can release itself prior to the routers. Issues
			// revealed by the XServer testing.

			if (m_debugger != null)
			{
				try
				{
					// Host and port come from the settings that were applied at launch, so the end
					// request goes to the daemon that the session used.
					String hostName = m_settings.getDebuggerDaemonHost();
					int port = m_settings.getDebuggerDaemonPort();
					String clientID = m_settings.getClientID();
					if (clientID != null)
					{
						trace.text(0, "Ending client session");
						DebuggerPackage.SetStatusBarText(ResourceIDs.StatusStoppingSession);
						if (m_stopEvent != null)
							m_stopEvent.Set();
						m_debugger.EndClientSession(clientID, hostName, port);
					}
					else
					{
						trace.text(0, "clientID == null; client session cannot be stopped");
					}
				}
				catch (Exception e)
				{
					//error: System.Net.Sockets.SocketException (0x80004005)
					//   at System.Net.Sockets.Socket.DoConnect(EndPoint endPointSnapshot, SocketAddress socketAddress)
					//   at System.Net.Sockets.Socket.InternalConnect(EndPoint remoteEP)
					//   at System.Net.Sockets.Socket.Connect(EndPoint remoteEP)
					//   at IBM.Data.Tools.Debugger.Controller.DSPController.EndSession(String clientID)
					//b189501
					trace.error(0, e.ToString(), 0);
				}
			} 
			else
			{
				trace.text(0, "m_debugger == null; can not end client session");
			}

			if (m_debugger != null)
			{
				trace.text(0, "Releasing debugger");
				// The reference is dropped only when the count reaches zero. Other holders keep
				// the instance alive.
				if (m_debugger.Release() == 0)
					m_debugger = null;
			}

			// Tell daemon to close when the debugger ends.
			try
			{
				// The daemon is stopped after the client session has ended and the debugger has
				// been released. Its errors are traced and not rethrown.
				if (m_daemonManager != null)
				{
					trace.text(0, "Stopping daemon manager.");
					DebugLaunchHelpers.stopDaemonManager(ref m_daemonManager);
				}
			}
			catch (Exception e)
			{
				// java change b213619: Connection is sometimes closed before the method is invoked.
				trace.error(0, e.ToString(), 0);
			}

			//Task for the debugger mode change phase.
			DebuggerPackage.SetStatusBarText(ResourceIDs.StatusNotRunning);

            // End the session.
            lock (m_lock)
            {
              // EndSession runs once, under m_lock.
              DebuggerPackage.s_Instance.session.EndSession();
            }
          }
        }
      }
      catch (Exception e)
      {
        // Any failure during cleanup becomes the HRESULT that is returned to the IDE debugger.
        hr = Marshal.GetHRForException(e);
        trace.error(0, e.ToString(), hr);
      }
      finally
      {
        // Signal end of trace.
        trace.exit(0, hr);
      }

      return hr;
    }
		#endregion
	}
}
