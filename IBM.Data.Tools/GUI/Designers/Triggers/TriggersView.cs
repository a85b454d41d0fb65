/*
 * Edits the triggers of a table or view inside its designer, using three stacked widgets: a grid
 * of trigger names and types with a property panel, a SQL editor for the selected trigger's text,
 * and a column selector for its trigger columns. FromObject clones the input object's trigger list
 * into listOfExistingTriggers and adds one grid row per trigger, each row carrying a
 * TriggerProperties as its user data. The grid's add, remove, move and selection events then keep
 * the editor, column selector and property panel matched to that row. ToObject writes the object's
 * trigger list back: dropped triggers from the clone first, then a clone of each grid row in grid
 * order. The skipUpdateProp flag and the trigSeq counter are shared across these handlers.
 * InitializeTheChildren must run before any grid event, and initialize() must create the
 * trig_TrigProp factory before rows are added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.GUI.Designers.Table;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Widgets;
using VSTrace = IBM.Data.Tools.Utilities.Common.VSTrace;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.GUI.Designers.Triggers {
    /// <summary>
    /// Designer view for the trigger list; the base class supplies ParentDesigner,
    /// DataConnectionXML and the activate and deactivate events used here.
    /// </summary>
    [global::System.Reflection.Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=false)]
    public class TriggersView : IBMVSDesignerView {
        /// <summary>
        /// Grid of trigger rows plus the property panel; grid row r holds its TriggerProperties as
        /// user data and matches DataTable row r-1.
        /// </summary>
        KeysListWidget keysListWidget1;
        /// <summary>
        /// Picks the columns that belong to a trigger; it is enabled only while the selected
        /// trigger's ColumnsSectionVisible is true.
        /// </summary>
        ColumnsSelectorWidget columnsSelectorWidget1;
        /// <summary>
        /// Shows and edits the TriggerText of the trigger selected in the grid.
        /// </summary>
        IBMVSSQLEditor ibmvssqlEditor1;
        IContainer components = null;
        /// <summary>
        /// Last sequence number handed to a trigger row; starting at -1 makes the first ++trigSeq
        /// yield 0. ToObject compares these numbers to detect rows moved out of their loaded order.
        /// </summary>
        int trigSeq = -1;
        /// <summary>
        /// Snapshot of the object's trigger list. Removing a row marks its entry here as DROP, and
        /// ToObject copies the dropped entries back into the object.
        /// </summary>
        List<ITrigger> listOfExistingTriggers; // will be used to determine dirty and add/remove scenario
        /// <summary>
        /// When true, the next updateProperty call returns at once and clears the flag, so one
        /// event raised by an add, remove or move does not copy property edits onto the wrong row.
        /// </summary>
        bool skipUpdateProp = false;
        /// <summary>
        /// Template Trigger, created in initialize(), whose CreateUIParamPropertyInst makes a new
        /// TriggerProperties for each row; both addGridRow paths depend on it being set.
        /// </summary>
        Trigger trig_TrigProp;
        
        /// <summary>
        /// Only builds the child controls; their wiring to the designer happens later in
        /// InitializeTheChildren.
        /// </summary>
        public TriggersView() : base() {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three widgets top to bottom (trigger grid at y 36, SQL editor at y 315,
        /// column selector at y 520), with tab order 0, 1, 2 following that order. It also wires
        /// the editor's Validated and the selector's Leave events, which save text and columns back
        /// into the selected trigger.
        /// </summary>
        private void InitializeComponent() {
            this.keysListWidget1 = new IBM.Data.Tools.Widgets.KeysListWidget();
            this.columnsSelectorWidget1 = new db2vcmui.gui.ColumnsSelectorWidget();
            this.ibmvssqlEditor1 = new db2vcmui.gui.IBMVSSQLEditor();
            this.SuspendLayout();
            // 
            // keysListWidget1
            // 
            this.keysListWidget1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                                           | AnchorStyles.Left)
                                           | AnchorStyles.Right;
            this.keysListWidget1.CodeGenerator =  null;
            this.keysListWidget1.CollapseExpandButton =  null;
            this.keysListWidget1.DataConnectionXML =  null;
            this.keysListWidget1.ExpandInitially = false;
            this.keysListWidget1.GridDescription = "Enter the description for the list";
            this.keysListWidget1.IncludeConnectionXML = true;
            this.keysListWidget1.Location = new Point(32, 36);
            this.keysListWidget1.MasterModelDOM =  null;
            this.keysListWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.keysListWidget1.ModelDOMXpath =  null;
            this.keysListWidget1.Name = "keysListWidget1";
            this.keysListWidget1.OriginalMasterModelDOM =  null;
            this.keysListWidget1.PropertiesDescription = "Editing properties";
            this.keysListWidget1.Sectionlize = true;
            this.keysListWidget1.Size = new Size(518, 272);
            this.keysListWidget1.TabIndex = 0;
            this.keysListWidget1.UIManager =  null;
            this.keysListWidget1.Value =  null;
            this.keysListWidget1.XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";
            // 
            // columnsSelectorWidget1
            // 
            this.columnsSelectorWidget1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                                                  | AnchorStyles.Left)
                                                  | AnchorStyles.Right;
            this.columnsSelectorWidget1.CodeGenerator =  null;
            this.columnsSelectorWidget1.CollapseExpandButton =  null;
            this.columnsSelectorWidget1.DataConnectionXML =  null;
            this.columnsSelectorWidget1.ExpandInitially = false;
            this.columnsSelectorWidget1.IncludeConnectionXML = true;
            this.columnsSelectorWidget1.Location = new Point(32, 520);
            this.columnsSelectorWidget1.MasterModelDOM =  null;
            this.columnsSelectorWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.columnsSelectorWidget1.ModelDOMXpath =  null;
            this.columnsSelectorWidget1.Name = "columnsSelectorWidget1";
            this.columnsSelectorWidget1.OriginalMasterModelDOM =  null;
            this.columnsSelectorWidget1.Sectionlize = true;
            this.columnsSelectorWidget1.Size = new Size(563, 250);
            this.columnsSelectorWidget1.TabIndex = 2;
            this.columnsSelectorWidget1.UIManager =  null;
            this.columnsSelectorWidget1.Value =  null;
            this.columnsSelectorWidget1.XMLManagerRootTagName = "COLUMNS_SELECTOR";
            this.columnsSelectorWidget1.Leave += new EventHandler(this.columnsSelectorWidget1_Leave);
            // 
            // ibmvssqlEditor1
            // 
            this.ibmvssqlEditor1.AccessibleRole = AccessibleRole.Text;
            this.ibmvssqlEditor1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                                           | AnchorStyles.Left)
                                           | AnchorStyles.Right;
            this.ibmvssqlEditor1.CodeGenerator =  null;
            this.ibmvssqlEditor1.CollapseExpandButton =  null;
            this.ibmvssqlEditor1.DataConnectionXML =  null;
            this.ibmvssqlEditor1.DB2SQLAnalyzer =  null;
            this.ibmvssqlEditor1.DontDisplaySQLError = false;
            this.ibmvssqlEditor1.ExpandInitially = false;
            this.ibmvssqlEditor1.Font = new Font("Arial", 8.25F);
            this.ibmvssqlEditor1.IncludeConnectionXML = true;
            this.ibmvssqlEditor1.Location = new Point(32, 315);
            this.ibmvssqlEditor1.MasterModelDOM =  null;
            this.ibmvssqlEditor1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.ibmvssqlEditor1.ModelDOMXpath =  null;
            this.ibmvssqlEditor1.Name = "ibmvssqlEditor1";
            this.ibmvssqlEditor1.OriginalMasterModelDOM =  null;
            this.ibmvssqlEditor1.ReadOnly = false;
            this.ibmvssqlEditor1.Sectionlize = true;
            this.ibmvssqlEditor1.Size = new Size(518, 198);
            this.ibmvssqlEditor1.SQLValidateButton =  null;
            this.ibmvssqlEditor1.TabIndex = 1;
            this.ibmvssqlEditor1.UIManager =  null;
            this.ibmvssqlEditor1.Value =  null;
            this.ibmvssqlEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.ibmvssqlEditor1.Validated += new EventHandler(this.ibmvssqlEditor1_Validated);
            // 
            // TriggersView
            // 
            this.Controls.Add(this.ibmvssqlEditor1);
            this.Controls.Add(this.columnsSelectorWidget1);
            this.Controls.Add(this.keysListWidget1);
            this.Name = "TriggersView";
            this.Size = new Size(722, 687);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Connects each child widget to this view, then registers the activate and deactivate
        /// handlers and the toolbar image. Any exception is traced and swallowed, so a failure can
        /// leave later widgets uninitialized.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath) {
            try {
                initKeyListWidget();
                initIbmVsSqlEditor();
                initColumnsSelectorWidget();
                // Activation is where the grid gets filled when the view is opened late, so this
                // handler has to be attached here.
                OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.TriggersView_OnActivateHandler);
                this.ToolbarActivateImage = DB2DesignerGraphics.GetTriggerImage();
                OnDeActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(this.TriggersView_OnDeActivateHandler);
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(194, 1, ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs after initialization and sets only the F1 help keyword.
        /// </summary>
        protected override void PostInitialize() {
            F1HelpKeyword = "vs.ibmdb.dsgnr.triggers";
        }

        /// <summary>
        /// Sets up the grid with its two columns and subscribes every grid event this view handles:
        /// edits, row add, remove and move (with their before-hooks), and the cell-edit check.
        /// </summary>
        private void initKeyListWidget() {
            try {
                keysListWidget1.Initialize (this, null);

                // The grid's columns come from this DataTable, so their order (name, then type)
                // defines grid columns 1 and 2 used in gridKeyTypeEdit.
                DataTable dataTable = setDataTable();
                keysListWidget1.SetGridColumnsDefinition(dataTable);
                keysListWidget1.Sectionlize = true;
                keysListWidget1.ExpandInitially = true;

                keysListWidget1.OnUpdateGridHandler += new KeysListWidget.UpdateGridEventHandler(updateGrid);
                keysListWidget1.OnUpdatePropertyHandler += new KeysListWidget.UpdatePropertyEventHandler(updateProperty);
                keysListWidget1.OnAddGridRowHandler += new KeysListWidget.AddGridRowEventHandler(addGridRow);
                // Removal runs in two stages: beforeRemoveGridRow marks the server trigger for
                // dropping while the row still exists, and afterRemoveGridRow reloads the widgets
                // from whichever row is selected afterwards.
                keysListWidget1.OnRemoveGridRowHandler += new KeysListWidget.RemoveGridRowEventHandler(beforeRemoveGridRow);
                keysListWidget1.OnAfterRemoveGridRowHandler += new KeysListWidget.AfterRemoveGridRowEventHandler(afterRemoveGridRow);
                keysListWidget1.MoveUpButtonClicked += new KeysListWidget.MoveUpEventHandler(moveUpGridRow);
                keysListWidget1.MoveDownButtonClicked += new KeysListWidget.MoveDownEventHandler(moveDownGridRow);
                keysListWidget1.OnBeforeMoveUpGridRowHandler +=new KeysListWidget.BeforeMoveUpGridRowHandler(beforeMoveUpGridRow);
                keysListWidget1.OnBeforeMoveDownGridRowHandler += new KeysListWidget.BeforeMoveDownGridRowHandler(beforeMoveDownGridRow);
                // Fires before a grid cell enters edit mode, so gridKeyTypeEdit can cancel it.
                keysListWidget1.gridKeys.GridBeforeEdit += new GridControlWidget.BeforeEditEventHandler(gridKeyTypeEdit);
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
                VsaiDB2Trace.FncData(196, 1, ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds an empty two-column string table whose headings are localized text. On failure it
        /// still returns the table, possibly with fewer columns.
        /// </summary>
        private DataTable setDataTable() {
            DataTable dataTable = new DataTable();
            try {
                string name    = CNLS.loadString("TRIG_VIEW_TRIGGER_GRID_NAME");
                string type    = CNLS.loadString("TRIG_VIEW_TRIGGER_GRID_TYPE");

                dataTable.TableName = "TriggerNameList";
                dataTable.Columns.Add(name,   typeof(String));
                dataTable.Columns.Add(type,   typeof(String));
            }
            catch(Exception ex) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
            return dataTable;
        }

        /// <summary>
        /// The editor is initialized twice: once as a child of this view and once with the
        /// connection XML.
        /// </summary>
        private void initIbmVsSqlEditor() {
            try {
                ibmvssqlEditor1.Initialize (this, null);
                ibmvssqlEditor1.Initialize (this.DataConnectionXML);

                ibmvssqlEditor1.Sectionlize = true;
                ibmvssqlEditor1.ExpandInitially = true;
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
        }

        /// <summary>
        /// The single false argument is passed to the selector's Initialize. The selector starts
        /// disabled and has no reorder buttons, because trigger columns are picked as a set.
        /// </summary>
        private void initColumnsSelectorWidget() {
            try {
                object[] args = new object[] {
                    false
                };

                columnsSelectorWidget1.Initialize (this, args);
                columnsSelectorWidget1.ShowUpAndDownButtons(false);
                columnsSelectorWidget1.Sectionlize = true;
                columnsSelectorWidget1.Enabled = false;
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
        }

        /// <summary>
        /// Parameterless overload bound to the grid's add event; it creates a fresh trigger by
        /// passing null.
        /// </summary>
        private void addGridRow() {
            // called when AddRow is clicked. NOT used from actual UI to add a new row.
            addGridRow(null);
        }

        /// <summary>
        /// Adds one grid row. With null it makes a new TriggerProperties from trig_TrigProp with
        /// the next sequence number and default values. Otherwise it adds the one passed in by
        /// FromObject. The row, the SQL editor, the column selector and the property panel are then
        /// all pointed at that TriggerProperties.
        /// </summary>
        private void addGridRow(TriggerProperties m_trigProp) {
            VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
            try {
                // Adding a row changes the grid selection, which raises updateProperty; the flag
                // makes that call return without saving onto the previous row.
                skipUpdateProp = true;
                TriggerProperties pc = null;

                // Flow when +Add button is clicked. m_trigProp is null then.
                // When the entire object (from the Explorer) is passed to the GUI, then this function is called from the FromObject method
                // and the m_trigProp is passed in. This is within the FromObject function.
                if ( m_trigProp == null ) {
                    // Requires initialize() to have run; trig_TrigProp is null until then.
                    pc = trig_TrigProp.CreateUIParamPropertyInst() as TriggerProperties;
                        // A new row gets the next number after the highest handed out so far, e.g.
                        // after loading three triggers (0, 1, 2) the new one gets 3.
                        trigSeq++;
                        pc.TriggerSeq = trigSeq;
                        pc.SetDefaults(ParentDesigner.ManagerID);
                        pc.EnableDisableProperties_Initialize();
                }
                else {
                    pc = m_trigProp;
                }

                // The column selector follows the trigger kind; passing null clears both lists
                // when columns do not apply.
                columnsSelectorWidget1.Enabled = pc.ColumnsSectionVisible;
                if ( columnsSelectorWidget1.Enabled )
                    setAvailableSelectedColumns (pc);
                else {
                    setAvailableSelectedColumns (null);
                }

                // Whether the trigger text may be edited depends on the properties object, not on
                // this view.
                ibmvssqlEditor1.ReadOnly      = pc.SQLEditorReadOnly;

                //add to gridKeys
                keysListWidget1.gridKeys.AddRow (pc.GetDataForGridRow());
                // Grid columns 1 and 2 hold the name and type from setDataTable.
                keysListWidget1.gridKeys.Grid.AutoSizeCol (1);
                keysListWidget1.gridKeys.Grid.AutoSizeCol (2);
                // After AddRow the new row is the last one, and rows are counted from 1, so its
                // index is Rows-1; e.g. three trigger rows give Rows 4 and index 3.
                int currRowNumber = keysListWidget1.gridKeys.Rows-1;

                ibmvssqlEditor1.Text = ((Trigger) pc.ContainedObject).TriggerText;

                // The row's user data is the link between a grid row and its trigger; every other
                // handler reads the trigger back from here.
                keysListWidget1.gridKeys.UserData (currRowNumber, pc);

                // Shows the new trigger's properties so the user can edit them at once.
                keysListWidget1.propertyKeys.PropertyClass = pc;
            }
            catch( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Runs after the generated script has executed. It replaces listOfExistingTriggers with a
        /// fresh clone of the input object's triggers and renumbers the grid rows 0, 1, 2… in
        /// order. Rows whose trigger still has a pending action get the cloned trigger object in
        /// place of their own.
        /// </summary>
        public override void AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args) {
            try {
                // the object we have will be of the designer scope. the FromObject function will not have been called.
                // so the listOfExistingTriggers var will be null and unchanged. Since we are changing the SortedList object itself
                // (like RemoveAt or myObjTrigList.Add) we cannot do listOfExistingTriggers = ((ColumnsCore) ParentDesigner.InputObject).ListOfTriggers;
                listOfExistingTriggers = new List<ITrigger>();

                // run thru clone code
                ColumnsCore cols = ParentDesigner.InputObject as ColumnsCore;
                // A clone rather than the object's own list, because removing rows changes flags
                // and entries in this list and must not touch the input object.
                ColumnsCore.TriggersListClone (cols.ListOfTriggers, out listOfExistingTriggers);

                // set ColSeq attr in the TriggerProps of gridrows
                int skip = -1;
                TriggerProperties tp = null;

                foreach (Trigger item in listOfExistingTriggers) {
                    tp = (TriggerProperties) keysListWidget1.gridKeys.UserData(skip+2);
                    if ( tp != null ) {
                        tp.TriggerSeq = ++skip;
                        // Rows whose trigger has no pending action keep their object. Others take
                        // the matching trigger from the new clone, matched by position in the
                        // list.
                        if ( ! ((Trigger) tp.ContainedObject).ActionFlag.Equals(ServerCore.ACTION_FLAG.NONE.ToString()) ) {
                            tp.ContainedObject = item;
                            tp.EnableDisableProperties_Initialize();
                            keysListWidget1.gridKeys.UserData (skip+1, tp);
                        }
                    }
                }
                // trigSeq becomes the last number given out, so a trigger added next continues
                // from there.
                trigSeq    = skip;
                keysListWidget1.propertyKeys.RefreshProperty();

            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
                VsaiDB2Trace.FncData(197, 1, ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs while the row being removed is still the one shown in the property panel. A trigger
        /// flagged CREATE is only in the grid and is not marked for dropping.
        /// </summary>
        private void beforeRemoveGridRow() {
            VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
            try {
                // Removing a row moves the selection, which raises updateProperty; the flag
                // suppresses that single call.
                skipUpdateProp = true;
                TriggerProperties tp = (TriggerProperties) keysListWidget1.propertyKeys.PropertyClass;

                if ( tp != null && ! ((Trigger) tp.ContainedObject).ActionFlag.Equals(ServerCore.ACTION_FLAG.CREATE.ToString()) ) {
                    // Is it there in the clone if not, it has not been added to the server yet.
                    // So no need to delete it. Don't mark for dropping.
                    foreach (Trigger item in listOfExistingTriggers) {
                        // A trigger matches by schema and name, and only while its flag is NONE,
                        // so an entry already marked is not marked again. Only the first match is
                        // marked DROP.
                        if ( item != null && tp != null && tp.SchemaName == item.SchemaName &&
                             tp.Name == item.Name && item.ActionFlag.Equals(ServerCore.ACTION_FLAG.NONE.ToString()) ) {
                            item.ActionFlag = ServerCore.ACTION_FLAG.DROP.ToString();
                            break;
                        }
                    }
                }
            }
            catch(Exception ex) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Runs after the row is gone and loads the editor and column selector from the row now
        /// selected. If no row is left, the editor and both column lists are cleared.
        /// </summary>
        private void afterRemoveGridRow() {
            VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
            try {
                // Cleared here so the next real selection change saves edits as usual.
                skipUpdateProp = false;
                ibmvssqlEditor1.ReadOnly      = false;

                // gridCurIndex is the selection after removal; user data for it can be null when
                // no rows remain.
                TriggerProperties tp = (TriggerProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
                if ( tp == null ) {
                    ibmvssqlEditor1.Text = "";
                    columnsSelectorWidget1.SetAvailableColumns (null);
                    columnsSelectorWidget1.SetSelectedColumns (null); 
                }
                else {
                    ibmvssqlEditor1.Text          = ((Trigger) tp.ContainedObject).TriggerText;

                    ibmvssqlEditor1.ReadOnly      = tp.SQLEditorReadOnly;

                    columnsSelectorWidget1.Enabled = tp.ColumnsSectionVisible;
                    if ( columnsSelectorWidget1.Enabled )
                        setAvailableSelectedColumns (tp);
                    else {
                        setAvailableSelectedColumns (null);
                    }
                }
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Shared by move up and move down. After the grid has swapped rows, it reloads the editor,
        /// column selector and property panel from the row now selected. The rows keep their
        /// TriggerSeq, which is how ToObject later notices the new order.
        /// </summary>
        private void moveGridRow() {
            VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
            try {
                skipUpdateProp = false;
                TriggerProperties tp = (TriggerProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
                if ( tp != null ) {
                    ibmvssqlEditor1.Text          = ((Trigger) tp.ContainedObject).TriggerText;
                    ibmvssqlEditor1.ReadOnly      = tp.SQLEditorReadOnly;

                    columnsSelectorWidget1.Enabled = tp.ColumnsSectionVisible;
                    if ( columnsSelectorWidget1.Enabled )
                        setAvailableSelectedColumns (tp);
                    else {
                        setAvailableSelectedColumns (null);
                    }

                    keysListWidget1.propertyKeys.PropertyClass = tp;
                    keysListWidget1.propertyKeys.RefreshProperty();
                }
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Set before the grid moves a row, so the selection change raised by the move does not
        /// save edits onto the wrong row.
        /// </summary>
        private void beforeMoveUpGridRow() {
            skipUpdateProp = true;
        }

        /// <summary>
        /// Both move events do the same work; the direction has already been applied by the grid.
        /// </summary>
        private void moveUpGridRow(object sender, GridControlWidget gridkeys) {
            moveGridRow();
        }

        private void beforeMoveDownGridRow() {
            skipUpdateProp = true;
        }

        private void moveDownGridRow(object sender, GridControlWidget gridkeys) {
            moveGridRow();
        }

        /// <summary>
        /// Runs as the user edits the property panel. It refreshes the enabled state of the
        /// properties, stores the TriggerProperties back on the current row, and rewrites that
        /// row's cells from GetDataForGridRow.
        /// </summary>
        void updateGrid(object sender, EventArgs e) {
            VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);

            try {
                // A grid with no more than DEFAULT_NUM_ROWS rows has no trigger rows to update.
                if ( keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS ) return; 
                TriggerProperties tp = keysListWidget1.propertyKeys.PropertyClass as TriggerProperties;

                if ( tp != null ) {
                    // Property values can change which other properties and grid fields apply, so
                    // this runs before the row data is copied.
                    tp.EnableDisableProperties(); // update the grid fields as user is typing in the props

                    int currRowNumber = keysListWidget1.gridCurIndex;
                    keysListWidget1.gridKeys.UserData(currRowNumber,tp);

                    DataTable dtable = keysListWidget1.gridKeys.DataSource;
                    // Grid row r is DataTable row r-1, e.g. grid row 2 is dtable.Rows[1].
                    dtable.Rows[currRowNumber-1].ItemArray = tp.GetDataForGridRow();

                    columnsSelectorWidget1.Enabled = tp.ColumnsSectionVisible;
                    if ( columnsSelectorWidget1.Enabled )
                        setAvailableSelectedColumns (tp);
                    else {
                        setAvailableSelectedColumns (null);
                    }
                    keysListWidget1.propertyKeys.RefreshProperty();
                }
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
                VsaiDB2Trace.FncData(198, 1, ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Null clears both lists. Otherwise the table's columns are cloned, UpdateColumnsList
        /// adjusts the clone against the trigger's columns, and the result fills the available
        /// list, while the trigger's own columns fill the selected list.
        /// </summary>
        private void setAvailableSelectedColumns (TriggerProperties tp) {
            try {
                if ( tp == null ) {
                    columnsSelectorWidget1.SetAvailableColumns (null);
                    columnsSelectorWidget1.SetSelectedColumns (null);
                }
                else {
                    // pass a fresh clone of the parent's cols, remove the cols of the trigger from the cloned
                    // tbl cols & set availableCols, set the cols of the trigger as selected
                    SortedList triggerCols = ((Trigger) tp.ContainedObject).TriggerColumns;
                    // The columns come from the designer's current input object, so this requires
                    // ParentDesigner and an InputObject that is a ColumnsCore.
                    ColumnsCore cols       = ParentDesigner.InputObject as ColumnsCore;
                    SortedList tableCols   = cols.ListOfColumns;
                    SortedList tmpTableCols = new SortedList();
                    // Works on a fresh clone each time so the widget's changes to the available
                    // list never reach the object's own column list.
                    ColumnsCore.ColumnsListClone (tableCols, out tmpTableCols);

                    if ( tmpTableCols != null && triggerCols != null )
                        columnsSelectorWidget1.UpdateColumnsList (tableCols, ref tmpTableCols, ref triggerCols);

                    // If either list was null, UpdateColumnsList was skipped and the widget gets
                    // the unadjusted lists.
                    columnsSelectorWidget1.SetAvailableColumns (tmpTableCols);
                    columnsSelectorWidget1.SetSelectedColumns (triggerCols);
                }
            }
            catch(Exception ex) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the same UpdateColumnsList step as setAvailableSelectedColumns against a fresh
        /// clone of the table columns, but returns only the trigger's columns; the adjusted clone
        /// is discarded. ToObject calls it before storing each trigger.
        /// </summary>
        private SortedList updateSelectedColumns (SortedList trigCols) {
            try {
                ColumnsCore cols     = ParentDesigner.InputObject as ColumnsCore;
                SortedList tableCols = cols.ListOfColumns;
                SortedList tmpTableCols = new SortedList();
                ColumnsCore.ColumnsListClone (tableCols, out tmpTableCols);

                if ( tmpTableCols != null && trigCols != null )
                    columnsSelectorWidget1.UpdateColumnsList (tableCols, ref tmpTableCols, ref trigCols);
            }
            catch (Exception ex) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch (VSComponent.GUIDesigners).TraceError, ex.StackTrace);
            }
            return trigCols;
        }

        /// <summary>
        /// Runs when the grid selection or a cell changes. First it copies a name typed in the
        /// previous row's grid cell into that row's TriggerProperties, formatted as an SQL
        /// identifier. Then, if the selection moved, it loads the new row into the editor, column
        /// selector and property panel.
        /// </summary>
        void updateProperty(object sender, EventArgs e) {
            VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
            try {
                // Both an empty grid and a pending skip end the call, and the skip flag is cleared
                // either way so it affects one call only.
                if ( keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS || skipUpdateProp ) {
                    skipUpdateProp = false;
                    return;
                }
                object[] gridRow = null;
                DataTable gridData = keysListWidget1.gridKeys.DataSource;

                // to catch Name vh row. When a new row is selected, "curcellchanged" fires saving current propclass to matching row
                // in keysListWidget1.gridKeys. It does this before this function (updateProperty) is called and hence setting gridPrevIndex
                // props that are edited to the wrong prop class. by changing it to NOT use the flow from keysListWidget1 curCellchanged, we
                // stop "saving", so this code is here.
                if ( gridData.Rows[keysListWidget1.gridPrevIndex-1] != null )
                    gridRow = gridData.Rows[keysListWidget1.gridPrevIndex-1].ItemArray;

                // At this point the panel still holds the previous row's trigger, because the
                // selection change has not reached the panel yet.
                TriggerProperties tp = (TriggerProperties) keysListWidget1.propertyKeys.PropertyClass;
                // Only a real rename is copied: the trimmed property name is compared with the
                // cell text in data column 0.
                if ( tp != null && gridRow != null && gridRow[0] != null && ! tp.Name.Trim().Equals ((string) gridRow[0])) {
                    gridRow[0] = SQLIdentifierFormatter.FormatUserIdentifier ((string) gridRow[0]);  //name vh row
                    gridData.Rows[keysListWidget1.gridPrevIndex-1].ItemArray = gridRow;
                    tp.Name = (string) gridRow[0];

                    // Stored at the previous index, where the rename took place, not at the
                    // current selection.
                    keysListWidget1.gridKeys.UserData (keysListWidget1.gridPrevIndex, tp);
                }

                // If the selection did not move, tp stays the panel's trigger and is only
                // refreshed below.
                if ( keysListWidget1.gridCurIndex != keysListWidget1.gridPrevIndex ) {
                    tp = (TriggerProperties) keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
                    if ( tp != null ) {
                        ibmvssqlEditor1.Text          = ((Trigger) tp.ContainedObject).TriggerText;

                        ibmvssqlEditor1.ReadOnly      = tp.SQLEditorReadOnly;

                        columnsSelectorWidget1.Enabled = tp.ColumnsSectionVisible;
                        if ( columnsSelectorWidget1.Enabled )
                            setAvailableSelectedColumns (tp);
                        else {
                            setAvailableSelectedColumns (null);
                        }
                    }
                }

                // Without a trigger for the new row, the panel keeps whatever it showed before.
                if ( tp != null ) {
                    keysListWidget1.propertyKeys.PropertyClass = tp;
                    keysListWidget1.propertyKeys.RefreshProperty();
                }
            }
            catch( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(199, 1, ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Fills the grid from a ColumnsCore. In a table designer or SQL view designer it returns
        /// early unless this view has been activated or a script has been executed, which keeps
        /// hidden views from loading. Each cloned trigger becomes a row through addGridRow.
        /// </summary>
        public override void FromObject(Core obj) {
            // the ParentDesigner == null also indicates trigger object is not found
            // with the explorer command bug. as a last check the InputObject check is working.
            if ( ParentDesigner.GetType().ToString().ToLowerInvariant().Equals ("ibm.data.tools.gui.designers.table.tabledesigner") ) {
                // check is important when called from Explorer
                if ( ! ((TableDesigner) ParentDesigner).viewActivated[5] && ! ((TableDesigner) ParentDesigner).scriptExecuted )
                    return;
            }
            else if ( ParentDesigner.GetType().ToString().ToLowerInvariant().Equals ("ibm.data.tools.gui.designers.sqlview.sqlviewdesigner") ) {
                if ( ! ((Designers.SQLView.SQLViewDesigner) ParentDesigner).viewActivated[0] && 
                  ! ((Designers.SQLView.SQLViewDesigner) ParentDesigner).scriptExecuted )
                    return;
            }

            // Null input, or input that is not a ColumnsCore, leaves the grid unchanged.
            if ( obj == null )
                return;
            try {
                VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
                // Creates a new trig_TrigProp and sets the up and down buttons before any row is
                // built.
                initialize();

                ColumnsCore cols = obj as ColumnsCore;
                if ( cols == null )
                    return;
                 // Removes only the rows' content, so the grid's column definitions from
                 // setDataTable stay in place.
                 keysListWidget1.gridKeys.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);

                // we need a clone of the list, because the VH constraints will remove columns if we view and make changes
                // but dont save. The list will be out of sync and can cause exceptions or wrong scripts to run.

                listOfExistingTriggers = new List<ITrigger>();
                ColumnsCore.TriggersListClone (cols.ListOfTriggers, out listOfExistingTriggers);

                TriggerProperties obj_triggerProp;
                // Each row is created here with its trigger already attached, so addGridRow takes
                // its non-null branch.
                foreach (Trigger item in listOfExistingTriggers) {
                    obj_triggerProp = trig_TrigProp.CreateUIParamPropertyInst() as TriggerProperties;
                    // trigSeq is not reset here, so numbering continues from the current value,
                    // e.g. -1 on first load gives rows 0, 1, 2.
                    obj_triggerProp.TriggerSeq = ++trigSeq;
                    obj_triggerProp.ContainedObject = item;
                    obj_triggerProp.EnableDisableProperties_Initialize();
                    addGridRow (obj_triggerProp);
                }
            }
            catch( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(200, 1, ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Looks up the connection through the input object's parent and makes a new template
        /// Trigger. The template gets that connection as its parent only when the connection has a
        /// live instance.
        /// </summary>
        private void initialize() {
            try {
                DataConn dataConn = null;
                if ( ParentDesigner != null && ParentDesigner.InputObject != null && ParentDesigner.InputObject.Parent != null )
                    dataConn = ParentDesigner.InputObject.Parent as DataConn;

                trig_TrigProp = new Trigger();
                if ( dataConn != null && dataConn.VsConnInst != null ) {
                    trig_TrigProp.Parent = dataConn;
                    
                    // The up and down buttons are shown only when the provider reports support for
                    // trigger position, since order matters only then.
                    keysListWidget1.ShowUpAndDownButtons (dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported (ProviderFeature.FEATURE_TABLE_TRIGGER_POSITION ));
                }
            }
            catch( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
                VsaiDB2Trace.FncData(201, 1, ex.StackTrace);
            }
        }

        /// <summary>
        /// ToObject delegates to setObjectTriggers.
        /// </summary>
        public override void ToObject(Core obj) {
            setObjectTriggers (obj);
        }

        /// <summary>
        /// Rebuilds the object's ListOfTriggers from the grid. It is cleared first, then the DROP
        /// entries from listOfExistingTriggers are added, then a clone of each row's trigger in
        /// grid order. If rows were reordered, each unchanged trigger from the first out-of-order
        /// row on is flagged ALTER.
        /// </summary>
        public void setObjectTriggers (Core obj) {
            VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);

            try {
                if ( obj == null )
                    return;
                ColumnsCore cols = obj as ColumnsCore;
                if ( cols == null )
                    return;
                
                // The list is changed in place and then assigned back, so the object keeps the
                // same list instance.
                List <ITrigger> cols_listOfTriggers = cols.ListOfTriggers;
                cols_listOfTriggers.Clear();
                // Drops come first so the generated script removes them before the remaining
                // triggers are handled.
                if ( listOfExistingTriggers != null )
                    foreach (Trigger item in listOfExistingTriggers) {
                        if ( item.ActionFlag.Equals(ServerCore.ACTION_FLAG.DROP.ToString()) )
                            cols_listOfTriggers.Add (item);
                    }
                // Trigger rows run from 1 to Rows-1.
                int gridKeysRowCount = keysListWidget1.gridKeys.Rows;
                bool grid_reordered = false;
                int first_reordered_rownumber = 0;

                // Finds the first row whose TriggerSeq is greater than that of a later row, for
                // pairs where at least one trigger is unchanged. E.g. seqs 0, 2, 1 in rows 1 to 3:
                // row 2 (seq 2) is after row 3 (seq 1), so first_reordered_rownumber becomes 2.
                for (int ctr1 = 1; ctr1 < gridKeysRowCount-1; ctr1++) {
                    TriggerProperties current_tp = (TriggerProperties) keysListWidget1.gridKeys.UserData(ctr1);
                    Trigger current_trigger = (Trigger)current_tp.ContainedObject;

                    for (int ctr2 = ctr1+1; ctr2 < gridKeysRowCount; ctr2++) {
                        TriggerProperties next_tp = (TriggerProperties)keysListWidget1.gridKeys.UserData(ctr2);
                        Trigger next_trigger = (Trigger)next_tp.ContainedObject;

                        // Pairs where both triggers already carry a pending action are skipped,
                        // because those will be scripted anyway.
                        if ( ( current_trigger.ActionFlag.Equals (ServerCore.ACTION_FLAG.NONE.ToString()) ) ||
                             ( next_trigger.ActionFlag.Equals (ServerCore.ACTION_FLAG.NONE.ToString()) ) ) {
                                 if ( current_tp.TriggerSeq > next_tp.TriggerSeq ) {
                                     grid_reordered = true;
                                     break;
                                 }
                        }
                    }
                    if ( grid_reordered ) {
                        first_reordered_rownumber = ctr1;
                        break;
                    }
                }
                // Every trigger row goes into the list, each as a clone so later edits in the grid
                // do not change the object.
                for (int rowNum = 1; rowNum < gridKeysRowCount; rowNum++) {
                    TriggerProperties tp = (TriggerProperties) keysListWidget1.gridKeys.UserData(rowNum);
                    Trigger triggerObj   = new Trigger();
                    triggerObj           = (Trigger) ((Trigger) tp.ContainedObject).Clone();
                    // Only triggers that use columns have their column list adjusted against the
                    // table's columns.
                    if ( tp.ColumnsSectionVisible )
                        triggerObj.TriggerColumns = updateSelectedColumns (triggerObj.TriggerColumns);

                    // Unchanged triggers at or after the first out-of-order row get ALTER so their
                    // new position is scripted; earlier rows keep NONE.
                    if ( grid_reordered && triggerObj.ActionFlag.Equals (ServerCore.ACTION_FLAG.NONE.ToString()) &&
                         rowNum >= first_reordered_rownumber ) {
                        // irrespective of add or drop position, SP or VH knows how to generate add
                        // scripts if the seq is reset to modified_notadd. Can do that for all. Only that it
                        // is done here only for grid_reordered, rest it is done in the listofExisting code
                        triggerObj.ActionFlag = ServerCore.ACTION_FLAG.ALTER.ToString();
                    }
                    // Every trigger is tied to the table or view being designed.
                    triggerObj.ParentSchemaName = cols.SchemaName;
                    triggerObj.ParentName       = cols.Name;
                    cols_listOfTriggers.Add (triggerObj);
                }
                cols.ListOfTriggers = cols_listOfTriggers;
            }
            catch( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
                VsaiDB2Trace.FncData(202, 1, ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceInfo);
        }

        /// <summary>
        /// Returns false when any name fails the check. Exceptions are traced and leave the result
        /// as it stood when the exception was thrown.
        /// </summary>
        public bool ValidateData() {
            bool proceed = true;

            try {
                DataTable dtable = keysListWidget1.gridKeys.DataSource;
                // Every DataTable row is checked. For every row with an empty name,
                // a message box appears. The result is false when any row fails.
                for(int ctr1=0; ctr1<dtable.Rows.Count; ctr1++) {
                    // Data column 0 holds the trigger name, as built by setDataTable.
                    object[] item = dtable.Rows[ctr1].ItemArray;

                    if ( item != null ) { 
                        if ( ! db2vcxml.StringUtil.bIsStringValid((string)item[0]) ) {
                            MessageBox.Show(CNLS.loadString("TRIG_VIEW_USER_ERRORS"),"Error");
                            proceed = false;
                        }
                    }
                }
            }
            catch( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
                VsaiDB2Trace.FncData(203, 1, ex.StackTrace);
            }

            return proceed;
        }

        /// <summary>
        /// Loads every visible caption, label and accessible name from localized strings, including
        /// the section titles that ProcessCmdKey searches for mnemonics.
        /// </summary>
        public override void NLSize() {
            try {
                keysListWidget1.TitleCaption = CNLS.loadString ("TRIG_VIEW_TRIGGER_DEFINITION");
                keysListWidget1.PropertiesDescription = CNLS.loadString ("TRIG_VIEW_TRIGGER_PROPERTY_DESC");
                keysListWidget1.GridDescription = CNLS.loadString ("TRIG_VIEW_TRIGGER_GRID_DESC");

                ibmvssqlEditor1.TitleCaption = CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_TITLE");
                
                columnsSelectorWidget1.TitleCaption = CNLS.loadString("TRIG_VIEW_TRIGGER_COL_SECTION_TITLE");
                columnsSelectorWidget1.lblAvailableColumns.Text = CNLS.loadString("TRIG_VIEW_TRIGGER_COL_SECTION_AVAIL_COLS");
                columnsSelectorWidget1.lblSelectedColumns.Text  = CNLS.loadString("TRIG_VIEW_TRIGGER_COL_SECTION_SEL_COLS");

                DesignerTitle = CNLS.loadString ("TRIG_VIEW_TITLE");

                ToolbarActivateToolTip = CNLS.loadString ("TRIG_VIEW_TOOLTIP");

                // One string serves as both accessible name and description for each button.
                string tmpStr = "";
                tmpStr = CNLS.loadString ("TRIG_VIEW_ADD");
                keysListWidget1.btnAdd.AccessibleName = tmpStr;
                keysListWidget1.btnAdd.AccessibleDescription = tmpStr;

                tmpStr = CNLS.loadString ("TRIG_VIEW_DELETE");
                keysListWidget1.btnRemove.AccessibleName = tmpStr;
                keysListWidget1.btnRemove.AccessibleDescription = tmpStr;

                tmpStr = CNLS.loadString ("TRIG_VIEW_MOVE_UP");
                keysListWidget1.btnUp.AccessibleName = tmpStr;
                keysListWidget1.btnUp.AccessibleDescription = tmpStr;

                tmpStr = CNLS.loadString ("TRIG_VIEW_MOVE_DOWN");
                keysListWidget1.btnDown.AccessibleName = tmpStr;
                keysListWidget1.btnDown.AccessibleDescription = tmpStr;
                
                tmpStr = CNLS.loadString ("TRIG_VIEW_MOVE_FORWARD");
                columnsSelectorWidget1.btnForward.AccessibleName        = tmpStr;
                columnsSelectorWidget1.btnForward.AccessibleDescription = tmpStr;

                tmpStr = CNLS.loadString ("TRIG_VIEW_MOVE_BACK");
                columnsSelectorWidget1.btnBack.AccessibleName           = tmpStr;
                columnsSelectorWidget1.btnBack.AccessibleDescription    = tmpStr;
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes Accesselize on to the grid and column selector; the SQL editor is not included.
        /// </summary>
        public override void Accesselize() {
            try {
                keysListWidget1.Accesselize();
                columnsSelectorWidget1.Accesselize();
            }
            catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the text before the first comma of the key combination's name, upper-cased, or
        /// null when there is no comma.
        /// </summary>
        private string getKey(Keys keyData) {
            try {
                // Keys.ToString lists a combined value as "T, Alt", so this yields "T, ALT" for
                // Alt+T.
                string key = keyData.ToString().Trim().ToUpperInvariant();
                int commaIndex = key.IndexOf(",");
                if ( commaIndex == -1 )
                    return null;
                else
                    return key.Substring(0, commaIndex);
            } catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
                return null;
            }

        }

        /// <summary>
        /// On an Alt combination, moves focus to the collapse button of the first section whose
        /// localized title contains the key as a mnemonic. The key is always passed on to the base
        /// class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            try {
                // Position 0 is skipped, so "ALT" has to follow the key name, as in "T, ALT".
                if ( keyData.ToString().ToUpperInvariant().IndexOf ("ALT") > 0 ) {
                    string key = getKey(keyData);
                    // For Alt+T this gives "&T", which is then searched for in the upper-cased
                    // titles.
                    key = "&" + key;

                    Trace.WriteLine (key);
                    // A mnemonic at the very start of a title matches too.
                    if ( CNLS.loadString("TRIG_VIEW_TRIGGER_DEFINITION").ToUpperInvariant().IndexOf (key.ToUpperInvariant()) >= 0 ) {
                        keysListWidget1.CollapseExpandButton.Focus();
                    }
                    else if ( CNLS.loadString("TRIG_VIEW_TRIGGER_COL_SECTION_TITLE").ToUpperInvariant().IndexOf (key.ToUpperInvariant()) >= 0 ) {
                        columnsSelectorWidget1.CollapseExpandButton.Focus();
                    }
                    else if ( CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_TITLE").ToUpperInvariant().IndexOf (key.ToUpperInvariant()) >= 0 ) {
                        ibmvssqlEditor1.CollapseExpandButton.Focus();
                    }

                }
             } catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // When user switches to this view
        bool TriggersView_OnActivateHandler(Object sender, IBMVSDesignerActivateEventArgs args) {
            // Runs when the user switches to this view. If a table or SQL view designer has not
            // yet activated it, the view marks itself active and loads from the original input
            // object. In the table case it first has view 1 populate its columns. It then
            // refreshes the column lists for the selected trigger and always allows the switch.
            VSTrace.EnterIf (VSTrace.GetTraceSwitch (VSComponent.GUIDesigners).TraceInfo);

            // this view can be viewed last among some views, like primary keys.
            // at that time viewActivated[triggerView] will be false. We need to refresh it by setting true.
            if ( ParentDesigner.GetType().ToString().ToLowerInvariant().Equals ("ibm.data.tools.gui.designers.table.tabledesigner") ) {
                // viewActivated[5] is this view's slot in the table designer; viewActivated[0] is
                // its slot in the SQL view designer.
                if ( ! ((TableDesigner) ParentDesigner).viewActivated[5] ) {
                    ((TableKeysView)ParentDesigner.GetView(1)).populateColumnsAndActivateKeys (sender);
                    ((TableDesigner) ParentDesigner).viewActivated[5] = true;
                    // The flag is set first, because FromObject returns early while it is false.
                    FromObject (ParentDesigner.OriginalInputObject);
                }
            }
            else if ( ParentDesigner.GetType().ToString().ToLowerInvariant().Equals ("ibm.data.tools.gui.designers.sqlview.sqlviewdesigner") &&
                 ! ((Designers.SQLView.SQLViewDesigner) ParentDesigner).viewActivated[0] ) {
                ((Designers.SQLView.SQLViewDesigner) ParentDesigner).viewActivated[0] = true;
                FromObject (ParentDesigner.OriginalInputObject); // cannot do that. need to repopulate trigger list only as it cannot be done
                // at the databrowser.oncreate option when launched from the Explorer, because table changes may not have been committed.
            }
            try {
                // Column lists are refreshed only when there are trigger rows and the trigger uses
                // columns, since the table's columns may have changed in another view.
                if ( keysListWidget1.gridKeys.Rows > keysListWidget1.DEFAULT_NUM_ROWS ) {
                    TriggerProperties tp = (TriggerProperties) keysListWidget1.propertyKeys.PropertyClass;
                    if ( tp.ColumnsSectionVisible )
                        setAvailableSelectedColumns (tp);
                }
            }
            catch(Exception ex) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError,ex.StackTrace);
            }
            VSTrace.ExitIf (VSTrace.GetTraceSwitch (VSComponent.GUIDesigners).TraceInfo);
            return true;
        }

        //when user selects another view
        bool TriggersView_OnDeActivateHandler(Object sender, IBMVSDesignerActivateEventArgs args) {
            // Switching away from this view is always allowed.
            return true;
        }

        // prevent editing of certain cells
        void gridKeyTypeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
            // Cancels editing of the name cell when the selected trigger marks its name read-only,
            // and always cancels editing of the type cell.
            try {
                TriggerProperties tp = (TriggerProperties) keysListWidget1.propertyKeys.PropertyClass;

                // Grid column 1 holds the name and column 2 the type, matching the DataTable
                // columns.
                if ( tp != null && e.Col == 1 ) {
                    e.Cancel = tp.NameInGridReadOnly;
                }
                if ( e.Col == 2 ) {
                    e.Cancel = true;
                }
            } catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the editor text into the trigger shown in the property panel once the editor
        /// loses focus, then stores that trigger back on the current row.
        /// </summary>
        private void ibmvssqlEditor1_Validated(object sender, System.EventArgs e) {
            try {
                // skipUpdateProp variable will not help in case user enters lots of text and moves to grid clicking on another row.
                if ( keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS ) return; 
                // The panel, not the grid selection, decides which trigger receives the text.
                TriggerProperties tp = (TriggerProperties) keysListWidget1.propertyKeys.PropertyClass;
                // no need to update grid for this. on val is the same for now for the user.

                // row may be deleted after last row selection for query editor, but before query text can be validated, this creates an error
                // hence judgement on tp != null
                if ( tp != null ) {
                    ((Trigger) tp.ContainedObject).TriggerText = ibmvssqlEditor1.Text;
                    // Written back at gridCurIndex so the row's user data holds the updated
                    // trigger.
                    keysListWidget1.gridKeys.UserData (keysListWidget1.gridCurIndex, tp);
                }
            } catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
            }
        }
        /// <summary>
        /// When focus leaves the column selector, stores its selected columns as the trigger's
        /// TriggerColumns. This needs a live connection, because GetSelectedColumns takes its
        /// instance.
        /// </summary>
        private void columnsSelectorWidget1_Leave(object sender, EventArgs e) {
            try {
                // No trigger rows means there is nothing to store.
                if ( keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS ) return;

                DataConn dataConn = null;
                if (ParentDesigner != null && ParentDesigner.InputObject != null && ParentDesigner.InputObject.Parent != null)
                    dataConn = ParentDesigner.InputObject.Parent as DataConn;
                // Without a connection instance the selection is not saved.
                if ( dataConn == null || dataConn.VsConnInst == null ) return;

                // The target is the trigger in the property panel, written back at the current
                // row.
                TriggerProperties tp = (TriggerProperties) keysListWidget1.propertyKeys.PropertyClass;

                if ( tp != null ) {
                    // since all the cols in parent sortedlist are in tmpTableCols, you get a fresh update on the trigger list
                    // simply skip this logic of constant removal and additions
                    ((Trigger) tp.ContainedObject).TriggerColumns =
                        columnsSelectorWidget1.GetSelectedColumns (dataConn.VsConnInst);
                    // Stores the trigger back on the current row.
                    keysListWidget1.gridKeys.UserData (keysListWidget1.gridCurIndex, tp);
                }
            } catch ( Exception ex ) {
                VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.GUIDesigners).TraceError, ex.StackTrace);
            }
        }
    }
}
