// The create wizards as the DB2 project helpers run them (GeneralWizHelper,
// SPWizHelper, UDFWizHelper): each on the connection's XML from the add-in's cache, its pages filled
// in, and the script it generates; the rules under them: the script options page's drop (run with
// errors off) and grant choices, quotes doubled in a comment, the index's comment after its own
// separator, the step in the title, the tables of the schema picked (with their columns) through the
// connection, the trigger's condition (or the WHEN clause typed whole) as its WHEN clause, the index
// name box keeping the focus, the script options page without the designer's generated-code button,
// an index definition given to the wizard saved again with its key columns, the summary's title, an
// Informix connection taken for IDS, a CLR procedure parameter's saved DB2 name shown on its page,
// the CLR procedure wizard's DB2 project page kept when asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vwiz;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part021Tests
	{
		/// <summary>As in the program, where the provider's package has set up its tracing.</summary>
		public Part021Tests()
		{
			Environment.SetEnvironmentVariable("VSTRACE", System.IO.Path.GetTempPath());
			VSTrace.InitializeTrace();
			Installation.Register();
		}

		/// <summary>
		/// The XML of the DB2 connection as the add-in's cache keeps it once Server Explorer has
		/// shown the connection (the native add-in hands the wizards this).
		/// </summary>
		private static string ConnectionXml()
		{
			DB2Connection db = new DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			db.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			connection.AddConnection(new FilterInfo());
			// This connection's: the cache also keeps those other tests have shown (z/OS's among them).
			return VSCache.Model.createMaster().GetConnectionInfoString(connection.DataConn.ConnectionName);
		}

		/// <summary>The wizard with its pages made (as Launch does), not shown.</summary>
		private static T Wizard<T>(T wizard) where T : IBMVSWizardWidgetHosterForm
		{
			wizard.Launch(null, false);
			return wizard;
		}

		private static IEnumerable<Control> Descendants(Control c)
		{
			foreach (Control child in c.Controls)
			{
				yield return child;
				foreach (Control d in Descendants(child))
					yield return d;
			}
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return Descendants(parent).OfType<T>().First(c => c.Name == name);
		}

		[Fact]
		public void TheViewWizardWritesTheViewWithItsCheckOptionAndComment()
		{
			var wizard = Wizard(new db2vwiz.view.gui.IBMVSDB2ViewWizard(ConnectionXml()));
			Find<TextBox>(wizard, "viewNameTextBox").Text = "V021";
			ComboBox check = Find<ComboBox>(wizard, "checkOptionscomboBox");
			check.SelectedIndex = check.Items.IndexOf("LOCAL");
			Find<TextBox>(wizard, "commentTextBox").Text = "it's";

			string code = wizard.GetCode();

			Assert.Contains("@\r\n-- Drop the view\r\nDROP VIEW \"V021\"\r\n@", code);
			Assert.Contains("CREATE VIEW \"V021\" AS\r\n", code);
			Assert.Contains("\r\n       WITH LOCAL CHECK OPTION\r\n@\r\nCOMMENT ON TABLE \"V021\" IS 'it''s'\r\n@", code);
			Assert.Contains("GRANT ALL ON \"V021\" TO PUBLIC", code);

			Find<CheckBox>(wizard, "GenDropStmnt").Checked = false;
			Find<CheckBox>(wizard, "GrantPermStmnt").Checked = false;
			code = wizard.GetCode();

			Assert.DoesNotContain("DROP VIEW", code);
			Assert.DoesNotContain("GRANT", code);
		}

		[Fact]
		public void TheTableWizardWritesTheTableAfterADropThatMayFailAndTitlesItsSteps()
		{
			var wizard = Wizard(new db2vwiz.ctable.gui.IBMVSDB2CreateTableWizard(ConnectionXml()));
			Find<TextBox>(wizard, "idTableNameTextBox").Text = "T021";

			string code = wizard.GetCode();

			Assert.Contains("@\r\n-- <ScriptOptions errors=\"off\"/>\r\n@\r\nDROP TABLE T021\r\n@\r\n-- <ScriptOptions errors=\"on\"/>\r\n@\r\nCREATE TABLE T021", code);
			Assert.Contains("@\r\nGRANT ALL ON TABLE T021 TO PUBLIC\r\n@", code);

			wizard.Show();
			Descendants(wizard).OfType<Button>().First(b => b.Text.Replace("&", "") == "Next >").PerformClick();
			Assert.Equal("Create Table - Step 1", wizard.Text);
			wizard.Close();
		}

		[Fact]
		public void TheTableWizardsPrimaryKeyLosesTheColumnTheUserRemoves()
		{
			var wizard = Wizard(new db2vwiz.ctable.gui.IBMVSDB2CreateTableWizard(ConnectionXml()));
			Find<TextBox>(wizard, "idTableNameTextBox").Text = "T021K";
			wizard.Show();
			Button next = Descendants(wizard).OfType<Button>().First(b => b.Text.Replace("&", "") == "Next >");
			Button back = Descendants(wizard).OfType<Button>().First(b => b.Text.Replace("&", "") == "< Back");
			next.PerformClick();
			next.PerformClick();
			// Two NOT NULL columns, both in the primary key.
			var columns = Find<db2vcmui.gui.IBMVSNetListBox>(wizard, "columnListBox");
			for (int i = 0; i < 2; i++)
			{
				columns.ListBoxItemAdderButton.PerformClick();
				Find<CheckBox>(wizard, "allowNullCheckBox").Checked = false;
			}
			string removed = (string)columns.m_IBMVSListBox.Items[0];
			next.PerformClick();
			Find<RadioButton>(wizard, "includePrimaryKeyRadioButton").Checked = true;
			ListBox available = Find<ListBox>(wizard, "pkAvailableColumnsListView");
			available.SelectedItems.Add(available.Items[0]);
			available.SelectedItems.Add(available.Items[1]);
			Find<Button>(wizard, "pkMoveRightButton").PerformClick();
			back.PerformClick();
			columns.m_IBMVSListBox.SelectedIndex = 0;
			columns.ListBoxItemRemoverButton.PerformClick();
			next.PerformClick();

			string code = wizard.GetCode();
			wizard.Close();

			Assert.Contains("PRIMARY KEY (", code);
			Assert.DoesNotContain(removed, code);
		}

		[Fact]
		public void TheIndexWizardWritesItsCommentAfterTheIndexEachAfterASeparator()
		{
			var wizard = Wizard(new db2vwiz.cindx.gui.IBMVSDB2CreateIndexWizard(ConnectionXml()));
			Find<CheckBox>(wizard, "uniqueCheckBox").Checked = true;
			Find<TextBox>(wizard, "commentTextBox").Text = "by name";

			string code = wizard.GetCode();

			Assert.Contains("DROP INDEX INDEX1\r\n@\r\n-- <ScriptOptions errors=\"on\"/>\r\n@\r\nCREATE  UNIQUE  INDEX INDEX1 ON ", code);
			Assert.Contains(" PCTFREE 10 MINPCTUSED 10\r\n@\r\n COMMENT ON INDEX INDEX1 IS 'by name' \r\n@", code);
			Assert.Contains("GRANT CONTROL ON INDEX INDEX1 TO PUBLIC", code);
		}

		[Fact]
		public void TheIndexWizardSavesTheIndexItWasGiven()
		{
			// An index on ID, as the wizard saves it.
			const string key = "<COLUMN><NAME>ID</NAME><ORDER>ASC</ORDER><SEQ>1</SEQ></COLUMN>";
			string saved = Wizard(new db2vwiz.cindx.gui.IBMVSDB2CreateIndexWizard(ConnectionXml())).GetXML()
				.Replace("<COLUMNS />", "<COLUMNS>" + key + "</COLUMNS>");
			var wizard = new db2vwiz.cindx.gui.IBMVSDB2CreateIndexWizard(ConnectionXml());
			wizard.Launch(saved, false);

			string xml = wizard.GetXML();

			Assert.Contains("<COLUMNS>" + key + "</COLUMNS>", xml);
		}

		[Fact]
		public void TheIndexNameTheUserClicksKeepsTheFocus()
		{
			var wizard = Wizard(new db2vwiz.cindx.gui.IBMVSDB2CreateIndexWizard(ConnectionXml()));
			wizard.Show();
			Button next = Descendants(wizard).OfType<Button>().First(b => b.Text.Replace("&", "") == "Next >");
			next.Focus();
			next.PerformClick();
			TextBox name = Find<TextBox>(wizard, "indexNameTextBox");

			name.Focus();

			Assert.True(name.Focused);
			wizard.Close();
		}

		[Fact]
		public void TheSchemaBoxGivesTheSchemasTablesWithTheirColumnsThroughTheConnection()
		{
			DB2Connection db = new DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			db.Open();
			new DB2Command("CREATE SCHEMA IF NOT EXISTS T021S", db).ExecuteNonQuery();
			try
			{
				new DB2Command("DROP TABLE T021S.T021I", db).ExecuteNonQuery();
			}
			catch (DB2Exception)
			{
			}
			new DB2Command("CREATE TABLE T021S.T021I (ID INTEGER, NAME VARCHAR(20))", db).ExecuteNonQuery();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			// Shown the first time: the provider's cache holds no list another test read before (its
			// key is the one the connection's string has once added, as the provider writes it).
			connection.AddConnection(new FilterInfo());
			VSCache.Model.createMaster().RemoveVSConnection(connection.GetConnGuid());
			connection.AddConnection(new FilterInfo());
			// The index and trigger wizards' table schema box, on the connection Server Explorer has
			// open (the add-in's cache holds no tables of it yet).
			db2vcmui.gui.DB2SchemaConnComboBox schemas = new db2vcmui.gui.DB2SchemaConnComboBox();
			schemas.PopulateTheSchemaComboBox(connection.GetXml());
			schemas.DB2SchemaName = "T021S";

			db2vcmui.gui.TableObject table = schemas.GetVSSchemaTables(connection).Values.Cast<db2vcmui.gui.TableObject>().Single(t => t.Name.Trim('"') == "T021I");

			Assert.Equal(new[] { "ID", "NAME" }, table.Columns.Values.Cast<string>().Select(c => c.Trim('"')));
		}

		// The condition as the page asks for it, or as the box's label names it (the WHEN clause).
		[Theory]
		[InlineData("N.SALARY > 0")]
		[InlineData("WHEN (N.SALARY > 0)")]
		public void TheTriggerWizardWritesTheTriggerOnItsTable(string condition)
		{
			var wizard = Wizard(new db2vwiz.trigger.gui.IBMVSDB2TriggerWizard(ConnectionXml()));
			// The pages' unnamed fields in order: trigger name, table, comment; time, event and
			// granularity; old and new names, condition and action.
			Control[] fields = Descendants(wizard).Where(c => (c is TextBox || c is ComboBox) && c.Name == "").ToArray();
			fields[0].Text = "T021";
			fields[1].Text = "STAFF";
			fields[8].Text = condition;
			fields[9].Text = "SET N.SALARY = 0";

			string code = wizard.GetCode();

			Assert.Contains("CREATE TRIGGER \"T021\" AFTER INSERT  ON \"STAFF\"\r\nFOR EACH ROW MODE DB2SQL\r\nWHEN (N.SALARY > 0)\r\nSET N.SALARY = 0", code);
		}

		[Fact]
		public void TheProcedureWizardWritesAProcedureReturningItsStatementsResultSet()
		{
			var wizard = Wizard(new db2vwiz.sp.gui.IBMVSDB2CreateSPWizard(ConnectionXml(), null, null, true));

			string code = wizard.GetCode();
			// PROCEDURE and the count of the procedures the process has named so far (other tests' among them).
			string name = Find<Control>(wizard, "NameTextField").Text;

			Assert.StartsWith("PROCEDURE", name);
			Assert.Contains("CREATE PROCEDURE " + name + "()\r\n\tSPECIFIC " + name + "\r\n\tDYNAMIC RESULT SETS 1", code);
			// A DB2 for Linux, Unix and Windows connection: that platform's default statements.
			Assert.Contains("DECLARE DB2_SP_SQL1 CURSOR WITH RETURN FOR \r\n\tSelect ROUTINENAME, ROUTINESCHEMA from SYSIBM.SYSROUTINES;", code);
			Assert.Contains("OPEN DB2_SP_SQL1;", code);
		}

		// A quote in the procedure's comment is doubled in its COMMENT ON statement.
		[Fact]
		public void TheProcedureWizardDoublesTheQuotesInItsComment()
		{
			var wizard = Wizard(new db2vwiz.sp.gui.IBMVSDB2CreateSPWizard(ConnectionXml(), null, null, true));
			Find<TextBox>(wizard, "CommentTextField").Text = "it's";

			string code = wizard.GetCode();

			Assert.Contains(" IS 'it''s'", code);
		}

		// The platform the procedure wizard's manager reads from its connection: an Informix
		// connection's is IDS, not DB2 for Linux, Unix and Windows.
		[Fact]
		public void AnInformixConnectionsPlatformIsIDS()
		{
			bool os390, as400, luw, ids;
			BravoZa.IBMSPMetaDataParser.GetThePlatformDBInfo(new db2vcxml.ModelConn { PlatformName = db2vcxml.DbPlatformName.IDS }, out os390, out as400, out luw, out ids);

			Assert.True(ids);
			Assert.False(luw);
		}

		[Fact]
		public void TheScriptOptionsPageShowsNoGeneratedCodeButtonOutsideTheDesigner()
		{
			var wizard = Wizard(new db2vwiz.sp.gui.IBMVSDB2CreateSPWizard(ConnectionXml(), null, null, true));
			wizard.Show();
			Button next = Descendants(wizard).OfType<Button>().First(b => b.Text.Replace("&", "") == "Next >");
			CheckBox drop = Find<CheckBox>(wizard, "GenDropStmnt");
			while (!drop.Visible)
				next.PerformClick();

			bool shown = Find<Control>(wizard, "ibmvsShowGenCodeButton1").Visible;
			// Cancelled: its procedure's default name is free again for the wizards that follow.
			Descendants(wizard).OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
			wizard.Close();

			// Only the designer shows it: its click finds no wizard behind the page.
			Assert.False(shown);
		}

		[Fact]
		public void TheFunctionWizardTitlesItsSummary()
		{
			// With the project selection page: the page the summary follows.
			var wizard = Wizard(new db2vwiz.udf.gui.IBMVSDB2CreateUDFWizard(ConnectionXml(), false));
			wizard.Show();
			Button next = Descendants(wizard).OfType<Button>().First(b => b.Text.Replace("&", "") == "Next >");
			while (next.Enabled)
				next.PerformClick();

			Assert.Equal("Create User-Defined Function Wizard - Summary", wizard.Text);
			wizard.Close();
		}

		[Fact]
		public void TheFunctionWizardWritesAScalarFunctionReturningItsStatement()
		{
			var wizard = Wizard(new db2vwiz.udf.gui.IBMVSDB2CreateUDFWizard(ConnectionXml()));

			string code = wizard.GetCode();

			Assert.Contains("CREATE FUNCTION FUNC1()\r\n\tRETURNS INTEGER\r\n\tSPECIFIC FUNC1", code);
			Assert.Contains("RETURN ABS(-10);", code);
		}

		// The CLR procedure wizard opened again on a procedure: a parameter's DB2 name saved with it
		// is the name its page shows the first time, and stays the parameter's.
		[Fact]
		public void TheCLRProcedureWizardShowsAParametersSavedDB2NameTheFirstTime()
		{
			EnvDTE.CodeParameter code = Part016PackageTests.Service.Of<EnvDTE.CodeParameter>(("get_Name", a => "customerIdentifier"),
				("get_Type", a => Part016PackageTests.Service.Of<EnvDTE.CodeTypeRef>(("get_AsFullName", b => "System.Int32"), ("get_TypeKind", b => EnvDTE.vsCMTypeRef.vsCMTypeRefInt))),
				("get_StartPoint", a => Part016PackageTests.Service.Of<EnvDTE.TextPoint>(("CreateEditPoint", b => Part016PackageTests.Service.Of<EnvDTE.EditPoint>(("GetText", c => "int custom"))))));
			db2vcmui.nongui.IBMVSParamObject param = new db2vcmui.nongui.IBMVSParamObject(null, code, 0);
			param.DB2ParamName = "CUSTID";
			db2vwiz.clrsp.gui.CLRDBTypeWidget widget = new db2vwiz.clrsp.gui.CLRDBTypeWidget();
			widget.Object = param;
			widget.PopulateTheDataTypeComboBoxAccordingly(param);

			widget.FillInTheFields("LUW");

			Assert.Equal("CUSTID", widget.DB2NameTextField.Text);
			Assert.Equal("CUSTID", param.DB2ParamName);
		}

		// The CLR procedure wizard opened on its XML with the DB2 project page asked for keeps it.
		[Fact]
		public void TheCLRProcedureWizardOpenedOnItsXMLKeepsTheDB2ProjectPageAskedFor()
		{
			var wizard = new db2vwiz.clrsp.gui.IBMVSDB2CLRSPWizard("", false, false);

			Assert.NotNull(Descendants(wizard).OfType<db2vwiz.clrsp.gui.IBMVSDB2CLRWidget>().Single().DB2ProjSelWidget);
			wizard.Close();
		}
	}
}
