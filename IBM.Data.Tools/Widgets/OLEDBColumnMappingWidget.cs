/*
 * Composes a column grid and a column property editor side by side in a two-column table, with a
 * caption label above each one. InitializeComponent only builds the layout. InitializeTheChildren
 * connects the parts: both children are initialized with this widget as their manager, the
 * property widget is registered with the grid, and the grid's column definition is applied. NLSize
 * loads the localized texts. Accesselize copies the label texts into accessible names and hot
 * keys, so it uses whatever text the labels hold when it runs. If it runs before NLSize, that text
 * is the designer value "label1".
 */
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Widgets
{    
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true, Feature = "renaming")]
    public class OLEDBColumnMappingWidget : IBMVSWidgetManager
    {
        // The images of the add, remove, move and import/export buttons that grids of values
        // share (the art is absent: blank placeholders).
        public static System.Drawing.Image Plus { get { return BlankButtonImage(); } }
        public static System.Drawing.Image Minus { get { return BlankButtonImage(); } }
        public static System.Drawing.Image UpArrow { get { return BlankButtonImage(); } }
        public static System.Drawing.Image DownArrow { get { return BlankButtonImage(); } }
        public static System.Drawing.Image ImportData { get { return BlankButtonImage(); } }
        public static System.Drawing.Image ExportData { get { return BlankButtonImage(); } }

        private static System.Drawing.Image BlankButtonImage()
        {
            // Each property access builds a new 16 by 16 bitmap, so every caller gets its own
            // separate Image object.
            return new System.Drawing.Bitmap(16, 16);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public  System.Windows.Forms.Label LabelParameterGrid;
        public System.Windows.Forms.Label labelParamProperties;
        public OLEDBColumnGridWidget OLEDBColumnGridWidget1;
        public ColumnPropertiesWidget  columnPropertiesWidget1;        

        public delegate void OLEDBColumnMappingWidgettEventHandler(object sender, System.EventArgs args);

        //Container for controls that are within this widget
        private IContainer components = null;
        
        public OLEDBColumnMappingWidget()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            // The child components are released only on an explicit dispose, but the base class is
            // called either way.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Cell positions are (column, row). Row 0 holds the two labels. Row 1 holds the grid in
        /// column 0 and the property widget in column 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.columnPropertiesWidget1 = new ColumnPropertiesWidget();
            this.LabelParameterGrid = new System.Windows.Forms.Label();
            this.labelParamProperties = new System.Windows.Forms.Label();
            this.OLEDBColumnGridWidget1 = new IBM.Data.Tools.Widgets.OLEDBColumnGridWidget();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.columnPropertiesWidget1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.LabelParameterGrid, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelParamProperties, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.OLEDBColumnGridWidget1, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(391, 256);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // columnPropertiesWidget1
            // 
            this.columnPropertiesWidget1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.columnPropertiesWidget1.AutoSize = true;
            this.columnPropertiesWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.columnPropertiesWidget1.CodeGenerator = null;
            this.columnPropertiesWidget1.CollapseExpandButton = null;
            this.columnPropertiesWidget1.DataConnectionXML = null;
            this.columnPropertiesWidget1.ExpandInitially = false;
            this.columnPropertiesWidget1.IncludeConnectionXML = true;
            this.columnPropertiesWidget1.Location = new System.Drawing.Point(353, 16);
            this.columnPropertiesWidget1.MasterModelDOM = null;
            this.columnPropertiesWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.columnPropertiesWidget1.ModelDOMXpath = null;
            this.columnPropertiesWidget1.Name = "columnPropertiesWidget1";
            this.columnPropertiesWidget1.OriginalMasterModelDOM = null;
            this.columnPropertiesWidget1.Sectionlize = true;
            this.columnPropertiesWidget1.Size = new System.Drawing.Size(35, 237);
            this.columnPropertiesWidget1.TabIndex = 1;
            this.columnPropertiesWidget1.UIManager = null;
            this.columnPropertiesWidget1.Value = null;
            this.columnPropertiesWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // LabelParameterGrid
            // 
            this.LabelParameterGrid.AutoSize = true;
            this.LabelParameterGrid.Location = new System.Drawing.Point(3, 0);
            this.LabelParameterGrid.Name = "LabelParameterGrid";
            this.LabelParameterGrid.Size = new System.Drawing.Size(35, 13);
            this.LabelParameterGrid.TabIndex = 2;
            this.LabelParameterGrid.Text = "label1";
            // 
            // labelParamProperties
            // 
            this.labelParamProperties.AutoSize = true;
            this.labelParamProperties.Location = new System.Drawing.Point(353, 0);
            this.labelParamProperties.Name = "labelParamProperties";
            this.labelParamProperties.Size = new System.Drawing.Size(35, 13);
            this.labelParamProperties.TabIndex = 3;
            this.labelParamProperties.Text = "label1";
            // 
            // OLEDBColumnGridWidget1
            // 
            this.OLEDBColumnGridWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OLEDBColumnGridWidget1.AutoSize = true;
            this.OLEDBColumnGridWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.OLEDBColumnGridWidget1.CodeGenerator = null;
            this.OLEDBColumnGridWidget1.CollapseExpandButton = null;
            this.OLEDBColumnGridWidget1.DataConnectionXML = null;
            this.OLEDBColumnGridWidget1.ExpandInitially = false;
            this.OLEDBColumnGridWidget1.IncludeConnectionXML = true;
            this.OLEDBColumnGridWidget1.Location = new System.Drawing.Point(3, 16);
            this.OLEDBColumnGridWidget1.MasterModelDOM = null;
            this.OLEDBColumnGridWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.OLEDBColumnGridWidget1.ModelDOMXpath = null;
            this.OLEDBColumnGridWidget1.Name = "OLEDBColumnGridWidget1";
            this.OLEDBColumnGridWidget1.OriginalMasterModelDOM = null;
            this.OLEDBColumnGridWidget1.Sectionlize = true;
            this.OLEDBColumnGridWidget1.Size = new System.Drawing.Size(344, 237);
            this.OLEDBColumnGridWidget1.SkipEnterCell_And_AfterRowColChange = false;
            this.OLEDBColumnGridWidget1.TabIndex = 0;
            this.OLEDBColumnGridWidget1.UIManager = null;
            this.OLEDBColumnGridWidget1.Value = null;            
            this.OLEDBColumnGridWidget1.XMLManagerRootTagName = "TABLE_COLUMNS_WIDGET";
            // 
            // OLEDBColumnMappingWidget
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "OLEDBColumnMappingWidget";
            this.Size = new System.Drawing.Size(394, 259);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            try
            {
                // Both children get this widget as their manager and a null path; the xPath
                // argument passed in is not forwarded.
                OLEDBColumnGridWidget1.Initialize(this, null);
                columnPropertiesWidget1.Initialize(this, null);
                OLEDBColumnGridWidget1.RegisterPropertyControl(columnPropertiesWidget1);

                DataTable dtt = OLEDBColumnGridWidget1.DefineGridColumns();
                OLEDBColumnGridWidget1.SetGridColumnsDefinition(dtt);
            }
            catch (System.Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(314, 1, exc.StackTrace);
            }
        }

        public override void NLSize()
        {
            {
                string txt = "";
                txt = CNLS.loadString("DESIGNER_MOVE_UP");
                // The button's accessible name and description receive the same localized string.
                this.OLEDBColumnGridWidget1.btnUp.AccessibleName = txt; //must for screen reader
                this.OLEDBColumnGridWidget1.btnUp.AccessibleDescription = txt; //must for screen reader
                txt = "";
                txt = CNLS.loadString("DESIGNER_MOVE_DOWN");
                this.OLEDBColumnGridWidget1.btnDown.AccessibleName = txt; //must for screen reader
                this.OLEDBColumnGridWidget1.btnDown.AccessibleDescription = txt; //must for screen reader
            }
            LabelParameterGrid.Text = CNLS.loadString("OLEDBCOLMAPPING_COL_TYPE_MAP");
            labelParamProperties.Text = CNLS.loadString("OLEDBCOLMAPPING_COL_PROP");
            
            TitleCaption = CNLS.loadString("OLEDBCOLMAPPING_WGT_SECTION_TITLE");
        }

        public override void Accesselize()
        {
            this.OLEDBColumnGridWidget1.Accesselize();
            
            // The grid's caption text becomes its accessible name and description, and also
            // supplies the hot key that focuses gridColumns.
            OLEDBColumnGridWidget1.AccessibleName = LabelParameterGrid.Text;
            OLEDBColumnGridWidget1.AccessibleDescription = LabelParameterGrid.Text;
            AssignTheHotKey(LabelParameterGrid.Text, this.OLEDBColumnGridWidget1.gridColumns);

            columnPropertiesWidget1.ColumnProperty.AccessibleName = labelParamProperties.Text;
            columnPropertiesWidget1.ColumnProperty.AccessibleDescription = labelParamProperties.Text;
            AssignTheHotKey(labelParamProperties.Text, this.columnPropertiesWidget1.ColumnProperty.PropertyGrid);
        }

        /// <summary>
        /// This method would clear the widget and leave only the header row in it.
        /// </summary>
        public  void clearTheWidget()
        {
            // The loop bound is read once, and row 1 is removed on every pass. With Rows = 4,
            // iLoop takes the values 4, 3 and 2, so three rows are removed and row 0 remains.
            int iLoop = 0;
            for(iLoop = OLEDBColumnGridWidget1.gridColumns.Rows; iLoop > 1; iLoop--)
            {
                OLEDBColumnGridWidget1.RemoveGridRow(1);
            }
            // The content of the remaining row is then cleared, but the row itself is kept.
            OLEDBColumnGridWidget1.gridColumns.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);
        }
    }
}
