/*
 * Edits the XML value of one table column in a designer view: a code editor holds the XML text,
 * and a grid lists schema objects whose schema documents are stored as bytes in a COMPONENT
 * column. On activation, the public fields are copied into the editor and into the validation
 * property object, and the grid is bound to the table in slot 8 of the parent designer's user
 * data. The getVisualizer overloads turn stored schema bytes into XML files in the temp directory.
 * The grid's hosted button uses those files to generate and open a sample document, first writing
 * out any dependent schemas read from the catalog, and grid edits save or delete a copy in the XML
 * editor's schema cache. PostInitialize obtains the code view and the connection-backed schema
 * list that the later handlers use.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using Microsoft.VisualStudio;
using System.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using C1.Win.C1FlexGrid ;
using System.Drawing;
using EnvDTE;
using System.Text;
using IBM.Data.Tools.Widgets;
using RenbeVio.XML;

namespace IBM.Data.Tools.GUI.Designers.DataView {
	/// <summary>
	/// Hidden designer view; the activate handler is wired in the constructor, and the deactivate
	/// handler in PostInitialize.
	/// </summary>
	public class DataViewXMLView : ScriptCodeEditorView {
        System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        IBMVSIDECodeEditor ibmvsideCodeEditor1;
        /// <summary>
        /// Code view behind ibmvsideCodeEditor1, obtained in PostInitialize; GetXMLSource and both
        /// activation handlers read or write text through it, so they need PostInitialize to have
        /// set it.
        /// </summary>
        internal CodeView m_cw = null;
        IBM.Data.Tools.Widgets.PropertyControlWidget propertyControlWidget1;
        public string TableName;
        /// <summary>
        /// Filled by UIUtilities.GetListOfSchemas and then copied item by item into m_schemaList.
        /// </summary>
        private System.Collections.ArrayList schemaList;
        /// <summary>
        /// ListBox handed to xProp.SchemaList; it stays null when the connection has no instance.
        /// </summary>
        private System.Windows.Forms.ListBox m_schemaList = null;
        IBM.Data.Tools.Widgets.GridControlWidget dataGrid1;
        /// <summary>
        /// Property object shown in propertyControlWidget1; the activate handler fills its table,
        /// schema, column and row values.
        /// </summary>
        private XMLValidationProperties xProp;
        /// <summary>
        /// Button created in PostInitialize, hosted inside the grid on activation, and wired to
        /// button1_Click.
        /// </summary>
        Button btn;

        /// <summary>
        /// Path.GetTempPath returns a path ending in a directory separator, which is why the
        /// getVisualizer overloads can append a bare file name to it.
        /// </summary>
        public static string GetTempDir()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// XMLSource, XMLColName, CurrentRow, TableSchema and TableName are read only when the view
        /// activates, so they must be set before that.
        /// </summary>
        public string XMLSource = "";
        public string XMLColName = "";
        public int CurrentRow = 1;
        public string TableSchema = "";
        /// <summary>
        /// HostedControl entries placed over grid cells; m_Flex1_Paint walks this list on every
        /// grid paint.
        /// </summary>
        ArrayList _al = new ArrayList();
		/// <summary>
		/// Captions are loaded from localized resources; the grid's enter-cell and after-edit
		/// events are wired here, and the deactivate handler is wired later in PostInitialize.
		/// </summary>
		public DataViewXMLView() {
			InitializeComponent();
			base.Hidden = true;
			base.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.ScriptView_OnActivateHandler);
            ibmvsideCodeEditor1.Sectionlize = true;
            ibmvsideCodeEditor1.ExpandInitially = true;
            ibmvsideCodeEditor1.TitleCaption = CNLS.loadString("XML_SOURCE");

            ibmvsideCodeEditor1.Enabled = true;
            propertyControlWidget1.TitleCaption = CNLS.loadString("VALIDATE_OPTIONS");
            dataGrid1.TitleCaption = CNLS.loadString("VALIDATE_OPTIONS");
            propertyControlWidget1.ExpandInitially = false;
            this.TitleCaption = CNLS.loadString("XML_COL_EDITOR");

            this.dataGrid1.GridEnterCell += new IBM.Data.Tools.Widgets.GridControlWidget.EnterEventHandler(this.OnGridEnterCell);

             this.dataGrid1.GridAfterEdit += new IBM.Data.Tools.Widgets.GridControlWidget.GridAfterEditEventHandler(this.gridAfterEdit);

            this.xProp = new XMLValidationProperties();
            this.propertyControlWidget1.PropertyClass = this.xProp;
            propertyControlWidget1.ExpandInitially = true;
            


		}

        /// <summary>
        /// Runs on every paint of the grid, asking each hosted control to recompute where it sits
        /// over its cell.
        /// </summary>
        private void m_Flex1_Paint(object sender, PaintEventArgs e)
        {
            // manually override paint by updating positions of controls
            foreach (HostedControl item in _al)
            {
                item.UpdatePosition();
            }
            
        }

        /// <summary>
        /// Builds the schema cache folder by stripping the "%VsInstallDir%\" prefix from the
        /// current user's SchemaCacheLocation value and prepending the product directory read from
        /// the local machine key. For example, ProductDir "D:\Tools\" and
        /// "%VsInstallDir%\xml\Schemas" give "D:\Tools\xml\Schemas". A missing key makes OpenSubKey
        /// return null and the next call throw.
        /// </summary>
        private string getVSInstallDir()
        {
            Microsoft.Win32.RegistryKey InstallOptions = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\VisualStudio\10.0\XmlEditor");
            string CacheLocation = (string)InstallOptions.GetValue("SchemaCacheLocation");
            //get the Data Tools installatin Dir
            Microsoft.Win32.RegistryKey InstallationOptions = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.RegistryRootProductInstall + "\\" + "Setup" + "\\" + "VS");
            string VSDir = (string)InstallationOptions.GetValue("ProductDir");
            CacheLocation = CacheLocation.Replace(@"%VsInstallDir%\", "");
            return VSDir + CacheLocation;
        }

        /// <summary>
        /// Generates a sample XML document for the selected grid row: writes the row's schema to a
        /// temp file, writes out any included schemas, then asks the sample generator for a file
        /// and opens it in the IDE.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            string databaseschema = "";            
            // The binding context's CurrencyManager gives the row the grid currently shows as
            // selected; column 0 of that row is the catalog object id used for dependent schemas.
            CurrencyManager cm = (CurrencyManager)this.BindingContext[dataGrid1.Grid.DataSource, dataGrid1.Grid.DataMember];
            DataRowView dv1 = cm.Current as DataRowView;
            DataRow drow = dv1.Row;
            string selectedrowDBschema = drow[0].ToString();
                                    

            //Get XML Object File.
            getVisualizer(out databaseschema);
            if (databaseschema.Length == 0) return;

            // Populate XDM Properties with contents of XML Object.
            XmlTextReader schemaReader = new XmlTextReader(databaseschema);
            // With no resolver, reading the schema does not fetch the files its includes point to;
            // they only appear in xmlO.Includes.
            schemaReader.XmlResolver = null;
            System.Xml.Schema.XmlSchema xmlO= System.Xml.Schema.XmlSchema.Read(schemaReader, null);
            //check if the XML Schema is multi-XSD
           if(xmlO.Includes.Count > 0)
            {
                
                //generate seperate XSD files for each dependent file.
              generateDependentXsdFiles(selectedrowDBschema);
            }

            // Generate sample XML.
            if(databaseschema.Length > 0)
            {
                // An empty file name from the generator means nothing is opened; otherwise the
                // IDE's DTE service opens the file with the given editor identifier.
                string sampleFN = IBM.Data.Tools.db2vcmui.gui.XMLPatternGen.GenerateSampleXml(databaseschema);
                _DTE _dte1 = IBMDesFMPkg.Instance.GetService(typeof(_DTE)) as _DTE;
                if (sampleFN.Length > 0)  
                    _dte1.ItemOperations.OpenFile(sampleFN, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
                
                
            }
            
        }


        /// <summary>
        /// Reads the catalog's info document for one object id and saves each referenced component
        /// under its schemaLocation name. It returns early on two platform names or on an id that
        /// is not a whole number.
        /// </summary>
        private void generateDependentXsdFiles(string objectId)
        {
            //Get the XML Objects from DB2.
            string SourceFileName = "";
            object[] paramList0 = this.ParentDesigner.UserData;
            // Slot 6 of the parent designer's user data is expected to hold the VSConnection; the
            // same slot is read in PostInitialize.
            VSConnection VSCon = (paramList0[6] as VSConnection);
            string platformname = VSCon.DataConn.DbPlatformName;
            
           
            if (platformname.ToUpperInvariant() == "OS390" || platformname.ToUpperInvariant() == "AS400") return;
            long objectIdValue;
            // Only the parsed long is placed into the query text, so the SQL receives a number,
            // e.g. "42" gives "XSROBJECTID =42".
            if (!long.TryParse(objectId, out objectIdValue)) return;
            string mySqlCommand = "SELECT   XSROBJECTID, OBJECTINFO " + "FROM SYSIBM.SYSXSROBJECTS WHERE (XSROBJECTID =" + objectIdValue +
                ")";
            VSCommand vsc = VSCon.CreateCommand(mySqlCommand);
            DataTable objectTable = vsc.GetDataTable();
            // Column 1 of the first result row is OBJECTINFO, the XML describing the object's
            // components.
            string xmlInfoDoc = objectTable.Rows[0][1] as string;

            if (xmlInfoDoc != null && xmlInfoDoc.Length > 0)
            {
                byte[] buffer = new byte[0];
            
            //load xml into xmlinfoDoc.
            System.Xml.XmlDocument infoDocument = new System.Xml.XmlDocument();
            infoDocument.XmlResolver = null;
            infoDocument.LoadXml(xmlInfoDoc);
            string currentLocation = "";
            //Read the XML Doc to get Component ID and SchemaLocation.
            int schemalocationCNT = infoDocument.SelectNodes("//schemaLocation").Count;
                for (int i=0;i<schemalocationCNT;i++)
                {
                    if (infoDocument.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID") != null)
                    {
                        currentLocation = infoDocument.SelectNodes("//schemaLocation")[i].InnerText;
                       string compID = infoDocument.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID").InnerText;

                        long compIdValue;
                        // A component is fetched only when the location text is non-empty and
                        // docID parses as a long.
                        if (currentLocation.Length > 0 && long.TryParse(compID, out compIdValue))
                        {
                            VSCommand componentCmd = VSCon.CreateCommand("SELECT  COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS  WHERE  (XSRCOMPONENTID = " + compIdValue + ")");
                            DataTable componentTable = componentCmd.GetDataTable();

                            buffer = new byte[0];
                            //. read the component frm DB2 table.
                            buffer = componentTable.Rows[0][0] as byte[];

                            //save the component into an xsd file.
                            getVisualizer(out SourceFileName, buffer, currentLocation);
                            currentLocation = "";
                            compID = "";
                        }
                    }
                }

            }
                    
        }



		/// <summary>
		/// Returns true without further checks when the editor text is blank or an empty document,
		/// or when anything throws, including LoadXml on malformed text. Otherwise it saves the
		/// schema of each grid row marked in the XSD_VALIDATE column, hides COMPONENT and returns
		/// false.
		/// </summary>
		private bool DesignerExample_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{

            try
            {
                string x = m_cw.GetText();
                if (x.Trim().Length == 0) return true;// no data is entered, so no validation. though very unlikely this situation arises
                System.Xml.XmlDocument xmlxmcdoc = new System.Xml.XmlDocument();
                xmlxmcdoc.XmlResolver = null;
                xmlxmcdoc.LoadXml(x);
                if (xmlxmcdoc.InnerXml.Length == 0)//xml is not proper.
                {
                    IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_XML2"));
                    return true;
                }

                ArrayList xsdNames = new ArrayList();// collect the xsd names selected for validation
                			string xname = "";
			// Each selected row's column 3 bytes are written to vsnetTempData_<row>.xml, and the
			// resulting file name is collected in xsdNames.
			for (int i = 0; i < dataGrid1.DataSource.Rows.Count; i++)
			{
				// The cast requires a real boolean; a DBNull cell throws and sends control to the
				// catch.
				bool sel = (bool)this.dataGrid1.DataSource.Rows[i][CNLS.loadString("XSD_VALIDATE")];
				if (sel)// user select the grid row for validation
				{
					this.getVisualizer(out xname, 3, i); // column 3 holds the xsd document
				}
				// xname is non-empty only when getVisualizer saved a file, so failed rows add
				// nothing; resetting it keeps one row's name from carrying into the next.
				if (xname.Length > 0)
				{
					xsdNames.Add(xname) ;
					xname = "";
				}
 

			}
               
                
                bool rt = false;
                    this.dataGrid1.Grid.Cols["COMPONENT"].Visible = false;
                if (!rt)
                { return false; }
              }
                catch (Exception ex)
              {
                return true;
                }

                return true;
		}

		/// <summary>
		/// Runs the setup that needs the parent designer: the deactivate hook, the hosted button,
		/// the code view's language service and the schema list. Any failure is traced and thrown
		/// again.
		/// </summary>
		protected override void PostInitialize()
		{
            try
            {
                base.OnDeActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.DesignerExample_OnDeActivateHandler);
                this.btn = new Button();
                this.btn.BackColor = SystemColors.Control;
                this.btn.Text = "";
                string gen1 = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GEN_SAMPLE");
                this.btn.Click += new System.EventHandler(button1_Click);

	       
                this.m_cw = this.GetCodeEditor(ibmvsideCodeEditor1.Name);
                if (this.m_cw != null)
                {
                    // The code view is switched to the language service with this fixed
                    // identifier.
                    Guid langSIDToUse = new Guid("{f6819a78-a205-47b5-be1c-675b3c7f0b8e}");
                    this.m_cw.SetLanguageService(langSIDToUse);
                    this.m_cw.SetText(null);
                    this.m_cw.Focus();
                }

                this.schemaList = new System.Collections.ArrayList();
                DataConn m_conn = null;
                // Slot 6 of the user data holds the connection; if it is not a VSConnection,
                // VSCon.DataConn throws and the catch traces it.
                object[] paramList = this.ParentDesigner.UserData;
                VSConnection VSCon = (paramList[6] as VSConnection);
                m_conn = VSCon.DataConn;

                // Schemas are listed only for a live connection instance; otherwise m_schemaList
                // stays null and xProp gets null.
                if (m_conn != null && m_conn.VsConnInst != null)
                {
                    UIUtilities.GetListOfSchemas(m_conn, out schemaList);
                    this.m_schemaList = new System.Windows.Forms.ListBox();

                    if (schemaList != null)
                    {
                        for (int readin = 0; readin < this.schemaList.Count; readin++)
                        {
                            this.m_schemaList.Items.Add(this.schemaList[readin]);

                        }
                    }
                }

                // Hooking Paint keeps hosted controls positioned through m_Flex1_Paint.
                this.dataGrid1.Grid.Paint += new PaintEventHandler(m_Flex1_Paint);

                   this.xProp.SchemaList = m_schemaList;
            }
           catch(Exception e)
           {
               VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IDE).TraceError, e.StackTrace);
               VsaiDB2Trace.FncData(712, 1, e.StackTrace);
               throw e;
           }
		}

        /// <summary>
        /// Returns the editor's current text; m_cw must already be set by PostInitialize.
        /// </summary>
        public string GetXMLSource()
        {
            return this.m_cw.GetText();
        }

        /// <summary>
        /// Disposes the designer container and its components, then the base view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataViewXMLView));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ibmvsideCodeEditor1 = new IBMVSIDECodeEditor();
            this.dataGrid1 = new IBM.Data.Tools.Widgets.GridControlWidget();
            this.propertyControlWidget1 = new IBM.Data.Tools.Widgets.PropertyControlWidget();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ibmvsideCodeEditor1
            // 
            this.ibmvsideCodeEditor1.CodeGenerator = null;
            this.ibmvsideCodeEditor1.CollapseExpandButton = null;
            this.ibmvsideCodeEditor1.DataConnectionXML = null;
            this.ibmvsideCodeEditor1.ExpandInitially = false;
            this.ibmvsideCodeEditor1.IncludeConnectionXML = true;
            this.ibmvsideCodeEditor1.Location = new System.Drawing.Point(0, 9);
            this.ibmvsideCodeEditor1.MasterModelDOM = null;
            this.ibmvsideCodeEditor1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.ibmvsideCodeEditor1.ModelDOMXpath = null;
            this.ibmvsideCodeEditor1.Name = "ibmvsideCodeEditor1";
            this.ibmvsideCodeEditor1.OriginalMasterModelDOM = null;
            this.ibmvsideCodeEditor1.Sectionlize = false;
            this.ibmvsideCodeEditor1.Size = new System.Drawing.Size(489, 329);
            this.ibmvsideCodeEditor1.TabIndex = 1;
            this.ibmvsideCodeEditor1.UIManager = null;
            this.ibmvsideCodeEditor1.Value = null;
            this.ibmvsideCodeEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.ibmvsideCodeEditor1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ibmvsideCodeEditor1_KeyDown);
            // 
            // dataGrid1
            // 
            this.dataGrid1.AllowAddNew = false;
            this.dataGrid1.AllowSorting = true;
            this.dataGrid1.CodeGenerator = null;
            this.dataGrid1.Col = -1;
            this.dataGrid1.CollapseExpandButton = null;
            this.dataGrid1.ColumnHeader = true;
            this.dataGrid1.CurrentValue = "";
            this.dataGrid1.DataConnectionXML = null;
            this.dataGrid1.ExpandInitially = false;
            this.dataGrid1.GridCaption = null;
            this.dataGrid1.GridContextMenu = null;
            this.dataGrid1.GridLine = true;
            this.dataGrid1.IncludeConnectionXML = true;
            this.dataGrid1.Location = new System.Drawing.Point(0, 344);
            this.dataGrid1.MasterModelDOM = null;
            this.dataGrid1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.dataGrid1.ModelDOMXpath = null;
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.OriginalMasterModelDOM = null;
            this.dataGrid1.ReadOnly = true;
            this.dataGrid1.RecordIndicator = true;
            this.dataGrid1.Sectionlize = true;
            this.dataGrid1.Size = new System.Drawing.Size(279, 240);
            this.dataGrid1.TabIndex = 2;
            this.dataGrid1.UIManager = null;
            this.dataGrid1.Value = null;
            this.dataGrid1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // propertyControlWidget1
            // 
            this.propertyControlWidget1.CodeGenerator = null;
            this.propertyControlWidget1.CollapseExpandButton = null;
            this.propertyControlWidget1.DataConnectionXML = null;
            this.propertyControlWidget1.ExpandInitially = false;
            this.propertyControlWidget1.IncludeConnectionXML = true;
            this.propertyControlWidget1.Location = new System.Drawing.Point(11, 497);
            this.propertyControlWidget1.MasterModelDOM = null;
            this.propertyControlWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.propertyControlWidget1.ModelDOMXpath = null;
            this.propertyControlWidget1.Name = "propertyControlWidget1";
            this.propertyControlWidget1.OriginalMasterModelDOM = null;
            this.propertyControlWidget1.PropertyClass = null;
            this.propertyControlWidget1.Sectionlize = true;
            this.propertyControlWidget1.Size = new System.Drawing.Size(400, 206);
            this.propertyControlWidget1.TabIndex = 2;
            this.propertyControlWidget1.UIManager = null;
            this.propertyControlWidget1.Value = null;
            this.propertyControlWidget1.Visible = false;
            this.propertyControlWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // DataViewXMLView
            // 
            this.Controls.Add(this.ibmvsideCodeEditor1);
            this.Controls.Add(this.dataGrid1);
            this.Name = "DataViewXMLView";
            this.Size = new System.Drawing.Size(667, 1041);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Pushes the public fields into the editor and xProp, then binds the grid to the user data
        /// table in slot 8 and hosts the button in it. Errors in the grid setup are ignored and
        /// other errors are traced; the handler always returns true.
        /// </summary>
        private bool ScriptView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            try
            {
                m_cw.SetText(this.XMLSource);
                xProp.TableName = TableName;
                xProp.TableSchema = TableSchema;
                xProp.ColumnName = XMLColName;
                
                this.TitleCaption = CNLS.loadString("XML_COL_EDITOR") + "(" + XMLColName + ")";

                  // CurrentRow is passed as text, so the default of 1 becomes "1".
                  xProp.Row = Convert.ToString(CurrentRow);
                this.dataGrid1.Grid.AllowEditing = true; 

                try
                {
                    object[] paramList = this.ParentDesigner.UserData;
                    DataTable dt = paramList[8] as DataTable;
                    
                    // Columns 0 through 3 are fixed catalog values and 4 through 6 are editable,
                    // so the table must have at least seven columns or the inner catch skips the
                    // rest.
                    dt.Columns[0].ReadOnly = true;
                    dt.Columns[1].ReadOnly = true;
                    dt.Columns[2].ReadOnly = true;
                    dt.Columns[3].ReadOnly = true;
                    dt.Columns[4].ReadOnly = false;
                    dt.Columns[5].ReadOnly = false;
                    dt.Columns[6].ReadOnly = false;

                                System.Data.DataTable dt1 = new System.Data.DataTable();
                                dt1.TableName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CHOICE");
                                dt1.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("SELECTED_NAME_SPACE"), typeof(System.Boolean));
                                dt1.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("NAMESPACE"), typeof(System.String));
                                // The NAMESPACES column carries an empty two-column choice table
                                // as its "DataTable" extended property, which gridAfterEdit later
                                // replaces with the namespaces found in the schema.
                                dt.Columns[IBM.Data.Tools.Utilities.Common.CNLS.loadString("NAMESPACES")].ExtendedProperties.Add("DataTable", dt1);
                                
                                dt.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("GEN_SAMPLE"), System.Type.GetType("System.String"));

                                dataGrid1.DataSource = dt;

                                dt.RowChanged += new System.Data.DataRowChangeEventHandler(this._drChanged);
                                 this.dataGrid1.Grid.ShowCursor = true;
                                dataGrid1.DisableValidation = true;

               FilterRow f = new FilterRow(this.dataGrid1.Grid);
               // Grid column 3 is hidden; the deactivate handler reads schema bytes from data
               // column 3.
               this.dataGrid1.Grid.Cols[3].Visible = false;

               this.dataGrid1.Grid.Cols["COMPONENT"].Visible = false;
               this.dataGrid1.Grid.AutoSizeCol(1);
               this.dataGrid1.Grid.AutoSizeCol(2);
               this.dataGrid1.Grid.AutoSizeCol(7);
               this.dataGrid1.Grid.Cols[2].Caption = "XML Schema";
               this.dataGrid1.Grid.Cols[1].Caption = "DB Schema";
               // The button is hosted at the grid's current row and column index 8, and
               // m_Flex1_Paint repositions it.
               _al.Add(new HostedControl(this.dataGrid1.Grid, btn, this.dataGrid1.Grid.Row, 8));

                   this.dataGrid1.Grid.Cols["COMPONENT"].Visible = false;
                }
                catch
                {
                
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.XMLMapping).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(711, 1, ex.StackTrace);
            }
            
            return true;
        }

        /// <summary>
        /// After a grid edit, re-reads the current row's schema and rebuilds its namespace table.
        /// It then saves the schema into the schema cache when the XSD_REFRENCES flag is set, or
        /// deletes that cached copy when it is cleared. Any exception ends the handler silently.
        /// </summary>
        public void gridAfterEdit(object sender, EventArgs e)
        {
            try
            {
                XmlNode xNode = null;
                string FileName ;
                // Also rewrites vsnetTempData.xml; xDoc is an empty document when decoding fails.
                XmlDocument xDoc = getVisualizer(out FileName);
                if (xDoc != null)
                {
                    xNode = xDoc.DocumentElement;
                }
              
                    DataTable dt1 = new DataTable();
                    dt1 =  getNameSpaces(xNode);
                    dt1.ExtendedProperties.Add("FileName", FileName);
                    //----------Set selected this.dataGrid column datatable attribute to new datatable----------
                    this.dataGrid1.DataSource.Columns[IBM.Data.Tools.Utilities.Common.CNLS.loadString("NAMESPACES")].ExtendedProperties["DataTable"] = dt1;
                   
                    CurrencyManager cm = (CurrencyManager)
                        this.BindingContext[this.dataGrid1.Grid.DataSource, this.dataGrid1.Grid.DataMember];
                    DataRowView dv = cm.Current as DataRowView;
                    DataRow drow1 = dv.Row;

				// The same namespace table is also stored as user data for the current grid row.
				this.dataGrid1.UserData(this.dataGrid1.Row, dt1);

                Boolean tXSD_VALIDATE = (bool)drow1[IBM.Data.Tools.Utilities.Common.CNLS.loadString("XSD_REFRENCES")];

                string objName =drow1["XSROBJECTNAME"].ToString();
                string objId = drow1["XSROBJECTID"].ToString();
                // The cache file name joins the object name and id, e.g. "ORDERS" and "42" give
                // "ORDERS42.xsd".
                String Sdatabaseschema = objName + objId + ".xsd";

                String fN = getVSInstallDir() + "\\" +Sdatabaseschema;
                // Saving and deleting use the same path, so toggling the flag adds or removes
                // exactly this one file.
                if (tXSD_VALIDATE)
                {
                    xDoc.Save(fN);
                }
                else
                {
                    if (File.Exists(fN))
                    {
                        File.Delete(fN);
                    }
                }
            this.dataGrid1.Grid.Cols["COMPONENT"].Visible = false;
            }
            catch (Exception ex) { }
            
            
        }

        public void  OnGridEnterCell(object sender, EventArgs e)
        {
            }

        /// <summary>
        /// Decodes a component buffer and saves it in the temp directory under the given name. It
        /// returns the parsed document, with srcfilename left empty if anything fails or the name
        /// resolves outside the temp directory.
        /// </summary>
        private System.Xml.XmlDocument getVisualizer(out string srcfilename, byte[] byteData, string name)
        {
            System.Xml.XmlDocument rData = new System.Xml.XmlDocument();
            rData.XmlResolver = null;
            srcfilename = "";

            try
            {
                // Reading the upper bound makes a null buffer throw here, so the catch returns an
                // empty document and an empty file name.
                byteData.GetUpperBound(0);
                string xmlwithxmlversion = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                System.Text.UTF8Encoding bte = new System.Text.UTF8Encoding();
                // Decoded as UTF-8, without a leading byte order mark. Input shorter than three
                // characters throws in Substring and is caught.
                string stringData = bte.GetString(byteData).TrimStart('\uFEFF');
                //need to remove edbcdic signature
                if (stringData.Substring(0, 3) == "???")
                {
                    // Drops the three leading characters, e.g. "???<a/>" becomes "<a/>".
                    stringData = stringData.Substring(3, stringData.Length - 3);
                }
                // need to add xml version info
                if (stringData.IndexOf("<?xml version=") < 0)
                {
                    // A declaration is added only when none is present. It states utf-8, as the
                    // text was decoded.
                    stringData = xmlwithxmlversion + stringData;
                }
                // Keeping whitespace makes the saved file match the stored text's layout.
                rData.PreserveWhitespace = true;
                rData.LoadXml(stringData);

                // the dependent schema keeps its own name in the temp directory
                string tempDir = Path.GetFullPath(GetTempDir());
                // A trailing separator is needed for the prefix test; without it, a sibling folder
                // whose name starts with the temp folder's name would also match.
                if (!tempDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    tempDir += Path.DirectorySeparatorChar;
                }
                // GetFullPath resolves relative parts, so "b.xsd" stays under tempDir while
                // "..\b.xsd" resolves above it and fails the prefix test.
                string fN = Path.GetFullPath(Path.Combine(tempDir, name));
                if (!fN.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase))
                {
                    return rData;
                }
                rData.Save(fN);
                srcfilename = fN;
            }
            catch
            {
                return rData;
            }

            return rData;
        }

        private void saveSchematoVsCacheLocation()
        { 
        
        }
        /// <summary>
        /// Same decoding as the other overloads, but the bytes come from the given row and column
        /// of the grid's table. They are saved per row, e.g. row 2 goes to vsnetTempData_2.xml, and
        /// each call overwrites that row's file.
        /// </summary>
        private System.Xml.XmlDocument getVisualizer(out string srcfilename, int col, int row)
        {

            System.Xml.XmlDocument rData = new System.Xml.XmlDocument();
            rData.XmlResolver = null;
            srcfilename = "";

            try
            {
                DataTable ds = this.dataGrid1.Grid.DataSource as DataTable;
                byte[] byteData = new byte[0]; 
                // A cell that is not a byte array gives null, which throws at the next line and
                // returns an empty document.
                byteData = ds.Rows[row][col] as byte[];
                byteData.GetUpperBound(0);
                string xmlwithxmlversion = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                string stringData;
                System.Text.UTF8Encoding bte = new System.Text.UTF8Encoding();
                stringData = bte.GetString(byteData).TrimStart('\uFEFF');
                //need to remove edbcdic signature
                if (stringData.Substring(0, 3) == "???")
                {
                    stringData = stringData.Substring(3, stringData.Length - 3);
                }
                // need to add xml version info
                if (stringData.IndexOf("<?xml version=") < 0)
                {
                    stringData = xmlwithxmlversion + stringData;
                }
                // write the xml file to a temp directory
                rData.PreserveWhitespace = true;
                rData.LoadXml(stringData);

                
            
                string fN =  GetTempDir() + "vsnetTempData_"+row.ToString()+".xml";
                
             
               // only the local copy is created everytime since it is rather small size.
                rData.Save(fN);
                srcfilename = fN;

               
               

            }
            catch
            {
                return rData;
            }

            return rData;
        }
/// <summary>
/// Decodes the COMPONENT bytes of the grid's current row and saves them to the single file
/// vsnetTempData.xml. button1_Click and gridAfterEdit both use it, so each call replaces the
/// previous file.
/// </summary>
private System.Xml.XmlDocument getVisualizer(out string srcfilename)
        {

            System.Xml.XmlDocument rData = new System.Xml.XmlDocument();
            rData.XmlResolver = null;
            srcfilename = "";

            try
            {
                CurrencyManager cm = (CurrencyManager)
                this.BindingContext[dataGrid1.Grid.DataSource, dataGrid1.Grid.DataMember];
                DataRowView dv = cm.Current as DataRowView;
                DataRow drow = dv.Row;
                
                byte[] byteData = new byte[0];
                // A COMPONENT value that is DBNull or not bytes gives null, which throws at the
                // next line and reaches the catch.
                byteData = drow["COMPONENT"] as byte[];
                byteData.GetUpperBound(0);
                string xmlwithxmlversion = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                string stringData;
                System.Text.UTF8Encoding bte = new System.Text.UTF8Encoding();
                stringData = bte.GetString(byteData).TrimStart('\uFEFF');
                //need to remove edbcdic signature
                if (stringData.Substring(0, 3) == "???")
                {
                    stringData = stringData.Substring(3, stringData.Length - 3);
                }
                // need to add xml version info
                if (stringData.IndexOf("<?xml version=") < 0)
                {
                    stringData = xmlwithxmlversion + stringData;
                }
                // write the xml file to a temp directory
                rData.PreserveWhitespace = true;
                rData.LoadXml(stringData);



                
                
                string fN =  GetTempDir() + "vsnetTempData.xml";
                
                // This file will be writed many and many times. therefore there is  not much benefit of  adding this subsequent version no. to the filename.  
               // only the local copy is created everytime since it is rather small size.
                rData.Save(fN);
                srcfilename = fN;

               
               

            }
            catch
            {
                return rData;
            }

            return rData;
        }



        private void _drChanged(object sender, DataRowChangeEventArgs e)
        {
        }

        /// <summary>
        /// Lists the namespace declarations on a node as rows of (selected, namespace), each
        /// starting selected. For example, a root with xmlns="A" and xmlns:b="B" gives two rows
        /// with values "A" and "B". A null node or a node with no inner XML gives null rather than
        /// an empty table.
        /// </summary>
        private DataTable getNameSpaces(XmlNode xNode )
        {
            DataTable dt = new DataTable();
            dt.TableName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CHOICE");
            dt.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("SELECTED_NAME_SPACE"), typeof(System.Boolean));
            dt.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("NAMESPACE"), typeof(System.String));
            object[] row = new object[2];

            if (xNode == null || xNode.InnerXml.Length == 0)
            {
                return null;
            }
            if (xNode.Attributes.Count > 0)
            {
                for (int i = 0; i < xNode.Attributes.Count; i++)
                {
                    // Any attribute whose name starts with "xmlns" counts, covering both the
                    // default and prefixed declarations.
                    if (xNode.Attributes[i].Name.StartsWith("xmlns"))
                    {
                        char[] splitchars = { '=' };
                        string[] attrvalues = xNode.Attributes[i].Name.Split(splitchars);
                        if (!attrvalues[0].Equals("xmlns"))
                        {
                            char[] splttrchar2 = { ':' };
                            attrvalues[0].Split(splttrchar2);
                        }
                        row = new object[2];
                        row[0] = true;
                        row[1] = xNode.Attributes[i].Value;

                        dt.Rows.Add(row);
                    }

                }
            }
            return dt;
        }

        /// <summary>
        /// Keys.ToString lists combined flags with commas, e.g. Alt+L gives "L, Alt", upper-cased
        /// to "L, ALT", so the text before the first comma is the plain key. A lone key has no
        /// comma and gives null.
        /// </summary>
        private string getKey(Keys keyData)
        {
            string mKey = keyData.ToString().Trim().ToUpperInvariant();
            int spot = mKey.IndexOf(",");
            if (spot == -1)
            {
                return null;
            }
            return mKey.Substring(0, spot);
        }
        /// <summary>
        /// For Alt combinations it takes the plain key, prefixes "&amp;" and looks it up in
        /// "SQ&amp;L": Alt+L gives "&amp;L", found at index 2, so focus moves to the editor's
        /// collapse/expand button. Alt+S gives "&amp;S", which is not found. Every key still goes
        /// on to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A result above 0 requires text before "ALT", which a key combined with Alt always
            // has, e.g. "L, ALT".
            if (keyData.ToString().ToUpperInvariant().IndexOf("ALT") > 0)
            {
                string altKey = getKey(keyData);
                altKey = "&" + altKey;
                Trace.WriteLine(altKey);
                if ("SQ&L".ToUpperInvariant().IndexOf(altKey.ToUpperInvariant()) > 0)
                {
                    this.ibmvsideCodeEditor1.CollapseExpandButton.Focus();
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void ibmvsideCodeEditor1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        }
    
    }
}
