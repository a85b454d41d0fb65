/*
 * Hosts a collapsible-section control that collects input values for a DB2 or Informix stored
 * procedure or user-defined function in an editable grid, optionally runs pre-run and post-run SQL
 * around it, and executes the routine. The constructor builds the sections. A caller sets SpName
 * and the routine flags, then calls InitializeRunOptions, which stores the connection and names,
 * obtains the command and calls initGrid to fill one row per input parameter, attaching each
 * parameter object to its row. ExecuteCommand then walks the command's parameters in the same
 * order as the grid rows, assigns values, builds a call text, runs the routine, sets Result, and
 * saves the grid as options for readUserOption to restore next time. The grid event handlers keep
 * the NULL and DEFAULT check boxes exclusive and colour the Value cell.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using C1.Win.C1FlexGrid;

using IBM.Data.Tools.db2vcmui.gui.ArraySupport;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Widgets;
using IBM.Data.DB2;
using IBM.Data.Informix;
using IBM.Data.Tools.DataType.Common;
using EnvDTE;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// Summary description for ProcParamDataView.
    /// </summary>
    public class ProcParamDataView : IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager
	{
        /// <summary>
        /// The routine command whose Parameters collection defines the grid rows and is executed by
        /// ExecuteCommand; assigned by either InitializeRunOptions overload.
        /// </summary>
        public VSCommand vsCmd;
        /// <summary>
        /// Connection used for the catalog query, the folder providers, option storage and
        /// execution; InitializeRunOptions rejects null before assigning it.
        /// </summary>
        public VSConnection vsCon;
        /// <summary>
        /// ExecuteCommand assigns values in every mode; ExecuteForDebug stops there, Discovery
        /// derives result sets, and any other value, ParamInput included, takes the execution path.
        /// </summary>
        public enum MODE {ExecuteForDebug, Execute, Discovery, ParamInput };
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Used by ParamDataGrid_ButtonClicked to pick a file whose path is written to the Value
        /// cell behind filePattern.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Created in initGrid with light grey colours.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle m_StyleGray;
        /// <summary>
        /// Window-coloured style that the handlers put on a Value cell once its row is not NULL; it
        /// is null until initGrid has run.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle m_StyleWhite;
        /// <summary>
        /// Style whose ComboList of "..." gives cells an ellipsis button; created in initGrid.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle m_StyleEdit;
        private Object[] obj;
        /// <summary>
        /// Backing field of Result.
        /// </summary>
        private Object userData;
        /// <summary>
        /// Schema passed to every provider call and written into ToXml and the Discovery rows.
        /// </summary>
        private String schemaName = "";
        /// <summary>
        /// Filled from the spname argument of InitializeRunOptions, not from SpName; used for
        /// option storage, execution and name lookups.
        /// </summary>
        private String procSpecificName = "";
        /// <summary>
        /// Set only through SpName; used in the package query of removeColidSection and passed to
        /// the command builders.
        /// </summary>
        private String spName = "";
        /// <summary>
        /// Prefix that marks a Value cell as a file reference; every check upper-cases both sides,
        /// so the match ignores case.
        /// </summary>
        private string filePattern = "File://";
        /// <summary>
        /// Key that AddSection returned for the collection section; removeColidSection hands it
        /// back to RemoveSection.
        /// </summary>
        private String colKey = "";
        /// <summary>
        /// When not null, ExecuteCommand sets it as the current routine version for procedures and
        /// resets it to null in its finally block.
        /// </summary>
        private string procVersion;

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern uint SetFocus(int hWnd);

        #region Miscellaneous Variables
        /// <summary>
        /// Replaced by the mode passed to InitializeRunOptions.
        /// </summary>
        private ProcParamDataView.MODE m_mode = ProcParamDataView.MODE.Execute;
        #endregion 
 	 
        #region Properties
        /// <summary>
        /// Must be set before InitializeRunOptions, because removeColidSection and the command
        /// builders read it during that call.
        /// </summary>
        public string SpName
        {
			get { return spName;}
            set { spName = value; }
        }
        /// <summary>
        /// Null until InitializeRunOptions assigns the inner grid of procedureDataViewWidget1;
        /// every handler and Accesselize dereference it.
        /// </summary>
        private GridControlWidget ParamDataGrid;
        /// <summary>
        /// Returns null before InitializeRunOptions has run.
        /// </summary>
        public GridControlWidget ParameterGrid
        {
            get { return ParamDataGrid; }
        }

        #endregion
        #region Widgets

        #region Designer Variables

        /// <summary>
        /// Holds the sections; after each AddSection its CollapseExpandButton refers to the button
        /// of the section just added, which is why the constructor reads it immediately after every
        /// call.
        /// </summary>
        private IBM.Data.Tools.GUI.Designers.IBMVSCollapsingControlUIManager uiManager;
		private System.Windows.Forms.Button preScriptSectionButton;
		private System.Windows.Forms.Button postScriptSectionButton;
		private System.Windows.Forms.Button ParamSectionButton;
		private System.Windows.Forms.Button commitTransSectionButton;

        private System.Windows.Forms.Button collectionSectionButton;
		
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #endregion 

        #region correction for issue 15

        /// <summary>
        /// Both flags must be set before InitializeRunOptions: they pick the command builder,
        /// decide whether initGrid adds a DEFAULT column, select the provider for execution and
        /// options, and change the row width in initGrid.
        /// </summary>
        public bool RoutineCmdScalarUDF = false;
        public bool RoutineCmdTableUDF = false;
        #endregion

		/// <summary>
		/// Discovery mode stores the derived DataSet here as well as in Result.
		/// </summary>
		private Object reultset;

        /// <summary>
        /// With isProcParamDialogOnlyForInput false, it adds commit, pre-script, parameter grid and
        /// post-script sections; with true, it adds only an enlarged parameter grid. The collection
        /// section is added first in both cases and stays hidden until removeColidSection either
        /// shows or removes it.
        /// </summary>
        public ProcParamDataView(bool isProcParamDialogOnlyForInput = false)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			procedureDataViewWidget1.Height = procedureDataViewWidget1.Height + 8;
            //collectinIDWidget Section and collectionControl
            String storeKey = "";
            // Added before the other sections so that its key can be captured and the section
            // removed later for non-z/OS servers and UDFs.
            collWidget = new CollectionOptionsWidget();
            collWidget.Height = 54;
            this.uiManager.AddSection(CNLS.loadString( "DEPLOY_COLID" ), collWidget, out storeKey, true);
            // storeKey is reused by every later AddSection, so the collection key has to be copied
            // out here.
            colKey = storeKey;
            collWidget.Visible = false;
            // Read right after AddSection, because the next AddSection replaces
            // CollapseExpandButton.
            collectionSectionButton = this.uiManager.CollapseExpandButton;

			chkCommit.TabIndex = 1;

			preScript.Height = preScript.Height + 10;
			
			// Set before the remaining sections are added, so those sections are built in dialog
			// form.
			uiManager.IsForDialog = true;
            if (!isProcParamDialogOnlyForInput)
            {

                // Commit section first, so the order on screen is commit, pre-script, grid,
                // post-script.
                this.uiManager.AddSection(CNLS.loadString("PROC_COMMIT"), this.chkCommit, out storeKey, true);

                this.commitTransSectionButton = this.uiManager.CollapseExpandButton;
                //PreScript Section
                this.uiManager.AddSection(CNLS.loadString("PARAM_PRE_SCRIPT"), this.preScript, out storeKey, true);
                this.preScriptSectionButton = this.uiManager.CollapseExpandButton;
                //Parameter Grid Section
                this.uiManager.AddSection(CNLS.loadString("PARAM_INPUT_GRID"), this.procedureDataViewWidget1, out storeKey, false);
                this.ParamSectionButton = this.uiManager.CollapseExpandButton;
                this.procedureDataViewWidget1.Controls[0].TabIndex = 0;
                //postScriptSection
                this.uiManager.AddSection(CNLS.loadString("PARAM_POST_SCRIPT"), this.postScript, out storeKey, true);
                this.postScriptSectionButton = this.uiManager.CollapseExpandButton;

                // The mnemonic ampersand is stripped for screen readers, so a loaded text such as
                // "&Commit" becomes "Commit".
                this.commitTransSectionButton.AccessibleName = CNLS.loadString("PROC_COMMIT").Replace("&", "");
                this.commitTransSectionButton.AccessibleDescription = CNLS.loadString("PROC_COMMIT").Replace("&", "");
                this.procedureDataViewWidget1.Controls[0].TabIndex = 0;

                this.preScriptSectionButton.AccessibleName = CNLS.loadString("PARAM_PRE_SCRIPT").Replace("&", "");
                this.preScriptSectionButton.AccessibleDescription = CNLS.loadString("PARAM_PRE_SCRIPT").Replace("&", "");

                this.ParamSectionButton.AccessibleName = CNLS.loadString("PARAM_INPUT_GRID").Replace("&", "");
                this.ParamSectionButton.AccessibleDescription = CNLS.loadString("PARAM_INPUT_GRID").Replace("&", "");

                this.postScriptSectionButton.AccessibleName = CNLS.loadString("PARAM_POST_SCRIPT").Replace("&", "");
                this.postScriptSectionButton.AccessibleDescription = CNLS.loadString("PARAM_POST_SCRIPT").Replace("&", "");
            }
            else
            {
                // In input-only mode the grid is the only section, so it is given the full 605 by
                // 350 area.
                this.procedureDataViewWidget1.Size = new Size(605, 350);
                //Parameter only
                this.uiManager.AddSection(CNLS.loadString("PARAM_INPUT_GRID"), this.procedureDataViewWidget1, out storeKey, false);
                this.ParamSectionButton = this.uiManager.CollapseExpandButton;
                this.procedureDataViewWidget1.Controls[0].TabIndex = 0;

                this.ParamSectionButton.AccessibleName = CNLS.loadString("PARAM_INPUT_GRID").Replace("&", "");
                this.ParamSectionButton.AccessibleDescription = CNLS.loadString("PARAM_INPUT_GRID").Replace("&", "");
            }



            #region handlerdefination
            // These handlers are attached to the inner grid in the constructor, yet they read the
            // ParamDataGrid field and m_StyleWhite; both are set by InitializeRunOptions and
            // initGrid, which must run before the grid is used.
            procedureDataViewWidget1.ParamDataGrid.Grid.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(Grid_KeyPressEdit);
            //paint always call every time if one cell is gotten focus
            procedureDataViewWidget1.ParamDataGrid.Grid.Paint += new PaintEventHandler(Grid_Paint);
            //cell begin eidt
            procedureDataViewWidget1.ParamDataGrid.GridBeforeEdit += new GridControlWidget.BeforeEditEventHandler(ParamDataGrid_GridBeforeEdit);
            //always fire before the celll is edited
            procedureDataViewWidget1.ParamDataGrid.Grid.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(Grid_StartEdit);
            // Subscribed with an empty body.
            procedureDataViewWidget1.ParamDataGrid.Grid.ChangeEdit += new EventHandler(Grid_ChangeEdit);
            procedureDataViewWidget1.ParamDataGrid.Grid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(Grid_AfterEdit);
            #endregion handler

        }
        #region const response to grid opration

        private void Grid_ChangeEdit(object sender, EventArgs e)
        {
        }

        //respond even if customer scorll the panel change the edit
        private void Grid_AfterEdit(object sender, RowColEventArgs e)
        {
            // Runs only when a DEFAULT column exists, which initGrid adds for LUW 9.7 or later
            // procedures.
            if (ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]!=null)
            { 
                //click a null cell to effect default value
			if(procedureDataViewWidget1.ParamDataGrid.Grid.Col == ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("NULL"))+1 && 
              (bool)ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]]==true) 
				{
                    // Ticking NULL clears DEFAULT, so a row is never left asking for both.
                    ParamDataGrid.DataSource.Rows[e.Row - 1][ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]] = false;
                }
                // Uses the grid's current column rather than e.Col, so the test applies to the
                // cell that has focus.
                if (procedureDataViewWidget1.ParamDataGrid.Grid.Col == ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("DEFAULT")) + 1 &&
                 (bool)ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]] == true)
                {
                    // The reverse rule: ticking DEFAULT clears NULL.
                    ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] = false;
                }
            }
            }
        /// <summary>
        /// When editing starts in the Value column, the row's NULL and DEFAULT flags are cleared,
        /// so typing a value implies a real value.
        /// </summary>
        private void Grid_StartEdit(object sender, RowColEventArgs e)
        {
            
           if(procedureDataViewWidget1.ParamDataGrid.Grid.Col == ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1)
            {
                C1.Win.C1FlexGrid.CellStyle cs=null;
                // A style named "s1" with a white background is added and applied at the current
                // row.
                cs=procedureDataViewWidget1.ParamDataGrid.Grid.Styles.Add("s1");
                cs.BackColor = System.Drawing.Color.White;
                C1.Win.C1FlexGrid.CellRange cr=new C1.Win.C1FlexGrid.CellRange();
                // Grid column 5 is a fixed index; in the basic layout (name, datatype, direction,
                // NULL, Value) Value is DataTable column 4, which is grid column 5.
                cr = procedureDataViewWidget1.ParamDataGrid.Grid.GetCellRange(procedureDataViewWidget1.ParamDataGrid.Grid.Row, 5);
                cr.Style = cs;
					// The NULL column is written without checking that it exists, while the
					// optional DEFAULT column is checked first.
					ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] = false; 
                    if (ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")] != null)
                        ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]] = false;
            
            } 

        }
        //draw the white cell,need paint event on the grid
        private void Grid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Repaints run often, so this keeps the focused Value cell white whenever the row's
            // NULL flag is false. The NULL cell is cast directly to bool.
            if (procedureDataViewWidget1.ParamDataGrid.Grid.Col == ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1
                && 
                (bool)ParamDataGrid.DataSource.Rows[procedureDataViewWidget1.ParamDataGrid.Grid.Row - 1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] == false)
            {
                //change the cell style to white
                procedureDataViewWidget1.ParamDataGrid.Grid.SetCellStyle(procedureDataViewWidget1.ParamDataGrid.Grid.Row, ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1, m_StyleWhite);

            }
        }
        //KeyPressEvent
        private void Grid_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e)
        {
            // A key press in the NULL cell's editor clears that row's NULL and DEFAULT flags in
            // the data, then refreshes the grid so the check boxes redraw.
            if (e.Col == ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("NULL")) + 1)
            {
                ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] = false;

                    if(ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]!=null)
                    ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]] = false;
                //refresh control
                this.ParamDataGrid.Grid.Refresh(); 
            }
        }

        /// <summary>
        /// Subscribed both in the constructor and in initGrid on the same widget, so it can run
        /// more than once per edit; it only sets a style, so repeated runs end in the same state.
        /// </summary>
        private void ParamDataGrid_GridBeforeEdit(object sender, RowColEventArgs e)
        {
            //set the cell style
            if ((bool)ParamDataGrid.DataSource.Rows[e.Row-1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] == false)
                {
                    // A row that uses DEFAULT keeps its current look; only a row with neither NULL
                    // nor DEFAULT gets a white Value cell.
                    if (ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")] != null &&
                        (bool)ParamDataGrid.DataSource.Rows[e.Row - 1][ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]] == true)
                        return;
                    // e.Row is passed straight through as a grid row, while the data rows above
                    // use e.Row - 1.
                    ParamDataGrid.Grid.SetCellStyle(e.Row, ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1, m_StyleWhite);
                }

        }
       
        #endregion




        #region Designer generated code

     
        /// <summary>
        /// Exposes the check box inside the commit section.
        /// </summary>
        public Control CommitAfterExecutionControl
        {
            get { return chkCommit.CommitCheckbox; }
        }
        /// <summary>
        /// The check box's Text holds a boolean as text; bool.Parse accepts "True" or "False" in
        /// any case and throws FormatException for anything else. ExecuteCommand parses it the same
        /// way.
        /// </summary>
        public bool CommitAfterExecution
        {
            get { return bool.Parse(chkCommit.CommitCheckbox.Text); }
        }
        private IBM.Data.Tools.Widgets.CommitTransOptionsWidget chkCommit;
        private IBM.Data.Tools.GUI.Designers.ProcedureParamWidget.ProcedureDataViewWidget procedureDataViewWidget1;
        private db2vcmui.gui.IBMVSSQLEditor postScript;
        private db2vcmui.gui.IBMVSSQLEditor preScript;
        private CollectionOptionsWidget collWidget;
        /// <summary>
        /// Set true by removeColidSection when a z/OS procedure's collection list is loaded;
        /// ClearPath and the dropdown handler act only when it is true.
        /// </summary>
        private bool is390 = false;
        /// <summary>
        /// Computed in initGrid; it gates DEFAULT handling, removal of default parameters and the
        /// final rebuild of the call text in ExecuteCommand.
        /// </summary>
        private bool isLUWv97orGreater = false;

        /// <summary>
        /// Remove collectionID section if the object is for UDF
        /// </summary>
        private void removeColidSection()
        {
            //if src platform is z/os
            if (this.vsCon.DataConn.DbPlatformName == "OS390")
            {
                // On z/OS a UDF gets no collection choice and its section is removed; a procedure
                // gets a combo of the collections that hold packages named after it.
                if (RoutineCmdScalarUDF || RoutineCmdTableUDF)
                {
                    try
                    {
                        // A failed removal is ignored, leaving the hidden section in place.
                        this.uiManager.RemoveSection(colKey);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        // is390 is set before the query, so it stays true even if the query throws
                        // and the catch below swallows the error.
                        is390 = true;
                        // Single quotes are doubled and % is appended for a prefix match, so a
                        // name O'X becomes the pattern 'O''X%'. A null SpName becomes the empty
                        // string, giving the pattern '%'.
                        VSCommand vsCmd = vsCon.CreateCommand("select distinct collid from sysibm.syspackage where name like '" + (spName ?? "").Replace("'", "''") + "%'");

                        DataTable dt = vsCmd.GetDataTable();
                        collWidget.Visible = true;
                        // The selection from this combo is read later through
                        // collWidget.CommitCheckbox.Text.
                        collWidget.PopulateCollectionIds(dt);
                        collWidget.TabIndex = 1;
                        // The section grows by 40 pixels to fit the combo.
                        collWidget.Height = collWidget.Height + 40;

                        // Choosing a collection adds it to the package path as soon as the
                        // dropdown closes.
                        collWidget.cmbCombo.DropDownClosed += new EventHandler(cmbCombo_DropDownClosed);
                    }
                    catch
                    {

                    }
                }
            }
            //if src platform is LUW
            else
            {
                // Servers other than z/OS never use a package collection, so the section is
                // removed.
                try
                {
                    this.uiManager.RemoveSection(colKey);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Called after a run from the grid's button; if a collection was chosen on z/OS, it resets
        /// CURRENT PACKAGE PATH to a single blank. Errors returned by ExecuteScript appear in a
        /// message box, and exceptions are swallowed.
        /// </summary>
        public void ClearPath()
        {
            try
            {
                if (this.is390 && collWidget.CommitCheckbox.Text.Length > 0)
                {
                    String cmdText = "SET CURRENT PACKAGE PATH = ' '";
                   String strErr= vsCon.ExecuteScript(cmdText);
                    if (strErr != null && strErr.Length > 0)
                    {
                        MessageBox.Show(this, strErr, CNLS.loadString("DATA_VIEW_PARAM_SELECTION"));
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Each close of the dropdown appends the chosen collection, so repeated choices build up
        /// until ClearPath resets the path. Example: choosing C1 and then C2 runs the SET statement
        /// twice and leaves both on the path.
        /// </summary>
        private void cmbCombo_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                if (this.is390 && collWidget.CommitCheckbox.Text.Length > 0)
                {
                    // Quotes in the collection name are doubled, so A'B is sent as 'A''B'.
                    String cmdText = "SET CURRENT PACKAGE PATH = CURRENT PACKAGE PATH,'" + collWidget.CommitCheckbox.Text.Replace("'", "''") + "'";
                    String strErr = vsCon.ExecuteScript(cmdText);
                    if (strErr != null && strErr.Length > 0)
                    {
                        MessageBox.Show(this, strErr, CNLS.loadString("DATA_VIEW_PARAM_SELECTION"));
                    }
                }

            }
            catch { }
        }

        #endregion

        #region initialization

        /// <summary>
        /// Checks the schema, routine name and connection, stores them, builds the command that
        /// fits the routine flags, serialises the connection for the script editors, and fills the
        /// grid. Every exception, its own included, is rethrown as ArgumentException with a
        /// "ProcedureParam:" prefix, so a null schema gives the message
        /// "ProcedureParam:ProcedureParam:schemaName is null".
        /// </summary>
        public void InitializeRunOptions(MODE mode, VSConnection vsconn,  string schemaname, string spname, string version)
        {
            try
            {
                // Assigned first, so initGrid and the handlers find the grid.
                ParamDataGrid = procedureDataViewWidget1.ParamDataGrid;

                m_mode = mode;

                if (schemaname == null)
                {
                    throw new ArgumentException("ProcedureParam:schemaName is null");
                }

                schemaName = schemaname;

                if (spname == null)
                {
                    throw new ArgumentException("ProcedureParam:sp ame is null");
                }

                // The spname argument becomes procSpecificName; the SpName property is a separate
                // value.
                procSpecificName = spname;

                if(vsconn == null)
                {
                    throw new ArgumentException("ProcedureParam:vsconn is null");
                }
                // A null version means ExecuteCommand does no version switching.
                procVersion = version;

                vsCon =vsconn;

                bool supportsLenArgs = false;

                // vsCon has already been checked above; supportsLenArgs matters only for scalar
                // UDFs.
                if (vsCon.DataConn != null && vsCon != null && vsCon.DataConn.VsConnInst.ListOfFeatures != null)
                {
                    supportsLenArgs = vsCon.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.StoredProcedureSupportLenArgs);
                }

                //issue 15.
                if (RoutineCmdTableUDF)
                {
                    removeColidSection();
                    // UDF builders take (schema, specific name, SpName), while the procedure
                    // builder below takes (schema, SpName, specific name).
                    vsCmd = vsCon.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, procSpecificName, spName);
                }
                else if (RoutineCmdScalarUDF)
                {
                    removeColidSection();
                    // When the server supports length arguments, a different scalar command
                    // builder is used.
                    if (supportsLenArgs)
                        vsCmd = vsCon.FuncFolderProvider.GetRunRoutineCmdIDSSPLFunc(schemaName, procSpecificName, spName);
                    else
                        vsCmd = vsCon.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, procSpecificName, spName);
                }
                else
                {
                    removeColidSection();
                    vsCmd = vsCon.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, spName, procSpecificName);
                }

                // If serialisation fails or there is no DataConn, DataConnectionXML keeps its
                // previous value, and initGrid passes that value to the script editors.
                DataConn vsdataconn = vsCon.DataConn;
                XmlDocument cp = null; 

                if (vsdataconn != null)
                {
                    try
                    {
                        cp = XmlObjectUtil.CreateXmlDocument(vsdataconn);
                    }
                    catch (Exception)
                    {
                    } 

                    if (cp != null)
                    {
                        this.DataConnectionXML = cp.InnerXml; 
                    }
                }
				
                // Runs last, because it needs vsCmd, vsCon and the routine flags set above.
                this.initGrid();
            }
            catch (Exception  e)
            {
                throw new ArgumentException("ProcedureParam:" + e.Message);
            }
        }

        /// <summary>
        /// Same checks and wrapping as the other overload, but the caller supplies the command, so
        /// the routine flags do not choose a builder here; the collection section is still settled
        /// first.
        /// </summary>
        public void InitializeRunOptions(MODE mode, VSConnection vsconn, string schemaname, string spname, string version,VSCommand vsCmd)
        {
            try
            {
                ParamDataGrid = procedureDataViewWidget1.ParamDataGrid;

                m_mode = mode;

                if (schemaname == null)
                {
                    throw new ArgumentException("ProcedureParam:schemaName is null");
                }

                schemaName = schemaname;

                if (spname == null)
                {
                    throw new ArgumentException("ProcedureParam:sp ame is null");
                }

                procSpecificName = spname;

                if (vsconn == null)
                {
                    throw new ArgumentException("ProcedureParam:vsconn is null");
                }
                procVersion = version;

                vsCon = vsconn;

                if (vsCon.DataConn != null && vsCon != null && vsCon.DataConn.VsConnInst.ListOfFeatures != null)
                {
                    bool supportsLenArgs = vsCon.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.StoredProcedureSupportLenArgs);
                }

                // Runs before the command is stored; its z/OS query uses vsCon and SpName only.
                removeColidSection();
                
                // The vsCmd parameter shadows the field, so this.vsCmd is needed to store it.
                this.vsCmd = vsCmd;

                DataConn vsdataconn = vsCon.DataConn;
                XmlDocument cp = null;

                if (vsdataconn != null)
                {
                    try
                    {
                        cp = XmlObjectUtil.CreateXmlDocument(vsdataconn);
                    }
                    catch (Exception)
                    {
                    }

                    if (cp != null)
                    {
                        this.DataConnectionXML = cp.InnerXml;
                    }
                }

                this.initGrid();
            }
            catch (Exception e)
            {
                throw new ArgumentException("ProcedureParam:" + e.Message);
            }
        }
        /// <summary>
        /// Fills the grid either from the options saved by an earlier run (readUserOption) or from
        /// scratch, one row per input or input/output parameter of vsCmd. It then creates the white
        /// and grey styles and sizes the first two columns. Both paths attach the matching
        /// parameter object to each grid row, and the enter-cell, button and save code read it from
        /// there.
        /// </summary>
        private void initGrid()
        {
            bool dtSupported = false;
            // Cached for ExecuteCommand and used below to decide whether a DEFAULT column is
            // added.
            isLUWv97orGreater = isServerLUWv97orGreater();

            ParamDataGrid = procedureDataViewWidget1.ParamDataGrid;

            m_StyleEdit = ParamDataGrid.Grid.Styles.Add("Edit");
            m_StyleEdit.ComboList = "...";

            // The script editors need the connection XML that InitializeRunOptions prepared.
            preScript.Initialize(this.DataConnectionXML);
            postScript.Initialize(this.DataConnectionXML);
           
            DataTable currentData =new DataTable();
            currentData = readUserOption();
            // These subscriptions are added on every call, so calling InitializeRunOptions again
            // adds a second copy of each handler.
            ParamDataGrid.GridBeforeEdit += new GridControlWidget.BeforeEditEventHandler(ParamDataGrid_GridBeforeEdit);
            ParamDataGrid.GridEnterCell += new GridControlWidget.EnterEventHandler(this.ParamDataGrid_GridEnterCell);
            ParamDataGrid.ButtonClicked += new GridControlWidget.ButtonClickedEventHandler(this.ParamDataGrid_ButtonClicked);


            if (currentData != null)
            {
                // Reuses the saved table as is; it must contain columns with these localized
                // names, or the indexer returns null and the call throws.
                ParamDataGrid.DataSource  = currentData;
                ////no matter what to call read user options
                currentData.Columns[CNLS.loadString("PARAM_INPUT_NAME")].ReadOnly = true;
                currentData.Columns[CNLS.loadString("PARAM_INPUT_TYPE")].ReadOnly = true;
                currentData.Columns[CNLS.loadString("RESULTSET_DEF_COL_DATATYPE")].ReadOnly = true;
                // Grid row 0 is the header, so the first parameter is attached to grid row 1 (data
                // row 0). This pairing is purely positional over every parameter in the command,
                // whatever its direction.
                int row = 1;
                // The runtime type name decides the provider; any command that is not a DB2Command
                // is iterated as IfxParameter objects.
                if (vsCmd.DbCommandInst.GetType().Name.Equals("DB2Command"))
                {
                    foreach (DB2.DB2Parameter p in vsCmd.DbCommandInst.Parameters)
                    {
                        ParamDataGrid.UserData(row, p);
                        row++;
                    }
                }
                else
                {
                    foreach (IfxParameter p in vsCmd.DbCommandInst.Parameters)
                    {
                        ParamDataGrid.UserData(row, p);
                        row++;
                    }
                }
              
            }               
		   else
            {
                
                    
                    // Column order: name, datatype, optional array size, direction, NULL, optional
                    // DEFAULT, Value. Example: an LUW 9.7 procedure with array support has 7
                    // columns, with Value last at DataTable index 6.
                    currentData = new System.Data.DataTable();
                    currentData.Columns.Add(CNLS.loadString("PARAM_INPUT_NAME"), typeof(string));
                    currentData.Columns.Add(CNLS.loadString("RESULTSET_DEF_COL_DATATYPE"), typeof(string));


                    // The array-size column exists only when the connection supports array types.
                    dtSupported=UIUtilities.isArrayDTSupported(vsCon.DataConn);
 
                    if(dtSupported)
                        currentData.Columns.Add(CNLS.loadString("SPPARAM_WGT_ARRAY_ELEMENTS"), typeof(int));
                        



                    currentData.Columns.Add(CNLS.loadString("PARAM_INPUT_TYPE"), typeof(string));
                    currentData.Columns.Add(CNLS.loadString("NULL"), typeof(bool));

                    // DEFAULT is offered only for procedures on LUW 9.7 or later; new rows default
                    // to false, so it starts unticked.
                    if (isServerLUWv97orGreater() && !RoutineCmdScalarUDF && !RoutineCmdTableUDF)
                    {
                        currentData.Columns.Add(CNLS.loadString("DEFAULT"), typeof(bool));
                        currentData.Columns[CNLS.loadString("DEFAULT")].DefaultValue = false;
                    }

                    currentData.Columns.Add(CNLS.loadString("Value"), typeof(string));
                    currentData.Columns[CNLS.loadString("PARAM_INPUT_NAME")].ReadOnly = true;
                    currentData.Columns[CNLS.loadString("PARAM_INPUT_TYPE")].ReadOnly = true;
                    currentData.Columns[CNLS.loadString("RESULTSET_DEF_COL_DATATYPE")].ReadOnly = true;
                    ParamDataGrid.DataSource  = currentData;
                    
				
                    string str = "";
                    int j = 0;
                    Object[] rowData;

                if (vsCmd.DbCommandInst.GetType().Name.Equals("DB2Command"))
                {
                    foreach (DB2.DB2Parameter p in vsCmd.DbCommandInst.Parameters)
                    {
                        str = "";
                        j = 0;

                        // The slot count comes from getColumnIndex, which adds 2 on LUW 9.7 or
                        // later. Examples: a procedure on that server gets 7 slots and iTemp is 6;
                        // a procedure elsewhere gets 5 slots and iTemp is 4.
                        if (RoutineCmdScalarUDF || RoutineCmdTableUDF)
                            rowData = new Object[getColumnIndex(4)];
                        else
                            rowData = new Object[getColumnIndex(5)];

                        // Output and return parameters get no row; ExecuteCommand skips them the
                        // same way when it advances its row counter.
                        if ((p.Direction != ParameterDirection.Output) && (p.Direction != ParameterDirection.ReturnValue))
                        {
                            rowData[j++] = p.ParameterName;
                            rowData[j++] = p.DB2Type.ToString();

                            //Select Row[2] from Table 2 in order to fix defect 52403                        
                            if (p.DbType == DbType.StringFixedLength && p.SourceColumn.Equals("boolean"))
                            {
                                rowData[j-1] = "Boolean";
                                p.SourceColumn = "";                            
                            }
                            // iTemp is where a generated default value goes: the last slot, the
                            // Value column.
                            int iTemp = rowData.Length - 1;
                            // j advances only when the array column exists, which keeps later
                            // slots aligned with the columns.
                            if (dtSupported)
                                rowData[j++] = p.ArrayLength;
                            rowData[j++] = p.Direction;

                            // Cursor-typed input parameters cannot be edited here; the exception
                            // ends initGrid and reaches the caller wrapped by
                            // InitializeRunOptions.
                            if (!p.DB2Type.ToString().ToLowerInvariant().Equals(VSDataType.SQL_TYPE_CURSOR.ToLowerInvariant()))
                            {
                                //Patch in to handle Ansistring
                                //fix for 86048
                                if (p.Value != null && p.Value.ToString().ToUpperInvariant() == "ANSISTRING")
                                {
                                    p.Value = DBNull.Value;
                                }


                                // For a missing value a sample is put in the Value slot, yet the
                                // row still starts with NULL ticked, so the sample only takes
                                // effect once the user clears NULL.
                                if (p.Value == DBNull.Value || p.Value == null)
                                {
                                
                                    //handle fixed length time/date/timestamp
                                    if (p.DB2Type == DB2Type.Time)
                                    {
                                        // Uses the local clock with "hh", the 12-hour hour;
                                        // 14:05:09 is shown as 02:05:09.
                                        str = string.Format("{0:hh:mm:ss}", DateTime.Now);
                                        rowData[iTemp] = str;
                                    }
                                    if (p.DB2Type == DB2Type.Date)
                                    {
                                        
                                        // Uses the UTC date in the current culture's short date
                                        // format.
                                        DateTime date = DateTime.UtcNow;
                                        str = date.ToShortDateString();
                                        rowData[iTemp] = str;
                                    }

                                    if (p.DB2Type == DB2Type.Timestamp)
                                    {
                                        DateTime date = DateTime.UtcNow;
                                        // UTC date and time with six zero fraction digits
                                        // appended, in the form yyyy-MM-dd HH:mm:ss.000000.
                                        str = date.ToString("yyyy-MM-dd HH:mm:ss")+ ".000000";
                                        rowData[iTemp] = str;
                                    }

                                    if (p.DB2Type == DB2Type.TimeStampWithTimeZone)
                                    {
                                        DateTime date = DateTime.UtcNow;

                                        // Same text as the timestamp case, followed by a fixed
                                        // offset text of -08:00.
                                        str = date.ToString("yyyy-MM-dd HH:mm:ss") + ".000000" + " -08:00";
                                        rowData[iTemp] = str;
                                    }
                                
                                    if ((p.DbType == DbType.Decimal) ||
                                        (p.DbType == DbType.Double) ||
                                        (p.DbType == DbType.Int16) ||
                                        (p.DbType == DbType.Int32) ||
                                        (p.DbType == DbType.Int64) ||
                                        (p.DbType == DbType.Single) ||
                                        (p.DbType == DbType.VarNumeric))
                                    {
                                    
                                        // Numeric types start at 0.
                                        rowData[iTemp] = 0;
                                    }

                                    // j points just after the direction slot; without an array
                                    // column that is slot 3, the NULL column.
                                    rowData[j++] = true;   // display NULL on grid for null values

                                }
                                else
                                {
                                    // The existing value goes into the slot after NULL.
                                    rowData[j++] = false;
                                    rowData[j++] = p.Value;
                                }
                            }
                            else
                            {
                                throw new VSCursorDataTypeException(CNLS.loadString("LUWSP_CURPARAM_ININOUT_EXECUTION_NOTSUPP"));
                            }

                            // The parameter is attached to the grid's current row after AddRow;
                            // GridEnterCell, ButtonClicked and popParamsWithValue read it back
                            // from there.
                            ParamDataGrid.AddRow(rowData);
                            ParamDataGrid.UserData(ParamDataGrid.Row, p);

                        }
                    }
                } else
                {
                    foreach (IfxParameter p in vsCmd.DbCommandInst.Parameters)
                    {
                        str = "";
                        j = 0;

                        // Informix rows have a fixed 5 slots: name, type, direction, NULL at slot
                        // 3 and Value at slot 4, so iTemp - 1 is the NULL slot.
                        rowData = new Object[5];

                        if ((p.Direction != ParameterDirection.Output) && (p.Direction != ParameterDirection.ReturnValue))
                        {
                            rowData[j++] = p.ParameterName;
                            rowData[j++] = p.IfxType.ToString();

                            rowData[j++] = p.Direction;
                            //Patch in to handle Ansistring
                            //fix for 86048
                            if (p.Value != null && p.Value.ToString().ToUpperInvariant() == "ANSISTRING")
                            {
                                p.Value = DBNull.Value;
                            }
                            int iTemp = rowData.Length - 1;
                            if (p.Value == DBNull.Value || p.Value == null)
                            {

                                //handle fixed length time/date/timestamp
                                if ((int)p.IfxType == 210)
                                {
                                    // Local clock in hh:mm:ss form, the 12-hour format used in the
                                    // DB2 branch.
                                    str = string.Format("{0:hh:mm:ss}", DateTime.Now);
                                    rowData[iTemp] = str;
                                }
                                if (p.IfxType == IfxType.Date)
                                {

                                    DateTime date = DateTime.UtcNow;
                                    // UTC date in the current culture's short form.
                                    str = date.ToShortDateString();
                                    rowData[iTemp] = str;
                                }

                                if ((int)p.IfxType == 211)
                                {
                                    DateTime date = DateTime.UtcNow;
                                    // UTC timestamp text with six zero fraction digits.
                                    str = date.ToString("yyyy-MM-dd HH:mm:ss") + ".000000";
                                    rowData[iTemp] = str;
                                }


                                if ((p.DbType == DbType.Decimal) ||
                                    (p.DbType == DbType.Double) ||
                                    (p.DbType == DbType.Int16) ||
                                    (p.DbType == DbType.Int32) ||
                                    (p.DbType == DbType.Int64) ||
                                    (p.DbType == DbType.Single) ||
                                    (p.DbType == DbType.VarNumeric))
                                {

                                    // Numeric types start at 0.
                                    rowData[iTemp] = 0;
                                }

                                rowData[iTemp-1] = true;   // display NULL on grid for null values

                            }
                            else
                            {
                                rowData[iTemp-1] = false;
                                rowData[iTemp] = p.Value;
                            }

                            ParamDataGrid.AddRow(rowData);
                            ParamDataGrid.UserData(ParamDataGrid.Row, p);

                        }
                    }
                }
            }
            // Styles are created after the rows exist; before this point the handlers would find
            // m_StyleWhite null.
            m_StyleWhite = ParamDataGrid.Grid.Styles.Add("white");
            m_StyleWhite.BackColor = System.Drawing.SystemColors.Window;
            m_StyleWhite.ForeColor = System.Drawing.SystemColors.WindowText;

            m_StyleGray = ParamDataGrid.Grid.Styles.Add("Gray");
            m_StyleGray.BackColor = Color.LightGray;
            m_StyleGray.ForeColor = System.Drawing.SystemColors.GrayText;
            // Resize the columns to the best fit

            ParamDataGrid.Grid.AutoSizeCols(1);
            ParamDataGrid.Grid.AutoSizeCols(2);

            // The grid is editable; per-column ReadOnly flags still protect the name, type and
            // datatype columns.
            ParamDataGrid.ReadOnly = false;

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceInfo);
        }


        /// <summary>
        /// True only for platform "UW" at version 9.7 or later. Examples: 9.5 gives false, 9.7 and
        /// 10.1 give true, and "OS390" gives false whatever the version.
        /// </summary>
        private bool isServerLUWv97orGreater()
        {
            if (vsCon.DataConn.DbPlatformName.Equals("UW"))
            {
                int major=0;
                int minor=0;
                UIUtilities.getDBMajorMinorVersion(vsCon.DataConn.ServerVersion, out major, out minor);

                if (major > 9 || (major == 9 && minor >= 7))
                    return true;
            }
            
            return false;
        }

        /// <summary>
        /// Applies the same version test as isServerLUWv97orGreater and widens a row by two slots
        /// when it passes; 5 becomes 7 on LUW 9.7 and stays 5 elsewhere.
        /// </summary>
        private int getColumnIndex(int col)
        { 
           if (vsCon.DataConn.DbPlatformName.Equals("UW"))
            {
                int major=0;
                int minor=0;
                UIUtilities.getDBMajorMinorVersion(vsCon.DataConn.ServerVersion, out major, out minor);

                if (major > 9 || (major == 9 && minor >= 7))
                    return col + 2;
            }

           return col;
        }

        #endregion 
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only uiManager is added to Controls here; the other widgets appear because the
        /// constructor hands them to uiManager.AddSection.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.uiManager = new IBM.Data.Tools.GUI.Designers.IBMVSCollapsingControlUIManager();
            this.chkCommit = new IBM.Data.Tools.Widgets.CommitTransOptionsWidget();
            this.procedureDataViewWidget1 = new IBM.Data.Tools.GUI.Designers.ProcedureParamWidget.ProcedureDataViewWidget();
            this.postScript = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.preScript = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.SuspendLayout();
            // 
            // uiManager
            // 
            this.uiManager.CodeGenerator = null;
            this.uiManager.CollapseExpandButton = null;
            this.uiManager.DataConnectionXML = null;
            this.uiManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiManager.ExpandInitially = false;
            this.uiManager.IncludeConnectionXML = true;
            this.uiManager.IsForDialog = false;
            this.uiManager.Location = new System.Drawing.Point(0, 0);
            this.uiManager.MasterModelDOM = null;
            this.uiManager.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.uiManager.ModelDOMXpath = null;
            this.uiManager.Name = "uiManager";
            this.uiManager.OriginalMasterModelDOM = null;
            this.uiManager.Sectionlize = true;
            this.uiManager.Size = new System.Drawing.Size(612, 370);
            this.uiManager.TabIndex = 0;
            this.uiManager.TabStop = false;
            this.uiManager.UIManager = null;
            this.uiManager.Value = null;
            this.uiManager.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // chkCommit
            // 
            this.chkCommit.CodeGenerator = null;
            this.chkCommit.CollapseExpandButton = null;
            this.chkCommit.CommitTrans = false;
            this.chkCommit.DataConnectionXML = null;
            this.chkCommit.ExpandInitially = false;
            this.chkCommit.IncludeConnectionXML = true;
            this.chkCommit.Location = new System.Drawing.Point(0, 4);
            this.chkCommit.MasterModelDOM = null;
            this.chkCommit.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.chkCommit.ModelDOMXpath = null;
            this.chkCommit.Name = "chkCommit";
            this.chkCommit.OriginalMasterModelDOM = null;
            this.chkCommit.Sectionlize = true;
            this.chkCommit.Size = new System.Drawing.Size(612, 56);
            this.chkCommit.TabIndex = 0;
            this.chkCommit.UIManager = null;
            this.chkCommit.Value = null;
            this.chkCommit.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // procedureDataViewWidget1
            // 
            this.procedureDataViewWidget1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.procedureDataViewWidget1.BackColor = System.Drawing.SystemColors.Control;
            this.procedureDataViewWidget1.CodeGenerator = null;
            this.procedureDataViewWidget1.CollapseExpandButton = null;
            this.procedureDataViewWidget1.DataConnectionXML = null;
            this.procedureDataViewWidget1.ExpandInitially = false;
            this.procedureDataViewWidget1.IncludeConnectionXML = true;
            this.procedureDataViewWidget1.Location = new System.Drawing.Point(4, 136);
            this.procedureDataViewWidget1.MasterModelDOM = null;
            this.procedureDataViewWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.procedureDataViewWidget1.ModelDOMXpath = null;
            this.procedureDataViewWidget1.Name = "procedureDataViewWidget1";
            this.procedureDataViewWidget1.OriginalMasterModelDOM = null;
            this.procedureDataViewWidget1.Sectionlize = true;
            this.procedureDataViewWidget1.Size = new System.Drawing.Size(605, 120);
            this.procedureDataViewWidget1.TabIndex = 2;
            this.procedureDataViewWidget1.UIManager = null;
            this.procedureDataViewWidget1.Value = null;
            this.procedureDataViewWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.procedureDataViewWidget1.ButtonClicked += new IBM.Data.Tools.GUI.Designers.ProcedureParamWidget.ProcedureDataViewWidget.ButtonClickedEventHandler(this.procedureDataViewWidget1_ButtonClicked);
            // 
            // postScript
            // 
            this.postScript.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.postScript.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.postScript.CodeGenerator = null;
            this.postScript.CollapseExpandButton = null;
            this.postScript.DataConnectionXML = null;
            this.postScript.DB2SQLAnalyzer = null;
            this.postScript.DontDisplaySQLError = false;
            this.postScript.ExpandInitially = false;
            this.postScript.Font = new System.Drawing.Font("Arial", 9F);
            this.postScript.IncludeConnectionXML = true;
            this.postScript.Location = new System.Drawing.Point(4, 296);
            this.postScript.MasterModelDOM = null;
            this.postScript.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.postScript.ModelDOMXpath = null;
            this.postScript.Name = "postScript";
            this.postScript.OriginalMasterModelDOM = null;
            this.postScript.ReadOnly = false;
            this.postScript.Sectionlize = true;
            this.postScript.Size = new System.Drawing.Size(605, 93);
            this.postScript.SQLValidateButton = null;
            this.postScript.TabIndex = 3;
            this.postScript.UIManager = null;
            this.postScript.Value = null;
            this.postScript.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // preScript
            // 
            this.preScript.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.preScript.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.preScript.CodeGenerator = null;
            this.preScript.CollapseExpandButton = null;
            this.preScript.DataConnectionXML = null;
            this.preScript.DB2SQLAnalyzer = null;
            this.preScript.DontDisplaySQLError = false;
            this.preScript.ExpandInitially = false;
            this.preScript.Font = new System.Drawing.Font("Arial", 9F);
            this.preScript.IncludeConnectionXML = true;
            this.preScript.Location = new System.Drawing.Point(0, 82);
            this.preScript.MasterModelDOM = null;
            this.preScript.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.preScript.ModelDOMXpath = null;
            this.preScript.Name = "preScript";
            this.preScript.OriginalMasterModelDOM = null;
            this.preScript.ReadOnly = false;
            this.preScript.Sectionlize = true;
            this.preScript.Size = new System.Drawing.Size(609, 82);
            this.preScript.SQLValidateButton = null;
            this.preScript.TabIndex = 1;
            this.preScript.UIManager = null;
            this.preScript.Value = null;
            this.preScript.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // ProcParamDataView
            // 
            this.Controls.Add(this.uiManager);
            this.Name = "ProcParamDataView";
            this.Size = new System.Drawing.Size(612, 370);
            this.ResumeLayout(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// After ExecuteCommand this holds a DataSet in Discovery mode; in the execute path it
        /// holds a single DataTable when there are fewer than two tables, otherwise the whole
        /// DataSet.
        /// </summary>
        public Object Result
        {
            get { return this.userData; }
            set { this.userData = value; }
        }
        #endregion

        #region IBMVSWidgetManager implementation

        /// <summary>
        /// Initialize all children
        /// </summary>
        /// <param name="manager">manager for this form</param>
        /// <param name="xPath">xpath for this form</param>
        protected override void InitializeTheChildren(IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager manager,  string xPath)
        {
           
        }
         #region End resize

        /// <summary>
        /// Sets the localized title texts of the grid and script sections.
        /// </summary>
        public override void NLSize()
        {
            this.procedureDataViewWidget1.TitleCaption = CNLS.loadString("PARAM_INPUT_GRID");
            this.preScript.TitleCaption = CNLS.loadString("PARAM_PRE_SCRIPT");
            this.postScript.TitleCaption = CNLS.loadString("PARAM_POST_SCRIPT");
           
        }
         #endregion

        /// <summary>
        /// Reads ParamDataGrid, so it needs InitializeRunOptions to have run.
        /// </summary>
        public override void Accesselize()
        {
            ParamDataGrid.AccessibleName = CNLS.loadString("PARAM_INPUT_GRID").Replace("&", "");
            ParamDataGrid.AccessibleDescription = CNLS.loadString("PARAM_INPUT_GRID").Replace("&", "");

            preScript.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            postScript.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;

            // As in the constructor, ampersands are removed from the names that screen readers
            // hear.
            preScript.SetAccessiblity(CNLS.loadString("PARAM_PRE_SCRIPT").Replace("&", ""));
            postScript.SetAccessiblity(CNLS.loadString("PARAM_POST_SCRIPT").Replace("&", ""));

        }
        #endregion

        #region grid related method

        private void setGrayStle()
        {
        }
        // for some coloumn set the sell style

        private void setWhiteStle()
        {
            // Assumes the fixed layout: DataTable column 3 is NULL and grid column 5 is Value.
            // Data row 0 maps to grid row 1.
            for (int index = 0; index < ParamDataGrid.DataSource.Rows.Count ;index++)
            {
                if ((bool)ParamDataGrid.DataSource.Rows[index][3] == false)
                {
                    ParamDataGrid.Grid.SetCellStyle(index+1, 5, m_StyleWhite);
                }
            }
        }


        #endregion
        #region private method
        /// <summary>
        /// Text that contains the file prefix anywhere (IndexOf, not only at the start) is replaced
        /// by that file's contents; other text is returned unchanged.
        /// </summary>
        private string getClobValue(string src)
        {
            if (src.ToUpperInvariant().IndexOf(filePattern.ToUpperInvariant()) <0)
            {
                return src;
            }

            RichTextBox richTextBox1 = new RichTextBox();
            // Only the prefix is removed, so text before it stays part of the path: "abc" followed
            // by the prefix and "d.txt" gives the path "abcd.txt".
            String fileName = src.Remove(src.ToUpperInvariant().IndexOf(filePattern.ToUpperInvariant()), filePattern.Length);

            // RichTextBox reads the file as plain text, and the loaded Text is returned.
            richTextBox1.LoadFile(fileName, RichTextBoxStreamType.PlainText);
            return richTextBox1.Text;
            
        }
        /// <summary>
        /// Plain text becomes UTF-16 bytes; text containing the prefix has it removed, as in
        /// getClobValue, and the named file's raw bytes are returned.
        /// </summary>
        internal byte[] getByteArray(string src)
        {
            byte[] result = null;
            if (src.ToUpperInvariant().IndexOf(filePattern.ToUpperInvariant()) < 0)
            {
                result = getByeArrayFromString(src);
                return result;
            }

            String fileName = src.Remove(src.ToUpperInvariant().IndexOf(filePattern.ToUpperInvariant()), filePattern.Length);

            FileStream fs = new FileStream(fileName,FileMode.Open,FileAccess.Read);
            result = new byte[fs.Length];
            // A single Read call fills the buffer sized to the file length.
            fs.Read(result, 0, result.Length);
            fs.Close();
            return result;
        }
        /// <summary>
        /// called by ProcParam dialog
        /// to assign the font to the grid
        /// </summary>
        /// <param name="f">grid</param>
        public void AssignFont(Font f)
        {
            ParamDataGrid.Grid.Font = f;
           
        }
        /// <summary>
        /// UnicodeEncoding here is little-endian and GetBytes adds no byte order mark, so "AB"
        /// gives the 4 bytes 41 00 42 00.
        /// </summary>
        private byte[] getByeArrayFromString(string src)
        {
           System.Text.UnicodeEncoding enc = new System.Text.UnicodeEncoding();
           return enc.GetBytes(src);
        }
        /// <summary>
        /// Entering a cell swaps the Value column's editor. The row's parameter is cast to
        /// DB2Parameter, and for binary, XML, LOB and array parameters the list "|..." gives an
        /// editable cell with an ellipsis button that raises ButtonClicked; other types get a plain
        /// editor.
        /// </summary>
        private void ParamDataGrid_GridEnterCell(object sender, System.EventArgs e)
        {
            DB2.DB2Parameter p = (DB2.DB2Parameter)ParamDataGrid.UserData(ParamDataGrid.Row );
            if (p != null)
            {
                if ((p.DbType == DbType.Binary) || 
                      (p.DbType == DbType.Xml) || 
                      (p.DB2Type== DB2Type.Xml)|| 
                      (p.DB2Type== DB2Type.VarBinary) || 
                      (p.DB2Type== DB2Type.Blob) ||
                      (p.DB2Type== DB2Type.Clob)||
                      (p.DB2Type== DB2Type.LongVarBinary)||
                       (p.DB2Type== DB2Type.LongVarChar)||

                    p.ArrayLength >0)
                {
                    ParamDataGrid.Grid.Cols[ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1].ComboList = "|...";
                }
                else
                {
                    ParamDataGrid.Grid.Cols[ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1].ComboList = "";
                }
            }
        }

        /// <summary>
        /// Also assigns each parameter's Value through popParamsWithValue. The result has an
        /// optional PRERUNSCRIPT first, then PROCNAME with the schema-qualified specific name and a
        /// PARAMS block, then an optional POSTRUNSCRIPT, each piece followed by "\n\r". Example:
        /// schema S, name P starts "&lt;PROCNAME&gt;S.P\n\r&lt;PARAMS&gt;\n\r". Script text is
        /// inserted as it stands.
        /// </summary>
        public string ToXml()
        {
            String rawxml = "";
            rawxml = popParamsWithValue();

            string realxml = "";

            realxml = "<PROCNAME>" + schemaName + "." + procSpecificName + "\n\r";

            realxml = realxml + "<PARAMS>\n\r";
            realxml = realxml + rawxml;
            realxml = realxml + "</PARAMS>\n\r";
            realxml = realxml + "</PROCNAME>";


            string prerun;
            string postrun;
            prerun = preScript.Text;
            postrun = postScript.Text;
            if (prerun.Trim().Length > 0)
            {
                realxml = "<PRERUNSCRIPT>" + prerun + "</PRERUNSCRIPT>\n\r" + realxml;
            }
            if (postrun.Trim().Length > 0)
            {
                realxml = realxml + "<POSTRUNSCRIPT>" + postrun + "</POSTRUNSCRIPT>\n\r";
            }
            return realxml;
        }
        
        /// <summary>
        /// Whitespace-only script text is reported as null, so callers can test for no script.
        /// </summary>
        public string PreRunScriptSQL
        {
            get
            {
                if (preScript.Text.Trim().Length == 0)
                    return null;
                else
                    return preScript.Text;
            }
            set { preScript.Text = value; }
        }
        public string PostRunScriptSQL
        {
            get
            {
                if (postScript.Text.Trim().Length == 0)
                    return null;
                else
                    return postScript.Text;
            }
            set { postScript.Text = value; }
        }
       
        /// <summary>
        /// Walks the data rows, reads each row's parameter from grid row index + 1, writes one
        /// PARAM block with direction, name and value, and assigns the value to the parameter as it
        /// goes.
        /// </summary>
        private string popParamsWithValue()
        {
            string result;
            
            result = "";

            //need to change to one handler
            for (int index = 0; index < ParamDataGrid.DataSource.Rows.Count; index++)
            {
                DB2.DB2Parameter p = (DB2.DB2Parameter)ParamDataGrid.UserData(index + 1);

                result += "<PARAM>\n\r";

                result = result + "<DIRECTION>" + p.Direction.ToString() + "</DIRECTION>\n\r";
                result = result + "<NAME>" + p.ParameterName + "</NAME>\n\r";

                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceInfo);

                if (p == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceError, "InitializeTheChildren: this.ParentDesigner.UserData is null");
                    VsaiDB2Trace.FncData(323, 1, "InitializeTheChildren: this.ParentDesigner.UserData is null");
                    throw new ArgumentException("ToObject: parameter is null");
                }
                //NULL

                if ((bool)ParamDataGrid.DataSource.Rows[index][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] == true)
                {
                    result += "<VALUE>null</VALUE>\n\r";
                    p.Value = null;
                }
                else
                    if ((p.DB2Type == DB2Type.VarBinary) ||
                            (p.DB2Type == DB2Type.Blob) ||
                            (p.DB2Type == DB2Type.Clob) ||
                            (p.DB2Type== DB2Type.LongVarBinary) || 
                            (p.DB2Type== DB2Type.LongVarChar))
                    //change the string to byte array
                    {
                        // Unlike ExecuteCommand, Clob and LongVarChar are turned into bytes here
                        // as well.
                        byte[] src = getByteArray((string)ParamDataGrid.DataSource.Rows[index][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]]);
                        p.Value = src;
                        p.Size = src.Length;
                        // ToString on a byte array yields its type name, "System.Byte[]", rather
                        // than the contents; SIZE holds the byte count, so "AB" gives 4.
                        result = result + "<VALUE>" + src.ToString() + "</VALUE>\n\r";
                        result = result + "<SIZE>" + p.Size.ToString() + "</SIZE>\n\r";
                    }
                    else
                    {
                        result = result + "<VALUE>" + ParamDataGrid.DataSource.Rows[index][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]] + "</VALUE>\n\r";
                        // Other types pass the cell object through unchanged.
                        p.Value = ParamDataGrid.DataSource.Rows[index][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];
                    }
                result = result + "</PARAM>\n\r";
            }
            return result;
        }
        /// <summary>
        /// load the pre/post run scripts and the grid data from files
        /// </summary>
        /// <param name="fileName">a input sql file name</param>
        public void FromFile(string fileName, string griddataFile)
        { 
            //load the prerun/postrun script sql
            try
            {
                System.Xml.XmlDocument spXDoc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities in the file are not fetched.
                spXDoc.XmlResolver = null;
                spXDoc.Load(fileName);
                if (spXDoc.SelectSingleNode(@"//PRERUNSCRIPT") != null)
                {
                    preScript.Text = spXDoc.SelectSingleNode(@"//PRERUNSCRIPT").InnerText;
                }
                if (spXDoc.SelectSingleNode(@"//POSTRUNSCRIPT") != null)
                {
                    postScript.Text = spXDoc.SelectSingleNode(@"//POSTRUNSCRIPT").InnerText;
                }

                ParamDataGrid.LoadFromFile(griddataFile,GridControlWidget.FILE_FORMAT.XML);

            }
            catch (Exception)
            {
                
            }
             

        }
        /// <summary>
        /// Throws EnumerateException when the command derives no tables; otherwise it stamps every
        /// row of the first table with the schema and specific name in two added columns.
        /// </summary>
        private DataSet getProcDeriveRs(VSCommand cmd, string schemaName, string procName)
        {
            DataSet ds = cmd.DeriveResultSets();

            if ((ds == null) || (ds.Tables == null) || (ds.Tables.Count == 0))
                throw new EnumerateException("DeriveProcResultSets returned no info");

            ds.Tables[0].Columns.Add(new DataColumn("PROCSCHEMA", typeof(String)));
            ds.Tables[0].Columns.Add(new DataColumn("SPECIFICNAME", typeof(String)));

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                row["PROCSCHEMA"] = schemaName;
                row["SPECIFICNAME"] = procName;
            }
            
            return ds;


        }

        /// <summary>
        /// Asks the provider to derive and cache the result sets; any failure is ignored so the run
        /// still counts as successful.
        /// </summary>
        private void getProcDeriveRsAddToCache(VSCommand cmd, string schemaName, string procName)
        {
            try
            {
                vsCon.ProceduresFolderProvider.DeriveResultSets(schemaName, procName, cmd);
            }
            catch
            {
                return;
            }

        }
        /// <summary>
        /// For an array parameter it opens the ArrayValues dialog; for any other type it offers a
        /// file and stores its path behind the file prefix. In both cases a non-empty result clears
        /// NULL and whitens the Value cell.
        /// </summary>
        private void ParamDataGrid_ButtonClicked(object sender, GridControlWidget e)
        {
            DB2.DB2Parameter p = (DB2.DB2Parameter)ParamDataGrid.UserData(ParamDataGrid.Row); //get property from user

            ////handle the array value let user specify
            if ((p != null) && (p.ArrayLength > 0))
            {
                ArrayValues dlgX = null;
                dlgX = new ArrayValues(p);
                dlgX.StartPosition = FormStartPosition.CenterParent;
                dlgX.ShowDialog();

                // The grid value is taken from the dialog only when btnOk_Click() returns true;
                // the array itself is held in p.Value, which ExecuteCommand later measures.
                if ((dlgX).btnOk_Click())
                {
                    ParamDataGrid.CurrentValue = p.Value.ToString();
                    if (p.Value.ToString().Length > 0)
                    {
                        ParamDataGrid.DataSource.Rows[ParamDataGrid.Row - 1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] = false;
                        ParamDataGrid.Grid.SetCellStyle(ParamDataGrid.Grid.Row, ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1, m_StyleWhite);
                    }
                }

                dlgX.Dispose();
                this.Refresh();
                return;
            }



            // Cleared so the dialog does not preselect the previous file.
            this.openFileDialog1.FileName = "";
            System.Windows.Forms.DialogResult ret = openFileDialog1.ShowDialog();
            if (ret.Equals(System.Windows.Forms.DialogResult.Cancel))
                return;

            // CheckPathExists is the dialog's setting for validating paths, true by default, so
            // this return is reached only when that setting is off.
            bool isFileExisted = openFileDialog1.CheckPathExists;
            if (!isFileExisted)
            {
                return;
            }
            if (openFileDialog1.FileName.Trim().Length > 0)
            {
                // ExecuteCommand and initialiseInputParamValues later read the file named here.
                ParamDataGrid.CurrentValue = filePattern + openFileDialog1.FileName;

                ParamDataGrid.DataSource.Rows[ParamDataGrid.Grid.Row - 1][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] = false;
                ParamDataGrid.Grid.SetCellStyle(ParamDataGrid.Grid.Row, ParamDataGrid.DataSource.Columns.IndexOf(CNLS.loadString("Value")) + 1, m_StyleWhite);
            }

        }
        /// <summary>
        /// Executes the Parameter Dialog Box
        /// </summary>
        /// <access>Public</access>
        /// <returns>true or false</returns>
        public bool ExecuteCommand()
        {
            string command = "";
            //for v97 lowest version case set routine and after we finished set 
            if (!RoutineCmdScalarUDF && !RoutineCmdTableUDF && procVersion!=null)
            {
                SetCurrentRoutineVersion(procVersion);
            }
            bool bRet = true;
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceInfo);
            try
            {
                try
                {
                    // Index of the data row, advanced only for input parameters, so the n-th input
                    // parameter pairs with data row n.
                    int row;
                    // Parameters sent as the DEFAULT keyword; they are removed from the collection
                    // before execution so the placeholders and parameters match.
                    List<DB2.DB2Parameter> defaultParamList;
                    if (vsCon == null)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceError, "Procedure execute command:vsConn is null");
                        VsaiDB2Trace.FncData(322, 1, "Procedure execute command:vsConn is null");
                        throw new ArgumentException("Procedure execute command: vsCon is null");
                    }

                    row = 0;
                    defaultParamList=new List<DB2.DB2Parameter>();
                    // Builds one placeholder per parameter: "?" or "DEFAULT" followed by a comma.
                    // Example: IN a with a value, IN b on DEFAULT and OUT c give "?,DEFAULT,?,",
                    // which is later trimmed to "?,DEFAULT,?".
                    if (vsCmd.DbCommandInst.GetType().Name.Equals("DB2Command"))
                    {
                        foreach (DB2.DB2Parameter p in vsCmd.DbCommandInst.Parameters)
                        {
                            if (p == null)
                            {
                                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceError, "Procedure execute command:Param is null");
                                VsaiDB2Trace.FncData(322, 2, "Procedure execute command:Param is null");
                                throw new ArgumentException("Procedure execute command: parameter is null");
                            }

                            // Output and return parameters take a "?" but no grid row.
                            if (p.Direction == System.Data.ParameterDirection.Output ||
                                p.Direction == System.Data.ParameterDirection.ReturnValue)
                            {
                                    command = command + "?,";
                            }
                            else if (isLUWv97orGreater && ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")] != null &&
                                (bool)ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("DEFAULT")]]
                                && ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]] != null
                                && ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString().Trim().Length <= 0)//default enabled
                            {
                                defaultParamList.Add(p);
                                command +="DEFAULT,";
                            }
                            else if ((bool)ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] == true)
                            {
                                p.Value = null;
                                command = command + "?,";
                            }
                            else
                                if ((p != null) && ((p.DB2Type == DB2Type.VarBinary) ||
                                    (p.DB2Type == DB2Type.Binary) ||
                                    (p.DB2Type == DB2Type.Blob) ||
                                    (p.DB2Type == DB2Type.LongVarBinary)))
                                {
                                    if (p.ArrayLength == 0)
                                    {
                                        string realValue = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                        byte[] src = this.getByteArray(realValue);
                                        p.Value = src;
                                        p.Size = src.Length;
                                        command = command + "?,";

                                    }

                                }
                                else if ((p.DB2Type == DB2Type.Clob) ||
                                    (p.DB2Type == DB2Type.LongVarChar))
                                {
                                    if (p.ArrayLength == 0)
                                    {
                                        string src = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                        // CLOB text can also come from a file through the prefix.
                                        string realValue = this.getClobValue(src);
                                        p.Value = realValue;
                                        p.Size = realValue.Length;
                                        command = command + "?,";

                                    }
                                }
                                else if (p.DB2Type == DB2Type.Timestamp)
                                {
                                    if (p.ArrayLength == 0)
                                    {
                                        // Parsed with the current culture; DB2TimeStamp gets whole
                                        // milliseconds, so a fraction of .123456 keeps 123 ms.
                                        DateTime tempSrc = DateTime.Parse(ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString());
                                        DB2Types.DB2TimeStamp tempDest = new DB2Types.DB2TimeStamp(tempSrc.Year, tempSrc.Month, tempSrc.Day, tempSrc.Hour, tempSrc.Minute, tempSrc.Second, tempSrc.Millisecond);
                                        p.Value = tempDest;
                                        command = command + "?,";

                                    }
                                    else
                                    {
                                        // Array values were set by the ArrayValues dialog; only
                                        // the length is refreshed.
                                        DateTime[] dats = (System.DateTime[])p.Value;

                                        p.ArrayLength = dats.Length;
                                        command = command + "?,";
                                    }
                                }
                                else if (p.DB2Type == DB2Type.TimeStampWithTimeZone)
                                {
                                    if (p.ArrayLength == 0)
                                    {
                                        string src = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                        // The offset of the parsed text is kept in the DB2 value.
                                        DateTimeOffset tempSrc = DateTimeOffset.Parse(src);
                                        DB2Types.DB2TimeStampOffset tempDest = new DB2Types.DB2TimeStampOffset(tempSrc.Year, tempSrc.Month, tempSrc.Day, tempSrc.Hour, tempSrc.Minute, tempSrc.Second, tempSrc.Millisecond, tempSrc.Offset);
                                        p.Value = tempDest;
                                        command = command + "?,";
                                    }
                                    else
                                    {
                                        DateTimeOffset[] dats = (System.DateTimeOffset[])p.Value;
                                        p.ArrayLength = dats.Length;
                                        command = command + "?,";
                                    }

                                }
                                else
                                if ((p.DbType == DbType.Xml) || (p.DB2Type == DB2Type.Xml))
                                {//check if an xml object check if the source has the source header information
                                    System.Xml.XmlDocument xdoc;
                                    //detect xml object
                                    //xsd[0],if a file
                                    //xsd[1],if a node
                                    //xsd[2],might be an empty xml file just follow the designer
                                    xdoc = new XmlDocument();
                                    xdoc.XmlResolver = null;
                                    try
                                    {
                                        string xml = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                        if (xml.ToUpperInvariant().IndexOf(filePattern.ToUpperInvariant()) == 0)
                                        {
                                            xml = xml.Substring(filePattern.Length);
                                            xdoc.Load(xml);
                                            if (xdoc.InnerXml.Length == 0)
                                                xdoc.LoadXml((string)ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]]);
                                            p.Value = xdoc.InnerXml;
                                            command = command + "?,";

                                        }
                                        else
                                        {
                                          
                                                string xmlFileContent = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                                if (xmlFileContent.Length > 0)//pass if the value is not empty String
                                                    xdoc.LoadXml(xmlFileContent);
                                                if (xdoc.InnerXml.Length > 0)
                                                    p.Value = xdoc.InnerXml;
                                                else
                                                    p.Value = "";
                                                command = command + "?,";
                                        }
                                    }
                                    catch 
                                    {
                                        throw;
                                    }
                                }
                                else
                                {
                                        // For scalar values a blank cell of a numeric DB2 type is
                                        // replaced by a new Object(); other blank values are sent
                                        // as they are.
                                        if (p.ArrayLength == 0)
                                        {
                                            /*Bug 51779 fix*/
                                        object param = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];
                                        if (param.ToString().Trim().Length == 0)
                                            {
                                                if (p.DB2Type == DB2Type.Integer)
                                                {
                                                param = new Object();
                                                }
                                                else if (p.DB2Type == DB2Type.Decimal)
                                                {
                                                param = new Object();
                                                }
                                                else if (p.DB2Type == DB2Type.BigInt)
                                                {
                                                param = new Object();                                            
                                               }
                                                else if (p.DB2Type == DB2Type.SmallInt)
                                                {
                                                param = new Object();
                                                }
                                                else if (p.DB2Type == DB2Type.DecimalFloat)
                                                {
                                                param = new Object();
                                                }
                                                else if (p.DB2Type == DB2Type.Float)
                                                {
                                                param = new Object();
                                                }

                                            else if (p.DB2Type == DB2Type.Double)
                                            {
                                                 param = new Object();

                                            }
                                            else if (p.DB2Type == DB2Type.Real)
                                            {
                                                param = new Object();

                                            }
                                            else if (p.DB2Type == DB2Type.Numeric)
                                            {
                                                param = new Object();

                                            }
                                        }
                                        p.Value = param;
                                        }
                                        else
                                        {
                                            // For arrays the length is taken from the typed array
                                            // the dialog stored; if the cast fails the value is
                                            // cleared.
                                            try
                                            {
                                                if (p.DB2Type == DB2Type.Integer)
                                                    p.ArrayLength = ((int[])p.Value).Length;
                                                else if (p.DB2Type == DB2Type.Decimal)
                                                    p.ArrayLength = ((decimal[])p.Value).Length;
                                                else if (p.DB2Type == DB2Type.BigInt)
                                                    p.ArrayLength = ((long[])p.Value).Length;
                                                else if (p.DB2Type == DB2Type.SmallInt)
                                                    p.ArrayLength = ((short[])p.Value).Length;
                                                else if ((p.DB2Type == DB2Type.Char) ||
                                                    (p.DB2Type == DB2Type.VarChar))
                                                    p.ArrayLength = ((object[])p.Value).Length;
                                                else if ((p.DB2Type == DB2Type.Date) ||
                                                    (p.DB2Type == DB2Type.Time))
                                                    p.ArrayLength = ((DateTime[])p.Value).Length;
                                                else if ((p.DB2Type == DB2Type.DecimalFloat) ||
                                                    (p.DB2Type == DB2Type.Double) ||
                                                    (p.DB2Type == DB2Type.Float) ||
                                                    (p.DB2Type == DB2Type.Real))
                                                    p.ArrayLength = ((double[])p.Value).Length;
                                                else if (p.DB2Type == DB2Type.Numeric)
                                                    p.ArrayLength = ((decimal[])p.Value).Length;
                                                else if ((p.DB2Type == DB2Type.VarGraphic) ||
                                                    (p.DB2Type == DB2Type.Graphic))
                                                    p.ArrayLength = ((object[])p.Value).Length;
                                            }
                                            catch { p.Value = null; }
                                        } 
                                    command = command + "?,"; 
                                    }
                                
                                // Advances the data row only for input parameters, matching how
                                // initGrid created rows.
                                if (p.Direction != System.Data.ParameterDirection.Output &&
                                p.Direction != System.Data.ParameterDirection.ReturnValue)
                            {
                                row++;
                            }
                        }
                    }
                    else
                    {
                        // The Informix path assigns values only; no placeholder text is built, and
                        // the command text is left unchanged further down.
                        foreach (IfxParameter p in vsCmd.DbCommandInst.Parameters)
                        {
                            if (p == null)
                            {
                                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceError, "Procedure execute command:Param is null");
                                VsaiDB2Trace.FncData(322, 3, "Procedure execute command:Param is null");
                                throw new ArgumentException("Procedure execute command: parameter is null");
                            }

                            if (p.Direction != System.Data.ParameterDirection.Output &&
                            p.Direction != System.Data.ParameterDirection.ReturnValue)
                            {
                                //NULL
                                if ((bool)ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] == true)
                                {
                                    p.Value = null;
                                }
                                else
                                if ((p != null) &&
                                    (((int)p.IfxType == 216) ||
                                (p.IfxType == IfxType.Blob) ||
                                (p.IfxType == IfxType.Clob) ||
                                ((int)p.IfxType == 217) ||
                                (p.IfxType == IfxType.LVarChar)))
                                {
                                    string realValue = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                    byte[] src = this.getByteArray(realValue);
                                    p.Value = src;
                                    p.Size = src.Length;
                                }
                                else
                                    if ((p.DbType == DbType.Xml) || ((int)p.IfxType == 226))//XMLTYPE
                                    {//check if an xml object check if the source has the source header information
                                        XmlDocument xdoc;
                                        //detect xml object
                                        //xsd[0],if a file
                                        //xsd[1],if a node
                                        //xsd[2],might be an empty xml file just follow the designer
                                        xdoc = new XmlDocument();
                                        xdoc.XmlResolver = null;
                                        try
                                        {
                                            string xml = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                            if (xml.ToUpperInvariant().IndexOf(filePattern.ToUpperInvariant()) == 0)
                                            {
                                                xml = xml.Substring(filePattern.Length);
                                                xdoc.Load(xml);
                                                if (xdoc.InnerXml.Length == 0)
                                                    xdoc.LoadXml((string)ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]]);
                                                p.Value = xdoc.InnerXml;


                                            }
                                            else
                                            {

                                                string xmlFileContent = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                                if (xmlFileContent.Length > 0)//pass if the value is not empty String
                                                    xdoc.LoadXml(xmlFileContent);
                                                if (xdoc.InnerXml.Length > 0)
                                                    p.Value = xdoc.InnerXml;
                                                else
                                                    p.Value = "";
                                            }
                                        }
                                        catch
                                        {
                                            throw;
                                        }
                                    }
                                    else
                                    {
                                        p.Value = ParamDataGrid.DataSource.Rows[row][ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];
                                    }
                                row++;
                            }
                        }
                    }
                    // Example: with "?,DEFAULT,?" and three parameters, b is removed, leaving two
                    // parameters for two "?" markers.
                    if (isLUWv97orGreater)
                    {
                        removeDefaultParameters(defaultParamList);
                    }
                    // In ExecuteForDebug the values are assigned and the options saved below, but
                    // nothing is executed and Result keeps its value.
                    if (m_mode != MODE.ExecuteForDebug)
                    {
                        DataSet ds = null;
                        if (m_mode == MODE.Discovery)
                        {
                            // The routine's plain name comes from its details XML; the command
                            // text becomes schema.name, with the schema trimmed when it is not
                            // empty. An empty schema gives ".P" for name P.
                            string procxml = vsCon.ProceduresFolderProvider.GetXmlDbObjectDetails(schemaName, procSpecificName);//GetXmlSourceUsingOS2
                            if ((procxml != null) && (procxml.Length > 0))
                            {
                                StoredProcedure xobj = new StoredProcedure();
                                xobj.SetXML(procxml);

                                String relname = xobj.Name;

                                if (schemaName != null && schemaName.Length > 0)
                                    vsCmd.DbCommandInst.CommandText = schemaName.Trim() + "." + relname;
                                else
                                    vsCmd.DbCommandInst.CommandText = schemaName + "." + relname;

                            }
                            //Create a datarow
                            ds = getProcDeriveRs(vsCmd, schemaName, procSpecificName);
                            // The derived DataSet goes to both fields; Discovery skips the
                            // table-count rule used for Result below.
                            reultset = ds;
                            this.Result = ds;
                        }
                        else
                        {
                            //set command and execute all
                            if (bool.Parse(chkCommit.CommitCheckbox.Text))
                            {
                                //issue 15
                                if (RoutineCmdScalarUDF)
                                {
                                    ds = vsCon.FuncFolderProvider.ExecuteScalarUDF(preScript.Text, schemaName, procSpecificName, postScript.Text, VSTransactionOption.Commit, vsCmd);
                                }
                                else if (RoutineCmdTableUDF)
                                {
                                    ds = vsCon.FuncFolderProvider.ExecuteTableUDF(preScript.Text, schemaName, procSpecificName, postScript.Text, VSTransactionOption.Commit, vsCmd);
                                }
                                else
                                {
                                    //for a ddm issue 
                                    if (vsCmd.DbCommandInst.GetType().Name.Equals("DB2Command"))
                                    {
                                        // The trailing comma is removed and the command text is
                                        // wrapped: "S.P" becomes "call S.P(?,DEFAULT,?)" with
                                        // CommandType Text.
                                        if(command.Length>0)
                                            command = command.Substring(0,command.Length-1);
                                        vsCmd.DbCommandInst.CommandText = "call "+vsCmd.DbCommandInst.CommandText + "(" + command + ")";
                                        vsCmd.DbCommandInst.CommandType = CommandType.Text;
                                    }//end if modified
                                    ds = vsCon.ProceduresFolderProvider.ExecuteRoutine(preScript.Text, schemaName, procSpecificName, postScript.Text, VSTransactionOption.Commit, vsCmd);
                                    //get name from specific name
                                    string procdetails = vsCon.ProceduresFolderProvider.GetXmlDbObjectDetails(schemaName, procSpecificName);//GetXmlSourceUsingOS2
                                    if ((procdetails != null) && (procdetails.Length > 0))
                                    {
                                        StoredProcedure xobj = new StoredProcedure();
                                        xobj.SetXML(procdetails);
                                        
                                        String relname = xobj.Name;
                                        
                                        vsCmd.DbCommandInst.CommandText = schemaName + "." + relname;
                                        if (vsCmd.DbCommandInst.GetType().Name.Equals("DB2Command"))
                                        {
                                            vsCmd.DbCommandInst.CommandText = "call " + vsCmd.DbCommandInst.CommandText + "(" + command + ")";
                                            vsCmd.DbCommandInst.CommandType = CommandType.Text;
                                        }//end if
                                    }//end if

                                    // Caches the derived result sets for later use; errors are
                                    // ignored.
                                    getProcDeriveRsAddToCache(vsCmd, schemaName, procSpecificName);
                                }
                            }
                            else
                            {
                                //issue 15, handle the table or scalar function separately, UDF does not require post/pre scripts handled
                                if (RoutineCmdScalarUDF)
                                {
                                    ds = vsCon.FuncFolderProvider.ExecuteScalarUDF(preScript.Text, schemaName, procSpecificName, postScript.Text, VSTransactionOption.Rollback, vsCmd);
                                }
                                else if (RoutineCmdTableUDF)
                                {
                                    ds = vsCon.FuncFolderProvider.ExecuteTableUDF(preScript.Text, schemaName, procSpecificName, postScript.Text, VSTransactionOption.Rollback, vsCmd);
                                }
                                else
                                {       //for a ddm issue 
                                    if (vsCmd.DbCommandInst.GetType().Name.Equals("DB2Command"))
                                    {
                                        if (command.Length > 0)
                                            command = command.Substring(0, command.Length - 1);
                                        vsCmd.DbCommandInst.CommandText = "call " + vsCmd.DbCommandInst.CommandText + "(" + command + ")";
                                        vsCmd.DbCommandInst.CommandType = CommandType.Text;
                                    }//end if modified
                                    ds = vsCon.ProceduresFolderProvider.ExecuteRoutine(preScript.Text, schemaName, procSpecificName, postScript.Text, VSTransactionOption.Rollback, vsCmd);
                                    //get name from specific name
                                    string modifiedSpName = null;
                                    // The rollback path strips quotes from the schema and specific
                                    // name before the lookup.
                                    modifiedSpName = vsCon.ProceduresFolderProvider.GetXmlDbObjectDetails(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(schemaName), IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(procSpecificName));//GetXmlSourceUsingOS2
                                    if ((modifiedSpName != null) && (modifiedSpName.Length > 0))
                                    {
                                        StoredProcedure xobj = new StoredProcedure();
                                        xobj.SetXML(modifiedSpName);
                                        
                                        String relname = xobj.Name;
                                        
                                        vsCmd.DbCommandInst.CommandText = schemaName + "." + relname;
                                        if (vsCmd.DbCommandInst.GetType().Name.Equals("DB2Command"))
                                        {
                                            vsCmd.DbCommandInst.CommandText = "call " + vsCmd.DbCommandInst.CommandText + "(" + command + ")";
                                            vsCmd.DbCommandInst.CommandType = CommandType.Text; 
                                        }//end if
                                    }//end if
                                    getProcDeriveRsAddToCache(vsCmd, schemaName, procSpecificName);

                                    
                                }
                            }
                            // Removes single-column tables whose column carries an "OutParam"
                            // extended property and whose first value reads ANSISTRING. After each
                            // removal the scan starts again, because removing a table shifts the
                            // indexes.
                            if ((ds != null) && (ds.Tables.Count > 1))
                            {
                                bool removed = true;
                                while (removed)
                                {
                                    removed = false;
                                    for (int index = 0; index < ds.Tables.Count; index++)
                                    {
                                        if (ds.Tables[index].Columns.Count == 1)
                                        {
                                            if (ds.Tables[index].Columns[0].ExtendedProperties.Count > 0)
                                            {
                                                Object paramExpClass = ds.Tables[index].Columns[0].ExtendedProperties["OutParam"];
                                                if ((paramExpClass != null) &&
                                                    ds.Tables[index].Rows[0][0].ToString().ToUpperInvariant() == "ANSISTRING"
                                                    )
                                                {
                                                    ds.Tables.Remove(ds.Tables[index]);
                                                    removed = true;
                                                    break;
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            // With no DataSet, a DataSet holding one empty single-column table
                            // named "Table1" is used, so ds is not null below.
                            DataTable dummy = null;
                            if (ds == null)
                            {
                                ds = new System.Data.DataSet();
                                dummy = new System.Data.DataTable();
                                dummy.Columns.Add();
                                dummy.TableName = "Table1";
                                ds.Tables.Add(dummy);
                            }
                            

                        }
                        if ((m_mode != MODE.Discovery))
                        {
                            // Example: one table sets Result to that DataTable; three tables set
                            // it to the whole DataSet.
                            if (ds.Tables.Count < 2)
                            {
                                this.Result = ds.Tables[0];
                            }
                            else
                            {
                                this.Result = ds;
                            }
                        }

                    }
                    
                    //rebuild command string for save to option
                    if (isLUWv97orGreater)
                    {
                        // On LUW 9.7 or later, the last character of command is dropped again and
                        // the current CommandText is wrapped once more in call with the
                        // placeholder list before the options are saved.
                        if (command.Length > 0)
                            command = command.Substring(0, command.Length - 1);
                        command = "call " + vsCmd.DbCommandInst.CommandText + "(" + command + ")";
                        vsCmd.DbCommandInst.CommandText = command;
                        vsCmd.DbCommandInst.CommandType = CommandType.Text;
                    }
                    // The grid table and its schema are written as XML, decoded as UTF-8 text, and
                    // stored in a CDATA OPTION; readUserOption restores it on the next initGrid.
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    ParamDataGrid.DataSource.WriteXml(ms, System.Data.XmlWriteMode.WriteSchema);

                    string options = "";
                    options = System.Text.Encoding.UTF8.GetString(ms.ToArray());
                    //issue 15 set the grid data as option to function or procedure
                    if (RoutineCmdScalarUDF || RoutineCmdTableUDF)
                    {
                        vsCon.FuncFolderProvider.SetOptions(schemaName, procSpecificName, "<OPTIONS><OPTION><![CDATA[" + options + "]]></OPTION></OPTIONS>");
                    }
                    else
                    {
                        vsCon.ProceduresFolderProvider.SetOptions(schemaName, procSpecificName, "<OPTIONS><OPTION><![CDATA[" + options + "]]></OPTION></OPTIONS>");
                    }
                }
                catch (Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceError, "Error executing procedure:" + e.Message);
                    VsaiDB2Trace.FncData(322, 5, "Error executing procedure:" + e.Message);
                    // Discovery failures show a detailed localized message and also write it to
                    // the output window; other modes only write a short message there.
                    if (m_mode == MODE.Discovery)
                    {
                        string errMsg = CNLS.loadString("SPRSERRORBETTERMSG")
                            + "\r\n" + CNLS.loadString("SPRSERRORBETTERMSG1")
                            + "\r\n" + CNLS.loadString("SPRSERRORBETTERMSG11")
                            + "\r\n" + CNLS.loadString("SPRSERRORBETTERMSG2");
                        IBMVSDesigner.WriteOutput(CNLS.loadString("RSDEFERRTITLE") + ":" + errMsg);
                        MessageBox.Show(errMsg, CNLS.loadString("RSDEFERRTITLE"));
                    }
                    else
                    {
                        IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_EX_PROC"));
                    }
                    // Errors inside the inner block are reported through the false return rather
                    // than an exception.
                    bRet = false;
                    return bRet;
                }
            }
            finally
            {
                // The version reset runs after both success and failure.
                if (procVersion != null)
                {
                    SetCurrentRoutineVersion(null);
                }
            }
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceInfo);

                return bRet;
            }

        #region used by DebugRoutineUI
        /// <summary>
        /// Used by ParamForDebug.
        /// This method extracts the input parameter values from the param data grid
        /// and passes that on to the specified serialized db2parameter collection.
        /// This method basically sets the Value property of all the parameters in the
        /// paramCollection with the corresponding values in the data grid
        /// </summary>
        /// <param name="paramCollection">A serialized collection of the ms data accessor parameter objects </param>
        public bool initialiseInputParamValues(DbParameterCollection paramCollection)
        {
            // For each parameter it finds the row whose "Name" cell equals the parameter name and
            // assigns its value by the same type rules as ExecuteCommand, except that XML errors
            // are only traced. Parameters without a matching row keep their values, and the method
            // returns true in every case.
            foreach (DB2.DB2Parameter p in paramCollection)
            { //iterate through the collection of parameters unless a match i found in the grid
                
                foreach (DataRow row in ParamDataGrid.DataSource.Rows)
                {
                    // string.Equals(object) is true only when the cell holds a string with the
                    // same text.
                    if (p.ParameterName.Equals(row[CNLS.loadString("Name")]))
                    {
                        // A NULL row clears the value and ends the search for this parameter.
                        if ((bool)row[ParamDataGrid.DataSource.Columns[CNLS.loadString("NULL")]] == true)
                        { 
                            p.Value = null;
                            break;
                        }
                        else
                            if ((p != null) && ( (p.DbType == DbType.Xml) ||p.DB2Type== DB2Type.Xml)) 
                            {

                                System.Xml.XmlDocument xdoc;

                                xdoc = new XmlDocument();
                                xdoc.XmlResolver = null;

                                try
                                {

                                    string xml = (string)row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];

                                    // The prefix must be at the start, as in ExecuteCommand; an
                                    // empty file falls back to parsing the whole cell text.
                                    if (xml.ToUpperInvariant().IndexOf(filePattern.ToUpperInvariant()) == 0)
                                    {

                                        xml = xml.Substring(filePattern.Length);
                                        xdoc.Load(xml);
                                        if (xdoc.InnerXml.Length == 0)
                                            xdoc.LoadXml((string)row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]]);
                                        p.Value = xdoc.InnerXml;
                                    }
                                    else
                                    {
                                        string xmlFileContent = (string)row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];
                                        if (xmlFileContent.Length > 0)//pass if the value is not empty String
                                            xdoc.LoadXml(xmlFileContent);
                                        if (xdoc.InnerXml.Length > 0)
                                            p.Value = xdoc.InnerXml;
                                        else
                                            p.Value = "";

                                    }
                                }
                                catch (Exception xmlEx)
                                {
                                    VSTrace.WriteLine("Error: " + xmlEx.Message);
                                    VSTrace.WriteLine("Stack Trace: " + xmlEx.StackTrace);
                                    
                                }

                            }
                            else
                                {

                                    switch (p.DB2Type)
                                    {

                                        case DB2Type.Binary:
                                        case DB2Type.VarBinary:
                                        case DB2Type.LongVarBinary:
                                        case DB2Type.Blob:
                                            {
                                                // Non-array binary cells become bytes with Size set,
                                                // as in ExecuteCommand.
                                                if (p.ArrayLength == 0)
                                                {
                                                    string realValue = (string)row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];
                                                    byte[] src = this.getByteArray(realValue);
                                                    p.Value = src;
                                                    p.Size = src.Length;
                                                }
                                                break;

                                            }

                                        case DB2Type.LongVarChar:
                                        case DB2Type.Clob:
                                            {
                                                if (p.ArrayLength == 0)
                                                {
                                                    string src = (string)row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];
                                                    string realValue = this.getClobValue(src);
                                                    p.Value = realValue;
                                                    p.Size = realValue.Length;
                                                }
                                                break;
                                            }

                                        case DB2Type.Timestamp:
                                            {
                                                if (p.ArrayLength == 0)
                                                {
                                                    // Parsed with the current culture and kept to whole
                                                    // milliseconds.
                                                    DateTime tempSrc = DateTime.Parse(row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString());
                                                    DB2Types.DB2TimeStamp tempDest = new DB2Types.DB2TimeStamp(tempSrc.Year, tempSrc.Month, tempSrc.Day, tempSrc.Hour, tempSrc.Minute, tempSrc.Second, tempSrc.Millisecond);
                                                    p.Value = tempDest;
                                                }
                                                else
                                                {
                                                    DateTime[] dats = (System.DateTime[])p.Value;
                                                    p.ArrayLength = dats.Length;
                                                }
                                                break;
                                            }
                                        case DB2Type.TimeStampWithTimeZone:
                                            {
                                                if (p.ArrayLength == 0)
                                                {
                                                    string src = row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]].ToString();
                                                    DateTimeOffset tempSrc = DateTimeOffset.Parse(src);
                                                    DB2Types.DB2TimeStampOffset tempDest = new DB2Types.DB2TimeStampOffset(tempSrc.Year, tempSrc.Month, tempSrc.Day, tempSrc.Hour, tempSrc.Minute, tempSrc.Second, tempSrc.Millisecond, tempSrc.Offset);
                                                    p.Value = tempDest;
                                                }
                                                else
                                                {
                                                    DateTimeOffset[] dats = (System.DateTimeOffset[])p.Value;
                                                    p.ArrayLength = dats.Length;
                                                }
                                                break;
                                            }
                                        // Other scalar values are passed as the cell object; blank
                                        // numeric cells are not replaced here, unlike
                                        // ExecuteCommand.
                                        default:
                                            if (p.ArrayLength == 0)
                                            {
                                                p.Value = row[ParamDataGrid.DataSource.Columns[CNLS.loadString("Value")]];
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // For arrays the length comes from the typed array
                                                    // in p.Value; a failed cast clears the value and is
                                                    // traced.
                                                    switch (p.DB2Type)
                                                    {
                                                        case DB2Type.Integer:
                                                            p.ArrayLength = ((int[])p.Value).Length;
                                                            break;
                                                        case DB2Type.SmallInt:
                                                            p.ArrayLength = ((short[])p.Value).Length;
                                                            break;
                                                        case DB2Type.Char:
                                                        case DB2Type.VarChar:
                                                        case DB2Type.Graphic:
                                                        case DB2Type.VarGraphic:
                                                            p.ArrayLength = ((object[])p.Value).Length;
                                                            break;
                                                        case DB2Type.Date:
                                                        case DB2Type.Time:
                                                            p.ArrayLength = ((DateTime[])p.Value).Length;
                                                            break;
                                                        case DB2Type.Float:
                                                        case DB2Type.Double:
                                                        case DB2Type.Real:
                                                        case DB2Type.DecimalFloat:
                                                            p.ArrayLength = ((double[])p.Value).Length;
                                                            break;
                                                        case DB2Type.Decimal:
                                                        case DB2Type.Numeric:
                                                            p.ArrayLength = ((decimal[])p.Value).Length;
                                                            break;
                                                        case DB2Type.BigInt:
                                                            p.ArrayLength = ((long[])p.Value).Length;
                                                            break;

                                                    }

                                                }
                                                catch (Exception e)
                                                {
                                                    p.Value = null;
                                                    VSTrace.WriteLine("Error: " + e.Message);
                                                    VSTrace.WriteLine("Stack Trace: " + e.StackTrace);
                                                }
                                            }
                                            break;
                                    }
                                } 
                        // Stops at the first row whose name matches.
                        break;
                    }

                }
            } 
            return true;
        }
        /// <summary>
        /// Removes each DEFAULT parameter from the command's collection by reference; a null or
        /// empty list does nothing.
        /// </summary>
        private void removeDefaultParameters(List<DB2.DB2Parameter> ls)
        {
            if (ls != null && ls.Count > 0)
            {
                foreach (DB2.DB2Parameter p in ls)
                    vsCmd.DbCommandInst.Parameters.Remove(p);
            }
        }
        //v97 set version utility
        private void SetCurrentRoutineVersion(string version)
        {
            VSCommand cmd = vsCon.ProceduresFolderProvider.GetSetCurrentRoutineVersion(version);
            if (cmd != null)
                cmd.ExecuteCommand();
        }
        #endregion used by DebugRoutineUI
        /// <summary>
        /// Add the header information to the xml document
        /// so the ms dom manager can load it
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private string addXMLHeader(string xml)
        {
            string result = "<?xml version=\"1.0\" encoding=\"UTF-16\"?>\r\n";
            result += xml;

            return result;
        }
        /// <summary>
        /// Returns the grid table saved by ExecuteCommand, or null when nothing is stored, the
        /// OPTIONS/OPTION node is missing, its text is blank, or any step throws. A null result
        /// makes initGrid build the table from the command's parameters.
        /// </summary>
        private DataTable readUserOption()
        {

            DataTable ret = null;
            try
            {
                string srWholeString="";
                
                
                    //issue 15 read from function or procedure based on the type of the obj
                    if (RoutineCmdScalarUDF || RoutineCmdTableUDF)
                    {
                        srWholeString = vsCon.FuncFolderProvider.GetOptions(schemaName, procSpecificName);
                    }
                    else
                    {
                        srWholeString = vsCon.ProceduresFolderProvider.GetOptions(schemaName, procSpecificName);
                    }
                
                if (srWholeString == null || srWholeString.Trim().Length == 0)
                    return null;

                XmlDocument xdom = new XmlDocument();
                xdom.XmlResolver = null;
                srWholeString = this.addXMLHeader(srWholeString);
                xdom.LoadXml(srWholeString);

                    if (xdom.SelectSingleNode("OPTIONS/OPTION") == null)
                            return null;

                    // InnerText returns the CDATA content, the XML that DataTable.WriteXml
                    // produced with its schema.
                    string srxml = xdom.SelectSingleNode("OPTIONS/OPTION").InnerText;

                    if (srxml == null | srxml.Trim().Length == 0)
                        return null;

                    System.IO.StringReader xmlSR = new System.IO.StringReader(srxml);
                   
                    if (xmlSR == null)
                        return null;

                    ret = new DataTable();
                    // ReadXml restores both the column schema and the rows, so saved column names
                    // and types come back as written.
                    ret.ReadXml(xmlSR);
            }
            catch
            {
                return null;
            }
            return ret;
        }

        /// <summary>
        /// The run button executes the routine and then resets the package path. ExecuteCommand
        /// reports its own errors through its return value, so this message box covers exceptions
        /// raised outside its inner try, such as while setting the routine version.
        /// </summary>
        private void procedureDataViewWidget1_ButtonClicked(object sender, EventArgs e)
        {
            try
            {
                this.ExecuteCommand();
                ClearPath();
            }
            catch (Exception ex)
            {
                MessageBox.Show(CNLS.loadString("MSG_EX_PROC") + "\r\n" + ex.Message, CNLS.loadString("MSG_EX_PROC"));
            }
        }

        /// <summary>
        /// Passes command keys on to the base control
        /// </summary>
        /// <param name="msg">Message from the view</param>
        /// <param name="keyData">Key data from the windows message</param>
        /// <returns>True if handled/ False</returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Key handling is left entirely to the base class.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion IBMVSWidgetManager implementation
    }
}
