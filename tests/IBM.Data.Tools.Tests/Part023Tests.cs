// Server Explorer's folders of each platform's connection class, listed as the provider's
// enumerator lists them (the enumerator itself asks the shell's DTE: examples/VsHost's
// provider-objects and informix-objects jobs run it), the rules the listings rest on, an Informix
// function's details read from its text, an Informix view's columns and procedure's drop, the grant
// and revoke script of a table's privileges the designers save, the comment of a function a save
// makes again, a function taking a REAL run, a z/OS function's changed body saved, the triggers a
// script makes, a web service function's SOAP call, the web method that decomposes a document by an
// annotated XML schema and its web service's files reported as generated, a table's IBM web service
// description (DADX), deployed and redeployed, the operations a WSDL lists, an IBM i table's
// triggers, a z/OS table's keys and indexes, a z/OS script that refreshes a WLM environment, and a
// VARBINARY or BINARY value typed as text, kept as its bytes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IBM.Data.DB2;
using IBM.Data.Informix;
using Privilege = IBM.Data.Tools.BravoZa.Privilege;
using IPrivilege = IBM.Data.Tools.BravoZa.IPrivilege;
using ServerCore = IBM.Data.Tools.BravoZa.ServerCore;
using Table = IBM.Data.Tools.BravoZa.Table;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.LUW;
using IBM.Data.Tools.Provider.Package.Common;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part023Tests
	{
		private static string ConnectionString
		{
			get
			{
				return Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
					?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			}
		}

		static Part023Tests()
		{
			Installation.Register();
		}

		// A VARBINARY or BINARY value typed as text becomes its bytes, as a BLOB's does.
		[Fact]
		public void AVarbinaryOrBinaryValueTypedAsTextIsKeptAsItsBytes()
		{
			Assert.Equal(new byte[] { 0x41, 0x42 }, new IBM.Data.Tools.Provider.DB2.IBMDB2Varbinary().ConvertValue("AB"));
			Assert.Equal(new byte[] { 0x31, 0x32 }, new IBMDB2Binary().ConvertValue("12"));
		}

		private static VSConnection ToolsConnection(string connectionString)
		{
			DB2Connection conn = new DB2Connection(connectionString);
			conn.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(conn);
			// Listed afresh, as for a connection Server Explorer shows the first time: the provider's
			// cache holds no lists another test read before this test's objects were made.
			VSCache.Model.createMaster().RemoveVSConnection(connection.GetConnGuid());
			return connection;
		}

		/// <summary>
		/// Makes the objects the listings look for, in the stand-in server's own SQL (the server of
		/// the connection's platform).
		/// </summary>
		private static void MakeObjects(System.Data.Common.DbConnection conn)
		{
			foreach (string sql in new[] {
				"CREATE SCHEMA IF NOT EXISTS p023",
				"CREATE TABLE IF NOT EXISTS p023.staff (id integer PRIMARY KEY, name varchar(20))",
				"CREATE OR REPLACE PROCEDURE p023.raise(p_id integer) LANGUAGE sql AS 'SELECT 1'",
				"CREATE OR REPLACE FUNCTION p023.twice(x integer) RETURNS integer LANGUAGE sql AS 'SELECT x * 2'" })
			{
				System.Data.Common.DbCommand cmd = conn.CreateCommand();
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>The rows a folder of Server Explorer lists.</summary>
		private static List<object[]> Listed(VSDbProviderObjectBase folder)
		{
			DataTable rows = ((AdoDotNetDataTableReader)folder.GetDataReaderDbObject()).InnerDataTable;
			return rows.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToList();
		}

		[Theory]
		[InlineData("", "IBM.Data.Tools.Provider.DB2.LUW")]
		[InlineData(";ServerType=DB2", "IBM.Data.Tools.Provider.DB2.zSeries")]
		[InlineData(";ServerType=AS", "IBM.Data.Tools.Provider.DB2.iSeries")]
		[InlineData(";ServerType=UNIVERSE", "IBM.Data.Tools.Provider.DB2.U2")]
		public void EachPlatformsConnectionClassListsTheServersTablesAndProcedures(string serverType, string classNamespace)
		{
			VSConnection connection = ToolsConnection(ConnectionString + serverType);
			MakeObjects(connection.DbConnectionInst);

			Assert.Equal(classNamespace, connection.GetType().Namespace);
			Assert.Contains(Listed(connection.TablesFolderProvider), r => r.Contains("STAFF"));
			Assert.Contains(Listed(connection.ProceduresFolderProvider), r => r.Contains("RAISE"));
		}

		// The z/OS tables folder's details with no filter at all (system schemas shown): its tables'
		// columns.
		[Fact]
		public void AZOSTablesFolderWithNoFilterListsItsTablesColumns()
		{
			VSConnection connection = ToolsConnection(ConnectionString + ";ServerType=DB2");
			MakeObjects(connection.DbConnectionInst);
			connection.TablesFolderProvider.Filter.ExcludeSystemSchemas = false;

			DataTable details = connection.TablesFolderProvider.GetDbObjectDetails().GetDataTable();

			Assert.Contains(details.Rows.Cast<DataRow>(), r => "STAFF".Equals(r["TABNAME"]) && "NAME".Equals(r["COLNAME"]));
		}

		[Fact]
		public void TheFunctionsFolderListsFunctionsAndTheProceduresFolderProcedures()
		{
			VSConnection connection = ToolsConnection(ConnectionString);
			MakeObjects(connection.DbConnectionInst);

			List<object[]> functions = Listed(connection.FuncFolderProvider);
			List<object[]> procedures = Listed(connection.ProceduresFolderProvider);

			Assert.Contains(functions, r => r.Contains("TWICE"));
			Assert.DoesNotContain(functions, r => r.Contains("RAISE"));
			Assert.Contains(procedures, r => r.Contains("RAISE"));
			Assert.DoesNotContain(procedures, r => r.Contains("TWICE"));
		}

		// Overloads sharing a name and a parameter's name: an overload's details list that parameter once.
		[Theory]
		[InlineData("FUNCTION", "F", "RETURNS integer LANGUAGE sql AS 'SELECT 1'")]
		[InlineData("PROCEDURE", "P", "LANGUAGE sql AS 'SELECT 1'")]
		public void AnOverloadsDetailsListItsParameterOnce(string kind, string type, string rest)
		{
			VSConnection connection = ToolsConnection(ConnectionString);
			MakeObjects(connection.DbConnectionInst);
			System.Data.Common.DbCommand cmd = connection.DbConnectionInst.CreateCommand();
			foreach (string parm in new[] { "x integer", "x varchar(10)" })
			{
				cmd.CommandText = "CREATE OR REPLACE " + kind + " p023.ov_" + type + "(" + parm + ") " + rest;
				cmd.ExecuteNonQuery();
			}
			cmd.CommandText = "SELECT MIN(SPECIFICNAME) FROM SYSCAT.ROUTINES WHERE ROUTINESCHEMA = 'P023' AND ROUTINENAME = 'OV_" + type + "'";
			VSDbProviderObjectBase folder = type == "F" ? (VSDbProviderObjectBase)connection.FuncFolderProvider : connection.ProceduresFolderProvider;

			DataTable details = folder.GetDbObjectDetails("P023", (string)cmd.ExecuteScalar()).GetDataTable();

			Assert.Single(details.Rows.Cast<DataRow>(), r => "X".Equals(r["PARMNAME"]));
		}

		// A unique key of a table whose name and column another schema's table has too: its details
		// list the key's column once (on DB2 for z/OS as well).
		[Theory]
		[InlineData("")]
		[InlineData(";ServerType=DB2")]
		public void AUniqueKeysDetailsListItsColumnOnceThoughAnotherSchemaHasTheSameTable(string serverType)
		{
			VSConnection connection = ToolsConnection(ConnectionString + serverType);
			MakeObjects(connection.DbConnectionInst);
			System.Data.Common.DbCommand cmd = connection.DbConnectionInst.CreateCommand();
			cmd.CommandText = "CREATE SCHEMA IF NOT EXISTS p023b; CREATE TABLE IF NOT EXISTS p023.uk (code integer UNIQUE); CREATE TABLE IF NOT EXISTS p023b.uk (code integer)";
			cmd.ExecuteNonQuery();

			DataTable details = connection.UniqueKeysObjectProvider.GetDbObjectDetails("P023", "UK").GetDataTable();

			Assert.Single(details.Rows.Cast<DataRow>(), r => "CODE".Equals(r["COLNAME"]));
		}

		// A z/OS table whose name and key column another schema's table has too: its primary key
		// lists the column once, and its other index keeps the catalog's rule (not primary).
		[Fact]
		public void AZOSTablesPrimaryKeyListsItsColumnOnceAndItsOtherIndexIsNotPrimary()
		{
			VSConnection connection = ToolsConnection(ConnectionString + ";ServerType=DB2");
			System.Data.Common.DbCommand cmd = connection.DbConnectionInst.CreateCommand();
			cmd.CommandText = "CREATE SCHEMA IF NOT EXISTS p023; CREATE SCHEMA IF NOT EXISTS p023b; CREATE TABLE IF NOT EXISTS p023.pk (code integer PRIMARY KEY, name varchar(20));"
				+ " CREATE TABLE IF NOT EXISTS p023b.pk (code integer); CREATE INDEX IF NOT EXISTS pk_name ON p023.pk (name)";
			cmd.ExecuteNonQuery();

			DataTable key = connection.PrimaryKeysObjectProvider.GetDbObjectDetails("P023", "PK").GetDataTable();
			string indexes = connection.IndexObjectProvider.GetXmlDbObjectDetails("P023", "PK");

			Assert.Single(key.Rows.Cast<DataRow>(), r => "CODE".Equals(r["COLNAME"]));
			Assert.Matches("<INDNAME>PK_NAME</INDNAME>(?:(?!<INDNAME>).)*<UNIQUERULE>D</UNIQUERULE>", indexes.Replace("\r", "").Replace("\n", ""));
		}

		[Fact]
		public void InformixListsEachRoutineOnceThroughTheProviderOfItsADONetProvidersVersion()
		{
			IfxConnection conn = new IfxConnection(Environment.GetEnvironmentVariable("IFX_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=stores;UID=db2inst1;PWD=db2inst1");
			conn.Open();
			MakeObjects(conn);
			VSProvider provider = new VSProviderFactory().CreateProvider("IBM.Data.Informix");

			VSConnection connection = provider.CreateConnection(conn);

			Assert.Equal("IBM.Data.Tools.Provider.Informix.IfxVSProvider", provider.GetType().FullName);
			Assert.Single(Listed(connection.ProceduresFolderProvider), r => r.Contains("p023") && r.Contains("raise"));
		}

		// An Informix function's details, read from its text: a parameter of a datetime type to the
		// second is one of them.
		[Fact]
		public void InformixReadsAFunctionsParameterOfADatetimeTypeToTheSecond()
		{
			IfxConnection conn = new IfxConnection(Environment.GetEnvironmentVariable("IFX_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=stores;UID=db2inst1;PWD=db2inst1");
			conn.Open();
			MakeObjects(conn);
			System.Data.Common.DbCommand cmd = conn.CreateCommand();
			cmd.CommandText = "CREATE OR REPLACE FUNCTION p023.at_second(t time) RETURNS integer LANGUAGE sql AS 'SELECT 1'";
			cmd.ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.Informix").CreateConnection(conn);

			DataTable details = connection.FuncFolderProvider.GetDbObjectDetails("p023", "at_second").GetDataTable();

			Assert.Contains(details.Rows.Cast<DataRow>(), r => "t".Equals(r["PARMNAME"]) && "datetime hour to second".Equals(r["TYPENAME"]));
		}

		// An Informix view's columns, asked for by its owner and name while another owner has a
		// view of that name too.
		[Fact]
		public void InformixListsTheColumnsOfTheViewOfTheOwnerAsked()
		{
			IfxConnection conn = new IfxConnection(Environment.GetEnvironmentVariable("IFX_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=stores;UID=db2inst1;PWD=db2inst1");
			conn.Open();
			MakeObjects(conn);
			foreach (string sql in new[] { "CREATE SCHEMA IF NOT EXISTS p023b",
				"CREATE OR REPLACE VIEW p023.v023 AS SELECT id FROM p023.staff", "CREATE OR REPLACE VIEW p023b.v023 AS SELECT name FROM p023.staff" })
			{
				System.Data.Common.DbCommand cmd = conn.CreateCommand();
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.Informix").CreateConnection(conn);

			DataTable columns = connection.ViewsFolderProvider.GetDbObjectDetails("p023", "v023").GetDataTable();

			Assert.Equal(new object[] { "id" }, columns.Rows.Cast<DataRow>().Select(r => r["COLNAME"]));
		}

		// The drop an Informix procedure's save writes, for a procedure named by its signature.
		[Fact]
		public void InformixDropsAProcedureNamedByItsSignature()
		{
			IfxConnection conn = new IfxConnection(Environment.GetEnvironmentVariable("IFX_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=stores;UID=db2inst1;PWD=db2inst1");
			conn.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.Informix").CreateConnection(conn);

			string drop = connection.ProceduresFolderProvider.GetDropDDL(new IBM.Data.Tools.BravoZa.StoredProcedure { SchemaName = "p023", Name = "raise(integer)" });

			Assert.StartsWith("DROP PROCEDURE p023.\"raise\"(\"integer\")", drop);
		}

		// An IBM i function's parameters as Server Explorer shows them keep the length the catalog
		// gives.
		[Fact]
		public void IBMiReadsAFunctionsParameterWithItsLength()
		{
			VSConnection connection = ToolsConnection(ConnectionString + ";ServerType=AS");
			System.Data.Common.DbCommand cmd = connection.DbConnectionInst.CreateCommand();
			cmd.CommandText = "CREATE OR REPLACE FUNCTION DB2INST1.F023L (S VARCHAR(20)) RETURNS INTEGER LANGUAGE SQL RETURN LENGTH(S)";
			cmd.ExecuteNonQuery();

			DataTable details = ((AdoDotNetDataTableReader)connection.FuncFolderProvider.GetDataReaderDbObjectDetailsWB("DB2INST1", "F023L")).InnerDataTable;

			Assert.Contains(details.Rows.Cast<DataRow>(), r => "S".Equals(r["PARMNAME"]) && "20".Equals(r["LENGTH"].ToString()));
		}

		// An IBM i table's triggers, as its designer reads them: the table's trigger is listed.
		[Fact]
		public void IBMiListsATablesTriggers()
		{
			VSConnection connection = ToolsConnection(ConnectionString + ";ServerType=AS");
			System.Data.Common.DbCommand cmd = connection.DbConnectionInst.CreateCommand();
			cmd.CommandText = "DROP TABLE IF EXISTS DB2INST1.T023TG; CREATE TABLE DB2INST1.T023TG (ID INTEGER)";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "CREATE TRIGGER DB2INST1.G023TG AFTER INSERT ON DB2INST1.T023TG FOR EACH ROW MODE DB2SQL BEGIN ATOMIC END";
			cmd.ExecuteNonQuery();

			DataTable triggers = connection.TriggerObjectProvider.GetDbObjectDetails("DB2INST1", "T023TG").GetDataTable();

			Assert.Contains(triggers.Rows.Cast<DataRow>(), r => "G023TG".Equals(r["TRIGNAME"].ToString().Trim()));
		}

		// The function designer's save of an opened function whose body changed: GetAlterDDL drops
		// and makes it again, so its comment, unchanged, is written again.
		[Fact]
		public void AFunctionMadeAgainOnSaveKeepsItsComment()
		{
			VSConnection connection = ToolsConnection(ConnectionString);
			Func<string, IBM.Data.Tools.BravoZa.Function> function = body => new IBM.Data.Tools.BravoZa.Function
				{ Parent = connection.DataConn, SchemaName = "DB2INST1", Name = "XL_F", m_specificName = "XL_FS", Comment = "xg count all", SQLBody = body };

			string comments = connection.FuncFolderProvider.GetComments(function("RETURN 1"), function("RETURN 2"));

			Assert.Contains("COMMENT ON SPECIFIC FUNCTION DB2INST1.XL_FS IS 'xg count all'", comments);
		}

		// A function taking a REAL, run as Server Explorer runs it: its argument is cast to plain
		// REAL, as DB2 refuses a REAL with a size.
		[Fact]
		public void AFunctionTakingARealRuns()
		{
			VSConnection connection = ToolsConnection(ConnectionString);
			MakeObjects(connection.DbConnectionInst);
			System.Data.Common.DbCommand make = connection.DbConnectionInst.CreateCommand();
			make.CommandText = "CREATE OR REPLACE FUNCTION p023.halve(x real) RETURNS real LANGUAGE sql AS 'SELECT x / 2'";
			make.ExecuteNonQuery();
			make.CommandText = "SELECT SPECIFICNAME FROM SYSCAT.ROUTINES WHERE ROUTINESCHEMA = 'P023' AND ROUTINENAME = 'HALVE'";
			string specificName = make.ExecuteScalar().ToString().Trim();

			VSCommand run = connection.FuncFolderProvider.GetRunRoutineCmdScalarUDF("P023", specificName, "HALVE");
			run.DbCommandInst.Parameters[0].Value = 3f;

			Assert.Equal(1.5, Convert.ToDouble(run.DbCommandInst.ExecuteScalar()));
		}

		// A z/OS function whose body has RETURN at a line's end, opened, its body changed and saved:
		// it runs the new body.
		[Fact]
		public void AZOSFunctionWhoseReturnEndsALineSavedWithItsBodyChangedRunsTheNewBody()
		{
			VSConnection zos = ToolsConnection(ConnectionString + ";ServerType=DB2");
			new DB2Command("CREATE OR REPLACE FUNCTION DB2INST1.F023R (P INTEGER) RETURNS INTEGER SPECIFIC F023R RETURN\r\nP * 2", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();
			zos.AddConnection(new FilterInfo());
			IBM.Data.Tools.BravoZa.Function original = new IBM.Data.Tools.BravoZa.Function { Parent = zos.DataConn };
			original.SetXML(zos.FuncFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", "F023R"));
			IBM.Data.Tools.BravoZa.Function function = new IBM.Data.Tools.BravoZa.Function { Parent = zos.DataConn };
			function.SetXML(zos.FuncFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", "F023R"));
			function.SQLBody = "RETURN P * 3";

			function.ExecuteAlterObject(function, zos.FuncFolderProvider.GetAlterDDL(original, function));

			Assert.Equal(12, Convert.ToInt32(new DB2Command("VALUES DB2INST1.F023R(4)", (DB2Connection)zos.DbConnectionInst).ExecuteScalar()));
		}

		// A z/OS script that refreshes a WLM environment before a statement: the statement runs as the
		// one before the refresh did.
		[Fact]
		public void AZOSScriptsStatementAfterAWLMRefreshRuns()
		{
			VSConnection zos = ToolsConnection(ConnectionString + ";ServerType=DB2");
			zos.AddConnection(new FilterInfo());
			new DB2Command("DROP TABLE IF EXISTS DB2INST1.W023", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();

			zos.ExecuteScript("CREATE TABLE DB2INST1.W023 (ID INTEGER)@--<ScriptOptions WLMRefresh=\"WLMENV1\"/>\r\nINSERT INTO DB2INST1.W023 VALUES (1)@", "<CONFIG></CONFIG>");

			Assert.Equal(1, Convert.ToInt32(new DB2Command("SELECT COUNT(*) FROM DB2INST1.W023", (DB2Connection)zos.DbConnectionInst).ExecuteScalar()));
		}

		// A table's triggers made in one script: after one whose source the user changed, made under
		// its qualifier, the next is made under the user's schema again.
		[Fact]
		public void ATriggerMadeAfterOneWithChangedSourceIsMadeUnderTheUsersSchema()
		{
			VSConnection connection = ToolsConnection(ConnectionString);
			IBM.Data.Tools.BravoZa.Trigger changed = new IBM.Data.Tools.BravoZa.Trigger { Name = "T023A", Qualifier = "P023",
				TriggerText = "CREATE TRIGGER T023A AFTER INSERT ON STAFF FOR EACH ROW BEGIN ATOMIC END" };
			changed.ActionFlag = ServerCore.ACTION_FLAG.ALTER.ToString();
			IBM.Data.Tools.BravoZa.Trigger made = new IBM.Data.Tools.BravoZa.Trigger { Name = "T023B", SchemaName = "DB2INST1",
				ParentSchemaName = "DB2INST1", ParentName = "STAFF", TriggerText = "BEGIN ATOMIC END" };
			made.ActionFlag = ServerCore.ACTION_FLAG.CREATE.ToString();

			string script = connection.TriggerObjectProvider.GenerateCreateStatement(new List<IBM.Data.Tools.BravoZa.ITrigger> { changed, made });

			Assert.Contains(connection.SetCurrentSchemaSQL + " USER", script.Substring(script.IndexOf("T023A"), script.IndexOf("CREATE TRIGGER DB2INST1.T023B") - script.IndexOf("T023A")));
		}

		[Fact]
		public void AWebServiceFunctionCallsItsOperationInTheNamespaceOfItsWsdl()
		{
			string wsdl = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DB2ProviderCalc.wsdl");
			System.IO.File.WriteAllText(wsdl,
				"<definitions xmlns='http://schemas.xmlsoap.org/wsdl/' xmlns:soap='http://schemas.xmlsoap.org/wsdl/soap/' xmlns:s='http://www.w3.org/2001/XMLSchema' xmlns:tns='http://vf/calc' targetNamespace='http://vf/calc'>" +
				"<types><s:schema elementFormDefault='qualified' targetNamespace='http://vf/calc'><s:element name='VfAdd'><s:complexType><s:sequence>" +
				"<s:element name='a' type='s:int'/><s:element name='b' type='s:int'/></s:sequence></s:complexType></s:element>" +
				"<s:element name='VfAddResponse'><s:complexType><s:sequence><s:element name='VfAddResult' type='s:int'/></s:sequence></s:complexType></s:element></s:schema></types>" +
				"<message name='VfAddIn'><part name='parameters' element='tns:VfAdd'/></message><message name='VfAddOut'><part name='parameters' element='tns:VfAddResponse'/></message>" +
				"<portType name='CalcPort'><operation name='VfAdd'><input message='tns:VfAddIn'/><output message='tns:VfAddOut'/></operation></portType>" +
				"<binding name='CalcBinding' type='tns:CalcPort'><soap:binding transport='http://schemas.xmlsoap.org/soap/http' style='document'/>" +
				"<operation name='VfAdd'><soap:operation soapAction='http://vf/calc/VfAdd'/><input><soap:body use='literal'/></input><output><soap:body use='literal'/></output></operation></binding>" +
				"<service name='Calc'><port name='CalcPort' binding='tns:CalcBinding'><soap:address location='http://127.0.0.1/calc'/></port></service></definitions>");
			VSConnection connection = ToolsConnection(ConnectionString);
			// As the designer does: the WSDL read, its operation chosen, the function made of it.
			connection.IBMWebServiceConsumer.Initialize(wsdl);
			connection.IBMWebServiceConsumer.InitializeParamInfo("VfAdd");
			IBM.Data.Tools.BravoZa.WebServiceFunction function = new IBM.Data.Tools.BravoZa.WebServiceFunction();
			function.Parent = connection.DataConn;
			function.Name = "VFADD";
			function.WsdlName = wsdl;
			function.OperationName = "VfAdd";
			function.ParamNames = connection.IBMWebServiceConsumer.ParamNames;
			function.ParamNameDbTypeList = connection.IBMWebServiceConsumer.ParamNameDbTypeList;
			function.ParamNameWsdlTypeList = connection.IBMWebServiceConsumer.ParamNameWsdlTypeList;

			string ddl = connection.FuncFolderProvider.GetCreateDDL(function);

			Assert.Contains("'http://vf/calc/VfAdd'", ddl);
			Assert.Contains("<VfAdd xmlns=\"http://vf/calc\">", ddl);
			Assert.DoesNotContain("tempuri", ddl);
		}

		// A WSDL read in the web service function designer: each SOAP port's operations listed, an
		// operation's parameters and namespace from its own SOAP operation binding (past an HTTP port
		// listed first), and a WSDL that doesn't read leaves nothing of the one read before.
		[Fact]
		public void AWsdlsOperationsComeFromAllItsSoapPortsEachWithItsOwnBinding()
		{
			string wsdl = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DB2ProviderPorts.wsdl");
			string body = "<input><soap:body use='literal' namespace='urn:{0}'/></input><output><soap:body use='literal' namespace='urn:{0}'/></output>";
			System.IO.File.WriteAllText(wsdl,
				"<definitions xmlns='http://schemas.xmlsoap.org/wsdl/' xmlns:soap='http://schemas.xmlsoap.org/wsdl/soap/' xmlns:http='http://schemas.xmlsoap.org/wsdl/http/' xmlns:s='http://www.w3.org/2001/XMLSchema' xmlns:tns='http://vf/calc' targetNamespace='http://vf/calc'>" +
				"<message name='TwoInts'><part name='a' type='s:int'/><part name='b' type='s:int'/></message><message name='OneInt'><part name='r' type='s:int'/></message>" +
				"<portType name='CalcPort'><operation name='VfAdd'><input message='tns:TwoInts'/><output message='tns:OneInt'/></operation><operation name='VfSub'><input message='tns:TwoInts'/><output message='tns:OneInt'/></operation></portType>" +
				"<portType name='MorePort'><operation name='VfMul'><input message='tns:TwoInts'/><output message='tns:OneInt'/></operation></portType>" +
				"<binding name='CalcGet' type='tns:CalcPort'><http:binding verb='GET'/><operation name='VfAdd'><http:operation location='/VfAdd'/><input><http:urlEncoded/></input><output/></operation>" +
				"<operation name='VfSub'><http:operation location='/VfSub'/><input><http:urlEncoded/></input><output/></operation></binding>" +
				"<binding name='CalcSoap' type='tns:CalcPort'><soap:binding transport='http://schemas.xmlsoap.org/soap/http' style='rpc'/>" +
				"<operation name='VfAdd'><soap:operation soapAction='urn:add/VfAdd'/>" + string.Format(body, "add") + "</operation>" +
				"<operation name='VfSub'><soap:operation soapAction='urn:sub/VfSub'/>" + string.Format(body, "sub") + "</operation></binding>" +
				"<binding name='MoreSoap' type='tns:MorePort'><soap:binding transport='http://schemas.xmlsoap.org/soap/http' style='rpc'/>" +
				"<operation name='VfMul'><soap:operation soapAction='urn:mul/VfMul'/>" + string.Format(body, "mul") + "</operation></binding>" +
				"<service name='Calc'><port name='CalcGet' binding='tns:CalcGet'><http:address location='http://127.0.0.1/calc'/></port>" +
				"<port name='CalcSoap' binding='tns:CalcSoap'><soap:address location='http://127.0.0.1/calc'/></port>" +
				"<port name='MoreSoap' binding='tns:MoreSoap'><soap:address location='http://127.0.0.1/more'/></port></service></definitions>");
			IBM.Data.Tools.WebService.Common.IBMWebServiceConsumer consumer = ToolsConnection(ConnectionString).IBMWebServiceConsumer;

			consumer.Initialize(wsdl);
			consumer.InitializeParamInfo("VfSub");

			Assert.Equal(new[] { "VfAdd", "VfSub", "VfMul" }, consumer.Operations);
			Assert.Equal(new[] { "a", "b" }, consumer.ParamNames);
			Assert.Equal("urn:sub", consumer.InpNamspace);

			consumer.Initialize(wsdl + ".missing");

			Assert.Null(consumer.WsdlParserInst);
		}

		// Generate Web Method on an annotated XML schema: the decomposition procedure's web
		// method, Shred, takes the procedure's parameters (the document among them).
		[Fact]
		public void TheDecompositionWebMethodTakesTheProceduresParameters()
		{
			DB2Connection conn = new DB2Connection(ConnectionString);
			conn.Open();
			DB2DataAdapter adapter = new DB2DataAdapter(new DB2Command("SYSPROC.XDBDECOMPXML", conn) { CommandType = CommandType.StoredProcedure });
			DB2CommandBuilder.DeriveParameters(adapter.SelectCommand);
			System.CodeDom.CodeTypeDeclaration generated = new System.CodeDom.CodeTypeDeclaration();
			object[] args = { adapter, "SYSPROC_XDBDECOMPXML", true, generated, "DB2INST1^1", "P023X" };

			// As DeployXSRWebService has it generate the class (DB2MSWebService is the assembly's own).
			typeof(VSConnection).Assembly.GetType("IBM.Data.Tools.WebService.DB2.DB2MSWebService").GetMethod("codeGenMethod").Invoke(null, args);

			System.CodeDom.CodeMemberMethod shred = Assert.Single(((System.CodeDom.CodeTypeDeclaration)args[3]).Members.OfType<System.CodeDom.CodeMemberMethod>());
			Assert.Equal("Shred", shred.Name);
			Assert.Contains("XMLDOC_param", shred.Parameters.Cast<System.CodeDom.CodeParameterDeclarationExpression>().Select(p => p.Name));
		}

		// Generate Web Method on an annotated XML schema, into a web site: once its code, .asmx and
		// Web.config are written and the code opened, the generation says it succeeded.
		[Fact]
		public void TheDecompositionWebServiceWrittenIsReportedGenerated()
		{
			DB2Connection conn = new DB2Connection(ConnectionString);
			conn.Open();
			DB2DataAdapter adapter = new DB2DataAdapter(new DB2Command("SYSPROC.XDBDECOMPXML", conn) { CommandType = CommandType.StoredProcedure });
			DB2CommandBuilder.DeriveParameters(adapter.SelectCommand);
			string site = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "P023WS");
			if (System.IO.Directory.Exists(site))
				System.IO.Directory.Delete(site, true);
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(site, "App_Code"));
			EnvDTE._DTE dte = VSServiceProvider.DteInst;
			VSServiceProvider.DteInst = Part016PackageTests.Service.Of<EnvDTE._DTE>(("get_ItemOperations", a => Part016PackageTests.Service.Of<EnvDTE.ItemOperations>()));
			try
			{
				object[] args = { "SYSPROC_XDBDECOMPXML", adapter, new Microsoft.CSharp.CSharpCodeProvider(),
					Part016PackageTests.Service.Of<EnvDTE.Project>(("get_ProjectItems", a => Part016PackageTests.Service.Of<EnvDTE.ProjectItems>(("GetEnumerator", b => new object[0].GetEnumerator())))),
					site + "\\WebSite", "CSharp", "P023XSR", "DB2INST1^1", "P023X" };

				object generated = typeof(VSConnection).Assembly.GetType("IBM.Data.Tools.WebService.DB2.DB2MSWebService").GetMethod("generateMethod").Invoke(null, args);

				Assert.True(System.IO.File.Exists(System.IO.Path.Combine(site, "P023XSR.asmx")));
				Assert.Equal(true, generated);
			}
			finally
			{
				VSServiceProvider.DteInst = dte;
			}
		}

		// IBM web service for a table: the DADX's INSERT takes the parameters the command builder
		// names after the columns, each at its :NAME marker.
		[Fact]
		public void ATablesIBMWebServiceInsertsAtTheColumnsNamedMarkers()
		{
			DB2Connection conn = new DB2Connection(ConnectionString);
			conn.Open();
			new DB2Command("CREATE TABLE IF NOT EXISTS T023WS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(20))", conn).ExecuteNonQuery();
			DB2DataAdapter adapter = new DB2DataAdapter(new DB2Command("SELECT * FROM T023WS", conn));
			adapter.InsertCommand = new DB2CommandBuilder(adapter).GetInsertCommand(true);
			IBMWebServiceDlg dialog = new IBMWebServiceDlg(ToolsConnection(ConnectionString));
			dialog.WsCtl.InsertStmt = adapter.InsertCommand.CommandText;
			dialog.WsCtl.IncludeInsert = true;
			string dadx;

			Assert.True(DadxUtil.generateDadx(adapter, dialog, out dadx));
			Assert.Contains("VALUES (:ID, :NAME)</dadx:SQL_update>", dadx);
		}

		// IBM web service for a procedure: the DADX calls it with its parameters, one :NAME each (its
		// result sets are looked up by the name, here its specific name too).
		[Fact]
		public void AProceduresIBMWebServiceCallsItWithEachParameter()
		{
			DB2Connection conn = new DB2Connection(ConnectionString);
			conn.Open();
			new DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P023V (IN A INTEGER, IN B INTEGER) SPECIFIC P023V LANGUAGE SQL BEGIN END", conn).ExecuteNonQuery();
			// As the procedure node's Deploy has it: the procedure's command and its parameters.
			DB2DataAdapter adapter = new DB2DataAdapter(new DB2Command("DB2INST1.P023V", conn) { CommandType = CommandType.StoredProcedure });
			DB2CommandBuilder.DeriveParameters(adapter.SelectCommand);
			IBMWebServiceDlg dialog = new IBMWebServiceDlg(ToolsConnection(ConnectionString));
			dialog.WsCtl.SelectStmt = adapter.SelectCommand.CommandText;
			dialog.WsCtl.IncudeSelect = true;
			string dadx;

			DadxUtil.generateDadx(adapter, dialog, out dadx);

			Assert.Contains("call DB2INST1.P023V(:A,:B)</dadx:SQL_call>", dadx);
		}

		// A table's IBM web service redeployed keeps the INSERT, UPDATE and DELETE the command
		// builder gave at deploy, their parameters named and typed after the columns.
		[Fact]
		public void ATablesIBMWebServiceRedeployedKeepsItsStatementsNamedAndTypedParameters()
		{
			DB2Connection conn = new DB2Connection(ConnectionString);
			conn.Open();
			new DB2Command("CREATE TABLE IF NOT EXISTS T023RWS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(20))", conn).ExecuteNonQuery();
			VSCache.Model.createMaster();
			Assert.True(IBM.Data.Tools.Utilities.Common.IBMWSUtils.setEnableInfo(ConnectionString.Replace("SAMPLE", "WEBSVCS")));
			DB2Connection deployed = new DB2Connection(ConnectionString);
			deployed.Open();
			VSConnection deployer = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(deployed);
			deployer.DataConn.Password = new DB2ConnectionStringBuilder(ConnectionString).Password;
			IBM.Data.Tools.Task.Common.TaskDeployWebService deploy = new IBM.Data.Tools.Task.Common.TaskServerDataAccess().createTaskDeployWS("DB2INST1_T023RWS", "<DADX/>", deployer, null, null);
			string error;
			deploy.RunSync(out error);
			// As the deploy keeps the service in the add-in's cache, with the command builder's statements,
			// for the connection Server Explorer shows.
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(conn);
			FilterInfo filter = new FilterInfo();
			filter.PasswordHack = deployer.DataConn.Password;
			connection.AddConnection(filter);
			DB2CommandBuilder builder = new DB2CommandBuilder(new DB2DataAdapter(new DB2Command("SELECT * FROM DB2INST1.T023RWS", conn)));
			Assert.NotEmpty(VSCache.Model.createMaster().SetVSSpecialServerObjects(new VSWebService(connection), new System.Xml.Linq.XElement("WEB_SERVICE",
				new System.Xml.Linq.XAttribute("name", "DB2INST1_T023RWS"), new System.Xml.Linq.XAttribute("TestUrl", deploy.URL),
				new System.Xml.Linq.XElement("SELECT", new System.Xml.Linq.XAttribute("IncludeSelect", true), "SELECT * FROM DB2INST1.T023RWS"),
				new System.Xml.Linq.XElement("INSERT", new System.Xml.Linq.XAttribute("IncludeInsert", true), builder.GetInsertCommand(true).CommandText),
				new System.Xml.Linq.XElement("DELETE", new System.Xml.Linq.XAttribute("IncludeDelete", true), builder.GetDeleteCommand(true).CommandText),
				new System.Xml.Linq.XElement("UPDATE", new System.Xml.Linq.XAttribute("IncludeUpdate", true), builder.GetUpdateCommand(true).CommandText)).ToString()));
			// The user presses OK in the redeploy's dialog; the output pane is Visual Studio's.
			EventHandler ok = (sender, e) => System.Windows.Forms.Application.OpenForms.OfType<IBMWebServiceDlg>().ToList().ForEach(d => d.DialogResult = System.Windows.Forms.DialogResult.OK);
			System.Windows.Forms.Application.Idle += ok;
			VSServiceProvider.OutputManagerInst = (IBM.Data.Tools.Task.Common.OutputManager)
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IBM.Data.Tools.Task.Common.OutputManager));
			try
			{
				connection.IBMWebServiceProvider.ReplaceIBMWebService("DB2INST1_T023RWS");
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= ok;
				VSServiceProvider.OutputManagerInst = null;
			}

			DB2Connection websvcs = new DB2Connection(ConnectionString.Replace("SAMPLE", "WEBSVCS"));
			websvcs.Open();
			string dadx = (string)new DB2Command("SELECT content FROM db2eas.dadxservices WHERE filename = 'DB2INST1_T023RWS.dadx'", websvcs).ExecuteScalar();
			Assert.Contains("VALUES (:ID, :NAME)</dadx:SQL_update><dadx:parameter name=\"ID\" type=\"xsd:int\"", dadx);
			Assert.Contains("<dadx:parameter name=\"Original_ID\" type=\"xsd:int\"", dadx);
		}

		private static Privilege Grantee(string name, string select, string insert)
		{
			Privilege p = new Privilege();
			p.AuthName = name;
			p.IsUser = true;
			p.Privileges = new SortedList { { "Select", select }, { "Insert", insert } };
			return p;
		}

		[Fact]
		public void SavingATablesPrivilegesGrantsTheNewRevokesTheRemovedAndChangesOnlyWhatChanged()
		{
			PrivilegeTableLUW privileges = new PrivilegeTableLUW(ToolsConnection(ConnectionString));
			Table table = new Table();
			table.SchemaName = "DB2INST1";
			table.Name = "DEPT";
			Privilege kept = Grantee("\"ANNA\"", "Yes", "No");
			kept.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
			Privilege removed = Grantee("\"BERT\"", "Yes", "Grant");
			removed.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
			List<IPrivilege> old = new List<IPrivilege> { kept, removed };

			Privilege keptNow = Grantee("\"ANNA\"", "Yes", "Yes");
			keptNow.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
			Privilege removedNow = Grantee("\"BERT\"", "Yes", "Grant");
			removedNow.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
			removedNow.IsDeleted = true;
			Privilege added = Grantee("PUBLIC", "Yes", "No");

			string script = privileges.GetGrantRevokeStatement(old, new List<IPrivilege> { keptNow, removedNow, added }, table);

			Assert.Contains("GRANT INSERT ON TABLE DB2INST1.DEPT TO USER \"ANNA\"", script);
			Assert.DoesNotContain("SELECT ON TABLE DB2INST1.DEPT TO USER \"ANNA\"", script);
			Assert.Contains("REVOKE INSERT, SELECT ON TABLE DB2INST1.DEPT FROM USER \"BERT\"", script);
			Assert.Contains("GRANT SELECT ON TABLE DB2INST1.DEPT TO PUBLIC", script);
		}

		[Fact]
		public void AGranteeListedTwiceStillGetsItsScriptButTheSaveIsRefused()
		{
			PrivilegeTableLUW privileges = new PrivilegeTableLUW(ToolsConnection(ConnectionString));
			Table table = new Table();
			table.SchemaName = "DB2INST1";
			table.Name = "DEPT";

			VSCreateDDLException e = Assert.Throws<VSCreateDDLException>(() => privileges.GetGrantRevokeStatement(
				new List<IPrivilege> { Grantee("\"ANNA\"", "Yes", "No"), Grantee("\"ANNA\"", "No", "Yes") }, table));

			Assert.Contains("GRANT SELECT ON TABLE DB2INST1.DEPT TO USER \"ANNA\"", e.DDL);
		}
	}
}
