/*
 * A WinForms control that holds a WSDL location box, a Get Operations button, an operations combo
 * box and a parameter grid, and leaves the actual WSDL work to subscribers of its three events.
 * Clicking the button clears the combo box, shows a wait cursor and raises
 * GetOperationsBtnClickHandler, so the subscriber refills the list. Changing the selected
 * operation raises OnWSDLOpSelChangedHandler. paramGridDT is shared state: InitializeTheChildren
 * creates it empty, and SetGridColumnsDefinition later replaces it and binds it to the grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// Widget for choosing a WSDL source, its operations and the operation parameters.
    /// </summary>
    public class WSDLWidget : IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager
    {
        /// <summary>
        /// AddGridRowEventHandler takes no arguments, so subscribers get no sender or row data. The
        /// other two delegates match the EventHandler shape, so the control's own sender and args
        /// pass straight through.
        /// </summary>
        public delegate void AddGridRowEventHandler();
        public delegate void GetOpBtnClickEventHandler(object sender, EventArgs e);
        public delegate void WSDLOpSelChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The field is public and replaced wholesale by SetGridColumnsDefinition. Code holding the
        /// earlier instance keeps a table the grid no longer shows.
        /// </summary>
        public DataTable paramGridDT;

        public event AddGridRowEventHandler OnAddGridRowHandler;
        public event WSDLOpSelChangedEventHandler OnWSDLOpSelChangedHandler;
        public event GetOpBtnClickEventHandler GetOperationsBtnClickHandler;

        private IContainer components = null;
        public GridControlWidget gridControlWidget1;
        public System.Windows.Forms.Button browseBtn;
        public System.Windows.Forms.ComboBox wsdlOpeartionsComboBox;
        public System.Windows.Forms.Label wsdlOperationsLbl;
        public System.Windows.Forms.Label wsdlurlLbl;
        public System.Windows.Forms.TextBox wsdlURLTxtBox;
        public System.Windows.Forms.Label gridTitleLbl;

        public WSDLWidget()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            // Must run after InitializeComponent, which sets AllowSorting to true; these later
            // assignments override the designer values.
            gridControlWidget1.ReadOnly = false;
            gridControlWidget1.AllowSorting = false;
            gridControlWidget1.Grid.ShowCursor = true;
        }

        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            // Starts as an empty table that is not bound to the grid until
            // SetGridColumnsDefinition runs.
            paramGridDT = new DataTable();
        }

        public override void Accesselize()
        {
            // Strips mnemonic ampersands from the accessible name, so "&Browse" becomes "Browse";
            // AssignTheHotKey still gets the raw text.
            string urlName = wsdlurlLbl.Text.Replace("&", "");
            wsdlURLTxtBox.AccessibleName = urlName;
            wsdlURLTxtBox.AccessibleDescription = urlName;
            this.AssignTheHotKey(wsdlurlLbl.Text, wsdlURLTxtBox);

            string operationsName = wsdlOperationsLbl.Text.Replace("&", "");
            wsdlOpeartionsComboBox.AccessibleName = operationsName;
            wsdlOpeartionsComboBox.AccessibleDescription = operationsName;
            this.AssignTheHotKey(wsdlOperationsLbl.Text, wsdlOpeartionsComboBox);

            string browseName = browseBtn.Text.Replace("&", "");
            browseBtn.AccessibleName = browseName;
            browseBtn.AccessibleDescription = browseName;
            this.AssignTheHotKey(browseBtn.Text, browseBtn);
        }

        public void AddGridRow()
        {
            // With no subscriber nothing happens; this widget never adds the row itself.
            if (OnAddGridRowHandler != null)
            {
                OnAddGridRowHandler();
            }
        }

        /// <summary>
        /// On success, paramGridDT and the grid's DataSource refer to the same table object, the
        /// one passed in.
        /// </summary>
        public void SetGridColumnsDefinition(DataTable tbl)
        {
            try
            {
                // Assigned before the null check, so a null table clears paramGridDT while the
                // grid stays bound to its previous source.
                paramGridDT = tbl;
                if (paramGridDT == null)
                {
                    return;
                }
                gridControlWidget1.DataSource = paramGridDT;
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so the caller is not told the binding failed.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.WSFunctionDesigner).TraceError, "Error while setting privilegesgrid datasource in the privilegesWidget");
                VsaiDB2Trace.FncData(356, 1, "Error while setting privilegesgrid datasource in the privilegesWidget");
                // The stack trace of the caught exception is written as a second entry, after the
                // message.
                VsaiDB2Trace.FncData(356, 2, ex.StackTrace);
            }
        }

        private void wsdlOpeartionsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (OnWSDLOpSelChangedHandler != null)
            {
                // Forwards the combo box as sender, so handlers see the combo box rather than this
                // widget.
                OnWSDLOpSelChangedHandler(sender, e);
            }
        }

        private void browseBtn_Click(object sender, EventArgs e)
        {
            // Saved so the cursor goes back to whatever it was before, not to the default cursor.
            Cursor previousCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            IBMVSDesigner.WriteOutput("Getting operations from WSDL...");
            // Cleared before the event so the handler fills an empty list; with no subscriber the
            // list stays empty.
            wsdlOpeartionsComboBox.Items.Clear();
            if (GetOperationsBtnClickHandler != null)
            {
                // Passes the button as sender, not this widget.
                GetOperationsBtnClickHandler(sender, e);
            }
            this.Cursor = previousCursor;
            // This is written even with no subscriber, when no operations were fetched and the
            // list was only cleared.
            IBMVSDesigner.WriteOutput("Finished getting operations for WSDL");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // This checks disposing so managed components are released only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base class is disposed whether disposing is true or false.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WSDLWidget));
            this.browseBtn = new System.Windows.Forms.Button();
            this.wsdlOpeartionsComboBox = new System.Windows.Forms.ComboBox();
            this.wsdlOperationsLbl = new System.Windows.Forms.Label();
            this.wsdlurlLbl = new System.Windows.Forms.Label();
            this.wsdlURLTxtBox = new System.Windows.Forms.TextBox();
            this.gridTitleLbl = new System.Windows.Forms.Label();
            this.gridControlWidget1 = new GridControlWidget();
            this.SuspendLayout();
            // 
            // browseBtn
            // 
            this.browseBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.browseBtn.AutoSize = true;
            this.browseBtn.Location = new Point(393, 16);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new Size(88, 23);
            this.browseBtn.TabIndex = 9;
            this.browseBtn.Text = "Get Operations";
            this.browseBtn.UseVisualStyleBackColor = true;
            this.browseBtn.Click += new EventHandler(this.browseBtn_Click);
            // 
            // wsdlOpeartionsComboBox
            // 
            this.wsdlOpeartionsComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.wsdlOpeartionsComboBox.FormattingEnabled = true;
            this.wsdlOpeartionsComboBox.Location = new Point(0, 67);
            this.wsdlOpeartionsComboBox.Name = "wsdlOpeartionsComboBox";
            this.wsdlOpeartionsComboBox.Size = new Size(481, 21);
            this.wsdlOpeartionsComboBox.TabIndex = 8;
            this.wsdlOpeartionsComboBox.SelectedIndexChanged += new EventHandler(this.wsdlOpeartionsComboBox_SelectedIndexChanged);
            // 
            // wsdlOperationsLbl
            // 
            this.wsdlOperationsLbl.AutoSize = true;
            this.wsdlOperationsLbl.Location = new Point(3, 51);
            this.wsdlOperationsLbl.Name = "wsdlOperationsLbl";
            this.wsdlOperationsLbl.Size = new Size(91, 13);
            this.wsdlOperationsLbl.TabIndex = 7;
            this.wsdlOperationsLbl.Text = "WSDL operations";
            // 
            // wsdlurlLbl
            // 
            this.wsdlurlLbl.AutoSize = true;
            this.wsdlurlLbl.Location = new Point(3, 0);
            this.wsdlurlLbl.Name = "wsdlurlLbl";
            this.wsdlurlLbl.Size = new Size(118, 13);
            this.wsdlurlLbl.TabIndex = 6;
            this.wsdlurlLbl.Text = "WSDL filename or URL";
            // 
            // wsdlURLTxtBox
            // 
            this.wsdlURLTxtBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.wsdlURLTxtBox.Location = new Point(0, 16);
            this.wsdlURLTxtBox.Name = "wsdlURLTxtBox";
            this.wsdlURLTxtBox.Size = new Size(387, 20);
            this.wsdlURLTxtBox.TabIndex = 5;
            // 
            // gridTitleLbl
            // 
            this.gridTitleLbl.AutoSize = true;
            this.gridTitleLbl.Location = new Point(3, 112);
            this.gridTitleLbl.Name = "gridTitleLbl";
            this.gridTitleLbl.Size = new Size(60, 13);
            this.gridTitleLbl.TabIndex = 10;
            this.gridTitleLbl.Text = "Parameters";
            // 
            // gridControlWidget1
            // 
            this.gridControlWidget1.AllowAddNew = false;
            this.gridControlWidget1.AllowSorting = true;
            this.gridControlWidget1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gridControlWidget1.CodeGenerator = null;
            this.gridControlWidget1.Col = -1;
            this.gridControlWidget1.CollapseExpandButton = null;
            this.gridControlWidget1.ColumnHeader = true;
            this.gridControlWidget1.CurrentValue = "";
            this.gridControlWidget1.DataConnectionXML = null;
            this.gridControlWidget1.ExpandInitially = false;
            this.gridControlWidget1.GridCaption = null;
            this.gridControlWidget1.GridContextMenu = null;
            this.gridControlWidget1.GridLine = true;
            this.gridControlWidget1.IncludeConnectionXML = true;
            this.gridControlWidget1.Location = new Point(0, 137);
            this.gridControlWidget1.MasterModelDOM = null;
            this.gridControlWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.gridControlWidget1.ModelDOMXpath = null;
            this.gridControlWidget1.Name = "gridControlWidget1";
            this.gridControlWidget1.OriginalMasterModelDOM = null;
            this.gridControlWidget1.ReadOnly = false;
            this.gridControlWidget1.RecordIndicator = true;
            this.gridControlWidget1.Row = -1;
            this.gridControlWidget1.Rows = 1;
            this.gridControlWidget1.Sectionlize = true;
            this.gridControlWidget1.Size = new Size(484, 184);
            this.gridControlWidget1.TabIndex = 0;
            this.gridControlWidget1.UIManager = null;
            this.gridControlWidget1.Value = null;
            this.gridControlWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // WSDLWidget
            // 
            this.Controls.Add(this.gridTitleLbl);
            this.Controls.Add(this.browseBtn);
            this.Controls.Add(this.wsdlOpeartionsComboBox);
            this.Controls.Add(this.wsdlOperationsLbl);
            this.Controls.Add(this.wsdlurlLbl);
            this.Controls.Add(this.wsdlURLTxtBox);
            this.Controls.Add(this.gridControlWidget1);
            this.Name = "WSDLWidget";
            this.Size = new Size(484, 324);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
