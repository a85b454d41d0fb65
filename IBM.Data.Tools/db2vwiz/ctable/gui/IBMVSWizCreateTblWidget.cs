/*
 * Drives a multi-page table-creation wizard and stores the user's table definition in an XML
 * model. Columns are kept in m_cList, keyed by name and handed to the column list box. The primary
 * key is picked with paired list boxes, and unique keys are kept in m_ukList, keyed by key name.
 * When the user leaves the column page, and again on finish, checkAndValidatePKs rebuilds the
 * available-column lists and drops ineligible or removed columns from the keys. ToXML and FromXML
 * copy this state to and from the nodes made by InitializeTheMasterDomModel. InitializeTheChildren
 * must run first, because it creates the lists and dialogs that the handlers use.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Xml;
using ActiproSoftware.Wizard;
using ActiproSoftware.Drawing;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.Utilities.Common;
using System.ComponentModel.Design;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;
using System.Xml.Schema;
using System.Xml.XPath;

namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
	/// <summary>
	/// IBMVSWizCreateTblWidget
	/// </summary>
	public class IBMVSWizCreateTblWidget : IBMVSWizBaseUIManager
	{
		#region declarations

		/// <summary>
		/// Disposed in Dispose, and only when it is non-null.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Static, so the counter is shared by every wizard in the process. Each
		/// InitializeTheChildren call increments it to form the default table name. For example,
		/// the third wizard opened gets "TABLE3".
		/// </summary>
		private static int M_TBL_NUM;

		// Constants
		private const string UNIQUE_KEYS_NAME = "_UK";
		/// <summary>
		/// Suffix added to the parsed table name when checkAndValidatePKs makes a default key name.
		/// The result is then normalized to MaxCharsAllowed.
		/// </summary>
		private const string PRIMARYKEYNAME = "_PK";
		/// <summary>
		/// Prefix of the default table name. DesignerSetUp also returns it as the designer id.
		/// </summary>
		private const string DEFAULT_TABLE_NAME = "TABLE";

		// Variables
		internal SortedList m_cList;
		/// <summary>
		/// The same TableColumn objects as m_cList, keyed by their Position. It is cleared and
		/// refilled by checkAndValidatePKs and by the ColumnListByPosition getter, so it is current
		/// only just after one of those runs.
		/// </summary>
		internal SortedList m_cListByPosition;
		/// <summary>
		/// The column shown in the details group box. The name, null, comment and type handlers
		/// write straight into it, so it must point at a real column whenever those controls can
		/// raise events.
		/// </summary>
		private TableColumn m_currentColumn;
		/// <summary>
		/// Unique keys keyed by name; the unique key combo box lists the same names.
		/// uniqueKeysPage_NextButtonClick removes combo entries that have no key here.
		/// </summary>
		internal SortedList m_ukList;
		/// <summary>
		/// Null when the table has no primary key. createThePrimaryKey and FromXML set it, and
		/// ToXML writes it only when it is non-null.
		/// </summary>
		internal KeyColumns m_primaryKeys;
		/// <summary>
		/// The unique key whose columns fill selectedUKColumns. The unique key move handlers index
		/// m_ukList with it, so it must name an existing key while those buttons are enabled.
		/// </summary>
		private string m_currentUniqueKeyName;

		private Wizard wizard1;
		public WizardWelcomePage wizardWelcomePage1;

		private System.Windows.Forms.Label WelcomePageTitleDescLabel;
		private System.Windows.Forms.Label WelcomePageDescriptionLabel;
		private System.Windows.Forms.Label WelcomePageClickNextToContinueLabel;
		internal IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox idSchemaNameComboBox;
		internal System.Windows.Forms.TextBox idTableNameTextBox;
		internal System.Windows.Forms.TextBox idCommentTextBox;
		private System.Windows.Forms.Label idCommentLabel;
		internal System.Windows.Forms.ComboBox tablespaceComboBox;
		private System.Windows.Forms.Label tableSpaceLabel;
		private System.Windows.Forms.Label idTableNameLabel;
		private System.Windows.Forms.Label idSchemaNameLabel;




		public WizardPage identificationPage;

		private ActiproSoftware.Wizard.WizardPage columnDefinitionsPage;
		private System.Windows.Forms.GroupBox columnDetailsGroupBox;
		private System.Windows.Forms.Button valueOptionsButton;
		internal System.Windows.Forms.TextBox columndefcommentTextBox;
		private System.Windows.Forms.Label columndefcommentLabel;
		private System.Windows.Forms.CheckBox allowNullCheckBox;
		private System.Windows.Forms.TextBox columNameTextBox;
		private System.Windows.Forms.Label columnNameLabel;

		private IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget ibmdB2DataTypeWidget1;
		private IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox columnListBox;

		private System.Windows.Forms.RadioButton includePrimaryKeyRadioButton;
		private System.Windows.Forms.RadioButton noPrimaryKeyRadioButton;
		private System.Windows.Forms.Label primaryKeyAvailableColumnsLabel;
		private System.Windows.Forms.Button pkMoveLeftButton;
		private System.Windows.Forms.Button pkMoveRightButton;
		private System.Windows.Forms.ListBox pkAvailableColumnsListView;
		private System.Windows.Forms.Label primaryKeySelectedColumnsLabel;
		private System.Windows.Forms.TextBox primaryKeyNameTextBox;
		private System.Windows.Forms.Button pkMoveDownButton;
		private System.Windows.Forms.Button pkMoveUpButton;
		private System.Windows.Forms.Label primaryKeyNameLabel;
		private ActiproSoftware.Wizard.WizardPage primaryKeyPage;

		private System.Windows.Forms.ComboBox uniqueKeysComboBox;
		private System.Windows.Forms.Label uKSelectedColumnsLabel;
		protected System.Windows.Forms.Label uKAvailableColumnsLabel;
		private System.Windows.Forms.Button ukMoveDownButton;
		private System.Windows.Forms.Button ukMoveUpButton;
		private System.Windows.Forms.Button ukmoveLeftButton;
		private System.Windows.Forms.Button ukMoveRightButton;
		private System.Windows.Forms.ListBox ukAvailableColumnsListView;
		private System.Windows.Forms.Button uniqueKeysRemoveButton;
		private System.Windows.Forms.Button uniqueKeysAddButton;


		private ActiproSoftware.Wizard.WizardPage foreignKeysPage;



		private ActiproSoftware.Wizard.WizardPage uniqueKeysPage;
		private ActiproSoftware.Wizard.WizardPage scriptOptionsPage;
		private System.Windows.Forms.Button checkConstraintsButton;
		private ActiproSoftware.Wizard.WizardPage summaryPage;



		private IBMVSScriptOptionsWidget scriptOptionWidget;
		private IBMVSSummaryPageWidget summaryWidget;
		private System.Windows.Forms.Label uniqueKeysLabel;
		internal IBM.Data.Tools.Widgets.IBMVSDb2ForeignKeyWidget ibmvsDb2ForeignKeyWidget1;


		/// <summary>
		/// Set around programmatic changes to the unique key combo box, so
		/// uniqueKeysComboBox_SelectedIndexChanged does not reload the key widgets in the middle of
		/// an update.
		/// </summary>
		private bool m_ignoreEvent;

		/// <summary>
		/// A single dialog created in InitializeTheChildren and reused for every column.
		/// populateTheValueOptionsDialog loads the current column's settings into it before each
		/// showing.
		/// </summary>
		private TableValueOptions m_ValueOptionsDlg;


		/// <summary>
		/// Created once with the connection XML. It holds the check constraints between showings,
		/// and GetCheckConstraintList returns its list.
		/// </summary>
		private TableCheckConstraints m_tableCheckConstraintsDlg;

		public WizardPage ProjectSelectionPage;
		private IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget1;

		private ListBox selectedPKColsListBox;
		private ListBox selectedUKColumns;
		private Button ImportButton;

		/// <summary>
		/// Reused for the advanced rules of every foreign key.
		/// ibmvsDb2ForeignKeyWidget1_OnAdvancedOptionBtnClick loads it from the selected key before
		/// showing it.
		/// </summary>
		private TableAdvancedOptions m_AdvDlg;
		/// <summary>
		/// Built from the connection XML in InitializeTheChildren and handed to the import dialog.
		/// </summary>
		private DB2SQLParserAnalyzer m_db2ParserAnalyzer;
		/// <summary>
		/// Dirty flag for the column set. Adds, removes, imports and edits to name, nullability or
		/// type set it. checkAndValidatePKs rebuilds the available key lists only when it is true,
		/// then clears it.
		/// </summary>
		private bool m_userHasMadeChangesToAnyOfTheColumns;

		/// <summary>
		/// Identifier length cap. It starts at 128 and is replaced from the connection in
		/// InitializeTheChildren when a manager is supplied. It limits key and table names, and
		/// ValidateTheNameField lowers it to 30 when the schema box reports an AS400 target.
		/// </summary>
		public int MaxCharsAllowed = 128;

		#endregion
		/// <summary>
		/// Builds the controls only. m_cList, m_ukList and the dialogs stay null until
		/// InitializeTheChildren runs.
		/// </summary>
		public IBMVSWizCreateTblWidget()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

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


		/// <summary>
		/// Designer layout. The order of the AddRange array is the order of the wizard's pages. The
		/// data type widget starts as VARCHAR with length 256, and the "no primary key" radio
		/// button starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IBMVSWizCreateTblWidget));
			WindowsClassicWizardRenderer windowsClassicWizardRenderer1 = new WindowsClassicWizardRenderer();
			ImageBackgroundFill imageBackgroundFill1 = new ImageBackgroundFill();
			IBM.Data.Tools.db2vcmui.nongui.IBMDB2VarChar ibmdB2VarchDataType = new IBM.Data.Tools.db2vcmui.nongui.IBMDB2VarChar();
			IBM.Data.Tools.db2vcmui.nongui.IBMDB2TypeWrapper dataTypeWrapper = new IBM.Data.Tools.db2vcmui.nongui.IBMDB2TypeWrapper();
			this.wizard1 = new ActiproSoftware.Wizard.Wizard();
			this.wizardWelcomePage1 = new ActiproSoftware.Wizard.WizardWelcomePage();
			this.WelcomePageClickNextToContinueLabel = new System.Windows.Forms.Label();
			this.WelcomePageDescriptionLabel = new System.Windows.Forms.Label();
			this.WelcomePageTitleDescLabel = new System.Windows.Forms.Label();
			this.identificationPage = new ActiproSoftware.Wizard.WizardPage();
			this.idSchemaNameComboBox = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
			this.idTableNameTextBox = new System.Windows.Forms.TextBox();
			this.idCommentTextBox = new System.Windows.Forms.TextBox();
			this.idCommentLabel = new System.Windows.Forms.Label();
			this.tablespaceComboBox = new System.Windows.Forms.ComboBox();
			this.tableSpaceLabel = new System.Windows.Forms.Label();
			this.idTableNameLabel = new System.Windows.Forms.Label();
			this.idSchemaNameLabel = new System.Windows.Forms.Label();
			this.columnDefinitionsPage = new ActiproSoftware.Wizard.WizardPage();
			this.ImportButton = new System.Windows.Forms.Button();
			this.columnDetailsGroupBox = new System.Windows.Forms.GroupBox();
			this.valueOptionsButton = new System.Windows.Forms.Button();
			this.columndefcommentTextBox = new System.Windows.Forms.TextBox();
			this.columndefcommentLabel = new System.Windows.Forms.Label();
			this.allowNullCheckBox = new System.Windows.Forms.CheckBox();
			this.columNameTextBox = new System.Windows.Forms.TextBox();
			this.columnNameLabel = new System.Windows.Forms.Label();
			this.ibmdB2DataTypeWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
			this.columnListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
			this.primaryKeyPage = new ActiproSoftware.Wizard.WizardPage();
			this.selectedPKColsListBox = new System.Windows.Forms.ListBox();
			this.includePrimaryKeyRadioButton = new System.Windows.Forms.RadioButton();
			this.noPrimaryKeyRadioButton = new System.Windows.Forms.RadioButton();
			this.primaryKeyAvailableColumnsLabel = new System.Windows.Forms.Label();
			this.pkMoveLeftButton = new System.Windows.Forms.Button();
			this.pkMoveRightButton = new System.Windows.Forms.Button();
			this.pkAvailableColumnsListView = new System.Windows.Forms.ListBox();
			this.primaryKeySelectedColumnsLabel = new System.Windows.Forms.Label();
			this.primaryKeyNameTextBox = new System.Windows.Forms.TextBox();
			this.pkMoveDownButton = new System.Windows.Forms.Button();
			this.pkMoveUpButton = new System.Windows.Forms.Button();
			this.primaryKeyNameLabel = new System.Windows.Forms.Label();
			this.uniqueKeysPage = new ActiproSoftware.Wizard.WizardPage();
			this.selectedUKColumns = new System.Windows.Forms.ListBox();
			this.uniqueKeysLabel = new System.Windows.Forms.Label();
			this.uniqueKeysComboBox = new System.Windows.Forms.ComboBox();
			this.uKSelectedColumnsLabel = new System.Windows.Forms.Label();
			this.uKAvailableColumnsLabel = new System.Windows.Forms.Label();
			this.ukMoveDownButton = new System.Windows.Forms.Button();
			this.ukMoveUpButton = new System.Windows.Forms.Button();
			this.ukmoveLeftButton = new System.Windows.Forms.Button();
			this.ukMoveRightButton = new System.Windows.Forms.Button();
			this.ukAvailableColumnsListView = new System.Windows.Forms.ListBox();
			this.uniqueKeysRemoveButton = new System.Windows.Forms.Button();
			this.uniqueKeysAddButton = new System.Windows.Forms.Button();
			this.foreignKeysPage = new ActiproSoftware.Wizard.WizardPage();
			this.ibmvsDb2ForeignKeyWidget1 = new IBM.Data.Tools.Widgets.IBMVSDb2ForeignKeyWidget();
			this.scriptOptionsPage = new ActiproSoftware.Wizard.WizardPage();
			this.scriptOptionWidget = new IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget();
			this.checkConstraintsButton = new System.Windows.Forms.Button();
			this.ProjectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
			this.ibmvsdB2SelectProjWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget();
			this.summaryPage = new ActiproSoftware.Wizard.WizardPage();
			this.summaryWidget = new IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget();
			((System.ComponentModel.ISupportInitialize)(this.wizard1)).BeginInit();
			this.wizardWelcomePage1.SuspendLayout();
			this.identificationPage.SuspendLayout();
			this.columnDefinitionsPage.SuspendLayout();
			this.columnDetailsGroupBox.SuspendLayout();
			this.primaryKeyPage.SuspendLayout();
			this.uniqueKeysPage.SuspendLayout();
			this.foreignKeysPage.SuspendLayout();
			this.scriptOptionsPage.SuspendLayout();
			this.ProjectSelectionPage.SuspendLayout();
			this.summaryPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard1
			// 
            resources.ApplyResources(this.wizard1, "wizard1");
			this.wizard1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.wizard1.FinishButtonDistinct = true;
			this.wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Finish;
			this.wizard1.Name = "wizard1";
			this.wizard1.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
																					this.wizardWelcomePage1,
																					this.identificationPage,
																					this.columnDefinitionsPage,
																					this.primaryKeyPage,
																					this.uniqueKeysPage,
																					this.foreignKeysPage,
																					this.scriptOptionsPage,
																					this.ProjectSelectionPage,
																					this.summaryPage});
            windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage = ((System.Drawing.Image)(resources.GetObject("windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage")));
            resources.ApplyResources(windowsClassicWizardRenderer1, "windowsClassicWizardRenderer1");
			this.wizard1.Renderer = windowsClassicWizardRenderer1;
			this.wizard1.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.wizard1_BackButtonClick);
			this.wizard1.CancelButtonClick += new System.EventHandler(this.wizard1_CancelButtonClick);
			this.wizard1.FinishButtonClick += new System.EventHandler(this.wizard1_FinishButtonClick);
			this.wizard1.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.wizard1_NextButtonClick);
			this.wizard1.SelectionChanged += new System.EventHandler(this.wizard1_AfterPageSelect);
			this.wizard1.SelectionChanging += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.wizard1_BeforePageSelect);
			// 
			// wizardWelcomePage1
			// 
            resources.ApplyResources(this.wizardWelcomePage1, "wizardWelcomePage1");
			this.wizardWelcomePage1.BackColor = System.Drawing.SystemColors.Window;
			this.wizardWelcomePage1.Controls.Add(this.WelcomePageClickNextToContinueLabel);
			this.wizardWelcomePage1.Controls.Add(this.WelcomePageDescriptionLabel);
			this.wizardWelcomePage1.Controls.Add(this.WelcomePageTitleDescLabel);
			this.wizardWelcomePage1.IsInteriorPage = false;
			this.wizardWelcomePage1.Name = "wizardWelcomePage1";

            imageBackgroundFill1.Image = ((System.Drawing.Image)(resources.GetObject("imageBackgroundFill1.Image")));
			this.wizardWelcomePage1.WatermarkBackgroundFill = imageBackgroundFill1;

			this.wizardWelcomePage1.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.wizardWelcomePage1_NextButtonClick);
			// 
			// WelcomePageClickNextToContinueLabel
			// 
            resources.ApplyResources(this.WelcomePageClickNextToContinueLabel, "WelcomePageClickNextToContinueLabel");
			this.WelcomePageClickNextToContinueLabel.Name = "WelcomePageClickNextToContinueLabel";
			// 
			// WelcomePageDescriptionLabel
			// 
            resources.ApplyResources(this.WelcomePageDescriptionLabel, "WelcomePageDescriptionLabel");
			this.WelcomePageDescriptionLabel.Name = "WelcomePageDescriptionLabel";
			// 
			// WelcomePageTitleDescLabel
			// 
            resources.ApplyResources(this.WelcomePageTitleDescLabel, "WelcomePageTitleDescLabel");
			this.WelcomePageTitleDescLabel.Name = "WelcomePageTitleDescLabel";
			// 
			// identificationPage
			// 
            resources.ApplyResources(this.identificationPage, "identificationPage");
			this.identificationPage.Controls.Add(this.idSchemaNameComboBox);
			this.identificationPage.Controls.Add(this.idTableNameTextBox);
			this.identificationPage.Controls.Add(this.idCommentTextBox);
			this.identificationPage.Controls.Add(this.idCommentLabel);
			this.identificationPage.Controls.Add(this.tablespaceComboBox);
			this.identificationPage.Controls.Add(this.tableSpaceLabel);
			this.identificationPage.Controls.Add(this.idTableNameLabel);
			this.identificationPage.Controls.Add(this.idSchemaNameLabel);
			this.identificationPage.Name = "identificationPage";
			this.identificationPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.identificationPage_NextButtonClick);
			// 
			// idSchemaNameComboBox
			// 
            resources.ApplyResources(this.idSchemaNameComboBox, "idSchemaNameComboBox");
			this.idSchemaNameComboBox.CurrentConnXML = null;
			this.idSchemaNameComboBox.CurrentValue = "";
			this.idSchemaNameComboBox.DB2SchemaName = "";
			this.idSchemaNameComboBox.Name = "idSchemaNameComboBox";
			// 
			// idTableNameTextBox
			// 
            resources.ApplyResources(this.idTableNameTextBox, "idTableNameTextBox");
			this.idTableNameTextBox.Name = "idTableNameTextBox";
			this.idTableNameTextBox.TextChanged += new System.EventHandler(this.idTableNameTextBox_TextChanged);
			// 
			// idCommentTextBox
			// 
            resources.ApplyResources(this.idCommentTextBox, "idCommentTextBox");
			this.idCommentTextBox.Name = "idCommentTextBox";
			// 
			// idCommentLabel
			// 
            resources.ApplyResources(this.idCommentLabel, "idCommentLabel");
			this.idCommentLabel.Name = "idCommentLabel";
			// 
			// tablespaceComboBox
			// 
            resources.ApplyResources(this.tablespaceComboBox, "tablespaceComboBox");
			this.tablespaceComboBox.Name = "tablespaceComboBox";
			// 
			// tableSpaceLabel
			// 
            resources.ApplyResources(this.tableSpaceLabel, "tableSpaceLabel");
			this.tableSpaceLabel.Name = "tableSpaceLabel";
			// 
			// idTableNameLabel
			// 
            resources.ApplyResources(this.idTableNameLabel, "idTableNameLabel");
			this.idTableNameLabel.Name = "idTableNameLabel";
			// 
			// idSchemaNameLabel
			// 
            resources.ApplyResources(this.idSchemaNameLabel, "idSchemaNameLabel");
			this.idSchemaNameLabel.Name = "idSchemaNameLabel";
			// 
			// columnDefinitionsPage
			// 
            resources.ApplyResources(this.columnDefinitionsPage, "columnDefinitionsPage");
			this.columnDefinitionsPage.Controls.Add(this.ImportButton);
			this.columnDefinitionsPage.Controls.Add(this.columnDetailsGroupBox);
			this.columnDefinitionsPage.Controls.Add(this.columnListBox);
			this.columnDefinitionsPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
			this.columnDefinitionsPage.Name = "columnDefinitionsPage";
			this.columnDefinitionsPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.columnDefinitionsPage_BackButtonClick);
			this.columnDefinitionsPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.columnDefinitionsPage_NextButtonClick);
			// 
			// ImportButton
			// 
            resources.ApplyResources(this.ImportButton, "ImportButton");
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// columnDetailsGroupBox
			// 
            resources.ApplyResources(this.columnDetailsGroupBox, "columnDetailsGroupBox");
			this.columnDetailsGroupBox.Controls.Add(this.valueOptionsButton);
			this.columnDetailsGroupBox.Controls.Add(this.columndefcommentTextBox);
			this.columnDetailsGroupBox.Controls.Add(this.columndefcommentLabel);
			this.columnDetailsGroupBox.Controls.Add(this.allowNullCheckBox);
			this.columnDetailsGroupBox.Controls.Add(this.columNameTextBox);
			this.columnDetailsGroupBox.Controls.Add(this.columnNameLabel);
			this.columnDetailsGroupBox.Controls.Add(this.ibmdB2DataTypeWidget1);
			this.columnDetailsGroupBox.Name = "columnDetailsGroupBox";
            this.columnDetailsGroupBox.TabStop = false;
			// 
			// valueOptionsButton
			// 
            resources.ApplyResources(this.valueOptionsButton, "valueOptionsButton");
			this.valueOptionsButton.Name = "valueOptionsButton";
            this.valueOptionsButton.Click += new System.EventHandler(this.valueOptionsButton_Click);
			// 
			// columndefcommentTextBox
			// 
            resources.ApplyResources(this.columndefcommentTextBox, "columndefcommentTextBox");
			this.columndefcommentTextBox.Name = "columndefcommentTextBox";
			this.columndefcommentTextBox.TextChanged += new System.EventHandler(this.columndefcommentTextBox_TextChanged);
			// 
			// columndefcommentLabel
			// 
            resources.ApplyResources(this.columndefcommentLabel, "columndefcommentLabel");
			this.columndefcommentLabel.Name = "columndefcommentLabel";
			// 
			// allowNullCheckBox
			// 
            resources.ApplyResources(this.allowNullCheckBox, "allowNullCheckBox");
			this.allowNullCheckBox.Name = "allowNullCheckBox";
			this.allowNullCheckBox.CheckedChanged += new System.EventHandler(this.nullableCheckBox_CheckedChanged);
			// 
			// columNameTextBox
			// 
            resources.ApplyResources(this.columNameTextBox, "columNameTextBox");
			this.columNameTextBox.Name = "columNameTextBox";
			this.columNameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.columNameTextBox_KeyUp);
			// 
			// columnNameLabel
			// 
            resources.ApplyResources(this.columnNameLabel, "columnNameLabel");
			this.columnNameLabel.Name = "columnNameLabel";
			// 
			// ibmdB2DataTypeWidget1
			// 
            resources.ApplyResources(this.ibmdB2DataTypeWidget1, "ibmdB2DataTypeWidget1");
			this.ibmdB2DataTypeWidget1.AS400 = false;
			this.ibmdB2DataTypeWidget1.DecimalPrecisionMaximumValue = new System.Decimal(new int[] {
																									   1,
																									   0,
																									   0,
																									   -2147483648});
			ibmdB2VarchDataType.ASCIISchema = false;
			ibmdB2VarchDataType.CCSID = false;
			ibmdB2VarchDataType.CCSIDLength = 37;
			ibmdB2VarchDataType.DefaultSchema = true;
			ibmdB2VarchDataType.DefaultValue = "\' \'";
			ibmdB2VarchDataType.EBCDICSchema = false;
			ibmdB2VarchDataType.ForBitData = false;
			ibmdB2VarchDataType.ForMixedData = false;
			ibmdB2VarchDataType.ForSBCSData = false;
			ibmdB2VarchDataType.Length = 256;
			ibmdB2VarchDataType.NoCharSubType = true;
			ibmdB2VarchDataType.Precision = 0;
			ibmdB2VarchDataType.Scale = 0;
			ibmdB2VarchDataType.Unit = null;
			this.ibmdB2DataTypeWidget1.IBMDB2DataTypeDBTypeObject = ibmdB2VarchDataType;
			dataTypeWrapper.ASCIISchema = false;
			dataTypeWrapper.CCSIDLength = 37;
			dataTypeWrapper.CCSIDSubType = false;
			dataTypeWrapper.CharSubType = "No Character Subtype";
			dataTypeWrapper.DefaultSchema = true;
			dataTypeWrapper.DefaultValue = "\' \'";
			dataTypeWrapper.EBCDICSchema = false;
			dataTypeWrapper.EncodingSchema = "Default";
			dataTypeWrapper.ForBitData = false;
			dataTypeWrapper.ForMixedData = false;
			dataTypeWrapper.ForSBCSData = false;
			dataTypeWrapper.NoCharSubType = true;
			dataTypeWrapper.paramLength = 256;
			dataTypeWrapper.paramPrecision = 0;
			dataTypeWrapper.paramScale = 0;
			dataTypeWrapper.paramUnit = null;
			dataTypeWrapper.Type = "VARCHAR";
			this.ibmdB2DataTypeWidget1.IBMDB2DataTypeObject = dataTypeWrapper;
			this.ibmdB2DataTypeWidget1.Name = "ibmdB2DataTypeWidget1";
			this.ibmdB2DataTypeWidget1.OS390 = false;
			this.ibmdB2DataTypeWidget1.OS390_V8 = false;
            this.ibmdB2DataTypeWidget1.Type = "";
			this.ibmdB2DataTypeWidget1.OnDataTypeChange += new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget.NotifyOfDtypeChangedDelegate(this.ibmdB2DataTypeWidget1_OnDataTypeChange);
			this.ibmdB2DataTypeWidget1.OnDataTypeAttributesChanged += new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget.NotifyOfDtypeAttrChangedDelegate(this.ibmdB2DataTypeWidget1_OnDataTypeAttributesChanged);
            this.ibmdB2DataTypeWidget1.OnSQLTypeChanged += new EventHandler(this.ibmdB2DataTypeWidget1_OnSQLTypeChanged);
			// 
			// columnListBox
			// 
            resources.ApplyResources(this.columnListBox, "columnListBox");
			this.columnListBox.AddButtonText = "&Add";
			this.columnListBox.DontTouchTheEnability = false;
			this.columnListBox.DuplicateNotAllowed = true;
			this.columnListBox.IgnoreSelectedIndexChanged = false;
			this.columnListBox.ListBoxItemObjectCollection = null;
			this.columnListBox.ListBoxLabel = "Columns";
			this.columnListBox.Name = "columnListBox";
			this.columnListBox.RemoveButtonText = "&Remove";
			this.columnListBox.SelectedListBoxItemIndex = -1;
			this.columnListBox.OnMoveUpListItemBefore += new System.EventHandler(this.columnListBox_OnMoveUpListItemBefore);
			this.columnListBox.OnMoveUpListItemAfter += new System.EventHandler(this.columnListBox_OnMoveUpListItemAfter);
			this.columnListBox.OnMoveDownListItemAfter += new System.EventHandler(this.columnListBox_OnMoveDownListItemAfter);
			this.columnListBox.OnMoveDownListItemBefore += new System.EventHandler(this.columnListBox_OnMoveDownListItemBefore);
			this.columnListBox.OnAddClickButton += new System.EventHandler(this.columnListBox_OnAddClickButton);
			this.columnListBox.OnRemoveListItemAfter += new System.EventHandler(this.columnListBox_OnRemoveListItemAfter);
			this.columnListBox.OnRemoveShuffleUp += new System.EventHandler(this.columnListBox_OnRemoveShuffleUp);
			this.columnListBox.OnSelectedItemChanged += new System.EventHandler(this.columnListBox_OnSelectedItemChanged);
			// 
			// primaryKeyPage
			// 
            resources.ApplyResources(this.primaryKeyPage, "primaryKeyPage");
			this.primaryKeyPage.Controls.Add(this.selectedPKColsListBox);
			this.primaryKeyPage.Controls.Add(this.includePrimaryKeyRadioButton);
			this.primaryKeyPage.Controls.Add(this.noPrimaryKeyRadioButton);
			this.primaryKeyPage.Controls.Add(this.primaryKeyAvailableColumnsLabel);
			this.primaryKeyPage.Controls.Add(this.pkMoveLeftButton);
			this.primaryKeyPage.Controls.Add(this.pkMoveRightButton);
			this.primaryKeyPage.Controls.Add(this.pkAvailableColumnsListView);
			this.primaryKeyPage.Controls.Add(this.primaryKeySelectedColumnsLabel);
			this.primaryKeyPage.Controls.Add(this.primaryKeyNameTextBox);
			this.primaryKeyPage.Controls.Add(this.pkMoveDownButton);
			this.primaryKeyPage.Controls.Add(this.pkMoveUpButton);
			this.primaryKeyPage.Controls.Add(this.primaryKeyNameLabel);
			this.primaryKeyPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
			this.primaryKeyPage.Name = "primaryKeyPage";
			this.primaryKeyPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.primaryKeyPage_BackButtonClick);
			this.primaryKeyPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.primaryKeyPage_NextButtonClick);
			this.primaryKeyPage.LostFocus += new System.EventHandler(this.primaryKeyPage_LostFocus);
			// 
			// selectedPKColsListBox
			// 
            resources.ApplyResources(this.selectedPKColsListBox, "selectedPKColsListBox");
			this.selectedPKColsListBox.Name = "selectedPKColsListBox";
			this.selectedPKColsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			// 
			// includePrimaryKeyRadioButton
			// 
            resources.ApplyResources(this.includePrimaryKeyRadioButton, "includePrimaryKeyRadioButton");
			this.includePrimaryKeyRadioButton.Name = "includePrimaryKeyRadioButton";
			this.includePrimaryKeyRadioButton.CheckedChanged += new System.EventHandler(this.includePrimaryKeyRadioButton_CheckedChanged);
			// 
			// noPrimaryKeyRadioButton
			// 
			this.noPrimaryKeyRadioButton.Checked = true;
            resources.ApplyResources(this.noPrimaryKeyRadioButton, "noPrimaryKeyRadioButton");
			this.noPrimaryKeyRadioButton.Name = "noPrimaryKeyRadioButton";
			this.noPrimaryKeyRadioButton.TabStop = true;
			// 
			// primaryKeyAvailableColumnsLabel
			// 
            resources.ApplyResources(this.primaryKeyAvailableColumnsLabel, "primaryKeyAvailableColumnsLabel");
			this.primaryKeyAvailableColumnsLabel.Name = "primaryKeyAvailableColumnsLabel";
			// 
			// pkMoveLeftButton
			// 
            resources.ApplyResources(this.pkMoveLeftButton, "pkMoveLeftButton");
			this.pkMoveLeftButton.Name = "pkMoveLeftButton";
			this.pkMoveLeftButton.Click += new System.EventHandler(this.pkMoveLeftButton_Click);
			// 
			// pkMoveRightButton
			// 
            resources.ApplyResources(this.pkMoveRightButton, "pkMoveRightButton");
			this.pkMoveRightButton.Name = "pkMoveRightButton";
			this.pkMoveRightButton.Click += new System.EventHandler(this.pkMoveRightButton_Click);
			// 
			// pkAvailableColumnsListView
			// 
            resources.ApplyResources(this.pkAvailableColumnsListView, "pkAvailableColumnsListView");
			this.pkAvailableColumnsListView.Name = "pkAvailableColumnsListView";
			this.pkAvailableColumnsListView.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.pkAvailableColumnsListView.Sorted = true;
			// 
			// primaryKeySelectedColumnsLabel
			// 
            resources.ApplyResources(this.primaryKeySelectedColumnsLabel, "primaryKeySelectedColumnsLabel");
			this.primaryKeySelectedColumnsLabel.Name = "primaryKeySelectedColumnsLabel";
			// 
			// primaryKeyNameTextBox
			// 
            resources.ApplyResources(this.primaryKeyNameTextBox, "primaryKeyNameTextBox");
			this.primaryKeyNameTextBox.Name = "primaryKeyNameTextBox";
			// 
			// pkMoveDownButton
			// 
            resources.ApplyResources(this.pkMoveDownButton, "pkMoveDownButton");
			this.pkMoveDownButton.Name = "pkMoveDownButton";
			this.pkMoveDownButton.Click += new System.EventHandler(this.pkMoveDownButton_Click);
			// 
			// pkMoveUpButton
			// 
            resources.ApplyResources(this.pkMoveUpButton, "pkMoveUpButton");
			this.pkMoveUpButton.Name = "pkMoveUpButton";
			this.pkMoveUpButton.Click += new System.EventHandler(this.pkMoveUpButton_Click);
			// 
			// primaryKeyNameLabel
			// 
            resources.ApplyResources(this.primaryKeyNameLabel, "primaryKeyNameLabel");
			this.primaryKeyNameLabel.Name = "primaryKeyNameLabel";
			// 
			// uniqueKeysPage
			// 
            resources.ApplyResources(this.uniqueKeysPage, "uniqueKeysPage");
			this.uniqueKeysPage.Controls.Add(this.selectedUKColumns);
			this.uniqueKeysPage.Controls.Add(this.uniqueKeysLabel);
			this.uniqueKeysPage.Controls.Add(this.uniqueKeysComboBox);
			this.uniqueKeysPage.Controls.Add(this.uKSelectedColumnsLabel);
			this.uniqueKeysPage.Controls.Add(this.uKAvailableColumnsLabel);
			this.uniqueKeysPage.Controls.Add(this.ukMoveDownButton);
			this.uniqueKeysPage.Controls.Add(this.ukMoveUpButton);
			this.uniqueKeysPage.Controls.Add(this.ukmoveLeftButton);
			this.uniqueKeysPage.Controls.Add(this.ukMoveRightButton);
			this.uniqueKeysPage.Controls.Add(this.ukAvailableColumnsListView);
			this.uniqueKeysPage.Controls.Add(this.uniqueKeysRemoveButton);
			this.uniqueKeysPage.Controls.Add(this.uniqueKeysAddButton);
			this.uniqueKeysPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
			this.uniqueKeysPage.Name = "uniqueKeysPage";
			this.uniqueKeysPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.uniqueKeysPage_BackButtonClick);
			this.uniqueKeysPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.uniqueKeysPage_NextButtonClick);
			// 
			// selectedUKColumns
			// 
            resources.ApplyResources(this.selectedUKColumns, "selectedUKColumns");
			this.selectedUKColumns.Name = "selectedUKColumns";
			this.selectedUKColumns.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			// 
			// uniqueKeysLabel
			// 
            resources.ApplyResources(this.uniqueKeysLabel, "uniqueKeysLabel");
			this.uniqueKeysLabel.Name = "uniqueKeysLabel";
			// 
			// uniqueKeysComboBox
			// 
            resources.ApplyResources(this.uniqueKeysComboBox, "uniqueKeysComboBox");
			this.uniqueKeysComboBox.Name = "uniqueKeysComboBox";
			this.uniqueKeysComboBox.SelectedIndexChanged += new System.EventHandler(this.uniqueKeysComboBox_SelectedIndexChanged);
			this.uniqueKeysComboBox.Enter += new System.EventHandler(this.uniqueKeysComboBox_Enter);
			// 
			// uKSelectedColumnsLabel
			// 
            resources.ApplyResources(this.uKSelectedColumnsLabel, "uKSelectedColumnsLabel");
			this.uKSelectedColumnsLabel.Name = "uKSelectedColumnsLabel";
			// 
			// uKAvailableColumnsLabel
			// 
            resources.ApplyResources(this.uKAvailableColumnsLabel, "uKAvailableColumnsLabel");
			this.uKAvailableColumnsLabel.Name = "uKAvailableColumnsLabel";
			// 
			// ukMoveDownButton
			// 
            resources.ApplyResources(this.ukMoveDownButton, "ukMoveDownButton");
			this.ukMoveDownButton.Name = "ukMoveDownButton";
			this.ukMoveDownButton.Click += new System.EventHandler(this.ukMoveDownButton_Click);
			// 
			// ukMoveUpButton
			// 
            resources.ApplyResources(this.ukMoveUpButton, "ukMoveUpButton");
			this.ukMoveUpButton.Name = "ukMoveUpButton";
			this.ukMoveUpButton.Click += new System.EventHandler(this.ukMoveUpButton_Click);
			// 
			// ukmoveLeftButton
			// 
            resources.ApplyResources(this.ukmoveLeftButton, "ukmoveLeftButton");
			this.ukmoveLeftButton.Name = "ukmoveLeftButton";
			this.ukmoveLeftButton.Click += new System.EventHandler(this.ukmoveLeftButton_Click);
			// 
			// ukMoveRightButton
			// 
            resources.ApplyResources(this.ukMoveRightButton, "ukMoveRightButton");
			this.ukMoveRightButton.Name = "ukMoveRightButton";
			this.ukMoveRightButton.Click += new System.EventHandler(this.ukMoveRightButton_Click);
			// 
			// ukAvailableColumnsListView
			// 
            resources.ApplyResources(this.ukAvailableColumnsListView, "ukAvailableColumnsListView");
			this.ukAvailableColumnsListView.Name = "ukAvailableColumnsListView";
			this.ukAvailableColumnsListView.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.ukAvailableColumnsListView.Sorted = true;
			// 
			// uniqueKeysRemoveButton
			// 
            resources.ApplyResources(this.uniqueKeysRemoveButton, "uniqueKeysRemoveButton");
			this.uniqueKeysRemoveButton.Name = "uniqueKeysRemoveButton";
			this.uniqueKeysRemoveButton.Click += new System.EventHandler(this.uniqueKeysRemoveButton_Click);
			// 
			// uniqueKeysAddButton
			// 
            resources.ApplyResources(this.uniqueKeysAddButton, "uniqueKeysAddButton");
			this.uniqueKeysAddButton.Name = "uniqueKeysAddButton";
			this.uniqueKeysAddButton.Click += new System.EventHandler(this.uniqueKeysAddButton_Click);
			// 
			// foreignKeysPage
			// 
            resources.ApplyResources(this.foreignKeysPage, "foreignKeysPage");
			this.foreignKeysPage.Controls.Add(this.ibmvsDb2ForeignKeyWidget1);
			this.foreignKeysPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
			this.foreignKeysPage.Name = "foreignKeysPage";
			this.foreignKeysPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.foreignKeysPage_BackButtonClick);
			this.foreignKeysPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.foreignKeysPage_NextButtonClick);
			// 
			// ibmvsDb2ForeignKeyWidget1
			// 
            resources.ApplyResources(this.ibmvsDb2ForeignKeyWidget1, "ibmvsDb2ForeignKeyWidget1");
			this.ibmvsDb2ForeignKeyWidget1.CollapseExpandButton = null;
			this.ibmvsDb2ForeignKeyWidget1.ConnectionStringXML = null;
			this.ibmvsDb2ForeignKeyWidget1.ExpandInitially = false;
			this.ibmvsDb2ForeignKeyWidget1.GridTableColumns = null;
			this.ibmvsDb2ForeignKeyWidget1.GridTableColumns_WithoutPopulatingComboBox = null;
			this.ibmvsDb2ForeignKeyWidget1.InDesignerMode = false;
			this.ibmvsDb2ForeignKeyWidget1.MasterModelDOM = null;
			this.ibmvsDb2ForeignKeyWidget1.ModelDOMXpath = null;
			this.ibmvsDb2ForeignKeyWidget1.Name = "ibmvsDb2ForeignKeyWidget1";
			this.ibmvsDb2ForeignKeyWidget1.ParentTableName = null;
			this.ibmvsDb2ForeignKeyWidget1.Sectionlize = true;
			this.ibmvsDb2ForeignKeyWidget1.UIManager = null;
			this.ibmvsDb2ForeignKeyWidget1.Value = null;
			this.ibmvsDb2ForeignKeyWidget1.VsConnInst = null;
			this.ibmvsDb2ForeignKeyWidget1.OnAdvancedOptionBtnClick += new IBM.Data.Tools.Widgets.IBMVSDb2ForeignKeyWidget.IBMVSForeignKeyEvent(this.ibmvsDb2ForeignKeyWidget1_OnAdvancedOptionBtnClick);
			// 
			// scriptOptionsPage
			// 
            resources.ApplyResources(this.scriptOptionsPage, "scriptOptionsPage");
			this.scriptOptionsPage.Controls.Add(this.scriptOptionWidget);
			this.scriptOptionsPage.Controls.Add(this.checkConstraintsButton);
			this.scriptOptionsPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
			this.scriptOptionsPage.Name = "scriptOptionsPage";
			this.scriptOptionsPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.scriptOptionsPage_BackButtonClick);
			this.scriptOptionsPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.scriptOptionsPage_NextButtonClick);
			// 
			// scriptOptionWidget
			// 
            resources.ApplyResources(this.scriptOptionWidget, "scriptOptionWidget");
			this.scriptOptionWidget.CodeGenerator = null;
			this.scriptOptionWidget.CollapseExpandButton = null;
			this.scriptOptionWidget.DataConnectionXML = null;
			this.scriptOptionWidget.ExpandInitially = false;
			this.scriptOptionWidget.HideGenDropStmntCheckBox = false;
			this.scriptOptionWidget.HideGrantPermStmntCheckBox = false;
			this.scriptOptionWidget.IncludeConnectionXML = true;
			this.scriptOptionWidget.MasterModelDOM = null;
			this.scriptOptionWidget.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.scriptOptionWidget.ModelDOMXpath = null;
			this.scriptOptionWidget.Name = "scriptOptionWidget";
			this.scriptOptionWidget.OriginalMasterModelDOM = null;
			this.scriptOptionWidget.Sectionlize = true;
			this.scriptOptionWidget.UIManager = null;
			this.scriptOptionWidget.Value = null;
			this.scriptOptionWidget.XMLManagerRootTagName = "SCRIPT_DDL_USER_OPTIONS";
			// 
			// checkConstraintsButton
			// 
            resources.ApplyResources(this.checkConstraintsButton, "checkConstraintsButton");
			this.checkConstraintsButton.Name = "checkConstraintsButton";
			this.checkConstraintsButton.Click += new System.EventHandler(this.checkConstraintsButton_Click);
			// 
			// ProjectSelectionPage
			// 
            resources.ApplyResources(this.ProjectSelectionPage, "ProjectSelectionPage");
			this.ProjectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget1);
			this.ProjectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
			this.ProjectSelectionPage.Name = "ProjectSelectionPage";
			this.ProjectSelectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ProjectSelectionPage_NextButtonClick);
			// 
			// ibmvsdB2SelectProjWidget1
			// 
            resources.ApplyResources(this.ibmvsdB2SelectProjWidget1, "ibmvsdB2SelectProjWidget1");
			this.ibmvsdB2SelectProjWidget1.CheckBoxChecked = true;
			this.ibmvsdB2SelectProjWidget1.CheckBoxVisble = false;
			this.ibmvsdB2SelectProjWidget1.CollapseExpandButton = null;
			this.ibmvsdB2SelectProjWidget1.DB2Project = null;
			this.ibmvsdB2SelectProjWidget1.ExpandInitially = false;
			this.ibmvsdB2SelectProjWidget1.MasterModelDOM = null;
			this.ibmvsdB2SelectProjWidget1.ModelDOMXpath = null;
			this.ibmvsdB2SelectProjWidget1.Name = "ibmvsdB2SelectProjWidget1";
			this.ibmvsdB2SelectProjWidget1.Sectionlize = true;
			this.ibmvsdB2SelectProjWidget1.UIManager = null;
			this.ibmvsdB2SelectProjWidget1.UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.NO_PROJECT;
			this.ibmvsdB2SelectProjWidget1.Value = null;
			// 
			// summaryPage
			// 
            resources.ApplyResources(this.summaryPage, "summaryPage");
			this.summaryPage.Controls.Add(this.summaryWidget);
			this.summaryPage.Name = "summaryPage";
			// 
			// summaryWidget
			// 
            resources.ApplyResources(this.summaryWidget, "summaryWidget");
			this.summaryWidget.CollapseExpandButton = null;
			this.summaryWidget.ExpandInitially = false;
			this.summaryWidget.InDesignerMode = false;
			this.summaryWidget.MasterModelDOM = null;
			this.summaryWidget.ModelDOMXpath = null;
			this.summaryWidget.Name = "summaryWidget";
			this.summaryWidget.Sectionlize = true;
			this.summaryWidget.TitleForShowGeneratedCodeDlg = "...";
			this.summaryWidget.UIManager = null;
			this.summaryWidget.Value = null;
			// 
			// IBMVSWizCreateTblWidget
			// 
			this.Controls.Add(this.wizard1);
			this.Name = "IBMVSWizCreateTblWidget";
            resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.wizard1)).EndInit();
			this.wizardWelcomePage1.ResumeLayout(false);
			this.wizardWelcomePage1.PerformLayout();
			this.identificationPage.ResumeLayout(false);
			this.identificationPage.PerformLayout();
			this.columnDefinitionsPage.ResumeLayout(false);
			this.columnDetailsGroupBox.ResumeLayout(false);
			this.columnDetailsGroupBox.PerformLayout();
			this.primaryKeyPage.ResumeLayout(false);
			this.primaryKeyPage.PerformLayout();
			this.uniqueKeysPage.ResumeLayout(false);
			this.uniqueKeysPage.PerformLayout();
			this.foreignKeysPage.ResumeLayout(false);
			this.scriptOptionsPage.ResumeLayout(false);
			this.ProjectSelectionPage.ResumeLayout(false);
			this.summaryPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#region Event Handlers Columns List

		/// <summary>
		/// Appends a blank column and makes it current. No code here adds to m_cList directly;
		/// m_cList is the list box's item collection, so the add goes through the list box.
		/// </summary>
		private void createAColumn()
		{
			m_currentColumn = new TableColumn();
			// Position equals the item count before the add, so new columns take the next slot at
			// the end. With three columns already listed, the new one gets Position 3.
			m_currentColumn.Position = columnListBox.NumberOfItemsInTheListBox;
			columnListBox.AddToTheListBox(m_currentColumn, m_currentColumn.Name);
			// Makes the new column current and shows it, so later edits in the details controls go
			// to it.
			fillInTheColumnWidgets(m_currentColumn);
		}

		/// <summary>
		/// A column now exists, so Next and Finish are enabled. The column set is marked changed
		/// before the column is made.
		/// </summary>
		private void columnListBox_OnAddClickButton(object sender, EventArgs e)
		{

			this.wizard1.NextButtonEnabled = true;
			this.wizard1.FinishButtonEnabled = true;
			m_userHasMadeChangesToAnyOfTheColumns = true;
			createAColumn();
		}

		/// <summary>
		/// After a move down, the moved column becomes current and takes the index carried by the
		/// event. This keeps Position in step with list order, which ToXML and the summary depend
		/// on.
		/// </summary>
		private void columnListBox_OnMoveDownListItemAfter(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
			m_currentColumn = (TableColumn)e.EventDataObject;
			m_currentColumn.Position = e.Index;
		}

		/// <summary>
		/// The column named in the "before" event takes the event's index, so both columns in a
		/// swap get new Positions.
		/// </summary>
		private void columnListBox_OnMoveDownListItemBefore(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
			TableColumn col = (TableColumn)e.EventDataObject;
			col.Position = e.Index;

		}

		/// <summary>
		/// Mirror of the move-down handler: the moved column becomes current and takes its new
		/// index as Position.
		/// </summary>
		private void columnListBox_OnMoveUpListItemAfter(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
			m_currentColumn = (TableColumn)e.EventDataObject;
			m_currentColumn.Position = e.Index;

		}

		/// <summary>
		/// Gives the column in the "before" event of a move up its new index.
		/// </summary>
		private void columnListBox_OnMoveUpListItemBefore(object sender, EventArgs ee)
		{
			IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
			TableColumn col = (TableColumn)e.EventDataObject;
			col.Position = e.Index;
		}

		/// <summary>
		/// Runs after a column is removed. When none are left, the TableColumn id counter is reset,
		/// the details are blanked and disabled, and Next and Finish are turned off. Otherwise the
		/// current column's Position is set to the selected index and the details are refreshed.
		/// </summary>
		private void columnListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{

			m_userHasMadeChangesToAnyOfTheColumns = true;
			if (m_cList.Count == 0)
			{
				TableColumn.m_id = 0;  // Reset the ID factory
				fillInTheColumnWidgets(null);
				wizard1.NextButtonEnabled = false;
				wizard1.FinishButtonEnabled = false;
				return;
			}
			m_currentColumn.Position = columnListBox.SelectedListBoxItemIndex;
			fillInTheColumnWidgets(m_currentColumn);

		}

		/// <summary>
		/// Copies a column into the detail controls, or clears and disables them for null. Setting
		/// these controls raises their change handlers, which write into m_currentColumn. Every
		/// caller therefore passes m_currentColumn itself or null. A change in the null check box
		/// also sets the dirty flag.
		/// </summary>
		private void fillInTheColumnWidgets(TableColumn col)
		{
			if (col != null)
			{
				columNameTextBox.Text = col.Name;
				allowNullCheckBox.Checked = col.Null;
				columndefcommentTextBox.Text = col.Comment;
				ibmdB2DataTypeWidget1.IBMDB2DataTypeDBTypeObject = col.Type;

				columnDetailsGroupBox.Enabled = true;
				// Finish follows the group box, so Finish is enabled only while a column is being
				// edited.
				wizard1.FinishButtonEnabled = columnDetailsGroupBox.Enabled;
				ActiproWizardObject.NextButtonEnabled = true;
				ActiproWizardObject.FinishButtonEnabled = true;
			}
			else
			{

				columNameTextBox.Text = null;
				allowNullCheckBox.Checked = false;
				// Emptied with "" rather than null: Mono raises TextChanged when an empty box is
				// set to null, and the handler writes to the (absent) current column.
				columndefcommentTextBox.Text = "";
				// A null type blanks the type widget. The group is then disabled, so the widget
				// cannot raise type changes that would need a current column.
				ibmdB2DataTypeWidget1.Type = null;
				columnDetailsGroupBox.Enabled = false;
				wizard1.FinishButtonEnabled = columnDetailsGroupBox.Enabled;
			}

		}

		/// <summary>
		/// After a removal, the list box reports a column that moved and its new index. That index
		/// becomes its Position. For example, with Positions 0, 1, 2 and position 1 removed, the
		/// old 2 gets index 1. Events with no column are ignored.
		/// </summary>
		private void columnListBox_OnRemoveShuffleUp(object sender, EventArgs ee)
		{
			//row is the item removed
			IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
			if (e.EventDataObject == null)
				return;

			TableColumn c = (TableColumn)e.EventDataObject;
			c.Position = e.Index;

		}


		/// <summary>
		/// Shows the newly selected column. Nothing happens when no row is selected (-1) or the
		/// event carries no column.
		/// </summary>
		private void columnListBox_OnSelectedItemChanged(object sender, EventArgs ee)
		{
			if (columnListBox.SelectedListBoxItemIndex == -1)
				return;
			IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
			if (e.EventDataObject == null)
				return;

			m_currentColumn = (TableColumn)e.EventDataObject;
			fillInTheColumnWidgets(m_currentColumn);

		}


		#endregion

		#region Events Column Definition Page

		/// <summary>
		/// Runs on every key except Tab, which only moves focus. It checks the name length and
		/// pushes the text into the list entry as the user types, then marks the columns changed so
		/// the key lists are rebuilt later.
		/// </summary>
		protected virtual void columNameTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			if (e.KeyCode.Equals(Keys.Tab))
				return;

			nameValidator(columNameTextBox,
				columnListBox,
				CNLS.loadString("ERR_COLUMN_NAME_TOO_LONG"),
				CNLS.loadString("ERR_TITLE_COLUMN_NAME_LONG"));

			m_userHasMadeChangesToAnyOfTheColumns = true;
		}

		/// <summary>
		/// Does nothing while the list is empty, since there is no entry to rename. Otherwise it
		/// enforces the length limit and passes the text to ReplaceTheListBoxEntry with a null old
		/// name.
		/// </summary>
		protected void nameValidator(System.Windows.Forms.TextBox field,
			IBMVSNetListBox listBox,
			string err,
			string title)
		{
			if (listBox.NumberOfItemsInTheListBox == 0)
				return;
			ValidateTheNameField(field, err, title);

			listBox.ReplaceTheListBoxEntry(field.Text, null, true);

		}

		/// <summary>
		/// Trims the text first; blank text is left alone. Over the limit, the field is cut to the
		/// trimmed first maxSQLIdentifierLength characters and a message is shown. For example,
		/// with a limit of 128, a 130-character name keeps its first 128. Virtual so subclasses can
		/// use other limits.
		/// </summary>
		protected virtual void ValidateTheNameField(TextBox field,
			string err, string title)
		{
			string text = field.Text;
			if (text == null)
				return;
			text = text.Trim();
			if (text == "")
				return;
			int maxSQLIdentifierLength = MaxCharsAllowed;
			// The schema box's AS400 flag replaces the connection limit with 30 characters.
			if (idSchemaNameComboBox.m_AS400)
				maxSQLIdentifierLength = 30;

			if (text.Length > maxSQLIdentifierLength)
			{
				field.Text = text.Substring(0, maxSQLIdentifierLength);
				MessageBox.Show(err, title);
			}
		}

		/// <summary>
		/// Writes nullability to the current column. A nullable column cannot be in a key, so this
		/// marks the columns changed.
		/// </summary>
		private void nullableCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			m_currentColumn.Null = allowNullCheckBox.Checked;
			m_userHasMadeChangesToAnyOfTheColumns = true;
		}


		/// <summary>
		/// Keeps the comment on the current column. The dirty flag is not set, because
		/// checkAndValidatePKs looks only at type and nullability.
		/// </summary>
		private void columndefcommentTextBox_TextChanged(object sender, System.EventArgs e)
		{
			m_currentColumn.Comment = columndefcommentTextBox.Text;
		}


		/// <summary>
		/// Replaces the current column's type with the changed type object and marks the columns
		/// changed, since type decides whether a column can be in a key.
		/// </summary>
		private IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType ibmdB2DataTypeWidget1_OnDataTypeAttributesChanged(object sender, IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType dtype)
		{
			m_currentColumn.Type = dtype;

			m_userHasMadeChangesToAnyOfTheColumns = true;
			return null;
		}


		/// <summary>
		/// A new SQL type also resets the value option to NONE and clears TypeValue, so a default
		/// or formula chosen for the old type is not kept.
		/// </summary>
		private void ibmdB2DataTypeWidget1_OnSQLTypeChanged(object sender, EventArgs e)
		{
			m_currentColumn.Type = ibmdB2DataTypeWidget1.IBMDB2DataTypeDBTypeObject;
			m_currentColumn.ValueOption = TableColumn.ColumnValueOptions.NONE;
			m_currentColumn.TypeValue = null;

			m_userHasMadeChangesToAnyOfTheColumns = true;
		}



		#endregion

		#region button event handlers

		/// <summary>
		/// Checks run in order: at least one column, then a non-blank table name. If both are
		/// missing, only the column message appears. Returns false after showing the first failure.
		/// </summary>
		public override bool IsOkToExit()
		{
			if (m_cList.Count == 0)
			{
				MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_COL_SPECIFIED"),
					CNLS.loadString("NO_COL_SPECIFIED"));
				return false;
			}


			if (idTableNameTextBox.Text == null || idTableNameTextBox.Text.Trim().Length == 0)
			{
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_TBLNAME_ERROR"),
					CNLS.loadString("NO_TBL_NAME_ERR_TITLE"));
				return false;
			}
			return true;

		}


		private void columnDefinitionsPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (m_cList.Count == 0)
			{
				// Leaving the column page needs at least one column. Cancelling the event keeps
				// the wizard on this page.
				MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_COL_SPECIFIED"), CNLS.loadString("NO_COL_SPECIFIED"));
				e.Cancel = true;
				return;
			}

			// Brings the key pages in line with any column edits before they are shown.
			checkAndValidatePKs();

		}

		//normalizeTheName
		public static string NormalizeTheName(string name, string postFix, int MaxCharsAllowed)
		{
			// Passes straight through to the shared Utilities routine, so the table, key and
			// default names use the same rule.
			return IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.NormalizeTheName(name, postFix, MaxCharsAllowed);
		}

		/// <summary>
		/// Syncs the key pages with the columns. It fills in a default key name, rebuilds
		/// m_cListByPosition and the foreign key grid's column list, and, only when the dirty flag
		/// is set, rebuilds the available lists. When rebuilding, it drops names of removed or
		/// ineligible columns from every key. Called when leaving the column page and before
		/// finishing.
		/// </summary>
		private void checkAndValidatePKs()
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;


			// The name is regenerated when it is blank or when the key option is off (text box
			// disabled). For table ORDERS, "ORDERS" plus "_PK" is formatted and then normalized to
			// MaxCharsAllowed.
			if (primaryKeyNameTextBox.Text == null || primaryKeyNameTextBox.Text.Trim().Length == 0 || !primaryKeyNameTextBox.Enabled)
			{
				primaryKeyNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(
					IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(idTableNameTextBox.Text) + PRIMARYKEYNAME);

				primaryKeyNameTextBox.Text = NormalizeTheName(primaryKeyNameTextBox.Text, PRIMARYKEYNAME, this.MaxCharsAllowed);

			}
			// SortedList.Add throws on a duplicate key, so the map must be emptied first. Two
			// columns sharing a Position would throw here too.
			m_cListByPosition.Clear();

			IEnumerator enumerator = m_cList.Keys.GetEnumerator();
			SortedList displayColumns = new SortedList();
			int i = 0;
			while (enumerator.MoveNext())
			{

				string colName = (string)enumerator.Current;
				// The foreign key grid gets the names numbered 0, 1, 2… in m_cList's sorted-name
				// order, not in Position order.
				displayColumns.Add(i++, colName);
				TableColumn col = (TableColumn)m_cList[colName];
				m_cListByPosition.Add(col.Position, col);
			}
			ibmvsDb2ForeignKeyWidget1.GridTableColumns = displayColumns;

			// Everytime in this next button handler, rewrite the pkAvail
			// column widget. It may seem redundant but the user could have changed the
			// column list box from previous page, by doing add remove or moving up or moving down the items.
			// We must sync the pkAvail and the columnListBox. If the pkAvail widgets syncing feature were better,
			// we wouldn't have to do this everytime back and next button is clicked on this page.
			if (m_userHasMadeChangesToAnyOfTheColumns)
			{
				// First clear all the widgets that a user might have made changes to the columns
				pkAvailableColumnsListView.Items.Clear();
				// Both available lists are refilled below from m_cList, so any stale entries are
				// cleared now.
				ukAvailableColumnsListView.Items.Clear();
				// Removed columns are dropped from the selected primary and unique key lists.
				for (int k = selectedPKColsListBox.Items.Count - 1; k >= 0; k--)
					if (!m_cList.Contains(selectedPKColsListBox.Items[k]))
						selectedPKColsListBox.Items.RemoveAt(k);
				// Goes backwards so that RemoveAt does not shift items the loop has not reached
				// yet.
				for (int k = selectedUKColumns.Items.Count - 1; k >= 0; k--)
					if (!m_cList.Contains(selectedUKColumns.Items[k]))
						selectedUKColumns.Items.RemoveAt(k);
				// Removes vanished columns from every unique key too, not only from the one being
				// shown. j runs backwards for the same reason as above.
				for (int k = 0; k < m_ukList.Count; k++)
				{
					KeyColumns ukey = (KeyColumns)m_ukList.GetByIndex(k);
					for (int j = ukey.Columns.Count - 1; j >= 0; j--)
						if (!m_cList.Contains(ukey.Columns.GetByIndex(j)))
							ukey.RemoveColumn((string)ukey.Columns.GetByIndex(j));
				}


				enumerator = m_cList.Keys.GetEnumerator();

				// We need to keep in mind that the unique key that might have this column added to it
				// before
				KeyColumns uKey = null;
				int keyIndex = -1;


				// rely only on m_cList for the synchronization to happen with the columns' names 
				while (enumerator.MoveNext())
				{
					string colName = (string)enumerator.Current;
					TableColumn col = (TableColumn)m_cList[colName];
					// BLOB, CLOB and DBCLOB columns and nullable columns cannot be key members.
					// They are dropped from the chosen primary key columns and from whatever
					// unique key holds them.
					if (col.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_BLOB) ||
						col.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_CLOB) ||
						col.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DBCLOB) ||
						col.Null)
					{
						if (selectedPKColsListBox.Items.Contains(colName))
							selectedPKColsListBox.Items.Remove(colName);

						// remove this column from the unique key it was added to
						if (checkToSeeIfItsAUniqueKey(colName, out uKey, out keyIndex))
						{
							if (selectedUKColumns.Items.Contains(colName))
								selectedUKColumns.Items.Remove(colName);
							uKey.RemoveColumn(colName);
						}

					}
					else // the column has to be NOT NULL, no BLOB Clob or DBClob
					// Either the item is not in any of the unique or primary key, or it is in only the primary key
					// or the item is not in both of those
					// or the item is in only the UniqueKeys and not in PrimaryKeys
					{
						// Eligible columns already chosen for the primary key stay only in the
						// selected list, so no column appears in both PK lists.
						if (!selectedPKColsListBox.Items.Contains(colName))
						{
							pkAvailableColumnsListView.Items.Add(colName);
						}

						// A column in any unique key is not offered as available again, so a
						// column can belong to only one unique key through these lists.
						if (!(checkToSeeIfItsAUniqueKey(colName, out uKey, out keyIndex)))
						{
							// if the item had not been added as a unique key, then add it to our available col listbox
							if (!selectedUKColumns.Items.Contains(colName))
							{
								ukAvailableColumnsListView.Items.Add(colName);

							}
						}

					} //else NOT(blob or clob or not null)


				} // While

				// Cleared so that going back and forward again skips the rebuild unless the
				// columns change again.
				m_userHasMadeChangesToAnyOfTheColumns = false;

			} // if m_userHasChangesToTheColumns
			Cursor.Current = cursor;
		}

		/// <summary>
		/// Returns false when the counts differ. Otherwise it requires every name in m_cList to be
		/// in l1.
		/// </summary>
		private bool twoListsSame(SortedList cList1, System.Windows.Forms.ListBox l1)
		{
			if (cList1.Count != l1.Items.Count)
				return false;
			IEnumerator enumerator = m_cList.Keys.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string colName = (string)enumerator.Current;
				if (!l1.Items.Contains(colName))
					return false;
			}
			return true;
		}
		#endregion

		#region Events for the Primary Key Definition - Methods for the Primary Key Page

		private void includePrimaryKeyRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turns the primary key widgets on exactly while "include primary key" is checked.
			disablePKWidgets(includePrimaryKeyRadioButton.Checked);

		}
		/// <summary>
		/// The argument is the enabled state: true turns every primary key widget on.
		/// </summary>
		private void disablePKWidgets(bool enable)
		{
			primaryKeyNameTextBox.Enabled = enable;
			pkAvailableColumnsListView.Enabled = enable;
			pkMoveRightButton.Enabled = enable;
			pkMoveLeftButton.Enabled = enable;
			pkMoveUpButton.Enabled = enable;
			pkMoveDownButton.Enabled = enable;
			selectedPKColsListBox.Enabled = enable;
		}
		/// <summary>
		/// Copies the selection into a name-sorted list first, because removing items from the list
		/// box changes SelectedItems during the loop. The items are appended in name order:
		/// selecting B then A adds A, then B.
		/// </summary>
		private void pkMoveRightButton_Click(object sender, System.EventArgs e)
		{
			SortedList sorted = new SortedList();
			int i;
			for (i = 0; i < pkAvailableColumnsListView.SelectedItems.Count; i++)
			{

				string item = pkAvailableColumnsListView.SelectedItems[i].ToString();
				sorted.Add(item, item);
			}
			for (i = 0; i < sorted.Count; i++)
			{
				string item = (string)sorted.GetByIndex(i);
				pkAvailableColumnsListView.Items.Remove(item);
				selectedPKColsListBox.Items.Add(item);
			}

		}
		/// <summary>
		/// Keyed by selection index, so items go back in selection order. The available list is
		/// sorted, so it orders them again.
		/// </summary>
		private void pkMoveLeftButton_Click(object sender, System.EventArgs e)
		{
			SortedList sortedList = new SortedList();

			int i;
			for (i = 0; i < selectedPKColsListBox.SelectedItems.Count; i++)
			{
				string item = (string)selectedPKColsListBox.SelectedItems[i];
				sortedList.Add(i, item);

			}
			for (i = 0; i < sortedList.Count; i++)
			{
				string item = (string)sortedList[i];
				selectedPKColsListBox.Items.Remove(item);
				pkAvailableColumnsListView.Items.Add(item);

			}
		}
		/// <summary>
		/// Works only for one selected item that is not already first. The item is removed, put
		/// back one place higher, and selected again. For example, the item at index 2 moves to
		/// index 1.
		/// </summary>
		private void pkMoveUpButton_Click(object sender, System.EventArgs e)
		{
			int index = selectedPKColsListBox.SelectedIndex;
			if (index == -1)
				return;

			if (index == 0)
				return;

			if (selectedPKColsListBox.SelectedItems.Count > 1)
				return;

			string item = (string)selectedPKColsListBox.Items[index];
			selectedPKColsListBox.Items.Remove(item);
			selectedPKColsListBox.Items.Insert(index - 1, item);
			selectedPKColsListBox.SelectedItem = item;

		}
		/// <summary>
		/// Mirror of move up: one selected item, not last, moves from index to index plus 1.
		/// </summary>
		private void pkMoveDownButton_Click(object sender, System.EventArgs e)
		{
			int index = selectedPKColsListBox.SelectedIndex;

			if (index == -1)
				return;

			if (index < selectedPKColsListBox.Items.Count - 1)
			{
				if (selectedPKColsListBox.SelectedItems.Count == 1)
				{
					string item = (string)selectedPKColsListBox.Items[index];
					selectedPKColsListBox.Items.Remove(item);
					selectedPKColsListBox.Items.Insert(index + 1, item);
					selectedPKColsListBox.SelectedItem = item;
				}
			}

		}

		/// <summary>
		/// Subscribed in InitializeComponent and left empty.
		/// </summary>
		private void primaryKeyPage_LostFocus(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Formats the typed tablespace name and writes it back. A new, non-blank name is also
		/// added to the choices so it can be picked again.
		/// </summary>
		private void tablespaceComboBox_LostFocus(object sender, System.EventArgs e)
		{
			string tbspace = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(tablespaceComboBox.Text);
			if (tbspace != null && tbspace.Trim().Length != 0 && !tablespaceComboBox.Items.Contains(tbspace))
				tablespaceComboBox.Items.Add(tbspace);
			tablespaceComboBox.Text = tbspace;
		}
		/// <summary>
		/// Builds m_primaryKeys from the selected list. It stays null when the key option is off or
		/// no columns are chosen. Columns are keyed 0, 1, 2… in list order, so the key's column
		/// order is the order the user arranged.
		/// </summary>
		internal void createThePrimaryKey()
		{
			if (!includePrimaryKeyRadioButton.Checked || selectedPKColsListBox.Items.Count == 0)
			{// Creates a primary key only when the user has clicked the option to include it
				m_primaryKeys = null;
				return;


			}
			m_primaryKeys = new KeyColumns(primaryKeyNameTextBox.Text, null, true, this.MaxCharsAllowed);

			for (int i = 0; i < selectedPKColsListBox.Items.Count; i++)
			{

				string name = (string)selectedPKColsListBox.Items[i];
				m_primaryKeys.Columns.Add(i, name);
			}

		}
		#endregion

		#region Event Handlers - Unique Keys



		/// <summary>
		/// A blank name leaves m_currentUniqueKeyName as it was and only clears the selected list.
		/// A name with no key gives null from the SortedList indexer, so the list is also left
		/// empty.
		/// </summary>
		private void setUpTheUkWidgets(string ukName)
		{
			KeyColumns uk = null;
			if (ukName != null && ukName.Trim().Length != 0)
			{
				m_currentUniqueKeyName = ukName;
				uk = (KeyColumns)m_ukList[m_currentUniqueKeyName];
			}
			fillInTheUkWidgets(uk);
		}
		/// <summary>
		/// Prepares the unique key page when the user leaves the primary key page. With no columns,
		/// the key widgets and Add/Remove buttons are disabled and the KeyColumns id counter is
		/// reset. Otherwise the buttons are enabled, and the column widgets are enabled only if at
		/// least one key exists.
		/// </summary>
		private void primaryKeyPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (m_cList.Count == 0)
			{
				// getting rid of the remainder of columns that still might be hanging around
				ukAvailableColumnsListView.Items.Clear();
				if (uniqueKeysComboBox.Items.Count == 0)
					makeUkWidgetsEnabled(false);

				fillInTheUkWidgets(null);
				// The selection is set with events suppressed, and setUpTheUkWidgets is then
				// called once directly.
				m_ignoreEvent = true;
				uniqueKeysComboBox.SelectedItem = m_currentUniqueKeyName;
				m_ignoreEvent = false;
				this.setUpTheUkWidgets(m_currentUniqueKeyName);
				uniqueKeysAddButton.Enabled = false;
				uniqueKeysRemoveButton.Enabled = false;
				KeyColumns.m_id = 0;  // Reset the ID factory
				return;
			}
			makeUkWidgetsEnabled(true);
			this.uniqueKeysAddButton.Enabled = true;
			this.uniqueKeysRemoveButton.Enabled = true;
			if (uniqueKeysComboBox.Items.Count != 0)
			{
				makeUkWidgetsEnabled(true);
				m_ignoreEvent = true;
				uniqueKeysComboBox.SelectedItem = m_currentUniqueKeyName;
				m_ignoreEvent = false;
				setUpTheUkWidgets(m_currentUniqueKeyName);
				return;
			}
			if (uniqueKeysComboBox.Items.Count == 0)
				makeUkWidgetsEnabled(false);
		}



		private void uniqueKeysComboBox_Enter(object sender, System.EventArgs e)
		{
			// Remembers the key name before any editing, so the lost-focus handler can tell
			// whether the user renamed it.
			m_currentUniqueKeyName = uniqueKeysComboBox.Text;


		}

		private void uniqueKeysComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_ignoreEvent)
				return;
			// The typed text is formatted the same way m_ukList keys are before the lookup.
			setUpTheUkWidgets(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(uniqueKeysComboBox.Text));

		}
		/// <summary>
		/// Renames the current unique key to the combo text. If that name already belongs to a key,
		/// the wizard switches to that key instead, so two keys never share a name. For example,
		/// renaming "A_UK" to "ORDERS_UK" replaces the combo entry and the m_ukList key and sets
		/// KeyColumns.Name.
		/// </summary>
		private void replaceTheUniqueKeyComboBoxEntry()
		{
			// That means that the user has selected an item in the combo box and then changed the name
			if (m_currentUniqueKeyName == null || m_currentUniqueKeyName.Trim().Length == 0)
			{
				m_currentUniqueKeyName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(uniqueKeysComboBox.SelectedText);
				return;
			}
			m_ignoreEvent = true;
			string newUkName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(uniqueKeysComboBox.Text);
			// Existing name: select that key and show its columns; no rename happens.
			if (m_ukList.Contains(newUkName))
			{
				uniqueKeysComboBox.SelectedItem = newUkName;
				m_currentUniqueKeyName = newUkName;
				KeyColumns uk = (KeyColumns)m_ukList[m_currentUniqueKeyName];
				fillInTheUkWidgets(uk);
				m_ignoreEvent = false;
				return;
			}
			// The old entry is removed from both the combo box and m_ukList and added back under
			// the new name.
			uniqueKeysComboBox.Items.Remove(m_currentUniqueKeyName);
			KeyColumns uniqueKey = (KeyColumns)m_ukList[m_currentUniqueKeyName];
			uniqueKeysComboBox.Items.Add(newUkName);
			uniqueKey.Name = newUkName;
			m_ukList.Remove(m_currentUniqueKeyName);
			m_ukList.Add(newUkName, uniqueKey);
			m_currentUniqueKeyName = newUkName;
			uniqueKeysComboBox.SelectedItem = newUkName;
			m_ignoreEvent = false;

		}

		/// <summary>
		/// Blank text is replaced by the previous name. If the formatted text equals the current
		/// name, nothing changes. Otherwise the key is renamed.
		/// </summary>
		private void uniqueKeysComboBox_LostFocus(object sender, System.EventArgs e)
		{
			if (uniqueKeysComboBox.Text == null || uniqueKeysComboBox.Text.Trim().Length == 0)
			{
				m_ignoreEvent = true;
				uniqueKeysComboBox.Text = m_currentUniqueKeyName;
				m_ignoreEvent = false;
				return;
			}
			uniqueKeysComboBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(uniqueKeysComboBox.Text);
			// if the typed in new name and the original name in the m_currentUniqueKeyName are the same, don't do a thing.
			if (m_currentUniqueKeyName.Equals(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(uniqueKeysComboBox.Text)))
				return;

			replaceTheUniqueKeyComboBoxEntry();
		}

		/// <summary>
		/// The first key is always created. After that, the current key must have columns before
		/// another is added. An empty existing key is reused instead of making another, so at most
		/// one empty key results from this button.
		/// </summary>
		private void uniqueKeysAddButton_Click(object sender, System.EventArgs e)
		{
			makeUkWidgetsEnabled(true);
			//no need to look through all keys to be empty before being able to add a unique keys before it
			//since all the selected columns are disabled in the available by the time we add a key the old one must have been
			//full.
			if (uniqueKeysComboBox.Items.Count == 0)
			{
				makeAnEntryInTheComboBox();
				return;
			}

			if (selectedUKColumns.Items.Count == 0)
				return;

			KeyColumns uk = null;
			for (int i = 0; i < m_ukList.Count; i++)
			{
				uk = (KeyColumns)m_ukList.GetByIndex(i);
				if (uk.Columns == null || uk.Columns.Count == 0)
				{
					uniqueKeysComboBox.SelectedItem = uk.Name;
					m_currentUniqueKeyName = uk.Name;
					return;
				}
			}

			makeAnEntryInTheComboBox();
		}
		/// <summary>
		/// Names the key from the typed text. If that text is blank or already used, the key is
		/// named from the parsed table name with the "_UK" suffix. The key is added to the combo
		/// box and m_ukList and made current, and the selected column list starts empty.
		/// </summary>
		private void makeAnEntryInTheComboBox()
		{
			// Suppresses the selection handler while the new entry is selected programmatically.
			m_ignoreEvent = true;
			makeUkWidgetsEnabled(true);

			string name = uniqueKeysComboBox.Text;
			KeyColumns uk;
			string postFix = null;
			if (name == null || name.Trim().Length == 0 || m_ukList.Contains(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(name)))
			{
				name = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(idTableNameTextBox.Text);
				postFix = UNIQUE_KEYS_NAME;


			}
			else
			{
				name = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(name);
				postFix = null;
			}

			uk = new KeyColumns(name, postFix, false, this.MaxCharsAllowed);
			uniqueKeysComboBox.Items.Add(uk.Name);
			uniqueKeysComboBox.SelectedItem = uk.Name;

			// Keyed by uk.Name, the same string the combo box shows, so lookups by combo text find
			// it.
			m_ukList.Add(uk.Name, uk);

			m_currentUniqueKeyName = uk.Name;

			// Clear any previous columns in the selected columns
			selectedUKColumns.Items.Clear();
			m_ignoreEvent = false;
		}

		/// <summary>
		/// Gives the generated-code view its title and shows the table name in its status bar. The
		/// code text comes from GetCode.
		/// </summary>
		protected override string SummaryPageShowGeneratedCodeClick(out string title, out string statusBarNameOfCode)
		{
			title = CNLS.loadString("GENERATED_CODE");
			statusBarNameOfCode = idTableNameTextBox.Text;
			return GetCode();

		}



		/// <summary>
		/// Puts a deleted key's columns back in the available list, so they can be chosen for
		/// another key.
		/// </summary>
		private void restoreColsInTheListBox(KeyColumns uk)
		{
			System.Collections.SortedList cols = uk.Columns;
			for (int i = 0; i < cols.Count; i++)
			{
				ukAvailableColumnsListView.Items.Add(cols.GetByIndex(i));

			}

		}
		/// <summary>
		/// Deletes the key named in the combo box and returns its columns to the available list.
		/// After the last key is removed, the id counter is reset and the widgets are cleared and
		/// disabled. Otherwise the first remaining key, in name order, is shown.
		/// </summary>
		private void uniqueKeysRemoveButton_Click(object sender, System.EventArgs e)
		{

			if (uniqueKeysComboBox.Text == null || uniqueKeysComboBox.Text.Trim().Length == 0)
				return;
			if (uniqueKeysComboBox.Items.Count == 0)
			{
				makeUkWidgetsEnabled(false);
				return;
			}
			string ukName = uniqueKeysComboBox.Text.Trim();
			// If the text names no known key or nothing is selected, the text is cleared instead
			// of deleting anything.
			if (m_ukList.Count == 0 || !m_ukList.Contains(ukName) || uniqueKeysComboBox.SelectedIndex == -1)
			{
				m_ignoreEvent = true;
				m_currentUniqueKeyName = null;
				if (m_ukList.Count == 0)
					makeUkWidgetsEnabled(false);
				uniqueKeysComboBox.Text = m_currentUniqueKeyName;
				m_ignoreEvent = false;
				return;
			}
			this.uniqueKeysAddButton.Enabled = true;
			restoreColsInTheListBox((KeyColumns)m_ukList[ukName]);
			selectedUKColumns.Items.Clear();
			m_ukList.Remove(ukName);
			uniqueKeysComboBox.Items.Remove(ukName);
			if (m_ukList.Count == 0)
			{
				KeyColumns.m_id = 0;  // Reset the ID factory
				fillInTheUkWidgets(null);
				makeUkWidgetsEnabled(false);
				m_currentUniqueKeyName = null;
				uniqueKeysComboBox.Text = m_currentUniqueKeyName;
			}
			else
			{
				KeyColumns uk = (KeyColumns)m_ukList.GetByIndex(0);

				m_currentUniqueKeyName = uk.Name;
				uniqueKeysComboBox.Text = uk.Name;
				fillInTheUkWidgets(uk);
			}




		}
		/// <summary>
		/// Lists the key's columns in the order of their integer position keys. A null key leaves
		/// the list empty.
		/// </summary>
		private void fillInTheUkWidgets(KeyColumns uk)
		{
			selectedUKColumns.Items.Clear();
			if (uk == null)
				return;
			System.Collections.IEnumerator cols = uk.Columns.Keys.GetEnumerator();
			while (cols.MoveNext())
			{
				string colName = (string)uk.Columns[cols.Current];
				selectedUKColumns.Items.Add(colName);
			}
		}

		/// <summary>
		/// Moves the selected available columns into the current key in selection order. It then
		/// rewrites the key's columns as positions 0, 1, 2… from the selected list. With no key
		/// selected, only the list boxes change.
		/// </summary>
		private void ukMoveRightButton_Click(object sender, System.EventArgs e)
		{
			int i;
			System.Collections.SortedList sortedList = new System.Collections.SortedList();
			for (i = 0; i < ukAvailableColumnsListView.SelectedItems.Count; i++)
			{
				string item = (string)ukAvailableColumnsListView.SelectedItems[i];
				sortedList.Add(i, item);
			}
			int j;
			for (j = 0; j < sortedList.Count; j++)
			{
				string item = (string)sortedList[j];
				ukAvailableColumnsListView.Items.Remove(item);
				selectedUKColumns.Items.Add(item);
			}
			if (m_ukList.Count == 0 || uniqueKeysComboBox.SelectedIndex == -1)
				return;
			KeyColumns uk = (KeyColumns)m_ukList[m_currentUniqueKeyName];
			uk.Columns.Clear();
			for (i = 0; i < selectedUKColumns.Items.Count; i++)
				uk.Columns.Add(i, selectedUKColumns.Items[i]);
			// if it is an empty key, enable the uniquekeysadd button - note that the first unique key must always be empty to be able
			// to add another key - this is the requirement
			if (ukAvailableColumnsListView.Items.Count == 0)
			{
				this.uniqueKeysAddButton.Enabled = false;
				return;
			}

			this.uniqueKeysAddButton.Enabled = true;

		}

		/// <summary>
		/// Needs a selected key. It moves the selected columns back to the available list and
		/// rewrites the key's positions from what remains. Add is re-enabled because columns are
		/// available again.
		/// </summary>
		private void ukmoveLeftButton_Click(object sender, System.EventArgs e)
		{
			if (uniqueKeysComboBox.SelectedIndex == -1)
				return;
			//Behind the unique keys add button is always enabled after removing the list with this method
			this.uniqueKeysAddButton.Enabled = true;
			System.Collections.SortedList sorted = new System.Collections.SortedList();
			int i;
			for (i = 0; i < selectedUKColumns.SelectedItems.Count; i++)
			{
				string item = (string)selectedUKColumns.SelectedItems[i];
				sorted.Add(i, item);
			}

			int j;
			for (j = 0; j < sorted.Count; j++)
			{
				string item = (string)sorted[j];
				selectedUKColumns.Items.Remove(item);
				ukAvailableColumnsListView.Items.Add(item);

			}
			if (m_ukList.Count == 0)
			{
				selectedUKColumns.Items.Clear();
				return;
			}
			KeyColumns uk = (KeyColumns)m_ukList[m_currentUniqueKeyName];
			uk.Columns.Clear();
			for (i = 0; i < selectedUKColumns.Items.Count; i++)
				uk.Columns.Add(i, selectedUKColumns.Items[i]);

		}


		/// <summary>
		/// Single selection only, and not at the top. After the swap, the whole column map of the
		/// key is rebuilt, so positions keep matching the list.
		/// </summary>
		private void ukMoveUpButton_Click(object sender, System.EventArgs e)
		{
			if (selectedUKColumns.SelectedIndex == 0)
				return;
			if (selectedUKColumns.SelectedIndex == -1)
				return;
			if (selectedUKColumns.SelectedItems.Count > 1)
				return;
			int index = selectedUKColumns.SelectedIndex;
			string item = (string)selectedUKColumns.Items[index];
			selectedUKColumns.Items.Remove(item);
			selectedUKColumns.Items.Insert(index - 1, item);
			selectedUKColumns.SelectedItem = item;
			KeyColumns uk = (KeyColumns)m_ukList[m_currentUniqueKeyName];
			uk.Columns.Clear();

			for (int i = 0; i < selectedUKColumns.Items.Count; i++)
				uk.Columns.Add(i, selectedUKColumns.Items[i]);

		}

		private void ukMoveDownButton_Click(object sender, System.EventArgs e)
		{
			// Checked before the -1 test. With nothing selected, -1 + 1 is 0, so only an empty
			// list returns here and the next test catches the rest.
			if ((selectedUKColumns.SelectedIndex + 1) >= selectedUKColumns.Items.Count)
				return;
			if (selectedUKColumns.SelectedIndex == -1)
				return;
			if (selectedUKColumns.SelectedItems.Count > 1)
				return;
			int index = selectedUKColumns.SelectedIndex;
			string item = (string)selectedUKColumns.Items[index];
			selectedUKColumns.Items.Remove(item);
			selectedUKColumns.Items.Insert(index + 1, item);
			selectedUKColumns.SelectedItem = item;
			KeyColumns uk = (KeyColumns)m_ukList[m_currentUniqueKeyName];
			uk.Columns.Clear();

			for (int i = 0; i < selectedUKColumns.Items.Count; i++)
				uk.Columns.Add(i, selectedUKColumns.Items[i]);
		}



		#endregion


		#region Events Script Option Page


		/// <summary>
		/// Subscribed in InitializeComponent and left empty.
		/// </summary>
		private void uniqueKeysPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}

		private void checkConstraintsButton_Click(object sender, System.EventArgs e)
		{
			// Modal. The constraints entered stay in the dialog and are read through
			// GetCheckConstraintList.
			m_tableCheckConstraintsDlg.ShowDialog();
		}


		#endregion

		#region helper methods
		private void makeUkWidgetsEnabled(bool enable)
		{
			// Covers the column lists and arrow buttons only. The combo box and the Add/Remove
			// buttons are set by the callers.
			selectedUKColumns.Enabled = enable;
			ukmoveLeftButton.Enabled = enable;
			ukMoveRightButton.Enabled = enable;
			ukMoveUpButton.Enabled = enable;
			ukMoveDownButton.Enabled = enable;
			ukAvailableColumnsListView.Enabled = enable;
		}
		#endregion

		/// <summary>
		/// Loads the localized text for buttons, pages and controls, then copies captions and label
		/// texts into accessibility names. The copies read label Text, so they must come after the
		/// loads above.
		/// </summary>
		public override void NLSize()
		{
			wizard1.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
			wizard1.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
			wizard1.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
			wizard1.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
			wizard1.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");

			//Pages
			WelcomePageTitleDescLabel.Text = CNLS.loadString("TABLE_WIZ_WELCOME_PAGE_CAPTION");
			WelcomePageDescriptionLabel.Text = CNLS.loadString("TABLE_WIZ_WELCOME_PAGE_DESC");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("WIZ_WELCOME_DETAIL2", WelcomePageClickNextToContinueLabel);

			identificationPage.PageCaption = CNLS.loadString("TABLE_WIZ_IDENTIFICATION_PAGE_CAPTION");
			identificationPage.PageDescription = CNLS.loadString("TABLE_WIZ_IDENTIFICATION_PAGE_DESC");
			idSchemaNameLabel.Text = CNLS.loadString("INDX_WIZ_SCHEMA_NAME");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_TABLENAME", idTableNameLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_TABLE_SPACE", tableSpaceLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_COMMENT", idCommentLabel);


			columnDefinitionsPage.PageCaption = CNLS.loadString("TABLE_WIZ_COLUMN_DEFINITION_PAGE_CAPTION");
			columnDefinitionsPage.PageDescription = CNLS.loadString("TABLE_WIZ_COLUMN_DEFINITION_PAGE_DESC");
			columnListBox.ListBoxLabel = CNLS.loadString("TABLE_WIZ_COLUMNS_LIST_BOX");
			columnListBox.AddButtonText = CNLS.loadString("CTL_ADD_BTN_LBL_TEXT");
			columnListBox.RemoveButtonText = CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_COLUMN_DETAILS", columnDetailsGroupBox);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_COLUMN_NAME", columnNameLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_ALLOW_NULL", allowNullCheckBox);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_COMMENT", columndefcommentLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_VALUE_OPTIONS", valueOptionsButton);
			ibmdB2DataTypeWidget1.Type = CNLS.loadString("TABLE_WIZ_DATATYPE");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_VALUE_OPTIONS", valueOptionsButton);


			primaryKeyPage.PageCaption = CNLS.loadString("TABLE_WIZ_PRIMARY_KEY_PAGE_CAPTION");
			primaryKeyPage.PageDescription = CNLS.loadString("TABLE_WIZ_PRIMARY_KEY_PAGE_DESC");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_NO_PRIMARY_KEY", noPrimaryKeyRadioButton);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_INCLUDE_PRIMARY_KEY", includePrimaryKeyRadioButton);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_PRIMARY_KEY_NAME", primaryKeyNameLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_AVAIL_COLUMNS", primaryKeyAvailableColumnsLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_SELECTED_COLUMNS", primaryKeySelectedColumnsLabel);

			uniqueKeysPage.PageCaption = CNLS.loadString("TABLE_WIZ_UNIQUE_KEYS_PAGE_CAPTION");
			uniqueKeysPage.PageDescription = CNLS.loadString("TABLE_WIZ_UNIQUE_KEYS_PAGE_DESC");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_UNIQUE_KEYS", uniqueKeysLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("CTL_ADD_BTN_LBL_TEXT", uniqueKeysAddButton);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("CTL_REMOVE_BTN_LBL_TEXT", uniqueKeysRemoveButton);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_AVAIL_COLUMNS", uKAvailableColumnsLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("INDX_WIZ_SELECTED_COLUMNS", uKSelectedColumnsLabel);


			foreignKeysPage.PageCaption = CNLS.loadString("TABLE_WIZ_FOREIGN_KEYS_PAGE_CAPTION");
			foreignKeysPage.PageDescription = CNLS.loadString("TABLE_WIZ_FOREIGN_KEYS_PAGE_DESC");

			scriptOptionsPage.PageCaption = CNLS.loadString("TABLE_WIZ_SCRIPT_OPTIONS_PAGE_CAPTION");
			scriptOptionsPage.PageDescription = CNLS.loadString("TABLE_WIZ_SCRIPT_OPTIONS_PAGE_DESC");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_CHECK_CONSTRAINTS", checkConstraintsButton);

			summaryPage.PageCaption = CNLS.loadString("INDX_WIZ_PAGE4_CAPTION");
			summaryPage.PageDescription = CNLS.loadString("INDX_WIZ_SUMMARY_PAGE_DESC");
			//Project selection page

			ProjectSelectionPage.PageCaption = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
			ProjectSelectionPage.PageDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_DESC");

			// Widgets in the Pages
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_DROP_TABLE", scriptOptionWidget.GenDropStmnt);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TABLE_WIZ_GRANT_PERMISSION", scriptOptionWidget.GrantPermStmnt);

			ukmoveLeftButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_LEFT_ARROW");
			ukmoveLeftButton.AccessibleName = ukmoveLeftButton.AccessibleDescription;
			ukMoveRightButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_RIGHT_ARROW");
			ukMoveRightButton.AccessibleName = ukMoveRightButton.AccessibleDescription;
			ukMoveUpButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
			ukMoveUpButton.AccessibleName = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
			ukMoveDownButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_DOWN_ARROW");
			ukMoveDownButton.AccessibleName = ukMoveDownButton.AccessibleDescription;

			pkMoveLeftButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_LEFT_ARROW");
			pkMoveLeftButton.AccessibleName = pkMoveLeftButton.AccessibleDescription;
			pkMoveRightButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_RIGHT_ARROW");
			pkMoveRightButton.AccessibleName = pkMoveRightButton.AccessibleDescription;
			pkMoveUpButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
			pkMoveUpButton.AccessibleName = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
			pkMoveDownButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_DOWN_ARROW");
			pkMoveDownButton.AccessibleName = pkMoveDownButton.AccessibleDescription;

			//Accessibility

			//pages

            identificationPage.AccessibleName = this.identificationPage.PageCaption;
			identificationPage.AccessibleDescription = this.identificationPage.PageDescription;

			wizardWelcomePage1.AccessibleName = this.wizardWelcomePage1.PageCaption;
			wizardWelcomePage1.AccessibleDescription = this.wizardWelcomePage1.PageDescription;
			columnDefinitionsPage.AccessibleName = columnDefinitionsPage.PageCaption;
			columnDefinitionsPage.AccessibleDescription = columnDefinitionsPage.PageDescription;


			primaryKeyPage.AccessibleDescription = primaryKeyPage.PageDescription;
			primaryKeyPage.AccessibleName = primaryKeyPage.PageCaption;

			uniqueKeysPage.AccessibleName = uniqueKeysPage.PageCaption;
			uniqueKeysPage.AccessibleDescription = uniqueKeysPage.PageDescription;

			foreignKeysPage.AccessibleName = foreignKeysPage.PageCaption;
			foreignKeysPage.AccessibleDescription = foreignKeysPage.PageDescription;

			scriptOptionsPage.AccessibleName = scriptOptionsPage.PageCaption;
			scriptOptionsPage.AccessibleDescription = scriptOptionsPage.PageDescription;

			ProjectSelectionPage.AccessibleName = ProjectSelectionPage.PageCaption;
			ProjectSelectionPage.AccessibleDescription = ProjectSelectionPage.PageDescription;

			summaryPage.AccessibleName = summaryPage.PageCaption;
			summaryPage.AccessibleDescription = summaryPage.PageDescription;

			//widgets
			idSchemaNameComboBox.AccessibleDescription = idSchemaNameLabel.Text;
			// The schema box's inner combo gets the same accessible text, so screen readers reach
			// it as well as the wrapper.
			idSchemaNameComboBox.AccessibleName = idSchemaNameLabel.Text;
			idSchemaNameComboBox.SchemaBoxComboBox.AccessibleDescription = idSchemaNameLabel.Text;
			idSchemaNameComboBox.SchemaBoxComboBox.AccessibleName = idSchemaNameLabel.Text;

			idTableNameTextBox.AccessibleDescription = idTableNameLabel.Text;
			tablespaceComboBox.AccessibleDescription = tableSpaceLabel.Text;
			tablespaceComboBox.AccessibleName = tableSpaceLabel.Text;
			idCommentTextBox.AccessibleDescription = idCommentLabel.Text;
			idCommentTextBox.AccessibleName = idCommentLabel.Text;

			columNameTextBox.AccessibleDescription = columnNameLabel.Text;
			columNameTextBox.AccessibleName = columnNameLabel.Text;
			allowNullCheckBox.AccessibleDescription = allowNullCheckBox.Text;
			allowNullCheckBox.AccessibleName = allowNullCheckBox.Text;
			columndefcommentTextBox.AccessibleDescription = CNLS.loadString("INDX_WIZ_COMMENT");
			columndefcommentTextBox.AccessibleName = CNLS.loadString("INDX_WIZ_COMMENT");
			valueOptionsButton.AccessibleDescription = valueOptionsButton.Text;
			valueOptionsButton.AccessibleName = valueOptionsButton.Text;


			noPrimaryKeyRadioButton.AccessibleDescription = noPrimaryKeyRadioButton.Text;
			noPrimaryKeyRadioButton.AccessibleName = noPrimaryKeyRadioButton.Text;
			includePrimaryKeyRadioButton.AccessibleDescription = includePrimaryKeyRadioButton.Text;
			includePrimaryKeyRadioButton.AccessibleName = includePrimaryKeyRadioButton.Text;
			primaryKeyNameTextBox.AccessibleDescription = primaryKeyNameLabel.Text;
			primaryKeyNameTextBox.AccessibleName = primaryKeyNameLabel.Text;
			pkAvailableColumnsListView.AccessibleDescription = primaryKeyAvailableColumnsLabel.Text;
			pkAvailableColumnsListView.AccessibleName = primaryKeyAvailableColumnsLabel.Text;
			pkAvailableColumnsListView.AccessibleRole = AccessibleRole.List;
			selectedPKColsListBox.AccessibleDescription = primaryKeySelectedColumnsLabel.Text;
			selectedPKColsListBox.AccessibleName = primaryKeySelectedColumnsLabel.Text;
			selectedPKColsListBox.AccessibleRole = AccessibleRole.List;

			uniqueKeysComboBox.AccessibleDescription = uniqueKeysLabel.Text;
			uniqueKeysComboBox.AccessibleName = uniqueKeysLabel.Text;
			ukAvailableColumnsListView.AccessibleDescription = uKAvailableColumnsLabel.Text;
			ukAvailableColumnsListView.AccessibleName = uKAvailableColumnsLabel.Text;
			ukAvailableColumnsListView.AccessibleRole = AccessibleRole.List;
			selectedUKColumns.AccessibleDescription = uKSelectedColumnsLabel.Text;
			selectedUKColumns.AccessibleName = uKSelectedColumnsLabel.Text;
			selectedUKColumns.AccessibleRole = AccessibleRole.List;

			checkConstraintsButton.AccessibleDescription = checkConstraintsButton.Text;
			checkConstraintsButton.AccessibleName = checkConstraintsButton.Text;

			uniqueKeysRemoveButton.AccessibleDescription = uniqueKeysRemoveButton.Text;
			uniqueKeysRemoveButton.AccessibleName = uniqueKeysRemoveButton.Text;
			uniqueKeysAddButton.AccessibleDescription = uniqueKeysAddButton.Text;
			uniqueKeysAddButton.AccessibleName = uniqueKeysAddButton.Text;

			checkConstraintsButton.AccessibleDescription = checkConstraintsButton.Text;
			checkConstraintsButton.AccessibleName = checkConstraintsButton.Text;



			// The import button's text and accessible names all come from one resource string.
			ImportButton.Text = CNLS.loadString("TABLE_IMPORTING");
			ImportButton.AccessibleDescription = CNLS.loadString("TABLE_IMPORTING");
			ImportButton.AccessibleName = CNLS.loadString("TABLE_IMPORTING");
		}

		/// <summary>
		/// Prepares the wizard for use. It registers help, sets identifier limits, resets the id
		/// counters and picks a default table name. It hooks the lost-focus handlers, loads
		/// tablespaces from the server, and creates the dialogs and key lists. Finally it binds
		/// m_cList to the column list box and starts with the key widgets disabled.
		/// </summary>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			
			HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.wizardWelcomePage1, "vs.ibmdb.table");
            HelpHelper.RegisterDynamicHelp(this.identificationPage, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.columnDefinitionsPage, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.primaryKeyPage, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.uniqueKeysPage, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.foreignKeysPage, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.scriptOptionsPage, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.ProjectSelectionPage, "vs.ibmdb.table");
			HelpHelper.RegisterDynamicHelp(this.summaryPage, "vs.ibmdb.table");
			ModelConn mConn = db2vcxml.XmlObjectUtil.setModelConnFromNode(this.DataConnectionXML);
			if (manager != null)
			{
			    // The connection's identifier length replaces the default 128 only when a manager
			    // is given.
			    MaxCharsAllowed = GUtilities.GetTheDefaultSQLIdentifierLength(this.DataConnectionXML);
			}
			primaryKeyNameTextBox.MaxLength = MaxCharsAllowed;
			columNameTextBox.MaxLength = IBMVSDesignerUtilities.GetTheDefaultColumnNameLength(this.DataConnectionXML);
			idTableNameTextBox.MaxLength = MaxCharsAllowed;
			uniqueKeysComboBox.MaxLength = MaxCharsAllowed;
			// The id counters are static, so a new wizard starts numbering columns and keys again.
			KeyColumns.m_id = 0;  // Reset the ID factory
			TableColumn.m_id = 0;
			M_TBL_NUM = M_TBL_NUM + 1;
			// A process-wide counter, so wizards opened one after another get TABLE1, TABLE2 and
			// so on.
			this.idTableNameTextBox.Text = DEFAULT_TABLE_NAME + M_TBL_NUM;

			ibmvsDb2ForeignKeyWidget1.ParentTableName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(this.idTableNameTextBox.Text);
			m_db2ParserAnalyzer = new DB2SQLParserAnalyzer(base.DataConnectionXML);
			idTableNameTextBox.LostFocus += new System.EventHandler(idTableNameTextBox_LostFocus);
			primaryKeyNameTextBox.LostFocus += new System.EventHandler(primaryKeyNameTextBox_LostFocus);
			TableColumn.m_id = 0;
			this.CodeGenerator = new IBMVSCreateTableCodeGenerator();
			// The foreign key widget keeps its data under LIST_OF_FOREIGN_KEYS below this wizard's
			// root tag.
			ibmvsDb2ForeignKeyWidget1.Initialize(XMLManagerRootTagName + "/LIST_OF_FOREIGN_KEYS", this, base.UserData);
			// Retrieve the list of tablespaces and populate it
			Model model = Model.createMaster(null);
			// Asks the server for its tablespaces as XML. Each TABLESPACE/TBSPACE value under
			// /TABLESPACES is formatted, and blank or repeated names are skipped.
			string xmlstr = model.getServerObjects(ObjectType.TABLESPACE, new Filter(),
				mConn.ConnName, true, false);
			if (xmlstr != null && xmlstr.Trim().Length != 0)
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.LoadXml(xmlstr);
				XmlNode tblSpaceNode = xDoc.SelectSingleNode("/TABLESPACES");
				if (tblSpaceNode != null)
				{
					XmlNodeList tablespTables = tblSpaceNode.SelectNodes("TABLESPACE");
					if (tablespTables != null)
					{
						foreach (XmlNode tbXmlNode in tablespTables)
						{
							string tbspace = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(
							IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(tbXmlNode, "TBSPACE"));
							if (tbspace != null && tbspace.Trim().Length != 0 && !tablespaceComboBox.Items.Contains(tbspace))
								tablespaceComboBox.Items.Add(tbspace);
						}
					}
				}
			}
			// No tablespace is preselected, even when choices were loaded.
			tablespaceComboBox.Text = null;
			tablespaceComboBox.LostFocus += new System.EventHandler(tablespaceComboBox_LostFocus);


			m_ValueOptionsDlg = new TableValueOptions();
			m_AdvDlg = new TableAdvancedOptions();
			m_tableCheckConstraintsDlg = new TableCheckConstraints(this.DataConnectionXML);
			columNameTextBox.LostFocus += new System.EventHandler(columNameTextBox_LostFocus);
			uniqueKeysComboBox.LostFocus += new System.EventHandler(uniqueKeysComboBox_LostFocus);
			// Created here, after the handlers were hooked. A column or key event before this
			// point would find them null.
			m_cList = new SortedList();
			m_cListByPosition = new SortedList();
			m_ukList = new SortedList();
			makeUkWidgetsEnabled(false);
			// The list box adds and removes columns through this collection, which is why m_cList
			// never gets Add calls in this class.
			columnListBox.ListBoxItemObjectCollection = m_cList;
			disablePKWidgets(false);
			this.idSchemaNameComboBox.PopulateTheSchemaComboBox(this.DataConnectionXML);
		}



		/// <summary>
		/// Formats the table name shown. The foreign key widget is given the parsed form as the
		/// parent table name.
		/// </summary>
		private void idTableNameTextBox_LostFocus(object sender, EventArgs e)
		{
			idTableNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(idTableNameTextBox.Text);
			ibmvsDb2ForeignKeyWidget1.ParentTableName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(this.idTableNameTextBox.Text);
		}

		/// <summary>
		/// Shows the key name in formatted form once the user leaves the box.
		/// </summary>
		private void primaryKeyNameTextBox_LostFocus(object sender, EventArgs e)
		{
			primaryKeyNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(primaryKeyNameTextBox.Text);
		}

		/// <summary>
		/// Shows a new advanced-options dialog each time it runs.
		/// </summary>
		private void advancedOptionsbutton_Click(object sender, System.EventArgs e)
		{
			TableAdvancedOptions advDlg = new TableAdvancedOptions();
			advDlg.ShowDialog();
		}



		/// <summary>
		/// Commits a column rename. Blank text puts the old name back. Otherwise
		/// ReplaceTheListBoxEntry decides; on success the name is replaced in the chosen primary
		/// key list, the shown unique key list and every unique key's column map, keeping
		/// positions. The available lists are left to checkAndValidatePKs.
		/// </summary>
		private void columNameTextBox_LostFocus(object sender, EventArgs e)
		{

			columNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(columNameTextBox.Text);
			if (columNameTextBox.Text == null
				|| columNameTextBox.Text.Trim().Equals(""))
			{

				// Setting the name to "" will mess up ReplaceTheListBoxEntry, so just
				// change the text of the widget to the current column name.
				this.columNameTextBox.Text = m_currentColumn.Name;
				columnListBox.ReplaceTheListBoxEntry(columNameTextBox.Text, null, true);
				return;
			}

			// Store the old name
			string oldName = m_currentColumn.Name;

			// The false argument and the old name make this a real rename. A false result means
			// the list box refused the name, and the old name is put back in the else branch.
			if (columnListBox.ReplaceTheListBoxEntry(columNameTextBox.Text, oldName, false))
			{
				// We need to replace the column name for primary key, Unique key.

				//setting up the new name before doing a check on the all valid items in the primary keys etc
				m_currentColumn.Name = columNameTextBox.Text;

				if (selectedPKColsListBox.Items.Contains(oldName))
				{
					// Reinserted at the same index, so the primary key column order does not
					// change.
					int index = selectedPKColsListBox.Items.IndexOf(oldName);
					selectedPKColsListBox.Items.Remove(oldName);
					selectedPKColsListBox.Items.Insert(index, m_currentColumn.Name);
				}
				if (selectedUKColumns.Items.Contains(oldName))
				{
					int index = selectedUKColumns.Items.IndexOf(oldName);
					selectedUKColumns.Items.Remove(oldName);
					selectedUKColumns.Items.Insert(index, m_currentColumn.Name);
				}
				// A name still in the available list belongs to no key, so the search is skipped
				// for it.
				if (!ukAvailableColumnsListView.Items.Contains(oldName))
				{
					// Matching maps are gathered first and changed afterwards, because changing a
					// SortedList while enumerating it throws InvalidOperationException.
					ArrayList a = new ArrayList();

					IEnumerator enumerator = m_ukList.Keys.GetEnumerator();
					while (enumerator.MoveNext())
					{
						KeyColumns key = m_ukList[enumerator.Current] as KeyColumns;
						IEnumerator columnEnumerator = key.Columns.Keys.GetEnumerator();
						while (columnEnumerator.MoveNext())
						{
							string name = (string)key.Columns[columnEnumerator.Current];
							if (name.Equals(oldName))
								a.Add(key.Columns);
						}
					}
					//used so the key will show up in the right order when replaced

					foreach (SortedList sorted in a)
					{
						// Removed and re-added under the same position key, so order is kept. For
						// example, {0:"ID",1:"CODE"} renaming CODE to SKU gives {0:"ID",1:"SKU"}.
						int index = sorted.IndexOfValue(oldName);
						int position = (int)sorted.GetKey(index);
						sorted.Remove(position);
						sorted.Add(position, m_currentColumn.Name);
					}
				}

			}
			else
			{
				// This change is as a result of the ReplaceTheListBoxEntry detecting a duplicate and rejecting the user's desire.
				columNameTextBox.Text = m_currentColumn.Name; // Column name was old name.
			}
		}

		/// <summary>
		/// The foreign key widgets start enabled only when foreign keys already exist. Combo
		/// entries with no matching key are removed, going backwards so indexes stay valid, with
		/// the selection handler suppressed.
		/// </summary>
		private void uniqueKeysPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (ibmvsDb2ForeignKeyWidget1.ListOfForeignKeys.Count == 0)
				ibmvsDb2ForeignKeyWidget1.EnableFKWidgets(false);
			else
				ibmvsDb2ForeignKeyWidget1.EnableFKWidgets(true);
			m_ignoreEvent = true;
			for (int i = uniqueKeysComboBox.Items.Count - 1; i >= 0; i--)
			{
				string keyName = (string)uniqueKeysComboBox.Items[i];
				if (!(m_ukList.Contains(keyName)))
				{
					uniqueKeysComboBox.Items.Remove(keyName);

				}

			}
			m_ignoreEvent = false;

		}

		/// <summary>
		/// Creates the nodes that ToXML and FromXML read and write by name. ADVANCED_VALUE_OPTIONS
		/// gets the type, value and identity sub-nodes.
		/// </summary>
		protected override void InitializeTheMasterDomModel(string xPath)
		{

			base.CreateAndAppendNode("TABLE_NAME", null);
			base.CreateAndAppendNode("SCHEMA_NAME", null);
			base.CreateAndAppendNode("TABLE_SPACE", null);
			base.CreateAndAppendNode("COMMENT", null);
			base.CreateAndAppendNode("COLUMNS", null);
			base.CreateAndAppendNode("PRIMARY_KEY", null);
			base.CreateAndAppendNode("UNIQUE_KEYS", null);
			base.CreateAndAppendNode("LIST_OF_FOREIGN_KEYS", null);
			XmlNode advValOptions = base.CreateAndAppendNode("ADVANCED_VALUE_OPTIONS", null);
			base.CreateAndAppendNode("TYPE", advValOptions);
			base.CreateAndAppendNode("VALUE", advValOptions);
			base.CreateAndAppendNode("IDENTITY_INITIAL_VALUE", advValOptions);
			base.CreateAndAppendNode("IDENTITY_INCREMENT_VALUE", advValOptions);
			base.CreateAndAppendNode("IDENTITY_MAINTAIN_CACHE", advValOptions);
			base.CreateAndAppendNode("IDENTITY_GEN_VAL_IMPORTED_ROW", advValOptions);
			base.CreateAndAppendNode("CHECK_CONSTRAINTS_OPTIONS", null);

		}

		private void foreignKeysPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			// Writes the model when leaving the foreign key page, so the later pages work from
			// current data.
			ToXML();


		}


		#region IDesignXMLToFromConverterInterface methods
		/// <summary>
		/// Writes the wizard state to the model. Names are stored in parsed form. Columns go in
		/// Position order and unique keys in name order, and the child widgets write their own
		/// sections. PRIMARY_KEY is always emptied and filled only when a key exists. The value
		/// options come from the dialog's last radio state.
		/// </summary>
		public override void ToXML()
		{

			SetXmlNodeValueRelative("TABLE_NAME", IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(idTableNameTextBox.Text));

			SetXmlNodeValueRelative("SCHEMA_NAME", IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(idSchemaNameComboBox.DB2SchemaName));
			SetXmlNodeValueRelative("TABLE_SPACE", IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(tablespaceComboBox.Text));
			SetXmlNodeValueRelative("COMMENT", idCommentTextBox.Text);
			XmlNode columnsNode = GetXmlNodeRelative("COLUMNS");
			columnsNode.RemoveAll();
			SortedList cListSorted = ColumnListByPosition;
			int i;
			for (i = 0; i < cListSorted.Count; i++)
			{
				// The indexer looks up Position i, not the i-th entry, so Positions must run 0 to
				// Count-1 with no gaps. With Positions 0, 1, 3, lookup 2 returns null.
				TableColumn col = (TableColumn)cListSorted[i];
				XmlNode colNode = CreateAndAppendNode("COLUMN", columnsNode);
				col.ToXML(colNode);
			}

			XmlNode pKeysNode = GetXmlNodeRelative("PRIMARY_KEY");
			pKeysNode.RemoveAll();
			// An empty PRIMARY_KEY node is how FromXML tells that there is no key.
			if (m_primaryKeys != null)
			{
				m_primaryKeys.ToXML(pKeysNode);
			}

			XmlNode ukNodes = GetXmlNodeRelative("UNIQUE_KEYS");
			ukNodes.RemoveAll();

			IEnumerator enumerator = m_ukList.Keys.GetEnumerator();
			while (enumerator.MoveNext())
			{
				XmlNode ukNode = CreateAndAppendNode("UNIQUE_KEY", ukNodes);
				KeyColumns uk = (KeyColumns)m_ukList[enumerator.Current];
				uk.ToXML(ukNode);
			}
			// Have the children save their information to the appropriate node

			ibmvsDb2ForeignKeyWidget1.ToXML();
			ibmvsdB2SelectProjWidget1.ToXML();
			scriptOptionWidget.ToXML();
			XmlNode advOpts = GetXmlNodeRelative("ADVANCED_VALUE_OPTIONS");
			XmlNode typeNode = advOpts.SelectSingleNode("TYPE");
			XmlNode valueNode = advOpts.SelectSingleNode("VALUE");
			// Checked in order none, default, formula. If none of these is checked, the identity
			// settings are written.
			if (m_ValueOptionsDlg.noneRadioButton.Checked)
			{
				typeNode.InnerText = "NONE";
				valueNode.InnerText = null;
			}
			else if (m_ValueOptionsDlg.defaultValueRadioButton.Checked)
			{
				typeNode.InnerText = "DEFAULT";
				valueNode.InnerText = m_ValueOptionsDlg.defaultValueTextBox.Text;
			}
			else if (m_ValueOptionsDlg.valueUsingFormulaRadioButton.Checked)
			{
				typeNode.InnerText = "FORMULA";
				valueNode.InnerText = m_ValueOptionsDlg.valueUsingFormulaTextBox.Text;
			}
			else
			{
				typeNode.InnerText = "IDENTITY";
				XmlNode node = advOpts.SelectSingleNode("IDENTITY_INITIAL_VALUE");
				node.InnerText = m_ValueOptionsDlg.initialValueNumericUpDown.Text;
				node = advOpts.SelectSingleNode("IDENTITY_INCREMENT_VALUE");
				node.InnerText = m_ValueOptionsDlg.incrementNumericUpDown.Text;
				node = advOpts.SelectSingleNode("IDENTITY_MAINTAIN_CACHE");
				node.InnerText = m_ValueOptionsDlg.cacheCheckBox.Checked.ToString();
				node = advOpts.SelectSingleNode("IDENTITY_GEN_VAL_IMPORTED_ROW");
			}

			XmlNode chkConstrNode = GetXmlNodeRelative("CHECK_CONSTRAINTS_OPTIONS");
		}

		public SortedList GetCheckConstraintList()
		{
			// Returns the list held by the check constraints dialog itself.
			return m_tableCheckConstraintsDlg.ListOfConstraints;
		}

		/// <summary>
		/// Restores the wizard from the model. Columns are rebuilt in Position order and the last
		/// one is shown. A non-empty primary key node restores the key and checks the include
		/// option. Unique keys fill the combo box, with the last one current. The value options
		/// dialog is set from the stored type.
		/// </summary>
		public override void FromXML()
		{
			idSchemaNameComboBox.PopulateTheSchemaComboBox(DataConnectionXML);
			idTableNameTextBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("TABLE_NAME"));
			ibmvsDb2ForeignKeyWidget1.ParentTableName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(this.idTableNameTextBox.Text);
			idSchemaNameComboBox.DB2SchemaName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("SCHEMA_NAME"));
			tablespaceComboBox.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("TABLE_SPACE"));
			idCommentTextBox.Text = GetXmlNodeValueRelative("COMMENT");

			ibmvsdB2SelectProjWidget1.FromXML();
			scriptOptionWidget.FromXML();

			XmlNode columnsNode = GetXmlNodeRelative("COLUMNS");
			XmlNodeList columnNodes = columnsNode.SelectNodes("COLUMN");
			m_cList.Clear();
			columnListBox.Clear();
			SortedList cListSorted = new SortedList();
			foreach (XmlNode colNode in columnNodes)
			{
				TableColumn col = new TableColumn();
				col.FromXML(colNode);
				// Position is the key, so two stored columns with the same Position make Add
				// throw.
				cListSorted.Add(col.Position, col);

			}
			m_currentColumn = null;
			for (int i = 0; i < cListSorted.Count; i++)
			{
				m_currentColumn = (TableColumn)cListSorted[i];
				columnListBox.AddToTheListBox(m_currentColumn, m_currentColumn.Name);
			}
			// After the loop, the current column is the last one loaded, or null when there are
			// none, which clears the details.
			fillInTheColumnWidgets(m_currentColumn);

			m_primaryKeys = null;
			XmlNode pkeyNode = GetXmlNodeRelative("PRIMARY_KEY");
			// A non-empty PRIMARY_KEY node turns the include option on. ToXML always writes this
			// node, even when it is empty.
			if (pkeyNode != null && pkeyNode.HasChildNodes)
			{
				includePrimaryKeyRadioButton.Checked = true;
				m_primaryKeys = new KeyColumns(this.MaxCharsAllowed);
				m_primaryKeys.IsPrimaryKey = true;
				m_primaryKeys.FromXML(pkeyNode);
			}
			m_ukList.Clear();
			XmlNode uksNode = GetXmlNodeRelative("UNIQUE_KEYS");
			if (uksNode != null)
			{
				m_ignoreEvent = true;
				XmlNodeList ukNodes = uksNode.SelectNodes("UNIQUE_KEY");
				foreach (XmlNode ukNode in ukNodes)
				{

					KeyColumns uk = new KeyColumns(this.MaxCharsAllowed);
					uk.FromXML(ukNode);
					// Overwritten on each pass, so the last key read becomes the shown one.
					m_currentUniqueKeyName = uk.Name;
					uniqueKeysComboBox.Items.Add(uk.Name);
					m_ukList.Add(uk.Name, uk);

				}
				m_ignoreEvent = false;

				uniqueKeysComboBox.Text = m_currentUniqueKeyName;
			}
			ibmvsDb2ForeignKeyWidget1.FromXML();

			// Advanced options
			XmlNode advOpts = GetXmlNodeRelative("ADVANCED_VALUE_OPTIONS");
			XmlNode typeNode = advOpts.SelectSingleNode("TYPE");
			XmlNode valueNode = advOpts.SelectSingleNode("VALUE");
			// Any TYPE other than NONE, DEFAULT or FORMULA is read as IDENTITY.
			if (typeNode.InnerText.Equals("NONE"))
				m_ValueOptionsDlg.noneRadioButton.Checked = true;
			else if (typeNode.InnerText.Equals("DEFAULT"))
			{
				m_ValueOptionsDlg.defaultValueRadioButton.Checked = true;
				m_ValueOptionsDlg.defaultValueTextBox.Text = valueNode.InnerText;
			}
			else if (typeNode.InnerText.Equals("FORMULA"))
			{
				m_ValueOptionsDlg.valueUsingFormulaRadioButton.Checked = true;
				m_ValueOptionsDlg.valueUsingFormulaTextBox.Text = valueNode.InnerText;
			}
			else
			{
				m_ValueOptionsDlg.identityColumnRadioButton.Checked = true;
				m_ValueOptionsDlg.initialValueNumericUpDown.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(advOpts, "IDENTITY_INITIAL_VALUE");
				m_ValueOptionsDlg.incrementNumericUpDown.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(advOpts, "IDENTITY_INCREMENT_VALUE");
				// Boolean.Parse accepts only "True" or "False", in any case, and throws
				// FormatException otherwise.
				m_ValueOptionsDlg.cacheCheckBox.Checked = Boolean.Parse(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToBool(advOpts, "IDENTITY_MAINTAIN_CACHE"));
			}


		}

		protected override void DesignerSetUp(out string topLevelRootXmlTagName, out string id)
		{
			// Root tag for this wizard's XML. The id is the same default name prefix used for new
			// tables.
			topLevelRootXmlTagName = "TABLE_WIZARD_XML_ROOT";
			id = DEFAULT_TABLE_NAME;
		}

		/// <summary>
		/// Finds the first unique key, in name order, that contains the column. keyIndex is the
		/// column's index inside that key. When not found, keyIndex is -1 and uKey holds the last
		/// key checked, so callers use uKey only after a true result.
		/// </summary>
		private bool checkToSeeIfItsAUniqueKey(string colName, out KeyColumns uKey, out int keyIndex)
		{
			IEnumerator enumerator = m_ukList.Keys.GetEnumerator();
			uKey = null;
			while (enumerator.MoveNext())
			{
				uKey = (KeyColumns)m_ukList[enumerator.Current];
				keyIndex = uKey.Columns.IndexOfValue(colName);
				if (keyIndex != -1)
					return true;
			}
			keyIndex = -1;
			return false;
		}

		/// <summary>
		/// Adds summary rows for name, schema, tablespace and columns. It adds a primary key row
		/// only when a key exists and a unique keys row only when at least one key has text.
		/// </summary>
		public override void UpdateSummary(IBMVSWidgetCore summaryPage)
		{
			IBMVSSummaryPageWidget summaryWidget = (IBMVSSummaryPageWidget)summaryPage;
			summaryWidget.PopulateTheListView(CNLS.loadString("INDX_WIZ_TABLENAME"), idTableNameTextBox.Text);
			summaryWidget.PopulateTheListView(CNLS.loadString("INDX_WIZ_SCHEMA_NAME"), idSchemaNameComboBox.DB2SchemaName);
			summaryWidget.PopulateTheListView(CNLS.loadString("INDX_WIZ_TABLE_SPACE"), tablespaceComboBox.Text);
			SortedList cListSorted = ColumnListByPosition;
			IEnumerator enumerator = cListSorted.Keys.GetEnumerator();
			string colString = null;
			while (enumerator.MoveNext())
			{
				TableColumn col = (TableColumn)cListSorted[enumerator.Current];
				// Columns in Position order, each followed by ", ". The last two characters are
				// cut afterwards, so two columns give "ID, NAME". With no columns the value stays
				// null.
				colString = colString + col + ", ";
			}
			if (colString != null)
				colString = colString.Substring(0, colString.Length - 2);
			summaryWidget.PopulateTheListView(CNLS.loadString("INDX_WIZ_PAGE2_CAPTION"), colString);
			if (m_primaryKeys != null)
			{
				summaryWidget.PopulateTheListView(CNLS.loadString("FOREIGN_KEY_PKEY_LABEL"), m_primaryKeys.ToString());
			}
			colString = null;
			for (int i = 0; i < m_ukList.Count; i++)
			{
				string keyName = (string)m_ukList.GetKey(i);
				KeyColumns uk = (KeyColumns)m_ukList[keyName];
				string ukString = uk.ToString();
				// Each key becomes "name: columns, ", and the trailing separator is cut after the
				// loop as above.
				if (ukString != null)
					colString = colString + keyName + ": " + ukString + ", ";
			}
			if (colString != null)
				colString = colString.Substring(0, colString.Length - 2);
			if (colString != null)
				summaryWidget.PopulateTheListView(CNLS.loadString("TABLE_WIZ_UNIQUE_KEYS"), colString);
			ibmvsDb2ForeignKeyWidget1.UpdateSummary(summaryPage);
		}
		#endregion

		/// <summary>
		/// Sets up the value options dialog for the current column's type. The formula option is
		/// offered for the listed types, and identity only for BIGINT, DECIMAL, INTEGER and
		/// SMALLINIT. The dialog is modal, and its choice is copied to the column only when it
		/// closes with OK.
		/// </summary>
		private void valueOptionsButton_Click(object sender, System.EventArgs e)
		{
			if (m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_BIGINT) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DECIMAL) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_CHARACTER) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DATE) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DOUBLE) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_REAL) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_TIME) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_TIMESTAMP) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_VARCHAR) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_INTEGER) ||
				m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_SMALLINIT))
			{
				if (m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_BIGINT) ||
					m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DECIMAL) ||
					m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_INTEGER) ||
					m_currentColumn.Type.Type.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_SMALLINIT))
				{
					m_ValueOptionsDlg.identityColumnRadioButton.Enabled = true;
					m_ValueOptionsDlg.EnableIdentityWidgets(true);
				}
				else
				{
					m_ValueOptionsDlg.identityColumnRadioButton.Enabled = false;
					m_ValueOptionsDlg.EnableIdentityWidgets(false);
				}
				m_ValueOptionsDlg.valueUsingFormulaRadioButton.Enabled = true;
				m_ValueOptionsDlg.valueUsingFormulaTextBox.Enabled = true;
			}
			else
			{
				m_ValueOptionsDlg.valueUsingFormulaRadioButton.Enabled = false;
				m_ValueOptionsDlg.valueUsingFormulaTextBox.Enabled = false;
				m_ValueOptionsDlg.identityColumnRadioButton.Enabled = false;
				m_ValueOptionsDlg.EnableIdentityWidgets(false);
			}
			// Loads the column's current option after enabling, so the right radio button is
			// checked when the dialog opens.
			populateTheValueOptionsDialog();
			m_ValueOptionsDlg.ShowDialog();
			if (m_ValueOptionsDlg.DialogResult != DialogResult.OK)
				return;

			// Checked in order. An identity choice stores the up-down values as strings together
			// with the cache flag.
			if (m_ValueOptionsDlg.noneRadioButton.Checked)
			{
				m_currentColumn.ValueOption = TableColumn.ColumnValueOptions.NONE;
				m_currentColumn.TypeValue = null;
			}
			else if (m_ValueOptionsDlg.defaultValueRadioButton.Checked)
			{
				m_currentColumn.ValueOption = TableColumn.ColumnValueOptions.DEFAULT;
				m_currentColumn.TypeValue = m_ValueOptionsDlg.defaultValueTextBox.Text;
			}
			else if (m_ValueOptionsDlg.valueUsingFormulaRadioButton.Checked)
			{
				m_currentColumn.ValueOption = TableColumn.ColumnValueOptions.FORMULA;
				m_currentColumn.TypeValue = m_ValueOptionsDlg.valueUsingFormulaTextBox.Text;
			}
			else if (m_ValueOptionsDlg.identityColumnRadioButton.Checked)
			{
				m_currentColumn.ValueOption = TableColumn.ColumnValueOptions.IDENTITY;
				m_currentColumn.IDInitialValue = m_ValueOptionsDlg.initialValueNumericUpDown.Value.ToString();
				m_currentColumn.IdIncrementValue = m_ValueOptionsDlg.incrementNumericUpDown.Value.ToString();
				m_currentColumn.IdCache = m_ValueOptionsDlg.cacheCheckBox.Checked;
				m_currentColumn.IdCacheValue = m_ValueOptionsDlg.cacheNumericUpDown.Value.ToString();
			}


		}

		/// <summary>
		/// Checks the radio button for the column's stored option and loads its text, clearing the
		/// other text box. For IDENTITY it only enables the identity widgets, so they keep whatever
		/// values the dialog last held.
		/// </summary>
		private void populateTheValueOptionsDialog()
		{
			if (m_currentColumn.ValueOption == TableColumn.ColumnValueOptions.NONE)
			{
				m_ValueOptionsDlg.noneRadioButton.Checked = true;
				m_ValueOptionsDlg.defaultValueTextBox.Text = null;
				m_ValueOptionsDlg.valueUsingFormulaTextBox.Text = null;
				m_ValueOptionsDlg.EnableIdentityWidgets(false);


			}
			else if (m_currentColumn.ValueOption == TableColumn.ColumnValueOptions.DEFAULT)
			{
				m_ValueOptionsDlg.defaultValueRadioButton.Checked = true;
				m_ValueOptionsDlg.defaultValueTextBox.Text = m_currentColumn.TypeValue;
				m_ValueOptionsDlg.valueUsingFormulaTextBox.Text = null;
				m_ValueOptionsDlg.EnableIdentityWidgets(false);
			}
			else if (m_currentColumn.ValueOption == TableColumn.ColumnValueOptions.FORMULA)
			{
				m_ValueOptionsDlg.valueUsingFormulaRadioButton.Checked = true;
				m_ValueOptionsDlg.valueUsingFormulaTextBox.Text = m_currentColumn.TypeValue;
				m_ValueOptionsDlg.defaultValueTextBox.Text = null;
				m_ValueOptionsDlg.EnableIdentityWidgets(false);
			}
			else if (m_currentColumn.ValueOption == TableColumn.ColumnValueOptions.IDENTITY)
			{
				m_ValueOptionsDlg.identityColumnRadioButton.Checked = true;
				m_ValueOptionsDlg.EnableIdentityWidgets(true);
				m_ValueOptionsDlg.defaultValueTextBox.Text = null;
				m_ValueOptionsDlg.valueUsingFormulaTextBox.Text = null;
			}
		}

		private void identificationPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			// The column page opens with its details, Next and Finish enabled only if columns
			// already exist.
			if (m_cList.Count == 0)
				columnDetailsGroupBox.Enabled = false;
			else
				columnDetailsGroupBox.Enabled = true;
			wizard1.FinishButtonEnabled = columnDetailsGroupBox.Enabled;
			wizard1.NextButtonEnabled = wizard1.FinishButtonEnabled;
			// A blank table name keeps the wizard on this page.
			if (idTableNameTextBox.Text == null || idTableNameTextBox.Text.Trim().Length == 0)
			{
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_TBLNAME_ERROR"), CNLS.loadString("NO_TBL_NAME_ERR_TITLE"));
				e.Cancel = true;
			}
		}

		private void wizardWelcomePage1_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}


		private void idTableNameTextBox_TextChanged(object sender, EventArgs e)
		{
			// Next is available only while the table name has non-blank text.
			if (idTableNameTextBox.Text == null || idTableNameTextBox.Text.Trim().Length == 0)
			{
				wizard1.NextButtonEnabled = false;
				return;
			}
			wizard1.NextButtonEnabled = true;
		}

		#region unused event handlers-required as base definition


		/// <summary>
		/// These handlers are subscribed in InitializeComponent and do nothing.
		/// </summary>
		private void wizard1_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}

		private void columnDefinitionsPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}
		private void primaryKeyPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}
		private void foreignKeysPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}
		private void scriptOptionsPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}
		private void scriptOptionsPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}
		private void wizard1_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}
		private void wizard1_FinishButtonClick(object sender, System.EventArgs e)
		{
			string txt = "hello";
			txt = txt + 1;
		}

		protected override void m_wizard_FinishButtonClick(object sender, System.EventArgs e)
		{
			// Since the check and validate pks is called at various points, it may have (at some mysterious route)
			// failed to validate that the pks don't have these datatypes. To be certain we call it again to be
			// sure that this assumption has been met.
			// But since there is a pretty complex route, we'll just hand check  again the PK before pushing it to our mmodel.
			checkAndValidatePKs();
			// checkAndValidatePKs also refreshes m_cListByPosition and the foreign key grid's
			// columns before the base finish runs.
			base.m_wizard_FinishButtonClick(sender, e);
		}

		private void ibmvsDb2ForeignKeyWidget1_OnAdvancedOptionBtnClick(object sender, System.EventArgs e)
		{
			// The foreign key selected in the widget. With none selected, an error is shown and
			// the dialog does not open.
			ForeignKeyClass currentForeignKey = ibmvsDb2ForeignKeyWidget1.m_currentForeignKey;
			if (currentForeignKey == null)
			{
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("FKEY_ERROR_MESSAGE"), CNLS.loadString("FKEY_ERROR_TITLE"));
				return;
			}
			// The dialog is seeded with this key's current rules. Its choices are copied back
			// only when it closes with OK.
			m_AdvDlg.onDeleteComboBox.Text = currentForeignKey.OnDelete;
			m_AdvDlg.onUpdateComboBox.Text = currentForeignKey.OnUpdate;
			m_AdvDlg.ShowDialog();
			if (m_AdvDlg.DialogResult != DialogResult.OK)
				return;
			currentForeignKey.OnUpdate = m_AdvDlg.onUpdateComboBox.Text;
			currentForeignKey.OnDelete = m_AdvDlg.onDeleteComboBox.Text;
		}
		private void wizard1_CancelButtonClick(object sender, System.EventArgs e)
		{
		}

		private void ProjectSelectionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}





		#endregion

		/// <summary>
		/// Cancel disposes the dialog and changes nothing. Otherwise the imported column list is
		/// taken before the dialog is disposed. The columns are appended and the column set is
		/// marked changed.
		/// </summary>
		private void ImportButton_Click(object sender, EventArgs e)
		{
			IBMVSTblMappingImport importDlg = new IBMVSTblMappingImport();
			importDlg.SetSQLAnalyzer(m_db2ParserAnalyzer);
			importDlg.Init(base.DataConnectionXML, CNLS.loadString("IMPORT"), this.idSchemaNameComboBox.DB2SchemaName);
			importDlg.ShowDialog();
			if (importDlg.DialogResult == DialogResult.Cancel)
			{
				importDlg.Dispose();
				return;
			}
			ArrayList al = importDlg.ListOfImportedTables;
			importDlg.Dispose();
			PopulateTheColumnListWithImportedCols(al);
			m_userHasMadeChangesToAnyOfTheColumns = true;
		}

		/// <summary>
		/// Each imported column becomes a new column with the source name, a cloned type and the
		/// source nullability, added at the end. With two existing columns, three imports get
		/// Positions 2, 3 and 4. The last import is then selected; if none was added, the earlier
		/// selection is restored.
		/// </summary>
		private void PopulateTheColumnListWithImportedCols(ArrayList list)
		{
			columnListBox.IgnoreSelectedIndexChanged = false;
			// Saved before the loop so the selection can be restored when nothing is imported.
			string oldSelectedValue = (string)this.columnListBox.m_IBMVSListBox.SelectedItem;

			foreach (DataMapColumnObject col in list)
			{
				DataMapTableObject parentTable = col.ParentTable;
				m_currentColumn = new TableColumn();
				m_currentColumn.Name = col.SourceName;
				//This 'clone' accepted only for DataTypes - because the accepted changes by the user on the second
				//page cannot be too drastic - so that the column data type populates in the grid of the second page
				//still remains usable - at the moment clone may have a huge chance of failing on some other type and
				//causing a complete failure in all modes.
				m_currentColumn.Type = col.DType.Clone();
				//doing only the clone will get the name nullable as something else - which is why we do the rest
				//of the assignments like so..
				m_currentColumn.Null = col.Nullable;
				m_currentColumn.Position = columnListBox.NumberOfItemsInTheListBox;
				columnListBox.AddToTheListBox(m_currentColumn, m_currentColumn.Name);
			}
			columnListBox.IgnoreSelectedIndexChanged = false;

			if (this.m_currentColumn != null)
				this.columnListBox.m_IBMVSListBox.SelectedItem = m_currentColumn.Name;
			else
				this.columnListBox.m_IBMVSListBox.SelectedItem = oldSelectedValue;
		}

		// Page Control for Help
		protected override void m_wizard_HelpButtonClick(object sender, EventArgs e)
		{



			try
			{
				// Asks for help at point (0, 0). Any exception from the help handlers is caught
				// here and does not propagate.
				this.OnHelpRequested(new HelpEventArgs(new Point(0, 0)));
			}
			catch
			{

			}


		}



		private void wizard1_BeforePageSelect(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}

		private void wizard1_AfterPageSelect(object sender, EventArgs e)
		{

			// Runs on every page change. It acts only when the column page is shown with no
			// columns.
			if (wizard1.SelectedPage == columnDefinitionsPage
				&& m_cList.Count == 0)
			{
				// For the case in which the user deletes all the colums from the list box.
				// we have to reset certainwidgets in the second page back to their original state
				TableColumn.m_id = 0;  // Reset the ID factory
				fillInTheColumnWidgets(null);
				wizard1.NextButtonEnabled = false;
				wizard1.FinishButtonEnabled = false;
			}
		}

		private IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType ibmdB2DataTypeWidget1_OnDataTypeChange(object sender, string newDataType)
		{
			// Switching to VARCHAR gives a fresh VARCHAR of length 256, the same as the designer
			// default. For any other type the handler returns null.
			if (newDataType.Equals(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_VARCHAR))
			{
				IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType dt = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.ClassFactory(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_VARCHAR);
				dt.Length = 256;
				return dt;
			}
			return null;
		}


		/// <summary>
		/// Rebuilds and returns the shared m_cListByPosition itself, keyed by Position. A later
		/// call or checkAndValidatePKs clears it again. Duplicate Positions make Add throw.
		/// </summary>
		public SortedList ColumnListByPosition
		{
			get
			{
				m_cListByPosition.Clear();
				IEnumerator enumerator = m_cList.Keys.GetEnumerator();
				SortedList result = new SortedList();
				while (enumerator.MoveNext())
				{
					string colName = (string)enumerator.Current;
					TableColumn col = (TableColumn)m_cList[colName];
					m_cListByPosition.Add(col.Position, col);
				}
				return m_cListByPosition;
			}
		}

	}
}
