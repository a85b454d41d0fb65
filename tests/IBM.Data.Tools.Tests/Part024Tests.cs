// The data adapter manager the Data Adapter wizard hands its adapters to; the commands
// bound to an adapter are disposed with it. A routine's parameter as the run dialog writes it back.
// The C# code bridge the wizard's code generation writes through: a connection's declaration,
// creation and connection string as C#.
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Xml;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part024Tests
	{
		[Fact]
		public void DisposingAManagedAdapterDisposesItsCommandsAndForgetsIt()
		{
			DB2Command select = new DB2Command("SELECT 1 FROM SYSIBM.SYSDUMMY1");
			DB2Command insert = new DB2Command("INSERT INTO T VALUES (1)");
			DB2DataAdapter da = new DB2DataAdapter(select);
			da.InsertCommand = insert;
			int disposed = 0;
			select.Disposed += delegate { disposed++; };
			insert.Disposed += delegate { disposed++; };

			IBMDB2DataAdapterManager.Manage(da);
			Assert.NotNull(IBMDB2DataAdapterManager.GetTheDAResourceManager(da));
			da.Dispose();

			Assert.Equal(2, disposed);
			Assert.Null(IBMDB2DataAdapterManager.GetTheDAResourceManager(da));
		}

		[Fact]
		public void ACommandSwappedInAndRegisteredIsTheOneDisposed()
		{
			DB2Command first = new DB2Command("SELECT 1 FROM SYSIBM.SYSDUMMY1");
			DB2Command second = new DB2Command("SELECT 2 FROM SYSIBM.SYSDUMMY1");
			DB2DataAdapter da = new DB2DataAdapter(first);
			bool firstDisposed = false, secondDisposed = false;
			first.Disposed += delegate { firstDisposed = true; };
			second.Disposed += delegate { secondDisposed = true; };

			IBMDB2DataAdapterManager.CommandManager(da);
			da.SelectCommand = second;
			IBMDB2DataAdapterManager.CommandManager(da);
			da.Dispose();

			Assert.False(firstDisposed);
			Assert.True(secondDisposed);
		}

		[Fact]
		public void AParameterTheValueDialogWritesBackKeepsItsModeAndNulls()
		{
			// As the run dialog reads a routine's parameter from the catalog and writes it back.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<COLUMN><PARMNAME>P1</PARMNAME><TYPENAME>INTEGER</TYPENAME><NULLS>N</NULLS><PARM_MODE>INOUT</PARM_MODE></COLUMN>");

			string xml = new IBMDB2Param(doc.DocumentElement).ToXML();

			Assert.Contains("<NULLS>N</NULLS>", xml);
			Assert.Contains("<PARM_MODE>INOUT</PARM_MODE>", xml);
		}

		[Fact]
		public void TheCSharpBridgeWritesTheConnectionTheWizardDescribes()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<DB2_OBJECT><DATACONNECTION DBCONNNAME=\"SAMPLE\" DBCONNSTRING=\"Database=SAMPLE;UID=u\" /></DB2_OBJECT>");
			IBMDB2CodeGenConnection connection = new IBMDB2CodeGenConnection();
			connection.LiveObjectCreation = false;
			connection.CodeWriteOut = true;

			connection.DoGenerateCode(new IBMVSCSharpBridge(null, null, null, null), doc.DocumentElement);

			string code = connection.GeneratedCode;
			Assert.Contains("private IBM.Data.DB2.DB2Connection db2Connection0;", code);
			Assert.Contains("this.db2Connection0 = new IBM.Data.DB2.DB2Connection();", code);
			Assert.Contains("this.db2Connection0.ConnectionString = \"Database=SAMPLE;UID=u\";", code);
		}
	}
}
