/*
 * Waits on an event handle for a debugger task while keeping the Windows Forms message loop
 * running. WaitForCompletion polls the handle every 100 ms. Complete cancels the wait: it sets the
 * state to Stopped, signals the handle and drops it, so the wait ends without a Finished event.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace IBM.Data.Tools.Debugger
{
	public class CompletionWaiter : DebuggerTaskBase
	{
		private EventWaitHandle completionHandle;

		public CompletionWaiter(string p, System.Threading.EventWaitHandle ev)
			: base(p)
		{
			this.completionHandle = ev;
		}

		public override bool IsCompleted()
		{
			if (this.state == TaskState.Pending)
			{
				return this.completionHandle != null;
			}
			else
			{
				return false;
			}
		}

		public override bool Complete()
		{
			this.state = TaskState.Stopped;
			if (this.completionHandle != null) 
			{
				this.completionHandle.Set();
				this.completionHandle = null;
			}
			this.OnStopped(this, new EventArgs());
			return true;
		}

		protected override void WaitForCompletion()
		{
			while (true) 
			{
				if (this.completionHandle == null) 
				{
					break;
				}

				if (this.completionHandle.WaitOne(100, false)) 
				{
					break;
				}
				Application.DoEvents();
				continue;
			}

			// A Stopped state means Complete ended the wait and has already raised Stopped, so
			// Finished is not raised as well.
			if (this.state == TaskState.Stopped) 
			{
				return;
			}

			this.state = TaskState.Finished;
			this.OnFinished(this, new EventArgs());
		}
	}
}
