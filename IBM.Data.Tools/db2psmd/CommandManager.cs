/*
 * Runs one debug session against a DB2 server by executing commands that a command builder
 * prepares for a shared connection. The constructor takes the settings, creates the connection and
 * builds the commands but opens nothing. initSession opens the connection, starts one
 * read-committed transaction and runs the init command. getReport and send then exchange Payloads
 * inside that same transaction, and each call checks a RESULT output parameter. killSession marks
 * the session inactive, runs the kill command, then commits and closes. The finalizer rolls back a
 * transaction that is still set and closes the connection.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbtk;

namespace IBM.Data.Tools.db2psmd
{
  [ComVisible(false)]
  public class CommandManager
  {
    /// <summary>
    /// Creates the connection and commands but does not connect; the server sees nothing until
    /// initSession runs.
    /// </summary>
    public CommandManager(DebuggingSettings debuggingSettings)
    {
      CommandManagerCtorTrace.enter("CommandManager.CommandManager(string)", traceDebugger, 4, fileName, 1);
      _init(debuggingSettings);
      CommandManagerCtorTrace.exit(2, 0);
    }

    /// <summary>
    /// Runs on the finalizer thread. A transaction still set here means close never ran, so the
    /// work is rolled back rather than committed as close does.
    /// </summary>
    ~CommandManager()
    {
      CommandManagerDtorTrace.enter("CommandManager.~CommandManager()", traceDebugger, 4, fileName, 55);
      if (xaction != null)
      {
        try 
        {
          xaction.Rollback();
        }
        catch (DB2Exception de)
        {
          // Exceptions go to the handlers instead of propagating, so the connection is still
          // closed after a failed rollback.
          Debugger.ExceptionHandlers.HandleDB2Exception(CommandManagerDtorTrace, de, 57);
        }
        catch (Exception e)
        {
          Debugger.ExceptionHandlers.HandleException(CommandManagerDtorTrace, e, 58);
        }

        // Cleared even when Rollback threw, so the rollback is never attempted twice.
        xaction = null;
      }
      if (mConnection != null)
      {
        try
        {
          mConnection.Close();
        }
        catch (DB2Exception de)
        {
          Debugger.ExceptionHandlers.HandleDB2Exception(CommandManagerDtorTrace, de, 59);
        }
        catch (Exception e)
        {
          Debugger.ExceptionHandlers.HandleException(CommandManagerDtorTrace, e, 60);
        }

        mConnection = null;
      }
      // Records in the trace any instance collected while its session was still marked active,
      // meaning killSession never ran after a successful connect.
      CommandManagerDtorTrace.assert(!mActiveSession, 80, "session has not been killed");
      CommandManagerDtorTrace.exit(56, 0);
    }

    /// <summary>
    /// The session id stays -1 unless the settings supply one. With no connection string, the
    /// connection is created without one and mConnectionString stays null.
    /// </summary>
    private void _init(DebuggingSettings debuggingSettings)
    {
      InitTrace.enter("CommandManager._init(string)", traceDebugger, 4, fileName, 3);
      InitTrace.assert(debuggingSettings != null, 5, "null debuggingSettings in CommandManager.init");
      if (debuggingSettings.hasSessionID())
      {
        mSessionId = debuggingSettings.getSessionID();
      }
      mDebuggingSettings = debuggingSettings;
      string connectionString = mDebuggingSettings.getConnectionString();
      if (connectionString != null)
      {
        mConnectionString = connectionString;
        mConnection = new DB2Connection(connectionString);
      }
      else
      {
        mConnection = new DB2Connection();
      }

      InitTrace.text(0, "calling DBCommandBuilderFactory.createDBCommandBuilder");
      // The factory picks the builder from the settings, and build prepares its commands for
      // mConnection before any of them is read.
      mCommandBuilder = DBCommandBuilderFactory.createDBCommandBuilder(mDebuggingSettings);

      InitTrace.text(0, "CommandBuilder created");
      mCommandBuilder.build(mConnection);

      // Only the report and send commands are cached. The init and kill commands are read from the
      // builder each time they run.
      getReportCommand = mCommandBuilder.GetReportCommand;
      sendCommand = mCommandBuilder.SendCommand;

      InitTrace.exit(4, 0);
    }

    /// <summary>
    /// Starts true before any report is fetched. After that it mirrors only the last getReport
    /// call.
    /// </summary>
    public bool hasMoreReports
    {
      get
      {
        GetHasMoreReportsTrace.enter("CommandManager.hasMoreReports", traceDebugger, 4, fileName, 8);
        GetHasMoreReportsTrace.exit(9, mHasMoreReports ? 1 : 0);
        return mHasMoreReports;
      }
    }

    /// <summary>
    /// Read under lock(this), the same lock killSession holds while it clears the flag, so a reader
    /// sees either the old or the cleared value.
    /// </summary>
    public bool ActiveSession
    {
      get
      {
        GetActiveSessionTrace.enter("CommandManager.ActiveSession", traceDebugger, 4, fileName, 10);
        bool returnedValue = false;
        GetActiveSessionTrace.text(11, "locking this");
        lock (this)
        {
          GetActiveSessionTrace.text(12, "locked this");
          returnedValue = mActiveSession;
        }
        GetActiveSessionTrace.text(13, "unlocked this");

        GetActiveSessionTrace.exit(14, returnedValue ? 1 : 0);
        return  returnedValue;
      }
    }

    /// <summary>
    /// Opens the connection and starts the single read-committed transaction that every later
    /// command is attached to. If Open or BeginTransaction throws, the exception reaches
    /// initSession's caller and mActiveSession stays false, so killSession later skips the kill
    /// command.
    /// </summary>
    private void connect()
    {
      ConnectTrace.enter("CommandManager.connect()", traceDebugger, 4, fileName, 15);
      mConnection.ConnectionString = mConnectionString;
      // open and initiate
      System.DateTime tnow = DateTime.Now;
      // Timestamps use seven fractional digits, for example 14:03:27.1234567, to time the Open and
      // BeginTransaction calls.
      ConnectTrace.text(73, "starting mConnection.Open " + tnow.ToString("HH:mm:ss.fffffff"));
      mConnection.Open();
      tnow = DateTime.Now;
      ConnectTrace.text(74, "starting mConnection.BeginTransation " + tnow.ToString("HH:mm:ss.fffffff"));
      xaction = mConnection.BeginTransaction(IsolationLevel.ReadCommitted);
      tnow = DateTime.Now;
      ConnectTrace.text(75, "completed mConnection.BeginTransation " + tnow.ToString("HH:mm:ss.fffffff"));
      mActiveSession = true;

      ConnectTrace.exit(16, 0);
    }

    /// <summary>
    /// Fetches one report for this session. It returns a Payload only on OK. A listed error code
    /// throws. Any other code, such as TIMEOUT, returns null with hasMoreReports false.
    /// </summary>
    public Payload getReport()
    {
      GetReportTrace.enter("CommandManager.getReport()", traceDebugger, 8, fileName, 17);
      int result = 0;
      Payload payload = null;
      GetReportTrace.assert(getReportCommand!=null, 0, "getReportCommand == null");
      DB2Command _getReportCommand = getReportCommand;

      // Reset before the call, so a throw or a non-OK result never leaves an earlier true in
      // place.
      mHasMoreReports = false;
      // The session id is sent as a double, so the default -1 goes out as -1.0.
      _getReportCommand.Parameters["SESSIONID"].Value = (double)mSessionId;
      // WAITTIME is always 100, because nothing in the class changes mWaitTime.
      _getReportCommand.Parameters["WAITTIME"].Value = mWaitTime;
      // These sizes cap how much the XMLDATA and BINDATA output parameters can return: 32700 and
      // 32767.
      _getReportCommand.Parameters["XMLDATA"].Size = 32700;
      // HOST and PORT are only traced here and never set by this class. A present parameter needs
      // a non-null Value for ToString to succeed.
      if (_getReportCommand.Parameters.Contains("HOST"))
      {
        GetReportTrace.text(0, "GetReport HOST parameter value " + _getReportCommand.Parameters["HOST"].Value.ToString());
      }
      else
      {
        GetReportTrace.text(0, "GetReport does not have HOST parameter");
      }

      if (_getReportCommand.Parameters.Contains("PORT"))
      {
        GetReportTrace.text(0, "GetReport PORT parameter value " + _getReportCommand.Parameters["PORT"].Value.ToString());
      }
      else
      {
        GetReportTrace.text(0, "GetReport does not have PORT parameter");
      }

      _getReportCommand.Parameters["BINDATA"].Size = 32767;
      // Attaches the call to the session transaction opened in connect, so it runs on the same
      // unit of work as the init command.
      _getReportCommand.Transaction = xaction;

      _getReportCommand.ExecuteNonQuery();

      // The int is turned into text and parsed back by Enum.Parse. A number that matches no member
      // still parses, as an unnamed value, and falls to the default branch.
      result = (int)_getReportCommand.Parameters["RESULT"].Value;
      ResultCodes _result = (ResultCodes)Enum.Parse(typeof(ResultCodes), result.ToString());
      switch (_result)
      {
        case ResultCodes.OK:
          // XMLDATA must hold a string and BINDATA a byte array, or the casts below throw.
          payload = new Payload();

          DB2Parameter p;

          p = _getReportCommand.Parameters["XMLDATA"];
          payload.xmlString = (string)p.Value;

          p = _getReportCommand.Parameters["BINDATA"];
          // Logs the binary parameter's DB2 type, size and runtime value type before the cast, so
          // a cast failure can be diagnosed from the trace.
          string dbtype = p.DB2Type.ToString();
          int size = p.Size;
          string vtype = p.Value.GetType().ToString();
          string message = string.Format("parameter DB2Type={0}, Size={1}, ValueType={2}", dbtype, size, vtype);
          GetReportTrace.text(65, message);
          payload.binData = (byte[])p.Value;

          p = _getReportCommand.Parameters["MOREDATA"];
          // A MOREDATA value of 1 or more sets the flag. A value of 0 or less leaves it false from
          // the reset above.
          mHasMoreReports = ( (int)p.Value > 0 ? true : false);

          break;
        // These four codes end the report loop with an exception. OK is handled above, and
        // anything else returns null.
        case ResultCodes.DUPLICATE:
        case ResultCodes.NOMEMORY:
        case ResultCodes.INVALID:
        case ResultCodes.FAILED:
          GetReportTrace.error(18, "getReport failed.", (int)_result);
          throw new Debugger.DebuggerException(Debugger.ResourceIDs.ProtocolError);
        default:
          break;
      }
      GetReportTrace.exit(25, (payload == null ? 0 : 1));
      return payload;
    }

    /// <summary>
    /// Delivers a payload to the server inside the session transaction. payload, its xmlString and
    /// its binData must all be non-null, because their lengths are read. A non-error result returns
    /// with no value, so a caller cannot tell OK from REJECT here.
    /// </summary>
    public void send(Payload payload)
    {
      SendTrace.enter("CommandManager.send(Payload)", traceDebugger, 4, fileName, 26);
      int result = 0;

      SendTrace.assert(sendCommand != null, 0, "sendCommand == null");
      DB2Command _sendCommand = sendCommand;

      _sendCommand.Parameters["SESSIONID"].Value = (double)mSessionId;
      SendTrace.text(76, string.Format("SessionId: {0}", mSessionId));
      _sendCommand.Parameters["XMLDATA"].Value = payload.xmlString;
      // Sizes match the data exactly, for example a 10-character string gets Size 10, where
      // getReport uses fixed sizes.
      _sendCommand.Parameters["XMLDATA"].Size = payload.xmlString.Length;
      _sendCommand.Parameters["BINDATA"].Value = payload.binData;
      int length = payload.binData.Length;
      _sendCommand.Parameters["BINDATA"].Size = length;
      string message = string.Format("payload.binData.Length == {0}", length);
      SendTrace.text(67, message);
      if (_sendCommand.Parameters.Contains("HOST"))
      {
        SendTrace.text(0, "SendCommand HOST parameter value " + _sendCommand.Parameters["HOST"].Value.ToString());
      }
      else
      {
        SendTrace.text(0, "SendCommand does not have HOST parameter");
      }

      if (_sendCommand.Parameters.Contains("PORT"))
      {
        SendTrace.text(0, "SendCommand PORT parameter value " + _sendCommand.Parameters["PORT"].Value.ToString());
      }
      else
      {
        SendTrace.text(0, "SendCommand does not have PORT parameter");
      }
      _sendCommand.Transaction = xaction;

      _sendCommand.ExecuteNonQuery();

      result = (int)_sendCommand.Parameters["RESULT"].Value;
      // Unlike getReport, send also treats NOTFOUND and TIMEOUT as failures.
      ResultCodes _result = (ResultCodes)Enum.Parse(typeof(ResultCodes), result.ToString());
      switch (_result)
      {
        // OK, REJECT, COMPLETE, CONNECT_FAILED, BIND_FAILED are not failures
        // just done or not accepted for processing
        case ResultCodes.DUPLICATE:
        case ResultCodes.NOMEMORY:
        case ResultCodes.NOTFOUND:
        case ResultCodes.INVALID:
        case ResultCodes.FAILED:
        case ResultCodes.TIMEOUT:
          SendTrace.error(32, "send failed.", (int)_result);
          throw new Debugger.DebuggerException(Debugger.ResourceIDs.ProtocolError);
        default:
          break;
      }
      SendTrace.exit(33, 0);
    }

    /// <summary>
    /// Must run before getReport or send, because connect opens the connection and transaction they
    /// attach to. If the init command returns an error code, ProtocolException is thrown but the
    /// connection stays open, the transaction stays live and mActiveSession stays true. killSession
    /// is then still needed to close them.
    /// </summary>
    public void initSession()
    {
      InitSessionTrace.enter("CommandManager.initSession()", traceDebugger, 4, fileName, 34);
      connect();
      InitSessionTrace.assert(mCommandBuilder != null, 0, "mCommandBuilder == null");
      // Read fresh from the builder. Its Connection is not set here, unlike the kill command's.
      DB2Command _initSessionCommand = mCommandBuilder.InitSessionCommand;
      InitSessionTrace.text(71, string.Format("InitSession:    SessionID: {0}", mSessionId));

      _initSessionCommand.Parameters["SESSIONID"].Value = (double)mSessionId;
      InitSessionTrace.text(77, string.Format("SessionId: {0}", mSessionId));
      if (_initSessionCommand.Parameters.Contains("HOST"))
      {
        InitSessionTrace.text(0, "InitSession HOST parameter value " + _initSessionCommand.Parameters["HOST"].Value.ToString());
      }
      else
      {
        InitSessionTrace.text(0, "InitSession does not have HOST parameter");
      }

      if (_initSessionCommand.Parameters.Contains("PORT"))
      {
        InitSessionTrace.text(0, "InitSession PORT parameter value " + _initSessionCommand.Parameters["PORT"].Value.ToString());
      }
      else
      {
        InitSessionTrace.text(0, "InitSession does not have PORT parameter");
      }
      _initSessionCommand.Transaction = xaction;
      // The command text is traced so the exact statement sent at session start appears in the
      // log.
      InitSessionTrace.text(0, "initSession command text: " + _initSessionCommand.CommandText);
      InitSessionTrace.text(0, "calling initSessionCommand.ExecuteNonQuery");
      _initSessionCommand.ExecuteNonQuery();
      InitSessionTrace.text(0, "returned from initSessionCommand.ExecuteNonQuery");

      int result = (int)_initSessionCommand.Parameters["RESULT"].Value;
      ResultCodes _result = (ResultCodes)Enum.Parse(typeof(ResultCodes), result.ToString());
      switch (_result)
      {
        // OK, REJECT, COMPLETE, CONNECT_FAILED, BIND_FAILED are not failures
        // just done or not accepted for processing
        case ResultCodes.DUPLICATE:
        case ResultCodes.NOMEMORY:
        case ResultCodes.NOTFOUND:
        case ResultCodes.INVALID:
        case ResultCodes.FAILED:
        case ResultCodes.TIMEOUT:
          InitSessionTrace.error(38, "Init failed", (int)_result);
          throw new Debugger.ProtocolException();
        default:
          break;
      }
      InitSessionTrace.exit(39, 0);
    }

    /// <summary>
    /// Ends the session once. The flag is read and cleared under the lock before anything else, so
    /// only the first of repeated or concurrent calls sees wasActive true. That call runs the kill
    /// command and close, and later calls only trace. A session that never became active runs
    /// nothing and does not close the connection.
    /// </summary>
    public void killSession()
    {
      KillSessionTrace.enter("CommandManager.killSession()", traceDebugger, 4, fileName, 40);
      KillSessionTrace.text(49, "Killing session with session id=" + mSessionId);

      bool wasActive = false;
      KillSessionTrace.text(68, "Locking this");
      lock(this)
      {
        KillSessionTrace.text(69, "Locked this");
        wasActive = mActiveSession;
        mActiveSession = false;
      }
      KillSessionTrace.text(70, "Locked this");
      // mCommandBuilder is checked because the command comes from it. A null builder skips both
      // the kill command and close.
      if (wasActive && mCommandBuilder != null)
      {
        DB2Command _killSessionCommand = mCommandBuilder.KillSessionCommand;

        _killSessionCommand.Parameters["SESSIONID"].Value = (double)mSessionId;
        SendTrace.text(78, string.Format("KillSession:    SessionID: {0}", mSessionId));
        if (_killSessionCommand.Parameters.Contains("HOST"))
        {
          KillSessionTrace.text(0, "KillSession HOST parameter value " + _killSessionCommand.Parameters["HOST"].Value.ToString());
        }
        else
        {
          KillSessionTrace.text(0, "KillSession does not have HOST parameter");
        }

        if (_killSessionCommand.Parameters.Contains("PORT"))
        {
          KillSessionTrace.text(0, "KillSession PORT parameter value " + _killSessionCommand.Parameters["PORT"].Value.ToString());
        }
        else
        {
          KillSessionTrace.text(0, "KillSession does not have PORT parameter");
        }
        // Sets the connection explicitly before the command runs, and the transaction from connect
        // follows.
        _killSessionCommand.Connection = mConnection;
        _killSessionCommand.Transaction = xaction;
        try
        {
          KillSessionTrace.text(0, "calling killSessionCommand.ExecuteNonQuery");
          _killSessionCommand.ExecuteNonQuery();
          KillSessionTrace.text(0, "returned from killSessionCommand.ExecuteNonQuery");

          // REJECT, COMPLETE and other unlisted codes match no case and fall through silently
          // before close runs.
          int result = (int)_killSessionCommand.Parameters["RESULT"].Value;
          ResultCodes _result = (ResultCodes)Enum.Parse(typeof(ResultCodes), result.ToString());
          switch (_result)
          {
            case ResultCodes.OK:
              KillSessionTrace.text(79, "kill session succeeded");
              break;

            // OK, REJECT, COMPLETE, CONNECT_FAILED, BIND_FAILED are not failures
            // just done or not accepted for processing
            case ResultCodes.DUPLICATE:
            case ResultCodes.NOMEMORY:
            case ResultCodes.NOTFOUND:
            case ResultCodes.INVALID:
            case ResultCodes.FAILED:
            case ResultCodes.TIMEOUT:
              KillSessionTrace.error(44, "kill session failed", (int)_result);
              // A failure throws, and the session is already marked inactive; close still runs
              // from the finally block below.
              throw new Debugger.ProtocolException();
          }
        }
        finally
        {
          // Runs whether the kill routine succeeded, failed or threw; the commit then makes the
          // session's work permanent and the connection is closed.
          close();
        }
      }
    }

    /// <summary>
    /// Commits the session transaction, unlike the finalizer's rollback, then closes the
    /// connection. Errors from either step go to the exception handlers instead of propagating out
    /// of these try blocks. Both fields are nulled, so a later finalizer skips both steps.
    /// </summary>
    private void close()
    {
      CloseTrace.enter("CommandManager.close()", traceDebugger, 4, fileName, 46);
      if (xaction != null)
      {
        try
        {
          System.DateTime tnow = DateTime.Now;
          CloseTrace.text(0, "starting xaction.Commit " + tnow.ToString("HH:mm:ss.fffffff"));
          xaction.Commit();
        }
        catch (DB2Exception de)
        {
          Debugger.ExceptionHandlers.HandleDB2Exception(CloseTrace, de, 61);
        }
        catch (Exception e)
        {
          Debugger.ExceptionHandlers.HandleException(CloseTrace, e, 62);
        }

        // Cleared even when Commit threw, so the finalizer does not roll back a transaction that
        // close already tried to end.
        xaction = null;
      }
      if (mConnection != null)
      {
        try
        {
          System.DateTime tnow = DateTime.Now;
          CloseTrace.text(0, "starting mConnection.Close " + tnow.ToString("HH:mm:ss.fffffff"));
          mConnection.Close();
        }
        catch (DB2Exception de)
        {
          Debugger.ExceptionHandlers.HandleDB2Exception(CloseTrace, de, 63);
        }
        catch (Exception e)
        {
          Debugger.ExceptionHandlers.HandleException(CloseTrace, e, 64);
        }

        mConnection = null;
      }
      CloseTrace.exit(47, 0);
    }

    /// <summary>
    /// Named trace-mark numbers. The methods pass the same values as literals, for example 46 and
    /// 47 in close match CloseEnter and CloseExit, and nothing in the class reads these constants.
    /// Some numbers, such as 22 and 51, have no entry.
    /// </summary>
    [ComVisible(false)]
    private struct FileMarks
    {
      public const int CommandManagerCtorEnter = 1;
      public const int CommandManagerCtorExit = 2;
      public const int InitEnter = 3;
      public const int InitExit = 4;
      public const int InitAssert0 = 5;
      public const int SetSessionIdEnter = 6;
      public const int SetSessionIdExit = 7;
      public const int GetHasMoreReportsEnter = 8;
      public const int GetHasMoreReportsExit = 9;
      public const int GetActiveSessionEnter = 10;
      public const int GetActiveSessionLockingThis = 11;
      public const int GetActiveSessionLockedThis = 12;
      public const int GetActiveSessionUnlockedThis = 13;
      public const int GetActiveSessionExit = 14;
      public const int ConnectEnter = 15;
      public const int ConnectExit = 16;
      public const int GetReportEnter = 17;
      public const int GetReportError0 = 18;
      public const int GetReportLockingThis = 19;
      public const int GetReportLockedThis = 20;
      public const int GetReportUnlockedThis = 21;
      public const int GetReportTimeout = 23;
      public const int GetReportDefault = 24;
      public const int GetReportExit = 25;
      public const int SendEnter = 26;
      public const int SendLockingThis = 27;
      public const int SendLockedThis = 28;
      public const int SendUnlockedThis = 29;
      public const int SendException0 = 30;
      public const int SendException1 = 31;
      public const int SendError0 = 32;
      public const int SendExit = 33;
      public const int InitSessionEnter = 34;
      public const int InitSessionLockingThis = 35;
      public const int InitSessionLockedThis = 36;
      public const int InitSessionUnlockedThis = 37;
      public const int InitSessionError0 = 38;
      public const int InitSessionExit = 39;
      public const int KillSessionEnter = 40;
      public const int KillSessionLockingThis = 41;
      public const int KillSessionLockedThis = 42;
      public const int KillSessionUnlockedThis = 43;
      public const int KillSessionError0 = 44;
      public const int KillSessionExit = 45;
      public const int CloseEnter = 46;
      public const int CloseExit = 47;
      public const int KillSessionAssert0 = 48;
      public const int KillSessionInfo = 49;
      public const int GetReportException0 = 50;
      public const int KillSessionException0 = 52;
      public const int InitSessionException0 = 53;
      public const int ConnectException0 = 54;
      public const int CommandManagerDtorEnter = 55;
      public const int CommandManagerDtorExit = 56;
      public const int CommandManagerDtorException0 = 57;
      public const int CommandManagerDtorException1 = 58;
      public const int CommandManagerDtorException2 = 59;
      public const int CommandManagerDtorException3 = 60;
      public const int CloseException0 = 61;
      public const int CloseException1 = 62;
      public const int CloseException2 = 63;
      public const int CloseException3 = 64;
      public const int GetReportMessage0 = 65;
      public const int SendMessage0 = 66;
      public const int SendMessage1 = 67;
      public const int KillSessionMessage0 = 68;
      public const int KillSessionMessage1 = 69;
      public const int KillSessionMessage2 = 70;
      public const int InitSessionText0 = 71;
      public const int InitSessionText1 = 72;
      public const int ConnectText0 = 73;
      public const int ConnectText1 = 74;
      public const int ConnectText2 = 75;
      public const int SendMessage2 = 76;
      public const int InitText0 = 77;
      public const int KillSessionMessage3 = 78;
      public const int KillSessionText0 = 79;
      public const int CommandManagerDtorAssert0 = 80;
    }

    /// <summary>
    /// Sent as WAITTIME on every getReport call.
    /// </summary>
    private int mWaitTime = 100;//parameter for GET_REPORT
    /// <summary>
    /// -1 until the settings supply an id. It is sent as a double by every command.
    /// </summary>
    private int mSessionId = -1;
    private bool mHasMoreReports = true;
    /// <summary>
    /// Cached from the builder in _init. getReport and send assert they are non-null but do not
    /// rebuild them.
    /// </summary>
    private DB2Command getReportCommand;
    private DB2Command sendCommand;
    private DB2Connection mConnection;
    /// <summary>
    /// The single transaction shared by every command between connect and close. Non-null means the
    /// session's work is still uncommitted.
    /// </summary>
    private DB2Transaction xaction;
    private DebuggingSettings mDebuggingSettings;
    private string mConnectionString;
    private IDBCommandBuilder mCommandBuilder;
    /// <summary>
    /// Set by connect, and cleared under lock(this) by killSession. The finalizer asserts it is
    /// false.
    /// </summary>
    private bool mActiveSession = false;
    private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
    /// <summary>
    /// Static, so every instance shares these trace objects, one per method.
    /// </summary>
    private static CTrace CommandManagerCtorTrace = new CTrace();
    private static CTrace CommandManagerDtorTrace = new CTrace();
    private static CTrace InitTrace = new CTrace();
    private static CTrace GetHasMoreReportsTrace = new CTrace();
    private static CTrace GetActiveSessionTrace = new CTrace();
    private static CTrace ConnectTrace = new CTrace();
    private static CTrace GetReportTrace = new CTrace();
    private static CTrace SendTrace = new CTrace();
    private static CTrace InitSessionTrace = new CTrace();
    private static CTrace KillSessionTrace = new CTrace();
    private static CTrace CloseTrace = new CTrace();
    private const string fileName = "CommandManager.cs";
  }
}
