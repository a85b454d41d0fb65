/*
 * Base for tasks that carry a name, a TaskStatus and three handler lists for started, progress and
 * finished notifications. Execute marks the task Running, raises started, then calls Initialize,
 * while subclasses supply TryStart and report later stages through OnProgress and OnFinished.
 * Handler registration is synchronized on the instance, and the explicit ITask members forward to
 * the public ones.
 */
using IBM.Data.Tools.Task.Common;

namespace IBM.Data.Tools.Debugger
{
    public
    abstract partial class TaskBase : ITask
    {
      public abstract bool TryStart();
      public TaskBase(string s)
      {
	name = s;
      }

      /// <summary>
      /// Combined delegates that stay null until a handler is added, which is why every raise
      /// checks for null first.
      /// </summary>
      private System.EventHandler _taskStarted,
	_taskProgress,
	_taskFinished;

      protected string name;

      [System.Runtime.CompilerServices.SpecialName]
      public string Name
      {
	get
	{
	  return name;
	}
      }

      /// <summary>
      /// Execute sets this to Running; subclasses can change it because the field is protected.
      /// </summary>
      protected TaskStatus state = TaskStatus.Pending;
      /// <summary>
      /// Returns true in every case; started handlers run before Initialize, so they already see
      /// Running but not the initialized task.
      /// </summary>
      public bool Execute()
      {
	state = TaskStatus.Running;

	if (_taskStarted != null)
	  _taskStarted(this, new System.EventArgs());
	Initialize();

	return true;
      }

      [System.Runtime.CompilerServices.SpecialName]
      public TaskStatus TaskState
      {
	get
	{
	  return state;
	}
      }

      /// <summary>
      /// Synchronized locks the instance for the call, so concurrent += and -= on the same delegate
      /// field do not lose a handler.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(
	      System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      [System.Runtime.CompilerServices.SpecialName]
      public void AddStartedHandler(System.EventHandler value)
      {
	_taskStarted += value;
      }

      /// <summary>
      /// Routing the interface call through the public method keeps it under the same instance
      /// lock.
      /// </summary>
      void ITask.AddStartedHandler(System.EventHandler value)
      {
	AddStartedHandler(value);
      }

      [System.Runtime.CompilerServices.MethodImpl(
	      System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      [System.Runtime.CompilerServices.SpecialName]
      public void RemoveStartedHandler(System.EventHandler value)
      {
	_taskStarted -= value;
      }

      void ITask.RemoveStartedHandler(System.EventHandler value)
      {
	RemoveStartedHandler(value);
      }

      [System.Runtime.CompilerServices.MethodImpl(
	      System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      [System.Runtime.CompilerServices.SpecialName]
      public void AddProgressHandler(System.EventHandler value)
      {
	_taskProgress += value;
      }

      [System.Runtime.CompilerServices.MethodImpl(
	      System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      [System.Runtime.CompilerServices.SpecialName]
      public void RemoveProgressHandler(System.EventHandler value)
      {
	_taskProgress -= value;
      }

      void ITask.RemoveProgressHandler(System.EventHandler value)
      {
	RemoveProgressHandler(value);
      }

      [System.Runtime.CompilerServices.MethodImpl(
	      System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      [System.Runtime.CompilerServices.SpecialName]
      public void AddFinishedHandler(System.EventHandler value)
      {
	_taskFinished += value;
      }

      void ITask.AddFinishedHandler(System.EventHandler value)
      {
	AddFinishedHandler(value);
      }

      [System.Runtime.CompilerServices.MethodImpl(
	      System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      [System.Runtime.CompilerServices.SpecialName]
      public void RemoveFinishedHandler(System.EventHandler value)
      {
	_taskFinished -= value;
      }

      /// <summary>
      /// Passes the caller's sender and args through unchanged and does nothing when no handler is
      /// registered.
      /// </summary>
      protected void OnStarted(object o, System.EventArgs e)
      {
	if (_taskStarted != null) _taskStarted(o, e);
      }

      protected void OnProgress(object o, System.EventArgs e)
      {
	if (_taskProgress != null) _taskProgress(o, e);
      }

      protected void OnFinished(object o, System.EventArgs e)
      {
	if (_taskFinished != null) _taskFinished(o, e);
      }

    }
}
