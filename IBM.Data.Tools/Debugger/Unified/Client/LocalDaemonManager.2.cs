/*
 * Starts an external debugger daemon executable and waits until it says it is listening, then
 * keeps the process so it can be killed later. The constructor copies the daemon host and port
 * from the settings. StartDaemon gets its launch details from getStartInfo, which uses
 * getFilenameParameter to build the executable and config-file paths and checks that both exist.
 * It adds the port as "-p", starts the process with redirected streams and waits on three signals
 * fed by the stream and exit events. StopDaemon kills whatever StartDaemon stored, and
 * DaemonFilesExist runs the same path check without throwing.
 */
namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using IBM.Data.Tools.db2vutlx;
    using IBM.Data.Tools.db2vcxml;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Diagnostics;
    using IBM.Data.Tools.Debugger;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class LocalDaemonManager : IDaemonManager
    {
        #region Trace helper
        // Trace category of this class
        private const TraceWriter.TraceCategory TRACELEVEL = TraceWriter.TraceCategory.Log;
        /// <summary>
        /// Passed as both the file and the function argument of every TraceScope in this class.
        /// </summary>
        private const string SOURCEFILE = @"LocalDaemonManagerUD.cs";
        #endregion

        private string m_Host;
        /// <summary>
        /// Appended to the daemon's command line as "-p &lt;port&gt;"; m_Host is only used in the
        /// started message.
        /// </summary>
        private ushort m_Port;
        /// <summary>
        /// Null until StartDaemon sees the listening line; StopDaemon sets it back to null.
        /// </summary>
        private Process daemonProcess;
        /// <summary>
        /// Hidden so that an instance can only be built from settings.
        /// </summary>
        private LocalDaemonManager() { }

        /// <summary>
        /// The settings are passed by ref but only read here.
        /// </summary>
        public LocalDaemonManager(ref DebuggingSettings settings)
        {
            TraceScope trace = new TraceScope(SOURCEFILE, TRACELEVEL, 2, SOURCEFILE, 0);
            m_Host = settings.getDebuggerDaemonHost();
            m_Port = settings.getDebuggerDaemonPort();
            trace.SendEvent(0, 0);
        }

        public void StartDaemon()
        {
            TraceScope trace = new TraceScope(SOURCEFILE, TRACELEVEL, 2, SOURCEFILE, 0);
            try
            {
                // Guards both queues, which the event handlers fill on other threads while the
                // wait loop below drains them.
                object queueLock = new Object();
                ProcessStartInfo processStartInfo = getStartInfo();
                // With port 1234 the arguments become the quoted config path followed by " -p
                // 1234".
                processStartInfo.Arguments += String.Format(" -p {0}", m_Port);

                string cmd = processStartInfo.FileName + " " + processStartInfo.Arguments;
                trace.SendInfo(0, cmd);

                Process process = new System.Diagnostics.Process();
                process.StartInfo = processStartInfo;
                process.EnableRaisingEvents = true; // enable Exited event
                // Manual-reset handles stay signalled until the loop resets them. The reset comes
                // before the queue is drained, so a line that arrives during draining sets the
                // handle again and is not missed.
                EventWaitHandle gotOutput = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle gotError = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle exited = new EventWaitHandle(false, EventResetMode.ManualReset);

                Queue<string> outputLines = new Queue<string>();
                Queue<string> errorLines = new Queue<string>();

                // At end of stream e.Data is null, and that null is queued too, which is why the
                // drain loop checks for null.
                process.OutputDataReceived +=
                    new DataReceivedEventHandler(
                        delegate(object sender, DataReceivedEventArgs e)
                        {
                            trace.SendInfo(0, e.Data);
                            lock (queueLock)
                            {
                                outputLines.Enqueue(e.Data);
                            }
                            gotOutput.Set();
                        }
                    );

                // Any stderr line, or the null that ends the stream, makes the wait loop abort
                // startup.
                process.ErrorDataReceived +=
                    new DataReceivedEventHandler(
                        delegate(object sender, DataReceivedEventArgs e)
                        {
                            trace.SendEvent(0, e.Data, 0);
                            lock (queueLock)
                            {
                                errorLines.Enqueue(e.Data);
                            }
                            gotError.Set();
                        }
                    );

                process.Exited +=
                    new EventHandler(
                        delegate(object sender, EventArgs e)
                        {
                            exited.Set();
                        }
                        );
                // The handlers are attached before Start and reading begins right after it, so
                // early output is queued rather than lost.
                process.Start();
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();

                // WaitAny returns the lowest signalled index, so pending stdout is handled before
                // stderr or exit when several are set.
                WaitHandle[] waits = new WaitHandle[] { gotOutput, gotError, exited };

                bool foundStartLine = false;
                while (!foundStartLine)
                {
                    // The 20-second limit applies to each wait, not to the whole startup, so every
                    // batch of output restarts it.
                    int index = WaitHandle.WaitAny(waits, 20000, true);
                    switch (index)
                    {
                        case 0: // stdout
                            gotOutput.Reset();
                            // StartsWith is case-sensitive here, so "listening on 1234" matches
                            // but "Listening on 1234" does not.
                            string startPrefix = "listening";
                            string line = null;
                            lock (queueLock)
                            {
                                // The whole queue is drained even after a match, and the outer
                                // loop ends only after this case breaks.
                                while (outputLines.Count > 0)
                                {
                                    line = outputLines.Dequeue();
                                    trace.SendInfo(0, line);
                                    if (line != null)
                                    {
                                        if (line.StartsWith(startPrefix))
                                        {
                                            trace.SendInfo(0, line);
                                            foundStartLine = true;
                                        }
                                    }
                                }
                            }
                            break;
                        case 1: // stderr
                            gotError.Reset();
                            string line2 = "";
                            // This queue is read outside queueLock. If it is empty, line2 stays ""
                            // and the exception carries an empty message.
                            if (errorLines.Count > 0)
                            {
                                line2 = errorLines.Dequeue();
                            }
                            trace.SendEvent(0, "error output start : " + line2, 0);
                            // A null line is the end of stderr, reported with the parameterless
                            // exception.
                            if (line2 == null)
                            {
                                throw new DaemonStartException();
                            }
                            // failed to start
                            throw new DaemonStartException(line2);
                        case 2: // exited
                            // Exiting before the listening line is always a failure, whatever the
                            // exit code.
                            exited.Reset();
                            trace.SendEvent(0, "exited", 0);
                            throw new DaemonStartException("exited");
                        case WaitHandle.WaitTimeout:
                            trace.SendEvent(0, "timed out", 0);
                            throw new DaemonStartException("timed out");
                        default:
                            break;
                    }
                }
                // Stored only on success, so StopDaemon has nothing to kill after a failed start.
                this.daemonProcess = process;
                DebugOutput.WriteFormattedResourceOutput(ResourceIDs.StartedDaemon, new object[] { m_Host, m_Port });
            }
            catch (Exception e)
            {
                // Every failure, including those thrown by getStartInfo, is traced and reported to
                // the debug output, then rethrown to the caller.
                trace.SendEvent(0, "exception", 0);
                trace.SendEvent(0, e.ToString(), 0);
                DebugOutput.WriteResourceOutput(ResourceIDs.FailedToStartDaemon);
                DebugOutput.WriteDebugOutput(e.Message + "db2dainit.exe may already exist. Please stop it as Administrartor");
                throw e;
            }
            finally
            {
                trace.SendEvent(0, 0);
            }
        }

        public void StopDaemon()
        {
            TraceScope trace = new TraceScope(SOURCEFILE, TRACELEVEL, 2, SOURCEFILE, 0);
            try
            {
                // Calling this when nothing was started, or calling it twice, does nothing.
                if (this.daemonProcess != null)
                {
                    try
                    {
                        this.daemonProcess.Kill();
                        // Waits at most 3 seconds. On timeout, DaemonStopException goes to the
                        // outer catch and the field is not cleared.
                        if (!daemonProcess.WaitForExit(3000))
                        {
                            throw new DaemonStopException("Daemon process did not terminated in timeout period.");
                        }
                        this.daemonProcess.Close();
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    this.daemonProcess = null;
                }
            }
            catch (Exception e)
            {
                trace.SendEvent(0, "exception", 0);
                trace.SendEvent(0, e.ToString(), 0);
                throw e;
            }
            finally
            {
                trace.SendEvent(0, 0);
            }
        }

        private System.Diagnostics.ProcessStartInfo getStartInfo()
        {
            // Traced one level deeper than the public methods.
            TraceScope trace = new TraceScope(SOURCEFILE, TRACELEVEL, 3, SOURCEFILE, 0);
            string file;
            string args;
            getFilenameParameter(out file, out args);

            // Both paths are checked, and the message names whichever one is missing first.
            if (!File.Exists(file))
            {
                trace.SendEvent(0, String.Format("Daemon can't be started because {0} doesn't exist", file), 0);
                throw new DaemonStartException(String.Format("Daemon can't be started because {0} doesn't exist", file));
            }
            if (!File.Exists(args))
            {
                trace.SendEvent(0, String.Format("Daemon can't be started because {0} doesn't exist", args), 0);
                throw new DaemonStartException(String.Format("Daemon can't be started because {0} doesn't exist", args));
            }


            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
            // Both paths are wrapped in quotes so that a path with spaces stays one argument.
            processStartInfo.Arguments = String.Format("\"{0}\"", args);
            processStartInfo.CreateNoWindow = true;
            processStartInfo.ErrorDialog = false;
            processStartInfo.ErrorDialogParentHandle = IntPtr.Zero;
            processStartInfo.FileName = "\"" + file + "\"";
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardOutput = true;
            // Stream redirection and BeginOutputReadLine/BeginErrorReadLine require
            // UseShellExecute to be false.
            processStartInfo.UseShellExecute = false;
            processStartInfo.Verb = "";
            processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // The daemon runs in the host process's current directory, not beside the executable.
            processStartInfo.WorkingDirectory = System.Environment.CurrentDirectory;

            trace.SendEvent(0, 0);
            return processStartInfo;
        }

        /// <summary>
        /// Uses the same paths as getStartInfo but returns false instead of throwing when either
        /// file is missing.
        /// </summary>
        public bool DaemonFilesExist()
        {
            bool result = true;
            TraceScope trace = new TraceScope(SOURCEFILE, TRACELEVEL, 2, SOURCEFILE, 0);
            string file;
            string args;
            getFilenameParameter(out file, out args);

            result = File.Exists(file) && File.Exists(args);
            trace.SendEvent(0, result ? 1 : 0);
            return result;
        }

        private static void getFilenameParameter(
            out string aDaemonExecution,
            out string aDaemonP)
        {
            // If db2Dir is C:\X, this yields C:\X\sqllib\db2\bnd\bin\db2dainit.exe and
            // C:\X\cfg\db2daemon.conf.
            string db2Dir = IBM.Data.Tools.db2vc2cs.CommandHelper.GetDB2Path();
            aDaemonExecution = Path.Combine(Path.Combine(Path.Combine(Path.Combine(Path.Combine(db2Dir, @"sqllib"), "db2"), "bnd"), "bin"), "db2dainit.exe");
            aDaemonP = Path.Combine(Path.Combine(db2Dir, @"cfg"), "db2daemon.conf");
        }
    }
}
