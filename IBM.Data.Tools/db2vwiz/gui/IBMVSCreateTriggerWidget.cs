/*
 * Builds a seven-page wizard for defining a DB2 trigger and moves its settings between the
 * controls and an XML model. InitializeTheMasterDomModel creates the nodes, and
 * InitializeTheChildren fills the schema lists and sets defaults. Changing the table schema
 * reloads the table list, and selecting a table reloads the column list. ToXML stores identifiers
 * in parsed form and wraps a bare condition in a WHEN clause; FromXML reverses both and re-checks
 * the stored update columns by name. IsOkToExit blocks finishing until three fields are filled,
 * and the summary and generated-code view read straight from the controls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vwiz.gui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// <summary>
	/// The pages of the create trigger wizard (IBMVSDB2TriggerWizard): the trigger's schema and
	/// name and the table or view it belongs to; its time, event, update columns and granularity;
	/// the transition names, the condition and the triggered action; then script options, project
	/// selection and summary. ToXML writes the nodes IBMVSTriggerCodeGenerator reads (TRIGGER_SCHEMA,
	/// TRIGGER_NAME, SCHEMA_NAME, TABLE_NAME, TIME_TO_TRIGGER_ACTION, EVENT_TO_TRIGGER_ACTION,
	/// UPDATE_COLUMNS, FREQUENCY_TO_TRIGGER_ACTION, TRIGGER_MODE, OLD_REFERENCE, NEW_REFERENCE,
	/// TABLEORVIEW_CONDITION_STMT, TRIGGER_ACTION_STMT, TRIGGER_COMMENT), identifiers in their
	/// parsed form as the other wizards store them.
	/// </summary>
	public class IBMVSCreateTriggerWidget : IBMVSWizBaseUIManager
	{
		/// <summary>
		/// Written into the name box by InitializeTheChildren; a loaded model or the user replaces
		/// it.
		/// </summary>
		private const string DEFAULT_TRIGGER_NAME = "TRIGGER1";

		/// <summary>
		/// The table (or view) and its schema the wizard starts on, when it is started from a
		/// table or view node.
		/// </summary>
		public string PreSelectedTableName;
		/// <summary>
		/// Read only in InitializeTheChildren, so both must be set before it runs; a null or blank
		/// value leaves the combo boxes' own selection.
		/// </summary>
		public string PreSelectedTableSchemaName;

		/// <summary>
		/// The server platform of the connection (e.g. OS390); the code generator spells the
		/// transition tables by it.
		/// </summary>
		public string m_dbplatform = "";

		/// <summary>
		/// The live connection the wizard is started on (from Server Explorer); when set, the
		/// tables of a schema are read through it.
		/// </summary>
		public IBM.Data.Tools.Provider.Common.VSConnection VsConnInst;

		/// <summary>
		/// Maps each table name shown in tableNameComboBox to its TableObject, so
		/// populateTheColumnList can find the columns from the box's text. Its keys are also used
		/// to skip a name that was already added.
		/// </summary>
		private SortedList m_listOfTables = new SortedList();
		/// <summary>
		/// Rebuilt on each IsOkToExit call, with one asterisk-marked label line per missing field.
		/// </summary>
		private string m_requiredFields = "";

		private ActiproSoftware.Wizard.Wizard wizard1;
		private ActiproSoftware.Wizard.WizardWelcomePage welcomePage;
		private Label welcomeTitleLabel;
		private Label welcomeDescriptionLabel;
		private Label welcomeFooterLabel;

		private ActiproSoftware.Wizard.WizardPage identificationPage;
		private Label triggerSchemaLabel;
		private DB2SchemaConnComboBox triggerSchemaComboBox;
		private Label triggerNameLabel;
		private TextBox triggerNameTextBox;
		private Label tableSchemaLabel;
		private DB2SchemaConnComboBox tableSchemaComboBox;
		private Label tableNameLabel;
		private ComboBox tableNameComboBox;
		private Label commentLabel;
		private TextBox commentTextBox;

		private ActiproSoftware.Wizard.WizardPage eventPage;
		private Label timeLabel;
		private ComboBox timeComboBox;
		private Label eventLabel;
		private ComboBox eventComboBox;
		private Label frequencyLabel;
		private ComboBox frequencyComboBox;
		private Label updateColumnsLabel;
		private CheckedListBox updateColumnsListBox;

		private ActiproSoftware.Wizard.WizardPage actionPage;
		private Label oldReferenceLabel;
		private TextBox oldReferenceTextBox;
		private Label newReferenceLabel;
		private TextBox newReferenceTextBox;
		private Label conditionLabel;
		private TextBox conditionTextBox;
		private Label actionLabel;
		private TextBox actionTextBox;

		private ActiproSoftware.Wizard.WizardPage scriptOptionsPage;
		private IBMVSScriptOptionsWidget wizScriptOptionsPage;
		private ActiproSoftware.Wizard.WizardPage projectSelectionPage;
		private IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget;
		private ActiproSoftware.Wizard.WizardPage summaryPage;
		private IBMVSSummaryPageWidget summaryPageWidget;

		/// <summary>
		/// Nothing here assigns it, so Dispose only forwards to the base class.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IBMVSCreateTriggerWidget()
		{
			InitializeComponent();
			// Names the root element of this wizard's XML description, under which the relative
			// node names used in ToXML and FromXML are looked up.
			XMLManagerRootTagName = "TRIGGER_WIZ_DESC";
		}

		/// <summary>
		/// Whether the hosting window may close: the manager's OkToShutDown, which the hoster
		/// form's Closing handler asks.
		/// </summary>
		public bool CloseWindow
		{
			get { return OkToShutDown; }
			set { OkToShutDown = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// layoutLabelAndField gives every field a height of 21. The update column list and the
		/// action box get their 100-pixel height only because their Size is set after that call.
		/// The handlers for table schema, table name and event changes are hooked up here.
		/// </summary>
		private void InitializeComponent()
		{
			ActiproSoftware.Wizard.WindowsClassicWizardRenderer renderer = new ActiproSoftware.Wizard.WindowsClassicWizardRenderer();
			this.wizard1 = new ActiproSoftware.Wizard.Wizard();
			this.welcomePage = new ActiproSoftware.Wizard.WizardWelcomePage();
			this.welcomeTitleLabel = new Label();
			this.welcomeDescriptionLabel = new Label();
			this.welcomeFooterLabel = new Label();
			this.identificationPage = new ActiproSoftware.Wizard.WizardPage();
			this.triggerSchemaLabel = new Label();
			this.triggerSchemaComboBox = new DB2SchemaConnComboBox();
			this.triggerNameLabel = new Label();
			this.triggerNameTextBox = new TextBox();
			this.tableSchemaLabel = new Label();
			this.tableSchemaComboBox = new DB2SchemaConnComboBox();
			this.tableNameLabel = new Label();
			this.tableNameComboBox = new ComboBox();
			this.commentLabel = new Label();
			this.commentTextBox = new TextBox();
			this.eventPage = new ActiproSoftware.Wizard.WizardPage();
			this.timeLabel = new Label();
			this.timeComboBox = new ComboBox();
			this.eventLabel = new Label();
			this.eventComboBox = new ComboBox();
			this.frequencyLabel = new Label();
			this.frequencyComboBox = new ComboBox();
			this.updateColumnsLabel = new Label();
			this.updateColumnsListBox = new CheckedListBox();
			this.actionPage = new ActiproSoftware.Wizard.WizardPage();
			this.oldReferenceLabel = new Label();
			this.oldReferenceTextBox = new TextBox();
			this.newReferenceLabel = new Label();
			this.newReferenceTextBox = new TextBox();
			this.conditionLabel = new Label();
			this.conditionTextBox = new TextBox();
			this.actionLabel = new Label();
			this.actionTextBox = new TextBox();
			this.scriptOptionsPage = new ActiproSoftware.Wizard.WizardPage();
			this.wizScriptOptionsPage = new IBMVSScriptOptionsWidget();
			this.projectSelectionPage = new ActiproSoftware.Wizard.WizardPage();
			this.ibmvsdB2SelectProjWidget = new IBMVSDB2SelectProjWidget();
			this.summaryPage = new ActiproSoftware.Wizard.WizardPage();
			this.summaryPageWidget = new IBMVSSummaryPageWidget();
			((System.ComponentModel.ISupportInitialize)(this.wizard1)).BeginInit();
			this.SuspendLayout();
			// 
			// welcomePage
			// 
			this.welcomePage.BackColor = System.Drawing.SystemColors.Window;
			this.welcomePage.Controls.Add(this.welcomeTitleLabel);
			this.welcomePage.Controls.Add(this.welcomeDescriptionLabel);
			this.welcomePage.Controls.Add(this.welcomeFooterLabel);
			this.welcomePage.IsInteriorPage = false;
			this.welcomePage.Name = "welcomePage";
			this.welcomePage.PageTitleBarText = "Create Trigger Wizard";
			this.welcomeTitleLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
			this.welcomeTitleLabel.Location = new System.Drawing.Point(16, 12);
			this.welcomeTitleLabel.Name = "welcomeTitleLabel";
			this.welcomeTitleLabel.Size = new System.Drawing.Size(560, 55);
			this.welcomeTitleLabel.Text = "Welcome to the Create Trigger wizard";
			this.welcomeDescriptionLabel.Location = new System.Drawing.Point(16, 83);
			this.welcomeDescriptionLabel.Name = "welcomeDescriptionLabel";
			this.welcomeDescriptionLabel.Size = new System.Drawing.Size(560, 120);
			this.welcomeDescriptionLabel.Text = "This wizard will help you create a trigger on a table or a view in a DB2 database: when it fires (before, after or instead of an insert, update or delete), for each row or each statement, and the SQL it runs.";
			this.welcomeFooterLabel.Location = new System.Drawing.Point(16, 344);
			this.welcomeFooterLabel.Name = "welcomeFooterLabel";
			this.welcomeFooterLabel.Size = new System.Drawing.Size(560, 16);
			this.welcomeFooterLabel.Text = "To continue, click Next.";
			// 
			// identificationPage
			// 
			this.identificationPage.Controls.Add(this.triggerSchemaLabel);
			this.identificationPage.Controls.Add(this.triggerSchemaComboBox);
			this.identificationPage.Controls.Add(this.triggerNameLabel);
			this.identificationPage.Controls.Add(this.triggerNameTextBox);
			this.identificationPage.Controls.Add(this.tableSchemaLabel);
			this.identificationPage.Controls.Add(this.tableSchemaComboBox);
			this.identificationPage.Controls.Add(this.tableNameLabel);
			this.identificationPage.Controls.Add(this.tableNameComboBox);
			this.identificationPage.Controls.Add(this.commentLabel);
			this.identificationPage.Controls.Add(this.commentTextBox);
			this.identificationPage.Name = "identificationPage";
			this.identificationPage.PageCaption = "Trigger Identification";
			this.identificationPage.PageDescription = "Name the trigger and the table or view it is defined on.";
			this.identificationPage.PageTitleBarText = "Trigger Identification";
			this.identificationPage.Visible = false;
			layoutLabelAndField(this.triggerSchemaLabel, "Trigger schema", this.triggerSchemaComboBox, 0);
			layoutLabelAndField(this.triggerNameLabel, "Trigger name", this.triggerNameTextBox, 1);
			layoutLabelAndField(this.tableSchemaLabel, "Table or view schema", this.tableSchemaComboBox, 2);
			layoutLabelAndField(this.tableNameLabel, "Table or view name", this.tableNameComboBox, 3);
			layoutLabelAndField(this.commentLabel, "Comment", this.commentTextBox, 4);
			this.tableNameComboBox.SelectedIndexChanged += new System.EventHandler(this.tableNameComboBox_SelectedIndexChanged);
			this.tableSchemaComboBox.OnDB2SchemaChanged += new DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.tableSchemaComboBox_OnDB2SchemaChanged);
			// 
			// eventPage
			// 
			this.eventPage.Controls.Add(this.timeLabel);
			this.eventPage.Controls.Add(this.timeComboBox);
			this.eventPage.Controls.Add(this.eventLabel);
			this.eventPage.Controls.Add(this.eventComboBox);
			this.eventPage.Controls.Add(this.frequencyLabel);
			this.eventPage.Controls.Add(this.frequencyComboBox);
			this.eventPage.Controls.Add(this.updateColumnsLabel);
			this.eventPage.Controls.Add(this.updateColumnsListBox);
			this.eventPage.Name = "eventPage";
			this.eventPage.PageCaption = "Trigger Event";
			this.eventPage.PageDescription = "Specify when the trigger fires and how often its action runs.";
			this.eventPage.PageTitleBarText = "Trigger Event";
			this.eventPage.Visible = false;
			layoutLabelAndField(this.timeLabel, "Trigger time", this.timeComboBox, 0);
			layoutLabelAndField(this.eventLabel, "Trigger event", this.eventComboBox, 1);
			layoutLabelAndField(this.frequencyLabel, "Trigger granularity", this.frequencyComboBox, 2);
			layoutLabelAndField(this.updateColumnsLabel, "Columns whose update fires the trigger (none: any column)", this.updateColumnsListBox, 3);
			this.timeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.timeComboBox.Items.AddRange(new object[] { "NO CASCADE BEFORE", "AFTER", "INSTEAD OF" });
			this.eventComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.eventComboBox.Items.AddRange(new object[] { "INSERT", "UPDATE", "DELETE" });
			this.eventComboBox.SelectedIndexChanged += new System.EventHandler(this.eventComboBox_SelectedIndexChanged);
			this.frequencyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.frequencyComboBox.Items.AddRange(new object[] { "FOR EACH ROW", "FOR EACH STATEMENT" });
			this.updateColumnsListBox.CheckOnClick = true;
			this.updateColumnsListBox.Size = new System.Drawing.Size(560, 100);
			// 
			// actionPage
			// 
			this.actionPage.Controls.Add(this.oldReferenceLabel);
			this.actionPage.Controls.Add(this.oldReferenceTextBox);
			this.actionPage.Controls.Add(this.newReferenceLabel);
			this.actionPage.Controls.Add(this.newReferenceTextBox);
			this.actionPage.Controls.Add(this.conditionLabel);
			this.actionPage.Controls.Add(this.conditionTextBox);
			this.actionPage.Controls.Add(this.actionLabel);
			this.actionPage.Controls.Add(this.actionTextBox);
			this.actionPage.Name = "actionPage";
			this.actionPage.PageCaption = "Trigger Action";
			this.actionPage.PageDescription = "Name the old and new rows or tables, and enter the condition and the SQL the trigger runs.";
			this.actionPage.PageTitleBarText = "Trigger Action";
			this.actionPage.Visible = false;
			layoutLabelAndField(this.oldReferenceLabel, "Correlation name for the old rows", this.oldReferenceTextBox, 0);
			layoutLabelAndField(this.newReferenceLabel, "Correlation name for the new rows", this.newReferenceTextBox, 1);
			layoutLabelAndField(this.conditionLabel, "Condition (WHEN clause, optional)", this.conditionTextBox, 2);
			layoutLabelAndField(this.actionLabel, "Triggered action (an SQL statement, or BEGIN ATOMIC ... END)", this.actionTextBox, 3);
			this.actionTextBox.Multiline = true;
			this.actionTextBox.AcceptsReturn = true;
			this.actionTextBox.ScrollBars = ScrollBars.Vertical;
			this.actionTextBox.Size = new System.Drawing.Size(560, 100);
			// 
			// scriptOptionsPage
			// 
			this.scriptOptionsPage.Controls.Add(this.wizScriptOptionsPage);
			this.scriptOptionsPage.Name = "scriptOptionsPage";
			this.scriptOptionsPage.PageCaption = "Script Options";
			this.scriptOptionsPage.PageDescription = "Specify files that contain script fragments that you want to insert in the generated trigger script.";
			this.scriptOptionsPage.Visible = false;
			this.wizScriptOptionsPage.Location = new System.Drawing.Point(0, 0);
			this.wizScriptOptionsPage.Name = "wizScriptOptionsPage";
			this.wizScriptOptionsPage.Size = new System.Drawing.Size(560, 240);
			this.wizScriptOptionsPage.XMLManagerRootTagName = "SCRIPT_DDL_USER_OPTIONS";
			// 
			// projectSelectionPage
			// 
			this.projectSelectionPage.Controls.Add(this.ibmvsdB2SelectProjWidget);
			this.projectSelectionPage.Name = "projectSelectionPage";
			this.projectSelectionPage.PageCaption = "Project Selection";
			this.projectSelectionPage.Visible = false;
			this.ibmvsdB2SelectProjWidget.Location = new System.Drawing.Point(0, 0);
			this.ibmvsdB2SelectProjWidget.Name = "ibmvsdB2SelectProjWidget";
			this.ibmvsdB2SelectProjWidget.Size = new System.Drawing.Size(560, 240);
			// 
			// summaryPage
			// 
			this.summaryPage.Controls.Add(this.summaryPageWidget);
			this.summaryPage.Name = "summaryPage";
			this.summaryPage.PageCaption = "Summary";
			this.summaryPage.PageDescription = "The trigger settings you have specified are summarized here. When you click Finish the wizard creates the trigger script. To change a setting, click Back.";
			this.summaryPage.PageTitleBarText = "Summary";
			this.summaryPage.Visible = false;
			this.summaryPageWidget.Location = new System.Drawing.Point(0, 0);
			this.summaryPageWidget.Name = "summaryPageWidget";
			this.summaryPageWidget.Size = new System.Drawing.Size(560, 264);
			// 
			// wizard1
			// 
			this.wizard1.Dock = DockStyle.Fill;
			this.wizard1.FinishButtonDistinct = true;
			this.wizard1.Name = "wizard1";
			this.wizard1.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] {
				this.welcomePage,
				this.identificationPage,
				this.eventPage,
				this.actionPage,
				this.scriptOptionsPage,
				this.projectSelectionPage,
				this.summaryPage});
			renderer.WizardPageCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			renderer.WizardPageDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.wizard1.Renderer = renderer;
			this.wizard1.Size = new System.Drawing.Size(602, 448);
			this.wizard1.TabIndex = 0;
			// 
			// IBMVSCreateTriggerWidget
			// 
			this.Controls.Add(this.wizard1);
			this.Name = "IBMVSCreateTriggerWidget";
			this.Size = new System.Drawing.Size(602, 448);
			((System.ComponentModel.ISupportInitialize)(this.wizard1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Places a label and its field as row 'row' of a page, 48 pixels a row.
		/// </summary>
		private static void layoutLabelAndField(Label label, string text, Control field, int row)
		{
			// Each row takes 48 pixels, with the field 18 pixels below its label. Row 3, for
			// example, puts the label at y=144 and the field at y=162, and gives them tab indices
			// 6 and 7.
			label.Location = new System.Drawing.Point(0, row * 48);
			label.Size = new System.Drawing.Size(560, 16);
			label.Text = text;
			label.TabIndex = row * 2;
			field.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			field.Location = new System.Drawing.Point(0, row * 48 + 18);
			field.Size = new System.Drawing.Size(560, 21);
			field.TabIndex = row * 2 + 1;
			// Gives each field the same spoken name as its visible label.
			field.AccessibleName = text;
		}

		protected override void InitializeTheMasterDomModel(string xPath)
		{
			// Creates the nodes that ToXML and FromXML address by relative path and that the code
			// generator reads.
			CreateAndAppendNode("TRIGGER_SCHEMA", null);
			CreateAndAppendNode("TRIGGER_NAME", null);
			CreateAndAppendNode("SCHEMA_NAME", null);
			CreateAndAppendNode("TABLE_NAME", null);
			CreateAndAppendNode("TIME_TO_TRIGGER_ACTION", null);
			CreateAndAppendNode("EVENT_TO_TRIGGER_ACTION", null);
			CreateAndAppendNode("UPDATE_COLUMNS", null);
			CreateAndAppendNode("FREQUENCY_TO_TRIGGER_ACTION", null);
			CreateAndAppendNode("TRIGGER_MODE", null);
			CreateAndAppendNode("OLD_REFERENCE", null);
			CreateAndAppendNode("NEW_REFERENCE", null);
			CreateAndAppendNode("TABLEORVIEW_CONDITION_STMT", null);
			CreateAndAppendNode("TRIGGER_ACTION_STMT", null);
			CreateAndAppendNode("TRIGGER_COMMENT", null);
			// Records whether the project selection page is shown ("YES" or "NO"); ToXML writes it
			// and FromXML reads it.
			CreateAndAppendNode("PROJECTSELECTION_PAGE", null);
		}

		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			IBM.Data.Tools.db2vcnui.HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.trigger");
			// GetCode, used by the generated-code view, runs through this generator.
			CodeGenerator = new IBMVSTriggerCodeGenerator();

			XmlNode connNode = GetXmlNodeRelative("DATACONNECTION");
			// The platform is read only when the DATACONNECTION node exists and carries the
			// platform attribute; otherwise m_dbplatform stays empty.
			if (connNode != null && connNode.Attributes[db2vcxml.CacheElem.DBPLATFORMNAME.ToString()] != null)
			{
				m_dbplatform = db2vcxml.XmlObjectUtil.getPlatformNameFromNode(connNode);
			}
			triggerNameTextBox.MaxLength = GUtilities.GetTheDefaultSQLIdentifierLength(DataConnectionXML);
			triggerNameTextBox.Text = DEFAULT_TRIGGER_NAME;

			// Selecting INSERT raises eventComboBox_SelectedIndexChanged. At startup this leaves
			// the update column list and the old-row name disabled and the new-row name enabled.
			timeComboBox.SelectedItem = "AFTER";
			eventComboBox.SelectedItem = "INSERT";
			frequencyComboBox.SelectedItem = "FOR EACH ROW";

			// Both schema lists are filled before the preselection below, so its Contains checks
			// see the loaded schemas.
			triggerSchemaComboBox.PopulateTheSchemaComboBox(DataConnectionXML);
			tableSchemaComboBox.PopulateTheSchemaComboBox(DataConnectionXML);

			// Started from a table or view: its schema and name are chosen; the trigger goes into
			// the same schema.
			if (PreSelectedTableSchemaName != null && PreSelectedTableSchemaName.Trim().Length != 0)
			{
				// A schema missing from the list is added first, so assigning DB2SchemaName has an
				// entry to select.
				if (!tableSchemaComboBox.SchemaBoxComboBox.Items.Contains(PreSelectedTableSchemaName))
					tableSchemaComboBox.AddSchema(PreSelectedTableSchemaName);
				tableSchemaComboBox.DB2SchemaName = PreSelectedTableSchemaName;
				if (!triggerSchemaComboBox.SchemaBoxComboBox.Items.Contains(PreSelectedTableSchemaName))
					triggerSchemaComboBox.AddSchema(PreSelectedTableSchemaName);
				triggerSchemaComboBox.DB2SchemaName = PreSelectedTableSchemaName;
			}
			// Reloads the tables for whatever schema is now chosen, selecting the first one if
			// any.
			populateTheTableComboBox();
			if (PreSelectedTableName != null && PreSelectedTableName.Trim().Length != 0)
			{
				// If no entry equals the formatted name, it is appended so it can still be
				// selected; its columns are then found only if m_listOfTables has it.
				string t = Utilities.FormatUserIdentifier(PreSelectedTableName);
				if (!tableNameComboBox.Items.Contains(t))
					tableNameComboBox.Items.Add(t);
				tableNameComboBox.SelectedItem = t;
			}

			// Checks the generate-drop-statement option by default.
			wizScriptOptionsPage.GenDropStmnt.Checked = true;
		}

		public override void NLSize()
		{
			wizard1.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
			wizard1.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
			wizard1.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
			wizard1.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
			wizard1.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");
			foreach (ActiproSoftware.Wizard.WizardPage page in wizard1.Pages)
			{
				// Each page's accessible name and description are copied from its caption and
				// description.
				page.AccessibleName = page.PageCaption;
				page.AccessibleDescription = page.PageDescription;
			}
		}

		#region Tables and columns
		private void tableSchemaComboBox_OnDB2SchemaChanged(object sender, string schemaName)
		{
			// Any schema change reloads the tables, which also clears the column list.
			populateTheTableComboBox();
		}

		/// <summary>
		/// The tables and then the views of the chosen schema (a trigger INSTEAD OF is defined on
		/// a view); on a live connection its tables, as the index wizard reads them.
		/// </summary>
		private void populateTheTableComboBox()
		{
			// Clears everything first, so a table or columns from the previous schema cannot stay
			// selected.
			tableNameComboBox.Items.Clear();
			tableNameComboBox.Text = null;
			updateColumnsListBox.Items.Clear();
			m_listOfTables.Clear();

			// On a live connection only the tables read through it are listed; otherwise the
			// cached tables are listed first, then the views.
			SortedList[] lists = VsConnInst != null
				? new SortedList[] { tableSchemaComboBox.GetVSSchemaTables(VsConnInst) }
				: new SortedList[] { tableSchemaComboBox.SchemaTables, tableSchemaComboBox.SchemaViews };
			foreach (SortedList list in lists)
			{
				if (list == null)
					continue;
				for (int indx = 0; indx < list.Count; indx++)
				{
					TableObject table = (TableObject)list.GetByIndex(indx);
					// Unnamed entries are skipped. Because the tables are read first, a view with
					// a table's name is listed once, as the table.
					if (table.Name == null || m_listOfTables.Contains(table.Name))
						continue;
					tableNameComboBox.Items.Add(table.Name);
					m_listOfTables.Add(table.Name, table);
				}
			}
			// Selecting index 0 raises SelectedIndexChanged, which fills the columns; with no
			// tables the box and the column list stay empty.
			if (tableNameComboBox.Items.Count != 0)
				tableNameComboBox.SelectedIndex = 0;
		}

		private void tableNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			populateTheColumnList();
		}

		private void populateTheColumnList()
		{
			updateColumnsListBox.Items.Clear();
			// Looks up by the box's text. A name added by preselection or FromXML that is not in
			// m_listOfTables gives null, so the column list stays empty.
			TableObject table = (TableObject)m_listOfTables[tableNameComboBox.Text];
			if (table == null)
				return;
			for (int indx = 0; indx < table.Columns.Count; indx++)
			{
				// ToXML casts each checked item to string, and FromXML finds items by their
				// formatted name.
				updateColumnsListBox.Items.Add(table.Columns.GetByIndex(indx));
			}
		}

		/// <summary>
		/// Update columns are asked only for UPDATE; an INSERT has no old rows and a DELETE no new
		/// ones.
		/// </summary>
		private void eventComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// UPDATE enables all three fields, INSERT disables only the old-row name, and DELETE
			// disables only the new-row name. With nothing selected, both names are enabled and
			// the columns are disabled.
			string ev = (string)eventComboBox.SelectedItem;
			updateColumnsListBox.Enabled = "UPDATE".Equals(ev);
			oldReferenceTextBox.Enabled = !"INSERT".Equals(ev);
			newReferenceTextBox.Enabled = !"DELETE".Equals(ev);
		}
		#endregion

		#region XML
		public override void ToXML()
		{
			// Without a model there is nowhere to write, so nothing is stored.
			if (MasterModelDOM == null)
				return;
			// The child pages write their own parts of the model first.
			wizScriptOptionsPage.ToXML();
			summaryPageWidget.ToXML();
			ibmvsdB2SelectProjWidget.ToXML();
			SetXmlNodeValueRelative("PROJECTSELECTION_PAGE", HideDB2ProjSelPage ? "NO" : "YES");

			// Identifiers are stored in parsed form; FromXML applies FormatModelIdentifier to turn
			// them back into display form.
			SetXmlNodeValueRelative("TRIGGER_SCHEMA", Utilities.ParseUserIdentifier(triggerSchemaComboBox.DB2SchemaName));
			SetXmlNodeValueRelative("TRIGGER_NAME", Utilities.ParseUserIdentifier(triggerNameTextBox.Text));
			SetXmlNodeValueRelative("SCHEMA_NAME", Utilities.ParseUserIdentifier(tableSchemaComboBox.DB2SchemaName));
			SetXmlNodeValueRelative("TABLE_NAME", Utilities.ParseUserIdentifier(tableNameComboBox.Text));
			SetXmlNodeValueRelative("TIME_TO_TRIGGER_ACTION", timeComboBox.Text);
			SetXmlNodeValueRelative("EVENT_TO_TRIGGER_ACTION", eventComboBox.Text);
			SetXmlNodeValueRelative("FREQUENCY_TO_TRIGGER_ACTION", frequencyComboBox.Text);
			SetXmlNodeValueRelative("TRIGGER_MODE", "DB2SQL");
			// A disabled box stores an empty string, so a name typed before the event was changed
			// is not written.
			SetXmlNodeValueRelative("OLD_REFERENCE", oldReferenceTextBox.Enabled ? oldReferenceTextBox.Text.Trim() : "");
			SetXmlNodeValueRelative("NEW_REFERENCE", newReferenceTextBox.Enabled ? newReferenceTextBox.Text.Trim() : "");
			// The generator writes the stored text as the whole WHEN clause; the box holds the condition,
			// or the clause itself as the box's label names it.
			string condition = conditionTextBox.Text.Trim();
			// "NEW.QTY > 0" is stored as "WHEN (NEW.QTY > 0)", while "when x > 0" is kept as typed
			// and an empty box stays empty. Because of \b, "WHENEVER" is not treated as a clause
			// and gets wrapped.
			SetXmlNodeValueRelative("TABLEORVIEW_CONDITION_STMT", condition.Length == 0 || Regex.IsMatch(condition, @"^WHEN\b", RegexOptions.IgnoreCase) ? condition : "WHEN (" + condition + ")");
			SetXmlNodeValueRelative("TRIGGER_ACTION_STMT", actionTextBox.Text.Trim());
			// The comment is stored untrimmed and unparsed.
			SetXmlNodeValueRelative("TRIGGER_COMMENT", commentTextBox.Text);

			// One COLUMN element with a name attribute for each checked column of an UPDATE
			// trigger.
			XmlNode columns = GetXmlNodeRelative("UPDATE_COLUMNS");
			// Removes the COLUMN elements from an earlier call, so calling ToXML again does not
			// duplicate them.
			columns.RemoveAll();
			// Only an UPDATE trigger writes columns; with none checked the node stays empty, which
			// the page label describes as any column.
			if (updateColumnsListBox.Enabled)
			{
				foreach (object col in updateColumnsListBox.CheckedItems)
				{
					XmlElement column = (XmlElement)CreateAndAppendNode("COLUMN", columns);
					column.SetAttribute("name", Utilities.ParseUserIdentifier((string)col));
				}
			}
		}

		public override void FromXML()
		{
			wizScriptOptionsPage.FromXML();
			ibmvsdB2SelectProjWidget.FromXML();
			string projPage = GetXmlNodeValueRelative("PROJECTSELECTION_PAGE");
			// Only "YES", in any case, shows the project page; any other value leaves
			// HideDB2ProjSelPage unchanged.
			if (projPage != null && projPage.ToUpperInvariant() == "YES")
				HideDB2ProjSelPage = false;

			triggerSchemaComboBox.DB2SchemaName = Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("TRIGGER_SCHEMA"));
			triggerNameTextBox.Text = Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("TRIGGER_NAME"));
			tableSchemaComboBox.DB2SchemaName = Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("SCHEMA_NAME"));
			string table = Utilities.FormatModelIdentifier(GetXmlNodeValueRelative("TABLE_NAME"));
			// A stored table missing from the list is added so the selection can take. Selecting a
			// known table loads its columns here, before the COLUMN loop below needs them.
			if (table != null && table.Length != 0 && !tableNameComboBox.Items.Contains(table))
				tableNameComboBox.Items.Add(table);
			tableNameComboBox.SelectedItem = table;
			timeComboBox.SelectedItem = GetXmlNodeValueRelative("TIME_TO_TRIGGER_ACTION");
			eventComboBox.SelectedItem = GetXmlNodeValueRelative("EVENT_TO_TRIGGER_ACTION");
			frequencyComboBox.SelectedItem = GetXmlNodeValueRelative("FREQUENCY_TO_TRIGGER_ACTION");
			oldReferenceTextBox.Text = GetXmlNodeValueRelative("OLD_REFERENCE");
			newReferenceTextBox.Text = GetXmlNodeValueRelative("NEW_REFERENCE");
			string condition = GetXmlNodeValueRelative("TABLEORVIEW_CONDITION_STMT");
			// Reverses the wrapping done by ToXML: Substring(6, length - 7) turns "WHEN (NEW.QTY >
			// 0)" back into "NEW.QTY > 0". A clause typed as "WHEN x > 0" is shown whole.
			conditionTextBox.Text = condition.StartsWith("WHEN (") && condition.EndsWith(")") ? condition.Substring(6, condition.Length - 7) : condition;
			actionTextBox.Text = GetXmlNodeValueRelative("TRIGGER_ACTION_STMT");
			commentTextBox.Text = GetXmlNodeValueRelative("TRIGGER_COMMENT");

			XmlNode columns = GetXmlNodeRelative("UPDATE_COLUMNS");
			if (columns == null)
				return;
			foreach (XmlNode col in columns.SelectNodes("COLUMN"))
			{
				XmlAttribute name = col.Attributes["name"];
				if (name == null)
					continue;
				// Matches on the formatted name; a stored column missing from the current list is
				// ignored.
				int indx = updateColumnsListBox.Items.IndexOf(Utilities.FormatModelIdentifier(name.Value));
				if (indx >= 0)
					updateColumnsListBox.SetItemChecked(indx, true);
			}
		}
		#endregion

		#region Summary and validation
		public override void UpdateSummary(IBMVSWidgetCore summaryPage)
		{
			// Each row is captioned with its field's label. The row names, the condition and the
			// update columns are not listed.
			summaryPageWidget.PopulateTheListView(triggerSchemaLabel.Text, triggerSchemaComboBox.DB2SchemaName);
			summaryPageWidget.PopulateTheListView(triggerNameLabel.Text, triggerNameTextBox.Text);
			summaryPageWidget.PopulateTheListView(tableSchemaLabel.Text, tableSchemaComboBox.DB2SchemaName);
			summaryPageWidget.PopulateTheListView(tableNameLabel.Text, tableNameComboBox.Text);
			summaryPageWidget.PopulateTheListView(timeLabel.Text, timeComboBox.Text);
			summaryPageWidget.PopulateTheListView(eventLabel.Text, eventComboBox.Text);
			summaryPageWidget.PopulateTheListView(frequencyLabel.Text, frequencyComboBox.Text);
			summaryPageWidget.PopulateTheListView(actionLabel.Text, actionTextBox.Text);
			summaryPageWidget.PopulateTheListView(commentLabel.Text, commentTextBox.Text);
		}

		/// <summary>
		/// The trigger name, the table and the triggered action are required; a missing one is
		/// named in the message and its page is shown.
		/// </summary>
		public override bool IsOkToExit()
		{
			// The fields are checked in page order, so firstPage ends up as the earliest page with
			// a gap. An empty name and an empty action, for example, list both fields but show the
			// identification page.
			m_requiredFields = "";
			ActiproSoftware.Wizard.WizardPage firstPage = null;
			if (triggerNameTextBox.Text.Trim().Length == 0)
				firstPage = addRequiredField(triggerNameLabel, identificationPage, firstPage);
			if (tableNameComboBox.Text.Trim().Length == 0)
				firstPage = addRequiredField(tableNameLabel, identificationPage, firstPage);
			if (actionTextBox.Text.Trim().Length == 0)
				firstPage = addRequiredField(actionLabel, actionPage, firstPage);
			if (firstPage == null)
				return true;
			MessageBox.Show(CNLS.loadString("FINAL_ERRORMESSAGE_TEXT") + "\r\n" + m_requiredFields,
				CNLS.loadString("FINAL_ERRORMESSAGE_CAPTION"));
			wizard1.SelectedPage = firstPage;
			// Keeps the manager's step number in line with the page the wizard just jumped to.
			WizardStepNumber = wizard1.SelectedIndex;
			return false;
		}

		private ActiproSoftware.Wizard.WizardPage addRequiredField(Label label, ActiproSoftware.Wizard.WizardPage page, ActiproSoftware.Wizard.WizardPage firstPage)
		{
			// The label text goes through GUtilities.replaceAmpersand before it is added. Once a
			// first page is set it is returned unchanged.
			m_requiredFields += "*" + GUtilities.replaceAmpersand(label.Text) + "\r\n";
			return firstPage == null ? page : firstPage;
		}

		protected override string SummaryPageShowGeneratedCodeClick(out string title, out string statusBarNameOfCode)
		{
			title = CNLS.loadString("GENERATED_CODE");
			// The status bar shows the name box text as typed, not in parsed form.
			statusBarNameOfCode = triggerNameTextBox.Text;
			return this.GetCode();
		}
		#endregion
	}
}
