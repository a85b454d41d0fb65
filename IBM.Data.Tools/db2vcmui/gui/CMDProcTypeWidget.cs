/*
 * A WinForms user control for choosing a stored procedure for a DB2Command. A
 * DB2SchemaConnComboBox supplies the schema and that schema's procedure list. The widget fills its
 * own procedure box from that list, shows the chosen procedure's signature and comment, and writes
 * the procedure's command string back into the current command. Init must run first: it loads the
 * schemas from the connection XML, works out a schema from the command text or the SQL analyzer,
 * and tries to select the matching procedure. The schema box's events drive the reloads, and
 * m_ignoreEvent keeps selection handlers quiet while the lists are being cleared.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
    using System;
    using System.Windows.Forms;
    using EnvDTE;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.db2vcmui.nongui;
    using System.Collections;
    using System.Data;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcmui.gutilities;
	

    public class CMDProcTypeWidget : System.Windows.Forms.UserControl
    {
        public Label CommandTypeLabel;
        private System.ComponentModel.IContainer components = null;
        private string m_currentConnXML=null;
        private System.Windows.Forms.ComboBox SpProcComboBox;
        private System.Windows.Forms.Label SignatureLabel;
        private System.Windows.Forms.Label SchemaNameLabel;
        private System.Windows.Forms.Label CommentLabel;
        public System.Windows.Forms.TextBox CommentTextField;

        /// <summary>
        /// Keyed by StoredProcObject.Signature, so procedures sharing a signature are listed once,
        /// and kept in signature order.
        /// </summary>
        private ArrayList m_spList;
        private SortedList m_sortedSpList;
        /// <summary>
        /// Keyed by SPName followed by the entry's index in m_sortedSpList; for example, signatures
        /// "A(INT)" and "B()" give keys "A0" and "B1". A lookup only hits the right entry when the
        /// sorted combo box puts each name at that same index.
        /// </summary>
        private SortedList m_sortedSpListByName;

        private StoredProcObject m_spObject;
        /// <summary>
        /// Set only while the schema-changed handler empties the procedure box, so
        /// SetTheSPSelection and the selection handler return at once.
        /// </summary>
        private bool m_ignoreEvent = false;
        private DB2Command m_db2Command = null;

        private DB2SchemaConnComboBox dB2SchemaConnComboBox1;
        private SQLISenseCtrl ProcSignatureField;
        internal bool DirtyFlag=true; //The supplied variable determining whether the widget need to be updated before ...OK button is clicked

        /// <summary>
        /// Schema whose procedures are loaded in SpProcComboBox; null when the box was cleared for
        /// a blank or invalid schema.
        /// </summary>
        private string m_schema=null;
        #region Constructor

        /// <summary>
        /// Raised only from the procedure box's selection handler, after the command text has been
        /// rewritten.
        /// </summary>
        public event IBMDSPChangedEventHandler OnSPSelectionChanged;

        public CMDProcTypeWidget() : base()
        {
            // InitializeComponent has to come first, because internalInitialization writes label
            // text into controls that it creates.
            InitializeComponent();
            internalInitialization();
        }

        private void internalInitialization()
        {
            DirtyFlag = true;
            m_spList = new ArrayList();
            m_sortedSpList = new SortedList();
            m_sortedSpListByName = new SortedList();
            putUpAllTheLabels();
        }        

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CMDProcTypeWidget));
            this.CommandTypeLabel = new System.Windows.Forms.Label();
            this.SpProcComboBox = new System.Windows.Forms.ComboBox();
            this.SignatureLabel = new System.Windows.Forms.Label();
            this.SchemaNameLabel = new System.Windows.Forms.Label();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.CommentTextField = new System.Windows.Forms.TextBox();
            this.dB2SchemaConnComboBox1 = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
            this.ProcSignatureField = new SQLISenseCtrl();
            this.SuspendLayout();
            // 
            // CommandTypeLabel
            // 
            this.CommandTypeLabel.AccessibleDescription = resources.GetString("CommandTypeLabel.AccessibleDescription");
            this.CommandTypeLabel.AccessibleName = resources.GetString("CommandTypeLabel.AccessibleName");
            this.CommandTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CommandTypeLabel.Anchor")));
            this.CommandTypeLabel.AutoSize = ((bool)(resources.GetObject("CommandTypeLabel.AutoSize")));
            this.CommandTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CommandTypeLabel.Dock")));
            this.CommandTypeLabel.Enabled = ((bool)(resources.GetObject("CommandTypeLabel.Enabled")));
            this.CommandTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("CommandTypeLabel.Font")));
            this.CommandTypeLabel.Image = ((System.Drawing.Image)(resources.GetObject("CommandTypeLabel.Image")));
            this.CommandTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CommandTypeLabel.ImageAlign")));
            this.CommandTypeLabel.ImageIndex = ((int)(resources.GetObject("CommandTypeLabel.ImageIndex")));
            this.CommandTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CommandTypeLabel.ImeMode")));
            this.CommandTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("CommandTypeLabel.Location")));
            this.CommandTypeLabel.Name = "CommandTypeLabel";
            this.CommandTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CommandTypeLabel.RightToLeft")));
            this.CommandTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("CommandTypeLabel.Size")));
            this.CommandTypeLabel.TabIndex = ((int)(resources.GetObject("CommandTypeLabel.TabIndex")));
            this.CommandTypeLabel.Text = resources.GetString("CommandTypeLabel.Text");
            this.CommandTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CommandTypeLabel.TextAlign")));
            this.CommandTypeLabel.Visible = ((bool)(resources.GetObject("CommandTypeLabel.Visible")));
            // 
            // SpProcComboBox
            // 
            this.SpProcComboBox.AccessibleDescription = resources.GetString("SpProcComboBox.AccessibleDescription");
            this.SpProcComboBox.AccessibleName = resources.GetString("SpProcComboBox.AccessibleName");
            this.SpProcComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpProcComboBox.Anchor")));
            this.SpProcComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpProcComboBox.BackgroundImage")));
            this.SpProcComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpProcComboBox.Dock")));
            this.SpProcComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpProcComboBox.Enabled = ((bool)(resources.GetObject("SpProcComboBox.Enabled")));
            this.SpProcComboBox.Font = ((System.Drawing.Font)(resources.GetObject("SpProcComboBox.Font")));
            this.SpProcComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpProcComboBox.ImeMode")));
            this.SpProcComboBox.IntegralHeight = ((bool)(resources.GetObject("SpProcComboBox.IntegralHeight")));
            this.SpProcComboBox.ItemHeight = ((int)(resources.GetObject("SpProcComboBox.ItemHeight")));
            this.SpProcComboBox.Location = ((System.Drawing.Point)(resources.GetObject("SpProcComboBox.Location")));
            this.SpProcComboBox.MaxDropDownItems = ((int)(resources.GetObject("SpProcComboBox.MaxDropDownItems")));
            this.SpProcComboBox.MaxLength = ((int)(resources.GetObject("SpProcComboBox.MaxLength")));
            this.SpProcComboBox.Name = "SpProcComboBox";
            this.SpProcComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpProcComboBox.RightToLeft")));
            this.SpProcComboBox.Size = ((System.Drawing.Size)(resources.GetObject("SpProcComboBox.Size")));
            this.SpProcComboBox.Sorted = true;
            this.SpProcComboBox.TabIndex = ((int)(resources.GetObject("SpProcComboBox.TabIndex")));
            this.SpProcComboBox.Text = resources.GetString("SpProcComboBox.Text");
            this.SpProcComboBox.Visible = ((bool)(resources.GetObject("SpProcComboBox.Visible")));
            this.SpProcComboBox.SelectedIndexChanged += new System.EventHandler(this.SpProcComboBox_SelectedValueChanged);
            // 
            // SignatureLabel
            // 
            this.SignatureLabel.AccessibleDescription = resources.GetString("SignatureLabel.AccessibleDescription");
            this.SignatureLabel.AccessibleName = resources.GetString("SignatureLabel.AccessibleName");
            this.SignatureLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SignatureLabel.Anchor")));
            this.SignatureLabel.AutoSize = ((bool)(resources.GetObject("SignatureLabel.AutoSize")));
            this.SignatureLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SignatureLabel.Dock")));
            this.SignatureLabel.Enabled = ((bool)(resources.GetObject("SignatureLabel.Enabled")));
            this.SignatureLabel.Font = ((System.Drawing.Font)(resources.GetObject("SignatureLabel.Font")));
            this.SignatureLabel.Image = ((System.Drawing.Image)(resources.GetObject("SignatureLabel.Image")));
            this.SignatureLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SignatureLabel.ImageAlign")));
            this.SignatureLabel.ImageIndex = ((int)(resources.GetObject("SignatureLabel.ImageIndex")));
            this.SignatureLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SignatureLabel.ImeMode")));
            this.SignatureLabel.Location = ((System.Drawing.Point)(resources.GetObject("SignatureLabel.Location")));
            this.SignatureLabel.Name = "SignatureLabel";
            this.SignatureLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SignatureLabel.RightToLeft")));
            this.SignatureLabel.Size = ((System.Drawing.Size)(resources.GetObject("SignatureLabel.Size")));
            this.SignatureLabel.TabIndex = ((int)(resources.GetObject("SignatureLabel.TabIndex")));
            this.SignatureLabel.Tag = "ProcSignatureField";
            this.SignatureLabel.Text = resources.GetString("SignatureLabel.Text");
            this.SignatureLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SignatureLabel.TextAlign")));
            this.SignatureLabel.Visible = ((bool)(resources.GetObject("SignatureLabel.Visible")));
            // 
            // SchemaNameLabel
            // 
            this.SchemaNameLabel.AccessibleDescription = resources.GetString("SchemaNameLabel.AccessibleDescription");
            this.SchemaNameLabel.AccessibleName = resources.GetString("SchemaNameLabel.AccessibleName");
            this.SchemaNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SchemaNameLabel.Anchor")));
            this.SchemaNameLabel.AutoSize = ((bool)(resources.GetObject("SchemaNameLabel.AutoSize")));
            this.SchemaNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SchemaNameLabel.Dock")));
            this.SchemaNameLabel.Enabled = ((bool)(resources.GetObject("SchemaNameLabel.Enabled")));
            this.SchemaNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SchemaNameLabel.Font")));
            this.SchemaNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SchemaNameLabel.Image")));
            this.SchemaNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SchemaNameLabel.ImageAlign")));
            this.SchemaNameLabel.ImageIndex = ((int)(resources.GetObject("SchemaNameLabel.ImageIndex")));
            this.SchemaNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SchemaNameLabel.ImeMode")));
            this.SchemaNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SchemaNameLabel.Location")));
            this.SchemaNameLabel.Name = "SchemaNameLabel";
            this.SchemaNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SchemaNameLabel.RightToLeft")));
            this.SchemaNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SchemaNameLabel.Size")));
            this.SchemaNameLabel.TabIndex = ((int)(resources.GetObject("SchemaNameLabel.TabIndex")));
            this.SchemaNameLabel.Tag = "ProcSignatureField";
            this.SchemaNameLabel.Text = resources.GetString("SchemaNameLabel.Text");
            this.SchemaNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SchemaNameLabel.TextAlign")));
            this.SchemaNameLabel.Visible = ((bool)(resources.GetObject("SchemaNameLabel.Visible")));
            // 
            // CommentLabel
            // 
            this.CommentLabel.AccessibleDescription = resources.GetString("CommentLabel.AccessibleDescription");
            this.CommentLabel.AccessibleName = resources.GetString("CommentLabel.AccessibleName");
            this.CommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CommentLabel.Anchor")));
            this.CommentLabel.AutoSize = ((bool)(resources.GetObject("CommentLabel.AutoSize")));
            this.CommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CommentLabel.Dock")));
            this.CommentLabel.Enabled = ((bool)(resources.GetObject("CommentLabel.Enabled")));
            this.CommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("CommentLabel.Font")));
            this.CommentLabel.Image = ((System.Drawing.Image)(resources.GetObject("CommentLabel.Image")));
            this.CommentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CommentLabel.ImageAlign")));
            this.CommentLabel.ImageIndex = ((int)(resources.GetObject("CommentLabel.ImageIndex")));
            this.CommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CommentLabel.ImeMode")));
            this.CommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("CommentLabel.Location")));
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CommentLabel.RightToLeft")));
            this.CommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("CommentLabel.Size")));
            this.CommentLabel.TabIndex = ((int)(resources.GetObject("CommentLabel.TabIndex")));
            this.CommentLabel.Tag = "ProcSignatureField";
            this.CommentLabel.Text = resources.GetString("CommentLabel.Text");
            this.CommentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CommentLabel.TextAlign")));
            this.CommentLabel.Visible = ((bool)(resources.GetObject("CommentLabel.Visible")));
            // 
            // CommentTextField
            // 
            this.CommentTextField.AccessibleDescription = resources.GetString("CommentTextField.AccessibleDescription");
            this.CommentTextField.AccessibleName = resources.GetString("CommentTextField.AccessibleName");
            this.CommentTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CommentTextField.Anchor")));
            this.CommentTextField.AutoSize = ((bool)(resources.GetObject("CommentTextField.AutoSize")));
            this.CommentTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CommentTextField.BackgroundImage")));
            this.CommentTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CommentTextField.Dock")));
            this.CommentTextField.Enabled = ((bool)(resources.GetObject("CommentTextField.Enabled")));
            this.CommentTextField.Font = ((System.Drawing.Font)(resources.GetObject("CommentTextField.Font")));
            this.CommentTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CommentTextField.ImeMode")));
            this.CommentTextField.Location = ((System.Drawing.Point)(resources.GetObject("CommentTextField.Location")));
            this.CommentTextField.MaxLength = ((int)(resources.GetObject("CommentTextField.MaxLength")));
            this.CommentTextField.Multiline = ((bool)(resources.GetObject("CommentTextField.Multiline")));
            this.CommentTextField.Name = "CommentTextField";
            this.CommentTextField.PasswordChar = ((char)(resources.GetObject("CommentTextField.PasswordChar")));
            this.CommentTextField.ReadOnly = true;
            this.CommentTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CommentTextField.RightToLeft")));
            this.CommentTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("CommentTextField.ScrollBars")));
            this.CommentTextField.Size = ((System.Drawing.Size)(resources.GetObject("CommentTextField.Size")));
            this.CommentTextField.TabIndex = ((int)(resources.GetObject("CommentTextField.TabIndex")));
            this.CommentTextField.Text = resources.GetString("CommentTextField.Text");
            this.CommentTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CommentTextField.TextAlign")));
            this.CommentTextField.Visible = ((bool)(resources.GetObject("CommentTextField.Visible")));
            this.CommentTextField.WordWrap = ((bool)(resources.GetObject("CommentTextField.WordWrap")));
           
            // 
            // dB2SchemaConnComboBox1
            // 
            this.dB2SchemaConnComboBox1.AccessibleDescription = resources.GetString("dB2SchemaConnComboBox1.AccessibleDescription");
            this.dB2SchemaConnComboBox1.AccessibleName = resources.GetString("dB2SchemaConnComboBox1.AccessibleName");
            this.dB2SchemaConnComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dB2SchemaConnComboBox1.Anchor")));
            this.dB2SchemaConnComboBox1.AutoScroll = ((bool)(resources.GetObject("dB2SchemaConnComboBox1.AutoScroll")));
            this.dB2SchemaConnComboBox1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("dB2SchemaConnComboBox1.AutoScrollMargin")));
            this.dB2SchemaConnComboBox1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("dB2SchemaConnComboBox1.AutoScrollMinSize")));
            this.dB2SchemaConnComboBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dB2SchemaConnComboBox1.BackgroundImage")));
            this.dB2SchemaConnComboBox1.CurrentConnXML = null;
            this.dB2SchemaConnComboBox1.DB2SchemaName = "";
            this.dB2SchemaConnComboBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dB2SchemaConnComboBox1.Dock")));
            this.dB2SchemaConnComboBox1.Enabled = ((bool)(resources.GetObject("dB2SchemaConnComboBox1.Enabled")));
            this.dB2SchemaConnComboBox1.Font = ((System.Drawing.Font)(resources.GetObject("dB2SchemaConnComboBox1.Font")));
            this.dB2SchemaConnComboBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dB2SchemaConnComboBox1.ImeMode")));
            this.dB2SchemaConnComboBox1.Location = ((System.Drawing.Point)(resources.GetObject("dB2SchemaConnComboBox1.Location")));
            this.dB2SchemaConnComboBox1.Name = "dB2SchemaConnComboBox1";
            this.dB2SchemaConnComboBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dB2SchemaConnComboBox1.RightToLeft")));
            this.dB2SchemaConnComboBox1.Size = ((System.Drawing.Size)(resources.GetObject("dB2SchemaConnComboBox1.Size")));
            this.dB2SchemaConnComboBox1.TabIndex = ((int)(resources.GetObject("dB2SchemaConnComboBox1.TabIndex")));
            this.dB2SchemaConnComboBox1.Visible = ((bool)(resources.GetObject("dB2SchemaConnComboBox1.Visible")));
            this.dB2SchemaConnComboBox1.OnDB2SchemaChanged += new DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.dB2SchemaConnComboBox1_OnDB2SchemaChanged);
            this.dB2SchemaConnComboBox1.OnDB2SchemaBoxLostFocus += new DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.dB2SchemaConnComboBox1_OnDB2SchemaBoxLostFocus);
            // 
            // ProcSignatureField
            // 
            this.ProcSignatureField.AccessibleDescription = resources.GetString("ProcSignatureField.AccessibleDescription");
            this.ProcSignatureField.AccessibleName = resources.GetString("ProcSignatureField.AccessibleName");
            this.ProcSignatureField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProcSignatureField.Anchor")));
            this.ProcSignatureField.AutoSize = ((bool)(resources.GetObject("ProcSignatureField.AutoSize")));
            this.ProcSignatureField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProcSignatureField.BackgroundImage")));
            this.ProcSignatureField.BulletIndent = ((int)(resources.GetObject("ProcSignatureField.BulletIndent")));
            this.ProcSignatureField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProcSignatureField.Dock")));
            this.ProcSignatureField.Enabled = ((bool)(resources.GetObject("ProcSignatureField.Enabled")));
            this.ProcSignatureField.Font = ((System.Drawing.Font)(resources.GetObject("ProcSignatureField.Font")));
            this.ProcSignatureField.GrayedOutCode = null;
            this.ProcSignatureField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProcSignatureField.ImeMode")));
            this.ProcSignatureField.Location = ((System.Drawing.Point)(resources.GetObject("ProcSignatureField.Location")));
            this.ProcSignatureField.MakeItColorfulFromTheCurrentPosition = true;
            this.ProcSignatureField.MakeITColorfull = true;
            this.ProcSignatureField.MaxLength = ((int)(resources.GetObject("ProcSignatureField.MaxLength")));
            this.ProcSignatureField.Multiline = ((bool)(resources.GetObject("ProcSignatureField.Multiline")));
            this.ProcSignatureField.Name = "ProcSignatureField";
            this.ProcSignatureField.ReadOnly = true;
            this.ProcSignatureField.RightMargin = ((int)(resources.GetObject("ProcSignatureField.RightMargin")));
            this.ProcSignatureField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProcSignatureField.RightToLeft")));
            this.ProcSignatureField.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("ProcSignatureField.ScrollBars")));
            this.ProcSignatureField.Size = ((System.Drawing.Size)(resources.GetObject("ProcSignatureField.Size")));
            this.ProcSignatureField.TabIndex = ((int)(resources.GetObject("ProcSignatureField.TabIndex")));
            this.ProcSignatureField.Text = resources.GetString("ProcSignatureField.Text");
            this.ProcSignatureField.UserDefinedKeyWords = null;
            this.ProcSignatureField.Visible = ((bool)(resources.GetObject("ProcSignatureField.Visible")));
            this.ProcSignatureField.WordWrap = ((bool)(resources.GetObject("ProcSignatureField.WordWrap")));
            this.ProcSignatureField.ZoomFactor = ((float)(resources.GetObject("ProcSignatureField.ZoomFactor")));
            // 
            // CMDProcTypeWidget
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ProcSignatureField);
            this.Controls.Add(this.dB2SchemaConnComboBox1);
            this.Controls.Add(this.CommentTextField);
            this.Controls.Add(this.CommentLabel);
            this.Controls.Add(this.SchemaNameLabel);
            this.Controls.Add(this.SignatureLabel);
            this.Controls.Add(this.SpProcComboBox);
            this.Controls.Add(this.CommandTypeLabel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "CMDProcTypeWidget";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion

        private void putUpAllTheLabels()
        {
            // Each localized string also serves as the matching control's accessible name and
            // description.
            CommandTypeLabel.Text = CNLS.loadString("CMD_SP_DESC");
            CommentLabel.Text = CNLS.loadString("WIZ_COMMENT");
            SignatureLabel.Text = GUtilities.GetTheMessageString("Signature");
            SchemaNameLabel.Text = CNLS.loadString("WIZ_SCHEMA_NAME");

            dB2SchemaConnComboBox1.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
            dB2SchemaConnComboBox1.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");
            dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
            dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");

            SpProcComboBox.AccessibleName = CNLS.loadString("CMD_SP_DESC");
            SpProcComboBox.AccessibleDescription = CNLS.loadString("CMD_SP_DESC");
            ProcSignatureField.AccessibleName = GUtilities.GetTheMessageString("Signature");
            ProcSignatureField.AccessibleDescription = GUtilities.GetTheMessageString("Signature");
            CommentTextField.AccessibleName = CNLS.loadString("WIZ_COMMENT");
            CommentTextField.AccessibleDescription = CNLS.loadString("WIZ_COMMENT");

        }

        #endregion

#region Intialization       

        /// <summary>
        /// Intialize the Controls
        /// </summary>
        /// <param name="connXML"></param>
        /// <param name="cmd"></param>
		public void Init(DB2Command cmd, string connXML, DB2SQLParserAnalyzer sqA)
        {
            // Clears the procedure lists first, so later selection lookups start from an empty
            // list until a schema reload fills them.
            m_spList.Clear();
            m_sortedSpList.Clear();
            CurrentConnXML = connXML;

			string sqlStmt = cmd.CommandText;
            string schema = null; 
            // The schema list must be loaded before DB2SchemaName is assigned below.
            dB2SchemaConnComboBox1.PopulateTheSchemaComboBox(connXML);
            if(sqlStmt != null && sqlStmt.Trim().Length != 0)
            {
                ArrayList l = Utilities.ParseUserIdentifiers(sqlStmt);
                // Only a qualified name yields a schema: "S.PROC" parses to two identifiers and
                // takes the first, while a bare "PROC" leaves schema null.
                if(l != null && l.Count >= 2)
                    schema=Utilities.FormatModelIdentifier(l[0] as string);
            }
			if( schema == null )      
			{	if(sqA != null)               
				{	ArrayList spList = sqA.FunctionFinder(sqlStmt);              
					// Fallback: take the schema of the first object the analyzer finds in the
					// statement, and tell the schema box whether that schema is a system schema.
					if (spList != null && spList.Count != 0)              
					{	StoredProcObject o = spList[0] as StoredProcObject;
						dB2SchemaConnComboBox1.IncludeSystemSchemas = DB2SQLParserAnalyzer.IsSystemSchema(o.SchemaName);
						schema=o.SchemaName;
					}
				}
			}
            // Schema can still be null here if neither the command text nor the analyzer supplied
            // one.
            dB2SchemaConnComboBox1.DB2SchemaName = schema;
            SetTheSPSelection(cmd);
            CurrentDB2Command = cmd;
        }
#endregion

#region Accessor  methods

        public DB2Command CurrentDB2Command
        {
            get { return m_db2Command; }
            set { m_db2Command = value; }
        }
        
        public string CurrentConnXML
        {
            get { return m_currentConnXML; }
            set { m_currentConnXML = value; }
        }

        public string CurrentSchema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }

        /// <summary>
        /// Joins each parameter declaration with " , " and then cuts two characters. For
        /// declarations A and B, "A , B , " becomes "A , B ". Returns null for a null command or a
        /// command with no parameters.
        /// </summary>
        private string spSignatureCreator(DB2Command cmd)
        {
            if (cmd == null)
                return null;

            string retVal = null;
            foreach (DB2Param param in DB2SchemaConnComboBox.CovertDB2CMDParamsToDB2SPParamsArray(cmd))
            {
                retVal += param.GetDB2ParamDecl(true, false, true) + " , " ;
            }
            if (retVal != null)
               retVal= retVal.Substring(0, retVal.Length - 2);
            return retVal;
        }

        private void _populateTheSpComboBox(String schemaName)
        {
            // Rebuilds only when the schema differs from the loaded one. For the same schema the
            // existing list and selection are kept.
            if(CurrentSchema == null || (!CurrentSchema.Equals(schemaName)))
            {
                SpProcComboBox.Items.Clear();
                CurrentSPObject = null;
                m_sortedSpList.Clear();
                m_sortedSpListByName.Clear();

                {
                    // Takes the procedure list from the schema box; anything already in m_spList
                    // is replaced, not merged.
                    m_spList = dB2SchemaConnComboBox1.StoredProcedureArrayList;
                    foreach (StoredProcObject spObject in m_spList)
                    {
                        if (!m_sortedSpList.Contains(spObject.Signature))
                        {
                            m_sortedSpList.Add(spObject.Signature, spObject);
                            SpProcComboBox.Items.Add(spObject.SPName);
                        }

                    }
                    // Runs after the de-duplication loop so the index suffix follows signature
                    // order.
                    for (int i = 0; i < m_sortedSpList.Count; i++)
                    {
                        String of = (String)m_sortedSpList.GetKey(i);
                        StoredProcObject spObject = (StoredProcObject)m_sortedSpList[of];
                        m_sortedSpListByName.Add(spObject.SPName + i, spObject);
                    }

                    if (m_spList.Count != 0)
                    {
                            /* select the sp that is typed in the command text field */
							if (CurrentDB2Command != null && CurrentDB2Command.CommandText != null && CurrentDB2Command.CommandText.Trim().Length != 0 &&
								CurrentDB2Command.CommandType.Equals(CommandType.StoredProcedure))
                                 SetTheSPSelection(CurrentDB2Command);
                             /* else select the first one on the list */
                             else if (SpProcComboBox.Items.Count != 0)
                             {
                                 SpProcComboBox.SelectedIndex = 0;
                             }
                         
                    }
                }
            }
            // Recorded even when nothing was rebuilt.
            CurrentSchema = schemaName;


        }

        public void SetTheSPSelection(DB2Command cmd)
        {
            String procName = cmd.CommandText;
            // Empty command text or a schema-box reset in progress means there is nothing to
            // select.
            if (procName == null || procName.Trim().Length == 0 || m_ignoreEvent)
                return;
            String schema = null;

            ArrayList list = Utilities.ParseUserIdentifiers(procName);
            if (list != null && list.Count >= 2)
            {
                schema = Utilities.FormatModelIdentifier(list[0] as string);
            }
            // If no procedures are loaded, or the text names another schema, this switches the
            // schema box (adding the schema if it is missing) and returns without selecting a
            // procedure.
            if (m_sortedSpList.Count == 0 || (schema != null && (!dB2SchemaConnComboBox1.DB2SchemaName.Equals(schema))))
            {
                if (schema == null)
                {
                    // Unqualified text and no loaded procedures: the box is blanked instead.
                    SpProcComboBox.Text = null;
                    return;
                }
                else
                {
                    if (dB2SchemaConnComboBox1.SchemaBoxComboBox.Items.Contains(schema))
                    {
                        dB2SchemaConnComboBox1.DB2SchemaName = schema;
                        return;
                    }
                    dB2SchemaConnComboBox1.AddSchema(schema);
                    dB2SchemaConnComboBox1.DB2SchemaName = schema;
                    return;
                }
            }
            else
            {
                // The lookup key is the command text plus its parameter list. For text "S.P" with
                // no parameters, the key is "S.P()".
                String keyAsDBCommandText = procName + "("+spSignatureCreator(cmd)+")";

                if(!m_sortedSpList.Contains(keyAsDBCommandText))
                {
                    
                    // No procedure matches this text and parameter set, so the box shows no name.
                    SpProcComboBox.Text = null;
                }
                else
                {
                    StoredProcObject spObject = (StoredProcObject)m_sortedSpList[keyAsDBCommandText];
                    SpProcComboBox.SelectedItem = spObject.SPName;
                    SpProcComboBox.Text = spObject.SPName;
                    // The display is refreshed only when the match is a different procedure from
                    // the current one.
                    if (CurrentSPObject == null || !(spObject.Equals(CurrentSPObject)))
                    {
                        CurrentSPObject = spObject;
                        fillInTheWidgets(spObject);
                    }
                }
              
            }
        }



        //Event handler when the user changes the SP name in the command box
        private void SpProcComboBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (m_ignoreEvent)
                        return;
            // -1 means the selection was cleared, so the display and the current procedure are
            // reset without touching the command.
            if (SpProcComboBox.SelectedIndex == -1)
            {
                fillInTheWidgets(null);
                CurrentSPObject = null;
                return;
            }
            // Rebuilds the m_sortedSpListByName key: "MYPROC" at index 2 looks up "MYPROC2".
            String selValue = (string)SpProcComboBox.SelectedItem + SpProcComboBox.SelectedIndex;
            StoredProcObject spObject = (StoredProcObject)m_sortedSpListByName[selValue];
            // Re-selecting the current procedure does nothing, so the command is not rewritten and
            // no event is raised.
            if (spObject.Equals(CurrentSPObject))
                return;

            SpProcComboBox.Text = spObject.SPName;
            fillInTheWidgets(spObject);

            if (CurrentDB2Command != null)
            {
                CurrentDB2Command.CommandText = spObject.DB2CommandString;
            }
            if (OnSPSelectionChanged != null)
                OnSPSelectionChanged(this, spObject);
            // Assigned last so the check above always compares against the previous selection.
            CurrentSPObject = spObject;
        }

        public StoredProcObject CurrentSPObject
        {
            get { return m_spObject; }
            // Every assignment, null included, marks the widget dirty.
            set {m_spObject = value; DirtyFlag = true;}
        }
        private void fillInTheWidgets(StoredProcObject spObject)
        {
            if (spObject == null)
            {
                ProcSignatureField.Text = null;
                CommentTextField.Text = null;
                return;
            }

            // Shown as name, then the declarations in parentheses, e.g. "P( decls )".
            ProcSignatureField.Text = spObject.SPName + "( " + spObject.ParamDecl + " )";
            CommentTextField.Text = spObject.Comment;
        }

        #endregion

        private void dB2SchemaConnComboBox1_OnDB2SchemaChanged(object sender, string schemaName)
        {
           // An unchanged schema keeps the current selection and command.
           if (CurrentSchema == schemaName)
                return;

           ClearOutAllTheWidgets();
           // The command's text and parameters are wiped before validation, so an invalid schema
           // still leaves the command empty.
           if (CurrentDB2Command != null)
           {
               CurrentDB2Command.CommandText = null;
               CurrentDB2Command.Parameters.Clear();
           }
           if ((schemaName == null) || (schemaName.Trim().Length == 0) || (!dB2SchemaConnComboBox1.ValidateTheSchemaName(schemaName)))
           {
               // Clearing the items can raise SelectedIndexChanged; the flag makes that handler
               // return early. Resetting CurrentSchema to null forces the next valid schema to
               // reload.
               m_ignoreEvent = true;
               SpProcComboBox.Items.Clear();
               SpProcComboBox.Text = null;
               ClearOutAllTheWidgets();
               CurrentSPObject = null;
               CurrentSchema = null;
               m_ignoreEvent = false;
               return;
           }

            _populateTheSpComboBox(schemaName);
        }

        /// <summary>
        /// Only the visible text is cleared; CurrentSPObject and the lists are left as they are.
        /// </summary>
        public void ClearOutAllTheWidgets()
        {
            SpProcComboBox.Text = null;
            ProcSignatureField.Text = null;
            CommentTextField.Text = null;
        }

        #region delegate
        public delegate void IBMDSPChangedEventHandler(object sender, StoredProcObject spObject);
        #endregion

        private void dB2SchemaConnComboBox1_OnDB2SchemaBoxLostFocus(object sender, string schemaName)
        {
            // A name that fails validation is added to the schema box and then handled as a schema
            // change directly.
            if (!dB2SchemaConnComboBox1.ValidateTheSchemaName(schemaName))
            {
                dB2SchemaConnComboBox1.AddSchema(schemaName);
                this.dB2SchemaConnComboBox1_OnDB2SchemaChanged(sender, schemaName);
            }
        }

    }
}
