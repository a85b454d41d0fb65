/*
 * Drives an eight-page Actipro wizard that collects everything needed to generate a
 * stored-procedure creation script. The pages run welcome, name, SQL statements, return columns,
 * parameters, script options, project and summary. Every edit handler writes straight into the
 * NameLengthLimits descriptor held in lDB2SchemaMemoryCopy, which also supplies name-length
 * limits, defaults and the final script through GetScript. ImplResetTheUI must run before the
 * pages are used, because ConfigureReturnTypeView binds the statement list to the descriptor and
 * seeds a first statement that the statement handlers then dereference without null checks. ToXML
 * and FromXML round-trip the descriptor through a child node of the master XML model, and
 * PopulateTheListView fills the summary page from it. Many members are empty virtual hooks or
 * overridable label properties, so a derived widget can reuse the same page set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;


namespace IBM.Data.Tools.Db2Wizard.sp.gui
{
	public partial class CreateSpWidget : WidgetBase 
	{
		/// <summary>
		/// Builds the controls and tags the widget as the "SP" manager.
		/// </summary>
		public CreateSpWidget()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which ends by setting XMLManagerRootTagName to an
			// empty string; swapping the order would leave the root tag empty.
			this.XMLManagerRootTagName = "SP";
			this.ManagerID = "SP";
			//find that schema connection attach widget has the scroll bar, adjust the width of the schema connection box
			dB2SchemaConnComboBox1.Width = dB2SchemaConnComboBox1.Width - 5;

		}

		#region Dispose

		/// <summary>
		/// Disposes the designer container only when called from Dispose() and the container
		/// exists, then lets the base class release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#endregion



		#region Protected Member Variables

		/// <summary>
		/// Hosts the eight pages in the order given to Pages.AddRange; the Next, Back and Finish
		/// handlers below depend on that order.
		/// </summary>
		protected ActiproSoftware.Wizard.Wizard Wizard1;

		private System.Windows.Forms.Label WelcomeDetailLabel;
		private System.Windows.Forms.Label WelComePageMainLabel;
		protected ActiproSoftware.Wizard.WizardWelcomePage WelcomePage;
		/// <summary>
		/// Combined connection and schema picker on the name page; its change and lost-focus events
		/// both copy the chosen schema into the descriptor.
		/// </summary>
		private DB2SchemaConnComboBox dB2SchemaConnComboBox1;
		
		protected System.Windows.Forms.Label UDFORtrnTypeLabel;
		protected System.Windows.Forms.ComboBox UDFOutPutTypeComboBox;
		protected System.Windows.Forms.Label UDFOutPutTypeLabel;
		private System.Windows.Forms.Label SchemaNameLabel;
		private System.Windows.Forms.Label SpecificNameLbl;
		private System.Windows.Forms.TextBox SpecificNameTextField;
		protected System.Windows.Forms.Label CommentLabel;
		protected System.Windows.Forms.TextBox CommentTextField;
		private System.Windows.Forms.TextBox NameTextField;
		private System.Windows.Forms.Label ProcedureNameLabel;



		protected IBMVSNetListBox iBMVSNetListBoxControl1;
		protected System.Windows.Forms.GroupBox SQLDetailGroupBox;
		protected IBMVSSQLEditor SQLStatementField;
		protected System.Windows.Forms.ComboBox SQLReturnTypeComboBox;
		protected System.Windows.Forms.Label SQLReturnTypeLabel;
		protected System.Windows.Forms.Label SQLExecutionLabel;
		protected System.Windows.Forms.NumericUpDown SQLPlacerField;
		protected System.Windows.Forms.Button ClearSQLFieldButton;
		protected System.Windows.Forms.Label SQLStatementLabel;
		protected System.Windows.Forms.Label SQLNameLabel;
		protected System.Windows.Forms.TextBox SQLNameField;
		/// <summary>
		/// Stays null unless a component needing it is added, which is why Dispose checks it.
		/// </summary>
		IContainer components = null;
		protected System.Windows.Forms.HelpProvider helpProvider1;
		protected System.Windows.Forms.HelpProvider helpProvider2;
		protected System.Windows.Forms.HelpProvider helpProvider4;
		protected System.Windows.Forms.HelpProvider helpProvider5;
		protected System.Windows.Forms.HelpProvider helpProvider6;
		protected System.Windows.Forms.HelpProvider helpProvider7;
		protected System.Windows.Forms.HelpProvider helpProvider8;


		protected System.Windows.Forms.GroupBox UDFReturnTypeGroupBox;
		protected System.Windows.Forms.Label TblColumnOrderLbl;
		protected System.Windows.Forms.NumericUpDown TblColumnOrderNumericCtl;
		protected IBMDB2DataTypeWidget UDFReturnType;
		protected System.Windows.Forms.Label ReturnColumnNameLable;
		protected System.Windows.Forms.TextBox ReturnColumnNameField;
		protected IBMVSNetListBox TableUDFReturnColumnsListBox;

	
		private IBMVSNetListBox ParameterListBoxControl;
		private System.Windows.Forms.GroupBox ParameterGroupBox;
		private System.Windows.Forms.Label ParamCommentLabel;
		private System.Windows.Forms.TextBox ParamCommentField;
		private IBMDB2DataTypeWidget ParameterType;
		private System.Windows.Forms.Label ParamModeLabel;
		protected System.Windows.Forms.ComboBox ParamModeComboBox;
		private System.Windows.Forms.Label ParamOrderLabel;
		private System.Windows.Forms.NumericUpDown ParamPositionField;
		protected System.Windows.Forms.TextBox ParamNameField;
		private System.Windows.Forms.Label ParamNameLabel;


		internal ActiproSoftware.Wizard.WizardPage UDFReturnTypePage;
		internal ActiproSoftware.Wizard.WizardPage SQLPage;
		internal ActiproSoftware.Wizard.WizardPage NamePage;
		internal ActiproSoftware.Wizard.WizardPage ParametersPage;
		internal ActiproSoftware.Wizard.WizardPage SQLDDLScriptPage;
		protected IBMVSScriptOptionsWidget ibmvsScriptOptionsWidget1;
		protected IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget1;
		private IBMVSSummaryPageWidget ibmvsSummaryPageWidget1;
		internal ActiproSoftware.Wizard.WizardPage ProjectSelectionPage;
		internal ActiproSoftware.Wizard.WizardPage SummaryPage;
		protected System.Windows.Forms.HelpProvider helpProvider3;
		
		/// <summary>
		/// Backing field of mspSPObject. FromXML and ProcessofImportingParam write it directly,
		/// which skips the setter's update of ParameterType.
		/// </summary>
		private IbmDataObject lspSPObject;
		/// <summary>
		/// Statement shown in the statement detail group. Most statement handlers use it without a
		/// null check, so ConfigureReturnTypeView has to assign it through AddNewStatement before
		/// any of them fires.
		/// </summary>
		protected SqlStatement mSqlStatement;
		/// <summary>
		/// Shared model for the whole wizard: names, statements, parameters, script options, OS/390
		/// options, limits and script generation.
		/// </summary>
		protected NameLengthLimits lDB2SchemaMemoryCopy;



		/// <summary>
		/// Created by ExtraUIComponents only when the target is DB2 MVS, and set to null otherwise;
		/// AdvancedOptionButton and LoadFromXml use it.
		/// </summary>
		private OS390Form MainOS390Form;
		/// <summary>
		/// True while the specific name equals the procedure name. While it is set,
		/// NameTextField_TextChanged copies each edit of the name into the specific-name box.
		/// </summary>
		private bool nameChanging;


		/// <summary>
		/// Defaults that ImplResetTheUI passes to CreateDescriptor.
		/// </summary>
		public string dbDefaultSchema;
		public string dbDefaultCollection;
		public string dbDefaultAlias;
		public string dbDefaultUser;

		/// <summary>
		/// Cleared by PopulateTheModel. Validation returns its negation through
		/// PageSizesPageFourFiveRequirement, so exit is refused while it is true.
		/// </summary>
		private bool miFinsishClikedFromWelcomePage;
		private System.Windows.Forms.Label WelcomeDetail2Label;
		protected System.Windows.Forms.TextBox ExternalNameTextField;
		protected System.Windows.Forms.Label ExternalNameLabel;
		private System.Windows.Forms.Button ImportButton;
		/// <summary>
		/// Passed to GetSPStmts when statements are collected and to the table-import dialog.
		/// </summary>
		public DB2SQLParserAnalyzer SQLAnalyzer = null;
		protected System.Windows.Forms.Button AdvancedOptionButton;
		protected System.Windows.Forms.Label SQLErrorsLabel;
		protected System.Windows.Forms.ComboBox SQLErrorsComboBox;
		protected System.Windows.Forms.Button CodeFragOptionButton;
		protected System.Windows.Forms.Button TableImportButton;
		protected System.Windows.Forms.Button ValidateBtn;
		/// <summary>
		/// Raised while imported parameters are added so that
		/// ParameterListBoxControl_OnDuplcateItemEncountered stays silent.
		/// </summary>
		public bool mInDelete;
		/// <summary>
		/// Re-entrancy guard shared by DisplayHelper and DisplayParameterHelper. Filling fields
		/// raises change events, and those must not start a second refresh.
		/// </summary>
		private bool mInDisplayUpdate;
		
		#endregion
	
		#region General Initialization
		/// <summary>
		/// Lays out all pages and controls and wires every event handler named in this class. Only
		/// the welcome page starts visible, and the statement and parameter detail groups start
		/// disabled until a list item is shown. Each SuspendLayout or BeginInit is matched by a
		/// ResumeLayout or EndInit at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CreateSpWidget));
			this.Wizard1 = new ActiproSoftware.Wizard.Wizard();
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
			this.SpecificNameLbl = new System.Windows.Forms.Label();
			this.CommentTextField = new System.Windows.Forms.TextBox();
			this.NameTextField = new System.Windows.Forms.TextBox();
			this.CommentLabel = new System.Windows.Forms.Label();
			this.ProcedureNameLabel = new System.Windows.Forms.Label();
			this.SQLPage = new ActiproSoftware.Wizard.WizardPage();
			this.iBMVSNetListBoxControl1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
			this.SQLDetailGroupBox = new System.Windows.Forms.GroupBox();
			this.SQLPlacerField = new System.Windows.Forms.NumericUpDown();
			this.ValidateBtn = new System.Windows.Forms.Button();
			this.SQLStatementField = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
			this.SQLReturnTypeComboBox = new System.Windows.Forms.ComboBox();
			this.SQLReturnTypeLabel = new System.Windows.Forms.Label();
			this.SQLExecutionLabel = new System.Windows.Forms.Label();
			this.ClearSQLFieldButton = new System.Windows.Forms.Button();
			this.SQLStatementLabel = new System.Windows.Forms.Label();
			this.SQLNameLabel = new System.Windows.Forms.Label();
			this.SQLNameField = new System.Windows.Forms.TextBox();
			this.UDFReturnTypePage = new ActiproSoftware.Wizard.WizardPage();
			this.TableImportButton = new System.Windows.Forms.Button();
			this.UDFReturnTypeGroupBox = new System.Windows.Forms.GroupBox();
			this.TblColumnOrderLbl = new System.Windows.Forms.Label();
			this.TblColumnOrderNumericCtl = new System.Windows.Forms.NumericUpDown();
			this.UDFReturnType = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
			this.ReturnColumnNameLable = new System.Windows.Forms.Label();
			this.ReturnColumnNameField = new System.Windows.Forms.TextBox();
			this.TableUDFReturnColumnsListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
			this.ParametersPage = new ActiproSoftware.Wizard.WizardPage();
			this.ImportButton = new System.Windows.Forms.Button();
			this.ParameterListBoxControl = new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox();
			this.ParameterGroupBox = new System.Windows.Forms.GroupBox();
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




			this.Wizard1.SuspendLayout();
			this.WelcomePage.SuspendLayout();
			this.NamePage.SuspendLayout();
			this.SQLPage.SuspendLayout();
			this.SQLDetailGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SQLPlacerField)).BeginInit();
			this.UDFReturnTypePage.SuspendLayout();
			this.UDFReturnTypeGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TblColumnOrderNumericCtl)).BeginInit();
			this.ParametersPage.SuspendLayout();
			this.ParameterGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).BeginInit();
			this.SQLDDLScriptPage.SuspendLayout();
			this.ProjectSelectionPage.SuspendLayout();
			this.SummaryPage.SuspendLayout();


			this.SuspendLayout();
			// 
			// Wizard1
			// 
			this.Wizard1.BackButtonBackColor = System.Drawing.SystemColors.Control;
			this.Wizard1.BackButtonWidth = 96;
			this.Wizard1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Wizard1.CancelButtonBackColor = System.Drawing.SystemColors.Control;
			this.Wizard1.CancelButtonWidth = 96;
			this.Wizard1.Controls.Add(this.WelcomePage);
			this.Wizard1.Controls.Add(this.NamePage);
			this.Wizard1.Controls.Add(this.SQLPage);
			this.Wizard1.Controls.Add(this.UDFReturnTypePage);
			this.Wizard1.Controls.Add(this.ParametersPage);
			this.Wizard1.Controls.Add(this.SQLDDLScriptPage);
			this.Wizard1.Controls.Add(this.ProjectSelectionPage);
			this.Wizard1.Controls.Add(this.SummaryPage);
			this.Wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Wizard1.FinishButtonBackColor = System.Drawing.SystemColors.Control;
			this.Wizard1.FinishButtonDistinct = true;
			this.Wizard1.FinishButtonWidth = 96;
			this.Wizard1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
			this.Wizard1.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.CancelButton;
			this.Wizard1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizard1.HeaderImage")));
			this.Wizard1.HelpButtonBackColor = System.Drawing.SystemColors.Control;
			this.Wizard1.HelpButtonWidth = 96;
			this.Wizard1.Location = new System.Drawing.Point(0, 0);
			this.Wizard1.Name = "wizard1";
			this.Wizard1.NextButtonBackColor = System.Drawing.SystemColors.Control;
			this.Wizard1.NextButtonWidth = 96;
			this.Wizard1.PageCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Wizard1.PageDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Wizard1.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {this.WelcomePage, this.NamePage, this.SQLPage, this.UDFReturnTypePage, this.ParametersPage, this.SQLDDLScriptPage, this.ProjectSelectionPage, this.SummaryPage});
			this.Wizard1.Size = new System.Drawing.Size(688, 456);
			this.Wizard1.TabIndex = 0;
			this.Wizard1.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.wizard1_BackButtonClick);
			this.Wizard1.HelpButtonClick += new System.EventHandler(this.OnHelpClick);
			// 
			// WelcomePage
			// 
			this.WelcomePage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.WelcomePage.BackColor = System.Drawing.SystemColors.Window;
			this.WelcomePage.Controls.Add(this.WelcomeDetail2Label);
			this.WelcomePage.Controls.Add(this.WelcomeDetailLabel);
			this.WelcomePage.Controls.Add(this.WelComePageMainLabel);
			this.WelcomePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Enabled;
			this.WelcomePage.IsInteriorPage = false;
			this.WelcomePage.Location = new System.Drawing.Point(0, 0);
			this.WelcomePage.Name = "WelcomePage";
			this.WelcomePage.PageCaption = "";
			this.WelcomePage.PageDescription = "";
			this.WelcomePage.PageTitleBarText = "New Wizard Page";
			this.WelcomePage.Size = new System.Drawing.Size(688, 418);
			this.WelcomePage.TabIndex = 50;
			this.WelcomePage.WatermarkBackgroundImage = ((System.Drawing.Image)(resources.GetObject("WelcomePage.WatermarkBackgroundImage")));
			this.WelcomePage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.WelcomePage_NextButtonClick);
			// 
			// WelcomeDetail2Label
			// 
			this.WelcomeDetail2Label.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.WelcomeDetail2Label.AutoSize = true;
			this.WelcomeDetail2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.WelcomeDetail2Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WelcomeDetail2Label.Location = new System.Drawing.Point(178, 392);
			this.WelcomeDetail2Label.Name = "WelcomeDetail2Label";
			this.WelcomeDetail2Label.Size = new System.Drawing.Size(0, 16);
			this.WelcomeDetail2Label.TabIndex = 3;
			this.WelcomeDetail2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WelcomeDetailLabel
			// 
			this.WelcomeDetailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.WelcomeDetailLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WelcomeDetailLabel.Location = new System.Drawing.Point(178, 80);
			this.WelcomeDetailLabel.Name = "WelcomeDetailLabel";
			this.WelcomeDetailLabel.Size = new System.Drawing.Size(316, 244);
			this.WelcomeDetailLabel.TabIndex = 2;
			// 
			// WelComePageMainLabel
			// 
			this.WelComePageMainLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
			this.WelComePageMainLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WelComePageMainLabel.Location = new System.Drawing.Point(176, 13);
			this.WelComePageMainLabel.Name = "WelComePageMainLabel";
			this.WelComePageMainLabel.Size = new System.Drawing.Size(512, 55);
			this.WelComePageMainLabel.TabIndex = 1;
			// 
			// NamePage
			// 
			this.NamePage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.NamePage.Controls.Add(this.ExternalNameTextField);
			this.NamePage.Controls.Add(this.ExternalNameLabel);
			this.NamePage.Controls.Add(this.dB2SchemaConnComboBox1);
			this.NamePage.Controls.Add(this.UDFORtrnTypeLabel);
			this.NamePage.Controls.Add(this.UDFOutPutTypeComboBox);
			this.NamePage.Controls.Add(this.UDFOutPutTypeLabel);
			this.NamePage.Controls.Add(this.SchemaNameLabel);
			this.NamePage.Controls.Add(this.SpecificNameTextField);
			this.NamePage.Controls.Add(this.SpecificNameLbl);
			this.NamePage.Controls.Add(this.CommentTextField);
			this.NamePage.Controls.Add(this.NameTextField);
			this.NamePage.Controls.Add(this.CommentLabel);
			this.NamePage.Controls.Add(this.ProcedureNameLabel);
			this.NamePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Enabled;
			this.NamePage.Location = new System.Drawing.Point(17, 82);
			this.NamePage.Name = "NamePage";
			this.NamePage.Size = new System.Drawing.Size(654, 315);
			this.NamePage.TabIndex = 0;
			this.NamePage.Visible = false;
			this.NamePage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.NamePage1_NextButtonClick);
			// 
			// ExternalNameTextField
			// 
			this.ExternalNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ExternalNameTextField.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.ExternalNameLabel.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.dB2SchemaConnComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.dB2SchemaConnComboBox1.CurrentConnXML = null;
			this.dB2SchemaConnComboBox1.DB2SchemaName = "";
			this.dB2SchemaConnComboBox1.Location = new System.Drawing.Point(0, 24);
			this.dB2SchemaConnComboBox1.Name = "dB2SchemaConnComboBox1";
			this.dB2SchemaConnComboBox1.Size = new System.Drawing.Size(656, 21);
			this.dB2SchemaConnComboBox1.TabIndex = 2;
			this.dB2SchemaConnComboBox1.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.GetDefaultSchemaFromSelectConn);
			this.dB2SchemaConnComboBox1.OnDB2SchemaBoxLostFocus += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.OnLeaveSchemaNameTextBox);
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
			this.UDFOutPutTypeComboBox.SelectedValueChanged += new System.EventHandler(this.OnReturnTypeChanged);
			// 
			// UDFOutPutTypeLabel
			// 
			this.UDFOutPutTypeLabel.AutoSize = true;
			this.UDFOutPutTypeLabel.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.SchemaNameLabel.Font = new System.Drawing.Font("Arial", 8.25F);
			this.SchemaNameLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.SchemaNameLabel.Location = new System.Drawing.Point(0, 0);
			this.SchemaNameLabel.Name = "SchemaNameLabel";
			this.SchemaNameLabel.Size = new System.Drawing.Size(79, 16);
			this.SchemaNameLabel.TabIndex = 1;
			this.SchemaNameLabel.Text = "Schema Name";
			this.SchemaNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SpecificNameLbl
			// 
			this.SpecificNameLbl.AutoSize = true;
			this.SpecificNameLbl.Font = new System.Drawing.Font("Arial", 8.25F);
			this.SpecificNameLbl.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.SpecificNameLbl.Location = new System.Drawing.Point(0, 112);
			this.SpecificNameLbl.Name = "SpecificNameLabel";
			this.SpecificNameLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SpecificNameLbl.Size = new System.Drawing.Size(77, 16);
			this.SpecificNameLbl.TabIndex = 5;
			this.SpecificNameLbl.Text = "Specific Name";
			this.SpecificNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SpecificNameTextField
			// 
			this.SpecificNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SpecificNameTextField.Font = new System.Drawing.Font("Arial", 8.25F);
			this.SpecificNameTextField.Location = new System.Drawing.Point(0, 136);
			this.SpecificNameTextField.MaxLength = 19;
			this.SpecificNameTextField.Name = "SpecificNameTextField";
			this.SpecificNameTextField.Size = new System.Drawing.Size(648, 20);
			this.SpecificNameTextField.TabIndex = 6;
			this.SpecificNameTextField.Text = "";
			this.SpecificNameTextField.TextChanged += new System.EventHandler(this.SpecificNameTextField_TextChanged);
			this.SpecificNameTextField.Leave += new System.EventHandler(this.OnLeaveSpecificNameTextField);
			// 
			// CommentLabel
			// 
			this.CommentLabel.AutoSize = true;
			this.CommentLabel.Font = new System.Drawing.Font("Arial", 8.25F);
			this.CommentLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.CommentLabel.Location = new System.Drawing.Point(0, 168);
			this.CommentLabel.Name = "CommentLabel";
			this.CommentLabel.Size = new System.Drawing.Size(53, 16);
			this.CommentLabel.TabIndex = 7;
			this.CommentLabel.Text = "Comment";
			this.CommentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CommentTextField
			// 
			this.CommentTextField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.CommentTextField.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.NameTextField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.NameTextField.Font = new System.Drawing.Font("Arial", 8.25F);
			this.NameTextField.Location = new System.Drawing.Point(0, 80);
			this.NameTextField.MaxLength = 129;
			this.NameTextField.Name = "NameTextField";
			this.NameTextField.Size = new System.Drawing.Size(648, 20);
			this.NameTextField.TabIndex = 4;
			this.NameTextField.Text = "";
			this.NameTextField.TextChanged += new System.EventHandler(this.NameTextField_TextChanged);
			this.NameTextField.Leave += new System.EventHandler(this.OnLeaveNameTextField);
			this.NameTextField.Enter += new System.EventHandler(this.NameTextField_GotFocus);
			// 
			// ProcedureNameLabel
			// 
			this.ProcedureNameLabel.AutoSize = true;
			this.ProcedureNameLabel.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.SQLPage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SQLPage.Controls.Add(this.iBMVSNetListBoxControl1);
			this.SQLPage.Controls.Add(this.SQLDetailGroupBox);
			this.SQLPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Enabled;
			this.SQLPage.Location = new System.Drawing.Point(17, 82);
			this.SQLPage.Name = "SQLPage";
			this.SQLPage.Size = new System.Drawing.Size(654, 315);
			this.SQLPage.TabIndex = 0;
			this.SQLPage.Visible = false;
			this.SQLPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.SQLPage1_NextButtonClick);
			this.SQLPage.FinishButtonClick += new System.EventHandler(this.OnClickFinishButtonSQLPage);
			// 
			// iBMVSNetListBoxControl1
			// 
			this.iBMVSNetListBoxControl1.AccessibleDescription = "Statements";
			this.iBMVSNetListBoxControl1.AccessibleName = "Statements";
			this.iBMVSNetListBoxControl1.AddButtonText = "";
			this.iBMVSNetListBoxControl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.iBMVSNetListBoxControl1.DontTouchTheEnability = false;
			this.iBMVSNetListBoxControl1.DuplicateNotAllowed = true;
			this.iBMVSNetListBoxControl1.Font = new System.Drawing.Font("Arial", 8.25F);
			this.iBMVSNetListBoxControl1.IgnoreSelectedIndexChanged = false;
			this.iBMVSNetListBoxControl1.ListBoxItemObjectCollection = null;
			this.iBMVSNetListBoxControl1.ListBoxLabel = "Statements";
			this.iBMVSNetListBoxControl1.Location = new System.Drawing.Point(3, 0);
			this.iBMVSNetListBoxControl1.Name = "SQLListBox";
			this.iBMVSNetListBoxControl1.RemoveButtonText = "";
			this.iBMVSNetListBoxControl1.SelectedListBoxItemIndex = -1;
			this.iBMVSNetListBoxControl1.Size = new System.Drawing.Size(240, 320);
			this.iBMVSNetListBoxControl1.TabIndex = 1;
			this.iBMVSNetListBoxControl1.OnSelectedItemChanged += new System.EventHandler(this.IBMVSNetListBoxControl1_OnSelectedItemChanged);
			this.iBMVSNetListBoxControl1.OnMoveUpListItemBefore += new System.EventHandler(this.iBMVSNetListBoxControl1_OnMoveListItemBefore);
			this.iBMVSNetListBoxControl1.OnAddClickButton += new System.EventHandler(this.TableUDFSQLListBoxClickButton);
			this.iBMVSNetListBoxControl1.OnRemoveShuffleUp += new System.EventHandler(this.TableUDFSQLListBoxRemoveShuffleUp);
			this.iBMVSNetListBoxControl1.OnReplaceItemBefore += new System.EventHandler(this.iBMVSNetListBoxControl1_OnReplaceItemBefore);
			this.iBMVSNetListBoxControl1.OnRemoveListItemAfter += new System.EventHandler(this.iBMVSNetListBoxControl1_OnRemoveListItemAfter);
			this.iBMVSNetListBoxControl1.OnMoveDownListItemAfter += new System.EventHandler(this.iBMVSNetListBoxControl1_OnMoveListItemAfter);
			this.iBMVSNetListBoxControl1.OnRemoveListItemBefore += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.BoolReturnTypeEvent(this.OnRemoveSQLItemBefore);
			this.iBMVSNetListBoxControl1.OnMoveDownListItemBefore += new System.EventHandler(this.iBMVSNetListBoxControl1_OnMoveListItemBefore);
			this.iBMVSNetListBoxControl1.OnMoveUpListItemAfter += new System.EventHandler(this.iBMVSNetListBoxControl1_OnMoveListItemAfter);
			this.iBMVSNetListBoxControl1.OnDuplcateItemEncountered += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.DuplcateItemEncountered(this.OutParamListBoxDuplcateItemEncountered);
			// 
			// SQLDetailGroupBox
			// 
			this.SQLDetailGroupBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SQLDetailGroupBox.Controls.Add(this.SQLPlacerField);
			this.SQLDetailGroupBox.Controls.Add(this.ValidateBtn);
			this.SQLDetailGroupBox.Controls.Add(this.SQLStatementField);
			this.SQLDetailGroupBox.Controls.Add(this.SQLReturnTypeComboBox);
			this.SQLDetailGroupBox.Controls.Add(this.SQLReturnTypeLabel);
			this.SQLDetailGroupBox.Controls.Add(this.SQLExecutionLabel);
			this.SQLDetailGroupBox.Controls.Add(this.ClearSQLFieldButton);
			this.SQLDetailGroupBox.Controls.Add(this.SQLStatementLabel);
			this.SQLDetailGroupBox.Controls.Add(this.SQLNameLabel);
			this.SQLDetailGroupBox.Controls.Add(this.SQLNameField);
			this.SQLDetailGroupBox.Enabled = false;
			this.SQLDetailGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SQLDetailGroupBox.Location = new System.Drawing.Point(248, 0);
			this.SQLDetailGroupBox.Name = "SQLDetailGroupBox";
			this.SQLDetailGroupBox.Size = new System.Drawing.Size(400, 312);
			this.SQLDetailGroupBox.TabIndex = 2;
			this.SQLDetailGroupBox.TabStop = false;
			this.SQLDetailGroupBox.Text = "Statement Detail";
			// 
			// SQLPlacerField
			// 
			this.SQLPlacerField.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.SQLPlacerField.Font = new System.Drawing.Font("Arial", 8.25F);
			this.SQLPlacerField.Location = new System.Drawing.Point(312, 40);
			this.SQLPlacerField.Name = "SQLPlacerField";
			this.SQLPlacerField.Size = new System.Drawing.Size(80, 20);
			this.SQLPlacerField.TabIndex = 4;
			this.SQLPlacerField.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ValidateBtn
			// 
			this.ValidateBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ValidateBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ValidateBtn.Location = new System.Drawing.Point(40, 278);
			this.ValidateBtn.Name = "ValidateBtn";
			this.ValidateBtn.Size = new System.Drawing.Size(168, 26);
			this.ValidateBtn.TabIndex = 10;
			// 
			// SQLStatementField
			// 
			this.SQLStatementField.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.SQLStatementField.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SQLStatementField.DontDisplaySQLError = false;
			this.SQLStatementField.Font = new System.Drawing.Font("Arial", 8.25F);
			this.SQLStatementField.Location = new System.Drawing.Point(8, 152);
			this.SQLStatementField.Name = "SQLStatementField";
			this.SQLStatementField.ReadOnly = false;
			this.SQLStatementField.Size = new System.Drawing.Size(384, 120);
			this.SQLStatementField.SQLValidateButton = null;
			this.SQLStatementField.TabIndex = 8;
			this.SQLStatementField.OnDB2EditorKeyUp += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorGeneralEventHandler(this.OnSqlTextKeyDown);
			this.SQLStatementField.OnDB2EditorTextChanged += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorTextChangedEventHandler(this.SQLStatementField_OnDB2EditorTextChanged);
			// 
			// SQLReturnTypeComboBox
			// 
			this.SQLReturnTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SQLReturnTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SQLReturnTypeComboBox.Font = new System.Drawing.Font("Arial", 8.25F);
			this.SQLReturnTypeComboBox.ItemHeight = 14;
			this.SQLReturnTypeComboBox.Location = new System.Drawing.Point(8, 96);
			this.SQLReturnTypeComboBox.Name = "SQLReturnTypeComboBox";
			this.SQLReturnTypeComboBox.Size = new System.Drawing.Size(272, 22);
			this.SQLReturnTypeComboBox.TabIndex = 6;
			this.SQLReturnTypeComboBox.SelectedValueChanged += new System.EventHandler(this.SQLReturnTypeComboBox_SelectedIndexChanged);
			// 
			// SQLReturnTypeLabel
			// 
			this.SQLReturnTypeLabel.AutoSize = true;
			this.SQLReturnTypeLabel.Font = new System.Drawing.Font("Arial", 8.25F);
			this.SQLReturnTypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SQLReturnTypeLabel.Location = new System.Drawing.Point(8, 72);
			this.SQLReturnTypeLabel.Name = "SQLReturnTypeLabel";
			this.SQLReturnTypeLabel.Size = new System.Drawing.Size(170, 16);
			this.SQLReturnTypeLabel.TabIndex = 5;
			this.SQLReturnTypeLabel.Text = "Return Type Dyche jksecond line";
			this.SQLReturnTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SQLExecutionLabel
			// 
			this.SQLExecutionLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.SQLExecutionLabel.AutoSize = true;
			this.SQLExecutionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SQLExecutionLabel.Location = new System.Drawing.Point(312, 16);
			this.SQLExecutionLabel.Name = "SQLExecutionLabel";
			this.SQLExecutionLabel.Size = new System.Drawing.Size(33, 16);
			this.SQLExecutionLabel.TabIndex = 3;
			this.SQLExecutionLabel.Text = "Order";
			this.SQLExecutionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ClearSQLFieldButton
			// 
			this.ClearSQLFieldButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ClearSQLFieldButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ClearSQLFieldButton.Location = new System.Drawing.Point(224, 278);
			this.ClearSQLFieldButton.Name = "SQLClearSQLFieldButton";
			this.ClearSQLFieldButton.Size = new System.Drawing.Size(168, 26);
			this.ClearSQLFieldButton.TabIndex = 9;
			this.ClearSQLFieldButton.Click += new System.EventHandler(this.ClearSQLFieldButton_Click);
			// 
			// SQLStatementLabel
			// 
			this.SQLStatementLabel.AutoSize = true;
			this.SQLStatementLabel.BackColor = System.Drawing.SystemColors.Control;
			this.SQLStatementLabel.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.SQLNameField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SQLNameField.Location = new System.Drawing.Point(8, 40);
			this.SQLNameField.MaxLength = 19;
			this.SQLNameField.Name = "SQLNameField";
			this.SQLNameField.Size = new System.Drawing.Size(272, 20);
			this.SQLNameField.TabIndex = 2;
			this.SQLNameField.Text = "";
			this.SQLNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnSqlNameKeyDown);
			// 
			// UDFReturnTypePage
			// 
			this.UDFReturnTypePage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.UDFReturnTypePage.Controls.Add(this.TableImportButton);
			this.UDFReturnTypePage.Controls.Add(this.UDFReturnTypeGroupBox);
			this.UDFReturnTypePage.Controls.Add(this.TableUDFReturnColumnsListBox);
			this.UDFReturnTypePage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Enabled;
			this.UDFReturnTypePage.Location = new System.Drawing.Point(17, 82);
			this.UDFReturnTypePage.Name = "UDFReturnTypePage";
			this.UDFReturnTypePage.Size = new System.Drawing.Size(654, 315);
			this.UDFReturnTypePage.TabIndex = 0;
			this.UDFReturnTypePage.Visible = false;
			// 
			// TableImportButton
			// 
			this.TableImportButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.TableImportButton.Location = new System.Drawing.Point(520, 288);
			this.TableImportButton.Name = "UDFImportBtn";
			this.TableImportButton.Size = new System.Drawing.Size(126, 26);
			this.TableImportButton.TabIndex = 8;
			this.TableImportButton.Text = "Import...";
			this.TableImportButton.Click += new System.EventHandler(this.OnImportClick);
			// 
			// UDFReturnTypeGroupBox
			// 
			this.UDFReturnTypeGroupBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.UDFReturnTypeGroupBox.Controls.Add(this.TblColumnOrderLbl);
			this.UDFReturnTypeGroupBox.Controls.Add(this.TblColumnOrderNumericCtl);
			this.UDFReturnTypeGroupBox.Controls.Add(this.UDFReturnType);
			this.UDFReturnTypeGroupBox.Controls.Add(this.ReturnColumnNameLable);
			this.UDFReturnTypeGroupBox.Controls.Add(this.ReturnColumnNameField);
			this.UDFReturnTypeGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.UDFReturnTypeGroupBox.Location = new System.Drawing.Point(248, 0);
			this.UDFReturnTypeGroupBox.Name = "UDFReturnTypeGroupBox";
			this.UDFReturnTypeGroupBox.Size = new System.Drawing.Size(400, 272);
			this.UDFReturnTypeGroupBox.TabIndex = 2;
			this.UDFReturnTypeGroupBox.TabStop = false;
			this.UDFReturnTypeGroupBox.Text = "groupBox1";
			// 
			// TblColumnOrderLbl
			// 
			this.TblColumnOrderLbl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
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
			this.TblColumnOrderNumericCtl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.TblColumnOrderNumericCtl.Location = new System.Drawing.Point(312, 40);
			this.TblColumnOrderNumericCtl.Name = "TblColumnOrderNumericCtl";
			this.TblColumnOrderNumericCtl.Size = new System.Drawing.Size(80, 20);
			this.TblColumnOrderNumericCtl.TabIndex = 6;
			this.TblColumnOrderNumericCtl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// UDFReturnType
			// 
			this.UDFReturnType.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.UDFReturnType.AS400 = false;
			this.UDFReturnType.DecimalPrecisionMaximumValue = new System.Decimal(new int[] {
																							   1,
																							   0,
																							   0,
																							   -2147483648});
			this.UDFReturnType.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.ReturnColumnNameField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ReturnColumnNameField.Location = new System.Drawing.Point(8, 40);
			this.ReturnColumnNameField.MaxLength = 19;
			this.ReturnColumnNameField.Name = "ReturnColumnNameField";
			this.ReturnColumnNameField.Size = new System.Drawing.Size(272, 20);
			this.ReturnColumnNameField.TabIndex = 4;
			this.ReturnColumnNameField.Text = "";
			this.ReturnColumnNameField.Visible = false;
			this.ReturnColumnNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnReturnNameKeyDown);
			// 
			// TableUDFReturnColumnsListBox
			// 
			this.TableUDFReturnColumnsListBox.AccessibleDescription = "Add Your Label text Here";
			this.TableUDFReturnColumnsListBox.AccessibleName = "Add Your Label text Here";
			this.TableUDFReturnColumnsListBox.AddButtonText = "";
			this.TableUDFReturnColumnsListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.TableUDFReturnColumnsListBox.DontTouchTheEnability = false;
			this.TableUDFReturnColumnsListBox.DuplicateNotAllowed = true;
			this.TableUDFReturnColumnsListBox.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.TableUDFReturnColumnsListBox.OnSelectedItemChanged += new System.EventHandler(this.OnColumnSelectionChanged);
			this.TableUDFReturnColumnsListBox.OnMoveUpListItemBefore += new System.EventHandler(this.OnColumnMoveTop);
			this.TableUDFReturnColumnsListBox.OnAddClickButton += new System.EventHandler(this.OnAddColumnClick);
			this.TableUDFReturnColumnsListBox.OnRemoveShuffleUp += new System.EventHandler(this.OnColumnPositionPrevious);
			this.TableUDFReturnColumnsListBox.OnAddListItem += new System.EventHandler(this.OnColumnOrderChanged);
			this.TableUDFReturnColumnsListBox.OnRemoveListItemAfter += new System.EventHandler(this.OnColumnPositionNext);
			this.TableUDFReturnColumnsListBox.OnMoveDownListItemAfter += new System.EventHandler(this.OnColumnReordered);
			this.TableUDFReturnColumnsListBox.OnRemoveListItemBefore += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.BoolReturnTypeEvent(this.CanSelectColumn);
			this.TableUDFReturnColumnsListBox.OnReplaceItemAfter += new System.EventHandler(this.OnColumnNameEdited);
			this.TableUDFReturnColumnsListBox.OnMoveDownListItemBefore += new System.EventHandler(this.OnColumnMoveDown);
			this.TableUDFReturnColumnsListBox.OnMoveUpListItemAfter += new System.EventHandler(this.OnColumnMoveUpClick);
			this.TableUDFReturnColumnsListBox.OnDuplcateItemEncountered += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.DuplcateItemEncountered(this.AllowDuplicateName);
			// 
			// ParametersPage
			// 
			this.ParametersPage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ParametersPage.Controls.Add(this.ImportButton);
			this.ParametersPage.Controls.Add(this.ParameterListBoxControl);
			this.ParametersPage.Controls.Add(this.ParameterGroupBox);
			this.ParametersPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Enabled;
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
			this.ImportButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ImportButton.Location = new System.Drawing.Point(520, 288);
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(126, 26);
			this.ImportButton.TabIndex = 3;
			this.ImportButton.Text = "Import...";
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// ParameterListBoxControl
			// 
			this.ParameterListBoxControl.AccessibleDescription = "Parameters";
			this.ParameterListBoxControl.AccessibleName = "Parameters";
			this.ParameterListBoxControl.AddButtonText = "";
			this.ParameterListBoxControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.ParameterListBoxControl.DontTouchTheEnability = false;
			this.ParameterListBoxControl.DuplicateNotAllowed = true;
			this.ParameterListBoxControl.Font = new System.Drawing.Font("Arial", 8.25F);
			this.ParameterListBoxControl.IgnoreSelectedIndexChanged = false;
			this.ParameterListBoxControl.ListBoxItemObjectCollection = null;
			this.ParameterListBoxControl.ListBoxLabel = "Parameters";
			this.ParameterListBoxControl.Location = new System.Drawing.Point(3, 0);
			this.ParameterListBoxControl.Name = "ParamListBox";
			this.ParameterListBoxControl.RemoveButtonText = "";
			this.ParameterListBoxControl.SelectedListBoxItemIndex = -1;
			this.ParameterListBoxControl.Size = new System.Drawing.Size(240, 320);
			this.ParameterListBoxControl.TabIndex = 1;
			this.ParameterListBoxControl.OnSelectedItemChanged += new System.EventHandler(this.iBMVSNetListBox1_OnSelectedItemChanged);
			this.ParameterListBoxControl.OnMoveUpListItemBefore += new System.EventHandler(this.ParameterListBoxControl_OnMoveListItemBefore);
			this.ParameterListBoxControl.OnAddClickButton += new System.EventHandler(this.ParameterListBoxControl_OnAddClickButton);
			this.ParameterListBoxControl.OnRemoveShuffleUp += new System.EventHandler(this.ParameterListBoxControl_OnRemoveShuffleUp);
			this.ParameterListBoxControl.OnAddListItem += new System.EventHandler(this.ParameterListBoxControl_OnAddListItem);
			this.ParameterListBoxControl.OnRemoveListItemAfter += new System.EventHandler(this.ParameterListBoxControl_OnRemoveListItemAfter);
			this.ParameterListBoxControl.OnMoveDownListItemAfter += new System.EventHandler(this.ParameterListBoxControl_OnMoveListItemAfter);
			this.ParameterListBoxControl.OnRemoveListItemBefore += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.BoolReturnTypeEvent(this.ParameterListBoxControl_OnRemoveListItemBefore);
			this.ParameterListBoxControl.OnReplaceItemAfter += new System.EventHandler(this.ParameterListBoxControl_OnReplaceItemAfter);
			this.ParameterListBoxControl.OnMoveDownListItemBefore += new System.EventHandler(this.ParameterListBoxControl_OnMoveListItemBefore);
			this.ParameterListBoxControl.OnMoveUpListItemAfter += new System.EventHandler(this.ParameterListBoxControl_OnMoveListItemAfter);
			this.ParameterListBoxControl.OnDuplcateItemEncountered += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.DuplcateItemEncountered(this.ParameterListBoxControl_OnDuplcateItemEncountered);
			// 
			// ParameterGroupBox
			// 
			this.ParameterGroupBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ParameterGroupBox.Controls.Add(this.ParamCommentLabel);
			this.ParameterGroupBox.Controls.Add(this.ParamCommentField);
			this.ParameterGroupBox.Controls.Add(this.ParameterType);
			this.ParameterGroupBox.Controls.Add(this.ParamModeLabel);
			this.ParameterGroupBox.Controls.Add(this.ParamModeComboBox);
			this.ParameterGroupBox.Controls.Add(this.ParamOrderLabel);
			this.ParameterGroupBox.Controls.Add(this.ParamPositionField);
			this.ParameterGroupBox.Controls.Add(this.ParamNameField);
			this.ParameterGroupBox.Controls.Add(this.ParamNameLabel);
			this.ParameterGroupBox.Enabled = false;
			this.ParameterGroupBox.Font = new System.Drawing.Font("Arial", 8.25F);
			this.ParameterGroupBox.Location = new System.Drawing.Point(248, 0);
			this.ParameterGroupBox.Name = "ParamParameterGroupBox";
			this.ParameterGroupBox.Size = new System.Drawing.Size(400, 272);
			this.ParameterGroupBox.TabIndex = 2;
			this.ParameterGroupBox.TabStop = false;
			this.ParameterGroupBox.Text = "Parameter Detail";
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
			this.ParamCommentField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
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
			this.ParameterType.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ParameterType.AS400 = false;
			this.ParameterType.DecimalPrecisionMaximumValue = new System.Decimal(new int[] {
																							   1,
																							   0,
																							   0,
																							   -2147483648});
			this.ParameterType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ParameterType.Location = new System.Drawing.Point(8, 144);
			this.ParameterType.Name = "ParameterType";
			this.ParameterType.OS390 = false;
			this.ParameterType.Size = new System.Drawing.Size(390, 120);
			this.ParameterType.TabIndex = 11;
			this.ParameterType.Type = "";
			// 
			// ParamModeLabel
			// 
			this.ParamModeLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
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
			this.ParamModeComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ParamModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ParamModeComboBox.ItemHeight = 14;
			this.ParamModeComboBox.Location = new System.Drawing.Point(312, 96);
			this.ParamModeComboBox.Name = "ParamModeComboBox";
			this.ParamModeComboBox.Size = new System.Drawing.Size(80, 22);
			this.ParamModeComboBox.TabIndex = 10;
			this.ParamModeComboBox.TextChanged += new System.EventHandler(this.ParamModeComboBox_TextChanged);
			this.ParamModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ParamModeComboBox_TextChanged);
			// 
			// ParamOrderLabel
			// 
			this.ParamOrderLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ParamOrderLabel.AutoSize = true;
			this.ParamOrderLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.ParamPositionField.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ParamPositionField.Font = new System.Drawing.Font("Arial", 8.25F);
			this.ParamPositionField.Location = new System.Drawing.Point(312, 40);
			this.ParamPositionField.Name = "ParamPositionField";
			this.ParamPositionField.Size = new System.Drawing.Size(80, 20);
			this.ParamPositionField.TabIndex = 6;
			this.ParamPositionField.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ParamNameField
			// 
			this.ParamNameField.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ParamNameField.Location = new System.Drawing.Point(8, 40);
			this.ParamNameField.MaxLength = 18;
			this.ParamNameField.Name = "ParamNameField";
			this.ParamNameField.Size = new System.Drawing.Size(272, 20);
			this.ParamNameField.TabIndex = 4;
			this.ParamNameField.Text = "";
			this.ParamNameField.WordWrap = false;
			this.ParamNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParameterNameField_TextChanged);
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
			this.SQLDDLScriptPage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SQLDDLScriptPage.Controls.Add(this.CodeFragOptionButton);
			this.SQLDDLScriptPage.Controls.Add(this.SQLErrorsLabel);
			this.SQLDDLScriptPage.Controls.Add(this.SQLErrorsComboBox);
			this.SQLDDLScriptPage.Controls.Add(this.AdvancedOptionButton);
			this.SQLDDLScriptPage.Controls.Add(this.ibmvsScriptOptionsWidget1);
			this.SQLDDLScriptPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Enabled;
			this.SQLDDLScriptPage.Location = new System.Drawing.Point(17, 82);
			this.SQLDDLScriptPage.Name = "SQLDDLScriptPage";
			this.SQLDDLScriptPage.Size = new System.Drawing.Size(654, 315);
			this.SQLDDLScriptPage.TabIndex = 0;
			this.SQLDDLScriptPage.Visible = false;
			// 
			// CodeFragOptionButton
			// 
			this.CodeFragOptionButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.CodeFragOptionButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.CodeFragOptionButton.Location = new System.Drawing.Point(440, 288);
			this.CodeFragOptionButton.Name = "CodeFragOptionButton";
			this.CodeFragOptionButton.Size = new System.Drawing.Size(208, 26);
			this.CodeFragOptionButton.TabIndex = 4;
			this.CodeFragOptionButton.Tag = "";
			this.CodeFragOptionButton.Text = "Insert code fragments...";
			this.CodeFragOptionButton.Click += new System.EventHandler(this.SQLCodeFragOptionButton_Click);
			// 
			// SQLErrorsLabel
			// 
			this.SQLErrorsLabel.AutoSize = true;
			this.SQLErrorsLabel.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.SQLErrorsComboBox.Font = new System.Drawing.Font("Arial", 8.25F);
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
			this.AdvancedOptionButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.AdvancedOptionButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.AdvancedOptionButton.Location = new System.Drawing.Point(224, 288);
			this.AdvancedOptionButton.Name = "AdvancedOptionButton";
			this.AdvancedOptionButton.Size = new System.Drawing.Size(208, 26);
			this.AdvancedOptionButton.TabIndex = 5;
			this.AdvancedOptionButton.Click += new System.EventHandler(this.AdvancedOptionButton_Click);
			// 
			// ibmvsScriptOptionsWidget1
			// 
			this.ibmvsScriptOptionsWidget1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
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
			this.ProjectSelectionPage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ProjectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget1);
			this.ProjectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Enabled;
			this.ProjectSelectionPage.Location = new System.Drawing.Point(17, 82);
			this.ProjectSelectionPage.Name = "ProjectSelectionPage";
			this.ProjectSelectionPage.Size = new System.Drawing.Size(654, 315);
			this.ProjectSelectionPage.TabIndex = 0;
			this.ProjectSelectionPage.Visible = false;
			this.ProjectSelectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ProjecttSelectionPg_NextButtonClick);
			// 
			// ibmvsdB2SelectProjWidget1
			// 
			this.ibmvsdB2SelectProjWidget1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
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
			this.SummaryPage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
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
			// CreateSpWidget
			// 
			this.Controls.Add(this.Wizard1);
			this.Name = "IBMVSDB2CreateSPWidget";
			this.Size = new System.Drawing.Size(688, 456);
			this.XMLManagerRootTagName = "";
			this.Wizard1.ResumeLayout(false);
			this.WelcomePage.ResumeLayout(false);
			this.NamePage.ResumeLayout(false);
			this.SQLPage.ResumeLayout(false);
			this.SQLDetailGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SQLPlacerField)).EndInit();
			this.UDFReturnTypePage.ResumeLayout(false);
			this.UDFReturnTypeGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TblColumnOrderNumericCtl)).EndInit();
			this.ParametersPage.ResumeLayout(false);
			this.ParameterGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).EndInit();
			this.SQLDDLScriptPage.ResumeLayout(false);
			this.ProjectSelectionPage.ResumeLayout(false);
			this.SummaryPage.ResumeLayout(false);


			this.ResumeLayout(false);

		}
		#endregion

		#region MethodsNeedToBeOverrided.

		#region XML Keys
		/// <summary>
		/// Name of the child node that ToXML overwrites with the descriptor's XML and FromXML reads
		/// back; SetupXMLFirstTime creates it empty.
		/// </summary>
		protected virtual string SpecificDescriptionKey
		{
			get { return "SP_SPECIFIC_DESCRIPTION"; }
		}

		/// <summary>
		/// Element under that node holding the procedure name, read by FromXML.
		/// </summary>
		protected virtual string FunctionNameKey
		{
			get { return "PROCNAME"; }
		}

		/// <summary>
		/// Element holding the schema name, read by FromXML.
		/// </summary>
		protected virtual string SchemaNameKey
		{
			get { return "PROCSCHEMA"; }
		}
		
		#endregion

		/// <summary>
		/// Help page and keyword, passed as the last two entries of the array given to the
		/// code-fragment dialog.
		/// </summary>
		protected virtual void GetHelpTopic(out String sStr, out String sHelpKeyWord)
		{
			sStr = @"ibmdevurf-CodeOptions.htm";  
			sHelpKeyWord = "vs.ibmdb.codeoptions";
		}

		/// <summary>
		/// The root tag argument is ignored; only an empty node named by SpecificDescriptionKey is
		/// appended.
		/// </summary>
		protected override void SetupXMLFirstTime(string _strRootTagName)
		{
			base.CreateAndAppendNode(this.SpecificDescriptionKey, null);
		}

		protected virtual void PreCreateXMLElements(XmlDocument _objectCreation)
		{
		}

		
		/// <summary>
		/// Copies the script-option widget values into the descriptor, saves the project widget
		/// unless auto-loading, then replaces the node's content with the descriptor's own
		/// serialization. It does nothing until a master model is attached.
		/// </summary>
		public override void ToXML()
		{			
			if (this.MasterModelDOM == null)
				return;

			lDB2SchemaMemoryCopy.setSpWizardScriptHeader(ibmvsScriptOptionsWidget1.ScriptHeaderField.Text);
			lDB2SchemaMemoryCopy.setSpWizardScriptFragTrailerFile(ibmvsScriptOptionsWidget1.ScriptTrailerField.Text);
			lDB2SchemaMemoryCopy.setSpWizardGrantPermStmnt(ibmvsScriptOptionsWidget1.GrantPermStmnt.Checked);
			lDB2SchemaMemoryCopy.setSpWizardGenDropStmnt(ibmvsScriptOptionsWidget1.GenDropStmnt.Checked);
			if (!IsAutoLoad())
			{
				((IBMVSWidgetCore)ibmvsdB2SelectProjWidget1).ToXML();
			}

			// The descriptor's serialization is the only data written below
			// SpecificDescriptionKey, so anything not held in the descriptor is lost on save.
			string sXmlsString = lDB2SchemaMemoryCopy.ObjToXML();

			XmlNode xmlnode = GetXmlNodeRelative(this.SpecificDescriptionKey);

			// RemoveAll also drops the node's attributes; assigning InnerXml alone would replace
			// only the children.
			xmlnode.RemoveAll();

			xmlnode.InnerXml = sXmlsString;

		}

		/// <summary>
		/// Restores the wizard from the model node in a fixed order. Sub-widgets load first so
		/// their fields can be copied into the descriptor, then names, comment, fragment files and
		/// parameters are read, and LoadFromXml handles statements and OS/390 options last.
		/// </summary>
		public override void FromXML()
		{
			((IBMVSWidgetCore)ibmvsScriptOptionsWidget1).FromXML();
			if (!IsAutoLoad())
			{
				((IBMVSWidgetCore)ibmvsdB2SelectProjWidget1).FromXML();
			}

			// These four copies must come after the script-option widget's FromXML; read earlier,
			// they would pick up the widget's previous values.
			lDB2SchemaMemoryCopy.setSpWizardScriptHeader(ibmvsScriptOptionsWidget1.ScriptHeaderField.Text);
			lDB2SchemaMemoryCopy.setSpWizardScriptFragTrailerFile(ibmvsScriptOptionsWidget1.ScriptTrailerField.Text);
			lDB2SchemaMemoryCopy.setSpWizardGrantPermStmnt(ibmvsScriptOptionsWidget1.GrantPermStmnt.Checked);
			lDB2SchemaMemoryCopy.setSpWizardGenDropStmnt(ibmvsScriptOptionsWidget1.GenDropStmnt.Checked);

			// Falls back to the widget's absolute node when no SpecificDescriptionKey child exists
			// yet.
			XmlNode xmlnode = GetXmlNodeRelative(this.SpecificDescriptionKey);
			if (xmlnode == null)
				xmlnode = GetXMLNodeAbsolute();

			// The connection is set before the schema combo is filled, so both use the same
			// connection XML.
			lDB2SchemaMemoryCopy.SetConnectionXML(this.DataConnectionXML);
			dB2SchemaConnComboBox1.PopulateTheSchemaComboBox(this.DataConnectionXML);
			// The assignment expression puts the same stripped, unescaped name into the box and
			// the descriptor. Setting the box raises NameTextField_TextChanged, which may copy it
			// into the specific-name box when nameChanging is set; the specific name read next
			// overwrites that copy.
			lDB2SchemaMemoryCopy.SetProcedureName(NameTextField.Text = 
				NameUtilities.Strip(NameUtilities.Unescape(NameUtilities.GetFirstNodeValue(xmlnode, this.FunctionNameKey))));

			string specificName;
			lDB2SchemaMemoryCopy.SetSpecificName(specificName =
				NameUtilities.Strip(NameUtilities.Unescape(NameUtilities.GetFirstNodeValue(xmlnode, "SPECIFICNAME"))));
			// Setting the box raises SpecificNameTextField_TextChanged, which cuts an over-long
			// name to the descriptor's limit, with a message, and stores it again.
			SpecificNameTextField.Text = specificName;

			string schemaName;
			lDB2SchemaMemoryCopy.SetDB2SchemaName(schemaName =
				NameUtilities.Strip(NameUtilities.Unescape(NameUtilities.GetFirstNodeValue(xmlnode, this.SchemaNameKey))));
			dB2SchemaConnComboBox1.DB2SchemaName = schemaName;

			string comment;
			// The comment is taken as stored, without the Strip and Unescape applied to the names.
			lDB2SchemaMemoryCopy.SetDescription(comment = NameUtilities.GetFirstNodeValue(xmlnode, "COMMENT"));
			CommentTextField.Text = comment;

			lDB2SchemaMemoryCopy.setSpWizardScriptFragHeaderFile(NameUtilities.GetFirstNodeValue(xmlnode, "HEADER_FRAG_FILE"));
			lDB2SchemaMemoryCopy.setSpWizardScriptFragVarDeclFile(NameUtilities.GetFirstNodeValue(xmlnode, "VAR_DEL_FRAG_FILE"));
			lDB2SchemaMemoryCopy.setSpWizardScriptFragExceptionFile(NameUtilities.GetFirstNodeValue(xmlnode, "EXCEPTION_FRAG_FILE"));
			lDB2SchemaMemoryCopy.setSpWizardScriptFragPreReturnFile(NameUtilities.GetFirstNodeValue(xmlnode, "PRE_RETURN_FRAG_FILE"));

			// Suppresses selection handling while many parameters are added; it is re-enabled once
			// the loop ends, and the first item is then selected explicitly.
			ParameterListBoxControl.IgnoreSelectedIndexChanged = true;

			// repopulate
			XmlNodeList columnNodes = xmlnode.SelectNodes("COLUMNS//COLUMN");
			// The "//" in both XPath queries matches COLUMN and SQL_NAME elements at any depth.
			// Each SQL_NAME adds that statement name to the parameter's statement pool, and null
			// or already-present names are skipped so the pool never gets the same key twice.
			foreach (XmlNode columnNode in columnNodes)
			{
				lspSPObject = lDB2SchemaMemoryCopy.CreateParameter(columnNode);
				ParameterListBoxControl.AddToTheListBox(lspSPObject, ((IDataObjectBase)lspSPObject).GetName());
				XmlNodeList nodes = columnNode.SelectNodes("SQL_REFERENCES//SQL_NAME");
				if (nodes == null)
					continue;
				foreach (XmlNode refNode in nodes)
				{
					String refName = NameUtilities.GetFirstNodeValue(refNode, ".");
					if (refName != null && !((IDataObjectBase)lspSPObject).GetStatementPool().Contains(refName))
						((IDataObjectBase)lspSPObject).GetStatementPool().Add(refName, lspSPObject);
				}
			}
			ParameterListBoxControl.IgnoreSelectedIndexChanged = false;
			if (ParameterListBoxControl.NumberOfItemsInTheListBox > 0)
			{
				// Puts the first parameter in the detail fields so the page does not open with
				// nothing selected.
				ParameterListBoxControl.SelectedListBoxItemIndex = 0; 
			}

			LoadFromXml(xmlnode);
		}
		
		protected virtual string InvalidXmlMessage
		{
			get { return CNLS.loadString("WIZ_SP_INVALID_XML"); }
		}

		/// <summary>
		/// Restores the error option, the statement list and, when present, the OS/390 options.
		/// Exceptions are passed on to the caller.
		/// </summary>
		protected virtual void LoadFromXml(XmlNode xmlRoot)
		{
			try
			{
				// get the error type
				string errorType;
				lDB2SchemaMemoryCopy.setSpWizardErrorOption(errorType = NameUtilities.GetFirstNodeValue(xmlRoot, "ERROR_TYPE"));
				SQLErrorsComboBox.SelectedItem = errorType;
				
				XmlNodeList xmlnodes = xmlRoot.SelectNodes("SQL_STATEMENTS//SQL_STATEMENT");
				// get the stmnts
				iBMVSNetListBoxControl1.IgnoreSelectedIndexChanged = true;
				// The existing list is cleared only when the XML holds at least one statement. An
				// empty SQL_STATEMENTS section therefore keeps the statement seeded by
				// ConfigureReturnTypeView.
				if (xmlnodes.Count != 0)
				{
					iBMVSNetListBoxControl1.Clear();
					ClearFields();
					SQLDetailGroupBox.Enabled = false;
				}

				foreach (XmlNode xmlnode in xmlnodes)
				{
					mSqlStatement = lDB2SchemaMemoryCopy.CreateStatement(xmlnode);
					iBMVSNetListBoxControl1.AddToTheListBox(mSqlStatement, mSqlStatement.GetName());
					// Loaded statements are flagged for reparsing, so their parsed state is
					// rebuilt from the restored text.
					mSqlStatement.SetNeedReparse(true);
				}

				iBMVSNetListBoxControl1.IgnoreSelectedIndexChanged = false;
				if (iBMVSNetListBoxControl1.NumberOfItemsInTheListBox > 0)
				{
					// we always want to start on statement 1
					iBMVSNetListBoxControl1.SelectedListBoxItemIndex = 0;
				}

				// Only MVS targets write OS390OPTIONS, and MainOS390Form exists only for them. The
				// external-name box is then refreshed from the options that SetUpTheGUI loaded.
				XmlNode os390Node = xmlRoot.SelectSingleNode("OS390OPTIONS");
				if (os390Node != null)
				{
					MainOS390Form.SetUpTheGUI(os390Node);
					ExternalNameTextField.Text = lDB2SchemaMemoryCopy.GetOS390Options().GetExternalName();
				}
			}
			catch (Exception E)
			{
				throw E;
			}
		}

		/// <summary>
		/// Empties the statement detail controls; DisplayHelper and LoadFromXml use it when no
		/// statement is shown.
		/// </summary>
		private void ClearFields()
		{
			SQLStatementField.Text = null;
			SQLNameField.Text = null;
			SQLReturnTypeComboBox.SelectedItem = null;
		}

		protected override void GetTypeNames(out string _strDescriptionForNLS, out string _strInsertFragmentDesc )
		{
			_strDescriptionForNLS = "SP";
			_strInsertFragmentDesc = "SP";
		}

		/// <summary>
		/// Creates the descriptor from the connection and default values, then binds and seeds the
		/// statement list.
		/// </summary>
		protected override void ImplResetTheUI(IBMVSWidgetManager aMgr, string aLabel)
		{
			CreateDescriptor(this.DataConnectionXML, this.dbDefaultSchema, this.dbDefaultCollection,
				this.dbDefaultAlias, this.dbDefaultUser);

			ConfigureReturnTypeView();	
		}

		
		/// <summary>
		/// Adjusts the UI to the target server. MVS gets the external name, the advanced-options
		/// dialog and an owner copied from the build owner. Other servers lose those, and servers
		/// below version 8 also hide the drop-statement checkbox.
		/// </summary>
		protected void ExtraUIComponents()
		{
			this.ParameterType.AdjustForOS390();

			if (lDB2SchemaMemoryCopy.GetIsForDB2MVS())
			{
				ExternalNameLabel.Visible = true;
				ExternalNameTextField.Visible = true;
				AdvancedOptionButton.Visible = true;
				MainOS390Form = new OS390Form(this.DataConnectionXML);
				MainOS390Form.ConnXML = this.DataConnectionXML;
				MainOS390Form.OnClickCancelButton += new System.EventHandler(this.OSNewDialogCancelButtonClick);
				// The descriptor keeps the dialog's settings object, so edits made in the dialog
				// show up in the descriptor's OS/390 options.
				lDB2SchemaMemoryCopy.SetOS390Object(MainOS390Form.OS390NonGuiSettingObject);
				string owner = lDB2SchemaMemoryCopy.GetOS390Options().GetBuildOwner();
				lDB2SchemaMemoryCopy.GetOS390Options().SetOwner(owner);
			}
			else
			{
				ExternalNameLabel.Visible = false;
				ExternalNameTextField.Visible = false;
				if (lDB2SchemaMemoryCopy.GetServerVersion() < 8)
				{
					ibmvsScriptOptionsWidget1.GenDropStmnt.Visible = false;
				}
				AdvancedOptionButton.Visible = false;
				MainOS390Form = null;
				lDB2SchemaMemoryCopy.SetOS390Object((Os390Options)null);
			}

			// MaxLength is one character above the real limit, so typing past the limit reaches
			// the TextChanged handlers, which show a too-long message and cut back. With the limit
			// 18, the box accepts 19 characters and the handler reduces them to 18.
			SpecificNameTextField.MaxLength = lDB2SchemaMemoryCopy.GetMaximumSpecificNameLength() + 1;
			NameTextField.MaxLength = lDB2SchemaMemoryCopy.GetMaximumProcedureNameLength() + 1;
			// External names are capped at eight characters by the control itself, with no
			// message.
			ExternalNameTextField.MaxLength = 8;
		}
		
		/// <summary>
		/// Reapplies every localized caption, label and accessibility string each time the widget
		/// is activated.
		/// </summary>
		public override void OnPageActivated()
		{
			CommonSizesForAllPanels();
			CommonPageSizePageOne();
			CommonSizesPageOne();
			CommonPageSizePageTwo();
			CommonSizesPageThree();	
			CommonPageSizePageFour();
			CommonPageSizePageFive();
			CommonSizesProjectPage();
			CommonSizesSummaryPage();
		}

		private void CommonSizesProjectPage()
		{
			((IBMVSWidgetCore)ibmvsdB2SelectProjWidget1).NLSize();
			this.ProjectSelectionPage.PageCaption = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
			this.ProjectSelectionPage.AccessibleName = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
			this.ProjectSelectionPage.AccessibleDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
			this.ProjectSelectionPage.PageDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_DESC");
		}

		protected virtual string ScriptPageDescription
		{
			get { return CNLS.loadString("WIZ_SCRIPT_SP_PG_DESC"); }
		}

		protected virtual string Page5TitleBarText
		{
			get { return CNLS.loadString("WIZ_PAGE5_SP_TITLE_BAR"); }
		}

		protected virtual string ScriptPageCaption
		{
			get { return CNLS.loadString("WIZ_SCRIPT_PG_CAPTION"); }
		}

		/// <summary>
		/// Sets the script page texts from the overridable properties and relabels the
		/// script-option checkboxes.
		/// </summary>
		private void CommonPageSizePageFive()
		{
			this.SQLDDLScriptPage.PageDescription = this.ScriptPageDescription;
			this.SQLDDLScriptPage.PageTitleBarText = this.Page5TitleBarText;
			this.SQLDDLScriptPage.AccessibleName = this.ScriptPageDescription;
			this.SQLDDLScriptPage.AccessibleDescription = this.ScriptPageDescription;
			this.SQLDDLScriptPage.PageCaption = this.ScriptPageCaption;
			((IBMVSWidgetCore)ibmvsScriptOptionsWidget1).NLSize();
			ibmvsScriptOptionsWidget1.GrantPermStmnt.Text = CNLS.loadString("WIZ_GEN_GRANT");
			this.ibmvsScriptOptionsWidget1.GenDropStmnt.Text = this.DropStatementLabel;

		}

		#region SchemaPageLabels
		protected virtual string WelcomeMainMessage
		{
			get { return CNLS.loadString("WIZ_SP_WELCOME_MAIN"); }
		}
	
		protected virtual string WelcomeDetailText
		{ 
			get { return CNLS.loadString("WIZ_SP_WELCOME_DETAIL"); }
		}

		protected virtual string Page1CaptionText
		{
			get { return CNLS.loadString("WIZ_SP_PAGE1_CAPTION"); }
		}
	
		/// <summary>
		/// MVS targets get their own name-page description.
		/// </summary>
		protected virtual string Page1DescriptionText
		{
			get
			{
				if (!lDB2SchemaMemoryCopy.GetIsForDB2MVS())
					return CNLS.loadString("WIZ_SP_PAGE1_DESCRIPTION");
				return CNLS.loadString("WIZ_SP_OS390_PAGE1_DESCRIPTION");
			}
		}

		protected virtual string UdfNameLabel
		{
			get { return CNLS.loadString("WIZ_PROC_NAME"); }
		}

		protected virtual string Page2DescriptionText
		{
			get { return CNLS.loadString("WIZ_SP_PAGE2_DESCRIPTION"); }
		}

		/// <summary>
		/// On MVS the specific-name box is labelled as the collection ID, and
		/// SummarySpecificNameLabel follows the same rule.
		/// </summary>
		protected virtual string SpecificNameLabel
		{
			get
			{
				if (lDB2SchemaMemoryCopy.GetIsForDB2MVS())
					return CNLS.loadString("WZ_COLLECTION_ID_LABEL");
				return CNLS.loadString("WIZ_SPECIFIC_NAME");
			}
		}

		#endregion

		/// <summary>
		/// Labels the name page. The accessible names reuse the visible label text so screen
		/// readers announce the same wording.
		/// </summary>
		private void CommonSizesPageOne()
		{
			this.NamePage.PageCaption = this.Page1CaptionText;
			this.NamePage.AccessibleName = this.Page1CaptionText;
			this.NamePage.AccessibleDescription = this.Page1DescriptionText;
			this.NamePage.PageDescription = this.Page1DescriptionText;
			this.NamePage.PageTitleBarText = CNLS.loadString("WIZ_PAGE1_TITLE_BAR");

			this.ProcedureNameLabel.Text = this.UdfNameLabel;
			this.NameTextField.AccessibleName = this.UdfNameLabel;
			this.NameTextField.AccessibleDescription = this.UdfNameLabel;

			this.SpecificNameLbl.Text = this.SpecificNameLabel;
			this.SpecificNameTextField.AccessibleName = this.SpecificNameLabel;
			this.SpecificNameTextField.AccessibleDescription = this.SpecificNameLabel;

			this.SchemaNameLabel.Text = CNLS.loadString("WIZ_SCHEMA_NAME");
			this.dB2SchemaConnComboBox1.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
			this.dB2SchemaConnComboBox1.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");
			this.dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleName = CNLS.loadString("WIZ_SCHEMA_NAME");
			this.dB2SchemaConnComboBox1.SchemaBoxComboBox.AccessibleDescription = CNLS.loadString("WIZ_SCHEMA_NAME");

			UDFOutPutTypeLabel.Text = CNLS.loadString("WIS_UDF_OOUTPUT_TYPE");
			UDFOutPutTypeComboBox.AccessibleDescription = UDFOutPutTypeLabel.Text;
			UDFOutPutTypeComboBox.AccessibleName = UDFOutPutTypeLabel.Text;

			this.CommentLabel.Text = CNLS.loadString("WIZ_COMMENT");
			this.CommentTextField.AccessibleName = CNLS.loadString("WIZ_COMMENT");
			this.CommentTextField.AccessibleDescription = CNLS.loadString("WIZ_COMMENT");

			this.ExternalNameLabel.Text = CNLS.loadString("CTL_EXTERNAL_NAME");
			this.ExternalNameTextField.AccessibleName = CNLS.loadString("CTL_EXTERNAL_NAME");
			this.ExternalNameTextField.AccessibleDescription = CNLS.loadString("CTL_EXTERNAL_NAME");
		}

		private void CommonSizesForAllPanels()
		{
			this.Wizard1.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");
			this.Wizard1.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
			this.Wizard1.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
			this.Wizard1.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
			this.Wizard1.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
		}
		
		private void CommonPageSizePageOne()
		{
			this.WelComePageMainLabel.Text = this.WelcomeMainMessage;
			this.WelComePageMainLabel.AccessibleName = this.WelComePageMainLabel.Text;
			this.WelcomePage.AccessibleDescription = this.WelComePageMainLabel.Text;
			this.WelcomePage.AccessibleName = this.WelComePageMainLabel.Text;

			this.WelcomeDetailLabel.Text = this.WelcomeDetailText;
			this.WelcomeDetailLabel.AccessibleName = this.WelcomeDetailText;
			this.WelcomeDetailLabel.AccessibleDescription = WelcomeDetailLabel.Text;

			this.WelcomeDetail2Label.Text = CNLS.loadString("WIZ_WELCOME_DETAIL2");
			this.WelcomeDetail2Label.AccessibleName = this.WelcomeDetail2Label.Text;
			this.WelcomeDetail2Label.AccessibleDescription = this.WelcomeDetail2Label.Text;
		}
		
		protected virtual string Page2CaptionText
		{
			get { return CNLS.loadString("WIZ_PAGE2_CAPTION"); }
		}

		/// <summary>
		/// The statement list's accessible strings are set several times; the final values all come
		/// from WIZ_STATEMENTS_LABEL.
		/// </summary>
		private void CommonPageSizePageTwo()
		{
			this.SQLPage.PageCaption = this.Page2CaptionText;
			this.SQLPage.AccessibleName = this.Page2DescriptionText;
			this.SQLPage.AccessibleDescription = this.Page2DescriptionText;
			this.SQLPage.PageDescription = this.Page2DescriptionText;
			this.SQLPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE2_TITLE_BAR");

			this.iBMVSNetListBoxControl1.AccessibleDescription = this.iBMVSNetListBoxControl1.ListBoxLabel;
			this.iBMVSNetListBoxControl1.AccessibleName = this.iBMVSNetListBoxControl1.ListBoxLabel;

			this.iBMVSNetListBoxControl1.m_IBMVSListBox.AccessibleName = 
				this.iBMVSNetListBoxControl1.AccessibleName;

			this.iBMVSNetListBoxControl1.m_IBMVSListBox.AccessibleDescription =
				this.iBMVSNetListBoxControl1.AccessibleDescription;

			this.iBMVSNetListBoxControl1.ListBoxLabel = CNLS.loadString("WIZ_STATEMENTS_LABEL");

			this.iBMVSNetListBoxControl1.m_IBMVSListBox.AccessibleName = CNLS.loadString("WIZ_STATEMENTS_LABEL");
			this.iBMVSNetListBoxControl1.m_IBMVSListBox.AccessibleDescription =
				this.iBMVSNetListBoxControl1.m_IBMVSListBox.AccessibleName;

			this.iBMVSNetListBoxControl1.AccessibleName = CNLS.loadString("WIZ_STATEMENTS_LABEL");
			this.iBMVSNetListBoxControl1.AccessibleDescription = CNLS.loadString("WIZ_STATEMENTS_LABEL");

			this.iBMVSNetListBoxControl1.AddButtonText = CNLS.loadString("WIZ_ADD_SQL_BUTTON_T");
			this.iBMVSNetListBoxControl1.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_SQL_BUTTON_T");
			this.SQLDetailGroupBox.Text = CNLS.loadString("WIZ_STATEMENT_DETAILS");
			this.SQLDetailGroupBox.AccessibleDescription = CNLS.loadString("WIZ_STATEMENT_DETAILS");
			this.SQLDetailGroupBox.AccessibleName = this.SQLDetailGroupBox.Text;

			this.SQLNameLabel.Text = CNLS.loadString("WIZ_SQL_NAME");
			this.SQLNameField.AccessibleDescription = GUtilities.GetTheMessageString("WIZ_SQL_NAME");
			this.SQLNameField.AccessibleName = GUtilities.GetTheMessageString("WIZ_SQL_NAME");
			this.SQLExecutionLabel.Text = CNLS.loadString("WIZ_SQL_ORDER");
			this.SQLPlacerField.AccessibleDescription = CNLS.loadString("WIZ_SQL_ORDER");
			this.SQLPlacerField.AccessibleName = CNLS.loadString("WIZ_SQL_ORDER");
			this.SQLReturnTypeLabel.Text = CNLS.loadString("WIZ_SQL_RETURN_TYPE");
			this.SQLReturnTypeComboBox.AccessibleName = CNLS.loadString("WIZ_SQL_RETURN_TYPE");
			this.SQLReturnTypeComboBox.AccessibleDescription = CNLS.loadString("WIZ_SQL_RETURN_TYPE");
			this.ClearSQLFieldButton.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
			this.ClearSQLFieldButton.AccessibleName = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
			this.ClearSQLFieldButton.AccessibleDescription = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");

			this.SQLStatementLabel.Text = CNLS.loadString("WIZ_SQL_STATEMENT");
			this.SQLStatementField.SetAccessiblity(CNLS.loadString("WIZ_SQL_STATEMENT"));

		}

		protected virtual string Page5DescriptionText
		{
			get { return CNLS.loadString("WIZ_SP_PAGE5_DESCRIPTION"); }
		}

		protected virtual string Page4TitleBarText
		{
			get { return CNLS.loadString("WIZ_PAGE4_SP_TITLE_BAR"); }
		}

		private void CommonPageSizePageFour()
		{
			this.CodeFragOptionButton.Text = CNLS.loadString("INSERT_CODE_FRAGMENTS");
			CodeFragOptionButton.AccessibleName = CNLS.loadString("INSERT_CODE_FRAGMENTS");
			CodeFragOptionButton.AccessibleDescription = CNLS.loadString("INSERT_CODE_FRAGMENTS");
			this.SQLErrorsLabel.Text = CNLS.loadString("WIZ_ERRORS");
			this.SQLErrorsComboBox.AccessibleDescription = CNLS.loadString("WIZ_ERRORS");
			this.SQLErrorsComboBox.AccessibleName = CNLS.loadString("WIZ_ERRORS");
			this.AdvancedOptionButton.Text = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
			AdvancedOptionButton.AccessibleName = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
			AdvancedOptionButton.AccessibleDescription = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
		}

		protected virtual string Page4CaptionText
		{
			get { return CNLS.loadString("WIZ_SP_PAGE4_CAPTION"); }
		}

		protected virtual string Page4DescriptionText
		{
			get { return CNLS.loadString("WIZ_SP_PAGE4_DESCRIPTION"); }
		}

		protected virtual string Page3DescriptionText
		{
			get { return CNLS.loadString("WIZ_SP_PAGE3_DESCRIPTION"); }
		}

		protected virtual string DropStatementLabel
		{
			get { return CNLS.loadString("WIZ_SP_GEN_DROP"); }
		}

		protected virtual string Page3TitleBarText
		{
			get { return CNLS.loadString("WIZ_PAGE3_SP_TITLE_BAR"); }
		}

		protected virtual string Page3CaptionText
		{
			get { return CNLS.loadString("WIZ_PAGE3_CAPTION"); }
		}
		
		/// <summary>
		/// Labels the parameters page and the hidden return-column controls, and fills the mode
		/// combo with In, Out and In/Out in that order.
		/// </summary>
		private void CommonSizesPageThree()
		{
			this.ParametersPage.PageCaption = this.Page3CaptionText;
			this.ParametersPage.AccessibleDescription = this.Page3DescriptionText;
			this.ParametersPage.AccessibleName = this.Page3DescriptionText;
			this.ParametersPage.PageDescription = this.Page3DescriptionText;
			this.ParametersPage.PageTitleBarText = this.Page3TitleBarText;
			
			this.ParameterListBoxControl.ListBoxLabel = CNLS.loadString("WIZ_PARAMETERS_LABEL");
			this.ParameterListBoxControl.AccessibleDescription = ParameterListBoxControl.ListBoxLabel;
			this.ParameterListBoxControl.AccessibleName = ParameterListBoxControl.ListBoxLabel;

			this.ParameterListBoxControl.m_IBMVSListBox.AccessibleDescription =
				this.ParameterListBoxControl.AccessibleName;
			this.ParameterListBoxControl.m_IBMVSListBox.AccessibleName =
				this.ParameterListBoxControl.AccessibleName;


			this.ParameterGroupBox.Text = CNLS.loadString("WIZ_PARAMETER_DETAILS");
			this.ParameterListBoxControl.AddButtonText = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
			this.ParameterListBoxControl.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");

			this.TblColumnOrderLbl.Text = CNLS.loadString("WIZ_SQL_ORDER");
			this.TblColumnOrderNumericCtl.AccessibleName = CNLS.loadString("WIZ_SQL_ORDER");
			this.TblColumnOrderNumericCtl.AccessibleDescription = CNLS.loadString("WIZ_SQL_ORDER");
			this.TableUDFReturnColumnsListBox.AddButtonText = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
			this.TableUDFReturnColumnsListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");

			this.ReturnColumnNameLable.Text = CNLS.loadString("WIZ_PARAM_NAME");
			this.ReturnColumnNameField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_NAME");
			this.ReturnColumnNameField.AccessibleName = CNLS.loadString("WIZ_PARAM_NAME");
			
			this.ParamNameLabel.Text = CNLS.loadString("WIZ_PARAM_NAME");
			this.ParamNameField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_NAME");
			this.ParamNameField.AccessibleName = CNLS.loadString("WIZ_PARAM_NAME");
			this.ParamOrderLabel.Text = CNLS.loadString("WIZ_PARAM_ORDER");
			this.ParamPositionField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_ORDER");
			this.ParamPositionField.AccessibleName = CNLS.loadString("WIZ_PARAM_ORDER");
			this.ParamModeLabel.Text = CNLS.loadString("WIZ_PARAM_MODE");
			this.ParamModeComboBox.AccessibleDescription = CNLS.loadString("WIZ_PARAM_MODE");
			this.ParamModeComboBox.AccessibleName = CNLS.loadString("WIZ_PARAM_MODE");
			this.ParamCommentLabel.Text = CNLS.loadString("WIZ_PARAM_COMMENT");
			this.ParamCommentField.AccessibleDescription = CNLS.loadString("WIZ_PARAM_COMMENT");
			this.ParamCommentField.AccessibleName = CNLS.loadString("WIZ_PARAM_COMMENT");

			if (this.ParamModeComboBox.Items.Count == 0)
			{
				this.ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN"));
				this.ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_OUT"));
				this.ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN_OUT"));
			}

			this.ImportButton.Text = CNLS.loadString("TABLE_IMPORTING");
			this.ImportButton.AccessibleDescription = CNLS.loadString("TABLE_IMPORTING");
			this.ImportButton.AccessibleName = CNLS.loadString("TABLE_IMPORTING");

			this.TableImportButton.Text = CNLS.loadString("TABLE_IMPORTING");
			this.TableImportButton.AccessibleDescription = CNLS.loadString("TABLE_IMPORTING");
			this.TableImportButton.AccessibleName = CNLS.loadString("TABLE_IMPORTING");

		}
		
		/// <summary>
		/// Validation's last check: true unless finishing was recorded as coming from the welcome
		/// page.
		/// </summary>
		protected virtual bool PageSizesPageFourFiveRequirement()
		{
			return !miFinsishClikedFromWelcomePage;
		}

		#endregion

		#region SchemaPageValidation

		/// <summary>
		/// Validation done over all entries for this Wizard.
		/// </summary>
		/// <returns></returns>
		public override bool IsOkToExit()
		{
			// Exit is allowed only when Validation passes.
			return Validation();
		}

		public override bool IsOkToCancel()
		{
			return true;
		}

		#endregion

		#region Summary Page

		/// <summary>
		/// Populate the Summary Page.
		/// </summary>
		public override void PopulateTheListView(IBMVSWidgetCore aWidget)
		{
			// Summary rows are added in a fixed order: schema, name and specific name, the
			// optional output type and error type, the four fragment files, and finally the
			// MVS-only options.
			ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("SUMMARY_SCHEMA_NAME"),
				lDB2SchemaMemoryCopy.getSchemaName());
			ibmvsSummaryPageWidget1.PopulateTheListView(this.SummaryNameLabel, lDB2SchemaMemoryCopy.GetProcedureName());
			ibmvsSummaryPageWidget1.PopulateTheListView(this.SummarySpecificNameLabel, lDB2SchemaMemoryCopy.GetSpecificName());

			// UDFOutputType is null here, so this row appears only when a derived widget supplies
			// a value.
			string sOutputType = this.UDFOutputType;
			if (sOutputType != null)
			{
				ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("WIZ_UDF_OUTPUT_TYPE"), sOutputType);	
			}
			// ExtraInfoText is never null in this class, so the error-type row is always shown
			// unless an override returns null.
			if (this.ExtraInfoText != null)
			{
				ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("SUMMARY_ERROR_TYPE"), lDB2SchemaMemoryCopy.getSpWizardErrorOption());
			}

			PopulateOptionsInListView(CNLS.loadString("SUMMARY_HEADER_DECL_FILE"),				
				lDB2SchemaMemoryCopy.getSpWizardScriptFragHeaderFile());
			PopulateOptionsInListView(CNLS.loadString("SUMMARY_VARIABLE_DECL_FILE"),
				lDB2SchemaMemoryCopy.getSpWizardScriptFragVarDeclFile());
			PopulateOptionsInListView(CNLS.loadString("SUMMARY_ERROR_DECL_FILE"),
				lDB2SchemaMemoryCopy.getSpWizardScriptFragExceptionFile());
			PopulateOptionsInListView(CNLS.loadString("SUMMARY_PRE_RETURN_FILE"),
				lDB2SchemaMemoryCopy.getSpWizardScriptFragPreReturnFile());

			HandleEmptyPageEntry();
		}

		#endregion

		#region PageKeyPressEvents

		/// <summary>
		/// Stores whatever schema the combo holds when it loses focus.
		/// </summary>
		private void OnLeaveSchemaNameTextBox(object _o, String _value)
		{
			lDB2SchemaMemoryCopy.SetDB2SchemaName(this.dB2SchemaConnComboBox1.DB2SchemaName);
		}

		/// <summary>
		/// Runs when the combo's schema changes, for example after a new connection supplies its
		/// default.
		/// </summary>
		private void GetDefaultSchemaFromSelectConn(object _o, String _value)
		{
			lDB2SchemaMemoryCopy.SetDB2SchemaName(this.dB2SchemaConnComboBox1.DB2SchemaName);
		}

		/// <summary>
		/// Applies the same normalization and defaults as leaving the name box, so the descriptor
		/// holds a usable name before the SQL page shows, and refreshes that page's description.
		/// </summary>
		private void NamePage1_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (lDB2SchemaMemoryCopy != null)
			{				
				OnLeaveNameTextField(sender, System.EventArgs.Empty);
				SQLPage.PageDescription = this.Page2DescriptionText;
			}			
		}

		/// <summary>
		/// Decides on entry whether edits to the name should be mirrored into the specific name,
		/// which is the case only when the two currently match.
		/// </summary>
		private void NameTextField_GotFocus(object sender, System.EventArgs e)
		{
			if (SpecificNameTextField.Text.Equals(NameTextField.Text))
			{
				this.nameChanging = true;
			}
			else
			{
				this.nameChanging = false;
			}
		}

		/// <summary>
		/// Strips the name and stores it. An empty box is refilled from the descriptor's current
		/// name, and if that is also empty, from its default name. An empty specific name gets a
		/// default as well. For example, clearing a field that held P1 restores P1 rather than
		/// leaving it blank.
		/// </summary>
		private void OnLeaveNameTextField(object _object, System.EventArgs _evt)
		{
			this.NameTextField.Text = NameUtilities.Strip(NameTextField.Text);

			if (this.NameTextField.Text != null && this.NameTextField.Text != "")
			{
				lDB2SchemaMemoryCopy.SetProcedureName(this.NameTextField.Text);
			}
			else
			{
				this.NameTextField.Text = lDB2SchemaMemoryCopy.GetProcedureName();
				if (this.NameTextField == null || this.NameTextField.Text.Trim().Length == 0)
				{
					this.NameTextField.Text = lDB2SchemaMemoryCopy.GetDefaultName();
					lDB2SchemaMemoryCopy.SetProcedureName(this.NameTextField.Text);
				}
			}

			if (this.SpecificNameTextField == null || this.SpecificNameTextField.Text.Trim().Length == 0)
			{
				// MVS without a collection ID takes the OS/390 default specific name; every other
				// case uses the descriptor's default name.
				if (lDB2SchemaMemoryCopy.GetIsForDB2MVS() && lDB2SchemaMemoryCopy.GetCollectionId() == null)
				{
					SpecificNameTextField.Text = lDB2SchemaMemoryCopy.GetOS390Options().GetDefaultSpecificName();
				}
				else
				{
					SpecificNameTextField.Text = lDB2SchemaMemoryCopy.GetDefaultName();
				}
			}

			// Recomputes mirroring from the final pair, then strips the specific name.
			if (this.SpecificNameTextField.Text.Equals(this.NameTextField.Text))
			{
				nameChanging = true;
			}
			else
			{
				nameChanging = false;
			}
			this.SpecificNameTextField.Text = NameUtilities.Strip(this.SpecificNameTextField.Text);
		}

		/// <summary>
		/// Strips the specific name and refills it with a default when empty. Only the MVS branch
		/// stores it explicitly; in the other branch, setting Text raises
		/// SpecificNameTextField_TextChanged, which stores it.
		/// </summary>
		private void OnLeaveSpecificNameTextField(object sender, System.EventArgs e)
		{
			SpecificNameTextField.Text = NameUtilities.Strip(SpecificNameTextField.Text);

			if (SpecificNameTextField.Text == null || SpecificNameTextField.Text == "")
			{
				if (lDB2SchemaMemoryCopy.GetIsForDB2MVS() && lDB2SchemaMemoryCopy.GetCollectionId() == null)
				{
					SpecificNameTextField.Text = lDB2SchemaMemoryCopy.GetOS390Options().GetDefaultSpecificName();
					lDB2SchemaMemoryCopy.SetSpecificName(SpecificNameTextField.Text);
				}
				else
				{
					SpecificNameTextField.Text = lDB2SchemaMemoryCopy.GetDefaultName();
				}
			}

			if (SpecificNameTextField.Text.Equals(NameTextField.Text))
			{
				nameChanging = true;
			}
			else
			{
				nameChanging = false;
			}
		}
	
		/// <summary>
		/// Checks the stripped length against the descriptor's specific-name limit. With a limit of
		/// 18 and 19 characters typed, it shows the server-specific message and cuts the text to
		/// 18. That assignment raises this handler again, and the second run stores the shortened
		/// name.
		/// </summary>
		private void SpecificNameTextField_TextChanged(object sender, System.EventArgs e)
		{
			String str = NameUtilities.Strip(SpecificNameTextField.Text);
			if (str.Length > lDB2SchemaMemoryCopy.GetMaximumSpecificNameLength())
			{
				if (!lDB2SchemaMemoryCopy.GetIsForDB2iSeries())
					MessageBox.Show(CNLS.loadString("ERR_SPECIFIC_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				else
					MessageBox.Show(CNLS.loadString("ERR_AS400_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				SpecificNameTextField.Text = str.Substring(0, lDB2SchemaMemoryCopy.GetMaximumSpecificNameLength());
			}

			lDB2SchemaMemoryCopy.SetSpecificName(SpecificNameTextField.Text);
		}

		/// <summary>
		/// OS/390 options exist only for MVS targets; otherwise the external name is not stored.
		/// </summary>
		private void ExternalNameTextField_TextChanged(object sender, System.EventArgs e)
		{
			if (lDB2SchemaMemoryCopy.GetOS390Options() == null)
				return;
			lDB2SchemaMemoryCopy.GetOS390Options().SetExternalName(NameUtilities.Strip(ExternalNameTextField.Text));
		}

		/// <summary>
		/// Measures the stripped and normalized name. When mirroring is on and the name still fits
		/// the specific-name limit, the raw text is copied into the specific-name box. For example,
		/// with an 18-character specific limit, a 20-character name stops updating the specific
		/// name. A name over the procedure limit is replaced by a normalized prefix of that length.
		/// </summary>
		private void NameTextField_TextChanged(object sender, System.EventArgs e)
		{
			String str = NameUtilities.Normalize(NameUtilities.Strip(NameTextField.Text));

			if (nameChanging && str.Length <= lDB2SchemaMemoryCopy.GetMaximumSpecificNameLength())
			{
				SpecificNameTextField.Text = NameTextField.Text;
			}

			if (str.Length > lDB2SchemaMemoryCopy.GetMaximumProcedureNameLength())
			{
				if (lDB2SchemaMemoryCopy.GetIsForDB2iSeries())
					MessageBox.Show(CNLS.loadString("ERR_AS400_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				else
					MessageBox.Show(CNLS.loadString("ERR_PROC_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
				NameTextField.Text = str.Substring(0, lDB2SchemaMemoryCopy.GetMaximumProcedureNameLength());
			}
		}

		/// <summary>
		/// Stored trimmed on every keystroke; the box itself keeps the untrimmed text.
		/// </summary>
		private void CommentTextField_TextChanged(object sender, System.EventArgs e)
		{
			lDB2SchemaMemoryCopy.SetDescription(CommentTextField.Text.Trim());
		}

		protected virtual void OnReturnTypeChanged(object sender, System.EventArgs e)
		{
		}
		
		#endregion

		#region Next_BackButtonEvents
		/// <summary>
		/// Asks the descriptor to parse the statements with SQLAnalyzer and return a sorted list of
		/// the parameter objects found. Navigation is redirected to the parameters page, and those
		/// objects are merged into the parameter list.
		/// </summary>
		private void SQLPage1_NextButtonClick(object sender,
			ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (lDB2SchemaMemoryCopy != null)
			{
				string lstrErr = null;
				
				System.Collections.SortedList thelist = lDB2SchemaMemoryCopy.GetSPStmts(SQLAnalyzer, out lstrErr);

				if (ValidateSelectedItemChanged(sender, e))
				{
					PopulateTheModel(thelist);
				}
			}
		}

		/// <summary>
		/// Clears the welcome-page finish flag and adds each parameter from the sorted list in key
		/// order. Names already in the parameter list are skipped, so running it again adds only
		/// new names.
		/// </summary>
		private void PopulateTheModel(System.Collections.SortedList thelist)
		{
			this.miFinsishClikedFromWelcomePage = false;

			if (lDB2SchemaMemoryCopy != null)
			{
				if (thelist != null && thelist.Count != 0)
				{
					foreach (string aSQLName in thelist.Keys)
					{
						if (ParameterListBoxControl.CheckForDuplicate(aSQLName))
							continue;

						// Assigning through mspSPObject also points the parameter type editor at
						// this object before it is listed.
						mspSPObject = (IbmDataObject)thelist[aSQLName];
						ParameterListBoxControl.AddToTheListBox(mspSPObject, ((IDataObjectBase)mspSPObject).GetName());
					}
				}
			}
		}

		/// <summary>
		/// Cancels the default Next move and selects the parameters page directly, skipping the
		/// return-type page that lies between them. Returning true lets the caller continue.
		/// </summary>
		protected virtual bool ValidateSelectedItemChanged(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			this.Wizard1.SelectedPage = this.ParametersPage;
			return true;
		}

		/// <summary>
		/// Cancels the default Back move and returns to the SQL page, again skipping the
		/// return-type page.
		/// </summary>
		protected virtual void BlockPageNavigation(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			this.Wizard1.SelectedPage = this.SQLPage;
		}

		/// <summary>
		/// Restores Next as the accept button, since SummaryPage_Enter switches Enter to Finish.
		/// </summary>
		private void wizard1_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			this.Wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.NextButton;
		}

		/// <summary>
		/// After jumping back to the SQL page, refreshes the statement detail fields for the
		/// current statement.
		/// </summary>
		private void ParametersPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			BlockPageNavigation(sender, e);
			DisplayHelper();
		}

		/// <summary>
		/// Copies the descriptor's grant, drop and error-handling settings into the script page
		/// before it shows.
		/// </summary>
		private void ParametersPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (lDB2SchemaMemoryCopy != null)
			{
				ibmvsScriptOptionsWidget1.GrantPermStmnt.Checked = lDB2SchemaMemoryCopy.getSpWizardGrantPermStmnt();
				ibmvsScriptOptionsWidget1.GenDropStmnt.Checked = lDB2SchemaMemoryCopy.getSpWizardGenDropStmnt();
				SQLErrorsComboBox.SelectedItem = lDB2SchemaMemoryCopy.getSpWizardErrorOption();
			}
		}

		/// <summary>
		/// A schema already chosen in the combo is kept as it is. Otherwise, when the descriptor
		/// has no schema, it takes the combo's default schema, and the combo is then set to the
		/// descriptor's schema.
		/// </summary>
		private void WelcomePage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (lDB2SchemaMemoryCopy != null)
			{
				if (dB2SchemaConnComboBox1.DB2SchemaName != null && dB2SchemaConnComboBox1.DB2SchemaName.Trim().Length != 0)
					return;

				if (lDB2SchemaMemoryCopy.getSchemaName() == null || lDB2SchemaMemoryCopy.getSchemaName().Trim().Length == 0)
				{
					lDB2SchemaMemoryCopy.SetDB2SchemaName(dB2SchemaConnComboBox1.DefaultSchemaName);
				}
				dB2SchemaConnComboBox1.DB2SchemaName = lDB2SchemaMemoryCopy.getSchemaName();
			}
		}

		private void ProjecttSelectionPg_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
		}

		/// <summary>
		/// Makes Enter press Finish while the summary page is shown.
		/// </summary>
		private void SummaryPage_Enter(object sender, System.EventArgs e)
		{
			this.Wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.FinishButton;
		}

		/// <summary>
		/// Clicking the Finish Button on the SQLPage
		/// </summary>
		private void OnClickFinishButtonSQLPage(object sender, System.EventArgs e)
		{
			// Finish from the SQL page bypasses SQLPage1_NextButtonClick, so the statement-derived
			// parameters are collected here too, without any page change.
			string strError = null;
			System.Collections.SortedList statementsCollectList = this.lDB2SchemaMemoryCopy.GetSPStmts(SQLAnalyzer, out strError);
			PopulateTheModel(statementsCollectList);
		}

		#endregion

		#region Name Field Handlers

		/// <summary>
		/// Strips the procedure name and stores it.
		/// </summary>
		private void ApplyProcedureName(object sender, System.EventArgs e)
		{
			NameTextField.Text = NameUtilities.Strip(NameTextField.Text);
			lDB2SchemaMemoryCopy.SetProcedureName(NameTextField.Text);
		}

		/// <summary>
		/// Strips the specific name and stores it.
		/// </summary>
		private void ApplySpecificName(object sender, System.EventArgs e)
		{
			SpecificNameTextField.Text = NameUtilities.Strip(SpecificNameTextField.Text);
			lDB2SchemaMemoryCopy.SetSpecificName(SpecificNameTextField.Text);
		}

		/// <summary>
		/// Requires OS/390 options to exist, that is, an MVS target.
		/// </summary>
		private void ApplyExternalName(object sender, System.EventArgs e)
		{
			ExternalNameTextField.Text = NameUtilities.Strip(ExternalNameTextField.Text);
			lDB2SchemaMemoryCopy.GetOS390Options().SetExternalName(ExternalNameTextField.Text);
		}

		/// <summary>
		/// An empty parameter name is restored from the object and written back to the list entry.
		/// A new name is applied to the object only when ReplaceTheListBoxEntry accepts it; if it
		/// returns false, the field reverts to the object's current name.
		/// </summary>
		private void ApplyParameterName(object sender, System.EventArgs e)
		{
			ParamNameField.Text = NameUtilities.Strip(ParamNameField.Text);
			if (ParamNameField.Text == null || ParamNameField.Text.Trim().Equals(""))
			{
				ParamNameField.Text = ((IDataObjectBase)mspSPObject).GetName();
				ParameterListBoxControl.ReplaceTheListBoxEntry(ParamNameField.Text, null, true);
				return;
			}

			string oldName = ((IDataObjectBase)mspSPObject).GetName();
			if (ParameterListBoxControl.ReplaceTheListBoxEntry(ParamNameField.Text, oldName, false))
				((IDataObjectBase)mspSPObject).SetName(ParamNameField.Text);
			else
				ParamNameField.Text = ((IDataObjectBase)mspSPObject).GetName();
		}

		/// <summary>
		/// Same rename rule as for parameters, applied to the current statement and the statement
		/// list.
		/// </summary>
		protected virtual void OnSqlNameChanged(object sender, System.EventArgs e)
		{
			SQLNameField.Text = NameUtilities.Strip(SQLNameField.Text.Trim());
			if (SQLNameField.Text == null || SQLNameField.Text.Trim().Equals(""))
			{
				SQLNameField.Text = mSqlStatement.GetName();
				iBMVSNetListBoxControl1.ReplaceTheListBoxEntry(SQLNameField.Text, null, true);
				return;
			}

			string oldName = mSqlStatement.GetName();
			if (iBMVSNetListBoxControl1.ReplaceTheListBoxEntry(SQLNameField.Text, oldName, false))
				mSqlStatement.SetName(SQLNameField.Text);
			else
				SQLNameField.Text = mSqlStatement.GetName();
		}

		#endregion

		#region Statement List Handlers

		/// <summary>
		/// Shows the duplicate statement name in a message box.
		/// </summary>
		private bool OutParamListBoxDuplcateItemEncountered(object sender, string dupeentry)
		{
			string[] paramerterArray = new string[1];
			paramerterArray[0] = dupeentry;
			System.Windows.Forms.MessageBox.Show(CNLS.loadString("WIZ_DUPLICATE_SQL",
				paramerterArray), CNLS.loadString("WIZ_DUP_SQL_MSG_TITLE"));
			return true;
		}

		/// <summary>
		/// After a removal, the current statement takes the selected row's position; zero-based
		/// index 1 becomes statement number 2. The detail fields are then refreshed.
		/// </summary>
		private void iBMVSNetListBoxControl1_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{
			mSqlStatement.SetStatementNumber(iBMVSNetListBoxControl1.SelectedListBoxItemIndex + 1);
			DisplayHelper();
		}

		/// <summary>
		/// Shows the current statement, or clears and disables the detail group when the list is
		/// empty. It then updates the return-type combo to match the shown text.
		/// </summary>
		protected virtual void DisplayHelper()
		{
			if (mInDisplayUpdate)
				return;
			mInDisplayUpdate = true;
			if (this.iBMVSNetListBoxControl1.NumberOfItemsInTheListBox == 0)
			{
				ClearFields();
				SQLDetailGroupBox.Enabled = false;
			}
			else
			{
				SQLDetailGroupBox.Enabled = true;
				// Assigning these controls raises their change handlers, which write the same
				// values back to mSqlStatement.
				SQLNameField.Text = mSqlStatement.GetName();
				SQLStatementField.Text = mSqlStatement.GetStatement();
				SQLReturnTypeComboBox.SelectedItem = mSqlStatement.GetReturnType();
			}
			SQLReturnTypeComboBox_UpdateUI();
			mInDisplayUpdate = false;
		}		

		/// <summary>
		/// Invoked when the stmnt list box item selection is changed.
		/// </summary>
		private void IBMVSNetListBoxControl1_OnSelectedItemChanged(object sender, System.EventArgs e)
		{
			// Ignores events with no selected row or no statement attached, so mSqlStatement
			// always refers to a real statement.
			if (iBMVSNetListBoxControl1.SelectedListBoxItemIndex == -1) return;
			ColumnEventArgs mae = (ColumnEventArgs) e;
			if (mae.getValue() == null) return;
			mSqlStatement = (SqlStatement)mae.getValue();
			DisplayHelper();
		}

		/// <summary>
		/// The assignment expression clears the editor and the stored statement together, and marks
		/// the statement for reparsing.
		/// </summary>
		private void ClearSQLFieldButton_Click(object sender, System.EventArgs e)
		{
			mSqlStatement.SetStatement(SQLStatementField.Text = null);
			mSqlStatement.SetNeedReparse(true);
			SQLReturnTypeComboBox_UpdateUI();
		}

		private void samp1(object sender, System.EventArgs e)
		{
			MessageBox.Show(CNLS.loadString("DB2_QB_NOT_AVAILABLE"));
		}

		/// <summary>
		/// Statement numbers are one-based, so list index 0 becomes statement 1. The moved
		/// statement also becomes the current one.
		/// </summary>
		private void iBMVSNetListBoxControl1_OnMoveListItemAfter(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			SqlStatement aSQLStatement = mSqlStatement = (SqlStatement)mae.getValue();
			aSQLStatement.SetStatementNumber(mae.GetIndex() + 1);
		}

		private void iBMVSNetListBoxControl1_OnMoveListItemBefore(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			SqlStatement aSQLStatement = (SqlStatement)mae.getValue();
			aSQLStatement.SetStatementNumber(mae.GetIndex() + 1);
		}

		/// <summary>
		/// Removes the matching object from the descriptor by statement name, then lets the list
		/// removal go ahead.
		/// </summary>
		private bool OnRemoveSQLItemBefore(object sender, ColumnEventArgs e)
		{
			SqlStatement aSQLStatement = (SqlStatement)e.getValue();
			aSQLStatement.SetNeedReparse(true);
			if (aSQLStatement != null)
				lDB2SchemaMemoryCopy.RemoveProcedureObject(aSQLStatement.GetName());
			return true;
		}

		/// <summary>
		/// The descriptor is re-keyed before the list entry changes, while the statement still
		/// carries its old name.
		/// </summary>
		private void iBMVSNetListBoxControl1_OnReplaceItemBefore(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			SqlStatement aSQLStatement = (SqlStatement)mae.getValue();
			string sNewValue = mae.getChangedString();
			if (aSQLStatement != null)
				lDB2SchemaMemoryCopy.ReplaceStatementKey(aSQLStatement.GetName(), sNewValue);
		}

		/// <summary>
		/// Renumbers each statement shifted up by a removal, one-based.
		/// </summary>
		private void TableUDFSQLListBoxRemoveShuffleUp(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			if (mae.getValue() == null)
				return;
			SqlStatement aSQLStatement = (SqlStatement)mae.getValue();
			aSQLStatement.SetStatementNumber(mae.GetIndex() + 1);
		}

		/// <summary>
		/// Invoked when the statemnt is added by pushing add button.
		/// </summary>
		private void TableUDFSQLListBoxClickButton(object sender, System.EventArgs e)
		{
			// The Add button creates a fresh descriptor statement instead of accepting typed text.
			AddNewStatement();
		}

		protected virtual void HandleNoOpEvent(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Stores the trimmed text after NameUtilities.TrimChar with a double quote, refreshes the
		/// return-type state and reparses immediately.
		/// </summary>
		protected virtual void OnSqlTextLeave(object sender, System.EventArgs e)
		{
			mSqlStatement.SetStatement(NameUtilities.TrimChar(SQLStatementField.Text.Trim(), '"'));
			SQLReturnTypeComboBox_UpdateUI();
			mSqlStatement.Reparse();
		}

		protected virtual string GeneratedCodeTitle
		{
			get { return CNLS.loadString("SP_WIZ_GENERATED_CODE_TITLE"); }
		}

		/// <summary>
		/// Links the order control to the statement list, binds the list to the descriptor's
		/// statement collection and adds the first statement. The collection must be bound before
		/// the statement is added.
		/// </summary>
		protected virtual void ConfigureReturnTypeView()
		{
			this.iBMVSNetListBoxControl1.RegisterNumericUpDownControl(SQLPlacerField);
			iBMVSNetListBoxControl1.ListBoxItemObjectCollection = lDB2SchemaMemoryCopy.GetStatementCollection();
			AddNewStatement();
		}

		/// <summary>
		/// The return type applies only to queries. The trimmed, upper-cased text must start with
		/// SELECT: "  select * from t" enables the combo, while text starting with WITH or INSERT
		/// disables it and clears the selection.
		/// </summary>
		public void SQLReturnTypeComboBox_UpdateUI()
		{
			bool bSelect = false;
			if (SQLStatementField.Text != null && SQLStatementField.Text != "")
			{
				String temp = SQLStatementField.Text.Trim().ToUpper();
				bSelect = temp.StartsWith("SELECT");
			}
			SQLReturnTypeComboBox.Enabled = bSelect;
			SQLReturnTypeLabel.Enabled = bSelect;
			if (!bSelect)
			{
				SQLReturnTypeComboBox.SelectedItem = null;
			}
			else
				SQLReturnTypeComboBox.SelectedItem = mSqlStatement.GetReturnType();			
		}

		/// <summary>
		/// Runs on key-up. Tab is ignored because it only moves focus; other keys apply the length
		/// check and update the list entry as the user types.
		/// </summary>
		protected virtual void OnSqlNameKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode.Equals(System.Windows.Forms.Keys.Tab))
				return;
			CheckNameInList(SQLNameField, iBMVSNetListBoxControl1, CNLS.loadString("ERR_SQL_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
		}

		/// <summary>
		/// Stores the combo's display text as the return type.
		/// </summary>
		private void SQLReturnTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mSqlStatement.SetReturnType(SQLReturnTypeComboBox.Text);
		}

		/// <summary>
		/// Runs on key-up in the editor. Every key marks the statement for reparsing and rechecks
		/// the SELECT rule.
		/// </summary>
		protected virtual void OnSqlTextKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			SQLReturnTypeComboBox_UpdateUI();
			mSqlStatement.SetNeedReparse(true);
		}

		/// <summary>
		/// Flags a reparse only when the trimmed editor text differs from the stored statement. The
		/// untrimmed new text is then stored.
		/// </summary>
		private void SQLStatementField_OnDB2EditorTextChanged(Object sender, string strText)
		{
			if (mSqlStatement != null && mSqlStatement.GetStatement() != null)
			{
				if (!SQLStatementField.Text.Trim().Equals(mSqlStatement.GetStatement()))
					mSqlStatement.SetNeedReparse(true);
			}
			mSqlStatement.SetStatement(strText);
		}

		#endregion

		#region Return Column Handlers

		/// <summary>
		/// Empty virtual hooks for the return-column list and its name field, which are hidden on
		/// this page set; CanSelectColumn and AllowDuplicateName return true here.
		/// </summary>
		protected virtual void OnAddColumnClick(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnOrderChanged(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnReordered(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnMoveDown(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnMoveUpClick(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnMoveTop(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnPositionNext(object sender, System.EventArgs e)
		{
		}

		protected virtual bool CanSelectColumn(object sender, ColumnEventArgs e)
		{
			return true;
		}

		protected virtual void OnColumnPositionPrevious(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnNameEdited(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnColumnSelectionChanged(object sender, System.EventArgs e)
		{
		}

		protected virtual bool AllowDuplicateName(object sender, string dupeentry)
		{
			return true;
		}

		protected virtual void OnReturnNameKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		protected virtual void OnReturnNameLeave(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region Help and Cancel

		/// <summary>
		/// Raises the standard help request with a zero point; any exception from help lookup is
		/// discarded so the click cannot fail.
		/// </summary>
		private void OnHelpClick(object sender, System.EventArgs e)
		{
			try
			{
				OnHelpRequested(new HelpEventArgs(new Point(0, 0)));
			}
			catch{}
		}

		/// <summary>
		/// Same help request when the base widget's help button is used.
		/// </summary>
		protected override void OnHelpButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				OnHelpRequested(new HelpEventArgs(new Point(0, 0)));
			}
			catch{}
		}

		/// <summary>
		/// Lets the descriptor release what it holds, if one was created.
		/// </summary>
		private void ReleaseDescriptor(object sender, System.EventArgs e)
		{
			if (lDB2SchemaMemoryCopy != null)
				lDB2SchemaMemoryCopy.Cleanup();
		}

		/// <summary>
		/// The descriptor is cleaned up before the base class handles the cancel.
		/// </summary>
		protected override void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			ReleaseDescriptor(sender, e);
			base.OnCancelButtonClick(sender, e);
		}

		#endregion

		/// <summary>
		/// Collects the four code-fragment file paths. NameUtilities.IsFileNotExist gives back a
		/// referenced file that does not exist, or null; a missing file is reported and exit is
		/// refused. Otherwise the welcome-page rule decides.
		/// </summary>
		public override bool Validation()
		{
			string [] arrTested = new string [4];

			arrTested[0] = lDB2SchemaMemoryCopy.getSpWizardScriptFragHeaderFile();
			arrTested[1] = lDB2SchemaMemoryCopy.getSpWizardScriptFragVarDeclFile();
			arrTested[2] = lDB2SchemaMemoryCopy.getSpWizardScriptFragPreReturnFile();
			arrTested[3] = lDB2SchemaMemoryCopy.getSpWizardScriptFragExceptionFile();

			string sReferredToNotExist = NameUtilities.IsFileNotExist(arrTested);
			if (sReferredToNotExist != null)
			{
				NameUtilities.ShowReferredToNotFoundMesg(sReferredToNotExist);
				return false;
			}
			return PageSizesPageFourFiveRequirement();
		}

		/// <summary>
		/// Adds the OS/390 option rows to the summary, only for MVS targets. Some labels have their
		/// '&amp;' removed, because in Windows Forms text that character marks a keyboard mnemonic.
		/// </summary>
		protected virtual void HandleEmptyPageEntry()
		{
			if (!lDB2SchemaMemoryCopy.GetIsForDB2MVS())
				return;

			string label = CNLS.loadString("CTL_WLM_ENV");
			label = NameUtilities.RemoveChar(label, '&');
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetWlmEnvironment());
			label = CNLS.loadString("CTL_STAY_RESIDENT");
			label = NameUtilities.RemoveChar(label, '&');
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetStayResident().ToString());
			label = CNLS.loadString("CTL_EXTERNAL_SECURITY");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetExternalSecurity());
			label = CNLS.loadString("CTL_EXTERNAL_NAME");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetExternalName());
			label = CNLS.loadString("CTL_BUILD_UTILITY");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetBuildUtility());
			label = CNLS.loadString("CTL_PRECOMPILE_OPTIONS");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetPrecompileOptions());
			label = CNLS.loadString("CTL_COMPILE_OPTIONS");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetCompileOptions());
			label = CNLS.loadString("CTL_PRELINK_OPTIONS");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetPrelinkOptions());
			label = CNLS.loadString("CTL_LINK_OPTIONS");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetLinkOptions());
			label = CNLS.loadString("CTL_BUILD_OWNER");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetBuildOwner());
			label = CNLS.loadString("CTL_BIND_OPTIONS");
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetBindOptions());
			label = CNLS.loadString("CTL_RUNTIME_OPTIONS");
			label = NameUtilities.RemoveChar(label, '&');
			ibmvsSummaryPageWidget1.PopulateTheListView(label, lDB2SchemaMemoryCopy.GetOS390Options().GetRuntimeOptions());
		}

		#region Parameter List Handlers

		/// <summary>
		/// Creates a parameter through the descriptor. Assigning mspSPObject first matters, because
		/// the list's add event sets the position on mspSPObject.
		/// </summary>
		private void ParameterListBoxControl_OnAddClickButton(Object sender, System.EventArgs e)
		{
			mspSPObject = this.lDB2SchemaMemoryCopy.NewOutParameterObject(null, null);
			this.ParameterListBoxControl.AddToTheListBox(
				this.mspSPObject, ((IDataObjectBase)this.mspSPObject).GetName());
		}

		/// <summary>
		/// Ignores empty selections and items without an object, then shows the selected parameter.
		/// </summary>
		private void iBMVSNetListBox1_OnSelectedItemChanged(object sender, System.EventArgs e)
		{
			if (ParameterListBoxControl.SelectedListBoxItemIndex == -1) return;
			ColumnEventArgs mae = (ColumnEventArgs) e;
			if (mae.getValue() == null) return;
			mspSPObject = (IbmDataObject)mae.getValue();
			DisplayParameterHelper();
		}

		/// <summary>
		/// Stays silent during import, when mInDelete is set; otherwise it names the duplicate in a
		/// message box.
		/// </summary>
		private bool ParameterListBoxControl_OnDuplcateItemEncountered(object sender, string dupeentry)
		{
			if (mInDelete) return true;
			
			string[] paramerterArray = new string[1];
			paramerterArray[0] = dupeentry;
			System.Windows.Forms.MessageBox.Show(CNLS.loadString("WIZ_DUPLICATE_PARAM",
				paramerterArray), CNLS.loadString("WIZ_DUP_MSG_TITLE"));
			return true;
		}

		/// <summary>
		/// Parameter positions are one-based: index 0 becomes position 1.
		/// </summary>
		private void ParameterListBoxControl_OnMoveListItemBefore(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			IbmDataObject aParam = (IbmDataObject)mae.getValue();
			((IDataObjectBase)aParam).SetParameterPosition(mae.GetIndex() + 1);
		}

		/// <summary>
		/// The moved parameter also becomes the current one.
		/// </summary>
		private void ParameterListBoxControl_OnMoveListItemAfter(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			IbmDataObject aParam;
			mspSPObject = aParam = (IbmDataObject)mae.getValue();
			((IDataObjectBase)aParam).SetParameterPosition(mae.GetIndex() + 1);
		}

		private bool ParameterListBoxControl_OnRemoveListItemBefore(object sender, ColumnEventArgs e)
		{
			return true;
		}

		/// <summary>
		/// After a removal, the current parameter takes the selected row's one-based position, and
		/// the detail fields are refreshed.
		/// </summary>
		private void ParameterListBoxControl_OnRemoveListItemAfter(object sender, System.EventArgs e)
		{
			((IDataObjectBase)mspSPObject).SetParameterPosition(ParameterListBoxControl.SelectedListBoxItemIndex + 1);
			DisplayParameterHelper();
		}

		/// <summary>
		/// A new parameter goes last: with three items listed, the one just added gets position 3.
		/// It uses mspSPObject, so callers assign the object before adding it.
		/// </summary>
		private void ParameterListBoxControl_OnAddListItem(object sender, System.EventArgs e)
		{
			((IDataObjectBase)mspSPObject).SetParameterPosition(ParameterListBoxControl.NumberOfItemsInTheListBox);
		}

		private void ParameterListBoxControl_OnRemoveShuffleUp(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			if (mae.getValue() == null)
				return;
			IbmDataObject aParam = (IbmDataObject)mae.getValue();
			((IDataObjectBase)aParam).SetParameterPosition(mae.GetIndex() + 1);
		}

		/// <summary>
		/// Re-keys the parameter in the descriptor under the edited name.
		/// </summary>
		private void ParameterListBoxControl_OnReplaceItemAfter(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			if (mae.getValue() == null)
				return;
			IbmDataObject oldParam = (IbmDataObject)mae.getValue();
			string sNewValue = mae.getChangedString();
			lDB2SchemaMemoryCopy.ReplaceProcedureObjKey(oldParam, sNewValue);
		}

		/// <summary>
		/// Runs on key-up and ignores Tab. The length check uses the specific-name limit, so
		/// parameter names share that maximum.
		/// </summary>
		protected virtual void ParameterNameField_TextChanged(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode.Equals(System.Windows.Forms.Keys.Tab))
				return;
			CheckNameInList(ParamNameField, ParameterListBoxControl, CNLS.loadString("ERR_PARAM_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_PARAM_NAME_LONG"));
		}

		/// <summary>
		/// Comments above 255 characters are rejected with a message, and the field reverts to the
		/// stored comment.
		/// </summary>
		private void ParamCommentField_TextChanged(object sender, System.EventArgs e)
		{
			if (ParamCommentField.Text.Length > 255)
			{
				MessageBox.Show(CNLS.loadString("ERR_PARAM_COMMENT_TOO_LONG"), CNLS.loadString("ERR_PARAM_COMM_TITLE"));
				ParamCommentField.Text = ((IDataObjectBase)mspSPObject).GetComments();
				return;
			}
			((IDataObjectBase)mspSPObject).SetComments(ParamCommentField.Text);	
		}

		/// <summary>
		/// Wired to both text and index changes, so any mode change reaches the current parameter.
		/// </summary>
		private void ParamModeComboBox_TextChanged(object sender, System.EventArgs e)
		{
			((IDataObjectBase)mspSPObject).SetParamMode((string)ParamModeComboBox.SelectedItem);
		}

		#endregion

		/// <summary>
		/// Stores the selected error-handling option, or null when nothing is selected.
		/// </summary>
		private void SQLErrorsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lDB2SchemaMemoryCopy.setSpWizardErrorOption((String)SQLErrorsComboBox.SelectedItem);
		}

		/// <summary>
		/// The button is visible only for MVS targets, where MainOS390Form exists.
		/// </summary>
		private void AdvancedOptionButton_Click(object sender, System.EventArgs e)
		{
			this.MainOS390Form.ShowAndInitializeDialog(this);
		}

		/// <summary>
		/// When the OS/390 dialog is cancelled, the descriptor gets back the options object carried
		/// in the event arguments.
		/// </summary>
		private void OSNewDialogCancelButtonClick(System.Object sender, System.EventArgs e) 
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			lDB2SchemaMemoryCopy.SetOS390Object((Os390Options)mae.getValue());	
		}

		/// <summary>
		/// Supplies the dialog title and procedure name together with the generated script.
		/// </summary>
		protected override string GetCode(out string code1, out string code2)
		{
			code1 = this.GeneratedCodeTitle;
			code2 = lDB2SchemaMemoryCopy.GetProcedureName();
			return GetCode();
		}

		/// <summary>
		/// The alias goes second and the schema third in the constructor call, unlike this method's
		/// parameter order.
		/// </summary>
		protected virtual NameLengthLimits CreateDescriptor(string connectionXml, string schema, string collection, string alias, string user)
		{
			return new NameLengthLimits(connectionXml, alias, schema, collection, user);
		}

		/// <summary>
		/// The script always comes from the descriptor, so it reflects only what the handlers have
		/// stored there.
		/// </summary>
		public override string GetCode()
		{
			return lDB2SchemaMemoryCopy.GetScript();
		}

		/// <summary>
		/// Empties the parameter detail controls when no parameter is listed.
		/// </summary>
		private void ClearParameterFields()
		{
			ParameterType.Type = null;
			ParamNameField.Text = null;
			ParamCommentField.Text = null;
			ParamModeComboBox.Text = null;
		}

		/// <summary>
		/// Shows the current parameter, or clears and disables the group when the list is empty.
		/// Filling the fields raises their change handlers, which write the same values back.
		/// </summary>
		private void DisplayParameterHelper()
		{
			if (mInDisplayUpdate)
				return;
			mInDisplayUpdate = true;
			if (ParameterListBoxControl.NumberOfItemsInTheListBox == 0)
			{
				ClearParameterFields();
				ParameterGroupBox.Enabled = false;
			}
			else
			{
				ParameterGroupBox.Enabled = true;
				ParamModeComboBox.SelectedItem = ((IDataObjectBase)mspSPObject).GetParamMode();
				ParameterType.SetTheParamTypeAttrs(false);
				ParamNameField.Text = ((IDataObjectBase)mspSPObject).GetName();
				ParamCommentField.Text = ((IDataObjectBase)mspSPObject).GetComments();
			}
			mInDisplayUpdate = false;
		}

		#region GetSets

		/// <summary>
		/// The setter keeps the parameter type editor bound to the current parameter; writing
		/// lspSPObject directly skips that binding.
		/// </summary>
		protected IbmDataObject mspSPObject
		{
			get
			{
				return lspSPObject;
			}
			set
			{
				ParameterType.IBMDB2DataTypeObject = (DataTypeObject)value;
				lspSPObject = value;
			}
		}

		#endregion

		/// <summary>
		/// Does nothing when the list is empty. Otherwise it enforces the length limit and then
		/// writes the box text into the selected list entry.
		/// </summary>
		protected void CheckNameInList(System.Windows.Forms.TextBox _BoxToChk, IBMVSNetListBox _listBox, String _strtoalert, String _strtitle)
		{
			if (_listBox.NumberOfItemsInTheListBox == 0)
				return;
			CheckNameLength(_BoxToChk, _strtoalert, _strtitle);
			_listBox.ReplaceTheListBoxEntry(_BoxToChk.Text, null, true);
		}

		/// <summary>
		/// Trims the text and, if it is over the specific-name limit, cuts it and then shows the
		/// message. With a limit of 18, "  ABCDEFGHIJKLMNOPQRST  " trims to 20 characters and
		/// becomes ABCDEFGHIJKLMNOPQR. Null or blank text is left as it is.
		/// </summary>
		protected virtual void CheckNameLength(System.Windows.Forms.TextBox _BoxToChk, String _strtoalert, String _strtitle)
		{
			string text = _BoxToChk.Text;
			if (text == null)
				return;
			text = text.Trim();
			if (text == "")
				return;
			int maxLength = lDB2SchemaMemoryCopy.GetMaximumSpecificNameLength();
			if (text.Length <= maxLength)
				return;
			_BoxToChk.Text = text.Substring(0, maxLength);
			MessageBox.Show(_strtoalert, _strtitle);
		}

		/// <summary>
		/// Creates a statement through the descriptor, lists it and numbers it from the selected
		/// row: index 2 gives statement 3.
		/// </summary>
		private void AddNewStatement()
		{
			mSqlStatement = lDB2SchemaMemoryCopy.NewStatement(null);
			iBMVSNetListBoxControl1.AddToTheListBox(mSqlStatement, mSqlStatement.GetName());
			mSqlStatement.SetStatementNumber(iBMVSNetListBoxControl1.SelectedListBoxItemIndex + 1);
		}

		#region SummaryPageMethods needs to be overriden

		/// <summary>
		/// No output-type summary row unless overridden.
		/// </summary>
		protected virtual string UDFOutputType
		{
			get{return null;}
		}

		/// <summary>
		/// Any non-null value turns on the error-type summary row.
		/// </summary>
		protected virtual string ExtraInfoText
		{
			get { return CNLS.loadString("SUMMARY_ERROR_TYPE"); }
		}

		protected virtual string SummaryDropStatementLabel
		{
			get { return CNLS.loadString("SUMMARY_SP_GEN_DROP_STMNT"); }
		}

		protected virtual string SummaryNameLabel
		{
			get { return CNLS.loadString("SUMMARY_PROC_NAME"); } 
		}

		protected virtual string SummarySpecificNameLabel
		{
			get
			{
				if (lDB2SchemaMemoryCopy.GetIsForDB2MVS())
					return CNLS.loadString("SUMMARY_COLLID_NAME"); 
				return CNLS.loadString("SUMMARY_SPECIFIC_NAME");
			} 
		}

		#endregion

		/// <summary>
		/// Null or empty values are shown as the localized no-keyword text, so every fragment row
		/// has a value.
		/// </summary>
		private void PopulateOptionsInListView(string name, string value)
		{
			if (value == null)
				value = CNLS.loadString("NO_KEYWORD");
			else if (value.Equals(""))
				value = CNLS.loadString("NO_KEYWORD");
			this.ibmvsSummaryPageWidget1.PopulateTheListView(name, value);
		}

		protected virtual void HandleNoOpEventTwo(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The event value is the message text and the changed string is the title.
		/// </summary>
		protected virtual void ShowEventMessage(object sender, System.EventArgs e)
		{
			ColumnEventArgs mae = (ColumnEventArgs) e;
			string message = (string)mae.getValue();
			string title = mae.getChangedString();
			MessageBox.Show(message, title);
		}

		/// <summary>
		/// Returns the first non-empty path that File.Exists rejects, skipping null and empty
		/// entries, or null when all are present.
		/// </summary>
		private string FindMissingFile(string[] files)
		{
			for (int i = 0; i < files.Length; i++)
			{
				string file = files[i];
				if (file == null || file.Length == 0)
					continue;
				if (!File.Exists(file))
					return file;
			}
			return null;
		}

		/// <summary>
		/// Opens the table-mapping import dialog for the current connection and schema. Nothing
		/// happens on Cancel; otherwise the chosen columns become parameters.
		/// </summary>
		private void ImportButton_Click(object sender, System.EventArgs e)
		{
			IBMVSTblMappingImport tablemapformobj = new IBMVSTblMappingImport();
			tablemapformobj.SetSQLAnalyzer(this.SQLAnalyzer);
			tablemapformobj.Init(base.DataConnectionXML, CNLS.loadString("IMPORT"), lDB2SchemaMemoryCopy.getSchemaName());
			tablemapformobj.ShowDialog();
			if (tablemapformobj.DialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				tablemapformobj.Dispose();
				return;
			}		
			System.Collections.ArrayList lArrayListofTables = tablemapformobj.ListOfImportedTables;
			ProcessofImportingParam(lArrayListofTables);
			tablemapformobj.Dispose();
		}

		/// <summary>
		/// Turns each imported column into a new parameter, with duplicate messages suppressed
		/// while they are added. Afterwards the row selected before the import is reselected by its
		/// text, or the first row when none was selected.
		/// </summary>
		private void ProcessofImportingParam(System.Collections.ArrayList lArrayListofTables)
		{
			ParameterListBoxControl.IgnoreSelectedIndexChanged = false;
			mInDelete = true;
			string presentstring = (string)ParameterListBoxControl.m_IBMVSListBox.SelectedItem;		
			foreach (DataMapColumnObject columnmapobj in lArrayListofTables)
			{
				DataMapTableObject tablemapobj = columnmapobj.ParentTable;
			
				// Assigned through the backing field, so mspSPObject returns this object when the
				// list's add event sets its position.
				lspSPObject = new IbmDataObject();
				ColumnParamMapper.CopyOut(columnmapobj, (IColumnObject)lspSPObject);
				ParameterListBoxControl.AddToTheListBox(lspSPObject, ((IDataObjectBase)lspSPObject).GetName());
			}
			mInDelete = false;
			ParameterListBoxControl.IgnoreSelectedIndexChanged = false;

			if (presentstring != null)
			{
				ParameterListBoxControl.m_IBMVSListBox.SelectedItem = presentstring;
			}
			else if (ParameterListBoxControl.NumberOfItemsInTheListBox > 0)
			{
				ParameterListBoxControl.m_IBMVSListBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Opens the code-fragment dialog with an array of six items in a fixed order: the four
		/// fragment paths, then the help document and keyword.
		/// </summary>
		private void SQLCodeFragOptionButton_Click(object sender, System.EventArgs e)
		{
			IBMInnerScriptCodeFragForm codeFragForm = new IBMInnerScriptCodeFragForm();
			string docName;
			string helpKeyword;
			GetHelpTopic(out docName, out helpKeyword);
			object [] scriptMemoryArray = {lDB2SchemaMemoryCopy.getSpWizardScriptFragHeaderFile(),
											  lDB2SchemaMemoryCopy.getSpWizardScriptFragVarDeclFile(),
											  lDB2SchemaMemoryCopy.getSpWizardScriptFragExceptionFile(),
											  lDB2SchemaMemoryCopy.getSpWizardScriptFragPreReturnFile(),
											  docName, helpKeyword};

			codeFragForm.Initialize(this, scriptMemoryArray);

			codeFragForm.Text = this.Page4CaptionText;
			codeFragForm.DescriptionLabel.Text = this.Page4DescriptionText;

			//The dialog will be centered in parent Widget's form
			System.Windows.Forms.DialogResult result = codeFragForm.ShowDialog(this);		
			codeFragForm.Dispose();
			
			//Flush the spwizard XML node if the changes are saved
			if (result.Equals(System.Windows.Forms.DialogResult.OK))
			{	
				// On OK the four paths are read back from the widget's absolute node, and ToXML
				// then saves them with the rest of the descriptor.
				XmlNode xmlNode = this.GetXMLNodeAbsolute();
				lDB2SchemaMemoryCopy.setSpWizardScriptFragHeaderFile(NameUtilities.GetFirstNodeValue(xmlNode, "HEADER_FRAG_FILE"));
				lDB2SchemaMemoryCopy.setSpWizardScriptFragVarDeclFile(NameUtilities.GetFirstNodeValue(xmlNode, "VAR_DEL_FRAG_FILE"));
				lDB2SchemaMemoryCopy.setSpWizardScriptFragExceptionFile(NameUtilities.GetFirstNodeValue(xmlNode, "EXCEPTION_FRAG_FILE"));
				lDB2SchemaMemoryCopy.setSpWizardScriptFragPreReturnFile(NameUtilities.GetFirstNodeValue(xmlNode, "PRE_RETURN_FRAG_FILE"));
				this.ToXML();
			}
		}

		/// <summary>
		/// Empty hook for the hidden return-column import button.
		/// </summary>
		protected virtual void OnImportClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Empty hook for loading imported return columns.
		/// </summary>
		protected virtual void LoadImportedColumns(System.Collections.ArrayList columns)
		{
		}
	}
}
