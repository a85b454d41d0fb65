/*
 * Deploys a web service from a DADX file name and its content by running a stored procedure, then
 * restarts the application that hosts it. The constructor builds one stored-procedure command
 * whose parameters carry the deployment input. RunSync binds that command to the connection
 * returned by IBMWSUtils.getEnableInfo, executes it, and reads its url, outrc and outmsg
 * parameters. On success it reuses the same command to stop and then start the application.
 * Listeners subscribed through AddListener learn the outcome from NotifyCompleted, which RunSync
 * calls both at its end and in its catch.
 */
using System;
using System.Data;
using System.Timers;
using System.Collections;
using System.Data.OleDb;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.Task.Common
{
    /// <summary>
    /// Class to deploy an web service on an db2 instance of extent provider.
    /// </summary>
    public class TaskDeployWebService : Task
    {
        //allowing the access of output
        public string outMsg;
        /// <summary>
        /// Set from the outrc parameter only when the deployment returns no valid url; otherwise it
        /// keeps its default of zero.
        /// </summary>
        public int outRc;
        public string url;
        //the connection information
        internal IBM.Data.Tools.Provider.Common.VSConnection vsConnInst;
        internal IBM.Data.Tools.Provider.Common.VSCommand vsCmdInst;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dadxFileName"></param>
        /// <param name="dadxContent"></param>
        /// <param name="vsConn"></param>
        /// <param name="taskServer"></param>
        /// <param name="taskManager"></param>
        /// <param name="taskType"></param>
        public TaskDeployWebService(string dadxFileName, string dadxContent,
            IBM.Data.Tools.Provider.Common.VSConnection vsConn,
            TaskServer taskServer, TaskManager taskManager,
            int taskType)
            : base(taskServer, null, taskManager, taskType)
        {
            // The deployment's input reaches the command through SetupParams_IBMWSDeploy below,
            // and the connection is assigned later in RunSync.
            vsCmdInst = vsConn.CreateCommand("select dummy from dummy", CommandType.StoredProcedure);
            vsCmdInst.DbCommandInst.CommandType = CommandType.StoredProcedure;
            vsConn.VsProviderInst.SetupParams_IBMWSDeploy(dadxFileName, dadxContent, vsConn, ref vsCmdInst);
            vsConnInst = vsConn;
        }
        /// <summary>
        /// Implementation of the base's AddListener method
        /// </summary>
        /// <param name="listener"></param>
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                string baseClass = listener.GetType().BaseType.ToString();
                // The match is on the listener's direct base type name and is case-sensitive.
                // Listeners that match get no MessageEvent subscription; all others also receive
                // messages.
                if (string.Compare(baseClass, "IBM.Data.Tools.db2vtask.TaskRequestor", 
                    /*Ignore case*/false) == 0)
                {
                    TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {

                    TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                    MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }
        /// <summary>
        /// Getter for the url of the deployed web service
        /// </summary>
        public string URL
        {
            get
            {
                return url;
            }
        }
        /// <summary>
        /// obsolete
        /// </summary>
        public override void Run()
        {
        }
        /// <summary>
        /// Syncing method to deploy the web service and restart the application
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public override System.Collections.ArrayList RunSync(out string errorMessage)
        {
            IBM.Data.Tools.Provider.Common.VSConnection conn = null;
            errorMessage = null;
            try
            {
                // When getEnableInfo returns false or no connection, the deploy command is not
                // executed, yet the code below still reads its output parameters.
                if (IBMWSUtils.getEnableInfo(out conn))
                {
                    if (conn != null)
                    {
                        vsCmdInst.DbCommandInst.Connection = conn.DbConnectionInst;
                        conn.ExecuteCommand(vsCmdInst);
                    }
                }
            }
            catch (Exception e)
            {
                // A call the server refuses completes the task as failed, with the server's reason.
                errorMessage = (e.InnerException ?? e).Message;
                Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted(completionCode);
                return null;
            }
            
            // A url that passes StringUtil.bIsStringValid marks the deployment as successful, and
            // the completion code below is chosen from the same test.
            url = Convert.ToString(vsCmdInst.DbCommandInst.Parameters["url"].Value);
            if (!StringUtil.bIsStringValid(url))
            {
                outRc = Convert.ToInt32(vsCmdInst.DbCommandInst.Parameters["outrc"].Value);
                errorMessage = Convert.ToString(vsCmdInst.DbCommandInst.Parameters["outmsg"].Value);
                // The outrc value is appended with no separator, so outmsg "X" with outrc 5 gives
                // "XoutRc:5".
                errorMessage += "outRc:" + outRc.ToString();
                Provider.Package.Common.VSServiceProvider.OutputManagerInst.AddMessage(errorMessage);
            }
            else
            {
                // The same command object is reconfigured before each call. Stop runs before
                // start, so the application is restarted rather than started a second time.
                conn.VsProviderInst.SetupParams_IBMWSStopApp(ref vsCmdInst);
                vsCmdInst.ExecuteCommand();
                conn.VsProviderInst.SetupParams_IBMWSStartApp(ref vsCmdInst);
                vsCmdInst.ExecuteCommand();
            }
            // A valid url gives SUCCESS; an empty or invalid one gives FAIL, even though no
            // exception was raised.
            completionCode = StringUtil.bIsStringValid(url) ? (int)TaskCompletionCode.SUCCESS : (int)TaskCompletionCode.FAIL;
            // NotifyCompleted ignores repeat calls, so listeners hear about completion only once,
            // whichever path gets here.
            NotifyCompleted(completionCode);

            // Results reach callers through url, outRc, errorMessage and the completion event; the
            // returned list is always null.
            return null;
        }


    }
}
