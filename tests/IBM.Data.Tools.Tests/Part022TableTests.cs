// The table designer's columns, keys and index views, the triggers view and the
// authorization view: the columns grid's rows in their columns (ColumnsGridWidget); the columns a
// key, an index or a trigger takes (ColumnsSelectorWidget), as the views keep them in the model and
// the DDL is generated from them, and each identifier's own privileges (PrivilegesWidget); the keys
// view's foreign key widget; the texts of a designer's property grid; a table's data view, which
// writes its edited rows back; the procedure designer's syntax check, which leaves its connection
// running statements when the script can't be made. The widgets run in a window, as in the views,
// so their buttons click.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;
using Microsoft.VisualStudio.Data;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part022TableTests
	{
		// As in the program, where the provider's package has started: its tracing is set up, and
		// the messages are read from msg two folders above the add-in's folder (see Part018Tests).
		static Part022TableTests()
		{
			Environment.SetEnvironmentVariable("VSTRACE", Path.GetTempPath());
			VSTrace.InitializeTrace();
			Installation.Register();
			string toolsFolder = Path.GetDirectoryName(new Uri(typeof(CNLS).Assembly.CodeBase).LocalPath);
			CNLS.SetLocaleFileLocation(Path.GetDirectoryName(Path.GetDirectoryName(toolsFolder)));
		}

		private static VSConnection Connection()
		{
			string connectionString = Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1";
			return new VSProviderFactory().CreateConnection(connectionString, "IBM.Data.DB2");
		}

		private static TableColumn Column(VSConnection connection, string name, string type)
		{
			TableColumn column = new TableColumn(connection);
			column.Name = name;
			column.DataType = type;
			return column;
		}

		private static string[] Names(SortedList columns)
		{
			return columns.Values.Cast<Core>().Select(c => c.Name).ToArray();
		}

		private static Form Show(Control widget)
		{
			Form form = new Form();
			widget.Dock = DockStyle.Fill;
			form.Controls.Add(widget);
			form.Show();
			return form;
		}

		[Fact]
		public void KeysTakeTheTablesColumnsOnceEachAndTheKeyListsThemInTheOrderChosen()
		{
			VSConnection connection = Connection();
			SortedList table = new SortedList { { 0, Column(connection, "ID", "INTEGER") }, { 1, Column(connection, "NAME", "VARCHAR") }, { 2, Column(connection, "CODE", "CHAR") } };
			SortedList available;
			ColumnsCore.ColumnsListClone(table, out available);
			// The primary key names a column the columns view has since dropped.
			SortedList primary = new SortedList { { 1, Column(connection, "ID", "INTEGER") }, { 2, Column(connection, "GONE", "INTEGER") } };
			SortedList unique = new SortedList { { 1, Column(connection, "CODE", "CHAR") } };
			ColumnsSelectorWidget selector = new ColumnsSelectorWidget();

			selector.UpdateColumnsList(table, ref available, ref primary);
			selector.UpdateColumnsList(table, ref available, ref unique);

			Assert.Equal(new[] { "ID" }, Names(primary));
			Assert.Same(table[0], primary[1]);
			Assert.Equal(new[] { "NAME" }, Names(available));

			using (Form form = Show(selector))
			{
				selector.SetAvailableColumns(available);
				selector.SetSelectedColumns(primary);
				selector.gridAvailableColumns.Row = 1;
				selector.btnForward.PerformClick();

				PrimaryKey key = new PrimaryKey();
				key.ListOfColumns = selector.GetSelectedColumns(connection);
				Assert.Equal("ID, NAME", key.GetString());
				Assert.Same(table[0], key.ListOfColumns[1]);
				Assert.Equal(0, selector.gridAvailableColumns.DataSource.Rows.Count);
			}
		}

		// The row typed last is in its column when the table is saved, with no other row
		// selected after it; a column read from the server whose length is changed is altered.
		[Fact]
		public void TheColumnsGridsRowTypedLastIsInItsColumnAndAChangedColumnIsAltered()
		{
			VSConnection connection = Connection();
			ColumnsGridWidget grid = new ColumnsGridWidget();
			grid.RegisterPropertyControl(new ColumnPropertiesWidget());
			using (Form form = Show(grid))
			{
				grid.SetGridColumnsDefinition(grid.DefineGridColumns());
				TableColumnPropertiesDB2 typed = new TableColumnPropertiesDB2(connection) { Name = "COLUMN1" };
				grid.AddGridRow(typed);
				grid.gridColumns.Grid.Focus();
				grid.gridColumns.Grid.Select(1, grid.NAME_COLNUM);
				typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(grid.gridColumns.Grid, new object[] { new KeyPressEventArgs('N') });
				grid.gridColumns.Grid.Editor.Text = "NAME";
				grid.gridColumns.Grid.Select(1, grid.SIZE_COLNUM);
				Assert.Equal("NAME", typed.Name);

				TableColumnPropertiesDB2 read = new TableColumnPropertiesDB2(connection) { Name = "CODE" };
				read.ContainedObject.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
				grid.AddGridRow(read);
				read.Length = 60;
				grid.ColProperties.OnRefreshGrid(grid.ColProperties, EventArgs.Empty);
				Assert.Equal(ServerCore.ACTION_FLAG.ALTER.ToString(), read.ContainedObject.ActionFlag);
			}
		}

		[Fact]
		public void AnIndexTakesItsColumnsInTheOrderChosenAndItsDDLListsThemAscending()
		{
			ColumnsSelectorWidget selector = new ColumnsSelectorWidget();
			int told = 0;
			selector.ButtonAddClicked += delegate { told++; };
			selector.MoveUpButtonClicked += delegate { told++; };
			using (Form form = Show(selector))
			{
				selector.ShowOrderColumn(true);
				selector.DefineAvailableGridColumns();
				selector.gridAvailableColumns.DataSource.Rows.Add("ID", "INTEGER");
				selector.gridAvailableColumns.DataSource.Rows.Add("NAME", "VARCHAR");

				selector.gridAvailableColumns.Row = 2;
				selector.btnForward.PerformClick();
				selector.gridAvailableColumns.Row = 1;
				selector.btnForward.PerformClick();
				selector.gridSelectedColumns.Row = 2;
				selector.btnUp.PerformClick();

				Index index = new Index();
				index.Name = "IX1";
				index.Owner = "DB2INST1";
				index.TableName = "T1";
				index.TableSchemaName = "DB2INST1";
				index.IndexType = "Relational Index";
				index.ColumnsList = selector.gridSelectedColumns.DataSource;
				Assert.Equal("ID(ASC),NAME(ASC)", index.Columns);
				Assert.Equal(3, told);
				Assert.Contains("(ID ASC,NAME ASC)", new VSIndexDB2(Connection()).GetCreateDDL(index));
			}
		}

		[Fact]
		public void EachIdentifierShowsItsOwnPrivilegesAndTheOwnerReadsARowBeforeItGoes()
		{
			PrivilegesWidget privileges = new PrivilegesWidget();
			DataTable identifiers = new DataTable();
			identifiers.Columns.Add("Type", typeof(string));
			identifiers.Columns.Add("Identifier", typeof(string));
			DataTable alice = new DataTable();
			alice.Columns.Add("Privilege", typeof(string));
			DataTable bob = alice.Clone();
			string removed = null;
			privileges.OnRemoveGridRowHandler += delegate { removed = privileges.IdentifierGrid.GetValue(2, privileges.IdentifierGrid.Row); };
			using (Form form = Show(privileges))
			{
				privileges.SetIdentifierGridColumnsDefinition(identifiers);
				// As the authorization view adds a row: its privileges table first, then the row.
				privileges.IdentifierGrid.UserData(1, alice);
				privileges.IdentifierGrid.AddRow(new object[] { "User", "ALICE" });
				privileges.IdentifierGrid.UserData(2, bob);
				privileges.IdentifierGrid.AddRow(new object[] { "User", "BOB" });

				privileges.IdentifierGrid.Row = 1;
				Assert.Same(alice, privileges.PrivilegesGrid.DataSource);

				privileges.btnRemove.PerformClick();
				Assert.Equal("ALICE", removed);
				Assert.Equal("BOB", privileges.IdentifierGrid.GetValue(2, 1));
				Assert.Same(bob, privileges.PrivilegesGrid.DataSource);
			}
		}

		// The keys view makes its foreign key widget its child (BecomeAChildOfManager), which
		// readies it: a modal box that disables the designer (Ctrl+S's confirmation) reaches the
		// widget's handlers, which count the rows of its column grid.
		[Fact]
		public void TheKeysViewsForeignKeyWidgetIsReadyOnceMadeTheViewsChild()
		{
			DB2Connection db = new DB2Connection(Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING")
				?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1");
			db.Open();
			VSConnection connection = new VSProviderFactory().CreateProvider("IBM.Data.DB2").CreateConnection(db);
			connection.AddConnection(new FilterInfo());
			IBMVSWidgetManager view = new IBMVSWidgetManager();
			view.Initialize("KEYS_VIEW_ROOT", VSCache.Model.createMaster().GetConnectionInfoString(connection.DataConn.ConnectionName), null);
			LandaNex.DerivedForeignKeyWidget foreignKeys = new LandaNex.DerivedForeignKeyWidget();

			foreignKeys.BecomeAChildOfManager(view, null, null);

			Assert.Equal(0, foreignKeys.dB2ColumnGridWidget3.Count);
			Assert.NotNull(foreignKeys.GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS"));
		}

		// The data view of a table (Show Data): an edited cell is written to the table (its
		// row updated, an XML column's too), and the view reads the table again on Refresh.
		[Fact]
		public void TheDataViewOfATableSavesAnEditedCellAndShowsItAfterARefresh()
		{
			VSConnection connection = Connection();
			foreach (string sql in new[] { "DROP TABLE IF EXISTS DB2INST1.P022DATA", "CREATE TABLE DB2INST1.P022DATA (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(20), DOC XML)",
				"INSERT INTO DB2INST1.P022DATA VALUES (1, 'Abel', '<n/>'), (2, 'Dorn', '<n/>')" })
				connection.CreateCommand(sql, CommandType.Text).ExecuteCommand();
			DataTable rows = connection.CreateCommand("SELECT * FROM DB2INST1.P022DATA ORDER BY ID", CommandType.Text).GetDataTable();
			IBMVSDesigner designer = new IBMVSDesigner();
			IBM.Data.Tools.GUI.Designers.DataView.DataViewMainView view = new IBM.Data.Tools.GUI.Designers.DataView.DataViewMainView();
			view.ParentDesigner = designer;
			// As Show Data on a table hands them: the rows, TABLE, its schema and name, the last
			// command it ran (the XML schemas' query), the connection's name and the connection.
			designer.UserData = new object[] { rows, "TABLE", "DB2INST1", "P022DATA", connection.CreateCommand("SELECT 1 FROM SYSCAT.XSROBJECTS", CommandType.Text), "SAMPLE", connection };
			view.RefreshViewData();

			rows.Rows[1]["NAME"] = "Lutz";
			rows.Rows[1]["DOC"] = "<n>Lutz</n>";
			// The output pane the save reports to (Visual Studio's, which the test has none of).
			IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst = (IBM.Data.Tools.Task.Common.OutputManager)
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IBM.Data.Tools.Task.Common.OutputManager));
			try
			{
				Assert.True(view.SaveData());
			}
			finally
			{
				IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.OutputManagerInst = null;
			}
			view.RefreshData();

			Assert.Equal(new object[] { 2, "Lutz", "<n>Lutz</n>" }, connection.CreateCommand("SELECT ID, NAME, CAST(DOC AS VARCHAR(20)) FROM DB2INST1.P022DATA WHERE ID = 2", CommandType.Text).GetDataTable().Rows[0].ItemArray);
			Assert.Equal(new object[] { "Abel", "Lutz" }, view.DataGrid.DataSource.Rows.Cast<DataRow>().OrderBy(r => r["ID"]).Select(r => r["NAME"]).ToArray());

			// A change the server refuses (a second row with ID 1) is reported, not taken as saved.
			DataSet refused = new DataSet();
			DataTable duplicate = refused.Tables.Add();
			duplicate.Columns.Add("ID", typeof(int));
			duplicate.Columns.Add("NAME");
			duplicate.Columns.Add("DOC");
			duplicate.Rows.Add(1, "Cole", null);
			Assert.Throws<VSProviderException>(() => connection.TablesFolderProvider.UpdateTable("DB2INST1", "P022DATA", refused));
		}

		// The function designer's parameter grid shows the message file's text for the category,
		// name and description keys its property class names (UIPropertyBase looks them up).
		[Fact]
		public void TheFunctionDesignersParameterPropertiesShowTextForTheirKeys()
		{
			PropertyDescriptor length = TypeDescriptor.GetProperties(new UDFParamPropertiesDB2(Connection()))["Length"];

			Assert.Equal(new[] { "General", "Length", "The length of the data type." }, new[] { length.Category, length.DisplayName, length.Description });
		}

		// Check Syntax in the procedure designer on a procedure whose script can't be made (it has
		// no name): the connection goes back to running statements, not only preparing them.
		[Fact]
		public void ASyntaxCheckWhoseScriptCannotBeMadeLeavesTheConnectionRunningStatements()
		{
			VSConnection connection = Connection();
			Guid db2 = new Guid("39B21764-295F-4DA0-88AF-41EF43E72AFB");
			DataProviderManager providers = new DataProviderManager(new DataProvider(db2, new Dictionary<string, object> { { "InvariantName", "IBM.Data.DB2" } }, new VSProviderObjectFactory()));
			GUI.Designers.SP.SPDesigner designer = new GUI.Designers.SP.SPDesigner();
			designer.DataViewHierarchy = new DataViewHierarchyAccessor(new DataExplorerConnectionManager(providers, new DataConnectionManager(new DataConnectionFactory(providers, null)))
				.AddConnection("SAMPLE", db2, Environment.GetEnvironmentVariable("DB2_CONNECTION_STRING") ?? "Server=127.0.0.1:50000;Database=SAMPLE;UID=db2inst1;PWD=db2inst1", false).Hierarchy);
			designer.ListOfDesignerViews.Add(new GUI.Designers.SP.SPMainView { ParentDesigner = designer });
			designer.ListOfDesignerViews.Add(new AuthorizationView { ParentDesigner = designer });
			designer.SetObject(new StoredProcedure { Parent = connection.DataConn });

			// As the Check Syntax button on the designer's toolbar calls it.
			typeof(GUI.Designers.SP.SPDesigner).GetMethod("SyntaxCheck_OnMenu2Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(designer, new object[] { null, EventArgs.Empty });

			Assert.Equal(VSDbCommandInstOption.Execute, designer.getDataConnectionFromHierarchy().VsConnInst.vsDbCommandInstOption);
		}
	}
}
