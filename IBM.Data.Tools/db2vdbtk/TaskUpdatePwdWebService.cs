/*
 * Runs the "db2eas.updatepassword" stored procedure as a task and reports whether the password
 * change worked. Both constructors fill a new parameter list in a fixed order: group and password
 * inputs, then optional wuid and wpwd inputs, then the outmsg and outrc outputs last. RunSync
 * relies on that order and reads the two outputs from the end of the list. It then turns the
 * return code into a completion code of 1 for success or 2 for failure, notifies listeners and
 * adds a message. The connection is closed in every case.
 */
using System;
using System.Collections;
using System.Data;
using IBM.Data.DB2;

using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vdbtk
{
    /// <summary>
    /// Custom Task object responsible for updating a password through a database routine.
    /// </summary>
    public class TaskUpdatePwdWebService : TaskExecuteRoutine
    {
        /// <summary>
        /// Hides the base field with the more specific routine settings type, and setParams writes
        /// through it, so it must be assigned before setParams runs.
        /// </summary>
        new public readonly db2vdbax.RuntimeSettingsRoutine RuntimeSettings;
        private static CTrace traceMethodX = new CTrace();

        /// <summary>
        /// Filled by RunSync from the outmsg output parameter after the routine returns.
        /// </summary>
        public string outMsg;
        /// <summary>
        /// Filled by RunSync from outrc; nonzero means failure, and it stays 0 on a new instance if
        /// outrc comes back null.
        /// </summary>
        public int outRc;
        public string url;

        public TaskUpdatePwdWebService(
          String group,
          String password,
          IBM.Data.Tools.db2vcxml.ModelConn modelConn,
          db2vdbax.RuntimeSettingsRoutine settings,
          db2vtask.TaskServer taskServer,
          db2vtask.TaskRequestorBase taskRequestorBase,
          db2vtask.TaskManager taskManager,
          int taskType)
          : base(
          "db2eas.updatepassword",
            db2vcxml.ObjectType.SP,
            settings,
            taskServer,
            taskRequestorBase,
            taskManager,
            taskType)
        {
            RuntimeSettings = settings;
            // Replaces any list already held by the settings object, so only the parameters built
            // here are passed to the routine.
            RuntimeSettings.Parms = new ArrayList();
            // Group and password must be added first, because RunSync finds the outputs by
            // counting back from the end.
            this.setParams(group, password);

            // The output parameters go last, outmsg then outrc, matching the Count - 2 and Count -
            // 1 reads in RunSync.
            DB2Parameter parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);
            this.AddListener(taskRequestorBase);
            // Keeps the base task from showing a data grid for this routine.
            base.DisplayGrid = false;
        }

        public TaskUpdatePwdWebService(
            String group,
            String password,
            String wuid,
            String wpwd,
            IBM.Data.Tools.db2vcxml.ModelConn modelConn,
            db2vdbax.RuntimeSettingsRoutine settings,
            db2vtask.TaskServer taskServer,
            db2vtask.TaskRequestorBase taskRequestorBase,
            db2vtask.TaskManager taskManager,
            int taskType)
            : base(
            "db2eas.updatepassword",
            db2vcxml.ObjectType.SP,
            settings,
            taskServer,
            taskRequestorBase,
            taskManager,
            taskType)
        {
            RuntimeSettings = settings;
            // Same list layout as the shorter constructor, with the optional credentials placed
            // between the password and the outputs.
            RuntimeSettings.Parms = new ArrayList();

            this.setParams(group, password);
            DB2Parameter parm = null;

            // The credential inputs are added only when both are valid. If either is missing, the
            // list is group, password, outmsg, outrc, the same as the other constructor.
            if (StringUtil.bIsStringValid(wuid) && StringUtil.bIsStringValid(wpwd))
            {
                parm = new DB2Parameter("wuid", DB2Type.VarChar, 50);
                parm.Direction = ParameterDirection.Input;
                parm.Value = wuid;
                RuntimeSettings.Parms.Add(parm);

                parm = new DB2Parameter("wpwd", DB2Type.VarChar, 50);
                parm.Direction = ParameterDirection.Input;
                parm.Value = wpwd;
                RuntimeSettings.Parms.Add(parm);
            }

            parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);
            this.AddListener(taskRequestorBase);
            base.DisplayGrid = false;
        }

        internal void setParams(
                    String group,
                    String password)
        {
            // Sizes are fixed here: group up to 50 characters, password up to 18.
            DB2Parameter parm = new DB2Parameter("group", DB2Type.VarChar, 50);
            parm.Direction = ParameterDirection.Input;
            parm.Value = group;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("password", DB2Type.VarChar, 18);
            parm.Direction = ParameterDirection.Input;
            parm.Value = password;
            RuntimeSettings.Parms.Add(parm);


        }

        /**
         * API name: DisplayGrid
         * returns: boolean
         * Method returns or sets the flag for display the datagrid control in output.
         **/
        public bool DisplayGrid
        {
            // Passes straight through to the base flag.
            get { return base.DisplayGrid; }
            set { base.DisplayGrid = value; }
        }

        public override void AddListener(db2vtask.TaskListener listener)
        {
            if (listener != null)
            {
                // Compares only the listener's immediate base type name. A TaskRequestor instance
                // has TaskRequestorBase as its base, so it takes the else branch. A class derived
                // directly from TaskRequestor takes the first branch and is not subscribed to
                // messages.
                String baseClass = listener.GetType().BaseType.ToString();
                if (String.Compare(baseClass, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
                {
                    TaskCompletedEvent +=
                       new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent +=
                       new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    TaskCompletedEvent +=
                       new db2vtask.Task.TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent +=
                       new db2vtask.Task.ResultsetEventHandler(listener.TaskResultSetAdded);
                    MessageEvent +=
                       new db2vtask.Task.MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }
        /**
         * API name: URL
         * Returns the URL of the web service
         **/
        public String URL
        {
            get { return this.url; }
        }

        /// <summary>
        /// This method is not used since tasks are launched via a Task Type Manager.
        /// </summary>
        public override void Run()
        {
        }

        /// <summary>
        /// Run the given SQL database job synchronously.
        /// </summary>
        /// <returns>An array list of data sets retrieved as a result of the job.</returns>
        public override ArrayList RunSync(out String errorMessage)
        {
            ArrayList resultsets = new ArrayList();
            errorMessage = null;

            try
            {
                IBM.Data.DB2.DB2Parameter parm;

                // The connection is opened before any transaction or script, and the finally block
                // closes it.
                DbConnection.open();

                if (this.RuntimeSettings.CommitRollback != DbCommitRollback.NONE)
                {
                    // A transaction starts only when the settings ask for commit or rollback, and
                    // the matching commitRollback call follows the post script.
                    this.beginTransaction();
                }

                if (
                    (this.RuntimeSettings.PreExecScript != null)
                    && (this.RuntimeSettings.PreExecScript.Length > 0)
                    )
                {
                    AddMessage("Executing Pre Exec Script");
                    this.executeScript(this.RuntimeSettings.PreExecScript);
                    AddMessage("Pre Exec Script completed");
                }

                // The routine runs between the optional pre and post scripts. It fills the output
                // parameters that are read below.
                resultsets = this.executeRoutine();

                if (
                    (this.RuntimeSettings.PostExecScript != null)
                    && (this.RuntimeSettings.PostExecScript.Length > 0)
                    )
                {
                    AddMessage("Executing Post Exec Script");
                    this.executeScript(this.RuntimeSettings.PostExecScript);
                    AddMessage("Post Exec Script completed");
                }

                if (this.RuntimeSettings.CommitRollback != DbCommitRollback.NONE)
                {
                    this.commitRollback(this.RuntimeSettings.CommitRollback);
                }
                // errorMessage is still null from the start of the method here, so the outputs are
                // read and turned into a completion code.
                if (!StringUtil.bIsStringValid(errorMessage))
                {
                    // Reads the return code from the last position. A null entry leaves outRc at its
                    // previous value, which is zero on a new instance.
                    parm = (IBM.Data.DB2.DB2Parameter)this.RuntimeSettings.Parms[this.RuntimeSettings.Parms.Count - 1];  //outrc
                    if (parm != null)
                    {
                        // The unboxing cast throws if the value is not an int, and the general
                        // catch below then marks the task as failed.
                        outRc = (int)parm.Value;
                    }

                    IBM.Data.DB2.DB2Parameter parm1 = (IBM.Data.DB2.DB2Parameter)this.RuntimeSettings.Parms[this.RuntimeSettings.Parms.Count - 2];//outmsg
                    if (parm1 != null)
                    {
                        outMsg = (String)parm1.Value;
                    }
                    if (outRc != 0)
                    {
                        // For example, outRc 5 and outMsg "denied" give the message "5:denied" and
                        // completion code 2.
                        errorMessage = outRc + ":" + outMsg;
                        this.completionCode = 2;
                        this.NotifyCompleted(2);
                        AddMessage(CNLS.loadString("UpdatePasswordError") + ":" + errorMessage);
                    }
                    else
                    {
                        this.completionCode = 1;
                        this.NotifyCompleted(1);

                        AddMessage(CNLS.loadString("UpdatePasswordSuccess"));
                    }
                }
            }
            catch (DB2Exception e)
            {
                // --Rollback Transaction
                this.commitRollback(DbCommitRollback.Rollback);
                // errorMessage starts as null, which concatenation treats as empty. Each error is
                // appended with its index and no separator, for example "0: ...: 42501" followed
                // directly by "1: ...".
                for (int ndx = 0; ndx < e.Errors.Count; ndx++)
                {
                    errorMessage += ndx + ": " +
                    CNLS.loadString("GeneralError") + ": " +
                    e.Errors[ndx].Message + ": " +
                    e.Errors[ndx].NativeError + ": " +
                    e.Errors[ndx].Source + ": " +
                    e.Errors[ndx].SQLState;
                }
                this.completionCode = 2;
                this.NotifyCompleted(2);
                AddMessage(CNLS.loadString("UpdatePasswordError") + ":" + errorMessage);

            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                // Any other exception, such as a failed cast or a script error, also rolls back
                // and reports completion code 2 with the exception text.
                this.commitRollback(DbCommitRollback.Rollback);
                this.completionCode = 2;
                this.NotifyCompleted(2);
                AddMessage(CNLS.loadString("UpdatePasswordError") + ":" + errorMessage);
            }
            finally
            {

                // Runs after success and after either catch, so the connection never stays open
                // after RunSync returns.
                if (this.DbConnection != null)
                {
                    this.DbConnection.close();
                }
            }

            // Holds the executeRoutine results, or an empty list if an exception occurred before
            // the routine returned.
            return resultsets;
        }

    }
}
