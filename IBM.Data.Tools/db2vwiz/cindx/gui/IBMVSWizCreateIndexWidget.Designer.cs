#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;

#endregion

namespace IBM.Data.Tools.db2vwiz.cindx.gui
{
	public class IBMVSWizCreateIndexWidget : IBMVSWizBaseUIManager
  {
    #region Class specific constants.

    const   int     PCT_FREE = 10;
	private const int MIN_PCT_USED=10;

    public const string DEFAULT_INDEX_NAME = "INDEX1";

    #endregion
	
    #region GUI Components

    private ActiproSoftware.Wizard.Wizard wizard1;

    private System.Windows.Forms.Label label3;
	
    private System.Windows.Forms.Label wizardDescriptionLabel;

    private System.Windows.Forms.Label wizardTitleLabel;

    private ActiproSoftware.Wizard.WizardWelcomePage WelcomePage;
	
    internal ActiproSoftware.Wizard.WizardPage indexIdPage;

    internal DB2SchemaConnComboBox TableSchemaComboBox;

    private Label tableSchemaLabel;

    internal DB2SchemaConnComboBox indexSchemaComboBox;

    internal ComboBox tableNameComboBox;

    internal CheckBox uniqueCheckBox;

    private Label indexSchemaLabel;

    private Label indexNameLabel;

    private Label commentLabel;

    internal TextBox commentTextBox;

    internal TextBox indexNameTextBox;

    private Label tableNameLabel;

    private ActiproSoftware.Wizard.WizardPage indexKeyColumnspage;

    internal DB2ColumnGridWidget KeysListWidget;

    private Label availableColumnsLabel;

    private Label selectedColumnsLabel;

    private Button moveLeftButton;

    private Button moverRightButton;

    private Button moveDownButton1;

    private Button moveUpButton1;

    private ActiproSoftware.Wizard.WizardPage scriptOptionsPage;

    private IBMVSScriptOptionsWidget wizScriptOptionsPage1;

    internal ActiproSoftware.Wizard.WizardPage ProjectSelectionPage;

    internal ActiproSoftware.Wizard.WizardPage summaryPage;

    private IBMVSSummaryPageWidget ibmvsSummaryPageWidget1;

    private System.ComponentModel.IContainer components;
    #endregion Gui components

    #region Vars

    private string  m_default_nm;

    private System.Collections.SortedList m_listOfTables;

    internal string m_selectedTable;

    internal System.Collections.ArrayList m_selectedColumns;

    internal bool m_cluster;

    internal bool m_reverseScans;

    internal string m_freeSpace;

    internal string m_usedSpace;

    private IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget;

    internal string  m_columnList;

    internal CheckBox SpecificationOnlyCheckBox;

    internal string m_formattedColumnList;

    public string PreSelectedTableSchemaName;

    private ListView availListViewColumns;

    private ColumnHeader AvailColHeader1;
	
    private ColumnHeader AvailColHeader2;

    public string PreSelectedTableName;

    public Button advancedOptionsButton;

    private SortedList m_columnCollection;
	
    #endregion Vars
        
    public int MaxCharsAllowed=128;

    #region Construction/Destruction
		
    public IBMVSWizCreateIndexWidget()
    {
      this.InitializeComponent();
	  tableNameComboBox.Width = tableNameComboBox.Width - 2;
	  indexNameTextBox.Width = indexNameTextBox.Width - 2;
    }

	IBM.Data.Tools.Provider.Common.VSConnection  vsConnInst = null;

	public IBM.Data.Tools.Provider.Common.VSConnection  VsConnInst {
		get { return vsConnInst; }
		set { vsConnInst = value;  }
	}
	
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

	#endregion Construction/Destruction
	
	#region Wizard designer generated code
		
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IBMVSWizCreateIndexWidget));
      ActiproSoftware.Wizard.WindowsClassicWizardRenderer windowsClassicWizardRenderer1 = new ActiproSoftware.Wizard.WindowsClassicWizardRenderer();
      ActiproSoftware.Drawing.ImageBackgroundFill imageBackgroundFill1 = new ActiproSoftware.Drawing.ImageBackgroundFill();
      this.wizard1 = new ActiproSoftware.Wizard.Wizard();
      this.WelcomePage = new ActiproSoftware.Wizard.WizardWelcomePage();
      this.wizardTitleLabel = new System.Windows.Forms.Label();
      this.wizardDescriptionLabel = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.indexIdPage = new ActiproSoftware.Wizard.WizardPage();
      this.SpecificationOnlyCheckBox = new System.Windows.Forms.CheckBox();
      this.TableSchemaComboBox = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
      this.tableSchemaLabel = new System.Windows.Forms.Label();
      this.indexSchemaComboBox = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
      this.tableNameComboBox = new System.Windows.Forms.ComboBox();
      this.uniqueCheckBox = new System.Windows.Forms.CheckBox();
      this.indexSchemaLabel = new System.Windows.Forms.Label();
      this.indexNameLabel = new System.Windows.Forms.Label();
      this.commentLabel = new System.Windows.Forms.Label();
      this.commentTextBox = new System.Windows.Forms.TextBox();
      this.indexNameTextBox = new System.Windows.Forms.TextBox();
      this.tableNameLabel = new System.Windows.Forms.Label();
      this.indexKeyColumnspage = new ActiproSoftware.Wizard.WizardPage();
      this.availListViewColumns = new System.Windows.Forms.ListView();
      this.AvailColHeader1 = new System.Windows.Forms.ColumnHeader();
      this.AvailColHeader2 = new System.Windows.Forms.ColumnHeader();
      this.KeysListWidget = new IBM.Data.Tools.Widgets.DB2ColumnGridWidget();
      this.availableColumnsLabel = new System.Windows.Forms.Label();
      this.selectedColumnsLabel = new System.Windows.Forms.Label();
      this.moveLeftButton = new System.Windows.Forms.Button();
      this.moverRightButton = new System.Windows.Forms.Button();
      this.moveDownButton1 = new System.Windows.Forms.Button();
      this.moveUpButton1 = new System.Windows.Forms.Button();
      this.scriptOptionsPage = new ActiproSoftware.Wizard.WizardPage();
      this.advancedOptionsButton = new System.Windows.Forms.Button();
      this.wizScriptOptionsPage1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget();
      this.ProjectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
      this.ibmvsdB2SelectProjWidget = new IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget();
      this.summaryPage = new ActiproSoftware.Wizard.WizardPage();
      this.ibmvsSummaryPageWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget();
      ((System.ComponentModel.ISupportInitialize)(this.wizard1)).BeginInit();
      this.WelcomePage.SuspendLayout();
      this.indexIdPage.SuspendLayout();
      this.indexKeyColumnspage.SuspendLayout();
      this.scriptOptionsPage.SuspendLayout();
      this.ProjectSelectionPage.SuspendLayout();
      this.summaryPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizard1
      // 
      resources.ApplyResources(this.wizard1, "wizard1");
      this.wizard1.FinishButtonDistinct = true;
      this.wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Finish;
      this.wizard1.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.Cancel;
      this.wizard1.Name = "wizard1";
      this.wizard1.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
            this.WelcomePage,
            this.indexIdPage,
            this.indexKeyColumnspage,
            this.scriptOptionsPage,
            this.ProjectSelectionPage,
            this.summaryPage});
      this.wizard1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
      windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage = ((System.Drawing.Image)(resources.GetObject("windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage")));
      resources.ApplyResources(windowsClassicWizardRenderer1, "windowsClassicWizardRenderer1");
      this.wizard1.Renderer = windowsClassicWizardRenderer1;
      this.wizard1.SelectionChanged += new System.EventHandler(this.wizard1_AfterPageSelect);
      // 
      // WelcomePage
      // 
      resources.ApplyResources(this.WelcomePage, "WelcomePage");
      this.WelcomePage.BackColor = System.Drawing.SystemColors.Window;
      this.WelcomePage.Controls.Add(this.wizardTitleLabel);
      this.WelcomePage.Controls.Add(this.wizardDescriptionLabel);
      this.WelcomePage.Controls.Add(this.label3);
      this.WelcomePage.IsInteriorPage = false;
      this.WelcomePage.Name = "WelcomePage";
      imageBackgroundFill1.Image = ((System.Drawing.Image)(resources.GetObject("imageBackgroundFill1.Image")));
      this.WelcomePage.WatermarkBackgroundFill = imageBackgroundFill1;
      this.WelcomePage.Enter += new System.EventHandler(this.WelcomePage_Enter);
      // 
      // wizardTitleLabel
      // 
      resources.ApplyResources(this.wizardTitleLabel, "wizardTitleLabel");
      this.wizardTitleLabel.Name = "wizardTitleLabel";
      // 
      // wizardDescriptionLabel
      // 
      resources.ApplyResources(this.wizardDescriptionLabel, "wizardDescriptionLabel");
      this.wizardDescriptionLabel.Name = "wizardDescriptionLabel";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // indexIdPage
      // 
      resources.ApplyResources(this.indexIdPage, "indexIdPage");
      this.indexIdPage.Controls.Add(this.SpecificationOnlyCheckBox);
      this.indexIdPage.Controls.Add(this.TableSchemaComboBox);
      this.indexIdPage.Controls.Add(this.tableSchemaLabel);
      this.indexIdPage.Controls.Add(this.indexSchemaComboBox);
      this.indexIdPage.Controls.Add(this.tableNameComboBox);
      this.indexIdPage.Controls.Add(this.uniqueCheckBox);
      this.indexIdPage.Controls.Add(this.indexSchemaLabel);
      this.indexIdPage.Controls.Add(this.indexNameLabel);
      this.indexIdPage.Controls.Add(this.commentLabel);
      this.indexIdPage.Controls.Add(this.commentTextBox);
      this.indexIdPage.Controls.Add(this.indexNameTextBox);
      this.indexIdPage.Controls.Add(this.tableNameLabel);
      this.indexIdPage.Name = "indexIdPage";
      this.indexIdPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.indexIdPage_NextButtonClick);
      this.indexIdPage.Enter += new System.EventHandler(this.indexIdPage_Enter);
      // 
      // SpecificationOnlyCheckBox
      // 
      resources.ApplyResources(this.SpecificationOnlyCheckBox, "SpecificationOnlyCheckBox");
      this.SpecificationOnlyCheckBox.Name = "SpecificationOnlyCheckBox";
      // 
      // TableSchemaComboBox
      // 
      resources.ApplyResources(this.TableSchemaComboBox, "TableSchemaComboBox");
      this.TableSchemaComboBox.CurrentConnXML = null;
      this.TableSchemaComboBox.CurrentValue = "";
      this.TableSchemaComboBox.DB2SchemaName = "";
      this.TableSchemaComboBox.Name = "TableSchemaComboBox";
      this.TableSchemaComboBox.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.TableSchemaComboBox_OnDB2SchemaChanged);
      this.TableSchemaComboBox.OnDB2SchemaBoxLostFocus += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.TableSchemaComboBox_OnDB2SchemaBoxLostFocus);
      // 
      // tableSchemaLabel
      // 
      resources.ApplyResources(this.tableSchemaLabel, "tableSchemaLabel");
      this.tableSchemaLabel.Name = "tableSchemaLabel";
      // 
      // indexSchemaComboBox
      // 
      resources.ApplyResources(this.indexSchemaComboBox, "indexSchemaComboBox");
      this.indexSchemaComboBox.CurrentConnXML = null;
      this.indexSchemaComboBox.CurrentValue = "";
      this.indexSchemaComboBox.DB2SchemaName = "";
      this.indexSchemaComboBox.Name = "indexSchemaComboBox";
      this.indexSchemaComboBox.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.indexSchemaComboBox_OnDB2SchemaChanged);
      // 
      // tableNameComboBox
      // 
      resources.ApplyResources(this.tableNameComboBox, "tableNameComboBox");
      this.tableNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.tableNameComboBox.Name = "tableNameComboBox";
      this.tableNameComboBox.SelectedIndexChanged += new System.EventHandler(this.tableNameComboBox_SelectedIndexChanged);
      this.tableNameComboBox.TextChanged += new System.EventHandler(this.tableNameComboBox_TextChanged);
      // 
      // uniqueCheckBox
      // 
      resources.ApplyResources(this.uniqueCheckBox, "uniqueCheckBox");
      this.uniqueCheckBox.Name = "uniqueCheckBox";
      // 
      // indexSchemaLabel
      // 
      this.indexSchemaLabel.AllowDrop = true;
      resources.ApplyResources(this.indexSchemaLabel, "indexSchemaLabel");
      this.indexSchemaLabel.Name = "indexSchemaLabel";
      // 
      // indexNameLabel
      // 
      resources.ApplyResources(this.indexNameLabel, "indexNameLabel");
      this.indexNameLabel.Name = "indexNameLabel";
      // 
      // commentLabel
      // 
      resources.ApplyResources(this.commentLabel, "commentLabel");
      this.commentLabel.Name = "commentLabel";
      // 
      // commentTextBox
      // 
      resources.ApplyResources(this.commentTextBox, "commentTextBox");
      this.commentTextBox.Name = "commentTextBox";
      // 
      // indexNameTextBox
      // 
      resources.ApplyResources(this.indexNameTextBox, "indexNameTextBox");
      this.indexNameTextBox.Name = "indexNameTextBox";
      // 
      // tableNameLabel
      // 
      resources.ApplyResources(this.tableNameLabel, "tableNameLabel");
      this.tableNameLabel.Name = "tableNameLabel";
      // 
      // indexKeyColumnspage
      // 
      resources.ApplyResources(this.indexKeyColumnspage, "indexKeyColumnspage");
      this.indexKeyColumnspage.Controls.Add(this.availListViewColumns);
      this.indexKeyColumnspage.Controls.Add(this.KeysListWidget);
      this.indexKeyColumnspage.Controls.Add(this.availableColumnsLabel);
      this.indexKeyColumnspage.Controls.Add(this.selectedColumnsLabel);
      this.indexKeyColumnspage.Controls.Add(this.moveLeftButton);
      this.indexKeyColumnspage.Controls.Add(this.moverRightButton);
      this.indexKeyColumnspage.Controls.Add(this.moveDownButton1);
      this.indexKeyColumnspage.Controls.Add(this.moveUpButton1);
      this.indexKeyColumnspage.Name = "indexKeyColumnspage";
      this.indexKeyColumnspage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.indexKeyColumnspage_BackButtonClick);
      this.indexKeyColumnspage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.indexKeyColumnspage_NextButtonClick);
      this.indexKeyColumnspage.Enter += new System.EventHandler(this.indexKeyColumnspage_Enter);
      // 
      // availListViewColumns
      // 
      resources.ApplyResources(this.availListViewColumns, "availListViewColumns");
      this.availListViewColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.AvailColHeader1,
            this.AvailColHeader2});
      this.availListViewColumns.FullRowSelect = true;
      this.availListViewColumns.GridLines = true;
      this.availListViewColumns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.availListViewColumns.HideSelection = false;
      this.availListViewColumns.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("availListViewColumns.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("availListViewColumns.Items1")))});
      this.availListViewColumns.Name = "availListViewColumns";
      this.availListViewColumns.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.availListViewColumns.UseCompatibleStateImageBehavior = false;
      this.availListViewColumns.View = System.Windows.Forms.View.Details;
      // 
      // AvailColHeader1
      // 
      resources.ApplyResources(this.AvailColHeader1, "AvailColHeader1");
      // 
      // AvailColHeader2
      // 
      resources.ApplyResources(this.AvailColHeader2, "AvailColHeader2");
      // 
      // KeysListWidget
      // 
      resources.ApplyResources(this.KeysListWidget, "KeysListWidget");
      this.KeysListWidget.ComboBoxColumnHeaderLabel = null;
      this.KeysListWidget.ComboBoxEntries = ((System.Collections.SortedList)(resources.GetObject("KeysListWidget.ComboBoxEntries")));
      this.KeysListWidget.Name = "KeysListWidget";
      this.KeysListWidget.TextFieldColumnHeaderLabel = null;
      // 
      // availableColumnsLabel
      // 
      resources.ApplyResources(this.availableColumnsLabel, "availableColumnsLabel");
      this.availableColumnsLabel.Name = "availableColumnsLabel";
      // 
      // selectedColumnsLabel
      // 
      resources.ApplyResources(this.selectedColumnsLabel, "selectedColumnsLabel");
      this.selectedColumnsLabel.Name = "selectedColumnsLabel";
      // 
      // moveLeftButton
      // 
      resources.ApplyResources(this.moveLeftButton, "moveLeftButton");
      this.moveLeftButton.Name = "moveLeftButton";
      this.moveLeftButton.Click += new System.EventHandler(this.moveLeftButton_Click);
      // 
      // moverRightButton
      // 
      resources.ApplyResources(this.moverRightButton, "moverRightButton");
      this.moverRightButton.Name = "moverRightButton";
      this.moverRightButton.Click += new System.EventHandler(this.moverRightButton_Click);
      // 
      // moveDownButton1
      // 
      resources.ApplyResources(this.moveDownButton1, "moveDownButton1");
      this.moveDownButton1.Name = "moveDownButton1";
      this.moveDownButton1.Click += new System.EventHandler(this.moveDownButton1_Click);
      // 
      // moveUpButton1
      // 
      resources.ApplyResources(this.moveUpButton1, "moveUpButton1");
      this.moveUpButton1.Name = "moveUpButton1";
      this.moveUpButton1.Click += new System.EventHandler(this.moveUpButton1_Click);
      // 
      // scriptOptionsPage
      // 
      resources.ApplyResources(this.scriptOptionsPage, "scriptOptionsPage");
      this.scriptOptionsPage.Controls.Add(this.advancedOptionsButton);
      this.scriptOptionsPage.Controls.Add(this.wizScriptOptionsPage1);
      this.scriptOptionsPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
      this.scriptOptionsPage.Name = "scriptOptionsPage";
      this.scriptOptionsPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.scriptOptionsPage_BackButtonClick);
      this.scriptOptionsPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.scriptOptionsPage_NextButtonClick);
      // 
      // advancedOptionsButton
      // 
      resources.ApplyResources(this.advancedOptionsButton, "advancedOptionsButton");
      this.advancedOptionsButton.Name = "advancedOptionsButton";
      this.advancedOptionsButton.Click += new System.EventHandler(this.advancedOptionsButton_Click);
      // 
      // wizScriptOptionsPage1
      // 
      resources.ApplyResources(this.wizScriptOptionsPage1, "wizScriptOptionsPage1");
      this.wizScriptOptionsPage1.CodeGenerator = null;
      this.wizScriptOptionsPage1.CollapseExpandButton = null;
      this.wizScriptOptionsPage1.DataConnectionXML = null;
      this.wizScriptOptionsPage1.ExpandInitially = false;
      this.wizScriptOptionsPage1.HideGenDropStmntCheckBox = false;
      this.wizScriptOptionsPage1.HideGrantPermStmntCheckBox = false;
      this.wizScriptOptionsPage1.IncludeConnectionXML = true;
      this.wizScriptOptionsPage1.MasterModelDOM = null;
      this.wizScriptOptionsPage1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
      this.wizScriptOptionsPage1.ModelDOMXpath = null;
      this.wizScriptOptionsPage1.Name = "wizScriptOptionsPage1";
      this.wizScriptOptionsPage1.OriginalMasterModelDOM = null;
      this.wizScriptOptionsPage1.Sectionlize = true;
      this.wizScriptOptionsPage1.UIManager = null;
      this.wizScriptOptionsPage1.Value = null;
      this.wizScriptOptionsPage1.XMLManagerRootTagName = "SCRIPT_DDL_USER_OPTIONS";
      // 
      // ProjectSelectionPage
      // 
      resources.ApplyResources(this.ProjectSelectionPage, "ProjectSelectionPage");
      this.ProjectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget);
      this.ProjectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
      this.ProjectSelectionPage.Name = "ProjectSelectionPage";
      this.ProjectSelectionPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ProjectSelectionPage_BackButtonClick);
      this.ProjectSelectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ProjectSelectionPage_NextButtonClick);
      // 
      // ibmvsdB2SelectProjWidget
      // 
      this.ibmvsdB2SelectProjWidget.CheckBoxChecked = true;
      this.ibmvsdB2SelectProjWidget.CheckBoxVisble = false;
      this.ibmvsdB2SelectProjWidget.CollapseExpandButton = null;
      this.ibmvsdB2SelectProjWidget.DB2Project = null;
      this.ibmvsdB2SelectProjWidget.ExpandInitially = false;
      resources.ApplyResources(this.ibmvsdB2SelectProjWidget, "ibmvsdB2SelectProjWidget");
      this.ibmvsdB2SelectProjWidget.MasterModelDOM = null;
      this.ibmvsdB2SelectProjWidget.ModelDOMXpath = null;
      this.ibmvsdB2SelectProjWidget.Name = "ibmvsdB2SelectProjWidget";
      this.ibmvsdB2SelectProjWidget.Sectionlize = true;
      this.ibmvsdB2SelectProjWidget.UIManager = null;
      this.ibmvsdB2SelectProjWidget.UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.NO_PROJECT;
      this.ibmvsdB2SelectProjWidget.Value = null;
      // 
      // summaryPage
      // 
      resources.ApplyResources(this.summaryPage, "summaryPage");
      this.summaryPage.Controls.Add(this.ibmvsSummaryPageWidget1);
      this.summaryPage.Name = "summaryPage";
      // 
      // ibmvsSummaryPageWidget1
      // 
      resources.ApplyResources(this.ibmvsSummaryPageWidget1, "ibmvsSummaryPageWidget1");
      this.ibmvsSummaryPageWidget1.CollapseExpandButton = null;
      this.ibmvsSummaryPageWidget1.ExpandInitially = false;
      this.ibmvsSummaryPageWidget1.InDesignerMode = false;
      this.ibmvsSummaryPageWidget1.MasterModelDOM = null;
      this.ibmvsSummaryPageWidget1.ModelDOMXpath = null;
      this.ibmvsSummaryPageWidget1.Name = "ibmvsSummaryPageWidget1";
      this.ibmvsSummaryPageWidget1.Sectionlize = true;
      this.ibmvsSummaryPageWidget1.TitleForShowGeneratedCodeDlg = "...";
      this.ibmvsSummaryPageWidget1.UIManager = null;
      this.ibmvsSummaryPageWidget1.Value = null;
      // 
      // IBMVSWizCreateIndexWidget
      // 
      this.Controls.Add(this.wizard1);
      this.Name = "IBMVSWizCreateIndexWidget";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.wizard1)).EndInit();
      this.WelcomePage.ResumeLayout(false);
      this.WelcomePage.PerformLayout();
      this.indexIdPage.ResumeLayout(false);
      this.indexIdPage.PerformLayout();
      this.indexKeyColumnspage.ResumeLayout(false);
      this.indexKeyColumnspage.PerformLayout();
      this.scriptOptionsPage.ResumeLayout(false);
      this.ProjectSelectionPage.ResumeLayout(false);
      this.summaryPage.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    #region Abstracts Calls Re-Implementations

    protected override void InitializeTheMasterDomModel( string xPath)
    {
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

    protected override void m_wizard_HelpButtonClick (Object sender, EventArgs e)
    {
       try
       { 
            OnHelpRequested(new HelpEventArgs(new Point(0, 0)));
       }
       catch
       {
       }
    }

	protected override void InitializeTheChildren( IBMVSWidgetManager manager, string xPath)
    {
      IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.index");
      IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(WelcomePage, "vs.ibmdb.index");
      IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(indexIdPage, "vs.ibmdb.index");
      IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(indexKeyColumnspage, "vs.ibmdb.index");
      IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(scriptOptionsPage, "vs.ibmdb.index");
      IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(ProjectSelectionPage, "vs.ibmdb.index");
      IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(summaryPage, "vs.ibmdb.index");
     
      if( manager != null )
        MaxCharsAllowed = IBM.Data.Tools.db2vcmui.gutilities.GUtilities.GetTheDefaultSQLIdentifierLength(DataConnectionXML);
      indexNameTextBox.MaxLength = MaxCharsAllowed;
      m_columnCollection = new System.Collections.SortedList();
      CodeGenerator = new IBMVSCreateIndexCodeGenerator();
      AvailColHeader1.Width = availListViewColumns.Width / 2;
      AvailColHeader2.Width = availListViewColumns.Width / 2-4;
      m_selectedColumns = new System.Collections.ArrayList();
      m_freeSpace = PCT_FREE.ToString();
      m_usedSpace = PCT_FREE.ToString();
      indexNameTextBox.LostFocus += new EventHandler(indexNameTextBox_LostFocus);

      if( this.PreSelectedTableName != null && this.PreSelectedTableName.Trim().Length != 0 )
        m_default_nm = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(
                       IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(this.PreSelectedTableName + "_INDEX1"));
      else 
        m_default_nm = DEFAULT_INDEX_NAME;


      indexNameTextBox.Text = m_default_nm;

      m_listOfTables = new System.Collections.SortedList();

      System.Collections.SortedList ordering = new System.Collections.SortedList();
      string s = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Ascending"); 
      ordering.Add(s, s);
      s = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Descending"); 
      ordering.Add(s, s);

      KeysListWidget.ComboBoxEntries = ordering;    
      KeysListWidget.TextColumnWidth = (KeysListWidget.Width - 40)/2;
      KeysListWidget.ComboBoxWidth = (KeysListWidget.Width - 40)/2;

      KeysListWidget.Initialize(ordering, 
                                IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_KEY_LIST_COLUMNS"), 
                                IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_KEY_LIST_ORDER"));

      TableSchemaComboBox.PopulateTheSchemaComboBox(DataConnectionXML);
      indexSchemaComboBox.PopulateTheSchemaComboBox(DataConnectionXML);

      if( this.PreSelectedTableSchemaName != null && this.PreSelectedTableSchemaName.Trim().Length != 0 )
      {
        if( !indexSchemaComboBox.SchemaBoxComboBox.Items.Contains(PreSelectedTableSchemaName) )
          indexSchemaComboBox.AddSchema(PreSelectedTableSchemaName);

        indexSchemaComboBox.DB2SchemaName = this.PreSelectedTableSchemaName;

        if( !TableSchemaComboBox.SchemaBoxComboBox.Items.Contains(PreSelectedTableSchemaName) )
          TableSchemaComboBox.AddSchema(PreSelectedTableSchemaName);

        TableSchemaComboBox.DB2SchemaName = this.PreSelectedTableSchemaName;
      }

      if( this.PreSelectedTableName != null && this.PreSelectedTableName.Trim().Length != 0 )
      {
        string t = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(this.PreSelectedTableName);
        this.tableNameComboBox.SelectedItem = t;

      }
	  
    }
    
    public override void NLSize()
    {
      AvailColHeader1.Text  = IBM.Data.Tools.Utilities.Common.CNLS.loadString("COL_NDX_NAME");
      AvailColHeader2.Text  = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Type");
      SpecificationOnlyCheckBox.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_SPEC_ONLY");
      indexSchemaLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_SCHEMA_NAME");
      tableSchemaLabel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_INDEX_SCHEMA_NAME");
      indexIdPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE1_CAPTION");
      indexIdPage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE1_DESC");

      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_WELCOME_TITLE",wizardTitleLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_DESCRIPTION",wizardDescriptionLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("WIZ_WELCOME_DETAIL2",label3);
      wizard1.BackButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
      wizard1.NextButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
      wizard1.FinishButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
      wizard1.CancelButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
      wizard1.HelpButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");
      
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_TABLENAME", tableNameLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_INDEX_NAME",indexNameLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_COMMENT",commentLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_UNIQUE",uniqueCheckBox);

      indexKeyColumnspage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE2_CAPTION");
      indexKeyColumnspage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE2_DESC");

      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_AVAIL_COLUMNS", availableColumnsLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_SELECTED_COLUMNS", selectedColumnsLabel);

      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_DROP_INDEX", this.wizScriptOptionsPage1.GenDropStmnt);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_GRANT_PERMISSION", this.wizScriptOptionsPage1.GrantPermStmnt);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_SCRIPT_HEADER", this.wizScriptOptionsPage1.ScriptHeaderLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_SCRIPT_TRAILER", this.wizScriptOptionsPage1.ScriptTrailerLabel);
      IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_ADVANCED_OPTIONS", advancedOptionsButton);
      scriptOptionsPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE3_CAPTION");
      scriptOptionsPage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE3_DESC");

      summaryPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE4_CAPTION");
      summaryPage.PageDescription  = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_PAGE4_DESC");

      ProjectSelectionPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
      ProjectSelectionPage.PageDescription  = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_DESC");

      moveLeftButton.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERAL_MOVE_LEFT_ARROW");
      moveLeftButton.AccessibleName  = moveLeftButton.AccessibleDescription;
      moverRightButton.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERAL_MOVE_RIGHT_ARROW");
      moverRightButton.AccessibleName = moverRightButton.AccessibleDescription;
      moveUpButton1.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERAL_MOVE_UP_ARROW");
      moveUpButton1.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERAL_MOVE_UP_ARROW");
      moveDownButton1.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERAL_MOVE_DOWN_ARROW");
      moveDownButton1.AccessibleName = moveDownButton1.AccessibleDescription;

      // set up wizard pages accessibility values
      WelcomePage.AccessibleName = WelcomePage.PageCaption; 
      WelcomePage.AccessibleDescription = WelcomePage.PageDescription;

      indexIdPage.AccessibleName = indexIdPage.PageCaption;
      indexIdPage.AccessibleDescription = indexIdPage.PageDescription;

      indexKeyColumnspage.AccessibleName = indexKeyColumnspage.PageCaption;
      indexKeyColumnspage.AccessibleDescription = indexKeyColumnspage.PageDescription;

      scriptOptionsPage.AccessibleName = scriptOptionsPage.PageCaption;
      scriptOptionsPage.AccessibleDescription = scriptOptionsPage.PageDescription;

      ProjectSelectionPage.AccessibleName = ProjectSelectionPage.PageCaption;
      ProjectSelectionPage.AccessibleDescription = ProjectSelectionPage.PageDescription;

      summaryPage.AccessibleName = summaryPage.PageCaption;
      summaryPage.AccessibleDescription = summaryPage.PageDescription;

      // map controls to their corresponding labels
      uniqueCheckBox.AccessibleDescription = uniqueCheckBox.Text;
      uniqueCheckBox.AccessibleName = uniqueCheckBox.Text;
      indexSchemaComboBox.AccessibleDescription = tableSchemaLabel.Text;
      indexSchemaComboBox.SchemaBoxComboBox.AccessibleDescription = tableSchemaLabel.Text;
      indexSchemaComboBox.SchemaBoxComboBox.AccessibleName = tableSchemaLabel.Text;
      indexSchemaComboBox.AccessibleName = tableSchemaLabel.Text;
      indexNameTextBox.AccessibleDescription = indexNameLabel.Text;
      indexNameTextBox.AccessibleName = indexNameLabel.Text;
      TableSchemaComboBox.AccessibleDescription = indexSchemaLabel.Text;
      TableSchemaComboBox.SchemaBoxComboBox.AccessibleDescription = indexSchemaLabel.Text;
      TableSchemaComboBox.AccessibleName = indexSchemaLabel.Text;
      TableSchemaComboBox.SchemaBoxComboBox.AccessibleName = indexSchemaLabel.Text;
      tableNameComboBox.AccessibleDescription = tableNameLabel.Text;
      tableNameComboBox.AccessibleName = tableNameLabel.Text;
      commentTextBox.AccessibleDescription = commentLabel.Text;
      commentTextBox.AccessibleName = commentLabel.Text;
      SpecificationOnlyCheckBox.AccessibleDescription = SpecificationOnlyCheckBox.Text;
      SpecificationOnlyCheckBox.AccessibleName = SpecificationOnlyCheckBox.Text;
      availListViewColumns.AccessibleDescription = availableColumnsLabel.Text;
      availListViewColumns.AccessibleName = availableColumnsLabel.Text;
      KeysListWidget.AccessibleDescription = selectedColumnsLabel.Text;
      KeysListWidget.AccessibleName = selectedColumnsLabel.Text;
      advancedOptionsButton.AccessibleDescription = advancedOptionsButton.Text;
      advancedOptionsButton.AccessibleName = advancedOptionsButton.Text;
    }

    public override void ToXML()
    {
      if( MasterModelDOM == null) return;


      wizScriptOptionsPage1.ToXML();

      ibmvsdB2SelectProjWidget.ToXML();

      SetXmlNodeValueRelative("INDX_NAME",IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(indexNameTextBox.Text));
      SetXmlNodeValueRelative("INDX_SCHEMA", IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(indexSchemaComboBox.DB2SchemaName));
      SetXmlNodeValueRelative("SCHEMA_NAME",IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(TableSchemaComboBox.DB2SchemaName));
      SetXmlNodeValueRelative("TABLE_NAME",IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(tableNameComboBox.Text));
      SetXmlNodeValueRelative("COMMENT",commentTextBox.Text);
      SetXmlNodeValueRelative("UNIQUE",uniqueCheckBox.Checked.ToString());
      SetXmlNodeValueRelative("SPECIFICATION_ONLY",SpecificationOnlyCheckBox.Checked.ToString());
      SetXmlNodeValueRelative("CLUSTER",m_cluster.ToString());
      SetXmlNodeValueRelative("REVERSE_SCANS",m_reverseScans.ToString());
      SetXmlNodeValueRelative("FREE_SPACE",m_freeSpace.ToString());
      SetXmlNodeValueRelative("USED_SPACE",m_usedSpace.ToString());

      XmlNode columns = GetXmlNodeRelative("COLUMNS");
      columns.RemoveAll();

      int indx = 0;
      
      int colNum = 0;

      while( indx < m_selectedColumns.Count )
      {
        colNum++;
        string colName = (string) m_selectedColumns[indx++];
        string order = (string) m_selectedColumns[indx++];
        string seqNum = colNum.ToString();

        XmlNode column = CreateAndAppendNode("COLUMN",columns);
        XmlNode sp = CreateAndAppendNode("NAME",column);
        sp.InnerText = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(colName);

        sp = CreateAndAppendNode("ORDER",column);
        sp.InnerText = order;

        sp = CreateAndAppendNode("SEQ",column); 
        sp.InnerText = seqNum;
      }

    }
    
    public override void FromXML()
    {
      indexNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("INDX_NAME"));
      indexSchemaComboBox.DB2SchemaName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("INDX_SCHEMA"));
      TableSchemaComboBox.DB2SchemaName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("SCHEMA_NAME"));
      tableNameComboBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("TABLE_NAME"));
      commentTextBox.Text = GetXmlNodeValueRelative("COMMENT");


      string tmp = GetXmlNodeValueRelative("UNIQUE");
      uniqueCheckBox.Checked = tmp.ToUpperInvariant().Trim().Equals("TRUE");

      tmp  = GetXmlNodeValueRelative("SPECIFICATION_ONLY");
      SpecificationOnlyCheckBox.Checked = tmp.ToUpperInvariant().Trim().Equals("TRUE");

      m_cluster = GetXmlNodeValueRelative("CLUSTER").ToUpperInvariant().Equals("TRUE"); ;
      m_reverseScans = GetXmlNodeValueRelative("REVERSE_SCANS").ToUpperInvariant().Equals("TRUE"); ;
      try
      {
        m_freeSpace = GetXmlNodeValueRelative("FREE_SPACE").Trim();
        m_usedSpace = GetXmlNodeValueRelative("USED_SPACE").Trim();
      } catch (System.Exception )
      {

      }
      
      wizScriptOptionsPage1.FromXML();

      ibmvsdB2SelectProjWidget.FromXML();

      XmlNode columns = GetXmlNodeRelative("COLUMNS");
      XmlNodeList colList = columns.SelectNodes("COLUMN");
      m_selectedColumns.Clear();
      int sequenceNumber = 0;
      SortedList values4GridComboBox = new System.Collections.SortedList();// this is for the Ascending and Descending combobox in each row.
      SortedList values4GridTextBox = new System.Collections.SortedList(); // this is for the Column name combobox in each row.
      populateTheAvailableColumnsList();

      System.Collections.SortedList ordering = new System.Collections.SortedList();
      string s = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Ascending"); 
      ordering.Add(s, s);
      s = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Descending"); 
      ordering.Add(s, s);

      KeysListWidget.ComboBoxEntries = ordering;    
      KeysListWidget.TextColumnWidth = (KeysListWidget.Width - 40)/2;
      KeysListWidget.ComboBoxWidth = (KeysListWidget.Width - 40)/2;

      foreach(XmlNode node in colList)
      {
        string colName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "NAME")));
        string order = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "ORDER");
        string seqNum = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToInt(node, "SEQ");

        m_selectedColumns.Add(colName);
        ListViewItem lvItem = (ListViewItem)m_columnCollection[colName];
        if (availListViewColumns.Items.Contains(lvItem))
          availListViewColumns.Items.Remove(lvItem);
        m_selectedColumns.Add(order);

        values4GridTextBox.Add(sequenceNumber, colName);  // sequence is the row number in the grid, column name is the value
      
        if( order.ToUpperInvariant().Equals("DESC") )
          order = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Descending");       
        else 
          order = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Ascending");       

        // Add a new comboBox value to the GridComboBox, the new value is indicated by new sequence number
        // thus new row in the grid.
        values4GridComboBox.Add(sequenceNumber++, order);       
      }

      // This assumes that the sourcing of the columns used for display is from an array in the
      // order that they are in are the same. There is a sequence number, but we ignore that for
      // this.
      KeysListWidget.SetTheGridColumnValues(values4GridTextBox, values4GridComboBox);
    }
	
    public override bool IsOkToExit()
    {
      return areColumnsSpecified();
    }

    public override bool IsOkToCancel()
    {
      return true;
    }
    #endregion

    #region Summary
    
    public override void UpdateSummary( IBMVSWidgetCore summaryPage)
    {
      ibmvsSummaryPageWidget1.Clear();

      ibmvsSummaryPageWidget1.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_KEY_NAME"), indexNameTextBox.Text);
      ibmvsSummaryPageWidget1.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_INDEX_SCHEMA_NAME"), indexSchemaComboBox.DB2SchemaName);
      ibmvsSummaryPageWidget1.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_TABLENAME"), tableNameComboBox.Text);
      ibmvsSummaryPageWidget1.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_SCHEMA_NAME"), TableSchemaComboBox.DB2SchemaName);

      string u;

      if (uniqueCheckBox.Checked) 
        u = IBM.Data.Tools.Utilities.Common.CNLS.loadString("YES_KEYWORD"); 
      else 
        u = IBM.Data.Tools.Utilities.Common.CNLS.loadString("NO_KEYWORD"); 

      ibmvsSummaryPageWidget1.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_UNIQUE"), u);

      if( SpecificationOnlyCheckBox.Checked) 
        u = IBM.Data.Tools.Utilities.Common.CNLS.loadString("YES_KEYWORD"); 
      else  
        u = IBM.Data.Tools.Utilities.Common.CNLS.loadString("NO_KEYWORD"); 

      ibmvsSummaryPageWidget1.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDEX_SPEC_ONLY"), u);
      ibmvsSummaryPageWidget1.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_KEY_COLUMNS"), m_columnList);
    }   

    #endregion

    #region Event Handlers

    private void indexIdPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {      
      if( indexNameTextBox.Text == null || indexNameTextBox.Text.Trim().Length == 0)
      {
        MessageBox.Show( IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_INDEX_NAME_SPECIFIED"), 
                         IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_INDEX_NAME_SPECIFIED_TITLE") );
        e.Cancel = true;
        return;
      }

      if( m_selectedTable != null && m_selectedTable.Equals( tableNameComboBox.Text))
        return;

      populateTheAvailableColumnsList();
    }

    private void populateTheAvailableColumnsList()
    {
      m_selectedTable = tableNameComboBox.Text;
      KeysListWidget.Clear();
      wizard1.NextButtonEnabled = false;
      wizard1.FinishButtonEnabled = false;
      availListViewColumns.Items.Clear();

      if( m_selectedTable == null || m_selectedTable.Trim().Length == 0 || m_listOfTables.Count == 0)
      {
        enableTheUpLeftRightDownButtons(false);
        return;
      }

      IBM.Data.Tools.db2vcmui.gui.TableObject selectedTable = (IBM.Data.Tools.db2vcmui.gui.TableObject) m_listOfTables[tableNameComboBox.Text];
      System.Collections.SortedList tabCols = selectedTable.Columns;
      m_columnCollection.Clear();
      System.Collections.IList itr = tabCols.GetKeyList();
      for( int indx = 0; indx < tabCols.Count; indx++ )
      {
        string colName = (string)tabCols[int.Parse(itr[indx].ToString())];
        IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType theType = (IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType) selectedTable.ColDB2DataTypes[int.Parse(itr[indx].ToString())];
        ListViewItem lvItem = populateTheAvailColListView(colName, theType.GetFormalDecl(false, false));
        m_columnCollection.Add(colName, lvItem);
      }

      if (availListViewColumns.Items.Count > 0)
        enableTheUpLeftRightDownButtons(true);
    }
    private void indexSchemaComboBox_OnDB2SchemaChanged(object sender, string schemaName)
    {
      if( indexSchemaComboBox.CurrentConnXML != null )
      {
        if( TableSchemaComboBox.DB2SchemaName == null || TableSchemaComboBox.DB2SchemaName.Trim().Length == 0 )
          TableSchemaComboBox.DB2SchemaName = indexSchemaComboBox.DB2SchemaName;
      }
    }

    private void TableSchemaComboBox_OnDB2SchemaBoxLostFocus(object sender, string schemaName)
    {
      if( TableSchemaComboBox.DB2SchemaName == null || TableSchemaComboBox.DB2SchemaName.Trim().Length == 0 )
        TableSchemaComboBox.DB2SchemaName = indexSchemaComboBox.DB2SchemaName;
    }

    private void TableSchemaComboBox_OnDB2SchemaChanged(object sender, string schemaName)
    {
      populateTheTableComboBox();
    }

    private void indexIdPage_Enter(object sender, System.EventArgs e)
    {
      TableSchemaComboBox.Focus();
      indexNameTextBox.Focus();
      indexSchemaComboBox.Focus();
    }

    private void moverRightButton_Click(object sender, System.EventArgs e)
    {
      System.Collections.SortedList valuesToBeRemovedFromAvailableList = new System.Collections.SortedList();

      for( int indx = 0; indx < availListViewColumns.SelectedItems.Count; indx++ )
      {
        ListViewItem lvItem = (ListViewItem)availListViewColumns.SelectedItems[indx];
        string columnName = lvItem.Text; 
 
        valuesToBeRemovedFromAvailableList.Add(columnName, columnName);
      }

      for( int indx = 0; indx < valuesToBeRemovedFromAvailableList.Count; indx++ )
      {
        string val = (string)valuesToBeRemovedFromAvailableList.GetByIndex(indx);
        ListViewItem removeItem = (ListViewItem)m_columnCollection[val];
        availListViewColumns.Items.Remove(removeItem);
      }

      KeysListWidget.AddToTheDataGrid( valuesToBeRemovedFromAvailableList, false);

      if( KeysListWidget.Count == 0 )
      {
        wizard1.NextButtonEnabled = false;
        wizard1.FinishButtonEnabled = false;
      }
      else
      {
        wizard1.NextButtonEnabled = true;
        wizard1.FinishButtonEnabled = true;
      }
    }

    private void moveLeftButton_Click(object sender, System.EventArgs e)
    {
      System.Collections.SortedList valuesToBeMoved =  new System.Collections.SortedList();// this is going to get the column names that need to come back in the available list box.
      System.Collections.SortedList ignore  =  new System.Collections.SortedList();
      
      KeysListWidget.GetTheSelectedDataGridItems(valuesToBeMoved, ignore);
      KeysListWidget.RemoveFromTheDataGrid(valuesToBeMoved);

      for( int indx = 0; indx < valuesToBeMoved.Count; indx++ )
      {
        string val = (string)valuesToBeMoved.GetByIndex(indx);
        ListViewItem addItem = (ListViewItem)m_columnCollection[val];
        availListViewColumns.Items.Add(addItem);
      }

      if( KeysListWidget.Count == 0 )
      {
        wizard1.NextButtonEnabled = false;
        wizard1.FinishButtonEnabled = false;
      }
      else
      {
        wizard1.NextButtonEnabled = true;
        wizard1.FinishButtonEnabled = true;
      }
    }

    private void moveUpButton1_Click(object sender, System.EventArgs e)
    {
      KeysListWidget.MoveUpTheCurrentRow(1);
    }

    private void moveDownButton1_Click(object sender, System.EventArgs e)
    {
      KeysListWidget.MoveDownTheCurrentRow(1);
    }

    private void indexKeyColumnspage_BackButtonClick( object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e )
    {
      wizard1.NextButtonEnabled = true;
      wizard1.FinishButtonEnabled = true;
    }	

    private void indexKeyColumnspage_Enter(object sender, System.EventArgs e)
    {
      wizard1.NextButtonEnabled = availListViewColumns.Enabled;
      wizard1.FinishButtonEnabled = availListViewColumns.Enabled;
    }

    private void indexKeyColumnspage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      if( !areColumnsSpecified() )
        e.Cancel = true;
    }
    
    private void scriptOptionsPage_BackButtonClick( object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e )
    {
    }

    private void scriptOptionsPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      if (!wizScriptOptionsPage1.ValidateTheFileExistance())
        e.Cancel = true;
    }

    private void ProjectSelectionPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
    }
    private void ProjectSelectionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
    }

    protected override string SummaryPageShowGeneratedCodeClick( out string title, out string statusBarNameOfCode )
    {
      title = IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_GENERATE_CODE");
      statusBarNameOfCode = indexNameTextBox.Text;
      return GetCode();
    }

    private void indexNameTextBox_LostFocus(object sender, EventArgs e)
    {
      if( indexNameTextBox.Text == null || indexNameTextBox.Text.Trim().Length == 0)
        indexNameTextBox.Text = m_default_nm;
      indexNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(indexNameTextBox.Text);
    }
    #endregion
    #region Misc functions	
    private void enableTheUpLeftRightDownButtons( bool enable )
    {
        moveDownButton1.Enabled = enable;
        moveUpButton1.Enabled = enable;
        moveLeftButton.Enabled = enable;
        moverRightButton.Enabled = enable;
        availListViewColumns.Enabled = enable;
        KeysListWidget.Enabled = enable;
    }

    private void populateTheTableComboBox()
    {
      tableNameComboBox.Items.Clear();
      enableTheNextBtnBasedOnTableName();
      tableNameComboBox.Text = null;
      
      KeysListWidget.Clear();

      m_listOfTables.Clear();

      System.Collections.SortedList db2tables = TableSchemaComboBox.SchemaTables;
      // Using a local provider connection
      if (vsConnInst != null)
        db2tables = TableSchemaComboBox.GetVSSchemaTables(vsConnInst);
      else
        db2tables = TableSchemaComboBox.SchemaTables;
      
      for( int indx = 0; indx < db2tables.Count; indx++ )
      {
        IBM.Data.Tools.db2vcmui.gui.TableObject db2table = (IBM.Data.Tools.db2vcmui.gui.TableObject) db2tables.GetByIndex(indx);
        tableNameComboBox.Items.Add(db2table.Name );
        m_listOfTables.Add(db2table.Name, db2table);
      }

      if( m_listOfTables.Count != 0 )
        tableNameComboBox.SelectedIndex = 0;
    }

    private bool areColumnsSpecified()
    {
      string colString = null;

      System.Collections.SortedList valuesOfColumnCombobox =  new System.Collections.SortedList();
      System.Collections.SortedList valuesOfAscDescCombobox  =  new System.Collections.SortedList();
      KeysListWidget.GetTheGridColumnValues(valuesOfColumnCombobox, valuesOfAscDescCombobox);

      System.Collections.ArrayList colDetails = new System.Collections.ArrayList();
      m_formattedColumnList = null;

      // there should be the same number of entries in each
      for( int indx = 0; indx < valuesOfColumnCombobox.Count; indx++ )
      {
       
        string colName  = (string)valuesOfColumnCombobox.GetByIndex(indx);
        string clusterOrder = (string)valuesOfAscDescCombobox.GetByIndex(indx);

        if( clusterOrder.ToUpperInvariant().Equals( IBM.Data.Tools.Utilities.Common.CNLS.loadString("Ascending").ToUpperInvariant()))
          clusterOrder = "ASC";
        else
          clusterOrder = "DESC";

        colString = colString + colName + " " + clusterOrder + ", ";
        m_formattedColumnList = m_formattedColumnList + "\r\n\t" + colName + " " + clusterOrder + ",";
        colDetails.Add(colName);
        colDetails.Add(clusterOrder);
      }

      if( colString == null)
      {
        MessageBox.Show( IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_SELECT_COLUMNS"), 
                         IBM.Data.Tools.Utilities.Common.CNLS.loadString("INDX_WIZ_SELECT_COLUMNS_TITLE") );
        return false;
      }

      colString = "(" + colString.Substring(0,colString.Length-2) + ")";
      m_formattedColumnList = m_formattedColumnList.Substring(0, m_formattedColumnList.Length - 1);
      m_columnList = colString;
      m_selectedColumns = colDetails;
      return true;
    }

    private void advancedOptionsButton_Click(object sender, System.EventArgs e)
    {
      AdvancedOptionsForm frm = new AdvancedOptionsForm();
      frm.clusterCheckBox.Checked = m_cluster;
      frm.reverseScansCheckBox.Checked = m_reverseScans;
      frm.freeSpaceNumericUpDown.Text = m_freeSpace;
      frm.usedSpaceNumericUpDown.Text = m_usedSpace;

      try
      {
        frm.freeSpaceNumericUpDown.Value = System.Decimal.Parse( m_freeSpace.Trim() );
        frm.usedSpaceNumericUpDown.Value = System.Decimal.Parse( m_usedSpace.Trim() );
      } catch( System.Exception )
      {
      }
      frm.ShowDialog(this);

      if (frm.DlgResult) 
      {
        m_cluster = frm.clusterCheckBox.Checked;
        m_reverseScans = frm.reverseScansCheckBox.Checked;
        m_freeSpace = frm.freeSpaceNumericUpDown.Text;
        m_usedSpace = frm.usedSpaceNumericUpDown.Text;
      }
      frm.Dispose();
    }

    protected override void DesignerSetUp(out string topLevelRootXmlTagName, out string id)
    {
      topLevelRootXmlTagName = "INDX_WIZ_DESC";
      id = "INDEX";
    }

    private System.Windows.Forms.ListViewItem populateTheAvailColListView( string colName, string dType)
    {
      string[] availableColumn;

      availableColumn = new string[] { colName, dType};
         
      ListViewItem row = new System.Windows.Forms.ListViewItem(availableColumn);
      availListViewColumns.Items.Add(row);
      return row;
    }
    private void tableNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // if the selected table is a nickname, don't use the nickname unless specification only is checked
      if( m_listOfTables != null && m_listOfTables.Contains(tableNameComboBox.Text) )
      {
        IBM.Data.Tools.db2vcmui.gui.TableObject selectedTable = (IBM.Data.Tools.db2vcmui.gui.TableObject) m_listOfTables[tableNameComboBox.Text];
        SpecificationOnlyCheckBox.Checked = selectedTable.NickName;
        SpecificationOnlyCheckBox.Enabled = selectedTable.NickName;
      }
      // Mono raises no TextChanged when a drop-down list's selection changes the text.
      enableTheNextBtnBasedOnTableName();
    }
    #endregion

    private void wizard1_AfterPageSelect(object sender, System.EventArgs e)
    {
      // if the key columns page is hit, and there are no columns chosen, assure that the buttons are all disabled
      if(wizard1.SelectedPage == indexKeyColumnspage)
      {
        if( KeysListWidget.Count == 0 )
        {
          wizard1.NextButtonEnabled = false;
          wizard1.FinishButtonEnabled = false;
        }
        else
        {
          wizard1.NextButtonEnabled = true;
          wizard1.FinishButtonEnabled = true;
        }
      }
      else if(wizard1.SelectedPage == indexIdPage)
        enableTheNextBtnBasedOnTableName();
    }

    private void tableNameComboBox_TextChanged(object sender, System.EventArgs e)
    {
      enableTheNextBtnBasedOnTableName();
    }

    private void enableTheNextBtnBasedOnTableName()
    {
      // if we don't have a table name selected, don't allow next operation
      if(tableNameComboBox.Text == null || tableNameComboBox.Text.Trim().Length == 0 ||  tableNameComboBox.Items.Count == 0)
      {
        wizard1.NextButtonEnabled = false;
        wizard1.FinishButtonEnabled = false;
      }
      else
      {
        wizard1.NextButtonEnabled = true;
        wizard1.FinishButtonEnabled = true;
      }
    }

    private void WelcomePage_Enter(object sender, EventArgs e)
    {
      wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Finish;
    }
  }
}
