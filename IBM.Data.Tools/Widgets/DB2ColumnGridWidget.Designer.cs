using System.Collections;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Widgets
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Data;
  using System.Resources;
  using System.Data.OleDb;

  /// <summary>
  /// A DB2 Data Grid with ComboBox Widget.
  /// </summary>
  public class DB2ColumnGridWidget : System.Windows.Forms.UserControl
  {
    public const int DEFAULT_TEXT_COLUMN_WIDTH = 180;
    public const int NULL_WIDTH = -1;

/**
 * String constant.
 */
    private const string DB2_GRID_DATASET_NAME  = "_DB2_Grid_dataSet_";

/**
 * String constant.
 */
    private const string DB2_GRID_TABLE_NAME = "_DB2_Grid_Table_";

    public System.Windows.Forms.DataGrid DB2GridControl;

    public int TextColumnWidth = DEFAULT_TEXT_COLUMN_WIDTH;

    public int ComboBoxWidth = DB2ColumnGridWidget.NULL_WIDTH;

/**
 * This event signifies that the combo box is about to be displayed.
 */
    public event IBMDB2DisplayEventHandler BeforeComboIsDisplayed;

/**
 * This event signifies that the combo box has been displayed.
 */
    public event IBMDB2AfterDisplayEventHandler AfterComboIsDisplayed;

/**
 * This event signifies that something new has been selected within the combo box.
 */
    public event IBMDB2ComboValChangedEventHandler OnComboBoxValueChanged;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

/**
 * The entries offered in the combo box; their values are shown in the drop down list.
 */
    private System.Collections.SortedList m_comboBoxEntries = null;

/**
 * The entries of the text column, keyed by the text shown in the grid.
 */
    private System.Collections.SortedList m_textColEntries = null;

/**
 * This is used mostly for "look and feel" to build the grid.
 */
    private System.Data.DataSet m_DataSet = null;

/**
 * This is the data table whose cols will be: ComboBoxColumnHeaderLabel, and TextFieldColumnHeaderLabel
 */
    private System.Data.DataTable m_dataTable = null;

/**
 * This is final set of values available to select in the DB2DataGridComboBox
 */
    private System.Data.DataTable m_comboBoxValues = null;

/**
 * This is the column header label for the Text field - which will be in a DataGridTextBoxColumn.
 */
    private string m_textFieldColumnHeaderLabel;

/**
 * This is the column header label for the ComboBox (which will be in a DataGridComboBox widget).
 */
    private string m_comboBoxColumnHeaderLabel;

/**
 * The Instance of the DB2DataGridComboBox
 */
    public IBM.Data.Tools.db2vcmui.gui.DB2DataGridComboBox m_db2DataGricComboBoxInstance = null;

    /// <summary>
    /// Constructor for DB2ColumnGridWidget.
    /// </summary>
    public DB2ColumnGridWidget()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Constructor for DB2ColumnGridWidget.
    /// </summary>
    public DB2ColumnGridWidget(System.Collections.SortedList comboBoxEntries,
                               string textColumnHeaderLabel,
                               string comboBoxColHeaderLabel)
    {
      InitializeComponent();
      this.Initialize(comboBoxEntries, textColumnHeaderLabel, comboBoxColHeaderLabel);
    }

/**
 * Initialize the Widget once all corresponding properties have been established.
 */
    public void Initialize(System.Collections.SortedList comboBoxEntries,
                           string textColumnHeaderLabel,
                           string comboBoxColHeaderLabel)
    {
      m_textColEntries               = new System.Collections.SortedList();
      this.TextFieldColumnHeaderLabel = textColumnHeaderLabel;
      this.ComboBoxColumnHeaderLabel  = comboBoxColHeaderLabel;
      this.ComboBoxEntries = comboBoxEntries; // the if must come BEFORE init!!!.
      _initialize();
    }

    public System.Collections.SortedList ComboBoxEntries
    {
      get
      {
        return m_comboBoxEntries;
      }
      set
      {
        if (value == null)
        {
          value = new System.Collections.SortedList();
        }
        m_comboBoxEntries = value;
      }
    }

    public string ComboBoxColumnHeaderLabel
    {
      get
      {
        return m_comboBoxColumnHeaderLabel;
      }
      set
      {
        m_comboBoxColumnHeaderLabel = value;
      }
    }

    public string TextFieldColumnHeaderLabel
    {
      get
      {
        return m_textFieldColumnHeaderLabel;
      }
      set
      {
        m_textFieldColumnHeaderLabel = value;
      }
    }

    public void Clear()
    {
      if (m_dataTable == null || m_textColEntries == null)
      {
        return;
      }
      m_dataTable.Rows.Clear();
      m_textColEntries.Clear();
      this.DB2GridControl.Refresh();
    }

    public int Count
    {
      get
      {
        return (m_dataTable.Rows.Count);
      }
    }

/**
 * Copies the values of the rows the end-user has selected into the given lists, both keyed
 * by the text column value of each selected row.
 *
 * @param textColValues receives the text column entries of the selected rows.
 * @param comboColValues receives the combo box values of the selected rows.
 *
 * @return the # of rows that were selected.
 */
    public int GetTheSelectedDataGridItems (System.Collections.SortedList textColValues,
                                            System.Collections.SortedList comboColValues)
    {
      textColValues.Clear();
      comboColValues.Clear();
      int numSelectedRows = 0;
      CurrencyManager cm = (CurrencyManager)this.BindingContext[this.DB2GridControl.DataSource];
      for (int rowNum = 0; rowNum < cm.Count; ++rowNum)
      {
        if (this.DB2GridControl.IsSelected(rowNum))
        {
          string textVal = this.DB2GridControl[rowNum, 0].ToString();
          string comboValue = this.DB2GridControl[rowNum, 1].ToString();
          textColValues.Add (textVal, m_textColEntries[textVal]);
          comboColValues.Add (textVal, comboValue);
          ++numSelectedRows;
        }
      }
      return (numSelectedRows);
    }

/**
 * Uses each key of the given list to search the grid's text column and remove the entire row.
 *
 * @param textColItems all of the keys of this list will be used independently to search the grid and
 * remove the entire row.
 */
    public void RemoveFromTheDataGrid (System.Collections.SortedList textColItems)
    {
      if (textColItems.Count == 0 || this.ComboBoxEntries.Count == 0)
      {
        return;
      }
      for (int i = 0; i < textColItems.Count; ++i)
      {
        string textVal = (string)textColItems.GetKey(i);
        string srcStringToDelete = "[" + this.TextFieldColumnHeaderLabel.Replace("\\", "\\\\").Replace("]", "\\]") + "]='" + textVal.Replace("'", "''") + "'";
        System.Data.DataRow[] foundRows = m_dataTable.Select(srcStringToDelete);
        foreach (System.Data.DataRow row in foundRows)
        {
          m_dataTable.Rows.Remove(row);
        }
        if (m_textColEntries.ContainsKey(textVal))
        {
           m_textColEntries.Remove(textVal);
        }
      }
      this.DB2GridControl.Refresh();
    } 

/**
 * Clears the DataGrid and populates it with the entries in the SortedLists.<p>
 *
 * The keys of the text field entries fill the text column, the keys of the combo box
 * choices at the same position fill the combo box column.<p>
 *
 * If you want to empty the grid - just make these entries null.
 *
 * @param textFieldEntries this is the list of text field entries
 * @param comboBoxChoice this is the list of combo box choices.
 */
    public void PopulateTheDataGrid (System.Collections.SortedList textFieldEntries,
                                    System.Collections.SortedList comboBoxChoice)
    {
      m_dataTable.Rows.Clear();
      m_textColEntries.Clear();
      if (textFieldEntries == null || textFieldEntries.Count == 0 || this.ComboBoxEntries.Count == 0)
      {
        return;
      }
      string comboValue;
      for (int i = 0; i < textFieldEntries.Count; ++i)
      {
        string textValue = (string)textFieldEntries.GetKey(i);
        comboValue = (string)comboBoxChoice.GetKey(i);
        if (!m_textColEntries.ContainsKey(textValue))
        {
          System.Data.DataRow row = m_dataTable.NewRow();
          m_dataTable.Rows.Add (row);
          row.BeginEdit();
          row[this.TextFieldColumnHeaderLabel] = textValue;
          row[this.ComboBoxColumnHeaderLabel]  = comboValue;
          m_textColEntries.Add (textValue, textFieldEntries.GetByIndex(i));
          row.EndEdit();
        }
        else
        {
          m_textColEntries.Remove (textValue);
          m_textColEntries.Add (textValue, m_textColEntries[textValue]);
        }
      }
      this.DB2GridControl.Refresh();
    }

    /// <summary>
    /// Adds the entries in the SortedList to the DataGrid, each with the first combo box entry selected.
    ///
    /// Entries already in the grid are not added again. The grid is cleared first if we pass in a true.
    ///
    /// If you want to empty the grid - just make these entries null.
    ///
    /// @param textFieldEntries this is the list of text field entries.
    /// @param clearAndThenPopulate whether to clear the grid first.
    /// </summary>
    public void AddToTheDataGrid (System.Collections.SortedList textFieldEntries, bool clearAndThenPopulate)
    {
      if (clearAndThenPopulate)
      {
        m_dataTable.Rows.Clear();
        m_textColEntries.Clear();
      }

      if (textFieldEntries == null || textFieldEntries.Count == 0 || this.ComboBoxEntries.Count == 0)
      {
        return;
      }
      string firstComboVal = (string)this.ComboBoxEntries.GetByIndex(0);
      for (int i = 0; i < textFieldEntries.Count; ++i)
      {
        string textValue = (string)textFieldEntries.GetKey(i);
        if (!m_textColEntries.ContainsKey(textValue))
        {
          System.Data.DataRow row = m_dataTable.NewRow();
          m_dataTable.Rows.Add (row);
          row.BeginEdit();
          row[this.TextFieldColumnHeaderLabel] = textValue;
          row[this.ComboBoxColumnHeaderLabel]  = firstComboVal;
          m_textColEntries.Add (textValue, textFieldEntries.GetByIndex(i));
          row.EndEdit();
        }
        else
        {
          object existingEntry = m_textColEntries[textValue];
          m_textColEntries.Remove (textValue);
          m_textColEntries.Add (textValue, existingEntry);
        }
      }
      this.DB2GridControl.Refresh();
    }

    /// <summary>
    ///  Prepare to build the data sets, etc.
    /// </summary>
    private void MakeDataSet()
    {
      m_DataSet = new System.Data.DataSet (DB2_GRID_DATASET_NAME);
      m_dataTable = new System.Data.DataTable (DB2_GRID_TABLE_NAME);

      System.Data.DataColumn comboBoxColumn = new System.Data.DataColumn(this.ComboBoxColumnHeaderLabel);
      System.Data.DataColumn textCol        = new System.Data.DataColumn(this.TextFieldColumnHeaderLabel);
      m_dataTable.Columns.Add (comboBoxColumn);
      m_dataTable.Columns.Add (textCol);
      m_DataSet.Tables.Add (m_dataTable);
      // To keep this simple, we will do out custom add to grid.
      AddToTheDataGrid(null, true);
      this.DB2GridControl.SetDataBinding (m_DataSet, DB2_GRID_TABLE_NAME);
      this.DB2GridControl.DataSource = m_DataSet.Tables [DB2_GRID_TABLE_NAME];

      // Disable Ability of DataGrid to add a row.
      CurrencyManager cm = (CurrencyManager)this.BindingContext[this.DB2GridControl.DataSource];
      ((System.Data.DataView)cm.List).AllowNew = false;
    }

/**
 * Sets up the DataGrid with its table style, a read-only text column and a combo box column.
 */
    private void _initialize()
    {
      MakeDataSet();

      DataGridTableStyle tableStyle1 = new DataGridTableStyle();
      tableStyle1.GridLineColor = System.Drawing.Color.DarkGray;
      tableStyle1.MappingName = DB2_GRID_TABLE_NAME;

      DataGridColumnStyle textCol;
      textCol = new DataGridTextBoxColumn();
      textCol.ReadOnly = true;
      textCol.MappingName = this.TextFieldColumnHeaderLabel;
      textCol.HeaderText  = this.TextFieldColumnHeaderLabel;
      textCol.Width = TextColumnWidth;
      tableStyle1.GridColumnStyles.Add (textCol);

      m_comboBoxValues = new System.Data.DataTable();
      System.Data.DataColumn col1 = new System.Data.DataColumn("Value", typeof(String));
      m_comboBoxValues.Columns.Add (col1);
      fillInTheComboBoxEntries();
      IBM.Data.Tools.db2vcmui.gui.DB2DataGridComboBox comboBoxCol = new IBM.Data.Tools.db2vcmui.gui.DB2DataGridComboBox (this.ComboBoxColumnHeaderLabel,
                                                                                                                          m_comboBoxValues,
                                                                                                                          "Value",
                                                                                                                          this.DB2GridControl);
      comboBoxCol.NullText = "";
      if (ComboBoxWidth != DB2ColumnGridWidget.NULL_WIDTH)
      {
        comboBoxCol.Width = ComboBoxWidth;
        comboBoxCol.RecalcWidth();
      }
      tableStyle1.GridColumnStyles.Add (comboBoxCol);

      this.DB2GridControl.TableStyles.Add (tableStyle1);

      DB2WidgetDataGridComboBoxListener comboBoxListener = new DB2WidgetDataGridComboBoxListener();
      comboBoxListener.SetDGWidget(this);
      comboBoxCol.SetComboBoxListener (comboBoxListener);
      this.m_db2DataGricComboBoxInstance = comboBoxCol;
    }

/**
 * A single ComboBox is shared for each row in the grid - so we must repopulate its selection each time, whenever
 * the end-user selects to view the drop down list.
 */
    public void fillInTheComboBoxEntries()
    {
      m_comboBoxValues.Rows.Clear();
      for (int i = 0; i < this.ComboBoxEntries.Count; ++i)
      {
        System.Data.DataRow row = m_comboBoxValues.NewRow();
        m_comboBoxValues.Rows.Add (row);
        row.BeginEdit();

        if (m_db2DataGricComboBoxInstance != null)
        {
          m_db2DataGricComboBoxInstance.skip_SelectedIndexChangedEvent = true;
        }
        row["Value"]  = (string)this.ComboBoxEntries.GetByIndex(i);
        row.EndEdit();
        if (m_db2DataGricComboBoxInstance != null)
        {
          m_db2DataGricComboBoxInstance.skip_SelectedIndexChangedEvent = false;
        }
      }
    }

    public void PopulateTheComboBox (System.Collections.SortedList cboxEntries)
    {
      this.ComboBoxEntries = cboxEntries;
      this.fillInTheComboBoxEntries();
    }

    public bool BeforeComboBoxIsDisplayed(int rowNum)
    {
      if (this.BeforeComboIsDisplayed != null)
      {
        string textVal = this.DB2GridControl[rowNum, 0].ToString();
        string comboValue = this.DB2GridControl[rowNum, 1].ToString();
        SortedList newComboBoxEntries = this.BeforeComboIsDisplayed(this, rowNum, textVal, comboValue);
        this.ComboBoxEntries = newComboBoxEntries;
        this.fillInTheComboBoxEntries();
      }
      return (true);
    }

    public void AfterComboBoxIsDisplayed(object selectedValue, int rowNum)
    {
      if (this.AfterComboIsDisplayed != null)
      {
        string textVal = this.DB2GridControl[rowNum, 0].ToString();
        string comboValue = this.DB2GridControl[rowNum, 1].ToString();
        this.AfterComboIsDisplayed(this, rowNum, textVal, comboValue);
      }
    }

    public void OnComboBoxValueHasChanged (object selectedValue, int rowNum)
    {
      if (this.OnComboBoxValueChanged != null)
      {
        string textVal = this.DB2GridControl[rowNum, 0].ToString();
        this.OnComboBoxValueChanged(this, rowNum, textVal, selectedValue.ToString());
      }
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
      ResourceManager resources = new ResourceManager(typeof(DB2ColumnGridWidget));
      this.DB2GridControl = new System.Windows.Forms.DataGrid();
      ((System.ComponentModel.ISupportInitialize)(this.DB2GridControl)).BeginInit();
      this.SuspendLayout();
      // 
      // DB2GridControl
      // 
      this.DB2GridControl.AccessibleDescription = resources.GetString("DB2GridControl.AccessibleDescription");
      this.DB2GridControl.AccessibleName = resources.GetString("DB2GridControl.AccessibleName");
      this.DB2GridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DB2GridControl.Anchor")));
      this.DB2GridControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DB2GridControl.BackgroundImage")));
      this.DB2GridControl.CaptionFont = ((System.Drawing.Font)(resources.GetObject("DB2GridControl.CaptionFont")));
      this.DB2GridControl.CaptionText = resources.GetString("DB2GridControl.CaptionText");
      this.DB2GridControl.CaptionVisible = false;
      this.DB2GridControl.DataMember = "";
      this.DB2GridControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DB2GridControl.Dock")));
      this.DB2GridControl.Enabled = ((bool)(resources.GetObject("DB2GridControl.Enabled")));
      this.DB2GridControl.Font = ((System.Drawing.Font)(resources.GetObject("DB2GridControl.Font")));
      this.DB2GridControl.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.DB2GridControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DB2GridControl.ImeMode")));
      this.DB2GridControl.Location = ((System.Drawing.Point)(resources.GetObject("DB2GridControl.Location")));
      this.DB2GridControl.Name = "DB2GridControl";
      this.DB2GridControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DB2GridControl.RightToLeft")));
      this.DB2GridControl.Size = ((System.Drawing.Size)(resources.GetObject("DB2GridControl.Size")));
      this.DB2GridControl.TabIndex = ((int)(resources.GetObject("DB2GridControl.TabIndex")));
      this.DB2GridControl.Visible = ((bool)(resources.GetObject("DB2GridControl.Visible")));
      // 
      // DB2ColumnGridWidget
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.DB2GridControl);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "DB2ColumnGridWidget";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      ((System.ComponentModel.ISupportInitialize)(this.DB2GridControl)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    public void GetTheGridColumnValues(System.Collections.SortedList textFieldColValues,
                                       System.Collections.SortedList comboBoxColValues)
    {
      textFieldColValues.Clear();
      comboBoxColValues.Clear();
      CurrencyManager cm = (CurrencyManager)this.BindingContext[this.DB2GridControl.DataSource];
      int ct = cm.Count;
      for (int i = 0; i < ct; ++i)
      {
        string textFieldValue = this.DB2GridControl[i, 0].ToString();
        string comboBoxValue  = this.DB2GridControl[i, 1].ToString();
        textFieldColValues.Add(i, m_textColEntries[textFieldValue]);
        comboBoxColValues.Add(i, comboBoxValue);
      }
    }

/**
 * This is the inverse of GetTheGridColumnValues
 */
    public void SetTheGridColumnValues(System.Collections.SortedList textFieldColValues,
                                       System.Collections.SortedList comboBoxColValues)
    {
      m_dataTable.Rows.Clear();
      m_textColEntries.Clear();
      if (textFieldColValues == null || textFieldColValues.Count == 0 || comboBoxColValues.Count == 0)
      {
        return;
      }
      for (int i = 0; i < textFieldColValues.Count; ++i)
      {
        object textKeyObj = textFieldColValues.GetKey(i);
        string textFieldValue = textFieldColValues[textKeyObj] as string;
        if (!m_textColEntries.ContainsKey(textFieldValue))
        {
          System.Data.DataRow row = m_dataTable.NewRow();
          m_dataTable.Rows.Add (row);
          row.BeginEdit();
          row[this.TextFieldColumnHeaderLabel] = textFieldValue;
          int rowNum = System.Convert.ToInt32(textKeyObj);
          if (comboBoxColValues.Count > rowNum)
          {
            row[this.ComboBoxColumnHeaderLabel]  = comboBoxColValues[rowNum];
          }
          else
          {
            row[this.ComboBoxColumnHeaderLabel]  = string.Empty;
          }
          
          m_textColEntries.Add (textFieldValue, textFieldColValues.GetByIndex(i));
          row.EndEdit();
        }
      }
    }

    public void SetTheValueForAGridCell(int rowIndex, int columnIndex, string value)
    {
      System.Data.DataTable gridInfo = (System.Data.DataTable)this.DB2GridControl.DataSource;
      if (gridInfo != null && rowIndex < gridInfo.Rows.Count && columnIndex < gridInfo.Columns.Count)
      {
        this.DB2GridControl[rowIndex, columnIndex] = value;
      }
    }

/**
 * This method just transfers the row data of the 2 rows, then shows the grid .....
 *
 * @param srcRow say 1
 * @param targetRow say 2
 */
    private void swapThe2Rows (int srcRow, int targetRow)
    {
      // Prevent an array out of bounds exception
      if (targetRow < 0 || targetRow >= m_dataTable.Rows.Count)
      {
        return;
      }

      this.DB2GridControl.Select(targetRow);
      System.Data.DataRow srcRow2 = m_dataTable.Rows[srcRow];
      System.Data.DataRow tgtRow2 = m_dataTable.Rows[targetRow];

      string swapTextVal = (string)srcRow2[this.TextFieldColumnHeaderLabel];
      string swapCmbVal  = (string)srcRow2[this.ComboBoxColumnHeaderLabel];

      srcRow2[this.TextFieldColumnHeaderLabel] = tgtRow2[this.TextFieldColumnHeaderLabel];
      srcRow2[this.ComboBoxColumnHeaderLabel]  = tgtRow2[this.ComboBoxColumnHeaderLabel];

      this.DB2GridControl.UnSelect(srcRow);
      this.DB2GridControl.CurrentRowIndex = targetRow;
      this.DB2GridControl.Select(targetRow);

      tgtRow2[this.TextFieldColumnHeaderLabel] = swapTextVal;
      tgtRow2[this.ComboBoxColumnHeaderLabel]  = swapCmbVal;

      this.DB2GridControl.Refresh();
    }

    public void MoveUpTheCurrentRow(int numRowsToMoveUp)
    {
      int currRow = this.DB2GridControl.CurrentRowIndex;
      int tgtMoveRow = currRow - numRowsToMoveUp;
      swapThe2Rows(currRow, tgtMoveRow);
    }

    public void MoveDownTheCurrentRow(int numRowsToMoveUp)
    {
      int currRow = this.DB2GridControl.CurrentRowIndex;
      int tgtMoveRow = currRow + numRowsToMoveUp;
      swapThe2Rows(currRow, tgtMoveRow);
    }

    public delegate SortedList IBMDB2DisplayEventHandler (object sender, int rowNum, string textColValue, string comboBoxColValue);

    public delegate void IBMDB2AfterDisplayEventHandler (object sender, int rowNum, string textColValue, string comboBoxColValue);

    public delegate void IBMDB2ComboValChangedEventHandler (object sender, int rowNum, string textColValue, string comboBoxColValue);
  }
}
