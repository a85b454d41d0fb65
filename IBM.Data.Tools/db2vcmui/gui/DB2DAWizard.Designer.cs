using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using ActiproSoftware.SyntaxEditor;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui;

using ActiproSoftware.Wizard;
using EnvDTE;
namespace IBM.Data.Tools.db2vcmui.gui
{
	public partial class DB2DAWizard : ActiproSoftware.Wizard.WizardDialogForm
	{
#region FormData

		/// <summary>
		/// Builds the eight wizard pages; their order in Pages.AddRange sets the navigation order,
		/// and each page needs Back/Next handlers defined elsewhere in this class.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DB2DAWizard));
			ActiproSoftware.Wizard.WindowsClassicWizardRenderer windowsClassicWizardRenderer1 = new ActiproSoftware.Wizard.WindowsClassicWizardRenderer();
			ActiproSoftware.Drawing.ImageBackgroundFill imageBackgroundFill1 = new ActiproSoftware.Drawing.ImageBackgroundFill();
			this.startPage = new ActiproSoftware.Wizard.WizardWelcomePage();
			this.WelcomeClickLabel = new System.Windows.Forms.Label();
			this.WelcomePageDescription = new System.Windows.Forms.Label();
			this.WelcomePageIntorLabel = new System.Windows.Forms.Label();
			this.ConnectionPage = new ActiproSoftware.Wizard.WizardPage();
			this.m_DB2ConnectionWidget = new DB2ConStringEditorWidget();
			this.SQLOptionPage = new ActiproSoftware.Wizard.WizardPage();
			this.GenDeleteCheckBox = new System.Windows.Forms.CheckBox();
			this.GenUpdateCheckBox = new System.Windows.Forms.CheckBox();
			this.GenInsertCheckBox = new System.Windows.Forms.CheckBox();
			this.SQLOptionPageDescDetail = new System.Windows.Forms.Label();
			this.SQLSelectPage = new ActiproSoftware.Wizard.WizardPage();
			this.SelectValidateBtn = new System.Windows.Forms.Button();
			this.DataMappingBtn = new System.Windows.Forms.Button();
			this.SelectCommandTextWidget = new CommandTextWIdget();
			this.SelectEditBoxDescLbl = new System.Windows.Forms.Label();
			this.SelParamBTN = new System.Windows.Forms.Button();
			this.SelectClearBtn = new System.Windows.Forms.Button();
			this.SQLInsertPage = new ActiproSoftware.Wizard.WizardPage();
			this.InsertValidateBtn = new System.Windows.Forms.Button();
			this.InsertCommandTextWidget = new CommandTextWIdget();
			this.InsertAutoGenerateBtn = new System.Windows.Forms.Button();
			this.InsertParamBTN = new System.Windows.Forms.Button();
			this.InsertClearBtn = new System.Windows.Forms.Button();
			this.SQLUpdatePage = new ActiproSoftware.Wizard.WizardPage();
			this.UpdateValidateBtn = new System.Windows.Forms.Button();
			this.UpdateCommandTextWidget = new CommandTextWIdget();
			this.UpdateAutoGenerateBtn = new System.Windows.Forms.Button();
			this.UpdateParamBtn = new System.Windows.Forms.Button();
			this.UpdateClearBtn = new System.Windows.Forms.Button();
			this.SQLDeletePage = new ActiproSoftware.Wizard.WizardPage();
			this.DeleteValidateBtn = new System.Windows.Forms.Button();
			this.DeleteCommandTextWidget = new CommandTextWIdget();
			this.DeleteAutoGenerateBtn = new System.Windows.Forms.Button();
			this.DeleteParamBtn = new System.Windows.Forms.Button();
			this.DeleteClearBtn = new System.Windows.Forms.Button();
			this.SummaryPage = new ActiproSoftware.Wizard.WizardPage();
			this.SummaryListView = new System.Windows.Forms.ListView();
			this.FinishFinalMessageLbl = new System.Windows.Forms.Label();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			((System.Windows.Forms.Control)(this.Wizard)).SuspendLayout();
			((System.Windows.Forms.Control)(this.startPage)).SuspendLayout();
			((System.Windows.Forms.Control)(this.ConnectionPage)).SuspendLayout();
			((System.Windows.Forms.Control)(this.SQLOptionPage)).SuspendLayout();
			((System.Windows.Forms.Control)(this.SQLSelectPage)).SuspendLayout();
			((System.Windows.Forms.Control)(this.SQLInsertPage)).SuspendLayout();
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).SuspendLayout();
			((System.Windows.Forms.Control)(this.SQLDeletePage)).SuspendLayout();
			((System.Windows.Forms.Control)(this.SummaryPage)).SuspendLayout();
			this.SuspendLayout();
			// 
			// Wizard
			// 
			this.Wizard.BackButtonTabIndex = 10;
			this.Wizard.BackButtonWidth = ((int)(resources.GetObject("Wizard.BackButtonWidth")));
			this.Wizard.CancelButtonTabIndex = 7;
			this.Wizard.CancelButtonWidth = ((int)(resources.GetObject("Wizard.CancelButtonWidth")));
			this.Wizard.FinishButtonDistinct = true;
			this.Wizard.FinishButtonTabIndex = 8;
			this.Wizard.FinishButtonWidth = ((int)(resources.GetObject("Wizard.FinishButtonWidth")));
			((System.Windows.Forms.Control)(this.Wizard)).Font = ((System.Drawing.Font)(resources.GetObject("Wizard.Font")));
			this.Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Button1;
			this.Wizard.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.Button1;
			windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage = ((System.Drawing.Image)(resources.GetObject("windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage")));
			this.Wizard.Renderer = windowsClassicWizardRenderer1;
			this.Wizard.HelpButtonTabIndex = 6;
			this.Wizard.HelpButtonWidth = ((int)(resources.GetObject("Wizard.HelpButtonWidth")));
			((System.Windows.Forms.Control)(this.Wizard)).Name = "Wizard";
			this.Wizard.NextButtonTabIndex = 9;
			this.Wizard.NextButtonWidth = ((int)(resources.GetObject("Wizard.NextButtonWidth")));
			((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(this.Wizard.Renderer)).WizardPageCaptionFont = ((System.Drawing.Font)(resources.GetObject("Wizard.PageCaptionFont")));
			((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(this.Wizard.Renderer)).WizardPageDescriptionFont = ((System.Drawing.Font)(resources.GetObject("Wizard.PageDescriptionFont")));
			this.Wizard.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
																				   this.startPage,
																				   this.ConnectionPage,
																				   this.SQLOptionPage,
																				   this.SQLSelectPage,
																				   this.SQLInsertPage,
																				   this.SQLUpdatePage,
																				   this.SQLDeletePage,
																				   this.SummaryPage});
			((System.Windows.Forms.Control)(this.Wizard)).Size = ((System.Drawing.Size)(resources.GetObject("Wizard.Size")));
			this.Wizard.SelectionChanged += new System.EventHandler(this.Wizard_AfterPageSelect);
			this.Wizard.SelectionChanging += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.Wizard_BeforePageSelect);
			this.Wizard.Enter += new System.EventHandler(this.Wizard_Enter);
			// 
			// startPage
			// 
			((System.Windows.Forms.Control)(this.startPage)).AccessibleDescription = resources.GetString("startPage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.startPage)).AccessibleName = resources.GetString("startPage.AccessibleName");
			((System.Windows.Forms.Control)(this.startPage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startPage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.startPage)).AutoScroll = ((bool)(resources.GetObject("startPage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.startPage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("startPage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.startPage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("startPage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.startPage)).BackColor = System.Drawing.SystemColors.Window;
			((System.Windows.Forms.Control)(this.startPage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startPage.BackgroundImage")));
			((System.Windows.Forms.Control)(this.startPage)).Controls.Add(this.WelcomeClickLabel);
			((System.Windows.Forms.Control)(this.startPage)).Controls.Add(this.WelcomePageDescription);
			((System.Windows.Forms.Control)(this.startPage)).Controls.Add(this.WelcomePageIntorLabel);
			((System.Windows.Forms.Control)(this.startPage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startPage.Dock")));
			((System.Windows.Forms.Control)(this.startPage)).Enabled = ((bool)(resources.GetObject("startPage.Enabled")));
			((System.Windows.Forms.Control)(this.startPage)).Font = ((System.Drawing.Font)(resources.GetObject("startPage.Font")));
			((System.Windows.Forms.Control)(this.startPage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startPage.ImeMode")));
			this.startPage.IsInteriorPage = false;
			((System.Windows.Forms.Control)(this.startPage)).Location = ((System.Drawing.Point)(resources.GetObject("startPage.Location")));
			((System.Windows.Forms.Control)(this.startPage)).Name = "startPage";
			this.startPage.PageCaption = resources.GetString("startPage.PageCaption");
			this.startPage.PageDescription = resources.GetString("startPage.PageDescription");
			this.startPage.PageTitleBarText = resources.GetString("startPage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.startPage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startPage.RightToLeft")));
			((System.Windows.Forms.Control)(this.startPage)).Size = ((System.Drawing.Size)(resources.GetObject("startPage.Size")));
			((System.Windows.Forms.Control)(this.startPage)).TabIndex = ((int)(resources.GetObject("startPage.TabIndex")));
			((System.Windows.Forms.Control)(this.startPage)).Visible = ((bool)(resources.GetObject("startPage.Visible")));
			imageBackgroundFill1.Image = ((System.Drawing.Image)(resources.GetObject("imageBackgroundFill1.Image")));
			this.startPage.WatermarkBackgroundFill = imageBackgroundFill1;
			this.startPage.WatermarkImageLocation = new System.Drawing.Point(96, 18);
			this.startPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.startPage_NextButtonClick);
			// 
			// WelcomeClickLabel
			// 
			this.WelcomeClickLabel.AccessibleDescription = resources.GetString("WelcomeClickLabel.AccessibleDescription");
			this.WelcomeClickLabel.AccessibleName = resources.GetString("WelcomeClickLabel.AccessibleName");
			this.WelcomeClickLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WelcomeClickLabel.Anchor")));
			this.WelcomeClickLabel.AutoSize = ((bool)(resources.GetObject("WelcomeClickLabel.AutoSize")));
			this.WelcomeClickLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WelcomeClickLabel.Dock")));
			this.WelcomeClickLabel.Enabled = ((bool)(resources.GetObject("WelcomeClickLabel.Enabled")));
			this.WelcomeClickLabel.Font = ((System.Drawing.Font)(resources.GetObject("WelcomeClickLabel.Font")));
			this.WelcomeClickLabel.Image = ((System.Drawing.Image)(resources.GetObject("WelcomeClickLabel.Image")));
			this.WelcomeClickLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomeClickLabel.ImageAlign")));
			this.WelcomeClickLabel.ImageIndex = ((int)(resources.GetObject("WelcomeClickLabel.ImageIndex")));
			this.WelcomeClickLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WelcomeClickLabel.ImeMode")));
			this.WelcomeClickLabel.Location = ((System.Drawing.Point)(resources.GetObject("WelcomeClickLabel.Location")));
			this.WelcomeClickLabel.Name = "WelcomeClickLabel";
			this.WelcomeClickLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WelcomeClickLabel.RightToLeft")));
			this.WelcomeClickLabel.Size = ((System.Drawing.Size)(resources.GetObject("WelcomeClickLabel.Size")));
			this.WelcomeClickLabel.TabIndex = ((int)(resources.GetObject("WelcomeClickLabel.TabIndex")));
			this.WelcomeClickLabel.Text = resources.GetString("WelcomeClickLabel.Text");
			this.WelcomeClickLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomeClickLabel.TextAlign")));
			this.WelcomeClickLabel.Visible = ((bool)(resources.GetObject("WelcomeClickLabel.Visible")));
			// 
			// WelcomePageDescription
			// 
			this.WelcomePageDescription.AccessibleDescription = resources.GetString("WelcomePageDescription.AccessibleDescription");
			this.WelcomePageDescription.AccessibleName = resources.GetString("WelcomePageDescription.AccessibleName");
			this.WelcomePageDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WelcomePageDescription.Anchor")));
			this.WelcomePageDescription.AutoSize = ((bool)(resources.GetObject("WelcomePageDescription.AutoSize")));
			this.WelcomePageDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WelcomePageDescription.Dock")));
			this.WelcomePageDescription.Enabled = ((bool)(resources.GetObject("WelcomePageDescription.Enabled")));
			this.WelcomePageDescription.Font = ((System.Drawing.Font)(resources.GetObject("WelcomePageDescription.Font")));
			this.WelcomePageDescription.Image = ((System.Drawing.Image)(resources.GetObject("WelcomePageDescription.Image")));
			this.WelcomePageDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageDescription.ImageAlign")));
			this.WelcomePageDescription.ImageIndex = ((int)(resources.GetObject("WelcomePageDescription.ImageIndex")));
			this.WelcomePageDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WelcomePageDescription.ImeMode")));
			this.WelcomePageDescription.Location = ((System.Drawing.Point)(resources.GetObject("WelcomePageDescription.Location")));
			this.WelcomePageDescription.Name = "WelcomePageDescription";
			this.WelcomePageDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WelcomePageDescription.RightToLeft")));
			this.WelcomePageDescription.Size = ((System.Drawing.Size)(resources.GetObject("WelcomePageDescription.Size")));
			this.WelcomePageDescription.TabIndex = ((int)(resources.GetObject("WelcomePageDescription.TabIndex")));
			this.WelcomePageDescription.Text = resources.GetString("WelcomePageDescription.Text");
			this.WelcomePageDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageDescription.TextAlign")));
			this.WelcomePageDescription.Visible = ((bool)(resources.GetObject("WelcomePageDescription.Visible")));
			// 
			// WelcomePageIntorLabel
			// 
			this.WelcomePageIntorLabel.AccessibleDescription = resources.GetString("WelcomePageIntorLabel.AccessibleDescription");
			this.WelcomePageIntorLabel.AccessibleName = resources.GetString("WelcomePageIntorLabel.AccessibleName");
			this.WelcomePageIntorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("WelcomePageIntorLabel.Anchor")));
			this.WelcomePageIntorLabel.AutoSize = ((bool)(resources.GetObject("WelcomePageIntorLabel.AutoSize")));
			this.WelcomePageIntorLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WelcomePageIntorLabel.Dock")));
			this.WelcomePageIntorLabel.Enabled = ((bool)(resources.GetObject("WelcomePageIntorLabel.Enabled")));
			this.WelcomePageIntorLabel.Font = ((System.Drawing.Font)(resources.GetObject("WelcomePageIntorLabel.Font")));
			this.WelcomePageIntorLabel.Image = ((System.Drawing.Image)(resources.GetObject("WelcomePageIntorLabel.Image")));
			this.WelcomePageIntorLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageIntorLabel.ImageAlign")));
			this.WelcomePageIntorLabel.ImageIndex = ((int)(resources.GetObject("WelcomePageIntorLabel.ImageIndex")));
			this.WelcomePageIntorLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("WelcomePageIntorLabel.ImeMode")));
			this.WelcomePageIntorLabel.Location = ((System.Drawing.Point)(resources.GetObject("WelcomePageIntorLabel.Location")));
			this.WelcomePageIntorLabel.Name = "WelcomePageIntorLabel";
			this.WelcomePageIntorLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("WelcomePageIntorLabel.RightToLeft")));
			this.WelcomePageIntorLabel.Size = ((System.Drawing.Size)(resources.GetObject("WelcomePageIntorLabel.Size")));
			this.WelcomePageIntorLabel.TabIndex = ((int)(resources.GetObject("WelcomePageIntorLabel.TabIndex")));
			this.WelcomePageIntorLabel.Text = resources.GetString("WelcomePageIntorLabel.Text");
			this.WelcomePageIntorLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("WelcomePageIntorLabel.TextAlign")));
			this.WelcomePageIntorLabel.Visible = ((bool)(resources.GetObject("WelcomePageIntorLabel.Visible")));
			// 
			// ConnectionPage
			// 
			((System.Windows.Forms.Control)(this.ConnectionPage)).AccessibleDescription = resources.GetString("ConnectionPage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.ConnectionPage)).AccessibleName = resources.GetString("ConnectionPage.AccessibleName");
			((System.Windows.Forms.Control)(this.ConnectionPage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ConnectionPage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.ConnectionPage)).AutoScroll = ((bool)(resources.GetObject("ConnectionPage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.ConnectionPage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ConnectionPage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.ConnectionPage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ConnectionPage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ConnectionPage.BackgroundImage")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Controls.Add(this.m_DB2ConnectionWidget);
			((System.Windows.Forms.Control)(this.ConnectionPage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ConnectionPage.Dock")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Enabled = ((bool)(resources.GetObject("ConnectionPage.Enabled")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Font = ((System.Drawing.Font)(resources.GetObject("ConnectionPage.Font")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ConnectionPage.ImeMode")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Location = ((System.Drawing.Point)(resources.GetObject("ConnectionPage.Location")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Name = "ConnectionPage";
			this.ConnectionPage.PageCaption = resources.GetString("ConnectionPage.PageCaption");
			this.ConnectionPage.PageDescription = resources.GetString("ConnectionPage.PageDescription");
			this.ConnectionPage.PageTitleBarText = resources.GetString("ConnectionPage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.ConnectionPage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ConnectionPage.RightToLeft")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Size = ((System.Drawing.Size)(resources.GetObject("ConnectionPage.Size")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).TabIndex = ((int)(resources.GetObject("ConnectionPage.TabIndex")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Visible = ((bool)(resources.GetObject("ConnectionPage.Visible")));
			((System.Windows.Forms.Control)(this.ConnectionPage)).Enter += new System.EventHandler(this.ConnectionPage_Enter);
			this.ConnectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLConnectionPage_NextButtonClick);
			// 
			// m_DB2ConnectionWidget
			// 
			this.m_DB2ConnectionWidget.AccessibleDescription = resources.GetString("m_DB2ConnectionWidget.AccessibleDescription");
			this.m_DB2ConnectionWidget.AccessibleName = resources.GetString("m_DB2ConnectionWidget.AccessibleName");
			this.m_DB2ConnectionWidget.AllConnectionStrings = null;
			this.m_DB2ConnectionWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_DB2ConnectionWidget.Anchor")));
			this.m_DB2ConnectionWidget.AutoScroll = ((bool)(resources.GetObject("m_DB2ConnectionWidget.AutoScroll")));
			this.m_DB2ConnectionWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_DB2ConnectionWidget.AutoScrollMargin")));
			this.m_DB2ConnectionWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_DB2ConnectionWidget.AutoScrollMinSize")));
			this.m_DB2ConnectionWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_DB2ConnectionWidget.BackgroundImage")));
			this.m_DB2ConnectionWidget.ChosenConnection = "";
			this.m_DB2ConnectionWidget.ConnectionName = null;
			this.m_DB2ConnectionWidget.ConnectionString = "";
			this.m_DB2ConnectionWidget.ConnectionStringXML = null;
			this.m_DB2ConnectionWidget.CurrentConnectionXMLNode = null;
			this.m_DB2ConnectionWidget.DBAlias = "";
			this.m_DB2ConnectionWidget.DBVersion = "";
			this.m_DB2ConnectionWidget.DefaultOwner = "";
			this.m_DB2ConnectionWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_DB2ConnectionWidget.Dock")));
			this.m_DB2ConnectionWidget.Enabled = ((bool)(resources.GetObject("m_DB2ConnectionWidget.Enabled")));
			this.m_DB2ConnectionWidget.Font = ((System.Drawing.Font)(resources.GetObject("m_DB2ConnectionWidget.Font")));
			this.m_DB2ConnectionWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_DB2ConnectionWidget.ImeMode")));
			this.m_DB2ConnectionWidget.Location = ((System.Drawing.Point)(resources.GetObject("m_DB2ConnectionWidget.Location")));
			this.m_DB2ConnectionWidget.Name = "m_DB2ConnectionWidget";
			this.m_DB2ConnectionWidget.Password = "";
			this.m_DB2ConnectionWidget.Platform = "";
			this.m_DB2ConnectionWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_DB2ConnectionWidget.RightToLeft")));
			this.m_DB2ConnectionWidget.Server = null;
			this.m_DB2ConnectionWidget.Size = ((System.Drawing.Size)(resources.GetObject("m_DB2ConnectionWidget.Size")));
			this.m_DB2ConnectionWidget.TabIndex = ((int)(resources.GetObject("m_DB2ConnectionWidget.TabIndex")));
			this.m_DB2ConnectionWidget.UserID = "";
			this.m_DB2ConnectionWidget.Visible = ((bool)(resources.GetObject("m_DB2ConnectionWidget.Visible")));
			// 
			// SQLOptionPage
			// 
			((System.Windows.Forms.Control)(this.SQLOptionPage)).AccessibleDescription = resources.GetString("SQLOptionPage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.SQLOptionPage)).AccessibleName = resources.GetString("SQLOptionPage.AccessibleName");
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLOptionPage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.SQLOptionPage)).AutoScroll = ((bool)(resources.GetObject("SQLOptionPage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.SQLOptionPage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SQLOptionPage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.SQLOptionPage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SQLOptionPage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLOptionPage.BackgroundImage")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Controls.Add(this.GenDeleteCheckBox);
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Controls.Add(this.GenUpdateCheckBox);
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Controls.Add(this.GenInsertCheckBox);
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Controls.Add(this.SQLOptionPageDescDetail);
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLOptionPage.Dock")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Enabled = ((bool)(resources.GetObject("SQLOptionPage.Enabled")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Font = ((System.Drawing.Font)(resources.GetObject("SQLOptionPage.Font")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLOptionPage.ImeMode")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Location = ((System.Drawing.Point)(resources.GetObject("SQLOptionPage.Location")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Name = "SQLOptionPage";
			this.SQLOptionPage.PageCaption = resources.GetString("SQLOptionPage.PageCaption");
			this.SQLOptionPage.PageDescription = resources.GetString("SQLOptionPage.PageDescription");
			this.SQLOptionPage.PageTitleBarText = resources.GetString("SQLOptionPage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.SQLOptionPage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLOptionPage.RightToLeft")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Size = ((System.Drawing.Size)(resources.GetObject("SQLOptionPage.Size")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).TabIndex = ((int)(resources.GetObject("SQLOptionPage.TabIndex")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Visible = ((bool)(resources.GetObject("SQLOptionPage.Visible")));
			((System.Windows.Forms.Control)(this.SQLOptionPage)).Enter += new System.EventHandler(this.SQLOptionPage_Enter);
			this.SQLOptionPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLOptionPage_BackButtonClick);
			this.SQLOptionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLOptionPage_NextButtonClick);
			// 
			// GenDeleteCheckBox
			// 
			this.GenDeleteCheckBox.AccessibleDescription = resources.GetString("GenDeleteCheckBox.AccessibleDescription");
			this.GenDeleteCheckBox.AccessibleName = resources.GetString("GenDeleteCheckBox.AccessibleName");
			this.GenDeleteCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GenDeleteCheckBox.Anchor")));
			this.GenDeleteCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("GenDeleteCheckBox.Appearance")));
			this.GenDeleteCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GenDeleteCheckBox.BackgroundImage")));
			this.GenDeleteCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenDeleteCheckBox.CheckAlign")));
			this.GenDeleteCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GenDeleteCheckBox.Dock")));
			this.GenDeleteCheckBox.Enabled = ((bool)(resources.GetObject("GenDeleteCheckBox.Enabled")));
			this.GenDeleteCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("GenDeleteCheckBox.FlatStyle")));
			this.GenDeleteCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("GenDeleteCheckBox.Font")));
			this.GenDeleteCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("GenDeleteCheckBox.Image")));
			this.GenDeleteCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenDeleteCheckBox.ImageAlign")));
			this.GenDeleteCheckBox.ImageIndex = ((int)(resources.GetObject("GenDeleteCheckBox.ImageIndex")));
			this.GenDeleteCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GenDeleteCheckBox.ImeMode")));
			this.GenDeleteCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("GenDeleteCheckBox.Location")));
			this.GenDeleteCheckBox.Name = "GenDeleteCheckBox";
			this.GenDeleteCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GenDeleteCheckBox.RightToLeft")));
			this.GenDeleteCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("GenDeleteCheckBox.Size")));
			this.GenDeleteCheckBox.TabIndex = ((int)(resources.GetObject("GenDeleteCheckBox.TabIndex")));
			this.GenDeleteCheckBox.Text = resources.GetString("GenDeleteCheckBox.Text");
			this.GenDeleteCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenDeleteCheckBox.TextAlign")));
			this.GenDeleteCheckBox.Visible = ((bool)(resources.GetObject("GenDeleteCheckBox.Visible")));
			this.GenDeleteCheckBox.CheckedChanged += new System.EventHandler(this.GenDeleteCheckBox_CheckedChanged);
			// 
			// GenUpdateCheckBox
			// 
			this.GenUpdateCheckBox.AccessibleDescription = resources.GetString("GenUpdateCheckBox.AccessibleDescription");
			this.GenUpdateCheckBox.AccessibleName = resources.GetString("GenUpdateCheckBox.AccessibleName");
			this.GenUpdateCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GenUpdateCheckBox.Anchor")));
			this.GenUpdateCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("GenUpdateCheckBox.Appearance")));
			this.GenUpdateCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GenUpdateCheckBox.BackgroundImage")));
			this.GenUpdateCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenUpdateCheckBox.CheckAlign")));
			this.GenUpdateCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GenUpdateCheckBox.Dock")));
			this.GenUpdateCheckBox.Enabled = ((bool)(resources.GetObject("GenUpdateCheckBox.Enabled")));
			this.GenUpdateCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("GenUpdateCheckBox.FlatStyle")));
			this.GenUpdateCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("GenUpdateCheckBox.Font")));
			this.GenUpdateCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("GenUpdateCheckBox.Image")));
			this.GenUpdateCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenUpdateCheckBox.ImageAlign")));
			this.GenUpdateCheckBox.ImageIndex = ((int)(resources.GetObject("GenUpdateCheckBox.ImageIndex")));
			this.GenUpdateCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GenUpdateCheckBox.ImeMode")));
			this.GenUpdateCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("GenUpdateCheckBox.Location")));
			this.GenUpdateCheckBox.Name = "GenUpdateCheckBox";
			this.GenUpdateCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GenUpdateCheckBox.RightToLeft")));
			this.GenUpdateCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("GenUpdateCheckBox.Size")));
			this.GenUpdateCheckBox.TabIndex = ((int)(resources.GetObject("GenUpdateCheckBox.TabIndex")));
			this.GenUpdateCheckBox.Text = resources.GetString("GenUpdateCheckBox.Text");
			this.GenUpdateCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenUpdateCheckBox.TextAlign")));
			this.GenUpdateCheckBox.Visible = ((bool)(resources.GetObject("GenUpdateCheckBox.Visible")));
			this.GenUpdateCheckBox.CheckedChanged += new System.EventHandler(this.GenUpdateCheckBox_CheckedChanged);
			// 
			// GenInsertCheckBox
			// 
			this.GenInsertCheckBox.AccessibleDescription = resources.GetString("GenInsertCheckBox.AccessibleDescription");
			this.GenInsertCheckBox.AccessibleName = resources.GetString("GenInsertCheckBox.AccessibleName");
			this.GenInsertCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GenInsertCheckBox.Anchor")));
			this.GenInsertCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("GenInsertCheckBox.Appearance")));
			this.GenInsertCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GenInsertCheckBox.BackgroundImage")));
			this.GenInsertCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenInsertCheckBox.CheckAlign")));
			this.GenInsertCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GenInsertCheckBox.Dock")));
			this.GenInsertCheckBox.Enabled = ((bool)(resources.GetObject("GenInsertCheckBox.Enabled")));
			this.GenInsertCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("GenInsertCheckBox.FlatStyle")));
			this.GenInsertCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("GenInsertCheckBox.Font")));
			this.GenInsertCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("GenInsertCheckBox.Image")));
			this.GenInsertCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenInsertCheckBox.ImageAlign")));
			this.GenInsertCheckBox.ImageIndex = ((int)(resources.GetObject("GenInsertCheckBox.ImageIndex")));
			this.GenInsertCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GenInsertCheckBox.ImeMode")));
			this.GenInsertCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("GenInsertCheckBox.Location")));
			this.GenInsertCheckBox.Name = "GenInsertCheckBox";
			this.GenInsertCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GenInsertCheckBox.RightToLeft")));
			this.GenInsertCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("GenInsertCheckBox.Size")));
			this.GenInsertCheckBox.TabIndex = ((int)(resources.GetObject("GenInsertCheckBox.TabIndex")));
			this.GenInsertCheckBox.Text = resources.GetString("GenInsertCheckBox.Text");
			this.GenInsertCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("GenInsertCheckBox.TextAlign")));
			this.GenInsertCheckBox.Visible = ((bool)(resources.GetObject("GenInsertCheckBox.Visible")));
			this.GenInsertCheckBox.CheckedChanged += new System.EventHandler(this.GenInsertCheckBox_CheckedChanged);
			// 
			// SQLOptionPageDescDetail
			// 
			this.SQLOptionPageDescDetail.AccessibleDescription = resources.GetString("SQLOptionPageDescDetail.AccessibleDescription");
			this.SQLOptionPageDescDetail.AccessibleName = resources.GetString("SQLOptionPageDescDetail.AccessibleName");
			this.SQLOptionPageDescDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLOptionPageDescDetail.Anchor")));
			this.SQLOptionPageDescDetail.AutoSize = ((bool)(resources.GetObject("SQLOptionPageDescDetail.AutoSize")));
			this.SQLOptionPageDescDetail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLOptionPageDescDetail.Dock")));
			this.SQLOptionPageDescDetail.Enabled = ((bool)(resources.GetObject("SQLOptionPageDescDetail.Enabled")));
			this.SQLOptionPageDescDetail.Font = ((System.Drawing.Font)(resources.GetObject("SQLOptionPageDescDetail.Font")));
			this.SQLOptionPageDescDetail.Image = ((System.Drawing.Image)(resources.GetObject("SQLOptionPageDescDetail.Image")));
			this.SQLOptionPageDescDetail.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SQLOptionPageDescDetail.ImageAlign")));
			this.SQLOptionPageDescDetail.ImageIndex = ((int)(resources.GetObject("SQLOptionPageDescDetail.ImageIndex")));
			this.SQLOptionPageDescDetail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLOptionPageDescDetail.ImeMode")));
			this.SQLOptionPageDescDetail.Location = ((System.Drawing.Point)(resources.GetObject("SQLOptionPageDescDetail.Location")));
			this.SQLOptionPageDescDetail.Name = "SQLOptionPageDescDetail";
			this.SQLOptionPageDescDetail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLOptionPageDescDetail.RightToLeft")));
			this.SQLOptionPageDescDetail.Size = ((System.Drawing.Size)(resources.GetObject("SQLOptionPageDescDetail.Size")));
			this.SQLOptionPageDescDetail.TabIndex = ((int)(resources.GetObject("SQLOptionPageDescDetail.TabIndex")));
			this.SQLOptionPageDescDetail.Text = resources.GetString("SQLOptionPageDescDetail.Text");
			this.SQLOptionPageDescDetail.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SQLOptionPageDescDetail.TextAlign")));
			this.SQLOptionPageDescDetail.Visible = ((bool)(resources.GetObject("SQLOptionPageDescDetail.Visible")));
			// 
			// SQLSelectPage
			// 
			((System.Windows.Forms.Control)(this.SQLSelectPage)).AccessibleDescription = resources.GetString("SQLSelectPage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.SQLSelectPage)).AccessibleName = resources.GetString("SQLSelectPage.AccessibleName");
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLSelectPage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.SQLSelectPage)).AutoScroll = ((bool)(resources.GetObject("SQLSelectPage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.SQLSelectPage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SQLSelectPage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.SQLSelectPage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SQLSelectPage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLSelectPage.BackgroundImage")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Controls.Add(this.SelectValidateBtn);
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Controls.Add(this.DataMappingBtn);
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Controls.Add(this.SelectCommandTextWidget);
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Controls.Add(this.SelectEditBoxDescLbl);
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Controls.Add(this.SelParamBTN);
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Controls.Add(this.SelectClearBtn);
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLSelectPage.Dock")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Enabled = ((bool)(resources.GetObject("SQLSelectPage.Enabled")));
			this.SQLSelectPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Font = ((System.Drawing.Font)(resources.GetObject("SQLSelectPage.Font")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLSelectPage.ImeMode")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Location = ((System.Drawing.Point)(resources.GetObject("SQLSelectPage.Location")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Name = "SQLSelectPage";
			this.SQLSelectPage.PageCaption = resources.GetString("SQLSelectPage.PageCaption");
			this.SQLSelectPage.PageDescription = resources.GetString("SQLSelectPage.PageDescription");
			this.SQLSelectPage.PageTitleBarText = resources.GetString("SQLSelectPage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.SQLSelectPage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLSelectPage.RightToLeft")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Size = ((System.Drawing.Size)(resources.GetObject("SQLSelectPage.Size")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).TabIndex = ((int)(resources.GetObject("SQLSelectPage.TabIndex")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Visible = ((bool)(resources.GetObject("SQLSelectPage.Visible")));
			((System.Windows.Forms.Control)(this.SQLSelectPage)).Enter += new System.EventHandler(this.SQLSelectPage_Enter);
			this.SQLSelectPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLSelectPage_BackButtonClick);
			this.SQLSelectPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLSelectPage_NextButtonClick);
			// 
			// SelectValidateBtn
			// 
			this.SelectValidateBtn.AccessibleDescription = resources.GetString("SelectValidateBtn.AccessibleDescription");
			this.SelectValidateBtn.AccessibleName = resources.GetString("SelectValidateBtn.AccessibleName");
			this.SelectValidateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectValidateBtn.Anchor")));
			this.SelectValidateBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectValidateBtn.BackgroundImage")));
			this.SelectValidateBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectValidateBtn.Dock")));
			this.SelectValidateBtn.Enabled = ((bool)(resources.GetObject("SelectValidateBtn.Enabled")));
			this.SelectValidateBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SelectValidateBtn.FlatStyle")));
			this.SelectValidateBtn.Font = ((System.Drawing.Font)(resources.GetObject("SelectValidateBtn.Font")));
			this.SelectValidateBtn.Image = ((System.Drawing.Image)(resources.GetObject("SelectValidateBtn.Image")));
			this.SelectValidateBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectValidateBtn.ImageAlign")));
			this.SelectValidateBtn.ImageIndex = ((int)(resources.GetObject("SelectValidateBtn.ImageIndex")));
			this.SelectValidateBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectValidateBtn.ImeMode")));
			this.SelectValidateBtn.Location = ((System.Drawing.Point)(resources.GetObject("SelectValidateBtn.Location")));
			this.SelectValidateBtn.Name = "SelectValidateBtn";
			this.SelectValidateBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectValidateBtn.RightToLeft")));
			this.SelectValidateBtn.Size = ((System.Drawing.Size)(resources.GetObject("SelectValidateBtn.Size")));
			this.SelectValidateBtn.TabIndex = ((int)(resources.GetObject("SelectValidateBtn.TabIndex")));
			this.SelectValidateBtn.Text = resources.GetString("SelectValidateBtn.Text");
			this.SelectValidateBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectValidateBtn.TextAlign")));
			this.SelectValidateBtn.Visible = ((bool)(resources.GetObject("SelectValidateBtn.Visible")));
			// 
			// DataMappingBtn
			// 
			this.DataMappingBtn.AccessibleDescription = resources.GetString("DataMappingBtn.AccessibleDescription");
			this.DataMappingBtn.AccessibleName = resources.GetString("DataMappingBtn.AccessibleName");
			this.DataMappingBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DataMappingBtn.Anchor")));
			this.DataMappingBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DataMappingBtn.BackgroundImage")));
			this.DataMappingBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DataMappingBtn.Dock")));
			this.DataMappingBtn.Enabled = ((bool)(resources.GetObject("DataMappingBtn.Enabled")));
			this.DataMappingBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DataMappingBtn.FlatStyle")));
			this.DataMappingBtn.Font = ((System.Drawing.Font)(resources.GetObject("DataMappingBtn.Font")));
			this.DataMappingBtn.Image = ((System.Drawing.Image)(resources.GetObject("DataMappingBtn.Image")));
			this.DataMappingBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DataMappingBtn.ImageAlign")));
			this.DataMappingBtn.ImageIndex = ((int)(resources.GetObject("DataMappingBtn.ImageIndex")));
			this.DataMappingBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DataMappingBtn.ImeMode")));
			this.DataMappingBtn.Location = ((System.Drawing.Point)(resources.GetObject("DataMappingBtn.Location")));
			this.DataMappingBtn.Name = "DataMappingBtn";
			this.DataMappingBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DataMappingBtn.RightToLeft")));
			this.DataMappingBtn.Size = ((System.Drawing.Size)(resources.GetObject("DataMappingBtn.Size")));
			this.DataMappingBtn.TabIndex = ((int)(resources.GetObject("DataMappingBtn.TabIndex")));
			this.DataMappingBtn.Text = resources.GetString("DataMappingBtn.Text");
			this.DataMappingBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DataMappingBtn.TextAlign")));
			this.DataMappingBtn.Visible = ((bool)(resources.GetObject("DataMappingBtn.Visible")));
			this.DataMappingBtn.Click += new System.EventHandler(this.DataMappingBtn_Click);
			// 
			// SelectCommandTextWidget
			// 
			this.SelectCommandTextWidget.AccessibleDescription = resources.GetString("SelectCommandTextWidget.AccessibleDescription");
			this.SelectCommandTextWidget.AccessibleName = resources.GetString("SelectCommandTextWidget.AccessibleName");
			this.SelectCommandTextWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectCommandTextWidget.Anchor")));
			this.SelectCommandTextWidget.AutoScroll = ((bool)(resources.GetObject("SelectCommandTextWidget.AutoScroll")));
			this.SelectCommandTextWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SelectCommandTextWidget.AutoScrollMargin")));
			this.SelectCommandTextWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SelectCommandTextWidget.AutoScrollMinSize")));
			this.SelectCommandTextWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectCommandTextWidget.BackgroundImage")));
			this.SelectCommandTextWidget.ConnectionXML = null;
			this.SelectCommandTextWidget.DB2SQLPAnalyzer = null;
			this.SelectCommandTextWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectCommandTextWidget.Dock")));
			this.SelectCommandTextWidget.Enabled = ((bool)(resources.GetObject("SelectCommandTextWidget.Enabled")));
			this.SelectCommandTextWidget.Font = ((System.Drawing.Font)(resources.GetObject("SelectCommandTextWidget.Font")));
			this.SelectCommandTextWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectCommandTextWidget.ImeMode")));
			this.SelectCommandTextWidget.Location = ((System.Drawing.Point)(resources.GetObject("SelectCommandTextWidget.Location")));
			this.SelectCommandTextWidget.Manager = null;
			this.SelectCommandTextWidget.Name = "SelectCommandTextWidget";
			this.SelectCommandTextWidget.ResultSetObjects = null;
			this.SelectCommandTextWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectCommandTextWidget.RightToLeft")));
			this.SelectCommandTextWidget.Size = ((System.Drawing.Size)(resources.GetObject("SelectCommandTextWidget.Size")));
			this.SelectCommandTextWidget.TabIndex = ((int)(resources.GetObject("SelectCommandTextWidget.TabIndex")));
			this.SelectCommandTextWidget.Visible = ((bool)(resources.GetObject("SelectCommandTextWidget.Visible")));
			this.SelectCommandTextWidget.OnDB2CommandLostFocus += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.SelectCommandTextWidget_OnDB2CommandLostFocus);
			this.SelectCommandTextWidget.OnCMDTypeChanged += new CommandTextWIdget.IBMCMDTypeChangeEventHandler(this.SelectCommandTextWidget_OnCMDTypeChanged);
			this.SelectCommandTextWidget.OnDB2SPChanged += new CommandTextWIdget.IBMSPCMDChangedEventHandler(this.SelectCommandTextWidget_OnDB2SPChanged);
			this.SelectCommandTextWidget.OnDB2CommandTextChanged += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.SelectCommandTextWidget_OnDB2CommandTextChanged);
			// 
			// SelectEditBoxDescLbl
			// 
			this.SelectEditBoxDescLbl.AccessibleDescription = resources.GetString("SelectEditBoxDescLbl.AccessibleDescription");
			this.SelectEditBoxDescLbl.AccessibleName = resources.GetString("SelectEditBoxDescLbl.AccessibleName");
			this.SelectEditBoxDescLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectEditBoxDescLbl.Anchor")));
			this.SelectEditBoxDescLbl.AutoSize = ((bool)(resources.GetObject("SelectEditBoxDescLbl.AutoSize")));
			this.SelectEditBoxDescLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectEditBoxDescLbl.Dock")));
			this.SelectEditBoxDescLbl.Enabled = ((bool)(resources.GetObject("SelectEditBoxDescLbl.Enabled")));
			this.SelectEditBoxDescLbl.Font = ((System.Drawing.Font)(resources.GetObject("SelectEditBoxDescLbl.Font")));
			this.SelectEditBoxDescLbl.Image = ((System.Drawing.Image)(resources.GetObject("SelectEditBoxDescLbl.Image")));
			this.SelectEditBoxDescLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectEditBoxDescLbl.ImageAlign")));
			this.SelectEditBoxDescLbl.ImageIndex = ((int)(resources.GetObject("SelectEditBoxDescLbl.ImageIndex")));
			this.SelectEditBoxDescLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectEditBoxDescLbl.ImeMode")));
			this.SelectEditBoxDescLbl.Location = ((System.Drawing.Point)(resources.GetObject("SelectEditBoxDescLbl.Location")));
			this.SelectEditBoxDescLbl.Name = "SelectEditBoxDescLbl";
			this.SelectEditBoxDescLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectEditBoxDescLbl.RightToLeft")));
			this.SelectEditBoxDescLbl.Size = ((System.Drawing.Size)(resources.GetObject("SelectEditBoxDescLbl.Size")));
			this.SelectEditBoxDescLbl.TabIndex = ((int)(resources.GetObject("SelectEditBoxDescLbl.TabIndex")));
			this.SelectEditBoxDescLbl.Text = resources.GetString("SelectEditBoxDescLbl.Text");
			this.SelectEditBoxDescLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectEditBoxDescLbl.TextAlign")));
			this.SelectEditBoxDescLbl.Visible = ((bool)(resources.GetObject("SelectEditBoxDescLbl.Visible")));
			// 
			// SelParamBTN
			// 
			this.SelParamBTN.AccessibleDescription = resources.GetString("SelParamBTN.AccessibleDescription");
			this.SelParamBTN.AccessibleName = resources.GetString("SelParamBTN.AccessibleName");
			this.SelParamBTN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelParamBTN.Anchor")));
			this.SelParamBTN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelParamBTN.BackgroundImage")));
			this.SelParamBTN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelParamBTN.Dock")));
			this.SelParamBTN.Enabled = ((bool)(resources.GetObject("SelParamBTN.Enabled")));
			this.SelParamBTN.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SelParamBTN.FlatStyle")));
			this.SelParamBTN.Font = ((System.Drawing.Font)(resources.GetObject("SelParamBTN.Font")));
			this.SelParamBTN.Image = ((System.Drawing.Image)(resources.GetObject("SelParamBTN.Image")));
			this.SelParamBTN.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelParamBTN.ImageAlign")));
			this.SelParamBTN.ImageIndex = ((int)(resources.GetObject("SelParamBTN.ImageIndex")));
			this.SelParamBTN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelParamBTN.ImeMode")));
			this.SelParamBTN.Location = ((System.Drawing.Point)(resources.GetObject("SelParamBTN.Location")));
			this.SelParamBTN.Name = "SelParamBTN";
			this.SelParamBTN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelParamBTN.RightToLeft")));
			this.SelParamBTN.Size = ((System.Drawing.Size)(resources.GetObject("SelParamBTN.Size")));
			this.SelParamBTN.TabIndex = ((int)(resources.GetObject("SelParamBTN.TabIndex")));
			this.SelParamBTN.Text = resources.GetString("SelParamBTN.Text");
			this.SelParamBTN.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelParamBTN.TextAlign")));
			this.SelParamBTN.Visible = ((bool)(resources.GetObject("SelParamBTN.Visible")));
			this.SelParamBTN.Click += new System.EventHandler(this.SelParamBTN_Click);
			// 
			// SelectClearBtn
			// 
			this.SelectClearBtn.AccessibleDescription = resources.GetString("SelectClearBtn.AccessibleDescription");
			this.SelectClearBtn.AccessibleName = resources.GetString("SelectClearBtn.AccessibleName");
			this.SelectClearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectClearBtn.Anchor")));
			this.SelectClearBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectClearBtn.BackgroundImage")));
			this.SelectClearBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectClearBtn.Dock")));
			this.SelectClearBtn.Enabled = ((bool)(resources.GetObject("SelectClearBtn.Enabled")));
			this.SelectClearBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SelectClearBtn.FlatStyle")));
			this.SelectClearBtn.Font = ((System.Drawing.Font)(resources.GetObject("SelectClearBtn.Font")));
			this.SelectClearBtn.Image = ((System.Drawing.Image)(resources.GetObject("SelectClearBtn.Image")));
			this.SelectClearBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectClearBtn.ImageAlign")));
			this.SelectClearBtn.ImageIndex = ((int)(resources.GetObject("SelectClearBtn.ImageIndex")));
			this.SelectClearBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectClearBtn.ImeMode")));
			this.SelectClearBtn.Location = ((System.Drawing.Point)(resources.GetObject("SelectClearBtn.Location")));
			this.SelectClearBtn.Name = "SelectClearBtn";
			this.SelectClearBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectClearBtn.RightToLeft")));
			this.SelectClearBtn.Size = ((System.Drawing.Size)(resources.GetObject("SelectClearBtn.Size")));
			this.SelectClearBtn.TabIndex = ((int)(resources.GetObject("SelectClearBtn.TabIndex")));
			this.SelectClearBtn.Text = resources.GetString("SelectClearBtn.Text");
			this.SelectClearBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectClearBtn.TextAlign")));
			this.SelectClearBtn.Visible = ((bool)(resources.GetObject("SelectClearBtn.Visible")));
			// 
			// SQLInsertPage
			// 
			((System.Windows.Forms.Control)(this.SQLInsertPage)).AccessibleDescription = resources.GetString("SQLInsertPage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.SQLInsertPage)).AccessibleName = resources.GetString("SQLInsertPage.AccessibleName");
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLInsertPage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.SQLInsertPage)).AutoScroll = ((bool)(resources.GetObject("SQLInsertPage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.SQLInsertPage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SQLInsertPage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.SQLInsertPage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SQLInsertPage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLInsertPage.BackgroundImage")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Controls.Add(this.InsertValidateBtn);
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Controls.Add(this.InsertCommandTextWidget);
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Controls.Add(this.InsertAutoGenerateBtn);
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Controls.Add(this.InsertParamBTN);
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Controls.Add(this.InsertClearBtn);
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLInsertPage.Dock")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Enabled = ((bool)(resources.GetObject("SQLInsertPage.Enabled")));
			this.SQLInsertPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Font = ((System.Drawing.Font)(resources.GetObject("SQLInsertPage.Font")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLInsertPage.ImeMode")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Location = ((System.Drawing.Point)(resources.GetObject("SQLInsertPage.Location")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Name = "SQLInsertPage";
			this.SQLInsertPage.PageCaption = resources.GetString("SQLInsertPage.PageCaption");
			this.SQLInsertPage.PageDescription = resources.GetString("SQLInsertPage.PageDescription");
			this.SQLInsertPage.PageTitleBarText = resources.GetString("SQLInsertPage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.SQLInsertPage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLInsertPage.RightToLeft")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Size = ((System.Drawing.Size)(resources.GetObject("SQLInsertPage.Size")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).TabIndex = ((int)(resources.GetObject("SQLInsertPage.TabIndex")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Visible = ((bool)(resources.GetObject("SQLInsertPage.Visible")));
			((System.Windows.Forms.Control)(this.SQLInsertPage)).Enter += new System.EventHandler(this.SQLInsertPage_Enter);
			this.SQLInsertPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLInsertPage_BackButtonClick);
			this.SQLInsertPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLInsertPage_NextButtonClick);
			// 
			// InsertValidateBtn
			// 
			this.InsertValidateBtn.AccessibleDescription = resources.GetString("InsertValidateBtn.AccessibleDescription");
			this.InsertValidateBtn.AccessibleName = resources.GetString("InsertValidateBtn.AccessibleName");
			this.InsertValidateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("InsertValidateBtn.Anchor")));
			this.InsertValidateBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("InsertValidateBtn.BackgroundImage")));
			this.InsertValidateBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("InsertValidateBtn.Dock")));
			this.InsertValidateBtn.Enabled = ((bool)(resources.GetObject("InsertValidateBtn.Enabled")));
			this.InsertValidateBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("InsertValidateBtn.FlatStyle")));
			this.InsertValidateBtn.Font = ((System.Drawing.Font)(resources.GetObject("InsertValidateBtn.Font")));
			this.InsertValidateBtn.Image = ((System.Drawing.Image)(resources.GetObject("InsertValidateBtn.Image")));
			this.InsertValidateBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertValidateBtn.ImageAlign")));
			this.InsertValidateBtn.ImageIndex = ((int)(resources.GetObject("InsertValidateBtn.ImageIndex")));
			this.InsertValidateBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("InsertValidateBtn.ImeMode")));
			this.InsertValidateBtn.Location = ((System.Drawing.Point)(resources.GetObject("InsertValidateBtn.Location")));
			this.InsertValidateBtn.Name = "InsertValidateBtn";
			this.InsertValidateBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("InsertValidateBtn.RightToLeft")));
			this.InsertValidateBtn.Size = ((System.Drawing.Size)(resources.GetObject("InsertValidateBtn.Size")));
			this.InsertValidateBtn.TabIndex = ((int)(resources.GetObject("InsertValidateBtn.TabIndex")));
			this.InsertValidateBtn.Text = resources.GetString("InsertValidateBtn.Text");
			this.InsertValidateBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertValidateBtn.TextAlign")));
			this.InsertValidateBtn.Visible = ((bool)(resources.GetObject("InsertValidateBtn.Visible")));
			// 
			// InsertCommandTextWidget
			// 
			this.InsertCommandTextWidget.AccessibleDescription = resources.GetString("InsertCommandTextWidget.AccessibleDescription");
			this.InsertCommandTextWidget.AccessibleName = resources.GetString("InsertCommandTextWidget.AccessibleName");
			this.InsertCommandTextWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("InsertCommandTextWidget.Anchor")));
			this.InsertCommandTextWidget.AutoScroll = ((bool)(resources.GetObject("InsertCommandTextWidget.AutoScroll")));
			this.InsertCommandTextWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("InsertCommandTextWidget.AutoScrollMargin")));
			this.InsertCommandTextWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("InsertCommandTextWidget.AutoScrollMinSize")));
			this.InsertCommandTextWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("InsertCommandTextWidget.BackgroundImage")));
			this.InsertCommandTextWidget.ConnectionXML = null;
			this.InsertCommandTextWidget.DB2SQLPAnalyzer = null;
			this.InsertCommandTextWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("InsertCommandTextWidget.Dock")));
			this.InsertCommandTextWidget.Enabled = ((bool)(resources.GetObject("InsertCommandTextWidget.Enabled")));
			this.InsertCommandTextWidget.Font = ((System.Drawing.Font)(resources.GetObject("InsertCommandTextWidget.Font")));
			this.InsertCommandTextWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("InsertCommandTextWidget.ImeMode")));
			this.InsertCommandTextWidget.Location = ((System.Drawing.Point)(resources.GetObject("InsertCommandTextWidget.Location")));
			this.InsertCommandTextWidget.Manager = null;
			this.InsertCommandTextWidget.Name = "InsertCommandTextWidget";
			this.InsertCommandTextWidget.ResultSetObjects = null;
			this.InsertCommandTextWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("InsertCommandTextWidget.RightToLeft")));
			this.InsertCommandTextWidget.Size = ((System.Drawing.Size)(resources.GetObject("InsertCommandTextWidget.Size")));
			this.InsertCommandTextWidget.TabIndex = ((int)(resources.GetObject("InsertCommandTextWidget.TabIndex")));
			this.InsertCommandTextWidget.Visible = ((bool)(resources.GetObject("InsertCommandTextWidget.Visible")));
			this.InsertCommandTextWidget.OnDB2CommandLostFocus += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.InsertCommandTextWidget_OnDB2CommandLostFocus);
			this.InsertCommandTextWidget.OnCMDTypeChanged += new CommandTextWIdget.IBMCMDTypeChangeEventHandler(this.InsertCommandTextWidget_OnCMDTypeChanged);
			this.InsertCommandTextWidget.OnDB2CommandTextChanged += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.InsertCommandTextWidget_OnDB2CommandTextChanged);
			// 
			// InsertAutoGenerateBtn
			// 
			this.InsertAutoGenerateBtn.AccessibleDescription = resources.GetString("InsertAutoGenerateBtn.AccessibleDescription");
			this.InsertAutoGenerateBtn.AccessibleName = resources.GetString("InsertAutoGenerateBtn.AccessibleName");
			this.InsertAutoGenerateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("InsertAutoGenerateBtn.Anchor")));
			this.InsertAutoGenerateBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("InsertAutoGenerateBtn.BackgroundImage")));
			this.InsertAutoGenerateBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("InsertAutoGenerateBtn.Dock")));
			this.InsertAutoGenerateBtn.Enabled = ((bool)(resources.GetObject("InsertAutoGenerateBtn.Enabled")));
			this.InsertAutoGenerateBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("InsertAutoGenerateBtn.FlatStyle")));
			this.InsertAutoGenerateBtn.Font = ((System.Drawing.Font)(resources.GetObject("InsertAutoGenerateBtn.Font")));
			this.InsertAutoGenerateBtn.Image = ((System.Drawing.Image)(resources.GetObject("InsertAutoGenerateBtn.Image")));
			this.InsertAutoGenerateBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertAutoGenerateBtn.ImageAlign")));
			this.InsertAutoGenerateBtn.ImageIndex = ((int)(resources.GetObject("InsertAutoGenerateBtn.ImageIndex")));
			this.InsertAutoGenerateBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("InsertAutoGenerateBtn.ImeMode")));
			this.InsertAutoGenerateBtn.Location = ((System.Drawing.Point)(resources.GetObject("InsertAutoGenerateBtn.Location")));
			this.InsertAutoGenerateBtn.Name = "InsertAutoGenerateBtn";
			this.InsertAutoGenerateBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("InsertAutoGenerateBtn.RightToLeft")));
			this.InsertAutoGenerateBtn.Size = ((System.Drawing.Size)(resources.GetObject("InsertAutoGenerateBtn.Size")));
			this.InsertAutoGenerateBtn.TabIndex = ((int)(resources.GetObject("InsertAutoGenerateBtn.TabIndex")));
			this.InsertAutoGenerateBtn.Text = resources.GetString("InsertAutoGenerateBtn.Text");
			this.InsertAutoGenerateBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertAutoGenerateBtn.TextAlign")));
			this.InsertAutoGenerateBtn.Visible = ((bool)(resources.GetObject("InsertAutoGenerateBtn.Visible")));
			this.InsertAutoGenerateBtn.Click += new System.EventHandler(this.InsertAutoGenerateBtn_Click);
			// 
			// InsertParamBTN
			// 
			this.InsertParamBTN.AccessibleDescription = resources.GetString("InsertParamBTN.AccessibleDescription");
			this.InsertParamBTN.AccessibleName = resources.GetString("InsertParamBTN.AccessibleName");
			this.InsertParamBTN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("InsertParamBTN.Anchor")));
			this.InsertParamBTN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("InsertParamBTN.BackgroundImage")));
			this.InsertParamBTN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("InsertParamBTN.Dock")));
			this.InsertParamBTN.Enabled = ((bool)(resources.GetObject("InsertParamBTN.Enabled")));
			this.InsertParamBTN.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("InsertParamBTN.FlatStyle")));
			this.InsertParamBTN.Font = ((System.Drawing.Font)(resources.GetObject("InsertParamBTN.Font")));
			this.InsertParamBTN.Image = ((System.Drawing.Image)(resources.GetObject("InsertParamBTN.Image")));
			this.InsertParamBTN.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertParamBTN.ImageAlign")));
			this.InsertParamBTN.ImageIndex = ((int)(resources.GetObject("InsertParamBTN.ImageIndex")));
			this.InsertParamBTN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("InsertParamBTN.ImeMode")));
			this.InsertParamBTN.Location = ((System.Drawing.Point)(resources.GetObject("InsertParamBTN.Location")));
			this.InsertParamBTN.Name = "InsertParamBTN";
			this.InsertParamBTN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("InsertParamBTN.RightToLeft")));
			this.InsertParamBTN.Size = ((System.Drawing.Size)(resources.GetObject("InsertParamBTN.Size")));
			this.InsertParamBTN.TabIndex = ((int)(resources.GetObject("InsertParamBTN.TabIndex")));
			this.InsertParamBTN.Text = resources.GetString("InsertParamBTN.Text");
			this.InsertParamBTN.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertParamBTN.TextAlign")));
			this.InsertParamBTN.Visible = ((bool)(resources.GetObject("InsertParamBTN.Visible")));
			this.InsertParamBTN.Click += new System.EventHandler(this.InsertParamBTN_Click);
			// 
			// InsertClearBtn
			// 
			this.InsertClearBtn.AccessibleDescription = resources.GetString("InsertClearBtn.AccessibleDescription");
			this.InsertClearBtn.AccessibleName = resources.GetString("InsertClearBtn.AccessibleName");
			this.InsertClearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("InsertClearBtn.Anchor")));
			this.InsertClearBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("InsertClearBtn.BackgroundImage")));
			this.InsertClearBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("InsertClearBtn.Dock")));
			this.InsertClearBtn.Enabled = ((bool)(resources.GetObject("InsertClearBtn.Enabled")));
			this.InsertClearBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("InsertClearBtn.FlatStyle")));
			this.InsertClearBtn.Font = ((System.Drawing.Font)(resources.GetObject("InsertClearBtn.Font")));
			this.InsertClearBtn.Image = ((System.Drawing.Image)(resources.GetObject("InsertClearBtn.Image")));
			this.InsertClearBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertClearBtn.ImageAlign")));
			this.InsertClearBtn.ImageIndex = ((int)(resources.GetObject("InsertClearBtn.ImageIndex")));
			this.InsertClearBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("InsertClearBtn.ImeMode")));
			this.InsertClearBtn.Location = ((System.Drawing.Point)(resources.GetObject("InsertClearBtn.Location")));
			this.InsertClearBtn.Name = "InsertClearBtn";
			this.InsertClearBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("InsertClearBtn.RightToLeft")));
			this.InsertClearBtn.Size = ((System.Drawing.Size)(resources.GetObject("InsertClearBtn.Size")));
			this.InsertClearBtn.TabIndex = ((int)(resources.GetObject("InsertClearBtn.TabIndex")));
			this.InsertClearBtn.Text = resources.GetString("InsertClearBtn.Text");
			this.InsertClearBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InsertClearBtn.TextAlign")));
			this.InsertClearBtn.Visible = ((bool)(resources.GetObject("InsertClearBtn.Visible")));
			// 
			// SQLUpdatePage
			// 
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).AccessibleDescription = resources.GetString("SQLUpdatePage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).AccessibleName = resources.GetString("SQLUpdatePage.AccessibleName");
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLUpdatePage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.SQLUpdatePage)).AutoScroll = ((bool)(resources.GetObject("SQLUpdatePage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.SQLUpdatePage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SQLUpdatePage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.SQLUpdatePage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SQLUpdatePage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLUpdatePage.BackgroundImage")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Controls.Add(this.UpdateValidateBtn);
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Controls.Add(this.UpdateCommandTextWidget);
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Controls.Add(this.UpdateAutoGenerateBtn);
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Controls.Add(this.UpdateParamBtn);
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Controls.Add(this.UpdateClearBtn);
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLUpdatePage.Dock")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Enabled = ((bool)(resources.GetObject("SQLUpdatePage.Enabled")));
			this.SQLUpdatePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Font = ((System.Drawing.Font)(resources.GetObject("SQLUpdatePage.Font")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLUpdatePage.ImeMode")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Location = ((System.Drawing.Point)(resources.GetObject("SQLUpdatePage.Location")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Name = "SQLUpdatePage";
			this.SQLUpdatePage.PageCaption = resources.GetString("SQLUpdatePage.PageCaption");
			this.SQLUpdatePage.PageDescription = resources.GetString("SQLUpdatePage.PageDescription");
			this.SQLUpdatePage.PageTitleBarText = resources.GetString("SQLUpdatePage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLUpdatePage.RightToLeft")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Size = ((System.Drawing.Size)(resources.GetObject("SQLUpdatePage.Size")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).TabIndex = ((int)(resources.GetObject("SQLUpdatePage.TabIndex")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Visible = ((bool)(resources.GetObject("SQLUpdatePage.Visible")));
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).Enter += new System.EventHandler(this.SQLUpdatePage_Enter);
			this.SQLUpdatePage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLUpdatePage_BackButtonClick);
			this.SQLUpdatePage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLUpdatePage_NextButtonClick);
			// 
			// UpdateValidateBtn
			// 
			this.UpdateValidateBtn.AccessibleDescription = resources.GetString("UpdateValidateBtn.AccessibleDescription");
			this.UpdateValidateBtn.AccessibleName = resources.GetString("UpdateValidateBtn.AccessibleName");
			this.UpdateValidateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UpdateValidateBtn.Anchor")));
			this.UpdateValidateBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("UpdateValidateBtn.BackgroundImage")));
			this.UpdateValidateBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UpdateValidateBtn.Dock")));
			this.UpdateValidateBtn.Enabled = ((bool)(resources.GetObject("UpdateValidateBtn.Enabled")));
			this.UpdateValidateBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("UpdateValidateBtn.FlatStyle")));
			this.UpdateValidateBtn.Font = ((System.Drawing.Font)(resources.GetObject("UpdateValidateBtn.Font")));
			this.UpdateValidateBtn.Image = ((System.Drawing.Image)(resources.GetObject("UpdateValidateBtn.Image")));
			this.UpdateValidateBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateValidateBtn.ImageAlign")));
			this.UpdateValidateBtn.ImageIndex = ((int)(resources.GetObject("UpdateValidateBtn.ImageIndex")));
			this.UpdateValidateBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UpdateValidateBtn.ImeMode")));
			this.UpdateValidateBtn.Location = ((System.Drawing.Point)(resources.GetObject("UpdateValidateBtn.Location")));
			this.UpdateValidateBtn.Name = "UpdateValidateBtn";
			this.UpdateValidateBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UpdateValidateBtn.RightToLeft")));
			this.UpdateValidateBtn.Size = ((System.Drawing.Size)(resources.GetObject("UpdateValidateBtn.Size")));
			this.UpdateValidateBtn.TabIndex = ((int)(resources.GetObject("UpdateValidateBtn.TabIndex")));
			this.UpdateValidateBtn.Text = resources.GetString("UpdateValidateBtn.Text");
			this.UpdateValidateBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateValidateBtn.TextAlign")));
			this.UpdateValidateBtn.Visible = ((bool)(resources.GetObject("UpdateValidateBtn.Visible")));
			
			// 
			// UpdateCommandTextWidget
			// 
			this.UpdateCommandTextWidget.AccessibleDescription = resources.GetString("UpdateCommandTextWidget.AccessibleDescription");
			this.UpdateCommandTextWidget.AccessibleName = resources.GetString("UpdateCommandTextWidget.AccessibleName");
			this.UpdateCommandTextWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UpdateCommandTextWidget.Anchor")));
			this.UpdateCommandTextWidget.AutoScroll = ((bool)(resources.GetObject("UpdateCommandTextWidget.AutoScroll")));
			this.UpdateCommandTextWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("UpdateCommandTextWidget.AutoScrollMargin")));
			this.UpdateCommandTextWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("UpdateCommandTextWidget.AutoScrollMinSize")));
			this.UpdateCommandTextWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("UpdateCommandTextWidget.BackgroundImage")));
			this.UpdateCommandTextWidget.ConnectionXML = null;
			this.UpdateCommandTextWidget.DB2SQLPAnalyzer = null;
			this.UpdateCommandTextWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UpdateCommandTextWidget.Dock")));
			this.UpdateCommandTextWidget.Enabled = ((bool)(resources.GetObject("UpdateCommandTextWidget.Enabled")));
			this.UpdateCommandTextWidget.Font = ((System.Drawing.Font)(resources.GetObject("UpdateCommandTextWidget.Font")));
			this.UpdateCommandTextWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UpdateCommandTextWidget.ImeMode")));
			this.UpdateCommandTextWidget.Location = ((System.Drawing.Point)(resources.GetObject("UpdateCommandTextWidget.Location")));
			this.UpdateCommandTextWidget.Manager = null;
			this.UpdateCommandTextWidget.Name = "UpdateCommandTextWidget";
			this.UpdateCommandTextWidget.ResultSetObjects = null;
			this.UpdateCommandTextWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UpdateCommandTextWidget.RightToLeft")));
			this.UpdateCommandTextWidget.Size = ((System.Drawing.Size)(resources.GetObject("UpdateCommandTextWidget.Size")));
			this.UpdateCommandTextWidget.TabIndex = ((int)(resources.GetObject("UpdateCommandTextWidget.TabIndex")));
			this.UpdateCommandTextWidget.Visible = ((bool)(resources.GetObject("UpdateCommandTextWidget.Visible")));
			this.UpdateCommandTextWidget.OnDB2CommandLostFocus += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.UpdateCommandTextWidget_OnDB2CommandLostFocus);
			this.UpdateCommandTextWidget.OnCMDTypeChanged += new CommandTextWIdget.IBMCMDTypeChangeEventHandler(this.UpdateCommandTextWidget_OnCMDTypeChanged);
			this.UpdateCommandTextWidget.OnDB2CommandTextChanged += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.UpdateCommandTextWidget_OnDB2CommandTextChanged);
			// 
			// UpdateAutoGenerateBtn
			// 
			this.UpdateAutoGenerateBtn.AccessibleDescription = resources.GetString("UpdateAutoGenerateBtn.AccessibleDescription");
			this.UpdateAutoGenerateBtn.AccessibleName = resources.GetString("UpdateAutoGenerateBtn.AccessibleName");
			this.UpdateAutoGenerateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UpdateAutoGenerateBtn.Anchor")));
			this.UpdateAutoGenerateBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("UpdateAutoGenerateBtn.BackgroundImage")));
			this.UpdateAutoGenerateBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UpdateAutoGenerateBtn.Dock")));
			this.UpdateAutoGenerateBtn.Enabled = ((bool)(resources.GetObject("UpdateAutoGenerateBtn.Enabled")));
			this.UpdateAutoGenerateBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("UpdateAutoGenerateBtn.FlatStyle")));
			this.UpdateAutoGenerateBtn.Font = ((System.Drawing.Font)(resources.GetObject("UpdateAutoGenerateBtn.Font")));
			this.UpdateAutoGenerateBtn.Image = ((System.Drawing.Image)(resources.GetObject("UpdateAutoGenerateBtn.Image")));
			this.UpdateAutoGenerateBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateAutoGenerateBtn.ImageAlign")));
			this.UpdateAutoGenerateBtn.ImageIndex = ((int)(resources.GetObject("UpdateAutoGenerateBtn.ImageIndex")));
			this.UpdateAutoGenerateBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UpdateAutoGenerateBtn.ImeMode")));
			this.UpdateAutoGenerateBtn.Location = ((System.Drawing.Point)(resources.GetObject("UpdateAutoGenerateBtn.Location")));
			this.UpdateAutoGenerateBtn.Name = "UpdateAutoGenerateBtn";
			this.UpdateAutoGenerateBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UpdateAutoGenerateBtn.RightToLeft")));
			this.UpdateAutoGenerateBtn.Size = ((System.Drawing.Size)(resources.GetObject("UpdateAutoGenerateBtn.Size")));
			this.UpdateAutoGenerateBtn.TabIndex = ((int)(resources.GetObject("UpdateAutoGenerateBtn.TabIndex")));
			this.UpdateAutoGenerateBtn.Text = resources.GetString("UpdateAutoGenerateBtn.Text");
			this.UpdateAutoGenerateBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateAutoGenerateBtn.TextAlign")));
			this.UpdateAutoGenerateBtn.Visible = ((bool)(resources.GetObject("UpdateAutoGenerateBtn.Visible")));
			this.UpdateAutoGenerateBtn.Click += new System.EventHandler(this.UpdateAutoGenerateBtn_Click);
			// 
			// UpdateParamBtn
			// 
			this.UpdateParamBtn.AccessibleDescription = resources.GetString("UpdateParamBtn.AccessibleDescription");
			this.UpdateParamBtn.AccessibleName = resources.GetString("UpdateParamBtn.AccessibleName");
			this.UpdateParamBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UpdateParamBtn.Anchor")));
			this.UpdateParamBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("UpdateParamBtn.BackgroundImage")));
			this.UpdateParamBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UpdateParamBtn.Dock")));
			this.UpdateParamBtn.Enabled = ((bool)(resources.GetObject("UpdateParamBtn.Enabled")));
			this.UpdateParamBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("UpdateParamBtn.FlatStyle")));
			this.UpdateParamBtn.Font = ((System.Drawing.Font)(resources.GetObject("UpdateParamBtn.Font")));
			this.UpdateParamBtn.Image = ((System.Drawing.Image)(resources.GetObject("UpdateParamBtn.Image")));
			this.UpdateParamBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateParamBtn.ImageAlign")));
			this.UpdateParamBtn.ImageIndex = ((int)(resources.GetObject("UpdateParamBtn.ImageIndex")));
			this.UpdateParamBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UpdateParamBtn.ImeMode")));
			this.UpdateParamBtn.Location = ((System.Drawing.Point)(resources.GetObject("UpdateParamBtn.Location")));
			this.UpdateParamBtn.Name = "UpdateParamBtn";
			this.UpdateParamBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UpdateParamBtn.RightToLeft")));
			this.UpdateParamBtn.Size = ((System.Drawing.Size)(resources.GetObject("UpdateParamBtn.Size")));
			this.UpdateParamBtn.TabIndex = ((int)(resources.GetObject("UpdateParamBtn.TabIndex")));
			this.UpdateParamBtn.Text = resources.GetString("UpdateParamBtn.Text");
			this.UpdateParamBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateParamBtn.TextAlign")));
			this.UpdateParamBtn.Visible = ((bool)(resources.GetObject("UpdateParamBtn.Visible")));
			this.UpdateParamBtn.Click += new System.EventHandler(this.UpdateParamBTN_Click);
			// 
			// UpdateClearBtn
			// 
			this.UpdateClearBtn.AccessibleDescription = resources.GetString("UpdateClearBtn.AccessibleDescription");
			this.UpdateClearBtn.AccessibleName = resources.GetString("UpdateClearBtn.AccessibleName");
			this.UpdateClearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UpdateClearBtn.Anchor")));
			this.UpdateClearBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("UpdateClearBtn.BackgroundImage")));
			this.UpdateClearBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UpdateClearBtn.Dock")));
			this.UpdateClearBtn.Enabled = ((bool)(resources.GetObject("UpdateClearBtn.Enabled")));
			this.UpdateClearBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("UpdateClearBtn.FlatStyle")));
			this.UpdateClearBtn.Font = ((System.Drawing.Font)(resources.GetObject("UpdateClearBtn.Font")));
			this.UpdateClearBtn.Image = ((System.Drawing.Image)(resources.GetObject("UpdateClearBtn.Image")));
			this.UpdateClearBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateClearBtn.ImageAlign")));
			this.UpdateClearBtn.ImageIndex = ((int)(resources.GetObject("UpdateClearBtn.ImageIndex")));
			this.UpdateClearBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UpdateClearBtn.ImeMode")));
			this.UpdateClearBtn.Location = ((System.Drawing.Point)(resources.GetObject("UpdateClearBtn.Location")));
			this.UpdateClearBtn.Name = "UpdateClearBtn";
			this.UpdateClearBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UpdateClearBtn.RightToLeft")));
			this.UpdateClearBtn.Size = ((System.Drawing.Size)(resources.GetObject("UpdateClearBtn.Size")));
			this.UpdateClearBtn.TabIndex = ((int)(resources.GetObject("UpdateClearBtn.TabIndex")));
			this.UpdateClearBtn.Text = resources.GetString("UpdateClearBtn.Text");
			this.UpdateClearBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdateClearBtn.TextAlign")));
			this.UpdateClearBtn.Visible = ((bool)(resources.GetObject("UpdateClearBtn.Visible")));
			// 
			// SQLDeletePage
			// 
			((System.Windows.Forms.Control)(this.SQLDeletePage)).AccessibleDescription = resources.GetString("SQLDeletePage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.SQLDeletePage)).AccessibleName = resources.GetString("SQLDeletePage.AccessibleName");
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SQLDeletePage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.SQLDeletePage)).AutoScroll = ((bool)(resources.GetObject("SQLDeletePage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.SQLDeletePage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SQLDeletePage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.SQLDeletePage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SQLDeletePage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLDeletePage.BackgroundImage")));

			((System.Windows.Forms.Control)(this.SQLDeletePage)).Controls.Add(this.DeleteValidateBtn);
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Controls.Add(this.DeleteCommandTextWidget);
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Controls.Add(this.DeleteAutoGenerateBtn);
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Controls.Add(this.DeleteParamBtn);
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Controls.Add(this.DeleteClearBtn);
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SQLDeletePage.Dock")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Enabled = ((bool)(resources.GetObject("SQLDeletePage.Enabled")));
			this.SQLDeletePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Font = ((System.Drawing.Font)(resources.GetObject("SQLDeletePage.Font")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SQLDeletePage.ImeMode")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Location = ((System.Drawing.Point)(resources.GetObject("SQLDeletePage.Location")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Name = "SQLDeletePage";
			this.SQLDeletePage.PageCaption = resources.GetString("SQLDeletePage.PageCaption");
			this.SQLDeletePage.PageDescription = resources.GetString("SQLDeletePage.PageDescription");
			this.SQLDeletePage.PageTitleBarText = resources.GetString("SQLDeletePage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.SQLDeletePage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SQLDeletePage.RightToLeft")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Size = ((System.Drawing.Size)(resources.GetObject("SQLDeletePage.Size")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).TabIndex = ((int)(resources.GetObject("SQLDeletePage.TabIndex")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Visible = ((bool)(resources.GetObject("SQLDeletePage.Visible")));
			((System.Windows.Forms.Control)(this.SQLDeletePage)).Enter += new System.EventHandler(this.SQLDeletePage_Enter);
			this.SQLDeletePage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLDeletePage_BackButtonClick);
			this.SQLDeletePage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLDeletePage_NextButtonClick);
			// 
			// DeleteValidateBtn
			// 
			this.DeleteValidateBtn.AccessibleDescription = resources.GetString("DeleteValidateBtn.AccessibleDescription");
			this.DeleteValidateBtn.AccessibleName = resources.GetString("DeleteValidateBtn.AccessibleName");
			this.DeleteValidateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DeleteValidateBtn.Anchor")));
			this.DeleteValidateBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DeleteValidateBtn.BackgroundImage")));
			this.DeleteValidateBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DeleteValidateBtn.Dock")));
			this.DeleteValidateBtn.Enabled = ((bool)(resources.GetObject("DeleteValidateBtn.Enabled")));
			this.DeleteValidateBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DeleteValidateBtn.FlatStyle")));
			this.DeleteValidateBtn.Font = ((System.Drawing.Font)(resources.GetObject("DeleteValidateBtn.Font")));
			this.DeleteValidateBtn.Image = ((System.Drawing.Image)(resources.GetObject("DeleteValidateBtn.Image")));
			this.DeleteValidateBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteValidateBtn.ImageAlign")));
			this.DeleteValidateBtn.ImageIndex = ((int)(resources.GetObject("DeleteValidateBtn.ImageIndex")));
			this.DeleteValidateBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DeleteValidateBtn.ImeMode")));
			this.DeleteValidateBtn.Location = ((System.Drawing.Point)(resources.GetObject("DeleteValidateBtn.Location")));
			this.DeleteValidateBtn.Name = "DeleteValidateBtn";
			this.DeleteValidateBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DeleteValidateBtn.RightToLeft")));
			this.DeleteValidateBtn.Size = ((System.Drawing.Size)(resources.GetObject("DeleteValidateBtn.Size")));
			this.DeleteValidateBtn.TabIndex = ((int)(resources.GetObject("DeleteValidateBtn.TabIndex")));
			this.DeleteValidateBtn.Text = resources.GetString("DeleteValidateBtn.Text");
			this.DeleteValidateBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteValidateBtn.TextAlign")));
			this.DeleteValidateBtn.Visible = ((bool)(resources.GetObject("DeleteValidateBtn.Visible")));
			// 
			// DeleteCommandTextWidget
			// 
			this.DeleteCommandTextWidget.AccessibleDescription = resources.GetString("DeleteCommandTextWidget.AccessibleDescription");
			this.DeleteCommandTextWidget.AccessibleName = resources.GetString("DeleteCommandTextWidget.AccessibleName");
			this.DeleteCommandTextWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DeleteCommandTextWidget.Anchor")));
			this.DeleteCommandTextWidget.AutoScroll = ((bool)(resources.GetObject("DeleteCommandTextWidget.AutoScroll")));
			this.DeleteCommandTextWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("DeleteCommandTextWidget.AutoScrollMargin")));
			this.DeleteCommandTextWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("DeleteCommandTextWidget.AutoScrollMinSize")));
			this.DeleteCommandTextWidget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DeleteCommandTextWidget.BackgroundImage")));
			this.DeleteCommandTextWidget.ConnectionXML = null;
			this.DeleteCommandTextWidget.DB2SQLPAnalyzer = null;
			this.DeleteCommandTextWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DeleteCommandTextWidget.Dock")));
			this.DeleteCommandTextWidget.Enabled = ((bool)(resources.GetObject("DeleteCommandTextWidget.Enabled")));
			this.DeleteCommandTextWidget.Font = ((System.Drawing.Font)(resources.GetObject("DeleteCommandTextWidget.Font")));
			this.DeleteCommandTextWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DeleteCommandTextWidget.ImeMode")));
			this.DeleteCommandTextWidget.Location = ((System.Drawing.Point)(resources.GetObject("DeleteCommandTextWidget.Location")));
			this.DeleteCommandTextWidget.Manager = null;
			this.DeleteCommandTextWidget.Name = "DeleteCommandTextWidget";
			this.DeleteCommandTextWidget.ResultSetObjects = null;
			this.DeleteCommandTextWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DeleteCommandTextWidget.RightToLeft")));
			this.DeleteCommandTextWidget.Size = ((System.Drawing.Size)(resources.GetObject("DeleteCommandTextWidget.Size")));
			this.DeleteCommandTextWidget.TabIndex = ((int)(resources.GetObject("DeleteCommandTextWidget.TabIndex")));
			this.DeleteCommandTextWidget.Visible = ((bool)(resources.GetObject("DeleteCommandTextWidget.Visible")));
			this.DeleteCommandTextWidget.OnDB2CommandLostFocus += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.DeleteCommandTextWidget_OnDB2CommandLostFocus);
			this.DeleteCommandTextWidget.OnCMDTypeChanged += new CommandTextWIdget.IBMCMDTypeChangeEventHandler(this.DeleteCommandTextWidget_OnCMDTypeChanged);
			this.DeleteCommandTextWidget.OnDB2CommandTextChanged += new CommandTextWIdget.IBMCMDTextChangedEventHandler(this.DeleteCommandTextWidget_OnDB2CommandTextChanged);
			// 
			// DeleteAutoGenerateBtn
			// 
			this.DeleteAutoGenerateBtn.AccessibleDescription = resources.GetString("DeleteAutoGenerateBtn.AccessibleDescription");
			this.DeleteAutoGenerateBtn.AccessibleName = resources.GetString("DeleteAutoGenerateBtn.AccessibleName");
			this.DeleteAutoGenerateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DeleteAutoGenerateBtn.Anchor")));
			this.DeleteAutoGenerateBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DeleteAutoGenerateBtn.BackgroundImage")));
			this.DeleteAutoGenerateBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DeleteAutoGenerateBtn.Dock")));
			this.DeleteAutoGenerateBtn.Enabled = ((bool)(resources.GetObject("DeleteAutoGenerateBtn.Enabled")));
			this.DeleteAutoGenerateBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DeleteAutoGenerateBtn.FlatStyle")));
			this.DeleteAutoGenerateBtn.Font = ((System.Drawing.Font)(resources.GetObject("DeleteAutoGenerateBtn.Font")));
			this.DeleteAutoGenerateBtn.Image = ((System.Drawing.Image)(resources.GetObject("DeleteAutoGenerateBtn.Image")));
			this.DeleteAutoGenerateBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteAutoGenerateBtn.ImageAlign")));
			this.DeleteAutoGenerateBtn.ImageIndex = ((int)(resources.GetObject("DeleteAutoGenerateBtn.ImageIndex")));
			this.DeleteAutoGenerateBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DeleteAutoGenerateBtn.ImeMode")));
			this.DeleteAutoGenerateBtn.Location = ((System.Drawing.Point)(resources.GetObject("DeleteAutoGenerateBtn.Location")));
			this.DeleteAutoGenerateBtn.Name = "DeleteAutoGenerateBtn";
			this.DeleteAutoGenerateBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DeleteAutoGenerateBtn.RightToLeft")));
			this.DeleteAutoGenerateBtn.Size = ((System.Drawing.Size)(resources.GetObject("DeleteAutoGenerateBtn.Size")));
			this.DeleteAutoGenerateBtn.TabIndex = ((int)(resources.GetObject("DeleteAutoGenerateBtn.TabIndex")));
			this.DeleteAutoGenerateBtn.Text = resources.GetString("DeleteAutoGenerateBtn.Text");
			this.DeleteAutoGenerateBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteAutoGenerateBtn.TextAlign")));
			this.DeleteAutoGenerateBtn.Visible = ((bool)(resources.GetObject("DeleteAutoGenerateBtn.Visible")));
			this.DeleteAutoGenerateBtn.Click += new System.EventHandler(this.DeleteAutoGenerateBtn_Click);
			// 
			// DeleteParamBtn
			// 
			this.DeleteParamBtn.AccessibleDescription = resources.GetString("DeleteParamBtn.AccessibleDescription");
			this.DeleteParamBtn.AccessibleName = resources.GetString("DeleteParamBtn.AccessibleName");
			this.DeleteParamBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DeleteParamBtn.Anchor")));
			this.DeleteParamBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DeleteParamBtn.BackgroundImage")));
			this.DeleteParamBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DeleteParamBtn.Dock")));
			this.DeleteParamBtn.Enabled = ((bool)(resources.GetObject("DeleteParamBtn.Enabled")));
			this.DeleteParamBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DeleteParamBtn.FlatStyle")));
			this.DeleteParamBtn.Font = ((System.Drawing.Font)(resources.GetObject("DeleteParamBtn.Font")));
			this.DeleteParamBtn.Image = ((System.Drawing.Image)(resources.GetObject("DeleteParamBtn.Image")));
			this.DeleteParamBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteParamBtn.ImageAlign")));
			this.DeleteParamBtn.ImageIndex = ((int)(resources.GetObject("DeleteParamBtn.ImageIndex")));
			this.DeleteParamBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DeleteParamBtn.ImeMode")));
			this.DeleteParamBtn.Location = ((System.Drawing.Point)(resources.GetObject("DeleteParamBtn.Location")));
			this.DeleteParamBtn.Name = "DeleteParamBtn";
			this.DeleteParamBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DeleteParamBtn.RightToLeft")));
			this.DeleteParamBtn.Size = ((System.Drawing.Size)(resources.GetObject("DeleteParamBtn.Size")));
			this.DeleteParamBtn.TabIndex = ((int)(resources.GetObject("DeleteParamBtn.TabIndex")));
			this.DeleteParamBtn.Text = resources.GetString("DeleteParamBtn.Text");
			this.DeleteParamBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteParamBtn.TextAlign")));
			this.DeleteParamBtn.Visible = ((bool)(resources.GetObject("DeleteParamBtn.Visible")));
			this.DeleteParamBtn.Click += new System.EventHandler(this.DeleteParamBTN_Click);
			// 
			// DeleteClearBtn
			// 
			this.DeleteClearBtn.AccessibleDescription = resources.GetString("DeleteClearBtn.AccessibleDescription");
			this.DeleteClearBtn.AccessibleName = resources.GetString("DeleteClearBtn.AccessibleName");
			this.DeleteClearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DeleteClearBtn.Anchor")));
			this.DeleteClearBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DeleteClearBtn.BackgroundImage")));
			this.DeleteClearBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DeleteClearBtn.Dock")));
			this.DeleteClearBtn.Enabled = ((bool)(resources.GetObject("DeleteClearBtn.Enabled")));
			this.DeleteClearBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DeleteClearBtn.FlatStyle")));
			this.DeleteClearBtn.Font = ((System.Drawing.Font)(resources.GetObject("DeleteClearBtn.Font")));
			this.DeleteClearBtn.Image = ((System.Drawing.Image)(resources.GetObject("DeleteClearBtn.Image")));
			this.DeleteClearBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteClearBtn.ImageAlign")));
			this.DeleteClearBtn.ImageIndex = ((int)(resources.GetObject("DeleteClearBtn.ImageIndex")));
			this.DeleteClearBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DeleteClearBtn.ImeMode")));
			this.DeleteClearBtn.Location = ((System.Drawing.Point)(resources.GetObject("DeleteClearBtn.Location")));
			this.DeleteClearBtn.Name = "DeleteClearBtn";
			this.DeleteClearBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DeleteClearBtn.RightToLeft")));
			this.DeleteClearBtn.Size = ((System.Drawing.Size)(resources.GetObject("DeleteClearBtn.Size")));
			this.DeleteClearBtn.TabIndex = ((int)(resources.GetObject("DeleteClearBtn.TabIndex")));
			this.DeleteClearBtn.Text = resources.GetString("DeleteClearBtn.Text");
			this.DeleteClearBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DeleteClearBtn.TextAlign")));
			this.DeleteClearBtn.Visible = ((bool)(resources.GetObject("DeleteClearBtn.Visible")));
			// 
			// SummaryPage
			// 
			((System.Windows.Forms.Control)(this.SummaryPage)).AccessibleDescription = resources.GetString("SummaryPage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.SummaryPage)).AccessibleName = resources.GetString("SummaryPage.AccessibleName");
			((System.Windows.Forms.Control)(this.SummaryPage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SummaryPage.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.SummaryPage)).AutoScroll = ((bool)(resources.GetObject("SummaryPage.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.SummaryPage)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SummaryPage.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.SummaryPage)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SummaryPage.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.SummaryPage)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SummaryPage.BackgroundImage")));
			((System.Windows.Forms.Control)(this.SummaryPage)).Controls.Add(this.SummaryListView);
			((System.Windows.Forms.Control)(this.SummaryPage)).Controls.Add(this.FinishFinalMessageLbl);
			((System.Windows.Forms.Control)(this.SummaryPage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SummaryPage.Dock")));
			((System.Windows.Forms.Control)(this.SummaryPage)).Enabled = ((bool)(resources.GetObject("SummaryPage.Enabled")));
			((System.Windows.Forms.Control)(this.SummaryPage)).Font = ((System.Drawing.Font)(resources.GetObject("SummaryPage.Font")));
			((System.Windows.Forms.Control)(this.SummaryPage)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SummaryPage.ImeMode")));
			((System.Windows.Forms.Control)(this.SummaryPage)).Location = ((System.Drawing.Point)(resources.GetObject("SummaryPage.Location")));
			((System.Windows.Forms.Control)(this.SummaryPage)).Name = "SummaryPage";
			this.SummaryPage.PageCaption = resources.GetString("SummaryPage.PageCaption");
			this.SummaryPage.PageDescription = resources.GetString("SummaryPage.PageDescription");
			this.SummaryPage.PageTitleBarText = resources.GetString("SummaryPage.PageTitleBarText");
			((System.Windows.Forms.Control)(this.SummaryPage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SummaryPage.RightToLeft")));
			((System.Windows.Forms.Control)(this.SummaryPage)).Size = ((System.Drawing.Size)(resources.GetObject("SummaryPage.Size")));
			((System.Windows.Forms.Control)(this.SummaryPage)).TabIndex = ((int)(resources.GetObject("SummaryPage.TabIndex")));
			((System.Windows.Forms.Control)(this.SummaryPage)).Visible = ((bool)(resources.GetObject("SummaryPage.Visible")));
			this.SummaryPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SummaryPage_BackButtonClick);
			// 
			// SummaryListView
			// 
			this.SummaryListView.AccessibleDescription = resources.GetString("SummaryListView.AccessibleDescription");
			this.SummaryListView.AccessibleName = resources.GetString("SummaryListView.AccessibleName");
			this.SummaryListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("SummaryListView.Alignment")));
			this.SummaryListView.AllowColumnReorder = true;
			this.SummaryListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SummaryListView.Anchor")));
			this.SummaryListView.BackColor = System.Drawing.SystemColors.Info;
			this.SummaryListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SummaryListView.BackgroundImage")));
			this.SummaryListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader1,
																							  this.columnHeader2});
			this.SummaryListView.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.SummaryListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SummaryListView.Dock")));
			this.SummaryListView.Enabled = ((bool)(resources.GetObject("SummaryListView.Enabled")));
			this.SummaryListView.Font = ((System.Drawing.Font)(resources.GetObject("SummaryListView.Font")));
			this.SummaryListView.GridLines = true;
			this.SummaryListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.SummaryListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SummaryListView.ImeMode")));
			this.SummaryListView.LabelWrap = ((bool)(resources.GetObject("SummaryListView.LabelWrap")));
			this.SummaryListView.Location = ((System.Drawing.Point)(resources.GetObject("SummaryListView.Location")));
			this.SummaryListView.MultiSelect = false;
			this.SummaryListView.Name = "SummaryListView";
			this.SummaryListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SummaryListView.RightToLeft")));
			this.SummaryListView.Scrollable = false;
			this.SummaryListView.Size = ((System.Drawing.Size)(resources.GetObject("SummaryListView.Size")));
			this.SummaryListView.TabIndex = ((int)(resources.GetObject("SummaryListView.TabIndex")));
			this.SummaryListView.Text = resources.GetString("SummaryListView.Text");
			this.SummaryListView.View = System.Windows.Forms.View.Details;
			this.SummaryListView.Visible = ((bool)(resources.GetObject("SummaryListView.Visible")));
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
			this.columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader1.TextAlign")));
			this.columnHeader1.Width = ((int)(resources.GetObject("columnHeader1.Width")));
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = resources.GetString("columnHeader2.Text");
			this.columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader2.TextAlign")));
			this.columnHeader2.Width = ((int)(resources.GetObject("columnHeader2.Width")));
			// 
			// FinishFinalMessageLbl
			// 
			this.FinishFinalMessageLbl.AccessibleDescription = resources.GetString("FinishFinalMessageLbl.AccessibleDescription");
			this.FinishFinalMessageLbl.AccessibleName = resources.GetString("FinishFinalMessageLbl.AccessibleName");
			this.FinishFinalMessageLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("FinishFinalMessageLbl.Anchor")));
			this.FinishFinalMessageLbl.AutoSize = ((bool)(resources.GetObject("FinishFinalMessageLbl.AutoSize")));
			this.FinishFinalMessageLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("FinishFinalMessageLbl.Dock")));
			this.FinishFinalMessageLbl.Enabled = ((bool)(resources.GetObject("FinishFinalMessageLbl.Enabled")));
			this.FinishFinalMessageLbl.Font = ((System.Drawing.Font)(resources.GetObject("FinishFinalMessageLbl.Font")));
			this.FinishFinalMessageLbl.Image = ((System.Drawing.Image)(resources.GetObject("FinishFinalMessageLbl.Image")));
			this.FinishFinalMessageLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("FinishFinalMessageLbl.ImageAlign")));
			this.FinishFinalMessageLbl.ImageIndex = ((int)(resources.GetObject("FinishFinalMessageLbl.ImageIndex")));
			this.FinishFinalMessageLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("FinishFinalMessageLbl.ImeMode")));
			this.FinishFinalMessageLbl.Location = ((System.Drawing.Point)(resources.GetObject("FinishFinalMessageLbl.Location")));
			this.FinishFinalMessageLbl.Name = "FinishFinalMessageLbl";
			this.FinishFinalMessageLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("FinishFinalMessageLbl.RightToLeft")));
			this.FinishFinalMessageLbl.Size = ((System.Drawing.Size)(resources.GetObject("FinishFinalMessageLbl.Size")));
			this.FinishFinalMessageLbl.TabIndex = ((int)(resources.GetObject("FinishFinalMessageLbl.TabIndex")));
			this.FinishFinalMessageLbl.Text = resources.GetString("FinishFinalMessageLbl.Text");
			this.FinishFinalMessageLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("FinishFinalMessageLbl.TextAlign")));
			this.FinishFinalMessageLbl.Visible = ((bool)(resources.GetObject("FinishFinalMessageLbl.Visible")));
			// 
			// DB2DAWizard
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "DB2DAWizard";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.TitleBarText = "assass";
			this.TitleStyle = ActiproSoftware.Wizard.WizardDialogTitleStyle.TitleBar;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DB2DAWizard_Closing);
			((System.Windows.Forms.Control)(this.Wizard)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.startPage)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.ConnectionPage)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.SQLOptionPage)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.SQLSelectPage)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.SQLInsertPage)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.SQLUpdatePage)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.SQLDeletePage)).ResumeLayout(false);
			((System.Windows.Forms.Control)(this.SummaryPage)).ResumeLayout(false);
			this.ResumeLayout(false);
		}

#endregion
	}
}
