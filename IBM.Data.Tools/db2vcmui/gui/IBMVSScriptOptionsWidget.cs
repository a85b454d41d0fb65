/*
 * Provides an options panel for generated DDL scripts: two text boxes hold header and trailer file
 * paths, and two check boxes control DROP and GRANT statement generation. Values move to and from
 * XML in two ways: ReadXML and WriteXML stream a SCRIPT_DDL_USER_OPTIONS element, while FromXML
 * and ToXML sync with the manager's master model DOM through base-class helpers. Both reading
 * paths go through setTheWidgetState. The hide properties couple each check box's visibility with
 * its checked state, and UpdateSummary leaves hidden options out of the summary.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.gui
{
  using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

  /// <summary>
  /// Script options options used extensively by the code generator code
  /// </summary>
  /// <date>08/05/2004</date>
  /// <version>1.0</version>
  /// <review>N/A</review>
  public class IBMVSScriptOptionsWidget : IBMVSWidgetManager
  {
    #region Components

    /// <summary>
    /// Opens a file chooser whose result replaces the trailer text box.
    /// </summary>
    private System.Windows.Forms.Button ScriptTrailerFileButton;

    /// <summary>
    /// Opens a file chooser whose result replaces the header text box.
    /// </summary>
    private System.Windows.Forms.Button ScriptHeaderFileButton;

    private System.Windows.Forms.GroupBox ScriptDDLGroupBox;

    public System.Windows.Forms.Label ScriptTrailerLabel;

    public System.Windows.Forms.TextBox ScriptTrailerField;

    public System.Windows.Forms.Label ScriptHeaderLabel;

    public System.Windows.Forms.TextBox ScriptHeaderField;
    /// <summary>
    /// 09/06/2005,  For 1.2 release. If checked, 'DROP PROCEDURE' will be generated.
    /// </summary>
    public System.Windows.Forms.CheckBox GenDropStmnt;
    /// <summary>
    /// 09/06/2005,  For 1.2 release. If checked, 'GRANT' stmnt will be generated.
    /// </summary>
    public System.Windows.Forms.CheckBox GrantPermStmnt;
    /// <summary>
    /// Embedded button that is wired up later in InitializeTheChildren, with the same xPath,
    /// manager and UserData this widget receives.
    /// </summary>
    public IBMVSShowGenCodeButton ibmvsShowGenCodeButton1;
    /// <summary>
    /// Normal required component
    /// </summary>
    /// <date>03/24/04</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    private System.ComponentModel.Container components = null;
    #endregion 
    /// <summary>
    /// Backing flag for HideGrantPermStmntCheckBox; UpdateSummary reads it to decide whether the
    /// GRANT row is listed.
    /// </summary>
    private bool m_hideGrantPermStmntCheckBox;

    /// <summary>
    /// Backing flag for HideGenDropStmntCheckBox; UpdateSummary reads it to decide whether the DROP
    /// row is listed.
    /// </summary>
    private bool m_hideGenDropStmntCheckBox;

    #region Constructors and Destructors
    /// <summary>
    /// Crude constructor
    /// </summary>
    /// <date>09/08/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public IBMVSScriptOptionsWidget()
    {
      InitializeComponent();
      // The root tag name matches the element that WriteXML writes and ReadXML looks for.
      XMLManagerRootTagName = "SCRIPT_DDL_USER_OPTIONS";
    }

    /// <summary>
    /// cleanups
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      // Base disposal runs on both the disposing and the finalizer path.
      base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    /// Required window widget initialization
    /// </summary>
    /// <date>08/05/2004</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSScriptOptionsWidget));
      this.ScriptDDLGroupBox = new System.Windows.Forms.GroupBox();
      this.ScriptTrailerLabel = new System.Windows.Forms.Label();
      this.ScriptTrailerField = new System.Windows.Forms.TextBox();
      this.ScriptHeaderLabel = new System.Windows.Forms.Label();
      this.ScriptHeaderField = new System.Windows.Forms.TextBox();
      this.ScriptTrailerFileButton = new System.Windows.Forms.Button();
      this.ScriptHeaderFileButton = new System.Windows.Forms.Button();
      this.GenDropStmnt = new System.Windows.Forms.CheckBox();
      this.GrantPermStmnt = new System.Windows.Forms.CheckBox();
      this.ibmvsShowGenCodeButton1 = new IBMVSShowGenCodeButton();
      this.ScriptDDLGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // ScriptDDLGroupBox
      // 
      this.ScriptDDLGroupBox.AccessibleDescription = resources.GetString("ScriptDDLGroupBox.AccessibleDescription");
      this.ScriptDDLGroupBox.AccessibleName = resources.GetString("ScriptDDLGroupBox.AccessibleName");
      this.ScriptDDLGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ScriptDDLGroupBox.Anchor")));
      this.ScriptDDLGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ScriptDDLGroupBox.BackgroundImage")));
      this.ScriptDDLGroupBox.Controls.Add(this.ScriptTrailerLabel);
      this.ScriptDDLGroupBox.Controls.Add(this.ScriptTrailerField);
      this.ScriptDDLGroupBox.Controls.Add(this.ScriptHeaderLabel);
      this.ScriptDDLGroupBox.Controls.Add(this.ScriptHeaderField);
      this.ScriptDDLGroupBox.Controls.Add(this.ScriptTrailerFileButton);
      this.ScriptDDLGroupBox.Controls.Add(this.ScriptHeaderFileButton);
      this.ScriptDDLGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ScriptDDLGroupBox.Dock")));
      this.ScriptDDLGroupBox.Enabled = ((bool)(resources.GetObject("ScriptDDLGroupBox.Enabled")));
      this.ScriptDDLGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("ScriptDDLGroupBox.Font")));
      this.ScriptDDLGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ScriptDDLGroupBox.ImeMode")));
      this.ScriptDDLGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("ScriptDDLGroupBox.Location")));
      this.ScriptDDLGroupBox.Name = "ScriptDDLGroupBox";
      this.ScriptDDLGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ScriptDDLGroupBox.RightToLeft")));
      this.ScriptDDLGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("ScriptDDLGroupBox.Size")));
      this.ScriptDDLGroupBox.TabIndex = ((int)(resources.GetObject("ScriptDDLGroupBox.TabIndex")));
      this.ScriptDDLGroupBox.TabStop = false;
      this.ScriptDDLGroupBox.Text = resources.GetString("ScriptDDLGroupBox.Text");
      this.ScriptDDLGroupBox.Visible = ((bool)(resources.GetObject("ScriptDDLGroupBox.Visible")));
      // 
      // ScriptTrailerLabel
      // 
      this.ScriptTrailerLabel.AccessibleDescription = resources.GetString("ScriptTrailerLabel.AccessibleDescription");
      this.ScriptTrailerLabel.AccessibleName = resources.GetString("ScriptTrailerLabel.AccessibleName");
      this.ScriptTrailerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ScriptTrailerLabel.Anchor")));
      this.ScriptTrailerLabel.AutoSize = ((bool)(resources.GetObject("ScriptTrailerLabel.AutoSize")));
      this.ScriptTrailerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ScriptTrailerLabel.Dock")));
      this.ScriptTrailerLabel.Enabled = ((bool)(resources.GetObject("ScriptTrailerLabel.Enabled")));
      this.ScriptTrailerLabel.Font = ((System.Drawing.Font)(resources.GetObject("ScriptTrailerLabel.Font")));
      this.ScriptTrailerLabel.Image = ((System.Drawing.Image)(resources.GetObject("ScriptTrailerLabel.Image")));
      this.ScriptTrailerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptTrailerLabel.ImageAlign")));
      this.ScriptTrailerLabel.ImageIndex = ((int)(resources.GetObject("ScriptTrailerLabel.ImageIndex")));
      this.ScriptTrailerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ScriptTrailerLabel.ImeMode")));
      this.ScriptTrailerLabel.Location = ((System.Drawing.Point)(resources.GetObject("ScriptTrailerLabel.Location")));
      this.ScriptTrailerLabel.Name = "ScriptTrailerLabel";
      this.ScriptTrailerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ScriptTrailerLabel.RightToLeft")));
      this.ScriptTrailerLabel.Size = ((System.Drawing.Size)(resources.GetObject("ScriptTrailerLabel.Size")));
      this.ScriptTrailerLabel.TabIndex = ((int)(resources.GetObject("ScriptTrailerLabel.TabIndex")));
      this.ScriptTrailerLabel.Text = resources.GetString("ScriptTrailerLabel.Text");
      this.ScriptTrailerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptTrailerLabel.TextAlign")));
      this.ScriptTrailerLabel.Visible = ((bool)(resources.GetObject("ScriptTrailerLabel.Visible")));
      // 
      // ScriptTrailerField
      // 
      this.ScriptTrailerField.AccessibleDescription = resources.GetString("ScriptTrailerField.AccessibleDescription");
      this.ScriptTrailerField.AccessibleName = resources.GetString("ScriptTrailerField.AccessibleName");
      this.ScriptTrailerField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ScriptTrailerField.Anchor")));
      this.ScriptTrailerField.AutoSize = ((bool)(resources.GetObject("ScriptTrailerField.AutoSize")));
      this.ScriptTrailerField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ScriptTrailerField.BackgroundImage")));
      this.ScriptTrailerField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ScriptTrailerField.Dock")));
      this.ScriptTrailerField.Enabled = ((bool)(resources.GetObject("ScriptTrailerField.Enabled")));
      this.ScriptTrailerField.Font = ((System.Drawing.Font)(resources.GetObject("ScriptTrailerField.Font")));
      this.ScriptTrailerField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ScriptTrailerField.ImeMode")));
      this.ScriptTrailerField.Location = ((System.Drawing.Point)(resources.GetObject("ScriptTrailerField.Location")));
      this.ScriptTrailerField.MaxLength = ((int)(resources.GetObject("ScriptTrailerField.MaxLength")));
      this.ScriptTrailerField.Multiline = ((bool)(resources.GetObject("ScriptTrailerField.Multiline")));
      this.ScriptTrailerField.Name = "ScriptTrailerField";
      this.ScriptTrailerField.PasswordChar = ((char)(resources.GetObject("ScriptTrailerField.PasswordChar")));
      this.ScriptTrailerField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ScriptTrailerField.RightToLeft")));
      this.ScriptTrailerField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ScriptTrailerField.ScrollBars")));
      this.ScriptTrailerField.Size = ((System.Drawing.Size)(resources.GetObject("ScriptTrailerField.Size")));
      this.ScriptTrailerField.TabIndex = ((int)(resources.GetObject("ScriptTrailerField.TabIndex")));
      this.ScriptTrailerField.Text = resources.GetString("ScriptTrailerField.Text");
      this.ScriptTrailerField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ScriptTrailerField.TextAlign")));
      this.ScriptTrailerField.Visible = ((bool)(resources.GetObject("ScriptTrailerField.Visible")));
      this.ScriptTrailerField.WordWrap = ((bool)(resources.GetObject("ScriptTrailerField.WordWrap")));
      // 
      // ScriptHeaderLabel
      // 
      this.ScriptHeaderLabel.AccessibleDescription = resources.GetString("ScriptHeaderLabel.AccessibleDescription");
      this.ScriptHeaderLabel.AccessibleName = resources.GetString("ScriptHeaderLabel.AccessibleName");
      this.ScriptHeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ScriptHeaderLabel.Anchor")));
      this.ScriptHeaderLabel.AutoSize = ((bool)(resources.GetObject("ScriptHeaderLabel.AutoSize")));
      this.ScriptHeaderLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ScriptHeaderLabel.Dock")));
      this.ScriptHeaderLabel.Enabled = ((bool)(resources.GetObject("ScriptHeaderLabel.Enabled")));
      this.ScriptHeaderLabel.Font = ((System.Drawing.Font)(resources.GetObject("ScriptHeaderLabel.Font")));
      this.ScriptHeaderLabel.Image = ((System.Drawing.Image)(resources.GetObject("ScriptHeaderLabel.Image")));
      this.ScriptHeaderLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptHeaderLabel.ImageAlign")));
      this.ScriptHeaderLabel.ImageIndex = ((int)(resources.GetObject("ScriptHeaderLabel.ImageIndex")));
      this.ScriptHeaderLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ScriptHeaderLabel.ImeMode")));
      this.ScriptHeaderLabel.Location = ((System.Drawing.Point)(resources.GetObject("ScriptHeaderLabel.Location")));
      this.ScriptHeaderLabel.Name = "ScriptHeaderLabel";
      this.ScriptHeaderLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ScriptHeaderLabel.RightToLeft")));
      this.ScriptHeaderLabel.Size = ((System.Drawing.Size)(resources.GetObject("ScriptHeaderLabel.Size")));
      this.ScriptHeaderLabel.TabIndex = ((int)(resources.GetObject("ScriptHeaderLabel.TabIndex")));
      this.ScriptHeaderLabel.Text = resources.GetString("ScriptHeaderLabel.Text");
      this.ScriptHeaderLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptHeaderLabel.TextAlign")));
      this.ScriptHeaderLabel.Visible = ((bool)(resources.GetObject("ScriptHeaderLabel.Visible")));
      // 
      // ScriptHeaderField
      // 
      this.ScriptHeaderField.AccessibleDescription = resources.GetString("ScriptHeaderField.AccessibleDescription");
      this.ScriptHeaderField.AccessibleName = resources.GetString("ScriptHeaderField.AccessibleName");
      this.ScriptHeaderField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ScriptHeaderField.Anchor")));
      this.ScriptHeaderField.AutoSize = ((bool)(resources.GetObject("ScriptHeaderField.AutoSize")));
      this.ScriptHeaderField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ScriptHeaderField.BackgroundImage")));
      this.ScriptHeaderField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ScriptHeaderField.Dock")));
      this.ScriptHeaderField.Enabled = ((bool)(resources.GetObject("ScriptHeaderField.Enabled")));
      this.ScriptHeaderField.Font = ((System.Drawing.Font)(resources.GetObject("ScriptHeaderField.Font")));
      this.ScriptHeaderField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ScriptHeaderField.ImeMode")));
      this.ScriptHeaderField.Location = ((System.Drawing.Point)(resources.GetObject("ScriptHeaderField.Location")));
      this.ScriptHeaderField.MaxLength = ((int)(resources.GetObject("ScriptHeaderField.MaxLength")));
      this.ScriptHeaderField.Multiline = ((bool)(resources.GetObject("ScriptHeaderField.Multiline")));
      this.ScriptHeaderField.Name = "ScriptHeaderField";
      this.ScriptHeaderField.PasswordChar = ((char)(resources.GetObject("ScriptHeaderField.PasswordChar")));
      this.ScriptHeaderField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ScriptHeaderField.RightToLeft")));
      this.ScriptHeaderField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ScriptHeaderField.ScrollBars")));
      this.ScriptHeaderField.Size = ((System.Drawing.Size)(resources.GetObject("ScriptHeaderField.Size")));
      this.ScriptHeaderField.TabIndex = ((int)(resources.GetObject("ScriptHeaderField.TabIndex")));
      this.ScriptHeaderField.Text = resources.GetString("ScriptHeaderField.Text");
      this.ScriptHeaderField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ScriptHeaderField.TextAlign")));
      this.ScriptHeaderField.Visible = ((bool)(resources.GetObject("ScriptHeaderField.Visible")));
      this.ScriptHeaderField.WordWrap = ((bool)(resources.GetObject("ScriptHeaderField.WordWrap")));
      // 
      // ScriptTrailerFileButton
      // 
      this.ScriptTrailerFileButton.AccessibleDescription = resources.GetString("ScriptTrailerFileButton.AccessibleDescription");
      this.ScriptTrailerFileButton.AccessibleName = resources.GetString("ScriptTrailerFileButton.AccessibleName");
      this.ScriptTrailerFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ScriptTrailerFileButton.Anchor")));
      this.ScriptTrailerFileButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ScriptTrailerFileButton.BackgroundImage")));
      this.ScriptTrailerFileButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ScriptTrailerFileButton.Dock")));
      this.ScriptTrailerFileButton.Enabled = ((bool)(resources.GetObject("ScriptTrailerFileButton.Enabled")));
      this.ScriptTrailerFileButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ScriptTrailerFileButton.FlatStyle")));
      this.ScriptTrailerFileButton.Font = ((System.Drawing.Font)(resources.GetObject("ScriptTrailerFileButton.Font")));
      this.ScriptTrailerFileButton.Image = ((System.Drawing.Image)(resources.GetObject("ScriptTrailerFileButton.Image")));
      this.ScriptTrailerFileButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptTrailerFileButton.ImageAlign")));
      this.ScriptTrailerFileButton.ImageIndex = ((int)(resources.GetObject("ScriptTrailerFileButton.ImageIndex")));
      this.ScriptTrailerFileButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ScriptTrailerFileButton.ImeMode")));
      this.ScriptTrailerFileButton.Location = ((System.Drawing.Point)(resources.GetObject("ScriptTrailerFileButton.Location")));
      this.ScriptTrailerFileButton.Name = "ScriptTrailerFileButton";
      this.ScriptTrailerFileButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ScriptTrailerFileButton.RightToLeft")));
      this.ScriptTrailerFileButton.Size = ((System.Drawing.Size)(resources.GetObject("ScriptTrailerFileButton.Size")));
      this.ScriptTrailerFileButton.TabIndex = ((int)(resources.GetObject("ScriptTrailerFileButton.TabIndex")));
      this.ScriptTrailerFileButton.Text = resources.GetString("ScriptTrailerFileButton.Text");
      this.ScriptTrailerFileButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptTrailerFileButton.TextAlign")));
      this.ScriptTrailerFileButton.Visible = ((bool)(resources.GetObject("ScriptTrailerFileButton.Visible")));
      this.ScriptTrailerFileButton.Click += new System.EventHandler(this.ScriptTrailerFileButton_Click);
      // 
      // ScriptHeaderFileButton
      // 
      this.ScriptHeaderFileButton.AccessibleDescription = resources.GetString("ScriptHeaderFileButton.AccessibleDescription");
      this.ScriptHeaderFileButton.AccessibleName = resources.GetString("ScriptHeaderFileButton.AccessibleName");
      this.ScriptHeaderFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ScriptHeaderFileButton.Anchor")));
      this.ScriptHeaderFileButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ScriptHeaderFileButton.BackgroundImage")));
      this.ScriptHeaderFileButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ScriptHeaderFileButton.Dock")));
      this.ScriptHeaderFileButton.Enabled = ((bool)(resources.GetObject("ScriptHeaderFileButton.Enabled")));
      this.ScriptHeaderFileButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ScriptHeaderFileButton.FlatStyle")));
      this.ScriptHeaderFileButton.Font = ((System.Drawing.Font)(resources.GetObject("ScriptHeaderFileButton.Font")));
      this.ScriptHeaderFileButton.Image = ((System.Drawing.Image)(resources.GetObject("ScriptHeaderFileButton.Image")));
      this.ScriptHeaderFileButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptHeaderFileButton.ImageAlign")));
      this.ScriptHeaderFileButton.ImageIndex = ((int)(resources.GetObject("ScriptHeaderFileButton.ImageIndex")));
      this.ScriptHeaderFileButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ScriptHeaderFileButton.ImeMode")));
      this.ScriptHeaderFileButton.Location = ((System.Drawing.Point)(resources.GetObject("ScriptHeaderFileButton.Location")));
      this.ScriptHeaderFileButton.Name = "ScriptHeaderFileButton";
      this.ScriptHeaderFileButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ScriptHeaderFileButton.RightToLeft")));
      this.ScriptHeaderFileButton.Size = ((System.Drawing.Size)(resources.GetObject("ScriptHeaderFileButton.Size")));
      this.ScriptHeaderFileButton.TabIndex = ((int)(resources.GetObject("ScriptHeaderFileButton.TabIndex")));
      this.ScriptHeaderFileButton.Text = resources.GetString("ScriptHeaderFileButton.Text");
      this.ScriptHeaderFileButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ScriptHeaderFileButton.TextAlign")));
      this.ScriptHeaderFileButton.Visible = ((bool)(resources.GetObject("ScriptHeaderFileButton.Visible")));
      this.ScriptHeaderFileButton.Click += new System.EventHandler(this.ScriptHeaderFileButton_Click);
      // 
      // GenDropStmnt
      // 
      this.GenDropStmnt.AccessibleDescription = resources.GetString("GenDropStmnt.AccessibleDescription");
      this.GenDropStmnt.AccessibleName = resources.GetString("GenDropStmnt.AccessibleName");
      this.GenDropStmnt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GenDropStmnt.Anchor")));
      this.GenDropStmnt.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("GenDropStmnt.Appearance")));
      this.GenDropStmnt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GenDropStmnt.BackgroundImage")));
      this.GenDropStmnt.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenDropStmnt.CheckAlign")));
      this.GenDropStmnt.Checked = true;
      this.GenDropStmnt.CheckState = System.Windows.Forms.CheckState.Checked;
      this.GenDropStmnt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GenDropStmnt.Dock")));
      this.GenDropStmnt.Enabled = ((bool)(resources.GetObject("GenDropStmnt.Enabled")));
      this.GenDropStmnt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("GenDropStmnt.FlatStyle")));
      this.GenDropStmnt.Font = ((System.Drawing.Font)(resources.GetObject("GenDropStmnt.Font")));
      this.GenDropStmnt.Image = ((System.Drawing.Image)(resources.GetObject("GenDropStmnt.Image")));
      this.GenDropStmnt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenDropStmnt.ImageAlign")));
      this.GenDropStmnt.ImageIndex = ((int)(resources.GetObject("GenDropStmnt.ImageIndex")));
      this.GenDropStmnt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GenDropStmnt.ImeMode")));
      this.GenDropStmnt.Location = ((System.Drawing.Point)(resources.GetObject("GenDropStmnt.Location")));
      this.GenDropStmnt.Name = "GenDropStmnt";
      this.GenDropStmnt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GenDropStmnt.RightToLeft")));
      this.GenDropStmnt.Size = ((System.Drawing.Size)(resources.GetObject("GenDropStmnt.Size")));
      this.GenDropStmnt.TabIndex = ((int)(resources.GetObject("GenDropStmnt.TabIndex")));
      this.GenDropStmnt.Text = resources.GetString("GenDropStmnt.Text");
      this.GenDropStmnt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenDropStmnt.TextAlign")));
      this.GenDropStmnt.Visible = ((bool)(resources.GetObject("GenDropStmnt.Visible")));
      this.GenDropStmnt.TextChanged += new System.EventHandler(this.GenDropStmnt_TextChanged);
      // 
      // GrantPermStmnt
      // 
      this.GrantPermStmnt.AccessibleDescription = resources.GetString("GrantPermStmnt.AccessibleDescription");
      this.GrantPermStmnt.AccessibleName = resources.GetString("GrantPermStmnt.AccessibleName");
      this.GrantPermStmnt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GrantPermStmnt.Anchor")));
      this.GrantPermStmnt.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("GrantPermStmnt.Appearance")));
      this.GrantPermStmnt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GrantPermStmnt.BackgroundImage")));
      this.GrantPermStmnt.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GrantPermStmnt.CheckAlign")));
      this.GrantPermStmnt.Checked = true;
      this.GrantPermStmnt.CheckState = System.Windows.Forms.CheckState.Checked;
      this.GrantPermStmnt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GrantPermStmnt.Dock")));
      this.GrantPermStmnt.Enabled = ((bool)(resources.GetObject("GrantPermStmnt.Enabled")));
      this.GrantPermStmnt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("GrantPermStmnt.FlatStyle")));
      this.GrantPermStmnt.Font = ((System.Drawing.Font)(resources.GetObject("GrantPermStmnt.Font")));
      this.GrantPermStmnt.Image = ((System.Drawing.Image)(resources.GetObject("GrantPermStmnt.Image")));
      this.GrantPermStmnt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GrantPermStmnt.ImageAlign")));
      this.GrantPermStmnt.ImageIndex = ((int)(resources.GetObject("GrantPermStmnt.ImageIndex")));
      this.GrantPermStmnt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GrantPermStmnt.ImeMode")));
      this.GrantPermStmnt.Location = ((System.Drawing.Point)(resources.GetObject("GrantPermStmnt.Location")));
      this.GrantPermStmnt.Name = "GrantPermStmnt";
      this.GrantPermStmnt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GrantPermStmnt.RightToLeft")));
      this.GrantPermStmnt.Size = ((System.Drawing.Size)(resources.GetObject("GrantPermStmnt.Size")));
      this.GrantPermStmnt.TabIndex = ((int)(resources.GetObject("GrantPermStmnt.TabIndex")));
      this.GrantPermStmnt.Text = resources.GetString("GrantPermStmnt.Text");
      this.GrantPermStmnt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GrantPermStmnt.TextAlign")));
      this.GrantPermStmnt.Visible = ((bool)(resources.GetObject("GrantPermStmnt.Visible")));
      this.GrantPermStmnt.TextChanged += new System.EventHandler(this.GrantPermStmnt_TextChanged);
      // 
      // ibmvsShowGenCodeButton1
      // 
      this.ibmvsShowGenCodeButton1.AccessibleDescription = resources.GetString("ibmvsShowGenCodeButton1.AccessibleDescription");
      this.ibmvsShowGenCodeButton1.AccessibleName = resources.GetString("ibmvsShowGenCodeButton1.AccessibleName");
      this.ibmvsShowGenCodeButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsShowGenCodeButton1.Anchor")));
      this.ibmvsShowGenCodeButton1.AutoScroll = ((bool)(resources.GetObject("ibmvsShowGenCodeButton1.AutoScroll")));
      this.ibmvsShowGenCodeButton1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsShowGenCodeButton1.AutoScrollMargin")));
      this.ibmvsShowGenCodeButton1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsShowGenCodeButton1.AutoScrollMinSize")));
      this.ibmvsShowGenCodeButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsShowGenCodeButton1.BackgroundImage")));
      this.ibmvsShowGenCodeButton1.DisplayMsgBoxTitle = "Generated Code";
      this.ibmvsShowGenCodeButton1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsShowGenCodeButton1.Dock")));
      this.ibmvsShowGenCodeButton1.Enabled = ((bool)(resources.GetObject("ibmvsShowGenCodeButton1.Enabled")));
      this.ibmvsShowGenCodeButton1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsShowGenCodeButton1.Font")));
      this.ibmvsShowGenCodeButton1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsShowGenCodeButton1.ImeMode")));
      this.ibmvsShowGenCodeButton1.InDesignerMode = false;
      this.ibmvsShowGenCodeButton1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsShowGenCodeButton1.Location")));
      this.ibmvsShowGenCodeButton1.MasterModelDOM = null;
      this.ibmvsShowGenCodeButton1.ModelDOMXpath = null;
      this.ibmvsShowGenCodeButton1.Name = "ibmvsShowGenCodeButton1";
      this.ibmvsShowGenCodeButton1.ObjectName = null;
      this.ibmvsShowGenCodeButton1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsShowGenCodeButton1.RightToLeft")));
      this.ibmvsShowGenCodeButton1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsShowGenCodeButton1.Size")));
      this.ibmvsShowGenCodeButton1.TabIndex = ((int)(resources.GetObject("ibmvsShowGenCodeButton1.TabIndex")));
      this.ibmvsShowGenCodeButton1.UIManager = null;
      this.ibmvsShowGenCodeButton1.Value = null;
      this.ibmvsShowGenCodeButton1.Visible = ((bool)(resources.GetObject("ibmvsShowGenCodeButton1.Visible")));
      // 
      // IBMVSScriptOptionsWidget
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.ibmvsShowGenCodeButton1);
      this.Controls.Add(this.ScriptDDLGroupBox);
      this.Controls.Add(this.GenDropStmnt);
      this.Controls.Add(this.GrantPermStmnt);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "IBMVSScriptOptionsWidget";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.ScriptDDLGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #region Events and Handlers
    /// <summary>
    /// Pops up a file dialog for script header
    /// </summary>
    /// <date>11/04/2004</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    private void ScriptHeaderFileButton_Click(object sender, System.EventArgs e)
    {
      // The text is overwritten with whatever selectAFile returns, including on cancel; what that
      // value is depends on Utilities. Focus then returns to the field.
      ScriptHeaderField.Text = Utilities.selectAFile(this);
      ScriptHeaderField.Focus();
    }

    /// <summary>
    /// Pops up a file dialog for script trailer
    /// </summary>
    /// <date>11/04/2004</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    private void ScriptTrailerFileButton_Click(object sender, System.EventArgs e)
    {
      ScriptTrailerField.Text = Utilities.selectAFile(this);
      ScriptTrailerField.Focus();
    }


    /// <summary>
    /// Validate  the existance of the header and trailer files
    /// </summary>
    /// <returns></returns>
    public bool ValidateTheFileExistance()
    {
      // The header is checked first, and each failure returns at once, so at most one message box
      // appears, naming the first missing file.
      if (Utilities.validateTheFileExistence(this.ScriptHeaderField.Text) == false)
      {
        string[] filesReplaceStringsForHeader = { ScriptHeaderField.Text };
        // The message key takes the file name as its replacement argument; the title comes from a
        // separate key.
        MessageBox.Show(CNLS.loadString("CLR_WIZ_FILE_NOT_THERE", filesReplaceStringsForHeader), CNLS.loadString("ERR_FILE_NOT_FOUND"));
        return false;
      }
      if (Utilities.validateTheFileExistence(this.ScriptTrailerField.Text) == false)
      {
        string[] filesReplaceStringsForTrailer = { ScriptTrailerField.Text };
        MessageBox.Show(CNLS.loadString("CLR_WIZ_FILE_NOT_THERE", filesReplaceStringsForTrailer), CNLS.loadString("ERR_FILE_NOT_FOUND"));
        return false;
      }
      return true;
    }
    #endregion
    
 
    #region Overrides
    /// <summary>
    /// Initializes the header and trailer text boxes widget
    /// </summary>
    /// <date>03/24/04</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
    {
      // After the button is set up, both check boxes are made visible again. Showing a box does
      // not re-check it, because the setters only change Checked when hiding.
      ibmvsShowGenCodeButton1.Initialize(xPath, manager, this.UserData);
      this.HideGrantPermStmntCheckBox = false;
      this.HideGenDropStmntCheckBox = false;
    }

    /// <summary>
    /// This function creates new nodes that did not exist previously, this is for
    ///   an upgrade path. For instance, we added two new nodes to the script wizard
    ///   on updating the database versionID.
    /// </summary>
    /// <param name="widgetsXMLPath"></param>
    protected override void InitializeTheMasterDomModel(string widgetsXMLPath)
    {
      // With no absolute node for this widget, nothing is created.
      XmlNode root = GetXMLNodeAbsolute();
      if (root == null) return;
      // These four element names must stay identical to those used in WriteXML, ToXML and
      // setTheWidgetState.
      CreateAndAppendNode("SCRIPT_DDL_HEADER_FILE", null);
      CreateAndAppendNode("SCRIPT_DDL_TRAILER_FILE", null);
      CreateAndAppendNode("SCRIPT_DDL_GEN_DROP_STMNT", null);
      CreateAndAppendNode("SCRIPT_DDL_GEN_GRANT_STMNT", null);
    }
    #endregion 
    
    #region Nationalization

    /// <summary>
    /// Sets the nationlized language for this control
    /// </summary>
    /// <date>09/09/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public override void NLSize()
    {
      // The title is set on the base class; the other captions are for the group box, the labels
      // and the check boxes.
      base.TitleCaption = CNLS.loadString("SP_DDL_DES_CODE_OPTONS");
      ScriptDDLGroupBox.Text = CNLS.loadString("WIZ_SQL_DDL_SCRIPTS");
      ScriptHeaderLabel.Text = CNLS.loadString("WIZ_SCRIPT_HEADER_A");
      ScriptTrailerLabel.Text = CNLS.loadString("WIZ_SCRIPT_TRAILER_A");
      GenDropStmnt.Text = CNLS.loadString("WIZ_SP_GEN_DROP_A");
      GrantPermStmnt.Text = CNLS.loadString("WIZ_GEN_GRANT_A");
    }

    /// <summary>
    /// Sets the nationlized accesability values for this control 
    /// </summary>
    /// <date>11/04/2004</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public override void Accesselize()
    {
      // The text boxes reuse their label strings as accessible text. The check boxes get theirs
      // from their TextChanged handlers once NLSize sets their captions.
      ScriptTrailerField.AccessibleDescription = CNLS.loadString("WIZ_SCRIPT_TRAILER_A");
      ScriptTrailerField.AccessibleName = CNLS.loadString("WIZ_SCRIPT_TRAILER_A");
      ScriptHeaderField.AccessibleName = CNLS.loadString("WIZ_SCRIPT_HEADER_A");
      ScriptHeaderField.AccessibleDescription = CNLS.loadString("WIZ_SCRIPT_HEADER_A");
      ScriptDDLGroupBox.AccessibleDescription = CNLS.loadString("WIZ_SQL_DDL_SCRIPTS");
    }
    #endregion
    #region Validation
    /// <summary>
    /// Validates widget states
    /// </summary>
    /// <date>09/09/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public override bool Validation()
    {
      // A silent counterpart of ValidateTheFileExistance. The && short-circuits, so the trailer is
      // not checked when the header fails, and both must pass for true.
      return (Utilities.validateTheFileExistence(ScriptHeaderField.Text) && Utilities.validateTheFileExistence(ScriptTrailerField.Text));
    }

    #endregion

    #region XML Input/Output
    /// <summary>
    /// Read from the XML reader. The configuration is set in the field
    /// </summary>
    /// <date>09/09/2003</date>
    /// <version>1.0</version>
    /// <param name="root"></param>
    public override void ReadXML(XmlNode root)
    {
      if (root == null) return;
      // root must be the parent of SCRIPT_DDL_USER_OPTIONS. If that child is missing, the controls
      // are left unchanged, unlike FromXML, which passes a null node and clears the text boxes.
      XmlNode node = root.SelectSingleNode("SCRIPT_DDL_USER_OPTIONS");
      if (node != null)
      {
        setTheWidgetState(node);
      }
    }

    /// <summary>
    /// Write out to the XML data stream for the script header and trailer file names
    /// </summary>
    /// <date>09/08/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public override void WriteXML(XmlTextWriter writer)
    {
      // bool.ToString writes "True" or "False"; setTheWidgetState reads these back
      // case-insensitively.
      writer.WriteStartElement("SCRIPT_DDL_USER_OPTIONS");
      //Writes the value of the text boxes to their XML Nodes
      writer.WriteElementString("SCRIPT_DDL_HEADER_FILE", ScriptHeaderField.Text);
      writer.WriteElementString("SCRIPT_DDL_TRAILER_FILE", ScriptTrailerField.Text);
      writer.WriteElementString("SCRIPT_DDL_GEN_DROP_STMNT", GenDropStmnt.Checked.ToString());
      writer.WriteElementString("SCRIPT_DDL_GEN_GRANT_STMNT", GrantPermStmnt.Checked.ToString());
      writer.WriteEndElement();
    }

    /// <summary>
    /// Set the script header and trailer file names on the widget.
    /// </summary>
    /// <date>09/08/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    /// <param name="node"></param>
    private void setTheWidgetState(XmlNode node)
    {     
      // A null node clears both paths but leaves the check boxes as they are.
      if (node == null)
      {        
        this.ScriptHeaderField.Text = null;
        this.ScriptTrailerField.Text = null;
      }
      else
      {        
        // Paths are read as child text through GetChildNodeToString.
        this.ScriptHeaderField.Text = Utilities.GetChildNodeToString(node, "SCRIPT_DDL_HEADER_FILE");
        this.ScriptTrailerField.Text = Utilities.GetChildNodeToString(node, "SCRIPT_DDL_TRAILER_FILE");

        String tempString;
        // Older data may lack the flag nodes. In that case the check box keeps its current value,
        // which is Checked when the designer set it and nothing else changed it.
        XmlNode nodeChild = node.SelectSingleNode("SCRIPT_DDL_GEN_DROP_STMNT");
        if(nodeChild != null)
        {
            tempString = Utilities.GetChildNodeToBool(node, "SCRIPT_DDL_GEN_DROP_STMNT");
            // Upper-casing makes the comparison case-insensitive. For example, "True" becomes
            // "TRUE" and checks the box, while "false", "yes" or an empty string unchecks it.
            this.GenDropStmnt.Checked = (tempString.ToUpperInvariant().Equals("TRUE"));
        }
        nodeChild = node.SelectSingleNode("SCRIPT_DDL_GEN_GRANT_STMNT");
        if(nodeChild != null)
        {
            // Same rule as the DROP flag: only text that upper-cases to "TRUE" checks the box.
            tempString = Utilities.GetChildNodeToBool(node, "SCRIPT_DDL_GEN_GRANT_STMNT");
            this.GrantPermStmnt.Checked = (tempString.ToUpperInvariant().Equals("TRUE"));
        }
      }  
    }
    #endregion

    #region Data Transfer Model DOM 
    /// <summary>
    /// Transfer the information to the XML
    /// </summary>
    /// <date>09/08/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public override void ToXML()
    {
      // Nothing is written without a manager and its master DOM; the values are then written
      // relative to this widget's node.
      if (this.UIManager == null) return;
      XmlDocument doc = this.UIManager.MasterModelDOM;
      if (doc == null) return;
      SetXmlNodeValueRelative("SCRIPT_DDL_HEADER_FILE", ScriptHeaderField.Text);
      SetXmlNodeValueRelative("SCRIPT_DDL_TRAILER_FILE", ScriptTrailerField.Text);
      SetXmlNodeValueRelative("SCRIPT_DDL_GEN_DROP_STMNT", GenDropStmnt.Checked.ToString());
      SetXmlNodeValueRelative("SCRIPT_DDL_GEN_GRANT_STMNT", GrantPermStmnt.Checked.ToString());

    }

    /// <summary>
    /// Sets the displayed and enabled states for the widgets fields from the current task doms values 
    /// </summary>
    /// <date>09/08/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public override void FromXML()
    {
      if (this.UIManager == null) return;
      // GetXMLNodeAbsolute may return null, and then setTheWidgetState clears both path fields.
      setTheWidgetState(GetXMLNodeAbsolute());
    }
    #endregion 
    #region Summary Page
    /// <summary>
    /// Add a row to the summary ListView.
    /// </summary>
    /// <date>09/08/2003</date>
    /// <version>1.0</version>
    /// <review>N/A</review>
    public override void UpdateSummary(IBMVSWidgetCore summaryWidget)
    {
      //Casts the summary page if it is not done so
      IBMVSSummaryPageWidget summaryPage = summaryWidget as IBMVSSummaryPageWidget;
      // Summary widgets of any other type are ignored.
      if (summaryPage == null) return;
      //Populates all of the list views
      summaryPage.PopulateTheListView(CNLS.loadString("WIZ_SCRIPT_HEADER"), ScriptHeaderField.Text);
      summaryPage.PopulateTheListView(CNLS.loadString("WIZ_SCRIPT_TRAILER"), ScriptTrailerField.Text);

      String stringLiterals;
      // Rows for hidden options are skipped. Hiding also unchecks the box, so a hidden option is
      // saved as False while it is absent from the summary.
      if (m_hideGenDropStmntCheckBox == false)
      {
          if (this.GenDropStmnt.Checked)
              stringLiterals = CNLS.loadString("YES_KEYWORD");
          else
              stringLiterals = CNLS.loadString("NO_KEYWORD");
          // The row label is the check box caption, so it follows the localized text set by
          // NLSize.
          summaryPage.PopulateTheListView(this.GenDropStmnt.Text, stringLiterals);
      }
      if (m_hideGrantPermStmntCheckBox == false)
      {
          if (this.GrantPermStmnt.Checked)
              stringLiterals = CNLS.loadString("YES_KEYWORD");
          else
              stringLiterals = CNLS.loadString("NO_KEYWORD");
          summaryPage.PopulateTheListView(this.GrantPermStmnt.Text, stringLiterals);
      }
    }


    private void GenDropStmnt_TextChanged(object sender, System.EventArgs e)
    {
        // Keeps the accessible name and description equal to the caption whenever the caption
        // changes, for example in NLSize.
        GenDropStmnt.AccessibleName = GenDropStmnt.Text;
        GenDropStmnt.AccessibleDescription = GenDropStmnt.Text;
    }

    private void GrantPermStmnt_TextChanged(object sender, System.EventArgs e)
    {
        // Same sync for the GRANT check box.
        GrantPermStmnt.AccessibleName = GrantPermStmnt.Text;
        GrantPermStmnt.AccessibleDescription = GrantPermStmnt.Text;
    }

    /// <summary>
    /// The GenDropStmnt.
    /// </summary>
    public bool HideGenDropStmntCheckBox
    {
        get { return m_hideGenDropStmntCheckBox; }
        set {
            // Hiding forces Checked to false, but unhiding does not restore it. For example, a
            // checked box that is hidden and then shown again stays unchecked.
            m_hideGenDropStmntCheckBox = value;
            GenDropStmnt.Visible = !value;
            if (m_hideGenDropStmntCheckBox)
                GenDropStmnt.Checked = false;
        }
    }

    /// <summary>
    /// The GrantPermStmnt.
    /// </summary>
    public bool HideGrantPermStmntCheckBox
    {
        get { return m_hideGrantPermStmntCheckBox; }
        set 
        {
            // Same coupling as the DROP property: hiding unchecks, and showing leaves the box
            // unchecked.
            m_hideGrantPermStmntCheckBox = value;
            GrantPermStmnt.Visible = !value;
            if (m_hideGrantPermStmntCheckBox)
                GrantPermStmnt.Checked = false;
        }
    }
    #endregion Summary
  }
}
