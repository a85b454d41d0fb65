/*
 * Runs a stored procedure on a DB2 connection tied to a debugger session, as a task that reports
 * messages, result sets and completion to its listeners. Each constructor builds set-session and
 * cleanup-session commands from the debugging settings. RunSync or Run then opens the connection,
 * may begin a transaction, and binds the session id into the set-session command. It calls
 * executeRoutine, runs the cleanup command, and commits or rolls back. RunSync also tags the
 * connection's client application information and workstation with the debugger daemon host, port
 * and session id, and restores the saved values before closing. executeRoutine picks a call form
 * from RoutineType and returns every DataSet it gets back in a list.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vdbtk
{
    /// <summary>
    /// Provide DB access to execute routine.
    /// </summary>
    public class TaskExecuteRoutineDbg : TaskDbAccess
    {
        // coverity[member_decl : FALSE]
        private static CTrace traceMethodX = new CTrace();
        // coverity[member_decl : FALSE]
        private static CTrace RunSyncTrace = new CTrace();
        // coverity[member_decl : FALSE]
        private static CTrace ExecuteRoutineTrace = new CTrace();
        /// <summary>
        /// Source file label passed to each trace enter call, together with the component and level
        /// below.
        /// </summary>
        private const string fileName = "TaskExecuteRoutine.cs";
        private const CTrace.traceComponents traceComponent = CTrace.traceComponents.DataAccess;
        private const int traceLevel = 2;
        /// <summary>
        /// Runtime parameters for this task.  See
        /// db2vdbax.RuntimeSettingsRoutine for details.
        /// </summary>
        public readonly RuntimeSettingsRoutineDbg RuntimeSettings;
        /// <summary>
        /// Name of the routine being executed.  This name is qualified
        /// with the default schema name
        /// </summary>
        public readonly string RoutineName;
        /// <summary>
        /// Object type of the routine being executed.  This does not ever
        /// change.
        /// </summary>
        public readonly ObjectType RoutineType;
        /// <summary>
        /// When true, each DataSet from executeRoutine is also raised through AddResultSet. The
        /// returned list gets the DataSet either way, so this only affects what listeners are
        /// shown.
        /// </summary>
        bool bDisplayGrid = true;
        /// <summary>
        /// Built once per task from the debugging settings; it supplies the two session commands
        /// below.
        /// </summary>
        private IDBCommandBuilder mCommandBuilder;
        /// <summary>
        /// Registers the session id on the connection before the routine runs. Its "SESSIONID"
        /// parameter is filled in at run time, and Run and RunSync skip it when it is null.
        /// </summary>
        private DB2Command mSetSessionCommand;
        /// <summary>
        /// Ends the debug session after the routine, with the same "SESSIONID" parameter and the
        /// same skip-on-null handling.
        /// </summary>
        private DB2Command mCleanupCommand;
        private DebuggingSettings mDebuggingSettings;
        /// <summary>
        /// Passed to executeSP for stored procedure calls; the UDF statements in executeRoutine are
        /// run without it.
        /// </summary>
        private readonly int Timeout;

        /// <summary>
        /// Constructor for Routine Runtime task.  Stores all the necessary
        /// parameters for the execution request.
        /// </summary>
        /// <param name="routineName">Name of the routine to execute.</param>
        /// <param name="settings">RuntimeSettingsRoutine to use.</param>
        /// <param name="timeout">Amount of time to wait before timing out.</param>
        /// <param name="taskServer">Task Server that is executing the task.</param>
        /// <param name="taskRequestorBase">Requestor that originated the task.</param>
        /// <param name="taskManager">Task Manager that is managing the task.</param>
        /// <param name="taskType">type of the task.</param>
        public TaskExecuteRoutineDbg(string routineName, RuntimeSettingsRoutineDbg settings, int timeout, TaskServer taskServer, 
            TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType, DebuggingSettings debuggingSettings)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.RoutineName = routineName;
            // Both constructors set the type to SP, and the field is readonly, so it cannot change
            // after construction.
            this.RoutineType = ObjectType.SP;
            this.RuntimeSettings = settings;
            mDebuggingSettings = debuggingSettings;

            // Caller-supplied wait limit, stored unchanged.
            this.Timeout = timeout;
            // Registers the requestor for completion, result-set and possibly message events
            // before any run can raise them.
            this.AddListener(taskRequestorBase);
            // The builder the factory returns for these debugging settings determines the text of
            // both session commands built next.
            mCommandBuilder = DBCommandBuilderFactory.createDBCommandBuilder(debuggingSettings);
            mSetSessionCommand = mCommandBuilder.buildSetSession();
            mCleanupCommand = mCommandBuilder.buildCleanupSession();
        }

        /// <summary>
        /// Constructor for Routine Runtime task.  Stores all the necessary
        /// parameters for the execution request.
        /// </summary>
        /// <param name="routineName">Name of the routine to execute.</param>
        /// <param name="settings">RuntimeSettingsRoutineDbg to use.</param>
        public TaskExecuteRoutineDbg(string routineName, RuntimeSettingsRoutineDbg settings,
            TaskServer taskServer, TaskRequestorBase taskRequestorBase,
            TaskManager taskManager, int taskType, DebuggingSettings debuggingSettings)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            bDisplayGrid = true;
            this.RoutineName = routineName;
            this.RoutineType = ObjectType.SP;
            this.RuntimeSettings = settings;
            mDebuggingSettings = debuggingSettings;

            // The user-settings timeout, read through an out parameter, becomes the task timeout
            // for executeSP.
            int defaultTimeoutSec = 30;
            UserSettingsUtil.getTimeout(out defaultTimeoutSec);	// ignore return code
            this.Timeout = defaultTimeoutSec;
            // Same listener registration as in the other constructor.
            this.AddListener(taskRequestorBase);
            // Session commands are built here the same way as in the other constructor.
            mCommandBuilder = DBCommandBuilderFactory.createDBCommandBuilder(debuggingSettings);
            mSetSessionCommand = mCommandBuilder.buildSetSession();
            mCleanupCommand = mCommandBuilder.buildCleanupSession();
        }
        /// <summary>
        /// Controls whether executeRoutine raises result-set events; it can be changed at any time
        /// before a run.
        /// </summary>
        public bool DisplayGrid { get { return bDisplayGrid; } set { bDisplayGrid = value; } }

        /// <summary>
        /// This routine adds a requestor to the event notification list of
        /// of the Task.  A TaskRequestor and a TaskGui requestor are handled
        /// differently.
        /// </summary>
        /// <param name="listener">The new listener</param>
        public override void AddListener(TaskListener listener)
        {
            // A null listener is ignored and no events are wired.
            if (listener != null)
            {
                // Compares the listener's immediate base type name. Only a class that derives
                // directly from TaskRequestor takes the first branch; deeper subclasses take the
                // else branch.
                String s = listener.GetType().BaseType.ToString();
                if (String.Compare(s, "IBM.Data.Tools.db2vtask.TaskRequestor") == 0)
                {
                    // Direct TaskRequestor subclasses get completion and result-set events but not
                    // MessageEvent, so text from AddMessage does not reach them. Adding the same
                    // listener twice subscribes its handlers twice.
                    this.TaskCompletedEvent += new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    // Every other listener also receives MessageEvent, so it sees progress and
                    // error text.
                    this.TaskCompletedEvent += new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                    this.MessageEvent += new db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        /// <summary>
        /// This is a standard run.  The bulk of the work is done
        /// by the executeRoutine function.
        /// </summary>
        [System.Obsolete("This method is unmaintained and may not perform as expected")]
        public override void Run()
        {
            try
            {
                // The connection is opened before anything else, and the finally block closes it
                // on every path.
                DbConnection.open();
                // A transaction at ReadCommitted is started only when the commit/rollback mode is
                // not NONE.
                if (RuntimeSettings.CommitRollback != db2vdbax.DbCommitRollback.NONE)
                {
                    this.beginTransaction(IsolationLevel.ReadCommitted);
                }
                // The session command runs only with a valid session id string and a built
                // command, and it shares the open transaction.
                if (RuntimeSettings != null &&
                    StringUtil.bIsStringValid(RuntimeSettings.SessionID) &&
                    mSetSessionCommand != null)
                {
                    mSetSessionCommand.Connection = DbConnection.AdoConn;
                    mSetSessionCommand.Transaction = DbConnection.AdoTrans;

                    // The session id string is parsed as Int32 and stored as a double, so "42"
                    // becomes 42.0. A non-numeric id throws FormatException, which the general
                    // handler reports as a failure.
                    mSetSessionCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(RuntimeSettings.SessionID);
                    mSetSessionCommand.ExecuteNonQuery();
                }

                // Run discards the returned list, so listeners learn the outcome only through
                // result-set, message and completion events.
                this.executeRoutine();

                // Cleanup runs only after executeRoutine returns normally, inside the same
                // transaction.
                if (RuntimeSettings != null &&
                    StringUtil.bIsStringValid(RuntimeSettings.SessionID) &&
                    mCleanupCommand != null)
                {
                    mCleanupCommand.Connection = DbConnection.AdoConn;
                    mCleanupCommand.Transaction = DbConnection.AdoTrans;

                    mCleanupCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(RuntimeSettings.SessionID);
                    mCleanupCommand.ExecuteNonQuery();
                }

                // The configured commit or rollback is applied only after the routine and cleanup
                // have both completed.
                if (RuntimeSettings.CommitRollback != db2vdbax.DbCommitRollback.NONE)
                {
                    this.commitRollback(RuntimeSettings.CommitRollback);
                }
                // Completion is recorded and listeners are notified once on success; each catch
                // block does the same with FAIL.
                completionCode = (int)TaskCompletionCode.SUCCESS;
                NotifyCompleted((int)TaskCompletionCode.SUCCESS);
            }
            catch (DB2Exception db2Ex)
            {
                // Each DB2Error becomes one message: its index, the localized label, message,
                // native error code, source and SQLSTATE, joined by ": ".
                for (int i = 0; i < db2Ex.Errors.Count; ++i)
                {
                    AddMessage(i.ToString() + ": " +
                    CNLS.loadString("GeneralError") + ": " +
                    db2Ex.Errors[i].Message + ": " +
                    db2Ex.Errors[i].NativeError.ToString() + ": " +
                    db2Ex.Errors[i].Source + ": " +
                    db2Ex.Errors[i].SQLState);
                }
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            catch (Exception ex)
            {
                // Non-DB2 failures, including parse errors on the session id, are reported with
                // their message text through a localized template.
                string[] stringArray = { ex.Message };
                AddMessage(CNLS.loadString("GeneralErrorWindow", stringArray));
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted((int)TaskCompletionCode.FAIL);
            }
            finally
            {
                if (DbConnection != null)
                {
                    DbConnection.close();
                }
            }
        }

        /// <summary>
        /// This executes the routine synchronously.  It is Guaranteed to return on the input thread.
        /// </summary>
        /// <param name="errorMessage">Returned string if the routine error's out. null
        /// otherwise.</param>
        /// <returns>Array of ResultSets.  One for each resultset returned by
        /// the routine execution</returns>
        public override ArrayList RunSync(out string errorMessage)
        {
            // Trace entry for this call; the matching exit after the try block records the number
            // of result sets.
            RunSyncTrace.enter("TaskExecuteRoutineDbg.RunSync", traceComponent, traceLevel, fileName, 0);
            ArrayList resultsetList = new ArrayList();
            errorMessage = null;
            // NONE means no outcome has been decided yet. It must become SUCCESS or FAIL before
            // the finally block, which asserts on it.
            completionCode = (int)TaskCompletionCode.NONE;

            // These hold the connection's own client information so the finally block can restore
            // it after the debugger tags are applied.
            string saveAppId = null;
            string saveWkstn = null;
            try
            {
                RunSyncTrace.text(0, "starting DbConnection.open");
                DbConnection.open();
                // Captured right after open, before any tag is written.
                saveAppId = DbConnection.AdoConn.ClientApplicationInformation;
                saveWkstn = DbConnection.AdoConn.ClientWorkStation;

                // Tags are set only when both host and port are present. For example, host h, port
                // 8000 and session 42 give application information "DB2DEBUGD-h:8000" and
                // workstation "SESSION-42".
                if (mDebuggingSettings.hasDebuggerDaemonHost() && mDebuggingSettings.hasDebuggerDaemonPort())
                {
                    String hostname = mDebuggingSettings.getDebuggerDaemonHost();
                    UInt16 port = mDebuggingSettings.getDebuggerDaemonPort();
                    string applicationInformationString = string.Format("DB2DEBUGD-{0}:{1}", hostname, port);
                    string workstationString = string.Format("SESSION-{0}", this.RuntimeSettings.SessionID);

                    RunSyncTrace.text(0, string.Format("setting applicationInformation={0}", applicationInformationString));
                    DbConnection.AdoConn.ClientApplicationInformation = applicationInformationString;
                    RunSyncTrace.text(0, string.Format("setting workstation={0}", workstationString));
                    DbConnection.AdoConn.ClientWorkStation = workstationString;
                    RunSyncTrace.text(0, "finished setting workstation");

                }

                // A transaction starts when the mode is not NONE, using the default isolation
                // rather than Run's ReadCommitted.
                if (RuntimeSettings.CommitRollback != db2vdbax.DbCommitRollback.NONE)
                {
                    RunSyncTrace.text(0, "starting beginTransaction");
                    this.beginTransaction();
                }                
                // Same conditions as in Run: the session id must be a valid string and the command
                // must exist.
                if (RuntimeSettings != null &&
                    StringUtil.bIsStringValid(RuntimeSettings.SessionID) &&
                    mSetSessionCommand != null)
                {
                    mSetSessionCommand.Connection = DbConnection.AdoConn;
                    mSetSessionCommand.Transaction = DbConnection.AdoTrans;

                    // Same Int32-to-double conversion of the session id as in Run; a non-numeric
                    // id fails here, before the routine runs.
                    mSetSessionCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(RuntimeSettings.SessionID);
                    RunSyncTrace.text(0, string.Format("SetSession:     SessionID: {0}", RuntimeSettings.SessionID));
                    RunSyncTrace.text(0, "starting mSetSessionCommand.ExecuteNonQuery");
                    mSetSessionCommand.ExecuteNonQuery();
                }

                // This inner try catches only DB2Exception from the routine. The failure is then
                // recorded in errorMessage and completionCode instead of propagating, so the
                // cleanup command still runs. Any other exception skips cleanup and goes to the
                // outer handler.
                try
                {
                    RunSyncTrace.text(0, "starting executeRoutine");
                    resultsetList = this.executeRoutine();
                }
                catch (DB2Exception Db2Ex)
                {
                    RunSyncTrace.text(0, "DB2Exception caught from executeRoutine");
                    // Built like Run's messages, but all errors are concatenated into one string,
                    // and each partial string is traced as it grows.
                    errorMessage = "";
                    for (int i = 0; i < Db2Ex.Errors.Count; ++i)
                    {
                        errorMessage = errorMessage + i.ToString() + ": " +
                        CNLS.loadString("GeneralError") + ": " +
                        Db2Ex.Errors[i].Message + ": " +
                        Db2Ex.Errors[i].NativeError.ToString() + ": " +
                        Db2Ex.Errors[i].Source + ": " +
                        Db2Ex.Errors[i].SQLState;
                        RunSyncTrace.text(0, errorMessage);
                    }
                    completionCode = (int)TaskCompletionCode.FAIL;
                }

                // Cleanup runs whether the routine succeeded or failed with a DB2 error, so the
                // session is ended in both cases.
                if (RuntimeSettings != null &&
                    StringUtil.bIsStringValid(RuntimeSettings.SessionID) &&
                    mCleanupCommand != null)
                {
                    mCleanupCommand.Connection = DbConnection.AdoConn;
                    mCleanupCommand.Transaction = DbConnection.AdoTrans;

                    mCleanupCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(RuntimeSettings.SessionID);
                    RunSyncTrace.text(0, "Cleanup command text : " + mCleanupCommand.CommandText);
                    RunSyncTrace.text(0, string.Format("CleanupSession: SessionID: {0}", RuntimeSettings.SessionID));
                    mCleanupCommand.ExecuteNonQuery();
                }
                else
                {
                    // Traces which of the three conditions caused cleanup to be skipped.
                    if (RuntimeSettings == null)
                    {
                        RunSyncTrace.text(0, "RuntimeSettings == null");
                    }
                    if (!StringUtil.bIsStringValid(RuntimeSettings.SessionID))
                    {
                        RunSyncTrace.text(0, "!StringUtil.bIsStringValid(RuntimeSettings.SessionID)");
                    }
                    if (mCleanupCommand == null)
                    {
                        RunSyncTrace.text(0, "mCleanupCommand == null");
                    }
                }

                // Still NONE means the routine did not fail, so the result is SUCCESS.
                if (completionCode == (int)TaskCompletionCode.NONE)
                {
                    completionCode = (int)TaskCompletionCode.SUCCESS;
                }

                // On success the configured mode is applied. After a routine failure a rollback is
                // forced, whatever the configured mode.
                if (completionCode == (int)TaskCompletionCode.SUCCESS)
                {
                    if (RuntimeSettings.CommitRollback != db2vdbax.DbCommitRollback.NONE)
                    {
                        RunSyncTrace.text(0, "starting RuntimeSettings.CommitRollback");
                        this.commitRollback(RuntimeSettings.CommitRollback);
                    }
                       
                }
                else
                {
                    RunSyncTrace.text(0, "starting RuntimeSettings.Rollback");
                    this.commitRollback(db2vdbax.DbCommitRollback.Rollback);
                }
            }
            catch (DB2Exception Db2Ex)
            {
                // Reached for DB2 errors from open, transaction start, session setup, cleanup or
                // commit. A message already built from routine errors is kept rather than
                // replaced.
                RunSyncTrace.text(0, "DB2Exception caught from SetSession or CleanupSession.");
                if (errorMessage == null || errorMessage.Length == 0)
                {
                    errorMessage = "";
                    for (int i = 0; i < Db2Ex.Errors.Count; ++i)
                    {
                        errorMessage = errorMessage + i.ToString() + ": " +
                        CNLS.loadString("GeneralError") + ": " +
                        Db2Ex.Errors[i].Message + ": " +
                        Db2Ex.Errors[i].NativeError.ToString() + ": " +
                        Db2Ex.Errors[i].Source + ": " +
                        Db2Ex.Errors[i].SQLState;
                        RunSyncTrace.text(0, errorMessage);
                    }
                }
                // Rolls back, marks the task failed, and rethrows, so the caller gets the
                // exception as well as the finally-block notification.
                this.commitRollback(db2vdbax.DbCommitRollback.Rollback);
                completionCode = (int)TaskCompletionCode.FAIL;
                throw Db2Ex;
            }
            catch (Exception Ex)
            {
                RunSyncTrace.text(0, "Exception caught");
                // The exception message is used only when no routine error text was recorded
                // earlier.
                if (errorMessage == null || errorMessage.Length == 0)
                {
                    errorMessage = Ex.Message;
                }
                RunSyncTrace.text(0, errorMessage);
                this.commitRollback(db2vdbax.DbCommitRollback.Rollback);
                completionCode = (int)TaskCompletionCode.FAIL;
                throw Ex;
            }
            finally
            {
                // Listeners are notified exactly once per call with the final code, even when an
                // exception is being rethrown.
                RunSyncTrace.assert(completionCode!=(int)TaskCompletionCode.NONE, 0,
                    "Unexpected completion code NONE");
                NotifyCompleted(completionCode);
                if (DbConnection != null)
                {
                    // Restores the client information captured after open. The connection
                    // reference is then closed and cleared.
                    DbConnection.AdoConn.ClientApplicationInformation = saveAppId;
                    DbConnection.AdoConn.ClientWorkStation = saveWkstn;
                   
                    RunSyncTrace.text(0, "starting DbConnection.close");
                    DbConnection.close();
                    DbConnection = null;
                }
            }
            // Reached only when no exception escaped; otherwise the exception propagates and this
            // exit trace is skipped.
            RunSyncTrace.exit(0, resultsetList==null ?0 : resultsetList.Count);
            return resultsetList;
        }

        /// <summary>
        /// This runs the routine using expected calling conventions
        /// </summary>
        public ArrayList executeRoutine()
        {
            ExecuteRoutineTrace.enter(
                "TaskExecuteRoutineDbg.executeRoutine",
                traceComponent, traceLevel, fileName, 0);

            // The name is split into identifiers. The "executing" message appears only for a
            // two-part name, with each part passed through FormatModelIdentifier and joined by a
            // dot.
            ArrayList nameArray = db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(this.RoutineName);

            if (nameArray != null && nameArray.Count == 2)
            {
                string[] parms = { db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier((String)nameArray[0]) + "." + db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier((String)nameArray[1]) };
                AddMessage(CNLS.loadString("TaskExecutingRoutine", parms));
            }

            // Collects at most one DataSet, from whichever branch runs; it stays empty when that
            // branch gets null.
            ArrayList retResultsets = new ArrayList();
            string sql = null;
            DataSet resultSet = null;

            ExecuteRoutineTrace.text(0, "setting DebugOn = true" );
            // Debug mode is switched on for the connection before the call and is not switched off
            // in this method.
            DbConnection.AdoConn.DebugOn = true;

            // Read back only for tracing, to show the tags RunSync applied.
            string appId = DbConnection.AdoConn.ClientApplicationInformation;
            string wkstn = DbConnection.AdoConn.ClientWorkStation;
            ExecuteRoutineTrace.text(0, string.Format("application: {0}", appId));
            ExecuteRoutineTrace.text(0, string.Format("workstation: {0}", wkstn));

            switch (RoutineType)
            {
                case ObjectType.SP:
                    ExecuteRoutineTrace.text(0, "starting DbConnection.executeSP" );
                    // Runs the procedure with the runtime parameters and the task timeout; a null
                    // DataSet adds nothing to the list.
                    resultSet = DbConnection.executeSP(RoutineName, RuntimeSettings.Parms, this.Timeout);
                    ExecuteRoutineTrace.text(0, "completed DbConnection.executeSP" );
                    if (resultSet != null)
                    {
                        retResultsets.Add(resultSet);
                        if (DisplayGrid) AddResultSet(resultSet);
                    }
                    break;
                case ObjectType.UDF:
                    // On OS390 the function is selected from SYSIBM.SYSDUMMY1; other platforms use
                    // a VALUES statement. For example, S.F with one Integer input 5 becomes VALUES
                    // S.F(T(5)), where T is the mapped type name.
                    if (DbConnection.PlatformName == DbPlatformName.OS390 ||
                            DbConnection.PlatformName == DbPlatformName.OS390)
                    {
                        sql = "Select " + RoutineName + "(";
                        this.addParamsUdf(ref sql);
                        sql = sql + " ) from SYSIBM.SYSDUMMY1";
                    }
                    else
                    {
                        sql = "VALUES " + RoutineName + "(";
                        this.addParamsUdf(ref sql);
                        sql = sql + ")";
                    }
                    // Input values are written into the SQL text by addParamsUdf, and the
                    // parameter collection is also passed to executeSQL.
                    resultSet = DbConnection.executeSQL(sql, RuntimeSettings.Parms);
                    if (resultSet != null)
                    {
                        retResultsets.Add(resultSet);
                        if (DisplayGrid) AddResultSet(resultSet);
                    }
                    break;

                case ObjectType.TABLEUDF:
                    // The table function is wrapped in TABLE(...) with correlation name z, so its
                    // rows come back as a query result.
                    sql = "select * from table (";
                    sql = sql + RoutineName + "(";
                    this.addParamsUdf(ref sql);
                    sql = sql + ") ) as " + "z";
                    resultSet = DbConnection.executeSQL(sql, RuntimeSettings.Parms);
                    if (resultSet != null)
                    {
                        retResultsets.Add(resultSet);
                        if (DisplayGrid) AddResultSet(resultSet);
                    }
                    break;
            }
            // The success message is added after any branch, even when no DataSet came back.
            AddMessage(CNLS.loadString("executedSuccessfully"));
            ExecuteRoutineTrace.exit(0, retResultsets==null?0 : retResultsets.Count);
            return retResultsets;
        }

        /// <summary>
        /// Appends each Input or InputOutput parameter as a typed expression and skips Output
        /// parameters; a null Parms leaves sql unchanged.
        /// </summary>
        private void addParamsUdf(ref string sql)
        {
            bool first = true;
            if (RuntimeSettings.Parms == null)
            {
                return;
            }
            String db2DataType;
            foreach (DB2Parameter parm in RuntimeSettings.Parms)
            {
                if (parm.Direction == ParameterDirection.Input ||
                    parm.Direction == ParameterDirection.InputOutput)
                {
                    // Commas go between expressions, not before the first one.
                    if (first == true)
                    {
                        first = false;
                    }
                    else
                    {
                        sql = sql + ",";
                    }
                    // Each value is wrapped in the DB2 type name mapped from the parameter's
                    // DB2Type, so the function receives that type.
                    db2DataType = db2vcmui.nongui.IBMDB2DataType.GetDB2TypeFromIBMDataDB2DtypeEnum(parm.DB2Type);
                    switch (parm.DB2Type)
                    {
                        // Numeric types are written bare inside the wrapper, so Integer 5 becomes
                        // T(5). Value must be non-null, since ToString is called on it.
                        case DB2Type.SmallInt:
                        case DB2Type.Integer:
                        case DB2Type.BigInt:
                        case DB2Type.Double:
                        case DB2Type.Decimal:
                        case DB2Type.Numeric:
                            sql = sql + db2DataType + "(" + parm.Value.ToString() + ")";
                            break;
                        default:
                            // Other types are quoted, with embedded single quotes doubled, so
                            // O'Neil becomes T('O''Neil').
                            sql = sql + db2DataType + "('" + parm.Value.ToString().Replace("'", "''") + "')";
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a plain comma-separated value list from Input and InputOutput parameters without
        /// type wrappers; a null Parms leaves sql unchanged.
        /// </summary>
        private void addParams(ref string sql)
        {
            bool first = true;
            if (RuntimeSettings.Parms == null)
            {
                return;
            }
            String textValue;
            foreach (DB2Parameter parm in RuntimeSettings.Parms)
            {
                if (parm.Direction == ParameterDirection.Input ||
                    parm.Direction == ParameterDirection.InputOutput)
                {
                    if (first == true)
                    {
                        first = false;
                    }
                    else
                    {
                        sql = sql + ",";
                    }
                    switch (parm.DB2Type)
                    {
                        case DB2Type.SmallInt:
                        case DB2Type.Integer:
                        case DB2Type.BigInt:
                        case DB2Type.Double:
                        case DB2Type.Decimal:
                        case DB2Type.Numeric:
                            // Numeric values are appended as their ToString text, with no quotes.
                            sql = sql + parm.Value.ToString();
                            break;
                        default:
                            textValue = parm.Value.ToString();
                            // The text is adjusted in place by DbUtil through the ref argument
                            // before the surrounding single quotes are added.
                            DbUtil.getSingleQuotedNameForObject(ref textValue);
                            sql = sql + "'" + textValue + "'";
                            break;
                    }
                }
            }
        }
    }
}
