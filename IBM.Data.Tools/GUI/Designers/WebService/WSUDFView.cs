/*
 * Binds a web service function's definition to two widgets: one for its name, schema, specific
 * name and comment, and one for the WSDL, its operations and a parameter grid.
 * InitializeTheChildren sets up the widgets and wires their events, and PostInitialize fills the
 * schema list from the function's connection. Clicking to get operations has the connection's web
 * service consumer read the WSDL and list its operations. Selecting an operation makes the
 * consumer load that operation's parameter info and shows it in the grid. ToObject later copies
 * that same consumer state into the function, so the parameters saved are those of the operation
 * loaded last.
 */
namespace IBM.Data.Tools.GUI.Designers.WebService
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Windows.Forms;

	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.WebService.Common;
	using IBM.Data.Tools.Widgets;

	/// <summary>
	/// The web service function designer's view (named by WSUDFDesigner), built as the OLE DB
	/// function designer's OLEDBFunctionView: the function's name, schema, specific name and
	/// comment, and the web service it calls: the WSDL file or URL, one of its operations and that
	/// operation's parameters, read by the connection's web service consumer. ToObject fills the
	/// WebServiceFunction the provider scripts from.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	public class WSUDFView : IBMVSDesignerView
	{
		private System.ComponentModel.IContainer components = null;
		private FunctionNameWidget FunctionNameWidget1;
		private WSDLWidget wsdlWidget1;

		public WSUDFView() : base()
		{
			InitializeComponent();
			// On activation the name box takes focus and the handler reports true.
			base.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.WSUDFView_OnActivateHandler);
		}

		private void InitializeComponent()
		{
			this.FunctionNameWidget1 = new FunctionNameWidget();
			this.wsdlWidget1 = new WSDLWidget();
			this.SuspendLayout();
			//
			// FunctionNameWidget1
			//
			this.FunctionNameWidget1.Location = new System.Drawing.Point(3, 3);
			this.FunctionNameWidget1.Name = "FunctionNameWidget1";
			this.FunctionNameWidget1.Sectionlize = true;
			this.FunctionNameWidget1.Size = new System.Drawing.Size(484, 180);
			this.FunctionNameWidget1.TabIndex = 0;
			//
			// wsdlWidget1
			//
			this.wsdlWidget1.Location = new System.Drawing.Point(3, 190);
			this.wsdlWidget1.Name = "wsdlWidget1";
			this.wsdlWidget1.Sectionlize = true;
			this.wsdlWidget1.Size = new System.Drawing.Size(484, 324);
			this.wsdlWidget1.TabIndex = 1;
			//
			// WSUDFView
			//
			this.Controls.Add(this.FunctionNameWidget1);
			this.Controls.Add(this.wsdlWidget1);
			this.Name = "WSUDFView";
			this.Size = new System.Drawing.Size(494, 520);
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid columns must stay in the order name, database type, WSDL type, because
		/// operation_SelectedIndexChanged adds each row as an array in that order.
		/// </summary>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			FunctionNameWidget1.Initialize(this, null);
			FunctionNameWidget1.ExpandInitially = true;
			// Each edit to the name box is copied at once to the designer's input object (see
			// txtObjectName_TextChanged).
			FunctionNameWidget1.txtObjectName.TextChanged += new EventHandler(this.txtObjectName_TextChanged);

			wsdlWidget1.Initialize(this, null);
			wsdlWidget1.ExpandInitially = true;
			DataTable paramGrid = new DataTable();
			paramGrid.Columns.Add(CNLS.loadString("COL_SEL_WGT_NAME"), typeof(string));
			paramGrid.Columns.Add(CNLS.loadString("COL_SEL_WGT_DATATYPE"), typeof(string));
			paramGrid.Columns.Add("WSDL", typeof(string));
			wsdlWidget1.SetGridColumnsDefinition(paramGrid);
			wsdlWidget1.GetOperationsBtnClickHandler += new WSDLWidget.GetOpBtnClickEventHandler(this.getOperations_Click);
			wsdlWidget1.OnWSDLOpSelChangedHandler += new WSDLWidget.WSDLOpSelChangedEventHandler(this.operation_SelectedIndexChanged);

			ToolbarActivateImage = DB2DesignerGraphics.GetWebServiceFunctionViewImage();
		}

		public override void NLSize()
		{
			DesignerTitle = CNLS.loadString("WS_FN_VIEW");
			ToolbarActivateToolTip = CNLS.loadString("WS_FN_VIEW");
			FunctionNameWidget1.NLSize();
			wsdlWidget1.TitleCaption = CNLS.loadString("WSDL_WGT_SECTION_TITLE");
		}

		public override void Accesselize()
		{
			FunctionNameWidget1.Accesselize();
			wsdlWidget1.Accesselize();
		}

		protected override void PostInitialize()
		{
			// If the input is not a WebServiceFunction or its parent is not a DataConn, the schema
			// combo box is left unfilled.
			WebServiceFunction wsFn = ParentDesigner.InputObject as WebServiceFunction;
			if (wsFn != null)
			{
				DataConn dataConn = wsFn.Parent as DataConn;
				if (dataConn != null)
					FunctionNameWidget1.txtObjectSchema.PopulateTheSchemaComboBox(dataConn.VsConnInst);
			}
			this.F1HelpKeyword = "vs.ibmdb.dsgnr.wsfunction";
		}

		/// <summary>
		/// The web service consumer of the function's connection.
		/// </summary>
		private IBMWebServiceConsumer consumer()
		{
			// Returns null when there is no function, its parent is not a DataConn, or the
			// connection has no instance. The handlers then do nothing, and ToObject writes empty
			// parameter collections.
			WebServiceFunction wsFn = ParentDesigner.InputObject as WebServiceFunction;
			DataConn dataConn = wsFn == null ? null : wsFn.Parent as DataConn;
			if (dataConn == null || dataConn.VsConnInst == null)
				return null;
			return dataConn.VsConnInst.IBMWebServiceConsumer;
		}

		/// <summary>
		/// Reads the WSDL and lists its operations.
		/// </summary>
		private void getOperations_Click(object sender, EventArgs e)
		{
			IBMWebServiceConsumer wsConsumer = consumer();
			string wsdl = wsdlWidget1.wsdlURLTxtBox.Text.Trim();
			// A blank WSDL text, after trimming, or a missing consumer ends the click without a
			// message.
			if (wsConsumer == null || wsdl.Length == 0)
				return;
			// Any operation list from an earlier read is cleared before the new WSDL is read.
			wsConsumer.Operations = null;
			wsConsumer.Initialize(wsdl);
			List<string> operations = null;
			// If reading the operations throws, the message goes to the output window and
			// operations stays null, so the error box below is shown.
			try
			{
				operations = wsConsumer.Operations;
			}
			catch (Exception ex)
			{
				IBMVSDesigner.WriteOutput(ex.Message);
			}
			// A null or empty list shows an error and leaves the operations combo box as it was.
			if (operations == null || operations.Count == 0)
			{
				MessageBox.Show(this, CNLS.loadString("wsFuncSaveProblem1"), CNLS.loadString("DB2_GENERAL_ERROR"));
				return;
			}
			foreach (string operation in operations)
				wsdlWidget1.wsdlOpeartionsComboBox.Items.Add(operation);
			wsdlWidget1.wsdlOpeartionsComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Shows the selected operation's parameters with their database and WSDL types.
		/// </summary>
		private void operation_SelectedIndexChanged(object sender, EventArgs e)
		{
			IBMWebServiceConsumer wsConsumer = consumer();
			string operation = wsdlWidget1.wsdlOpeartionsComboBox.Text;
			if (wsConsumer == null || operation.Length == 0)
				return;
			// This loads the operation's parameter names and type maps into the consumer, and
			// ToObject reads them from there.
			wsConsumer.InitializeParamInfo(operation);
			DataTable grid = wsdlWidget1.paramGridDT;
			grid.Rows.Clear();
			if (wsConsumer.ParamNames != null)
			{
				foreach (string name in wsConsumer.ParamNames)
				{
					// A missing map or key leaves the value null, so that cell of the row is
					// empty.
					string dbType = null;
					string wsdlType = null;
					if (wsConsumer.ParamNameDbTypeList != null)
						wsConsumer.ParamNameDbTypeList.TryGetValue(name, out dbType);
					if (wsConsumer.ParamNameWsdlTypeList != null)
						wsConsumer.ParamNameWsdlTypeList.TryGetValue(name, out wsdlType);
					grid.Rows.Add(new object[] { name, dbType, wsdlType });
				}
			}
			wsdlWidget1.gridControlWidget1.DataSource = grid;
		}

		public override void FromObject(Core obj)
		{
			WebServiceFunction wsFn = obj as WebServiceFunction;
			if (wsFn == null)
				return;
			object[] data = ParentDesigner.UserData;
			// The designer's first user-data item becomes the name only when the function's name
			// is null or blank. For example, Name "  " with UserData[0] "F1" shows "F1".
			if (data != null && data.Length > 0 && (wsFn.Name == null || wsFn.Name.Trim().Length == 0))
				wsFn.Name = (string)data[0];
			FunctionNameWidget1.ObjectName = wsFn.Name;
			FunctionNameWidget1.ObjectSchema = wsFn.SchemaName;
			FunctionNameWidget1.ObjectSpecificName = wsFn.m_specificName;
			FunctionNameWidget1.ObjectComment = wsFn.Comment;
			// Only the WSDL text is restored, and the operations combo box stays empty until
			// operations are fetched again.
			if (wsFn.WsdlName != null)
				wsdlWidget1.wsdlURLTxtBox.Text = wsFn.WsdlName;
		}

		/// <summary>
		/// The name fields, the WSDL and the selected operation with its parameters go into the
		/// function.
		/// </summary>
		public override void ToObject(Core obj)
		{
			WebServiceFunction wsFn = obj as WebServiceFunction;
			if (wsFn == null)
				return;
			wsFn.Name = FunctionNameWidget1.ObjectName;
			wsFn.SchemaName = FunctionNameWidget1.ObjectSchema;
			wsFn.Comment = FunctionNameWidget1.ObjectComment;
			wsFn.m_specificName = FunctionNameWidget1.ObjectSpecificName;
			// The WSDL is stored trimmed, as getOperations_Click reads it.
			wsFn.WsdlName = wsdlWidget1.wsdlURLTxtBox.Text.Trim();
			wsFn.OperationName = wsdlWidget1.wsdlOpeartionsComboBox.Text;
			IBMWebServiceConsumer wsConsumer = consumer();
			// Parameter info is taken only when a consumer with parameter names exists and an
			// operation is chosen. Otherwise the function gets new, empty collections instead of
			// keeping older ones.
			if (wsConsumer != null && wsConsumer.ParamNames != null && wsFn.OperationName.Length != 0)
			{
				// The names are copied into a new list, while the three maps are assigned from the
				// consumer as they are.
				wsFn.ParamNames = new List<string>(wsConsumer.ParamNames);
				wsFn.ParamNameDbTypeList = wsConsumer.ParamNameDbTypeList;
				wsFn.ParamNameWsdlTypeList = wsConsumer.ParamNameWsdlTypeList;
				wsFn.ParamNameWsdlModeList = wsConsumer.ParamNameWsdlModeList;
			}
			else
			{
				wsFn.ParamNames = new List<string>();
				wsFn.ParamNameDbTypeList = new Dictionary<string, string>();
				wsFn.ParamNameWsdlTypeList = new Dictionary<string, string>();
				wsFn.ParamNameWsdlModeList = new Dictionary<string, string>();
			}
		}

		private bool WSUDFView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{
			FunctionNameWidget1.txtObjectName.Focus();
			return true;
		}

		private void txtObjectName_TextChanged(object sender, EventArgs e)
		{
			this.ParentDesigner.InputObject.Name = FunctionNameWidget1.ObjectName;
		}
	}
}
