/*
 * A dialog for choosing how a table column gets its value: none, a default value, a formula, or
 * identity settings (initial value, increment and an optional cache). The constructor builds the
 * controls from resources, then overwrites their captions with localized strings and copies those
 * captions into the accessibility names. Each radio button's CheckedChanged handler enables only
 * the inputs that belong to its choice, and EnableIdentityWidgets switches the identity group as
 * one unit. OK runs validateTheValues and closes the form only when the text field for the chosen
 * option is not blank. The controls are public, so the chosen values can be read from outside the
 * form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
	public class TableValueOptions : System.Windows.Forms.Form
	{
		public System.Windows.Forms.RadioButton noneRadioButton;
		private System.Windows.Forms.Label advancedOptionsDialogDescLabel;
		public System.Windows.Forms.Button valueOptOKButton;
		public System.Windows.Forms.Button valueOptCancelButton;
		public System.Windows.Forms.Button valueOptHelpButton;
		public System.Windows.Forms.RadioButton defaultValueRadioButton;
		public System.Windows.Forms.RadioButton valueUsingFormulaRadioButton;
		public System.Windows.Forms.RadioButton identityColumnRadioButton;
		public System.Windows.Forms.TextBox defaultValueTextBox;
		public System.Windows.Forms.TextBox valueUsingFormulaTextBox;
		private System.Windows.Forms.Label initialValueLabel;
		private System.Windows.Forms.Label incrementLabel;
		public System.Windows.Forms.CheckBox cacheCheckBox;
		public System.Windows.Forms.NumericUpDown initialValueNumericUpDown;
		public System.Windows.Forms.NumericUpDown incrementNumericUpDown;
		/// <summary>
		/// Backing field for DlgResult. It starts false and is separate from Form.DialogResult.
		/// </summary>
		private bool m_dlgResult=false;
		public System.Windows.Forms.NumericUpDown cacheNumericUpDown;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TableValueOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because putUpLabels reads and writes controls
			// that do not exist until InitializeComponent has created them.
			internalInitialization();
		}

		private void internalInitialization()
		{
			putUpLabels();
		}

		private void putUpLabels()
		{
			//
			//	Load the string constants
			//
			_CNLS.SetControlsImeModeProperty(this);
			UserSettingsUtil.setFontForControl(this);
			HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.table.valueoptions");
			// Localized strings replace the designer resource texts loaded in InitializeComponent.
			this.Text = CNLS.loadString("VALUE_OPTIONS_TITLEBAR");
			CNLS.loadStringControlText("VALUE_OPTIONS_LABEL",advancedOptionsDialogDescLabel);

			CNLS.loadStringControlText("VALUE_OPTIONS_NONE",noneRadioButton);
			CNLS.loadStringControlText("VALUE_OPTIONS_DEFAULT_VALUE",defaultValueRadioButton);
			CNLS.loadStringControlText("VALUE_OPTIONS_VALUE_USING_FORMULA",valueUsingFormulaRadioButton);
			CNLS.loadStringControlText("VALUE_OPTIONS_IDENTITY_COLUMN",identityColumnRadioButton);
			CNLS.loadStringControlText("VALUE_INITIAL_VALUE",initialValueLabel);
			CNLS.loadStringControlText("VALUE_OPTIONS_INCREMENT",incrementLabel);
			CNLS.loadStringControlText("VALUE_OPTIONS_CACHE",cacheCheckBox);
			CNLS.loadStringControlText("BTN_OK_TEXT",valueOptOKButton);
			CNLS.loadStringControlText("BTN_CANCEL_TEXT",valueOptCancelButton);
			CNLS.loadStringControlText("BTN_HELP_TEXT",valueOptHelpButton);

			// Accessibility names are copied from Text only after the localized captions are
			// loaded. If the order were reversed, screen readers would announce the designer
			// texts.
			this.AccessibleDescription = advancedOptionsDialogDescLabel.Text;
			this.AccessibleName = advancedOptionsDialogDescLabel.Text;
			noneRadioButton.AccessibleDescription = noneRadioButton.Text;
			noneRadioButton.AccessibleName = noneRadioButton.Text;
			defaultValueRadioButton.AccessibleDescription = defaultValueRadioButton.Text;
			defaultValueRadioButton.AccessibleName = defaultValueRadioButton.Text;
			// Text boxes and spin boxes have no caption of their own, so they borrow the text of
			// the radio button, label or check box beside them.
			defaultValueTextBox.AccessibleDescription = defaultValueRadioButton.Text;
			defaultValueTextBox.AccessibleName = defaultValueRadioButton.Text;
			valueUsingFormulaRadioButton.AccessibleDescription = valueUsingFormulaRadioButton.Text;
			valueUsingFormulaRadioButton.AccessibleName = valueUsingFormulaRadioButton.Text;
			valueUsingFormulaTextBox.AccessibleDescription = valueUsingFormulaRadioButton.Text;
			valueUsingFormulaTextBox.AccessibleName = valueUsingFormulaRadioButton.Text;
			identityColumnRadioButton.AccessibleDescription = identityColumnRadioButton.Text;
			identityColumnRadioButton.AccessibleName = identityColumnRadioButton.Text;
			initialValueNumericUpDown.AccessibleDescription = initialValueLabel.Text ;
			initialValueNumericUpDown.AccessibleName = initialValueLabel.Text ;
			// Marks the numeric boxes as spin buttons for assistive tools, in place of their
			// default role.
			initialValueNumericUpDown.AccessibleRole=AccessibleRole.SpinButton;
			incrementNumericUpDown.AccessibleDescription = incrementLabel.Text ;
			incrementNumericUpDown.AccessibleName = incrementLabel.Text ;
			incrementNumericUpDown.AccessibleRole=AccessibleRole.SpinButton;
			cacheCheckBox.AccessibleDescription = cacheCheckBox.Text;
			cacheCheckBox.AccessibleName = cacheCheckBox.Text;
			cacheNumericUpDown.AccessibleDescription = cacheCheckBox.Text ;
			cacheNumericUpDown.AccessibleName = cacheCheckBox.Text ;
			valueOptOKButton.AccessibleDescription = valueOptOKButton.Text;
			valueOptOKButton.AccessibleName = valueOptOKButton.Text;
			valueOptCancelButton.AccessibleDescription = valueOptCancelButton.Text;
			valueOptCancelButton.AccessibleName = valueOptCancelButton.Text;
			valueOptHelpButton.AccessibleDescription = valueOptHelpButton.Text;
			valueOptHelpButton.AccessibleName = valueOptHelpButton.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void valueOptCancelButton_Click(object sender, System.EventArgs e)
		{
			// Only the DlgResult flag is cleared here. Form.DialogResult is left untouched.
			DlgResult = false;
			this.Hide();
		}
		/// <summary>
		/// Plain read/write wrapper over m_dlgResult. In this class, only
		/// valueOptCancelButton_Click writes it.
		/// </summary>
		public bool DlgResult
		{
			get
			{
				return m_dlgResult;
			} 
			set 
			{
				m_dlgResult = value;
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TableValueOptions));
			this.valueOptOKButton = new System.Windows.Forms.Button();
			this.valueOptCancelButton = new System.Windows.Forms.Button();
			this.valueOptHelpButton = new System.Windows.Forms.Button();
			this.noneRadioButton = new System.Windows.Forms.RadioButton();
			this.defaultValueRadioButton = new System.Windows.Forms.RadioButton();
			this.valueUsingFormulaRadioButton = new System.Windows.Forms.RadioButton();
			this.identityColumnRadioButton = new System.Windows.Forms.RadioButton();
			this.defaultValueTextBox = new System.Windows.Forms.TextBox();
			this.valueUsingFormulaTextBox = new System.Windows.Forms.TextBox();
			this.initialValueLabel = new System.Windows.Forms.Label();
			this.incrementLabel = new System.Windows.Forms.Label();
			this.cacheCheckBox = new System.Windows.Forms.CheckBox();
			this.initialValueNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.incrementNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.advancedOptionsDialogDescLabel = new System.Windows.Forms.Label();
			this.cacheNumericUpDown = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.initialValueNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.incrementNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cacheNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// valueOptOKButton
			// 
			this.valueOptOKButton.AccessibleDescription = resources.GetString("valueOptOKButton.AccessibleDescription");
			this.valueOptOKButton.AccessibleName = resources.GetString("valueOptOKButton.AccessibleName");
			this.valueOptOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("valueOptOKButton.Anchor")));
			this.valueOptOKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("valueOptOKButton.BackgroundImage")));
			this.valueOptOKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("valueOptOKButton.Dock")));
			this.valueOptOKButton.Enabled = ((bool)(resources.GetObject("valueOptOKButton.Enabled")));
			this.valueOptOKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("valueOptOKButton.FlatStyle")));
			this.valueOptOKButton.Font = ((System.Drawing.Font)(resources.GetObject("valueOptOKButton.Font")));
			this.valueOptOKButton.Image = ((System.Drawing.Image)(resources.GetObject("valueOptOKButton.Image")));
			this.valueOptOKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptOKButton.ImageAlign")));
			this.valueOptOKButton.ImageIndex = ((int)(resources.GetObject("valueOptOKButton.ImageIndex")));
			this.valueOptOKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("valueOptOKButton.ImeMode")));
			this.valueOptOKButton.Location = ((System.Drawing.Point)(resources.GetObject("valueOptOKButton.Location")));
			this.valueOptOKButton.Name = "valueOptOKButton";
			this.valueOptOKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("valueOptOKButton.RightToLeft")));
			this.valueOptOKButton.Size = ((System.Drawing.Size)(resources.GetObject("valueOptOKButton.Size")));
			this.valueOptOKButton.TabIndex = ((int)(resources.GetObject("valueOptOKButton.TabIndex")));
			this.valueOptOKButton.Text = resources.GetString("valueOptOKButton.Text");
			this.valueOptOKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptOKButton.TextAlign")));
			this.valueOptOKButton.Visible = ((bool)(resources.GetObject("valueOptOKButton.Visible")));
			this.valueOptOKButton.Click += new System.EventHandler(this.valueOptOKButton_Click_1);
			// 
			// valueOptCancelButton
			// 
			this.valueOptCancelButton.AccessibleDescription = resources.GetString("valueOptCancelButton.AccessibleDescription");
			this.valueOptCancelButton.AccessibleName = resources.GetString("valueOptCancelButton.AccessibleName");
			this.valueOptCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("valueOptCancelButton.Anchor")));
			this.valueOptCancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("valueOptCancelButton.BackgroundImage")));
			this.valueOptCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.valueOptCancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("valueOptCancelButton.Dock")));
			this.valueOptCancelButton.Enabled = ((bool)(resources.GetObject("valueOptCancelButton.Enabled")));
			this.valueOptCancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("valueOptCancelButton.FlatStyle")));
			this.valueOptCancelButton.Font = ((System.Drawing.Font)(resources.GetObject("valueOptCancelButton.Font")));
			this.valueOptCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("valueOptCancelButton.Image")));
			this.valueOptCancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptCancelButton.ImageAlign")));
			this.valueOptCancelButton.ImageIndex = ((int)(resources.GetObject("valueOptCancelButton.ImageIndex")));
			this.valueOptCancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("valueOptCancelButton.ImeMode")));
			this.valueOptCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("valueOptCancelButton.Location")));
			this.valueOptCancelButton.Name = "valueOptCancelButton";
			this.valueOptCancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("valueOptCancelButton.RightToLeft")));
			this.valueOptCancelButton.Size = ((System.Drawing.Size)(resources.GetObject("valueOptCancelButton.Size")));
			this.valueOptCancelButton.TabIndex = ((int)(resources.GetObject("valueOptCancelButton.TabIndex")));
			this.valueOptCancelButton.Text = resources.GetString("valueOptCancelButton.Text");
			this.valueOptCancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptCancelButton.TextAlign")));
			this.valueOptCancelButton.Visible = ((bool)(resources.GetObject("valueOptCancelButton.Visible")));
			this.valueOptCancelButton.Click += new System.EventHandler(this.valueOptCancelButton_Click_1);
			// 
			// valueOptHelpButton
			// 
			this.valueOptHelpButton.AccessibleDescription = resources.GetString("valueOptHelpButton.AccessibleDescription");
			this.valueOptHelpButton.AccessibleName = resources.GetString("valueOptHelpButton.AccessibleName");
			this.valueOptHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("valueOptHelpButton.Anchor")));
			this.valueOptHelpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("valueOptHelpButton.BackgroundImage")));
			this.valueOptHelpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("valueOptHelpButton.Dock")));
			this.valueOptHelpButton.Enabled = ((bool)(resources.GetObject("valueOptHelpButton.Enabled")));
			this.valueOptHelpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("valueOptHelpButton.FlatStyle")));
			this.valueOptHelpButton.Font = ((System.Drawing.Font)(resources.GetObject("valueOptHelpButton.Font")));
			this.valueOptHelpButton.Image = ((System.Drawing.Image)(resources.GetObject("valueOptHelpButton.Image")));
			this.valueOptHelpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptHelpButton.ImageAlign")));
			this.valueOptHelpButton.ImageIndex = ((int)(resources.GetObject("valueOptHelpButton.ImageIndex")));
			this.valueOptHelpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("valueOptHelpButton.ImeMode")));
			this.valueOptHelpButton.Location = ((System.Drawing.Point)(resources.GetObject("valueOptHelpButton.Location")));
			this.valueOptHelpButton.Name = "valueOptHelpButton";
			this.valueOptHelpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("valueOptHelpButton.RightToLeft")));
			this.valueOptHelpButton.Size = ((System.Drawing.Size)(resources.GetObject("valueOptHelpButton.Size")));
			this.valueOptHelpButton.TabIndex = ((int)(resources.GetObject("valueOptHelpButton.TabIndex")));
			this.valueOptHelpButton.Text = resources.GetString("valueOptHelpButton.Text");
			this.valueOptHelpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptHelpButton.TextAlign")));
			this.valueOptHelpButton.Visible = ((bool)(resources.GetObject("valueOptHelpButton.Visible")));
			this.valueOptHelpButton.Click += new System.EventHandler(this.valueOptHelpButton_Click);
			// 
			// noneRadioButton
			// 
			this.noneRadioButton.AccessibleDescription = resources.GetString("noneRadioButton.AccessibleDescription");
			this.noneRadioButton.AccessibleName = resources.GetString("noneRadioButton.AccessibleName");
			this.noneRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("noneRadioButton.Anchor")));
			this.noneRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("noneRadioButton.Appearance")));
			this.noneRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("noneRadioButton.BackgroundImage")));
			this.noneRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("noneRadioButton.CheckAlign")));
			this.noneRadioButton.Checked = true;
			this.noneRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("noneRadioButton.Dock")));
			this.noneRadioButton.Enabled = ((bool)(resources.GetObject("noneRadioButton.Enabled")));
			this.noneRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("noneRadioButton.FlatStyle")));
			this.noneRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("noneRadioButton.Font")));
			this.noneRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("noneRadioButton.Image")));
			this.noneRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("noneRadioButton.ImageAlign")));
			this.noneRadioButton.ImageIndex = ((int)(resources.GetObject("noneRadioButton.ImageIndex")));
			this.noneRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("noneRadioButton.ImeMode")));
			this.noneRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("noneRadioButton.Location")));
			this.noneRadioButton.Name = "noneRadioButton";
			this.noneRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("noneRadioButton.RightToLeft")));
			this.noneRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("noneRadioButton.Size")));
			this.noneRadioButton.TabIndex = ((int)(resources.GetObject("noneRadioButton.TabIndex")));
			this.noneRadioButton.TabStop = true;
			this.noneRadioButton.Text = resources.GetString("noneRadioButton.Text");
			this.noneRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("noneRadioButton.TextAlign")));
			this.noneRadioButton.Visible = ((bool)(resources.GetObject("noneRadioButton.Visible")));
			this.noneRadioButton.CheckedChanged += new System.EventHandler(this.noneRadioButton_CheckedChanged);
			// 
			// defaultValueRadioButton
			// 
			this.defaultValueRadioButton.AccessibleDescription = resources.GetString("defaultValueRadioButton.AccessibleDescription");
			this.defaultValueRadioButton.AccessibleName = resources.GetString("defaultValueRadioButton.AccessibleName");
			this.defaultValueRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("defaultValueRadioButton.Anchor")));
			this.defaultValueRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("defaultValueRadioButton.Appearance")));
			this.defaultValueRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("defaultValueRadioButton.BackgroundImage")));
			this.defaultValueRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("defaultValueRadioButton.CheckAlign")));
			this.defaultValueRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("defaultValueRadioButton.Dock")));
			this.defaultValueRadioButton.Enabled = ((bool)(resources.GetObject("defaultValueRadioButton.Enabled")));
			this.defaultValueRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("defaultValueRadioButton.FlatStyle")));
			this.defaultValueRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("defaultValueRadioButton.Font")));
			this.defaultValueRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("defaultValueRadioButton.Image")));
			this.defaultValueRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("defaultValueRadioButton.ImageAlign")));
			this.defaultValueRadioButton.ImageIndex = ((int)(resources.GetObject("defaultValueRadioButton.ImageIndex")));
			this.defaultValueRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("defaultValueRadioButton.ImeMode")));
			this.defaultValueRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("defaultValueRadioButton.Location")));
			this.defaultValueRadioButton.Name = "defaultValueRadioButton";
			this.defaultValueRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("defaultValueRadioButton.RightToLeft")));
			this.defaultValueRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("defaultValueRadioButton.Size")));
			this.defaultValueRadioButton.TabIndex = ((int)(resources.GetObject("defaultValueRadioButton.TabIndex")));
			this.defaultValueRadioButton.Text = resources.GetString("defaultValueRadioButton.Text");
			this.defaultValueRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("defaultValueRadioButton.TextAlign")));
			this.defaultValueRadioButton.Visible = ((bool)(resources.GetObject("defaultValueRadioButton.Visible")));
			this.defaultValueRadioButton.CheckedChanged += new System.EventHandler(this.defaultValueRadioButton_CheckedChanged);
			// 
			// valueUsingFormulaRadioButton
			// 
			this.valueUsingFormulaRadioButton.AccessibleDescription = resources.GetString("valueUsingFormulaRadioButton.AccessibleDescription");
			this.valueUsingFormulaRadioButton.AccessibleName = resources.GetString("valueUsingFormulaRadioButton.AccessibleName");
			this.valueUsingFormulaRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("valueUsingFormulaRadioButton.Anchor")));
			this.valueUsingFormulaRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("valueUsingFormulaRadioButton.Appearance")));
			this.valueUsingFormulaRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("valueUsingFormulaRadioButton.BackgroundImage")));
			this.valueUsingFormulaRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueUsingFormulaRadioButton.CheckAlign")));
			this.valueUsingFormulaRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("valueUsingFormulaRadioButton.Dock")));
			this.valueUsingFormulaRadioButton.Enabled = ((bool)(resources.GetObject("valueUsingFormulaRadioButton.Enabled")));
			this.valueUsingFormulaRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("valueUsingFormulaRadioButton.FlatStyle")));
			this.valueUsingFormulaRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("valueUsingFormulaRadioButton.Font")));
			this.valueUsingFormulaRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("valueUsingFormulaRadioButton.Image")));
			this.valueUsingFormulaRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueUsingFormulaRadioButton.ImageAlign")));
			this.valueUsingFormulaRadioButton.ImageIndex = ((int)(resources.GetObject("valueUsingFormulaRadioButton.ImageIndex")));
			this.valueUsingFormulaRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("valueUsingFormulaRadioButton.ImeMode")));
			this.valueUsingFormulaRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("valueUsingFormulaRadioButton.Location")));
			this.valueUsingFormulaRadioButton.Name = "valueUsingFormulaRadioButton";
			this.valueUsingFormulaRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("valueUsingFormulaRadioButton.RightToLeft")));
			this.valueUsingFormulaRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("valueUsingFormulaRadioButton.Size")));
			this.valueUsingFormulaRadioButton.TabIndex = ((int)(resources.GetObject("valueUsingFormulaRadioButton.TabIndex")));
			this.valueUsingFormulaRadioButton.Text = resources.GetString("valueUsingFormulaRadioButton.Text");
			this.valueUsingFormulaRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueUsingFormulaRadioButton.TextAlign")));
			this.valueUsingFormulaRadioButton.Visible = ((bool)(resources.GetObject("valueUsingFormulaRadioButton.Visible")));
			this.valueUsingFormulaRadioButton.CheckedChanged += new System.EventHandler(this.valueUsingFormulaRadioButton_CheckedChanged);
			// 
			// identityColumnRadioButton
			// 
			this.identityColumnRadioButton.AccessibleDescription = resources.GetString("identityColumnRadioButton.AccessibleDescription");
			this.identityColumnRadioButton.AccessibleName = resources.GetString("identityColumnRadioButton.AccessibleName");
			this.identityColumnRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("identityColumnRadioButton.Anchor")));
			this.identityColumnRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("identityColumnRadioButton.Appearance")));
			this.identityColumnRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("identityColumnRadioButton.BackgroundImage")));
			this.identityColumnRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("identityColumnRadioButton.CheckAlign")));
			this.identityColumnRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("identityColumnRadioButton.Dock")));
			this.identityColumnRadioButton.Enabled = ((bool)(resources.GetObject("identityColumnRadioButton.Enabled")));
			this.identityColumnRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("identityColumnRadioButton.FlatStyle")));
			this.identityColumnRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("identityColumnRadioButton.Font")));
			this.identityColumnRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("identityColumnRadioButton.Image")));
			this.identityColumnRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("identityColumnRadioButton.ImageAlign")));
			this.identityColumnRadioButton.ImageIndex = ((int)(resources.GetObject("identityColumnRadioButton.ImageIndex")));
			this.identityColumnRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("identityColumnRadioButton.ImeMode")));
			this.identityColumnRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("identityColumnRadioButton.Location")));
			this.identityColumnRadioButton.Name = "identityColumnRadioButton";
			this.identityColumnRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("identityColumnRadioButton.RightToLeft")));
			this.identityColumnRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("identityColumnRadioButton.Size")));
			this.identityColumnRadioButton.TabIndex = ((int)(resources.GetObject("identityColumnRadioButton.TabIndex")));
			this.identityColumnRadioButton.TabStop = true;
			this.identityColumnRadioButton.Text = resources.GetString("identityColumnRadioButton.Text");
			this.identityColumnRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("identityColumnRadioButton.TextAlign")));
			this.identityColumnRadioButton.Visible = ((bool)(resources.GetObject("identityColumnRadioButton.Visible")));
			this.identityColumnRadioButton.CheckedChanged += new System.EventHandler(this.identityColumnRadioButton_CheckedChanged);
			// 
			// defaultValueTextBox
			// 
			this.defaultValueTextBox.AccessibleDescription = resources.GetString("defaultValueTextBox.AccessibleDescription");
			this.defaultValueTextBox.AccessibleName = resources.GetString("defaultValueTextBox.AccessibleName");
			this.defaultValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("defaultValueTextBox.Anchor")));
			this.defaultValueTextBox.AutoSize = ((bool)(resources.GetObject("defaultValueTextBox.AutoSize")));
			this.defaultValueTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("defaultValueTextBox.BackgroundImage")));
			this.defaultValueTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("defaultValueTextBox.Dock")));
			this.defaultValueTextBox.Enabled = ((bool)(resources.GetObject("defaultValueTextBox.Enabled")));
			this.defaultValueTextBox.Font = ((System.Drawing.Font)(resources.GetObject("defaultValueTextBox.Font")));
			this.defaultValueTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("defaultValueTextBox.ImeMode")));
			this.defaultValueTextBox.Location = ((System.Drawing.Point)(resources.GetObject("defaultValueTextBox.Location")));
			this.defaultValueTextBox.MaxLength = ((int)(resources.GetObject("defaultValueTextBox.MaxLength")));
			this.defaultValueTextBox.Multiline = ((bool)(resources.GetObject("defaultValueTextBox.Multiline")));
			this.defaultValueTextBox.Name = "defaultValueTextBox";
			this.defaultValueTextBox.PasswordChar = ((char)(resources.GetObject("defaultValueTextBox.PasswordChar")));
			this.defaultValueTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("defaultValueTextBox.RightToLeft")));
			this.defaultValueTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("defaultValueTextBox.ScrollBars")));
			this.defaultValueTextBox.Size = ((System.Drawing.Size)(resources.GetObject("defaultValueTextBox.Size")));
			this.defaultValueTextBox.TabIndex = ((int)(resources.GetObject("defaultValueTextBox.TabIndex")));
			this.defaultValueTextBox.Text = resources.GetString("defaultValueTextBox.Text");
			this.defaultValueTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("defaultValueTextBox.TextAlign")));
			this.defaultValueTextBox.Visible = ((bool)(resources.GetObject("defaultValueTextBox.Visible")));
			this.defaultValueTextBox.WordWrap = ((bool)(resources.GetObject("defaultValueTextBox.WordWrap")));
			this.defaultValueTextBox.TextChanged += new System.EventHandler(this.defaultValueTextBox_TextChanged);
			// 
			// valueUsingFormulaTextBox
			// 
			this.valueUsingFormulaTextBox.AccessibleDescription = resources.GetString("valueUsingFormulaTextBox.AccessibleDescription");
			this.valueUsingFormulaTextBox.AccessibleName = resources.GetString("valueUsingFormulaTextBox.AccessibleName");
			this.valueUsingFormulaTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("valueUsingFormulaTextBox.Anchor")));
			this.valueUsingFormulaTextBox.AutoSize = ((bool)(resources.GetObject("valueUsingFormulaTextBox.AutoSize")));
			this.valueUsingFormulaTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("valueUsingFormulaTextBox.BackgroundImage")));
			this.valueUsingFormulaTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("valueUsingFormulaTextBox.Dock")));
			this.valueUsingFormulaTextBox.Enabled = ((bool)(resources.GetObject("valueUsingFormulaTextBox.Enabled")));
			this.valueUsingFormulaTextBox.Font = ((System.Drawing.Font)(resources.GetObject("valueUsingFormulaTextBox.Font")));
			this.valueUsingFormulaTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("valueUsingFormulaTextBox.ImeMode")));
			this.valueUsingFormulaTextBox.Location = ((System.Drawing.Point)(resources.GetObject("valueUsingFormulaTextBox.Location")));
			this.valueUsingFormulaTextBox.MaxLength = ((int)(resources.GetObject("valueUsingFormulaTextBox.MaxLength")));
			this.valueUsingFormulaTextBox.Multiline = ((bool)(resources.GetObject("valueUsingFormulaTextBox.Multiline")));
			this.valueUsingFormulaTextBox.Name = "valueUsingFormulaTextBox";
			this.valueUsingFormulaTextBox.PasswordChar = ((char)(resources.GetObject("valueUsingFormulaTextBox.PasswordChar")));
			this.valueUsingFormulaTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("valueUsingFormulaTextBox.RightToLeft")));
			this.valueUsingFormulaTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("valueUsingFormulaTextBox.ScrollBars")));
			this.valueUsingFormulaTextBox.Size = ((System.Drawing.Size)(resources.GetObject("valueUsingFormulaTextBox.Size")));
			this.valueUsingFormulaTextBox.TabIndex = ((int)(resources.GetObject("valueUsingFormulaTextBox.TabIndex")));
			this.valueUsingFormulaTextBox.Text = resources.GetString("valueUsingFormulaTextBox.Text");
			this.valueUsingFormulaTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("valueUsingFormulaTextBox.TextAlign")));
			this.valueUsingFormulaTextBox.Visible = ((bool)(resources.GetObject("valueUsingFormulaTextBox.Visible")));
			this.valueUsingFormulaTextBox.WordWrap = ((bool)(resources.GetObject("valueUsingFormulaTextBox.WordWrap")));
			// 
			// initialValueLabel
			// 
			this.initialValueLabel.AccessibleDescription = resources.GetString("initialValueLabel.AccessibleDescription");
			this.initialValueLabel.AccessibleName = resources.GetString("initialValueLabel.AccessibleName");
			this.initialValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("initialValueLabel.Anchor")));
			this.initialValueLabel.AutoSize = ((bool)(resources.GetObject("initialValueLabel.AutoSize")));
			this.initialValueLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("initialValueLabel.Dock")));
			this.initialValueLabel.Enabled = ((bool)(resources.GetObject("initialValueLabel.Enabled")));
			this.initialValueLabel.Font = ((System.Drawing.Font)(resources.GetObject("initialValueLabel.Font")));
			this.initialValueLabel.Image = ((System.Drawing.Image)(resources.GetObject("initialValueLabel.Image")));
			this.initialValueLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("initialValueLabel.ImageAlign")));
			this.initialValueLabel.ImageIndex = ((int)(resources.GetObject("initialValueLabel.ImageIndex")));
			this.initialValueLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("initialValueLabel.ImeMode")));
			this.initialValueLabel.Location = ((System.Drawing.Point)(resources.GetObject("initialValueLabel.Location")));
			this.initialValueLabel.Name = "initialValueLabel";
			this.initialValueLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("initialValueLabel.RightToLeft")));
			this.initialValueLabel.Size = ((System.Drawing.Size)(resources.GetObject("initialValueLabel.Size")));
			this.initialValueLabel.TabIndex = ((int)(resources.GetObject("initialValueLabel.TabIndex")));
			this.initialValueLabel.Text = resources.GetString("initialValueLabel.Text");
			this.initialValueLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("initialValueLabel.TextAlign")));
			this.initialValueLabel.Visible = ((bool)(resources.GetObject("initialValueLabel.Visible")));
			// 
			// incrementLabel
			// 
			this.incrementLabel.AccessibleDescription = resources.GetString("incrementLabel.AccessibleDescription");
			this.incrementLabel.AccessibleName = resources.GetString("incrementLabel.AccessibleName");
			this.incrementLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("incrementLabel.Anchor")));
			this.incrementLabel.AutoSize = ((bool)(resources.GetObject("incrementLabel.AutoSize")));
			this.incrementLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("incrementLabel.Dock")));
			this.incrementLabel.Enabled = ((bool)(resources.GetObject("incrementLabel.Enabled")));
			this.incrementLabel.Font = ((System.Drawing.Font)(resources.GetObject("incrementLabel.Font")));
			this.incrementLabel.Image = ((System.Drawing.Image)(resources.GetObject("incrementLabel.Image")));
			this.incrementLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("incrementLabel.ImageAlign")));
			this.incrementLabel.ImageIndex = ((int)(resources.GetObject("incrementLabel.ImageIndex")));
			this.incrementLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("incrementLabel.ImeMode")));
			this.incrementLabel.Location = ((System.Drawing.Point)(resources.GetObject("incrementLabel.Location")));
			this.incrementLabel.Name = "incrementLabel";
			this.incrementLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("incrementLabel.RightToLeft")));
			this.incrementLabel.Size = ((System.Drawing.Size)(resources.GetObject("incrementLabel.Size")));
			this.incrementLabel.TabIndex = ((int)(resources.GetObject("incrementLabel.TabIndex")));
			this.incrementLabel.Text = resources.GetString("incrementLabel.Text");
			this.incrementLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("incrementLabel.TextAlign")));
			this.incrementLabel.Visible = ((bool)(resources.GetObject("incrementLabel.Visible")));
			// 
			// cacheCheckBox
			// 
			this.cacheCheckBox.AccessibleDescription = resources.GetString("cacheCheckBox.AccessibleDescription");
			this.cacheCheckBox.AccessibleName = resources.GetString("cacheCheckBox.AccessibleName");
			this.cacheCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cacheCheckBox.Anchor")));
			this.cacheCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cacheCheckBox.Appearance")));
			this.cacheCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cacheCheckBox.BackgroundImage")));
			this.cacheCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cacheCheckBox.CheckAlign")));
			this.cacheCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cacheCheckBox.Dock")));
			this.cacheCheckBox.Enabled = ((bool)(resources.GetObject("cacheCheckBox.Enabled")));
			this.cacheCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cacheCheckBox.FlatStyle")));
			this.cacheCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("cacheCheckBox.Font")));
			this.cacheCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("cacheCheckBox.Image")));
			this.cacheCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cacheCheckBox.ImageAlign")));
			this.cacheCheckBox.ImageIndex = ((int)(resources.GetObject("cacheCheckBox.ImageIndex")));
			this.cacheCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cacheCheckBox.ImeMode")));
			this.cacheCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("cacheCheckBox.Location")));
			this.cacheCheckBox.Name = "cacheCheckBox";
			this.cacheCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cacheCheckBox.RightToLeft")));
			this.cacheCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("cacheCheckBox.Size")));
			this.cacheCheckBox.TabIndex = ((int)(resources.GetObject("cacheCheckBox.TabIndex")));
			this.cacheCheckBox.Text = resources.GetString("cacheCheckBox.Text");
			this.cacheCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cacheCheckBox.TextAlign")));
			this.cacheCheckBox.Visible = ((bool)(resources.GetObject("cacheCheckBox.Visible")));
			// 
			// initialValueNumericUpDown
			// 
			this.initialValueNumericUpDown.AccessibleDescription = resources.GetString("initialValueNumericUpDown.AccessibleDescription");
			this.initialValueNumericUpDown.AccessibleName = resources.GetString("initialValueNumericUpDown.AccessibleName");
			this.initialValueNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("initialValueNumericUpDown.Anchor")));
			this.initialValueNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("initialValueNumericUpDown.Dock")));
			this.initialValueNumericUpDown.Enabled = ((bool)(resources.GetObject("initialValueNumericUpDown.Enabled")));
			this.initialValueNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("initialValueNumericUpDown.Font")));
			this.initialValueNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("initialValueNumericUpDown.ImeMode")));
			this.initialValueNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("initialValueNumericUpDown.Location")));
			this.initialValueNumericUpDown.Name = "initialValueNumericUpDown";
			this.initialValueNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("initialValueNumericUpDown.RightToLeft")));
			this.initialValueNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("initialValueNumericUpDown.Size")));
			this.initialValueNumericUpDown.TabIndex = ((int)(resources.GetObject("initialValueNumericUpDown.TabIndex")));
			this.initialValueNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("initialValueNumericUpDown.TextAlign")));
			this.initialValueNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("initialValueNumericUpDown.ThousandsSeparator")));
			this.initialValueNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("initialValueNumericUpDown.UpDownAlign")));
			this.initialValueNumericUpDown.Visible = ((bool)(resources.GetObject("initialValueNumericUpDown.Visible")));
			// 
			// incrementNumericUpDown
			// 
			this.incrementNumericUpDown.AccessibleDescription = resources.GetString("incrementNumericUpDown.AccessibleDescription");
			this.incrementNumericUpDown.AccessibleName = resources.GetString("incrementNumericUpDown.AccessibleName");
			this.incrementNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("incrementNumericUpDown.Anchor")));
			this.incrementNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("incrementNumericUpDown.Dock")));
			this.incrementNumericUpDown.Enabled = ((bool)(resources.GetObject("incrementNumericUpDown.Enabled")));
			this.incrementNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("incrementNumericUpDown.Font")));
			this.incrementNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("incrementNumericUpDown.ImeMode")));
			this.incrementNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("incrementNumericUpDown.Location")));
			this.incrementNumericUpDown.Name = "incrementNumericUpDown";
			this.incrementNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("incrementNumericUpDown.RightToLeft")));
			this.incrementNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("incrementNumericUpDown.Size")));
			this.incrementNumericUpDown.TabIndex = ((int)(resources.GetObject("incrementNumericUpDown.TabIndex")));
			this.incrementNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("incrementNumericUpDown.TextAlign")));
			this.incrementNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("incrementNumericUpDown.ThousandsSeparator")));
			this.incrementNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("incrementNumericUpDown.UpDownAlign")));
			this.incrementNumericUpDown.Visible = ((bool)(resources.GetObject("incrementNumericUpDown.Visible")));
			this.incrementNumericUpDown.ValueChanged += new System.EventHandler(this.incrementNumericUpDown_ValueChanged);
			// 
			// advancedOptionsDialogDescLabel
			// 
			this.advancedOptionsDialogDescLabel.AccessibleDescription = resources.GetString("advancedOptionsDialogDescLabel.AccessibleDescription");
			this.advancedOptionsDialogDescLabel.AccessibleName = resources.GetString("advancedOptionsDialogDescLabel.AccessibleName");
			this.advancedOptionsDialogDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("advancedOptionsDialogDescLabel.Anchor")));
			this.advancedOptionsDialogDescLabel.AutoSize = ((bool)(resources.GetObject("advancedOptionsDialogDescLabel.AutoSize")));
			this.advancedOptionsDialogDescLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("advancedOptionsDialogDescLabel.Dock")));
			this.advancedOptionsDialogDescLabel.Enabled = ((bool)(resources.GetObject("advancedOptionsDialogDescLabel.Enabled")));
			this.advancedOptionsDialogDescLabel.Font = ((System.Drawing.Font)(resources.GetObject("advancedOptionsDialogDescLabel.Font")));
			this.advancedOptionsDialogDescLabel.Image = ((System.Drawing.Image)(resources.GetObject("advancedOptionsDialogDescLabel.Image")));
			this.advancedOptionsDialogDescLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advancedOptionsDialogDescLabel.ImageAlign")));
			this.advancedOptionsDialogDescLabel.ImageIndex = ((int)(resources.GetObject("advancedOptionsDialogDescLabel.ImageIndex")));
			this.advancedOptionsDialogDescLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("advancedOptionsDialogDescLabel.ImeMode")));
			this.advancedOptionsDialogDescLabel.Location = ((System.Drawing.Point)(resources.GetObject("advancedOptionsDialogDescLabel.Location")));
			this.advancedOptionsDialogDescLabel.Name = "advancedOptionsDialogDescLabel";
			this.advancedOptionsDialogDescLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("advancedOptionsDialogDescLabel.RightToLeft")));
			this.advancedOptionsDialogDescLabel.Size = ((System.Drawing.Size)(resources.GetObject("advancedOptionsDialogDescLabel.Size")));
			this.advancedOptionsDialogDescLabel.TabIndex = ((int)(resources.GetObject("advancedOptionsDialogDescLabel.TabIndex")));
			this.advancedOptionsDialogDescLabel.Text = resources.GetString("advancedOptionsDialogDescLabel.Text");
			this.advancedOptionsDialogDescLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advancedOptionsDialogDescLabel.TextAlign")));
			this.advancedOptionsDialogDescLabel.Visible = ((bool)(resources.GetObject("advancedOptionsDialogDescLabel.Visible")));
			// 
			// cacheNumericUpDown
			// 
			this.cacheNumericUpDown.AccessibleDescription = resources.GetString("cacheNumericUpDown.AccessibleDescription");
			this.cacheNumericUpDown.AccessibleName = resources.GetString("cacheNumericUpDown.AccessibleName");
			this.cacheNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cacheNumericUpDown.Anchor")));
			this.cacheNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cacheNumericUpDown.Dock")));
			this.cacheNumericUpDown.Enabled = ((bool)(resources.GetObject("cacheNumericUpDown.Enabled")));
			this.cacheNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("cacheNumericUpDown.Font")));
			this.cacheNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cacheNumericUpDown.ImeMode")));
			this.cacheNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("cacheNumericUpDown.Location")));
			this.cacheNumericUpDown.Name = "cacheNumericUpDown";
			this.cacheNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cacheNumericUpDown.RightToLeft")));
			this.cacheNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("cacheNumericUpDown.Size")));
			this.cacheNumericUpDown.TabIndex = ((int)(resources.GetObject("cacheNumericUpDown.TabIndex")));
			this.cacheNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("cacheNumericUpDown.TextAlign")));
			this.cacheNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("cacheNumericUpDown.ThousandsSeparator")));
			this.cacheNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("cacheNumericUpDown.UpDownAlign")));
			this.cacheNumericUpDown.Visible = ((bool)(resources.GetObject("cacheNumericUpDown.Visible")));
			// 
			// TableValueOptions
			// 
			this.AcceptButton = this.valueOptOKButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.cacheNumericUpDown);
			this.Controls.Add(this.advancedOptionsDialogDescLabel);
			this.Controls.Add(this.incrementLabel);
			this.Controls.Add(this.initialValueLabel);
			this.Controls.Add(this.valueUsingFormulaTextBox);
			this.Controls.Add(this.defaultValueTextBox);
			this.Controls.Add(this.incrementNumericUpDown);
			this.Controls.Add(this.initialValueNumericUpDown);
			this.Controls.Add(this.cacheCheckBox);
			this.Controls.Add(this.identityColumnRadioButton);
			this.Controls.Add(this.valueUsingFormulaRadioButton);
			this.Controls.Add(this.defaultValueRadioButton);
			this.Controls.Add(this.noneRadioButton);
			this.Controls.Add(this.valueOptHelpButton);
			this.Controls.Add(this.valueOptOKButton);
			this.Controls.Add(this.valueOptCancelButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TableValueOptions";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.initialValueNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.incrementNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cacheNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void valueOptOKButton_Click_1(object sender, System.EventArgs e)
		{
			// When validation fails, a message box has already been shown, and the dialog stays
			// open so the user can correct the input.
			if (validateTheValues())
			{
				DialogResult = DialogResult.OK;
				this.Hide();
			}
		}
		private bool validateTheValues()
		{
			if (defaultValueRadioButton.Checked)
			{
				// Whitespace counts as empty. For example, "   " trims to length 0, so the warning
				// appears and false is returned.
				if (defaultValueTextBox.Text == null || defaultValueTextBox.Text.Trim().Length==0)
				{
					MessageBox.Show(
						CNLS.loadString("VALUE_OPTIONS_DEFAULT"),
						CNLS.loadString("VALUE_OPTIONS_DEFAULT_TITLE"));
					return false;
				}
			}
			else if (valueUsingFormulaRadioButton.Checked)
			{
				if (valueUsingFormulaTextBox.Text == null || 
					valueUsingFormulaTextBox.Text.Trim().Length == 0)
				{
					MessageBox.Show(
						CNLS.loadString("VALUE_OPTIONS_FORMULA"),
						CNLS.loadString("VALUE_OPTIONS_FORMULA_TITLE"));
					return false;
				}
			}
			// None and identity have no text to check, so they always pass. The numeric limits
			// come from the NumericUpDown controls themselves.
			return true;
		}

		private void incrementNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// In InitializeComponent, noneRadioButton.Checked is set to true before this handler is
		/// attached, so it does not run at construction. The controls start with the Enabled values
		/// from the resources.
		/// </summary>
		private void noneRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// user selected None
			if (noneRadioButton.Checked)
			{
				defaultValueTextBox.Enabled = false;
				valueUsingFormulaTextBox.Enabled = false;
				EnableIdentityWidgets(false);
			}
		}

		/// <summary>
		/// This handler does not test Checked, so it also runs when the button is cleared because
		/// another option was selected.
		/// </summary>
		private void defaultValueRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			valueUsingFormulaTextBox.Enabled = false;
			EnableIdentityWidgets(false);
			defaultValueTextBox.Enabled = true;
		}

		/// <summary>
		/// Like the default-value handler, it runs both when this option is selected and when it is
		/// cleared.
		/// </summary>
		private void valueUsingFormulaRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			defaultValueTextBox.Enabled = false;
			EnableIdentityWidgets(false);
			valueUsingFormulaTextBox.Enabled = true;
		}

		private void identityColumnRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			defaultValueTextBox.Enabled = false;
			valueUsingFormulaTextBox.Enabled = false;
			EnableIdentityWidgets(true);
		}

		/// <summary>
		/// Public, so code outside the form can set the enabled state of all four identity controls
		/// (initial value, increment, cache box and cache size) together.
		/// </summary>
		public void EnableIdentityWidgets(bool enable)
		{
			incrementNumericUpDown.Enabled = enable;
			cacheNumericUpDown.Enabled = enable;
			cacheCheckBox.Enabled = enable;
			initialValueNumericUpDown.Enabled = enable;
		}
		private void valueOptCancelButton_Click_1(object sender, System.EventArgs e)
		{
			// Setting Form.DialogResult closes a dialog shown with ShowDialog. The designer also
			// gives this button DialogResult.Cancel.
			DialogResult = DialogResult.Cancel;
		}

		private void defaultValueTextBox_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void valueOptHelpButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Raises HelpRequested at point (0,0), which reaches the dynamic help registered
				// in putUpLabels. Any exception from the help handlers is swallowed, so the dialog
				// stays open.
				this.OnHelpRequested(new HelpEventArgs(new Point(0,0)));
			}
			catch
			{
			}
		}
	}
}
