/*
 * Hosts a wizard control that collects a stored procedure definition and keeps it in a VSSPManager
 * (m_spManager), which produces the XML model and the generated code. The definition covers
 * schema, name, specific name, comment, SQL statements, parameters, script options and project.
 * The constructor builds the pages, and InitializeTheChildren then creates the manager through the
 * overridable CreateAManager and binds the list boxes to its lists, so most handlers expect
 * m_spManager to exist. Control events write edits into the manager and into the selected
 * statement (m_currentSQL) or parameter (CurrentParam), while ToXML and FromXML move the manager's
 * state to and from the node named by SpecificXMLRootName. Virtual properties and empty virtual
 * handlers, including those of the hidden UDF return-column controls, are the points a derived
 * wizard overrides.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.GUI.Designers.SP;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.Widgets;
using System.Xml;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Collections.Generic;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;


namespace IBM.Data.Tools.db2vwiz.sp.gui
{
   using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

   public class IBMVSDB2CreateSPWidget : IBMVSWizBaseUIManager
   {
      /// <summary>
      /// Holds eight pages in this order: welcome, name, SQL, UDF return type, parameters, DDL
      /// script, project selection and summary. The SQL and parameters pages override Next and Back
      /// so that, in this class, the UDF return type page is skipped in both directions.
      /// </summary>
      protected ActiproSoftware.Wizard.Wizard wizard1;
      private Label WelComePageMainLabel;
      private Label WelcomeDetailLabel;
      protected WizardWelcomePage WelcomePage;
      /// <summary>
      /// Schema picker, filled from the connection XML. Both its changed event and its lost-focus
      /// event copy its current DB2SchemaName into m_spManager.SchemaName.
      /// </summary>
      private DB2SchemaConnComboBox dB2SchemaConnComboBox1;
      protected System.Windows.Forms.Label UDFORtrnTypeLabel;
      protected System.Windows.Forms.ComboBox UDFOutPutTypeComboBox;
      protected System.Windows.Forms.Label UDFOutPutTypeLabel;
      private System.Windows.Forms.Label SchemaNameLabel;
      /// <summary>
      /// Holds the specific name, or the collection ID when m_spManager.OS390 is set and OutPutType
      /// is null. ColIdSpecNameLabel switches its label to match.
      /// </summary>
      private System.Windows.Forms.TextBox SpecificNameTextField;
      private System.Windows.Forms.Label SpecificNameLabel;
      protected System.Windows.Forms.TextBox CommentTextField;
      private System.Windows.Forms.TextBox NameTextField;
      protected System.Windows.Forms.Label CommentLabel;
      private System.Windows.Forms.Label ProcedureNameLabel;
      internal WizardPage NamePage;
      internal WizardPage SQLPage;
      /// <summary>
      /// Statement list whose item objects are IBMSPSQLStmntObject instances.
      /// PostBaseGUIInitialization binds it to m_spManager.SQLStatementsList and registers
      /// SQLPlacerField as its order control.
      /// </summary>
      protected IBMVSNetListBox SQLListBox;
      protected System.Windows.Forms.GroupBox SQLDetailGroupBox;
      protected IBMVSSQLEditor SQLStatementField;
      protected System.Windows.Forms.ComboBox SQLReturnTypeComboBox;
      protected System.Windows.Forms.Label SQLReturnTypeLabel;
      protected System.Windows.Forms.Label SQLExecutionLabel;
      protected System.Windows.Forms.NumericUpDown SQLPlacerField;
      protected System.Windows.Forms.Button SQLClearSQLFieldButton;
      protected System.Windows.Forms.Label SQLStatementLabel;
      protected System.Windows.Forms.Label SQLNameLabel;
      protected System.Windows.Forms.TextBox SQLNameField;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      protected System.Windows.Forms.HelpProvider helpProvider0;
      protected System.Windows.Forms.HelpProvider helpProvider1;
      protected System.Windows.Forms.HelpProvider helpProvider2;
      protected System.Windows.Forms.HelpProvider helpProvider3;
      protected System.Windows.Forms.HelpProvider helpProvider4;
      protected System.Windows.Forms.HelpProvider helpProvider5;
      protected System.Windows.Forms.HelpProvider helpProvider7;

      // UDF RETURN TYPE PAGE
      protected System.Windows.Forms.GroupBox UDFReturnTypeGroupBox;
      protected System.Windows.Forms.Label TblColumnOrderLbl;
      protected System.Windows.Forms.NumericUpDown TblColumnOrderNumericCtl;
      protected IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget UDFReturnType;
      protected System.Windows.Forms.Label ReturnColumnNameLable;
      protected System.Windows.Forms.TextBox ReturnColumnNameField;
      /// <summary>
      /// Hidden here, and every handler wired to it is an empty virtual method, so only a derived
      /// class gives it behaviour.
      /// </summary>
      protected IBMVSNetListBox TableUDFReturnColumnsListBox;

      internal WizardPage UDFReturnTypePage;

      /// <summary>
      /// Parameter list whose item objects are IBMSPParamObject instances. BaseGUIInitialization
      /// binds it to m_spManager.ParametersList and registers ParamPositionField as its order
      /// control.
      /// </summary>
      private IBMVSNetListBox ParamListBox;
      private System.Windows.Forms.GroupBox ParamParameterGroupBox;
      private System.Windows.Forms.Label ParamCommentLabel;
      private System.Windows.Forms.TextBox ParamCommentField;
      private IBMDB2DataTypeWidget ParameterType;
      private System.Windows.Forms.Label ParamModeLabel;
      protected System.Windows.Forms.ComboBox ParamModeComboBox;
      private System.Windows.Forms.Label ParamOrderLabel;
      private System.Windows.Forms.NumericUpDown ParamPositionField;
      protected System.Windows.Forms.TextBox ParamNameField;
      private System.Windows.Forms.Label ParamNameLabel;
      internal WizardPage ParametersPage;
      protected IBMVSScriptOptionsWidget ibmvsScriptOptionsWidget1;
      protected IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget1;
      private IBMVSSummaryPageWidget ibmvsSummaryPageWidget1;
      internal WizardPage SQLDDLScriptPage;
      internal WizardPage ProjectSelectionPage;
      internal WizardPage SummaryPage;
      protected System.Windows.Forms.HelpProvider helpProvider8;
      // Operational variables
      private IBMSPParamObject m_currentParam;
      /// <summary>
      /// Statement shown in the SQL detail controls. Handlers such as SQLStatementField_LostFocus
      /// and SQLReturnTypeComboBox_SelectedValueChanged use it without a check, so
      /// PostBaseGUIInitialization creates a first statement before the SQL page can be used.
      /// </summary>
      protected IBMSPSQLStmntObject m_currentSQL;
      /// <summary>
      /// Null until BaseGUIInitialization runs CreateAManager, which is why the page Next handlers
      /// test it before use.
      /// </summary>
      protected VSSPManager m_spManager;
      /// <summary>
      /// Created by adjustForOS390Series only when m_spManager.OS390 is set, and set to null
      /// otherwise. AdvancedOptionButton and the OS390OPTIONS branch of HandleSpecificXMLReading
      /// rely on it.
      /// </summary>
      private OS390Form m_os390Form;
      /// <summary>
      /// True while the specific name equals the procedure name. While it is true,
      /// NameTextField_TextChanged copies each edit of the name into SpecificNameTextField,
      /// provided the name fits MaxGeneralNameLength.
      /// </summary>
      private bool m_autoSpecificNameReflect;
      /// <summary>
      /// XmlFileName, CodeFileName, PlatformName and DBVendor are handed to BaseGUIInitialization
      /// and then to CreateAManager, so a caller sets them before InitializeTheChildren runs.
      /// </summary>
      public string XmlFileName;
      public string CodeFileName;
      public string PlatformName;
      public string DBVendor;
      /// <summary>
      /// PreMatureFinishAction returns its negation, so while it is true both Validation and
      /// IsOkToExit fail. paramListHandler clears it every time it runs.
      /// </summary>
      private bool m_cantClose;
      // 2/8/2006
      public bool OS390_V8;
      // 3/20/2006: for the CR: Upgrade stored procedure wizard and store procedure designer ui to support os/390 dll option.

      private System.Windows.Forms.Label WelcomeDetail2Label;
      protected System.Windows.Forms.TextBox ExternalNameTextField;
      protected System.Windows.Forms.Label ExternalNameLabel;
      private System.Windows.Forms.Button ImportButton;
      /// <summary>
      /// One analyzer built from the connection XML and shared by the manager, the SQL editor and
      /// the import dialog. It is also passed to GetTheSQLStatementsParameters to find the
      /// parameters the statements use.
      /// </summary>
      public DB2SQLParserAnalyzer Db2SqlAnalyzer;
      protected System.Windows.Forms.Button AdvancedOptionButton;
      protected System.Windows.Forms.Label SQLErrorsLabel;
      protected System.Windows.Forms.ComboBox SQLErrorsComboBox;
      protected System.Windows.Forms.Button CodeFragOptionButton;
      protected System.Windows.Forms.Button UDFImportBtn;
      protected System.Windows.Forms.Button ValidateBtn;
      /// <summary>
      /// While true, ParamListBox_OnDuplcateItemEncountered returns without a message.
      /// PopulateTheParamListWithImportedCols sets it around its bulk add.
      /// </summary>
      public bool IgnoreDuplicateListBoxEntry;
      /// <summary>
      /// Re-entry guard shared by FillInTheSQLRelatedGUIControls and
      /// fillInTheParamRelatedGUIControls. Setting control values inside either routine can raise
      /// change events that would otherwise call a fill routine again.
      /// </summary>
      private bool m_alreadyInProcessOfExecuting;

      /// <summary>
      /// Builds the controls, then sets the XML root tag and manager ID. Both values are "SP", the
      /// same pair DesignerSetUp reports.
      /// </summary>
      public IBMVSDB2CreateSPWidget()
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();
         // This is required for the base calling function calls.

         XMLManagerRootTagName = "SP";
         // InitializeComponent ends by setting base.XMLManagerRootTagName to an empty string, so
         // the assignment just above must come after that call to keep "SP".
         ManagerID = "SP";
         // Narrows the schema picker from the 656 pixels set in InitializeComponent to 651.
         dB2SchemaConnComboBox1.Width -= 5;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // InitializeComponent never assigns components, so the null check is what keeps this
         // branch from doing any work.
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
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSDB2CreateSPWidget));
         this.wizard1 = new ActiproSoftware.Wizard.Wizard();
         this.WelcomePage = new ActiproSoftware.Wizard.WizardWelcomePage();
         this.WelcomeDetail2Label = new System.Windows.Forms.Label();
         this.WelcomeDetailLabel = new System.Windows.Forms.Label();
         this.WelComePageMainLabel = new System.Windows.Forms.Label();
         this.NamePage = new ActiproSoftware.Wizard.WizardPage();
         this.ExternalNameTextField = new System.Windows.Forms.TextBox();
         this.ExternalNameLabel = new System.Windows.Forms.Label();
         this.dB2SchemaConnComboBox1 = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
         this.UDFORtrnTypeLabel = new System.Windows.Forms.Label();
         this.UDFOutPutTypeComboBox = new System.Windows.Forms.ComboBox();
         this.UDFOutPutTypeLabel = new System.Windows.Forms.Label();
         this.SchemaNameLabel = new System.Windows.Forms.Label();
         this.SpecificNameTextField = new System.Windows.Forms.TextBox();
         this.SpecificNameLabel = new System.Windows.Forms.Label();
         this.CommentTextField = new System.Windows.Forms.TextBox();
         this.NameTextField = new System.Windows.Forms.TextBox();
         this.CommentLabel = new System.Windows.Forms.Label();
         this.ProcedureNameLabel = new System.Windows.Forms.Label();
         this.SQLPage = new ActiproSoftware.Wizard.WizardPage();
         this.SQLListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
         this.SQLDetailGroupBox = new System.Windows.Forms.GroupBox();
         this.SQLPlacerField = new System.Windows.Forms.NumericUpDown();
         this.ValidateBtn = new System.Windows.Forms.Button();
         this.SQLStatementField = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
         this.SQLReturnTypeComboBox = new System.Windows.Forms.ComboBox();
         this.SQLReturnTypeLabel = new System.Windows.Forms.Label();
         this.SQLExecutionLabel = new System.Windows.Forms.Label();
         this.SQLClearSQLFieldButton = new System.Windows.Forms.Button();
         this.SQLStatementLabel = new System.Windows.Forms.Label();
         this.SQLNameLabel = new System.Windows.Forms.Label();
         this.SQLNameField = new System.Windows.Forms.TextBox();
         this.UDFReturnTypePage = new ActiproSoftware.Wizard.WizardPage();
         this.UDFImportBtn = new System.Windows.Forms.Button();
         this.UDFReturnTypeGroupBox = new System.Windows.Forms.GroupBox();
         this.TblColumnOrderLbl = new System.Windows.Forms.Label();
         this.TblColumnOrderNumericCtl = new System.Windows.Forms.NumericUpDown();
         this.UDFReturnType = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
         this.ReturnColumnNameLable = new System.Windows.Forms.Label();
         this.ReturnColumnNameField = new System.Windows.Forms.TextBox();
         this.TableUDFReturnColumnsListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
         this.ParametersPage = new ActiproSoftware.Wizard.WizardPage();
         this.ImportButton = new System.Windows.Forms.Button();
         this.ParamListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
         this.ParamParameterGroupBox = new System.Windows.Forms.GroupBox();
         this.ParamCommentLabel = new System.Windows.Forms.Label();
         this.ParamCommentField = new System.Windows.Forms.TextBox();
         this.ParameterType = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
         this.ParamModeLabel = new System.Windows.Forms.Label();
         this.ParamModeComboBox = new System.Windows.Forms.ComboBox();
         this.ParamOrderLabel = new System.Windows.Forms.Label();
         this.ParamPositionField = new System.Windows.Forms.NumericUpDown();
         this.ParamNameField = new System.Windows.Forms.TextBox();
         this.ParamNameLabel = new System.Windows.Forms.Label();
         this.SQLDDLScriptPage = new ActiproSoftware.Wizard.WizardPage();
         this.CodeFragOptionButton = new System.Windows.Forms.Button();
         this.SQLErrorsLabel = new System.Windows.Forms.Label();
         this.SQLErrorsComboBox = new System.Windows.Forms.ComboBox();
         this.AdvancedOptionButton = new System.Windows.Forms.Button();
         this.ibmvsScriptOptionsWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget();
         this.ProjectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
         this.ibmvsdB2SelectProjWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget();
         this.SummaryPage = new ActiproSoftware.Wizard.WizardPage();
         this.ibmvsSummaryPageWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget();
         this.wizard1.SuspendLayout();
         this.WelcomePage.SuspendLayout();
         this.NamePage.SuspendLayout();
         this.SQLPage.SuspendLayout();
         this.SQLDetailGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.SQLPlacerField)).BeginInit();
         this.UDFReturnTypePage.SuspendLayout();
         this.UDFReturnTypeGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TblColumnOrderNumericCtl)).BeginInit();
         this.ParametersPage.SuspendLayout();
         this.ParamParameterGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).BeginInit();
         this.SQLDDLScriptPage.SuspendLayout();
         this.ProjectSelectionPage.SuspendLayout();
         this.SummaryPage.SuspendLayout();
         this.SuspendLayout();
         // 
         // wizard1
         // 
         this.wizard1.BackButtonBackColor = System.Drawing.SystemColors.Control;
         this.wizard1.BackButtonWidth = 96;
         this.wizard1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
         this.wizard1.CancelButtonBackColor = System.Drawing.SystemColors.Control;
         this.wizard1.CancelButtonWidth = 96;
         this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.wizard1.FinishButtonBackColor = System.Drawing.SystemColors.Control;
         this.wizard1.FinishButtonDistinct = true;
         this.wizard1.FinishButtonWidth = 96;
         this.wizard1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Next;
         this.wizard1.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.Cancel;
         ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(this.wizard1.Renderer)).WizardInteriorPageHeaderDefaultImage = ((System.Drawing.Image)(resources.GetObject("wizard1.HeaderImage")));
         this.wizard1.HelpButtonBackColor = System.Drawing.SystemColors.Control;
         this.wizard1.HelpButtonWidth = 96;
         this.wizard1.Location = new System.Drawing.Point(0, 0);
         this.wizard1.Name = "wizard1";
         this.wizard1.NextButtonBackColor = System.Drawing.SystemColors.Control;
         this.wizard1.NextButtonWidth = 96;
         ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(this.wizard1.Renderer)).WizardPageCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(this.wizard1.Renderer)).WizardPageDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.wizard1.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
            this.WelcomePage,
            this.NamePage,
            this.SQLPage,
            this.UDFReturnTypePage,
            this.ParametersPage,
            this.SQLDDLScriptPage,
            this.ProjectSelectionPage,
            this.SummaryPage});
         this.wizard1.Size = new System.Drawing.Size(688, 456);
         this.wizard1.TabIndex = 0;
         this.wizard1.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.Wizard_BackButtonClick);
         this.wizard1.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
         // 
         // WelcomePage
         // 
         this.WelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.WelcomePage.BackColor = System.Drawing.SystemColors.Window;
         this.WelcomePage.Controls.Add(this.WelcomeDetail2Label);
         this.WelcomePage.Controls.Add(this.WelcomeDetailLabel);
         this.WelcomePage.Controls.Add(this.WelComePageMainLabel);
         this.WelcomePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
         this.WelcomePage.IsInteriorPage = false;
         this.WelcomePage.Location = new System.Drawing.Point(0, 0);
         this.WelcomePage.Name = "WelcomePage";
         this.WelcomePage.PageCaption = "";
         this.WelcomePage.PageDescription = "";
         this.WelcomePage.PageTitleBarText = "New Wizard Page";
         this.WelcomePage.Size = new System.Drawing.Size(688, 418);
         this.WelcomePage.TabIndex = 50;
         // 
         // background image
         // 
         ActiproSoftware.Drawing.ImageBackgroundFill imageBackgroundFill = new ActiproSoftware.Drawing.ImageBackgroundFill();
         imageBackgroundFill.Image = ((System.Drawing.Image)(resources.GetObject("imageBackgroundFill.Image")));
         this.WelcomePage.WatermarkBackgroundFill = imageBackgroundFill;
         this.WelcomePage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.WelcomePage_NextButtonClick);
         // 
         // WelcomeDetail2Label
         // 
         this.WelcomeDetail2Label.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
         this.WelcomeDetail2Label.AutoSize = true;
         this.WelcomeDetail2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.WelcomeDetail2Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.WelcomeDetail2Label.Location = new System.Drawing.Point(178, 392);
         this.WelcomeDetail2Label.Name = "WelcomeDetail2Label";
         this.WelcomeDetail2Label.Size = new System.Drawing.Size(0, 16);
         this.WelcomeDetail2Label.TabIndex = 3;
         this.WelcomeDetail2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // WelcomeDetailLabel
         // 
         this.WelcomeDetailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.WelcomeDetailLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.WelcomeDetailLabel.Location = new System.Drawing.Point(178, 80);
         this.WelcomeDetailLabel.Name = "WelcomeDetailLabel";
         this.WelcomeDetailLabel.Size = new System.Drawing.Size(316, 244);
         this.WelcomeDetailLabel.TabIndex = 2;
         // 
         // WelComePageMainLabel
         // 
         this.WelComePageMainLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.WelComePageMainLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.WelComePageMainLabel.Location = new System.Drawing.Point(176, 13);
         this.WelComePageMainLabel.Name = "WelComePageMainLabel";
         this.WelComePageMainLabel.Size = new System.Drawing.Size(512, 55);
         this.WelComePageMainLabel.TabIndex = 1;
         // 
         // NamePage
         // 
         this.NamePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.NamePage.Controls.Add(this.ExternalNameTextField);
         this.NamePage.Controls.Add(this.ExternalNameLabel);
         this.NamePage.Controls.Add(this.dB2SchemaConnComboBox1);
         this.NamePage.Controls.Add(this.UDFORtrnTypeLabel);
         this.NamePage.Controls.Add(this.UDFOutPutTypeComboBox);
         this.NamePage.Controls.Add(this.UDFOutPutTypeLabel);
         this.NamePage.Controls.Add(this.SchemaNameLabel);
         this.NamePage.Controls.Add(this.SpecificNameTextField);
         this.NamePage.Controls.Add(this.SpecificNameLabel);
         this.NamePage.Controls.Add(this.CommentTextField);
         this.NamePage.Controls.Add(this.NameTextField);
         this.NamePage.Controls.Add(this.CommentLabel);
         this.NamePage.Controls.Add(this.ProcedureNameLabel);
         this.NamePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
         this.NamePage.Location = new System.Drawing.Point(17, 82);
         this.NamePage.Name = "NamePage";
         this.NamePage.Size = new System.Drawing.Size(654, 315);
         this.NamePage.TabIndex = 0;
         this.NamePage.Visible = false;
         this.NamePage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.NamePage_NextButtonClick);
         // 
         // ExternalNameTextField
         // 
         this.ExternalNameTextField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.ExternalNameTextField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ExternalNameTextField.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.ExternalNameTextField.Location = new System.Drawing.Point(0, 248);
         this.ExternalNameTextField.Name = "ExternalNameTextField";
         this.ExternalNameTextField.ScrollBars = System.Windows.Forms.ScrollBars.Both;
         this.ExternalNameTextField.Size = new System.Drawing.Size(648, 20);
         this.ExternalNameTextField.TabIndex = 10;
         this.ExternalNameTextField.Text = "";
         this.ExternalNameTextField.Visible = false;
         this.ExternalNameTextField.TextChanged += new System.EventHandler(this.ExternalNameTextField_TextChanged);
         // 
         // ExternalNameLabel
         // 
         this.ExternalNameLabel.AutoSize = true;
         this.ExternalNameLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ExternalNameLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.ExternalNameLabel.Location = new System.Drawing.Point(0, 224);
         this.ExternalNameLabel.Name = "ExternalNameLabel";
         this.ExternalNameLabel.Size = new System.Drawing.Size(77, 16);
         this.ExternalNameLabel.TabIndex = 9;
         this.ExternalNameLabel.Text = "External name";
         this.ExternalNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.ExternalNameLabel.Visible = false;
         // 
         // dB2SchemaConnComboBox1
         // 
         this.dB2SchemaConnComboBox1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.dB2SchemaConnComboBox1.CurrentConnXML = null;
         this.dB2SchemaConnComboBox1.DB2SchemaName = "";
         this.dB2SchemaConnComboBox1.Location = new System.Drawing.Point(0, 24);
         this.dB2SchemaConnComboBox1.Name = "dB2SchemaConnComboBox1";
         this.dB2SchemaConnComboBox1.Size = new System.Drawing.Size(656, 21);
         this.dB2SchemaConnComboBox1.TabIndex = 2;
         this.dB2SchemaConnComboBox1.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.dB2SchemaConnComboBox1_OnDB2SchemaChanged);
         this.dB2SchemaConnComboBox1.OnDB2SchemaBoxLostFocus += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.dB2SchemaConnComboBox1_OnDB2SchemaBoxLostFocus);
         // 
         // UDFORtrnTypeLabel
         // 
         this.UDFORtrnTypeLabel.AutoSize = true;
         this.UDFORtrnTypeLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.UDFORtrnTypeLabel.Location = new System.Drawing.Point(0, 224);
         this.UDFORtrnTypeLabel.Name = "UDFORtrnTypeLabel";
         this.UDFORtrnTypeLabel.Size = new System.Drawing.Size(35, 16);
         this.UDFORtrnTypeLabel.TabIndex = 11;
         this.UDFORtrnTypeLabel.Text = "label1";
         this.UDFORtrnTypeLabel.Visible = false;
         // 
         // UDFOutPutTypeComboBox
         // 
         this.UDFOutPutTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.UDFOutPutTypeComboBox.ItemHeight = 13;
         this.UDFOutPutTypeComboBox.Location = new System.Drawing.Point(0, 248);
         this.UDFOutPutTypeComboBox.Name = "UDFOutPutTypeComboBox";
         this.UDFOutPutTypeComboBox.Size = new System.Drawing.Size(152, 21);
         this.UDFOutPutTypeComboBox.Sorted = true;
         this.UDFOutPutTypeComboBox.TabIndex = 12;
         this.UDFOutPutTypeComboBox.Visible = false;
         this.UDFOutPutTypeComboBox.SelectedValueChanged += new System.EventHandler(this.UDFOutPutTypeComboBox_SelectedValueChanged);
         // 
         // UDFOutPutTypeLabel
         // 
         this.UDFOutPutTypeLabel.AutoSize = true;
         this.UDFOutPutTypeLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.UDFOutPutTypeLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.UDFOutPutTypeLabel.Location = new System.Drawing.Point(0, 224);
         this.UDFOutPutTypeLabel.Name = "UDFOutPutTypeLabel";
         this.UDFOutPutTypeLabel.Size = new System.Drawing.Size(92, 16);
         this.UDFOutPutTypeLabel.TabIndex = 9;
         this.UDFOutPutTypeLabel.Text = "Output Typeeeee";
         this.UDFOutPutTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.UDFOutPutTypeLabel.Visible = false;
         // 
         // SchemaNameLabel
         // 
         this.SchemaNameLabel.AutoSize = true;
         this.SchemaNameLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SchemaNameLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.SchemaNameLabel.Location = new System.Drawing.Point(0, 0);
         this.SchemaNameLabel.Name = "SchemaNameLabel";
         this.SchemaNameLabel.Size = new System.Drawing.Size(79, 16);
         this.SchemaNameLabel.TabIndex = 1;
         this.SchemaNameLabel.Text = "Schema Name";
         this.SchemaNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SpecificNameTextField
         // 
         this.SpecificNameTextField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.SpecificNameTextField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SpecificNameTextField.Location = new System.Drawing.Point(0, 136);
         this.SpecificNameTextField.MaxLength = 19;
         this.SpecificNameTextField.Name = "SpecificNameTextField";
         this.SpecificNameTextField.Size = new System.Drawing.Size(648, 20);
         this.SpecificNameTextField.TabIndex = 6;
         this.SpecificNameTextField.Text = "";
         this.SpecificNameTextField.TextChanged += new System.EventHandler(this.SpecificNameTextField_TextChanged);
         this.SpecificNameTextField.Leave += new System.EventHandler(this.SpecificNameTextField_Leave);
         // 
         // SpecificNameLabel
         // 
         this.SpecificNameLabel.AutoSize = true;
         this.SpecificNameLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SpecificNameLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.SpecificNameLabel.Location = new System.Drawing.Point(0, 112);
         this.SpecificNameLabel.Name = "SpecificNameLabel";
         this.SpecificNameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.SpecificNameLabel.Size = new System.Drawing.Size(77, 16);
         this.SpecificNameLabel.TabIndex = 5;
         this.SpecificNameLabel.Text = "Specific Name";
         this.SpecificNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // CommentTextField
         // 
         this.CommentTextField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.CommentTextField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.CommentTextField.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.CommentTextField.Location = new System.Drawing.Point(0, 192);
         this.CommentTextField.Name = "CommentTextField";
         this.CommentTextField.ScrollBars = System.Windows.Forms.ScrollBars.Both;
         this.CommentTextField.Size = new System.Drawing.Size(648, 20);
         this.CommentTextField.TabIndex = 8;
         this.CommentTextField.Text = "";
         this.CommentTextField.TextChanged += new System.EventHandler(this.CommentTextField_TextChanged);
         // 
         // NameTextField
         // 
         this.NameTextField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.NameTextField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.NameTextField.Location = new System.Drawing.Point(0, 80);
         this.NameTextField.MaxLength = 129;
         this.NameTextField.Name = "NameTextField";
         this.NameTextField.Size = new System.Drawing.Size(648, 20);
         this.NameTextField.TabIndex = 4;
         this.NameTextField.Text = "";
         this.NameTextField.TextChanged += new System.EventHandler(this.NameTextField_TextChanged);
         this.NameTextField.Leave += new System.EventHandler(this.NameTextField_Leave);
         this.NameTextField.Enter += new System.EventHandler(this.NameTextField_Enter);
         // 
         // CommentLabel
         // 
         this.CommentLabel.AutoSize = true;
         this.CommentLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.CommentLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.CommentLabel.Location = new System.Drawing.Point(0, 168);
         this.CommentLabel.Name = "CommentLabel";
         this.CommentLabel.Size = new System.Drawing.Size(53, 16);
         this.CommentLabel.TabIndex = 7;
         this.CommentLabel.Text = "Comment";
         this.CommentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // ProcedureNameLabel
         // 
         this.ProcedureNameLabel.AutoSize = true;
         this.ProcedureNameLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ProcedureNameLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.ProcedureNameLabel.Location = new System.Drawing.Point(0, 56);
         this.ProcedureNameLabel.Name = "ProcedureNameLabel";
         this.ProcedureNameLabel.Size = new System.Drawing.Size(76, 16);
         this.ProcedureNameLabel.TabIndex = 3;
         this.ProcedureNameLabel.Text = "procfuncname";
         this.ProcedureNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SQLPage
         // 
         this.SQLPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.SQLPage.Controls.Add(this.SQLListBox);
         this.SQLPage.Controls.Add(this.SQLDetailGroupBox);
         this.SQLPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
         this.SQLPage.Location = new System.Drawing.Point(17, 82);
         this.SQLPage.Name = "SQLPage";
         this.SQLPage.Size = new System.Drawing.Size(654, 315);
         this.SQLPage.TabIndex = 0;
         this.SQLPage.Visible = false;
         this.SQLPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLPage_NextButtonClick);
         this.SQLPage.FinishButtonClick += new System.EventHandler(this.SQLPage_FinishButtonClick);
         // 
         // SQLListBox
         // 
         this.SQLListBox.AccessibleDescription = "Statements";
         this.SQLListBox.AccessibleName = "Statements";
         this.SQLListBox.AddButtonText = "";
         this.SQLListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.SQLListBox.DontTouchTheEnability = false;
         this.SQLListBox.DuplicateNotAllowed = true;
         this.SQLListBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLListBox.IgnoreSelectedIndexChanged = false;
         this.SQLListBox.ListBoxItemObjectCollection = null;
         this.SQLListBox.ListBoxLabel = "Statements";
         this.SQLListBox.Location = new System.Drawing.Point(3, 0);
         this.SQLListBox.Name = "SQLListBox";
         this.SQLListBox.RemoveButtonText = "";
         this.SQLListBox.SelectedListBoxItemIndex = -1;
         this.SQLListBox.Size = new System.Drawing.Size(240, 320);
         this.SQLListBox.TabIndex = 1;
         this.SQLListBox.OnSelectedItemChanged += new System.EventHandler(this.SQLListBox_OnSelectedItemChanged);
         this.SQLListBox.OnMoveUpListItemBefore += new System.EventHandler(this.SQLListBox_OnMoveDownListItemBefore);
         this.SQLListBox.OnAddClickButton += new System.EventHandler(this.SQLListBox_OnAddClickButton);
         this.SQLListBox.OnRemoveShuffleUp += new System.EventHandler(this.SQLListBox_OnRemoveShuffleUp);
         this.SQLListBox.OnReplaceItemBefore += new System.EventHandler(this.SQLListBox_OnReplaceItemBefore);
         this.SQLListBox.OnRemoveListItemAfter += new System.EventHandler(this.SQLListBox_OnRemoveListItemAfter);
         this.SQLListBox.OnMoveDownListItemAfter += new System.EventHandler(this.SQLListBox_OnMoveDownListItemAfter);
         this.SQLListBox.OnRemoveListItemBefore += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.BoolReturnTypeEvent(this.SQLListBox_OnRemoveListItemBefore);
         this.SQLListBox.OnMoveDownListItemBefore += new System.EventHandler(this.SQLListBox_OnMoveDownListItemBefore);
         this.SQLListBox.OnMoveUpListItemAfter += new System.EventHandler(this.SQLListBox_OnMoveDownListItemAfter);
         this.SQLListBox.OnDuplcateItemEncountered += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.DuplcateItemEncountered(this.SQLListBox_OnDuplcateItemEncountered);
         // 
         // SQLDetailGroupBox
         // 
         this.SQLDetailGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.SQLDetailGroupBox.Controls.Add(this.SQLPlacerField);
         this.SQLDetailGroupBox.Controls.Add(this.ValidateBtn);
         this.SQLDetailGroupBox.Controls.Add(this.SQLStatementField);
         this.SQLDetailGroupBox.Controls.Add(this.SQLReturnTypeComboBox);
         this.SQLDetailGroupBox.Controls.Add(this.SQLReturnTypeLabel);
         this.SQLDetailGroupBox.Controls.Add(this.SQLExecutionLabel);
         this.SQLDetailGroupBox.Controls.Add(this.SQLClearSQLFieldButton);
         this.SQLDetailGroupBox.Controls.Add(this.SQLStatementLabel);
         this.SQLDetailGroupBox.Controls.Add(this.SQLNameLabel);
         this.SQLDetailGroupBox.Controls.Add(this.SQLNameField);
         this.SQLDetailGroupBox.Enabled = false;
         this.SQLDetailGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLDetailGroupBox.Location = new System.Drawing.Point(248, 0);
         this.SQLDetailGroupBox.Name = "SQLDetailGroupBox";
         this.SQLDetailGroupBox.Size = new System.Drawing.Size(400, 312);
         this.SQLDetailGroupBox.TabIndex = 2;
         this.SQLDetailGroupBox.TabStop = false;
         this.SQLDetailGroupBox.Text = "Statement Detail";
         // 
         // SQLPlacerField
         // 
         this.SQLPlacerField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.SQLPlacerField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLPlacerField.Location = new System.Drawing.Point(312, 40);
         this.SQLPlacerField.Name = "SQLPlacerField";
         this.SQLPlacerField.Size = new System.Drawing.Size(80, 20);
         this.SQLPlacerField.TabIndex = 4;
         this.SQLPlacerField.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         // 
         // ValidateBtn
         // 
         this.ValidateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ValidateBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.ValidateBtn.Location = new System.Drawing.Point(40, 278);
         this.ValidateBtn.Name = "ValidateBtn";
         this.ValidateBtn.Size = new System.Drawing.Size(168, 26);
         this.ValidateBtn.TabIndex = 10;
         // 
         // SQLStatementField
         // 
         this.SQLStatementField.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
         this.SQLStatementField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
         this.SQLStatementField.DontDisplaySQLError = false;
         this.SQLStatementField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLStatementField.Location = new System.Drawing.Point(8, 152);
         this.SQLStatementField.Name = "SQLStatementField";
         this.SQLStatementField.ReadOnly = false;
         this.SQLStatementField.Size = new System.Drawing.Size(384, 120);
         this.SQLStatementField.SQLValidateButton = null;
         this.SQLStatementField.TabIndex = 8;
         this.SQLStatementField.OnDB2EditorKeyUp += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorGeneralEventHandler(this.SQLStatementField_OnDB2EditorKeyUp);
         this.SQLStatementField.OnDB2EditorTextChanged += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorTextChangedEventHandler(this.SQLStatementField_OnDB2EditorTextChanged);
         // 
         // SQLReturnTypeComboBox
         // 
         this.SQLReturnTypeComboBox.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.SQLReturnTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.SQLReturnTypeComboBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLReturnTypeComboBox.ItemHeight = 14;
         this.SQLReturnTypeComboBox.Location = new System.Drawing.Point(8, 96);
         this.SQLReturnTypeComboBox.Name = "SQLReturnTypeComboBox";
         this.SQLReturnTypeComboBox.Size = new System.Drawing.Size(272, 22);
         this.SQLReturnTypeComboBox.TabIndex = 6;
         this.SQLReturnTypeComboBox.SelectedValueChanged += new System.EventHandler(this.SQLReturnTypeComboBox_SelectedValueChanged);
         // 
         // SQLReturnTypeLabel
         // 
         this.SQLReturnTypeLabel.AutoSize = true;
         this.SQLReturnTypeLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLReturnTypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.SQLReturnTypeLabel.Location = new System.Drawing.Point(8, 72);
         this.SQLReturnTypeLabel.Name = "SQLReturnTypeLabel";
         this.SQLReturnTypeLabel.Size = new System.Drawing.Size(170, 16);
         this.SQLReturnTypeLabel.TabIndex = 5;
         this.SQLReturnTypeLabel.Text = "Return Type Brandt jksecond line";
         this.SQLReturnTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SQLExecutionLabel
         // 
         this.SQLExecutionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.SQLExecutionLabel.AutoSize = true;
         this.SQLExecutionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.SQLExecutionLabel.Location = new System.Drawing.Point(312, 16);
         this.SQLExecutionLabel.Name = "SQLExecutionLabel";
         this.SQLExecutionLabel.Size = new System.Drawing.Size(33, 16);
         this.SQLExecutionLabel.TabIndex = 3;
         this.SQLExecutionLabel.Text = "Order";
         this.SQLExecutionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SQLClearSQLFieldButton
         // 
         this.SQLClearSQLFieldButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.SQLClearSQLFieldButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.SQLClearSQLFieldButton.Location = new System.Drawing.Point(224, 278);
         this.SQLClearSQLFieldButton.Name = "SQLClearSQLFieldButton";
         this.SQLClearSQLFieldButton.Size = new System.Drawing.Size(168, 26);
         this.SQLClearSQLFieldButton.TabIndex = 9;
         this.SQLClearSQLFieldButton.Click += new System.EventHandler(this.SQLClearSQLFieldButton_Click);
         // 
         // SQLStatementLabel
         // 
         this.SQLStatementLabel.AutoSize = true;
         this.SQLStatementLabel.BackColor = System.Drawing.SystemColors.Control;
         this.SQLStatementLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLStatementLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.SQLStatementLabel.Location = new System.Drawing.Point(8, 128);
         this.SQLStatementLabel.Name = "SQLStatementLabel";
         this.SQLStatementLabel.Size = new System.Drawing.Size(82, 16);
         this.SQLStatementLabel.TabIndex = 7;
         this.SQLStatementLabel.Text = "SQL Statement";
         this.SQLStatementLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SQLNameLabel
         // 
         this.SQLNameLabel.AutoSize = true;
         this.SQLNameLabel.BackColor = System.Drawing.SystemColors.Control;
         this.SQLNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.SQLNameLabel.Location = new System.Drawing.Point(8, 16);
         this.SQLNameLabel.Name = "SQLNameLabel";
         this.SQLNameLabel.Size = new System.Drawing.Size(34, 16);
         this.SQLNameLabel.TabIndex = 1;
         this.SQLNameLabel.Text = "Name";
         this.SQLNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SQLNameField
         // 
         this.SQLNameField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.SQLNameField.Location = new System.Drawing.Point(8, 40);
         this.SQLNameField.MaxLength = 19;
         this.SQLNameField.Name = "SQLNameField";
         this.SQLNameField.Size = new System.Drawing.Size(272, 20);
         this.SQLNameField.TabIndex = 2;
         this.SQLNameField.Text = "";
         this.SQLNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SQLNameField_KeyUp);
         // 
         // UDFReturnTypePage
         // 
         this.UDFReturnTypePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.UDFReturnTypePage.Controls.Add(this.UDFImportBtn);
         this.UDFReturnTypePage.Controls.Add(this.UDFReturnTypeGroupBox);
         this.UDFReturnTypePage.Controls.Add(this.TableUDFReturnColumnsListBox);
         this.UDFReturnTypePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
         this.UDFReturnTypePage.Location = new System.Drawing.Point(17, 82);
         this.UDFReturnTypePage.Name = "UDFReturnTypePage";
         this.UDFReturnTypePage.Size = new System.Drawing.Size(654, 315);
         this.UDFReturnTypePage.TabIndex = 0;
         this.UDFReturnTypePage.Visible = false;
         // 
         // UDFImportBtn
         // 
         this.UDFImportBtn.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.UDFImportBtn.Location = new System.Drawing.Point(520, 288);
         this.UDFImportBtn.Name = "UDFImportBtn";
         this.UDFImportBtn.Size = new System.Drawing.Size(126, 26);
         this.UDFImportBtn.TabIndex = 8;
         this.UDFImportBtn.Text = "Import...";
         this.UDFImportBtn.Click += new System.EventHandler(this.UDFImportBtn_Click);
         // 
         // UDFReturnTypeGroupBox
         // 
         this.UDFReturnTypeGroupBox.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
           | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));

         this.UDFReturnTypeGroupBox.Controls.Add(this.TblColumnOrderLbl);
         this.UDFReturnTypeGroupBox.Controls.Add(this.TblColumnOrderNumericCtl);
         this.UDFReturnTypeGroupBox.Controls.Add(this.UDFReturnType);
         this.UDFReturnTypeGroupBox.Controls.Add(this.ReturnColumnNameLable);
         this.UDFReturnTypeGroupBox.Controls.Add(this.ReturnColumnNameField);
         this.UDFReturnTypeGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.UDFReturnTypeGroupBox.Location = new System.Drawing.Point(248, 0);
         this.UDFReturnTypeGroupBox.Name = "UDFReturnTypeGroupBox";
         this.UDFReturnTypeGroupBox.Size = new System.Drawing.Size(400, 272);
         this.UDFReturnTypeGroupBox.TabIndex = 2;
         this.UDFReturnTypeGroupBox.TabStop = false;
         this.UDFReturnTypeGroupBox.Text = "groupBox1";

         // 
         // TblColumnOrderLbl
         // 
         this.TblColumnOrderLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.TblColumnOrderLbl.AutoSize = true;
         this.TblColumnOrderLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.TblColumnOrderLbl.Location = new System.Drawing.Point(312, 16);
         this.TblColumnOrderLbl.Name = "TblColumnOrderLbl";
         this.TblColumnOrderLbl.Size = new System.Drawing.Size(33, 16);
         this.TblColumnOrderLbl.TabIndex = 5;
         this.TblColumnOrderLbl.Text = "Order";
         this.TblColumnOrderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // TblColumnOrderNumericCtl
         // 
         this.TblColumnOrderNumericCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.TblColumnOrderNumericCtl.Location = new System.Drawing.Point(312, 40);
         this.TblColumnOrderNumericCtl.Name = "TblColumnOrderNumericCtl";
         this.TblColumnOrderNumericCtl.Size = new System.Drawing.Size(80, 20);
         this.TblColumnOrderNumericCtl.TabIndex = 6;
         this.TblColumnOrderNumericCtl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         // 
         // UDFReturnType
         // 
         this.UDFReturnType.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
         this.UDFReturnType.AS400 = false;
         this.UDFReturnType.DecimalPrecisionMaximumValue = new decimal(new int[] {
                                                                                    1,
                                                                                    0,
                                                                                    0,
                                                                                    -2147483648});
         this.UDFReturnType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.UDFReturnType.Location = new System.Drawing.Point(8, 88);
         this.UDFReturnType.Name = "UDFReturnType";
         this.UDFReturnType.OS390 = false;
         this.UDFReturnType.Size = new System.Drawing.Size(384, 160);
         this.UDFReturnType.TabIndex = 7;
         this.UDFReturnType.Type = "";
         // 
         // ReturnColumnNameLable
         // 
         this.ReturnColumnNameLable.AutoSize = true;
         this.ReturnColumnNameLable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.ReturnColumnNameLable.Location = new System.Drawing.Point(8, 16);
         this.ReturnColumnNameLable.Name = "ReturnColumnNameLable";
         this.ReturnColumnNameLable.Size = new System.Drawing.Size(34, 16);
         this.ReturnColumnNameLable.TabIndex = 3;
         this.ReturnColumnNameLable.Text = "Name";
         this.ReturnColumnNameLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.ReturnColumnNameLable.Visible = false;
         // 
         // ReturnColumnNameField
         // 
         this.ReturnColumnNameField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.ReturnColumnNameField.Location = new System.Drawing.Point(8, 40);
         this.ReturnColumnNameField.MaxLength = 19;
         this.ReturnColumnNameField.Name = "ReturnColumnNameField";
         this.ReturnColumnNameField.Size = new System.Drawing.Size(272, 20);
         this.ReturnColumnNameField.TabIndex = 4;
         this.ReturnColumnNameField.Text = "";
         this.ReturnColumnNameField.Visible = false;
         this.ReturnColumnNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ReturnColumnNameField_KeyUp);
         // 
         // TableUDFReturnColumnsListBox
         // 
         this.TableUDFReturnColumnsListBox.AccessibleDescription = "Add Your Label text Here";
         this.TableUDFReturnColumnsListBox.AccessibleName = "Add Your Label text Here";
         this.TableUDFReturnColumnsListBox.AddButtonText = "";
         this.TableUDFReturnColumnsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.TableUDFReturnColumnsListBox.DontTouchTheEnability = false;
         this.TableUDFReturnColumnsListBox.DuplicateNotAllowed = true;
         this.TableUDFReturnColumnsListBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = false;
         this.TableUDFReturnColumnsListBox.ListBoxItemObjectCollection = null;
         this.TableUDFReturnColumnsListBox.ListBoxLabel = "Add Your Label text Here";
         this.TableUDFReturnColumnsListBox.Location = new System.Drawing.Point(3, 0);
         this.TableUDFReturnColumnsListBox.Name = "TableUDFReturnColumnsListBox";
         this.TableUDFReturnColumnsListBox.RemoveButtonText = "";
         this.TableUDFReturnColumnsListBox.SelectedListBoxItemIndex = -1;
         this.TableUDFReturnColumnsListBox.Size = new System.Drawing.Size(240, 320);
         this.TableUDFReturnColumnsListBox.TabIndex = 1;
         this.TableUDFReturnColumnsListBox.Visible = false;
         this.TableUDFReturnColumnsListBox.OnSelectedItemChanged += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnSelectedItemChanged);
         this.TableUDFReturnColumnsListBox.OnMoveUpListItemBefore += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveUpListItemBefore);
         this.TableUDFReturnColumnsListBox.OnAddClickButton += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnAddClickButton);
         this.TableUDFReturnColumnsListBox.OnRemoveShuffleUp += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnRemoveShuffleUp);
         this.TableUDFReturnColumnsListBox.OnAddListItem += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnAddListItem);
         this.TableUDFReturnColumnsListBox.OnRemoveListItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnRemoveListItemAfter);
         this.TableUDFReturnColumnsListBox.OnMoveDownListItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveDownListItemAfter);
         this.TableUDFReturnColumnsListBox.OnRemoveListItemBefore += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.BoolReturnTypeEvent(this.TableUDFReturnColumnsListBox_OnRemoveListItemBefore);
         this.TableUDFReturnColumnsListBox.OnReplaceItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnReplaceItemAfter);
         this.TableUDFReturnColumnsListBox.OnMoveDownListItemBefore += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveDownListItemBefore);
         this.TableUDFReturnColumnsListBox.OnMoveUpListItemAfter += new System.EventHandler(this.TableUDFReturnColumnsListBox_OnMoveUpListItemAfter);
         this.TableUDFReturnColumnsListBox.OnDuplcateItemEncountered += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.DuplcateItemEncountered(this.TableUDFReturnColumnsListBox_OnDuplcateItemEncountered);
         // 
         // ParametersPage
         // 
         this.ParametersPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.ParametersPage.Controls.Add(this.ImportButton);
         this.ParametersPage.Controls.Add(this.ParamListBox);
         this.ParametersPage.Controls.Add(this.ParamParameterGroupBox);
         this.ParametersPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
         this.ParametersPage.Location = new System.Drawing.Point(17, 82);
         this.ParametersPage.Name = "ParametersPage";
         this.ParametersPage.Size = new System.Drawing.Size(654, 315);
         this.ParametersPage.TabIndex = 0;
         this.ParametersPage.Visible = false;
         this.ParametersPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ParametersPage_BackButtonClick);
         this.ParametersPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ParametersPage_NextButtonClick);
         // 
         // ImportButton
         // 
         this.ImportButton.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ImportButton.Location = new System.Drawing.Point(520, 288);
         this.ImportButton.Name = "ImportButton";
         this.ImportButton.Size = new System.Drawing.Size(126, 26);
         this.ImportButton.TabIndex = 3;
         this.ImportButton.Text = "Import...";
         this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
         // 
         // ParamListBox
         // 
         this.ParamListBox.AccessibleDescription = "Parameters";
         this.ParamListBox.AccessibleName = "Parameters";
         this.ParamListBox.AddButtonText = "";
         this.ParamListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.ParamListBox.DontTouchTheEnability = false;
         this.ParamListBox.DuplicateNotAllowed = true;
         this.ParamListBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ParamListBox.IgnoreSelectedIndexChanged = false;
         this.ParamListBox.ListBoxItemObjectCollection = null;
         this.ParamListBox.ListBoxLabel = "Parameters";
         this.ParamListBox.Location = new System.Drawing.Point(3, 0);
         this.ParamListBox.Name = "ParamListBox";
         this.ParamListBox.RemoveButtonText = "";
         this.ParamListBox.SelectedListBoxItemIndex = -1;
         this.ParamListBox.Size = new System.Drawing.Size(240, 320);
         this.ParamListBox.TabIndex = 1;
         this.ParamListBox.OnSelectedItemChanged += new System.EventHandler(this.ParamListBox_OnSelectedItemChanged);
         this.ParamListBox.OnMoveUpListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
         this.ParamListBox.OnAddClickButton += new System.EventHandler(this.ParamListBox_OnAddClickButton);
         this.ParamListBox.OnRemoveShuffleUp += new System.EventHandler(this.ParamListBox_OnRemoveShuffleUp);
         this.ParamListBox.OnAddListItem += new System.EventHandler(this.ParamListBox_OnAddListItem);
         this.ParamListBox.OnRemoveListItemAfter += new System.EventHandler(this.ParamListBox_OnRemoveListItemAfter);
         this.ParamListBox.OnMoveDownListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
         this.ParamListBox.OnRemoveListItemBefore += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.BoolReturnTypeEvent(this.ParamListBox_OnRemoveListItemBefore);
         this.ParamListBox.OnReplaceItemAfter += new System.EventHandler(this.ParamListBox_OnReplaceItemAfter);
         this.ParamListBox.OnMoveDownListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
         this.ParamListBox.OnMoveUpListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
         this.ParamListBox.OnDuplcateItemEncountered += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.DuplcateItemEncountered(this.ParamListBox_OnDuplcateItemEncountered);
         // 
         // ParamParameterGroupBox
         // 
         this.ParamParameterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.ParamParameterGroupBox.Controls.Add(this.ParamCommentLabel);
         this.ParamParameterGroupBox.Controls.Add(this.ParamCommentField);
         this.ParamParameterGroupBox.Controls.Add(this.ParameterType);
         this.ParamParameterGroupBox.Controls.Add(this.ParamModeLabel);
         this.ParamParameterGroupBox.Controls.Add(this.ParamModeComboBox);
         this.ParamParameterGroupBox.Controls.Add(this.ParamOrderLabel);
         this.ParamParameterGroupBox.Controls.Add(this.ParamPositionField);
         this.ParamParameterGroupBox.Controls.Add(this.ParamNameField);
         this.ParamParameterGroupBox.Controls.Add(this.ParamNameLabel);
         this.ParamParameterGroupBox.Enabled = false;
         this.ParamParameterGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ParamParameterGroupBox.Location = new System.Drawing.Point(248, 0);
         this.ParamParameterGroupBox.Name = "ParamParameterGroupBox";
         this.ParamParameterGroupBox.Size = new System.Drawing.Size(400, 272);
         this.ParamParameterGroupBox.TabIndex = 2;
         this.ParamParameterGroupBox.TabStop = false;
         this.ParamParameterGroupBox.Text = "Parameter Detail";
         // 
         // ParamCommentLabel
         // 
         this.ParamCommentLabel.AutoSize = true;
         this.ParamCommentLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.ParamCommentLabel.Location = new System.Drawing.Point(8, 72);
         this.ParamCommentLabel.Name = "ParamCommentLabel";
         this.ParamCommentLabel.Size = new System.Drawing.Size(53, 16);
         this.ParamCommentLabel.TabIndex = 7;
         this.ParamCommentLabel.Text = "Comment";
         this.ParamCommentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // ParamCommentField
         // 
         this.ParamCommentField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.ParamCommentField.Location = new System.Drawing.Point(8, 96);
         this.ParamCommentField.Name = "ParamCommentField";
         this.ParamCommentField.ScrollBars = System.Windows.Forms.ScrollBars.Both;
         this.ParamCommentField.Size = new System.Drawing.Size(272, 20);
         this.ParamCommentField.TabIndex = 8;
         this.ParamCommentField.Text = "";
         this.ParamCommentField.TextChanged += new System.EventHandler(this.ParamCommentField_TextChanged);
         // 
         // ParameterType
         // 
         this.ParameterType.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
         this.ParameterType.AS400 = false;
         this.ParameterType.DecimalPrecisionMaximumValue = new decimal(new int[] {
                                                                                    1,
                                                                                    0,
                                                                                    0,
                                                                                    -2147483648});
         this.ParameterType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ParameterType.Location = new System.Drawing.Point(8, 144);
         this.ParameterType.Name = "ParameterType";
         this.ParameterType.OS390 = false;
         this.ParameterType.Size = new System.Drawing.Size(390, 120);
         this.ParameterType.TabIndex = 11;
         this.ParameterType.Type = "";
         // 
         // ParamModeLabel
         // 
         this.ParamModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.ParamModeLabel.AutoSize = true;
         this.ParamModeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.ParamModeLabel.Location = new System.Drawing.Point(312, 72);
         this.ParamModeLabel.Name = "ParamModeLabel";
         this.ParamModeLabel.Size = new System.Drawing.Size(33, 16);
         this.ParamModeLabel.TabIndex = 9;
         this.ParamModeLabel.Text = "Mode";
         this.ParamModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // ParamModeComboBox
         // 
         this.ParamModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.ParamModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.ParamModeComboBox.ItemHeight = 14;
         this.ParamModeComboBox.Location = new System.Drawing.Point(312, 96);
         this.ParamModeComboBox.Name = "ParamModeComboBox";
         this.ParamModeComboBox.Size = new System.Drawing.Size(80, 22);
         this.ParamModeComboBox.TabIndex = 10;
         this.ParamModeComboBox.TextChanged += new System.EventHandler(this.ParamModeComboBox_SelectedIndexChanged);
         this.ParamModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ParamModeComboBox_SelectedIndexChanged);
         // 
         // ParamOrderLabel
         // 
         this.ParamOrderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.ParamOrderLabel.AutoSize = true;
         this.ParamOrderLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ParamOrderLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.ParamOrderLabel.Location = new System.Drawing.Point(312, 16);
         this.ParamOrderLabel.Name = "ParamOrderLabel";
         this.ParamOrderLabel.Size = new System.Drawing.Size(33, 16);
         this.ParamOrderLabel.TabIndex = 5;
         this.ParamOrderLabel.Text = "Order";
         this.ParamOrderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // ParamPositionField
         // 
         this.ParamPositionField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.ParamPositionField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ParamPositionField.Location = new System.Drawing.Point(312, 40);
         this.ParamPositionField.Name = "ParamPositionField";
         this.ParamPositionField.Size = new System.Drawing.Size(80, 20);
         this.ParamPositionField.TabIndex = 6;
         this.ParamPositionField.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         // 
         // ParamNameField
         // 
         this.ParamNameField.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.ParamNameField.Location = new System.Drawing.Point(8, 40);
         this.ParamNameField.MaxLength = 18;
         this.ParamNameField.Name = "ParamNameField";
         this.ParamNameField.Size = new System.Drawing.Size(272, 20);
         this.ParamNameField.TabIndex = 4;
         this.ParamNameField.Text = "";
         this.ParamNameField.WordWrap = false;
         this.ParamNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamNameField_KeyUp);
         // 
         // ParamNameLabel
         // 
         this.ParamNameLabel.AutoSize = true;
         this.ParamNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.ParamNameLabel.Location = new System.Drawing.Point(8, 16);
         this.ParamNameLabel.Name = "ParamNameLabel";
         this.ParamNameLabel.Size = new System.Drawing.Size(34, 16);
         this.ParamNameLabel.TabIndex = 3;
         this.ParamNameLabel.Text = "Name";
         this.ParamNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SQLDDLScriptPage
         // 
         this.SQLDDLScriptPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.SQLDDLScriptPage.Controls.Add(this.CodeFragOptionButton);
         this.SQLDDLScriptPage.Controls.Add(this.SQLErrorsLabel);
         this.SQLDDLScriptPage.Controls.Add(this.SQLErrorsComboBox);
         this.SQLDDLScriptPage.Controls.Add(this.AdvancedOptionButton);
         this.SQLDDLScriptPage.Controls.Add(this.ibmvsScriptOptionsWidget1);
         this.SQLDDLScriptPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
         this.SQLDDLScriptPage.Location = new System.Drawing.Point(17, 82);
         this.SQLDDLScriptPage.Name = "SQLDDLScriptPage";
         this.SQLDDLScriptPage.Size = new System.Drawing.Size(654, 315);
         this.SQLDDLScriptPage.TabIndex = 0;
         this.SQLDDLScriptPage.Visible = false;
         // 
         // CodeFragOptionButton
         // 
         this.CodeFragOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.CodeFragOptionButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.CodeFragOptionButton.Location = new System.Drawing.Point(440, 288);
         this.CodeFragOptionButton.Name = "CodeFragOptionButton";
         this.CodeFragOptionButton.Size = new System.Drawing.Size(208, 26);
         this.CodeFragOptionButton.TabIndex = 4;
         this.CodeFragOptionButton.Tag = "";
         this.CodeFragOptionButton.Text = "Insert code fragments...";
         this.CodeFragOptionButton.Click += new System.EventHandler(this.CodeFragOptionButton_Click);
         // 
         // SQLErrorsLabel
         // 
         this.SQLErrorsLabel.AutoSize = true;
         this.SQLErrorsLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLErrorsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.SQLErrorsLabel.Location = new System.Drawing.Point(0, 200);
         this.SQLErrorsLabel.Name = "SQLErrorsLabel";
         this.SQLErrorsLabel.Size = new System.Drawing.Size(103, 16);
         this.SQLErrorsLabel.TabIndex = 2;
         this.SQLErrorsLabel.Text = "SQL Error Handling";
         this.SQLErrorsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SQLErrorsComboBox
         // 
         this.SQLErrorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.SQLErrorsComboBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SQLErrorsComboBox.ItemHeight = 14;
         this.SQLErrorsComboBox.Location = new System.Drawing.Point(0, 224);
         this.SQLErrorsComboBox.Name = "SQLErrorsComboBox";
         this.SQLErrorsComboBox.Size = new System.Drawing.Size(168, 22);
         this.SQLErrorsComboBox.Sorted = true;
         this.SQLErrorsComboBox.TabIndex = 3;
         this.SQLErrorsComboBox.SelectedIndexChanged += new System.EventHandler(this.SQLErrorsComboBox_SelectedIndexChanged);
         // 
         // AdvancedOptionButton
         // 
         this.AdvancedOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.AdvancedOptionButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.AdvancedOptionButton.Location = new System.Drawing.Point(224, 288);
         this.AdvancedOptionButton.Name = "AdvancedOptionButton";
         this.AdvancedOptionButton.Size = new System.Drawing.Size(208, 26);
         this.AdvancedOptionButton.TabIndex = 5;
         this.AdvancedOptionButton.Click += new System.EventHandler(this.AdvancedOptionButton_Click);
         // 
         // ibmvsScriptOptionsWidget1
         // 
         this.ibmvsScriptOptionsWidget1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.ibmvsScriptOptionsWidget1.HideGenDropStmntCheckBox = false;
         this.ibmvsScriptOptionsWidget1.HideGrantPermStmntCheckBox = false;
         this.ibmvsScriptOptionsWidget1.Location = new System.Drawing.Point(0, 0);
         this.ibmvsScriptOptionsWidget1.MasterModelDOM = null;
         this.ibmvsScriptOptionsWidget1.ModelDOMXpath = null;
         this.ibmvsScriptOptionsWidget1.Name = "ibmvsScriptOptionsWidget1";
         this.ibmvsScriptOptionsWidget1.Size = new System.Drawing.Size(648, 192);
         this.ibmvsScriptOptionsWidget1.TabIndex = 1;
         this.ibmvsScriptOptionsWidget1.UIManager = null;
         this.ibmvsScriptOptionsWidget1.Value = null;
         // 
         // ProjectSelectionPage
         // 
         this.ProjectSelectionPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.ProjectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget1);
         this.ProjectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.False;
         this.ProjectSelectionPage.Location = new System.Drawing.Point(17, 82);
         this.ProjectSelectionPage.Name = "ProjectSelectionPage";
         this.ProjectSelectionPage.Size = new System.Drawing.Size(654, 315);
         this.ProjectSelectionPage.TabIndex = 0;
         this.ProjectSelectionPage.Visible = false;
         this.ProjectSelectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ProjectSelectionPage_NextButtonClick);
         // 
         // ibmvsdB2SelectProjWidget1
         // 
         this.ibmvsdB2SelectProjWidget1.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this.ibmvsdB2SelectProjWidget1.CheckBoxChecked = true;
         this.ibmvsdB2SelectProjWidget1.CheckBoxVisble = false;
         this.ibmvsdB2SelectProjWidget1.DB2Project = null;
         this.ibmvsdB2SelectProjWidget1.Location = new System.Drawing.Point(8, -8);
         this.ibmvsdB2SelectProjWidget1.MasterModelDOM = null;
         this.ibmvsdB2SelectProjWidget1.ModelDOMXpath = null;
         this.ibmvsdB2SelectProjWidget1.Name = "ibmvsdB2SelectProjWidget1";
         this.ibmvsdB2SelectProjWidget1.Size = new System.Drawing.Size(640, 256);
         this.ibmvsdB2SelectProjWidget1.TabIndex = 0;
         this.ibmvsdB2SelectProjWidget1.UIManager = null;
         this.ibmvsdB2SelectProjWidget1.Value = null;
         // 
         // SummaryPage
         // 
         this.SummaryPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.SummaryPage.Controls.Add(this.ibmvsSummaryPageWidget1);
         this.SummaryPage.Location = new System.Drawing.Point(17, 82);
         this.SummaryPage.Name = "SummaryPage";
         this.SummaryPage.Size = new System.Drawing.Size(654, 315);
         this.SummaryPage.TabIndex = 0;
         this.SummaryPage.Visible = false;
         this.SummaryPage.Enter += new System.EventHandler(this.SummaryPage_Enter);
         // 
         // ibmvsSummaryPageWidget1
         // 
         this.ibmvsSummaryPageWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.ibmvsSummaryPageWidget1.InDesignerMode = false;
         this.ibmvsSummaryPageWidget1.Location = new System.Drawing.Point(0, 0);
         this.ibmvsSummaryPageWidget1.MasterModelDOM = null;
         this.ibmvsSummaryPageWidget1.ModelDOMXpath = null;
         this.ibmvsSummaryPageWidget1.Name = "ibmvsSummaryPageWidget1";
         this.ibmvsSummaryPageWidget1.Size = new System.Drawing.Size(654, 315);
         this.ibmvsSummaryPageWidget1.TabIndex = 0;
         this.ibmvsSummaryPageWidget1.TitleForShowGeneratedCodeDlg = "...";
         this.ibmvsSummaryPageWidget1.UIManager = null;
         this.ibmvsSummaryPageWidget1.Value = null;
         // 
         // IBMVSDB2CreateSPWidget
         // 
         this.Controls.Add(this.wizard1);
         this.Name = "IBMVSDB2CreateSPWidget";
         this.Size = new System.Drawing.Size(688, 456);
         base.XMLManagerRootTagName = "";
         this.wizard1.ResumeLayout(false);
         this.WelcomePage.ResumeLayout(false);
         this.NamePage.ResumeLayout(false);
         this.SQLPage.ResumeLayout(false);
         this.SQLDetailGroupBox.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.SQLPlacerField)).EndInit();
         this.UDFReturnTypePage.ResumeLayout(false);
         this.UDFReturnTypeGroupBox.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.TblColumnOrderNumericCtl)).EndInit();
         this.ParametersPage.ResumeLayout(false);
         this.ParamParameterGroupBox.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).EndInit();
         this.SQLDDLScriptPage.ResumeLayout(false);
         this.ProjectSelectionPage.ResumeLayout(false);
         this.SummaryPage.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      ////////////////////////////////////////////////////////

      protected virtual string SpecificXMLRootName
      {
         // Name of the child node under this manager's XML that ToXML writes and FromXML reads.
         // InitializeTheMasterDomModel creates it, and a derived wizard can rename it.
         get
         {
            return "SP_SPECIFIC_DESCRIPTION";
         }
      }
      protected virtual string FunNameFieldXpath
      {
         // Child element that FromXML reads for the procedure name. FunSchemaXpath plays the same
         // role for the schema.
         get
         {
            return "PROCNAME";
         }
      }
      protected virtual string FunSchemaXpath
      {
         get
         {
            return "PROCSCHEMA";
         }
      }

      protected virtual void GetCodeFragHelpInfo(out string htmlFile, out string helpTopic)
      {
         // The two values become the last two entries of the object array that
         // CodeFragOptionButton_Click passes to the code fragment form.
         htmlFile = "ibmdevurf-CodeOptions.htm";
         helpTopic = "vs.ibmdb.codeoptions";
      }

      protected override void InitializeTheMasterDomModel(string xPath)
      {
         // The xPath argument is not used. The method only appends an empty node named
         // SpecificXMLRootName for ToXML to fill later.
         base.CreateAndAppendNode(SpecificXMLRootName, null);
      }

      protected virtual void SetUpTheWizard(System.Xml.XmlDocument XMLDoc)
      {
      }

      public override void ToXML()
      {
         // Without a master DOM nothing is written. The script option values are copied into the
         // manager first, because GetXML serializes only the manager's state. The project widget
         // writes its own XML unless its page is hidden.
         if (MasterModelDOM == null)
            return;
         m_spManager.DDLSCriptHeader = ibmvsScriptOptionsWidget1.ScriptHeaderField.Text;
         m_spManager.DDLSCriptTrailer = ibmvsScriptOptionsWidget1.ScriptTrailerField.Text;
         m_spManager.GenerateGrantPermissionStmnt = ibmvsScriptOptionsWidget1.GrantPermStmnt.Checked;
         m_spManager.GenerateDropStmnt = ibmvsScriptOptionsWidget1.GenDropStmnt.Checked;
         if (!HideDB2ProjSelPage)
            ibmvsdB2SelectProjWidget1.ToXML();
         string buffer = m_spManager.GetXML();
         // Assumes the node exists, which InitializeTheMasterDomModel ensures. RemoveAll drops its
         // children and attributes, so the node ends up holding only the manager's XML string.
         System.Xml.XmlNode node = GetXmlNodeRelative(SpecificXMLRootName);
         node.RemoveAll();
         node.InnerXml = buffer;
      }

      public override void FromXML()
      {
         // Runs in the reverse order of ToXML: the script options widget loads its own XML first,
         // and its values are then copied into the manager.
         ibmvsScriptOptionsWidget1.FromXML();
         if (!HideDB2ProjSelPage)
            ibmvsdB2SelectProjWidget1.FromXML();
         m_spManager.DDLSCriptHeader = ibmvsScriptOptionsWidget1.ScriptHeaderField.Text;
         m_spManager.DDLSCriptTrailer = ibmvsScriptOptionsWidget1.ScriptTrailerField.Text;
         m_spManager.GenerateGrantPermissionStmnt = ibmvsScriptOptionsWidget1.GrantPermStmnt.Checked;
         m_spManager.GenerateDropStmnt = ibmvsScriptOptionsWidget1.GenDropStmnt.Checked;
         // Falls back to this manager's absolute node when no SpecificXMLRootName child exists, so
         // plain XML without the wrapper node still loads.
         System.Xml.XmlNode rootNode = GetXmlNodeRelative(SpecificXMLRootName);
         if (rootNode == null)
            rootNode = GetXMLNodeAbsolute();
         m_spManager.SetConnXML(DataConnectionXML);
         // The schema picker is filled before DB2SchemaName is set a few lines down, so the loaded
         // name can match an entry.
         dB2SchemaConnComboBox1.PopulateTheSchemaComboBox(DataConnectionXML);
         // Each name is passed through FormatModelIdentifier and then FormatUserIdentifier, and
         // the chained assignment sets the control and the manager together. Setting
         // NameTextField.Text raises TextChanged, which may copy the name into the specific name
         // field, so the specific name is assigned after the name to have the final word.
         m_spManager.SPName = NameTextField.Text =
            Utilities.FormatUserIdentifier(Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(rootNode, FunNameFieldXpath)));
         SpecificNameTextField.Text = m_spManager.SpecificName =
            Utilities.FormatUserIdentifier(Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(rootNode, "SPECIFICNAME")));
         dB2SchemaConnComboBox1.DB2SchemaName = m_spManager.SchemaName =
            Utilities.FormatUserIdentifier(Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(rootNode, FunSchemaXpath)));
         CommentTextField.Text = m_spManager.Comment =
            Utilities.GetChildNodeToString(rootNode, "COMMENT");
         m_spManager.HeaderFragFile = Utilities.GetChildNodeToString(rootNode, "HEADER_FRAG_FILE");
         m_spManager.VariableDeclFragFile = Utilities.GetChildNodeToString(rootNode, "VAR_DEL_FRAG_FILE");
         m_spManager.ExceptionHandlerFile = Utilities.GetChildNodeToString(rootNode, "EXCEPTION_FRAG_FILE");
         m_spManager.PreReturnFragFile = Utilities.GetChildNodeToString(rootNode, "PRE_RETURN_FRAG_FILE");
         // Parameter nodes are COLUMN elements at any depth under COLUMNS. Selection handling on
         // the list box is switched off during the bulk add and switched back on before index 0 is
         // selected.
         System.Xml.XmlNodeList nodeLst = rootNode.SelectNodes("COLUMNS//COLUMN");
         ParamListBox.IgnoreSelectedIndexChanged = true;
         foreach (System.Xml.XmlNode node in nodeLst)
         {
            // Written to the field rather than CurrentParam, so ParameterType is not rebound for
            // every node while loading.
            m_currentParam = m_spManager.CreateAParameter(node);
            ParamListBox.AddToTheListBox(m_currentParam, m_currentParam.paramName);
            // CodeQ6:           
            System.Xml.XmlNodeList sqlOriginList = node.SelectNodes("SQL_REFERENCES//SQL_NAME");
            if (sqlOriginList != null)
            {
               foreach (System.Xml.XmlNode on in sqlOriginList)
               {
                  // Rebuilds the parameter's Origin map from its SQL_REFERENCES/SQL_NAME entries,
                  // each keyed by a statement name. Null keys are skipped, and a name listed twice
                  // is added only once.
                  string key = Utilities.GetChildNodeToString(on, ".");
                  if (key != null && !m_currentParam.Origin.Contains(key))
                  {
                     m_currentParam.Origin.Add(key, m_currentParam);
                  }
               }
            }
            // End CodeQ6
         }
         ParamListBox.IgnoreSelectedIndexChanged = false;
         if (ParamListBox.NumberOfItemsInTheListBox > 0)
            ParamListBox.SelectedListBoxItemIndex = 0;
         // The error type, statements and OS390 options are read after the parameters, through an
         // overridable method, so a derived wizard can read a different layout.
         HandleSpecificXMLReading(rootNode);
      }

      protected virtual string InvalidXMLMessage
      {
         get
         {
            return CNLS.loadString("WIZ_SP_INVALID_XML");
         }
      }

      protected virtual void HandleSpecificXMLReading(System.Xml.XmlNode spDesNode)
      {
         try
         {
            // Stores the ERROR_TYPE text in the manager and selects the same string in the combo.
            SQLErrorsComboBox.SelectedItem = m_spManager.ErrorsType = Utilities.GetChildNodeToString(spDesNode, "ERROR_TYPE");
            System.Xml.XmlNodeList nodeLst = spDesNode.SelectNodes("SQL_STATEMENTS//SQL_STATEMENT");
            SQLListBox.IgnoreSelectedIndexChanged = true;
            // The existing statements, including the blank one from PostBaseGUIInitialization, are
            // cleared only when the XML holds at least one statement. With none, the current list
            // is left as it is.
            if (nodeLst.Count != 0)
            {
               SQLListBox.Clear();
               clearAllSQLWidgets();
               SQLDetailGroupBox.Enabled = false;
            }
            foreach (System.Xml.XmlNode node in nodeLst)
            {
               m_currentSQL = m_spManager.CreateASQLStatement(node);
               SQLListBox.AddToTheListBox(m_currentSQL, m_currentSQL.Name);
               // Each loaded statement is flagged SQLTextDirty, the same flag that editing its
               // text sets.
               m_currentSQL.SQLTextDirty = true;
            }
            SQLListBox.IgnoreSelectedIndexChanged = false;
            if (SQLListBox.NumberOfItemsInTheListBox > 0)
               SQLListBox.SelectedListBoxItemIndex = 0;
            // OS390OPTIONS is optional. When it is present, this branch uses m_os390Form, which
            // exists only in OS390 mode, and copies the loaded external name into its field.
            System.Xml.XmlNode os390Node = spDesNode.SelectSingleNode("OS390OPTIONS");
            if (os390Node != null)
            {
               m_os390Form.SetUpTheGUI(os390Node);
               ExternalNameTextField.Text = m_spManager.OS390SetUpObject.OS390ExternalName;
            }
         }
         catch (System.Exception e)
         {
            throw e;
         }
      }
      /// <summary>
      /// Empties the name, statement and return type controls. FillInTheSQLRelatedGUIControls calls
      /// it when the list becomes empty, and HandleSpecificXMLReading calls it before loading.
      /// </summary>
      private void clearAllSQLWidgets()
      {
         SQLStatementField.Text = null;
         SQLNameField.Text = null;
         SQLReturnTypeComboBox.SelectedItem = null;
      }


      protected override void DesignerSetUp(out string topLevelRootXmlTagName, out string id)
      {
         topLevelRootXmlTagName = "SP";
         id = "SP";
      }

      protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
      {
         // The manager and xPath arguments are ignored. The post step runs second because it binds
         // SQLListBox to lists of the manager that BaseGUIInitialization has just created.
         BaseGUIInitialization(DataConnectionXML, XmlFileName, CodeFileName, PlatformName, DBVendor);
         PostBaseGUIInitialization();
      }

      protected virtual void BaseGUIInitialization(string connXML, string xmlFileName, string codeFileName, string platform, string dbVendor)
      {
         // A reported identifier length of 128 is replaced by 18, and only SQLNameField takes this
         // limit. Other name fields get theirs in adjustForOS390Series and in InitializeComponent.
         int idLength = GUtilities.GetTheDefaultSQLIdentifierLength(DataConnectionXML);
         if (idLength == 128)
             idLength = 18;
         SQLNameField.MaxLength = idLength;
         // These LostFocus handlers are added here rather than in InitializeComponent.
         // NameTextField and SpecificNameTextField therefore run both their designer Leave
         // handlers and these, and each pass formats the text and stores it in the manager.
         SpecificNameTextField.LostFocus += new System.EventHandler(SpecificNameTextField_LostFocus);
         SQLStatementField.LostFocus += new System.EventHandler(SQLStatementField_LostFocus);
         NameTextField.LostFocus += new System.EventHandler(NameTextField_LostFocus);
         SQLNameField.LostFocus += new System.EventHandler(SQLNameField_LostFocus);
         ParamNameField.LostFocus += new System.EventHandler(ParamNameField_LostFocus);
         ReturnColumnNameField.LostFocus += new System.EventHandler(ReturnColumnNameField_LostFocus);
         ExternalNameTextField.LostFocus += new System.EventHandler(ExternalNameTextField_LostFocus);
         this.SQLStatementField.SQLValidateButton = ValidateBtn;
         // The three return-type choices are added in this fixed order because this combo, unlike
         // SQLErrorsComboBox, is not sorted. SQLReturnTypeComboBox_SelectedValueChanged stores the
         // chosen localized text itself.
         SQLReturnTypeComboBox.Items.Add(CNLS.loadString("SP_SQL_RETURN_CLIENT"));
         SQLReturnTypeComboBox.Items.Add(CNLS.loadString("SP_SQL_RETURN_CALLER"));
         SQLReturnTypeComboBox.Items.Add(CNLS.loadString("SP_SQL_RETURN_NONE"));
         // Register the help !
         HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.spcreate");
         HelpHelper.RegisterDynamicHelp(WelcomePage, "vs.ibmdb.spcreate");
         HelpHelper.RegisterDynamicHelp(NamePage, "vs.ibmdb.spcreate");
         HelpHelper.RegisterDynamicHelp(SQLPage, "vs.ibmdb.spcreate");
         HelpHelper.RegisterDynamicHelp(UDFReturnTypePage, "vs.ibmdb.spcreate");
         HelpHelper.RegisterDynamicHelp(ParametersPage, "vs.ibmdb.spcreate");
         HelpHelper.RegisterDynamicHelp(SQLDDLScriptPage, "vs.ibmdb.spcreate");
         HelpHelper.RegisterDynamicHelp(SummaryPage, "vs.ibmdb.spcreate");
         // The manager comes from the virtual factory, so a derived wizard can supply a subclass.
         // Its error events surface as message boxes through OnNonGuiErrorEvent.
         m_spManager = CreateAManager(connXML, xmlFileName, codeFileName, platform, dbVendor);
         m_spManager.OnErrorEvent += new System.EventHandler(OnNonGuiErrorEvent);
         m_spManager.ScriptOptionsWidget = ibmvsScriptOptionsWidget1;
         Db2SqlAnalyzer = new DB2SQLParserAnalyzer(connXML);
         dB2SchemaConnComboBox1.PopulateTheSchemaComboBox(connXML, false, false, false);
         m_spManager.SQLParserAnalyzer = Db2SqlAnalyzer;
         SQLStatementField.DB2SQLAnalyzer = Db2SqlAnalyzer;
         // 2/8/2006
         try
         {
            // Sets ParameterType.OS390_V8 only when the manager is in OS390 mode and the
            // connection XML contains that exact attribute text. If connXML is null while OS390 is
            // set, Contains throws and the empty catch leaves the flag as it was.
            if (m_spManager.OS390 && connXML.Contains("DBPLATFORMVERSION=\"DB_VERSION_8\""))
            {
               ParameterType.OS390_V8 = true;
            }
            else
               ParameterType.OS390_V8 = false;
         }
         catch
         {
         }
         ParameterType.OS390 = m_spManager.OS390;
         ParameterType.AS400 = m_spManager.AS400;
         ParamListBox.RegisterNumericUpDownControl(ParamPositionField);
         ParamListBox.ListBoxItemObjectCollection = m_spManager.ParametersList;
         // Must run after the manager exists, because it reads OS390 and DBVersionNumber, and
         // before the specific name logic below, because it creates the OS390SetUpObject read
         // there.
         adjustForOS390Series();   // 3/20/2006
         NameTextField.Text = m_spManager.SPName;
         // Outside OS390 mode, or when OutPutType is set, the specific name starts equal to the
         // procedure name. For example, SPName "PROC1" puts "PROC1" in both fields, so
         // NameTextField_Enter later turns mirroring on. Otherwise the collection ID from the
         // OS390 settings is used.
         if (!m_spManager.OS390 || m_spManager.OutPutType != null)           // 3/24/2006
         {
            SpecificNameTextField.Text = m_spManager.SpecificName = m_spManager.SPName;
         }
         else
         {
            string colID = m_spManager.OS390SetUpObject.OS390ColID;
            SpecificNameTextField.Text = colID;
            m_spManager.SpecificName = SpecificNameTextField.Text;
         }
      }

      protected void adjustForOS390Series()        // 3/20/2006
      {
         // ParameterType is adjusted on every call, whether or not m_spManager.OS390 is set.
         ParameterType.AdjustForOS390();
         if (m_spManager.OS390)
         {
            ExternalNameLabel.Visible = true;
            ExternalNameTextField.Visible = true;
            AdvancedOptionButton.Visible = true;
            // A new form is built on each call, and its settings object becomes the manager's
            // OS390SetUpObject. The form's cancel event replaces that object with the one it
            // carries.
            m_os390Form = new OS390Form(DataConnectionXML);
            m_os390Form.ConnXML = DataConnectionXML;
            m_os390Form.OnClickCancelButton += new System.EventHandler(m_OS390Form_OnClickCancelButton);
            m_spManager.OS390SetUpObject = m_os390Form.OS390NonGuiSettingObject;
            // 4/26/2006: explicitly set owner here in case user ignores the
            // THE DLL OPTIONS..., for now.
            string owner = m_spManager.OS390SetUpObject.OS390BuildOwner;
            m_spManager.OS390SetUpObject.OS390BuildOwner = owner;       // 4/26/2006
         }
         else
         {
            ExternalNameLabel.Visible = false;
            ExternalNameTextField.Visible = false;
            // Outside OS390 mode, a DBVersionNumber below 8 also hides the drop statement
            // checkbox.
            if (m_spManager.DBVersionNumber < 8)
            {
               ibmvsScriptOptionsWidget1.GenDropStmnt.Visible = false;
            }
            AdvancedOptionButton.Visible = false;
            m_os390Form = null;
            m_spManager.OS390SetUpObject = null;
         }
         // Limits are one over the manager's maximums. A name can therefore reach limit + 1
         // characters, and the TextChanged handlers then cut it back to the limit and show a
         // message. The external name is capped at 8.
         SpecificNameTextField.MaxLength = m_spManager.MaxGeneralNameLength + 1;
         NameTextField.MaxLength = m_spManager.MaxProcNameLength + 1;
         ExternalNameTextField.MaxLength = 8;
         
      }

      /// <summary>
      /// Loads localized text for every page, and it needs m_spManager because several caption
      /// properties read OS390. Each call appends the error types and parameter modes to their
      /// combos again. The UDF return page gets its labels from putUpTheParameterPageLabels.
      /// </summary>
      public override void NLSize()
      {
         putUpTheMainWizardPage();
         putUpTheWelComePageLabels();
         putUpTheSPNamePageLabels();
         putUpTheSPSQLPageLabels();
         putUpTheParameterPageLabels();
         putUpTheOptionPageLabels();
         putUpTheDDLScriptOptionLabels();
         putUpTheProjectSelectionPage();
         putUpTheSummaryPageLabels();
      }

      private void putUpTheProjectSelectionPage()
      {
         // The project widget localizes its own controls. The page caption text is reused as the
         // accessible name and description.
         ibmvsdB2SelectProjWidget1.NLSize();
         ProjectSelectionPage.PageCaption = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
         ProjectSelectionPage.AccessibleName = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
         ProjectSelectionPage.AccessibleDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
         ProjectSelectionPage.PageDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_DESC");
      }

      protected virtual string SQLDDLPageDesc
      {
         get
         {
            return CNLS.loadString("WIZ_SCRIPT_SP_PG_DESC");
         }
      }

      protected virtual string SQLDDLPageTitleBar
      {
         get
         {
            return CNLS.loadString("WIZ_PAGE5_SP_TITLE_BAR");
         }
      }

      protected virtual string ScriptPageCapt
      {
         get
         {
            return CNLS.loadString("WIZ_SCRIPT_PG_CAPTION");
         }
      }

      private void putUpTheDDLScriptOptionLabels()
      {
         // Every text here comes from a virtual property, so a derived wizard can retitle the
         // script page without overriding this method.
         SQLDDLScriptPage.PageDescription = SQLDDLPageDesc;
         SQLDDLScriptPage.PageTitleBarText = SQLDDLPageTitleBar;
         SQLDDLScriptPage.AccessibleName = SQLDDLPageDesc;
         SQLDDLScriptPage.AccessibleDescription = SQLDDLPageDesc;
         SQLDDLScriptPage.PageCaption = ScriptPageCapt;

         ibmvsScriptOptionsWidget1.NLSize();
         ibmvsScriptOptionsWidget1.GrantPermStmnt.Text = CNLS.loadString("WIZ_GEN_GRANT");
         ibmvsScriptOptionsWidget1.GenDropStmnt.Text = WizDropStatementLabel;
      }
      protected virtual string WizardWelcomePageMessage
      {
         get
         {
            return CNLS.loadString("WIZ_SP_WELCOME_MAIN");
         }
      }
      protected virtual string WizardWelcomePageMessageDetail1
      {
         get
         {
            return CNLS.loadString("WIZ_SP_WELCOME_DETAIL");
         }
      }
      protected virtual string WizardPage1Caption
      {
         get
         {
            return CNLS.loadString("WIZ_SP_PAGE1_CAPTION");
         }
      }

      protected virtual string WizardPage1Description
      {
         get
         {
            // Chooses the OS390 description when the manager is in OS390 mode, which makes this
            // property valid only after CreateAManager has run.
            if (!m_spManager.OS390)
               return CNLS.loadString("WIZ_SP_PAGE1_DESCRIPTION");
            else
               return CNLS.loadString("WIZ_SP_OS390_PAGE1_DESCRIPTION");
         }
      }

      protected virtual string WizardPage1NameLabel
      {
         get
         {
            return CNLS.loadString("WIZ_PROC_NAME");
         }
      }

      protected virtual string SQLPageCaptionDescription
      {
         get
         {
            return CNLS.loadString("WIZ_SP_PAGE2_DESCRIPTION");
         }
      }

      protected virtual string ColIdSpecNameLabel
      {
         get
         {
            // Matches how SpecificNameTextField is filled: a collection ID label in OS390 mode and
            // a specific name label otherwise.
            if (m_spManager.OS390)
               return CNLS.loadString("WZ_COLLECTION_ID_LABEL");
            else
               return CNLS.loadString("WIZ_SPECIFIC_NAME");
         }

      }

      private void putUpTheSPNamePageLabels()
      {
         NamePage.PageCaption = this.WizardPage1Caption;
         NamePage.AccessibleName = this.WizardPage1Caption;
         NamePage.AccessibleDescription = this.WizardPage1Description;
         NamePage.PageDescription = this.WizardPage1Description;
         NamePage.PageTitleBarText = CNLS.loadString("WIZ_PAGE1_TITLE_BAR");

         ProcedureNameLabel.Text = this.WizardPage1NameLabel;
         NameTextField.AccessibleName = this.WizardPage1NameLabel;
         NameTextField.AccessibleDescription = this.WizardPage1NameLabel;
         SpecificNameLabel.Text = ColIdSpecNameLabel;
         SpecificNameTextField.AccessibleName = ColIdSpecNameLabel;
         SpecificNameTextField.AccessibleDescription = ColIdSpecNameLabel;
         SchemaNameLabel.Text = CNLS.loadString("WIZ_SCHEMA_NAME");
         dB2SchemaConnComboBox1.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
         dB2SchemaConnComboBox1.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");
         dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
         dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");
         // Labels the output type controls even though they stay hidden in this class.
         UDFOutPutTypeLabel.Text = CNLS.loadString("WIS_UDF_OOUTPUT_TYPE");
         UDFOutPutTypeComboBox.AccessibleDescription = this.UDFOutPutTypeLabel.Text;
         UDFOutPutTypeComboBox.AccessibleName = this.UDFOutPutTypeLabel.Text;
         CommentLabel.Text = CNLS.loadString("WIZ_COMMENT");
         CommentTextField.AccessibleName = CNLS.loadString("WIZ_COMMENT");
         CommentTextField.AccessibleDescription = CNLS.loadString("WIZ_COMMENT");

         /////
         ExternalNameLabel.Text = CNLS.loadString("CTL_EXTERNAL_NAME");
         ExternalNameTextField.AccessibleName = CNLS.loadString("CTL_EXTERNAL_NAME");
         ExternalNameTextField.AccessibleDescription = CNLS.loadString("CTL_EXTERNAL_NAME");
         //////


      }

      private void putUpTheMainWizardPage()
      {
         wizard1.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");
         wizard1.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
         wizard1.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
         wizard1.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
         wizard1.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
      }

      private void putUpTheWelComePageLabels()
      {
         WelComePageMainLabel.Text = WizardWelcomePageMessage;
         WelComePageMainLabel.AccessibleName = WelComePageMainLabel.Text;
         WelcomePage.AccessibleDescription = WelComePageMainLabel.Text;
         WelcomePage.AccessibleName = WelComePageMainLabel.Text;
         WelcomeDetailLabel.Text = WizardWelcomePageMessageDetail1;
         WelcomeDetailLabel.AccessibleName = WizardWelcomePageMessageDetail1;
         WelcomeDetailLabel.AccessibleDescription = WelcomeDetailLabel.Text;
         WelcomeDetail2Label.Text = CNLS.loadString("WIZ_WELCOME_DETAIL2");
         WelcomeDetail2Label.AccessibleName = WelcomeDetail2Label.Text;
         WelcomeDetail2Label.AccessibleDescription = WelcomeDetail2Label.Text;
      }
      protected virtual string SQLStmntPageCaption
      {
         get
         {
            return CNLS.loadString("WIZ_PAGE2_CAPTION");
         }
      }

      private void putUpTheSPSQLPageLabels()
      {
         SQLPage.PageCaption = SQLStmntPageCaption;
         SQLPage.AccessibleName = SQLPageCaptionDescription;
         SQLPage.AccessibleDescription = SQLPageCaptionDescription;
         SQLPage.PageDescription = SQLPageCaptionDescription;
         SQLPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE2_TITLE_BAR");
         // The accessible names are first copied from the designer's list label and then
         // overwritten with the localized statements label, so the localized values are the ones
         // that stick.
         SQLListBox.AccessibleDescription = SQLListBox.ListBoxLabel;
         SQLListBox.AccessibleName = SQLListBox.ListBoxLabel;
         SQLListBox.m_IBMVSListBox.AccessibleName = this.SQLListBox.AccessibleName;
         SQLListBox.m_IBMVSListBox.AccessibleDescription = this.SQLListBox.AccessibleDescription;
         SQLListBox.ListBoxLabel = CNLS.loadString("WIZ_STATEMENTS_LABEL");
         SQLListBox.m_IBMVSListBox.AccessibleName = CNLS.loadString("WIZ_STATEMENTS_LABEL");
         SQLListBox.m_IBMVSListBox.AccessibleDescription = SQLListBox.m_IBMVSListBox.AccessibleName;
         SQLListBox.AccessibleName = CNLS.loadString("WIZ_STATEMENTS_LABEL");
         SQLListBox.AccessibleDescription = CNLS.loadString("WIZ_STATEMENTS_LABEL");

         SQLListBox.AddButtonText = CNLS.loadString("WIZ_ADD_SQL_BUTTON_T");
         SQLListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_SQL_BUTTON_T");

         SQLDetailGroupBox.Text = CNLS.loadString("WIZ_STATEMENT_DETAILS");
         SQLDetailGroupBox.AccessibleDescription = CNLS.loadString("WIZ_STATEMENT_DETAILS");
         SQLDetailGroupBox.AccessibleName = SQLDetailGroupBox.Text;

         SQLNameLabel.Text = CNLS.loadString("WIZ_SQL_NAME");
         SQLNameField.AccessibleDescription = GUtilities.GetTheMessageString("WIZ_SQL_NAME");
         SQLNameField.AccessibleName = GUtilities.GetTheMessageString("WIZ_SQL_NAME");

         SQLExecutionLabel.Text = CNLS.loadString("WIZ_SQL_ORDER");
         SQLPlacerField.AccessibleDescription = CNLS.loadString("WIZ_SQL_ORDER");
         SQLPlacerField.AccessibleName = CNLS.loadString("WIZ_SQL_ORDER");

         SQLReturnTypeLabel.Text = CNLS.loadString("WIZ_SQL_RETURN_TYPE");
         SQLReturnTypeComboBox.AccessibleName = CNLS.loadString("WIZ_SQL_RETURN_TYPE");
         SQLReturnTypeComboBox.AccessibleDescription = CNLS.loadString("WIZ_SQL_RETURN_TYPE");

         SQLClearSQLFieldButton.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
         SQLClearSQLFieldButton.AccessibleName = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
         SQLClearSQLFieldButton.AccessibleDescription = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");


         SQLStatementLabel.Text = CNLS.loadString("WIZ_SQL_STATEMENT");
         SQLStatementField.SetAccessiblity(CNLS.loadString("WIZ_SQL_STATEMENT"));
      }

      private void putUpTheSummaryPageLabels()
      {
         SummaryPage.PageCaption = CNLS.loadString("WIZ_PAGE5_CAPTION");
         SummaryPage.PageDescription = SummaryPageDescription;

         SummaryPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE5_TITLE_BAR");
         ibmvsSummaryPageWidget1.NLSize();
         // The error types are added and the default selected here, in the summary routine.
         // Selecting an item raises SelectedIndexChanged, which writes the default into
         // m_spManager.ErrorsType. The combo is sorted, so the items appear alphabetically.
         SQLErrorsComboBox.Items.AddRange(VSSPManager.SP_ERROR_TYPES);
         SQLErrorsComboBox.SelectedItem = VSSPManager.SP_SQL_EXCEPTION_ERROR;
         
         SummaryPage.AccessibleName = SummaryPageDescription;
         SummaryPage.AccessibleDescription = SummaryPageDescription;

      }
      protected virtual string SummaryPageDescription
      {
         get
         {
            return CNLS.loadString("WIZ_SP_PAGE5_DESCRIPTION");
         }
      }
      protected virtual string OptionPageTitletext
      {
         get
         {
            return CNLS.loadString("WIZ_PAGE4_SP_TITLE_BAR");
         }
      }

      private void putUpTheOptionPageLabels()
      {
         CodeFragOptionButton.Text = CNLS.loadString("INSERT_CODE_FRAGMENTS");
         CodeFragOptionButton.AccessibleName = CNLS.loadString("INSERT_CODE_FRAGMENTS");
         CodeFragOptionButton.AccessibleDescription = CNLS.loadString("INSERT_CODE_FRAGMENTS");

         SQLErrorsLabel.Text = CNLS.loadString("WIZ_ERRORS");
         SQLErrorsComboBox.AccessibleDescription = CNLS.loadString("WIZ_ERRORS");
         SQLErrorsComboBox.AccessibleName = CNLS.loadString("WIZ_ERRORS");

         AdvancedOptionButton.Text = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
         AdvancedOptionButton.AccessibleName = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
         AdvancedOptionButton.AccessibleDescription = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
      }
      protected virtual string WizOptionPageTitle
      {
         get
         {
            return CNLS.loadString("WIZ_SP_PAGE4_CAPTION");
         }
      }
      protected virtual string WizOptionPageDesc
      {
         get
         {
            return CNLS.loadString("WIZ_SP_PAGE4_DESCRIPTION");
         }
      }
      protected virtual string WizParamPageTitle
      {
         get
         {
            return CNLS.loadString("WIZ_SP_PAGE3_DESCRIPTION");
         }
      }
      protected virtual string WizDropStatementLabel
      {
         get
         {
            return CNLS.loadString("WIZ_SP_GEN_DROP");
         }
      }
      protected virtual string ParamWizPageTitleBar
      {
         get
         {
            return CNLS.loadString("WIZ_PAGE3_SP_TITLE_BAR");
         }
      }
      protected virtual string ParamPageCaption
      {
         get
         {
            return CNLS.loadString("WIZ_PAGE3_CAPTION");
         }
      }
      private void putUpTheParameterPageLabels()
      {
         ParametersPage.PageCaption = ParamPageCaption;
         ParametersPage.AccessibleDescription = WizParamPageTitle;
         ParametersPage.AccessibleName = WizParamPageTitle;
         ParametersPage.PageDescription = WizParamPageTitle;
         ParametersPage.PageTitleBarText = ParamWizPageTitleBar;
         ParamListBox.ListBoxLabel = CNLS.loadString("WIZ_PARAMETERS_LABEL");
         ParamListBox.AccessibleDescription = ParamListBox.ListBoxLabel;
         ParamListBox.AccessibleName = ParamListBox.ListBoxLabel;
         ParamListBox.m_IBMVSListBox.AccessibleDescription = ParamListBox.AccessibleName;
         ParamListBox.m_IBMVSListBox.AccessibleName = ParamListBox.AccessibleName;
         ParamParameterGroupBox.Text = CNLS.loadString("WIZ_PARAMETER_DETAILS");

         ParamListBox.AddButtonText = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
         ParamListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");

         // Also labels the UDF return column controls, which share the order, name, add and remove
         // strings with the parameter page.
         TblColumnOrderLbl.Text = CNLS.loadString("WIZ_SQL_ORDER");
         TblColumnOrderNumericCtl.AccessibleName = CNLS.loadString("WIZ_SQL_ORDER");
         TblColumnOrderNumericCtl.AccessibleDescription = CNLS.loadString("WIZ_SQL_ORDER");

         TableUDFReturnColumnsListBox.AddButtonText = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
         TableUDFReturnColumnsListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");

         ReturnColumnNameLable.Text = CNLS.loadString("WIZ_PARAM_NAME");
         ReturnColumnNameField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_NAME");
         ReturnColumnNameField.AccessibleName = CNLS.loadString("WIZ_PARAM_NAME");

         ParamNameLabel.Text = CNLS.loadString("WIZ_PARAM_NAME");
         ParamNameField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_NAME");
         // This accessible name is replaced a few lines later by the comment string, which is the
         // value that remains.
         ParamCommentField.AccessibleName = CNLS.loadString("WIZ_PARAM_NAME");

         ParamOrderLabel.Text = CNLS.loadString("WIZ_PARAM_ORDER");
         ParamPositionField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_ORDER");
         ParamPositionField.AccessibleName = CNLS.loadString("WIZ_PARAM_ORDER");


         ParamModeLabel.Text = CNLS.loadString("WIZ_PARAM_MODE");
         ParamModeComboBox.AccessibleDescription = CNLS.loadString("WIZ_PARAM_MODE");
         ParamModeComboBox.AccessibleName = CNLS.loadString("WIZ_PARAM_MODE");

         ParamCommentLabel.Text = CNLS.loadString("WIZ_PARAM_COMMENT");
         ParamCommentField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_COMMENT");
         ParamCommentField.AccessibleName = CNLS.loadString("WIZ_PARAM_COMMENT");

         // IN, OUT and IN_OUT are appended in that order. ParamModeComboBox_SelectedIndexChanged
         // stores the selected localized string as paramMode.
         ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN"));
         ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_OUT"));
         ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN_OUT"));

         /////////
         ImportButton.Text = CNLS.loadString("TABLE_IMPORTING");
         ImportButton.AccessibleDescription = CNLS.loadString("TABLE_IMPORTING");
         ImportButton.AccessibleName = CNLS.loadString("TABLE_IMPORTING");

         UDFImportBtn.Text = CNLS.loadString("TABLE_IMPORTING");
         UDFImportBtn.AccessibleDescription = CNLS.loadString("TABLE_IMPORTING");
         UDFImportBtn.AccessibleName = CNLS.loadString("TABLE_IMPORTING");
         /////////

      }

      protected virtual bool PreMatureFinishAction()
      {
         // Returns false while m_cantClose is set, which blocks Validation from succeeding.
         return !m_cantClose;
      }
      public override bool IsOkToExit()
      {
         // Exit depends on Validation, while cancelling is always allowed.
         return Validation();
      }
      public override bool IsOkToCancel()
      {
         return true;
      }
      public override void UpdateSummary(IBMVSWidgetCore summaryPage)
      {
         // The summaryPage argument is not used; rows are appended to ibmvsSummaryPageWidget1 in a
         // fixed order. The output type row appears only when ProcOutPutTypeString is non-null,
         // and the error type row only when SummaryErrorTypeLabel is non-null. Fragment file rows
         // and, last, the OS390 rows follow.
         ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("SUMMARY_SCHEMA_NAME"), m_spManager.SchemaName);
         ibmvsSummaryPageWidget1.PopulateTheListView(SummaryProcNameLabel, m_spManager.SPName);
         ibmvsSummaryPageWidget1.PopulateTheListView(SummarySpecificNameLabel, m_spManager.SpecificName);
         string procOutPutType = this.ProcOutPutTypeString;
         if (procOutPutType != null)
            ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("WIZ_UDF_OUTPUT_TYPE"), procOutPutType);
         if (this.SummaryErrorTypeLabel != null)
         {
            ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("SUMMARY_ERROR_TYPE"), m_spManager.ErrorsType);
         }
         displayFragmentationFiles(CNLS.loadString("SUMMARY_HEADER_DECL_FILE"), m_spManager.HeaderFragFile);
         displayFragmentationFiles(CNLS.loadString("SUMMARY_VARIABLE_DECL_FILE"), m_spManager.VariableDeclFragFile);
         displayFragmentationFiles(CNLS.loadString("SUMMARY_ERROR_DECL_FILE"), m_spManager.ExceptionHandlerFile);
         displayFragmentationFiles(CNLS.loadString("SUMMARY_PRE_RETURN_FILE"), m_spManager.PreReturnFragFile);
         SummarizeTheOS390Options();            // 3/20/2006
      }

      //////////////////////////////////////////////////////////
      private void dB2SchemaConnComboBox1_OnDB2SchemaBoxLostFocus(object sender, string schemaName)
      {
         // Both schema events ignore their schemaName argument and read the picker's own property
         // instead.
         m_spManager.SchemaName = dB2SchemaConnComboBox1.DB2SchemaName;
      }

      private void dB2SchemaConnComboBox1_OnDB2SchemaChanged(object sender, string schemaName)
      {
         m_spManager.SchemaName = dB2SchemaConnComboBox1.DB2SchemaName;
      }

      private void NamePage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
      {
         // Runs the name Leave logic, so an empty name or specific name gets its default even when
         // focus never left the field. It also refreshes the SQL page description.
         if (m_spManager != null)
         {
            NameTextField_Leave(sender, EventArgs.Empty);
            SQLPage.PageDescription = SQLPageCaptionDescription;
         }
      }


      private void NameTextField_Enter(object sender, System.EventArgs e)
      {
         // Turns mirroring on at entry when the specific name still equals the name, so later
         // edits of the name carry into the specific name.
         if (SpecificNameTextField.Text.Equals(NameTextField.Text))
         {
            m_autoSpecificNameReflect = true;
         }
         else
         {
            m_autoSpecificNameReflect = false;
         }
      }

      private void NameTextField_Leave(object sender, System.EventArgs e)
      {
         // An empty name falls back to the manager's SPName. If that is empty too, GetAName
         // generates a name, which is shown and stored. For example, clearing the field while
         // SPName is "PROC1" restores "PROC1".
         NameTextField.Text = Utilities.FormatUserIdentifier(NameTextField.Text);
         if (NameTextField.Text == null || NameTextField.Text == "")
         {
            NameTextField.Text = m_spManager.SPName; //Added this to avoid last changes lost when user go to next page
            if (NameTextField == null || NameTextField.Text.Trim().Length == 0)
            {
               NameTextField.Text = m_spManager.GetAName();
               m_spManager.SPName = NameTextField.Text;
            }
         }
         else
         {
            m_spManager.SPName = NameTextField.Text;
         }

         // An empty specific name becomes the OS390 collection ID in OS390 mode when OutPutType is
         // null, and a generated name otherwise. Setting the text raises
         // SpecificNameTextField_TextChanged, which stores it in the manager.
         if (SpecificNameTextField == null || SpecificNameTextField.Text.Trim().Length == 0)
         {
            if (m_spManager.OS390 && m_spManager.OutPutType == null)   // 3/24/2006: added condition 
            {
               string colID = m_spManager.OS390SetUpObject.OS390ColID;
               SpecificNameTextField.Text = colID;
            }
            else
               SpecificNameTextField.Text = m_spManager.GetAName();
         }

         // The mirroring flag is recomputed before the specific name is formatted, so the
         // comparison uses the unformatted text.
         if (SpecificNameTextField.Text.Equals(NameTextField.Text))
         {
            m_autoSpecificNameReflect = true;
         }
         else
         {
            m_autoSpecificNameReflect = false;
         }
         SpecificNameTextField.Text = Utilities.FormatUserIdentifier(SpecificNameTextField.Text);
      }


      private void NameTextField_TextChanged(object sender, System.EventArgs e)
      {
         // The length is measured after formatting and then parsing. Truncating to
         // MaxProcNameLength sets the text, which raises this handler again, and the second pass
         // is within the limit so the message shows once. For example, with a limit of 10, an
         // 11-character name is cut to 10.
         string name = Utilities.ParseUserIdentifier(Utilities.FormatUserIdentifier(NameTextField.Text));
         if (m_autoSpecificNameReflect && name.Length <= m_spManager.MaxGeneralNameLength)
            SpecificNameTextField.Text = NameTextField.Text;
         if (name.Length > m_spManager.MaxProcNameLength)
         {
            NameTextField.Text = name.Substring(0, m_spManager.MaxProcNameLength);
            System.Windows.Forms.MessageBox.Show(CNLS.loadString("ERR_PROC_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
         }

      }

      private void SpecificNameTextField_Leave(object sender, System.EventArgs e)
      {
         // Mirrors NameTextField_Leave for the specific name. Where only the text is set,
         // TextChanged still stores the new value in the manager.
         SpecificNameTextField.Text = Utilities.FormatUserIdentifier(SpecificNameTextField.Text);
         if (SpecificNameTextField.Text == null || SpecificNameTextField.Text == "")
         {
            if (m_spManager.OS390 && m_spManager.OutPutType == null)
            {
               string colID = m_spManager.OS390SetUpObject.OS390ColID;
               SpecificNameTextField.Text = colID;
               m_spManager.SpecificName = SpecificNameTextField.Text;
            }
            else
               SpecificNameTextField.Text = m_spManager.GetAName();
         }
         if (SpecificNameTextField.Text.Equals(NameTextField.Text))
         {
            m_autoSpecificNameReflect = true;
         }
         else
         {
            m_autoSpecificNameReflect = false;
         }
      }

      private void SpecificNameTextField_TextChanged(object sender, System.EventArgs e)
      {

         // Names longer than MaxGeneralNameLength are cut to it with a message, and the cut
         // re-raises this handler within the limit. The manager always receives the field's final
         // text.
         string specificName = Utilities.FormatUserIdentifier(SpecificNameTextField.Text);
         if (specificName.Length > m_spManager.MaxGeneralNameLength)
         {
            SpecificNameTextField.Text = specificName.Substring(0, m_spManager.MaxGeneralNameLength);
            System.Windows.Forms.MessageBox.Show(CNLS.loadString("ERR_SPECIFIC_NAME_ISTOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
         }
         m_spManager.SpecificName = SpecificNameTextField.Text;
      }
      protected virtual void UDFOutPutTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
      {
      }

      private void SQLPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
      {
         if (m_spManager != null)
         {
            // Parameters are collected from every statement through the analyzer before the page
            // decision. They are added only when DecideTheNextSQLWizardPage returns true.
            string placeHolderText = null;
            System.Collections.SortedList paramList =
               m_spManager.GetTheSQLStatementsParameters(Db2SqlAnalyzer, out placeHolderText);
            if (!DecideTheNextSQLWizardPage(sender, e))
               return;
            paramListHandler(paramList);
         }
      }

      private void paramListHandler(System.Collections.SortedList paramList)
      {
         // m_cantClose is cleared before the empty-list check, so even a list with no parameters
         // clears it. Names already in ParamListBox are skipped, and the rest are added in the
         // SortedList's key order; for example, with A present and A and B found, only B is added.
         m_cantClose = false;
         if (m_spManager != null)
         {
            if (paramList == null || paramList.Count == 0)
               return;
            foreach (string paramName in paramList.Keys)
            {
               if (!ParamListBox.CheckForDuplicate(paramName))
               {
                  CurrentParam = (IBMSPParamObject)paramList[paramName];
                  ParamListBox.AddToTheListBox(this.CurrentParam, this.CurrentParam.paramName);
               }
            }
         }

      }

      protected virtual bool DecideTheNextSQLWizardPage(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // Setting Cancel stops the wizard's own move to the next page (the UDF return page), and
         // SelectedPage jumps to the parameters page instead.
         e.Cancel = true;
         wizard1.SelectedPage = ParametersPage;
         return true;
      }

      private void SQLListBox_OnAddClickButton(object sender, System.EventArgs e)
      {
         createAndAddANewSQLStatementToTheSQLListBox();
      }

      private void NameTextField_LostFocus(object sender, System.EventArgs e)
      {
         // Formats the name and commits it to the manager on every focus loss.
         NameTextField.Text = Utilities.FormatUserIdentifier(NameTextField.Text);
         m_spManager.SPName = NameTextField.Text;
      }

      private void SpecificNameTextField_LostFocus(object sender, System.EventArgs e)
      {
         SpecificNameTextField.Text = Utilities.FormatUserIdentifier(SpecificNameTextField.Text);
         m_spManager.SpecificName = SpecificNameTextField.Text;
      }

      private void ExternalNameTextField_LostFocus(object sender, System.EventArgs e)
      {
         // The field is shown only in OS390 mode, where adjustForOS390Series has created
         // OS390SetUpObject.
         ExternalNameTextField.Text = Utilities.FormatUserIdentifier(ExternalNameTextField.Text);
         m_spManager.OS390SetUpObject.OS390ExternalName = ExternalNameTextField.Text;
      }

      private void ParamNameField_LostFocus(object sender, System.EventArgs e)
      {
         // An empty name is restored from the current parameter and its list entry is refreshed.
         // Otherwise the list box entry is renamed from the previous name. On success the object
         // takes the new name, and ParamListBox_OnReplaceItemAfter updates the SQL references. On
         // failure, such as a duplicate name, the field reverts.
         this.ParamNameField.Text = Utilities.FormatUserIdentifier(ParamNameField.Text);
         if (ParamNameField.Text == null || ParamNameField.Text.Trim().Equals(""))
         {
            ParamNameField.Text = this.CurrentParam.paramName;
            ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, null, true);
         }
         else
         {
            string prevName = CurrentParam.paramName;
            bool status = ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, prevName, false);
            if (status)
            {  // CodeQ6:
               CurrentParam.paramName = ParamNameField.Text;   
               // End CodeQ6
            }
            else
               ParamNameField.Text = CurrentParam.paramName;
         }
      }

      protected virtual void SQLNameField_LostFocus(object sender, System.EventArgs e)
      {
         // Follows the same restore-or-rename pattern as ParamNameField_LostFocus, trimming before
         // formatting. A successful rename first raises SQLListBox_OnReplaceItemBefore, which
         // moves parameter origins from the old statement name to the new one.
         SQLNameField.Text = Utilities.FormatUserIdentifier(SQLNameField.Text.Trim());
         if (SQLNameField.Text == null || SQLNameField.Text.Trim().Equals(""))
         {
            SQLNameField.Text = m_currentSQL.Name;
            SQLListBox.ReplaceTheListBoxEntry(SQLNameField.Text, null, true);
         }
         else
         {
            string prevName = m_currentSQL.Name;
            bool status = SQLListBox.ReplaceTheListBoxEntry(SQLNameField.Text, prevName, false);
            if (status)
            {
               m_currentSQL.Name = SQLNameField.Text;
            }
            else
               SQLNameField.Text = m_currentSQL.Name;
         }
      }

      private bool SQLListBox_OnDuplcateItemEncountered(object sender, string key)
      {
         // Shows the duplicate statement name in a message and returns true.
         string[] keys = { key };
         System.Windows.Forms.MessageBox.Show(CNLS.loadString("WIZ_DUPLICATE_SQL", keys), CNLS.loadString("WIZ_DUP_SQL_MSG_TITLE"));
         return true;
      }

      private void SQLListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
      {
         // Gives the current statement a 1-based order from the selected index, so index 0 gives
         // order 1. It then refreshes the detail controls.
         m_currentSQL.SQLOrder = SQLListBox.SelectedListBoxItemIndex + 1;
         FillInTheSQLRelatedGUIControls();
      }

      protected virtual void FillInTheSQLRelatedGUIControls()

      {
         // Exits if either fill routine is already running. With an empty list the controls are
         // cleared and the group is disabled. Otherwise the current statement's name, text and
         // return type are shown, and the return type controls are enabled to match the text.
         if (m_alreadyInProcessOfExecuting)
            return;
         m_alreadyInProcessOfExecuting = true;
         if (SQLListBox.NumberOfItemsInTheListBox == 0)
         {
            clearAllSQLWidgets();
            SQLDetailGroupBox.Enabled = false;
         }
         else
         {
            SQLDetailGroupBox.Enabled = true;
            SQLNameField.Text = m_currentSQL.Name;
            this.SQLStatementField.Text = m_currentSQL.SQLStatement;
            this.SQLReturnTypeComboBox.SelectedItem = m_currentSQL.SQLReturnType;

         }
         checkAndMakeChangesBasedOnSQL();
         m_alreadyInProcessOfExecuting = false;
      }

      private void SQLListBox_OnSelectedItemChanged(object sender, System.EventArgs ee)
      {
         // Ignores events with no selection or no attached object. Otherwise the selected
         // statement becomes current and is shown.
         if (SQLListBox.SelectedListBoxItemIndex == -1)
            return;
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         if (e.EventDataObject == null)
            return;
         m_currentSQL = (IBMSPSQLStmntObject)e.EventDataObject;
         FillInTheSQLRelatedGUIControls();
      }

      private void SQLClearSQLFieldButton_Click(object sender, System.EventArgs e)
      {
         // Clearing the statement marks it dirty and disables the return type, since empty text
         // does not start with SELECT.
         m_currentSQL.SQLStatement = this.SQLStatementField.Text = null;
         m_currentSQL.SQLTextDirty = true;
         checkAndMakeChangesBasedOnSQL();
      }

      private void SQLQueryBuilderButton_Click(object sender, System.EventArgs e)
      {
         System.Windows.Forms.MessageBox.Show(CNLS.loadString("DB2_QB_NOT_AVAILABLE"));
      }

      private void SQLListBox_OnMoveDownListItemAfter(object sender, System.EventArgs ee)
      {
         // Wired to both the move-up and move-down after-events. The moved statement becomes
         // current and gets the 1-based order e.Index + 1.
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         IBMSPSQLStmntObject currentSQL = m_currentSQL = (IBMSPSQLStmntObject)e.EventDataObject;
         currentSQL.SQLOrder = e.Index + 1;
      }


      private void SQLListBox_OnMoveDownListItemBefore(object sender, System.EventArgs ee)
      {
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         IBMSPSQLStmntObject movedSQL = (IBMSPSQLStmntObject)e.EventDataObject;
         // Wired to both the move-up and move-down before-events. It sets the event object's order
         // to e.Index + 1.
         movedSQL.SQLOrder = e.Index + 1;
      }

      private bool SQLListBox_OnRemoveListItemBefore(object sender, IBMVSNetEventArgs arg)
      {
         // Marks the statement dirty, asks the manager to remove its name from every parameter's
         // origin list, and always allows the removal.
         IBMSPSQLStmntObject currentSQL = (IBMSPSQLStmntObject)arg.EventDataObject;
         currentSQL.SQLTextDirty = true;
         if (currentSQL != null)
         {
            m_spManager.ParamSQLOriginRemoval(currentSQL.Name);
         }
         return true;
      }

      private void SQLListBox_OnReplaceItemBefore(object sender, System.EventArgs ee)
      {
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         IBMSPSQLStmntObject currentSQL = (IBMSPSQLStmntObject)e.EventDataObject;
         // Runs before the list entry is renamed. It passes the statement's current name and the
         // new name from e.StringData, so parameter origins follow the rename.
         string name = e.StringData;
         if (currentSQL != null)
         {
            m_spManager.UpdateTheParamsSQLOrigin(currentSQL.Name, name);
         }
      }

      private void SQLListBox_OnRemoveShuffleUp(object sender, System.EventArgs ee)
      {
         // After a removal, each statement that shifts up is given its new 1-based order.
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         if (e.EventDataObject == null)
            return;
         IBMSPSQLStmntObject currentSQL = (IBMSPSQLStmntObject)e.EventDataObject;
         currentSQL.SQLOrder = e.Index + 1;
      }

      protected virtual void SQLStatementField_Leave(object sender, System.EventArgs e)
      {
      }

      protected virtual void SQLStatementField_LostFocus(object sender, System.EventArgs e)
      {
         // Trims the editor text and passes it to SpecialUpperCase with '"' as the delimiter. It
         // then refreshes the return type controls and lets the statement decide its command type
         // from the stored text.
         m_currentSQL.SQLStatement = Utilities.SpecialUpperCase(SQLStatementField.Text.Trim(), '"');
         checkAndMakeChangesBasedOnSQL();
         m_currentSQL.DecideSQLCommandType();
      }
      protected virtual string MessageBoxTitleText
      {
         get
         {
            return CNLS.loadString("SP_WIZ_GENERATED_CODE_TITLE");
         }
      }

      protected virtual void PostBaseGUIInitialization()
      {
         // Binds the statement list to the manager and creates the first statement, so
         // m_currentSQL is set before the SQL page is shown.
         SQLListBox.RegisterNumericUpDownControl(SQLPlacerField);
         SQLListBox.ListBoxItemObjectCollection = m_spManager.SQLStatementsList;
         createAndAddANewSQLStatementToTheSQLListBox();
      }

      public void checkAndMakeChangesBasedOnSQL()
      {
         // Return types apply only to text that, trimmed and upper-cased, starts with SELECT. For
         // example, "  select * from t" enables them while "WITH x AS (...) SELECT" does not. When
         // disabled the selection is cleared; otherwise it is restored from the current statement.
         bool status = false;
         if (SQLStatementField.Text != null && SQLStatementField.Text != "")
         {
            string sqlStmnt = SQLStatementField.Text.Trim().ToUpperInvariant();
            status = sqlStmnt.StartsWith("SELECT");
         }
         SQLReturnTypeComboBox.Enabled = status;
         SQLReturnTypeLabel.Enabled = status;
         if (!status)
         {
            SQLReturnTypeComboBox.SelectedItem = null;
         }
         else
         {
            SQLReturnTypeComboBox.SelectedItem = m_currentSQL.SQLReturnType;
         }
      }

      private void CommentTextField_TextChanged(object sender, System.EventArgs e)
      {
         // The comment is trimmed before it is stored in the manager.
         m_spManager.Comment = CommentTextField.Text.Trim();
      }

      protected virtual void SQLNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         // Key-up of Tab is ignored. Any other key checks the name length against
         // MaxGeneralNameLength and refreshes the list entry text.
         if (e.KeyCode.Equals(System.Windows.Forms.Keys.Tab))
            return;
         nameValidator(SQLNameField, SQLListBox, CNLS.loadString("ERR_SQL_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
      }

      private void SQLReturnTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
      {
         // Stores the combo's displayed text, which is one of the three localized strings added in
         // BaseGUIInitialization.
         m_currentSQL.SQLReturnType = SQLReturnTypeComboBox.Text;
      }

      protected virtual void SQLStatementField_OnDB2EditorKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         checkAndMakeChangesBasedOnSQL();
         m_currentSQL.SQLTextDirty = true;
      }

      private void SQLStatementField_OnDB2EditorTextChanged(object sender, string text)
      {
         // Marks the statement dirty only when stored text exists and differs from the trimmed
         // editor text. It then stores the raw text; trimming and case conversion happen in
         // SQLStatementField_LostFocus.
         if (m_currentSQL != null && m_currentSQL.SQLStatement != null && !SQLStatementField.Text.Trim().Equals(m_currentSQL.SQLStatement))
         {
            m_currentSQL.SQLTextDirty = true;
         }
         m_currentSQL.SQLStatement = text;
      }
      // UDF RTN TYPE Handlers
      protected virtual void TableUDFReturnColumnsListBox_OnAddClickButton(object sender, System.EventArgs e)
      {
      }
      protected virtual void TableUDFReturnColumnsListBox_OnAddListItem(object sender, System.EventArgs e)
      {
      }
      protected virtual void TableUDFReturnColumnsListBox_OnMoveDownListItemAfter(object sender, System.EventArgs e)
      {
      }
      protected virtual void TableUDFReturnColumnsListBox_OnMoveDownListItemBefore(object sender, System.EventArgs e)
      {
      }
      protected virtual void TableUDFReturnColumnsListBox_OnMoveUpListItemAfter(object sender, System.EventArgs e)
      {
      }
      protected virtual void TableUDFReturnColumnsListBox_OnMoveUpListItemBefore(object sender, System.EventArgs e)
      {
      }
      protected virtual void TableUDFReturnColumnsListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
      {
      }
      protected virtual bool TableUDFReturnColumnsListBox_OnRemoveListItemBefore(object sender, IBMVSNetEventArgs arg)
      {
         // Returning true lets every removal from the UDF return column list proceed.
         return true;
      }
      protected virtual void TableUDFReturnColumnsListBox_OnRemoveShuffleUp(object sender, System.EventArgs e)
      {
      }
      protected virtual void TableUDFReturnColumnsListBox_OnReplaceItemAfter(object sender, System.EventArgs e)
      {
      }

      protected virtual void TableUDFReturnColumnsListBox_OnSelectedItemChanged(object sender, System.EventArgs e)
      {
      }
      protected virtual bool TableUDFReturnColumnsListBox_OnDuplcateItemEncountered(object sender, string key)
      {
         return true;
      }

      protected virtual void ReturnColumnNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
      {
      }

      protected virtual void ReturnColumnNameField_LostFocus(object sender, System.EventArgs e)
      {
      }
      protected virtual void DecideThePreviousParametersWizardPage(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // Mirrors DecideTheNextSQLWizardPage: Back on the parameters page skips the UDF return
         // page and lands on the SQL page.
         e.Cancel = true;
         wizard1.SelectedPage = SQLPage;
      }
      private void ParametersPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
      {
         // After the redirect, the SQL detail controls are refilled from m_currentSQL.
         DecideThePreviousParametersWizardPage(sender, e);
         FillInTheSQLRelatedGUIControls();
      }

      private void ParametersPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
      {
         if (m_spManager != null)
         {
            // Pushes the manager's grant, drop and error-type values into the controls before the
            // script page appears, the reverse of what ToXML does.
            ibmvsScriptOptionsWidget1.GrantPermStmnt.Checked = m_spManager.GenerateGrantPermissionStmnt;
            // 3/4/2006 SQL ERROR is part of the widget in designer, but should be handled in wizard.
            ibmvsScriptOptionsWidget1.GenDropStmnt.Checked = m_spManager.GenerateDropStmnt;
            SQLErrorsComboBox.SelectedItem = m_spManager.ErrorsType;
         }
      }

      private void WelcomePage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
      {
         if (m_spManager != null)
         {
            // Only when the picker is empty: the manager's schema is used, or the picker's default
            // schema if that is empty too, and the result is shown in the picker.
            if ((dB2SchemaConnComboBox1.DB2SchemaName == null ||
                 dB2SchemaConnComboBox1.DB2SchemaName.Trim().Length == 0))
            {
               if ((m_spManager.SchemaName == null || m_spManager.SchemaName.Trim().Length == 0))
               {
                  m_spManager.SchemaName = this.dB2SchemaConnComboBox1.DefaultSchemaName;
               }
               dB2SchemaConnComboBox1.DB2SchemaName = m_spManager.SchemaName;
            }
         }
      }
      protected virtual string ProcOutPutTypeString
      {
         get
         {
            // Null here, so UpdateSummary adds no output type row unless a derived class returns a
            // value.
            return null;
         }
      }

      private void Wizard_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
      {
         // Restores Next as the accept button, undoing what SummaryPage_Enter sets.
         wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Next;
      }

      private void Wizard_HelpButtonClick(object sender, System.EventArgs e)
      {
         try
         {
            // Raises HelpRequested at point (0,0), and any exception from the handlers is
            // swallowed.
            OnHelpRequested(new HelpEventArgs(new System.Drawing.Point(0, 0)));
         }
         catch
         {

         }
      }

      protected override void m_wizard_HelpButtonClick(object sender, System.EventArgs e)
      {
         try
         {
            OnHelpRequested(new HelpEventArgs(new System.Drawing.Point(0, 0)));
         }
         catch
         {
         }
      }

      private void Wizard_CancelButtonClick(object sender, System.EventArgs e)
      {
         // Asks the manager to RestoreNameIDNumbers before the base class handles the cancel.
         if (m_spManager != null)
         {
            m_spManager.RestoreNameIDNumbers();
         }
      }

      protected override void m_wizard_CancelButtonClick(object sender, System.EventArgs e)
      {
         Wizard_CancelButtonClick(sender, e);
         base.m_wizard_CancelButtonClick(sender, e);
      }

      public override bool Validation()
      {
         // Checks the four fragment files. For the first missing one, ReadFromTheFile shows the
         // message and validation fails; otherwise the result depends on m_cantClose.
         string[] fileNames ={   m_spManager.HeaderFragFile,
                        m_spManager.VariableDeclFragFile,
                        m_spManager.PreReturnFragFile,
                        m_spManager.ExceptionHandlerFile
                        };
         string invalidFile = Utilities.validateTheFileExistence(fileNames);
         if (invalidFile != null)
         {
            Utilities.ReadFromTheFile(invalidFile);// this will popup a message box !
            return false;
         }

         return PreMatureFinishAction();
      }

      protected virtual void SummarizeTheOS390Options()           //3/20/2006
      {
         // Adds OS390 rows only in OS390 mode. The labels for WLM environment, stay resident and
         // runtime options have '&', the WinForms mnemonic marker, removed; the others are used as
         // loaded.
         if (!m_spManager.OS390)
            return;
         string label = CNLS.loadString("CTL_WLM_ENV");
         label = Utilities.TakeOutTheChar(label, '&');
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390WLMEnv);
         label = CNLS.loadString("CTL_STAY_RESIDENT");
         label = Utilities.TakeOutTheChar(label, '&');
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390StayResident.ToString());
         label = CNLS.loadString("CTL_EXTERNAL_SECURITY");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390ExternalUtility);
         label = CNLS.loadString("CTL_EXTERNAL_NAME");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390ExternalName);
         label = CNLS.loadString("CTL_BUILD_UTILITY");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390BuildUtility);
         label = CNLS.loadString("CTL_PRECOMPILE_OPTIONS");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390PreCompileOptions);
         label = CNLS.loadString("CTL_COMPILE_OPTIONS");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390CompileOptions);
         label = CNLS.loadString("CTL_PRELINK_OPTIONS");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390PreLinkOptions);
         label = CNLS.loadString("CTL_LINK_OPTIONS");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390LinkOptions);
         label = CNLS.loadString("CTL_BUILD_OWNER");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390BuildOwner);
         label = CNLS.loadString("CTL_BIND_OPTIONS");
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390BindOptions);
         label = CNLS.loadString("CTL_RUNTIME_OPTIONS");
         label = Utilities.TakeOutTheChar(label, '&');
         ibmvsSummaryPageWidget1.PopulateTheListView(label, m_spManager.OS390SetUpObject.OS390RunTimeOptions);
      }



      private void ParamListBox_OnAddClickButton(object sender, System.EventArgs e)
      {
         // Creates a parameter with default values and assigns it through CurrentParam, so the
         // type widget is bound to it. ParamListBox_OnAddListItem then sets its order.
         CurrentParam = m_spManager.CreateAParameter(null, null);
         ParamListBox.AddToTheListBox(this.CurrentParam, this.CurrentParam.paramName);
      }

      private void ParamListBox_OnSelectedItemChanged(object sender, System.EventArgs ee)
      {
         // Ignores events with no selection or no attached object. Otherwise it binds the selected
         // parameter through CurrentParam and shows it.
         if (ParamListBox.SelectedListBoxItemIndex == -1)
            return;
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         if (e.EventDataObject == null)
            return;
         this.CurrentParam = (IBMSPParamObject) e.EventDataObject;
         fillInTheParamRelatedGUIControls();
      }

      private bool ParamListBox_OnDuplcateItemEncountered(object sender, string key)
      {
         // Silent while importing, so columns already present are skipped without a message box
         // for each.
         if (IgnoreDuplicateListBoxEntry)
            return true;
         string[] keys = { key };
         System.Windows.Forms.MessageBox.Show(CNLS.loadString("WIZ_DUPLICATE_PARAM", keys), CNLS.loadString("WIZ_DUP_MSG_TITLE"));
         return true;
      }
      private void ParamListBox_OnMoveUpListItemBefore(object sender, System.EventArgs ee)
      {
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         IBMSPParamObject curParam = (IBMSPParamObject)e.EventDataObject;
         // Wired to both the move-up and move-down before-events. It sets the event object's order
         // to e.Index + 1.
         curParam.paramOrderPosition = e.Index + 1;
      }

      private void ParamListBox_OnMoveUpListItemAfter(object sender, System.EventArgs ee)
      {
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         // Wired to both the move-up and move-down after-events. The moved parameter also becomes
         // current through the property.
         IBMSPParamObject curParam = CurrentParam = (IBMSPParamObject)e.EventDataObject;
         curParam.paramOrderPosition = e.Index + 1;
      }

      private bool ParamListBox_OnRemoveListItemBefore(object sender, IBMVSNetEventArgs arg)
      {
         return true;
      }

      private void ParamListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
      {
         // After a removal, the current parameter's 1-based order is taken from the selected index
         // and the detail controls are refreshed.
         this.CurrentParam.paramOrderPosition = ParamListBox.SelectedListBoxItemIndex + 1;
         fillInTheParamRelatedGUIControls();
      }

      private void ParamListBox_OnAddListItem(object sender, System.EventArgs e)
      {
         // Sets the new parameter's order to the item count. For an item appended at the end,
         // counted after the add, that is its 1-based position; for example, a third parameter
         // gets 3.
         this.CurrentParam.paramOrderPosition = ParamListBox.NumberOfItemsInTheListBox;
      }

      private void ParamListBox_OnRemoveShuffleUp(object sender, System.EventArgs ee)
      {
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         if (e.EventDataObject == null)
            return;
         IBMSPParamObject curParam = (IBMSPParamObject)e.EventDataObject;
         curParam.paramOrderPosition = e.Index + 1;
      }

      private void ParamListBox_OnReplaceItemAfter(object sender, System.EventArgs ee)
      {
         IBMVSNetEventArgs e = (IBMVSNetEventArgs)ee;
         if (e.EventDataObject == null)
            return;
         IBMSPParamObject curParam = (IBMSPParamObject)e.EventDataObject;
         // e.StringData carries the old name, so the manager can rename the parameter wherever the
         // SQL statements reference it.
         string oldName = e.StringData;
         //CodeQ6:
         m_spManager.UpdateSQLReferencedParamName(curParam, oldName);
         // End CodeQ6
      }

      protected virtual void ParamNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode.Equals(System.Windows.Forms.Keys.Tab))
            return;
         // Uses the same length check as statement names, with parameter-specific messages.
         nameValidator(ParamNameField, ParamListBox, CNLS.loadString("ERR_PARAM_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_PARAM_NAME_LONG"));
      }

      private void ParamCommentField_TextChanged(object sender, System.EventArgs e)
      {
         // Comments over 255 characters are rejected with a message and the field reverts to the
         // stored comment. The revert re-raises this handler within the limit.
         if (ParamCommentField.Text.Length > 255)
         {
            System.Windows.Forms.MessageBox.Show(CNLS.loadString("ERR_PARAM_COMMENT_TOO_LONG"), CNLS.loadString("ERR_PARAM_COMM_TITLE"));
            ParamCommentField.Text = this.CurrentParam.paramComment;
         }

         else   // CodeQ6:
            CurrentParam.paramComment = ParamCommentField.Text;
         
      }

      private void ParamModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         // Wired to both TextChanged and SelectedIndexChanged, and stores the selected localized
         // mode string.
         CurrentParam.paramMode = (string)ParamModeComboBox.SelectedItem; // CodeQ6
      }

      private void SQLErrorsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         m_spManager.ErrorsType = (string)SQLErrorsComboBox.SelectedItem;
      }

      private void AdvancedOptionButton_Click(object sender, System.EventArgs e)
      {
         // The button is visible only in OS390 mode, where m_os390Form exists.
         m_os390Form.ShowAndInitializeDialog(this);
      }

      private void m_OS390Form_OnClickCancelButton(object sender, System.EventArgs e)
      {
         IBMVSNetEventArgs tempEvent = (IBMVSNetEventArgs)e;
         // On cancel, the manager's OS390 settings are replaced by the object carried in the
         // event.
         m_spManager.OS390SetUpObject = (OS390Settings)tempEvent.EventDataObject;
      }

      protected override string SummaryPageShowGeneratedCodeClick(out string title, out string statusBarNameOfCode)
      {
         // The summary page's show-code action uses this title, the procedure name as the status
         // text, and the manager's generated code.
         title = MessageBoxTitleText;
         statusBarNameOfCode = m_spManager.SPName;
         return GetCode();
      }

      protected virtual VSSPManager CreateAManager(string connXML, string xmlFileName, string codeFileName, string platform, string dbVendor)
      {
         return new VSSPManager(connXML, platform, xmlFileName, codeFileName, dbVendor);
      }

      public override string GetCode()
      {
         return m_spManager.GetCode();
      }

      private void clearAllParamWidgets()
      {
         ParameterType.Type = null;
         ParamNameField.Text = null;
         ParamCommentField.Text = null;
         ParamModeComboBox.Text = null;
      }

      private void fillInTheParamRelatedGUIControls()
      {

         if (m_alreadyInProcessOfExecuting)
            return;
         m_alreadyInProcessOfExecuting = true;
         if (ParamListBox.NumberOfItemsInTheListBox == 0)
         {
            clearAllParamWidgets();
            ParamParameterGroupBox.Enabled = false;
         }
         else
         {
            ParamParameterGroupBox.Enabled = true;
            ParamModeComboBox.SelectedItem = CurrentParam.paramMode;
            ParameterType.SetTheParamTypeAttrs(false); 
            ParamNameField.Text = CurrentParam.paramName;
            ParamCommentField.Text = CurrentParam.paramComment;
         }
         m_alreadyInProcessOfExecuting = false;
      }


      protected IBMSPParamObject CurrentParam
      {
         // The type widget is pointed at the new object before it is stored, so type edits go to
         // that parameter. Passing null also unbinds the widget.
         get
         {
            return m_currentParam;
         }
         set
         {
            ParameterType.IBMDB2DataTypeObject = value;
            m_currentParam = value;
         }
      }

      protected void nameValidator(System.Windows.Forms.TextBox field, IBMVSNetListBox listBox, string err, string title)
      {
         // Does nothing while the list is empty. Otherwise it enforces the length and updates the
         // selected entry's text in place, with a null previous name and the flag true, the same
         // call used to restore an empty name.
         if (listBox.NumberOfItemsInTheListBox == 0)
         {
            return;
         }
         ValidateTheNameField(field, err, title);
         listBox.ReplaceTheListBoxEntry(field.Text, null, true);
      }

      protected virtual void ValidateTheNameField(System.Windows.Forms.TextBox field, string err, string title)
      {
         // Null or blank text is left alone. The trimmed text is cut to MaxGeneralNameLength for
         // both statement and parameter names; for example, with a limit of 18, a 20-character
         // name keeps its first 18 characters, and the message is shown.
         string buff = field.Text;
         if (buff == null)
            return;
         buff = buff.Trim();
         if (buff == "")
            return;
         int maxSpecialStoredProcNameLength = m_spManager.MaxGeneralNameLength;
         if (buff.Length > maxSpecialStoredProcNameLength)
         {
            field.Text = buff.Substring(0, maxSpecialStoredProcNameLength);
            System.Windows.Forms.MessageBox.Show(err, title);
         }
      }

      private void createAndAddANewSQLStatementToTheSQLListBox()
      {
         // The manager names the new statement itself. Its order is the selected index + 1 read
         // after the add.
         m_currentSQL = m_spManager.CreateASQLStatement((string)null);
         SQLListBox.AddToTheListBox(m_currentSQL, m_currentSQL.Name);
         m_currentSQL.SQLOrder = SQLListBox.SelectedListBoxItemIndex + 1;
      }
      protected virtual string SummaryErrorTypeLabel
      {
         get
         {
            // A derived class can return null to leave the error type row out of the summary.
            return CNLS.loadString("SUMMARY_ERROR_TYPE");
         }
      }
      protected virtual string SummaryDropGenLabel
      {
         get
         {
            return CNLS.loadString("SUMMARY_SP_GEN_DROP_STMNT");
         }
      }
      protected virtual string SummaryProcNameLabel
      {
         get
         {
            return CNLS.loadString("SUMMARY_PROC_NAME");
         }
      }
      protected virtual string SummarySpecificNameLabel
      {
         get
         {
            if (m_spManager.OS390)
               return CNLS.loadString("SUMMARY_COLLID_NAME");
            else
               return CNLS.loadString("SUMMARY_SPECIFIC_NAME");
         }
      }

      private void displayFragmentationFiles(string label, string val)
      {
         // Empty or null file names show the localized "no keyword" text instead of a blank cell.
         if (val == null || val.Equals(""))
         {
            val = CNLS.loadString("NO_KEYWORD");
         }
         ibmvsSummaryPageWidget1.PopulateTheListView(label, val);
      }
      protected virtual void UDFReturnType_OnSQLTypeChanged(object sender, System.EventArgs e)
      {

      }
      protected virtual void OnNonGuiErrorEvent(object sender, System.EventArgs ee)
      {
         // Non-GUI error events carry the message in EventDataObject and the title in StringData.
         IBMVSNetEventArgs evt = (IBMVSNetEventArgs)ee;
         string errorMessage = (string)evt.EventDataObject;
         string title = evt.StringData;
         System.Windows.Forms.MessageBox.Show(errorMessage, title);
      }

      private string validateTheFileExistence(string[] fileNames)
      {
         // Returns the first non-empty name whose file does not exist, skipping null and empty
         // entries, and returns null when all are present. For example, {null, "a.sql", "b.sql"}
         // with "a.sql" missing returns "a.sql".
         foreach (string fileName in fileNames)
         {
            if (fileName == null || fileName.Length == 0)
               continue;
            if (!System.IO.File.Exists(fileName))
            {
               return fileName;
            }
         }
         return null;
      }

      //////////////////////////
      //   Event Handlers
      //////////////////////////
      private void ProjectSelectionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
      {
      }

      private void SummaryPage_Enter(object sender, System.EventArgs e)
      {
         // On the summary page Enter triggers Finish. Wizard_BackButtonClick restores Next.
         wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Finish;
      }

      private void ExternalNameTextField_TextChanged(object sender, System.EventArgs e)
      {
         // Skips the update outside OS390 mode, where no settings object exists, and stores the
         // formatted text otherwise.
         if (m_spManager.OS390SetUpObject == null)
            return;
         m_spManager.OS390SetUpObject.OS390ExternalName = Utilities.FormatUserIdentifier(ExternalNameTextField.Text);
      }

      private void ImportButton_Click(object sender, System.EventArgs e)
      {
         // The import dialog gets the shared analyzer, the connection and the current schema.
         // Cancel disposes the dialog and adds nothing; otherwise the chosen columns become
         // parameters before the dialog is disposed.
         IBMVSTblMappingImport form = new IBMVSTblMappingImport();
         form.SetSQLAnalyzer(Db2SqlAnalyzer);
         form.Init(DataConnectionXML, CNLS.loadString("IMPORT"), m_spManager.SchemaName);
         form.ShowDialog();
         if (form.DialogResult == DialogResult.Cancel)
         {
            form.Dispose();
            return;
         }
         ArrayList list = form.ListOfImportedTables;
         PopulateTheParamListWithImportedCols(list);
         form.Dispose();
      }

      private void PopulateTheParamListWithImportedCols(ArrayList list)
      {
         ParamListBox.IgnoreSelectedIndexChanged = false;
         IgnoreDuplicateListBoxEntry = true;
         // Records the selected item's text so the selection can be restored after the bulk add.
         string selItem = (string)ParamListBox.m_IBMVSListBox.SelectedItem;
         foreach (DataMapColumnObject mapper in list)
         {
            DataMapTableObject w = mapper.ParentTable;
            m_currentParam = new IBMSPParamObject();
            // Each column is converted into a new parameter object, written to m_currentParam
            // directly rather than through CurrentParam. Duplicate names are skipped silently
            // because IgnoreDuplicateListBoxEntry is set.
            IBMSPParamDefinitionWidget.ConvertDataTblColMappingToDB2Param(mapper, m_currentParam);
            ParamListBox.AddToTheListBox(m_currentParam, m_currentParam.paramName);
         }
         IgnoreDuplicateListBoxEntry = false;
         ParamListBox.IgnoreSelectedIndexChanged = false;
         // If nothing was selected before, the first item is selected; otherwise the earlier
         // selection is restored by its text.
         if (selItem == null)
         {
            if (ParamListBox.NumberOfItemsInTheListBox > 0)
               ParamListBox.m_IBMVSListBox.SelectedIndex = 0;
         }
         else
            ParamListBox.m_IBMVSListBox.SelectedItem = selItem;
      }

      private void CodeFragOptionButton_Click(object sender, System.EventArgs e)
      {
         IBMInnerScriptCodeFragForm form = new IBMInnerScriptCodeFragForm();
         string htmlFile, helpTopic;
         GetCodeFragHelpInfo(out htmlFile, out helpTopic);
         // The form reads this array by position: header, variable declaration, exception handler
         // and pre-return files, then the help file and topic. This order differs from the one
         // used in Validation.
         object[] objs ={  m_spManager.HeaderFragFile,
                         m_spManager.VariableDeclFragFile,
                         m_spManager.ExceptionHandlerFile,
                         m_spManager.PreReturnFragFile,
                        htmlFile,
                        helpTopic
                      };

         form.Initialize(this, objs);
         // 04/10/2006: Better wording for wizard page title bar. e.g., instead of "Add Code Fragments" now it is "SP WIZ Code Options"
         form.Text = this.WizOptionPageTitle;
         form.DescriptionLabel.Text = WizOptionPageDesc;
         DialogResult status = form.ShowDialog(this);
         form.Dispose();
         // On OK the four file names are read back from this manager's absolute XML node, not from
         // the form. ToXML then rewrites the specific node from the manager.
         if (status.Equals(DialogResult.OK))
         {
            System.Xml.XmlNode rootNode = GetXMLNodeAbsolute();
            m_spManager.HeaderFragFile = Utilities.GetChildNodeToString(rootNode, "HEADER_FRAG_FILE");
            m_spManager.VariableDeclFragFile = Utilities.GetChildNodeToString(rootNode, "VAR_DEL_FRAG_FILE");
            m_spManager.ExceptionHandlerFile = Utilities.GetChildNodeToString(rootNode, "EXCEPTION_FRAG_FILE");
            m_spManager.PreReturnFragFile = Utilities.GetChildNodeToString(rootNode, "PRE_RETURN_FRAG_FILE");
            this.ToXML();
         }
      }
      protected virtual void UDFImportBtn_Click(object sender, System.EventArgs e)
      {
      }

      protected virtual void PopulateTheUDFRtrnListWithImportedCols(ArrayList list)
      {
      }

      private void SQLPage_FinishButtonClick(object sender, System.EventArgs e)
      {
         // Finish on the SQL page collects the parameters used by the statements without the page
         // redirect that Next performs.
         string placeHolderText = null;
         System.Collections.SortedList paramList =
            m_spManager.GetTheSQLStatementsParameters(Db2SqlAnalyzer, out placeHolderText);
         paramListHandler(paramList);
      }

   }
}
