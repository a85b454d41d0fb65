// The debugger's COM pieces the native debug engine drives. The PSMD report handler turns
// a session's reports into the engine's callbacks (a routine, the call stack, a variable and its
// value, the breakpoint reached), and once the session has ended it passes nothing on; the moniker
// factory makes a routine's moniker text and reads it back, and refuses text that is no moniker
// with the HRESULT the engine knows; the PSMD router's server commands follow the platform and
// version of the launch's connection (LUW as the DB2 v8 launch writes it).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using IBM.Data.Tools.db2psmd;
using IBM.Data.Tools.db2vdbg;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.Debugger.Unified;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	/// <summary>
	/// Drives the debugger's COM pieces directly, with no database server. A recording engine
	/// implements the PSMD controller interface, so the report tests can compare the whole callback
	/// sequence, including its order, against the report XML given to ReportHandler. The router
	/// test checks only which command builder DBCommandBuilderFactory picks for a connection's
	/// platform and version. The moniker tests check that a routine's moniker survives a trip
	/// through its text form, and that text which is no moniker fails with a fixed COMException
	/// error code.
	/// </summary>
	public class Part016Tests
	{
		/// <summary>
		/// The debug engine's side of a PSMD session: it records the callbacks it gets.
		/// </summary>
		private class Engine : IController
		{
			/// <summary>
			/// Each callback adds one entry naming the call and the arguments a test checks. The
			/// report tests compare the full list, so changing any entry's format changes their
			/// expected sequences.
			/// </summary>
			public readonly List<string> Calls = new List<string>();

			public void atSessionStart() { Calls.Add("start"); }
			public void atSessionEnd() { Calls.Add("end"); }
			public void addRoutine(string RID, string Schema, string Name, string Specific, RoutineType Type) { Calls.Add("routine " + RID + " " + Schema + "." + Name + " " + Specific + " " + Type); }
			public void clearCallStack() { Calls.Add("clear stack"); }
			public void addCallStackFrame(int SessionID, string RID, int Line) { Calls.Add("frame " + RID + " " + Line); }
			public void atLine(int SessionID, string RID, int Line, int Code, string State) { Calls.Add("line " + RID + " " + Line); }
			public void atBreak(int SessionID, string RID, int Line, int Code, string State) { Calls.Add("break " + RID + " " + Line); }
			public void atBreakpoint(int SessionID, string RID, int BID, int Line, int Code, string State) { Calls.Add("breakpoint " + BID + " " + RID + " " + Line); }
			public void atException(int SessionID, string RID, int Line, int Code, string State, string Exception) { Calls.Add("exception " + Exception); }
			public void SessionTimeout() { Calls.Add("timeout"); }
			public void defineTextVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size, int Scale) { Calls.Add("define " + VID + " " + Name + " " + Size); }
			public void defineLargeTextVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size) { Calls.Add("define large " + Name); }
			public void defineBitVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size) { Calls.Add("define bits " + Name); }
			public void defineLargeBitVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size) { Calls.Add("define large bits " + Name); }
			public void updateTextVariable(int IgnoreService, string RID, int VID, string Value) { Calls.Add("value " + VID + " " + Value); }
			public void updateLargeTextVariable(int IgnoreService, string RID, int VID, int Offset, int Size, string Value) { Calls.Add("large value " + VID); }
			public void updateBitVariable(int IgnoreService, string RID, int VID, byte[] Value, int Size) { Calls.Add("bits " + VID); }
			public void updateLargeBitVariable(int IgnoreService, string RID, int VID, int Offset, int Size, byte[] Value) { Calls.Add("large bits " + VID); }
			public void updateVariableToNull(int IgnoreService, string RID, int VID) { Calls.Add("null " + VID); }
			public void updateVariableVisibility(int IgnoreService, string RID, int VID, bool IsVisible) { Calls.Add("visible " + VID + " " + IsVisible); }
		}

		[Fact]
		public void PsmdReportReachesTheEngineInOrder()
		{
			Engine engine = new Engine();
			ReportHandler handler = new ReportHandler(engine);
			// The value bytes travel apart from the XML. TextVarValue's boffset="2" and bsize="1"
			// pick byte 2 of "xx6", so the engine should get "6". The leading "xx" shows that the
			// offset is honoured.
			byte[] values = Encoding.UTF8.GetBytes("xx6");
			// The report holds no session-start element, so the expected "start" entry can only
			// come from this call.
			handler.initSession();
			handler.invoke("<PSMDReport>"
				+ "<AddRoutines><Routine type=\"SP\" trid=\"R1\" name=\"DEMO\" schema=\"DB2INST1\" specific=\"SQL100\"/></AddRoutines>"
				+ "<CallStack><Routine line=\"7\">R1</Routine></CallStack>"
				+ "<RoutineUpdates rid=\"R1\"><TextVarDefine line=\"3\" tvid=\"2\" name=\"TOTAL\" size=\"11\" type=\"4\"/>"
				+ "<TextVarValue vid=\"2\" boffset=\"2\" bsize=\"1\" size=\"1\"/></RoutineUpdates>"
				+ "<AtBreakPt rid=\"R1\" bid=\"1\" state=\"s\" code=\"0\">7</AtBreakPt>"
				+ "</PSMDReport>", values);

			// The expected order follows the report's elements. The call stack is cleared before
			// its frame is added, and the variable is defined before its value arrives.
			Assert.Equal(new[] { "start", "routine R1 DB2INST1.DEMO SQL100 SP", "clear stack", "frame R1 7", "define 2 TOTAL 11", "value 2 6", "breakpoint 1 R1 7" }, engine.Calls);
		}

		[Fact]
		public void AfterTheSessionEndsNoReportReachesTheEngine()
		{
			Engine engine = new Engine();
			ReportHandler handler = new ReportHandler(engine);
			handler.initSession();
			handler.invoke("<PSMDReport><AtLine rid=\"R1\" state=\"s\" code=\"0\">4</AtLine><EndSession/><AtLine rid=\"R1\" state=\"s\" code=\"0\">5</AtLine></PSMDReport>", new byte[0]);
			handler.invoke("<PSMDReport><TimedOut/></PSMDReport>", new byte[0]);

			Assert.Equal(new[] { "start", "line R1 4", "end" }, engine.Calls);
		}

		[Fact]
		public void TheRoutersServerCommandsFollowTheLaunchsPlatformAndOtherServersAreRefused()
		{
			// Only the platform name and version are set. No connection string is given, because
			// the test checks only which builder the factory returns.
			Func<string, string, IDBCommandBuilder> builder = (platform, version) =>
			{
				IBM.Data.Tools.db2vcxml.DebuggingSettings settings = new IBM.Data.Tools.db2vcxml.DebuggingSettings();
				settings.setConnectionXml("<DATACONNECTION DBPLATFORMNAME=\"" + platform + "\" DBPLATFORMVERSION=\"" + version + "\"/>");
				return DBCommandBuilderFactory.createDBCommandBuilder(settings);
			};

			Assert.IsType<DBCommandBuilder>(builder("LUW", "DB_VERSION_8"));
			// "UW" with version 9 also yields a DBCommandBuilder, so the choice is not limited to
			// the LUW v8 settings the v8 launch writes.
			Assert.IsType<DBCommandBuilder>(builder("UW", "DB_VERSION_9"));
			// With a version of "NONE", the factory throws instead of returning a builder.
			Assert.Throws<IBM.Data.Tools.Tasks.DebuggingNotSupportedException>(() => builder("LUW", "NONE"));
		}

		[Fact]
		public void MonikerTextReadsBackAsTheSameRoutine()
		{
			IMonikerFactory factory = new MonikerFactory();
			// The arguments are the routine type, name, schema, specific name, specific schema,
			// version, connection string and provider, in the order the assertion below reads them
			// back.
			IMoniker2 made = factory.CreateMoniker(RoutineType.SP, "DEMO", "DB2INST1", "SQL100", "DB2INST1", "V1", "Database=SAMPLE;UID=db2inst1", "IBM.Data.DB2");

			// The round trip goes only through ToString, so the text form must carry every field
			// checked below.
			IMoniker2 read = factory.CreateMonikerFromString(made.ToString());

			Assert.Equal(RoutineType.SP, read.RoutineType);
			Assert.Equal(new[] { "DEMO", "DB2INST1", "SQL100", "DB2INST1", "V1", "Database=SAMPLE;UID=db2inst1", "IBM.Data.DB2" },
				new[] { read.Name, read.Schema, read.SpecificName, read.SpecificSchema, read.Version, read.ConnectionString, read.ProviderName });
		}

		[Fact]
		public void TextThatIsNoMonikerIsRefusedWithTheEnginesHResult()
		{
			COMException e = Assert.Throws<COMException>(() => new MonikerFactory().CreateMonikerFromString("no moniker"));

			// The literal 0x80040201 is a uint above int.MaxValue, so unchecked is needed to cast
			// it to int. The cast gives the negative int that COMException.ErrorCode returns.
			Assert.Equal(unchecked((int)0x80040201), e.ErrorCode);
		}
	}
}
