using System;
using IBM.Data.Tools.Task.Common;

namespace IBM.Data.Tools.Debugger
{
	/// <summary>
	/// Performs actual work for asynchronous SQL RTNs debugging entry
	/// </summary>
	internal class TaskWrapper : IBM.Data.Tools.Debugger.DebuggerTaskBase
	{
		public TaskWrapper( string A_0, IBM.Data.Tools.Task.Common.Task A_1 ) : base( A_0 ) { fe = A_1; } 

		/// <summary>
		/// Has this entry finished its work?
		/// </summary>
		/// <returns>True if the entry is complete</returns>
		override public bool IsComplete() { return fc == IBM.Data.Tools.Debugger.TaskState.jh; } 

		/// <summary>
		/// Do stop debugging
		/// </summary>
		/// <returns>True</returns>
		override public bool Stop()
		{
			fc = IBM.Data.Tools.Debugger.TaskState.d;

			// fd is only assigned in Start, so calling Stop before Start skips the listener call
			// and only changes the state.
			if( fd != null )
				fd.a();
			// Always returns true, even when the job was never started.
			return( true );
		}

		/// <summary>
		/// Performs actual debugging entry and however doesn't wait for 
		/// its completion: as soon as the process is started, returns a control
		/// </summary>
		override protected void Start()
		{
			fd = new RunnerListener( this );
			// The listener is attached before RunAsync so that a job which finishes quickly still
			// reaches it.
			fe.AddListener( fd );
			fe.RunAsync();
		}

		/// <summary>
		/// This is called back as soon as background debugging has finished
		/// </summary>
		internal void RaiseCompleted()
		{
			// The state is updated before the event is raised, so handlers read the new state.
			fc = IBM.Data.Tools.Debugger.TaskState.c;
			this.d( this, System.EventArgs.Empty );
		}

		/// <summary>
		/// Gets the result from debugging thread to the properties interface
		/// </summary>
		internal IBM.Data.Tools.Task.Common.TaskCompletionCode CompletionCode() { return ff; } 

		/// <summary>
		/// Sets the result from debugging thread to the properties interface
		/// </summary>
		/// <param name="A_0">Debugging exit code</param>
		internal void CompletionCode( IBM.Data.Tools.Task.Common.TaskCompletionCode A_0 ) { ff = A_0; } 
	}
}
