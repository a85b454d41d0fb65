/*
 * Opens a DB2 or Informix connection on a background thread while the calling thread keeps pumping
 * Windows messages and checks for cancellation every 100 ms. run() and OpenConnection share one
 * ConnectionConfig that carries the connection, a manual-reset event, any exception from Open, and
 * two flags. Those flags, read and written under lock(conf), decide which thread closes the event
 * and whether the worker disposes a connection that finishes opening after the task was cancelled.
 * The caller's completion event is set only on a successful open, and Connection is filled in only
 * when run() returns normally.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Debugger;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Debugger
{
  internal class NewConnectionTask : Task
  {
    private const string fileName = "NewConnectionTask.cs";
    private static CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

    private string m_invariantName;
    private string m_connectionString;
    private DbConnection m_connection;
    /// <summary>
    /// Owned by the caller; set only when the connection reaches the Open state, never on failure
    /// or cancellation.
    /// </summary>
    private EventWaitHandle m_completedEvent;

    /// <summary>
    /// Leaves m_invariantName null, which run() treats as a request for a DB2 connection.
    /// </summary>
    public NewConnectionTask(string connectionString,
                             EventWaitHandle completedEvent)
      : base(ResourceIDs.OpeningConnectionMessage)
    {
      this.m_connectionString = connectionString;
      this.m_completedEvent   = completedEvent;
    }

    public NewConnectionTask(string connectionString,
                             EventWaitHandle completedEvent,
                             string invariantName)
      : base(ResourceIDs.OpeningConnectionMessage)
    {
      this.m_connectionString = connectionString;
      this.m_completedEvent   = completedEvent;
      this.m_invariantName    = invariantName;
    }
    public override bool canCancel()
    {
      // Cancellation is offered only while the task is Running.
      return m_status == TaskStatus.Running;
    }
    /// <summary>
    /// Status is written under m_lock because run()'s polling loop reads it under the same lock;
    /// returns true whatever the previous status was.
    /// </summary>
    public override bool cancel()
    {
      lock (this.m_lock)
      {
        m_status = TaskStatus.Cancelled;
        OnCancelled(this, new EventArgs());
      }
      
      return true;
    }
    protected override void run()
    {
      Trace tr = new Trace("NewConnectionTask.NewConnection()", traceDebugger, 4, fileName);
      DbConnection conn = null;

      try
      {
        // get a connection for the requested provider
        if (m_invariantName == null || m_invariantName.Equals("IBM.Data.Informix") == false)
           conn = new IBM.Data.DB2.DB2Connection(m_connectionString);
        else
           conn = new IBM.Data.Informix.IfxConnection(m_connectionString);

        ConnectionConfig conf = new ConnectionConfig();
        conf.connection = conn;
        // Manual reset so that, once set, the event stays signalled for every later WaitOne(0)
        // check on both threads.
        conf.connectionOpenEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        conf.e = null;

        // Open runs on its own thread so this thread stays free to pump messages and notice
        // cancellation while Open blocks.
        Thread t = new Thread(new ParameterizedThreadStart(OpenConnection));
        t.IsBackground = true;    // don't prevent app from closing when this thread is still alive
        t.Start(conf);

        // while we wait for the connection to open, we need to periodically call
        // Application.DoEvents() because some ADO.NET providers call Windows API 
        // methods that use the Windows message pump...
        bool cancelled = false;
        // WaitOne(0) polls without blocking; an open that takes about one second passes through
        // this loop roughly ten times.
        while (conf.connectionOpenEvent.WaitOne(0, false) == false && cancelled == false)
        {
          Application.DoEvents();
          Thread.Sleep(100);
          lock (this.m_lock)
          {
            cancelled = this.m_status == TaskStatus.Cancelled;
          }
        }

        // whichever side finishes with the event last releases it
        lock (conf)
        {
          // Under lock(conf) exactly one side closes the event: if the worker has already set it,
          // it is closed here, otherwise it is marked abandoned and the worker closes it after
          // setting it.
          if (conf.connectionOpenEvent.WaitOne(0, false))
            conf.connectionOpenEvent.Close();
          else
            conf.abandoned = true;
        }

        if (conn.State == ConnectionState.Open)
        {
          // notify task complete
          this.m_completedEvent.Set();
        }
        else
        {
          if (cancelled)
          {
            tr.text(0, "New connection task was cancelled");
            lock (conf)
            {
              // Set under the same lock the worker takes, so if Open completes later the worker
              // disposes the connection itself.
              conf.discard = true;
              if (conn.State == ConnectionState.Open)
                conn.Dispose();
            }
            throw new OperationCanceledException();
          }

          tr.error(0, "Connection failure.  Connection state: " + conn.State, 0);
          // The exception the worker caught from Open is rethrown here; if Open raised nothing but
          // the state is not Open, a NoConnectionAvailableException is thrown instead.
          if (conf.e != null)
            throw conf.e;
          else
            throw new NoConnectionAvailableException();
        }
      }
      finally // always try to set state completed...
      {
        // Success and failure both end as Completed and raise OnCompleted; a cancelled task keeps
        // its Cancelled status, and its only event is the OnCancelled raised by cancel().
        if (this.m_status != TaskStatus.Cancelled)
        {
          this.m_status = TaskStatus.Completed;
          OnCompleted(this, new EventArgs());
        }
      }

      tr.exit(0, (conn == null) ? 0 : 1);
      // Reached only when no exception was thrown, so after a failure or cancellation Connection
      // stays null.
      this.m_connection = conn;

    } //  run()

    /// <summary>
    /// Shared by run() and OpenConnection; abandoned and discard are only touched inside
    /// lock(conf).
    /// </summary>
    private class ConnectionConfig
    {
      public System.Data.Common.DbConnection connection;
      public System.Threading.EventWaitHandle connectionOpenEvent;
      public Exception e;
      public bool abandoned;
      public bool discard;
    }

    /// <summary>
    /// Any exception from Open is stored in conf.e instead of leaving the thread, so run() can
    /// rethrow it on the calling thread.
    /// </summary>
    private void OpenConnection(object ConnectionConfig)
    {
      Trace tr = new Trace("NewConnectionTask.OpenConnection(object)", traceDebugger, 4, fileName);
      ConnectionConfig conf = null;

      try
      {
        tr.text(0, "Opening connection");
        conf = (ConnectionConfig)ConnectionConfig;
        conf.connection.Open();
        tr.text(0, "Connection opened successfully");
      }
      catch (Exception e)
      {

        if (conf != null)
        {
          conf.e = e;
        }
        
        // The trace entry records the HRESULT mapped from the exception as well as its text.
        tr.error(0, e.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(e));
      }
      finally
      {
        if (conf != null)
        {
          if (conf.connectionOpenEvent != null)
          {
            // Setting the event, disposing a discarded connection and closing an abandoned event
            // happen under one lock, so run()'s check-then-flag step cannot fall between them.
            lock (conf)
            {
              conf.connectionOpenEvent.Set();
              if (conf.discard)
                conf.connection.Dispose();
              if (conf.abandoned)
                conf.connectionOpenEvent.Close();
            }
          }
        }
      }

      tr.exit(0, 0);
    }

    public DbConnection Connection { get { return m_connection; } }

    /// <summary>
    /// Guards m_status between cancel() and run()'s polling loop; its field initializer runs before
    /// either constructor body.
    /// </summary>
    private object m_lock = new object();

  } //  class NewConnectionTask
}
