/*
 * Binds a set of Windows Forms fields to a ClrProcedureDefinition held in Payload, so that user
 * edits flow into the model and RefreshFromModel pushes the model back into the fields. Each edit
 * handler writes the new value to the model, lets any registered filter rewrite the shown text,
 * and then reports through the validity listeners whether the model MatchesDefinition. All
 * handlers share the isUpdating flag, which is raised whenever the control writes to a field
 * itself, so the change events that result return early instead of writing back or recursing.
 * Payload must be set before the user can edit, because most handlers cast it and use it without a
 * null check. Changing the server platform in the schema box resets the name length limits and
 * reloads both names from the model.
 */
using System.Windows.Forms;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Db2Wizard.clrsp.nongui;
using IBM.Data.Tools.GUI.Designers.SP;

// CLRSPIdentificationControl
namespace IBM.Data.Tools.Db2ClrSpWizard.Gui
{
	/// <summary>
	/// This control is a user control that provides all the options for an end-user
	/// to specify a CLR Stored Procedure name
	/// </summary>
	public class ClrSpIdentificationControl : UserControl
	{
		/// <summary>
		/// GroupBox for control
		/// </summary>
		private GroupBox spIDGroupBox;
		/// <summary>
		/// Required Disposable Call
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Filter that is called when the CLRSP Name text field
		/// is changed
		/// </summary>
		private TextFilterDelegate procNameFilter;
		/// <summary>
		/// Filter that is called when the Specific Name for the CLRSP
		/// is changed
		/// </summary>
		private TextFilterDelegate specNameFilter;
		/// <summary>
		/// Filter that is called when the schema name is changed
		/// </summary>
		private TextFilterDelegate schemaNameFilter;
		/// <summary>
		/// Filter that is called when the comment is changed
		/// </summary>
		private TextFilterDelegate commentFilter;
		/// <summary>
		/// Listeners told after each model update whether the definition in Payload matches; they
		/// are called while isUpdating is true.
		/// </summary>
		private ValidityChangedDelegate validityChanged;
		/// <summary>
		/// Optional veto on SQL access changes: when set, the model's access level is changed only
		/// if the last subscriber returns true.
		/// </summary>
		private DataAccessChangingDelegate dataAccessChanging;
		/// <summary>
		/// Forwarded from the schema box before the control applies its own platform-specific
		/// limits.
		/// </summary>
		private PlatformChangedDelegate platformChanged;
		/// <summary>
		/// Re-entrancy guard shared by every handler; it is true while the control writes fields
		/// itself or notifies validity listeners, so the change events that result are ignored.
		/// </summary>
		private bool isUpdating;
		public DB2SchemaConnComboBox schemaConnComboBox;
		public TextBox modNameTextBox;
		private Label spModLabel;
		public TextBox classNameTextBox;
		private Label spClassLabel;
		public TextBox commentTextBox;
		private Label spCommentLabel;
		private Label spSchemaNameLabel;
		public TextBox specNameTextBox;
		private Label spSpecNameLabel;
		public TextBox procNameTextBox;
		private Label spProcNameLabel;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private Label clrSPDetailLabel;
		private Label numResultSetsLabel;
		private Label sqlUsageLabel;
		private NumericUpDown numResultSetsNumericUpDown;
		private ComboBox sqlUsageComboBox;
		private Label db2SPDetailLabel;

        /// <summary>
        /// Store the context for the GUI.  This is used to get
        /// things like the connection string
        /// </summary>
        private object payload;

		/// <summary>
		/// Handlers are combined as a multicast delegate; with several subscribers, only the last
		/// one's returned text is used.
		/// </summary>
		public void AddProcNameFilter(TextFilterDelegate handler)
		{
			procNameFilter += handler;
		}

		public void RemoveProcNameFilter(TextFilterDelegate handler)
		{
			procNameFilter -= handler;
		}

		public void AddSpecNameFilter(TextFilterDelegate handler)
		{
			specNameFilter += handler;
		}

		public void RemoveSpecNameFilter(TextFilterDelegate handler)
		{
			specNameFilter -= handler;
		}

		public void AddSchemaNameFilter(TextFilterDelegate handler)
		{
			schemaNameFilter += handler;
		}

		public void RemoveSchemaNameFilter(TextFilterDelegate handler)
		{
			schemaNameFilter -= handler;
		}

		public void AddCommentFilter(TextFilterDelegate handler)
		{
			commentFilter += handler;
		}

		public void RemoveCommentFilter(TextFilterDelegate handler)
		{
			commentFilter -= handler;
		}

		public void AddValidityChanged(ValidityChangedDelegate handler)
		{
			validityChanged += handler;
		}

		public void RemoveValidityChanged(ValidityChangedDelegate handler)
		{
			validityChanged -= handler;
		}

		public void AddDataAccessChanging(DataAccessChangingDelegate handler)
		{
			dataAccessChanging += handler;
		}

		public void RemoveDataAccessChanging(DataAccessChangingDelegate handler)
		{
			dataAccessChanging -= handler;
		}

		public void AddPlatformChanged(PlatformChangedDelegate handler)
		{
			platformChanged += handler;
		}

		public void RemovePlatformChanged(PlatformChangedDelegate handler)
		{
			platformChanged -= handler;
		}

		public ClrSpIdentificationControl()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Must follow InitializeComponent, because it sets text on controls that the designer
            // method creates.
            InitializeComponentText();
		}

        /// <summary>
        /// Context for the GUI
        /// </summary>
        public object Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        /// <summary>
        /// Current connection info
        /// </summary>
        public string SchemaConnXml
        {
            // The getter returns the schema box's current connection XML, while the setter
            // repopulates the schema list from the given XML rather than storing it.
            get { return schemaConnComboBox.CurrentConnXML; }
            set { schemaConnComboBox.PopulateTheSchemaComboBox(value); }
        }
        
        /// <summary>
		/// Initialize the component with its text values.
		/// this is used to facilitate debugging of resource files
		/// </summary>
		private void InitializeComponentText()
		{
			// Runs from the constructor before any Payload or listener is attached; the localized
			// strings loaded here replace the designer resource text.
			isUpdating = false;
			//
			// loaded from the cnls class
			//
			db2SPDetailLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_DB2_SP_DETAIL");
			clrSPDetailLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_DB2_PRIC_DETAIL");
			spModLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_MOD_NM");
			spClassLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_CLS_NM");
			spProcNameLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZ_PROC_NAME");
			spSpecNameLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZ_SPECIFIC_NAME");
			spSchemaNameLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZ_SCHEMA_NAME");
			spCommentLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZ_COMMENT");
			numResultSetsLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_NUM_RESULT_SETS");
			sqlUsageLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_SQL_USAGE");

			//
			// SQL usage
			//
			sqlUsageComboBox.Items.Add(NoSqlDataOption);
			sqlUsageComboBox.Items.Add(ModifiesSqlDataOption);
			sqlUsageComboBox.Items.Add(ReadsSqlDataOption);
			sqlUsageComboBox.Items.Add(ContainsSqlOption);
			// If this value matches an added item, the selection raises SelectedIndexChanged; with
			// no Payload and no listeners yet, OnSqlUsageChanged finds only null delegates and a
			// null model and changes nothing.
			sqlUsageComboBox.SelectedItem = ClrProcedureDefinition.ModifiesSqlDataLabel;

			//
			// accessibility text
			//

			schemaConnComboBox.SchemaBoxComboBox.AccessibleDescription = spSchemaNameLabel.Text;
			// Accessibility names are copied from the label text, so they must be set after the
			// labels are loaded above.
			schemaConnComboBox.SchemaBoxComboBox.AccessibleName = spSchemaNameLabel.Text;
			
			((System.Windows.Forms.Control)schemaConnComboBox).AccessibleDescription = spSchemaNameLabel.Text;
			((System.Windows.Forms.Control)schemaConnComboBox).AccessibleName = spSchemaNameLabel.Text;

			modNameTextBox.AccessibleDescription = spModLabel.Text;
			modNameTextBox.AccessibleName = spModLabel.Text;

			classNameTextBox.AccessibleDescription = spClassLabel.Text;
			classNameTextBox.AccessibleName = spClassLabel.Text;
			
			procNameTextBox.AccessibleDescription = spProcNameLabel.Text;
			procNameTextBox.AccessibleName = spProcNameLabel.Text;

			specNameTextBox.AccessibleDescription = spSpecNameLabel.Text;
			specNameTextBox.AccessibleName = spSpecNameLabel.Text;

			commentTextBox.AccessibleDescription = spCommentLabel.Text;
			commentTextBox.AccessibleName = spCommentLabel.Text;

			numResultSetsNumericUpDown.AccessibleDescription = numResultSetsLabel.Text;
			numResultSetsNumericUpDown.AccessibleName = numResultSetsLabel.Text; 

			// needed for some older screenreaders
			numResultSetsNumericUpDown.AccessibleRole = System.Windows.Forms.AccessibleRole.SpinButton;

			sqlUsageComboBox.AccessibleDescription = sqlUsageLabel.Text;
			sqlUsageComboBox.AccessibleName = sqlUsageLabel.Text;
		}// InitializeComponentText()

		///<summary>
		/// Event Handler for SelectedIndexChanged of the SQL usage.
		///</summary>
		private void OnSqlUsageChanged(object sender, System.EventArgs args)
		{
			// Maps the shown text back to an access level by comparing it with the same localized
			// strings that filled the list. Text matching none of the first three, such as an
			// empty selection, falls through to ContainsSql, and if two strings were equal the
			// first comparison would win.
			string valueOfComboBox = sqlUsageComboBox.Text;
			ClrProcedureDefinition.SqlAccess2 localCategory;

			if (valueOfComboBox.Equals(NoSqlDataOption))
				localCategory = ClrProcedureDefinition.SqlAccess2.None;
			else if (valueOfComboBox.Equals(ModifiesSqlDataOption))
				localCategory = ClrProcedureDefinition.SqlAccess2.ModifiesSqlData;
			else if (valueOfComboBox.Equals(ReadsSqlDataOption))
				localCategory = ClrProcedureDefinition.SqlAccess2.ReadsSqlData;
			else
				localCategory = ClrProcedureDefinition.SqlAccess2.ContainsSql;

			ClrProcedureDefinition caller = (ClrProcedureDefinition) Payload;
			// A subscriber can veto the change: when it returns false, the model keeps its old
			// access level even though the list shows the new choice. Without a subscriber, the
			// value is stored directly, provided a model exists.
			if (dataAccessChanging != null)
			{
				if (dataAccessChanging(this, localCategory))
					caller.SqlAccess = localCategory;
			}
			else if (caller != null)
			{
				caller.SqlAccess = localCategory;
			}
			// Validity is reported even when the change was vetoed.
			UpdateModelFromGUI();
		}//(object, System.EventArgs) 

		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                
            }
            base.Dispose(disposing);
        }
                                                                        
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClrSpIdentificationControl));
			this.spIDGroupBox = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.schemaConnComboBox = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
			this.modNameTextBox = new System.Windows.Forms.TextBox();
			this.spModLabel = new System.Windows.Forms.Label();
			this.classNameTextBox = new System.Windows.Forms.TextBox();
			this.spClassLabel = new System.Windows.Forms.Label();
			this.commentTextBox = new System.Windows.Forms.TextBox();
			this.spCommentLabel = new System.Windows.Forms.Label();
			this.spSchemaNameLabel = new System.Windows.Forms.Label();
			this.specNameTextBox = new System.Windows.Forms.TextBox();
			this.spSpecNameLabel = new System.Windows.Forms.Label();
			this.procNameTextBox = new System.Windows.Forms.TextBox();
			this.spProcNameLabel = new System.Windows.Forms.Label();
			this.db2SPDetailLabel = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.clrSPDetailLabel = new System.Windows.Forms.Label();
			this.numResultSetsLabel = new System.Windows.Forms.Label();
			this.numResultSetsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.sqlUsageLabel = new System.Windows.Forms.Label();
			this.sqlUsageComboBox = new System.Windows.Forms.ComboBox();
			this.spIDGroupBox.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numResultSetsNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// spIDGroupBox
			// 
			this.spIDGroupBox.AccessibleDescription = resources.GetString("SpIDGroupBox.AccessibleDescription");
			this.spIDGroupBox.AccessibleName = resources.GetString("SpIDGroupBox.AccessibleName");
			this.spIDGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDGroupBox.Anchor")));
			this.spIDGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDGroupBox.BackgroundImage")));
			this.spIDGroupBox.Controls.Add(this.groupBox1);
			this.spIDGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDGroupBox.Dock")));
			this.spIDGroupBox.Enabled = ((bool)(resources.GetObject("SpIDGroupBox.Enabled")));
			this.spIDGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("SpIDGroupBox.Font")));
			this.spIDGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDGroupBox.ImeMode")));
			this.spIDGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("SpIDGroupBox.Location")));
			this.spIDGroupBox.Name = "SpIDGroupBox";
			this.spIDGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDGroupBox.RightToLeft")));
			this.spIDGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("SpIDGroupBox.Size")));
			this.spIDGroupBox.TabIndex = ((int)(resources.GetObject("SpIDGroupBox.TabIndex")));
			this.spIDGroupBox.TabStop = false;
			this.spIDGroupBox.Text = resources.GetString("SpIDGroupBox.Text");
			this.spIDGroupBox.Visible = ((bool)(resources.GetObject("SpIDGroupBox.Visible")));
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
			// schemaConnComboBox
			// 
			((System.Windows.Forms.Control)this.schemaConnComboBox).AccessibleDescription = resources.GetString("SPIDSchemaConnComboBox1.AccessibleDescription");
			((System.Windows.Forms.Control)this.schemaConnComboBox).AccessibleName = resources.GetString("SPIDSchemaConnComboBox1.AccessibleName");
			((System.Windows.Forms.Control)this.schemaConnComboBox).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SPIDSchemaConnComboBox1.Anchor")));
			((System.Windows.Forms.ScrollableControl)this.schemaConnComboBox).AutoScroll = ((bool)(resources.GetObject("SPIDSchemaConnComboBox1.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)this.schemaConnComboBox).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SPIDSchemaConnComboBox1.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)this.schemaConnComboBox).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SPIDSchemaConnComboBox1.AutoScrollMinSize")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SPIDSchemaConnComboBox1.BackgroundImage")));
			this.schemaConnComboBox.CurrentConnXML = null;
			this.schemaConnComboBox.DB2SchemaName = "";
			((System.Windows.Forms.Control)this.schemaConnComboBox).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SPIDSchemaConnComboBox1.Dock")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).Enabled = ((bool)(resources.GetObject("SPIDSchemaConnComboBox1.Enabled")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).Font = ((System.Drawing.Font)(resources.GetObject("SPIDSchemaConnComboBox1.Font")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SPIDSchemaConnComboBox1.ImeMode")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).Location = ((System.Drawing.Point)(resources.GetObject("SPIDSchemaConnComboBox1.Location")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).Name = "SPIDSchemaConnComboBox1";
			((System.Windows.Forms.Control)this.schemaConnComboBox).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SPIDSchemaConnComboBox1.RightToLeft")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).Size = ((System.Drawing.Size)(resources.GetObject("SPIDSchemaConnComboBox1.Size")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).TabIndex = ((int)(resources.GetObject("SPIDSchemaConnComboBox1.TabIndex")));
			((System.Windows.Forms.Control)this.schemaConnComboBox).Visible = ((bool)(resources.GetObject("SPIDSchemaConnComboBox1.Visible")));
			this.schemaConnComboBox.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.OnSchemaChanged);
			this.schemaConnComboBox.OnOSPlatformChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2PlatformIDDelegate(this.OnPlatformChanged);
			// 
			// modNameTextBox
			// 
			this.modNameTextBox.AccessibleDescription = resources.GetString("SpIdModTextField.AccessibleDescription");
			this.modNameTextBox.AccessibleName = resources.GetString("SpIdModTextField.AccessibleName");
			this.modNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIdModTextField.Anchor")));
			this.modNameTextBox.AutoSize = ((bool)(resources.GetObject("SpIdModTextField.AutoSize")));
			this.modNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIdModTextField.BackgroundImage")));
			this.modNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIdModTextField.Dock")));
			this.modNameTextBox.Enabled = ((bool)(resources.GetObject("SpIdModTextField.Enabled")));
			this.modNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("SpIdModTextField.Font")));
			this.modNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIdModTextField.ImeMode")));
			this.modNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("SpIdModTextField.Location")));
			this.modNameTextBox.MaxLength = ((int)(resources.GetObject("SpIdModTextField.MaxLength")));
			this.modNameTextBox.Multiline = ((bool)(resources.GetObject("SpIdModTextField.Multiline")));
			this.modNameTextBox.Name = "SpIdModTextField";
			this.modNameTextBox.PasswordChar = ((char)(resources.GetObject("SpIdModTextField.PasswordChar")));
			this.modNameTextBox.ReadOnly = true;
			this.modNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIdModTextField.RightToLeft")));
			this.modNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIdModTextField.ScrollBars")));
			this.modNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("SpIdModTextField.Size")));
			this.modNameTextBox.TabIndex = ((int)(resources.GetObject("SpIdModTextField.TabIndex")));
			this.modNameTextBox.Text = resources.GetString("SpIdModTextField.Text");
			this.modNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIdModTextField.TextAlign")));
			this.modNameTextBox.Visible = ((bool)(resources.GetObject("SpIdModTextField.Visible")));
			this.modNameTextBox.WordWrap = ((bool)(resources.GetObject("SpIdModTextField.WordWrap")));
			// 
			// spModLabel
			// 
			this.spModLabel.AccessibleDescription = resources.GetString("SpIDModNameLabel.AccessibleDescription");
			this.spModLabel.AccessibleName = resources.GetString("SpIDModNameLabel.AccessibleName");
			this.spModLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDModNameLabel.Anchor")));
			this.spModLabel.AutoSize = ((bool)(resources.GetObject("SpIDModNameLabel.AutoSize")));
			this.spModLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDModNameLabel.Dock")));
			this.spModLabel.Enabled = ((bool)(resources.GetObject("SpIDModNameLabel.Enabled")));
			this.spModLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDModNameLabel.Font")));
			this.spModLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDModNameLabel.Image")));
			this.spModLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDModNameLabel.ImageAlign")));
			this.spModLabel.ImageIndex = ((int)(resources.GetObject("SpIDModNameLabel.ImageIndex")));
			this.spModLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDModNameLabel.ImeMode")));
			this.spModLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDModNameLabel.Location")));
			this.spModLabel.Name = "SpIDModNameLabel";
			this.spModLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDModNameLabel.RightToLeft")));
			this.spModLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDModNameLabel.Size")));
			this.spModLabel.TabIndex = ((int)(resources.GetObject("SpIDModNameLabel.TabIndex")));
			this.spModLabel.Text = resources.GetString("SpIDModNameLabel.Text");
			this.spModLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDModNameLabel.TextAlign")));
			this.spModLabel.Visible = ((bool)(resources.GetObject("SpIDModNameLabel.Visible")));
			// 
			// classNameTextBox
			// 
			this.classNameTextBox.AccessibleDescription = resources.GetString("SpIDClassNameTextField.AccessibleDescription");
			this.classNameTextBox.AccessibleName = resources.GetString("SpIDClassNameTextField.AccessibleName");
			this.classNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDClassNameTextField.Anchor")));
			this.classNameTextBox.AutoSize = ((bool)(resources.GetObject("SpIDClassNameTextField.AutoSize")));
			this.classNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDClassNameTextField.BackgroundImage")));
			this.classNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDClassNameTextField.Dock")));
			this.classNameTextBox.Enabled = ((bool)(resources.GetObject("SpIDClassNameTextField.Enabled")));
			this.classNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("SpIDClassNameTextField.Font")));
			this.classNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDClassNameTextField.ImeMode")));
			this.classNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("SpIDClassNameTextField.Location")));
			this.classNameTextBox.MaxLength = ((int)(resources.GetObject("SpIDClassNameTextField.MaxLength")));
			this.classNameTextBox.Multiline = ((bool)(resources.GetObject("SpIDClassNameTextField.Multiline")));
			this.classNameTextBox.Name = "SpIDClassNameTextField";
			this.classNameTextBox.PasswordChar = ((char)(resources.GetObject("SpIDClassNameTextField.PasswordChar")));
			this.classNameTextBox.ReadOnly = true;
			this.classNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDClassNameTextField.RightToLeft")));
			this.classNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDClassNameTextField.ScrollBars")));
			this.classNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("SpIDClassNameTextField.Size")));
			this.classNameTextBox.TabIndex = ((int)(resources.GetObject("SpIDClassNameTextField.TabIndex")));
			this.classNameTextBox.Text = resources.GetString("SpIDClassNameTextField.Text");
			this.classNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDClassNameTextField.TextAlign")));
			this.classNameTextBox.Visible = ((bool)(resources.GetObject("SpIDClassNameTextField.Visible")));
			this.classNameTextBox.WordWrap = ((bool)(resources.GetObject("SpIDClassNameTextField.WordWrap")));
			// 
			// spClassLabel
			// 
			this.spClassLabel.AccessibleDescription = resources.GetString("SpIDClassNameLabel.AccessibleDescription");
			this.spClassLabel.AccessibleName = resources.GetString("SpIDClassNameLabel.AccessibleName");
			this.spClassLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDClassNameLabel.Anchor")));
			this.spClassLabel.AutoSize = ((bool)(resources.GetObject("SpIDClassNameLabel.AutoSize")));
			this.spClassLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDClassNameLabel.Dock")));
			this.spClassLabel.Enabled = ((bool)(resources.GetObject("SpIDClassNameLabel.Enabled")));
			this.spClassLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDClassNameLabel.Font")));
			this.spClassLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDClassNameLabel.Image")));
			this.spClassLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDClassNameLabel.ImageAlign")));
			this.spClassLabel.ImageIndex = ((int)(resources.GetObject("SpIDClassNameLabel.ImageIndex")));
			this.spClassLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDClassNameLabel.ImeMode")));
			this.spClassLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDClassNameLabel.Location")));
			this.spClassLabel.Name = "SpIDClassNameLabel";
			this.spClassLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDClassNameLabel.RightToLeft")));
			this.spClassLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDClassNameLabel.Size")));
			this.spClassLabel.TabIndex = ((int)(resources.GetObject("SpIDClassNameLabel.TabIndex")));
			this.spClassLabel.Text = resources.GetString("SpIDClassNameLabel.Text");
			this.spClassLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDClassNameLabel.TextAlign")));
			this.spClassLabel.Visible = ((bool)(resources.GetObject("SpIDClassNameLabel.Visible")));
			this.spClassLabel.Click += new System.EventHandler(this.OnClassLabelClick);
			// 
			// commentTextBox
			// 
			this.commentTextBox.AccessibleDescription = resources.GetString("SpIDCommentTextField.AccessibleDescription");
			this.commentTextBox.AccessibleName = resources.GetString("SpIDCommentTextField.AccessibleName");
			this.commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDCommentTextField.Anchor")));
			this.commentTextBox.AutoSize = ((bool)(resources.GetObject("SpIDCommentTextField.AutoSize")));
			this.commentTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDCommentTextField.BackgroundImage")));
			this.commentTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDCommentTextField.Dock")));
			this.commentTextBox.Enabled = ((bool)(resources.GetObject("SpIDCommentTextField.Enabled")));
			this.commentTextBox.Font = ((System.Drawing.Font)(resources.GetObject("SpIDCommentTextField.Font")));
			this.commentTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDCommentTextField.ImeMode")));
			this.commentTextBox.Location = ((System.Drawing.Point)(resources.GetObject("SpIDCommentTextField.Location")));
			this.commentTextBox.MaxLength = ((int)(resources.GetObject("SpIDCommentTextField.MaxLength")));
			this.commentTextBox.Multiline = ((bool)(resources.GetObject("SpIDCommentTextField.Multiline")));
			this.commentTextBox.Name = "SpIDCommentTextField";
			this.commentTextBox.PasswordChar = ((char)(resources.GetObject("SpIDCommentTextField.PasswordChar")));
			this.commentTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDCommentTextField.RightToLeft")));
			this.commentTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDCommentTextField.ScrollBars")));
			this.commentTextBox.Size = ((System.Drawing.Size)(resources.GetObject("SpIDCommentTextField.Size")));
			this.commentTextBox.TabIndex = ((int)(resources.GetObject("SpIDCommentTextField.TabIndex")));
			this.commentTextBox.Text = resources.GetString("SpIDCommentTextField.Text");
			this.commentTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDCommentTextField.TextAlign")));
			this.commentTextBox.Visible = ((bool)(resources.GetObject("SpIDCommentTextField.Visible")));
			this.commentTextBox.WordWrap = ((bool)(resources.GetObject("SpIDCommentTextField.WordWrap")));
			this.commentTextBox.TextChanged += new System.EventHandler(this.OnCommentTextChanged);
			// 
			// spCommentLabel
			// 
			this.spCommentLabel.AccessibleDescription = resources.GetString("SpIDCommentLabel.AccessibleDescription");
			this.spCommentLabel.AccessibleName = resources.GetString("SpIDCommentLabel.AccessibleName");
			this.spCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDCommentLabel.Anchor")));
			this.spCommentLabel.AutoSize = ((bool)(resources.GetObject("SpIDCommentLabel.AutoSize")));
			this.spCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDCommentLabel.Dock")));
			this.spCommentLabel.Enabled = ((bool)(resources.GetObject("SpIDCommentLabel.Enabled")));
			this.spCommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDCommentLabel.Font")));
			this.spCommentLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDCommentLabel.Image")));
			this.spCommentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDCommentLabel.ImageAlign")));
			this.spCommentLabel.ImageIndex = ((int)(resources.GetObject("SpIDCommentLabel.ImageIndex")));
			this.spCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDCommentLabel.ImeMode")));
			this.spCommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDCommentLabel.Location")));
			this.spCommentLabel.Name = "SpIDCommentLabel";
			this.spCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDCommentLabel.RightToLeft")));
			this.spCommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDCommentLabel.Size")));
			this.spCommentLabel.TabIndex = ((int)(resources.GetObject("SpIDCommentLabel.TabIndex")));
			this.spCommentLabel.Text = resources.GetString("SpIDCommentLabel.Text");
			this.spCommentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDCommentLabel.TextAlign")));
			this.spCommentLabel.Visible = ((bool)(resources.GetObject("SpIDCommentLabel.Visible")));
			// 
			// spSchemaNameLabel
			// 
			this.spSchemaNameLabel.AccessibleDescription = resources.GetString("SpIDSchemaNameLabel.AccessibleDescription");
			this.spSchemaNameLabel.AccessibleName = resources.GetString("SpIDSchemaNameLabel.AccessibleName");
			this.spSchemaNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDSchemaNameLabel.Anchor")));
			this.spSchemaNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDSchemaNameLabel.AutoSize")));
			this.spSchemaNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDSchemaNameLabel.Dock")));
			this.spSchemaNameLabel.Enabled = ((bool)(resources.GetObject("SpIDSchemaNameLabel.Enabled")));
			this.spSchemaNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDSchemaNameLabel.Font")));
			this.spSchemaNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDSchemaNameLabel.Image")));
			this.spSchemaNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSchemaNameLabel.ImageAlign")));
			this.spSchemaNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDSchemaNameLabel.ImageIndex")));
			this.spSchemaNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDSchemaNameLabel.ImeMode")));
			this.spSchemaNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDSchemaNameLabel.Location")));
			this.spSchemaNameLabel.Name = "SpIDSchemaNameLabel";
			this.spSchemaNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDSchemaNameLabel.RightToLeft")));
			this.spSchemaNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDSchemaNameLabel.Size")));
			this.spSchemaNameLabel.TabIndex = ((int)(resources.GetObject("SpIDSchemaNameLabel.TabIndex")));
			this.spSchemaNameLabel.Text = resources.GetString("SpIDSchemaNameLabel.Text");
			this.spSchemaNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSchemaNameLabel.TextAlign")));
			this.spSchemaNameLabel.Visible = ((bool)(resources.GetObject("SpIDSchemaNameLabel.Visible")));
			// 
			// specNameTextBox
			// 
			this.specNameTextBox.AccessibleDescription = resources.GetString("SpIDSpecNameTextField.AccessibleDescription");
			this.specNameTextBox.AccessibleName = resources.GetString("SpIDSpecNameTextField.AccessibleName");
			this.specNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDSpecNameTextField.Anchor")));
			this.specNameTextBox.AutoSize = ((bool)(resources.GetObject("SpIDSpecNameTextField.AutoSize")));
			this.specNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDSpecNameTextField.BackgroundImage")));
			this.specNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDSpecNameTextField.Dock")));
			this.specNameTextBox.Enabled = ((bool)(resources.GetObject("SpIDSpecNameTextField.Enabled")));
			this.specNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("SpIDSpecNameTextField.Font")));
			this.specNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDSpecNameTextField.ImeMode")));
			this.specNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("SpIDSpecNameTextField.Location")));
			this.specNameTextBox.MaxLength = ((int)(resources.GetObject("SpIDSpecNameTextField.MaxLength")));
			this.specNameTextBox.Multiline = ((bool)(resources.GetObject("SpIDSpecNameTextField.Multiline")));
			this.specNameTextBox.Name = "SpIDSpecNameTextField";
			this.specNameTextBox.PasswordChar = ((char)(resources.GetObject("SpIDSpecNameTextField.PasswordChar")));
			this.specNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDSpecNameTextField.RightToLeft")));
			this.specNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDSpecNameTextField.ScrollBars")));
			this.specNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("SpIDSpecNameTextField.Size")));
			this.specNameTextBox.TabIndex = ((int)(resources.GetObject("SpIDSpecNameTextField.TabIndex")));
			this.specNameTextBox.Text = resources.GetString("SpIDSpecNameTextField.Text");
			this.specNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDSpecNameTextField.TextAlign")));
			this.specNameTextBox.Visible = ((bool)(resources.GetObject("SpIDSpecNameTextField.Visible")));
			this.specNameTextBox.WordWrap = ((bool)(resources.GetObject("SpIDSpecNameTextField.WordWrap")));
			this.specNameTextBox.LostFocus += new System.EventHandler(this.OnSpecNameLostFocus);
			this.specNameTextBox.TextChanged += new System.EventHandler(this.OnSpecNameTextChanged);
			// 
			// spSpecNameLabel
			// 
			this.spSpecNameLabel.AccessibleDescription = resources.GetString("SpIDSpecNameLabel.AccessibleDescription");
			this.spSpecNameLabel.AccessibleName = resources.GetString("SpIDSpecNameLabel.AccessibleName");
			this.spSpecNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDSpecNameLabel.Anchor")));
			this.spSpecNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDSpecNameLabel.AutoSize")));
			this.spSpecNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDSpecNameLabel.Dock")));
			this.spSpecNameLabel.Enabled = ((bool)(resources.GetObject("SpIDSpecNameLabel.Enabled")));
			this.spSpecNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDSpecNameLabel.Font")));
			this.spSpecNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDSpecNameLabel.Image")));
			this.spSpecNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSpecNameLabel.ImageAlign")));
			this.spSpecNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDSpecNameLabel.ImageIndex")));
			this.spSpecNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDSpecNameLabel.ImeMode")));
			this.spSpecNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDSpecNameLabel.Location")));
			this.spSpecNameLabel.Name = "SpIDSpecNameLabel";
			this.spSpecNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDSpecNameLabel.RightToLeft")));
			this.spSpecNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDSpecNameLabel.Size")));
			this.spSpecNameLabel.TabIndex = ((int)(resources.GetObject("SpIDSpecNameLabel.TabIndex")));
			this.spSpecNameLabel.Text = resources.GetString("SpIDSpecNameLabel.Text");
			this.spSpecNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDSpecNameLabel.TextAlign")));
			this.spSpecNameLabel.Visible = ((bool)(resources.GetObject("SpIDSpecNameLabel.Visible")));
			// 
			// procNameTextBox
			// 
			this.procNameTextBox.AccessibleDescription = resources.GetString("SpIDProcNameTextField.AccessibleDescription");
			this.procNameTextBox.AccessibleName = resources.GetString("SpIDProcNameTextField.AccessibleName");
			this.procNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDProcNameTextField.Anchor")));
			this.procNameTextBox.AutoSize = ((bool)(resources.GetObject("SpIDProcNameTextField.AutoSize")));
			this.procNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpIDProcNameTextField.BackgroundImage")));
			this.procNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDProcNameTextField.Dock")));
			this.procNameTextBox.Enabled = ((bool)(resources.GetObject("SpIDProcNameTextField.Enabled")));
			this.procNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("SpIDProcNameTextField.Font")));
			this.procNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDProcNameTextField.ImeMode")));
			this.procNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("SpIDProcNameTextField.Location")));
			this.procNameTextBox.MaxLength = ((int)(resources.GetObject("SpIDProcNameTextField.MaxLength")));
			this.procNameTextBox.Multiline = ((bool)(resources.GetObject("SpIDProcNameTextField.Multiline")));
			this.procNameTextBox.Name = "SpIDProcNameTextField";
			this.procNameTextBox.PasswordChar = ((char)(resources.GetObject("SpIDProcNameTextField.PasswordChar")));
			this.procNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDProcNameTextField.RightToLeft")));
			this.procNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("SpIDProcNameTextField.ScrollBars")));
			this.procNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("SpIDProcNameTextField.Size")));
			this.procNameTextBox.TabIndex = ((int)(resources.GetObject("SpIDProcNameTextField.TabIndex")));
			this.procNameTextBox.Text = resources.GetString("SpIDProcNameTextField.Text");
			this.procNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpIDProcNameTextField.TextAlign")));
			this.procNameTextBox.Visible = ((bool)(resources.GetObject("SpIDProcNameTextField.Visible")));
			this.procNameTextBox.WordWrap = ((bool)(resources.GetObject("SpIDProcNameTextField.WordWrap")));
			this.procNameTextBox.LostFocus += new System.EventHandler(this.OnProcNameLostFocus);
			this.procNameTextBox.TextChanged += new System.EventHandler(this.OnProcNameTextChanged);
			// 
			// spProcNameLabel
			// 
			this.spProcNameLabel.AccessibleDescription = resources.GetString("SpIDProcNameLabel.AccessibleDescription");
			this.spProcNameLabel.AccessibleName = resources.GetString("SpIDProcNameLabel.AccessibleName");
			this.spProcNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpIDProcNameLabel.Anchor")));
			this.spProcNameLabel.AutoSize = ((bool)(resources.GetObject("SpIDProcNameLabel.AutoSize")));
			this.spProcNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpIDProcNameLabel.Dock")));
			this.spProcNameLabel.Enabled = ((bool)(resources.GetObject("SpIDProcNameLabel.Enabled")));
			this.spProcNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("SpIDProcNameLabel.Font")));
			this.spProcNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("SpIDProcNameLabel.Image")));
			this.spProcNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDProcNameLabel.ImageAlign")));
			this.spProcNameLabel.ImageIndex = ((int)(resources.GetObject("SpIDProcNameLabel.ImageIndex")));
			this.spProcNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpIDProcNameLabel.ImeMode")));
			this.spProcNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("SpIDProcNameLabel.Location")));
			this.spProcNameLabel.Name = "SpIDProcNameLabel";
			this.spProcNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpIDProcNameLabel.RightToLeft")));
			this.spProcNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("SpIDProcNameLabel.Size")));
			this.spProcNameLabel.TabIndex = ((int)(resources.GetObject("SpIDProcNameLabel.TabIndex")));
			this.spProcNameLabel.Text = resources.GetString("SpIDProcNameLabel.Text");
			this.spProcNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpIDProcNameLabel.TextAlign")));
			this.spProcNameLabel.Visible = ((bool)(resources.GetObject("SpIDProcNameLabel.Visible")));
			// 
			// db2SPDetailLabel
			// 
			this.db2SPDetailLabel.AccessibleDescription = resources.GetString("DB2ProcDetailLBL.AccessibleDescription");
			this.db2SPDetailLabel.AccessibleName = resources.GetString("DB2ProcDetailLBL.AccessibleName");
			this.db2SPDetailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2ProcDetailLBL.Anchor")));
			this.db2SPDetailLabel.AutoSize = ((bool)(resources.GetObject("DB2ProcDetailLBL.AutoSize")));
			this.db2SPDetailLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2ProcDetailLBL.Dock")));
			this.db2SPDetailLabel.Enabled = ((bool)(resources.GetObject("DB2ProcDetailLBL.Enabled")));
			this.db2SPDetailLabel.Font = ((System.Drawing.Font)(resources.GetObject("DB2ProcDetailLBL.Font")));
			this.db2SPDetailLabel.Image = ((System.Drawing.Image)(resources.GetObject("DB2ProcDetailLBL.Image")));
			this.db2SPDetailLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2ProcDetailLBL.ImageAlign")));
			this.db2SPDetailLabel.ImageIndex = ((int)(resources.GetObject("DB2ProcDetailLBL.ImageIndex")));
			this.db2SPDetailLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2ProcDetailLBL.ImeMode")));
			this.db2SPDetailLabel.Location = ((System.Drawing.Point)(resources.GetObject("DB2ProcDetailLBL.Location")));
			this.db2SPDetailLabel.Name = "DB2ProcDetailLBL";
			this.db2SPDetailLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2ProcDetailLBL.RightToLeft")));
			this.db2SPDetailLabel.Size = ((System.Drawing.Size)(resources.GetObject("DB2ProcDetailLBL.Size")));
			this.db2SPDetailLabel.TabIndex = ((int)(resources.GetObject("DB2ProcDetailLBL.TabIndex")));
			this.db2SPDetailLabel.Text = resources.GetString("DB2ProcDetailLBL.Text");
			this.db2SPDetailLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DB2ProcDetailLBL.TextAlign")));
			this.db2SPDetailLabel.Visible = ((bool)(resources.GetObject("DB2ProcDetailLBL.Visible")));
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
			// clrSPDetailLabel
			// 
			this.clrSPDetailLabel.AccessibleDescription = resources.GetString("CLRProcDetailLBL.AccessibleDescription");
			this.clrSPDetailLabel.AccessibleName = resources.GetString("CLRProcDetailLBL.AccessibleName");
			this.clrSPDetailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CLRProcDetailLBL.Anchor")));
			this.clrSPDetailLabel.AutoSize = ((bool)(resources.GetObject("CLRProcDetailLBL.AutoSize")));
			this.clrSPDetailLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CLRProcDetailLBL.Dock")));
			this.clrSPDetailLabel.Enabled = ((bool)(resources.GetObject("CLRProcDetailLBL.Enabled")));
			this.clrSPDetailLabel.Font = ((System.Drawing.Font)(resources.GetObject("CLRProcDetailLBL.Font")));
			this.clrSPDetailLabel.Image = ((System.Drawing.Image)(resources.GetObject("CLRProcDetailLBL.Image")));
			this.clrSPDetailLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRProcDetailLBL.ImageAlign")));
			this.clrSPDetailLabel.ImageIndex = ((int)(resources.GetObject("CLRProcDetailLBL.ImageIndex")));
			this.clrSPDetailLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CLRProcDetailLBL.ImeMode")));
			this.clrSPDetailLabel.Location = ((System.Drawing.Point)(resources.GetObject("CLRProcDetailLBL.Location")));
			this.clrSPDetailLabel.Name = "CLRProcDetailLBL";
			this.clrSPDetailLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CLRProcDetailLBL.RightToLeft")));
			this.clrSPDetailLabel.Size = ((System.Drawing.Size)(resources.GetObject("CLRProcDetailLBL.Size")));
			this.clrSPDetailLabel.TabIndex = ((int)(resources.GetObject("CLRProcDetailLBL.TabIndex")));
			this.clrSPDetailLabel.Text = resources.GetString("CLRProcDetailLBL.Text");
			this.clrSPDetailLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CLRProcDetailLBL.TextAlign")));
			this.clrSPDetailLabel.Visible = ((bool)(resources.GetObject("CLRProcDetailLBL.Visible")));
			// 
			// numResultSetsLabel
			// 
			this.numResultSetsLabel.AccessibleDescription = resources.GetString("NumResultSetsLabel.AccessibleDescription");
			this.numResultSetsLabel.AccessibleName = resources.GetString("NumResultSetsLabel.AccessibleName");
			this.numResultSetsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumResultSetsLabel.Anchor")));
			this.numResultSetsLabel.AutoSize = ((bool)(resources.GetObject("NumResultSetsLabel.AutoSize")));
			this.numResultSetsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumResultSetsLabel.Dock")));
			this.numResultSetsLabel.Enabled = ((bool)(resources.GetObject("NumResultSetsLabel.Enabled")));
			this.numResultSetsLabel.Font = ((System.Drawing.Font)(resources.GetObject("NumResultSetsLabel.Font")));
			this.numResultSetsLabel.Image = ((System.Drawing.Image)(resources.GetObject("NumResultSetsLabel.Image")));
			this.numResultSetsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NumResultSetsLabel.ImageAlign")));
			this.numResultSetsLabel.ImageIndex = ((int)(resources.GetObject("NumResultSetsLabel.ImageIndex")));
			this.numResultSetsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumResultSetsLabel.ImeMode")));
			this.numResultSetsLabel.Location = ((System.Drawing.Point)(resources.GetObject("NumResultSetsLabel.Location")));
			this.numResultSetsLabel.Name = "NumResultSetsLabel";
			this.numResultSetsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumResultSetsLabel.RightToLeft")));
			this.numResultSetsLabel.Size = ((System.Drawing.Size)(resources.GetObject("NumResultSetsLabel.Size")));
			this.numResultSetsLabel.TabIndex = ((int)(resources.GetObject("NumResultSetsLabel.TabIndex")));
			this.numResultSetsLabel.Text = resources.GetString("NumResultSetsLabel.Text");
			this.numResultSetsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NumResultSetsLabel.TextAlign")));
			this.numResultSetsLabel.Visible = ((bool)(resources.GetObject("NumResultSetsLabel.Visible")));
			// 
			// numResultSetsNumericUpDown
			// 
			this.numResultSetsNumericUpDown.AccessibleDescription = resources.GetString("NumResultSetsNumericUpDown.AccessibleDescription");
			this.numResultSetsNumericUpDown.AccessibleName = resources.GetString("NumResultSetsNumericUpDown.AccessibleName");
			this.numResultSetsNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumResultSetsNumericUpDown.Anchor")));
			this.numResultSetsNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumResultSetsNumericUpDown.Dock")));
			this.numResultSetsNumericUpDown.Enabled = ((bool)(resources.GetObject("NumResultSetsNumericUpDown.Enabled")));
			this.numResultSetsNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("NumResultSetsNumericUpDown.Font")));
			this.numResultSetsNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumResultSetsNumericUpDown.ImeMode")));
			this.numResultSetsNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("NumResultSetsNumericUpDown.Location")));
			this.numResultSetsNumericUpDown.Name = "NumResultSetsNumericUpDown";
			this.numResultSetsNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumResultSetsNumericUpDown.RightToLeft")));
			this.numResultSetsNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("NumResultSetsNumericUpDown.Size")));
			this.numResultSetsNumericUpDown.TabIndex = ((int)(resources.GetObject("NumResultSetsNumericUpDown.TabIndex")));
			this.numResultSetsNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumResultSetsNumericUpDown.TextAlign")));
			this.numResultSetsNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("NumResultSetsNumericUpDown.ThousandsSeparator")));
			this.numResultSetsNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumResultSetsNumericUpDown.UpDownAlign")));
			this.numResultSetsNumericUpDown.Visible = ((bool)(resources.GetObject("NumResultSetsNumericUpDown.Visible")));
			this.numResultSetsNumericUpDown.TextChanged += new System.EventHandler(this.OnResultSetsTextChanged);
			this.numResultSetsNumericUpDown.ValueChanged += new System.EventHandler(this.OnResultSetsValueChanged);
			// 
			// sqlUsageLabel
			// 
			this.sqlUsageLabel.AccessibleDescription = resources.GetString("SQLUsageLabel.AccessibleDescription");
			this.sqlUsageLabel.AccessibleName = resources.GetString("SQLUsageLabel.AccessibleName");
			this.sqlUsageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLUsageLabel.Anchor")));
			this.sqlUsageLabel.AutoSize = ((bool)(resources.GetObject("SQLUsageLabel.AutoSize")));
			this.sqlUsageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLUsageLabel.Dock")));
			this.sqlUsageLabel.Enabled = ((bool)(resources.GetObject("SQLUsageLabel.Enabled")));
			this.sqlUsageLabel.Font = ((System.Drawing.Font)(resources.GetObject("SQLUsageLabel.Font")));
			this.sqlUsageLabel.Image = ((System.Drawing.Image)(resources.GetObject("SQLUsageLabel.Image")));
			this.sqlUsageLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SQLUsageLabel.ImageAlign")));
			this.sqlUsageLabel.ImageIndex = ((int)(resources.GetObject("SQLUsageLabel.ImageIndex")));
			this.sqlUsageLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLUsageLabel.ImeMode")));
			this.sqlUsageLabel.Location = ((System.Drawing.Point)(resources.GetObject("SQLUsageLabel.Location")));
			this.sqlUsageLabel.Name = "SQLUsageLabel";
			this.sqlUsageLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLUsageLabel.RightToLeft")));
			this.sqlUsageLabel.Size = ((System.Drawing.Size)(resources.GetObject("SQLUsageLabel.Size")));
			this.sqlUsageLabel.TabIndex = ((int)(resources.GetObject("SQLUsageLabel.TabIndex")));
			this.sqlUsageLabel.Text = resources.GetString("SQLUsageLabel.Text");
			this.sqlUsageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SQLUsageLabel.TextAlign")));
			this.sqlUsageLabel.Visible = ((bool)(resources.GetObject("SQLUsageLabel.Visible")));
			// 
			// sqlUsageComboBox
			// 
			this.sqlUsageComboBox.AccessibleDescription = resources.GetString("SQLUsageComboBox.AccessibleDescription");
			this.sqlUsageComboBox.AccessibleName = resources.GetString("SQLUsageComboBox.AccessibleName");
			this.sqlUsageComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLUsageComboBox.Anchor")));
			this.sqlUsageComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLUsageComboBox.BackgroundImage")));
			this.sqlUsageComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLUsageComboBox.Dock")));
			this.sqlUsageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sqlUsageComboBox.Enabled = ((bool)(resources.GetObject("SQLUsageComboBox.Enabled")));
			this.sqlUsageComboBox.Font = ((System.Drawing.Font)(resources.GetObject("SQLUsageComboBox.Font")));
			this.sqlUsageComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLUsageComboBox.ImeMode")));
			this.sqlUsageComboBox.IntegralHeight = ((bool)(resources.GetObject("SQLUsageComboBox.IntegralHeight")));
			this.sqlUsageComboBox.ItemHeight = ((int)(resources.GetObject("SQLUsageComboBox.ItemHeight")));
			this.sqlUsageComboBox.Location = ((System.Drawing.Point)(resources.GetObject("SQLUsageComboBox.Location")));
			this.sqlUsageComboBox.MaxDropDownItems = ((int)(resources.GetObject("SQLUsageComboBox.MaxDropDownItems")));
			this.sqlUsageComboBox.MaxLength = ((int)(resources.GetObject("SQLUsageComboBox.MaxLength")));
			this.sqlUsageComboBox.Name = "SQLUsageComboBox";
			this.sqlUsageComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLUsageComboBox.RightToLeft")));
			this.sqlUsageComboBox.Size = ((System.Drawing.Size)(resources.GetObject("SQLUsageComboBox.Size")));
			this.sqlUsageComboBox.TabIndex = ((int)(resources.GetObject("SQLUsageComboBox.TabIndex")));
			this.sqlUsageComboBox.Text = resources.GetString("SQLUsageComboBox.Text");
			this.sqlUsageComboBox.Visible = ((bool)(resources.GetObject("SQLUsageComboBox.Visible")));
			this.sqlUsageComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSqlUsageChanged);
			// 
			// SPIdentificationControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.sqlUsageComboBox);
			this.Controls.Add(this.sqlUsageLabel);
			this.Controls.Add(this.numResultSetsNumericUpDown);
			this.Controls.Add(this.numResultSetsLabel);
			this.Controls.Add(this.clrSPDetailLabel);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.db2SPDetailLabel);
			this.Controls.Add(this.schemaConnComboBox);
			this.Controls.Add(this.modNameTextBox);
			this.Controls.Add(this.spModLabel);
			this.Controls.Add(this.classNameTextBox);
			this.Controls.Add(this.spClassLabel);
			this.Controls.Add(this.commentTextBox);
			this.Controls.Add(this.spCommentLabel);
			this.Controls.Add(this.spSchemaNameLabel);
			this.Controls.Add(this.specNameTextBox);
			this.Controls.Add(this.spSpecNameLabel);
			this.Controls.Add(this.procNameTextBox);
			this.Controls.Add(this.spProcNameLabel);
			this.Controls.Add(this.spIDGroupBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CLRSPIdentificationControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.spIDGroupBox.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numResultSetsNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
																
		///<summary>
		/// set the value of control.
		///</summary>
		private void SetControlText(System.Windows.Forms.Control control, string text)
		{                             
			// Null is tested first because text.Equals would throw on a null reference. An
			// unchanged value is skipped so that no redundant TextChanged is raised, and
			// isUpdating makes the handler raised by the assignment return at once.
			if (text == null || text.Equals(control.Text) == false)
			{
				isUpdating = true;
				control.Text = text;
				isUpdating = false;
			}
		}

		///<summary>
		/// Event Handler for TextChanged.
		///</summary>
		private void OnProcNameTextChanged(object sender, System.EventArgs args)
		{
			if (isUpdating)
				return;

			ClrProcedureDefinition caller = (ClrProcedureDefinition)Payload;
			// The model receives the typed text before the filter runs; the filtered result is
			// written only to the text box.
			caller.Db2ProcName = procNameTextBox.Text;
			if (procNameFilter != null)
			{
				// Example: with a filter that returned upper case, typing "abc" stores "abc" in
				// Db2ProcName and then shows "ABC", and the second TextChanged is ignored because
				// SetControlText raises isUpdating.
				string currentValue = procNameFilter(this, procNameTextBox.Text);
				SetControlText(procNameTextBox, currentValue);
			}
			
			UpdateModelFromGUI();
		}

		///<summary>
		/// Event Handler for TextChanged.
		///</summary>
		private void OnSpecNameTextChanged(object sender, System.EventArgs args)
		{
			if (isUpdating)
				return;

			ClrProcedureDefinition caller = (ClrProcedureDefinition)Payload;
			// Same flow as the procedure name, applied to the specific name and its filter.
			caller.SpecificName = specNameTextBox.Text;
			if (specNameFilter != null)
			{
				string currentValue = specNameFilter(this, specNameTextBox.Text);
				SetControlText(specNameTextBox, currentValue);
			}
			
			UpdateModelFromGUI();
		}

		///<summary>
		/// Event Handler for TextChanged.
		///</summary>
		private void OnCommentTextChanged(object sender, System.EventArgs args)
		{
			if (isUpdating)
				return;

			ClrProcedureDefinition caller = (ClrProcedureDefinition)Payload;
			// Unlike the name handlers, this one ends without a validity notification.
			caller.Comments = commentTextBox.Text;
			if (commentFilter != null)
			{
				string currentValue = commentFilter(this, commentTextBox.Text);
				SetControlText(commentTextBox, currentValue);
			}
		}

		///<summary>
		/// Notify listeners whether the model matches the definition.
		///</summary>
		private void UpdateModelFromGUI()
		{
			// The flag stays raised while listeners run, so any field they change does not
			// re-enter these handlers. MatchesDefinition is called only when someone is listening.
			isUpdating = true;
			ClrProcedureDefinition caller = (ClrProcedureDefinition)Payload;
			if (validityChanged != null)
				validityChanged(this, caller.MatchesDefinition());
			isUpdating = false;
		}

		///<summary>
		/// set fields on the GUI.
		///</summary>
		public void RefreshFromModel()
		{
			// isUpdating is not raised here, so each assignment that changes a text fires its
			// TextChanged handler, which writes the same value back into the model, applies the
			// filter and reports validity. DataConnection must be a MethodSource or the cast
			// throws.
			ClrProcedureDefinition context = (ClrProcedureDefinition) this.Payload;
			MethodSource ctxCons = (MethodSource) ((ModelNode) context).DataConnection;
			// The platform is compared by the enum member's name, so PlatformName must hold
			// exactly that spelling; for example, "MVS" selects limits d and c, and any other name
			// gives b for both.
			if(context.PlatformName.Equals(DB2SchemaConnComboBox.OSPlatformID.I_SERIES.ToString())
				|| context.PlatformName.Equals(DB2SchemaConnComboBox.OSPlatformID.MVS.ToString()))
			{
				procNameTextBox.MaxLength = NameLengthLimits.d;
				specNameTextBox.MaxLength = NameLengthLimits.c;
			}
			else
			{
				procNameTextBox.MaxLength = NameLengthLimits.b;
				specNameTextBox.MaxLength = NameLengthLimits.b;
			}

			commentTextBox.Text = context.Comments;

			// The tag name holds the connection XML stored by OnSchemaChanged; a blank one leaves
			// the schema list as it is.
			if(context.GetTagName() != null && context.GetTagName().Trim().Length != 0)
			{
				schemaConnComboBox.PopulateTheSchemaComboBox(context.GetTagName());
			}

            //
			// set the values from the non-gui context onto the player
			//
			schemaConnComboBox.DB2SchemaName = context.SchemaName;
			procNameTextBox.Text = context.Db2ProcName;
			specNameTextBox.Text = context.SpecificName;
			// The read-only module and class fields are filled only here, from the model's data
			// connection.
			modNameTextBox.Text = (string) (ctxCons.a().a().a().Parent.Properties.Item("FullPath").Value);
			classNameTextBox.Text = ctxCons.a().b();
			// Choosing an item raises SelectedIndexChanged, so OnSqlUsageChanged runs and may
			// consult the veto listener; if no level matches, the selection stays as it was.
			if(context.SqlAccess == ClrProcedureDefinition.SqlAccess2.None)
				sqlUsageComboBox.SelectedItem = NoSqlDataOption;
			else if(context.SqlAccess == ClrProcedureDefinition.SqlAccess2.ModifiesSqlData)
				sqlUsageComboBox.SelectedItem = ModifiesSqlDataOption;
			else if(context.SqlAccess == ClrProcedureDefinition.SqlAccess2.ReadsSqlData)
				sqlUsageComboBox.SelectedItem = ReadsSqlDataOption;
			else if(context.SqlAccess == ClrProcedureDefinition.SqlAccess2.ContainsSql)
				sqlUsageComboBox.SelectedItem = ContainsSqlOption;

			// NumericUpDown throws ArgumentOutOfRangeException when the count lies outside its
			// Minimum and Maximum; a changed value also raises ValueChanged, which stores the
			// count back.
			numResultSetsNumericUpDown.Value = context.ResultSetCount;
		}

		///<summary>
		/// Event Handler for the schema change of the schema combo box.
		///</summary>
		private void OnSchemaChanged(object sender, string schemaName)
		{
			// Ignored while the control itself changes the schema name, for example when a filter
			// result is written below.
			if (isUpdating)
				return;

			ClrProcedureDefinition context = (ClrProcedureDefinition) Payload;
			if (context == null)
				return;

			// The schema name, the connection XML (kept as the tag name that RefreshFromModel
			// reads back) and the model connection are stored together so the three stay
			// consistent.
			context.SchemaName = schemaName;
			context.SetTagName(schemaConnComboBox.CurrentConnXML);
			context.DataConnection = schemaConnComboBox.CurrentModelConn;

			if (schemaNameFilter != null)
			{
				string currentValue = schemaNameFilter(this, schemaName);
				// The filtered name is written back only when it is null or differs from what the
				// box shows.
				if (currentValue == null || !currentValue.Equals(schemaConnComboBox.DB2SchemaName))
				{
					isUpdating = true;
					schemaConnComboBox.DB2SchemaName = currentValue;
					isUpdating = false;
				}
			}
			
			UpdateModelFromGUI();
		}

		///<summary>
		/// Event Handler for PlatformChangedEvent.
		///</summary>
		private void OnPlatformChanged(object sender, DB2SchemaConnComboBox.OSPlatformID platform, DbPlatformVersion version)
		{
			// This handler is not guarded by isUpdating; listeners are told first, and only then
			// are the limits set and the model's platform updated.
			ClrProcedureDefinition context = (ClrProcedureDefinition) Payload;
			if (context == null)
				return;

			if (platformChanged != null)
				platformChanged(this, platform, version);

			// Same limits as RefreshFromModel, chosen here from the enum value rather than from
			// its name.
			if (platform.Equals(DB2SchemaConnComboBox.OSPlatformID.I_SERIES)
				|| platform.Equals(DB2SchemaConnComboBox.OSPlatformID.MVS))
			{
				procNameTextBox.MaxLength = NameLengthLimits.d;
				specNameTextBox.MaxLength = NameLengthLimits.c;
			}
			else
			{
				procNameTextBox.MaxLength = NameLengthLimits.b;
				specNameTextBox.MaxLength = NameLengthLimits.b;
			}
			// SetPlatform runs before the names are read back, so the boxes then show whatever
			// names the model holds after the platform change.
			context.SetPlatform(platform.ToString(), version);
			
			// With isUpdating raised, the TextChanged handlers skip these writes, so nothing is
			// written back to the model and no validity is reported.
			isUpdating = true;
			specNameTextBox.Text = context.SpecificName;
			procNameTextBox.Text = context.Db2ProcName;
			isUpdating = false;
		}

		///<summary>
		/// Event Handler for LostFocus.
		///</summary>
		private void OnSpecNameLostFocus(object sender, System.EventArgs args)
		{
			ClrProcedureDefinition caller = (ClrProcedureDefinition) Payload;
			// An empty or whitespace-only name falls back to the model's ProcedureName; for
			// example, "   " becomes ProcedureName before being passed through NameUtilities.c.
			// These assignments are not guarded, so each one also runs OnSpecNameTextChanged and
			// its filter.
			if (specNameTextBox.Text == null || specNameTextBox.Text.Trim().Length == 0)
			{
				specNameTextBox.Text = caller.ProcedureName;
			}

			specNameTextBox.Text = NameUtilities.c(specNameTextBox.Text);
			// Stored again after the handler-driven writes, so the model ends with the box's final
			// text even if a filter changed it.
			caller.SpecificName = specNameTextBox.Text;
			UpdateModelFromGUI();
		}

		///<summary>
		/// Event Handler for LostFocus.
		///</summary>
		private void OnProcNameLostFocus(object sender, System.EventArgs args)
		{
			ClrProcedureDefinition caller = (ClrProcedureDefinition) Payload;
			// Same fallback and write-back as the specific name, applied to Db2ProcName.
			if (procNameTextBox.Text == null || procNameTextBox.Text.Trim().Length == 0)
			{
				procNameTextBox.Text = caller.ProcedureName;
			}

            procNameTextBox.Text = NameUtilities.c(procNameTextBox.Text);
			caller.Db2ProcName = procNameTextBox.Text;
			UpdateModelFromGUI();
		}

		///<summary>
		/// Event Handler for Click on the class label.
		///</summary>
		private void OnClassLabelClick(object sender, System.EventArgs args)
		{
		}

		///<summary>
		/// Event Handler for ValueChanged.
		///</summary>
		private void OnResultSetsValueChanged(object sender, System.EventArgs args)
		{
			ClrProcedureDefinition caller = (ClrProcedureDefinition) Payload;
			// The spinner's decimal Value is stored as is, then validity is reported.
			caller.ResultSetCount = numResultSetsNumericUpDown.Value;
			UpdateModelFromGUI();
		}

		///<summary>
		/// Event Handler for TextChanged.
		///</summary>
		private void OnResultSetsTextChanged(object sender, System.EventArgs args)
		{
			ClrProcedureDefinition caller = (ClrProcedureDefinition) Payload;
			// Covers edits made through the text as well as the ValueChanged path; both store the
			// same Value and report validity.
			caller.ResultSetCount = numResultSetsNumericUpDown.Value;
			UpdateModelFromGUI();
		}

		#region global strings

		/// <summary>
		/// Loaded once when the type initializes; the list items, OnSqlUsageChanged and
		/// RefreshFromModel all compare against these exact strings, so they must be distinct.
		/// </summary>
		public static string NoSqlDataOption=IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_NO_SQL_DATA");
		public static string ModifiesSqlDataOption=IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_MODIFIEDS_SQL_DATA");
		public static string ReadsSqlDataOption=IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_READ_SQL_DATA");
		public static string ContainsSqlOption=IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_CONTAINS_SQL");

		#endregion

		/// <summary>
		/// Receives the result of the model's MatchesDefinition.
		/// </summary>
		public delegate void ValidityChangedDelegate(object sender, bool valid);
		public delegate void PlatformChangedDelegate(object sender, DB2SchemaConnComboBox.OSPlatformID platform, DbPlatformVersion version);
		/// <summary>
		/// Return true to accept the new access level; false keeps the model's current one.
		/// </summary>
		public delegate bool DataAccessChangingDelegate(object sender, ClrProcedureDefinition.SqlAccess2 access);
		/// <summary>
		/// Returns the text to show in place of the given text; returning the same text leaves the
		/// field untouched.
		/// </summary>
		public delegate string TextFilterDelegate(object sender, string text);

	}// CLRSPIdentificationControl
}// IBM.Data.Tools.Db2ClrSpWizard.Gui
