/*
 * Runs a stored routine over a DB2 session and returns its result sets, optionally wrapping the
 * call in debugger session commands. The constructors build the set-session and cleanup commands
 * once, choosing them from the debugging settings. TakeMessages then opens the session and tags
 * the connection for the debugger daemon. It runs set-session, the routine and cleanup in that
 * order on one connection and transaction, then commits or rolls back based on the outcome. The
 * outcome is kept in state (0 undecided, 1 success, 2 failure) and always passed to ReportCode.
 * Two helpers render the input parameters as comma-separated SQL literals, either wrapped in type
 * names or bare.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools;
using IBM.Data.Tools.Db2Vdbax;
using System.Resources;
using System.Xml.XPath;
using IBM.Data.Tools.db2vutlx;
using CNLS = IBM.Data.Tools.Utilities.Common.CNLS;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.DebugTasks;

namespace IBM.Data.Tools.Tasks {
    public partial class TaskExecuteRoutine : DbAccessTask {
        private const string FileName = "TaskExecuteRoutine.cs";
        private static TraceLog entryTrace = new TraceLog();
        private static TraceLog trace = new TraceLog();

        private static TraceLog exitTrace = new TraceLog();
        /// <summary>
        /// Entry level and a depth of 2 are passed with the entry trace record that TakeMessages
        /// writes.
        /// </summary>
        private const TraceLog.TraceLevel EntryLevel = TraceLog.TraceLevel.Entry;
        private const int TraceDepth = 2;

        /// <summary>
        /// Supplies the debugger session id, the commit mode and the parameter collection that
        /// every run and both SQL helpers read.
        /// </summary>
        public readonly BatchDefinition sessionInfo;
        public readonly string RoutineName;

        public readonly ObjectType ObjectKind = ObjectType.kakmcStoreProcedure;
        private ICommandProvider commandProvider;
        /// <summary>
        /// Built once per task and reused on each run; the connection and transaction are rebound
        /// just before each execution, and each command must expose a "SESSIONID" parameter.
        /// </summary>
        private DB2Command setSessionCommand;
        private DB2Command cleanupCommand;

        private DebuggingSettings debuggingSettings;
        private readonly int timeout;

        private bool enabled = true;

        /// <summary>
        /// Uses the timeout given by the caller. The listener is cast to DebugListener, so a
        /// listener of any other type throws InvalidCastException; a null listener stays null and
        /// OnAttached skips it.
        /// </summary>
        public TaskExecuteRoutine(string routineName, BatchDefinition sessionInfo, int timeout, SessionFactory factory, NullListener listener, EventBroker broker, int id, DebuggingSettings debuggingSettings)
            : base(factory, listener, broker, id) {
            RoutineName = routineName;
            this.sessionInfo = sessionInfo;
            this.debuggingSettings = debuggingSettings;

            this.timeout = timeout;

            OnAttached((DebugListener)listener);
            commandProvider = CommandBuilderFactory.CreateDBCommandBuilder(debuggingSettings);
            setSessionCommand = commandProvider.ExecuteCommand();
            cleanupCommand = commandProvider.ConnectionCommand();
        }
        public TaskExecuteRoutine(string routineName, BatchDefinition sessionInfo, SessionFactory factory, NullListener listener, EventBroker broker, int id, DebuggingSettings debuggingSettings)
            : base(factory, listener, broker, id) {
            enabled = true;
            RoutineName = routineName;
            this.sessionInfo = sessionInfo;
            this.debuggingSettings = debuggingSettings;
            // Starts at 30 and passes the value by reference to ArgumentHelper.ReadTimeout, so
            // that call can replace the default.
            timeout = 30;
            ArgumentHelper.ReadTimeout(ref timeout);

            OnAttached((DebugListener)listener);
            commandProvider = CommandBuilderFactory.CreateDBCommandBuilder(debuggingSettings);
            setSessionCommand = commandProvider.ExecuteCommand();
            cleanupCommand = commandProvider.ConnectionCommand();
        }

        /// <summary>
        /// Only stores the flag, which starts as true; no shown run path reads it.
        /// </summary>
        public void SetEnabled(bool value) {
            enabled = value;
        }

        public bool IsEnabled() {
            return enabled;
        }

        /// <summary>
        /// Uses delegate combination with +, so handlers already attached stay attached and
        /// attaching the same listener twice delivers its events twice.
        /// </summary>
        public override void OnAttached(DebugListener listener) {
            if (listener != null) {
                // Matches on the full name of the listener's direct base type; TaskRequestor
                // subclasses get int and DataSet events but not string events.
                if (string.Compare(listener.GetType().BaseType.ToString(), "IBM.Data.Tools.DebugTasks.TaskRequestor", false) == 0) {
                    SetIntCallback(GetIntCallback() + new IntHandler(listener.OnIntEvent));
                    SetDataSetCallback(GetDataSetCallback() + new DataSetHandler(listener.OnDataSetEvent));
                }
                else {
                    SetIntCallback(GetIntCallback() + new IntHandler(listener.OnIntEvent));
                    SetDataSetCallback(GetDataSetCallback() + new DataSetHandler(listener.OnDataSetEvent));
                    SetStringCallback(GetStringCallback() + new StringHandler(listener.OnStringEvent));
                }
            }
        }
        /// <summary>
        /// Runs the same set-session, routine and cleanup sequence as TakeMessages, but without
        /// debugger tagging. It records errors through AddCommandText and reports 1 or 2. The
        /// finally block closes the session even after a failure.
        /// </summary>
        [Obsolete("This method is unmaintained and may not perform as expected")]
        public override void CollectResults() {
            //make sure to close the connection reguardless
            try {
                Session.Open2();
                if (sessionInfo.GetCommitMode() != DbCommitRollback.I390cmrNone)
                    SetIsolationLevel(IsolationLevel.ReadCommitted);

                if (sessionInfo != null && StringHelper.IsStringValid(sessionInfo.GetSessionId()) && setSessionCommand != null) {
                    setSessionCommand.Connection = Session.Connection;
                    setSessionCommand.Transaction = Session.Transaction;

                    // The id is parsed as an Int32 and then widened to double, so "42" becomes
                    // 42.0; a non-numeric id throws FormatException, which the general catch turns
                    // into code 2.
                    setSessionCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(sessionInfo.GetSessionId());
                    setSessionCommand.ExecuteNonQuery();
                }

                ExecuteRoutine();

                if (sessionInfo != null && StringHelper.IsStringValid(sessionInfo.GetSessionId()) && cleanupCommand != null) {
                    cleanupCommand.Connection = Session.Connection;
                    cleanupCommand.Transaction = Session.Transaction;

                    cleanupCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(sessionInfo.GetSessionId());
                    cleanupCommand.ExecuteNonQuery();
                }

                if (sessionInfo.GetCommitMode() != DbCommitRollback.I390cmrNone)
                    EndTransaction(sessionInfo.GetCommitMode());

                state = 1;
                ReportCode(1);
            }
            catch (DB2Exception db2ex) {
                for (int i = 0; i < db2ex.Errors.Count; i++) {
                    AddCommandText(i + ": " + CNLS.loadString("GeneralError") + ": " + db2ex.Errors[i].Message + ": " + db2ex.Errors[i].NativeError.ToString() + ": " + db2ex.Errors[i].Source + ": " + db2ex.Errors[i].SQLState);
                }
                state = 2;
                ReportCode(2);
            }
            catch (Exception ex) {
                string[] strArr = {ex.Message };
                AddCommandText(CNLS.loadString("GeneralErrorWindow", strArr));
                state = 2;
                ReportCode(2);
            }
            finally {
                if (Session != null) Session.Close2();
            }
        }
        /// <summary>
        /// Returns the routine's results and passes error text out through messages. Setup and
        /// cleanup failures roll back, set state 2, report it and are rethrown. A DB2 error inside
        /// the routine does not throw: it returns the empty list with messages filled in.
        /// </summary>
        public override System.Collections.ArrayList TakeMessages(out string messages) {
            //Add a entry trace record
            trace.Entry("TaskExecuteRoutineDbg.RunSync", EntryLevel, TraceDepth, FileName, 0);

            ArrayList ret = new ArrayList();
            messages = null;
            // Resets the outcome for this run; only the branches below move it to 1 or 2, and the
            // finally block asserts that it has left 0.
            state = 0;

            // Hold the connection's original client values so the finally block can put them back
            // after the debugger tags replace them.
            string applicationInformation = null;
            string clientWorkstation = null;

            try {
                trace.Write(TraceLog.TraceLevel.Debug, "starting DbConnection.open");
                Session.Open2();
                //保存客户端环境变量 
                //保存Application information
                applicationInformation = Session.Connection.ClientApplicationInformation;
                clientWorkstation = Session.Connection.ClientWorkStation;

                // Both host and port must be set. For example, host "dbhost", port 8000 and
                // session id "7" give "DB2DEBUGD-dbhost:8000" and "SESSION-7".
                if (debuggingSettings.hasDebuggerDaemonHost() && debuggingSettings.hasDebuggerDaemonPort()) {
                    String debuggerDaemonHost = debuggingSettings.getDebuggerDaemonHost();
                    ushort debuggerDaemonPort = debuggingSettings.getDebuggerDaemonPort();
                    String debuggerDaemonSignature = String.Format("DB2DEBUGD-{0}:{1}", debuggerDaemonHost, debuggerDaemonPort);
                    String debuggerSessionSignature = String.Format("SESSION-{0}", sessionInfo.GetSessionId());
                    trace.Write(TraceLog.TraceLevel.Debug, String.Format("setting applicationInformation={0}", debuggerDaemonSignature));
                    Session.Connection.ClientApplicationInformation = debuggerDaemonSignature;
                    trace.Write(TraceLog.TraceLevel.Debug, String.Format("setting workstation={0}", debuggerSessionSignature));
                    Session.Connection.ClientWorkStation = debuggerSessionSignature;
                    trace.Write(TraceLog.TraceLevel.Debug, "finished setting workstation");
                }

                // GetState is called only for commit modes other than I390cmrNone; the trace text
                // marks this as the start of the transaction.
                if (sessionInfo.GetCommitMode() != DbCommitRollback.I390cmrNone) {
                    trace.Write(TraceLog.TraceLevel.Debug, "starting beginTransaction");
                    GetState();
                }

                // Runs before the routine so the debug session is set up on this connection and
                // transaction first. It is skipped when there is no session id or no command.
                if (sessionInfo != null && StringHelper.IsStringValid(sessionInfo.GetSessionId()) && setSessionCommand != null) {
                    setSessionCommand.Connection = Session.Connection;
                    setSessionCommand.Transaction = Session.Transaction;

                    setSessionCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(sessionInfo.GetSessionId());

                    trace.Write(TraceLog.TraceLevel.Debug, String.Format("SetSession:     SessionID: {0}", sessionInfo.GetSessionId()));

                    trace.Write(TraceLog.TraceLevel.Debug, "starting mSetSessionCommand.ExecuteNonQuery");
                    setSessionCommand.ExecuteNonQuery();
                }

                // Catches only DB2 errors from the routine so that cleanup below still runs. ret
                // then keeps the empty list created at the start, and state 2 forces a rollback.
                try {
                    trace.Write(TraceLog.TraceLevel.Debug, "starting executeRoutine");
                    ret = ExecuteRoutine();
                }
                catch (DB2Exception db2ex) {
                    trace.Write(TraceLog.TraceLevel.Debug, "DB2Exception caught from executeRoutine");
                    // Each error adds "index: general-error text: message: native code: source:
                    // SQLSTATE" to the string.
                    messages = "";
                    for (int i = 0; i < db2ex.Errors.Count; i++) {
                        messages += i + ": " + CNLS.loadString("GeneralError") + ": " + db2ex.Errors[i].Message + ": " + db2ex.Errors[i].NativeError.ToString() + ": " + db2ex.Errors[i].Source + ": " + db2ex.Errors[i].SQLState;
                        trace.Write(TraceLog.TraceLevel.Debug, messages);
                    }
                    state = 2;
                }

                // Runs cleanup even after a routine failure. If it throws, the outer DB2Exception
                // handler keeps the routine's messages, because it only fills messages when they
                // are empty.
                if (sessionInfo != null && StringHelper.IsStringValid(sessionInfo.GetSessionId()) && cleanupCommand != null) {
                    cleanupCommand.Connection = Session.Connection;
                    cleanupCommand.Transaction = Session.Transaction;

                    cleanupCommand.Parameters["SESSIONID"].Value = (double)Int32.Parse(sessionInfo.GetSessionId());

                    trace.Write(TraceLog.TraceLevel.Debug, string.Concat("Cleanup command text : ", cleanupCommand.CommandText));
                    trace.Write(TraceLog.TraceLevel.Debug, String.Format("CleanupSession: SessionID: {0}", sessionInfo.GetSessionId()));
                    cleanupCommand.ExecuteNonQuery();
                }
                else {
                    if (sessionInfo == null)
                        trace.Write(TraceLog.TraceLevel.Debug, "RuntimeSettings == null");
                    if (!StringHelper.IsStringValid(sessionInfo.GetSessionId()))
                        trace.Write(TraceLog.TraceLevel.Debug, "!StringUtil.bIsStringValid(RuntimeSettings.SessionID)");
                    if (cleanupCommand == null)
                        trace.Write(TraceLog.TraceLevel.Debug, "mCleanupCommand == null");
                }

                // A run that reaches this point without a recorded routine error counts as
                // success.
                if (state == 0)
                    state = 1;

                // Any failure rolls back regardless of commit mode. Success applies the configured
                // commit mode unless it is I390cmrNone, in which case neither call is made.
                if (state != 1) {
                    trace.Write(TraceLog.TraceLevel.Debug, "starting RuntimeSettings.Rollback");
                    EndTransaction(DbCommitRollback.Rollback);
                }
                else if (sessionInfo.GetCommitMode() != DbCommitRollback.I390cmrNone) {
                    trace.Write(TraceLog.TraceLevel.Debug, "starting RuntimeSettings.CommitRollback");
                    EndTransaction(sessionInfo.GetCommitMode());
                }
            }
            catch (DB2Exception db2ex) {
                trace.Write(TraceLog.TraceLevel.Debug, "DB2Exception caught from SetSession or CleanupSession.");
                // Fills messages from the outer DB2 error only if the routine's error text did not
                // already fill them.
                if (messages == null || messages.Length == 0) {
                    messages = "";
                    for (int i = 0; i < db2ex.Errors.Count; i++) {
                        messages += i + ": " + CNLS.loadString("GeneralError") + ": " + db2ex.Errors[i].Message + ": " + db2ex.Errors[i].NativeError.ToString() + ": " + db2ex.Errors[i].Source + ": " + db2ex.Errors[i].SQLState;
                        trace.Write(TraceLog.TraceLevel.Debug, messages);
                    }
                }
                // Rolls back before rethrowing, so partial work from set-session or cleanup is not
                // kept.
                EndTransaction(DbCommitRollback.Rollback);
                state = 2;
                throw db2ex;
            }
            catch (Exception ex) {
                trace.Write(TraceLog.TraceLevel.Debug, "Exception caught");
                if (messages == null || messages.Length == 0)
                    messages = ex.Message;
                trace.Write(TraceLog.TraceLevel.Debug, messages);
                EndTransaction(DbCommitRollback.Rollback);
                state = 2;
                throw ex;
            }
            finally {
                // Runs on success and on rethrown failures alike, so every run reports exactly one
                // completion code.
                trace.Assert(!(state == 0), TraceLog.TraceLevel.Debug, "Unexpected completion code NONE");
                ReportCode(state);

                // Restores the saved client values before closing, so the connection no longer
                // carries the debugger tags.
                if (Session != null) {
                    Session.Connection.ClientApplicationInformation = applicationInformation;
                    Session.Connection.ClientWorkStation = clientWorkstation;

                    trace.Write(TraceLog.TraceLevel.Debug, "starting DbConnection.close");
                    Session.Close2();

                    // Drops the task's session reference after closing it.
                    base.Session = null;
                }
            }

            //Add exit trace
            trace.Exit(TraceLog.TraceLevel.Debug, ret != null ? ret.Count : 0);
            return ret;
        }

        /// <summary>
        /// Builds a list such as T1(5),T2('abc'), where T1 and T2 are the names GetTypeName
        /// returns. Only Input and InputOutput parameters are included, and `first` places commas
        /// only between items. A null or empty parameter collection leaves sql unchanged.
        /// </summary>
        private void AppendTypedParameters(ref string sql) {
            bool first = true;
            if (sessionInfo.GetParameters() != null) {
                foreach (DB2Parameter parm in sessionInfo.GetParameters()) {
                    if ((parm.Direction == ParameterDirection.Input) || (parm.Direction == ParameterDirection.InputOutput)) {
                        if (!first)
                            sql += ",";
                        else
                            first = false;

                        // The type name comes first; the branch below only decides whether the
                        // value is quoted.
                        string param = ParameterTextFormatter.GetTypeName(parm.DB2Type);
                        switch (parm.DB2Type) {
                            case DB2Type.SmallInt:
                            case DB2Type.Integer:
                            case DB2Type.BigInt:
                            case DB2Type.Double:
                            case DB2Type.Decimal:
                            case DB2Type.Numeric:
                                // Numeric types are written unquoted after they pass the numeric
                                // check, which throws ArgumentException for non-numeric text.
                                sql += param + "(" + FormatNumericValue(parm.Value) + ")";
                                break;
                            default:
                                // Every other type is converted to text, passed through
                                // EscapeQuotes and wrapped in single quotes.
                                string value = parm.Value.ToString();
                                SqlTextHelper.EscapeQuotes(ref value);
                                sql += param + "('" + value + "')";
                                break;
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Checks that the value's text is a number and returns that same text unchanged. No
        /// reformatting or culture conversion takes place.
        /// </summary>
        private static string FormatNumericValue(object value) {
            string text = value.ToString();
            double number;
            // Tries the current culture first and the invariant culture second. Under the
            // invariant culture, "1.5E3" and "-2" pass, but "1,000" fails because
            // NumberStyles.Float does not allow thousands separators.
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                throw new ArgumentException("Parameter value is not a valid number: " + text);
            return text;
        }

        /// <summary>
        /// Same selection, ordering and comma placement as AppendTypedParameters, but without type
        /// names: an Integer 5 and a VarChar "abc" give 5,'abc'.
        /// </summary>
        private void AppendParameterValues(ref string sql) {
            bool first = true;
            if (sessionInfo.GetParameters() != null) {
                foreach (DB2Parameter parm in sessionInfo.GetParameters()) {
                    if ((parm.Direction == ParameterDirection.Input) || (parm.Direction == ParameterDirection.InputOutput)) {
                        if (!first)
                            sql += ",";
                        else
                            first = false;

                        switch (parm.DB2Type) {
                            case DB2Type.SmallInt:
                            case DB2Type.Integer:
                            case DB2Type.BigInt:
                            case DB2Type.Double:
                            case DB2Type.Decimal:
                            case DB2Type.Numeric:
                                sql += FormatNumericValue(parm.Value);
                                break;
                            default:
                                // Non-numeric values get the same EscapeQuotes pass and single
                                // quotes as in the typed variant.
                                string str = (string)parm.Value.ToString();
                                SqlTextHelper.EscapeQuotes(ref str);
                                sql += "'" + str + "'";
                                break;
                        }
                    }
                }
            }
            return;
        }
    }
}
