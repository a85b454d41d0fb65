/*
 * Fills a multi-page table wizard with localized texts and accessible names, sets up its controls,
 * and writes what the user entered into XML nodes. Initialize2 limits name fields to the
 * connection's identifier lengths, resets the static key and column counters, and gives the table
 * a default name. It also lists the server's tablespaces, wires the LostFocus handlers, and
 * creates the dialogs and SortedList collections that later handlers and ToXML read.
 * OnColumnNameLostFocus carries a column rename into the key column list boxes and into the column
 * maps of every key in ForeignKeysByName. ToXML writes those same keys as UNIQUE_KEY nodes,
 * filling the nodes that CreateXmlNodes creates and finding them by the same names.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
    /// <summary>
    /// Lets the user enter the attributes of a new table, and save them to an XML node.
    /// </summary>
    public partial class CreateTableWizard : ConnectionWizardPage
    {
	/// <summary>
	/// Loads the texts of the wizard and its pages.
	/// </summary>
	public override void LoadStrings()
	{
	    //Texts used in the wizard
	    this.wizard.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
	    // Each caption is looked up by resource key through CNLS, so editing a key here changes
	    // only the text shown, not the wizard's behaviour.
	    this.wizard.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
	    this.wizard.FinishButtonText     = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
	    this.wizard.CancelButtonText   = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");
	    this.wizard.HelpButtonText        = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");


	    //-----------------------------------------------------------------
	    pageTitleLabel.Text = CNLS.loadString("TABLE_WIZ_WELCOME_PAGE_CAPTION");
	    descriptionLabel.Text = CNLS.loadString("TABLE_WIZ_WELCOME_PAGE_DESC");
	    CNLS.loadStringControlText("WIZ_WELCOME_DETAIL2", introLabel);
	    //-----------------------------------------------------------------


	    //-------------------------------------------------------------------------
	    //  Identification page
	    //-------------------------------------------------------------------------

	    PrimaryKeyPage.PageCaption = CNLS.loadString("TABLE_WIZ_IDENTIFICATION_PAGE_CAPTION");
	    // This caption and description are copied into the page's accessible name and description
	    // further down, so they must be loaded above those assignments.
	    PrimaryKeyPage.PageDescription = CNLS.loadString("TABLE_WIZ_IDENTIFICATION_PAGE_DESC");

	    // KeysLabel shows the schema caption, and its Text is reused below as the accessible name
	    // of SchemaComboBox and its inner combo box.
	    KeysLabel.Text = CNLS.loadString("INDX_WIZ_SCHEMA_NAME");

	    // DataTypeLabel, ColumnsLabel and TableNameLabel get the table name, tablespace and
	    // comment captions; their Text is read again below for TableNameTextBox, SchemaBox and
	    // CommentTextBox.
	    CNLS.loadStringControlText("INDX_WIZ_TABLENAME", DataTypeLabel);
	    CNLS.loadStringControlText("INDX_WIZ_TABLE_SPACE", ColumnsLabel);
	    CNLS.loadStringControlText("INDX_WIZ_COMMENT", TableNameLabel);

	    //-------------------------------------------------------------------------
	    //Column Definition page
	    //-------------------------------------------------------------------------

	    ColumnsPage.PageCaption = CNLS.loadString("TABLE_WIZ_COLUMN_DEFINITION_PAGE_CAPTION");
	    ColumnsPage.PageDescription = CNLS.loadString("TABLE_WIZ_COLUMN_DEFINITION_PAGE_DESC");
	    // The column list box takes its label and button captions as properties rather than
	    // through loadStringControlText.
	    ColumnListBox.ListBoxLabel = CNLS.loadString("TABLE_WIZ_COLUMNS_LIST_BOX");
	    ColumnListBox.AddButtonText = CNLS.loadString("CTL_ADD_BTN_LBL_TEXT");
	    ColumnListBox.RemoveButtonText = CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");
	    CNLS.loadStringControlText("TABLE_WIZ_COLUMN_DETAILS", ColumnsGroupBox);
	    // DefaultValueLabel gets the column name caption, matching DefaultValueTextBox, which
	    // OnColumnNameLostFocus treats as the column name field.
	    CNLS.loadStringControlText("TABLE_WIZ_COLUMN_NAME", DefaultValueLabel);
	    CNLS.loadStringControlText("TABLE_WIZ_ALLOW_NULL", NullableCheckBox);
	    CNLS.loadStringControlText("INDX_WIZ_COMMENT", ColumnNameLabel);
	    CNLS.loadStringControlText("TABLE_WIZ_VALUE_OPTIONS", AddColumnButton);

	    // The data type widget receives its caption through its Type property.
	    DataTypeWidget.Type = CNLS.loadString("TABLE_WIZ_DATATYPE");

	    CNLS.loadStringControlText("TABLE_WIZ_VALUE_OPTIONS", AddColumnButton);
	    //-------------------------------------------------------------------------
	    //  Primary Key page
	    //-------------------------------------------------------------------------
	    //

	    ForeignKeyPage.PageCaption = CNLS.loadString("TABLE_WIZ_PRIMARY_KEY_PAGE_CAPTION");
	    ForeignKeyPage.PageDescription = CNLS.loadString("TABLE_WIZ_PRIMARY_KEY_PAGE_DESC");

	    // CompositeKeyRadioButton gets the "no primary key" text and SingleKeyRadioButton gets the
	    // "include primary key" text.
	    CNLS.loadStringControlText("TABLE_WIZ_NO_PRIMARY_KEY", CompositeKeyRadioButton);
	    CNLS.loadStringControlText("TABLE_WIZ_INCLUDE_PRIMARY_KEY", SingleKeyRadioButton);
	    CNLS.loadStringControlText("TABLE_WIZ_PRIMARY_KEY_NAME", SizeLabel);
	    CNLS.loadStringControlText("INDX_WIZ_AVAIL_COLUMNS", KeyColumnLabel);
	    CNLS.loadStringControlText("INDX_WIZ_SELECTED_COLUMNS", KeyColumnsCaptionLabel);


	    //-------------------------------------------------------------------------
	    //  Unique keys page
	    //-------------------------------------------------------------------------
	    ConstraintPage.PageCaption = CNLS.loadString("TABLE_WIZ_UNIQUE_KEYS_PAGE_CAPTION");
	    ConstraintPage.PageDescription = CNLS.loadString("TABLE_WIZ_UNIQUE_KEYS_PAGE_DESC");

	    // ClearAllButton receives the Add caption and AddKeyButton the Remove caption; their
	    // accessible texts are copied from these further down.
	    CNLS.loadStringControlText("TABLE_WIZ_UNIQUE_KEYS", SummaryLabel);
	    CNLS.loadStringControlText("CTL_ADD_BTN_LBL_TEXT", ClearAllButton);
	    CNLS.loadStringControlText("CTL_REMOVE_BTN_LBL_TEXT", AddKeyButton);

	    CNLS.loadStringControlText("INDX_WIZ_AVAIL_COLUMNS", ReferenceDescriptionLabel);
	    CNLS.loadStringControlText("INDX_WIZ_SELECTED_COLUMNS", ReferenceLabel);


	    //-------------------------------------------------------------------------
	    //    Foreign keys definition
	    //-------------------------------------------------------------------------

	    IndexPage.PageCaption = CNLS.loadString("TABLE_WIZ_FOREIGN_KEYS_PAGE_CAPTION");
	    IndexPage.PageDescription = CNLS.loadString("TABLE_WIZ_FOREIGN_KEYS_PAGE_DESC");

	    //-------------------------------------------------------------------------
	    //    Script options
	    //-------------------------------------------------------------------------
	    SummaryPage.PageCaption = CNLS.loadString("TABLE_WIZ_SCRIPT_OPTIONS_PAGE_CAPTION");
	    SummaryPage.PageDescription = CNLS.loadString("TABLE_WIZ_SCRIPT_OPTIONS_PAGE_DESC");
	    CNLS.loadStringControlText("TABLE_WIZ_CHECK_CONSTRAINTS", PreviewButton);

	    //-------------------------------------------------------------
	    // Summary Page
	    //----------------------------------------------------------------
	    ScriptOptionsPage.PageCaption = CNLS.loadString("INDX_WIZ_PAGE4_CAPTION");
	    ScriptOptionsPage.PageDescription = CNLS.loadString("INDX_WIZ_SUMMARY_PAGE_DESC");

	    //-------------------------------------------------------------
	    // Project selection page
	    //-------------------------------------------------------------
	    ProjectPage.PageCaption = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_CAPTION");
	    ProjectPage.PageDescription = CNLS.loadString("CLR_WIZ_DB2_PROJ_SEL_DESC");
	    //-----------------------------------------------------------
	    // Summary Page Control
	    //--------------------------------------------------------
	    CNLS.loadStringControlText("TABLE_WIZ_DROP_TABLE",ScriptOptionsWidget.GenDropStmnt);
	    CNLS.loadStringControlText("TABLE_WIZ_GRANT_PERMISSION",ScriptOptionsWidget.GrantPermStmnt);



	    // The arrow buttons take their accessible description from a direction string, and the
	    // name is copied from the description so both announce the same text.
	    this.ApplyButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_LEFT_ARROW");
	    this.ApplyButton.AccessibleName = this.ApplyButton.AccessibleDescription;
	    this.CancelButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_RIGHT_ARROW");
	    this.CancelButton.AccessibleName = this.CancelButton.AccessibleDescription;
	    this.RemoveKeyColumnButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
	    // Loading the same key a second time yields the same text as the description.
	    this.RemoveKeyColumnButton.AccessibleName = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
	    this.AddKeyColumnButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_DOWN_ARROW");
	    this.AddKeyColumnButton.AccessibleName = this.AddKeyColumnButton.AccessibleDescription;
	    this.AddButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_LEFT_ARROW");
	    this.AddButton.AccessibleName = this.AddButton.AccessibleDescription;
	    this.AddAllButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_RIGHT_ARROW");
	    this.AddAllButton.AccessibleName = this.AddAllButton.AccessibleDescription;
	    this.DeleteColumnButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
	    this.DeleteColumnButton.AccessibleName = CNLS.loadString("GENERAL_MOVE_UP_ARROW");
	    this.EditColumnButton.AccessibleDescription = CNLS.loadString("GENERAL_MOVE_DOWN_ARROW");
	    this.EditColumnButton.AccessibleName = this.EditColumnButton.AccessibleDescription;

	    // Each page's accessible name and description come from the caption and description loaded
	    // above, so this block has to stay after all page texts are set.
	    this.PrimaryKeyPage.AccessibleName = this.PrimaryKeyPage.PageCaption;
	    this.PrimaryKeyPage.AccessibleDescription = this.PrimaryKeyPage.PageDescription;

	    this.WelcomePage.AccessibleName = this.WelcomePage.PageCaption;
	    this.WelcomePage.AccessibleDescription = this.WelcomePage.PageDescription;

	    this.ColumnsPage.AccessibleName = this.ColumnsPage.PageCaption;
	    this.ColumnsPage.AccessibleDescription = this.ColumnsPage.PageDescription;

	    this.ForeignKeyPage.AccessibleDescription = this.ForeignKeyPage.PageDescription;
	    this.ForeignKeyPage.AccessibleName = this.ForeignKeyPage.PageCaption;

	    this.ConstraintPage.AccessibleName = this.ConstraintPage.PageCaption;
	    this.ConstraintPage.AccessibleDescription = this.ConstraintPage.PageDescription;

	    this.IndexPage.AccessibleName = this.IndexPage.PageCaption;
	    this.IndexPage.AccessibleDescription = this.IndexPage.PageDescription;
	    this.SummaryPage.AccessibleName = this.SummaryPage.PageCaption;
	    this.SummaryPage.AccessibleDescription = this.SummaryPage.PageDescription;
	    this.ProjectPage.AccessibleName = this.ProjectPage.PageCaption;
	    this.ProjectPage.AccessibleDescription = this.ProjectPage.PageDescription;
	    this.ScriptOptionsPage.AccessibleName = this.ScriptOptionsPage.PageCaption;
	    this.ScriptOptionsPage.AccessibleDescription = this.ScriptOptionsPage.PageDescription;


	    //Identification page
	    this.SchemaComboBox.AccessibleDescription = KeysLabel.Text;
	    // These accessible texts are read from label Text values already set above; moving this
	    // block higher would copy the designer defaults instead.
	    this.SchemaComboBox.AccessibleName        = KeysLabel.Text;
	    this.SchemaComboBox.SchemaBoxComboBox.AccessibleDescription  = KeysLabel.Text;
	    this.SchemaComboBox.SchemaBoxComboBox.AccessibleName         = KeysLabel.Text;

	    this.TableNameTextBox.AccessibleDescription = DataTypeLabel.Text;
	    this.SchemaBox.AccessibleDescription = ColumnsLabel.Text;
	    this.SchemaBox.AccessibleName = ColumnsLabel.Text;
	    this.CommentTextBox.AccessibleDescription = TableNameLabel.Text;
	    this.CommentTextBox.AccessibleName=TableNameLabel.Text;


	    this.DefaultValueTextBox.AccessibleDescription = DefaultValueLabel.Text;
	    this.DefaultValueTextBox.AccessibleName = DefaultValueLabel.Text;

	    this.NullableCheckBox.AccessibleDescription = NullableCheckBox.Text;
	    this.NullableCheckBox.AccessibleName = NullableCheckBox.Text;
	    // ColumnNameTextBox loads its accessible text straight from the resource key instead of
	    // from a label.
	    this.ColumnNameTextBox.AccessibleDescription = CNLS.loadString("INDX_WIZ_COMMENT");
	    this.ColumnNameTextBox.AccessibleName = CNLS.loadString("INDX_WIZ_COMMENT");
	    this.AddColumnButton.AccessibleDescription = AddColumnButton.Text;
	    this.AddColumnButton.AccessibleName = AddColumnButton.Text;


	    // --- Primary key page
	    this.CompositeKeyRadioButton.AccessibleDescription = CompositeKeyRadioButton.Text;
	    this.CompositeKeyRadioButton.AccessibleName = CompositeKeyRadioButton.Text;
	    this.SingleKeyRadioButton.AccessibleDescription = SingleKeyRadioButton.Text;
	    this.SingleKeyRadioButton.AccessibleName = SingleKeyRadioButton.Text;
	    this.LengthTextBox.AccessibleDescription = SizeLabel.Text;
	    this.LengthTextBox.AccessibleName = SizeLabel.Text;
	    this.SelectedKeysListBox.AccessibleDescription = KeyColumnLabel.Text ;
	    this.SelectedKeysListBox.AccessibleName = KeyColumnLabel.Text ;
	    // The role is set explicitly so accessibility tools report these list boxes as lists.
	    this.SelectedKeysListBox.AccessibleRole = AccessibleRole.List;

	    this.ProjectListBox.AccessibleDescription = KeyColumnsCaptionLabel.Text;
	    this.ProjectListBox.AccessibleName = KeyColumnsCaptionLabel.Text;
	    this.ProjectListBox.AccessibleRole = AccessibleRole.List;

	    //Unique keys definition page
	    this.ReferenceComboBox.AccessibleDescription = SummaryLabel.Text;
	    this.ReferenceComboBox.AccessibleName = SummaryLabel.Text;
	    this.ReferencedColumnsListBox.AccessibleDescription = ReferenceDescriptionLabel.Text;
	    this.ReferencedColumnsListBox.AccessibleName = ReferenceDescriptionLabel.Text;
	    this.ReferencedColumnsListBox.AccessibleRole = AccessibleRole.List;

	    this.TableListBox.AccessibleDescription = ReferenceLabel.Text;
	    this.TableListBox.AccessibleName = ReferenceLabel.Text;
	    this.TableListBox.AccessibleRole = AccessibleRole.List;


	    //Script Options page
	    this.PreviewButton.AccessibleDescription = PreviewButton.Text;
	    this.PreviewButton.AccessibleName = PreviewButton.Text;

	    this.AddKeyButton.AccessibleDescription = AddKeyButton.Text;
	    this.AddKeyButton.AccessibleName = AddKeyButton.Text ;
	    this.ClearAllButton.AccessibleDescription = ClearAllButton.Text ;
	    this.ClearAllButton.AccessibleName = ClearAllButton.Text;

	    //----
	    this.PreviewButton.AccessibleDescription = this.PreviewButton.Text;
	    this.PreviewButton.AccessibleName = this.PreviewButton.Text;

	    //---------
	    this.RefreshButton.Text = CNLS.loadString("TABLE_IMPORTING");
	    // The refresh button's caption and both accessible texts all come from the same resource
	    // key.
	    this.RefreshButton.AccessibleDescription = CNLS.loadString("TABLE_IMPORTING");
	    this.RefreshButton.AccessibleName = CNLS.loadString("TABLE_IMPORTING");


	}

	/// <summary>
	/// Prepares the wizard for a new table: sizes the name fields, resets static counters, loads
	/// tablespaces and schemas, and creates the collections and dialogs that the event handlers and
	/// ToXML depend on.
	/// </summary>
	protected override void Initialize2(IBMVSWidgetManager vsWidget, string template_name)
	{
	    // The wizard and then each page are passed to ControlHelpBinder with the same context
	    // string, so every page's controls are marked alike.
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(this, "vs.ibmdb.table");

	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(WelcomePage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(PrimaryKeyPage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(ColumnsPage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(ForeignKeyPage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(ConstraintPage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(IndexPage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(SummaryPage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(ProjectPage, "vs.ibmdb.table");
	    ControlHelpBinder.RecursivelyMarkObjectAccessibility(ScriptOptionsPage, "vs.ibmdb.table");
	    // theXML is used only further down, to hand the data connection node to the tablespace
	    // query.
	    Db2ConnectionInfo theXML = DbPlatformResolver.Resolve(this.DataConnectionXML);


	    // KeyNumber is recomputed only when a widget manager is supplied; otherwise its earlier
	    // value sets the MaxLength limits below.
	    if(vsWidget != null)
	    {
		KeyNumber = GUtilities.GetTheDefaultSQLIdentifierLength(this.DataConnectionXML);
	    }

	    // Identifier fields are capped at KeyNumber, while DefaultValueTextBox, the column name
	    // field, uses the connection's column name length.
	    this.LengthTextBox.MaxLength          = KeyNumber;
	    this.DefaultValueTextBox.MaxLength    = IBMVSDesignerUtilities.GetTheDefaultColumnNameLength(this.DataConnectionXML);
	    this.TableNameTextBox.MaxLength       = KeyNumber;
	    this.ReferenceComboBox.MaxLength      = KeyNumber;

	    // Resetting these static counters makes key and column numbering start again from zero for
	    // this table.
	    KeyConstraint.UnnamedKeyCounter = 0;
	    ColumnDefinition.ColumnSequence = 0;

	    instanceCount++;
	    // Each call increments instanceCount before building the default name, so a count of 2
	    // becomes 3 and the box shows TABLE3.
	    this.TableNameTextBox.Text = "TABLE" + instanceCount.ToString();
	    // Here the foreign key widget gets the formatted name; OnTableNameLostFocus later gives it
	    // the name with delimiters stripped.
	    this.ForeignKeyWidget.ParentTableName =  NameUtilities.FormatIdentifier(this.TableNameTextBox.Text);
	    sqlAnalyzer = new DB2SQLParserAnalyzer(this.DataConnectionXML);
	    // Normalizing on LostFocus means the text is formatted only when the user leaves the box,
	    // not on each keystroke.
	    TableNameTextBox.LostFocus +=new System.EventHandler(this.OnTableNameLostFocus);

	    LengthTextBox.LostFocus +=new System.EventHandler(this.OnIdentifierLostFocus);
	    ColumnDefinition.ColumnSequence = 0;

	    this.CodeGenerator = new TableScriptGenerator();
	    // The widget's path ends in LIST_OF_FOREIGN_KEYS, the node CreateXmlNodes creates, and
	    // ToXML calls the widget's own ToXML to fill it.
	    this.ForeignKeyWidget.Initialize(this.XMLManagerRootTagName + @"/LIST_OF_FOREIGN_KEYS", this, this.UserData);
	    //*********** Populate the table spaces ********
	    IBMVSActionsXMLManager        theActionsManager = IBMVSActionsXMLManager.GetActionsManager(null);
	    // The tablespace list arrives as an XML string, which is read below as
	    // /TABLESPACES/TABLESPACE elements with a TBSPACE child.
	    String theResults = theActionsManager.DoSimpleAction(ObjectType.TABLESPACE, new ConnectionParms(), theXML.GetTheDataConnectionNodeAsXML(), true, false);

	    // A null or blank result leaves SchemaBox without items, and setup continues.
	    if (theResults != null && theResults.Trim().Length != 0)
	    {
		XmlDocument doc = new XmlDocument();
		// LoadXml throws XmlException on malformed text, and nothing here catches it.
		doc.LoadXml(theResults);
		XmlNode theDescNode = doc.SelectSingleNode("/TABLESPACES");

		if (theDescNode != null)
		{
		    XmlNodeList aNodeList = theDescNode.SelectNodes("TABLESPACE");
		    if (aNodeList != null)
		    {
			foreach (XmlNode aNode in aNodeList)
			{
			    String theSpace = NameUtilities.CleanValue(NameUtilities.GetChildText(aNode, "TBSPACE"));
			    // Blank names are skipped, and the Contains check lists a repeated tablespace only
			    // once.
			    if ((theSpace != null) && (theSpace.Trim().Length !=0) &&
				(this.SchemaBox.Items.Contains(theSpace) == false))
				this.SchemaBox.Items.Add(theSpace);
			}
		    }
		}
	    }
	    // Clearing the text leaves no tablespace preselected, so ToXML writes whatever the user
	    // types or picks.
	    this.SchemaBox.Text = null;
	    this.SchemaBox.LostFocus += new System.EventHandler(this.OnSchemaTextChanged);
	    // ToXML reads the radio buttons and text boxes of the ColumnOptionsDialog in foreignKeys
	    // for ADVANCED_VALUE_OPTIONS. GetUniqueKeys returns the constraints held by
	    // columnSelectionDialog. Both therefore depend on this setup having run.
	    foreignKeys = new ColumnOptionsDialog();
	    foreignKeyDialog = new ForeignKeyActionsDialog();
	    columnSelectionDialog = new CheckConstraintsDialog(this.DataConnectionXML);

	    // Leaving the column name box triggers the rename logic in OnColumnNameLostFocus.
	    this.DefaultValueTextBox.LostFocus += new System.EventHandler(this.OnColumnNameLostFocus);
	    this.ReferenceComboBox.LostFocus += new System.EventHandler(this.OnKeyNameLeave);

	    // These lists must exist before any handler fires. ColumnListBox is handed ColumnsByName
	    // as its item collection, so the list box and the wizard share that SortedList.
	    this.ColumnsByName = new SortedList();
	    this.ColumnsByIdentity = new SortedList();
	    this.ForeignKeysByName = new SortedList();

	    // Unique key and primary key controls start disabled.
	    this.SetUniqueControlsEnabled(false);

	    this.ColumnListBox.ListBoxItemObjectCollection = this.ColumnsByName;

	    SetPrimaryKeyControlsEnabled(false);

	    SchemaComboBox.PopulateTheSchemaComboBox(this.DataConnectionXML);
	}

	private void OnTableNameLostFocus(object sender,EventArgs theEvent)
	{
	    // The table name box keeps the formatted identifier, while the foreign key widget gets it
	    // with delimiters stripped.
	    this.TableNameTextBox.Text = NameUtilities.FormatIdentifier(this.TableNameTextBox.Text);
	    this.ForeignKeyWidget.ParentTableName = NameUtilities.StripDelimiters(this.TableNameTextBox.Text);
	}

	private void OnIdentifierLostFocus(object sender,EventArgs theEvent)
	{
	    this.LengthTextBox.Text = NameUtilities.FormatIdentifier(this.LengthTextBox.Text);
	}

	/// <summary>
	/// Launches the foreign key actions dialog box
	/// </summary>
	/// <param name="sender">Sender Object</param>
	/// <param name="e">EventArgs</param>
	private void ShowObjectPicker(Object sender, EventArgs theEvent)
	{
	    // A new dialog is created and shown modally on each call, separate from the
	    // foreignKeyDialog field, and its result is not read.
	    ForeignKeyActionsDialog viewStyle = new ForeignKeyActionsDialog();
	    viewStyle.ShowDialog();
	    viewStyle.Dispose();
	}


	/// <summary>
	/// Restores the column name when the user clears it, otherwise renames the column in the lists that refer to it.
	/// </summary>
	/// <param name="sender">Sender Object</param>
	/// <param name="e">EventArgs</param>
	private void OnColumnNameLostFocus(object  sender, EventArgs theEvent)
	{
	    // After formatting there are three outcomes: a blank name is restored, a name that clashes
	    // with another column is restored, or the rename is carried into every list that holds the
	    // old name.
	    this.DefaultValueTextBox.Text = NameUtilities.FormatIdentifier(this.DefaultValueTextBox.Text);

	    if(this.DefaultValueTextBox.Text == null)
	    {
		this.DefaultValueTextBox.Text = this.currentColumn.ColumnName();
		this.ColumnListBox.ReplaceTheListBoxEntry(this.DefaultValueTextBox.Text, null, true);
		return;
	    }

	    // For example, if the user clears column C1's name to spaces, the box gets C1 back and the
	    // list entry is refreshed.
	    if (this.DefaultValueTextBox.Text.Trim().Equals("") ) // user cleared the box
	    {
		this.DefaultValueTextBox.Text = this.currentColumn.ColumnName();
		this.ColumnListBox.ReplaceTheListBoxEntry(this.DefaultValueTextBox.Text, null, true);
		return;
	    }

	    // Old column name before focus changed
	    string theOldColName = this.currentColumn.ColumnName();

	    // A false return means another column already has the new name. For example, renaming C2
	    // to C1 while C1 exists puts C2 back in the box and changes nothing else.
	    if (!this.ColumnListBox.ReplaceTheListBoxEntry(this.DefaultValueTextBox.Text, theOldColName, false))
	    {
		// Text box entry was not replaced due to a name same as another column name in the col list.
		this.DefaultValueTextBox.Text = this.currentColumn.ColumnName();
		return;
	    }

	    // The column object is renamed only after the list box has accepted the new name, so the
	    // two never disagree.
	    this.currentColumn.SetColumnName(this.DefaultValueTextBox.Text);

	    // This name changed, rebuild all views that referenced the column.
	    if (this.ProjectListBox.Items.Contains(theOldColName))
	    {
		// Removing and inserting at the saved index keeps the order. For example, [A, B, C] with B
		// renamed to X becomes [A, X, C].
		int itsIndex = this.ProjectListBox.Items.IndexOf(theOldColName);
		this.ProjectListBox.Items.Remove(theOldColName);
		this.ProjectListBox.Items.Insert(itsIndex, this.currentColumn.ColumnName());
	    }

	    if (this.TableListBox.Items.Contains(theOldColName))
	    {
		int itsIndex = this.TableListBox.Items.IndexOf(theOldColName);
		this.TableListBox.Items.Remove(theOldColName);
		this.TableListBox.Items.Insert(itsIndex, this.currentColumn.ColumnName());
	    }

	    if (this.ReferencedColumnsListBox.Items.Contains(theOldColName))
	    {
		return;
	    }

	    // Matching maps are collected first and edited afterwards, because changing a SortedList
	    // while its keys enumerator is running makes the next MoveNext throw
	    // InvalidOperationException.
	    ArrayList theIterate = new ArrayList();

	    IEnumerator enumerator = this.ForeignKeysByName.Keys.GetEnumerator();
	    while(enumerator.MoveNext())
	    {
		KeyConstraint aKey = this.ForeignKeysByName[enumerator.Current] as KeyConstraint;

		IEnumerator names = aKey.ColumnNames().Keys.GetEnumerator();
		while (names.MoveNext())
		{
		    // Each key's ColumnNames map holds int keys and column name values, as the cast to int
		    // below confirms.
		    String objectString = (String) aKey.ColumnNames()[names.Current];
		    if (objectString.Equals(theOldColName) == false)
			continue;

		    // The map is added once for each matching entry, so a map holding the old name twice
		    // is added twice.
		    theIterate.Add(aKey.ColumnNames());
		}
	    }

	    foreach (SortedList theDictionary in theIterate)
	    {
		// Removing the entry and adding it back under the same int key keeps the column's
		// position. For example, {0:A, 1:B} with B renamed to X finds index 1 and key 1, then
		// stores 1:X.
		int itsIndex = theDictionary.IndexOfValue(theOldColName);
		int theItsValue = (int) theDictionary.GetKey(itsIndex);
		theDictionary.Remove(theItsValue);
		theDictionary.Add(theItsValue, this.currentColumn.ColumnName());
	    }
	}


	/// <summary>
	/// Method for Validation when Leaving.
	/// </summary>
	/// <param name="sender">Sender Object</param>
	/// <param name="e">Cancel Event</param>
	private void OnForeignKeyPageChanging(Object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs theEvent)
	{
	    // The foreign key widgets are enabled only when at least one foreign key exists.
	    if (ForeignKeyWidget.ListOfForeignKeys.Count == 0)
	    {
		this.ForeignKeyWidget.EnableFKWidgets(false);
	    }
	    else
	    {
		ForeignKeyWidget.EnableFKWidgets(true);
	    }
	    // hasUniqueKeys is true only while the loop below runs and is reset right after it.
	    hasUniqueKeys = true;

	    // Removes combo items whose names are no longer keys of ForeignKeysByName. The i-- makes
	    // the loop check the item that moved into the removed slot. For example, in [K1, K2, K3]
	    // with K2 gone, i goes from 1 back to 0 and then on to 1, which is now K3.
	    for(int i=0; i<ReferenceComboBox.Items.Count; i++)
	    {
		String theString = (String) ReferenceComboBox.Items[i];
		if (this.ForeignKeysByName.Contains(theString) == false)
		{
		    ReferenceComboBox.Items.Remove(theString);
		    i--;
		}
	    }

	    hasUniqueKeys = false;

	}

	/// <summary>
	/// Method to Store the GUI Widgets in the XML Node, whenever the Finish Button
	/// of the Wizard is clicked.
	/// </summary>
	/// <param name="sender">Sender Object</param>
	/// <param name="e">Cancel Event</param>
	private void OnPageFinishing2(Object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs theEvent)
	{
	    // Finishing the wizard saves the definition into the XML nodes.
	    this.ToXML();
	}

	/// <summary>
	/// Builds the empty node set that ToXML later finds by these same names. The TYPE, VALUE and
	/// IDENTITY_* nodes sit under ADVANCED_VALUE_OPTIONS, where ToXML looks them up.
	/// </summary>
	protected override void CreateXmlNodes(string template_name)
	{
	    this.CreateAndAppendNode("TABLE_NAME", null);
	    this.CreateAndAppendNode("SCHEMA_NAME", null);
	    this.CreateAndAppendNode("TABLE_SPACE", null);
	    this.CreateAndAppendNode("COMMENT", null);
	    this.CreateAndAppendNode("COLUMNS", null);
	    this.CreateAndAppendNode("PRIMARY_KEY", null);
	    this.CreateAndAppendNode("UNIQUE_KEYS", null);
	    this.CreateAndAppendNode("LIST_OF_FOREIGN_KEYS", null);
	    XmlNode ourChild = this.CreateAndAppendNode("ADVANCED_VALUE_OPTIONS", null);
	    this.CreateAndAppendNode("TYPE", ourChild);
	    this.CreateAndAppendNode("VALUE", ourChild);
	    this.CreateAndAppendNode("IDENTITY_INITIAL_VALUE", ourChild);
	    this.CreateAndAppendNode("IDENTITY_INCREMENT_VALUE", ourChild);
	    this.CreateAndAppendNode("IDENTITY_MAINTAIN_CACHE", ourChild);
	    this.CreateAndAppendNode("IDENTITY_GEN_VAL_IMPORTED_ROW", ourChild);
	    this.CreateAndAppendNode("CHECK_CONSTRAINTS_OPTIONS", null);

	}

	/// <summary>
	/// Method to Store the GUI Widgets in the XML Node.
	/// </summary>
	public override void ToXML()
	{
	    // Names are saved without delimiters, and the comment is saved exactly as typed.
	    this.SetXmlNodeValueRelative("TABLE_NAME", NameUtilities.StripDelimiters(this.TableNameTextBox.Text));
	    this.SetXmlNodeValueRelative("SCHEMA_NAME", NameUtilities.StripDelimiters(SchemaComboBox.DB2SchemaName));
	    this.SetXmlNodeValueRelative("TABLE_SPACE", NameUtilities.StripDelimiters(this.SchemaBox.Text));
	    this.SetXmlNodeValueRelative("COMMENT", this.CommentTextBox.Text);

	    XmlNode colsNode  = this.GetXmlNodeRelative("COLUMNS");
	    // Clearing the node first means repeated ToXML calls replace the COLUMN children rather
	    // than adding to them. XmlNode.RemoveAll also drops the node's attributes.
	    colsNode.RemoveAll();
	    // The SortedList indexer looks up by key, not by position, so this loop relies on
	    // BuildSortedColumns keying its entries by the integers 0 to Count-1.
	    SortedList theSortedList = this.BuildSortedColumns();
	    ColumnDefinition aColumn;
	    int counter = 0;
	    while(counter < theSortedList.Count)
	    {
		//  Get next col..
		aColumn  = (ColumnDefinition) theSortedList[counter];
		//	........and put it in a new col node.
		XmlNode newColNode   = this.CreateAndAppendNode("COLUMN", colsNode);
		aColumn.AppendToXmlNode(newColNode);
		counter++;

	    }

	    // Primary key node
	    XmlNode thePrimaryKeyNode = this.GetXmlNodeRelative("PRIMARY_KEY");
	    // The node is always emptied, and it stays empty when no primary key is set.
	    thePrimaryKeyNode.RemoveAll();
	    if (PrimaryKey != null)
	    {
		this.PrimaryKey.SaveToXmlNode(thePrimaryKeyNode);
	    }

	    //Unique key node
	    XmlNode theUniqueKeyNode = this.GetXmlNodeRelative("UNIQUE_KEYS");
	    // Empty the interior statements as we are either adding new ones or none.
	    theUniqueKeyNode.RemoveAll();
	    // Every key in ForeignKeysByName becomes a UNIQUE_KEY child, in the sorted order of the
	    // key names.
	    IEnumerator theEnum = ForeignKeysByName.Keys.GetEnumerator();
	    while (theEnum.MoveNext())
	    {
		XmlNode theUniqueIndKeyNode = this.CreateAndAppendNode("UNIQUE_KEY", theUniqueKeyNode);
		KeyConstraint theKey = (KeyConstraint) this.ForeignKeysByName[theEnum.Current];
		theKey.SaveToXmlNode(theUniqueIndKeyNode);
	    }

	    // The foreign key, project and script option widgets each write their own part of the XML.
	    this.ForeignKeyWidget.ToXML();
	    this.DB2ProjectWidget.ToXML();
	    this.ScriptOptionsWidget.ToXML();

	    // Column Advanced Value Options
	    XmlNode valueOptionsNode = this.GetXmlNodeRelative("ADVANCED_VALUE_OPTIONS");

	    XmlNode typeNode   = valueOptionsNode.SelectSingleNode("TYPE");
	    XmlNode valueNode  = valueOptionsNode.SelectSingleNode("VALUE");

	    // Only one branch runs. The final else covers any state in which None, Default and Formula
	    // are all unchecked, and writes IDENTITY. For example, Default checked with the text 0
	    // gives TYPE DEFAULT and VALUE 0.
	    if (this.foreignKeys.NoneRadioButton.Checked)
	    {
		typeNode.InnerText  = "NONE";
		valueNode.InnerText = null;
	    }
	    else if (this.foreignKeys.DefaultRadioButton.Checked)
	    {
		// store the default value.
		typeNode.InnerText  = "DEFAULT";
		valueNode.InnerText = this.foreignKeys.DefaultPanelTextBox.Text;

	    }
	    else if (this.foreignKeys.FormulaRadioButton.Checked)
	    {
		typeNode.InnerText  = "FORMULA";
		valueNode.InnerText = this.foreignKeys.FormulaPanelTextBox.Text;
	    }
	    else
	    {
		typeNode.InnerText = "IDENTITY";

		XmlNode anIdentityNode = valueOptionsNode.SelectSingleNode("IDENTITY_INITIAL_VALUE");
		// The identity values are copied as raw text without checks, and the cache flag is stored
		// as "True" or "False" by bool.ToString.
		anIdentityNode.InnerText = this.foreignKeys.IdentityInitialValueTextBox.Text;

		anIdentityNode = valueOptionsNode.SelectSingleNode("IDENTITY_INCREMENT_VALUE");
		anIdentityNode.InnerText = this.foreignKeys.IdentityIncrementValueTextBox.Text;

		anIdentityNode = valueOptionsNode.SelectSingleNode("IDENTITY_MAINTAIN_CACHE");
		anIdentityNode.InnerText = this.foreignKeys.MaintainCacheCheckBox.Checked.ToString();

		anIdentityNode = valueOptionsNode.SelectSingleNode("IDENTITY_GEN_VAL_IMPORTED_ROW");
	    }

	    XmlNode checkConstraintsNode = this.GetXmlNodeRelative("CHECK_CONSTRAINTS_OPTIONS");
	}


	/// <summary>
	/// Returns the constraints held by the check constraints dialog.
	/// </summary>
	public SortedList GetUniqueKeys() => this.columnSelectionDialog.Constraints();


    }
}
