/*
 * Runs a SQL script on the task's database connection inside one transaction, committing on
 * success, attempting a rollback on failure, and closing the connection in a finally block. The
 * three entry points share this shape. Run reports only through messages and completionCode,
 * RunSync() also returns the script's result sets and raises completion notifications, and
 * RunSync(out) additionally hands back error text, which TaskBatchExec reads to decide whether to
 * go on. When the connection has a default schema, Run and RunSync(out) switch the session to it
 * and later restore the schema read beforehand. RunSync() instead sets it with a statement it
 * builds itself and does not restore it.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
    public class TaskExecuteScript : TaskDbAccess
    {
        /// <summary>
        /// Static, so one tracer is shared by every instance; traceMethodX is used by RunSync() and
        /// traceMethodRun by Run.
        /// </summary>
        private static CTrace traceMethodX = new CTrace();
        private static CTrace traceMethodRun = new CTrace();
      
        /// <summary>
        /// A null or empty script makes every run method skip the database entirely.
        /// </summary>
        private String script;
        /// <summary>
        /// Passed unchanged to executeScript together with the script.
        /// </summary>
        private String config;
        public String Script
        {
            get { return script; }
            set { script = value; }
        }
        public String Config
        {
            get { return config; }
            set { config = value; }
        }

        /// <summary>
        /// Registers the requestor as a listener at construction.
        /// </summary>
        public TaskExecuteScript(String script, String config, TaskServer taskServer,
            TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType):
            base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.script = script;
            this.config = config;
            AddListener(taskRequestorBase);
       } 

        /// <summary>
        /// Passes a null requestor to the base and registers no listener, so events reach only
        /// listeners added later through AddListener.
        /// </summary>
        public TaskExecuteScript(String script, String config, TaskServer taskServer, TaskManager taskManager, int taskType):
            base(taskServer, null, taskManager, taskType)
        {
            this.script = script;
            this.config = config;
        }

        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Same rule as the other tasks: a listener whose direct base class is
                // TaskRequestor gets no message events.
                string strParentType = listener.GetType().BaseType.ToString();
                if (string.Compare(strParentType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
                {
                    TaskCompletedEvent += new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent += new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    TaskCompletedEvent += new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent += new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                    MessageEvent += new db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        /// <summary>
        /// Reports its outcome through completionCode and messages, and returns no result sets.
        /// </summary>
        public override void Run()
        {
            traceMethodRun.enter("Run", CTrace.traceComponents.DataAccess, 1, "TaskExecuteScript.cs", 40);
            if (this.script != null && this.script.Length > 0)
            {
                // Stays null unless the current schema could be read. Every restore below checks
                // it, so a failed read leaves the session on the default schema.
                string orgSchema = null;
                try
                {
                    try
                    {
                        // The connection must be open before beginTransaction, and the schema
                        // switch below runs inside that transaction.
                        DbConnection.open();
                        beginTransaction();

                        if (StringUtil.bIsStringValid(DbConnection.defaultSchema))
                        {
                            // Reads the session's current schema before overriding it, taking the
                            // first column of the first row as its name.
                            DataSet dset = DbConnection.executeSQL(DbConnection.getGetCurrentSchemaSQL());

                            if (dset != null && dset.Tables != null && dset.Tables[0] != null &&
                                    dset.Tables[0].Rows.Count > 0)
                            {
                                orgSchema = (String)dset.Tables[0].Rows[0][0];
                            }


                            DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(DbConnection.defaultSchema));
                        }

                        this.executeScript(script, config);

                        // The restore runs before the commit, so it is part of the same
                        // transaction as the script.
                        if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(orgSchema))
                        {
                            DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(orgSchema));
                        }

                        commitRollback(DbCommitRollback.Commit);
                        this.completionCode = (int)TaskCompletionCode.SUCCESS;
                        traceMethodRun.text(42, "completion notify success");
                        AddMessage(CNLS.loadString("executedSuccessfully"));
                    }
                    catch (DB2Exception e)
                    {
                        // Restoring the schema on failure is best effort; any exception from it is
                        // swallowed so that the rollback and status below still run.
                        try
                        {
                            if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(orgSchema))
                            {
                                DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(orgSchema));
                            }
                        }
                        catch (Exception)
                        {
                            // ignore error
                        }

                        // need to check if the DB2 connection ia still valid.  If not, 
                        // commit/rollback will cause DB2 exception.
                        if (DbConnection.AdoConn.State != ConnectionState.Open)
                        {
                            // Once the connection is no longer open, each DB2 error is listed as
                            // its own message numbered from 0, and no rollback is tried.
                            for (int i = 0; i < e.Errors.Count; i++)
                            {
                                AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                            }
                        }
                        else
                        {
                            // With the connection still open, only a rollback is attempted and any
                            // failure from it is ignored without a message.
                            try
                            {
                                // previous error could have been rollback self
                                commitRollback(DbCommitRollback.Rollback);
                            }
                            catch (Exception)
                            {
                                // don't care about rollback error.
                            }
                        }
                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        traceMethodRun.text(44, "completion notify fail");
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(orgSchema))
                            {
                                DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(orgSchema));
                            }
                        }
                        catch (Exception)
                        {
                            // ignore error
                        }

                        // The exception text is shown through the GeneralErrorWindow format before
                        // the rollback is attempted.
                        String[] param = new String[1];
                        param[0] = e.Message;
                        AddMessage(CNLS.loadString("GeneralErrorWindow", param));
                        try
                        {
                            // previous error could have been rollback self
                            commitRollback(DbCommitRollback.Rollback);
                        }
                        catch (Exception)
                        {
                            // prompt failure to the user
                            String[] param1 = new String[1];
                            // A failed rollback here is reported to the user as a connection
                            // failure.
                            param1[0] = CNLS.loadString("ConnectionFailed");
                            AddMessage(CNLS.loadString("GeneralErrorWindow", param1));
                        }                        
                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        traceMethodRun.text(46, "completion notify fail");
                    }
                }
                finally
                {
                    // Runs on both success and failure, so the connection opened above is closed
                    // even when an exception escapes a catch block.
                    if (DbConnection != null)
                    {
                        DbConnection.close();
                    }
                }
            }
            // Also reached when the script is empty, in which case completionCode is left as it
            // was.
            traceMethodRun.exit(50, 0);
        }

        /// <summary>
        /// Returns the result sets produced by the script and calls NotifyCompleted with SUCCESS or
        /// FAIL.
        /// </summary>
        public override ArrayList RunSync()
        {
            traceMethodX.enter("RunSync", CTrace.traceComponents.DataAccess, 1, "TaskExecuteScript.cs", 10);
            // Starts as an empty list, so an empty script or a failed run returns an empty list
            // rather than null.
            ArrayList rsArray=new ArrayList();
            if (this.script != null && this.script.Length > 0)
            {
                try
                {
                    try
                    {
                        DbConnection.open();
                        string optionSchemaStmt = null;
                        if (StringUtil.bIsStringValid(DbConnection.defaultSchema))
                        {
                            // On AS400 the default schema is applied through the SQL ID instead of
                            // the current schema.
                            if (DbConnection.PlatformName == DbPlatformName.AS400)
                            {
                                // Single quotes are doubled inside the quoted literal: a schema
                                // named A'B yields set current sqlid ='A''B';
                                optionSchemaStmt = "set current sqlid ='" + DbConnection.defaultSchema.Replace("'", "''") + "';";
                            }
                            else
                            {
                                // On other platforms the schema name is inserted as is, without
                                // quotes.
                                optionSchemaStmt = "set current schema " + DbConnection.defaultSchema + ";";
                            }

                        }

                        // The schema statement is built before the transaction begins but runs
                        // after it, inside the transaction.
                        beginTransaction();

                        if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(optionSchemaStmt))
                        {
                            DbConnection.executeSQL(optionSchemaStmt);
                        }

                        rsArray = this.executeScript(script, config);
                        commitRollback(DbCommitRollback.Commit);
                        this.completionCode = (int)TaskCompletionCode.SUCCESS;
                        // Listeners are notified before the success message is added.
                        NotifyCompleted((int)TaskCompletionCode.SUCCESS);
                        AddMessage(CNLS.loadString("executedSuccessfully"));
                    }
                    catch (DB2Exception e)
                    {
                        // need to check if the DB2 connection ia still valid.  If not, 
                        // commit/rollback will cause DB2 exception.
                        if (DbConnection.AdoConn.State != ConnectionState.Open)
                        {
                            // With the connection closed, the DB2 errors are listed one message
                            // each, and no rollback is tried.
                            for (int i = 0; i < e.Errors.Count; i++)
                            {
                                AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                            }
                        }
                        else
                        {
                            // A rollback failure on an open connection is reported as a connection
                            // failure.
                            try
                            {
                                // previous error could have been rollback self
                                commitRollback(DbCommitRollback.Rollback);
                            }
                            catch (Exception)
                            {
                                // prompt failure to the user
                                String[] param = new String[1];
                                param[0] = CNLS.loadString("ConnectionFailed");
                                AddMessage(CNLS.loadString("GeneralErrorWindow", param));
                            }
                        }

                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        NotifyCompleted((int)TaskCompletionCode.FAIL);                        
                    }
                    catch (Exception)
                    {
                        // The exception itself adds no message in this branch; only a failed
                        // rollback produces one.
                        try
                        {
                            // previous error could have been rollback self
                            commitRollback(DbCommitRollback.Rollback);
                        }
                        catch (Exception)
                        {
                            // prompt failure to the user
                            String[] param = new String[1];
                            param[0] = CNLS.loadString("ConnectionFailed");
                            AddMessage(CNLS.loadString("GeneralErrorWindow", param));
                        }                        
                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        NotifyCompleted((int)TaskCompletionCode.FAIL);
                    }
                }
                finally
                {
                    if (DbConnection != null)
                    {
                        DbConnection.close();
                    }
                }
            }
            traceMethodX.exit(20, 0);
            // Holds the script's result sets only after a successful run.
            return rsArray;
        }

        /// <summary>
        /// Behaves like Run, but also returns the script's result sets, raises completion
        /// notifications and passes error text out to the caller.
        /// </summary>
        public override ArrayList RunSync(out String errorMessage)
        {
            ArrayList rsArray = new ArrayList();
            // Stays null on success and when the script is empty, which callers read as success.
            errorMessage = null;

            if (this.script != null && this.script.Length > 0)
            {
                string orgSchema = null;
                try
                {
                    try
                    {
                        DbConnection.open();
                        beginTransaction();

                        if (StringUtil.bIsStringValid(DbConnection.defaultSchema))
                        {
                            DataSet dset = DbConnection.executeSQL(DbConnection.getGetCurrentSchemaSQL());

                            if (dset != null && dset.Tables != null && dset.Tables[0] != null &&
                                    dset.Tables[0].Rows.Count > 0)
                            {
                                orgSchema = (String)dset.Tables[0].Rows[0][0];
                            }


                            DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(DbConnection.defaultSchema));
                        }

                        rsArray = this.executeScript(script, config);

                        if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(orgSchema))
                        {
                            DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(orgSchema));
                        }

                        commitRollback(DbCommitRollback.Commit);
                        this.completionCode = (int)TaskCompletionCode.SUCCESS;
                        NotifyCompleted((int)TaskCompletionCode.SUCCESS);
                        AddMessage(CNLS.loadString("executedSuccessfully"));
                    }
                    catch (DB2Exception e)
                    {
                        // Reset to empty so the loop below can append to it. With no entries in
                        // e.Errors it stays empty, and TaskBatchExec then treats the task as
                        // successful.
                        errorMessage = "";

                        try
                        {
                            if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(orgSchema))
                            {
                                DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(orgSchema));
                            }
                        }
                        catch (Exception)
                        {
                            // ignore error
                        }

                        for (int i = 0; i < e.Errors.Count; i++)
                        {
                            // Entries are appended with no separator, so a second error's "1: ..."
                            // follows directly after the first error's SQL state.
                            errorMessage += i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState;
                        }
                        // need to check if the DB2 connection ia still valid.  If not, 
                        // commit/rollback will cause DB2 exception.
                        if (DbConnection.AdoConn.State != ConnectionState.Open)
                        {
                            // The connection is already closed, so the collected error text is
                            // added as a message instead of attempting a rollback.
                            AddMessage(errorMessage);
                        }
                        else
                        {
                            try
                            {
                                // previous error could have been rollback self
                                commitRollback(DbCommitRollback.Rollback);
                            }
                            catch (Exception)
                            {
                                // prompt failure to the user
                                String[] param = new String[1];
                                param[0] = CNLS.loadString("ConnectionFailed");
                                AddMessage(CNLS.loadString("GeneralErrorWindow", param));
                            }
                        }
                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        NotifyCompleted((int)TaskCompletionCode.FAIL);
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            if (StringUtil.bIsStringValid(DbConnection.defaultSchema) && StringUtil.bIsStringValid(orgSchema))
                            {
                                DbConnection.executeSQL(DbConnection.getSetCurrentSchemaSQL(orgSchema));
                            }
                        }
                        catch (Exception)
                        {
                            // ignore error
                        }

                        // Only the exception's Message is handed back, and no message is added for
                        // it unless the rollback also fails.
                        errorMessage = e.Message;
                        try
                        {
                            // previous error could have been rollback self
                            commitRollback(DbCommitRollback.Rollback);
                        }
                        catch (Exception)
                        {
                            // prompt failure to the user
                            String[] param = new String[1];
                            param[0] = CNLS.loadString("ConnectionFailed");
                            AddMessage(CNLS.loadString("GeneralErrorWindow", param));
                        }
                        this.completionCode = (int)TaskCompletionCode.FAIL;
                        NotifyCompleted((int)TaskCompletionCode.FAIL);
                    }
                }
                finally
                {
                    if (DbConnection != null)
                    {
                        DbConnection.close();
                    }
                }
            }
            // Empty when the script is empty or the run failed, since the list is only replaced
            // after executeScript returns.
            return rsArray;
        }
    }
}
