/*
 * Combines a data grid widget, a record label and a command button bar into one widget-manager
 * control, with the grid anchored on all sides so it fills the space above the label and buttons
 * as the control resizes. The constructor builds the children through InitializeComponent and then
 * tunes the underlying grid; that order matters because the grid field is null until
 * InitializeComponent runs. Properties expose each child, Accesselize is passed on to the grid,
 * and SetFocus moves focus into the grid itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.GUI;
using Microsoft.VisualStudio.Shell;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// Summary description for VSDataView.
    /// </summary>
    public class VSDataView : IBMVSWidgetManager
    {
        private CommandButtonWidget commandButtonWidget1;
        private GridControlWidget dataGrid1;
        private System.Windows.Forms.Label recLabel;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components stays null unless the designer adds non-visual components; the child
                // controls are disposed by the base call through the Controls collection.
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VSDataView));

            recLabel = new System.Windows.Forms.Label();
            commandButtonWidget1 = new CommandButtonWidget();
            dataGrid1 = new GridControlWidget();
            this.SuspendLayout();
            // 
            // recLabel
            // 
            this.recLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.recLabel.AutoSize = true;
            this.recLabel.Location = new System.Drawing.Point(7, 400);
            this.recLabel.Name = "recLabel";
            this.recLabel.Size = new System.Drawing.Size(93, 13);
            this.recLabel.TabIndex = 4;
            this.recLabel.Text = "Record: 10 of 100";
            // 
            // commandButtonWidget1
            // 
            this.commandButtonWidget1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.commandButtonWidget1.CodeGenerator = null;
            this.commandButtonWidget1.CollapseExpandButton = null;
            this.commandButtonWidget1.DataConnectionXML = null;
            this.commandButtonWidget1.ExpandInitially = true;
            this.commandButtonWidget1.IncludeConnectionXML = true;
            this.commandButtonWidget1.Location = new System.Drawing.Point(11, 416);
            this.commandButtonWidget1.MasterModelDOM = null;
            this.commandButtonWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.commandButtonWidget1.ModelDOMXpath = null;
            this.commandButtonWidget1.Name = "commandButtonWidget1";
            this.commandButtonWidget1.OriginalMasterModelDOM = null;
            this.commandButtonWidget1.Sectionlize = true;
            this.commandButtonWidget1.Size = new System.Drawing.Size(457, 33);
            this.commandButtonWidget1.TabIndex = 3;
            this.commandButtonWidget1.UIManager = null;
            this.commandButtonWidget1.Value = null;
            this.commandButtonWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.commandButtonWidget1.ButtonUpdateClicked += new CommandButtonWidget.ButtonUpdateClickedEventHandler(this.commandButtonWidget1_ButtonUpdateClicked);
            this.commandButtonWidget1.ButtonRefreshClicked += new CommandButtonWidget.ButtonRefreshClickedEventHandler(this.commandButtonWidget1_ButtonRefreshClicked);
            this.commandButtonWidget1.ButtonDelClicked += new CommandButtonWidget.ButtonDeleteClickedEventHandler(this.commandButtonWidget1_ButtonDelClicked);
            this.commandButtonWidget1.ButtonCancelClicked += new CommandButtonWidget.ButtonCancelClickedEventHandler(this.commandButtonWidget1_ButtonCancelClicked);
            this.commandButtonWidget1.CausesValidationChanged += new System.EventHandler(this.commandButtonWidget1_CausesValidationChanged);
            // 
            // dataGrid1
            // 
            this.dataGrid1.AllowAddNew = false;
            this.dataGrid1.AllowSorting = true;
            this.dataGrid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGrid1.CodeGenerator = null;
            this.dataGrid1.Col = -1;
            this.dataGrid1.CollapseExpandButton = null;
            this.dataGrid1.ColumnHeader = true;
            this.dataGrid1.CurrentValue = "";
            this.dataGrid1.DataConnectionXML = null;
            this.dataGrid1.ExpandInitially = true;
            this.dataGrid1.GridCaption = null;
            this.dataGrid1.GridContextMenu = null;
            this.dataGrid1.GridLine = true;
            this.dataGrid1.IncludeConnectionXML = true;
            this.dataGrid1.Location = new System.Drawing.Point(4, 4);
            this.dataGrid1.MasterModelDOM = null;
            this.dataGrid1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.dataGrid1.ModelDOMXpath = null;
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.OriginalMasterModelDOM = null;
            this.dataGrid1.ReadOnly = false;
            this.dataGrid1.RecordIndicator = true;
            this.dataGrid1.Row = -1;
            this.dataGrid1.Rows = 1;
            this.dataGrid1.Sectionlize = true;
            this.dataGrid1.Size = new System.Drawing.Size(464, 393);
            this.dataGrid1.TabIndex = 2;
            this.dataGrid1.UIManager = null;
            this.dataGrid1.Value = null;
            this.dataGrid1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.dataGrid1.GridStartEdit += new GridControlWidget.SelChangeEventHandler(this.dataGrid1_GridStartEdit);
            this.dataGrid1.Load += new System.EventHandler(this.dataGrid1_Load);
            // 
            // VSDataView
            // 
            this.Controls.Add(this.recLabel);
            this.Controls.Add(this.commandButtonWidget1);
            this.Controls.Add(this.dataGrid1);
            this.Name = "VSDataView";
            this.Size = new System.Drawing.Size(472, 461);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Accessors	
		
        /// <summary>
        /// Constructor
        /// </summary>
        public VSDataView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Default selection mode with highlighting set to always keeps the selected cell
            // visibly marked even while focus sits elsewhere, such as on the button bar.
            dataGrid1.Grid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Default;
            dataGrid1.Grid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
        }

        public CommandButtonWidget CommandButtons
        {
            get { return this.commandButtonWidget1; }
            set { this.commandButtonWidget1 = value; }
        }

        public System.Windows.Forms.Label RecordLabel
        {
            get { return this.recLabel; }
            set { this.recLabel = value; }
        }

        public override void Accesselize()
        {
            this.dataGrid1.Accesselize();      
        }

        public GridControlWidget DataGrid
        {
            get { return this.dataGrid1; }
            set { this.dataGrid1 = value; }
        }

        #endregion

        public void SetFocus()
        {
            // Focuses the inner grid rather than the wrapping widget so keystrokes go straight to
            // the grid cells.
            this.dataGrid1.Grid.Focus();
        }

        private void dataGrid1_GridStartEdit(object sender, System.EventArgs e)
        {
        }

        private void commandButtonWidget1_ButtonUpdateClicked(object sender, System.EventArgs e)
        {

        }

        private void commandButtonWidget1_CausesValidationChanged(object sender, System.EventArgs e)
        {

        }

        private void commandButtonWidget1_ButtonDelClicked(object sender, System.EventArgs e)
        {

        }

        private void commandButtonWidget1_ButtonRefreshClicked(object sender, System.EventArgs e)
        {

        }

        private void commandButtonWidget1_ButtonCancelClicked(object sender, System.EventArgs e)
        {

        }

        private void dataGrid1_Load(object sender, System.EventArgs e)
        {

        }
    }
}
