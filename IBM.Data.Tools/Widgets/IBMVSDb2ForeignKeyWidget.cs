/*
 * Lets the user build a list of foreign keys in a Windows Forms table wizard: each key names a
 * referenced schema and table and pairs that table's primary-key columns with columns of the table
 * being designed. Keys are held in m_fKeys, a SortedList from key name to ForeignKeyClass, and
 * m_currentForeignKey points at the one shown in the mapping controls. FromXML rebuilds the list
 * from the widget's LIST_OF_FOREIGN_KEYS node, ToXML writes it back, and UpdateSummary reports the
 * key names. Combo-box, grid and lost-focus events copy what the user edits into the current key.
 * Guard flags such as m_ignoreEvent and m_foreignKeyChangeInProgress stop these handlers from
 * reacting while the code itself is setting the controls. When vsConnInst is set, primary keys are
 * read from the database; otherwise they come from the table objects the schema combo box holds.
 */
namespace IBM.Data.Tools.Widgets {
  using System;
  using System.Collections;
  using System.Windows.Forms;
  using System.Resources;
  using System.Xml;

  using C1.Win.C1FlexGrid;

  using IBM.Data.Tools.Utilities.Common;
  using IBM.Data.Tools.GUI.Designers;
  using IBM.Data.Tools.GUI;
  using IBM.Data.Tools.Provider.Common;

  using IBM.Data.Tools.db2vcmui.gui;
  using IBM.Data.Tools.db2vcmui.gutilities;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;


  /// <summary>
  /// The framework drives this widget through the overridden hooks (InitializeTheChildren,
  /// InitializeTheMasterDomModel, FromXML, ToXML, UpdateSummary, NLSize, Value); everything else
  /// runs from control events.
  /// </summary>
  public class IBMVSDb2ForeignKeyWidget : IBMVSBaseUIWidget {

    /// <summary>
    /// Defaults to 128 and is replaced in InitializeTheChildren when a manager is supplied. It caps
    /// the key-name combo box text and is passed to every ForeignKeyClass built here.
    /// </summary>
    public int MaxCharsAllowed = 128;

    private System.ComponentModel.IContainer components = null;

    #region Data Fields and Objects
    private string m_connXML = null;

    // Delegates;
    public delegate void IBMVSForeignKeyEvent(object sender, EventArgs e);

    /// <summary>
    /// Backing delegate for OnAdvancedOptionBtnClick; it stays null until someone subscribes, which
    /// is why advancedOptionsbutton_Click checks it before invoking.
    /// </summary>
    IBMVSForeignKeyEvent de;

    // Key is the foreign key name and value is the ForeignKeyClass object
    protected SortedList m_fKeys = null;

    /// <summary>
    /// Columns of the table being designed. The values feed the grid's combo box, and
    /// CreateAFkeyClassObject clones this list into each new key's MappedTableColumns.
    /// </summary>
    protected SortedList m_tableColumns = null;

    /// <summary>
    /// The key whose details the mapping controls show. Grid and schema edits are written into this
    /// object, and most handlers return early while it is null.
    /// </summary>
    public ForeignKeyClass m_currentForeignKey = null;

    /// <summary>
    /// Set to true around code that changes the combo boxes and reset to false in the same method.
    /// The SelectedIndexChanged handlers read it so they ignore those programmatic changes.
    /// </summary>
    protected bool m_ignoreEvent = false;

    /// <summary>
    /// Maps table name to TableObject for the chosen schema. It is rebuilt on every schema change,
    /// and table selection looks up m_currentTableObject here; because SortedList.Add is used, two
    /// tables with the same name would throw.
    /// </summary>
    protected SortedList m_listOfTables = null;
    protected TableObject m_currentTableObject = null;
    /// <summary>
    /// The key-name text captured when the key combo box gains focus. replaceTheFKeyComboBoxEntry
    /// uses it as the old name when the key is renamed.
    /// </summary>
    protected string m_currentForeignKeyName = null;
    /// <summary>
    /// Holds the same values as m_tableColumns, keyed by position 0, 1, 2 and so on. This is the
    /// shape the grid receives as the list of mappable columns.
    /// </summary>
    protected SortedList m_tblColumnsByIndex = null;

    /// <summary>
    /// Used by CreateAFkeyClassObject as the base for a new key's name when the user typed none.
    /// </summary>
    protected string m_parentTableName = null;
    #endregion

    #region Variable declarations
    public System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    public System.Windows.Forms.ComboBox foreignKeysComboBox;

    public System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

    public System.Windows.Forms.Button foreignKeysRemoveButton;
    public System.Windows.Forms.Button foreignKeysAddbutton;

    public System.Windows.Forms.Label foreignKeysLabel;
    public System.Windows.Forms.GroupBox fkTableMappingDetailsGroupBox;
    public System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    public System.Windows.Forms.Label foreignKeysSchemaNameLabel;
    public IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox foreignKeysSchemaNameComboBox;
    public System.Windows.Forms.Label foreignKeysTableNameLabel;
    public System.Windows.Forms.ComboBox foreignKeysTableNameComboBox;
    public System.Windows.Forms.Button advancedOptionsbutton;

    public DB2ColumnGridWidget dB2ColumnGridWidget3;
    #endregion

    #region Constructor(s)/Destructor(s)
    public IBMVSDb2ForeignKeyWidget() {
      InitializeComponent();
      // m_id is static, so this reset affects every ForeignKeyClass, not just those owned by this
      // widget.
      ForeignKeyClass.m_id = 0;
    }
    #endregion

    #region Overridden component class methods
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Custom accessors keep subscribers in de. advancedOptionsbutton_Click raises the event with
    /// this widget as the sender.
    /// </summary>
    public event IBMVSForeignKeyEvent OnAdvancedOptionBtnClick {
      add {
        de += value;
      }

      remove {
        de -= value;
      }
    }

    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IBM.Data.Tools.Widgets.IBMVSDb2ForeignKeyWidget));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.fkTableMappingDetailsGroupBox = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.dB2ColumnGridWidget3 = new IBM.Data.Tools.Widgets.DB2ColumnGridWidget();
      this.foreignKeysTableNameLabel = new System.Windows.Forms.Label();
      this.foreignKeysTableNameComboBox = new System.Windows.Forms.ComboBox();
      this.foreignKeysSchemaNameLabel = new System.Windows.Forms.Label();
      this.foreignKeysSchemaNameComboBox = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
      this.advancedOptionsbutton = new System.Windows.Forms.Button();
      this.foreignKeysLabel = new System.Windows.Forms.Label();
      this.foreignKeysComboBox = new System.Windows.Forms.ComboBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.foreignKeysRemoveButton = new System.Windows.Forms.Button();
      this.foreignKeysAddbutton = new System.Windows.Forms.Button();
      this.tableLayoutPanel1.SuspendLayout();
      this.fkTableMappingDetailsGroupBox.SuspendLayout();
      this.tableLayoutPanel4.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanel1.Controls.Add(this.fkTableMappingDetailsGroupBox, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.foreignKeysLabel, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.foreignKeysComboBox, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
      // 
      // fkTableMappingDetailsGroupBox
      // 
      this.fkTableMappingDetailsGroupBox.Controls.Add(this.tableLayoutPanel4);
      resources.ApplyResources(this.fkTableMappingDetailsGroupBox, "fkTableMappingDetailsGroupBox");
      this.fkTableMappingDetailsGroupBox.Name = "fkTableMappingDetailsGroupBox";
      this.fkTableMappingDetailsGroupBox.TabStop = false;
      this.fkTableMappingDetailsGroupBox.Enter += new System.EventHandler(this.fkTableMappingDetailsGroupBox_Enter);
      // 
      // tableLayoutPanel4
      // 
      resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 171F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel4.Controls.Add(this.dB2ColumnGridWidget3, 0, 2);
      this.tableLayoutPanel4.Controls.Add(this.foreignKeysTableNameLabel, 0, 1);
      this.tableLayoutPanel4.Controls.Add(this.foreignKeysTableNameComboBox, 1, 1);
      this.tableLayoutPanel4.Controls.Add(this.foreignKeysSchemaNameLabel, 0, 0);
      this.tableLayoutPanel4.Controls.Add(this.foreignKeysSchemaNameComboBox, 1, 0);
      this.tableLayoutPanel4.Controls.Add(this.advancedOptionsbutton, 1, 3);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
      this.tableLayoutPanel4.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel4_Paint);
      // 
      // dB2ColumnGridWidget3
      // 
      resources.ApplyResources(this.dB2ColumnGridWidget3, "dB2ColumnGridWidget3");
      this.tableLayoutPanel4.SetColumnSpan(this.dB2ColumnGridWidget3, 2);
      this.dB2ColumnGridWidget3.ComboBoxColumnHeaderLabel = null;
      this.dB2ColumnGridWidget3.Name = "dB2ColumnGridWidget3";
      this.dB2ColumnGridWidget3.TextFieldColumnHeaderLabel = null;
      this.dB2ColumnGridWidget3.OnComboBoxValueChanged += new IBM.Data.Tools.Widgets.DB2ColumnGridWidget.IBMDB2ComboValChangedEventHandler(this.dB2ColumnGridWidget3_OnComboBoxValueChanged);
      // 
      // foreignKeysTableNameLabel
      // 
      resources.ApplyResources(this.foreignKeysTableNameLabel, "foreignKeysTableNameLabel");
      this.foreignKeysTableNameLabel.Name = "foreignKeysTableNameLabel";
      // 
      // foreignKeysTableNameComboBox
      // 
      resources.ApplyResources(this.foreignKeysTableNameComboBox, "foreignKeysTableNameComboBox");
      this.foreignKeysTableNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.foreignKeysTableNameComboBox.FormattingEnabled = true;
      this.foreignKeysTableNameComboBox.Name = "foreignKeysTableNameComboBox";
      this.foreignKeysTableNameComboBox.SelectedIndexChanged += new System.EventHandler(this.foreignKeysTableNameComboBox_SelectedIndexChanged);
      // 
      // foreignKeysSchemaNameLabel
      // 
      resources.ApplyResources(this.foreignKeysSchemaNameLabel, "foreignKeysSchemaNameLabel");
      this.foreignKeysSchemaNameLabel.Name = "foreignKeysSchemaNameLabel";
      // 
      // foreignKeysSchemaNameComboBox
      // 
      resources.ApplyResources(this.foreignKeysSchemaNameComboBox, "foreignKeysSchemaNameComboBox");
      this.foreignKeysSchemaNameComboBox.CurrentConnXML = null;
      this.foreignKeysSchemaNameComboBox.CurrentValue = "";
      this.foreignKeysSchemaNameComboBox.DB2SchemaName = "";
      this.foreignKeysSchemaNameComboBox.Name = "foreignKeysSchemaNameComboBox";
      this.foreignKeysSchemaNameComboBox.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.foreignKeysSchemaNameComboBox_OnDB2SchemaChanged);
      // 
      // advancedOptionsbutton
      // 
      resources.ApplyResources(this.advancedOptionsbutton, "advancedOptionsbutton");
      this.advancedOptionsbutton.Name = "advancedOptionsbutton";
      this.advancedOptionsbutton.Click += new System.EventHandler(this.advancedOptionsbutton_Click);
      this.advancedOptionsbutton.EnabledChanged += new System.EventHandler(this.advancedOptionsbutton_EnabledChanged);
      // 
      // foreignKeysLabel
      // 
      resources.ApplyResources(this.foreignKeysLabel, "foreignKeysLabel");
      this.foreignKeysLabel.Name = "foreignKeysLabel";
      // 
      // foreignKeysComboBox
      // 
      resources.ApplyResources(this.foreignKeysComboBox, "foreignKeysComboBox");
      this.foreignKeysComboBox.FormattingEnabled = true;
      this.foreignKeysComboBox.Name = "foreignKeysComboBox";
      this.foreignKeysComboBox.SelectedIndexChanged += new System.EventHandler(this.foreignKeysComboBox_SelectedIndexChanged);
      this.foreignKeysComboBox.Enter += new System.EventHandler(this.foreignKeysComboBox_Enter);
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
      this.tableLayoutPanel2.Controls.Add(this.foreignKeysRemoveButton, 2, 0);
      this.tableLayoutPanel2.Controls.Add(this.foreignKeysAddbutton, 1, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
      this.tableLayoutPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel2_Paint);
      // 
      // foreignKeysRemoveButton
      // 
      resources.ApplyResources(this.foreignKeysRemoveButton, "foreignKeysRemoveButton");
      this.foreignKeysRemoveButton.Name = "foreignKeysRemoveButton";
      this.foreignKeysRemoveButton.Click += new System.EventHandler(this.foreignKeysComboBoxRemoveButton_Click);
      // 
      // foreignKeysAddbutton
      // 
      resources.ApplyResources(this.foreignKeysAddbutton, "foreignKeysAddbutton");
      this.foreignKeysAddbutton.Name = "foreignKeysAddbutton";
      this.foreignKeysAddbutton.Click += new System.EventHandler(this.foreignKeysAddbutton_Click);
      // 
      // IBMDb2ForeignKeyWidget
      // 
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "IBMVSDb2ForeignKeyWidget";
      resources.ApplyResources(this, "$this");
      this.Load += new System.EventHandler(this.IBMVSDb2ForeignKeyWidget_Load);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.fkTableMappingDetailsGroupBox.ResumeLayout(false);
      this.fkTableMappingDetailsGroupBox.PerformLayout();
      this.tableLayoutPanel4.ResumeLayout(false);
      this.tableLayoutPanel4.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region Property Accessor functions
    /// <summary>
    /// Read only by fillInTheChildWidgets, which repopulates the schema list from it when no key is
    /// shown. InitializeTheChildren uses the manager's connection XML instead.
    /// </summary>
    public string ConnectionStringXML {
      get {
        return m_connXML;
      }

      set {
        m_connXML = value;
      }
    }

    public string ParentTableName {
      get {
        return m_parentTableName;
      }

      set {
        m_parentTableName = value;
      }
    }

    /// <summary>
    /// Behaves like GridTableColumns but does not push the columns into the grid's combo box. A
    /// null value is stored, and the positional index is left as it was.
    /// </summary>
    public SortedList GridTableColumns_WithoutPopulatingComboBox {
      get {
        return m_tableColumns;
      }

      set {
        m_tableColumns = value;

        if (value == null)
          return;

        // Re-keys the values by position. For example, {"A":"COL1","B":"COL2"} becomes
        // {0:"COL1",1:"COL2"}, following the SortedList key order.
        m_tblColumnsByIndex = new SortedList();
        for (int i = 0; i < value.Count; i++) {
          m_tblColumnsByIndex.Add(i, value.GetByIndex(i));
        }
      }
    }

    public SortedList GridTableColumns {
      get {
        return m_tableColumns;
      }

      set {
        m_tableColumns = value;
        if (value == null)
          return;

        // The grid's combo box is refilled before the positional index is rebuilt, so the grid
        // offers exactly the columns just set.
        dB2ColumnGridWidget3.PopulateTheComboBox(this.GridTableColumns);

        m_tblColumnsByIndex = new SortedList();
        for (int i = 0; i < value.Count; i++) {
          m_tblColumnsByIndex.Add(i, value.GetByIndex(i));
        }
      }
    }
    #endregion

    #region National Language Support function
    public override
    void NLSize() {

      // Visible text comes from CNLS resources. The accessible name and description are then
      // copied from the matching label so assistive tools read the same words.
      fkTableMappingDetailsGroupBox.Text = CNLS.loadString("TABLE_WIZ_FK_TABLE_MAPPING_DETAILS");
      foreignKeysSchemaNameLabel.Text = CNLS.loadString("INDX_WIZ_SCHEMA_NAME");

      // Schema name combo box
      foreignKeysSchemaNameComboBox. AccessibleName = foreignKeysSchemaNameLabel.Text;
      foreignKeysSchemaNameComboBox. AccessibleDescription = foreignKeysSchemaNameLabel.Text;
      foreignKeysSchemaNameComboBox. AccessibleRole = AccessibleRole.ComboBox;

      // The schema selector is a wrapper control, so the accessibility settings are applied both
      // to the wrapper and to its inner SchemaBoxComboBox.
      foreignKeysSchemaNameComboBox.SchemaBoxComboBox.AccessibleName = foreignKeysSchemaNameLabel.Text;
      foreignKeysSchemaNameComboBox.SchemaBoxComboBox.AccessibleDescription = foreignKeysSchemaNameLabel.Text;
      foreignKeysSchemaNameComboBox.SchemaBoxComboBox.AccessibleRole = AccessibleRole.ComboBox;
      
      foreignKeysTableNameLabel.Text     = CNLS.loadString("INDX_WIZ_TABLENAME");

      // Table name combo box
      foreignKeysTableNameComboBox.AccessibleName = foreignKeysTableNameLabel.Text;
      foreignKeysTableNameComboBox.AccessibleDescription = foreignKeysTableNameLabel.Text;
      foreignKeysTableNameComboBox.AccessibleRole = AccessibleRole.ComboBox;

      foreignKeysLabel.Text              = CNLS.loadString("TABLE_WIZ_FOREIGN_KEYS");

      // Foreign keys combo box
      foreignKeysComboBox.AccessibleName = CNLS.loadString("TABLE_WIZ_FOREIGN_KEYS");
      foreignKeysComboBox.AccessibleDescription = CNLS.loadString("TABLE_WIZ_FOREIGN_KEYS");
      foreignKeysComboBox.AccessibleRole = AccessibleRole.ComboBox;

      foreignKeysAddbutton.Text          = CNLS.loadString("FOREIGN_KEY_ADD_BTN_LBL_TEXT");
      foreignKeysRemoveButton.Text          = CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");
      advancedOptionsbutton.Text         = CNLS.loadString("INDX_WIZ_ADVANCED_OPTIONS");

      // New Add button
      foreignKeysAddbutton.AccessibleName = CNLS.loadString("FOREIGN_KEY_ADD_BTN_LBL_TEXT");
      foreignKeysAddbutton.AccessibleDescription = CNLS.loadString("FOREIGN_KEY_ADD_BTN_LBL_TEXT");

      // Remove button
      foreignKeysRemoveButton.AccessibleName = CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");
      foreignKeysRemoveButton.AccessibleDescription = CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");

      // advanced options button
      advancedOptionsbutton.AccessibleName = CNLS.loadString("INDX_WIZ_ADVANCED_OPTIONS");
      advancedOptionsbutton.AccessibleDescription = CNLS.loadString("INDX_WIZ_ADVANCED_OPTIONS");

    }
    #endregion

    #region InitializeTheChildren function
    protected override 
    void InitializeTheChildren(IBMVSWidgetManager manager, string xPath) {
      // Limit the identifier values to allowed length
      if (manager != null) {
        // Without a manager, the 128-character default stays in force.
        MaxCharsAllowed = GUtilities.GetTheDefaultSQLIdentifierLength(manager.DataConnectionXML);
      }

      foreignKeysComboBox.MaxLength = MaxCharsAllowed;

      // Reset again here so key numbering starts over each time the widget is initialised.
      ForeignKeyClass.m_id =0;

      this.m_fKeys                    = new SortedList();
      m_listOfTables                  = new SortedList();
      // m_tableColumns is replaced directly, bypassing the GridTableColumns setter, so the grid
      // below starts with an empty column list until GridTableColumns is assigned.
      m_tableColumns                  = new SortedList();

      // Each of the two grid columns gets half of the width left after 40 pixels are taken off.
      // For example, a width of 400 gives (400-40)/2 = 180.
      dB2ColumnGridWidget3.TextColumnWidth = ((dB2ColumnGridWidget3.Width - 40)/2);

      dB2ColumnGridWidget3.ComboBoxWidth = ((dB2ColumnGridWidget3.Width - 40)/2);

      dB2ColumnGridWidget3.Initialize(
                                          this.GridTableColumns,
                                          CNLS.loadString("FOREIGN_KEYS_PKEY_LABEL"),
                                          CNLS.loadString("FOREIGN_KEYS_MAPPED_COLUMNS"));

      // These LostFocus handlers are attached here rather than in InitializeComponent. They save
      // the grid and table into the current key, or rename it, when focus leaves a control.
      foreignKeysComboBox.LostFocus +=new EventHandler(this.foreignKeysComboBox_LostFocus);
      dB2ColumnGridWidget3.LostFocus+=new EventHandler(this.dB2ColumnGridWidget3_LostFocus);
      foreignKeysTableNameComboBox.LostFocus+=new EventHandler(this.foreignKeysTableNameComboBox_LostFocus);

      foreignKeysSchemaNameComboBox.PopulateTheSchemaComboBox(manager.DataConnectionXML, false, false, false);


      // Let the rows of the mapping details panel size to their content
      this.tableLayoutPanel4.RowStyles[0].SizeType = SizeType.AutoSize;
      this.tableLayoutPanel4.RowStyles[1].SizeType = SizeType.AutoSize;
      this.tableLayoutPanel4.RowStyles[2].SizeType = SizeType.AutoSize;
      this.tableLayoutPanel4.RowStyles[3].SizeType = SizeType.AutoSize;

    }
    #endregion

    #region InitializeTheMasterDomModel function
    protected override 
    void InitializeTheMasterDomModel(string widgetsXMLPath) {
      // Without a UI manager there is no XML model to attach to.
      if (UIManager == null)
        return;

      XmlNode rootNode = GetXMLNodeAbsolute();
      // This is a fail safe logic
      if (rootNode != null) {
        // Creates the empty LIST_OF_FOREIGN_KEYS child. ToXML and FromXML both find it by relative
        // path and return early if it is missing.
        this.CreateAndAppendNode("LIST_OF_FOREIGN_KEYS", rootNode);
      }      
      
      return;
    }
    #endregion

    #region WriteXML function
    /// <summary>
    /// Left empty: persistence goes through ToXML into the DOM model instead.
    /// </summary>
    public 
    override 
    void WriteXML(System.Xml.XmlTextWriter writer) {
    }
    #endregion

    #region ToXML function
    public 
    override 
    void ToXML() {
      if (UIManager == null)
        return;

      // Each FOREIGN_KEY node gets NAME, FOREIGN_KEY_SCHEMA_NAME and FOREIGN_KEY_TABLE_NAME
      // children, plus one FKEY_MAPPING per referenced primary key. Keys are written in m_fKeys
      // key order.
      XmlNode foreignKeyRootNode = this.GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS");
      
      if (foreignKeyRootNode == null)
        return;

      // Clearing first means repeated calls replace the list rather than append duplicates.
      // XmlNode.RemoveAll also drops the node's attributes.
      foreignKeyRootNode.RemoveAll();

      XmlNode nameNode;
      XmlNode externalTableTableName;      
      XmlNode foreignKeysRelationMappings;
      XmlNode fKeyChildNode;
      
      for (int outerLoopVar=0; outerLoopVar < this.m_fKeys.Count; outerLoopVar++) {
        ForeignKeyClass fKeyObj = (ForeignKeyClass)m_fKeys.GetByIndex(outerLoopVar);

        foreignKeysRelationMappings = this.CreateAndAppendNode("FOREIGN_KEY", foreignKeyRootNode);
        
        nameNode = this.CreateAndAppendNode("NAME", foreignKeysRelationMappings);
        nameNode.InnerText = Utilities.ParseUserIdentifier(fKeyObj.ForeignKeyName);

        nameNode = this.CreateAndAppendNode("FOREIGN_KEY_SCHEMA_NAME", foreignKeysRelationMappings);
        nameNode.InnerText = Utilities.ParseUserIdentifier(fKeyObj.SchemaName);

        nameNode = this.CreateAndAppendNode("FOREIGN_KEY_TABLE_NAME", foreignKeysRelationMappings);
        nameNode.InnerText = Utilities.ParseUserIdentifier(fKeyObj.TableName);

        // Pairs the lists by position. With primary keys {0:"ID",1:"REGION"} and mappings
        // {0:"CUST_ID",1:"CUST_REGION"}, two FKEY_MAPPING nodes result: ID to CUST_ID and REGION
        // to CUST_REGION. MappedTableColumns needs at least as many entries as
        // ExternalPrimaryKeys, or GetByIndex throws ArgumentOutOfRangeException.
        for (int innerLoopVar =0; innerLoopVar < fKeyObj.ExternalPrimaryKeys.Count; innerLoopVar++) {

          fKeyChildNode = this.CreateAndAppendNode("FKEY_MAPPING", foreignKeysRelationMappings);

          string parentTableColumnName = Utilities.ParseUserIdentifier((string)fKeyObj.ExternalPrimaryKeys.GetByIndex(innerLoopVar));
          string mappedColumnName = Utilities.ParseUserIdentifier((string)fKeyObj.MappedTableColumns.GetByIndex(innerLoopVar));

          externalTableTableName = this.CreateAndAppendNode("EXTERNAL_TABLE_PRIMARY_KEY", fKeyChildNode);
          externalTableTableName.InnerText = parentTableColumnName;

          nameNode = this.CreateAndAppendNode("COLUMN", fKeyChildNode);
          nameNode.InnerText = mappedColumnName;
        }
      }
    }
    #endregion

    #region Filling the Child widgets function
    /// <summary>
    /// Fills the mapping controls from one key, or resets them for null.
    /// </summary>
    protected void fillInTheChildWidgets(ForeignKeyClass fObject) {

      // The grid is cleared for both cases, so no rows from a previous key remain.
      this.dB2ColumnGridWidget3.Clear();

      // For null, the table list is emptied, the schema list is reloaded from ConnectionStringXML
      // and the schema text is blanked.
      if (fObject == null) {
        foreignKeysTableNameComboBox.Items.Clear();
        foreignKeysSchemaNameComboBox.PopulateTheSchemaComboBox(this.ConnectionStringXML);
        foreignKeysSchemaNameComboBox.SchemaBoxComboBox.Text = null;
        return;
      }

      this.dB2ColumnGridWidget3.SetTheGridColumnValues(fObject.ExternalPrimaryKeys, fObject.MappedTableColumns);

      foreignKeysSchemaNameComboBox.SchemaBoxComboBox.Text = fObject.SchemaName;
      foreignKeysTableNameComboBox.Text = fObject.TableName;

      // Setting the key name can select a matching item. The flag makes
      // foreignKeysComboBox_SelectedIndexChanged ignore that, so it does not re-enter
      // setUpTheFKWidgets.
      this.m_ignoreEvent = true;
      foreignKeysComboBox.Text = fObject.ForeignKeyName;
      this.m_ignoreEvent = false;
    }
    #endregion

    #region FromXML function
    public 
    override 
    void FromXML() {
      if (UIManager == null)
        return;
      
      // The list and combo box are cleared before the node lookup, so keys from an earlier load
      // are gone even if the XML has no foreign-key node.
      m_fKeys.Clear();     
      foreignKeysComboBox.Items.Clear();
      
      XmlNode foreignKeyRootNode = this.GetXmlNodeRelative("LIST_OF_FOREIGN_KEYS");
      if (foreignKeyRootNode == null)
        return;

      XmlNodeList foreignKeyNodeList = foreignKeyRootNode.SelectNodes("FOREIGN_KEY");
      if (foreignKeyNodeList == null||foreignKeyNodeList.Count == 0){
        fillInTheChildWidgets(null);
        return;
      }

      foreach (XmlNode foreignKeyMappingNode in foreignKeyNodeList) {

        // Get the information from the xml file
        ForeignKeyClass fkClass = new ForeignKeyClass(MaxCharsAllowed);

        // Set the current foreign key to point towards the current one which is being
        // loaded
        m_currentForeignKey = fkClass;

        // The setter quotes the name itself, so it takes the name as saved.
        fkClass.ForeignKeyName = Utilities.GetChildNodeToString(foreignKeyMappingNode, "NAME");

        // The schema and table names pass through FormatModelIdentifier; the key name is taken as
        // saved.
        fkClass.SchemaName     = Utilities.FormatModelIdentifier (
                                                                   Utilities.GetChildNodeToString(foreignKeyMappingNode, "FOREIGN_KEY_SCHEMA_NAME")
                                                                 );

        fkClass.TableName      = Utilities.FormatModelIdentifier (
                                                                   Utilities.GetChildNodeToString(foreignKeyMappingNode, "FOREIGN_KEY_TABLE_NAME")
                                                                 );

        // Mapping pairs are numbered from 0 in document order, and both lists get the same number.
        // This keeps the positional pairing in ToXML aligned on the next save.
        XmlNodeList foreignKeyColMappingNodeList = foreignKeyMappingNode.SelectNodes("FKEY_MAPPING");
        int counter = 0;

        foreach (XmlNode childNode in foreignKeyColMappingNodeList) {
          string primaryKey = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(childNode, "EXTERNAL_TABLE_PRIMARY_KEY"));
          string colname    = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(childNode, "COLUMN"));

          fkClass.MappedTableColumns.Add(counter, colname);
          fkClass.ExternalPrimaryKeys.Add(counter++, primaryKey);
        }

        // SortedList.Add throws ArgumentException if two FOREIGN_KEY nodes give the same name.
        // After the loop, m_currentForeignKey is the last key loaded.
        m_fKeys.Add(fkClass.ForeignKeyName, fkClass);
        foreignKeysComboBox.Items.Add(fkClass.ForeignKeyName);

        // This is to keep the pk's loaded up in the grid and to ensure that the
        // combo box is populated and ready to go
        fkClass.ExternalTable = this.foreignKeysSchemaNameComboBox.GetTheTable(fkClass.SchemaName,fkClass.TableName);
      }

      // Selecting the first item raises SelectedIndexChanged. Unless m_ignoreEvent is set, that
      // goes through setUpTheFKWidgets to show the key and make it current.
      if (this.foreignKeysComboBox.Items.Count != 0) {
        this.foreignKeysComboBox.SelectedIndex = 0;
      }
      else {
        this.fillInTheChildWidgets(null);
      }
    }
    #endregion

    #region Property for the Value wizard data...
    /// <summary>
    /// Exposes the current key object. Setting anything other than a ForeignKeyClass or null throws
    /// InvalidCastException.
    /// </summary>
    public override 
    object Value {
      get {
        return m_currentForeignKey;
      }
      set {
        m_currentForeignKey = (ForeignKeyClass)value;
      }
    }
    #endregion

    #region UpdateSummary function
    public override 
    void UpdateSummary(IBMVSWidgetCore summaryWidget) {

      // Starts as null, and C# concatenation treats null as empty, so the first name needs no
      // special case.
      string parentExp = null;

      for (int loopVar=0; loopVar<this.m_fKeys.Count; loopVar++) {
        string key = (string)m_fKeys.GetKey(loopVar);
        ForeignKeyClass newFkey = (ForeignKeyClass)m_fKeys[key];
        
        // Keys with no column mappings are left out of the summary. For example, FK_A with two
        // mappings and FK_B with none gives "FK_A".
        if (((newFkey.MappedTableColumns != null))
        &&  (newFkey.MappedTableColumns.Count != 0))

          parentExp = (parentExp + key + ", ");
      }
      
      // Removes the trailing ", ". If no key qualified, parentExp stays null and null is passed to
      // the summary page.
      if (parentExp != null)
        parentExp = parentExp.Substring(0, parentExp.Length -2); // cut off last comma ","
      
      // The cast requires the summary widget to be an IBMVSSummaryPageWidget.
      IBMVSSummaryPageWidget sumWidget = (IBMVSSummaryPageWidget)summaryWidget;
      sumWidget.PopulateTheListView(CNLS.loadString("FOREIGN_KEYS"), parentExp); 
    }
    #endregion

    #region Schema change event handler
    /// <summary>
    /// Refills the table list for the new schema. Unless a key is being loaded, it also selects the
    /// first table, rebuilds the grid and saves the result into the current key.
    /// </summary>
    private
    void foreignKeysSchemaNameComboBox_OnDB2SchemaChanged(object sender, string schemaName) {
      // With a live connection, tables come from GetVSSchemaTables and primary keys from the
      // database through setupGrid. Otherwise, tables come from the schema box's SchemaTables and
      // primary keys from each TableObject.
      if (this.vsConnInst != null) {
        if (this.m_currentForeignKey != null) {
          this.m_currentForeignKey.SchemaName = schemaName;
        }

        foreignKeysTableNameComboBox.Items.Clear();
        foreignKeysTableNameComboBox.Text = null;

        m_listOfTables.Clear();

        SortedList schemaTables = foreignKeysSchemaNameComboBox.GetVSSchemaTables(vsConnInst);

        for (int loopVar =0; loopVar < schemaTables.Count; loopVar++)
        {
          TableObject tblObj = (TableObject)schemaTables.GetByIndex(loopVar);
          foreignKeysTableNameComboBox.Items.Add(tblObj.Name);
          m_listOfTables.Add(tblObj.Name, tblObj);
        }

        // fillInTheFkWidgets sets this while it selects a saved key's schema. Returning here keeps
        // that key's table and grid from being overwritten with the first table's defaults.
        if (this.m_foreignKeyChangeInProgress == true)
          return;

        m_currentTableObject = null;

        if (m_listOfTables.Count != 0)
        {
          // Changing SelectedIndex raises the table combo's SelectedIndexChanged, which has its
          // own connection-dependent handling.
          foreignKeysTableNameComboBox.SelectedIndex=0;
          m_currentTableObject = (TableObject)m_listOfTables[foreignKeysTableNameComboBox.Text]; 
        }
        
        // Public flag that lets other code refresh the table list without reloading the grid or
        // overwriting the current key.
        if (this.m_ignoreSchemaChangeEvent == true)
          return;

        dB2ColumnGridWidget3.Clear();
        setupGrid(schemaName, foreignKeysTableNameComboBox.Text);

        // Copies the freshly built grid back into the current key, replacing its previous
        // mappings.
        _loadUpTheCurrentForeignKeyObject();
      }
      else {
        if (this.m_currentForeignKey != null) {
          this.m_currentForeignKey.SchemaName = schemaName;
        }

        foreignKeysTableNameComboBox.Items.Clear();
        foreignKeysTableNameComboBox.Text = null;
        this.dB2ColumnGridWidget3.Clear();
        m_listOfTables.Clear();
        
        SortedList schemaTables = foreignKeysSchemaNameComboBox.SchemaTables;

        for (int loopVar =0; loopVar < schemaTables.Count; loopVar++)
        {
          TableObject tblObj = (TableObject)schemaTables.GetByIndex(loopVar);
          foreignKeysTableNameComboBox.Items.Add(tblObj.Name);
          m_listOfTables.Add(tblObj.Name, tblObj);
        }
        
        if (this.m_foreignKeyChangeInProgress == true)
          return;

        m_currentTableObject = null;

        if (m_listOfTables.Count != 0)
        {
          foreignKeysTableNameComboBox.SelectedIndex=0;
          m_currentTableObject = (TableObject)m_listOfTables[foreignKeysTableNameComboBox.Text]; 
        }

        // Offline path: primary keys come from the selected TableObject, paired with the
        // positional column index.
        this.setUpTheGridControlBox(m_currentTableObject, m_tblColumnsByIndex);
        _loadUpTheCurrentForeignKeyObject();
      }
    }
    #endregion

    #region SetUpTheGrid Control Box
    private 
    void setupGrid(
                   string schemaName,
                   string tableName
                  ) {
      // Does nothing unless there is a connection and both names are non-empty. The names are
      // parsed and single-quoted before being passed to the primary-key provider.
      if ((this.vsConnInst != null) && (!String.IsNullOrEmpty(schemaName)) && (!String.IsNullOrEmpty(tableName))) {
        string schemaNameWithQuote = schemaName;
        string tableNameWithQuote = tableName;
        schemaNameWithQuote = SQLIdentifierFormatter.ParseUserIdentifier(schemaName);
        tableNameWithQuote  = SQLIdentifierFormatter.ParseUserIdentifier(tableName);
        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref schemaNameWithQuote);
        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref tableNameWithQuote);

        string primaryKeyXML = this.vsConnInst.PrimaryKeysObjectProvider.GetXmlDbObjectDetails(
                                                                          schemaNameWithQuote,
                                                                          tableNameWithQuote
                                                                        );

        XmlDocument doc = new XmlDocument();

        if (!String.IsNullOrEmpty(primaryKeyXML)) {
          doc.LoadXml(primaryKeyXML);
          // Each PRIMARYKEY element needs both a COLNAME and a COLSEQ child; elements missing
          // either are skipped.
          XmlNodeList primaryKeyList = doc.DocumentElement.SelectNodes("PRIMARYKEY");

          if (primaryKeyList != null) {
            SortedList orderedPrimaryKeys = new SortedList();

            foreach (XmlNode primaryKeyNode in primaryKeyList) {
              XmlNode colNameNode     = primaryKeyNode.SelectSingleNode("COLNAME");
              XmlNode colSeqenceNumNode = primaryKeyNode.SelectSingleNode("COLSEQ");

              if ((colNameNode != null) && (colSeqenceNumNode != null)) {
                // COLSEQ is 1-based and becomes a 0-based grid position, so COLSEQ 1 and 2 become
                // 0 and 1. A COLSEQ of 0 stays 0 and collides with COLSEQ 1. Non-numeric text
                // makes Convert.ToInt32 throw FormatException.
                int loopVariableInt = System.Convert.ToInt32(colSeqenceNumNode.InnerText);
                if (loopVariableInt > 0)
                  loopVariableInt--;

                // When two columns land on the same position, the first one read is kept.
                if (!orderedPrimaryKeys.ContainsKey(loopVariableInt))
                  orderedPrimaryKeys.Add(loopVariableInt,SQLIdentifierFormatter.FormatModelIdentifier(colNameNode.InnerText));
              }
            }

            this.dB2ColumnGridWidget3.Clear();            
            // The grid is filled only when primary keys were found and the table's columns are
            // known; otherwise it stays empty.
            if (orderedPrimaryKeys != null && orderedPrimaryKeys.Count > 0 && this.m_tblColumnsByIndex != null) {
              dB2ColumnGridWidget3.SetTheGridColumnValues(orderedPrimaryKeys, this.m_tblColumnsByIndex);
            }

            this.dB2ColumnGridWidget3.DB2GridControl.Focus();
          }
        }
      }
    }      
    #endregion

    #region setUpTheGridControlBox function
    /// <summary>
    /// For the Primary Key selection and column tooltip mapping grid
    /// </summary>
    private 
    void setUpTheGridControlBox(TableObject tObj, SortedList mappedCols) {

      // A null table or column list leaves the grid empty and disables Advanced Options.
      this.dB2ColumnGridWidget3.Clear();

      if ((tObj == null)||(mappedCols == null)) {
        this.advancedOptionsbutton.Enabled = false;
        return;
      }

      dB2ColumnGridWidget3.SetTheGridColumnValues(tObj.PrimaryKeys, mappedCols);
      // This Enabled change also raises advancedOptionsbutton_EnabledChanged, which finally sets
      // Enabled from whether the grid has rows.
      advancedOptionsbutton.Enabled = (tObj.PrimaryKeys.Count > 0);
    }
    #endregion

    #region Remove button event handler function
    private
    void foreignKeysComboBoxRemoveButton_Click(object sender, System.EventArgs e) 
    {
      // Blank text or an empty list means there is nothing to remove.
      if ((foreignKeysComboBox.Text == null) || (foreignKeysComboBox.Text.Trim().Length == 0))
        return;

      if (foreignKeysComboBox.Items.Count == 0)
        return;

      string formattedIndexName = Utilities.FormatUserIdentifier(foreignKeysComboBox.Text);

      // If the typed text is not a stored key, or no item is selected, only the text and current
      // key are cleared and the list is left as it was.
      if ((m_fKeys.Count == 0) || (!m_fKeys.Contains(formattedIndexName)) 
           || (foreignKeysComboBox.SelectedIndex == -1))
      {
        m_ignoreEvent = true;
        m_currentForeignKey = null;
        this.foreignKeysComboBox.Text = null;
        m_ignoreEvent = false;

        return;
      }

      this.m_fKeys.Remove(formattedIndexName);
      // The combo item is removed by the formatted name, so it goes only if the item text equals
      // that form.
      foreignKeysComboBox.Items.Remove(formattedIndexName);
      

      // Clean the slate
      if (m_fKeys.Count == 0) 
      {
        // When the last key is removed, numbering restarts and the mapping controls are disabled
        // and cleared.
        ForeignKeyClass.m_id = 0;                
        this.fillInTheFkWidgets(null);
        m_currentForeignKey = null;
        this.foreignKeysComboBox.Text = null;
      }
      else 
      {
        // Set one as the default one
        ForeignKeyClass defaultForeignKeyObj = (ForeignKeyClass)m_fKeys.GetByIndex(0);
        m_currentForeignKey = defaultForeignKeyObj;
        this.foreignKeysComboBox.Text = defaultForeignKeyObj.ForeignKeyName;
      }
    }
    #endregion

    #region Create FK add button event handler
    private
    void foreignKeysAddbutton_Click(object sender, System.EventArgs e) 
    {
      // Refuses to add while the grid is enabled but empty. When no key is selected the grid is
      // disabled, which still allows the first key to be added.
      if (this.dB2ColumnGridWidget3.Count == 0 && this.dB2ColumnGridWidget3.Enabled) {
        return;
      }

      makeAnEntryInTheComboBox();
    }

    /// <summary>
    /// Creates a key from the typed name, lists and selects it, and reads the grid into it before
    /// storing it as current.
    /// </summary>
    private 
    void makeAnEntryInTheComboBox() {
      // Enabling first ensures the grid is active when its values are read below.
      this.EnableFKWidgets(true);

      this.m_ignoreEvent = true;
      string formattedKeyName = foreignKeysComboBox.Text;

      // A blank or already-used name becomes null. CreateAFkeyClassObject then falls back to
      // ParentTableName, so a duplicate typed name never replaces an existing entry.
      if ((formattedKeyName == null) 
          || (formattedKeyName.Trim().Length == 0)
          || (m_fKeys.Contains(Utilities.FormatUserIdentifier(formattedKeyName))))
      {
        formattedKeyName = null;
      }
      else 
      {
        formattedKeyName = Utilities.FormatUserIdentifier(formattedKeyName);
      }

      ForeignKeyClass fKeyClassObj = this.CreateAFkeyClassObject(formattedKeyName);
      // Add the foreign key name to the dropdown list
      this.foreignKeysComboBox.Items.Add(fKeyClassObj.ForeignKeyName);

      // Set the new added item to be the one selected in the list
      this.foreignKeysComboBox.SelectedItem = fKeyClassObj.ForeignKeyName;

      // Read the grid values into the new key
      if (fKeyClassObj.ExternalTable != null) {
        // The key's ExternalTable.PrimaryKeys is the same SortedList object as the table object's
        // own list, not a copy.
        this.dB2ColumnGridWidget3.GetTheGridColumnValues(
                                                          fKeyClassObj.ExternalTable.PrimaryKeys,
                                                          fKeyClassObj.MappedTableColumns                                    
                                                        );
      }
      else {
        this.dB2ColumnGridWidget3.Clear();
      }

      // Add to the parent model
      m_fKeys.Add(fKeyClassObj.ForeignKeyName, fKeyClassObj);
      m_currentForeignKey = fKeyClassObj;

      // Runs while m_ignoreEvent is still true, after the key has been stored and made current.
      this.foreignKeysSchemaNameComboBox.DB2SchemaName = this.foreignKeysSchemaNameComboBox.DefaultSchemaName;
      this.m_ignoreEvent = false;
    }
    #endregion

    #region Enter event handler for the foreign keys combo box
    private 
    void foreignKeysComboBox_Enter(object sender, System.EventArgs e) {

      // Captures the name before any editing so the LostFocus handler can detect a rename.
      // m_currentForeignKey is set to the stored key, or null if the text matches none.
      m_currentForeignKeyName = foreignKeysComboBox.Text;

      if ((m_currentForeignKeyName == null) 
          || (m_currentForeignKeyName.Trim().Length == 0))
      {
        this.m_currentForeignKey = null;
        return;
      }

      m_currentForeignKeyName = Utilities.FormatUserIdentifier(m_currentForeignKeyName);

      if (m_fKeys.Contains(m_currentForeignKeyName))
      {
        m_currentForeignKey     = (ForeignKeyClass)m_fKeys[m_currentForeignKeyName];
      }
      else 
      {
        m_currentForeignKey = null;
      }
    }
    #endregion

    #region SelectedIndexChanged event handler for fkey combo box box
    private 
    void foreignKeysComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
      // Ignores selection changes made by the code itself.
      if (this.m_ignoreEvent == true)
        return;

      string fkName = Utilities.FormatUserIdentifier(foreignKeysComboBox.Text);
      setUpTheFKWidgets(fkName);
    }

    public
    void setUpTheFKWidgets(string fkName)
    {
      // Tries the formatted name first, then that name wrapped in double quotes. For example, if
      // "FK1" is not stored but "\"FK1\"" is, the quoted entry is shown; if neither exists, the
      // mapping controls are disabled.
      if ((fkName == null) || (fkName.Trim().Length == 0))
        return;

      fkName = Utilities.FormatUserIdentifier(fkName);

      if (this.m_fKeys.Contains(fkName))
      {
        ForeignKeyClass fk = (ForeignKeyClass)this.m_fKeys[fkName];
        this.m_currentForeignKey = fk;
        this.fillInTheFkWidgets(m_currentForeignKey);
      }
      else if (this.m_fKeys.Contains("\"" + fkName + "\""))
      {
        ForeignKeyClass fk = (ForeignKeyClass)this.m_fKeys["\"" + fkName + "\""];
        this.m_currentForeignKey = fk;
        this.fillInTheFkWidgets(m_currentForeignKey);
      }
      else
      {
        fillInTheFkWidgets(null);
      }
    }
    #endregion

    #region fill in the fk widgets
    private 
    void fillInTheFkWidgets(ForeignKeyClass fk) {
      if (fk != null) {
        // Enable the mapping widgets for the selected key
        this.EnableFKWidgets(true);

        // Both flags stay set until the schema, table and grid have all been applied, so handlers
        // triggered by these assignments do not overwrite the key.
        m_ignoreEvent = true;
        this.m_foreignKeyChangeInProgress = true;
        #region Schema Name
        // Adds the key's schema when the list is empty or lacks it, so the SelectedItem assignment
        // below finds it.
        if ((foreignKeysSchemaNameComboBox.SchemaBoxComboBox.Items.Count == 0)
            || ((fk.SchemaName != null) && (!foreignKeysSchemaNameComboBox.SchemaBoxComboBox.Items.Contains(fk.SchemaName))))
        {
          foreignKeysSchemaNameComboBox.AddSchema(fk.SchemaName);
        }

        // If this raises OnDB2SchemaChanged, the m_foreignKeyChangeInProgress check there keeps
        // this key's table and grid intact.
        foreignKeysSchemaNameComboBox.SchemaBoxComboBox.SelectedItem = fk.SchemaName;
        #endregion Schema Name

        #region Table Name
        if (fk.ExternalTable != null)
        {
          // The saved table is added to the list if absent, so a key loaded from XML can show its
          // table before the schema's tables are fetched.
          if ((foreignKeysTableNameComboBox.Items.Count == 0)
          || ((fk.ExternalTable.Name != null) && (!foreignKeysTableNameComboBox.Items.Contains(fk.ExternalTable.Name))))
          {
            foreignKeysTableNameComboBox.Items.Add(fk.ExternalTable.Name);
          }

          foreignKeysTableNameComboBox.Text = fk.ExternalTable.Name;
        }
        else
        {
          foreignKeysTableNameComboBox.Text = null;
        }
        #endregion Table Name

        //add columns to grid
        m_currentTableObject = fk.ExternalTable;

        this.dB2ColumnGridWidget3.SetTheGridColumnValues(
                                                          fk.ExternalPrimaryKeys,
                                                          fk.MappedTableColumns
                                                        );

        m_ignoreEvent = false;
        this.m_foreignKeyChangeInProgress = false;
      }

      // Disable the widgets if no foreign key is selected
      else {
        // With no key, the mapping controls are disabled and cleared.
        this.EnableFKWidgets(false);
      }
    }

    public
    void EnableFKWidgets(bool enable) {
      // Disabling also clears the schema name, the table list and the grid, so nothing from a
      // removed key stays visible. Enabling changes only the Enabled states.
      fkTableMappingDetailsGroupBox.Enabled = enable;
      dB2ColumnGridWidget3.Enabled = enable;
      // The EnabledChanged handler may immediately flip this again to match whether the grid has
      // rows.
      advancedOptionsbutton.Enabled = enable;

      if (enable == false) {
        this.foreignKeysSchemaNameComboBox.DB2SchemaName = null;
        this.foreignKeysTableNameComboBox.Items.Clear();
        this.dB2ColumnGridWidget3.Clear();
      }
    }
    #endregion

    #region replaceTheFKeyComboBoxEntry function
    private    
    void replaceTheFKeyComboBoxEntry() {
      string nextFormat = Utilities.FormatUserIdentifier(foreignKeysComboBox.Text);
      ForeignKeyClass fk;

      // Does the new entry exist as an existing object ?
      if (m_fKeys.Contains(nextFormat)) {
        fk = (ForeignKeyClass)m_fKeys[nextFormat];
        this.m_currentForeignKey = fk;
        this.fillInTheFkWidgets(fk);

        return;
      }
      
      m_ignoreEvent = true;

      // Use previous name to retrieve ForeignKeyClass object
      foreignKeysComboBox.Items.Remove(this.m_currentForeignKeyName);

      // Replace the list key as well as .ForeignKeyName and reset the reference
      fk = (ForeignKeyClass)m_fKeys[m_currentForeignKeyName];
      foreignKeysComboBox.Items.Add(nextFormat);
      // The old entry is removed before the new key is added, so the SortedList never holds the
      // object under two names.
      m_fKeys.Remove(fk.ForeignKeyName);
      fk.ForeignKeyName = nextFormat;
      m_fKeys.Add(nextFormat, fk);

      // Set the foreignKey objcet to point to the parent hashtable object
      this.m_currentForeignKey = fk;
      this.m_currentForeignKeyName = fk.ForeignKeyName;

      // Saves the grid and table into the renamed key while m_ignoreEvent is still set.
      _loadUpTheCurrentForeignKeyObject();
      m_ignoreEvent = false;
    }
    #endregion

    #region Lost focus event handlers
    private 
    void foreignKeysTableNameComboBox_LostFocus(object sender, System.EventArgs e) 
    {
      _loadUpTheCurrentForeignKeyObject();
    }

    private 
    void dB2ColumnGridWidget3_LostFocus(object sender, System.EventArgs e) 
    {
      _loadUpTheCurrentForeignKeyObject();
    }

    /// <summary>
    /// Builds fresh lists from the grid and replaces the key's lists with them rather than merging.
    /// It also records the current table object and schema name. With no current key, nothing
    /// happens.
    /// </summary>
    private 
    void _loadUpTheCurrentForeignKeyObject()
    {
      if (this.m_currentForeignKey == null)
        return;

      SortedList referencedPkeys = new SortedList();
      SortedList tableColumnMapping = new SortedList();
      this.dB2ColumnGridWidget3.GetTheGridColumnValues(referencedPkeys, tableColumnMapping);

      this.m_currentForeignKey.ExternalPrimaryKeys = referencedPkeys;
      this.m_currentForeignKey.ExternalTable       = this.m_currentTableObject;
      this.m_currentForeignKey.MappedTableColumns  = tableColumnMapping;
      this.m_currentForeignKey.SchemaName          = this.foreignKeysSchemaNameComboBox.DB2SchemaName;
    }

    private
    void foreignKeysComboBox_LostFocus(object sender, System.EventArgs e) {
      if (this.m_currentForeignKey == null)
        return;

      // A blank name is not accepted; the box reverts to the current key's name.
      if ((foreignKeysComboBox.Text == null) || (foreignKeysComboBox.Text.Trim().Length == 0))
      {
        foreignKeysComboBox.Text = this.m_currentForeignKey.ForeignKeyName;
        return;
      }

      foreignKeysComboBox.Text = Utilities.FormatUserIdentifier(foreignKeysComboBox.Text);
      // Only an actual change of name leads to a rename. For example, if the current key is FK1
      // and the user types FK2, replaceTheFKeyComboBoxEntry re-keys it.
      if (this.m_currentForeignKey.ForeignKeyName.Equals(foreignKeysComboBox.Text))
      {
        return;
      }

      replaceTheFKeyComboBoxEntry();
    }
    #endregion

    #region Selected index changed event handler for the table name combo box
    private 
    void foreignKeysTableNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
      if (this.vsConnInst != null) {
        if (this.m_ignoreTableNameChangeEvent == true)
          return;

        this.populateFKColumnsCombo_flag = true;
        // Connection path: primary keys are reloaded from the database for the schema box's
        // CurrentValue and the chosen table.
        setupGrid(this.foreignKeysSchemaNameComboBox.CurrentValue, this.foreignKeysTableNameComboBox.Text);
      }

      else {
        if (this.m_ignoreEvent == true)
          return;
        if ((foreignKeysTableNameComboBox.Text == null)
             || (foreignKeysTableNameComboBox.Text.Trim().Length == 0))
        {
          m_currentTableObject = null;
          setUpTheGridControlBox(null, null);
          return;
        }

        // SortedList returns null for a missing name, and setUpTheGridControlBox then clears the
        // grid and disables Advanced Options.
        m_currentTableObject = (TableObject)m_listOfTables[foreignKeysTableNameComboBox.Text.Trim()];

        setUpTheGridControlBox(m_currentTableObject, m_tblColumnsByIndex);
      }
    }
    #endregion
    
    #region Create a table class object
    private 
    ForeignKeyClass CreateAFkeyClassObject(string name) {
      // With no usable name, the key is named from ParentTableName together with the "_FK"
      // argument passed to the constructor.
      if ((name == null) || (name.Trim().Length == 0))
        name = this.ParentTableName;

      ForeignKeyClass fKeyClassObj = new ForeignKeyClass(name, "_FK", MaxCharsAllowed);

      if (m_currentTableObject != null) {
        fKeyClassObj.ExternalTable        = m_currentTableObject;
        fKeyClassObj.ExternalPrimaryKeys  = m_currentTableObject.PrimaryKeys;
        fKeyClassObj.TableName            = m_currentTableObject.Name;
      }
      // SortedList.Clone is shallow: the key gets its own list, but the values are the same
      // strings. GridTableColumns must not be null here.
      fKeyClassObj.MappedTableColumns     = (SortedList)GridTableColumns.Clone();
      fKeyClassObj.SchemaName             = this.foreignKeysSchemaNameComboBox.DB2SchemaName;

      return fKeyClassObj;
    }
    #endregion

    #region Advanced Options Button
    private 
    void advancedOptionsbutton_Click(object sender, System.EventArgs e) {
      // Forwards the click to OnAdvancedOptionBtnClick subscribers, if there are any.
      if (this.de != null)
        this.de(this, e);
    }
    #endregion

    #region DB2ColumnGridWidget3 CellChange handler
    private 
    void dB2ColumnGridWidget3_OnComboBoxValueChanged(object sender, int rowNum, string textColValue, string comboBoxColValue) {
      if (this.m_currentForeignKey == null)
        return;

      // A key with mappings accepts changes only for rows it already has, so its map never grows
      // here; an empty map takes the first entry. For example, with {0:"A",1:"B"}, row 2 is
      // ignored and row 1 set to "C" gives {0:"A",1:"C"}.
      if ((m_currentForeignKey.MappedTableColumns.Count != 0)
          && (!m_currentForeignKey.MappedTableColumns.Contains(rowNum)))
      {
        return;
      }

      this.m_currentForeignKey.MappedTableColumns[rowNum] = comboBoxColValue;
    }
    #endregion

    #region Advanced Options button property handlers
    /// <summary>
    /// Re-entry guard: the handler below changes Enabled itself, which raises EnabledChanged again.
    /// </summary>
    protected bool m_enableChangeInProgress = false;

    /// <summary>
    /// Whoever sets Enabled, it ends up true exactly when the grid has rows. For example, if
    /// setUpTheGridControlBox enables the button for a table with primary keys but the grid has no
    /// rows, it is set back to false.
    /// </summary>
    private void advancedOptionsbutton_EnabledChanged(object sender, EventArgs e)
    {
      if (this.m_enableChangeInProgress == true)
        return;

      this.m_enableChangeInProgress = true;

      if (this.dB2ColumnGridWidget3.Count == 0)
      {
        if (this.advancedOptionsbutton.Enabled == true)
        {
          this.advancedOptionsbutton.Enabled = false;
        }
      }
      else 
      {
        if (this.advancedOptionsbutton.Enabled == false)
        {
          this.advancedOptionsbutton.Enabled = true;
        }
      }

      this.m_enableChangeInProgress = false;
    }

    /// <summary>
    /// Applies the same rule when focus enters the mapping group box.
    /// </summary>
    private void fkTableMappingDetailsGroupBox_Enter(object sender, EventArgs e)
    {
      if (this.dB2ColumnGridWidget3.Count == 0)
      {
        this.advancedOptionsbutton.Enabled = false;
      }
      else
      {
        this.advancedOptionsbutton.Enabled = true;

      }
    }
    #endregion

    #region Property for the ForeignKey Collection Class
    /// <summary>
    /// Returns the live list, not a copy, so changes made by callers show up in ToXML and
    /// UpdateSummary.
    /// </summary>
    public SortedList ListOfForeignKeys {
      get { return m_fKeys; }
    }
    #endregion

    #region Data Fields and Objects
    private ArrayList listOfTables  = new ArrayList();
    private ArrayList listOfColumns = new ArrayList();

    #endregion

    /// <summary>
    /// True only while fillInTheFkWidgets applies a key. The schema-change handler reads it to skip
    /// resetting the table and grid.
    /// </summary>
    public bool m_foreignKeyChangeInProgress = false;

    /// <summary>
    /// Chooses between the database path and the offline path in the schema and table handlers.
    /// </summary>
    private Provider.Common.VSConnection vsConnInst;

    public Provider.Common.VSConnection VsConnInst 
    {
      get
      {
        return vsConnInst;
      }
      set
      {
        vsConnInst = value;
      }
    }
   
    private void IBMVSDb2ForeignKeyWidget_Load(object sender, EventArgs e)
    {

    }

    private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
    {

    }

    private void tableLayoutPanel3_Paint(object sender, PaintEventArgs e)
    {

    }

    private void tableLayoutPanel2_Paint(object sender, PaintEventArgs e)
    {

    }

    private void tableLayoutPanel4_Paint(object sender, PaintEventArgs e)
    {

    }

    /// <summary>
    /// Checked only in the connection path of the schema handler, after the table list is rebuilt
    /// and its first table selected.
    /// </summary>
    public bool m_ignoreSchemaChangeEvent = false;

    /// <summary>
    /// Checked only in the connection path of the table SelectedIndexChanged handler, where it
    /// skips the primary-key reload.
    /// </summary>
    public bool m_ignoreTableNameChangeEvent = false;

    public bool populateFKColumnsCombo_flag = false;
  }
}
