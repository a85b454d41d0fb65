using System;
using System.Data;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Debugger.Unified
{
  /// <summary>
  /// This pool manages a single connection to database, and provides DebuggerCommandBuilder
  /// objects in a thread safe manner to the rest of the code.
  /// The only databse that is expected to use the pool is DB2 Universal Database. If other
  /// databases are used in coming days. Suitable changes for DebuggerCommandBuilder
  /// may be necessary. Then again the probability of adding new database is low since
  /// this debugging experience was built as proof of concept with limited investment.
  /// </summary>
  [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true),
  System.Runtime.InteropServices.ComVisible(false)]
  public class ConnectionPool : IDisposable
  {
    private const string fileName = "ConnectionPool.cs";
    const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

    private string m_connectionString;
    private string m_invariantName;

    private VSConnection m_vsConnection;
    private System.Data.Common.DbConnection m_vsDbConnection;

    /// <summary>
    /// Constructor. Prepares the pool for a particular database. ConnectionPool provides 
    /// this DBCommandBuilder for further use.
    /// </summary>
    /// 
    public ConnectionPool(String connectionString, String providerName)
    {
      Trace trc = new Trace("ConnectionPool.ConnectionPool", traceDebugger, 4, fileName);

      // The string is stored after this call, so NewConnection opens with the same string as the
      // pooled connection.
      DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(providerName, ref connectionString);

      m_connectionString = connectionString;
      m_invariantName = providerName;
      VSProviderFactory factory = new VSProviderFactory();

      m_vsConnection = factory.CreateConnection(connectionString, providerName);
      m_vsDbConnection = m_vsConnection.DbConnectionInst;
      // Only Closed or Broken connections are opened here; Executing or Fetching asserts, and
      // other states are left as they are.
      if (m_vsDbConnection.State != ConnectionState.Open)
      {
        if ((m_vsDbConnection.State == ConnectionState.Executing) ||
          (m_vsDbConnection.State == ConnectionState.Fetching))
        {
          trc.assert(false, 0, "Unexpected connection state " + m_vsDbConnection.State);
        }
        else if (m_vsDbConnection.State == ConnectionState.Broken ||
          m_vsDbConnection.State == ConnectionState.Closed)
        {
          trc.text(0, "Opening connection");
          m_vsDbConnection.Open();
        }
      }
      trc.exit(0, 0);
    }

    ~ConnectionPool()
    {
      Dispose();
    }

    /// <summary>
    /// Create a new Connection to the database. The connection string given to
    /// constructor is used.
    /// </summary>
    /// 
    public System.Data.Common.DbConnection NewConnection()
    {
      Trace trc = new Trace("ConnectionPool.NewConnection()", traceDebugger, 4, fileName);

      System.Data.Common.DbConnection conn = null;
      // Manual reset keeps the event signalled once set, so the polling loop cannot miss the
      // signal between waits.
      System.Threading.EventWaitHandle waitEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
      NewConnectionTask task = new NewConnectionTask(m_connectionString, waitEvent, m_invariantName);
      ITaskManager taskmanager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
      taskmanager.AddTask(task);

      // Poll and Wait until task is complete. However make sure that
      // UI remains available either using the interval parameter for
      // waitEvent or using this construct.
      while (!waitEvent.WaitOne(100, true))
      {
        // Pumps pending window messages between 100 ms waits, so the UI keeps responding while the
        // task opens the connection elsewhere.
        System.Windows.Forms.Application.DoEvents();
      }
      waitEvent.Close();

      // Only a Completed task yields a connection; any other status returns null, so callers must
      // check for null.
      if (task.status == TaskStatus.Completed)
      {
        conn = task.Connection;
      }

      // Exit value is 1 when a connection was obtained, 0 otherwise.
      trc.exit(0, conn == null ? 0 : 1);
      return conn;
    }

    /// <summary>
    /// Exposes debugger command builder from the pooled connection.
    /// </summary>
    public DebuggerCommandBuilder GetCommandBuilder()
    {
      DebuggerCommandBuilder builder = null;

      // Null when wrapping fails, because AttachConnection traces the exception and returns null.
      VSConnection conn = AttachConnection(m_vsDbConnection);
      if (conn != null)
      {
        builder = conn.GetDebuggerCommandBuilder();
      }

      return builder;
    }

    public void ReturnConnection(System.Data.Common.DbConnection connection)
    {
      Trace trc = new Trace("ConnectionPool.ReturnConnection", traceDebugger, 4, fileName);

      if (connection != null)
      {
        if (connection.State == ConnectionState.Open)
        {

          // Debugging is turned off while the connection is still open, before Close.
          if (connection is IBM.Data.DB2.DB2Connection)
          {
            ((IBM.Data.DB2.DB2Connection)connection).DebugOn = false;
          }

          if (connection is IBM.Data.Informix.IfxConnection)
          {
            ((IBM.Data.Informix.IfxConnection)connection).DebugOn = false;
          }

          // Close failures are traced and swallowed, so returning a connection does not throw from
          // Close.
          try
          {
            trc.text(0, "Closing connection");
            connection.Close();
            trc.text(0, "Connection closed");
          }
          catch (Exception e)
          {
            trc.error(0, e.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(e));
          }
        }
        else
        {
          trc.text(0, "Connection cannot be closed because it is in state " + connection.State);
          // A connection that is not Open is not closed now; unless it is already Closed,
          // ReturnConnection runs again on its next state change.
          connection.StateChange -= new StateChangeEventHandler(connection_StateChange);
          if (connection.State != ConnectionState.Closed)
          {
            connection.StateChange += new StateChangeEventHandler(connection_StateChange);
          }
        }
      }

      trc.exit(0, 0);
    }

    void connection_StateChange(object sender, StateChangeEventArgs e)
    {
      Trace trc = new Trace("ConnectionPool.connection_StateChange(object, StateChangeEventArgs)", traceDebugger, 2, fileName);

      // Senders that are not a DbConnection are ignored.
      System.Data.Common.DbConnection connection = sender as System.Data.Common.DbConnection;
      if (connection != null)
      {
        connection.StateChange -= new StateChangeEventHandler(connection_StateChange);
        ReturnConnection(connection);
      }

      trc.exit(0, 0);
    }

    public VSConnection AttachConnection(System.Data.Common.DbConnection connection)
    {
      Trace trc = new Trace("ConnectionPool.AttachConnection(DbConnection)", traceDebugger, 2, fileName);
      VSConnection newConnection = null;

      try
      {
        VSProviderFactory providerFactory = new VSProviderFactory();
        VSProvider provider = providerFactory.CreateProvider(m_invariantName);
        newConnection = provider.CreateConnection(connection);
      }
      catch (Exception e)
      {
        trc.error(0, e.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(e));
      }

      trc.exit(0, newConnection == null ? 0 : 1);

      return newConnection;
    }

    public void DetachConnection()
    {
      Trace trc = new Trace("ConnectionPool.DetachConnection()", traceDebugger, 2, fileName);

      AttachConnection(m_vsDbConnection);

      trc.exit(0, 0);
    }

    #region IDisposable Members

    public void Dispose()
    {
      Trace trc = new Trace("ConnectionPool.Dispose()", traceDebugger, 2, fileName);

      // Fields are nulled after closing, so a later call, such as from the finalizer, does
      // nothing.
      if (m_vsDbConnection != null)
      {
        // Closing through ReturnConnection turns debugging off first.
        ReturnConnection(m_vsDbConnection);

        m_vsDbConnection = null;
        m_vsConnection = null;
      }

      trc.exit(0, 0);
    }

    #endregion
  }
}
