using System;

namespace IBM.Data.Tools.db2vtask
{
    /// <summary>
    /// Carries one progress message string from a task to its listeners.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public readonly String Message;
        public MessageEventArgs(String message)
        {
            Message = message;
        }
    }
    /// <summary>
    /// Carries one DataSet produced by a task.
    /// </summary>
    public class ResultsetEventArgs : EventArgs
    {
        public readonly System.Data.DataSet Result;
        public ResultsetEventArgs(System.Data.DataSet result)
        {
            Result = result;
        }
    }
    /// <summary>
    /// Carries the completion code of a finished task. This task uses 1 for success and 2 for
    /// failure.
    /// </summary>
    public class TaskCompletedEventArgs : EventArgs
    {
        public readonly int CompletionCode;
        public TaskCompletedEventArgs(int completionCode)
        {
            CompletionCode = completionCode;
        }

    }
    /// <summary>
    /// Process-wide registry of tasks and servers. It is obtained only through createTaskManager,
    /// because the constructor is private.
    /// </summary>
    public class TaskManager
    {
        #region AddTaskHandler
        /// <summary>
        /// Signature of an event handler that is tied to the AddTaskEvent. A bool indicating succes is returned
        /// by this method. Any failure will prohibit the INITIAL firing of the AddTask event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventData"></param>
        /// <returns></returns>
        public delegate bool AddTaskHandler(Object sender, AddRemoveTaskEventArgs eventData);
        #endregion
        #region RemoveTaskHandler
        /// <summary>
        /// Signature of an event handler that is tied to the RemoveTaskEvent. A bool indicating succes is returned
        /// by this method. Any failure will prohibit the INITIAL firing of the RemoveTask event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventData"></param>
        /// <returns></returns>
        public delegate bool RemoveTaskHandler(Object sender, AddRemoveTaskEventArgs eventData);
        #endregion
        #region members
        /// <summary>
        /// A datastore to track the objects that are to be notified when a change is made to our task managers status. Possible
        /// events include new task added, task stopped, etc ...
        /// </summary>
        private System.Collections.ArrayList myListeners;

        /// <summary>
        /// A datastore to track the servers that are managed thtough the task manager.
        /// </summary>
        private System.Collections.ArrayList myServers;

        /// <summary>
        /// A datastore to track the tasks that are managed by the task manager.
        /// </summary>
        private System.Collections.ArrayList myTasks;

        /// <summary>
        /// The single Taskmanager singleton.
        /// </summary>
        static private TaskManager taskManagerInstance = null;
        /// <summary>
        /// The event raised whenever a new task is added to the system.
        /// </summary>
        protected event AddTaskHandler addTaskEvent;

        /// <summary>
        /// The event raised whenever a task is removed from the system.
        /// </summary>
        protected event RemoveTaskHandler removeTaskEvent;
        #endregion


        #region Property declarations

        /// <summary>
        /// Returns the event raised whenever an object is to be notified that a 'task' is to be added
        /// to the Task Manager.
        /// </summary>
        public AddTaskHandler AddTaskEvent
        {
            // The event is exposed as a settable delegate, so assigning it replaces every
            // subscriber, while += adds to the chain.
            get { return this.addTaskEvent; }
            set { this.addTaskEvent = value; }
        }

        /// <summary>
        /// Returns the event raised whenever an object is to be notified that a 'task' is to be removed
        /// from the Task Manager.
        /// </summary>
        public RemoveTaskHandler RemoveTaskEvent
        {
            get { return this.removeTaskEvent; }
            set { this.removeTaskEvent = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for the TaskManager.
        /// </summary>
        /// <param name="listener">  Object of the class extended from TaskListener that object is needed for event listening.</param>
        private TaskManager(TaskListener listener)
        {
            // All three lists are created before a listener is attached, so no handler can run
            // against null collections.
            myListeners = new System.Collections.ArrayList();
            myServers = new System.Collections.ArrayList();
            myTasks = new System.Collections.ArrayList();
            if (listener != null)
            {
                AddListener(listener);
            }
        }
        /// <summary>
        /// Creates the singleton Task Manager object.
        /// </summary>
        /// <returns>The singleton object of the task manager.</returns>
        public static TaskManager createTaskManager()
        {
            // If no manager then create a new one and return it, otherwise just return the
            // current manager. There can be only one !!
            if (taskManagerInstance == null)
            {
                // Only the first call creates the instance. Later calls return the same object.
                taskManagerInstance = new TaskManager(null);
            }
            return taskManagerInstance;
        }
         /// <summary>
        /// Creates the singleton Task Manager object.
        /// </summary>
        /// <param name="listener"> Taskrequestor object as listener.</param>
        /// <returns>The singleton object of the task manager.</returns>
        public static TaskManager createTaskManager(TaskRequestorBase listener)
        {
            // If no manager then create a new one and return it, otherwise just return the
            // current manager. There can be only one !!
            if (taskManagerInstance == null)
            {
                // The listener is used only when this call creates the instance. If a manager
                // already exists, the listener is ignored and not subscribed.
                taskManagerInstance = new TaskManager(listener);
            }
            return taskManagerInstance;
        }

        #endregion

        #region Task Manager Opertions

        /// <summary>
        /// Adds a new listener to the TaskManger that must be notified when a task is added or removed
        /// from the taskmanager.
        /// </summary>
        public void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                // Subscribes the listener's TaskAdded and TaskRemoved methods to the add and
                // remove events. Passing null does nothing.
                this.AddTaskEvent += new AddTaskHandler(listener.TaskAdded);
                this.RemoveTaskEvent += new RemoveTaskHandler(listener.TaskRemoved);
            }
        }

        /// <summary>
        /// Removes the listener from the TaskManger.
        /// </summary>
        public void RemoveListener(TaskListener oldListener)
        {
            // Removes the listener from myListeners and unsubscribes it from the add and remove
            // events.
            myListeners.Remove(oldListener);
            if (oldListener != null)
            {
                this.AddTaskEvent -= new AddTaskHandler(oldListener.TaskAdded);
                this.RemoveTaskEvent -= new RemoveTaskHandler(oldListener.TaskRemoved);
            }
        }

        /// <summary>
        /// Adds a new server to the TaskManger that is being managed.
        /// </summary>
        /// <param name="newServer"></param>
        public void AddServer(TaskServer newServer)
        {
            // Duplicates are allowed. Adding the same server twice stores it twice.
            myServers.Add(newServer);
        }

        /// <summary>
        /// Removes the server from the TaskManger that has been managed.
        /// </summary>
        /// <param name="oldServer"></param>
        public void RemoveServer(TaskServer oldServer)
        {
            // ArrayList.Remove deletes only the first matching entry and does nothing if the
            // server is absent.
            myServers.Remove(oldServer);
        }

        /// <summary>
        /// Locates a server that has been previously added to the task manager based on the
        /// sepecified task server type. If no such server exists then a null is returned.
        /// </summary>
        /// <param name="serverType">Type of server to look up</param>
        /// <returns>A server handle or null.</returns>
        public TaskServer LookupServer(int serverType)
        {
            TaskServer foundIt = null;
            System.Collections.IEnumerator myEnumerator = myServers.GetEnumerator();
            // The loop stops at the first match, so with duplicate types the earliest added server
            // wins.
            while (((foundIt == null) && (myEnumerator.MoveNext())))
            {
                TaskServer srv = ((TaskServer)myEnumerator.Current);
                // Every entry must be a non-null TaskServer. A null entry would throw here.
                if (srv.GetTaskServerType() == serverType)
                {
                    foundIt = srv;
                }
            }
            return foundIt;
        }


        /// <summary>
        /// Adds a new task to the TaskManger that is being managed.
        /// This method is called by the individual task objects when their constructors are called.
        /// New task is also added to the ArrayList for later lookup if needed.
        /// </summary>
        /// <param name="newTask"></param>
        public void AddTask(Task newTask)
        {
            // The task is stored before listeners are notified, so handlers already see it in the
            // list.
            this.myTasks.Add(newTask);
            AddRemoveTaskEventArgs args = new AddRemoveTaskEventArgs(newTask);
            OnAddTask(args);
        }

        /// <summary>
        /// Removes the task from the TaskManger that has been managed.
        /// oldTask specifies the old task that is to be removed.
        /// </summary>
        /// <returns>Method always returns true after notifying the listeners of the removal.</returns>
        /// 
        public bool RemoveTask(Task oldTask)
        {
            // Always returns true, whatever the handlers return, and removes the task from myTasks.
            bool permitted = true;
            AddRemoveTaskEventArgs args = new AddRemoveTaskEventArgs(oldTask);
            OnRemoveTask(args);
            this.myTasks.Remove(oldTask);
            return permitted;
        }
        /// <summary>
        /// Override this method if you need to handle the addTask event..."Please Note this closely mimics that of Control.cs"
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnAddTask(AddRemoveTaskEventArgs eventData)
        {
            // First be sure that someone is actually registered to listen for this event...
            if (AddTaskEvent != null)
            {
                bool retVal = false;
                Object[] invocationArgs = new Object[2];
                invocationArgs[0] = this;
                invocationArgs[1] = eventData;
                // Handlers run one at a time in subscription order. The first one that returns
                // false stops the rest from being called.
                foreach (Delegate event_loopVariable in AddTaskEvent.GetInvocationList())
                {
                    System.MulticastDelegate aDelegate = ((System.MulticastDelegate)(event_loopVariable));
                    // DynamicInvoke wraps any exception a handler throws in a
                    // TargetInvocationException, which reaches the caller.
                    retVal = ((bool)(aDelegate.DynamicInvoke(invocationArgs)));
                    if (!retVal)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Override this method if you need to handle the RemoveTask event.
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnRemoveTask(AddRemoveTaskEventArgs eventData)
        {
            if (RemoveTaskEvent != null)
            {
                bool args = false;
                Object[] invocationArgs = new Object[2];
                invocationArgs[0] = this;
                invocationArgs[1] = eventData;
                // Uses the same stop-on-false rule as OnAddTask.
                foreach (Delegate event_loopVariable in RemoveTaskEvent.GetInvocationList())
                {
                    System.MulticastDelegate aDelegate = ((System.MulticastDelegate)(event_loopVariable));
                    args = ((bool)(aDelegate.DynamicInvoke(invocationArgs)));
                    if (!args)
                    {
                        break;
                    }
                }
            }
        }
        #endregion
 
    }

    #region Listener and event args for task changes.

    #region AddRemoveTaskEventArgs
    /// <summary>
    /// Used specify the task object in the EventArgs when the AddTaskEvent is fired.
    /// </summary>
    public class AddRemoveTaskEventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the new task object
        /// </summary>
        public readonly Task NewTask;
        /// <summary>
        /// Constructor for args object used to notify the users that wish to handle a task being added or removed.
        /// </summary>
        /// <param name="task">The task element related to the given event.</param>
        public AddRemoveTaskEventArgs(Task task)
        {
            // This field holds the task for both add and remove events, despite its name.
            NewTask = task;
        }

    }
    #endregion
    /// <summary>
    /// Provides Event handlers support that enables TaskManager to handle new added task and removed task
    /// This class will provide the base interface implementation for the user to worry about events
    /// associated with 'sqlJob'...this class only provides the connection
    /// between the work manager class and the event handler to monitor for status
    /// changes within the 'sqljob'.
    /// </summary>
    public class TaskRequestorBase : TaskListener
    {

        /// <summary>
        /// Default constructor to this class. For the time being we will just call our baseclass constructor and
        /// do nothing else...
        /// </summary>
        public TaskRequestorBase()
            : base()
        {
        }
        /// <summary>
        /// Notification that the task manager is shutting down, any outstanding tasks should be gracefully stopped
        /// </summary>
        /// <param name="taskManager">task manager</param>
        public override void TaskManagerShuttingDown(TaskManager taskManager)
        {
        }

        /// <summary>
        /// Notification when a new task is added to the task manager so that we can track the new added task
        /// or modify the task by adding additional listener.
        /// </summary>
        /// <param name="taskManager">task manager</param>
        /// <param name="newTask">newly added task</param>
        public virtual void TaskAdded(TaskManager taskManager, Task newTask)
        {
        }
        /// <summary>
        /// Method is called whenever a task manager user wishes to remove a task from the task manager.
        /// Returns a boolean value indicating TRUE if success and FALSE if failure.
        /// </summary>
        /// <param name="taskManager">task manager</param>
        /// <param name="oldTask">old task that need to be removed</param>
        /// <returns>method returns true</returns>
        public override bool TaskRemovePending(TaskManager taskManager, Task oldTask)
        {
            // Always allows the removal.
            return true;
        }
        /// <summary>
        /// Notification when a task is removed from the manager indicating the old task is removed
        /// from the task manager and so that we can track the remove.
        /// </summary>
        /// <param name="taskManager">task manager</param>
        /// <param name="oldTask">task removed from the task manager</param>
        public virtual void TaskRemoved(TaskManager taskManager, Task oldTask)
        {
        }
    }
    /// <summary>
    /// Provides Event handlers support that enables TaskManager to handle new added task and removed task
    /// provides output window support
    /// </summary>
    public class TaskOutputManager : TaskRequestorBase
    {

        /// <summary>
        /// No-arguments constructors
        /// </summary>
        public TaskOutputManager()
            : base()
        {
        }
    }
    /// <summary>
    /// Provides Event handlers support that enables TaskManager to handle
    /// manging the results from the execution of a task
    /// </summary>
    public class TaskRequestor : TaskRequestorBase
    {
        /// <summary>
        /// Default constructor to this class. For the time being we will just call our baseclass constructor and
        /// do nothing else...
        /// </summary>
        public TaskRequestor()
            : base()
        {
        }
    }
    #endregion
}
