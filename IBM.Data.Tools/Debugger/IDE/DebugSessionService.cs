using System;
using System.Threading;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Debugger.IDE
{
  /// <summary>
  /// Process-wide singleton that owns one background thread, which waits for the DB2 client to
  /// report incoming debug connections.
  /// </summary>
  [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true), System.Runtime.InteropServices.ComVisible(false)]
  public class DebugSessionService
  {
    /// <summary>
    /// Because the .ctor for DebugSessionService is private, this is the only way to obtain
    /// the singleton instance.
    /// </summary>
    public static DebugSessionService getService()
    {
      Trace wT = new Trace("DebugSessionService.GetService()",
                           CTrace.traceComponents.Debugger,
                           2,
                           fileName);

      DebugSessionService service = null;
      bool newService = false;
      // The lock ensures that concurrent first callers still share a single instance.
      lock (s_instanceLock)
      {
        if (s_instance == null)
        {
          s_instance = new DebugSessionService();
          newService = true;
        }
        service = s_instance;
      }
      // The exit code is 0 when this call created the instance and 1 when an existing one was
      // returned.
      wT.exit(0, newService ? 0 : 1);
      return service;
    }

    /// <summary>
    /// Start the listener thread after the debug info sting has been set.
    /// Note that ConnectionListener must have been set before calling this method.
    /// </summary>
    private void start()
    {
      Trace wT = new Trace("DebugSessionService.start()", CTrace.traceComponents.Debugger,
                          3, fileName);

      try
      {
        bool needStart;
        // Holding the lock here ensures at most one listener thread is running. The thread clears
        // the field itself when it stops.
        lock (m_lock)
        {
          if (m_connectionListenerThread == null)
          {
            m_connectionListenerThread = new Thread(new ThreadStart(RunConnectionThread));
            // The thread is marked as a background thread, so it does not keep the process alive
            // on shutdown.
            m_connectionListenerThread.IsBackground = true;
            m_connectionListenerThread.Start();
            needStart = true;
          }
          else
          {
            needStart = false;
          }
        }
        if (!needStart)
        {
          wT.text(0, "Connection listener thread is already running");
        }
      }
      catch (Exception ex)
      {
        wT.error(0, ex.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(ex));
        throw ex;
      }
      finally
      {
        wT.exit(0, 0);
      }
    }

    public string DebugInfoString
    {
      set
      {
        Trace wT = new Trace("DebugSessionService.DebugInfoString set",
                           CTrace.traceComponents.Debugger,
                           2,
                           fileName);

        wT.text(0, value);

        // By calling this before we set the debug info, we guarantee that
        // the DB2ConnPool static constructor has run, which in turn helps
        // guarantee that the debug info has been initialized.
        new DB2ConnPool();

        // We will never want a command to timeout, as that would result in an
        // SQL0952 if the debugger was being used.  Debugger sessions could
        // potentially be very long running.
        int returnCode = SetDebugInfoAndCommandTimeout(value, System.Int32.MaxValue);

        // Remote debugger timeouts can sometimes result in the debug info being set
        // but not retrieved, so we need to check and set failure conditions
        // here.
        if (returnCode != 0)
        {
          wT.text(0, "SetDebugInfoAndCommandTimeout returned " + returnCode);
          throw new EnablingExternalDebuggingFailedException();
        }
        wT.exit(0, 0);
      }
    }

    private static int SetDebugInfoAndCommandTimeout(string debugInfo, int commandTimeout)
    {
      return DB2ConnPool.InternalOperation11(debugInfo, commandTimeout);
    }

    public IConnectionListener ConnectionListener
    {
      set
      {
        Trace wT = new Trace("DebugSessionService.ConnectionListener set",
                           CTrace.traceComponents.Debugger,
                           2,
                           fileName);

        // The old listener is disposed before it is replaced, and a null value stops the thread
        // after its current wait.
        lock (m_lock)
        {
          // Dispose of the old listener.
          if ((m_listener != null) && (m_listener is IDisposable))
          {
            ((IDisposable)(m_listener)).Dispose();
          }
          m_listener = value;
          // The listener thread is started only when a listener has been set
          if (m_listener != null)
          {
            start();
          }
        }
        if (value == null) { wT.text(0, "s_listener set to null"); }
        wT.exit(0, 0);
      }
    }
    
    /// <summary>
    /// This method is a Thread.ThreadProc that simply waits for a DB2 API
    /// to indicate that an application wishes to connect to the debugger.
    /// </summary>
    private void RunConnectionThread()
    {
      Trace wT = new Trace("DebugSessionService.RunConnectionThread", CTrace.traceComponents.Debugger,
                          3, fileName);

      try
      {
        bool threadComplete = false;
        while (!threadComplete)
        {
          string debugInfo = "";
          string connectionString = "";
          IConnectionListener listener = null;

          int ret = 0;

          try
          {
            ret = GetDebugInfoAndConnectionString(ref debugInfo);
          }
          catch (Exception e)
          {
            ret = System.Runtime.InteropServices.Marshal.GetHRForException(e);
          }

          if (ret == 0)
          {
            // The returned text is the connection string, then one space, then the debug info. If
            // no space is present, splitStr[1] throws and the loop ends, clearing the thread field.
            string[] splitStr = debugInfo.Split(new char[] { ' ' }, 2);
            connectionString = splitStr[0];
            debugInfo = splitStr[1];

            // The debug info is cut off at the first control character.
            for (int iter = 0; iter < debugInfo.Length; iter++)
            {
              char c = debugInfo[iter];
              if (char.IsControl(c))
              {
                debugInfo = debugInfo.Substring(0, iter);
                wT.text(0, "Control character found in connection string.  It will be truncated.");
                break;
              }
            }
            wT.text(0, "Debug info string " + connectionString + ", Connection String " + debugInfo);

            // A local copy is taken under the lock, so the listener is called outside the lock and
            // a concurrent setter is not blocked.
            lock (m_lock)
            {
              listener = m_listener;
            }
            if (listener != null)
            {
              listener.NewConnection(connectionString, debugInfo);
            }
          }
          else
          {
            wT.error(0, "GetDebugInfoAndConnectionString failed", ret);
          }

          // The listener is checked again after each wait. If it is null, the thread field is
          // cleared under the lock so a later start() can launch a new thread.
          lock (m_lock)
          {
            listener = m_listener;
            if (listener == null)
            {
              threadComplete = true;
              m_connectionListenerThread = null;
            }
          }
          if (listener == null)
          {
            wT.text(0, "No listener.  DebugSessionService is stopping");
          }
        }
      }
      catch (Exception ex)
      {
        wT.error(0, ex.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(ex));
        lock (m_lock)
        {
          m_connectionListenerThread = null;
        }
      }
      wT.exit(0, 0);
    }

    private static int GetDebugInfoAndConnectionString(ref string connectionString)
    {
      Trace wT = new Trace("DebugSessionService.GetDebugInfoAndConnectionString(ref string)",
                           CTrace.traceComponents.Debugger, 3, fileName);

      int rc = DB2ConnPool.InternalOperation15(ref connectionString);

      wT.exit(0, rc);
      return rc;
    }

    static private DebugSessionService s_instance = null;
    static private Object s_instanceLock = new Object();

    private DebugSessionService()
    {
      Trace wT = new Trace("DebugSessionService.DebugSessionService()", CTrace.traceComponents.Debugger,
                           3, fileName);
      wT.exit(0, 0);
    }

    private Thread m_connectionListenerThread;
    private IConnectionListener m_listener;
    object m_lock = new object();
    static string fileName = "DebugSessionService.cs";
  }
}
