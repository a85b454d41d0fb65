/*
 * Runs a worker thread that relays debug commands to the debugger daemon and passes the daemon's
 * reports back to the controller. initialize stores the settings, opens the optional named events,
 * builds the ReportHandler and DebugCommandManager, and creates the thread without starting it.
 * StartThread then runs RunWorker, which first calls Shutdown and then polls every mRecvWaitPeriod
 * ms: it sends each queued command and then hands every received report to the ReportHandler.
 * RequestStop queues a terminate command and sets mHasBeenKilled, and the loop ends once that
 * queue is empty or the stop event is signalled. The stop flags are guarded by lock(this) and the
 * report handler by __clientExitSync; StartMonitor can wait for the worker and disconnect
 * afterwards.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Debugger.Unified.Client.XMLPacket;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
  /// <summary>
  /// Client that sends debug commands to the debugger daemon and passes
  /// its reports on, using a worker thread.
  /// </summary>
  [ComVisible(false)]
  public class DebuggerClient : IDisposable
  {
    /// <summary>
    /// Trace identifier, the full type name, passed to every Enter call in this class.
    /// </summary>
    private static readonly string __logId = typeof( DebuggerClient ).FullName;

    /// <summary>
    /// Each method traces through its own static writer, and all instances share these writers.
    /// </summary>
    private static readonly TraceWriter __ctorLog = new TraceWriter();
    private static readonly TraceWriter __initializeLog = new TraceWriter();
    private static readonly TraceWriter __startThreadLog = new TraceWriter();
    private static readonly TraceWriter __shutdownLog = new TraceWriter();
    private static readonly TraceWriter __processPendingLog = new TraceWriter();
    private static readonly TraceWriter __runWorkerLog = new TraceWriter();
    private static readonly TraceWriter __dispatchLog = new TraceWriter();
    private static readonly TraceWriter __processEventLog = new TraceWriter();
    private static readonly TraceWriter __recvLog = new TraceWriter();
    private static readonly TraceWriter __composerLog = new TraceWriter();
    private static readonly TraceWriter __requestStopLog = new TraceWriter();
    private static readonly TraceWriter __joinLog = new TraceWriter();
    private static readonly TraceWriter __startMonitorLog = new TraceWriter();
    private static readonly TraceWriter __monitorWorkerLog = new TraceWriter();

    /// <summary>
    /// Created in initialize and started only by StartThread; a .NET Thread can be started once, so
    /// StartThread works once per instance.
    /// </summary>
    private Thread __clientThread;
    /// <summary>
    /// Guards mReportHandler against the worker thread, callers of Shutdown and Dispose, which sets
    /// it to null.
    /// </summary>
    private object __clientExitSync = new object();
    /// <summary>
    /// Milliseconds the worker sleeps between polling passes; a command queued just after a pass
    /// waits about 100 ms plus the pass time.
    /// </summary>
    private int mRecvWaitPeriod = 100;

    private DebuggingSettings mSettings;
    private string mClientId;
    private string mConnectionId;
    private IDebugOutput iDebugOutput;

    /// <summary>
    /// Optional manual-reset events, created only when settings give a name; the stop event is
    /// polled, and the start and thread-end events are set as the worker finishes.
    /// </summary>
    private EventWaitHandle mStartEventHandle;
    private EventWaitHandle mThreadEndEventHandle;
    private EventWaitHandle mStopEventHandle;

    private ReportHandler mReportHandler;
    private CommandComposer mCommands;
    private DebugCommandManager mCommandManager;

    /// <summary>
    /// Both flags are guarded by lock(this): the first makes RequestStop act only once, and the
    /// second lets the loop end once the queue is empty.
    /// </summary>
    private bool mClientGivenExitCommand;
    private bool mHasBeenKilled;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="cntrlr">Top level controller fo this class</param>
    /// <param name="settings">Debugging settings</param>
    public DebuggerClient( IController cntrlr, DebuggingSettings settings )
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __ctorLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 1 );

      // The composer is bound to this client, and the worker dequeues commands from it.
      this.initialize( new CommandComposer( this ), settings, cntrlr );

      __ctorLog.Exit( 2, 0 );
    }

    private void initialize( CommandComposer composer, DebuggingSettings settings, IController cntrlr )
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __initializeLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 3 );

      // initialize must run before any worker thread exists.
      __initializeLog.Assert( __clientThread == null, 4, methodName );

      mSettings = settings;

      // Both IDs are optional; when absent they stay null, and a null client ID is what
      // RequestStop passes to Terminate.
      if( mSettings.hasClientID() )
      {
        mClientId = mSettings.getClientID();
        __initializeLog.WriteLine( 0, String.Format( ADPHelper.Properties.Resources.RC_CLIENT_SetClientID, mClientId ) );
      }
      if( mSettings.hasConnectionID() )
      {
        mConnectionId = mSettings.getConnectionID();
        __initializeLog.WriteLine( 0, String.Format( ADPHelper.Properties.Resources.RC_CLIENT_SetConnectionID, mConnectionId ) );
      }

      // initialize the "event-launching" synchronization objects..
      if( mSettings.hasStopEventName() )
      {
        // A named EventWaitHandle opens an existing event of that name and ignores initialState,
        // so the Reset below clears a signal left by another holder.
        mStopEventHandle = new EventWaitHandle( false, EventResetMode.ManualReset, mSettings.getStopEventName() );
        mStopEventHandle.Reset();
      }
      if( mSettings.hasStartEventName() )
      {
        mStartEventHandle = new EventWaitHandle( false, EventResetMode.ManualReset, mSettings.getStartEventName() );
        mStartEventHandle.Reset();
      }
      if( mSettings.hasThreadEndEventName() )
      {
        mThreadEndEventHandle = new EventWaitHandle( false, EventResetMode.ManualReset, mSettings.getThreadEndEventName() );
        mThreadEndEventHandle.Reset();
      }

      // The output listener is registered only when the controller also implements IDebugOutput;
      // RunWorker removes it when the thread ends.
      if( (cntrlr as IDebugOutput) != null )
      {
        iDebugOutput = cntrlr as IDebugOutput;
        DebugOutput.AddOutputListener( iDebugOutput );
      }

      lock( __clientExitSync )
      {
        mReportHandler = new ReportHandler( cntrlr );
      }

      //
      // Create the client thread, but don't start it - yet!
      //
      mCommands = composer;

      mCommandManager = new DebugCommandManager( mSettings );

      // IsBackground keeps its default of false, so this thread keeps the process alive until
      // RunWorker returns.
      __clientThread = new Thread( new ThreadStart( RunWorker ) );
      __clientThread.Name = this.GetType().Name;

      __initializeLog.Exit( 5, 0 );
    }

    // ----------------

    /// <summary>
    /// Start the thread that will start the communication channel
    /// </summary>
    public void StartThread()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __startThreadLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 6 );

      __clientThread.Start();

      __startThreadLog.Exit( 7, 0 );
    }

    // ------------------

    public void Shutdown()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __shutdownLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 8 );

      // If the manager already reports Closed, the call only traces; otherwise Close runs and a
      // report session is started.
      if( mCommandManager.Closed )
      {
        __shutdownLog.Write( 46, methodName, 0 );
      }
      else
      {
        try
        {
          mCommandManager.Close();
          lock( __clientExitSync )
          {
            mReportHandler.StartSession();
          }
        }
        catch( Exception ex )
        {
          // The exception is logged and rethrown; when called from RunWorker it lands in the
          // worker's catch blocks.
          __shutdownLog.WriteLine( 68, ex.ToString() );

          // rethrow
          throw ex;
        }
      }

      __shutdownLog.Exit( 9, 0 );
    }

    // -----------------

    // return true if the client has been told to stop and no commands are left,
    // or if the stop event has been signaled
    public bool ProcessPendingCommands()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __processPendingLog.Enter( __logId, TraceWriter.TraceCategory.Client, 8, methodName, 10 );

      bool bRetVal = false;
      DebugSession currentDebugEvent = null;
      bool bMore = true;

      // Drains the whole queue before any receive; dequeue returning null means the queue is
      // empty.
      while( bMore )
      {
        // try to dequeue a debug command from the queue..
        currentDebugEvent = mCommands.dequeue();

        if( currentDebugEvent == null )
          bMore = false;
        else
          // ...and process the event if any
          processEvent( currentDebugEvent );
      }

      // receive...
      recvDataFromDebugger();

      lock( this )
      {
        // Stops only when the client has been killed and no command is left, so the terminate
        // command queued by RequestStop is sent first: RequestStop queues it and sets the flag,
        // the next pass dequeues and sends it, and then isEmpty is true.
        bRetVal = mCommands.isEmpty() ? mHasBeenKilled : false;
      }

      if( bRetVal )
      {
        __processPendingLog.WriteLine( 77, methodName );
      }
      else if( mStopEventHandle != null )
      {
        // check to see if the stop event has been signaled
        bRetVal = mStopEventHandle.WaitOne( 0, false );

        if( bRetVal )
          __processPendingLog.WriteLine( 0, methodName );
      }

      __processPendingLog.Exit( 20, bRetVal ? 1 : 0 );

      return bRetVal;
    }

    // -------------

    public void RunWorker()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __runWorkerLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 21 );

      try
      {
        try
        {
          // The worker starts by calling Shutdown, and anything it rethrows ends the loop before
          // it begins.
          this.Shutdown();

          bool mStop = false;

          // Each pass sends, receives, then sleeps; the loop ends only when ProcessPendingCommands
          // returns true or an exception escapes.
          while( !mStop )
          {
            mStop = ProcessPendingCommands();

            if( mStop )
              __runWorkerLog.WriteLine( 0, methodName );
            else
              Thread.Sleep( mRecvWaitPeriod );
          }
        }
        catch( ThreadAbortException )
        {
          __runWorkerLog.WriteLine( 64, methodName );
          // ResetAbort cancels the abort, so the finally block and the cleanup after it still run
          // and the thread ends normally.
          Thread.ResetAbort();
        }
        catch( DB2Exception ex )
        {
          DebugOutput.WriteDebugOutput( (string)ResourceIDs.FatalException + methodName );

          // Only the first entry of the Errors collection is written to the trace and the output.
          for( int i = 0; i < 1; i++ )
          {
            __runWorkerLog.Write( 55, i + " " + methodName + " " + ex.Errors[i].Message + " " + methodName + " " + ex.Errors[i].NativeError + " " + methodName + " " + ex.Errors[i].Source + " " + methodName + " " + ex.Errors[i].SQLState, 0 );
            DebugOutput.WriteDebugOutput( ex.Errors[i].Message + methodName );
          }

          __runWorkerLog.Write( 56, ex.StackTrace, 0 );
        }
        catch( DebuggerProtocolException ex )
        {
          try
          {
            bool bStopped = false;
            lock( this )
            {
              // If a stop was requested or the stop event is signalled, the exception is treated
              // as part of shutting down and is not reported to the output.
              bStopped = mHasBeenKilled;
            }
            if( !bStopped && mStopEventHandle != null )
              bStopped = mStopEventHandle.WaitOne( 0, false );

            if( !bStopped )
            {
              DebugOutput.WriteDebugOutput( (string)ResourceIDs.FatalException + methodName );
              DebugOutput.WriteDebugOutput( ex.Message + methodName );
              __runWorkerLog.Write( 57, ex.ToString(), 0 );
            }
          }
          catch
          {
          }
        }
        catch( Exception ex )
        {
          try
          {
            bool bStopped = false;
            lock( this )
            {
              bStopped = mHasBeenKilled;
            }
            if( !bStopped && mStopEventHandle != null )
              bStopped = mStopEventHandle.WaitOne( 0, false );

            if( !bStopped )
            {
              DebugOutput.WriteDebugOutput( (string)ResourceIDs.FatalException + methodName );
              DebugOutput.WriteDebugOutput( ex.Message + methodName );
              __runWorkerLog.Write( 57, ex.ToString(), 0 );
            }
          }
          catch
          {
          }
        }
      }
      finally
      {
        try
        {
          // The start event is set on every exit from the loop, including after an exception.
          if( mStartEventHandle != null )
            mStartEventHandle.Set();
          lock( __clientExitSync )
          {
            if( mReportHandler != null )
              mReportHandler.EndSession();
          }

          // Runs after the report session ends, so the daemon connection is taken down last.
          dispatchRemainingCommands();
        }
        catch( Exception ex )
        {
          __runWorkerLog.Write( 0, ex.ToString(), 0 );
        }
      }

      // Runs after the finally block; the listener is cleared so it is removed only once.
      if( iDebugOutput != null )
      {
        DebugOutput.RemoveOutputListener( iDebugOutput );
        iDebugOutput = null;
      }

      // Set last, after all cleanup, so a waiter on this event sees the client fully wound down.
      if( mThreadEndEventHandle != null )
        mThreadEndEventHandle.Set();

      __runWorkerLog.Exit( 25, 0 );
    }

    // ------------------

    /// <summary>
    /// This methods is used to make sure that the connection to the daemon
    /// is taken down when the client thread ends.
    /// </summary>
    private void dispatchRemainingCommands()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;

      __dispatchLog.WriteLine( 22, methodName );

      // Locking the manager serializes this with the same call from MonitorWorker, since both
      // threads may reach it; Disconnect runs only when the manager reports Closed.
      lock( mCommandManager )
      {
        __dispatchLog.WriteLine( 23, methodName );
        try
        {
          if( mCommandManager.Closed )
            mCommandManager.Disconnect();
        }
        catch( DB2Exception ex )
        {
          Db2ErrorLogger.WriteDb2Errors( __dispatchLog, ex, 58 );
        }
        catch( Exception ex )
        {
          Db2ErrorLogger.WriteException( __dispatchLog, ex, 59 );
        }
      }

      __dispatchLog.WriteLine( 24, methodName );
      __dispatchLog.Exit( 0, 0 );
    }

    // ------------------

    /// <summary>
    /// Sends the given debug command to the daemon.
    /// </summary>
    /// <param name="currentDebugEvent">event data structure</param>
    private void processEvent( DebugSession currentDebugEvent )
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __processEventLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 26 );

      try
      {
        try
        {
          mCommandManager.SendCommand( currentDebugEvent );
        }
        catch( Exception ex )
        {
          // The trace records the HRESULT mapped from the exception before it is rethrown to
          // ProcessPendingCommands and the worker.
          __processEventLog.Write( 0, ex.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException( ex ) );
          throw ex;
        }
      }
      finally
      {
        __processEventLog.Exit( 27, 0 );
      }
    }

    // ---------------

    /// <summary>
    /// Receives the reports from the daemon and passes them to the report handler
    /// </summary>
    private void recvDataFromDebugger()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __recvLog.Enter( __logId, TraceWriter.TraceCategory.Client, 8, methodName, 28 );

      bool bGoodRead = true;

      ClientReport report;

      while( bGoodRead )
      {
        // A null report ends the pass. Otherwise the report is processed and reading goes on while
        // Success stays true. For example, two reports then null gives both processed; a failed
        // read still processes its report, then stops.
        report = mCommandManager.ReceiveReport();

        if( report == null )
        {
          bGoodRead = false;
          continue;
        }

        bGoodRead = mCommandManager.Success;

        lock( __clientExitSync )
        {
          // Checked because Dispose may already have cleared the handler.
          if( mReportHandler != null )
            mReportHandler.ProcessMessage( report.Summary, report.Payload );
        }
      }

      __recvLog.Exit( 30, 0 );
    }

    public CommandComposer Composer
    {
      get
      {
        string methodName = MethodBase.GetCurrentMethod().Name;
        __composerLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 31 );
        // The trace records 1 if a composer exists and 0 if not.
        __composerLog.Exit( 32, ( mCommands != null ? 1 : 0 ) );

        return mCommands;
      }
    }

    // -----------------

    /// <summary>
    /// Queues the terminate command for the daemon and marks the client as stopped.
    /// </summary>
    public void RequestStop()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __requestStopLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 39 );

      bool wasClientGiven_Exit_Command = false;

      // Test-and-set under the lock, so concurrent callers queue the terminate command only once.
      lock( this )
      {
        wasClientGiven_Exit_Command = mClientGivenExitCommand;
        if( !wasClientGiven_Exit_Command )
          mClientGivenExitCommand = true;
      }

      if( wasClientGiven_Exit_Command == true )
      {
        __requestStopLog.WriteLine( 81, methodName );
      }
      else
      {
        __requestStopLog.WriteLine( 75, methodName );
        __requestStopLog.WriteLine( 76, methodName );

        lock( this )
        {
          if( mCommands != null )
          {
            // The terminate batch is built over mCommands.commandQueue, so the worker dequeues it
            // through mCommands.
            CommandComposer tempComposer = new CommandComposer( mCommands.commandQueue );

            tempComposer.startCommandBatch();
            tempComposer.Terminate( mClientId );
            tempComposer.endCommandBatch();
          }
          // Set in the same lock as the queuing, and ProcessPendingCommands reads the flag and
          // queue state under lock(this), so it never sees the flag set without the terminate
          // command queued.
          mHasBeenKilled = true;
        }

        __requestStopLog.WriteLine( 80, methodName );
      }

      __requestStopLog.Exit( 43, 0 );
    }

    // ---------------

    /// <summary>
    /// Purpose: causes thread to block until
    /// the client termination has completed
    /// </summary>
    /// <returns> success </returns>
    private bool joinClient( int iMaxWait )
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __joinLog.Enter( __logId, TraceWriter.TraceCategory.Client, 4, methodName, 44 );

      // return value
      bool bDone = true;

      // only join if a client thread has been created and is still running.
      if( __clientThread != null && __clientThread.IsAlive )
      {
        // wait (blocking) until thread ends
        bDone = __clientThread.Join( iMaxWait );
      }

      __joinLog.Exit( 45, bDone ? 1 : 0 );

      return bDone;
    }

    public void StartMonitor()
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      __startMonitorLog.Enter( __logId, TraceWriter.TraceCategory.Client, 2, methodName, 52 );
      // The monitor thread is unnamed and not marked background.
      new Thread( new ThreadStart( MonitorWorker ) ).Start();
      __startMonitorLog.Exit( 53, 0 );
    }

    public void MonitorWorker()
    {
      Thread temp_mCThread = null;

      string methodName = MethodBase.GetCurrentMethod().Name;
      __monitorWorkerLog.Enter( __logId, TraceWriter.TraceCategory.Client, 3, methodName, 65 );

      // call will block until the client thread has joined with this thread
      // or until our max wait time is exceeded
      this.joinClient( 3000 );

      lock( this )
      {
        temp_mCThread = __clientThread;
      }
      // The trace records whether the worker is missing, still alive after the wait, or finished.
      if( temp_mCThread == null )
      {
        __monitorWorkerLog.WriteLine( 70, methodName );
      }
      else if( temp_mCThread.IsAlive )
      {
        __monitorWorkerLog.WriteLine( 66, methodName );
      }
      else
      {
        __monitorWorkerLog.WriteLine( 69, methodName );
      }

      // Do any remaining cleanup... just in case..
      dispatchRemainingCommands();

      // log the thread exit
      __monitorWorkerLog.Exit( 67, 0 );
    }

    void IDisposable.Dispose()
    {
      // Taken under the same lock as the worker's report calls, so they see either the handler or
      // null; the worker thread is not stopped here.
      lock( __clientExitSync )
      {
        if( mReportHandler != null )
        {
          ((IDisposable)mReportHandler).Dispose();
          mReportHandler = null;
        }
      }
    }
  }
}
