/*
 * Edits the primary, unique and foreign keys of a table as one view of a table designer, sharing
 * the designer's input table with the other views. FromObject loads keys from a clone of the table
 * into a grid, one row per key, and each row's user data holds a key-properties object. Selecting,
 * adding, removing or retyping rows reaches the handlers here through the keys list widget's
 * events, and they move edits between the grid, the property grid, the column selector and the
 * foreign key widget. Key kinds are told apart only by comparing a row's key type with three
 * localized strings. ToObject writes the grid back into a table, and primary key changes are
 * pushed into the input table's IsPrimaryKey flags and the columns view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ActiproSoftware.SyntaxEditor;
using C1.Win.C1FlexGrid;
using MindFusion.Diagramming;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;
using LandaNex;
namespace IBM.Data.Tools.GUI.Designers.Table
{
	/// <summary>
	/// Summary description for TableKeysView.
	/// </summary>
	[System.Reflection.Obfuscation(Feature="renaming",Exclude=true,ApplyToMembers=false)]
	public class TableKeysView : IBMVSDesignerView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Grid of keys with its property panel; column 0 of a row is the key name, column 1 the
		/// key type, and the row's user data is the properties object that every handler here reads
		/// and replaces.
		/// </summary>
		public IBM.Data.Tools.Widgets.KeysListWidget keysListWidget1;
		/// <summary>
		/// Foreign key editor; enabled and expanded only while a foreign key row is current, and
		/// fed from the XML built by CreateXMLToSetFKWidget.
		/// </summary>
		public LandaNex.DerivedForeignKeyWidget derivedForeignKeyWidget1;
		/// <summary>
		/// Column picker for primary and unique keys; its Add, Remove, Up and Down buttons all lead
		/// to UpdateKeyColumnsData.
		/// </summary>
		public IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget columnsSelectorWidget1;
		/// <summary>
		/// Raised by OnShowScriptMethod and OnExecuteBeforeScript; ToObject reports more than one
		/// primary key only while it is set, and clears it when it reports.
		/// </summary>
		private bool showScriptOptionWasChosen = false ;
		/// <summary>
		/// Parent designer as a TableDesigner, cached by InitializeTheMasterDomModel;
		/// PopulateForeignKeyWidget reads its connection XML and input object.
		/// </summary>
		public TableDesigner tblDesigner;
		/// <summary>
		/// While true, the next UpdatePropertyMethod call returns at once and clears it; row adds
		/// and removes set it so the selection change they cause does not save one row's properties
		/// onto another.
		/// </summary>
		private bool skipUpdateProp = false;
		/// <summary>
		/// Display strings for the three key types; a row's kind is found only by comparing its
		/// type string with these, so rows and property objects must carry exactly these values.
		/// </summary>
		public string PKEY_NLS_STRING = CNLS.loadString("KEYS_LIST_PKEY");
		public string UKEY_NLS_STRING = CNLS.loadString("KEYS_LIST_UKEY");
		public string FKEY_NLS_STRING = CNLS.loadString("KEYS_LIST_FKEY");
		/// <summary>
		/// When set, UpdatePKeyInfoFromColumnsView clears it and removes the primary key row if
		/// that key's column list is then empty.
		/// </summary>
		public bool pkPropertyChanged = false;
		/// <summary>
		/// Error text built by ToObject, traced whenever nonempty and exposed through
		/// ValidationErrors_KeysView.
		/// </summary>
		protected string validationErrors_KeysView = "";
	
		// BEGIN: TableKeysView m_ member addition
		private PrimaryKey	m_primaryKey  = null;
		/// <summary>
		/// Prototype keys, with m_primaryKey above, rebuilt by every FromObject run with their
		/// Parent set to the table's connection when one exists; their CreateUIParamPropertyInst
		/// calls make the properties object for each new grid row, so FromObject must have run
		/// before rows are added.
		/// </summary>
		private UniqueKey	m_uniqueKey   = null;
		private ForeignKey	m_foreignKey  = null;
		// END: TableKeysView m_ member addition

		// Add 2006/12/01: Enabling Primary Key definition (for IDS) 
		private bool			  informixSupported 	= false;
	    /// <summary>
	    /// Clone of the table loaded by FromObject; removals and type changes edit its keys,
	    /// ToObject copies its dropped keys and missing primary key into the output, and
	    /// UpdatePKeyInfoFromColumnsView copies columns into it. Null until FromObject receives a
	    /// table.
	    /// </summary>
	    private IBM.Data.Tools.BravoZa.Table  existingTable	= null;
	
		/// <summary>
		/// Builds the child widgets and hooks the designer's activation and deactivation.
		/// </summary>
		public TableKeysView()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		
			XMLManagerRootTagName = "KEYS_VIEW_ROOT";
			// Activation runs populateColumnsAndActivateKeys and deactivation runs ValidateData;
			// each returns its bool to the designer.
			OnDeActivateHandler += new ActivateDesignerEventHandler(TableKeysView_OnDeActivateHandler);
			OnActivateHandler += new ActivateDesignerEventHandler(TableKeysView_OnActivateHandler);
		}

		/// <summary>
		/// Only caches the parent designer; tblDesigner stays null when the parent is not a
		/// TableDesigner.
		/// </summary>
		protected override void InitializeTheMasterDomModel(string xPath)
		{
			tblDesigner = ParentDesigner as TableDesigner;
		}


		/// <summary>
		/// Initializes the three child widgets, hands the table's connection to the foreign key
		/// widget, sets the foreign key controls and the informixSupported flag from the
		/// connection's feature list, defines the grid columns and hooks every widget event.
		/// Without a table or a DataConn parent the feature-based setup is skipped and
		/// informixSupported stays false.
		/// </summary>
		protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
		{
			DataConn dc;
			IBM.Data.Tools.BravoZa.Table table;
			IBMVSDesigner designer = ParentDesigner;

			// The column selector gets a one-item user data array holding false; the keys list
			// gets none.
			object[] userData = new object[1]{false};
			columnsSelectorWidget1.Initialize(this, userData);
			keysListWidget1.Initialize(this, null);
			dc = null;
			// The designer's input object is the table being edited; its Parent, when it is a
			// DataConn, supplies the connection.
			table = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
			if (table != null)
			{
				dc = table.Parent as DataConn;
				if (dc != null)
				{
					// The PRIMARY_UNIQUE_KEYS feature sets informixSupported next, and in
					// initialize_foreignKeyWidgetControls it also narrows the delete rule choices;
					// informixSupported lets nullable columns into keys and lets a key name be
					// empty in ValidateData.
					derivedForeignKeyWidget1.VsConnInst	= dc.VsConnInst;

					// Add 2006/12/01: Enabling Primary Key definition (for IDS) 
					informixSupported = dc.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.PRIMARY_UNIQUE_KEYS);
				}
			}

			derivedForeignKeyWidget1.BecomeAChildOfManager(this, UserData, null);
			initialize_foreignKeyWidgetControls(dc);
			// The keys list defines its own grid columns; the rest of this class relies on column
			// 0 holding the key name and column 1 the key type.
			DataTable gridDefn = keysListWidget1.DefineGridColumns();
			keysListWidget1.SetGridColumnsDefinition(gridDefn);
			// UpdateGridMethod pushes the property grid into the current row, UpdatePropertyMethod
			// saves the previous row and loads the current one, AddGridRowMethod adds a blank key,
			// RemoveGridRowMethod and AfterRemoveGridRowMethod bracket a removal, and
			// OnGridComboCloseMethod handles a type chosen in the grid.
			keysListWidget1.OnUpdateGridHandler += new IBM.Data.Tools.Widgets.KeysListWidget.UpdateGridEventHandler(this.UpdateGridMethod);
			keysListWidget1.OnUpdatePropertyHandler += new IBM.Data.Tools.Widgets.KeysListWidget.UpdatePropertyEventHandler(this.UpdatePropertyMethod);
			keysListWidget1.OnAddGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.AddGridRowEventHandler(this.AddGridRowMethod);
			keysListWidget1.OnRemoveGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.RemoveGridRowEventHandler(this.RemoveGridRowMethod);
			keysListWidget1.OnAfterRemoveGridRowHandler += new IBM.Data.Tools.Widgets.KeysListWidget.AfterRemoveGridRowEventHandler(this.AfterRemoveGridRowMethod); 
			keysListWidget1.OnGridComboClose += new IBM.Data.Tools.Widgets.KeysListWidget.OnGridComboCloseEventHandler(this.OnGridComboCloseMethod);
			
			// Every column selector button saves the current selection into the current row's key
			// at once, so the row's properties follow the lists after each click.
			columnsSelectorWidget1.ButtonAddClicked += new ColumnsSelectorWidget.AddEventHandler(UpdateKeyColumnsData);
			columnsSelectorWidget1.ButtonRemoveClicked += new ColumnsSelectorWidget.RemoveEventHandler(UpdateKeyColumnsData);
			columnsSelectorWidget1.MoveDownButtonClicked += new ColumnsSelectorWidget.MoveDownEventHandler(UpdateKeyColumnsData);
			columnsSelectorWidget1.MoveUpButtonClicked  += new ColumnsSelectorWidget.MoveUpEventHandler(UpdateKeyColumnsData);
			EnableDisableDetailsSection(null, "");
			ToolbarActivateImage = DB2DesignerGraphics.GetKeysViewImage();

			
		}
		/// <summary>
		/// Adjusts the foreign key widget to the connection's features: without SCHEMA_SUPPORTED
		/// the on-update label and combo are hidden, and with PRIMARY_UNIQUE_KEYS the on-delete
		/// combo is emptied and given only CASCADE and an empty entry. Does nothing when there is
		/// no connection.
		/// </summary>
		private void initialize_foreignKeyWidgetControls(DataConn dc)
		{
			if(dc == null)
				return;
			IBM.Data.Tools.Provider.Common.VSTable tablesFolder = dc.VsConnInst.TablesFolderProvider;

			bool updateRuleSupported = dc.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.SCHEMA_SUPPORTED);
			if(!updateRuleSupported)
			{
				derivedForeignKeyWidget1.onUpdateLabel.Visible = false;
				derivedForeignKeyWidget1.onUpdateComboBox.Visible = false;
			}


			bool deleteRuleRestricted = dc.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.PRIMARY_UNIQUE_KEYS);
			if(deleteRuleRestricted)
			{
				derivedForeignKeyWidget1.onDeleteComboBox.Items.Clear();
				derivedForeignKeyWidget1.onDeleteComboBox.Items.Add("CASCADE");
				derivedForeignKeyWidget1.onDeleteComboBox.Items.Add("");
			}
		}
		/// <summary>
		/// Holds the text ToObject sets when a script was requested and more than one primary key
		/// row exists.
		/// </summary>
		public string ValidationErrors_KeysView
		{
			get{
				return validationErrors_KeysView;
			}
			set{
				validationErrors_KeysView= value;
			}
		}
		/// <summary>
		/// Shows the detail section for a key type: a primary or unique key enables and expands the
		/// column selector, fills it for that type and disables and collapses the foreign key
		/// widget; a foreign key does the reverse and fills the foreign key widget. A string
		/// matching none of the three leaves both sections as they are. Exceptions are traced and
		/// not rethrown.
		/// </summary>
		public void EnableDisableDetailsSection(object sender, string keyType)
		{
			try
			{ 
				// BUG#: 23759
				if (string.Compare(keyType, PKEY_NLS_STRING)==0)					// P - keyType
				{	
					this.derivedForeignKeyWidget1.Enabled = false;
					this.columnsSelectorWidget1.Enabled   = true;
					PopulateAvailableKeyColumns(PKEY_NLS_STRING);
					Collapse(this.derivedForeignKeyWidget1, true);
					Collapse(this.columnsSelectorWidget1, false);

				} 
				else if (string.Compare(keyType, UKEY_NLS_STRING)==0)			// U - keyType
				{
					this.derivedForeignKeyWidget1.Enabled = false;
					this.columnsSelectorWidget1.Enabled   = true;
					PopulateAvailableKeyColumns(UKEY_NLS_STRING);
					Collapse(this.derivedForeignKeyWidget1, true);
					Collapse(this.columnsSelectorWidget1, false);
				} 
				else if (string.Compare(keyType, FKEY_NLS_STRING)==0)			 // F - keyType
				{	
					this.derivedForeignKeyWidget1.Enabled = true;
					this.columnsSelectorWidget1.Enabled   = false;
					PopulateForeignKeyWidget();
					Collapse(this.derivedForeignKeyWidget1, false);
					Collapse(this.columnsSelectorWidget1, true);
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError ,  e.Message);
			}
		}
		/// <summary>
		/// Runs after initialization: expands the keys list section and sets the F1 help keyword.
		/// </summary>
		protected override void PostInitialize()
		{
			Collapse(keysListWidget1, false);
			F1HelpKeyword = "vs.ibmdb.dsgnr.keys";
		}
		/// <summary>
		/// Loads every localized caption and accessibility text; Accesselize copies the section
		/// captions set here into accessible names, so this must run before it for those names to
		/// be localized.
		/// </summary>
		public override void NLSize()
		{
			IBMVSDesigner designer = ParentDesigner;

			DesignerTitle                = CNLS.loadString("TABLE_KEYS_VIEW_TITLE");
			ToolbarActivateToolTip       = CNLS.loadString("TABLE_KEYS_VIEW_TITLE");
			keysListWidget1.GridDescription = CNLS.loadString("TABLE_KEYS_VIEW_GRID_TITLE");
			keysListWidget1.PropertiesDescription = CNLS.loadString("TABLE_KEYS_VIEW_PROP_TITLE");
			keysListWidget1.TitleCaption = CNLS.loadString("TABLE_KEYS_VIEW_KEYS_LIST_SEC");

			columnsSelectorWidget1.TitleCaption = CNLS.loadString("TABLE_KEYS_VIEW_PKUK_DEFN_SEC");
			derivedForeignKeyWidget1.TitleCaption = CNLS.loadString("TABLE_KEYS_VIEW_FK_DEFN_SEC");
			TitleCaption = CNLS.loadString("KEYS_LIST_SECTION_TITLE");

			string accessibilityText = "";

			accessibilityText = CNLS.loadString("KEYS_ADD");
			keysListWidget1.btnAdd.AccessibleName = accessibilityText;
			keysListWidget1.btnAdd.AccessibleDescription = accessibilityText;

			accessibilityText = "";
			accessibilityText = CNLS.loadString("KEYS_DELETE");
			keysListWidget1.btnRemove.AccessibleName = accessibilityText;
			keysListWidget1.btnRemove.AccessibleDescription = accessibilityText;


			// The child's own NLSize runs before the button texts below, so the accessible names
			// assigned here are the ones left after this method.
			columnsSelectorWidget1.NLSize();

			accessibilityText = "";
			accessibilityText = CNLS.loadString("KEYCOLS_MOVE_BACK");
			columnsSelectorWidget1.btnBack.AccessibleName = accessibilityText;
			columnsSelectorWidget1.btnBack.AccessibleDescription = accessibilityText;


			accessibilityText = "";
			accessibilityText = CNLS.loadString("KEYCOLS_MOVE_FORWARD");
			columnsSelectorWidget1.btnForward.AccessibleName = accessibilityText;
			columnsSelectorWidget1.btnForward.AccessibleDescription = accessibilityText;

			accessibilityText = "";
			accessibilityText = CNLS.loadString("KEYCOLS_MOVE_UP");
			columnsSelectorWidget1.btnUp.AccessibleName = accessibilityText;
			columnsSelectorWidget1.btnUp.AccessibleDescription = accessibilityText;

			accessibilityText = "";
			accessibilityText = CNLS.loadString("KEYCOLS_MOVE_DOWN");
			columnsSelectorWidget1.btnDown.AccessibleName = accessibilityText;
			columnsSelectorWidget1.btnDown.AccessibleDescription = accessibilityText;

			derivedForeignKeyWidget1.NLSize();


		}

		/// <summary>
		/// Runs the children's accessibility setup, names each section after its title caption, and
		/// ties each foreign key label's mnemonic to the combo box beside it.
		/// </summary>
		public override void Accesselize()
		{
			keysListWidget1.Accesselize();
			columnsSelectorWidget1.Accesselize();
			derivedForeignKeyWidget1.Accesselize();

			keysListWidget1.AccessibleName = keysListWidget1.TitleCaption;
			keysListWidget1.AccessibleDescription = keysListWidget1.TitleCaption;

			columnsSelectorWidget1.AccessibleName = columnsSelectorWidget1.TitleCaption;
			columnsSelectorWidget1.AccessibleDescription = columnsSelectorWidget1.TitleCaption;

			derivedForeignKeyWidget1.AccessibleName = derivedForeignKeyWidget1.TitleCaption;
			derivedForeignKeyWidget1.AccessibleDescription = derivedForeignKeyWidget1.TitleCaption;

			// AssignTheHotKey takes a label's text, so these labels must already carry their
			// localized text.
			AssignTheHotKey(derivedForeignKeyWidget1.onDeleteLabel.Text, derivedForeignKeyWidget1.onDeleteComboBox);
			AssignTheHotKey(derivedForeignKeyWidget1.onUpdateLabel.Text, derivedForeignKeyWidget1.onUpdateComboBox);
			AssignTheHotKey(derivedForeignKeyWidget1.foreignKeysTableNameLabel.Text, derivedForeignKeyWidget1.foreignKeysTableNameComboBox);
			AssignTheHotKey(derivedForeignKeyWidget1.foreignKeysSchemaNameLabel.Text, derivedForeignKeyWidget1.foreignKeysSchemaNameComboBox);	
		}
		/// <summary>
		/// Both XML methods are empty: the view's state lives in the grid, its row objects and
		/// existingTable, apart from the foreign key list CreateXMLToSetFKWidget writes into the
		/// DOM.
		/// </summary>
		public override void ToXML()
		{
		}
		public override void FromXML()
		{
		}
		/// <summary>
		/// Copies the column list and primary key columns of the designer's input table, which the
		/// columns view edits, into existingTable, then shows those columns in the selector against
		/// the primary key row, adding that row when the grid has none. Returns true early when the
		/// input table, its columns or its primary key is missing, and returns true after a caught
		/// exception as well.
		/// </summary>
		public bool UpdatePKeyInfoFromColumnsView()
		{
			try
			{
				// Copy any info from the Table Columns view (ie for a new table, theres no PKEY info yet)
				IBM.Data.Tools.BravoZa.Table obj = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
				if( obj == null || obj.ListOfColumns == null || obj.Primary_Key == null )
					return true;

				// existingTable is expected to be set; activateKeysView runs FromObject before
				// this on the first activation.
				existingTable.ListOfColumns = obj.ListOfColumns;

				// An existing primary key keeps its other settings and takes only the new column
				// list; without one, the input table's key object itself is adopted.
				if (existingTable.Primary_Key!=null)
				{
					existingTable.Primary_Key.ListOfColumns = obj.Primary_Key.ListOfColumns;
				}
				else
				{
					existingTable.Primary_Key = obj.Primary_Key;
				}	

				SortedList availableColumns = null;  
				SortedList newAvailableColumns = null; 

				// Get all the possible columns
				if(existingTable.ListOfColumns!=null)
				{
					// Two separate lists are fetched because UpdateColumnsList reads one as the
					// full set and writes the other by ref.
					newAvailableColumns = GetListOfAvailableColumns();	
					availableColumns = GetListOfAvailableColumns();	
				}


				SortedList selectedColumns = null; 
				// get primary keys index from grid
				
				int primKeyIndex = hasPrimaryKey();
				// hasPrimaryKey gives the grid row of the first primary key row, or -1; that row
				// is made current before its columns are shown.
				if(  primKeyIndex != -1)
				{
					keysListWidget1.gridKeys.Row = primKeyIndex;	
					selectedColumns = (SortedList)existingTable.Primary_Key.ListOfColumns.Clone();
					columnsSelectorWidget1.UpdateColumnsList(availableColumns, ref newAvailableColumns, ref selectedColumns);
					columnsSelectorWidget1.SetAvailableColumns(newAvailableColumns);
					columnsSelectorWidget1.SetSelectedColumns(selectedColumns);
					// A raised pkPropertyChanged is consumed here; if the primary key then has no
					// columns, its grid row is removed.
					if( pkPropertyChanged )
					{
						pkPropertyChanged = false;
						if(selectedColumns.Count == 0)
						{
							keysListWidget1.RemoveGridRow(keysListWidget1.gridKeys.Row, null, new EventArgs());
						}
					}
				}
				else
				{
					// No primary key row yet: one is added for existingTable.Primary_Key, which
					// now carries the input table's columns.
					AddGridRowMethod(PKEY_NLS_STRING, existingTable.Primary_Key);
					selectedColumns = (SortedList)existingTable.Primary_Key.ListOfColumns.Clone();
					columnsSelectorWidget1.UpdateColumnsList(availableColumns, ref newAvailableColumns, ref selectedColumns);
					columnsSelectorWidget1.SetAvailableColumns(newAvailableColumns);
					columnsSelectorWidget1.SetSelectedColumns(selectedColumns);

				}
				// BUG#: 23759
				this.derivedForeignKeyWidget1.Enabled = false;
				// Leaves the primary key details shown, whichever row was current before.
				this.columnsSelectorWidget1.Enabled   = true;
				Collapse(this.derivedForeignKeyWidget1, true);
				Collapse(this.columnsSelectorWidget1, false);
			
					
			}
			catch(Exception e)
			{
				// BUG#: 17433
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError ,  "Error on activation of the Table Keys View");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, e.Message);
				VsaiDB2Trace.FncData(180, 1, e.Message);
			}
			return true;
		}

		private bool TableKeysView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{
			return populateColumnsAndActivateKeys(sender);
		}

        /// <summary>
        /// Activates the keys view, then on the first activation of the designer's columns view,
        /// while viewActivated[0] is false, loads that view from a clone of the original table,
        /// fills its columns from the current input table, marks it activated and copies its
        /// primary key columns back here. Returns the result of activateKeysView.
        /// </summary>
        public bool populateColumnsAndActivateKeys(object sender)
        {
            bool ret;

            ret = activateKeysView(                 sender);

            // The designer's view 0 is cast to TableColumnsView here, so it must be that view.
            if (!((TableDesigner)ParentDesigner).viewActivated[0]) 
			{
				// Bug#17125
				((TableColumnsView)ParentDesigner.GetView(0)).setColumnsFromObject((IBM.Data.Tools.BravoZa.Table)ParentDesigner.OriginalInputObject.Clone());

				// BUG#: 15998
				((TableColumnsView)ParentDesigner.GetView(0)).populateTableColumns( ( IBM.Data.Tools.BravoZa.Table )ParentDesigner.InputObject);
				((TableDesigner)ParentDesigner).viewActivated[0] = true;
				UpdatePKeyInfoFromColumnsView();
            }

            return ret;
        }

		/// <summary>
		/// Loads the keys from the original table on first activation, focuses the Add button when
		/// the grid has no key rows or the grid otherwise, syncs the primary key from the columns
		/// view, and shows the details for the current row's type.
		/// </summary>
		public bool activateKeysView(object sender)
		{
			// The flag is set before FromObject because FromObject returns at once while
			// viewActivated[1] is false and no script has run.
			if (!((TableDesigner)ParentDesigner).viewActivated[1])
			{ 
				((TableDesigner)ParentDesigner).viewActivated[1] = true;
				FromObject(ParentDesigner.OriginalInputObject);
			}

			// BUG#: 22782
			// BUG: 24112
			if(keysListWidget1.gridKeys.Rows <= 1)
				keysListWidget1.btnAdd.Focus();
			else
				keysListWidget1.gridKeys.Focus();

			bool ret = UpdatePKeyInfoFromColumnsView();
			object[] vals = null;
			// gridCurIndex counts the grid's leading row, so DataSource row gridCurIndex - 1 is
			// the current key; for gridCurIndex 3 that is DataSource row 2. Item 1 of the row is
			// the key type.
			if( keysListWidget1.gridCurIndex - 1 < keysListWidget1.gridKeys.DataSource.Rows.Count )
				if( keysListWidget1.gridKeys.DataSource.Rows[ keysListWidget1.gridCurIndex - 1] != null )
					vals = keysListWidget1.gridKeys.DataSource.Rows[ keysListWidget1.gridCurIndex - 1].ItemArray;
			
			if( vals != null && vals.Length > 1 )
				EnableDisableDetailsSection(sender, vals[1].ToString());
			return ret;
		}
		/// <summary>
		/// Returns ValidateData's result to the designer; it is false only when a key has no name
		/// and informixSupported is false.
		/// </summary>
		private bool TableKeysView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{ 
			return ValidateData();
		}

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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.keysListWidget1 = new IBM.Data.Tools.Widgets.KeysListWidget();
            this.derivedForeignKeyWidget1 = new LandaNex.DerivedForeignKeyWidget();
            this.columnsSelectorWidget1 = new IBM.Data.Tools.db2vcmui.gui.ColumnsSelectorWidget();
            this.SuspendLayout();
            // 
            // keysListWidget1
            // 
            this.keysListWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.keysListWidget1.CodeGenerator = null;
            this.keysListWidget1.CollapseExpandButton = null;
            this.keysListWidget1.DataConnectionXML = null;
            this.keysListWidget1.ExpandInitially = false;
            this.keysListWidget1.GridDescription = "Enter the description for the list";
            this.keysListWidget1.IncludeConnectionXML = true;
            this.keysListWidget1.Location = new System.Drawing.Point(29, 20);
            this.keysListWidget1.MasterModelDOM = null;
            this.keysListWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.keysListWidget1.ModelDOMXpath = null;
            this.keysListWidget1.Name = "keysListWidget1";
            this.keysListWidget1.OriginalMasterModelDOM = null;
            this.keysListWidget1.PropertiesDescription = "Editing properties";
            this.keysListWidget1.Sectionlize = true;
            this.keysListWidget1.Size = new System.Drawing.Size(460, 255);
            this.keysListWidget1.TabIndex = 0;
            this.keysListWidget1.UIManager = null;
            this.keysListWidget1.Value = null;
            this.keysListWidget1.XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";
            this.keysListWidget1.Load += new System.EventHandler(this.keysListWidget1_Load);
            // 
            // derivedForeignKeyWidget1
            // 
            this.derivedForeignKeyWidget1.CollapseExpandButton = null;
            this.derivedForeignKeyWidget1.ConnectionStringXML = null;
            this.derivedForeignKeyWidget1.ExpandInitially = false;
            this.derivedForeignKeyWidget1.GridTableColumns = null;
            this.derivedForeignKeyWidget1.InDesignerMode = false;
            this.derivedForeignKeyWidget1.Location = new System.Drawing.Point(13, 526);
            this.derivedForeignKeyWidget1.MasterModelDOM = null;
            this.derivedForeignKeyWidget1.ModelDOMXpath = null;
            this.derivedForeignKeyWidget1.Name = "derivedForeignKeyWidget1";
            this.derivedForeignKeyWidget1.ParentTableName = null;
            this.derivedForeignKeyWidget1.Sectionlize = true;
            this.derivedForeignKeyWidget1.Size = new System.Drawing.Size(476, 335);
            this.derivedForeignKeyWidget1.TabIndex = 2;
            this.derivedForeignKeyWidget1.UIManager = null;
            this.derivedForeignKeyWidget1.Value = null;
            this.derivedForeignKeyWidget1.Load += new System.EventHandler(this.derivedForeignKeyWidget1_Load);
            this.derivedForeignKeyWidget1.Leave += new System.EventHandler(this.derivedForeignKeyWidget1_Leave);
            // 
            // columnsSelectorWidget1
            // 
            this.columnsSelectorWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.columnsSelectorWidget1.CodeGenerator = null;
            this.columnsSelectorWidget1.CollapseExpandButton = null;
            this.columnsSelectorWidget1.DataConnectionXML = null;
            this.columnsSelectorWidget1.ExpandInitially = false;
            this.columnsSelectorWidget1.IncludeConnectionXML = true;
            this.columnsSelectorWidget1.Location = new System.Drawing.Point(29, 304);
            this.columnsSelectorWidget1.MasterModelDOM = null;
            this.columnsSelectorWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.columnsSelectorWidget1.ModelDOMXpath = null;
            this.columnsSelectorWidget1.Name = "columnsSelectorWidget1";
            this.columnsSelectorWidget1.OriginalMasterModelDOM = null;
            this.columnsSelectorWidget1.Sectionlize = true;
            this.columnsSelectorWidget1.Size = new System.Drawing.Size(510, 181);
            this.columnsSelectorWidget1.TabIndex = 1;
            this.columnsSelectorWidget1.UIManager = null;
            this.columnsSelectorWidget1.Value = null;
            this.columnsSelectorWidget1.XMLManagerRootTagName = "COLUMNS_SELECTOR";
            // 
            // TableKeysView
            // 
            this.Controls.Add(this.columnsSelectorWidget1);
            this.Controls.Add(this.derivedForeignKeyWidget1);
            this.Controls.Add(this.keysListWidget1);
            this.Name = "TableKeysView";
            this.Size = new System.Drawing.Size(694, 969);
            this.Load += new System.EventHandler(this.TableKeysView_Load);
            this.ResumeLayout(false);
		}
		#endregion

		private void keysListWidget1_Load(object sender, System.EventArgs e)
		{

		}

		private void TableKeysView_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Reloads the grid from a table: clears the rows, builds fresh prototype keys, keeps a
		/// clone in existingTable, then adds a row for the primary key, one per unique key and one
		/// per foreign key, each list in its own key order. Each primary and unique key's columns
		/// go through the selector with one shared by-ref available list, and the selector is left
		/// with the last of them.
		/// </summary>
		public override void FromObject(IBM.Data.Tools.BravoZa.Core obj)
		{
			// Skips loading, leaving grid and prototypes untouched, until the keys view has been
			// activated or a script has run.
			if( !((TableDesigner)this.ParentDesigner).viewActivated[1] && !((TableDesigner)ParentDesigner).scriptExecuted ) //#123669
				return;

			VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
			try
			{
				// Only row contents are cleared; the grid's column definitions stay.
				keysListWidget1.gridKeys.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);
				
				// BEGIN m_ object initialization addition
				m_primaryKey = new PrimaryKey();
				// The prototypes are built before the null checks below, so even a null or
				// non-table argument leaves fresh prototypes for createNewKeyType and the add
				// methods.
				m_uniqueKey  = new UniqueKey();
				m_foreignKey = new ForeignKey();
				DataConn dc = null;
				if ( ParentDesigner != null && ParentDesigner.InputObject != null && ParentDesigner.InputObject.Parent != null )
					dc = ParentDesigner.InputObject.Parent as DataConn;
				if (dc != null)
				{
					m_primaryKey.Parent = dc;
					m_uniqueKey.Parent  = dc;
					m_foreignKey.Parent = dc;
				}
				// END m_ object initialization additions

				if (obj == null)
					return;

				IBM.Data.Tools.BravoZa.Table table = obj as IBM.Data.Tools.BravoZa.Table;
				if (table == null)
					return;
			
				// existingTable holds this Clone result, which RemoveGridRowMethod,
				// OnGridComboCloseMethod, UpdateGridMethod and ToObject later read or edit.
				existingTable = (IBM.Data.Tools.BravoZa.Table)table.Clone();
				if (existingTable==null)
					return;
				SortedList uniqueKeys = existingTable.UniqueKeyList;
				SortedList foreignKeys = existingTable.ForeignKeyList;
				SortedList listOfAvailableColumns	= null;
				SortedList availableColumns = null; 
				// Two clones: listOfAvailableColumns is the full set UpdateColumnsList reads,
				// availableColumns the list it updates by ref across every key loaded below.
				if (existingTable.ListOfColumns!=null)
				{
					listOfAvailableColumns = (SortedList)existingTable.ListOfColumns.Clone();
					availableColumns = (SortedList)existingTable.ListOfColumns.Clone(); 
				}
			
				// selectedColumns are used to pass info on the columns and tey are not needed
				// after returning from UpdateColumnsList method
				SortedList selectedColumns = null; 		
				// The primary key is added first, so it takes the first key row.
				if(existingTable.Primary_Key!=null)
				{
					AddGridRowMethod(PKEY_NLS_STRING, existingTable.Primary_Key);
					selectedColumns = (SortedList)existingTable.Primary_Key.ListOfColumns.Clone();
					columnsSelectorWidget1.UpdateColumnsList(listOfAvailableColumns, ref availableColumns, ref selectedColumns);
					columnsSelectorWidget1.SetAvailableColumns(availableColumns);
					columnsSelectorWidget1.SetSelectedColumns(selectedColumns);
				}

				if (uniqueKeys!=null && uniqueKeys.Count != 0)
				{
					IEnumerator uKeyEnum = uniqueKeys.Keys.GetEnumerator() ;
					while (uKeyEnum.MoveNext())		
					{
						UniqueKey uniqueKey = uniqueKeys[uKeyEnum.Current] as UniqueKey ;
						if(uniqueKey!=null)
						{
							// OriginalName records each key's name as loaded, before any renaming
							// in the grid.
							uniqueKey.OriginalName = uniqueKey.Name;
							// bug#: 17753
							AddGridRowMethod(UKEY_NLS_STRING, uniqueKey);
							selectedColumns = (SortedList)uniqueKey.ListOfColumns.Clone();
							columnsSelectorWidget1.UpdateColumnsList(listOfAvailableColumns, ref availableColumns, ref selectedColumns);
							columnsSelectorWidget1.SetAvailableColumns(availableColumns);
							columnsSelectorWidget1.SetSelectedColumns(selectedColumns);

						}
					}
				}


				if (foreignKeys!=null && foreignKeys.Count != 0)
				{
					IEnumerator fKeyEnum = foreignKeys.Keys.GetEnumerator();
					while (fKeyEnum.MoveNext())		
					{
						ForeignKey foreignKey = foreignKeys[fKeyEnum.Current] as ForeignKey;
						if(foreignKey!=null)
						{
							foreignKey.OriginalName = foreignKey.Name;
							// bug#: 17753
							AddGridRowMethod(FKEY_NLS_STRING, foreignKey) ;
							selectedColumns = (SortedList)foreignKey.ListOfColumns.Clone();
							// Each foreign key row switches the details to the foreign key widget,
							// so once any foreign key is loaded that section is the one shown.
							EnableDisableDetailsSection(null, FKEY_NLS_STRING);
						} 
					} 
				} 	
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(181, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
		}

	
		/// <summary>
		/// Writes the grid back into a table: its unique and foreign key lists are cleared and
		/// refilled, first with keys flagged DROP in existingTable, then with one clone per grid
		/// row in row order; the primary key comes from the primary key row or is cleared when
		/// existingTable has none. Rows without key properties are skipped, and a null or non-table
		/// argument returns before anything changes.
		/// </summary>
		public override void ToObject(IBM.Data.Tools.BravoZa.Core obj)
		{
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
				if (obj == null)
					return;

				IBM.Data.Tools.BravoZa.Table table = obj as IBM.Data.Tools.BravoZa.Table;
				if (table == null)
					return;
				SortedList uniqueKeys	= null;
				SortedList foreignKeys	= null;
				uniqueKeys	= table.UniqueKeyList;
				foreignKeys = table.ForeignKeyList;
				
				if(uniqueKeys != null)
					uniqueKeys.Clear();

				if(foreignKeys != null)
					foreignKeys.Clear();

				// SortedList keys are ints counted from 1 across both sources: with two dropped
				// unique keys those take keys 1 and 2, and the first unique key row in the grid
				// gets 3.
				int uniqueKeyListIndex = 1;
				int foreignKeyListIndex = 1;

				// Bug36234: Update unique keys and foreign keys. Empty primary keys
				if (existingTable!=null)
				{
					// Only keys whose ActionFlag equals the DROP flag's text are carried over, as
					// the objects themselves rather than clones.
					IEnumerator uniqueKeyEnum = existingTable.UniqueKeyList.Keys.GetEnumerator();
					while(uniqueKeyEnum.MoveNext())
					{
						UniqueKey uniqueKey = existingTable.UniqueKeyList[uniqueKeyEnum.Current] as UniqueKey;
						if(uniqueKey.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
							uniqueKeys.Add(uniqueKeyListIndex++, uniqueKey);
					}
				
					IEnumerator foreignKeyEnum = existingTable.ForeignKeyList.Keys.GetEnumerator();
					while(foreignKeyEnum.MoveNext())
					{
						ForeignKey foreignKey = existingTable.ForeignKeyList[foreignKeyEnum.Current] as ForeignKey;
						if(foreignKey.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
							foreignKeys.Add(foreignKeyListIndex++, foreignKey);
					}
				}

				// With no primary key in existingTable the output key is cleared first; a primary
				// key row below can still set a new one.
				if (existingTable!=null && existingTable.Primary_Key==null)
				{
					table.Primary_Key = null;
				}

				IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = null;
				IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = null;
				IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = null;
				// BEGIN: 20452 
				int numOfPKeys = 0;
				// END: 20452 
				DataTable dTable = keysListWidget1.gridKeys.DataSource;
				// Grid row i is read for i from 1 to the DataSource row count, the leading-row
				// offset used throughout.
				for(int i = 1; i <= dTable.Rows.Count; i++)
				{
					IBM.Data.Tools.Property.TableKeyProperties tkeyProp = keysListWidget1.gridKeys.UserData(i) as IBM.Data.Tools.Property.TableKeyProperties;
					if (tkeyProp==null)
						continue;
					if(string.Compare(tkeyProp.KeyType, PKEY_NLS_STRING)==0)
					{
						pKeyProp = (IBM.Data.Tools.Property.PrimaryKeyProperties)keysListWidget1.gridKeys.UserData(i);
						if (pKeyProp!=null)
							table.Primary_Key = (IBM.Data.Tools.BravoZa.PrimaryKey)((IBM.Data.Tools.BravoZa.PrimaryKey)pKeyProp.ContainedObject).Clone();

						// The primary key's columns pass through updateSelectedColumns, and the
						// input table's IsPrimaryKey flags are set to match them.
						pKeyProp.Columns = updateSelectedColumns(pKeyProp.Columns);
						Set_IsPrimaryKey_Property(pKeyProp.Columns, true);
						// BEGIN: 20452 
						numOfPKeys += 1;
						// END: 20452 
					}
					else if(string.Compare(tkeyProp.KeyType, UKEY_NLS_STRING)==0)
					{
						if(uniqueKeys != null)
						{
							uKeyProp = keysListWidget1.gridKeys.UserData(i) as IBM.Data.Tools.Property.UniqueKeyProperties;
							uKeyProp.Columns = updateSelectedColumns(uKeyProp.Columns);
							uniqueKeys.Add(uniqueKeyListIndex++, (IBM.Data.Tools.BravoZa.UniqueKey)((IBM.Data.Tools.BravoZa.UniqueKey)uKeyProp.ContainedObject).Clone());
						}
					}
					else if(string.Compare(tkeyProp.KeyType, FKEY_NLS_STRING)==0)
					{
						if(foreignKeys != null)
						{
							fKeyProp = keysListWidget1.gridKeys.UserData(i) as IBM.Data.Tools.Property.ForeignKeyProperties;

							// The current row's foreign key, matched by the name in DataSource
							// item 0, first takes the foreign key widget's unsaved values; other
							// foreign key rows are written as last saved.
							object[] tmpArray = null;
							if( keysListWidget1.gridCurIndex - 1 < keysListWidget1.gridKeys.DataSource.Rows.Count )
								if( keysListWidget1.gridKeys.DataSource.Rows[ keysListWidget1.gridCurIndex - 1] != null )
									tmpArray = keysListWidget1.gridKeys.DataSource.Rows[ keysListWidget1.gridCurIndex - 1].ItemArray;
							if( tmpArray != null && tmpArray.Length > 0 && string.Compare(fKeyProp.Name, tmpArray[0].ToString())==0 )
							{
								derivedForeignKeyWidget1.UpdateCurrentForeignKeyObject(ref fKeyProp);
							}
			
							SortedList columns =  fKeyProp.Columns;
							// UpdateFKColumnsList receives the output table's columns and the
							// key's columns by ref; whatever it leaves in that list becomes the
							// key's columns.
							derivedForeignKeyWidget1.UpdateFKColumnsList(table.ListOfColumns, ref columns);
							fKeyProp.Columns = columns;
							foreignKeys.Add(foreignKeyListIndex++, 
								(IBM.Data.Tools.BravoZa.ForeignKey)((IBM.Data.Tools.BravoZa.ForeignKey)fKeyProp.ContainedObject).Clone() );
						}
					}
				}
				if(uniqueKeys != null)
					table.UniqueKeyList = uniqueKeys;
				if(foreignKeys != null)
					table.ForeignKeyList = foreignKeys;

			    // More than one primary key row counts as an error only after a script was
			    // requested; the message replaces earlier text and the request flag is cleared.
			    if (showScriptOptionWasChosen && numOfPKeys > 1)
				{
					validationErrors_KeysView = "";
					showScriptOptionWasChosen = false ;
					validationErrors_KeysView += CNLS.loadString("USER_ERROR_MULTIPLE_PKEYS");	
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(182, 1, ex.Message);
			}
			// Nonempty error text is traced here even when an exception was caught above,
			// including text left by an earlier call.
			if (validationErrors_KeysView!=null && validationErrors_KeysView.Length>0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, validationErrors_KeysView);
				VsaiDB2Trace.FncData(182, 2, validationErrors_KeysView);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
		}
		// BUG#: 18368
		public SortedList GetListOfAvailableColumns()
		{
			// Collects columns allowed in a primary or unique key from a clone of the input table,
			// keyed 1, 2, 3 in column order: a column qualifies when its data type is not in
			// ColumnsGridWidget.m_pKeyNotApplicable and, unless informixSupported, it disallows
			// nulls. Returns null without an input table or when the clone is not a ColumnsCore;
			// after a caught exception returns the columns gathered so far.
			SortedList list = new SortedList();
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);

				IBM.Data.Tools.BravoZa.Table obj = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
				if( obj == null )
					return null;

				IBM.Data.Tools.BravoZa.ColumnsCore origCols = obj.Clone() as IBM.Data.Tools.BravoZa.ColumnsCore;
				if( origCols == null )
					return null;

				SortedList origTableCols = origCols.ListOfColumns;
				int indx = 1;
				IEnumerator enumer = origTableCols.Keys.GetEnumerator() ;
				// BEGIN: 20452 
				IBM.Data.Tools.BravoZa.TableColumn tableColumn ;
				// END: 20452 
				while (enumer.MoveNext())
				{
					tableColumn = origTableCols[enumer.Current] as IBM.Data.Tools.BravoZa.TableColumn;
					if (tableColumn != null)
					{
						
						// For columns A (not null), B (nullable) and C (not null, excluded type),
						// the list is {1: A} without informixSupported and {1: A, 2: B} with it.
						if (!informixSupported)
						{
						if (tableColumn.AllowNulls == false &&
							!(IBM.Data.Tools.Widgets.ColumnsGridWidget.m_pKeyNotApplicable.Contains(tableColumn.Dtype.Type)) )
						{
							list.Add(indx++,tableColumn);
						}
						// BEGIN: 20452 
						}
						// END: 20452 
						// Add 2006/12/01: Enabling Primary Key definition (for IDS) 
						else 
						{
							if (!(IBM.Data.Tools.Widgets.ColumnsGridWidget.m_pKeyNotApplicable.Contains(tableColumn.Dtype.Type)) )
							{
								list.Add(indx++,tableColumn);
							}
						}
					}

				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(183, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
			return list;
		}
	
	
		/// <summary>
		/// Sets IsPrimaryKey on every column of the input table: columns found in selectedColumns
		/// by Core.ContainsMatch get value, all others false, so passing false clears every flag.
		/// The columns view, when it is view 0, is then refreshed from the table.
		/// </summary>
		public void Set_IsPrimaryKey_Property(SortedList selectedColumns, bool value)
		{
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
				IBM.Data.Tools.BravoZa.Table obj = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
				if( obj == null )
					return;
				IBM.Data.Tools.BravoZa.ColumnsCore origCols = obj;
				if( origCols == null )
					return;

				SortedList colList = origCols.ListOfColumns;
				IEnumerator enumer = colList.Keys.GetEnumerator() ;			
				while ( enumer.MoveNext())					
				{				
					IBM.Data.Tools.BravoZa.TableColumn colObj = colList[enumer.Current] as IBM.Data.Tools.BravoZa.TableColumn;
					if(colObj != null)
					{
						int index = -1;
						if( Core.ContainsMatch(selectedColumns, colObj, out index) )
							colObj.IsPrimaryKey = value;
						else
							colObj.IsPrimaryKey = false; 
					}
				}
				if(ParentDesigner!=null && ParentDesigner.ListOfDesignerViews.Count > 0)
				{
					TableColumnsView tableColumnsView = ParentDesigner.ListOfDesignerViews[0] as TableColumnsView;
					if(tableColumnsView !=null)
					//#136515 - Updating the Columns tab also
						tableColumnsView.UpdateColumnsFromObject(obj);
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(184, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
		}


		/// <summary>
		/// Saves the row at gridPrevIndex from the property grid and detail widgets, then shows the
		/// row at gridCurIndex in the property grid with its detail section. Returns at once when
		/// only default rows exist, when skipUpdateProp is set, or without a connection.
		/// </summary>
		public void UpdatePropertyMethod(object sender, EventArgs e)
		{	
			try
			{
				// BUG: 12533 Also if the row is the default 
				if (keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS || skipUpdateProp)
				{
					// Clearing the flag here means only one call is skipped per add or remove.
					skipUpdateProp = false;
					return;
				}

				if ( keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS )
					return;

				// Be sure there is a vsconn instance on this designer. If so, grab it..
				// 
				DataConn dc = null;
				// Selected columns are read through the connection instance, so nothing is saved
				// without one.
				if ( ParentDesigner != null && ParentDesigner.InputObject != null && ParentDesigner.InputObject.Parent != null )
					dc = ParentDesigner.InputObject.Parent as DataConn;

				// Bug# 12500
				if(dc==null || dc.VsConnInst == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, "vsConn is null");
					return;
				}

				// The property grid still shows the previous row's object, so that object is the
				// one updated.
				IBM.Data.Tools.Property.TableKeyProperties tkeyProp = (IBM.Data.Tools.Property.TableKeyProperties)keysListWidget1.propertyKeys.PropertyClass;
				object[] tmpArray = null;
				// gridPrevIndex counts the leading row, hence gridPrevIndex - 1 into the
				// DataSource.
				if( keysListWidget1.gridPrevIndex - 1 < keysListWidget1.gridKeys.DataSource.Rows.Count )
					if( keysListWidget1.gridKeys.DataSource.Rows[ keysListWidget1.gridPrevIndex - 1] != null )
						tmpArray = keysListWidget1.gridKeys.DataSource.Rows[ keysListWidget1.gridPrevIndex - 1].ItemArray;
				if(tkeyProp != null && tmpArray != null && tmpArray.Length > 1)
				{
					// The row's type column overrides the object's KeyType, so
					// FindKeyTypeAndGetObject sorts the object under the type the grid shows.
					tkeyProp.KeyType = tmpArray[1].ToString();
					IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = null;
					IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = null;
					IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = null;
					FindKeyTypeAndGetObject(tkeyProp,out pKeyProp, out uKeyProp, out fKeyProp);
					// The typed name is formatted as an SQL identifier and written back to the row
					// only when the name column is editable.
					tmpArray[0]  = SQLIdentifierFormatter.FormatUserIdentifier(tmpArray[0].ToString());
					// BUG#: 15937
					if (!keysListWidget1.gridKeys.DataSource.Columns[0].ReadOnly)
						keysListWidget1.gridKeys.DataSource.Rows[keysListWidget1.gridPrevIndex - 1][0] = tmpArray[0];
					// A primary key takes the selector's columns and updates the input table's
					// IsPrimaryKey flags; a unique key only stores the columns; a foreign key
					// takes the foreign key widget's values.
					if(pKeyProp != null)
					{
						pKeyProp.Name = tmpArray[0].ToString();
						pKeyProp.Columns = columnsSelectorWidget1.GetSelectedColumns(dc.VsConnInst);
						keysListWidget1.gridKeys.UserData(keysListWidget1.gridPrevIndex , pKeyProp);
						Set_IsPrimaryKey_Property(pKeyProp.Columns, true);
					}
					else if(uKeyProp != null)
					{
						uKeyProp.Name = tmpArray[0].ToString();
						uKeyProp.Columns = columnsSelectorWidget1.GetSelectedColumns(dc.VsConnInst);
						keysListWidget1.gridKeys.UserData(keysListWidget1.gridPrevIndex , uKeyProp);
					}
					else if(fKeyProp != null)
					{
						fKeyProp.Name = tmpArray[0].ToString();
						derivedForeignKeyWidget1.UpdateCurrentForeignKeyObject(ref fKeyProp);
						keysListWidget1.gridKeys.UserData(keysListWidget1.gridPrevIndex, fKeyProp);
						
					}
				}

				// Loads the newly current row's object into the property grid and switches the
				// detail section to its type.
				if(keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex) != null)
				{
					IBM.Data.Tools.Property.TableKeyProperties tempProp = 
						(IBM.Data.Tools.Property.TableKeyProperties)keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
					if(tempProp != null)
					{
						IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = null;
						IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = null;
						IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = null;
						FindKeyTypeAndGetObject(tempProp,out pKeyProp, out uKeyProp, out fKeyProp);
					
						if(pKeyProp != null)
							keysListWidget1.propertyKeys.PropertyClass = pKeyProp;
						else if(uKeyProp != null)
							keysListWidget1.propertyKeys.PropertyClass = uKeyProp;
						else if(fKeyProp != null)
							keysListWidget1.propertyKeys.PropertyClass = fKeyProp;
						keysListWidget1.propertyKeys.RefreshProperty();
						// m_ignoreSchemaChangeEvent is raised while the section is refilled and
						// lowered after, so the foreign key widget can tell refill changes from
						// user changes.
						derivedForeignKeyWidget1.m_ignoreSchemaChangeEvent = true;
						EnableDisableDetailsSection(sender, tempProp.KeyType);
						derivedForeignKeyWidget1.m_ignoreSchemaChangeEvent = false;
					}
				}
				keysListWidget1.gridKeys.SetFocus();//refresh the focus #83318
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, "Error updating Properties");
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(185, 1, ex.Message);
			}
		}

		/// <summary>
		/// Handles the grid's type combo closing: when the chosen type differs from the row's
		/// stored KeyType, the row gets a new properties object of that type under the same name
		/// and the details switch. Leaving a primary key first clears its columns' IsPrimaryKey
		/// flags and existingTable's primary key.
		/// </summary>
		public void OnGridComboCloseMethod(object sender, EventArgs e)
		{
			try
			{
				// GetValue is called with the column first and grid columns counted from 1: column
				// 2 is the type and column 1 the name, DataSource items 1 and 0.
				string selType = keysListWidget1.gridKeys.GetValue(2,keysListWidget1.gridCurIndex);
				string selName = keysListWidget1.gridKeys.GetValue(1,keysListWidget1.gridCurIndex);
				if(selName == null)
					selName = "";
				if(selType != null && selType.Length>0)
				{
					IBM.Data.Tools.Property.TableKeyProperties tkeyProp = keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row) as IBM.Data.Tools.Property.TableKeyProperties;
					// The stored properties are read at gridKeys.Row, while the values above come
					// from gridCurIndex.
					if (tkeyProp!=null && string.Compare(selType, tkeyProp.KeyType)!=0)
					{
						if (tkeyProp.KeyType.Equals(PKEY_NLS_STRING))
						{
							IBM.Data.Tools.Property.PrimaryKeyProperties prop = tkeyProp as IBM.Data.Tools.Property.PrimaryKeyProperties;
							if(prop !=null)
							{ 
								Set_IsPrimaryKey_Property(prop.ContainedObject.ListOfColumns, false);
								existingTable.Primary_Key = null;
							}
						}
						createNewKeyType(selType, selName);
						EnableDisableDetailsSection(null, selType);	
					}
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(186, 1, ex.Message);
			}
		}
		/// <summary>
		/// Makes a fresh properties object of the given type from the matching prototype, names it,
		/// stores it as the current row's user data and shows it in the property grid. Returns null
		/// for a null or empty type, an unknown type, or a prototype yielding another class; for an
		/// unknown type the property grid is still refreshed.
		/// </summary>
		public IBM.Data.Tools.Property.TableKeyProperties createNewKeyType(string selType, string selName)
		{
			IBM.Data.Tools.Property.TableKeyProperties tempProp = null;
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
				if(selType == null || selType.Length == 0)
					return null;
				if(string.Compare(selType, PKEY_NLS_STRING)==0)
				{
					// Needs the prototypes built by FromObject; without them the exception is
					// traced and null returned.
					IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = m_primaryKey.CreateUIParamPropertyInst() as IBM.Data.Tools.Property.PrimaryKeyProperties;
					if(pKeyProp != null)
					{
						pKeyProp.Name = selName;
						pKeyProp.KeyType = selType;
						keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex, pKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = pKeyProp;
						tempProp = pKeyProp;
					}
				}
				else if(string.Compare(selType, UKEY_NLS_STRING)==0)
				{
					IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp =
						m_uniqueKey.CreateUIParamPropertyInst() 
						as IBM.Data.Tools.Property.UniqueKeyProperties;
					if(uKeyProp != null)
					{
						uKeyProp.Name = selName;
						uKeyProp.KeyType = selType;
						keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex, uKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = uKeyProp;
						tempProp = uKeyProp;
					}
				}
				else if(string.Compare(selType, FKEY_NLS_STRING)==0)
				{
					IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = 
						m_foreignKey.CreateUIParamPropertyInst() 
						as IBM.Data.Tools.Property.ForeignKeyProperties;
					if(fKeyProp != null)
					{
						fKeyProp.Name = selName;
						fKeyProp.KeyType = selType;
						keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex, fKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = fKeyProp;
						tempProp = fKeyProp;
					}
				}
				keysListWidget1.propertyKeys.RefreshProperty();
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
			return tempProp;
		}

		/// <summary>
		/// Fills the foreign key widget for the current row: writes every foreign key row into the
		/// view's XML, has the widget read it together with the connection XML, gives it the input
		/// table's column names, then selects the current key and its parent table, delete and
		/// update actions.
		/// </summary>
		public void PopulateForeignKeyWidget()
		{
			VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
			try
			{
				derivedForeignKeyWidget1.ConnectionStringXML = tblDesigner.DataConnectionXML;
				// BEGIN: 20453 
				CreateXMLToSetFKWidget();
				// END: 20453 
				derivedForeignKeyWidget1.ConnectionStringXML = tblDesigner.DataConnectionXML;

				derivedForeignKeyWidget1.FromXML();

				IBM.Data.Tools.BravoZa.Table obj = tblDesigner.InputObject as IBM.Data.Tools.BravoZa.Table;
				// BUG#: 15937
				derivedForeignKeyWidget1.GridTableColumns_WithoutPopulatingComboBox = 
					derivedForeignKeyWidget1.GetListOfColumnNames(obj.ListOfColumns);
				// Row is the index UserData takes, leading row counted; SelectedRow gives that
				// row's values, item 0 being the key name.
				int im_1_KeysGridCurRow = keysListWidget1.gridKeys.Row;
		
				// Once again, the rows include the 1st row (which is the empty row)
				// SoObjList[im_1_KeysGridCurRow] is the foreign key
				object[] gridKeysRow = keysListWidget1.gridKeys.SelectedRow;
				if(gridKeysRow != null && gridKeysRow.Length > 0 )
				{
					string fkeyColumnName = (string)gridKeysRow[0];
					derivedForeignKeyWidget1.setUpTheFKWidgets(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(fkeyColumnName));
					IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = keysListWidget1.gridKeys.UserData(im_1_KeysGridCurRow) as IBM.Data.Tools.Property.ForeignKeyProperties;
					if (fKeyProp!=null)
					{
						derivedForeignKeyWidget1.ParentTableName = fKeyProp.ForeignKeyTableName;

						// Bug# 18533
						derivedForeignKeyWidget1.m_ignoreTableNameChangeEvent = true;
						// The parent table name is set both as ParentTableName and as the combo
						// text, with m_ignoreTableNameChangeEvent raised only while the text
						// changes.
						derivedForeignKeyWidget1.foreignKeysTableNameComboBox.Text = derivedForeignKeyWidget1.ParentTableName;
						derivedForeignKeyWidget1.m_ignoreTableNameChangeEvent = false;

						derivedForeignKeyWidget1.fillInUpdateAndDeleteAction(fKeyProp);
					}
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message );
				VsaiDB2Trace.FncData(187, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
		}
    	#region Available and selected column sets manipulation
		/// <summary>
		/// Fills the column selector for a primary or unique key type: for each grid row of that
		/// type, a clone of the key's column list goes to UpdateColumnsList with one shared by-ref
		/// available list, and the selector then shows that list and the current row's columns as
		/// selected. The selection stays null when the current row has another type. Type matching
		/// here ignores case, unlike elsewhere in this class.
		/// </summary>
		public void PopulateAvailableKeyColumns(string keyTypeStr)
		{
			int  	gridRow	= -1;
			SortedList availableCols 	= null;
			SortedList availableColumns = null; 

			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);

				gridRow = keysListWidget1.gridKeys.Row;
				// Fetched twice as in UpdatePKeyInfoFromColumnsView: one list is read, the other
				// updated by ref.
				availableColumns	= GetListOfAvailableColumns();
				availableCols	= GetListOfAvailableColumns();
				SortedList selectedColumns = null;			

				System.Data.DataTable dTable =  keysListWidget1.gridKeys.DataSource;
				IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = null; 
				IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = null; 
				IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = null;
			
				for( int i = 1; i <= dTable.Rows.Count; i++ )
				{
					pKeyProp = null; 
					uKeyProp = null; 
					fKeyProp = null;
					FindKeyTypeAndGetObject(keysListWidget1.gridKeys.UserData(i),out pKeyProp, out uKeyProp, out fKeyProp);
					SortedList indexList = null;

					if(string.Compare(keyTypeStr, PKEY_NLS_STRING, true)==0)
					{
						if (pKeyProp !=null)
						{
							ColumnsCore cc = null;
							ColumnsCore cobj = pKeyProp.ContainedObject as ColumnsCore;
							if( cobj != null)
								cc = (ColumnsCore)cobj.Clone();
							if( cc != null)
								indexList = cc.ListOfColumns;
							
						}
					}

					if(string.Compare(keyTypeStr, UKEY_NLS_STRING, true)==0)
					{
						if(uKeyProp !=null)
						{
							ColumnsCore cc = null;
							ColumnsCore cobj = uKeyProp.ContainedObject as ColumnsCore;
							if ( cobj != null )
								cc = (ColumnsCore)cobj.Clone();
							if( cc != null)
							indexList = cc.ListOfColumns;
						}
					}

					// With a primary key on column A and this type requested, row 1 passes {A},
					// and the by-ref availableColumns is what the selector then shows as
					// available.
					if( indexList != null)
						columnsSelectorWidget1.UpdateColumnsList(availableCols, ref availableColumns, ref indexList);
								
					// gridRow is the current grid row, so only that row's list becomes the
					// selection.
					if( gridRow == i )
						selectedColumns = indexList;		
				}  
				columnsSelectorWidget1.SetAvailableColumns(availableColumns);
				columnsSelectorWidget1.SetSelectedColumns(selectedColumns);
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
					VsaiDB2Trace.FncData(188, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
			return ;
		}

		/// <summary>
		/// Sorts a row's user data into one of three out parameters by its KeyType string; all
		/// three stay null for null or non-key data or an unknown type. Returns false only when an
		/// exception is caught, which the direct cast for primary keys raises when the object's
		/// class does not fit its type.
		/// </summary>
		public bool FindKeyTypeAndGetObject(object obj, out IBM.Data.Tools.Property.PrimaryKeyProperties pkeyProp, out IBM.Data.Tools.Property.UniqueKeyProperties ukeyProp, out IBM.Data.Tools.Property.ForeignKeyProperties fkeyProp)
		{
			bool status = true;
			pkeyProp = null;
			ukeyProp = null;
			fkeyProp = null;
			try
			{
				//Bug# 18788
				IBM.Data.Tools.Property.TableKeyProperties tablekeyprop = obj as IBM.Data.Tools.Property.TableKeyProperties;
				if(tablekeyprop != null)
				{
					if(string.Compare(tablekeyprop.KeyType, PKEY_NLS_STRING)==0)
					{
						pkeyProp = (IBM.Data.Tools.Property.PrimaryKeyProperties) obj;
					}
					else if(string.Compare(tablekeyprop.KeyType, UKEY_NLS_STRING)==0)
					{
						ukeyProp = obj as IBM.Data.Tools.Property.UniqueKeyProperties;
					}
					else if(string.Compare(tablekeyprop.KeyType, FKEY_NLS_STRING)==0)
					{
						fkeyProp = obj as IBM.Data.Tools.Property.ForeignKeyProperties;
					}
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				status = false;
			}
			return status;
		}

		/// <summary>
		/// Saves the column selection like the selector's buttons; UpdateKeyColumnsData uses
		/// neither argument.
		/// </summary>
		private void columnsSelectorWidget1_Leave(object sender, System.EventArgs e)
		{
			UpdateKeyColumnsData(null,null);
		}

		/// <summary>
		/// Saves the current row's key from the detail widgets: primary and unique keys take the
		/// selector's columns read through the connection, the primary key also updating the input
		/// table's IsPrimaryKey flags, and foreign keys take the foreign key widget's values. The
		/// object is stored back as the row's user data. Returns without a connection.
		/// </summary>
		public void UpdateKeyColumnsData(object sender, IBM.Data.Tools.Widgets.GridControlWidget grid)
		{
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
				DataConn dc = null;
				if ( ParentDesigner != null && ParentDesigner.InputObject != null && ParentDesigner.InputObject.Parent != null )
					dc = ParentDesigner.InputObject.Parent as DataConn;
				if(dc == null || dc.VsConnInst == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TABLE).TraceError, "vsConn is null");
					return;
				}

				int gridCurIndx = keysListWidget1.gridCurIndex;
				IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = null;
				IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = null;
				IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = null;
				IBM.Data.Tools.Property.TableKeyProperties tkeyProp = 
					keysListWidget1.gridKeys.UserData(gridCurIndx) as IBM.Data.Tools.Property.TableKeyProperties;
				if (tkeyProp!=null)
				{
					FindKeyTypeAndGetObject(tkeyProp,out pKeyProp, out uKeyProp, out fKeyProp);
					if(pKeyProp != null)
					{	
						pKeyProp.Columns = columnsSelectorWidget1.GetSelectedColumns(dc.VsConnInst);
						keysListWidget1.gridKeys.UserData(gridCurIndx, pKeyProp);
						Set_IsPrimaryKey_Property(pKeyProp.Columns, true);
					}

					if(uKeyProp != null)
					{
						uKeyProp.Columns = columnsSelectorWidget1.GetSelectedColumns(dc.VsConnInst);
						keysListWidget1.gridKeys.UserData(gridCurIndx, uKeyProp);
					}
			
					if(fKeyProp != null)
					{
						derivedForeignKeyWidget1.UpdateCurrentForeignKeyObject(ref fKeyProp);
						keysListWidget1.gridKeys.UserData(gridCurIndx, fKeyProp) ;
					}
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(189, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
		}	

    	#endregion

		// BEGIN: 20453 
		public string CreateXMLToSetFKWidget()
		{
			// Rebuilds the LIST_OF_FOREIGN_KEYS node from the grid, one FOREIGN_KEY element per
			// foreign key row, and returns its outer XML, or null when the node does not exist.
			// Name, schema and actions pass through ParseUserIdentifier; the parent table name is
			// written as stored.
			XmlNode subRoot = null;
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
				subRoot = GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS");
				if(subRoot == null)
					return null;
	
				// RemoveAll drops every child node and attribute of the list node, so only rows
				// now in the grid are written.
				subRoot.RemoveAll();// Bug: 18976

				XmlNode childRoot, childRoot_2, newNode;	
				IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = null;
				IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = null;
				IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = null;
				string fromTable;
				string toTable;

				// Rows 1 to Rows - 1 are the key rows, leading row excluded.
				for(int i = 1; i < keysListWidget1.gridKeys.Rows; i++)
				{
					//#851 -  Here, we capture and update the properties also. 
					//Hence it is not the right approach to use GetRow() method
					IBM.Data.Tools.Property.TableKeyProperties tkeyProp = 
						(IBM.Data.Tools.Property.TableKeyProperties)keysListWidget1.gridKeys.UserData(i);
					if (tkeyProp!=null)
					{
						pKeyProp = null;
						uKeyProp = null;
						fKeyProp = null;
						FindKeyTypeAndGetObject(tkeyProp,out pKeyProp, out uKeyProp, out fKeyProp);
						if(fKeyProp != null)
						{
							childRoot= CreateAndAppendNode("FOREIGN_KEY", subRoot);
						
							newNode = CreateAndAppendNode("NAME", childRoot);
							newNode.InnerText = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(fKeyProp.Name);
						
							newNode = CreateAndAppendNode("FOREIGN_KEY_SCHEMA_NAME", childRoot);
							newNode.InnerText = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(fKeyProp.ForeignKeyTableSchema);
							
							newNode = CreateAndAppendNode("FOREIGN_KEY_TABLE_NAME", childRoot);
							newNode.InnerText = fKeyProp.ForeignKeyTableName; 
						
							newNode = CreateAndAppendNode("ACTION_ON_DELETE", childRoot);
							newNode.InnerText = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(fKeyProp.ActionOnDelete); //Bug# 18494
						
							newNode = CreateAndAppendNode("ACTION_ON_UPDATE", childRoot);
							newNode.InnerText = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(fKeyProp.ActionOnUpdate); 

							// Columns and ExternalPrimaryKeys pair by position: Columns {A, B}
							// with ExternalPrimaryKeys {X, Y} give two FKEY_MAPPING elements,
							// COLUMN A with EXTERNAL_TABLE_PRIMARY_KEY X, then B with Y;
							// ExternalPrimaryKeys needs at least as many entries as Columns.
							for(int j=0;j<fKeyProp.Columns.Count; j++)
							{
								childRoot_2 = CreateAndAppendNode("FKEY_MAPPING", childRoot);
						
								fromTable = (string)fKeyProp.Columns.GetByIndex(j);
								toTable   = (string)fKeyProp.ExternalPrimaryKeys.GetByIndex(j);

								newNode = CreateAndAppendNode("EXTERNAL_TABLE_PRIMARY_KEY", childRoot_2);						
								newNode.InnerText = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(toTable);
						
								newNode = CreateAndAppendNode("COLUMN", childRoot_2);
								newNode.InnerText = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(fromTable);
							}
						}
					} 
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(190, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
			return subRoot.OuterXml;
		}				
		// END: 20453 
		public XmlNode CreateAndAppendNode(XmlDocument xmldoc, string nodeTagName, XmlNode nodeToAppend)
		{
			// Creates an element with no namespace in xmldoc and appends it under nodeToAppend, or
			// under the root of MasterModelDOM when that is null; AppendChild needs node and
			// parent in the same document, so xmldoc must be that document.
			XmlNode newNode = xmldoc.CreateNode(XmlNodeType.Element, nodeTagName, "");

			if ( nodeToAppend == null ) 
				MasterModelDOM.DocumentElement.AppendChild(newNode);
			else 
				nodeToAppend.AppendChild(newNode);
			return newNode;
		}

		/// <summary>
		/// Saves the foreign key widget's values into the current row whenever focus leaves it.
		/// </summary>
		private void derivedForeignKeyWidget1_Leave(object sender, System.EventArgs e)
		{
			UpdateKeyColumnsData(sender,null);
		}

		#region Validate NLSs

		/// <summary>
		/// Checks that key rows have names, reading DataSource rows 0 to Rows - 2, one per key. On
		/// the first empty name it shows a message and returns false, unless informixSupported,
		/// where it returns true without reading later rows. Caught exceptions are traced and count
		/// as valid.
		/// </summary>
		private bool ValidateData()
		{
			try
			{
				for( int i = 0; i < keysListWidget1.gridKeys.Rows - 1 ; i++ )
				{
					object[] row = keysListWidget1.gridKeys.DataSource.Rows[i].ItemArray;
					if ( row[0] == null || row[0].ToString().Length == 0 )
					{
						// Add 2006/12/01: Enabling Primary Key definition (for IDS) 
						if (!informixSupported) 
						{
							MessageBox.Show(CNLS.loadString("TABLE_KEYS_VIEW_NO_KEY_NAME"));
							return false;
						}
						// Add 2006/12/01: Enabling Primary Key definition (for IDS) 
						else
						{
							return true;
						}						
					}
				}
			}
			catch( Exception ex )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError ,  ex.Message);
				VsaiDB2Trace.FncData(191, 1, ex.Message);
			}
			return true;
		}
		#endregion
		
		/// <summary>
		/// Runs before a row is removed and marks matching keys in existingTable: a primary key
		/// equal by schema and name clears its columns' IsPrimaryKey flags and existingTable's key;
		/// a matching unique or foreign key flagged CREATE becomes DROP, which ToObject then copies
		/// into the output. skipUpdateProp is raised first so the selection change caused by the
		/// removal skips UpdatePropertyMethod.
		/// </summary>
		private void RemoveGridRowMethod()//RemoveGridRowEventHandler delegate type for this method
		{
			IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = null;
			IBM.Data.Tools.Property.UniqueKeyProperties  uKeyProp = null;
			IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = null;
			pKeyProp = null; 
			uKeyProp = null; 
			fKeyProp = null;
			skipUpdateProp = true;
			//Check if the grid's current row got deleted
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
				IBM.Data.Tools.Property.TableKeyProperties tkeyProp = 
					(IBM.Data.Tools.Property.TableKeyProperties)keysListWidget1.gridKeys.UserData(keysListWidget1.gridKeys.Row);

				FindKeyTypeAndGetObject(tkeyProp,out pKeyProp, out uKeyProp, out fKeyProp);

				if (tkeyProp == null)
					return;

				string flag = "" ;
				if(pKeyProp != null)
				{
					IBM.Data.Tools.BravoZa.PrimaryKey localPKey =null;
					localPKey = existingTable.Primary_Key;
					if(localPKey!=null)
					{
						// Matching compares the row's contained key schema and the row's name
						// against existingTable's key.
						if (((IBM.Data.Tools.BravoZa.PrimaryKey)pKeyProp.ContainedObject).SchemaName == localPKey.SchemaName &&
							pKeyProp.Name == localPKey.Name )
						{
							Set_IsPrimaryKey_Property(localPKey.ListOfColumns, false);
							existingTable.Primary_Key = null;
						}
					}

				}
				if(uKeyProp != null && existingTable.UniqueKeyList != null && existingTable.UniqueKeyList.Count >0)
				{
					IBM.Data.Tools.BravoZa.UniqueKey localUKey=null;
					// existingTable's lists are read by int keys 1 to Count; a missing key yields
					// null and is passed over. Only the first matching key flagged CREATE is
					// changed.
					for(int i=1; existingTable.UniqueKeyList!=null && i<=existingTable.UniqueKeyList.Count; i++)
					{
						localUKey = existingTable.UniqueKeyList[i] as IBM.Data.Tools.BravoZa.UniqueKey;
						if (localUKey!=null)
						{
							if (((IBM.Data.Tools.BravoZa.UniqueKey)uKeyProp.ContainedObject).SchemaName == localUKey.SchemaName &&
								uKeyProp.Name == localUKey.Name )
							{
								flag = localUKey.ActionFlag.ToString();
								if (string.Compare(flag, ServerCore.ACTION_FLAG.CREATE.ToString())==0)
								{
									localUKey.ActionFlag = ServerCore.ACTION_FLAG.DROP.ToString();
									break;
								}
							}
						}
					}
				}
				if(fKeyProp != null && existingTable.ForeignKeyList != null	&& existingTable.ForeignKeyList.Count >0 )
				{
					IBM.Data.Tools.BravoZa.ForeignKey localFKey =null;
					for(int i=1; existingTable.ForeignKeyList!=null && i<=existingTable.ForeignKeyList.Count; i++)
					{
						localFKey = existingTable.ForeignKeyList[i] as IBM.Data.Tools.BravoZa.ForeignKey;
						if (localFKey!=null)
						{
							if (((IBM.Data.Tools.BravoZa.ForeignKey)fKeyProp.ContainedObject).SchemaName == localFKey.SchemaName &&
								fKeyProp.Name == localFKey.Name )
							{
								flag = localFKey.ActionFlag.ToString();
								if (string.Compare(flag, ServerCore.ACTION_FLAG.CREATE.ToString())==0)
								{
									localFKey.ActionFlag = ServerCore.ACTION_FLAG.DROP.ToString();
									break;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(192, 1, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
		}
		/// <summary>
		/// Runs after a row is removed: clears skipUpdateProp, then either empties both detail
		/// widgets when only default rows remain or shows the details of the row now current.
		/// </summary>
		private void AfterRemoveGridRowMethod()
		{
			skipUpdateProp = false;
			//Check if the grid's current row got deleted
			try
			{
				VSTrace.EnterIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
				IBM.Data.Tools.Property.TableKeyProperties tkeyProp = null;
				// DEFAULT_NUM_ROWS grid rows means no key rows are left.
				if(keysListWidget1.gridKeys.Rows == keysListWidget1.DEFAULT_NUM_ROWS)
				{
					// There are only the NLS info in every row now, set the rest to null.
					columnsSelectorWidget1.SetAvailableColumns(null);
					columnsSelectorWidget1.SetSelectedColumns(null);
					// BUG#: 15937
					derivedForeignKeyWidget1.ClearForeignKeyWidgetControls();
				}
				else if(keysListWidget1.gridCurIndex == keysListWidget1.gridKeys.Rows - 1)
				{
					if(keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex) != null)
					{
						tkeyProp = 
							(IBM.Data.Tools.Property.TableKeyProperties)keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
						if (tkeyProp!=null)
						{
							EnableDisableDetailsSection(null, tkeyProp.KeyType);
						}
					}
				}
				else
				{
					if(keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex) != null)
					{
						tkeyProp = 
							(IBM.Data.Tools.Property.TableKeyProperties)keysListWidget1.gridKeys.UserData(keysListWidget1.gridCurIndex);
						if (tkeyProp!=null)
						{
							EnableDisableDetailsSection(null, tkeyProp.KeyType);
						}
					}
				}

			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
			}
			VSTrace.ExitIf (VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo);
		}

		private void derivedForeignKeyWidget1_Load(object sender, System.EventArgs e)
		{
	
		}

		/// <summary>
		/// Adds a blank key for the Add button: a unique key when a primary key row exists,
		/// otherwise a primary key, so this path never adds a second primary key. The new row
		/// becomes current and its properties and details are shown.
		/// </summary>
		public void AddGridRowMethod()
		{
			try
			{
				skipUpdateProp = true;
				string keyType = "";
				if (hasPrimaryKey() != -1)
				{
					IBM.Data.Tools.Property.UniqueKeyProperties pKeyProp = 
						m_uniqueKey.CreateUIParamPropertyInst() 
						as IBM.Data.Tools.Property.UniqueKeyProperties;
					if(pKeyProp != null)
					{
						pKeyProp.KeyType = UKEY_NLS_STRING;
						keysListWidget1.gridKeys.AddRow(getDataForGridRow(pKeyProp));
						
						// The new row is the last grid row, Rows - 1 with the leading row counted,
						// and its object is stored there.
						int i = keysListWidget1.gridKeys.Rows - 1;
						keysListWidget1.gridKeys.Row = keysListWidget1.gridKeys.Rows - 1;
						keysListWidget1.gridKeys.UserData(i, pKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = pKeyProp;

						keyType = pKeyProp.KeyType;		
					}
				}
				else
				{
					IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = 
						m_primaryKey.CreateUIParamPropertyInst() as IBM.Data.Tools.Property.PrimaryKeyProperties;
					if(pKeyProp != null)
					{
						pKeyProp.KeyType = PKEY_NLS_STRING;	
						keysListWidget1.gridKeys.AddRow(getDataForGridRow(pKeyProp));

						
						int i = keysListWidget1.gridKeys.Rows - 1;
						keysListWidget1.gridKeys.Row = keysListWidget1.gridKeys.Rows - 1;
						keysListWidget1.gridKeys.UserData(i, pKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = pKeyProp;

						keyType = pKeyProp.KeyType;		
					}
				}
				keysListWidget1.propertyKeys.RefreshProperty();
				EnableDisableDetailsSection(null, keyType);
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
			}
		}
		/// <summary>
		/// Scans grid rows 1 to Rows - 1 and returns the first whose properties carry the primary
		/// key type, or -1 when none does.
		/// </summary>
		private int hasPrimaryKey()
		{
			int primKeyIndex = -1;
			for(int i = 1; i < keysListWidget1.gridKeys.Rows; i++)
			{
				IBM.Data.Tools.Property.TableKeyProperties tkeyProp = 
					keysListWidget1.gridKeys.UserData(i) as IBM.Data.Tools.Property.TableKeyProperties;
				if (tkeyProp!=null)
				{
					if(string.Compare(tkeyProp.KeyType, PKEY_NLS_STRING)==0)
					{
						primKeyIndex = i;
						break;
					} 
				}
			}
			return primKeyIndex;		
		}

		/// <summary>
		/// Adds a row for a loaded key: wraps keyObject in a new properties object of the given
		/// type, with its name and the object as ContainedObject, appends a row of name and type,
		/// and stores the object as that row's user data and in the property grid. skipUpdateProp
		/// is raised first and stays raised even when an empty type adds nothing.
		/// </summary>
		public void AddGridRowMethod(string keyType, IBM.Data.Tools.BravoZa.Core keyObject)
		{
			skipUpdateProp = true;
			try
			{
				if(keyType == null || keyType.Length == 0) 
					return;

				object[] rowValues = null;
				int currentRowNum = 0;
				int tempVal = 0;
				int colSize = keysListWidget1.gridKeys.DataSource.Columns.Count;

				if(string.Compare(keyType, PKEY_NLS_STRING)==0)
				{
					// BUG#: 15937
					IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = 
						m_primaryKey.CreateUIParamPropertyInst() 
						as IBM.Data.Tools.Property.PrimaryKeyProperties ;
			
					if(pKeyProp != null)
					{
						pKeyProp.Name = keyObject.Name;
						pKeyProp.KeyType = keyType;	
						pKeyProp.ContainedObject = keyObject as IBM.Data.Tools.BravoZa.PrimaryKey;
						// The row array holds two items, name then type, whatever the grid's
						// column count.
						object[] tempRowValues = new object[2] {pKeyProp.Name,pKeyProp.KeyType};
						rowValues = tempRowValues;

						keysListWidget1.gridKeys.AddRow(rowValues);
						currentRowNum = keysListWidget1.gridKeys.Rows - 1;
						keysListWidget1.gridKeys.UserData(currentRowNum, pKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = pKeyProp;
					}
					

				}
				else if(string.Compare(keyType, UKEY_NLS_STRING)==0)
				{
					// BUG#: 15937
					IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = 
						m_uniqueKey.CreateUIParamPropertyInst() 
						as IBM.Data.Tools.Property.UniqueKeyProperties;
					if(uKeyProp != null)
					{
						uKeyProp.Name = keyObject.Name;
						uKeyProp.KeyType = keyType;
						uKeyProp.ContainedObject = keyObject as IBM.Data.Tools.BravoZa.UniqueKey;
						object[] tempRowValues = new object[2] {uKeyProp.Name, uKeyProp.KeyType};
						rowValues = tempRowValues;
						
						keysListWidget1.gridKeys.AddRow(rowValues);
						currentRowNum = keysListWidget1.gridKeys.Rows - 1;
						keysListWidget1.gridKeys.UserData(currentRowNum, uKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = uKeyProp;
					}
				}
				else if(string.Compare(keyType, FKEY_NLS_STRING)==0)
				{
					// BUG#: 15937
					IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = 
						m_foreignKey.CreateUIParamPropertyInst() 
						as IBM.Data.Tools.Property.ForeignKeyProperties;
					if(fKeyProp != null)
					{
						fKeyProp.Name = keyObject.Name;
						fKeyProp.KeyType = keyType;	
						fKeyProp.ContainedObject = keyObject as IBM.Data.Tools.BravoZa.ForeignKey;
						object[] tempRowValues = new object[2] {fKeyProp.Name,fKeyProp.KeyType};
						rowValues = tempRowValues;

						keysListWidget1.gridKeys.AddRow(rowValues);
						currentRowNum = keysListWidget1.gridKeys.Rows - 1;
						keysListWidget1.gridKeys.UserData(currentRowNum, fKeyProp);
						keysListWidget1.propertyKeys.PropertyClass = fKeyProp;
					}
				}
				
				keysListWidget1.propertyKeys.RefreshProperty();
				if(rowValues != null)
					tempVal = rowValues.GetLength(0);
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
			}
			
		}		
		/// <summary>
		/// Builds a row array sized to the DataSource columns with item 1 the key type and item 0
		/// the key name, leaving the rest null. An object whose class does not fit its type string
		/// throws on the cast, which is traced, and only the type is filled.
		/// </summary>
		public object[] getDataForGridRow(IBM.Data.Tools.Property.TableKeyProperties kp)
		{
			object[] dataRow = null;
			try
			{
				int numCols  = keysListWidget1.gridKeys.DataSource.Columns.Count;
				dataRow  = new object[numCols];
				dataRow[1] = kp.KeyType;
				if(string.Compare(kp.KeyType, PKEY_NLS_STRING)==0)
				{
					IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = (IBM.Data.Tools.Property.PrimaryKeyProperties)kp;
					if (pKeyProp!=null)
						dataRow[0] = pKeyProp.Name; 
				}
				else if(string.Compare(kp.KeyType, UKEY_NLS_STRING)==0)
				{
					IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = (IBM.Data.Tools.Property.UniqueKeyProperties)kp;
					if (uKeyProp!=null)
						dataRow[0] = uKeyProp.Name; 
				}
				else if(string.Compare(kp.KeyType, FKEY_NLS_STRING)==0)
				{
					IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = (IBM.Data.Tools.Property.ForeignKeyProperties)kp;
					if (fKeyProp!=null)
						dataRow[0] = fKeyProp.Name; 
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
			}	
			return dataRow;
		}

		/// <summary>
		/// Pushes the property grid's object into the current row. When its KeyType differs from
		/// the row's type column, a new properties object of that type is made under the row's name
		/// and written to the row, a former primary key first clearing its IsPrimaryKey flags and
		/// existingTable's key. Otherwise the row is rewritten from the object, picking up a
		/// changed name.
		/// </summary>
		public void UpdateGridMethod(object sender, EventArgs e)
		{
			try
			{
				// BUG: 12533
				if(keysListWidget1.gridKeys.Rows <= keysListWidget1.DEFAULT_NUM_ROWS)
				{
					return;
				}

				IBM.Data.Tools.Property.TableKeyProperties keyProp = keysListWidget1.propertyKeys.PropertyClass as IBM.Data.Tools.Property.TableKeyProperties;
				int gridCurIndx = keysListWidget1.gridCurIndex;
				System.Data.DataTable gridDataSource = keysListWidget1.gridKeys.DataSource;
				// gridCurIndex - 1 maps the grid row to its DataSource row.
				object[] rowVals = gridDataSource.Rows[gridCurIndx-1].ItemArray;
				if( rowVals.Length < default(int) )
					return;

				if(string.Compare(rowVals[1].ToString(), keyProp.KeyType)!=0)
				{
					IBM.Data.Tools.Property.PrimaryKeyProperties prop = null;
					if(rowVals[1].ToString().Equals(PKEY_NLS_STRING))
					{		
						prop = keyProp as IBM.Data.Tools.Property.PrimaryKeyProperties;
						if(prop !=null)
						{ 
							Set_IsPrimaryKey_Property(prop.ContainedObject.ListOfColumns, false);
							existingTable.Primary_Key = null;
						}
					}
					IBM.Data.Tools.Property.TableKeyProperties tempProp = 
						createNewKeyType(keyProp.KeyType, rowVals[0].ToString());

					keysListWidget1.gridKeys.SetItemArray(gridCurIndx-1, getDataForGridRow(tempProp));
					EnableDisableDetailsSection(sender, tempProp.KeyType);	
				}
				else
					keysListWidget1.gridKeys.SetItemArray(gridCurIndx-1, getDataForGridRow(keyProp));
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
			}
		}

		/// <summary>
		/// Copies a primary key's fields into the object the property grid shows, only when that is
		/// a primary key object, then refreshes the grid.
		/// </summary>
		private void updatePropertyData_PrimaryKey(int index, IBM.Data.Tools.Property.PrimaryKeyProperties keyProp)
		{
			try
			{
				IBM.Data.Tools.Property.PrimaryKeyProperties pKeyProp = keysListWidget1.propertyKeys.PropertyClass as IBM.Data.Tools.Property.PrimaryKeyProperties;
				if(pKeyProp != null)
				{
					pKeyProp.ContainedObject = keyProp.ContainedObject;
					pKeyProp.IsUnique = keyProp.IsUnique;
					pKeyProp.KeyType = keyProp.KeyType;
					pKeyProp.Name = keyProp.Name;
					pKeyProp.Columns = keyProp.Columns;
				}
				keysListWidget1.propertyKeys.RefreshProperty();
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
			}
		}

		/// <summary>
		/// Same copy for a unique key.
		/// </summary>
		private void updatePropertyData_UniqueKey(int index, IBM.Data.Tools.Property.UniqueKeyProperties keyProp)
		{
			try
			{
				IBM.Data.Tools.Property.UniqueKeyProperties uKeyProp = keysListWidget1.propertyKeys.PropertyClass as IBM.Data.Tools.Property.UniqueKeyProperties;
				if(uKeyProp != null)
				{
					uKeyProp.ContainedObject = keyProp.ContainedObject;
					uKeyProp.IsUnique = keyProp.IsUnique;
					uKeyProp.KeyType = keyProp.KeyType;
					uKeyProp.Name = keyProp.Name;
					uKeyProp.Columns = keyProp.Columns;
				}
				keysListWidget1.propertyKeys.RefreshProperty();
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(193, 1, ex.Message);
			}
		}

		/// <summary>
		/// Foreign keys also copy the delete and update actions, the referenced table and schema,
		/// and the external primary keys.
		/// </summary>
		private void updatePropertyData_ForeignKey(int index, IBM.Data.Tools.Property.ForeignKeyProperties keyProp)
		{
			try
			{
				IBM.Data.Tools.Property.ForeignKeyProperties fKeyProp = keysListWidget1.propertyKeys.PropertyClass as IBM.Data.Tools.Property.ForeignKeyProperties;
				if(fKeyProp != null)
				{
					fKeyProp.ContainedObject	  = keyProp.ContainedObject;
					fKeyProp.KeyType			  = keyProp.KeyType;
					fKeyProp.Name				  = keyProp.Name;
					fKeyProp.ActionOnDelete		  = keyProp.ActionOnDelete;
					fKeyProp.ActionOnUpdate		  = keyProp.ActionOnUpdate;
					fKeyProp.ExternalPrimaryKeys  = keyProp.ExternalPrimaryKeys;
					fKeyProp.ForeignKeyTableName  = keyProp.ForeignKeyTableName;
					fKeyProp.ForeignKeyTableSchema= keyProp.ForeignKeyTableSchema;
					fKeyProp.Columns			  = keyProp.Columns;
				}
				keysListWidget1.propertyKeys.RefreshProperty();
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.Message);
				VsaiDB2Trace.FncData(194, 1, ex.Message);
			}
		}
		public override void AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
		{
		}

		/// <summary>
		/// Takes the key part of a combination's text: Alt+K prints as "K, Alt", upper-cased to "K,
		/// ALT", giving "K". Returns null when the text has no comma, as with no modifier.
		/// </summary>
		private string getKey(Keys keyData)
		{
			string key = keyData.ToString().Trim().ToUpperInvariant() ;
			int index = key.IndexOf(",");
			if (index == -1)
				return null;
			return key.Substring( 0, index );
		}

		/// <summary>
		/// For Alt combinations, focuses the first target whose caption contains the pressed
		/// mnemonic, in this order: keys list, column selector and foreign key sections, the
		/// available and selected column grids, then the property grid. The key always goes on to
		/// the base class afterwards.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// keyData text reads like "K, Alt". The part before the comma, prefixed by "&", is
			// searched as a mnemonic in each caption, wherever it stands.
			if(keyData.ToString().ToUpperInvariant().IndexOf("ALT")>0)
			{
				string tempKey = getKey(keyData); 
				tempKey = "&"+tempKey;
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceInfo, tempKey);
				// Check here and decide whether to expand to or collapse the section.
				if(CNLS.loadString("TABLE_KEYS_VIEW_KEYS_LIST_SEC").ToUpperInvariant().IndexOf(tempKey.ToUpperInvariant())>=0)
					keysListWidget1.CollapseExpandButton.Focus();
				else if(CNLS.loadString("TABLE_KEYS_VIEW_PKUK_DEFN_SEC").ToUpperInvariant().IndexOf(tempKey.ToUpperInvariant())>=0)
					columnsSelectorWidget1.CollapseExpandButton.Focus();
				else if(CNLS.loadString("TABLE_KEYS_VIEW_FK_DEFN_SEC").ToUpperInvariant().IndexOf(tempKey.ToUpperInvariant())>=0)
					derivedForeignKeyWidget1.CollapseExpandButton.Focus();
				else if(columnsSelectorWidget1.lblAvailableColumns.Text.ToUpperInvariant().IndexOf(tempKey.ToUpperInvariant())>=0)
				{
					// Focus lands on row 1, column 1 of the chosen grid, its first data cell.
					columnsSelectorWidget1.gridAvailableColumns.SetFocus();
					columnsSelectorWidget1.gridAvailableColumns.Grid.Col = 1;
					columnsSelectorWidget1.gridAvailableColumns.Grid.Row = 1;
				}
				else if(columnsSelectorWidget1.lblSelectedColumns.Text.ToUpperInvariant().IndexOf(tempKey.ToUpperInvariant())>=0)
				{
					columnsSelectorWidget1.gridSelectedColumns.SetFocus();
					columnsSelectorWidget1.gridSelectedColumns.Grid.Col = 1;
					columnsSelectorWidget1.gridSelectedColumns.Grid.Row = 1;
				}
				else if(keysListWidget1.PropertiesDescription.ToUpperInvariant().IndexOf(tempKey.ToUpperInvariant())>=0)
					keysListWidget1.propertyKeys.PropertyGrid.Focus();
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Passes keyCols through UpdateColumnsList with the input table's column list and a clone
		/// of it, and returns keyCols as that call leaves it. On an exception the stack trace is
		/// traced and keyCols is returned as it then stands.
		/// </summary>
		private SortedList updateSelectedColumns(SortedList keyCols)
		{
			try
			{
				IBM.Data.Tools.BravoZa.ColumnsCore obj = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.ColumnsCore ;
				SortedList  availableColumns = obj.ListOfColumns;
				SortedList  newAvailableColumns = new SortedList();
				IBM.Data.Tools.BravoZa.ColumnsCore.ColumnsListClone(availableColumns, out newAvailableColumns);

				if( newAvailableColumns != null && keyCols != null )
					columnsSelectorWidget1.UpdateColumnsList(availableColumns, ref newAvailableColumns, ref keyCols);
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.TABLE ).TraceError, ex.StackTrace);
			}
			return keyCols;
		}
		/// <summary>
		/// Both script events raise showScriptOptionWasChosen, which arms the multiple primary key
		/// check in the next ToObject.
		/// </summary>
		public override void OnShowScriptMethod(object sender, IBMVSScriptEventArgs args)
		{
			showScriptOptionWasChosen = true ;
		}
		public override void OnExecuteBeforeScript(object sender, IBMVSScriptEventArgs args)
		{
			showScriptOptionWasChosen = true ;
		}
	}
}
