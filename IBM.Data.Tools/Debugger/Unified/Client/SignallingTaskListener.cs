using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.db2vutlx;
using System.Linq;
using System.Threading;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    /// <summary>
    /// Class to listen for completion of a task
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class SignallingTaskListener : TaskListener
    {
        /// <summary>
        /// Trace records name this file rather than the file this class sits in, so trace output
        /// from the listener shows that name.
        /// </summary>
        private const string fileName = "RemoteDaemonManager.cs";
        private TaskCompletionCode m_CompletionCode;
        private IBM.Data.Tools.Task.Common.Task m_task = null;
        private EventWaitHandle m_taskCompleteEvent = null;
        private string m_Message = "";

        /// <summary>
        /// Sole constructor
        /// </summary>
        /// <param name="task">The Task to monitor</param>
        /// <param name="taskCompleteEvent">An event to set when the task is complete</param>
        internal SignallingTaskListener(IBM.Data.Tools.Task.Common.Task task, EventWaitHandle taskCompleteEvent)
        {
            Trace t = new Trace("SignallingTaskListener.SignallingTaskListener(Task, EventWaitHandle)", CTrace.traceComponents.Debugger,
                5, fileName);
            m_task = task;
            m_taskCompleteEvent = taskCompleteEvent;
            t.exit(0, 0);
        }

        /// <summary>
        /// Method to handle task completion 
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="eventData">The completion result</param>
        /// <returns>
        /// The result of the base listener.
        /// </returns>
        public override bool TaskCompleted(object sender, TaskCompletedEventArgs eventData)
        {
            Trace t = new Trace("SignallingTaskListener.TaskCompleted(object, TaskCompletedEventArgs", CTrace.traceComponents.Debugger,
                4, fileName);

            // Only the monitored task may record a completion code and release the waiter;
            // completions of other tasks still go through to the base listener below.
            if (object.ReferenceEquals(m_task, sender))
            {
                t.text(0, "Task completed: " + m_task.GetTaskTitle() + ", completion code: " + eventData.CompletionCode.ToString());
                m_CompletionCode = eventData.CompletionCode;
                // Set last, after the completion code is stored, so a thread woken by this event
                // reads the final code.
                m_taskCompleteEvent.Set();
            }            

            // The base listener runs for every task, monitored or not, and its result is what gets
            // returned.
            bool ret = base.TaskCompleted(sender, eventData);
            t.exit(0, ret ? 1 : 0);
            return ret;
        }

        /// <summary>
        /// Get the completion code of the monitored task
        /// </summary>
        public TaskCompletionCode CompletionCode
        {
            get
            {
                return m_CompletionCode;
            }
        }

        /// <summary>
        /// Get the messages from the monitored task
        /// </summary>
        public string Message
        {
            get
            {
                return m_Message;
            }
        }

        /// <summary>
        /// Listen for messages from the monitored task
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="eventData">contains data describing the event</param>
        /// <returns>
        /// The result of the base listener.
        /// </returns>
        public override bool TaskMessageAdded(object sender, MessageEventArgs eventData)
        {
            Trace t = new Trace("SignallingTaskListener.TaskMessageAdded(object, MessageEventArgs", CTrace.traceComponents.Debugger,
                4, fileName);
            // Messages accumulate in arrival order with no separator, so two messages "A" and "B"
            // read back as "AB".
            if (object.ReferenceEquals(m_task, sender) && eventData != null && eventData.Message != null)
            {
                t.text(0, eventData.Message);
                m_Message = m_Message + eventData.Message;
            }

            bool ret = base.TaskMessageAdded(sender, eventData);
            t.exit(0, ret ? 1 : 0);
            return ret;
        }
    }    
}
