using System;
using System.Collections;

namespace IBM.Data.Tools.Task.Common
{
    /// <summary>
    /// Process-wide registry of task listeners, servers and tasks, reached through
    /// createTaskManager.
    /// </summary>
    public class TaskManager
    {
        private ArrayList myListeners = new ArrayList();
        private ArrayList myServers = new ArrayList();
        private ArrayList myTasks = new ArrayList();

        // instance of TaskManager class
        private static TaskManager taskManagerInstance;

        /// <summary>
        /// How a task completed, as the completion codes its listeners read.
        /// </summary>
        public enum Status
        {
            Completed_Success = TaskCompletionCode.SUCCESS,
            Completed_Failure = TaskCompletionCode.FAIL
        }

        //================================================================
        // AddTaskEvent and RemoveTaskEvent Handlers
        //================================================================

        
        public delegate bool AddTaskHandler(
            Object sender,
            AddRemoveTaskEventArgs eventData);

        
        public delegate bool RemoveTaskHandler(
            Object sender,
            AddRemoveTaskEventArgs eventData);

        /// <summary>
        /// Handlers return bool so that any one of them can veto further notification by returning
        /// false.
        /// </summary>
        protected event AddTaskHandler addTaskEvent;

        
        /// <summary>
        /// Setting this property replaces every subscribed handler, not just one.
        /// </summary>
        public AddTaskHandler AddTaskEvent
        {
            get { return addTaskEvent; }
            set { addTaskEvent = value; }
        }

        protected event RemoveTaskHandler removeTaskEvent;

        public RemoveTaskHandler RemoveTaskEvent
        {
            get { return removeTaskEvent; }
            set { removeTaskEvent = value; }
        }

        // private constructor -- nothing fancy as yet.
        private TaskManager(TaskListener listener)
        {
            if (listener != null)
            {
                AddListener(listener);
            }
        }

        
        /// <summary>
        /// Lazy singleton creation is not locked, so two threads calling this at once could each
        /// build an instance.
        /// </summary>
        public static TaskManager createTaskManager()
        {
            if (null == taskManagerInstance)
            {

                taskManagerInstance = new TaskManager(null);
            }
            return taskManagerInstance;
        }

       
        /// <summary>
        /// The listener is attached only when this call creates the instance; if the singleton
        /// already exists, the listener is ignored.
        /// </summary>
        public static TaskManager createTaskManager(TaskRequestorBase listener)
        {
            // Create the singleton on-the-fly if it doesn't exist yet.
            if (null == taskManagerInstance)
            {

                taskManagerInstance = new TaskManager(listener);
            }

            return taskManagerInstance;
        }


        
        public void AddListener(TaskListener listener)
        {
            if (listener != null)
            {
                this.AddTaskEvent += new AddTaskHandler(listener.TaskAdded);
                this.RemoveTaskEvent += new RemoveTaskHandler(listener.TaskRemoved);
            }
        }

        
        public void RemoveListener(TaskListener oldListener)
        {
            // Listeners are subscribed through events in AddListener and never added to
            // myListeners, so their handlers are unsubscribed here too.
            this.myListeners.Remove(oldListener);
            if (oldListener != null)
            {
                this.AddTaskEvent -= new AddTaskHandler(oldListener.TaskAdded);
                this.RemoveTaskEvent -= new RemoveTaskHandler(oldListener.TaskRemoved);
            }
        }

        
        public void AddServer(TaskServer newServer)
        {
            this.myServers.Add(newServer);
        }

        
        public void RemoveServer(TaskServer oldServer)
        {
            this.myServers.Remove(oldServer);
        }

        
        /// <summary>
        /// Returns the first registered server with a matching type, or null if none match.
        /// </summary>
        public TaskServer LookupServer(int serverType)
        {
            TaskServer tmp = null;
            IEnumerator iter = this.myServers.GetEnumerator();
            while (tmp == null && iter.MoveNext())
            {
                TaskServer srv = (TaskServer)iter.Current;
                if (srv.GetTaskServerType() == serverType)
                {
                    tmp = srv;
                }
            }
            return tmp;
        }

        
        /// <summary>
        /// The task is stored before listeners are notified, so a veto in OnAddTask does not undo
        /// the add.
        /// </summary>
        public void AddTask(Task newTask)
        {
            this.myTasks.Add(newTask);
            AddRemoveTaskEventArgs eventData = new AddRemoveTaskEventArgs(newTask);
            OnAddTask(eventData);
        }

        
        /// <summary>
        /// Notifies listeners, then removes the task from myTasks; the result is always true.
        /// </summary>
        public bool RemoveTask(Task oldTask)
        {
            bool retval = true;

            AddRemoveTaskEventArgs eventData = new AddRemoveTaskEventArgs(oldTask);
            OnRemoveTask(eventData);
            this.myTasks.Remove(oldTask);

            return retval;
        }

        public virtual void OnAddTask(AddRemoveTaskEventArgs eventData)
        {
            if (AddTaskEvent != null)
            {
                bool retVal = false;
                object[] eArgs ={ this, eventData };

                // Handlers run in subscription order and the first false return stops the rest
                // from running.
                foreach (Delegate d in AddTaskEvent.GetInvocationList())
                {
                    // Make the call to the event handler directly rather
                    // than using the call operator. This goes against the
                    // common practice of calling the event delegate with
                    // the call operator. However, we need to be able to
                    // detect when one of the event handlers returns false.
                    // This mechanism is used to convey cancellation of an
                    // operation.
                    MulticastDelegate m = (MulticastDelegate)d;
                    // DynamicInvoke wraps any handler exception in a TargetInvocationException.
                    retVal = (bool)m.DynamicInvoke(eArgs);

                    if (retVal == false)
                    {
                        return;
                    }
                }
            }
        }

        public virtual void OnRemoveTask(AddRemoveTaskEventArgs eventData)
        {
            if (RemoveTaskEvent != null)
            {
                bool retVal = false;
                object[] eArgs ={ this, eventData };

                // Same early stop rules as OnAddTask apply to removal handlers.
                foreach (Delegate d in RemoveTaskEvent.GetInvocationList())
                {
                    // Make the call to the event handler directly rather
                    // than using the call operator. This goes against the
                    // common practice of calling the event delegate with
                    // the call operator. However, we need to be able to
                    // detect when one of the event handlers returns false.
                    // This mechanism is used to convey cancellation of an
                    // operation.
                    MulticastDelegate m = (MulticastDelegate)d;
                    retVal = (bool)m.DynamicInvoke(eArgs);

                    if (retVal == false)
                    {
                        return;
                    }
                }
            }
        }
    }

    public class AddRemoveTaskEventArgs : EventArgs
    {
        public readonly Task NewTask;
        public AddRemoveTaskEventArgs(Task task)
        {
            NewTask = task;
        }
    }


}
