/*
 * Launches the Debug Session Manager as a local Java process and watches its console to decide
 * whether it started. start builds the command line through SetupProcessInfo, which locates
 * java.exe and the client jar via GetSessionManagerFiles. It reads standard output and error
 * asynchronously into queues, and a wait loop drains them until a known startup line, an error
 * line, process exit or a timeout decides the outcome. Only a successful start stores the process;
 * stop later kills it. canStart repeats the file checks without throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.db2vc2cs;
using IBM.Data.Tools.db2vutlx;
using System.IO;
using IDaemonManager = IBM.Data.Tools.db2psmd.IDaemonManager;
using Trace = IBM.Data.Tools.db2vutlx.Trace;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    /// <summary>
    /// Local daemon (Session Manager) manager.
    /// </summary>
    [ComVisible(false)]
    public class LocalDaemonManager : IDaemonManager
    {
        private const string fileName = "LocalDaemonManagerUD.cs";
        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
        
        /// <summary>
        /// Host and port are copied from the debugging settings; the port goes onto the daemon
        /// command line, and the host appears only in the started message.
        /// </summary>
        private string mDaemonHost;
        private ushort mDaemonPort;
        /// <summary>
        /// Set only after the daemon reports that it started, and cleared again by stop; null means
        /// no process is owned.
        /// </summary>
        private Process mDaemonProcess = null;

        /// <summary>
        /// Hidden constructor to disable default ctor.
        /// </summary>
        private LocalDaemonManager()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LocalDaemonManager(ref db2vcxml.DebuggingSettings debuggingSettings)
        {
            Trace trace = new Trace("LocalDaemonManagerUD.LocalDaemonManagerUD(DebuggingSettings)", traceDebugger, 2, fileName, 0);
            // Daemon host/port will be modified if local instance is started
            mDaemonHost = debuggingSettings.getDebuggerDaemonHost();
            mDaemonPort = debuggingSettings.getDebuggerDaemonPort();
            trace.exit(0, 0);
        }

        /// <summary>
        /// Starts the local daemon.
        /// </summary>
        public void start()
        {
            Trace StartTrace = new Trace("LocalDaemonManagerUD.start()", traceDebugger, 2, fileName, 0);
            try
            {
                // One lock shared by both stream handlers and the wait loop; it guards both line
                // queues, which are touched from the reader callbacks and from the calling thread.
                object outputLock = new object();
                //create process info to start the session manager running
                ProcessStartInfo processInfo = SetupProcessInfo();
                // Appends the port, a timeout value of 360 and a log option; with port 8000 the
                // arguments end in "-port 8000 -timeout 360 -log" followed by the log path.
                processInfo.Arguments += string.Format(" -port {0} -timeout 360 -log c:\\tracedir\\psmdm.log", mDaemonPort);
                string cmdLine = processInfo.FileName + " " + processInfo.Arguments;
                StartTrace.text(0, cmdLine);
                Process process = new Process();
                process.StartInfo = processInfo;
                // Without EnableRaisingEvents the Exited handler never fires, and an early exit
                // would only show up as a timeout.
                process.EnableRaisingEvents = true;

                //setup wait handles to monitor updates to process
                EventWaitHandle outputEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle errorEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle exitEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

                //setup incoming event handling
                Queue<string> outputLines = new Queue<string>();
                Queue<string> errorLines = new Queue<string>();
                process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs args)
                {
                    StartTrace.text(0, args.Data);
                    lock (outputLock)
                    {
                        outputLines.Enqueue(args.Data);
                    }
                    // The event is set after the line is queued, so when the loop wakes the line
                    // is already there to dequeue.
                    outputEvent.Set();
                };
                process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs args)
                {
                    StartTrace.error(0, args.Data, 0);
                    lock (outputLock)
                    {
                        errorLines.Enqueue(args.Data);
                    }
                    errorEvent.Set();
                };
                process.Exited += delegate(object sender, EventArgs args)
                {
                    exitEvent.Set();
                };

                //start it going and start watching for events
                process.Start();
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();

                //wait for interesting events on the wait handles
                WaitHandle[] handles = new WaitHandle[] { outputEvent, errorEvent, exitEvent };
                bool started = false;
                while (!started)
                {
                    //wait for the next event to show up or timeout
                    int eventIndex = WaitHandle.WaitAny(handles, 20000, true);
                    switch (eventIndex)
                    {
                        case 0:
                            // The event is reset before draining; a line queued after this point
                            // sets it again and is handled on the next pass.
                            outputEvent.Reset();
                            //look for some known output string, takes multiple lines
                            string knownOutput = "Debug Session Manager started";
                            string currentOutput = null;
                            lock (outputLock)
                            {
                                // Drains every queued line, not just one, and keeps going after a
                                // match; a null entry, which the reader delivers at end of stream,
                                // fails the check and is skipped.
                                while (outputLines.Count > 0)
                                {
                                    currentOutput = outputLines.Dequeue();
                                    StartTrace.text(0, currentOutput);
                                    if (currentOutput != null && currentOutput.StartsWith(knownOutput))
                                    {
                                        StartTrace.text(0, currentOutput);
                                        started = true;
                                    }
                                }
                            }
                            break;
                        case 1:
                            errorEvent.Reset();
                            // Only the first queued error line is used. It is read under
                            // outputLock, the same lock the error handler enqueues under.
                            string lastError;
                            lock (outputLock)
                            {
                                // An empty queue yields an empty message; a null line queued at
                                // end of stream yields null, which leads to the parameterless
                                // exception below.
                                lastError = errorLines.Count > 0 ? errorLines.Dequeue() : "";
                            }
                            StartTrace.error(0, "Error message from daemon process:\r\n" + lastError, 0);
                            // Any standard error output counts as a failed start, and the process
                            // is ended before the exception is thrown.
                            KillStartedProcess(process);
                            if (lastError != null)
                            {
                                throw new Debugger.DaemonStartException(lastError);
                            }
                            else
                            {
                                throw new Debugger.DaemonStartException();
                            }
                        case 2:
                            // An exit before the startup line means the start failed; the process
                            // has already ended, so it is not killed.
                            exitEvent.Reset();
                            StartTrace.error(0, "Daemon process failed to start", 0);
                            throw new DaemonStartException("Debug Session Manager process failed to start");
                        // With no event for 20 seconds, the process is ended and the start is
                        // reported as uncertain.
                        case WaitHandle.WaitTimeout:
                            StartTrace.error(0, "Wait Timeout occurred.", 0);
                            KillStartedProcess(process);
                            throw new DaemonStartException("Daemon process may not have started properly.");
                    }
                }
                // Reached only after a startup line was seen, so stop acts only on a daemon that
                // reported it started.
                mDaemonProcess = process;
                DebugOutput.OutputFormattedDebugString(ResourceIDs.StartedDaemon, new object[] { mDaemonHost, mDaemonPort });
            }
            catch (Exception ex)
            {
                StartTrace.error(0, "Failed to start daemon", 0);
                StartTrace.error(0, ex.ToString(), 0);
                DebugOutput.OutputDebugString(ResourceIDs.FailedToStartDaemon);
                DebugOutput.OutputDebugString(ex.Message + "\n");
                // Every failure, including the DaemonStartException thrown inside the loop, is
                // written to the trace and the debug output and then rethrown to the caller.
                throw ex;
            }
            finally
            {
                StartTrace.exit(0, 0);
            }
        }

        /// <summary>
        /// Stops the local daemon.
        /// </summary>
        public void stop()
        {
            Trace c = new Trace("LocalDaemonManagerUD.stop()", traceDebugger, 2, fileName, 0);
            try
            {
                if (mDaemonProcess != null)
                {
                    //kill it off and expect exit event to fire
                    try
                    {
                        mDaemonProcess.Kill();
                        // Gives the killed process 3 seconds to exit; if it is still running, the
                        // exception skips the reset below, so mDaemonProcess keeps its value while
                        // the outer handler logs and rethrows.
                        if (!mDaemonProcess.WaitForExit(3000))
                        {
                            throw new DaemonStopException("Daemon did not stop");
                        }
                        //finally, cleanup process
                        mDaemonProcess.Close();
                    }
                    catch (InvalidOperationException)
                    {
                        // Kill throws InvalidOperationException when the process has already
                        // exited; the handle is still released and the field is then cleared.
                        mDaemonProcess.Close();
                    }

                    mDaemonProcess = null;
                }
            }
            catch (Exception ex)
            {
                c.error(0, "Failed to stop daemon", 0);
                c.error(0, ex.ToString(), 0);
                throw ex;
            }
            finally
            {
                c.exit(0, 0);
            }
        }

        /// <summary>
        /// Ends a daemon process that failed to start and releases its handle.
        /// </summary>
        private static void KillStartedProcess(Process process)
        {
            // An already-exited process is ignored and the handle is always released in finally;
            // any other exception from Kill propagates after Close runs.
            try
            {
                process.Kill();
            }
            catch (InvalidOperationException) { }
            finally
            {
                process.Close();
            }
        }

        /// <summary>
        /// Creates a process spec for the DSM - uses our client jar and our java
        /// </summary>
        private ProcessStartInfo SetupProcessInfo()
        {
            Trace c = new Trace("LocalDaemonManagerUD.SetupProcessInfo()", traceDebugger, 3, fileName, 0);
            string java_exe, db2dbgm;
            //get paths to our client code
            GetSessionManagerFiles(out java_exe, out db2dbgm);
            //make sure the client code is there
            if (!File.Exists(java_exe))
            {
                c.error(0, string.Format("{0} does not exist", java_exe), 0);
                throw new DaemonStartException(string.Format("{0} does not exist", java_exe));
            }
            if (!File.Exists(db2dbgm))
            {
                c.error(0, string.Format("{0} does not exist", db2dbgm), 0);
                throw new DaemonStartException(string.Format("{0} does not exist", db2dbgm));
            }
            ProcessStartInfo processInfo = new ProcessStartInfo();
            // Runs the Daemon main class from the client jar; the jar path is quoted so a path
            // containing spaces stays one classpath argument.
            processInfo.Arguments = string.Format("-cp \"{0}\" com.ibm.db2.psmd.mgr.Daemon", db2dbgm);
            processInfo.CreateNoWindow = true;
            processInfo.ErrorDialog = false;
            processInfo.ErrorDialogParentHandle = IntPtr.Zero;
            processInfo.FileName = "\"" + java_exe + "\"";
            // Redirecting output and error, together with UseShellExecute set to false, is what
            // lets start read the daemon console asynchronously.
            processInfo.RedirectStandardError = true;
            processInfo.RedirectStandardInput = true;
            processInfo.RedirectStandardOutput = true;
            processInfo.UseShellExecute = false;
            processInfo.Verb = "";
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processInfo.WorkingDirectory = Environment.CurrentDirectory;
            c.exit(0, 0);
            return processInfo;
        }

        /// <summary>
        /// Determines whether we can start a local daemon - java and client exist
        /// </summary>
        public bool canStart()
        {
            Trace c = new Trace("LocalDaemonManagerUD.canStart", traceDebugger, 2, fileName, 0);
            bool ret = true;
            string java_exe, db2dbgm;
            GetSessionManagerFiles(out java_exe, out db2dbgm);
            // True only when both java.exe and the jar exist; unlike SetupProcessInfo, a missing
            // file is reported without throwing.
            ret = File.Exists(java_exe) && File.Exists(db2dbgm);
            c.exit(0, ret == true ? 1 : 0);
            return ret;
        }

        /// <summary>
        /// Calculates the path to the runtime client and the client jar
        /// </summary>
        private static void GetSessionManagerFiles(out string java_exe, out string db2dbgm)
        {
            // Both paths hang off the DB2 install path; for a root of X:\db2 they are
            // X:\db2\java\jdk\jre\bin\java.exe and X:\db2\java\db2dbgm.jar.
            string db2Path = CommandHelper.GetDB2Path();
            java_exe = Path.Combine(Path.Combine(Path.Combine(Path.Combine(Path.Combine(db2Path, "java"), "jdk"), "jre"), "bin"), "java.exe");
            db2dbgm = Path.Combine(Path.Combine(db2Path, "java"), "db2dbgm.jar");
        }

    }
}
