// A table's data view shows its Save button in its row of buttons; a command's named
// markers become a "?" marker each as the data adapter wizard finishes, though one name starts
// another; a foreign key the table wizard loads and saves again keeps its names as saved; the
// data adapter wizard gives a DB2 data adapter the connection and the commands
// typed on its pages, and the typed DataSet is generated from the adapter; the rule it rests
// on: a statement the server rejects keeps the wizard on its page. A value typed into a grid widget
// as the run dialog's parameter grid has it stays in its cell, its first letter the cell's, not the
// Run button's mnemonic. A z/OS procedure's Define Packages binds a copy into the collection given
// (none refused), which the dialog lists and offers when opened again. A DataSet generated again
// keeps its tables and the relations that still hold when one no longer does. The documents an XML
// schema includes are read from its folder, with those they include. A name the list box's host lets
// through twice is listed twice.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part020Tests
	{
		private static readonly string ConnectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
			?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";

		[Fact]
		public void ATablesDataViewShowsItsSaveButtonInItsRowOfButtons()
		{
			using (Form form = new Form())
			{
				VSDataView view = new VSDataView { Dock = DockStyle.Fill };
				form.Controls.Add(view);
				form.Show();
				Application.DoEvents();
				CommandButtonWidget buttons = view.CommandButtons;
				Button save = buttons.UpdateButton;

				Assert.True(save.Visible && save.Height > 0);
				Assert.True(buttons.ClientRectangle.Contains(buttons.RectangleToClient(save.RectangleToScreen(save.ClientRectangle))));
			}
		}

		// The host's handler answers false for a name the list already holds, which lets it through:
		// it is listed again, the new entry's object kept under the name.
		[Fact]
		public void ANameTheListsHostLetsThroughTwiceIsListedTwice()
		{
			IBMVSNetListBox list = new IBMVSNetListBox();
			list.OnDuplcateItemEncountered += (sender, name) => false;

			list.AddToTheListBox("first", "C1");
			list.AddToTheListBox("second", "C1");

			Assert.Equal(new[] { "C1", "C1" }, list.m_IBMVSListBox.Items.Cast<string>());
			Assert.Equal("second", list.GetTheObject("C1"));
		}

		/// <summary>
		/// As the data adapter wizard's Finish leaves a command: its parameters ":ID" and
		/// ":IDX" named in its text.
		/// </summary>
		[Fact]
		public void NamedMarkersOneOfWhichStartsTheOtherBecomeAQuestionMarkEach()
		{
			DB2Command command = new DB2Command("SELECT VERSIONNUMBER FROM SYSIBM.SYSVERSIONS WHERE VERSIONNUMBER = :ID OR VERSIONNUMBER = :IDX");
			command.Parameters.Add("ID", DB2Type.Integer);
			command.Parameters.Add("IDX", DB2Type.Integer);
			CommandTextWIdget text = new CommandTextWIdget();
			text.Init(command, null, null);

			text.ReplaceTheColonParamsWithQMark();

			Assert.Equal("SELECT VERSIONNUMBER FROM SYSIBM.SYSVERSIONS WHERE VERSIONNUMBER = ? OR VERSIONNUMBER = ?", command.CommandText);
		}

		/// <summary>
		/// As the table wizard's foreign keys page keeps a key in its model: read (FromXML) and
		/// written back (ToXML), with a connection to read the referenced table from.
		/// </summary>
		[Fact]
		public void AForeignKeyLoadedAndSavedAgainKeepsItsNamesAsSaved()
		{
			DB2Connection db = new DB2Connection(ConnectionString);
			db.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			connection.AddConnection(new FilterInfo { PasswordHack = "db2inst1" });
			IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager page = new IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager();
			page.Initialize("KEYS_VIEW_ROOT", VSCache.Model.createMaster().GetConnectionInfoString(connection.DataConn.ConnectionName), null);
			IBMVSDb2ForeignKeyWidget foreignKeys = new IBMVSDb2ForeignKeyWidget();
			foreignKeys.BecomeAChildOfManager(page, null, null);
			string key = "<FOREIGN_KEY><NAME>FK1</NAME><FOREIGN_KEY_SCHEMA_NAME>DB2INST1</FOREIGN_KEY_SCHEMA_NAME><FOREIGN_KEY_TABLE_NAME>T1</FOREIGN_KEY_TABLE_NAME>"
				+ "<FKEY_MAPPING><EXTERNAL_TABLE_PRIMARY_KEY>Id</EXTERNAL_TABLE_PRIMARY_KEY><COLUMN>Ref</COLUMN></FKEY_MAPPING></FOREIGN_KEY>";
			foreignKeys.GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS").InnerXml = key;

			foreignKeys.FromXML();
			foreignKeys.ToXML();

			Assert.Equal(key, foreignKeys.GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS").InnerXml);
		}

		/// <summary>As in the program, where the provider's package has set up its tracing.</summary>
		public Part020Tests()
		{
			Environment.SetEnvironmentVariable("VSTRACE", System.IO.Path.GetTempPath());
			VSTrace.InitializeTrace();
			Installation.Register();
		}

		/// <summary>
		/// A Server Explorer connection to the DB2 server, as Server Explorer adds it when it shows
		/// the connection: the provider describes it in its cache, where the wizard's connection
		/// page finds it.
		/// </summary>
		private static void AddAServerExplorerConnection()
		{
			DB2Connection db = new DB2Connection(ConnectionString);
			db.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			connection.AddConnection(new FilterInfo());
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		private static Button WizardButton(DB2DAWizard wizard, string text)
		{
			return Descendants(wizard.Wizard).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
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

		private static void Next(DB2DAWizard wizard)
		{
			WizardButton(wizard, "Next >").PerformClick();
			Application.DoEvents();
		}

		/// <summary>The wizard on the SELECT page, the server's connection chosen on the way.</summary>
		private static DB2DAWizard WizardAtTheSelectPage(DB2DataAdapter da, bool allCommands)
		{
			AddAServerExplorerConnection();
			DB2DAWizard wizard = new DB2DAWizard(da, true);
			wizard.Show();
			Application.DoEvents();
			Next(wizard);
			ComboBox connection = Find<ComboBox>(wizard, "ConnectionComboBox");
			// Server Explorer's connection (the list also holds the object model's own).
			connection.SelectedIndex = connection.Items.Cast<object>().Select(connection.GetItemText).ToList().FindIndex(t => t.Contains("@SAMPLE"));
			TextBox password = Find<TextBox>(wizard, "PasswordField");
			if (password.Text.Length == 0)
				password.Text = new DB2ConnectionStringBuilder(ConnectionString)["PWD"].ToString();
			Next(wizard);
			foreach (string box in new[] { "GenInsertCheckBox", "GenUpdateCheckBox", "GenDeleteCheckBox" })
				Find<CheckBox>(wizard, box).Checked = allCommands;
			Next(wizard);
			return wizard;
		}

		private static void Type(DB2DAWizard wizard, string commandWidget, string sql)
		{
			Control editor = Find<Control>(Find<Control>(wizard, commandWidget), "ibmvssqlEditor1");
			editor.Focus();
			editor.Text = sql;
		}

		[Fact]
		public void TheWizardGivesTheAdapterTheCommandsTypedOnItsPages()
		{
			DB2DataAdapter da = new DB2DataAdapter();
			DB2DAWizard wizard = WizardAtTheSelectPage(da, true);
			Type(wizard, "SelectCommandTextWidget", "SELECT VERSIONNUMBER, VERSIONBUILDLEVEL FROM SYSIBM.SYSVERSIONS");
			Next(wizard);
			Type(wizard, "InsertCommandTextWidget", "INSERT INTO SYSIBM.SYSVERSIONS (VERSIONNUMBER, VERSIONBUILDLEVEL) VALUES (?, ?)");
			Next(wizard);
			Type(wizard, "UpdateCommandTextWidget", "UPDATE SYSIBM.SYSVERSIONS SET VERSIONBUILDLEVEL = ? WHERE VERSIONNUMBER = ?");
			Next(wizard);
			Type(wizard, "DeleteCommandTextWidget", "DELETE FROM SYSIBM.SYSVERSIONS WHERE VERSIONNUMBER = ?");
			Next(wizard);
			WizardButton(wizard, "Finish").PerformClick();
			Application.DoEvents();

			Assert.True(wizard.IsDisposed || !wizard.Visible);
			Assert.Equal("SELECT VERSIONNUMBER, VERSIONBUILDLEVEL FROM SYSIBM.SYSVERSIONS", da.SelectCommand.CommandText);
			Assert.Equal(2, da.InsertCommand.Parameters.Count);
			Assert.Equal(2, da.UpdateCommand.Parameters.Count);
			Assert.Equal(1, da.DeleteCommand.Parameters.Count);
			Assert.Same(da.SelectCommand.Connection, da.DeleteCommand.Connection);
			Assert.Contains("SAMPLE", da.SelectCommand.Connection.ConnectionString, StringComparison.OrdinalIgnoreCase);
			Assert.Single(da.TableMappings);
		}

		/// <summary>
		/// As Generate Dataset does with the configured adapter: the typed DataSet's schema
		/// holds a table of the adapter's mapping with its columns' types, written as the .xsd.
		/// </summary>
		[Fact]
		public void TheDataSetIsGeneratedFromTheAdaptersMapping()
		{
			DB2DataAdapter da = new DB2DataAdapter();
			DB2DAWizard wizard = WizardAtTheSelectPage(da, false);
			Type(wizard, "SelectCommandTextWidget", "SELECT VERSIONNUMBER, VERSIONBUILDLEVEL FROM SYSIBM.SYSVERSIONS");
			Next(wizard);
			WizardButton(wizard, "Finish").PerformClick();
			Application.DoEvents();
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Part020Tests");
			System.IO.Directory.CreateDirectory(folder);
			SortedList adapters = new SortedList { { da.TableMappings[0].DataSetTable, da } };

			string file;
			DataSet ds = new IBMVSDataSetGenerator("dataSet1", null, adapters).Generate(out file, folder);

			DataTable table = ds.Tables[da.TableMappings[0].DataSetTable];
			Assert.Equal(new[] { "VERSIONNUMBER", "VERSIONBUILDLEVEL" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			Assert.Equal(typeof(int), table.Columns[0].DataType);
			Assert.Contains("VERSIONBUILDLEVEL", System.IO.File.ReadAllText(file));
		}

		[Fact]
		public void AStatementTheServerRejectsKeepsTheWizardOnItsPage()
		{
			DB2DataAdapter da = new DB2DataAdapter();
			DB2DAWizard wizard = WizardAtTheSelectPage(da, false);
			int select = wizard.Wizard.SelectedIndex;
			Type(wizard, "SelectCommandTextWidget", "SELECT NO_SUCH_COLUMN FROM SYSIBM.SYSVERSIONS");
			Next(wizard);

			Assert.Equal(select, wizard.Wizard.SelectedIndex);
			wizard.Close();
		}

		/// <summary>The output pane the add-in writes to (Visual Studio's): the text written.</summary>
		private sealed class Pane : System.Runtime.Remoting.Proxies.RealProxy
		{
			public readonly System.Text.StringBuilder Text = new System.Text.StringBuilder();

			public Pane() : base(typeof(EnvDTE.OutputWindowPane)) { }

			public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage message)
			{
				System.Runtime.Remoting.Messaging.IMethodCallMessage call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)message;
				Text.Append(call.MethodName == "OutputString" ? call.Args[0] : "");
				return new System.Runtime.Remoting.Messaging.ReturnMessage(null, null, 0, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// Define Packages on the procedure's node (its version V1), shown, with a package added
		/// for the collection given.
		/// </summary>
		private static frmPackageVar DefinePackages(VSConnection zos, string collection)
		{
			frmPackageVar dialog = new frmPackageVar(zos, "DB2INST1", "P020K", "P020K", "V1", zos.DataConn.ConnectionName, null, null);
			dialog.Show();
			KeysListWidget packages = Find<KeysListWidget>(dialog, "packagelist");
			packages.btnAdd.PerformClick();
			((IBM.Data.Tools.GUI.Designers.DB2ProcPackageProperties)packages.propertyKeys.PropertyClass).CollectionID2 = collection;
			return dialog;
		}

		[Fact]
		public void AZOSProceduresPackageBoundIntoACollectionIsListedAndOfferedAndOneWithoutIsRefused()
		{
			DB2Connection db = new DB2Connection(ConnectionString + ";ServerType=DB2");
			db.Open();
			new DB2Command("CREATE OR REPLACE PROCEDURE DB2INST1.P020K (IN A INTEGER) VERSION V1 LANGUAGE SQL BEGIN END", db).ExecuteNonQuery();
			VSConnection zos = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			// Server Explorer has shown it (with its password); the node's command names it as the
			// provider's cache does.
			zos.AddConnection(new FilterInfo { PasswordHack = "db2inst1" });
			string name;
			if (IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.FixConnNameInVSCache(zos.DataConn.ConnString, zos.DataConn.InvariantName, out name))
				zos.DataConn.ConnectionName = name;
			Pane pane = new Pane();
			IBM.Data.Tools.Task.Common.OutputManager output = (IBM.Data.Tools.Task.Common.OutputManager)
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IBM.Data.Tools.Task.Common.OutputManager));
			typeof(IBM.Data.Tools.Task.Common.OutputManager).GetField("OWp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.SetValue(output, pane.GetTransparentProxy());
			IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst = output;
			try
			{
				Find<Button>(DefinePackages(zos, ""), "cmdOk").PerformClick();
				Assert.Contains("SYSPROC.DSNTBIND Error", pane.Text.ToString());
				Find<Button>(DefinePackages(zos, "C020K"), "cmdOk").PerformClick();
				Assert.Contains("Package created successfully", pane.Text.ToString());

				// Opened again: the copy is listed, and the package added is offered its collection.
				using (frmPackageVar again = DefinePackages(zos, ""))
				{
					KeysListWidget packages = Find<KeysListWidget>(again, "packagelist");
					Assert.Equal(new[] { "DB2INST1", "C020K" }, Enumerable.Range(1, packages.gridKeys.Rows - 2).Select(i => ((IBM.Data.Tools.GUI.Designers.DB2ProcPackageProperties)packages.gridKeys.UserData(i)).CollectionID1));
					Assert.Contains("C020K", ((IBM.Data.Tools.GUI.Designers.DB2ProcPackageProperties)packages.propertyKeys.PropertyClass).CollectionList.Items.Cast<object>());
				}
			}
			finally
			{
				IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst = null;
			}
		}

		/// <summary>
		/// A grid widget as the run dialog's parameter grid has it, on a form shown, with the
		/// parameters named and their values empty; ProcParamDataView's GridEnterCell handler makes
		/// the widget go to the first cell when the grid gets the focus.
		/// </summary>
		private static IBM.Data.Tools.Widgets.GridControlWidget ParameterGrid(Form form, params string[] names)
		{
			DataTable parameters = new DataTable();
			parameters.Columns.Add("Name");
			parameters.Columns.Add("Value");
			foreach (string name in names)
				parameters.Rows.Add(name, "");
			IBM.Data.Tools.Widgets.GridControlWidget grid = new IBM.Data.Tools.Widgets.GridControlWidget { Dock = DockStyle.Fill };
			grid.GridEnterCell += delegate { };
			form.Controls.Add(grid);
			form.Show();
			grid.DataSource = parameters;
			grid.ReadOnly = false;
			grid.Grid.Focus();
			return grid;
		}

		[Fact]
		public void AValueTypedIntoTheParameterGridsSecondRowStaysInItsCell()
		{
			IBM.Data.Tools.Widgets.GridControlWidget grid;
			using (Form form = new Form())
			{
				grid = ParameterGrid(form, "A", "B");
				grid.Grid.Select(2, 2);
				// Two keys typed into B's value, then the cell left.
				typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(grid.Grid, new object[] { new KeyPressEventArgs('x') });
				grid.Grid.Editor.Text += "y";
				grid.Grid.Select(1, 2);
			}

			Assert.Equal(new object[] { "A", "", "B", "xy" }, grid.DataSource.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
		}

		[Fact]
		public void ALetterTypedIntoTheParameterGridIsTheCellsNotTheRunButtonsMnemonic()
		{
			bool run = false;
			using (Form form = new Form())
			{
				Button button = new Button { Text = "&Run", Dock = DockStyle.Bottom };
				button.Click += delegate { run = true; };
				form.Controls.Add(button);
				IBM.Data.Tools.Widgets.GridControlWidget grid = ParameterGrid(form, "A");
				grid.Grid.Select(1, 2);
				// R typed on A's value, as the message loop hands it on: to the form's mnemonics
				// unless the grid takes it.
				Message m = Message.Create(grid.Grid.Handle, 0x0102, (IntPtr)'R', IntPtr.Zero);

				Assert.False(grid.Grid.PreProcessMessage(ref m));
			}

			Assert.False(run);
		}

		/// <summary>
		/// Generate DataSet again on a DataSet made earlier, for a table whose column has
		/// changed its type on the server since: the tables stay, with the relations that still
		/// hold (one between tables whose names have a dot), and the one that no longer does goes.
		/// </summary>
		[Fact]
		public void ADataSetGeneratedAgainKeepsItsTablesAndTheRelationsThatStillHold()
		{
			DataSet existing = new DataSet("dataSet1");
			DataTable orders = existing.Tables.Add("DB2INST1.ORDERS");
			orders.Columns.Add("ID", typeof(int));
			DataTable lines = existing.Tables.Add("DB2INST1.LINES");
			lines.Columns.Add("ORDERID", typeof(int));
			existing.Relations.Add("ORDERLINES", orders.Columns["ID"], lines.Columns["ORDERID"]);
			DataTable parts = existing.Tables.Add("PARTS");
			parts.Columns.Add("CODE", typeof(int));
			DataTable stock = existing.Tables.Add("STOCK");
			stock.Columns.Add("CODE", typeof(int));
			existing.Relations.Add("PARTSTOCK", parts.Columns["CODE"], stock.Columns["CODE"]);
			// STOCK's CODE is a string now.
			DB2DataAdapter da = new DB2DataAdapter("SELECT CAST('A1' AS VARCHAR(10)) AS CODE FROM SYSIBM.SYSDUMMY1", new DB2Connection(ConnectionString));
			da.TableMappings.Add("Table", "STOCK");
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Part020Tests");
			System.IO.Directory.CreateDirectory(folder);

			string file;
			DataSet ds = new IBMVSDataSetGenerator("dataSet1", existing, new SortedList { { "STOCK", da } }).Generate(out file, folder);

			Assert.Equal(new[] { "DB2INST1.ORDERS", "DB2INST1.LINES", "PARTS", "STOCK" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
			Assert.Equal(typeof(string), ds.Tables["STOCK"].Columns["CODE"].DataType);
			Assert.Equal(new[] { "ORDERLINES" }, ds.Relations.Cast<DataRelation>().Select(r => r.RelationName));
			Assert.Contains("DB2INST1.LINES", System.IO.File.ReadAllText(file));
		}

		/// <summary>
		/// The documents an XML schema includes, as Register XML Schema lists them for the schema
		/// chosen (XSRObjectNameWidget): the schema in a folder other than the working one, beside
		/// the documents it includes, one of which includes another.
		/// </summary>
		[Fact]
		public void TheDocumentsASchemaIncludesAreReadFromItsFolderWithThoseTheyInclude()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Part020Tests", "schemas");
			System.IO.Directory.CreateDirectory(folder);
			const string schema = "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">{0}<xs:element name=\"{1}\" type=\"xs:string\"/></xs:schema>";
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "order.xsd"), string.Format(schema, "<xs:include schemaLocation=\"line.xsd\"/>", "order"));
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "line.xsd"), string.Format(schema, "<xs:include schemaLocation=\"part.xsd\"/>", "line"));
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "part.xsd"), string.Format(schema, "", "part"));
			XMLPatternGen.CurrentDirectoryPath = folder + System.IO.Path.DirectorySeparatorChar;

			DataTable included = XMLPatternGen.DependentDocument(System.IO.Path.Combine(folder, "order.xsd"));

			Assert.Equal(new[] { "line.xsd", "part.xsd" }, included.Rows.Cast<DataRow>().Select(r => (string)r[0]));
		}
	}
}
