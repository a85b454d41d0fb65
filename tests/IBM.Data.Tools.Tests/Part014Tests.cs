// The server object model: a connection Server Explorer has shown reaches the model
// with its schemas and gives a procedure's source (the provider's cache file, which the model loads); a connection added to the model, the objects of a type
// listed from the DB2 server through the model's task when the cache holds none, and answered from
// the cache afterwards, or in the background to the model's listeners; a table matched by schema and name is that table alone,
// not one whose name starts with it; an object dropped through the model leaves the server and the cache, and a
// failed drop says so; the model initialized again keeps its connections, and removing a connection it
// does not hold leaves the routine sources of the one it last used, while a model made for one connection removes that connection's. The modelTest program lists the tables of DB2_CONNECTION_STRING's database to its
// client and its task client prints a query's result.
using System;
using System.IO;
using System.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part014Tests
	{
		static Part014Tests()
		{
			// The model keeps its per-user cache under APPDATA, which Mono does not set.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("APPDATA")))
			{
				Environment.SetEnvironmentVariable("APPDATA", Path.Combine(Path.GetTempPath(), "IBM.Data.Tools.Tests"));
			}
		}

		private static void Run(string connectionString, string sql)
		{
			using (DB2Connection conn = new DB2Connection(connectionString))
			{
				conn.Open();
				new DB2Command(sql, conn).ExecuteNonQuery();
			}
		}

		[Fact]
		public void AConnectionServerExplorerHasShownReachesTheModelWithItsSchemasAndAProceduresSource()
		{
			VSTrace.InitializeTrace();
			Installation.Register();
			File.Delete(FileUtil.getDefaultCacheLocation(true));
			// As the provider's package starts a session: its cache read from the file (none here).
			IBM.Data.Tools.VSCache.Model.InitializeModel();
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			DB2Connection db = new DB2Connection(cs.ConnectionString);
			db.Open();
			new DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P014SRC ()\nSPECIFIC P014SRC\nLANGUAGE SQL\nBEGIN\nEND", db).ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			// As the data views add a connection opened with its password.
			FilterInfo filter = new FilterInfo();
			filter.PasswordHack = cs.Password;
			connection.AddConnection(filter);
			// The model is made once, when first asked for: here as in a session that asks for it
			// after Server Explorer has shown the connection, or a program of its own (modelTest)
			// whose user options nothing has loaded yet.
			UserSettingsUtil.UserSettingsAsDom = new System.Xml.XmlDocument();
			typeof(Model).GetField("masterInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			Model model = Model.createMaster(null);
			string name = connection.DataConn.ConnectionName;

			Assert.Contains("DBCONNNAME=\"" + name + "\"", model.getXMLForConn(name));
			Assert.Contains("<SCHEMANAME>DB2INST1</SCHEMANAME>", model.getServerObjects(ObjectType.SCHEMA, new Filter(), name, true, false));
			// The procedures listed, as the model's callers list an object before they ask for its source.
			Assert.Contains("P014SRC", model.getServerObjects(ObjectType.SP, new Filter(), name, false, true));
			string error;
			string file = model.getRoutineSource(ObjectType.SP, "DB2INST1", "P014SRC", "P014SRC", name, out error);
			Assert.StartsWith("CREATE OR REPLACE PROCEDURE DB2INST1.P014SRC", File.ReadAllText(file));
		}

		[Fact]
		public void TheModelInitializedAgainKeepsTheConnectionsItHolds()
		{
			Model model = Model.createMaster(null);
			model.addConnection(new ModelConn("PART014I", "SAMPLE", "db2inst1", "db2inst1", "DB2INST1"), new Filter());
			try
			{
				Assert.True(model.Initialize());
				Assert.Contains("DBCONNNAME=\"PART014I\"", model.getXMLForConn("PART014I"));
			}
			finally
			{
				model.removeConnection("PART014I");
			}
		}

		[Fact]
		public void TheModelListsTheTablesFromTheServerAndThenFromItsCache()
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			try
			{
				Run(cs.ConnectionString, "DROP TABLE DB2INST1.PART014_T");
			}
			catch (DB2Exception)
			{
			}
			Run(cs.ConnectionString, "CREATE TABLE DB2INST1.PART014_T (C1 INTEGER)");
			Model model = Model.createMaster(null);
			ModelConn mc = new ModelConn("PART014", cs.Database, cs.UserID, cs.Password, "DB2INST1");
			mc.ServerName = cs.Server;
			model.addConnection(mc, new Filter());

			string fromServer = model.getServerObjects(ObjectType.TABLE, new Filter(), "PART014", false, true);
			Run(cs.ConnectionString, "DROP TABLE DB2INST1.PART014_T");
			string fromCache = model.getServerObjects(ObjectType.TABLE, new Filter(), "PART014", true, true);

			Assert.Contains("PART014_T", fromServer);
			Assert.Contains("PART014_T", fromCache);
		}

		[Fact]
		public void ATableMatchedBySchemaAndNameIsThatTableAloneNotOneWhoseNameStartsWithIt()
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			string name = "P014M" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
			Run(cs.ConnectionString, "CREATE TABLE DB2INST1." + name + " (C1 INTEGER)");
			Run(cs.ConnectionString, "CREATE TABLE DB2INST1." + name + "X (C1 INTEGER)");
			try
			{
				Model model = Model.createMaster(null);
				ModelConn mc = new ModelConn("PART014M", cs.Database, cs.UserID, cs.Password, "DB2INST1");
				mc.ServerName = cs.Server;
				mc.PlatformName = DbPlatformName.UW;
				model.addConnection(mc, new Filter());
				Assert.Contains(name + "X", model.getServerObjects(ObjectType.TABLE, new Filter(), "PART014M", false, true));

				System.Collections.ArrayList matches;
				Assert.True(model.getMatchList("DB2INST1", name, "PART014M", new DbObjectType[] { DbObjectType.TABLE }, out matches));
				Assert.Equal(name, ((DbObject)Assert.Single(matches)).Name);
			}
			finally
			{
				Run(cs.ConnectionString, "DROP TABLE DB2INST1." + name + "X");
				Run(cs.ConnectionString, "DROP TABLE DB2INST1." + name);
			}
		}

		[Fact]
		public void ATableDroppedThroughTheModelLeavesTheServerAndTheCacheAndAFailedDropSaysSo()
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			string name = "P014R" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
			Run(cs.ConnectionString, "CREATE TABLE DB2INST1." + name + " (C1 INTEGER)");
			Model model = Model.createMaster(null);
			ModelConn mc = new ModelConn("PART014R", cs.Database, cs.UserID, cs.Password, "DB2INST1");
			mc.ServerName = cs.Server;
			mc.PlatformName = DbPlatformName.UW;
			model.addConnection(mc, new Filter());
			Assert.Contains(name, model.getServerObjects(ObjectType.TABLE, new Filter(), "PART014R", false, true));

			Assert.False(model.removeObjectSync("DB2INST1", name, ObjectType.TABLE, "PART014R", DbPlatformName.UW));
			Assert.DoesNotContain(name, model.getServerObjects(ObjectType.TABLE, new Filter(), "PART014R", true, true));
			Assert.DoesNotContain(name, model.getServerObjects(ObjectType.TABLE, new Filter(), "PART014R", false, true));
			Assert.True(model.removeObjectSync("DB2INST1", name, ObjectType.TABLE, "PART014R", DbPlatformName.UW));
		}

		[Fact]
		public void RemovingAConnectionTheModelDoesNotHoldLeavesTheRoutineSourcesOfTheOneItLastUsed()
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			Run(cs.ConnectionString, "CREATE OR REPLACE PROCEDURE DB2INST1.P014KEEP ()\nSPECIFIC P014KEEP\nLANGUAGE SQL\nBEGIN\nEND");
			Model model = Model.createMaster(null);
			ModelConn mc = new ModelConn("PART014K", cs.Database, cs.UserID, cs.Password, "DB2INST1");
			mc.ServerName = cs.Server;
			mc.PlatformName = DbPlatformName.UW;
			model.addConnection(mc, new Filter());
			try
			{
				Assert.Contains("P014KEEP", model.getServerObjects(ObjectType.SP, new Filter(), "PART014K", false, true));
				string error;
				string file = model.getRoutineSource(ObjectType.SP, "DB2INST1", "P014KEEP", "P014KEEP", "PART014K", out error);
				Assert.True(File.Exists(file));

				model.removeConnection("PART014GONE");
				Assert.True(File.Exists(file));
			}
			finally
			{
				model.removeConnection("PART014K");
				Run(cs.ConnectionString, "DROP PROCEDURE DB2INST1.P014KEEP");
			}
		}

		[Fact]
		public void AModelMadeForOneConnectionRemovesThatConnectionsRoutineSources()
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			Run(cs.ConnectionString, "CREATE OR REPLACE PROCEDURE DB2INST1.P014ONE ()\nSPECIFIC P014ONE\nLANGUAGE SQL\nBEGIN\nEND");
			Model model = Model.createMaster(null);
			System.Xml.XmlDocument cache = CacheUtil.domInstance;
			ModelConn mc = new ModelConn("PART014O", cs.Database, cs.UserID, cs.Password, "DB2INST1");
			mc.ServerName = cs.Server;
			mc.PlatformName = DbPlatformName.UW;
			model.addConnection(mc, new Filter());
			try
			{
				Assert.Contains("P014ONE", model.getServerObjects(ObjectType.SP, new Filter(), "PART014O", false, true));
				string error;
				string file = model.getRoutineSource(ObjectType.SP, "DB2INST1", "P014ONE", "P014ONE", "PART014O", out error);
				Assert.True(File.Exists(file));

				// A model made for the connection works on a copy of the cache holding it alone.
				model.getInstance("PART014O").removeConnection("PART014O");
				Assert.False(File.Exists(file));
			}
			finally
			{
				CacheUtil.domInstance = cache;
				model.removeConnection("PART014O");
				Run(cs.ConnectionString, "DROP PROCEDURE DB2INST1.P014ONE");
			}
		}

		[Fact]
		public void ObjectsListedInTheBackgroundReachTheModelsListenersAndItsCache()
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			string name = "P014V" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
			Run(cs.ConnectionString, "CREATE VIEW DB2INST1." + name + " AS SELECT 1 AS C1 FROM SYSIBM.SYSDUMMY1");
			try
			{
				Model model = Model.createMaster(null);
				ModelConn mc = new ModelConn("PART014A", cs.Database, cs.UserID, cs.Password, "DB2INST1");
				mc.ServerName = cs.Server;
				mc.PlatformName = DbPlatformName.UW;
				model.addConnection(mc, new Filter());
				string heard = null;
				System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
				Model.ModelResultEventHandler listener = delegate(object sender, ModelResultEventArgs e)
				{
					if (e != null && e.ConnName == "PART014A") { heard = e.XmlResult; done.Set(); }
				};
				model.modelResultEvent += listener;
				try
				{
					Assert.Null(model.getServerObjects(ObjectType.VIEW, new Filter(), "PART014A", false, false));
					Assert.True(done.WaitOne(30000));
				}
				finally
				{
					model.modelResultEvent -= listener;
				}

				Assert.Contains(name, heard);
				Assert.Contains(name, model.getServerObjects(ObjectType.VIEW, new Filter(), "PART014A", true, true));
			}
			finally
			{
				Run(cs.ConnectionString, "DROP VIEW DB2INST1." + name);
			}
		}

		[Fact]
		public void TheModelTestProgramListsTheTablesToItsClientAndItsTaskClientPrintsTheQuerysResult()
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				typeof(modelTest.TaskTestClient).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Contains("<TABNAME>SYSVERSIONS</TABNAME>", output.ToString());
			Assert.Contains(" : modelTest : TABLE : UW", output.ToString());
			Assert.Contains("TaskTester client received result", output.ToString());
			Assert.Contains("<RESULTSET>", output.ToString());
		}
	}
}
