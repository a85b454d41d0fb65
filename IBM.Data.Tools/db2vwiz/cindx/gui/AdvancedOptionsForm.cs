/*
 * Builds a dialog for index options: two check boxes, two numeric spinners (both starting at 10)
 * and OK, Cancel and Help buttons. The constructor first lays out every control from the form's
 * resources, then overwrites the title and control texts with localized strings and copies those
 * texts into the accessibility names. OK and Cancel record the outcome in DlgResult and close the
 * form. The caller reads DlgResult and the public controls after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using IBM.Data.Tools.db2vutlx;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vwiz;

namespace IBM.Data.Tools.db2vwiz.cindx.gui {
	public class AdvancedOptionsForm : System.Windows.Forms.Form {
		public System.Windows.Forms.Button okButton;
		public System.Windows.Forms.Button closeButton;
		public System.Windows.Forms.Button helpButton;
		public System.Windows.Forms.CheckBox reverseScansCheckBox;
		public System.Windows.Forms.CheckBox clusterCheckBox;
		public System.Windows.Forms.Label usedSpaceLabel;
		public System.Windows.Forms.NumericUpDown freeSpaceNumericUpDown;
		public System.Windows.Forms.NumericUpDown usedSpaceNumericUpDown;
		public System.Windows.Forms.Label freeSpaceLabel;
		/// <summary>
		/// Starts false and is set to true only by the OK handler, so any close that bypasses
		/// okButton_Click reads as cancelled.
		/// </summary>
		private bool m_dlgResult;
		public System.Windows.Forms.Label indexOptionsLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public AdvancedOptionsForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because putUpLabels writes to the controls
			// created there and replaces the texts loaded from resources.
			internalInitialization(); 
		}
		
		private void internalInitialization() {				
			putUpLabels();		
		}
		
		private void putUpLabels() {
			IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);
			IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForControl(this);

			IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.index.advancedoptions");
			Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("ADV_OPTIONS_TITLEBAR");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("ADV_OPTIONS_SPECIFY_INDEX_OPTIONS", this.indexOptionsLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("ADV_OPTIONS_CLUSTER", this.clusterCheckBox);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("ADV_OPTIONS_REVERSE_SCANS", this.reverseScansCheckBox);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("ADV_OPTIONS_FREE_SPACE",  this.freeSpaceLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("ADV_OPTIONS_USED_SPACE",  this.usedSpaceLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("BTN_OK_TEXT",  this.okButton);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("BTN_CANCEL_TEXT",  this.closeButton);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("BTN_HELP_TEXT", this.helpButton);
			// These lines copy the text just loaded by the calls above, so they must stay after
			// them. The spinners show no text of their own, so they take the text of the label
			// beside them.
			AccessibleDescription = indexOptionsLabel.Text;
			AccessibleName = indexOptionsLabel.Text;			
			clusterCheckBox.AccessibleDescription = clusterCheckBox.Text;
			clusterCheckBox.AccessibleName = clusterCheckBox.Text;			
			reverseScansCheckBox.AccessibleDescription = reverseScansCheckBox.Text;
			reverseScansCheckBox.AccessibleName = reverseScansCheckBox.Text;
			freeSpaceNumericUpDown.AccessibleDescription = freeSpaceLabel.Text;
			freeSpaceNumericUpDown.AccessibleName = freeSpaceLabel.Text;			
			usedSpaceNumericUpDown.AccessibleDescription = usedSpaceLabel.Text;
			usedSpaceNumericUpDown.AccessibleName = usedSpaceLabel.Text;
			okButton.AccessibleDescription = okButton.Text;
			okButton.AccessibleName = okButton.Text;
			closeButton.AccessibleDescription = closeButton.Text;
			closeButton.AccessibleName = closeButton.Text;
			helpButton.AccessibleDescription = helpButton.Text;
			helpButton.AccessibleName = helpButton.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Managed child components are released only on an explicit Dispose, not from the
			// finalizer path.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AdvancedOptionsForm));
			this.helpButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.reverseScansCheckBox = new System.Windows.Forms.CheckBox();
			this.clusterCheckBox = new System.Windows.Forms.CheckBox();
			this.usedSpaceLabel = new System.Windows.Forms.Label();
			this.freeSpaceNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.usedSpaceNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.freeSpaceLabel = new System.Windows.Forms.Label();
			this.indexOptionsLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.freeSpaceNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.usedSpaceNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// helpButton
			// 
			this.helpButton.AccessibleDescription = resources.GetString("helpButton.AccessibleDescription");
			this.helpButton.AccessibleName = resources.GetString("helpButton.AccessibleName");
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("helpButton.Anchor")));
			this.helpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpButton.BackgroundImage")));
			this.helpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("helpButton.Dock")));
			this.helpButton.Enabled = ((bool)(resources.GetObject("helpButton.Enabled")));
			this.helpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("helpButton.FlatStyle")));
			this.helpButton.Font = ((System.Drawing.Font)(resources.GetObject("helpButton.Font")));
			this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
			this.helpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("helpButton.ImageAlign")));
			this.helpButton.ImageIndex = ((int)(resources.GetObject("helpButton.ImageIndex")));
			this.helpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("helpButton.ImeMode")));
			this.helpButton.Location = ((System.Drawing.Point)(resources.GetObject("helpButton.Location")));
			this.helpButton.Name = "helpButton";
			this.helpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("helpButton.RightToLeft")));
			this.helpButton.Size = ((System.Drawing.Size)(resources.GetObject("helpButton.Size")));
			this.helpButton.TabIndex = ((int)(resources.GetObject("helpButton.TabIndex")));
			this.helpButton.Text = resources.GetString("helpButton.Text");
			this.helpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("helpButton.TextAlign")));
			this.helpButton.Visible = ((bool)(resources.GetObject("helpButton.Visible")));
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// okButton
			// 
			this.okButton.AccessibleDescription = resources.GetString("okButton.AccessibleDescription");
			this.okButton.AccessibleName = resources.GetString("okButton.AccessibleName");
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("okButton.Anchor")));
			this.okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("okButton.BackgroundImage")));
			this.okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("okButton.Dock")));
			this.okButton.Enabled = ((bool)(resources.GetObject("okButton.Enabled")));
			this.okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("okButton.FlatStyle")));
			this.okButton.Font = ((System.Drawing.Font)(resources.GetObject("okButton.Font")));
			this.okButton.Image = ((System.Drawing.Image)(resources.GetObject("okButton.Image")));
			this.okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButton.ImageAlign")));
			this.okButton.ImageIndex = ((int)(resources.GetObject("okButton.ImageIndex")));
			this.okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("okButton.ImeMode")));
			this.okButton.Location = ((System.Drawing.Point)(resources.GetObject("okButton.Location")));
			this.okButton.Name = "okButton";
			this.okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("okButton.RightToLeft")));
			this.okButton.Size = ((System.Drawing.Size)(resources.GetObject("okButton.Size")));
			this.okButton.TabIndex = ((int)(resources.GetObject("okButton.TabIndex")));
			this.okButton.Text = resources.GetString("okButton.Text");
			this.okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButton.TextAlign")));
			this.okButton.Visible = ((bool)(resources.GetObject("okButton.Visible")));
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.AccessibleDescription = resources.GetString("closeButton.AccessibleDescription");
			this.closeButton.AccessibleName = resources.GetString("closeButton.AccessibleName");
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("closeButton.Anchor")));
			this.closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("closeButton.BackgroundImage")));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("closeButton.Dock")));
			this.closeButton.Enabled = ((bool)(resources.GetObject("closeButton.Enabled")));
			this.closeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("closeButton.FlatStyle")));
			this.closeButton.Font = ((System.Drawing.Font)(resources.GetObject("closeButton.Font")));
			this.closeButton.Image = ((System.Drawing.Image)(resources.GetObject("closeButton.Image")));
			this.closeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("closeButton.ImageAlign")));
			this.closeButton.ImageIndex = ((int)(resources.GetObject("closeButton.ImageIndex")));
			this.closeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("closeButton.ImeMode")));
			this.closeButton.Location = ((System.Drawing.Point)(resources.GetObject("closeButton.Location")));
			this.closeButton.Name = "closeButton";
			this.closeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("closeButton.RightToLeft")));
			this.closeButton.Size = ((System.Drawing.Size)(resources.GetObject("closeButton.Size")));
			this.closeButton.TabIndex = ((int)(resources.GetObject("closeButton.TabIndex")));
			this.closeButton.Text = resources.GetString("closeButton.Text");
			this.closeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("closeButton.TextAlign")));
			this.closeButton.Visible = ((bool)(resources.GetObject("closeButton.Visible")));
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// reverseScansCheckBox
			// 
			this.reverseScansCheckBox.AccessibleDescription = resources.GetString("reverseScansCheckBox.AccessibleDescription");
			this.reverseScansCheckBox.AccessibleName = resources.GetString("reverseScansCheckBox.AccessibleName");
			this.reverseScansCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("reverseScansCheckBox.Anchor")));
			this.reverseScansCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("reverseScansCheckBox.Appearance")));
			this.reverseScansCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("reverseScansCheckBox.BackgroundImage")));
			this.reverseScansCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("reverseScansCheckBox.CheckAlign")));
			this.reverseScansCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("reverseScansCheckBox.Dock")));
			this.reverseScansCheckBox.Enabled = ((bool)(resources.GetObject("reverseScansCheckBox.Enabled")));
			this.reverseScansCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("reverseScansCheckBox.FlatStyle")));
			this.reverseScansCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("reverseScansCheckBox.Font")));
			this.reverseScansCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("reverseScansCheckBox.Image")));
			this.reverseScansCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("reverseScansCheckBox.ImageAlign")));
			this.reverseScansCheckBox.ImageIndex = ((int)(resources.GetObject("reverseScansCheckBox.ImageIndex")));
			this.reverseScansCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("reverseScansCheckBox.ImeMode")));
			this.reverseScansCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("reverseScansCheckBox.Location")));
			this.reverseScansCheckBox.Name = "reverseScansCheckBox";
			this.reverseScansCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("reverseScansCheckBox.RightToLeft")));
			this.reverseScansCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("reverseScansCheckBox.Size")));
			this.reverseScansCheckBox.TabIndex = ((int)(resources.GetObject("reverseScansCheckBox.TabIndex")));
			this.reverseScansCheckBox.Text = resources.GetString("reverseScansCheckBox.Text");
			this.reverseScansCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("reverseScansCheckBox.TextAlign")));
			this.reverseScansCheckBox.Visible = ((bool)(resources.GetObject("reverseScansCheckBox.Visible")));
			// 
			// clusterCheckBox
			// 
			this.clusterCheckBox.AccessibleDescription = resources.GetString("clusterCheckBox.AccessibleDescription");
			this.clusterCheckBox.AccessibleName = resources.GetString("clusterCheckBox.AccessibleName");
			this.clusterCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clusterCheckBox.Anchor")));
			this.clusterCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("clusterCheckBox.Appearance")));
			this.clusterCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clusterCheckBox.BackgroundImage")));
			this.clusterCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("clusterCheckBox.CheckAlign")));
			this.clusterCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("clusterCheckBox.Dock")));
			this.clusterCheckBox.Enabled = ((bool)(resources.GetObject("clusterCheckBox.Enabled")));
			this.clusterCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("clusterCheckBox.FlatStyle")));
			this.clusterCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("clusterCheckBox.Font")));
			this.clusterCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("clusterCheckBox.Image")));
			this.clusterCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("clusterCheckBox.ImageAlign")));
			this.clusterCheckBox.ImageIndex = ((int)(resources.GetObject("clusterCheckBox.ImageIndex")));
			this.clusterCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clusterCheckBox.ImeMode")));
			this.clusterCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("clusterCheckBox.Location")));
			this.clusterCheckBox.Name = "clusterCheckBox";
			this.clusterCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clusterCheckBox.RightToLeft")));
			this.clusterCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("clusterCheckBox.Size")));
			this.clusterCheckBox.TabIndex = ((int)(resources.GetObject("clusterCheckBox.TabIndex")));
			this.clusterCheckBox.Text = resources.GetString("clusterCheckBox.Text");
			this.clusterCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("clusterCheckBox.TextAlign")));
			this.clusterCheckBox.Visible = ((bool)(resources.GetObject("clusterCheckBox.Visible")));
			// 
			// usedSpaceLabel
			// 
			this.usedSpaceLabel.AccessibleDescription = resources.GetString("usedSpaceLabel.AccessibleDescription");
			this.usedSpaceLabel.AccessibleName = resources.GetString("usedSpaceLabel.AccessibleName");
			this.usedSpaceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("usedSpaceLabel.Anchor")));
			this.usedSpaceLabel.AutoSize = ((bool)(resources.GetObject("usedSpaceLabel.AutoSize")));
			this.usedSpaceLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("usedSpaceLabel.Dock")));
			this.usedSpaceLabel.Enabled = ((bool)(resources.GetObject("usedSpaceLabel.Enabled")));
			this.usedSpaceLabel.Font = ((System.Drawing.Font)(resources.GetObject("usedSpaceLabel.Font")));
			this.usedSpaceLabel.Image = ((System.Drawing.Image)(resources.GetObject("usedSpaceLabel.Image")));
			this.usedSpaceLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("usedSpaceLabel.ImageAlign")));
			this.usedSpaceLabel.ImageIndex = ((int)(resources.GetObject("usedSpaceLabel.ImageIndex")));
			this.usedSpaceLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("usedSpaceLabel.ImeMode")));
			this.usedSpaceLabel.Location = ((System.Drawing.Point)(resources.GetObject("usedSpaceLabel.Location")));
			this.usedSpaceLabel.Name = "usedSpaceLabel";
			this.usedSpaceLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("usedSpaceLabel.RightToLeft")));
			this.usedSpaceLabel.Size = ((System.Drawing.Size)(resources.GetObject("usedSpaceLabel.Size")));
			this.usedSpaceLabel.TabIndex = ((int)(resources.GetObject("usedSpaceLabel.TabIndex")));
			this.usedSpaceLabel.Text = resources.GetString("usedSpaceLabel.Text");
			this.usedSpaceLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("usedSpaceLabel.TextAlign")));
			this.usedSpaceLabel.Visible = ((bool)(resources.GetObject("usedSpaceLabel.Visible")));
			// 
			// freeSpaceNumericUpDown
			// 
			this.freeSpaceNumericUpDown.AccessibleDescription = resources.GetString("freeSpaceNumericUpDown.AccessibleDescription");
			this.freeSpaceNumericUpDown.AccessibleName = resources.GetString("freeSpaceNumericUpDown.AccessibleName");
			this.freeSpaceNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("freeSpaceNumericUpDown.Anchor")));
			this.freeSpaceNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("freeSpaceNumericUpDown.Dock")));
			this.freeSpaceNumericUpDown.Enabled = ((bool)(resources.GetObject("freeSpaceNumericUpDown.Enabled")));
			this.freeSpaceNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("freeSpaceNumericUpDown.Font")));
			this.freeSpaceNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("freeSpaceNumericUpDown.ImeMode")));
			this.freeSpaceNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("freeSpaceNumericUpDown.Location")));
			this.freeSpaceNumericUpDown.Name = "freeSpaceNumericUpDown";
			this.freeSpaceNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("freeSpaceNumericUpDown.RightToLeft")));
			this.freeSpaceNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("freeSpaceNumericUpDown.Size")));
			this.freeSpaceNumericUpDown.TabIndex = ((int)(resources.GetObject("freeSpaceNumericUpDown.TabIndex")));
			this.freeSpaceNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("freeSpaceNumericUpDown.TextAlign")));
			this.freeSpaceNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("freeSpaceNumericUpDown.ThousandsSeparator")));
			this.freeSpaceNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("freeSpaceNumericUpDown.UpDownAlign")));
			this.freeSpaceNumericUpDown.Value = new decimal(new int[] {
																																	10,
																																	0,
																																	0,
																																	0});
			this.freeSpaceNumericUpDown.Visible = ((bool)(resources.GetObject("freeSpaceNumericUpDown.Visible")));
			// 
			// usedSpaceNumericUpDown
			// 
			this.usedSpaceNumericUpDown.AccessibleDescription = resources.GetString("usedSpaceNumericUpDown.AccessibleDescription");
			this.usedSpaceNumericUpDown.AccessibleName = resources.GetString("usedSpaceNumericUpDown.AccessibleName");
			this.usedSpaceNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("usedSpaceNumericUpDown.Anchor")));
			this.usedSpaceNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("usedSpaceNumericUpDown.Dock")));
			this.usedSpaceNumericUpDown.Enabled = ((bool)(resources.GetObject("usedSpaceNumericUpDown.Enabled")));
			this.usedSpaceNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("usedSpaceNumericUpDown.Font")));
			this.usedSpaceNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("usedSpaceNumericUpDown.ImeMode")));
			this.usedSpaceNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("usedSpaceNumericUpDown.Location")));
			this.usedSpaceNumericUpDown.Name = "usedSpaceNumericUpDown";
			this.usedSpaceNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("usedSpaceNumericUpDown.RightToLeft")));
			this.usedSpaceNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("usedSpaceNumericUpDown.Size")));
			this.usedSpaceNumericUpDown.TabIndex = ((int)(resources.GetObject("usedSpaceNumericUpDown.TabIndex")));
			this.usedSpaceNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("usedSpaceNumericUpDown.TextAlign")));
			this.usedSpaceNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("usedSpaceNumericUpDown.ThousandsSeparator")));
			this.usedSpaceNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("usedSpaceNumericUpDown.UpDownAlign")));
			this.usedSpaceNumericUpDown.Value = new decimal(new int[] {
																																	10,
																																	0,
																																	0,
																																	0});
			this.usedSpaceNumericUpDown.Visible = ((bool)(resources.GetObject("usedSpaceNumericUpDown.Visible")));
			// 
			// freeSpaceLabel
			// 
			this.freeSpaceLabel.AccessibleDescription = resources.GetString("freeSpaceLabel.AccessibleDescription");
			this.freeSpaceLabel.AccessibleName = resources.GetString("freeSpaceLabel.AccessibleName");
			this.freeSpaceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("freeSpaceLabel.Anchor")));
			this.freeSpaceLabel.AutoSize = ((bool)(resources.GetObject("freeSpaceLabel.AutoSize")));
			this.freeSpaceLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("freeSpaceLabel.Dock")));
			this.freeSpaceLabel.Enabled = ((bool)(resources.GetObject("freeSpaceLabel.Enabled")));
			this.freeSpaceLabel.Font = ((System.Drawing.Font)(resources.GetObject("freeSpaceLabel.Font")));
			this.freeSpaceLabel.Image = ((System.Drawing.Image)(resources.GetObject("freeSpaceLabel.Image")));
			this.freeSpaceLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("freeSpaceLabel.ImageAlign")));
			this.freeSpaceLabel.ImageIndex = ((int)(resources.GetObject("freeSpaceLabel.ImageIndex")));
			this.freeSpaceLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("freeSpaceLabel.ImeMode")));
			this.freeSpaceLabel.Location = ((System.Drawing.Point)(resources.GetObject("freeSpaceLabel.Location")));
			this.freeSpaceLabel.Name = "freeSpaceLabel";
			this.freeSpaceLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("freeSpaceLabel.RightToLeft")));
			this.freeSpaceLabel.Size = ((System.Drawing.Size)(resources.GetObject("freeSpaceLabel.Size")));
			this.freeSpaceLabel.TabIndex = ((int)(resources.GetObject("freeSpaceLabel.TabIndex")));
			this.freeSpaceLabel.Text = resources.GetString("freeSpaceLabel.Text");
			this.freeSpaceLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("freeSpaceLabel.TextAlign")));
			this.freeSpaceLabel.Visible = ((bool)(resources.GetObject("freeSpaceLabel.Visible")));
			// 
			// indexOptionsLabel
			// 
			this.indexOptionsLabel.AccessibleDescription = resources.GetString("indexOptionsLabel.AccessibleDescription");
			this.indexOptionsLabel.AccessibleName = resources.GetString("indexOptionsLabel.AccessibleName");
			this.indexOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("indexOptionsLabel.Anchor")));
			this.indexOptionsLabel.AutoSize = ((bool)(resources.GetObject("indexOptionsLabel.AutoSize")));
			this.indexOptionsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("indexOptionsLabel.Dock")));
			this.indexOptionsLabel.Enabled = ((bool)(resources.GetObject("indexOptionsLabel.Enabled")));
			this.indexOptionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("indexOptionsLabel.Font")));
			this.indexOptionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("indexOptionsLabel.Image")));
			this.indexOptionsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("indexOptionsLabel.ImageAlign")));
			this.indexOptionsLabel.ImageIndex = ((int)(resources.GetObject("indexOptionsLabel.ImageIndex")));
			this.indexOptionsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("indexOptionsLabel.ImeMode")));
			this.indexOptionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("indexOptionsLabel.Location")));
			this.indexOptionsLabel.Name = "indexOptionsLabel";
			this.indexOptionsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("indexOptionsLabel.RightToLeft")));
			this.indexOptionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("indexOptionsLabel.Size")));
			this.indexOptionsLabel.TabIndex = ((int)(resources.GetObject("indexOptionsLabel.TabIndex")));
			this.indexOptionsLabel.Text = resources.GetString("indexOptionsLabel.Text");
			this.indexOptionsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("indexOptionsLabel.TextAlign")));
			this.indexOptionsLabel.Visible = ((bool)(resources.GetObject("indexOptionsLabel.Visible")));
			// 
			// AdvancedOptionsForm
			// 
			this.AcceptButton = this.okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.closeButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.indexOptionsLabel);
			this.Controls.Add(this.reverseScansCheckBox);
			this.Controls.Add(this.clusterCheckBox);
			this.Controls.Add(this.usedSpaceLabel);
			this.Controls.Add(this.freeSpaceNumericUpDown);
			this.Controls.Add(this.usedSpaceNumericUpDown);
			this.Controls.Add(this.freeSpaceLabel);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.closeButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "AdvancedOptionsForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.freeSpaceNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.usedSpaceNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// closeButton is also the form's CancelButton, so pressing Escape runs this handler too.
		/// </summary>
		private void closeButton_Click(object sender, System.EventArgs e) {
			DlgResult = false;
			Close();
		}
		
		/// <summary>
		/// okButton is the form's AcceptButton, so pressing Enter also sets the result to true.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e) {
			DlgResult = true;
			Close();
		}

		private void helpButton_Click(object sender, System.EventArgs e) {
			try {
				// Raises HelpRequested with a fixed point of (0, 0), as if help had been asked for
				// on the form. Any exception is swallowed so a failing help lookup leaves the
				// dialog open and usable.
				this.OnHelpRequested(new System.Windows.Forms.HelpEventArgs(new Point(0, 0)));
			} catch {};
		}

		/// <summary>
		/// Read by the caller after the form closes: true means OK was chosen, false means Cancel
		/// or any other close.
		/// </summary>
		public bool DlgResult {
			get { return m_dlgResult; }
			set { m_dlgResult  = value; }
		}
	}
}
