/*
 * Runs database tasks described by XML for a COM client and installs CLR assemblies, returning the
 * results through out parameters. ExecuteTask blocks: it pairs a TaskRequestor_local with an
 * EventTaskExecutionListener whose wait handle is set on completion, then reads status and
 * messages from the requestor. ExecuteTaskAsync instead wires the requestor to the client listener
 * stored by setTaskExecutionListener, returns the task's GUID at once, and lets HasTaskCompleted
 * poll. InstallCLRAssembly uses the older TaskListener path and copies its results from the
 * operation detail object. Each call replaces m_taskRequestor or m_taskListener, so an instance
 * tracks only the latest task of each kind.
 */
using System;
using System.Data;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.db2vutlx;

using db2vdbtk = IBM.Data.Tools.db2vdbtk;
using db2vtask = IBM.Data.Tools.db2vtask;
using Task_Common = IBM.Data.Tools.Task.Common;
using TraceProbe = IBM.Data.Tools.db2vutlx.b;

namespace IBM.Data.Tools.db2vc2cs
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// class only through the interfaces it implements, here ITaskHelper3.
    /// </summary>
    [ProgId("IBM.db2vc2cs.TaskHelper.3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("c64bef36-42ff-401a-af0a-d22df0bdb265")]
    public class TaskHelper : ITaskHelper3
    {
        #region private members
        /// <summary>
        /// Trace component name and level are set once in the static constructor and are also read
        /// by every nested class except MVSDataHelpers, which keeps its own component.
        /// </summary>
        private static string s_traceComponent;
        private static TraceProbe.a s_traceLevel;
        /// <summary>
        /// Executor and factory are rebuilt on every InstallCLRAssembly call and are not used by
        /// the task methods.
        /// </summary>
        private db2vtask.c m_operationExecutorInst;
        private db2vdbtk.k m_operationFactoryInst;
        /// <summary>
        /// Null until InstallCLRAssembly runs, so GetCompletionCode and GetOutputMessages must not
        /// be called before that.
        /// </summary>
        private TaskHelper.TaskListener m_taskListener;
	/// <summary>
	/// Replaced by each ExecuteTask and ExecuteTaskAsync call; HasTaskCompleted reads whichever was
	/// created last.
	/// </summary>
	private TaskHelper.TaskRequestor_local m_taskRequestor;
	private Task_Common.TaskExecuteScript m_taskExecuteScript;
	/// <summary>
	/// Client listener stored by setTaskExecutionListener; only ExecuteTaskAsync hands it to a
	/// requestor, while ExecuteTask uses its own event listener.
	/// </summary>
	private ITaskExecutionListener m_tsListener;
	private string m_taskGuid;
        private db2vdbtk.x m_installOperationDetail;
        /// <summary>
        /// One probe per public method; each method opens with an entry call carrying its name and
        /// an id and closes with an exit call using the same id.
        /// </summary>
        private static TraceProbe s_ctorTrace;
        private static TraceProbe s_getCompletionCodeTrace;
        private static TraceProbe s_getOutputMessagesTrace;
        private static TraceProbe s_setListenerTrace;
        private static TraceProbe s_getListenerTrace;
        private static TraceProbe s_getConnXMLTrace;
        private static TraceProbe s_executeTaskTrace;
        private static TraceProbe s_executeTaskAsyncTrace;
        private static TraceProbe s_installTrace;
        private static TraceProbe s_hasCompletedTrace;
        #endregion

        #region public members and methods
        public TaskHelper ()
        {
            s_ctorTrace.a ("TaskHelper::TaskHelper- ", s_traceLevel, 1, s_traceComponent, 10);
            m_taskGuid = "";
            s_ctorTrace.a (10, 0);
        }

        #region deprecated taskhelper interface 2 methods

        /// <summary>
        /// Always returns true; the value comes through the out parameter and is the code last
        /// recorded by the TaskListener from InstallCLRAssembly.
        /// </summary>
        public Boolean GetCompletionCode(out int completionCode)
        {
            s_getCompletionCodeTrace.a ("TaskHelper::GetCompletionCode", s_traceLevel, 1, s_traceComponent, 20);

            completionCode = m_taskListener.getCompletionCode ();

            s_getCompletionCodeTrace.a (20, 0);
            return true;
        }

        /// <summary>
        /// Returns the newline-joined messages gathered by the TaskListener of the latest
        /// InstallCLRAssembly call.
        /// </summary>
        public Boolean GetOutputMessages(out string message)
        {
            s_getOutputMessagesTrace.a ("TaskHelper::GetOutputMessages", s_traceLevel, 1, s_traceComponent, 30);

            message = m_taskListener.getOutputMessages ();

            s_getOutputMessagesTrace.a (30, 0);
            return true;
        }

        #endregion deprecated taskhelper interface 2 methods

        #region new taskhelper interface 3 methods

        /// <summary>
        /// The listener is copied into a requestor only when ExecuteTaskAsync starts a task, so
        /// replacing it later does not redirect a task already running.
        /// </summary>
        public Boolean setTaskExecutionListener ([In][MarshalAs(UnmanagedType.Interface)]ITaskExecutionListener listener) 
	{
	    s_setListenerTrace.a ("TaskHelper::setTaskExecutionListener: ", s_traceLevel, 1, s_traceComponent, 40);
	    m_tsListener = listener;
	    s_setListenerTrace.a (40, 0);
	    return true;
	}

	/// <summary>
	/// Returns null if no listener has been set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Interface)]
	public ITaskExecutionListener getTaskExecutionListener ()
	{
	    s_getListenerTrace.a ("TaskHelper::getTaskExecutionListener: ", s_traceLevel, 1, s_traceComponent, 50);
	    s_getListenerTrace.a (50, 0);
	    return m_tsListener;
	}

        /// <summary>
        /// Leaves connXML empty when no connection name matches dsn; the return value is always
        /// true.
        /// </summary>
        public Boolean GetConnXML(String dsn, out string connXML)
        {
	    s_getConnXMLTrace.a ("TaskHelper::GetConnXML: ", s_traceLevel, 1, s_traceComponent, 70);

	    connXML = "";
            (new TaskHelper.FTaskHelper ()).doGetConnXML (dsn,out connXML);

	    s_getConnXMLTrace.a (70, 0);
	    return true;
        }

        /// <summary>
        /// Runs a task and blocks the calling thread until the task reports completion, then
        /// returns its completion code and the messages it produced.
        /// </summary>
        public Boolean ExecuteTask(string connXML,
		                            string taskXML,
					    string taskVersion,
					    string connLabel,
					    string tsTitle,
					    out int taskStatus,
					    out string taskMessages)
        {
            s_executeTaskTrace.a ("TaskHelper::ExecuteTask: ", s_traceLevel, 1, s_traceComponent, 0);
            // Logs the full task XML before any work starts.
            s_executeTaskTrace.c (0, taskXML);

            // The inner block traces and rethrows any exception; the outer finally writes the exit
            // trace on both success and failure.
            try
            {
            try
            {
                taskStatus = 0;
                taskMessages = "";

                Task_Common.TaskServerDataAccess taskDataInst = new Task_Common.TaskServerDataAccess ();

                // Manual-reset and initially unsignalled: once taskCompleted sets it, it stays
                // set, so a completion that arrives before WaitOne is not lost.
                EventWaitHandle handle = new EventWaitHandle (false, EventResetMode.ManualReset);

                m_taskRequestor = new TaskHelper.TaskRequestor_local ();

		// The requestor calls this listener from its completion handler, and that call sets the
		// handle the thread below waits on.
		TaskHelper.EventTaskExecutionListener executionListenerInst = new TaskHelper.EventTaskExecutionListener (handle);

		m_taskRequestor.setTaskExecutionListener (executionListenerInst);

                s_executeTaskTrace.c (0, "TaskHelper::ExecuteTask - Going to call createTaskExecuteScript / ");
		
                // Unlike ExecuteTaskAsync, connXML is passed on without BuildConnectionString, so
                // the caller must supply a connection string the task layer accepts.
                m_taskExecuteScript = taskDataInst.createTaskExecuteScript (taskXML,
		                                                           taskVersion,
                                                                           m_taskRequestor,
							                       IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.TaskManagerInst,
									       connXML,
                                                                           connLabel);
								       
		// A null script means the task could not be built from the XML; the exception goes through
		// the catch below, which traces and rethrows it.
		if (m_taskExecuteScript == null)
		{
		    throw new TaskHelper.TaskExecutionFailedException ();
		}

		m_taskExecuteScript.SetTaskTitle (tsTitle);
                s_executeTaskTrace.c (0, "TaskHelper::ExecuteTask - Going to call RunAsync / ");
                m_taskExecuteScript.RunAsync ();
                s_executeTaskTrace.c (0, "TaskHelper::ExecuteTask - Going to wait for completion / ");
	        // WaitOne has no timeout, so this call returns only after the task reports completion.
	        handle.WaitOne ();
                s_executeTaskTrace.c (0, "TaskHelper::ExecuteTask - Task done / ");

                // The requestor stores the completion code under its lock before notifying the
                // event listener, so the value is already in place when the handle wakes this
                // thread.
                taskStatus = (int)m_taskRequestor.getCompletionCode();
                taskMessages = m_taskRequestor.getOutputMessage();
            }
            catch (Exception e)
            {
                s_executeTaskTrace.a (0, e.ToString (), 0);
                throw e;
            }
            }
            finally
            {
                s_executeTaskTrace.a (70, 0);
            }

            return true;
        }

        /// <summary>
        /// Starts a task without waiting and returns its GUID; progress and completion go to the
        /// client listener, and HasTaskCompleted can be polled.
        /// </summary>
        public Boolean ExecuteTaskAsync (String connectionXML,
	                                      String taskXML,
					      String taskVersion,
					      String connLabel,
					      String tsTitle,
					      out String taskGuid)
	{

	    s_executeTaskAsyncTrace.a ("TaskHelper::ExecuteTaskAsync: ", s_traceLevel, 1, s_traceComponent, 80);

	    taskGuid = "";

	    try
	    {
                Task_Common.TaskServerDataAccess taskDataInst = new Task_Common.TaskServerDataAccess ();

                m_taskRequestor = new TaskHelper.TaskRequestor_local ();

                // The listener may be null, in which case the requestor only records messages and
                // completion for later polling.
                m_taskRequestor.setTaskExecutionListener (m_tsListener);

		// Rewrites connectionXML in place through the ref parameter before the script is created
		// from it.
		MVSDataHelpers.BuildConnectionString (ref connectionXML);
		
                m_taskExecuteScript = taskDataInst.createTaskExecuteScript (taskXML,
		                                                            taskVersion,
                                                                            m_taskRequestor,
							                    IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.TaskManagerInst,
									    connectionXML,
									    connLabel);

		if (m_taskExecuteScript == null)
		{
		    throw new TaskHelper.TaskExecutionFailedException ();
		}

		// The script's connection is opened here only if it is closed, so an already open
		// connection is reused as is.
		if (m_taskExecuteScript.VsConnInst.DbConnectionInst.State == System.Data.ConnectionState.Closed)
		{
		    m_taskExecuteScript.VsConnInst.DbConnectionInst.Open ();
		}

		m_taskExecuteScript.SetTaskTitle (tsTitle);

		// The same GUID goes to the caller and into the requestor, so the client can match
		// listener callbacks to this call.
		taskGuid = m_taskExecuteScript.GetGuid ();
		
		m_taskGuid = taskGuid;
		// Setting the GUID before RunAsync ensures HasTaskCompleted already picks the requestor
		// path if the task finishes at once.
		m_taskRequestor.setGuid(m_taskGuid);

                m_taskExecuteScript.RunAsync ();
	    }
	    catch (Exception e)
	    {
                s_executeTaskAsyncTrace.a (0, e.ToString (), 0);
		throw e;
	    }
	    // Reached only on success; on failure only the error trace above is written before the
	    // rethrow.
	    s_executeTaskAsyncTrace.a (80, 0);
	    return true;
	}

	/// <summary>
	/// Installs a CLR assembly: builds a fresh executor, factory and TaskListener, resolves the
	/// connection, asks the factory for an operation detail, invokes a() on it through its
	/// db2vtask.k view and copies its d, e, a and f fields into classID, pathName,
	/// registrationStatus and errorMessages.
	/// </summary>
	public Boolean InstallCLRAssembly (string connectionXML,
		                            string installXML,
					    string installVersion,
					    string temporaryFolder,
					    out string classID,
					    out string pathName,
					    out int registrationStatus,
					    out string errorMessages)
        {
            s_installTrace.a ("TaskHelper::InstallCLRAssembly: ", s_traceLevel, 1, s_traceComponent, 110);

            try
            {
                classID = "";
                pathName = "";
                registrationStatus = 0;
                errorMessages = "";

                this.m_operationExecutorInst  = db2vtask.c.a(); 

                this.m_operationFactoryInst = new db2vdbtk.k ();

                // A new listener per call means completion state and messages from an earlier
                // install never leak into this one.
                this.m_taskListener = new TaskHelper.TaskListener ();

		MVSDataHelpers.BuildConnectionString (ref connectionXML);

		m_installOperationDetail = m_operationFactoryInst.a(connectionXML,
		                                                    installXML,
								    installVersion,
								    temporaryFolder,
								    (db2vtask.d)this.m_taskListener,
								    this.m_operationExecutorInst);
		// A null detail means the factory could not create the operation;
		// TaskExecutionFailedException is thrown and then traced and rethrown by the catch below.
		if (m_installOperationDetail != null)
		{
		    ((db2vtask.k)m_installOperationDetail).a();

                    classID = m_installOperationDetail.d;
                    pathName = m_installOperationDetail.e;
                    registrationStatus = m_installOperationDetail.a;
		    errorMessages = m_installOperationDetail.f;
		}
		else
		{
                    TaskHelper.TaskExecutionFailedException exception = new TaskHelper.TaskExecutionFailedException ();
		    throw exception;
		}
	    }
	    catch (Exception e)
	    {
                s_installTrace.a (0, e.ToString (), 0);
                throw e;
	    }
            s_installTrace.a (110, 0);
            return true;
        }

	/// <summary>
	/// Checks in a fixed order: a requestor with a non-empty GUID first, then the install listener,
	/// otherwise true. After a synchronous ExecuteTask the requestor's GUID is still empty, so that
	/// task is skipped and the answer comes from m_taskListener or defaults to true; after
	/// ExecuteTaskAsync followed by InstallCLRAssembly, the async task wins.
	/// </summary>
	public Boolean HasTaskCompleted()
	{
	    s_hasCompletedTrace.a ("TaskHelper::HasTaskCompleted", s_traceLevel, 1, s_traceComponent, 120);
	    if (m_taskRequestor != null && m_taskRequestor.m_taskGuid.Length != 0)
	    {
	        s_hasCompletedTrace.a (120, 0);
	        return m_taskRequestor.isTaskCompleted ();
	    }
	    if (m_taskListener != null)
	    {
	        s_hasCompletedTrace.a (120, 0);
	        return m_taskListener.isTaskCompleted ();
	    }

	    s_hasCompletedTrace.a (120, 0);
	    return true;
	}

        #endregion new taskhelper interface 3 methods

        /// <summary>
        /// Runs before any instance member, so every probe and the component name exist before the
        /// first constructor trace call.
        /// </summary>
        static TaskHelper ()
        {
            s_traceComponent = Module.a("",15);
            // Trace level is fixed at 1 for the whole class and its nested classes.
            s_traceLevel = (TraceProbe.a)1;
            s_ctorTrace = new TraceProbe ();
            s_getCompletionCodeTrace = new TraceProbe ();
            s_getOutputMessagesTrace = new TraceProbe ();
            s_setListenerTrace = new TraceProbe ();
            s_getListenerTrace = new TraceProbe ();
            s_getConnXMLTrace = new TraceProbe ();
            s_executeTaskTrace = new TraceProbe ();
            s_executeTaskAsyncTrace = new TraceProbe ();
            s_installTrace = new TraceProbe ();
            s_hasCompletedTrace = new TraceProbe ();
        }

        #endregion public members and methods
	
        #region nested class definitions
        /// <summary>
        /// Not exposed to COM; it exists only so GetConnXML can look up a saved connection by name.
        /// </summary>
        [ComVisible(false)]
        public class FTaskHelper
        {
            public FTaskHelper ()
	    {
	         s_ctorTrace.a ("FTaskHelper::FTaskHelper IN", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 130);
		 s_ctorTrace.a (130, 0);
	    }
	
            /// <summary>
            /// Builds the master model and takes the first saved connection name equal to dsn,
            /// ignoring case under the current culture; List.Find returns null when nothing
            /// matches, so connXML stays empty. dsn must be non-null whenever any connection
            /// exists, because the predicate calls dsn.Equals.
            /// </summary>
            public void doGetConnXML (String dsn, out string connXML)
            {
                s_getConnXMLTrace.a ("TaskHelper::FTaskHelper.doGetConnXML: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 150);
                connXML = "";
                IBM.Data.Tools.VSCache.Model model_local =
                    IBM.Data.Tools.VSCache.Model.createMaster();
                List<String> vsConnNames = model_local.GetAllVSConnectionNames();
                string vsconnName = vsConnNames.Find((String connName) => { return dsn.Equals(connName, StringComparison.CurrentCultureIgnoreCase); });
                if (null != vsconnName)
                {
                    connXML = model_local.GetConnectionInfoString(vsconnName);
                }

                s_getConnXMLTrace.a (150, 0);
                return;
            }

            /// <summary>
            /// These static probes hide the outer class's fields of the same names inside
            /// FTaskHelper.
            /// </summary>
            private static TraceProbe s_ctorTrace = new TraceProbe ();
            private static TraceProbe s_getConnXMLTrace = new TraceProbe ();
        }

        #region deprecated nested classes
        /// <summary>
        /// Receives events from the older task system during InstallCLRAssembly: it joins messages
        /// with newlines, records the completion code and flag, and forwards both to m_tsListeder
        /// when one is set. Every field is read and written under lock(this), because the events
        /// may arrive on another thread than the one polling.
        /// </summary>
        [ComVisible(false)]
        [Obsolete("This uses the old task system and must be replaced.")]
        public class TaskListener : IBM.Data.Tools.db2vtask.d
        {
	   #region private variables 
	   private bool m_completed = false;
	   private Int32 m_completionCode = 0;
	   private String m_outputMsgs = "";
	   private ITaskExecutionListener m_tsListeder;
	   private string m_taskGuid;
	   #endregion
	   
	   /*===================================================
         Constructor
         ==================================================*/
         public TaskListener ()
         {
            // The constructor repeats the field initializers, so a new listener always starts as
            // not completed, code 0, with no messages.
            s_ctorTrace.a ("TaskHelper.TaskListener.TaskListener", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 170);
            this.m_completed = false;
            this.m_completionCode = 0;
            this.m_outputMsgs = "";
            this.m_taskGuid = "";
            s_ctorTrace.a (170, 0);
         }
	   
	   /*===================================================
         Member functions 
         ==================================================*/
	   public void setTaskExecutionListener (ITaskExecutionListener executionListener)
	   {
                s_setListenerTrace.a ("TaskHelper.TaskListener.setTaskExecutionListener", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 180);
                lock (this)
                {
                    m_tsListeder = executionListener;
                }
		s_setListenerTrace.a (180, 0);
	   }

	   public void setGuid (string guid)
	   {
                s_setGuidTrace.a ("TaskHelper::setGuid: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 200);
                lock (this)
                {
                    m_taskGuid = guid;
                }
                s_setGuidTrace.a (200, 0);
	   }

           /// <summary>
           /// Returns a snapshot taken under the lock, so a completion arriving mid-call is seen on
           /// the next poll.
           /// </summary>
           public Boolean isTaskCompleted ()
           {
                s_isCompletedTrace.a ("TaskHelper.TaskListener.isTaskCompleted", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 210);
                Boolean taskCompleted = false;
                lock (this)
                {
                    taskCompleted = m_completed;
                }
                s_isCompletedTrace.a (210, taskCompleted ? 1 : 0);
                return taskCompleted;
           }

           public Int32 getCompletionCode()
           {
                s_completionCodeTrace.a ("TaskHelper.TaskListener.getCompletionCode", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 220);
                Int32 localTaskCompletionCode = 0;
                lock (this)
                {
                    localTaskCompletionCode = this.m_completionCode;
                }
                s_completionCodeTrace.a (220, localTaskCompletionCode);

                return localTaskCompletionCode;
           }

           public String getOutputMessages()
           {
                s_outputMessagesTrace.a ("TaskHelper.TaskListener.getOutputMessages", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 230);
                String localOutputMessages = null;
                lock (this)
                {
                    localOutputMessages = this.m_outputMsgs;
                }
                // The trace reports 1 if messages are non-null, even when they are empty.
                s_outputMessagesTrace.a (230, this.m_outputMsgs == null ? 0 : 1);
                return localOutputMessages;
           }

           #region interface method override
           /// <summary>
           /// Acknowledges this event type by returning true without storing anything.
           /// </summary>
           public override bool a (object tsClass, IBM.Data.Tools.db2vtask.a mce)
           {
                  s_metadataTrace.a ("TaskHelper.TaskListener.onMetadataSent", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 240);
                  s_metadataTrace.a (240, 1);
                  return true;
           }

           /// <summary>
           /// Ignores null or empty messages. Otherwise the text is appended with
           /// Environment.NewLine between entries: "A" then "B" gives "A", then "A" + newline +
           /// "B". The listener is copied inside the lock and called outside it, so a slow callback
           /// does not block readers of the state.
           /// </summary>
           public override bool a (object tsClass, IBM.Data.Tools.db2vtask.b mle)
           {
                s_messageTrace.a ("TaskHelper.TaskListener.onMessageSent", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 250);

                if (mle != null && mle.a != null && mle.a.Length > 0)
                {
                    s_messageTrace.c (215, mle.a);

                    ITaskExecutionListener localTaskExecutionListener = null;
                    lock (this)
                    {
                        if (m_outputMsgs.Length == 0)
                            m_outputMsgs = mle.a;
                        else
                        {
                            m_outputMsgs += Environment.NewLine;
                            m_outputMsgs += mle.a;
                        }
                        localTaskExecutionListener = m_tsListeder;
                    }

                    if (localTaskExecutionListener != null)
                    {
                        // The event source is cast to db2vtask.k, and its j() result is passed to
                        // the client as the task GUID; a source of another type throws
                        // InvalidCastException.
                        IBM.Data.Tools.db2vtask.k myTask = (IBM.Data.Tools.db2vtask.k)tsClass;
                        String localTaskGuid = myTask.j();
                        localTaskExecutionListener.taskMessageAdded (localTaskGuid, mle.a);
                    }
                }
                else
                {
                    s_messageTrace.c (252, Module.a("",548));
                }
                s_messageTrace.a (253, 0);

                return true;
            }

            /// <summary>
            /// Stores the completion code and sets the flag under the lock before notifying the
            /// client, so a client that polls from inside its callback already sees the task as
            /// completed.
            /// </summary>
            public override bool a (object tsClass, IBM.Data.Tools.db2vtask.l tce)
            {
                s_completionTrace.a ("TaskHelper.TaskListener.onTaskCompletionEventSent", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 260);
                try
                {
                    ITaskExecutionListener localTaskExecutionListener = null;
                    lock (this)
                    {
                        m_completionCode = tce.a;
                        m_completed = true;
                        localTaskExecutionListener = m_tsListeder;
                    }

                    if (localTaskExecutionListener != null)
                    {
                        IBM.Data.Tools.db2vtask.k myTask = (IBM.Data.Tools.db2vtask.k)tsClass;
                        String localTaskGuid = myTask.j();
                        localTaskExecutionListener.taskCompleted (localTaskGuid, (Int32)tce.a);
                    }

                    s_completionTrace.a (260, 0);
                    return true;
		}
                catch (Exception e)
                {
                    s_completionTrace.a (0, e.ToString (), 0);
                    throw e;
                }
		finally
		{
                    s_completionTrace.a (260, 0);
                }
            }

            #endregion

            /// <summary>
            /// Static probes that hide the outer class's fields of the same names inside
            /// TaskListener.
            /// </summary>
            private static TraceProbe s_ctorTrace = new TraceProbe ();
            private static TraceProbe s_setListenerTrace = new TraceProbe ();
            private static TraceProbe s_setGuidTrace = new TraceProbe ();
            private static TraceProbe s_isCompletedTrace = new TraceProbe ();
            private static TraceProbe s_completionCodeTrace = new TraceProbe ();
            private static TraceProbe s_outputMessagesTrace = new TraceProbe ();
            private static TraceProbe s_metadataTrace = new TraceProbe ();
            private static TraceProbe s_messageTrace = new TraceProbe ();
            private static TraceProbe s_completionTrace = new TraceProbe ();
        }
        #endregion deprecated nested classes

        /// <summary>
        /// Receives events from the newer task system for ExecuteTask and ExecuteTaskAsync.
        /// HasTaskCompleted reads the public m_taskGuid directly, outside the lock.
        /// </summary>
        [ComVisible(false)]
        public class TaskRequestor_local : Task_Common.TaskRequestorBase
        {
            #region public variables
            public bool m_taskCompleted;
            public Task_Common.TaskCompletionCode m_taskCompletionCode;
            public ITaskExecutionListener m_tsListener;
            /// <summary>
            /// Starts empty so the first message can be appended with += without a null check.
            /// </summary>
            public String m_localOutputMessages = "";	     
            public string m_taskGuid = "";
            #endregion public variables

            public TaskRequestor_local ()
            {
                s_ctorTrace.a ("TaskHelper.TaskRequestor_local::TaskRequestor_local: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 170);
                s_ctorTrace.a (170, 0);
            }

            /// <summary>
            /// Must be called before the task runs; ExecuteTask and ExecuteTaskAsync both do this
            /// right after construction.
            /// </summary>
            public void setTaskExecutionListener (ITaskExecutionListener tsListener)
            {
                s_setListenerTrace.a ("TaskHelper.TaskRequestor_local::setTaskExecutionListener: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 180);
                lock (this)
                {
                    m_tsListener = tsListener;
                }
                s_setListenerTrace.a (180, 0);
            }

            /// <summary>
            /// An empty GUID tells HasTaskCompleted to ignore this requestor, so only
            /// ExecuteTaskAsync calls this.
            /// </summary>
            public void setGuid (string guid)
            {
                s_setGuidTrace.a ("TaskHelper.TaskRequestor_local::setGuid: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 200);
                lock (this)
                {
                    m_taskGuid = guid;
                }
                s_setGuidTrace.a (200, 0);
            }

            public Boolean isTaskCompleted ()
            {
                s_isCompletedTrace.a ("TaskHelper.TaskRequestor_local::isTaskCompleted: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 210);
                Boolean taskCompleted = false;
                lock (this)
                {
                    taskCompleted = m_taskCompleted;
                }
                s_isCompletedTrace.a (210, taskCompleted ? 1 : 0);
                return taskCompleted;
            }

            public Task_Common.TaskCompletionCode getCompletionCode()
            {
                s_completionCodeTrace.a ("TaskHelper.TaskRequestor_local::Task_Common.TaskCompletionCode: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 220);
                Task_Common.TaskCompletionCode completionCode=0;
                lock (this)
                {
                    completionCode = m_taskCompletionCode;
                }
                s_completionCodeTrace.a (220, (int)completionCode);
                return completionCode;
            }

            public String getOutputMessage ()
            {
                s_outputMessageTrace.a ("TaskHelper.TaskRequestor_local::getOutputMessage: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 230);
                String outputMessages = "";
                lock (this)
                {
                    outputMessages = m_localOutputMessages;
                }
                s_outputMessageTrace.a (230, outputMessages == null ? 0 : 1);
                return outputMessages;
            }

            /// <summary>
            /// Result sets are acknowledged by returning true and are not stored or forwarded.
            /// </summary>
            public override bool a(object src, Task_Common.ResultsetEventArgs TRSLArgsInst)
	    {
                s_resultsetTrace.a ("TaskHelper.TaskRequestor_local::MessageSent: resultset sent", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 240);
                s_resultsetTrace.a (240, 0);
                return true;
	    }

            /// <summary>
            /// For a non-empty message, the client listener is notified first and the text is then
            /// appended with no separator, so "A" then "B" gives "AB". If the listener throws, the
            /// exception is traced and rethrown and that message is never appended.
            /// </summary>
            public override bool a(object src, Task_Common.MessageEventArgs TMSLArgsInst)
            {
                s_messageTrace.a ("TaskHelper.TaskRequestor_local::MessageSent: message", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 0);
	        if (TMSLArgsInst != null)
	        {
		    if (TMSLArgsInst.Message != null && TMSLArgsInst.Message.Length > 0)
		    {
		        s_messageTrace.c (0, TMSLArgsInst.Message);

			if (m_tsListener != null)
			{
			    try
			    {
			        // The event source must be a Task_Common.Task; its GetGuid value identifies
			        // the task to the listener.
			        Task_Common.Task myTask = (Task_Common.Task)src;
				String localTaskGuid = myTask.GetGuid();
			        m_tsListener.taskMessageAdded(localTaskGuid, TMSLArgsInst.Message);
			    }
			    catch (Exception e)
			    {
                                s_messageTrace.a (0, e.ToString (), 0);
				throw e;
			    }
			}

			lock (this)
			{
			    m_localOutputMessages += TMSLArgsInst.Message;
			}
		    }
		    else
		    {
                        s_messageTrace.c (0, Module.a("",459));
		    }
		}
		else
		{
                    s_messageTrace.c (0, Module.a("",460));
		}
                s_messageTrace.a (0, 0);
                return true;
            }

            /// <summary>
            /// Code and flag are stored under the lock before the listener is notified. ExecuteTask
            /// depends on this order: its listener sets the wait handle inside that callback, and
            /// the woken thread reads the code right away.
            /// </summary>
            public override bool a(object src, Task_Common.TaskCompletedEventArgs TCELArgsInst)
            {
                s_completionTrace.a ("TaskHelper.TaskRequestor_local::TaskCompletionEventSent: ", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 260);
                try
                {
                    lock (this)
                    {
                        m_taskCompletionCode = TCELArgsInst.CompletionCode;
                        m_taskCompleted = true;
                    }

                    if (m_tsListener != null)
                    {
                        try
                        {
                            Task_Common.Task myTask = (Task_Common.Task)src;
                            String localTaskGuid = myTask.GetGuid();
                            m_tsListener.taskCompleted(localTaskGuid, (Int32)TCELArgsInst.CompletionCode);
                        }
                        catch( Exception e)
                        {
                            s_completionTrace.a (0, e.ToString (), 0);
                            throw e;
                        }
                    }
                }
                finally
                {
                    s_completionTrace.a (260, 0);
                }
                return true;
            }

            private static TraceProbe s_ctorTrace = new TraceProbe ();
            private static TraceProbe s_setListenerTrace = new TraceProbe ();
            private static TraceProbe s_setGuidTrace = new TraceProbe ();
            private static TraceProbe s_isCompletedTrace = new TraceProbe ();
            private static TraceProbe s_completionCodeTrace = new TraceProbe ();
            private static TraceProbe s_outputMessageTrace = new TraceProbe ();
            private static TraceProbe s_resultsetTrace = new TraceProbe ();
            private static TraceProbe s_messageTrace = new TraceProbe ();
            private static TraceProbe s_completionTrace = new TraceProbe ();
        }

        /// <summary>
        /// Turns a task completion into a signal on a wait handle so a thread can block until the
        /// task ends; messages are only traced.
        /// </summary>
        [ComVisible(false)]
	public class EventTaskExecutionListener : ITaskExecutionListener
	{
	    private EventWaitHandle m_handle;
            private int m_status;

	    public EventTaskExecutionListener (EventWaitHandle handle)
	    {
                s_ctorTrace.a ("EventTaskExecutionListener::EventTaskExecutionListener IN", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 0);
                m_handle = handle;
	        s_ctorTrace.a (0, 0);
	    }	

            public void taskMessageAdded (String taskGuid, String taskMessage)
	    {
                s_messageTrace.a ("EventTaskExecutionListener::taskMessageAdded IN", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 0);

                if (taskMessage != null && taskMessage.Length > 0)
                {
                    s_messageTrace.c (0, taskMessage);
                }
                else
                {
                    s_messageTrace.c (0, Module.a("",461));
                }

                s_messageTrace.a (0, 0);
	    }

            /// <summary>
            /// Records the status and sets the handle under the same lock; with a null handle only
            /// a trace line is written and no thread is woken.
            /// </summary>
            public void taskCompleted (String guid, Int32 statusCode)
	    {
                s_completedTrace.a ("EventTaskExecutionListener::taskCompleted IN", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 0);

	        if (m_handle != null)
	        {
		    lock (this)
		    {
                        m_status = statusCode;
                        m_handle.Set ();
		    }
                }
		else
		{
                    s_completedTrace.c (0, Module.a("",463));
		}

                s_completedTrace.a (0, 0);
	    }

	    /// <summary>
	    /// Returns 0 until taskCompleted has stored a status.
	    /// </summary>
	    public Int32 getStatusCode ()
	    {
                s_statusTrace.a ("EventTaskExecutionListener::getStatusCode IN", TaskHelper.s_traceLevel, 1, TaskHelper.s_traceComponent, 0);
		Int32 status = 0;
		lock (this)
		{
		    status = m_status;
		}

                s_statusTrace.a (0, status);
		return status;
	    }

            private static TraceProbe s_ctorTrace = new TraceProbe ();
            private static TraceProbe s_messageTrace = new TraceProbe ();
            private static TraceProbe s_completedTrace = new TraceProbe ();
            private static TraceProbe s_statusTrace = new TraceProbe ();
	} // class EventTaskExecutionListener

	/// <summary>
	/// Thrown when a task script or install operation cannot be created; it carries no message of
	/// its own, and the callers trace it before rethrowing.
	/// </summary>
	class TaskExecutionFailedException : Exception
	{
	    public TaskExecutionFailedException () : base ()
	    {
	    }
	} // class TaskExecutionFailedException

        /// <summary>
        /// Completes connection XML using the data services of the host's service provider.
        /// </summary>
        [ComVisible(false)]
        private class MVSDataHelpers
        {
            private static TraceProbe s_trace;
            private static string s_traceComponent;

            /// <summary>
            /// Fetches the connection manager, provider manager and connection factory by type GUID
            /// and passes them to db2vcnui.MVSDataHelpers.a, which may rewrite the string through
            /// ref. Callers pass connection XML here even though the parameter is named dsn.
            /// </summary>
            public static void BuildConnectionString(ref String dsn)
            {

                s_trace.a ("TaskHelper::BuildConnectionString", TaskHelper.s_traceLevel, 1, s_traceComponent, 0);
                DataExplorerConnectionManager connectionManager = (DataExplorerConnectionManager)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.GetService(typeof(DataExplorerConnectionManager).GUID);
                DataProviderManager providerManager = (DataProviderManager)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.GetService(typeof(DataProviderManager).GUID);
                DataConnectionFactory factory = (DataConnectionFactory)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.GetService(typeof(DataConnectionFactory).GUID);

                IBM.Data.Tools.db2vcnui.MVSDataHelpers.a(connectionManager, providerManager, factory, ref dsn); 

                s_trace.a (0, 0);

	    }

            public MVSDataHelpers ()
            {
            }

            /// <summary>
            /// Gives this helper its own trace component, separate from the one TaskHelper shares
            /// with its other nested classes.
            /// </summary>
            static MVSDataHelpers ()
            {
                s_trace = new TraceProbe ();
                s_traceComponent = Module.a("",381);
            }
        }
        #endregion nested class definitions

    }
}
