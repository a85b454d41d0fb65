/*
 * Runs a worker thread that drives a debugging session: it sends queued commands to the router and
 * dispatches the reports that come back until it is told to stop. The constructor parses the
 * settings and builds the optional named events, the report handler, the command manager and the
 * daemon manager. It also creates the thread but does not start it; start() launches run(). run()
 * opens the session, then calls loop() over and over, sleeping between passes; each pass drains
 * the composer's queue, handles pending reports and checks the termination flag and stop event.
 * shutdown() sets that flag under the instance lock, while abort() starts a helper that waits up
 * to three seconds and then kills the session.
 */
using System;
using System.Diagnostics;
using System.Threading;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.db2vutlx;

using IBM.Data.DB2;

namespace IBM.Data.Tools.db2psmd
{
  /// <summary>
  /// One instance owns one worker thread; mShuttingDown and mTerminated are only read or written
  /// while holding the lock on this instance.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class RouterThread
  {
    /// <summary>
    /// Component and file name are passed to every trace enter call so trace output can be filtered
    /// and located.
    /// </summary>
    const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
    const string fileName = "RouterThread.cs";

    /// <summary>
    /// Created once in _init, which asserts it is still null; there is no path that recreates it.
    /// </summary>
    private Thread thread;

    private ReportHandler reportHandler;

    private DebuggingSettings mDebuggingSettings;
    private CommandComposer mCommandComposer;
    private CommandManager commandManager;

    /// <summary>
    /// Milliseconds run() sleeps after a loop pass that did not ask to terminate.
    /// </summary>
    private int mSleepTime = 100;
    /// <summary>
    /// Stays -1 unless the settings string carries a session ID.
    /// </summary>
    private int mSessionId = -1;

    private IDebugOutput mDebugOutput;

    private IDaemonManager mDaemonManager;

    /// <summary>
    /// Set by the first shutdown() call so later calls are traced as duplicates and do nothing
    /// else.
    /// </summary>
    private bool mShuttingDown;
    /// <summary>
    /// Termination request read by loop(); setting it stops the worker at the end of its current
    /// pass.
    /// </summary>
    private bool mTerminated;

    /// <summary>
    /// Named system events, each null when the settings lack its name; run() closes and nulls them
    /// on exit.
    /// </summary>
    private EventWaitHandle mStopEvent;
    private EventWaitHandle mStartEvent;
    private EventWaitHandle mThreadEndEvent;

    /// <summary>
    /// One static tracer per method, shared by all instances of the class.
    /// </summary>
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

    /// <summary>
    /// Numeric marks handed to trace calls to tag each enter, exit, message or error site.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    private struct FileMarks
    {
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

    /// <summary>
    /// The composer gets this instance and the template file, then _init wires up everything else.
    /// </summary>
    public RouterThread(IController controller, String debuggingSettings, String templateFile)
    {
      RouterThreadCtorTrace.enter("RouterThread.RouterThread(IController, string)", traceDebugger, 4, fileName, FileMarks.RouterThreadCtorEnter);

      _init(new CommandComposer(this, templateFile), debuggingSettings, controller);

      RouterThreadCtorTrace.exit(FileMarks.RouterThreadCtorExit, 0);
    }

    private void _init(CommandComposer commandComposer, String debuggingSettings, IController controller)
    {
      InitTrace.enter("RouterThread._init(CommandComposer, string, IController)", traceDebugger, 4, fileName, FileMarks.InitEnter);

      InitTrace.assert(thread == null, 4, "thread == null");

      // Every later step reads from this parsed settings object.
      mDebuggingSettings = new DebuggingSettings(debuggingSettings);
    
      if (mDebuggingSettings.hasSessionID())
      {
        mSessionId = mDebuggingSettings.getSessionID();
        InitTrace.text(0, String.Format("session ID: {0}", mSessionId));
      }

      if (mDebuggingSettings.hasStopEventName())
      {
        // A named event may already exist, in which case the initial state argument is ignored;
        // Reset clears any signal left by another holder so the worker is not stopped on its first
        // pass.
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

      // Only controllers that also implement IDebugOutput are registered for debug output; run()
      // unregisters them when the worker ends.
      if (controller is IDebugOutput)
      {
        mDebugOutput = (IDebugOutput)controller;
        DebugOutput.AddDebugOutput(mDebugOutput);
      }

      reportHandler = new ReportHandler(controller);

      mCommandComposer = commandComposer;

      commandManager = new CommandManager(mDebuggingSettings);

      // The factory picks the daemon manager implementation from the settings.
      mDaemonManager = DaemonManagerFactory.CreateDaemonManager(mDebuggingSettings);

      // The thread executes run(); naming it after the runtime type makes a subclass show under
      // its own name.
      thread = new Thread(new ThreadStart(run));

      thread.Name = this.GetType().Name;

      InitTrace.exit(FileMarks.InitExit, 0);
    }

    public void start()
    {
      // Thread.Start throws if called a second time, so start() can only be called once.
      StartTrace.enter("RouterThread.start()", traceDebugger, 4, fileName, FileMarks.StartEnter);

      thread.Start();

      StartTrace.exit(FileMarks.StartExit, 0);
    }

    // initializes the session with the router
    // - starts the daemon manager
    // - calls commandManager.initSession()
    // - calls reportHandler.initSession()
    public void initSession()
    {
      InitSessionTrace.enter("RouterThread.initSession()", traceDebugger, 4, fileName, FileMarks.InitSessionEnter);
      // A second call while a session is active is traced as an error and returns without
      // throwing.
      if (commandManager.ActiveSession)
      {
        InitSessionTrace.error(FileMarks.InitSessionNoActiveSession, "RouterThread.initSession() called when there is already an active session.", 0);
      }
      else
      {
        // Steps run in this order; if one throws, the later ones are skipped, the exception is
        // traced and rethrown, and run() still does its cleanup.
        try
        {
          mDaemonManager.start();

          commandManager.initSession();

          reportHandler.initSession();
        }
        catch (Exception exc)
        {
          InitSessionTrace.text(FileMarks.InitSessionMessage0, exc.ToString());
          throw exc;
        }
      }
      InitSessionTrace.exit(FileMarks.InitSessionExit, 0);
    }

    /// <summary>
    /// Returns true when the worker should stop; each call performs exactly one pass.
    /// </summary>
    public bool loop()
    {
      LoopTrace.enter("RouterThread.loop()", traceDebugger, 8, fileName, FileMarks.LoopEnter);
      bool lret = false;

      Payload commandData = null;

      bool more = true;

      // Drains the queue until dequeue returns null, so every queued command is sent before any
      // reports are handled.
      while (more)
      {
        commandData = mCommandComposer.dequeue();

        if (commandData == null)
        {
          more = false;
        }
        else
        {
          sendCommand(commandData);
        }
      }

      // Reports are handled on every pass, even when no command was sent.
      handleReports();

      if (!lret)
      {
        bool locked = false;
        // Reading the flag under the same lock that shutdown() uses to write it makes the write
        // visible to this thread.
        try
        {
          Monitor.Enter(this, ref locked);
          lret = mTerminated;
        }
        finally
        {
          if (locked)
          {
            Monitor.Exit(this);
          }
        }

        if (lret)
          LoopTrace.text(FileMarks.LoopText0, "loop terminated by flag");

        // Zero timeout makes this a poll: another process can set the named stop event, and the
        // worker notices it on its next pass without ever blocking here.
        if (!lret && mStopEvent != null)
        {
          lret = mStopEvent.WaitOne(0, false);
          if (lret)
            LoopTrace.text(0, "loop terminated by stop event");
        }
      }
      LoopTrace.exit(FileMarks.LoopExit, lret ? 1 : 0);

      return lret;
    }

    public void run()
    {
      // With a 100 ms sleep, a shutdown request made just after a pass is seen roughly 100 ms
      // later, once the next pass ends.
      RunTrace.enter("RouterThread.run()", traceDebugger, 4, fileName, FileMarks.RunEnter);
      try
      {
        initSession();

        bool terminate = false;
        while (!terminate)
        {
          terminate = loop();

          if (!terminate)
          {
            Thread.Sleep(mSleepTime);
          }
        }
      }
      catch (ThreadAbortException)
      {
        // ResetAbort cancels the pending abort, so the finally block and the cleanup after it run
        // and the method returns normally.
        RunTrace.text(FileMarks.RunThreadAbort, "thread abort requested.");
        Thread.ResetAbort();
      }
      catch (DB2Exception db2Exc)
      {
        // For each error in the DB2Exception, the trace gets its index, message, native error,
        // source and SQLState, while the debug output gets only its message.
        DebugOutput.OutputDebugString(ResourceIDs.FatalException + "\n");

        for (int i = 0; i < db2Exc.Errors.Count; i++)
        {
          String exc = i + ": " + db2Exc.Errors[i].Message + ": " + db2Exc.Errors[i].NativeError + ": " + db2Exc.Errors[i].Source + ": " + db2Exc.Errors[i].SQLState;
          RunTrace.error(FileMarks.RunException4, exc, 0);
          DebugOutput.OutputDebugString(db2Exc.Errors[i].Message + "\n");
        }

        RunTrace.error(FileMarks.RunException5, db2Exc.StackTrace, 0);
      }
      catch (Exception exc)
      {
        DebugOutput.OutputDebugString(ResourceIDs.FatalException + "\n");
        DebugOutput.OutputDebugString(exc.Message + "\n");
        RunTrace.error(FileMarks.RunException6, exc.ToString(), 0);
      }
      finally
      {
        // Set whether the session opened or failed, and before the session is torn down.
        if (mStartEvent != null)
        {
          mStartEvent.Set();
        }

        // Teardown order is report handler, then router session, then daemon.
        reportHandler.endSession();

        killSession();

        try
        {
          // Exceptions from stopping the daemon are discarded so that the event and output cleanup
          // below still runs.
          mDaemonManager.stop();
        }
        catch (Exception)
        {
        }
      }

      // This cleanup runs only if the finally block completes without throwing.
      if (mDebugOutput != null)
      {
        DebugOutput.RemoveDebugOutput(mDebugOutput);
        mDebugOutput = null;
      }
      
      if (mThreadEndEvent != null)
      {
        // Signalled before it is closed so that a waiter in another process sees the thread end.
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

    // terminates the session with the router
    // - locks the commandManager
    // - calls commandManager.killSession()
    // - unlocks the commandManager
    private void killSession()
    {
      // Called both by the worker at the end of run() and by the monitor() helper thread; locking
      // commandManager stops the two from killing the session at once.
      KillSessionTrace.text(FileMarks.KillSessionLockingCommandManager0, "locking commandManager");
      bool locked = false;
      CommandManager lockedManager = null;
      try
      {
        // lockedManager keeps the exact object that was locked so Monitor.Exit releases that same
        // object.
        Monitor.Enter(lockedManager = commandManager, ref locked);
        KillSessionTrace.text(FileMarks.KillSessionLockedCommandManager0, "locked commandManager");

        try
        {
          // The ActiveSession check makes a second call a no-op once the session is gone.
          if (commandManager.ActiveSession)
            commandManager.killSession();
        }
        catch (DB2Exception exc)
        {
          // DB2 and other exceptions go to the shared handlers and are not rethrown, so callers
          // always continue with their own cleanup.
          ExceptionHandlers.HandleDB2Exception(KillSessionTrace, exc, FileMarks.KillSessionException0);
        }
        catch (System.Exception exc)
        {
          ExceptionHandlers.HandleException(KillSessionTrace, exc, FileMarks.KillSessionException1);
        }
      }
      finally
      {
        if (locked)
        {
          Monitor.Exit(lockedManager);
        }
      }
      KillSessionTrace.text(FileMarks.KillSessionUnlockedCommandManager0, "unlocked commandManager");
      KillSessionTrace.exit(0, 0);
    }

    private void sendCommand(Payload commandData)
    {
      SendCommandTrace.enter("RouterThread.sendCommand(Payload)", traceDebugger, 4, fileName, FileMarks.SendCommandEnter);

      // Errors from send are not caught here; they propagate through loop() to run()'s handlers
      // and end the worker.
      commandManager.send(commandData);

      SendCommandTrace.exit(FileMarks.SendCommandExit, 0);
    }

    private void handleReports()
    {
      HandleReportsTrace.enter("RouterThread.handleReports()", traceDebugger, 8, fileName, FileMarks.HandleReportsEnter);

      // Keeps fetching while getReport returns data and hasMoreReports, read before the report is
      // dispatched, is still true.
      bool more = true;

      while (more)
      {
        Payload reportData = commandManager.getReport();

        if (reportData != null)
        {
          more = commandManager.hasMoreReports;
          reportHandler.invoke(reportData.xmlString, reportData.binData);
        }
        else
        {
          more = false;
        }
      }

      HandleReportsTrace.exit(FileMarks.HandleReportsExit, 0);
    }

    public CommandComposer CmdComposer
    {
      get
      {
        GetCmdComposerTrace.enter("RouterThread.CmdComposer", traceDebugger, 4, fileName, FileMarks.GetCmdComposerEnter);

        // The exit value traced is 1 when a composer is set and 0 when it is null.
        GetCmdComposerTrace.exit(FileMarks.GetCmdComposerExit, (mCommandComposer != null ? 1 : 0));

        return mCommandComposer;
      }
    }

    /// <summary>
    /// Only requests termination and returns without waiting; the worker sees mTerminated at the
    /// end of its current pass.
    /// </summary>
    public void shutdown()
    {
      ShutdownTrace.enter("RouterThread.shutdown()", traceDebugger, 4, fileName, FileMarks.ShutdownEnter);

      bool locked = false;

      bool requested = false;

      try
      {
        Monitor.Enter(this, ref locked);
        requested = mShuttingDown;
        if (!requested)
        {
          mShuttingDown = true;
        }
      }
      finally
      {
        if (locked)
        {
          Monitor.Exit(this);
        }
      }

      // Only the first caller gets past this check, because the test and the set of mShuttingDown
      // happened under one lock.
      if (!requested)
      {
        ShutdownTrace.text(FileMarks.ShutdownText0, "shutdown initiated");

        ShutdownTrace.text(FileMarks.ShutdownText1, "requesting termination through flag");

        // Tell the thread to join with the rest of the worker threads
        locked = false;

        try
        {
          // The flag is written in its own locked block, pairing with the locked read in loop().
          Monitor.Enter(this, ref locked);
          mTerminated = true;
        }
        finally
        {
          if (locked)
          {
            Monitor.Exit(this);
          }
        }
        ShutdownTrace.text(FileMarks.ShutdownText2, "requested termination through flag");
      }
      else
      {
        ShutdownTrace.text(FileMarks.ShutdownText3, "duplicate shutdown request ignored.");
      }
      ShutdownTrace.exit(FileMarks.ShutdownExit, 0);
    }

    /// <summary>
    /// Returns true when the thread is null or already finished; otherwise returns whether it ended
    /// within waitTime milliseconds.
    /// </summary>
    private bool join(int waitTime)
    {
      JoinTrace.enter("RouterThread.join(int)", traceDebugger, 4, fileName, FileMarks.JoinEnter);
      bool lret = true;
      if (thread != null && thread.IsAlive)
      {
        lret = thread.Join(waitTime);
      }
      JoinTrace.exit(FileMarks.JoinExit, (lret ? 1 : 0));
      return lret;
    }

    public void abort()
    {
      // Returns at once; the waiting and the session kill happen on a separate thread running
      // monitor().
      AbortTrace.enter("RouterThread.abort()", traceDebugger, 2, fileName, FileMarks.AbortEnter);

      Thread abortThread = new Thread(new ThreadStart(monitor));

      abortThread.Start();

      AbortTrace.exit(FileMarks.AbortExit, 0);
    }

    public void monitor()
    {
      MonitorTrace.enter("RouterThread.monitor()", traceDebugger, 3, fileName, FileMarks.MonitorEnter);

      Thread threadToKill = null;

      // Waits up to 3000 ms for the worker; the result is not checked, and the code continues
      // either way.
      join(3000);

      bool locked = false;
      try
      {
        // The thread reference is read under the instance lock.
        Monitor.Enter(this, ref locked);
        threadToKill = thread;
      }
      finally
      {
        if (locked)
        {
          Monitor.Exit(this);
        }
      }

      if (threadToKill != null)
      {
        // Here the worker's state is only written to the trace.
        if (threadToKill.IsAlive)
        {
          MonitorTrace.text(FileMarks.MonitorMessage0, "router thread is alive and is being aborted");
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

      // The session is killed whether or not the worker has ended; killSession's lock and
      // active-session check keep this from clashing with the worker's own call.
      killSession();

      MonitorTrace.exit(FileMarks.MonitorExit, 0);
    }
  }
}
