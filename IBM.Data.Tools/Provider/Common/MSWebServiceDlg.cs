/*
 * A modal WinForms dialog that gathers the inputs for generating web service code: a target
 * project, a service name, four optional SQL statements each with an include checkbox, and a
 * scripting on/off choice. Callers pass a VSConnection to the constructor, may preset values
 * through the public properties, and read them back after the dialog closes. On Load, it replaces
 * the placeholder captions with localized text and then initializes the four SQL editors from the
 * connection's XML. The connection must therefore be set before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Common
{
    public class MSWebServiceDlg : Form
    {

        /// <summary>
        /// Read only in initIbmVsSqlEditor during Load, so assigning VsConnInst after Load does not
        /// reach editors that were already initialized.
        /// </summary>
        private VSConnection vsConnInst;

        public VSConnection VsConnInst
        {
            set { this.vsConnInst = value; }
            get { return this.vsConnInst; }
        }

        IContainer components;
        Label selectProjLabel;
        CheckBox inclDelChk;
        CheckBox inclUpdChk;
        CheckBox inclInsChk;
        Button GenerateBtn;
        Button CancelBtn;
        CheckBox inclSelChk;
        IBMVSIDECodeEditor ibmvsideCodeEditor1;
        TableLayoutPanel tableLayoutPanel1;
        ComboBox comboBox1;
        IBMVSSQLEditor selectStmtEditor;
        IBMVSSQLEditor updateStmtEditor;
        IBMVSSQLEditor insertStmtEditor;
        IBMVSSQLEditor deleteStmtEditor;
        Label wsNameLabel;
        TextBox wsName;
        FlowLayoutPanel btnLayout;
        Button helpButton;
        Label label1;
        ComboBox cmbAjax;

        /// <summary>
        /// InitializeComponent runs first so every control exists before the property accessors or
        /// the Load handler touch them.
        /// </summary>
        public MSWebServiceDlg(VSConnection vsConn)
        {
            InitializeComponent();
            this.vsConnInst = vsConn;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pass-through to the editor's Text, with no trimming or validation; InsertStmt,
        /// DeleteStmt and UpdateStmt follow the same pattern.
        /// </summary>
        public String SelectStmt
        {
            get
            {
                return selectStmtEditor.Text;
            }
            set
            {
                selectStmtEditor.Text = value;
            }
        }

        public String InsertStmt
        {
            get
            {
                return insertStmtEditor.Text;
            }
            set
            {
                insertStmtEditor.Text = value;
            }
        }

        public String DeleteStmt
        {
            get
            {
                return deleteStmtEditor.Text;
            }
            set
            {
                deleteStmtEditor.Text = value;
            }
        }

        public String UpdateStmt
        {
            get
            {
                return updateStmtEditor.Text;
            }
            set
            {
                updateStmtEditor.Text = value;
            }
        }

        /// <summary>
        /// Reports only the checkbox state, regardless of whether the matching statement editor
        /// holds any text.
        /// </summary>
        public Boolean IncudeSelect
        {
            get
            {
                return (inclSelChk.Checked);
            }
            set
            {
                inclSelChk.Checked = value;
            }
        }
        public Boolean IncludeInsert
        {
            get
            {
                return (inclInsChk.Checked);

            }
            set
            {
                inclInsChk.Checked = value;
            }
        }
        public Boolean IncludeDelete
        {
            get
            {
                return (inclDelChk.Checked);

            }
            set
            {
                inclDelChk.Checked = value;
            }
        }

        public Boolean IncludeUpdate
        {
            get
            {
                return (inclUpdChk.Checked);

            }
            set
            {
                inclUpdChk.Checked = value;
            }
        }

        /// <summary>
        /// Index 0 ("False") maps to false and any other index maps to true. Before Load, when no
        /// item is selected and SelectedIndex is -1, the getter therefore returns true; after
        /// initNLValues sets index 0, it returns false until the user picks "True".
        /// </summary>
        public Boolean IncludeAjax
        {
            get
            {
                Boolean val = false;
                if (cmbAjax.SelectedIndex == 0)
                {
                    val = false;
                }
                else
                {
                    val = true;
                }
                return val;
            }
        }
        /// <summary>
        /// Reads the combo box Text rather than SelectedItem, so typed text is returned as well as
        /// list choices; the designer seeds it with "Website1".
        /// </summary>
        public string SelectedProject
        {
            get
            {
                return comboBox1.Text;
            }
            set
            {
                comboBox1.Text = value;
            }
        }

        public String WsNameVal
        {
            get { return wsName.Text; }
            set { wsName.Text = value; }

        }

        /// <summary>
        /// Overwrites the designer captions (such as "button1") with strings loaded by key through
        /// CNLS, applies the user font setting to the whole form, and resets the scripting choice
        /// to "False" each time it runs.
        /// </summary>
        private void initNLValues()
        {
            this.Text = CNLS.loadString("MSWSTitle");
            inclDelChk.Text = CNLS.loadString("IncludeDelete");
            inclInsChk.Text = CNLS.loadString("IncludeInsert");
            inclSelChk.Text = CNLS.loadString("IncludeSelect");
            inclUpdChk.Text = CNLS.loadString("IncludeUpdate");
            GenerateBtn.Text = CNLS.loadString("GenerateCodeBtnMSWS");
            CancelBtn.Text = CNLS.loadString("CancelBtnMSWS");
            selectProjLabel.Text = CNLS.loadString("SelectProjMSWS");
            wsNameLabel.Text = CNLS.loadString("VWSName");
            label1.Text = CNLS.loadString("AJAXENABLED");
            helpButton.Text = CNLS.loadString("HelpVWS");
            UserSettingsUtil.setFontForControl(this);
            cmbAjax.SelectedIndex = 0;
        }

        /// <summary>
        /// Captions are set before the editors are initialized, so a failure inside
        /// initIbmVsSqlEditor still leaves a labelled dialog.
        /// </summary>
        private void MSWebServiceDlg_Load(object sender, EventArgs e)
        {
            this.initNLValues();
            this.initIbmVsSqlEditor();
        }

        /// <summary>
        /// Fetches the connection XML once and hands the same string to all four editors, then
        /// overrides the designer values (Sectionlize true, ExpandInitially false). If GetXml or
        /// any Initialize throws, the editors after that point stay uninitialized, the stack trace
        /// is written to both trace outputs, and the dialog still opens.
        /// </summary>
        private void initIbmVsSqlEditor()
        {
            try
            {
                string connxml = vsConnInst.GetXml();
                selectStmtEditor.Initialize(connxml);
                selectStmtEditor.Sectionlize = false;
                selectStmtEditor.ExpandInitially = true;
                insertStmtEditor.Initialize(connxml);
                insertStmtEditor.Sectionlize = false;
                insertStmtEditor.ExpandInitially = true;
                updateStmtEditor.Initialize(connxml);
                updateStmtEditor.Sectionlize = false;
                updateStmtEditor.ExpandInitially = true;
                deleteStmtEditor.Initialize(connxml);
                deleteStmtEditor.Sectionlize = false;
                deleteStmtEditor.ExpandInitially = true;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.WebServiceDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(300, 1, exc.StackTrace);

            }
        }

        private void selectStmtEditor_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the help topic registered under the given keyword.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.HelpDisplayHelpFromKeyword("vs.ibmdb.webmethods");
        }

        private void GenerateBtn_Click(object sender, EventArgs e)
        {

        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout uses a two-column, seven-row table, with each include checkbox in
        /// column 0 beside its SQL editor in column 1 on rows 2 to 5. GenerateBtn and CancelBtn
        /// carry DialogResult OK and Cancel and are set as the AcceptButton and CancelButton, so
        /// Enter and Escape close the dialog with those results.
        /// </summary>
        private void InitializeComponent()
        {
            this.selectProjLabel = new System.Windows.Forms.Label();
            this.inclDelChk = new System.Windows.Forms.CheckBox();
            this.inclUpdChk = new System.Windows.Forms.CheckBox();
            this.inclInsChk = new System.Windows.Forms.CheckBox();
            this.GenerateBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.inclSelChk = new System.Windows.Forms.CheckBox();
            this.ibmvsideCodeEditor1 = new IBM.Data.Tools.GUI.Designers.IBMVSIDECodeEditor();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.deleteStmtEditor = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.updateStmtEditor = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.selectStmtEditor = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.insertStmtEditor = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.wsNameLabel = new System.Windows.Forms.Label();
            this.wsName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbAjax = new System.Windows.Forms.ComboBox();
            this.btnLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.helpButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.btnLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectProjLabel
            // 
            this.selectProjLabel.AutoSize = true;
            this.selectProjLabel.Location = new System.Drawing.Point(3, 0);
            this.selectProjLabel.Name = "selectProjLabel";
            this.selectProjLabel.Size = new System.Drawing.Size(138, 13);
            this.selectProjLabel.TabIndex = 0;
            this.selectProjLabel.Text = "Select Web Service Project";
            // 
            // inclDelChk
            // 
            this.inclDelChk.AutoSize = true;
            this.inclDelChk.Location = new System.Drawing.Point(3, 329);
            this.inclDelChk.Name = "inclDelChk";
            this.inclDelChk.Size = new System.Drawing.Size(95, 17);
            this.inclDelChk.TabIndex = 12;
            this.inclDelChk.Text = "Include Delete";
            this.inclDelChk.UseVisualStyleBackColor = true;
            // 
            // inclUpdChk
            // 
            this.inclUpdChk.AutoSize = true;
            this.inclUpdChk.Location = new System.Drawing.Point(3, 244);
            this.inclUpdChk.Name = "inclUpdChk";
            this.inclUpdChk.Size = new System.Drawing.Size(99, 17);
            this.inclUpdChk.TabIndex = 10;
            this.inclUpdChk.Text = "Include Update";
            this.inclUpdChk.UseVisualStyleBackColor = true;
            // 
            // inclInsChk
            // 
            this.inclInsChk.AutoSize = true;
            this.inclInsChk.Location = new System.Drawing.Point(3, 161);
            this.inclInsChk.Name = "inclInsChk";
            this.inclInsChk.Size = new System.Drawing.Size(90, 17);
            this.inclInsChk.TabIndex = 8;
            this.inclInsChk.Text = "Include Insert";
            this.inclInsChk.UseVisualStyleBackColor = true;
            // 
            // GenerateBtn
            // 
            this.GenerateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GenerateBtn.AutoSize = true;
            this.GenerateBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.GenerateBtn.Location = new System.Drawing.Point(3, 3);
            this.GenerateBtn.Name = "GenerateBtn";
            this.GenerateBtn.Size = new System.Drawing.Size(75, 23);
            this.GenerateBtn.TabIndex = 14;
            this.GenerateBtn.Text = "button1";
            this.GenerateBtn.UseVisualStyleBackColor = true;
            this.GenerateBtn.Click += new System.EventHandler(this.GenerateBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.AutoSize = true;
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(84, 3);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 15;
            this.CancelBtn.Text = "button2";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // inclSelChk
            // 
            this.inclSelChk.AutoSize = true;
            this.inclSelChk.Location = new System.Drawing.Point(3, 66);
            this.inclSelChk.Name = "inclSelChk";
            this.inclSelChk.Size = new System.Drawing.Size(94, 17);
            this.inclSelChk.TabIndex = 16;
            this.inclSelChk.Text = "Include Select";
            this.inclSelChk.UseVisualStyleBackColor = true;
            // 
            // ibmvsideCodeEditor1
            // 
            this.ibmvsideCodeEditor1.CodeGenerator = null;
            this.ibmvsideCodeEditor1.CollapseExpandButton = null;
            this.ibmvsideCodeEditor1.DataConnectionXML = null;
            this.ibmvsideCodeEditor1.ExpandInitially = false;
            this.ibmvsideCodeEditor1.IncludeConnectionXML = true;
            this.ibmvsideCodeEditor1.Location = new System.Drawing.Point(259, 139);
            this.ibmvsideCodeEditor1.MasterModelDOM = null;
            this.ibmvsideCodeEditor1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.ibmvsideCodeEditor1.ModelDOMXpath = null;
            this.ibmvsideCodeEditor1.Name = "ibmvsideCodeEditor1";
            this.ibmvsideCodeEditor1.OriginalMasterModelDOM = null;
            this.ibmvsideCodeEditor1.Sectionlize = false;
            this.ibmvsideCodeEditor1.Size = new System.Drawing.Size(149, 63);
            this.ibmvsideCodeEditor1.TabIndex = 17;
            this.ibmvsideCodeEditor1.UIManager = null;
            this.ibmvsideCodeEditor1.Value = null;
            this.ibmvsideCodeEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.22351F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.77649F));
            this.tableLayoutPanel1.Controls.Add(this.deleteStmtEditor, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.updateStmtEditor, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.inclSelChk, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.selectProjLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.inclInsChk, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.inclDelChk, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.inclUpdChk, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.comboBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.selectStmtEditor, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.insertStmtEditor, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.wsNameLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.wsName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.cmbAjax, 1, 6);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27.40741F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 72.59259F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 79F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(519, 432);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // deleteStmtEditor
            // 
            this.deleteStmtEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.deleteStmtEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteStmtEditor.CodeGenerator = null;
            this.deleteStmtEditor.CollapseExpandButton = null;
            this.deleteStmtEditor.DataConnectionXML = null;
            this.deleteStmtEditor.DB2SQLAnalyzer = null;
            this.deleteStmtEditor.DontDisplaySQLError = false;
            this.deleteStmtEditor.ExpandInitially = false;
            this.deleteStmtEditor.Font = new System.Drawing.Font("Arial", 8.25F);
            this.deleteStmtEditor.IncludeConnectionXML = true;
            this.deleteStmtEditor.Location = new System.Drawing.Point(191, 329);
            this.deleteStmtEditor.MasterModelDOM = null;
            this.deleteStmtEditor.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.deleteStmtEditor.ModelDOMXpath = null;
            this.deleteStmtEditor.Name = "deleteStmtEditor";
            this.deleteStmtEditor.OriginalMasterModelDOM = null;
            this.deleteStmtEditor.ReadOnly = false;
            this.deleteStmtEditor.Sectionlize = true;
            this.deleteStmtEditor.Size = new System.Drawing.Size(325, 73);
            this.deleteStmtEditor.SQLValidateButton = null;
            this.deleteStmtEditor.TabIndex = 24;
            this.deleteStmtEditor.UIManager = null;
            this.deleteStmtEditor.Value = null;
            this.deleteStmtEditor.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // updateStmtEditor
            // 
            this.updateStmtEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.updateStmtEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.updateStmtEditor.CodeGenerator = null;
            this.updateStmtEditor.CollapseExpandButton = null;
            this.updateStmtEditor.DataConnectionXML = null;
            this.updateStmtEditor.DB2SQLAnalyzer = null;
            this.updateStmtEditor.DontDisplaySQLError = false;
            this.updateStmtEditor.ExpandInitially = false;
            this.updateStmtEditor.Font = new System.Drawing.Font("Arial", 8.25F);
            this.updateStmtEditor.IncludeConnectionXML = true;
            this.updateStmtEditor.Location = new System.Drawing.Point(191, 244);
            this.updateStmtEditor.MasterModelDOM = null;
            this.updateStmtEditor.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.updateStmtEditor.ModelDOMXpath = null;
            this.updateStmtEditor.Name = "updateStmtEditor";
            this.updateStmtEditor.OriginalMasterModelDOM = null;
            this.updateStmtEditor.ReadOnly = false;
            this.updateStmtEditor.Sectionlize = true;
            this.updateStmtEditor.Size = new System.Drawing.Size(325, 79);
            this.updateStmtEditor.SQLValidateButton = null;
            this.updateStmtEditor.TabIndex = 23;
            this.updateStmtEditor.UIManager = null;
            this.updateStmtEditor.Value = null;
            this.updateStmtEditor.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(191, 3);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(325, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.Text = "Website1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // selectStmtEditor
            // 
            this.selectStmtEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.selectStmtEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.selectStmtEditor.CodeGenerator = null;
            this.selectStmtEditor.CollapseExpandButton = null;
            this.selectStmtEditor.DataConnectionXML = null;
            this.selectStmtEditor.DB2SQLAnalyzer = null;
            this.selectStmtEditor.DontDisplaySQLError = false;
            this.selectStmtEditor.ExpandInitially = false;
            this.selectStmtEditor.Font = new System.Drawing.Font("Arial", 8.25F);
            this.selectStmtEditor.IncludeConnectionXML = true;
            this.selectStmtEditor.Location = new System.Drawing.Point(191, 66);
            this.selectStmtEditor.MasterModelDOM = null;
            this.selectStmtEditor.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.selectStmtEditor.ModelDOMXpath = null;
            this.selectStmtEditor.Name = "selectStmtEditor";
            this.selectStmtEditor.OriginalMasterModelDOM = null;
            this.selectStmtEditor.ReadOnly = false;
            this.selectStmtEditor.Sectionlize = true;
            this.selectStmtEditor.Size = new System.Drawing.Size(325, 89);
            this.selectStmtEditor.SQLValidateButton = null;
            this.selectStmtEditor.TabIndex = 21;
            this.selectStmtEditor.UIManager = null;
            this.selectStmtEditor.Value = null;
            this.selectStmtEditor.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // insertStmtEditor
            // 
            this.insertStmtEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.insertStmtEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.insertStmtEditor.CodeGenerator = null;
            this.insertStmtEditor.CollapseExpandButton = null;
            this.insertStmtEditor.DataConnectionXML = null;
            this.insertStmtEditor.DB2SQLAnalyzer = null;
            this.insertStmtEditor.DontDisplaySQLError = false;
            this.insertStmtEditor.ExpandInitially = false;
            this.insertStmtEditor.Font = new System.Drawing.Font("Arial", 8.25F);
            this.insertStmtEditor.IncludeConnectionXML = true;
            this.insertStmtEditor.Location = new System.Drawing.Point(191, 161);
            this.insertStmtEditor.MasterModelDOM = null;
            this.insertStmtEditor.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.insertStmtEditor.ModelDOMXpath = null;
            this.insertStmtEditor.Name = "insertStmtEditor";
            this.insertStmtEditor.OriginalMasterModelDOM = null;
            this.insertStmtEditor.ReadOnly = false;
            this.insertStmtEditor.Sectionlize = true;
            this.insertStmtEditor.Size = new System.Drawing.Size(325, 77);
            this.insertStmtEditor.SQLValidateButton = null;
            this.insertStmtEditor.TabIndex = 22;
            this.insertStmtEditor.UIManager = null;
            this.insertStmtEditor.Value = null;
            this.insertStmtEditor.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // wsNameLabel
            // 
            this.wsNameLabel.AutoSize = true;
            this.wsNameLabel.Location = new System.Drawing.Point(3, 36);
            this.wsNameLabel.Name = "wsNameLabel";
            this.wsNameLabel.Size = new System.Drawing.Size(74, 13);
            this.wsNameLabel.TabIndex = 25;
            this.wsNameLabel.Text = "wsNameLabel";
            // 
            // wsName
            // 
            this.wsName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wsName.Location = new System.Drawing.Point(191, 39);
            this.wsName.Name = "wsName";
            this.wsName.Size = new System.Drawing.Size(325, 20);
            this.wsName.TabIndex = 26;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 412);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Enable scripting";
            // 
            // cmbAjax
            // 
            this.cmbAjax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAjax.FormattingEnabled = true;
            this.cmbAjax.Items.AddRange(new object[] {
            "False",
            "True"});
            this.cmbAjax.Location = new System.Drawing.Point(191, 408);
            this.cmbAjax.Name = "cmbAjax";
            this.cmbAjax.Size = new System.Drawing.Size(325, 21);
            this.cmbAjax.TabIndex = 28;
            // 
            // btnLayout
            // 
            this.btnLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLayout.AutoSize = true;
            this.btnLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnLayout.Controls.Add(this.GenerateBtn);
            this.btnLayout.Controls.Add(this.CancelBtn);
            this.btnLayout.Controls.Add(this.helpButton);
            this.btnLayout.Location = new System.Drawing.Point(288, 458);
            this.btnLayout.Name = "btnLayout";
            this.btnLayout.Size = new System.Drawing.Size(243, 29);
            this.btnLayout.TabIndex = 19;
            // 
            // helpButton
            // 
            this.helpButton.AutoSize = true;
            this.helpButton.Location = new System.Drawing.Point(165, 3);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 16;
            this.helpButton.Text = "button1";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // MSWebServiceDlg
            // 
            this.AcceptButton = this.GenerateBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(543, 490);
            this.ControlBox = false;
            this.Controls.Add(this.btnLayout);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.ibmvsideCodeEditor1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSWebServiceDlg";
            this.ShowInTaskbar = false;
            this.Text = "Generate Microsoft Web Service code";
            this.Load += new System.EventHandler(this.MSWebServiceDlg_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.btnLayout.ResumeLayout(false);
            this.btnLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
