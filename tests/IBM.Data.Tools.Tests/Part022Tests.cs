// The designers. Their toolbars and views take their images from one palette,
// DB2DesignerGraphics, whose image list comes from the assembly's resources. The web service
// viewer lists a data adapter's statements as operations named after the adapter.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part022Tests
	{
		// The messages are read from msg two folders above the add-in's folder, which the test
		// runner's shadow copy would hide: the folder the add-in was built to is given instead.
		static Part022Tests()
		{
			string toolsFolder = Path.GetDirectoryName(new Uri(typeof(CNLS).Assembly.CodeBase).LocalPath);
			CNLS.SetLocaleFileLocation(Path.GetDirectoryName(Path.GetDirectoryName(toolsFolder)));
		}

		[Fact]
		public void TheDesignersPaletteHoldsAnImageForEveryToolbarItemAndView()
		{
			DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();

			Assert.Equal(25, DB2DesignerGraphics.m_designerGraphicSingleton.graphicsImageList.Images.Count);
			Image first = DB2DesignerGraphics.GetKeysViewImage();
			Image last = DB2DesignerGraphics.GetWebSvceInfoViewImage();
			Assert.Equal(new Size(16, 16), first.Size);
			Assert.Equal(new Size(16, 16), last.Size);
		}
	
		[Fact]
		public void TheWebServiceViewerNamesOneOperationPerStatementOfTheAdapter()
		{
			LandaNex.WebServiceViewer viewer = new LandaNex.WebServiceViewer();

			viewer.internalInitialization("<DATA_ADAPTER><DA_NAME>Orders</DA_NAME></DATA_ADAPTER>", "ordersAdapter", "SAMPLE");
			Assert.Equal(new[] { "Orders_Select", "Orders_Insert", "Orders_Update", "Orders_Delete" }, Operations(viewer));

			viewer.internalInitialization("<DA_UPDATE_STMNT>UPDATE ORDERS SET QTY = ?</DA_UPDATE_STMNT>", "ordersAdapter", "SAMPLE");
			Assert.Equal(new[] { "ordersAdapter_Update" }, Operations(viewer));
		}

		// The OLE DB table function designer hands its source's connection string to the server's
		// OLE DB functions as an SQL string literal; with none, the data view names no source.
		[Fact]
		public void TheOLEDBFunctionViewQuotesTheConnectionStringAsALiteralAndHasNoneWhenBlank()
		{
			IBM.Data.Tools.GUI.Designers.Oledb.OLEDBFunctionView view = new IBM.Data.Tools.GUI.Designers.Oledb.OLEDBFunctionView();

			view.OLEDBProviderWidget1.txtSpecOLEDBCS.Text = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\O'Brien.mdb";
			Assert.Equal("'Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\O''Brien.mdb'", view.OLEDBProviderWidget1.GetConnString());

			view.OLEDBProviderWidget1.txtSpecOLEDBCS.Text = "  ";
			Assert.Null(view.OLEDBProviderWidget1.GetConnString());
		}

		// The function designer shows a z/OS or Informix body from its first comment on, and turns
		// a table function's return columns into the types Informix's RETURNING clause lists.
		[Fact]
		public void TheFunctionViewCutsTheBodyAtItsCommentAndKeepsOnlyTheReturnedTypes()
		{
			IBM.Data.Tools.GUI.Designers.Function.FunctionMainView view = new IBM.Data.Tools.GUI.Designers.Function.FunctionMainView();

			Assert.Equal("-- body\nRETURN 1", view.getSqlBody("CREATE FUNCTION F() -- body\nRETURN 1"));
			Assert.Equal("RETURN 1 -- one", view.getSqlBody("RETURN 1 -- one"));
			Assert.Equal(" INTEGER, CHAR(5)", view.getParsedRtnClause("C1 INTEGER, C2 CHAR(5)"));
		}

		// A designer given its object (when it opens, and again after a save) shows it in each of
		// its views: the view, function and procedure designers' main views fill their widgets
		// from it (FromObject).
		[Fact]
		public void ADesignerGivenItsObjectHandsItToEachOfItsViews()
		{
			IBMVSDesigner designer = new IBMVSDesigner();
			ShowingView view = new ShowingView();
			designer.ListOfDesignerViews.Add(view);
			IBM.Data.Tools.BravoZa.View viewObject = new IBM.Data.Tools.BravoZa.View();

			designer.SetObject(viewObject);

			Assert.Same(viewObject, view.Shown);
		}

		private sealed class ShowingView : IBMVSDesignerView
		{
			public IBM.Data.Tools.BravoZa.Core Shown;

			public override void FromObject(IBM.Data.Tools.BravoZa.Core obj)
			{
				Shown = obj;
			}
		}

		private static string[] Operations(Control viewer)
		{
			DataGrid grid = viewer.Controls.OfType<DataGrid>().Single();
			DataTable operations = (DataTable)grid.DataSource;
			return operations.Rows.Cast<DataRow>().Select(r => r[1].ToString()).ToArray();
		}
	}
}
