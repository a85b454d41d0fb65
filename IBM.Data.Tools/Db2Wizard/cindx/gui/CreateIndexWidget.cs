/*
 * Drives a wizard that defines a database index and writes it into the XML model. InitializeWidget
 * sets the defaults and fills the schema lists, and a change of table schema refills the table
 * list. Leaving the name page loads the chosen table's columns into the available list, and the
 * move buttons shift them between that list and the key-column grid. ValidateTheSelectedColumnList
 * turns the grid into the shared keyColumnPairs list and keyColumnsClause, which ToXML and
 * PopulateSummary read. LoadFromXml runs the same path in reverse to edit an existing index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Runtime.InteropServices;

// Visual Studio
using EnvDTE;

//.NET Framework
using System.ComponentModel; // for cancelEventArgs
using System.Collections.Specialized; // for StringCollection
using System.Globalization; // for CultureInfo
using System.Resources; // for ResourceManager
using System.Windows.Forms;

using IBM.Data.DB2; // for DB2 classes
using IBM.Data.Tools.Utilities.Common; //for CNLS class that loads strings from resource file
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Provider.Common;

//DB2CommonControll
using IBM.Data.Tools.Widgets;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcmui.nongui.utilities;    // for NameUtilities
using IBM.Data.Tools.db2vcmui.nongui;         // for DataTypeInfo
using IBM.Data.Tools.GUI.Designers;

using ActiproSoftware.Wizard;

namespace IBM.Data.Tools.Db2Wizard.cindx.gui
{
  /// <summary>This is a class for creating an index
  /// </summary>
  public class CreateIndexWidget : WizardWidgetBase
  {
    /// <summary>
    /// Default percent values for the advanced options, stored as strings in freeSpace and
    /// usedSpace by InitializeWidget.
    /// </summary>
    private const int DefaultPercentFree = 10;
    private const int DefaultPercentMinUsed = 10;

    /// <summary>The name proposed for a new index</summary>
    public const string DefaultIndexName = "INDEX1";

    /// <summary>
    /// The wizard control that holds all six pages, in the order given to Pages.AddRange in
    /// InitializeComponent.
    /// </summary>
    private ActiproSoftware.Wizard.Wizard wizCreateIndexWidget;
    private Label wizardTitleLabel;
    private Label wizardDescriptionLabel;
    private Label label3;
    private WizardWelcomePage welcomePage;

    internal WizardPage indexNamePage;
    internal DB2SchemaConnComboBox tableSchemaCombo;
    private Label tableSchemaLabel;
    internal DB2SchemaConnComboBox indexSchemaCombo;
    internal System.Windows.Forms.ComboBox tableNameCombo;
    internal CheckBox uniqueCheckBox;
    private Label indexSchemaLabel;
    private Label indexNameLabel;
    private Label commentLabel;
    internal TextBox commentTextBox;
    internal TextBox indexNameTextBox;
    private Label tableNameLabel;
    private WizardPage indexKeyColumnspage;
    internal DB2ColumnGridWidget keyColumnsWidget;
    private Label availableColumnsLabel;
    private Label selectedColumnsLabel;
    private Button moveLeftButton;
    private Button moverRightButton;
    private Button moveDownButton1;
    private Button moveUpButton1;

    private WizardPage scriptOptionsPage;
    private IBMVSScriptOptionsWidget wizScriptOptionsPage1;
    internal WizardPage projectSelectionPage;
    internal WizardPage summaryPage;
    private IBMVSSummaryPageWidget ibmvsSummaryPageWidget1;

    private System.ComponentModel.IContainer components;

    // config specific states
    private string             iIndexNameDefault;
    /// <summary>
    /// Maps each table name shown in tableNameCombo to its TableObject, which holds its columns,
    /// their data types and the nickname flag; rebuilt by PopulateTheTableNameComboBox.
    /// </summary>
    private System.Collections.SortedList   iTablesListHashTable;
    /// <summary>
    /// The table whose columns were last loaded, so that returning to the name page without
    /// changing the table keeps the chosen key columns.
    /// </summary>
    internal string             selectedTableName;

    /// <summary>
    /// Flat list of key columns written by ValidateTheSelectedColumnList as name, order, name,
    /// order and so on; ToXML reads it two entries at a time.
    /// </summary>
    internal ArrayList         keyColumnPairs;
    
    internal bool clusterIndex;
    internal bool reverseScans;
    internal string freeSpace;
    internal string usedSpace;
    private IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget;  
    /// <summary>
    /// Parenthesised key list such as "(ID ASC, NAME DESC)", built by ValidateTheSelectedColumnList
    /// and shown on the summary page.
    /// </summary>
    internal string            keyColumnsClause;
    internal CheckBox specificationOnlyCheckBox;
    /// <summary>
    /// The same columns, one per tab-indented line, with the last comma removed.
    /// </summary>
    internal string orderClause;

    public string SchemaName;
    private ListView availListViewColumns;
    private ColumnHeader AvailColHeader1;
    private ColumnHeader AvailColHeader2;
    public string tableName;
    public System.Windows.Forms.Button advancedOptionsButton;
    
    //list view items of the available columns, by column name
    private System.Collections.SortedList iColumnItemsHashTable;

    /// <summary>
    /// When set, table lists are read through this connection instead of from the schema combo's
    /// own table list.
    /// </summary>
    private IBM.Data.Tools.Provider.Common.VSConnection iVSConnObj;

    /// <summary>
    /// Upper bound on the index name length; InitializeWidget replaces it with the connection's
    /// identifier length when a widget manager is given.
    /// </summary>
    public int maxIndexNameLength = 128;

    /// <summary>This is a gui for creating an index
    /// </summary>
    public CreateIndexWidget()
    {
      // Controls must exist before the widths below are changed.
      InitializeComponent();

      //so that it does not cover the src code on the right hand side.
      tableNameCombo.Width = tableNameCombo.Width - 2;
      // Both widths shrink by two pixels so the controls do not cover the code on their right.
      indexNameTextBox.Width = indexNameTextBox.Width - 2;

    }

    /// <summary>
    /// Gets or sets the database connection
    /// </summary>
    /// <value></value>
    public IBM.Data.Tools.Provider.Common.VSConnection Connection
    {
        get { return iVSConnObj; }
        set { iVSConnObj = value; }
    }

    /// <summary>
    /// Clean up resources
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // Components are disposed only on an explicit Dispose, not from a finalizer.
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
    /// Builds all pages and controls, reading almost every property from the resource file, and
    /// wires the page and button events that drive the wizard.
    /// </summary>
    private void InitializeComponent()
    {
      ResourceManager resources = new ResourceManager(typeof(CreateIndexWidget));
      wizCreateIndexWidget = new ActiproSoftware.Wizard.Wizard();
      welcomePage = new ActiproSoftware.Wizard.WizardWelcomePage();
      wizardTitleLabel = new System.Windows.Forms.Label();
      wizardDescriptionLabel = new System.Windows.Forms.Label();
      label3 = new System.Windows.Forms.Label();
      indexNamePage = new ActiproSoftware.Wizard.WizardPage();
      specificationOnlyCheckBox = new System.Windows.Forms.CheckBox();
      tableSchemaCombo = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
      tableSchemaLabel = new System.Windows.Forms.Label();
      indexSchemaCombo = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
      tableNameCombo = new System.Windows.Forms.ComboBox();
      uniqueCheckBox = new System.Windows.Forms.CheckBox();
      indexSchemaLabel = new System.Windows.Forms.Label();
      indexNameLabel = new System.Windows.Forms.Label();
      commentLabel = new System.Windows.Forms.Label();
      commentTextBox = new System.Windows.Forms.TextBox();
      indexNameTextBox = new System.Windows.Forms.TextBox();
      tableNameLabel = new System.Windows.Forms.Label();
      indexKeyColumnspage = new ActiproSoftware.Wizard.WizardPage();
      availListViewColumns = new System.Windows.Forms.ListView();
      AvailColHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      AvailColHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      keyColumnsWidget = new IBM.Data.Tools.Widgets.DB2ColumnGridWidget();
      availableColumnsLabel = new System.Windows.Forms.Label();
      selectedColumnsLabel = new System.Windows.Forms.Label();
      moveLeftButton = new System.Windows.Forms.Button();
      moverRightButton = new System.Windows.Forms.Button();
      moveDownButton1 = new System.Windows.Forms.Button();
      moveUpButton1 = new System.Windows.Forms.Button();
      scriptOptionsPage = new ActiproSoftware.Wizard.WizardPage();
      advancedOptionsButton = new System.Windows.Forms.Button();
      wizScriptOptionsPage1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget();
      projectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
      ibmvsdB2SelectProjWidget = new IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget();
      summaryPage = new ActiproSoftware.Wizard.WizardPage();
      ibmvsSummaryPageWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget();
      wizCreateIndexWidget.SuspendLayout();
      welcomePage.SuspendLayout();
      indexNamePage.SuspendLayout();
      indexKeyColumnspage.SuspendLayout();
      scriptOptionsPage.SuspendLayout();
      projectSelectionPage.SuspendLayout();
      summaryPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizCreateIndexWidget
      // 
      wizCreateIndexWidget.AccessibleDescription = resources.GetString("wizard1.AccessibleDescription");
      wizCreateIndexWidget.AccessibleName = resources.GetString("wizard1.AccessibleName");
      wizCreateIndexWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wizard1.Anchor")));
      wizCreateIndexWidget.AutoScroll = ((bool)(resources.GetObject("wizard1.AutoScroll")));
      wizCreateIndexWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("wizard1.AutoScrollMargin")));
      wizCreateIndexWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("wizard1.AutoScrollMinSize")));
      wizCreateIndexWidget.BackButtonBackColor = System.Drawing.SystemColors.Control;
      wizCreateIndexWidget.BackButtonText = resources.GetString("wizard1.BackButtonText");
      wizCreateIndexWidget.BackButtonWidth = ((int)(resources.GetObject("wizard1.BackButtonWidth")));
      wizCreateIndexWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wizard1.BackgroundImage")));
      wizCreateIndexWidget.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
      wizCreateIndexWidget.CancelButtonBackColor = System.Drawing.SystemColors.Control;
      wizCreateIndexWidget.CancelButtonText = resources.GetString("wizard1.CancelButtonText");
      wizCreateIndexWidget.CancelButtonWidth = ((int)(resources.GetObject("wizard1.CancelButtonWidth")));
      wizCreateIndexWidget.Controls.Add(welcomePage);
      wizCreateIndexWidget.Controls.Add(indexNamePage);
      wizCreateIndexWidget.Controls.Add(indexKeyColumnspage);
      wizCreateIndexWidget.Controls.Add(scriptOptionsPage);
      wizCreateIndexWidget.Controls.Add(projectSelectionPage);
      wizCreateIndexWidget.Controls.Add(summaryPage);
      wizCreateIndexWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wizard1.Dock")));
      wizCreateIndexWidget.Enabled = ((bool)(resources.GetObject("wizard1.Enabled")));
      wizCreateIndexWidget.FinishButtonBackColor = System.Drawing.SystemColors.Control;
      wizCreateIndexWidget.FinishButtonDistinct = true;
      wizCreateIndexWidget.FinishButtonText = resources.GetString("wizard1.FinishButtonText");
      wizCreateIndexWidget.FinishButtonWidth = ((int)(resources.GetObject("wizard1.FinishButtonWidth")));
      wizCreateIndexWidget.Font = ((System.Drawing.Font)(resources.GetObject("wizard1.Font")));
      wizCreateIndexWidget.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
      wizCreateIndexWidget.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.CancelButton;
      wizCreateIndexWidget.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizard1.HeaderImage")));
      wizCreateIndexWidget.HelpButtonBackColor = System.Drawing.SystemColors.Control;
      wizCreateIndexWidget.HelpButtonText = resources.GetString("wizard1.HelpButtonText");
      wizCreateIndexWidget.HelpButtonWidth = ((int)(resources.GetObject("wizard1.HelpButtonWidth")));
      wizCreateIndexWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wizard1.ImeMode")));
      wizCreateIndexWidget.Location = ((System.Drawing.Point)(resources.GetObject("wizard1.Location")));
      wizCreateIndexWidget.Name = "wizard1";
      wizCreateIndexWidget.NextButtonBackColor = System.Drawing.SystemColors.Control;
      wizCreateIndexWidget.NextButtonText = resources.GetString("wizard1.NextButtonText");
      wizCreateIndexWidget.NextButtonWidth = ((int)(resources.GetObject("wizard1.NextButtonWidth")));
      wizCreateIndexWidget.PageCaptionFont = ((System.Drawing.Font)(resources.GetObject("wizard1.PageCaptionFont")));
      wizCreateIndexWidget.PageDescriptionFont = ((System.Drawing.Font)(resources.GetObject("wizard1.PageDescriptionFont")));
      wizCreateIndexWidget.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
            welcomePage,
            indexNamePage,
            indexKeyColumnspage,
            scriptOptionsPage,
            projectSelectionPage,
            summaryPage});
      wizCreateIndexWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wizard1.RightToLeft")));
      wizCreateIndexWidget.Size = ((System.Drawing.Size)(resources.GetObject("wizard1.Size")));
      wizCreateIndexWidget.TabIndex = ((int)(resources.GetObject("wizard1.TabIndex")));
      wizCreateIndexWidget.Visible = ((bool)(resources.GetObject("wizard1.Visible")));
      wizCreateIndexWidget.AfterPageSelect += new System.EventHandler(WizardPageSelected);
      // 
      // welcomePage
      // 
      welcomePage.AccessibleDescription = resources.GetString("WelcomePage.AccessibleDescription");
      welcomePage.AccessibleName = resources.GetString("WelcomePage.AccessibleName");
      welcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WelcomePage.Anchor")));
      welcomePage.AutoScroll = ((bool)(resources.GetObject("WelcomePage.AutoScroll")));
      welcomePage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("WelcomePage.AutoScrollMargin")));
      welcomePage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("WelcomePage.AutoScrollMinSize")));
      welcomePage.BackColor = System.Drawing.SystemColors.Window;
      welcomePage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WelcomePage.BackgroundImage")));
      welcomePage.Controls.Add(wizardTitleLabel);
      welcomePage.Controls.Add(wizardDescriptionLabel);
      welcomePage.Controls.Add(label3);
      welcomePage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WelcomePage.Dock")));
      welcomePage.Enabled = ((bool)(resources.GetObject("WelcomePage.Enabled")));
      welcomePage.Font = ((System.Drawing.Font)(resources.GetObject("WelcomePage.Font")));
      welcomePage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WelcomePage.ImeMode")));
      welcomePage.IsInteriorPage = false;
      welcomePage.Location = ((System.Drawing.Point)(resources.GetObject("WelcomePage.Location")));
      welcomePage.Name = "WelcomePage";
      welcomePage.PageCaption = resources.GetString("WelcomePage.PageCaption");
      welcomePage.PageDescription = resources.GetString("WelcomePage.PageDescription");
      welcomePage.PageTitleBarText = resources.GetString("WelcomePage.PageTitleBarText");
      welcomePage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WelcomePage.RightToLeft")));
      welcomePage.Size = ((System.Drawing.Size)(resources.GetObject("WelcomePage.Size")));
      welcomePage.TabIndex = ((int)(resources.GetObject("WelcomePage.TabIndex")));
      welcomePage.Visible = ((bool)(resources.GetObject("WelcomePage.Visible")));
      welcomePage.WatermarkBackgroundImage = ((System.Drawing.Image)(resources.GetObject("WelcomePage.WatermarkBackgroundImage")));
      welcomePage.Enter += new System.EventHandler(wizardPage1_Enter);
      // 
      // wizardTitleLabel
      // 
      wizardTitleLabel.AccessibleDescription = resources.GetString("wizardTitleLabel.AccessibleDescription");
      wizardTitleLabel.AccessibleName = resources.GetString("wizardTitleLabel.AccessibleName");
      wizardTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wizardTitleLabel.Anchor")));
      wizardTitleLabel.AutoSize = ((bool)(resources.GetObject("wizardTitleLabel.AutoSize")));
      wizardTitleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wizardTitleLabel.Dock")));
      wizardTitleLabel.Enabled = ((bool)(resources.GetObject("wizardTitleLabel.Enabled")));
      wizardTitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("wizardTitleLabel.Font")));
      wizardTitleLabel.Image = ((System.Drawing.Image)(resources.GetObject("wizardTitleLabel.Image")));
      wizardTitleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("wizardTitleLabel.ImageAlign")));
      wizardTitleLabel.ImageIndex = ((int)(resources.GetObject("wizardTitleLabel.ImageIndex")));
      wizardTitleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wizardTitleLabel.ImeMode")));
      wizardTitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("wizardTitleLabel.Location")));
      wizardTitleLabel.Name = "wizardTitleLabel";
      wizardTitleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wizardTitleLabel.RightToLeft")));
      wizardTitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("wizardTitleLabel.Size")));
      wizardTitleLabel.TabIndex = ((int)(resources.GetObject("wizardTitleLabel.TabIndex")));
      wizardTitleLabel.Text = resources.GetString("wizardTitleLabel.Text");
      wizardTitleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("wizardTitleLabel.TextAlign")));
      wizardTitleLabel.Visible = ((bool)(resources.GetObject("wizardTitleLabel.Visible")));
      // 
      // wizardDescriptionLabel
      // 
      wizardDescriptionLabel.AccessibleDescription = resources.GetString("wizardDescriptionLabel.AccessibleDescription");
      wizardDescriptionLabel.AccessibleName = resources.GetString("wizardDescriptionLabel.AccessibleName");
      wizardDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wizardDescriptionLabel.Anchor")));
      wizardDescriptionLabel.AutoSize = ((bool)(resources.GetObject("wizardDescriptionLabel.AutoSize")));
      wizardDescriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wizardDescriptionLabel.Dock")));
      wizardDescriptionLabel.Enabled = ((bool)(resources.GetObject("wizardDescriptionLabel.Enabled")));
      wizardDescriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("wizardDescriptionLabel.Font")));
      wizardDescriptionLabel.Image = ((System.Drawing.Image)(resources.GetObject("wizardDescriptionLabel.Image")));
      wizardDescriptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("wizardDescriptionLabel.ImageAlign")));
      wizardDescriptionLabel.ImageIndex = ((int)(resources.GetObject("wizardDescriptionLabel.ImageIndex")));
      wizardDescriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wizardDescriptionLabel.ImeMode")));
      wizardDescriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("wizardDescriptionLabel.Location")));
      wizardDescriptionLabel.Name = "wizardDescriptionLabel";
      wizardDescriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wizardDescriptionLabel.RightToLeft")));
      wizardDescriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("wizardDescriptionLabel.Size")));
      wizardDescriptionLabel.TabIndex = ((int)(resources.GetObject("wizardDescriptionLabel.TabIndex")));
      wizardDescriptionLabel.Text = resources.GetString("wizardDescriptionLabel.Text");
      wizardDescriptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("wizardDescriptionLabel.TextAlign")));
      wizardDescriptionLabel.Visible = ((bool)(resources.GetObject("wizardDescriptionLabel.Visible")));
      // 
      // label3
      // 
      label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
      label3.AccessibleName = resources.GetString("label3.AccessibleName");
      label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
      label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
      label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
      label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
      label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
      label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
      label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
      label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
      label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
      label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
      label3.Name = "label3";
      label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
      label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
      label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
      label3.Text = resources.GetString("label3.Text");
      label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
      label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
      // 
      // indexNamePage
      // 
      indexNamePage.AccessibleDescription = resources.GetString("indexIdPage.AccessibleDescription");
      indexNamePage.AccessibleName = resources.GetString("indexIdPage.AccessibleName");
      indexNamePage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("indexIdPage.Anchor")));
      indexNamePage.AutoScroll = ((bool)(resources.GetObject("indexIdPage.AutoScroll")));
      indexNamePage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("indexIdPage.AutoScrollMargin")));
      indexNamePage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("indexIdPage.AutoScrollMinSize")));
      indexNamePage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("indexIdPage.BackgroundImage")));
      indexNamePage.Controls.Add(specificationOnlyCheckBox);
      indexNamePage.Controls.Add(tableSchemaCombo);
      indexNamePage.Controls.Add(tableSchemaLabel);
      indexNamePage.Controls.Add(indexSchemaCombo);
      indexNamePage.Controls.Add(tableNameCombo);
      indexNamePage.Controls.Add(uniqueCheckBox);
      indexNamePage.Controls.Add(indexSchemaLabel);
      indexNamePage.Controls.Add(indexNameLabel);
      indexNamePage.Controls.Add(commentLabel);
      indexNamePage.Controls.Add(commentTextBox);
      indexNamePage.Controls.Add(indexNameTextBox);
      indexNamePage.Controls.Add(tableNameLabel);
      indexNamePage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("indexIdPage.Dock")));
      indexNamePage.Enabled = ((bool)(resources.GetObject("indexIdPage.Enabled")));
      indexNamePage.Font = ((System.Drawing.Font)(resources.GetObject("indexIdPage.Font")));
      indexNamePage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("indexIdPage.ImeMode")));
      indexNamePage.Location = ((System.Drawing.Point)(resources.GetObject("indexIdPage.Location")));
      indexNamePage.Name = "indexIdPage";
      indexNamePage.PageCaption = resources.GetString("indexIdPage.PageCaption");
      indexNamePage.PageDescription = resources.GetString("indexIdPage.PageDescription");
      indexNamePage.PageTitleBarText = resources.GetString("indexIdPage.PageTitleBarText");
      indexNamePage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("indexIdPage.RightToLeft")));
      indexNamePage.Size = ((System.Drawing.Size)(resources.GetObject("indexIdPage.Size")));
      indexNamePage.TabIndex = ((int)(resources.GetObject("indexIdPage.TabIndex")));
      indexNamePage.Visible = ((bool)(resources.GetObject("indexIdPage.Visible")));
      indexNamePage.Enter += new System.EventHandler(indexIdPage_Enter);
      indexNamePage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(indexIdPage_NextButtonClick);
      // 
      // specificationOnlyCheckBox
      // 
      specificationOnlyCheckBox.AccessibleDescription = resources.GetString("SpecificationOnlyCheckBox.AccessibleDescription");
      specificationOnlyCheckBox.AccessibleName = resources.GetString("SpecificationOnlyCheckBox.AccessibleName");
      specificationOnlyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpecificationOnlyCheckBox.Anchor")));
      specificationOnlyCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("SpecificationOnlyCheckBox.Appearance")));
      specificationOnlyCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SpecificationOnlyCheckBox.BackgroundImage")));
      specificationOnlyCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpecificationOnlyCheckBox.CheckAlign")));
      specificationOnlyCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpecificationOnlyCheckBox.Dock")));
      specificationOnlyCheckBox.Enabled = ((bool)(resources.GetObject("SpecificationOnlyCheckBox.Enabled")));
      specificationOnlyCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SpecificationOnlyCheckBox.FlatStyle")));
      specificationOnlyCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("SpecificationOnlyCheckBox.Font")));
      specificationOnlyCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("SpecificationOnlyCheckBox.Image")));
      specificationOnlyCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpecificationOnlyCheckBox.ImageAlign")));
      specificationOnlyCheckBox.ImageIndex = ((int)(resources.GetObject("SpecificationOnlyCheckBox.ImageIndex")));
      specificationOnlyCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpecificationOnlyCheckBox.ImeMode")));
      specificationOnlyCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("SpecificationOnlyCheckBox.Location")));
      specificationOnlyCheckBox.Name = "SpecificationOnlyCheckBox";
      specificationOnlyCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpecificationOnlyCheckBox.RightToLeft")));
      specificationOnlyCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("SpecificationOnlyCheckBox.Size")));
      specificationOnlyCheckBox.TabIndex = ((int)(resources.GetObject("SpecificationOnlyCheckBox.TabIndex")));
      specificationOnlyCheckBox.Text = resources.GetString("SpecificationOnlyCheckBox.Text");
      specificationOnlyCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpecificationOnlyCheckBox.TextAlign")));
      specificationOnlyCheckBox.Visible = ((bool)(resources.GetObject("SpecificationOnlyCheckBox.Visible")));
      // 
      // tableSchemaCombo
      // 
      tableSchemaCombo.AccessibleDescription = resources.GetString("TableSchemaComboBox.AccessibleDescription");
      tableSchemaCombo.AccessibleName = resources.GetString("TableSchemaComboBox.AccessibleName");
      tableSchemaCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TableSchemaComboBox.Anchor")));
      tableSchemaCombo.AutoScroll = ((bool)(resources.GetObject("TableSchemaComboBox.AutoScroll")));
      tableSchemaCombo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TableSchemaComboBox.AutoScrollMargin")));
      tableSchemaCombo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TableSchemaComboBox.AutoScrollMinSize")));
      tableSchemaCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TableSchemaComboBox.BackgroundImage")));
      tableSchemaCombo.CurrentConnXML = null;
      tableSchemaCombo.DB2SchemaName = "";
      tableSchemaCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TableSchemaComboBox.Dock")));
      tableSchemaCombo.Enabled = ((bool)(resources.GetObject("TableSchemaComboBox.Enabled")));
      tableSchemaCombo.Font = ((System.Drawing.Font)(resources.GetObject("TableSchemaComboBox.Font")));
      tableSchemaCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TableSchemaComboBox.ImeMode")));
      tableSchemaCombo.Location = ((System.Drawing.Point)(resources.GetObject("TableSchemaComboBox.Location")));
      tableSchemaCombo.Name = "TableSchemaComboBox";
      tableSchemaCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TableSchemaComboBox.RightToLeft")));
      tableSchemaCombo.Size = ((System.Drawing.Size)(resources.GetObject("TableSchemaComboBox.Size")));
      tableSchemaCombo.TabIndex = ((int)(resources.GetObject("TableSchemaComboBox.TabIndex")));
      tableSchemaCombo.Visible = ((bool)(resources.GetObject("TableSchemaComboBox.Visible")));
      tableSchemaCombo.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(tableSchemaComboBox_OnDB2SchemaChanged);
      tableSchemaCombo.OnDB2SchemaBoxLostFocus += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(tableSchemaComboBox_OnDB2SchemaBoxLostFocus);
      // 
      // tableSchemaLabel
      // 
      tableSchemaLabel.AccessibleDescription = resources.GetString("tableSchemaLabel.AccessibleDescription");
      tableSchemaLabel.AccessibleName = resources.GetString("tableSchemaLabel.AccessibleName");
      tableSchemaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tableSchemaLabel.Anchor")));
      tableSchemaLabel.AutoSize = ((bool)(resources.GetObject("tableSchemaLabel.AutoSize")));
      tableSchemaLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tableSchemaLabel.Dock")));
      tableSchemaLabel.Enabled = ((bool)(resources.GetObject("tableSchemaLabel.Enabled")));
      tableSchemaLabel.Font = ((System.Drawing.Font)(resources.GetObject("tableSchemaLabel.Font")));
      tableSchemaLabel.Image = ((System.Drawing.Image)(resources.GetObject("tableSchemaLabel.Image")));
      tableSchemaLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tableSchemaLabel.ImageAlign")));
      tableSchemaLabel.ImageIndex = ((int)(resources.GetObject("tableSchemaLabel.ImageIndex")));
      tableSchemaLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tableSchemaLabel.ImeMode")));
      tableSchemaLabel.Location = ((System.Drawing.Point)(resources.GetObject("tableSchemaLabel.Location")));
      tableSchemaLabel.Name = "tableSchemaLabel";
      tableSchemaLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tableSchemaLabel.RightToLeft")));
      tableSchemaLabel.Size = ((System.Drawing.Size)(resources.GetObject("tableSchemaLabel.Size")));
      tableSchemaLabel.TabIndex = ((int)(resources.GetObject("tableSchemaLabel.TabIndex")));
      tableSchemaLabel.Text = resources.GetString("tableSchemaLabel.Text");
      tableSchemaLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tableSchemaLabel.TextAlign")));
      tableSchemaLabel.Visible = ((bool)(resources.GetObject("tableSchemaLabel.Visible")));
      // 
      // indexSchemaCombo
      //

      indexSchemaCombo.AccessibleDescription = resources.GetString("indexSchemaComboBox.AccessibleDescription");
      indexSchemaCombo.AccessibleName = resources.GetString("indexSchemaComboBox.AccessibleName");
      indexSchemaCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("indexSchemaComboBox.Anchor")));
      indexSchemaCombo.AutoScroll = ((bool)(resources.GetObject("indexSchemaComboBox.AutoScroll")));
      indexSchemaCombo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("indexSchemaComboBox.AutoScrollMargin")));
      indexSchemaCombo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("indexSchemaComboBox.AutoScrollMinSize")));
      indexSchemaCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("indexSchemaComboBox.BackgroundImage")));
      indexSchemaCombo.CurrentConnXML = null;
      indexSchemaCombo.DB2SchemaName = "";
      indexSchemaCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("indexSchemaComboBox.Dock")));
      indexSchemaCombo.Enabled = ((bool)(resources.GetObject("indexSchemaComboBox.Enabled")));
      indexSchemaCombo.Font = ((System.Drawing.Font)(resources.GetObject("indexSchemaComboBox.Font")));
      indexSchemaCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("indexSchemaComboBox.ImeMode")));
      indexSchemaCombo.Location = ((System.Drawing.Point)(resources.GetObject("indexSchemaComboBox.Location")));
      indexSchemaCombo.Name = "indexSchemaComboBox";
      indexSchemaCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("indexSchemaComboBox.RightToLeft")));
      indexSchemaCombo.Size = ((System.Drawing.Size)(resources.GetObject("indexSchemaComboBox.Size")));
      indexSchemaCombo.TabIndex = ((int)(resources.GetObject("indexSchemaComboBox.TabIndex")));
      indexSchemaCombo.Visible = ((bool)(resources.GetObject("indexSchemaComboBox.Visible")));
      indexSchemaCombo.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(IndexSchemaChanged);
      // 
      // tableNameCombo
      // 
      tableNameCombo.AccessibleDescription = resources.GetString("tableNameComboBox.AccessibleDescription");
      tableNameCombo.AccessibleName = resources.GetString("tableNameComboBox.AccessibleName");
      tableNameCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tableNameComboBox.Anchor")));
      tableNameCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tableNameComboBox.BackgroundImage")));
      tableNameCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tableNameComboBox.Dock")));
      tableNameCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      tableNameCombo.Enabled = ((bool)(resources.GetObject("tableNameComboBox.Enabled")));
      tableNameCombo.Font = ((System.Drawing.Font)(resources.GetObject("tableNameComboBox.Font")));
      tableNameCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tableNameComboBox.ImeMode")));
      tableNameCombo.IntegralHeight = ((bool)(resources.GetObject("tableNameComboBox.IntegralHeight")));
      tableNameCombo.ItemHeight = ((int)(resources.GetObject("tableNameComboBox.ItemHeight")));
      tableNameCombo.Location = ((System.Drawing.Point)(resources.GetObject("tableNameComboBox.Location")));
      tableNameCombo.MaxDropDownItems = ((int)(resources.GetObject("tableNameComboBox.MaxDropDownItems")));
      tableNameCombo.MaxLength = ((int)(resources.GetObject("tableNameComboBox.MaxLength")));
      tableNameCombo.Name = "tableNameComboBox";
      tableNameCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tableNameComboBox.RightToLeft")));
      tableNameCombo.Size = ((System.Drawing.Size)(resources.GetObject("tableNameComboBox.Size")));
      tableNameCombo.TabIndex = ((int)(resources.GetObject("tableNameComboBox.TabIndex")));
      tableNameCombo.Text = resources.GetString("tableNameComboBox.Text");
      tableNameCombo.Visible = ((bool)(resources.GetObject("tableNameComboBox.Visible")));
      tableNameCombo.TextChanged += new System.EventHandler(TableNameType);
      tableNameCombo.SelectedIndexChanged += new System.EventHandler(TableSelectedChanged);
      // 
      // uniqueCheckBox
      // 
      uniqueCheckBox.AccessibleDescription = resources.GetString("uniqueCheckBox.AccessibleDescription");
      uniqueCheckBox.AccessibleName = resources.GetString("uniqueCheckBox.AccessibleName");
      uniqueCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uniqueCheckBox.Anchor")));
      uniqueCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("uniqueCheckBox.Appearance")));
      uniqueCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uniqueCheckBox.BackgroundImage")));
      uniqueCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueCheckBox.CheckAlign")));
      uniqueCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uniqueCheckBox.Dock")));
      uniqueCheckBox.Enabled = ((bool)(resources.GetObject("uniqueCheckBox.Enabled")));
      uniqueCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("uniqueCheckBox.FlatStyle")));
      uniqueCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("uniqueCheckBox.Font")));
      uniqueCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("uniqueCheckBox.Image")));
      uniqueCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueCheckBox.ImageAlign")));
      uniqueCheckBox.ImageIndex = ((int)(resources.GetObject("uniqueCheckBox.ImageIndex")));
      uniqueCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uniqueCheckBox.ImeMode")));
      uniqueCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("uniqueCheckBox.Location")));
      uniqueCheckBox.Name = "uniqueCheckBox";
      uniqueCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uniqueCheckBox.RightToLeft")));
      uniqueCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("uniqueCheckBox.Size")));
      uniqueCheckBox.TabIndex = ((int)(resources.GetObject("uniqueCheckBox.TabIndex")));
      uniqueCheckBox.Text = resources.GetString("uniqueCheckBox.Text");
      uniqueCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueCheckBox.TextAlign")));
      uniqueCheckBox.Visible = ((bool)(resources.GetObject("uniqueCheckBox.Visible")));

      // indexSchemaLabel
      // 
      indexSchemaLabel.AccessibleDescription = resources.GetString("indexSchemaLabel.AccessibleDescription");
      indexSchemaLabel.AccessibleName = resources.GetString("indexSchemaLabel.AccessibleName");
      indexSchemaLabel.AllowDrop = true;
      indexSchemaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("indexSchemaLabel.Anchor")));
      indexSchemaLabel.AutoSize = ((bool)(resources.GetObject("indexSchemaLabel.AutoSize")));
      indexSchemaLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("indexSchemaLabel.Dock")));
      indexSchemaLabel.Enabled = ((bool)(resources.GetObject("indexSchemaLabel.Enabled")));
      indexSchemaLabel.Font = ((System.Drawing.Font)(resources.GetObject("indexSchemaLabel.Font")));
      indexSchemaLabel.Image = ((System.Drawing.Image)(resources.GetObject("indexSchemaLabel.Image")));
      indexSchemaLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("indexSchemaLabel.ImageAlign")));
      indexSchemaLabel.ImageIndex = ((int)(resources.GetObject("indexSchemaLabel.ImageIndex")));
      indexSchemaLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("indexSchemaLabel.ImeMode")));
      indexSchemaLabel.Location = ((System.Drawing.Point)(resources.GetObject("indexSchemaLabel.Location")));
      indexSchemaLabel.Name = "indexSchemaLabel";
      indexSchemaLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("indexSchemaLabel.RightToLeft")));
      indexSchemaLabel.Size = ((System.Drawing.Size)(resources.GetObject("indexSchemaLabel.Size")));
      indexSchemaLabel.TabIndex = ((int)(resources.GetObject("indexSchemaLabel.TabIndex")));
      indexSchemaLabel.Text = resources.GetString("indexSchemaLabel.Text");
      indexSchemaLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("indexSchemaLabel.TextAlign")));
      indexSchemaLabel.Visible = ((bool)(resources.GetObject("indexSchemaLabel.Visible")));
      // 
      // indexNameLabel
      // 
      indexNameLabel.AccessibleDescription = resources.GetString("indexNameLabel.AccessibleDescription");
      indexNameLabel.AccessibleName = resources.GetString("indexNameLabel.AccessibleName");
      indexNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("indexNameLabel.Anchor")));
      indexNameLabel.AutoSize = ((bool)(resources.GetObject("indexNameLabel.AutoSize")));
      indexNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("indexNameLabel.Dock")));
      indexNameLabel.Enabled = ((bool)(resources.GetObject("indexNameLabel.Enabled")));
      indexNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("indexNameLabel.Font")));
      indexNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("indexNameLabel.Image")));
      indexNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("indexNameLabel.ImageAlign")));
      indexNameLabel.ImageIndex = ((int)(resources.GetObject("indexNameLabel.ImageIndex")));
      indexNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("indexNameLabel.ImeMode")));
      indexNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("indexNameLabel.Location")));
      indexNameLabel.Name = "indexNameLabel";
      indexNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("indexNameLabel.RightToLeft")));
      indexNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("indexNameLabel.Size")));
      indexNameLabel.TabIndex = ((int)(resources.GetObject("indexNameLabel.TabIndex")));
      indexNameLabel.Text = resources.GetString("indexNameLabel.Text");
      indexNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("indexNameLabel.TextAlign")));
      indexNameLabel.Visible = ((bool)(resources.GetObject("indexNameLabel.Visible")));
      // 
      // commentLabel
      // 
      commentLabel.AccessibleDescription = resources.GetString("commentLabel.AccessibleDescription");
      commentLabel.AccessibleName = resources.GetString("commentLabel.AccessibleName");
      commentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("commentLabel.Anchor")));
      commentLabel.AutoSize = ((bool)(resources.GetObject("commentLabel.AutoSize")));
      commentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("commentLabel.Dock")));
      commentLabel.Enabled = ((bool)(resources.GetObject("commentLabel.Enabled")));
      commentLabel.Font = ((System.Drawing.Font)(resources.GetObject("commentLabel.Font")));
      commentLabel.Image = ((System.Drawing.Image)(resources.GetObject("commentLabel.Image")));
      commentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("commentLabel.ImageAlign")));
      commentLabel.ImageIndex = ((int)(resources.GetObject("commentLabel.ImageIndex")));
      commentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("commentLabel.ImeMode")));
      commentLabel.Location = ((System.Drawing.Point)(resources.GetObject("commentLabel.Location")));
      commentLabel.Name = "commentLabel";
      commentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("commentLabel.RightToLeft")));
      commentLabel.Size = ((System.Drawing.Size)(resources.GetObject("commentLabel.Size")));
      commentLabel.TabIndex = ((int)(resources.GetObject("commentLabel.TabIndex")));
      commentLabel.Text = resources.GetString("commentLabel.Text");
      commentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("commentLabel.TextAlign")));
      commentLabel.Visible = ((bool)(resources.GetObject("commentLabel.Visible")));
      // 
      // commentTextBox
      // 
      commentTextBox.AccessibleDescription = resources.GetString("commentTextBox.AccessibleDescription");
      commentTextBox.AccessibleName = resources.GetString("commentTextBox.AccessibleName");
      commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("commentTextBox.Anchor")));
      commentTextBox.AutoSize = ((bool)(resources.GetObject("commentTextBox.AutoSize")));
      commentTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("commentTextBox.BackgroundImage")));
      commentTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("commentTextBox.Dock")));
      commentTextBox.Enabled = ((bool)(resources.GetObject("commentTextBox.Enabled")));
      commentTextBox.Font = ((System.Drawing.Font)(resources.GetObject("commentTextBox.Font")));
      commentTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("commentTextBox.ImeMode")));
      commentTextBox.Location = ((System.Drawing.Point)(resources.GetObject("commentTextBox.Location")));
      commentTextBox.MaxLength = ((int)(resources.GetObject("commentTextBox.MaxLength")));
      commentTextBox.Multiline = ((bool)(resources.GetObject("commentTextBox.Multiline")));
      commentTextBox.Name = "commentTextBox";
      commentTextBox.PasswordChar = ((char)(resources.GetObject("commentTextBox.PasswordChar")));
      commentTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("commentTextBox.RightToLeft")));
      commentTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("commentTextBox.ScrollBars")));
      commentTextBox.Size = ((System.Drawing.Size)(resources.GetObject("commentTextBox.Size")));
      commentTextBox.TabIndex = ((int)(resources.GetObject("commentTextBox.TabIndex")));
      commentTextBox.Text = resources.GetString("commentTextBox.Text");
      commentTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("commentTextBox.TextAlign")));
      commentTextBox.Visible = ((bool)(resources.GetObject("commentTextBox.Visible")));
      commentTextBox.WordWrap = ((bool)(resources.GetObject("commentTextBox.WordWrap")));
      // 
      // indexNameTextBox
      // 
      indexNameTextBox.AccessibleDescription = resources.GetString("indexNameTextBox.AccessibleDescription");
      indexNameTextBox.AccessibleName = resources.GetString("indexNameTextBox.AccessibleName");
      indexNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("indexNameTextBox.Anchor")));
      indexNameTextBox.AutoSize = ((bool)(resources.GetObject("indexNameTextBox.AutoSize")));
      indexNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("indexNameTextBox.BackgroundImage")));
      indexNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("indexNameTextBox.Dock")));
      indexNameTextBox.Enabled = ((bool)(resources.GetObject("indexNameTextBox.Enabled")));
      indexNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("indexNameTextBox.Font")));
      indexNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("indexNameTextBox.ImeMode")));
      indexNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("indexNameTextBox.Location")));
      indexNameTextBox.MaxLength = ((int)(resources.GetObject("indexNameTextBox.MaxLength")));
      indexNameTextBox.Multiline = ((bool)(resources.GetObject("indexNameTextBox.Multiline")));
      indexNameTextBox.Name = "indexNameTextBox";
      indexNameTextBox.PasswordChar = ((char)(resources.GetObject("indexNameTextBox.PasswordChar")));
      indexNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("indexNameTextBox.RightToLeft")));
      indexNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("indexNameTextBox.ScrollBars")));
      indexNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("indexNameTextBox.Size")));
      indexNameTextBox.TabIndex = ((int)(resources.GetObject("indexNameTextBox.TabIndex")));
      indexNameTextBox.Text = resources.GetString("indexNameTextBox.Text");
      indexNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("indexNameTextBox.TextAlign")));
      indexNameTextBox.Visible = ((bool)(resources.GetObject("indexNameTextBox.Visible")));
      indexNameTextBox.WordWrap = ((bool)(resources.GetObject("indexNameTextBox.WordWrap")));

      // 
      // tableNameLabel
      // 
      tableNameLabel.AccessibleDescription = resources.GetString("tableNameLabel.AccessibleDescription");
      tableNameLabel.AccessibleName = resources.GetString("tableNameLabel.AccessibleName");
      tableNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tableNameLabel.Anchor")));
      tableNameLabel.AutoSize = ((bool)(resources.GetObject("tableNameLabel.AutoSize")));
      tableNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tableNameLabel.Dock")));
      tableNameLabel.Enabled = ((bool)(resources.GetObject("tableNameLabel.Enabled")));
      tableNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("tableNameLabel.Font")));
      tableNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("tableNameLabel.Image")));
      tableNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tableNameLabel.ImageAlign")));
      tableNameLabel.ImageIndex = ((int)(resources.GetObject("tableNameLabel.ImageIndex")));
      tableNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tableNameLabel.ImeMode")));
      tableNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("tableNameLabel.Location")));
      tableNameLabel.Name = "tableNameLabel";
      tableNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tableNameLabel.RightToLeft")));
      tableNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("tableNameLabel.Size")));
      tableNameLabel.TabIndex = ((int)(resources.GetObject("tableNameLabel.TabIndex")));
      tableNameLabel.Text = resources.GetString("tableNameLabel.Text");
      tableNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tableNameLabel.TextAlign")));
      tableNameLabel.Visible = ((bool)(resources.GetObject("tableNameLabel.Visible")));
      // 
      // indexKeyColumnspage
      // 
      indexKeyColumnspage.AccessibleDescription = resources.GetString("indexKeyColumnspage.AccessibleDescription");
      indexKeyColumnspage.AccessibleName = resources.GetString("indexKeyColumnspage.AccessibleName");
      indexKeyColumnspage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("indexKeyColumnspage.Anchor")));
      indexKeyColumnspage.AutoScroll = ((bool)(resources.GetObject("indexKeyColumnspage.AutoScroll")));
      indexKeyColumnspage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("indexKeyColumnspage.AutoScrollMargin")));
      indexKeyColumnspage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("indexKeyColumnspage.AutoScrollMinSize")));
      indexKeyColumnspage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("indexKeyColumnspage.BackgroundImage")));
      indexKeyColumnspage.Controls.Add(availListViewColumns);
      indexKeyColumnspage.Controls.Add(keyColumnsWidget);
      indexKeyColumnspage.Controls.Add(availableColumnsLabel);
      indexKeyColumnspage.Controls.Add(selectedColumnsLabel);
      indexKeyColumnspage.Controls.Add(moveLeftButton);
      indexKeyColumnspage.Controls.Add(moverRightButton);
      indexKeyColumnspage.Controls.Add(moveDownButton1);
      indexKeyColumnspage.Controls.Add(moveUpButton1);
      indexKeyColumnspage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("indexKeyColumnspage.Dock")));
      indexKeyColumnspage.Enabled = ((bool)(resources.GetObject("indexKeyColumnspage.Enabled")));
      indexKeyColumnspage.Font = ((System.Drawing.Font)(resources.GetObject("indexKeyColumnspage.Font")));
      indexKeyColumnspage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("indexKeyColumnspage.ImeMode")));
      indexKeyColumnspage.Location = ((System.Drawing.Point)(resources.GetObject("indexKeyColumnspage.Location")));
      indexKeyColumnspage.Name = "indexKeyColumnspage";
      indexKeyColumnspage.PageCaption = resources.GetString("indexKeyColumnspage.PageCaption");
      indexKeyColumnspage.PageDescription = resources.GetString("indexKeyColumnspage.PageDescription");
      indexKeyColumnspage.PageTitleBarText = resources.GetString("indexKeyColumnspage.PageTitleBarText");
      indexKeyColumnspage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("indexKeyColumnspage.RightToLeft")));
      indexKeyColumnspage.Size = ((System.Drawing.Size)(resources.GetObject("indexKeyColumnspage.Size")));
      indexKeyColumnspage.TabIndex = ((int)(resources.GetObject("indexKeyColumnspage.TabIndex")));
      indexKeyColumnspage.Visible = ((bool)(resources.GetObject("indexKeyColumnspage.Visible")));
      indexKeyColumnspage.Enter += new System.EventHandler(indexKeyColumnspageEnter);
      indexKeyColumnspage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(indexKeyColumnspageNextButtonClick);
      indexKeyColumnspage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(indexKeyColumnspageBackButtonClick);
      // 
      // availListViewColumns
      // 
      availListViewColumns.AccessibleDescription = resources.GetString("availListViewColumns.AccessibleDescription");
      availListViewColumns.AccessibleName = resources.GetString("availListViewColumns.AccessibleName");
      availListViewColumns.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("availListViewColumns.Alignment")));
      availListViewColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("availListViewColumns.Anchor")));
      availListViewColumns.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("availListViewColumns.BackgroundImage")));
      availListViewColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { AvailColHeader1, AvailColHeader2 });
      availListViewColumns.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("availListViewColumns.Dock")));
      availListViewColumns.Enabled = ((bool)(resources.GetObject("availListViewColumns.Enabled")));
      availListViewColumns.Font = ((System.Drawing.Font)(resources.GetObject("availListViewColumns.Font")));
      availListViewColumns.FullRowSelect = true;
      availListViewColumns.GridLines = true;
      availListViewColumns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      availListViewColumns.HideSelection = false;
      availListViewColumns.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("availListViewColumns.ImeMode")));
      availListViewColumns.Items.AddRange(new System.Windows.Forms.ListViewItem[] { ((System.Windows.Forms.ListViewItem)(resources.GetObject("availListViewColumns.Items"))), ((System.Windows.Forms.ListViewItem)(resources.GetObject("availListViewColumns.Items1"))) });
      availListViewColumns.LabelWrap = ((bool)(resources.GetObject("availListViewColumns.LabelWrap")));
      availListViewColumns.Location = ((System.Drawing.Point)(resources.GetObject("availListViewColumns.Location")));
      availListViewColumns.Name = "availListViewColumns";
      availListViewColumns.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("availListViewColumns.RightToLeft")));
      availListViewColumns.Size = ((System.Drawing.Size)(resources.GetObject("availListViewColumns.Size")));
      availListViewColumns.Sorting = System.Windows.Forms.SortOrder.Ascending;
      availListViewColumns.TabIndex = ((int)(resources.GetObject("availListViewColumns.TabIndex")));
      availListViewColumns.Text = resources.GetString("availListViewColumns.Text");
      availListViewColumns.View = System.Windows.Forms.View.Details;
      availListViewColumns.Visible = ((bool)(resources.GetObject("availListViewColumns.Visible")));
      // 
      // AvailColHeader1
      // 
      AvailColHeader1.Text = resources.GetString("AvailColHeader1.Text");
      AvailColHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("AvailColHeader1.TextAlign")));
      AvailColHeader1.Width = ((int)(resources.GetObject("AvailColHeader1.Width")));
      // 
      // AvailColHeader2
      // 
      AvailColHeader2.Text = resources.GetString("AvailColHeader2.Text");
      AvailColHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("AvailColHeader2.TextAlign")));
      AvailColHeader2.Width = ((int)(resources.GetObject("AvailColHeader2.Width")));
      // 
      // keyColumnsWidget
      // 
      keyColumnsWidget.AccessibleDescription = resources.GetString("KeysListWidget.AccessibleDescription");
      keyColumnsWidget.AccessibleName = resources.GetString("KeysListWidget.AccessibleName");
      keyColumnsWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("KeysListWidget.Anchor")));
      keyColumnsWidget.AutoScroll = ((bool)(resources.GetObject("KeysListWidget.AutoScroll")));
      keyColumnsWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("KeysListWidget.AutoScrollMargin")));
      keyColumnsWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("KeysListWidget.AutoScrollMinSize")));
      keyColumnsWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("KeysListWidget.BackgroundImage")));
      keyColumnsWidget.ComboBoxColumnHeaderLabel = null;
      keyColumnsWidget.ComboBoxEntries = null;
      keyColumnsWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("KeysListWidget.Dock")));
      keyColumnsWidget.Enabled = ((bool)(resources.GetObject("KeysListWidget.Enabled")));
      keyColumnsWidget.Font = ((System.Drawing.Font)(resources.GetObject("KeysListWidget.Font")));
      keyColumnsWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("KeysListWidget.ImeMode")));
      keyColumnsWidget.Location = ((System.Drawing.Point)(resources.GetObject("KeysListWidget.Location")));
      keyColumnsWidget.Name = "KeysListWidget";
      keyColumnsWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("KeysListWidget.RightToLeft")));
      keyColumnsWidget.Size = ((System.Drawing.Size)(resources.GetObject("KeysListWidget.Size")));
      keyColumnsWidget.TabIndex = ((int)(resources.GetObject("KeysListWidget.TabIndex")));
      keyColumnsWidget.TextFieldColumnHeaderLabel = null;
      keyColumnsWidget.Visible = ((bool)(resources.GetObject("KeysListWidget.Visible")));
      // 
      // availableColumnsLabel
      // 
      availableColumnsLabel.AccessibleDescription = resources.GetString("availableColumnsLabel.AccessibleDescription");
      availableColumnsLabel.AccessibleName = resources.GetString("availableColumnsLabel.AccessibleName");
      availableColumnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("availableColumnsLabel.Anchor")));
      availableColumnsLabel.AutoSize = ((bool)(resources.GetObject("availableColumnsLabel.AutoSize")));
      availableColumnsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("availableColumnsLabel.Dock")));
      availableColumnsLabel.Enabled = ((bool)(resources.GetObject("availableColumnsLabel.Enabled")));
      availableColumnsLabel.Font = ((System.Drawing.Font)(resources.GetObject("availableColumnsLabel.Font")));
      availableColumnsLabel.Image = ((System.Drawing.Image)(resources.GetObject("availableColumnsLabel.Image")));
      availableColumnsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("availableColumnsLabel.ImageAlign")));
      availableColumnsLabel.ImageIndex = ((int)(resources.GetObject("availableColumnsLabel.ImageIndex")));
      availableColumnsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("availableColumnsLabel.ImeMode")));
      availableColumnsLabel.Location = ((System.Drawing.Point)(resources.GetObject("availableColumnsLabel.Location")));
      availableColumnsLabel.Name = "availableColumnsLabel";
      availableColumnsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("availableColumnsLabel.RightToLeft")));
      availableColumnsLabel.Size = ((System.Drawing.Size)(resources.GetObject("availableColumnsLabel.Size")));
      availableColumnsLabel.TabIndex = ((int)(resources.GetObject("availableColumnsLabel.TabIndex")));
      availableColumnsLabel.Text = resources.GetString("availableColumnsLabel.Text");
      availableColumnsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("availableColumnsLabel.TextAlign")));
      availableColumnsLabel.Visible = ((bool)(resources.GetObject("availableColumnsLabel.Visible")));
      // 
      // selectedColumnsLabel
      // 
      selectedColumnsLabel.AccessibleDescription = resources.GetString("selectedColumnsLabel.AccessibleDescription");
      selectedColumnsLabel.AccessibleName = resources.GetString("selectedColumnsLabel.AccessibleName");
      selectedColumnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("selectedColumnsLabel.Anchor")));
      selectedColumnsLabel.AutoSize = ((bool)(resources.GetObject("selectedColumnsLabel.AutoSize")));
      selectedColumnsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("selectedColumnsLabel.Dock")));
      selectedColumnsLabel.Enabled = ((bool)(resources.GetObject("selectedColumnsLabel.Enabled")));
      selectedColumnsLabel.Font = ((System.Drawing.Font)(resources.GetObject("selectedColumnsLabel.Font")));
      selectedColumnsLabel.Image = ((System.Drawing.Image)(resources.GetObject("selectedColumnsLabel.Image")));
      selectedColumnsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("selectedColumnsLabel.ImageAlign")));
      selectedColumnsLabel.ImageIndex = ((int)(resources.GetObject("selectedColumnsLabel.ImageIndex")));
      selectedColumnsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("selectedColumnsLabel.ImeMode")));
      selectedColumnsLabel.Location = ((System.Drawing.Point)(resources.GetObject("selectedColumnsLabel.Location")));
      selectedColumnsLabel.Name = "selectedColumnsLabel";
      selectedColumnsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("selectedColumnsLabel.RightToLeft")));
      selectedColumnsLabel.Size = ((System.Drawing.Size)(resources.GetObject("selectedColumnsLabel.Size")));
      selectedColumnsLabel.TabIndex = ((int)(resources.GetObject("selectedColumnsLabel.TabIndex")));
      selectedColumnsLabel.Text = resources.GetString("selectedColumnsLabel.Text");
      selectedColumnsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("selectedColumnsLabel.TextAlign")));
      selectedColumnsLabel.Visible = ((bool)(resources.GetObject("selectedColumnsLabel.Visible")));
      // 
      // moveLeftButton
      // 
      moveLeftButton.AccessibleDescription = resources.GetString("moveLeftButton.AccessibleDescription");
      moveLeftButton.AccessibleName = resources.GetString("moveLeftButton.AccessibleName");
      moveLeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("moveLeftButton.Anchor")));
      moveLeftButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("moveLeftButton.BackgroundImage")));
      moveLeftButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("moveLeftButton.Dock")));
      moveLeftButton.Enabled = ((bool)(resources.GetObject("moveLeftButton.Enabled")));
      moveLeftButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("moveLeftButton.FlatStyle")));
      moveLeftButton.Font = ((System.Drawing.Font)(resources.GetObject("moveLeftButton.Font")));
      moveLeftButton.Image = ((System.Drawing.Image)(resources.GetObject("moveLeftButton.Image")));
      moveLeftButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveLeftButton.ImageAlign")));
      moveLeftButton.ImageIndex = ((int)(resources.GetObject("moveLeftButton.ImageIndex")));
      moveLeftButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("moveLeftButton.ImeMode")));
      moveLeftButton.Location = ((System.Drawing.Point)(resources.GetObject("moveLeftButton.Location")));
      moveLeftButton.Name = "moveLeftButton";
      moveLeftButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("moveLeftButton.RightToLeft")));
      moveLeftButton.Size = ((System.Drawing.Size)(resources.GetObject("moveLeftButton.Size")));
      moveLeftButton.TabIndex = ((int)(resources.GetObject("moveLeftButton.TabIndex")));
      moveLeftButton.Text = resources.GetString("moveLeftButton.Text");
      moveLeftButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveLeftButton.TextAlign")));
      moveLeftButton.Visible = ((bool)(resources.GetObject("moveLeftButton.Visible")));
      moveLeftButton.Click += new System.EventHandler(this.moveLeftButton_Click);
      // 
      // moverRightButton
      // 
      moverRightButton.AccessibleDescription = resources.GetString("moverRightButton.AccessibleDescription");
      moverRightButton.AccessibleName = resources.GetString("moverRightButton.AccessibleName");
      moverRightButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("moverRightButton.Anchor")));
      moverRightButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("moverRightButton.BackgroundImage")));
      moverRightButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("moverRightButton.Dock")));
      moverRightButton.Enabled = ((bool)(resources.GetObject("moverRightButton.Enabled")));
      moverRightButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("moverRightButton.FlatStyle")));
      moverRightButton.Font = ((System.Drawing.Font)(resources.GetObject("moverRightButton.Font")));
      moverRightButton.Image = ((System.Drawing.Image)(resources.GetObject("moverRightButton.Image")));
      moverRightButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moverRightButton.ImageAlign")));
      moverRightButton.ImageIndex = ((int)(resources.GetObject("moverRightButton.ImageIndex")));
      moverRightButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("moverRightButton.ImeMode")));
      moverRightButton.Location = ((System.Drawing.Point)(resources.GetObject("moverRightButton.Location")));
      moverRightButton.Name = "moverRightButton";
      moverRightButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("moverRightButton.RightToLeft")));
      moverRightButton.Size = ((System.Drawing.Size)(resources.GetObject("moverRightButton.Size")));
      moverRightButton.TabIndex = ((int)(resources.GetObject("moverRightButton.TabIndex")));
      moverRightButton.Text = resources.GetString("moverRightButton.Text");
      moverRightButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moverRightButton.TextAlign")));
      moverRightButton.Visible = ((bool)(resources.GetObject("moverRightButton.Visible")));
      moverRightButton.Click += new System.EventHandler(this.moverRightButton_Click);
      // 
      // moveDownButton1
      // 
      moveDownButton1.AccessibleDescription = resources.GetString("moveDownButton1.AccessibleDescription");
      moveDownButton1.AccessibleName = resources.GetString("moveDownButton1.AccessibleName");
      moveDownButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("moveDownButton1.Anchor")));
      moveDownButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("moveDownButton1.BackgroundImage")));
      moveDownButton1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("moveDownButton1.Dock")));
      moveDownButton1.Enabled = ((bool)(resources.GetObject("moveDownButton1.Enabled")));
      moveDownButton1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("moveDownButton1.FlatStyle")));
      moveDownButton1.Font = ((System.Drawing.Font)(resources.GetObject("moveDownButton1.Font")));
      moveDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("moveDownButton1.Image")));
      moveDownButton1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveDownButton1.ImageAlign")));
      moveDownButton1.ImageIndex = ((int)(resources.GetObject("moveDownButton1.ImageIndex")));
      moveDownButton1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("moveDownButton1.ImeMode")));
      moveDownButton1.Location = ((System.Drawing.Point)(resources.GetObject("moveDownButton1.Location")));
      moveDownButton1.Name = "moveDownButton1";
      moveDownButton1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("moveDownButton1.RightToLeft")));
      moveDownButton1.Size = ((System.Drawing.Size)(resources.GetObject("moveDownButton1.Size")));
      moveDownButton1.TabIndex = ((int)(resources.GetObject("moveDownButton1.TabIndex")));
      moveDownButton1.Text = resources.GetString("moveDownButton1.Text");
      moveDownButton1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveDownButton1.TextAlign")));
      moveDownButton1.Visible = ((bool)(resources.GetObject("moveDownButton1.Visible")));
      moveDownButton1.Click += new System.EventHandler(this.moveDownButton1_Click);
      // 
      // moveUpButton1
      // 
      moveUpButton1.AccessibleDescription = resources.GetString("moveUpButton1.AccessibleDescription");
      moveUpButton1.AccessibleName = resources.GetString("moveUpButton1.AccessibleName");
      moveUpButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("moveUpButton1.Anchor")));
      moveUpButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("moveUpButton1.BackgroundImage")));
      moveUpButton1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("moveUpButton1.Dock")));
      moveUpButton1.Enabled = ((bool)(resources.GetObject("moveUpButton1.Enabled")));
      moveUpButton1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("moveUpButton1.FlatStyle")));
      moveUpButton1.Font = ((System.Drawing.Font)(resources.GetObject("moveUpButton1.Font")));
      moveUpButton1.Image = ((System.Drawing.Image)(resources.GetObject("moveUpButton1.Image")));
      moveUpButton1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveUpButton1.ImageAlign")));
      moveUpButton1.ImageIndex = ((int)(resources.GetObject("moveUpButton1.ImageIndex")));
      moveUpButton1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("moveUpButton1.ImeMode")));
      moveUpButton1.Location = ((System.Drawing.Point)(resources.GetObject("moveUpButton1.Location")));
      moveUpButton1.Name = "moveUpButton1";
      moveUpButton1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("moveUpButton1.RightToLeft")));
      moveUpButton1.Size = ((System.Drawing.Size)(resources.GetObject("moveUpButton1.Size")));
      moveUpButton1.TabIndex = ((int)(resources.GetObject("moveUpButton1.TabIndex")));
      moveUpButton1.Text = resources.GetString("moveUpButton1.Text");
      moveUpButton1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveUpButton1.TextAlign")));
      moveUpButton1.Visible = ((bool)(resources.GetObject("moveUpButton1.Visible")));
      moveUpButton1.Click += new System.EventHandler(this.moveUpButton1_Click);
      // 
      // scriptOptionsPage
      // 
      scriptOptionsPage.AccessibleDescription = resources.GetString("scriptOptionsPage.AccessibleDescription");
      scriptOptionsPage.AccessibleName = resources.GetString("scriptOptionsPage.AccessibleName");
      scriptOptionsPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scriptOptionsPage.Anchor")));
      scriptOptionsPage.AutoScroll = ((bool)(resources.GetObject("scriptOptionsPage.AutoScroll")));
      scriptOptionsPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("scriptOptionsPage.AutoScrollMargin")));
      scriptOptionsPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("scriptOptionsPage.AutoScrollMinSize")));
      scriptOptionsPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scriptOptionsPage.BackgroundImage")));
      scriptOptionsPage.Controls.Add(advancedOptionsButton);
      scriptOptionsPage.Controls.Add(wizScriptOptionsPage1);
      scriptOptionsPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scriptOptionsPage.Dock")));
      scriptOptionsPage.Enabled = ((bool)(resources.GetObject("scriptOptionsPage.Enabled")));
      scriptOptionsPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
      scriptOptionsPage.Font = ((System.Drawing.Font)(resources.GetObject("scriptOptionsPage.Font")));
      scriptOptionsPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scriptOptionsPage.ImeMode")));
      scriptOptionsPage.Location = ((System.Drawing.Point)(resources.GetObject("scriptOptionsPage.Location")));
      scriptOptionsPage.Name = "scriptOptionsPage";
      scriptOptionsPage.PageCaption = resources.GetString("scriptOptionsPage.PageCaption");
      scriptOptionsPage.PageDescription = resources.GetString("scriptOptionsPage.PageDescription");
      scriptOptionsPage.PageTitleBarText = resources.GetString("scriptOptionsPage.PageTitleBarText");
      scriptOptionsPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scriptOptionsPage.RightToLeft")));
      scriptOptionsPage.Size = ((System.Drawing.Size)(resources.GetObject("scriptOptionsPage.Size")));
      scriptOptionsPage.TabIndex = ((int)(resources.GetObject("scriptOptionsPage.TabIndex")));
      scriptOptionsPage.Visible = ((bool)(resources.GetObject("scriptOptionsPage.Visible")));
      scriptOptionsPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(scriptOptionsPageBackButtonClick);
      scriptOptionsPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(scriptOptionsPageNextButtonClick);
      // 
      // advancedOptionsButton
      // 
      advancedOptionsButton.AccessibleDescription = resources.GetString("advancedOptionsButton.AccessibleDescription");
      advancedOptionsButton.AccessibleName = resources.GetString("advancedOptionsButton.AccessibleName");
      advancedOptionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("advancedOptionsButton.Anchor")));
      advancedOptionsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("advancedOptionsButton.BackgroundImage")));
      advancedOptionsButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("advancedOptionsButton.Dock")));
      advancedOptionsButton.Enabled = ((bool)(resources.GetObject("advancedOptionsButton.Enabled")));
      advancedOptionsButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("advancedOptionsButton.FlatStyle")));
      advancedOptionsButton.Font = ((System.Drawing.Font)(resources.GetObject("advancedOptionsButton.Font")));
      advancedOptionsButton.Image = ((System.Drawing.Image)(resources.GetObject("advancedOptionsButton.Image")));
      advancedOptionsButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advancedOptionsButton.ImageAlign")));
      advancedOptionsButton.ImageIndex = ((int)(resources.GetObject("advancedOptionsButton.ImageIndex")));
      advancedOptionsButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("advancedOptionsButton.ImeMode")));
      advancedOptionsButton.Location = ((System.Drawing.Point)(resources.GetObject("advancedOptionsButton.Location")));
      advancedOptionsButton.Name = "advancedOptionsButton";
      advancedOptionsButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("advancedOptionsButton.RightToLeft")));
      advancedOptionsButton.Size = ((System.Drawing.Size)(resources.GetObject("advancedOptionsButton.Size")));
      advancedOptionsButton.TabIndex = ((int)(resources.GetObject("advancedOptionsButton.TabIndex")));
      advancedOptionsButton.Text = resources.GetString("advancedOptionsButton.Text");
      advancedOptionsButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("advancedOptionsButton.TextAlign")));
      advancedOptionsButton.Visible = ((bool)(resources.GetObject("advancedOptionsButton.Visible")));
      advancedOptionsButton.Click += new System.EventHandler(this.advancedOptionsButton_Click);
      // 
      // wizScriptOptionsPage1
      // 
      wizScriptOptionsPage1.AccessibleDescription = resources.GetString("wizScriptOptionsPage1.AccessibleDescription");
      wizScriptOptionsPage1.AccessibleName = resources.GetString("wizScriptOptionsPage1.AccessibleName");
      wizScriptOptionsPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wizScriptOptionsPage1.Anchor")));
      wizScriptOptionsPage1.AutoScroll = ((bool)(resources.GetObject("wizScriptOptionsPage1.AutoScroll")));
      wizScriptOptionsPage1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("wizScriptOptionsPage1.AutoScrollMargin")));
      wizScriptOptionsPage1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("wizScriptOptionsPage1.AutoScrollMinSize")));
      wizScriptOptionsPage1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wizScriptOptionsPage1.BackgroundImage")));
      wizScriptOptionsPage1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wizScriptOptionsPage1.Dock")));
      wizScriptOptionsPage1.Enabled = ((bool)(resources.GetObject("wizScriptOptionsPage1.Enabled")));
      wizScriptOptionsPage1.Font = ((System.Drawing.Font)(resources.GetObject("wizScriptOptionsPage1.Font")));
      wizScriptOptionsPage1.HideGenDropStmntCheckBox = false;
      wizScriptOptionsPage1.HideGrantPermStmntCheckBox = false;
      wizScriptOptionsPage1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wizScriptOptionsPage1.ImeMode")));
      wizScriptOptionsPage1.Location = ((System.Drawing.Point)(resources.GetObject("wizScriptOptionsPage1.Location")));
      wizScriptOptionsPage1.MasterModelDOM = null;
      wizScriptOptionsPage1.ModelDOMXpath = null;
      wizScriptOptionsPage1.Name = "wizScriptOptionsPage1";
      wizScriptOptionsPage1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wizScriptOptionsPage1.RightToLeft")));
      wizScriptOptionsPage1.Size = ((System.Drawing.Size)(resources.GetObject("wizScriptOptionsPage1.Size")));
      wizScriptOptionsPage1.TabIndex = ((int)(resources.GetObject("wizScriptOptionsPage1.TabIndex")));
      wizScriptOptionsPage1.UIManager = null;
      wizScriptOptionsPage1.Value = null;
      wizScriptOptionsPage1.Visible = ((bool)(resources.GetObject("wizScriptOptionsPage1.Visible")));
      // 
      // projectSelectionPage
      // 
      projectSelectionPage.AccessibleDescription = resources.GetString("ProjectSelectionPage.AccessibleDescription");
      projectSelectionPage.AccessibleName = resources.GetString("ProjectSelectionPage.AccessibleName");
      projectSelectionPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProjectSelectionPage.Anchor")));
      projectSelectionPage.AutoScroll = ((bool)(resources.GetObject("ProjectSelectionPage.AutoScroll")));
      projectSelectionPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ProjectSelectionPage.AutoScrollMargin")));
      projectSelectionPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ProjectSelectionPage.AutoScrollMinSize")));
      projectSelectionPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProjectSelectionPage.BackgroundImage")));
      projectSelectionPage.Controls.Add(ibmvsdB2SelectProjWidget);
      projectSelectionPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProjectSelectionPage.Dock")));
      projectSelectionPage.Enabled = ((bool)(resources.GetObject("ProjectSelectionPage.Enabled")));
      projectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
      projectSelectionPage.Font = ((System.Drawing.Font)(resources.GetObject("ProjectSelectionPage.Font")));
      projectSelectionPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProjectSelectionPage.ImeMode")));
      projectSelectionPage.Location = ((System.Drawing.Point)(resources.GetObject("ProjectSelectionPage.Location")));
      projectSelectionPage.Name = "ProjectSelectionPage";
      projectSelectionPage.PageCaption = resources.GetString("ProjectSelectionPage.PageCaption");
      projectSelectionPage.PageDescription = resources.GetString("ProjectSelectionPage.PageDescription");
      projectSelectionPage.PageTitleBarText = resources.GetString("ProjectSelectionPage.PageTitleBarText");
      projectSelectionPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProjectSelectionPage.RightToLeft")));
      projectSelectionPage.Size = ((System.Drawing.Size)(resources.GetObject("ProjectSelectionPage.Size")));
      projectSelectionPage.TabIndex = ((int)(resources.GetObject("ProjectSelectionPage.TabIndex")));
      projectSelectionPage.Visible = ((bool)(resources.GetObject("ProjectSelectionPage.Visible")));
      projectSelectionPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(projectSelectionPageBackButtonClick);
      projectSelectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(projectSelectionPageNextButtonClick);
      // 
      // ibmvsdB2SelectProjWidget
      // 
      ibmvsdB2SelectProjWidget.AccessibleDescription = resources.GetString("ibmvsdB2SelectProjWidget.AccessibleDescription");
      ibmvsdB2SelectProjWidget.AccessibleName = resources.GetString("ibmvsdB2SelectProjWidget.AccessibleName");
      ibmvsdB2SelectProjWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2SelectProjWidget.Anchor")));
      ibmvsdB2SelectProjWidget.AutoScroll = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget.AutoScroll")));
      ibmvsdB2SelectProjWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget.AutoScrollMargin")));
      ibmvsdB2SelectProjWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget.AutoScrollMinSize")));
      ibmvsdB2SelectProjWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsdB2SelectProjWidget.BackgroundImage")));
      ibmvsdB2SelectProjWidget.CheckBoxChecked = true;
      ibmvsdB2SelectProjWidget.CheckBoxVisble = true;
      ibmvsdB2SelectProjWidget.DB2Project = null;
      ibmvsdB2SelectProjWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2SelectProjWidget.Dock")));
      ibmvsdB2SelectProjWidget.Enabled = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget.Enabled")));
      ibmvsdB2SelectProjWidget.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2SelectProjWidget.Font")));
      ibmvsdB2SelectProjWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2SelectProjWidget.ImeMode")));
      ibmvsdB2SelectProjWidget.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2SelectProjWidget.Location")));
      ibmvsdB2SelectProjWidget.MasterModelDOM = null;
      ibmvsdB2SelectProjWidget.ModelDOMXpath = null;
      ibmvsdB2SelectProjWidget.Name = "ibmvsdB2SelectProjWidget";
      ibmvsdB2SelectProjWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2SelectProjWidget.RightToLeft")));
      ibmvsdB2SelectProjWidget.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget.Size")));
      ibmvsdB2SelectProjWidget.TabIndex = ((int)(resources.GetObject("ibmvsdB2SelectProjWidget.TabIndex")));
      ibmvsdB2SelectProjWidget.UIManager = null;
      ((IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget)(ibmvsdB2SelectProjWidget)).UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.NewProject;
      ibmvsdB2SelectProjWidget.Value = null;
      ibmvsdB2SelectProjWidget.Visible = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget.Visible")));
      // 
      // summaryPage
      // 
      summaryPage.AccessibleDescription = resources.GetString("summaryPage.AccessibleDescription");
      summaryPage.AccessibleName = resources.GetString("summaryPage.AccessibleName");
      summaryPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("summaryPage.Anchor")));
      summaryPage.AutoScroll = ((bool)(resources.GetObject("summaryPage.AutoScroll")));
      summaryPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("summaryPage.AutoScrollMargin")));
      summaryPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("summaryPage.AutoScrollMinSize")));
      summaryPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("summaryPage.BackgroundImage")));
      summaryPage.Controls.Add(ibmvsSummaryPageWidget1);
      summaryPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("summaryPage.Dock")));
      summaryPage.Enabled = ((bool)(resources.GetObject("summaryPage.Enabled")));
      summaryPage.Font = ((System.Drawing.Font)(resources.GetObject("summaryPage.Font")));
      summaryPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("summaryPage.ImeMode")));
      summaryPage.Location = ((System.Drawing.Point)(resources.GetObject("summaryPage.Location")));
      summaryPage.Name = "summaryPage";
      summaryPage.PageCaption = resources.GetString("summaryPage.PageCaption");
      summaryPage.PageDescription = resources.GetString("summaryPage.PageDescription");
      summaryPage.PageTitleBarText = resources.GetString("summaryPage.PageTitleBarText");
      summaryPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("summaryPage.RightToLeft")));
      summaryPage.Size = ((System.Drawing.Size)(resources.GetObject("summaryPage.Size")));
      summaryPage.TabIndex = ((int)(resources.GetObject("summaryPage.TabIndex")));
      summaryPage.Visible = ((bool)(resources.GetObject("summaryPage.Visible")));
      // ibmvsSummaryPageWidget1
      // 
      ibmvsSummaryPageWidget1.AccessibleDescription = resources.GetString("ibmvsSummaryPageWidget1.AccessibleDescription");
      ibmvsSummaryPageWidget1.AccessibleName = resources.GetString("ibmvsSummaryPageWidget1.AccessibleName");
      ibmvsSummaryPageWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsSummaryPageWidget1.Anchor")));
      ibmvsSummaryPageWidget1.AutoScroll = ((bool)(resources.GetObject("ibmvsSummaryPageWidget1.AutoScroll")));
      ibmvsSummaryPageWidget1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsSummaryPageWidget1.AutoScrollMargin")));
      ibmvsSummaryPageWidget1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsSummaryPageWidget1.AutoScrollMinSize")));
      ibmvsSummaryPageWidget1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsSummaryPageWidget1.BackgroundImage")));
      ibmvsSummaryPageWidget1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsSummaryPageWidget1.Dock")));
      ibmvsSummaryPageWidget1.Enabled = ((bool)(resources.GetObject("ibmvsSummaryPageWidget1.Enabled")));
      ibmvsSummaryPageWidget1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsSummaryPageWidget1.Font")));
      ibmvsSummaryPageWidget1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsSummaryPageWidget1.ImeMode")));
      ibmvsSummaryPageWidget1.InDesignerMode = false;
      ibmvsSummaryPageWidget1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsSummaryPageWidget1.Location")));
      ibmvsSummaryPageWidget1.MasterModelDOM = null;
      ibmvsSummaryPageWidget1.ModelDOMXpath = null;
      ibmvsSummaryPageWidget1.Name = "ibmvsSummaryPageWidget1";
      ibmvsSummaryPageWidget1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsSummaryPageWidget1.RightToLeft")));
      ibmvsSummaryPageWidget1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsSummaryPageWidget1.Size")));
      ibmvsSummaryPageWidget1.TabIndex = ((int)(resources.GetObject("ibmvsSummaryPageWidget1.TabIndex")));
      ibmvsSummaryPageWidget1.TitleForShowGeneratedCodeDlg =  "...";
      ibmvsSummaryPageWidget1.UIManager = null;
      ibmvsSummaryPageWidget1.Value = null;
      ibmvsSummaryPageWidget1.Visible = ((bool)(resources.GetObject("ibmvsSummaryPageWidget1.Visible")));
      // 
      // $this
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.wizCreateIndexWidget);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "IBMVSWizCreateIndexWidget";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      wizCreateIndexWidget.ResumeLayout(false);
      welcomePage.ResumeLayout(false);
      indexNamePage.ResumeLayout(false);
      indexKeyColumnspage.ResumeLayout(false);
      scriptOptionsPage.ResumeLayout(false);
      projectSelectionPage.ResumeLayout(false);
      summaryPage.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>Method to write the data into the model.
    /// </summary>
    /// <param name="sParam"></param>
    protected override void CreateDefaultNodes(string sParam)
    {
      // Creates empty model nodes under the names that ToXML writes and LoadFromXml reads; COLUMNS
      // later receives one COLUMN child per key column.
      CreateAndAppendNode("INDX_NAME", null);
      CreateAndAppendNode("INDX_SCHEMA", null);
      CreateAndAppendNode("SCHEMA_NAME", null);
      CreateAndAppendNode("TABLE_NAME", null);
      CreateAndAppendNode("COMMENT", null);
      CreateAndAppendNode("UNIQUE", null);
      CreateAndAppendNode("SPECIFICATION_ONLY", null);
      CreateAndAppendNode("CLUSTER", null);
      CreateAndAppendNode("REVERSE_SCANS", null);
      CreateAndAppendNode("FREE_SPACE", null);
      CreateAndAppendNode("USED_SPACE", null);
      CreateAndAppendNode("COLUMNS", null);
    }

    /// <summary>Used to show the help manual by pressing the F1 to pop up the HTML help.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void HandleHelpRequest(System.Object sender, System.EventArgs e)
    {
      // Any exception from raising the help event is swallowed, so a help failure never stops the
      // wizard.
      try
      {
        this.OnHelpRequested(new HelpEventArgs(new Point(0, 0)));
      }
      catch { }  //for gracefully return from the method incase of null pointer exception.
    }

    /// <summary>Called by Datatools framework, pass in initialization parameters, in this method,
    ///          Index name combo box is populated.
    /// </summary>
    /// <param name="isVSMgr"></param>
    /// <param name="hlpKeyword"></param>
    protected override void InitializeWidget(IBMVSWidgetManager isVSMgr, string hlpKeyword)
    {
      //Set help index
      ControlHelpBinder.SetHelpKeyword(this, "vs.ibmdb.index");
      // Every page gets the same help keyword, so F1 opens the same topic from each page.
      ControlHelpBinder.SetHelpKeyword(welcomePage, "vs.ibmdb.index");
      ControlHelpBinder.SetHelpKeyword(indexNamePage, "vs.ibmdb.index");
      ControlHelpBinder.SetHelpKeyword(indexKeyColumnspage, "vs.ibmdb.index");
      ControlHelpBinder.SetHelpKeyword(scriptOptionsPage, "vs.ibmdb.index");
      ControlHelpBinder.SetHelpKeyword(projectSelectionPage, "vs.ibmdb.index");
      ControlHelpBinder.SetHelpKeyword(summaryPage, "vs.ibmdb.index");

      if (isVSMgr != null) // if this is running in the designer or VS mode
      {
        // Without a widget manager the 128 default stays; with one, the connection sets the limit
        // before it is applied to the text box.
        maxIndexNameLength = GUtilities.GetTheDefaultSQLIdentifierLength(DataConnectionXML);
      }

      indexNameTextBox.MaxLength = maxIndexNameLength;

      // Maps column names to their list items; filled by PopulateOfflineTableDetails and used to
      // move items between the list and the grid.
      iColumnItemsHashTable = new SortedList();
      // GetGeneratedCode later asks this generator for the script through GetCode.
      this.CodeGenerator = new IndexScriptGenerator();

      // The two available-list columns share the width, the second four pixels narrower; a
      // 300-pixel list gives 150 and 146.
      availListViewColumns.Columns[0].Width = availListViewColumns.Width / 2;
      availListViewColumns.Columns[1].Width = (availListViewColumns.Width / 2) - 4;

      // Starts empty so ToXML writes no columns until the grid has been validated.
      keyColumnPairs = new ArrayList();

      //Initialize the default for Index Options
      freeSpace = DefaultPercentFree.ToString();
      usedSpace = DefaultPercentMinUsed.ToString();

      // Hooked here, not in InitializeComponent, so blank names get the default computed just
      // below.
      indexNameTextBox.LostFocus += new EventHandler(indexNameTextBox_LostFocus);

      
      // Without a table the default is the plain DefaultIndexName; with table EMP the name becomes
      // EMP_INDEX1, passed through GetSystemName and then GetQueryObjectName.
      if (tableName == null || tableName.Trim().Length == 0)
      {
        iIndexNameDefault = DefaultIndexName;
      }
      else
      {
        iIndexNameDefault = NameUtilities.GetQueryObjectName(NameUtilities.GetSystemName(tableName + "_" + DefaultIndexName));
      }
      indexNameTextBox.Text = iIndexNameDefault;
      iTablesListHashTable = new SortedList();

      // A SortedList keeps the two localized sort orders sorted by their text, which sets their
      // order in the grid's combo box.
      SortedList valList = new SortedList();
      string sKey = CNLS.loadString("Ascending");
      valList.Add(sKey, sKey);
      sKey = CNLS.loadString("Descending");
      valList.Add(sKey, sKey);

      keyColumnsWidget.ComboBoxEntries = valList;
      // Forty pixels are left for the grid's chrome and the rest is split evenly; a 300-pixel grid
      // gives 130 each for the name and order columns.
      keyColumnsWidget.TextColumnWidth = (this.keyColumnsWidget.Width - 40) / 2;
      keyColumnsWidget.ComboBoxWidth = (this.keyColumnsWidget.Width - 40) / 2;
      keyColumnsWidget.Initialize(valList, CNLS.loadString("INDX_WIZ_KEY_LIST_COLUMNS"), CNLS.loadString("INDX_WIZ_KEY_LIST_ORDER"));

      // set the schema information
      tableSchemaCombo.PopulateTheSchemaComboBox(DataConnectionXML);
      indexSchemaCombo.PopulateTheSchemaComboBox(DataConnectionXML);
      // A preset schema is added to each combo when missing so it can be selected in both.
      if (SchemaName != null && SchemaName.Trim().Length != 0)
      {
        if (!indexSchemaCombo.SchemaBoxComboBox.Items.Contains(SchemaName))
        {
          indexSchemaCombo.AddSchema(SchemaName);
        }
        indexSchemaCombo.DB2SchemaName = SchemaName;
        if (!tableSchemaCombo.SchemaBoxComboBox.Items.Contains(SchemaName))
        {
          tableSchemaCombo.AddSchema(SchemaName);
        }
        tableSchemaCombo.DB2SchemaName = SchemaName;
      }
      // The table is selected by its display name; as the combo is a drop-down list, this only
      // takes effect if that name is already among its items.
      if (tableName != null && tableName.Trim().Length != 0)
      {
        String sTbname = NameUtilities.GetDisplayName(tableName);
        tableNameCombo.SelectedItem = sTbname;
      }
    }
    
    /// <summary>
    /// Called by Data Tools and other port specific code to intialize widget
    /// In this method, string resource are loaded into widget lables, tooltips.
    /// </summary>
    public override void LoadLocalizedStrings()
    {

      //column headers for avaliable columns box
      AvailColHeader1.Text = CNLS.loadString("COL_NDX_NAME");
      // Headers of the available-columns list: column name and data type.
      AvailColHeader2.Text = CNLS.loadString("Type");

      //fore dealing with the specific index checkbox
      specificationOnlyCheckBox.Text = CNLS.loadString("INDEX_SPEC_ONLY");


      //Index id page
      indexSchemaLabel.Text = CNLS.loadString("INDX_WIZ_SCHEMA_NAME");
      // The label held in tableSchemaLabel gets the index-schema text, and indexSchemaLabel the
      // table-schema text; the accessibility block below pairs them crosswise with
      // indexSchemaCombo and tableSchemaCombo to match.
      tableSchemaLabel.Text = CNLS.loadString("INDX_WIZ_INDEX_SCHEMA_NAME");
      indexNamePage.PageCaption = CNLS.loadString("INDX_WIZ_PAGE1_CAPTION");
      indexNamePage.PageDescription = CNLS.loadString("INDX_WIZ_PAGE1_DESC");


      //Welcome page
      CNLS.loadStringControlText("INDX_WIZ_WELCOME_TITLE", wizardTitleLabel);
      CNLS.loadStringControlText("INDX_WIZ_DESCRIPTION", wizardDescriptionLabel);
      CNLS.loadStringControlText("WIZ_WELCOME_DETAIL2", label3);

      //Wizard buttons
      wizCreateIndexWidget.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
      wizCreateIndexWidget.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
      wizCreateIndexWidget.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
      wizCreateIndexWidget.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
      wizCreateIndexWidget.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");


      CNLS.loadStringControlText("INDX_WIZ_TABLENAME", tableNameLabel);
      CNLS.loadStringControlText("INDX_WIZ_INDEX_NAME", indexNameLabel);
      CNLS.loadStringControlText("INDX_WIZ_COMMENT", commentLabel);
      CNLS.loadStringControlText("INDX_WIZ_UNIQUE", uniqueCheckBox);

      //Index columns page
      indexKeyColumnspage.PageCaption = CNLS.loadString("INDX_WIZ_PAGE2_CAPTION");
      indexKeyColumnspage.PageDescription = CNLS.loadString("INDX_WIZ_PAGE2_DESC");

      CNLS.loadStringControlText("INDX_WIZ_AVAIL_COLUMNS", availableColumnsLabel);
      CNLS.loadStringControlText("INDX_WIZ_SELECTED_COLUMNS", selectedColumnsLabel);


      //Script options page
      CNLS.loadStringControlText("INDX_WIZ_DROP_INDEX", wizScriptOptionsPage1.GenDropStmnt);
      CNLS.loadStringControlText("INDX_WIZ_GRANT_PERMISSION", wizScriptOptionsPage1.GrantPermStmnt);
      CNLS.loadStringControlText("INDX_WIZ_SCRIPT_HEADER", wizScriptOptionsPage1.ScriptHeaderLabel);
      CNLS.loadStringControlText("INDX_WIZ_SCRIPT_TRAILER", wizScriptOptionsPage1.ScriptTrailerLabel);
      CNLS.loadStringControlText("INDX_WIZ_ADVANCED_OPTIONS", advancedOptionsButton);

      scriptOptionsPage.PageCaption = CNLS.loadString("INDX_WIZ_PAGE3_CAPTION");
      scriptOptionsPage.PageDescription = CNLS.loadString("INDX_WIZ_PAGE3_DESC");

      //Summary page

      summaryPage.PageCaption = CNLS.loadString("INDX_WIZ_PAGE4_CAPTION");
      summaryPage.PageDescription = CNLS.loadString("INDX_WIZ_PAGE4_DESC");
      //DB2 Project selection page
      projectSelectionPage.PageCaption = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
      projectSelectionPage.PageDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_DESC");
      //for increased accessibility for the arrow buttons
      moveLeftButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_LEFT_ARROW");
      // Each arrow button gets the same text as name and description so screen readers can
      // announce it.
      moveLeftButton.AccessibleName = moveLeftButton.AccessibleDescription;

      moverRightButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_RIGHT_ARROW");
      moverRightButton.AccessibleName = moverRightButton.AccessibleDescription;

      moveUpButton1.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
      moveUpButton1.AccessibleName = CNLS.loadString("GENERAL_MOVE_UP_ARROW");

      moveDownButton1.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_DOWN_ARROW");
      moveDownButton1.AccessibleName = moveDownButton1.AccessibleDescription;

      //load the same text as the AccessibleName for each page so that
      //they'll match what's visible on the wizard steps list on the left hand side
      welcomePage.AccessibleName = welcomePage.PageCaption;
      // Page accessible names copy the captions loaded above, so this block must run after them.
      welcomePage.AccessibleDescription = welcomePage.PageDescription;

      indexNamePage.AccessibleName = indexNamePage.PageCaption;
      indexNamePage.AccessibleDescription = indexNamePage.PageDescription;

      indexKeyColumnspage.AccessibleName = indexKeyColumnspage.PageCaption;
      indexKeyColumnspage.AccessibleDescription = indexKeyColumnspage.PageDescription;

      scriptOptionsPage.AccessibleName = scriptOptionsPage.PageCaption;
      scriptOptionsPage.AccessibleDescription = scriptOptionsPage.PageDescription;

      projectSelectionPage.AccessibleName = projectSelectionPage.PageCaption;
      projectSelectionPage.AccessibleDescription = projectSelectionPage.PageDescription;

      summaryPage.AccessibleName = summaryPage.PageCaption;
      summaryPage.AccessibleDescription = summaryPage.PageDescription;

      //set the accessible names & descriptions for the widgets specified via CBs
      uniqueCheckBox.AccessibleDescription = uniqueCheckBox.Text;
      uniqueCheckBox.AccessibleName = uniqueCheckBox.Text;

      // indexSchemaCombo is described by tableSchemaLabel, which holds the index-schema text, and
      // tableSchemaCombo by indexSchemaLabel.
      indexSchemaCombo.AccessibleDescription = tableSchemaLabel.Text;
      indexSchemaCombo.SchemaBoxComboBox.AccessibleDescription = tableSchemaLabel.Text;
      indexSchemaCombo.SchemaBoxComboBox.AccessibleName = tableSchemaLabel.Text;
      indexSchemaCombo.AccessibleName = tableSchemaLabel.Text;

      indexNameTextBox.AccessibleDescription = indexNameLabel.Text;
      indexNameTextBox.AccessibleName = indexNameLabel.Text;

      tableSchemaCombo.AccessibleDescription = indexSchemaLabel.Text;
      tableSchemaCombo.SchemaBoxComboBox.AccessibleDescription = indexSchemaLabel.Text;
      tableSchemaCombo.AccessibleName = indexSchemaLabel.Text;
      tableSchemaCombo.SchemaBoxComboBox.AccessibleName = indexSchemaLabel.Text;

      tableNameCombo.AccessibleDescription = tableNameLabel.Text;
      tableNameCombo.AccessibleName = tableNameLabel.Text;

      commentTextBox.AccessibleDescription = commentLabel.Text;
      commentTextBox.AccessibleName = commentLabel.Text;

      specificationOnlyCheckBox.AccessibleDescription = specificationOnlyCheckBox.Text;
      specificationOnlyCheckBox.AccessibleName = specificationOnlyCheckBox.Text;

      availListViewColumns.AccessibleDescription = availableColumnsLabel.Text;
      availListViewColumns.AccessibleName = availableColumnsLabel.Text;

      keyColumnsWidget.AccessibleDescription = selectedColumnsLabel.Text;
      keyColumnsWidget.AccessibleName = selectedColumnsLabel.Text;

      advancedOptionsButton.AccessibleDescription = advancedOptionsButton.Text;
      advancedOptionsButton.AccessibleName = advancedOptionsButton.Text;

    }

    /// <summary>
    /// Called by Data Tools and other port specific code to generate the XML
    /// from the values in the wizard.  All of the wizard widgets are persisted
    /// at one time.  This method is only called during generateCode
    /// </summary>
    public override void ToXML()
    {
      String sKeyName;
      String sKeyType;

      // Nothing is written without a model; the script-options and project widgets persist their
      // own parts first.
      if (MasterModelDOM != null)
      {
        ((IBMVSWidgetCore)this.wizScriptOptionsPage1).ToXML();
        ((IBMVSWidgetCore)this.ibmvsdB2SelectProjWidget).ToXML();

        // Names and schemas are stored in their system form; the comment and the flags are stored
        // as typed, the flags as "True" or "False".
        SetXmlNodeValueRelative("INDX_NAME", NameUtilities.GetSystemName(indexNameTextBox.Text));
        SetXmlNodeValueRelative("INDX_SCHEMA", NameUtilities.GetSystemName(indexSchemaCombo.DB2SchemaName));
        SetXmlNodeValueRelative("SCHEMA_NAME", NameUtilities.GetSystemName(tableSchemaCombo.DB2SchemaName));
        SetXmlNodeValueRelative("TABLE_NAME", NameUtilities.GetSystemName(tableNameCombo.Text));
        SetXmlNodeValueRelative("COMMENT", commentTextBox.Text);
        SetXmlNodeValueRelative("UNIQUE", uniqueCheckBox.Checked.ToString());
        SetXmlNodeValueRelative("SPECIFICATION_ONLY", specificationOnlyCheckBox.Checked.ToString());
        SetXmlNodeValueRelative("CLUSTER", clusterIndex.ToString());
        SetXmlNodeValueRelative("REVERSE_SCANS", reverseScans.ToString());
        SetXmlNodeValueRelative("FREE_SPACE", freeSpace.ToString());
        SetXmlNodeValueRelative("USED_SPACE", usedSpace.ToString());        

        // COLUMNS is emptied first so saving twice does not repeat columns.
        XmlNode columns = GetXmlNodeRelative("COLUMNS");
        columns.RemoveAll();

        //Create columns nodes in order
        for (int idx = 0; idx < keyColumnPairs.Count; )
        {
          // Entries are read in pairs; after the second read idx is 2 for the first column, so
          // idx/2 gives a sequence that starts at 1 (2 → 1, 4 → 2).
          sKeyName = (string)keyColumnPairs[idx++];
          sKeyType = (string)keyColumnPairs[idx++];

          //sequence numbers start at 1
          String sSeq = (idx / 2).ToString();
          
          // Each COLUMN holds NAME, ORDER (ASC or DESC) and SEQ, in grid order.
          XmlNode column = CreateAndAppendNode("COLUMN", columns);
          XmlNode nameNode = CreateAndAppendNode("NAME", column);
          nameNode.InnerText = NameUtilities.GetSystemName(sKeyName);
          nameNode = CreateAndAppendNode("ORDER", column);
          nameNode.InnerText = sKeyType;
          nameNode = CreateAndAppendNode("SEQ", column);
          nameNode.InnerText = sSeq;
        }
      }
    }

    /// <summary>
    /// Called by Data Tools and other port specific code to populate the wizard
    /// from the values in the XML model.  This is used to edit an existing item
    /// </summary>
    public override void LoadFromXml()
    {
      // Stored system names are turned back into query-object form for display.
      indexNameTextBox.Text = NameUtilities.GetQueryObjectName(this.GetXmlNodeValueRelative("INDX_NAME"));
      indexSchemaCombo.DB2SchemaName = NameUtilities.GetQueryObjectName(this.GetXmlNodeValueRelative("INDX_SCHEMA"));
      tableSchemaCombo.DB2SchemaName = NameUtilities.GetQueryObjectName(this.GetXmlNodeValueRelative("SCHEMA_NAME"));
      tableNameCombo.Text = NameUtilities.GetQueryObjectName(this.GetXmlNodeValueRelative("TABLE_NAME"));
      commentTextBox.Text = this.GetXmlNodeValueRelative("COMMENT");

      String sTemp = this.GetXmlNodeValueRelative("UNIQUE");
      // Case and surrounding spaces are ignored, so "True", "TRUE" and " true " all check the box;
      // any other value clears it.
      uniqueCheckBox.Checked = (sTemp.ToUpper().Trim().Equals("TRUE") ? true : false);
      sTemp = this.GetXmlNodeValueRelative("SPECIFICATION_ONLY");
      specificationOnlyCheckBox.Checked = (sTemp.ToUpper().Trim().Equals("TRUE") ? true : false);
      // These two are compared without trimming, unlike the checkboxes above.
      clusterIndex = this.GetXmlNodeValueRelative("CLUSTER").ToUpper().Equals("TRUE");
      reverseScans = this.GetXmlNodeValueRelative("REVERSE_SCANS").ToUpper().Equals("TRUE");

      // If either read throws, the values already held are kept; if only the second throws,
      // freeSpace is already replaced.
      try
      {
        freeSpace = this.GetXmlNodeValueRelative("FREE_SPACE").Trim();
        usedSpace = this.GetXmlNodeValueRelative("USED_SPACE").Trim();
      }
      catch (Exception) { }

      ((IBMVSWidgetCore)this.wizScriptOptionsPage1).FromXML();
      ((IBMVSWidgetCore)this.ibmvsdB2SelectProjWidget).FromXML();
      // Columns are read in the order of the COLUMN nodes, not by their SEQ values.
      XmlNode columns = GetXmlNodeRelative("COLUMNS");
      XmlNodeList colNodes = columns.SelectNodes("COLUMN");
      keyColumnPairs.Clear();
      int idx = 0;
      SortedList keyColList = new SortedList();
      SortedList keyColorderList = new SortedList();

      // Loads the current table's columns first, so the lookups in iColumnItemsHashTable below
      // find the items to take out of the available list.
      PopulateOfflineTableDetails();

      // Same sort-order entries and widths as in InitializeWidget, set again because this path can
      // run in place of it.
      SortedList valList = new SortedList();
      String key = CNLS.loadString("Ascending");

      valList.Add(key, key);
      key = CNLS.loadString("Descending");
      valList.Add(key, key);

      keyColumnsWidget.ComboBoxEntries = valList;
      keyColumnsWidget.TextColumnWidth = (this.keyColumnsWidget.Width - 40) / 2;
      keyColumnsWidget.ComboBoxWidth = (this.keyColumnsWidget.Width - 40) / 2;

      foreach (XmlNode col in colNodes)
      {
        string sKeyName = NameUtilities.GetDisplayName(NameUtilities.GetQueryObjectName(NameUtilities.GetXmlNodeValue(col, "NAME")));
        string sKeyType = NameUtilities.GetXmlNodeValue(col, "ORDER");
        String sSeq = NameUtilities.GetXmlNodeText(col, "SEQ");

        // Each column adds its name and order to keyColumnPairs; the sequence number is only parsed.
        keyColumnPairs.Add(sKeyName);

        //a key column is no longer available
        System.Windows.Forms.ListViewItem item = (System.Windows.Forms.ListViewItem)iColumnItemsHashTable[sKeyName];
        // A key column not found in the current table gives no list item and is skipped here.
        if (availListViewColumns.Items.Contains(item))
        {
          availListViewColumns.Items.Remove(item);
        }

        keyColumnPairs.Add(sKeyType);
        // int.Parse throws if SEQ is missing or not a whole number.
        int.Parse(sSeq);
        keyColList.Add(idx, sKeyName);

        // Only "DESC", in any case, maps to the localized Descending; every other value, blank
        // included, becomes Ascending.
        if (sKeyType.ToUpper().Equals("DESC"))
        {
          sKeyType = CNLS.loadString("Descending");
        }
        else
        {
          sKeyType = CNLS.loadString("Ascending");
        }

        keyColorderList.Add(idx++, sKeyType);
      }


      // The grid is filled by position keys 0, 1, 2 taken from the XML order.
      keyColumnsWidget.SetTheGridColumnValues(keyColList, keyColorderList);

    }

    /// <summary>
    /// Called by Data Tools and other port specific code to determine if it is 
    /// acceptable to exit the wizard
    /// </summary>
    public override bool IsOkToExit()
    {
      // Exiting needs at least one key column; the check also rebuilds keyColumnPairs and
      // keyColumnsClause.
      return ValidateTheSelectedColumnList();
    }

    /// <summary>
    /// Called by Data Tools and other port specific code to determine if it is 
    /// acceptable to cancel the wizard
    /// </summary>
    public override bool IsOkToCancel()
    {
      // Cancel is always allowed.
      return true;
    }

    /// <summary>
    /// Called by the widget container (usually a dialog or wizard) after all the 
    /// other widgets have persisted their data to the model.
    /// This allows the summary page to have all the pertineant information about
    /// all the other pages in the wizard
    /// </summary>
    /// <param name="widgetForSummary"></param>
    public override void PopulateSummary(IBMVSWidgetCore widgetForSummary)
    {
      // Cleared first so repeated visits do not stack rows.
      ibmvsSummaryPageWidget1.Clear();

      ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("INDX_WIZ_KEY_NAME"), indexNameTextBox.Text);
      ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("INDX_WIZ_INDEX_SCHEMA_NAME"), indexSchemaCombo.DB2SchemaName);
      ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("INDX_WIZ_TABLENAME"), tableNameCombo.Text);
      ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("INDX_WIZ_SCHEMA_NAME"), tableSchemaCombo.DB2SchemaName);

      // The flags are shown as the localized yes or no words.
      string sTemp = (uniqueCheckBox.Checked) ?
	    CNLS.loadString("YES_KEYWORD") :
	    CNLS.loadString("NO_KEYWORD");
      ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("INDX_WIZ_UNIQUE"), sTemp);     

      sTemp = (specificationOnlyCheckBox.Checked) ?
        CNLS.loadString("YES_KEYWORD") :
        CNLS.loadString("NO_KEYWORD");
      ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("INDEX_SPEC_ONLY"), sTemp);
      // keyColumnsClause is filled by ValidateTheSelectedColumnList on leaving the key-columns
      // page; before that it may still be null.
      ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("INDX_WIZ_KEY_COLUMNS"), keyColumnsClause);
    }

    /// <summary>
    /// A blank index name shows a message and keeps the user on the page; a non-blank name with the
    /// same table as last time keeps the loaded columns; any other table reloads them.
    /// </summary>
    private void indexIdPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      if (indexNameTextBox.Text != null && indexNameTextBox.Text.Trim().Length != 0)
      {
        if (selectedTableName != null &&
            selectedTableName.Equals(this.tableNameCombo.Text))
        {
          return;
        }
      }
      else
      {
        System.Windows.Forms.MessageBox.Show(CNLS.loadString("INDX_WIZ_INDEX_NAME_SPECIFIED"),
                                CNLS.loadString("INDX_WIZ_INDEX_NAME_SPECIFIED_TITLE"));
        e.Cancel = true;
        return;
      }

      // Reloading clears the grid, so a table change drops the key columns chosen before.
      PopulateOfflineTableDetails();
    }

    /// <summary>
    /// Rebuilds the available-columns list and the name-to-item map for the table in
    /// tableNameCombo, and leaves Next and Finish disabled until a key column is chosen.
    /// </summary>
    private void PopulateOfflineTableDetails()
    {
      //Logic to find and poulate the second page for the selected table
      selectedTableName = tableNameCombo.Text;


      keyColumnsWidget.Clear();
      wizCreateIndexWidget.NextButtonEnabled = false;
      wizCreateIndexWidget.FinishButtonEnabled = false;

      availListViewColumns.Items.Clear();



      // With no table name or no loaded tables the list and grid controls are disabled and left
      // empty.
      if (selectedTableName == null ||
          selectedTableName.Trim().Length == 0 ||
          iTablesListHashTable.Count == 0)
      {
        SetTheGridListEnableState(false);
        return;
      }

      // The lookup uses the combo text; a name that is missing from the map gives null here.
      TableObject selectedTable = (TableObject)iTablesListHashTable[tableNameCombo.Text];


      SortedList colListHashTable = selectedTable.Columns;
      iColumnItemsHashTable.Clear();

      //Storing all the columns of the selected table for further comparisons
      for (int idx = 0; idx < colListHashTable.Count; idx++)
      {
        // Column keys are read in sorted order and parsed as integers; the same key picks the data
        // type from ColDB2DataTypes, so both lists must share keys.
        string sKeyName = (string)colListHashTable[int.Parse(colListHashTable.GetKeyList()[idx].ToString())];
          
        DataTypeInfo db2dataTypes = (DataTypeInfo)selectedTable.ColDB2DataTypes[int.Parse(colListHashTable.GetKeyList()[idx].ToString())];
        String sKeyDataType = db2dataTypes.ToDisplayString(false, false);

        System.Windows.Forms.ListViewItem item = addItem(sKeyName, sKeyDataType);

        // SortedList.Add throws on a repeated column name.
        iColumnItemsHashTable.Add(sKeyName, item);
      }


      // A table with no columns returns here, leaving the controls in the enable state they had
      // before.
      if (availListViewColumns.Items.Count == 0)
      {
        return;
      }


      SetTheGridListEnableState(true);
    }

    /// <summary>
    /// Copies the index schema into the table schema only when the table schema is null or blank,
    /// and only once the index combo has connection data.
    /// </summary>
    private void IndexSchemaChanged(object source, string schemaName)
    {
      //If the index schema has a value then
      //the table schema should have the same value


      if (this.indexSchemaCombo.CurrentConnXML != null)
      {
        if (this.tableSchemaCombo.DB2SchemaName != null)
        {
          if (this.tableSchemaCombo.DB2SchemaName.Trim().Length == 0)
            this.tableSchemaCombo.DB2SchemaName = this.indexSchemaCombo.DB2SchemaName;
        }
        else
          this.tableSchemaCombo.DB2SchemaName = this.indexSchemaCombo.DB2SchemaName;
      }
    }

    /// <summary>
    /// A new table schema reloads the table list, which also clears the grid.
    /// </summary>
    private void tableSchemaComboBox_OnDB2SchemaChanged(object source, string schemaName)
    {
      PopulateTheTableNameComboBox();
    }

    /// <summary>
    /// When the table schema box loses focus empty, it takes the index schema, the same fill-in as
    /// IndexSchemaChanged.
    /// </summary>
    private void tableSchemaComboBox_OnDB2SchemaBoxLostFocus(object source, string schemaName)
    {
      if (this.tableSchemaCombo.DB2SchemaName == null)
        this.tableSchemaCombo.DB2SchemaName = this.indexSchemaCombo.DB2SchemaName;
      else if (this.tableSchemaCombo.DB2SchemaName.Trim().Length == 0)
        this.tableSchemaCombo.DB2SchemaName = this.indexSchemaCombo.DB2SchemaName;
    }

    /// <summary>
    /// Enter triggers Next on the welcome page.
    /// </summary>
    private void wizardPage1_Enter(object sender, System.EventArgs e)
    {
      wizCreateIndexWidget.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
    }

    private void indexIdPage_Enter(object sender, System.EventArgs e)
    {
      // Focus is moved three times; the last call wins, so the index schema combo ends up focused.
      this.tableSchemaCombo.Focus();
      this.indexNameTextBox.Focus();     
      this.indexSchemaCombo.Focus();
    }

    private void indexKeyColumnspageEnter(object sender, System.EventArgs e)
    {
      // Next and Finish follow whether the column list was enabled by PopulateOfflineTableDetails,
      // which is false when no table columns were loaded.
      wizCreateIndexWidget.NextButtonEnabled = availListViewColumns.Enabled;
      wizCreateIndexWidget.FinishButtonEnabled = availListViewColumns.Enabled;
    }

    /// <summary>
    /// Moves the selected grid rows back to the available list, then enables Next and Finish only
    /// while the grid still has rows.
    /// </summary>
    private void moveLeftButton_Click(object sender, System.EventArgs e)
    {
      SortedList selectedColumns = new SortedList();
      SortedList selectedOrders = new SortedList();

      //removing the selected items from the grid
      keyColumnsWidget.GetTheSelectedDataGridItems(selectedColumns, selectedOrders);
      keyColumnsWidget.RemoveFromTheDataGrid(selectedColumns);

      //adding the removed columns back to the available columns list
      for (int idx = 0; idx < selectedColumns.Count; idx++)
      {
        // Items are looked up by column name, so the same ListViewItem objects go back, placed in
        // the list's ascending sort order.
        String sColumnName = (String)selectedColumns.GetByIndex(idx);
        System.Windows.Forms.ListViewItem item = (System.Windows.Forms.ListViewItem)iColumnItemsHashTable[sColumnName];
        availListViewColumns.Items.Add(item);
      }

      if (keyColumnsWidget.Count == 0)
      {
        wizCreateIndexWidget.NextButtonEnabled = false;
        wizCreateIndexWidget.FinishButtonEnabled = false;
      }
      else
      {
        wizCreateIndexWidget.NextButtonEnabled = true;
        wizCreateIndexWidget.FinishButtonEnabled = true;
      }
    }

    /// <summary>
    /// Moves the selected available columns into the grid, then sets Next and Finish by the grid's
    /// row count.
    /// </summary>
    private void moverRightButton_Click(object sender, System.EventArgs e)
    {
      //getting the selected columns from the available columns list
      SortedList columnHashTable = new SortedList();
      for (int idx = 0; idx < this.availListViewColumns.SelectedItems.Count; idx++)
      {
        System.Windows.Forms.ListViewItem item = this.availListViewColumns.SelectedItems[idx];
        string strItemText = item.Text;
        // Keying by item text sorts the selection: choosing NAME and then ID adds ID first, then
        // NAME, whatever the order of selection; SortedList.Add would throw on two items with the
        // same text.
        columnHashTable.Add(strItemText, strItemText);
      }

      for (int idx = 0; idx < columnHashTable.Count; idx++)
      {
        String uiColumnName = (String)columnHashTable.GetByIndex(idx);
        System.Windows.Forms.ListViewItem item = (System.Windows.Forms.ListViewItem)iColumnItemsHashTable[uiColumnName];
        // Removing the item from the Available Columns list.
        availListViewColumns.Items.Remove(item);
      }

      //adding the items at the bottom of the columns datagrid
      keyColumnsWidget.AddToTheDataGrid(columnHashTable, false);
      if (keyColumnsWidget.Count == 0)
      {
        wizCreateIndexWidget.NextButtonEnabled = false;
        wizCreateIndexWidget.FinishButtonEnabled = false;
      }
      else
      {
        wizCreateIndexWidget.NextButtonEnabled = true;
        wizCreateIndexWidget.FinishButtonEnabled = true;
      }
    }

    private void moveDownButton1_Click(object sender, System.EventArgs e)
    {
      // Moves the current grid row one place down; the key order in the script follows the grid
      // order.
      keyColumnsWidget.MoveDownTheCurrentRow(1);
    }

    private void moveUpButton1_Click(object sender, System.EventArgs e)
    {
      keyColumnsWidget.MoveUpTheCurrentRow(1);
    }


    /// <summary>
    /// Going back re-enables Next and Finish, which this page may have disabled when the grid was
    /// empty.
    /// </summary>
    private void indexKeyColumnspageBackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {

      wizCreateIndexWidget.NextButtonEnabled = true;
      wizCreateIndexWidget.FinishButtonEnabled = true;
    }

    /// <summary>
    /// Staying on the page when no key column is chosen; a passing check also stores the columns
    /// for saving and the summary.
    /// </summary>
    private void indexKeyColumnspageNextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      if (!ValidateTheSelectedColumnList())
      {
        e.Cancel = true;
      }
    }

    private void scriptOptionsPageNextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      // The move forward is cancelled when the script-options widget's file check fails.
      if (!wizScriptOptionsPage1.ValidateTheFileExistance())
      {
        e.Cancel = true;
      }

    }

    private void scriptOptionsPageBackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
    }

    private void projectSelectionPageNextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
    }

    private void projectSelectionPageBackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
    }    
    
    /// <summary>
    /// The label is the index name as typed; the script text comes from GetCode using the generator
    /// set in InitializeWidget.
    /// </summary>
    protected override String GetGeneratedCode(out string sDescription, out string sLabel)
    { 
      sDescription = CNLS.loadString("INDX_WIZ_GENERATE_CODE");
      sLabel = indexNameTextBox.Text;
      return this.GetCode();
    }

    /// <summary>
    /// Replaces a blank name with the default from InitializeWidget, then turns the text into its
    /// display form.
    /// </summary>
    private void indexNameTextBox_LostFocus(object sender, EventArgs e)
    {     
	  //an empty text box gets the default name
	  if (indexNameTextBox.Text == null || indexNameTextBox.Text.Trim().Length == 0)   
	    indexNameTextBox.Text = iIndexNameDefault;

	  indexNameTextBox.Text = NameUtilities.GetDisplayName(indexNameTextBox.Text);
    }


    /// <summary>
    /// Switches the move buttons, the available list and the grid together so they are never partly
    /// usable.
    /// </summary>
    private void SetTheGridListEnableState(bool enableState)
    {
      moveDownButton1.Enabled = enableState;
      moveUpButton1.Enabled = enableState;
      moveLeftButton.Enabled = enableState;
      moverRightButton.Enabled = enableState;
      availListViewColumns.Enabled = enableState;
      keyColumnsWidget.Enabled = enableState;
    }


    /// <summary>
    /// Reloads the table list for the chosen table schema; clearing the items first makes
    /// UpdateNextButtonState disable Next and Finish until a table is picked.
    /// </summary>
    private void PopulateTheTableNameComboBox()
    {
      tableNameCombo.Items.Clear();
      UpdateNextButtonState();
      tableNameCombo.Text = null;
      keyColumnsWidget.Clear();
      iTablesListHashTable.Clear();

      // The schema combo's own tables are used unless a connection is set, in which case they are
      // read through it.
      SortedList tablesList = tableSchemaCombo.SchemaTables;

      //Populating the hashtable by getting all the tables present inside a particular database
      if (iVSConnObj == null)
      {
        tablesList = tableSchemaCombo.SchemaTables;
      }
      else
      {
        tablesList = tableSchemaCombo.GetVSSchemaTables(iVSConnObj);
      }

      for (int idx = 0; idx < tablesList.Count; idx++)
      {
        // SortedList.Add throws if two tables share a name.
        TableObject thisTable = (TableObject)tablesList.GetByIndex(idx);
        
        //retrieving and populating the Table names
        tableNameCombo.Items.Add(thisTable.Name);

        //Initializing the temporary hash table with the table names including the associated columns
        //as the elements
        iTablesListHashTable.Add(thisTable.Name, thisTable);
      }

      // Picking the first table raises SelectedIndexChanged, which sets the specification-only box
      // for it.
      if (iTablesListHashTable.Count > 0)
      {
        tableNameCombo.SelectedIndex = 0;
      }

    }

    /// <summary>
    /// To validate the columns in the data grid Index Wizard
    /// </summary>
    /// <returns></returns>
    private bool ValidateTheSelectedColumnList()
    {
      // Starts null so an empty grid can be told apart after the loop; in C# adding to a null
      // string treats it as empty.
      String sColumnAsString = null;


      SortedList outputList = new SortedList();
      SortedList orderList = new SortedList();

      //retrieving the values from the output columns grid
      keyColumnsWidget.GetTheGridColumnValues(outputList, orderList);

      ArrayList keyArrayList = new ArrayList();

      //tranverse thru all the columns in the columns grid
      orderClause = null;
      for (int idx = 0; idx < outputList.Count; idx++)
      {
        //storing the column and the corresponding order/sequence in the arraylist
        String sColName = (String)outputList.GetByIndex(idx);
        //the columnsorder as in desc/asc
        String sColOrder = (String)orderList.GetByIndex(idx);
        // A row matches Ascending by its localized text, case ignored; any other text becomes
        // DESC.
        if (sColOrder.ToUpper().Equals(CNLS.loadString("Ascending").ToUpper()))
        {
          sColOrder = "ASC";
        }
        else
        {
          sColOrder = "DESC";
        }

        //building the columns string here
        sColumnAsString += sColName + " " + sColOrder + ", ";
        orderClause += "\r\n\t" + sColName + " " + sColOrder + ",";


        keyArrayList.Add(sColName);
        keyArrayList.Add(sColOrder);

      }

      // Null means the grid had no rows; the user is told to pick columns and the stored fields
      // are left unchanged.
      if (sColumnAsString == null)
      {
        System.Windows.Forms.MessageBox.Show(CNLS.loadString("INDX_WIZ_SELECT_COLUMNS"),
                                CNLS.loadString("INDX_WIZ_SELECT_COLUMNS_TITLE"));

        return false;
      }


      // Remove the trailing separator and enclose the columns in parantheses
      sColumnAsString = "(" + sColumnAsString.Substring(0, sColumnAsString.Length - 2) + ")";

      // Drops the last comma, giving "\r\n\tID ASC,\r\n\tNAME DESC" for the example above.
      orderClause = orderClause.Substring(0, orderClause.Length - 1);

      this.keyColumnsClause = sColumnAsString;
      // Replaces the list as a whole, so it holds only name and order pairs.
      this.keyColumnPairs = keyArrayList;

      return true;
    }

    private void advancedOptionsButton_Click(object sender, EventArgs e)
    {
      // The dialog starts from the values held now and writes them back only when accepted.
      IndexOptionsDialog optionsDlg = new IndexOptionsDialog();

      optionsDlg.cbCluster.Checked = clusterIndex;
      optionsDlg.cbAllowReverseScans.Checked = reverseScans;
      
      optionsDlg.upqPctFree.Text = freeSpace;
      optionsDlg.upqPctMinUsed.Text = usedSpace;

      //the stored values may not be numeric
      try
      {
        // Both parses share one try, so a non-numeric free-space value also skips setting the
        // min-used value.
        optionsDlg.upqPctFree.Value = Decimal.Parse(freeSpace.Trim());
        optionsDlg.upqPctMinUsed.Value = Decimal.Parse(usedSpace.Trim());
      }
      catch (Exception)
      {
      }

      optionsDlg.ShowDialog(this);

      if (!optionsDlg.IsAccepted())
      {
        optionsDlg.Dispose();
        return;
      }

      clusterIndex = optionsDlg.cbCluster.Checked;
      reverseScans = optionsDlg.cbAllowReverseScans.Checked;
      // The percentages are kept as the dialog's text, not as numbers.
      freeSpace = optionsDlg.upqPctFree.Text;
      usedSpace = optionsDlg.upqPctMinUsed.Text;
      optionsDlg.Dispose();
    }

    /// <summary>Supplies the resource keys of the wizard description and the object kind.
    /// </summary>
    /// <param name="title"></param>
    /// <param name="strName"></param>
    protected override void LoadVariantStrings(out string title, out string strName)
    {
      // Resource keys for the wizard description and the object kind, not display text.
      title = "INDX_WIZ_DESC";
      strName = "INDEX";
    }

    /// <summary>
    /// Adds a two-cell row, column name and data type, to the available list and returns it so the
    /// caller can map it by name.
    /// </summary>
    private System.Windows.Forms.ListViewItem addItem(string text1, string text2)
    {
      string[] items;
      items = new string[] { text1, text2 };

      System.Windows.Forms.ListViewItem itm = new System.Windows.Forms.ListViewItem(items);
      availListViewColumns.Items.Add(itm);
      return itm;
    }

    /// <summary>
    /// The specification-only box is checked and enabled only when the selected table is a
    /// nickname; for other tables it is cleared and disabled.
    /// </summary>
    private void TableSelectedChanged(object sender, EventArgs e)
    {
      if (iTablesListHashTable != null && iTablesListHashTable.Contains(tableNameCombo.Text))
      {
        TableObject selectedTable = (TableObject)iTablesListHashTable[tableNameCombo.Text];
        specificationOnlyCheckBox.Checked = selectedTable.NickName;
        specificationOnlyCheckBox.Enabled = selectedTable.NickName;
      }
    }

    /// <summary>
    /// Runs after each page change: on the key-columns page Next and Finish need at least one grid
    /// row, on the name page they need a chosen table.
    /// </summary>
    private void WizardPageSelected(object sender, EventArgs e)
    {
      if (wizCreateIndexWidget.SelectedPage == indexKeyColumnspage)
      {
        if (keyColumnsWidget.Count != 0)
        {
          wizCreateIndexWidget.NextButtonEnabled = true;
          wizCreateIndexWidget.FinishButtonEnabled = true;
        }
        else
        {
          wizCreateIndexWidget.NextButtonEnabled = false;
          wizCreateIndexWidget.FinishButtonEnabled = false;
        }
      }
      else if (wizCreateIndexWidget.SelectedPage == indexNamePage)
      {
        UpdateNextButtonState();
      }
    }

    /// <summary>
    /// Typed or changed table text rechecks whether Next and Finish are allowed.
    /// </summary>
    private void TableNameType(object sender, EventArgs e)
    {
      UpdateNextButtonState();
    }

    private void UpdateNextButtonState()
    {
      // Next and Finish need non-blank table text and a non-empty table list; otherwise both are
      // disabled.
      if (tableNameCombo.Text == null ||
          tableNameCombo.Text.Trim().Length == 0 ||
          tableNameCombo.Items.Count == 0)
      {
        wizCreateIndexWidget.NextButtonEnabled = false;
        wizCreateIndexWidget.FinishButtonEnabled = false;
        return;
      }

      wizCreateIndexWidget.NextButtonEnabled = true;
      wizCreateIndexWidget.FinishButtonEnabled = true;
    }
  }

}
