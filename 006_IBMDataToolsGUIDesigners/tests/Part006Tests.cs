// Part 006: the designer framework's model (a manager's XML document, a nested section joining it,
// values read and written by paths under a widget's node), its code generation (the separator
// option line, drop, body and grant in order) and the create database dialog.
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.GUI.Designers;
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
		public void AManagerModelsItsStateUnderItsRootTagTypedByItsId()
		{
			IBMVSWidgetManager manager = Manager("TABLE", "TABLE_DESIGNER");

			XmlElement root = manager.MasterModelDOM.DocumentElement;
			Assert.Equal("TABLE", root.Name);
			Assert.Equal("TABLE_DESIGNER", root.GetAttribute("TYPE"));
			Assert.Equal("TABLE", manager.ModelDOMXpath);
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

		[Fact]
		public void TheScriptHasTheSeparatorOptionThenTheBody()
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
		}

		[Fact]
		public void DropAndGrantAreWrittenBeforeAndAfterTheBodyWhenAskedFor()
		{
			IBMVSWidgetManager manager = Manager("TABLE", "TABLE_DESIGNER");
			manager.SetXmlNodeValueRelative("NAME", "STAFF");
			TableScript script = new TableScript { GenerateDropStatement = true, GenerateGrantStatement = true };
			manager.CodeGenerator = script;

			string code = manager.GenerateCode();

			int drop = code.IndexOf("DROP TABLE STAFF");
			int create = code.IndexOf("CREATE TABLE STAFF");
			int grant = code.IndexOf("GRANT SELECT ON STAFF TO PUBLIC");
			Assert.True(drop > 0 && drop < create && create < grant, code);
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
	}
}
