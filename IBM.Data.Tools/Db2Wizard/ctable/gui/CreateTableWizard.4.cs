/*
 * Loads, edits and summarizes the table being defined across the wizard pages. LoadFromXml
 * restores the name, schema, table space, comment, columns, primary and unique keys and the
 * default-value options from the saved XML, and PopulateSummary reads that state back into summary
 * rows. Columns are kept in ColumnsByName, and BuildSortedColumns orders them by position through
 * the shared ColumnsByIdentity list. Default values are edited through the shared foreignKeys
 * dialog: OnEditDefaultClick enables the choices that fit the column's type,
 * InitializeOptionsDialog loads the column into the dialog, and the choice is written back only on
 * OK. Page events keep Next and Finish off until there is a table name and at least one column.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
	public partial class CreateTableWizard : ConnectionWizardPage
	{
		/// <summary>
		/// Fills the pages of the wizard from the XML document
		/// </summary>
		public override void LoadFromXml()
		{
			// The schema choices are filled from the connection XML before the saved schema name
			// is assigned a few lines below.
			SchemaComboBox.PopulateTheSchemaComboBox(this.DataConnectionXML);
			TableNameTextBox.Text = NameUtilities.removeLeadingQuotes(GetXmlNodeValueRelative("TABLE_NAME"));
			// The name was just read without quotes, so quotes are added back for the foreign key
			// widget's parent table.
			ForeignKeyWidget.ParentTableName = NameUtilities.addLeadingQuotes(TableNameTextBox.Text);
			SchemaComboBox.DB2SchemaName = NameUtilities.removeLeadingQuotes
				(GetXmlNodeValueRelative("SCHEMA_NAME"));
			SchemaBox.Text = NameUtilities.removeLeadingQuotes(GetXmlNodeValueRelative(
				"TABLE_SPACE"));
			CommentTextBox.Text = GetXmlNodeValueRelative("COMMENT");

			((IBMVSWidgetCore)DB2ProjectWidget).FromXML();

			((IBMVSWidgetCore)ScriptOptionsWidget).FromXML();

			// PRIMARY_KEY and UNIQUE_KEYS are checked for null below, but COLUMNS is used
			// directly, so the saved XML must contain it.
			XmlNode colNodesParent = GetXmlNodeRelative("COLUMNS");
			XmlNodeList colNodes = colNodesParent.SelectNodes("COLUMN");
			//clear the sorted list of the current columns in the columns model
			ColumnsByName.Clear();
			ColumnListBox.Clear();
			// Keyed by column position. SortedList.Add throws on a duplicate key, so two saved
			// columns with the same COLNO stop the load.
			SortedList sl = new SortedList() ;
			foreach (XmlNode colNode in colNodes)
			{
				//create a column helper object.
				ColumnDefinition nextCol = new ColumnDefinition();
				//set all the parameters	
				nextCol.LoadFromXmlNode(colNode);

				sl.Add(nextCol.Position(), nextCol);
			}

			//fill the listbox
			currentColumn = null;
			// sl[i] looks up by key, not by index, so this walks positions 0 to Count-1. Saved
			// positions must run from 0 without gaps; for example, positions 0, 1 and 2 list three
			// columns in that order.
			for (int i = 0; i < sl.Count; i++)
			{
				currentColumn = (ColumnDefinition)sl[i];
				ColumnListBox.AddToTheListBox(currentColumn, currentColumn.ColumnName());
			}
			// Shows the column added last, which is the highest position, or null when the table
			// has no columns.
			ShowColumn(currentColumn);

			//primary key
			PrimaryKey = null;
			XmlNode primaryKeyNode = GetXmlNodeRelative("PRIMARY_KEY");
			// A primary key exists only when the node is present; it is flagged as primary before
			// its columns are loaded.
			if (primaryKeyNode != null)
			{
				SingleKeyRadioButton.Checked = true;
				PrimaryKey = new KeyConstraint(KeyNumber);
				PrimaryKey.SetIsPrimary(true);
				PrimaryKey.LoadFromXmlNode(primaryKeyNode);
			}

			//unique keys
			ForeignKeysByName.Clear();
			XmlNode uniqueKeysParentNode = GetXmlNodeRelative("UNIQUE_KEYS");
			// Each unique key is offered in ReferenceComboBox and stored by name; the last key
			// loaded becomes the combo's text.
			if (uniqueKeysParentNode != null)
			{
				hasUniqueKeys = true;
				XmlNodeList uniqueKeysNodes = uniqueKeysParentNode.SelectNodes("UNIQUE_KEY");
				foreach (XmlNode uniqueKeyNode in uniqueKeysNodes)
				{
					KeyConstraint uniqueKey = new KeyConstraint(KeyNumber);
					uniqueKey.LoadFromXmlNode(uniqueKeyNode);
					currentKeyName = uniqueKey.KeyName();
					ReferenceComboBox.Items.Add(uniqueKey.KeyName());
					ForeignKeysByName.Add(uniqueKey.KeyName(), uniqueKey);
				}
				hasUniqueKeys = false;
				ReferenceComboBox.Text = currentKeyName;
			}

			((IBMVSWidgetCore)ForeignKeyWidget).FromXML();

			//ADVANCED_VALUE_OPTIONS
			XmlNode advancedValueOptionsNode = GetXmlNodeRelative("ADVANCED_VALUE_OPTIONS");
			// Each branch returns, so exactly one value option is selected. Any TYPE other than
			// NONE, DEFAULT or FORMULA is read as an identity.
			XmlNode valueTypeNode = advancedValueOptionsNode.SelectSingleNode("TYPE");
			XmlNode valueNode = advancedValueOptionsNode.SelectSingleNode("VALUE");
			if (valueTypeNode.InnerText.Equals("NONE"))
			{
				foreignKeys.NoDefaultRadioButton.Checked = true;
				return;
			}
			if (valueTypeNode.InnerText.Equals("DEFAULT"))
			{
				foreignKeys.DefaultValueRadioButton.Checked = true;
				foreignKeys.DefaultValueTextBox.Text = valueNode.InnerText;
				return;
			}
			else if (valueTypeNode.InnerText.Equals("FORMULA"))
			{
				foreignKeys.FormulaRadioButton.Checked = true;
				foreignKeys.FormulaTextBox.Text = valueNode.InnerText;
				return;
			}
			else
			{
				foreignKeys.IdentityRadioButton.Checked = true;
				foreignKeys.StartValueUpDown.Text = NameUtilities.readvalue(advancedValueOptionsNode, "IDENTITY_INITIAL_VALUE");
				foreignKeys.IncrementUpDown.Text = NameUtilities.readvalue(advancedValueOptionsNode, "IDENTITY_INCREMENT_VALUE");
				// Boolean.Parse accepts only "true" or "false" in any case and throws on anything
				// else.
				foreignKeys.MaintainCacheCheckBox.Checked = Boolean.Parse(
					NameUtilities.readBooleanValue(advancedValueOptionsNode, "IDENTITY_MAINTAIN_CACHE"));
				return;
			}
		}

		/// <summary>
		/// Overriden function to set up the tags for the XML document that gets serialized.
		/// </summary>
		/// <param name="xmlRootTag">tag representing the XML root node.</param>
		/// <param name="xmlTag">tag representing a serialized version of the widget.</param>
		protected override void OnSetUpXmlTags(out string xmlRootTag, out string xmlTag)
		{
			xmlRootTag = "TABLE_WIZARD_XML_ROOT" ;
			xmlTag = "TABLE";
		}//end of function

		/// <summary>
		/// Scans every key in ForeignKeysByName and stops at the first whose column list contains
		/// columnName, returning its index in that list. On a miss, lKey still holds the last key
		/// examined rather than null, so callers must check the return value first.
		/// </summary>
		private bool FindKeyContaining(string columnName, out KeyConstraint lKey, out int positionInConstraintName)
		{
			IEnumerator myEnu = this.ForeignKeysByName.Keys.GetEnumerator();
			lKey = null;

			while (myEnu.MoveNext())
			{
				lKey = (KeyConstraint)this.ForeignKeysByName[myEnu.Current];
				
				positionInConstraintName = lKey.ColumnNames().IndexOfValue(columnName);
				if (positionInConstraintName != -1)
					return true;
			}
			positionInConstraintName = -1;
			return false;
		}

		/// <summary>
		/// Adds rows for table name, schema, table space, columns, primary key and unique keys,
		/// then lets the foreign key widget add its own rows.
		/// </summary>
		public override void PopulateSummary(IBMVSWidgetCore whichWidget)
		{
			IBMVSSummaryPageWidget summaryPage = (IBMVSSummaryPageWidget)whichWidget;

			summaryPage.PopulateTheListView(CNLS.loadString("INDX_WIZ_TABLENAME"), TableNameTextBox.Text);
			summaryPage.PopulateTheListView(CNLS.loadString("INDX_WIZ_SCHEMA_NAME"), SchemaComboBox.DB2SchemaName);
			summaryPage.PopulateTheListView(CNLS.loadString("INDX_WIZ_TABLE_SPACE"), SchemaBox.Text);

			// Columns are listed in position order. output starts as null, and null + text
			// concatenates as empty text. Each entry gets ", " after it and the last two
			// characters are cut, so entries X and Y give "X, Y". With no columns the row is still
			// added, holding null.
			SortedList getsortedlist = BuildSortedColumns();
			IEnumerator myEnum = getsortedlist.Keys.GetEnumerator();
			string output = null;
			while (myEnum.MoveNext())
			{
				ColumnDefinition colname = (ColumnDefinition)getsortedlist[myEnum.Current];
				output = output + colname.ToString() + ", ";
			}

			if (output != null)
				output = output.Substring(0, output.Length - 2);

			summaryPage.PopulateTheListView(CNLS.loadString("INDX_WIZ_PAGE2_CAPTION"), output);

			//====for primary key
			if (PrimaryKey != null)
			{
				summaryPage.PopulateTheListView(CNLS.loadString("FOREIGN_KEY_PKEY_LABEL"), PrimaryKey.ToString());
			}

			// Unique keys are walked by index with GetKey. Each gives "name: text, ", and the row
			// appears only if at least one key produced text.
			output = null;
			int count = 0;
			string lkName;
			KeyConstraint cLkName;

			//======for unique keys
			while (count < ForeignKeysByName.Count)
			{
				lkName = (string)this.ForeignKeysByName.GetKey(count);
				cLkName = (KeyConstraint)this.ForeignKeysByName[lkName];

				string uKkident = cLkName.ToString();
				if (uKkident != null)
				{
					string[] concatlist = new string[]{output, lkName, ": ", uKkident, ", "};
					output = String.Concat(concatlist);
				}

				count++;
			}

			if (output != null)
			{
				output = output.Substring(0, output.Length - 2);
				summaryPage.PopulateTheListView(CNLS.loadString("TABLE_WIZ_UNIQUE_KEYS"), output);
			}

			((IBMVSWidgetCore)ForeignKeyWidget).UpdateSummary(whichWidget);

		}//end of summary call back function

		//shows the options dialog for the default value of the current column
		private void OnEditDefaultClick(object sender, EventArgs e)
		{
			// currentColumn must be set here. All listed types allow a formula; of them, only
			// INTEGER, SMALLINT, BIGINT and DECIMAL also allow an identity. For example, DATE
			// enables the formula and disables the identity, and any type outside the list
			// disables both. The no-default and default-value choices are never disabled here.
			object typeName = currentColumn.DataType().GetTypeName();
			if (typeName.Equals(DataTypeInfo.INTEGER) || typeName.Equals(DataTypeInfo.SMALLINT)
				|| typeName.Equals(DataTypeInfo.CHAR) || typeName.Equals(DataTypeInfo.DATE)
				|| typeName.Equals(DataTypeInfo.TIME) || typeName.Equals(DataTypeInfo.TIMESTAMP)
				|| typeName.Equals(DataTypeInfo.DOUBLE) || typeName.Equals(DataTypeInfo.REAL)
				|| typeName.Equals(DataTypeInfo.VARCHAR) || typeName.Equals(DataTypeInfo.BIGINT)
				|| typeName.Equals(DataTypeInfo.DECIMAL))
			{
				if (typeName.Equals(DataTypeInfo.INTEGER) || typeName.Equals(DataTypeInfo.SMALLINT)
					|| typeName.Equals(DataTypeInfo.BIGINT) || typeName.Equals(DataTypeInfo.DECIMAL))
				{
					foreignKeys.IdentityRadioButton.Enabled = true;
					foreignKeys.SetIdentityOptionsEnabled(true);
				}
				else
				{
					foreignKeys.IdentityRadioButton.Enabled = false;
					foreignKeys.SetIdentityOptionsEnabled(false);
				}
				foreignKeys.FormulaRadioButton.Enabled = true;
				foreignKeys.FormulaTextBox.Enabled = true;
			}
			else
			{
				foreignKeys.FormulaRadioButton.Enabled = false;
				foreignKeys.FormulaTextBox.Enabled = false;
				foreignKeys.IdentityRadioButton.Enabled = false;
				foreignKeys.SetIdentityOptionsEnabled(false);
			}

			// The options are enabled first, then the dialog is loaded from the column.
			InitializeOptionsDialog();
			foreignKeys.ShowDialog();
			// Any result other than OK leaves the column unchanged.
			if (foreignKeys.DialogResult != DialogResult.OK)
				return;

			// Default and Expression store their text in the same default value field. Identity
			// stores the up-down values as text; the cache size is stored even when the cache box
			// is unchecked, because HasCache alone decides whether it is used.
			if (foreignKeys.NoDefaultRadioButton.Checked)
			{
				currentColumn.SetDefaultKind(ColumnDefinition.ColumnDefaultKind.None);
				currentColumn.SetDefaultValue(null);
			}
			else if (foreignKeys.DefaultValueRadioButton.Checked)
			{
				currentColumn.SetDefaultKind(ColumnDefinition.ColumnDefaultKind.Default);
				currentColumn.SetDefaultValue(foreignKeys.DefaultValueTextBox.Text);
			}
			else if (foreignKeys.FormulaRadioButton.Checked)
			{
				currentColumn.SetDefaultKind(ColumnDefinition.ColumnDefaultKind.Expression);
				currentColumn.SetDefaultValue(foreignKeys.FormulaTextBox.Text);
			}
			else if (foreignKeys.IdentityRadioButton.Checked)
			{
				currentColumn.SetDefaultKind(ColumnDefinition.ColumnDefaultKind.Identity);
				currentColumn.SetIdentityStart(foreignKeys.StartValueUpDown.Value.ToString());
				currentColumn.SetIdentityIncrement(foreignKeys.IncrementUpDown.Value.ToString());
				currentColumn.SetHasCache(foreignKeys.MaintainCacheCheckBox.Checked);
				currentColumn.SetCacheSize(foreignKeys.CacheSizeUpDown.Value.ToString());
			}
		}

		//fills the options dialog from the current column
		private void InitializeOptionsDialog()
		{
			// Each kind selects its radio button and clears the text boxes that do not apply. For
			// Identity, the up-down controls are not reloaded from the column and keep the values
			// the shared dialog last held.
			if (currentColumn.DefaultKind() == ColumnDefinition.ColumnDefaultKind.None)
			{
				foreignKeys.NoDefaultRadioButton.Checked = true;
				foreignKeys.DefaultValueTextBox.Text = null;
				foreignKeys.FormulaTextBox.Text = null;
				foreignKeys.SetIdentityOptionsEnabled(false);
			}
			else if (currentColumn.DefaultKind() == ColumnDefinition.ColumnDefaultKind.Default)
			{
				foreignKeys.DefaultValueRadioButton.Checked = true;
				foreignKeys.DefaultValueTextBox.Text = currentColumn.DefaultValue();
				foreignKeys.FormulaTextBox.Text = null;
				foreignKeys.SetIdentityOptionsEnabled(false);
			}
			else if (currentColumn.DefaultKind() == ColumnDefinition.ColumnDefaultKind.Expression)
			{
				foreignKeys.FormulaRadioButton.Checked = true;
				foreignKeys.FormulaTextBox.Text = currentColumn.DefaultValue();
				foreignKeys.DefaultValueTextBox.Text = null;
				foreignKeys.SetIdentityOptionsEnabled(false);
			}
			else if (currentColumn.DefaultKind() == ColumnDefinition.ColumnDefaultKind.Identity)
			{
				foreignKeys.IdentityRadioButton.Checked = true;
				foreignKeys.SetIdentityOptionsEnabled(true);
				foreignKeys.DefaultValueTextBox.Text = null;
				foreignKeys.FormulaTextBox.Text = null;
			}
		}

		//checks that the table has a name before the page is left
		private void OnPageValidating(object sender, WizardPageCancelEventArgs e)
		{
			// Finish needs at least one column, and Next is then set to match Finish, replacing
			// the value OnTableNameChanged set. A blank name still cancels leaving the page.
			if (ColumnsByName.Count == 0)
				ColumnsGroupBox.Enabled = false;
			else
				ColumnsGroupBox.Enabled = true;

			wizard.FinishButtonEnabled = ColumnsGroupBox.Enabled;
			wizard.NextButtonEnabled = wizard.FinishButtonEnabled;

			// Trim makes a name of only spaces, such as "   ", count as missing.
			if (TableNameTextBox.Text == null || TableNameTextBox.Text.Trim().Length == 0)
			{
				MessageBox.Show(CNLS.loadString("TBL_WIZ_NO_TBLNAME_ERROR"), CNLS.loadString("NO_TBL_NAME_ERR_TITLE"));
				e.Cancel = true;
			}
		}

		private void OnPageLeaving(object sender, WizardPageCancelEventArgs e)
		{
		}

		/// <summary>
		/// call back function for when the TextChanged event is raised off the table name textbox
		/// enables or disables the next button
		/// </summary>
		/// <param name="sender">who raised this event</param>
		/// <param name="e">event args</param>
		private void OnTableNameChanged(object sender, EventArgs e)
		{
			// Checked before Trim, which cannot be called on null.
			if (TableNameTextBox.Text == null)
			{
				wizard.NextButtonEnabled = false;
				return;
			}
			if (TableNameTextBox.Text.Trim().Length == 0)
				wizard.NextButtonEnabled = false;
			else
				wizard.NextButtonEnabled = true;
		}

		private void OnPageEntered(object sender, WizardPageCancelEventArgs e)
		{
		}

		private void OnPageFinishing(object sender, WizardPageCancelEventArgs e)
		{
		}

		private void OnPageCanceling(object sender, WizardPageCancelEventArgs e)
		{
		}

		private void OnPageShowing(object sender, WizardPageCancelEventArgs e)
		{
		}

		private void OnPageHidden(object sender, WizardPageCancelEventArgs e)
		{
		}

		private void OnPageClosing(object sender, WizardPageCancelEventArgs e)
		{
		}

		private void OnPageActivating(object sender, WizardPageCancelEventArgs e)
		{
		}

		private void OnSampleEvent(object sender, EventArgs e)
		{
		}

		protected override void OnFinishButtonClick(object sender, EventArgs e)
		{
			// The primary key is rebuilt before the base handler runs.
			RebuildPrimaryKey();
			base.OnFinishButtonClick(sender, e);
		}

		//shows the dialog for the on update and on delete clauses of the foreign key
		private void OnEditForeignKeyClick(object sender, EventArgs e)
		{
			// Without a current foreign key, a message is shown and nothing is edited.
			ForeignKeyClass fk = ForeignKeyWidget.m_currentForeignKey;
			if (fk == null)
			{
				MessageBox.Show(CNLS.loadString("FKEY_ERROR_MESSAGE"),
					CNLS.loadString("FKEY_ERROR_TITLE"));
				return;
			}
			// The dialog starts from the key's current clauses, and its combo texts are copied
			// back to the key only when it closes with OK.
			foreignKeyDialog.OnDeleteComboBox.Text = fk.OnDelete;
			foreignKeyDialog.OnUpdateComboBox.Text = fk.OnUpdate;
			foreignKeyDialog.ShowDialog();
			if (foreignKeyDialog.DialogResult != DialogResult.OK)
				return;
			fk.OnUpdate = foreignKeyDialog.OnUpdateComboBox.Text;
			fk.OnDelete = foreignKeyDialog.OnDeleteComboBox.Text;
		}

		private void OnColumnsChanged(object sender, EventArgs e)
		{
		}

		private void OnImportPageLeaving(object sender, WizardPageCancelEventArgs e)
		{
		}

		//call back function for clicking the import button
		private void OnImportTablesClick(object sender, System.EventArgs e)
		{
			// The import dialog uses the page's SQL analyzer, its connection XML and the schema
			// currently selected. On Cancel the column list is left as it was.
			IBMVSTblMappingImport ifobj = new IBMVSTblMappingImport();
			ifobj.SetSQLAnalyzer(sqlAnalyzer);
			ifobj.Init(this.DataConnectionXML, CNLS.loadString("IMPORT"), this.SchemaComboBox.DB2SchemaName);
			ifobj.ShowDialog();
			if (ifobj.DialogResult == DialogResult.Cancel)
				return;
		
			ArrayList resultarray = ifobj.ListOfImportedTables;
			AddImportedColumns(resultarray);
			columnsChanged = true;
		}

		/// <summary>
		/// Each imported column becomes a new ColumnDefinition, whose generated name is replaced by
		/// the source name. Its position is the current item count, so with three columns listed,
		/// two imports get positions 3 and 4.
		/// </summary>
		private void AddImportedColumns(ArrayList resultarray)
		{
			ColumnListBox.IgnoreSelectedIndexChanged = false;

			//get the selected listbox item before changing the listbox content so that we can reset it
			string selectedItem = (string)ColumnListBox.m_IBMVSListBox.SelectedItem;

			foreach (DataMapColumnObject mc in resultarray)
			{
				currentColumn = new ColumnDefinition();
				currentColumn.SetColumnName(mc.SourceName);
				currentColumn.SetDataType(mc.DType.db2string());
				currentColumn.SetIsNullable(mc.Nullable);
				currentColumn.SetPosition(ColumnListBox.NumberOfItemsInTheListBox);

				ColumnListBox.AddToTheListBox(currentColumn, currentColumn.ColumnName());
			}

			ColumnListBox.IgnoreSelectedIndexChanged = false;

			//dont rely on listbox to do it. Do it manually
			if (currentColumn != null)
			{
				ColumnListBox.m_IBMVSListBox.SelectedItem = currentColumn.ColumnName();
			}
			else
			{
				ColumnListBox.m_IBMVSListBox.SelectedItem = selectedItem;
			}
			
		}//end of function

		protected override void OnHelpButtonClick(object sender, EventArgs e)
		{
			// Any exception raised while showing help is swallowed, so a help failure never stops
			// the wizard.
			try
			{
				this.OnHelpRequested(new HelpEventArgs(new Point(0, 0)));
			}
			catch (Exception)
			{ }
		}//end of help request call back

		private void OnPageBackPressed(object sender, WizardPageCancelEventArgs e)
		{
		}

		//resets the columns page when it is shown without any columns
		private void OnPageSelectionChanged(object sender, EventArgs e)
		{
			// On an empty columns page the shared sequence is reset, so the next generated column
			// name ends in 1; Next and Finish stay off until columns exist.
			if (wizard.SelectedPage == ColumnsPage)
			{
				if (ColumnsByName.Count == 0)
				{
					ColumnDefinition.ColumnSequence = 0;
					ShowColumn(null);
					wizard.NextButtonEnabled = false;
					wizard.FinishButtonEnabled = false;
				}
			}
		}

		/// <summary>
		/// Only VARCHAR yields a type, with size 256; any other text returns null.
		/// </summary>
		private DataTypeInfo CreateDataType(object sender, string thistext)
		{
			if (thistext.Equals(DataTypeInfo.VARCHAR))
			{
				DataTypeInfo temp = DataTypeInfo.FromName(DataTypeInfo.VARCHAR);
				temp.setSize(256);
				return temp;
			}
			return null;
		}

		/// <summary>
		/// Returns the columns of the table sorted by their position
		/// </summary>
		public SortedList BuildSortedColumns()
		{
			// ColumnsByIdentity is cleared and refilled on every call and the same instance is
			// returned, so a list obtained earlier changes on the next call. It is keyed by
			// position, and SortedList.Add throws if two columns share one.
			ColumnsByIdentity.Clear();

			IEnumerator myEnumerator = ColumnsByName.Keys.GetEnumerator();

			while (myEnumerator.MoveNext())
			{
				string keyname = (string)myEnumerator.Current;
				ColumnDefinition col_name = (ColumnDefinition)ColumnsByName[keyname];
				ColumnsByIdentity.Add(col_name.Position(), col_name);
			}
			return ColumnsByIdentity;
		}
	}
}
