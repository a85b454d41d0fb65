/*
 * Drives a debug session against a session manager reached through a database connection. It opens
 * a connection with a read-uncommitted transaction, checks the ClientAttr provider feature, then
 * pings, looks up, runs or ends the session manager through commands built lazily by qh's debugger
 * command builder. Commands run either as UI tasks through RunTaskCommand, which waits on qc while
 * pumping Windows messages, or directly through ExecuteCommand with a timeout in seconds.
 * ConnectSessionManager pings first and, when no reply comes back, starts a background thread that
 * runs the session manager on its own connection and then polls with pings until a reply passes
 * CheckReply, the qm flag set by RequestCancel is seen, or qi is cleared. Command building and
 * task execution both go through qh, so OpenConnection must run before any of them, and
 * ReleaseConnection or CloseSession undoes it.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Data;
using System.Data.Common;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger;
using System.Security.Permissions;
using IBM.Data.DB2;
using IBM.Data.Tools.Debugger.Unified;
using System.Windows.Forms;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DebugSessionClient : IBM.Data.Tools.Debugger.SessionBase, IDebugSession, IDebugCleanup
    {
        /// <summary>
        /// Rolls back the transaction in qi before closing the connection, so nothing done under it
        /// is kept. The rollback is not wrapped here, unlike in ReleaseConnection, so if it throws,
        /// the exception propagates and CloseConnection is not reached.
        /// </summary>
        protected override void CloseSession()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 1;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            if (qi != null)
            {
                qi.Rollback();
                qi = null;
            }
            this.CloseConnection();
            trace.a(0, 0);
        }

        /// <summary>
        /// Handler attached by CloseConnection to a connection that was not open at close time; any
        /// later state change on that connection triggers another close attempt.
        /// </summary>
        private void OnConnectionStateChange(object sender, System.Data.StateChangeEventArgs e)
        {
            this.CloseConnection();
        }

        /// <summary>
        /// Closes the connection held in qh only when its state is exactly Open, then clears both
        /// the connection reference and qh so that OpenConnection builds a fresh one next time. If
        /// qh or its connection is already null, nothing happens.
        /// </summary>
        private void CloseConnection()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 14;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 2, Module.a(Module.Temp.a61, key));

            if (qh != null)
            {
                if (qh.DbConnectionInst != null)
                {
                    if (qh.DbConnectionInst.State == System.Data.ConnectionState.Open)
                    {
                        trace.c(0, Module.a(Module.Temp.a61, key));
                        qh.DbConnectionInst.Close();
                        trace.c(0, Module.a(Module.Temp.a61, key));
                        qh.DbConnectionInst = null;
                        qh = null;
                    }
                    else if ((qh.DbConnectionInst.State | System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open)
                    {
                        trace.c(0, Module.a(Module.Temp.a61, key) + qh.DbConnectionInst.State.ToString() + Module.a(Module.Temp.a61, key));
                        qh.DbConnectionInst.StateChange += new System.Data.StateChangeEventHandler(this.OnConnectionStateChange);
                    }
                }
            }
            trace.a(0, 0);
        }

        /// <summary>
        /// Opens the connection, rejects providers without the ClientAttr feature, and registers
        /// this session with the package's task manager. When the default daemon host is null,
        /// blank or equal to the stored comparison string, it blocks until qc is signalled, polling
        /// every 100 ms and pumping Windows messages so the UI stays responsive.
        /// </summary>
        void IDebugSession.a()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 1;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 2, Module.a(Module.Temp.a61, key));
            try
            {
                this.OpenConnection();
                this.EnsureFeatureSupported();
                try
                {
                    IBM.Data.Tools.Debugger.ITaskManager taskManager = IBM.Data.Tools.Debugger.DebuggerPackage.s_Instance.GetService<IBM.Data.Tools.Debugger.ITaskManager>();
                    taskManager.AddTask(this);

                    string host = null;
                    host = IBM.Data.Tools.db2vcxml.DebuggingSettings.DefaultDaemonHost;
                    if (host == null || host.ToUpper() == Module.a(Module.Temp.a144, key) || host.Trim().Length <= 0)
                    {
                        // The 100 ms slices let Application.DoEvents run between waits; a single
                        // blocking wait would freeze the UI thread that may have to process the
                        // events that signal qc.
                        while (!qc.WaitOne(100, true))
                        {
                            Application.DoEvents();
                        }
                    }
                }
                catch (IBM.Data.Tools.Debugger.TaskFailedException exception)
                {
                    trace.a(0, exception.ToString(), 0);
                    // TaskFailedException is wrapped before leaving the inner try, so the outer
                    // catch sees DebugWrapperException, logs it, releases the connection and
                    // rethrows the wrapper.
                    throw new IBM.Data.Tools.Debugger.DebugWrapperException(exception);
                }
            }
            catch (Exception exception)
            {
                trace.a(0, exception.ToString(), 0);
                // On any failure the transaction and connection opened above are rolled back and
                // closed before the exception is rethrown, so a failed start does not leave qh or
                // qi holding resources.
                this.ReleaseConnection();
                throw;
            }
            finally
            {
                // If the phase has become d, for example through LaunchThreadProc after a cancel,
                // an OperationCanceledException is thrown from the finally block. It takes the
                // place of any exception already propagating, and the phase update and
                // notification below are skipped.
                if (eu == IBM.Data.Tools.Debugger.SessionPhase.d)
                {
                    throw new System.OperationCanceledException();
                }
                eu = IBM.Data.Tools.Debugger.SessionPhase.c;
                this.e(this, new System.EventArgs());
                trace.a(0, 0);
            }
        }

        /// <summary>
        /// Cleanup entry point that rolls back qi and closes the connection; failures are logged
        /// and swallowed inside ReleaseConnection.
        /// </summary>
        void IDebugCleanup.b()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 5;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 2, Module.a(Module.Temp.a61, key));
            this.ReleaseConnection();
            trace.a(0, 0);
        }

        /// <summary>
        /// Returns true when there is no connection in qh yet; otherwise it reports whether the
        /// provider supports ClientAttr, the same test that EnsureFeatureSupported enforces.
        /// </summary>
        bool IDebugSession.b()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 12;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 2, Module.a(Module.Temp.a61, key));
            bool result = true;
            if (qh != null)
                result = qh.ListOfFeatures.IsFeatureSupported(ProviderFeature.ClientAttr);
            trace.a(0, result ? 1 : 0);
            return result;
        }

        /// <summary>
        /// Reuses the existing connection when it is open; otherwise it builds a new VSConnection,
        /// opens it, and begins a ReadUncommitted transaction that is stored in qi. Later lookups
        /// and pings use qi, so every caller of this method must eventually release it.
        /// </summary>
        private void OpenConnection()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 15;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));

            if (qh == null || qh.DbConnectionInst == null || qh.DbConnectionInst.State != System.Data.ConnectionState.Open)
            {
                trace.c(0, Module.a(Module.Temp.a61, key));
                trace.c(0, Module.a(Module.Temp.a61, key));
                qh = CreateConnection();
                qh.DbConnectionInst.Open();
                qi = qh.DbConnectionInst.BeginTransaction(IsolationLevel.ReadUncommitted);
            }
            trace.a(0, 0);
        }

        /// <summary>
        /// Prefers the session-manager connection string from qj and falls back to the general one
        /// when that is null or empty. The chosen string then has its password filled in by
        /// reference before the provider factory creates the connection, so the returned object is
        /// not yet open.
        /// </summary>
        private VSConnection CreateConnection()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 12;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            string connectionString = qj.getSessionManagerConnectionString();
            if (connectionString == null || connectionString.Length == 0)
                connectionString = qj.getConnectionString();

            IBM.Data.Tools.Debugger.DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(qj.getProviderName(), ref connectionString);
            VSProviderFactory factory = new VSProviderFactory();
            VSConnection connection = factory.CreateConnection(connectionString, qj.getProviderName());
            trace.a(0, (connection == null ? 0 : 1));
            return connection;
        }

        /// <summary>
        /// Rollback errors are logged with their HRESULT and swallowed, and qi is cleared whether
        /// or not the rollback succeeded. A DbException raised while closing is also logged and
        /// swallowed, so this method is intended not to throw for database errors.
        /// </summary>
        private void ReleaseConnection()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 4;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            try
            {
                if (qi != null)
                {
                    try
                    {
                        trace.c(0, Module.a(Module.Temp.a61, key));
                        qi.Rollback();
                    }
                    catch (Exception exception1)
                    {
                        trace.a(0, exception1.ToString(), Marshal.GetHRForException(exception1));
                    }
                    qi = null;
                }
                this.CloseConnection();
            }
            catch (DbException exception)
            {
                trace.a(0, exception.ToString(), 0);
            }
            trace.a(0, 0);
        }

        /// <summary>
        /// Returns true when a session manager is reachable at host and port, either because a ping
        /// gets a reply that passes CheckReply, or because the launch thread signals startedEvent.
        /// Both events are manual-reset and created per call, so a signal from one attempt cannot
        /// be seen by another.
        /// </summary>
        private bool ConnectSessionManager(string host, int port)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 9;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            bool result = false;
            string reply = null;

            EventWaitHandle startedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            EventWaitHandle errorEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

            SessionStartArgs args = new SessionStartArgs(host, port, startedEvent, errorEvent);

            // The ping waits at most 3 seconds. A timeout surfaces as CommandCancelledException,
            // which is swallowed here so that reply stays null and the launch path below is taken.
            try
            {
                PingSessionManager(qi, host, port, 3, out reply);
            }
            catch (CommandCancelledException)
            {
                trace.c(0, Module.a(Module.Temp.a61, key));
            }

            if (reply == null || reply.Length == 0)
            {
                trace.c(0, Module.a(Module.Temp.a61, key));
                this.StartLaunchThread(args);

                // WaitAny returns 258 when the 100 ms wait times out, 0 when startedEvent is set
                // and 1 when errorEvent is set; the loop pumps messages between timeouts until one
                // of the events fires.
                int signaled = 258; // WaitHandle.WAIT_TIMEOUT
                while (signaled == 258)
                {
                    Application.DoEvents();
                    signaled = WaitHandle.WaitAny(new WaitHandle[] { startedEvent, errorEvent }, 100, false);
                }

                if (signaled == 0)
                {
                    trace.c(0, Module.a(Module.Temp.a61, key));
                    result = true;
                }
                else if (signaled == 1)
                {
                    trace.c(0, Module.a(Module.Temp.a61, key));
                    result = false;
                }
                else
                {
                    trace.c(0, Module.a(Module.Temp.a61, key));
                    result = false;
                }
            }
            else
            {
                // A non-empty reply means a session manager already answered. If CheckReply
                // accepts it, this session's connection is released and the phase becomes c; if it
                // raises TaskFailedException, the launch thread is started instead.
                try
                {
                    result = true;
                    trace.a(0, reply);
                    CheckReply(reply);
                    trace.c(0, string.Format(Module.a(Module.Temp.a61, key), host, port));
                    this.ReleaseConnection();
                    eu = IBM.Data.Tools.Debugger.SessionPhase.c;
                    this.d(this, new System.EventArgs());
                }
                catch (IBM.Data.Tools.Debugger.TaskFailedException exception)
                {
                    trace.a(0, exception.ToString(), 0);
                    this.StartLaunchThread(args);
                    // This wait has no timeout and pumps no messages, so the calling thread blocks
                    // until the launch thread sets one of the two events.
                    WaitHandle[] handles = new WaitHandle[] { startedEvent, errorEvent };
                    int signaled = WaitHandle.WaitAny(handles);
                    if (signaled == 0)
                    {
                        trace.c(0, Module.a(Module.Temp.a61, key));
                        result = true;
                    }
                    else
                    {
                        trace.c(0, Module.a(Module.Temp.a61, key));
                        result = false;
                    }
                }
            }
            trace.a(0, result ? 1 : 0);
            return result;
        }

        /// <summary>
        /// Runs LaunchThreadProc on a background thread, which does not keep the process alive at
        /// shutdown. The args struct is boxed, so the thread gets its own copy, while the two wait
        /// handles inside it are shared references.
        /// </summary>
        private void StartLaunchThread(SessionStartArgs args)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 14;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            Thread thread = new Thread(new ParameterizedThreadStart(this.LaunchThreadProc));
            thread.IsBackground = true;
            thread.Start((object)args);
            trace.a(0, 0);
        }

        /// <summary>
        /// Starts the session manager on a connection and transaction private to this thread, then
        /// waits for it to answer pings made on qi. It always ends by setting exactly one of the
        /// two events: startedEvent after an accepted ping reply, and errorEvent on cancellation,
        /// when qi becomes null, or on any exception.
        /// </summary>
        private void LaunchThreadProc(object state)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 9;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));

            DbTransaction transaction = null;
            DbConnection connection = null;

            SessionStartArgs args = (SessionStartArgs)state;
            string host = args.Host;
            int port = args.Port;
            EventWaitHandle startedEvent = args.StartedEvent;
            EventWaitHandle errorEvent = args.ErrorEvent;

            try
            {
                trace.c(0, Module.a(Module.Temp.a61, key));
                connection = CreateConnection().DbConnectionInst;
                connection.Open();
                transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);

                string runReply;
                // The 30 seconds only go into a command parameter; the client-side wait in
                // RunSessionManager is fixed at 10 seconds.
                RunSessionManager(transaction, port, 30, out runReply);
                trace.a(0, runReply);
                CheckReply(runReply);

                try
                {
                    bool done = false;
                    bool cancelled = false;
                    // Each pass pings with a 10 second limit. After an empty reply or a rejected
                    // one, it sleeps 100 ms and then reads the qm flag under the ql lock, so a
                    // cancel requested through RequestCancel ends the loop within one ping plus
                    // 100 ms.
                    while (!done && !cancelled)
                    {
                        // The pings use qi, the transaction from the session's own connection;
                        // once ReleaseConnection clears it, the loop stops without reaching done.
                        if (qi != null)
                        {
                            trace.c(0, Module.a(Module.Temp.a61, key));
                            string pingReply = null;
                            try
                            {
                                PingSessionManager(qi, host, port, 10, out pingReply);
                            }
                            catch (CommandCancelledException)
                            {
                                trace.c(0, Module.a(Module.Temp.a61, key));
                            }

                            if (pingReply != null && pingReply.Length != 0)
                            {
                                try
                                {
                                    trace.a(0, pingReply);
                                    CheckReply(pingReply);
                                    done = true;
                                    trace.c(0, Module.a(Module.Temp.a61, key));
                                }
                                catch (ReplyException exception)
                                {
                                    trace.c(0, exception.ToString());
                                    trace.c(0, Module.a(Module.Temp.a61, key));
                                    Thread.Sleep(100);
                                    object lockObject;
                                    Monitor.Enter(lockObject = ql);
                                    try
                                    {
                                        cancelled = qm;
                                    }
                                    finally
                                    {
                                        Monitor.Exit(lockObject);
                                    }
                                }
                            }
                            else
                            {
                                trace.c(0, Module.a(Module.Temp.a61, key));
                                Thread.Sleep(100);
                                object lockObject;
                                Monitor.Enter(lockObject = ql);
                                try
                                {
                                    cancelled = qm;
                                }
                                finally
                                {
                                    Monitor.Exit(lockObject);
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (done)
                        startedEvent.Set();
                    else
                        errorEvent.Set();

                    // Cancellation moves the phase to d, which makes IDebugSession.a throw
                    // OperationCanceledException when it finishes.
                    if (cancelled)
                    {
                        eu = IBM.Data.Tools.Debugger.SessionPhase.d;
                        this.c(this, new System.EventArgs());
                    }
                }
                catch (CommandCancelledException exception)
                {
                    trace.c(0, Module.a(Module.Temp.a61, key));
                    trace.a(0, exception.ToString(), Marshal.GetHRForException(exception));
                    throw;
                }
                catch (ReplyException exception)
                {
                    trace.c(0, Module.a(Module.Temp.a61, key));
                    trace.a(0, exception.ToString(), Marshal.GetHRForException(exception));
                    throw;
                }
            }
            catch (Exception exception)
            {
                trace.a(0, exception.ToString(), 0);
                errorEvent.Set();
            }
            finally
            {
                // The thread owns this connection and transaction, so it rolls them back and
                // closes them on every exit path. Errors while doing so are only logged, because
                // the outcome has already been reported through the events.
                try
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                        transaction = null;
                    }
                    if (connection != null)
                    {
                        trace.c(0, Module.a(Module.Temp.a61, key));
                        connection.Close();
                        connection = null;
                    }
                }
                catch (Exception exception)
                {
                    trace.a(0, exception.ToString(), Marshal.GetHRForException(exception));
                }
            }
            trace.a(0, 0);
        }

        /// <summary>
        /// Requires qh to be set; the command is created on qh's connection.
        /// </summary>
        private VSCommand CreateCommand(string commandText, System.Data.CommandType commandType)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 19;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            VSCommand command = qh.CreateCommand(commandText, commandType);
            trace.a(0, 0);
            return command;
        }

        /// <summary>
        /// The four Create*Command methods store their command in a field only when qh provides a
        /// debugger command builder; without one the field stays null and the first use of the
        /// command fails.
        /// </summary>
        private void CreateEndCommand()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 3;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            IBM.Data.Tools.Provider.Common.DebuggerCommandBuilder builder = qh.GetDebuggerCommandBuilder();
            if (builder != null)
                qd = builder.GetEndSessionManagerCommand();
            trace.a(0, 0);
        }

        private void CreateLookupCommand()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 17;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            IBM.Data.Tools.Provider.Common.DebuggerCommandBuilder builder = qh.GetDebuggerCommandBuilder();
            if (builder != null)
                qe = builder.GetLookupSessionManagerCommand();
            trace.a(0, 0);
        }

        private void CreatePingCommand()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 2;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            IBM.Data.Tools.Provider.Common.DebuggerCommandBuilder builder = qh.GetDebuggerCommandBuilder();
            if (builder != null)
                qf = builder.GetPingSessionManagerCommand();
            trace.a(0, 0);
        }

        private void CreateRunCommand()
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 11;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            IBM.Data.Tools.Provider.Common.DebuggerCommandBuilder builder = qh.GetDebuggerCommandBuilder();
            if (builder != null)
                qg = builder.GetRunSessionManagerCommand();
            trace.a(0, 0);
        }

        /// <summary>
        /// Runs the command as a UI task through the package's task manager and waits for it. qc is
        /// reset first so that an earlier signal cannot end the wait at once; either the ended or
        /// the completed callback sets it again. Any completion code other than END_COMPLETED
        /// becomes a DebuggerOperationException whose message is formatted with title.
        /// </summary>
        private void RunTaskCommand(string title, ref VSCommand command)
        {
            RuntimeSettingsRoutine routine = new RuntimeSettingsRoutine(null, null, command, VSTransactionOption.None);
            IBM.Data.Tools.Task.Common.Task task = qk.createTaskExecuteProcedure(routine, null, qh);
            task.SetTaskTitle(command.DbCommandInst.CommandText);
            TaskCommandRunner runner = new TaskCommandRunner(title, task);
            runner.c(new System.EventHandler(this.OnTaskEnded));
            runner.d(new System.EventHandler(this.OnTaskCompleted));
            qc.Reset();
            IBM.Data.Tools.Debugger.ITaskManager taskManager = IBM.Data.Tools.Debugger.DebuggerPackage.s_Instance.GetService<IBM.Data.Tools.Debugger.ITaskManager>();
            taskManager.AddTask(runner);
            while (!qc.WaitOne(100, true))
            {
                Application.DoEvents();
            }

            if (runner.a() != TaskCompletionCode.END_COMPLETED)
                throw new IBM.Data.Tools.Debugger.DebuggerOperationException(IBM.Data.Tools.Debugger.ResourceIDs.TaskExecutionFailed.FormatString(new object[] { title }));
        }

        private void OnTaskCompleted(object sender, System.EventArgs e)
        {
            qc.Set();
        }

        private void OnTaskEnded(object sender, System.EventArgs e)
        {
            qc.Set();
        }

        /// <summary>
        /// Runs the command asynchronously and waits timeout seconds for finishedEvent; for
        /// example, a timeout of 3 allows 3000 ms. On expiry the command is cancelled and the
        /// caller's reference is set to null, which clears the field passed by ref, such as qf, so
        /// the next call rebuilds that command. A missing qh raises CommandUnavailableException
        /// before the task is created.
        /// </summary>
        private void ExecuteCommand(ref VSCommand command, int timeout)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 0;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            command.DbCommandInst.CommandTimeout = timeout;
            RuntimeSettingsRoutine routine = new RuntimeSettingsRoutine(null, null, command, VSTransactionOption.None);
            if (qh == null)
            {
                trace.a(0, Module.a(Module.Temp.a61, key), 0);
                throw new IBM.Data.Tools.Debugger.CommandUnavailableException();
            }

            IBM.Data.Tools.Task.Common.Task task = qk.createTaskExecuteProcedure(routine, null, qh);
            task.SetTaskTitle(command.DbCommandInst.CommandText);
            EventWaitHandle finishedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            a listener = new a(task, finishedEvent);
            task.AddListener(listener);
            trace.c(0, Module.a(Module.Temp.a61, key) + task.GetTaskTitle());
            task.RunAsync();
            if (!finishedEvent.WaitOne(timeout * 1000, false))
            {
                command.DbCommandInst.Cancel();
                command = null;
                trace.a(0, Module.a(Module.Temp.a61, key), 0);
                throw new IBM.Data.Tools.Debugger.CommandCancelledException();
            }

            // The wait succeeded but the task may still have failed; any completion code except
            // END_COMPLETED is passed to DebuggerOperationException.
            if (listener.a() != TaskCompletionCode.END_COMPLETED)
                throw new IBM.Data.Tools.Debugger.DebuggerOperationException(listener.a());

            trace.a(0, 0);
        }

        /// <summary>
        /// Unlike ping and run, the end command goes through RunTaskCommand, so it has no timeout
        /// and waits while pumping messages. Port arrives as a string here and is written into the
        /// parameter unchanged.
        /// </summary>
        private void EndSessionManager(DbTransaction transaction, string host, string port, out string reply)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 18;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            if (qd == null)
                this.CreateEndCommand();
            qd.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = host;
            qd.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = port;
            qd.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = null;
            qd.DbCommandInst.Connection = transaction.Connection;
            qd.DbCommandInst.Transaction = transaction;
            this.RunTaskCommand(IBM.Data.Tools.Debugger.ResourceIDs.EndingSessionManager, ref qd);
            // The reply parameter is read as a byte array and converted to text; a value that is
            // not byte[] fails the cast.
            reply = ByteArrayToString((byte[])qd.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value);
            trace.a(0, 0);
        }

        /// <summary>
        /// Looks up the running session manager's host and port inside a fresh or existing
        /// transaction. The finally block releases the connection even if the lookup fails, so
        /// every call ends with qh and qi cleared.
        /// </summary>
        public void QuerySession(out string host, out int port)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 16;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 2, Module.a(Module.Temp.a61, key), 0);
            this.OpenConnection();
            this.EnsureFeatureSupported();
            try
            {
                this.LookupSessionManager(qi, out host, out port);
                trace.c(0, Module.a(Module.Temp.a61, key) + host + Module.a(Module.Temp.a61, key) + port.ToString());
            }
            finally
            {
                this.ReleaseConnection();
            }
            trace.a(0, 0);
        }

        /// <summary>
        /// The loop body runs at most once: it returns when qh is null or ClientAttr is supported,
        /// and otherwise throws FeatureNotSupportedException.
        /// </summary>
        private void EnsureFeatureSupported()
        {
            while (qh != null)
            {
                if (qh.ListOfFeatures.IsFeatureSupported(ProviderFeature.ClientAttr))
                    return;
                else
                    throw new IBM.Data.Tools.Debugger.FeatureNotSupportedException();
            }
        }

        /// <summary>
        /// Host and port start at the configured daemon defaults but are overwritten by the
        /// command's output parameters once the task completes. A null output value makes the int
        /// cast throw, and a DBNull value makes it throw InvalidCastException.
        /// </summary>
        private void LookupSessionManager(DbTransaction transaction, out string host, out int port)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 7;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            if (qe == null)
                CreateLookupCommand();
            qe.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = null;
            qe.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = null;
            qe.DbCommandInst.Connection = transaction.Connection;
            qe.DbCommandInst.Transaction = transaction;
            host = IBM.Data.Tools.db2vcxml.DebuggingSettings.DefaultDaemonHost;
            port = IBM.Data.Tools.db2vcxml.DebuggingSettings.DefaultDaemonPort;
            this.RunTaskCommand(IBM.Data.Tools.Debugger.ResourceIDs.LookingUpSessionManager, ref qe);
            host = (string)qe.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value;
            port = (int)qe.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value;
            trace.c(0, string.Format(Module.a(Module.Temp.a61, key), host, port.ToString()));
            trace.a(0, 0);
        }

        /// <summary>
        /// Binds the lazily created ping command to the given transaction's connection and runs it
        /// with a limit of timeout seconds. The output parameter is set to null beforehand so it
        /// carries only this call's reply.
        /// </summary>
        private void PingSessionManager(DbTransaction transaction, string host, int port, int timeout, out string reply)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 15;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            if (qf == null)
                CreatePingCommand();
            qf.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = host;
            qf.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = port;
            qf.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = null;
            qf.DbCommandInst.Connection = transaction.Connection;
            qf.DbCommandInst.Transaction = transaction;
            trace.c(0, string.Format(Module.a(Module.Temp.a61, key), host, port));
            this.ExecuteCommand(ref qf, timeout);
            reply = ByteArrayToString((byte[])qf.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value);
            trace.a(0, 0);
        }

        /// <summary>
        /// The session manager gets the listening port and its own timeout as parameters, while
        /// ExecuteCommand waits a fixed 10 seconds for the call to return.
        /// </summary>
        private void RunSessionManager(DbTransaction transaction, int port, int timeout, out string reply)
        {
            IBM.Data.Tools.db2vutlx.TraceLogger trace;
            int key = 2;
            trace = new IBM.Data.Tools.db2vutlx.TraceLogger(Module.a(Module.Temp.a61, key), IBM.Data.Tools.db2vutlx.b.TraceCategory.Debugger, 3, Module.a(Module.Temp.a61, key));
            if (qg == null)
                CreateRunCommand();
            qg.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = port;
            qg.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = timeout;
            qg.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value = null;
            qg.DbCommandInst.Connection = transaction.Connection;
            qg.DbCommandInst.Transaction = transaction;
            trace.c(0, string.Format(Module.a(Module.Temp.a61, key), port));
            this.ExecuteCommand(ref qg, 10);
            reply = ByteArrayToString((byte[])qg.DbCommandInst.Parameters[Module.a(Module.Temp.a61, key)].Value);
            trace.a(0, 0);
        }

        /// <summary>
        /// Byte conversion and reply checking are delegated to UnifiedDebugger, so replies are read
        /// and judged the same way there and here.
        /// </summary>
        private static string ByteArrayToString(byte[] bytes)
        {
            return UnifiedDebugger.ByteArrayToString(bytes);
        }

        private byte[] StringToByteArray(string text)
        {
            return UnifiedDebugger.StringToByteArray(text);
        }

        private void CheckReply(string reply)
        {
            UnifiedDebugger.CheckReply(reply);
        }

        /// <summary>
        /// Narrows the port with an unchecked cast, which keeps only the low 16 bits; a port of
        /// 70000 would become 70000 - 65536 = 4464.
        /// </summary>
        public void QuerySessionShort(out string host, out ushort port)
        {
            int fullPort = 0;
            this.QuerySession(out host, out fullPort);
            port = (ushort)fullPort;
        }

        /// <summary>
        /// Reports stopped only in phase hv; other phases, including d after a cancel, count as not
        /// stopped.
        /// </summary>
        public override bool IsStopped()
        {
            return eu == IBM.Data.Tools.Debugger.SessionPhase.hv;
        }

        /// <summary>
        /// Sets qm under the ql lock, the same lock LaunchThreadProc uses to read it. The request
        /// is always accepted, and it only takes effect once the launch thread's polling loop
        /// checks the flag.
        /// </summary>
        public override bool RequestCancel()
        {
            object lockObject;
            Monitor.Enter(lockObject = ql);
            try
            {
                qm = true;
            }
            finally
            {
                Monitor.Exit(lockObject);
            }
            return true;
        }


        /// <summary>
        /// Connects to the daemon named by qj and throws DebugWrapperException when
        /// ConnectSessionManager reports failure. qn is set in finally, so anything waiting on it
        /// is released whether the connection succeeds or fails.
        /// </summary>
        protected override void ConnectToDaemon()
        {
            string host = qj.getDebuggerDaemonHost();
            int port = qj.getDebuggerDaemonPort();
            try
            {
                if (!ConnectSessionManager(host, port))
                    throw new IBM.Data.Tools.Debugger.DebugWrapperException();
            }
            finally
            {
                qn.Set();
            }
        }

        /// <summary>
        /// DB2 parameters are typed as Blob through their provider-specific type; any other
        /// provider's parameter gets the generic DbType.Binary.
        /// </summary>
        private static void SetBinaryType(VSParameter parameter)
        {
            if (parameter.DbParameterInst is DB2Parameter)
            {
                ((DB2Parameter)parameter.DbParameterInst).DB2Type = DB2Type.Blob;
            }
            else
                parameter.DbParameterInst.DbType = System.Data.DbType.Binary;
        }

        /// <summary>
        /// Carries the target host and port and the two completion events from
        /// ConnectSessionManager to the launch thread; LaunchThreadProc reads every field once at
        /// start.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        private struct SessionStartArgs
        {
            public string Host;
            public int Port;
            public System.Threading.EventWaitHandle StartedEvent;
            public System.Threading.EventWaitHandle ErrorEvent;

            public SessionStartArgs(string host, int port, System.Threading.EventWaitHandle startedEvent, System.Threading.EventWaitHandle errorEvent)
            {
                this.Host = host;
                this.Port = port;
                this.StartedEvent = startedEvent;
                this.ErrorEvent = errorEvent;
            }
        }
    }
}
