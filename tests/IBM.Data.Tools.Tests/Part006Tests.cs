// The designers' package's create and drop database commands through the
// tasks they start, on the DB2 server; the designer framework's model (values written by paths
// under a manager's node, a nested section joining its manager's document, post-initialized once
// when it joins during the manager's setup) and its code generation (the separator option line,
// drop, body and grant in order); the project choice read back from a saved model; the SQL editor
// taking text after a subscriber failed; the create database dialog; the XML column editor's check
// against the registered XML schemas ticked; a code editor's section expands once the code
// window is in its place, a section's mnemonic presses its button; the XLinq helper's test class
// runs on its file (also for a root of repeated text elements).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part006Tests
	{
		private sealed class TableScript : IBMVSCodeGenerator
		{
			public override string GetDropStatement()
			{
				return "DROP TABLE " + GetValueRelativePath("NAME");
			}

			public override string GetBodyStatement()
			{
				return "CREATE TABLE " + GetValueRelativePath("NAME") + " (ID INTEGER)";
			}

			public override string GetGrantStatement()
			{
				return "GRANT SELECT ON " + GetValueRelativePath("NAME") + " TO PUBLIC";
			}
		}

		private static IBMVSWidgetManager Manager(string root, string id)
		{
			IBMVSWidgetManager manager = new IBMVSWidgetManager();
			manager.Initialize(root, null, id);
			return manager;
		}

		[Fact]
		public void AValueWrittenByARelativePathCreatesItsNodesAndReadsBack()
		{
			IBMVSWidgetManager manager = Manager("TABLE", "TABLE_DESIGNER");

			manager.SetXmlNodeValueRelative("OPTIONS/TABLESPACE", "USERSPACE1");

			Assert.Equal("USERSPACE1", manager.GetXmlNodeValueRelative("OPTIONS/TABLESPACE"));
			Assert.Equal("USERSPACE1", manager.MasterModelDOM.SelectSingleNode("/TABLE/OPTIONS/TABLESPACE").InnerText);
			Assert.Null(manager.GetXmlNodeValueRelative("OPTIONS/COMPRESS"));
		}

		[Fact]
		public void ANestedSectionJoinsItsManagersDocument()
		{
			IBMVSWidgetManager manager = Manager("TABLE", "TABLE_DESIGNER");
			IBMVSWidgetManager columns = new IBMVSWidgetManager();

			columns.Initialize("COLUMNS", manager, null);
			columns.SetXmlNodeValueRelative("COLUMN/NAME", "ID");

			Assert.Same(manager.MasterModelDOM, columns.MasterModelDOM);
			Assert.Same(manager, columns.UIManager);
			Assert.Equal("ID", manager.MasterModelDOM.SelectSingleNode("/TABLE/COLUMNS/COLUMN/NAME").InnerText);
		}

		private sealed class Section : IBMVSWidgetManager
		{
			public int PostInitialized;

			protected override void PostInitialize()
			{
				PostInitialized++;
			}
		}

		private sealed class SectionedManager : IBMVSWidgetManager
		{
			public readonly Section Columns = new Section();

			protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
			{
				Columns.Initialize("COLUMNS", this, null);
			}
		}

		/// <summary>
		/// A section that joins its manager while the manager sets up has its post-initialization put
		/// off; the manager's Initialize then runs it, once.
		/// </summary>
		[Fact]
		public void ASectionJoinedDuringItsManagersSetupIsPostInitializedOnce()
		{
			SectionedManager manager = new SectionedManager();

			manager.Initialize("TABLE", null, "TABLE_DESIGNER");

			Assert.Equal(1, manager.Columns.PostInitialized);
		}

		/// <summary>
		/// The project choice read back from a saved model stays as saved, whatever the execute
		/// option read after it does to the choices (with it off, no project is not offered).
		/// </summary>
		[Fact]
		public void TheSavedProjectChoiceIsReadBackWithTheExecuteOptionOff()
		{
			IBMVSSelectProjWidget widget = new IBMVSSelectProjWidget();
			XmlDocument saved = new XmlDocument();
			saved.LoadXml("<SCRIPT><PROJECT_SELECTION_OPTIONS><USERSELECTION>NEW_PROJECT</USERSELECTION>"
				+ "<USERSELECTION_FILE></USERSELECTION_FILE><EXECUTE_SCRIPT_CHECKBOX>False</EXECUTE_SCRIPT_CHECKBOX></PROJECT_SELECTION_OPTIONS></SCRIPT>");

			widget.ReadXML(saved.DocumentElement);

			Assert.Equal(IBMVSSelectProjWidget.UserSelection.NEW_PROJECT, widget.UserProjectSelection);
			Assert.False(widget.CheckBoxChecked);
		}

		/// <summary>
		/// A text-changed subscriber that fails once does not stop the editor taking later text.
		/// </summary>
		[Fact]
		public void TheSqlEditorTakesTextAfterASubscriberFailed()
		{
			IBMIntellisenseEditor editor = new IBMIntellisenseEditor();
			bool failed = false;
			editor.OnDB2EditorTextChanged += (sender, text) =>
			{
				if (!failed)
				{
					failed = true;
					throw new InvalidOperationException();
				}
			};

			editor.Text = "SELECT 1 FROM SYSIBM.SYSDUMMY1";
			editor.Text = "SELECT 2 FROM SYSIBM.SYSDUMMY1";

			Assert.True(failed);
			Assert.Equal("SELECT 2 FROM SYSIBM.SYSDUMMY1", editor.Text);
		}

		[Fact]
		public void TheScriptHasTheSeparatorOptionThenTheBodyAndDropAndGrantOnlyWhenAskedFor()
		{
			IBMVSWidgetManager manager = Manager("TABLE", "TABLE_DESIGNER");
			manager.SetXmlNodeValueRelative("NAME", "STAFF");
			TableScript script = new TableScript();
			manager.CodeGenerator = script;

			string code = manager.GenerateCode();

			string separator = script.StatementSeparator;
			Assert.StartsWith("-- <ScriptOptions statementSeparator=\"" + separator + "\"/>\r\n", code);
			Assert.Contains(separator + "\r\nCREATE TABLE STAFF (ID INTEGER)\r\n", code);
			Assert.DoesNotContain("DROP TABLE", code);
			Assert.DoesNotContain("GRANT", code);

			script.GenerateDropStatement = script.GenerateGrantStatement = true;
			code = manager.GenerateCode();

			int drop = code.IndexOf("DROP TABLE STAFF");
			int create = code.IndexOf("CREATE TABLE STAFF");
			int grant = code.IndexOf("GRANT SELECT ON STAFF TO PUBLIC");
			Assert.True(drop > 0 && drop < create && create < grant, code);
		}

		private static readonly DB2ConnectionStringBuilder Server = new DB2ConnectionStringBuilder(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
			?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");

		private static bool Exists(string database)
		{
			DB2ConnectionStringBuilder builder = new DB2ConnectionStringBuilder(Server.ConnectionString);
			builder["Database"] = database;
			try
			{
				using (DB2Connection connection = new DB2Connection(builder.ConnectionString))
				{
					connection.Open();
				}
				return true;
			}
			catch (DB2Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// As the create and drop database commands do once their dialog is accepted (the provider's
		/// package has set up its tracing): the task of each runs on the server; a database that is
		/// there already is not created again, and the task says it failed.
		/// </summary>
		[Fact]
		public void CreateDatabaseMakesTheDatabaseOnceAndDropDatabaseRemovesIt()
		{
			Environment.SetEnvironmentVariable("VSTRACE", System.IO.Path.GetTempPath());
			VSTrace.InitializeTrace();
			Installation.Register();
			VSProvider provider = new VSProviderFactory().CreateProvider("IBM.Data.DB2");
			TaskServerDataAccess tasks = new TaskServerDataAccess();
			string server = (string)Server["Server"], user = (string)Server["UID"], password = (string)Server["PWD"];
			const string name = "T006DB";

			TaskCreateDb create = tasks.createTaskCreateDb(name, server, user, password, "CIRCULAR", provider, TaskManager.createTaskManager());
			create.Run();
			Assert.Equal(1, create.CompletionCode);
			Assert.True(Exists(name));

			TaskCreateDb again = tasks.createTaskCreateDb(name, server, user, password, "CIRCULAR", provider, TaskManager.createTaskManager());
			again.Run();
			Assert.Equal(2, again.CompletionCode);

			tasks.createTaskDropDb(name, server, user, password, provider, TaskManager.createTaskManager()).Run();
			Assert.False(Exists(name));
		}

		[Fact]
		public void TheCreateDatabaseDialogAcceptsOnlyOnceADatabaseIsNamed()
		{
			using (CreateDbDlg dialog = new CreateDbDlg())
			{
				Button ok = (Button)dialog.AcceptButton;
				Assert.False(ok.Enabled);

				// The name is the first field (tab order 0).
				TextBox name = dialog.Controls.OfType<TextBox>().Single(box => box.TabIndex == 0);
				name.Text = "  TESTDB ";

				Assert.True(ok.Enabled);
				Assert.Equal("TESTDB", dialog.DbName);
				Assert.Equal("CIRCULAR", dialog.LoggingMode);
			}
		}

		/// <summary>
		/// The XML column editor's OK checks the document against the registered XML schema ticked
		/// Referenced in its list, whose COMPONENT (the schema document, a BLOB) comes as bytes, not
		/// the one under the list's cursor, and with two ticked against both together; with none
		/// ticked, only that it is well formed.
		/// </summary>
		[Fact]
		public void TheXmlColumnEditorChecksTheDocumentAgainstTheSchemasTickedReferenced()
		{
			DataTable xsrObjects = new DataTable();
			xsrObjects.Columns.Add("XSROBJECTSCHEMA");
			xsrObjects.Columns.Add("XSROBJECTNAME");
			xsrObjects.Columns.Add("XSROBJECTID", typeof(long));
			xsrObjects.Columns.Add("COMPONENT", typeof(byte[]));
			xsrObjects.Columns.Add(CNLS.loadString("XSR_REF"), typeof(bool));
			foreach (string name in new[] { "note", "order" })
				xsrObjects.Rows.Add("DB2INST1", "T006" + name.ToUpperInvariant(), 1L, Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
					+ "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"" + name + "\" type=\"xs:int\"/></xs:schema>"), false);
			ComplexToolWindow window = new ComplexToolWindow();
			window.Init("DOC", "T006ORDERS", "DB2INST1", 1, xsrObjects, null);
			C1.Win.C1FlexGrid.C1FlexGrid schemas = window.CompositeControl.dB2XSRControl1.c1FlexGrid1;
			schemas.Row = schemas.Rows.Fixed;

			window.SourceDocument = "<memo>no schema</memo>";
			window.CompositeControl.button2_Click(null, EventArgs.Empty);
			Assert.Equal("", window.CompositeControl.dB2XSRControl1.lbl.Text);
			window.SourceDocument = "<memo>no schema</memo";
			window.CompositeControl.button2_Click(null, EventArgs.Empty);
			Assert.NotEqual("", window.CompositeControl.dB2XSRControl1.lbl.Text);

			xsrObjects.Rows[1][CNLS.loadString("XSR_REF")] = true;
			window.SourceDocument = "<order>17</order>";
			window.CompositeControl.button2_Click(null, EventArgs.Empty);
			Assert.Equal("", window.CompositeControl.dB2XSRControl1.lbl.Text);
			window.SourceDocument = "<order>seventeen</order>";
			window.CompositeControl.button2_Click(null, EventArgs.Empty);
			Assert.Contains("order", window.CompositeControl.dB2XSRControl1.lbl.Text);

			xsrObjects.Rows[0][CNLS.loadString("XSR_REF")] = true;
			foreach (string valid in new[] { "<note>5</note>", "<order>17</order>" })
			{
				window.SourceDocument = valid;
				window.CompositeControl.button2_Click(null, EventArgs.Empty);
				Assert.Equal("", window.CompositeControl.dB2XSRControl1.lbl.Text);
			}
			window.SourceDocument = "<memo>17</memo>";
			window.CompositeControl.button2_Click(null, EventArgs.Empty);
			Assert.Contains("memo", window.CompositeControl.dB2XSRControl1.lbl.Text);
		}

		/// <summary>
		/// A routine's body: the code editor's section, its widget replaced by the code window as the
		/// multi-view editor does, expands with the widget's button.
		/// </summary>
		[Fact]
		public void TheCodeWindowPutInPlaceOfItsWidgetExpandsWithTheSectionsButton()
		{
			IBMVSDesignerView view = new IBMVSDesignerView();
			IBMVSIDECodeEditor body = new IBMVSIDECodeEditor { Sectionlize = true, Height = 120 };
			view.Controls.Add(body);
			typeof(IBMVSDesignerCore).GetMethod("HandleTheSections", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(view, null);
			CodeView code = new CodeView();
			view.ReplaceSection(body, code);
			using (Form form = new Form())
			{
				view.Dock = DockStyle.Fill;
				form.Controls.Add(view);
				form.Show();

				body.CollapseExpandButton.PerformClick();

				Assert.Equal(120, code.Height);
			}
		}

		/// <summary>
		/// A section's title keeps its caption's mnemonic, which presses the section's button (Alt+B
		/// expands the Body, again collapses it); a view not shown takes none (its &amp;Privileges
		/// leaves Alt+P to the shown view's &amp;Parameters).
		/// </summary>
		[Fact]
		public void ASectionsMnemonicPressesItsButtonInTheViewShown()
		{
			IBMVSDesignerView hidden = new IBMVSDesignerView { Visible = false };
			IBMVSDesignerView shown = new IBMVSDesignerView();
			hidden.Controls.Add(new IBMVSWidgetCore { Sectionlize = true, TitleCaption = "&Privileges" });
			IBMVSWidgetCore parameters = new IBMVSWidgetCore { Sectionlize = true, TitleCaption = "&Parameters" };
			IBMVSWidgetCore body = new IBMVSWidgetCore { Sectionlize = true, TitleCaption = "&Body", Top = 200 };
			shown.Controls.Add(parameters);
			shown.Controls.Add(body);
			MethodInfo sections = typeof(IBMVSDesignerCore).GetMethod("HandleTheSections", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			sections.Invoke(hidden, null);
			sections.Invoke(shown, null);
			MethodInfo mnemonic = typeof(Control).GetMethod("ProcessMnemonic", BindingFlags.Instance | BindingFlags.NonPublic);
			using (Form form = new Form())
			{
				form.Controls.Add(hidden);
				form.Controls.Add(shown);
				form.Show();

				Assert.True((bool)mnemonic.Invoke(form, new object[] { 'b' }));
				Assert.Equal("-", body.CollapseExpandButton.Text);
				mnemonic.Invoke(form, new object[] { 'b' });
				Assert.Equal("+", body.CollapseExpandButton.Text);
				Assert.True((bool)mnemonic.Invoke(form, new object[] { 'p' }));
				Assert.Equal("-", parameters.CollapseExpandButton.Text);
			}
		}

		/// <summary>
		/// The XLinq helper's test class, appended to the classes of a schema with a repeating
		/// element (read one by one with its class, their member printed) and of one without (a
		/// single text element, or a repeated one, a string array), builds and its Query() runs on the
		/// chosen file.
		/// </summary>
		[Fact]
		public void TheXLinqTestClassRunsOnItsFile()
		{
			string folder = Path.Combine(Path.GetTempPath(), "DesignerPackageCommand" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string header = "using System.Xml.Serialization;\n[XmlType(AnonymousType = true)]\n[XmlRoot(Namespace = \"\", IsNullable = false)]\n";
			string[][] cases = {
				new[] { "t006catalog", header + "public partial class t006catalog { [XmlElement(\"book\")] public t006catalogBook[] book { get; set; } }\n"
					+ "[XmlType(AnonymousType = true)]\npublic partial class t006catalogBook { public string title { get; set; } [XmlAttribute] public int id { get; set; } }\n",
					"<t006catalog><book id=\"1\"><title>Dune</title></book><book id=\"2\"><title>Emma</title></book></t006catalog>", "Dune\nEmma\n" },
				new[] { "t006note", header + "public partial class t006note { public string to { get; set; } }\n", "<t006note><to>Tove</to></t006note>", "" },
				new[] { "t006memo", header + "public partial class t006memo { [XmlElement(\"line\")] public string[] line { get; set; } }\n", "<t006memo><line>Tove</line><line>Jani</line></t006memo>", "" } };
			TextWriter console = Console.Out;
			string directory = Environment.CurrentDirectory;
			try
			{
				foreach (string[] c in cases)
				{
					RenbeVio.XML.OpenSourceForm form = new RenbeVio.XML.OpenSourceForm();
					form.generatedClass = Path.Combine(folder, c[0] + ".cs");
					form.selectedXmlFile = Path.Combine(folder, c[0] + ".xml");
					File.WriteAllText(form.generatedClass, c[1]);
					File.WriteAllText(form.selectedXmlFile, c[2]);
					form.addTestClass();
					System.CodeDom.Compiler.CompilerParameters options = new System.CodeDom.Compiler.CompilerParameters(
						new[] { "System.dll", "System.Core.dll", "System.Data.dll", "System.Xml.dll", "System.Xml.Linq.dll" });
					System.CodeDom.Compiler.CompilerResults built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromFile(options, form.generatedClass);
					Assert.False(built.Errors.HasErrors);
					StringWriter output = new StringWriter();
					Console.SetOut(output);
					Environment.CurrentDirectory = folder;
					built.CompiledAssembly.GetTypes().Single(t => t.Name.EndsWith("XLinq")).GetMethod("Query").Invoke(null, null);
					Console.SetOut(console);
					Assert.Contains(c[3], output.ToString().Replace("\r", ""));
				}
			}
			finally
			{
				Console.SetOut(console);
				Environment.CurrentDirectory = directory;
			}
		}
	}
}
