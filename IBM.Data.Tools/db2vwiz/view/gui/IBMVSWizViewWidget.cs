/*
 * Builds a six-page wizard for creating a DB2 view: welcome, identification (schema, name,
 * comment, check option), SQL content, script options, project selection and summary.
 * InitializeTheMasterDomModel creates the XML nodes that ToXML fills from the controls and FromXML
 * copies back into them. Schema and view name are parsed on the way into XML and formatted on the
 * way back. InitializeTheChildren sets the code generator, wires the SQL editor and loads
 * defaults. IsOkToExit checks the required fields, jumps to the first failing page, and advances a
 * view counter that is shared by every instance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.DB2;
using IBM.Data.Tools.GUI.Designers;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.gutilities;

namespace IBM.Data.Tools.db2vwiz.view.gui
{
	/// <summary>
	/// Wizard manager for the view object; its root tag and ManagerID are set in the constructor.
	/// </summary>
	public class IBMVSWizViewWidget : IBMVSWizBaseUIManager
	{
		/// <summary>
		/// Static counter shared by all wizard instances. It is appended to the default view name
		/// and only increases after a successful validation, so the first wizard shows the
		/// formatted name followed by 1 and the next one shows 2.
		/// </summary>
		private static int v_ViewNo = 1;
		/// <summary>
		/// Localized default view name. It stays null until internalInitialization loads it.
		/// </summary>
		private string v_ViewDefaultName = null;
		/// <summary>
		/// Required-field error text. validateViewName overwrites it and validateSQLST appends to
		/// it, so the name check must run first or the SQL entry would be lost. It is reset to
		/// empty once the message is shown.
		/// </summary>
		private string v_RequiredFields = "";
		protected System.Windows.Forms.HelpProvider helpProvider0;
		private System.Windows.Forms.Label commentLabel;
		private System.Windows.Forms.Label schemaLabel;
		private System.Windows.Forms.Label viewNameLabel;
		private System.Windows.Forms.Label SQLStLabel;

		private ActiproSoftware.Wizard.WizardWelcomePage welcomePage;

		private ActiproSoftware.Wizard.WizardPage identificationPage;
		private DB2SchemaConnComboBox dB2SchemaConnComboBox;
		private Label welcomePageDescription;
		private Label welcomePageTitleLabel;
		private TextBox commentTextBox;
		private TextBox viewNameTextBox;
		private ActiproSoftware.Wizard.WizardPage contentPage;
		private Button clearButton;
		private IBMVSScriptOptionsWidget wizScriptOptionsPage;
		private ActiproSoftware.Wizard.WizardPage scriptOptionsPage;
		private IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget;
		private ActiproSoftware.Wizard.WizardPage projectSelectionPage;
		private IBMVSSummaryPageWidget summaryPageWidget;
		private ActiproSoftware.Wizard.WizardPage summaryPage;
		private ActiproSoftware.Wizard.Wizard mainPage;
		private Label checkOptionsLabel;
		private ComboBox checkOptionscomboBox;
		private IBMVSSQLEditor sqlStEditor;
		private Label welcomePageFooterLabel;
		private Button ValidateBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent runs before the tag and ID are set, so every control exists before
		/// any base-class work uses them.
		/// </summary>
		public IBMVSWizViewWidget()
		{
			InitializeComponent();
			XMLManagerRootTagName = "VIEW_WIZ_DESC";
			ManagerID = db2vcxml.ObjectType.VIEW.ToString();
		}

		/// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

		}

		/// <summary>
		/// Designer layout. The order given to mainPage.Pages sets the step order, and the
		/// WizardStepNumber values 1, 2 and 3 in validation match the positions of the
		/// identification, content and script options pages. ValidateBtn gets no handler here; it
		/// is handed to the SQL editor in InitializeTheChildren.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IBMVSWizViewWidget));
            ActiproSoftware.Wizard.WindowsClassicWizardRenderer windowsClassicWizardRenderer1 = new ActiproSoftware.Wizard.WindowsClassicWizardRenderer();
            this.welcomePage = new ActiproSoftware.Wizard.WizardWelcomePage();
            this.welcomePageFooterLabel = new System.Windows.Forms.Label();
            this.welcomePageDescription = new System.Windows.Forms.Label();
            this.welcomePageTitleLabel = new System.Windows.Forms.Label();
            this.identificationPage = new ActiproSoftware.Wizard.WizardPage();
            this.checkOptionscomboBox = new System.Windows.Forms.ComboBox();
            this.checkOptionsLabel = new System.Windows.Forms.Label();
            this.dB2SchemaConnComboBox = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
            this.schemaLabel = new System.Windows.Forms.Label();
            this.commentTextBox = new System.Windows.Forms.TextBox();
            this.viewNameTextBox = new System.Windows.Forms.TextBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.viewNameLabel = new System.Windows.Forms.Label();
            this.contentPage = new ActiproSoftware.Wizard.WizardPage();
            this.ValidateBtn = new System.Windows.Forms.Button();
            this.sqlStEditor = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
            this.clearButton = new System.Windows.Forms.Button();
            this.SQLStLabel = new System.Windows.Forms.Label();
            this.scriptOptionsPage = new ActiproSoftware.Wizard.WizardPage();
            this.wizScriptOptionsPage = new IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget();
            this.projectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
            this.ibmvsdB2SelectProjWidget = new IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget();
            this.summaryPage = new ActiproSoftware.Wizard.WizardPage();
            this.summaryPageWidget = new IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget();
            this.mainPage = new ActiproSoftware.Wizard.Wizard();
            this.welcomePage.SuspendLayout();
            this.identificationPage.SuspendLayout();
            this.contentPage.SuspendLayout();
            this.scriptOptionsPage.SuspendLayout();
            this.projectSelectionPage.SuspendLayout();
            this.summaryPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainPage)).BeginInit();
            this.SuspendLayout();
            // 
            // welcomePage
            // 
            this.welcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.welcomePage.BackColor = System.Drawing.SystemColors.Window;
            this.welcomePage.Controls.Add(this.welcomePageFooterLabel);
            this.welcomePage.Controls.Add(this.welcomePageDescription);
            this.welcomePage.Controls.Add(this.welcomePageTitleLabel);
            this.welcomePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
            this.welcomePage.HelpButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
            this.welcomePage.IsInteriorPage = false;
            this.welcomePage.Location = new System.Drawing.Point(0, 0);
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.PageCaption = "";
            this.welcomePage.PageDescription = "";
            this.welcomePage.PageTitleBarText = "Create View Wizard";
            this.welcomePage.Size = new System.Drawing.Size(632, 377);
            this.welcomePage.TabIndex = 13;
            this.welcomePage.WatermarkImage = ((System.Drawing.Image)(resources.GetObject("welcomePage.WatermarkImage")));
            this.welcomePage.WatermarkImageLocation = new System.Drawing.Point(0, 0);
            this.welcomePage.WatermarkImageSize = new System.Drawing.Size(165, 405);
            this.welcomePage.HelpButtonClick += new System.EventHandler(this.helpButton_Click);
            // 
            // welcomePageFooterLabel
            // 
            this.welcomePageFooterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.welcomePageFooterLabel.AutoSize = true;
            this.welcomePageFooterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.welcomePageFooterLabel.Location = new System.Drawing.Point(161, 344);
            this.welcomePageFooterLabel.Name = "welcomePageFooterLabel";
            this.welcomePageFooterLabel.Size = new System.Drawing.Size(120, 13);
            this.welcomePageFooterLabel.TabIndex = 3;
            this.welcomePageFooterLabel.Text = "To continue, click Next.";
            this.welcomePageFooterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // welcomePageDescription
            // 
            this.welcomePageDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.welcomePageDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.welcomePageDescription.Location = new System.Drawing.Point(161, 83);
            this.welcomePageDescription.Name = "welcomePageDescription";
            this.welcomePageDescription.Size = new System.Drawing.Size(350, 213);
            this.welcomePageDescription.TabIndex = 1;
            this.welcomePageDescription.Text = "This wizard will help you create a view in a DB2 database";
            // 
            // welcomePageTitleLabel
            // 
            this.welcomePageTitleLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.welcomePageTitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.welcomePageTitleLabel.Location = new System.Drawing.Point(161, 12);
            this.welcomePageTitleLabel.Name = "welcomePageTitleLabel";
            this.welcomePageTitleLabel.Size = new System.Drawing.Size(512, 55);
            this.welcomePageTitleLabel.TabIndex = 0;
            this.welcomePageTitleLabel.Text = "Welcome to the Create View wizard";
            // 
            // identificationPage
            // 
            this.identificationPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.identificationPage.Controls.Add(this.checkOptionscomboBox);
            this.identificationPage.Controls.Add(this.checkOptionsLabel);
            this.identificationPage.Controls.Add(this.dB2SchemaConnComboBox);
            this.identificationPage.Controls.Add(this.schemaLabel);
            this.identificationPage.Controls.Add(this.commentTextBox);
            this.identificationPage.Controls.Add(this.viewNameTextBox);
            this.identificationPage.Controls.Add(this.commentLabel);
            this.identificationPage.Controls.Add(this.viewNameLabel);
            this.identificationPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
            this.identificationPage.Location = new System.Drawing.Point(16, 76);
            this.identificationPage.Name = "identificationPage";
            this.identificationPage.PageCaption = "View Identification";
            this.identificationPage.PageDescription = "Enter basic parameters for the view.";
            this.identificationPage.PageTitleBarText = "View Identification";
            this.identificationPage.Size = new System.Drawing.Size(600, 285);
            this.identificationPage.TabIndex = 14;
            this.identificationPage.Visible = false;
            this.identificationPage.HelpButtonClick += new System.EventHandler(this.helpButton_Click);
            // 
            // checkOptionscomboBox
            // 
            this.checkOptionscomboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkOptionscomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.checkOptionscomboBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.checkOptionscomboBox.ItemHeight = 14;
            this.checkOptionscomboBox.Location = new System.Drawing.Point(0, 159);
            this.checkOptionscomboBox.Name = "checkOptionscomboBox";
            this.checkOptionscomboBox.Size = new System.Drawing.Size(600, 22);
            this.checkOptionscomboBox.TabIndex = 8;
            // 
            // checkOptionsLabel
            // 
            this.checkOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkOptionsLabel.AutoSize = true;
            this.checkOptionsLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.checkOptionsLabel.Location = new System.Drawing.Point(0, 143);
            this.checkOptionsLabel.Name = "checkOptionsLabel";
            this.checkOptionsLabel.Size = new System.Drawing.Size(223, 14);
            this.checkOptionsLabel.TabIndex = 7;
            this.checkOptionsLabel.Text = "Inserted or updated row conformance check";
            this.checkOptionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dB2SchemaConnComboBox
            // 
            this.dB2SchemaConnComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.dB2SchemaConnComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dB2SchemaConnComboBox.CurrentConnXML = null;
            this.dB2SchemaConnComboBox.CurrentValue = "";
            this.dB2SchemaConnComboBox.DB2SchemaName = "";
            this.dB2SchemaConnComboBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.dB2SchemaConnComboBox.Location = new System.Drawing.Point(0, 16);
            this.dB2SchemaConnComboBox.Name = "dB2SchemaConnComboBox";
            this.dB2SchemaConnComboBox.Size = new System.Drawing.Size(600, 21);
            this.dB2SchemaConnComboBox.TabIndex = 2;
            // 
            // schemaLabel
            // 
            this.schemaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaLabel.AutoSize = true;
            this.schemaLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.schemaLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.schemaLabel.Location = new System.Drawing.Point(0, 0);
            this.schemaLabel.Name = "schemaLabel";
            this.schemaLabel.Size = new System.Drawing.Size(74, 14);
            this.schemaLabel.TabIndex = 1;
            this.schemaLabel.Text = "View schema";
            this.schemaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // commentTextBox
            // 
            this.commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.commentTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.commentTextBox.Location = new System.Drawing.Point(0, 111);
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(600, 20);
            this.commentTextBox.TabIndex = 6;
            // 
            // viewNameTextBox
            // 
            this.viewNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.viewNameTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.viewNameTextBox.Location = new System.Drawing.Point(0, 64);
            this.viewNameTextBox.Name = "viewNameTextBox";
            this.viewNameTextBox.Size = new System.Drawing.Size(600, 20);
            this.viewNameTextBox.TabIndex = 4;
            this.viewNameTextBox.LostFocus += new System.EventHandler(this.viewNameTextBox_LostFocus);
            // 
            // commentLabel
            // 
            this.commentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.commentLabel.AutoSize = true;
            this.commentLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.commentLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.commentLabel.Location = new System.Drawing.Point(0, 95);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(51, 14);
            this.commentLabel.TabIndex = 5;
            this.commentLabel.Text = "Comment";
            this.commentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // viewNameLabel
            // 
            this.viewNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.viewNameLabel.AutoSize = true;
            this.viewNameLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.viewNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.viewNameLabel.Location = new System.Drawing.Point(0, 48);
            this.viewNameLabel.Name = "viewNameLabel";
            this.viewNameLabel.Size = new System.Drawing.Size(62, 14);
            this.viewNameLabel.TabIndex = 3;
            this.viewNameLabel.Text = "View name";
            this.viewNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contentPage
            // 
            this.contentPage.Controls.Add(this.ValidateBtn);
            this.contentPage.Controls.Add(this.sqlStEditor);
            this.contentPage.Controls.Add(this.clearButton);
            this.contentPage.Controls.Add(this.SQLStLabel);
            this.contentPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
            this.contentPage.Location = new System.Drawing.Point(17, 82);
            this.contentPage.Name = "contentPage";
            this.contentPage.PageCaption = "View Content";
            this.contentPage.PageDescription = "Specify the content for the view.";
            this.contentPage.PageTitleBarText = "View Content";
            this.contentPage.Size = new System.Drawing.Size(598, 275);
            this.contentPage.TabIndex = 15;
            this.contentPage.Visible = false;
            this.contentPage.HelpButtonClick += new System.EventHandler(this.helpButton_Click);
            // 
            // ValidateBtn
            // 
            this.ValidateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ValidateBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ValidateBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ValidateBtn.Location = new System.Drawing.Point(272, 216);
            this.ValidateBtn.Name = "ValidateBtn";
            this.ValidateBtn.Size = new System.Drawing.Size(158, 25);
            this.ValidateBtn.TabIndex = 3;
            this.ValidateBtn.Text = "Validate btn";
            // 
            // sqlStEditor
            // 
            this.sqlStEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.sqlStEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlStEditor.CodeGenerator = null;
            this.sqlStEditor.CollapseExpandButton = null;
            this.sqlStEditor.DataConnectionXML = null;
            this.sqlStEditor.DB2SQLAnalyzer = null;
            this.sqlStEditor.DontDisplaySQLError = false;
            this.sqlStEditor.ExpandInitially = false;
            this.sqlStEditor.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.sqlStEditor.IncludeConnectionXML = true;
            this.sqlStEditor.Location = new System.Drawing.Point(0, 16);
            this.sqlStEditor.MasterModelDOM = null;
            this.sqlStEditor.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.sqlStEditor.ModelDOMXpath = null;
            this.sqlStEditor.Name = "sqlStEditor";
            this.sqlStEditor.OriginalMasterModelDOM = null;
            this.sqlStEditor.ReadOnly = false;
            this.sqlStEditor.Sectionlize = true;
            this.sqlStEditor.Size = new System.Drawing.Size(598, 184);
            this.sqlStEditor.SQLValidateButton = null;
            this.sqlStEditor.TabIndex = 2;
            this.sqlStEditor.UIManager = null;
            this.sqlStEditor.Value = null;
            this.sqlStEditor.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.clearButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.clearButton.Location = new System.Drawing.Point(440, 216);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(158, 25);
            this.clearButton.TabIndex = 4;
            this.clearButton.Text = "Clear";
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // SQLStLabel
            // 
            this.SQLStLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SQLStLabel.AutoSize = true;
            this.SQLStLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.SQLStLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SQLStLabel.Location = new System.Drawing.Point(0, 0);
            this.SQLStLabel.Name = "SQLStLabel";
            this.SQLStLabel.Size = new System.Drawing.Size(78, 14);
            this.SQLStLabel.TabIndex = 1;
            this.SQLStLabel.Text = "SQL statement";
            this.SQLStLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scriptOptionsPage
            // 
            this.scriptOptionsPage.Controls.Add(this.wizScriptOptionsPage);
            this.scriptOptionsPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
            this.scriptOptionsPage.Location = new System.Drawing.Point(17, 82);
            this.scriptOptionsPage.Name = "scriptOptionsPage";
            this.scriptOptionsPage.PageCaption = "Script Options";
            this.scriptOptionsPage.PageDescription = "Specify files that contain script fragments that you want to insert in the genera" +
                "ted view script";
            this.scriptOptionsPage.Size = new System.Drawing.Size(598, 275);
            this.scriptOptionsPage.TabIndex = 17;
            this.scriptOptionsPage.Visible = false;
            this.scriptOptionsPage.HelpButtonClick += new System.EventHandler(this.helpButton_Click);
            // 
            // wizScriptOptionsPage
            // 
            this.wizScriptOptionsPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wizScriptOptionsPage.CodeGenerator = null;
            this.wizScriptOptionsPage.CollapseExpandButton = null;
            this.wizScriptOptionsPage.DataConnectionXML = null;
            this.wizScriptOptionsPage.ExpandInitially = false;
            this.wizScriptOptionsPage.HideGenDropStmntCheckBox = false;
            this.wizScriptOptionsPage.HideGrantPermStmntCheckBox = false;
            this.wizScriptOptionsPage.IncludeConnectionXML = true;
            this.wizScriptOptionsPage.Location = new System.Drawing.Point(0, 0);
            this.wizScriptOptionsPage.MasterModelDOM = null;
            this.wizScriptOptionsPage.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.wizScriptOptionsPage.ModelDOMXpath = null;
            this.wizScriptOptionsPage.Name = "wizScriptOptionsPage";
            this.wizScriptOptionsPage.OriginalMasterModelDOM = null;
            this.wizScriptOptionsPage.Sectionlize = true;
            this.wizScriptOptionsPage.Size = new System.Drawing.Size(598, 240);
            this.wizScriptOptionsPage.TabIndex = 0;
            this.wizScriptOptionsPage.UIManager = null;
            this.wizScriptOptionsPage.Value = null;
            this.wizScriptOptionsPage.XMLManagerRootTagName = "SCRIPT_DDL_USER_OPTIONS";
            // 
            // projectSelectionPage
            // 
            this.projectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget);
            this.projectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
            this.projectSelectionPage.Location = new System.Drawing.Point(17, 82);
            this.projectSelectionPage.Name = "projectSelectionPage";
            this.projectSelectionPage.PageCaption = "Project Selection Page";
            this.projectSelectionPage.Size = new System.Drawing.Size(598, 275);
            this.projectSelectionPage.TabIndex = 19;
            this.projectSelectionPage.Visible = false;
            this.projectSelectionPage.HelpButtonClick += new System.EventHandler(this.helpButton_Click);
            // 
            // ibmvsdB2SelectProjWidget
            // 
            this.ibmvsdB2SelectProjWidget.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
            this.ibmvsdB2SelectProjWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ibmvsdB2SelectProjWidget.CheckBoxChecked = true;
            this.ibmvsdB2SelectProjWidget.CheckBoxVisble = false;
            this.ibmvsdB2SelectProjWidget.CollapseExpandButton = null;
            this.ibmvsdB2SelectProjWidget.DB2Project = null;
            this.ibmvsdB2SelectProjWidget.ExpandInitially = false;
            this.ibmvsdB2SelectProjWidget.Location = new System.Drawing.Point(0, -12);
            this.ibmvsdB2SelectProjWidget.MasterModelDOM = null;
            this.ibmvsdB2SelectProjWidget.ModelDOMXpath = null;
            this.ibmvsdB2SelectProjWidget.Name = "ibmvsdB2SelectProjWidget";
            this.ibmvsdB2SelectProjWidget.Sectionlize = true;
            this.ibmvsdB2SelectProjWidget.Size = new System.Drawing.Size(598, 240);
            this.ibmvsdB2SelectProjWidget.TabIndex = 0;
            this.ibmvsdB2SelectProjWidget.UIManager = null;
            this.ibmvsdB2SelectProjWidget.UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.NO_PROJECT;
            this.ibmvsdB2SelectProjWidget.Value = null;
            // 
            // summaryPage
            // 
            this.summaryPage.Controls.Add(this.summaryPageWidget);
            this.summaryPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
            this.summaryPage.Location = new System.Drawing.Point(17, 82);
            this.summaryPage.Name = "summaryPage";
            this.summaryPage.PageCaption = "Summary";
            this.summaryPage.PageDescription = @"The view setting that you have specified are summarized here.  When you click Finish the wizard will create the view script. To change a selection, click Back to return to previous pages of the Wizard";
            this.summaryPage.PageTitleBarText = "Summary";
            this.summaryPage.Size = new System.Drawing.Size(598, 275);
            this.summaryPage.TabIndex = 18;
            this.summaryPage.Visible = false;
            this.summaryPage.HelpButtonClick += new System.EventHandler(this.helpButton_Click);
            // 
            // summaryPageWidget
            // 
            this.summaryPageWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.summaryPageWidget.CollapseExpandButton = null;
            this.summaryPageWidget.ExpandInitially = false;
            this.summaryPageWidget.InDesignerMode = false;
            this.summaryPageWidget.Location = new System.Drawing.Point(0, 0);
            this.summaryPageWidget.MasterModelDOM = null;
            this.summaryPageWidget.ModelDOMXpath = null;
            this.summaryPageWidget.Name = "summaryPageWidget";
            this.summaryPageWidget.Sectionlize = true;
            this.summaryPageWidget.Size = new System.Drawing.Size(606, 264);
            this.summaryPageWidget.TabIndex = 0;
            this.summaryPageWidget.TitleForShowGeneratedCodeDlg = "...";
            this.summaryPageWidget.UIManager = null;
            this.summaryPageWidget.Value = null;
            // 
            // mainPage
            // 
            this.mainPage.BackButtonWidth = 90;
            this.mainPage.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mainPage.CancelButtonWidth = 90;
            this.mainPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPage.FinishButtonDistinct = true;
            this.mainPage.FinishButtonWidth = 90;
            this.mainPage.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.Enabled;
            this.mainPage.HelpButtonWidth = 90;
            this.mainPage.Location = new System.Drawing.Point(0, 0);
            this.mainPage.Name = "mainPage";
            this.mainPage.NextButtonWidth = 90;
            this.mainPage.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
            this.welcomePage,
            this.identificationPage,
            this.contentPage,
            this.scriptOptionsPage,
            this.projectSelectionPage,
            this.summaryPage});
            windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage = ((System.Drawing.Image)(resources.GetObject("windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage")));
            windowsClassicWizardRenderer1.WizardPageCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            windowsClassicWizardRenderer1.WizardPageCaptionOffset = 15;
            windowsClassicWizardRenderer1.WizardPageDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            windowsClassicWizardRenderer1.WizardPageDescriptionOffset = 29;
            this.mainPage.Renderer = windowsClassicWizardRenderer1;
            this.mainPage.Size = new System.Drawing.Size(632, 416);
            this.mainPage.TabIndex = 1;
            this.mainPage.HelpButtonClick += new System.EventHandler(this.helpButton_Click);
            // 
            // IBMVSWizViewWidget
            // 
            this.Controls.Add(this.mainPage);
            this.Name = "IBMVSWizViewWidget";
            this.Size = new System.Drawing.Size(632, 416);
            this.welcomePage.ResumeLayout(false);
            this.welcomePage.PerformLayout();
            this.identificationPage.ResumeLayout(false);
            this.identificationPage.PerformLayout();
            this.contentPage.ResumeLayout(false);
            this.contentPage.PerformLayout();
            this.scriptOptionsPage.ResumeLayout(false);
            this.projectSelectionPage.ResumeLayout(false);
            this.summaryPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainPage)).EndInit();
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Creates six empty child nodes. Their names must match the ones ToXML and FromXML use for
		/// reading and writing.
		/// </summary>
		protected override void InitializeTheMasterDomModel(string xPath)
		{
			CreateAndAppendNode("VIEW_SCHEMA", null);
			CreateAndAppendNode("VIEW_NAME", null);
			CreateAndAppendNode("VIEW_SQLST", null);
			CreateAndAppendNode("VIEW_COMMENT", null);
			CreateAndAppendNode("VIEW_CHECKOPTIONS", null);
			CreateAndAppendNode("PROJECTSELECTION_PAGE", null);
		}

		/// <summary>
		/// The editor is initialized with DataConnectionXML before it receives the validate button.
		/// internalInitialization then reads the same connection data to fill the schemas and the
		/// platform default script.
		/// </summary>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager,string xPath)
		{
			CodeGenerator = new IBMVSViewCodeGenerator();
			sqlStEditor.Initialize(DataConnectionXML);
			sqlStEditor.SQLValidateButton = ValidateBtn;
			internalInitialization();
		}

		#region private methods
		/// <summary>
		/// Sets first-use defaults: the schema list, a numbered default name, the platform's
		/// default SQL, the check-option choices and both script options checked.
		/// </summary>
		private void internalInitialization()
		{
			dB2SchemaConnComboBox.PopulateTheSchemaComboBox(DataConnectionXML);
			v_ViewDefaultName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_VIEWDEFAULTNAME");
			// A null or blank localized default leaves the name box empty rather than showing only
			// the counter.
			if(v_ViewDefaultName!=null&&v_ViewDefaultName.Trim() != "")
			{
				viewNameTextBox.Text = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(v_ViewDefaultName.Trim())+v_ViewNo;
			}
			// The platform comes from the DATACONNECTION node. If getDefaultWizOption returns
			// false, the editor keeps whatever text it already had.
			string platformString = db2vcxml.XmlObjectUtil.getPlatformNameFromNode(GetXmlNodeRelative("DATACONNECTION"));
			db2vcxml.DbPlatformName platform = db2vcxml.XmlObjectUtil.convertPlatformNameFromString(platformString);
			string defaultViewScript;
			if(db2vcxml.UserSettingsUtil.getDefaultWizOption(platform, "DefaultViewScript", out defaultViewScript))
			{
				sqlStEditor.Text = defaultViewScript;
			}
			// Three localized choices. Because the combo is a DropDownList, setting Text to the
			// "none" string selects that item.
			checkOptionscomboBox.Items.AddRange(new object[] {
																 IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_NONE"),
																 IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_CASCADED"),
																 IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_LOCAL")});
			checkOptionscomboBox.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_NONE");

			wizScriptOptionsPage.GenDropStmnt.Checked = true;
			wizScriptOptionsPage.GrantPermStmnt.Checked = true;
			db2vcnui.HelpHelper.RegisterDynamicHelp(this,"vs.ibmdb.view");
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Localizes the button captions, labels and page captions. Each accessible name is copied
		/// from the label text, so it has to be set after that label is loaded.
		/// </summary>
		public override void NLSize()
		{
			mainPage.NextButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_NEXT") +" >";
			mainPage.BackButtonText = "< " + IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_BACK");
			mainPage.FinishButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_FINISH");
			mainPage.CancelButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_CANCEL");
			mainPage.HelpButtonText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_HELP");
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_WELCOME_TITLE",welcomePageTitleLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_WELCOME_DESC",welcomePageDescription);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_WELCOME_FOOTER",welcomePageFooterLabel);
			welcomePageTitleLabel.AccessibleName = welcomePageTitleLabel.Text;
			welcomePageDescription.AccessibleName = welcomePageDescription.Text;
			welcomePageFooterLabel.AccessibleName = welcomePageFooterLabel.Text;
			// Title, description and footer are joined with no separator.
			welcomePage.AccessibleName = welcomePageTitleLabel.Text+welcomePageDescription.Text+welcomePageFooterLabel.Text;
			welcomePage.AccessibleDescription = welcomePageTitleLabel.Text+welcomePageDescription.Text+welcomePageFooterLabel.Text;

			identificationPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_IDENTIFICATION_CAPTION"); 
			identificationPage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_IDENTIFICATION_DESC");
			identificationPage.AccessibleName = identificationPage.PageCaption+identificationPage.PageDescription;
			identificationPage.AccessibleDescription = identificationPage.PageCaption+identificationPage.PageDescription;
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_IDENTIFICATION_SCHEMA",schemaLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_IDENTIFICATION_VIEWNAME",viewNameLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_IDENTIFICATION_COMMENT",commentLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_CHECKOPTION_LABEL",checkOptionsLabel);
			dB2SchemaConnComboBox.SchemaBoxComboBox.AccessibleName= schemaLabel.Text;
			dB2SchemaConnComboBox.SchemaBoxComboBox.AccessibleDescription=schemaLabel.Text;
			viewNameTextBox.AccessibleName = viewNameLabel.Text;
			commentTextBox.AccessibleName = commentLabel.Text;
			checkOptionscomboBox.AccessibleName = checkOptionsLabel.Text;

			contentPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_CONTENT_CAPTION"); 
			contentPage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_CONTENT_DESC"); 
			contentPage.AccessibleName = contentPage.PageCaption+contentPage.PageDescription;
			contentPage.AccessibleDescription = contentPage.PageCaption+contentPage.PageDescription;
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_CONTENT_SQLST",SQLStLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_CONTENT_CLEAR",clearButton);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_VALIDATE_SQL",ValidateBtn);
			clearButton.AccessibleName = clearButton.Text;
			sqlStEditor.SetAccessiblity(SQLStLabel.Text);

			scriptOptionsPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_SCRIPTOPTIONS_CAPTION"); 
			scriptOptionsPage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_SCRIPTOPTIONS_DESC"); 
			scriptOptionsPage.AccessibleName = scriptOptionsPage.PageCaption+scriptOptionsPage.PageDescription;
			scriptOptionsPage.AccessibleDescription = scriptOptionsPage.PageCaption+scriptOptionsPage.PageDescription;
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_SCRIPTOPTIONS_DROPST",wizScriptOptionsPage.GenDropStmnt);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("VIEW_WIZ_SCRIPTOPTIONS_GRANTST",wizScriptOptionsPage.GrantPermStmnt);

			projectSelectionPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_PROJECTSELECTION_CAPTION"); 
			projectSelectionPage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_PROJECTSELECTION_DESC"); 
			projectSelectionPage.AccessibleName = projectSelectionPage.PageCaption+projectSelectionPage.PageDescription;
			projectSelectionPage.AccessibleDescription = projectSelectionPage.PageCaption+projectSelectionPage.PageDescription;

			summaryPage.PageCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_SUMMARY_CAPTION");
			summaryPage.PageDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_SUMMARY_DESC");
			summaryPage.AccessibleName = summaryPage.PageCaption+summaryPage.PageDescription;
			summaryPage.AccessibleDescription = summaryPage.PageCaption+summaryPage.PageDescription;

			// The project selection widget localizes its own controls.
			ibmvsdB2SelectProjWidget.NLSize();
		}

		/// <summary>
		/// Adds four label/value rows to summaryPageWidget. The check option row shows the combo's
		/// displayed text.
		/// </summary>
		public override void UpdateSummary(IBMVSWidgetCore summaryPage)
		{
			summaryPageWidget.PopulateTheListView(schemaLabel.Text,dB2SchemaConnComboBox.DB2SchemaName);
			summaryPageWidget.PopulateTheListView(viewNameLabel.Text,viewNameTextBox.Text);
			summaryPageWidget.PopulateTheListView(commentLabel.Text,commentTextBox.Text);
			summaryPageWidget.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("VIEW_WIZ_SUMMARY_CHECKOPTION"),checkOptionscomboBox.Text);
		}

		/// <summary>
		/// Returns without writing anything when no master DOM exists. The child widgets serialize
		/// before this widget's own nodes are set.
		/// </summary>
		public override void ToXML()
		{
			if(MasterModelDOM==null)
				return;
			wizScriptOptionsPage.ToXML();
			summaryPageWidget.ToXML();
			ibmvsdB2SelectProjWidget.ToXML();
			// Records whether the project selection page was shown, so that FromXML can restore
			// it.
			if(!HideDB2ProjSelPage)
			{
				SetXmlNodeValueRelative("PROJECTSELECTION_PAGE","YES");
			}
			else
			{
				SetXmlNodeValueRelative("PROJECTSELECTION_PAGE","NO");
			}
			// Schema and name go through ParseUserIdentifier. Comment, SQL and check option are
			// stored as entered, and the check option is saved as its localized display text.
			SetXmlNodeValueRelative("VIEW_SCHEMA",db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(dB2SchemaConnComboBox.DB2SchemaName)); 
			SetXmlNodeValueRelative("VIEW_NAME",db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(viewNameTextBox.Text));
			SetXmlNodeValueRelative("VIEW_COMMENT",commentTextBox.Text);
			SetXmlNodeValueRelative("VIEW_SQLST",sqlStEditor.Text);
			SetXmlNodeValueRelative("VIEW_CHECKOPTIONS",checkOptionscomboBox.Text);
		}

		/// <summary>
		/// Mirrors ToXML and reformats the identifiers with FormatModelIdentifier.
		/// </summary>
		public override void FromXML()
		{
			wizScriptOptionsPage.FromXML();
			ibmvsdB2SelectProjWidget.FromXML();
			dB2SchemaConnComboBox.DB2SchemaName = db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("VIEW_SCHEMA"));
			// Only a case-insensitive YES un-hides the project page. Any other value leaves
			// HideDB2ProjSelPage unchanged.
			if(GetXmlNodeValueRelative("PROJECTSELECTION_PAGE")!=null && GetXmlNodeValueRelative("PROJECTSELECTION_PAGE").ToUpperInvariant()=="YES")
			{
				HideDB2ProjSelPage = false;
			}
			viewNameTextBox.Text = db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("VIEW_NAME")); 
			commentTextBox.Text = GetXmlNodeValueRelative("VIEW_COMMENT");
			sqlStEditor.Text = GetXmlNodeValueRelative("VIEW_SQLST");
			// Restores the choice by text, so it matches only an item whose localized string is
			// the same as the saved one.
			checkOptionscomboBox.Text = GetXmlNodeValueRelative("VIEW_CHECKOPTIONS");
		}
		#endregion

		#region validations
		/// <summary>
		/// Normalizes a non-blank name when focus leaves. A blank box is left alone so validation
		/// can report it.
		/// </summary>
		private void viewNameTextBox_LostFocus(object sender, System.EventArgs e)
		{
			if(viewNameTextBox.Text != null && viewNameTextBox.Text.Trim() != "")
			{
			   viewNameTextBox.Text = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(viewNameTextBox.Text);
			}
		}

		/// <summary>
		/// Empties the SQL and returns focus to the editor so the user can type again.
		/// </summary>
		private void clearButton_Click(object sender, System.EventArgs e)
		{
			sqlStEditor.Text = "";
			sqlStEditor.Focus();
		}

		/// <summary>
		/// The wizard may exit only when validation passes.
		/// </summary>
		public override bool IsOkToExit()
		{
			return validation();
		}

		/// <summary>
		/// Both validators run before either result is tested, so a single message lists every
		/// missing field. For example, if the name and SQL are both empty, the message lists the
		/// name label and then the SQL label, and the wizard returns to the identification page at
		/// step 1. The script file check runs only when both fields are present.
		/// </summary>
		private bool validation()
		{
			bool viewNamevalid		 = validateViewName();
			bool sqlStvalid			 = validateSQLST();
			string theFinalErrorMessage = null;
			if(!viewNamevalid || !sqlStvalid)
			{
				theFinalErrorMessage = IBM.Data.Tools.Utilities.Common.CNLS.loadString("FINAL_ERRORMESSAGE_TEXT") + "\r\n" + v_RequiredFields;
				MessageBox.Show(theFinalErrorMessage,IBM.Data.Tools.Utilities.Common.CNLS.loadString("FINAL_ERRORMESSAGE_CAPTION"));
				if(!viewNamevalid)
				{
					mainPage.SelectedPage = identificationPage;	
					viewNameTextBox.Focus();
					WizardStepNumber = 1;
				}
				else
				{
					mainPage.SelectedPage = contentPage;
					WizardStepNumber = 2;
				}
				// Cleared so that the next attempt starts with a fresh list.
				v_RequiredFields = "";
			}
			bool OptionsVal = false;
			if(viewNamevalid)
			{
				if(sqlStvalid)
				{
					OptionsVal = wizScriptOptionsPage.ValidateTheFileExistance();
					if(!OptionsVal)
					{
						mainPage.SelectedPage = scriptOptionsPage;
						WizardStepNumber = 3;
					}
				}
			}
			// A true result increments the shared counter, so the next wizard's default name moves
			// on by one.
			if(viewNamevalid && sqlStvalid && OptionsVal)
			{
				v_ViewNo++;
				return true;
			}
			return false;
		}
																			
		/// <summary>
		/// Stars the view name label, with ampersands handled by replaceAmpersand, and ends the
		/// entry with a line break so the SQL entry can follow it.
		/// </summary>
		private bool validateViewName()
		{
			if(viewNameTextBox.Text == null || viewNameTextBox.Text.Trim() == "")
			{
				v_RequiredFields = "*" + GUtilities.replaceAmpersand(viewNameLabel.Text) + "\r\n";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Appends to any name entry already recorded, with no trailing line break.
		/// </summary>
		private bool validateSQLST()
		{
			if(sqlStEditor.Text == null || sqlStEditor.Text.Trim() == "")
			{
				v_RequiredFields = v_RequiredFields + "*" + GUtilities.replaceAmpersand(SQLStLabel.Text);
				return false;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Returns the generated code from GetCode. The status bar shows the view name exactly as
		/// typed, without ParseUserIdentifier.
		/// </summary>
		protected override string SummaryPageShowGeneratedCodeClick(out string title, out string statusBarNameOfCode)
		{
			title              = IBM.Data.Tools.Utilities.Common.CNLS.loadString("GENERATED_CODE");
			statusBarNameOfCode= viewNameTextBox.Text;
			return this.GetCode();
		}

		/// <summary>
		/// Uses the same help keyword that internalInitialization registers for dynamic help.
		/// </summary>
		private void helpButton_Click(object sender, System.EventArgs e)
		{
			IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.view");
		}
	}
}
