using System;
using System.Data;
using System.Timers;
using System.Data.OleDb;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.Task.Common
{
    /// <summary>
    /// Class to discover all the objects with all
    /// permssions and create a datatable and return
    /// the datatable to the callers;
    /// The name and defintion of the datatable will be
    /// the same as in regular listobjects 
    /// </summary>
    public class TaskDiscoverServers : Task
    {
        /// <summary>
        ///  The vsDiscoveryInst which does the real discovery
        /// </summary>
        private IBM.Data.Tools.Provider.Common.VSDiscoveryServers vsDiscoveryInst;

        /// <summary>
        /// Getter and Setter of vsDiscoveryInst
        /// </summary>
        public IBM.Data.Tools.Provider.Common.VSDiscoveryServers VsDiscoveryInst
        {
            get { return vsDiscoveryInst; }
            set { vsDiscoveryInst = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsDiscovery"></param>
        /// <param name="taskServer"></param>
        /// <param name="taskRequestorBase"></param>
        /// <param name="taskManager"></param>
        /// <param name="taskType"></param>
        public TaskDiscoverServers(IBM.Data.Tools.Provider.Common.VSDiscoveryServers vsDiscovery,
            TaskServer taskServer, TaskRequestorBase taskRequestorBase,
            TaskManager taskManager,
            int taskType)
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {
            this.vsDiscoveryInst = vsDiscovery;
            // The listener is wired after the base constructor, which has already registered the
            // task with the manager.
            AddListener(taskRequestorBase);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsDiscovery"></param>
        /// <param name="taskServer"></param>
        /// <param name="taskManager"></param>
        /// <param name="taskType"></param>
        public TaskDiscoverServers(IBM.Data.Tools.Provider.Common.VSDiscoveryServers vsDiscovery, TaskServer taskServer,
            TaskManager taskManager,
            int taskType)
            : base(taskServer, null, taskManager, taskType)
        {
            this.vsDiscoveryInst = vsDiscovery;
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
                // This is an ordinal, case-sensitive comparison. TaskRequestor-based listeners do
                // not receive message events.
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
        /// Run the discovery;
        /// </summary>
        public override void Run()
        {
            try
            {
                //get information mb->mb
                AddMessage(CNLS.loadString("TaskGettingInstances"));

                DataSet dsRecord = vsDiscoveryInst.GetDiscoveredObjectDataSet();

                // A null dataset, one with no tables, or an empty first table is a failure: no
                // result set is added and completion is signalled as failed.
                if (dsRecord == null || dsRecord.Tables.Count == 0
                    || dsRecord.Tables[0].Rows.Count == 0)
                {
                    AddMessage(CNLS.loadString("TaskErrorRetrievingInstances"));
                    completionCode = (int)TaskManager.Status.Completed_Failure;
                    NotifyCompleted(completionCode);
                    return;
                }
                // The data is added before the success message and completion, so listeners have
                // the results when they learn the task is done.
                AddResultSet(dsRecord);

                AddMessage(CNLS.loadString("TaskRetrievedInstances"));
                completionCode = (int)TaskManager.Status.Completed_Success;
                NotifyCompleted(completionCode);

            }
            catch (Exception ex)
            {
                // The exception text is not passed on; only the generic message is sent.
                // Completion is still signalled so the manager drops the task.
                string err = ex.Message;
                AddMessage(CNLS.loadString("TaskErrorRetrievingInstances"));
                completionCode = (int)TaskManager.Status.Completed_Failure;
                NotifyCompleted(completionCode);

            }

        }
    }
}
