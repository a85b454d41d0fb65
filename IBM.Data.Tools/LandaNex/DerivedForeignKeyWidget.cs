using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Drawing;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using CBELinker=IBM.Data.Tools.db2vcmui.gui.TableObject;
using IBM.Data.Tools.Widgets;

namespace LandaNex
{
	/// <summary>
	/// This widget extends the standard foreign key widget
	/// with controls for the on delete and on update actions.
	/// </summary>
	public class DerivedForeignKeyWidget : IBMVSDb2ForeignKeyWidget
	{
		/// <summary>
		/// The action strings below are both the combo box items and the text written to
		/// ACTION_ON_DELETE and ACTION_ON_UPDATE, so they must match what the model expects.
		/// </summary>
		public const String FKEY_PREFIX = "_FK";

		//action for foreign key
		public const string NO_ACTION = "NO ACTION";
		public const string RESTRICT = "RESTRICT";
		public const string CASCADE = "CASCADE";
		public const string SET_NULL = "SET NULL";	

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor to handle the components (instantiate and declare at design time)
		/// </summary>
		public DerivedForeignKeyWidget()
		{
			InitializeComponent();

			// Clear all the visibility that is set in the base class.
			foreignKeysLabel.Visible = false;
			foreignKeysComboBox.Visible = false;
			foreignKeysAddbutton.Visible = false;
			foreignKeysRemoveButton.Visible = false;
			advancedOptionsbutton.Visible = false;

			this.addOnUpdateAndOnDeleteControls();
		}

		/// <summary>
		/// Override base class wgt method.
		/// The master DOM model is only initialized when a UI manager is available.
		/// </summary>
		/// <param name="widgetsXMLPath">the XML file to initialize the Master DOM Model</param>
		protected override void InitializeTheMasterDomModel(String widgetsXMLPath)
		{
			// Without a UI manager there is no master model to load from, so the base
			// initialization is skipped and the XML methods below also return early.
			if(UIManager == null)
			{
				return;
			}
		
			base.InitializeTheMasterDomModel(widgetsXMLPath);

		}

		#region initialization stuff

		/// <summary>
		/// Override base class implementation.
		/// This implementation extends the base class,
		/// and also initializes the connection string.
		/// It is not supposed to modify the IBMVSWidgetManager object: 
		/// to do so is a mistake.
		/// </summary>
		/// <param name="manager">a reference to the IBMVSWidgetManager that we can use to fill the fields</param>
		/// <param name="xPath">the Xpath relative to its parent from where we are supposed to search</param>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager, String xPath)
		{
			base.InitializeTheChildren(manager, xPath);
			// The connection XML is taken from the manager only after the base has initialized the
			// children, so the base call cannot overwrite it.
			base.ConnectionStringXML = manager.DataConnectionXML;
		}

		#endregion

		/// <summary>
		/// Combo boxes reuse the visible label text as their accessible name and description, so
		/// this must run after the label texts are set.
		/// </summary>
		public override void Accesselize()
		{
			onDeleteComboBox.AccessibleName = onDeleteLabel.Text;
			onDeleteComboBox.AccessibleDescription = onDeleteLabel.Text;
			onDeleteComboBox.AccessibleRole = AccessibleRole.ComboBox;

			onUpdateComboBox.AccessibleName = onUpdateLabel.Text;
			onUpdateComboBox.AccessibleDescription = onUpdateLabel.Text;
			onUpdateComboBox.AccessibleRole = AccessibleRole.ComboBox;

			foreignKeysTableNameComboBox.AccessibleName = foreignKeysTableNameLabel.Text;
			foreignKeysTableNameComboBox.AccessibleDescription = foreignKeysTableNameLabel.Text;
			foreignKeysTableNameComboBox.AccessibleRole = AccessibleRole.ComboBox;

			foreignKeysSchemaNameComboBox.AccessibleName = foreignKeysSchemaNameLabel.Text;
			foreignKeysSchemaNameComboBox.AccessibleDescription = foreignKeysSchemaNameLabel.Text;
			foreignKeysSchemaNameComboBox.AccessibleRole = AccessibleRole.ComboBox;

		}

		public override void NLSize()
		{
			base.NLSize();
			onDeleteLabel.Text = CNLS.loadString("FKEY_WGT_ON_DELETE");
			onUpdateLabel.Text = CNLS.loadString("FKEY_WGT_ON_UPDATE");

			foreignKeysSchemaNameLabel.Text = CNLS.loadString("FKEY_WGT_TABLE_SCHEMA_NAME");
			// The schema box wraps an inner combo box; both get the name, since assistive tools
			// can land on either.
			foreignKeysSchemaNameComboBox.AccessibleName = foreignKeysSchemaNameLabel.Text;
			foreignKeysSchemaNameComboBox.AccessibleDescription = foreignKeysSchemaNameLabel.Text;
			foreignKeysSchemaNameComboBox.AccessibleRole = AccessibleRole.ComboBox;
			foreignKeysSchemaNameComboBox.SchemaBoxComboBox.AccessibleName = foreignKeysSchemaNameLabel.Text;
			foreignKeysSchemaNameComboBox.SchemaBoxComboBox.AccessibleDescription = foreignKeysSchemaNameLabel.Text;
			foreignKeysSchemaNameComboBox.SchemaBoxComboBox.AccessibleRole = AccessibleRole.ComboBox;

			foreignKeysTableNameLabel.Text = CNLS.loadString("FKEY_WGT_TABLE_NAME");
			foreignKeysTableNameComboBox.AccessibleName = foreignKeysTableNameLabel.Text;
			foreignKeysTableNameComboBox.AccessibleDescription = foreignKeysTableNameLabel.Text;
			foreignKeysTableNameComboBox.AccessibleRole = AccessibleRole.ComboBox;



		}


		#region GUI components

		public System.Windows.Forms.Label onUpdateLabel;

		public System.Windows.Forms.Label onDeleteLabel;


		/// <summary>
		/// Shows the list of possible values for foreign key constraint update value.
		/// </summary>
		public System.Windows.Forms.ComboBox onUpdateComboBox;


		/// <summary>
		/// Shows the list of possible values for foreign key constraint delete value.
		/// </summary>
		public System.Windows.Forms.ComboBox onDeleteComboBox;

		#endregion

		/// <summary>
		/// Builds the on delete and on update labels and combo boxes in code and inserts them into
		/// the base class layout; it runs from the constructor after InitializeComponent, so the
		/// base controls already exist.
		/// </summary>
		private void addOnUpdateAndOnDeleteControls()
		{
			//
			// onUpdateLabel
			//
			tableLayoutPanel1.SuspendLayout();
			fkTableMappingDetailsGroupBox.SuspendLayout();
			tableLayoutPanel4.SuspendLayout();
			tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();

			this.onUpdateLabel = new System.Windows.Forms.Label();
			this.onDeleteLabel = new System.Windows.Forms.Label();
			this.onUpdateComboBox = new System.Windows.Forms.ComboBox();
			this.onDeleteComboBox = new System.Windows.Forms.ComboBox();

			this.onUpdateLabel.AutoSize = true;
			this.onUpdateLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.onUpdateLabel.Location = new System.Drawing.Point(8, 258);
			this.onUpdateLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.onUpdateLabel.Name = "onUpdateLabel";
			this.onUpdateLabel.Size = new System.Drawing.Size(80, 14);
			this.onUpdateLabel.TabIndex = 10;
			this.onUpdateLabel.Text = "On &update GUI";
			this.onUpdateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// onDeleteLabel
			// 
			this.onDeleteLabel.AutoSize = true;
			this.onDeleteLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.onDeleteLabel.Location = new System.Drawing.Point(8, 224);
			this.onDeleteLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.onDeleteLabel.Name = "onDeleteLabel";
			this.onDeleteLabel.Size = new System.Drawing.Size(76, 14);
			this.onDeleteLabel.TabIndex = 8;
			this.onDeleteLabel.Text = "On &delete GUI";
			this.onDeleteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


	
			// 
			// onUpdateComboBox
			// 
			this.onUpdateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.onUpdateComboBox.FormattingEnabled = true;
			this.onUpdateComboBox.ItemHeight = 13;
			this.onUpdateComboBox.Location = new System.Drawing.Point(200, 258);
			this.onUpdateComboBox.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.onUpdateComboBox.Name = "onUpdateComboBox";
			this.onUpdateComboBox.Size = new System.Drawing.Size(336, 21);
			this.onUpdateComboBox.TabIndex = 11;
			this.onUpdateComboBox.AutoSize = true;
			this.onUpdateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// 
			// onDeleteComboBox
			// 
			this.onDeleteComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.onDeleteComboBox.FormattingEnabled = true;
			this.onDeleteComboBox.ItemHeight = 13;
			this.onDeleteComboBox.Location = new System.Drawing.Point(200, 224);
			this.onDeleteComboBox.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.onDeleteComboBox.Name = "onDeleteComboBox";
			this.onDeleteComboBox.Size = new System.Drawing.Size(336, 21);
			this.onDeleteComboBox.TabIndex = 9;
			this.onDeleteComboBox.AutoSize = true;
			this.onDeleteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;




			// Rows 0-2 of the outer layout are collapsed to zero height so the hidden foreign key
			// list, add/remove buttons and advanced options take no space; the controls still
			// exist and are still read and cleared elsewhere.
			this.tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
			this.tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Absolute;
			this.tableLayoutPanel1.RowStyles[2].SizeType = SizeType.Absolute;

			this.tableLayoutPanel1.RowStyles[0].Height = 0;
			this.tableLayoutPanel1.RowStyles[1].Height = 0;
			this.tableLayoutPanel1.RowStyles[2].Height = 0;

			// Two absolute 26-pixel rows are appended to the mapping table, and the new controls
			// go into rows 4 and 5; this assumes the designer layout already holds rows 0-3 for
			// schema, table and the column grid.
			this.tableLayoutPanel4.RowCount = 6;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			this.tableLayoutPanel4.Controls.Add(this.onDeleteLabel, 0, 4);
			this.tableLayoutPanel4.Controls.Add(this.onDeleteComboBox, 1, 4);
			this.tableLayoutPanel4.Controls.Add(this.onUpdateLabel, 0, 5);
			this.tableLayoutPanel4.Controls.Add(this.onUpdateComboBox, 1, 5);
			this.tableLayoutPanel4.RowStyles[4].SizeType = SizeType.Absolute;
			this.tableLayoutPanel4.RowStyles[5].SizeType = SizeType.Absolute;
			
			this.tableLayoutPanel4.AutoScroll = false;
			this.tableLayoutPanel4.AutoSize = false;

			fkTableMappingDetailsGroupBox.AutoSize = false;

			// Tab order is reassigned as a block so the visible controls run 1 to 10 from the
			// mapping group down to on update, and the hidden base-class controls are pushed to
			// 90-94 so they never sit between them.
			fkTableMappingDetailsGroupBox.TabIndex = 1;
			foreignKeysSchemaNameLabel.TabIndex = 2;
			foreignKeysSchemaNameComboBox.TabIndex = 3;
			foreignKeysTableNameLabel.TabIndex = 4;
			foreignKeysTableNameComboBox.TabIndex = 5;
			dB2ColumnGridWidget3.TabIndex = 6;
			onDeleteLabel.TabIndex = 7;
			onDeleteComboBox.TabIndex = 8;
			onUpdateLabel.TabIndex = 9;
			onUpdateComboBox.TabIndex = 10;

			foreignKeysLabel.TabIndex = 90;
			foreignKeysComboBox.TabIndex = 91;
			foreignKeysAddbutton.TabIndex = 92;
			foreignKeysRemoveButton.TabIndex = 93;
			advancedOptionsbutton.TabIndex = 94;

			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			fkTableMappingDetailsGroupBox.ResumeLayout(false);
			fkTableMappingDetailsGroupBox.PerformLayout();
			tableLayoutPanel4.ResumeLayout(false);
			tableLayoutPanel4.PerformLayout();
			tableLayoutPanel2.ResumeLayout(false);
			tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
			
			// Fill in the update and delete combo
			// boxes.
			onDeleteComboBox.Items.Add(NO_ACTION);
			onDeleteComboBox.Items.Add(RESTRICT);
			onDeleteComboBox.Items.Add(CASCADE);
			onDeleteComboBox.Items.Add(SET_NULL);

			onUpdateComboBox.Items.Add(NO_ACTION);
			onUpdateComboBox.Items.Add(RESTRICT);
			// Passing null selects NO ACTION in both boxes, so a new key starts with the same
			// default the clear method restores.
			fillInUpdateAndDeleteAction(null);

		}


		/// <summary>
		/// This method is called when we want to indicate that the component must remove any references
		/// to its relevant XML.  The actual XML in the core is not going to be affected, but
		/// if we were to call ToXML at this point after having called this method, we would
		/// not see anything.
		/// </summary>
		public void ClearForeignKeyWidgetControls()
		{
			// Only local state is cleared; the XML model is untouched, but a later ToXML would
			// write an empty key list.
			m_fKeys.Clear();
			foreignKeysComboBox.Items.Clear();
			foreignKeysSchemaNameComboBox.SchemaBoxComboBox.Text ="";
			foreignKeysTableNameComboBox.Items.Clear();

			dB2ColumnGridWidget3.Clear();

			// fill in defaults if any:
			if(onDeleteComboBox.Items.Count!=0)
			{
				onDeleteComboBox.SelectedIndex = 0;
			}
			if(onUpdateComboBox.Items.Count !=0)
			{
				onUpdateComboBox.SelectedIndex = 0;
			}

		}
		
		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.fkTableMappingDetailsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// fkTableMappingDetailsGroupBox
			// 
			this.fkTableMappingDetailsGroupBox.Enter += new System.EventHandler(this.fkTableMappingDetailsGroupBox_Enter);
			// 
			// advancedOptionsbutton
			// 
			this.advancedOptionsbutton.Click += new System.EventHandler(this.advancedOptionsbutton_Click);
			// 
			// DerivedForeignKeyWidget
			//
			this.Name = "DerivedForeignKeyWidget";
			this.Load += new System.EventHandler(this.DerivedForeignKeyWidget_Load);
			this.fkTableMappingDetailsGroupBox.ResumeLayout(false);
			this.fkTableMappingDetailsGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private void DerivedForeignKeyWidget_Load(object sender, System.EventArgs e)
		{

		}

		private void fkTableMappingDetailsGroupBox_Enter(object sender, System.EventArgs e)
		{

		}

		private void lblFKeyMappingDesc_Click(object sender, System.EventArgs e)
		{

		}

		private void advancedOptionsbutton_Click(object sender, System.EventArgs e)
		{
		}

		#region XML serialization handler
		
		/// <summary>
		/// This method serializes a foreign key which has been customized by the
		/// user or by metadata generation. The method can be overridden in order
		/// to serialize custom items which may not have been accounted for in
		/// a data tools component.
		/// </summary>
		public override void ToXML()
		{
			// Without a UI manager, or without a LIST_OF_FOREIGN_KEYS node, nothing is written and
			// the model keeps its old content.
			if(UIManager == null)
			{
				return;
			}

			XmlNode listOfForeignKeys = GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS");
			if(listOfForeignKeys == null)
			{
				return;
			}

			// Emtpy the listOfForeignKeys element of all children.
			listOfForeignKeys.RemoveAll();
		
			//
			// iterate over the foreign keys sorted list and store the foreign keys information in the XML tree
			//
			for(int i=0; i<m_fKeys.Count; i++)
			{
				ForeignKeyClass fkey = (ForeignKeyClass)m_fKeys.GetByIndex(i);
				
				XmlNode foreignKeyNode	= CreateAndAppendNode("FOREIGN_KEY", listOfForeignKeys);

				XmlNode n		= CreateAndAppendNode("NAME", foreignKeyNode);
				n.InnerText		= Utilities.ParseUserIdentifier(fkey.ForeignKeyName);

				n		= CreateAndAppendNode("FOREIGN_KEY_SCHEMA_NAME", foreignKeyNode);
				n.InnerText		= Utilities.ParseUserIdentifier(fkey.SchemaName);

				n		= CreateAndAppendNode("FOREIGN_KEY_TABLE_NAME", foreignKeyNode);
				n.InnerText		= fkey.TableName;

				n = CreateAndAppendNode("ACTION_ON_DELETE", foreignKeyNode);
				n.InnerText = Utilities.ParseUserIdentifier(fkey.OnDelete);

				n = CreateAndAppendNode("ACTION_ON_UPDATE", foreignKeyNode);
				n.InnerText = Utilities.ParseUserIdentifier(fkey.OnUpdate);

				// External keys and mapped columns are paired by position: index j of one list
				// belongs with index j of the other, so both lists must hold the same count.
				for(int j = 0; j < fkey.ExternalPrimaryKeys.Count; j++)
				{
					XmlNode mappingNode = CreateAndAppendNode("FKEY_MAPPING", foreignKeyNode);

					// Create the value elements of the mapping node:
					String externalKey = ((String)fkey.ExternalPrimaryKeys.GetByIndex(j));
					String column = ((String)fkey.MappedTableColumns.GetByIndex(j));

					XmlNode valueNode = CreateAndAppendNode("EXTERNAL_TABLE_PRIMARY_KEY", mappingNode);
					valueNode.InnerText = Utilities.ParseUserIdentifier(externalKey);

					valueNode = CreateAndAppendNode("COLUMN", mappingNode);
					valueNode.InnerText = Utilities.ParseUserIdentifier(column);
				}
			}

		}


		/// <summary>
		/// Parse foreign keys data from the XML and fill-in the local data structures
		/// </summary>
		public override void FromXML()
		{				   
			if(UIManager == null)
			{
				return;
			}

			//
			// clear current local data structures
			// 
			m_fKeys.Clear();

			//
			// retrieve and check the XML nodes
			//
			XmlNode listOfForeignKeys = GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS");
			if(listOfForeignKeys == null)
			{
				return;
			}

			XmlNodeList foreignKeyNodes=listOfForeignKeys.SelectNodes("FOREIGN_KEY");
			// An empty key list still resets the child widgets before returning, so the grid does
			// not show values from a previous table.
			if(foreignKeyNodes == null || foreignKeyNodes.Count == 0)
			{
				fillInTheChildWidgets(null);
				return;
			}

			foreignKeysComboBox.Items.Clear();

			//
			// iterate through the nodes and parse each one as appropriate
			//
			foreach(XmlNode fkChildNode in foreignKeyNodes)
			{
				ForeignKeyClass myFk					= new ForeignKeyClass(MaxCharsAllowed);
				m_currentForeignKey		= myFk;


				//
				// parse foreign key name
				//
				myFk.ForeignKeyName		= Utilities.GetChildNodeToString(fkChildNode, "NAME");

				//
				// parse foreign key schema name
				//
				String schemaName		= Utilities.GetChildNodeToString(fkChildNode, "FOREIGN_KEY_SCHEMA_NAME");
				if(schemaName != null && schemaName.Length != 0)
				{
					myFk.SchemaName		= SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
				}

				//
				// parse foreign key table name
				//
				String tableName		= Utilities.GetChildNodeToString(fkChildNode, "FOREIGN_KEY_TABLE_NAME");
				myFk.TableName			= tableName;

				String onDelete			= Utilities.GetChildNodeToString(fkChildNode, "ACTION_ON_DELETE");
				if(onDelete != null && onDelete.Length != 0)
					myFk.OnDelete		= SQLIdentifierFormatter.FormatModelIdentifier(onDelete);

				String onUpdate			= Utilities.GetChildNodeToString(fkChildNode, "ACTION_ON_UPDATE");
				if(onUpdate != null && onUpdate.Length != 0)
					myFk.OnUpdate		= SQLIdentifierFormatter.FormatModelIdentifier(onUpdate);

				foreignKeysTableNameComboBox.ResetText();
				foreignKeysSchemaNameComboBox.ResetText();

				// The schema box is seeded with the key's schema only when it has no schemas yet,
				// so the table lookup below has a schema to search.
				if(foreignKeysSchemaNameComboBox.ListOfSchemaObjects.Count == 0 && myFk.SchemaName != null && myFk.SchemaName.Length != 0)
				{
					// We need to populate the first set of tables!
					this.foreignKeysSchemaNameComboBox.AddSchema(myFk.SchemaName);
				}

				//
				// parse fkey mapping nodes
				//
				XmlNodeList mappingChildNodes       	= fkChildNode.SelectNodes("FKEY_MAPPING");

				myFk.MappedTableColumns.Clear();
				myFk.ExternalPrimaryKeys.Clear();

				// The grid is bound to the two lists while they are empty; the mappings added
				// below fill the same list objects the grid holds.
				dB2ColumnGridWidget3.SetTheGridColumnValues(myFk.ExternalPrimaryKeys, myFk.MappedTableColumns);									   
				
				// Create a numeric counter to use in the sorted lists
				int index = 0;
				foreach(XmlNode mappingNode in mappingChildNodes)
				{
					String externalKey = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(mappingNode, "EXTERNAL_TABLE_PRIMARY_KEY"));
					String column = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(mappingNode, "COLUMN"));

					myFk.MappedTableColumns.Add(index, column);

					// An external key at this point is a String.
					myFk.ExternalPrimaryKeys.Add(index++, externalKey);
				}

				// Keys are stored by name; two FOREIGN_KEY nodes with the same name would make Add
				// throw.
				m_fKeys.Add(myFk.ForeignKeyName, myFk);
				if(!foreignKeysComboBox.Items.Contains(myFk.ForeignKeyName))
					foreignKeysComboBox.Items.Add(myFk.ForeignKeyName);

				//
				// fill-in the external table which can be in the metadata or
				// can just be a placeholder. The schema may not be in the list.
				myFk.ExternalTable = foreignKeysSchemaNameComboBox.GetTheTable(myFk.SchemaName, myFk.TableName);

				// When the table is not found in the schema metadata, a placeholder holding only
				// schema and table names stands in, so ExternalTable is never null after this
				// step.
				if (myFk.ExternalTable == null)
				{
					//
					// the external table doesn't exist in the list, we'll create a new one
					// with the information we have for the schema and the table name
					//
					CBELinker fExternalTable = new CBELinker(myFk.SchemaName, myFk.TableName);
					myFk.ExternalTable = fExternalTable;
				}
			}
		}

		#endregion XML serialization handler
		
		#region Other public methods

		/// <summary>
		/// Null selects NO ACTION in both boxes; otherwise the property's action text is shown.
		/// </summary>
		public	void fillInUpdateAndDeleteAction(IBM.Data.Tools.Property.ForeignKeyProperties fObject )
		{
			if(fObject==null)
			{
				onDeleteComboBox.Text = NO_ACTION;
				onUpdateComboBox.Text = NO_ACTION;
				return;
			}
						
			onDeleteComboBox.Text =fObject.ActionOnDelete;
			onUpdateComboBox.Text =fObject.ActionOnUpdate;
		}

		/// <summary>
		/// This method parses the selected foreign key object into the
		/// widget
		/// </summary>
		/// <param name="fKeyProp">an instance of the ForeignKeyProperties object.</param>
		public void UpdateCurrentForeignKeyObject(ref ForeignKeyProperties fKeyProp )
		{
			// Erase everything and read from the XML node 
			try
			{
				if(fKeyProp != null)
				{
					ForeignKey key = (ForeignKey)fKeyProp.ContainedObject;
					if(key == null)
					{
						return;
					}

					// ToXML runs first so the node read back below holds the user's current edits,
					// not the last saved state.
					ToXML();

					if(UIManager == null)
					{
						return;
					}

					XmlNode listOfForeignKeys = GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS");
					if(listOfForeignKeys == null)
					{
						return;
					}

					XmlNodeList foreignKeyNodes=listOfForeignKeys.SelectNodes("FOREIGN_KEY");
				
					ForeignKeyClass uiFkey = null;

					//
					// iterate through the nodes and parse each one as appropriate
					//
					foreach(XmlNode fkChildNode in foreignKeyNodes)
					{
						ForeignKeyClass myFk = new ForeignKeyClass(MaxCharsAllowed);
					
						m_currentForeignKey=myFk ;

						//
						// parse foreign key name
						//
						myFk.ForeignKeyName = Utilities.GetChildNodeToString(fkChildNode, "NAME");
						

						// A stored name may be quoted; it matches if equal either as stored or
						// with quotes turned to spaces and trimmed, so MYKEY in quotes matches
						// MYKEY.
						if (String.Compare(myFk.ForeignKeyName, fKeyProp.Name,false)!=0 && String.Compare(myFk.ForeignKeyName.Replace("\"", " ").Trim(), fKeyProp.Name,false)!=0)
							continue;
						
						//
						// parse foreign key schema name
						//
						String schemaName		= Utilities.GetChildNodeToString(fkChildNode, "FOREIGN_KEY_SCHEMA_NAME");
						
						myFk.SchemaName		= SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
						
						//
						// parse foreign key table name
						//
						String tableName		= Utilities.GetChildNodeToString(fkChildNode, "FOREIGN_KEY_TABLE_NAME");
						myFk.TableName			= tableName;

						String deleteNode = Utilities.GetChildNodeToString(fkChildNode, "ACTION_ON_DELETE");
						if(deleteNode != null && deleteNode.Length != 0)
						{
							myFk.OnDelete = SQLIdentifierFormatter.FormatModelIdentifier(deleteNode);
						}

						String updateNode = Utilities.GetChildNodeToString(fkChildNode, "ACTION_ON_UPDATE");
						if(updateNode != null && updateNode.Length != 0)
						{
							myFk.OnUpdate = SQLIdentifierFormatter.FormatModelIdentifier(updateNode);
						}

						//
						// parse fkey mapping nodes
						//
						XmlNodeList mappingChildNodes       	= fkChildNode.SelectNodes("FKEY_MAPPING");

						int index = 0;
						foreach(XmlNode mappingNode in mappingChildNodes)
						{
							String externalKey = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(mappingNode, "EXTERNAL_TABLE_PRIMARY_KEY"));
							String column = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(mappingNode, "COLUMN"));

							myFk.MappedTableColumns.Add(index, column);
							myFk.ExternalPrimaryKeys.Add(index, externalKey);
							index++;
						}

						// A matching name replaces the stored key; a name not yet held is shown in
						// the list but not added to m_fKeys.
						if(m_fKeys.Contains(myFk.ForeignKeyName))
							m_fKeys[myFk.ForeignKeyName] = myFk;

						if(!foreignKeysComboBox.Items.Contains(myFk.ForeignKeyName))
							foreignKeysComboBox.Items.Add(myFk.ForeignKeyName);

						//
						// fill-in the external table which can be in the metadata or
						// can just be a placeholder. The schema may not be in the list.
						myFk.ExternalTable = foreignKeysSchemaNameComboBox.GetTheTable(myFk.SchemaName, myFk.TableName);

						if (myFk.ExternalTable == null)
						{
							//
							// the external table doesn't exist in the list, we'll create a new one
							// with the information we have for the schema and the table name
							//
							CBELinker fExternalTable = new CBELinker(myFk.SchemaName, myFk.TableName);
							myFk.ExternalTable = fExternalTable;
						}

						uiFkey = myFk;
						break;
					}
					

					if(uiFkey != null)
					{
						// Table name comes from the table combo box, not the parsed key, so it
						// reflects what the user has selected.
						fKeyProp.ForeignKeyTableName= foreignKeysTableNameComboBox.Text;
						fKeyProp.ForeignKeyTableSchema= uiFkey.SchemaName;
						fKeyProp.ActionOnDelete= uiFkey.OnDelete;
						fKeyProp.ActionOnUpdate = uiFkey.OnUpdate ;
						fKeyProp.Columns= uiFkey.MappedTableColumns;
						fKeyProp.ExternalPrimaryKeys= uiFkey.ExternalPrimaryKeys;
						// These two assignments replace the actions set from the XML a few lines
						// up, so the combo box choices are what the property keeps.
						fKeyProp.ActionOnDelete = this.onDeleteComboBox.Text;
						fKeyProp.ActionOnUpdate  = this.onUpdateComboBox.Text ;
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRAVOZA).TraceError,e.StackTrace);
				// Write the data at the FINEST level:
				VsaiDB2Trace.FncData(111, 1, e.StackTrace);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BRAVOZA).TraceInfo);
		}

		/// <summary>
		/// Calling this method will update the foreign keys
		/// with the available/associated column schema names.
		/// </summary>
		/// <param name="allCols"> the list of columns from wgt property or from the table</param>
		/// <param name="selCols"> the sorted list containing previously selected columns to maintain for the foreign key</param>
		public void UpdateFKColumnsList(SortedList allCols, ref SortedList selCols)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BRAVOZA).TraceInfo);

				if(allCols == null || selCols == null)
				{
					return;
				}

				SortedList sel_cols_cnt=null;
				// Both lists are cloned so the replacements below never change the caller's lists
				// until selCols is reassigned at the end.
				ColumnsCore.ColumnsListClone(selCols, out sel_cols_cnt);


				SortedList all_cols_cnt=null;
				ColumnsCore.ColumnsListClone(allCols, out all_cols_cnt);
			
				// Need to store the column names in the base wgt
				// class: Will be needed to set the
				// combo entries 
				
				// The list of columns for the grid's 
				// combo box to show:
				this.m_tableColumns = GetListOfColumnNames(all_cols_cnt);


				// Combo entries are refilled only when the names changed, so an unchanged list
				// keeps the grid's current choices.
				if(ComboEntriesAreDifferent(this.m_tableColumns))
				{
					dB2ColumnGridWidget3.ComboBoxEntries = this.m_tableColumns;
					dB2ColumnGridWidget3.fillInTheComboBoxEntries();
				}

				// The maintenance contains the
				// selected index(es) and the unselected
				// one(s)
				int index = -1;
	
				ArrayList uneditedColIndices = new System.Collections.ArrayList();

				// Go through the selcols.
				IEnumerator enumerator = selCols.Keys.GetEnumerator();

				for(int i = 0; i < selCols.Count; i++)
				{
					index = -1;
					// If the all cols contain the sel col,
					// keep it unedited.
					if(Core.ContainsMatch(allCols, selCols.GetByIndex(i), out index))
					{
						// A matched column is removed from the copy of allCols so it cannot be
						// handed out again as a replacement.
						all_cols_cnt.Remove(index);
						continue;
					}
					else
					{
						// eventually they can be reduced
						// in number!
						uneditedColIndices.Add(i);
					}
				}

				int j = 0;

				// Replacements are taken in order from the remaining columns; for example with 2
				// missing and 1 remaining, the first gets that column and the second gets allCols'
				// first column.
				foreach(int i in uneditedColIndices)
				{
					TableColumn  t_col = null;
					string column_name= null;
	
					if(all_cols_cnt.Count >  0 && all_cols_cnt.Count > j)
					{					  
						t_col = all_cols_cnt.GetByIndex(j++) as TableColumn; 
					}
					else if(all_cols_cnt.Count > 0)
					{
						t_col = allCols.GetByIndex(0) as TableColumn;
					}
					
					if(t_col != null && t_col.Name != null)
					{
						      column_name = t_col.Name;
					}
					else if(all_cols_cnt.Count == 0) // indicates valid string is possible values
					{						
						column_name = ""; // overwrite a default name with empty strings
					}
					
					if(column_name != null)
					{
						sel_cols_cnt.SetByIndex(i, column_name); // to be max full name, index is not fixed.	
						dB2ColumnGridWidget3.SetTheValueForAGridCell(i, 1, column_name); 			
					}				  

				}
				
		
				selCols = sel_cols_cnt;
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRAVOZA).TraceError,e.StackTrace);
				VsaiDB2Trace.FncData(112, 1, e.StackTrace);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BRAVOZA).TraceInfo);
		}

		/// <summary>
		/// Maps each key of the column list to that column's name, skipping entries that are not
		/// TableColumn; null or empty input returns null, not an empty list.
		/// </summary>
		public SortedList GetListOfColumnNames(SortedList listOfCols)
		{
			SortedList returnList = null;

			try
			{
				
				if(listOfCols == null || listOfCols.Count == 0)
				{
					return returnList;
				}

				returnList = new SortedList();
                
				IEnumerator enumerator = listOfCols.Keys.GetEnumerator();
				TableColumn tCol = null;
				while(enumerator.MoveNext())
				{
					tCol = null;
					tCol = listOfCols[enumerator.Current] as TableColumn;
					if(tCol != null)
                  returnList.Add(enumerator.Current, tCol.Name);
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMMUI).TraceError,e.Message);
				VsaiDB2Trace.FncData(113, 1, e.Message);
			}
			return returnList;
		}
		

		#endregion Other public methods

		#region Private helper methods
    
		/// <summary>
		/// True when the grid's combo entries differ from the given names by count, by a key
		/// missing from the grid, or by a case-sensitive value difference; null values in the given
		/// list are skipped.
		/// </summary>
		private bool ComboEntriesAreDifferent(SortedList listOfCols)
		{
			bool result = false;
			try
			{
				SortedList currentList=dB2ColumnGridWidget3.ComboBoxEntries;

				// The two lists are either equal to null
				// or are
				// unequal in size -> they are different.
				if(currentList == null && listOfCols == null)
				{
					return false;
				}

				int currentCount = (currentList == null) ? 0 : currentList.Count;
				int newCount = (listOfCols == null) ? 0 : listOfCols.Count;

				if(currentCount == 0 && newCount == 0)
				{
					return false;
				}

				if(currentCount != newCount)
				{
					return true;
				}

				// We need to look into the lists
				IEnumerator ie = listOfCols.Keys.GetEnumerator();
		
				string s = null;
				while(ie.MoveNext())
				{
					s = null;
					s = (string)listOfCols[ie.Current];
					if(s != null)
					{
						// A resembling key means it
						// had been filled with the 
						// same values...
						if(currentList.ContainsKey(ie.Current))
						{
							string val = (string)currentList[ie.Current];
							if(String.Compare(val, s,false) == 0)
							{
								continue;
							}
							else
							{
								result = true;
								break;
							}
						}
						else
						{
							result = true;
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMMUI).TraceError,e.Message);
				VsaiDB2Trace.FncData(114, 1, e.Message);
			}
			return result;
		}
		#endregion
	}
}
