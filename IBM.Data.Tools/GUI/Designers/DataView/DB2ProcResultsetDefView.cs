/*
 * Hosts one result-set definition widget for a DB2 procedure designer and ties it to the parent
 * designer's UserData array, whose slots hold the schema (2), a VSCommand (4), a VSConnection (6),
 * the unique procedure name (7), a DataSet (8) and a DataConn (9). InitializeTheChildren copies
 * the command, connection and names into the widget and hooks the activate and close handlers.
 * PostInitialize turns the DataConn into connection XML for both designer and widget, which
 * OnImportMethod later hands to the import dialog. FromObject, Discover, the import path and
 * PopulateResultDefFromDataset all feed columns into the widget's tree, and closing the designer
 * saves the widget's definitions.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Widgets;
using System.Data;
using System.Reflection;

namespace IBM.Data.Tools.GUI.Designers.DataView
{
	/// <summary>
	/// Code Information:
	///
	// * General: This View, or GUI, is similar to the IDB2TableMapView except 
	// * this code is used for Results definition of a DB2 Procedure. 
	// * (and the columns have some additional attributes).
	/// </summary>
	[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]		
	public class DB2ProcResultsetDefView : IBM.Data.Tools.GUI.Designers.IBMVSDesignerView
	{
		#region Private DataMembers
		/// <summary>
		/// The only child control; every other member of this view reads from or writes to it.
		/// </summary>
		private IBM.Data.Tools.db2vcmui.gui.DB2ResultsetDefWidget resultDef;
		/// <summary>
		/// Holds the VSCommand taken from UserData slot 4 in InitializeTheChildren; only its
		/// DbCommandInst is handed on, to the widget.
		/// </summary>
		private IBM.Data.Tools.Provider.Common.VSCommand cmd;
		/// <summary>
		/// Last UserData array read; InitializeTheChildren, Discover and OnImportMethod each
		/// overwrite it with a fresh read before indexing it.
		/// </summary>
		private object[] obj;
		#endregion

		#region Public Data Members and Accessors
		/// <summary>
		/// public property
		/// This property returns the DB2ResultDefControl instance.
		/// </summary>
		public IBM.Data.Tools.db2vcmui.gui.DB2ResultsetDefWidget ResultSetDefControl
		{
			// Returns the widget built in InitializeComponent, so it is set as soon as the
			// constructor finishes.
			get { return this.resultDef;}
		}
		#endregion

		#region Constructurs
		/// <summary>
		/// Constructor.
		/// </summary>
		public DB2ProcResultsetDefView()
		{
			// Builds the widget filling the view in CREATE mode and subscribes its Discover button
			// event before it is added to the controls.
			InitializeComponent();
		}
		#endregion

		#region Methods/Routines
        /// <summary>
        /// Overrides IBMVSDesignerView.NLSize().
        /// Sets the designer title.
        /// </summary>
        public override void NLSize()
        {
            // The title text comes from the localized resource key, so it follows the current
            // language resources.
            this.DesignerTitle = CNLS.loadString("RESULT_DEFS_CAP");
        }

        /// <summary>
        /// Assigns the keyboard hotkeys to the designer.
        /// </summary>
        public override void Accesselize()
        {
			// Each call pairs a localized shortcut string with one widget control and its
			// localized label, covering the buttons, the definitions tree and the property keys.
			AssignTheHotKey(CNLS.loadString("ADD_BUTTON_SHORTCUT"), this.resultDef.AddButton, CNLS.loadString("ADD_BUTTON"));
            AssignTheHotKey(CNLS.loadString("REMOVE_BUTTON_SHORTCUT"), this.resultDef.RemoveButton, CNLS.loadString("REMOVE_BUTTON"));
            AssignTheHotKey(CNLS.loadString("MOVEDOWN_BUTTON_SHORTCUT"), this.resultDef.MoveDownButton, CNLS.loadString("MOVEDOWN_BUTTON"));
            AssignTheHotKey(CNLS.loadString("MOVEUP_BUTTON_SHORTCUT"), this.resultDef.MoveUpButton, CNLS.loadString("MOVEUP_BUTTON"));
			AssignTheHotKey(CNLS.loadString("IMPORT_BUTTON_SHORTCUT"), this.resultDef.ImportButton, CNLS.loadString("IMPORT_BUTTON"));
            AssignTheHotKey(CNLS.loadString("RESULT_DEFS_SHORTCUT"), this.resultDef.ResultsetDefTree, CNLS.loadString("RESULT_DEFS"));
            AssignTheHotKey(CNLS.loadString("PROPERTIES_SHORTCUT"), this.resultDef.PropertyKeys, CNLS.loadString("PROPERTIES"));
			// Unlike the pairs above, this call uses the same resource key for both the shortcut
			// and the label.
			AssignTheHotKey(CNLS.loadString("BUTTON_DISCOVER"), this.resultDef.DiscoverButton, CNLS.loadString("BUTTON_DISCOVER"));
        }	

		/// <summary>
		/// Generated Code.
		/// This method is called from the constructor to initialize all the child controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.resultDef = new IBM.Data.Tools.db2vcmui.gui.DB2ResultsetDefWidget();
			this.SuspendLayout();
			// 
			// resultDef
			// 
			this.resultDef.CodeGenerator = null;
			this.resultDef.DataConnectionXML = null;
			this.resultDef.Dock = DockStyle.Fill;
			this.resultDef.ExpandInitially = true;
			this.resultDef.IncludeConnectionXML = true;
			this.resultDef.ListOfDataMappingObjects = null;
			this.resultDef.Location = new System.Drawing.Point(0, 0);
			this.resultDef.MasterModelDOM = null;
			this.resultDef.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.resultDef.ModelDOMXpath = null;
			this.resultDef.Name = "resultDef";
			this.resultDef.OriginalMasterModelDOM = null;
			this.resultDef.Sectionlize = false;
            this.resultDef.Size = new System.Drawing.Size(532, 357);
			this.resultDef.TabIndex = 0;
			this.resultDef.UIManager = null;
			this.resultDef.Value = null;
			this.resultDef.XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";

            this.resultDef.DiscoverButtonClicked += new DB2ResultsetDefWidget.DiscolverButtonEventHandler(resultDef_DiscoverButtonClicked);
            
            // 
			// DB2ProcResultsetDefView
			// 
			this.Controls.Add(this.resultDef);
            this.Name = "DB2ProcResultsetDefView";
            this.Size = new System.Drawing.Size(532, 357);
			this.ResumeLayout(false);
		}

        /// <summary>
        /// Populates the result definitions with the discovered columns held in the designer's user data.
        /// </summary>
        /// <param name="obj"></param>
		public override void FromObject(BravoZa.Core obj)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "FromObject"); 
			// Any exception in the block, including a bad slot read, is only written to the error
			// trace, so the exit trace below still runs.
			try
			{

					object[] oobj = this.ParentDesigner.UserData;
					if(oobj == null || oobj.Length < 7)
					{
						return;
					}

					// Reads slot 8 although the check above only ensures 7 entries; the as-cast
					// yields null when the slot holds something other than a DataSet, and that
					// null goes on to the widget.
					System.Data.DataSet ds = oobj[8] as DataSet;		
					this.resultDef.PopulateTheTreeWithDiscoveredColumns(ds);					

			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceError, e.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceInfo, "Exit: FromObject"); 
		}

        /// <summary>
        /// Implements the all the children of this GUI class
        /// </summary>
        /// <param name="manager">Manager of this Designer</param>
        /// <param name="xPath">Root xPath reprenseting the Designer Core Element</param>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "InitializeTheChildren");
			VsaiDB2Trace.FncEntry(109);
            try
			{
                // Both handlers are attached before UserData is read, so they stay hooked even
                // when the reads below fail and the catch swallows the error.
                this.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.resultDef_OnActivateHandler);
				this.OnCloseHandler +=new IBMVSDesignerCore.CloseDesignerEventHandler(this.resultDef_OnCloseHandler);
                     
                    obj = this.ParentDesigner.UserData;
					VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.MAIN).TraceInfo); 
					if (obj == null)
					{
						VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROCEDURE).TraceError, "InitializeTheChildren: this.ParentDesigner.UserData is null");
						VsaiDB2Trace.FncData(109, 1, "InitializeTheChildren: this.ParentDesigner.UserData is null");
						// This throw lands in the method's own catch, so it only reaches the error
						// trace and the caller sees a normal return.
						throw new Exception("InitializeTheChildren: this.ParentDesigner.UserData is null");
					}

                    // If slot 4 is not a VSCommand, cmd is null and the dereference on the next
                    // line throws; the catch logs it and the widget's connection and names are
                    // left unset.
                    cmd = obj[4] as IBM.Data.Tools.Provider.Common.VSCommand;
                    IBM.Data.Tools.Provider.Common.VSConnection conn = obj[6] as IBM.Data.Tools.Provider.Common.VSConnection;
                    resultDef.Command = cmd.DbCommandInst;
                    // The widget receives the same connection twice: once to fill its data types
                    // and once stored as vsConn.
                    resultDef.PopulateDataType(conn);
                    resultDef.vsConn = conn;

                    string schemaName = "";
                    string uniqueName = "";
                    // ToString on an empty slot throws NullReferenceException, which is logged and
                    // stops the remaining assignments.
                    schemaName = obj[2].ToString();
                    uniqueName = obj[7].ToString();
                    resultDef.SchemaName = schemaName;
                    resultDef.UniqueProcedureName = uniqueName;
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceError, e.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceInfo, "Exit: InitializeTheChildren"); 
			VsaiDB2Trace.FncRetcode(109, 0);
		}		

        /// <summary>
        /// To be Overridden Implemeted by this code GUI class.
        /// </summary>
		protected override void PostInitialize()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "PostInitialize"); 
			VsaiDB2Trace.FncEntry(110);
			try
			{
                // Connection XML is only set up when the parent is a DataViewDesigner; any other
                // parent leaves both copies unchanged.
                DataViewDesigner callerDesigner = this.ParentDesigner as DataViewDesigner;

                if (callerDesigner != null)
                {
                    object[] o = this.ParentDesigner.UserData;
                    if (o == null)
                        return;
                    if (o.Length < 7)
                        return;

                    // A direct cast, so a slot holding another type throws InvalidCastException
                    // (logged below), while a null slot just skips the XML step.
                    IBM.Data.Tools.BravoZa.DataConn conn = (IBM.Data.Tools.BravoZa.DataConn) o[9];
                    if (conn != null)
                    {
                        // Serializes the DataConn into an XmlDocument whose InnerXml becomes the
                        // connection description for designer and widget.
                        XmlDocument doc = XmlObjectUtil.CreateXmlDocument(conn);
                        if (doc != null)
                        {
                           // The designer's copy is what OnImportMethod passes to
                           // IBMVSTblMappingImport.Init, so the import dialog depends on this step
                           // having run.
                           this.ParentDesigner.DataConnectionXML = doc.InnerXml;
                        }
                        this.resultDef.DataConnectionXML = doc.InnerXml;
                    }
                } 
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceError, e.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceInfo, "Exit: PostInitialize"); 
			VsaiDB2Trace.FncRetcode(110, 0);

		}

        /// <summary>
        /// This method handles the "Discover" from the main menu
        /// </summary>
        public void Discover()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceInfo, "Enter: discover");
            try
            {
    
                // Re-reads slots 6, 2 and 7 from UserData instead of reusing what
                // InitializeTheChildren copied into the widget.
                obj = this.ParentDesigner.UserData;
                IBM.Data.Tools.Provider.Common.VSConnection vsConn = obj[6] as IBM.Data.Tools.Provider.Common.VSConnection;

                string schemaName = "";
                string uniqueName = "";
                schemaName = obj[2].ToString();
                uniqueName = obj[7].ToString();

                // The dialog is opened in Discovery mode. In that mode the widget's Result is read
                // back as the DataSet of discovered columns.
                ProcedureRunOptionsDlg genResult = new ProcedureRunOptionsDlg(ProcParamDataView.MODE.Discovery, vsConn, schemaName, uniqueName);
                ProcParamDataView m_genResult = genResult.ProcedureRuntOptionWidget;
                
                // ShowDialog is modal, so Result is read only after the dialog has closed.
                genResult.ShowDialog();
                object result = m_genResult.Result;
                if(result == null)
                    return; // this means that the user pressed cancel.
                // code to display the discovered 
                DataSet ds = result as DataSet;
                this.resultDef.PopulateTheTreeWithDiscoveredColumns(ds);

            }
            catch(Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceError, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceInfo, "Exit: PopulateResultDefFromDataset"); 

        }

        /// <summary>
        /// Event that handles the Import or Modify button.
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Event Arguments</param>
        private void resultDef_DiscoverButtonClicked(object sender, EventArgs e)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceInfo, "resultDef_DiscoverButtonClicked");
            try
            {
                // The widget's Discover button is routed to the table import path, not to
                // Discover.
                this.OnImportMethod(sender, e);
            }
            catch(Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceError, ex.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceInfo, 
                "Exit: resultDef_DiscoverButtonClicked"); 
        }

        /// <summary>
        /// Imports result columns from tables chosen in the import dialog.
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Event Arguments</param>
        public void OnImportMethod(object sender, EventArgs e)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "OnImportMethod"); 
            try
            {
                obj = this.ParentDesigner.UserData;
                VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.MAIN).TraceInfo); 

                // The using block disposes the import dialog on every exit, including the early
                // return on Cancel.
                using (IBMVSTblMappingImport frmImport = new IBMVSTblMappingImport())
                {
                    // The dialog works with the widget's own SQL analyzer instead of creating one.
                    frmImport.SetSQLAnalyzer(resultDef.SQLAnalyzer);
                    // Passes the designer's connection XML set in PostInitialize, a localized
                    // title and the schema from UserData slot 2.
                    frmImport.Init(this.ParentDesigner.DataConnectionXML, CNLS.loadString("IMPORT"), obj[2].ToString());
                    frmImport.ShowDialog();

                    // Only Cancel aborts; any other dialog result passes the chosen tables on to
                    // the widget.
                    if(frmImport.DialogResult == DialogResult.Cancel)
                        return;

                    ArrayList listOfImportedTables = frmImport.ListOfImportedTables;
                    resultDef.AddImportedResultCol(listOfImportedTables);
                }
                
            }
            catch(Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceError, ex.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "Exit: OnImportMethod"); 
        }

        /// <summary>
        /// This method will populate the Result Def Designer from the passed data set.
        /// This helps in obtaining the metadata information from the custom dialog
        /// </summary>
        /// <param name="ds">The dataset.which will be populated in result Defs designer.</param>
        public void PopulateResultDefFromDataset(DataSet ds)
        {
            // A public entry for callers that already hold a DataSet; it makes the same widget
            // call as FromObject and Discover, and exceptions are logged rather than rethrown.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "PopulateResultDefFromDataset"); 
            try
            {
                // code to display the discovered 
                this.resultDef.PopulateTheTreeWithDiscoveredColumns(ds);
            }
            catch(Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceError, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "Exit: PopulateResultDefFromDataset"); 
        }

        /// <summary>
        /// Event handler:
        /// When the close event is fired... this method is called..
        /// Save all changes to the DOM....
        /// </summary>
        /// <param name="sender">Desigenr that is sending us this message...</param>
        /// <param name="args">any args</param>
        private void resultDef_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "resultDef_OnCloseHandler"); 
            try
            {
                // A failing save is only written to the error trace; the handler itself returns
                // normally.
                this.SaveToModel();
            }
            catch(Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceError, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "Exit: resultDef_OnActivateHandler"); 
        }

        /// <summary>
        /// Unlike the close handler, this has no try block, so exceptions from SaveResultSetDef
        /// reach the caller.
        /// </summary>
        public void SaveToModel()
        {
            this.resultDef.SaveResultSetDef();
        }


        /// <summary>
        /// Sets the Visible property of the toolbar "Discover" to true.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool resultDef_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "resultDef_OnActivateHandler"); 
            try
            {

                // If the parent is not a DataViewDesigner, callerDesigner is null and the next
                // line throws, which the catch logs, leaving the toolbar untouched.
                DataViewDesigner callerDesigner = this.ParentDesigner as DataViewDesigner;

                ArrayList barList = callerDesigner.ListOfToolBarItems;
                foreach(IBMVSDesignerToolBarItem item in barList)
                {
                    // Items are matched by exact localized label text, so a toolbar item is
                    // affected only when its label equals the same resource string.
                    if(item.ToolBarItemLabel.Equals(CNLS.loadString("DISCOVER")))
                    {
                        item.Enabled=true;
                        item.Visible=true;
                    }
                    // Export data and the script execute command are disabled but keep their
                    // current visibility, while Discover is both enabled and shown.
                    if(item.ToolBarItemLabel.Equals(CNLS.loadString("EXPORT_DATA_TOOLBAR_LABEL"))) 
                    {
                        item.Enabled = false;
                    }
                    if(item.ToolBarItemLabel.Equals(CNLS.loadString("TOOLBAR_EXECUTE_SCRIPT_CMD")))
                    {
                        item.Enabled = false;
                    }
                }
            }
            catch(Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceError, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch (VSComponent.PROC_RESULTSET).TraceInfo, "Exit: resultDef_OnActivateHandler"); 
            // Returns true on every path, including after an exception has been logged.
            return true;
        }
		#endregion
	}
}
