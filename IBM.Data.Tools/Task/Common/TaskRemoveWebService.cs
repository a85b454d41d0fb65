/*
 * Deletes a deployed web service through a stored-procedure call run synchronously. The
 * constructor builds the command on the given connection and lets the provider fill in the delete
 * parameters. RunSync fetches a connection from IBMWSUtils.getEnableInfo, points the command at it
 * and executes it. It then reads the outrc and outmsg output parameters to choose SUCCESS or FAIL.
 * Error texts go to the shared output manager's pane, and Run does nothing.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.Task.Common
{
    public class TaskRemoveWebService : Task
    {
        public String outMsg;
        public int outRc;
        public String url;

        internal VSCommand vsCmdInst;
        internal VSConnection vsConnInst;

        public TaskRemoveWebService(String dadxFileName, String group, VSConnection vsConn,
            TaskServer taskServer,
            TaskManager taskManager, int taskType)
            : base(taskServer, null, taskManager, taskType)
        {
            // The command text is a placeholder. The command is passed by ref to
            // SetupParams_IBMWSDelete, so vsCmdInst holds whatever command object that call leaves
            // behind.
            vsCmdInst = vsConn.CreateCommand("select dummy from dummy", CommandType.StoredProcedure);
            vsCmdInst.DbCommandInst.CommandType = CommandType.StoredProcedure;
            vsConn.VsProviderInst.SetupParams_IBMWSDelete(dadxFileName, group, vsConn, ref vsCmdInst);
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
        
        /// <summary>
        /// Returns null in every path; the outcome is reported through errorMessage and
        /// completionCode.
        /// </summary>
        public override ArrayList RunSync(out string errorMessage)
        {
            VSConnection tmpVsConn = null;
            errorMessage = null;
            try
            {
                if (IBMWSUtils.getEnableInfo(out tmpVsConn))
                {
                    if (tmpVsConn != null)
                    {
                        // The command runs on the connection from getEnableInfo, not on
                        // vsConnInst; if no connection is returned, the command is never executed.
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
            // Reached only when no exception was thrown. Example: outmsg "Not found" with outrc 4
            // gives errorMessage "Not foundoutRc:4", which is written to the pane, and the task
            // completes as FAIL; outrc 0 leaves errorMessage null and gives SUCCESS.
            outRc = Convert.ToInt32(vsCmdInst.DbCommandInst.Parameters["outrc"].Value);
            if (outRc != 0)
            {
                errorMessage = vsCmdInst.DbCommandInst.Parameters["outmsg"].Value.ToString();
                errorMessage = errorMessage + "outRc:" + outRc.ToString();
                if (StringUtil.bIsStringValid(errorMessage))
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(errorMessage);
                }
            }
            completionCode = outRc == 0 ? (int)TaskCompletionCode.SUCCESS : (int)TaskCompletionCode.FAIL;
            NotifyCompleted(completionCode);
            return null;
        }
    }
}
