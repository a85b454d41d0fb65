#region Using directives

using System;
using System.Collections.Generic;
using System.Threading;

using System.Runtime.InteropServices;

using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Task;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Provider.Package.Common;

#endregion Using directives

namespace IBM.Data.Tools.db2vc2cs
{
    /// <summary>Task helper</summary>
    [Guid("72f8d448-d32e-4c87-a0e3-d9ab7114917d")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("IBM.db2vc2cs.TaskHelper.3")]
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class TaskHelper : ITaskHelper3
    {
        /// <summary>
        /// This file name is passed to every trace enter call in this file and its nested classes.
        /// </summary>
        private static string m_thisFile = "TaskHelper.cs";

        // Traces
        static private db2vutlx.CTrace.traceComponents m_traceComp = db2vutlx.CTrace.traceComponents.Misc;
        /// <summary>
        /// There is one static trace object per method, shared by every instance of the class.
        /// </summary>
        static private db2vutlx.CTrace TaskHelperCtorTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace GetCompletionCodeTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace GetOutputMessagesTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace SetTaskExecutionListenerTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace GetTaskExecutionListenerTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace GetConnXMLTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace ExecuteTaskTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace ExecuteTaskAsyncTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace InstallCLRAssemblyTrace = new db2vutlx.CTrace();
        static private db2vutlx.CTrace HasTaskCompletedTrace = new db2vutlx.CTrace();


        #region Nested Classes

        /// <summary>Get connection information</summary>
        [ComVisible(false)]
        public class TaskGetConnectionXML
        {
            static private db2vutlx.CTrace TaskGetAllConnectionsTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace GetConnXMLTrace = new db2vutlx.CTrace();

            /// <summary>Default constructor</summary>
        	public TaskGetConnectionXML()
            {
                TaskGetAllConnectionsTrace.enter("TaskGetAllConnections", m_traceComp, 1, m_thisFile, 130);
                TaskGetAllConnectionsTrace.exit(130, 0);
            }

            /// <summary>Get connection XML</summary>
            public void GetConnXML(string connName, out string connXML)
            {
                GetConnXMLTrace.enter("GetConnXML", m_traceComp, 1, m_thisFile, 150);
                connXML = "";
                VSCache.Model vscModel = VSCache.Model.createMaster();
                List<string> vscConnNameList = vscModel.GetAllVSConnectionNames();
                // Names are matched case-insensitively under the current culture. If the list has
                // duplicates that differ only in case, Find returns the first one.
                String matchConnName = vscConnNameList.Find(delegate(String test)
                {
                    // Throws NullReferenceException when connName is null and the list is not
                    // empty.
                    return connName.Equals(test, System.StringComparison.CurrentCultureIgnoreCase);
                });
                // An unknown name is not an error: connXML stays an empty string.
                if (null != matchConnName)
                    connXML = vscModel.GetConnectionInfoString(matchConnName);

                GetConnXMLTrace.exit(150, 0);
            }
        }

        /// <summary>The container for the information to be returned to C++ module</summary> 
        [ComVisible(false)]
        [Obsolete("This uses the old task system and must be replaced.")]
        public class TaskHelperClient : db2vtask.TaskRequestorBase
        {
            static private db2vutlx.CTrace TaskHelperClientTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace SetTaskExecutionListenerTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace SetGuidStringTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace HasTaskCompletedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace GetCompletionCodeTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace GetMessagesTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskResultSetAddedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskMessageAddedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskCompletedTrace = new db2vutlx.CTrace();

            private Boolean m_isTaskCompleted;
            private int m_completionCode;
            private string m_messages;
            private ITaskExecutionListener m_taskExecutionListener;
            string m_taskGuidString;

            /// <summary>Default constructor</summary> 
            public TaskHelperClient()
            {
                TaskHelperClientTrace.enter("TaskHelperClient", m_traceComp, 1, m_thisFile, 170);
                m_isTaskCompleted = false;
                m_completionCode = 0;
                m_messages = "";
                m_taskGuidString = "";
                TaskHelperClientTrace.exit(170, 0);
            }

            /// <summary>Set task execution listener</summary> 
            public void setTaskExecutionListener(ITaskExecutionListener listener)
            {
                SetTaskExecutionListenerTrace.enter("setTaskExecutionListener", m_traceComp, 1, m_thisFile, 180);

                lock (this)
                {
                    m_taskExecutionListener = listener;
                }

                SetTaskExecutionListenerTrace.exit(180, 0);
            }

            /// <summary>Set task guid</summary> 
            public void SetGuidString(string val)
            {
                SetGuidStringTrace.enter("SetGuidString", m_traceComp, 1, m_thisFile, 200);

                lock (this)
                {
                    m_taskGuidString = val;
                }

                SetGuidStringTrace.exit(200, 0);
            }

            /// <summary>Determines whether a task is complete</summary> 
            public Boolean HasTaskCompleted()
            {
                HasTaskCompletedTrace.enter("HasTaskCompleted", m_traceComp, 1, m_thisFile, 210);
                Boolean isTaskCompleted = false;

                lock (this)
                {
                    isTaskCompleted = m_isTaskCompleted;
                }

                HasTaskCompletedTrace.exit(210, isTaskCompleted ? 1 : 0);
                return (isTaskCompleted);
            }

            /// <summary>Get the completion code</summary> 
            public int GetCompletionCode()
            {
                GetCompletionCodeTrace.enter("GetCompletionCode", m_traceComp, 1, m_thisFile, 220);
                int completionCode = 0;

                lock (this)
                {
                    completionCode = m_completionCode;
                }

                GetCompletionCodeTrace.exit(220, completionCode);
                return (completionCode);
            }


            /// <summary> Get the messages </summary>
            public string GetMessages()
            {
                GetMessagesTrace.enter("GetMessages", m_traceComp, 1, m_thisFile, 230);
                // Starts as null but is always replaced by the field value read under the lock,
                // and that value starts as an empty string.
                string messages = null;

                lock (this)
                {
                    messages = m_messages; 
                }

                // This reads m_messages outside the lock, so it only affects the trace value, not
                // what is returned.
                GetMessagesTrace.exit(230, m_messages == null ? 0 : 1);
                return (messages);
            }


            /// <summary>Delegate event handler for receiving a resultSet</summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventData">Event parameters</param>
            /// <returns>Boolean to indicate that the event was handled</returns>
            public override Boolean TaskResultSetAdded(object sender, db2vtask.ResultsetEventArgs eventData)
            {
                TaskResultSetAddedTrace.enter("TaskResultSetAdded", m_traceComp, 1, m_thisFile, 240);
                TaskResultSetAddedTrace.exit(240, 1);
                return (true);
            }

            /// <summary>Delegate event handler for receiving a message</summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventData">Event parameters</param>
            /// <returns>Boolean to indicate that the event was handled</returns>
            public override Boolean TaskMessageAdded(object sender, db2vtask.MessageEventArgs eventData)
            {
                TaskMessageAddedTrace.enter("TaskMessageAdded", m_traceComp, 1, m_thisFile, 250);

                // Null and empty messages are only traced. They are neither stored nor forwarded
                // to the listener.
                if (eventData != null && eventData.Message != null && eventData.Message.Length > 0)
                {
                    TaskMessageAddedTrace.text(215, eventData.Message);
                    ITaskExecutionListener taskExecutionListener = null;

                    // The message is appended and the listener reference is captured under one
                    // lock, so the listener that gets notified is consistent with the message list
                    // at that moment.
                    lock (this)
                    {
                        // The first message is stored with no leading separator. Each later one is
                        // preceded by CRLF, so "a" then "b" gives "a\r\nb".
                        if (m_messages.Length == 0)
                            m_messages = eventData.Message;
                        else
                        {
                            m_messages += "\r\n";
                            m_messages += eventData.Message;
                        }

                        taskExecutionListener = m_taskExecutionListener;
                    }

                    // Alert listener. Cannot do this while holding lock.
                    if (taskExecutionListener != null)
                    {
                        // The sender must be a db2vtask.Task; any other type makes this cast throw
                        // InvalidCastException.
                        db2vtask.Task task = (db2vtask.Task)sender;
                        String text = task.GetGuid();
                        taskExecutionListener.taskMessageAdded(text, eventData.Message);
                    }
                }
                else
                    TaskMessageAddedTrace.text(252, "--- Empty message ---");

                TaskMessageAddedTrace.exit(253, 0);
                return (true);
            }

            /// <summary>Delegate event handler for task completion</summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventData">Event parameters</param>
            /// <returns>Boolean to indicate that the event was handled</returns>
            public override Boolean TaskCompleted(object sender, db2vtask.TaskCompletedEventArgs eventData)
            {
                TaskCompletedTrace.enter("TaskCompleted", m_traceComp, 1, m_thisFile, 260);

                try
                {
                    ITaskExecutionListener taskExecutionListener = null;

                    lock (this)
                    {
                        // The completion code is stored and the flag set together under the lock.
                        // Anyone who sees the completed flag as true also sees the matching code.
                        m_completionCode = eventData.CompletionCode;
                        m_isTaskCompleted = true;
                        taskExecutionListener = m_taskExecutionListener;
                    }

                    // Alert listener. Cannot do this while holding lock.
                    if (taskExecutionListener != null)
                    {
                        db2vtask.Task task = (db2vtask.Task)sender;
                        String text = task.GetGuid();
                        taskExecutionListener.taskCompleted(text, eventData.CompletionCode);
                    }

                    // On success, exit is traced here and again by the finally block, so each
                    // normal completion produces two exit records.
                    TaskCompletedTrace.exit(260, 0);
                    return (true);
                }
                catch (System.Exception e)
                {
                    TaskCompletedTrace.error(0, e.ToString(), 0);
                    // Rethrowing with "throw e" resets the stack trace to this frame.
                    throw e;
                }
                finally
                {
                    TaskCompletedTrace.exit(260, 0);
                }
            }
        }

        /// <summary>The container for the information to be returned to C++ module</summary> 
        [ComVisible(false)]
        public class VSTaskHelperClient : TaskRequestorBase
        {
            static private db2vutlx.CTrace VSTaskHelperClientTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace SetTaskExecutionListenerTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace SetGuidStringTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace HasTaskCompletedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace GetCompletionCodeTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace GetMessagesTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskResultSetAddedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskMessageAddedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskCompletedTrace = new db2vutlx.CTrace();

            /// <summary>
            /// These fields are public, so code that writes them directly bypasses the lock that
            /// the accessor methods use.
            /// </summary>
            public Boolean m_isTaskCompleted = false;
            public TaskCompletionCode m_completionCode = 0;
            public string m_messages = "";
            public ITaskExecutionListener m_taskExecutionListener;
            public string m_taskGuidString = "";

            /// <summary>Default constructor</summary> 
            public VSTaskHelperClient()
            {
                VSTaskHelperClientTrace.enter("TaskHelperClient", m_traceComp, 1, m_thisFile, 170);
                VSTaskHelperClientTrace.exit(170, 0);
            }

            /// <summary>Set task execution listener</summary> 
            public void setTaskExecutionListener(ITaskExecutionListener listener)
            {
                SetTaskExecutionListenerTrace.enter("setTaskExecutionListener", m_traceComp, 1, m_thisFile, 180);

                lock (this)
                {
                    m_taskExecutionListener = listener;
                }

                SetTaskExecutionListenerTrace.exit(180, 0);
            }

            /// <summary>Set task guid</summary> 
            public void SetGuidString(string val)
            {
                SetGuidStringTrace.enter("SetGuidString", m_traceComp, 1, m_thisFile, 200);

                lock (this)
                {
                    m_taskGuidString = val;
                }

                SetGuidStringTrace.exit(200, 0);
            }

            /// <summary>Determines whether a task is complete</summary> 
            public Boolean HasTaskCompleted()
            {
                HasTaskCompletedTrace.enter("HasTaskCompleted", m_traceComp, 1, m_thisFile, 210);
                Boolean isTaskCompleted = false;

                lock (this)
                {
                    isTaskCompleted = m_isTaskCompleted;
                }

                HasTaskCompletedTrace.exit(210, isTaskCompleted ? 1 : 0);
                return (isTaskCompleted);
            }

            /// <summary>Get the completion code</summary> 
            public TaskCompletionCode GetCompletionCode()
            {
                GetCompletionCodeTrace.enter("GetCompletionCode", m_traceComp, 1, m_thisFile, 220);
                TaskCompletionCode completionCode = 0;

                lock (this)
                {
                    completionCode = m_completionCode;
                }

                GetCompletionCodeTrace.exit(220, (int)completionCode);
                return (completionCode);
            }


            /// <summary> Get the messages </summary>
            public string GetMessages()
            {
                GetMessagesTrace.enter("GetMessages", m_traceComp, 1, m_thisFile, 230);
                string messages = null;

                lock (this)
                {
                    messages = m_messages;
                }

                GetMessagesTrace.exit(230, messages == null ? 0 : 1);
                return (messages);
            }


            /// <summary>Delegate event handler for receiving a resultSet</summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventData">Event parameters</param>
            /// <returns>Boolean to indicate that the event was handled</returns>
            public override Boolean TaskResultSetAdded(object sender, ResultsetEventArgs eventData)
            {
                TaskResultSetAddedTrace.enter("TaskResultSetAdded", m_traceComp, 1, m_thisFile, 240);
                TaskResultSetAddedTrace.exit(240, 0);
                return (true);
            }

            /// <summary>Delegate event handler for receiving a message</summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventData">Event parameters</param>
            /// <returns>Boolean to indicate that the event was handled</returns>
            public override Boolean TaskMessageAdded(object sender, MessageEventArgs eventData)
            {
                TaskMessageAddedTrace.enter("TaskMessageAdded", m_traceComp, 1, m_thisFile, 0); 

                if (eventData != null && eventData.Message != null && eventData.Message.Length > 0)
                {
                    TaskMessageAddedTrace.text(0, eventData.Message);
                    ITaskExecutionListener taskExecutionListener = null;

                    lock (this)
                    {
                        // Same joining rule as the older client: CRLF goes only between messages,
                        // never before the first.
                        if (m_messages.Length == 0)
                            m_messages = eventData.Message;
                        else
                        {
                            m_messages += "\r\n";
                            m_messages += eventData.Message;
                        }

                        taskExecutionListener = m_taskExecutionListener;
                    }

                    // Alert listener. Cannot do this while holding lock.
                    if (taskExecutionListener != null)
                    {
                        // The sender must be a Task.Common.Task. The older client casts to
                        // db2vtask.Task instead, so each client only works with its own task
                        // system.
                        Task.Common.Task task = (Task.Common.Task)sender;
                        String text = task.GetGuid();
                        taskExecutionListener.taskMessageAdded(text, eventData.Message);
                    }
                }
                else
                    TaskMessageAddedTrace.text(0, "--- Empty message ---");
                
                TaskMessageAddedTrace.exit(0, 0);
                return (true);
            }

            /// <summary>Delegate event handler for task completion</summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventData">Event parameters</param>
            /// <returns>Boolean to indicate that the event was handled</returns>
            public override Boolean TaskCompleted(object sender, TaskCompletedEventArgs eventData)
            {
                TaskCompletedTrace.enter("TaskCompleted", m_traceComp, 1, m_thisFile, 260);

                try
                {
                    ITaskExecutionListener taskExecutionListener = null;

                    lock (this)
                    {
                        // The code and flag are published together under the lock. ExecuteTask
                        // reads the code only after the listener below has set the event, so the
                        // code is already stored.
                        m_completionCode = eventData.CompletionCode;
                        m_isTaskCompleted = true;
                        taskExecutionListener = m_taskExecutionListener;
                    }

                    // Alert listener. Cannot do this while holding lock.
                    if (taskExecutionListener != null)
                    {
                        Task.Common.Task task = (Task.Common.Task)sender;
                        String text = task.GetGuid();
                        // The listener is called outside the lock. A listener that calls back into
                        // this client, for example GetCompletionCode, does not deadlock.
                        taskExecutionListener.taskCompleted(text, (int)eventData.CompletionCode);
                    }

                    // A normal return traces exit twice, once here and once in the finally block.
                    TaskCompletedTrace.exit(260, 1);
                    return (true);
                }
                catch (System.Exception e)
                {
                    TaskCompletedTrace.error(0, e.ToString(), 0);
                    throw e;
                }
                finally
                {
                    TaskCompletedTrace.exit(260, 0);
                }
            }
        }

        /// <summary>Task execution listener that signals an event when the task completes</summary>
        [ComVisible(false)]
        public class SignallingTaskExecutionListener : ITaskExecutionListener
        {
            private static db2vutlx.CTrace   SignallingTaskExecutionListenerCtorTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskMessageAddedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace TaskCompletedTrace = new db2vutlx.CTrace();
            static private db2vutlx.CTrace GetCompletionCodeTrace = new db2vutlx.CTrace();

            private EventWaitHandle m_taskCompleteEvent;
            private int m_completionCode;

            /// <summary>Default constructor</summary>
            public SignallingTaskExecutionListener(EventWaitHandle taskCompleteEvent)
            {
                SignallingTaskExecutionListenerCtorTrace.enter("SignallingTaskExecutionListener.SignallingTaskExecutionListener", 
                                                               m_traceComp, 1, m_thisFile, 0);
                m_taskCompleteEvent = taskCompleteEvent;
                SignallingTaskExecutionListenerCtorTrace.exit(0, 0);
            }

            /// <summary>Handles messages from the running task</summary>
            /// <param name="taskGuid"> The guid of the task</param>
            /// <param name="message"> The message</param>
            public void taskMessageAdded(string taskGuid, string message)
            {
                TaskMessageAddedTrace.enter("SignallingTaskExecutionListener.taskMessageAdded", m_traceComp, 1, m_thisFile, 0);

                // Messages are only traced here. The blocking path collects them through
                // VSTaskHelperClient, not through this listener.
                if (message != null && message.Length > 0)
                {
                    TaskMessageAddedTrace.text(0, message);
                }
                else
                {
                    TaskMessageAddedTrace.text(0, "--- Empty message ---");
                }

                TaskMessageAddedTrace.exit(0, 0);
                return;
            }

            /// <summary>Signals that a task ran to completion succeded (0), completed with errors (1) or failed (2)</summary>
            /// <param name="taskGuid">The guid of the task</param>
            /// <param name="completionCode">The completion code</param>
            public void taskCompleted(string taskGuid, int completionCode)
            {
                TaskCompletedTrace.enter("SignallingTaskExecutionListener.taskCompleted", m_traceComp, 1, m_thisFile, 0);

                // With no event, the completion code is not recorded either, and GetCompletionCode
                // keeps returning 0.
                if (null != m_taskCompleteEvent)
                {
                    TaskCompletedTrace.text(0, "Setting task completion event");
                    // The code is stored before Set inside the same lock. A thread that wakes from
                    // the wait and calls GetCompletionCode takes this lock and sees the new code.
                    lock (this)
                    {
                        m_completionCode = completionCode;
                        // Set the event to signaled
                        m_taskCompleteEvent.Set();
                    }
                }
                else
                {
                    TaskCompletedTrace.text(0, "task completion event is null");
                }

                TaskCompletedTrace.exit(0, 0);
                return;
            }

            /// <summary>Get the completion code of the task</summary>
            /// <returns>The completion code from the task</returns>
            public int GetCompletionCode()
            {
                GetCompletionCodeTrace.enter("SignallingTaskExecutionListener.GetCompletionCode", m_traceComp, 1, m_thisFile, 0);

                int completionCode = 0;

                lock (this)
                {
                    completionCode = m_completionCode;
                }

                GetCompletionCodeTrace.exit(0, completionCode);
                return completionCode;
            }
        }

        /// <summary> Exception when creation of a task fails in the ExecuteTask function </summary>
        [ComVisible(false)]
        public class TaskCreationFailed : Exception
        {
            /// <summary>Constructor that calls base Excetion constructor</summary>
            public TaskCreationFailed()
                : base(CNLS.loadString("DB2VC2CS_TASK_CREATION_FAILED"))
            {
            }
        }

        /// <summary>Task Utilities class to provide methods that are useful when using the task library </summary>
        [ComVisible(false)]
        private class TaskUtilities
        {
            static private db2vutlx.CTrace CorrectConnectionStringInConnectionXMLTrace = new db2vutlx.CTrace();

            /// <summary> Corrects the connection string in the XML of a given connection. Any time a connection is opened, 
            ///           a corrected connection string is made and stored in the connection.  The next task started should 
            ///           use this corrected connection string. </summary> 
            /// <param name="connInfoXML">The (out) connection info in XML format.</param>
            public static void CorrectConnectionStringInConnectionXML(ref string connInfoXML)
            {
                CorrectConnectionStringInConnectionXMLTrace.enter("CorrectConnectionStringInConnectionXML", m_traceComp, 1, m_thisFile, 0);

                // The three services are looked up by the GUID of each type and cast directly. A
                // service that cannot be found gives null, and the casts do not reject null.
                Microsoft.VisualStudio.Data.DataExplorerConnectionManager vsDataExpConnectionManager = (Microsoft.VisualStudio.Data.DataExplorerConnectionManager)VSServiceProvider.GetService(typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager).GUID);
                Microsoft.VisualStudio.Data.DataProviderManager vsDataProviderSvc = (Microsoft.VisualStudio.Data.DataProviderManager)VSServiceProvider.GetService(typeof(Microsoft.VisualStudio.Data.DataProviderManager).GUID);
                Microsoft.VisualStudio.Data.DataConnectionFactory vsDataConnectionFactory = (Microsoft.VisualStudio.Data.DataConnectionFactory)VSServiceProvider.GetService(typeof(Microsoft.VisualStudio.Data.DataConnectionFactory).GUID);
                IBM.Data.Tools.db2vcnui.MVSDataHelpers.CorrectConnectionStringInConnectionXML(vsDataExpConnectionManager, vsDataProviderSvc, vsDataConnectionFactory,
                                                                                              ref connInfoXML);

                CorrectConnectionStringInConnectionXMLTrace.exit(0, 0);
            }
        }

        #endregion Nested Classes

        #region Member Variables 
        /// <summary>
        /// Task manager, data access server, client and install task are used only by
        /// InstallCLRAssembly, which replaces them on each call.
        /// </summary>
        private db2vtask.TaskManager m_taskManager;
        private db2vdbtk.TaskServerDataAccess m_dataAccessServer;
 
        private TaskHelperClient m_taskHelperClient;

        /// <summary>
        /// Client and script task from the most recent ExecuteTask or ExecuteTaskAsync call; each
        /// call replaces them.
        /// </summary>
        private VSTaskHelperClient vsTaskHelperClient;
        private TaskExecuteScript m_taskExecuteScript;

        private ITaskExecutionListener m_taskExecutionListener;
        /// <summary>
        /// The guid of the last task started by ExecuteTaskAsync. It stays an empty string until
        /// one has started.
        /// </summary>
        private string m_taskGuidString;
        private db2vdbtk.TaskInstallAssembly m_taskInstallAssembly;
        #endregion Member variables


        #region Public methods
        /// <summary> Constructor </summary>
        public TaskHelper() 
        {
            TaskHelperCtorTrace.enter("TaskHelper", m_traceComp, 1, m_thisFile, 10);
            m_taskGuidString = "";
            TaskHelperCtorTrace.exit(10, 0);
        }

        /// <summary> Returns the completion code for the script that was executed </summary>
        /// <param name="completionCode">Completion code for the script that was executed</param>
        /// <returns> S_OK for success, DB2VC2CS_E_FAIL for failure </returns>
        public Boolean GetCompletionCode(out int completionCode)
        {
            GetCompletionCodeTrace.enter("GetCompletionCode", m_traceComp, 1, m_thisFile, 20);
            // Reads from the client created by InstallCLRAssembly, not from the script-execution
            // clients. This throws NullReferenceException if no install has run on this instance
            // yet.
            completionCode = m_taskHelperClient.GetCompletionCode();
            GetCompletionCodeTrace.exit(20, 0);
            return true;
        }

        /// <summary> Returns all of the output messages from the script execution</summary>
        /// <param name="outputMessages"> Output messages from script execution </param>
        /// <returns> S_OK for success, DB2VC2CS_E_FAIL for failure </returns>
        public Boolean GetOutputMessages(out string outputMessages)
        {
            GetOutputMessagesTrace.enter("GetOutputMessages", m_traceComp, 1, m_thisFile, 30);
            // Same dependency as GetCompletionCode: m_taskHelperClient must have been created by
            // InstallCLRAssembly first.
            outputMessages = m_taskHelperClient.GetMessages();
            GetOutputMessagesTrace.exit(30, 0);
            return true;
        }

        /// <summary>Set a task execution listener.</summary>
        /// <param name="listener"> The task execution listener </param>
        /// <returns> S_OK for success, DB2VC2CS_E_FAIL for failure </returns>
        /// <remarks> Note that any given ITaskHelper3 instance is designed to be
        /// single-threaded.  So we don't have to worry about multithreaded
        /// access to m_taskExecutionListener.
        /// </remarks> 
        public Boolean setTaskExecutionListener(
           [In][MarshalAs(UnmanagedType.Interface)]ITaskExecutionListener listener)
        {
            SetTaskExecutionListenerTrace.enter("setTaskExecutionListener", m_traceComp, 1, m_thisFile, 40);
            // Only tasks started later with ExecuteTaskAsync pick up this listener. A task already
            // running keeps the listener it was given when it was created.
            m_taskExecutionListener = listener;
            SetTaskExecutionListenerTrace.exit(40, 0);

            return true;
        }

        /// <summary>Get the task execution listener</summary>
        /// <returns>The current task execution listener</returns>
        /// <remarks> Note that any given ITaskHelper3 instance is designed to be
        /// single-threaded.  So we don't have to worry about multithreaded
        /// access to m_taskExecutionListener.
        /// </remarks>   
        [return: MarshalAs(UnmanagedType.Interface)]
        public ITaskExecutionListener getTaskExecutionListener()
        {
            GetTaskExecutionListenerTrace.enter("getTaskExecutionListener", m_traceComp, 1, m_thisFile, 50);
            GetTaskExecutionListenerTrace.exit(50, 0);
            return m_taskExecutionListener;
        }

        /// <summary>Get the connection information in XML format for a named connection</summary>
        /// <returns>Always true.</returns> 
        public Boolean GetConnXML(string connName, out string connXML)
        {
            GetConnXMLTrace.enter("GetConnXML", m_traceComp, 1, m_thisFile, 70);
            // Set here because the out parameter must be assigned; the nested GetConnXML assigns
            // it again.
            connXML = "";

            // Get the database connections
            TaskGetConnectionXML taskGetDatabaseConnections = new TaskGetConnectionXML();
            taskGetDatabaseConnections.GetConnXML(connName, out connXML);

            GetConnXMLTrace.exit(70, 0);
            return true;
        }

        /// <summary>Execute a task using the task model.</summary>
        /// <returns>result of executing the task</returns>
        public Boolean ExecuteTask(string connInfoXML, string scriptText, string configText, 
                                   string xmlInfo, string taskTitle,
                                   out int completionCode, out string outputMessages)
        {
            ExecuteTaskTrace.enter("ExecuteTask", m_traceComp, 1, m_thisFile, 0);
            ExecuteTaskTrace.text(0, scriptText);

            try
            {                    
                completionCode = 0;
                outputMessages = "";
                 
                // Set up a task
                Task.Common.TaskServerDataAccess tsda = new Task.Common.TaskServerDataAccess();

                // Manual reset, so once the listener sets the event it stays set. A wait that
                // starts after completion still returns at once, and the completion code and
                // messages can be read any number of times afterwards.
                EventWaitHandle taskCompleteEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
                vsTaskHelperClient = new VSTaskHelperClient();

                // Register a listener that will signal the completion of the task
                SignallingTaskExecutionListener listener = new SignallingTaskExecutionListener(taskCompleteEvent);
                vsTaskHelperClient.setTaskExecutionListener(listener);

                ExecuteTaskTrace.text(0, "Starting server.CreateTaskExecuteScript");
                
                // The connection XML is passed as received. Unlike ExecuteTaskAsync and
                // InstallCLRAssembly, this path does not run
                // CorrectConnectionStringInConnectionXML and does not open the connection first.
                m_taskExecuteScript = tsda.createTaskExecuteScript(scriptText, configText, vsTaskHelperClient,
                                                                   VSServiceProvider.TaskManagerInst,
                                                                   connInfoXML, xmlInfo);
    
               // Begin Running the Task.
               if (null != m_taskExecuteScript)
               {
                   m_taskExecuteScript.SetTaskTitle(taskTitle);

                   ExecuteTaskTrace.text(0, "Starting m_taskExecuteScript.RunAsync");
                   m_taskExecuteScript.RunAsync();

                   // Wait. The completion event will be signalled when the task has completed
                   ExecuteTaskTrace.text(0, "Waiting for task completion event.");
                   // Blocks the calling thread with no timeout until the listener's taskCompleted
                   // sets the event. If the task never reports completion, this call never
                   // returns.
                   taskCompleteEvent.WaitOne();
                   ExecuteTaskTrace.text(0, "Received task completion event.");

                   // By the time the event is set, TaskCompleted on vsTaskHelperClient has already
                   // stored the completion code and set the completed flag under its lock, because
                   // it does that before notifying the listener. The values read here are
                   // therefore the final ones.
                   completionCode = (int)vsTaskHelperClient.GetCompletionCode();
                   // Messages are joined with CRLF in arrival order. If no non-empty message
                   // arrived, the result is an empty string.
                   outputMessages = vsTaskHelperClient.GetMessages();
               }
               else
               {
                   throw new TaskCreationFailed();
               }
            }
            catch (System.Exception e)
            {
                ExecuteTaskTrace.error(0, e.ToString(), 0);
                throw e;
            }
            finally
            {
                ExecuteTaskTrace.exit(70, 0);
            }

            return true;
        }

        /// <summary> Execute a task using the task model. This function is to execute a task asynchronously </summary>
        /// <param name="taskGuidString"> The unique identifier for the task. 
        /// This id will be posted in the messages sent back from the Task to identify what Task those messages
        /// are related to </param>
        /// <returns> S_OK for success, DB2VC2CS_E_FAIL for failure </returns>
        public Boolean ExecuteTaskAsync(string connInfoXML, string scriptText, string configText,
                                        string xmlInfo, string taskTitle, out string taskGuidString)
        {
            ExecuteTaskAsyncTrace.enter("ExecuteTaskAsync", m_traceComp, 1, m_thisFile, 80);
            
            taskGuidString = "";

            try
            {
                // Set up a task
                Task.Common.TaskServerDataAccess tsda = new Task.Common.TaskServerDataAccess();

                // A fresh client for each call. Messages and the completion state of an earlier
                // task are not carried over, and callbacks from an earlier task still reach the
                // client it was created with.
                vsTaskHelperClient = new VSTaskHelperClient();
                // Passes the listener the COM caller set earlier. If none was set, it is null, the
                // task still runs, and its messages and completion code only collect inside
                // vsTaskHelperClient.
                vsTaskHelperClient.setTaskExecutionListener(m_taskExecutionListener);

                // Puts the corrected connection string, kept from the last time this connection
                // was opened, into the XML before the task is created, so the new task uses it.
                TaskUtilities.CorrectConnectionStringInConnectionXML(ref connInfoXML);
                m_taskExecuteScript = tsda.createTaskExecuteScript(scriptText, configText, vsTaskHelperClient,
                                                                   VSServiceProvider.TaskManagerInst,
                                                                   connInfoXML, xmlInfo);

                // Begin Running the Task.
                if (null != m_taskExecuteScript)
                {
                    // Opens the task's connection if it is still closed before the task starts
                    // running.
                    if (m_taskExecuteScript.VsConnInst.DbConnectionInst.State == System.Data.ConnectionState.Closed)
                        m_taskExecuteScript.VsConnInst.DbConnectionInst.Open();

                    m_taskExecuteScript.SetTaskTitle(taskTitle);

                    // Get the task Guid
                    taskGuidString = m_taskExecuteScript.GetGuid();
                    m_taskGuidString = taskGuidString;
                    vsTaskHelperClient.SetGuidString(m_taskGuidString);

                    // Start executing
                    m_taskExecuteScript.RunAsync();
                }
                else
                {
                    throw new TaskCreationFailed();
                }
            }
            catch (System.Exception e)
            {
                ExecuteTaskAsyncTrace.error(0, e.ToString(), 0);
                throw e;
            }


            ExecuteTaskAsyncTrace.exit(80, 0);
            return true;
        }


        /// <summary>Call method InstallAssembly</summary>
        /// <returns>result of executing the method</returns>
        public Boolean InstallCLRAssembly(string bConnInfoXML, string bSourceFile,
                                          string bTargetDir, string bAssemblyName,
                                          out string pbOutputGuidString, out string pbOutputExternalName,
                                          out int piOutputResultCode, out string pbOutputResultToken)
        {
            InstallCLRAssemblyTrace.enter("InstallCLRAssembly", m_traceComp, 1, m_thisFile, 110);
 
            try
            {
                pbOutputGuidString = "";
                pbOutputExternalName = "";
                piOutputResultCode = 0;
                pbOutputResultToken = "";

                // Each call creates a new task manager, data access server and client, so the
                // results of an earlier install are replaced.
                m_taskManager = db2vtask.TaskManager.createTaskManager();
                m_dataAccessServer = new db2vdbtk.TaskServerDataAccess();
                m_taskHelperClient = new TaskHelperClient();

                TaskUtilities.CorrectConnectionStringInConnectionXML(ref bConnInfoXML);
                m_taskInstallAssembly = (db2vdbtk.TaskInstallAssembly)m_dataAccessServer.createTaskInstallAssembly(bConnInfoXML, bSourceFile,
                                                                                               bTargetDir, bAssemblyName, m_taskHelperClient,
                                                                                               m_taskManager);

                // A null task means creation failed. The exception is thrown inside the try, so it
                // is traced there and rethrown to the caller.
                if (null != m_taskInstallAssembly)
                {
                    // Runs synchronously, so the assembly guid, external name, result code and
                    // token fields are filled in by the time it returns.
                    m_taskInstallAssembly.RunSync();
                    pbOutputGuidString = m_taskInstallAssembly.m_assemblyGuid;
                    pbOutputExternalName = m_taskInstallAssembly.m_assemblyExternalName;
                    piOutputResultCode = m_taskInstallAssembly.m_resultCode;
                    pbOutputResultToken = m_taskInstallAssembly.m_resultToken;
                }
                else
                {
                    throw new TaskCreationFailed();
                }
            }
            catch (System.Exception e)
            {
                InstallCLRAssemblyTrace.error(0, e.ToString(), 0);
                throw e;
            }

            InstallCLRAssemblyTrace.exit(110, 0);
            return true;
        }

        /// <summary> Determines whether a task has completed execution </summary> 
        public Boolean HasTaskCompleted()
        {
            HasTaskCompletedTrace.enter("HasTaskCompleted", m_traceComp, 1, m_thisFile, 120);

            // The task ExecuteTaskAsync started last (its client was given the task's guid) is
            // checked first; an install and a blocking ExecuteTask have ended by the time they
            // return. Before any task has started, this reports true.
            if (null != vsTaskHelperClient && vsTaskHelperClient.m_taskGuidString.Length != 0)
            {
                HasTaskCompletedTrace.exit(120, 0);
                return vsTaskHelperClient.HasTaskCompleted();
            }
            if (null != m_taskHelperClient)
            {
                HasTaskCompletedTrace.exit(120, 0);
                return m_taskHelperClient.HasTaskCompleted(); 
            }
            // With no task started, nothing is pending, so this returns completed.
            HasTaskCompletedTrace.exit(120, 0);
            return true;
        }
        #endregion
    }
}
