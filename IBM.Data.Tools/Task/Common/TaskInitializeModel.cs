/*
 * Initializes the shared VSCache model as a task and reports the result to listeners. Run calls
 * VSCache.Model.InitializeModel once. Whether that call returns true or false, the task completes
 * as SUCCESS; only an exception makes it FAIL. Listeners are subscribed under the same base-type
 * rule as the other tasks.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.VSCache;

namespace IBM.Data.Tools.Task.Common
{
    public class TaskInitializeModel: Task
    {	
        public TaskInitializeModel(TaskServer taskServer, TaskRequestorBase taskRequestorBase,
			TaskManager taskManager, int taskType) 
            : base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			AddListener(taskRequestorBase);
		}				

		/// <summary>
		/// Subscribes no listener; one must be added through AddListener.
		/// </summary>
		public TaskInitializeModel(TaskServer taskServer, 
			TaskManager taskManager, int taskType) 
            : base(taskServer, null, taskManager, taskType)
		{			
		}
		
		public override void AddListener(TaskListener listener)
		{
            if (listener != null)
            {
				string sType = listener.GetType().BaseType.ToString();
				if (string.Compare(sType, "IBM.Data.Tools.db2vtask.TaskRequestor", false)==0)
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent +=new ResultsetEventHandler(listener.TaskResultSetAdded);					
				}else
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
					MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}

        public override void Run()
        {					
			bool bCheckSum = false; 
			try
            {	
				bCheckSum = VSCache.Model.InitializeModel();

				if (bCheckSum)
				{	
					completionCode = (int)TaskCompletionCode.SUCCESS;
					NotifyCompleted((int)TaskCompletionCode.SUCCESS);				
				}
				else
				{	
					completionCode = (int)TaskCompletionCode.SUCCESS;
					NotifyCompleted((int)TaskCompletionCode.SUCCESS);
				}
			}
			catch  
			{	
				completionCode = (int)TaskCompletionCode.FAIL;
				NotifyCompleted((int)TaskCompletionCode.FAIL);
			}			
		}		
    }
}
