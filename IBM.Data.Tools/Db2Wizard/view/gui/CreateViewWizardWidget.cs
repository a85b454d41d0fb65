/*
 * Hosts a six-page wizard that gathers a database view's schema, name, comment, check option and
 * defining query, plus script and project options held by embedded widgets. BindWidget picks
 * ViewScriptGenerator, binds the SQL editor to the data connection and fills defaults through
 * doPopulatePage. ToXML and FromXML move the entries between the controls and the nodes
 * AppendViewNodes creates, and PopulateSummary copies them to the summary page. IsOkToExit checks
 * the name and query, gathers error text in the shared finalErrorMessage field, returns to the
 * failing page and sets Flags. A static counter suffixes default view names and advances only
 * after a successful check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using ActiproSoftware.Wizard;
using System.Drawing.Drawing2D;


namespace IBM.Data.Tools.Db2Wizard.view.gui
{
	/// <summary>
	/// This is the view wizard main ui control
	/// </summary>
	public class CreateViewWizardWidget : WizardUIManager
	{
        /// <summary>
		/// The validation counter
		/// </summary>
		private static int validationValue = 1;

        #region Members

        // Default view name
		private string validViewDefaultName;
		// Error text collected by the validation methods
		private string finalErrorMessage = "";
		/// <summary>
		/// The labels also supply text to other parts of the wizard. Once localized, their Text
		/// becomes the caption of each summary row and the accessible name of the matching input
		/// control. For viewNameLabel and SQLStLabel, it is also the entry that names the empty
		/// field in the validation message.
		/// </summary>
		private Label schemaLabel;
		private Label viewNameLabel;
		private Label commentLabel;
		private Label SQLStLabel;
		private System.Windows.Forms.Label checkOptionsLabel;
        
        /// <summary>
        /// Filled from DataConnectionXML in doPopulatePage. Its DB2SchemaName property, not a list
        /// index, is what the summary shows, what ToXML stores under VIEW_SCHEMA and what FromXML
        /// restores.
        /// </summary>
        private DB2SchemaConnComboBox dB2SchemaConnComboBox;

		/// <summary>
		/// Rewritten through NameUtilities.normalizeName each time it loses focus and checked for
		/// blank text by checkValidViewName. Its text is also returned as the name from
		/// GetGeneratedCode.
		/// </summary>
		private TextBox viewNameTextBox;
		private TextBox commentTextBox;
        /// <summary>
        /// Initialized with the data connection and given ValidateBtn in BindWidget. Its Text is
        /// the defining query, which checkValidSQLStat requires to be non-blank and ToXML stores
        /// under VIEW_SQLST.
        /// </summary>
        private IBMVSSQLEditor sqlStEditor;
		/// <summary>
		/// Holds the three localized choices added in doPopulatePage. The display text of the
		/// chosen entry, not its index, is what the summary shows and what ToXML and FromXML save
		/// and restore.
		/// </summary>
		private ComboBox checkOptionscomboBox;

		/// <summary>
		/// The wizard host for all six pages. isOkToExit assigns its SelectedPage to return the
		/// user to the page whose input failed.
		/// </summary>
		private ActiproSoftware.Wizard.Wizard mainPage;
		private WizardWelcomePage welcomePage;
		private Label welcomePageFooterLabel;
		private Label welcomePageDescription;
		private Label welcomePageTitleLabel;
		private WizardPage identificationPage;
		private WizardPage contentPage;
		private Button ValidateBtn;
		private Button clearButton;
		private WizardPage scriptOptionsPage;
		/// <summary>
		/// Provides the drop and grant statement check boxes, both checked by default in
		/// doPopulatePage. It also provides ValidateTheFileExistance, whose result is the last gate
		/// in isOkToExit before finishing is allowed.
		/// </summary>
		private IBMVSScriptOptionsWidget wizScriptOptionsPage;
		private WizardPage projectSelectionPage;
		/// <summary>
		/// Its own ToXML and FromXML run inside this class's ToXML and FromXML, before the view
		/// fields are written or read.
		/// </summary>
		private IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget;
		private WizardPage summaryPage;
		/// <summary>
		/// Receives one caption and value row for each PopulateTheListView call made in
		/// PopulateSummary. It writes its own part of the model inside this class's ToXML.
		/// </summary>
		private IBMVSSummaryPageWidget summaryPageWidget;
		private System.ComponentModel.Container components;

      /// <summary>
      /// Our Help Provider
      /// </summary>
      protected HelpProvider helpProvider = null;
        
		#endregion

		/// <summary>
		/// Builds the control tree first. It then sets the two base class properties that identify
		/// this wizard: the XML root tag name for its settings, and a ManagerID taken from the
		/// string form of the VIEW object type.
		/// </summary>
		public CreateViewWizardWidget()
		{
			// This call is required by the Designer
			InitializeInstanceFields();

			XMLManagerRootTagName = "VIEW_WIZ_DESC";

            ManagerID = ObjectType.VIEW.ToString();
		}
        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            // Managed components are released only when Dispose is called explicitly with
            // isDisposing true, not on the finalizer path. base.Dispose runs in both cases, so the
            // inherited control cleanup always happens.
            if (isDisposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(isDisposing);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeInstanceFields()
		{
            // Every control is constructed first, and layout is suspended on the wizard, each page
            // and this control while properties and child collections are set. The
            // ResumeLayout(false) calls at the end apply everything in one pass. The resource
            // manager reads the header and watermark images stored in this type's resources under
            // the names used below.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CreateViewWizardWidget));
            this.mainPage = new ActiproSoftware.Wizard.Wizard();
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
            this.mainPage.SuspendLayout();
            this.welcomePage.SuspendLayout();
            this.identificationPage.SuspendLayout();
            this.contentPage.SuspendLayout();
            this.scriptOptionsPage.SuspendLayout();
            this.projectSelectionPage.SuspendLayout();
            this.summaryPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPage
            // 
            this.mainPage.BackButtonBackColor = System.Drawing.SystemColors.Control;
            // All five wizard buttons share the system control color and a width of 90 pixels.
            // FlatStyle.System draws them with the operating system's own button style.
            this.mainPage.BackButtonWidth = 90;
            this.mainPage.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mainPage.CancelButtonBackColor = System.Drawing.SystemColors.Control;
            this.mainPage.CancelButtonWidth = 90;
            this.mainPage.Controls.Add(this.welcomePage);
            this.mainPage.Controls.Add(this.identificationPage);
            this.mainPage.Controls.Add(this.contentPage);
            this.mainPage.Controls.Add(this.scriptOptionsPage);
            this.mainPage.Controls.Add(this.projectSelectionPage);
            this.mainPage.Controls.Add(this.summaryPage);
            this.mainPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPage.FinishButtonBackColor = System.Drawing.SystemColors.Control;
            this.mainPage.FinishButtonDistinct = true;
            this.mainPage.FinishButtonWidth = 90;
            this.mainPage.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.First;
            this.mainPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("mainPage.HeaderImage")));
            this.mainPage.HelpButtonBackColor = System.Drawing.SystemColors.Control;
            this.mainPage.HelpButtonWidth = 90;
            this.mainPage.Location = new System.Drawing.Point(0, 0);
            this.mainPage.Name = "mainPage";
            this.mainPage.NextButtonBackColor = System.Drawing.SystemColors.Control;
            this.mainPage.NextButtonWidth = 90;
            // The order of this array is the navigation order: welcome, identification, content,
            // script options, project selection, summary. A new page is added both to Controls
            // above and to this array at the position where it should appear.
            this.mainPage.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
            this.welcomePage,
            this.identificationPage,
            this.contentPage,
            this.scriptOptionsPage,
            this.projectSelectionPage,
            this.summaryPage});
            this.mainPage.PageCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.mainPage.PageCaptionOffset = 15;
            this.mainPage.PageDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.mainPage.PageDescriptionOffset = 29;
            this.mainPage.Size = new System.Drawing.Size(632, 416);
            this.mainPage.TabIndex = 1;
            // The same HelpButton_Clicked handler is attached to the wizard and separately to
            // every page. Because that handler always asks for the keyword of this control, the
            // help target is the same whichever page is shown.
            this.mainPage.HelpButtonClick += new System.EventHandler(this.HelpButton_Clicked);
            // 
            // welcomePage
            // 
            this.welcomePage.BackColor = System.Drawing.SystemColors.Window;
            this.welcomePage.Controls.Add(this.welcomePageFooterLabel);
            this.welcomePage.Controls.Add(this.welcomePageDescription);
            this.welcomePage.Controls.Add(this.welcomePageTitleLabel);
            this.welcomePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.welcomePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
            this.welcomePage.HelpButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
            // The welcome page is the only page marked as not interior and the only one given a
            // watermark image. The image is placed at the top-left corner and sized 165 by 405,
            // and the welcome labels all start at x 161.
            this.welcomePage.IsInteriorPage = false;
            this.welcomePage.Location = new System.Drawing.Point(0, 0);
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.PageCaption = "";
            this.welcomePage.PageDescription = "";
            this.welcomePage.PageTitleBarText = "Create View Wizard";
            this.welcomePage.Size = new System.Drawing.Size(632, 378);
            this.welcomePage.TabIndex = 13;
            this.welcomePage.WatermarkImage = ((System.Drawing.Image)(resources.GetObject("welcomePage.WatermarkImage")));
            this.welcomePage.WatermarkImageLocation = new System.Drawing.Point(0, 0);
            this.welcomePage.WatermarkImageSize = new System.Drawing.Size(165, 405);
            this.welcomePage.HelpButtonClick += new System.EventHandler(this.HelpButton_Clicked);
            // 
            // welcomePageFooterLabel
            // 
            this.welcomePageFooterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // Anchored to the bottom-left, so the footer line keeps its distance from the bottom
            // edge when the wizard is resized.
            this.welcomePageFooterLabel.AutoSize = true;
            this.welcomePageFooterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.welcomePageFooterLabel.Location = new System.Drawing.Point(161, 344);
            this.welcomePageFooterLabel.Name = "welcomePageFooterLabel";
            this.welcomePageFooterLabel.Size = new System.Drawing.Size(121, 16);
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
            // These design-time texts are overwritten by LocalizeText with the
            // VIEW_WIZ_WELCOME_TITLE, VIEW_WIZ_WELCOME_DESC and VIEW_WIZ_WELCOME_FOOTER strings.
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
            this.identificationPage.Controls.Add(this.checkOptionscomboBox);
            this.identificationPage.Controls.Add(this.checkOptionsLabel);
            this.identificationPage.Controls.Add(this.dB2SchemaConnComboBox);
            this.identificationPage.Controls.Add(this.schemaLabel);
            this.identificationPage.Controls.Add(this.commentTextBox);
            this.identificationPage.Controls.Add(this.viewNameTextBox);
            this.identificationPage.Controls.Add(this.commentLabel);
            this.identificationPage.Controls.Add(this.viewNameLabel);
            this.identificationPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
            this.identificationPage.Location = new System.Drawing.Point(17, 82);
            this.identificationPage.Name = "identificationPage";
            this.identificationPage.PageCaption = "View Identification";
            this.identificationPage.PageDescription = "Enter basic parameters for the view.";
            this.identificationPage.PageTitleBarText = "View Identification";
            this.identificationPage.Size = new System.Drawing.Size(598, 275);
            this.identificationPage.TabIndex = 14;
            // Every page after the welcome page starts hidden; only the welcome page is left
            // visible when the control is created.
            this.identificationPage.Visible = false;
            this.identificationPage.HelpButtonClick += new System.EventHandler(this.HelpButton_Clicked);
            // 
            // checkOptionscomboBox
            // 
            this.checkOptionscomboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // DropDownList prevents free typing, so the check option can only be one of the
            // entries added in doPopulatePage.
            this.checkOptionscomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.checkOptionscomboBox.Font = new System.Drawing.Font("Arial", 8.25F);
            this.checkOptionscomboBox.ItemHeight = 14;
            // The identification page stacks each label 16 pixels above its field: schema at 0 and
            // 16, name at 48 and 64, comment at 95 and 111, check option at 143 and 159. Every
            // field is 598 pixels wide, the full page width.
            this.checkOptionscomboBox.Location = new System.Drawing.Point(0, 159);
            this.checkOptionscomboBox.Name = "checkOptionscomboBox";
            this.checkOptionscomboBox.Size = new System.Drawing.Size(598, 22);
            this.checkOptionscomboBox.TabIndex = 8;
            // 
            // checkOptionsLabel
            // 
            this.checkOptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkOptionsLabel.AutoSize = true;
            this.checkOptionsLabel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.checkOptionsLabel.Location = new System.Drawing.Point(0, 143);
            this.checkOptionsLabel.Name = "checkOptionsLabel";
            this.checkOptionsLabel.Size = new System.Drawing.Size(225, 16);
            this.checkOptionsLabel.TabIndex = 7;
            this.checkOptionsLabel.Text = "Inserted or updated row conformance check";
            this.checkOptionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dB2SchemaConnComboBox
            // 
            this.dB2SchemaConnComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.dB2SchemaConnComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // These are design-time values only. The schema list is filled in doPopulatePage, and
            // the selected schema is replaced when FromXML runs.
            this.dB2SchemaConnComboBox.CurrentConnXML = null;
            this.dB2SchemaConnComboBox.DB2SchemaName = "";
            this.dB2SchemaConnComboBox.Font = new System.Drawing.Font("Arial", 8.25F);
            this.dB2SchemaConnComboBox.Location = new System.Drawing.Point(0, 16);
            this.dB2SchemaConnComboBox.Name = "dB2SchemaConnComboBox";
            this.dB2SchemaConnComboBox.Size = new System.Drawing.Size(598, 21);
            this.dB2SchemaConnComboBox.TabIndex = 2;
            // 
            // schemaLabel
            // 
            this.schemaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaLabel.AutoSize = true;
            this.schemaLabel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.schemaLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.schemaLabel.Location = new System.Drawing.Point(0, 0);
            this.schemaLabel.Name = "schemaLabel";
            this.schemaLabel.Size = new System.Drawing.Size(72, 16);
            this.schemaLabel.TabIndex = 1;
            this.schemaLabel.Text = "View schema";
            this.schemaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // commentTextBox
            // 
            this.commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commentTextBox.Font = new System.Drawing.Font("Arial", 8.25F);
            this.commentTextBox.Location = new System.Drawing.Point(0, 111);
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(598, 20);
            this.commentTextBox.TabIndex = 6;
            this.commentTextBox.Text = "";
            // 
            // viewNameTextBox
            // 
            this.viewNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewNameTextBox.Font = new System.Drawing.Font("Arial", 8.25F);
            this.viewNameTextBox.Location = new System.Drawing.Point(0, 64);
            this.viewNameTextBox.Name = "viewNameTextBox";
            this.viewNameTextBox.Size = new System.Drawing.Size(598, 20);
            this.viewNameTextBox.TabIndex = 4;
            this.viewNameTextBox.Text = "";
            // Wires viewNameTextBox_LostFocus, which rewrites the typed name through normalizeName
            // each time the field is left with non-blank text.
            this.viewNameTextBox.LostFocus += new System.EventHandler(this.viewNameTextBox_LostFocus);
            // 
            // commentLabel
            // 
            this.commentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commentLabel.AutoSize = true;
            this.commentLabel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.commentLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.commentLabel.Location = new System.Drawing.Point(0, 95);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(53, 16);
            this.commentLabel.TabIndex = 5;
            this.commentLabel.Text = "Comment";
            this.commentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // viewNameLabel
            // 
            this.viewNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewNameLabel.AutoSize = true;
            this.viewNameLabel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.viewNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.viewNameLabel.Location = new System.Drawing.Point(0, 48);
            this.viewNameLabel.Name = "viewNameLabel";
            this.viewNameLabel.Size = new System.Drawing.Size(60, 16);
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
            this.contentPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
            this.contentPage.Location = new System.Drawing.Point(17, 82);
            this.contentPage.Name = "contentPage";
            this.contentPage.PageCaption = "View Content";
            this.contentPage.PageDescription = "Specify the content for the view.";
            this.contentPage.PageTitleBarText = "View Content";
            this.contentPage.Size = new System.Drawing.Size(598, 275);
            this.contentPage.TabIndex = 15;
            this.contentPage.Visible = false;
            this.contentPage.HelpButtonClick += new System.EventHandler(this.HelpButton_Clicked);
            // 
            // ValidateBtn
            // 
            this.ValidateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ValidateBtn.Font = new System.Drawing.Font("Arial", 8.25F);
            this.ValidateBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ValidateBtn.Location = new System.Drawing.Point(272, 216);
            this.ValidateBtn.Name = "ValidateBtn";
            this.ValidateBtn.Size = new System.Drawing.Size(158, 25);
            this.ValidateBtn.TabIndex = 3;
            // LocalizeText replaces this caption with the VIEW_WIZ_VALIDATE_SQL string. The button
            // is handed to the editor through SQLValidateButton in BindWidget.
            this.ValidateBtn.Text = "Validate btn";
            // 
            // sqlStEditor
            // 
            this.sqlStEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            // Anchored on all four sides, so the editor grows with the page. At design size it
            // spans y 16 to 200, leaving 16 pixels above the buttons at y 216.
            this.sqlStEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlStEditor.DontDisplaySQLError = false;
            this.sqlStEditor.Font = new System.Drawing.Font("Arial", 8.25F);
            this.sqlStEditor.Location = new System.Drawing.Point(0, 16);
            this.sqlStEditor.Name = "sqlStEditor";
            this.sqlStEditor.ReadOnly = false;
            this.sqlStEditor.Size = new System.Drawing.Size(598, 184);
            // Left null here; BindWidget attaches ValidateBtn after the editor has been
            // initialized with the data connection.
            this.sqlStEditor.SQLValidateButton = null;
            this.sqlStEditor.TabIndex = 2;
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.clearButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.clearButton.Location = new System.Drawing.Point(440, 216);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(158, 25);
            this.clearButton.TabIndex = 4;
            this.clearButton.Text = "Clear";
            this.clearButton.Click += new System.EventHandler(this.clearSQLStContents);
            // 
            // SQLStLabel
            // 
            this.SQLStLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SQLStLabel.AutoSize = true;
            this.SQLStLabel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.SQLStLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SQLStLabel.Location = new System.Drawing.Point(0, 0);
            this.SQLStLabel.Name = "SQLStLabel";
            this.SQLStLabel.Size = new System.Drawing.Size(80, 16);
            this.SQLStLabel.TabIndex = 1;
            this.SQLStLabel.Text = "SQL statement";
            this.SQLStLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scriptOptionsPage
            // 
            this.scriptOptionsPage.Controls.Add(this.wizScriptOptionsPage);
            this.scriptOptionsPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
            this.scriptOptionsPage.Location = new System.Drawing.Point(17, 82);
            this.scriptOptionsPage.Name = "scriptOptionsPage";
            this.scriptOptionsPage.PageCaption = "Script Options";
            this.scriptOptionsPage.PageDescription = "Specify files that contain script fragments that you want to insert in the generat" +
                "ed view script";
            this.scriptOptionsPage.Size = new System.Drawing.Size(598, 275);
            this.scriptOptionsPage.TabIndex = 17;
            this.scriptOptionsPage.Visible = false;
            this.scriptOptionsPage.HelpButtonClick += new System.EventHandler(this.HelpButton_Clicked);
            // 
            // wizScriptOptionsPage
            // 
            this.wizScriptOptionsPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Both the drop and grant check boxes stay visible, and doPopulatePage later sets both
            // to checked.
            this.wizScriptOptionsPage.HideGenDropStmntCheckBox = false;
            this.wizScriptOptionsPage.HideGrantPermStmntCheckBox = false;
            this.wizScriptOptionsPage.Location = new System.Drawing.Point(0, 0);
            this.wizScriptOptionsPage.MasterModelDOM = null;
            this.wizScriptOptionsPage.ModelDOMXpath = null;
            this.wizScriptOptionsPage.Name = "wizScriptOptionsPage";
            this.wizScriptOptionsPage.Size = new System.Drawing.Size(598, 240);
            this.wizScriptOptionsPage.TabIndex = 0;
            this.wizScriptOptionsPage.UIManager = null;
            this.wizScriptOptionsPage.Value = null;
            // 
            // projectSelectionPage
            // 
            this.projectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget);
            this.projectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
            this.projectSelectionPage.Location = new System.Drawing.Point(17, 82);
            this.projectSelectionPage.Name = "projectSelectionPage";
            this.projectSelectionPage.PageCaption = "Project Selection Page";
            this.projectSelectionPage.Size = new System.Drawing.Size(598, 275);
            this.projectSelectionPage.TabIndex = 19;
            this.projectSelectionPage.Visible = false;
            this.projectSelectionPage.HelpButtonClick += new System.EventHandler(this.HelpButton_Clicked);
            // 
            // ibmvsdB2SelectProjWidget
            // 
            this.ibmvsdB2SelectProjWidget.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
            this.ibmvsdB2SelectProjWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ibmvsdB2SelectProjWidget.CheckBoxChecked = true;
            this.ibmvsdB2SelectProjWidget.CheckBoxVisble = true;
            this.ibmvsdB2SelectProjWidget.DB2Project = null;
            this.ibmvsdB2SelectProjWidget.Location = new System.Drawing.Point(0, -12);
            this.ibmvsdB2SelectProjWidget.MasterModelDOM = null;
            this.ibmvsdB2SelectProjWidget.ModelDOMXpath = null;
            this.ibmvsdB2SelectProjWidget.Name = "ibmvsdB2SelectProjWidget";
            this.ibmvsdB2SelectProjWidget.Size = new System.Drawing.Size(598, 240);
            this.ibmvsdB2SelectProjWidget.TabIndex = 0;
            this.ibmvsdB2SelectProjWidget.UIManager = null;
            // Preset to the DB2 member of the UserSelection enumeration, with its check box shown
            // and already checked.
            this.ibmvsdB2SelectProjWidget.UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.DB2;
            this.ibmvsdB2SelectProjWidget.Value = null;
            // 
            // summaryPage
            // 
            this.summaryPage.Controls.Add(this.summaryPageWidget);
            this.summaryPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
            this.summaryPage.Location = new System.Drawing.Point(17, 82);
            this.summaryPage.Name = "summaryPage";
            this.summaryPage.PageCaption = "Summary";
            this.summaryPage.PageDescription = "The view setting that you have specified are summarized here.  When you click Finish the wizard will create the view script. To change a selection, click Back to return to previous pages of the Wizard";
            this.summaryPage.PageTitleBarText = "Summary";
            this.summaryPage.Size = new System.Drawing.Size(598, 275);
            this.summaryPage.TabIndex = 18;
            this.summaryPage.Visible = false;
            this.summaryPage.HelpButtonClick += new System.EventHandler(this.HelpButton_Clicked);
            // 
            // summaryPageWidget
            // 
            this.summaryPageWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.summaryPageWidget.InDesignerMode = false;
            this.summaryPageWidget.Location = new System.Drawing.Point(0, 0);
            this.summaryPageWidget.MasterModelDOM = null;
            this.summaryPageWidget.ModelDOMXpath = null;
            this.summaryPageWidget.Name = "summaryPageWidget";
            this.summaryPageWidget.Size = new System.Drawing.Size(606, 264);
            this.summaryPageWidget.TabIndex = 0;
            this.summaryPageWidget.TitleForShowGeneratedCodeDlg = "...";
            this.summaryPageWidget.UIManager = null;
            this.summaryPageWidget.Value = null;
            // 
            // CreateViewWizardWidget
            // 
            this.Controls.Add(this.mainPage);
            this.Name = "IBMVSWizViewWidget";
            this.Size = new System.Drawing.Size(632, 416);
            // Layout resumes in the same order it was suspended. Each call passes false, so no
            // immediate layout pass is forced.
            this.mainPage.ResumeLayout(false);
            this.welcomePage.ResumeLayout(false);
            this.identificationPage.ResumeLayout(false);
            this.contentPage.ResumeLayout(false);
            this.scriptOptionsPage.ResumeLayout(false);
            this.projectSelectionPage.ResumeLayout(false);
            this.summaryPage.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Creates the six empty nodes this wizard keeps in the XML model. They are exactly the
        /// names ToXML writes and FromXML reads, so a new field needs a node here as well as
        /// matching code in both of those methods.
        /// </summary>
        protected override void AppendViewNodes(string templateObject)
        {
            CreateAndAppendNode("VIEW_SCHEMA", null);
            CreateAndAppendNode("VIEW_NAME", null);
            CreateAndAppendNode("VIEW_SQLST", null);
            CreateAndAppendNode("VIEW_COMMENT", null);
            CreateAndAppendNode("VIEW_CHECKOPTIONS", null);
            CreateAndAppendNode("PROJECTSELECTION_PAGE", null);
        }

        protected override void BindWidget(IBMVSWidgetManager idr, string usertype)
        {
            // ViewScriptGenerator is selected as the code generator before any page is filled.
            CodeGenerator = new ViewScriptGenerator();

            // The editor is initialized with the connection and given the validate button before
            // doPopulatePage runs. The default query that doPopulatePage places in
            // sqlStEditor.Text therefore goes into an editor already bound to the connection.
            sqlStEditor.Initialize(base.DataConnectionXML);
            sqlStEditor.SQLValidateButton = ValidateBtn;

            doPopulatePage();
        }


        /// <summary>
        /// Fills the identification and content pages with defaults: the schema list from the data
        /// connection, a numbered default view name and the platform's default query. It also adds
        /// the three check options, selects the first, and checks both script statement boxes.
        /// </summary>
        private void doPopulatePage()
        {
            dB2SchemaConnComboBox.PopulateTheSchemaComboBox(DataConnectionXML);
            string viewDefaultSQLStStr = null;

            // The default name comes from a resource string. A null or blank string leaves the
            // name box empty; otherwise the trimmed text is normalized and the static counter
            // appended. For example, with a resource of "MyView" and validationValue 1, the box
            // gets normalizeName("MyView") followed by "1". After one successful finish in the
            // same session, the next wizard gets "2".
            validViewDefaultName = CNLS.loadString("VIEW_WIZ_VIEWDEFAULTNAME");

            if (validViewDefaultName != null)
            {
                if (validViewDefaultName.Trim() != "")
                {
                    viewNameTextBox.Text =
                    NameUtilities.normalizeName(validViewDefaultName.Trim()) + validationValue;
                }
            }

            // The platform is resolved from the DATACONNECTION node and turned into an enum value.
            // getSqlStatus is then asked for the "DefaultViewScript" text for that platform and
            // fills viewDefaultSQLStStr through ref. The editor text is replaced only when it
            // returns true.
            string platformName = DbPlatformResolver.getCurrentPlatform(base.GetXmlNodeRelative("DATACONNECTION"));
            DbPlatformName dbPlatformName = DbPlatformResolver.convertPlatFormStringToEnum(platformName);
            bool sqlStatus = FormStyler.getSqlStatus(dbPlatformName, "DefaultViewScript", ref viewDefaultSQLStStr);
            if (sqlStatus)
                sqlStEditor.Text = viewDefaultSQLStStr;

			// The items are added in the order none, cascaded, local. Setting Text to the none
			// string afterwards selects that item as the default, because a DropDownList combo box
			// selects the entry whose text matches.
			checkOptionscomboBox.Items.AddRange(new Object[3] { 
				CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_NONE"), 
				CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_CASCADED"),
				CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_LOCAL")});

			checkOptionscomboBox.Text = CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_NONE");
			wizScriptOptionsPage.GenDropStmnt.Checked = true;
			wizScriptOptionsPage.GrantPermStmnt.Checked = true;

			// Binds this control to the help keyword given as the string argument.
			ControlHelpBinder.BindHelp(this, @"vs.ibmdb.view");
        }

        /// <summary>
        /// Loads the localized texts of the wizard and its pages.
        /// </summary>
        public override void LocalizeText()
        {
            // Arrows are added around the localized Next and Back texts, giving for example "Next
            // >" and "< Back" when the resources return those words.
            mainPage.NextButtonText = CNLS.loadString("VIEW_WIZ_NEXT") + " >";
            mainPage.BackButtonText = "< " + CNLS.loadString("VIEW_WIZ_BACK");
            mainPage.FinishButtonText = CNLS.loadString("VIEW_WIZ_FINISH");
            mainPage.CancelButtonText = CNLS.loadString("VIEW_WIZ_CANCEL");
            mainPage.HelpButtonText = CNLS.loadString("VIEW_WIZ_HELP");

            // Welcome page
            CNLS.loadStringControlText("VIEW_WIZ_WELCOME_TITLE", welcomePageTitleLabel);
            CNLS.loadStringControlText("VIEW_WIZ_WELCOME_DESC", welcomePageDescription);
            CNLS.loadStringControlText("VIEW_WIZ_WELCOME_FOOTER", welcomePageFooterLabel);
            welcomePageTitleLabel.AccessibleName = welcomePageTitleLabel.Text;
            welcomePageDescription.AccessibleName = welcomePageDescription.Text;
            welcomePageFooterLabel.AccessibleName = welcomePageFooterLabel.Text;
            // The accessible names are copied from the label texts, so these lines must follow the
            // loadStringControlText calls above. The page's accessible text is the three strings
            // joined directly, with no separator between them.
            string welcomeText = welcomePageTitleLabel.Text + welcomePageDescription.Text + welcomePageFooterLabel.Text;
            welcomePage.AccessibleName = welcomeText;
            welcomePage.AccessibleDescription = welcomeText;

            // Identification page
            LocalizePage(identificationPage, "VIEW_WIZ_IDENTIFICATION_CAPTION", "VIEW_WIZ_IDENTIFICATION_DESC");
            CNLS.loadStringControlText("VIEW_WIZ_IDENTIFICATION_SCHEMA", schemaLabel);
            CNLS.loadStringControlText("VIEW_WIZ_IDENTIFICATION_VIEWNAME", viewNameLabel);
            CNLS.loadStringControlText("VIEW_WIZ_IDENTIFICATION_COMMENT", commentLabel);
            CNLS.loadStringControlText("VIEW_WIZ_CHECKOPTION_LABEL", checkOptionsLabel);
            // The input controls take their accessible names from the already localized label
            // texts, so the label loads above must come first. The schema combo box exposes its
            // inner SchemaBoxComboBox for this purpose.
            dB2SchemaConnComboBox.SchemaBoxComboBox.AccessibleName = schemaLabel.Text;
            dB2SchemaConnComboBox.SchemaBoxComboBox.AccessibleDescription = schemaLabel.Text;
            viewNameTextBox.AccessibleName = viewNameLabel.Text;
            commentTextBox.AccessibleName = commentLabel.Text;
            checkOptionscomboBox.AccessibleName = checkOptionsLabel.Text;

            // Content page
            LocalizePage(contentPage, "VIEW_WIZ_CONTENT_CAPTION", "VIEW_WIZ_CONTENT_DESC");
            CNLS.loadStringControlText("VIEW_WIZ_CONTENT_SQLST", SQLStLabel);
            CNLS.loadStringControlText("VIEW_WIZ_CONTENT_CLEAR", clearButton);
            CNLS.loadStringControlText("VIEW_WIZ_VALIDATE_SQL", ValidateBtn);
            clearButton.AccessibleName = clearButton.Text;
            // The editor gets its accessibility text from the localized SQL statement label
            // through its own SetAccessiblity method.
            sqlStEditor.SetAccessiblity(SQLStLabel.Text);

            // Script options page
            LocalizePage(scriptOptionsPage, "VIEW_WIZ_SCRIPTOPTIONS_CAPTION", "VIEW_WIZ_SCRIPTOPTIONS_DESC");
            // The two check box captions of the script options widget are localized here through
            // its GenDropStmnt and GrantPermStmnt properties.
            CNLS.loadStringControlText("VIEW_WIZ_SCRIPTOPTIONS_DROPST", wizScriptOptionsPage.GenDropStmnt);
            CNLS.loadStringControlText("VIEW_WIZ_SCRIPTOPTIONS_GRANTST", wizScriptOptionsPage.GrantPermStmnt);

            // Project selection and summary pages
            LocalizePage(projectSelectionPage, "VIEW_WIZ_PROJECTSELECTION_CAPTION", "VIEW_WIZ_PROJECTSELECTION_DESC");
            LocalizePage(summaryPage, "VIEW_WIZ_SUMMARY_CAPTION", "VIEW_WIZ_SUMMARY_DESC");

            // Called last, after every string of this wizard has been loaded.
            ibmvsdB2SelectProjWidget.NLSize();
        }

        /// <summary>
        /// Loads the caption and description for one page. Their direct concatenation, without a
        /// separator, becomes both the accessible name and the accessible description. For example,
        /// a caption "Summary" and a description "Review." give "SummaryReview.".
        /// </summary>
        private static void LocalizePage(WizardPage page, string captionKey, string descriptionKey)
        {
            page.PageCaption = CNLS.loadString(captionKey);
            page.PageDescription = CNLS.loadString(descriptionKey);
            string accessibleText = page.PageCaption + page.PageDescription;
            page.AccessibleName = accessibleText;
            page.AccessibleDescription = accessibleText;
        }

        /// <summary>
        /// Adds four caption and value rows to the summary in a fixed order: schema, view name,
        /// comment and check option. The first three captions reuse the localized labels of the
        /// identification page. The check option row instead takes its caption from the
        /// VIEW_WIZ_SUMMARY_CHECKOPTION resource, not from checkOptionsLabel.
        /// </summary>
        public override void PopulateSummary(IBMVSWidgetCore listViewUI) 
        {
          
            summaryPageWidget.PopulateTheListView(this.schemaLabel.Text, dB2SchemaConnComboBox.DB2SchemaName);
            summaryPageWidget.PopulateTheListView(this.viewNameLabel.Text, this.viewNameTextBox.Text);
            summaryPageWidget.PopulateTheListView(this.commentLabel.Text, this.commentTextBox.Text);
			summaryPageWidget.PopulateTheListView(CNLS.loadString("VIEW_WIZ_SUMMARY_CHECKOPTION"), checkOptionscomboBox.Text);
        }
        #region XML
        /// <summary>
        /// Writes nothing at all, not even the child widgets' parts, when no master model exists.
        /// Otherwise the script options, summary and project selection widgets write their parts
        /// first, followed by this wizard's own nodes.
        /// </summary>
        public override void ToXML()
		{
			if (this.MasterModelDOM == null) return;

            wizScriptOptionsPage.ToXML();

			summaryPageWidget.ToXML();

            ibmvsdB2SelectProjWidget.ToXML();

            // The flag is stored as the opposite of auto-load: IsAutoLoad false writes "YES", and
            // true writes "NO".
            if (IsAutoLoad() == false)
            {
                SetXmlNodeValueRelative("PROJECTSELECTION_PAGE", "YES");
            }
            else
            {
                SetXmlNodeValueRelative("PROJECTSELECTION_PAGE","NO");
            }
            
            // Schema and name pass through replaceNothingByEmpty, which pairs with
            // replaceEmptyByNothing in FromXML. The comment, query and check option text are
            // written unchanged.
            SetXmlNodeValueRelative("VIEW_SCHEMA", NameUtilities.replaceNothingByEmpty(dB2SchemaConnComboBox.DB2SchemaName));
            SetXmlNodeValueRelative("VIEW_NAME", NameUtilities.replaceNothingByEmpty(viewNameTextBox.Text));
            SetXmlNodeValueRelative("VIEW_COMMENT", commentTextBox.Text);
            SetXmlNodeValueRelative("VIEW_SQLST", sqlStEditor.Text);
            SetXmlNodeValueRelative("VIEW_CHECKOPTIONS", this.checkOptionscomboBox.Text);
		}

		/// <summary>
		/// Reverses ToXML. The script options and project selection widgets read their parts first;
		/// the schema, project selection flag, name, comment, query and check option are then
		/// restored from the nodes created by AppendViewNodes.
		/// </summary>
		public override void FromXML()
		{
			wizScriptOptionsPage.FromXML();

            ibmvsdB2SelectProjWidget.FromXML();

			dB2SchemaConnComboBox.DB2SchemaName = NameUtilities.replaceEmptyByNothing(GetXmlNodeValueRelative("VIEW_SCHEMA"));

            // A missing node is skipped. The comparison uppercases the value, so "yes" and "YES"
            // both turn auto-load off. "NO", or any other text, leaves the current auto-load
            // setting as it is.
            if (GetXmlNodeValueRelative("PROJECTSELECTION_PAGE") != null)
            {
                if (GetXmlNodeValueRelative("PROJECTSELECTION_PAGE").ToUpper() == "YES")
                {
                    SetAutoLoad(false);
                }
            }
            
			viewNameTextBox.Text = NameUtilities.replaceEmptyByNothing(GetXmlNodeValueRelative("VIEW_NAME"));
            commentTextBox.Text = GetXmlNodeValueRelative("VIEW_COMMENT");
            sqlStEditor.Text = GetXmlNodeValueRelative("VIEW_SQLST");
            // The check option is restored by matching the saved display text, the same string
            // ToXML stored from checkOptionscomboBox.Text.
            checkOptionscomboBox.Text = GetXmlNodeValueRelative("VIEW_CHECKOPTIONS");
        }
        #endregion

        /// <summary>
        /// Only a non-blank name is normalized. A blank or whitespace-only entry is left untouched,
        /// so checkValidViewName can still report it at finish.
        /// </summary>
        private void viewNameTextBox_LostFocus(object sender, EventArgs e)
        {
            if (viewNameTextBox.Text != null)
            {
                if (viewNameTextBox.Text.Trim() != "")
                    viewNameTextBox.Text = NameUtilities.normalizeName(viewNameTextBox.Text);
            }
        }
        
        /// <summary>
        /// Empties the query editor and moves focus back into it, leaving every other field
        /// unchanged.
        /// </summary>
        private void clearSQLStContents(
			object sender,
			System.EventArgs e)
		{
            sqlStEditor.Text = "";
            sqlStEditor.Focus();
		}
        
        /// <summary>
        /// The base class's exit check is answered by the private isOkToExit. It validates the
        /// input and, on failure, moves the wizard to the page that needs fixing.
        /// </summary>
        public override bool IsOkToExit() { return isOkToExit(); }

        /// <summary>
        /// Validates the wizard input before the wizard is finished.
        /// </summary>
        private bool isOkToExit()
        {
            // Both checks are called before either result is tested, so when both fields are blank
            // the message lists both. The name check sets finalErrorMessage to "*" plus the name
            // label plus CRLF, and the query check appends "*" plus the SQL label. The name check
            // must stay first, because it assigns the message rather than appending to it.
            bool viewNameStatus = checkValidViewName();
            bool sqlStatStatus = checkValidSQLStat();
            string ErrorMessage = null;

            if (viewNameStatus && sqlStatStatus)
            {
                // With name and query filled, the script fragment files are checked last. If that
                // check fails, no message box is shown here; the wizard moves to the script
                // options page and Flags becomes 3.
                if (wizScriptOptionsPage.ValidateTheFileExistance())
                {
                    // A successful check advances the static counter, so the next wizard opened in
                    // the same session proposes a default view name with the next number.
                    validationValue++;
                    return true;
                }
                mainPage.SelectedPage = scriptOptionsPage;
                Flags = 3;
                return false;
            }

            // Shows the collected lines under a localized header. For example, when both fields
            // are blank, the header is followed by "*View name" and "*SQL statement" on separate
            // lines, with ampersands passed through GUtilities.replaceAmpersand.
            ErrorMessage = CNLS.loadString("FINAL_ERRORMESSAGE_TEXT") + "\r\n" + finalErrorMessage;
            MessageBox.Show(ErrorMessage, CNLS.loadString("FINAL_ERRORMESSAGE_CAPTION"));

            // The wizard goes to the earliest failing page. A valid name means only the query
            // failed, so the content page is shown with Flags 2. Otherwise the identification page
            // is shown, the name box is focused and Flags becomes 1, even if the query also
            // failed.
            if (viewNameStatus)
            {
                mainPage.SelectedPage = contentPage;
                Flags = 2;
            }
            else
            {
                mainPage.SelectedPage = identificationPage;
                viewNameTextBox.Focus();
                Flags = 1;
            }

            // Reset after the message is shown. When the name passes, checkValidSQLStat appends to
            // whatever text remains, so without this reset an earlier name error would reappear in
            // the next message.
            finalErrorMessage = "";

            return false;

        }

        /// <summary>
        /// A null, empty or whitespace-only name fails. The message is assigned rather than
        /// appended, and it ends with CRLF so the query line can follow on its own line.
        /// </summary>
        private bool checkValidViewName()
        {
            if (viewNameTextBox.Text != null)
            {
                if (viewNameTextBox.Text.Trim() != "")
                {
                    return true;
                }
            }
            finalErrorMessage = "*" + GUtilities.replaceAmpersand(viewNameLabel.Text) + "\r\n";
            return false;
        }


        /// <summary>
        /// Fails on null, empty or whitespace-only query text. It appends its line without a
        /// trailing line break, as the last entry of the message.
        /// </summary>
        private bool checkValidSQLStat()
        {
            if (sqlStEditor.Text != null)
            {
                if (sqlStEditor.Text.Trim() != "")
                {
                    return true;
                }
            }
            finalErrorMessage = finalErrorMessage + "*" + GUtilities.replaceAmpersand(SQLStLabel.Text);
            return false;
        }
  
		/// <summary>
		/// Reports the generated script with a localized type label and the current view name text
		/// as its name. The script itself comes from GetCode.
		/// </summary>
		protected override string GetGeneratedCode(out string type, out string name)
		{
			type = CNLS.loadString("GENERATED_CODE");
			name = viewNameTextBox.Text;
			return GetCode();
		}


        #region Help Button Helper methods
        /// <summary>
        /// Opens help with the namespace and keyword that helpProvider holds for this control,
        /// which is the same target for every page.
        /// </summary>
        private void HelpButton_Clicked(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, this.helpProvider.HelpNamespace,
                                this.helpProvider.GetHelpKeyword(this));
        }
        #endregion


	}
}
