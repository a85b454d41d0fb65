// A unified debug session through the program's own client, as the debug engine
// drives it: the session is started on the session manager as the launch does, the router
// factory gives the engine its command composer, the routine called on the runner connection stops
// on entry, a breakpoint set on one of its lines is reached and reported through the report
// handler, and running on ends the session, also when the server signals its backends while the
// routine runs. A DB2 v8 (PSMD) session the same way, through the
// PSMD router: the session the router opens on the server (SYSPROC.PSMD_*) is joined by the
// runner's connection, as the v8 launch's runner does; stepped over, it stops on each pass of a
// loop, once on an OPEN and on a FETCH each time it runs, its variables of the types the routine
// declares. A routine a unified session's report adds reaches the engine with the type the session
// manager gives it. The client's calls on a connection that was lost fail.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Debugger.Unified;
using IBM.Data.Tools.Debugger.Unified.Client;
using IBM.Data.Tools.Provider.Package.Common;
using Microsoft.Win32;
using Xunit;
using IController = IBM.Data.Tools.Debugger.Unified.Client.IController;
using HandlerType = IBM.Data.Tools.db2psmd.HandlerType;
using RoutineType = IBM.Data.Tools.db2psmd.RoutineType;
using VariableType = IBM.Data.Tools.Debugger.Unified.VariableType;

namespace IBM.Data.Tools.Tests
{
	// One sited debugger package: its task status window runs this test's tasks, not beside Part016PackageTests'.
	[Collection("DebuggerPackage")]
	public class Part016SessionTests
	{
		static Part016SessionTests()
		{
			Installation.Register();
		}

		/// <summary>
		/// The debug engine's side of a unified session: it records the callbacks it gets.
		/// </summary>
		private class Engine : IController
		{
			public readonly List<string> Calls = new List<string>();
			public string Rid, Connection;
			public RoutineType Type;

			private void Add(string call) { lock (Calls) Calls.Add(call); }
			public void atSessionStart() { Add("start"); }
			public void atSessionEnd() { Add(Calls.Contains("end") ? "end end" : "end"); }
			public void addRoutine(string rid, string schema, string name, string specificSchema, string specificName, RoutineType type, string version) { Rid = rid; Type = type; Add("routine " + schema + "." + name); }
			public void failure(string reasonCode, string schema, string name, string specificSchema, string specificName, RoutineType type, string language) { Add("failure " + reasonCode); }
			public void clearCallStack(string connectionId, string threadId) { Connection = connectionId; }
			public void addCallStackFrame(string connectionId, string threadId, int stackFrame, string rid, int line) { }
			public void atLine(int line) { Add("line " + line); }
			public void atBreak() { Add("break"); }
			public void atBreakpoint(int bid) { Add("breakpoint " + bid); }
			public void atException(HandlerType type) { Add("exception " + type); }
			public void addDiagnosticVariable(string name, string value) { }
			public void SessionTimeout() { Add("timeout"); }
			public void defineVariable(string id, string name, string scope, int line, VariableType type, int size, int scale, bool updatable) { }
			public void updateVariable(string id, bool isNull, int offset, int size, byte[] data) { }
			public void updateVariableVisibility(string id, bool visible) { }

			public void WaitFor(string call)
			{
				Stopwatch time = Stopwatch.StartNew();
				while (time.Elapsed.TotalSeconds < 60)
				{
					lock (Calls)
						if (Calls.Contains(call))
							return;
					System.Threading.Thread.Sleep(100);
				}
				lock (Calls)
					Assert.True(false, "no " + call + " in " + string.Join(", ", Calls));
			}
		}

		/// <summary>
		/// The PSMD debug engine's side of a DB2 v8 session: it records the callbacks it gets, and
		/// the variables' values by name.
		/// </summary>
		private class PsmdEngine : IBM.Data.Tools.db2psmd.IController
		{
			public readonly List<string> Calls = new List<string>();
			public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
			public readonly Dictionary<string, string> Types = new Dictionary<string, string>();
			private readonly Dictionary<int, string> names = new Dictionary<int, string>();
			public string Rid;
			// When set, each stop tells this variable's value and is stepped over.
			public string Watch;
			public IBM.Data.Tools.db2psmd.IRouter Router;

			private void Add(string call) { lock (Calls) Calls.Add(call); }
			public void atSessionStart() { Add("start"); }
			public void atSessionEnd() { Add("end"); }
			public void addRoutine(string rid, string schema, string name, string specific, RoutineType type) { Rid = rid; Add("routine " + schema + "." + name + " " + type); }
			public void clearCallStack() { }
			public void addCallStackFrame(int session, string rid, int line) { }
			public void atLine(int session, string rid, int line, int code, string state)
			{
				Add("line " + line + (Watch != null ? " " + Watch + " " + Values[Watch] : ""));
				if (Watch != null)
				{
					Router.startCommandBatch();
					Router.stepOver();
					Router.endCommandBatch();
				}
			}
			public void atBreak(int session, string rid, int line, int code, string state) { Add("break"); }
			public void atBreakpoint(int session, string rid, int bid, int line, int code, string state) { Add("breakpoint " + bid + " line " + line); }
			public void atException(int session, string rid, int line, int code, string state, string exception) { Add("exception " + exception); }
			public void SessionTimeout() { Add("timeout"); }
			public void defineTextVariable(int session, string rid, int vid, string name, string scope, int line, VariableType type, int size, int scale) { names[vid] = name; Types[name] = type + "(" + size + "," + scale + ")"; }
			public void defineLargeTextVariable(int session, string rid, int vid, string name, string scope, int line, VariableType type, int size) { }
			public void defineBitVariable(int session, string rid, int vid, string name, string scope, int line, VariableType type, int size) { }
			public void defineLargeBitVariable(int session, string rid, int vid, string name, string scope, int line, VariableType type, int size) { }
			public void updateTextVariable(int ignore, string rid, int vid, string value) { lock (Calls) Values[names[vid]] = value; }
			public void updateLargeTextVariable(int ignore, string rid, int vid, int offset, int size, string value) { }
			public void updateBitVariable(int ignore, string rid, int vid, byte[] value, int size) { }
			public void updateLargeBitVariable(int ignore, string rid, int vid, int offset, int size, byte[] value) { }
			public void updateVariableToNull(int ignore, string rid, int vid) { }
			public void updateVariableVisibility(int ignore, string rid, int vid, bool visible) { }

			public void WaitFor(string call)
			{
				Stopwatch time = Stopwatch.StartNew();
				while (time.Elapsed.TotalSeconds < 60)
				{
					lock (Calls)
						if (Calls.Contains(call))
							return;
					System.Threading.Thread.Sleep(100);
				}
				lock (Calls)
					Assert.True(false, "no " + call + " in " + string.Join(", ", Calls));
			}
		}

		/// <summary>
		/// A DB2 v8 session on the procedure made from its statement: the engine's router made with
		/// the settings the v8 launch hands it (the DB2 8 connection and the session's ID); the
		/// routine called as the launch's runner (TaskExecuteRoutineDbg) does: its connection joins
		/// the session, calls the routine, and leaves the session once drive has seen it end.
		/// </summary>
		private static void PsmdSession(string procedure, string call, PsmdEngine engine, Action drive)
		{
			string cs = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING") ?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			using (DB2Connection conn = new DB2Connection(cs))
			{
				conn.Open();
				new DB2Command(procedure, conn).ExecuteNonQuery();
			}
			DebuggingSettings settings = new DebuggingSettings();
			settings.setConnectionXml("<DATACONNECTION DBCONNSTRING=\"" + System.Security.SecurityElement.Escape(cs) + "\" DBPLATFORMNAME=\"LUW\" DBPLATFORMVERSION=\"DB_VERSION_8\"/>");
			int session = (int)(DateTime.Now.Ticks & 0x7FFFFFFF);
			settings.setSessionID(session);
			engine.Router = new IBM.Data.Tools.db2psmd.RouterFactory().CreateRouter(settings.asXML(), engine, 0);
			engine.WaitFor("start");
			IBM.Data.Tools.db2vdbtk.IDBCommandBuilder builder = IBM.Data.Tools.db2vdbtk.DBCommandBuilderFactory.createDBCommandBuilder(settings);
			using (DB2Connection runner = new DB2Connection(cs))
			{
				runner.Open();
				DB2Command join = builder.buildSetSession(), leave = builder.buildCleanupSession();
				join.Connection = leave.Connection = runner;
				join.Parameters["SESSIONID"].Value = leave.Parameters["SESSIONID"].Value = (double)session;
				join.ExecuteNonQuery();
				System.Threading.Tasks.Task called = System.Threading.Tasks.Task.Run(() => new DB2Command(call, runner).ExecuteNonQuery());
				drive();
				Assert.True(called.Wait(30000));
				leave.ExecuteNonQuery();
			}
			engine.Router.shutdown(false);
		}

		[Fact]
		public void APsmdSessionStopsAtTheFirstLineAndABreakpointAndEnds()
		{
			PsmdEngine engine = new PsmdEngine();
			// As the designers write it: the stops are on the source's lines.
			PsmdSession("CREATE OR REPLACE PROCEDURE P016PSMD(IN A INTEGER, INOUT B INTEGER)\nLANGUAGE SQL\nP1: BEGIN\n DECLARE C INTEGER DEFAULT 2;\n SET B = A + 1;\n SET B = B * C;\nEND P1",
				"CALL P016PSMD(1, NULL)", engine, () =>
			{
				engine.WaitFor("line 5");
				engine.Router.startCommandBatch();
				engine.Router.addLineBreakPoint(engine.Rid, 1, true, 6, 0, 0);
				engine.Router.stepRun();
				engine.Router.endCommandBatch();
				engine.WaitFor("breakpoint 1 line 6");
				lock (engine.Calls)
					Assert.Equal("2", engine.Values["b"]);
				engine.Router.startCommandBatch();
				engine.Router.stepRun();
				engine.Router.endCommandBatch();
				engine.WaitFor("end");
			});

			Assert.Equal(new[] { "start", "routine DB2INST1.P016PSMD SP", "line 5", "breakpoint 1 line 6", "end" }, engine.Calls);
		}

		// A loop whose body is a FETCH stops there each time it runs, with the row it fetched last;
		// the FETCH that finds no row leaves the variable as it was.
		[Fact]
		public void APsmdSessionStepsOverEachPassOfALoopAnOpenOnceAndAFetchEachTimeWithTheDeclaredTypes()
		{
			PsmdEngine engine = new PsmdEngine { Watch = "v_i" };
			PsmdSession("CREATE OR REPLACE PROCEDURE P016STEP(OUT P_SUM DECIMAL(8,2))\nLANGUAGE SQL\nDYNAMIC RESULT SETS 1\nBEGIN\n DECLARE V_I, AT_END INTEGER DEFAULT 0;\n"
				+ " DECLARE C1 CURSOR WITH RETURN FOR SELECT 1 FROM SYSIBM.SYSDUMMY1;\n DECLARE C2 CURSOR FOR SELECT 3 FROM SYSIBM.SYSDUMMY1 UNION ALL SELECT 4 FROM SYSIBM.SYSDUMMY1;\n"
				+ " DECLARE CONTINUE HANDLER FOR NOT FOUND SET AT_END = 1;\n OPEN C1;\n WHILE V_I < 2 DO\n  SET V_I = V_I + 1;\n END WHILE;\n OPEN C2;\n WHILE AT_END = 0 DO\n  FETCH C2 INTO V_I;\n END WHILE;\n SET P_SUM = V_I;\nEND",
				"CALL P016STEP(NULL)", engine, () => engine.WaitFor("end"));

			Assert.Equal(new[] { "start", "routine DB2INST1.P016STEP SP", "line 9 v_i 0", "line 10 v_i 0", "line 11 v_i 0", "line 11 v_i 1", "line 13 v_i 2", "line 14 v_i 2",
				"line 15 v_i 2", "line 15 v_i 3", "line 15 v_i 4", "line 17 v_i 4", "end" }, engine.Calls);
			Assert.Equal("DECIMAL(8,2)", engine.Types["p_sum"]);
		}

		// A procedure whose one parameter is OUT and that declares no variable: its parameter has no line.
		[Fact]
		public void APsmdSessionOfAProcedureWithOnlyAnOutParameterStopsAtItsLines()
		{
			PsmdEngine engine = new PsmdEngine { Watch = "n" };
			PsmdSession("CREATE OR REPLACE PROCEDURE P016OUT(OUT N INTEGER)\nLANGUAGE SQL\nBEGIN\n SET N = 5;\n SET N = N + 1;\nEND",
				"CALL P016OUT(NULL)", engine, () => engine.WaitFor("end"));

			Assert.Contains("line 5 n 5", engine.Calls);
		}

		[Fact]
		public void AReportedRoutineReachesTheEngineWithItsType()
		{
			Engine engine = new Engine();
			// As the session manager reports a procedure on the call stack.
			new ReportHandler(engine).invoke("<PSMDReport><AddRoutine rid=\"16384\" name=\"P016\" schema=\"DB2INST1\" specificName=\"P016\" specificSchema=\"DB2INST1\" type=\"SP\" version=\"\"/></PSMDReport>", new byte[0], null);

			Assert.Equal(RoutineType.SP, engine.Type);
		}

		// The debugger's connection lost: asking for a report, or sending a request or a command,
		// fails, and no empty reply comes back as if the session manager had answered.
		[Fact]
		public void TheClientsCallsOnALostConnectionFail()
		{
			string cs = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING") ?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			// The debugger's package sited as the shell does (Part016PackageTests): the pool asks its services.
			Assert.NotNull(Part016PackageTests.Package);
			using (ConnectionPool pool = new ConnectionPool(cs, "IBM.Data.DB2"))
			using (DB2Connection conn = new DB2Connection(cs))
			{
				UnifiedDebugger debugger = new UnifiedDebugger(new DebuggingSettings(), pool);
				conn.Open();
				DB2Transaction transaction = conn.BeginTransaction();
				conn.Close();
				string reply, xmlData;
				byte[] binData;

				Assert.ThrowsAny<Exception>(() => debugger.RecvClientReports(transaction, "127.0.0.1", 4561, "<PSMDRequest/>", out reply, out xmlData, out binData));
				Assert.ThrowsAny<Exception>(() => debugger.SendClientRequests(transaction, "127.0.0.1", 4561, "<PSMDRequest/>", out reply));
				Assert.ThrowsAny<Exception>(() => debugger.SendClientCommands(transaction, "127.0.0.1", 4561, "<PSMDRequest/>", "", new byte[0], out reply));
			}
		}

		/// <summary>
		/// A unified session on the procedure made from its statement, started as the launch does:
		/// the routine called on the runner connection, moved on by drive through the engine's
		/// command composer (with the client's ID); once the call is done the engine ends its router,
		/// and the client session is ended.
		/// </summary>
		private static void UnifiedSession(string procedure, string call, Engine engine, Action<CommandComposer, string> drive)
		{
			string cs = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING") ?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			ushort port = 4561;
			using (DB2Connection conn = new DB2Connection(cs))
			{
				conn.Open();
				new DB2Command(procedure, conn).ExecuteNonQuery();
				// The session manager, as the remote daemon manager has the server start it.
				new DB2Command("CALL SYSPROC.DBG_RUNSESSIONMANAGER(" + port + ", 30, NULL)", conn).ExecuteNonQuery();
			}
			for (int i = 0; i < 100; i++)
			{
				try { using (new TcpClient("127.0.0.1", port)) break; }
				catch (SocketException) { System.Threading.Thread.Sleep(200); }
			}
			// The add-in's package registered and loaded (as Part016LaunchTests); the debugger's
			// package sited as the shell does (Part016PackageTests).
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}"))
			{
				string addIn = typeof(VSServiceProvider).Assembly.Location;
				key.SetValue("Codebase", System.IO.Path.GetDirectoryName(addIn) + @"\" + System.IO.Path.GetFileName(addIn));
			}
			new VSServiceProvider();
			// The task status window, where the pool's connection tasks run, shown (its command).
			Guid set = new Guid("eac6ae28-890e-4906-9ca0-cbb1bcce50c0");
			((Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget)Part016PackageTests.Package).Exec(ref set, 354, 0, IntPtr.Zero, IntPtr.Zero);
			// As UnifiedDebugLaunch.LaunchDebugger: the runner connection opened with the debug info,
			// which the server completes; the client session on the debugger's own connection.
			ConnectionPool pool = new ConnectionPool(cs, "IBM.Data.DB2");
			DB2ConnPool.SetDebugInfo(string.Format("M{0}:{1},L{2}", "127.0.0.1", port, 0));
			DB2Connection runner = (DB2Connection)pool.NewConnection();
			DB2ConnPool.SetDebugInfo(null);
			string host = null, clientId = null;
			uint pid = (uint)Process.GetCurrentProcess().Id, tid = 0, cid = 0;
			ushort level = 0;
			UnifiedDebugger.CrackDebugInfo(runner.InternalProperty2, ref host, ref port, ref clientId, ref pid, ref tid, ref cid, ref level);
			clientId = string.Format("{0}:{1}", clientId, Process.GetCurrentProcess().Id);
			DebuggingSettings settings = new DebuggingSettings();
			settings.setDebuggerDaemonHost(host);
			settings.setDebuggerDaemonPort(port);
			string poolName = Guid.NewGuid().ToString("B"), transactionName = Guid.NewGuid().ToString("B");
			ObjectMap.RegisterObject(poolName, pool);
			settings.setConnectionPoolName(poolName);
			settings.setConnectionID(cid.ToString());
			settings.setClientID(clientId);
			UnifiedDebugger debugger = new UnifiedDebugger(settings, pool);
			debugger.AddRef();
			debugger.Initialize();
			debugger.StartClientSession(clientId, host, port);
			ObjectMap.RegisterObject(transactionName, debugger.ClientTransaction);
			settings.setTransactionName(transactionName);

			// The engine, handed the settings' XML by the launch, makes its router.
			CommandComposer composer = new RouterFactory().CreateCommandComposer(new DebuggingSettings(settings.asXML()), engine);
			runner.DebugOn = true;
			System.Threading.Tasks.Task called = System.Threading.Tasks.Task.Run(() => new DB2Command(call, runner).ExecuteNonQuery());
			try
			{
				drive(composer, clientId);
				Assert.True(called.Wait(30000));
				// The engine ends its router: the client's debugging is terminated, and the router reports the end.
				composer.shutdown();
				engine.WaitFor("end end");
			}
			finally
			{
				// As the launch ends: the client session ended, so the session manager quits when idle.
				debugger.EndClientSession(clientId, host, port);
				debugger.Release();
			}
		}

		/// <summary>The client's breakpoint set on a line (when given) and the routine run on.</summary>
		private static void RunOn(CommandComposer composer, string clientId, Engine engine, int breakpointLine)
		{
			composer.startCommandBatch();
			if (breakpointLine > 0)
				composer.AddLineBreakpoint(clientId, engine.Rid, 1, breakpointLine, true, 0, CommandComposer.HitMode.Always);
			composer.Run(clientId, engine.Connection);
			composer.endCommandBatch();
		}

		[Fact]
		public void ASessionStopsAtABreakpointLineAndEnds()
		{
			Engine engine = new Engine();
			UnifiedSession("CREATE OR REPLACE PROCEDURE P016SESSION(IN A INTEGER, INOUT B INTEGER) LANGUAGE plpgsql AS $$ BEGIN\n B := A + 1;\n B := B * 2;\nEND $$",
				"CALL P016SESSION(1, NULL)", engine, (composer, clientId) =>
			{
				engine.WaitFor("break");
				RunOn(composer, clientId, engine, 3);
				engine.WaitFor("breakpoint 1");
				RunOn(composer, clientId, engine, 0);
				engine.WaitFor("end");
			});

			Assert.Equal(new[] { "start", "routine DB2INST1.P016SESSION", "line 2", "break", "line 3", "breakpoint 1", "end", "end end" }, engine.Calls);
		}

		// The signal a DROP DATABASE sends every backend, while the session manager waits for the
		// routine (on a lock), neither ends the session nor leaves the routine stopped.
		[Fact]
		public void ASessionGoesOnThroughASignalWhileItWaitsForTheRoutine()
		{
			string cs = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING") ?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			Engine engine = new Engine();
			System.Threading.Tasks.Task dropped = null;
			using (DB2Connection locker = new DB2Connection(cs))
			{
				locker.Open();
				new DB2Command("CREATE TABLE IF NOT EXISTS P016LOCK (N INTEGER)", locker).ExecuteNonQuery();
				UnifiedSession("CREATE OR REPLACE PROCEDURE P016WAIT(INOUT B INTEGER) LANGUAGE plpgsql AS $$ BEGIN\n B := 1;\n LOCK TABLE P016LOCK;\n B := B + 1;\nEND $$",
					"CALL P016WAIT(NULL)", engine, (composer, clientId) =>
				{
					engine.WaitFor("break");
					DB2Transaction held = locker.BeginTransaction();
					new DB2Command("LOCK TABLE P016LOCK IN EXCLUSIVE MODE", locker, held).ExecuteNonQuery();
					RunOn(composer, clientId, engine, 4);
					System.Threading.Thread.Sleep(1000);
					dropped = System.Threading.Tasks.Task.Run(() =>
					{
						using (DB2Connection conn = new DB2Connection(cs))
						{
							conn.Open();
							new DB2Command("CREATE DATABASE P016SIGNAL TEMPLATE template0", conn).ExecuteNonQuery();
							new DB2Command("DROP DATABASE P016SIGNAL", conn).ExecuteNonQuery();
						}
					});
					System.Threading.Thread.Sleep(2000);
					held.Commit();
					engine.WaitFor("breakpoint 1");
					RunOn(composer, clientId, engine, 0);
					engine.WaitFor("end");
				});
			}
			Assert.True(dropped.Wait(30000));

			Assert.Equal(new[] { "start", "routine DB2INST1.P016WAIT", "line 2", "break", "line 4", "breakpoint 1", "end", "end end" }, engine.Calls);
		}
	}
}
