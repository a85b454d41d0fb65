/*
 * Runs a password update for a group as a synchronous task. The constructor builds a
 * stored-procedure command whose parameters the connection's provider fills from the group and
 * password. RunSync executes that command on the connection returned by IBMWSUtils.getEnableInfo
 * and then reads its output parameters. The "url" output is kept for the URL property; if it is
 * not valid, the "outrc" and "outmsg" outputs become the error message, which also goes to the
 * output manager.
 */
using System;
using System.Collections;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskUpdatePwdWebService: Task
    {
        // Output 
        public int outRc;
        public string outMsg;
        public string url;
        // internal variable
        internal VSCommand vsCmdInst = null;
        internal VSConnection vsConnInst = null;

        public TaskUpdatePwdWebService(string group,
                string password,
                VSConnection vsConn,
                TaskServer taskServer,
                TaskManager taskManager,
                int taskType)
            : base(taskServer, null, taskManager, taskType)
        {
            // The command is created as a stored procedure and its parameters are filled by
            // SetupParams_IBMWSUpdatePwd, which gets the command by ref and so may replace
            // vsCmdInst with another instance.
            vsCmdInst = vsConn.CreateCommand("select dummy from dummy", CommandType.StoredProcedure);
            vsCmdInst.DbCommandInst.CommandType = CommandType.StoredProcedure;
            vsConn.VsProviderInst.SetupParams_IBMWSUpdatePwd(group, password, vsConn, ref vsCmdInst);
            vsConnInst = vsConn;
        }

        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Only the listener's immediate base class is compared, by full type name. A
                // listener whose direct base is TaskRequestor gets completion and result-set
                // events but no message events; every other listener also gets MessageEvent.
                string strListenerBaseType = listener.GetType().BaseType.ToString();
                if (String.Compare(strListenerBaseType, "IBM.Data.Tools.db2vtask.TaskRequestor") == 0)
                {
                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                }
                else
                {
                    this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
                    this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
                    this.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
                }
            }
        }

        public string URL
        {
            get { return url; }
        }

        public override void Run()
        {
        }

        public override ArrayList RunSync( out string errorMessage)
        {
            errorMessage = null;

            VSConnection conn = null;
            if (IBMWSUtils.getEnableInfo(out conn))
            {
                if (conn != null)
                {
                    vsCmdInst.DbCommandInst.Connection = conn.DbConnectionInst;
                    conn.ExecuteCommand(vsCmdInst);
                }               
            }
            
            // The outputs are read even when getEnableInfo returns false or gives no connection,
            // so the parameters then hold whatever values they had before. Convert.ToString turns
            // a null or DBNull value into an empty string.
            url = Convert.ToString(vsCmdInst.DbCommandInst.Parameters["url"].Value);
            if (!StringUtil.bIsStringValid(url))                
            {
                outRc = Convert.ToInt32(vsCmdInst.DbCommandInst.Parameters["outrc"].Value);
                errorMessage = Convert.ToString(vsCmdInst.DbCommandInst.Parameters["outmsg"].Value);               
                // No separator is inserted: an outmsg of "Denied" with an outrc of -1 gives
                // "DeniedoutRc:-1".
                errorMessage=errorMessage+"outRc:" + outRc.ToString();

                VSServiceProvider.OutputManagerInst.AddMessage(errorMessage);
            }
           
          
            // The result is always null; callers read the outcome from url, outRc and
            // errorMessage.
            return null;
        }
    }
}
