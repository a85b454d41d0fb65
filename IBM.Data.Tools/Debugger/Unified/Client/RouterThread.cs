/*
 * Runs a background thread that relays debugger commands and reports for one session. Each pass of
 * run() calls loop(), which sends every command queued in the CommandComposer through the
 * CommandManager, then passes each pending report to the ReportHandler, then decides whether to
 * stop; between passes the thread sleeps. The pass loop ends once shutdown() has set the
 * terminated flag and the queue is empty, or once the named stop event is signaled. Cleanup then
 * ends the report session, kills the debug session, signals the thread-end event and closes every
 * event handle. abort() gives the thread three seconds to stop before aborting it. Two locks are
 * used: this_lock guards reportHandler, and lock(this) guards the shutdown flags and the command
 * composer.
 */
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger;

using System;
using System.Threading;

// UD Start
using IBM.Data.Tools.db2vcxml;
// UD End

// WINDOWS Start
using Microsoft.Win32;
// WINDOWS End

using IBM.Data.Tools.db2vutlx;
using IBM.Data.DB2;

// LUW Start
// LUW End

namespace IBM.Data.Tools.Debugger.Unified.Client
{
  /// <summary>
  /// Summary description for RouterThread.
  /// </summary>
  [ComVisible(false)]
  public class RouterThread : IDisposable
  {
    // Constants --------------------------------------------------------------
    private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
    private const string fileName = "RouterThreadUD.cs";

    // Static Fields ----------------------------------------------------------
    // These trace objects are used during initialization and on critical paths through methods.
    private static CTrace RouterThreadCtorTrace = new CTrace();
    private static CTrace InitTrace = new CTrace();
    private static CTrace StartTrace = new CTrace();
    private static CTrace InitSessionTrace = new CTrace();
    private static CTrace LoopTrace = new CTrace();
    private static CTrace RunTrace = new CTrace();
    private static CTrace KillSessionTrace = new CTrace();
    private static CTrace SendCommandTrace = new CTrace();
    private static CTrace HandleReportsTrace = new CTrace();
    private static CTrace GetCmdComposerTrace = new CTrace();
    private static CTrace GetSessionIsActiveTrace = new CTrace();
    private static CTrace SuspendTrace = new CTrace();
    private static CTrace MonitorTrace = new CTrace();
    private static CTrace AbortTrace = new CTrace();
    private static CTrace JoinTrace = new CTrace();
    private static CTrace ShutdownTrace = new CTrace();
    private static CTrace ResumeTrace = new CTrace();

    // Marks  -----------------------------------------------------------------

    [ComVisible(false)]
    private struct FileMarks
    {
	    /// <summary>
	    /// Each constant is passed to a CTrace call as the mark that identifies which point in this
	    /// file wrote a trace entry.
	    /// </summary>
	    public const int RouterThreadCtorEnter = 1;
        public const int RouterThreadCtorExit = 2;
      public const int InitEnter = 3;
        public const int InitThreadAssert = 4;
      public const int InitExit = 5;
      public const int StartEnter = 6;
      public const int StartExit = 7;
      public const int InitSessionEnter = 8;
      public const int InitSessionExit = 9;
      public const int LoopEnter = 10;
        public const int LoopLockingThis0 = 11;
        public const int LoopLockedThis0 = 12;
        public const int LoopUnlockedThis0 = 13;
        public const int LoopLockingCommandQueue0 = 14;
        public const int LoopLockedCommandQueue0 = 15;
        public const int LoopUnlockedCommandQueue0 = 16;
	    public const int LoopLockingThis1 = 17;
        public const int LoopLockedThis1 = 18;
        public const int LoopUnlockedThis1 = 19;
      public const int LoopExit = 20;
      public const int RunEnter = 21;
        public const int KillSessionLockingCommandManager0 = 22;
        public const int KillSessionLockedCommandManager0 = 23;
        public const int KillSessionUnlockedCommandManager0 = 24;
      public const int RunExit = 25;
      public const int SendCommandEnter = 26;
      public const int SendCommandExit = 27;
      public const int HandleReportsEnter = 28;
        public const int HandleReportsException0 = 29;        
      public const int HandleReportsExit = 30;
      public const int GetCmdComposerEnter = 31;
      public const int GetCmdComposerExit = 32;
      public const int GetSessionIsActiveEnter = 33;
      public const int GetSessionIsActiveExit = 34;
      public const int SuspendEnter = 35;
      public const int SuspendExit = 36;
      public const int ResumeEnter = 37;
      public const int ResumeExit = 38;
      public const int ShutdownEnter = 39;
        public const int ShutdownLockingThis = 40;
        public const int ShutdownLockedThis = 41;
        public const int ShutdownUnlockedThis = 42;
      public const int ShutdownExit = 43;
      public const int JoinEnter = 44;        
      public const int JoinExit = 45;
        public const int InitSessionNoActiveSession = 46;
        public const int HandleReportsException1 = 47;
        public const int RunException0 = 48;
        public const int RunException1 = 49;
        public const int RunException2 = 50;
        public const int RunException3 = 51;
        public const int AbortEnter = 52;
        public const int AbortExit = 53;
        public const int InitNoDebugOutput = 54;
        public const int RunException4 = 55;
        public const int RunException5 = 56;
        public const int RunException6 = 57;
        public const int KillSessionException0 = 58;
        public const int KillSessionException1 = 59;
        public const int GetSessionIdEnter = 60;
        public const int GetSessionIdLocking = 61;
        public const int GetSessionIdLocked = 61;
        public const int GetSessionIdUnlocked = 62;
        public const int GetSessionIdExit = 63;
        public const int RunThreadAbort = 64;
        public const int MonitorEnter = 65;
        public const int MonitorMessage0 = 66;
        public const int MonitorExit = 67;       
        public const int InitSessionMessage0 = 68;
        public const int MonitorMessage1 = 69;
        public const int MonitorMessage2 = 70;
        public const int KillSessionEnter = 71;
        public const int KillSessionExit = 72;
        public const int InitSessionMessage1 = 73;
        public const int RouterThreadCtorText0 = 74;
        public const int ShutdownText0 = 75;
        public const int ShutdownText1 = 76;
        public const int LoopText0 = 77;
        public const int AbortText0 = 78;
        public const int AbortText1 = 79;
        public const int ShutdownText2 = 80;
        public const int ShutdownText3 = 81;
        


    }

    // Private Fields -------------------------------------------------------------
    private System.Threading.Thread thread;
    private ReportHandler reportHandler;
    private string mClientID;
    private string mConnectionID;
    /// <summary>
    /// Pause in milliseconds that run() sleeps between passes that did not end the loop.
    /// </summary>
    private int mSleepTime = 100;
    /// <summary>
    /// Guards only reportHandler, because Dispose can null it while the router thread is still
    /// using it; the flags use lock(this) instead.
    /// </summary>
    private object this_lock = new object();
    private DebuggingSettings mDebuggingSettings;
    private CommandComposer mCommandComposer;
    private CommandManager commandManager;
    private IDebugOutput mDebugOutput = null;
    /// <summary>
    /// Set by the first shutdown() call so that later calls only log and return.
    /// </summary>
    private bool mShuttingDown = false;
    /// <summary>
    /// Set by shutdown(); loop() stops only when this is true and the command queue is also empty.
    /// </summary>
    private bool mTerminated = false;
    /// <summary>
    /// Named events are optional and stay null when the settings give no name. The stop event is
    /// polled, the start event is set on exit from run, and the thread-end event is set when run
    /// finishes.
    /// </summary>
    private System.Threading.EventWaitHandle mStopEvent = null;
    private System.Threading.EventWaitHandle mStartEvent = null;
    private System.Threading.EventWaitHandle mThreadEndEvent = null;

    // Constructors---------------------------------------------------------------
    public RouterThread(IController controller, DebuggingSettings debuggingSettings)
    {
      RouterThreadCtorTrace.enter("RouterThread.RouterThread(IController, DebuggingSettings)", traceDebugger, 4, fileName, FileMarks.RouterThreadCtorEnter);
      // UD Start
      Initialize(new CommandComposer(this), debuggingSettings, controller);
      // UD End
      RouterThreadCtorTrace.exit(FileMarks.RouterThreadCtorExit, 0);
    }

    // Private methods ------------------------------------------------------------

    private void Initialize(CommandComposer commandComposer, DebuggingSettings debuggingSettings, IController controller)
    {
      InitTrace.enter("RouterThread.Initialize(CommandComposer, DebuggingSettings, IController)", traceDebugger, 4, fileName, FileMarks.InitEnter);

      // Initialize must run once per instance, before any thread exists.
      InitTrace.assert(this.thread == null, FileMarks.InitThreadAssert, "thread == null");

      mDebuggingSettings = debuggingSettings;
      if (mDebuggingSettings.hasClientID())
      {
        mClientID = mDebuggingSettings.getClientID();
        InitTrace.text(0, string.Format("Client ID: {0}", mClientID));
      }
      if (mDebuggingSettings.hasConnectionID())
      {
        mConnectionID = mDebuggingSettings.getConnectionID();
        InitTrace.text(0, string.Format("Connection ID: {0}", mConnectionID));
      }
      if (mDebuggingSettings.hasStopEventName())
      {
        // A named EventWaitHandle opens an existing event of that name if one exists, and the
        // initial state argument is then ignored, so Reset clears any signal left from earlier
        // use.
        mStopEvent = new EventWaitHandle(false, EventResetMode.ManualReset, mDebuggingSettings.getStopEventName());
        mStopEvent.Reset();
      }
      if (mDebuggingSettings.hasStartEventName())
      {
        mStartEvent = new EventWaitHandle(false, EventResetMode.ManualReset, mDebuggingSettings.getStartEventName());
        mStartEvent.Reset();
      }
      if (mDebuggingSettings.hasThreadEndEventName())
      {
        mThreadEndEvent = new EventWaitHandle(false, EventResetMode.ManualReset, mDebuggingSettings.getThreadEndEventName());
        mThreadEndEvent.Reset();
      }
      // A controller that also implements IDebugOutput receives DebugOutput strings until run()
      // removes it at the end.
      if (controller is IDebugOutput)
      {
        mDebugOutput = (IDebugOutput)controller;
        DebugOutput.AddDebugOutput(mDebugOutput);
      }
      lock (this_lock)
      {
        reportHandler = new ReportHandler(controller);
      }
      this.mCommandComposer = commandComposer;
      this.commandManager = new CommandManager(mDebuggingSettings);
      // The thread is only created here, and start() must be called to run it; Thread.Start throws
      // if it is called a second time.
      this.thread = new System.Threading.Thread(new ThreadStart(run));
      this.thread.Name = this.GetType().Name;
      
      InitTrace.exit(FileMarks.InitExit, 0);
    }

    /**
    * Starts the thread.
    */
    public void start()
    {
      StartTrace.enter("RouterThread.start()", traceDebugger, 4, fileName, FileMarks.StartEnter);
      this.thread.Start();
      StartTrace.exit(FileMarks.StartExit, 0);
    }

    public void initSession()
    {
      
      InitSessionTrace.enter("RouterThread.initSession()", traceDebugger, 4, fileName, FileMarks.InitSessionEnter);
      
      // A second call while a session is active logs an error and returns without throwing.
      if (!commandManager.ActiveSession)
      {
        try
        {
          commandManager.initSession();
          lock (this_lock)
          {
            reportHandler.initSession();
          }
        }
        catch (Exception ex)
        {
          InitSessionTrace.text(FileMarks.InitSessionMessage0, ex.ToString());
          // Rethrowing sends the failure to run's catch blocks, which skip the pass loop and go
          // straight to cleanup.
          throw ex;
        }
        
      }
      else
      {
        InitSessionTrace.error(FileMarks.InitSessionNoActiveSession, "RouterThread.initSession() called when there is already an active session.", 0);
      }
      InitSessionTrace.exit(FileMarks.InitSessionExit, 0);
    }

    /// <summary>
    /// Does one pass: it sends every queued command, dispatches every pending report, and returns
    /// true when the router should stop.
    /// </summary>
    public bool loop()
    {
      LoopTrace.enter("RouterThread.loop()", traceDebugger, 8, fileName, FileMarks.LoopEnter);
      bool checkQuit = false;
      Request theCommand = null;
      bool go = true;
      while (go)
      {
        // Commands are drained until dequeue returns null, so each pass empties the queue that
        // existed when the pass began.
        theCommand = mCommandComposer.dequeue();
        if (theCommand == null)
        {
          go = false;
        }
        else
        {
          sendCommand(theCommand);
        }
      }

      // Handle reports - must be done before checking for quit below
      handleReports();

      // Check for quit button pushed by user
      if (!checkQuit)
      {
        lock (this)
        {
          // Both conditions are read under the same lock that shutdown() uses. If shutdown queues
          // its terminate command after the drain above, isEmpty is false, and that command is
          // sent on the next pass before the loop can end.
          checkQuit = (mCommandComposer.isEmpty() && mTerminated);
        }
        if (checkQuit) LoopTrace.text(FileMarks.LoopText0, "loop terminated by flag");
        if (!checkQuit && mStopEvent != null)
        {
          // A zero timeout only polls the event, so the check never blocks the pass.
          checkQuit = mStopEvent.WaitOne(0, false);
          if (checkQuit) LoopTrace.text(0, "loop terminated by stop event");
        }

      }
      LoopTrace.exit(FileMarks.LoopExit, checkQuit == true ? 1 : 0);
      return checkQuit;
    }

    /// <summary>
    /// Thread body. An exception from initSession or from a pass ends the loop; it is logged, or
    /// dropped during shutdown, and the finally block and handle cleanup still run.
    /// </summary>
    public void run()
    {
      RunTrace.enter("RouterThread.run()", traceDebugger, 4, fileName, FileMarks.RunEnter);
      try
      {
        initSession();
        bool checkEnd = false;
        while (!checkEnd)
        {
          checkEnd = loop();
          if (checkEnd)
          {
            RunTrace.text(0, "Router thread is done");
          }
          else
          {
            // Sleeps only when the loop continues, so a stop is acted on right away.
            Thread.Sleep(mSleepTime);
          }
        }
      }
      catch (ThreadAbortException)
      {
        RunTrace.text(FileMarks.RunThreadAbort, "thread abort requested.");
        // ResetAbort cancels the automatic re-raise at the end of this catch, so the cleanup code
        // after the finally block still runs.
        Thread.ResetAbort(); // we are done with it
      }
      catch (IBM.Data.DB2.DB2Exception Ex)
      {
        DebugOutput.OutputDebugString(ResourceIDs.FatalException + "\n");
        // The loop body runs once, for i = 0, so only the first entry of Ex.Errors is written to
        // the trace and to debug output.
        for (int i = 0; i < 1; i++)
        {
          string errMsg = i.ToString() + ": " 
                  + Ex.Errors[i].Message + ": " 
                  + Ex.Errors[i].NativeError.ToString() + ": "
                  + Ex.Errors[i].Source + ": " 
                  + Ex.Errors[i].SQLState;
          RunTrace.error(FileMarks.RunException4, errMsg, 0);
          DebugOutput.OutputDebugString(Ex.Errors[i].Message + "\n");
        }
        RunTrace.error(FileMarks.RunException5, Ex.StackTrace, 0);

      }
      catch (DebuggerProtocolException Ex)
      {
        // Only send these on if we are not aborting the thread or done
        try
        {
          // Protocol errors are shown only when no stop was requested. Once the terminated flag is
          // set or the stop event is signaled, the error is dropped, and any failure while
          // checking is swallowed as well.
          bool checkQuit = false;
          lock (this)
          {
            checkQuit = mTerminated;
          }
          if (!checkQuit && mStopEvent != null)
          {
            checkQuit = mStopEvent.WaitOne(0, false);
          }
          if (!checkQuit)
          {         
            DebugOutput.OutputDebugString(ResourceIDs.FatalException + "\n");
            DebugOutput.OutputDebugString(Ex.Message + "\n");
            RunTrace.error(FileMarks.RunException6, Ex.ToString(), 0);
          }
        }
        catch
        {
        }
      }
      catch (Exception Ex)
      {
        // Same stop check as for protocol errors: other exceptions are reported only when no stop
        // was requested.
        try
        {
          bool checkQuit = false;
          lock (this)
          {
            checkQuit = mTerminated;
          }
          if (!checkQuit && mStopEvent != null)
          {
            checkQuit = mStopEvent.WaitOne(0, false);
          }
          if (!checkQuit)
          {
            DebugOutput.OutputDebugString(ResourceIDs.FatalException + "\n");
            DebugOutput.OutputDebugString(Ex.Message + "\n");
            RunTrace.error(FileMarks.RunException6, Ex.ToString(), 0);
          }
        }
        catch
        {
        }
      }
      finally 
      {
        try
        {
          // The start event is set on every exit path, including failures, so code waiting on it
          // does not hang.
          if (mStartEvent != null)
          {
            mStartEvent.Set();
          }
          // Locked and null-checked because Dispose may already have released the handler.
          lock (this_lock)
          {
            if (reportHandler != null)
            {
              reportHandler.endSession();
            }
          }
          // Must come after endSession; killSession catches its own failures, and the surrounding
          // catch traces anything else.
          killSession();
        }
        catch (Exception Ex)
        {
          RunTrace.error(0, Ex.ToString(), 0);
        }
      }
      if (mDebugOutput != null)
      {
        DebugOutput.RemoveDebugOutput(mDebugOutput);
        mDebugOutput = null;
      }
      // The thread-end event is set before it is closed, so waiters are released, and the field is
      // cleared so it cannot be used again.
      if (mThreadEndEvent != null)
      {
        mThreadEndEvent.Set();
        mThreadEndEvent.Close();
        mThreadEndEvent = null;
      }
      if (mStartEvent != null)
      {
        mStartEvent.Close();
        mStartEvent = null;
      }
      if (mStopEvent != null)
      {
        mStopEvent.Close();
        mStopEvent = null;
      }
      RunTrace.exit(FileMarks.RunExit, 0);
    }

    /// <summary>
    /// Locks commandManager so that run's cleanup and monitor() cannot kill the session at the same
    /// time. The kill is skipped when no session is active, and exceptions go to the trace handlers
    /// instead of propagating.
    /// </summary>
    private void killSession()
    {
      KillSessionTrace.text(FileMarks.KillSessionLockingCommandManager0, "locking commandManager");
      lock (commandManager)
      {
        KillSessionTrace.text(FileMarks.KillSessionLockedCommandManager0, "locked commandManager");
        try
        {
          if (commandManager.ActiveSession)
          {
            commandManager.killSession();
          }
        }
        catch (DB2Exception Ex)
        {
          ExceptionHandlers.HandleDB2Exception(KillSessionTrace, Ex,  FileMarks.KillSessionException0);
        }
        catch (Exception Ex)
        {
          ExceptionHandlers.HandleException(KillSessionTrace, Ex,  FileMarks.KillSessionException1);
        }
      }
      KillSessionTrace.text(FileMarks.KillSessionUnlockedCommandManager0, "unlocked commandManager");
      KillSessionTrace.exit(0, 0);
    }
    

    private void sendCommand(Request commandData)
    {
      SendCommandTrace.enter("RouterThread.sendCommand(Payload)", traceDebugger, 4, fileName, FileMarks.SendCommandEnter);
      try
      {
        {
          // Any exception thrown by send is traced with its HRESULT and rethrown, which ends run's
          // pass loop.
          commandManager.send(commandData);
        }
      }
      catch (Exception Ex)
      {
        SendCommandTrace.error(0, Ex.ToString(), Marshal.GetHRForException(Ex));
        throw Ex;
      }
      finally
      {
        SendCommandTrace.exit(FileMarks.SendCommandExit, 0);
      }
    }

    /// <summary>
    /// Pulls reports until getReport returns null or hasMoreReports reports false after a report is
    /// taken. Each report's XML and binary data go to the handler together with the current DB2
    /// connection.
    /// </summary>
    private void handleReports()
    {
      HandleReportsTrace.enter("RouterThread.handleReports()", traceDebugger, 8, fileName, FileMarks.HandleReportsEnter);
      bool go = true;
      Payload thePayload;
      while (go)
      {       
        thePayload = commandManager.getReport();
        if (thePayload != null)
        {
          go = commandManager.hasMoreReports;
          lock (this_lock)
          {
            // Dispose can null the handler between passes; a report received after that is fetched
            // but not dispatched.
            if (reportHandler != null)
            {
              reportHandler.invoke(thePayload.xmlString, thePayload.binData, commandManager.getDB2Connection());
            }
          }
        }
        else
        {
          go = false;
        }
      }
      HandleReportsTrace.exit(FileMarks.HandleReportsExit, 0);
    }

    /// <summary>
    /// Callers queue commands through this composer, and the router thread sends them on its next
    /// pass.
    /// </summary>
    public CommandComposer CmdComposer 
    { 
      get
      {
        GetCmdComposerTrace.enter("RouterThread.CmdComposer", traceDebugger, 4, fileName, FileMarks.GetCmdComposerEnter);
        GetCmdComposerTrace.exit(FileMarks.GetCmdComposerExit, mCommandComposer == null ? 0 : 1);
        return mCommandComposer;
      }
    }

    public void shutdown()
    {
      ShutdownTrace.enter("RouterThread.shutdown()", traceDebugger, 4, fileName, FileMarks.ShutdownEnter);
      bool shuttingDown = false;
      // The test and the set happen under one lock, so only the first caller goes on to queue the
      // terminate command.
      lock (this)
      {
        shuttingDown = mShuttingDown;
        if (!shuttingDown) mShuttingDown = true;
      }
      if (!shuttingDown)
      {
        ShutdownTrace.text(FileMarks.ShutdownText0, "shutdown initiated");
        ShutdownTrace.text(FileMarks.ShutdownText1, "requesting termination through flag");
        lock (this)
        {
          if (mCommandComposer != null)
          {
            // A second composer over the same queue puts the terminate batch where loop() drains
            // it. Setting mTerminated inside the same lock keeps loop from seeing the flag without
            // the terminate command already queued.
            CommandComposer terminateComposer = new CommandComposer(mCommandComposer.commandQueue);
            terminateComposer.startCommandBatch();
            terminateComposer.Terminate(mClientID);
            terminateComposer.endCommandBatch();
          }
          mTerminated = true;
        }
        ShutdownTrace.text(FileMarks.ShutdownText2, "requested termination through flag");
      }
      else
      {
        ShutdownTrace.text(FileMarks.ShutdownText3, "duplicate shutdown request ignored.");
      }
      ShutdownTrace.exit(FileMarks.ShutdownExit, 0);
    }

    /**
     * Waits for the thread to terminate if the thread has been created.
     * @return true if successful, false otherwise
     */
    private bool join(int waitTime)
    {
      JoinTrace.enter("RouterThread.join(int)", traceDebugger, 4, fileName, FileMarks.JoinEnter);
      bool ok = true;

      // Returns true if the thread was never created or is no longer alive; otherwise it returns
      // Thread.Join's result, which is false on timeout.
      if (this.thread != null && this.thread.IsAlive)
      {
        ok = this.thread.Join(waitTime);
      }
      JoinTrace.exit(FileMarks.JoinExit, ok == true ? 1 : 0);

      return ok;
    }

    /// <summary>
    /// Returns at once; the wait-then-abort work runs in monitor() on a separate thread, so the
    /// caller does not block.
    /// </summary>
    public void abort()
    {
      AbortTrace.enter("RouterThread.abort()", traceDebugger, 2, fileName, FileMarks.AbortEnter);
      Thread monitorThread = new Thread(new ThreadStart(monitor));
      monitorThread.Start();
      AbortTrace.exit(FileMarks.AbortExit, 0);
    }

    /// <summary>
    /// Waits up to 3000 ms for run() to finish, aborts the thread if it is still alive, and then
    /// kills the session in either case.
    /// </summary>
    public void monitor()
    {
      MonitorTrace.enter("RouterThread.monitor()", traceDebugger, 3, fileName, FileMarks.MonitorEnter);
      Thread t = null;
      // Give it time to die on its own for 3 seconds
      join(3000); 
      lock (this)
      {
        t = thread;
      }
      if (t != null)
      {
        if (t.IsAlive)
        {
          MonitorTrace.text(FileMarks.MonitorMessage0, "router thread is alive and is being aborted");
          // Thread.Abort raises ThreadAbortException inside run(), where it is caught and reset so
          // that cleanup can finish.
          t.Abort();
        }
        else
        {
          MonitorTrace.text(FileMarks.MonitorMessage1, "router thread is dead of natural causes.");
        }
      }
      else
      {
        MonitorTrace.text(FileMarks.MonitorMessage2, "router thread is null.");
      }
      // Runs even after run() has cleaned up; killSession skips the kill when no session is
      // active.
      killSession();
      MonitorTrace.exit(FileMarks.MonitorExit, 0);
    }



    /// <summary>
    /// Releases the report handler under this_lock and nulls it, so run's cleanup and handleReports
    /// skip it afterwards.
    /// </summary>
    void IDisposable.Dispose()
    {
      lock (this_lock)
      {
        if (reportHandler != null)
        {
          ((IDisposable)reportHandler).Dispose();
          reportHandler = null;
        }
      }
    }
   
  }
}
