/*
 * Relays the first task completion to a CompletionSink: it passes the completion code, then starts
 * the sink, and Detach can cut that link beforehand.
 */
using IBM.Data.Tools.Task.Common;

namespace IBM.Data.Tools.Debugger
{
	partial class CompletionListener : TaskListener
	{
		private object _lock = new object();
		private bool _handled;
		public  CompletionListener(CompletionSink launcher)
		{
			_launcher = launcher;
		}

		public override bool TaskCompleted(object sender, TaskCompletedEventArgs args)
		{
			CompletionSink launcher=null;
			bool flag=false;
			// Reading the sink and claiming the flag under one lock lets only one caller see
			// false.
			lock(_lock)
			{
				launcher = _launcher;
				flag = _handled;
				if( this._handled == false) this._handled=true;
			}
			if(launcher!=null && flag==false)
			{
				launcher.SchemaArchiveResultsAvailable(args.CompletionCode);
				launcher.Start();
			}
			return base.TaskCompleted(sender, args);
		}
		public void Detach()
		{
			lock(_lock)
			{
				this._launcher = null;
			}
		}
	}
}
