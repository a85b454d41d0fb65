using System;
using System.Data;
using System.Collections;   
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Task.Common
{
	/// <summary>
	/// Summary description for VSTask.
	/// </summary>
	public class Task
	{
        /// <summary>
        /// reference back to the task manager
        /// </summary>
        private TaskManager myManager;

        /// <summary>
        /// The requestor of the task, which delivers task results
        /// </summary>
        private TaskRequestorBase myRequestor;

        /// <summary>
        /// The server which handles the query
        /// </summary>
        private TaskServer myServer;

        /// <summary>
        /// title of the task
        /// </summary>
        private string m_taskTitle;

        /// <summary>
        /// guid can be used to identify the 
        /// task in a computer
        /// </summary>
        private string m_guid;
        
        /// <summary>
        /// the type of this task
        /// </summary>
        private int myType;

        /// <summary>
        /// set once the listeners have been told that the task completed
        /// </summary>
        private bool completionNotified;
        
        /// <summary>
        /// the list of messages giving progress information
        /// about the job being processed
        /// </summary>
        private ArrayList myMessages;
        
        /// <summary>
        /// the list of resultsets that are returned by the 
        /// server and are waiting for the requestor to consume
        /// </summary>
        private ArrayList myResultSets;
        
        /// <summary>
        /// this arraylist contains a list of StatementParmaeterBase 
        /// filled by connections or connectionFactories.
        /// Later, when the server gets the parameters, it will 
        /// iterate the list and replace the values
        /// </summary>
        private ArrayList myParameters;
        
        /// <summary>
        /// this arraylist contains a list of StatementToDoBase
        /// the most contain a SQLAction and an index into the 
        /// myParameters list.
        /// NOTE: While we could make the ToDoBase use a reference to the
        /// parameter instead, it is worth doing it this way as in the future 
        /// we will support a marshalling requestor and task that could not 
        /// have references to the parameters.
        /// </summary>
        private ArrayList myToDos;

		/// <summary>
		/// the agreed upon interpretation of the 
		/// completion code can be found in the TaskManager.Status enum object.
		/// the one caveat is that while status can only be Completed_success and not something like 
		/// completed_successThisNeverHappens, and so we only check for it. 
		/// </summary>
		protected int completionCode;

        /// <summary>
        /// delegate which is used for the RunAsync method
        /// </summary>
        private delegate void DelegateRunTask();

        /// <summary>
        /// The method which handleds the Task.RunAsync through DelegateRunTask
        /// </summary>
        private DelegateRunTask RunTask;

        /// <summary>
        /// Callback function used to set the Task completion status 
        /// </summary>
        private System.AsyncCallback callback;
                
        /// <summary>
        /// Public function to allow setting the task title
        /// </summary>
        /// <param name="title">The task title to set.</param>
        public virtual void SetTaskTitle(string title)
        {
            m_taskTitle = title;
        }
    
        /// <summary>
        /// Get a reference to the title of the task
        /// </summary>
        /// <returns></returns>
        public virtual string GetTaskTitle()
        {
            return m_taskTitle;
        }
    
        /// <summary>
        /// Get a reference to the guid of the task
        /// </summary>
        /// <returns></returns>
        public string GetGuid()
        {
            return m_guid;
        }
    
		/// <summary>
        /// delegate method signature for when a result set is returned.  
        /// </summary>
        public delegate bool ResultsetEventHandler(object sender, ResultsetEventArgs eventData);
        
        /// <summary>
		/// delegate method signature for when a message is returned.  
		/// </summary>
		public delegate bool MessageEventHandler(object sender, MessageEventArgs eventData);

        /// <summary>
        /// delegate method signature for when a task is completed.
        /// </summary>
        public delegate bool TaskCompletedHandler(object sender, TaskCompletedEventArgs eventData);

		/// <summary>
		/// this event is fired whenever a resulset is sent by the task.
		/// </summary>
        protected event ResultsetEventHandler resultSetEvent;

        /// <summary>
        /// this event is fired whenever a message is sent by the task.
        /// </summary>
        protected event MessageEventHandler messageEvent;

        /// <summary>
        /// This event is fired whenever a task is completed. 
        /// </summary>
        protected event TaskCompletedHandler taskCompletedEvent;

		//properties here (because the delegates can not be static)
		/// <summary>
		/// the current result set event handler in use by this 
		/// Task despite the requestor.
		/// </summary>
        public ResultsetEventHandler ResultSetEvent
        {
            get
            {
                return resultSetEvent;
            }
            set
            {
                resultSetEvent = value;
            }
        }

        /// <summary>
        /// the current message event handler in use by this 
        /// task despite the requestor
        /// </summary>
        public MessageEventHandler MessageEvent
        {
            get
            {
                return messageEvent;
            }
            set
            {
                messageEvent = value;
            }
        }

        /// <summary>
        /// the current task completed event handler in use by 
        /// this task, despite the requestor
        /// </summary>
        public TaskCompletedHandler TaskCompletedEvent
        {
            get
            {
                return taskCompletedEvent;
            }
            set
            {
                taskCompletedEvent = value;
            }
        }

        /// <summary>
        /// the requestor of this task, how it obtains new tasks
        /// and how it receherives responses
        /// </summary>
        public TaskRequestorBase Requestor
        {
            get
            {
                return myRequestor;
            }
        }

        /// <summary>
        /// the type of task, see TypeDescriptor for some types.  (-1) for MarshalsITask
        /// </summary>
        public int Type
        {
            get
            {
                return myType;
            }
        }

		/// <summary>
		/// this is the constructor for any of the derived Task objects.
		/// A lot of common services are setup here, and rather than having to 
		/// redeclare all of these common services in all of the sub classes
		/// we have this constructor implement them, and the subclasses only implement
		/// their own special functionality
		/// </summary>
		/// <remarks>this constructor is typically called by the ITaskFactory as 
		/// a new Task object is requested from the factory.  TaskDescriptor objects are 
		/// passed in to describe the tasks that are needed.</remarks>
		/// <param name="taskServer">the TaskServer that this Task is associated with</param>
		/// <param name="taskRequestor">one of the ITaskRequestor implementators that specific the
		/// requestor of this task as well as the implementation strategy</param>
        public Task(TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType)
        {
            myMessages  = new ArrayList();            
            myResultSets  = new ArrayList();          
            myParameters  = new ArrayList();           
            myToDos = new ArrayList();
            // Run is bound through the delegate, so RunAsync executes the subclass override.
            RunTask = new DelegateRunTask(Run);
            callback = new System.AsyncCallback (TaskAsyncCallback);
            myType = taskType;

            // TaskServer
            myServer = taskServer;
            myRequestor = taskRequestorBase;
            myManager = taskManager;

            // Register the Task
            if (myManager != null) 
                myManager.AddTask(this);

            // completionCode stays 0 until a subclass sets a TaskManager.Status value.
            completionCode = 0;

            System.Guid aGuid = System.Guid.NewGuid();

            // Format "B" wraps the guid in braces, e.g. {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            m_guid = aGuid.ToString("B");
        }
         

        
        /// <summary>
        /// add a listener to this specific task.  Note that rarely are 
        /// listeners added to specific tasks.  Usually they are added to the ITaskRequestor 
        /// and this single Task object is constructed by the TaskFactory as per the chosen 
        /// TaskRequestor
        /// </summary>
        /// <param name="newListener">the listener to be added to this task</param>
		virtual public void AddListener( TaskListener newListener)
        {
            //do nothing for generic
		}

		/// <summary>
		/// remove a listener
		/// </summary>
		/// <param name="oldListener">the listeener to remove</param>
        public void RemoveListener(TaskListener oldListener)
		{
		}

		/// <summary>
		/// to cancel this specific task.  This might actually be performed by the 
		/// task server
		/// </summary>
		virtual public void Cancel()
		{
		}

		/// <summary>
		/// use this method while processing the work (i.e. implementing the Run() or RunSync method
		/// of a task to inform obtainers of returns from the task that there is a recordset ready 
		/// to process. 
		/// </summary>
		/// <param name="newDS">the dataset containing one or more datatables returned from the provider
		/// in response to the task.</param>
		public void AddResultSet( DataSet newDS)
        {
            //always need to add the data into the resultsets list
			myResultSets.Add(newDS);

            // The dataset is stored before the event is raised, so it stays in the list even when
            // no listener takes it.
            ResultsetEventArgs args = new ResultsetEventArgs(newDS);

            //raise the event to notify the task requestor
            OnResult(args);

            

		}

		/// <summary>
		/// Used to add messages to the task.  This is strategy independant, but just
		/// as with result sets this should only be called when your thread is applying the method.
		/// A Task is NOT responsible for raising waiting on scheduling any of it'response 
		/// messages. That is the responsbility of the given strategy.   
		/// </summary>
		/// <param name="message">the text of the message to add to the task</param>
		public void AddMessage(string message)
		{
            // The message is kept in the list before listeners are told, so it stays there even
            // when a listener stops delivery.
            myMessages.Add(message);

            MessageEventArgs args = new MessageEventArgs(message);

            //raise the event to notify the task requestor
            OnMessage(args);
		}

		/// <summary>
		/// notify the listeners that the task is completed and remove it from the task manager
		/// </summary>
		/// <param name="completionCode"></param>
		public void NotifyCompleted(int completionCode)
		{
            // A task completes once: a Run that notifies itself is followed by RunAsync's
            // callback, which notifies again.
            if (completionNotified)
                return;
            completionNotified = true;
            TaskCompletedEventArgs args = new TaskCompletedEventArgs(completionCode);

            // Listeners are notified before the task leaves the manager's list.
            OnTaskCompleted(args);
            
            // Remove the task from the TaskManager's list
            if (myManager != null)
                myManager.RemoveTask(this);
		}

        /// <summary>
        /// virtual function allowing subclasses to do blocking calls to retrieve the tasks results.
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        virtual public ArrayList RunSync(out string errorMessage)
        {
            errorMessage = null;
            return null;
        }

        /// <summary>
        /// give derived classes the opportunity to implement a special RunSync method
        /// </summary>
        virtual public void Run()
        {
        }
        
        //RunAsync is the only optional running mode, it is implemented here to service subclasses 
		virtual public void RunAsync()
		{
            if (callback != null)
            {
                // Run executes on a thread-pool thread. The callback then signals completion with
                // whatever code Run has left in completionCode, or FAIL when Run throws.
                RunTask.BeginInvoke(callback, this);
            }
		}

        /// <summary>
        /// The callback for setting Task complettion status for RunAsync
        /// </summary>
        /// <param name="ar"></param>
        private void TaskAsyncCallback(IAsyncResult ar)
        {
            Task task = (Task)ar.AsyncState;
            try
            {
                RunTask.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                completionCode = (int)TaskCompletionCode.FAIL;
                AddMessage(ex.Message);
            }
            // This uses this task's own code; the async state is the same object.
            NotifyCompleted(CompletionCode);
        }
        
        /// <summary>
        /// Raise the Task::ResultSetEvent event
        /// </summary>
        /// <param name="eventData"></param>
        #region raise events NOTE!!! use common methods as per derived classes may want to adjust behavior just for them
        public virtual void OnResult(ResultsetEventArgs eventData)
        {
            if( ResultSetEvent != null)
			{
                bool lRes = false;
                
				// Send the event
                System.Delegate[] listeners = ResultSetEvent.GetInvocationList();

                // The same argument array is passed to every listener.
                object[] objs = new object[2];
                objs[0] = this;
                objs[1] = eventData;

                foreach (System.MulticastDelegate listener in listeners)
                {
                        // A listener returning false stops delivery to the later listeners. An
                        // exception thrown by a listener comes out of DynamicInvoke wrapped in
                        // TargetInvocationException and reaches the caller.
                        lRes = (bool)listener.DynamicInvoke(objs);

                        if (lRes == false)
                            break;
                }
            }

            return;
        }

        /// <summary>
        /// Used to raise the Task::MessageEvent
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnMessage(MessageEventArgs eventData)
        {
            if (MessageEvent != null)
            {
                bool lRes=false;
                System.Delegate[] listeners = MessageEvent.GetInvocationList();
                object[] objs = new object[2];
                objs[0] = this;
                objs[1] = eventData;
                
                foreach (System.MulticastDelegate listener in listeners)
                {
                        // Same rule as for results: false from a listener ends delivery of this
                        // message.
                        lRes = (bool)listener.DynamicInvoke(objs);

                        if (lRes == false)
                            break;
                }

            }
            return;
        }

        /// <summary>
        /// Used to raise the Task::TaskCompletedEvent
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnTaskCompleted(TaskCompletedEventArgs eventData)
        {
            if (TaskCompletedEvent != null)
            {
                bool lRes=false;
                System.Delegate[] listeners = TaskCompletedEvent.GetInvocationList();
                object[] objs = new object[2];
                objs[0] = this;
                objs[1] = eventData;

                foreach (System.MulticastDelegate listener in listeners)
                {
                        // false from a listener ends delivery of the completion event. The manager
                        // removal in NotifyCompleted still happens.
                        lRes = (bool)listener.DynamicInvoke(objs);

                        if (lRes == false)
                            break;
                }
            }
            return;
        }

        #endregion

        public int CompletionCode
        {
            get
            {
                return completionCode;
            }
        }
    }			
}
