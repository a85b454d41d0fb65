/*
 * Runs queued tasks one at a time and shows the current one in a tool window pane. AddTask
 * enqueues under the queue's SyncRoot lock and calls Run, which starts the next task only when
 * isBusy reports nothing running, and subscribes to that task's started, completed and cancelled
 * events. Those events refresh the panel text and then call Run again, so the queue drains through
 * the event chain. The panel's StatusChanged event, raised by its cancel button, is routed to
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Debugger {
  [Guid("baae22a2-d264-42b0-b87d-dfa986679182")]
  [ComVisible(false)]
  public class DebuggerTaskStatusWindowPane : Microsoft.VisualStudio.Shell.ToolWindowPane, ITaskManager {
    private TaskStatusPanel _paneWindow;
    private ITask CurrentTask;
    private Queue<ITask> _taskQueue = new Queue<ITask>();

    public DebuggerTaskStatusWindowPane() : base(null) {
      _paneWindow = new TaskStatusPanel();
    }

    override public System.Windows.Forms.IWin32Window Window {
      get { return _paneWindow; }
    }

    public override void OnToolWindowCreated() {
      base.OnToolWindowCreated();

      this.Caption = ResourceIDs.DebuggerTaskStatusTitle;
    }

    /// <summary>
    /// An IExecutable current task never counts as busy, so the next task can follow it at once;
    /// any other task counts as busy only while its status is Running.
    /// </summary>
    public bool isBusy() {
      if (this.CurrentTask == null) { return false; }
      if (this.CurrentTask is IExecutable) { return false; }
      if (this.CurrentTask.status == TaskStatus.Running) { return true; }
      return false;
    }

    public bool AddTask(ITask task) {
      bool success = false;
      lock (((System.Collections.ICollection)_taskQueue).SyncRoot) {
        _taskQueue.Enqueue(task);
        success = true;
      }
      Run();
      return success;
    }

    private void Run() {
      if (!isBusy()) {
        lock (((System.Collections.ICollection)_taskQueue).SyncRoot) {
          if (_taskQueue.Count > 0) {
            // With no current task, or one that is not IExecutable, the next queued task simply
            // replaces it.
            if (CurrentTask == null || !(this.CurrentTask is IExecutable)) {
              this.CurrentTask = _taskQueue.Dequeue();
            } else {
              // Each IExecutable current task is executed synchronously and replaced by the next
              // queued task; the loop stops at the first task that is not IExecutable or when the
              // queue empties.
              while (this.CurrentTask is IExecutable && _taskQueue.Count > 0) {
                ((IExecutable)this.CurrentTask).Execute();
                CurrentTask = null;
                CurrentTask = _taskQueue.Dequeue();
              }
            }
            if (CurrentTask != null) {
              CurrentTask.cancelled += new EventHandler(CurrentTask_Cancelled);
              CurrentTask.completed += new EventHandler(CurrentTask_Completed);
              CurrentTask.started += new EventHandler(CurrentTask_Started);
              CurrentTask.Run();
            }
          }
        }
        // The window is shown and refreshed even when nothing was dequeued.
        ShowToolWindow();
        UpdateTaskStatus();
      }
    }

    private void ShowToolWindow() {
      DebuggerPackage.s_Instance.ShowDebuggerTaskStatus();
    }

    private void UpdateTaskStatus() {
      if (_paneWindow != null) {
        if (this.CurrentTask != null) {
          _paneWindow.Description = this.CurrentTask.description + ": " + this.CurrentTask.status.Label();
          _paneWindow.CancelEnabled = this.CurrentTask.IsCancelEnabled();
          _paneWindow.StatusChanged += new EventHandler(_paneWindow_CancelRequested);
        } else {
          _paneWindow.Description = ResourceIDs.TaskStatusNoTaskDescription;
        }
      }
    }

    void _paneWindow_CancelRequested(object sender, EventArgs e) {
      if(cancel()) _paneWindow.CancelEnabled = false;
    }

    /// <summary>
    /// Returns false when there is no current task or its cancel is disabled; otherwise returns the
    /// result of the task's TryStart.
    /// </summary>
    public bool cancel() {
      bool result = false;
      if(this.CurrentTask != null && CurrentTask.IsCancelEnabled()) {
        result = CurrentTask.TryStart();
      }
      return result;
    }

    void CurrentTask_Started(object sender, EventArgs eventArgs) {
      UpdateTaskStatus();
    }

    void CurrentTask_Completed(object sender, EventArgs e) {
      UpdateTaskStatus();
      // Completion from an IExecutable sender does not call Run again.
      if (!(sender is IExecutable)) Run();
    }

    void CurrentTask_Cancelled(object sender, EventArgs e) {
      UpdateTaskStatus();
      Run();
    }
  }
}
