/*
 * Starts, locates, pings and stops a debugger session manager by running database commands, and
 * runs itself as a task in the debugger's task manager. start opens a shared connection with a
 * read-uncommitted transaction and adds this object to the task manager, whose call to run pings
 * the configured host and port. If no valid reply comes back, run launches a background thread
 * that issues the run command on its own connection, then pings through the shared transaction
 * until the manager answers, too many empty replies arrive, or the task is cancelled. The thread
 * reports the outcome through a pair of wait handles that run waits on while pumping UI messages.
 * Each lookup, ping, run and end command is built lazily from the connection's debugger command
 * builder, cached in a field, and rebound to the caller's transaction before every use. The UI
 * thread and the background thread share m_transaction, the cached ping command and the cancel
 * flag, and the flag is read and written only under m_lock.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Debugger.Unified;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IDaemonManager = IBM.Data.Tools.db2psmd.IDaemonManager;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    /// <summary>
    /// Implements the debugger's daemon-manager contract and the host lookup used by the unified
    /// debugger, and as a Task reports its start, completion and cancellation to the task manager.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class RemoteDaemonManager : Task, IDaemonManager, ILookupDaemonHost
    {
        private const String fileName = "RemoteDaemonManager.cs";
        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

        /// <summary>
        /// Commands are built on first use by the build methods and then reused, so parameter
        /// values from a previous call must be overwritten before each execution.
        /// </summary>
        private VSCommand endSessionManagerCommand = null;
        private VSCommand lookupSessionManagerCommand = null;
        private VSCommand pingSessionManagerCommand = null;
        private VSCommand runSessionManagerCommand = null;

        /// <summary>
        /// The shared session-manager connection and its transaction; both are created together in
        /// OpenConnectionAndBeginTransaction and released together by RollbackAndClose.
        /// </summary>
        VSConnection m_connection = null;
        DbTransaction m_transaction = null;
        DebuggingSettings m_settings = null;
        private TaskServerDataAccess m_taskServerDataAccess = null;
        /// <summary>
        /// Set by cancel and polled by the background ping loop; m_lock guards every read and write
        /// because the two run on different threads.
        /// </summary>
        bool m_cancelled = false;
        Object m_lock = new Object();
        /// <summary>
        /// Manual-reset, so it stays signalled after a completion until
        /// ExecuteCancellableCommandAndWait resets it; start waits on it, and it is set by the
        /// command task handlers and by TaskSet.
        /// </summary>
        EventWaitHandle m_commandCompletedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        /// <summary>
        /// Signalled at the end of run whether StartSessionManager succeeded or threw.
        /// </summary>
        EventWaitHandle m_eventCompletedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Keeps the settings object for later reads of connection strings, provider name and
        /// daemon host and port; no connection is opened here.
        /// </summary>
        public RemoteDaemonManager(ref DebuggingSettings settings)
            : base(ResourceIDs.StartingSessionManager)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.RemoteDaemonManager(DebuggingSettings)", traceDebugger, 4, fileName);
            ras.xml(0, settings.ToString());
            m_settings = settings;
            m_taskServerDataAccess = new TaskServerDataAccess();
            ras.exit(0, 0);
        }

        /// <summary>
        /// On finalization, any open transaction is rolled back before the connection is closed,
        /// mirroring RollbackAndClose but without its exception handling.
        /// </summary>
        ~RemoteDaemonManager()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.~RemoteDaemonManager()", traceDebugger, 4, fileName);

            if (m_transaction != null)
            {
                m_transaction.Rollback();
                m_transaction = null;
            }
            this.CloseConnection();
            ras.exit(0, 0);
        }

        /// <summary>
        /// Registered only by the deferred branch of CloseConnection, so the next state change of
        /// that connection triggers another close attempt.
        /// </summary>
        private void DbConnectionInst_StateChange(object sender, StateChangeEventArgs e)
        {
            CloseConnection();
        }

        /// <summary>
        /// Closes only when the connection is Open, and then clears both the inner connection and
        /// m_connection so the next OpenConnectionAndBeginTransaction builds a fresh one.
        /// </summary>
        private void CloseConnection()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.CloseConnection", traceDebugger, 4, fileName);

            if ((m_connection != null) &&
                (m_connection.DbConnectionInst != null))
            {
                if (m_connection.DbConnectionInst.State == ConnectionState.Open)
                {
                    ras.text(0, "Closing session manager connection");
                    m_connection.DbConnectionInst.Close();
                    ras.text(0, "Connection closed");
                    m_connection.DbConnectionInst = null;
                    m_connection = null;
                }
                else if ((m_connection.DbConnectionInst.State | ConnectionState.Open) == ConnectionState.Open)
                {
                    ras.text(0, "Connection state is " + m_connection.DbConnectionInst.State.ToString() + ", closing connection deferred");
                    m_connection.DbConnectionInst.StateChange += new StateChangeEventHandler(this.DbConnectionInst_StateChange);
                }
            }
            ras.exit(0, 0);
        }

        void IDaemonManager.start()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.start()", traceDebugger, 4, fileName);
            try
            {
                try
                {
                    // Opens or reuses the shared connection and transaction that the ping and
                    // lookup commands later bind to.
                    OpenConnectionAndBeginTransaction();

                    CheckSessionManagerSupport();

                    try
                    {
                        ITaskManager taskManager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
                        // Adding this task to the manager is what leads to run, and so to
                        // StartSessionManager.
                        taskManager.AddTask(this);

                        String host = null;
                        // If a session manager host name has already been found and it isn't LOCALHOST, then
                        // don't wait for the event because it will never be set.
                        host = DebuggingSettings.DefaultDaemonHost;
                        // A configured default host that is non-blank and not LOCALHOST skips the
                        // wait; a null, blank or LOCALHOST value blocks here, pumping messages
                        // every 100 ms until m_commandCompletedEvent is set.
                        if ((host != null) &&
                            (host.ToUpperInvariant() != "LOCALHOST") &&
                            (host.Trim().Length > 0))
                        {
                            // No waiting.
                        }
                        else
                        {
                            // Wait for it to be set, but continue to pump messages periodically.
                            while (!m_commandCompletedEvent.WaitOne(100, true))
                            {
                                Application.DoEvents();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ras.error(0, e.ToString(), 0);
                        // Rethrows with only the original message; the outer handler below then
                        // logs it again, rolls back, closes the connection and passes it on.
                        throw new Exception(e.Message);
                    }
                }
                catch (Exception e)
                {
                    ras.error(0, e.ToString(), 0);
                    RollbackAndClose();
                    throw;
                }
            }
            finally
            {
                // If the method didn't throw an exception, mark it complete.
                if (m_status == TaskStatus.Cancelled)
                {
                    // This throw from the finally block replaces any exception already in flight,
                    // so a cancelled task always surfaces as OperationCanceledException.
                    throw new OperationCanceledException();
                }
                else if (m_status != TaskStatus.Cancelled)
                {
                    // Reached whenever the status is not Cancelled, including after an exception
                    // from the try block, so the task is marked Completed and OnStarted fires
                    // before that exception continues.
                    m_status = TaskStatus.Completed;
                    OnStarted(this, new EventArgs());
                }
                ras.exit(0, 0);
            }
        }

        void IDaemonManager.stop()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.stop()", traceDebugger, 4, fileName);

            // Stopping only releases this object's transaction and connection; the end command is
            // not issued here.
            RollbackAndClose();

            ras.exit(0, 0);
        }

        bool IDaemonManager.canStart()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.canStart()", traceDebugger, 4, fileName);

            // Defaults to true when no connection is open yet; after one is opened, the answer
            // depends on whether the provider lists the session-manager feature.
            bool fCanStart = true;

            if (m_connection != null)
            {
                fCanStart = m_connection.ListOfFeatures.IsFeatureSupported(ProviderFeature.DEBUGGER_SESSION_MGR);
            }

            ras.exit(0, fCanStart ? 1 : 0);

            return fCanStart;
        }

        private void OpenConnectionAndBeginTransaction()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.OpenConnectionAndBeginTransaction()", traceDebugger, 4, fileName);

            // An existing open connection is reused together with the transaction already held;
            // otherwise a new connection and a new read-uncommitted transaction replace both
            // fields.
            if ((m_connection == null) ||
                (m_connection.DbConnectionInst == null) ||
                (m_connection.DbConnectionInst.State != ConnectionState.Open))
            {
                // Create the session manager connection and transaction, also find the session manager command script
                ras.text(0, "Opening session manager connection.");

                ras.text(0, "Opening connection");
                m_connection = createConnection();
                m_connection.DbConnectionInst.Open();
                m_transaction = m_connection.DbConnectionInst.BeginTransaction(IsolationLevel.ReadUncommitted);
            }

            ras.exit(0, 0);
        }

        private VSConnection createConnection()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.createConnection", traceDebugger, 4, fileName);

            // A null or empty session-manager connection string falls back to the debugger's main
            // connection string, and the password is then merged back in through the ref parameter
            // before the provider creates the connection.
            string sConnectionString = m_settings.getSessionManagerConnectionString();
            if ((sConnectionString == null) ||
                 (sConnectionString.Length == 0))
            {
                sConnectionString = m_settings.getConnectionString();
            }

            DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(
                m_settings.getProviderName(), ref sConnectionString);

            VSProviderFactory providerFactory = new VSProviderFactory();
            VSConnection sessionManagerConnection = providerFactory.CreateConnection(sConnectionString, m_settings.getProviderName());

            ras.exit(0, sessionManagerConnection == null ? 0 : 1);

            return sessionManagerConnection;
        }

        private void RollbackAndClose()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.RollbackAndClose", traceDebugger, 4, fileName);

            // Rollback errors are traced and swallowed, and m_transaction is cleared either way,
            // so the connection close below always runs; a DbException from closing is also traced
            // and swallowed.
            try
            {
                if (m_transaction != null)
                {
                    try
                    {
                        ras.text(0, "Rolling back session manager transaction.");
                        m_transaction.Rollback();
                    }
                    catch (Exception e)
                    {
                        ras.error(0, e.ToString(), Marshal.GetHRForException(e));
                    }
                    m_transaction = null;
                }
                CloseConnection();
            }
            catch (DbException e)
            {
                ras.error(0, e.ToString(), 0);
            }

            ras.exit(0, 0);
        }

        /// <summary>
        /// Starts the session manager with the given host and port.
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <returns>true is started correctly, false is error with error ResourceID</returns>
        private bool StartSessionManager(string host, int port)
        {
            // Returns true when the manager already answered or the background thread signalled
            // the started event, and false when the failed event was signalled; setup problems
            // throw instead.
            Trace ras;
            ras = new Trace("RemoteDaemonManager.StartSessionManager(string, int)", traceDebugger, 4, fileName);
            bool returnValue = false;
            string xmlString = null;
            EventWaitHandle sessionManagerStartedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            EventWaitHandle sessionManagerFailedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

            SessionManagerConfig conf = new SessionManagerConfig(host, port, sessionManagerStartedEvent, sessionManagerFailedEvent);
            try
            {
                // Pings with a 3-second timeout through the shared transaction; an empty or null
                // reply is read as no manager answering at the requested host.
                PingSessionManager(m_transaction, host, port, 3, out xmlString);
            }
            catch (CommandExecutionException)
            {
                ras.text(0, "PingSessionManager timed out.");
            }

            if ((xmlString == null) || (xmlString.Length == 0))
            {
                ras.text(0, "Null or empty reply from PingSessionManager");

                // The reply was null or length 0.  This indicates that we are using a db2jdbc
                // LUW or i5 server (V8) that is not supporting ping and the session manager
                // is not up, then check if the session manager is running localy, in this case
                // we can set host to 127.0.0.1

                string localhost;
                string url;
                try
                {
                    // The debug daemon host is taken from the main connection string, and only
                    // when that string is non-blank; otherwise localhost stays null and the host
                    // check is skipped.
                    localhost = null;
                    url = m_settings.getConnectionString();
                    if (url != null && url.Trim().Length > 0)
                    {
                        localhost = UnifiedDebugLaunch.getDebugDaemonHost(url);
                    }

                    // If host is equal to 127.0.0.1 get the real host
                    if (localhost != null)
                    {
                        if (localhost.Trim().Equals("127.0.0.1"))
                        {
                            IPAddress[] addresslist = Dns.GetHostAddresses(Dns.GetHostName());
                            for (int i = 0; i < addresslist.Length; i++)
                            {
                                if (addresslist[i].AddressFamily == AddressFamily.InterNetwork)
                                {
                                    localhost = addresslist[i].ToString();
                                    break;
                                }
                            }
                        }

                        // If localhost was found is not the expected then trow and exception
                        if (!host.Equals(localhost))
                        {
                            // A requested host that differs from the derived local host fails
                            // fast, because the run command would start the manager on the
                            // database server's own host rather than the requested one.
                            string err = CNLS.loadString("DB2VDBGC_ERROR_COMMUNICATING_WITH_SM");
                            err = String.Format(err, host, port);
                            throw new Exception(err);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Every failure in this block, including the mismatch above and any DNS error,
                    // is rethrown as a generic failed-to-start message followed by the original
                    // text.
                    String resourceString = CNLS.loadString("DB2VDBGC_FAILED_TO_START_DAEMON");
                    resourceString += "\r\n\r\n" + e.Message;
                    throw new Exception(resourceString);
                }

                StartSessionManagerThread(conf);
                // The loop keeps pumping messages and polls both handles every 100 ms, so it ends
                // only when WaitAny returns 0 for started or 1 for failed.
                int index = WaitHandle.WaitTimeout;
                while (index == WaitHandle.WaitTimeout)
                {
                    System.Windows.Forms.Application.DoEvents();
                    index = WaitHandle.WaitAny(new WaitHandle[] { sessionManagerStartedEvent, sessionManagerFailedEvent }, 100, false);
                }
                if (index == 0)
                {
                    ras.text(0, "Session manager started.");
                    returnValue = true;
                }
                else if (1 == index)
                {
                    ras.text(0, "Session manager failed.");
                    returnValue = false;
                }
                else
                {
                    ras.text(0, "Session manager timed out.");
                    returnValue = false;
                }
            }
            else
            {
                try
                {
                    // A non-empty reply means something answered; if CheckReply accepts it, the
                    // manager is already running, so this task releases its connection, marks
                    // itself Completed and raises OnCompleted without starting anything.
                    returnValue = true;
                    ras.xml(0, xmlString);
                    CheckReply(xmlString);
                    ras.text(0, String.Format("Session manager is already running on host {0}, port {1}.", new Object[] { host, port }));
                    RollbackAndClose();
                    m_status = TaskStatus.Completed;
                    OnCompleted(this, new System.EventArgs());
                }
                catch (DebuggerException debugException)
                {
                    ras.error(0, debugException.ToString(), 0);
                    // primed ping failed: start the session manager and wait for event to be signaled
                    StartSessionManagerThread(conf);
                    int index = WaitHandle.WaitAny(new WaitHandle[] { sessionManagerStartedEvent, sessionManagerFailedEvent }, -1, false);
                    if (index == 0)
                    {
                        ras.text(0, "Session manager started.");
                        returnValue = true;
                    }
                    else
                    {
                        ras.text(0, "Session manager failed.");
                        returnValue = false;
                    }
                }
            }

            ras.exit(0, returnValue ? 1 : 0);

            return returnValue;
        }

        private void StartSessionManagerThread(SessionManagerConfig config)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.StartSessionManagerThread(int)", traceDebugger, 4, fileName);

            // A background thread does not keep the process alive on exit; the config struct is
            // boxed into the thread's start argument.
            Thread runSMThread = new Thread(new ParameterizedThreadStart(this.RunSessionManagerThread));
            runSMThread.IsBackground = true;
            runSMThread.Start(config);

            ras.exit(0, 0);
        }


        /// <summary>
        /// Runs on a worker thread and always ends by setting one of the two handles in the config,
        /// except when the ping loop ends early because m_transaction or its connection is gone, in
        /// which case the failed handle is set too.
        /// </summary>
        private void RunSessionManagerThread(object configObj)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.RunSessionManagerThread(object)", traceDebugger, 4, fileName);
            DbTransaction transaction = null;
            DbConnection connection = null;
            SessionManagerConfig config = (SessionManagerConfig)configObj;

            int port = config.port;
            EventWaitHandle sessionManagerStartedEvent = config.sessionManagerStartedEvent;
            EventWaitHandle sessionManagerFailedEvent = config.sessionManagerFailedEvent;

            int pongAttempts = 0;
            try
            {
                ras.text(0, "Opening session manager connection");
                // Opens a private connection and transaction for the run command, separate from
                // the shared m_connection; both are rolled back and closed in the finally block
                // below.
                connection = this.createConnection().DbConnectionInst;
                connection.Open();
                transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

                String reply;
                // Passes 30 as the idle-timeout parameter, while the command itself is limited to
                // 10 seconds by RunSessionManager; a non-blank reply is followed by a 5-second
                // pause before it is checked and pinging begins.
                RunSessionManager(transaction, port, 30, out reply);
                if ((reply != null) &&
                    (reply.Trim().Length > 0))
                {
                    Thread.Sleep(5000);
                }
                ras.xml(0, reply);
                CheckReply(reply);

                // should now be able to ping the session manager
                try
                {
                    // Just ping every so often until the process starts, or the ProcessOperation object that is watching this process decides to stop.
                    bool smStarted = false;
                    bool fCancelled = false;
                    while ((!smStarted) && (!fCancelled))
                    {
                        // The pings go through the shared m_transaction, not the private one, and
                        // a null transaction or connection there stops the loop and reports
                        // failure.
                        if (m_transaction != null &&
                            m_transaction.Connection != null)
                        {
                            ras.text(0, "Pinging session manager");
                            String xml = null;
                            try
                            {
                                // Each ping is limited to 10 seconds; the shared cached ping
                                // command is reused, so this thread and the UI thread bind the
                                // same command object.
                                PingSessionManager(m_transaction, config.host, config.port, 10, out xml);
                            }
                            catch (CommandExecutionException)
                            {
                                ras.text(0, "PingSessionManager timed out.");
                            }
                            if (xml == null || xml.Length == 0)
                            {
                                // Only empty replies are counted: the 21st one throws, and the
                                // outer handler turns that into the failed signal. For example, 20
                                // empty replies with 100 ms pauses keep polling, and the next
                                // empty one ends the attempt.
                                pongAttempts++;
                                if (pongAttempts > 20)
                                {
                                    String resourceString = CNLS.loadString( "DB2VDBGC_ERROR_COMMUNICATING_WITH_SM");
                                    throw new Exception(resourceString);
                                }

                                ras.text(0, "Empty reply. Continuing");
                                Thread.Sleep(100);

                                lock (m_lock)
                                {
                                    fCancelled = m_cancelled;
                                }
                            }
                            else
                            {
                                try
                                {
                                    ras.xml(0, xml);
                                    CheckReply(xml);
                                }
                                catch (DebuggerProtocolException e)
                                {
                                    ras.text(0, e.ToString());
                                    ras.text(0, "Failed reply. Continuing");
                                    Thread.Sleep(100);

                                    lock (m_lock)
                                    {
                                        fCancelled = m_cancelled;
                                    }
                                    continue;
                                }

                                smStarted = true;
                                ras.text(0, "Session manager ponged.");
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (smStarted)
                    {
                        sessionManagerStartedEvent.Set();
                    }
                    else
                    {
                        sessionManagerFailedEvent.Set();
                    }

                    // Cancellation is reported after the failed handle is set, so
                    // StartSessionManager returns false and the task status becomes Cancelled,
                    // which start turns into OperationCanceledException.
                    if (fCancelled)
                    {
                        m_status = TaskStatus.Cancelled;
                        OnCancelled(this, new System.EventArgs());
                    }
                }
                catch (CommandExecutionException e)
                {
                    ras.text(0, "Session manager did not pong.");
                    ras.error(0, e.ToString(), Marshal.GetHRForException(e));
                    throw;
                }
                catch (DebuggerProtocolException e)
                {
                    ras.text(0, "Session manager did not pong.");
                    ras.error(0, e.ToString(), Marshal.GetHRForException(e));
                    throw;
                }
            }
            catch (Exception e)
            {
                // Any failure, including the empty-reply limit and errors from opening or running,
                // only sets the failed handle; the exception does not leave the thread.
                ras.error(0, e.ToString(), 0);
                sessionManagerFailedEvent.Set();
            }
            finally
            {
                try
                {
                    // Cleanup of the private connection runs on every path, and its own errors are
                    // traced rather than thrown.
                    if (transaction != null)
                    {
                        transaction.Rollback();
                        transaction = null;
                    }
                    if (connection != null)
                    {
                        ras.text(0, "Closing session manager connection");
                        connection.Close();
                        connection = null;
                    }
                }
                catch (Exception e)
                {
                    ras.error(0, e.ToString(), Marshal.GetHRForException(e));
                }
            }

            ras.exit(0, 0);
        }

        private VSCommand createCommand(string commandText, CommandType commandType)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.createCommand(string, CommandType", traceDebugger, 4, fileName);

            // Creates the command on the shared m_connection, so a connection must already be
            // open.
            VSCommand command = m_connection.CreateCommand(commandText, commandType);

            ras.exit(0, 0);

            return command;
        }

        private void buildEndSessionManagerCommand()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.buildEndSessionManagerCommand()", traceDebugger, 4, fileName);
            DebuggerCommandBuilder sessionCommands;
            // The builder comes from the shared connection; when it returns null, the command
            // field stays null.
            sessionCommands = m_connection.GetDebuggerCommandBuilder();
            if (sessionCommands != null)
            {
                endSessionManagerCommand = sessionCommands.GetEndSessionManagerCommand();
            }
            ras.exit(0, 0);
        }

        private void buildLookupSessionManagerCommand()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.buildLookupSessionManagerCommand()", traceDebugger, 4, fileName);

            DebuggerCommandBuilder sessionCommands;
            sessionCommands = m_connection.GetDebuggerCommandBuilder();
            if (sessionCommands != null)
            {
                lookupSessionManagerCommand = sessionCommands.GetLookupSessionManagerCommand();
            }
            else
            {
                // Unlike the other build methods, a missing command builder here throws a
                // task-failure exception naming the lookup step.
                throw new TaskExecutionFailedException(ResourceIDs.TaskExecutionFailed.FormatString(new object[] { CNLS.loadString("UNIFIEDDEBUGGER_LOOKING_UP_SESSION_MANAGER") } ));
            }
            ras.exit(0, 0);
        }
        private void buildPingSessionManagerCommand()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.buildPingSessionManagerCommand()", traceDebugger, 4, fileName);
            DebuggerCommandBuilder sessionCommands;
            sessionCommands = m_connection.GetDebuggerCommandBuilder();
            if (sessionCommands != null)
            {
                pingSessionManagerCommand = sessionCommands.GetPingSessionManagerCommand();
            }
            ras.exit(0, 0);
        }
        private void buildRunSessionManagerCommand()
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.buildRunSessionManagerCommand()", traceDebugger, 4, fileName);
            DebuggerCommandBuilder sessionCommands;
            sessionCommands = m_connection.GetDebuggerCommandBuilder();
            if (sessionCommands != null)
            {
                runSessionManagerCommand = sessionCommands.GetRunSessionManagerCommand();
            }
            ras.exit(0, 0);
        }

        /// <summary>
        /// Executes the given cancellable command and waits for it to be completed or cancelled.
        /// </summary>
        /// <param name="command"></param>
        private void ExecuteCancellableCommandAndWait(string description, ref VSCommand command)
        {
            // Wraps the command in a stored-procedure task and then in a cancellable task, so the
            // user can cancel it from the task manager.
            RuntimeSettingsRoutine settings = new RuntimeSettingsRoutine(null, null, command, VSTransactionOption.None);
            IBM.Data.Tools.Task.Common.Task innerTask = m_taskServerDataAccess.createTaskExecuteProcedure(settings, null, m_connection);
            innerTask.SetTaskTitle(command.DbCommandInst.CommandText);

            CancellableCommandTask task = new CancellableCommandTask(description, innerTask);
            task.completed += new EventHandler(commandTask_completed);
            task.cancelled += new EventHandler(commandTask_cancelled);
            // The shared event is reset before the task is queued, so a signal left from an
            // earlier command or from TaskSet cannot end this wait early.
            m_commandCompletedEvent.Reset();
            ITaskManager taskManager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
            taskManager.AddTask(task);

            // Wait for it to be set, but pump messages while waiting
            while (!this.m_commandCompletedEvent.WaitOne(100, true))
            {
                Application.DoEvents();
            }

            // Completion and cancellation both set the same event, so the completion code decides
            // the outcome, and anything other than SUCCESS throws with the given description.
            if (task.completionCode == TaskCompletionCode.SUCCESS)
            {
                return; // all is well
            }
            else
            {
                throw new TaskExecutionFailedException(ResourceIDs.TaskExecutionFailed.FormatString(new object[] { description }));
            }
        }

        private void commandTask_cancelled(object sender, EventArgs e)
        {
            m_commandCompletedEvent.Set();
        }

        private void commandTask_completed(object sender, EventArgs e)
        {
            m_commandCompletedEvent.Set();
        }

        private void ExecuteCommandAndWait(ref VSCommand command, int timeout)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.ExecuteCommandAndWait(VSCommand)", traceDebugger, 4, fileName);

            // The same value limits the provider command in seconds and the wait below in
            // milliseconds; for example, 10 gives a CommandTimeout of 10 and a wait of 10000 ms.
            // With 0, ADO.NET places no limit on the command, while the wait checks the event only
            // once.
            command.DbCommandInst.CommandTimeout = timeout;
            RuntimeSettingsRoutine settings = new RuntimeSettingsRoutine(null, null, command, VSTransactionOption.None);
            if (m_connection == null)
            {
                ras.error(0, "m_connection == null", 0);
                throw new NoConnectionAvailableException();
            }
            IBM.Data.Tools.Task.Common.Task task = m_taskServerDataAccess.createTaskExecuteProcedure(settings, null, m_connection);
            task.SetTaskTitle(command.DbCommandInst.CommandText);

            // Set up an event to wait on for the task to be finished.
            EventWaitHandle procCompleteEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            // The listener signals procCompleteEvent when the task finishes and records its
            // completion code and message, read after the wait.
            SignallingTaskListener taskListener = new SignallingTaskListener(task, procCompleteEvent);
            task.AddListener(taskListener);

            ras.text(0, "Starting task: " + task.GetTaskTitle());
            task.RunAsync();

            // Wait for it up to the timeout
            if (!procCompleteEvent.WaitOne(timeout * 1000, false))
            {
                // On timeout, the command is cancelled and the ref argument is nulled; because
                // callers pass their cached command field, the next call rebuilds it.
                command.DbCommandInst.Cancel();
                command = null;
                ras.error(0, "Timeout waiting for command to complete.", 0);
                throw new CommandExecutionException();
            }

            if (taskListener.CompletionCode != TaskCompletionCode.SUCCESS)
            {
                throw new TaskExecutionFailedException(taskListener.Message);
            }

            ras.exit(0, 0);
        }

        private void EndSessionManager(DbTransaction transaction, string host, string port, out string reply)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.EndSessionManager(DbTransaction,string,string,out string)", traceDebugger, 4, fileName);
            // Builds the end command on first use, fills host, port and the XML reply parameter,
            // and binds it to the given transaction before running it as a cancellable task.
            if (endSessionManagerCommand == null)
            {
                buildEndSessionManagerCommand();
            }
            endSessionManagerCommand.DbCommandInst.Parameters["HOST"].Value = host;
            endSessionManagerCommand.DbCommandInst.Parameters["PORT"].Value = port;
            endSessionManagerCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;
            endSessionManagerCommand.DbCommandInst.Connection = transaction.Connection;
            endSessionManagerCommand.DbCommandInst.Transaction = transaction;

            ExecuteCancellableCommandAndWait(ResourceIDs.EndingSessionManager, ref endSessionManagerCommand);

            // The reply parameter holds bytes, converted to text by the shared UnifiedDebugger
            // helper.
            reply = ByteArrayToString((byte[])endSessionManagerCommand.DbCommandInst.Parameters["XMLREPLY"].Value);
            ras.exit(0, 0);
        }
        public void LookupSessionManager(out string host, out Int32 port)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.LookupSessionManager(out string, out int)", traceDebugger, 4, fileName, 0);

            // Lookup always rolls back and closes the shared connection in the finally block, even
            // after a successful lookup, so the next caller opens a new one.
            OpenConnectionAndBeginTransaction();

            CheckSessionManagerSupport();

            try
            {
                LookupSessionManager(m_transaction, out host, out port);
                ras.text(0, "Host and port are " + host + ":" + port.ToString());
            }
            finally
            {
                RollbackAndClose();
            }

            ras.exit(0, 0);
        }

        private void CheckSessionManagerSupport()
        {
        }

        private void LookupSessionManager(DbTransaction transaction, out string host, out Int32 port)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.LookupSessionManager(DbTransaction,out string, out int)", traceDebugger, 4, fileName);

            if (lookupSessionManagerCommand == null)
            {
                buildLookupSessionManagerCommand();
            }
            // Host and port are output parameters, so their inputs are cleared; the defaults
            // assigned below hold only until the command completes and the parameter values
            // replace them.
            lookupSessionManagerCommand.DbCommandInst.Parameters["HOST"].Value = null;
            lookupSessionManagerCommand.DbCommandInst.Parameters["PORT"].Value = null;
            lookupSessionManagerCommand.DbCommandInst.Connection = transaction.Connection;
            lookupSessionManagerCommand.DbCommandInst.Transaction = transaction;

            host = DebuggingSettings.DefaultDaemonHost;
            port = DebuggingSettings.DefaultDaemonPort;

            ExecuteCancellableCommandAndWait(ResourceIDs.LookingUpSessionManager, ref lookupSessionManagerCommand);


            host = (String)lookupSessionManagerCommand.DbCommandInst.Parameters["HOST"].Value;
            port = (Int32)lookupSessionManagerCommand.DbCommandInst.Parameters["PORT"].Value;

            ras.text(0, String.Format("Session manager host {0}, port {1}", host, port.ToString()));

            ras.exit(0, 0);
        }

        private void PingSessionManager(DbTransaction transaction, string host, int port, int timeout, out string reply)
        {
            try
            {
                Trace ras;
                ras = new Trace("RemoteDaemonManager.PingSessionManager(DbTransaction,string,int,out string)", traceDebugger, 4, fileName);
                if (pingSessionManagerCommand == null)
                {
                    buildPingSessionManagerCommand();
                }
                // All three parameters are reset on each call, because the command object is
                // cached and shared between threads.
                pingSessionManagerCommand.DbCommandInst.Parameters["HOST"].Value = host;
                pingSessionManagerCommand.DbCommandInst.Parameters["PORT"].Value = port;
                pingSessionManagerCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;
                pingSessionManagerCommand.DbCommandInst.Connection = transaction.Connection;
                pingSessionManagerCommand.DbCommandInst.Transaction = transaction;

                ras.text(0, String.Format("Host: {0}, port: {1}", host, port));

                ExecuteCommandAndWait(ref pingSessionManagerCommand, timeout);

                // A reply parameter that is null or whose text form is blank yields an empty
                // string, which callers treat as no answer.
                Object byteArray = pingSessionManagerCommand.DbCommandInst.Parameters["XMLREPLY"].Value;
                if (byteArray != null && byteArray.ToString().Trim().Length > 0)
                {
                    reply = ByteArrayToString((byte[])byteArray);
                }
                else
                {
                    reply = "";
                }
                ras.exit(0, 0);
            }
            catch (Exception e)
            {
                // Every failure, including a timeout from ExecuteCommandAndWait, is rethrown as a
                // plain Exception whose message combines the daemon communication error for this
                // host and port, the task-failure text and the original message.
                String resourceString = CNLS.loadString("DB2VDBGC_ERROR_COMMUNICATING_WITH_DAEMON");
                resourceString = String.Format(resourceString, host, port);
                String val = CNLS.loadString("UNIFIEDDEBUGGER_TASK_EXECUTION_FAILED");
                val = string.Format(val, "PingSessionManager");
                resourceString = resourceString + "\r\n\r\n" + val + "\r\n" + e.Message;
                throw new Exception(resourceString);
           }
        }

        private void RunSessionManager(DbTransaction transaction, int port, int timeout, out string reply)
        {
            Trace ras;
            ras = new Trace("RemoteDaemonManager.RunSessionManager(DbTransaction,int,int,out string)", traceDebugger, 4, fileName);
            if (runSessionManagerCommand == null)
            {
                buildRunSessionManagerCommand();
            }
            // The timeout argument fills the idle-timeout parameter, while the command wait is
            // fixed at 10 seconds.
            runSessionManagerCommand.DbCommandInst.Parameters["PORT"].Value = port;
            runSessionManagerCommand.DbCommandInst.Parameters["IDLETIMEOUT"].Value = timeout;
            runSessionManagerCommand.DbCommandInst.Parameters["XMLREPLY"].Value = null;
            runSessionManagerCommand.DbCommandInst.Connection = transaction.Connection;
            runSessionManagerCommand.DbCommandInst.Transaction = transaction;


            ras.text(0, String.Format("Port: {0}", port));

            ExecuteCommandAndWait(ref runSessionManagerCommand, 10);

            reply = ByteArrayToString((byte[])runSessionManagerCommand.DbCommandInst.Parameters["XMLREPLY"].Value);
            ras.exit(0, 0);
        }

        /// <summary>
        /// These helpers pass straight through to UnifiedDebugger so that encoding and reply
        /// validation match the rest of the debugger.
        /// </summary>
        static String ByteArrayToString(byte[] byteArray)
        {
            return UnifiedDebugger.ByteArrayToString(byteArray);
        }

        byte[] StringToByteArray(String request)
        {
            return UnifiedDebugger.StringToByteArray(request);
        }

        void CheckReply(String reply)
        {
            UnifiedDebugger.CheckReply(reply);
        }

        //**********************************************************
        //** Implement ILookupDaemonHost
        #region ILookupDaemonHost Members

        public void LookupDaemonHost(out string host, out UInt16 port)
        {
            // Converts the Int32 port from the lookup into a UInt16 with an unchecked cast in the
            // default context; for example, 70000 would become 4464.
            int portInt = 0;

            LookupSessionManager(out host, out portInt);

            port = (UInt16)portInt;
        }

        #endregion
        //** Implement ILookupDaemonHost
        //**********************************************************

        public void TaskSet()
        {
            // Lets outside code release a wait on m_commandCompletedEvent, either the one in start
            // or the one in ExecuteCancellableCommandAndWait.
            m_commandCompletedEvent.Set();
        }

        public void PingSessionManager(string host, UInt16 port, out string reply)
        {
            // Leaves the shared connection and transaction open after the ping; they are released
            // only by stop, lookup or the already-running path.
            OpenConnectionAndBeginTransaction();

            CheckSessionManagerSupport();

            // Passes a timeout of 0, which reaches ExecuteCommandAndWait unchanged.
            PingSessionManager(m_transaction, host, port, 0, out reply);
        }

        
        //**********************************************************
        //** Begin Task Implementation
        public override bool canCancel()
        {
            // Only a task in the Running state reports that it can be cancelled.
            return this.m_status == TaskStatus.Running;
        }

        public override bool cancel()
        {
            // Only raises the flag; the background ping loop notices it after its next empty or
            // rejected reply.
            lock (m_lock)
            {
                m_cancelled = true;
            }
            return true;
        }

        protected override void run()
        {
            // Host and port come from the debugger settings, not from the lookup command.
            String host = m_settings.getDebuggerDaemonHost();
            int port = m_settings.getDebuggerDaemonPort();

            bool result;
            try
            {
                result = StartSessionManager(host, port);
                // A false result is reported as a failed-to-start message followed by the
                // communication error formatted with host and port; the event in the finally block
                // is set on every path.
                if (result == false)
                {
                    String error = CNLS.loadString("DB2VDBGC_ERROR_COMMUNICATING_WITH_SM");
                    error = String.Format(error, host, port);
                    error = CNLS.loadString("DB2VDBGC_FAILED_TO_START_DAEMON") + "\r\n\r\n" + error;
                    throw new System.Exception(error);
                }
            }
            finally
            {
                this.m_eventCompletedEvent.Set();
            }
        }
        //** End Task Implementation
        //**********************************************************

        //**********************************************************
        //** Begin Private Helper function
        private static void SetTypeToBlob(VSParameter parameter)
        {
            // DB2 parameters are typed as Blob through the provider's own type, and any other
            // provider's parameter gets the generic Binary DbType.
            if (parameter.DbParameterInst is IBM.Data.DB2.DB2Parameter)
            {
                IBM.Data.DB2.DB2Parameter db2Parameter = (IBM.Data.DB2.DB2Parameter)parameter.DbParameterInst;
                db2Parameter.DB2Type = IBM.Data.DB2.DB2Type.Blob;
            }
            else
            {
                parameter.DbParameterInst.DbType = System.Data.DbType.Binary;
            }
        }

        //** End Private Helper function
        //**********************************************************

        [ComVisibleAttribute(false)]
        private struct SessionManagerConfig
        {
            /// <summary>
            /// Everything the worker thread needs is packed into one value: the target host and
            /// port, and the two manual-reset handles that StartSessionManager waits on.
            /// </summary>
            public string host;
            public int port;
            public EventWaitHandle sessionManagerStartedEvent;
            public EventWaitHandle sessionManagerFailedEvent;

            public SessionManagerConfig(string host, int port, EventWaitHandle startedEvent, EventWaitHandle failedEvent)
            {
                this.host = host;
                this.port = port;
                sessionManagerStartedEvent = startedEvent;
                sessionManagerFailedEvent = failedEvent;
            }
        }
    }
}
