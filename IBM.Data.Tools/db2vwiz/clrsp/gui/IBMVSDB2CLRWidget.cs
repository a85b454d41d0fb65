namespace IBM.Data.Tools.db2vwiz.clrsp.gui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ActiproSoftware.Wizard;
	using ActiproSoftware.Drawing;
	using System.Xml;

	using IBM.Data.Tools.db2vcmui.gui;

	using IBM.Data.Tools.GUI.Designers;
	using IBM.Data.Tools.db2vcmui.nongui;
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.db2vwiz.clrsp.nongui;
	using IBM.Data.Tools.db2vcnui;
	using System.Resources;


	/// <summary>
	/// Wizard widget that creates DB2 CLR procedures from the methods of a Visual Studio project.
	/// </summary> 
	public class IBMVSDB2CLRWidget : IBMVSWizBaseUIManager
	{
		// Start Data Members
		private ActiproSoftware.Wizard.Wizard wizard1;
		private System.Windows.Forms.Label WelcomeMainLabel;
		private System.Windows.Forms.Label WelcomeMinorLabel;
		private System.Windows.Forms.Label WelcomeClickToContinueLabel;
		internal WizardWelcomePage WelcomePage;
		private WizardPage ProjectSelectionPage;
		private System.Windows.Forms.TextBox ProjectFileNameTextField;
		private System.Windows.Forms.Label ProjectFileNameLabel;
		private System.Windows.Forms.TextBox ProjectSolutionNameTextField;
		private System.Windows.Forms.Label ProjectSolutionNameLabel;
		private System.Windows.Forms.Button ProjectSolutionNameButton;
		private System.Windows.Forms.Label ProjectCheckedListBoxLabel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox ProjectSelectionComboBox;
		private System.Windows.Forms.Label ProjectLanguageLabel;
		private System.Windows.Forms.TextBox ProjectLanguageTextField;
		private System.Windows.Forms.Label NoCLRProjectFoundLabel;
		private WizardPage DB2ProjectSelectionPage;
		private WizardPage MethodPage;
		private System.Windows.Forms.ListView MethodckListBox;
		private System.Windows.Forms.Label AvailClrMethodsLabel;
		private System.Windows.Forms.GroupBox MethodDetailGrpBox;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl MethodSignatureField;
		private System.Windows.Forms.Label CLassNameLabel;
		private System.Windows.Forms.TextBox ClassNameTextField;
		private System.Windows.Forms.TextBox MethodModTextField;
		private System.Windows.Forms.TextBox MethodLangTextField;
		private System.Windows.Forms.Label LangLabel;
		private System.Windows.Forms.Label ModNameLabel;
		private WizardPage SPIdPage;
		private CLRDBTypeWidget clrdbTypeWidget1;
		private System.Windows.Forms.TreeView SPIDTree;
		private System.Windows.Forms.Label MethodPageSelCLRLabel;
		private CLRSPIdentificationControl clrspIdentificationControl1;
		private System.Windows.Forms.Panel ImagePanel;
		private System.Windows.Forms.PictureBox ImagePanelPicture;
		private System.Windows.Forms.Label ImagePanelLabel;
		private IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget wizScriptOptionsPage1;
		private WizardPage ScriptOptionsPage;
		private WizardPage SumPage;
		private IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget ibmvsSummaryPageWidget1;
		private System.Windows.Forms.ListView CLRSumListView;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Label SelectedCLRMethodSumLabel;
		private System.Windows.Forms.ImageList imageList1;
		private IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget1;
		private System.ComponentModel.IContainer components;
		//End Data Members

		/// <summary>
		/// Allocates an IBM DB2 Common CLR manager which manages important data structures and resource.
		/// </summary>
		private CLRSPManager m_clrManager;

		/// <summary>
		/// This is a flag which determines whether an event should be processed or not
		/// This flag is used mainly in ProjectSelectionComboBox_SelectedIndexChanged event handler.
		/// </summary>
		private bool m_ignoreSelectedIndexChange;

		/// <summary>
		/// m_projectSelectionPageDirty is set to true iff the user made an
		/// interactive selection of a project from the project combo box.
		/// </summary>
		private bool m_projectSelectionPageDirty;

		/// <summary>
		/// Since this widget only initizlie its self once, there is risk 
		/// that when the user select a project and then come back and select
		/// the different project, we will refresh our methods accordingly.
		/// So, m_methodSelectionDirty member variable will be set true, if 
		/// the user select a project and comes back and then selelect a differen
		/// project so that this widget can re-initialize the method check box.
		/// 
		/// </summary>
		private bool m_methodSelectionDirty;

		/// <summary>
		/// We have two different modes to serve.
		/// 1) Create the routine; For this mode this widget needs to help 
		///    the user to select a method, map them against DB2 types etc.
		///    To support this mode we use all the pages.
		/// 2) Modify the route signature but you dont have to have a method 
		///    selected. For this mode all that we want to do is to bring up
		///    the SPID page and let the user to modify the DB2 signature.
		///    ProcPageOnly member variable will be set to true if the hosting
		///    wizard comes in the second mode so that this widget only display
		///    the single page to serve the user's purpose.
		/// </summary> 
		public bool ProcPageOnly;

		/// <summary>
		/// Because of time constrain, we are gonna skip the CLR Project Page.
		/// This means that the user cant chose the project anymore; 
		/// The user must orginaize his/her files into distinguish projects in VS.
		/// 
		/// SkipCLRProj MM variable can be toggled to add/remove the CLR project page.
		/// 
		/// NOTE ::: CLR project selection page will be needed if we develop more complex wizard
		///			 that allow a user to develope the whole routine from the top.
		/// </summary> 
		public bool SkipCLRProj;

		/// <summary>
		/// This member variable keeps track of the latest selection that the user have
		/// made on the project combox box.
		/// </summary> 
		private int m_currentSelectedIndex;

		/// <summary>
		/// This list holds the project hander objects. This list is sorted manner by
		///	the running number assigned to each project handle.
		/// <seealso cref='IBM.Data.Tools.db2vwiz.clrsp.nongui.CLRProjectHandler'/>
		/// </summary>
		private SortedList m_listOfProjects;

		/// <summary>
		/// This list holds the method hander objects. This list is sorted manner by
		///	the running number assigned to each method handle.
		/// <seealso cref='IBM.Data.Tools.db2vwiz.clrsp.nongui.CLRMethodHandler'/>
		/// </summary>
		private SortedList m_listOfMethods;

		/// <summary>
		/// Fonts created for the procedure tree and its nodes, released when the tree is rebuilt.
		/// </summary>
		private ArrayList m_treeFonts = new ArrayList();

		/// <summary>
		/// This member is used to specify the extention to use to create/save the script.
		/// If this extention is not suppilied, then CLR default script file will be used or 
		/// the user must specify the file extension to use.
		/// </summary>
		public string ScriptFileExtension;

		/// <summary>
		/// This member is used to specify the visual studio solution to select.
		/// If it does not specified then whatever is currently selected will be used
		/// when the wizard is entered.
		/// </summary>
		public string VSSolutionName;

		/// <summary>
		/// This member is used to specify the visaul studio project to select.
		/// If it is not specified then whatever is currently selected will be used
		/// when the wizard is entered.
		/// </summary>
		public string VSProjectName;

		/// <summary>
		/// This member is used to specify the db2 project to select.
		/// When this member variable is selected, we will tell our controls to set their
		/// selection to this db2 project name.
		/// </summary>
		public string DB2ProjName;

        private Label ModSignLabel;

		// Start Constructors
		public IBMVSDB2CLRWidget()
		{
			InitializeComponent();
		}
		//End Constructors

		//Start Managment Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region
		// Component Designer generated code
		/// <summary>
		///Required method for Designer support - do not modify 
		///the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			ActiproSoftware.Wizard.WindowsClassicWizardRenderer windowsClassicWizardRenderer1 = new ActiproSoftware.Wizard.WindowsClassicWizardRenderer();
			ActiproSoftware.Drawing.ImageBackgroundFill imageBackgroundFill1 = new ActiproSoftware.Drawing.ImageBackgroundFill();
			ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSDB2CLRWidget));
			this.wizard1 = new ActiproSoftware.Wizard.Wizard();
			this.WelcomePage = new ActiproSoftware.Wizard.WizardWelcomePage();
			this.WelcomeClickToContinueLabel = new System.Windows.Forms.Label();
			this.WelcomeMinorLabel = new System.Windows.Forms.Label();
			this.WelcomeMainLabel = new System.Windows.Forms.Label();
			this.ProjectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
			this.ProjectFileNameTextField = new System.Windows.Forms.TextBox();
			this.ProjectFileNameLabel = new System.Windows.Forms.Label();
			this.ProjectSolutionNameTextField = new System.Windows.Forms.TextBox();
			this.ProjectSolutionNameLabel = new System.Windows.Forms.Label();
			this.ProjectSolutionNameButton = new System.Windows.Forms.Button();
			this.ProjectCheckedListBoxLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ProjectSelectionComboBox = new System.Windows.Forms.ComboBox();
			this.ProjectLanguageLabel = new System.Windows.Forms.Label();
			this.ProjectLanguageTextField = new System.Windows.Forms.TextBox();
			this.NoCLRProjectFoundLabel = new System.Windows.Forms.Label();
			this.DB2ProjectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
			this.MethodPage = new ActiproSoftware.Wizard.WizardPage();
			this.MethodckListBox = new System.Windows.Forms.ListView();
			this.AvailClrMethodsLabel = new System.Windows.Forms.Label();
			this.MethodDetailGrpBox = new System.Windows.Forms.GroupBox();
			this.ModSignLabel = new System.Windows.Forms.Label();
			this.MethodSignatureField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.CLassNameLabel = new System.Windows.Forms.Label();
			this.ClassNameTextField = new System.Windows.Forms.TextBox();
			this.MethodModTextField = new System.Windows.Forms.TextBox();
			this.MethodLangTextField = new System.Windows.Forms.TextBox();
			this.LangLabel = new System.Windows.Forms.Label();
			this.ModNameLabel = new System.Windows.Forms.Label();
			this.SPIdPage = new ActiproSoftware.Wizard.WizardPage();
			this.ImagePanel = new System.Windows.Forms.Panel();
			this.ImagePanelPicture = new System.Windows.Forms.PictureBox();
			this.ImagePanelLabel = new System.Windows.Forms.Label();
			this.clrspIdentificationControl1 = new IBM.Data.Tools.db2vwiz.clrsp.gui.CLRSPIdentificationControl();
			this.clrdbTypeWidget1 = new IBM.Data.Tools.db2vwiz.clrsp.gui.CLRDBTypeWidget();
			this.SPIDTree = new System.Windows.Forms.TreeView();
			this.MethodPageSelCLRLabel = new System.Windows.Forms.Label();
			this.ScriptOptionsPage = new ActiproSoftware.Wizard.WizardPage();
			this.wizScriptOptionsPage1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget();
			this.SumPage = new ActiproSoftware.Wizard.WizardPage();
			this.ibmvsSummaryPageWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget();
			this.CLRSumListView = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.SelectedCLRMethodSumLabel = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.ibmvsdB2SelectProjWidget1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSDB2SelectProjWidget();
			this.wizard1.SuspendLayout();
			this.WelcomePage.SuspendLayout();
			this.ProjectSelectionPage.SuspendLayout();
			this.DB2ProjectSelectionPage.SuspendLayout();
			this.MethodPage.SuspendLayout();
			this.MethodDetailGrpBox.SuspendLayout();
			this.SPIdPage.SuspendLayout();
			this.ImagePanel.SuspendLayout();
			this.ScriptOptionsPage.SuspendLayout();
			this.SumPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard1
			// 
			this.wizard1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.wizard1.BackButtonBackColor = System.Drawing.SystemColors.Control;
			this.wizard1.BackButtonWidth = 96;
			this.wizard1.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.wizard1.CancelButtonBackColor = System.Drawing.SystemColors.Control;
			this.wizard1.CancelButtonWidth = 96;
			this.wizard1.FinishButtonBackColor = System.Drawing.SystemColors.Control;
			this.wizard1.FinishButtonDistinct = true;
			this.wizard1.FinishButtonWidth = 96;
			this.wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.None;
			this.wizard1.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.None;
			windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage = ((System.Drawing.Image)(resources.GetObject("windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage")));
			this.wizard1.HelpButtonBackColor = System.Drawing.SystemColors.Control;
			this.wizard1.HelpButtonWidth = 96;
			this.wizard1.Location = new System.Drawing.Point(0, 0);
			this.wizard1.Name = "wizard1";
			this.wizard1.NextButtonBackColor = System.Drawing.SystemColors.Control;
			this.wizard1.NextButtonWidth = 96;
			windowsClassicWizardRenderer1.WizardPageCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.wizard1.Renderer = windowsClassicWizardRenderer1;
			this.wizard1.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
																					this.WelcomePage,
																					this.ProjectSelectionPage,
																					this.DB2ProjectSelectionPage,
																					this.MethodPage,
																					this.SPIdPage,
																					this.ScriptOptionsPage,
																					this.SumPage});
			this.wizard1.Size = new System.Drawing.Size(746, 464);
			this.wizard1.TabIndex = 0;
			this.wizard1.SelectionChanged += new System.EventHandler(this.wizard1_AfterPageSelect);
			this.wizard1.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.wizard1_BackButtonClick);
			this.wizard1.HelpButtonClick += new System.EventHandler(this.wizard1_HelpButtonClick);
			// 
			// WelcomePage
			// 
			this.WelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.WelcomePage.BackColor = System.Drawing.SystemColors.Window;
			this.WelcomePage.Controls.Add(this.WelcomeClickToContinueLabel);
			this.WelcomePage.Controls.Add(this.WelcomeMinorLabel);
			this.WelcomePage.Controls.Add(this.WelcomeMainLabel);
			this.WelcomePage.IsInteriorPage = false;
			this.WelcomePage.Location = new System.Drawing.Point(0, 0);
			this.WelcomePage.Name = "WelcomePage";
			this.WelcomePage.PageCaption = "";
			this.WelcomePage.PageDescription = "";
			this.WelcomePage.PageTitleBarText = "New Wizard Page";
			this.WelcomePage.Size = new System.Drawing.Size(746, 426);
			this.WelcomePage.TabIndex = 30;
			imageBackgroundFill1.Image = ((System.Drawing.Image)(resources.GetObject("imageBackgroundFill1.Image")));
			this.WelcomePage.WatermarkBackgroundFill = imageBackgroundFill1;
			this.WelcomePage.Enter += new System.EventHandler(this.WelcomePage_Enter);
			// 
			// WelcomeClickToContinueLabel
			// 
			this.WelcomeClickToContinueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.WelcomeClickToContinueLabel.AutoSize = true;
			this.WelcomeClickToContinueLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WelcomeClickToContinueLabel.Location = new System.Drawing.Point(178, 398);
			this.WelcomeClickToContinueLabel.Name = "WelcomeClickToContinueLabel";
			this.WelcomeClickToContinueLabel.Size = new System.Drawing.Size(0, 16);
			this.WelcomeClickToContinueLabel.TabIndex = 3;
			this.WelcomeClickToContinueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WelcomeMinorLabel
			// 
			this.WelcomeMinorLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WelcomeMinorLabel.Location = new System.Drawing.Point(178, 69);
			this.WelcomeMinorLabel.Name = "WelcomeMinorLabel";
			this.WelcomeMinorLabel.Size = new System.Drawing.Size(432, 244);
			this.WelcomeMinorLabel.TabIndex = 2;
			// 
			// WelcomeMainLabel
			// 
			this.WelcomeMainLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
			this.WelcomeMainLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WelcomeMainLabel.Location = new System.Drawing.Point(176, 13);
			this.WelcomeMainLabel.Name = "WelcomeMainLabel";
			this.WelcomeMainLabel.Size = new System.Drawing.Size(432, 55);
			this.WelcomeMainLabel.TabIndex = 1;
			// 
			// ProjectSelectionPage
			// 
			this.ProjectSelectionPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProjectSelectionPage.Controls.Add(this.ProjectFileNameTextField);
			this.ProjectSelectionPage.Controls.Add(this.ProjectFileNameLabel);
			this.ProjectSelectionPage.Controls.Add(this.ProjectSolutionNameTextField);
			this.ProjectSelectionPage.Controls.Add(this.ProjectSolutionNameLabel);
			this.ProjectSelectionPage.Controls.Add(this.ProjectSolutionNameButton);
			this.ProjectSelectionPage.Controls.Add(this.ProjectCheckedListBoxLabel);
			this.ProjectSelectionPage.Controls.Add(this.groupBox1);
			this.ProjectSelectionPage.Controls.Add(this.ProjectSelectionComboBox);
			this.ProjectSelectionPage.Controls.Add(this.ProjectLanguageLabel);
			this.ProjectSelectionPage.Controls.Add(this.ProjectLanguageTextField);
			this.ProjectSelectionPage.Controls.Add(this.NoCLRProjectFoundLabel);
			this.ProjectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.True;
			this.ProjectSelectionPage.Location = new System.Drawing.Point(17, 82);
			this.ProjectSelectionPage.Name = "ProjectSelectionPage";
			this.ProjectSelectionPage.Size = new System.Drawing.Size(712, 323);
			this.ProjectSelectionPage.TabIndex = 0;
			this.ProjectSelectionPage.Visible = false;
			this.ProjectSelectionPage.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ProjectSelectionPage_BackButtonClick_1);
			this.ProjectSelectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ProjectSelectionPage_NextButtonClick);
			// 
			// ProjectFileNameTextField
			// 
			this.ProjectFileNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProjectFileNameTextField.Location = new System.Drawing.Point(0, 144);
			this.ProjectFileNameTextField.Name = "ProjectFileNameTextField";
			this.ProjectFileNameTextField.ReadOnly = true;
			this.ProjectFileNameTextField.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.ProjectFileNameTextField.Size = new System.Drawing.Size(712, 20);
			this.ProjectFileNameTextField.TabIndex = 6;
			this.ProjectFileNameTextField.Text = "";
			// 
			// ProjectFileNameLabel
			// 
			this.ProjectFileNameLabel.AutoSize = true;
			this.ProjectFileNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProjectFileNameLabel.Location = new System.Drawing.Point(0, 120);
			this.ProjectFileNameLabel.Name = "ProjectFileNameLabel";
			this.ProjectFileNameLabel.Size = new System.Drawing.Size(88, 16);
			this.ProjectFileNameLabel.TabIndex = 5;
			this.ProjectFileNameLabel.Text = "Project file name";
			this.ProjectFileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProjectSolutionNameTextField
			// 
			this.ProjectSolutionNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProjectSolutionNameTextField.Font = new System.Drawing.Font("Arial", 8.25F);
			this.ProjectSolutionNameTextField.Location = new System.Drawing.Point(0, 16);
			this.ProjectSolutionNameTextField.Name = "ProjectSolutionNameTextField";
			this.ProjectSolutionNameTextField.ReadOnly = true;
			this.ProjectSolutionNameTextField.Size = new System.Drawing.Size(712, 20);
			this.ProjectSolutionNameTextField.TabIndex = 1;
			this.ProjectSolutionNameTextField.Text = "";
			// 
			// ProjectSolutionNameLabel
			// 
			this.ProjectSolutionNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProjectSolutionNameLabel.Location = new System.Drawing.Point(0, 0);
			this.ProjectSolutionNameLabel.Name = "ProjectSolutionNameLabel";
			this.ProjectSolutionNameLabel.Size = new System.Drawing.Size(632, 16);
			this.ProjectSolutionNameLabel.TabIndex = 0;
			this.ProjectSolutionNameLabel.Text = "Visual Studio .NET Solution";
			this.ProjectSolutionNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProjectSolutionNameButton
			// 
			this.ProjectSolutionNameButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.ProjectSolutionNameButton.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.ProjectSolutionNameButton.Location = new System.Drawing.Point(280, 208);
			this.ProjectSolutionNameButton.Name = "ProjectSolutionNameButton";
			this.ProjectSolutionNameButton.Size = new System.Drawing.Size(32, 24);
			this.ProjectSolutionNameButton.TabIndex = 21;
			this.ProjectSolutionNameButton.Text = "...";
			this.ProjectSolutionNameButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.ProjectSolutionNameButton.Visible = false;
			// 
			// ProjectCheckedListBoxLabel
			// 
			this.ProjectCheckedListBoxLabel.AutoSize = true;
			this.ProjectCheckedListBoxLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProjectCheckedListBoxLabel.Location = new System.Drawing.Point(0, 64);
			this.ProjectCheckedListBoxLabel.Name = "ProjectCheckedListBoxLabel";
			this.ProjectCheckedListBoxLabel.Size = new System.Drawing.Size(101, 16);
			this.ProjectCheckedListBoxLabel.TabIndex = 3;
			this.ProjectCheckedListBoxLabel.Text = "Available project(s)";
			this.ProjectCheckedListBoxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(8, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(704, 8);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// ProjectSelectionComboBox
			// 
			this.ProjectSelectionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProjectSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ProjectSelectionComboBox.ItemHeight = 13;
			this.ProjectSelectionComboBox.Location = new System.Drawing.Point(0, 88);
			this.ProjectSelectionComboBox.Name = "ProjectSelectionComboBox";
			this.ProjectSelectionComboBox.Size = new System.Drawing.Size(712, 20);
			this.ProjectSelectionComboBox.TabIndex = 4;
			this.ProjectSelectionComboBox.SelectedIndexChanged += new System.EventHandler(this.ProjectSelectionComboBox_SelectedIndexChanged);
			// 
			// ProjectLanguageLabel
			// 
			this.ProjectLanguageLabel.AutoSize = true;
			this.ProjectLanguageLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ProjectLanguageLabel.Location = new System.Drawing.Point(0, 176);
			this.ProjectLanguageLabel.Name = "ProjectLanguageLabel";
			this.ProjectLanguageLabel.Size = new System.Drawing.Size(55, 16);
			this.ProjectLanguageLabel.TabIndex = 7;
			this.ProjectLanguageLabel.Text = "Language";
			this.ProjectLanguageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProjectLanguageTextField
			// 
			this.ProjectLanguageTextField.Location = new System.Drawing.Point(0, 200);
			this.ProjectLanguageTextField.Name = "ProjectLanguageTextField";
			this.ProjectLanguageTextField.ReadOnly = true;
			this.ProjectLanguageTextField.Size = new System.Drawing.Size(144, 20);
			this.ProjectLanguageTextField.TabIndex = 8;
			this.ProjectLanguageTextField.Text = "";
			// 
			// NoCLRProjectFoundLabel
			// 
			this.NoCLRProjectFoundLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
			this.NoCLRProjectFoundLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NoCLRProjectFoundLabel.Location = new System.Drawing.Point(16, 264);
			this.NoCLRProjectFoundLabel.Name = "NoCLRProjectFoundLabel";
			this.NoCLRProjectFoundLabel.Size = new System.Drawing.Size(672, 48);
			this.NoCLRProjectFoundLabel.TabIndex = 29;
			this.NoCLRProjectFoundLabel.Text = "label2";
			this.NoCLRProjectFoundLabel.Visible = false;
			// 
			// DB2ProjectSelectionPage
			// 
			this.DB2ProjectSelectionPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DB2ProjectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget1);
			this.DB2ProjectSelectionPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Inherit;
			this.DB2ProjectSelectionPage.Location = new System.Drawing.Point(17, 82);
			this.DB2ProjectSelectionPage.Name = "DB2ProjectSelectionPage";
			this.DB2ProjectSelectionPage.Size = new System.Drawing.Size(712, 323);
			this.DB2ProjectSelectionPage.TabIndex = 0;
			this.DB2ProjectSelectionPage.Visible = false;
			this.DB2ProjectSelectionPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.DB2ProjectSelectionPage_NextButtonClick);
			// 
			// MethodPage
			// 
			this.MethodPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MethodPage.Controls.Add(this.MethodckListBox);
			this.MethodPage.Controls.Add(this.AvailClrMethodsLabel);
			this.MethodPage.Controls.Add(this.MethodDetailGrpBox);
			this.MethodPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Inherit;
			this.MethodPage.Location = new System.Drawing.Point(17, 82);
			this.MethodPage.Name = "MethodPage";
			this.MethodPage.Size = new System.Drawing.Size(712, 323);
			this.MethodPage.TabIndex = 0;
			this.MethodPage.Visible = false;
			this.MethodPage.Enter += new System.EventHandler(this.MethodPage_Enter);
			this.MethodPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.MethodPage_NextButtonClick);
			// 
			// MethodckListBox
			// 
			this.MethodckListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MethodckListBox.CheckBoxes = true;
			this.MethodckListBox.HideSelection = false;
			this.MethodckListBox.Location = new System.Drawing.Point(0, 24);
			this.MethodckListBox.MultiSelect = false;
			this.MethodckListBox.Name = "MethodckListBox";
			this.MethodckListBox.Size = new System.Drawing.Size(216, 296);
			this.MethodckListBox.TabIndex = 1;
			this.MethodckListBox.View = System.Windows.Forms.View.List;
			this.MethodckListBox.SelectedIndexChanged += new System.EventHandler(this.MethodckListBox_SelectedIndexChanged);
			this.MethodckListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.MethodSelectionCheckBoxListBox_ItemCheck);
			// 
			// AvailClrMethodsLabel
			// 
			this.AvailClrMethodsLabel.AutoSize = true;
			this.AvailClrMethodsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.AvailClrMethodsLabel.Location = new System.Drawing.Point(0, 1);
			this.AvailClrMethodsLabel.Name = "AvailClrMethodsLabel";
			this.AvailClrMethodsLabel.Size = new System.Drawing.Size(122, 16);
			this.AvailClrMethodsLabel.TabIndex = 0;
			this.AvailClrMethodsLabel.Text = "Available CLR methods";
			this.AvailClrMethodsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MethodDetailGrpBox
			// 
			this.MethodDetailGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MethodDetailGrpBox.Controls.Add(this.ModSignLabel);
			this.MethodDetailGrpBox.Controls.Add(this.MethodSignatureField);
			this.MethodDetailGrpBox.Controls.Add(this.CLassNameLabel);
			this.MethodDetailGrpBox.Controls.Add(this.ClassNameTextField);
			this.MethodDetailGrpBox.Controls.Add(this.MethodModTextField);
			this.MethodDetailGrpBox.Controls.Add(this.MethodLangTextField);
			this.MethodDetailGrpBox.Controls.Add(this.LangLabel);
			this.MethodDetailGrpBox.Controls.Add(this.ModNameLabel);
			this.MethodDetailGrpBox.Location = new System.Drawing.Point(232, 1);
			this.MethodDetailGrpBox.Name = "MethodDetailGrpBox";
			this.MethodDetailGrpBox.Size = new System.Drawing.Size(480, 320);
			this.MethodDetailGrpBox.TabIndex = 2;
			this.MethodDetailGrpBox.TabStop = false;
			this.MethodDetailGrpBox.Text = "groupBox2";
			// 
			// ModSignLabel
			// 
			this.ModSignLabel.AutoSize = true;
			this.ModSignLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ModSignLabel.Location = new System.Drawing.Point(8, 24);
			this.ModSignLabel.Name = "ModSignLabel";
			this.ModSignLabel.Size = new System.Drawing.Size(129, 16);
			this.ModSignLabel.TabIndex = 3;
			this.ModSignLabel.Text = "Methoddddddd signature";
			this.ModSignLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MethodSignatureField
			// 
			this.MethodSignatureField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MethodSignatureField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.MethodSignatureField.GrayedOutCode = null;
			this.MethodSignatureField.Location = new System.Drawing.Point(8, 48);
			this.MethodSignatureField.MakeItColorfulFromTheCurrentPosition = true;
			this.MethodSignatureField.MakeITColorfull = true;
			this.MethodSignatureField.Name = "MethodSignatureField";
			this.MethodSignatureField.ReadOnly = true;
			this.MethodSignatureField.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedHorizontal;
			this.MethodSignatureField.Size = new System.Drawing.Size(464, 40);
			this.MethodSignatureField.TabIndex = 4;
			this.MethodSignatureField.Text = "";
			this.MethodSignatureField.UserDefinedKeyWords = null;
			this.MethodSignatureField.WordWrap = false;
			// 
			// CLassNameLabel
			// 
			this.CLassNameLabel.AutoSize = true;
			this.CLassNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.CLassNameLabel.Location = new System.Drawing.Point(8, 96);
			this.CLassNameLabel.Name = "CLassNameLabel";
			this.CLassNameLabel.Size = new System.Drawing.Size(64, 16);
			this.CLassNameLabel.TabIndex = 5;
			this.CLassNameLabel.Text = "Class name";
			this.CLassNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ClassNameTextField
			// 
			this.ClassNameTextField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ClassNameTextField.Location = new System.Drawing.Point(8, 120);
			this.ClassNameTextField.Name = "ClassNameTextField";
			this.ClassNameTextField.ReadOnly = true;
			this.ClassNameTextField.Size = new System.Drawing.Size(464, 20);
			this.ClassNameTextField.TabIndex = 6;
			this.ClassNameTextField.Text = "";
			// 
			// MethodModTextField
			// 
			this.MethodModTextField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MethodModTextField.Location = new System.Drawing.Point(8, 176);
			this.MethodModTextField.Name = "MethodModTextField";
			this.MethodModTextField.ReadOnly = true;
			this.MethodModTextField.Size = new System.Drawing.Size(464, 20);
			this.MethodModTextField.TabIndex = 8;
			this.MethodModTextField.Text = "";
			// 
			// MethodLangTextField
			// 
			this.MethodLangTextField.Location = new System.Drawing.Point(8, 232);
			this.MethodLangTextField.Name = "MethodLangTextField";
			this.MethodLangTextField.ReadOnly = true;
			this.MethodLangTextField.Size = new System.Drawing.Size(96, 20);
			this.MethodLangTextField.TabIndex = 10;
			this.MethodLangTextField.Text = "";
			// 
			// LangLabel
			// 
			this.LangLabel.AutoSize = true;
			this.LangLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LangLabel.Location = new System.Drawing.Point(8, 208);
			this.LangLabel.Name = "LangLabel";
			this.LangLabel.Size = new System.Drawing.Size(55, 16);
			this.LangLabel.TabIndex = 9;
			this.LangLabel.Text = "Language";
			this.LangLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ModNameLabel
			// 
			this.ModNameLabel.AutoSize = true;
			this.ModNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ModNameLabel.Location = new System.Drawing.Point(8, 152);
			this.ModNameLabel.Name = "ModNameLabel";
			this.ModNameLabel.Size = new System.Drawing.Size(85, 16);
			this.ModNameLabel.TabIndex = 7;
			this.ModNameLabel.Text = "Moduleeeeeeee";
			this.ModNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SPIdPage
			// 
			this.SPIdPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SPIdPage.Controls.Add(this.ImagePanel);
			this.SPIdPage.Controls.Add(this.clrspIdentificationControl1);
			this.SPIdPage.Controls.Add(this.clrdbTypeWidget1);
			this.SPIdPage.Controls.Add(this.SPIDTree);
			this.SPIdPage.Controls.Add(this.MethodPageSelCLRLabel);
			this.SPIdPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Inherit;
			this.SPIdPage.Location = new System.Drawing.Point(17, 82);
			this.SPIdPage.Name = "SPIdPage";
			this.SPIdPage.Size = new System.Drawing.Size(712, 323);
			this.SPIdPage.TabIndex = 0;
			this.SPIdPage.Visible = false;
			// 
			// ImagePanel
			// 
			this.ImagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ImagePanel.Controls.Add(this.ImagePanelPicture);
			this.ImagePanel.Controls.Add(this.ImagePanelLabel);
			this.ImagePanel.Location = new System.Drawing.Point(224, 0);
			this.ImagePanel.Name = "ImagePanel";
			this.ImagePanel.Size = new System.Drawing.Size(488, 320);
			this.ImagePanel.TabIndex = 3;
			this.ImagePanel.Visible = false;
			// 
			// ImagePanelPicture
			// 
			this.ImagePanelPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImagePanelPicture.Image = ((System.Drawing.Image)(resources.GetObject("ImagePanelPicture.Image")));
			this.ImagePanelPicture.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ImagePanelPicture.Location = new System.Drawing.Point(344, 200);
			this.ImagePanelPicture.Name = "ImagePanelPicture";
			this.ImagePanelPicture.Size = new System.Drawing.Size(136, 112);
			this.ImagePanelPicture.TabIndex = 2;
			this.ImagePanelPicture.TabStop = false;
			// 
			// ImagePanelLabel
			// 
			this.ImagePanelLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.ImagePanelLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ImagePanelLabel.Location = new System.Drawing.Point(16, 40);
			this.ImagePanelLabel.Name = "ImagePanelLabel";
			this.ImagePanelLabel.Size = new System.Drawing.Size(448, 96);
			this.ImagePanelLabel.TabIndex = 1;
			this.ImagePanelLabel.Text = "label2";
			// 
			// clrspIdentificationControl1
			// 
			this.clrspIdentificationControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.clrspIdentificationControl1.ConnectionXML = null;
			this.clrspIdentificationControl1.Location = new System.Drawing.Point(232, 0);
			this.clrspIdentificationControl1.Name = "clrspIdentificationControl1";
			this.clrspIdentificationControl1.Object = null;
			this.clrspIdentificationControl1.Size = new System.Drawing.Size(488, 320);
			this.clrspIdentificationControl1.TabIndex = 3;
			this.clrspIdentificationControl1.Visible = false;
			this.clrspIdentificationControl1.OnDB2MethodChanged += new IBM.Data.Tools.db2vwiz.clrsp.gui.CLRSPIdentificationControl.DB2MethodChangedDelegate(this.clrspIdentificationControl1_OnDB2MethodChanged);
			// 
			// clrdbTypeWidget1
			// 
			this.clrdbTypeWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.clrdbTypeWidget1.Location = new System.Drawing.Point(232, 0);
			this.clrdbTypeWidget1.Name = "clrdbTypeWidget1";
			this.clrdbTypeWidget1.Object = null;
			this.clrdbTypeWidget1.Size = new System.Drawing.Size(480, 320);
			this.clrdbTypeWidget1.TabIndex = 2;
			this.clrdbTypeWidget1.Visible = false;
			this.clrdbTypeWidget1.OnDB2ParamChanged += new IBM.Data.Tools.db2vwiz.clrsp.gui.CLRDBTypeWidget.DB2ParamChangedDelegate(this.clrdbTypeWidget1_OnDB2ParamChanged);
			// 
			// SPIDTree
			// 
			this.SPIDTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SPIDTree.HideSelection = false;
			this.SPIDTree.ImageIndex = -1;
			this.SPIDTree.Indent = 19;
			this.SPIDTree.ItemHeight = 16;
			this.SPIDTree.Location = new System.Drawing.Point(0, 24);
			this.SPIDTree.Name = "SPIDTree";
			this.SPIDTree.SelectedImageIndex = -1;
			this.SPIDTree.Size = new System.Drawing.Size(216, 296);
			this.SPIDTree.TabIndex = 1;
			this.SPIDTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SPIDTree_AfterSelect);
			// 
			// MethodPageSelCLRLabel
			// 
			this.MethodPageSelCLRLabel.AutoSize = true;
			this.MethodPageSelCLRLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.MethodPageSelCLRLabel.Location = new System.Drawing.Point(0, 0);
			this.MethodPageSelCLRLabel.Name = "MethodPageSelCLRLabel";
			this.MethodPageSelCLRLabel.Size = new System.Drawing.Size(122, 16);
			this.MethodPageSelCLRLabel.TabIndex = 0;
			this.MethodPageSelCLRLabel.Text = "Available CLR methods";
			this.MethodPageSelCLRLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ScriptOptionsPage
			// 
			this.ScriptOptionsPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ScriptOptionsPage.Controls.Add(this.wizScriptOptionsPage1);
			this.ScriptOptionsPage.FinishButtonEnabled = ActiproSoftware.Wizard.WizardButtonEnabledDefault.Inherit;
			this.ScriptOptionsPage.Location = new System.Drawing.Point(17, 82);
			this.ScriptOptionsPage.Name = "ScriptOptionsPage";
			this.ScriptOptionsPage.Size = new System.Drawing.Size(712, 323);
			this.ScriptOptionsPage.TabIndex = 0;
			this.ScriptOptionsPage.Visible = false;
			this.ScriptOptionsPage.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.ScriptOptionsPage_NextButtonClick);
			// 
			// wizScriptOptionsPage1
			// 
			this.wizScriptOptionsPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.wizScriptOptionsPage1.HideGenDropStmntCheckBox = false;
			this.wizScriptOptionsPage1.HideGrantPermStmntCheckBox = false;
			this.wizScriptOptionsPage1.Location = new System.Drawing.Point(0, 0);
			this.wizScriptOptionsPage1.MasterModelDOM = null;
			this.wizScriptOptionsPage1.ModelDOMXpath = null;
			this.wizScriptOptionsPage1.Name = "wizScriptOptionsPage1";
			this.wizScriptOptionsPage1.Size = new System.Drawing.Size(712, 240);
			this.wizScriptOptionsPage1.TabIndex = 0;
			this.wizScriptOptionsPage1.UIManager = null;
			this.wizScriptOptionsPage1.Value = null;
			// 
			// SumPage
			// 
			this.SumPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SumPage.Controls.Add(this.ibmvsSummaryPageWidget1);
			this.SumPage.Controls.Add(this.CLRSumListView);
			this.SumPage.Controls.Add(this.SelectedCLRMethodSumLabel);
			this.SumPage.Location = new System.Drawing.Point(17, 82);
			this.SumPage.Name = "SumPage";
			this.SumPage.Size = new System.Drawing.Size(712, 323);
			this.SumPage.TabIndex = 0;
			this.SumPage.Visible = false;
			// 
			// ibmvsSummaryPageWidget1
			// 
			this.ibmvsSummaryPageWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ibmvsSummaryPageWidget1.InDesignerMode = false;
			this.ibmvsSummaryPageWidget1.Location = new System.Drawing.Point(0, 152);
			this.ibmvsSummaryPageWidget1.MasterModelDOM = null;
			this.ibmvsSummaryPageWidget1.ModelDOMXpath = null;
			this.ibmvsSummaryPageWidget1.Name = "ibmvsSummaryPageWidget1";
			this.ibmvsSummaryPageWidget1.Size = new System.Drawing.Size(720, 176);
			this.ibmvsSummaryPageWidget1.TabIndex = 3;
			this.ibmvsSummaryPageWidget1.TitleForShowGeneratedCodeDlg = "...";
			this.ibmvsSummaryPageWidget1.UIManager = null;
			this.ibmvsSummaryPageWidget1.Value = null;
			// 
			// CLRSumListView
			// 
			this.CLRSumListView.AllowColumnReorder = true;
			this.CLRSumListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CLRSumListView.BackColor = System.Drawing.SystemColors.Info;
			this.CLRSumListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader5,
																							 this.columnHeader6});
			this.CLRSumListView.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.CLRSumListView.GridLines = true;
			this.CLRSumListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.CLRSumListView.Location = new System.Drawing.Point(0, 24);
			this.CLRSumListView.MultiSelect = false;
			this.CLRSumListView.Name = "CLRSumListView";
			this.CLRSumListView.Size = new System.Drawing.Size(712, 120);
			this.CLRSumListView.TabIndex = 2;
			this.CLRSumListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "DB2 Procedure";
			this.columnHeader5.Width = 268;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = ".NET CLR Procedure";
			this.columnHeader6.Width = 400;
			// 
			// SelectedCLRMethodSumLabel
			// 
			this.SelectedCLRMethodSumLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SelectedCLRMethodSumLabel.Location = new System.Drawing.Point(0, 0);
			this.SelectedCLRMethodSumLabel.Name = "SelectedCLRMethodSumLabel";
			this.SelectedCLRMethodSumLabel.Size = new System.Drawing.Size(696, 16);
			this.SelectedCLRMethodSumLabel.TabIndex = 1;
			this.SelectedCLRMethodSumLabel.Text = "label2";
			this.SelectedCLRMethodSumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ibmvsdB2SelectProjWidget1
			// 
			this.ibmvsdB2SelectProjWidget1.CheckBoxChecked = true;
			this.ibmvsdB2SelectProjWidget1.CheckBoxVisble = false;
			this.ibmvsdB2SelectProjWidget1.DB2Project = null;
			this.ibmvsdB2SelectProjWidget1.Location = new System.Drawing.Point(0, -8);
			this.ibmvsdB2SelectProjWidget1.MasterModelDOM = null;
			this.ibmvsdB2SelectProjWidget1.ModelDOMXpath = null;
			this.ibmvsdB2SelectProjWidget1.Name = "ibmvsdB2SelectProjWidget1";
			this.ibmvsdB2SelectProjWidget1.Size = new System.Drawing.Size(708, 248);
			this.ibmvsdB2SelectProjWidget1.TabIndex = 1;
			this.ibmvsdB2SelectProjWidget1.UIManager = null;
			this.ibmvsdB2SelectProjWidget1.UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.EXISTING_PROJECT;
			this.ibmvsdB2SelectProjWidget1.Value = null;
			// 
			// IBMVSDB2CLRWidget
			// 
			this.Controls.Add(this.wizard1);
			this.Name = "IBMVSDB2CLRWidget";
			this.Size = new System.Drawing.Size(746, 464);
			this.wizard1.ResumeLayout(false);
			this.WelcomePage.ResumeLayout(false);
			this.ProjectSelectionPage.ResumeLayout(false);
			this.DB2ProjectSelectionPage.ResumeLayout(false);
			this.MethodPage.ResumeLayout(false);
			this.MethodDetailGrpBox.ResumeLayout(false);
			this.SPIdPage.ResumeLayout(false);
			this.ImagePanel.ResumeLayout(false);
			this.ScriptOptionsPage.ResumeLayout(false);
			this.SumPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		protected override void InitializeTheMasterDomModel( string xPath )
		{
			// This creates the DB2_CLR_SPECIFICS node that ToXML, FromXML and IsMethodWanted later
			// look up.
			this.CreateAndAppendNode("DB2_CLR_SPECIFICS", null);
		}

		/// <summary>
		/// We need to know which resource manager this widget is operating under.
		/// Once we know resource manager, this widget can notify that resource to do manipulation to the file etc.
		/// </summary>
		/// <param manager="IWizMgr"></param>
		protected override void InitializeTheChildren( IBMVSWidgetManager manager, string xPath )
		{
			HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.clrsp");
			HelpHelper.RegisterDynamicHelp(WelcomePage, "vs.ibmdb.clrsp");
			HelpHelper.RegisterDynamicHelp(ProjectSelectionPage, "vs.ibmdb.clrsp");
			HelpHelper.RegisterDynamicHelp(DB2ProjectSelectionPage, "vs.ibmdb.clrsp");
			HelpHelper.RegisterDynamicHelp(MethodPage, "vs.ibmdb.clrsp");
			HelpHelper.RegisterDynamicHelp(SPIdPage, "vs.ibmdb.clrsp");
			HelpHelper.RegisterDynamicHelp(ScriptOptionsPage, "vs.ibmdb.clrsp");
			HelpHelper.RegisterDynamicHelp(SumPage, "vs.ibmdb.clrsp");

			this.clrspIdentificationControl1.ConnectionXML = this.DataConnectionXML;
			this.ibmvsdB2SelectProjWidget1.executeScriptCheckBox.Enabled = false;
			this.ibmvsdB2SelectProjWidget1.executeScriptCheckBox.Checked = false;
			this.ibmvsdB2SelectProjWidget1.noProjRadioBtn.Enabled = false;
			this.ibmvsdB2SelectProjWidget1.noProjRadioBtn.Checked = false;
			this.ibmvsdB2SelectProjWidget1.existingProjRadioBtn.Checked = true;
			if (DB2ProjName != null)
			{
				this.ibmvsdB2SelectProjWidget1.executeScriptCheckBox.Checked = false;
				this.ibmvsdB2SelectProjWidget1.existingProjSelection.SelectedItem = this.DB2ProjName;
				this.ibmvsdB2SelectProjWidget1.existingProjRadioBtn.Checked = true;
				ibmvsdB2SelectProjWidget1.ToXML();
			}
			
			MethodckListBox.SmallImageList = this.imageList1;
			
			MethodSignatureField.UserDefinedKeyWords = CLR_METHOD_KEYWORDS;
			

			m_projectSelectionPageDirty = false;
			// This starts as true so the first Next on the method page builds the procedure tree.
			m_methodSelectionDirty = true;
			m_clrManager = new CLRSPManager();
			m_clrManager.ConnectionXML = this.DataConnectionXML;
			m_listOfProjects = new SortedList();
			m_listOfMethods = new SortedList();

			// This needs m_clrManager and both lists created above, so it must come after them.
			populateTheProjectListBox();
			// When no extension is supplied, it defaults to "db2p". FromXML applies the same
			// default.
			if (this.ScriptFileExtension == null || this.ScriptFileExtension.Trim().Length == 0)
				this.ScriptFileExtension = "db2p";
			if (this.VSSolutionName == null)
				this.VSSolutionName = this.m_clrManager.CurrentSolutionName;
			initializeTheVSProjectPage();
		}

		/// <summary>
		/// Post initialize. At this point the DbObject should have been created.
		/// MasterModelDom is available at this point.
		/// </summary>
		protected override void PostInitialize()
		{
			// Modify mode shows only the identification page. The method and script option pages
			// are removed, and the schema, specific name and comment fields are locked.
			if (ProcPageOnly)
			{
				m_clrManager.RegionOnly = true;
				this.SkipCLRProj = true;
				this.HideDB2ProjSelPage = true;
				this.UserScriptOptionsWidget = null;
				wizard1.Pages.Remove(ScriptOptionsPage);
				wizard1.Pages.Remove(MethodPage);
				clrspIdentificationControl1.SPIDSchemaConnComboBox1.Enabled = false;
				clrspIdentificationControl1.SpIDSpecNameTextField.Enabled = false;
				clrspIdentificationControl1.SpIDCommentTextField.Enabled = false;
				
			}
			else
			{
				this.populateTheMethodListBox(false);	
			}

			m_projectSelectionPageDirty = false;
			if (SkipCLRProj)
			{
				wizard1.Pages.Remove(ProjectSelectionPage);
			}
			// The base is called only after the pages are removed, presumably so it sees the final
			// page set. UserScriptOptionsWidget is checked afterwards because modify mode sets it
			// to null.
			base.PostInitialize();
			if (this.UserScriptOptionsWidget != null)
				UserScriptOptionsWidget.GenDropStmnt.Checked = true;
			if(this.m_db2SelPage != null && !HideDB2ProjSelPage)
			{
				this.m_db2SelPage.PageCaption = CNLS.loadString("DB2PROJECT_SELECTION_PAGE_TITLE");
                this.m_db2SelPage.AccessibleName = m_db2SelPage.PageCaption;
				this.m_db2SelPage.PageDescription = CNLS.loadString("DB2PROJECT_SELECTION_PAGE_DESC_SPECIAL");
                this.m_db2SelPage.AccessibleDescription = m_db2SelPage.PageDescription;
			}
		}

		/// <summary>
		/// This method NL size all the strings on the form.
		/// </summary>
		public override void NLSize()
		{
			//Visual studio .NET load string
			this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");
			this.wizard1.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
			this.wizard1.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
			this.wizard1.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");
			this.wizard1.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
			this.wizard1.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");

			//Welcome page
			this.WelcomeMainLabel.Text = CNLS.loadString("CLR_WIZ_MAIN_WELCOME");
			this.WelcomeMinorLabel.Text = CNLS.loadString("CLR_WIZ_MINOR_WELCOME");
			this.WelcomeClickToContinueLabel.Text = CNLS.loadString("WIZ_WELCOME_DETAIL2");

			//Project Selection Page
			ProjectSelectionPage.PageCaption = CNLS.loadString("CLR_WIZ_PRJ_SELECTION_PAGE_CAPTION");
			ProjectSelectionPage.PageDescription =  CNLS.loadString("CLR_WIZ_PRJ_SELECTION_PAGE_DESC");
			

			//Solution Selection
			ProjectSolutionNameLabel.Text = CNLS.loadString("CLR_WIZ_SELECTED_SLN");

			//CLR project selection
			ProjectCheckedListBoxLabel.Text = CNLS.loadString("CLR_WIZ_AVAIL_PROJECTS");
			ProjectFileNameLabel.Text = CNLS.loadString("CLR_WIZ_PROJ_FILE_NAME");
			ProjectLanguageLabel.Text =  CNLS.loadString("CLR_WIZ_LANGUAGE");

			//ScriptOptionsPage
			ScriptOptionsPage.PageCaption = CNLS.loadString("CLR_SCRIPT_OPTIONS_TITLE");
			ScriptOptionsPage.PageDescription = CNLS.loadString("CLR_SCRIPT_OPTIONS_PAGE_DET_DESC");
	
			

			if (!this.HideDB2ProjSelPage)
			{
				DB2ProjectSelectionPage.PageCaption = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
				DB2ProjectSelectionPage.PageDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_DESC");
			}

			//SPID page
			this.ImagePanelLabel.Text = CNLS.loadString("CLR_SPID_TREE_MSG");
			
			//CLR method selection
			MethodPage.PageCaption = CNLS.loadString("CLR_WIZ_METHOD_PAGE_CAPTION");
			MethodPage.PageDescription = CNLS.loadString("CLR_METHOD_PAGE_DESC");
		
			AvailClrMethodsLabel.Text = CNLS.loadString("CLR_WIZ_AVAIL_CLR_METHODS");
			
			CLassNameLabel.Text = CNLS.loadString("CLR_WIZ_CLASS_NAME");
			
			ModNameLabel.Text = CNLS.loadString("CLR_WIZ_MOD_FILE_NAME");
			LangLabel.Text = CNLS.loadString("CLR_WIZ_LANGUAGE");
			MethodDetailGrpBox.Text = CNLS.loadString("CLR_METHOD_DETAIL");

			

			//parameter selection and mapping
			MethodPageSelCLRLabel.Text = CNLS.loadString("CLR_SEL_METHODS");
			
			ModSignLabel.Text = CNLS.loadString("CLR_METHOD_SIGN_TEXT");
			

			SPIdPage.PageCaption = CNLS.loadString("CLR_SPID_PAGE_CAPTION");
			SPIdPage.PageDescription = CNLS.loadString("CLR_SPID_PAGE_DESC");

			//Sum pages
			SumPage.PageCaption = CNLS.loadString("WIZ_PAGE5_CAPTION");
			SumPage.PageDescription = CNLS.loadString("CLR_WIZ_SUMMARY_DESC");
			SumPage.PageTitleBarText = CNLS.loadString("WIZ_PAGE5_TITLE_BAR");
			this.SelectedCLRMethodSumLabel.Text = CNLS.loadString("CLR_SUM_SELECTED_PROCS");
			this.columnHeader5.Text = CNLS.loadString("CLR_SUM_DB2_PROC");
			this.columnHeader6.Text = CNLS.loadString("CLR_DOTNET_PROC");

            //Accessibility
            ProjectSolutionNameTextField.AccessibleDescription = ProjectSolutionNameLabel.Text;
            ProjectSolutionNameTextField.AccessibleName = ProjectSolutionNameLabel.Text;
            ProjectSelectionComboBox.AccessibleDescription = ProjectCheckedListBoxLabel.Text;
            ProjectSelectionComboBox.AccessibleName = ProjectCheckedListBoxLabel.Text;
            ProjectFileNameTextField.AccessibleDescription = ProjectFileNameLabel.Text;
            ProjectFileNameTextField.AccessibleName = ProjectFileNameLabel.Text;
            ProjectLanguageTextField.AccessibleDescription = ProjectLanguageLabel.Text;
            ProjectLanguageTextField.AccessibleName = ProjectLanguageLabel.Text;
            if (ProjectSelectionPage != null)
            {
                ProjectSelectionPage.AccessibleDescription = ProjectSelectionPage.PageDescription;
                ProjectSelectionPage.AccessibleName = ProjectSelectionPage.PageDescription;
            }
            MethodckListBox.AccessibleDescription = AvailClrMethodsLabel.Text;
            MethodckListBox.AccessibleName = AvailClrMethodsLabel.Text;
            MethodckListBox.AccessibleRole = AccessibleRole.List;
            MethodSignatureField.SetAccessibility(ModSignLabel.Text);
            ClassNameTextField.AccessibleDescription = CLassNameLabel.Text;
            ClassNameTextField.AccessibleName = CLassNameLabel.Text;
            MethodModTextField.AccessibleDescription = ModNameLabel.Text;
            MethodModTextField.AccessibleName = ModNameLabel.Text;
            MethodLangTextField.AccessibleDescription = LangLabel.Text;
            MethodLangTextField.AccessibleName = LangLabel.Text;
            SPIDTree.AccessibleDescription = MethodPageSelCLRLabel.Text;
            SPIDTree.AccessibleName = MethodPageSelCLRLabel.Text;
            SPIDTree.AccessibleRole = AccessibleRole.Outline;
            SPIdPage.AccessibleDescription = SPIdPage.PageDescription;
            SPIdPage.AccessibleName = SPIdPage.PageDescription;
            MethodPage.AccessibleDescription = MethodPage.PageDescription;
            MethodPage.AccessibleName = MethodPage.PageDescription;
            if (ScriptOptionsPage != null)
            {
                ScriptOptionsPage.AccessibleDescription = ScriptOptionsPage.PageDescription;
                ScriptOptionsPage.AccessibleName = ScriptOptionsPage.AccessibleDescription;
            }
            if (SumPage != null)
            {
                SumPage.AccessibleDescription = SumPage.PageDescription;
                SumPage.AccessibleName = SumPage.PageDescription;
            }
            WelcomePage.AccessibleDescription = WelcomePage.PageDescription;
            WelcomePage.AccessibleName = WelcomePage.PageDescription;
        }

		/// <summary>
		/// UI manager can call this method to update the state of these widgets.
		/// </summary>
		public override void ToXML()
		{
			if (this.MasterModelDOM == null)
				return;
			if (!ProcPageOnly)
			{
				this.wizScriptOptionsPage1.ToXML();
				if(!HideDB2ProjSelPage)
					this.ibmvsdB2SelectProjWidget1.ToXML();
				m_clrManager.GenerateDropStmnt = this.wizScriptOptionsPage1.GenDropStmnt.Checked;
				m_clrManager.GenerateGrantPermissionStmnt = this.wizScriptOptionsPage1.GrantPermStmnt.Checked;
				m_clrManager.ScriptHeaderFileName = this.wizScriptOptionsPage1.ScriptHeaderField.Text;
				m_clrManager.ScriptTrailerFileName = this.wizScriptOptionsPage1.ScriptTrailerField.Text;
			}
			
			// This runs in both modes. The script options are copied into the manager first, so
			// the XML describes the current page state.
			String buffer = m_clrManager.GetXMLDesc(this.m_listOfMethods);
			XmlNode dataNode = GetXmlNodeRelative("DB2_CLR_SPECIFICS");
			// The node is cleared before InnerXml is assigned, so no part of an earlier
			// description survives.
			dataNode.RemoveAll();
			dataNode.InnerXml = buffer;
		}

		/// <summary>
		/// This method is called when we come in with pre-existing configuration.
		/// UIManager is supposed to call this method.
		/// </summary>
		public override void FromXML()
		{
			if (!ProcPageOnly)
			{
				if (!HideDB2ProjSelPage)
					this.ibmvsdB2SelectProjWidget1.FromXML();
				this.wizScriptOptionsPage1.FromXML();
				m_clrManager.GenerateDropStmnt = this.wizScriptOptionsPage1.GenDropStmnt.Checked;
				m_clrManager.GenerateGrantPermissionStmnt = this.wizScriptOptionsPage1.GrantPermStmnt.Checked;
				m_clrManager.ScriptHeaderFileName = this.wizScriptOptionsPage1.ScriptHeaderField.Text;
				m_clrManager.ScriptTrailerFileName = this.wizScriptOptionsPage1.ScriptTrailerField.Text;
			}
			
			this.clrspIdentificationControl1.ConnectionXML = this.DataConnectionXML;
			m_clrManager.ConnectionXML = this.DataConnectionXML;
			XmlNode dataNode = GetXmlNodeRelative("DB2_CLR_SPECIFICS");

			this.ScriptFileExtension = Utilities.GetChildNodeToString(dataNode,"SCRIPT_FILE_EXTENSION");
			if (this.ScriptFileExtension == null || this.ScriptFileExtension.Trim().Length == 0)
				this.ScriptFileExtension = "db2p";

			this.VSSolutionName = Utilities.GetChildNodeToString(dataNode,"VS_SOLUTION_NAME");
			m_clrManager.CurrentSolutionName = this.VSSolutionName;

			this.VSProjectName = Utilities.GetChildNodeToString(dataNode,"VS_PROJECT_NAME");
			// If the saved solution or project cannot be found, the method and tree controls are
			// left as they were and the dirty flag is not reset.
			if (!initializeTheVSProjectPage())
				return;

			// The methods must be listed, and their saved selection restored, before the tree is
			// built, because the tree shows only selected methods.
			populateTheMethodListBox(true);
			populateTheMethodTreeControl();
			
			this.m_projectSelectionPageDirty = false;
		}

		/// <summary>
		/// This method go through the method that user have already selected on the previous session.
		/// If the there is no method that user have selected on the previous session, then this 
		/// method return false. If the there is a method that is selected by the user on the previous
		/// session, so we will copy over the mapping from previous session to the new session.
		/// </summary>
		/// <param name="method">the CLR method that the parameter check is performed.</param>
		/// <returns>
		/// true iff user have already selected this method.
		/// false iff user have not seleced this method on the previous session.
		/// </returns>
		private bool IsMethodWanted(CLRMethodHandler method)
		{
			XmlNode dataNode = GetXmlNodeRelative("DB2_CLR_SPECIFICS");
			XmlNode fnNodes = dataNode.SelectSingleNode("CLR_PROCS");

			if (fnNodes == null)
				return false;
			
			XmlNodeList nodeList = fnNodes.SelectNodes("CLR_PROC");
			
			String moduleName;
			String className;
			String methodName;
			
			
			foreach (XmlNode childNode in nodeList)
			{

				moduleName = Utilities.GetChildNodeToString(childNode,"CLR_MODULE");
				className = Utilities.GetChildNodeToString(childNode,"CLR_CLASS_NAME");
				methodName = Utilities.GetChildNodeToString(childNode,"CLR_NAME");
				

				if (method.Identify(moduleName,className,methodName))
				{
					// The first saved entry with the same module, class and method supplies the
					// mapping, and the search stops there.
					method.SelfInitialze(childNode);
					return true;
				}
			}

			return false;
		}

		#region
		private bool initializeTheVSProjectPage()
		{
			if (m_clrManager.CurrentSolutionName == null)
				return false;
			if (this.VSSolutionName == null)
				this.VSSolutionName = m_clrManager.CurrentSolutionName;
			String oldSolutionName = this.VSSolutionName;
			String projectFileName;
			EnvDTE.Project project;
			// A saved session is bound to one solution. If the open solution differs, the user is
			// told and loading stops, leaving the restored methods unpopulated.
			if (!m_clrManager.CurrentSolutionName.Equals(oldSolutionName))
			{
				String[] args;
				args = new String[] {m_clrManager.CurrentSolutionName,oldSolutionName};
				System.Windows.Forms.MessageBox.Show(CNLS.loadString("CLR_WRONG_SOLUTION",args),CNLS.loadString("CLR_WRONG_SOLUTION_TITLE"));
				return false;
			}
			
			projectFileName = this.VSProjectName;
			project = this.LocateTheProject(projectFileName);
			if (project == null)
			{
				if (projectFileName != null && projectFileName.Trim().Length != 0)
				{	
					String[] args;
					args = new String[] {projectFileName};
					System.Windows.Forms.MessageBox.Show(this,CNLS.loadString("CLR_WRONG_PROJECT",args),CNLS.loadString("CLR_WRONG_PROJECT_TITLE"),MessageBoxButtons.OK,MessageBoxIcon.Hand);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(this,CNLS.loadString("CLR_WRONG_PROJECT_SPECIAL"),CNLS.loadString("CLR_WRONG_PROJECT_TITLE"),MessageBoxButtons.OK,MessageBoxIcon.Hand);
				}
				return false;
			}
			// Setting SelectedItem raises the combo handler, which updates CurrentProject, the
			// IsSelected flags and the file and language fields.
			this.ProjectSelectionComboBox.SelectedItem = project.Name;
			return true;
		
		}
		#endregion

		//Start Exit/Cancel
		/// <summary>
		/// Specifies if it is ok to exit the control.  Returns true always
		/// </summary>
		/// <returns>specifies whether it is ok to exit the control, always true for this control.</returns>
		public override bool IsOkToExit()
		{	
			return true;
		}
		/// <summary>
		/// Allows any canceling implemented to take place.
		/// </summary>
		/// <returns>specifies ok to cancel, always true</returns>
		public override bool IsOkToCancel()
		{
			return true;
		}
		/// <summary>
		/// Summary page calls this method everytime user select the next before summary page.
		/// Since this widget is drawing one part of Summary page, this wideget must initialize
		/// its internal state on the summary page.
		/// </summary>
		/// <param name="summaryPage">The wizard widget of Summary page.</param>
		public override void UpdateSummary( IBMVSWidgetCore summaryPage )
		{
			CLRSumListView.BeginUpdate();
			CLRSumListView.Items.Clear();
			
			ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("CLR_SOLUTION_FILE"),m_clrManager.CurrentSolutionName);
			// This assumes a current project is set by the time the summary is reached.
			EnvDTE.Project vsProject = (EnvDTE.Project)(m_clrManager.CurrentProject.Object);
			ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("CLR_WIZ_PROJ_FILE_NAME"),vsProject.FullName);
			ibmvsSummaryPageWidget1.PopulateTheListView(CNLS.loadString("CLR_UNDERLYING_PROJ_LANGUAGE"),ProjectLanguageTextField.Text);
			
			
			for (int i = 0; i < m_listOfMethods.Count;i++)
			{
				CLRMethodHandler method = (CLRMethodHandler)m_listOfMethods.GetByIndex(i);
				// Only checked methods appear on the summary, in list order.
				if (!method.IsSelected)
					continue;
				populateTheListView(this.CLRSumListView,method.DB2ClRDecl,method.VSCLRDecl);
			}
			// This makes the host's accept button active on the summary page. The Back and Welcome
			// handlers set it back to None.
			this.wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Shell;
			CLRSumListView.EndUpdate();
		}

		#region "Events"

		//Start Project Selection Event handling
		/// <summary>
		/// This method gets called by .NET runtime whenever a selection is changed
		/// on the project selection combox box.
		/// </summary>
		/// <param name="sender">Object that invoked this event.</param>
		/// <param name="e">\Event arguments.no special meaning for combobox selection</param>
		private void ProjectSelectionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//The flag is set while the combo box is filled internally,
			//so that only the user's selections are handled here.
			if (this.m_ignoreSelectedIndexChange)
				return;
			// The handler ignores a cleared selection, so resetting the combo to -1 does not
			// unmark any project.
			if (ProjectSelectionComboBox.SelectedIndex == -1)
				return;

			if (ProjectSelectionComboBox.Text == null)
				return;

			this.m_projectSelectionPageDirty = true;
			
			
			//Since user might made multiple selection of project combox box,
			//we must keep track of only the latest project so that we can
			//uncheck the previously selected value.
			if (this.m_currentSelectedIndex != -1)
			{
				// m_listOfProjects is keyed by combo position (0, 1, 2...), so the stored index
				// doubles as the key of the previously chosen handler. Clearing its IsSelected
				// flag keeps exactly one project marked as selected, and populateTheMethodListBox
				// only walks selected projects.
				CLRProjectHandler previousProject = (CLRProjectHandler)m_listOfProjects[m_currentSelectedIndex];
				previousProject.IsSelected = false;		
			}
			
			this.m_currentSelectedIndex = ProjectSelectionComboBox.SelectedIndex;

			
			CLRProjectHandler projectHandler = (CLRProjectHandler) m_listOfProjects[ProjectSelectionComboBox.SelectedIndex];
			m_clrManager.CurrentProject = projectHandler;				//tell our CLR manager about the selection
			//tell the actual internal representation of the project that this project is selected.
			//this is neccessary because when user make a selection here, later on we will only
			//go through the project handle that is marked as 'selected'
			projectHandler.IsSelected = true;
			
			
			EnvDTE.Project vsProject = (EnvDTE.Project)projectHandler.Object;
			this.ProjectFileNameTextField.Text = vsProject.FullName;
			
			string language;
			
			IBMVSCodeBridge.DetermineTheUnderlyingProjLanguage(vsProject,out language);
			
			this.ProjectLanguageTextField.Text = language;
		}

		/// <summary>
		/// This method gets deferred by method checklistbox's runtime.
		/// Whenever user select the chckbox, we will update the project's status in our internal data base.
		/// COnsequently, We need to exam whether we need to change next button enable/disable sate.
		/// </summary>
		/// <param name="sender">sender is this checkbox itself.</param>
		/// <param name="e">parameter for checkbox item check event.</param>
		private void MethodSelectionCheckBoxListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{	
			if (m_ignoreSelectedIndexChange == true)
				return;
			this.m_methodSelectionDirty = true;
			// The ItemCheck event fires before the check state changes. m_listOfMethods is keyed
			// by the list position assigned in populateTheMethodListBox, so e.Index maps straight
			// to its handler.
			CLRMethodHandler method =  (CLRMethodHandler) m_listOfMethods[e.Index];
			method.IsSelected = (e.NewValue == CheckState.Checked);
			
			try
			{
				MethodckListBox.Focus();
				int countOfSelections;
				
				// CheckedItems still holds the old state at this point, so the count is adjusted
				// by one to predict it. For example, with 2 items checked, unchecking one gives 1
				// and Next stays enabled; with 1 checked, unchecking gives 0 and Next is disabled.
				if (method.IsSelected)
					countOfSelections = MethodckListBox.CheckedItems.Count + 1;
				else
					countOfSelections = MethodckListBox.CheckedItems.Count - 1;
				if (countOfSelections == 0)
					wizard1.NextButtonEnabled = false;
				else
					wizard1.NextButtonEnabled = true;
			}
			catch(System.Exception ee)
			{
				System.Diagnostics.Debug.WriteLine(ee.Message);
			}
		}

		/// <summary>
		/// This method gets called by .NET runtime whenever a single click on 
		/// checkedlistbox occurs. This method gets useful whenever user select
		/// different method item so that we can give a summary or details of
		/// the highlighted item.
		/// </summary>
		/// <param name="sender">sender is always this widget itself.</param>
		/// <param name="e">parameter for this event. no meaning.</param>
		private void MethodckListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.m_ignoreSelectedIndexChange)
				return;
			MethodckListBox.Focus();
			if (MethodckListBox.SelectedIndices.Count == 0)
				return;
			
			// MultiSelect is off, so there is at most one selected index.
			int index = MethodckListBox.SelectedIndices[0];
			
			CLRMethodHandler typeOfSelectedItemFromCheckBoxListBox= (CLRMethodHandler)m_listOfMethods[index];
			IBMVSMethodAnalyzer methodAnalyzer = (IBMVSMethodAnalyzer)typeOfSelectedItemFromCheckBoxListBox.Object;
			IBMVSClassAnalyzer classAnalyzer = (IBMVSClassAnalyzer)methodAnalyzer.Parent;
			IBMVSFileCodeModelAnalyzer fileCodeAnalyzer = (IBMVSFileCodeModelAnalyzer)classAnalyzer.Parent;	
			EnvDTE.FileCodeModel vsFileCode = (EnvDTE.FileCodeModel)fileCodeAnalyzer.VSFileCodeModel;
			EnvDTE.ProjectItem projectItem = vsFileCode.Parent;
			String fullFileName =  (String)projectItem.Properties.Item("FullPath").Value;
			this.ClassNameTextField.Text = classAnalyzer.VSCdClass.FullName;
			this.MethodModTextField.Text = fullFileName;
			this.MethodLangTextField.Text = fileCodeAnalyzer.Language;
			this.MethodSignatureField.Text = methodAnalyzer.ID;
			
		}

		/// <summary>
		/// Prject selection page calls this method every time when we enter this page.
		/// </summary>
		/// <param name="sender">Sender object is always projectSlectionPage itself.</param>
		/// <param name="e">Paramter for this page enter event. no meaning.</param>
		private void MethodPage_Enter(object sender, System.EventArgs e)
		{
			
			this.m_projectSelectionPageDirty = false;
			if (this.MethodckListBox.CheckedItems.Count == 0)
				wizard1.NextButtonEnabled = false;
			else
				wizard1.NextButtonEnabled = true;
		}


		/// <summary>
		/// Procedure selection page calls this method everytime user select 'Next' button on
		/// this page. If this is the first time that this page is being inialzed, then we will
		/// generate a DB2 procedure for all the method that user have selected on the previous
		/// page.
		/// If the user is comming back or user is coming for the first time and we have a saved
		/// session, then this widget is responsible for re-gerenrating the DB2 procedure below on
		/// the treeview control.
		/// </summary>
		/// <param name="sender">Object that invoked this event.</param>
		/// <param name="e">Event argument for this event.</param>
		private void MethodPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{	
			
			// The tree is rebuilt only when the checks changed since it was last built. Otherwise,
			// mappings the user edited in the tree are kept when they step back and forward.
			if (!this.m_methodSelectionDirty)
				return;
			m_methodSelectionDirty = false;
			populateTheMethodTreeControl();
		}

		/// <summary>
		/// This method will be called when the previous page is entered.
		/// Since user might come in from MethodPage, we must re-enable the next button.
		/// </summary>
		/// <param name="sender">this is always project selection page</param>
		/// <param name="e">this eventargument has no meaning.</param>
		private void ProjectSelectionPage_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			wizard1.NextButtonEnabled = true;
		}

		/// <summary>
		/// This method gets called when next is pressed on db2 project selection page.
		/// </summary>
		/// <param name="sender">Object that invoked this event.</param>
		/// <param name="e">Argument for this event. no meaning</param>
		private void DB2ProjectSelectionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (!this.ibmvsdB2SelectProjWidget1.Validation())
			{
				e.Cancel = true;
				return;
			}
		}
		/// <summary>
		/// This method gets called when next is been pressed on the project selection page.
		/// </summary>
		/// <param name="sender">Object that invoke this event.</param>
		/// <param name="e">Parameter for this event.no meaning</param>
		private void ProjectSelectionPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			// Only an interactive project change reloads the project and rebuilds the method list.
			// The rebuilt method list forces the tree to rebuild on the next page.
			if (m_projectSelectionPageDirty)
			{
				this.reLoadTheProject();
				this.m_projectSelectionPageDirty = false;

				this.m_methodSelectionDirty = true;	
				this.populateTheMethodListBox(false);
			}
			
			// This assumes a project is selected. An index of -1 does not match any key in
			// m_listOfProjects.
			CLRProjectHandler projHandler = (CLRProjectHandler)m_listOfProjects[ProjectSelectionComboBox.SelectedIndex];
			if (!projHandler.IsCLR)
			{
				EnvDTE.Project vsProject = (EnvDTE.Project)projHandler.Object;
				String[] args;
				args = new String[] {vsProject.Name};
				System.Windows.Forms.MessageBox.Show(this,CNLS.loadString("CLR_WIZ_PROJECT_NOT_A_CLR",args),CNLS.loadString("CLR_WIZ_PROJECT_NOT_A_CLR_TITLE"));
				e.Cancel = true;
			}
		}

		/// <summary>
		/// This method gets called by .NET run-time when the user selects a node of method
		/// selection page which is actually a tree-node because we have hierachical properties.
		/// We must display the parameter mapping grid-view.
		/// 
		/// IgnoreSelectedIndexChange flag is checked to prevent the recursion.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SPIDTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			
			// The tree is rebuilt with this flag set, so selecting nodes during the build does not
			// call DisplayData.
			if (m_ignoreSelectedIndexChange)
				return;

			CLRTreeNode selectedNode = (CLRTreeNode)e.Node;
			this.SPIdPage.PageDescription = CNLS.loadString(selectedNode.PageDescription);
			this.SPIdPage.AccessibleDescription = SPIdPage.PageDescription;
			this.SPIdPage.AccessibleName = SPIdPage.PageDescription;
			selectedNode.DisplayData();
		
			
		}
		
		/// <summary>
		/// CLR Data binding widget calls this method when the use made a change on that page.
		/// We must notify our embeded tree widget.
		/// </summary>
		/// <param name="sender">This object is an instnace of CLRDBTypeWidget which is emited.</param>
		/// <param name="changed">Value indicate whether the change has been made or not.</param>
		private void clrdbTypeWidget1_OnDB2ParamChanged(object sender, bool changed)
		{
			// This assumes a node is selected. The change events come from editors that show data
			// for the selected node.
			CLRTreeNode selectedNode = (CLRTreeNode)this.SPIDTree.SelectedNode;
			selectedNode.ChangeTheImage(changed,true);
		}

		/// <summary>
		/// CLR Sp Identification widget calls this method when the use made a change on that page.
		/// We must notify our embeded tree widget.
		/// </summary>
		/// <param name="sender">This object is an instnace of CLRSPidentificationWidget which is emited.</param>
		/// <param name="changed">Value indicate whether the change has been made or not.</param>
		private void clrspIdentificationControl1_OnDB2MethodChanged(object sender, bool changed)
		{
			CLRTreeNode selectedNode = (CLRTreeNode)this.SPIDTree.SelectedNode;
			selectedNode.ChangeTheImage(changed,false);
		}

		/// <summary>
		/// This function gets called when user press next button on Script option page.
		/// The only critical UI validation to be done on this page is whether script file
		/// (script header and script trailer) are valid or not. Since we have a widget
		/// to take care of the validation, we delegate the work that role.
		/// </summary>
		/// <param name="sender">Object that invoked this event.</param>
		/// <param name="e">Argument for this event. no meaning</param>
		private void ScriptOptionsPage_NextButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			if (!this.wizScriptOptionsPage1.ValidateTheFileExistance())
			{
				e.Cancel = true;
			}
		}
			
		#endregion

		#region
		private void populateTheListView(System.Windows.Forms.ListView lv,String attr,String val)
		{
			String[] subitems;
			subitems = new String[] {attr,val};
			ListViewItem item = new ListViewItem(subitems);
			lv.Items.Add(item);
		}
		protected override string SummaryPageShowGeneratedCodeClick( out string title, out string statusBarNameOfCode )
		{
			title = CNLS.loadString("CLR_DB2_GEBERATED_SCRIPT");
			statusBarNameOfCode = CNLS.loadString("CLR_SCRIPT");
			return this.GetCode();
		}

		#endregion

		/// <summary>
		/// This method will be called whenever we refresh our project from the VS .NET environment.
		/// All the data structure such as project will be re-setted and repopulated again.
		/// </summary>
		/// <param></param>
		private void populateTheProjectListBox()
		{	
			m_clrManager.CurrentProject = null;
			this.NoCLRProjectFoundLabel.Visible = false;
			ProjectSelectionComboBox.Items.Clear();
			m_listOfProjects.Clear();
			
			System.Collections.SortedList listOfProjects = m_clrManager.ListOfAllProjects;
			
			this.ProjectSolutionNameTextField.Text = m_clrManager.CurrentSolutionName;
			this.ProjectFileNameTextField.Text = null;
			this.ProjectLanguageTextField.Text = null;


			if (ProjectSolutionNameTextField.Text == null || ProjectSolutionNameTextField.Text.Trim().Length == 0 || listOfProjects == null || listOfProjects.Count == 0)
			{
				ProjectSelectionComboBox.Enabled = false;
				if (ProjectSolutionNameTextField.Text != null && ProjectSolutionNameTextField.Text.Trim().Length != 0)
				{
					if (listOfProjects == null || listOfProjects.Count == 0)
					{
						// SelectedPage is read with no null check. The message is shown only while
						// the project page is on screen, so it does not pop up during
						// initialization.
						if(!this.wizard1.SelectedPage.Equals(this.ProjectSelectionPage))
							return;
						String[] args;
						args = new String[] {ProjectSolutionNameTextField.Text};
						MessageBox.Show(CNLS.loadString("CLR_SLN_HAS_NO_PROJECT",args),CNLS.loadString("CLR_NO_RPOJ_ERROR"));
					}
				}
				else
				{
					ProjectSolutionNameTextField.Text = CNLS.loadString("CLR_PLEASE_ENTER_SLN");
				}
				if (this.wizard1.SelectedPage.Equals(this.ProjectSelectionPage))
					wizard1.NextButtonEnabled = false;
				return;
			}
			else
			{
				wizard1.NextButtonEnabled = true;
			}
	
			ProjectSelectionComboBox.Enabled = true;
			String index = null;
			int counter = 0;

			// Adding items to the combo can raise SelectedIndexChanged. The flag stops that
			// handler from reading m_listOfProjects while it is only partly filled.
			this.m_ignoreSelectedIndexChange = true;
			IEnumerator e = listOfProjects.Keys.GetEnumerator();
			while (e.MoveNext()) 
			{	
				index = (String)e.Current;
				CLRProjectHandler projHandler = (CLRProjectHandler)listOfProjects[index];
				EnvDTE.Project vsProject = (EnvDTE.Project)projHandler.Object;
				projHandler.IsSelected = false;
				ProjectSelectionComboBox.Items.Add(vsProject.Name); 
				// The keys are sequential combo positions, not the project-name keys of
				// ListOfAllProjects. This is why code elsewhere can use the combo's SelectedIndex
				// as a key.
				m_listOfProjects.Add(counter++,projHandler);
			}
			this.m_ignoreSelectedIndexChange = false;

			if (this.m_listOfProjects.Count == 0)
			{
				wizard1.NextButtonEnabled = false;
				return;
			}
			else
			{
				wizard1.NextButtonEnabled = true;
			}

			// This is set before SelectedItem is assigned below, so the selection-change handler
			// clears the flag on project 0 and then marks the project actually chosen.
			m_currentSelectedIndex = 0;
			
			for (int i = 0 ; i < this.m_listOfProjects.Count;i++)
			{
				CLRProjectHandler projHandler = (CLRProjectHandler)m_listOfProjects.GetByIndex(i);
				if (projHandler.IsCLR)
				{
					// GetByIndex(i) and [i] return the same handler here, because key i sits at
					// position i in this sorted list.
					projHandler = (CLRProjectHandler)m_listOfProjects[i];
					EnvDTE.Project vsProject =  (EnvDTE.Project) projHandler.Object;
					this.ProjectSelectionComboBox.SelectedItem = vsProject.Name;
					m_clrManager.CurrentProject = projHandler;
					return;
				}
			}
			// This point is reached only when no project in the solution is a CLR project. The
			// page is emptied and the index is set to -1, so the next combo selection has no
			// previous project to unmark.
			clearOutProjectPageFields();
			ProjectSelectionComboBox.Text = null;
			ProjectSelectionComboBox.SelectedIndex = -1;
			m_currentSelectedIndex = -1;
			this.NoCLRProjectFoundLabel.Text = CNLS.loadString("CLR_WIZ_NO_CLR_PROJECTS");
			this.NoCLRProjectFoundLabel.Visible = true;
		}

		/// <summary>
		/// This is a convinenent method that locate the project on this widget.
		/// 
		/// Widget that is done mainly to make navigation easier.
		/// 
		/// </summary>
		/// <param name="projectFileName">Project file name that we want to locate</param>
		/// <returns>the project if we can find.</returns>
		private EnvDTE.Project LocateTheProject(String projectFileName)
		{
			EnvDTE.Project project = null;
			for (int j = 0; j < m_listOfProjects.Count;j++)
			{
				CLRProjectHandler projectHandler = (CLRProjectHandler)(m_listOfProjects.GetByIndex(j));
				if (projectHandler.IsCLR)
				{			
					projectHandler = (CLRProjectHandler)m_listOfProjects[j];
					project = (EnvDTE.Project)projectHandler.Object;
					// A null file name matches the first CLR project. Comparison is
					// case-insensitive and ignores surrounding spaces. Only CLR projects are
					// candidates, and a match also becomes the manager's current project.
					if (projectFileName == null || project.FileName.Trim().ToLowerInvariant().Equals(projectFileName.ToLowerInvariant().Trim()))
					{
						m_clrManager.CurrentProject = projectHandler;
						return project;
					}
				}
			}
			// If nothing matches, this returns null. Callers treat null as "project not found".
			return null;
		}

		/// <summary>
		/// This is a convenient method that reset the projectvariable of the
		/// data structure that holds the project that will be used by the user later.
		/// Each of the data sturctures have um unique ID that can be used to retreive 
		/// the element efficiently.
		/// </summary>
		private void reLoadTheProject()
		{	
			IEnumerator e = m_clrManager.ListOfAllProjects.Keys.GetEnumerator();
			while (e.MoveNext()) 
			{	
				String projectFileName = (String) e.Current;
				CLRProjectHandler projHandle = (CLRProjectHandler)m_clrManager.ListOfAllProjects[projectFileName];
				projHandle.ReSet(true);
				// A project counts as CLR only if the reload found at least one child under it.
				if (projHandle.Children.Count == 0)
					projHandle.IsCLR = false;
				else
					projHandle.IsCLR = true;
			}
		}
		/// <summary>
		/// Convinient method that clear out all the project page fields.
		/// This method is probabably useful whenver the user select different solution or user
		/// select different project that is not a CLR project.
		/// </summary>
		private void clearOutProjectPageFields()
		{
			this.ProjectLanguageTextField.Text = null;
			this.ProjectFileNameTextField.Text = null;

		}

		/// <summary>
		/// This method is called by the hosting wizard when the hosting wizard need to
		/// embed the generated code.
		/// </summary>
		/// <returns>the generate code</returns>
		public override string GetCode()
		{
			
			((IBM.Data.Tools.GUI.Designers.IBMVSWidgetCore)this).ToXML();
			return m_clrManager.GetCode(m_listOfMethods);
		}

		/// <summary>
		/// If we want to refresh the project and we can call this method that 
		/// holds the LOGIC to populate the project check box list box.
		/// 
		/// </summary>
		private void  populateTheMethodListBox(bool checkForSelection)
		{
			// Filling the list sets Checked on every item, which would raise ItemCheck and
			// SelectedIndexChanged. The flag suppresses those handlers so the load does not mark
			// the selection dirty or rewrite IsSelected.
			m_ignoreSelectedIndexChange = true;
			MethodckListBox.Items.Clear();
			IEnumerator e = m_clrManager.ListOfAllProjects.Keys.GetEnumerator();
			// The running counter restarts at 0, so the keys of m_listOfMethods stay equal to the
			// item positions in MethodckListBox. Both the ItemCheck and SelectedIndexChanged
			// handlers depend on this.
			m_listOfMethods.Clear();
			int counter = 0;
			while (e.MoveNext()) 
			{	
				String projectFileName = (String) e.Current;
				CLRProjectHandler projHandle = (CLRProjectHandler)m_clrManager.ListOfAllProjects[projectFileName];
				if (!projHandle.IsSelected)
					continue;
				IEnumerator moduleList = projHandle.Children.Keys.GetEnumerator();
				while (moduleList.MoveNext())
				{	
					CLRModuleHandler moduleHandle = (CLRModuleHandler)projHandle.Children[moduleList.Current];
					IEnumerator classList = moduleHandle.Children.Keys.GetEnumerator();
					while (classList.MoveNext())
					{	
						CLRClassHandler classHandle = (CLRClassHandler)moduleHandle.Children[classList.Current];
						IEnumerator methodList = classHandle.Children.Keys.GetEnumerator();
						
						while (methodList.MoveNext())
						{	
							CLRMethodHandler methodHandle = (CLRMethodHandler)classHandle.Children[methodList.Current];
							// Each method starts with the schema and connection currently shown in
							// the identification control. This overwrites any SchemaName set
							// earlier for that handler.
							methodHandle.DefaultSchemaName = this.clrspIdentificationControl1.SPIDSchemaConnComboBox1.SchemaBoxComboBox.Text;
							methodHandle.SchemaName = methodHandle.DefaultSchemaName;
							methodHandle.CurrentModelConn = this.clrspIdentificationControl1.SPIDSchemaConnComboBox1.CurrentModelConn;
							methodHandle.ConnectionXML = this.clrspIdentificationControl1.SPIDSchemaConnComboBox1.CurrentConnXML;
							IBMVSMethodAnalyzer methodAnalyzer = (IBMVSMethodAnalyzer)methodHandle.Object;
							// When restoring a saved session, IsMethodWanted also copies the saved
							// mapping into the handler. Without this flag, the handler keeps its
							// current IsSelected value.
							if (checkForSelection)
								methodHandle.IsSelected = IsMethodWanted(methodHandle);
							MethodckListBox.Items.Add(methodAnalyzer.Name);
							MethodckListBox.Focus();
							MethodckListBox.Items[counter].Focused = true;
							MethodckListBox.Items[counter].ImageIndex = 0;
							MethodckListBox.Items[counter].StateImageIndex = 0;
							MethodckListBox.Items[counter].Checked = methodHandle.IsSelected;
							m_listOfMethods.Add(counter++,methodHandle);	
						}
					}
				}
			}
			// The flag is cleared before selecting the first item, so SelectedIndexChanged runs
			// and fills the detail fields for it.
			m_ignoreSelectedIndexChange = false;
			if (MethodckListBox.Items.Count != 0)
			{
				MethodckListBox.Focus();
				MethodckListBox.Items[0].Focused = true;
				MethodckListBox.Items[0].Selected = true;
			}
			else
			{
				clearOutTheMethodeSelectionFields();
			}
		}

		/// <summary>
		/// Clears the method detail fields when no method was found.
		/// </summary>
		private void clearOutTheMethodeSelectionFields()
		{
			this.MethodSignatureField.Text = null;
			this.ClassNameTextField.Text = null;
			this.MethodModTextField.Text = null;
			this.MethodLangTextField.Text = null;
		}

		/// <summary>
		/// This method is called wheneve we leave the page.
		/// Basically we exam whether we need to enable/disable the 'next' button or not.
		/// This method is called by runtime when user select next or back button on
		/// wizard.
		/// </summary>
		/// <param name="sender">This widget.</param>
		/// <param name="e">no meaning parameter for this method.</param>
		private void wizard1_AfterPageSelect(object sender, System.EventArgs e)
		{
			
			if (this.wizard1.SelectedPage.Equals(this.ProjectSelectionPage))
			{
				if (this.ProjectSolutionNameTextField.Text != null && this.ProjectSolutionNameTextField.Text.Trim().Length != 0)
				{
					// This message passes an empty solution name as its argument, unlike the one
					// in populateTheProjectListBox.
					if (m_clrManager.ListOfAllProjects == null || m_clrManager.ListOfAllProjects.Count == 0)
					{
						this.wizard1.NextButtonEnabled = false;
						String[] args;
						args = new String[]{""};
						MessageBox.Show(CNLS.loadString("CLR_SLN_HAS_NO_PROJECT",args),CNLS.loadString("CLR_NO_RPOJ_ERROR"));
						return;
					}
				}
				if (m_clrManager.NumSelectedProjects == 0)
				{
					this.wizard1.NextButtonEnabled = false;
					return;
				}
			}
			else if (this.wizard1.SelectedPage.Equals(this.MethodPage))
			{
				if (MethodckListBox.CheckedItems.Count == 0)
				{	
					this.wizard1.NextButtonEnabled = false;
					return;
				}
			}
		}

		/// <summary>
		/// In case of 'modify mode' we would like to make sure that user has a project
		/// associated with this routine, then we cant load the methods that this modify
		/// routine process!
		/// </summary>
		/// <param name="ctl">Control that need the db2 project that we need to check.</param>
		/// <returns></returns>
		private bool checkForDB2ProjectOrFile(Control ctl)
		{
			// A null or blank Text counts as having no project or file. The user is shown an error
			// and false is returned.
			if (ctl.Text == null || ctl.Text.Trim().Length == 0)
			{
				MessageBox.Show(CNLS.loadString("CLR_DB2_NO_PROJ_ERROR"),CNLS.loadString("CLR_NO_DB2_ERR_TITLE"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// This member propertiy repesent the image list that SPID treeview control is using.
		/// This image list is needed to draw the colorful circle or cross!
		/// </summary>
		public ImageList ImgList
		{
			get
			{
				return imageList1;
			}
		}
			
		/// <summary>
		/// This method select the soruce code by the user and then it adds the 
		/// user selection and the Static analyzer against the tree control that
		/// this widget is holding.
		/// 
		/// This method is the one that eventually generates the code of db2 procdure
		/// </summary>
		private void  populateTheMethodTreeControl()
		{
			m_ignoreSelectedIndexChange = true;
			// Clearing the tree drops every node. Only the mappings held by the method and
			// parameter handlers survive a rebuild.
			this.SPIDTree.Nodes.Clear();
			
			Font boldItalicFont = new Font(SPIDTree.Font,FontStyle.Bold | FontStyle.Italic);
			// The tree font is bold italic. Each node gets a regular font unless its constructor
			// already set one, so text that looks different stands out.
			this.SPIDTree.Font = boldItalicFont;
			foreach (Font oldFont in m_treeFonts)
				oldFont.Dispose();
			m_treeFonts.Clear();
			m_treeFonts.Add(boldItalicFont);

			SPIDTree.ImageList = ImgList;
			
			for (int methodCounter = 0; methodCounter < m_listOfMethods.Count;methodCounter++)
			{
				CLRMethodHandler methodHandle = (CLRMethodHandler)m_listOfMethods.GetByIndex(methodCounter);
				
				if (!methodHandle.IsSelected)
					continue;

				IBMVSMethodAnalyzer methodAnalyzer = (IBMVSMethodAnalyzer)methodHandle.Object;
				
				CLRMethodTreeNode methodTreeNode = new CLRMethodTreeNode(methodHandle,methodAnalyzer.Name,clrspIdentificationControl1,clrdbTypeWidget1);
				if (methodTreeNode.NodeFont == null)
				{
					methodTreeNode.NodeFont = new Font(SPIDTree.Font,FontStyle.Regular);
					m_treeFonts.Add(methodTreeNode.NodeFont);
				}
				methodTreeNode.ImagePanel = this.ImagePanel;
				int parentIndex = SPIDTree.Nodes.Add(methodTreeNode);

				IBMVSParamAnalyzer paramAnalyzer = methodAnalyzer.Parameters;
				
				for (int paramCounter = 0; paramCounter < paramAnalyzer.ParameterList.Count;paramCounter++)
				{
					IBMVSParamObject paramObject = (IBMVSParamObject)paramAnalyzer.ParameterList.GetByIndex(paramCounter);
					CLRParameterTreeNode paramTreeNode = new CLRParameterTreeNode(paramObject,paramObject.VSParameter.Name,clrdbTypeWidget1,clrspIdentificationControl1);
					paramTreeNode.ImagePanel = this.ImagePanel;
					if (paramTreeNode.NodeFont == null)
					{
						paramTreeNode.NodeFont = new Font(SPIDTree.Font,FontStyle.Regular);
						m_treeFonts.Add(paramTreeNode.NodeFont);
					}
					SPIDTree.Nodes[parentIndex].Nodes.Add(paramTreeNode);
					
					//Since, this node has contains child nodes and it has already been 
					//appended to the tree string cannot change the node again.
					//So, at the creation of the node time, we make sure the state of
					//the corss or circle(tick)
					//However, this is performed only for the child nodes.
					bool changed = paramObject.IsDB2ParamDifferentThanCLRParam();
					if (changed)
						paramTreeNode.ChangeTheImage(changed,false);
				}
				CLRTreeNode parentNode = (CLRTreeNode)SPIDTree.Nodes[parentIndex];
				parentNode.NotifyOfChildChange(false);
			}
			m_ignoreSelectedIndexChange = false;
			// The first node is selected after the flag is cleared, so AfterSelect shows its
			// details.
			if (SPIDTree.Nodes.Count > 0)
				SPIDTree.SelectedNode = SPIDTree.Nodes[0];
		}

		/// <summary>
		/// Wizard calls this method every time we press back button. The only reason we need this
		/// event is to reset the accept button setting of the wizard, since the summary page
		/// changes it.
		/// </summary>
		/// <param name="sender">always this UIManager</param>
		/// <param name="e">no meaning</param>
		private void wizard1_BackButtonClick(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			this.wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.None;
		}

		private void ProjectSelectionPage_BackButtonClick_1(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
		{
			wizard1.NextButtonEnabled = true;
		}

		private void wizard1_HelpButtonClick(object sender, System.EventArgs e)
		{
			this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point(0,0)));
		}

		protected override void m_wizard_HelpButtonClick(object sender, EventArgs e)
		{
			try
			{
				this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point(0,0)));
			}
			catch 
			{
			}
		}

		private void WelcomePage_Enter(object sender, System.EventArgs e)
		{
			wizard1.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.None;
		}

		/// <summary>
		/// The signature field highlights these words as keywords. The list includes C# and VB
		/// spellings, for example BYREF, BYVAL and SHARED.
		/// </summary>
		public static String[] CLR_METHOD_KEYWORDS = new String[] {"PRIVATE",
																	  "PUBLIC",
																	  "PROTECTED",
																	  "VIRTUAL",
																	  "INT",
																	  "BOOL",
																	  "LONG",
																	  "DOUBLE",
																	  "STRING",
																	  "OUT",
																	  "REF",
																	  "STATIC",
																	  "SHORT",
																	  "INT16",
																	  "INT32",
																	  "INT64",
																	  "SINGLE",
																	  "DECIMAL",
																	  "TIME",
																	  "DATETIME",
																	  "BYTE[]",
																	  "[]",
																	  "BYTE",
																	  "TIMESPAN",
																	  "VOID",
																	  "BYREF",
																	  "BYVALUE",
																	  "SYSTEM.STRING",
																	  "SYSTEM.INT",
																	  "SYSTEM.BOOL",
																	  "BYVAL",
																	  "SYSTEM.BOOLEAN",
																	  "SYSTEM.SHORT",
																	  "SYSTEM.INT16",
																	  "SYSTEM.INT64",
																	  "SYSTEM.INT32",
																	  "SYSTEM.DECIMAL",
																	  "SYSTEM.TIME",
																  "SYSTEM.DATETIME",
																	  "SYSTEM.DOUBLE",
																	  "SYSTEM.SINGLE",
																	  "SYSTEM.DATETIME",
																	  "SYSTEM.TIMESPAN",
																	  "SYSTEM.DATE",
																	  "SYSTEM.BYTE",
																	  "SHARED"};
	}
}
