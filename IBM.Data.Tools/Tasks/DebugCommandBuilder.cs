/*
 * Builds and caches DB2 stored-procedure commands for a debug session: creating it, sending
 * commands to it, fetching its reports and destroying it. The constructor copies the debugger host
 * and port from the settings. Open then runs BuildAllCommands, which calls each builder once,
 * keeps the results in private fields and attaches the given connection to four of them. The
 * public accessors, and the ICommandProvider members that forward to them, return those cached
 * commands. The other interface members call a builder and return a new command with no
 * connection. Every builder fills HOST and PORT from the stored values and leaves the other inputs
 * for the caller to set.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
namespace IBM.Data.Tools.Tasks
{
	/// <summary>
	/// Keeps the type hidden from COM even when its assembly is COM-visible.
	/// </summary>
	[ComVisible(false)]
	public class DebugCommandBuilder : ICommandProvider {
		/// <summary>
		/// Each method traces through its own TraceLog. The fields are static, so every instance
		/// shares them.
		/// </summary>
		private static TraceLog buildTrace = new TraceLog();
		private static TraceLog openTrace = new TraceLog();
		private static TraceLog reportCommandTrace = new TraceLog();
		private static TraceLog initSessionCommandTrace = new TraceLog();
		private static TraceLog sendCommandTrace = new TraceLog();
		private static TraceLog setSessionCommandTrace = new TraceLog();
		private static TraceLog cleanupCommandTrace = new TraceLog();
		private static TraceLog killSessionCommandTrace = new TraceLog();
		private static TraceLog buildInitSessionTrace = new TraceLog();
		private static TraceLog buildSetSessionTrace = new TraceLog();
		private static TraceLog buildSendCommandTrace = new TraceLog();
		private static TraceLog buildGetReportTrace = new TraceLog();
		private static TraceLog buildCleanupSessionTrace = new TraceLog();
		private static TraceLog buildKillSessionTrace = new TraceLog();
		/// <summary>
		/// Passed as the component argument in every trace call that opens a method.
		/// </summary>
		private const TraceLog.TraceLevel TraceComponent = TraceLog.TraceLevel.Tasks;
		private const string FileName = "DBCommandBuilder.cs";
		/// <summary>
		/// Cached commands are null until BuildAllCommands runs. setSessionCommand and
		/// cleanupCommand stay null even afterwards, because their builders return null.
		/// </summary>
		private IBM.Data.DB2.DB2Command reportCommand;
		private IBM.Data.DB2.DB2Command sendCommand;
		private IBM.Data.DB2.DB2Command initSessionCommand;
		private IBM.Data.DB2.DB2Command setSessionCommand;
		private IBM.Data.DB2.DB2Command cleanupCommand;
		private IBM.Data.DB2.DB2Command killSessionCommand;
		protected string ReportSchemaName;
		protected string DebugSchemaName;
		/// <summary>
		/// Copied once in the constructor; a ushort limits the port to 0 through 65535.
		/// </summary>
		private string debuggerHost;
		private ushort debuggerPort;
		/// <summary>
		/// Builders read these names at the moment they run. A derived class that changes them must
		/// do so before Open or BuildAllCommands, because commands already cached keep their old
		/// text.
		/// </summary>
		protected string ReportProcedure = "DB2DEBUG.GET_REPORT";
		protected string SendProcedure = "DB2DEBUG.PUT_COMMAND";
		protected string CreateSessionProcedure = "DB2DEBUG.CREATE_SESSION";
		protected string DestroySessionProcedure = "DB2DEBUG.DESTROY_SESSION";

		/// <summary>
		/// The step numbers 1 through 30 match the literals the trace calls pass. For example,
		/// BuildInitSession opens with 19 and closes with 20.
		/// </summary>
		private struct TraceStep {
			public const int Step1 = 1;
			public const int Step2 = 2;
			public const int Step3 = 3;
			public const int Step4 = 4;
			public const int Step5 = 5;
			public const int Step6 = 6;
			public const int Step7 = 7;
			public const int Step8 = 8;
			public const int Step9 = 9;
			public const int Step10 = 10;
			public const int Step11 = 11;
			public const int Step12 = 12;
			public const int Step13 = 13;
			public const int Step14 = 14;
			public const int Step15 = 15;
			public const int Step16 = 16;
			public const int Step17 = 17;
			public const int Step18 = 18;
			public const int Step19 = 19;
			public const int Step20 = 20;
			public const int Step21 = 21;
			public const int Step22 = 22;
			public const int Step23 = 23;
			public const int Step24 = 24;
			public const int Step25 = 25;
			public const int Step26 = 26;
			public const int Step27 = 27;
			public const int Step28 = 28;
			public const int Step29 = 29;
			public const int Step30 = 30;
		}

		/// <summary>
		/// Reads host and port from the settings once. Later builds use these stored copies rather
		/// than reading the settings again.
		/// </summary>
		public DebugCommandBuilder(IBM.Data.Tools.db2vcxml.DebuggingSettings value) {
			this.debuggerHost = value.getDebuggerDaemonHost();
			this.debuggerPort = value.getDebuggerDaemonPort();
		}

		/// <summary>
		/// Calls every builder in a fixed order and replaces whatever commands were cached before.
		/// It does not attach a connection, so the accessors return commands without one unless
		/// Open is used.
		/// </summary>
		public void BuildAllCommands() {
			buildTrace.a("DBCommandBuilder.build()", TraceComponent, 4, "DBCommandBuilder.cs", 1);
			this.initSessionCommand = this.BuildInitSession();
			this.setSessionCommand = this.TransactionCommand();
			this.sendCommand = this.UpdateCommand();
			this.reportCommand = this.CreateCommand();
			this.cleanupCommand = this.DropCommand();
			this.killSessionCommand = this.ProcedureCommand();
			buildTrace.a(2, 0);
		}

		/// <summary>
		/// Rebuilds all commands on every call, so commands from an earlier Open are dropped
		/// together with any parameter values set on them. Only the report, send, init-session and
		/// kill-session commands receive the connection; the other two fields are null after the
		/// build.
		/// </summary>
		public void Open(IBM.Data.DB2.DB2Connection value) {
			openTrace.a("DBCommandBuilder.build(String, DB2Connection)", TraceComponent, 4, "DBCommandBuilder.cs", 3);
			this.BuildAllCommands();
			this.reportCommand.Connection = value;
			this.sendCommand.Connection = value;
			this.initSessionCommand.Connection = value;
			this.killSessionCommand.Connection = value;
			openTrace.a(4, 0);
		}

		/// <summary>
		/// Returns the cached GET_REPORT command, or null before any build. The trace gets 1 when
		/// the command exists and 0 when it doesn't.
		/// </summary>
		public IBM.Data.DB2.DB2Command InsertCommand() {
			reportCommandTrace.a("DBCommandBuilder.GetReportCommand", TraceComponent, 4, "DBCommandBuilder.cs", 5);
			reportCommandTrace.a(6, this.reportCommand != null ? 1 : 0);
			return this.reportCommand;
		}

		/// <summary>
		/// Forwards to InsertCommand, so callers through the interface get the cached report
		/// command.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.ReportCommand() {
			return this.InsertCommand();
		}

		/// <summary>
		/// Returns the cached CREATE_SESSION command, or null before any build.
		/// </summary>
		public IBM.Data.DB2.DB2Command ScriptCommand() {
			initSessionCommandTrace.a("DBCommandBuilder.InitSessionCommand", TraceComponent, 4, "DBCommandBuilder.cs", 9);
			initSessionCommandTrace.a(10, this.initSessionCommand != null ? 1 : 0);
			return this.initSessionCommand;
		}

		/// <summary>
		/// Forwards to ScriptCommand and yields the cached create-session command.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.InsertCommand() {
			return this.ScriptCommand();
		}

		/// <summary>
		/// Returns the cached PUT_COMMAND command, or null before any build.
		/// </summary>
		public IBM.Data.DB2.DB2Command ConnectionCommand() {
			sendCommandTrace.a("DBCommandBuilder.SendCommand", TraceComponent, 4, "DBCommandBuilder.cs", 11);
			sendCommandTrace.a(12, this.sendCommand != null ? 1 : 0);
			return this.sendCommand;
		}

		IBM.Data.DB2.DB2Command ICommandProvider.UpdateCommand() {
			return this.ConnectionCommand();
		}

		/// <summary>
		/// Returns setSessionCommand. BuildAllCommands fills it from TransactionCommand, which
		/// returns null, so this result is always null.
		/// </summary>
		public IBM.Data.DB2.DB2Command SetSessionCommand() {
			setSessionCommandTrace.a("DBCommandBuilder.SetSessionCommand", TraceComponent, 4, "DBCommandBuilder.cs", 13);
			setSessionCommandTrace.a(14, this.setSessionCommand != null ? 1 : 0);
			return this.setSessionCommand;
		}

		IBM.Data.DB2.DB2Command ICommandProvider.DeleteCommand() {
			return this.SetSessionCommand();
		}

		/// <summary>
		/// Returns cleanupCommand. DropCommand fills it with null, so this result is always null.
		/// </summary>
		public IBM.Data.DB2.DB2Command ExecuteCommand() {
			cleanupCommandTrace.a("DBCommandBuilder.CleanupCommand", TraceComponent, 4, "DBCommandBuilder.cs", 15);
			cleanupCommandTrace.a(16, this.cleanupCommand != null ? 1 : 0);
			return this.cleanupCommand;
		}

		IBM.Data.DB2.DB2Command ICommandProvider.SelectCommand() {
			return this.ExecuteCommand();
		}

		/// <summary>
		/// Returns the cached DESTROY_SESSION command, or null before any build.
		/// </summary>
		public IBM.Data.DB2.DB2Command SelectCommand() {
			killSessionCommandTrace.a("DBCommandBuilder.KillSessionCommand", TraceComponent, 4, "DBCommandBuilder.cs", 17);
			killSessionCommandTrace.a(18, this.killSessionCommand != null ? 1 : 0);
			return this.killSessionCommand;
		}

		IBM.Data.DB2.DB2Command ICommandProvider.CreateCommand() {
			return this.SelectCommand();
		}

		/// <summary>
		/// Creates a new CREATE_SESSION command on each call, with parameters SESSIONID, HOST, PORT
		/// and RESULT in that order. SESSIONID has no value and is nullable, so the caller sets it
		/// before executing and reads RESULT afterwards.
		/// </summary>
		public IBM.Data.DB2.DB2Command BuildInitSession() {
			buildInitSessionTrace.a("DBCommandBuilder.buildInitSession()", TraceComponent, 4, "DBCommandBuilder.cs", 19);
			DB2Command command = new IBM.Data.DB2.DB2Command();
			command.CommandText = this.CreateSessionProcedure;
			command.CommandType = System.Data.CommandType.StoredProcedure;
			// In this command SESSIONID is declared as a 4-byte Integer.
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("SESSIONID",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Input,
				(bool)true,
				(byte)0,
				(byte)0,
				"SESSIONID",
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("HOST",
				IBM.Data.DB2.DB2Type.VarChar,
				128,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"HOST",
				System.Data.DataRowVersion.Current,
			this.debuggerHost));
			// The ushort port, at most 65535, fits within this 4-byte Integer parameter.
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("PORT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"PORT",
				System.Data.DataRowVersion.Current,
			this.debuggerPort));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("RESULT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Output,
				(bool)true,
				(byte)0,
				(byte)0,
				"RESULT",
				System.Data.DataRowVersion.Current,
				null));
			// The command was created above and is never null here, so step 20 is always traced
			// with 1.
			TraceLog trace = buildInitSessionTrace;
			int step = 20;
			int hasCommand;
			if (command != null) {
				hasCommand = 1;
			}
			else {
				hasCommand = 0;
			}
			trace.a(step, hasCommand);
			return command;
		}

		/// <summary>
		/// Returns a new create-session command, not the cached one, and it has no connection.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.DropCommand() {
			return this.BuildInitSession();
		}

		/// <summary>
		/// Traces step 22 with 0 and always returns null, so no set-session command ever exists.
		/// </summary>
		public IBM.Data.DB2.DB2Command TransactionCommand() {
			buildSetSessionTrace.a("DBCommandBuilder.buildSetSession()", TraceComponent, 4, "DBCommandBuilder.cs", 21);
			buildSetSessionTrace.a(22, 0);
			return null;
		}

		/// <summary>
		/// Forwards to TransactionCommand and therefore always returns null.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.ExecuteCommand() {
			return this.TransactionCommand();
		}

		/// <summary>
		/// Creates a new PUT_COMMAND command on each call. SESSIONID, HOST, PORT, XMLDATA and
		/// BINDATA are inputs and RESULT is the output; SESSIONID is declared as an 8-byte Double
		/// here.
		/// </summary>
		public IBM.Data.DB2.DB2Command UpdateCommand() {
			buildSendCommandTrace.a("DBCommandBuilder.buildSendCommand()", TraceComponent, 4, "DBCommandBuilder.cs", 23);
			DB2Command command = new IBM.Data.DB2.DB2Command();
			command.CommandText = this.SendProcedure;
			command.CommandType = System.Data.CommandType.StoredProcedure;
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("SESSIONID",
				IBM.Data.DB2.DB2Type.Double,
				8,
				System.Data.ParameterDirection.Input,
				(bool)true,
				(byte)0,
				(byte)0,
				"SESSIONID",
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("HOST",
				IBM.Data.DB2.DB2Type.VarChar,
				128,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"HOST",
				System.Data.DataRowVersion.Current,
			this.debuggerHost));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("PORT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"PORT",
				System.Data.DataRowVersion.Current,
			this.debuggerPort));
			// XMLDATA and BINDATA are both sized 32767, start as null and are nullable, so a
			// caller may fill either one or both before executing.
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("XMLDATA",
				IBM.Data.DB2.DB2Type.LongVarChar,
				32767,
				System.Data.ParameterDirection.Input,
				(bool)true,
				(byte)0,
				(byte)0,
				"XMLDATA",
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("BINDATA",
				IBM.Data.DB2.DB2Type.LongVarBinary,
				32767,
				System.Data.ParameterDirection.Input,
				(bool)true,
				(byte)0,
				(byte)0,
				"BINDATA",
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("RESULT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Output,
				(bool)true,
				(byte)0,
				(byte)0,
				"RESULT",
				System.Data.DataRowVersion.Current,
				null));
			TraceLog trace = buildSendCommandTrace;
			int step = 24;
			int hasCommand;
			if (command != null) {
				hasCommand = 1;
			}
			else {
				hasCommand = 0;
			}
			trace.a(step, hasCommand);
			return command;
		}

		/// <summary>
		/// Returns a new send command with no connection, separate from the cached one.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.ProcedureCommand() {
			return this.UpdateCommand();
		}

		/// <summary>
		/// Creates a new GET_REPORT command on each call. SESSIONID, HOST, PORT and WAITTIME are
		/// inputs; XMLDATA, BINDATA, MOREDATA and RESULT are outputs, in the order they are added
		/// here.
		/// </summary>
		public IBM.Data.DB2.DB2Command CreateCommand() {
			buildGetReportTrace.a("DBCommandBuilder.buildGetReport()", TraceComponent, 4, "DBCommandBuilder.cs", 25);
			DB2Command command = new IBM.Data.DB2.DB2Command();
			command.CommandText = this.ReportProcedure;
			command.CommandType = System.Data.CommandType.StoredProcedure;
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("SESSIONID",
				IBM.Data.DB2.DB2Type.Double,
				8,
				System.Data.ParameterDirection.Input,
				(bool)true,
				(byte)0,
				(byte)0,
				null,
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("HOST",
				IBM.Data.DB2.DB2Type.VarChar,
				128,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"HOST",
				System.Data.DataRowVersion.Current,
			this.debuggerHost));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("PORT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"PORT",
				System.Data.DataRowVersion.Current,
			this.debuggerPort));
			// Unlike in the send command, XMLDATA and BINDATA here are outputs, read back after
			// the command executes.
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("XMLDATA",
				IBM.Data.DB2.DB2Type.LongVarChar,
				32767,
				System.Data.ParameterDirection.Output,
				(bool)true,
				(byte)0,
				(byte)0,
				null,
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("BINDATA",
				IBM.Data.DB2.DB2Type.LongVarBinary,
				32767,
				System.Data.ParameterDirection.Output,
				(bool)true,
				(byte)0,
				(byte)0,
				null,
				System.Data.DataRowVersion.Current,
				null));
			// WAITTIME is the one input among this command's outputs. It starts null and is
			// nullable, so the caller decides whether to set it.
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("WAITTIME",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Input,
				(bool)true,
				(byte)0,
				(byte)0,
				null,
				System.Data.DataRowVersion.Current,
				null));
			// MOREDATA is an output integer, read after execution together with RESULT.
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("MOREDATA",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Output,
				(bool)true,
				(byte)0,
				(byte)0,
				null,
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("RESULT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Output,
				(bool)true,
				(byte)0,
				(byte)0,
				null,
				System.Data.DataRowVersion.Current,
				null));
			TraceLog trace = buildGetReportTrace;
			int step = 26;
			int hasCommand;
			if (command != null) {
				hasCommand = 1;
			}
			else {
				hasCommand = 0;
			}
			trace.a(step, hasCommand);
			return command;
		}

		/// <summary>
		/// Returns a new report command with no connection, separate from the cached one.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.ScriptCommand() {
			return this.CreateCommand();
		}

		/// <summary>
		/// Traces step 28 with 0 and always returns null, so cleanupCommand is always null.
		/// </summary>
		public IBM.Data.DB2.DB2Command DropCommand() {
			buildCleanupSessionTrace.a("DBCommandBuilder.buildCleanupSession()", TraceComponent, 4, "DBCommandBuilder.cs", 27);
			buildCleanupSessionTrace.a(28, 0);
			return null;
		}

		/// <summary>
		/// Forwards to DropCommand and therefore always returns null.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.ConnectionCommand() {
			return this.DropCommand();
		}

		/// <summary>
		/// Creates a new DESTROY_SESSION command on each call, with SESSIONID as an 8-byte Double,
		/// HOST, PORT and the RESULT output. The caller sets SESSIONID before executing.
		/// </summary>
		public IBM.Data.DB2.DB2Command ProcedureCommand() {
			buildKillSessionTrace.a("DBCommandBuilder.buildKillSession()", TraceComponent, 4, "DBCommandBuilder.cs", 29);
			DB2Command command = new IBM.Data.DB2.DB2Command();
			command.CommandText = this.DestroySessionProcedure;
			command.CommandType = System.Data.CommandType.StoredProcedure;
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("SESSIONID",
				IBM.Data.DB2.DB2Type.Double,
				8,
				System.Data.ParameterDirection.Input,
				(bool)true,
				(byte)0,
				(byte)0,
				"SESSIONID",
				System.Data.DataRowVersion.Current,
				null));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("HOST",
				IBM.Data.DB2.DB2Type.VarChar,
				128,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"HOST",
				System.Data.DataRowVersion.Current,
			this.debuggerHost));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("PORT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Input,
				(bool)false,
				(byte)0,
				(byte)0,
				"PORT",
				System.Data.DataRowVersion.Current,
			this.debuggerPort));
			command.Parameters.Add(new IBM.Data.DB2.DB2Parameter("RESULT",
				IBM.Data.DB2.DB2Type.Integer,
				4,
				System.Data.ParameterDirection.Output,
				(bool)true,
				(byte)0,
				(byte)0,
				"RESULT",
				System.Data.DataRowVersion.Current,
				null));
			// The command was created above, so step 30 is always traced with 1.
			TraceLog trace = buildKillSessionTrace;
			int step = 30;
			int hasCommand;
			if (command != null) {
				hasCommand = 1;
			}
			else {
				hasCommand = 0;
			}
			trace.a(step, hasCommand);
			return command;
		}

		/// <summary>
		/// Returns a new destroy-session command with no connection, separate from the cached one.
		/// </summary>
		IBM.Data.DB2.DB2Command ICommandProvider.TransactionCommand() {
			return this.ProcedureCommand();
		}
	}
}
