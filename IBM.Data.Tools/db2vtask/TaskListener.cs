using System;

namespace IBM.Data.Tools.db2vtask
{
	/// <summary>
    /// This class is the Task Listener class which offers the all the events that 
    /// a GUI interface is interested in to deal with the Tasks.
	/// </summary>
	public class TaskListener
	{
        /// <summary>
        /// This constructor prepares the TaskListener instance to receive delegates.
        /// </summary>
		public TaskListener()
		{
		}
        /// <summary>
        /// This virtual method receives the delegate from the Task object when task completion event is fired.
        /// </summary>
        /// <param name="sender">Represents the delegate Object</param>
        /// <param name="eventData">Object of the class TaskCompletedEvenArgs</param>
        public virtual bool TaskCompleted(object sender , TaskCompletedEventArgs eventData)
        {
            // Every handler in this class defaults to doing nothing and returning true. Subclasses
            // override only the events they handle.
            return true;
        }
        /// <summary>
        /// This virtual method receives the delegate from the Task object when task resultset event is fired.
        /// </summary>
        /// <param name="sender">Represents the delegate Object</param>
        /// <param name="eventData">Object of the class ResultsetEvenArgs</param>

        public virtual bool TaskResultSetAdded(object sender, ResultsetEventArgs eventData)
        {
            // Result sets arrive through this method only for listeners that AddListener
            // subscribed to ResultSetEvent.
            return true;
        }
        /// <summary>
        /// This virtual method receives the delegate from the Task object when taskmessage arrived event is fired.
        /// </summary>
        /// <param name="sender">Represents the delegate Object</param>
        /// <param name="eventData">Object of the class MessageEvenArgs</param>

        public virtual bool TaskMessageAdded(object sender, MessageEventArgs eventData)
        {
            // Messages arrive through this method only for listeners that AddListener subscribed
            // to MessageEvent.
            return true;
        }
        /// <summary>
        /// This virtual method is called when the taskmanager is about to shut down.
        /// </summary>
        /// <param name="taskManager">Object of the class TaskManager</param>

		public virtual void TaskManagerShuttingDown(TaskManager taskManager)
		{
		}
        /// <summary>
        /// This virtual method receives the delegate from the Task object when TaskAdded event is fired.
        /// </summary>
        /// <param name="sender">Represents the delegate Object</param>
        /// <param name="eventData">Object of the class AddRemoveTaskEventArgs</param>
        public virtual bool TaskAdded(object sender, AddRemoveTaskEventArgs eventData)
        {
            // This default handler ignores the event data and reports true.
            return true;
        }
        /// <summary>
        /// This virtual method is called when the TaskManager is about to remove a task.
        /// </summary>
        /// <param name="taskManager">Object of the class TaskManager</param>
        /// <param name="oldTask">The task to be removed</param>
        public virtual bool TaskRemovePending(TaskManager taskManager, Task oldTask)
        {
            // This default returns true without inspecting the task.
            return true;
        }
        /// <summary>
        /// This virtual method receives the delegate from the Task object when TaskRemoved event is fired.
        /// </summary>
        /// <param name="sender">Represents the delegate Object</param>
        /// <param name="eventData">Object of the class AddRemoveTaskEventArgs</param>
        public virtual bool TaskRemoved(object sender, AddRemoveTaskEventArgs eventData)
        {
            // This default handler ignores the event data and reports true.
            return true;
        }

	}

    /// <summary>
    /// A listener that also carries a server type. The constructor is protected, so only subclasses
    /// can create instances.
    /// </summary>
    public class TaskServer : TaskListener
    {
        /// <summary>
        /// Fixed at construction. No member shown here changes it.
        /// </summary>
        private int myType;

        /// <summary>
        /// Constructor for taskserver class
        /// </summary>
        /// <param name="serverType">Type of the taskserver object</param>
        protected TaskServer(int serverType)
        {
            // Stores the type exactly as given. No range is checked.
            myType = serverType;
        }
        /// <summary>
        /// (re)Define GetTaskServerType
        /// Method to get the task server type
        /// </summary>
        /// <returns>Task Server type</returns>
        public int GetTaskServerType()
        {
            // Returns the value passed to the constructor.
            return myType;
        }

        /// <summary>
        /// This function creates a Task object with the task information
        /// </summary>
        /// <param name="taskType">Type of task to be created</param>
        /// <param name="taskRequestor">Task Requestor information</param>
        /// <param name="taskManager">Task manager information</param>
        /// <returns>Returns a Task object</returns>
        protected virtual Task CreateTask(int taskType, TaskRequestor taskRequestor, TaskManager taskManager)
        {
            // The default task is bound to this server, with the given requestor, manager and
            // type.
            return new Task(this, taskRequestor, taskManager, taskType);
        }
        /// <summary>
        /// overriden Base class virtual method called when the TaskManager is about to shut down.
        /// </summary>
        /// <param name="taskManager">Object of the class TaskManager</param>
        public override void TaskManagerShuttingDown(TaskManager taskManager)
        {

        }
        /// <summary>
        /// Virtual method called when the TaskManager has added a task.
        /// </summary>
        /// <param name="taskManager">Object of the class TaskManager</param>
        /// <param name="newTask">The added task</param>
        public virtual void TaskAdded(TaskManager taskManager, Task newTask)
        {
        }
        /// <summary>
        /// overriden Base class virtual method called when the TaskManager is about to remove a task.
        /// </summary>
        /// <param name="taskManager">Object of the class TaskManager</param>
        /// <param name="oldTask">The task to be removed</param>
        public override bool TaskRemovePending(TaskManager taskManager, Task oldTask)
        {
            // Always returns true here.
            return true;
        }
        /// <summary>
        /// Virtual method called when the TaskManager has removed a task.
        /// </summary>
        /// <param name="taskManager">Object of the class TaskManager</param>
        /// <param name="oldTask">The removed task</param>
        public virtual void TaskRemoved(TaskManager taskManager, Task oldTask)
        {
        }
    }
}
