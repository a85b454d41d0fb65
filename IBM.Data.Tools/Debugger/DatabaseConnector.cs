/*
 * Opens a DB2 connection on a background thread while the UI thread keeps pumping messages, so a
 * slow connect neither freezes the window nor blocks cancelling. OpenConnection starts the worker,
 * then polls a manual-reset ready event about every 100 ms and checks under syncLock whether
 * Complete has set the state to Stopped. The worker hands any exception back through a shared
 * holder and always sets the event. Only a connection that reached the Open state is stored and
 * announced through openedSignal.
 */
using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger
{
	internal class DatabaseConnector : DebuggerTaskBase
	{

		public override bool IsCompleted()
		{
			return this.state == TaskState.Pending;
		}

		public override bool Complete()
		{
			lock(this.syncLock)
			{
				this.state = TaskState.Stopped;
				this.OnStopped(this, new EventArgs());
			}

			return true;
		}

		protected override void OpenConnection()
		{
			TraceLog trace = new TraceLog("", TraceKinds.TraceCategory.Debugger, 4, "");
			// nothing to dispose for early exit
			DbConnection con = null;
			try
			{
				con = new DB2Connection(this.connectionString);
				ConnectionHolder t = new ConnectionHolder();
				t.Connection2 = con;
				t.readySignal = new EventWaitHandle(false, EventResetMode.ManualReset);
				t.error = null;
				Thread thread = new Thread(new ParameterizedThreadStart(DoTaskImpl));
				thread.IsBackground = true;
				thread.Start(t);
				// UI thread Polling loop
				bool exit = false;
				// Once the worker sets the manual-reset event, the loop ends even if a cancel has
				// arrived. A cancel is acted on only on a later pass while the worker is still
				// busy.
				while (!t.readySignal.WaitOne(0, false))
				{
					if (exit)
					{
						break;
					}
					Application.DoEvents();
					Thread.Sleep(100);
					lock (this.syncLock)
					{
						exit = this.state == TaskState.Stopped;
					}
				}

				if (con.State != System.Data.ConnectionState.Open) 
				{
					if (!exit) 
					{
						trace.Error(0, "connection string = " + con.State, 0);
						if (t.error != null) 
						{
							throw t.error;
						}
						throw new NotConnectedException();
					} 
					else 
					{
						trace.Info(0, "cancelling connection");
						throw new OperationCanceledException();
					}
				} 
				// connection state is open

				this.openedSignal.Set();
			}
			finally
			{
				// Finished is raised on failure too, unless a cancel set Stopped, in which case
				// Complete has already raised Stopped.
				if (this.state != TaskState.Stopped) 
				{
					this.state = TaskState.Finished;
					this.OnFinished(this, new EventArgs());
				}
			}

			trace.Exit(0, con == null ? 0 : 1);

			// Reached only when no exception was thrown, so a failed or cancelled attempt leaves
			// the field unchanged.
			this.connection = con;
		}

		private void DoTaskImpl(object p)
		{
			TraceLog trace = new TraceLog("task image", TraceKinds.TraceCategory.Debugger, 4, "");
			ConnectionHolder t = null;
			try 
			{
				t = (ConnectionHolder) p;
				t.Connection2.Open();
				trace.Info(0, "connection open");
			}
			catch (System.Exception error) 
			{
				// pass exception to main thread
				if (t != null)  t.error = error;

				trace.Error(0, error.ToString(), Marshal.GetHRForException(error));
			} 
			finally 
			{
				if (t != null && t.readySignal != null) t.readySignal.Set();
			}
			trace.Exit(0, 0);
		}

		public DbConnection GetConnection()
		{
			return connection;
		}

		private class ConnectionHolder 
		{
			public ConnectionHolder() {}
			public DbConnection Connection2;
			public EventWaitHandle readySignal;
			public System.Exception error;
		}
	}
}
