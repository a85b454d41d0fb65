// Part 016: the unified debug launch (J83) finds the session
// manager's host from the connection string, and reads the debug info string it builds and the
// provider completes (session manager address, trace level, client, process, thread, connection).
using IBM.Data.Tools.Debugger.Unified;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part016LaunchTests
	{
		[Fact]
		public void TheSessionManagerRunsOnTheConnectionsServer()
		{
			Assert.Equal("127.0.0.1", UnifiedDebugLaunch.getDebugDaemonHost("Database=SAMPLE;Server=localhost:50000;UID=db2inst1"));
			Assert.Equal("127.0.0.1", UnifiedDebugLaunch.getDebugDaemonHost("Database=SAMPLE;Server=127.0.0.1;UID=db2inst1"));
			Assert.Null(UnifiedDebugLaunch.getDebugDaemonHost("Database=SAMPLE;UID=db2inst1"));
		}

		[Fact]
		public void DebugInfoReadsBackAsTheLaunchWroteIt()
		{
			string host = "old";
			ushort port = 1, level = 1;
			string client = "old";
			uint process = 1, thread = 1, connection = 1;

			UnifiedDebugger.CrackDebugInfo("M10.1.2.3:4553,L2,,IAPP.17,P300,T7,C12", ref host, ref port, ref client, ref process, ref thread, ref connection, ref level);
			Assert.Equal(new object[] { "10.1.2.3", (ushort)4553, (ushort)2, "APP.17", 300u, 7u, 12u }, new object[] { host, port, level, client, process, thread, connection });

			// What the string leaves out is reset, and a port that is no number reads as 0.
			UnifiedDebugger.CrackDebugInfo("Mhost:port", ref host, ref port, ref client, ref process, ref thread, ref connection, ref level);
			Assert.Equal(new object[] { "host", (ushort)0, (ushort)0, "", 0u, 0u, 0u }, new object[] { host, port, level, client, process, thread, connection });
		}
	}
}
