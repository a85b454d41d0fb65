/*
 * Shows a data-adapter or single-statement XML description as a grid of web service operations,
 * with fields for the service description, WSDL location and deployment credentials.
 * internalInitialization stores the connection name and XML, then populateWebServicesGrid runs
 * parseDANode, createDataSet (which also sets default DADX and WSDL names) and bindDataSet. The
 * optional fixExistingNode step copies descriptions from an existing DADX into the table before
 * binding. buttonOK_Click reads the fields and the grid rows back into the shared WebServiceUI
 * object and raises processDesignerEvent. buttonCancel_Click raises cancelDesignerEvent instead.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;
using IBM.Data.DB2;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;
using CNLS = IBM.Data.Tools.Utilities.Common.CNLS;

namespace LandaNex
{
	/// <summary>
	/// Summary description for WebServiceViewer.
	/// </summary>
	[GuidAttribute("4AB32994-7FD6-4302-9F74-FF33C90DD1F9")]
	public class WebServiceViewer : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.DataGrid WebServiceDataGrid;
		private System.Windows.Forms.Button buttonWSDLFileLocation;
		private System.Windows.Forms.Label labelWSDLFileLocation;
		private System.Windows.Forms.TextBox textWSDLFileLocation;
		private System.Windows.Forms.CheckBox checkBoxOpenTestClient;
		private System.Windows.Forms.TextBox textWebServiceDesc;
		private System.Windows.Forms.Label labelWebServiceDesc;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        		#region Events
		/// <summary>
		/// Handles the dadx2xml and all downstream code generation.  Single invocation.
		/// </summary>
		public event ProcessDesignerEventHandler processDesignerEvent;
      
		/// <summary>
		/// Handles the case where the user cancels the wizard.  Single Invocation.
		/// </summary>
		public event CancelDesignerEventHandler cancelDesignerEvent;

		// Listeners should be constructed by the user to determine who will receive events.  
		#region Listeners
		/// <summary>
		/// Adds the listener to the process event
		/// </summary>
		/// <param name="listener"></param>
		public void AddListener(ProcessDesignerListenerBase listener)
		{
			if (listener != null)
			{
				// Removing later works because delegate equality compares target and method, so a
				// new delegate for the same listener method cancels this one.
				processDesignerEvent += new ProcessDesignerEventHandler(listener.ProcessDesigner);
			}
		}
		/// <summary>
		/// removes the listener from the process event
		/// </summary>
		/// <param name="listener"></param>
		public void RemoveListener(ProcessDesignerListenerBase listener)
		{
			if (listener != null)
			{
				// A fresh delegate built from the same listener and method removes the one added
				// earlier; if it was never added, nothing changes.
				processDesignerEvent -= new ProcessDesignerEventHandler(listener.ProcessDesigner);
			}
		}
		/// <summary>
		/// Adds the listener to the Cancel event
		/// </summary>
		/// <param name="listener"></param>
		public void AddListener(CancelDesignerListenerBase listener)
		{
			if (listener != null)
			{
				cancelDesignerEvent += new CancelDesignerEventHandler(listener.CancelDesigner);
			}
		}
		/// <summary>
		/// Removes the listener from the Cancel event
		/// </summary>
		/// <param name="listener"></param>
		public void RemoveListener(CancelDesignerListenerBase listener)
		{
			if (listener != null)
			{
				cancelDesignerEvent -= new CancelDesignerEventHandler(listener.CancelDesigner);
			}
		}

		#endregion //Listeners

		#region Delegates
		public delegate void ProcessDesignerEventHandler(object sender, ProcessDesignerEventArgs eventData);
		public delegate void CancelDesignerEventHandler(object sender, EventArgs eventData);

		#endregion //Delegates
		#endregion //Events

		/// <summary>
		/// Stores the DADX editor contents.
		/// </summary>
		public string DaXml;
		/// <summary>
		/// The single instance handed out by getData; each OK overwrites its fields rather than
		/// creating a new object.
		/// </summary>
		WebServiceUI wsui = new WebServiceUI();
		private System.Windows.Forms.TextBox userid;
		private System.Windows.Forms.TextBox password;
		private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelGrid;
		/// <summary>
		/// Set in internalInitialization and only copied into wsui when OK is pressed.
		/// </summary>
		private string connName;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Holds the default DADX name from setDefaultFileNames; no control edits it, so OK sends
		/// that default unchanged.
		/// </summary>
		private string dadxFileName;

		public WebServiceUI getData(){
			return wsui;
		}

		#region Initialize

		public WebServiceViewer()
		{
			// Must run before initializeNLSStrings, which sets text on the controls created here.
			InitializeComponent();
			initializeNLSStrings();

			// Applied after the localized texts are loaded, so the font covers every control
			// already in place.
			IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForControl( this );

		}
		
		#region Cleanup

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion // Cleanup
		#region Misc Internal

         /// <summary>
         /// Expected before the control is used: it fills the grid and sets the connection name
         /// that buttonOK_Click later copies.
         /// </summary>
         public void internalInitialization(string daXml, string daName, string connName)
		{
			this.AccessibleName = CNLS.loadString("DB2_webservice_title");
			DaXml = daXml;
			this.connName = connName;
			populateWebServicesGrid(daXml, daName);

		}
		#endregion //Misc Internal
 
		#endregion //Initialize
		#region MISC OnClick Buttons

		//Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.WebServiceDataGrid = new System.Windows.Forms.DataGrid();
            this.buttonWSDLFileLocation = new System.Windows.Forms.Button();
            this.labelWSDLFileLocation = new System.Windows.Forms.Label();
            this.textWSDLFileLocation = new System.Windows.Forms.TextBox();
            this.checkBoxOpenTestClient = new System.Windows.Forms.CheckBox();
            this.textWebServiceDesc = new System.Windows.Forms.TextBox();
            this.labelWebServiceDesc = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.userid = new System.Windows.Forms.TextBox();
            this.password = new System.Windows.Forms.TextBox();
            this.labelGrid = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.WebServiceDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // WebServiceDataGrid
            // 
            this.WebServiceDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WebServiceDataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.WebServiceDataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
            this.WebServiceDataGrid.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.WebServiceDataGrid.CaptionVisible = false;
            this.WebServiceDataGrid.DataMember = "";
            this.WebServiceDataGrid.Font = new System.Drawing.Font("Arial", 8.25F);
            this.WebServiceDataGrid.GridLineColor = System.Drawing.Color.DarkGray;
            this.WebServiceDataGrid.HeaderBackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.WebServiceDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.WebServiceDataGrid.Location = new System.Drawing.Point(8, 32);
            this.WebServiceDataGrid.Name = "WebServiceDataGrid";
            this.WebServiceDataGrid.PreferredColumnWidth = 200;
            this.WebServiceDataGrid.RowHeaderWidth = 25;
            this.helpProvider1.SetShowHelp(this.WebServiceDataGrid, false);
            this.WebServiceDataGrid.Size = new System.Drawing.Size(512, 104);
            this.WebServiceDataGrid.TabIndex = 1;
            this.WebServiceDataGrid.Tag = "";
            this.WebServiceDataGrid.Navigate += new System.Windows.Forms.NavigateEventHandler(this.WebServiceDataGrid_Navigate);
            // 
            // buttonWSDLFileLocation
            // 
            this.buttonWSDLFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonWSDLFileLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonWSDLFileLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonWSDLFileLocation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonWSDLFileLocation.Location = new System.Drawing.Point(1016, 176);
            this.buttonWSDLFileLocation.Name = "buttonWSDLFileLocation";
            this.helpProvider1.SetShowHelp(this.buttonWSDLFileLocation, false);
            this.buttonWSDLFileLocation.Size = new System.Drawing.Size(32, 20);
            this.buttonWSDLFileLocation.TabIndex = 4;
            this.buttonWSDLFileLocation.Text = "...";
            this.buttonWSDLFileLocation.Click += new System.EventHandler(this.buttonWSDLFileLocation_Click);
            // 
            // labelWSDLFileLocation
            // 
            this.labelWSDLFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWSDLFileLocation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWSDLFileLocation.Location = new System.Drawing.Point(8, 152);
            this.labelWSDLFileLocation.Name = "labelWSDLFileLocation";
            this.helpProvider1.SetShowHelp(this.labelWSDLFileLocation, false);
            this.labelWSDLFileLocation.Size = new System.Drawing.Size(1040, 16);
            this.labelWSDLFileLocation.TabIndex = 2;
            // 
            // textWSDLFileLocation
            // 
            this.textWSDLFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textWSDLFileLocation.Location = new System.Drawing.Point(8, 176);
            this.textWSDLFileLocation.Name = "textWSDLFileLocation";
            this.helpProvider1.SetShowHelp(this.textWSDLFileLocation, false);
            this.textWSDLFileLocation.Size = new System.Drawing.Size(512, 20);
            this.textWSDLFileLocation.TabIndex = 3;
            // 
            // checkBoxOpenTestClient
            // 
            this.checkBoxOpenTestClient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxOpenTestClient.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxOpenTestClient.Location = new System.Drawing.Point(8, 333);
            this.checkBoxOpenTestClient.Name = "checkBoxOpenTestClient";
            this.helpProvider1.SetShowHelp(this.checkBoxOpenTestClient, false);
            this.checkBoxOpenTestClient.Size = new System.Drawing.Size(512, 20);
            this.checkBoxOpenTestClient.TabIndex = 11;
            this.checkBoxOpenTestClient.Text = "Open Test ";
            this.checkBoxOpenTestClient.CheckedChanged += new System.EventHandler(this.checkBoxOpenTestClient_CheckedChanged);
            // 
            // textWebServiceDesc
            // 
            this.textWebServiceDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textWebServiceDesc.Location = new System.Drawing.Point(8, 232);
            this.textWebServiceDesc.Multiline = true;
            this.textWebServiceDesc.Name = "textWebServiceDesc";
            this.helpProvider1.SetShowHelp(this.textWebServiceDesc, false);
            this.textWebServiceDesc.Size = new System.Drawing.Size(512, 24);
            this.textWebServiceDesc.TabIndex = 6;
            // 
            // labelWebServiceDesc
            // 
            this.labelWebServiceDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWebServiceDesc.AutoSize = true;
            this.labelWebServiceDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWebServiceDesc.Location = new System.Drawing.Point(8, 208);
            this.labelWebServiceDesc.Name = "labelWebServiceDesc";
            this.helpProvider1.SetShowHelp(this.labelWebServiceDesc, false);
            this.labelWebServiceDesc.Size = new System.Drawing.Size(0, 13);
            this.labelWebServiceDesc.TabIndex = 5;
            // 
            // labelUser
            // 
            this.labelUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelUser.AutoSize = true;
            this.labelUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUser.Location = new System.Drawing.Point(8, 272);
            this.labelUser.Name = "labelUser";
            this.helpProvider1.SetShowHelp(this.labelUser, false);
            this.labelUser.Size = new System.Drawing.Size(68, 13);
            this.labelUser.TabIndex = 7;
            this.labelUser.Text = "label_UserID";
            // 
            // labelPassword
            // 
            this.labelPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPassword.AutoSize = true;
            this.labelPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPassword.Location = new System.Drawing.Point(272, 272);
            this.labelPassword.Name = "labelPassword";
            this.helpProvider1.SetShowHelp(this.labelPassword, false);
            this.labelPassword.Size = new System.Drawing.Size(80, 13);
            this.labelPassword.TabIndex = 9;
            this.labelPassword.Text = "label_password";
            // 
            // userid
            // 
            this.userid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.userid.Location = new System.Drawing.Point(8, 296);
            this.userid.Name = "userid";
            this.helpProvider1.SetShowHelp(this.userid, false);
            this.userid.Size = new System.Drawing.Size(248, 20);
            this.userid.TabIndex = 8;
            // 
            // password
            // 
            this.password.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.password.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.password.Location = new System.Drawing.Point(272, 296);
            this.password.Name = "password";
            this.password.PasswordChar = '*';
            this.helpProvider1.SetShowHelp(this.password, false);
            this.password.Size = new System.Drawing.Size(248, 20);
            this.password.TabIndex = 10;
            // 
            // labelGrid
            // 
            this.labelGrid.AutoSize = true;
            this.labelGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelGrid.Location = new System.Drawing.Point(8, 8);
            this.labelGrid.Name = "labelGrid";
            this.helpProvider1.SetShowHelp(this.labelGrid, false);
            this.labelGrid.Size = new System.Drawing.Size(35, 13);
            this.labelGrid.TabIndex = 0;
            this.labelGrid.Text = "label1";
            // 
            // WebServiceViewer
            // 
            this.Controls.Add(this.labelGrid);
            this.Controls.Add(this.password);
            this.Controls.Add(this.userid);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.textWebServiceDesc);
            this.Controls.Add(this.labelWebServiceDesc);
            this.Controls.Add(this.checkBoxOpenTestClient);
            this.Controls.Add(this.textWSDLFileLocation);
            this.Controls.Add(this.buttonWSDLFileLocation);
            this.Controls.Add(this.labelWSDLFileLocation);
            this.Controls.Add(this.WebServiceDataGrid);
            this.Name = "WebServiceViewer";
            this.helpProvider1.SetShowHelp(this, false);
            this.Size = new System.Drawing.Size(528, 369);
            this.Load += new System.EventHandler(this.WebServiceViewer_Load_1);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WebServiceViewer_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.WebServiceDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		//End Component Designer generated code

		//Released
		/// <summary>
		/// Does nothing
		/// </summary>
		private void WebServiceViewer_Load(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Loads the localized control texts and accessible names.
		/// </summary>
		//Released
		private void initializeNLSStrings()
		{
			// Each key is loaded into the matching control's text; the grid, user and password
			// labels replace the placeholder texts set in InitializeComponent.
			CNLS.loadStringControlText( "DB2_webservice_title", this); 
			CNLS.loadStringControlText( "WEBSERVICE_WSDLLOCATION", labelWSDLFileLocation);
			CNLS.loadStringControlText( "WEBSERVICE_WSDESCRIPTION", labelWebServiceDesc);
			CNLS.loadStringControlText( "WEBSERVICE_OPENTESTCLIENT", checkBoxOpenTestClient);
			CNLS.loadStringControlText( "DeployUser", labelUser);
			CNLS.loadStringControlText( "DeployPassword", labelPassword);
			CNLS.loadStringControlText( "OperationDetails", labelGrid);
			IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.webservices");
				
			// Set accessible names
			textWebServiceDesc.AccessibleName = CNLS.loadString("WEBSERVICE_WSDESCRIPTION");
			textWSDLFileLocation.AccessibleName = CNLS.loadString("WEBSERVICE_WSDLLOCATION");
			buttonWSDLFileLocation.AccessibleName  = CNLS.loadString("WEBSERVICE_WSDLBUTTON_ACCNAME");
			userid.AccessibleName = CNLS.loadString("DeployUser");
			password.AccessibleName = CNLS.loadString("DeployPassword");
			WebServiceDataGrid.AccessibleName = CNLS.loadString("OperationDetails");
			
		}
		/// <summary>
		/// Does nothing
		/// </summary>
		private void WebServiceViewer_Load_1(object sender, System.EventArgs e)
		{
		}

		//Released
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (cancelDesignerEvent != null)
			{
				// Handlers receive null rather than EventArgs.Empty as the event data.
				cancelDesignerEvent(this, null);
			}
		}

		private void buttonWSDLFileLocation_Click(object sender, System.EventArgs e)
		{
			String title = CNLS.loadString("WEBSERVICE_FILECHOOSER_TITLE");
			// Builds a two-entry dialog filter: first .wsdl files, then all files.
			String filter = CNLS.loadString("WSDLFILES") + " (*.wsdl)|*.wsdl|" + CNLS.loadString("ALLFILES") + " (*.*)|*.*";
			// The current WSDL path is passed in so the dialog opens on it and returns it
			// unchanged if the user cancels.
			String result = SaveAFileDlgWithFileName(filter, title, this.textWSDLFileLocation.Text, null);
			this.textWSDLFileLocation.Text = result;
		}

		private void checkBoxOpenTestClient_CheckedChanged(object sender, System.EventArgs e)
		{
				
		}
		/// <summary>
		/// Builds a fresh table for every call, so any earlier grid content is replaced only when
		/// the new table has rows.
		/// </summary>
		public void populateWebServicesGrid(string adaptersXml, string daName)
		{
			DataTable returnTab;

			createDataSet(adaptersXml, daName, out returnTab);
			
			bindDataSet(returnTab); 
		}

		public void populateWebServicesGrid(string adaptersXml, string daName, XmlNode existingNode)
		{
			DataTable returnTab;
			createDataSet(adaptersXml, daName, out returnTab);
			// Runs after the table exists and before binding, so the merged descriptions appear in
			// the grid at once.
			fixExistingNode(returnTab, existingNode);
			bindDataSet(returnTab);
		}

		/// <summary>
		/// Walks the existing DADX XML: the service-level documentation goes into the description
		/// textbox, and each operation's first documentation child goes into the Description column
		/// of the row whose primary key equals the operation's name attribute. Element names are
		/// matched case-sensitively with their dadx: prefix. Any exception, such as an operation
		/// name with no matching row or a missing name attribute, stops the merge at that point and
		/// keeps updates already made.
		/// </summary>
		internal bool fixExistingNode(DataTable returnTab, XmlNode existingNode)
		{

			bool willContinue = false;
			try
			{
				foreach (XmlNode dadxNode in existingNode.ChildNodes)
				{
					if (String.Compare(dadxNode.Name,"dadx:DADX",false)==0)
					{
						foreach (XmlNode dadxChildNode in dadxNode.ChildNodes)
						{
							if (String.Compare(dadxChildNode.Name,"dadx:documentation",false)==0)
							{
								textWebServiceDesc.Text = dadxChildNode.InnerText;
							}
							else if (String.Compare(dadxChildNode.Name,"dadx:operation",false)==0)
							{
								string operationName = dadxChildNode.Attributes["name"].Value;
								foreach (XmlNode opChildNode in dadxChildNode.ChildNodes)
								{
									if (String.Compare(opChildNode.Name,"dadx:documentation",false)==0)
									{
										DataRow  updateRow = returnTab.Rows.Find(operationName);
										updateRow[CNLS.loadString("WEBSERVICE_DESCRIPTION")] = opChildNode.InnerText;
										break;
									}
								}
							}
						}
					}
				}
			}
			catch
			{
				willContinue = false;
			}
			return willContinue;
		}


		/// <summary>
		/// Builds a three-column table; the order query, operation, description matters because
		/// buttonOK_Click reads cells by column index 0, 1 and 2.
		/// </summary>
		internal void createDataSet(string adaptersXml, string daName, out DataTable returnTab )
		{
			string returnStatement;
			ArrayList stmts = new ArrayList();
			ArrayList ext = new ArrayList();
			bool isDANode = false;
		
			// For data-adapter XML the returned string is the DA_NAME text; for a single statement
			// it is the localized statement label.
			returnStatement = parseDANode(adaptersXml, out stmts, out ext, out isDANode);
			checkBoxOpenTestClient.Checked = true;
			checkBoxOpenTestClient.Visible = true;
			returnTab = new DataTable(CNLS.loadString("WEBSERVICE_TITLE"));
			returnTab.Columns.Add(CNLS.loadString("WEBSERVICE_QUERY"));

			DataColumn col;
			col = new DataColumn(CNLS.loadString("WEBSERVICE_OPERATION"));
			DataColumn[] keys = new DataColumn[1];
			keys[0] = col;
			returnTab.Columns.Add(col);
			// The operation name is the primary key, so Rows.Find in fixExistingNode can locate
			// rows by it, and a duplicate name would make Rows.Add throw.
			returnTab.PrimaryKey = keys;
			// Column for the operation description
			returnTab.Columns.Add(CNLS.loadString("WEBSERVICE_DESCRIPTION"));

			DataRow newRow = null;
			string operationName="";
			// A data-adapter root yields four rows, one per statement kind; any other root yields
			// exactly one row.
			if (isDANode)
			{
				if(stmts != null && stmts.Count != 0)
				{
					IEnumerator pens = stmts.GetEnumerator();
					// Reset then MoveNext puts the enumerator on the first statement; it advances
					// in step with index i, which also indexes ext, since both lists hold four
					// entries in this case.
					pens.Reset();
					pens.MoveNext();
	  
					string statement="";
					for(int i = 0; i<stmts.Count; i++)
					{
						statement = pens.Current.ToString();
						newRow = returnTab.NewRow();
						newRow[CNLS.loadString("WEBSERVICE_QUERY")] = statement;
						// Example: with DA_NAME "Orders" and an extension E, the operation becomes
						// "Orders_E".
						operationName = returnStatement + "_" + ext[i].ToString();
						newRow[CNLS.loadString("WEBSERVICE_OPERATION")] = operationName;
						newRow[CNLS.loadString("WEBSERVICE_DESCRIPTION")] ="";
						returnTab.Rows.Add(newRow);    
						pens.MoveNext();
					}
				}
			}
			else
			{
				newRow = returnTab.NewRow();
				newRow[CNLS.loadString("WEBSERVICE_QUERY")] = returnStatement;
				// With no recognised root element ext is empty, so the operation is just daName
				// followed by "_".
				operationName = daName + "_" + (ext.Count > 0 ? ext[0].ToString() : "");
				newRow[CNLS.loadString("WEBSERVICE_OPERATION")] = operationName;
				newRow[CNLS.loadString("WEBSERVICE_DESCRIPTION")] ="";
				returnTab.Rows.Add(newRow);    
			}

			// Only the first extension is passed on; setDefaultFileNames ignores it for a data
			// adapter.
			string OperationExt = ext.Count > 0 ? ext[0].ToString() : "";
			setDefaultFileNames(isDANode, daName,returnStatement,OperationExt);
		}
		internal void bindDataSet(DataTable returnTab)
		{
			// An empty or null table leaves the grid with whatever binding it had before.
			if ((returnTab != null) && (returnTab.Rows != null) && (returnTab.Rows.Count != 0))
			{
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add(returnTab);

				string newTabName = "";
				//bind the datagrid to the data set
				if (dataSet != null)
				{
					newTabName = dataSet.Tables[0].TableName;
					WebServiceDataGrid.SetDataBinding(dataSet, newTabName);             
				          
					// Rebinding to the table itself makes BindingContext below resolve the same
					// list that buttonOK_Click later counts.
					WebServiceDataGrid.DataSource = dataSet.Tables[newTabName];
					CurrencyManager dsCurrency = (CurrencyManager) this.BindingContext[this.WebServiceDataGrid.DataSource];
					DataView dv = (DataView) dsCurrency.List;
					// Stops the grid from offering a blank new row, which keeps the row count at
					// or below the four entries buttonOK_Click can store.
					dv.AllowNew = false;
				}
			}
		}
		

		// Defaults the DADX file to DAName+".dadx" and the WSDL file to DAName+".wsdl";
		// a single statement adds its operation extension to both names.
		public void setDefaultFileNames(bool isDANode, string daName, string name, string fileExt)
		{
    
			// Example: daName "Orders" gives "Orders.dadx" and "Orders.wsdl" for a data adapter,
			// or "Orders_E.dadx" and "Orders_E.wsdl" for a single statement with extension E.
			string sDefaultDADXName = "" ;
			string sDefaultWSDLName = "";
			string temp1 = ".", temp2 = "_";
			if( (daName == null) || (daName.Length == 0) )
			{
				// no data adapter name: the default WSDL/DADX names stay empty
			}
			else if (isDANode)
			{
				 sDefaultDADXName = daName + temp1 +"dadx";
				 sDefaultWSDLName = daName + temp1 +"wsdl";
			}
			else
			{
				sDefaultDADXName = daName + temp2 + fileExt + temp1 +"dadx";
				sDefaultWSDLName = daName + temp2 +  fileExt + temp1 +"wsdl";
			}
		
			this.dadxFileName = sDefaultDADXName;
			// This overwrites any WSDL path typed earlier, and with an empty daName it clears the
			// textbox.
			this.textWSDLFileLocation.Text = sDefaultWSDLName;
    
		}

		// Provides descriptive file extensions for each statement
		public static string parseDANode(string daXml, out ArrayList query, out ArrayList fileNameExt, out bool isDANode)
		{
			// Turning off the resolver keeps LoadXml from fetching external entities or DTDs;
			// malformed XML still throws to the caller.
			System.Xml.XmlDocument daXmlDoc = new System.Xml.XmlDocument();
			daXmlDoc.XmlResolver = null;
			string query_stmt = "";
			isDANode = false;
			query = new ArrayList();
			fileNameExt = new ArrayList();
    
			if ((daXml != null) && (daXml.Length != 0))
			{
				daXmlDoc.LoadXml(daXml);
			}
			else
			{
				// Empty or null input returns an empty string with empty lists and isDANode false.
				return query_stmt;
			}
			
			string elementSelect = "";

			// The root name comparison is case-sensitive; query and fileNameExt are filled in
			// matching order so index i of one pairs with index i of the other.
			if (String.Compare(daXmlDoc.DocumentElement.Name.ToString(), "DATA_ADAPTER", false) == 0)
			{
				isDANode = true;
				elementSelect = "DA_NAME";
				XmlNode daNode = daXmlDoc.DocumentElement.SelectSingleNode(elementSelect);
				if (daNode != null)
				{
					query_stmt = daNode.InnerText;
				}
				query.Add(CNLS.loadString("SelectStatement"));
				fileNameExt.Add(CNLS.loadString("WS_SelectFileExtension"));
				query.Add(CNLS.loadString("InsertStatement"));
				fileNameExt.Add(CNLS.loadString("WS_InsertFileExtension"));
				query.Add(CNLS.loadString("UpdateStatement"));
				fileNameExt.Add(CNLS.loadString("WS_UpdateFileExtension"));
				query.Add(CNLS.loadString("DeleteStatement"));
				fileNameExt.Add(CNLS.loadString("WS_DeleteFileExtension"));
			}
			else
			{
				// Only one of these checks can match a given root; if none matches, the result is
				// empty and fileNameExt stays empty.
				if( String.Compare(daXmlDoc.DocumentElement.Name.ToString(), "DA_SELECT_STMNT", false) == 0)
				{
					query_stmt = CNLS.loadString("SelectStatement");
					fileNameExt.Add(CNLS.loadString("WS_SelectFileExtension"));
				}
				if( String.Compare(daXmlDoc.DocumentElement.Name.ToString(), "DA_INSERT_STMNT", false) == 0)
				{
					query_stmt = CNLS.loadString("InsertStatement");
					fileNameExt.Add(CNLS.loadString("WS_InsertFileExtension"));
				}
				if( String.Compare(daXmlDoc.DocumentElement.Name.ToString(), "DA_UPDATE_STMNT", false) == 0)
				{
					query_stmt = CNLS.loadString("UpdateStatement");
					fileNameExt.Add(CNLS.loadString("WS_UpdateFileExtension"));
				}
				if( String.Compare(daXmlDoc.DocumentElement.Name.ToString(), "DA_DELETE_STMNT", false) == 0)
				{
					query_stmt = CNLS.loadString("DeleteStatement");
					fileNameExt.Add(CNLS.loadString("WS_DeleteFileExtension"));
				}
			}
			

			return query_stmt;
		}

		//Released
		#endregion //MISC

		#region GRID 

		private void WebServiceDataGrid_Navigate(object sender, System.Windows.Forms.NavigateEventArgs ne)
		{
            

			// Only forward navigation opens a new child view, so AllowNew must be switched off
			// again for that view.
			if (ne.Forward)
			{
				// Get the CurrencyManager and DataView
				CurrencyManager dsCurrency = (CurrencyManager) this.BindingContext[WebServiceDataGrid.DataSource, WebServiceDataGrid.DataMember];
				DataView dv = (DataView) dsCurrency.List;
				
				// Set the DataView.AllowNew property to false
				dv.AllowNew = false;
			}
		}

		#endregion

		#region OK / Save File Dialog Code
		//Released
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
            
			// Every field is overwritten on each call, so a second OK replaces the values sent by
			// the first.
			wsui.DadxAbsoluteFileName = this.dadxFileName;
			wsui.DadxDescription = textWebServiceDesc.Text.Trim();
			wsui.WsdlAbsoluteFileName = this.textWSDLFileLocation.Text.Trim();
			wsui.connName = this.connName;
			wsui.OpenTestClient = this.checkBoxOpenTestClient.Checked;
			wsui.userName = this.userid.Text.Trim();
			wsui.password = this.password.Text.Trim();
			// Sized for the largest table createDataSet builds, four rows; slots beyond the row
			// count stay null.
			WebServiceOperation [] operationInfo = new WebServiceOperation[4];
			CurrencyManager dsCurrency = (CurrencyManager) this.BindingContext[WebServiceDataGrid.DataSource];
			int numOfOperations = dsCurrency.Count;
			WebServiceOperation op = null;
			for (int i=0; i<numOfOperations; i++)
			{
				op = new WebServiceOperation();
				// Grid cells are read by row and column index, so the column order set in
				// createDataSet must not change.
				op.Query = (string)WebServiceDataGrid[i , 0];
				op.Operation = (string)WebServiceDataGrid[i,1];
				op.OperationDescr = (string)WebServiceDataGrid[i , 2];
				operationInfo[i] = op;
			}
			wsui.operationInfo = operationInfo;
            
			ProcessDesignerEventArgs eventData = new ProcessDesignerEventArgs("xml", "code");
			// Listeners read their data from the shared wsui object, which is filled completely
			// before the event fires.
			if (processDesignerEvent != null)
			{
				processDesignerEvent(this, eventData);
			}
		}
		/// <summary>
		/// open the file dialog
		/// </summary>
		/// <returns></returns>
		public static string SaveAFileDlgWithFileName(String filter, String title, 
			String fileName, IWin32Window ctrl)
		{
			using (SaveFileDialog saveFileDlg = new SaveFileDialog( ))
			{
				saveFileDlg.Filter = filter;
				saveFileDlg.Title = title;
				saveFileDlg.FileName = fileName;
				// The dialog result is not checked; on cancel FileName keeps the value passed in,
				// so the caller gets its original path back.
				saveFileDlg.ShowDialog(ctrl);
				return saveFileDlg.FileName;
			}
		}
		private void button1_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Opens help using the provider's namespace and the keyword registered for this
			// control.
			Help.ShowHelp(this,helpProvider1.HelpNamespace,helpProvider1.GetHelpKeyword(this));
		}

		#endregion //OK / Save File Dialog Code

		private void WebServiceViewer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}
	}
}
