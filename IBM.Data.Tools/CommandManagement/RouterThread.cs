/*
 * Runs a debug session on its own worker thread. The constructor parses the settings, opens any
 * named events they name, and builds the report handler, command manager and daemon manager; it
 * creates the thread but does not start it, so start() must follow. On each pass the worker moves
 * queued commands from the composer to the command manager and passes loaded reports to the report
 * handler, pausing 100 ms between passes. It stops when an abort request or the named stop event
 * ends the loop. Its finally block and tail signal the start and thread-end events, end the
 * session, disconnect and stop the daemon, while stop() joins and disconnects from a separate
 * thread.
 */
#pragma warning disable 1591

namespace IBM.Data.Tools.CommandManagement
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.db2vutlx;
    using IBM.Data.Tools.Debugger;

    [ComVisible(false)]
    public class RouterThread
    {
        private const TraceWriter.TraceCategory TraceComponent = TraceWriter.TraceCategory.Debugger;

        static TraceWriter _mConstructor = new TraceWriter();
        static TraceWriter _mInitialize = new TraceWriter();
        static TraceWriter _mStart_ = new TraceWriter();
        static TraceWriter _mInitializeSession = new TraceWriter();
        static TraceWriter _mProcessCommands = new TraceWriter();
        static TraceWriter _mDoWork = new TraceWriter();
        static TraceWriter _mDoSessionEndingCleanup = new TraceWriter();
        static TraceWriter _mExecuteCommand = new TraceWriter();
        static TraceWriter _mProcessEvents = new TraceWriter();
        static TraceWriter _mGetCommandComposer = new TraceWriter();
        static TraceWriter _mStop_ = new TraceWriter();
        static TraceWriter _mStop = new TraceWriter();
        static TraceWriter _mJoinThread = new TraceWriter();
        static TraceWriter _mRequestThreadAbortion = new TraceWriter();

        private System.Threading.Thread m_callerThread;
        /// <summary>
        /// Receives the session start and end notices and every report that processEvents loads.
        /// </summary>
        private ReportHandler m_threadResults;
        private IBM.Data.Tools.db2vcxml.DebuggingSettings m_DebuggingSettings;
        private CommandComposer m_commandComposer;
        private CommandManager m_commandManager;
        private IBM.Data.Tools.Debugger.IDebugOutput m_debugWindow;
        private DebugSession m_daemonManager;
        /// <summary>
        /// Set only by the first requestThreadAbortion call, so later calls take the
        /// already-requested path; guarded by lock(this).
        /// </summary>
        private bool m_stopSessionRequested;
        /// <summary>
        /// Read by processCommands under lock(this); once it is true, the worker leaves its loop
        /// after the current pass.
        /// </summary>
        private bool m_threadAbortRequestedViaDebugWindow;
        /// <summary>
        /// Optional named events from the settings; each stays null when its name is absent, and
        /// every use checks for null.
        /// </summary>
        private System.Threading.EventWaitHandle m_StopEvent;
        private System.Threading.EventWaitHandle m_StartEvent;
        private System.Threading.EventWaitHandle m_ThreadEndEvent;
        /// <summary>
        /// Pause between processCommands passes in doWork, so an abort or stop is seen within about
        /// this delay plus one pass.
        /// </summary>
        private int m_sleepTimeInMs = 100;
        private int m_sessionID = -1;

        public RouterThread(IController controller, string settingsXml, string routerPath) {
            _mConstructor.a(System.Reflection.MethodBase.GetCurrentMethod().Name, TraceComponent, 4, System.IO.Path.GetFileName("RouterThread.cs"), 1);
            initialize(new CommandComposer(this, routerPath), settingsXml, controller);
            _mConstructor.a(2, 0);
        }

        private void initialize(CommandComposer composer, string settingsXml, IController controller) {
            _mInitialize.a(System.Reflection.MethodBase.GetCurrentMethod().Name, TraceComponent, 4, System.IO.Path.GetFileName("RouterThread.cs"), 3);
            _mInitialize.a(m_callerThread == null, 4, System.Reflection.MethodBase.GetCurrentMethod().Name);
            m_DebuggingSettings = new IBM.Data.Tools.db2vcxml.DebuggingSettings(settingsXml);
            if (m_DebuggingSettings.hasSessionID()) {
                m_sessionID = m_DebuggingSettings.getSessionID();
                _mInitialize.c(0, string.Format("DebugSession - ID assigned to debug session: {0}", m_sessionID));
            }
            if (m_DebuggingSettings.hasStopEventName()) {
                // When a named event already exists, the initial-state argument is ignored. Reset
                // clears any signal left on it so the stop poll in processCommands starts
                // unsignalled; the start and thread-end events below are handled the same way.
                m_StopEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, m_DebuggingSettings.getStopEventName());
                m_StopEvent.Reset();
            }
            if (m_DebuggingSettings.hasStartEventName()) {
                m_StartEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, m_DebuggingSettings.getStartEventName());
                m_StartEvent.Reset();
            }
            if (m_DebuggingSettings.hasThreadEndEventName()) {
                m_ThreadEndEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, m_DebuggingSettings.getThreadEndEventName());
                m_ThreadEndEvent.Reset();
            }
            // A controller that also implements IDebugOutput is added as an output listener, so
            // the DebugOutput messages written in doWork reach it; doWork removes it when the
            // worker ends.
            if (controller is IBM.Data.Tools.Debugger.IDebugOutput) {
                m_debugWindow = (IBM.Data.Tools.Debugger.IDebugOutput) controller;
                IBM.Data.Tools.Debugger.DebugOutput.AddOutputListener(m_debugWindow);
            }
            m_threadResults = new ReportHandler(controller);
            m_commandComposer = composer;
            m_commandManager = new CommandManager(m_DebuggingSettings);
            // The DebugSession built here is started in initializeSession and stopped at the end
            // of doWork.
            m_daemonManager = DaemonManagerFactory.Create(m_DebuggingSettings);
            // The thread is only created here; start() launches it, which lets RouterFactory
            // configure the composer first.
            m_callerThread = new System.Threading.Thread(new System.Threading.ThreadStart(doWork));
            m_callerThread.Name = GetType().Name;
            _mInitialize.a(5, 0);
        }

        public void start() {
            _mStart_.a(System.Reflection.MethodBase.GetCurrentMethod().Name, TraceComponent, 4, System.IO.Path.GetFileName("RouterThread.cs"), 6);
            m_callerThread.Start();
            _mStart_.a(7, 0);
        }

        public void initializeSession() {
            _mInitializeSession.a(System.Reflection.MethodBase.GetCurrentMethod().Name, TraceComponent, 4, System.IO.Path.GetFileName("RouterThread.cs"), 8);
            // If the command manager is already open, startup is skipped, so the daemon is not
            // started a second time.
            if (m_commandManager.IsOpen()) {
                _mInitializeSession.a(46, System.Reflection.MethodBase.GetCurrentMethod().Name, 0);
            } else {
                try {
                    // The daemon starts before the command manager executes, and SessionStarted is
                    // reported only after both succeed. Any failure is rethrown to doWork, whose
                    // catch blocks report it.
                    m_daemonManager.Start();
                    m_commandManager.Execute();
                    m_threadResults.SessionStarted();
                } catch (System.Exception ex) {
                    _mInitializeSession.c(68, ex.ToString());
                    throw;
                }
            }
            _mInitializeSession.a(9, 0);
        }

        public bool processCommands() {
            _mProcessCommands.a(System.Reflection.MethodBase.GetCurrentMethod().Name, TraceComponent, 8, System.IO.Path.GetFileName("RouterThread.cs"), 10);
            bool result;
            NamedBlob command;
            bool moreCommands;
            result = false;
            command = null;
            moreCommands = true;
            // Drains the composer's queue completely, in dequeue order, before any reports are
            // read; reports are then handled on every pass, even one with no commands.
            while (moreCommands) {
                command = m_commandComposer.DequeueCommand();
                if (command == null) {
                    moreCommands = false;
                } else {
                    executeCommand(command);
                }
            }
            processEvents();
            lock (this) {
                // An abort request takes precedence, and the stop event is polled only when no
                // abort was requested.
                result = m_threadAbortRequestedViaDebugWindow;
            }
            if (result) {
                _mProcessCommands.c(77, System.Reflection.MethodBase.GetCurrentMethod().Name);
            } else if (m_StopEvent != null) {
                // A zero timeout polls without blocking; the event is manual-reset, so once it is
                // signalled every later poll also returns true.
                result = m_StopEvent.WaitOne(0, false);
                if (result) {
                    _mProcessCommands.c(0, global::Module.DecodeString("", 18));
                }
            }
            _mProcessCommands.a(20, result ? 1 : 0);
            return result;
        }

        /// <summary>
        /// Worker thread body. Exceptions from the session are caught and reported here, so the
        /// thread ends without throwing, and the finally block runs the shutdown steps whatever the
        /// outcome.
        /// </summary>
        public void doWork() {
            _mDoWork.a(global::Module.DecodeString("", 0), TraceComponent, 4, global::Module.DecodeString("", 0), 21);
            try {
                try {
                    initializeSession();
                    bool finished = false;
                    while (!finished) {
                        // For example, with no abort or stop, each pass returns false and the
                        // thread sleeps 100 ms, so a command queued just after a pass waits about
                        // that long.
                        finished = processCommands();
                        if (!finished) {
                            System.Threading.Thread.Sleep(m_sleepTimeInMs);
                        }
                    }
                } catch (System.Threading.ThreadAbortException) {
                    _mDoWork.c(64, global::Module.DecodeString("", 0));
                    // ResetAbort cancels the abort so the listener removal and thread-end signal
                    // after the finally block still run; without it the abort is raised again at
                    // the end of the catch.
                    System.Threading.Thread.ResetAbort();
                } catch (DB2Exception ex) {
                    IBM.Data.Tools.Debugger.DebugOutput.WriteDebugOutput((string) IBM.Data.Tools.Debugger.ResourceIDs.FatalException + " -- " + Environment.NewLine);
                    // Each DB2Error puts only its message on the debug output, while the longer
                    // text built from index, native code, source and SQL state goes to _mDoWork.
                    for (int index = 0; index < ex.Errors.Count; index++) {
                        DB2Error error = ex.Errors[index];
                        string errorText = index.ToString() + " -- " + error.Message + " -- " + error.NativeError.ToString() + " -- " + error.Source + " -- " + error.SQLState;
                        _mDoWork.a(55, errorText, 0);
                        IBM.Data.Tools.Debugger.DebugOutput.WriteDebugOutput(error.Message + " -- " + Environment.NewLine);
                    }
                    _mDoWork.a(56, ex.StackTrace, 0);
                } catch (System.Exception ex) {
                    IBM.Data.Tools.Debugger.DebugOutput.WriteDebugOutput((string) IBM.Data.Tools.Debugger.ResourceIDs.FatalException + " -- " + Environment.NewLine);
                    IBM.Data.Tools.Debugger.DebugOutput.WriteDebugOutput(ex.Message + " -- " + Environment.NewLine);
                    _mDoWork.a(57, ex.ToString(), 0);
                }
            } finally {
                // Set on every exit from the try, normal or failed, so anything waiting on the
                // start event is released even when the session never started.
                if (m_StartEvent != null)
                    m_StartEvent.Set();
                m_threadResults.SessionEnded();
                // The connection is closed before the daemon is stopped, and errors from stopping
                // the daemon are swallowed so the listener removal and thread-end signal still
                // run.
                doSessionEndingCleanup();
                try {
                    m_daemonManager.Stop();
                } catch (System.Exception) { }
            }
            if (m_debugWindow != null) {
                IBM.Data.Tools.Debugger.DebugOutput.RemoveOutputListener(m_debugWindow);
                m_debugWindow = null;
            }
            // Signalled last, after cleanup and listener removal.
            if (m_ThreadEndEvent != null)
                m_ThreadEndEvent.Set();
            _mDoWork.a(25, 0);
        }

        /// <summary>
        /// Called both by the worker at its end and by stopAndCleanup on another thread. Locking
        /// the command manager serialises the two calls, and the IsOpen check means only an open
        /// connection is disconnected. Errors are logged, not thrown.
        /// </summary>
        private void doSessionEndingCleanup() {
            _mDoSessionEndingCleanup.c(22, global::Module.DecodeString("", 8));
            lock (m_commandManager) {
                _mDoSessionEndingCleanup.c(23, global::Module.DecodeString("", 8));
                try {
                    if (m_commandManager.IsOpen())
                        m_commandManager.Disconnect();
                } catch (DB2Exception ex) {
                    IBM.Data.Tools.Debugger.Db2ErrorLogger.WriteDb2Errors(_mDoSessionEndingCleanup, ex, 58);
                } catch (System.Exception ex) {
                    IBM.Data.Tools.Debugger.Db2ErrorLogger.WriteException(_mDoSessionEndingCleanup, ex, 59);
                }
            }
            _mDoSessionEndingCleanup.c(24, global::Module.DecodeString("", 8));
            _mDoSessionEndingCleanup.a(0, 0);
        }

        private void executeCommand(NamedBlob command) {
            _mExecuteCommand.a(global::Module.DecodeString("", 13), TraceComponent, 4, global::Module.DecodeString("", 13), 26);
            m_commandManager.SaveData(command);
            _mExecuteCommand.a(27, 0);
        }

        private void processEvents() {
            bool moreReports;
            NamedBlob report;
            _mProcessEvents.a(global::Module.DecodeString("", 17), TraceComponent, 8, global::Module.DecodeString("", 17), 28);
            moreReports = true;
            // Stops when Load returns null or when HasMoreRows returns false, and the report just
            // loaded is still handled in the second case. For example, if Load gives R1 with
            // HasMoreRows true, then R2 with false, both are handled and Load is not called a
            // third time.
            while (moreReports) {
                report = m_commandManager.Load();
                if (report == null) {
                    moreReports = false;
                } else {
                    moreReports = m_commandManager.HasMoreRows();
                    m_threadResults.HandleReport(report.Name(), report.Data());
                }
            }
            _mProcessEvents.a(30, 0);
        }

        /// <summary>
        /// Returns the composer passed in at construction; RouterFactory hands this object out as
        /// the IRouter.
        /// </summary>
        public CommandComposer Composer {
            get {
                _mGetCommandComposer.a(global::Module.DecodeString("", 0), TraceComponent, 4, global::Module.DecodeString("", 0), 31);
                _mGetCommandComposer.a(32, m_commandComposer != null ? 1 : 0);
                return m_commandComposer;
            }
        }

        /// <summary>
        /// Ends the session from another thread: the flag it sets is read by processCommands, so
        /// the worker finishes its current pass and leaves the loop. The test and set happen under
        /// one lock, so only one caller takes the first-call path.
        /// </summary>
        public void requestThreadAbortion() {
            bool alreadyRequested;
            _mRequestThreadAbortion.a(global::Module.DecodeString("", 1), TraceComponent, 4, global::Module.DecodeString("", 1), 39);
            alreadyRequested = false;
            lock (this) {
                alreadyRequested = m_stopSessionRequested;
                if (!alreadyRequested)
                    m_stopSessionRequested = true;
            }
            if (alreadyRequested) {
                _mRequestThreadAbortion.c(81, System.Reflection.MethodBase.GetCurrentMethod().Name);
            } else {
                _mRequestThreadAbortion.c(75, "Get Current Command");
                _mRequestThreadAbortion.c(76, "Done Command");
                lock (this) {
                    m_threadAbortRequestedViaDebugWindow = true;
                }
                _mRequestThreadAbortion.c(80, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            _mRequestThreadAbortion.a(43, 0);
        }

        /// <summary>
        /// Returns true when there is no thread or it is not running; otherwise it waits up to
        /// timeoutInMs and returns whether the thread ended.
        /// </summary>
        private bool joinThread(int timeoutInMs) {
            bool joined;
            _mJoinThread.a(global::Module.DecodeString("", 2), TraceComponent, 4, global::Module.DecodeString("", 2), 44);
            joined = true;
            if (m_callerThread != null && m_callerThread.IsAlive)
                joined = m_callerThread.Join(timeoutInMs);
            _mJoinThread.a(45, joined ? 1 : 0);
            return joined;
        }

        /// <summary>
        /// Returns at once: the join and cleanup run on a new thread, so stop never waits out the 3
        /// second join itself.
        /// </summary>
        public void stop() {
            _mStop.a(global::Module.DecodeString("", 11), TraceComponent, 2, global::Module.DecodeString("", 11), 52);
            new System.Threading.Thread(new System.Threading.ThreadStart(stopAndCleanup)).Start();
            _mStop.a(53, 0);
        }

        /// <summary>
        /// Waits up to 3000 ms for the worker, then disconnects whether or not it finished; the
        /// three branches differ only in the _mStop_ call they make.
        /// </summary>
        public void stopAndCleanup() {
            System.Threading.Thread workerThread;
            _mStop_.a(global::Module.DecodeString("", 0), TraceComponent, 3, global::Module.DecodeString("", 0), 65);
            workerThread = null;
            joinThread(3000);
            lock (this) {
                workerThread = m_callerThread;
            }
            if (workerThread == null) {
                _mStop_.c(70, global::Module.DecodeString("", 0));
            } else if (workerThread.IsAlive) {
                _mStop_.c(66, global::Module.DecodeString("", 0));
            } else {
                _mStop_.c(69, global::Module.DecodeString("", 0));
            }
            doSessionEndingCleanup();
            _mStop_.a(67, 0);
        }
    }
}

#pragma warning restore 1591
