/*
 * A WinForms user control for editing how a CLR method is exposed as a DB2 stored procedure. It
 * covers the procedure name, specific name, schema and connection, comment, SQL usage and number
 * of dynamic result sets, and shows the source file path and class name read-only. The caller sets
 * Object to a CLRMethodHandler and then calls FillInTheFields to copy its values into the
 * controls. After that, each control handler writes the user's edit back into the handler and
 * raises a public event, so the host can rewrite or veto the value. The shared flag m_ignoreEvent
 * suppresses re-entry while code writes text itself, and checkForChanges reports through
 * OnDB2MethodChanged whether the DB2 definition now differs from the CLR method.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vwiz.clrsp.nongui;
using IBM.Data.Tools.db2vwiz;

namespace IBM.Data.Tools.db2vwiz.clrsp.gui
{
	/// <summary>
	/// Summary description for CLRSPIdentificationControl.
	/// </summary>
	public class CLRSPIdentificationControl : System.Windows.Forms.UserControl
	{
        //----------------------<EVENT DECLERATION>-----------------
        public delegate string DB2NameChangedDelegate(object sender, string key);
        /// <summary>
        /// Raised after the procedure name text changes. The subscriber's return value is written
        /// back into the field whenever it is null or differs from the current text.
        /// </summary>
        public event DB2NameChangedDelegate OnDB2ProcNameTextChanged;

        /// <summary>
        /// Same contract as OnDB2ProcNameTextChanged, applied to the specific name field.
        /// </summary>
        public event DB2NameChangedDelegate OnDB2SpecificNameNameTextChanged;

        /// <summary>
        /// Raised after a schema change. A returned string that is null or differs from the combo's
        /// schema name replaces it while m_ignoreEvent is set.
        /// </summary>
        public event DB2NameChangedDelegate OnDB2SchemaNameTextChanged;

        /// <summary>
        /// Same contract as OnDB2ProcNameTextChanged, applied to the comment field; it is not
        /// followed by checkForChanges.
        /// </summary>
        public event DB2NameChangedDelegate OnDB2CommentsTextChanged;

        public delegate void DB2MethodChangedDelegate(object sender, bool changed);
        /// <summary>
        /// Raised only from checkForChanges, carrying the result of
        /// isDB2MethodDifferentThanCLRMethod on the current handler.
        /// </summary>
        public event DB2MethodChangedDelegate OnDB2MethodChanged;

        public delegate void DB2PlatformIDDelegate(object sender,
                                               DB2SchemaConnComboBox.OSPlatformID platformID,
                                               IBM.Data.Tools.db2vcxml.DbPlatformVersion dbVersionID);
        /// <summary>
        /// Forwarded from the schema combo's platform change before the name length limits are
        /// updated.
        /// </summary>
        public event DB2PlatformIDDelegate OnDB2PlatformIDChanged;
        
        public delegate bool DB2SQLUsageChangedDelegate(object sender,
                                                        CLRMethodHandler.CLRUsage usage);
        /// <summary>
        /// When subscribed, the selected usage is stored on the handler only if the subscriber
        /// returns true.
        /// </summary>
        public event DB2SQLUsageChangedDelegate OnDB2SQLUsageChanged;
        //----------------------<END EVENT DECLARATION>-----------------		
		
        //----------------------<CONTSTANTS>-----------------
        public static string NO_SQL_DATA = CNLS.loadString("CLR_NO_SQL_DATA");
        /// <summary>
        /// Localized display strings for the SQL usage combo. They are the combo items themselves
        /// and are matched by string equality to map to and from CLRUsage in both directions.
        /// </summary>
        public static string MODIFIEDS_SQL_DATA = CNLS.loadString("CLR_MODIFIEDS_SQL_DATA");
        public static string READ_SQL_DATA = CNLS.loadString("CLR_READ_SQL_DATA");
        public static string CONTAINS_SQL = CNLS.loadString("CLR_CONTAINS_SQL");
        //----------------------<END CONTSTANTS>-----------------
        
        //----------------------<INSTANCE VARIABLES>-----------------
        private System.Windows.Forms.GroupBox SpIDGroupBox;
        /// <summary>
        /// Designer component container; it is disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds the CLRMethodHandler being edited. Most handlers cast and dereference it without a
        /// null check, so it must be set before FillInTheFields and before the user can edit.
        /// </summary>
        private object m_object = null;
        /// <summary>
        /// Set to true while this code writes to fields itself, so the TextChanged and schema
        /// handlers return early instead of echoing the write back into the handler and events.
        /// </summary>
        private bool m_ignoreEvent = false;
        //----------------------<END INSTANCE VARIABLES>-----------------
        
        //----------------------<UI CONTROLS>-----------------
        public IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox SPIDSchemaConnComboBox1;
		public System.Windows.Forms.TextBox SpIdModTextField;
		private System.Windows.Forms.Label SpIDModNameLabel;
		public System.Windows.Forms.TextBox SpIDClassNameTextField;
		private System.Windows.Forms.Label SpIDClassNameLabel;
		public System.Windows.Forms.TextBox SpIDCommentTextField;
		private System.Windows.Forms.Label SpIDCommentLabel;
		private System.Windows.Forms.Label SpIDSchemaNameLabel;
		public System.Windows.Forms.TextBox SpIDSpecNameTextField;
		private System.Windows.Forms.Label SpIDSpecNameLabel;
		public System.Windows.Forms.TextBox SpIDProcNameTextField;
		private System.Windows.Forms.Label SpIDProcNameLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label CLRProcDetailLBL;
        private System.Windows.Forms.Label NumResultSetsLabel;
        private System.Windows.Forms.Label SQLUsageLabel;
        private System.Windows.Forms.NumericUpDown NumResultSetsNumericUpDown;
        private System.Windows.Forms.ComboBox SQLUsageComboBox;
        private System.Windows.Forms.Label DB2ProcDetailLBL;
        //----------------------<END UI CONTROLS>-----------------
                
        public CLRSPIdentificationControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because it sets text on and fills controls that
            // InitializeComponent creates.
            internalInitialization();
        }
       
        // INTERFACE METHODS
        //-----------------------------------------
        public object Object
        {
            get
            {
                return m_object;
            }
            
            set
            {
                m_object = value;
            }
        }
        
        /// <summary>
        /// The getter reads the combo's current connection XML. The setter only repopulates the
        /// schema combo and does not store the XML on the handler.
        /// </summary>
        public string ConnectionXML
        {
            get
            {
                return SPIDSchemaConnComboBox1.CurrentConnXML;
            }
            
            set
            {
                SPIDSchemaConnComboBox1.PopulateTheSchemaComboBox(value);
            }
        }

        /// <summary>
        /// Replaces designer label text with localized strings, loads the four usage choices, and
        /// copies each label's text into the accessible name and description of its input control.
        /// </summary>
        private void internalInitialization()
        {
            // initialize the event guard
            m_ignoreEvent = false;

            //labels
            DB2ProcDetailLBL.Text = CNLS.loadString("CLR_DB2_SP_DETAIL");
            CLRProcDetailLBL.Text = CNLS.loadString("CLR_DB2_PRIC_DETAIL");
            SpIDModNameLabel.Text = CNLS.loadString("CLR_MOD_NM");
            SpIDClassNameLabel.Text = CNLS.loadString("CLR_CLS_NM");
            SpIDProcNameLabel.Text = CNLS.loadString("WIZ_PROC_NAME");
            SpIDSpecNameLabel.Text = CNLS.loadString("WIZ_SPECIFIC_NAME");
            SpIDSchemaNameLabel.Text = CNLS.loadString("WIZ_SCHEMA_NAME");
            SpIDCommentLabel.Text = CNLS.loadString("WIZ_COMMENT");
            NumResultSetsLabel.Text = CNLS.loadString("CLR_NUM_RESULT_SETS");
            SQLUsageLabel.Text = CNLS.loadString("CLR_SQL_USAGE");

            //sql usage combo box
            SQLUsageComboBox.Items.Add(NO_SQL_DATA);
            SQLUsageComboBox.Items.Add(MODIFIEDS_SQL_DATA);
            SQLUsageComboBox.Items.Add(READ_SQL_DATA);
            SQLUsageComboBox.Items.Add(CONTAINS_SQL);            
            // If this default matches an item, SelectedIndexChanged runs while Object is still
            // null and nothing is subscribed, so the null check and checkForChanges' subscriber
            // check leave the handler untouched.
            SQLUsageComboBox.SelectedItem = CLRMethodHandler.DEFAULT_SQL_USAGE;

            // accessibility
            SPIDSchemaConnComboBox1.SchemaBoxComboBox.AccessibleDescription = SpIDSchemaNameLabel.Text;
            SPIDSchemaConnComboBox1.SchemaBoxComboBox.AccessibleName = SpIDSchemaNameLabel.Text;
            SPIDSchemaConnComboBox1.AccessibleDescription = SpIDSchemaNameLabel.Text;
            SPIDSchemaConnComboBox1.AccessibleName = SpIDSchemaNameLabel.Text;
            SpIdModTextField.AccessibleDescription = SpIDModNameLabel.Text;
            SpIdModTextField.AccessibleName = SpIDModNameLabel.Text;
            SpIDClassNameTextField.AccessibleDescription = SpIDClassNameLabel.Text;
            SpIDClassNameTextField.AccessibleName = SpIDClassNameLabel.Text;
            SpIDProcNameTextField.AccessibleDescription = SpIDProcNameLabel.Text;
            SpIDProcNameTextField.AccessibleName = SpIDProcNameLabel.Text;
            SpIDSpecNameTextField.AccessibleDescription = SpIDSpecNameLabel.Text;
            SpIDSpecNameTextField.AccessibleName = SpIDSpecNameLabel.Text;
            SpIDCommentTextField.AccessibleDescription = SpIDCommentLabel.Text;
            SpIDCommentTextField.AccessibleName = SpIDCommentLabel.Text;
            NumResultSetsNumericUpDown.AccessibleDescription = NumResultSetsLabel.Text;
            NumResultSetsNumericUpDown.AccessibleName = NumResultSetsLabel.Text;
            // Sets the accessible role for the numeric field to SpinButton.
            NumResultSetsNumericUpDown.AccessibleRole = AccessibleRole.SpinButton;
            SQLUsageComboBox.AccessibleDescription = SQLUsageLabel.Text;
            SQLUsageComboBox.AccessibleName = SQLUsageLabel.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

	
		#region --> Non-Generated Code
        
        private void SQLUsageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any text not matching the first three strings falls through to CONTAINS_SQL. For
            // example, selecting CONTAINS_SQL itself keeps the initial value.
            string description = this.SQLUsageComboBox.Text;
            CLRMethodHandler.CLRUsage usage = CLRMethodHandler.CLRUsage.CONTAINS_SQL;
            if (description.Equals(NO_SQL_DATA))
                usage = CLRMethodHandler.CLRUsage.NO_SQL_DATA;
            else if (description.Equals(MODIFIEDS_SQL_DATA))
                usage = CLRMethodHandler.CLRUsage.MODIFIES_SQL_DATA;
            else if (description.Equals(READ_SQL_DATA))
                usage = CLRMethodHandler.CLRUsage.READS_SQL_DATA;

            // May be null. The subscriber branch below assigns SQLUsage without checking, while
            // the branch without a subscriber does check.
            CLRMethodHandler clrMethod = (CLRMethodHandler)this.Object;
            if (OnDB2SQLUsageChanged != null)
            {
                // Gives the host a veto. If it returns false, the handler keeps its previous
                // usage.
                if (OnDB2SQLUsageChanged(this, usage))
                    clrMethod.SQLUsage = usage;
            }
            else if (clrMethod!=null)
                clrMethod.SQLUsage = usage;
            
            this.checkForChanges();
        }
        
        #endregion Non-Generated Code
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CLRSPIdentificationControl));
			this.SpIDGroupBox = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SPIDSchemaConnComboBox1 = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
			this.SpIdModTextField = new System.Windows.Forms.TextBox();
			this.SpIDModNameLabel = new System.Windows.Forms.Label();
			this.SpIDClassNameTextField = new System.Windows.Forms.TextBox();
			this.SpIDClassNameLabel = new System.Windows.Forms.Label();
			this.SpIDCommentTextField = new System.Windows.Forms.TextBox();
			this.SpIDCommentLabel = new System.Windows.Forms.Label();
			this.SpIDSchemaNameLabel = new System.Windows.Forms.Label();
			this.SpIDSpecNameTextField = new System.Windows.Forms.TextBox();
			this.SpIDSpecNameLabel = new System.Windows.Forms.Label();
			this.SpIDProcNameTextField = new System.Windows.Forms.TextBox();
			this.SpIDProcNameLabel = new System.Windows.Forms.Label();
			this.DB2ProcDetailLBL = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.CLRProcDetailLBL = new System.Windows.Forms.Label();
			this.NumResultSetsLabel = new System.Windows.Forms.Label();
			this.NumResultSetsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.SQLUsageLabel = new System.Windows.Forms.Label();
			this.SQLUsageComboBox = new System.Windows.Forms.ComboBox();
			this.SpIDGroupBox.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumResultSetsNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// SpIDGroupBox
			// 
			this.SpIDGroupBox.AccessibleDescription = resources.GetString("SpIDGroupBox.AccessibleDescription");
			this.SpIDGroupBox.AccessibleName = resources.GetString("SpIDGroupBox.AccessibleName");
			this.SpIDGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDGroupBox.Anchor")));
			this.SpIDGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDGroupBox.BackgroundImage")));
			this.SpIDGroupBox.Controls.Add(this.groupBox1);
			this.SpIDGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDGroupBox.Dock")));
			this.SpIDGroupBox.Enabled = ((bool)(resources.GetObject("SpIDGroupBox.Enabled")));
			this.SpIDGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("SpIDGroupBox.Font")));
			this.SpIDGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDGroupBox.ImeMode")));
			this.SpIDGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("SpIDGroupBox.Location")));
			this.SpIDGroupBox.Name = "SpIDGroupBox";
			this.SpIDGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDGroupBox.RightToLeft")));
			this.SpIDGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("SpIDGroupBox.Size")));
			this.SpIDGroupBox.TabIndex = ((int)(resources.GetObject("SpIDGroupBox.TabIndex")));
			this.SpIDGroupBox.TabStop = false;
			this.SpIDGroupBox.Text = resources.GetString("SpIDGroupBox.Text");
			this.SpIDGroupBox.Visible = ((bool)(resources.GetObject("SpIDGroupBox.Visible")));
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// SPIDSchemaConnComboBox1
			// 
			this.SPIDSchemaConnComboBox1.AccessibleDescription = resources.GetString("SPIDSchemaConnComboBox1.AccessibleDescription");
			this.SPIDSchemaConnComboBox1.AccessibleName = resources.GetString("SPIDSchemaConnComboBox1.AccessibleName");
			this.SPIDSchemaConnComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SPIDSchemaConnComboBox1.Anchor")));
			this.SPIDSchemaConnComboBox1.AutoScroll = ((bool)(resources.GetObject("SPIDSchemaConnComboBox1.AutoScroll")));
			this.SPIDSchemaConnComboBox1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SPIDSchemaConnComboBox1.AutoScrollMargin")));
			this.SPIDSchemaConnComboBox1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SPIDSchemaConnComboBox1.AutoScrollMinSize")));
			this.SPIDSchemaConnComboBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SPIDSchemaConnComboBox1.BackgroundImage")));
			this.SPIDSchemaConnComboBox1.CurrentConnXML = ((string)(null));
			this.SPIDSchemaConnComboBox1.DB2SchemaName = "";
			this.SPIDSchemaConnComboBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SPIDSchemaConnComboBox1.Dock")));
			this.SPIDSchemaConnComboBox1.Enabled = ((bool)(resources.GetObject("SPIDSchemaConnComboBox1.Enabled")));
			this.SPIDSchemaConnComboBox1.Font = ((System.Drawing.Font)(resources.GetObject("SPIDSchemaConnComboBox1.Font")));
			this.SPIDSchemaConnComboBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SPIDSchemaConnComboBox1.ImeMode")));
			this.SPIDSchemaConnComboBox1.Location = ((System.Drawing.Point)(resources.GetObject("SPIDSchemaConnComboBox1.Location")));
			this.SPIDSchemaConnComboBox1.Name = "SPIDSchemaConnComboBox1";
			this.SPIDSchemaConnComboBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SPIDSchemaConnComboBox1.RightToLeft")));
			this.SPIDSchemaConnComboBox1.Size = ((System.Drawing.Size)(resources.GetObject("SPIDSchemaConnComboBox1.Size")));
			this.SPIDSchemaConnComboBox1.TabIndex = ((int)(resources.GetObject("SPIDSchemaConnComboBox1.TabIndex")));
			this.SPIDSchemaConnComboBox1.Visible = ((bool)(resources.GetObject("SPIDSchemaConnComboBox1.Visible")));
			this.SPIDSchemaConnComboBox1.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.SPIDSchemaConnComboBox1_OnDB2SchemaChanged);
			this.SPIDSchemaConnComboBox1.OnOSPlatformChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2PlatformIDDelegate(this.SPIDSchemaConnComboBox1_OnOSPlatformChanged);
			// 
			// SpIdModTextField
			// 
			this.SpIdModTextField.AccessibleDescription = resources.GetString("SpIdModTextField.AccessibleDescription");
			this.SpIdModTextField.AccessibleName = resources.GetString("SpIdModTextField.AccessibleName");
			this.SpIdModTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIdModTextField.Anchor")));
			this.SpIdModTextField.AutoSize = ((bool)(resources.GetObject("SpIdModTextField.AutoSize")));
			this.SpIdModTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIdModTextField.BackgroundImage")));
			this.SpIdModTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIdModTextField.Dock")));
			this.SpIdModTextField.Enabled = ((bool)(resources.GetObject("SpIdModTextField.Enabled")));
			this.SpIdModTextField.Font = ((System.Drawing.Font)(resources.GetObject("SpIdModTextField.Font")));
			this.SpIdModTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIdModTextField.ImeMode")));
			this.SpIdModTextField.Location = ((System.Drawing.Point)(resources.GetObject("SpIdModTextField.Location")));
			this.SpIdModTextField.MaxLength = ((int)(resources.GetObject("SpIdModTextField.MaxLength")));
			this.SpIdModTextField.Multiline = ((bool)(resources.GetObject("SpIdModTextField.Multiline")));
			this.SpIdModTextField.Name = "SpIdModTextField";
			this.SpIdModTextField.PasswordChar = ((char)(resources.GetObject("SpIdModTextField.PasswordChar")));
			this.SpIdModTextField.ReadOnly = true;
			this.SpIdModTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIdModTextField.RightToLeft")));
			this.SpIdModTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIdModTextField.ScrollBars")));
			this.SpIdModTextField.Size = ((System.Drawing.Size)(resources.GetObject("SpIdModTextField.Size")));
			this.SpIdModTextField.TabIndex = ((int)(resources.GetObject("SpIdModTextField.TabIndex")));
			this.SpIdModTextField.Text = resources.GetString("SpIdModTextField.Text");
			this.SpIdModTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIdModTextField.TextAlign")));
			this.SpIdModTextField.Visible = ((bool)(resources.GetObject("SpIdModTextField.Visible")));
			this.SpIdModTextField.WordWrap = ((bool)(resources.GetObject("SpIdModTextField.WordWrap")));
			// 
			// SpIDModNameLabel
			// 
			this.SpIDModNameLabel.AccessibleDescription = resources.GetString("SpIDModNameLabel.AccessibleDescription");
			this.SpIDModNameLabel.AccessibleName = resources.GetString("SpIDModNameLabel.AccessibleName");
			this.SpIDModNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDModNameLabel.Anchor")));
			this.SpIDModNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDModNameLabel.AutoSize")));
			this.SpIDModNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDModNameLabel.Dock")));
			this.SpIDModNameLabel.Enabled = ((bool)(resources.GetObject("SpIDModNameLabel.Enabled")));
			this.SpIDModNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDModNameLabel.Font")));
			this.SpIDModNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDModNameLabel.Image")));
			this.SpIDModNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDModNameLabel.ImageAlign")));
			this.SpIDModNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDModNameLabel.ImageIndex")));
			this.SpIDModNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDModNameLabel.ImeMode")));
			this.SpIDModNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDModNameLabel.Location")));
			this.SpIDModNameLabel.Name = "SpIDModNameLabel";
			this.SpIDModNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDModNameLabel.RightToLeft")));
			this.SpIDModNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDModNameLabel.Size")));
			this.SpIDModNameLabel.TabIndex = ((int)(resources.GetObject("SpIDModNameLabel.TabIndex")));
			this.SpIDModNameLabel.Text = resources.GetString("SpIDModNameLabel.Text");
			this.SpIDModNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDModNameLabel.TextAlign")));
			this.SpIDModNameLabel.Visible = ((bool)(resources.GetObject("SpIDModNameLabel.Visible")));
			// 
			// SpIDClassNameTextField
			// 
			this.SpIDClassNameTextField.AccessibleDescription = resources.GetString("SpIDClassNameTextField.AccessibleDescription");
			this.SpIDClassNameTextField.AccessibleName = resources.GetString("SpIDClassNameTextField.AccessibleName");
			this.SpIDClassNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDClassNameTextField.Anchor")));
			this.SpIDClassNameTextField.AutoSize = ((bool)(resources.GetObject("SpIDClassNameTextField.AutoSize")));
			this.SpIDClassNameTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDClassNameTextField.BackgroundImage")));
			this.SpIDClassNameTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDClassNameTextField.Dock")));
			this.SpIDClassNameTextField.Enabled = ((bool)(resources.GetObject("SpIDClassNameTextField.Enabled")));
			this.SpIDClassNameTextField.Font = ((System.Drawing.Font)(resources.GetObject("SpIDClassNameTextField.Font")));
			this.SpIDClassNameTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDClassNameTextField.ImeMode")));
			this.SpIDClassNameTextField.Location = ((System.Drawing.Point)(resources.GetObject("SpIDClassNameTextField.Location")));
			this.SpIDClassNameTextField.MaxLength = ((int)(resources.GetObject("SpIDClassNameTextField.MaxLength")));
			this.SpIDClassNameTextField.Multiline = ((bool)(resources.GetObject("SpIDClassNameTextField.Multiline")));
			this.SpIDClassNameTextField.Name = "SpIDClassNameTextField";
			this.SpIDClassNameTextField.PasswordChar = ((char)(resources.GetObject("SpIDClassNameTextField.PasswordChar")));
			this.SpIDClassNameTextField.ReadOnly = true;
			this.SpIDClassNameTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDClassNameTextField.RightToLeft")));
			this.SpIDClassNameTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDClassNameTextField.ScrollBars")));
			this.SpIDClassNameTextField.Size = ((System.Drawing.Size)(resources.GetObject("SpIDClassNameTextField.Size")));
			this.SpIDClassNameTextField.TabIndex = ((int)(resources.GetObject("SpIDClassNameTextField.TabIndex")));
			this.SpIDClassNameTextField.Text = resources.GetString("SpIDClassNameTextField.Text");
			this.SpIDClassNameTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDClassNameTextField.TextAlign")));
			this.SpIDClassNameTextField.Visible = ((bool)(resources.GetObject("SpIDClassNameTextField.Visible")));
			this.SpIDClassNameTextField.WordWrap = ((bool)(resources.GetObject("SpIDClassNameTextField.WordWrap")));
			// 
			// SpIDClassNameLabel
			// 
			this.SpIDClassNameLabel.AccessibleDescription = resources.GetString("SpIDClassNameLabel.AccessibleDescription");
			this.SpIDClassNameLabel.AccessibleName = resources.GetString("SpIDClassNameLabel.AccessibleName");
			this.SpIDClassNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDClassNameLabel.Anchor")));
			this.SpIDClassNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDClassNameLabel.AutoSize")));
			this.SpIDClassNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDClassNameLabel.Dock")));
			this.SpIDClassNameLabel.Enabled = ((bool)(resources.GetObject("SpIDClassNameLabel.Enabled")));
			this.SpIDClassNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDClassNameLabel.Font")));
			this.SpIDClassNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDClassNameLabel.Image")));
			this.SpIDClassNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDClassNameLabel.ImageAlign")));
			this.SpIDClassNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDClassNameLabel.ImageIndex")));
			this.SpIDClassNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDClassNameLabel.ImeMode")));
			this.SpIDClassNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDClassNameLabel.Location")));
			this.SpIDClassNameLabel.Name = "SpIDClassNameLabel";
			this.SpIDClassNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDClassNameLabel.RightToLeft")));
			this.SpIDClassNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDClassNameLabel.Size")));
			this.SpIDClassNameLabel.TabIndex = ((int)(resources.GetObject("SpIDClassNameLabel.TabIndex")));
			this.SpIDClassNameLabel.Text = resources.GetString("SpIDClassNameLabel.Text");
			this.SpIDClassNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDClassNameLabel.TextAlign")));
			this.SpIDClassNameLabel.Visible = ((bool)(resources.GetObject("SpIDClassNameLabel.Visible")));
			this.SpIDClassNameLabel.Click += new System.EventHandler(this.SpIDClassNameLabel_Click);
			// 
			// SpIDCommentTextField
			// 
			this.SpIDCommentTextField.AccessibleDescription = resources.GetString("SpIDCommentTextField.AccessibleDescription");
			this.SpIDCommentTextField.AccessibleName = resources.GetString("SpIDCommentTextField.AccessibleName");
			this.SpIDCommentTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDCommentTextField.Anchor")));
			this.SpIDCommentTextField.AutoSize = ((bool)(resources.GetObject("SpIDCommentTextField.AutoSize")));
			this.SpIDCommentTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDCommentTextField.BackgroundImage")));
			this.SpIDCommentTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDCommentTextField.Dock")));
			this.SpIDCommentTextField.Enabled = ((bool)(resources.GetObject("SpIDCommentTextField.Enabled")));
			this.SpIDCommentTextField.Font = ((System.Drawing.Font)(resources.GetObject("SpIDCommentTextField.Font")));
			this.SpIDCommentTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDCommentTextField.ImeMode")));
			this.SpIDCommentTextField.Location = ((System.Drawing.Point)(resources.GetObject("SpIDCommentTextField.Location")));
			this.SpIDCommentTextField.MaxLength = ((int)(resources.GetObject("SpIDCommentTextField.MaxLength")));
			this.SpIDCommentTextField.Multiline = ((bool)(resources.GetObject("SpIDCommentTextField.Multiline")));
			this.SpIDCommentTextField.Name = "SpIDCommentTextField";
			this.SpIDCommentTextField.PasswordChar = ((char)(resources.GetObject("SpIDCommentTextField.PasswordChar")));
			this.SpIDCommentTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDCommentTextField.RightToLeft")));
			this.SpIDCommentTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDCommentTextField.ScrollBars")));
			this.SpIDCommentTextField.Size = ((System.Drawing.Size)(resources.GetObject("SpIDCommentTextField.Size")));
			this.SpIDCommentTextField.TabIndex = ((int)(resources.GetObject("SpIDCommentTextField.TabIndex")));
			this.SpIDCommentTextField.Text = resources.GetString("SpIDCommentTextField.Text");
			this.SpIDCommentTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDCommentTextField.TextAlign")));
			this.SpIDCommentTextField.Visible = ((bool)(resources.GetObject("SpIDCommentTextField.Visible")));
			this.SpIDCommentTextField.WordWrap = ((bool)(resources.GetObject("SpIDCommentTextField.WordWrap")));
			this.SpIDCommentTextField.TextChanged += new System.EventHandler(this.SpIDCommentTextField_TextChanged);
			// 
			// SpIDCommentLabel
			// 
			this.SpIDCommentLabel.AccessibleDescription = resources.GetString("SpIDCommentLabel.AccessibleDescription");
			this.SpIDCommentLabel.AccessibleName = resources.GetString("SpIDCommentLabel.AccessibleName");
			this.SpIDCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDCommentLabel.Anchor")));
			this.SpIDCommentLabel.AutoSize = ((bool)(resources.GetObject("SpIDCommentLabel.AutoSize")));
			this.SpIDCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDCommentLabel.Dock")));
			this.SpIDCommentLabel.Enabled = ((bool)(resources.GetObject("SpIDCommentLabel.Enabled")));
			this.SpIDCommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDCommentLabel.Font")));
			this.SpIDCommentLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDCommentLabel.Image")));
			this.SpIDCommentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDCommentLabel.ImageAlign")));
			this.SpIDCommentLabel.ImageIndex = ((int)(resources.GetObject("SpIDCommentLabel.ImageIndex")));
			this.SpIDCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDCommentLabel.ImeMode")));
			this.SpIDCommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDCommentLabel.Location")));
			this.SpIDCommentLabel.Name = "SpIDCommentLabel";
			this.SpIDCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDCommentLabel.RightToLeft")));
			this.SpIDCommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDCommentLabel.Size")));
			this.SpIDCommentLabel.TabIndex = ((int)(resources.GetObject("SpIDCommentLabel.TabIndex")));
			this.SpIDCommentLabel.Text = resources.GetString("SpIDCommentLabel.Text");
			this.SpIDCommentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDCommentLabel.TextAlign")));
			this.SpIDCommentLabel.Visible = ((bool)(resources.GetObject("SpIDCommentLabel.Visible")));
			// 
			// SpIDSchemaNameLabel
			// 
			this.SpIDSchemaNameLabel.AccessibleDescription = resources.GetString("SpIDSchemaNameLabel.AccessibleDescription");
			this.SpIDSchemaNameLabel.AccessibleName = resources.GetString("SpIDSchemaNameLabel.AccessibleName");
			this.SpIDSchemaNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDSchemaNameLabel.Anchor")));
			this.SpIDSchemaNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDSchemaNameLabel.AutoSize")));
			this.SpIDSchemaNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDSchemaNameLabel.Dock")));
			this.SpIDSchemaNameLabel.Enabled = ((bool)(resources.GetObject("SpIDSchemaNameLabel.Enabled")));
			this.SpIDSchemaNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDSchemaNameLabel.Font")));
			this.SpIDSchemaNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDSchemaNameLabel.Image")));
			this.SpIDSchemaNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSchemaNameLabel.ImageAlign")));
			this.SpIDSchemaNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDSchemaNameLabel.ImageIndex")));
			this.SpIDSchemaNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDSchemaNameLabel.ImeMode")));
			this.SpIDSchemaNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDSchemaNameLabel.Location")));
			this.SpIDSchemaNameLabel.Name = "SpIDSchemaNameLabel";
			this.SpIDSchemaNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDSchemaNameLabel.RightToLeft")));
			this.SpIDSchemaNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDSchemaNameLabel.Size")));
			this.SpIDSchemaNameLabel.TabIndex = ((int)(resources.GetObject("SpIDSchemaNameLabel.TabIndex")));
			this.SpIDSchemaNameLabel.Text = resources.GetString("SpIDSchemaNameLabel.Text");
			this.SpIDSchemaNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSchemaNameLabel.TextAlign")));
			this.SpIDSchemaNameLabel.Visible = ((bool)(resources.GetObject("SpIDSchemaNameLabel.Visible")));
			// 
			// SpIDSpecNameTextField
			// 
			this.SpIDSpecNameTextField.AccessibleDescription = resources.GetString("SpIDSpecNameTextField.AccessibleDescription");
			this.SpIDSpecNameTextField.AccessibleName = resources.GetString("SpIDSpecNameTextField.AccessibleName");
			this.SpIDSpecNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDSpecNameTextField.Anchor")));
			this.SpIDSpecNameTextField.AutoSize = ((bool)(resources.GetObject("SpIDSpecNameTextField.AutoSize")));
			this.SpIDSpecNameTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDSpecNameTextField.BackgroundImage")));
			this.SpIDSpecNameTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDSpecNameTextField.Dock")));
			this.SpIDSpecNameTextField.Enabled = ((bool)(resources.GetObject("SpIDSpecNameTextField.Enabled")));
			this.SpIDSpecNameTextField.Font = ((System.Drawing.Font)(resources.GetObject("SpIDSpecNameTextField.Font")));
			this.SpIDSpecNameTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDSpecNameTextField.ImeMode")));
			this.SpIDSpecNameTextField.Location = ((System.Drawing.Point)(resources.GetObject("SpIDSpecNameTextField.Location")));
			this.SpIDSpecNameTextField.MaxLength = ((int)(resources.GetObject("SpIDSpecNameTextField.MaxLength")));
			this.SpIDSpecNameTextField.Multiline = ((bool)(resources.GetObject("SpIDSpecNameTextField.Multiline")));
			this.SpIDSpecNameTextField.Name = "SpIDSpecNameTextField";
			this.SpIDSpecNameTextField.PasswordChar = ((char)(resources.GetObject("SpIDSpecNameTextField.PasswordChar")));
			this.SpIDSpecNameTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDSpecNameTextField.RightToLeft")));
			this.SpIDSpecNameTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDSpecNameTextField.ScrollBars")));
			this.SpIDSpecNameTextField.Size = ((System.Drawing.Size)(resources.GetObject("SpIDSpecNameTextField.Size")));
			this.SpIDSpecNameTextField.TabIndex = ((int)(resources.GetObject("SpIDSpecNameTextField.TabIndex")));
			this.SpIDSpecNameTextField.Text = resources.GetString("SpIDSpecNameTextField.Text");
			this.SpIDSpecNameTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDSpecNameTextField.TextAlign")));
			this.SpIDSpecNameTextField.Visible = ((bool)(resources.GetObject("SpIDSpecNameTextField.Visible")));
			this.SpIDSpecNameTextField.WordWrap = ((bool)(resources.GetObject("SpIDSpecNameTextField.WordWrap")));
			this.SpIDSpecNameTextField.LostFocus += new System.EventHandler(this.SpIDSpecNameTextField_LostFocus);
			this.SpIDSpecNameTextField.TextChanged += new System.EventHandler(this.SpIDSpecNameTextField_TextChanged);
			// 
			// SpIDSpecNameLabel
			// 
			this.SpIDSpecNameLabel.AccessibleDescription = resources.GetString("SpIDSpecNameLabel.AccessibleDescription");
			this.SpIDSpecNameLabel.AccessibleName = resources.GetString("SpIDSpecNameLabel.AccessibleName");
			this.SpIDSpecNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDSpecNameLabel.Anchor")));
			this.SpIDSpecNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDSpecNameLabel.AutoSize")));
			this.SpIDSpecNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDSpecNameLabel.Dock")));
			this.SpIDSpecNameLabel.Enabled = ((bool)(resources.GetObject("SpIDSpecNameLabel.Enabled")));
			this.SpIDSpecNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDSpecNameLabel.Font")));
			this.SpIDSpecNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDSpecNameLabel.Image")));
			this.SpIDSpecNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSpecNameLabel.ImageAlign")));
			this.SpIDSpecNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDSpecNameLabel.ImageIndex")));
			this.SpIDSpecNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDSpecNameLabel.ImeMode")));
			this.SpIDSpecNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDSpecNameLabel.Location")));
			this.SpIDSpecNameLabel.Name = "SpIDSpecNameLabel";
			this.SpIDSpecNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDSpecNameLabel.RightToLeft")));
			this.SpIDSpecNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDSpecNameLabel.Size")));
			this.SpIDSpecNameLabel.TabIndex = ((int)(resources.GetObject("SpIDSpecNameLabel.TabIndex")));
			this.SpIDSpecNameLabel.Text = resources.GetString("SpIDSpecNameLabel.Text");
			this.SpIDSpecNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSpecNameLabel.TextAlign")));
			this.SpIDSpecNameLabel.Visible = ((bool)(resources.GetObject("SpIDSpecNameLabel.Visible")));
			// 
			// SpIDProcNameTextField
			// 
			this.SpIDProcNameTextField.AccessibleDescription = resources.GetString("SpIDProcNameTextField.AccessibleDescription");
			this.SpIDProcNameTextField.AccessibleName = resources.GetString("SpIDProcNameTextField.AccessibleName");
			this.SpIDProcNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDProcNameTextField.Anchor")));
			this.SpIDProcNameTextField.AutoSize = ((bool)(resources.GetObject("SpIDProcNameTextField.AutoSize")));
			this.SpIDProcNameTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDProcNameTextField.BackgroundImage")));
			this.SpIDProcNameTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDProcNameTextField.Dock")));
			this.SpIDProcNameTextField.Enabled = ((bool)(resources.GetObject("SpIDProcNameTextField.Enabled")));
			this.SpIDProcNameTextField.Font = ((System.Drawing.Font)(resources.GetObject("SpIDProcNameTextField.Font")));
			this.SpIDProcNameTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDProcNameTextField.ImeMode")));
			this.SpIDProcNameTextField.Location = ((System.Drawing.Point)(resources.GetObject("SpIDProcNameTextField.Location")));
			this.SpIDProcNameTextField.MaxLength = ((int)(resources.GetObject("SpIDProcNameTextField.MaxLength")));
			this.SpIDProcNameTextField.Multiline = ((bool)(resources.GetObject("SpIDProcNameTextField.Multiline")));
			this.SpIDProcNameTextField.Name = "SpIDProcNameTextField";
			this.SpIDProcNameTextField.PasswordChar = ((char)(resources.GetObject("SpIDProcNameTextField.PasswordChar")));
			this.SpIDProcNameTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDProcNameTextField.RightToLeft")));
			this.SpIDProcNameTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDProcNameTextField.ScrollBars")));
			this.SpIDProcNameTextField.Size = ((System.Drawing.Size)(resources.GetObject("SpIDProcNameTextField.Size")));
			this.SpIDProcNameTextField.TabIndex = ((int)(resources.GetObject("SpIDProcNameTextField.TabIndex")));
			this.SpIDProcNameTextField.Text = resources.GetString("SpIDProcNameTextField.Text");
			this.SpIDProcNameTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDProcNameTextField.TextAlign")));
			this.SpIDProcNameTextField.Visible = ((bool)(resources.GetObject("SpIDProcNameTextField.Visible")));
			this.SpIDProcNameTextField.WordWrap = ((bool)(resources.GetObject("SpIDProcNameTextField.WordWrap")));
			this.SpIDProcNameTextField.LostFocus += new System.EventHandler(this.SpIDProcNameTextField_LostFocus);
			this.SpIDProcNameTextField.TextChanged += new System.EventHandler(this.SpIDProcNameTextField_TextChanged);
			// 
			// SpIDProcNameLabel
			// 
			this.SpIDProcNameLabel.AccessibleDescription = resources.GetString("SpIDProcNameLabel.AccessibleDescription");
			this.SpIDProcNameLabel.AccessibleName = resources.GetString("SpIDProcNameLabel.AccessibleName");
			this.SpIDProcNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDProcNameLabel.Anchor")));
			this.SpIDProcNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDProcNameLabel.AutoSize")));
			this.SpIDProcNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDProcNameLabel.Dock")));
			this.SpIDProcNameLabel.Enabled = ((bool)(resources.GetObject("SpIDProcNameLabel.Enabled")));
			this.SpIDProcNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDProcNameLabel.Font")));
			this.SpIDProcNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDProcNameLabel.Image")));
			this.SpIDProcNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDProcNameLabel.ImageAlign")));
			this.SpIDProcNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDProcNameLabel.ImageIndex")));
			this.SpIDProcNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDProcNameLabel.ImeMode")));
			this.SpIDProcNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDProcNameLabel.Location")));
			this.SpIDProcNameLabel.Name = "SpIDProcNameLabel";
			this.SpIDProcNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDProcNameLabel.RightToLeft")));
			this.SpIDProcNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDProcNameLabel.Size")));
			this.SpIDProcNameLabel.TabIndex = ((int)(resources.GetObject("SpIDProcNameLabel.TabIndex")));
			this.SpIDProcNameLabel.Text = resources.GetString("SpIDProcNameLabel.Text");
			this.SpIDProcNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDProcNameLabel.TextAlign")));
			this.SpIDProcNameLabel.Visible = ((bool)(resources.GetObject("SpIDProcNameLabel.Visible")));
			// 
			// DB2ProcDetailLBL
			// 
			this.DB2ProcDetailLBL.AccessibleDescription = resources.GetString("DB2ProcDetailLBL.AccessibleDescription");
			this.DB2ProcDetailLBL.AccessibleName = resources.GetString("DB2ProcDetailLBL.AccessibleName");
			this.DB2ProcDetailLBL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2ProcDetailLBL.Anchor")));
			this.DB2ProcDetailLBL.AutoSize = ((bool)(resources.GetObject("DB2ProcDetailLBL.AutoSize")));
			this.DB2ProcDetailLBL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2ProcDetailLBL.Dock")));
			this.DB2ProcDetailLBL.Enabled = ((bool)(resources.GetObject("DB2ProcDetailLBL.Enabled")));
			this.DB2ProcDetailLBL.Font = ((System.Drawing.Font)(resources.GetObject("DB2ProcDetailLBL.Font")));
			this.DB2ProcDetailLBL.Image = ((System.Drawing.Image)(resources.GetObject("DB2ProcDetailLBL.Image")));
			this.DB2ProcDetailLBL.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2ProcDetailLBL.ImageAlign")));
			this.DB2ProcDetailLBL.ImageIndex = ((int)(resources.GetObject("DB2ProcDetailLBL.ImageIndex")));
			this.DB2ProcDetailLBL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2ProcDetailLBL.ImeMode")));
			this.DB2ProcDetailLBL.Location = ((System.Drawing.Point)(resources.GetObject("DB2ProcDetailLBL.Location")));
			this.DB2ProcDetailLBL.Name = "DB2ProcDetailLBL";
			this.DB2ProcDetailLBL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2ProcDetailLBL.RightToLeft")));
			this.DB2ProcDetailLBL.Size = ((System.Drawing.Size)(resources.GetObject("DB2ProcDetailLBL.Size")));
			this.DB2ProcDetailLBL.TabIndex = ((int)(resources.GetObject("DB2ProcDetailLBL.TabIndex")));
			this.DB2ProcDetailLBL.Text = resources.GetString("DB2ProcDetailLBL.Text");
			this.DB2ProcDetailLBL.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2ProcDetailLBL.TextAlign")));
			this.DB2ProcDetailLBL.Visible = ((bool)(resources.GetObject("DB2ProcDetailLBL.Visible")));
			// 
			// groupBox2
			// 
			this.groupBox2.AccessibleDescription = resources.GetString("groupBox2.AccessibleDescription");
			this.groupBox2.AccessibleName = resources.GetString("groupBox2.AccessibleName");
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox2.Anchor")));
			this.groupBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox2.BackgroundImage")));
			this.groupBox2.Controls.Add(this.groupBox3);
			this.groupBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox2.Dock")));
			this.groupBox2.Enabled = ((bool)(resources.GetObject("groupBox2.Enabled")));
			this.groupBox2.Font = ((System.Drawing.Font)(resources.GetObject("groupBox2.Font")));
			this.groupBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox2.ImeMode")));
			this.groupBox2.Location = ((System.Drawing.Point)(resources.GetObject("groupBox2.Location")));
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox2.RightToLeft")));
			this.groupBox2.Size = ((System.Drawing.Size)(resources.GetObject("groupBox2.Size")));
			this.groupBox2.TabIndex = ((int)(resources.GetObject("groupBox2.TabIndex")));
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = resources.GetString("groupBox2.Text");
			this.groupBox2.Visible = ((bool)(resources.GetObject("groupBox2.Visible")));
			// 
			// groupBox3
			// 
			this.groupBox3.AccessibleDescription = resources.GetString("groupBox3.AccessibleDescription");
			this.groupBox3.AccessibleName = resources.GetString("groupBox3.AccessibleName");
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox3.Anchor")));
			this.groupBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox3.BackgroundImage")));
			this.groupBox3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox3.Dock")));
			this.groupBox3.Enabled = ((bool)(resources.GetObject("groupBox3.Enabled")));
			this.groupBox3.Font = ((System.Drawing.Font)(resources.GetObject("groupBox3.Font")));
			this.groupBox3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox3.ImeMode")));
			this.groupBox3.Location = ((System.Drawing.Point)(resources.GetObject("groupBox3.Location")));
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox3.RightToLeft")));
			this.groupBox3.Size = ((System.Drawing.Size)(resources.GetObject("groupBox3.Size")));
			this.groupBox3.TabIndex = ((int)(resources.GetObject("groupBox3.TabIndex")));
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = resources.GetString("groupBox3.Text");
			this.groupBox3.Visible = ((bool)(resources.GetObject("groupBox3.Visible")));
			// 
			// CLRProcDetailLBL
			// 
			this.CLRProcDetailLBL.AccessibleDescription = resources.GetString("CLRProcDetailLBL.AccessibleDescription");
			this.CLRProcDetailLBL.AccessibleName = resources.GetString("CLRProcDetailLBL.AccessibleName");
			this.CLRProcDetailLBL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRProcDetailLBL.Anchor")));
			this.CLRProcDetailLBL.AutoSize = ((bool)(resources.GetObject("CLRProcDetailLBL.AutoSize")));
			this.CLRProcDetailLBL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRProcDetailLBL.Dock")));
			this.CLRProcDetailLBL.Enabled = ((bool)(resources.GetObject("CLRProcDetailLBL.Enabled")));
			this.CLRProcDetailLBL.Font = ((System.Drawing.Font)(resources.GetObject("CLRProcDetailLBL.Font")));
			this.CLRProcDetailLBL.Image = ((System.Drawing.Image)(resources.GetObject("CLRProcDetailLBL.Image")));
			this.CLRProcDetailLBL.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRProcDetailLBL.ImageAlign")));
			this.CLRProcDetailLBL.ImageIndex = ((int)(resources.GetObject("CLRProcDetailLBL.ImageIndex")));
			this.CLRProcDetailLBL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRProcDetailLBL.ImeMode")));
			this.CLRProcDetailLBL.Location = ((System.Drawing.Point)(resources.GetObject("CLRProcDetailLBL.Location")));
			this.CLRProcDetailLBL.Name = "CLRProcDetailLBL";
			this.CLRProcDetailLBL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRProcDetailLBL.RightToLeft")));
			this.CLRProcDetailLBL.Size = ((System.Drawing.Size)(resources.GetObject("CLRProcDetailLBL.Size")));
			this.CLRProcDetailLBL.TabIndex = ((int)(resources.GetObject("CLRProcDetailLBL.TabIndex")));
			this.CLRProcDetailLBL.Text = resources.GetString("CLRProcDetailLBL.Text");
			this.CLRProcDetailLBL.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRProcDetailLBL.TextAlign")));
			this.CLRProcDetailLBL.Visible = ((bool)(resources.GetObject("CLRProcDetailLBL.Visible")));
			// 
			// NumResultSetsLabel
			// 
			this.NumResultSetsLabel.AccessibleDescription = resources.GetString("NumResultSetsLabel.AccessibleDescription");
			this.NumResultSetsLabel.AccessibleName = resources.GetString("NumResultSetsLabel.AccessibleName");
			this.NumResultSetsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumResultSetsLabel.Anchor")));
			this.NumResultSetsLabel.AutoSize = ((bool)(resources.GetObject("NumResultSetsLabel.AutoSize")));
			this.NumResultSetsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumResultSetsLabel.Dock")));
			this.NumResultSetsLabel.Enabled = ((bool)(resources.GetObject("NumResultSetsLabel.Enabled")));
			this.NumResultSetsLabel.Font = ((System.Drawing.Font)(resources.GetObject("NumResultSetsLabel.Font")));
			this.NumResultSetsLabel.Image = ((System.Drawing.Image)(resources.GetObject("NumResultSetsLabel.Image")));
			this.NumResultSetsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NumResultSetsLabel.ImageAlign")));
			this.NumResultSetsLabel.ImageIndex = ((int)(resources.GetObject("NumResultSetsLabel.ImageIndex")));
			this.NumResultSetsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumResultSetsLabel.ImeMode")));
			this.NumResultSetsLabel.Location = ((System.Drawing.Point)(resources.GetObject("NumResultSetsLabel.Location")));
			this.NumResultSetsLabel.Name = "NumResultSetsLabel";
			this.NumResultSetsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumResultSetsLabel.RightToLeft")));
			this.NumResultSetsLabel.Size = ((System.Drawing.Size)(resources.GetObject("NumResultSetsLabel.Size")));
			this.NumResultSetsLabel.TabIndex = ((int)(resources.GetObject("NumResultSetsLabel.TabIndex")));
			this.NumResultSetsLabel.Text = resources.GetString("NumResultSetsLabel.Text");
			this.NumResultSetsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NumResultSetsLabel.TextAlign")));
			this.NumResultSetsLabel.Visible = ((bool)(resources.GetObject("NumResultSetsLabel.Visible")));
			// 
			// NumResultSetsNumericUpDown
			// 
			this.NumResultSetsNumericUpDown.AccessibleDescription = resources.GetString("NumResultSetsNumericUpDown.AccessibleDescription");
			this.NumResultSetsNumericUpDown.AccessibleName = resources.GetString("NumResultSetsNumericUpDown.AccessibleName");
			this.NumResultSetsNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumResultSetsNumericUpDown.Anchor")));
			this.NumResultSetsNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumResultSetsNumericUpDown.Dock")));
			this.NumResultSetsNumericUpDown.Enabled = ((bool)(resources.GetObject("NumResultSetsNumericUpDown.Enabled")));
			this.NumResultSetsNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("NumResultSetsNumericUpDown.Font")));
			this.NumResultSetsNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumResultSetsNumericUpDown.ImeMode")));
			this.NumResultSetsNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("NumResultSetsNumericUpDown.Location")));
			this.NumResultSetsNumericUpDown.Name = "NumResultSetsNumericUpDown";
			this.NumResultSetsNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumResultSetsNumericUpDown.RightToLeft")));
			this.NumResultSetsNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("NumResultSetsNumericUpDown.Size")));
			this.NumResultSetsNumericUpDown.TabIndex = ((int)(resources.GetObject("NumResultSetsNumericUpDown.TabIndex")));
			this.NumResultSetsNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumResultSetsNumericUpDown.TextAlign")));
			this.NumResultSetsNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("NumResultSetsNumericUpDown.ThousandsSeparator")));
			this.NumResultSetsNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumResultSetsNumericUpDown.UpDownAlign")));
			this.NumResultSetsNumericUpDown.Visible = ((bool)(resources.GetObject("NumResultSetsNumericUpDown.Visible")));
			this.NumResultSetsNumericUpDown.TextChanged += new System.EventHandler(this.NumResultSetsNumericUpDown_TextChanged);
			this.NumResultSetsNumericUpDown.ValueChanged += new System.EventHandler(this.NumResultSetsNumericUpDown_ValueChanged);
			// 
			// SQLUsageLabel
			// 
			this.SQLUsageLabel.AccessibleDescription = resources.GetString("SQLUsageLabel.AccessibleDescription");
			this.SQLUsageLabel.AccessibleName = resources.GetString("SQLUsageLabel.AccessibleName");
			this.SQLUsageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLUsageLabel.Anchor")));
			this.SQLUsageLabel.AutoSize = ((bool)(resources.GetObject("SQLUsageLabel.AutoSize")));
			this.SQLUsageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLUsageLabel.Dock")));
			this.SQLUsageLabel.Enabled = ((bool)(resources.GetObject("SQLUsageLabel.Enabled")));
			this.SQLUsageLabel.Font = ((System.Drawing.Font)(resources.GetObject("SQLUsageLabel.Font")));
			this.SQLUsageLabel.Image = ((System.Drawing.Image)(resources.GetObject("SQLUsageLabel.Image")));
			this.SQLUsageLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SQLUsageLabel.ImageAlign")));
			this.SQLUsageLabel.ImageIndex = ((int)(resources.GetObject("SQLUsageLabel.ImageIndex")));
			this.SQLUsageLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLUsageLabel.ImeMode")));
			this.SQLUsageLabel.Location = ((System.Drawing.Point)(resources.GetObject("SQLUsageLabel.Location")));
			this.SQLUsageLabel.Name = "SQLUsageLabel";
			this.SQLUsageLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLUsageLabel.RightToLeft")));
			this.SQLUsageLabel.Size = ((System.Drawing.Size)(resources.GetObject("SQLUsageLabel.Size")));
			this.SQLUsageLabel.TabIndex = ((int)(resources.GetObject("SQLUsageLabel.TabIndex")));
			this.SQLUsageLabel.Text = resources.GetString("SQLUsageLabel.Text");
			this.SQLUsageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SQLUsageLabel.TextAlign")));
			this.SQLUsageLabel.Visible = ((bool)(resources.GetObject("SQLUsageLabel.Visible")));
			// 
			// SQLUsageComboBox
			// 
			this.SQLUsageComboBox.AccessibleDescription = resources.GetString("SQLUsageComboBox.AccessibleDescription");
			this.SQLUsageComboBox.AccessibleName = resources.GetString("SQLUsageComboBox.AccessibleName");
			this.SQLUsageComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLUsageComboBox.Anchor")));
			this.SQLUsageComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLUsageComboBox.BackgroundImage")));
			this.SQLUsageComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLUsageComboBox.Dock")));
			this.SQLUsageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SQLUsageComboBox.Enabled = ((bool)(resources.GetObject("SQLUsageComboBox.Enabled")));
			this.SQLUsageComboBox.Font = ((System.Drawing.Font)(resources.GetObject("SQLUsageComboBox.Font")));
			this.SQLUsageComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLUsageComboBox.ImeMode")));
			this.SQLUsageComboBox.IntegralHeight = ((bool)(resources.GetObject("SQLUsageComboBox.IntegralHeight")));
			this.SQLUsageComboBox.ItemHeight = ((int)(resources.GetObject("SQLUsageComboBox.ItemHeight")));
			this.SQLUsageComboBox.Location = ((System.Drawing.Point)(resources.GetObject("SQLUsageComboBox.Location")));
			this.SQLUsageComboBox.MaxDropDownItems = ((int)(resources.GetObject("SQLUsageComboBox.MaxDropDownItems")));
			this.SQLUsageComboBox.MaxLength = ((int)(resources.GetObject("SQLUsageComboBox.MaxLength")));
			this.SQLUsageComboBox.Name = "SQLUsageComboBox";
			this.SQLUsageComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLUsageComboBox.RightToLeft")));
			this.SQLUsageComboBox.Size = ((System.Drawing.Size)(resources.GetObject("SQLUsageComboBox.Size")));
			this.SQLUsageComboBox.TabIndex = ((int)(resources.GetObject("SQLUsageComboBox.TabIndex")));
			this.SQLUsageComboBox.Text = resources.GetString("SQLUsageComboBox.Text");
			this.SQLUsageComboBox.Visible = ((bool)(resources.GetObject("SQLUsageComboBox.Visible")));
			this.SQLUsageComboBox.SelectedIndexChanged += new System.EventHandler(this.SQLUsageComboBox_SelectedIndexChanged);
			// 
			// CLRSPIdentificationControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.SQLUsageComboBox);
			this.Controls.Add(this.SQLUsageLabel);
			this.Controls.Add(this.NumResultSetsNumericUpDown);
			this.Controls.Add(this.NumResultSetsLabel);
			this.Controls.Add(this.CLRProcDetailLBL);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.DB2ProcDetailLBL);
			this.Controls.Add(this.SPIDSchemaConnComboBox1);
			this.Controls.Add(this.SpIdModTextField);
			this.Controls.Add(this.SpIDModNameLabel);
			this.Controls.Add(this.SpIDClassNameTextField);
			this.Controls.Add(this.SpIDClassNameLabel);
			this.Controls.Add(this.SpIDCommentTextField);
			this.Controls.Add(this.SpIDCommentLabel);
			this.Controls.Add(this.SpIDSchemaNameLabel);
			this.Controls.Add(this.SpIDSpecNameTextField);
			this.Controls.Add(this.SpIDSpecNameLabel);
			this.Controls.Add(this.SpIDProcNameTextField);
			this.Controls.Add(this.SpIDProcNameLabel);
			this.Controls.Add(this.SpIDGroupBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CLRSPIdentificationControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.SpIDGroupBox.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumResultSetsNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
        
        /// <summary>
        /// Writes str into ctl only when str is null or differs from the current text, with the
        /// guard raised so the write does not re-run the TextChanged handlers. For example, a host
        /// that returns "PROC1" for typed "proc1" changes the field silently.
        /// </summary>
        private void setTheControlText(System.Windows.Forms.Control ctl, string str)
        {
            if (str == null || !str.Equals(ctl.Text))
            {
                m_ignoreEvent = true;
                ctl.Text = str;
                m_ignoreEvent = false;
            }
        }

		/// <summary>
		/// Stores the typed name, lets the host rewrite it, then reports whether the DB2 method now
		/// differs.
		/// </summary>
		private void SpIDProcNameTextField_TextChanged(object sender, System.EventArgs e)
		{
            if (m_ignoreEvent)
                return;
                
            CLRMethodHandler method = (CLRMethodHandler)this.Object;
            // Stored before the host callback. Because setTheControlText suppresses TextChanged, a
            // rewritten value reaches SPName only later, when LostFocus stores the displayed text.
            method.SPName = this.SpIDProcNameTextField.Text;

            if (OnDB2ProcNameTextChanged != null)
            {
                string changedValue = OnDB2ProcNameTextChanged(this, this.SpIDProcNameTextField.Text);
                setTheControlText(this.SpIDProcNameTextField, changedValue);
            }

            this.checkForChanges();
		}

		private void SpIDSpecNameTextField_TextChanged(object sender, System.EventArgs e)
		{
            if (m_ignoreEvent)
                return;
                
            CLRMethodHandler method = (CLRMethodHandler)this.Object;
            method.SpecificName = this.SpIDSpecNameTextField.Text;
            
            if (OnDB2SpecificNameNameTextChanged != null)
            {
                string changedValue = OnDB2SpecificNameNameTextChanged(this, this.SpIDSpecNameTextField.Text);
                setTheControlText(this.SpIDSpecNameTextField, changedValue);
            }
            
            this.checkForChanges();
		}

		/// <summary>
		/// Unlike the name handlers, this one does not call checkForChanges.
		/// </summary>
		private void SpIDCommentTextField_TextChanged(object sender, System.EventArgs e)
        {
            if (m_ignoreEvent)
                return;

            CLRMethodHandler method = (CLRMethodHandler)this.Object;
            method.Comments = this.SpIDCommentTextField.Text;

            if (OnDB2CommentsTextChanged != null)
            {
                string changedValue = OnDB2CommentsTextChanged(this, this.SpIDCommentTextField.Text);
                setTheControlText(this.SpIDCommentTextField, changedValue);
            }
        }

        /// <summary>
        /// Raises the guard around the callback so that any field text the subscriber sets on this
        /// control does not re-enter the handlers. The handler is dereferenced only when a
        /// subscriber exists.
        /// </summary>
        private void checkForChanges()
        {
            m_ignoreEvent = true;
            CLRMethodHandler method = (CLRMethodHandler)this.Object;
            if (OnDB2MethodChanged != null)
                this.OnDB2MethodChanged(this, method.isDB2MethodDifferentThanCLRMethod());
            m_ignoreEvent = false;
        }

		/// <summary>
		/// Requires Object to be a CLRMethodHandler whose own Object is an IBMVSMethodAnalyzer. The
		/// Text assignments below are not guarded, so each one that changes a field runs its
		/// TextChanged handler, which writes the same value back and raises the matching event.
		/// </summary>
		public void FillInTheFields()
		{
            CLRMethodHandler method = (CLRMethodHandler) this.Object;
            IBMVSMethodAnalyzer methodWrapper = (IBMVSMethodAnalyzer) method.Object;
            
            // The stored platform is a string compared with enum names; any other value, including
            // null-free unknown text, gets the AS/400 limits.
            if (method.OSPlatformID.Equals(DB2SchemaConnComboBox.OSPlatformID.LUW.ToString()) ||
                method.OSPlatformID.Equals(DB2SchemaConnComboBox.OSPlatformID.OS390.ToString()))
			{
                this.SpIDProcNameTextField.MaxLength = VSSPManager.MAX_PROC_NAME_LENGTH;
				this.SpIDSpecNameTextField.MaxLength = VSSPManager.MAX_NAME_LENGTH;
			}
			else //AS/400 NT, AS/400 V4 or V5
			{
				this.SpIDProcNameTextField.MaxLength = VSSPManager.MAX_AS400_NAME_LENGTH;
				this.SpIDSpecNameTextField.MaxLength = VSSPManager.MAX_AS400_NAME_LENGTH;
			}

			//Fill in the comment field
			this.SpIDCommentTextField.Text = method.Comments;

			//Fill in the Schema field
			if (method.ConnectionXML != null && method.ConnectionXML.Trim().Length != 0)
			    this.SPIDSchemaConnComboBox1.PopulateTheSchemaComboBox(method.ConnectionXML);
			this.SPIDSchemaConnComboBox1.DB2SchemaName = method.SchemaName;

			//Fill in the SP Name fields
			this.SpIDProcNameTextField.Text = method.SPName;

			//Fill in the Specific Name Field
			this.SpIDSpecNameTextField.Text = method.SpecificName;

			// Shows the FullPath property reached through the analyzer's parent chain; the
			// read-only field is display only and is never written back.
			this.SpIdModTextField.Text = (string)methodWrapper.Parent.Parent.VSFileCodeModel.Parent.Properties.Item("FullPath").Value;
			this.SpIDClassNameTextField.Text = methodWrapper.Parent.Name;		
			
			// Maps the stored enum back to its display string. If none match, the selection set in
			// internalInitialization remains.
			if (method.SQLUsage.Equals(CLRMethodHandler.CLRUsage.NO_SQL_DATA))
                this.SQLUsageComboBox.SelectedItem = NO_SQL_DATA;			
			else if (method.SQLUsage.Equals(CLRMethodHandler.CLRUsage.MODIFIES_SQL_DATA))
                this.SQLUsageComboBox.SelectedItem = MODIFIEDS_SQL_DATA;
			else if (method.SQLUsage.Equals(CLRMethodHandler.CLRUsage.READS_SQL_DATA))
                this.SQLUsageComboBox.SelectedItem = READ_SQL_DATA;
			else if (method.SQLUsage.Equals(CLRMethodHandler.CLRUsage.CONTAINS_SQL))
                this.SQLUsageComboBox.SelectedItem = CONTAINS_SQL;
            
            // Minimum and Maximum are never set, so the NumericUpDown defaults of 0 and 100 apply
            // and a value outside them makes the setter throw. A changed value also runs
            // ValueChanged, which writes it back and calls checkForChanges.
            this.NumResultSetsNumericUpDown.Value = method.NumDynamicResultSets;
		}

		/// <summary>
		/// Copies the schema, connection XML and model connection from the combo into the handler,
		/// lets the host rewrite the schema, then reports differences.
		/// </summary>
		private void SPIDSchemaConnComboBox1_OnDB2SchemaChanged(object sender, string schemaName)
		{
            if (m_ignoreEvent)
                return;
                
            CLRMethodHandler method = (CLRMethodHandler)this.Object;
            if (method == null)
                return;
                
            method.SchemaName = schemaName;
            // Taken from the combo at event time, so the handler's connection always matches the
            // schema just chosen.
            method.ConnectionXML = SPIDSchemaConnComboBox1.CurrentConnXML;
            method.CurrentModelConn = SPIDSchemaConnComboBox1.CurrentModelConn;
            
            if (OnDB2SchemaNameTextChanged != null)
            {
                string changed = OnDB2SchemaNameTextChanged(this, schemaName);
                if (changed==null || !changed.Equals(SPIDSchemaConnComboBox1.DB2SchemaName))
                {
                    m_ignoreEvent = true;
                    SPIDSchemaConnComboBox1.DB2SchemaName = changed;
                    m_ignoreEvent = false;
                }
            }
            
            this.checkForChanges();
		}

		/// <summary>
		/// Does not check m_ignoreEvent, so it also runs when code changes the combo's platform.
		/// </summary>
		private void SPIDSchemaConnComboBox1_OnOSPlatformChanged(object sender,
		                                                         DB2SchemaConnComboBox.OSPlatformID platformID,
		                                                         DbPlatformVersion dbVersionID)
		{
            CLRMethodHandler method = (CLRMethodHandler)this.Object;
            if (method == null)
                return;
                
            if (OnDB2PlatformIDChanged != null)
                OnDB2PlatformIDChanged(this, platformID, dbVersionID);
            
            // LUW and OS390 use the general procedure and specific name limits. Every
            // other platform gets the shorter AS/400 limit for both. FillInTheFields applies the
            // same rule from the stored platform string.
            if (platformID.Equals(DB2SchemaConnComboBox.OSPlatformID.LUW) ||
                platformID.Equals(DB2SchemaConnComboBox.OSPlatformID.OS390))
			{
                SpIDProcNameTextField.MaxLength = VSSPManager.MAX_PROC_NAME_LENGTH;
				SpIDSpecNameTextField.MaxLength = VSSPManager.MAX_NAME_LENGTH;
			}
			else //AS400 V4 or beyond
			{
				SpIDProcNameTextField.MaxLength = VSSPManager.MAX_AS400_NAME_LENGTH;
				SpIDSpecNameTextField.MaxLength = VSSPManager.MAX_AS400_NAME_LENGTH;
			}
            
            // The handler may adjust its names for the new platform. The guarded writes that
            // follow show those names without re-running the TextChanged handlers or host events.
            method.UpdateThePlatformInfo(platformID.ToString(), dbVersionID);
            
            m_ignoreEvent = true;
            SpIDSpecNameTextField.Text = method.SpecificName;
			SpIDProcNameTextField.Text = method.SPName;
            m_ignoreEvent = false;
		}

		/// <summary>
		/// An empty or blank specific name falls back to the CLR method name before formatting.
		/// These Text writes are unguarded, so TextChanged also fires and raises
		/// OnDB2SpecificNameNameTextChanged before the final store.
		/// </summary>
		private void SpIDSpecNameTextField_LostFocus(object sender, System.EventArgs e)
		{
			// when lose focus, if specific name is empty, fill in procedure name.
            CLRMethodHandler method = (CLRMethodHandler) this.Object;
			if (SpIDSpecNameTextField.Text==null || SpIDSpecNameTextField.Text.Trim().Length==0)
			    SpIDSpecNameTextField.Text = method.CLRName;
            
            // The formatted text is what gets stored, so the handler ends up with the displayed
            // value even if the host rewrote it during TextChanged.
            SpIDSpecNameTextField.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(SpIDSpecNameTextField.Text);
            
            method.SpecificName = SpIDSpecNameTextField.Text;
            this.checkForChanges();
		}

		/// <summary>
		/// Mirrors SpIDSpecNameTextField_LostFocus for the procedure name, falling back to CLRName
		/// when the field is blank.
		/// </summary>
		private void SpIDProcNameTextField_LostFocus(object sender, System.EventArgs e)
		{
			// when lose focus, if procedure name is empty, fill in short name.
			CLRMethodHandler method = (CLRMethodHandler) this.Object;
            if (SpIDProcNameTextField.Text==null || SpIDProcNameTextField.Text.Trim().Length==0)
			    SpIDProcNameTextField.Text = method.CLRName;
            
            SpIDProcNameTextField.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(SpIDProcNameTextField.Text);
            
            method.SPName = SpIDProcNameTextField.Text;
            this.checkForChanges();
		}
        
        private void SpIDClassNameLabel_Click(object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// ValueChanged and TextChanged run the same update, so both spinner clicks and typed edits
        /// reach NumDynamicResultSets and trigger a difference check.
        /// </summary>
        private void NumResultSetsNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            CLRMethodHandler method = (CLRMethodHandler) this.Object;
			method.NumDynamicResultSets = NumResultSetsNumericUpDown.Value;
			this.checkForChanges();
        }

        private void NumResultSetsNumericUpDown_TextChanged(object sender, System.EventArgs e)
        {
            CLRMethodHandler method = (CLRMethodHandler) this.Object;
			method.NumDynamicResultSets = NumResultSetsNumericUpDown.Value;
			this.checkForChanges();
        }
    }
}
