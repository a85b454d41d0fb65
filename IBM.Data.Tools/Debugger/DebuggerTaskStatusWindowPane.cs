using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Debugger;

using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.Debugger
{
	/// <summary>
	/// A tool window pane that shows the status of debugger tasks
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false ), System.Reflection.Obfuscation( Feature = "renaming", Exclude = true, ApplyToMembers = false )]
	[Guid( "5b1b123f-77ad-4e7c-8a05-fbb9905c421e" )]
	public class DebuggerTaskStatusWindowPane : ToolWindowPane, ITaskManager
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DebuggerTaskStatusWindowPane()
			: base(null)
		{
			m_control = new DebuggerTaskStatusWindowControl();
		} // constructor

		/// <summary>
		/// Gets the window object
		/// </summary>
		override public IWin32Window Window { get { return m_control; } } // widget

		/// <summary>
		/// When tool window is created
		/// </summary>
		public override void OnToolWindowCreated()
		{
			base.OnToolWindowCreated();

			// Set the window title.
			base.Caption = (string)ResourceIDs.DebuggerTaskStatusTitle;
		} // OnToolWindowCreated

#region ITaskManager Members

		/// <summary>
		/// see if any tasks are running
		/// </summary>
		public bool isBusy()
		{
			// A label task that is still running does not count as busy, so the next queued task
			// may replace it.
			return (m_currentTask != null && m_currentTask.status == TaskStatus.Running && !(m_currentTask is ILabelTask));
		}

		/// <summary>
		/// Add a task
		/// </summary>
		/// <param name="task">task to add</param>
		/// <returns>true if added</returns>
		public bool AddTask(ITask task)
		{
			bool added = false;
			
			// The queue is locked through its SyncRoot because AddTask and CheckForNextTask can
			// run on different threads.
			lock (((System.Collections.ICollection)m_tasks).SyncRoot)
			{
				m_tasks.Enqueue(task);
				added = true;
			}
		
			// The task is started here only if nothing non-label is running. Otherwise it waits
			// until the current task completes or is cancelled.
			CheckForNextTask();
			
			return added;
		}

		/// <summary>
		/// Check for the next task to start
		/// </summary>
		private void CheckForNextTask()
		{
			if ( !isBusy() )
			{
				lock (((System.Collections.ICollection)m_tasks).SyncRoot)
				{
					if (m_tasks.Count > 0 && !isBusy())
					{
						if (m_currentTask != null && m_currentTask is ILabelTask)
						{
							// Each running label task is completed and replaced in turn while
							// tasks remain, so a chain of label tasks is drained until a non-label
							// task, or the last label task, becomes current.
							while(m_currentTask != null && m_currentTask is ILabelTask &&  m_tasks.Count > 0)
							{
                                ((ILabelTask)m_currentTask).complete();
								m_currentTask = null;
								m_currentTask = m_tasks.Dequeue();

							}
						}
						else
						{
							m_currentTask = m_tasks.Dequeue();
						}
				
						// Dequeue can return a null entry if null was enqueued, so the check is
						// needed before subscribing.
						if (m_currentTask != null)
						{
							// Handlers are attached to each task as it becomes current. The
							// completed and cancelled handlers drive the queue forward.
							m_currentTask.cancelled += new EventHandler(m_currentTask_cancelled);
							m_currentTask.completed += new EventHandler(m_currentTask_completed);
							m_currentTask.started += new EventHandler(m_currentTask_started);
							m_currentTask.start();
						}
					}
				}
				
				// The window is shown and refreshed even when the queue is empty, so it reports
				// the idle state.
				ShowTaskStatusWindow();
				UpdateTaskStatusWindow();
			}
		}
        /// <summary>
        /// Shows the task status window.
        /// </summary>
		private void ShowTaskStatusWindow()
		{
			DebuggerPackage.s_Instance.ShowDebuggerTaskStatus();
		}
        /// <summary>
        /// Updates the task status window.
        /// </summary>
		private void UpdateTaskStatusWindow()
		{
			if (m_control != null)
			{
				if ( m_currentTask == null )
				{
                    m_control.TaskDescription = (string)ResourceIDs.TaskStatusNoTaskDescription;
				}
				else
				{
					// For example, a task "Run" with status "Running" shows "Run: Running".
					m_control.TaskDescription = m_currentTask.description + ": " + m_currentTask.status.description;
                    m_control.CanCancel = m_currentTask.canCancel();
					// The handler is removed before it is added again, so one click raises a
					// single cancel.
					m_control.Cancelled -= new EventHandler(m_control_Cancelled);
					m_control.Cancelled += new EventHandler(m_control_Cancelled);
				}
			}
		}

		void m_control_Cancelled(object sender, EventArgs e)
		{
			if (cancel())
			{
				// The button is disabled only when the task accepted the cancel.
				m_control.CanCancel = false;
			}
		}

		/// <summary>
		/// cancel the current task
		/// </summary>
		/// <returns>true if successful</returns>
		public bool cancel()
		{
			bool cancelled = false;

			if (m_currentTask != null)
			{
				if ( m_currentTask.canCancel() )
				{
					cancelled = m_currentTask.cancel();
				}
			}

			return cancelled;
		}

		/// <summary>
		/// Current task started
		/// </summary>
		private void m_currentTask_started(object sender, EventArgs e)
		{
			UpdateTaskStatusWindow();
		}

		/// <summary>
		/// Current task completed
		/// </summary>
		private void m_currentTask_completed(object sender, EventArgs e)
		{
            UpdateTaskStatusWindow();

			// A completed label task does not start the next one. Label tasks are replaced when a
			// new task is queued instead.
			if (!(sender is ILabelTask))
			{
				CheckForNextTask();
			}
		}

		/// <summary>
		/// Current task cancelled
		/// </summary>
		private void m_currentTask_cancelled(object sender, EventArgs e)
		{
            UpdateTaskStatusWindow();

			// A cancelled task, label or not, always lets the next queued task start.
			CheckForNextTask();
		}

		#endregion ITaskManager Members

		private DebuggerTaskStatusWindowControl m_control;
		private ITask m_currentTask;
		private Queue<ITask> m_tasks = new Queue<ITask>();

	} // DebuggerTaskStatusWindowPane
	
	
} // IBM.Data.Tools.Debugger
