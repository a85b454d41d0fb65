// The unified debug launch finds the session
// manager's host from the connection string, and reads the debug info string it builds and the
// provider completes (session manager address, trace level, client, process, thread, connection);
// a DB2 LUW 10.5 connection offers the unified debugger (the Debug command's status asks it), and a
// new user's options, made from the registration template, hold the debugger's defaults; the
// listener of debug connections starts again after a text it cannot read, and goes on after its
// wait for the next one fails.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Debugger.IDE;
using IBM.Data.Tools.Debugger.Unified;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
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

		private class ConnectionListener : IConnectionListener
		{
			public readonly BlockingCollection<string> Connections = new BlockingCollection<string>();
			public void NewConnection(string debugInfo, string connectionString) { Connections.Add(debugInfo + " " + connectionString); }
		}

		[Fact]
		public void TheDebugConnectionsListenerStartsAgainAfterATextItCannotRead()
		{
			// What the DB2 client hands the service for each connection opened with the debug info.
			BlockingCollection<string> fromClient = (BlockingCollection<string>)typeof(DB2ConnPool).GetField("s_debugConnections", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			DebugSessionService service = DebugSessionService.getService();
			ConnectionListener first = new ConnectionListener(), second = new ConnectionListener();
			try
			{
				service.ConnectionListener = first;
				Thread listening = (Thread)typeof(DebugSessionService).GetField("m_connectionListenerThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
				fromClient.Add("Mhost:4553,L2");
				Assert.True(listening.Join(10000));

				service.ConnectionListener = second;
				fromClient.Add("Mhost:4553,L2 Database=SAMPLE;UID=db2inst1");
				string connection;
				Assert.True(second.Connections.TryTake(out connection, 10000));
				Assert.Equal("Mhost:4553,L2 Database=SAMPLE;UID=db2inst1", connection);
			}
			finally
			{
				service.ConnectionListener = null;
			}
		}

		[Fact]
		public void TheDebugConnectionsListenerGoesOnAfterItsWaitFails()
		{
			BlockingCollection<string> fromClient = (BlockingCollection<string>)typeof(DB2ConnPool).GetField("s_debugConnections", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			DebugSessionService service = DebugSessionService.getService();
			ConnectionListener listener = new ConnectionListener();
			try
			{
				service.ConnectionListener = listener;
				Thread listening = (Thread)typeof(DebugSessionService).GetField("m_connectionListenerThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
				// The wait for the DB2 client's next connection ends in an error.
				while ((listening.ThreadState & ThreadState.WaitSleepJoin) == 0)
					Thread.Sleep(10);
				listening.Interrupt();

				fromClient.Add("Mhost:4553,L2 Database=SAMPLE;UID=db2inst1");
				string connection;
				Assert.True(listener.Connections.TryTake(out connection, 10000));
				Assert.Equal("Mhost:4553,L2 Database=SAMPLE;UID=db2inst1", connection);
			}
			finally
			{
				service.ConnectionListener = null;
			}
		}

		[Fact]
		public void ALuw105ConnectionOffersTheUnifiedDebugger()
		{
			Installation.Register();
			DB2Connection conn = new DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			conn.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(conn);

			Assert.True(connection.ListOfFeatures.IsFeatureSupported(ProviderFeature.Unified_Debugger));
			Assert.NotNull(connection.GetDebuggerCommandBuilder());
		}

		[Fact]
		public void ANewUsersOptionsHoldTheDebuggerDefaults()
		{
			// As the object model (db2vmdlx) makes a new user's options: the user node of the
			// registration template the add-in ships, made an instance.
			XmlDocument template = new XmlDocument();
			template.Load(FileUtil.getDefaultRegFileLocation(true));
			XmlDocument user = new XmlDocument();
			user.AppendChild(user.ImportNode(template.SelectSingleNode("/" + UserSettings.Installation + "/" + UserSettings.userOptions), true));
			XmlDocument options;
			Assert.True(XmlUtil.fixTemplateToInstance(user, out options));
			XmlDocument before = UserSettingsUtil.UserSettingsAsDom;
			UserSettingsUtil.UserSettingsAsDom = options;
			try
			{
				string host, connection;
				ushort port;
				Assert.True(UserSettingsUtil.getDebugDaemonHost(out host));
				Assert.True(UserSettingsUtil.getUnifiedDebuggerSessionManagerConnection(out connection));
				Assert.True(UserSettingsUtil.getUnifiedDebuggerSessionManagerPort(out port));
				Assert.Equal(new object[] { "", "", DebuggingSettings.DefaultDaemonPort }, new object[] { host, connection, port });
			}
			finally
			{
				UserSettingsUtil.UserSettingsAsDom = before;
			}
		}
	}
}
