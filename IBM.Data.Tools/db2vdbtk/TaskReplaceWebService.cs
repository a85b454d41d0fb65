using System;
using System.Data;

using System.Data.Common;
using IBM.Data.DB2;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vtask;
using System.Collections;

namespace IBM.Data.Tools.db2vdbtk
{
    /// <summary>
    /// This class is the class taks which performs the action of executing a stored procedure. 
    /// </summary>
	public class TaskReplaceWebService : TaskExecuteRoutine
	{
        /// <summary>
        /// This is the same settings object the base constructor received. Its Parms list is
        /// replaced below.
        /// </summary>
        public readonly RuntimeSettingsRoutine RuntimeSettings;

        public TaskReplaceWebService(string dadxFileName,
                                    string dadxContent,
                                    string group,
                                    ModelConn modelConn,
                                    RuntimeSettingsRoutine settings,
                                    TaskServer taskServer,
                                    TaskRequestorBase taskRequestorBase,
                                    TaskManager taskManager,
                                    int taskType)
            : base("db2eas.replacedadxwebservice", ObjectType.SP, settings, taskServer, taskRequestorBase, taskManager, taskType)
        {
            RuntimeSettings = settings;
            // Parameter order must match the procedure: group, filename, content, optional wuid
            // and wpwd, then url, outmsg and outrc. RunSync reads these three outputs by position
            // from the end.
            RuntimeSettings.Parms = new System.Collections.ArrayList();

            // Inputs go in first so that the three output parameters always end the list.
            setParams(dadxFileName, dadxContent, group);
            // url is third from the end. RunSync reads it at Count - 3.
            DB2Parameter parm = new DB2Parameter("url", DB2Type.VarChar, 512);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            AddListener(taskRequestorBase);
        }

        public TaskReplaceWebService(string dadxFileName,
                                    string dadxContent,
                                    string group,
                                    String wuid,
                                    String wpwd,
                                    ModelConn modelConn,
                                    RuntimeSettingsRoutine settings,
                                    TaskServer taskServer,
                                    TaskRequestorBase taskRequestorBase,
                                    TaskManager taskManager,
                                    int taskType)
            : base("db2eas.replacedadxwebservice", ObjectType.SP, settings, taskServer, taskRequestorBase, taskManager, taskType)
        {
            RuntimeSettings = settings;
            RuntimeSettings.Parms = new System.Collections.ArrayList();

            setParams(dadxFileName, dadxContent, group);
            DB2Parameter parm = null;
            // The two credential parameters are added only when both arguments pass
            // bIsStringValid. Their values are taken from these arguments.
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

            //else do not pass in wuid and wpwd
            parm = new DB2Parameter("url", DB2Type.VarChar, 512);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            RuntimeSettings.Parms.Add(parm);

            AddListener(taskRequestorBase);
        }

        /// <summary>
        /// Adds the group, file name and content input parameters of the stored procedure.
        /// </summary>
        internal void setParams(string dadxFileName, string dadxContent, string group)
        {
            DB2Parameter parm = new DB2Parameter("group", DB2Type.VarChar, 50);
            parm.Direction = ParameterDirection.Input;
            parm.Value = group;
            RuntimeSettings.Parms.Add(parm);

            parm = new DB2Parameter("filename", DB2Type.VarChar, 100);
            parm.Direction = ParameterDirection.Input;
            parm.Value = dadxFileName;
            RuntimeSettings.Parms.Add(parm);

            // The content is sent as a CLOB with a declared size of 1048576, which is 1024 × 1024.
            parm = new DB2Parameter("content", DB2Type.Clob, 1048576);
            parm.Direction = ParameterDirection.Input;
            parm.Value = dadxContent;
            RuntimeSettings.Parms.Add(parm);
        }

        /// <summary>
        /// Display Grid property sets a flag that indicates whether the GUI interface is needed to show the 
        /// result set coming back after executing the task.
        /// </summary>
        public bool DisplayGrid
        {
            get
            {
                return base.DisplayGrid;
            }
            set
            {
                base.DisplayGrid = value;
            }
        }

        /// <summary>
        /// Attaches a listener to listen to the various events of the Task.
        /// </summary>
        /// <param name="listener">Object of any of the TaskListerner classes.</param>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Only the immediate base type's name is compared. Deeper subclasses of
                // TaskRequestor take the else branch.
                String baseTypeName = listener.GetType().BaseType.ToString();

                // We don't need any message if the request is not async. If it is async, the GUI interface has to be TaskRequestor.
                if (string.Compare(baseTypeName, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
                {
                    TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    // Listeners not derived directly from TaskRequestor also receive messages. All
                    // listeners receive completion and result sets.
                    TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                    MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        public string URL
        {
            get { return url; }
        }
        
        /// <summary>
        /// This function overrides the Run function in the base class used for
        /// any asynchronous call to the TaskManager.        
        /// </summary>
        public override void Run()
        {
        }

        public string outMsg;
        public int outRc;
        public string url;

		private static CTrace traceMethodX = new CTrace();

        /// <summary>
        ///  This function runs the task syncronously by directly calling the Method 'executeRoutine' of
        ///  the DB2Connection
		///  This function will execute a store procedure when called directly bypassing the task infrastructure.
		///  Returns
		///     ArrayList :    Array List of DataSet holding the result set of the routine.
		///                    Out parameter will be available in the Connection object of the associated Task
		///    outparam: errorMessage :   Error message and appropriate message sent back to the caller.
        ///    
        /// </summary>
        /// <param name="errorMessage">The error message output will be stored here</param>
        /// <returns>The result set of the call</returns>
        public override ArrayList RunSync(out string errorMessage)
        {
            ArrayList DataSetArray = new ArrayList();

            errorMessage = null;

            try
            {
                // The connection must be open before a transaction can begin.
                DbConnection.open();
                // A transaction is started only when a commit/rollback mode is configured. The
                // same mode is applied after the post script.
                if (RuntimeSettings.CommitRollback != DbCommitRollback.NONE)
                {
                    beginTransaction();
                }

                if (RuntimeSettings.PreExecScript != null
                    && RuntimeSettings.PreExecScript.Length > 0)
                {
                    AddMessage("Executing Pre Exec Script");
                    // The pre script runs on the same connection, and inside the transaction when
                    // there is one, before the routine.
                    executeScript(RuntimeSettings.PreExecScript);
                    AddMessage("Pre Exec Script completed");
                }

                DataSetArray = executeRoutine();

                if (RuntimeSettings.PostExecScript != null
                    && RuntimeSettings.PostExecScript.Length > 0)
                {
                    AddMessage("Executing Post Exec Script");
                    // The post script runs after the routine and before the configured commit or
                    // rollback.
                    executeScript(RuntimeSettings.PostExecScript);
                    AddMessage("Post Exec Script completed");
                }

                if (RuntimeSettings.CommitRollback != DbCommitRollback.NONE)
                {
                    commitRollback(RuntimeSettings.CommitRollback);
                }

                if (!StringUtil.bIsStringValid(errorMessage))
                {
                    // The last parameter is outrc and the one before it is outmsg, following
                    // constructor order.
                    IBM.Data.DB2.DB2Parameter parm = (IBM.Data.DB2.DB2Parameter)RuntimeSettings.Parms[RuntimeSettings.Parms.Count - 1];

                    if (parm != null)
                    {
                        outRc = (int)parm.Value;
                    }

                    IBM.Data.DB2.DB2Parameter parm1 = (IBM.Data.DB2.DB2Parameter)RuntimeSettings.Parms[RuntimeSettings.Parms.Count - 2];

                    if (parm1 != null)
                    {
                        outMsg = (string)parm1.Value;
                    }

                    // A non-zero return code counts as failure. The message becomes, for example,
                    // "4:" followed by outmsg, and url is not read.
                    if (outRc != 0)
                    {
                        errorMessage = outRc + ":" + outMsg;
                        this.completionCode = 2;
                        NotifyCompleted(2);                        
                        AddMessage(CNLS.loadString("RedeployError") + ":" + errorMessage);
                    }
                    else
                    {
                        // url is read only on success, from the third parameter from the end.
                        IBM.Data.DB2.DB2Parameter parm2 = (IBM.Data.DB2.DB2Parameter)RuntimeSettings.Parms[RuntimeSettings.Parms.Count - 3];

                        if (parm2 != null)
                        {
                            url = (string)parm2.Value;
                        }

                        this.completionCode = 1;
                        NotifyCompleted(1);
                        AddMessage(CNLS.loadString("RedeploySuccess"));
                    }
                }
            }
            catch (DB2Exception DBexc)
            {
                // --Rollback Transaction
                this.commitRollback(DbCommitRollback.Rollback);
                for (int i = 0; i < DBexc.Errors.Count; i++)
                {
                    // errorMessage is still null on entry. C# concatenation treats null as empty,
                    // so the first entry carries no prefix.
                    errorMessage += i + ": " + CNLS.loadString("GeneralError") + ": " +
                        DBexc.Errors[i].Message + ": " +
                        DBexc.Errors[i].NativeError + ": " +
                        DBexc.Errors[i].Source + ": " +
                        DBexc.Errors[i].SQLState;

                }
                this.completionCode = 2;
                NotifyCompleted(2);
                AddMessage(CNLS.loadString("RedeployError") + ":" + errorMessage);
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                // Rolls back on any exception, whatever mode is configured.
                this.commitRollback(DbCommitRollback.Rollback);
                this.completionCode = 2;
                NotifyCompleted(2);
                AddMessage(CNLS.loadString("RedeployError") + ":" + errorMessage);
            }
            finally
            {
                if (DbConnection != null)
                {
                    // Closes the connection on every path.
                    DbConnection.close();
                }
            }
            return DataSetArray;
        }

    }
}
