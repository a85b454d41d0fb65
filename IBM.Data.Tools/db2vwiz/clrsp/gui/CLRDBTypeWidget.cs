/*
 * A WinForms user control that shows one stored-procedure parameter's .NET side (name, mode, type,
 * all read-only) next to its DB2 side (an editable name, a read-only mode and a nested DB2 data
 * type widget). The parameter is handed in through Object, and most methods cast it to
 * IBMVSParamObject, so Object must be set before FillInTheFields or any user edit. Edits to the
 * DB2 name or SQL type are written back into that object, and checkForChange then raises
 * OnDB2ParamChanged with whether the DB2 parameter now differs from the .NET one. The
 * m_ignoreEvent flag is raised around programmatic text and list updates so the text and SQL-type
 * handlers do not treat them as user edits.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.GUI.Designers.SP;

using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vwiz.clrsp.gui
{
	public class CLRDBTypeWidget : System.Windows.Forms.UserControl
	{
        public static int MAX_DOT_NET_ALLOWED_PRECISION = 28;

		private System.Windows.Forms.GroupBox DB2ParamGroupBox;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// While true, DB2NameTextField_TextChanged and DB2DataTypeWidget_OnSQLTypeChanged return
		/// at once; code that sets it clears it again to false afterwards.
		/// </summary>
		private bool				m_ignoreEvent;
		/// <summary>
		/// Held as object and cast to IBMVSParamObject wherever used, so assigning any other type
		/// makes those casts throw InvalidCastException.
		/// </summary>
		private object				m_object;

        public TextBox CLRNameTextField;
        public TextBox CLRModeTextField;
        private Label CLRParamMode;
        public TextBox CLRTypeTextField;
        private Label CLRParamType;
        private Label CLRParamNameLabel;
        public TextBox DB2PModeTextField;
        private GroupBox groupBox1;
        private Label DB2ParamModeLabel;
        public TextBox DB2NameTextField;
        private Label DB2NameLabel;

        public IBMDB2DataTypeWidget DB2DataTypeWidget;
        private Label CLRParamDetailDescLbl;
        private Label DB2PDetailDescLBL;
        /// <summary>
        /// Saved by FillInTheFields and reused when the DB2 name box loses focus; the value "AS400"
        /// selects the shorter name limit.
        /// </summary>
        private string m_platFormID;


        //event handling on DataType widget
        public delegate string DB2ParamNameChangedDelegate(object sender, string key);
        /// <summary>
        /// The string a handler returns is written into the DB2 name box when it differs from the
        /// current text.
        /// </summary>
        public event DB2ParamNameChangedDelegate OnDB2ParamNameTextChanged;

        public delegate void DB2ParamTypeChangedDelegate(object sender, IBMDB2DataType dtype);
        public event DB2ParamTypeChangedDelegate OnDB2DataTypeChanged;

        public delegate void DB2ParamChangedDelegate(object sender, bool changed);
        public event DB2ParamChangedDelegate OnDB2ParamChanged;

	    public CLRDBTypeWidget()
		{
			// InitializeComponent has to run first because internalInitialization reads and
			// changes the controls it creates.
			InitializeComponent();
			internalInitialization();
		}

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
		/// Replaces the resource captions with strings loaded through CNLS, then copies each
		/// label's text into the accessible name and description of the box it labels, so both
		/// carry the same caption. DropDownList limits the SQL type box to the listed types.
		/// </summary>
		public void internalInitialization()
		{
			m_ignoreEvent = false;

            this.DB2DataTypeWidget.ParamSQLTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            CLRParamDetailDescLbl.Text = CNLS.loadString("CLR_PARAMETER_DETAIL_DESC");
            DB2PDetailDescLBL.Text = CNLS.loadString("DB2_PARAMETER_DETAIL_DESC");

            CLRParamNameLabel.Text = CNLS.loadString("CLR_PARAMNAME");
            CLRParamType.Text = CNLS.loadString("CLR_PARAMTYPE");
            CLRParamMode.Text = CNLS.loadString("CLR_PARAMMODE");
            

            DB2NameLabel.Text = CNLS.loadString("CLR_DB2_PARAMNAME");
            DB2ParamModeLabel.Text = CNLS.loadString("CLR_DB2PARAM_MODE");

            this.CLRNameTextField.AccessibleDescription = this.CLRParamNameLabel.Text;
            this.CLRNameTextField.AccessibleName = this.CLRParamNameLabel.Text;
            
            this.CLRTypeTextField.AccessibleDescription = this.CLRParamType.Text;
            this.CLRTypeTextField.AccessibleName = this.CLRParamType.Text;

            this.CLRModeTextField.AccessibleDescription = this.CLRParamMode.Text;
            this.CLRModeTextField.AccessibleName = this.CLRParamMode.Text;

            this.DB2NameTextField.AccessibleDescription = this.DB2NameLabel.Text;
            this.DB2NameTextField.AccessibleName = this.DB2NameLabel.Text;

            this.DB2PModeTextField.AccessibleDescription = this.DB2ParamModeLabel.Text;
            this.DB2PModeTextField.AccessibleName = this.DB2ParamModeLabel.Text;

            this.groupBox1.AccessibleName = this.DB2PDetailDescLBL.Text;
            this.groupBox1.AccessibleDescription = this.DB2PDetailDescLBL.Text;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CLRDBTypeWidget));
            this.DB2ParamGroupBox = new System.Windows.Forms.GroupBox();
            this.CLRNameTextField = new System.Windows.Forms.TextBox();
            this.CLRModeTextField = new System.Windows.Forms.TextBox();
            this.CLRParamMode = new System.Windows.Forms.Label();
            this.CLRTypeTextField = new System.Windows.Forms.TextBox();
            this.CLRParamType = new System.Windows.Forms.Label();
            this.CLRParamNameLabel = new System.Windows.Forms.Label();
            this.DB2PModeTextField = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DB2ParamModeLabel = new System.Windows.Forms.Label();
            this.DB2NameTextField = new System.Windows.Forms.TextBox();
            this.DB2NameLabel = new System.Windows.Forms.Label();
            this.DB2DataTypeWidget = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
            this.CLRParamDetailDescLbl = new System.Windows.Forms.Label();
            this.DB2PDetailDescLBL = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // DB2ParamGroupBox
            // 
            this.DB2ParamGroupBox.AccessibleDescription = resources.GetString("DB2ParamGroupBox.AccessibleDescription");
            this.DB2ParamGroupBox.AccessibleName = resources.GetString("DB2ParamGroupBox.AccessibleName");
            this.DB2ParamGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2ParamGroupBox.Anchor")));
            this.DB2ParamGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DB2ParamGroupBox.BackgroundImage")));
            this.DB2ParamGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2ParamGroupBox.Dock")));
            this.DB2ParamGroupBox.Enabled = ((bool)(resources.GetObject("DB2ParamGroupBox.Enabled")));
            this.DB2ParamGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("DB2ParamGroupBox.Font")));
            this.DB2ParamGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2ParamGroupBox.ImeMode")));
            this.DB2ParamGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("DB2ParamGroupBox.Location")));
            this.DB2ParamGroupBox.Name = "DB2ParamGroupBox";
            this.DB2ParamGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2ParamGroupBox.RightToLeft")));
            this.DB2ParamGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("DB2ParamGroupBox.Size")));
            this.DB2ParamGroupBox.TabIndex = ((int)(resources.GetObject("DB2ParamGroupBox.TabIndex")));
            this.DB2ParamGroupBox.TabStop = false;
            this.DB2ParamGroupBox.Text = resources.GetString("DB2ParamGroupBox.Text");
            this.DB2ParamGroupBox.Visible = ((bool)(resources.GetObject("DB2ParamGroupBox.Visible")));
            // 
            // CLRNameTextField
            // 
            this.CLRNameTextField.AccessibleDescription = resources.GetString("CLRNameTextField.AccessibleDescription");
            this.CLRNameTextField.AccessibleName = resources.GetString("CLRNameTextField.AccessibleName");
            this.CLRNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRNameTextField.Anchor")));
            this.CLRNameTextField.AutoSize = ((bool)(resources.GetObject("CLRNameTextField.AutoSize")));
            this.CLRNameTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CLRNameTextField.BackgroundImage")));
            this.CLRNameTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRNameTextField.Dock")));
            this.CLRNameTextField.Enabled = ((bool)(resources.GetObject("CLRNameTextField.Enabled")));
            this.CLRNameTextField.Font = ((System.Drawing.Font)(resources.GetObject("CLRNameTextField.Font")));
            this.CLRNameTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRNameTextField.ImeMode")));
            this.CLRNameTextField.Location = ((System.Drawing.Point)(resources.GetObject("CLRNameTextField.Location")));
            this.CLRNameTextField.MaxLength = ((int)(resources.GetObject("CLRNameTextField.MaxLength")));
            this.CLRNameTextField.Multiline = ((bool)(resources.GetObject("CLRNameTextField.Multiline")));
            this.CLRNameTextField.Name = "CLRNameTextField";
            this.CLRNameTextField.PasswordChar = ((char)(resources.GetObject("CLRNameTextField.PasswordChar")));
            this.CLRNameTextField.ReadOnly = true;
            this.CLRNameTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRNameTextField.RightToLeft")));
            this.CLRNameTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("CLRNameTextField.ScrollBars")));
            this.CLRNameTextField.Size = ((System.Drawing.Size)(resources.GetObject("CLRNameTextField.Size")));
            this.CLRNameTextField.TabIndex = ((int)(resources.GetObject("CLRNameTextField.TabIndex")));
            this.CLRNameTextField.Text = resources.GetString("CLRNameTextField.Text");
            this.CLRNameTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CLRNameTextField.TextAlign")));
            this.CLRNameTextField.Visible = ((bool)(resources.GetObject("CLRNameTextField.Visible")));
            this.CLRNameTextField.WordWrap = ((bool)(resources.GetObject("CLRNameTextField.WordWrap")));
            // 
            // CLRModeTextField
            // 
            this.CLRModeTextField.AccessibleDescription = resources.GetString("CLRModeTextField.AccessibleDescription");
            this.CLRModeTextField.AccessibleName = resources.GetString("CLRModeTextField.AccessibleName");
            this.CLRModeTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRModeTextField.Anchor")));
            this.CLRModeTextField.AutoSize = ((bool)(resources.GetObject("CLRModeTextField.AutoSize")));
            this.CLRModeTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CLRModeTextField.BackgroundImage")));
            this.CLRModeTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRModeTextField.Dock")));
            this.CLRModeTextField.Enabled = ((bool)(resources.GetObject("CLRModeTextField.Enabled")));
            this.CLRModeTextField.Font = ((System.Drawing.Font)(resources.GetObject("CLRModeTextField.Font")));
            this.CLRModeTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRModeTextField.ImeMode")));
            this.CLRModeTextField.Location = ((System.Drawing.Point)(resources.GetObject("CLRModeTextField.Location")));
            this.CLRModeTextField.MaxLength = ((int)(resources.GetObject("CLRModeTextField.MaxLength")));
            this.CLRModeTextField.Multiline = ((bool)(resources.GetObject("CLRModeTextField.Multiline")));
            this.CLRModeTextField.Name = "CLRModeTextField";
            this.CLRModeTextField.PasswordChar = ((char)(resources.GetObject("CLRModeTextField.PasswordChar")));
            this.CLRModeTextField.ReadOnly = true;
            this.CLRModeTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRModeTextField.RightToLeft")));
            this.CLRModeTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("CLRModeTextField.ScrollBars")));
            this.CLRModeTextField.Size = ((System.Drawing.Size)(resources.GetObject("CLRModeTextField.Size")));
            this.CLRModeTextField.TabIndex = ((int)(resources.GetObject("CLRModeTextField.TabIndex")));
            this.CLRModeTextField.Text = resources.GetString("CLRModeTextField.Text");
            this.CLRModeTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CLRModeTextField.TextAlign")));
            this.CLRModeTextField.Visible = ((bool)(resources.GetObject("CLRModeTextField.Visible")));
            this.CLRModeTextField.WordWrap = ((bool)(resources.GetObject("CLRModeTextField.WordWrap")));
            // 
            // CLRParamMode
            // 
            this.CLRParamMode.AccessibleDescription = resources.GetString("CLRParamMode.AccessibleDescription");
            this.CLRParamMode.AccessibleName = resources.GetString("CLRParamMode.AccessibleName");
            this.CLRParamMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRParamMode.Anchor")));
            this.CLRParamMode.AutoSize = ((bool)(resources.GetObject("CLRParamMode.AutoSize")));
            this.CLRParamMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRParamMode.Dock")));
            this.CLRParamMode.Enabled = ((bool)(resources.GetObject("CLRParamMode.Enabled")));
            this.CLRParamMode.Font = ((System.Drawing.Font)(resources.GetObject("CLRParamMode.Font")));
            this.CLRParamMode.Image = ((System.Drawing.Image)(resources.GetObject("CLRParamMode.Image")));
            this.CLRParamMode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamMode.ImageAlign")));
            this.CLRParamMode.ImageIndex = ((int)(resources.GetObject("CLRParamMode.ImageIndex")));
            this.CLRParamMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRParamMode.ImeMode")));
            this.CLRParamMode.Location = ((System.Drawing.Point)(resources.GetObject("CLRParamMode.Location")));
            this.CLRParamMode.Name = "CLRParamMode";
            this.CLRParamMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRParamMode.RightToLeft")));
            this.CLRParamMode.Size = ((System.Drawing.Size)(resources.GetObject("CLRParamMode.Size")));
            this.CLRParamMode.TabIndex = ((int)(resources.GetObject("CLRParamMode.TabIndex")));
            this.CLRParamMode.Text = resources.GetString("CLRParamMode.Text");
            this.CLRParamMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamMode.TextAlign")));
            this.CLRParamMode.Visible = ((bool)(resources.GetObject("CLRParamMode.Visible")));
            // 
            // CLRTypeTextField
            // 
            this.CLRTypeTextField.AccessibleDescription = resources.GetString("CLRTypeTextField.AccessibleDescription");
            this.CLRTypeTextField.AccessibleName = resources.GetString("CLRTypeTextField.AccessibleName");
            this.CLRTypeTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRTypeTextField.Anchor")));
            this.CLRTypeTextField.AutoSize = ((bool)(resources.GetObject("CLRTypeTextField.AutoSize")));
            this.CLRTypeTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CLRTypeTextField.BackgroundImage")));
            this.CLRTypeTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRTypeTextField.Dock")));
            this.CLRTypeTextField.Enabled = ((bool)(resources.GetObject("CLRTypeTextField.Enabled")));
            this.CLRTypeTextField.Font = ((System.Drawing.Font)(resources.GetObject("CLRTypeTextField.Font")));
            this.CLRTypeTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRTypeTextField.ImeMode")));
            this.CLRTypeTextField.Location = ((System.Drawing.Point)(resources.GetObject("CLRTypeTextField.Location")));
            this.CLRTypeTextField.MaxLength = ((int)(resources.GetObject("CLRTypeTextField.MaxLength")));
            this.CLRTypeTextField.Multiline = ((bool)(resources.GetObject("CLRTypeTextField.Multiline")));
            this.CLRTypeTextField.Name = "CLRTypeTextField";
            this.CLRTypeTextField.PasswordChar = ((char)(resources.GetObject("CLRTypeTextField.PasswordChar")));
            this.CLRTypeTextField.ReadOnly = true;
            this.CLRTypeTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRTypeTextField.RightToLeft")));
            this.CLRTypeTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("CLRTypeTextField.ScrollBars")));
            this.CLRTypeTextField.Size = ((System.Drawing.Size)(resources.GetObject("CLRTypeTextField.Size")));
            this.CLRTypeTextField.TabIndex = ((int)(resources.GetObject("CLRTypeTextField.TabIndex")));
            this.CLRTypeTextField.Text = resources.GetString("CLRTypeTextField.Text");
            this.CLRTypeTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CLRTypeTextField.TextAlign")));
            this.CLRTypeTextField.Visible = ((bool)(resources.GetObject("CLRTypeTextField.Visible")));
            this.CLRTypeTextField.WordWrap = ((bool)(resources.GetObject("CLRTypeTextField.WordWrap")));
            // 
            // CLRParamType
            // 
            this.CLRParamType.AccessibleDescription = resources.GetString("CLRParamType.AccessibleDescription");
            this.CLRParamType.AccessibleName = resources.GetString("CLRParamType.AccessibleName");
            this.CLRParamType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRParamType.Anchor")));
            this.CLRParamType.AutoSize = ((bool)(resources.GetObject("CLRParamType.AutoSize")));
            this.CLRParamType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRParamType.Dock")));
            this.CLRParamType.Enabled = ((bool)(resources.GetObject("CLRParamType.Enabled")));
            this.CLRParamType.Font = ((System.Drawing.Font)(resources.GetObject("CLRParamType.Font")));
            this.CLRParamType.Image = ((System.Drawing.Image)(resources.GetObject("CLRParamType.Image")));
            this.CLRParamType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamType.ImageAlign")));
            this.CLRParamType.ImageIndex = ((int)(resources.GetObject("CLRParamType.ImageIndex")));
            this.CLRParamType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRParamType.ImeMode")));
            this.CLRParamType.Location = ((System.Drawing.Point)(resources.GetObject("CLRParamType.Location")));
            this.CLRParamType.Name = "CLRParamType";
            this.CLRParamType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRParamType.RightToLeft")));
            this.CLRParamType.Size = ((System.Drawing.Size)(resources.GetObject("CLRParamType.Size")));
            this.CLRParamType.TabIndex = ((int)(resources.GetObject("CLRParamType.TabIndex")));
            this.CLRParamType.Text = resources.GetString("CLRParamType.Text");
            this.CLRParamType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamType.TextAlign")));
            this.CLRParamType.Visible = ((bool)(resources.GetObject("CLRParamType.Visible")));
            // 
            // CLRParamNameLabel
            // 
            this.CLRParamNameLabel.AccessibleDescription = resources.GetString("CLRParamNameLabel.AccessibleDescription");
            this.CLRParamNameLabel.AccessibleName = resources.GetString("CLRParamNameLabel.AccessibleName");
            this.CLRParamNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRParamNameLabel.Anchor")));
            this.CLRParamNameLabel.AutoSize = ((bool)(resources.GetObject("CLRParamNameLabel.AutoSize")));
            this.CLRParamNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRParamNameLabel.Dock")));
            this.CLRParamNameLabel.Enabled = ((bool)(resources.GetObject("CLRParamNameLabel.Enabled")));
            this.CLRParamNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("CLRParamNameLabel.Font")));
            this.CLRParamNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("CLRParamNameLabel.Image")));
            this.CLRParamNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamNameLabel.ImageAlign")));
            this.CLRParamNameLabel.ImageIndex = ((int)(resources.GetObject("CLRParamNameLabel.ImageIndex")));
            this.CLRParamNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRParamNameLabel.ImeMode")));
            this.CLRParamNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("CLRParamNameLabel.Location")));
            this.CLRParamNameLabel.Name = "CLRParamNameLabel";
            this.CLRParamNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRParamNameLabel.RightToLeft")));
            this.CLRParamNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("CLRParamNameLabel.Size")));
            this.CLRParamNameLabel.TabIndex = ((int)(resources.GetObject("CLRParamNameLabel.TabIndex")));
            this.CLRParamNameLabel.Text = resources.GetString("CLRParamNameLabel.Text");
            this.CLRParamNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamNameLabel.TextAlign")));
            this.CLRParamNameLabel.Visible = ((bool)(resources.GetObject("CLRParamNameLabel.Visible")));
            // 
            // DB2PModeTextField
            // 
            this.DB2PModeTextField.AccessibleDescription = resources.GetString("DB2PModeTextField.AccessibleDescription");
            this.DB2PModeTextField.AccessibleName = resources.GetString("DB2PModeTextField.AccessibleName");
            this.DB2PModeTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2PModeTextField.Anchor")));
            this.DB2PModeTextField.AutoSize = ((bool)(resources.GetObject("DB2PModeTextField.AutoSize")));
            this.DB2PModeTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DB2PModeTextField.BackgroundImage")));
            this.DB2PModeTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2PModeTextField.Dock")));
            this.DB2PModeTextField.Enabled = ((bool)(resources.GetObject("DB2PModeTextField.Enabled")));
            this.DB2PModeTextField.Font = ((System.Drawing.Font)(resources.GetObject("DB2PModeTextField.Font")));
            this.DB2PModeTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2PModeTextField.ImeMode")));
            this.DB2PModeTextField.Location = ((System.Drawing.Point)(resources.GetObject("DB2PModeTextField.Location")));
            this.DB2PModeTextField.MaxLength = ((int)(resources.GetObject("DB2PModeTextField.MaxLength")));
            this.DB2PModeTextField.Multiline = ((bool)(resources.GetObject("DB2PModeTextField.Multiline")));
            this.DB2PModeTextField.Name = "DB2PModeTextField";
            this.DB2PModeTextField.PasswordChar = ((char)(resources.GetObject("DB2PModeTextField.PasswordChar")));
            this.DB2PModeTextField.ReadOnly = true;
            this.DB2PModeTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2PModeTextField.RightToLeft")));
            this.DB2PModeTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("DB2PModeTextField.ScrollBars")));
            this.DB2PModeTextField.Size = ((System.Drawing.Size)(resources.GetObject("DB2PModeTextField.Size")));
            this.DB2PModeTextField.TabIndex = ((int)(resources.GetObject("DB2PModeTextField.TabIndex")));
            this.DB2PModeTextField.Text = resources.GetString("DB2PModeTextField.Text");
            this.DB2PModeTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("DB2PModeTextField.TextAlign")));
            this.DB2PModeTextField.Visible = ((bool)(resources.GetObject("DB2PModeTextField.Visible")));
            this.DB2PModeTextField.WordWrap = ((bool)(resources.GetObject("DB2PModeTextField.WordWrap")));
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
            // DB2ParamModeLabel
            // 
            this.DB2ParamModeLabel.AccessibleDescription = resources.GetString("DB2ParamModeLabel.AccessibleDescription");
            this.DB2ParamModeLabel.AccessibleName = resources.GetString("DB2ParamModeLabel.AccessibleName");
            this.DB2ParamModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2ParamModeLabel.Anchor")));
            this.DB2ParamModeLabel.AutoSize = ((bool)(resources.GetObject("DB2ParamModeLabel.AutoSize")));
            this.DB2ParamModeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2ParamModeLabel.Dock")));
            this.DB2ParamModeLabel.Enabled = ((bool)(resources.GetObject("DB2ParamModeLabel.Enabled")));
            this.DB2ParamModeLabel.Font = ((System.Drawing.Font)(resources.GetObject("DB2ParamModeLabel.Font")));
            this.DB2ParamModeLabel.Image = ((System.Drawing.Image)(resources.GetObject("DB2ParamModeLabel.Image")));
            this.DB2ParamModeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2ParamModeLabel.ImageAlign")));
            this.DB2ParamModeLabel.ImageIndex = ((int)(resources.GetObject("DB2ParamModeLabel.ImageIndex")));
            this.DB2ParamModeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2ParamModeLabel.ImeMode")));
            this.DB2ParamModeLabel.Location = ((System.Drawing.Point)(resources.GetObject("DB2ParamModeLabel.Location")));
            this.DB2ParamModeLabel.Name = "DB2ParamModeLabel";
            this.DB2ParamModeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2ParamModeLabel.RightToLeft")));
            this.DB2ParamModeLabel.Size = ((System.Drawing.Size)(resources.GetObject("DB2ParamModeLabel.Size")));
            this.DB2ParamModeLabel.TabIndex = ((int)(resources.GetObject("DB2ParamModeLabel.TabIndex")));
            this.DB2ParamModeLabel.Text = resources.GetString("DB2ParamModeLabel.Text");
            this.DB2ParamModeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2ParamModeLabel.TextAlign")));
            this.DB2ParamModeLabel.Visible = ((bool)(resources.GetObject("DB2ParamModeLabel.Visible")));
            // 
            // DB2NameTextField
            // 
            this.DB2NameTextField.AccessibleDescription = resources.GetString("DB2NameTextField.AccessibleDescription");
            this.DB2NameTextField.AccessibleName = resources.GetString("DB2NameTextField.AccessibleName");
            this.DB2NameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2NameTextField.Anchor")));
            this.DB2NameTextField.AutoSize = ((bool)(resources.GetObject("DB2NameTextField.AutoSize")));
            this.DB2NameTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DB2NameTextField.BackgroundImage")));
            this.DB2NameTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2NameTextField.Dock")));
            this.DB2NameTextField.Enabled = ((bool)(resources.GetObject("DB2NameTextField.Enabled")));
            this.DB2NameTextField.Font = ((System.Drawing.Font)(resources.GetObject("DB2NameTextField.Font")));
            this.DB2NameTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2NameTextField.ImeMode")));
            this.DB2NameTextField.Location = ((System.Drawing.Point)(resources.GetObject("DB2NameTextField.Location")));
            this.DB2NameTextField.MaxLength = ((int)(resources.GetObject("DB2NameTextField.MaxLength")));
            this.DB2NameTextField.Multiline = ((bool)(resources.GetObject("DB2NameTextField.Multiline")));
            this.DB2NameTextField.Name = "DB2NameTextField";
            this.DB2NameTextField.PasswordChar = ((char)(resources.GetObject("DB2NameTextField.PasswordChar")));
            this.DB2NameTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2NameTextField.RightToLeft")));
            this.DB2NameTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("DB2NameTextField.ScrollBars")));
            this.DB2NameTextField.Size = ((System.Drawing.Size)(resources.GetObject("DB2NameTextField.Size")));
            this.DB2NameTextField.TabIndex = ((int)(resources.GetObject("DB2NameTextField.TabIndex")));
            this.DB2NameTextField.Text = resources.GetString("DB2NameTextField.Text");
            this.DB2NameTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("DB2NameTextField.TextAlign")));
            this.DB2NameTextField.Visible = ((bool)(resources.GetObject("DB2NameTextField.Visible")));
            this.DB2NameTextField.WordWrap = ((bool)(resources.GetObject("DB2NameTextField.WordWrap")));
            this.DB2NameTextField.LostFocus += new System.EventHandler(this.DB2NameTextField_LostFocus);
            this.DB2NameTextField.TextChanged += new System.EventHandler(this.DB2NameTextField_TextChanged);
            // 
            // DB2NameLabel
            // 
            this.DB2NameLabel.AccessibleDescription = resources.GetString("DB2NameLabel.AccessibleDescription");
            this.DB2NameLabel.AccessibleName = resources.GetString("DB2NameLabel.AccessibleName");
            this.DB2NameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2NameLabel.Anchor")));
            this.DB2NameLabel.AutoSize = ((bool)(resources.GetObject("DB2NameLabel.AutoSize")));
            this.DB2NameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2NameLabel.Dock")));
            this.DB2NameLabel.Enabled = ((bool)(resources.GetObject("DB2NameLabel.Enabled")));
            this.DB2NameLabel.Font = ((System.Drawing.Font)(resources.GetObject("DB2NameLabel.Font")));
            this.DB2NameLabel.Image = ((System.Drawing.Image)(resources.GetObject("DB2NameLabel.Image")));
            this.DB2NameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2NameLabel.ImageAlign")));
            this.DB2NameLabel.ImageIndex = ((int)(resources.GetObject("DB2NameLabel.ImageIndex")));
            this.DB2NameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2NameLabel.ImeMode")));
            this.DB2NameLabel.Location = ((System.Drawing.Point)(resources.GetObject("DB2NameLabel.Location")));
            this.DB2NameLabel.Name = "DB2NameLabel";
            this.DB2NameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2NameLabel.RightToLeft")));
            this.DB2NameLabel.Size = ((System.Drawing.Size)(resources.GetObject("DB2NameLabel.Size")));
            this.DB2NameLabel.TabIndex = ((int)(resources.GetObject("DB2NameLabel.TabIndex")));
            this.DB2NameLabel.Text = resources.GetString("DB2NameLabel.Text");
            this.DB2NameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2NameLabel.TextAlign")));
            this.DB2NameLabel.Visible = ((bool)(resources.GetObject("DB2NameLabel.Visible")));
            // 
            // DB2DataTypeWidget
            // 
            this.DB2DataTypeWidget.AccessibleDescription = resources.GetString("DB2DataTypeWidget.AccessibleDescription");
            this.DB2DataTypeWidget.AccessibleName = resources.GetString("DB2DataTypeWidget.AccessibleName");
            this.DB2DataTypeWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2DataTypeWidget.Anchor")));
            this.DB2DataTypeWidget.AS400 = false;
            this.DB2DataTypeWidget.AutoScroll = ((bool)(resources.GetObject("DB2DataTypeWidget.AutoScroll")));
            this.DB2DataTypeWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("DB2DataTypeWidget.AutoScrollMargin")));
            this.DB2DataTypeWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("DB2DataTypeWidget.AutoScrollMinSize")));
            this.DB2DataTypeWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DB2DataTypeWidget.BackgroundImage")));
            this.DB2DataTypeWidget.DecimalPrecisionMaximumValue = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.DB2DataTypeWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2DataTypeWidget.Dock")));
            this.DB2DataTypeWidget.Enabled = ((bool)(resources.GetObject("DB2DataTypeWidget.Enabled")));
            this.DB2DataTypeWidget.Font = ((System.Drawing.Font)(resources.GetObject("DB2DataTypeWidget.Font")));
            this.DB2DataTypeWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2DataTypeWidget.ImeMode")));
            this.DB2DataTypeWidget.Location = ((System.Drawing.Point)(resources.GetObject("DB2DataTypeWidget.Location")));
            this.DB2DataTypeWidget.Name = "DB2DataTypeWidget";
            this.DB2DataTypeWidget.OS390 = false;
            this.DB2DataTypeWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2DataTypeWidget.RightToLeft")));
            this.DB2DataTypeWidget.Size = ((System.Drawing.Size)(resources.GetObject("DB2DataTypeWidget.Size")));
            this.DB2DataTypeWidget.TabIndex = ((int)(resources.GetObject("DB2DataTypeWidget.TabIndex")));
            this.DB2DataTypeWidget.Type = "";
            this.DB2DataTypeWidget.Visible = ((bool)(resources.GetObject("DB2DataTypeWidget.Visible")));
            this.DB2DataTypeWidget.OnSQLTypeChanged += new System.EventHandler(this.DB2DataTypeWidget_OnSQLTypeChanged);
            this.DB2DataTypeWidget.OnDataTypeChange += new IBMDB2DataTypeWidget.NotifyOfDtypeChangedDelegate(this.DB2DataTypeWidget_OnDataTypeChange);
            this.DB2DataTypeWidget.OnDataTypeAttributesChanged += new IBMDB2DataTypeWidget.NotifyOfDtypeAttrChangedDelegate(this.DB2DataTypeWidget_OnDataTypeAttributesChanged);
            // 
            // CLRParamDetailDescLbl
            // 
            this.CLRParamDetailDescLbl.AccessibleDescription = resources.GetString("CLRParamDetailDescLbl.AccessibleDescription");
            this.CLRParamDetailDescLbl.AccessibleName = resources.GetString("CLRParamDetailDescLbl.AccessibleName");
            this.CLRParamDetailDescLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRParamDetailDescLbl.Anchor")));
            this.CLRParamDetailDescLbl.AutoSize = ((bool)(resources.GetObject("CLRParamDetailDescLbl.AutoSize")));
            this.CLRParamDetailDescLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRParamDetailDescLbl.Dock")));
            this.CLRParamDetailDescLbl.Enabled = ((bool)(resources.GetObject("CLRParamDetailDescLbl.Enabled")));
            this.CLRParamDetailDescLbl.Font = ((System.Drawing.Font)(resources.GetObject("CLRParamDetailDescLbl.Font")));
            this.CLRParamDetailDescLbl.Image = ((System.Drawing.Image)(resources.GetObject("CLRParamDetailDescLbl.Image")));
            this.CLRParamDetailDescLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamDetailDescLbl.ImageAlign")));
            this.CLRParamDetailDescLbl.ImageIndex = ((int)(resources.GetObject("CLRParamDetailDescLbl.ImageIndex")));
            this.CLRParamDetailDescLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRParamDetailDescLbl.ImeMode")));
            this.CLRParamDetailDescLbl.Location = ((System.Drawing.Point)(resources.GetObject("CLRParamDetailDescLbl.Location")));
            this.CLRParamDetailDescLbl.Name = "CLRParamDetailDescLbl";
            this.CLRParamDetailDescLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRParamDetailDescLbl.RightToLeft")));
            this.CLRParamDetailDescLbl.Size = ((System.Drawing.Size)(resources.GetObject("CLRParamDetailDescLbl.Size")));
            this.CLRParamDetailDescLbl.TabIndex = ((int)(resources.GetObject("CLRParamDetailDescLbl.TabIndex")));
            this.CLRParamDetailDescLbl.Text = resources.GetString("CLRParamDetailDescLbl.Text");
            this.CLRParamDetailDescLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRParamDetailDescLbl.TextAlign")));
            this.CLRParamDetailDescLbl.Visible = ((bool)(resources.GetObject("CLRParamDetailDescLbl.Visible")));
            // 
            // DB2PDetailDescLBL
            // 
            this.DB2PDetailDescLBL.AccessibleDescription = resources.GetString("DB2PDetailDescLBL.AccessibleDescription");
            this.DB2PDetailDescLBL.AccessibleName = resources.GetString("DB2PDetailDescLBL.AccessibleName");
            this.DB2PDetailDescLBL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2PDetailDescLBL.Anchor")));
            this.DB2PDetailDescLBL.AutoSize = ((bool)(resources.GetObject("DB2PDetailDescLBL.AutoSize")));
            this.DB2PDetailDescLBL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2PDetailDescLBL.Dock")));
            this.DB2PDetailDescLBL.Enabled = ((bool)(resources.GetObject("DB2PDetailDescLBL.Enabled")));
            this.DB2PDetailDescLBL.Font = ((System.Drawing.Font)(resources.GetObject("DB2PDetailDescLBL.Font")));
            this.DB2PDetailDescLBL.Image = ((System.Drawing.Image)(resources.GetObject("DB2PDetailDescLBL.Image")));
            this.DB2PDetailDescLBL.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2PDetailDescLBL.ImageAlign")));
            this.DB2PDetailDescLBL.ImageIndex = ((int)(resources.GetObject("DB2PDetailDescLBL.ImageIndex")));
            this.DB2PDetailDescLBL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2PDetailDescLBL.ImeMode")));
            this.DB2PDetailDescLBL.Location = ((System.Drawing.Point)(resources.GetObject("DB2PDetailDescLBL.Location")));
            this.DB2PDetailDescLBL.Name = "DB2PDetailDescLBL";
            this.DB2PDetailDescLBL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2PDetailDescLBL.RightToLeft")));
            this.DB2PDetailDescLBL.Size = ((System.Drawing.Size)(resources.GetObject("DB2PDetailDescLBL.Size")));
            this.DB2PDetailDescLBL.TabIndex = ((int)(resources.GetObject("DB2PDetailDescLBL.TabIndex")));
            this.DB2PDetailDescLBL.Text = resources.GetString("DB2PDetailDescLBL.Text");
            this.DB2PDetailDescLBL.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2PDetailDescLBL.TextAlign")));
            this.DB2PDetailDescLBL.Visible = ((bool)(resources.GetObject("DB2PDetailDescLBL.Visible")));
            // 
            // $this
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.DB2PDetailDescLBL);
            this.Controls.Add(this.CLRParamDetailDescLbl);
            this.Controls.Add(this.CLRNameTextField);
            this.Controls.Add(this.CLRModeTextField);
            this.Controls.Add(this.CLRParamMode);
            this.Controls.Add(this.CLRTypeTextField);
            this.Controls.Add(this.CLRParamType);
            this.Controls.Add(this.CLRParamNameLabel);
            this.Controls.Add(this.DB2PModeTextField);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.DB2ParamModeLabel);
            this.Controls.Add(this.DB2NameTextField);
            this.Controls.Add(this.DB2NameLabel);
            this.Controls.Add(this.DB2DataTypeWidget);
            this.Controls.Add(this.DB2ParamGroupBox);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "CLRDBTypeWidget";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
		#endregion

     
        /// <summary>
        /// Reports both true and false, so a listener can clear a changed mark as well as set one.
        /// </summary>
        private void checkForChange()
        {
            IBMVSParamObject   param = (IBMVSParamObject)this.Object;
            bool   changed = param.IsDB2ParamDifferentThanCLRParam();
            if (this.OnDB2ParamChanged != null)
            {
                this.OnDB2ParamChanged((object)this,changed);
            }
        }

 

        #region DataType widget callbacks

        /// <summary>
        /// The typed name is stored on the parameter before the wizard is asked, so the parameter
        /// keeps the typed text even when another name is shown.
        /// </summary>
        private void DB2NameTextField_TextChanged(object sender, System.EventArgs e)
        {
            if (m_ignoreEvent) return;

            IBMVSParamObject param = (IBMVSParamObject)this.Object;
            param.DB2ParamName = DB2NameTextField.Text;

            if (this.OnDB2ParamNameTextChanged != null)
            {
                // Ask wizard for a different param name if need be to avoid duplicat name
                string str = this.OnDB2ParamNameTextChanged(this, DB2NameTextField.Text);

                // Just change the parm name field , no param name object change
                setTheControlText(DB2NameTextField, str);
            }

            checkForChange();


        }
        /// <summary>
        /// Writes only when the text differs or str is null; the flag is raised around the write so
        /// this control's TextChanged handler does not run again for it.
        /// </summary>
        private void setTheControlText(Control ctl, string str)
        {
            if ((str == null) || (str.Equals(ctl.Text) == false))
            {
                this.m_ignoreEvent = true;
                ctl.Text = str;
                this.m_ignoreEvent = false;
            }
        }

        /// <summary>
        /// Lists the type names from AllPossibleDB2DataTypes in the SortedList's index order, then
        /// sets the widget's current type and its attributes with events suppressed, so loading is
        /// not reported as a user change.
        /// </summary>
        public void PopulateTheDataTypeComboBoxAccordingly(IBMVSParamObject param)
        {
            DB2DataTypeWidget.ParamSQLTypeComboBox.Items.Clear();
            SortedList types = param.AllPossibleDB2DataTypes;

            m_ignoreEvent = true;

            for (int i = 0; i < types.Count; i++)
            {
                IBMDB2DataType db = (IBMDB2DataType)types.GetByIndex(i);
                DB2DataTypeWidget.ParamSQLTypeComboBox.Items.Add(db.Type);
            }

            DB2DataTypeWidget.IBMDB2DataTypeObject.m_db2Type = param.GetParamDB2DataType();
            DB2DataTypeWidget.SetTheParamTypeAttrs(false);
            this.m_ignoreEvent = false;
        }

        /// <summary>
        /// The event args must be IBMVSNetEventArgs carrying an IBMDB2TypeWrapper; the new type is
        /// stored on the parameter before listeners hear of it, so they and checkForChange see the
        /// updated value.
        /// </summary>
        private void DB2DataTypeWidget_OnSQLTypeChanged(object sender, EventArgs ee)
        {
            if (this.m_ignoreEvent) return;



            IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
            IBMDB2TypeWrapper newType = (IBMDB2TypeWrapper)e.EventDataObject;
            IBMDB2DataType db2Type = (IBMDB2DataType)newType.m_db2Type;

            IBMVSParamObject param = (IBMVSParamObject)this.Object;
            param.SetParamDB2DataType(db2Type);

            if (this.OnDB2DataTypeChanged != null)
            {
                this.OnDB2DataTypeChanged((object)this, db2Type);
            }

         

            checkForChange();

        }


        #endregion

        

        #region Accessor methods

        /// <summary>
        /// All six fields are loaded with the flag raised, so no name callback, type callback or
        /// change event fires while loading.
        /// </summary>
        public void FillInTheFields(string platformID)
        {
            m_platFormID = platformID;
            IBMVSParamObject param = (IBMVSParamObject)this.Object;

            // Fill up the DB2 param type
            m_ignoreEvent = true;

            DB2DataTypeWidget.IBMDB2DataTypeDBTypeObject = param.GetParamDB2DataType();
            DB2NameTextField.Text = param.DB2ParamName;
            DB2PModeTextField.Text = param.DB2ParamMode;

            CLRNameTextField.Text = param.VSParameter.Name;
            CLRModeTextField.Text = param.CLRParamMode;
            CLRTypeTextField.Text = param.CLRDataTypeName;

            m_ignoreEvent = false;

            // Runs once the fields are filled, so it sees this parameter's DB2 name and only
            // supplies the .NET name when that name is blank.
            AdjustTheParamName(platformID,true);

        }

        /// <summary>
        /// Here events are not suppressed: if a blank name is refilled, TextChanged runs, so the
        /// wizard's name callback and the change check see the restored name.
        /// </summary>
        private void DB2NameTextField_LostFocus(object sender, EventArgs e)
        {
            AdjustTheParamName(this.m_platFormID,false);
        }

        /// <summary>
        /// Calls Equals on platFormID, so a null ID throws NullReferenceException. MaxLength is set
        /// on every call, but a blank or whitespace-only name is replaced by the .NET parameter
        /// name cut to the platform limit; with a limit of 10, a 14-character name keeps its first
        /// 10 characters. ignoreEvent chooses whether that write reaches TextChanged.
        /// </summary>
        public void AdjustTheParamName(string platFormID,bool ignoreEvent)
        {
            if (platFormID.Equals("AS400"))
            {
                DB2NameTextField.MaxLength = VSSPManager.MAX_AS400_NAME_LENGTH;
            }
            else          
                DB2NameTextField.MaxLength = VSSPManager.MAX_NAME_LENGTH;
            


            IBMVSParamObject param = (IBMVSParamObject)this.Object;

            if ((DB2NameTextField.Text == null) || (DB2NameTextField.Text.Trim().Length == 0))
            {
                int maxLength = VSSPManager.MAX_NAME_LENGTH;
                if (platFormID.Equals("AS400"))
                    maxLength = VSSPManager.MAX_AS400_NAME_LENGTH;
              
                param.DB2ParamName = param.VSParameter.Name;
                if (param.DB2ParamName.Length > maxLength)
                    param.DB2ParamName = param.DB2ParamName.Substring(0, maxLength);

                if (ignoreEvent)
                {
                    this.m_ignoreEvent = true;
                    DB2NameTextField.Text = param.DB2ParamName;
                    this.m_ignoreEvent = false;
                }
                else
                    DB2NameTextField.Text = param.DB2ParamName;
            }
        }

        /// <summary>
        /// Returns Clone() of the entry keyed by newDataType, or null when that name is not a key
        /// in AllPossibleDB2DataTypes.
        /// </summary>
        private IBMDB2DataType DB2DataTypeWidget_OnDataTypeChange(object sender, string newDataType)
        {
            IBMVSParamObject param = (IBMVSParamObject)this.Object;

            if (param.AllPossibleDB2DataTypes.Contains(newDataType))
            {
                IBMDB2DataType result = ((IBMDB2DataType)(param.AllPossibleDB2DataTypes[newDataType])).Clone();
                return result;
            }
            else
            {
                return null;
            }
        }

        #endregion

      
        /// <summary>
        /// Runs the change check after an attribute change and hands dtype back to the widget as it
        /// came in.
        /// </summary>
        private IBMDB2DataType DB2DataTypeWidget_OnDataTypeAttributesChanged(object sender, IBMDB2DataType dtype)
        {
            checkForChange();

            return dtype;
        }
    }
}
