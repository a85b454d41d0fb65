/*
 * UnifiedSessionClient attaches a debug session by calling debugger stored procedures over a
 * database connection, and can also read the daemon endpoint back through an end-debugging
 * procedure. Connect opens a connection and a ReadUncommitted transaction held in m_Connection and
 * m_Transaction, and the cached commands are bound to that transaction before each run.
 * StartDebugging first tries one quick lookup of the session manager. If that gives no usable
 * reply, a background thread opens its own connection, waits for a session and retries the lookup
 * on the shared transaction, then reports back through two events. The thread stops retrying when
 * m_Transaction becomes null or when IsCompleted sets m_TransactionCopied under m_TransactionLock.
 * Cleanup rolls back the transaction and drops the connection on every path that ends a session.
 */
namespace  IBM.Data.Tools.Debugger.Unified.Client
{
    using  IBM.Data.DB2;
    using  IBM.Data.Tools.db2vcxml;
    using  IBM.Data.Tools.Debugger;
    using  IBM.Data.Tools.Debugger.Unified;
    using  IBM.Data.Tools.Provider.Common;
    using  IBM.Data.Tools.Task.Common;
    using  System;
    using  System.Data;
    using  System.Data.Common;
    using  System.Globalization;
    using  System.Runtime.InteropServices;
    using  System.Threading;
    using  System.Windows.Forms;

    [ComVisible(false)]
    public partial class UnifiedSessionClient : DebuggerTaskBase, IRunnableTask, CompletionWaiter
    {
        /// <summary>
        /// Finalizer that releases the same transaction and connection as Cleanup. Unlike Cleanup
        /// it has no exception handling, so a failed rollback or close propagates out of the
        /// finalizer.
        /// </summary>
        ~UnifiedSessionClient()
        {
            Trace.EnteringMethod();
            if (m_Transaction != null)
            {
                m_Transaction.Rollback();
                m_Transaction = null;
            }
            if (m_Connection != null && m_Connection.DbConnectionInst != null)
            {
                if (m_Connection.DbConnectionInst.State == ConnectionState.Open)
                {
                    m_Connection.DbConnectionInst.Close();
                }
                m_Connection = null;
            }
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Opens the connection, registers this task with the task manager, then blocks the caller
        /// until m_WaitHandle is signalled. A TaskException is logged and rewrapped as
        /// DebuggerException. Any failure runs Cleanup and is rethrown. The finally block runs on
        /// every outcome, including failures.
        /// </summary>
        void  IRunnableTask.Run()
        {
            Trace.EnteringMethod();
            try
            {
                try
                {
                    Connect();
                    try
                    {
                        var taskManager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
                        taskManager.AddTask(this);
                        // Polls every 100 ms and pumps the Windows message queue between polls, so
                        // the UI stays responsive while the task runs.
                        while (!m_WaitHandle.WaitOne(100, true))
                        {
                            Application.DoEvents();
                        }
                    }
                    catch (TaskException e)
                    {
                        Trace.tr(1, e.ToString());
                        throw new  DebuggerException(e);
                    }
                }
                catch (Exception e)
                {
                    Trace.tr(1, e.ToString());
                    Cleanup();
                    throw;
                }
            }
            finally
            {
                // Stopped is set by the background attach thread after IsCompleted has marked the
                // transaction as copied. In that case an OperationCanceledException replaces
                // whatever result or exception was in flight.
                if (m_State == TaskState.Stopped)
                {
                    throw new OperationCanceledException();
                }
                m_State = TaskState.Running;
                RaiseAttached(this, new EventArgs());
                Trace.ExitedMethod();
            }
        }

        /// <summary>
        /// Cancelling only releases the transaction and connection. m_State is not changed here.
        /// </summary>
        void  IRunnableTask.Cancel()
        {
            Trace.EnteringMethod();
            Cleanup();
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Explicit interface implementation that reports completion at once. The attach work
        /// itself runs in the protected WaitForCompletion override below.
        /// </summary>
        bool  CompletionWaiter.WaitForCompletion()
        {
            Trace.EnteringMethod();
            Trace.ExitedMethod(2, true);
            return true;
        }

        /// <summary>
        /// Reuses the current connection while it is open. Otherwise it builds and opens a new one
        /// and starts a ReadUncommitted transaction, which every procedure call below is bound to.
        /// </summary>
        private void  Connect()
        {
            Trace.EnteringMethod();
            if (m_Connection == null || m_Connection.DbConnectionInst == null || m_Connection.DbConnectionInst.State != ConnectionState.Open)
            {
                Trace.tr(Level.Info, Resources.OpeningDebuggerConnection);
                m_Connection = CreateVSConnection();
                m_Connection.DbConnectionInst.Open();
                m_Transaction = m_Connection.DbConnectionInst.BeginTransaction(IsolationLevel.ReadUncommitted);
            }
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Prefers the session manager connection string and falls back to the general connection
        /// string when the first is null or empty. The password is merged into the chosen string in
        /// place before the provider factory creates the connection.
        /// </summary>
        private VSConnection  CreateVSConnection()
        {
            Trace.EnteringMethod();
            var connectionString = m_ConnectionBean.getSessionManagerConnectionString();
            if (connectionString == null || connectionString.Length == 0)
            {
                connectionString = m_ConnectionBean.getConnectionString();
            }
            DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(m_ConnectionBean.getProviderName(), ref connectionString);
            var vsProviderFactory = new VSProviderFactory();
            var connection = vsProviderFactory.CreateConnection(connectionString, m_ConnectionBean.getProviderName());
            Trace.ExitedMethod(2, connection != null);
            return connection;
        }

        /// <summary>
        /// Rollback failures are logged and swallowed, and m_Transaction is cleared whether or not
        /// the rollback worked. The connection is closed only when it is Open. Busy, closed or
        /// broken states are just logged. m_Connection is set to null in every case, and a
        /// DbException from Close is logged rather than thrown.
        /// </summary>
        private void  Cleanup()
        {
            Trace.EnteringMethod();
            try
            {
                if (m_Transaction != null)
                {
                    try
                    {
                        Trace.tr(Level.Info, "Triggering rollback");
                        m_Transaction.Rollback();
                    }
                    catch (Exception e)
                    {
                        Trace.tr(1, e.ToString(), Marshal.GetHRForException(e));
                    }
                    m_Transaction = null;
                }
                if (m_Connection != null)
                {
                    if (m_Connection.DbConnectionInst != null)
                    {
                        // Connecting, Executing and Fetching are left as they are. The reference
                        // is still dropped below, so this object no longer tracks that connection.
                        switch (m_Connection.DbConnectionInst.State)
                        {
                            case ConnectionState.Open:
                                Trace.tr(Level.Info, "Closing debugger connection");
                                m_Connection.DbConnectionInst.Close();
                                break;
                            case ConnectionState.Connecting:
                            case ConnectionState.Executing:
                            case ConnectionState.Fetching:
                                Trace.tr(Level.Info, "Waiting for debugger connection");
                                break;
                            case ConnectionState.Closed:
                            case ConnectionState.Broken:
                                Trace.tr(Level.Info, "Closing broken debugger connection");
                                break;
                        }
                    }
                    m_Connection = null;
                }
            }
            catch (DbException e2)
            {
                Trace.tr(1, e2.ToString());
            }
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Returns true when attached and false when the background thread reports an abort. A
        /// reply from the quick lookup that passes CheckReply attaches at once. A reply that fails
        /// CheckReply with a TaskException, or no reply at all, hands over to the background
        /// thread.
        /// </summary>
        private bool  StartDebugging(string host, int port)
        {
            Trace.EnteringMethod();
            var flag = false;
            string debugValue = null;
            // Both events are manual-reset and are shared with the background thread through
            // ConnectionArgs. Their order in the WaitAny arrays below matters: index 0 means
            // completed and index 1 means aborted.
            EventWaitHandle processCompletedEvent = new ManualResetEvent(false), abortEvent = new ManualResetEvent(false);
            var parameters = new ConnectionArgs(host, port, processCompletedEvent, abortEvent);
            try
            {
                // The timeout of 3 becomes a 3000 ms wait in AttachTaskSubmitRun. A timeout leaves
                // debugValue null, which sends control to the fallback branch.
                StartDebuggingSync(m_Transaction, host, port, 3, out debugValue);
            }
            catch (OperationTimeoutException)
            {
                Trace.tr(Level.Info, Resources.TraceTimedOut);
            }
            if (!string.IsNullOrEmpty(debugValue))
            {
                try
                {
                    // flag is set before the reply is checked. If CheckReply throws anything other
                    // than a TaskException, that exception leaves this method.
                    flag = true;
                    Trace.tr(1, debugValue);
                    CheckReply(debugValue);
                    Trace.tr(Level.Info, string.Format(CultureInfo.CurrentCulture, Resources.TraceFoundReply, host, port));
                    // A reply was accepted on the quick path, so the connection is released and
                    // the state moves to Running before listeners are told attaching has stopped.
                    Cleanup();
                    m_State = TaskState.Running;
                    RaiseAttachingStopped(this, new EventArgs());
                }
                catch (TaskException e)
                {
                    Trace.tr(1, e.ToString());
                    StartDebuggingAsync(parameters);
                    var waitHandles = new WaitHandle[] { processCompletedEvent, abortEvent };
                    // A timeout of -1 waits with no limit, and no messages are pumped on this
                    // path, unlike the fallback branch below.
                    if (WaitHandle.WaitAny(waitHandles, -1, false) == 0)
                    {
                        Trace.tr(Level.Info, "ProcessCompleted event reported");
                        flag = true;
                    }
                    else
                    {
                        Trace.tr(Level.Info, Resources.TraceByeReported);
                        flag = false;
                    }
                }
            }
            else
            {
                Trace.tr(Level.Info, Resources.TraceTimedOutBecomingOneShot);
                StartDebuggingAsync(parameters);
                var result = WaitHandle.WaitTimeout;
                // WaitAny returns WaitHandle.WaitTimeout after each 100 ms with no signal, so the
                // loop keeps pumping UI messages until one of the two events fires.
                while (result == WaitHandle.WaitTimeout)
                {
                    Application.DoEvents();
                    var waitHandles = new WaitHandle[] { processCompletedEvent, abortEvent };
                    result = WaitHandle.WaitAny(waitHandles, 100, false);
                }
                switch (result)
                {
                    case 0:
                        Trace.tr(Level.Info, "ProcessCompleted event reported");
                        flag = true;
                        break;

                    case 1:
                        Trace.tr(Level.Info, Resources.TraceByeReported);
                        flag = false;
                        break;

                    default:
                        Trace.tr(Level.Info, Resources.TraceCancelled);
                        flag = false;
                        break;
                }
            }
            Trace.ExitedMethod(2, flag);
            return flag;
        }

        /// <summary>
        /// A background thread does not keep the process alive on shutdown. The struct is boxed
        /// into the thread's object parameter, but the events inside it are references, so both
        /// threads share the same two events.
        /// </summary>
        private void  StartDebuggingAsync(ConnectionArgs parameters)
        {
            Trace.EnteringMethod();
            var thread = new Thread(new ParameterizedThreadStart(StartDebuggingAsync)) { IsBackground = true };
            thread.Start(parameters);
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Runs on the background thread. It uses its own connection and transaction, separate from
        /// m_Connection, to wait for a session. It then retries the lookup on the shared
        /// m_Transaction until the lookup succeeds, the transaction is marked copied, or
        /// m_Transaction becomes null. Exactly one of the two events is set on every normal exit.
        /// The outer catch sets abortEvent for any exception, so the main thread never waits
        /// forever.
        /// </summary>
        private void  StartDebuggingAsync(object param)
        {
            Trace.EnteringMethod();
            DbTransaction transaction = null;
            DbConnection connection = null;
            var parameters = (ConnectionArgs)param;
            var port = parameters.Port;
            var processCompletedEvent = parameters.ProcessCompletedEvent;
            var abortEvent = parameters.AbortEvent;
            string str3;
            try
            {
                Trace.tr(Level.Info, Resources.TraceCreatingAsyncTransaction);
                connection = CreateVSConnection().DbConnectionInst;
                connection.Open();
                transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                // Asks the procedure to wait 30 for a session, but WaitForSessionSync bounds the
                // task itself at 10 seconds. Overrunning that limit throws
                // OperationTimeoutException, which reaches the outer catch and aborts.
                WaitForSessionSync(transaction, port, 30, out str3);
                Trace.tr(1, str3);
                // A rejected initial reply is thrown outside the inner try and lands in the outer
                // catch, which sets abortEvent.
                CheckReply(str3);
                try
                {
                    var flag = false;
                    var flag3 = false;
                    while (!flag && !flag3)
                    {
                        // Cleanup on the main thread sets m_Transaction to null, which ends
                        // retrying. flag stays false, so abortEvent is set below.
                        if (m_Transaction == null)
                        {
                            break;
                        }
                        string str4 = null;
                        Trace.tr(Level.Info, Resources.TraceTransactionAcquired);
                        try
                        {
                            // Each retry gets a 10 second limit, that is 10000 ms. A timeout is
                            // caught right here, leaves str4 null, and moves to the copied-flag
                            // check.
                            StartDebuggingSync(m_Transaction, parameters.Host, parameters.Port, 10, out str4);
                        }
                        catch (OperationTimeoutException)
                        {
                            Trace.tr(Level.Info, Resources.TraceTimedOut);
                        }
                        if (!string.IsNullOrEmpty(str4))
                        {
                            try
                            {
                                Trace.tr(1, str4);
                                CheckReply(str4);
                                flag = true;
                                Trace.tr(Level.Info, Resources.TraceAsyncAttachCompleted);
                            }
                            catch (ProtocolException e)
                            {
                                Trace.tr(Level.Info, e.ToString());
                                Trace.tr(Level.Info, Resources.TraceByeReceived);
                                Thread.Sleep(100); // Give the main thread a chance to operate
                                lock (m_TransactionLock)
                                {
                                    // m_TransactionCopied is written by IsCompleted on another
                                    // thread, so it is read under the same lock.
                                    flag3 = m_TransactionCopied;
                                }
                            }
                        }
                        else
                        {
                            Trace.tr(Level.Info, Resources.TraceTransactionLostAfterTimeout);
                            Thread.Sleep(100); // Give the main thread a chance to operate
                            lock (m_TransactionLock)
                            {
                                flag3 = m_TransactionCopied;
                            }
                        }
                    }
                    // When the loop ended because the transaction was copied, flag is still false,
                    // so the main thread sees an abort.
                    if (!flag)
                    {
                        abortEvent.Set();
                    }
                    else
                    {
                        processCompletedEvent.Set();
                    }
                    // Marks the task Stopped, so Run's finally block turns its result into an
                    // OperationCanceledException.
                    if (flag3)
                    {
                        m_State = TaskState.Stopped;
                        RaiseDetachingStopped(this, new EventArgs());
                    }
                }
                catch (OperationTimeoutException e2)
                {
                    // The inner catches only log before rethrowing. The outer catch below then
                    // sets abortEvent.
                    Trace.tr(Level.Info, Resources.TraceAsyncAttachCancelled);
                    Trace.tr(1, e2.ToString(), Marshal.GetHRForException(e2));
                    throw;
                }
                catch (ProtocolException e3)
                {
                    Trace.tr(Level.Info, Resources.TraceAsyncAttachFailed);
                    Trace.tr(1, e3.ToString(), Marshal.GetHRForException(e3));
                    throw;
                }
            }
            catch (Exception e4)
            {
                Trace.tr(1, e4.ToString());
                abortEvent.Set();
            }
            finally
            {
                // Only this thread's own transaction and connection are released here. The shared
                // m_Transaction and m_Connection are left alone. Errors during release are logged
                // and not thrown.
                try
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                        transaction = null;
                    }
                    if (connection != null)
                    {
                        Trace.tr(Level.Info, Resources.TraceClosingConnection);
                        connection.Close();
                        connection = null;
                    }
                }
                catch (Exception e5)
                {
                    Trace.tr(1, e5.ToString(), Marshal.GetHRForException(e5));
                }
            }
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Builds the command from m_Connection, so Connect must have run first. Each caller later
        /// rebinds the command to a transaction's connection.
        /// </summary>
        private VSCommand  CreateVSCommand(string strCommand, CommandType eType)
        {
            Trace.EnteringMethod();
            var command = m_Connection.CreateCommand(strCommand, eType);
            Trace.ExitedMethod();
            return command;
        }

        /// <summary>
        /// Both parameters are outputs read after the procedure runs: host as an ANSI string of up
        /// to 128 characters, and daemon_port as an Int32.
        /// </summary>
        private void  CreateEndDebuggingCommand()
        {
            Trace.EnteringMethod();
            m_CmdEndDebugging = CreateVSCommand("Tooling/integrated/EndDebugging", CommandType.StoredProcedure);
            var parameter = m_CmdEndDebugging.CreateParameter();
            parameter.DbParameterInst.ParameterName = "host";
            parameter.DbParameterInst.DbType = DbType.AnsiString;
            parameter.DbParameterInst.Size = 0x80;
            parameter.DbParameterInst.Direction = ParameterDirection.Output;
            parameter.DbParameterInst.SourceColumnNullMapping = false;
            parameter.DbParameterInst.SourceColumn = "";
            parameter.DbParameterInst.SourceVersion = DataRowVersion.Current;
            parameter.DbParameterInst.Value = null;
            m_CmdEndDebugging.DbCommandInst.Parameters.Add(parameter.DbParameterInst);
            var parameter2 = m_CmdEndDebugging.CreateParameter();
            parameter2.DbParameterInst.ParameterName = "daemon_port";
            parameter2.DbParameterInst.DbType = DbType.Int32;
            parameter2.DbParameterInst.Direction = ParameterDirection.Output;
            parameter2.DbParameterInst.SourceColumnNullMapping = false;
            parameter2.DbParameterInst.SourceColumn = "";
            parameter2.DbParameterInst.SourceVersion = DataRowVersion.Current;
            parameter2.DbParameterInst.Value = null;
            m_CmdEndDebugging.DbCommandInst.Parameters.Add(parameter2.DbParameterInst);
            Trace.ExitedMethod();
        }

        /// <summary>
        /// host and daemon_port are inputs, and result is a binary output that StartDebuggingSync
        /// converts to the reply string.
        /// </summary>
        private void  CreateLookupDebugSessionManagerCommand()
        {
            Trace.EnteringMethod();
            m_CmdLookupSessionManager = CreateVSCommand("Tooling/integrated/LookupDebugSessionManager", CommandType.StoredProcedure);
            var parameter = m_CmdLookupSessionManager.CreateParameter();
            parameter.DbParameterInst.ParameterName = "host";
            parameter.DbParameterInst.DbType = DbType.AnsiString;
            parameter.DbParameterInst.Size = 0x80;
            parameter.DbParameterInst.Direction = ParameterDirection.Input;
            parameter.DbParameterInst.SourceColumnNullMapping = false;
            parameter.DbParameterInst.SourceColumn = "";
            parameter.DbParameterInst.SourceVersion = DataRowVersion.Current;
            parameter.DbParameterInst.Value = null;
            m_CmdLookupSessionManager.DbCommandInst.Parameters.Add(parameter.DbParameterInst);
            var parameter2 = m_CmdLookupSessionManager.CreateParameter();
            parameter2.DbParameterInst.ParameterName = "daemon_port";
            parameter2.DbParameterInst.DbType = DbType.Int32;
            parameter2.DbParameterInst.Direction = ParameterDirection.Input;
            parameter2.DbParameterInst.SourceColumnNullMapping = false;
            parameter2.DbParameterInst.SourceColumn = "";
            parameter2.DbParameterInst.SourceVersion = DataRowVersion.Current;
            parameter2.DbParameterInst.Value = null;
            m_CmdLookupSessionManager.DbCommandInst.Parameters.Add(parameter2.DbParameterInst);
            var parameter3 = m_CmdLookupSessionManager.CreateParameter();
            parameter3.DbParameterInst.ParameterName = "result";
            SetBlobParameterType(parameter3);
            parameter3.DbParameterInst.Direction = ParameterDirection.Output;
            parameter3.DbParameterInst.SourceColumnNullMapping = false;
            parameter3.DbParameterInst.SourceColumn = "";
            parameter3.DbParameterInst.SourceVersion = DataRowVersion.Current;
            parameter3.DbParameterInst.Value = null;
            m_CmdLookupSessionManager.DbCommandInst.Parameters.Add(parameter3.DbParameterInst);
            Trace.ExitedMethod();
        }

        /// <summary>
        /// daemon_port and wait_time are inputs, and result is the binary output later converted to
        /// a reply string.
        /// </summary>
        private void  CreateWaitForSessionCommand()
        {
            Trace.EnteringMethod();
            m_CmdWaitForSession = CreateVSCommand("Tooling/integrated/WaitForDebugSession", CommandType.StoredProcedure);
            var parameter = m_CmdWaitForSession.CreateParameter();
            parameter.DbParameterInst.ParameterName = "daemon_port";
            parameter.DbParameterInst.DbType = DbType.Int32;
            parameter.DbParameterInst.Direction = ParameterDirection.Input;
            parameter.DbParameterInst.SourceColumnNullMapping = false;
            parameter.DbParameterInst.SourceColumn = "";
            parameter.DbParameterInst.SourceVersion = DataRowVersion.Current;
            parameter.DbParameterInst.Value = null;
            m_CmdWaitForSession.DbCommandInst.Parameters.Add(parameter.DbParameterInst);
            var parameter2 = m_CmdWaitForSession.CreateParameter();
            parameter2.DbParameterInst.ParameterName = "wait_time";
            parameter2.DbParameterInst.DbType = DbType.Int32;
            parameter2.DbParameterInst.Direction = ParameterDirection.Input;
            parameter2.DbParameterInst.SourceColumnNullMapping = false;
            parameter2.DbParameterInst.SourceColumn = "";
            parameter2.DbParameterInst.Value = null;
            m_CmdWaitForSession.DbCommandInst.Parameters.Add(parameter2.DbParameterInst);
            var parameter3 = m_CmdWaitForSession.CreateParameter();
            parameter3.DbParameterInst.ParameterName = "result";
            SetBlobParameterType(parameter3);
            parameter3.DbParameterInst.Direction = ParameterDirection.Output;
            parameter3.DbParameterInst.SourceColumnNullMapping = false;
            parameter3.DbParameterInst.SourceColumn = "";
            parameter3.DbParameterInst.SourceVersion = DataRowVersion.Current;
            parameter3.DbParameterInst.Value = null;
            m_CmdWaitForSession.DbCommandInst.Parameters.Add(parameter3.DbParameterInst);
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Wraps the procedure task in a TaskWrapper and runs it through the task manager while
        /// pumping UI messages. Both the started and stopped handlers set m_WaitHandle, so the loop
        /// ends at whichever event fires first, and then the completion code is checked.
        /// m_WaitHandle is reset first because Run waits on the same handle.
        /// </summary>
        private void  AttachTaskSubmitRun(string taskTitle, ref VSCommand command)
        {
            var settings = new RuntimeSettingsRoutine(null, null, command, VSTransactionOption.TM_NoTransaction);
            var task = m_TaskFactory.createTaskExecuteProcedure(settings, null, m_Connection);
            task.SetTaskTitle(command.DbCommandInst.CommandText);
            var task2 = new TaskWrapper(taskTitle, task);
            task2.TaskStarted += AttachTaskSubmitRunStart;
            task2.TaskStopped += AttachTaskSubmitRunStop;
            m_WaitHandle.Reset();
            var taskManager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
            taskManager.AddTask(task2);
            while (!m_WaitHandle.WaitOne(100, true))
            {
                Application.DoEvents();
            }
            if (task2.GetCompletionCode() != TaskCompletionCode.TC_Successful)
            {
                throw new DebuggerFailureException(ResourceIDs.TaskExecutionFailed.FormatString(new object[] { taskTitle }));
            }
        }

        /// <summary>
        /// Signals the handle AttachTaskSubmitRun polls on.
        /// </summary>
        private void  AttachTaskSubmitRunStop(object sender, EventArgs e)
        {
            m_WaitHandle.Set();
        }

        /// <summary>
        /// Signals the same handle as the stop handler.
        /// </summary>
        private void  AttachTaskSubmitRunStart(object sender, EventArgs e)
        {
            m_WaitHandle.Set();
        }

        /// <summary>
        /// timeout is in seconds. It is used both as the command timeout and, multiplied by 1000,
        /// as the wait in milliseconds; for example, 10 becomes 10000 ms. A completion code other
        /// than success throws DebuggerFailureException. Callers pass their cached command field by
        /// ref.
        /// </summary>
        private void  AttachTaskSubmitRun(ref VSCommand command, int timeout)
        {
            Trace.EnteringMethod();
            command.DbCommandInst.CommandTimeout = timeout;
            var settings = new RuntimeSettingsRoutine(null, null, command, VSTransactionOption.TM_NoTransaction);
            if (m_Connection == null)
            {
                Trace.tr(1, Resources.AsyncAttachNoConnection, 0);
                throw new NotConnectedException();
            }
            var task = m_TaskFactory.createTaskExecuteProcedure(settings, null, m_Connection);
            task.SetTaskTitle(command.DbCommandInst.CommandText);
            // The listener signals this event when the task ends and records its completion code
            // for the check below.
            var completed = new EventWaitHandle(false, EventResetMode.ManualReset);
            var listener = new TaskCompletionListener(task, completed);
            task.AddListener(listener);
            Trace.tr(Level.Info, Resources.TracingExecutingTask + task.GetTaskTitle());
            task.RunAsync();
            if (completed.WaitOne(timeout * 0x3e8, false))
            {
                if (listener.GetCompletionCode() != TaskCompletionCode.TC_Successful)
                {
                    throw new DebuggerFailureException(listener.GetCompletionCode());
                }
            }
            else
            {
                // On timeout the command is cancelled and the caller's field is set to null. The
                // lazy null check in StartDebuggingSync or WaitForSessionSync then rebuilds the
                // command on its next use.
                command.DbCommandInst.Cancel();
                command = null;
                Trace.tr(1, Resources.AsyncAttachTimedOut, 0);
                throw new OperationTimeoutException();
            }
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Opens a connection only for this call and always releases it in the finally block, so no
        /// connection remains after it returns or throws.
        /// </summary>
        public void  GetDaemonEndpoint(out string host, out int port)
        {
            Trace.EnteringMethod(Level.Info | Level.PerfForming);
            Connect();
            try
            {
                EndDebugging(m_Transaction, out host, out port);
                Trace.tr(Level.Info, host + @":" + port.ToString());
            }
            finally
            {
                Cleanup();
            }
            Trace.ExitedMethod();
        }

        /// <summary>
        /// The default host and port satisfy the out-parameter rules. On success they are
        /// overwritten by the procedure's output values. The output parameters are cleared before
        /// the run so that old values are not read back.
        /// </summary>
        private void  EndDebugging(DbTransaction transaction, out string host, out int port)
        {
            Trace.EnteringMethod();
            if (m_CmdEndDebugging == null)
            {
                CreateEndDebuggingCommand();
            }
            m_CmdEndDebugging.DbCommandInst.Parameters["host"].Value = null;
            m_CmdEndDebugging.DbCommandInst.Parameters["daemon_port"].Value = null;
            m_CmdEndDebugging.DbCommandInst.Connection = transaction.Connection;
            m_CmdEndDebugging.DbCommandInst.Transaction = transaction;
            host = DebuggingSettings.DefaultDaemonHost;
            port = DebuggingSettings.DefaultDaemonPort;
            AttachTaskSubmitRun((string)ResourceIDs.LookingUpSessionManager, ref m_CmdEndDebugging);
            host = (string)m_CmdEndDebugging.DbCommandInst.Parameters["host"].Value;
            port = (int)m_CmdEndDebugging.DbCommandInst.Parameters["daemon_port"].Value;
            Trace.tr(Level.Info, string.Format(CultureInfo.CurrentCulture, Resources.TraceFoundShutdown, host, port.ToString()));
            Trace.ExitedMethod();
        }

        /// <summary>
        /// The command is built on first use and rebuilt after a timeout has nulled it. It is
        /// rebound to the given transaction on every call, and its binary result is converted to
        /// the reply string.
        /// </summary>
        private void  StartDebuggingSync(DbTransaction transaction, string host, int port, int timeout, out string debugValue)
        {
            Trace.EnteringMethod();
            if (m_CmdLookupSessionManager == null)
            {
                CreateLookupDebugSessionManagerCommand();
            }
            m_CmdLookupSessionManager.DbCommandInst.Parameters["host"].Value = host;
            m_CmdLookupSessionManager.DbCommandInst.Parameters["daemon_port"].Value = port;
            m_CmdLookupSessionManager.DbCommandInst.Parameters["result"].Value = null;
            m_CmdLookupSessionManager.DbCommandInst.Connection = transaction.Connection;
            m_CmdLookupSessionManager.DbCommandInst.Transaction = transaction;
            Trace.tr(Level.Info, string.Format(CultureInfo.CurrentCulture, Resources.TraceStartingDebugSce, host, port));
            AttachTaskSubmitRun(ref m_CmdLookupSessionManager, timeout);
            debugValue = ByteArrayToString((byte[])m_CmdLookupSessionManager.DbCommandInst.Parameters["result"].Value);
            Trace.ExitedMethod();
        }

        /// <summary>
        /// waitTime is only passed to the procedure. The task wait itself is fixed at 10 seconds
        /// whatever waitTime is.
        /// </summary>
        private void  WaitForSessionSync(DbTransaction transaction, int port, int waitTime, out string debugValue)
        {
            Trace.EnteringMethod();
            if (m_CmdWaitForSession == null)
            {
                CreateWaitForSessionCommand();
            }
            m_CmdWaitForSession.DbCommandInst.Parameters["daemon_port"].Value = port;
            m_CmdWaitForSession.DbCommandInst.Parameters["wait_time"].Value = waitTime;
            m_CmdWaitForSession.DbCommandInst.Parameters["result"].Value = null;
            m_CmdWaitForSession.DbCommandInst.Connection = transaction.Connection;
            m_CmdWaitForSession.DbCommandInst.Transaction = transaction;
            Trace.tr(Level.Info, string.Format(CultureInfo.CurrentCulture, Resources.TraceWaitingForSession, port));
            AttachTaskSubmitRun(ref m_CmdWaitForSession, 10);
            debugValue = ByteArrayToString((byte[])m_CmdWaitForSession.DbCommandInst.Parameters["result"].Value);
            Trace.ExitedMethod();
        }

        /// <summary>
        /// Delegates the conversion to UnifiedDebugger.
        /// </summary>
        private static string  ByteArrayToString(byte[] bytes)
        {
            return UnifiedDebugger.ByteArrayToString(bytes);
        }

        /// <summary>
        /// Delegates validation to UnifiedDebugger. Callers rely on it throwing when a reply is not
        /// acceptable.
        /// </summary>
        private void  CheckReply(string reply)
        {
            UnifiedDebugger.CheckReply(reply);
        }

        /// <summary>
        /// Narrows the int port to ushort. In the default unchecked context a value outside 0–65535
        /// wraps; for example, 70000 becomes 4464.
        /// </summary>
        public void  GetDaemonPortNumber(out string host, out ushort port)
        {
            int num;
            GetDaemonEndpoint(out host, out num);
            port = (ushort)num;
        }

        public override bool  IsCancelRequested()
        {
            return m_State == TaskState.CancelRequested;
        }

        /// <summary>
        /// Records under the lock that the transaction was handed on, then always reports
        /// completion. The background attach loop reads this flag to stop retrying and move to
        /// Stopped.
        /// </summary>
        public override bool  IsCompleted()
        {
            lock (m_TransactionLock)
            {
                m_TransactionCopied = true;
            }
            return true;
        }

        /// <summary>
        /// Reads the daemon host and port from the connection bean and runs the attach sequence. A
        /// false result becomes a DebuggerException, and m_AbortAttachWaitHandle is signalled on
        /// every exit.
        /// </summary>
        protected override void  WaitForCompletion()
        {
            var host = m_ConnectionBean.getDebuggerDaemonHost();
            var port = m_ConnectionBean.getDebuggerDaemonPort();
            try
            {
                if (!StartDebugging(host, port))
                {
                    throw new DebuggerException();
                }
            }
            finally
            {
                m_AbortAttachWaitHandle.Set();
            }
        }

        /// <summary>
        /// DB2 parameters get the provider-specific Blob type. Any other provider gets the generic
        /// Binary DbType.
        /// </summary>
        private static void  SetBlobParameterType(VSParameter parameter)
        {
            if (parameter.DbParameterInst is DB2Parameter)
            {
                ((DB2Parameter)parameter.DbParameterInst).DB2Type = DB2Type.Blob;
            }
            else
            {
                parameter.DbParameterInst.DbType = DbType.Binary;
            }
        }

        [ComVisible(false)]
        private partial struct ConnectionArgs
        {
            /// <summary>
            /// Carries the endpoint and both events to the background thread.
            /// </summary>
            public ConnectionArgs(string host, int port, EventWaitHandle processCompletedEvent, EventWaitHandle abortEvent)
            {
                Host = host;
                Port = port;
                ProcessCompletedEvent = processCompletedEvent;
                AbortEvent = abortEvent;
            }
        }
    }
}
