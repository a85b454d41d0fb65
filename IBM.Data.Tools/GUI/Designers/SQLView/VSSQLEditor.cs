/*
 * A designer view that hosts an SQL editor control, an execute button and a hidden, zero-size
 * check-syntax button. The Text property reads and writes the editor's SQL. Execute and
 * CheckSyntax run that SQL against the VSConnection assigned through Connection, and Execute
 * stores its result in Table. Both fail with a "Connection is null" message if Connection was
 * never set. Errors are shown in message boxes and reported as false instead of being thrown.
 * Clicks on either button are forwarded to subscribers of ButtonClicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui.gui;

using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.GUI.Designers.SQLView
{
    public class VSSQLEditor : IBM.Data.Tools.GUI.Designers.IBMVSDesignerView
    {
        private IContainer components;

        private System.Windows.Forms.Button cmdCheckSyntax;
        private System.Windows.Forms.Button cmdExecute;
        /// <summary>
        /// Public field for the same control that SyntaxEditorControl returns.
        /// </summary>
        public IBMVSSQLEditor ibmvssqlDisplayerControl1;
        private System.Windows.Forms.ImageList imageList1;

        #region Delegete event handler ButtonClickedEventHandler
        public delegate void ButtonClickedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Raised by both button handlers with the clicked button as sender, so handlers can tell
        /// the two apart by sender.
        /// </summary>
        public event ButtonClickedEventHandler ButtonClicked;
        #endregion

        IBM.Data.Tools.Provider.Common.VSConnection vsConn;
        /// <summary>
        /// Set only by a successful Execute or through the Table setter; a failed Execute keeps the
        /// previous table.
        /// </summary>
        System.Data.DataTable m_Table;

        public IBMVSSQLEditor SyntaxEditorControl
        {
            get { return ibmvssqlDisplayerControl1; }
        }

        public VSSQLEditor() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Only the check-syntax button gets a tooltip.
            ToolTip tooltip = new ToolTip();
            tooltip.SetToolTip(this.cmdCheckSyntax, CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP"));

            ibmvssqlDisplayerControl1.AccessibleName = CNLS.loadString("DATA_FILTER_FRM_SQL_COND");
            ibmvssqlDisplayerControl1.AccessibleDescription = CNLS.loadString("DATA_FILTER_FRM_SQL_COND");

            cmdExecute.AccessibleName = CNLS.loadString("BUTTON_EXECUTE");
            cmdExecute.AccessibleDescription = CNLS.loadString("BUTTON_EXECUTE");

            cmdCheckSyntax.AccessibleName = CNLS.loadString("BUTTON_CHECK_SYNTAX");
            cmdCheckSyntax.AccessibleDescription = CNLS.loadString("BUTTON_CHECK_SYNTAX");
        }

        public void SetFocus() {
            ibmvssqlDisplayerControl1.SetFocus();
        }

        public override void Accesselize()
        {
           //do nothing;
        }

        /// <summary>
        /// Forwards to the editor control, so assigning Text replaces the SQL shown to the user.
        /// </summary>
        public override string Text {
            get {
                return ibmvssqlDisplayerControl1.Text;
            }
            set {
                ibmvssqlDisplayerControl1.Text = value;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public VSConnection Connection {
            get {
                return this.vsConn;
            }
            set {
                this.vsConn = value;
            }
        }

        public DataTable Table {
            get { return m_Table; }
            set { m_Table = value; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VSSQLEditor));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmdCheckSyntax = new System.Windows.Forms.Button();
            this.cmdExecute = new System.Windows.Forms.Button();
            this.ibmvssqlDisplayerControl1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.SystemColors.ButtonFace;
            this.imageList1.Images.SetKeyName(0, "sql_excute.gif");
            this.imageList1.Images.SetKeyName(1, "sql_check.gif");
            // 
            // cmdCheckSyntax
            // 
            this.cmdCheckSyntax.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmdCheckSyntax.ImageIndex = 1;
            this.cmdCheckSyntax.ImageList = this.imageList1;
            this.cmdCheckSyntax.Location = new System.Drawing.Point(592, 35);
            this.cmdCheckSyntax.Name = "cmdCheckSyntax";
            this.cmdCheckSyntax.Size = new System.Drawing.Size(0, 0);
            this.cmdCheckSyntax.TabIndex = 11;

            this.cmdCheckSyntax.Tag = "";
            this.cmdCheckSyntax.Visible = false;
            this.cmdCheckSyntax.Click += new System.EventHandler(this.cmdCheckSyntax_Click);
            // 
            // cmdExecute
            // 
            this.cmdExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExecute.AutoSize = true;
            this.cmdExecute.BackColor = System.Drawing.SystemColors.Control;
            this.cmdExecute.Font = new System.Drawing.Font("Arial", 8.25F);
            this.cmdExecute.Text = CNLS.loadString("WIZ_QUERY_BUILDER_BTN");
            this.cmdExecute.Location = new System.Drawing.Point(592, 4);
            this.cmdExecute.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.cmdExecute.Name = "cmdExecute";
            this.cmdExecute.Size = new System.Drawing.Size(20, 20);
            this.cmdExecute.TabIndex = 10;
            this.cmdExecute.Visible = true;
            this.cmdExecute.Click += new System.EventHandler(this.cmdExecute_Click);
            // 
            // ibmvssqlDisplayerControl1
            // 
            this.ibmvssqlDisplayerControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.ibmvssqlDisplayerControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ibmvssqlDisplayerControl1.AutoScroll = true;
            this.ibmvssqlDisplayerControl1.AutoSize = true;
            this.ibmvssqlDisplayerControl1.CodeGenerator = null;
            this.ibmvssqlDisplayerControl1.CollapseExpandButton = null;
            this.ibmvssqlDisplayerControl1.DataConnectionXML = null;
            this.ibmvssqlDisplayerControl1.DB2SQLAnalyzer = null;
            this.ibmvssqlDisplayerControl1.DontDisplaySQLError = false;
            this.ibmvssqlDisplayerControl1.ExpandInitially = false;
            this.ibmvssqlDisplayerControl1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.ibmvssqlDisplayerControl1.IncludeConnectionXML = true;
            this.ibmvssqlDisplayerControl1.Location = new System.Drawing.Point(4, 30);
            this.ibmvssqlDisplayerControl1.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.ibmvssqlDisplayerControl1.MasterModelDOM = null;
            this.ibmvssqlDisplayerControl1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.ibmvssqlDisplayerControl1.ModelDOMXpath = null;
            this.ibmvssqlDisplayerControl1.Name = "ibmvssqlDisplayerControl1";
            this.ibmvssqlDisplayerControl1.OriginalMasterModelDOM = null;
            this.ibmvssqlDisplayerControl1.ReadOnly = false;
            this.ibmvssqlDisplayerControl1.Sectionlize = true;
            this.ibmvssqlDisplayerControl1.Size = new System.Drawing.Size(614, 243);
            this.ibmvssqlDisplayerControl1.SQLValidateButton = null;
            this.ibmvssqlDisplayerControl1.TabIndex = 9;
            this.ibmvssqlDisplayerControl1.UIManager = null;
            this.ibmvssqlDisplayerControl1.Value = null;
            this.ibmvssqlDisplayerControl1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.ibmvssqlDisplayerControl1.Load += new System.EventHandler(this.ibmvssqlDisplayerControl1_Load);

            //
            // VSSQLEditor
            //
            this.Controls.Add(this.cmdCheckSyntax);
            this.Controls.Add(this.cmdExecute);
            this.Controls.Add(this.ibmvssqlDisplayerControl1);
            this.Name = "VSSQLEditor";
            this.Size = new System.Drawing.Size(620, 251);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Misc. Code
        /// <summary>
        /// Passes the connection XML to the editor control's own initialization.
        /// </summary>
        public void Init(string conXML) {
            this.ibmvssqlDisplayerControl1.Initialize(conXML);
        }

        /// <summary>
        /// Fires when the bound control has been initialized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibmvssqlDisplayerControl1_Load(object sender, System.EventArgs e) {
        }    

        public bool Execute()
        {
            bool bRet = false;
            if(null == vsConn)
            {
                System.Windows.Forms.MessageBox.Show("Connection is null");
                return bRet;
            }                
            try 
            {                
                DataTable data = null;

                // Get SQL text
                VSCommand vsCommand = vsConn.CreateCommand(this.ibmvssqlDisplayerControl1.Text, CommandType.Text);
                
                // Runs the editor's full text as a text command with no transaction option and
                // reads the result into a DataTable.
                data = vsCommand.GetDataTable(VSTransactionOption.None);

                this.Table = data;

                bRet = true;
            }
            catch(VSCommandException ex)
            {
                // Both catch branches show the exception text under the same title, and the method
                // returns false.
                System.Windows.Forms.MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));                
            }
            catch(System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));                
            }

            return bRet;
        }

        /// <summary>
        /// Any exception thrown by a ButtonClicked handler is discarded here.
        /// </summary>
        private void cmdExecute_Click(object sender, EventArgs e)
        {
            try
            {
                //Fire the event so that Data Flow Model Editor should take it
                if (ButtonClicked != null)
                    ButtonClicked(sender, e);
            }
            catch (System.Exception) { }
        }

        public void DisbaleControls() {
            // Greys the editor and makes its document read-only, then disables both buttons.
            this.ibmvssqlDisplayerControl1.db2IntellisenseEditorWidget.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ibmvssqlDisplayerControl1.db2IntellisenseEditorWidget.Document.ReadOnly = true;
            this.cmdCheckSyntax.Enabled = false;
            this.cmdExecute.Enabled = false;

            // Disables context-menu entries at indexes 0, 1, 2, 4 and 6 and leaves the rest
            // enabled. The menu must have at least seven entries, or the index lookup throws.
            this.ibmvssqlDisplayerControl1.ContextMenu.MenuItems[0].Enabled = false;
            this.ibmvssqlDisplayerControl1.ContextMenu.MenuItems[1].Enabled = false;
            this.ibmvssqlDisplayerControl1.ContextMenu.MenuItems[2].Enabled = false;
            this.ibmvssqlDisplayerControl1.ContextMenu.MenuItems[4].Enabled = false;
            this.ibmvssqlDisplayerControl1.ContextMenu.MenuItems[6].Enabled = false;
        }

        /// <summary>
        /// Prepares the editor text against the server to check its syntax without running it.
        /// Blank or whitespace-only text returns false with no message. The result is true only
        /// when preparation succeeds.
        /// </summary>
        public bool CheckSyntax()
        {
            if (this.ibmvssqlDisplayerControl1.Text.Trim().Length == 0)
                return false;

            bool bRet = false;
            if (null == vsConn)
            {
                System.Windows.Forms.MessageBox.Show("Connection is null");
                return bRet;
            }      
      
            try {
                // Get SQL text
                VSCommand vsCommand = vsConn.CreateCommand(this.ibmvssqlDisplayerControl1.Text, CommandType.Text);
                // Prepare sends the statement to the server for checking without running it; a
                // syntax error surfaces as an exception.
                vsCommand.DbCommandInst.Prepare();
                bRet = true;
                MessageBox.Show(this,CNLS.loadString("SQL_VALIDATION_SUCCESS"),CNLS.loadString("SQL_VALIDATION_SUCCESS_TITLE"),MessageBoxButtons.OK,MessageBoxIcon.Information );
            }
            catch(VSCommandException ex) {
                // The full error text goes to the designer output, while the message box shows
                // only a general syntax message.
                IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + ex.Message);
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("MSG_PASS_SYNTAX"), CNLS.loadString("DATA_VIEW_ERROR"));
            }
            catch(System.Exception ex) {
                IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + ex.Message);
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("MSG_PASS_SYNTAX"), CNLS.loadString("DATA_VIEW_ERROR"));                
            }

            return bRet;
        }

        /// <summary>
        /// The CheckSyntax result is ignored; ButtonClicked is raised whether or not the check
        /// passed, and any exception is discarded.
        /// </summary>
        private void cmdCheckSyntax_Click(object sender, EventArgs e) {

            try {
                CheckSyntax();

                //Fire the event so that Data Flow Model Editor should take it
                if (ButtonClicked != null)
                    ButtonClicked(sender, e);
            }
            catch (System.Exception) { }
        }
        #endregion
    }
}
