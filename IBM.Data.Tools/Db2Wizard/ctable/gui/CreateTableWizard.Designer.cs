namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
    using System;

    public partial class CreateTableWizard : ConnectionWizardPage
    {
		#region Designer Generated Code
        private void InitializeComponent()
        {
        	System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CreateTableWizard));
        	this.wizard = new global::ActiproSoftware.Wizard.Wizard();
        	this.WelcomePage = new global::ActiproSoftware.Wizard.WizardWelcomePage();
        	this.introLabel = new System.Windows.Forms.Label();
        	this.descriptionLabel = new System.Windows.Forms.Label();
        	this.pageTitleLabel = new System.Windows.Forms.Label();
        	this.PrimaryKeyPage = new global::ActiproSoftware.Wizard.WizardPage();
        	this.SchemaComboBox = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
        	this.TableNameTextBox = new System.Windows.Forms.TextBox();
        	this.CommentTextBox = new System.Windows.Forms.TextBox();
        	this.TableNameLabel = new System.Windows.Forms.Label();
        	this.SchemaBox = new System.Windows.Forms.ComboBox();
        	this.ColumnsLabel = new System.Windows.Forms.Label();
        	this.DataTypeLabel = new System.Windows.Forms.Label();
        	this.KeysLabel = new System.Windows.Forms.Label();
        	this.ColumnsPage = new global::ActiproSoftware.Wizard.WizardPage();
        	this.RefreshButton = new System.Windows.Forms.Button();
        	this.ColumnsGroupBox = new System.Windows.Forms.GroupBox();
        	this.AddColumnButton = new System.Windows.Forms.Button();
        	this.ColumnNameTextBox = new System.Windows.Forms.TextBox();
        	this.ColumnNameLabel = new System.Windows.Forms.Label();
        	this.NullableCheckBox = new System.Windows.Forms.CheckBox();
        	this.DefaultValueTextBox = new System.Windows.Forms.TextBox();
        	this.DefaultValueLabel = new System.Windows.Forms.Label();
        	this.DataTypeWidget = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
        	this.ColumnListBox = new global::IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
        	this.ForeignKeyPage = new global::ActiproSoftware.Wizard.WizardPage();
        	this.ProjectListBox = new global::System.Windows.Forms.ListBox();
        	this.SingleKeyRadioButton = new System.Windows.Forms.RadioButton();
        	this.CompositeKeyRadioButton = new System.Windows.Forms.RadioButton();
        	this.KeyColumnLabel = new System.Windows.Forms.Label();
        	this.AddButton = new System.Windows.Forms.Button();
        	this.AddAllButton = new System.Windows.Forms.Button();
        	this.SelectedKeysListBox = new global::System.Windows.Forms.ListBox();
        	this.KeyColumnsCaptionLabel = new System.Windows.Forms.Label();
        	this.LengthTextBox = new System.Windows.Forms.TextBox();
        	this.EditColumnButton = new System.Windows.Forms.Button();
        	this.DeleteColumnButton = new System.Windows.Forms.Button();
        	this.SizeLabel = new System.Windows.Forms.Label();
        	this.ConstraintPage = new global::ActiproSoftware.Wizard.WizardPage();
        	this.TableListBox = new global::System.Windows.Forms.ListBox();
        	this.SummaryLabel = new System.Windows.Forms.Label();
        	this.ReferenceComboBox = new System.Windows.Forms.ComboBox();
        	this.ReferenceLabel = new System.Windows.Forms.Label();
        	this.ReferenceDescriptionLabel = new System.Windows.Forms.Label();
        	this.AddKeyColumnButton = new System.Windows.Forms.Button();
        	this.RemoveKeyColumnButton = new System.Windows.Forms.Button();
        	this.ApplyButton = new System.Windows.Forms.Button();
        	this.CancelButton = new System.Windows.Forms.Button();
        	this.ReferencedColumnsListBox = new global::System.Windows.Forms.ListBox();
        	this.AddKeyButton = new System.Windows.Forms.Button();
        	this.ClearAllButton = new System.Windows.Forms.Button();
        	this.IndexPage = new global::ActiproSoftware.Wizard.WizardPage();
        	this.ForeignKeyWidget = new global::IBM.Data.Tools.Widgets.IBMVSDb2ForeignKeyWidget();
        	this.SummaryPage = new global::ActiproSoftware.Wizard.WizardPage();
        	this.ScriptOptionsWidget = new global::IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget();
        	this.PreviewButton = new System.Windows.Forms.Button();
        	this.ProjectPage = new global::ActiproSoftware.Wizard.WizardPage();
        	this.DB2ProjectWidget = new IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget();
        	this.ScriptOptionsPage = new ActiproSoftware.Wizard.WizardPage();
        	this.SummaryWidget = new global::IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget();
        	this.wizard.SuspendLayout();
        	this.WelcomePage.SuspendLayout();
        	this.PrimaryKeyPage.SuspendLayout();
        	this.ColumnsPage.SuspendLayout();
        	this.ColumnsGroupBox.SuspendLayout();
        	this.ForeignKeyPage.SuspendLayout();
        	this.ConstraintPage.SuspendLayout();
        	this.IndexPage.SuspendLayout();
        	this.SummaryPage.SuspendLayout();
        	this.ProjectPage.SuspendLayout();
        	this.ScriptOptionsPage.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// wizard
        	// 
        	this.wizard.AccessibleDescription = ((string)(resources.GetObject("wizard1.AccessibleDescription")));
        	this.wizard.AccessibleName = ((string)(resources.GetObject("wizard1.AccessibleName")));
        	this.wizard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wizard1.Anchor")));
        	this.wizard.AutoScroll = ((bool)(resources.GetObject("wizard1.AutoScroll")));
        	this.wizard.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("wizard1.AutoScrollMargin")));
        	this.wizard.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("wizard1.AutoScrollMinSize")));
        	this.wizard.BackButtonBackColor = System.Drawing.SystemColors.Control;
        	this.wizard.BackButtonText = ((string)(resources.GetObject("wizard1.BackButtonText")));
        	this.wizard.BackButtonWidth = ((int)(resources.GetObject("wizard1.BackButtonWidth")));
        	this.wizard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wizard1.BackgroundImage")));
        	this.wizard.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
        	this.wizard.CancelButtonBackColor = System.Drawing.SystemColors.Control;
        	this.wizard.CancelButtonText = ((string)(resources.GetObject("wizard1.CancelButtonText")));
        	this.wizard.CancelButtonWidth = ((int)(resources.GetObject("wizard1.CancelButtonWidth")));
        	this.wizard.Controls.Add(this.WelcomePage);
        	this.wizard.Controls.Add(this.PrimaryKeyPage);
        	this.wizard.Controls.Add(this.ColumnsPage);
        	this.wizard.Controls.Add(this.ForeignKeyPage);
        	this.wizard.Controls.Add(this.ConstraintPage);
        	this.wizard.Controls.Add(this.IndexPage);
        	this.wizard.Controls.Add(this.SummaryPage);
        	this.wizard.Controls.Add(this.ProjectPage);
        	this.wizard.Controls.Add(this.ScriptOptionsPage);
        	this.wizard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wizard1.Dock")));
        	this.wizard.Enabled = ((bool)(resources.GetObject("wizard1.Enabled")));
        	this.wizard.FinishButtonBackColor = System.Drawing.SystemColors.Control;
        	this.wizard.FinishButtonDistinct = true;
        	this.wizard.FinishButtonText = ((string)(resources.GetObject("wizard1.FinishButtonText")));
        	this.wizard.FinishButtonWidth = ((int)(resources.GetObject("wizard1.FinishButtonWidth")));
        	this.wizard.Font = ((System.Drawing.Font)(resources.GetObject("wizard1.Font")));
        	this.wizard.FormAcceptButton = global::ActiproSoftware.Wizard.WizardAcceptButtonDefault.AcceptsCancel;
        	this.wizard.HeaderImage = ((global::System.Drawing.Image)(resources.GetObject("wizard1.HeaderImage")));
        	this.wizard.HelpButtonBackColor = System.Drawing.SystemColors.Control;
        	this.wizard.HelpButtonText = ((string)(resources.GetObject("wizard1.HelpButtonText")));
        	this.wizard.HelpButtonWidth = ((int)(resources.GetObject("wizard1.HelpButtonWidth")));
        	this.wizard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wizard1.ImeMode")));
        	this.wizard.Location = ((System.Drawing.Point)(resources.GetObject("wizard1.Location")));
        	this.wizard.Name = "wizard1";
        	this.wizard.NextButtonBackColor = System.Drawing.SystemColors.Control;
        	this.wizard.NextButtonText = ((string)(resources.GetObject("wizard1.NextButtonText")));
        	this.wizard.NextButtonWidth = ((int)(resources.GetObject("wizard1.NextButtonWidth")));
        	this.wizard.PageCaptionFont = ((global::System.Drawing.Font)(resources.GetObject("wizard1.PageCaptionFont")));
        	this.wizard.PageDescriptionFont = ((global::System.Drawing.Font)(resources.GetObject("wizard1.PageDescriptionFont")));
        	this.wizard.Pages.AddRange(new global::ActiproSoftware.Wizard.WizardPage[] {
        	        	this.WelcomePage,
        	        	this.PrimaryKeyPage,
        	        	this.ColumnsPage,
        	        	this.ForeignKeyPage,
        	        	this.ConstraintPage,
        	        	this.IndexPage,
        	        	this.SummaryPage,
        	        	this.ProjectPage,
        	        	this.ScriptOptionsPage});
        	this.wizard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wizard1.RightToLeft")));
        	this.wizard.Size = ((System.Drawing.Size)(resources.GetObject("wizard1.Size")));
        	this.wizard.TabIndex = ((int)(resources.GetObject("wizard1.TabIndex")));
        	this.wizard.Visible = ((bool)(resources.GetObject("wizard1.Visible")));
        	this.wizard.AfterPageSelect += new System.EventHandler(this.OnPageSelectionChanged);
        	this.wizard.BackButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageActivating);
        	this.wizard.BeforePageSelect += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageBackPressed);
        	this.wizard.CancelButtonClick += new System.EventHandler(this.OnColumnsChanged);
        	this.wizard.FinishButtonClick += new System.EventHandler(this.OnSampleEvent);
        	this.wizard.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageEntered);
        	// 
        	// WelcomePage
        	// 
        	this.WelcomePage.AccessibleDescription = ((string)(resources.GetObject("wizardWelcomePage1.AccessibleDescription")));
        	this.WelcomePage.AccessibleName = ((string)(resources.GetObject("wizardWelcomePage1.AccessibleName")));
        	this.WelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wizardWelcomePage1.Anchor")));
        	this.WelcomePage.AutoScroll = ((bool)(resources.GetObject("wizardWelcomePage1.AutoScroll")));
        	this.WelcomePage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("wizardWelcomePage1.AutoScrollMargin")));
        	this.WelcomePage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("wizardWelcomePage1.AutoScrollMinSize")));
        	this.WelcomePage.BackColor = System.Drawing.SystemColors.Window;
        	this.WelcomePage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("wizardWelcomePage1.BackgroundImage")));
        	this.WelcomePage.Controls.Add(this.introLabel);
        	this.WelcomePage.Controls.Add(this.descriptionLabel);
        	this.WelcomePage.Controls.Add(this.pageTitleLabel);
        	this.WelcomePage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wizardWelcomePage1.Dock")));
        	this.WelcomePage.Enabled = ((bool)(resources.GetObject("wizardWelcomePage1.Enabled")));
        	this.WelcomePage.Font = ((global::System.Drawing.Font)(resources.GetObject("wizardWelcomePage1.Font")));
        	this.WelcomePage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wizardWelcomePage1.ImeMode")));
        	this.WelcomePage.IsInteriorPage = false;
        	this.WelcomePage.Location = ((System.Drawing.Point)(resources.GetObject("wizardWelcomePage1.Location")));
        	this.WelcomePage.Name = "wizardWelcomePage1";
        	this.WelcomePage.PageCaption = ((string)(resources.GetObject("wizardWelcomePage1.PageCaption")));
        	this.WelcomePage.PageDescription = ((string)(resources.GetObject("wizardWelcomePage1.PageDescription")));
        	this.WelcomePage.PageTitleBarText = ((string)(resources.GetObject("wizardWelcomePage1.PageTitleBarText")));
        	this.WelcomePage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wizardWelcomePage1.RightToLeft")));
        	this.WelcomePage.Size = ((System.Drawing.Size)(resources.GetObject("wizardWelcomePage1.Size")));
        	this.WelcomePage.TabIndex = ((int)(resources.GetObject("wizardWelcomePage1.TabIndex")));
        	this.WelcomePage.Visible = ((bool)(resources.GetObject("wizardWelcomePage1.Visible")));
        	this.WelcomePage.WatermarkBackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("wizardWelcomePage1.WatermarkBackgroundImage")));
        	this.WelcomePage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageLeaving);
        	// 
        	// introLabel
        	// 
        	this.introLabel.AccessibleDescription = ((string)(resources.GetObject("WelcomePageClickNextToContinueLabel.AccessibleDescription")));
        	this.introLabel.AccessibleName = ((string)(resources.GetObject("WelcomePageClickNextToContinueLabel.AccessibleName")));
        	this.introLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WelcomePageClickNextToContinueLabel.Anchor")));
        	this.introLabel.AutoSize = ((bool)(resources.GetObject("WelcomePageClickNextToContinueLabel.AutoSize")));
        	this.introLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WelcomePageClickNextToContinueLabel.Dock")));
        	this.introLabel.Enabled = ((bool)(resources.GetObject("WelcomePageClickNextToContinueLabel.Enabled")));
        	this.introLabel.Font = ((System.Drawing.Font)(resources.GetObject("WelcomePageClickNextToContinueLabel.Font")));
        	this.introLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("WelcomePageClickNextToContinueLabel.Image")));
        	this.introLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageClickNextToContinueLabel.ImageAlign")));
        	this.introLabel.ImageIndex = ((int)(resources.GetObject("WelcomePageClickNextToContinueLabel.ImageIndex")));
        	this.introLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WelcomePageClickNextToContinueLabel.ImeMode")));
        	this.introLabel.Location = ((System.Drawing.Point)(resources.GetObject("WelcomePageClickNextToContinueLabel.Location")));
        	this.introLabel.Name = "WelcomePageClickNextToContinueLabel";
        	this.introLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WelcomePageClickNextToContinueLabel.RightToLeft")));
        	this.introLabel.Size = ((System.Drawing.Size)(resources.GetObject("WelcomePageClickNextToContinueLabel.Size")));
        	this.introLabel.TabIndex = ((int)(resources.GetObject("WelcomePageClickNextToContinueLabel.TabIndex")));
        	this.introLabel.Text = ((string)(resources.GetObject("WelcomePageClickNextToContinueLabel.Text")));
        	this.introLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageClickNextToContinueLabel.TextAlign")));
        	this.introLabel.Visible = ((bool)(resources.GetObject("WelcomePageClickNextToContinueLabel.Visible")));
        	// 
        	// descriptionLabel
        	// 
        	this.descriptionLabel.AccessibleDescription = ((string)(resources.GetObject("WelcomePageDescriptionLabel.AccessibleDescription")));
        	this.descriptionLabel.AccessibleName = ((string)(resources.GetObject("WelcomePageDescriptionLabel.AccessibleName")));
        	this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WelcomePageDescriptionLabel.Anchor")));
        	this.descriptionLabel.AutoSize = ((bool)(resources.GetObject("WelcomePageDescriptionLabel.AutoSize")));
        	this.descriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WelcomePageDescriptionLabel.Dock")));
        	this.descriptionLabel.Enabled = ((bool)(resources.GetObject("WelcomePageDescriptionLabel.Enabled")));
        	this.descriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("WelcomePageDescriptionLabel.Font")));
        	this.descriptionLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("WelcomePageDescriptionLabel.Image")));
        	this.descriptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageDescriptionLabel.ImageAlign")));
        	this.descriptionLabel.ImageIndex = ((int)(resources.GetObject("WelcomePageDescriptionLabel.ImageIndex")));
        	this.descriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WelcomePageDescriptionLabel.ImeMode")));
        	this.descriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("WelcomePageDescriptionLabel.Location")));
        	this.descriptionLabel.Name = "WelcomePageDescriptionLabel";
        	this.descriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WelcomePageDescriptionLabel.RightToLeft")));
        	this.descriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("WelcomePageDescriptionLabel.Size")));
        	this.descriptionLabel.TabIndex = ((int)(resources.GetObject("WelcomePageDescriptionLabel.TabIndex")));
        	this.descriptionLabel.Text = ((string)(resources.GetObject("WelcomePageDescriptionLabel.Text")));
        	this.descriptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageDescriptionLabel.TextAlign")));
        	this.descriptionLabel.Visible = ((bool)(resources.GetObject("WelcomePageDescriptionLabel.Visible")));
        	// 
        	// pageTitleLabel
        	// 
        	this.pageTitleLabel.AccessibleDescription = ((string)(resources.GetObject("WelcomePageTitleDescLabel.AccessibleDescription")));
        	this.pageTitleLabel.AccessibleName = ((string)(resources.GetObject("WelcomePageTitleDescLabel.AccessibleName")));
        	this.pageTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WelcomePageTitleDescLabel.Anchor")));
        	this.pageTitleLabel.AutoSize = ((bool)(resources.GetObject("WelcomePageTitleDescLabel.AutoSize")));
        	this.pageTitleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WelcomePageTitleDescLabel.Dock")));
        	this.pageTitleLabel.Enabled = ((bool)(resources.GetObject("WelcomePageTitleDescLabel.Enabled")));
        	this.pageTitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("WelcomePageTitleDescLabel.Font")));
        	this.pageTitleLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("WelcomePageTitleDescLabel.Image")));
        	this.pageTitleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageTitleDescLabel.ImageAlign")));
        	this.pageTitleLabel.ImageIndex = ((int)(resources.GetObject("WelcomePageTitleDescLabel.ImageIndex")));
        	this.pageTitleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WelcomePageTitleDescLabel.ImeMode")));
        	this.pageTitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("WelcomePageTitleDescLabel.Location")));
        	this.pageTitleLabel.Name = "WelcomePageTitleDescLabel";
        	this.pageTitleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WelcomePageTitleDescLabel.RightToLeft")));
        	this.pageTitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("WelcomePageTitleDescLabel.Size")));
        	this.pageTitleLabel.TabIndex = ((int)(resources.GetObject("WelcomePageTitleDescLabel.TabIndex")));
        	this.pageTitleLabel.Text = ((string)(resources.GetObject("WelcomePageTitleDescLabel.Text")));
        	this.pageTitleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageTitleDescLabel.TextAlign")));
        	this.pageTitleLabel.Visible = ((bool)(resources.GetObject("WelcomePageTitleDescLabel.Visible")));
        	// 
        	// PrimaryKeyPage
        	// 
        	this.PrimaryKeyPage.AccessibleDescription = ((string)(resources.GetObject("identificationPage.AccessibleDescription")));
        	this.PrimaryKeyPage.AccessibleName = ((string)(resources.GetObject("identificationPage.AccessibleName")));
        	this.PrimaryKeyPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("identificationPage.Anchor")));
        	this.PrimaryKeyPage.AutoScroll = ((bool)(resources.GetObject("identificationPage.AutoScroll")));
        	this.PrimaryKeyPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("identificationPage.AutoScrollMargin")));
        	this.PrimaryKeyPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("identificationPage.AutoScrollMinSize")));
        	this.PrimaryKeyPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("identificationPage.BackgroundImage")));
        	this.PrimaryKeyPage.Controls.Add(this.SchemaComboBox);
        	this.PrimaryKeyPage.Controls.Add(this.TableNameTextBox);
        	this.PrimaryKeyPage.Controls.Add(this.CommentTextBox);
        	this.PrimaryKeyPage.Controls.Add(this.TableNameLabel);
        	this.PrimaryKeyPage.Controls.Add(this.SchemaBox);
        	this.PrimaryKeyPage.Controls.Add(this.ColumnsLabel);
        	this.PrimaryKeyPage.Controls.Add(this.DataTypeLabel);
        	this.PrimaryKeyPage.Controls.Add(this.KeysLabel);
        	this.PrimaryKeyPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("identificationPage.Dock")));
        	this.PrimaryKeyPage.Enabled = ((bool)(resources.GetObject("identificationPage.Enabled")));
        	this.PrimaryKeyPage.Font = ((System.Drawing.Font)(resources.GetObject("identificationPage.Font")));
        	this.PrimaryKeyPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("identificationPage.ImeMode")));
        	this.PrimaryKeyPage.Location = ((System.Drawing.Point)(resources.GetObject("identificationPage.Location")));
        	this.PrimaryKeyPage.Name = "identificationPage";
        	this.PrimaryKeyPage.PageCaption = ((string)(resources.GetObject("identificationPage.PageCaption")));
        	this.PrimaryKeyPage.PageDescription = ((string)(resources.GetObject("identificationPage.PageDescription")));
        	this.PrimaryKeyPage.PageTitleBarText = ((string)(resources.GetObject("identificationPage.PageTitleBarText")));
        	this.PrimaryKeyPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("identificationPage.RightToLeft")));
        	this.PrimaryKeyPage.Size = ((System.Drawing.Size)(resources.GetObject("identificationPage.Size")));
        	this.PrimaryKeyPage.TabIndex = ((int)(resources.GetObject("identificationPage.TabIndex")));
        	this.PrimaryKeyPage.Visible = ((bool)(resources.GetObject("identificationPage.Visible")));
        	this.PrimaryKeyPage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageValidating);
        	// 
        	// SchemaComboBox
        	// 
        	this.SchemaComboBox.AccessibleDescription = ((string)(resources.GetObject("idSchemaNameComboBox.AccessibleDescription")));
        	this.SchemaComboBox.AccessibleName = ((string)(resources.GetObject("idSchemaNameComboBox.AccessibleName")));
        	this.SchemaComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("idSchemaNameComboBox.Anchor")));
        	this.SchemaComboBox.AutoScroll = ((bool)(resources.GetObject("idSchemaNameComboBox.AutoScroll")));
        	this.SchemaComboBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("idSchemaNameComboBox.AutoScrollMargin")));
        	this.SchemaComboBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("idSchemaNameComboBox.AutoScrollMinSize")));
        	this.SchemaComboBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("idSchemaNameComboBox.BackgroundImage")));
        	this.SchemaComboBox.CurrentConnXML = null;
        	this.SchemaComboBox.DB2SchemaName = "";
        	this.SchemaComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("idSchemaNameComboBox.Dock")));
        	this.SchemaComboBox.Enabled = ((bool)(resources.GetObject("idSchemaNameComboBox.Enabled")));
        	this.SchemaComboBox.Font = ((System.Drawing.Font)(resources.GetObject("idSchemaNameComboBox.Font")));
        	this.SchemaComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("idSchemaNameComboBox.ImeMode")));
        	this.SchemaComboBox.Location = ((System.Drawing.Point)(resources.GetObject("idSchemaNameComboBox.Location")));
        	this.SchemaComboBox.Name = "idSchemaNameComboBox";
        	this.SchemaComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("idSchemaNameComboBox.RightToLeft")));
        	this.SchemaComboBox.Size = ((System.Drawing.Size)(resources.GetObject("idSchemaNameComboBox.Size")));
        	this.SchemaComboBox.TabIndex = ((int)(resources.GetObject("idSchemaNameComboBox.TabIndex")));
        	this.SchemaComboBox.Visible = ((bool)(resources.GetObject("idSchemaNameComboBox.Visible")));
        	// 
        	// TableNameTextBox
        	// 
        	this.TableNameTextBox.AccessibleDescription = ((string)(resources.GetObject("idTableNameTextBox.AccessibleDescription")));
        	this.TableNameTextBox.AccessibleName = ((string)(resources.GetObject("idTableNameTextBox.AccessibleName")));
        	this.TableNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("idTableNameTextBox.Anchor")));
        	this.TableNameTextBox.AutoSize = ((bool)(resources.GetObject("idTableNameTextBox.AutoSize")));
        	this.TableNameTextBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("idTableNameTextBox.BackgroundImage")));
        	this.TableNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("idTableNameTextBox.Dock")));
        	this.TableNameTextBox.Enabled = ((bool)(resources.GetObject("idTableNameTextBox.Enabled")));
        	this.TableNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("idTableNameTextBox.Font")));
        	this.TableNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("idTableNameTextBox.ImeMode")));
        	this.TableNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("idTableNameTextBox.Location")));
        	this.TableNameTextBox.MaxLength = ((int)(resources.GetObject("idTableNameTextBox.MaxLength")));
        	this.TableNameTextBox.Multiline = ((bool)(resources.GetObject("idTableNameTextBox.Multiline")));
        	this.TableNameTextBox.Name = "idTableNameTextBox";
        	this.TableNameTextBox.PasswordChar = ((char)(resources.GetObject("idTableNameTextBox.PasswordChar")));
        	this.TableNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("idTableNameTextBox.RightToLeft")));
        	this.TableNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("idTableNameTextBox.ScrollBars")));
        	this.TableNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("idTableNameTextBox.Size")));
        	this.TableNameTextBox.TabIndex = ((int)(resources.GetObject("idTableNameTextBox.TabIndex")));
        	this.TableNameTextBox.Text = ((string)(resources.GetObject("idTableNameTextBox.Text")));
        	this.TableNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("idTableNameTextBox.TextAlign")));
        	this.TableNameTextBox.Visible = ((bool)(resources.GetObject("idTableNameTextBox.Visible")));
        	this.TableNameTextBox.WordWrap = ((bool)(resources.GetObject("idTableNameTextBox.WordWrap")));
        	this.TableNameTextBox.TextChanged += new System.EventHandler(this.OnTableNameChanged);
        	// 
        	// CommentTextBox
        	// 
        	this.CommentTextBox.AccessibleDescription = ((string)(resources.GetObject("idCommentTextBox.AccessibleDescription")));
        	this.CommentTextBox.AccessibleName = ((string)(resources.GetObject("idCommentTextBox.AccessibleName")));
        	this.CommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("idCommentTextBox.Anchor")));
        	this.CommentTextBox.AutoSize = ((bool)(resources.GetObject("idCommentTextBox.AutoSize")));
        	this.CommentTextBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("idCommentTextBox.BackgroundImage")));
        	this.CommentTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("idCommentTextBox.Dock")));
        	this.CommentTextBox.Enabled = ((bool)(resources.GetObject("idCommentTextBox.Enabled")));
        	this.CommentTextBox.Font = ((System.Drawing.Font)(resources.GetObject("idCommentTextBox.Font")));
        	this.CommentTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("idCommentTextBox.ImeMode")));
        	this.CommentTextBox.Location = ((System.Drawing.Point)(resources.GetObject("idCommentTextBox.Location")));
        	this.CommentTextBox.MaxLength = ((int)(resources.GetObject("idCommentTextBox.MaxLength")));
        	this.CommentTextBox.Multiline = ((bool)(resources.GetObject("idCommentTextBox.Multiline")));
        	this.CommentTextBox.Name = "idCommentTextBox";
        	this.CommentTextBox.PasswordChar = ((char)(resources.GetObject("idCommentTextBox.PasswordChar")));
        	this.CommentTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("idCommentTextBox.RightToLeft")));
        	this.CommentTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("idCommentTextBox.ScrollBars")));
        	this.CommentTextBox.Size = ((System.Drawing.Size)(resources.GetObject("idCommentTextBox.Size")));
        	this.CommentTextBox.TabIndex = ((int)(resources.GetObject("idCommentTextBox.TabIndex")));
        	this.CommentTextBox.Text = ((string)(resources.GetObject("idCommentTextBox.Text")));
        	this.CommentTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("idCommentTextBox.TextAlign")));
        	this.CommentTextBox.Visible = ((bool)(resources.GetObject("idCommentTextBox.Visible")));
        	this.CommentTextBox.WordWrap = ((bool)(resources.GetObject("idCommentTextBox.WordWrap")));
        	// 
        	// TableNameLabel
        	// 
        	this.TableNameLabel.AccessibleDescription = ((string)(resources.GetObject("idCommentLabel.AccessibleDescription")));
        	this.TableNameLabel.AccessibleName = ((string)(resources.GetObject("idCommentLabel.AccessibleName")));
        	this.TableNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("idCommentLabel.Anchor")));
        	this.TableNameLabel.AutoSize = ((bool)(resources.GetObject("idCommentLabel.AutoSize")));
        	this.TableNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("idCommentLabel.Dock")));
        	this.TableNameLabel.Enabled = ((bool)(resources.GetObject("idCommentLabel.Enabled")));
        	this.TableNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("idCommentLabel.Font")));
        	this.TableNameLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("idCommentLabel.Image")));
        	this.TableNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("idCommentLabel.ImageAlign")));
        	this.TableNameLabel.ImageIndex = ((int)(resources.GetObject("idCommentLabel.ImageIndex")));
        	this.TableNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("idCommentLabel.ImeMode")));
        	this.TableNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("idCommentLabel.Location")));
        	this.TableNameLabel.Name = "idCommentLabel";
        	this.TableNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("idCommentLabel.RightToLeft")));
        	this.TableNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("idCommentLabel.Size")));
        	this.TableNameLabel.TabIndex = ((int)(resources.GetObject("idCommentLabel.TabIndex")));
        	this.TableNameLabel.Text = ((string)(resources.GetObject("idCommentLabel.Text")));
        	this.TableNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("idCommentLabel.TextAlign")));
        	this.TableNameLabel.Visible = ((bool)(resources.GetObject("idCommentLabel.Visible")));
        	// 
        	// SchemaBox
        	// 
        	this.SchemaBox.AccessibleDescription = ((string)(resources.GetObject("tablespaceComboBox.AccessibleDescription")));
        	this.SchemaBox.AccessibleName = ((string)(resources.GetObject("tablespaceComboBox.AccessibleName")));
        	this.SchemaBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tablespaceComboBox.Anchor")));
        	this.SchemaBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("tablespaceComboBox.BackgroundImage")));
        	this.SchemaBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tablespaceComboBox.Dock")));
        	this.SchemaBox.Enabled = ((bool)(resources.GetObject("tablespaceComboBox.Enabled")));
        	this.SchemaBox.Font = ((System.Drawing.Font)(resources.GetObject("tablespaceComboBox.Font")));
        	this.SchemaBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tablespaceComboBox.ImeMode")));
        	this.SchemaBox.IntegralHeight = ((bool)(resources.GetObject("tablespaceComboBox.IntegralHeight")));
        	this.SchemaBox.ItemHeight = ((int)(resources.GetObject("tablespaceComboBox.ItemHeight")));
        	this.SchemaBox.Location = ((System.Drawing.Point)(resources.GetObject("tablespaceComboBox.Location")));
        	this.SchemaBox.MaxDropDownItems = ((int)(resources.GetObject("tablespaceComboBox.MaxDropDownItems")));
        	this.SchemaBox.MaxLength = ((int)(resources.GetObject("tablespaceComboBox.MaxLength")));
        	this.SchemaBox.Name = "tablespaceComboBox";
        	this.SchemaBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tablespaceComboBox.RightToLeft")));
        	this.SchemaBox.Size = ((System.Drawing.Size)(resources.GetObject("tablespaceComboBox.Size")));
        	this.SchemaBox.TabIndex = ((int)(resources.GetObject("tablespaceComboBox.TabIndex")));
        	this.SchemaBox.Text = ((string)(resources.GetObject("tablespaceComboBox.Text")));
        	this.SchemaBox.Visible = ((bool)(resources.GetObject("tablespaceComboBox.Visible")));
        	// 
        	// ColumnsLabel
        	// 
        	this.ColumnsLabel.AccessibleDescription = ((string)(resources.GetObject("tableSpaceLabel.AccessibleDescription")));
        	this.ColumnsLabel.AccessibleName = ((string)(resources.GetObject("tableSpaceLabel.AccessibleName")));
        	this.ColumnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tableSpaceLabel.Anchor")));
        	this.ColumnsLabel.AutoSize = ((bool)(resources.GetObject("tableSpaceLabel.AutoSize")));
        	this.ColumnsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tableSpaceLabel.Dock")));
        	this.ColumnsLabel.Enabled = ((bool)(resources.GetObject("tableSpaceLabel.Enabled")));
        	this.ColumnsLabel.Font = ((System.Drawing.Font)(resources.GetObject("tableSpaceLabel.Font")));
        	this.ColumnsLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("tableSpaceLabel.Image")));
        	this.ColumnsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tableSpaceLabel.ImageAlign")));
        	this.ColumnsLabel.ImageIndex = ((int)(resources.GetObject("tableSpaceLabel.ImageIndex")));
        	this.ColumnsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tableSpaceLabel.ImeMode")));
        	this.ColumnsLabel.Location = ((System.Drawing.Point)(resources.GetObject("tableSpaceLabel.Location")));
        	this.ColumnsLabel.Name = "tableSpaceLabel";
        	this.ColumnsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tableSpaceLabel.RightToLeft")));
        	this.ColumnsLabel.Size = ((System.Drawing.Size)(resources.GetObject("tableSpaceLabel.Size")));
        	this.ColumnsLabel.TabIndex = ((int)(resources.GetObject("tableSpaceLabel.TabIndex")));
        	this.ColumnsLabel.Text = ((string)(resources.GetObject("tableSpaceLabel.Text")));
        	this.ColumnsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tableSpaceLabel.TextAlign")));
        	this.ColumnsLabel.Visible = ((bool)(resources.GetObject("tableSpaceLabel.Visible")));
        	// 
        	// DataTypeLabel
        	// 
        	this.DataTypeLabel.AccessibleDescription = ((string)(resources.GetObject("idTableNameLabel.AccessibleDescription")));
        	this.DataTypeLabel.AccessibleName = ((string)(resources.GetObject("idTableNameLabel.AccessibleName")));
        	this.DataTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("idTableNameLabel.Anchor")));
        	this.DataTypeLabel.AutoSize = ((bool)(resources.GetObject("idTableNameLabel.AutoSize")));
        	this.DataTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("idTableNameLabel.Dock")));
        	this.DataTypeLabel.Enabled = ((bool)(resources.GetObject("idTableNameLabel.Enabled")));
        	this.DataTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("idTableNameLabel.Font")));
        	this.DataTypeLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("idTableNameLabel.Image")));
        	this.DataTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("idTableNameLabel.ImageAlign")));
        	this.DataTypeLabel.ImageIndex = ((int)(resources.GetObject("idTableNameLabel.ImageIndex")));
        	this.DataTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("idTableNameLabel.ImeMode")));
        	this.DataTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("idTableNameLabel.Location")));
        	this.DataTypeLabel.Name = "idTableNameLabel";
        	this.DataTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("idTableNameLabel.RightToLeft")));
        	this.DataTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("idTableNameLabel.Size")));
        	this.DataTypeLabel.TabIndex = ((int)(resources.GetObject("idTableNameLabel.TabIndex")));
        	this.DataTypeLabel.Text = ((string)(resources.GetObject("idTableNameLabel.Text")));
        	this.DataTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("idTableNameLabel.TextAlign")));
        	this.DataTypeLabel.Visible = ((bool)(resources.GetObject("idTableNameLabel.Visible")));
        	// 
        	// KeysLabel
        	// 
        	this.KeysLabel.AccessibleDescription = ((string)(resources.GetObject("idSchemaNameLabel.AccessibleDescription")));
        	this.KeysLabel.AccessibleName = ((string)(resources.GetObject("idSchemaNameLabel.AccessibleName")));
        	this.KeysLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("idSchemaNameLabel.Anchor")));
        	this.KeysLabel.AutoSize = ((bool)(resources.GetObject("idSchemaNameLabel.AutoSize")));
        	this.KeysLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("idSchemaNameLabel.Dock")));
        	this.KeysLabel.Enabled = ((bool)(resources.GetObject("idSchemaNameLabel.Enabled")));
        	this.KeysLabel.Font = ((System.Drawing.Font)(resources.GetObject("idSchemaNameLabel.Font")));
        	this.KeysLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("idSchemaNameLabel.Image")));
        	this.KeysLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("idSchemaNameLabel.ImageAlign")));
        	this.KeysLabel.ImageIndex = ((int)(resources.GetObject("idSchemaNameLabel.ImageIndex")));
        	this.KeysLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("idSchemaNameLabel.ImeMode")));
        	this.KeysLabel.Location = ((System.Drawing.Point)(resources.GetObject("idSchemaNameLabel.Location")));
        	this.KeysLabel.Name = "idSchemaNameLabel";
        	this.KeysLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("idSchemaNameLabel.RightToLeft")));
        	this.KeysLabel.Size = ((System.Drawing.Size)(resources.GetObject("idSchemaNameLabel.Size")));
        	this.KeysLabel.TabIndex = ((int)(resources.GetObject("idSchemaNameLabel.TabIndex")));
        	this.KeysLabel.Text = ((string)(resources.GetObject("idSchemaNameLabel.Text")));
        	this.KeysLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("idSchemaNameLabel.TextAlign")));
        	this.KeysLabel.Visible = ((bool)(resources.GetObject("idSchemaNameLabel.Visible")));
        	// 
        	// ColumnsPage
        	// 
        	this.ColumnsPage.AccessibleDescription = ((string)(resources.GetObject("columnDefinitionsPage.AccessibleDescription")));
        	this.ColumnsPage.AccessibleName = ((string)(resources.GetObject("columnDefinitionsPage.AccessibleName")));
        	this.ColumnsPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("columnDefinitionsPage.Anchor")));
        	this.ColumnsPage.AutoScroll = ((bool)(resources.GetObject("columnDefinitionsPage.AutoScroll")));
        	this.ColumnsPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("columnDefinitionsPage.AutoScrollMargin")));
        	this.ColumnsPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("columnDefinitionsPage.AutoScrollMinSize")));
        	this.ColumnsPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("columnDefinitionsPage.BackgroundImage")));
        	this.ColumnsPage.Controls.Add(this.RefreshButton);
        	this.ColumnsPage.Controls.Add(this.ColumnsGroupBox);
        	this.ColumnsPage.Controls.Add(this.ColumnListBox);
        	this.ColumnsPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("columnDefinitionsPage.Dock")));
        	this.ColumnsPage.Enabled = ((bool)(resources.GetObject("columnDefinitionsPage.Enabled")));
        	this.ColumnsPage.FinishButtonEnabled = global::ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
        	this.ColumnsPage.Font = ((System.Drawing.Font)(resources.GetObject("columnDefinitionsPage.Font")));
        	this.ColumnsPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("columnDefinitionsPage.ImeMode")));
        	this.ColumnsPage.Location = ((System.Drawing.Point)(resources.GetObject("columnDefinitionsPage.Location")));
        	this.ColumnsPage.Name = "columnDefinitionsPage";
        	this.ColumnsPage.PageCaption = ((string)(resources.GetObject("columnDefinitionsPage.PageCaption")));
        	this.ColumnsPage.PageDescription = ((string)(resources.GetObject("columnDefinitionsPage.PageDescription")));
        	this.ColumnsPage.PageTitleBarText = ((string)(resources.GetObject("columnDefinitionsPage.PageTitleBarText")));
        	this.ColumnsPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("columnDefinitionsPage.RightToLeft")));
        	this.ColumnsPage.Size = ((System.Drawing.Size)(resources.GetObject("columnDefinitionsPage.Size")));
        	this.ColumnsPage.TabIndex = ((int)(resources.GetObject("columnDefinitionsPage.TabIndex")));
        	this.ColumnsPage.Visible = ((bool)(resources.GetObject("columnDefinitionsPage.Visible")));
        	this.ColumnsPage.BackButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageFinishing);
        	this.ColumnsPage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnColumnsPageNext);
        	// 
        	// RefreshButton
        	// 
        	this.RefreshButton.AccessibleDescription = ((string)(resources.GetObject("ImportButton.AccessibleDescription")));
        	this.RefreshButton.AccessibleName = ((string)(resources.GetObject("ImportButton.AccessibleName")));
        	this.RefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImportButton.Anchor")));
        	this.RefreshButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ImportButton.BackgroundImage")));
        	this.RefreshButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImportButton.Dock")));
        	this.RefreshButton.Enabled = ((bool)(resources.GetObject("ImportButton.Enabled")));
        	this.RefreshButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ImportButton.FlatStyle")));
        	this.RefreshButton.Font = ((System.Drawing.Font)(resources.GetObject("ImportButton.Font")));
        	this.RefreshButton.Image = ((global::System.Drawing.Image)(resources.GetObject("ImportButton.Image")));
        	this.RefreshButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportButton.ImageAlign")));
        	this.RefreshButton.ImageIndex = ((int)(resources.GetObject("ImportButton.ImageIndex")));
        	this.RefreshButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImportButton.ImeMode")));
        	this.RefreshButton.Location = ((System.Drawing.Point)(resources.GetObject("ImportButton.Location")));
        	this.RefreshButton.Name = "ImportButton";
        	this.RefreshButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImportButton.RightToLeft")));
        	this.RefreshButton.Size = ((System.Drawing.Size)(resources.GetObject("ImportButton.Size")));
        	this.RefreshButton.TabIndex = ((int)(resources.GetObject("ImportButton.TabIndex")));
        	this.RefreshButton.Text = ((string)(resources.GetObject("ImportButton.Text")));
        	this.RefreshButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportButton.TextAlign")));
        	this.RefreshButton.Visible = ((bool)(resources.GetObject("ImportButton.Visible")));
        	this.RefreshButton.Click += new System.EventHandler(this.OnImportTablesClick);
        	// 
        	// ColumnsGroupBox
        	// 
        	this.ColumnsGroupBox.AccessibleDescription = ((string)(resources.GetObject("columnDetailsGroupBox.AccessibleDescription")));
        	this.ColumnsGroupBox.AccessibleName = ((string)(resources.GetObject("columnDetailsGroupBox.AccessibleName")));
        	this.ColumnsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("columnDetailsGroupBox.Anchor")));
        	this.ColumnsGroupBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("columnDetailsGroupBox.BackgroundImage")));
        	this.ColumnsGroupBox.Controls.Add(this.AddColumnButton);
        	this.ColumnsGroupBox.Controls.Add(this.ColumnNameTextBox);
        	this.ColumnsGroupBox.Controls.Add(this.ColumnNameLabel);
        	this.ColumnsGroupBox.Controls.Add(this.NullableCheckBox);
        	this.ColumnsGroupBox.Controls.Add(this.DefaultValueTextBox);
        	this.ColumnsGroupBox.Controls.Add(this.DefaultValueLabel);
        	this.ColumnsGroupBox.Controls.Add(this.DataTypeWidget);
        	this.ColumnsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("columnDetailsGroupBox.Dock")));
        	this.ColumnsGroupBox.Enabled = ((bool)(resources.GetObject("columnDetailsGroupBox.Enabled")));
        	this.ColumnsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("columnDetailsGroupBox.Font")));
        	this.ColumnsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("columnDetailsGroupBox.ImeMode")));
        	this.ColumnsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("columnDetailsGroupBox.Location")));
        	this.ColumnsGroupBox.Name = "columnDetailsGroupBox";
        	this.ColumnsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("columnDetailsGroupBox.RightToLeft")));
        	this.ColumnsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("columnDetailsGroupBox.Size")));
        	this.ColumnsGroupBox.TabIndex = ((int)(resources.GetObject("columnDetailsGroupBox.TabIndex")));
        	this.ColumnsGroupBox.TabStop = false;
        	this.ColumnsGroupBox.Text = ((string)(resources.GetObject("columnDetailsGroupBox.Text")));
        	this.ColumnsGroupBox.Visible = ((bool)(resources.GetObject("columnDetailsGroupBox.Visible")));
        	// 
        	// AddColumnButton
        	// 
        	this.AddColumnButton.AccessibleDescription = ((string)(resources.GetObject("valueOptionsButton.AccessibleDescription")));
        	this.AddColumnButton.AccessibleName = ((string)(resources.GetObject("valueOptionsButton.AccessibleName")));
        	this.AddColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("valueOptionsButton.Anchor")));
        	this.AddColumnButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("valueOptionsButton.BackgroundImage")));
        	this.AddColumnButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("valueOptionsButton.Dock")));
        	this.AddColumnButton.Enabled = ((bool)(resources.GetObject("valueOptionsButton.Enabled")));
        	this.AddColumnButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("valueOptionsButton.FlatStyle")));
        	this.AddColumnButton.Font = ((System.Drawing.Font)(resources.GetObject("valueOptionsButton.Font")));
        	this.AddColumnButton.Image = ((global::System.Drawing.Image)(resources.GetObject("valueOptionsButton.Image")));
        	this.AddColumnButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptionsButton.ImageAlign")));
        	this.AddColumnButton.ImageIndex = ((int)(resources.GetObject("valueOptionsButton.ImageIndex")));
        	this.AddColumnButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("valueOptionsButton.ImeMode")));
        	this.AddColumnButton.Location = ((System.Drawing.Point)(resources.GetObject("valueOptionsButton.Location")));
        	this.AddColumnButton.Name = "valueOptionsButton";
        	this.AddColumnButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("valueOptionsButton.RightToLeft")));
        	this.AddColumnButton.Size = ((System.Drawing.Size)(resources.GetObject("valueOptionsButton.Size")));
        	this.AddColumnButton.TabIndex = ((int)(resources.GetObject("valueOptionsButton.TabIndex")));
        	this.AddColumnButton.Text = ((string)(resources.GetObject("valueOptionsButton.Text")));
        	this.AddColumnButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("valueOptionsButton.TextAlign")));
        	this.AddColumnButton.Visible = ((bool)(resources.GetObject("valueOptionsButton.Visible")));
        	this.AddColumnButton.Click += new System.EventHandler(this.OnEditDefaultClick);
        	// 
        	// ColumnNameTextBox
        	// 
        	this.ColumnNameTextBox.AccessibleDescription = ((string)(resources.GetObject("columndefcommentTextBox.AccessibleDescription")));
        	this.ColumnNameTextBox.AccessibleName = ((string)(resources.GetObject("columndefcommentTextBox.AccessibleName")));
        	this.ColumnNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("columndefcommentTextBox.Anchor")));
        	this.ColumnNameTextBox.AutoSize = ((bool)(resources.GetObject("columndefcommentTextBox.AutoSize")));
        	this.ColumnNameTextBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("columndefcommentTextBox.BackgroundImage")));
        	this.ColumnNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("columndefcommentTextBox.Dock")));
        	this.ColumnNameTextBox.Enabled = ((bool)(resources.GetObject("columndefcommentTextBox.Enabled")));
        	this.ColumnNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("columndefcommentTextBox.Font")));
        	this.ColumnNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("columndefcommentTextBox.ImeMode")));
        	this.ColumnNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("columndefcommentTextBox.Location")));
        	this.ColumnNameTextBox.MaxLength = ((int)(resources.GetObject("columndefcommentTextBox.MaxLength")));
        	this.ColumnNameTextBox.Multiline = ((bool)(resources.GetObject("columndefcommentTextBox.Multiline")));
        	this.ColumnNameTextBox.Name = "columndefcommentTextBox";
        	this.ColumnNameTextBox.PasswordChar = ((char)(resources.GetObject("columndefcommentTextBox.PasswordChar")));
        	this.ColumnNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("columndefcommentTextBox.RightToLeft")));
        	this.ColumnNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("columndefcommentTextBox.ScrollBars")));
        	this.ColumnNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("columndefcommentTextBox.Size")));
        	this.ColumnNameTextBox.TabIndex = ((int)(resources.GetObject("columndefcommentTextBox.TabIndex")));
        	this.ColumnNameTextBox.Text = ((string)(resources.GetObject("columndefcommentTextBox.Text")));
        	this.ColumnNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columndefcommentTextBox.TextAlign")));
        	this.ColumnNameTextBox.Visible = ((bool)(resources.GetObject("columndefcommentTextBox.Visible")));
        	this.ColumnNameTextBox.WordWrap = ((bool)(resources.GetObject("columndefcommentTextBox.WordWrap")));
        	this.ColumnNameTextBox.TextChanged += new System.EventHandler(this.OnDescriptionChanged);
        	// 
        	// ColumnNameLabel
        	// 
        	this.ColumnNameLabel.AccessibleDescription = ((string)(resources.GetObject("columndefcommentLabel.AccessibleDescription")));
        	this.ColumnNameLabel.AccessibleName = ((string)(resources.GetObject("columndefcommentLabel.AccessibleName")));
        	this.ColumnNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("columndefcommentLabel.Anchor")));
        	this.ColumnNameLabel.AutoSize = ((bool)(resources.GetObject("columndefcommentLabel.AutoSize")));
        	this.ColumnNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("columndefcommentLabel.Dock")));
        	this.ColumnNameLabel.Enabled = ((bool)(resources.GetObject("columndefcommentLabel.Enabled")));
        	this.ColumnNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("columndefcommentLabel.Font")));
        	this.ColumnNameLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("columndefcommentLabel.Image")));
        	this.ColumnNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("columndefcommentLabel.ImageAlign")));
        	this.ColumnNameLabel.ImageIndex = ((int)(resources.GetObject("columndefcommentLabel.ImageIndex")));
        	this.ColumnNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("columndefcommentLabel.ImeMode")));
        	this.ColumnNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("columndefcommentLabel.Location")));
        	this.ColumnNameLabel.Name = "columndefcommentLabel";
        	this.ColumnNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("columndefcommentLabel.RightToLeft")));
        	this.ColumnNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("columndefcommentLabel.Size")));
        	this.ColumnNameLabel.TabIndex = ((int)(resources.GetObject("columndefcommentLabel.TabIndex")));
        	this.ColumnNameLabel.Text = ((string)(resources.GetObject("columndefcommentLabel.Text")));
        	this.ColumnNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("columndefcommentLabel.TextAlign")));
        	this.ColumnNameLabel.Visible = ((bool)(resources.GetObject("columndefcommentLabel.Visible")));
        	// 
        	// NullableCheckBox
        	// 
        	this.NullableCheckBox.AccessibleDescription = ((string)(resources.GetObject("allowNullCheckBox.AccessibleDescription")));
        	this.NullableCheckBox.AccessibleName = ((string)(resources.GetObject("allowNullCheckBox.AccessibleName")));
        	this.NullableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("allowNullCheckBox.Anchor")));
        	this.NullableCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("allowNullCheckBox.Appearance")));
        	this.NullableCheckBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("allowNullCheckBox.BackgroundImage")));
        	this.NullableCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("allowNullCheckBox.CheckAlign")));
        	this.NullableCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("allowNullCheckBox.Dock")));
        	this.NullableCheckBox.Enabled = ((bool)(resources.GetObject("allowNullCheckBox.Enabled")));
        	this.NullableCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("allowNullCheckBox.FlatStyle")));
        	this.NullableCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("allowNullCheckBox.Font")));
        	this.NullableCheckBox.Image = ((global::System.Drawing.Image)(resources.GetObject("allowNullCheckBox.Image")));
        	this.NullableCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("allowNullCheckBox.ImageAlign")));
        	this.NullableCheckBox.ImageIndex = ((int)(resources.GetObject("allowNullCheckBox.ImageIndex")));
        	this.NullableCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("allowNullCheckBox.ImeMode")));
        	this.NullableCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("allowNullCheckBox.Location")));
        	this.NullableCheckBox.Name = "allowNullCheckBox";
        	this.NullableCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("allowNullCheckBox.RightToLeft")));
        	this.NullableCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("allowNullCheckBox.Size")));
        	this.NullableCheckBox.TabIndex = ((int)(resources.GetObject("allowNullCheckBox.TabIndex")));
        	this.NullableCheckBox.Text = ((string)(resources.GetObject("allowNullCheckBox.Text")));
        	this.NullableCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("allowNullCheckBox.TextAlign")));
        	this.NullableCheckBox.Visible = ((bool)(resources.GetObject("allowNullCheckBox.Visible")));
        	this.NullableCheckBox.CheckedChanged += new System.EventHandler(this.OnNullableChanged);
        	// 
        	// DefaultValueTextBox
        	// 
        	this.DefaultValueTextBox.AccessibleDescription = ((string)(resources.GetObject("columNameTextBox.AccessibleDescription")));
        	this.DefaultValueTextBox.AccessibleName = ((string)(resources.GetObject("columNameTextBox.AccessibleName")));
        	this.DefaultValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("columNameTextBox.Anchor")));
        	this.DefaultValueTextBox.AutoSize = ((bool)(resources.GetObject("columNameTextBox.AutoSize")));
        	this.DefaultValueTextBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("columNameTextBox.BackgroundImage")));
        	this.DefaultValueTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("columNameTextBox.Dock")));
        	this.DefaultValueTextBox.Enabled = ((bool)(resources.GetObject("columNameTextBox.Enabled")));
        	this.DefaultValueTextBox.Font = ((System.Drawing.Font)(resources.GetObject("columNameTextBox.Font")));
        	this.DefaultValueTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("columNameTextBox.ImeMode")));
        	this.DefaultValueTextBox.Location = ((System.Drawing.Point)(resources.GetObject("columNameTextBox.Location")));
        	this.DefaultValueTextBox.MaxLength = ((int)(resources.GetObject("columNameTextBox.MaxLength")));
        	this.DefaultValueTextBox.Multiline = ((bool)(resources.GetObject("columNameTextBox.Multiline")));
        	this.DefaultValueTextBox.Name = "columNameTextBox";
        	this.DefaultValueTextBox.PasswordChar = ((char)(resources.GetObject("columNameTextBox.PasswordChar")));
        	this.DefaultValueTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("columNameTextBox.RightToLeft")));
        	this.DefaultValueTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("columNameTextBox.ScrollBars")));
        	this.DefaultValueTextBox.Size = ((System.Drawing.Size)(resources.GetObject("columNameTextBox.Size")));
        	this.DefaultValueTextBox.TabIndex = ((int)(resources.GetObject("columNameTextBox.TabIndex")));
        	this.DefaultValueTextBox.Text = ((string)(resources.GetObject("columNameTextBox.Text")));
        	this.DefaultValueTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columNameTextBox.TextAlign")));
        	this.DefaultValueTextBox.Visible = ((bool)(resources.GetObject("columNameTextBox.Visible")));
        	this.DefaultValueTextBox.WordWrap = ((bool)(resources.GetObject("columNameTextBox.WordWrap")));
        	this.DefaultValueTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnColumnNameKeyDown);
        	// 
        	// DefaultValueLabel
        	// 
        	this.DefaultValueLabel.AccessibleDescription = ((string)(resources.GetObject("columnNameLabel.AccessibleDescription")));
        	this.DefaultValueLabel.AccessibleName = ((string)(resources.GetObject("columnNameLabel.AccessibleName")));
        	this.DefaultValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("columnNameLabel.Anchor")));
        	this.DefaultValueLabel.AutoSize = ((bool)(resources.GetObject("columnNameLabel.AutoSize")));
        	this.DefaultValueLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("columnNameLabel.Dock")));
        	this.DefaultValueLabel.Enabled = ((bool)(resources.GetObject("columnNameLabel.Enabled")));
        	this.DefaultValueLabel.Font = ((System.Drawing.Font)(resources.GetObject("columnNameLabel.Font")));
        	this.DefaultValueLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("columnNameLabel.Image")));
        	this.DefaultValueLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("columnNameLabel.ImageAlign")));
        	this.DefaultValueLabel.ImageIndex = ((int)(resources.GetObject("columnNameLabel.ImageIndex")));
        	this.DefaultValueLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("columnNameLabel.ImeMode")));
        	this.DefaultValueLabel.Location = ((System.Drawing.Point)(resources.GetObject("columnNameLabel.Location")));
        	this.DefaultValueLabel.Name = "columnNameLabel";
        	this.DefaultValueLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("columnNameLabel.RightToLeft")));
        	this.DefaultValueLabel.Size = ((System.Drawing.Size)(resources.GetObject("columnNameLabel.Size")));
        	this.DefaultValueLabel.TabIndex = ((int)(resources.GetObject("columnNameLabel.TabIndex")));
        	this.DefaultValueLabel.Text = ((string)(resources.GetObject("columnNameLabel.Text")));
        	this.DefaultValueLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("columnNameLabel.TextAlign")));
        	this.DefaultValueLabel.Visible = ((bool)(resources.GetObject("columnNameLabel.Visible")));
        	// 
        	// DataTypeWidget
        	// 
        	this.DataTypeWidget.AccessibleDescription = ((string)(resources.GetObject("ibmdB2DataTypeWidget1.AccessibleDescription")));
        	this.DataTypeWidget.AccessibleName = ((string)(resources.GetObject("ibmdB2DataTypeWidget1.AccessibleName")));
        	this.DataTypeWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmdB2DataTypeWidget1.Anchor")));
        	this.DataTypeWidget.AS400 = false;
        	this.DataTypeWidget.AutoScroll = ((bool)(resources.GetObject("ibmdB2DataTypeWidget1.AutoScroll")));
        	this.DataTypeWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmdB2DataTypeWidget1.AutoScrollMargin")));
        	this.DataTypeWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmdB2DataTypeWidget1.AutoScrollMinSize")));
        	this.DataTypeWidget.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ibmdB2DataTypeWidget1.BackgroundImage")));
        	this.DataTypeWidget.DecimalPrecisionMaximumValue = new decimal(new int[] {
        	        	1,
        	        	0,
        	        	0,
        	        	-2147483648});
        	this.DataTypeWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmdB2DataTypeWidget1.Dock")));
        	this.DataTypeWidget.Enabled = ((bool)(resources.GetObject("ibmdB2DataTypeWidget1.Enabled")));
        	this.DataTypeWidget.Font = ((System.Drawing.Font)(resources.GetObject("ibmdB2DataTypeWidget1.Font")));
        	this.DataTypeWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmdB2DataTypeWidget1.ImeMode")));
        	this.DataTypeWidget.Location = ((System.Drawing.Point)(resources.GetObject("ibmdB2DataTypeWidget1.Location")));
        	this.DataTypeWidget.Name = "ibmdB2DataTypeWidget1";
        	this.DataTypeWidget.OS390 = false;
        	this.DataTypeWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmdB2DataTypeWidget1.RightToLeft")));
        	this.DataTypeWidget.Size = ((System.Drawing.Size)(resources.GetObject("ibmdB2DataTypeWidget1.Size")));
        	this.DataTypeWidget.TabIndex = ((int)(resources.GetObject("ibmdB2DataTypeWidget1.TabIndex")));
        	this.DataTypeWidget.Type = "";
        	this.DataTypeWidget.Visible = ((bool)(resources.GetObject("ibmdB2DataTypeWidget1.Visible")));
        	this.DataTypeWidget.OnSQLTypeChanged += new System.EventHandler(this.OnDataTypeChanged);
        	this.DataTypeWidget.OnDataTypeChange += new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget.NotifyOfDtypeChangedDelegate(this.CreateDataType);
        	this.DataTypeWidget.OnDataTypeAttributesChanged += new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget.NotifyOfDtypeAttrChangedDelegate(this.ApplyDataType);
        	// 
        	// ColumnListBox
        	// 
        	this.ColumnListBox.AccessibleDescription = ((string)(resources.GetObject("columnListBox.AccessibleDescription")));
        	this.ColumnListBox.AccessibleName = ((string)(resources.GetObject("columnListBox.AccessibleName")));
        	this.ColumnListBox.AddButtonText = "&Add";
        	this.ColumnListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("columnListBox.Anchor")));
        	this.ColumnListBox.AutoScroll = ((bool)(resources.GetObject("columnListBox.AutoScroll")));
        	this.ColumnListBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("columnListBox.AutoScrollMargin")));
        	this.ColumnListBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("columnListBox.AutoScrollMinSize")));
        	this.ColumnListBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("columnListBox.BackgroundImage")));
        	this.ColumnListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("columnListBox.Dock")));
        	this.ColumnListBox.DontTouchTheEnability = false;
        	this.ColumnListBox.DuplicateNotAllowed = true;
        	this.ColumnListBox.Enabled = ((bool)(resources.GetObject("columnListBox.Enabled")));
        	this.ColumnListBox.Font = ((System.Drawing.Font)(resources.GetObject("columnListBox.Font")));
        	this.ColumnListBox.IgnoreSelectedIndexChanged = false;
        	this.ColumnListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("columnListBox.ImeMode")));
        	this.ColumnListBox.ListBoxItemObjectCollection = null;
        	this.ColumnListBox.ListBoxLabel = "Columns";
        	this.ColumnListBox.Location = ((System.Drawing.Point)(resources.GetObject("columnListBox.Location")));
        	this.ColumnListBox.Name = "columnListBox";
        	this.ColumnListBox.RemoveButtonText = "&Remove";
        	this.ColumnListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("columnListBox.RightToLeft")));
        	this.ColumnListBox.SelectedListBoxItemIndex = -1;
        	this.ColumnListBox.Size = ((System.Drawing.Size)(resources.GetObject("columnListBox.Size")));
        	this.ColumnListBox.TabIndex = ((int)(resources.GetObject("columnListBox.TabIndex")));
        	this.ColumnListBox.Visible = ((bool)(resources.GetObject("columnListBox.Visible")));
        	this.ColumnListBox.OnSelectedItemChanged += new System.EventHandler(this.OnColumnIndexChanged);
        	this.ColumnListBox.OnMoveUpListItemBefore += new System.EventHandler(this.OnColumnFieldsApplied);
        	this.ColumnListBox.OnAddClickButton += new System.EventHandler(this.OnWizardPageShown);
        	this.ColumnListBox.OnRemoveShuffleUp += new System.EventHandler(this.OnColumnListSelected);
        	this.ColumnListBox.OnRemoveListItemAfter += new System.EventHandler(this.OnColumnRemoved);
        	this.ColumnListBox.OnMoveDownListItemAfter += new System.EventHandler(this.OnColumnSelected);
        	this.ColumnListBox.OnMoveDownListItemBefore += new System.EventHandler(this.OnColumnDetailsApplied);
        	this.ColumnListBox.OnMoveUpListItemAfter += new System.EventHandler(this.OnColumnRefreshed);
        	// 
        	// ForeignKeyPage
        	// 
        	this.ForeignKeyPage.AccessibleDescription = ((string)(resources.GetObject("primaryKeyPage.AccessibleDescription")));
        	this.ForeignKeyPage.AccessibleName = ((string)(resources.GetObject("primaryKeyPage.AccessibleName")));
        	this.ForeignKeyPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("primaryKeyPage.Anchor")));
        	this.ForeignKeyPage.AutoScroll = ((bool)(resources.GetObject("primaryKeyPage.AutoScroll")));
        	this.ForeignKeyPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("primaryKeyPage.AutoScrollMargin")));
        	this.ForeignKeyPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("primaryKeyPage.AutoScrollMinSize")));
        	this.ForeignKeyPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("primaryKeyPage.BackgroundImage")));
        	this.ForeignKeyPage.Controls.Add(this.ProjectListBox);
        	this.ForeignKeyPage.Controls.Add(this.SingleKeyRadioButton);
        	this.ForeignKeyPage.Controls.Add(this.CompositeKeyRadioButton);
        	this.ForeignKeyPage.Controls.Add(this.KeyColumnLabel);
        	this.ForeignKeyPage.Controls.Add(this.AddButton);
        	this.ForeignKeyPage.Controls.Add(this.AddAllButton);
        	this.ForeignKeyPage.Controls.Add(this.SelectedKeysListBox);
        	this.ForeignKeyPage.Controls.Add(this.KeyColumnsCaptionLabel);
        	this.ForeignKeyPage.Controls.Add(this.LengthTextBox);
        	this.ForeignKeyPage.Controls.Add(this.EditColumnButton);
        	this.ForeignKeyPage.Controls.Add(this.DeleteColumnButton);
        	this.ForeignKeyPage.Controls.Add(this.SizeLabel);
        	this.ForeignKeyPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("primaryKeyPage.Dock")));
        	this.ForeignKeyPage.Enabled = ((bool)(resources.GetObject("primaryKeyPage.Enabled")));
        	this.ForeignKeyPage.FinishButtonEnabled = global::ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
        	this.ForeignKeyPage.Font = ((System.Drawing.Font)(resources.GetObject("primaryKeyPage.Font")));
        	this.ForeignKeyPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("primaryKeyPage.ImeMode")));
        	this.ForeignKeyPage.Location = ((System.Drawing.Point)(resources.GetObject("primaryKeyPage.Location")));
        	this.ForeignKeyPage.Name = "primaryKeyPage";
        	this.ForeignKeyPage.PageCaption = ((string)(resources.GetObject("primaryKeyPage.PageCaption")));
        	this.ForeignKeyPage.PageDescription = ((string)(resources.GetObject("primaryKeyPage.PageDescription")));
        	this.ForeignKeyPage.PageTitleBarText = ((string)(resources.GetObject("primaryKeyPage.PageTitleBarText")));
        	this.ForeignKeyPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("primaryKeyPage.RightToLeft")));
        	this.ForeignKeyPage.Size = ((System.Drawing.Size)(resources.GetObject("primaryKeyPage.Size")));
        	this.ForeignKeyPage.TabIndex = ((int)(resources.GetObject("primaryKeyPage.TabIndex")));
        	this.ForeignKeyPage.Visible = ((bool)(resources.GetObject("primaryKeyPage.Visible")));
        	this.ForeignKeyPage.LostFocus += new System.EventHandler(this.OnPlaceholderClicked);
        	this.ForeignKeyPage.BackButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageCanceling);
        	this.ForeignKeyPage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnKeysPageShowing);
        	// 
        	// ProjectListBox
        	// 
        	this.ProjectListBox.AccessibleDescription = ((string)(resources.GetObject("selectedPKColsListBox.AccessibleDescription")));
        	this.ProjectListBox.AccessibleName = ((string)(resources.GetObject("selectedPKColsListBox.AccessibleName")));
        	this.ProjectListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("selectedPKColsListBox.Anchor")));
        	this.ProjectListBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("selectedPKColsListBox.BackgroundImage")));
        	this.ProjectListBox.ColumnWidth = ((int)(resources.GetObject("selectedPKColsListBox.ColumnWidth")));
        	this.ProjectListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("selectedPKColsListBox.Dock")));
        	this.ProjectListBox.Enabled = ((bool)(resources.GetObject("selectedPKColsListBox.Enabled")));
        	this.ProjectListBox.Font = ((System.Drawing.Font)(resources.GetObject("selectedPKColsListBox.Font")));
        	this.ProjectListBox.HorizontalExtent = ((int)(resources.GetObject("selectedPKColsListBox.HorizontalExtent")));
        	this.ProjectListBox.HorizontalScrollbar = ((bool)(resources.GetObject("selectedPKColsListBox.HorizontalScrollbar")));
        	this.ProjectListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("selectedPKColsListBox.ImeMode")));
        	this.ProjectListBox.IntegralHeight = ((bool)(resources.GetObject("selectedPKColsListBox.IntegralHeight")));
        	this.ProjectListBox.ItemHeight = ((int)(resources.GetObject("selectedPKColsListBox.ItemHeight")));
        	this.ProjectListBox.Location = ((System.Drawing.Point)(resources.GetObject("selectedPKColsListBox.Location")));
        	this.ProjectListBox.Name = "selectedPKColsListBox";
        	this.ProjectListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("selectedPKColsListBox.RightToLeft")));
        	this.ProjectListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("selectedPKColsListBox.ScrollAlwaysVisible")));
        	this.ProjectListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        	this.ProjectListBox.Size = ((System.Drawing.Size)(resources.GetObject("selectedPKColsListBox.Size")));
        	this.ProjectListBox.TabIndex = ((int)(resources.GetObject("selectedPKColsListBox.TabIndex")));
        	this.ProjectListBox.Visible = ((bool)(resources.GetObject("selectedPKColsListBox.Visible")));
        	// 
        	// SingleKeyRadioButton
        	// 
        	this.SingleKeyRadioButton.AccessibleDescription = ((string)(resources.GetObject("includePrimaryKeyRadioButton.AccessibleDescription")));
        	this.SingleKeyRadioButton.AccessibleName = ((string)(resources.GetObject("includePrimaryKeyRadioButton.AccessibleName")));
        	this.SingleKeyRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("includePrimaryKeyRadioButton.Anchor")));
        	this.SingleKeyRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("includePrimaryKeyRadioButton.Appearance")));
        	this.SingleKeyRadioButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("includePrimaryKeyRadioButton.BackgroundImage")));
        	this.SingleKeyRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("includePrimaryKeyRadioButton.CheckAlign")));
        	this.SingleKeyRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("includePrimaryKeyRadioButton.Dock")));
        	this.SingleKeyRadioButton.Enabled = ((bool)(resources.GetObject("includePrimaryKeyRadioButton.Enabled")));
        	this.SingleKeyRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("includePrimaryKeyRadioButton.FlatStyle")));
        	this.SingleKeyRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("includePrimaryKeyRadioButton.Font")));
        	this.SingleKeyRadioButton.Image = ((global::System.Drawing.Image)(resources.GetObject("includePrimaryKeyRadioButton.Image")));
        	this.SingleKeyRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("includePrimaryKeyRadioButton.ImageAlign")));
        	this.SingleKeyRadioButton.ImageIndex = ((int)(resources.GetObject("includePrimaryKeyRadioButton.ImageIndex")));
        	this.SingleKeyRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("includePrimaryKeyRadioButton.ImeMode")));
        	this.SingleKeyRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("includePrimaryKeyRadioButton.Location")));
        	this.SingleKeyRadioButton.Name = "includePrimaryKeyRadioButton";
        	this.SingleKeyRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("includePrimaryKeyRadioButton.RightToLeft")));
        	this.SingleKeyRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("includePrimaryKeyRadioButton.Size")));
        	this.SingleKeyRadioButton.TabIndex = ((int)(resources.GetObject("includePrimaryKeyRadioButton.TabIndex")));
        	this.SingleKeyRadioButton.Text = ((string)(resources.GetObject("includePrimaryKeyRadioButton.Text")));
        	this.SingleKeyRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("includePrimaryKeyRadioButton.TextAlign")));
        	this.SingleKeyRadioButton.Visible = ((bool)(resources.GetObject("includePrimaryKeyRadioButton.Visible")));
        	this.SingleKeyRadioButton.CheckedChanged += new System.EventHandler(this.OnPrimaryKeyOptionChanged);
        	// 
        	// CompositeKeyRadioButton
        	// 
        	this.CompositeKeyRadioButton.AccessibleDescription = ((string)(resources.GetObject("noPrimaryKeyRadioButton.AccessibleDescription")));
        	this.CompositeKeyRadioButton.AccessibleName = ((string)(resources.GetObject("noPrimaryKeyRadioButton.AccessibleName")));
        	this.CompositeKeyRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("noPrimaryKeyRadioButton.Anchor")));
        	this.CompositeKeyRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("noPrimaryKeyRadioButton.Appearance")));
        	this.CompositeKeyRadioButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("noPrimaryKeyRadioButton.BackgroundImage")));
        	this.CompositeKeyRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("noPrimaryKeyRadioButton.CheckAlign")));
        	this.CompositeKeyRadioButton.Checked = true;
        	this.CompositeKeyRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("noPrimaryKeyRadioButton.Dock")));
        	this.CompositeKeyRadioButton.Enabled = ((bool)(resources.GetObject("noPrimaryKeyRadioButton.Enabled")));
        	this.CompositeKeyRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("noPrimaryKeyRadioButton.FlatStyle")));
        	this.CompositeKeyRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("noPrimaryKeyRadioButton.Font")));
        	this.CompositeKeyRadioButton.Image = ((global::System.Drawing.Image)(resources.GetObject("noPrimaryKeyRadioButton.Image")));
        	this.CompositeKeyRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("noPrimaryKeyRadioButton.ImageAlign")));
        	this.CompositeKeyRadioButton.ImageIndex = ((int)(resources.GetObject("noPrimaryKeyRadioButton.ImageIndex")));
        	this.CompositeKeyRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("noPrimaryKeyRadioButton.ImeMode")));
        	this.CompositeKeyRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("noPrimaryKeyRadioButton.Location")));
        	this.CompositeKeyRadioButton.Name = "noPrimaryKeyRadioButton";
        	this.CompositeKeyRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("noPrimaryKeyRadioButton.RightToLeft")));
        	this.CompositeKeyRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("noPrimaryKeyRadioButton.Size")));
        	this.CompositeKeyRadioButton.TabIndex = ((int)(resources.GetObject("noPrimaryKeyRadioButton.TabIndex")));
        	this.CompositeKeyRadioButton.TabStop = true;
        	this.CompositeKeyRadioButton.Text = ((string)(resources.GetObject("noPrimaryKeyRadioButton.Text")));
        	this.CompositeKeyRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("noPrimaryKeyRadioButton.TextAlign")));
        	this.CompositeKeyRadioButton.Visible = ((bool)(resources.GetObject("noPrimaryKeyRadioButton.Visible")));
        	// 
        	// KeyColumnLabel
        	// 
        	this.KeyColumnLabel.AccessibleDescription = ((string)(resources.GetObject("primaryKeyAvailableColumnsLabel.AccessibleDescription")));
        	this.KeyColumnLabel.AccessibleName = ((string)(resources.GetObject("primaryKeyAvailableColumnsLabel.AccessibleName")));
        	this.KeyColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("primaryKeyAvailableColumnsLabel.Anchor")));
        	this.KeyColumnLabel.AutoSize = ((bool)(resources.GetObject("primaryKeyAvailableColumnsLabel.AutoSize")));
        	this.KeyColumnLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("primaryKeyAvailableColumnsLabel.Dock")));
        	this.KeyColumnLabel.Enabled = ((bool)(resources.GetObject("primaryKeyAvailableColumnsLabel.Enabled")));
        	this.KeyColumnLabel.Font = ((System.Drawing.Font)(resources.GetObject("primaryKeyAvailableColumnsLabel.Font")));
        	this.KeyColumnLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("primaryKeyAvailableColumnsLabel.Image")));
        	this.KeyColumnLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("primaryKeyAvailableColumnsLabel.ImageAlign")));
        	this.KeyColumnLabel.ImageIndex = ((int)(resources.GetObject("primaryKeyAvailableColumnsLabel.ImageIndex")));
        	this.KeyColumnLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("primaryKeyAvailableColumnsLabel.ImeMode")));
        	this.KeyColumnLabel.Location = ((System.Drawing.Point)(resources.GetObject("primaryKeyAvailableColumnsLabel.Location")));
        	this.KeyColumnLabel.Name = "primaryKeyAvailableColumnsLabel";
        	this.KeyColumnLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("primaryKeyAvailableColumnsLabel.RightToLeft")));
        	this.KeyColumnLabel.Size = ((System.Drawing.Size)(resources.GetObject("primaryKeyAvailableColumnsLabel.Size")));
        	this.KeyColumnLabel.TabIndex = ((int)(resources.GetObject("primaryKeyAvailableColumnsLabel.TabIndex")));
        	this.KeyColumnLabel.Text = ((string)(resources.GetObject("primaryKeyAvailableColumnsLabel.Text")));
        	this.KeyColumnLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("primaryKeyAvailableColumnsLabel.TextAlign")));
        	this.KeyColumnLabel.Visible = ((bool)(resources.GetObject("primaryKeyAvailableColumnsLabel.Visible")));
        	// 
        	// AddButton
        	// 
        	this.AddButton.AccessibleDescription = ((string)(resources.GetObject("pkMoveLeftButton.AccessibleDescription")));
        	this.AddButton.AccessibleName = ((string)(resources.GetObject("pkMoveLeftButton.AccessibleName")));
        	this.AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pkMoveLeftButton.Anchor")));
        	this.AddButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("pkMoveLeftButton.BackgroundImage")));
        	this.AddButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pkMoveLeftButton.Dock")));
        	this.AddButton.Enabled = ((bool)(resources.GetObject("pkMoveLeftButton.Enabled")));
        	this.AddButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("pkMoveLeftButton.FlatStyle")));
        	this.AddButton.Font = ((System.Drawing.Font)(resources.GetObject("pkMoveLeftButton.Font")));
        	this.AddButton.Image = ((global::System.Drawing.Image)(resources.GetObject("pkMoveLeftButton.Image")));
        	this.AddButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveLeftButton.ImageAlign")));
        	this.AddButton.ImageIndex = ((int)(resources.GetObject("pkMoveLeftButton.ImageIndex")));
        	this.AddButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pkMoveLeftButton.ImeMode")));
        	this.AddButton.Location = ((System.Drawing.Point)(resources.GetObject("pkMoveLeftButton.Location")));
        	this.AddButton.Name = "pkMoveLeftButton";
        	this.AddButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pkMoveLeftButton.RightToLeft")));
        	this.AddButton.Size = ((System.Drawing.Size)(resources.GetObject("pkMoveLeftButton.Size")));
        	this.AddButton.TabIndex = ((int)(resources.GetObject("pkMoveLeftButton.TabIndex")));
        	this.AddButton.Text = ((string)(resources.GetObject("pkMoveLeftButton.Text")));
        	this.AddButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveLeftButton.TextAlign")));
        	this.AddButton.Visible = ((bool)(resources.GetObject("pkMoveLeftButton.Visible")));
        	this.AddButton.Click += new System.EventHandler(this.OnRemoveSelectedColumns);
        	// 
        	// AddAllButton
        	// 
        	this.AddAllButton.AccessibleDescription = ((string)(resources.GetObject("pkMoveRightButton.AccessibleDescription")));
        	this.AddAllButton.AccessibleName = ((string)(resources.GetObject("pkMoveRightButton.AccessibleName")));
        	this.AddAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pkMoveRightButton.Anchor")));
        	this.AddAllButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("pkMoveRightButton.BackgroundImage")));
        	this.AddAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pkMoveRightButton.Dock")));
        	this.AddAllButton.Enabled = ((bool)(resources.GetObject("pkMoveRightButton.Enabled")));
        	this.AddAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("pkMoveRightButton.FlatStyle")));
        	this.AddAllButton.Font = ((System.Drawing.Font)(resources.GetObject("pkMoveRightButton.Font")));
        	this.AddAllButton.Image = ((global::System.Drawing.Image)(resources.GetObject("pkMoveRightButton.Image")));
        	this.AddAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveRightButton.ImageAlign")));
        	this.AddAllButton.ImageIndex = ((int)(resources.GetObject("pkMoveRightButton.ImageIndex")));
        	this.AddAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pkMoveRightButton.ImeMode")));
        	this.AddAllButton.Location = ((System.Drawing.Point)(resources.GetObject("pkMoveRightButton.Location")));
        	this.AddAllButton.Name = "pkMoveRightButton";
        	this.AddAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pkMoveRightButton.RightToLeft")));
        	this.AddAllButton.Size = ((System.Drawing.Size)(resources.GetObject("pkMoveRightButton.Size")));
        	this.AddAllButton.TabIndex = ((int)(resources.GetObject("pkMoveRightButton.TabIndex")));
        	this.AddAllButton.Text = ((string)(resources.GetObject("pkMoveRightButton.Text")));
        	this.AddAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveRightButton.TextAlign")));
        	this.AddAllButton.Visible = ((bool)(resources.GetObject("pkMoveRightButton.Visible")));
        	this.AddAllButton.Click += new System.EventHandler(this.OnAddSelectedColumns);
        	// 
        	// SelectedKeysListBox
        	// 
        	this.SelectedKeysListBox.AccessibleDescription = ((string)(resources.GetObject("pkAvailableColumnsListView.AccessibleDescription")));
        	this.SelectedKeysListBox.AccessibleName = ((string)(resources.GetObject("pkAvailableColumnsListView.AccessibleName")));
        	this.SelectedKeysListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pkAvailableColumnsListView.Anchor")));
        	this.SelectedKeysListBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("pkAvailableColumnsListView.BackgroundImage")));
        	this.SelectedKeysListBox.ColumnWidth = ((int)(resources.GetObject("pkAvailableColumnsListView.ColumnWidth")));
        	this.SelectedKeysListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pkAvailableColumnsListView.Dock")));
        	this.SelectedKeysListBox.Enabled = ((bool)(resources.GetObject("pkAvailableColumnsListView.Enabled")));
        	this.SelectedKeysListBox.Font = ((System.Drawing.Font)(resources.GetObject("pkAvailableColumnsListView.Font")));
        	this.SelectedKeysListBox.HorizontalExtent = ((int)(resources.GetObject("pkAvailableColumnsListView.HorizontalExtent")));
        	this.SelectedKeysListBox.HorizontalScrollbar = ((bool)(resources.GetObject("pkAvailableColumnsListView.HorizontalScrollbar")));
        	this.SelectedKeysListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pkAvailableColumnsListView.ImeMode")));
        	this.SelectedKeysListBox.IntegralHeight = ((bool)(resources.GetObject("pkAvailableColumnsListView.IntegralHeight")));
        	this.SelectedKeysListBox.ItemHeight = ((int)(resources.GetObject("pkAvailableColumnsListView.ItemHeight")));
        	this.SelectedKeysListBox.Location = ((System.Drawing.Point)(resources.GetObject("pkAvailableColumnsListView.Location")));
        	this.SelectedKeysListBox.Name = "pkAvailableColumnsListView";
        	this.SelectedKeysListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pkAvailableColumnsListView.RightToLeft")));
        	this.SelectedKeysListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("pkAvailableColumnsListView.ScrollAlwaysVisible")));
        	this.SelectedKeysListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        	this.SelectedKeysListBox.Size = ((System.Drawing.Size)(resources.GetObject("pkAvailableColumnsListView.Size")));
        	this.SelectedKeysListBox.Sorted = true;
        	this.SelectedKeysListBox.TabIndex = ((int)(resources.GetObject("pkAvailableColumnsListView.TabIndex")));
        	this.SelectedKeysListBox.Visible = ((bool)(resources.GetObject("pkAvailableColumnsListView.Visible")));
        	// 
        	// KeyColumnsCaptionLabel
        	// 
        	this.KeyColumnsCaptionLabel.AccessibleDescription = ((string)(resources.GetObject("primaryKeySelectedColumnsLabel.AccessibleDescription")));
        	this.KeyColumnsCaptionLabel.AccessibleName = ((string)(resources.GetObject("primaryKeySelectedColumnsLabel.AccessibleName")));
        	this.KeyColumnsCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("primaryKeySelectedColumnsLabel.Anchor")));
        	this.KeyColumnsCaptionLabel.AutoSize = ((bool)(resources.GetObject("primaryKeySelectedColumnsLabel.AutoSize")));
        	this.KeyColumnsCaptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("primaryKeySelectedColumnsLabel.Dock")));
        	this.KeyColumnsCaptionLabel.Enabled = ((bool)(resources.GetObject("primaryKeySelectedColumnsLabel.Enabled")));
        	this.KeyColumnsCaptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("primaryKeySelectedColumnsLabel.Font")));
        	this.KeyColumnsCaptionLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("primaryKeySelectedColumnsLabel.Image")));
        	this.KeyColumnsCaptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("primaryKeySelectedColumnsLabel.ImageAlign")));
        	this.KeyColumnsCaptionLabel.ImageIndex = ((int)(resources.GetObject("primaryKeySelectedColumnsLabel.ImageIndex")));
        	this.KeyColumnsCaptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("primaryKeySelectedColumnsLabel.ImeMode")));
        	this.KeyColumnsCaptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("primaryKeySelectedColumnsLabel.Location")));
        	this.KeyColumnsCaptionLabel.Name = "primaryKeySelectedColumnsLabel";
        	this.KeyColumnsCaptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("primaryKeySelectedColumnsLabel.RightToLeft")));
        	this.KeyColumnsCaptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("primaryKeySelectedColumnsLabel.Size")));
        	this.KeyColumnsCaptionLabel.TabIndex = ((int)(resources.GetObject("primaryKeySelectedColumnsLabel.TabIndex")));
        	this.KeyColumnsCaptionLabel.Text = ((string)(resources.GetObject("primaryKeySelectedColumnsLabel.Text")));
        	this.KeyColumnsCaptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("primaryKeySelectedColumnsLabel.TextAlign")));
        	this.KeyColumnsCaptionLabel.Visible = ((bool)(resources.GetObject("primaryKeySelectedColumnsLabel.Visible")));
        	// 
        	// LengthTextBox
        	// 
        	this.LengthTextBox.AccessibleDescription = ((string)(resources.GetObject("primaryKeyNameTextBox.AccessibleDescription")));
        	this.LengthTextBox.AccessibleName = ((string)(resources.GetObject("primaryKeyNameTextBox.AccessibleName")));
        	this.LengthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("primaryKeyNameTextBox.Anchor")));
        	this.LengthTextBox.AutoSize = ((bool)(resources.GetObject("primaryKeyNameTextBox.AutoSize")));
        	this.LengthTextBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("primaryKeyNameTextBox.BackgroundImage")));
        	this.LengthTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("primaryKeyNameTextBox.Dock")));
        	this.LengthTextBox.Enabled = ((bool)(resources.GetObject("primaryKeyNameTextBox.Enabled")));
        	this.LengthTextBox.Font = ((System.Drawing.Font)(resources.GetObject("primaryKeyNameTextBox.Font")));
        	this.LengthTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("primaryKeyNameTextBox.ImeMode")));
        	this.LengthTextBox.Location = ((System.Drawing.Point)(resources.GetObject("primaryKeyNameTextBox.Location")));
        	this.LengthTextBox.MaxLength = ((int)(resources.GetObject("primaryKeyNameTextBox.MaxLength")));
        	this.LengthTextBox.Multiline = ((bool)(resources.GetObject("primaryKeyNameTextBox.Multiline")));
        	this.LengthTextBox.Name = "primaryKeyNameTextBox";
        	this.LengthTextBox.PasswordChar = ((char)(resources.GetObject("primaryKeyNameTextBox.PasswordChar")));
        	this.LengthTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("primaryKeyNameTextBox.RightToLeft")));
        	this.LengthTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("primaryKeyNameTextBox.ScrollBars")));
        	this.LengthTextBox.Size = ((System.Drawing.Size)(resources.GetObject("primaryKeyNameTextBox.Size")));
        	this.LengthTextBox.TabIndex = ((int)(resources.GetObject("primaryKeyNameTextBox.TabIndex")));
        	this.LengthTextBox.Text = ((string)(resources.GetObject("primaryKeyNameTextBox.Text")));
        	this.LengthTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("primaryKeyNameTextBox.TextAlign")));
        	this.LengthTextBox.Visible = ((bool)(resources.GetObject("primaryKeyNameTextBox.Visible")));
        	this.LengthTextBox.WordWrap = ((bool)(resources.GetObject("primaryKeyNameTextBox.WordWrap")));
        	// 
        	// EditColumnButton
        	// 
        	this.EditColumnButton.AccessibleDescription = ((string)(resources.GetObject("pkMoveDownButton.AccessibleDescription")));
        	this.EditColumnButton.AccessibleName = ((string)(resources.GetObject("pkMoveDownButton.AccessibleName")));
        	this.EditColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pkMoveDownButton.Anchor")));
        	this.EditColumnButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("pkMoveDownButton.BackgroundImage")));
        	this.EditColumnButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pkMoveDownButton.Dock")));
        	this.EditColumnButton.Enabled = ((bool)(resources.GetObject("pkMoveDownButton.Enabled")));
        	this.EditColumnButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("pkMoveDownButton.FlatStyle")));
        	this.EditColumnButton.Font = ((System.Drawing.Font)(resources.GetObject("pkMoveDownButton.Font")));
        	this.EditColumnButton.Image = ((global::System.Drawing.Image)(resources.GetObject("pkMoveDownButton.Image")));
        	this.EditColumnButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveDownButton.ImageAlign")));
        	this.EditColumnButton.ImageIndex = ((int)(resources.GetObject("pkMoveDownButton.ImageIndex")));
        	this.EditColumnButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pkMoveDownButton.ImeMode")));
        	this.EditColumnButton.Location = ((System.Drawing.Point)(resources.GetObject("pkMoveDownButton.Location")));
        	this.EditColumnButton.Name = "pkMoveDownButton";
        	this.EditColumnButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pkMoveDownButton.RightToLeft")));
        	this.EditColumnButton.Size = ((System.Drawing.Size)(resources.GetObject("pkMoveDownButton.Size")));
        	this.EditColumnButton.TabIndex = ((int)(resources.GetObject("pkMoveDownButton.TabIndex")));
        	this.EditColumnButton.Text = ((string)(resources.GetObject("pkMoveDownButton.Text")));
        	this.EditColumnButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveDownButton.TextAlign")));
        	this.EditColumnButton.Visible = ((bool)(resources.GetObject("pkMoveDownButton.Visible")));
        	this.EditColumnButton.Click += new System.EventHandler(this.OnMovePrimaryKeyColumnDown);
        	// 
        	// DeleteColumnButton
        	// 
        	this.DeleteColumnButton.AccessibleDescription = ((string)(resources.GetObject("pkMoveUpButton.AccessibleDescription")));
        	this.DeleteColumnButton.AccessibleName = ((string)(resources.GetObject("pkMoveUpButton.AccessibleName")));
        	this.DeleteColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pkMoveUpButton.Anchor")));
        	this.DeleteColumnButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("pkMoveUpButton.BackgroundImage")));
        	this.DeleteColumnButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pkMoveUpButton.Dock")));
        	this.DeleteColumnButton.Enabled = ((bool)(resources.GetObject("pkMoveUpButton.Enabled")));
        	this.DeleteColumnButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("pkMoveUpButton.FlatStyle")));
        	this.DeleteColumnButton.Font = ((System.Drawing.Font)(resources.GetObject("pkMoveUpButton.Font")));
        	this.DeleteColumnButton.Image = ((global::System.Drawing.Image)(resources.GetObject("pkMoveUpButton.Image")));
        	this.DeleteColumnButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveUpButton.ImageAlign")));
        	this.DeleteColumnButton.ImageIndex = ((int)(resources.GetObject("pkMoveUpButton.ImageIndex")));
        	this.DeleteColumnButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pkMoveUpButton.ImeMode")));
        	this.DeleteColumnButton.Location = ((System.Drawing.Point)(resources.GetObject("pkMoveUpButton.Location")));
        	this.DeleteColumnButton.Name = "pkMoveUpButton";
        	this.DeleteColumnButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pkMoveUpButton.RightToLeft")));
        	this.DeleteColumnButton.Size = ((System.Drawing.Size)(resources.GetObject("pkMoveUpButton.Size")));
        	this.DeleteColumnButton.TabIndex = ((int)(resources.GetObject("pkMoveUpButton.TabIndex")));
        	this.DeleteColumnButton.Text = ((string)(resources.GetObject("pkMoveUpButton.Text")));
        	this.DeleteColumnButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pkMoveUpButton.TextAlign")));
        	this.DeleteColumnButton.Visible = ((bool)(resources.GetObject("pkMoveUpButton.Visible")));
        	this.DeleteColumnButton.Click += new System.EventHandler(this.OnMovePrimaryKeyColumnUp);
        	// 
        	// SizeLabel
        	// 
        	this.SizeLabel.AccessibleDescription = ((string)(resources.GetObject("primaryKeyNameLabel.AccessibleDescription")));
        	this.SizeLabel.AccessibleName = ((string)(resources.GetObject("primaryKeyNameLabel.AccessibleName")));
        	this.SizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("primaryKeyNameLabel.Anchor")));
        	this.SizeLabel.AutoSize = ((bool)(resources.GetObject("primaryKeyNameLabel.AutoSize")));
        	this.SizeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("primaryKeyNameLabel.Dock")));
        	this.SizeLabel.Enabled = ((bool)(resources.GetObject("primaryKeyNameLabel.Enabled")));
        	this.SizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("primaryKeyNameLabel.Font")));
        	this.SizeLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("primaryKeyNameLabel.Image")));
        	this.SizeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("primaryKeyNameLabel.ImageAlign")));
        	this.SizeLabel.ImageIndex = ((int)(resources.GetObject("primaryKeyNameLabel.ImageIndex")));
        	this.SizeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("primaryKeyNameLabel.ImeMode")));
        	this.SizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("primaryKeyNameLabel.Location")));
        	this.SizeLabel.Name = "primaryKeyNameLabel";
        	this.SizeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("primaryKeyNameLabel.RightToLeft")));
        	this.SizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("primaryKeyNameLabel.Size")));
        	this.SizeLabel.TabIndex = ((int)(resources.GetObject("primaryKeyNameLabel.TabIndex")));
        	this.SizeLabel.Text = ((string)(resources.GetObject("primaryKeyNameLabel.Text")));
        	this.SizeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("primaryKeyNameLabel.TextAlign")));
        	this.SizeLabel.Visible = ((bool)(resources.GetObject("primaryKeyNameLabel.Visible")));
        	// 
        	// ConstraintPage
        	// 
        	this.ConstraintPage.AccessibleDescription = ((string)(resources.GetObject("uniqueKeysPage.AccessibleDescription")));
        	this.ConstraintPage.AccessibleName = ((string)(resources.GetObject("uniqueKeysPage.AccessibleName")));
        	this.ConstraintPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uniqueKeysPage.Anchor")));
        	this.ConstraintPage.AutoScroll = ((bool)(resources.GetObject("uniqueKeysPage.AutoScroll")));
        	this.ConstraintPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("uniqueKeysPage.AutoScrollMargin")));
        	this.ConstraintPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("uniqueKeysPage.AutoScrollMinSize")));
        	this.ConstraintPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("uniqueKeysPage.BackgroundImage")));
        	this.ConstraintPage.Controls.Add(this.TableListBox);
        	this.ConstraintPage.Controls.Add(this.SummaryLabel);
        	this.ConstraintPage.Controls.Add(this.ReferenceComboBox);
        	this.ConstraintPage.Controls.Add(this.ReferenceLabel);
        	this.ConstraintPage.Controls.Add(this.ReferenceDescriptionLabel);
        	this.ConstraintPage.Controls.Add(this.AddKeyColumnButton);
        	this.ConstraintPage.Controls.Add(this.RemoveKeyColumnButton);
        	this.ConstraintPage.Controls.Add(this.ApplyButton);
        	this.ConstraintPage.Controls.Add(this.CancelButton);
        	this.ConstraintPage.Controls.Add(this.ReferencedColumnsListBox);
        	this.ConstraintPage.Controls.Add(this.AddKeyButton);
        	this.ConstraintPage.Controls.Add(this.ClearAllButton);
        	this.ConstraintPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uniqueKeysPage.Dock")));
        	this.ConstraintPage.Enabled = ((bool)(resources.GetObject("uniqueKeysPage.Enabled")));
        	this.ConstraintPage.FinishButtonEnabled = global::ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
        	this.ConstraintPage.Font = ((System.Drawing.Font)(resources.GetObject("uniqueKeysPage.Font")));
        	this.ConstraintPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uniqueKeysPage.ImeMode")));
        	this.ConstraintPage.Location = ((System.Drawing.Point)(resources.GetObject("uniqueKeysPage.Location")));
        	this.ConstraintPage.Name = "uniqueKeysPage";
        	this.ConstraintPage.PageCaption = ((string)(resources.GetObject("uniqueKeysPage.PageCaption")));
        	this.ConstraintPage.PageDescription = ((string)(resources.GetObject("uniqueKeysPage.PageDescription")));
        	this.ConstraintPage.PageTitleBarText = ((string)(resources.GetObject("uniqueKeysPage.PageTitleBarText")));
        	this.ConstraintPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uniqueKeysPage.RightToLeft")));
        	this.ConstraintPage.Size = ((System.Drawing.Size)(resources.GetObject("uniqueKeysPage.Size")));
        	this.ConstraintPage.TabIndex = ((int)(resources.GetObject("uniqueKeysPage.TabIndex")));
        	this.ConstraintPage.Visible = ((bool)(resources.GetObject("uniqueKeysPage.Visible")));
        	this.ConstraintPage.BackButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnKeysPageNext);
        	this.ConstraintPage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnForeignKeyPageChanging);
        	// 
        	// TableListBox
        	// 
        	this.TableListBox.AccessibleDescription = ((string)(resources.GetObject("selectedUKColumns.AccessibleDescription")));
        	this.TableListBox.AccessibleName = ((string)(resources.GetObject("selectedUKColumns.AccessibleName")));
        	this.TableListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("selectedUKColumns.Anchor")));
        	this.TableListBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("selectedUKColumns.BackgroundImage")));
        	this.TableListBox.ColumnWidth = ((int)(resources.GetObject("selectedUKColumns.ColumnWidth")));
        	this.TableListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("selectedUKColumns.Dock")));
        	this.TableListBox.Enabled = ((bool)(resources.GetObject("selectedUKColumns.Enabled")));
        	this.TableListBox.Font = ((System.Drawing.Font)(resources.GetObject("selectedUKColumns.Font")));
        	this.TableListBox.HorizontalExtent = ((int)(resources.GetObject("selectedUKColumns.HorizontalExtent")));
        	this.TableListBox.HorizontalScrollbar = ((bool)(resources.GetObject("selectedUKColumns.HorizontalScrollbar")));
        	this.TableListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("selectedUKColumns.ImeMode")));
        	this.TableListBox.IntegralHeight = ((bool)(resources.GetObject("selectedUKColumns.IntegralHeight")));
        	this.TableListBox.ItemHeight = ((int)(resources.GetObject("selectedUKColumns.ItemHeight")));
        	this.TableListBox.Location = ((System.Drawing.Point)(resources.GetObject("selectedUKColumns.Location")));
        	this.TableListBox.Name = "selectedUKColumns";
        	this.TableListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("selectedUKColumns.RightToLeft")));
        	this.TableListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("selectedUKColumns.ScrollAlwaysVisible")));
        	this.TableListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        	this.TableListBox.Size = ((System.Drawing.Size)(resources.GetObject("selectedUKColumns.Size")));
        	this.TableListBox.TabIndex = ((int)(resources.GetObject("selectedUKColumns.TabIndex")));
        	this.TableListBox.Visible = ((bool)(resources.GetObject("selectedUKColumns.Visible")));
        	// 
        	// SummaryLabel
        	// 
        	this.SummaryLabel.AccessibleDescription = ((string)(resources.GetObject("uniqueKeysLabel.AccessibleDescription")));
        	this.SummaryLabel.AccessibleName = ((string)(resources.GetObject("uniqueKeysLabel.AccessibleName")));
        	this.SummaryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uniqueKeysLabel.Anchor")));
        	this.SummaryLabel.AutoSize = ((bool)(resources.GetObject("uniqueKeysLabel.AutoSize")));
        	this.SummaryLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uniqueKeysLabel.Dock")));
        	this.SummaryLabel.Enabled = ((bool)(resources.GetObject("uniqueKeysLabel.Enabled")));
        	this.SummaryLabel.Font = ((System.Drawing.Font)(resources.GetObject("uniqueKeysLabel.Font")));
        	this.SummaryLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("uniqueKeysLabel.Image")));
        	this.SummaryLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueKeysLabel.ImageAlign")));
        	this.SummaryLabel.ImageIndex = ((int)(resources.GetObject("uniqueKeysLabel.ImageIndex")));
        	this.SummaryLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uniqueKeysLabel.ImeMode")));
        	this.SummaryLabel.Location = ((System.Drawing.Point)(resources.GetObject("uniqueKeysLabel.Location")));
        	this.SummaryLabel.Name = "uniqueKeysLabel";
        	this.SummaryLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uniqueKeysLabel.RightToLeft")));
        	this.SummaryLabel.Size = ((System.Drawing.Size)(resources.GetObject("uniqueKeysLabel.Size")));
        	this.SummaryLabel.TabIndex = ((int)(resources.GetObject("uniqueKeysLabel.TabIndex")));
        	this.SummaryLabel.Text = ((string)(resources.GetObject("uniqueKeysLabel.Text")));
        	this.SummaryLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueKeysLabel.TextAlign")));
        	this.SummaryLabel.Visible = ((bool)(resources.GetObject("uniqueKeysLabel.Visible")));
        	// 
        	// ReferenceComboBox
        	// 
        	this.ReferenceComboBox.AccessibleDescription = ((string)(resources.GetObject("uniqueKeysComboBox.AccessibleDescription")));
        	this.ReferenceComboBox.AccessibleName = ((string)(resources.GetObject("uniqueKeysComboBox.AccessibleName")));
        	this.ReferenceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uniqueKeysComboBox.Anchor")));
        	this.ReferenceComboBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("uniqueKeysComboBox.BackgroundImage")));
        	this.ReferenceComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uniqueKeysComboBox.Dock")));
        	this.ReferenceComboBox.Enabled = ((bool)(resources.GetObject("uniqueKeysComboBox.Enabled")));
        	this.ReferenceComboBox.Font = ((System.Drawing.Font)(resources.GetObject("uniqueKeysComboBox.Font")));
        	this.ReferenceComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uniqueKeysComboBox.ImeMode")));
        	this.ReferenceComboBox.IntegralHeight = ((bool)(resources.GetObject("uniqueKeysComboBox.IntegralHeight")));
        	this.ReferenceComboBox.ItemHeight = ((int)(resources.GetObject("uniqueKeysComboBox.ItemHeight")));
        	this.ReferenceComboBox.Location = ((System.Drawing.Point)(resources.GetObject("uniqueKeysComboBox.Location")));
        	this.ReferenceComboBox.MaxDropDownItems = ((int)(resources.GetObject("uniqueKeysComboBox.MaxDropDownItems")));
        	this.ReferenceComboBox.MaxLength = ((int)(resources.GetObject("uniqueKeysComboBox.MaxLength")));
        	this.ReferenceComboBox.Name = "uniqueKeysComboBox";
        	this.ReferenceComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uniqueKeysComboBox.RightToLeft")));
        	this.ReferenceComboBox.Size = ((System.Drawing.Size)(resources.GetObject("uniqueKeysComboBox.Size")));
        	this.ReferenceComboBox.TabIndex = ((int)(resources.GetObject("uniqueKeysComboBox.TabIndex")));
        	this.ReferenceComboBox.Text = ((string)(resources.GetObject("uniqueKeysComboBox.Text")));
        	this.ReferenceComboBox.Visible = ((bool)(resources.GetObject("uniqueKeysComboBox.Visible")));
        	this.ReferenceComboBox.SelectedIndexChanged += new System.EventHandler(this.OnKeySelectionChanged);
        	this.ReferenceComboBox.Enter += new System.EventHandler(this.OnKeyNameTextChanged);
        	// 
        	// ReferenceLabel
        	// 
        	this.ReferenceLabel.AccessibleDescription = ((string)(resources.GetObject("uKSelectedColumnsLabel.AccessibleDescription")));
        	this.ReferenceLabel.AccessibleName = ((string)(resources.GetObject("uKSelectedColumnsLabel.AccessibleName")));
        	this.ReferenceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uKSelectedColumnsLabel.Anchor")));
        	this.ReferenceLabel.AutoSize = ((bool)(resources.GetObject("uKSelectedColumnsLabel.AutoSize")));
        	this.ReferenceLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uKSelectedColumnsLabel.Dock")));
        	this.ReferenceLabel.Enabled = ((bool)(resources.GetObject("uKSelectedColumnsLabel.Enabled")));
        	this.ReferenceLabel.Font = ((System.Drawing.Font)(resources.GetObject("uKSelectedColumnsLabel.Font")));
        	this.ReferenceLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("uKSelectedColumnsLabel.Image")));
        	this.ReferenceLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uKSelectedColumnsLabel.ImageAlign")));
        	this.ReferenceLabel.ImageIndex = ((int)(resources.GetObject("uKSelectedColumnsLabel.ImageIndex")));
        	this.ReferenceLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uKSelectedColumnsLabel.ImeMode")));
        	this.ReferenceLabel.Location = ((System.Drawing.Point)(resources.GetObject("uKSelectedColumnsLabel.Location")));
        	this.ReferenceLabel.Name = "uKSelectedColumnsLabel";
        	this.ReferenceLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uKSelectedColumnsLabel.RightToLeft")));
        	this.ReferenceLabel.Size = ((System.Drawing.Size)(resources.GetObject("uKSelectedColumnsLabel.Size")));
        	this.ReferenceLabel.TabIndex = ((int)(resources.GetObject("uKSelectedColumnsLabel.TabIndex")));
        	this.ReferenceLabel.Text = ((string)(resources.GetObject("uKSelectedColumnsLabel.Text")));
        	this.ReferenceLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uKSelectedColumnsLabel.TextAlign")));
        	this.ReferenceLabel.Visible = ((bool)(resources.GetObject("uKSelectedColumnsLabel.Visible")));
        	// 
        	// ReferenceDescriptionLabel
        	// 
        	this.ReferenceDescriptionLabel.AccessibleDescription = ((string)(resources.GetObject("uKAvailableColumnsLabel.AccessibleDescription")));
        	this.ReferenceDescriptionLabel.AccessibleName = ((string)(resources.GetObject("uKAvailableColumnsLabel.AccessibleName")));
        	this.ReferenceDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uKAvailableColumnsLabel.Anchor")));
        	this.ReferenceDescriptionLabel.AutoSize = ((bool)(resources.GetObject("uKAvailableColumnsLabel.AutoSize")));
        	this.ReferenceDescriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uKAvailableColumnsLabel.Dock")));
        	this.ReferenceDescriptionLabel.Enabled = ((bool)(resources.GetObject("uKAvailableColumnsLabel.Enabled")));
        	this.ReferenceDescriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("uKAvailableColumnsLabel.Font")));
        	this.ReferenceDescriptionLabel.Image = ((global::System.Drawing.Image)(resources.GetObject("uKAvailableColumnsLabel.Image")));
        	this.ReferenceDescriptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uKAvailableColumnsLabel.ImageAlign")));
        	this.ReferenceDescriptionLabel.ImageIndex = ((int)(resources.GetObject("uKAvailableColumnsLabel.ImageIndex")));
        	this.ReferenceDescriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uKAvailableColumnsLabel.ImeMode")));
        	this.ReferenceDescriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("uKAvailableColumnsLabel.Location")));
        	this.ReferenceDescriptionLabel.Name = "uKAvailableColumnsLabel";
        	this.ReferenceDescriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uKAvailableColumnsLabel.RightToLeft")));
        	this.ReferenceDescriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("uKAvailableColumnsLabel.Size")));
        	this.ReferenceDescriptionLabel.TabIndex = ((int)(resources.GetObject("uKAvailableColumnsLabel.TabIndex")));
        	this.ReferenceDescriptionLabel.Text = ((string)(resources.GetObject("uKAvailableColumnsLabel.Text")));
        	this.ReferenceDescriptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uKAvailableColumnsLabel.TextAlign")));
        	this.ReferenceDescriptionLabel.Visible = ((bool)(resources.GetObject("uKAvailableColumnsLabel.Visible")));
        	// 
        	// AddKeyColumnButton
        	// 
        	this.AddKeyColumnButton.AccessibleDescription = ((string)(resources.GetObject("ukMoveDownButton.AccessibleDescription")));
        	this.AddKeyColumnButton.AccessibleName = ((string)(resources.GetObject("ukMoveDownButton.AccessibleName")));
        	this.AddKeyColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ukMoveDownButton.Anchor")));
        	this.AddKeyColumnButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ukMoveDownButton.BackgroundImage")));
        	this.AddKeyColumnButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ukMoveDownButton.Dock")));
        	this.AddKeyColumnButton.Enabled = ((bool)(resources.GetObject("ukMoveDownButton.Enabled")));
        	this.AddKeyColumnButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ukMoveDownButton.FlatStyle")));
        	this.AddKeyColumnButton.Font = ((System.Drawing.Font)(resources.GetObject("ukMoveDownButton.Font")));
        	this.AddKeyColumnButton.Image = ((global::System.Drawing.Image)(resources.GetObject("ukMoveDownButton.Image")));
        	this.AddKeyColumnButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukMoveDownButton.ImageAlign")));
        	this.AddKeyColumnButton.ImageIndex = ((int)(resources.GetObject("ukMoveDownButton.ImageIndex")));
        	this.AddKeyColumnButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ukMoveDownButton.ImeMode")));
        	this.AddKeyColumnButton.Location = ((System.Drawing.Point)(resources.GetObject("ukMoveDownButton.Location")));
        	this.AddKeyColumnButton.Name = "ukMoveDownButton";
        	this.AddKeyColumnButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ukMoveDownButton.RightToLeft")));
        	this.AddKeyColumnButton.Size = ((System.Drawing.Size)(resources.GetObject("ukMoveDownButton.Size")));
        	this.AddKeyColumnButton.TabIndex = ((int)(resources.GetObject("ukMoveDownButton.TabIndex")));
        	this.AddKeyColumnButton.Text = ((string)(resources.GetObject("ukMoveDownButton.Text")));
        	this.AddKeyColumnButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukMoveDownButton.TextAlign")));
        	this.AddKeyColumnButton.Visible = ((bool)(resources.GetObject("ukMoveDownButton.Visible")));
        	this.AddKeyColumnButton.Click += new System.EventHandler(this.OnMoveUniqueColumnDown);
        	// 
        	// RemoveKeyColumnButton
        	// 
        	this.RemoveKeyColumnButton.AccessibleDescription = ((string)(resources.GetObject("ukMoveUpButton.AccessibleDescription")));
        	this.RemoveKeyColumnButton.AccessibleName = ((string)(resources.GetObject("ukMoveUpButton.AccessibleName")));
        	this.RemoveKeyColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ukMoveUpButton.Anchor")));
        	this.RemoveKeyColumnButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ukMoveUpButton.BackgroundImage")));
        	this.RemoveKeyColumnButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ukMoveUpButton.Dock")));
        	this.RemoveKeyColumnButton.Enabled = ((bool)(resources.GetObject("ukMoveUpButton.Enabled")));
        	this.RemoveKeyColumnButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ukMoveUpButton.FlatStyle")));
        	this.RemoveKeyColumnButton.Font = ((System.Drawing.Font)(resources.GetObject("ukMoveUpButton.Font")));
        	this.RemoveKeyColumnButton.Image = ((global::System.Drawing.Image)(resources.GetObject("ukMoveUpButton.Image")));
        	this.RemoveKeyColumnButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukMoveUpButton.ImageAlign")));
        	this.RemoveKeyColumnButton.ImageIndex = ((int)(resources.GetObject("ukMoveUpButton.ImageIndex")));
        	this.RemoveKeyColumnButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ukMoveUpButton.ImeMode")));
        	this.RemoveKeyColumnButton.Location = ((System.Drawing.Point)(resources.GetObject("ukMoveUpButton.Location")));
        	this.RemoveKeyColumnButton.Name = "ukMoveUpButton";
        	this.RemoveKeyColumnButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ukMoveUpButton.RightToLeft")));
        	this.RemoveKeyColumnButton.Size = ((System.Drawing.Size)(resources.GetObject("ukMoveUpButton.Size")));
        	this.RemoveKeyColumnButton.TabIndex = ((int)(resources.GetObject("ukMoveUpButton.TabIndex")));
        	this.RemoveKeyColumnButton.Text = ((string)(resources.GetObject("ukMoveUpButton.Text")));
        	this.RemoveKeyColumnButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukMoveUpButton.TextAlign")));
        	this.RemoveKeyColumnButton.Visible = ((bool)(resources.GetObject("ukMoveUpButton.Visible")));
        	this.RemoveKeyColumnButton.Click += new System.EventHandler(this.OnMoveUniqueColumnUp);
        	// 
        	// ApplyButton
        	// 
        	this.ApplyButton.AccessibleDescription = ((string)(resources.GetObject("ukmoveLeftButton.AccessibleDescription")));
        	this.ApplyButton.AccessibleName = ((string)(resources.GetObject("ukmoveLeftButton.AccessibleName")));
        	this.ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ukmoveLeftButton.Anchor")));
        	this.ApplyButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ukmoveLeftButton.BackgroundImage")));
        	this.ApplyButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ukmoveLeftButton.Dock")));
        	this.ApplyButton.Enabled = ((bool)(resources.GetObject("ukmoveLeftButton.Enabled")));
        	this.ApplyButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ukmoveLeftButton.FlatStyle")));
        	this.ApplyButton.Font = ((System.Drawing.Font)(resources.GetObject("ukmoveLeftButton.Font")));
        	this.ApplyButton.Image = ((global::System.Drawing.Image)(resources.GetObject("ukmoveLeftButton.Image")));
        	this.ApplyButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukmoveLeftButton.ImageAlign")));
        	this.ApplyButton.ImageIndex = ((int)(resources.GetObject("ukmoveLeftButton.ImageIndex")));
        	this.ApplyButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ukmoveLeftButton.ImeMode")));
        	this.ApplyButton.Location = ((System.Drawing.Point)(resources.GetObject("ukmoveLeftButton.Location")));
        	this.ApplyButton.Name = "ukmoveLeftButton";
        	this.ApplyButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ukmoveLeftButton.RightToLeft")));
        	this.ApplyButton.Size = ((System.Drawing.Size)(resources.GetObject("ukmoveLeftButton.Size")));
        	this.ApplyButton.TabIndex = ((int)(resources.GetObject("ukmoveLeftButton.TabIndex")));
        	this.ApplyButton.Text = ((string)(resources.GetObject("ukmoveLeftButton.Text")));
        	this.ApplyButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukmoveLeftButton.TextAlign")));
        	this.ApplyButton.Visible = ((bool)(resources.GetObject("ukmoveLeftButton.Visible")));
        	this.ApplyButton.Click += new System.EventHandler(this.OnRemoveUniqueColumns);
        	// 
        	// CancelButton
        	// 
        	this.CancelButton.AccessibleDescription = ((string)(resources.GetObject("ukMoveRightButton.AccessibleDescription")));
        	this.CancelButton.AccessibleName = ((string)(resources.GetObject("ukMoveRightButton.AccessibleName")));
        	this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ukMoveRightButton.Anchor")));
        	this.CancelButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ukMoveRightButton.BackgroundImage")));
        	this.CancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ukMoveRightButton.Dock")));
        	this.CancelButton.Enabled = ((bool)(resources.GetObject("ukMoveRightButton.Enabled")));
        	this.CancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ukMoveRightButton.FlatStyle")));
        	this.CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("ukMoveRightButton.Font")));
        	this.CancelButton.Image = ((global::System.Drawing.Image)(resources.GetObject("ukMoveRightButton.Image")));
        	this.CancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukMoveRightButton.ImageAlign")));
        	this.CancelButton.ImageIndex = ((int)(resources.GetObject("ukMoveRightButton.ImageIndex")));
        	this.CancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ukMoveRightButton.ImeMode")));
        	this.CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("ukMoveRightButton.Location")));
        	this.CancelButton.Name = "ukMoveRightButton";
        	this.CancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ukMoveRightButton.RightToLeft")));
        	this.CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("ukMoveRightButton.Size")));
        	this.CancelButton.TabIndex = ((int)(resources.GetObject("ukMoveRightButton.TabIndex")));
        	this.CancelButton.Text = ((string)(resources.GetObject("ukMoveRightButton.Text")));
        	this.CancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ukMoveRightButton.TextAlign")));
        	this.CancelButton.Visible = ((bool)(resources.GetObject("ukMoveRightButton.Visible")));
        	this.CancelButton.Click += new System.EventHandler(this.OnAddUniqueColumns);
        	// 
        	// ReferencedColumnsListBox
        	// 
        	this.ReferencedColumnsListBox.AccessibleDescription = ((string)(resources.GetObject("ukAvailableColumnsListView.AccessibleDescription")));
        	this.ReferencedColumnsListBox.AccessibleName = ((string)(resources.GetObject("ukAvailableColumnsListView.AccessibleName")));
        	this.ReferencedColumnsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ukAvailableColumnsListView.Anchor")));
        	this.ReferencedColumnsListBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ukAvailableColumnsListView.BackgroundImage")));
        	this.ReferencedColumnsListBox.ColumnWidth = ((int)(resources.GetObject("ukAvailableColumnsListView.ColumnWidth")));
        	this.ReferencedColumnsListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ukAvailableColumnsListView.Dock")));
        	this.ReferencedColumnsListBox.Enabled = ((bool)(resources.GetObject("ukAvailableColumnsListView.Enabled")));
        	this.ReferencedColumnsListBox.Font = ((System.Drawing.Font)(resources.GetObject("ukAvailableColumnsListView.Font")));
        	this.ReferencedColumnsListBox.HorizontalExtent = ((int)(resources.GetObject("ukAvailableColumnsListView.HorizontalExtent")));
        	this.ReferencedColumnsListBox.HorizontalScrollbar = ((bool)(resources.GetObject("ukAvailableColumnsListView.HorizontalScrollbar")));
        	this.ReferencedColumnsListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ukAvailableColumnsListView.ImeMode")));
        	this.ReferencedColumnsListBox.IntegralHeight = ((bool)(resources.GetObject("ukAvailableColumnsListView.IntegralHeight")));
        	this.ReferencedColumnsListBox.ItemHeight = ((int)(resources.GetObject("ukAvailableColumnsListView.ItemHeight")));
        	this.ReferencedColumnsListBox.Location = ((System.Drawing.Point)(resources.GetObject("ukAvailableColumnsListView.Location")));
        	this.ReferencedColumnsListBox.Name = "ukAvailableColumnsListView";
        	this.ReferencedColumnsListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ukAvailableColumnsListView.RightToLeft")));
        	this.ReferencedColumnsListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("ukAvailableColumnsListView.ScrollAlwaysVisible")));
        	this.ReferencedColumnsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        	this.ReferencedColumnsListBox.Size = ((System.Drawing.Size)(resources.GetObject("ukAvailableColumnsListView.Size")));
        	this.ReferencedColumnsListBox.Sorted = true;
        	this.ReferencedColumnsListBox.TabIndex = ((int)(resources.GetObject("ukAvailableColumnsListView.TabIndex")));
        	this.ReferencedColumnsListBox.Visible = ((bool)(resources.GetObject("ukAvailableColumnsListView.Visible")));
        	// 
        	// AddKeyButton
        	// 
        	this.AddKeyButton.AccessibleDescription = ((string)(resources.GetObject("uniqueKeysRemoveButton.AccessibleDescription")));
        	this.AddKeyButton.AccessibleName = ((string)(resources.GetObject("uniqueKeysRemoveButton.AccessibleName")));
        	this.AddKeyButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uniqueKeysRemoveButton.Anchor")));
        	this.AddKeyButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("uniqueKeysRemoveButton.BackgroundImage")));
        	this.AddKeyButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uniqueKeysRemoveButton.Dock")));
        	this.AddKeyButton.Enabled = ((bool)(resources.GetObject("uniqueKeysRemoveButton.Enabled")));
        	this.AddKeyButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("uniqueKeysRemoveButton.FlatStyle")));
        	this.AddKeyButton.Font = ((System.Drawing.Font)(resources.GetObject("uniqueKeysRemoveButton.Font")));
        	this.AddKeyButton.Image = ((global::System.Drawing.Image)(resources.GetObject("uniqueKeysRemoveButton.Image")));
        	this.AddKeyButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueKeysRemoveButton.ImageAlign")));
        	this.AddKeyButton.ImageIndex = ((int)(resources.GetObject("uniqueKeysRemoveButton.ImageIndex")));
        	this.AddKeyButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uniqueKeysRemoveButton.ImeMode")));
        	this.AddKeyButton.Location = ((System.Drawing.Point)(resources.GetObject("uniqueKeysRemoveButton.Location")));
        	this.AddKeyButton.Name = "uniqueKeysRemoveButton";
        	this.AddKeyButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uniqueKeysRemoveButton.RightToLeft")));
        	this.AddKeyButton.Size = ((System.Drawing.Size)(resources.GetObject("uniqueKeysRemoveButton.Size")));
        	this.AddKeyButton.TabIndex = ((int)(resources.GetObject("uniqueKeysRemoveButton.TabIndex")));
        	this.AddKeyButton.Text = ((string)(resources.GetObject("uniqueKeysRemoveButton.Text")));
        	this.AddKeyButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueKeysRemoveButton.TextAlign")));
        	this.AddKeyButton.Visible = ((bool)(resources.GetObject("uniqueKeysRemoveButton.Visible")));
        	this.AddKeyButton.Click += new System.EventHandler(this.OnRemoveKey);
        	// 
        	// ClearAllButton
        	// 
        	this.ClearAllButton.AccessibleDescription = ((string)(resources.GetObject("uniqueKeysAddButton.AccessibleDescription")));
        	this.ClearAllButton.AccessibleName = ((string)(resources.GetObject("uniqueKeysAddButton.AccessibleName")));
        	this.ClearAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uniqueKeysAddButton.Anchor")));
        	this.ClearAllButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("uniqueKeysAddButton.BackgroundImage")));
        	this.ClearAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uniqueKeysAddButton.Dock")));
        	this.ClearAllButton.Enabled = ((bool)(resources.GetObject("uniqueKeysAddButton.Enabled")));
        	this.ClearAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("uniqueKeysAddButton.FlatStyle")));
        	this.ClearAllButton.Font = ((System.Drawing.Font)(resources.GetObject("uniqueKeysAddButton.Font")));
        	this.ClearAllButton.Image = ((global::System.Drawing.Image)(resources.GetObject("uniqueKeysAddButton.Image")));
        	this.ClearAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueKeysAddButton.ImageAlign")));
        	this.ClearAllButton.ImageIndex = ((int)(resources.GetObject("uniqueKeysAddButton.ImageIndex")));
        	this.ClearAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uniqueKeysAddButton.ImeMode")));
        	this.ClearAllButton.Location = ((System.Drawing.Point)(resources.GetObject("uniqueKeysAddButton.Location")));
        	this.ClearAllButton.Name = "uniqueKeysAddButton";
        	this.ClearAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uniqueKeysAddButton.RightToLeft")));
        	this.ClearAllButton.Size = ((System.Drawing.Size)(resources.GetObject("uniqueKeysAddButton.Size")));
        	this.ClearAllButton.TabIndex = ((int)(resources.GetObject("uniqueKeysAddButton.TabIndex")));
        	this.ClearAllButton.Text = ((string)(resources.GetObject("uniqueKeysAddButton.Text")));
        	this.ClearAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("uniqueKeysAddButton.TextAlign")));
        	this.ClearAllButton.Visible = ((bool)(resources.GetObject("uniqueKeysAddButton.Visible")));
        	this.ClearAllButton.Click += new System.EventHandler(this.OnKeysPageEntered);
        	// 
        	// IndexPage
        	// 
        	this.IndexPage.AccessibleDescription = ((string)(resources.GetObject("foreignKeysPage.AccessibleDescription")));
        	this.IndexPage.AccessibleName = ((string)(resources.GetObject("foreignKeysPage.AccessibleName")));
        	this.IndexPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("foreignKeysPage.Anchor")));
        	this.IndexPage.AutoScroll = ((bool)(resources.GetObject("foreignKeysPage.AutoScroll")));
        	this.IndexPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("foreignKeysPage.AutoScrollMargin")));
        	this.IndexPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("foreignKeysPage.AutoScrollMinSize")));
        	this.IndexPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("foreignKeysPage.BackgroundImage")));
        	this.IndexPage.Controls.Add(this.ForeignKeyWidget);
        	this.IndexPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("foreignKeysPage.Dock")));
        	this.IndexPage.Enabled = ((bool)(resources.GetObject("foreignKeysPage.Enabled")));
        	this.IndexPage.FinishButtonEnabled = global::ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
        	this.IndexPage.Font = ((System.Drawing.Font)(resources.GetObject("foreignKeysPage.Font")));
        	this.IndexPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("foreignKeysPage.ImeMode")));
        	this.IndexPage.Location = ((System.Drawing.Point)(resources.GetObject("foreignKeysPage.Location")));
        	this.IndexPage.Name = "foreignKeysPage";
        	this.IndexPage.PageCaption = ((string)(resources.GetObject("foreignKeysPage.PageCaption")));
        	this.IndexPage.PageDescription = ((string)(resources.GetObject("foreignKeysPage.PageDescription")));
        	this.IndexPage.PageTitleBarText = ((string)(resources.GetObject("foreignKeysPage.PageTitleBarText")));
        	this.IndexPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("foreignKeysPage.RightToLeft")));
        	this.IndexPage.Size = ((System.Drawing.Size)(resources.GetObject("foreignKeysPage.Size")));
        	this.IndexPage.TabIndex = ((int)(resources.GetObject("foreignKeysPage.TabIndex")));
        	this.IndexPage.Visible = ((bool)(resources.GetObject("foreignKeysPage.Visible")));
        	this.IndexPage.BackButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageShowing);
        	this.IndexPage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageFinishing2);
        	// 
        	// ForeignKeyWidget
        	// 
        	this.ForeignKeyWidget.AccessibleDescription = ((string)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.AccessibleDescription")));
        	this.ForeignKeyWidget.AccessibleName = ((string)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.AccessibleName")));
        	this.ForeignKeyWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.Anchor")));
        	this.ForeignKeyWidget.AutoScroll = ((bool)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.AutoScroll")));
        	this.ForeignKeyWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.AutoScrollMargin")));
        	this.ForeignKeyWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.AutoScrollMinSize")));
        	this.ForeignKeyWidget.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.BackgroundImage")));
        	this.ForeignKeyWidget.ConnectionStringXML = null;
        	this.ForeignKeyWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.Dock")));
        	this.ForeignKeyWidget.Enabled = ((bool)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.Enabled")));
        	this.ForeignKeyWidget.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.Font")));
        	this.ForeignKeyWidget.GridTableColumns = null;
        	this.ForeignKeyWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.ImeMode")));
        	this.ForeignKeyWidget.InDesignerMode = false;
        	this.ForeignKeyWidget.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.Location")));
        	this.ForeignKeyWidget.MasterModelDOM = null;
        	this.ForeignKeyWidget.ModelDOMXpath = null;
        	this.ForeignKeyWidget.Name = "ibmvsDb2ForeignKeyWidget1";
        	this.ForeignKeyWidget.ParentTableName = null;
        	this.ForeignKeyWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.RightToLeft")));
        	this.ForeignKeyWidget.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.Size")));
        	this.ForeignKeyWidget.TabIndex = ((int)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.TabIndex")));
        	this.ForeignKeyWidget.UIManager = null;
        	this.ForeignKeyWidget.Value = null;
        	this.ForeignKeyWidget.Visible = ((bool)(resources.GetObject("ibmvsDb2ForeignKeyWidget1.Visible")));
        	this.ForeignKeyWidget.OnAdvancedOptionBtnClick += new global::IBM.Data.Tools.Widgets.IBMVSDb2ForeignKeyWidget.IBMVSForeignKeyEvent(this.OnEditForeignKeyClick);
        	// 
        	// SummaryPage
        	// 
        	this.SummaryPage.AccessibleDescription = ((string)(resources.GetObject("scriptOptionsPage.AccessibleDescription")));
        	this.SummaryPage.AccessibleName = ((string)(resources.GetObject("scriptOptionsPage.AccessibleName")));
        	this.SummaryPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scriptOptionsPage.Anchor")));
        	this.SummaryPage.AutoScroll = ((bool)(resources.GetObject("scriptOptionsPage.AutoScroll")));
        	this.SummaryPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("scriptOptionsPage.AutoScrollMargin")));
        	this.SummaryPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("scriptOptionsPage.AutoScrollMinSize")));
        	this.SummaryPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("scriptOptionsPage.BackgroundImage")));
        	this.SummaryPage.Controls.Add(this.ScriptOptionsWidget);
        	this.SummaryPage.Controls.Add(this.PreviewButton);
        	this.SummaryPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scriptOptionsPage.Dock")));
        	this.SummaryPage.Enabled = ((bool)(resources.GetObject("scriptOptionsPage.Enabled")));
        	this.SummaryPage.FinishButtonEnabled = global::ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
        	this.SummaryPage.Font = ((System.Drawing.Font)(resources.GetObject("scriptOptionsPage.Font")));
        	this.SummaryPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scriptOptionsPage.ImeMode")));
        	this.SummaryPage.Location = ((System.Drawing.Point)(resources.GetObject("scriptOptionsPage.Location")));
        	this.SummaryPage.Name = "scriptOptionsPage";
        	this.SummaryPage.PageCaption = ((string)(resources.GetObject("scriptOptionsPage.PageCaption")));
        	this.SummaryPage.PageDescription = ((string)(resources.GetObject("scriptOptionsPage.PageDescription")));
        	this.SummaryPage.PageTitleBarText = ((string)(resources.GetObject("scriptOptionsPage.PageTitleBarText")));
        	this.SummaryPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scriptOptionsPage.RightToLeft")));
        	this.SummaryPage.Size = ((System.Drawing.Size)(resources.GetObject("scriptOptionsPage.Size")));
        	this.SummaryPage.TabIndex = ((int)(resources.GetObject("scriptOptionsPage.TabIndex")));
        	this.SummaryPage.Visible = ((bool)(resources.GetObject("scriptOptionsPage.Visible")));
        	this.SummaryPage.BackButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageHidden);
        	this.SummaryPage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnPageClosing);
        	// 
        	// ScriptOptionsWidget
        	// 
        	this.ScriptOptionsWidget.AccessibleDescription = ((string)(resources.GetObject("scriptOptionWidget.AccessibleDescription")));
        	this.ScriptOptionsWidget.AccessibleName = ((string)(resources.GetObject("scriptOptionWidget.AccessibleName")));
        	this.ScriptOptionsWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scriptOptionWidget.Anchor")));
        	this.ScriptOptionsWidget.AutoScroll = ((bool)(resources.GetObject("scriptOptionWidget.AutoScroll")));
        	this.ScriptOptionsWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("scriptOptionWidget.AutoScrollMargin")));
        	this.ScriptOptionsWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("scriptOptionWidget.AutoScrollMinSize")));
        	this.ScriptOptionsWidget.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("scriptOptionWidget.BackgroundImage")));
        	this.ScriptOptionsWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scriptOptionWidget.Dock")));
        	this.ScriptOptionsWidget.Enabled = ((bool)(resources.GetObject("scriptOptionWidget.Enabled")));
        	this.ScriptOptionsWidget.Font = ((System.Drawing.Font)(resources.GetObject("scriptOptionWidget.Font")));
        	this.ScriptOptionsWidget.HideGenDropStmntCheckBox = false;
        	this.ScriptOptionsWidget.HideGrantPermStmntCheckBox = false;
        	this.ScriptOptionsWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scriptOptionWidget.ImeMode")));
        	this.ScriptOptionsWidget.Location = ((System.Drawing.Point)(resources.GetObject("scriptOptionWidget.Location")));
        	this.ScriptOptionsWidget.MasterModelDOM = null;
        	this.ScriptOptionsWidget.ModelDOMXpath = null;
        	this.ScriptOptionsWidget.Name = "scriptOptionWidget";
        	this.ScriptOptionsWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scriptOptionWidget.RightToLeft")));
        	this.ScriptOptionsWidget.Size = ((System.Drawing.Size)(resources.GetObject("scriptOptionWidget.Size")));
        	this.ScriptOptionsWidget.TabIndex = ((int)(resources.GetObject("scriptOptionWidget.TabIndex")));
        	this.ScriptOptionsWidget.UIManager = null;
        	this.ScriptOptionsWidget.Value = null;
        	this.ScriptOptionsWidget.Visible = ((bool)(resources.GetObject("scriptOptionWidget.Visible")));
        	// 
        	// PreviewButton
        	// 
        	this.PreviewButton.AccessibleDescription = ((string)(resources.GetObject("checkConstraintsButton.AccessibleDescription")));
        	this.PreviewButton.AccessibleName = ((string)(resources.GetObject("checkConstraintsButton.AccessibleName")));
        	this.PreviewButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkConstraintsButton.Anchor")));
        	this.PreviewButton.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("checkConstraintsButton.BackgroundImage")));
        	this.PreviewButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkConstraintsButton.Dock")));
        	this.PreviewButton.Enabled = ((bool)(resources.GetObject("checkConstraintsButton.Enabled")));
        	this.PreviewButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkConstraintsButton.FlatStyle")));
        	this.PreviewButton.Font = ((System.Drawing.Font)(resources.GetObject("checkConstraintsButton.Font")));
        	this.PreviewButton.Image = ((global::System.Drawing.Image)(resources.GetObject("checkConstraintsButton.Image")));
        	this.PreviewButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsButton.ImageAlign")));
        	this.PreviewButton.ImageIndex = ((int)(resources.GetObject("checkConstraintsButton.ImageIndex")));
        	this.PreviewButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkConstraintsButton.ImeMode")));
        	this.PreviewButton.Location = ((System.Drawing.Point)(resources.GetObject("checkConstraintsButton.Location")));
        	this.PreviewButton.Name = "checkConstraintsButton";
        	this.PreviewButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkConstraintsButton.RightToLeft")));
        	this.PreviewButton.Size = ((System.Drawing.Size)(resources.GetObject("checkConstraintsButton.Size")));
        	this.PreviewButton.TabIndex = ((int)(resources.GetObject("checkConstraintsButton.TabIndex")));
        	this.PreviewButton.Text = ((string)(resources.GetObject("checkConstraintsButton.Text")));
        	this.PreviewButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkConstraintsButton.TextAlign")));
        	this.PreviewButton.Visible = ((bool)(resources.GetObject("checkConstraintsButton.Visible")));
        	this.PreviewButton.Click += new System.EventHandler(this.OnShowColumnDialog);
        	// 
        	// ProjectPage
        	// 
        	this.ProjectPage.AccessibleDescription = ((string)(resources.GetObject("ProjectSelectionPage.AccessibleDescription")));
        	this.ProjectPage.AccessibleName = ((string)(resources.GetObject("ProjectSelectionPage.AccessibleName")));
        	this.ProjectPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProjectSelectionPage.Anchor")));
        	this.ProjectPage.AutoScroll = ((bool)(resources.GetObject("ProjectSelectionPage.AutoScroll")));
        	this.ProjectPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ProjectSelectionPage.AutoScrollMargin")));
        	this.ProjectPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ProjectSelectionPage.AutoScrollMinSize")));
        	this.ProjectPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ProjectSelectionPage.BackgroundImage")));
        	this.ProjectPage.Controls.Add(this.DB2ProjectWidget);
        	this.ProjectPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProjectSelectionPage.Dock")));
        	this.ProjectPage.Enabled = ((bool)(resources.GetObject("ProjectSelectionPage.Enabled")));
        	this.ProjectPage.FinishButtonEnabled = global::ActiproSoftware.Wizard.WizardButtonEnabledDefault.Default;
        	this.ProjectPage.Font = ((System.Drawing.Font)(resources.GetObject("ProjectSelectionPage.Font")));
        	this.ProjectPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProjectSelectionPage.ImeMode")));
        	this.ProjectPage.Location = ((System.Drawing.Point)(resources.GetObject("ProjectSelectionPage.Location")));
        	this.ProjectPage.Name = "ProjectSelectionPage";
        	this.ProjectPage.PageCaption = ((string)(resources.GetObject("ProjectSelectionPage.PageCaption")));
        	this.ProjectPage.PageDescription = ((string)(resources.GetObject("ProjectSelectionPage.PageDescription")));
        	this.ProjectPage.PageTitleBarText = ((string)(resources.GetObject("ProjectSelectionPage.PageTitleBarText")));
        	this.ProjectPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProjectSelectionPage.RightToLeft")));
        	this.ProjectPage.Size = ((System.Drawing.Size)(resources.GetObject("ProjectSelectionPage.Size")));
        	this.ProjectPage.TabIndex = ((int)(resources.GetObject("ProjectSelectionPage.TabIndex")));
        	this.ProjectPage.Visible = ((bool)(resources.GetObject("ProjectSelectionPage.Visible")));
        	this.ProjectPage.NextButtonClick += new global::ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnImportPageLeaving);
        	// 
        	// DB2ProjectWidget
        	// 
        	this.DB2ProjectWidget.AccessibleDescription = ((string)(resources.GetObject("ibmvsdB2SelectProjWidget1.AccessibleDescription")));
        	this.DB2ProjectWidget.AccessibleName = ((string)(resources.GetObject("ibmvsdB2SelectProjWidget1.AccessibleName")));
        	this.DB2ProjectWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2SelectProjWidget1.Anchor")));
        	this.DB2ProjectWidget.AutoScroll = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget1.AutoScroll")));
        	this.DB2ProjectWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget1.AutoScrollMargin")));
        	this.DB2ProjectWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget1.AutoScrollMinSize")));
        	this.DB2ProjectWidget.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("ibmvsdB2SelectProjWidget1.BackgroundImage")));
        	this.DB2ProjectWidget.CheckBoxChecked = true;
        	this.DB2ProjectWidget.CheckBoxVisble = false;
        	this.DB2ProjectWidget.DB2Project = null;
        	this.DB2ProjectWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2SelectProjWidget1.Dock")));
        	this.DB2ProjectWidget.Enabled = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget1.Enabled")));
        	this.DB2ProjectWidget.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2SelectProjWidget1.Font")));
        	this.DB2ProjectWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2SelectProjWidget1.ImeMode")));
        	this.DB2ProjectWidget.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2SelectProjWidget1.Location")));
        	this.DB2ProjectWidget.MasterModelDOM = null;
        	this.DB2ProjectWidget.ModelDOMXpath = null;
        	this.DB2ProjectWidget.Name = "ibmvsdB2SelectProjWidget1";
        	this.DB2ProjectWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2SelectProjWidget1.RightToLeft")));
        	this.DB2ProjectWidget.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget1.Size")));
        	this.DB2ProjectWidget.TabIndex = ((int)(resources.GetObject("ibmvsdB2SelectProjWidget1.TabIndex")));
        	this.DB2ProjectWidget.UIManager = null;
        	this.DB2ProjectWidget.UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.EMPTY_PROJECT;
        	this.DB2ProjectWidget.Value = null;
        	this.DB2ProjectWidget.Visible = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget1.Visible")));
        	// 
        	// ScriptOptionsPage
        	// 
        	this.ScriptOptionsPage.AccessibleDescription = ((string)(resources.GetObject("summaryPage.AccessibleDescription")));
        	this.ScriptOptionsPage.AccessibleName = ((string)(resources.GetObject("summaryPage.AccessibleName")));
        	this.ScriptOptionsPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("summaryPage.Anchor")));
        	this.ScriptOptionsPage.AutoScroll = ((bool)(resources.GetObject("summaryPage.AutoScroll")));
        	this.ScriptOptionsPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("summaryPage.AutoScrollMargin")));
        	this.ScriptOptionsPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("summaryPage.AutoScrollMinSize")));
        	this.ScriptOptionsPage.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("summaryPage.BackgroundImage")));
        	this.ScriptOptionsPage.Controls.Add(this.SummaryWidget);
        	this.ScriptOptionsPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("summaryPage.Dock")));
        	this.ScriptOptionsPage.Enabled = ((bool)(resources.GetObject("summaryPage.Enabled")));
        	this.ScriptOptionsPage.Font = ((System.Drawing.Font)(resources.GetObject("summaryPage.Font")));
        	this.ScriptOptionsPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("summaryPage.ImeMode")));
        	this.ScriptOptionsPage.Location = ((System.Drawing.Point)(resources.GetObject("summaryPage.Location")));
        	this.ScriptOptionsPage.Name = "summaryPage";
        	this.ScriptOptionsPage.PageCaption = ((string)(resources.GetObject("summaryPage.PageCaption")));
        	this.ScriptOptionsPage.PageDescription = ((string)(resources.GetObject("summaryPage.PageDescription")));
        	this.ScriptOptionsPage.PageTitleBarText = ((string)(resources.GetObject("summaryPage.PageTitleBarText")));
        	this.ScriptOptionsPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("summaryPage.RightToLeft")));
        	this.ScriptOptionsPage.Size = ((System.Drawing.Size)(resources.GetObject("summaryPage.Size")));
        	this.ScriptOptionsPage.TabIndex = ((int)(resources.GetObject("summaryPage.TabIndex")));
        	this.ScriptOptionsPage.Visible = ((bool)(resources.GetObject("summaryPage.Visible")));
        	// 
        	// SummaryWidget
        	// 
        	this.SummaryWidget.AccessibleDescription = ((string)(resources.GetObject("summaryWidget.AccessibleDescription")));
        	this.SummaryWidget.AccessibleName = ((string)(resources.GetObject("summaryWidget.AccessibleName")));
        	this.SummaryWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("summaryWidget.Anchor")));
        	this.SummaryWidget.AutoScroll = ((bool)(resources.GetObject("summaryWidget.AutoScroll")));
        	this.SummaryWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("summaryWidget.AutoScrollMargin")));
        	this.SummaryWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("summaryWidget.AutoScrollMinSize")));
        	this.SummaryWidget.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("summaryWidget.BackgroundImage")));
        	this.SummaryWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("summaryWidget.Dock")));
        	this.SummaryWidget.Enabled = ((bool)(resources.GetObject("summaryWidget.Enabled")));
        	this.SummaryWidget.Font = ((System.Drawing.Font)(resources.GetObject("summaryWidget.Font")));
        	this.SummaryWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("summaryWidget.ImeMode")));
        	this.SummaryWidget.InDesignerMode = false;
        	this.SummaryWidget.Location = ((System.Drawing.Point)(resources.GetObject("summaryWidget.Location")));
        	this.SummaryWidget.MasterModelDOM = null;
        	this.SummaryWidget.ModelDOMXpath = null;
        	this.SummaryWidget.Name = "summaryWidget";
        	this.SummaryWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("summaryWidget.RightToLeft")));
        	this.SummaryWidget.Size = ((System.Drawing.Size)(resources.GetObject("summaryWidget.Size")));
        	this.SummaryWidget.TabIndex = ((int)(resources.GetObject("summaryWidget.TabIndex")));
        	this.SummaryWidget.TitleForShowGeneratedCodeDlg = "...";
        	this.SummaryWidget.UIManager = null;
        	this.SummaryWidget.Value = null;
        	this.SummaryWidget.Visible = ((bool)(resources.GetObject("summaryWidget.Visible")));
        	// 
        	// $this
        	// 
        	this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
        	this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
        	this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
        	this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
        	this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
        	this.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        	this.Controls.Add(this.wizard);
        	this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
        	this.Font = ((global::System.Drawing.Font)(resources.GetObject("$this.Font")));
        	this.ImeMode = ((global::System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
        	this.Location = ((global::System.Drawing.Point)(resources.GetObject("$this.Location")));
        	this.Name = "IBMVSWizCreateTblWidget";
        	this.RightToLeft = ((global::System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
        	this.Size = ((global::System.Drawing.Size)(resources.GetObject("$this.Size")));
        	this.wizard.ResumeLayout(false);
        	this.WelcomePage.ResumeLayout(false);
        	this.PrimaryKeyPage.ResumeLayout(false);
        	this.ColumnsPage.ResumeLayout(false);
        	this.ColumnsGroupBox.ResumeLayout(false);
        	this.ForeignKeyPage.ResumeLayout(false);
        	this.ConstraintPage.ResumeLayout(false);
        	this.IndexPage.ResumeLayout(false);
        	this.SummaryPage.ResumeLayout(false);
        	this.ProjectPage.ResumeLayout(false);
        	this.ScriptOptionsPage.ResumeLayout(false);
        	this.ResumeLayout(false);
        }
		#endregion
	}
}
