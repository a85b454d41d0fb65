// The object model the designers fill. A function written on one line, opened, with
// its privileges; a procedure's OUT parameter and z/OS options read back from the XML they are
// saved as; named parameter markers at a line's end. A table designer's table, its columns and unique
// keys marked by their action flags, handed to the DB2 LUW table provider, which writes the ALTER
// script from the flags (a changed key is found among the old ones by its original name; a changed
// foreign key that no longer validates refuses the script); a new function's default body, and the
// schema then picked for it seen as a change; a table's unique key on two columns as its designer
// reads it; a new identity column's increment and cache; a procedure statement's markers, a host
// variable before a parameter marker, each given its own parameter; a procedure's INTEGER
// parameter handed back to the provider as an integer; a trigger read with an empty creation time.
using System;
using System.Collections;
using System.IO;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.LUW;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part019Tests
	{
		private static readonly string ConnectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
			?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";

		// A function written on one line (no line break after its RETURNS), opened in its
		// designer: its privileges are read with it.
		[Fact]
		public void AFunctionWrittenOnOneLineOpensWithItsPrivileges()
		{
			VSConnection vsConn = ToolsConnection();
			DB2Connection conn = (DB2Connection)vsConn.DbConnectionInst;
			// A name of its own each run: the provider keeps what it read in its cache.
			string name = "F019" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
			new DB2Command("CREATE FUNCTION DB2INST1." + name + " (P INTEGER) RETURNS INTEGER SPECIFIC " + name + " RETURN P * 2", conn).ExecuteNonQuery();
			new DB2Command("GRANT EXECUTE ON SPECIFIC FUNCTION DB2INST1." + name + " TO PUBLIC", conn).ExecuteNonQuery();
			vsConn.AddConnection(new FilterInfo());
			Function f = new Function();
			f.Parent = vsConn.DataConn;

			f.SetXML(vsConn.FuncFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", name));
			new DB2Command("DROP SPECIFIC FUNCTION DB2INST1." + name, conn).ExecuteNonQuery();

			Assert.Equal("PUBLIC", ((Privilege)Assert.Single(f.ListOfPrivileges)).AuthName);
		}

		// The procedure designer's XML read back: an OUT VARCHAR(20) parameter stays so, and the
		// z/OS options keep their ASU time limit.
		[Fact]
		public void AProceduresParameterAndZOSOptionsReadBackAsSaved()
		{
			IBMSPParamObject param = new IBMSPParamObject("B");
			param.paramMode = CNLS.loadString("PARAM_TYPE_OUT");
			param.paramLength = 20;
			StringWriter text = new StringWriter();
			param.ToXML(new XmlTextWriter(text));
			XmlDocument saved = new XmlDocument();
			saved.LoadXml(text.ToString());
			OS390Settings options = new OS390Settings();
			options.AsuTimeLimit = 500;
			OS390Settings readOptions = new OS390Settings();

			IBMSPParamObject read = new VSSPManager().CreateAParameter(saved.DocumentElement);
			readOptions.SetXML(options.ToXML(false));

			Assert.Equal("OUT \"B\" VARCHAR ( 20 )", read.GetDB2ParamDecl(true, false, true).Trim());
			Assert.Equal(500, readOptions.AsuTimeLimit);
		}

		// A named marker at the end of a line (or before a tab) ends there: it becomes a marker and
		// the next line's words stay.
		[Fact]
		public void ANamedMarkerEndingALineIsReplacedAndTheNextLineKept()
		{
			SortedList names;

			string sql = LandaNexQLAnalyzer.NormalizeSQLBforeParamProcessing("SELECT * FROM T WHERE A = :a\r\nAND B = :b\tORDER BY A", out names);

			Assert.Equal("SELECT * FROM T WHERE A =  ? \r\nAND B =  ? \tORDER BY A", sql);
			Assert.Equal(new object[] { "a", "b" }, new ArrayList(names.Values).ToArray());
		}

		static Part019Tests()
		{
			Installation.Register();
		}

		private static VSConnection ToolsConnection()
		{
			DB2Connection conn = new DB2Connection(ConnectionString);
			conn.Open();
			return new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(conn);
		}

		private static TableColumn Column(VSConnection vsConn, string name, string type, int length, ServerCore.ACTION_FLAG flag)
		{
			TableColumn c = new TableColumn(vsConn);
			c.Name = name;
			c.DataType = type;
			c.Length = length;
			c.AllowNulls = true;
			c.ActionFlag = flag.ToString();
			return c;
		}

		private static Table Table(string name, params TableColumn[] columns)
		{
			Table t = new Table();
			t.SchemaName = "DB2INST1";
			t.Name = name;
			SortedList list = new SortedList();
			for (int i = 0; i < columns.Length; i++)
				list.Add(i, columns[i]);
			t.ListOfColumns = list;
			return t;
		}

		[Fact]
		public void TheAlterScriptFollowsTheColumnsActionFlags()
		{
			VSConnection vsConn = ToolsConnection();
			string name = "P019" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
			Table old = Table(name, Column(vsConn, "ID", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE),
				Column(vsConn, "NAME", "VARCHAR", 10, ServerCore.ACTION_FLAG.NONE));
			Table changed = Table(name, Column(vsConn, "ID", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE),
				Column(vsConn, "NAME", "VARCHAR", 20, ServerCore.ACTION_FLAG.ALTER),
				Column(vsConn, "NOTE", "VARCHAR", 30, ServerCore.ACTION_FLAG.CREATE));

			string ddl = new TableLUW(vsConn).GetAlterDDL(old, changed);

			Assert.Equal("ALTER TABLE DB2INST1." + name + " ALTER COLUMN NAME SET DATA TYPE VARCHAR ( 20 ) \r\n ADD COLUMN NOTE VARCHAR ( 30 )  \r\n", ddl);
		}

		// A new SQL function on DB2 LUW gets the built-in default body, already a RETURN
		// statement, once inside its BEGIN ATOMIC block.
		[Fact]
		public void ANewFunctionsDefaultBodyReturnsOnce()
		{
			Function f = new Function();
			f.Parent = ToolsConnection().DataConn;

			string body = f.GetDefaultSQLbody();

			Assert.Contains("F1: BEGIN ATOMIC\r\n--\r\nRETURN ", body);
			Assert.DoesNotContain("RETURN RETURN", body);
		}

		// A new function opened with no schema: the schema the user then picks is a change.
		[Fact]
		public void ANewFunctionsSchemaPickedIsAChange()
		{
			Function orig = new Function();
			orig.Name = "FUNCTION1";
			Function f = (Function)orig.Clone();
			f.SchemaName = "DB2INST1";

			Assert.True(f.IsDirty(orig));
		}

		private static UniqueKey Key(VSConnection vsConn, string name, string column, ServerCore.ACTION_FLAG flag)
		{
			UniqueKey k = new UniqueKey();
			k.Name = name;
			k.OriginalName = name;
			k.ListOfColumns.Add(1, Column(vsConn, column, "INTEGER", 4, ServerCore.ACTION_FLAG.NONE));
			k.ActionFlag = flag.ToString();
			return k;
		}

		[Fact]
		public void UniqueKeysAreDroppedAddedOrRebuiltByTheirFlagsAndAnUnchangedOneIsLeft()
		{
			VSConnection vsConn = ToolsConnection();
			Table old = Table("P019K", Column(vsConn, "A", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE));
			Table changed = Table("P019K", Column(vsConn, "A", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE));
			// As the table's loader numbers them: from 1, in the server's order.
			old.UniqueKeyList.Add(1, Key(vsConn, "UK_A", "A", ServerCore.ACTION_FLAG.NONE));
			old.UniqueKeyList.Add(2, Key(vsConn, "UK_B", "B", ServerCore.ACTION_FLAG.NONE));
			old.UniqueKeyList.Add(3, Key(vsConn, "UK_C", "C", ServerCore.ACTION_FLAG.NONE));
			changed.UniqueKeyList.Add(1, Key(vsConn, "UK_A", "A", ServerCore.ACTION_FLAG.DROP));
			changed.UniqueKeyList.Add(2, Key(vsConn, "UK_B", "B", ServerCore.ACTION_FLAG.ALTER));
			changed.UniqueKeyList.Add(3, Key(vsConn, "UK_C", "D", ServerCore.ACTION_FLAG.ALTER));
			changed.UniqueKeyList.Add(4, Key(vsConn, "UK_E", "E", ServerCore.ACTION_FLAG.CREATE));

			string ddl = new TableLUW(vsConn).GetAlterDDL(old, changed);

			Assert.Contains("DROP UNIQUE UK_A", ddl);
			Assert.DoesNotContain("UK_B", ddl);
			Assert.Contains("DROP UNIQUE UK_C\r\n ADD \r\n\tCONSTRAINT UK_C UNIQUE (D)", ddl);
			Assert.Contains("CONSTRAINT UK_E UNIQUE (E)", ddl);
		}

		private static ForeignKey ForeignKey(string name, ServerCore.ACTION_FLAG flag)
		{
			ForeignKey k = new ForeignKey();
			k.Name = name;
			k.OriginalName = "FK_A";
			k.ListOfColumns.Add(1, "A");
			k.ForeignKeyTableSchema = "DB2INST1";
			k.ForeignKeyTableName = "P019P";
			k.ExternalPrimaryKeys.Add(1, "ID");
			k.ActionFlag = flag.ToString();
			return k;
		}

		// A foreign key changed so that it no longer validates (its name cleared): the save is
		// refused with the key's error, rather than its script dropping the key without adding it.
		[Fact]
		public void AChangedForeignKeyThatNoLongerValidatesRefusesTheScript()
		{
			VSConnection vsConn = ToolsConnection();
			Table old = Table("P019F", Column(vsConn, "A", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE));
			Table changed = Table("P019F", Column(vsConn, "A", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE));
			old.ForeignKeyList.Add(1, ForeignKey("FK_A", ServerCore.ACTION_FLAG.NONE));
			changed.ForeignKeyList.Add(1, ForeignKey("", ServerCore.ACTION_FLAG.ALTER));

			Assert.Throws<VSCreateDDLException>(() => new TableLUW(vsConn).GetAlterDDL(old, changed));
		}

		// A table with a unique key on two columns, read as its designer's Open Definition reads
		// it: the key has both its columns, in the key's order.
		[Fact]
		public void AnOpenedTablesTwoColumnUniqueKeyHasBothColumns()
		{
			VSConnection vsConn = ToolsConnection();
			DB2Connection conn = (DB2Connection)vsConn.DbConnectionInst;
			new DB2Command("DROP TABLE IF EXISTS DB2INST1.P019U", conn).ExecuteNonQuery();
			new DB2Command("CREATE TABLE DB2INST1.P019U (A INTEGER NOT NULL, B INTEGER NOT NULL, CONSTRAINT P019UK UNIQUE (B, A))", conn).ExecuteNonQuery();
			Table t = new Table();
			t.Parent = vsConn.DataConn;

			t.SetTableXML(vsConn.TablesFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", "P019U"), Core.DesignerOpenMode.Open);

			Assert.Equal(1, t.UniqueKeyList.Count);
			UniqueKey key = (UniqueKey)t.UniqueKeyList[1];
			Assert.Equal(2, key.ListOfColumns.Count);
			Assert.Equal("\"B\"", ((TableColumn)key.ListOfColumns.GetByIndex(0)).Name);
			Assert.Equal("\"A\"", ((TableColumn)key.ListOfColumns.GetByIndex(1)).Name);
		}

		// A new column made an identity column, its increment and cache left as they come: it
		// counts up by 1 and caches 20 values.
		[Fact]
		public void ANewIdentityColumnCountsUpByOneAndCachesTwenty()
		{
			VSConnection vsConn = ToolsConnection();
			TableColumn id = Column(vsConn, "ID", "INTEGER", 4, ServerCore.ACTION_FLAG.CREATE);
			id.AllowNulls = false;
			id.IsIdentity = true;

			string ddl = new TableLUW(vsConn).GetAlterDDL(Table("P019I", Column(vsConn, "A", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE)),
				Table("P019I", Column(vsConn, "A", "INTEGER", 4, ServerCore.ACTION_FLAG.NONE), id));

			Assert.Contains("ADD COLUMN ID INTEGER NOT NULL GENERATED ALWAYS AS IDENTITY (START WITH 0, INCREMENT BY 1, CACHE 20)", ddl);
		}

		// A procedure's statement with a host variable before a parameter marker, as the procedure
		// wizard generates its code: each marker takes its own parameter, in order.
		[Fact]
		public void AProceduresStatementsMarkerAfterAHostVariableTakesTheNextParameter()
		{
			IBMSPSQLStmntObject statement = new IBMSPSQLStmntObject();
			statement.SQLStatement = "SELECT * FROM STAFF WHERE DEPT = :DEPT AND JOB = ?";
			SortedList parameters = new SortedList();
			parameters.Add(0, new IBMSPParamObject("DEPT"));
			parameters.Add(1, new IBMSPParamObject("JOB_P2"));

			statement.ReplaceTheQuestionMarks(parameters, "P019");

			Assert.Equal("SELECT * FROM STAFF WHERE DEPT = DEPT AND JOB =  JOB_P2", statement.SQLStmntBody);
		}

		// A procedure's INTEGER parameter handed back to the provider: it goes as an integer.
		[Fact]
		public void AnIntegerParameterHandedToTheProviderIsAnInteger()
		{
			DB2Param param = new DB2Param("N");
			param.Type = "INTEGER";

			VSParameter converted = DB2Param.ConvertVSDB2ParamToVSParameter(param);

			Assert.Equal(System.Data.DbType.Int32, converted.DbParameterInst.DbType);
		}

		// A table's trigger read with an empty creation time: what follows it, its new row's name,
		// is still read.
		[Fact]
		public void ATriggerWithAnEmptyCreationTimeKeepsItsNewRowsName()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<TRIGGER><TRIGNAME>G019</TRIGNAME><CREATE_TIME /><NEWROW>N</NEWROW></TRIGGER>");
			Trigger trigger = new Trigger();

			trigger.SetXML(doc.DocumentElement, Core.DesignerOpenMode.EDIT);

			Assert.Equal("N", trigger.NewRowRef);
		}
	}
}
