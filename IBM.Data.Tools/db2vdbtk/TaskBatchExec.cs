/*
 * Defines two tasks built on the task framework: one runs a list of tasks one after another and
 * stops at the first that hands back error text, and the other reports database creation or drop
 * messages chosen by its task type. Both subscribe the requestor given to their constructor as a
 * listener, so completion and result-set events reach it, plus message events unless its direct
 * base class is TaskRequestor. Outcomes are reported through AddMessage with localized text loaded
 * from CNLS.
 */
using System;
using System.Collections;
using IBM.Data.DB2;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
    /// <summary>
    /// Runs a batch of tasks synchronously, in list order, on the calling thread.
    /// </summary>
    public class TaskBatchExec : TaskDbAccess
    {
        /// <summary>
        /// Each element is cast to db2vtask.Task by the foreach in Run, so an element of any other
        /// type throws InvalidCastException there.
        /// </summary>
        private ArrayList tasks;

        public TaskBatchExec(ArrayList tasks, TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.tasks = tasks;
            // A null requestor is skipped by AddListener, so no events are subscribed in that
            // case.
            AddListener(taskRequestorBase);
        }
        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Only the immediate base class name is compared, case-sensitively; a class two
                // levels below TaskRequestor falls into the else branch and also receives message
                // events.
                String strParentType = listener.GetType().BaseType.ToString();
                if (String.Compare(strParentType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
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
        /// errorMessage carries the previous task's outcome into the next iteration. Example: with
        /// three tasks where the second returns "bad", tasks one and two run, one error message is
        /// added, and task three never starts.
        /// </summary>
        public override void Run()
        {
            String errorMessage = null;
            foreach (db2vtask.Task tk in tasks)
            {
                // A null or empty message counts as success, so the next task runs.
                if ((errorMessage != null) && (errorMessage.Length > 0)) break;
                tk.RunSync(out errorMessage);
                if ((errorMessage != null) && (errorMessage.Length > 0))
                {
                    AddMessage(CNLS.loadString("ErrorwhileexecutingBatchscript") + ":" + errorMessage);
                }
            }
        }
    }

    /// <summary>
    /// Chooses its messages by Type: 12 selects the created or create-failed texts, and 13 the
    /// dropped or drop-failed texts. On the success path any other Type adds no message and leaves
    /// completionCode unchanged.
    /// </summary>
    public class TaskCreateDb : db2vtask.Task
    {
        private String dbName;
        public String DbName
        {
            set
            {
                this.dbName = value;
            }

            get
            {
                return dbName;
            }
        }

        public TaskCreateDb(String dbName, TaskServer taskServer, TaskRequestorBase taskRequestorBase , TaskManager taskManager, int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.dbName = dbName;
            AddListener(taskRequestorBase);
        }

        public override void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                String strParentType = listener.GetType().BaseType.ToString();
                if (String.Compare(strParentType, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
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

        public override void Run()
        {
            try
            {
                if (Type == 12)
                {
                    completionCode = (int)TaskCompletionCode.SUCCESS;
                    String[] param = new String[1];
                    param[0] = dbName;
                    AddMessage(CNLS.loadString("DatabaseCreatedSuccessfully", param));
                }
                else if (Type == 13)
                {
                    completionCode = (int)TaskCompletionCode.SUCCESS;
                    String[] param = new String[1];
                    param[0] = dbName;
                    AddMessage(CNLS.loadString("DatabaseDroppedSuccessfully", param));
                }
            }
            catch (IBM.Data.DB2.DB2Exception e)
            {
                String[] param = new String[1];
                param[0] = dbName;
                if (Type == 12)
                {
                    AddMessage(CNLS.loadString("DatabaseCreateFailed", param));
                }
                else if (Type == 13)
                {
                    AddMessage(CNLS.loadString("DatabaseDropFailed", param));
                }

                // Each entry in the DB2 error collection becomes its own message, numbered from 0,
                // giving message, native error, source and SQL state.
                for (int i = 0; i < e.Errors.Count; i++)
                {
                    AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                }
                completionCode = (int)TaskCompletionCode.FAIL;
            }
            catch (System.Exception e)
            {
                String[] param = new String[1];
                param[0] = dbName;
                if (Type == 12)
                {
                    AddMessage(CNLS.loadString("DatabaseCreateFailed", param));
                }
                else if (Type == 13)
                {
                    AddMessage(CNLS.loadString("DatabaseDropFailed", param));
                }

                // A non-DB2 exception is reported only by its Message text, inside the
                // GeneralErrorWindow format.
                String[] param1 = new String[1];
                param1[0] = e.Message;
                AddMessage(CNLS.loadString("GeneralErrorWindow", param1));
                completionCode = (int)TaskCompletionCode.FAIL;
            }
        }
    }
}
