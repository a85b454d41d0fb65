/*
 * Listens to task events for one tracked Task and records its completion code and message text.
 * When that task completes, it signals a wait handle supplied by the caller, so another thread can
 * stop waiting. Events from any other sender are only passed on to the base listener.
 */
namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using IBM.Data.Tools.db2vutlx;
    using IBM.Data.Tools.Task.Common;
    using System;
    using System.Threading;

    [System.Runtime.InteropServices.ComVisible(false)]
    internal class RemoteDaemonTaskListener : TaskListener
    {
        // debug location
        private const string SOURCEFILE = @"RemoteDaemonManager.cs";
        /// <summary>
        /// Holds the enum default until the tracked task completes.
        /// </summary>
        private TaskCompletionCode m_TaskCompletionCode;
        private Task m_trackTask;
        private System.Threading.EventWaitHandle m_EventHandledWaitForDaemonConnection;
        /// <summary>
        /// Messages from the tracked task are concatenated with no separator; the value starts
        /// empty and is never null.
        /// </summary>
        private string m_TaskOutput = String.Empty;
        internal RemoteDaemonTaskListener(Task task, System.Threading.EventWaitHandle eventHandledWaitForDaemonConnection)
        {
            TraceScope trace = new TraceScope(SOURCEFILE, TraceWriter.TraceCategory.Log, 5, SOURCEFILE);
            this.m_trackTask = task;
            this.m_EventHandledWaitForDaemonConnection = eventHandledWaitForDaemonConnection;
            trace.SendEvent(0, 0);
        }

        public override bool TaskCompleted(object sender, TaskCompletedEventArgs args)
        {
            TraceScope trace = new TraceScope(SOURCEFILE, TraceWriter.TraceCategory.Log, 4, SOURCEFILE);
            // Matches by reference, so only the exact task given to the constructor updates state
            // and sets the handle.
            if (this.m_trackTask == sender)
            {
                trace.SendInfo(0, "Task " + this.m_trackTask.GetTaskTitle() +
                                  " finished with code " + args.CompletionCode.ToString());
                this.m_TaskCompletionCode = args.CompletionCode;
                // The code is stored before the handle is set, so a thread woken by the handle
                // reads the final CompletionCode.
                this.m_EventHandledWaitForDaemonConnection.Set();
            }

            bool result = base.TaskCompleted(sender, args);
            trace.SendEvent(0, (result ? 1 : 0));
            return result;
        }

        public TaskCompletionCode CompletionCode
        {
            get
            {
                return this.m_TaskCompletionCode;
            }
        }

        public string TaskOutput
        {
            get
            {
                return this.m_TaskOutput;
            }
        }

        public override bool TaskMessageAdded(object sender, MessageEventArgs args)
        {
            TraceScope trace = new TraceScope(SOURCEFILE, TraceWriter.TraceCategory.Log, 4, SOURCEFILE);
            // A null argument or a null message is skipped rather than appended.
            if ((this.m_trackTask == sender) && args != null && args.Message != null)
            {
                trace.SendInfo(0, args.Message);
                this.m_TaskOutput += args.Message;
            }
            bool result = base.TaskMessageAdded(sender, args);
            trace.SendEvent(0, (result ? 1 : 0));
            return result;
        }
    }
}
