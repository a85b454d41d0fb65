/*
 * Hosts a two-tab WinForms editor for one OS390Settings object, which holds the runtime, WLM,
 * security, residency, build utility and build option values. The control's event handlers copy
 * each edit into that object as the user types. The object's values reach the controls by
 * assigning the object to OS390SetupObject, whose setter writes every value into its control
 * through the private properties. Those writes raise the same handlers that store values, so the
 * object being edited must be in m_os390Setting before any control changes. SetUpTheGUI loads XML
 * into the object and then refreshes the controls, and ToString serializes the object back to XML.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.Tools.Extension;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;

using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.db2vcmui.gui
{
	public class OS390Options : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The single settings object that every handler and property reads and writes;
		/// OS390SetupObject can replace it with another instance.
		/// </summary>
		private	IBM.Data.Tools.BravoZa.OS390Settings m_os390Setting = new IBM.Data.Tools.BravoZa.OS390Settings();
		private System.Windows.Forms.Label RuntimeOptionsLabel;
		private System.Windows.Forms.TextBox RunTimeOptionsTextField;
		private System.Windows.Forms.Label WMLEnvLabel;
		private System.Windows.Forms.TextBox WMLTextField;
		private System.Windows.Forms.CheckBox StayResidentCheckBox;
		private System.Windows.Forms.ComboBox ExternalUtilityComboBox;
		private System.Windows.Forms.Label BuiltUtilieyLabel;
		private System.Windows.Forms.Label CompileOptionsLabel;
		private System.Windows.Forms.Label PreCompileOptionsLabel;
		private System.Windows.Forms.Label BuildOwnerLabel;
		private System.Windows.Forms.ComboBox BuildUtilityComboBox;
		private System.Windows.Forms.TextBox BuildOwnerTextField;
		private System.Windows.Forms.TextBox PreCompileOptionsTextField;
		private System.Windows.Forms.TextBox CompileOptionsTextField;
		private System.Windows.Forms.Label PreLinkOptionsLabel;
		private System.Windows.Forms.Label LinkOptionsLabel;
		private System.Windows.Forms.TextBox PreLinkOptionsTextField;
		private System.Windows.Forms.TextBox LinkOptionsTextField;
		private System.Windows.Forms.TabControl OS390BuildOptions;
		private System.Windows.Forms.TabPage OS390CreateOPTs;
		private System.Windows.Forms.TabPage OS390BuildOpts;
		private System.Windows.Forms.TextBox BindOptionsTextField;
		private System.Windows.Forms.Label BindOptionsLabel;
		private System.Windows.Forms.Label ExternalSecurityLabel;
		protected System.Windows.Forms.HelpProvider helpProvider1;
		protected System.Windows.Forms.HelpProvider helpProvider2;
		private System.ComponentModel.Container components;

		/// <summary>
		/// The labels and combo items need the controls that InitializeComponent creates, so these
		/// calls must stay in this order.
		/// </summary>
		public OS390Options()
		{
			InitializeComponent();
			_CNLS.SetControlsImeModeProperty(this);
			putUpAllTheLabelsAndDefaultValues();
		}

		/// <summary>
		/// Passes the default-options node to the settings object and changes no control; call
		/// RefreshControls afterwards if the defaults should appear on screen.
		/// </summary>
		public void SetDefaultOS390Options(System.Xml.XmlNode os390OptionsNode)
		{
			if (m_os390Setting != null)
			{
				m_os390Setting.SetDefaultOS390Options(os390OptionsNode);
			}
		}

		// Called after InitialiseComponents
		public void SetUpTheGUI(System.Xml.XmlNode XMLNode)
		{
			// Loads the initial data before RefreshControls, so the controls show the loaded
			// values rather than the ones set in the constructor.
			m_os390Setting.SetUpWithInitialData(XMLNode);
			RefreshControls();
			HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.spcreate.zosoptions");
			HelpHelper.RegisterDynamicHelp(OS390BuildOptions, "vs.ibmdb.spcreate.zosoptions");
		}

		/// <summary>
		/// Disposes the designer container when it exists, then lets the base class dispose the
		/// child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds both tab pages and reads each control's layout, text and accessibility values
		/// from the resource file by control name. It wires the change handlers that keep
		/// m_os390Setting in step with the controls, and suspends layout until every control is
		/// added.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OS390Options));
			this.OS390BuildOptions = new System.Windows.Forms.TabControl();
			this.OS390CreateOPTs = new System.Windows.Forms.TabPage();
			this.ExternalUtilityComboBox = new System.Windows.Forms.ComboBox();
			this.ExternalSecurityLabel = new System.Windows.Forms.Label();
			this.StayResidentCheckBox = new System.Windows.Forms.CheckBox();
			this.WMLTextField = new System.Windows.Forms.TextBox();
			this.WMLEnvLabel = new System.Windows.Forms.Label();
			this.RunTimeOptionsTextField = new System.Windows.Forms.TextBox();
			this.RuntimeOptionsLabel = new System.Windows.Forms.Label();
			this.OS390BuildOpts = new System.Windows.Forms.TabPage();
			this.LinkOptionsTextField = new System.Windows.Forms.TextBox();
			this.PreLinkOptionsTextField = new System.Windows.Forms.TextBox();
			this.BindOptionsTextField = new System.Windows.Forms.TextBox();
			this.BindOptionsLabel = new System.Windows.Forms.Label();
			this.PreLinkOptionsLabel = new System.Windows.Forms.Label();
			this.LinkOptionsLabel = new System.Windows.Forms.Label();
			this.CompileOptionsTextField = new System.Windows.Forms.TextBox();
			this.PreCompileOptionsTextField = new System.Windows.Forms.TextBox();
			this.BuildOwnerTextField = new System.Windows.Forms.TextBox();
			this.BuildUtilityComboBox = new System.Windows.Forms.ComboBox();
			this.BuildOwnerLabel = new System.Windows.Forms.Label();
			this.PreCompileOptionsLabel = new System.Windows.Forms.Label();
			this.CompileOptionsLabel = new System.Windows.Forms.Label();
			this.BuiltUtilieyLabel = new System.Windows.Forms.Label();
			this.OS390BuildOptions.SuspendLayout();
			this.OS390CreateOPTs.SuspendLayout();
			this.OS390BuildOpts.SuspendLayout();
			this.SuspendLayout();
			// 
			// OS390BuildOptions
			// 
			this.OS390BuildOptions.AccessibleDescription = resources.GetString("OS390BuildOptions.AccessibleDescription");
			this.OS390BuildOptions.AccessibleName = resources.GetString("OS390BuildOptions.AccessibleName");
			this.OS390BuildOptions.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("OS390BuildOptions.Alignment")));
			this.OS390BuildOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OS390BuildOptions.Anchor")));
			this.OS390BuildOptions.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("OS390BuildOptions.Appearance")));
			this.OS390BuildOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OS390BuildOptions.BackgroundImage")));
			this.OS390BuildOptions.Controls.Add(this.OS390CreateOPTs);
			this.OS390BuildOptions.Controls.Add(this.OS390BuildOpts);
			this.OS390BuildOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OS390BuildOptions.Dock")));
			this.OS390BuildOptions.Enabled = ((bool)(resources.GetObject("OS390BuildOptions.Enabled")));
			this.OS390BuildOptions.Font = ((System.Drawing.Font)(resources.GetObject("OS390BuildOptions.Font")));
			this.OS390BuildOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OS390BuildOptions.ImeMode")));
			this.OS390BuildOptions.ItemSize = ((System.Drawing.Size)(resources.GetObject("OS390BuildOptions.ItemSize")));
			this.OS390BuildOptions.Location = ((System.Drawing.Point)(resources.GetObject("OS390BuildOptions.Location")));
			this.OS390BuildOptions.Multiline = true;
			this.OS390BuildOptions.Name = "OS390BuildOptions";
			this.OS390BuildOptions.Padding = ((System.Drawing.Point)(resources.GetObject("OS390BuildOptions.Padding")));
			this.OS390BuildOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OS390BuildOptions.RightToLeft")));
			this.OS390BuildOptions.SelectedIndex = 0;
			this.OS390BuildOptions.ShowToolTips = ((bool)(resources.GetObject("OS390BuildOptions.ShowToolTips")));
			this.OS390BuildOptions.Size = ((System.Drawing.Size)(resources.GetObject("OS390BuildOptions.Size")));
			this.OS390BuildOptions.TabIndex = ((int)(resources.GetObject("OS390BuildOptions.TabIndex")));
			this.OS390BuildOptions.Text = resources.GetString("OS390BuildOptions.Text");
			this.OS390BuildOptions.Visible = ((bool)(resources.GetObject("OS390BuildOptions.Visible")));
			// 
			// OS390CreateOPTs
			// 
			this.OS390CreateOPTs.AccessibleDescription = resources.GetString("OS390CreateOPTs.AccessibleDescription");
			this.OS390CreateOPTs.AccessibleName = resources.GetString("OS390CreateOPTs.AccessibleName");
			this.OS390CreateOPTs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OS390CreateOPTs.Anchor")));
			this.OS390CreateOPTs.AutoScroll = ((bool)(resources.GetObject("OS390CreateOPTs.AutoScroll")));
			this.OS390CreateOPTs.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("OS390CreateOPTs.AutoScrollMargin")));
			this.OS390CreateOPTs.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("OS390CreateOPTs.AutoScrollMinSize")));
			this.OS390CreateOPTs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OS390CreateOPTs.BackgroundImage")));
			this.OS390CreateOPTs.Controls.Add(this.ExternalUtilityComboBox);
			this.OS390CreateOPTs.Controls.Add(this.ExternalSecurityLabel);
			this.OS390CreateOPTs.Controls.Add(this.StayResidentCheckBox);
			this.OS390CreateOPTs.Controls.Add(this.WMLTextField);
			this.OS390CreateOPTs.Controls.Add(this.WMLEnvLabel);
			this.OS390CreateOPTs.Controls.Add(this.RunTimeOptionsTextField);
			this.OS390CreateOPTs.Controls.Add(this.RuntimeOptionsLabel);
			this.OS390CreateOPTs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OS390CreateOPTs.Dock")));
			this.OS390CreateOPTs.Enabled = ((bool)(resources.GetObject("OS390CreateOPTs.Enabled")));
			this.OS390CreateOPTs.Font = ((System.Drawing.Font)(resources.GetObject("OS390CreateOPTs.Font")));
			this.OS390CreateOPTs.ImageIndex = ((int)(resources.GetObject("OS390CreateOPTs.ImageIndex")));
			this.OS390CreateOPTs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OS390CreateOPTs.ImeMode")));
			this.OS390CreateOPTs.Location = ((System.Drawing.Point)(resources.GetObject("OS390CreateOPTs.Location")));
			this.OS390CreateOPTs.Name = "OS390CreateOPTs";
			this.OS390CreateOPTs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OS390CreateOPTs.RightToLeft")));
			this.OS390CreateOPTs.Size = ((System.Drawing.Size)(resources.GetObject("OS390CreateOPTs.Size")));
			this.OS390CreateOPTs.TabIndex = ((int)(resources.GetObject("OS390CreateOPTs.TabIndex")));
			this.OS390CreateOPTs.Text = resources.GetString("OS390CreateOPTs.Text");
			this.OS390CreateOPTs.ToolTipText = resources.GetString("OS390CreateOPTs.ToolTipText");
			this.OS390CreateOPTs.Visible = ((bool)(resources.GetObject("OS390CreateOPTs.Visible")));
			// 
			// ExternalUtilityComboBox
			// 
			this.ExternalUtilityComboBox.AccessibleDescription = resources.GetString("ExternalUtilityComboBox.AccessibleDescription");
			this.ExternalUtilityComboBox.AccessibleName = resources.GetString("ExternalUtilityComboBox.AccessibleName");
			this.ExternalUtilityComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExternalUtilityComboBox.Anchor")));
			this.ExternalUtilityComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ExternalUtilityComboBox.BackgroundImage")));
			this.ExternalUtilityComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExternalUtilityComboBox.Dock")));
			this.ExternalUtilityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ExternalUtilityComboBox.Enabled = ((bool)(resources.GetObject("ExternalUtilityComboBox.Enabled")));
			this.ExternalUtilityComboBox.Font = ((System.Drawing.Font)(resources.GetObject("ExternalUtilityComboBox.Font")));
			this.ExternalUtilityComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExternalUtilityComboBox.ImeMode")));
			this.ExternalUtilityComboBox.IntegralHeight = ((bool)(resources.GetObject("ExternalUtilityComboBox.IntegralHeight")));
			this.ExternalUtilityComboBox.ItemHeight = ((int)(resources.GetObject("ExternalUtilityComboBox.ItemHeight")));
			this.ExternalUtilityComboBox.Location = ((System.Drawing.Point)(resources.GetObject("ExternalUtilityComboBox.Location")));
			this.ExternalUtilityComboBox.MaxDropDownItems = ((int)(resources.GetObject("ExternalUtilityComboBox.MaxDropDownItems")));
			this.ExternalUtilityComboBox.MaxLength = ((int)(resources.GetObject("ExternalUtilityComboBox.MaxLength")));
			this.ExternalUtilityComboBox.Name = "ExternalUtilityComboBox";
			this.ExternalUtilityComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExternalUtilityComboBox.RightToLeft")));
			this.ExternalUtilityComboBox.Size = ((System.Drawing.Size)(resources.GetObject("ExternalUtilityComboBox.Size")));
			this.ExternalUtilityComboBox.TabIndex = ((int)(resources.GetObject("ExternalUtilityComboBox.TabIndex")));
			this.ExternalUtilityComboBox.Text = resources.GetString("ExternalUtilityComboBox.Text");
			this.ExternalUtilityComboBox.Visible = ((bool)(resources.GetObject("ExternalUtilityComboBox.Visible")));
			this.ExternalUtilityComboBox.SelectedIndexChanged += new System.EventHandler(this.ExternalUtilityComboBox_SelectedIndexChanged);
			// 
			// ExternalSecurityLabel
			// 
			this.ExternalSecurityLabel.AccessibleDescription = resources.GetString("ExternalSecurityLabel.AccessibleDescription");
			this.ExternalSecurityLabel.AccessibleName = resources.GetString("ExternalSecurityLabel.AccessibleName");
			this.ExternalSecurityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExternalSecurityLabel.Anchor")));
			this.ExternalSecurityLabel.AutoSize = ((bool)(resources.GetObject("ExternalSecurityLabel.AutoSize")));
			this.ExternalSecurityLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExternalSecurityLabel.Dock")));
			this.ExternalSecurityLabel.Enabled = ((bool)(resources.GetObject("ExternalSecurityLabel.Enabled")));
			this.ExternalSecurityLabel.Font = ((System.Drawing.Font)(resources.GetObject("ExternalSecurityLabel.Font")));
			this.ExternalSecurityLabel.Image = ((System.Drawing.Image)(resources.GetObject("ExternalSecurityLabel.Image")));
			this.ExternalSecurityLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExternalSecurityLabel.ImageAlign")));
			this.ExternalSecurityLabel.ImageIndex = ((int)(resources.GetObject("ExternalSecurityLabel.ImageIndex")));
			this.ExternalSecurityLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExternalSecurityLabel.ImeMode")));
			this.ExternalSecurityLabel.Location = ((System.Drawing.Point)(resources.GetObject("ExternalSecurityLabel.Location")));
			this.ExternalSecurityLabel.Name = "ExternalSecurityLabel";
			this.ExternalSecurityLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExternalSecurityLabel.RightToLeft")));
			this.ExternalSecurityLabel.Size = ((System.Drawing.Size)(resources.GetObject("ExternalSecurityLabel.Size")));
			this.ExternalSecurityLabel.TabIndex = ((int)(resources.GetObject("ExternalSecurityLabel.TabIndex")));
			this.ExternalSecurityLabel.Text = resources.GetString("ExternalSecurityLabel.Text");
			this.ExternalSecurityLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExternalSecurityLabel.TextAlign")));
			this.ExternalSecurityLabel.Visible = ((bool)(resources.GetObject("ExternalSecurityLabel.Visible")));
			// 
			// StayResidentCheckBox
			// 
			this.StayResidentCheckBox.AccessibleDescription = resources.GetString("StayResidentCheckBox.AccessibleDescription");
			this.StayResidentCheckBox.AccessibleName = resources.GetString("StayResidentCheckBox.AccessibleName");
			this.StayResidentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("StayResidentCheckBox.Anchor")));
			this.StayResidentCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("StayResidentCheckBox.Appearance")));
			this.StayResidentCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StayResidentCheckBox.BackgroundImage")));
			this.StayResidentCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StayResidentCheckBox.CheckAlign")));
			this.StayResidentCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("StayResidentCheckBox.Dock")));
			this.StayResidentCheckBox.Enabled = ((bool)(resources.GetObject("StayResidentCheckBox.Enabled")));
			this.StayResidentCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("StayResidentCheckBox.FlatStyle")));
			this.StayResidentCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("StayResidentCheckBox.Font")));
			this.StayResidentCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("StayResidentCheckBox.Image")));
			this.StayResidentCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StayResidentCheckBox.ImageAlign")));
			this.StayResidentCheckBox.ImageIndex = ((int)(resources.GetObject("StayResidentCheckBox.ImageIndex")));
			this.StayResidentCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("StayResidentCheckBox.ImeMode")));
			this.StayResidentCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("StayResidentCheckBox.Location")));
			this.StayResidentCheckBox.Name = "StayResidentCheckBox";
			this.StayResidentCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("StayResidentCheckBox.RightToLeft")));
			this.StayResidentCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("StayResidentCheckBox.Size")));
			this.StayResidentCheckBox.TabIndex = ((int)(resources.GetObject("StayResidentCheckBox.TabIndex")));
			this.StayResidentCheckBox.Text = resources.GetString("StayResidentCheckBox.Text");
			this.StayResidentCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("StayResidentCheckBox.TextAlign")));
			this.StayResidentCheckBox.Visible = ((bool)(resources.GetObject("StayResidentCheckBox.Visible")));
			this.StayResidentCheckBox.CheckedChanged += new System.EventHandler(this.StayResidentCheckBox_CheckedChanged);
			// 
			// WMLTextField
			// 
			this.WMLTextField.AccessibleDescription = resources.GetString("WMLTextField.AccessibleDescription");
			this.WMLTextField.AccessibleName = resources.GetString("WMLTextField.AccessibleName");
			this.WMLTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WMLTextField.Anchor")));
			this.WMLTextField.AutoSize = ((bool)(resources.GetObject("WMLTextField.AutoSize")));
			this.WMLTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WMLTextField.BackgroundImage")));
			this.WMLTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WMLTextField.Dock")));
			this.WMLTextField.Enabled = ((bool)(resources.GetObject("WMLTextField.Enabled")));
			this.WMLTextField.Font = ((System.Drawing.Font)(resources.GetObject("WMLTextField.Font")));
			this.WMLTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WMLTextField.ImeMode")));
			this.WMLTextField.Location = ((System.Drawing.Point)(resources.GetObject("WMLTextField.Location")));
			this.WMLTextField.MaxLength = ((int)(resources.GetObject("WMLTextField.MaxLength")));
			this.WMLTextField.Multiline = ((bool)(resources.GetObject("WMLTextField.Multiline")));
			this.WMLTextField.Name = "WMLTextField";
			this.WMLTextField.PasswordChar = ((char)(resources.GetObject("WMLTextField.PasswordChar")));
			this.WMLTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WMLTextField.RightToLeft")));
			this.WMLTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("WMLTextField.ScrollBars")));
			this.WMLTextField.Size = ((System.Drawing.Size)(resources.GetObject("WMLTextField.Size")));
			this.WMLTextField.TabIndex = ((int)(resources.GetObject("WMLTextField.TabIndex")));
			this.WMLTextField.Text = resources.GetString("WMLTextField.Text");
			this.WMLTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("WMLTextField.TextAlign")));
			this.WMLTextField.Visible = ((bool)(resources.GetObject("WMLTextField.Visible")));
			this.WMLTextField.WordWrap = ((bool)(resources.GetObject("WMLTextField.WordWrap")));
			this.WMLTextField.TextChanged += new System.EventHandler(this.WMLTextField_TextChanged);
			// 
			// WMLEnvLabel
			// 
			this.WMLEnvLabel.AccessibleDescription = resources.GetString("WMLEnvLabel.AccessibleDescription");
			this.WMLEnvLabel.AccessibleName = resources.GetString("WMLEnvLabel.AccessibleName");
			this.WMLEnvLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WMLEnvLabel.Anchor")));
			this.WMLEnvLabel.AutoSize = ((bool)(resources.GetObject("WMLEnvLabel.AutoSize")));
			this.WMLEnvLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WMLEnvLabel.Dock")));
			this.WMLEnvLabel.Enabled = ((bool)(resources.GetObject("WMLEnvLabel.Enabled")));
			this.WMLEnvLabel.Font = ((System.Drawing.Font)(resources.GetObject("WMLEnvLabel.Font")));
			this.WMLEnvLabel.Image = ((System.Drawing.Image)(resources.GetObject("WMLEnvLabel.Image")));
			this.WMLEnvLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WMLEnvLabel.ImageAlign")));
			this.WMLEnvLabel.ImageIndex = ((int)(resources.GetObject("WMLEnvLabel.ImageIndex")));
			this.WMLEnvLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WMLEnvLabel.ImeMode")));
			this.WMLEnvLabel.Location = ((System.Drawing.Point)(resources.GetObject("WMLEnvLabel.Location")));
			this.WMLEnvLabel.Name = "WMLEnvLabel";
			this.WMLEnvLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WMLEnvLabel.RightToLeft")));
			this.WMLEnvLabel.Size = ((System.Drawing.Size)(resources.GetObject("WMLEnvLabel.Size")));
			this.WMLEnvLabel.TabIndex = ((int)(resources.GetObject("WMLEnvLabel.TabIndex")));
			this.WMLEnvLabel.Text = resources.GetString("WMLEnvLabel.Text");
			this.WMLEnvLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WMLEnvLabel.TextAlign")));
			this.WMLEnvLabel.Visible = ((bool)(resources.GetObject("WMLEnvLabel.Visible")));
			// 
			// RunTimeOptionsTextField
			// 
			this.RunTimeOptionsTextField.AccessibleDescription = resources.GetString("RunTimeOptionsTextField.AccessibleDescription");
			this.RunTimeOptionsTextField.AccessibleName = resources.GetString("RunTimeOptionsTextField.AccessibleName");
			this.RunTimeOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RunTimeOptionsTextField.Anchor")));
			this.RunTimeOptionsTextField.AutoSize = ((bool)(resources.GetObject("RunTimeOptionsTextField.AutoSize")));
			this.RunTimeOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RunTimeOptionsTextField.BackgroundImage")));
			this.RunTimeOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RunTimeOptionsTextField.Dock")));
			this.RunTimeOptionsTextField.Enabled = ((bool)(resources.GetObject("RunTimeOptionsTextField.Enabled")));
			this.RunTimeOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("RunTimeOptionsTextField.Font")));
			this.RunTimeOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RunTimeOptionsTextField.ImeMode")));
			this.RunTimeOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("RunTimeOptionsTextField.Location")));
			this.RunTimeOptionsTextField.MaxLength = ((int)(resources.GetObject("RunTimeOptionsTextField.MaxLength")));
			this.RunTimeOptionsTextField.Multiline = ((bool)(resources.GetObject("RunTimeOptionsTextField.Multiline")));
			this.RunTimeOptionsTextField.Name = "RunTimeOptionsTextField";
			this.RunTimeOptionsTextField.PasswordChar = ((char)(resources.GetObject("RunTimeOptionsTextField.PasswordChar")));
			this.RunTimeOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RunTimeOptionsTextField.RightToLeft")));
			this.RunTimeOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("RunTimeOptionsTextField.ScrollBars")));
			this.RunTimeOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("RunTimeOptionsTextField.Size")));
			this.RunTimeOptionsTextField.TabIndex = ((int)(resources.GetObject("RunTimeOptionsTextField.TabIndex")));
			this.RunTimeOptionsTextField.Text = resources.GetString("RunTimeOptionsTextField.Text");
			this.RunTimeOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RunTimeOptionsTextField.TextAlign")));
			this.RunTimeOptionsTextField.Visible = ((bool)(resources.GetObject("RunTimeOptionsTextField.Visible")));
			this.RunTimeOptionsTextField.WordWrap = ((bool)(resources.GetObject("RunTimeOptionsTextField.WordWrap")));
			this.RunTimeOptionsTextField.TextChanged += new System.EventHandler(this.RunTimeOptionsTextField_TextChanged);
			this.RunTimeOptionsTextField.Leave += new System.EventHandler(this.RunTimeOptionsTextField_Leave);
			// 
			// RuntimeOptionsLabel
			// 
			this.RuntimeOptionsLabel.AccessibleDescription = resources.GetString("RuntimeOptionsLabel.AccessibleDescription");
			this.RuntimeOptionsLabel.AccessibleName = resources.GetString("RuntimeOptionsLabel.AccessibleName");
			this.RuntimeOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RuntimeOptionsLabel.Anchor")));
			this.RuntimeOptionsLabel.AutoSize = ((bool)(resources.GetObject("RuntimeOptionsLabel.AutoSize")));
			this.RuntimeOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RuntimeOptionsLabel.Dock")));
			this.RuntimeOptionsLabel.Enabled = ((bool)(resources.GetObject("RuntimeOptionsLabel.Enabled")));
			this.RuntimeOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("RuntimeOptionsLabel.Font")));
			this.RuntimeOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("RuntimeOptionsLabel.Image")));
			this.RuntimeOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RuntimeOptionsLabel.ImageAlign")));
			this.RuntimeOptionsLabel.ImageIndex = ((int)(resources.GetObject("RuntimeOptionsLabel.ImageIndex")));
			this.RuntimeOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RuntimeOptionsLabel.ImeMode")));
			this.RuntimeOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("RuntimeOptionsLabel.Location")));
			this.RuntimeOptionsLabel.Name = "RuntimeOptionsLabel";
			this.RuntimeOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RuntimeOptionsLabel.RightToLeft")));
			this.RuntimeOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("RuntimeOptionsLabel.Size")));
			this.RuntimeOptionsLabel.TabIndex = ((int)(resources.GetObject("RuntimeOptionsLabel.TabIndex")));
			this.RuntimeOptionsLabel.Text = resources.GetString("RuntimeOptionsLabel.Text");
			this.RuntimeOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RuntimeOptionsLabel.TextAlign")));
			this.RuntimeOptionsLabel.Visible = ((bool)(resources.GetObject("RuntimeOptionsLabel.Visible")));
			// 
			// OS390BuildOpts
			// 
			this.OS390BuildOpts.AccessibleDescription = resources.GetString("OS390BuildOpts.AccessibleDescription");
			this.OS390BuildOpts.AccessibleName = resources.GetString("OS390BuildOpts.AccessibleName");
			this.OS390BuildOpts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OS390BuildOpts.Anchor")));
			this.OS390BuildOpts.AutoScroll = ((bool)(resources.GetObject("OS390BuildOpts.AutoScroll")));
			this.OS390BuildOpts.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("OS390BuildOpts.AutoScrollMargin")));
			this.OS390BuildOpts.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("OS390BuildOpts.AutoScrollMinSize")));
			this.OS390BuildOpts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OS390BuildOpts.BackgroundImage")));
			this.OS390BuildOpts.Controls.Add(this.LinkOptionsTextField);
			this.OS390BuildOpts.Controls.Add(this.PreLinkOptionsTextField);
			this.OS390BuildOpts.Controls.Add(this.BindOptionsTextField);
			this.OS390BuildOpts.Controls.Add(this.BindOptionsLabel);
			this.OS390BuildOpts.Controls.Add(this.PreLinkOptionsLabel);
			this.OS390BuildOpts.Controls.Add(this.LinkOptionsLabel);
			this.OS390BuildOpts.Controls.Add(this.CompileOptionsTextField);
			this.OS390BuildOpts.Controls.Add(this.PreCompileOptionsTextField);
			this.OS390BuildOpts.Controls.Add(this.BuildOwnerTextField);
			this.OS390BuildOpts.Controls.Add(this.BuildUtilityComboBox);
			this.OS390BuildOpts.Controls.Add(this.BuildOwnerLabel);
			this.OS390BuildOpts.Controls.Add(this.PreCompileOptionsLabel);
			this.OS390BuildOpts.Controls.Add(this.CompileOptionsLabel);
			this.OS390BuildOpts.Controls.Add(this.BuiltUtilieyLabel);
			this.OS390BuildOpts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OS390BuildOpts.Dock")));
			this.OS390BuildOpts.Enabled = ((bool)(resources.GetObject("OS390BuildOpts.Enabled")));
			this.OS390BuildOpts.Font = ((System.Drawing.Font)(resources.GetObject("OS390BuildOpts.Font")));
			this.OS390BuildOpts.ImageIndex = ((int)(resources.GetObject("OS390BuildOpts.ImageIndex")));
			this.OS390BuildOpts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OS390BuildOpts.ImeMode")));
			this.OS390BuildOpts.Location = ((System.Drawing.Point)(resources.GetObject("OS390BuildOpts.Location")));
			this.OS390BuildOpts.Name = "OS390BuildOpts";
			this.OS390BuildOpts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OS390BuildOpts.RightToLeft")));
			this.OS390BuildOpts.Size = ((System.Drawing.Size)(resources.GetObject("OS390BuildOpts.Size")));
			this.OS390BuildOpts.TabIndex = ((int)(resources.GetObject("OS390BuildOpts.TabIndex")));
			this.OS390BuildOpts.Text = resources.GetString("OS390BuildOpts.Text");
			this.OS390BuildOpts.ToolTipText = resources.GetString("OS390BuildOpts.ToolTipText");
			this.OS390BuildOpts.Visible = ((bool)(resources.GetObject("OS390BuildOpts.Visible")));
			// 
			// LinkOptionsTextField
			// 
			this.LinkOptionsTextField.AccessibleDescription = resources.GetString("LinkOptionsTextField.AccessibleDescription");
			this.LinkOptionsTextField.AccessibleName = resources.GetString("LinkOptionsTextField.AccessibleName");
			this.LinkOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkOptionsTextField.Anchor")));
			this.LinkOptionsTextField.AutoSize = ((bool)(resources.GetObject("LinkOptionsTextField.AutoSize")));
			this.LinkOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LinkOptionsTextField.BackgroundImage")));
			this.LinkOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkOptionsTextField.Dock")));
			this.LinkOptionsTextField.Enabled = ((bool)(resources.GetObject("LinkOptionsTextField.Enabled")));
			this.LinkOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("LinkOptionsTextField.Font")));
			this.LinkOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkOptionsTextField.ImeMode")));
			this.LinkOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("LinkOptionsTextField.Location")));
			this.LinkOptionsTextField.MaxLength = ((int)(resources.GetObject("LinkOptionsTextField.MaxLength")));
			this.LinkOptionsTextField.Multiline = ((bool)(resources.GetObject("LinkOptionsTextField.Multiline")));
			this.LinkOptionsTextField.Name = "LinkOptionsTextField";
			this.LinkOptionsTextField.PasswordChar = ((char)(resources.GetObject("LinkOptionsTextField.PasswordChar")));
			this.LinkOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkOptionsTextField.RightToLeft")));
			this.LinkOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("LinkOptionsTextField.ScrollBars")));
			this.LinkOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("LinkOptionsTextField.Size")));
			this.LinkOptionsTextField.TabIndex = ((int)(resources.GetObject("LinkOptionsTextField.TabIndex")));
			this.LinkOptionsTextField.Text = resources.GetString("LinkOptionsTextField.Text");
			this.LinkOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("LinkOptionsTextField.TextAlign")));
			this.LinkOptionsTextField.Visible = ((bool)(resources.GetObject("LinkOptionsTextField.Visible")));
			this.LinkOptionsTextField.WordWrap = ((bool)(resources.GetObject("LinkOptionsTextField.WordWrap")));
			this.LinkOptionsTextField.TextChanged += new System.EventHandler(this.LinkOptionsTextField_TextChanged);
			// 
			// PreLinkOptionsTextField
			// 
			this.PreLinkOptionsTextField.AccessibleDescription = resources.GetString("PreLinkOptionsTextField.AccessibleDescription");
			this.PreLinkOptionsTextField.AccessibleName = resources.GetString("PreLinkOptionsTextField.AccessibleName");
			this.PreLinkOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreLinkOptionsTextField.Anchor")));
			this.PreLinkOptionsTextField.AutoSize = ((bool)(resources.GetObject("PreLinkOptionsTextField.AutoSize")));
			this.PreLinkOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PreLinkOptionsTextField.BackgroundImage")));
			this.PreLinkOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreLinkOptionsTextField.Dock")));
			this.PreLinkOptionsTextField.Enabled = ((bool)(resources.GetObject("PreLinkOptionsTextField.Enabled")));
			this.PreLinkOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("PreLinkOptionsTextField.Font")));
			this.PreLinkOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreLinkOptionsTextField.ImeMode")));
			this.PreLinkOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("PreLinkOptionsTextField.Location")));
			this.PreLinkOptionsTextField.MaxLength = ((int)(resources.GetObject("PreLinkOptionsTextField.MaxLength")));
			this.PreLinkOptionsTextField.Multiline = ((bool)(resources.GetObject("PreLinkOptionsTextField.Multiline")));
			this.PreLinkOptionsTextField.Name = "PreLinkOptionsTextField";
			this.PreLinkOptionsTextField.PasswordChar = ((char)(resources.GetObject("PreLinkOptionsTextField.PasswordChar")));
			this.PreLinkOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreLinkOptionsTextField.RightToLeft")));
			this.PreLinkOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("PreLinkOptionsTextField.ScrollBars")));
			this.PreLinkOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("PreLinkOptionsTextField.Size")));
			this.PreLinkOptionsTextField.TabIndex = ((int)(resources.GetObject("PreLinkOptionsTextField.TabIndex")));
			this.PreLinkOptionsTextField.Text = resources.GetString("PreLinkOptionsTextField.Text");
			this.PreLinkOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PreLinkOptionsTextField.TextAlign")));
			this.PreLinkOptionsTextField.Visible = ((bool)(resources.GetObject("PreLinkOptionsTextField.Visible")));
			this.PreLinkOptionsTextField.WordWrap = ((bool)(resources.GetObject("PreLinkOptionsTextField.WordWrap")));
			this.PreLinkOptionsTextField.TextChanged += new System.EventHandler(this.PreLinkOptionsTextField_TextChanged);
			// 
			// BindOptionsTextField
			// 
			this.BindOptionsTextField.AccessibleDescription = resources.GetString("BindOptionsTextField.AccessibleDescription");
			this.BindOptionsTextField.AccessibleName = resources.GetString("BindOptionsTextField.AccessibleName");
			this.BindOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BindOptionsTextField.Anchor")));
			this.BindOptionsTextField.AutoSize = ((bool)(resources.GetObject("BindOptionsTextField.AutoSize")));
			this.BindOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BindOptionsTextField.BackgroundImage")));
			this.BindOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BindOptionsTextField.Dock")));
			this.BindOptionsTextField.Enabled = ((bool)(resources.GetObject("BindOptionsTextField.Enabled")));
			this.BindOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("BindOptionsTextField.Font")));
			this.BindOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BindOptionsTextField.ImeMode")));
			this.BindOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("BindOptionsTextField.Location")));
			this.BindOptionsTextField.MaxLength = ((int)(resources.GetObject("BindOptionsTextField.MaxLength")));
			this.BindOptionsTextField.Multiline = ((bool)(resources.GetObject("BindOptionsTextField.Multiline")));
			this.BindOptionsTextField.Name = "BindOptionsTextField";
			this.BindOptionsTextField.PasswordChar = ((char)(resources.GetObject("BindOptionsTextField.PasswordChar")));
			this.BindOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BindOptionsTextField.RightToLeft")));
			this.BindOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("BindOptionsTextField.ScrollBars")));
			this.BindOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("BindOptionsTextField.Size")));
			this.BindOptionsTextField.TabIndex = ((int)(resources.GetObject("BindOptionsTextField.TabIndex")));
			this.BindOptionsTextField.Text = resources.GetString("BindOptionsTextField.Text");
			this.BindOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("BindOptionsTextField.TextAlign")));
			this.BindOptionsTextField.Visible = ((bool)(resources.GetObject("BindOptionsTextField.Visible")));
			this.BindOptionsTextField.WordWrap = ((bool)(resources.GetObject("BindOptionsTextField.WordWrap")));
			this.BindOptionsTextField.TextChanged += new System.EventHandler(this.BindOptionsTextField_TextChanged);
			this.BindOptionsTextField.Leave += new System.EventHandler(this.BindOptionsTextField_Leave);
			// 
			// BindOptionsLabel
			// 
			this.BindOptionsLabel.AccessibleDescription = resources.GetString("BindOptionsLabel.AccessibleDescription");
			this.BindOptionsLabel.AccessibleName = resources.GetString("BindOptionsLabel.AccessibleName");
			this.BindOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BindOptionsLabel.Anchor")));
			this.BindOptionsLabel.AutoSize = ((bool)(resources.GetObject("BindOptionsLabel.AutoSize")));
			this.BindOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BindOptionsLabel.Dock")));
			this.BindOptionsLabel.Enabled = ((bool)(resources.GetObject("BindOptionsLabel.Enabled")));
			this.BindOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("BindOptionsLabel.Font")));
			this.BindOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("BindOptionsLabel.Image")));
			this.BindOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BindOptionsLabel.ImageAlign")));
			this.BindOptionsLabel.ImageIndex = ((int)(resources.GetObject("BindOptionsLabel.ImageIndex")));
			this.BindOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BindOptionsLabel.ImeMode")));
			this.BindOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("BindOptionsLabel.Location")));
			this.BindOptionsLabel.Name = "BindOptionsLabel";
			this.BindOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BindOptionsLabel.RightToLeft")));
			this.BindOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("BindOptionsLabel.Size")));
			this.BindOptionsLabel.TabIndex = ((int)(resources.GetObject("BindOptionsLabel.TabIndex")));
			this.BindOptionsLabel.Text = resources.GetString("BindOptionsLabel.Text");
			this.BindOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BindOptionsLabel.TextAlign")));
			this.BindOptionsLabel.Visible = ((bool)(resources.GetObject("BindOptionsLabel.Visible")));
			// 
			// PreLinkOptionsLabel
			// 
			this.PreLinkOptionsLabel.AccessibleDescription = resources.GetString("PreLinkOptionsLabel.AccessibleDescription");
			this.PreLinkOptionsLabel.AccessibleName = resources.GetString("PreLinkOptionsLabel.AccessibleName");
			this.PreLinkOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreLinkOptionsLabel.Anchor")));
			this.PreLinkOptionsLabel.AutoSize = ((bool)(resources.GetObject("PreLinkOptionsLabel.AutoSize")));
			this.PreLinkOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreLinkOptionsLabel.Dock")));
			this.PreLinkOptionsLabel.Enabled = ((bool)(resources.GetObject("PreLinkOptionsLabel.Enabled")));
			this.PreLinkOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("PreLinkOptionsLabel.Font")));
			this.PreLinkOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("PreLinkOptionsLabel.Image")));
			this.PreLinkOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreLinkOptionsLabel.ImageAlign")));
			this.PreLinkOptionsLabel.ImageIndex = ((int)(resources.GetObject("PreLinkOptionsLabel.ImageIndex")));
			this.PreLinkOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreLinkOptionsLabel.ImeMode")));
			this.PreLinkOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("PreLinkOptionsLabel.Location")));
			this.PreLinkOptionsLabel.Name = "PreLinkOptionsLabel";
			this.PreLinkOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreLinkOptionsLabel.RightToLeft")));
			this.PreLinkOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("PreLinkOptionsLabel.Size")));
			this.PreLinkOptionsLabel.TabIndex = ((int)(resources.GetObject("PreLinkOptionsLabel.TabIndex")));
			this.PreLinkOptionsLabel.Text = resources.GetString("PreLinkOptionsLabel.Text");
			this.PreLinkOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreLinkOptionsLabel.TextAlign")));
			this.PreLinkOptionsLabel.Visible = ((bool)(resources.GetObject("PreLinkOptionsLabel.Visible")));
			// 
			// LinkOptionsLabel
			// 
			this.LinkOptionsLabel.AccessibleDescription = resources.GetString("LinkOptionsLabel.AccessibleDescription");
			this.LinkOptionsLabel.AccessibleName = resources.GetString("LinkOptionsLabel.AccessibleName");
			this.LinkOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkOptionsLabel.Anchor")));
			this.LinkOptionsLabel.AutoSize = ((bool)(resources.GetObject("LinkOptionsLabel.AutoSize")));
			this.LinkOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkOptionsLabel.Dock")));
			this.LinkOptionsLabel.Enabled = ((bool)(resources.GetObject("LinkOptionsLabel.Enabled")));
			this.LinkOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("LinkOptionsLabel.Font")));
			this.LinkOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("LinkOptionsLabel.Image")));
			this.LinkOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LinkOptionsLabel.ImageAlign")));
			this.LinkOptionsLabel.ImageIndex = ((int)(resources.GetObject("LinkOptionsLabel.ImageIndex")));
			this.LinkOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkOptionsLabel.ImeMode")));
			this.LinkOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("LinkOptionsLabel.Location")));
			this.LinkOptionsLabel.Name = "LinkOptionsLabel";
			this.LinkOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkOptionsLabel.RightToLeft")));
			this.LinkOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("LinkOptionsLabel.Size")));
			this.LinkOptionsLabel.TabIndex = ((int)(resources.GetObject("LinkOptionsLabel.TabIndex")));
			this.LinkOptionsLabel.Text = resources.GetString("LinkOptionsLabel.Text");
			this.LinkOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LinkOptionsLabel.TextAlign")));
			this.LinkOptionsLabel.Visible = ((bool)(resources.GetObject("LinkOptionsLabel.Visible")));
			this.LinkOptionsLabel.Click += new System.EventHandler(this.LinkOptionsLabel_Click);
			// 
			// CompileOptionsTextField
			// 
			this.CompileOptionsTextField.AccessibleDescription = resources.GetString("CompileOptionsTextField.AccessibleDescription");
			this.CompileOptionsTextField.AccessibleName = resources.GetString("CompileOptionsTextField.AccessibleName");
			this.CompileOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CompileOptionsTextField.Anchor")));
			this.CompileOptionsTextField.AutoSize = ((bool)(resources.GetObject("CompileOptionsTextField.AutoSize")));
			this.CompileOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CompileOptionsTextField.BackgroundImage")));
			this.CompileOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CompileOptionsTextField.Dock")));
			this.CompileOptionsTextField.Enabled = ((bool)(resources.GetObject("CompileOptionsTextField.Enabled")));
			this.CompileOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("CompileOptionsTextField.Font")));
			this.CompileOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CompileOptionsTextField.ImeMode")));
			this.CompileOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("CompileOptionsTextField.Location")));
			this.CompileOptionsTextField.MaxLength = ((int)(resources.GetObject("CompileOptionsTextField.MaxLength")));
			this.CompileOptionsTextField.Multiline = ((bool)(resources.GetObject("CompileOptionsTextField.Multiline")));
			this.CompileOptionsTextField.Name = "CompileOptionsTextField";
			this.CompileOptionsTextField.PasswordChar = ((char)(resources.GetObject("CompileOptionsTextField.PasswordChar")));
			this.CompileOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CompileOptionsTextField.RightToLeft")));
			this.CompileOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("CompileOptionsTextField.ScrollBars")));
			this.CompileOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("CompileOptionsTextField.Size")));
			this.CompileOptionsTextField.TabIndex = ((int)(resources.GetObject("CompileOptionsTextField.TabIndex")));
			this.CompileOptionsTextField.Text = resources.GetString("CompileOptionsTextField.Text");
			this.CompileOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CompileOptionsTextField.TextAlign")));
			this.CompileOptionsTextField.Visible = ((bool)(resources.GetObject("CompileOptionsTextField.Visible")));
			this.CompileOptionsTextField.WordWrap = ((bool)(resources.GetObject("CompileOptionsTextField.WordWrap")));
			this.CompileOptionsTextField.TextChanged += new System.EventHandler(this.CompileOptionsTextField_TextChanged);
			this.CompileOptionsTextField.Leave += new System.EventHandler(this.CompileOptionsTextField_Leave);
			// 
			// PreCompileOptionsTextField
			// 
			this.PreCompileOptionsTextField.AccessibleDescription = resources.GetString("PreCompileOptionsTextField.AccessibleDescription");
			this.PreCompileOptionsTextField.AccessibleName = resources.GetString("PreCompileOptionsTextField.AccessibleName");
			this.PreCompileOptionsTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreCompileOptionsTextField.Anchor")));
			this.PreCompileOptionsTextField.AutoSize = ((bool)(resources.GetObject("PreCompileOptionsTextField.AutoSize")));
			this.PreCompileOptionsTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PreCompileOptionsTextField.BackgroundImage")));
			this.PreCompileOptionsTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreCompileOptionsTextField.Dock")));
			this.PreCompileOptionsTextField.Enabled = ((bool)(resources.GetObject("PreCompileOptionsTextField.Enabled")));
			this.PreCompileOptionsTextField.Font = ((System.Drawing.Font)(resources.GetObject("PreCompileOptionsTextField.Font")));
			this.PreCompileOptionsTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreCompileOptionsTextField.ImeMode")));
			this.PreCompileOptionsTextField.Location = ((System.Drawing.Point)(resources.GetObject("PreCompileOptionsTextField.Location")));
			this.PreCompileOptionsTextField.MaxLength = ((int)(resources.GetObject("PreCompileOptionsTextField.MaxLength")));
			this.PreCompileOptionsTextField.Multiline = ((bool)(resources.GetObject("PreCompileOptionsTextField.Multiline")));
			this.PreCompileOptionsTextField.Name = "PreCompileOptionsTextField";
			this.PreCompileOptionsTextField.PasswordChar = ((char)(resources.GetObject("PreCompileOptionsTextField.PasswordChar")));
			this.PreCompileOptionsTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreCompileOptionsTextField.RightToLeft")));
			this.PreCompileOptionsTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("PreCompileOptionsTextField.ScrollBars")));
			this.PreCompileOptionsTextField.Size = ((System.Drawing.Size)(resources.GetObject("PreCompileOptionsTextField.Size")));
			this.PreCompileOptionsTextField.TabIndex = ((int)(resources.GetObject("PreCompileOptionsTextField.TabIndex")));
			this.PreCompileOptionsTextField.Text = resources.GetString("PreCompileOptionsTextField.Text");
			this.PreCompileOptionsTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PreCompileOptionsTextField.TextAlign")));
			this.PreCompileOptionsTextField.Visible = ((bool)(resources.GetObject("PreCompileOptionsTextField.Visible")));
			this.PreCompileOptionsTextField.WordWrap = ((bool)(resources.GetObject("PreCompileOptionsTextField.WordWrap")));
			this.PreCompileOptionsTextField.TextChanged += new System.EventHandler(this.PreCompileOptionsTextField_TextChanged);
			// 
			// BuildOwnerTextField
			// 
			this.BuildOwnerTextField.AccessibleDescription = resources.GetString("BuildOwnerTextField.AccessibleDescription");
			this.BuildOwnerTextField.AccessibleName = resources.GetString("BuildOwnerTextField.AccessibleName");
			this.BuildOwnerTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuildOwnerTextField.Anchor")));
			this.BuildOwnerTextField.AutoSize = ((bool)(resources.GetObject("BuildOwnerTextField.AutoSize")));
			this.BuildOwnerTextField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BuildOwnerTextField.BackgroundImage")));
			this.BuildOwnerTextField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuildOwnerTextField.Dock")));
			this.BuildOwnerTextField.Enabled = ((bool)(resources.GetObject("BuildOwnerTextField.Enabled")));
			this.BuildOwnerTextField.Font = ((System.Drawing.Font)(resources.GetObject("BuildOwnerTextField.Font")));
			this.BuildOwnerTextField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuildOwnerTextField.ImeMode")));
			this.BuildOwnerTextField.Location = ((System.Drawing.Point)(resources.GetObject("BuildOwnerTextField.Location")));
			this.BuildOwnerTextField.MaxLength = ((int)(resources.GetObject("BuildOwnerTextField.MaxLength")));
			this.BuildOwnerTextField.Multiline = ((bool)(resources.GetObject("BuildOwnerTextField.Multiline")));
			this.BuildOwnerTextField.Name = "BuildOwnerTextField";
			this.BuildOwnerTextField.PasswordChar = ((char)(resources.GetObject("BuildOwnerTextField.PasswordChar")));
			this.BuildOwnerTextField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuildOwnerTextField.RightToLeft")));
			this.BuildOwnerTextField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("BuildOwnerTextField.ScrollBars")));
			this.BuildOwnerTextField.Size = ((System.Drawing.Size)(resources.GetObject("BuildOwnerTextField.Size")));
			this.BuildOwnerTextField.TabIndex = ((int)(resources.GetObject("BuildOwnerTextField.TabIndex")));
			this.BuildOwnerTextField.Text = resources.GetString("BuildOwnerTextField.Text");
			this.BuildOwnerTextField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("BuildOwnerTextField.TextAlign")));
			this.BuildOwnerTextField.Visible = ((bool)(resources.GetObject("BuildOwnerTextField.Visible")));
			this.BuildOwnerTextField.WordWrap = ((bool)(resources.GetObject("BuildOwnerTextField.WordWrap")));
			this.BuildOwnerTextField.TextChanged += new System.EventHandler(this.BuildOwnerTextField_TextChanged);
			// 
			// BuildUtilityComboBox
			// 
			this.BuildUtilityComboBox.AccessibleDescription = resources.GetString("BuildUtilityComboBox.AccessibleDescription");
			this.BuildUtilityComboBox.AccessibleName = resources.GetString("BuildUtilityComboBox.AccessibleName");
			this.BuildUtilityComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuildUtilityComboBox.Anchor")));
			this.BuildUtilityComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BuildUtilityComboBox.BackgroundImage")));
			this.BuildUtilityComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuildUtilityComboBox.Dock")));
			this.BuildUtilityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.BuildUtilityComboBox.Enabled = ((bool)(resources.GetObject("BuildUtilityComboBox.Enabled")));
			this.BuildUtilityComboBox.Font = ((System.Drawing.Font)(resources.GetObject("BuildUtilityComboBox.Font")));
			this.BuildUtilityComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuildUtilityComboBox.ImeMode")));
			this.BuildUtilityComboBox.IntegralHeight = ((bool)(resources.GetObject("BuildUtilityComboBox.IntegralHeight")));
			this.BuildUtilityComboBox.ItemHeight = ((int)(resources.GetObject("BuildUtilityComboBox.ItemHeight")));
			this.BuildUtilityComboBox.Location = ((System.Drawing.Point)(resources.GetObject("BuildUtilityComboBox.Location")));
			this.BuildUtilityComboBox.MaxDropDownItems = ((int)(resources.GetObject("BuildUtilityComboBox.MaxDropDownItems")));
			this.BuildUtilityComboBox.MaxLength = ((int)(resources.GetObject("BuildUtilityComboBox.MaxLength")));
			this.BuildUtilityComboBox.Name = "BuildUtilityComboBox";
			this.BuildUtilityComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuildUtilityComboBox.RightToLeft")));
			this.BuildUtilityComboBox.Size = ((System.Drawing.Size)(resources.GetObject("BuildUtilityComboBox.Size")));
			this.BuildUtilityComboBox.Sorted = true;
			this.BuildUtilityComboBox.TabIndex = ((int)(resources.GetObject("BuildUtilityComboBox.TabIndex")));
			this.BuildUtilityComboBox.Text = resources.GetString("BuildUtilityComboBox.Text");
			this.BuildUtilityComboBox.Visible = ((bool)(resources.GetObject("BuildUtilityComboBox.Visible")));
			this.BuildUtilityComboBox.SelectedIndexChanged += new System.EventHandler(this.BuildUtilityComboBox_SelectedIndexChanged);
			this.BuildUtilityComboBox.Leave += new System.EventHandler(this.BuildUtilityComboBox_Leave);
			// 
			// BuildOwnerLabel
			// 
			this.BuildOwnerLabel.AccessibleDescription = resources.GetString("BuildOwnerLabel.AccessibleDescription");
			this.BuildOwnerLabel.AccessibleName = resources.GetString("BuildOwnerLabel.AccessibleName");
			this.BuildOwnerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuildOwnerLabel.Anchor")));
			this.BuildOwnerLabel.AutoSize = ((bool)(resources.GetObject("BuildOwnerLabel.AutoSize")));
			this.BuildOwnerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuildOwnerLabel.Dock")));
			this.BuildOwnerLabel.Enabled = ((bool)(resources.GetObject("BuildOwnerLabel.Enabled")));
			this.BuildOwnerLabel.Font = ((System.Drawing.Font)(resources.GetObject("BuildOwnerLabel.Font")));
			this.BuildOwnerLabel.Image = ((System.Drawing.Image)(resources.GetObject("BuildOwnerLabel.Image")));
			this.BuildOwnerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuildOwnerLabel.ImageAlign")));
			this.BuildOwnerLabel.ImageIndex = ((int)(resources.GetObject("BuildOwnerLabel.ImageIndex")));
			this.BuildOwnerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuildOwnerLabel.ImeMode")));
			this.BuildOwnerLabel.Location = ((System.Drawing.Point)(resources.GetObject("BuildOwnerLabel.Location")));
			this.BuildOwnerLabel.Name = "BuildOwnerLabel";
			this.BuildOwnerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuildOwnerLabel.RightToLeft")));
			this.BuildOwnerLabel.Size = ((System.Drawing.Size)(resources.GetObject("BuildOwnerLabel.Size")));
			this.BuildOwnerLabel.TabIndex = ((int)(resources.GetObject("BuildOwnerLabel.TabIndex")));
			this.BuildOwnerLabel.Text = resources.GetString("BuildOwnerLabel.Text");
			this.BuildOwnerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuildOwnerLabel.TextAlign")));
			this.BuildOwnerLabel.Visible = ((bool)(resources.GetObject("BuildOwnerLabel.Visible")));
			// 
			// PreCompileOptionsLabel
			// 
			this.PreCompileOptionsLabel.AccessibleDescription = resources.GetString("PreCompileOptionsLabel.AccessibleDescription");
			this.PreCompileOptionsLabel.AccessibleName = resources.GetString("PreCompileOptionsLabel.AccessibleName");
			this.PreCompileOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PreCompileOptionsLabel.Anchor")));
			this.PreCompileOptionsLabel.AutoSize = ((bool)(resources.GetObject("PreCompileOptionsLabel.AutoSize")));
			this.PreCompileOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PreCompileOptionsLabel.Dock")));
			this.PreCompileOptionsLabel.Enabled = ((bool)(resources.GetObject("PreCompileOptionsLabel.Enabled")));
			this.PreCompileOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("PreCompileOptionsLabel.Font")));
			this.PreCompileOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("PreCompileOptionsLabel.Image")));
			this.PreCompileOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreCompileOptionsLabel.ImageAlign")));
			this.PreCompileOptionsLabel.ImageIndex = ((int)(resources.GetObject("PreCompileOptionsLabel.ImageIndex")));
			this.PreCompileOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PreCompileOptionsLabel.ImeMode")));
			this.PreCompileOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("PreCompileOptionsLabel.Location")));
			this.PreCompileOptionsLabel.Name = "PreCompileOptionsLabel";
			this.PreCompileOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PreCompileOptionsLabel.RightToLeft")));
			this.PreCompileOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("PreCompileOptionsLabel.Size")));
			this.PreCompileOptionsLabel.TabIndex = ((int)(resources.GetObject("PreCompileOptionsLabel.TabIndex")));
			this.PreCompileOptionsLabel.Text = resources.GetString("PreCompileOptionsLabel.Text");
			this.PreCompileOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PreCompileOptionsLabel.TextAlign")));
			this.PreCompileOptionsLabel.Visible = ((bool)(resources.GetObject("PreCompileOptionsLabel.Visible")));
			// 
			// CompileOptionsLabel
			// 
			this.CompileOptionsLabel.AccessibleDescription = resources.GetString("CompileOptionsLabel.AccessibleDescription");
			this.CompileOptionsLabel.AccessibleName = resources.GetString("CompileOptionsLabel.AccessibleName");
			this.CompileOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CompileOptionsLabel.Anchor")));
			this.CompileOptionsLabel.AutoSize = ((bool)(resources.GetObject("CompileOptionsLabel.AutoSize")));
			this.CompileOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CompileOptionsLabel.Dock")));
			this.CompileOptionsLabel.Enabled = ((bool)(resources.GetObject("CompileOptionsLabel.Enabled")));
			this.CompileOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("CompileOptionsLabel.Font")));
			this.CompileOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("CompileOptionsLabel.Image")));
			this.CompileOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CompileOptionsLabel.ImageAlign")));
			this.CompileOptionsLabel.ImageIndex = ((int)(resources.GetObject("CompileOptionsLabel.ImageIndex")));
			this.CompileOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CompileOptionsLabel.ImeMode")));
			this.CompileOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("CompileOptionsLabel.Location")));
			this.CompileOptionsLabel.Name = "CompileOptionsLabel";
			this.CompileOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CompileOptionsLabel.RightToLeft")));
			this.CompileOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("CompileOptionsLabel.Size")));
			this.CompileOptionsLabel.TabIndex = ((int)(resources.GetObject("CompileOptionsLabel.TabIndex")));
			this.CompileOptionsLabel.Text = resources.GetString("CompileOptionsLabel.Text");
			this.CompileOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CompileOptionsLabel.TextAlign")));
			this.CompileOptionsLabel.Visible = ((bool)(resources.GetObject("CompileOptionsLabel.Visible")));
			// 
			// BuiltUtilieyLabel
			// 
			this.BuiltUtilieyLabel.AccessibleDescription = resources.GetString("BuiltUtilieyLabel.AccessibleDescription");
			this.BuiltUtilieyLabel.AccessibleName = resources.GetString("BuiltUtilieyLabel.AccessibleName");
			this.BuiltUtilieyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BuiltUtilieyLabel.Anchor")));
			this.BuiltUtilieyLabel.AutoSize = ((bool)(resources.GetObject("BuiltUtilieyLabel.AutoSize")));
			this.BuiltUtilieyLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BuiltUtilieyLabel.Dock")));
			this.BuiltUtilieyLabel.Enabled = ((bool)(resources.GetObject("BuiltUtilieyLabel.Enabled")));
			this.BuiltUtilieyLabel.Font = ((System.Drawing.Font)(resources.GetObject("BuiltUtilieyLabel.Font")));
			this.BuiltUtilieyLabel.Image = ((System.Drawing.Image)(resources.GetObject("BuiltUtilieyLabel.Image")));
			this.BuiltUtilieyLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuiltUtilieyLabel.ImageAlign")));
			this.BuiltUtilieyLabel.ImageIndex = ((int)(resources.GetObject("BuiltUtilieyLabel.ImageIndex")));
			this.BuiltUtilieyLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BuiltUtilieyLabel.ImeMode")));
			this.BuiltUtilieyLabel.Location = ((System.Drawing.Point)(resources.GetObject("BuiltUtilieyLabel.Location")));
			this.BuiltUtilieyLabel.Name = "BuiltUtilieyLabel";
			this.BuiltUtilieyLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BuiltUtilieyLabel.RightToLeft")));
			this.BuiltUtilieyLabel.Size = ((System.Drawing.Size)(resources.GetObject("BuiltUtilieyLabel.Size")));
			this.BuiltUtilieyLabel.TabIndex = ((int)(resources.GetObject("BuiltUtilieyLabel.TabIndex")));
			this.BuiltUtilieyLabel.Text = resources.GetString("BuiltUtilieyLabel.Text");
			this.BuiltUtilieyLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BuiltUtilieyLabel.TextAlign")));
			this.BuiltUtilieyLabel.Visible = ((bool)(resources.GetObject("BuiltUtilieyLabel.Visible")));
			// 
			// OS390Options
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.OS390BuildOptions);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "OS390Options";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.OS390Options_Load);
			this.OS390BuildOptions.ResumeLayout(false);
			this.OS390CreateOPTs.ResumeLayout(false);
			this.OS390BuildOpts.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Fills each label from the message resources and reuses that text as the accessible name
		/// and description of the matching input. It then adds the three external security choices
		/// and fills the build utility list from the current settings.
		/// </summary>
		private void putUpAllTheLabelsAndDefaultValues()
		{
			RuntimeOptionsLabel.Text = CNLS.loadString("CTL_RUNTIME_OPTIONS");
			RunTimeOptionsTextField.AccessibleDescription = RuntimeOptionsLabel.Text;
			RunTimeOptionsTextField.AccessibleName = RuntimeOptionsLabel.Text;

			WMLEnvLabel.Text = CNLS.loadString("CTL_WLM_ENV");
			WMLTextField.AccessibleDescription = WMLEnvLabel.Text;
			WMLTextField.AccessibleName = WMLEnvLabel.Text;

			StayResidentCheckBox.Text = CNLS.loadString("CTL_STAY_RESIDENT");
			StayResidentCheckBox.AccessibleDescription = StayResidentCheckBox.Text;
			StayResidentCheckBox.AccessibleName = StayResidentCheckBox.Text;

			ExternalSecurityLabel.Text = CNLS.loadString("CTL_EXTERNAL_SECURITY");
			ExternalUtilityComboBox.AccessibleDescription = CNLS.loadString("CTL_EXTERNAL_SECURITY");
			ExternalUtilityComboBox.AccessibleName = CNLS.loadString("CTL_EXTERNAL_SECURITY");

			BuiltUtilieyLabel.Text = CNLS.loadString("CTL_BUILD_UTILITY");
			BuildUtilityComboBox.AccessibleDescription = CNLS.loadString("CTL_BUILD_UTILITY");
			BuildUtilityComboBox.AccessibleName = CNLS.loadString("CTL_BUILD_UTILITY");

			CompileOptionsLabel.Text = CNLS.loadString("CTL_COMPILE_OPTIONS");
			CompileOptionsTextField.AccessibleDescription = CompileOptionsLabel.Text;
			CompileOptionsTextField.AccessibleName = CompileOptionsLabel.Text;

			BuildOwnerLabel.Text = CNLS.loadString("CTL_BUILD_OWNER");
			BuildOwnerTextField.AccessibleName = CNLS.loadString("CTL_BUILD_OWNER");
			BuildOwnerTextField.AccessibleDescription = CNLS.loadString("CTL_BUILD_OWNER");

			PreCompileOptionsLabel.Text = CNLS.loadString("CTL_PRECOMPILE_OPTIONS");
			PreCompileOptionsTextField.AccessibleDescription = CNLS.loadString("CTL_PRECOMPILE_OPTIONS");
			PreCompileOptionsTextField.AccessibleName = CNLS.loadString("CTL_PRECOMPILE_OPTIONS");

			PreLinkOptionsLabel.Text = CNLS.loadString("CTL_PRELINK_OPTIONS");
			PreLinkOptionsTextField.AccessibleDescription = CNLS.loadString("CTL_PRELINK_OPTIONS");
			PreLinkOptionsTextField.AccessibleName = CNLS.loadString("CTL_PRELINK_OPTIONS");

			LinkOptionsLabel.Text = CNLS.loadString("CTL_LINK_OPTIONS");
			LinkOptionsTextField.AccessibleDescription = CNLS.loadString("CTL_LINK_OPTIONS");
			LinkOptionsTextField.AccessibleName = CNLS.loadString("CTL_LINK_OPTIONS");

			BindOptionsLabel.Text = CNLS.loadString("CTL_BIND_OPTIONS");
			BindOptionsTextField.AccessibleDescription = CNLS.loadString("CTL_BIND_OPTIONS");
			BindOptionsTextField.AccessibleName = CNLS.loadString("CTL_BIND_OPTIONS");

			OS390CreateOPTs.Text = GUtilities.GetTheMessageString("CTL_STORED_PROCEDURE");
			OS390BuildOpts.Text = GUtilities.GetTheMessageString("CTL_BUILD_OPTIONS");
			
			ExternalUtilityComboBox.Items.Add(OS390Settings.CTL_UTIL_DB2);
			ExternalUtilityComboBox.Items.Add(OS390Settings.CTL_UTIL_USER);
			ExternalUtilityComboBox.Items.Add(OS390Settings.CTL_UTIL_DEFINER);

			// Assigning the settings object's own list back to itself runs the property setter,
			// which fills the combo box with the list's keys.
			BuildUtilityList = m_os390Setting.OS390BuildUtilityList;

			// Setting the text raises RunTimeOptionsTextField_TextChanged, which returns at once
			// when the stored value is already trimmed.
			RunTimeOptionsTextField.Text = m_os390Setting.OS390RunTimeOptions;
		}

        private void WMLTextField_TextChanged(object sender, System.EventArgs e)
        {
			m_os390Setting.OS390WLMEnv = WMLTextField.Text;
        }

        private void ExternalUtilityComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			m_os390Setting.OS390ExternalUtility = (string)ExternalUtilityComboBox.SelectedItem;
        }

        private void StayResidentCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
			m_os390Setting.OS390StayResident = StayResidentCheckBox.Checked;
        }

        /// <summary>
        /// Stores the trimmed text and writes it back to the box. The write-back raises this
        /// handler again, and the equality check stops it there. For example, typing "A " stores
        /// "A", resets the box to "A", and the second call finds "A" equal and returns.
        /// </summary>
        private void RunTimeOptionsTextField_TextChanged(object sender, System.EventArgs e)
        {
			if (RunTimeOptionsTextField.Text.Trim().Equals(m_os390Setting.OS390RunTimeOptions))
				return;
			m_os390Setting.OS390RunTimeOptions = RunTimeOptionsTextField.Text.Trim();
			RunTimeOptionsTextField.Text = m_os390Setting.OS390RunTimeOptions;
        }

        /// <summary>
        /// Stores the raw text with no trimming, unlike the runtime, compile and bind handlers.
        /// </summary>
        private void BuildOwnerTextField_TextChanged(object sender, System.EventArgs e)
        {
			m_os390Setting.OS390BuildOwner = BuildOwnerTextField.Text;
        }

        private void PreCompileOptionsTextField_TextChanged(object sender, System.EventArgs e)
        {
			m_os390Setting.OS390PreCompileOptions = PreCompileOptionsTextField.Text;
        }

        /// <summary>
        /// Trims the same way as the runtime options handler, and the equality check again ends the
        /// second call made by the write-back.
        /// </summary>
        private void CompileOptionsTextField_TextChanged(object sender, System.EventArgs e)
        {
			if (CompileOptionsTextField.Text.Trim().Equals(m_os390Setting.OS390CompileOptions))
				return;
			m_os390Setting.OS390CompileOptions = CompileOptionsTextField.Text.Trim();
			CompileOptionsTextField.Text = m_os390Setting.OS390CompileOptions;
        }

        private void PreLinkOptionsTextField_TextChanged(object sender, System.EventArgs e)
        {
			m_os390Setting.OS390PreLinkOptions = PreLinkOptionsTextField.Text;
		}

        private void LinkOptionsTextField_TextChanged(object sender, System.EventArgs e)
        {
			m_os390Setting.OS390LinkOptions = LinkOptionsTextField.Text;
        }

        /// <summary>
        /// Trims the same way as the runtime options handler; the early return keeps the write-back
        /// from looping.
        /// </summary>
        private void BindOptionsTextField_TextChanged(object sender, System.EventArgs e)
        {
			if (BindOptionsTextField.Text.Trim().Equals(m_os390Setting.OS390BindOptions))
				return;
			m_os390Setting.OS390BindOptions = BindOptionsTextField.Text.Trim();
			BindOptionsTextField.Text = m_os390Setting.OS390BindOptions;
		}

		/// <summary>
		/// Refresh here is Control.Refresh, which repaints the control; it does not reload values
		/// from the settings object.
		/// </summary>
		private void OS390Options_Load(object sender, System.EventArgs e)
		{
			// Used for refreshing
			Refresh();
		}

		/// <summary>
		/// Reassigns the current object so that every control shows its values again, in the same
		/// way as RefreshControls.
		/// </summary>
		public void ForcedSelfUpdate()
		{
			OS390SetupObject = m_os390Setting;
		}

		/// <summary>
		/// The setter stores the list and rebuilds the combo box from its keys, which come out in
		/// the SortedList's sorted order. Each key is cast to string, so a key of another type
		/// throws InvalidCastException.
		/// </summary>
		private SortedList BuildUtilityList
		{
			get { return m_os390Setting.OS390BuildUtilityList; }
			set
			{
				m_os390Setting.OS390BuildUtilityList = value;
				BuildUtilityComboBox.Items.Clear();
				IEnumerator myEnumerator = m_os390Setting.OS390BuildUtilityList.Keys.GetEnumerator();
				while (myEnumerator.MoveNext())
				{
					string key = (string)myEnumerator.Current;
					BuildUtilityComboBox.Items.Add(key);
				}
			}
		}

		private string RunTimeOptions
		{
			get { return m_os390Setting.OS390RunTimeOptions;}
			// The chained assignment sets the text box first, which raises its TextChanged
			// handler, and then stores value in the settings object.
			set { m_os390Setting.OS390RunTimeOptions = RunTimeOptionsTextField.Text=value; }
		}

		private string WLMEnv
		{
			get { return m_os390Setting.OS390WLMEnv;}
			set { m_os390Setting.OS390WLMEnv = WMLTextField.Text=value; }
		}

		private string ExternalUtility
		{
			get { return m_os390Setting.OS390ExternalUtility; }
			set
			{
				// Selecting the item raises ExternalUtilityComboBox_SelectedIndexChanged before
				// the value is stored directly on the next line.
				ExternalUtilityComboBox.SelectedItem = value;
				m_os390Setting.OS390ExternalUtility = value;
			}
		}

		private bool StayResident
		{
			get { return m_os390Setting.OS390StayResident;}
			set
			{
				// Changing Checked raises StayResidentCheckBox_CheckedChanged, which stores the
				// same value that the next line stores.
				StayResidentCheckBox.Checked = value;
				m_os390Setting.OS390StayResident = value;
			}
		}

		private string BuildUtility
		{
			get { return m_os390Setting.OS390BuildUtility; }
			set
			{			
				// The items must already be in the list for this selection to match, which is why
				// OS390SetupObject sets BuildUtilityList first.
				BuildUtilityComboBox.SelectedItem = value;
				m_os390Setting.OS390BuildUtility = value;
			}
		}

		private string BuildOwner
		{
			get { return m_os390Setting.OS390BuildOwner;}
			set { m_os390Setting.OS390BuildOwner = BuildOwnerTextField.Text=value; }
		}
		private string PreCompileOptions
		{
			get {return m_os390Setting.OS390PreCompileOptions; }
			set { m_os390Setting.OS390PreCompileOptions = PreCompileOptionsTextField.Text=value; }
        }

		private string CompileOptions
		{
			get { return m_os390Setting.OS390CompileOptions; }
			set { m_os390Setting.OS390CompileOptions = CompileOptionsTextField.Text=value; }
        }

		private string PreLinkOptions
		{
			get { return m_os390Setting.OS390PreLinkOptions; }
			set {m_os390Setting.OS390PreLinkOptions = PreLinkOptionsTextField.Text=value; }
        }

		private string LinkOptions
		{
			get { return m_os390Setting.OS390LinkOptions; }
			set { m_os390Setting.OS390LinkOptions = LinkOptionsTextField.Text=value; }
        }

		private string BindOptions
		{
			get { return m_os390Setting.OS390BindOptions;}
			set { m_os390Setting.OS390BindOptions = BindOptionsTextField.Text=value; }
        }

		public void RefreshControls()
		{
			// An effective means of refreshing is re-setting the object
			OS390SetupObject = m_os390Setting;
		}

		/// <summary>
		/// The setter replaces m_os390Setting before it touches any control, so the change handlers
		/// those writes raise store into the new object. BuildUtilityList is set before
		/// BuildUtility so that the selected name is already among the items. Passing null throws
		/// NullReferenceException at the first value read.
		/// </summary>
		public IBM.Data.Tools.BravoZa.OS390Settings OS390SetupObject
		{
			get { return m_os390Setting;}
			set
			{
				m_os390Setting = value;
				RunTimeOptions = value.OS390RunTimeOptions;
				WLMEnv = value.OS390WLMEnv;
				ExternalUtility = value.OS390ExternalUtility;
				StayResident = value.OS390StayResident;
				BuildOwner = value.OS390BuildOwner;
				PreCompileOptions = value.OS390PreCompileOptions;
				CompileOptions = value.OS390CompileOptions;
				PreLinkOptions = value.OS390PreLinkOptions;
				LinkOptions = value.OS390LinkOptions;
				BindOptions = value.OS390BindOptions;
				BuildUtilityList = value.OS390BuildUtilityList;
				BuildUtility = value.OS390BuildUtility;
			}
        }

		/// <summary>
		/// Normalizes what the user typed and adds new names to the list. Empty text is replaced by
		/// the stored utility. Other text is trimmed and uppercased, so " abc" becomes "ABC". The
		/// result is written back, and if no item equals it, it is added to the combo box and
		/// selected. It is also added to the settings list with the name as both key and value.
		/// </summary>
		private void BuildUtilityComboBox_Leave(object sender, System.EventArgs e)
		{
			// Only add an entry if the object is not null
			if (m_os390Setting == null)
			{
				return;
			}
			if (BuildUtilityComboBox.Text == null || BuildUtilityComboBox.Text == "")
			{
				BuildUtilityComboBox.Text = m_os390Setting.OS390BuildUtility;
				return;
			}

			// Store the built utility (in the object that will be displayed next)
			m_os390Setting.OS390BuildUtility = BuildUtilityComboBox.Text.Trim().ToUpperInvariant();
			BuildUtilityComboBox.Text = m_os390Setting.OS390BuildUtility;
			if (BuildUtilityComboBox.Items.Contains(m_os390Setting.OS390BuildUtility.Trim().ToUpperInvariant()))
			{
				return;
			}
			else
			{
				BuildUtilityComboBox.Items.Add(m_os390Setting.OS390BuildUtility);
				BuildUtilityComboBox.SelectedItem = m_os390Setting.OS390BuildUtility;
				// SortedList.Add throws ArgumentException on a duplicate key, so this call relies
				// on the combo items matching the list keys that the property setter copied from
				// it.
				m_os390Setting.OS390BuildUtilityList.Add(m_os390Setting.OS390BuildUtility,m_os390Setting.OS390BuildUtility);
			}		
		}

		private void BuildUtilityComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the trimmed text but does not uppercase it; the uppercase form is stored only
			// when the box loses focus.
			m_os390Setting.OS390BuildUtility = BuildUtilityComboBox.Text.Trim();
		}

		private void LinkOptionsLabel_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Returns the settings serialized by ToXML with its flag set to true, rather than a
		/// readable description of the control.
		/// </summary>
		public override string ToString()
		{
			return m_os390Setting.ToXML(true);
		}
		
		/// <summary>
		/// Adds forcedValue to a comma-separated field unless the text already contains it. An
		/// empty or blank field is replaced by forcedValue. Otherwise the value is appended after a
		/// comma, so "A,B" with "C" becomes "A,B,C". The check is a plain substring search, so with
		/// "B" the field stays "A,B", and so would "AB".
		/// </summary>
		private void forceTheValue(System.Windows.Forms.TextBox field, string forcedValue)
		{
			// first set the string I'll be adding to the value of the field
			string stringToBeAdded = forcedValue;

			// get the current value of the field and check if we are checking an empty string
			string fieldString = field.Text;

			// if the current value of the field is null, just set the forced value
			if (fieldString == null)
			{
				field.Text = stringToBeAdded;
				return;
			}

			// trim the white space out
			fieldString = fieldString.Trim();

			// now check if the current value of the field is empty

			if (fieldString == "")
			{
				field.Text = stringToBeAdded;
				return;
			}

			// if the string is already in we don't add it
			if (stringToBeAdded != null && fieldString.IndexOf(stringToBeAdded) == -1)
			{
				// add the value
				field.Text = field.Text + "," + stringToBeAdded;
			}
		}

		private void CompileOptionsTextField_Leave(object sender, System.EventArgs e)
		{
		}

		private void BindOptionsTextField_Leave(object sender, System.EventArgs e)
		{

		}

		private void RunTimeOptionsTextField_Leave(object sender, System.EventArgs e)
		{

		}
	}
}
