/*
 * Drives the column, primary-key and unique-key steps of a create-table wizard page. Column events
 * keep the shared currentColumn and each column's position in step with the column list box, and
 * edits to the name, type or nullability set columnsChanged. When the user leaves the column step,
 * RebuildPrimaryKey refills the primary and unique key column lists from ColumnsByName only if
 * columnsChanged is set, then clears the flag. Unique keys live in ForeignKeysByName under their
 * names, with currentKeyName as the selected one. The hasUniqueKeys flag is raised around changes
 * the code itself makes to ReferenceComboBox so that OnKeySelectionChanged ignores them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ActiproSoftware.Wizard;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.eventargs;

namespace IBM.Data.Tools.Db2Wizard.ctable.gui {
    public partial class CreateTableWizard : ConnectionWizardPage
    { 
	/// <summary>
	/// Adds a new column definition to the column list and shows it
	/// </summary>
	void AddNewColumn()
	{
	    currentColumn = new ColumnDefinition();
	    // The position is the item count before the add, so the new column gets the next index:
	    // with three columns listed it gets position 3.
	    currentColumn.SetPosition(ColumnListBox.NumberOfItemsInTheListBox);
	    ColumnListBox.AddToTheListBox(currentColumn, currentColumn.ColumnName());
	    this.ShowColumn(currentColumn);
	}                                                            
	
	private void OnWizardPageShown(Object sender, System.EventArgs arg)
	{
	    wizard.NextButtonEnabled = true;
	    wizard.FinishButtonEnabled = true;
	    // Each time the page is shown a fresh column is appended and becomes the current one, so
	    // the detail fields always have a column to write into.
	    this.AddNewColumn();
	}

	/// <summary>
	/// Makes the column of the event the current one and updates its position
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="arg"></param>
	private void OnColumnSelected(Object sender, System.EventArgs arg)
	{
	    ColumnEventArgs largs = (ColumnEventArgs) arg;
	    // The cast throws InvalidCastException if the event carries any other EventArgs type; the
	    // same holds for the other column handlers below.
	    ColumnDefinition cei = currentColumn = (ColumnDefinition) largs.GetItem();
	    cei.SetPosition(largs.GetIndex());
	}                                                               
	
	/// <summary>
	/// Updates the position of the column of the event
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="arg"></param>
	private void OnColumnDetailsApplied(Object sender, System.EventArgs arg)
	{
	    ColumnEventArgs largs = (ColumnEventArgs) arg;
	    ColumnDefinition cei = (ColumnDefinition) largs.GetItem();
	    cei.SetPosition(largs.GetIndex());
	}

	private void OnColumnRefreshed(Object sender, System.EventArgs arg)
	{
	    ColumnEventArgs largs = (ColumnEventArgs) arg;
	    ColumnDefinition cei = currentColumn = (ColumnDefinition) largs.GetItem();
	    cei.SetPosition(largs.GetIndex());
	}

	private void OnColumnFieldsApplied(Object sender, System.EventArgs arg)
	{
	    ColumnEventArgs largs = (ColumnEventArgs) arg;
	    ColumnDefinition cei = (ColumnDefinition) largs.GetItem();
	    cei.SetPosition(largs.GetIndex());
	}

	/// <summary>
	/// Handles the removal of a column from the list box
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="arg"></param>
	private void OnColumnRemoved(System.Object sender, System.EventArgs arg)
        {
	    // With no columns left the shared ColumnDefinition.ColumnSequence is reset to 0, the
	    // fields are cleared and disabled, and Next and Finish are turned off, so the wizard
	    // cannot move on without a column.
	    if (ColumnsByName.Count == 0)
	    {
		ColumnDefinition.ColumnSequence = 0;
		this.ShowColumn(null);
		wizard.NextButtonEnabled = false; 
		wizard.FinishButtonEnabled = false;
		return;
	    }
	    // Otherwise the current column takes the index now selected in the list, since removing an
	    // item shifts the positions after it.
	    currentColumn.SetPosition(ColumnListBox.SelectedListBoxItemIndex);
	    this.ShowColumn(currentColumn);
	}

	/// <summary>
	/// Shows the attributes of the column, or clears and disables the fields when there is none
	/// </summary>
	/// <param name="column"></param>
	private void ShowColumn(ColumnDefinition column)
	{
	    if (column != null)
	    {
		// The column's name goes into DefaultValueTextBox, which OnColumnNameKeyDown checks, and
		// its comment into ColumnNameTextBox, which OnDescriptionChanged reads back.
		DefaultValueTextBox.Text = column.ColumnName();
		NullableCheckBox.Checked = column.IsNullable();
		ColumnNameTextBox.Text = column.Comment();
		DataTypeWidget.IBMDB2DataTypeDBTypeObject = column.DataType();
		ColumnsGroupBox.Enabled = true;
		wizard.FinishButtonEnabled = ColumnsGroupBox.Enabled;
		base.GetWizard().NextButtonEnabled = true;
		base.GetWizard().FinishButtonEnabled = true;
		return;
	    }
	    // With no column, Finish follows the disabled group box, but Next is left as it was;
	    // OnColumnRemoved turns Next off itself.
	    DefaultValueTextBox.Text = null;
	    NullableCheckBox.Checked = false;
	    ColumnNameTextBox.Text = null;
	    DataTypeWidget.Type = null;
	    ColumnsGroupBox.Enabled = false;
	    wizard.FinishButtonEnabled = ColumnsGroupBox.Enabled;
	}

	private void OnColumnListSelected(Object sender, System.EventArgs arg)
	{
	    ColumnEventArgs largs = (ColumnEventArgs) arg;
	    if (largs.GetItem() == null) return;
	    ColumnDefinition cei = (ColumnDefinition) largs.GetItem();
	    cei.SetPosition(largs.GetIndex());
	}

	private void OnColumnIndexChanged(Object sender, System.EventArgs arg)
	{
	    // An index of -1 means nothing is selected, so the shown column and currentColumn stay as
	    // they were.
	    if (ColumnListBox.SelectedListBoxItemIndex == -1) return;
	    ColumnEventArgs largs = (ColumnEventArgs) arg;
	    if (largs.GetItem() == null) return;
	    currentColumn = (ColumnDefinition) largs.GetItem();
	    this.ShowColumn(currentColumn);
	}

	/// <summary>	
	/// Validate the column name length
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected virtual void OnColumnNameKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
	    // Tab is skipped so moving focus out of the box does not re-run the length check.
	    if (e.KeyCode.Equals(Keys.Tab)) return;
	    // KeyDown is raised before the typed character reaches the box, so the check and the list
	    // entry use the text as it stood before this key.
	    this.ValidateAndReplaceEntry(DefaultValueTextBox, ColumnListBox, CNLS.loadString("ERR_COLUMN_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_COLUMN_NAME_LONG"));
	    columnsChanged = true;
	}

	/// <summary>
	/// Column name length validation; replaces the list box entry with the text
	/// </summary>
	/// <param name="txtBox"></param>
	/// <param name="myListBox"></param>
	/// <param name="mymessage"></param>
	/// <param name="mytitle"></param>
	protected void ValidateAndReplaceEntry(System.Windows.Forms.TextBox txtBox, IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox myListBox, String mymessage, String mytitle)
	{
        // An empty list has no entry to replace, so neither truncation nor replacement happens.
        if (myListBox.NumberOfItemsInTheListBox == 0) return;
	    this.TruncateToLength( txtBox, mymessage, mytitle);
	    myListBox.ReplaceTheListBoxEntry(txtBox.Text,null,true);
	}	


	/// <summary>
	/// Truncates a name that is longer than the allowed length
	/// and shows a message box stating the error.
	/// </summary>
	/// <param name="txtBox"></param>
	/// <param name="mymessage"></param>
	/// <param name="mytitle"></param>
	protected virtual void TruncateToLength(System.Windows.Forms.TextBox txtBox, String mymessage, String mytitle)
	{
	    String concatenatedName = txtBox.Text;
	    if (concatenatedName == null) return; 
	    concatenatedName =  concatenatedName.Trim();
	    // Blank or whitespace-only text is left unchanged and raises no message.
	    if (concatenatedName.Length == 0) return;

	    // The limit is KeyNumber, or 30 when SchemaComboBox.m_AS400 is set; for example, with a
	    // limit of 30 a 35-character name becomes its first 30 characters and the message box is
	    // shown.
	    int nameLength = KeyNumber;
	    if (SchemaComboBox.m_AS400)
		nameLength = 30;

	    // Trimmed text is written back only when it is too long, so a short name with surrounding
	    // spaces stays as typed.
	    if (concatenatedName.Length <= nameLength) return;
	    txtBox.Text = concatenatedName.Substring(0, nameLength);
	    MessageBox.Show(mymessage, mytitle);
	}

	private void OnNullableChanged(object sender, System.EventArgs e)
	{
	    currentColumn.SetIsNullable(NullableCheckBox.Checked);
	    // Nullability decides whether a column may join a primary key, so a change here makes
	    // RebuildPrimaryKey refill the key lists.
	    columnsChanged = true;
	}

	private void OnDescriptionChanged(object sender, System.EventArgs e)
        {   
	    // A comment change leaves columnsChanged alone, since the key lists depend only on names,
	    // types and nullability.
	    currentColumn.SetComment(ColumnNameTextBox.Text);
	}
	
	private DataTypeInfo ApplyDataType(object obj, DataTypeInfo dataType)
	{
	    currentColumn.SetDataType(dataType);
	    columnsChanged = true;
	    // The data type is stored on currentColumn and the key lists marked stale; the return
	    // value is always null.
	    return null;
	} 
	
	private void OnDataTypeChanged(object sender, System.EventArgs e)
	{
	    currentColumn.SetDataType(DataTypeWidget.IBMDB2DataTypeDBTypeObject);
	    // The default kind and value are reset so a default chosen for the previous type is not
	    // carried over to the new one.
	    currentColumn.SetDefaultKind(ColumnDefinition.ColumnDefaultKind.None);
	    currentColumn.SetDefaultValue(null);
	    columnsChanged = true;
	}
	
	public override bool IsOkToExit()
	{           
	    // Leaving the page needs at least one column and a table name that is not blank; each
	    // failure shows its own message and returns false.
	    if(ColumnsByName.Count == 0)
	    {
		MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_COL_SPECIFIED"),
				CNLS.loadString("NO_COL_SPECIFIED"));
		return false;
	    }
	    if (TableNameTextBox.Text == null || TableNameTextBox.Text.Trim().Length == 0)
	    {
		MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_TBLNAME_ERROR"),
			CNLS.loadString("NO_TBL_NAME_ERR_TITLE"));
		return false;
	    }
	    return true;
	}

	private void OnColumnsPageNext(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
	{
	    if(ColumnsByName.Count == 0)
	    {
		MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_COL_SPECIFIED"),
				CNLS.loadString("NO_COL_SPECIFIED"));
		// Cancelling keeps the wizard on the column step; otherwise the key lists are brought up
		// to date before the next step is shown.
		e.Cancel = true;
	    }
	    else
	    {
		this.RebuildPrimaryKey();
	    }	    
	}

	/// <summary>
	/// Appends the suffix to the text within the maximum length
	/// </summary>
	public static string AppendSuffixWithinLimit(string txtbox, string alert, int thelengthicolumn)
	{
		return NameUtilities.AppendSuffix(txtbox, alert, thelengthicolumn);
	}

	/// <summary>
	/// Sets the primary key name, passes the columns to the foreign key widget and,
	/// when the columns changed, refills the primary and unique key column lists
	/// </summary>
	private void RebuildPrimaryKey()
	{   
	    // The wait cursor is shown while the lists are rebuilt and the previous cursor is put back
	    // at the end.
	    System.Windows.Forms.Cursor original_cursor = System.Windows.Forms.Cursor.Current;
	    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

	    // A primary key name is generated only when the box is blank or disabled, so a name the
	    // user typed is kept; the table name plus "_PK" is then passed through
	    // AppendSuffixWithinLimit with the KeyNumber limit.
	    if (LengthTextBox.Text == null || LengthTextBox.Text.Trim().Length == 0 || !LengthTextBox.Enabled)
	    {
		LengthTextBox.Text = NameUtilities.ToDisplayName(NameUtilities.ToInternalName(TableNameTextBox.Text) + "_PK");
		LengthTextBox.Text = AppendSuffixWithinLimit(LengthTextBox.Text, "_PK", KeyNumber);
	    }

	    // ColumnsByIdentity is rebuilt on every call, keyed by each column's position; the foreign
	    // key widget gets the names keyed 0, 1, 2 in the order ColumnsByName yields them.
	    ColumnsByIdentity.Clear();
	    SortedList wizOutputCol2 = new SortedList();
	    int cnt = 0;
	    foreach (String s in ColumnsByName.Keys)
	    {   
		wizOutputCol2.Add(cnt++, s);
		ColumnDefinition column = (ColumnDefinition) ColumnsByName[s];
		ColumnsByIdentity.Add(column.Position(), column);
	    }
	    ForeignKeyWidget.GridTableColumns = wizOutputCol2;

	    // The primary and unique column lists are refilled only after a column edit, so choices
	    // made on the key steps survive going back and forth without changes.
	    if (columnsChanged)
	    {
		SelectedKeysListBox.Items.Clear();
		ReferencedColumnsListBox.Items.Clear();
		KeyConstraint key = null;
		int keyIndex = -1;
		foreach (String s in ColumnsByName.Keys)
		{
		    ColumnDefinition column = (ColumnDefinition) ColumnsByName[s];
		    // BLOB, CLOB and DBCLOB columns and nullable columns cannot be key columns: each is
		    // taken out of the chosen primary-key list and, if a unique key holds it, out of the
		    // key list box, and key.SetColumns is called with the name.
		    if (column.DataType().TypeName().Equals(DataTypeInfo.Blob) ||
			column.DataType().TypeName().Equals(DataTypeInfo.Clob) ||
			column.DataType().TypeName().Equals(DataTypeInfo.DbClob) ||
			column.IsNullable())
		    {
			if (ProjectListBox.Items.Contains(s))
			    ProjectListBox.Items.Remove(s);
			if (this.FindKeyContaining(s, out key, out keyIndex))
			{
			    if (TableListBox.Items.Contains(s))
				TableListBox.Items.Remove(s);
			    key.SetColumns(s);
			}
		    }
		    else
		    {
			// Any other column is offered as a primary-key candidate unless it is already chosen,
			// and as a unique-key candidate unless a unique key holds it or it is already in the
			// key list box.
			if (!ProjectListBox.Items.Contains(s))
			    SelectedKeysListBox.Items.Add(s);
			if (!this.FindKeyContaining(s, out key, out keyIndex))
			{
			    if (!TableListBox.Items.Contains(s))
				ReferencedColumnsListBox.Items.Add(s);
			}
		    }
		}
		// Clearing the flag here means the next call skips the refill until another column edit
		// sets it again.
		columnsChanged = false;
	    }
	    System.Windows.Forms.Cursor.Current = original_cursor;
	}

	/// <summary>
	/// Checks that the list box holds exactly the table's columns
	/// </summary>
	private bool ColumnsMatchList(SortedList columns, ListBox listBox)
	{
	    // Counts must match first; then each name in ColumnsByName must be in the list box.
	    if (columns.Count != listBox.Items.Count) return false;
	    foreach (String s in ColumnsByName.Keys)
	    {
		if (!listBox.Items.Contains(s)) return false;
	    }
	    return true;
	}

	private void OnPrimaryKeyOptionChanged(object sender, System.EventArgs e)
	{
	    // The primary-key controls are on only while SingleKeyRadioButton is checked.
	    this.SetPrimaryKeyControlsEnabled(SingleKeyRadioButton.Checked);
	}

	private void SetPrimaryKeyControlsEnabled(bool enabled)
	{
	    LengthTextBox.Enabled = enabled;
	    SelectedKeysListBox.Enabled = enabled;
	    AddAllButton.Enabled = enabled;
	    AddButton.Enabled = enabled;
	    DeleteColumnButton.Enabled = enabled;
	    EditColumnButton.Enabled = enabled;
	    ProjectListBox.Enabled = enabled;
	}

	private void OnAddSelectedColumns(object sender, System.EventArgs e)
	{
	    // The selection is copied before items are moved, because removing items changes
	    // SelectedItems while it is being read; keying by name adds the moved columns in sorted
	    // name order.
	    SortedList selected = new SortedList();
	    for (int i = 0; i < SelectedKeysListBox.SelectedItems.Count; i++)
	    {
		String s = SelectedKeysListBox.SelectedItems[i].ToString();
		selected.Add(s, s);
	    }
	    for (int i = 0; i < selected.Count; i++)
	    {
		String s = (String) selected.GetByIndex(i);
		SelectedKeysListBox.Items.Remove(s);
		ProjectListBox.Items.Add(s);
	    }
	}

	private void OnRemoveSelectedColumns(object sender, System.EventArgs e)
	{
	    // Keys 0, 1, 2 keep the selection order, and selected[j] reads them back by those integer
	    // keys.
	    SortedList selected = new SortedList();
	    for (int i = 0; i < ProjectListBox.SelectedItems.Count; i++)
	    {
		String s = (String) ProjectListBox.SelectedItems[i];
		selected.Add(i, s);
	    }
	    for (int j = 0; j < selected.Count; j++)
	    {
		String s = (String) selected[j];
		ProjectListBox.Items.Remove(s);
		SelectedKeysListBox.Items.Add(s);
	    }
	}

	private void OnMovePrimaryKeyColumnUp(object sender, System.EventArgs e)
	{
	    int index = ProjectListBox.SelectedIndex;
	    // Moving up needs exactly one selected item that is not already first; for example, index
	    // 2 is removed and inserted at 1, then selected again.
	    if (index == -1 || index == 0 || ProjectListBox.SelectedItems.Count > 1) return;
	    String s = (String) ProjectListBox.Items[index];
	    ProjectListBox.Items.Remove(s);
	    ProjectListBox.Items.Insert(index - 1, s);
	    ProjectListBox.SelectedItem = s;
	}

	private void OnMovePrimaryKeyColumnDown(object sender, System.EventArgs e)
	{
	    int index = ProjectListBox.SelectedIndex;
	    // Moving down needs exactly one selected item that is not last; with four items, index 3
	    // is refused and index 1 moves to 2.
	    if (index == -1 || index >= ProjectListBox.Items.Count - 1 || ProjectListBox.SelectedItems.Count != 1) return;
	    String s = (String) ProjectListBox.Items[index];
	    ProjectListBox.Items.Remove(s);
	    ProjectListBox.Items.Insert(index + 1, s);
	    ProjectListBox.SelectedItem = s;
	}

	private void OnPlaceholderClicked(object sender, System.EventArgs e)
	{
	}

	private void OnSchemaTextChanged(object sender, System.EventArgs e)
	{
	    // The normalized schema is added to the drop-down once when it is not blank, and the box
	    // text is set to the normalized form.
	    String schema = NameUtilities.NormalizeName(SchemaBox.Text);
	    if (schema != null && schema.Trim().Length != 0)
	    {
		if (!SchemaBox.Items.Contains(schema))
		    SchemaBox.Items.Add(schema);
	    }
	    SchemaBox.Text = schema;
	}

	/// <summary>
	/// Builds the primary key from the primary key column list
	/// </summary>
	internal void BuildPrimaryKey()
	{
	    // A primary key is built only when the single-key option is checked and at least one
	    // column is chosen; the columns are keyed 0 upward in list order, which gives the key's
	    // column order. Otherwise PrimaryKey is set to null.
	    if (SingleKeyRadioButton.Checked && ProjectListBox.Items.Count != 0)
	    {
		PrimaryKey = new KeyConstraint(LengthTextBox.Text, null, true, KeyNumber);
		for (int i = 0; i < ProjectListBox.Items.Count; i++)
		{
		    String s = (String) ProjectListBox.Items[i];
		    PrimaryKey.ColumnNames().Add(i, s);
		}
		return;
	    }
	    PrimaryKey = null;
	}

	private void SelectKeyByName(string whichUC)
	{
	    KeyConstraint mye = null;
	    // A blank name shows no key and leaves currentKeyName unchanged; an unknown name shows an
	    // empty key list because the lookup yields null.
	    if (whichUC != null && whichUC.Trim().Length != 0)
	    {
		currentKeyName = whichUC;
		mye = (KeyConstraint) ForeignKeysByName[currentKeyName];
	    }
	    this.ShowKey(mye);
	}

	private void OnKeysPageShowing(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
	{
	    // With columns present the unique controls start enabled but are turned off again when no
	    // unique key exists yet.
	    if (ColumnsByName.Count != 0)
	    {
		SetUniqueControlsEnabled(true);
		ClearAllButton.Enabled = true;
		AddKeyButton.Enabled = true;
		if (ReferenceComboBox.Items.Count == 0)
		{
		    SetUniqueControlsEnabled(false);
		    return;
		}
		SetUniqueControlsEnabled(true);
		// The selection is set with hasUniqueKeys raised so OnKeySelectionChanged does not react,
		// and the key is then shown once by SelectKeyByName.
		hasUniqueKeys = true;
		ReferenceComboBox.SelectedItem = currentKeyName;
		hasUniqueKeys = false;
		this.SelectKeyByName(currentKeyName);
		return;
	    }
	    // With no columns the candidate list is emptied, the add buttons are disabled and
	    // KeyConstraint.UnnamedKeyCounter is reset to 0.
	    ReferencedColumnsListBox.Items.Clear();
	    if (ReferenceComboBox.Items.Count == 0)
		SetUniqueControlsEnabled(false);
	    this.ShowKey(null);
	    hasUniqueKeys = true;
	    ReferenceComboBox.SelectedItem = currentKeyName;
	    hasUniqueKeys = false;
	    this.SelectKeyByName(currentKeyName);
	    ClearAllButton.Enabled = false;
	    AddKeyButton.Enabled = false;
	    KeyConstraint.UnnamedKeyCounter = 0;
	}

	private void OnKeyNameTextChanged(object sender, System.EventArgs e)
	{
	    currentKeyName = ReferenceComboBox.Text;
	}

	private void OnKeySelectionChanged(object sender, System.EventArgs e)
	{
	    // Changes the code itself makes to the combo box are ignored here; only user choices
	    // select a key.
	    if (hasUniqueKeys) return;
	    this.SelectKeyByName(NameUtilities.NormalizeName(ReferenceComboBox.Text));
	}

	/// <summary>
	/// Renames the current unique key to the name in the combo box, or selects the key of that name
	/// </summary>
	private void RenameSelectedKey()
	{
	    // With no current key there is nothing to rename, so the selected text simply becomes the
	    // current key name.
	    if (currentKeyName == null || currentKeyName.Trim().Length == 0)
	    {
		currentKeyName = NameUtilities.NormalizeName(ReferenceComboBox.SelectedText);
		return;
	    }
	    String newName = NameUtilities.NormalizeName(ReferenceComboBox.Text);
	    hasUniqueKeys = true;
	    KeyConstraint ee;
	    // If the new name already belongs to a key, that key is selected instead of renaming the
	    // current one, so two keys never share a name in ForeignKeysByName.
	    if (ForeignKeysByName.Contains(newName))
	    {
		ReferenceComboBox.SelectedItem = newName;
		currentKeyName = newName;
		ee = (KeyConstraint) ForeignKeysByName[currentKeyName];
		this.ShowKey(ee);
		hasUniqueKeys = false;
		return;
	    }
	    // The key is looked up under its old name before it is removed from the map, then stored
	    // again under the new name, and the combo box gets the same change.
	    ReferenceComboBox.Items.Remove(currentKeyName);
	    ee = (KeyConstraint) ForeignKeysByName[currentKeyName];
	    ReferenceComboBox.Items.Add(newName);
	    ee.SetName(newName);
	    ForeignKeysByName.Remove(currentKeyName);
	    ForeignKeysByName.Add(newName, ee);
	    currentKeyName = newName;
	    ReferenceComboBox.SelectedItem = newName;
	    hasUniqueKeys = false;
	}

	private void OnKeyNameLeave(object sender, System.EventArgs e)
	{
	    // A blank name is not allowed; the current key name is put back with hasUniqueKeys raised
	    // so the change is ignored.
	    if (ReferenceComboBox.Text == null || ReferenceComboBox.Text.Trim().Length == 0)
	    {
		hasUniqueKeys = true;
		ReferenceComboBox.Text = currentKeyName;
		hasUniqueKeys = false;
		return;
	    }
	    ReferenceComboBox.Text = NameUtilities.NormalizeName(ReferenceComboBox.Text);
	    // The key is renamed only when the normalized text differs from currentKeyName.
	    if (!currentKeyName.Equals(NameUtilities.NormalizeName(ReferenceComboBox.Text)))
		this.RenameSelectedKey();
	}

	/// <summary>
	/// Selects the first unique key without columns, or adds a new one
	/// </summary>
	private void OnKeysPageEntered(object sender, System.EventArgs e)
	{
	    SetUniqueControlsEnabled(true);
	    // With no unique keys yet, one is created at once.
	    if (ReferenceComboBox.Items.Count == 0)
	    {
		AddUniqueKey();
		return;
	    }
	    // An empty key list box means the current key has no columns yet, so it stays selected.
	    if (TableListBox.Items.Count == 0) return;
	    for (int i = 0; i < ForeignKeysByName.Count; i++)
	    {
		KeyConstraint mye = (KeyConstraint) ForeignKeysByName.GetByIndex(i);
		// The first key with no columns is selected for reuse; only when every key has columns is
		// a new one added.
		if (mye.ColumnNames() == null || mye.ColumnNames().Count == 0)
		{
		    ReferenceComboBox.SelectedItem = mye.GetName();
		    currentKeyName = mye.GetName();
		    return;
		}
	    }
	    AddUniqueKey();
	}

	/// <summary>
	/// Adds a unique key named after the combo box text, or after the table when that name is empty or taken
	/// </summary>
	private void AddUniqueKey()
	{
	    hasUniqueKeys = true;
	    SetUniqueControlsEnabled(true);
	    String name = ReferenceComboBox.Text;
	    String suffix = null;
	    // A blank name or one already used falls back to the table's internal name with the "_UK"
	    // suffix, passed to KeyConstraint with the KeyNumber limit.
	    if (name == null || name.Trim().Length == 0 || ForeignKeysByName.Contains(NameUtilities.NormalizeName(name)))
	    {
		name = NameUtilities.ToInternalName(TableNameTextBox.Text);
		suffix = "_UK";
	    }
	    else
	    {
		name = NameUtilities.NormalizeName(name);
		suffix = null;
	    }
	    KeyConstraint ee = new KeyConstraint(name, suffix, false, KeyNumber);
	    // The combo box entry, the map key and currentKeyName all use the key's own GetName, so
	    // they match each other; the key list box is emptied because the new key has no columns.
	    ReferenceComboBox.Items.Add(ee.GetName());
	    ReferenceComboBox.SelectedItem = ee.GetName();
	    ForeignKeysByName.Add(ee.GetName(), ee);
	    currentKeyName = ee.GetName();
	    TableListBox.Items.Clear();
	    hasUniqueKeys = false;
	}
	
        /// <summary>
        /// Get the generated SQL and the table name
        /// </summary>
        /// <param name="returnOutput1Desc"></param>
        /// <param name="returnOutput1"></param>
        /// <returns></returns>
	protected override String GenerateCode(out String returnOutput1Desc, out String returnOutput1)
	{
	    // The out values give the caption text and the table name; the statement itself comes from
	    // GetCode.
	    returnOutput1Desc = CNLS.loadString("GENERATED_CODE");
	    returnOutput1     = TableNameTextBox.Text;
	    return GetCode();
	}  

	private void LoadKeyColumns(KeyConstraint key)
	{
	    SortedList columns = key.ColumnNames();
	    // The key's columns are added back to the candidate list in the order of their keys.
	    for (int i = 0; i < columns.Count; i++)
		ReferencedColumnsListBox.Items.Add(columns.GetByIndex(i));
	}

	/// <summary>
	/// Removes the selected unique key and returns its columns to the available list
	/// </summary>
	private void OnRemoveKey(object sender, System.EventArgs e)
	{
	    if (ReferenceComboBox.Text == null || ReferenceComboBox.Text.Trim().Length == 0) return;
	    if (ReferenceComboBox.Items.Count == 0)
	    {
		SetUniqueControlsEnabled(false);
		return;
	    }
	    String name = ReferenceComboBox.Text.Trim();
	    // A key is removed only when the typed name is a known key and an item is selected; its
	    // columns go back to the candidate list first, then it leaves the map and the combo box.
	    if (ForeignKeysByName.Count != 0 && ForeignKeysByName.Contains(name) && ReferenceComboBox.SelectedIndex != -1)
	    {
		ClearAllButton.Enabled = true;
		LoadKeyColumns((KeyConstraint) ForeignKeysByName[name]);
		TableListBox.Items.Clear();
		ForeignKeysByName.Remove(name);
		ReferenceComboBox.Items.Remove(name);
		// The first remaining key becomes current; when none remain the unnamed-key counter is
		// reset, the name is cleared and the unique controls are disabled.
		if (ForeignKeysByName.Count != 0)
		{
		    KeyConstraint ee = (KeyConstraint) ForeignKeysByName.GetByIndex(0);
		    currentKeyName = ee.GetName();
		    ReferenceComboBox.Text = ee.GetName();
		    this.ShowKey(ee);
		    return;
		}
		KeyConstraint.UnnamedKeyCounter = 0;
		this.ShowKey(null);
		SetUniqueControlsEnabled(false);
		currentKeyName = null;
		ReferenceComboBox.Text = currentKeyName;
		return;
	    }
	    // Otherwise the typed text is cleared with hasUniqueKeys raised, and the controls are
	    // turned off when no key exists.
	    hasUniqueKeys = true;
	    currentKeyName = null;
	    if (ForeignKeysByName.Count == 0)
		SetUniqueControlsEnabled(false);
	    ReferenceComboBox.Text = currentKeyName;
	    hasUniqueKeys = false;
	}

	private void ShowKey(KeyConstraint key)
	{
	    TableListBox.Items.Clear();
	    if (key == null) return;
	    // The list box is filled in the order of the key's column keys.
	    foreach (object k in key.ColumnNames().Keys)
	    {
		String s = (String) key.ColumnNames()[k];
		TableListBox.Items.Add(s);
	    }
	}

	private void OnAddUniqueColumns(object sender, System.EventArgs e)
	{
	    // The selection is copied with keys 0 upward so items can be moved without changing
	    // SelectedItems while it is being read.
	    SortedList selected = new SortedList();
	    for (int i = 0; i < ReferencedColumnsListBox.SelectedItems.Count; i++)
	    {
		String s = (String) ReferencedColumnsListBox.SelectedItems[i];
		selected.Add(i, s);
	    }
	    for (int j = 0; j < selected.Count; j++)
	    {
		String s = (String) selected[j];
		ReferencedColumnsListBox.Items.Remove(s);
		TableListBox.Items.Add(s);
	    }
	    // With no keys or no selected key, only the list boxes change and no key is updated.
	    if (ForeignKeysByName.Count == 0 || ReferenceComboBox.SelectedIndex == -1) return;
	    KeyConstraint ee = (KeyConstraint) ForeignKeysByName[currentKeyName];
	    // The key's columns are rebuilt from the list box with keys 0 upward, so the key's column
	    // order matches what is shown.
	    ee.ColumnNames().Clear();
	    for (int k = 0; k < TableListBox.Items.Count; k++)
		ee.ColumnNames().Add(k, TableListBox.Items[k]);
	    // ClearAllButton stays enabled only while candidate columns remain.
	    if (ReferencedColumnsListBox.Items.Count != 0)
		ClearAllButton.Enabled = true;
	    else
		ClearAllButton.Enabled = false;
	}

	private void OnRemoveUniqueColumns(object sender, System.EventArgs e)
	{
	    if (ReferenceComboBox.SelectedIndex == -1) return;
	    ClearAllButton.Enabled = true;
	    SortedList selected = new SortedList();
	    for (int i = 0; i < TableListBox.SelectedItems.Count; i++)
	    {
		String s = (String) TableListBox.SelectedItems[i];
		selected.Add(i, s);
	    }
	    for (int j = 0; j < selected.Count; j++)
	    {
		String s = (String) selected[j];
		TableListBox.Items.Remove(s);
		ReferencedColumnsListBox.Items.Add(s);
	    }
	    // With no keys at all the moved columns are not kept in the key list box.
	    if (ForeignKeysByName.Count == 0)
	    {
		TableListBox.Items.Clear();
		return;
	    }
	    KeyConstraint ee = (KeyConstraint) ForeignKeysByName[currentKeyName];
	    ee.ColumnNames().Clear();
	    for (int k = 0; k < TableListBox.Items.Count; k++)
		ee.ColumnNames().Add(k, TableListBox.Items[k]);
	}

	private void OnMoveUniqueColumnUp(object sender, System.EventArgs e)
	{
	    // Moving up needs exactly one selected item that is not first; after the swap the key's
	    // columns are rebuilt in the new order.
	    if (TableListBox.SelectedIndex == 0 || TableListBox.SelectedIndex == -1 || TableListBox.SelectedItems.Count > 1) return;
	    int index = TableListBox.SelectedIndex;
	    String s = (String) TableListBox.Items[index];
	    TableListBox.Items.Remove(s);
	    TableListBox.Items.Insert(index - 1, s);
	    TableListBox.SelectedItem = s;
	    KeyConstraint ee = (KeyConstraint) ForeignKeysByName[currentKeyName];
	    ee.ColumnNames().Clear();
	    for (int k = 0; k < TableListBox.Items.Count; k++)
		ee.ColumnNames().Add(k, TableListBox.Items[k]);
	}

	private void OnMoveUniqueColumnDown(object sender, System.EventArgs e)
	{
	    // SelectedIndex + 1 >= Count catches the last item, which cannot move down; only a single
	    // selected item is moved.
	    if (TableListBox.SelectedIndex + 1 >= TableListBox.Items.Count || TableListBox.SelectedIndex == -1 || TableListBox.SelectedItems.Count > 1) return;
	    int index = TableListBox.SelectedIndex;
	    String s = (String) TableListBox.Items[index];
	    TableListBox.Items.Remove(s);
	    TableListBox.Items.Insert(index + 1, s);
	    TableListBox.SelectedItem = s;
	    KeyConstraint ee = (KeyConstraint) ForeignKeysByName[currentKeyName];
	    ee.ColumnNames().Clear();
	    for (int k = 0; k < TableListBox.Items.Count; k++)
		ee.ColumnNames().Add(k, TableListBox.Items[k]);
	}

	private void OnKeysPageNext(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
	{
	}

	private void OnShowColumnDialog(object sender, System.EventArgs e)
	{
	    columnSelectionDialog.ShowDialog();
	}

	private void SetUniqueControlsEnabled(bool enabled)
	{
	    // The list boxes and buttons of the unique-key step are enabled or disabled together.
	    TableListBox.Enabled = enabled;
	    ApplyButton.Enabled = enabled;
	    CancelButton.Enabled = enabled;
	    RemoveKeyColumnButton.Enabled = enabled;
	    AddKeyColumnButton.Enabled = enabled;
	    ReferencedColumnsListBox.Enabled = enabled;
	}
    }

}
