/*
 * Keeps one open provider connection built from a connection string whose password is restored,
 * and opens separate connections through a background task on request. The constructor opens the
 * pooled connection, and NewConnection queues a ConnectionTask and pumps UI messages until the
 * task signals. GetCommandBuilder and DetachConnection wrap the pooled connection through
 * AttachConnection. ReturnConnection closes open connections with DebugOn cleared; for a
 * connection in any other state it subscribes to StateChange so it runs again later. Dispose
 * returns the pooled connection and clears both connection fields, so later Dispose calls do
 * nothing.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.InteropServices;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Common;
using System.Threading;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.db2vdbgi;
using IBM.Data.Tools.db2vutlx;
using System.Windows.Forms;
using DebugTaskStatus = IBM.Data.Tools.Debugger.TaskStatus;

namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// connection
    /// </summary>
    [ComVisible(false)]
    public class ConnectionPool : IDisposable
    {
        private const string fileName = "ConnectionPool.cs";
        private const TraceWriter.TraceCategory traceDebugger = TraceWriter.TraceCategory.Debugger;
        /// <summary>
        /// Holds the string after the password is restored, so NewConnection opens with the same
        /// credentials as the pooled connection.
        /// </summary>
        String m_connectionString = null;
        String m_invariantName = null;
        VSConnection m_vsConnection = null;
        /// <summary>
        /// The pooled connection that GetCommandBuilder wraps; it becomes null after Dispose.
        /// </summary>
        DbConnection m_vsDbConnection = null;
       

        /// <summary>
        /// create a connection
        /// <param name="connectionString"> connection used to inital a connection</param>
        /// </summary>
        
        public ConnectionPool(string connectionString, string providerName)
        {
            TraceScope trace = new TraceScope("2155", TraceWriter.TraceCategory.Debugger, 4, LoggingCategory.ConnectionPool);

            // The string is replaced by reference before it is stored, so every later use sees the
            // restored password.
            DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(providerName, ref connectionString);

            m_connectionString = connectionString;
            m_invariantName = providerName;

            VSProviderFactory factory = new VSProviderFactory();
            m_vsConnection = factory.CreateConnection(connectionString, providerName);
            m_vsDbConnection = this.m_vsConnection.DbConnectionInst;

            if (m_vsDbConnection.State != System.Data.ConnectionState.Open)
            {
                // Only Closed or Broken connections are opened here; Executing and Fetching are
                // only traced, and any other state is left alone.
                switch (m_vsDbConnection.State)
                {
                    case System.Data.ConnectionState.Executing:
                    case System.Data.ConnectionState.Fetching:
                        trace.TraceLineEventF(false, 0, "Connection state is " + m_vsDbConnection.State);
                        break;
                    case System.Data.ConnectionState.Closed:
                    case System.Data.ConnectionState.Broken:
                        trace.TraceWithIndentF(0, "open connection");
                        m_vsDbConnection.Open();
                        break;
                    default:
                        break;
                }
            }

            trace.TraceWithOutdentF(0, 0);
        }

        /// <summary>
        /// Dispose clears the fields it checks, so running it here after an explicit Dispose does
        /// nothing.
        /// </summary>
        ~ConnectionPool()
        {
            Dispose();
        }

        /// <summary>
        /// get a new connection, not in the same transaction
        /// </summary>
        /// <returns>a new connection, not in the same transaction</returns>
        public DbConnection NewConnection()
        {
            TraceScope trace = new TraceScope("2145", TraceWriter.TraceCategory.Debugger, 4, LoggingCategory.ConnectionPool);

            DbConnection connection = null;

            //启动新线程去连接数据库
            EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            // The task gets only the connection string and the wait handle, and it sets the handle
            // when it finishes.
            ConnectionTask openConnectionTask = new ConnectionTask(m_connectionString, eventWaitHandle);

            ITaskManager taskManager = DebuggerPackage.s_Instance.GetService<ITaskManager>();
            taskManager.AddTask(openConnectionTask);

            // A manual-reset event stays set once signalled, so polling in 100 ms steps cannot
            // miss it, and DoEvents keeps the UI responsive between waits.
            while (eventWaitHandle.WaitOne(100, true) == false)
            {
                Application.DoEvents();
            }

            // Only a Completed task yields a connection; any other status returns null, so callers
            // must check for null.
            if (openConnectionTask.status == DebugTaskStatus.Completed)
                connection = openConnectionTask.GetOpenConnection();

            // The exit value is 1 when a connection was obtained and 0 otherwise.
            trace.TraceWithOutdentF(0, connection == null ? 0 : 1);

            return (connection);
        }

        /// <summary>
        /// get VSCommandBuilder object
        /// </summary>
        /// <returns>VSCommandBuilder</returns>
        public DebuggerCommandBuilder GetCommandBuilder()
        {
            DebuggerCommandBuilder vsCommandBuilder=null;

            // AttachConnection returns null when wrapping fails, and in that case the builder
            // stays null.
            VSConnection vsConnection = AttachConnection(m_vsDbConnection);

            if (vsConnection != null)
                vsCommandBuilder = vsConnection.GetDebuggerCommandBuilder();

            return vsCommandBuilder;
        }

        /// <summary>
        /// return a connection, roll back all transactions, set the deferred prepare off 
        /// </summary>
        /// <param name="connection"></param>
        public void ReturnConnection(DbConnection connection)
        {
            TraceScope trace = new TraceScope("2156", TraceWriter.TraceCategory.Debugger, 4, LoggingCategory.ConnectionPool);

            // The else below pairs with the state check, so a null connection only reaches the
            // trace exit.
            if (connection != null)
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    ((DB2.DB2Connection)connection).DebugOn = false;
                    //since there are different kind of connections and different kind of 
                    //DbConnection, so we try to closed it only, but do not dispose it.
                    try
                    {
                        // Close failures are traced with their HRESULT and swallowed; the
                        // connection is closed but not disposed.
                        trace.TraceWithIndentF(0, "close connection");
                        connection.Close();
                        trace.TraceWithIndentF(0, "connection closed");
                    }
                    catch (Exception ex)
                    {
                        trace.TraceLineEventF(0, ex.ToString(), Marshal.GetHRForException(ex));
                    }
                }
                else
                {
                    trace.TraceWithIndentF(0, "Connection state is " + connection.State);

                    // A connection that is not Open is not closed now; the handler calls
                    // ReturnConnection again when its state next changes.
                    connection.StateChange += new System.Data.StateChangeEventHandler(connection_StateChange); 
                }

            trace.TraceWithOutdentF(0, 0);
        }

        void connection_StateChange(object sender, System.Data.StateChangeEventArgs e)
        {
            TraceScope trace = new TraceScope("2154", TraceWriter.TraceCategory.Debugger, 2, LoggingCategory.ConnectionPool);

            // Senders that are not a DbConnection are ignored.
            DbConnection connection=sender as DbConnection;
            if (connection != null)
                ReturnConnection(connection);

            trace.TraceWithOutdentF(0, 0);
        }


        /// <summary>
        /// attach a VSConnection
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public VSConnection AttachConnection(DbConnection connection)
        {
            TraceScope trace = new TraceScope("2159", TraceWriter.TraceCategory.Debugger, 2, LoggingCategory.ConnectionPool);

            VSConnection vsConnection = null;
            try
            {
                VSProviderFactory vsFactory = new VSProviderFactory();
                // The provider comes from the invariant name given to the constructor; any
                // exception is traced and the method returns null.
                VSProvider vsProvider = vsFactory.CreateProvider(this.m_invariantName);
                vsConnection = vsProvider.CreateConnection(connection);
            }
            catch (Exception ex)
            {
                trace.TraceLineEventF(0, ex.ToString(), Marshal.GetHRForException(ex));
            }

            trace.TraceWithOutdentF(0, vsConnection == null ? 0 : 1);
            return (vsConnection);
        }//end of AttachConnection


        /// <summary>
        /// Dettach the connection
        /// </summary>
        public void DetachConnection()
        {
            TraceScope trace = new TraceScope("2150", TraceWriter.TraceCategory.Debugger, 2, LoggingCategory.ConnectionPool);

             // Wraps the pooled connection again through AttachConnection, and the resulting
             // VSConnection is not kept.
             AttachConnection(m_vsDbConnection);

             trace.TraceWithOutdentF(0, 0);
        }//end of  DetachConnection


        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            TraceScope trace = new TraceScope("2138", TraceWriter.TraceCategory.Debugger, 2, LoggingCategory.ConnectionPool);

            if (m_vsDbConnection != null)
            {
                // Closing through ReturnConnection clears DebugOn before Close, and the two fields
                // are then nulled.
                ReturnConnection(m_vsDbConnection);
                m_vsDbConnection = null;
                m_vsConnection = null;
            }

            trace.TraceWithOutdentF(0, 0);
        }

    }
}
