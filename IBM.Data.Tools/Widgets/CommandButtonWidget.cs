/*
 * Shows a row of command buttons and turns each button's Click into a public event that the
 * hosting view subscribes to. InitializeComponent builds the layout, and each private click
 * handler forwards the button's own sender and arguments to the matching event. Nothing happens
 * when that event has no subscribers. NLSize and Accesselize override the IBMVSWidgetManager hooks
 * to give the buttons localized captions and accessibility strings from CNLS. The read-only
 * properties hand out the Button objects themselves, so a caller can change their visibility,
 * enabled state or text directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using IBM.Data.Tools.GUI;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// This control should be added to the view/sheets that contain
    /// counterpart widgets that support Refresh/Update methods
    /// </summary>
    public class CommandButtonWidget : IBMVSWidgetManager
    {
        #region Delegate Declarations
        /// <summary>
        /// All six delegate types share the standard EventHandler signature, so subscribers receive
        /// the clicked Button as sender.
        /// </summary>
        public delegate void ButtonCancelClickedEventHandler(object sender, EventArgs e);
        public delegate void ButtonDeleteClickedEventHandler(object sender, EventArgs e);
        public delegate void ButtonExportClickedEventHandler(object sender, EventArgs e);
        public delegate void ButtonImportClickedEventHandler(object sender, EventArgs e);
        public delegate void ButtonRefreshClickedEventHandler(object sender, EventArgs e);
        public delegate void ButtonUpdateClickedEventHandler(object sender, EventArgs e);
        #endregion

        #region Control Fields
        private TableLayoutPanel tableLayoutPanel1;
        private Button cmdDelete;
        private Button cmdRefresh;
        private Button cmdUpdate;
        /// <summary>
        /// Starts disabled and hidden in InitializeComponent, and its Click handler has an empty
        /// body.
        /// </summary>
        private Button button1;
        private Button cmdImport;
        private Button cmdCancel;
        private Button cmdExport;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Parent Event Handler Declarations
        /// <summary>
        /// Raised from cmdDel_Click; the other five events are raised the same way by their own
        /// button's handler.
        /// </summary>
        public event ButtonDeleteClickedEventHandler ButtonDelClicked;
        public event ButtonRefreshClickedEventHandler ButtonRefreshClicked;
        public event ButtonUpdateClickedEventHandler ButtonUpdateClicked;
        public event ButtonCancelClickedEventHandler ButtonCancelClicked;
        public event ButtonImportClickedEventHandler ButtonImportClicked;
        public event ButtonExportClickedEventHandler ButtonExportClicked;
        #endregion

        #region Control Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CommandButtonWidget()
        {
            // Required  for Windows Form Designer support
            InitializeComponent();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the live button rather than a copy, so changes made by callers show on screen at
        /// once.
        /// </summary>
        public Button RefreshButton
        {
            get
            {
                return this.cmdRefresh;
            }
        }

        public Button CancelButton
        {
            get
            {
                return this.cmdCancel;
            }
        }

        public Button UpdateButton
        {
            get
            {
                return this.cmdUpdate;
            }
        }

        public Button DeleteButton
        {
            get
            {
                return this.cmdDelete;
            }
        }

        public Button ImportButton
        {
            get
            {
                return cmdImport;
            }
        }

        public Button ExportButton
        {
            get
            {
                return cmdExport;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// When disposing is true the call comes from Dispose(); the base Control.Dispose then
        /// disposes the child controls, including the buttons.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the buttons in a one-row, seven-column panel that fills the widget and lays out
        /// right to left. cmdRefresh and cmdCancel are both requested at cell 0,0 and cmdUpdate is
        /// added to column 1 near the end. cmdDelete goes onto the widget itself rather than the
        /// panel. cmdRefresh, cmdDelete and button1 start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.cmdRefresh = new Button();
            this.button1 = new Button();
            this.cmdDelete = new Button();
            this.cmdUpdate = new Button();
            this.cmdImport = new Button();
            this.cmdExport = new Button();
            this.cmdCancel = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CausesValidation = false;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.cmdCancel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdRefresh, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdImport, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmdExport, 2, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RightToLeft = RightToLeft.Yes;
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(577, 32);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Right)));
            this.cmdRefresh.Location = new Point(461, 0);
            this.cmdRefresh.Margin = new Padding(0);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.RightToLeft = RightToLeft.Yes;
            this.cmdRefresh.Size = new Size(116, 33);
            this.cmdRefresh.TabIndex = 0;
            this.cmdRefresh.Text = "Refresh";
            this.cmdRefresh.UseVisualStyleBackColor = false;
            this.cmdRefresh.Visible = false;
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.None;
            this.button1.Enabled = false;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Location = new Point(35, 5);
            this.button1.Name = "button1";
            this.button1.Size = new Size(25, 22);
            this.button1.TabIndex = 20;
            this.button1.TabStop = false;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Anchor = AnchorStyles.None;
            this.cmdDelete.Location = new Point(201, -9);
            this.cmdDelete.Margin = new Padding(3, 3, 1, 3);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.RightToLeft = RightToLeft.Yes;
            this.cmdDelete.Size = new Size(75, 28);
            this.cmdDelete.TabIndex = 90;
            this.cmdDelete.TabStop = false;
            this.cmdDelete.Text = "Delete";
            this.cmdDelete.Visible = false;
            this.cmdDelete.Click += new System.EventHandler(this.cmdDel_Click);
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdUpdate.Location = new Point(292, 3);
            this.cmdUpdate.Margin = new Padding(1, 3, 1, 3);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.RightToLeft = RightToLeft.Yes;
            this.cmdUpdate.Size = new Size(75, 27);
            this.cmdUpdate.TabIndex = 1;
            this.cmdUpdate.Text = "Save";
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            // 
            // cmdImport
            // 
            this.cmdImport.Location = new Point(98, 3);
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Size = new Size(116, 27);
            this.cmdImport.TabIndex = 21;
            this.cmdImport.Text = "Import";
            this.cmdImport.UseVisualStyleBackColor = true;
            this.cmdImport.Click += new System.EventHandler(this.cmdmport_Click);
            // 
            // cmdExport
            // 
            this.cmdExport.Location = new Point(220, 3);
            this.cmdExport.Name = "cmdExport";
            this.cmdExport.Size = new Size(116, 27);
            this.cmdExport.TabIndex = 22;
            this.cmdExport.Text = "Export";
            this.cmdExport.UseVisualStyleBackColor = true;
            this.cmdExport.Click += new System.EventHandler(this.cmdExport_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new Point(342, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(116, 27);
            this.cmdCancel.TabIndex = 23;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // CommandButtonWidget
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.cmdDelete);
            this.tableLayoutPanel1.Controls.Add(this.cmdUpdate, 1, 0);
            this.Name = "CommandButtonWidget";
            this.Size = new Size(577, 32);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Funcation panel realize IBM VS IMPLEMTATION

        /// <summary>
        /// In WinForms an ampersand marks the next character as the Alt access key.
        /// </summary>
        public override void NLSize()
        {
            // Removing "(&N)" before appending it keeps exactly one mnemonic: a loaded
            // "Cancel(&N)" becomes "Cancel" and then "Cancel(&N)", and a plain "Cancel" also ends
            // as "Cancel(&N)".
            this.cmdCancel.Text = CNLS.loadString("BUTTON_CANCEL").Replace("(&N)", "");
            this.cmdCancel.Text = this.cmdCancel.Text + "(&N)";
            this.cmdDelete.Text = CNLS.loadString("BUTTON_DELETE");
            this.cmdUpdate.Text = CNLS.loadString("BUTTON_UPDATE");
            this.cmdRefresh.Text = CNLS.loadString("BUTTON_REFRESH");
            // Export and Import follow the same strip-then-append pattern with "(&P)" and "(&X)";
            // Delete, Update and Refresh get no mnemonic suffix.
            this.cmdExport.Text = CNLS.loadString("BUTTON_EXPORT").Replace("(&P)", "");
            this.cmdExport.Text = this.cmdExport.Text + "(&P)";
            this.cmdImport.Text = CNLS.loadString("BUTTON_IMPORT").Replace("(&X)", "");
            this.cmdImport.Text = this.cmdImport.Text + "(&X)";
        }

        /// <summary>
        /// Sets each button's name and description to the same resource string used for its
        /// caption, but without the appended mnemonic.
        /// </summary>
        public override void Accesselize()
        {
            this.cmdCancel.AccessibleDescription = CNLS.loadString("BUTTON_CANCEL");
            this.cmdCancel.AccessibleName = CNLS.loadString("BUTTON_CANCEL");
            this.cmdUpdate.AccessibleName = CNLS.loadString("BUTTON_UPDATE");
            this.cmdUpdate.AccessibleDescription = CNLS.loadString("BUTTON_UPDATE");
            this.cmdRefresh.AccessibleName = CNLS.loadString("BUTTON_REFRESH");
            this.cmdRefresh.AccessibleDescription = CNLS.loadString("BUTTON_REFRESH");
            this.cmdDelete.AccessibleName = CNLS.loadString("BUTTON_DELETE");
            this.cmdDelete.AccessibleDescription = CNLS.loadString("BUTTON_DELETE");
            this.cmdImport.AccessibleName = CNLS.loadString("BUTTON_IMPORT");
            this.cmdImport.AccessibleDescription = CNLS.loadString("BUTTON_IMPORT");
            this.cmdExport.AccessibleName = CNLS.loadString("BUTTON_EXPORT");
            this.cmdExport.AccessibleDescription = CNLS.loadString("BUTTON_EXPORT");
        }

        #endregion

        #region Button Clicked Events
        /// <summary>
        /// This is the Cancel Button Clicked event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Checking for null avoids a NullReferenceException when no handler is attached, and
            // the click is then silently dropped.
            if (ButtonCancelClicked != null)
                ButtonCancelClicked(sender, e);
        }
        /// <summary>
        /// This is the Update Button Clicked event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            if (ButtonUpdateClicked != null)
                ButtonUpdateClicked(sender, e);
        }

        /// <summary>
        /// This is the Refresh Button Clicked event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            if (ButtonRefreshClicked != null)
                ButtonRefreshClicked(sender, e);
        }

        /// <summary>
        /// This is the Delete button Clicked Event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdDel_Click(object sender, EventArgs e)
        {
            if (ButtonDelClicked != null)
                ButtonDelClicked(sender, e);
        }

        private void cmdmport_Click(object sender, EventArgs e)
        {
            if (ButtonImportClicked != null)
                ButtonImportClicked(sender, e);
        }

        private void cmdExport_Click(object sender, EventArgs e)
        {
            if (ButtonExportClicked != null)
                ButtonExportClicked(sender, e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }

}
