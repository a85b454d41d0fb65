/*
 * Base for a unit of work run for a requestor. It keeps the messages and result sets a run
 * produces and notifies subscribers as each one arrives. Construction registers the task with its
 * TaskManager, and NotifyCompleted fires the completion handlers and then removes the task again.
 * RunAsync runs the virtual Run on a thread-pool thread through a delegate. When Run ends, the
 * callback turns any exception into a FAIL code plus a message and then reports completion.
 */
using System;
using System.Data;
using System.Collections;

namespace IBM.Data.Tools.db2vtask {
    public class Task {

        private TaskManager myManager;
        private TaskRequestorBase myRequestor;
        private TaskServer myServer;
        private string m_taskTitle;
        private string m_guid;
        private int myType;
        private ArrayList myMessages;
        private ArrayList myResultSets;
        private ArrayList myParameters;
        private ArrayList myToDos;
        /// <summary>
        /// Starts at 0 and is changed here only when an asynchronous run throws. Derived classes
        /// can set it because it is protected.
        /// </summary>
        protected int completionCode;

        public virtual void SetTaskTitle(string title) {
            m_taskTitle = title;
        }

        public virtual string GetTaskTitle() {
            return m_taskTitle;
        }

        public string GetGuid() {
            return m_guid;
        }

        //events that this class publishes

        protected event ResultsetEventHandler resultSetEvent;	//result set
        /// <summary>
        /// The setter assigns the whole delegate, so it replaces every handler already attached.
        /// Using += on the property reads, combines and writes back, which adds a handler instead.
        /// </summary>
        public ResultsetEventHandler ResultSetEvent {
            get {
                return resultSetEvent;
            }
            set {
                this.resultSetEvent = value;
            }
        }
        protected event MessageEventHandler messageEvent;	//message
        public MessageEventHandler MessageEvent {
            get {
                return messageEvent;
            }
            set {
                this.messageEvent = value;
            }
        }
        protected event TaskCompletedHandler taskCompletedEvent;	//task completed
        public TaskCompletedHandler TaskCompletedEvent {
            get {
                return taskCompletedEvent;
            }
            set {
                this.taskCompletedEvent = value;
            }
        }


        public TaskRequestorBase Requestor {
            get {
                return myRequestor;
            }
        }


        public int Type {
            get {
                return myType;
            }
        }


        /// <summary>
        /// Handlers return bool. Returning false stops the remaining handlers in the invocation
        /// list from being called.
        /// </summary>
        public delegate bool ResultsetEventHandler(object sender, ResultsetEventArgs eventData);
        public delegate bool MessageEventHandler(object sender, MessageEventArgs eventData);
        public delegate bool TaskCompletedHandler(object sender, TaskCompletedEventArgs eventData);

        public Task(TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType) {
            myMessages = new ArrayList();
            myResultSets = new ArrayList();
            myParameters = new ArrayList();
            myToDos = new ArrayList();
            // Both delegates are created here, so the null check on callback in RunAsync passes
            // for any constructed task.
            RunTask = new DelegateRunTask(Run);
            callback = new AsyncCallback(TaskAsyncCallback);
            myType = taskType;
            myServer = taskServer;
            myRequestor = taskRequestorBase;
            myManager = taskManager;
            if (myManager != null) {
                myManager.AddTask(this);
            }
            completionCode = 0;
            Guid id = Guid.NewGuid();
            // Format B gives 32 hex digits with hyphens inside braces, which serves as a unique
            // string id for the task.
            m_guid = id.ToString("B");
        }

        public virtual void AddListener(TaskListener newListener) {
        }

        public void RemoveListener(TaskListener oldListener) {
        }

        public virtual void Cancel() {
        }

        /// <summary>
        /// Stores the DataSet first, then runs the result set handlers on the calling thread.
        /// </summary>
        public void AddResultSet(DataSet newDS) {
            myResultSets.Add(newDS);
            //notify listener
            ResultsetEventArgs e = new ResultsetEventArgs(newDS);
            OnResult(e);
        }

        public void AddMessage(string message) {
            myMessages.Add(message);
            //notify listener
            MessageEventArgs e = new MessageEventArgs(message);
            OnMessage(e);
        }

        /// <summary>
        /// The argument goes only to the handlers; the completionCode field is not changed here.
        /// Handlers run before the task is removed from the manager.
        /// </summary>
        public void NotifyCompleted(int completionCode) {
            //notify listener
            TaskCompletedEventArgs e = new TaskCompletedEventArgs(completionCode);
            OnTaskCompleted(e);
            if (myManager != null) {
                myManager.RemoveTask(this);
            }
        }

        public virtual ArrayList RunSync(out string errorMessage) {
            errorMessage = null;
            return null;
        }

        public virtual ArrayList RunSync() {
            return null;
        }

        public virtual void Run() {
        }

        private delegate void DelegateRunTask();

        private DelegateRunTask RunTask;
        private AsyncCallback callback;

        /// <summary>
        /// Returns at once. Run executes on a thread-pool thread, and TaskAsyncCallback runs when
        /// it ends.
        /// </summary>
        public virtual void RunAsync() {
            if (callback != null) {
                RunTask.BeginInvoke(callback, this);
            }
        }

        private void TaskAsyncCallback(IAsyncResult ar) {
            Task task = (Task)ar.AsyncState;
            try {
                // EndInvoke rethrows any exception from Run. The catch then sets the code to FAIL
                // and adds the exception message, so message handlers fire before completion is
                // reported.
                RunTask.EndInvoke(ar);
            } catch (Exception ex) {
                completionCode = (int)db2vdbtk.TaskCompletionCode.FAIL;
                AddMessage(ex.Message);
            }
            // Reached on both success and failure. On success it reports whatever completionCode
            // Run left, which is 0 by default.
            NotifyCompleted(CompletionCode);
        }

        public virtual void OnResult(ResultsetEventArgs eventData) {
            if (resultSetEvent != null) {
                bool eventResult = false;
                Object[] args = new Object[] { this, eventData };
                // Handlers run one at a time through DynamicInvoke, in subscription order. The
                // first one that returns false ends dispatch, and an exception from a handler
                // comes out wrapped by DynamicInvoke.
                foreach (ResultsetEventHandler eventHandler in resultSetEvent.GetInvocationList()) {
                    eventResult = (bool)eventHandler.DynamicInvoke(args);
                    if (eventResult == false) {
                        return;
                    }
                }
            }
        }

        public virtual void OnMessage(MessageEventArgs eventData) {
            if (messageEvent != null) {
                bool eventResult = false;
                Object[] args = new Object[] { this, eventData };
                foreach (MessageEventHandler eventHandler in messageEvent.GetInvocationList()) {
                    eventResult = (bool)eventHandler.DynamicInvoke(args);
                    if (eventResult == false) {
                        return;
                    }
                }
            }
        }

        public virtual void OnTaskCompleted(TaskCompletedEventArgs eventData) {
            if (taskCompletedEvent != null) {
                bool eventResult = false;
                Object[] args = new Object[] { this, eventData };
                foreach (TaskCompletedHandler eventHandler in taskCompletedEvent.GetInvocationList()) {
                    eventResult = (bool)eventHandler.DynamicInvoke(args);
                    if (eventResult == false) {
                        return;
                    }
                }
            }
        }



        public int CompletionCode {
            get {
                return completionCode;
            }
        }


    }
}
