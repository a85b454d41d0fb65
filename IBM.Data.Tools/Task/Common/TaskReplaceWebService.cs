/*
 * Redeploys a web service from new file content through a stored-procedure call, then stops and
 * starts its application. The constructor builds the command and lets the provider fill in the
 * redeploy parameters. RunSync executes it on the connection from IBMWSUtils.getEnableInfo and
 * reads the url output parameter. On a valid url it reuses the same command to stop and then start
 * the app. A valid url is the only test for SUCCESS; otherwise outrc and outmsg are reported to
 * the output manager's pane.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskReplaceWebService : Task
    {
        public String outMsg;
        public int outRc;
        public String url;

        internal VSCommand vsCmdInst;
        internal VSConnection vsConnInst;

        public TaskReplaceWebService(String dadxFileName,String dadxContent,String group, VSConnection vsConn,
            TaskServer taskServer,
            TaskManager taskManager, int taskType)
            : base(taskServer, null, taskManager, taskType)
        {
            // The command text is a placeholder; SetupParams_IBMWSRedeploy receives the command by
            // ref and may replace it.
            vsCmdInst = vsConn.CreateCommand("select dummy from dummy", CommandType.StoredProcedure);
            vsCmdInst.DbCommandInst.CommandType = CommandType.StoredProcedure;
            vsConn.VsProviderInst.SetupParams_IBMWSRedeploy(dadxFileName, dadxContent, group, vsConn, ref vsCmdInst);
            vsConnInst = vsConn;
        }
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                string sType = listener.GetType().BaseType.ToString();
                if (string.Compare(sType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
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

        public String URL
        {
            get { return url; }
        }
        public override void Run()
        {
        }
        public override ArrayList RunSync(out string errorMessage)
        {
            VSConnection tmpVsConn=null;
            errorMessage = null;
            // If no connection is returned, the command never runs, its url stays empty and the task
            // completes as failed.
            try
            {
                if (IBMWSUtils.getEnableInfo(out tmpVsConn))
                {
                    if (tmpVsConn != null)
                    {
                        vsCmdInst.DbCommandInst.Connection = tmpVsConn.DbConnectionInst;
                        tmpVsConn.ExecuteCommand(vsCmdInst);
                    }
                }
            }
            catch (Exception e)
            {
                // A call the server refuses completes the task as failed, with the server's reason.
                errorMessage = (e.InnerException ?? e).Message;
                VSServiceProvider.OutputManagerInst.AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                NotifyCompleted(completionCode);
                return null;
            }
            // The url parameter decides the outcome. Example: an empty url with outmsg "Bad file"
            // and outrc 8 writes "Bad fileoutRc:8" to the pane, and the task completes as FAIL.
            url = Convert.ToString(vsCmdInst.DbCommandInst.Parameters["url"].Value);
            if (!StringUtil.bIsStringValid(url))
            {
                outRc = Convert.ToInt32(vsCmdInst.DbCommandInst.Parameters["outrc"].Value);
                errorMessage = Convert.ToString(vsCmdInst.DbCommandInst.Parameters["outmsg"].Value);
                errorMessage = errorMessage + "outRc:" + outRc.ToString();
                VSServiceProvider.OutputManagerInst.AddMessage(errorMessage);
            }
            else
            {
                // Each setup reconfigures the single vsCmdInst, so it must come right before its
                // own execute, with stop running before start. An exception from either call is
                // not caught here; it leaves RunSync before completionCode is set or listeners are
                // notified.
                tmpVsConn.VsProviderInst.SetupParams_IBMWSStopApp(ref vsCmdInst);
                vsCmdInst.ExecuteCommand();
                tmpVsConn.VsProviderInst.SetupParams_IBMWSStartApp(ref vsCmdInst);
                vsCmdInst.ExecuteCommand();
            }
            // The stop and start results play no part in the outcome; only the url decides SUCCESS
            // or FAIL.
            completionCode = StringUtil.bIsStringValid(url) ? (int)TaskCompletionCode.SUCCESS : (int)TaskCompletionCode.FAIL;
            NotifyCompleted(completionCode);
            return null;
            
        }
    }

}
