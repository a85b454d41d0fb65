// The provider's start (its object factory, a data connection to the DB2 server through
// it, its identifier services and data source information, Informix's too), the state of Server
// Explorer's node commands in its command handler, the web service tasks, the password prompt before
// code is generated, a table function's run command, a procedure's run with its scripts and result
// sets, a table's details read again from the cache, a new password asked for in the connection
// string, and the rules they rest on (the server platform that picks the connection class, the
// message strings with their inserts).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio.Data;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part025Tests
	{
		private static readonly Guid DB2Provider = new Guid("39B21764-295F-4DA0-88AF-41EF43E72AFB");

		static Part025Tests()
		{
			Installation.Register();
		}

		private static DataProviderObjectFactory Factory()
		{
			VSProviderObjectFactory factory = new VSProviderObjectFactory();
			new DataProvider(DB2Provider, new Dictionary<string, object> { { "InvariantName", "IBM.Data.DB2" } }, factory);
			return factory;
		}

		[Fact]
		public void TheFactoryMakesTheConnectionSupportOfItsProvider()
		{
			VSConnectionSupport support = Factory().CreateObject(typeof(DataConnectionSupport)) as VSConnectionSupport;

			Assert.NotNull(support);
			Assert.Equal("IBM.Data.DB2", support.InvariantName);
		}

		[Fact]
		public void ADataConnectionOpensOnTheDB2ServerAndKnowsItsPlatform()
		{
			string connectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			DataConnectionManager connections = new DataConnectionManager(
				new DataConnectionFactory(new DataProviderManager(Factory().DataProvider), null));
			DataConnection connection = connections.GetDataConnection(DB2Provider, connectionString, false);

			connection.Open();

			VSConnectionSupport support = (VSConnectionSupport)connection.ConnectionSupport;
			Assert.Equal(DataConnectionState.Open, connection.State);
			Assert.StartsWith("DB2/", support.DbPlatformName);
			Assert.Equal("DB2/LUW", UIUtilities.getServerPlatformType(support.DbPlatformName));

			// Its data source information: DDEX's standard properties from the open connection,
			// the provider's own, and no value for one the provider adds without a branch.
			DB2DataSourceInformation information = new DB2DataSourceInformation(connection);
			Assert.Equal("DB2/NT", information["DataSourceName"]);
			Assert.Equal(support.DbPlatformName, information["DataSourceProductName"]);
			Assert.Equal("10.05.0000", information["DataSourceVersion"]);
			Assert.Equal("\"", information["IdentifierOpenQuote"]);
			Assert.Null(information["IndexSupported"]);
		}

		// A password change asked for in the string (NewPWD, followed by another key, with the
		// password given as PWD) opens with the new password in place of the old one.
		[Fact]
		public void AConnectionAskingForANewPasswordOpensWithItInPlaceOfTheOld()
		{
			IBM.Data.DB2.DB2ConnectionStringBuilder given = new IBM.Data.DB2.DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			DataConnection connection = new DataConnectionManager(new DataConnectionFactory(new DataProviderManager(Factory().DataProvider), null))
				.GetDataConnection(DB2Provider, "Server=" + given.Server + ";UID=" + given.UserID + ";PWD=" + given.Password + ";NewPWD=" + given.Password + ";Database=" + given.Database, false);

			connection.Open();

			Assert.Equal(DataConnectionState.Open, connection.State);
			// The open connection's string, which leaves the password out.
			Assert.Equal("Server=" + given.Server + ";UID=" + given.UserID + ";Database=" + given.Database, ((VSConnectionSupport)connection.ConnectionSupport).ConnectionString);
		}

		[Fact]
		public void AddConnectionDiscoversTheServerWithItsPortAndTheServersDatabases()
		{
			VSProvider provider = new VSProviderFactory().CreateProvider("IBM.Data.DB2");
			DataSet servers = provider.GetDiscoveryServers().GetDiscoveredObjectDataSet();
			Assert.Equal(new[] { "127.0.0.1:50000" }, servers.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["ServerName"]));

			// As the page hands them on: the host and the port of the server chosen.
			DataSet databases = provider.GetDiscoveryDatabases().GetDiscoveredObjectDataSet("127.0.0.1", "50000", "db2inst1", "db2inst1");
			Assert.Contains("SAMPLE", databases.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["DbName"]));
		}

		[Fact]
		public void TheDebugEngineReadsTheLinesOfAProceduresSourceFromTheFileTheProviderKeepsItIn()
		{
			// As the provider's connection string builder writes it, so that the cache keys the
			// connection Server Explorer has shown and the debug engine's own one alike.
			string connectionString = "Database=SAMPLE;User ID=db2inst1;Password=db2inst1;Server=127.0.0.1:50000";
			IBM.Data.DB2.DB2Connection db = new IBM.Data.DB2.DB2Connection(connectionString);
			db.Open();
			new IBM.Data.DB2.DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P025SRC ()\nSPECIFIC P025SRC\nLANGUAGE SQL\nBEGIN\nEND", db).ExecuteNonQuery();
			// Server Explorer has shown the connection: the provider's cache holds it.
			new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db).AddConnection(new FilterInfo());
			string file;
			uint start, end;

			Assert.Equal(0u, new IBM.Data.Tools.db2vdbg.RIDTableHelper().GetFileNameAndLineRangeByRoutine(connectionString, "IBM.Data.DB2",
				"DB2INST1", "P025SRC", "P025SRC", out file, out start, out end));
			Assert.StartsWith("CREATE OR REPLACE PROCEDURE DB2INST1.P025SRC", System.IO.File.ReadAllText(file));
			Assert.Equal(new uint[] { 1, 6 }, new[] { start, end });
		}

		[Fact]
		public void AConnectionShownWithItsPasswordIsFoundInTheCacheByAKeyWithoutIt()
		{
			IBM.Data.DB2.DB2Connection db = new IBM.Data.DB2.DB2Connection("Database=SAMPLE;User ID=db2inst1;Password=db2inst1;Server=127.0.0.1:50000");
			db.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			// As the data views add a connection opened with a password.
			FilterInfo filter = new FilterInfo();
			filter.PasswordHack = "db2inst1";
			connection.AddConnection(filter);

			string key = connection.GetConnGuid();
			Assert.DoesNotContain("Password", key, StringComparison.OrdinalIgnoreCase);
			Assert.NotNull(IBM.Data.Tools.VSCache.Model.createMaster().GetVSFilterInfo(key));
			Assert.Contains("Password=db2inst1", connection.DataConn.ConnString);
		}

		// A table's keys, indexes and triggers read again (the table designer opened again) come from the
		// cache as they came from the server, under the same root its details are merged by.
		[Fact]
		public void ATablesKeysIndexesAndTriggersReadAgainFromTheCacheKeepTheirRoot()
		{
			IBM.Data.DB2.DB2Connection db = new IBM.Data.DB2.DB2Connection("Database=SAMPLE;User ID=db2inst1;Password=db2inst1;Server=127.0.0.1:50000");
			db.Open();
			foreach (string sql in new[] { "DROP TABLE IF EXISTS DB2INST1.P025KEYS", "CREATE TABLE DB2INST1.P025KEYS (ID INTEGER NOT NULL PRIMARY KEY)" })
				new IBM.Data.DB2.DB2Command(sql, db).ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			connection.AddConnection(new FilterInfo());
			VSTable tables = connection.TablesFolderProvider;

			foreach (Func<string> details in new Func<string>[] { () => tables.GetPrimaryKeys("DB2INST1", "P025KEYS"), () => tables.GetIndexes("DB2INST1", "P025KEYS"), () => tables.GetTriggers("DB2INST1", "P025KEYS") })
			{
				string read = details();
				Assert.Equal(read, details());
			}
			Assert.StartsWith("<PRIMARYKEYS>", tables.GetPrimaryKeys("DB2INST1", "P025KEYS"));
		}

		[Fact]
		public void AWebServiceDeployedOnTheEnabledDatabaseIsRedeployedAndRemovedByTheGroupAndFileOfItsUrlEachTaskCompleting()
		{
			string connectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			// The database web services are enabled on, as the enable dialog keeps it in the add-in's
			// cache (loaded once Server Explorer has shown a connection).
			VSCache.Model.createMaster();
			Assert.True(IBMWSUtils.setEnableInfo(connectionString.Replace("SAMPLE", "WEBSVCS")));
			IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(connectionString);
			db2.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);
			// The user's password, as the add-in keeps it for its connection.
			connection.DataConn.Password = new IBM.Data.DB2.DB2ConnectionStringBuilder(connectionString).Password;
			Task.Common.TaskServerDataAccess server = new Task.Common.TaskServerDataAccess();
			Task.Common.TaskManager manager = Task.Common.TaskManager.createTaskManager();
			string error;
			// Each task completes, as the task manager and the host waiting on it are told.
			int completed = 0;
			Task.Common.Task.TaskCompletedHandler complete = (sender, e) => ++completed > 0;

			Task.Common.TaskDeployWebService deploy = server.createTaskDeployWS("P025_STAFF", "<DADX/>", connection, server, manager);
			deploy.TaskCompletedEvent += complete;
			deploy.RunSync(out error);
			Assert.Null(error);
			string file, group;
			Assert.True(IBMWSUtils.getGroupFromUrl(deploy.URL, out file, out group));
			Assert.Equal("P025_STAFF.dadx", file);
			Assert.Equal("SAMPLE", group);

			Task.Common.TaskReplaceWebService replace = server.createTaskReplaceWS(file, "<DADX></DADX>", group, connection, server, manager);
			replace.TaskCompletedEvent += complete;
			replace.RunSync(out error);
			Assert.Null(error);
			Assert.Equal(deploy.URL, replace.URL);
			Task.Common.TaskRemoveWebService remove = server.createTaskRemoveWS(file, group, connection, server, manager);
			remove.TaskCompletedEvent += complete;
			remove.RunSync(out error);
			Assert.Null(error);
			Assert.Equal(3, completed);
		}

		// A web service task whose call the server refuses (the database named in Enable Web Services
		// holds no web services runtime) completes as failed and hands on the server's reason.
		[Fact]
		public void AWebServiceTaskTheServerRefusesCompletesAsFailedWithTheServersReason()
		{
			string connectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			VSCache.Model.createMaster();
			Assert.True(IBMWSUtils.setEnableInfo(connectionString));
			IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(connectionString);
			db2.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);
			connection.DataConn.Password = new IBM.Data.DB2.DB2ConnectionStringBuilder(connectionString).Password;
			Task.Common.TaskServerDataAccess server = new Task.Common.TaskServerDataAccess();
			Task.Common.TaskManager manager = Task.Common.TaskManager.createTaskManager();
			List<Task.Common.TaskCompletionCode> completions = new List<Task.Common.TaskCompletionCode>();
			// The output pane the reason also goes to (Visual Studio's, which the test has none of).
			VSServiceProvider.OutputManagerInst = (Task.Common.OutputManager)
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Task.Common.OutputManager));
			try
			{
				foreach (Task.Common.Task task in new Task.Common.Task[] {
					server.createTaskDeployWS("P025_REFUSED", "<DADX/>", connection, server, manager),
					server.createTaskReplaceWS("P025_REFUSED.dadx", "<DADX/>", "SAMPLE", connection, server, manager),
					server.createTaskRemoveWS("P025_REFUSED.dadx", "SAMPLE", connection, server, manager) })
				{
					task.TaskCompletedEvent += (sender, e) => { completions.Add(e.CompletionCode); return true; };
					string error;
					task.RunSync(out error);
					Assert.StartsWith("SQL0204N", error);
				}
			}
			finally
			{
				VSServiceProvider.OutputManagerInst = null;
			}
			Assert.Equal(Enumerable.Repeat(Task.Common.TaskCompletionCode.FAIL, 3), completions);
		}

		// A data web service's project kept without its serialized operations (SVCINFO null) gives
		// its details as the catalog holds them.
		[Fact]
		public void ADataWebServiceWithoutItsSerializedOperationsGivesTheCatalogsDetails()
		{
			IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			db2.Open();
			foreach (string sql in new[] { "DELETE FROM SYSWS.DTWSPRJ95 WHERE ID = 'P025NOINFO'", "INSERT INTO SYSWS.DTWSPRJ95 (ID, SVCNAME) VALUES ('P025NOINFO', 'S025NOINFO')" })
				new IBM.Data.DB2.DB2Command(sql, db2).ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);
			try
			{
				Assert.Contains("<SVCNAME>S025NOINFO</SVCNAME>", connection.WebServiceFolderProvider.GetXmlDbObjectDetails("P025NOINFO", "S025NOINFO"));
			}
			finally
			{
				new IBM.Data.DB2.DB2Command("DELETE FROM SYSWS.DTWSPRJ95 WHERE ID = 'P025NOINFO'", db2).ExecuteNonQuery();
			}
		}

		// With web services enabled on no database, a deploy or redeploy never runs its call and
		// completes as failed, with an error its caller shows.
		[Fact]
		public void AWebServiceDeployedOrRedeployedWithWebServicesEnabledNowhereCompletesAsFailed()
		{
			string connectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(connectionString);
			db2.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);
			connection.DataConn.Password = new IBM.Data.DB2.DB2ConnectionStringBuilder(connectionString).Password;
			VSCache.Model.createMaster();
			Assert.True(IBMWSUtils.setEnableInfo(""));
			Task.Common.TaskServerDataAccess server = new Task.Common.TaskServerDataAccess();
			Task.Common.TaskManager manager = Task.Common.TaskManager.createTaskManager();
			List<Task.Common.TaskCompletionCode> completions = new List<Task.Common.TaskCompletionCode>();
			VSServiceProvider.OutputManagerInst = (Task.Common.OutputManager)
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Task.Common.OutputManager));
			try
			{
				foreach (Task.Common.Task task in new Task.Common.Task[] {
					server.createTaskDeployWS("P025_NOWHERE", "<DADX/>", connection, server, manager),
					server.createTaskReplaceWS("P025_NOWHERE.dadx", "<DADX/>", "SAMPLE", connection, server, manager) })
				{
					task.TaskCompletedEvent += (sender, e) => { completions.Add(e.CompletionCode); return true; };
					string error;
					task.RunSync(out error);
					Assert.NotEmpty(error);
				}
			}
			finally
			{
				VSServiceProvider.OutputManagerInst = null;
			}
			Assert.Equal(Enumerable.Repeat(Task.Common.TaskCompletionCode.FAIL, 2), completions);
		}

		// The password prompt before an ASP.NET web service's code is generated: a password the
		// server refuses is thrown to the caller, which reports it.
		[Fact]
		public void TheCodeGenerationPromptThrowsAPasswordTheServerRefuses()
		{
			CodegenPromptDlg prompt = new CodegenPromptDlg(new IBM.Data.DB2.DB2Connection("Database=SAMPLE;User ID=db2inst1;Server=127.0.0.1:50000"));
			prompt.Shown += (sender, e) =>
			{
				prompt.Controls[0].Controls.OfType<System.Windows.Forms.TextBox>().Last().Text = "nope";
				((System.Windows.Forms.Button)prompt.AcceptButton).PerformClick();
			};

			Assert.Throws<IBM.Data.DB2.DB2Exception>(() => prompt.ShowDialog());
		}

		// Show Data on a table function runs it as a table reference: its rows come back as
		// its columns, its CHAR parameter's value whole.
		[Fact]
		public void ATableFunctionsRunCommandGivesItsRowsAsItsColumns()
		{
			IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			db2.Open();
			new IBM.Data.DB2.DB2Command("CREATE OR REPLACE FUNCTION DB2INST1.P025TF (PCODE CHAR(3)) RETURNS TABLE (CODE CHAR(3), N INTEGER) SPECIFIC P025TF_S"
				+ " F1: BEGIN ATOMIC RETURN SELECT PCODE, 7 FROM SYSIBM.SYSDUMMY1; END", db2).ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);

			VSCommand run = connection.FuncFolderProvider.GetRunRoutineCmdTableUDF("DB2INST1", "P025TF_S", "P025TF");
			run.DbCommandInst.Parameters[0].Value = "A01";
			DataRow row = Assert.Single(run.GetDataTable().Rows.Cast<DataRow>());

			Assert.Equal(new object[] { "A01", 7 }, row.ItemArray);
		}

		// A procedure's call, as Run executes it (TaskExecuteRoutine), gives each of its result sets,
		// those after one with an XML column too.
		[Fact]
		public void AProceduresCallGivesEachResultSetAfterOneWithAnXmlColumn()
		{
			IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			db2.Open();
			foreach (string sql in new[] { "DROP TABLE IF EXISTS DB2INST1.P025XDOC", "CREATE TABLE DB2INST1.P025XDOC (ID INTEGER, DOC XML)",
				"INSERT INTO DB2INST1.P025XDOC VALUES (1, '<a/>')",
				"CREATE OR REPLACE PROCEDURE DB2INST1.P025XRS () SPECIFIC P025XRS DYNAMIC RESULT SETS 2 LANGUAGE SQL BEGIN"
				+ " DECLARE C1 CURSOR WITH RETURN FOR SELECT ID, DOC FROM DB2INST1.P025XDOC; DECLARE C2 CURSOR WITH RETURN FOR SELECT 7 AS N FROM SYSIBM.SYSDUMMY1;"
				+ " OPEN C1; OPEN C2; END" })
				new IBM.Data.DB2.DB2Command(sql, db2).ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);

			DataSet results = connection.CreateCommand("DB2INST1.P025XRS", CommandType.StoredProcedure).GetDataSet();

			Assert.Equal(2, results.Tables.Count);
			Assert.Equal("<a/>", results.Tables[0].Rows[0]["DOC"]);
			Assert.Equal(7, Convert.ToInt32(results.Tables[1].Rows[0]["N"]));
		}

		// Show Data on a procedure, committed, with a script to run before or after it that fails
		// (a table the server lacks): the procedure's work is not committed.
		[Fact]
		public void AProceduresRunWhoseScriptBeforeOrAfterFailsCommitsNothing()
		{
			IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			db2.Open();
			new IBM.Data.DB2.DB2Command("CREATE TABLE IF NOT EXISTS DB2INST1.P025RUNS (N INTEGER)", db2).ExecuteNonQuery();
			new IBM.Data.DB2.DB2Command("DELETE FROM DB2INST1.P025RUNS", db2).ExecuteNonQuery();
			new IBM.Data.DB2.DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P025RUN () SPECIFIC P025RUN_S"
				+ " P1: BEGIN INSERT INTO DB2INST1.P025RUNS VALUES (1); END P1", db2).ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);

			foreach (string[] scripts in new[] { new[] { "DELETE FROM DB2INST1.P025NONE", null }, new[] { null, "DELETE FROM DB2INST1.P025NONE" } })
				connection.ProceduresFolderProvider.ExecuteRoutine(scripts[0], "DB2INST1", "P025RUN_S", scripts[1],
					VSTransactionOption.Commit, connection.CreateCommand("call DB2INST1.P025RUN()"));

			Assert.Equal(0, Convert.ToInt32(new IBM.Data.DB2.DB2Command("SELECT COUNT(*) FROM DB2INST1.P025RUNS", db2).ExecuteScalar()));
		}

		[Fact]
		public void ANodesCommandsShowByTheNodesObjectVersionsByTheirDebugModeAndResultSetsDefinitionOnAResultSetsNode()
		{
			// As the provider's package does when it starts: the provider and its extensions made.
			new VSProviderFactory().CreateProvider("IBM.Data.DB2");
			DataProviderManager providers = new DataProviderManager(Factory().DataProvider);
			DataExplorerConnection explorer = new DataExplorerConnectionManager(providers, new DataConnectionManager(new DataConnectionFactory(providers, null)))
				.AddConnection("SAMPLE", DB2Provider, Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
					?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1", false);
			VSDataViewCommandHandler handler = new VSDataViewCommandHandler();
			handler.Site = explorer.Hierarchy;
			Func<string, int, bool> shown = (node, id) => handler.GetCommandStatus(new[] { handler.DataViewHierarchyAccessor.GetItemIdFromNodePath(node) },
				new OleCommand(DMVSCommon.guidDB2VSPackageCmdSet, id), OleCommandTextType.None, new OleCommandStatus()).Visible;
			string version = "/Connection/Procedures/Procedure/ProcedureVersions/ProcedureVersion[@VERSION='V2' and @DEBUG_MODE='0']";

			// Enable debugging (1408) where it is disallowed, disable (1410) where it is allowed.
			Assert.True(shown(version, 1408));
			Assert.False(shown(version, 1410));
			Assert.True(shown(version.Replace("'0'", "'1'"), 1410));
			// The result set definition (1120): on a result set's column, not on its procedure.
			Assert.True(shown("/Connection/Procedures/Procedure/ResultSets/ProcedureRSet[@ColumnName='ID']", 1120));
			Assert.False(shown("/Connection/Procedures/Procedure[@Schema='DB2INST1' and @Name='P']", 1120));
		}

		/// <summary>A data connection's service, as the data explorer asks the connection's support for it.</summary>
		private static T Service<T>(DataConnection connection)
		{
			return (T)typeof(DataConnectionSupport).GetMethod("GetServiceImpl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(connection.ConnectionSupport, new object[] { typeof(T) });
		}

		[Fact]
		public void ATableNamedAloneExpandsToItsOwnSchemaAfterAnotherSchemasTableWasShown()
		{
			DataConnection connection = new DataConnectionManager(new DataConnectionFactory(new DataProviderManager(Factory().DataProvider), null))
				.GetDataConnection(DB2Provider, Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING") ?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1", false);
			connection.Open();
			// Server Explorer has shown a table of another schema (its identifier converted to a string).
			Service<DataObjectIdentifierConverter>(connection).ConvertToString("Table", new object[] { "S025", "T025LIST" }, DataObjectIdentifierFormat.FullDisplay);

			object[] expanded = Service<DataObjectIdentifierResolver>(connection).ExpandIdentifier("Table", new object[] { "T025ORDERS" }, true);

			Assert.Equal(new object[] { "DB2INST1", "T025ORDERS" }, expanded);
		}

		private static readonly string InformixConnectionString = Environment.GetEnvironmentVariable("IFX_CONNECTION_STRING")
			?? "Server=127.0.0.1:50000;Database=stores;UID=db2inst1;PWD=db2inst1";

		/// <summary>A data connection to the Informix server through its provider, open.</summary>
		private static DataConnection InformixConnection()
		{
			Guid informix = new Guid("D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05");
			VSProviderObjectFactory factory = new VSProviderObjectFactory();
			new DataProvider(informix, new Dictionary<string, object> { { "InvariantName", "IBM.Data.Informix" } }, factory);
			DataConnection connection = new DataConnectionManager(new DataConnectionFactory(new DataProviderManager(factory.DataProvider), null))
				.GetDataConnection(informix, InformixConnectionString, false);
			connection.Open();
			return connection;
		}

		[Fact]
		public void AnInformixConnectionNamesItsProductAndAnIdentifierWithoutItsSchema()
		{
			DataConnection connection = InformixConnection();

			Assert.StartsWith("IDS/", (string)Service<DataSourceInformation>(connection)["DataSourceProductName"]);
			Assert.Equal("t025", Service<DataObjectIdentifierConverter>(connection).ConvertToString("Table", new object[] { null, "t025" }, DataObjectIdentifierFormat.FullDisplay));
		}

		[Fact]
		public void AnInformixTableNamedAloneExpandsToItsOwner()
		{
			using (IBM.Data.Informix.IfxConnection ifx = new IBM.Data.Informix.IfxConnection(InformixConnectionString))
			{
				ifx.Open();
				foreach (string sql in new[] { "CREATE SCHEMA IF NOT EXISTS s025o", "CREATE TABLE IF NOT EXISTS s025o.t025owned (id integer)" })
				{
					System.Data.Common.DbCommand cmd = ifx.CreateCommand();
					cmd.CommandText = sql;
					cmd.ExecuteNonQuery();
				}
			}

			object[] expanded = Service<DataObjectIdentifierResolver>(InformixConnection()).ExpandIdentifier("Table", new object[] { "t025owned" }, true);

			Assert.Equal(new object[] { "s025o", "t025owned" }, expanded);
		}

		[Theory]
		[InlineData("8.2", "VSConnectionLUW", true)]
		[InlineData("9.1", "VSConnectionLUWv91", true)]
		[InlineData("9.5", "VSConnectionLUWv95", false)]
		[InlineData("9.7", "VSConnectionLUWv97", true)]
		public void TheServersVersionPicksTheConnectionClassAndWhetherItHasWebServices(string version, string connectionClass, bool webServices)
		{
			Environment.SetEnvironmentVariable("DB2_SERVER_VERSION", version);
			try
			{
				IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
					?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
				VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);
				Assert.Equal(connectionClass, connection.GetType().Name);
				Assert.Equal(webServices, connection.IsWSSupported());
			}
			finally
			{
				Environment.SetEnvironmentVariable("DB2_SERVER_VERSION", null);
			}
		}

		// A DB2 for z/OS server at fix pack 3 or 4 takes the 09.00 extension only at version 10
		// (10.1 fix pack 2 and later); version 11.1 keeps its own.
		[Fact]
		public void AZosServersFixPackKeepsTheConnectionClassOfItsVersion()
		{
			Environment.SetEnvironmentVariable("DB2_SERVER_VERSION", "11.1.3");
			try
			{
				IBM.Data.DB2.DB2Connection db2 = new IBM.Data.DB2.DB2Connection((Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
					?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1") + ";ServerType=DB2");
				Assert.Equal("VSConnectionZv11", new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2).GetType().Name);
			}
			finally
			{
				Environment.SetEnvironmentVariable("DB2_SERVER_VERSION", null);
			}
		}

		[Theory]
		[InlineData("DB2AS400", "DB2/I")]
		[InlineData("db2", "DB2/ZOS")]
		[InlineData("IDS/UNIX64", "IDS")]
		[InlineData("IDS_NT", "INFORMIX")]
		public void TheServerTypeNamesThePlatformOfTheConnectionClass(string serverType, string platform)
		{
			Assert.Equal(platform, UIUtilities.getServerPlatformType(serverType));
		}

		// The framework type the provider's concept mapper gives a SERIAL column off Informix (as the
		// web service generators ask it, to cast a parameter's value) is the name of its .NET type.
		[Fact]
		public void ASerialColumnsFrameworkTypeIsTheNameOfInt32()
		{
			Assert.Equal("System.Int32", new VSDataObjectConceptMapper().MapValuesToConcept("", "FRAMEWORKDATATYPE", new object[] { "SERIAL" }));
		}

		// A TIMESTAMP holds a date and a time of day: its types are those of a date and time.
		[Fact]
		public void ATimestampColumnsTypesAreThoseOfADateAndTime()
		{
			Assert.Equal(DbType.DateTime, new VSDataObjectConceptMapper().MapValuesToConcept("", "PROVIDERDBTYPE", new object[] { "TIMESTAMP" }));
			Assert.Equal("System.DateTime", new VSDataObjectConceptMapper().MapValuesToConcept("", "FRAMEWORKDATATYPE", new object[] { "TIMESTAMP" }));
		}

		[Fact]
		public void AMessageTakesItsInsertsInOrderAndAnUnknownOneSaysSo()
		{
			Assert.Equal("Getting Tables from SAMPLE...", CNLS.loadString("TaskGettingFromDatabase", new[] { "Tables", "SAMPLE" }));
			Assert.Equal("UnknownID", CNLS.loadString("NoSuchMessage"));
		}
	}
}
