/*
 * Backs the designer page for an OLE DB table function. It hosts three widgets: function name, OLE
 * DB provider and options. FromObject and ToObject copy the name, schema, specific name and
 * comment between the OleDbFunction model object and the name widget. InitializeTheChildren takes
 * the connection from the function's parent DataConn and wires the widget events. It enables the
 * choose-existing-connection option only when the connection's host looks like the local machine.
 * Handlers keep connString in step with the user's choice, and a changed choice clears the table
 * held by the designer's second view.
 */
using System;

namespace IBM.Data.Tools.GUI.Designers.Oledb
{
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Net;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Xml;

	using IBM.Data.Tools.BravoZa;

	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	using IBM.Data.Tools.db2vcmui.gui;
	using IBM.Data.Tools.db2vcxml;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.GUI.Designers.OLEDB;
	
	[System.Reflection.Obfuscation(Feature="renaming",Exclude=true,ApplyToMembers=false)]	
	public class OLEDBFunctionView : IBMVSDesignerView
	{
		private System.ComponentModel.IContainer components;
		private IBM.Data.Tools.Widgets.FunctionNameWidget FunctionNameWidget1;
		string DEFAULT_TABLE_NAME = CNLS.loadString("DEFAULT_TABLE_NAME");
		public IBM.Data.Tools.GUI.Designers.OLEDB.OLEDBTableFunctionDesigner OLEDBTblFnDesigner;
		public IBM.Data.Tools.Widgets.OLEDBProviderWidget OLEDBProviderWidget1;
		public IBM.Data.Tools.Widgets.OLEDBOptionsWidget OLEDBOptionsWidget1;
		/// <summary>
		/// Latest connection string from whichever provider control the user changed last;
		/// prevConnString starts empty, so the first non-empty choice counts as a change.
		/// </summary>
		public string connString;
		public string prevConnString = "";


		/// <summary>
		/// InitializeComponent runs first so the widget fields exist before any handler that
		/// touches them can fire.
		/// </summary>
		public OLEDBFunctionView():base()
		{
			InitializeComponent();
			base.OnDeActivateHandler += 
				new IBMVSDesignerCore.ActivateDesignerEventHandler(  this.OLEDBFunctionView_OnDeActivateHandler );
			base.OnActivateHandler += 
				new IBMVSDesignerCore.ActivateDesignerEventHandler(  this.OLEDBFunctionView_OnActivateHandler );
		}


		/// <summary>
		/// Decides, from the host in the current connection string, whether an existing connection
		/// may be chosen, then initializes the widgets and subscribes to their events.
		/// </summary>
		protected override void InitializeTheChildren (IBMVSWidgetManager manager, string xPath)
		{
			IBM.Data.Tools.BravoZa.DataConn conn = null;
			IBM.Data.Tools.BravoZa.OleDbFunction foo = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.OleDbFunction;
			if (foo != null)
			{
				conn = foo.Parent as IBM.Data.Tools.BravoZa.DataConn;
				if (conn != null)
				{
					// Without a DataConn parent, vsConn keeps its earlier value, and the parse
					// below reads it in every case.
					OLEDBProviderWidget1.vsConn = conn.VsConnInst;
				}
			}

			string ipAddressToUseForPing = "";
			string machineName = "";
			string hostName = "";
			string [] connStringComponents = new string[4];
			int portNumIndex=0;
			// Only the fourth component is used here, read either as a bare host or as host:port.
			Utilities.ParseTheConnectionString(OLEDBProviderWidget1.vsConn.DbConnectionInst.ConnectionString, out connStringComponents[0], out connStringComponents[1], out connStringComponents[2], out connStringComponents[3]);
			IPAddress[] allIpsFromPingFromSystem =  Utilities.GetTheIPAddress(null, out ipAddressToUseForPing);
			// Reverse lookup of the address returned for ping gives the name that the host part is
			// compared with.
			machineName = Dns.GetHostEntry(ipAddressToUseForPing).HostName;		
			// For a component such as "dbhost:50000" the index is 6 and hostName becomes "dbhost";
			// with no colon, hostName stays empty and only the whole-component tests below can
			// match.
			portNumIndex = connStringComponents[3].IndexOf(":");
			if( portNumIndex > -1)
			{
				hostName = connStringComponents[3].Substring(0, portNumIndex);
			}
			// Local means the whole component equals the ping address or "localhost", or the host
			// part equals the machine name, the ping address or "localhost".
			if(connStringComponents[3].Equals(ipAddressToUseForPing) || connStringComponents[3].Equals("localhost")
				|| hostName.Equals(machineName) || hostName.Equals(ipAddressToUseForPing) || hostName.Equals("localhost"))
			{
				OLEDBProviderWidget1.rbtnSelOLEDBConn.Enabled = true;
				OLEDBProviderWidget1.lblChooseExistingConn.Enabled = true;
				OLEDBProviderWidget1.populateCombo();
			}
			else
			{
				// Runs only when a colon was found, and steps by two, so it checks indexes 0, 2, 4
				// and so on; with four addresses only 0 and 2 are tested. Every match repopulates
				// the combo again.
				for(int i = 0; i < allIpsFromPingFromSystem.Length && portNumIndex > -1; i++,i++)
				{
					if (hostName.Equals(allIpsFromPingFromSystem[i].ToString()))
					{
						OLEDBProviderWidget1.rbtnSelOLEDBConn.Enabled = true;
						OLEDBProviderWidget1.lblChooseExistingConn.Enabled = true;
						OLEDBProviderWidget1.populateCombo();
					}
				}
			}

			FunctionNameWidget1.Initialize(this, null);
			FunctionNameWidget1.ExpandInitially = true;
			FunctionNameWidget1.txtObjectName.TextChanged+=new EventHandler(this.txtObjectName_TextChanged);

			OLEDBProviderWidget1.Initialize(this, null);
			OLEDBProviderWidget1.ExpandInitially = true;

			OLEDBOptionsWidget1.Initialize(this, null);
			OLEDBOptionsWidget1.ExpandInitially = true;
			// These subscriptions keep connString and the Test button state in step with the
			// provider widget.
			OLEDBProviderWidget1.txtSpecOLEDBCS.TextChanged+=new EventHandler(this.txtSpecOLEDBCS_TextChanged);
			OLEDBProviderWidget1.btnTestOLEDBConn.Click+=new EventHandler(this.btnTestOLEDBConn_Click);
			OLEDBProviderWidget1.comboChooseExistingConn.SelectedIndexChanged+=new EventHandler(this.comboChooseExistingConn_SelectedIndexChanged);
			OLEDBProviderWidget1.rbtnSelOLEDBConn.Click+=new EventHandler(rbtnSelOLEDBConn_Clicked);
			OLEDBProviderWidget1.rbtnSpecOLEDBCS.Click+=new EventHandler(rbtnSpecOLEDBCS_Clicked);			
			
			ToolbarActivateImage = DB2DesignerGraphics.GetTableFunctionViewImage();
		}

		/// <summary>
		/// Sets the localized title and tooltip, then lets each widget localize itself.
		/// </summary>
		public override void NLSize()
		{
			DesignerTitle = CNLS.loadString("OLEDB_FN_VIEW");
			ToolbarActivateToolTip = CNLS.loadString("OLEDB_FN_VIEW");

			FunctionNameWidget1.NLSize();
			OLEDBProviderWidget1.NLSize();
			OLEDBOptionsWidget1.NLSize();
		}

		public override void Accesselize()
		{
			FunctionNameWidget1.Accesselize();
			OLEDBProviderWidget1.Accesselize();
			OLEDBOptionsWidget1.Accesselize();
		}

		/// <summary>
		/// Runs after the children exist: fills the schema combo from the parent connection and
		/// presets the specific name to the function's name.
		/// </summary>
		protected override void PostInitialize()
		{
			OLEDBTblFnDesigner = ParentDesigner as IBM.Data.Tools.GUI.Designers.OLEDB.OLEDBTableFunctionDesigner;

			if (OLEDBTblFnDesigner != null)
			{
				IBM.Data.Tools.BravoZa.OleDbFunction tblFn = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.OleDbFunction;
				if (tblFn != null)
				{
					IBM.Data.Tools.BravoZa.DataConn dataConn = tblFn.Parent as IBM.Data.Tools.BravoZa.DataConn;
					if (dataConn != null)
						FunctionNameWidget1.txtObjectSchema.PopulateTheSchemaComboBox(dataConn.VsConnInst);

					FunctionNameWidget1.ObjectSpecificName = tblFn.Name;
				}

			}
                        this.F1HelpKeyword = "vs.ibmdb.dsgnr.tablefunction";
		}

		public override void ToXML()
		{
			XmlDocument MasterModelDom = this.MasterModelDOM;
		}

		public override void FromXML()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FunctionNameWidget1 = new IBM.Data.Tools.Widgets.FunctionNameWidget();
			this.OLEDBProviderWidget1 = new IBM.Data.Tools.Widgets.OLEDBProviderWidget();
			this.OLEDBOptionsWidget1 = new IBM.Data.Tools.Widgets.OLEDBOptionsWidget();
			this.SuspendLayout();
			// 
			// FunctionNameWidget1
			// 
			this.FunctionNameWidget1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.FunctionNameWidget1.AutoScroll = true;
			this.FunctionNameWidget1.AutoSize = true;
			this.FunctionNameWidget1.CodeGenerator = null;
			this.FunctionNameWidget1.CollapseExpandButton = null;
			this.FunctionNameWidget1.DataConnectionXML = null;
			this.FunctionNameWidget1.ExpandInitially = true;
			this.FunctionNameWidget1.IncludeConnectionXML = true;
			this.FunctionNameWidget1.Location = new System.Drawing.Point(51, 3);
			this.FunctionNameWidget1.MasterModelDOM = null;
			this.FunctionNameWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.FunctionNameWidget1.ModelDOMXpath = null;
			this.FunctionNameWidget1.Name = "FunctionNameWidget1";
			this.FunctionNameWidget1.ObjectComment = "";
			this.FunctionNameWidget1.ObjectComment_Label = "";
			this.FunctionNameWidget1.ObjectName = "";
			this.FunctionNameWidget1.ObjectName_Label = "";
			this.FunctionNameWidget1.ObjectSchema = "";
			this.FunctionNameWidget1.ObjectSchema_Label = "";
			this.FunctionNameWidget1.ObjectSpecificName = "";
			this.FunctionNameWidget1.ObjectSpecificName_Label = "";
			this.FunctionNameWidget1.OriginalMasterModelDOM = null;
			this.FunctionNameWidget1.Sectionlize = true;
			this.FunctionNameWidget1.Size = new System.Drawing.Size(376, 90);
			this.FunctionNameWidget1.TabIndex = 0;
			this.FunctionNameWidget1.UIManager = null;
			this.FunctionNameWidget1.Value = null;
			this.FunctionNameWidget1.XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
			// 
			// OLEDBProviderWidget1
			// 
			this.OLEDBProviderWidget1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.OLEDBProviderWidget1.AutoSize = true;
			this.OLEDBProviderWidget1.CodeGenerator = null;
			this.OLEDBProviderWidget1.CollapseExpandButton = null;
			this.OLEDBProviderWidget1.DataConnectionXML = null;
			this.OLEDBProviderWidget1.ExpandInitially = false;
			this.OLEDBProviderWidget1.IncludeConnectionXML = true;
			this.OLEDBProviderWidget1.Location = new System.Drawing.Point(85, 126);
			this.OLEDBProviderWidget1.MasterModelDOM = null;
			this.OLEDBProviderWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.OLEDBProviderWidget1.ModelDOMXpath = null;
			this.OLEDBProviderWidget1.Name = "OLEDBProviderWidget1";
			this.OLEDBProviderWidget1.OriginalMasterModelDOM = null;
			this.OLEDBProviderWidget1.Sectionlize = true;
			this.OLEDBProviderWidget1.Size = new System.Drawing.Size(376, 246);
			this.OLEDBProviderWidget1.TabIndex = 1;
			this.OLEDBProviderWidget1.UIManager = null;
			this.OLEDBProviderWidget1.Value = null;
			this.OLEDBProviderWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			// 
			// OLEDBOptionsWidget1
			// 
			this.OLEDBOptionsWidget1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.OLEDBOptionsWidget1.AutoSize = true;
			this.OLEDBOptionsWidget1.CodeGenerator = null;
			this.OLEDBOptionsWidget1.CollapseExpandButton = null;
			this.OLEDBOptionsWidget1.DataConnectionXML = null;
			this.OLEDBOptionsWidget1.ExpandInitially = false;
			this.OLEDBOptionsWidget1.IncludeConnectionXML = true;
			this.OLEDBOptionsWidget1.Location = new System.Drawing.Point(92, 373);
			this.OLEDBOptionsWidget1.MasterModelDOM = null;
			this.OLEDBOptionsWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.OLEDBOptionsWidget1.ModelDOMXpath = null;
			this.OLEDBOptionsWidget1.Name = "OLEDBOptionsWidget1";
			this.OLEDBOptionsWidget1.OriginalMasterModelDOM = null;
			this.OLEDBOptionsWidget1.Sectionlize = true;
			this.OLEDBOptionsWidget1.Size = new System.Drawing.Size(376, 258);
			this.OLEDBOptionsWidget1.TabIndex = 2;
			this.OLEDBOptionsWidget1.UIManager = null;
			this.OLEDBOptionsWidget1.Value = null;
			this.OLEDBOptionsWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			// 
			// OLEDBFunctionView
			// 
			this.Controls.Add(this.FunctionNameWidget1);
			this.Controls.Add(this.OLEDBProviderWidget1);
			this.Controls.Add(this.OLEDBOptionsWidget1);
			this.Name = "OLEDBFunctionView";
			this.Size = new System.Drawing.Size(457, 522);
			this.Load += new System.EventHandler(this.OLEDBFunctionView_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void OLEDBFunctionView_Load(object sender, System.EventArgs e)
		{
		}

		private void newFunctionNameWidget1_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Copies model values into the name widget. Exceptions are written to the trace instead of
		/// being thrown.
		/// </summary>
		public override void FromObject(Core obj)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);
				OleDbFunction tblFn = obj as OleDbFunction;
				if (tblFn == null)
					return;

				object[] data = ParentDesigner.UserData;

				if (data != null)
				{
					// this will be set only the first time thru
					if ((tblFn.Name == null) || (tblFn.Name.Trim().Length == 0))
					{
						// Only when the name is empty does the designer's first user-data entry
						// become the name. An empty array or a non-string entry throws here; the
						// catch logs it and the widget fields stay unset.
						tblFn.Name = (string)data[0];
					}
				}
				
				obj.Name = tblFn.Name;
				FunctionNameWidget1.ObjectName = tblFn.Name;
				FunctionNameWidget1.ObjectSchema = tblFn.SchemaName;
				FunctionNameWidget1.ObjectSpecificName = tblFn.m_specificName;
				FunctionNameWidget1.ObjectComment = tblFn.Comment;

			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceError, ex.Message);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);
		}

		/// <summary>
		/// Makes the object name read-only, leaving the other name-widget fields editable.
		/// </summary>
		private void restrictUIForAlter()
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);
				FunctionNameWidget1.EnableField(IBM.Data.Tools.Widgets.FunctionNameWidget.OBJECT_FIELDS.OBJECT_NAME, false);
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceError, ex.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);
		}

		/// <summary>
		/// Reverse of FromObject; it also marks the function as OLE DB.
		/// </summary>
		public override void ToObject(Core obj)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);
				OleDbFunction tblFn = obj as OleDbFunction;
				if (tblFn == null)
					return;

				tblFn.Name = FunctionNameWidget1.ObjectName;
				tblFn.SchemaName = FunctionNameWidget1.ObjectSchema;
				tblFn.Comment = FunctionNameWidget1.ObjectComment;

				tblFn.m_specificName = FunctionNameWidget1.ObjectSpecificName;
				tblFn.bIsOleDb = true;
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceError, ex.Message);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);
		}


		private bool OLEDBFunctionView_OnActivateHandler(Object sender, 
			IBMVSDesignerActivateEventArgs args )
		{
			FunctionNameWidget1.txtObjectName.Focus();
			return true;
		}

		private bool OLEDBFunctionView_OnDeActivateHandler(Object sender, 
			IBMVSDesignerActivateEventArgs args )
		{
			return true;
		}


		/// <summary>
		/// Returns false after a message when the object name fails the string check. An exception
		/// is only logged and still yields true.
		/// </summary>
		private bool ValidateData()
		{
			try
			{
				if (!StringUtil.bIsStringValid(FunctionNameWidget1.ObjectName))
				{
					MessageBox.Show(CNLS.loadString("TABCOLS_NO_TABLE_NAME"));
					return false;
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceError, ex.Message);
			}
			return true;
		}


		private void OLEDBFunctionView_OnCloseHandler(Object sender, IBMVSDesignerActivateEventArgs args)
		{
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceError, "test");
		}

		/// <summary>
		/// Builds a new ListBox of schema names in the key order of the schema widget's sorted
		/// list.
		/// </summary>
		public System.Windows.Forms.ListBox SchemaList()
		{

			ListBox ls = new ListBox();
			SortedList sList = FunctionNameWidget1.txtObjectSchema.ListOfSchemaObjects;
			for (Int32 i = 0; i<sList.Count; i++)
			{
				SchemaObject tTable = sList.GetByIndex(i) as SchemaObject;
				ls.Items.Add(tTable.Name);
			}
			return ls;
		}
		public ArrayList getTablesInOLEDBProvider()
		{
			return OLEDBProviderWidget1.GetTblsInConn();
		}

		/// <summary>
		/// Expects the data view at index 1 of the parent's view list, and returns null when there
		/// are fewer views or that slot holds another type.
		/// </summary>
		public OLEDBDataView getDataView()
		{

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);

				if (ParentDesigner != null && ParentDesigner.ListOfDesignerViews.Count > 1)
				{
					OLEDBDataView expNxtView = ParentDesigner.ListOfDesignerViews[1] as OLEDBDataView;
					if (expNxtView != null)
						return expNxtView;
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceError, ex.Message);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB_DESIGNER).TraceInfo);
			return null;
		}

		/// <summary>
		/// The Test button is enabled only while a connection string is typed.
		/// </summary>
		private void txtSpecOLEDBCS_TextChanged(object sender, EventArgs e)
		{
			if(OLEDBProviderWidget1.txtSpecOLEDBCS.Text.Length > 0)
				OLEDBProviderWidget1.btnTestOLEDBConn.Enabled = true;
			else
				OLEDBProviderWidget1.btnTestOLEDBConn.Enabled = false;

			connString = OLEDBProviderWidget1.txtSpecOLEDBCS.Text;
		}

		private void comboChooseExistingConn_SelectedIndexChanged(object sender, EventArgs e)
		{
			connString = OLEDBProviderWidget1.comboChooseExistingConn.Text;
		}

		/// <summary>
		/// If the selected string differs from the previous one, the data view's table is dropped
		/// because it belonged to the other connection. For example, previous "" and selection
		/// "DSN1" clear the table and store "DSN1". If either string is null, nothing is compared
		/// or stored.
		/// </summary>
		private void rbtnSelOLEDBConn_Clicked(object sender, EventArgs e)
		{
			connString = OLEDBProviderWidget1.comboChooseExistingConn.Text;
			if (prevConnString != null && connString != null)
			{
				if (!prevConnString.Equals(connString))
				{
					this.getDataView().table = null;
				}
				prevConnString = connString;
			}
		}

		/// <summary>
		/// Same rule as the existing-connection handler, applied to the typed connection string.
		/// </summary>
		private void rbtnSpecOLEDBCS_Clicked(object sender, EventArgs e)
		{
			connString = OLEDBProviderWidget1.txtSpecOLEDBCS.Text;
			if (prevConnString != null && connString != null)
			{
				if (!prevConnString.Equals(connString))
				{
					this.getDataView().table = null;
				}
				prevConnString = connString;
			}
		}



		/// <summary>
		/// Asks the server to try the OLE DB connection by running VALUES OLEDBTESTCONNECT on the
		/// widget's connection string.
		/// </summary>
		private void btnTestOLEDBConn_Click(object sender, EventArgs e)
		{
			int result=0;
			VSCommand cmd;

			if(OLEDBProviderWidget1.vsConn == null)
			{
				MessageBox.Show(this, CNLS.loadString("OLEDBPROVIDER_WGT_CONN_NULL"), CNLS.loadString("DB2_GENERAL_ERROR"));
				return;
			}
	
			string cmdString = "VALUES OLEDBTESTCONNECT(" + OLEDBProviderWidget1.GetConnString() + ")";

			try
			{
				cmd = OLEDBProviderWidget1.vsConn.CreateCommand(cmdString, CommandType.Text);
				DataSet results =cmd.GetDataSetBasic(true);
				
				// The first cell of the first row is read as a base-10 integer. Only 1 is reported
				// as success; any other number gets the wrong-file-path message.
				result = Convert.ToInt32(results.Tables[0].Rows[0][0].ToString(), 10);
				
				if(result == 1)
					MessageBox.Show(this, CNLS.loadString("TestConnectionSucceeded"), CNLS.loadString("OLEDB_FN_CONN_SUCCESS"));
				else
					MessageBox.Show(this, CNLS.loadString("OLEDBPROVIDER_WGT_CONN_WRONGFILEPATH"), CNLS.loadString("DB2_GENERAL_ERROR"));
			}
			catch(VSCommandException )
			{
				MessageBox.Show(this, CNLS.loadString("OLEDBPROVIDER_WGT_CONN_WRONGFILEPATH"), CNLS.loadString("DB2_GENERAL_ERROR"));
			}
		}

		/// <summary>
		/// Keeps the input object's name in step with the name box as the user types.
		/// </summary>
		private void txtObjectName_TextChanged(object sender, EventArgs e)
		{
			this.ParentDesigner.InputObject.Name = FunctionNameWidget1.ObjectName;
		}

	}
}
