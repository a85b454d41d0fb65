/*
 * Starts and stops a local debugger daemon, a jar run on the Java runtime found under the
 * installation path, on the port taken from DebuggingSettings. SetupProcessInfo builds the shared
 * java command line. start appends -start and the port, launches the process, and decides success
 * from its first stdout line, first stderr line or exit. stop runs a second java process with
 * -stop and then waits for the Process that start kept. canStart only checks that the java
 * executable exists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.db2psmd
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZOS8DaemonManager : IDaemonManager
    {
        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
        private const string fileName = "ZOS8DaemonManager.cs";

        /// <summary>
        /// Used only in the started message; the daemon process itself is started on this machine.
        /// </summary>
        private string mDaemonHost;
        private ushort mDaemonPort;
        /// <summary>
        /// Set only after start succeeds; stop waits on it when it is not null.
        /// </summary>
        private Process mDaemonProcess;

        /// <summary>
        /// Static, so each method's trace object is shared by every instance.
        /// </summary>
        private static CTrace SetupProcessInfoTrace = new CTrace();
        private static CTrace StartTrace = new CTrace();
        private static CTrace StopTrace = new CTrace();
        private static CTrace ZOS8DaemonManagerCtorTrace = new CTrace();
        private static CTrace CanStartTrace = new CTrace();

        /// <summary>
        /// Private, so instances can only be built from DebuggingSettings.
        /// </summary>
        private ZOS8DaemonManager()
        {
        }

        public ZOS8DaemonManager(DebuggingSettings debuggingSettings)
        {
            ZOS8DaemonManagerCtorTrace.enter("ZOS8DaemonManager.ZOS8DaemonManager",
                traceDebugger, 2, fileName, 0);

            mDaemonHost = debuggingSettings.getDebuggerDaemonHost();
            mDaemonPort = debuggingSettings.getDebuggerDaemonPort();

            ZOS8DaemonManagerCtorTrace.exit(0, 0);
        }

        /// <summary>
        /// start the debugger daemon
        /// </summary>
        public void start()
        {
            // Blocks until the daemon reports, errors or exits, and throws DaemonStartException
            // unless the first stdout line starts with the expected text.
            StartTrace.enter(
                "ZOS8DaemonManager.start()",
                traceDebugger, 2, fileName, 0);

            try
            {
                // Guards outputLine and errorLine, which the output and error callbacks write on
                // other threads while this method reads them.
                object outputLock = new object();

                ProcessStartInfo daemonProcessInfo = SetupProcessInfo();
                daemonProcessInfo.Arguments = String.Format("{0} -start -port {1}", daemonProcessInfo.Arguments, mDaemonPort);

                string cmdLine = daemonProcessInfo.FileName + " " + daemonProcessInfo.Arguments;
                StartTrace.text(0, cmdLine);

                Process daemonProcess = new Process();
                daemonProcess.StartInfo = daemonProcessInfo;
                daemonProcess.EnableRaisingEvents = true;
                // Manual-reset, so each event stays signaled once set; WaitAny returns the lowest
                // signaled index, so output wins over error and error over exit when several
                // arrive together.
                EventWaitHandle outputEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle errorEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle exitEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

                // These will be populated by the callbacks
                string outputLine = null;
                string errorLine = null;

                daemonProcess.OutputDataReceived += delegate(object sender, DataReceivedEventArgs args)
                                                        {
                                                            StartTrace.text(0, args.Data);
                                                            lock (outputLock)
                                                            {
                                                                // Keeps only the first line; later lines are traced
                                                                // but do not replace it.
                                                                if (outputLine == null)
                                                                {
                                                                    outputLine = args.Data;
                                                                }
                                                            }
                                                            outputEvent.Set();
                                                        };

                daemonProcess.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs args)
                                                       {
                                                           StartTrace.error(0, args.Data, 0);
                                                           lock (outputLock)
                                                           {
                                                               if (errorLine == null)
                                                               {
                                                                   errorLine = args.Data;
                                                               }
                                                           }
                                                           errorEvent.Set();
                                                       };

                // Raised only because EnableRaisingEvents is true above.
                daemonProcess.Exited += delegate { exitEvent.Set(); };

                daemonProcess.Start();
                // Asynchronous reads can begin only after Start, and need the streams redirected
                // in SetupProcessInfo.
                daemonProcess.BeginErrorReadLine();
                daemonProcess.BeginOutputReadLine();

                // A timeout of -1 waits with no limit for whichever of the three signals comes
                // first.
                int whichHandle = WaitHandle.WaitAny(new WaitHandle[] { outputEvent, errorEvent, exitEvent }, -1, true);

                switch (whichHandle)
                {
                    case 0:
                        // Success requires the first stdout line to start with this text; any
                        // other first line kills the daemon and becomes the exception message.
                        const string expectedOutput = "SQL debugger daemon started on port";
                        string firstLine = null;
                        lock (outputLock)
                        {
                            firstLine = outputLine;
                        }
                        if (firstLine.StartsWith(expectedOutput))
                        {
                            StartTrace.text(0, firstLine);
                        }
                        else
                        {
                            StartTrace.error(0, firstLine, 0);
                            KillAndDispose(daemonProcess);
                            throw new DaemonStartException(firstLine);
                        }
                        break;
                    case 1:
                        StartTrace.error(0, "Error message from daemon process:\r\n" + errorLine, 0);
                        KillAndDispose(daemonProcess);
                        throw new DaemonStartException(errorLine);
                    // The process has already exited here, so it is not killed.
                    case 2:
                        StartTrace.error(0, "Daemon process failed to start", 0);
                        throw new DaemonStartException("db2debugrd process failed to start");
                }

                // Stops the reads and the Exited event so the running daemon is kept without
                // further callbacks.
                daemonProcess.CancelErrorRead();
                daemonProcess.CancelOutputRead();
                daemonProcess.EnableRaisingEvents = false;

                mDaemonProcess = daemonProcess;

                DebugOutput.OutputFormattedDebugString(ResourceIDs.StartedDaemon, new object[]{mDaemonHost, mDaemonPort});
            }
            catch (Exception ex)
            {
                StartTrace.error(0, "Failed to start daemon", 0);
                StartTrace.error(0, ex.ToString(), 0);
                DebugOutput.OutputDebugString(ResourceIDs.FailedToStartDaemon);
                DebugOutput.OutputDebugString(ex.Message + "\n");
                // Rethrows after writing the failure to the debug output; the finally block closes
                // the trace on both paths.
                throw ex;
            }
            finally
            {
                StartTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// Runs a separate java process with -stop and the same port, which must exit within the
        /// wait limit; then, if this instance started the daemon, waits up to the same limit for it
        /// to exit. Either timeout raises DaemonStopException.
        /// </summary>
        public void stop()
        {
            StopTrace.enter(
                "ZOS8DaemonManager.stop",
                traceDebugger, 2, fileName, 0);

            try
            {
                ProcessStartInfo daemonProcessInfo = SetupProcessInfo();
                daemonProcessInfo.Arguments = String.Format("{0} -stop -port {1}", daemonProcessInfo.Arguments, mDaemonPort);

                string cmdLine = daemonProcessInfo.FileName + " " + daemonProcessInfo.Arguments;
                StopTrace.text(0, cmdLine);

                Process daemonStopperProcess = new Process();
                daemonStopperProcess.StartInfo = daemonProcessInfo;
                daemonStopperProcess.Start();

                // Applied to both waits, so stop can take up to 6000 ms in total.
                const int MaxWaitTime = 3000; // in ms
                if (!daemonStopperProcess.WaitForExit(MaxWaitTime))
                {
                    StopTrace.error(0, "Stopper process failed to start", 0);
                    // The stopper did not exit in time, so it is killed before the exception is
                    // thrown.
                    KillAndDispose(daemonStopperProcess);
                    throw new DaemonStopException("Stopper process failed to start");
                }
                daemonStopperProcess.Dispose();

                if (mDaemonProcess != null)
                {
                    if (!mDaemonProcess.WaitForExit(MaxWaitTime))
                    {
                        StopTrace.error(0, "Daemon process failed to stop", 0);
                        throw new DaemonStopException("Daemon process failed to stop");
                    }
                }

                DebugOutput.OutputDebugString(ResourceIDs.StoppedDaemon);
            }
            catch (Exception ex)
            {
                StopTrace.error(0, "Failed to stop daemon", 0);
                StopTrace.error(0, ex.ToString(), 0);
                throw ex;
            }
            finally
            {
                StopTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// HasExited and Kill can throw InvalidOperationException or Win32Exception when the
        /// process is already gone or cannot be ended; both are ignored so Dispose always runs.
        /// </summary>
        private static void KillAndDispose(Process process)
        {
            try
            {
                if (!process.HasExited)
                    process.Kill();
            }
            catch (InvalidOperationException) { }
            catch (System.ComponentModel.Win32Exception) { }
            process.Dispose();
        }

        /// <summary>
        /// Looks for java.exe under java\jdk\jre\bin in the installation path and for the jar under
        /// its tools folder, falling back to ExtensionUtil.ToolsLocation for the jar; if neither
        /// jar exists it throws DaemonManagerNotFoundException. java.exe is not checked here.
        /// </summary>
        private ProcessStartInfo SetupProcessInfo()
        {
            SetupProcessInfoTrace.enter(
                "ZOS8DaemonManager.SetupProcessInfo()",
                traceDebugger, 3, fileName, 0);

            string db2Dir = CSystem.getDB2Path();
            string dllLocation = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(db2Dir, "java"), "jdk"), "jre"), "bin"), "java.exe");
            string jarLocation = System.IO.Path.Combine(System.IO.Path.Combine(db2Dir, "tools"), "db2debugrd.jar");

            if (!File.Exists(jarLocation))
            {
                string msi_location = ExtensionUtil.ToolsLocation;
                jarLocation = Path.Combine(msi_location, "db2debugrd.jar");
                if (!File.Exists(jarLocation))
                    throw new DaemonManagerNotFoundException();
            }

            // Quoted so that spaces in the path do not split the argument.
            string jarLocationQuoted = "\"" + jarLocation + "\"";
            if (!File.Exists(jarLocation))
            {
                SetupProcessInfoTrace.error(0,
                                            string.Format("{0} does not exist",
                                                          jarLocation), 0);
            }
            ProcessStartInfo daemonProcessInfo = new ProcessStartInfo();
            // Holds only the classpath and main class; start and stop append their own -start or
            // -stop and -port options.
            daemonProcessInfo.Arguments = String.Format("-classpath {0} com.ibm.db2.tools.sqldebug.daemon.DB2DebugRd", jarLocationQuoted);
            daemonProcessInfo.CreateNoWindow = true;
            daemonProcessInfo.ErrorDialog = false;
            daemonProcessInfo.ErrorDialogParentHandle = IntPtr.Zero;
            // Quoted for the same reason; canStart strips the quotes before testing the file.
            daemonProcessInfo.FileName = "\"" + dllLocation + "\"";
            daemonProcessInfo.RedirectStandardError = true;
            daemonProcessInfo.RedirectStandardInput = true;
            daemonProcessInfo.RedirectStandardOutput = true;
            // Must be false for the three redirected streams to work.
            daemonProcessInfo.UseShellExecute = false;
            daemonProcessInfo.Verb = "";
            daemonProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
            daemonProcessInfo.WorkingDirectory = Environment.CurrentDirectory;
            SetupProcessInfoTrace.exit(0, 0);

            return daemonProcessInfo;
        }

        /// <summary>
        /// Starts nothing and does not check the jar, yet because it calls SetupProcessInfo it
        /// throws DaemonManagerNotFoundException instead of returning false when no jar is found.
        /// </summary>
        public bool canStart()
        {
            CanStartTrace.enter(
                "ZOS8DaemonManager.canStart",
                traceDebugger, 2, fileName, 0);

            bool result = true;
            ProcessStartInfo daemonProcessInfo = SetupProcessInfo();
            string exeName = daemonProcessInfo.FileName;
            // We just check for Java.  We'll try to start the process later anyway, so no need to actually
            // do that now.

            // Check for quotation marks, strip them off if present
            if (exeName.Length >= 2 && exeName.StartsWith("\"") && exeName.EndsWith("\""))
                exeName = exeName.Substring(1, exeName.Length - 2);

            result = File.Exists(exeName);

            CanStartTrace.exit(0, (result ? 1 : 0));
            return result;
        }
    }
}
