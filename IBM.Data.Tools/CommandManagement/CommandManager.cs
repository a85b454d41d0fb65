/*
 * Runs a debugging session against DB2 through a fixed sequence of commands. The constructor only
 * prepares an unopened connection and takes reusable read and write commands from a command
 * factory chosen by the settings. Execute opens the connection and starts a ReadCommitted
 * transaction, then runs a session command. Load and SaveData then exchange NamedBlob values
 * inside that same transaction, and Disconnect runs a closing command and then commits and closes.
 * Every command carries the session id, and each output result code is parsed into ResultCodes,
 * with listed error codes raising an exception. The connection, the transaction and the connected
 * flag are shared by all calls, and connected is read and cleared under lock(this).
 */
using System;
using System.Data;
using IBM.Data.DB2;

using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbtk;

namespace IBM.Data.Tools.CommandManagement
{
  /// <summary>
  /// class that provides primitives to back-end database applets
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class CommandManager
  {
    /// <summary>
    /// Passed as the category argument in the first trace call of every member, so all trace output
    /// from this class shares one category.
    /// </summary>
    private const TraceWriter.TraceCategory TraceArea = TraceWriter.TraceCategory.Debugger;
    private const string SourceFile = "CommandManager.cs";

    /// <summary>
    /// Read by Load and written by SaveData; both are created once in Initialize and reused for
    /// every call, so parameter values from one call stay on the command until the next call
    /// overwrites them.
    /// </summary>
    private DB2Command readCommand;
    private DB2Command writeCommand;
    private DB2Connection connection;
    /// <summary>
    /// Created by Connect and attached to every command before it runs. It is set back to null
    /// after the commit in CommitAndClose or the rollback in the finalizer, so neither path acts on
    /// it twice.
    /// </summary>
    private DB2Transaction transaction;
    private DebuggingSettings settings;
    /// <summary>
    /// Stays null when the settings supply no connection string. Connect copies this field back
    /// onto the connection just before opening it.
    /// </summary>
    private string connectionString;
    private CommandFactory commandFactory;
    /// <summary>
    /// Becomes true only after Open and BeginTransaction have both succeeded in Connect. Disconnect
    /// clears it under lock(this), and that is the only place it is cleared.
    /// </summary>
    private bool connected;
    /// <summary>
    /// Sent to the read command on every Load; no code here changes it from 100.
    /// </summary>
    private int fetchLimit = 100;
    /// <summary>
    /// Stays -1 unless the settings report a session id; every command receives it converted to
    /// double, so the default is sent as -1.0.
    /// </summary>
    private int sessionId = -1;
    /// <summary>
    /// Starts true, so a caller that checks before the first Load sees more rows. Load resets it on
    /// each call.
    /// </summary>
    private bool hasMoreRows = true;

    /// <summary>
    /// Each member writes through its own static writer, and each writer is shared by every
    /// instance of the class.
    /// </summary>
    private static TraceWriter constructorTrace = new TraceWriter();
    private static TraceWriter finalizerTrace = new TraceWriter();
    private static TraceWriter initializeTrace = new TraceWriter();
    private static TraceWriter hasMoreRowsTrace = new TraceWriter();
    private static TraceWriter isOpenTrace = new TraceWriter();
    private static TraceWriter connectTrace = new TraceWriter();
    private static TraceWriter loadTrace = new TraceWriter();
    private static TraceWriter saveDataTrace = new TraceWriter();
    private static TraceWriter executeTrace = new TraceWriter();
    private static TraceWriter disconnectTrace = new TraceWriter();
    private static TraceWriter commitTrace = new TraceWriter();

    /// <summary>
    /// Only prepares objects through Initialize; no database connection is opened until Execute
    /// calls Connect.
    /// </summary>
    public CommandManager(DebuggingSettings settings)
    {
      int key = 3;
      constructorTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 1);
      Initialize(settings);
      constructorTrace.a(2, 0);
    }

    /// <summary>
    /// Cleans up whatever CommandManager still holds at finalization: an uncommitted transaction is
    /// rolled back and an open connection is closed. Each step catches and logs its own exceptions,
    /// so the finalizer never throws. After a successful CommitAndClose both fields are already
    /// null and nothing is done here.
    /// </summary>
    ~CommandManager()
    {
      int key = 8;
      finalizerTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 55);
      if (transaction != null)
      {
        try
        {
          transaction.Rollback();
        }
        catch (DB2Exception ex)
        {
          Db2ErrorLogger.WriteDb2Errors(finalizerTrace, ex, 57);
        }
        catch (Exception ex)
        {
          Db2ErrorLogger.WriteException(finalizerTrace, ex, 58);
        }
        transaction = null;
      }
      if (connection != null)
      {
        try
        {
          connection.Close();
        }
        catch (DB2Exception ex)
        {
          Db2ErrorLogger.WriteDb2Errors(finalizerTrace, ex, 59);
        }
        catch (Exception ex)
        {
          Db2ErrorLogger.WriteException(finalizerTrace, ex, 60);
        }
        connection = null;
      }
      finalizerTrace.a(!connected, 80, global::Module.DecodeString("", key));
      finalizerTrace.a(56, 0);
    }

    /// <summary>
    /// The settings argument is dereferenced at once, so it must not be null. Initialize fills
    /// every field that the later calls rely on: sessionId, connectionString, connection,
    /// commandFactory and the two reusable commands.
    /// </summary>
    private void Initialize(DebuggingSettings settings)
    {
      int key = 2;
      initializeTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 3);
      initializeTrace.a(settings != null, 5, global::Module.DecodeString("", key));
      if (settings.hasSessionID())
      {
        sessionId = settings.getSessionID();
      }
      this.settings = settings;
      string connString = this.settings.getConnectionString();
      // Without a connection string the connection is built empty; Connect later assigns the
      // still-null connectionString field to it before Open.
      if (connString != null)
      {
        connectionString = connString;
        connection = new DB2Connection(connString);
      }
      else
      {
        connection = new DB2Connection();
      }
      initializeTrace.c(0, global::Module.DecodeString("", key));
      // The factory is chosen from the settings and then handed the connection before the read and
      // write commands are taken from it.
      commandFactory = CommandFactoryLocator.a(this.settings);
      initializeTrace.c(0, global::Module.DecodeString("", key));
      commandFactory.a(connection);
      readCommand = commandFactory.a();
      writeCommand = commandFactory.c();
      initializeTrace.a(4, 0);
    }

    /// <summary>
    /// Reports the value set by the most recent Load without locking; it is false after any Load
    /// that did not return OK.
    /// </summary>
    public bool HasMoreRows
    {
      get
      {
        int key = 17;
        hasMoreRowsTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 8);
        hasMoreRowsTrace.a(9, hasMoreRows ? 1 : 0);
        return hasMoreRows;
      }
    }

    /// <summary>
    /// Reads connected under the same lock that Disconnect uses to clear it, so a caller sees the
    /// flag either before or after that change, never partway through.
    /// </summary>
    public bool IsOpen
    {
      get
      {
        int key = 16;
        isOpenTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 10);
        bool open = false;
        isOpenTrace.c(11, global::Module.DecodeString("", key));
        lock (this)
        {
          isOpenTrace.c(12, global::Module.DecodeString("", key));
          open = connected;
        }
        isOpenTrace.c(13, global::Module.DecodeString("", key));
        isOpenTrace.a(14, open ? 1 : 0);
        return open;
      }
    }

    /// <summary>
    /// The order matters: the connection string is assigned, the connection is opened, and a
    /// ReadCommitted transaction is begun, with a DateTime.Now value recorded after each step. If
    /// Open or BeginTransaction throws, connected stays false and the exception passes to Execute's
    /// caller.
    /// </summary>
    private void Connect()
    {
      int key = 5;
      connectTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 15);
      connection.ConnectionString = connectionString;
      DateTime now = DateTime.Now;
      connectTrace.c(73, global::Module.DecodeString("", key) + now.ToString(global::Module.DecodeString("", key)));
      connection.Open();
      now = DateTime.Now;
      connectTrace.c(74, global::Module.DecodeString("", key) + now.ToString(global::Module.DecodeString("", key)));
      transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
      now = DateTime.Now;
      connectTrace.c(75, global::Module.DecodeString("", key) + now.ToString(global::Module.DecodeString("", key)));
      connected = true;
      connectTrace.a(16, 0);
    }

    /// <summary>
    /// Runs the read command once and turns its output parameters into one NamedBlob. Returns null
    /// for any non-error code other than OK, and throws DebuggerException with ProtocolError for
    /// DUPLICATE, NOMEMORY, INVALID or FAILED.
    /// </summary>
    public NamedBlob Load()
    {
      int key = 4;
      loadTrace.a(global::Module.DecodeString("", key), TraceArea, 8, global::Module.DecodeString("", key), 17);
      int resultCode = 0;
      NamedBlob blob = null;
      loadTrace.a(readCommand != null, 0, global::Module.DecodeString("", key));
      DB2Command command = readCommand;
      // Cleared before anything runs, so a thrown exception or a non-OK result leaves HasMoreRows
      // false.
      hasMoreRows = false;
      // With no session id in the settings this sends -1.0; the fetch limit of 100 follows.
      command.Parameters[global::Module.DecodeString("", key)].Value = (double)sessionId;
      command.Parameters[global::Module.DecodeString("", key)].Value = fetchLimit;
      command.Parameters[global::Module.DecodeString("", key)].Size = 32700;
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        loadTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        loadTrace.c(0, global::Module.DecodeString("", key));
      }
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        loadTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        loadTrace.c(0, global::Module.DecodeString("", key));
      }
      command.Parameters[global::Module.DecodeString("", key)].Size = 32767;
      // Binds the command to the transaction opened by Connect, so the read takes part in the
      // transaction that Disconnect later commits.
      command.Transaction = transaction;
      command.ExecuteNonQuery();
      resultCode = (int)command.Parameters[global::Module.DecodeString("", key)].Value;
      // Enum.Parse receives the decimal text of the code, for example 0 becomes "0". A numeric
      // string that matches no named member still parses to that number, and that value reaches
      // the default branch.
      ResultCodes result = (ResultCodes)Enum.Parse(typeof(ResultCodes), resultCode.ToString());
      switch (result)
      {
        // Only OK builds a blob: its name and data come from output parameters, and the row count
        // decides HasMoreRows.
        case ResultCodes.OK:
          blob = new NamedBlob();
          DB2Parameter parameter = command.Parameters[global::Module.DecodeString("", key)];
          blob.Name = (string)parameter.Value;
          parameter = command.Parameters[global::Module.DecodeString("", key)];
          // The provider type, size and runtime type of the data parameter are traced before the
          // cast to byte[], which throws InvalidCastException if the value is of any other type.
          string typeName = parameter.DB2Type.ToString();
          int size = parameter.Size;
          string valueType = parameter.Value.GetType().ToString();
          string message = string.Format(global::Module.DecodeString("", key), typeName, size, valueType);
          loadTrace.c(65, message);
          blob.Data = (byte[])parameter.Value;
          parameter = command.Parameters[global::Module.DecodeString("", key)];
          // Any positive count means more rows remain: a count of 3 makes HasMoreRows true, and 0
          // makes it false.
          hasMoreRows = (int)parameter.Value > 0;
          break;
        case ResultCodes.DUPLICATE:
        case ResultCodes.NOMEMORY:
        case ResultCodes.INVALID:
        case ResultCodes.FAILED:
          loadTrace.a(18, global::Module.DecodeString("", key), (int)result);
          throw new DebuggerException(ResourceIDs.ProtocolError);
        // Codes not listed here, such as NOTFOUND or TIMEOUT, fall through, so Load returns null
        // and HasMoreRows remains false.
        default:
          break;
      }
      loadTrace.a(25, blob != null ? 1 : 0);
      return blob;
    }

    /// <summary>
    /// Sends one NamedBlob through the write command within the current transaction. Data, its Name
    /// and its Data must all be non-null, because their lengths are read. Only the listed error
    /// codes throw DebuggerException; OK and every other code return normally, and HasMoreRows is
    /// not changed.
    /// </summary>
    public void SaveData(NamedBlob data)
    {
      int key = 17;
      saveDataTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 26);
      int resultCode = 0;
      saveDataTrace.a(writeCommand != null, 0, global::Module.DecodeString("", key));
      DB2Command command = writeCommand;
      command.Parameters[global::Module.DecodeString("", key)].Value = (double)sessionId;
      saveDataTrace.c(76, string.Format(global::Module.DecodeString("", key), sessionId));
      command.Parameters[global::Module.DecodeString("", key)].Value = data.Name;
      // Parameter sizes match the values exactly: a four-character name gives a size of 4, and a
      // 1024-byte blob gives a size of 1024.
      command.Parameters[global::Module.DecodeString("", key)].Size = data.Name.Length;
      command.Parameters[global::Module.DecodeString("", key)].Value = data.Data;
      int length = data.Data.Length;
      command.Parameters[global::Module.DecodeString("", key)].Size = length;
      string message = string.Format(global::Module.DecodeString("", key), length);
      saveDataTrace.c(67, message);
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        saveDataTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        saveDataTrace.c(0, global::Module.DecodeString("", key));
      }
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        saveDataTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        saveDataTrace.c(0, global::Module.DecodeString("", key));
      }
      // Uses the transaction from Connect, so the written data is only made permanent by the
      // commit in CommitAndClose.
      command.Transaction = transaction;
      command.ExecuteNonQuery();
      resultCode = (int)command.Parameters[global::Module.DecodeString("", key)].Value;
      ResultCodes result = (ResultCodes)Enum.Parse(typeof(ResultCodes), resultCode.ToString());
      switch (result)
      {
        case ResultCodes.DUPLICATE:
        case ResultCodes.NOMEMORY:
        case ResultCodes.NOTFOUND:
        case ResultCodes.INVALID:
        case ResultCodes.FAILED:
        case ResultCodes.TIMEOUT:
          saveDataTrace.a(32, global::Module.DecodeString("", key), (int)result);
          throw new DebuggerException(ResourceIDs.ProtocolError);
        default:
          break;
      }
      saveDataTrace.a(33, 0);
    }

    /// <summary>
    /// Opens the connection and begins the transaction first, then runs the session command built
    /// by the factory. If Connect throws, no command runs. Error codes raise ProtocolException
    /// here, unlike the DebuggerException thrown by Load and SaveData.
    /// </summary>
    public void Execute()
    {
      int key = 9;
      executeTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 34);
      Connect();
      executeTrace.a(commandFactory != null, 0, global::Module.DecodeString("", key));
      DB2Command command = commandFactory.b();
      executeTrace.c(71, string.Format(global::Module.DecodeString("", key), sessionId));
      command.Parameters[global::Module.DecodeString("", key)].Value = (double)sessionId;
      executeTrace.c(77, string.Format(global::Module.DecodeString("", key), sessionId));
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        executeTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        executeTrace.c(0, global::Module.DecodeString("", key));
      }
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        executeTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        executeTrace.c(0, global::Module.DecodeString("", key));
      }
      // Attaches the new command to the transaction just begun, so all later reads and writes
      // share that unit of work.
      command.Transaction = transaction;
      executeTrace.c(0, global::Module.DecodeString("", key) + command.CommandText);
      executeTrace.c(0, global::Module.DecodeString("", key));
      command.ExecuteNonQuery();
      executeTrace.c(0, global::Module.DecodeString("", key));
      int resultCode = (int)command.Parameters[global::Module.DecodeString("", key)].Value;
      // The same parsing rule as in Load applies: unnamed numeric codes go to the default branch
      // and count as success.
      ResultCodes result = (ResultCodes)Enum.Parse(typeof(ResultCodes), resultCode.ToString());
      switch (result)
      {
        case ResultCodes.DUPLICATE:
        case ResultCodes.NOMEMORY:
        case ResultCodes.NOTFOUND:
        case ResultCodes.INVALID:
        case ResultCodes.FAILED:
        case ResultCodes.TIMEOUT:
          executeTrace.a(38, global::Module.DecodeString("", key), (int)result);
          throw new ProtocolException();
        default:
          break;
      }
      executeTrace.a(39, 0);
    }

    /// <summary>
    /// Ends the session at most once per connection, commits, and closes. The connected flag is
    /// read and cleared in one locked step, so when callers race only the first one sees true and
    /// goes on. Every later caller returns without running any command.
    /// </summary>
    public void Disconnect()
    {
      int key = 6;
      disconnectTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 40);
      disconnectTrace.c(49, global::Module.DecodeString("", key) + sessionId);
      bool wasConnected = false;
      disconnectTrace.c(68, global::Module.DecodeString("", key));
      lock (this)
      {
        disconnectTrace.c(69, global::Module.DecodeString("", key));
        wasConnected = connected;
        connected = false;
      }
      disconnectTrace.c(70, global::Module.DecodeString("", key));
      // Nothing was opened, or a prior Disconnect already ran, so there is nothing to close.
      if (!wasConnected)
      {
        return;
      }
      if (commandFactory == null)
      {
        return;
      }
      DB2Command command = commandFactory.f();
      command.Parameters[global::Module.DecodeString("", key)].Value = (double)sessionId;
      saveDataTrace.c(78, string.Format(global::Module.DecodeString("", key), sessionId));
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        disconnectTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        disconnectTrace.c(0, global::Module.DecodeString("", key));
      }
      if (command.Parameters.Contains(global::Module.DecodeString("", key)))
      {
        disconnectTrace.c(0, global::Module.DecodeString("", key) + command.Parameters[global::Module.DecodeString("", key)].Value.ToString());
      }
      else
      {
        disconnectTrace.c(0, global::Module.DecodeString("", key));
      }
      // Unlike the other commands, this one has its connection assigned explicitly before the
      // transaction is attached.
      command.Connection = connection;
      command.Transaction = transaction;
      disconnectTrace.c(0, global::Module.DecodeString("", key));
      command.ExecuteNonQuery();
      disconnectTrace.c(0, global::Module.DecodeString("", key));
      int resultCode = (int)command.Parameters[global::Module.DecodeString("", key)].Value;
      ResultCodes result = (ResultCodes)Enum.Parse(typeof(ResultCodes), resultCode.ToString());
      // OK and any unlisted code both lead to CommitAndClose. The listed error codes throw
      // ProtocolException before the commit, which leaves the transaction and connection open for
      // the finalizer to roll back, while connected is already false.
      switch (result)
      {
        case ResultCodes.OK:
          disconnectTrace.c(79, global::Module.DecodeString("", key));
          CommitAndClose();
          break;
        case ResultCodes.DUPLICATE:
        case ResultCodes.NOMEMORY:
        case ResultCodes.NOTFOUND:
        case ResultCodes.INVALID:
        case ResultCodes.FAILED:
        case ResultCodes.TIMEOUT:
          disconnectTrace.a(44, global::Module.DecodeString("", key), (int)result);
          throw new ProtocolException();
        default:
          CommitAndClose();
          break;
      }
    }

    /// <summary>
    /// Commits and then closes, each step in its own try block. A failed commit is logged and the
    /// connection is still closed, and failures are never rethrown to Disconnect. Both fields are
    /// set to null afterwards, so the finalizer finds nothing to clean up.
    /// </summary>
    private void CommitAndClose()
    {
      int key = 16;
      commitTrace.a(global::Module.DecodeString("", key), TraceArea, 4, global::Module.DecodeString("", key), 46);
      if (transaction != null)
      {
        try
        {
          DateTime now = DateTime.Now;
          commitTrace.c(0, global::Module.DecodeString("", key) + now.ToString(global::Module.DecodeString("", key)));
          transaction.Commit();
        }
        catch (DB2Exception ex)
        {
          Db2ErrorLogger.WriteDb2Errors(commitTrace, ex, 61);
        }
        catch (Exception ex)
        {
          Db2ErrorLogger.WriteException(commitTrace, ex, 62);
        }
        transaction = null;
      }
      if (connection != null)
      {
        try
        {
          DateTime now = DateTime.Now;
          commitTrace.c(0, global::Module.DecodeString("", key) + now.ToString(global::Module.DecodeString("", key)));
          connection.Close();
        }
        catch (DB2Exception ex)
        {
          Db2ErrorLogger.WriteDb2Errors(commitTrace, ex, 63);
        }
        catch (Exception ex)
        {
          Db2ErrorLogger.WriteException(commitTrace, ex, 64);
        }
        connection = null;
      }
      commitTrace.a(47, 0);
    }

    /// <summary>
    /// Groups named integer constants and holds no instance data. The values run from 1 to 80, with
    /// 22 and 51 not assigned, and no value is shared by two names.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    private struct TraceIds
    {
      public const int ReadHandle = 1;

      public const int NewReadHandle = 2;

      public const int DestroyReadHandle = 3;

      public const int WriteCommand = 4;

      public const int NewWriteCommand = 5;

      public const int SendCommand = 6;

      public const int NewSendCommand = 7;

      public const int TerminateCommand = 8;

      public const int FetchCommandStatus = 9;

      public const int ReceiveCommand = 10;

      public const int PerformDetachCommand = 11;

      public const int PerformDetachCommand2 = 12;

      public const int PerformDetachIfConnected = 13;

      public const int PerformDetachIfSafe = 14;

      public const int IsConnected = 15;

      public const int IsConnected2 = 16;

      public const int IsInDebugMode = 17;

      public const int IsInDebugMode2 = 18;

      public const int isSafeForTermination = 19;

      public const int isSafeForTermination2 = 20;

      public const int DoConnect = 21;

      public const int SendExecCommand = 23;

      public const int RecoveryFailure = 24;

      public const int ResultCodesEx = 25;

      public const int ULLConnectError = 26;

      public const int SwitchConnectProtocolError = 27;

      public const int GetCountsUpdatedConnectProtocolError = 28;

      public const int SwitchWriteCommandBeforeStateError2 = 29;

      public const int SwitchWriteCommandBeforeStateError1 = 30;

      public const int SwitchReadCommandBeforeStateError = 31;

      public const int SwitchClose = 32;

      public const int SwitchCloseUpdateFlags = 33;

      public const int SwitchTerminateCommandBeforeStateError2 = 34;

      public const int SwitchTerminateCommandBeforeStateError1 = 35;

      public const int SendCommandTrace1 = 36;

      public const int SendCommandTrace2 = 37;

      public const int SwitchSendCommandStateEx = 38;

      public const int SwitchSendCommandSuccess = 39;

      public const int SwitchDetachCommandBeforeStateError = 40;

      public const int DetachCommandTrace1 = 41;

      public const int DetachCommandTrace2 = 42;

      public const int SwitchPerformDetachCommandStateEx1 = 43;

      public const int SwitchPerformDetachCommandStateEx2 = 44;

      public const int SwitchPerformDetachCommandStateEx3 = 45;

      public const int ULLProcessUFDMessage = 46;

      public const int ULLNoMsgTypeForProcess = 47;

      public const int DoDisconnect = 48;

      public const int DDCloseConnectionEx = 49;

      public const int DDUpdateCounterEntryEx = 50;

      public const int DDUpdateAuxillaryConnManagementEx = 52;

      public const int DDRollbackTransactionEx = 53;

      public const int DDRollbackTransactionNullException0 = 54;

      public const int DDRollbackTransactionEx3 = 55;

      public const int DDRollbackTransactionEx4 = 56;

      public const int DDRollbackTransactionEx5 = 57;

      public const int DDRollbackTransactionNullException = 58;

      public const int DDRollbackTransactionEx6 = 59;

      public const int DDRollbackTransactionEx7 = 60;

      public const int DDRollbackTransactionEx8 = 61;

      public const int DDRollbackTransactionEx9 = 62;

      public const int DDRollbackTransactionEx10 = 63;

      public const int DDCloseConnectionEx2 = 64;

      public const int UpdateCounterTable = 65;

      public const int UpdateCounterTable2 = 66;

      public const int SendCommandToETD = 67;

      public const int SwitchInquireCommandState = 68;

      public const int SwitchInquireCommandState2 = 69;

      public const int CommitDisconnect = 70;

      public const int SendExecution = 71;

      public const int SwitchExecuteCommandState1 = 72;

      public const int SwitchExecuteCommandState2 = 73;

      public const int SwitchExecuteCommandState = 74;

      public const int SendFetchNextMessage = 75;

      public const int UpdateCounterTable3 = 76;

      public const int SwitchReadResultState = 77;

      public const int CorrectDCEntry = 78;

      public const int SwitchExecuteCommand_60995595_0 = 79;

      public const int EP4Exsql_network_worker_60994050_0 = 80;
    }
  }
}
