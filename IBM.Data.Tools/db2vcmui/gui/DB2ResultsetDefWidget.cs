/*
 * Edits the result-set shapes of a stored procedure or command as a tree: a root, one node per
 * result set and one child per column, beside a property grid bound to the selected node's Tag.
 * Columns come from discovery (btnDiscover runs a run-options dialog whose DataSet passes through
 * convertToDataMap into PopulateTheTreeWithDiscoveredColumns), from an imported list, or from the
 * Add button. Grid edits flow back through propertyKeys_SelectedItemValueChanged into the Tag, the
 * node text and the mapping objects. m_listOfTables is the model that the tree is drawn from.
 * ResultSetDefs turns that model into schema-style DataTables, and SaveResultSetDef sends them as
 * XML through vsConn. Command and vsConn must be set before Add, ToXML, discovery or saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.Common;
using System.Xml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.GUI.Designers;
using Microsoft.Win32;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vcmui.gui
{
    /// <summary>
    /// Members such as TitleCaption, MasterModelDOM, ModelDOMXpath, DataConnectionXML,
    /// CreateAndAppendNode and SetXmlNodeValueRelative are used here without being declared, so
    /// they come from the IBMVSWidgetManager base.
    /// </summary>
    public class DB2ResultsetDefWidget : IBMVSWidgetManager
    {

        /// <summary>
        /// Owns imageList1, which InitializeComponent creates with this container, so Dispose
        /// releases the image list through it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label lblPropertiesDescription;

        public delegate void DiscolverButtonEventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// PropertyClass of this grid is whatever SetupProperty last received, normally the Tag of
        /// the selected tree node. Edits made in it arrive in
        /// propertyKeys_SelectedItemValueChanged.
        /// </summary>
        public PropertyControlWidget propertyKeys;
        /// <summary>
        /// Read by btnDiscover_Click, which hands it to the run-options dialog, and by
        /// SaveResultSetDef, which saves through its ProceduresFolderProvider. It must be assigned
        /// before either is used. PopulateDataType takes its own connection argument instead of
        /// this field.
        /// </summary>
        public VSConnection vsConn;

        /// <summary>
        /// Raised by btnImport_Click, the handler of the import button, and not by btnDiscover,
        /// which opens its own dialog. With no subscriber, pressing import does nothing.
        /// </summary>
        public event DiscolverButtonEventHandler DiscoverButtonClicked;

        /// <summary>
        /// While true, DataTblTree_AfterSelect returns before touching the grid. It is set around
        /// tree rebuilds so that selection changes caused by Clear or Add do not rebind the grid to
        /// nodes that are only half built.
        /// </summary>
        internal bool m_ignoreSelectedIndexChange = false;
        /// <summary>
        /// The result-set model: one DataMapTableObject per result set, each with its
        /// ListOfColumns. PopulateTheDataTblMapTreeControl draws from it, tableAlreadyInTheList
        /// searches it, clearTheTopRoot empties it, and ResultSetDefs and ToXML read it.
        /// </summary>
        internal ArrayList m_listOfTables;

        private ImageList imageList1;
        /// <summary>
        /// Both fields are set when the grid pushes an edit, and are passed by ref to the root's
        /// DisplayData when the tree is rebuilt.
        /// </summary>
        internal DataMapColumnObject m_currentColumnObject;
        internal DataMapTableObject m_currentTableObject;

        /// <summary>
        /// The schema that every result-set table in ResultSetDefs is cloned from. It stays null
        /// until discovery copies the first discovered table's schema or createTemplateTable builds
        /// the default one.
        /// </summary>
        internal DataTable m_TemplateDataTable = null;

        public bool IsCommandTypeSP = false;
        /// <summary>
        /// These go into the PROCSCHEMA and SPECIFICNAME column of every row that ResultSetDefs
        /// produces. They also pick the procedure for the discovery dialog and for
        /// SetRoutineResultSets.
        /// </summary>
        public string UniqueProcedureName = "", SchemaName = "";
        public string FKEY_NLS_STRING = CNLS.loadString("KEYS_LIST_FKEY");
        /// <summary>
        /// Kept from the most recent PopulateTheDataTblMapTreeControl call, which creates a fresh
        /// root node each time.
        /// </summary>
        private DataTblTreeNode m_root;

        DB2SQLParserAnalyzer m_SQLAnalyzer;
        internal TreeView DataTblTree;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnImport;
        public Button btnAdd;
        public Button button1;
        private Button btnDiscover;
        public ArrayList SPDiscovery;


        /// <summary>
        /// Replaced by a new DataSet on every ResultSetDefs call, so a caller holding an earlier
        /// result does not see later edits.
        /// </summary>
        DataSet m_resultsetdefs = null;
        /// <summary>
        /// AddButton_Click and ToXML read Command.CommandType without a null check, so this
        /// property must be assigned before the user adds nodes or the model is written out.
        /// </summary>
        DbCommand m_Command = null;
        /// <summary>
        /// InitializeComponent has to run first, because the label and tree fields it creates are
        /// used straight after. m_listOfTables is created before the tree is populated, so the
        /// first populate draws only the root.
        /// </summary>
        public DB2ResultsetDefWidget()
        {
            InitializeComponent();
            this.TitleCaption = CNLS.loadString("KEYS_LIST_SECTION_TITLE");
            labelDescription.Text = CNLS.loadString("RESULT_DEFS");
            lblPropertiesDescription.Text = CNLS.loadString("PROPERTIES");

            XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";
            m_listOfTables = new ArrayList();
            DataTblTree.ImageList = imageList1;
            try
            {
                // The list was just created empty, so this only builds the root node. Any
                // exception is traced here and the widget is still constructed.
                PopulateTheDataTblMapTreeControl();
            }
            catch (Exception e)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError) VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, e.Message);
                VsaiDB2Trace.FncData(285, 1, e.Message);
            }
        }

        /// <summary>
        /// A null list is ignored. Otherwise the columns go through the two-argument overload with
        /// wipeOut false, so where they land depends on which tree node is selected.
        /// </summary>
        public void AddImportedResultCol(ArrayList cols)
        {
            if (cols!=null)
                PopulateTheTreeWithDiscoveredColumns(cols);
        }

        public DbCommand Command
        {
            set
            {
                m_Command = value;
            }
            get
            {
                return m_Command;
            }
        }
        /// <summary>
        /// Builds one DataTable per result set from m_TemplateDataTable, which comes from
        /// discovery or, when none exists yet, from createTemplateTable.
        /// Tables are named "RESULTSET" when there is one, and "RESULTSET0", "RESULTSET1" and
        /// so on when there are several. Any column whose Scale or Percision is not an integer
        /// string also makes the whole method return null.
        /// </summary>
        public DataSet ResultSetDefs()
        {
            // On success the same DataSet is kept in m_resultsetdefs and returned. The catch below
            // returns null instead.
            m_resultsetdefs = new DataSet();
            try
            {
                // When no discovery has set a template, the default one is built. It has all 16
                // columns that the loop below writes.
                if (m_TemplateDataTable == null)
                    createTemplateTable();
                int i = 0;
                foreach (DataMapTableObject o in m_listOfTables)
                {
                    // Clone copies only the columns, so each result set starts with no rows. Its
                    // name is set next.
                    DataTable t = m_TemplateDataTable.Clone();

                    // Example: with three tables the loop names them RESULTSET0, RESULTSET1 and
                    // RESULTSET2. With a single table the name is just RESULTSET. An empty
                    // m_listOfTables yields a DataSet with no tables, and SaveResultSetDef treats
                    // that as nothing to save.
                    if (m_listOfTables.Count > 1)
                    {
                        t.TableName = "RESULTSET" + i.ToString();
                        i++;
                    }
                    else
                        t.TableName = "RESULTSET";

                    for (int x = 0; x < o.ListOfColumns.Count; x++)
                    {

                        // An empty value array adds a row holding column defaults. The fields
                        // assigned below then fill it, one row per column of the result set.
                        DataRow dr = t.Rows.Add(new object[0]);
                        DataMapColumnObject dmap = o.ListOfColumns[x] as DataMapColumnObject;
                        dr["ColumnName"] = dmap.Name;
                        dr["DataType"] = dmap.DataType;
                        dr["NumericScale"] = int.Parse(dmap.Scale);
                        dr["NumericPrecision"] = int.Parse(dmap.Percision);
                        dr["PROCSCHEMA"] = SchemaName;
                        dr["SPECIFICNAME"] = UniqueProcedureName;
                        dr["AllowDBNull"] = dmap.Nullable;
                        // MaxLength is turned into text and parsed back into an int for the
                        // ColumnSize column.
                        dr["ColumnSize"] = int.Parse(dmap.MaxLength.ToString());
                        // These are fixed values written identically for every column. They are
                        // not read from the column object.
                        dr["ColumnOrdinal"] = 0;
                        dr["ProviderType"] = 13;
                        dr["IsLong"] = false;
                        dr["IsReadOnly"] = false;
                        dr["IsRowVersion"] = false;
                        dr["IsUnique"] = false;
                        dr["IsKey"] = false;
                        dr["IsAutoIncrement"] = false;
                    }

                    m_resultsetdefs.Tables.Add(t);
                }

                // If the template lacks any column named above, the DataRow indexer throws, and
                // the catch returns null just as it does for a parse failure.
                return m_resultsetdefs;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Created on the first read from DataConnectionXML as it is at that moment. Later reads
        /// return the same analyzer even if DataConnectionXML has changed since.
        /// </summary>
        public DB2SQLParserAnalyzer SQLAnalyzer
        {
            get
            {
                if (m_SQLAnalyzer == null)
                    m_SQLAnalyzer = new DB2SQLParserAnalyzer(DataConnectionXML);

                return m_SQLAnalyzer;
            } 
        }

        public void SetTitleCaption(string title)
        {
            this.TitleCaption = title;
        }

        /// <summary>
        /// Creates the two child nodes that ToXML later fills: the command type name and the
        /// result-set count.
        /// </summary>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
            this.CreateAndAppendNode("DA_SELECT_STMNT", null);
            this.CreateAndAppendNode("DA_NUM_RESULT_SETS", null);
        }

        /// <summary>
        /// This widget has no child widget managers, so there is nothing to set up here.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
        }

        /// <summary>
        /// Reloads the same three localized texts that the constructor sets, so they can be
        /// refreshed after construction.
        /// </summary>
        public override void NLSize()
        {
            this.TitleCaption = CNLS.loadString("KEYS_LIST_SECTION_TITLE");
            labelDescription.Text = CNLS.loadString("RESULT_DEFS");
            lblPropertiesDescription.Text = CNLS.loadString("PROPERTIES");
        }
        /// <summary>
        /// button1 is the remove button, the control that RemoveButton exposes and that
        /// RemoveButton_Click serves.
        /// </summary>
        public override void Accesselize()
        {
            //VS#59997 Remove the '&' char and set this text to Accessible name and description to all the buttons and other controls
            button1.AccessibleName = CNLS.loadString("REMOVE_BUTTON").Replace("&", "");
            button1.AccessibleDescription = CNLS.loadString("REMOVE_BUTTON").Replace("&", "");

            btnAdd.AccessibleName = CNLS.loadString("ADD_BUTTON").Replace("&", "");
            btnAdd.AccessibleDescription = CNLS.loadString("ADD_BUTTON").Replace("&", "");

            btnDown.AccessibleName = CNLS.loadString("MOVEDOWN_BUTTON").Replace("&", "");
            btnDown.AccessibleDescription = CNLS.loadString("MOVEDOWN_BUTTON").Replace("&", "");

            btnUp.AccessibleName = CNLS.loadString("MOVEUP_BUTTON").Replace("&", "");
            btnUp.AccessibleDescription = CNLS.loadString("MOVEUP_BUTTON").Replace("&", "");

            btnImport.AccessibleName = CNLS.loadString("IMPORT_BUTTON").Replace("&", "");
            btnImport.AccessibleDescription = CNLS.loadString("IMPORT_BUTTON").Replace("&", "");

            propertyKeys.AccessibleName = CNLS.loadString("PROPERTIES").Replace("&", "");
            propertyKeys.AccessibleDescription = CNLS.loadString("PROPERTIES").Replace("&", "");

            DataTblTree.AccessibleName = CNLS.loadString("KEYS_LIST_SECTION_TITLE").Replace("&", "");
            DataTblTree.AccessibleDescription = CNLS.loadString("KEYS_LIST_SECTION_TITLE").Replace("&", "");
        }

        public Button AddButton
        {
            get { return btnAdd; }
        }

        /// <summary>
        /// Exposes button1, whose Click is wired to RemoveButton_Click.
        /// </summary>
        public Button RemoveButton
        {
            get { return button1; }
        }

        public Button MoveDownButton
        {
            get { return btnDown; }
        }

        public Button MoveUpButton
        {
            get { return btnUp; }
        }

        public Button ImportButton
        {
            get { return btnImport; }
        }
     
        public Button DiscoverButton
        {
            get { return btnDiscover; }
        }

        public PropertyControlWidget PropertyKeys
        {
            get
            {
                return this.propertyKeys;
            }
        }

        public TreeView ResultsetDefTree
        {
            get
            {
                return this.DataTblTree;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components only holds imageList1. The child controls are released by the base
            // Control disposal through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 3-by-3 table: the tree in column 0 spans rows 1 and 2, the discover button is
        /// in column 1 of row 1, a one-column panel holds add, remove, down, up and import in
        /// column 1 of row 2, and the property grid in column 2 spans rows 1 and 2. The tree and
        /// the discover and import buttons share imageList1. Button clicks, tree AfterSelect and
        /// the grid's SelectedItemValueChanged are wired to their handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2ResultsetDefWidget));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnDiscover = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.labelDescription = new System.Windows.Forms.Label();
            this.lblPropertiesDescription = new System.Windows.Forms.Label();
            this.propertyKeys = new IBM.Data.Tools.Widgets.PropertyControlWidget();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.DataTblTree = new System.Windows.Forms.TreeView();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.Controls.Add(this.btnDiscover, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelDescription, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPropertiesDescription, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.propertyKeys, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.DataTblTree, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(440, 216);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // btnDiscover
            // 
            this.btnDiscover.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDiscover.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btnDiscover.ImageIndex = 2;
            this.btnDiscover.ImageList = this.imageList1;
            this.btnDiscover.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDiscover.Location = new System.Drawing.Point(256, 21);
            this.btnDiscover.Name = "btnDiscover";
            this.btnDiscover.Size = new System.Drawing.Size(23, 24);
            this.btnDiscover.TabIndex = 6;
            this.btnDiscover.Text = "i";
            this.btnDiscover.Click += new System.EventHandler(this.btnDiscover_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "Import_Columns.gif");
            // 
            // labelDescription
            // 
            this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDescription.AutoSize = true;
            this.labelDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDescription.Location = new System.Drawing.Point(3, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(234, 18);
            this.labelDescription.TabIndex = 32;
            this.labelDescription.Text = "Discover the result set shape by executing the procedure, this can be achieved by" +
                " clicking the discover toolbar. Alternately manually define the shape";
            // 
            // lblPropertiesDescription
            // 
            this.lblPropertiesDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPropertiesDescription.AutoSize = true;
            this.lblPropertiesDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPropertiesDescription.Location = new System.Drawing.Point(288, 5);
            this.lblPropertiesDescription.Name = "lblPropertiesDescription";
            this.lblPropertiesDescription.Size = new System.Drawing.Size(88, 13);
            this.lblPropertiesDescription.TabIndex = 35;
            this.lblPropertiesDescription.Text = "Editing properties";
            // 
            // propertyKeys
            // 
            this.propertyKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyKeys.CodeGenerator = null;
            this.propertyKeys.CollapseExpandButton = null;
            this.propertyKeys.DataConnectionXML = null;
            this.propertyKeys.ExpandInitially = false;
            this.propertyKeys.IncludeConnectionXML = true;
            this.propertyKeys.Location = new System.Drawing.Point(288, 21);
            this.propertyKeys.MasterModelDOM = null;
            this.propertyKeys.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ALTER;
            this.propertyKeys.ModelDOMXpath = null;
            this.propertyKeys.Name = "propertyKeys";
            this.propertyKeys.OriginalMasterModelDOM = null;
            this.propertyKeys.PropertyClass = null;
            this.tableLayoutPanel1.SetRowSpan(this.propertyKeys, 2);
            this.propertyKeys.Sectionlize = true;
            this.propertyKeys.Size = new System.Drawing.Size(149, 192);
            this.propertyKeys.TabIndex = 6;
            this.propertyKeys.UIManager = null;
            this.propertyKeys.Value = null;
            this.propertyKeys.XMLManagerRootTagName = "PROPERTIES";
            this.propertyKeys.Load += new System.EventHandler(this.propertyKeys_Load);
            this.propertyKeys.SelectedItemValueChanged += new IBM.Data.Tools.Widgets.PropertyControlWidget.SelectValueEventHandler(this.propertyKeys_SelectedItemValueChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.tableLayoutPanel3.Controls.Add(this.btnDown, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.btnImport, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.btnUp, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.button1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.btnAdd, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(253, 51);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(29, 162);
            this.tableLayoutPanel3.TabIndex = 8;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDown.Location = new System.Drawing.Point(3, 59);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(23, 24);
            this.btnDown.TabIndex = 4;
            this.btnDown.Click += new System.EventHandler(this.ItemMoveDownButton_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btnImport.ImageIndex = 3;
            this.btnImport.ImageList = this.imageList1;
            this.btnImport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnImport.Location = new System.Drawing.Point(3, 119);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(23, 24);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "i";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUp.Location = new System.Drawing.Point(3, 89);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(23, 24);
            this.btnUp.TabIndex = 3;
            this.btnUp.Click += new System.EventHandler(this.ItemMoveUpButton_Click);
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button1.Location = new System.Drawing.Point(3, 31);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(23, 22);
            this.button1.TabIndex = 2;
            this.button1.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAdd.Location = new System.Drawing.Point(3, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(23, 22);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // DataTblTree
            // 
            this.DataTblTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataTblTree.HideSelection = false;
            this.DataTblTree.ImageIndex = 0;
            this.DataTblTree.ImageList = this.imageList1;
            this.DataTblTree.Indent = 19;
            this.DataTblTree.ItemHeight = 16;
            this.DataTblTree.Location = new System.Drawing.Point(3, 21);
            this.DataTblTree.Name = "DataTblTree";
            this.tableLayoutPanel1.SetRowSpan(this.DataTblTree, 2);
            this.DataTblTree.SelectedImageIndex = 0;
            this.DataTblTree.Size = new System.Drawing.Size(244, 192);
            this.DataTblTree.TabIndex = 0;
            this.DataTblTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DataTblTree_AfterSelect);
            // 
            // DB2ResultsetDefWidget
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DB2ResultsetDefWidget";
            this.Size = new System.Drawing.Size(440, 216);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns silently when no master DOM is attached. Otherwise it writes the command type
        /// and the number of result sets, then lets each table object append its own XML under the
        /// node at ModelDOMXpath.
        /// </summary>
        public override void ToXML()
        {
            if (MasterModelDOM == null)
                return;


            // CommandType.ToString gives the enum member name, for example "StoredProcedure" or
            // "Text". A null Command throws here.
            SetXmlNodeValueRelative("DA_SELECT_STMNT", (this.Command.CommandType).ToString());
            // The count is the size of m_listOfTables. With two result sets this writes "2".
            SetXmlNodeValueRelative("DA_NUM_RESULT_SETS", this.ListOfDataMappingObjects.Count.ToString());

            foreach (DataMapTableObject o in this.ListOfDataMappingObjects)
            {
                // The same node is looked up again on each pass, and every table object writes
                // beneath it.
                XmlNode root = MasterModelDOM.SelectSingleNode(ModelDOMXpath);
                o.ToXML(root);
            }
        }

        /// <summary>
        /// Requires MasterModelDOM and a node at ModelDOMXpath, with no null check. It rebuilds
        /// only m_listOfTables from the DA_TABLE_MAP children. The tree changes only when
        /// PopulateTheDataTblMapTreeControl is called afterwards.
        /// </summary>
        public override void FromXML()
        {
            XmlNode root = this.MasterModelDOM.SelectSingleNode(this.ModelDOMXpath);
            XmlNodeList list = root.SelectNodes("DA_TABLE_MAP");
            // Clearing first means loading twice leaves a single copy of each table rather than
            // duplicates.
            this.ListOfDataMappingObjects.Clear();

            foreach (XmlNode OneTableNode in list)
            {
                DataMapTableObject o = new DataMapTableObject();
                // Each object is added to the list before it is filled from its XML node. If
                // FromXML throws partway, the list therefore already holds that partly filled
                // object.
                this.ListOfDataMappingObjects.Add(o);
                o.FromXML(OneTableNode);
            }
        }

        /// <summary>
        /// Redraws the whole tree from m_listOfTables. The ignore flag mutes AfterSelect while
        /// Clear and the new nodes change the selection. The tree font becomes bold italic, and
        /// each node added here gets a regular NodeFont derived from it.
        /// </summary>
        public void PopulateTheDataTblMapTreeControl()
        {
            m_ignoreSelectedIndexChange = true;
            this.DataTblTree.Nodes.Clear();
            System.Drawing.Font f = new System.Drawing.Font(DataTblTree.Font, FontStyle.Bold | FontStyle.Italic);
            DataTblTree.Font = f;

            DataTblTreeNode root = new DataTblTreeNode(null, CNLS.loadString("RESULT_DEFS"), null);            
            DataTblTree.SelectedNode = root;
            // The node reaches back to this widget through ResultDef. The button handlers set it
            // again on the selected node before they call its methods.
            root.ResultDef = this;

            root.NodeFont = new System.Drawing.Font(DataTblTree.Font, FontStyle.Regular);
            DataTblTree.Nodes.Add(root);
            root.ImageIndex = 0;
            m_root = root;

            // the ui object should already present.
            DataMapTableObjectTreeNode OneTableNode = null;
            int tableIndex = 0;

            // ListOfDataMappingObjects can assign null, so an empty list is put back before
            // counting.
            if (m_listOfTables == null)
                m_listOfTables = new ArrayList();

            for (int i = 0; i < this.m_listOfTables.Count; i++)
            {
                // each table is a folder representing a row
                DataMapTableObject obj = (DataMapTableObject)m_listOfTables[i];
                // Result-set nodes are labelled with TableName, and their column children, added
                // below, with TargetName.
                OneTableNode = new DataMapTableObjectTreeNode(obj, obj.TableName, null);

                if (OneTableNode.NodeFont == null)
                {
                    OneTableNode.NodeFont = new System.Drawing.Font(DataTblTree.Font, FontStyle.Regular);
                }

                // Nodes.Add returns the new node's index, which is used below to reach that node
                // again when adding its columns.
                tableIndex = root.Nodes.Add(OneTableNode);

                for (int j = 0; j < obj.ListOfColumns.Count; j++)
                {
                    DataMapColumnObject colObject = (DataMapColumnObject)obj.ListOfColumns[j];
                    DataMapTableColumnTreeNode node = new DataMapTableColumnTreeNode(colObject, colObject.TargetName, null);

                    if (node.NodeFont == null)
                        node.NodeFont = new System.Drawing.Font(DataTblTree.Font, FontStyle.Regular);

                    root.Nodes[tableIndex].Nodes.Add(node);
                }
            }

            // The flag is cleared before expanding, so later user selections update the grid
            // again.
            m_ignoreSelectedIndexChange = false;
            // The root is newly created and therefore collapsed. With at least one table it is
            // expanded and the method returns without DisplayData. Only an empty tree reaches
            // DisplayData with the two current-object fields.
            if (root.Nodes.Count != 0)
            {
                if (!root.IsExpanded)
                {
                    root.Toggle();
                    return;
                }
            }
            root.DisplayData(ref this.m_currentColumnObject, ref this.m_currentTableObject);
        }

        /// <summary>
        /// Same list as m_listOfTables. Assigning swaps the reference, and null is accepted and
        /// later replaced by an empty list.
        /// </summary>
        public ArrayList ListOfDataMappingObjects
        {
            get
            {
                return this.m_listOfTables;
            }
            set
            {
                this.m_listOfTables = value;
            }
        }

        /// <summary>
        /// Passing null empties the grid, as RemoveButton_Click does after a removal.
        /// </summary>
        public void SetupProperty(object obj)
        {
            this.propertyKeys.PropertyClass = obj;
        }

        /// <summary>
        /// Binds the grid to the Tag of the newly selected node. A node whose Tag is null is only
        /// traced, and the grid keeps showing its previous object.
        /// </summary>
        public void DataTblTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "DataTblTree_AfterSelect");

            // The entry trace comes before the ignore check, so muted selection changes log an
            // entry but no exit.
            VsaiDB2Trace.FncEntry(284);

            if (m_ignoreSelectedIndexChange)
                return;

            // The cast assumes every tree node is a DataTblTreeNode, which holds for all nodes
            // this class adds.
            DataTblTreeNode node = (DataTblTreeNode)e.Node;
            object prop = node.Tag;
            if (prop != null)
            {
                SetupProperty(prop);
            }
            else
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, "DataTblTree_AfterSelect:Object property is null in tree");

                VsaiDB2Trace.FncData(284, 1, "DataTblTree_AfterSelect:Object property is null in tree");
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: DataTblTree_AfterSelect");
        }

        /// <summary>
        /// Does nothing when nothing is selected. Otherwise it removes the selected node, empties
        /// the grid so it no longer shows the removed object, and renumbers the remaining
        /// result-set nodes.
        /// </summary>
        public void RemoveButton_Click(object sender, System.EventArgs e)
        {
            if (DataTblTree.SelectedNode == null)
                return;

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "RemoveButton_Click");

            VsaiDB2Trace.FncEntry(283);

            try
            {
                DataTblTreeNode node = (DataTblTreeNode)DataTblTree.SelectedNode;
                node.ResultDef = this;
                node.RemoveTheNode(); // remove from the tree and also remove it from the collection
                SetupProperty(null);
                updateTreeAfterRemove();
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(283, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: RemoveButton_Click");
        }

        /// <summary>
        /// Renames result-set nodes after a removal. Example: with RESULTSET0, RESULTSET1 and
        /// RESULTSET2, removing RESULTSET1 leaves two nodes, renamed RESULTSET0 and RESULTSET1.
        /// When one is left it becomes RESULTSET. Only node text and Tag names change, and any
        /// exception is swallowed.
        /// </summary>
        private void updateTreeAfterRemove()
        {
            try
            {
                if (DataTblTree.Nodes[0].Nodes.Count == 1)
                {
                    DataTblTreeNode node = (DataTblTreeNode)DataTblTree.Nodes[0].Nodes[0];
                    TableResultsetDefProperties props = node.Tag as TableResultsetDefProperties;
                    if (props != null)
                    {
                        props.Name = "RESULTSET";
                        node.Text = "RESULTSET";
                        node.Tag = props;
                    }
                }
                else if (DataTblTree.Nodes[0].Nodes.Count > 1)
                { 
                    int i = 0;
                    foreach (DataMapTableObjectTreeNode node in DataTblTree.Nodes[0].Nodes)
                    {
                        TableResultsetDefProperties props = node.Tag as TableResultsetDefProperties;
                        props.Name = "RESULTSET" + i.ToString();
                        node.Text = props.Name;
                        node.Tag = props;
                        i++;
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a node through the selected node's AddTheNode, gives it a properties Tag, and
        /// selects it so that AfterSelect shows it in the grid. Nothing happens when no node is
        /// selected.
        /// </summary>
        public void AddButton_Click(object sender, System.EventArgs e)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "AddButton_Click");

            VsaiDB2Trace.FncEntry(282);

            if (DataTblTree.SelectedNode == null)
                return;

            try
            {
                DataTblTreeNode node = (DataTblTreeNode)DataTblTree.SelectedNode;
                node.ResultDef = this;
                string displayString = null;

                // For a stored procedure, CommandText is split into identifiers. A result of null,
                // or of fewer than two entries, passes a null name to AddTheNode. Any other
                // command type always passes "RESULTSET".
                if (Command.CommandType.Equals(CommandType.StoredProcedure))
                {
                    ArrayList retVal = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(Command.CommandText);

                    //A result set should have a procedure name in it and 
                    //some times expect a schema name as well. 
                    if (retVal == null || retVal.Count < 2)
                    {
                        displayString = null;
                    }
                    else
                    {
                        displayString = "RESULTSET";
                    }

                }
                else
                {
                    displayString = "RESULTSET";
                }

                // AddTheNode decides where the new node goes and returns it. Its Text is used
                // below as the initial property name.
                DataTblTreeNode SuperParentNode = node.AddTheNode(displayString, null);

                //check this node's parent is root or not
                if (SuperParentNode.Parent.Parent == null)
                {
                    TableResultsetDefProperties props = new TableResultsetDefProperties();
                    props.Name = SuperParentNode.Text;
                    SuperParentNode.Tag = props;
                }
                else
                {
                    TableResultsetDefColumnProperties props = new TableResultsetDefColumnProperties();
                    props.Name = SuperParentNode.Text;
                    SuperParentNode.Tag = props;
                    DataMapColumnObject dmap = SuperParentNode.AssignedObject as DataMapColumnObject;
                    dmap.MaxLength = props.Length;
                    dmap.Nullable = props.IsNullable;
                    dmap.Scale = props.Scale;
                    dmap.DataType = props.DataType;
                    dmap.Percision = props.Percision;
                }

                // Selecting the new node fires AfterSelect, which binds the grid to the Tag set
                // above.
                DataTblTree.SelectedNode = SuperParentNode;
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(282, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: AddButton_Click");
        }

        /// <summary>
        /// Stores the connection's supported data types in
        /// TableResultsetDefColumnProperties.dTypes, a static field, so the list is shared by every
        /// column property object. A null connection is traced and the method returns before its
        /// exit trace.
        /// </summary>
        public void PopulateDataType(VSConnection vsConn)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "PopulateDataType");

            VsaiDB2Trace.FncEntry(281);

            if (vsConn == null)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, "PopulateDataType: vSConn is null");
                return;
            }

            try
            {
                List<string> dataTypes = new List<string>();
                dataTypes = vsConn.GetSupportedDataTypes();
                TableResultsetDefColumnProperties.dTypes = dataTypes;
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(281, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: PopulateDataType");
        }

        /// <summary>
        /// Turns each row of each discovered schema table into a DataMapColumnObject that is linked
        /// to a new DataMapTableObject per table. It returns all the columns in one flat list. A
        /// table with no rows adds nothing and its table object is never named.
        /// </summary>
        ArrayList convertToDataMap(DataSet ds)
        {
            ArrayList retVal = new ArrayList();

            // Tables are walked from last to first, and each table's columns are inserted at
            // positions 0, 1, … so they land in front. Example: table 1 with x gives [x]; table 0
            // with a and b then gives [a, b, x], which is table order.
            for (int i = ds.Tables.Count - 1; i >= 0; i--)
            {
                DataTable t = ds.Tables[i];

                DataMapTableObject d = new DataMapTableObject();

                for (int j = 0; j < t.Rows.Count; j++)
                {
                    DataMapColumnObject col = new DataMapColumnObject();                    
                    col.SourceName = t.Rows[j]["ColumnName"].ToString();
                    col.TargetName = t.Rows[j]["ColumnName"].ToString();
                    IBMDB2DataType.DotNetClassFactory(t.Rows[j]["DataType"].ToString());
                    col.DataType = t.Rows[j]["DataType"].ToString();
                    col.Scale = t.Rows[j]["NumericScale"].ToString();
                    col.Percision = t.Rows[j]["NumericPrecision"].ToString();

                    // Only "True" in any letter case makes the column nullable. An empty string,
                    // which DBNull gives, means not nullable.
                    string s = t.Rows[j]["AllowDBNull"].ToString();
                    if (s != null)
                    {
                        if (s.ToUpperInvariant().Equals("TRUE"))
                            col.Nullable = true;
                        else
                            col.Nullable = false;
                    }

                    // DBNull.ToString gives an empty string, and int.Parse throws on it. The
                    // calling DataSet overload catches and traces that exception, leaving the tree
                    // unchanged.
                    s = t.Rows[j]["ColumnSize"].ToString();
                    int length = 0;
                    if (s != null)
                        length = int.Parse(s);

                    col.MaxLength = length;

                    col.Name = t.Rows[j]["ColumnName"].ToString();
                    col.TargetName = t.Rows[j]["ColumnName"].ToString();

                    // Naming matches btnDiscover_Click: a single table is RESULTSET, otherwise
                    // RESULTSET plus the table's index.
                    if (ds.Tables.Count == 1)
                        d.TableName = "RESULTSET";
                    else
                        d.TableName = "RESULTSET" + i.ToString();

                    // ParentTable is what PopulateTheTreeWithDiscoveredColumns follows to find or
                    // create the tree node for the column's result set.
                    col.ParentTable = d;
                    d.ListOfColumns.Insert(j, col);
                    retVal.Insert(j, col);

                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns false without a message when ResultSetDefs yields null or no tables. Any
        /// exception while serializing or saving shows a localized message box and returns false.
        /// Success means SetRoutineResultSets returned normally.
        /// </summary>
        public bool SaveResultSetDef()
        {
            bool saveSuccess = true;
            DataSet d = null;
            try
            {
                d = ResultSetDefs();
                if (d == null || d.Tables.Count == 0)
                {
                    return false;
                }

                // GetXml returns the DataSet's rows as XML without the schema.
                string s = d.GetXml();

                vsConn.ProceduresFolderProvider.SetRoutineResultSets(SchemaName, UniqueProcedureName, s);
            }
            catch
            {
                saveSuccess = false;

                MessageBox.Show(CNLS.loadString("RESULT_DEFS_SAVEMSG"), CNLS.loadString("RESULT_DEFS_SAVEMSG"));

            }

            return saveSuccess;
        }


        /// <summary>
        /// Builds the default template. These 16 columns are exactly the names that ResultSetDefs
        /// writes into each row, so a row never meets a missing column when this template is used.
        /// </summary>
        private void createTemplateTable()
        {
            DataTable t = new DataTable();

            t.Columns.Add("ColumnName", typeof(string));
            t.Columns.Add("ColumnOrdinal", typeof(int));
            t.Columns.Add("DataType", typeof(string));
            t.Columns.Add("ProviderType", typeof(int));
            t.Columns.Add("IsLong", typeof(bool));
            t.Columns.Add("IsReadOnly", typeof(bool));
            t.Columns.Add("IsRowVersion", typeof(bool));
            t.Columns.Add("IsUnique", typeof(bool));
            t.Columns.Add("IsKey", typeof(bool));
            t.Columns.Add("IsAutoIncrement", typeof(bool));
            t.Columns.Add("NumericScale", typeof(int));
            t.Columns.Add("NumericPrecision", typeof(int));
            t.Columns.Add("PROCSCHEMA", typeof(string));
            t.Columns.Add("SPECIFICNAME", typeof(string));
            t.Columns.Add("AllowDBNull", typeof(bool));
            t.Columns.Add("ColumnSize", typeof(int));

            m_TemplateDataTable = t;
        }

        /// <summary>
        /// Asks the selected node to move itself up. With no selection the early return inside the
        /// try also skips the exit trace. Exceptions from MoveUp are traced, not rethrown.
        /// </summary>
        public void ItemMoveUpButton_Click(System.Object sender, System.EventArgs e)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "ItemMoveUpButton_Click");

            VsaiDB2Trace.FncEntry(280);

            try
            {
                if (DataTblTree.SelectedNode == null)
                    return;

                DataTblTreeNode oneNode = (DataTblTreeNode)DataTblTree.SelectedNode;
                oneNode.ResultDef = this;
                oneNode.MoveUp();
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(280, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: ItemMoveUpButton_Click");
        }

        /// <summary>
        /// Same pattern as ItemMoveUpButton_Click, but moving the selected node down.
        /// </summary>
        public void ItemMoveDownButton_Click(System.Object sender, System.EventArgs e)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "ItemMoveDownButton_Click");

            VsaiDB2Trace.FncEntry(279);

            try
            {
                if (DataTblTree.SelectedNode == null)
                    return;

                DataTblTreeNode oneNode = (DataTblTreeNode)DataTblTree.SelectedNode;
                oneNode.ResultDef = this;
                oneNode.MoveDown();

            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(279, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: ItemMoveDownButton_Click");
        }

        /// <summary>
        /// Does this table already exist in the tree
        /// </summary>
        /// <param name="tblObject"></param>
        /// <returns></returns>
        DataMapTableObject tableAlreadyInTheList(DataMapTableObject tblObject)
        {
            // Returns the first table in m_listOfTables whose FullName equals that of tblObject,
            // or null when none matches. A null tblObject with a non-empty list throws inside the
            // try, which is traced and also ends in null.
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "tableAlreadyInTheList");

            VsaiDB2Trace.FncEntry(278);

            try
            {
                if (this.m_listOfTables == null)
                    m_listOfTables = new ArrayList();

                foreach (DataMapTableObject o in m_listOfTables)
                {
                    if (o.FullName.Equals(tblObject.FullName))
                    {
                        return o;
                    }
                }
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(278, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: tableAlreadyInTheList");

            return null;
        }


        /// <summary>
        /// Uses wipeOut false, so existing nodes are kept and the current selection decides where
        /// the columns go.
        /// </summary>
        public void PopulateTheTreeWithDiscoveredColumns(ArrayList list)
        {
            PopulateTheTreeWithDiscoveredColumns(list, false);
        }

        /// <summary>
        /// Walks from the given node up to the top, clearing the children at each level. This
        /// leaves the top root empty, and m_listOfTables is emptied to match. Example: from a
        /// column under RESULTSET0, the column's, RESULTSET0's and the root's children are cleared
        /// in turn, and the root is returned.
        /// </summary>
        TreeNode clearTheTopRoot(DataTblTreeNode node)
        {
            TreeNode currentNode = node;
            while (currentNode.Parent != null)
            {
                currentNode.Nodes.Clear();
                currentNode = currentNode.Parent;
            }
            currentNode.Nodes.Clear();
            m_listOfTables.Clear();

            return currentNode;
        }

        /// <summary>
        /// Makes the first discovered table's schema the template for later saving, converts all
        /// the tables to column objects, and merges them into the tree. A null ds gets the default
        /// template, then convertToDataMap throws on it, and the catch leaves the tree as it was.
        /// </summary>
        public void PopulateTheTreeWithDiscoveredColumns(DataSet ds)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "PopulateTheTreeWithDiscoveredColumns");

            VsaiDB2Trace.FncEntry(276);

            try
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Clone copies the structure of the first result set only. ResultSetDefs later
                    // uses that one schema for every result set.
                    m_TemplateDataTable = ds.Tables[0].Clone();
                    m_TemplateDataTable.Rows.Clear();
                }
                else
                    createTemplateTable();

                ArrayList colObjects = convertToDataMap(ds);

                PopulateTheTreeWithDiscoveredColumns(colObjects, false);
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(276, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: PopulateTheTreeWithDiscoveredColumns");
        }
        /// <summary>
        /// Adds discovered columns to the tree. When the selected node has no table mapping object,
        /// or wipeOut is set, each column goes under the table whose FullName matches its
        /// ParentTable, and a missing table is cloned and added under the root first. Otherwise the
        /// columns go under the selected node's table as clones, each with a properties Tag.
        /// Columns already in the target node are skipped. The tree's selection handler is muted
        /// while nodes are added.
        /// </summary>
        public void PopulateTheTreeWithDiscoveredColumns(ArrayList list, bool wipeOut)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "PopulateTheTreeWithDiscoveredColumns");

            VsaiDB2Trace.FncEntry(276);

            try
            {

                // With no selection, node is null and the call below throws. The catch resets the
                // ignore flag and traces the error.
                DataTblTreeNode node = (DataTblTreeNode)DataTblTree.SelectedNode;

                // Adding nodes can change the selection. While this flag is set,
                // DataTblTree_AfterSelect returns early, so the property grid is not rebound to
                // half-built nodes. It is cleared on both normal return paths and when an
                // exception is caught.
                m_ignoreSelectedIndexChange = true;
                DataTblTreeNode root = node;
                DataMapTableObject TableMapObject = root.GetTheTableMappingObject();

                // With wipeOut set, the tree and m_listOfTables are emptied and the top root
                // becomes the insertion point. Every column then takes the lookup branch below.
                if (wipeOut)
                {
                    root = clearTheTopRoot(root) as DataTblTreeNode;
                    TableMapObject = null;
                }

                if (TableMapObject == null)
                {
                    // the selected tree node is not under a table node.  hence need to find out if any table node being selected.
                    foreach (DataMapColumnObject dObject in list)
                    {
                        DataMapTableObject table = dObject.ParentTable;

                        // Columns from one discovered table share one ParentTable, so all of them
                        // are looked up by the same FullName.
                        table = tableAlreadyInTheList(table);
                        if (table != null)
                        {
                            // The matching table's UINode is the tree node that the new column is
                            // added under.
                            DataTblTreeNode nodeThatCanBeUsed = (DataTblTreeNode)table.UINode;

                            if (!nodeThatCanBeUsed.IsColAlreadyInTheList(dObject))
                            {
                                // now need to clone dObject and create a new ui object for it. 
                                DataTblTreeNode l = nodeThatCanBeUsed.AddTheNode(dObject.Clone(table));
                                // The column's property Tag is filled from the discovered values,
                                // so the grid shows them as soon as the column is selected.
                                TableResultsetDefColumnProperties props = new TableResultsetDefColumnProperties();
                                props.Name = l.Text;

                                //Update the columnObject
                                props.DataType = dObject.DataType;
                                props.Scale = dObject.Scale;
                                props.Percision = dObject.Percision;
                                props.Length = dObject.MaxLength;
                                props.IsNullable = dObject.Nullable;

                                l.Tag = props;
                            }
                        }
                        else
                        {
                            // the table object is not in the tree, therefore need to create everything
                            // dont use the same object find out from the table
                            table = dObject.ParentTable;
                            // Clone(null) gives the tree its own table object rather than the
                            // discovered one. The column is then cloned against the node's object,
                            // so the tree's objects point at each other.
                            table = (DataMapTableObject)table.Clone(null);
                            DataTblTreeNode TableNode = root.AddTheNode(table);
                            // The node text comes from the discovered TableName, for example
                            // RESULTSET1.
                            TableNode.Text = table.TableName;
                            DataTblTreeNode ColumnNode = TableNode.AddTheNode(dObject.Clone(TableNode.Object));

                            TableResultsetDefProperties tableProps = new TableResultsetDefProperties();
                            tableProps.Name = TableNode.Text;
                            TableNode.Tag = tableProps;

                            TableResultsetDefColumnProperties colProps = new TableResultsetDefColumnProperties();
                            colProps.Name = dObject.Name;

                            colProps.DataType = dObject.DataType;
                            colProps.Scale = dObject.Scale;
                            colProps.Percision = dObject.Percision;
                            colProps.Length = dObject.MaxLength;
                            colProps.IsNullable = dObject.Nullable;

                            ColumnNode.Tag = colProps;
                        }
                    }

                    DataTblTreeNode cNode = (DataTblTreeNode)DataTblTree.SelectedNode;

                    // On this path the flag is cleared and the method returns without expanding
                    // any node.
                    m_ignoreSelectedIndexChange = false;
                    return;
                }
                else
                {
                    // we are under a table object when selected the tree node
                    for (int i = 0; i < list.Count; i++)
                    {
                        DataMapColumnObject dObject = (DataMapColumnObject)list[i];

                        if (!root.IsColAlreadyInTheList(dObject))
                        {
                            // before add the ui object will need to clone the ui object
                            dObject = (DataMapColumnObject)dObject.Clone(TableMapObject);
                            DataTblTreeNode l = root.AddTheNode(dObject);
                            TableResultsetDefColumnProperties props = new TableResultsetDefColumnProperties();
                            props.Name = l.Text;
                            props.DataType = dObject.DataType;
                            props.Scale = dObject.Scale;
                            props.Percision = dObject.Percision;
                            props.Length = dObject.MaxLength;
                            props.IsNullable = dObject.Nullable;
                            l.Tag = props;

                        }
                    }

                    m_ignoreSelectedIndexChange = false;
                    // Expands the selected node once children exist, so the added columns are
                    // visible.
                    if (root.Nodes.Count != 0)
                    {
                        if (!root.IsExpanded)
                        {
                            root.Toggle();
                        }
                    }

                    DataTblTreeNode nd = (DataTblTreeNode)DataTblTree.SelectedNode;
                }
            }
            catch (Exception ex)
            {
                // Clearing the flag here keeps a failure from leaving AfterSelect muted for good.
                m_ignoreSelectedIndexChange = false;
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(276, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: PopulateTheTreeWithDiscoveredColumns");
        }

        //executes when the import button is clicked.
        void btnImport_Click(System.Object sender, System.EventArgs e)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "btnImport_Click");

            VsaiDB2Trace.FncEntry(275);

            // Exceptions thrown by subscribers are caught and traced, so a failing import handler
            // does not escape the click.
            try
            {
                if (DiscoverButtonClicked != null)
                    DiscoverButtonClicked(sender, e);
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, "DataTblTree_AfterSelect:Object property is null in tree");

                VsaiDB2Trace.FncData(275, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: btnImport_Click");
        }

        /// <summary>
        /// Copies the grid's values back after an edit. Under a result set, the column's Tag, node
        /// text and both mapping objects get the new name, type, length, scale and precision.
        /// Nullability goes only to the mapping objects. Under the root, the Tag's name is pushed
        /// into the node text and the table object.
        /// </summary>
        void propertyKeys_SelectedItemValueChanged(System.Object sender, System.EventArgs e)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "propertyKeys_SelectedItemValueChanged");

            VsaiDB2Trace.FncEntry(274);

            try
            {

                DataTblTreeNode node = (DataTblTreeNode)DataTblTree.SelectedNode;

                if (node == null)
                    return;

                // A non-null grandparent marks a column node. For the root itself, node.Parent is
                // null, so this check throws and the catch only traces it.
                if (node.Parent.Parent != null)
                {
                    TableResultsetDefColumnProperties tag = node.Tag as TableResultsetDefColumnProperties;
                    TableResultsetDefColumnProperties prop = this.propertyKeys.PropertyClass as TableResultsetDefColumnProperties;
                    DataMapColumnObject dmap = node.AssignedObject as DataMapColumnObject;

                    tag.Name = prop.Name;
                    //Update the Col Prop                   
                    tag.DataType = prop.DataType;
                    tag.Length = prop.Length;
                    tag.Scale = prop.Scale;
                    tag.Percision = prop.Percision;
                    node.Text = prop.Name;

                    // node.Object and node.AssignedObject each receive the same values, so code
                    // reading either of them sees the edit.
                    m_currentColumnObject = node.Object as DataMapColumnObject;
                    m_currentColumnObject.Name = prop.Name;
                    //Update the columnObject
                    m_currentColumnObject.MaxLength = prop.Length;
                    m_currentColumnObject.DataType = prop.DataType;
                    m_currentColumnObject.Scale = prop.Scale;
                    m_currentColumnObject.Percision = prop.Percision;
                    m_currentColumnObject.Nullable = prop.IsNullable;

                    dmap.MaxLength = prop.Length;
                    dmap.Nullable = prop.IsNullable;
                    dmap.Scale = prop.Scale;
                    dmap.DataType = prop.DataType;
                    dmap.Percision = prop.Percision;
                    dmap.Name = prop.Name;
                }
                else
                {
                    TableResultsetDefProperties tag = node.Tag as TableResultsetDefProperties;
                    // Both tag and prop are the node's own Tag, so this branch takes the name from
                    // the Tag itself rather than from propertyKeys.PropertyClass.
                    TableResultsetDefProperties prop = node.Tag as TableResultsetDefProperties;

                    tag.Name = prop.Name;
                    node.Text = prop.Name;
                    m_currentTableObject = node.Object as DataMapTableObject;
                    m_currentTableObject.TableName = prop.Name;
                    m_currentTableObject.SourceTableName = prop.Name;
                }
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceError, ex.Message);

                VsaiDB2Trace.FncData(274, 1, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpResultsetDefWidget).TraceInfo, "Exit: propertyKeys_SelectedItemValueChanged");
        }

        /// <summary>
        /// Runs the procedure-run dialog in discovery mode and reads its Result after ShowDialog
        /// returns, before the dialog is disposed. A null Result returns early, skipping the exit
        /// trace. A non-DataSet Result makes d null and throws below, which the catch traces.
        /// </summary>
        private void btnDiscover_Click(object sender, EventArgs e)
        {
            if (VSTrace.GetTraceSwitch(VSComponent.SpRunOptions).TraceInfo)
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SpRunOptions).TraceInfo, "Exit: PopulateResultDefFromDataset");

            VsaiDB2Trace.FncEntry(273);

            try
            {
                object result;
                using (ProcedureRunOptionsDlg dlg = new ProcedureRunOptionsDlg(ProcParamDataView.MODE.Discovery, vsConn, SchemaName, UniqueProcedureName))
                {
                    ProcParamDataView paramWidget = dlg.ProcedureRuntOptionWidget;
                    dlg.ShowDialog();
                    result = paramWidget.Result;
                }

                if (result == null)
                    return;

                DataSet d = result as DataSet;
                // Renames the discovered tables the same way as convertToDataMap and
                // ResultSetDefs. Example: three tables become RESULTSET0, RESULTSET1 and
                // RESULTSET2, and a single one becomes RESULTSET.
                if (d.Tables.Count == 1)
                    d.Tables[0].TableName = "RESULTSET";
                else
                {
                    for (int i = 0; i < d.Tables.Count; i++)
                        d.Tables[i].TableName = "RESULTSET" + i.ToString();
                }

                // Goes through the DataSet overload, which resets the template from the first
                // table and merges the columns into the tree without wiping it.
                this.PopulateTheTreeWithDiscoveredColumns(d);
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.SpRunOptions).TraceError)
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SpRunOptions).TraceError, ex.Message);
            }

            if (VSTrace.GetTraceSwitch(VSComponent.SpRunOptions).TraceInfo)
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SpRunOptions).TraceInfo, "Exit: PopulateResultDefFromDataset");

            VsaiDB2Trace.FncData(273, 1, "Exit: PopulateResultDefFromDataset");
        }

        private void propertyKeys_Load(object sender, EventArgs e)
        {

        }
    }
}
