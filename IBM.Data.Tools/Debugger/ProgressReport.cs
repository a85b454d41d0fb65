namespace IBM.Data.Tools.Debugger
{
    using System;
    using Microsoft.VisualStudio.Shell;
    using System.Collections.Generic;

    /// <summary>
    /// A task is an action that can be started and which may report incremental
    /// progress and completion status.
    /// </summary>
    //b90415m. made public in case any users etc. want to derive.at some point
    public abstract class Task : ITask
    {
        #region Events

        private event EventHandler m_started;
        /// <summary>
        /// This event is raised when the task has begun execution.
        /// </summary>
        public event EventHandler started
        {
            // This is a lock-free add. The CompareExchange retries until no other thread has
            // replaced the delegate between the read and the write, so concurrent subscriptions
            // are never lost.
            add
            {
                EventHandler stack;
                EventHandler exchanged;
                do
                {
                    stack = m_started;
                    var updated = (EventHandler)Delegate.Combine(stack, value);
                    exchanged = System.Threading.Interlocked.CompareExchange(ref m_started, updated, stack);
                }
                while (exchanged != stack);
            }

            // A lock-free remove uses the same retry loop. Removing a handler that is not
            // subscribed leaves the list unchanged.
            remove
            {
                EventHandler stack;
                EventHandler exchanged;

                do
                {
                    stack = m_started;
                    var updated = (EventHandler)Delegate.Remove(stack, value);
                    exchanged = System.Threading.Interlocked.CompareExchange(ref m_started, updated, stack);
                }
                while (exchanged != stack);
            }
        }

        private event EventHandler m_completed;

        /// <summary>
        /// This event is raised when the task has completed.
        /// </summary>
        public event EventHandler completed
        {
            add
            {
                EventHandler stack;
                EventHandler exchanged;
                do
                {
                    stack = m_completed;
                    var updated = (EventHandler)Delegate.Combine(stack, value);
                    exchanged = System.Threading.Interlocked.CompareExchange(ref m_completed, updated, stack);
                }
                while (exchanged != stack);
            }

            remove
            {
                EventHandler stack;
                EventHandler exchanged;
                do
                {
                    stack = m_completed;
                    var updated = (EventHandler)Delegate.Remove(stack, value);
                    exchanged = System.Threading.Interlocked.CompareExchange(ref m_completed, updated, stack);
                }
                while (exchanged != stack);
            }
        }

        private event EventHandler m_cancelled;

        /// <summary>
        /// This event is raised when the task has been cancelled.
        /// </summary>
        public event EventHandler cancelled
        {
            add
            {
                EventHandler stack;
                EventHandler exchanged;
                do
                {
                    stack = m_cancelled;
                    var updated = (EventHandler)Delegate.Combine(stack, value);
                    exchanged = System.Threading.Interlocked.CompareExchange(ref m_cancelled, updated, stack);
                }
                while (exchanged != stack);
            }
            remove
            {
                EventHandler stack;
                EventHandler exchanged;
                do
                {
                    stack = m_cancelled;
                    var updated = (EventHandler)Delegate.Remove(stack, value);
                    exchanged = System.Threading.Interlocked.CompareExchange(ref m_cancelled, updated, stack);
                }
                while (exchanged != stack);
            }
        }

        /// <summary>
        /// Raises the started event.
        /// </summary>
        protected void OnStarted(object source, EventArgs args)
        {
            // The null check and the invoke each read the field separately, so an unsubscribe
            // between them can leave null.
            if (m_started != null)
                m_started(source, args);
        }

        /// <summary>
        /// Raises the completed event.
        /// </summary>
        protected void OnCompleted(object source, EventArgs args)
        {
            if (m_completed != null)
                m_completed(source, args);
        }

        /// <summary>
        /// Raises the cancelled event.
        /// </summary>
        protected void OnCancelled(object source, EventArgs args)
        {
            if (m_cancelled != null)
                m_cancelled(source, args);
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Construct a new task object.
        /// </summary>
        public Task(string description)
        {
            m_description = description;
        }

        /// <summary>
        /// Textual description of the task.
        /// </summary>
        public string description
        {
            get { return m_description; }
        }

        ///  <summary>
        /// Begin executing the task. Return 'true' if the task was successfully launched,
        /// of 'false' to indicate a prerequisite wasn't in place, etc. <see langword="true"/>
        /// does not indicate task success, merely that it began execution.
        /// </summary>
        public bool start()
        {
            // The status is Running before the handlers run and before run() starts. The method
            // always returns true, whatever run() does, unless run() throws.
            m_status = TaskStatus.Running;
            if (m_started != null)
                m_started(this, new EventArgs());
            run();
            return true;
        }
            /// <summary>
            /// Task status object.<see cref="TaskStatus"/>
            /// </summary>
        public TaskStatus status
        {
            get { return m_status; }
        }

        /// <summary>
        /// Verify that the current task can be cancelled and return <see langword="true"/>
        /// if it can or <see langword="false"/> if it can't.
        /// </summary>
        public abstract bool canCancel();

        /// <summary>
        /// Attempt to cancel the current task and return <see langword="true"/>
        /// if it can or <see langword="false"/> if it can't.
        /// </summary>
        public abstract bool cancel();

        protected abstract void run();

        #endregion

        #region Private Data and Methods

        protected string m_description;

        protected TaskStatus m_status = TaskStatus.Pending;

        #endregion
    }

    /// <summary>
    /// A CancellableTask wraps an IBM.Data.Tools.Task.Common.Task so that its executions
    /// can be cancelled. The wrapper is responsible for managing the asynchronous behavior
    /// of the task.
    /// </summary>
    internal class CancellableCommandTask : Task //Java change: B168398
    {
        #region Constructor

        /// <summary>
        /// Construct as a wrapper around an existing command task.
        /// </summary>
        public CancellableCommandTask(string description, IBM.Data.Tools.Task.Common.Task task)
            : base(description)
        {
            m_task = task;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns <see langword="true"/> while the task is running, because you can cancel an underlying wrapped
        /// task even though the ITask does not support this operation natively.
        /// </summary>
        public override bool canCancel()
        {
            // Cancellation is allowed only while Running. Pending, Completed or Cancelled tasks
            // refuse it.
            return m_status == TaskStatus.Running;
        }

        /// <summary>
        /// Attempt to cancel the underlying command task.
        /// </summary>
        public override bool cancel()
        {
            // cancel detaches the listener so completion no longer reaches this wrapper. The
            // wrapped command keeps running.
            m_status = TaskStatus.Cancelled;
            if (m_listener != null)
                m_listener.abandon();
            OnCancelled(this, new EventArgs());
            return true;
        }

        /// <summary>
        /// Execute the underlying command task.
        /// </summary>
        protected override void run()
        {
            // The listener is attached before RunAsync, so a fast completion is not missed.
            m_listener = new TaskListenerAdapter(this);
            m_task.AddListener(m_listener);
            m_task.RunAsync();
        }

        /// <summary>
        /// Called by the listener, which communicates about the underlying task, to
        /// notify us that the underlying task has completed.
        /// </summary>
        internal void SignalCompleted()
        {
            // A completion can overwrite Cancelled if it arrives before abandon has taken the
            // lock.
            m_status = TaskStatus.Completed;
            OnCompleted(this, new EventArgs());
        }

        /// <summary>
        /// Returns the task completion code from the underlying command task.
        /// </summary>
        internal IBM.Data.Tools.Task.Common.TaskCompletionCode completionCode
        {
            get { return m_completionCode; }
            set { m_completionCode = value; }
        }

        #endregion

        #region Private Members

        private TaskListenerAdapter m_listener;
        private IBM.Data.Tools.Task.Common.Task m_task;
        internal IBM.Data.Tools.Task.Common.TaskCompletionCode m_completionCode;

        #endregion
    }

    /// <summary>
    /// An instance of TaskAdapterListener is the listener that we attach to a wrapped command
    /// task so that we can be async notified of completion, failure, etc. This is exists to
    /// satisfy the contract that our our CancellableTask will only receive a single completion
    /// notification even if the underlying task waffles indicating that it's on task start 
    /// (though this class doesn't yet include OnTaskStart() for completion) ...
    /// </summary>
    internal class TaskListenerAdapter : IBM.Data.Tools.Task.Common.TaskListener
    {
        #region Construction & Methods

        public TaskListenerAdapter(CancellableCommandTask task)
        {
            m_task = task;
        }

        /// <summary>
        /// Only the first completion is forwarded. Later or duplicate calls, and calls after
        /// abandon, reach only the base handler.
        /// </summary>
        public override bool TaskCompleted(object sender, IBM.Data.Tools.Task.Common.TaskCompletedEventArgs eventData)
        {
            CancellableCommandTask completableTask = null;
            bool alreadyCompleted = false;
            lock (m_lock)
            {
                completableTask = m_task;
                alreadyCompleted = m_alreadyCompleted;
                if (!alreadyCompleted)
                    m_alreadyCompleted = true;
            }

            // The wrapper is read inside the lock and signalled outside it, so the completed
            // handlers never run while the lock is held.
            if (completableTask != null && !alreadyCompleted ) // Java change -- DEVID 00239861
            {
                completableTask.completionCode = eventData.CompletionCode;
                completableTask.SignalCompleted();
            }

            return base.TaskCompleted(sender, eventData); //Java change 238934
        }

        public void abandon()
        {
            lock (m_lock)
            {
                // Clearing the wrapper under the lock stops any later TaskCompleted from
                // signalling it.
                m_task = null;
            }
        }

        #endregion

        #region Private

        private CancellableCommandTask m_task;
        private bool m_alreadyCompleted;
        private Object m_lock = new Object();

        #endregion
    }
}
