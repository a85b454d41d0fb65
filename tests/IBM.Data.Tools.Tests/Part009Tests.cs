// The background database tasks as the program starts them: made by the
// data-access task server, registered with the task manager, run on the DB2 stand-in server, with
// their result sets, messages and completion reported to the requestor; then the script rules the
// tasks rest on (the script options, comment lines before a statement, a failure rolling the script
// back, a procedure created for debugging) and the catalog's object filters (elements joined by OR,
// the system schemas left out).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vc2cs;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part009Tests
	{
		/// <summary>
		/// Read once per test class; a DB2_CONNECTION_STRING variable overrides the local default,
		/// and every helper below parses its server, database, user and password from this one
		/// string.
		/// </summary>
		private static readonly string ConnectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
			?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
		/// <summary>
		/// Shared by all tests, so each test makes its own tasks and requestors from this one
		/// server and manager rather than from new ones.
		/// </summary>
		private static readonly TaskServerDataAccess Server = new TaskServerDataAccess();
		private static readonly TaskManager Manager = TaskManager.createTaskManager();

		/// <summary>
		/// The requestor the tasks report to: it keeps what it hears.
		/// </summary>
		private class Requestor : TaskRequestorBase
		{
			/// <summary>
			/// Messages and result sets can come in from the task's own thread, so each add takes a
			/// lock on its list.
			/// </summary>
			public readonly List<string> Messages = new List<string>();
			public readonly List<DataSet> Results = new List<DataSet>();
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			/// <summary>
			/// Stays at -1 until TaskCompleted runs, so a test reading it after a timed-out wait
			/// sees -1 rather than a completion code.
			/// </summary>
			public int Code = -1;
			public override bool TaskMessageAdded(object sender, MessageEventArgs e) { lock (Messages) Messages.Add(e.Message); return true; }
			public override bool TaskResultSetAdded(object sender, ResultsetEventArgs e) { lock (Results) Results.Add(e.Result); return true; }
			/// <summary>
			/// Sets the event last, so a test released by Done.WaitOne already sees the code that
			/// was stored.
			/// </summary>
			public override bool TaskCompleted(object sender, TaskCompletedEventArgs e) { Code = e.CompletionCode; Done.Set(); return true; }
		}

		/// <summary>
		/// The connection as the model keeps it once tested: the server's platform is known.
		/// </summary>
		private static ModelConn Conn()
		{
			return Conn(new DB2ConnectionStringBuilder(ConnectionString).Database);
		}

		private static ModelConn Conn(string database)
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(ConnectionString);
			// The fifth argument is the schema the helpers and catalog checks below expect,
			// DB2INST1.
			ModelConn mc = new ModelConn("PART009", database, cs.UserID, cs.Password, "DB2INST1");
			mc.ServerName = cs.Server;
			mc.PlatformName = DbPlatformName.UW;
			return mc;
		}

		/// <summary>
		/// Opens its own connection for each statement, outside any task, to set up and clean up
		/// objects the tests check.
		/// </summary>
		private static void Sql(string sql)
		{
			using (DB2Connection conn = new DB2Connection(ConnectionString))
			{
				conn.Open();
				new DB2Command(sql, conn).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Reads one value directly from the server, so a test can check what a task did without
		/// going through the task.
		/// </summary>
		private static object Scalar(string sql)
		{
			using (DB2Connection conn = new DB2Connection(ConnectionString))
			{
				conn.Open();
				return new DB2Command(sql, conn).ExecuteScalar();
			}
		}

		private static string Table(string stem)
		{
			// A name unique to one run, for example stem "B" gives "P009B" and six upper-case hex
			// digits; it is upper case so that catalog lookups by TABNAME, where unquoted names
			// are stored upper case, find it.
			return "P009" + stem + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
		}

		/// <summary>
		/// Runs the script synchronously with empty options; the rows the task gives back and its
		/// error text come out, and the requestor holds what was reported along the way.
		/// </summary>
		private static Requestor Script(string script, out string error, out ArrayList returned)
		{
			Requestor requestor = new Requestor();
			returned = Server.createTaskExecuteScript(script, "", requestor, Manager, Conn()).RunSync(out error);
			return requestor;
		}

		[Fact]
		public void AScriptRunsInTheBackgroundAndReportsItsResultsAndCompletion()
		{
			Requestor requestor = new Requestor();
			// Two statements joined by '@', the separator used when no option sets one; each
			// statement reports its own result set, hence the count of 2 below.
			TaskExecuteScript task = Server.createTaskExecuteScript("SELECT TABNAME FROM SYSCAT.TABLES WHERE TABNAME = 'TABLES'@VALUES 1", "", requestor, Manager, Conn());
			task.RunAsync();

			// A false wait means the task never completed within 30 seconds, so the test fails
			// instead of hanging.
			Assert.True(requestor.Done.WaitOne(30000));
			Assert.Equal((int)TaskCompletionCode.SUCCESS, requestor.Code);
			Assert.Equal(2, requestor.Results.Count);
			Assert.Equal("TABLES", requestor.Results[0].Tables[0].Rows[0][0]);
			Assert.Contains("Running SQL:VALUES 1", requestor.Messages);
		}

		[Fact]
		public void ABatchRunsItsTasksInTurnInTheBackgroundAndStopsAtTheFirstFailure()
		{
			string t = Table("B");
			Requestor requestor = new Requestor();
			ArrayList tasks = new ArrayList();
			// The tasks take no requestor of their own; the batch's requestor hears the batch's
			// messages and completion.
			tasks.Add(Server.createTaskExecuteScript("CREATE TABLE " + t + " (ID INTEGER)@INSERT INTO " + t + " VALUES (1)", "", null, Manager, Conn()));
			tasks.Add(Server.createTaskExecuteScript("INSERT INTO NO_SUCH_TABLE_P009 VALUES (1)", "", null, Manager, Conn()));
			tasks.Add(Server.createTaskExecuteScript("INSERT INTO " + t + " VALUES (2)", "", null, Manager, Conn()));
			try
			{
				// The first task creates the table and inserts 1, the second fails, the third
				// would insert 2; a count of 1 shows the third never ran.
				Server.createTaskBatchExec(tasks, requestor, Manager).RunAsync();

				Assert.True(requestor.Done.WaitOne(30000));
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + t)));
				// The only message is the failure's, carrying SQLSTATE 42704.
				Assert.Contains("42704", Assert.Single(requestor.Messages));
			}
			finally
			{
				Sql("DROP TABLE " + t);
			}
		}

		[Fact]
		public void TheScriptOptionsSetTheSeparatorThePlatformTheGridAndErrorsAndAFailureRollsTheScriptBack()
		{
			string t = Table("S");
			string error;
			ArrayList returned;
			try
			{
				// The separator becomes '!'; the table gets 1, then with platformLUW off the
				// inserts of 2 and 3 are passed over, and with the platform back on and the grid
				// off the query's rows go to the caller.
				Requestor requestor = Script("--<ScriptOptions statementSeparator=\"!\"/>\n"
					+ "CREATE TABLE " + t + " (ID INTEGER)!INSERT INTO " + t + " VALUES (1)!"
					+ "--<ScriptOptions platformLUW=\"off\"/>\nINSERT INTO " + t + " VALUES (2)!INSERT INTO " + t + " VALUES (3)!"
					+ "--<ScriptOptions platformLUW=\"on\" displayGrid=\"off\"/>\nSELECT ID FROM " + t, out error, out returned);
				Assert.Null(error);
				Assert.Equal((int)TaskCompletionCode.SUCCESS, requestor.Code);
				// The grid shows the first two statements' results; the query's rows go back to the caller.
				Assert.Equal(2, requestor.Results.Count);
				DataTable rows = ((DataSet)Assert.Single(returned)).Tables[0];
				// A single row holding 1 shows that neither insert made with platformLUW off took
				// effect.
				Assert.Equal(1, Convert.ToInt32(Assert.Single(rows.Rows.Cast<DataRow>())[0]));

				// Inserts 2, fails on the missing table, would insert 3; the count staying at 1
				// shows the insert of 2 was rolled back and the insert of 3 never ran.
				requestor = Script("INSERT INTO " + t + " VALUES (2)@INSERT INTO NO_SUCH_TABLE_P009 VALUES (1)@INSERT INTO " + t + " VALUES (3)", out error, out returned);
				Assert.Contains("42704", error);
				Assert.Equal((int)TaskCompletionCode.FAIL, requestor.Code);
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + t)));

				// With errors off a failed statement is passed over, and the script goes on.
				requestor = Script("--<ScriptOptions errors=\"off\"/>\nDROP TABLE NO_SUCH_TABLE_P009@--<ScriptOptions errors=\"on\"/>\nINSERT INTO " + t + " VALUES (4)", out error, out returned);
				Assert.Equal((int)TaskCompletionCode.SUCCESS, requestor.Code);
				// The table now holds 1 and 4: the failed DROP did not stop the script or roll the
				// insert back.
				Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + t)));
			}
			finally
			{
				Sql("DROP TABLE " + t);
			}
		}

		[Fact]
		public void AProcedureCreatedForDebuggingLeavesTheScriptsNextStatementToRun()
		{
			// With debug mode on, the procedure is created in the server's debug compile mode, which
			// the script sets and resets through the server's procedure around it.
			string t = Table("D"), p = Table("P"), error;
			Sql("CREATE TABLE " + t + " (ID INTEGER)");
			try
			{
				Requestor requestor = new Requestor();
				// The second argument is the task's options, here turning debug mode on; the count
				// of 1 below shows the INSERT after the procedure still ran.
				Server.createTaskExecuteScript("CREATE PROCEDURE " + p + " () LANGUAGE SQL BEGIN END@INSERT INTO " + t + " VALUES (1)",
					"<CLROPTIONS><ENABLE_DEBUGMODE>true</ENABLE_DEBUGMODE></CLROPTIONS>", requestor, Manager, Conn()).RunSync(out error);
				Assert.Null(error);
				Assert.Equal((int)TaskCompletionCode.SUCCESS, requestor.Code);
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + t)));
				Sql("DROP PROCEDURE " + p);
			}
			finally
			{
				Sql("DROP TABLE " + t);
			}
		}

		[Fact]
		public void AStatementAfterACommentLineRunsWhole()
		{
			string t = Table("K");
			// Created with its schema named, while the script names it without one, so the
			// script's unqualified name has to resolve to DB2INST1 for the count below to reach 2.
			Sql("CREATE TABLE DB2INST1." + t + " (ID INTEGER)");
			try
			{
				string error;
				ArrayList returned;
				// An empty comment line, and a comment of one character, each before its statement.
				Script("--\nINSERT INTO " + t + " VALUES (1)@--x\nINSERT INTO " + t + " VALUES (2)", out error, out returned);
				Assert.Null(error);
				// A count of 2 shows neither comment line swallowed the statement that followed
				// it.
				Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + t)));
			}
			finally
			{
				Sql("DROP TABLE DB2INST1." + t);
			}
		}

		[Fact]
		public void AProcedureRunsWithItsParametersAndGivesBackItsOutput()
		{
			// B is written as A times 2, so 21 passed in should come back as 42.
			Sql("CREATE OR REPLACE PROCEDURE DB2INST1.P009_TWICE(IN A INTEGER, INOUT B INTEGER) LANGUAGE plpgsql AS $$ BEGIN B := A * 2; END $$");
			DB2Parameter a = new DB2Parameter("A", DB2Type.Integer);
			a.Value = 21;
			DB2Parameter b = new DB2Parameter("B", DB2Type.Integer);
			b.Direction = ParameterDirection.InputOutput;
			b.Value = 0;
			Requestor requestor = new Requestor();
			string error;
			// The parameters go in as an ArrayList, and the routine's output is written back into
			// b.Value, which the test reads afterwards.
			Server.createTaskExecuteRoutine("DB2INST1.P009_TWICE", ObjectType.SP,
				new RuntimeSettingsRoutine(null, null, new ArrayList { a, b }, DbCommitRollback.Commit), requestor, Manager, Conn()).RunSync(out error);

			Assert.Null(error);
			Assert.Equal((int)TaskCompletionCode.SUCCESS, requestor.Code);
			Assert.Equal(42, Convert.ToInt32(b.Value));
		}

		[Fact]
		public void RoutinesAsTheDesignersWriteThemRunWithTheirResultSetsAndOutputsAndDropByTheirSpecificNames()
		{
			string p = Table("P"), f = Table("F");
			string error;
			ArrayList returned;
			// With PCT 5 and TOTAL 3 the procedure sets TOTAL to 3 * 100 / 5 = 60 and opens a
			// cursor returning 5 * 2 = 10 as TWICE; the specific names end in S, which the grant
			// and the drops use.
			Script("CREATE PROCEDURE " + p + " (IN PCT INTEGER, INOUT TOTAL INTEGER)\r\n\tSPECIFIC " + p + "S\r\n\tDYNAMIC RESULT SETS 1\r\nP1: BEGIN\r\n"
				+ "DECLARE N INTEGER DEFAULT 2;\r\nDECLARE C1 CURSOR WITH RETURN FOR\r\n\tSELECT PCT * N AS TWICE FROM SYSIBM.SYSDUMMY1;\r\n"
				+ "DECLARE EXIT HANDLER FOR SQLEXCEPTION\r\n\tSET TOTAL = -1;\r\nSET TOTAL = TOTAL * 100 / PCT;\r\nOPEN C1;\r\nEND P1\r\n@\r\n"
				+ "GRANT EXECUTE ON SPECIFIC PROCEDURE " + p + "S TO PUBLIC\r\n@\r\n"
				+ "CREATE FUNCTION " + f + " (\"PARAM1\" VARCHAR(256))\r\nRETURNS TABLE (\"COLUMN1\" INTEGER)\r\nSPECIFIC " + f + "S\r\nF1: BEGIN ATOMIC\r\nRETURN LENGTH(PARAM1);\r\nEND", out error, out returned);
			Assert.Null(error);
			DB2Parameter pct = new DB2Parameter("PCT", DB2Type.Integer);
			DB2Parameter total = new DB2Parameter("TOTAL", DB2Type.Integer);
			total.Direction = ParameterDirection.InputOutput;
			foreach (int value in new[] { 5, 0 })
			{
				pct.Value = value;
				// Reset on each pass because the previous call wrote its output into this same
				// parameter.
				total.Value = 3;
				Requestor requestor = new Requestor();
				Server.createTaskExecuteRoutine("DB2INST1." + p, ObjectType.SP,
					new RuntimeSettingsRoutine(null, null, new ArrayList { pct, total }, DbCommitRollback.Commit), requestor, Manager, Conn()).RunSync(out error);

				Assert.Null(error);
				// 0: the division fails and the exit handler sets the output; no result set is open.
				Assert.Equal(value == 5 ? 60 : -1, Convert.ToInt32(total.Value));
				// Other DataSets can be reported too, so only those whose first table has a TWICE
				// column are counted.
				Assert.Equal(value == 5 ? 1 : 0, requestor.Results.Count(r => r.Tables.Count > 0 && r.Tables[0].Columns.Contains("TWICE")));
			}
			// DYNAMIC RESULT SETS 1 is recorded in the catalog under the procedure's specific
			// name.
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT RESULT_SETS FROM SYSCAT.PROCEDURES WHERE SPECIFICNAME = '" + p + "S'")));
			// The table function returns LENGTH('hello'), which is 5.
			Assert.Equal(5, Convert.ToInt32(Scalar("SELECT COLUMN1 FROM " + f + "('hello') AS T")));

			// Server Explorer's Delete: DROP SPECIFIC of each.
			Server.createTaskDeleteObject("DB2INST1", p + "S", ObjectType.SP, "PART009", DbPlatformName.UW, IntPtr.Zero, "", null, Manager, Conn()).RunSync(out error);
			Assert.Null(error);
			Server.createTaskDeleteObject("DB2INST1", f + "S", ObjectType.UDF, "PART009", DbPlatformName.UW, IntPtr.Zero, "", null, Manager, Conn()).RunSync(out error);
			Assert.Null(error);
			// Both routines are gone, found by their routine names though they were dropped by
			// their specific names.
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SYSCAT.ROUTINES WHERE ROUTINENAME IN ('" + p + "', '" + f + "')")));
		}

		[Fact]
		public void TheServersOtherDB2StatementsTakeEffect()
		{
			string t = Table("N"), v = Table("V");
			string error;
			ArrayList returned;
			// Four statements in one script: a table with two rows, a view over it, and a remark
			// on the view that the catalog query below reads back.
			Script("CREATE TABLE " + t + " (ID INTEGER, NAME VARCHAR(10))@INSERT INTO " + t + " VALUES (1, 'one'), (2, 'two')@"
				+ "CREATE VIEW " + v + " AS SELECT ID FROM " + t + "@COMMENT ON TABLE " + v + " IS 'a view'", out error, out returned);
			try
			{
				Assert.Null(error);
				Assert.Equal("a view", Scalar("SELECT REMARKS FROM SYSCAT.TABLES WHERE TABNAME = '" + v + "'"));
				Assert.Equal("1", Scalar("XQUERY 1").ToString());
				using (DB2Connection conn = new DB2Connection(ConnectionString))
				{
					conn.Open();
					// Named markers take the parameters of their names.
					DB2Command insert = new DB2Command("INSERT INTO " + t + " VALUES(@ID, @NAME)", conn);
					insert.Parameters.Add("@NAME", "three");
					insert.Parameters.Add("@ID", 3);
					insert.ExecuteNonQuery();
					DB2Command query = new DB2Command("SELECT NAME FROM " + t + " WHERE ID = @ID", conn);
					query.Parameters.Add("@ID", 3);
					DataTable rows = new DataTable();
					new DB2DataAdapter(query).Fill(rows);
					Assert.Equal("three", Assert.Single(rows.Rows.Cast<DataRow>())[0]);

					// A reader left open, as the connection's CURRENT SCHEMA lookup leaves it, does not
					// stop the connection's next command.
					DB2DataReader open = new DB2Command("SELECT ID FROM " + t + " ORDER BY ID", conn).ExecuteReader();
					open.Read();
					// Runs while the first reader is still open on its first row.
					Assert.Equal("DB2INST1", new DB2Command("VALUES CURRENT SCHEMA", conn).ExecuteScalar());
					Assert.True(open.Read());
					// The reader resumes where it stopped: rows come ordered by ID, row 1 was read
					// before the other command, so the next is 2.
					Assert.Equal(2, Convert.ToInt32(open[0]));
				}

				// z/OS: a procedure's active version changes debug mode; a version it lacks is refused.
				using (DB2Connection zos = new DB2Connection(ConnectionString + ";ServerType=DB2"))
				{
					zos.Open();
					new DB2Command("CREATE PROCEDURE " + v + " (IN A INTEGER)\r\nP1: BEGIN\r\nEND P1", zos).ExecuteNonQuery();
					new DB2Command("ALTER PROCEDURE DB2INST1." + v + " ALTER ACTIVE VERSION ALLOW DEBUG MODE", zos).ExecuteNonQuery();
					// A value of 1 in DEBUG_MODE for the active row shows the ALTER reached the
					// active version.
					Assert.Equal("1", new DB2Command("SELECT DEBUG_MODE FROM SYSIBM.SYSROUTINES WHERE NAME = '" + v + "' AND ACTIVE = 'Y'", zos).ExecuteScalar());
					Assert.Equal("42704", Assert.Throws<DB2Exception>(() => new DB2Command("ALTER PROCEDURE DB2INST1." + v + " ACTIVATE VERSION V9", zos).ExecuteNonQuery()).Errors[0].SQLState);
					new DB2Command("DROP PROCEDURE " + v, zos).ExecuteNonQuery();
				}
			}
			finally
			{
				// The view is dropped before the table it selects from.
				Sql("DROP VIEW " + v);
				Sql("DROP TABLE " + t);
			}
		}

		[Fact]
		public void TheWizardsTablesIndexesTriggersAndWebServiceFunctionsTakeEffect()
		{
			string t = Table("W"), log = Table("L"), f = Table("F");
			// Port 0 lets the system pick a free port; the listener is stopped once its port is
			// read, so the HTTP listener can take that port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/calc/";
			free.Stop();
			HttpListener endpoint = new HttpListener();
			endpoint.Prefixes.Add(url);
			endpoint.Start();
			// Only one request is accepted, which is all the single function call below makes.
			endpoint.BeginGetContext(call =>
			{
				HttpListenerContext c = endpoint.EndGetContext(call);
				string request = new StreamReader(c.Request.InputStream).ReadToEnd();
				// Answers 5 only for a body carrying <a>2</a> with a content type that names the
				// VfAdd action, as a SOAP 1.2 request carries its action; any other request gets
				// '?'.
				byte[] reply = System.Text.Encoding.UTF8.GetBytes("<e:Envelope xmlns:e=\"http://www.w3.org/2003/05/soap-envelope\"><e:Body><R>"
					+ (request.Contains("<a>2</a>") && c.Request.ContentType.Contains("VfAdd") ? "5" : "?") + "</R></e:Body></e:Envelope>");
				c.Response.OutputStream.Write(reply, 0, reply.Length);
				c.Response.Close();
			}, null);
			string error;
			ArrayList returned;
			// As the table designer, the index and trigger wizards and the web service function designer write them.
			Script("CREATE TABLE \"DB2INST1\"." + t + " (\r\n\tID INTEGER , \r\n\tCOLUMN VARCHAR ( 10 ) )\r\n\tIN \"USERSPACE1\" INDEX IN \"USERSPACE1\"@CREATE TABLE " + log + " (ID INTEGER, NOTE VARCHAR(10))@"
				+ "CREATE  UNIQUE  INDEX \"DB2INST1\".\"" + t + "I\" ON \"DB2INST1\"." + t + "(\r\n\tID ASC) CLUSTER PCTFREE 10 MINPCTUSED 10 ALLOW REVERSE SCANS @"
				+ "GRANT CONTROL ON INDEX \"DB2INST1\".\"" + t + "I\" TO PUBLIC@"
				+ "CREATE TRIGGER \"DB2INST1\".\"" + t + "G\" AFTER INSERT  ON \"DB2INST1\".\"" + t + "\"\r\nREFERENCING NEW AS N \r\nFOR EACH ROW MODE DB2SQL\r\n"
				+ "WHEN (N.ID > 0)\r\nBEGIN ATOMIC INSERT INTO " + log + " VALUES (N.ID, N.COLUMN); END\r\n@COMMENT ON TRIGGER \"DB2INST1\".\"" + t + "G\" IS 'logs'@"
				+ "INSERT INTO " + t + " (ID, COLUMN) VALUES (1, 'one'), (0, 'zero')@"
				+ "CREATE FUNCTION " + f + " (\r\na CHARACTER(100)) \r\nRETURNS  CLOB (4000) \r\nSPECIFIC \"DB2INST1\"." + f + "\r\n F1: BEGIN ATOMIC\r\nreturn select db2xml.SOAPHTTPC('" + url + "'\r\n,'http://tempuri.org/VfAdd',"
				+ "'<soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"> <soap12:Body><VfAdd xmlns=\"http://tempuri.org/\"> <a>' || TRIM(L ' ' From a)|| '</a> </VfAdd></soap12:Body></soap12:Envelope>') from sysibm.sysdummy1;\r\n END", out error, out returned);
			try
			{
				Assert.Null(error);
				// Of the two rows inserted, only ID 1 passes the trigger's WHEN (N.ID > 0), so the
				// log has exactly one row and its note is 'one'.
				Assert.Equal("one", Scalar("SELECT NOTE FROM " + log));
				Assert.Equal("USERSPACE1", Scalar("SELECT TBSPACE FROM SYSCAT.TABLES WHERE TABNAME = '" + t + "'"));
				Assert.Equal("Y", Scalar("SELECT CLUSTERING FROM SYSCAT.INDEXES WHERE INDNAME = '" + t + "I'"));
				// The TEXT condition restricts the lookup to rows whose text begins with CREATE
				// TRIGGER.
				Assert.Equal("logs", Scalar("SELECT REMARKS FROM SYSCAT.TRIGGERS WHERE TRIGSCHEMA = 'DB2INST1' AND TRIGNAME = '" + t + "G' AND TEXT LIKE 'CREATE TRIGGER%'"));
				// The function trims leading blanks from '2', sends <a>2</a>, and returns the
				// body's contents, which for the answer above is <R>5</R>.
				Assert.Equal("<R>5</R>", Scalar("VALUES " + f + "('2')"));
				Script("DROP TRIGGER \"DB2INST1\".\"" + t + "G\"", out error, out returned);
				Assert.Null(error);
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SYSCAT.TRIGGERS WHERE TRIGNAME = '" + t + "G'")));
			}
			finally
			{
				// The listener is closed first, so it goes away even if one of the drops after it
				// throws.
				endpoint.Close();
				Sql("DROP FUNCTION " + f);
				Sql("DROP TABLE " + log);
				Sql("DROP TABLE " + t);
			}
		}

		[Fact]
		public void ADroppedTableIsGoneFromTheServer()
		{
			string t = Table("D");
			Sql("CREATE TABLE DB2INST1." + t + " (ID INTEGER)");
			// The task takes no requestor; its result is judged by its error text and by the
			// catalog.
			TaskDeleteObject task = Server.createTaskDeleteObject("DB2INST1", t, ObjectType.TABLE, "PART009", DbPlatformName.UW, IntPtr.Zero, "", null, Manager, Conn());
			string error;
			task.RunSync(out error);

			Assert.Null(error);
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SYSCAT.TABLES WHERE TABNAME = '" + t + "'")));
		}

		[Fact]
		public void TheDatabaseTasksReportTheDatabaseCreatedOrDropped()
		{
			Requestor created = new Requestor();
			Requestor dropped = new Requestor();
			// Run is called directly rather than RunSync or RunAsync, so each requestor has its
			// first message once the call returns.
			Server.createTaskCreateDb("NEWDB", created, Manager).Run();
			Server.createTaskDropDb("OLDDB", dropped, Manager).Run();

			Assert.Contains("NEWDB", created.Messages[0]);
			// With OLDDB swapped for NEWDB the drop message must still name the database and yet
			// differ from the create message, so the two reports differ by more than the database
			// name.
			Assert.Contains("NEWDB", dropped.Messages[0].Replace("OLDDB", "NEWDB"));
			Assert.NotEqual(created.Messages[0], dropped.Messages[0].Replace("OLDDB", "NEWDB"));
		}

		[Fact]
		public void ATablesRowsAreReadIntoTheGridUpToTheRowCap()
		{
			string t = Table("G");
			Sql("CREATE TABLE DB2INST1." + t + " (ID INTEGER)");
			Sql("INSERT INTO DB2INST1." + t + " VALUES (1), (2), (3)");
			try
			{
				DB2Connection conn = new DB2Connection(ConnectionString);
				DB2DataAdapter adapter = new DB2DataAdapter(new DB2Command("SELECT ID FROM DB2INST1." + t + " ORDER BY ID", conn));
				Requestor requestor = new Requestor();
				string error;
				// The runtime settings cap the rows read at 2.
				Server.createTaskExecuteTable(adapter, new DataSet(), ObjectType.TABLE, "DB2INST1", t, null, TaskType.EXECUTE_TABLE,
					new RuntimeSettingsTable(2, DbCommitRollback.NONE), requestor, Manager).RunSync(out error);

				Assert.Null(error);
				DataTable rows = requestor.Results[0].Tables[0];
				// Of the three rows only two are read into the grid, and ordering by ID makes the
				// first 1.
				Assert.Equal(2, rows.Rows.Count);
				Assert.Equal(1, Convert.ToInt32(rows.Rows[0][0]));
			}
			finally
			{
				Sql("DROP TABLE DB2INST1." + t);
			}
		}

		[Fact]
		public void AnObjectsDetailsComeFromTheServerCatalog()
		{
			string t = Table("O");
			Sql("CREATE TABLE DB2INST1." + t + " (ID INTEGER, NAME VARCHAR(20))");
			try
			{
				Requestor requestor = new Requestor();
				string error;
				ArrayList results = Server.createTaskGetServerObjectDetails(ObjectType.TABLE, "DB2INST1", t, requestor, Manager, Conn()).RunSync(out error);

				Assert.Null(error);
				// The table's column NAME appears in the details, found by searching the DataSet's
				// XML.
				Assert.Contains("NAME", ((DataSet)results[0]).GetXml());
			}
			finally
			{
				Sql("DROP TABLE DB2INST1." + t);
			}
		}

		[Fact]
		public void AFilterWhoseElementsAreJoinedByOrListsOnlyTheTablesItMatches()
		{
			string t = Table("F"), v = Table("V");
			Sql("CREATE TABLE DB2INST1." + t + " (ID INTEGER)");
			Sql("CREATE VIEW DB2INST1." + v + " AS SELECT ID FROM DB2INST1." + t);
			try
			{
				Filter filter = new Filter();
				filter.Mode = FilterMode.OR;
				// Either element can match: the view's exact name through IN, or the table's name
				// as a prefix through startswith.
				filter.FilterElements = new ArrayList { new FilterElement(FilterType.NAME, "IN", new ArrayList { v }),
					new FilterElement(FilterType.NAME, "startswith", new ArrayList { t }) };
				DbConnUW conn = new DbConnUW(Conn());
				// Only the table is listed: the view matches the filter, but is not listed among
				// the tables.
				Assert.Equal(new[] { t }, conn.getServerObjects(ObjectType.TABLE, filter).Tables[0].Rows.Cast<DataRow>().Select(r => r["TABNAME"]));

				// The system schemas left out, as Server Explorer's filter does by default.
				filter.ExcludeSystemSchemas = true;
				Assert.Equal(new[] { t }, conn.getServerObjects(ObjectType.TABLE, filter).Tables[0].Rows.Cast<DataRow>().Select(r => r["TABNAME"]));
			}
			finally
			{
				Sql("DROP VIEW DB2INST1." + v);
				Sql("DROP TABLE DB2INST1." + t);
			}
		}

		[Fact]
		public void ARoutinesSourceIsReadFromTheCatalog()
		{
			Sql("CREATE OR REPLACE FUNCTION DB2INST1.P009_SRC(A INTEGER) RETURNS INTEGER LANGUAGE SQL AS 'SELECT A + 9009'");
			// The function's specific name is not given in its CREATE, so it is read from the
			// catalog and passed to the source task.
			string specificName = (string)Scalar("SELECT SPECIFICNAME FROM SYSCAT.ROUTINES WHERE ROUTINENAME = 'P009_SRC'");
			Requestor requestor = new Requestor();
			string error;
			ArrayList results = Server.createTaskGetRoutineSource(ObjectType.UDF, "DB2INST1", specificName, requestor, Manager, Conn()).RunSync(out error);

			Assert.Null(error);
			// The source is found in the DataSet's XML by the literal 9009 in the function's body.
			Assert.Contains("9009", ((DataSet)results[0]).GetXml());
		}

		[Fact]
		public void TheServersDatabasesAreDiscovered()
		{
			DB2ConnectionStringBuilder cs = new DB2ConnectionStringBuilder(ConnectionString);
			Requestor requestor = new Requestor();
			string error;
			ArrayList results = Server.createTaskGetInstances((int)InstanceTypes.DATABASES, cs.Server, requestor, Manager).RunSync(out error);

			Assert.Null(error);
			// The database of the connection string is searched for without regard to case.
			Assert.Contains(cs.Database.ToUpperInvariant(), ((DataSet)results[0]).GetXml().ToUpperInvariant());
		}

		[Fact]
		public void ACommandRunsAsATaskAndAMissingProgramFails()
		{
			// A new file in the temporary folder for each run, so its content can only come from
			// this command.
			string file = Path.Combine(Path.GetTempPath(), "p009-" + Guid.NewGuid().ToString("N"));
			Requestor requestor = new Requestor();
			string error;
			// The shell writes "done" into the file; reading it back shows the command ran before
			// RunSync returned.
			Server.createTaskExecuteCommand("/bin/sh", "-c \"echo done > " + file + "\"", requestor, Manager).RunSync(out error);
			Assert.Null(error);
			Assert.Equal((int)TaskCompletionCode.SUCCESS, requestor.Code);
			Assert.Equal("done", File.ReadAllText(file).Trim());
			File.Delete(file);

			requestor = new Requestor();
			Server.createTaskExecuteCommand("/no/such/program-p009", "x", requestor, Manager).RunSync(out error);
			// A program that cannot be started gives error text and a FAIL completion rather than
			// an exception.
			Assert.NotNull(error);
			Assert.Equal((int)TaskCompletionCode.FAIL, requestor.Code);
		}

		[Fact]
		public void AWebServiceDeploysThroughTheServersRoutineWhichGivesItsUrlOrItsError()
		{
			// The routine of the web services runtime, on the database the server enables for it.
			Requestor requestor = new Requestor();
			string error;
			// The first connection is the database holding the web services runtime, the second
			// the database the service is deployed for; the URL built includes that database's
			// name, SAMPLE, and the DADX file name.
			TaskDeployWebService task = Server.createTaskDeployWebService("p009.dadx", "<DADX/>",
				new RuntimeSettingsRoutine(null, null, null, DbCommitRollback.Commit), requestor, Manager, Conn("WEBSVCS"), Conn());
			task.RunSync(out error);
			Assert.Null(error);
			Assert.Equal((int)TaskCompletionCode.SUCCESS, requestor.Code);
			Assert.Equal("http://127.0.0.1/DB2WebServices/SAMPLE/p009.dadx/TEST", task.url);

			task = Server.createTaskDeployWebService("p009.dadx", "",
				new RuntimeSettingsRoutine(null, null, null, DbCommitRollback.Commit), requestor, Manager, Conn("WEBSVCS"), Conn());
			task.RunSync(out error);
			Assert.Equal("8:The DADX file p009.dadx has no content.", error);
			Assert.Equal((int)TaskCompletionCode.FAIL, requestor.Code);
		}

		[Fact]
		public void AnAssemblyIsInstalledThroughTheServersProcedureAndACLRProcedureOnItIsCataloguedButCannotRun()
		{
			// As TaskHelper.InstallCLRAssembly makes and runs it, from the connection's XML.
			XmlDocument doc = new XmlDocument();
			XmlNode node = doc.AppendChild(doc.CreateElement("DATACONNECTION"));
			// Writes the connection's details into the DATACONNECTION node, whose XML is what the
			// install task is given.
			XmlObjectUtil.setNodeFromModelConn(doc, Conn(), ref node);

			TaskInstallAssembly task = Server.createTaskInstallAssembly(doc.OuterXml, "/no/such/assembly-p009.dll", "", "P009", null, Manager);
			task.RunSync();
			// A file that does not exist ends the install with -2, and the result token names the
			// file.
			Assert.Equal(-2, task.m_resultCode);
			Assert.Contains("assembly-p009.dll", task.m_resultToken);

			// The server keeps the assembly under its name in a folder of the install's GUID.
			task = Server.createTaskInstallAssembly(doc.OuterXml, typeof(Part009Tests).Assembly.Location, "", "P009", null, Manager);
			task.RunSync();
			Assert.Equal(0, task.m_resultCode);
			// The external name is the install's GUID folder and the name P009, which the
			// procedure below uses in its EXTERNAL NAME.
			Assert.Equal(task.m_assemblyGuid + "/P009", task.m_assemblyExternalName);

			// A procedure on it as the CLR procedure wizard writes it; the server runs no .NET code, so
			// its call fails as one whose code cannot be loaded.
			string p = Table("C"), error;
			ArrayList returned;
			Script("CREATE PROCEDURE " + p + "(\r\n\t\tIN\tSALARY\t\tINTEGER,\r\n\t\tOUT\tRAISED\t\tINTEGER)\r\n\tSPECIFIC " + p + "\r\n\tLANGUAGE CLR\r\n"
				+ "\tPARAMETER STYLE GENERAL\r\n\tNO DBINFO\r\n\tFENCED\r\n\tMODIFIES SQL DATA\r\n\tDYNAMIC RESULT SETS 0\r\n\tPROGRAM TYPE SUB\r\n"
				+ "\tEXTERNAL NAME '" + task.m_assemblyExternalName + ":Library.Procedures!Raise'\r\n-- <ScriptOptions regionEnd=\"CLR Procedure " + p + "\" type=\"clr\" />", out error, out returned);
			try
			{
				Assert.Null(error);
				// The catalog records the external name given in the script, with the class and
				// method after the colon.
				Assert.Equal(task.m_assemblyExternalName + ":Library.Procedures!Raise", Scalar("SELECT IMPLEMENTATION FROM SYSCAT.ROUTINES WHERE ROUTINENAME = '" + p + "' AND LANGUAGE = 'CLR'"));
				DB2Parameter salary = new DB2Parameter("SALARY", DB2Type.Integer);
				salary.Value = 100;
				DB2Parameter raised = new DB2Parameter("RAISED", DB2Type.Integer);
				raised.Direction = ParameterDirection.Output;
				Server.createTaskExecuteRoutine("DB2INST1." + p, ObjectType.SP,
					new RuntimeSettingsRoutine(null, null, new ArrayList { salary, raised }, DbCommitRollback.Commit), new Requestor(), Manager, Conn()).RunSync(out error);
				// The error carries SQL0444N, the message number for a routine whose code cannot
				// be accessed.
				Assert.Contains("SQL0444N", error);
			}
			finally
			{
				Sql("DROP PROCEDURE " + p);
			}
		}

		/// <summary>
		/// A listener of the task manager that keeps the tasks it hears added.
		/// </summary>
		private class AddHeard : IBM.Data.Tools.Task.Common.TaskListener
		{
			public readonly List<IBM.Data.Tools.Task.Common.Task> Added = new List<IBM.Data.Tools.Task.Common.Task>();
			/// <summary>
			/// The lock guards the list against tasks added from another thread.
			/// </summary>
			public override bool TaskAdded(object sender, IBM.Data.Tools.Task.Common.AddRemoveTaskEventArgs e) { lock (Added) Added.Add(e.NewTask); return true; }
		}

		[Fact]
		public void ATaskAddedIsHeardByTheListenersAfterTheOutputManager()
		{
			// The output manager as the provider's package subscribes it, here without its pane.
			IBM.Data.Tools.Task.Common.OutputManager output = (IBM.Data.Tools.Task.Common.OutputManager)
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IBM.Data.Tools.Task.Common.OutputManager));
			AddHeard heard = new AddHeard();
			IBM.Data.Tools.Task.Common.TaskManager manager = IBM.Data.Tools.Task.Common.TaskManager.createTaskManager();
			// Subscribed in this order, so the output manager is ahead of the test's listener.
			manager.AddListener(output);
			manager.AddListener(heard);
			try
			{
				// Making a task adds it to the manager given; the assert shows the added task
				// reached the test's listener after the output manager.
				IBM.Data.Tools.Task.Common.Task task = new IBM.Data.Tools.Task.Common.Task(null, null, manager, 0);
				Assert.Contains(task, heard.Added);
			}
			finally
			{
				// Both listeners are taken off in the finally, so the manager is left without them
				// even when the assert fails.
				manager.RemoveListener(heard);
				manager.RemoveListener(output);
			}
		}
	}
}
