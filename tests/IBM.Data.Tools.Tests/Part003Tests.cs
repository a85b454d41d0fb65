// The Server Explorer commands. Their start is the extension list (each node id names
// the 003 class whose Click_ handlers the command handler calls); a z/OS procedure's versions
// folder, the drop of a version, and the procedure as its node's commands read it; a procedure's
// clone, a z/OS procedure's added version deployed and activated, a z/OS native procedure's and
// an external one's (built by the SQL procedure processor) changed body saved (one that does not
// compile refused), IBM i procedures' changed body, result sets and parameters saved, and one saved
// opened again with the body saved, a procedure saved on a later LUW server taking the cursor
// parameter it made as made; a function's clone, a z/OS function's changed body saved; a
// result set's definition;
// the rules the commands rest on: the XML schema's file (View), with its non-ASCII characters, and
// its sample document (Generate Sample).
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcutl91.util;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part003Tests
	{
		/// <summary>
		/// As in the program, where the provider's package has started before Server Explorer asks
		/// for a node's commands: its tracing is set up (its file in the temporary folder).
		/// </summary>
		public Part003Tests()
		{
			Environment.SetEnvironmentVariable("VSTRACE", Path.GetTempPath());
			VSTrace.InitializeTrace();
			Installation.Register();
		}

		[Fact]
		public void EachServerExplorerNodeGetsThe003ClassOfItsName()
		{
			new MExtensionFactory().InitializeMetaData();

			foreach (string folder in new[] { "Connection", "Schemas", "Tables", "Views", "Procedures", "Functions", "XmlSchemas", "WebServices" })
			{
				List<MExtension> found = MExtensionManager.GetManager().GetMExtensions(folder);
				Assert.Equal("IBM.Data.Tools.ModelExtension.DbExtension." + folder, Assert.Single(found).GetType().FullName);
			}
			// The folders below a procedure are listed with its restrictions, as its nodes are.
			foreach (string node in new[] { "Table", "View", "Procedure", "Function", "XmlSchema", "WebService", "ProcedureVersion", "ProcedureVersions", "ProcedureRSet" })
			{
				List<MExtensionBase> found = MExtensionBaseManager.GetManager().GetMExtensionBases(node);
				Assert.Equal("IBM.Data.Tools.ModelExtension.DbExtension." + node, Assert.Single(found).GetType().FullName);
			}
		}

		private static VSConnection ToolsConnection(string serverType)
		{
			DB2Connection db2 = new DB2Connection((Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1") + serverType);
			db2.Open();
			return new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db2);
		}

		[Fact]
		public void AZOSProceduresVersionsFolderListsItsOtherVersionsWithTheirRoutineAndDebugMode()
		{
			VSConnection zos = ToolsConnection(";ServerType=DB2");
			// In a schema other than its owner's (DB2INST1).
			new DB2Command("CREATE SCHEMA IF NOT EXISTS S003", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();
			new DB2Command("CREATE OR REPLACE PROCEDURE S003.P003V (IN A INTEGER) VERSION V1 LANGUAGE SQL BEGIN END", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();
			new DB2Command("INSERT INTO SYSIBM.SYSROUTINEVERSIONS (ROUTINEID, VERSION) SELECT ROUTINEID, 'V2' FROM SYSIBM.SYSROUTINES WHERE SCHEMA = 'S003' AND NAME = 'P003V'", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();

			// As db2vsdos.xml has the folder listed: type ProcedureVersion, its procedure's schema and name.
			DataTable versions = ((AdoDotNetDataTableReader)MExtensionFactory.Enumerate("ProcedureVersion", zos, new object[] { "S003", "P003V" }, null, new object[] { "ProcedureVersions" })).InnerDataTable;

			DataRow v2 = Assert.Single(versions.Rows.Cast<DataRow>());
			Assert.Equal(new[] { "V2", "P003V", "P003V", "0" }, new[] { v2["VERSION"], v2["Routine"], v2["SPECIFICNAME"], v2["DEBUG_MODE"] });
		}

		// Delete on a z/OS procedure's version other than the active one drops it from the server.
		[Fact]
		public void AZOSProceduresOtherVersionIsDropped()
		{
			VSConnection zos = ToolsConnection(";ServerType=DB2");
			new DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P003D (IN A INTEGER) VERSION V1 LANGUAGE SQL BEGIN END", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();
			new DB2Command("INSERT INTO SYSIBM.SYSROUTINEVERSIONS (ROUTINEID, VERSION) SELECT ROUTINEID, 'V2' FROM SYSIBM.SYSROUTINES WHERE NAME = 'P003D'", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();

			zos.ProceduresFolderProvider.ExecuteDropObject("DB2INST1", "P003D", "V2");

			Assert.Empty(((AdoDotNetDataTableReader)MExtensionFactory.Enumerate("ProcedureVersion", zos, new object[] { "DB2INST1", "P003D" }, null, new object[] { "ProcedureVersions" })).InnerDataTable.Rows);
		}

		[Fact]
		public void AZOSProcedureReadFromTheCatalogHasItsZOSSettingsAndVersions()
		{
			VSConnection zos = ToolsConnection(";ServerType=DB2");
			new DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P003Z (IN A INTEGER) VERSION V1 LANGUAGE SQL BEGIN END", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();
			// Server Explorer has shown the connection: the provider's cache holds it.
			zos.AddConnection(new FilterInfo());

			// As the procedure node's commands read it (Show Script, Deploy, Add Version).
			BravoZa.StoredProcedure sp = new BravoZa.StoredProcedure();
			sp.Parent = zos.DataConn;
			sp.SetProcedureXML(zos.ProceduresFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", "P003Z"), BravoZa.Core.DesignerOpenMode.Design);

			Assert.Equal(BravoZa.OS390Settings.NATIVE, sp.OS390SetupObject.ProcedureType);
			Assert.True(zos.ProceduresFolderProvider.SupportsVersion(sp));
		}

		/// <summary>A procedure as the node's commands read it for their designer.</summary>
		private static BravoZa.StoredProcedure Procedure(VSConnection connection, string name, BravoZa.Core.DesignerOpenMode mode)
		{
			BravoZa.StoredProcedure sp = new BravoZa.StoredProcedure();
			sp.Parent = connection.DataConn;
			sp.SetProcedureXML(connection.ProceduresFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", name), mode);
			return sp;
		}

		/// <summary>A connection Server Explorer has shown, with a procedure the statement has made on it.</summary>
		private static VSConnection Shown(string serverType, string statement)
		{
			VSConnection connection = ToolsConnection(serverType);
			new DB2Command(statement, (DB2Connection)connection.DbConnectionInst).ExecuteNonQuery();
			connection.AddConnection(new FilterInfo());
			return connection;
		}

		/// <summary>The value a procedure's call gives its one output parameter (the call's marker).</summary>
		private static int Output(VSConnection connection, string call)
		{
			DB2Command command = new DB2Command(call, (DB2Connection)connection.DbConnectionInst);
			command.Parameters.Add("B", DB2Type.Integer).Direction = ParameterDirection.Output;
			command.ExecuteNonQuery();
			return Convert.ToInt32(command.Parameters[0].Value);
		}

		// Clone, saved from its designer (on z/OS an EXTERNAL procedure, built by the SQL procedure
		// processor): the copy declares the parameters as the original does (a plain DECIMAL as DB2's
		// DECIMAL(5,0)), and runs.
		[Theory]
		[InlineData("")]
		[InlineData(";ServerType=DB2")]
		public void AClonedProcedureDeclaresItsParametersAsTheOriginalAndRuns(string serverType)
		{
			VSConnection connection = Shown(serverType, "CREATE OR REPLACE PROCEDURE DB2INST1.P003C (IN N VARCHAR(20), IN D DECIMAL(7,2), IN E DECIMAL, OUT B INTEGER) SPECIFIC P003C LANGUAGE SQL\r\nP1: BEGIN SET B = LENGTH(N); END P1");
			new DB2Command("DROP PROCEDURE IF EXISTS DB2INST1.P003K", (DB2Connection)connection.DbConnectionInst).ExecuteNonQuery();
			BravoZa.StoredProcedure sp = Procedure(connection, "P003C", BravoZa.Core.DesignerOpenMode.Clone);
			// As the designer's view takes the copy: its body, a new name, on z/OS an EXTERNAL procedure.
			sp.SQLBody = GUI.Designers.IBMVSDesignerUtilities.LocateSPBody(sp.SQLBody);
			sp.Name = sp.SpecificName = "P003K";
			if (serverType.Length > 0)
				sp.OS390SetupObject.ProcedureType = BravoZa.OS390Settings.EXTERNAL;

			string ddl = connection.ProceduresFolderProvider.GetCreateDDL(sp);
			connection.ProceduresFolderProvider.ExecuteCreateObject(sp, ddl);

			Assert.Contains("VARCHAR ( 20 )", ddl);
			Assert.Contains("DECIMAL ( 7,2 )", ddl);
			Assert.Contains("\"E\" DECIMAL ( 5,0 )", ddl);
			Assert.Equal(3, Output(connection, "CALL DB2INST1.P003K('abc', 1.5, 9, ?)"));
		}

		// Add Version on a z/OS procedure, then Deploy and Activate on the version: the version's
		// statement is its own, and once active its call runs its own body.
		[Fact]
		public void AZOSProceduresAddedVersionDeploysItsOwnStatementAndRunsItsOwnBodyOnceActive()
		{
			VSConnection zos = Shown(";ServerType=DB2", "CREATE OR REPLACE PROCEDURE DB2INST1.P003A (IN A INTEGER, IN N VARCHAR(20), OUT B INTEGER) VERSION V1 LANGUAGE SQL BEGIN SET B = A * 10; END");
			BravoZa.StoredProcedure original = Procedure(zos, "P003A", BravoZa.Core.DesignerOpenMode.Design);
			BravoZa.StoredProcedure sp = Procedure(zos, "P003A", BravoZa.Core.DesignerOpenMode.Design);
			sp.MenuInvoked = BravoZa.StoredProcedure.InvocationMenus.ADD_VERSION;
			sp.Version = "V2";
			sp.SQLBody = "BEGIN SET B = A * 20; END";
			zos.ProceduresFolderProvider.ExecuteAlterObject(original, sp, zos.ProceduresFolderProvider.GetAlterDDL(original, sp));

			string deployed = zos.ProceduresFolderProvider.GenerateShowScript(original, "V2", false);
			zos.ExecuteScriptNative(" ALTER PROCEDURE DB2INST1.P003A ACTIVATE VERSION V2\r\n" + BravoZa.Core.StatementSeparator);

			Assert.Contains("ADD VERSION V2 (IN \"A\" \"SYSIBM\".INTEGER , IN \"N\" VARCHAR ( 20 )", deployed);
			Assert.Contains("SET B = A * 20", deployed);
			Assert.Equal(80, Output(zos, "CALL DB2INST1.P003A(4, 'x', ?)"));
		}

		// A z/OS native procedure opened, its body changed and saved (ALTER PROCEDURE ... REPLACE ACTIVE
		// VERSION): a body that does not compile is refused, the call running the version as it was;
		// another saved, its call runs the new body.
		[Fact]
		public void AZOSNativeProceduresChangedBodySavedRunsAndOneThatDoesNotCompileIsRefused()
		{
			VSConnection zos = Shown(";ServerType=DB2", "CREATE OR REPLACE PROCEDURE DB2INST1.P003N (IN A INTEGER, OUT B INTEGER) VERSION V1 LANGUAGE SQL BEGIN SET B = A * 10; END");
			BravoZa.StoredProcedure original = Procedure(zos, "P003N", BravoZa.Core.DesignerOpenMode.Design);
			BravoZa.StoredProcedure sp = Procedure(zos, "P003N", BravoZa.Core.DesignerOpenMode.Design);
			sp.SQLBody = "BEGIN SET B = ; END";
			zos.ProceduresFolderProvider.ExecuteAlterObject(original, sp, zos.ProceduresFolderProvider.GetAlterDDL(original, sp));
			int refused = Output(zos, "CALL DB2INST1.P003N(4, ?)");
			sp.SQLBody = "BEGIN SET B = A * 20; END";

			zos.ProceduresFolderProvider.ExecuteAlterObject(original, sp, zos.ProceduresFolderProvider.GetAlterDDL(original, sp));

			Assert.Equal(40, refused);
			Assert.Equal(80, Output(zos, "CALL DB2INST1.P003N(4, ?)"));
		}

		// A function's clone (Clone on its node, the designer's script): its result declared as the
		// original's, as the catalog lists it (DECIMAL(9,2)).
		[Theory]
		[InlineData("")]
		[InlineData(";ServerType=DB2")]
		public void AClonedFunctionDeclaresItsResultAsTheOriginal(string serverType)
		{
			VSConnection connection = Shown(serverType, "CREATE OR REPLACE FUNCTION DB2INST1.F003H (P DECIMAL(9,2)) RETURNS DECIMAL(9,2) SPECIFIC F003H RETURN P / 2");
			BravoZa.Function function = new BravoZa.Function();
			function.Parent = connection.DataConn;

			function.SetFunctionXML(connection.FuncFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", "F003H"), BravoZa.Core.DesignerOpenMode.DUPLICATE);

			Assert.Contains("RETURNS DECIMAL ( 9,2 )", connection.FuncFolderProvider.GetCreateDDL(function));
		}

		// A z/OS function opened (Open Definition), its body changed and saved (dropped and made
		// again, the script run with the connection's z/OS options): it returns the new body's
		// value, as DECIMAL(9,2).
		[Fact]
		public void AZOSFunctionsChangedBodySavedRunsWithItsResultAsDeclared()
		{
			VSConnection zos = Shown(";ServerType=DB2", "CREATE OR REPLACE FUNCTION DB2INST1.F003Z (P DECIMAL(9,2)) RETURNS DECIMAL(9,2) SPECIFIC F003Z RETURN P / 2");
			BravoZa.Function original = new BravoZa.Function { Parent = zos.DataConn };
			original.SetXML(zos.FuncFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", "F003Z"));
			BravoZa.Function function = new BravoZa.Function { Parent = zos.DataConn };
			function.SetXML(zos.FuncFolderProvider.GetXmlDbObjectDetailsDeep("DB2INST1", "F003Z"));
			function.SQLBody = "RETURN P / 2 + 1";

			function.ExecuteAlterObject(function, zos.FuncFolderProvider.GetAlterDDL(original, function));

			Assert.Equal(4.75m, Convert.ToDecimal(new DB2Command("VALUES DB2INST1.F003Z(7.5)", (DB2Connection)zos.DbConnectionInst).ExecuteScalar()));
		}

		// A z/OS SQL procedure the designer builds through the SQL procedure processor (here a clone)
		// is external, and opened, its body changed and saved (the processor's rebuild), runs the new body.
		[Fact]
		public void AZOSProcedureBuiltByTheSQLProcedureProcessorIsExternalAndItsChangedBodySavedRuns()
		{
			VSConnection zos = Shown(";ServerType=DB2", "CREATE OR REPLACE PROCEDURE DB2INST1.P003B (IN A INTEGER, OUT B INTEGER) VERSION V1 LANGUAGE SQL BEGIN SET B = A * 10; END");
			new DB2Command("DROP PROCEDURE IF EXISTS DB2INST1.P003X", (DB2Connection)zos.DbConnectionInst).ExecuteNonQuery();
			BravoZa.StoredProcedure clone = Procedure(zos, "P003B", BravoZa.Core.DesignerOpenMode.Clone);
			clone.SQLBody = GUI.Designers.IBMVSDesignerUtilities.LocateSPBody(clone.SQLBody);
			clone.Name = clone.SpecificName = "P003X";
			clone.OS390SetupObject.ProcedureType = BravoZa.OS390Settings.EXTERNAL;
			zos.ProceduresFolderProvider.ExecuteCreateObject(clone, zos.ProceduresFolderProvider.GetCreateDDL(clone));

			BravoZa.StoredProcedure original = Procedure(zos, "P003X", BravoZa.Core.DesignerOpenMode.Design);
			BravoZa.StoredProcedure sp = Procedure(zos, "P003X", BravoZa.Core.DesignerOpenMode.Design);
			sp.SQLBody = "BEGIN SET B = A * 20; END";
			zos.ProceduresFolderProvider.ExecuteAlterObject(original, sp, zos.ProceduresFolderProvider.GetAlterDDL(original, sp));

			Assert.Equal(BravoZa.OS390Settings.EXTERNAL, original.OS390SetupObject.ProcedureType);
			Assert.Equal(80, Output(zos, "CALL DB2INST1.P003X(4, ?)"));
		}

		/// <summary>
		/// The IBM i procedures of that name dropped, each by its specific name: an earlier run's save
		/// left it with a parameter added, beside which CREATE OR REPLACE makes a second one.
		/// </summary>
		private static void Dropped(string name)
		{
			DB2Connection i = (DB2Connection)ToolsConnection(";ServerType=AS").DbConnectionInst;
			DB2Command specifics = new DB2Command("SELECT SPECIFIC_NAME FROM QSYS2.SYSROUTINES WHERE ROUTINE_SCHEMA = 'DB2INST1' AND ROUTINE_NAME = ?", i);
			specifics.Parameters.Add("NAME", DB2Type.VarChar).Value = name;
			// One at a time: while two share the name, the catalog tells them apart by a suffix.
			for (object specific; (specific = specifics.ExecuteScalar()) != null; )
				new DB2Command("DROP SPECIFIC PROCEDURE DB2INST1." + specific, i).ExecuteNonQuery();
		}

		/// <summary>A procedure opened in its designer, changed and saved.</summary>
		private static void Save(VSConnection connection, string name, Action<BravoZa.StoredProcedure> change)
		{
			BravoZa.StoredProcedure original = Procedure(connection, name, BravoZa.Core.DesignerOpenMode.Design);
			BravoZa.StoredProcedure sp = Procedure(connection, name, BravoZa.Core.DesignerOpenMode.Design);
			change(sp);
			connection.ProceduresFolderProvider.ExecuteAlterObject(original, sp, connection.ProceduresFolderProvider.GetAlterDDL(original, sp));
		}

		// IBM i procedures opened and saved with their body changed (dropped by the specific name the
		// catalog gives, then made again), their result sets changed (ALTER PROCEDURE ... RESULT SETS)
		// and a parameter added (ALTER PROCEDURE ... REPLACE): their calls give the new results, and
		// opened again they have the DB2 body, result sets and parameters saved.
		[Fact]
		public void IBMiProceduresSavedWithTheirBodyResultSetsOrParametersChangedRunAsSaved()
		{
			Dropped("P003R");
			VSConnection i = Shown(";ServerType=AS", "CREATE OR REPLACE PROCEDURE DB2INST1.P003I (IN A INTEGER, OUT B INTEGER) LANGUAGE SQL BEGIN SET B = A * 10; END");
			new DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P003R (IN N INTEGER) RESULT SETS 1 LANGUAGE SQL BEGIN "
				+ "DECLARE C1 CURSOR WITH RETURN FOR SELECT N * 2 FROM SYSIBM.SYSDUMMY1; OPEN C1; END", (DB2Connection)i.DbConnectionInst).ExecuteNonQuery();

			Save(i, "P003I", sp => sp.SQLBody = "BEGIN SET B = A * 20; END");
			Save(i, "P003R", sp => sp.NumResultSets = 2);
			Save(i, "P003R", sp => sp.ParamList.Add(sp.ParamList.Count + 1, new Provider.DB2.SPParamPropertiesDB2(i) { Name = "T" }.ContainedObject));
			BravoZa.StoredProcedure r = Procedure(i, "P003R", BravoZa.Core.DesignerOpenMode.Design);

			Assert.Equal(80, Output(i, "CALL DB2INST1.P003I(4, ?)"));
			Assert.Equal(6, Convert.ToInt32(new DB2Command("CALL DB2INST1.P003R(3, 'x')", (DB2Connection)i.DbConnectionInst).ExecuteScalar()));
			Assert.Equal("BEGIN SET B = A * 20; END", i.ProceduresFolderProvider.GetSourceSQL("DB2INST1", "P003I").DbCommandInst.ExecuteScalar());
			Assert.Equal(new[] { 2, 2 }, new[] { r.NumResultSets, r.ParamList.Count });
		}

		// An IBM i procedure saved with its body changed, then opened again and saved with a parameter
		// added (ALTER PROCEDURE ... REPLACE, with the body): once the procedures are listed anew, as the
		// save's refresh lists them, it opens with the body saved, and the second save keeps that body.
		[Fact]
		public void AProcedureSavedOpensAgainWithTheBodySavedOnceTheProceduresAreListedAnew()
		{
			Dropped("P003J");
			VSConnection i = Shown(";ServerType=AS", "CREATE OR REPLACE PROCEDURE DB2INST1.P003J (IN A INTEGER, OUT B INTEGER) LANGUAGE SQL BEGIN SET B = A * 10; END");
			Save(i, "P003J", sp => sp.SQLBody = "BEGIN SET B = A * 20; END");
			string error;
			new Task.Common.TaskServerDataAccess().createTaskGetProcs(Provider.Package.Common.VSServiceProvider.TaskManagerInst, i).RunSync(out error);
			Save(i, "P003J", sp => sp.ParamList.Add(sp.ParamList.Count + 1, new Provider.DB2.SPParamPropertiesDB2(i) { Name = "T" }.ContainedObject));

			Assert.Equal(80, Output(i, "CALL DB2INST1.P003J(4, ?, 'x')"));
		}

		// A procedure saved from its designer on a DB2 for Linux, UNIX and Windows server of 9.7 or
		// later (the stand-in answers as 10.5): a cursor parameter it made is taken as made.
		[Fact]
		public void AProcedureSavedOnALaterLUWServerTakesItsNewCursorParameterAsMade()
		{
			VSConnection connection = ToolsConnection("");
			BravoZa.StoredProcedure sp = new BravoZa.StoredProcedure { Parent = connection.DataConn, Name = "P003U" };
			BravoZa.Parameter cursor = (BravoZa.Parameter)new Provider.DB2.SPParamPropertiesDB2(connection) { Name = "C" }.ContainedObject;
			cursor.DataType = "CURSOR";
			cursor.ActionFlag = "CREATE";
			sp.ParamList.Add(sp.ParamList.Count + 1, cursor);
			GUI.Designers.SP.SPDesigner designer = new GUI.Designers.SP.SPDesigner();
			designer.SetObject(sp);

			designer.OnSuccessfulScriptExecutionHandler_Method(null, null);

			Assert.Equal("NONE", cursor.ActionFlag);
		}

		// The array type of an IBM i procedure's parameter asked for in the property grid of a
		// property page made from the parameter: the server has no array types, so the user is told
		// so (the message box closed) and no dialog opens.
		[Fact]
		public void AnIBMiParametersArrayTypeAskedForTellsTheUserTheServerHasNone()
		{
			VSConnection i = ToolsConnection(";ServerType=AS");
			BravoZa.Parameter parameter = (BravoZa.Parameter)new Provider.DB2.SPParamPropertiesDB2(i) { Name = "A" }.ContainedObject;
			int told = 0;
			EventHandler ok = (sender, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList().ForEach(f => { told++; f.Close(); });
			System.Windows.Forms.Application.Idle += ok;
			try
			{
				Assert.Null(new Provider.DB2.iSeries.SPParamPropIv71(parameter).QueryDialog(CNLS.loadString("SPPARAM_WGT_ARRAY_TYPE")));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= ok;
			}

			Assert.Equal(1, told);
		}

		[Fact]
		public void TheDefinitionOfAProceduresResultSetHasItsColumnsWithTheirTypes()
		{
			VSConnection db2 = ToolsConnection("");
			new DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P003RS () SPECIFIC P003RS DYNAMIC RESULT SETS 1 LANGUAGE SQL BEGIN "
				+ "DECLARE C1 CURSOR WITH RETURN FOR SELECT TABNAME AS NAME FROM SYSCAT.TABLES; OPEN C1; END", (DB2Connection)db2.DbConnectionInst).ExecuteNonQuery();
			// As Define Result Sets reads the procedure's result set, and its dialog defines it (OK).
			DataSet derived = db2.ProceduresFolderProvider.getResultSetDefDataset(db2, "DB2INST1", "P003RS");
			db2.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref derived);
			DB2ResultsetDefWidget widget = new DB2ResultsetDefWidget();
			widget.PopulateTheTreeWithDiscoveredColumns(derived);

			DataRow name = Assert.Single(widget.ResultSetDefs().Tables[0].Rows.Cast<DataRow>());

			Assert.Equal(new[] { "NAME", "String" }, new[] { name["ColumnName"], name["DataType"] });
		}

		[Fact]
		public void AViewedXmlSchemaIsWrittenToTheTemporaryFolder()
		{
			VSConnection connection = ToolsConnection("");
			DB2Connection server = (DB2Connection)connection.DbConnectionInst;
			new DB2Command("CALL SYSPROC.XSR_REMOVE('DB2INST1', 'P003X')", server).ExecuteNonQuery();
			DB2Command register = new DB2Command("CALL SYSPROC.XSR_REGISTER('DB2INST1', 'P003X', 'http://p003/x.xsd', ?, NULL)", server);
			register.Parameters.Add("content", DB2Type.Blob).Value = System.Text.Encoding.UTF8.GetBytes("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='x'/><xs:element name='caf\u00e9'/></xs:schema>");
			register.ExecuteNonQuery();
			new DB2Command("CALL SYSPROC.XSR_COMPLETE('DB2INST1', 'P003X', NULL, 0)", server).ExecuteNonQuery();
			// The schema's node in Server Explorer, with its object's properties.
			Guid db2 = new Guid("39B21764-295F-4DA0-88AF-41EF43E72AFB");
			Provider.Package.Common.VSProviderObjectFactory factory = new Provider.Package.Common.VSProviderObjectFactory();
			DataProviderManager providers = new DataProviderManager(new DataProvider(db2, new Dictionary<string, object> { { "InvariantName", "IBM.Data.DB2" } }, factory));
			DataViewHierarchyAccessor hier = new DataViewHierarchyAccessor(new DataExplorerConnectionManager(providers, new DataConnectionManager(new DataConnectionFactory(providers, null)))
				.AddConnection("SAMPLE", db2, connection.DbConnectionInst.ConnectionString, false).Hierarchy);
			string written = Path.Combine(Path.GetTempPath(), "VSNETTEMPDIR", "P003X.xsd");
			File.Delete(written);

			new ModelExtension.DbExtension.XmlSchema().Click_ViewXMLSchema(connection, "P003X", "P003X", null, "DB2INST1", hier,
				hier.GetItemIdFromNodePath("/Connection/XmlSchemas/XmlSchema[@RelationalSchemaName='DB2INST1' and @Status='Complete']"));

			// A name outside ASCII is written as it was registered.
			Assert.Equal(new[] { "x", "caf\u00e9" }, XDocument.Load(written).Root.Elements(XName.Get("element", "http://www.w3.org/2001/XMLSchema")).Select(e => e.Attribute("name").Value));
		}

		[Fact]
		public void TheSampleOfASchemaWithOneRootIsThatRootWithItsChildren()
		{
			string xsd = Path.Combine(Path.GetTempPath(), "ServerExplorerCommandOrder.xsd");
			File.WriteAllText(xsd,
				"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:orders' xmlns='urn:orders' elementFormDefault='qualified'>" +
				"<xs:element name='order'><xs:complexType><xs:sequence>" +
				"<xs:element name='id' type='xs:int'/><xs:element name='customer' type='xs:string'/>" +
				"</xs:sequence></xs:complexType></xs:element></xs:schema>");

			string sample = XMLPatternGen.GenerateSampleXml(xsd);

			XmlDocument doc = new XmlDocument();
			doc.Load(sample);
			Assert.Equal("order", doc.DocumentElement.LocalName);
			Assert.Equal("urn:orders", doc.DocumentElement.NamespaceURI);
			Assert.Equal(new[] { "id", "customer" }, new[] { doc.DocumentElement.ChildNodes[0].LocalName, doc.DocumentElement.ChildNodes[1].LocalName });
		}
	}
}
