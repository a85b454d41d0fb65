/*
 * Starts and stops an external daemon process and reports whether its launch script exists.
 * StartDaemon and StopDaemon both get launch settings from GetStartProcessInfo, replace the
 * arguments with a value built from them and the configured port, and start a process. StartDaemon
 * waits for whichever comes first: a stdout line, a stderr line, or process exit. It keeps the
 * process in mProcess only when the daemon started. StopDaemon starts the launcher again and, if
 * StartDaemon succeeded on this instance, also waits for the stored daemon to exit.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using IBM.Data.Tools.db2vutlx;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.CommandManagement
{
    /*########################################################################*/

    [ComVisible(false)]
    public class DaemonManager : DebugSession
    {
	private const TraceWriter.TraceCategory m_iTIER = TraceWriter.TraceCategory.ODSDT;
	private const String m_cItsName = "ZOS8DaemonManager.cs";

	/// <summary>
	/// Copied from the settings only in the constructor. The host is used only in the started
	/// message, while the port is passed as a format argument.
	/// </summary>
	private string m_host;
	private ushort m_port;

	/// <summary>
	/// Set only at the end of a successful StartDaemon, and waited on by StopDaemon when not null.
	/// </summary>
	private Process mProcess = null;
	
	//###########################################################################

	private static TraceWriter sm_GetStartProcessInfoTraceObj = new TraceWriter();
	/// <summary>
	/// Each method has its own static trace object, so all instances share them.
	/// </summary>
	private static TraceWriter sm_StartTraceObj = new TraceWriter();
	private static TraceWriter sm_StopTraceObj = new TraceWriter();
	private static TraceWriter sm_ConstructorTraceObj = new TraceWriter();
	private static TraceWriter sm_IsEnabledTraceObj = new TraceWriter();


	/*########################################################################*/
	DaemonManager()
	{
	}
	/*########################################################################*/
	public DaemonManager( DebuggingSettings p_Settings)
	{
		sm_ConstructorTraceObj.a("", m_iTIER, 2, "", 0);
		m_host =  p_Settings.getDebuggerDaemonHost();
		m_port =  p_Settings.getDebuggerDaemonPort();
		sm_ConstructorTraceObj.a(0, 0);
	}
	/*########################################################################*/
	public void StartDaemon()
	{
		EventWaitHandle startedWaitHandle;
		EventWaitHandle failedWaitHandle;
		EventWaitHandle waitForInput;
		Process process;
		String procLine;
		
		object oLock;
		
		ProcessStartInfo oInfo;

		
		
		sm_StartTraceObj.a("", m_iTIER, 2, "", 0);

		try
		{

			// Guards daemonOutput and errorOutput, which are written by the read-handler threads
			// and read by the thread waiting below.
			oLock = new object();

			//###################################
			// Get daemon information
			oInfo = GetStartProcessInfo();

			object[] oArgArray = new object[2];
			oArgArray[0] = oInfo.Arguments;
			oArgArray[1] = m_port;

			string oTest = string.Format("", oArgArray);
	
			oInfo.Arguments = oTest;
			
			// Built only for the trace line.
			procLine = oInfo.FileName + " " + oInfo.Arguments;
						
			sm_StartTraceObj.c(0, procLine);

			process = new Process();
			process.StartInfo = oInfo;
			// Without this the Exited handler below is never raised.
			process.EnableRaisingEvents = true;

			// Manual reset keeps a handle signaled, so WaitAny still sees a signal that was set
			// before it began waiting.
			startedWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
			failedWaitHandle  = new EventWaitHandle(false, EventResetMode.ManualReset);
			waitForInput      = new EventWaitHandle(false, EventResetMode.ManualReset);
			
			String daemonOutput = null;
			String errorOutput = null;
			
			// Only the first stdout line is kept; later lines are traced but ignored. When the
			// stream closes, Data is null and the handle is set anyway.
			process.OutputDataReceived += delegate(Object sender, DataReceivedEventArgs e)
			{
				sm_StartTraceObj.c(0, e.Data);
				lock (oLock)
				{
					if (daemonOutput == null)
					{
						daemonOutput = e.Data;
					}
				}
				startedWaitHandle.Set();
			};
			
			
			// Any stderr event, including the null one raised when the stream closes, signals
			// failure.
			process.ErrorDataReceived += delegate(Object sender, DataReceivedEventArgs e)
			{
				sm_StartTraceObj.a(0, e.Data, 0);
				lock (oLock)
				{
					if (errorOutput == null)
					{
						errorOutput = e.Data;
					}
				}
				failedWaitHandle.Set();
			};
			
						
			process.Exited += delegate
			{
				waitForInput.Set();
			};
			
			// The async reads can begin only after Start, and only because GetStartProcessInfo
			// redirects both streams.
			process.Start();
			process.BeginErrorReadLine();
			process.BeginOutputReadLine();

			// The wait never times out, and it returns the lowest signaled index. For example, if
			// stdout data and exit are both set, case 0 runs.
			switch (EventWaitHandle.WaitAny(new WaitHandle[]{ startedWaitHandle, failedWaitHandle, waitForInput}, -1, true))
			{
			case 0:
				{
				    String startedMessage = "";
					String output = null;
					
					lock (oLock)
					{
						output = daemonOutput;
					}

					// The body always throws, so this acts as an if. A null first line, such as
					// one caused by stdout closing, raises RouterStartupException.
					while (output == null || !output.StartsWith(startedMessage))
					{
						sm_StartTraceObj.a(0, output, 0);
						throw new RouterStartupException(output);
					}
					
					sm_StartTraceObj.c(0, output);
					
					break;
				}
			// errorOutput can be null here if stderr closed before any line arrived.
			case 1:
				{
					sm_StartTraceObj.a(0, "" + errorOutput, 0);
					throw new RouterStartupException(errorOutput);
				}
			// The process exited before producing either output.
			case 2:
				{
					sm_StartTraceObj.a(0, "", 0);
					throw new RouterStartupException("");
				}
			}
			
			// Stops the reader callbacks and exit events before the process is kept as the running
			// daemon.
			process.CancelErrorRead();
			process.CancelOutputRead();
			
			process.EnableRaisingEvents = false;
			
			mProcess = process;
			
			DebugOutput.WriteFormattedResourceOutput(ResourceIDs.StartedDaemon, new object[] { m_host, m_port });
		}
		catch (Exception e)
		{
			sm_StartTraceObj.a(0, "", 0);
			sm_StartTraceObj.a(0, e.ToString(), 0);

			// The failure is traced and written to debug output, then passed on to the caller.
			DebugOutput.WriteResourceOutput(ResourceIDs.FailedToStartDaemon);

			DebugOutput.WriteDebugOutput(e.Message + "");

			throw (e);
		}
		finally
		{
			sm_StartTraceObj.a(0, 0);
		}
	}
	//--AND-------------------------------------------------------------------
	public void StopDaemon()
	{
		ProcessStartInfo oInfo;
		String procLine;
		Process process;
		
		
		sm_StopTraceObj.a("", m_iTIER, 2, "", 0);

		try
		{
			oInfo = GetStartProcessInfo();

			object[] oArgArray = new object[2];
			oArgArray[0] = oInfo.Arguments;
			oArgArray[1] = m_port;

			string oTest = string.Format("", oArgArray);
	
			oInfo.Arguments = oTest;

			procLine = oInfo.FileName + " " + oInfo.Arguments;

			sm_StopTraceObj.c(0, procLine);
			
			process = new Process();
			process.StartInfo = oInfo;

			process.Start();

			string daemonOutput = "";
			// Waits up to 3000 ms for the launched process. On timeout it throws without killing
			// that process.
			if (!process.WaitForExit(3000) )
			{
				sm_StopTraceObj.a(0, daemonOutput, 0);
				throw new RouterRuntimeException("");
			}

			
			// Reached only if the stop process exited. Waiting for the daemon adds up to another
			// 3000 ms, so StopDaemon can take about 6 seconds.
			if (mProcess != null)
			{
				if (!mProcess.WaitForExit(3000))
				{
					sm_StopTraceObj.a(0, "", 0);
					throw new RouterRuntimeException("");
				}
			}

			DebugOutput.WriteResourceOutput(ResourceIDs.StoppedDaemon);

		}
		catch (Exception e)
		{
			sm_StopTraceObj.a(0, "", 0);
			sm_StopTraceObj.a(0, e.ToString(), 0);
			throw (e);
		}
		finally
		{
			sm_StopTraceObj.a(0, 0);
		}
	}

	//-AND--------------------------------------------------------------------	


	/*######################################################################*/
	//=  Internal helper methods   	
    	//-AND--------------------------------------------------------------------
	private ProcessStartInfo GetStartProcessInfo()
	{
		//NOTE:  the daemon binary file must be at   loc/ibm/dt/ds520/bin/db2hesds.sh
	
		sm_GetStartProcessInfoTraceObj.a("", m_iTIER, 3, "", 0);

                var locDT = db2vutlx.d.a();
		
                var locBinFile = Path.Combine(Path.Combine(Path.Combine(Path.Combine(Path.Combine(locDT, "ibm"), "dt"), "ds520"), "bin"), "db2hesds.sh");

                // The wrapper is first looked for under the BIN folder, then under
                // ExtensionUtil.ToolsLocation. If neither path exists,
                // DaemonManagerNotFoundException is thrown.
                var locBinFileWithDoubleQuotes = Path.Combine(Path.Combine(locDT, "BIN"), "BPGVTTRWRAPPER.exe");
		
                if(!File.Exists(locBinFileWithDoubleQuotes))
                {
                    var toolsLocation = ExtensionUtil.ToolsLocation;
                    locBinFileWithDoubleQuotes = Path.Combine(toolsLocation, "BPGVTTRWRAPPER.exe");
                    if (!File.Exists(locBinFileWithDoubleQuotes))
                    {
                        throw new DaemonManagerNotFoundException();
                    }
                }

                // Quoting keeps a path containing spaces as one argument.
                var rootToWrapper = "\"" + locBinFileWithDoubleQuotes + "\"";

                if (!File.Exists(locBinFileWithDoubleQuotes))
                {
                    sm_GetStartProcessInfoTraceObj.a(0, string.Format("Tools catalog not found in location {0}", locBinFileWithDoubleQuotes), 0);
                }

		System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo();
                
		// Both callers overwrite these arguments right after this method returns.
		procStartInfo.Arguments  = String.Format( @"{0} %d", rootToWrapper);
		procStartInfo.CreateNoWindow = true;
		procStartInfo.ErrorDialog = false;
		procStartInfo.ErrorDialogParentHandle= System.IntPtr.Zero;
		// Quoted for the same reason; IsEnabled strips these quotes before checking the file.
		procStartInfo.FileName = @"""" + locBinFile + @"""";
		procStartInfo.RedirectStandardError = true;
		procStartInfo.RedirectStandardInput = true;
		procStartInfo.RedirectStandardOutput = true;
		// Redirecting the streams requires UseShellExecute to be false.
		procStartInfo.UseShellExecute = false;
		procStartInfo.Verb = "";
		procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
		// Uses the process's current directory at the time of the call, not a fixed folder.
		procStartInfo.WorkingDirectory = System.Environment.CurrentDirectory;
		
		sm_GetStartProcessInfoTraceObj.a(0, 0);
		return procStartInfo;
	}

    	//################################################################

	public bool IsEnabled()
	{
        sm_IsEnabledTraceObj.a("", m_iTIER, 2, "", 0);
        bool success = true;

		// If the wrapper is missing, GetStartProcessInfo throws, so this method throws instead of
		// returning false.
		ProcessStartInfo procInfo = GetStartProcessInfo();
		string path = procInfo.FileName;
		// Strips one pair of surrounding quotes; for example, "C:\x.sh" becomes C:\x.sh. The
		// length check keeps a lone quote from being cut to a negative length.
		if (path.Length >= 2 && path.StartsWith("\"") && path.EndsWith("\"")) path = path.Substring(1, path.Length - 2);


		// Only the script is checked here; the wrapper was already checked inside
		// GetStartProcessInfo.
		success = File.Exists(path);

		sm_IsEnabledTraceObj.a(0, success ? 1: 0);
		return success;
	}
    }
}
