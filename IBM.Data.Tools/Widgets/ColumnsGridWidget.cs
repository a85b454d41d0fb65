using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// A grid of columns (of a table; the widgets derived from it hold the parameters of a routine,
    /// the return columns of a function, the columns of an OLE DB function or the operations of a
    /// web service) beside buttons that add, remove, move and import rows. Each row's property
    /// object (a IBM.Data.Tools.Property class) is the row's user data and is shown in the
    /// registered ColumnPropertiesWidget while the row is selected: when the selection moves,
    /// UpdatePropertyMethod writes the row left (gridPrevIndex) back into its object and shows the
    /// new one (gridCurIndex), and after a cell edit it writes the selected row back; when a
    /// property is edited, UpdateGridMethod rewrites the row. The
    /// size attributes of a data type (length, precision, scale, units) are kept by
    /// ProperlySetDtypeAttributes. Grid rows and columns count the header row and column, so data
    /// row i is grid row i + 1 and the DataTable column of grid column c is c - 1.
    /// </summary>
    public class ColumnsGridWidget : IBMVSWidgetManager
    {
        public delegate void ImportEventHandler(object sender, EventArgs e);
        public delegate void DiscoverReturnedTypesHandler(object sender, EventArgs e);
        public delegate void AfterRemoveGridRowEventHandler(object sender, EventArgs e);
        public delegate void AfterMoveUpEventHandler(object sender, EventArgs e);
        public delegate void AfterMoveDownEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The Import button was clicked: the owner asks for the columns and adds them.
        /// </summary>
        public event ImportEventHandler OnImportHandler;
        public event DiscoverReturnedTypesHandler OnDiscoverRtnTypesHandler;
        public event AfterRemoveGridRowEventHandler OnAfterRemoveGridRowHandler;
        public event AfterMoveUpEventHandler OnAfterMoveUpButtonClicked;
        public event AfterMoveDownEventHandler OnAfterMoveDownButtonClicked;

        /// <summary>
        /// The grid columns of the name, data type and size; derived widgets set their own.
        /// </summary>
        public int NAME_COLNUM = 1;
        public int DATATYPE_COLNUM = 2;
        public int SIZE_COLNUM = 3;
        public int NULLS_COLNUM = 4;
        public int COMMENT_COLNUM = 5;

        /// <summary>
        /// The rows of the grid when it holds no column: the header row.
        /// </summary>
        public int DEFAULT_NUM_ROWS = 1;

        public int gridCurIndex = 1;
        public int gridPrevIndex = 1;

        /// <summary>
        /// Set to skip the next UpdatePropertyMethod (after a combo edit wrote the grid); it clears
        /// itself.
        /// </summary>
        public bool skipUpdateProp;

        /// <summary>
        /// Set while rows are filled by the program, so the row selection changes they make are
        /// not taken as the user's.
        /// </summary>
        public bool skipEnterCell_And_AfterRowColChange;

        /// <summary>
        /// Set while rows are added in a batch; the owner applies the data type rules once after.
        /// </summary>
        public bool skipEnableDisableCall;

        public GridControlWidget gridColumns;
        public ColumnPropertiesWidget ColProperties;
        public Button btnAdd;
        public Button btnRemove;
        public Button btnUp;
        public Button btnDown;
        public Button btnImport;
        public Button btnDiscoverReturnedTypes;

        /// <summary>
        /// The data types the data type column offers (name to name).
        /// </summary>
        public SortedList m_dataTypeList = new SortedList();

        /// <summary>
        /// The data types a primary or unique key column cannot have (large objects, long strings
        /// and XML).
        /// </summary>
        public static ArrayList m_pKeyNotApplicable = new ArrayList(new string[] {
            VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_DBCLOB,
            VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_XML });

        /// <summary>
        /// The connection of the object designed, once SetUpForDtypes found it.
        /// </summary>
        public DataConn dc;

        /// <summary>
        /// The analyzer the column import reads the server's tables with.
        /// </summary>
        public DB2SQLParserAnalyzer m_db2ParserAnalyzer;

        protected CellStyle m_StyleFrozen;
        protected CellStyle m_StyleWhite;

        private TableLayoutPanel m_layout;
        private FlowLayoutPanel m_buttonsPanel;
        private static Image s_primaryKeyImage;

        public ColumnsGridWidget()
        {
            InitializeComponent();
            m_StyleFrozen = gridColumns.Grid.Styles.Add("Frozen");
            m_StyleFrozen.BackColor = SystemColors.Control;
            m_StyleWhite = gridColumns.Grid.Styles.Add("Editable");
            m_StyleWhite.BackColor = SystemColors.Window;
            foreach (string type in VSDataType.DBTYPE_LIST)
                if (!m_dataTypeList.Contains(type))
                    m_dataTypeList.Add(type, type);
        }

        private void InitializeComponent()
        {
            m_layout = new TableLayoutPanel();
            m_buttonsPanel = new FlowLayoutPanel();
            gridColumns = new GridControlWidget();
            btnAdd = new Button();
            btnRemove = new Button();
            btnUp = new Button();
            btnDown = new Button();
            btnImport = new Button();
            btnDiscoverReturnedTypes = new Button();
            m_layout.SuspendLayout();
            SuspendLayout();

            m_layout.ColumnCount = 2;
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
            m_layout.RowCount = 1;
            m_layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_layout.Dock = DockStyle.Fill;
            m_layout.Controls.Add(gridColumns, 0, 0);
            m_layout.Controls.Add(m_buttonsPanel, 1, 0);

            gridColumns.Dock = DockStyle.Fill;
            gridColumns.Name = "gridColumns";
            m_buttonsPanel.FlowDirection = FlowDirection.TopDown;
            m_buttonsPanel.Dock = DockStyle.Fill;
            m_buttonsPanel.Controls.AddRange(new Control[] { btnAdd, btnRemove, btnUp, btnDown, btnImport, btnDiscoverReturnedTypes });
            SetUpTheButton(btnAdd, "btnAdd", OLEDBColumnMappingWidget.Plus, "Add");
            SetUpTheButton(btnRemove, "btnRemove", OLEDBColumnMappingWidget.Minus, "Remove");
            SetUpTheButton(btnUp, "btnUp", OLEDBColumnMappingWidget.UpArrow, "Move up");
            SetUpTheButton(btnDown, "btnDown", OLEDBColumnMappingWidget.DownArrow, "Move down");
            SetUpTheButton(btnImport, "btnImport", OLEDBColumnMappingWidget.ImportData, "Import");
            SetUpTheButton(btnDiscoverReturnedTypes, "btnDiscoverReturnedTypes", OLEDBColumnMappingWidget.ExportData, "Discover");
            btnDiscoverReturnedTypes.Visible = false;
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnRemove.Click += new EventHandler(btnRemove_Click);
            btnUp.Click += new EventHandler(btnUp_Click);
            btnDown.Click += new EventHandler(btnDown_Click);
            btnImport.Click += new EventHandler(btnImport_Click);
            btnDiscoverReturnedTypes.Click += new EventHandler(btnDiscoverReturnedTypes_Click);

            gridColumns.GridAfterRowColChange += new GridControlWidget.AFterRowColChangeEventHandler(gridColumns_AfterRowColChange);
            gridColumns.GridBeforeEdit += new GridControlWidget.BeforeEditEventHandler(gridColumns_BeforeEdit);
            gridColumns.GridComboClose += new GridControlWidget.ComboCloseEventHandler(gridColumns_ComboClose);
            gridColumns.GridAfterEdit += new GridControlWidget.GridAfterEditEventHandler(gridColumns_AfterEdit);

            Controls.Add(m_layout);
            Name = "ColumnsGridWidget";
            Size = new Size(407, 200);
            m_layout.ResumeLayout(false);
            ResumeLayout(false);
        }

        private static void SetUpTheButton(Button button, string name, Image image, string text)
        {
            button.Name = name;
            button.Size = new Size(28, 28);
            button.Image = image;
            button.AccessibleName = text;
            button.AccessibleDescription = text;
        }

        #region Set up

        public bool SkipEnterCell_And_AfterRowColChange
        {
            get { return skipEnterCell_And_AfterRowColChange; }
            set { skipEnterCell_And_AfterRowColChange = value; }
        }

        public void SetTitleCaption(string caption)
        {
            TitleCaption = caption;
        }

        /// <summary>
        /// Shows the properties of the selected row in the widget given, and rewrites the row when
        /// one of them is edited there.
        /// </summary>
        public void RegisterPropertyControl(ColumnPropertiesWidget propertyControl)
        {
            ColProperties = propertyControl;
            ColProperties.OnRefreshGridHandler += new ColumnPropertiesWidget.RefreshGridEventHandler(UpdateGridMethod);
        }

        /// <summary>
        /// Shows the columns of the table given.
        /// </summary>
        public void SetGridColumnsDefinition(DataTable columns)
        {
            gridColumns.DataSource = columns;
            gridCurIndex = gridPrevIndex = Math.Max(gridColumns.Row, DEFAULT_NUM_ROWS);
        }

        /// <summary>
        /// Takes the connection of the object the designer view edits and the data types it
        /// offers, and an analyzer for importing columns from its tables.
        /// </summary>
        public void SetUpForDtypes(IBMVSDesignerView view)
        {
            if (view != null && view.ParentDesigner != null && view.ParentDesigner.InputObject != null)
                dc = view.ParentDesigner.InputObject.Parent as DataConn;
            if (dc != null && dc.VsConnInst != null)
            {
                System.Collections.Generic.List<string> types = dc.VsConnInst.GetSupportedDataTypes();
                if (types != null && types.Count != 0)
                {
                    m_dataTypeList.Clear();
                    foreach (string type in types)
                        if (!m_dataTypeList.Contains(type))
                            m_dataTypeList.Add(type, type);
                }
            }
            if (m_db2ParserAnalyzer == null && DataConnectionXML != null)
                m_db2ParserAnalyzer = new DB2SQLParserAnalyzer(DataConnectionXML);
        }

        protected override void PostInitialize()
        {
            if (UIManager != null)
                SetUpForDtypes(UIManager.UIManager as IBMVSDesignerView);
        }

        /// <summary>
        /// The columns of a table: name, data type, size, nulls allowed and comment.
        /// </summary>
        public virtual DataTable DefineGridColumns()
        {
            string name = CNLS.loadString("TABCOLS_WGT_COLUMN_NAME");
            string dtype = CNLS.loadString("TABCOLS_WGT_DATA_TYPE");
            string size = CNLS.loadString("TABCOLS_WGT_LENGTH");
            string nulls = CNLS.loadString("TABCOLS_WGT_ALLOW_NULLS");
            string comment = CNLS.loadString("TABCOLS_WGT_COMMENT");
            SetTitleCaption(CNLS.loadString("TABLE_COLUMNS_VIEW_TITLE"));
            DataTable dt = new DataTable("TableColumns");
            dt.Columns.Add(name, typeof(string));
            dt.Columns.Add(dtype, typeof(string));
            dt.Columns.Add(size, typeof(int));
            dt.Columns.Add(nulls, typeof(bool));
            dt.Columns.Add(comment, typeof(string));
            dt.Columns[dtype].ExtendedProperties.Add("ComboEdit", m_dataTypeList);
            return dt;
        }

        #endregion

        #region Rows

        /// <summary>
        /// The names in the name column.
        /// </summary>
        public ArrayList getListOfColumnNamesFromTheGrid()
        {
            ArrayList names = new ArrayList();
            DataTable dt = gridColumns.DataSource;
            foreach (DataRow row in dt.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                object name = row[NAME_COLNUM - 1];
                if (name != null && name != DBNull.Value)
                    names.Add(name.ToString());
            }
            return names;
        }

        /// <summary>
        /// The name, or the name followed by the first number that makes it differ from every
        /// name in the grid.
        /// </summary>
        public string checkForDuplicateAndGetColumnName(string name)
        {
            ArrayList names = getListOfColumnNamesFromTheGrid();
            if (!names.Contains(name))
                return name;
            int n = 1;
            while (names.Contains(name + n))
                n++;
            return name + n;
        }

        private object[] GetDataForTableRow(TableColumnProperties prop)
        {
            object[] row = new object[gridColumns.DataSource.Columns.Count];
            row[NAME_COLNUM - 1] = prop.Name;
            row[DATATYPE_COLNUM - 1] = prop.DataType;
            row[SIZE_COLNUM - 1] = prop.Length;
            if (row.Length >= NULLS_COLNUM)
                row[NULLS_COLNUM - 1] = prop.AllowNulls;
            if (row.Length >= COMMENT_COLNUM)
                row[COMMENT_COLNUM - 1] = prop.Comment;
            return row;
        }

        /// <summary>
        /// Adds a row for the column given (a new column of the table designed when null) and
        /// selects it.
        /// </summary>
        public virtual void AddGridRow(UIPropertyClass propObject)
        {
            TableColumnProperties prop = propObject as TableColumnProperties;
            if (prop == null)
            {
                Table table = DesignedObject as Table;
                if (table == null)
                    return;
                prop = table.CreateUIParamPropertyInst() as TableColumnProperties;
                if (prop == null)
                    return;
                prop.Name = checkForDuplicateAndGetColumnName("COLUMN");
                prop.DataType = VSDataType.SQL_DEFAULT_TYPE;
                prop.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            }
            skipEnterCell_And_AfterRowColChange = true;
            gridColumns.AddRow(GetDataForTableRow(prop));
            int row = gridColumns.Rows - 1;
            gridColumns.Row = row;
            gridColumns.UserData(row, prop);
            skipEnterCell_And_AfterRowColChange = false;
            gridPrevIndex = gridCurIndex = row;
            if (ColProperties != null)
            {
                ColProperties.ColumnProperty.PropertyClass = prop;
                prop.AddPropertyCommands();
            }
            if (!skipEnableDisableCall)
                EnableDisableFields(prop.DataType);
        }

        /// <summary>
        /// Removes the grid row index and shows the row selected in its place.
        /// </summary>
        public virtual void RemoveGridRow(int index, object sender, EventArgs e)
        {
            if (index < DEFAULT_NUM_ROWS || gridColumns.Rows <= DEFAULT_NUM_ROWS)
                return;
            gridColumns.RemoveRow(index);
            gridCurIndex = gridPrevIndex = (gridColumns.Row > 0) ? gridColumns.Row : 1;
            if (ColProperties != null)
            {
                ColProperties.ColumnProperty.PropertyClass = (gridColumns.Rows <= DEFAULT_NUM_ROWS) ? null : gridColumns.UserData(gridCurIndex);
                ColProperties.ColumnProperty.RefreshProperty();
            }
        }

        /// <summary>
        /// Adds a row for each imported column (DataMapColumnObject), named after its source column
        /// and typed as it is.
        /// </summary>
        public void PopulateTheTableColumnListWithImportedCols(ArrayList list)
        {
            Table table = DesignedObject as Table;
            if (table == null || list == null)
                return;
            TableColumnProperties prop = null;
            foreach (DataMapColumnObject col in list)
            {
                prop = table.CreateUIParamPropertyInst() as TableColumnProperties;
                if (prop == null)
                    continue;
                prop.Name = checkForDuplicateAndGetColumnName(col.SourceName);
                IBM.Data.Tools.BravoZa.Column column = prop.ContainedObject as IBM.Data.Tools.BravoZa.Column;
                if (column != null && col.DType != null)
                    CopyOldDataTypeAttributesToVSDataType(col.DType.Clone(), column.Dtype);
                else if (col.DType != null)
                    prop.DataType = col.DType.Type;
                prop.AllowNulls = col.Nullable;
                skipEnableDisableCall = true;
                AddGridRow(prop);
                skipEnableDisableCall = false;
            }
            if (prop != null)
                EnableDisableFields(prop.DataType);
        }

        /// <summary>
        /// The object the designer of this widget's view edits.
        /// </summary>
        protected object DesignedObject
        {
            get
            {
                IBMVSDesignerView view = (UIManager == null) ? null : UIManager.UIManager as IBMVSDesignerView;
                if (view == null)
                    view = UIManager as IBMVSDesignerView;
                if (view == null || view.ParentDesigner == null)
                    return null;
                return view.ParentDesigner.InputObject;
            }
        }

        /// <summary>
        /// Marks the row of a primary key column with the key image.
        /// </summary>
        public void setPKIcon(int row)
        {
            if (row < DEFAULT_NUM_ROWS || row >= gridColumns.Rows)
                return;
            TableColumnProperties prop = gridColumns.UserData(row) as TableColumnProperties;
            if (s_primaryKeyImage == null)
                s_primaryKeyImage = new Bitmap(16, 16);
            gridColumns.AddRowHeaderImage(row, (prop != null && prop.IsPrimaryKey) ? s_primaryKeyImage : null);
        }

        /// <summary>
        /// After the table was altered, the data type and size of its existing columns are no
        /// longer edited in the grid.
        /// </summary>
        public void disableGridCellsForAlter()
        {
            for (int row = DEFAULT_NUM_ROWS; row < gridColumns.Rows; row++)
            {
                TableColumnProperties prop = gridColumns.UserData(row) as TableColumnProperties;
                if (prop == null || prop.ContainedObject == null)
                    continue;
                if (prop.ContainedObject.ActionFlag == ServerCore.ACTION_FLAG.NONE.ToString())
                {
                    gridColumns.Grid.SetCellStyle(row, DATATYPE_COLNUM, m_StyleFrozen);
                    gridColumns.Grid.SetCellStyle(row, SIZE_COLNUM, m_StyleFrozen);
                }
            }
        }

        /// <summary>
        /// Keeps the grid the active control after rows were changed by the program.
        /// </summary>
        protected void PreserveActiveFlex()
        {
            if (gridColumns.Rows > DEFAULT_NUM_ROWS)
                gridColumns.Grid.Focus();
        }

        #endregion

        #region Keeping rows and properties in step

        /// <summary>
        /// A property of the selected row's column was edited: the row is written again from it.
        /// </summary>
        public virtual void UpdateGridMethod(object sender, EventArgs e)
        {
            if (gridColumns.Rows <= DEFAULT_NUM_ROWS || ColProperties == null)
                return;
            TableColumnProperties prop = ColProperties.ColumnProperty.PropertyClass as TableColumnProperties;
            if (prop == null)
                return;
            PropertyValueChangedEventArgs args = e as PropertyValueChangedEventArgs;
            if (args != null && args.ChangedItem != null && string.Compare(args.ChangedItem.Label, CNLS.loadString("TABCOLS_WGT_DATA_TYPE"), true) == 0)
                EnableDisableFields(prop.DataType);
            object[] values = GetDataForTableRow(prop);
            FlagAltered(prop, gridColumns.DataSource.Rows[gridCurIndex - 1].ItemArray, values);
            gridColumns.SetItemArray(gridCurIndex - 1, values);
            setPKIcon(gridCurIndex);
        }

        /// <summary>
        /// A column read from the server whose row values changed is altered: the script compares
        /// it with the column as read.
        /// </summary>
        private static void FlagAltered(TableColumnProperties prop, object[] before, object[] after)
        {
            if (prop.ContainedObject != null && prop.ContainedObject.ActionFlag == ServerCore.ACTION_FLAG.NONE.ToString()
                && string.Join("\n", before) != string.Join("\n", after))
                prop.ContainedObject.ActionFlag = ServerCore.ACTION_FLAG.ALTER.ToString();
        }

        /// <summary>
        /// The selection moved: the row left is written back into its column, and the column of
        /// the row selected is shown.
        /// </summary>
        public virtual void UpdatePropertyMethod(object sender, EventArgs e)
        {
            if (gridColumns.Rows <= DEFAULT_NUM_ROWS || skipUpdateProp)
            {
                skipUpdateProp = false;
                return;
            }
            if (skipEnterCell_And_AfterRowColChange || ColProperties == null)
                return;
            DataTable dt = gridColumns.DataSource;
            TableColumnProperties prev = gridColumns.UserData(gridPrevIndex) as TableColumnProperties;
            if (prev != null && gridPrevIndex - 1 < dt.Rows.Count && dt.Rows[gridPrevIndex - 1].RowState != DataRowState.Deleted)
            {
                DataRow row = dt.Rows[gridPrevIndex - 1];
                object[] before = GetDataForTableRow(prev);
                prev.Name = row[NAME_COLNUM - 1].ToString();
                string dtype = row[DATATYPE_COLNUM - 1].ToString();
                if (!AreDataTypesEqual(prev.DataType, dtype))
                {
                    prev.DataType = dtype;
                    bool cancelEdit;
                    int len = prev.Length, prec = 0, scale = 0;
                    string units = prev.Units;
                    ProperlySetDtypeAttributes(prev, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, (prev.ContainedObject == null) ? null : prev.ContainedObject.ActionFlag);
                    prev.Length = len;
                    prev.Units = units;
                    row[SIZE_COLNUM - 1] = len;
                }
                else if (row[SIZE_COLNUM - 1] != DBNull.Value)
                {
                    prev.Length = Convert.ToInt32(row[SIZE_COLNUM - 1]);
                }
                if (dt.Columns.Count >= NULLS_COLNUM && row[NULLS_COLNUM - 1] != DBNull.Value)
                    prev.AllowNulls = Convert.ToBoolean(row[NULLS_COLNUM - 1]);
                if (dt.Columns.Count >= COMMENT_COLNUM && row[COMMENT_COLNUM - 1] != DBNull.Value)
                    prev.Comment = row[COMMENT_COLNUM - 1].ToString();
                FlagAltered(prev, before, GetDataForTableRow(prev));
            }
            TableColumnProperties cur = gridColumns.UserData(gridCurIndex) as TableColumnProperties;
            if (cur != null)
            {
                ColProperties.ColumnProperty.PropertyClass = cur;
                EnableDisableFields(cur.DataType);
            }
        }

        /// <summary>
        /// Applies the rules of the data type to the selected row's column; false when there is
        /// none. cancelEdit tells whether the size of this type is not edited.
        /// </summary>
        public virtual bool EnableDisableFields(string dtype, out bool cancelEdit)
        {
            cancelEdit = false;
            TableColumnProperties prop = (ColProperties == null) ? null : ColProperties.ColumnProperty.PropertyClass as TableColumnProperties;
            if (prop == null || dtype == null)
                return false;
            int len = prop.Length, prec = 0, scale = 0;
            string units = prop.Units;
            string actionFlag = (prop.ContainedObject == null) ? null : prop.ContainedObject.ActionFlag;
            if (!AreDataTypesEqual(prop.DataType, dtype))
            {
                prop.DataType = dtype;
                ProperlySetDtypeAttributes(prop, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, actionFlag);
                prop.Length = len;
                prop.Units = units;
            }
            else
            {
                ProperlySetDtypeAttributes_DoNotSetDefaults(prop, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, actionFlag);
            }
            ColProperties.ColumnProperty.RefreshProperty();
            return true;
        }

        public bool EnableDisableFields(string dtype)
        {
            bool cancelEdit;
            return EnableDisableFields(dtype, out cancelEdit);
        }

        /// <summary>
        /// The size of a type that has none is not edited.
        /// </summary>
        public virtual void OnGridBeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col != SIZE_COLNUM)
                return;
            bool cancelEdit;
            if (EnableDisableFields(gridColumns.GetValue(DATATYPE_COLNUM, gridColumns.Row), out cancelEdit) && cancelEdit)
                e.Cancel = true;
        }

        /// <summary>
        /// A combo closed on a new value the grid already holds: the next property update is
        /// skipped so it does not write the old value back.
        /// </summary>
        public virtual void OnGridComboClose(object sender, RowColEventArgs e)
        {
            skipUpdateProp = true;
        }

        #endregion

        #region Data types

        /// <summary>
        /// Two type names name the same type when they are equal but for case and blanks, or are
        /// spellings of one type (INT and INTEGER, CHAR and CHARACTER, DEC and DECIMAL, ...).
        /// </summary>
        public bool AreDataTypesEqual(string type1, string type2)
        {
            if (type1 == null || type2 == null)
                return type1 == type2;
            return string.Compare(CanonicalType(type1), CanonicalType(type2), true) == 0;
        }

        private static string CanonicalType(string type)
        {
            string t = type.Trim().ToUpperInvariant();
            if (t == VSDataType.SQL_TYPE_INT)
                return VSDataType.SQL_TYPE_INTEGER;
            if (t == VSDataType.SQL_TYPE_CHAR)
                return VSDataType.SQL_TYPE_CHARACTER;
            if (t == VSDataType.SQL_TYPE_DEC)
                return VSDataType.SQL_TYPE_DECIMAL;
            if (t == VSDataType.SQL_TYPE_CHAR_VARYING || t == VSDataType.SQL_TYPE_CHAR2_VARYING)
                return VSDataType.SQL_TYPE_VARCHAR;
            if (t == VSDataType.SQL_TYPE_DOUBLE_PRECISION)
                return VSDataType.SQL_TYPE_DOUBLE;
            if (t == VSDataType.SQL_TYPE_TIMESTMP)
                return VSDataType.SQL_TYPE_TIMESTAMP;
            if (t == VSDataType.SQL_TYPE_LONGVARCHAR_NOSPACE)
                return VSDataType.SQL_TYPE_LONGVARCHAR;
            return t;
        }

        /// <summary>
        /// What the size of a type is: its length (character, graphic, binary and large object
        /// types, with units for large objects), its precision and scale (decimal, numeric, float,
        /// decfloat: the size shows the precision), the fractional seconds of a timestamp, or
        /// nothing (the size is then not edited).
        /// </summary>
        private enum SizeKind { None, Length, LobLength, Precision, PrecisionAndScale, Fraction }

        private static SizeKind SizeKindOf(string type, out int defaultSize, out int defaultScale)
        {
            string t = CanonicalType(type);
            defaultScale = 0;
            if (t == VSDataType.SQL_TYPE_CHARACTER || t == VSDataType.SQL_TYPE_NCHAR)
            {
                defaultSize = VSDataType.SQL_DEFAULT_CHARACTER_LENGTH;
                return SizeKind.Length;
            }
            if (t == VSDataType.SQL_TYPE_VARCHAR || t == VSDataType.SQL_TYPE_NVARCHAR || t == VSDataType.SQL_TYPE_LVARCHAR)
            {
                defaultSize = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
                return SizeKind.Length;
            }
            if (t == VSDataType.SQL_TYPE_GRAPHIC)
            {
                defaultSize = VSDataType.SQL_DEFAULT_GRAPHIC_LENGTH;
                return SizeKind.Length;
            }
            if (t == VSDataType.SQL_TYPE_VARGRAPHIC)
            {
                defaultSize = VSDataType.SQL_DEFAULT_VARGRAPHIC_LENGTH;
                return SizeKind.Length;
            }
            if (t == VSDataType.SQL_TYPE_BINARY || t == VSDataType.SQL_TYPE_VARBINARY)
            {
                defaultSize = VSDataType.SQL_DEFAULT_VARBINARY_LENGTH;
                return SizeKind.Length;
            }
            if (t == VSDataType.SQL_TYPE_DATALINK)
            {
                defaultSize = VSDataType.SQL_DEFAULT_DATALINK_LENGTH;
                return SizeKind.Length;
            }
            if (t == VSDataType.SQL_TYPE_BLOB || t == VSDataType.SQL_TYPE_CLOB || t == VSDataType.SQL_TYPE_DBCLOB)
            {
                defaultSize = VSDataType.SQL_DEFAULT_BLOB_LENGTH;
                return SizeKind.LobLength;
            }
            if (t == VSDataType.SQL_TYPE_DECIMAL || t == VSDataType.SQL_TYPE_NUMERIC)
            {
                defaultSize = VSDataType.SQL_DEFAULT_DECIMAL_PRECISION;
                defaultScale = VSDataType.SQL_DEFAULT_DECIMAL_SCALE;
                return SizeKind.PrecisionAndScale;
            }
            if (t == VSDataType.SQL_TYPE_FLOAT)
            {
                defaultSize = VSDataType.SQL_DEFAULT_FLOAT_PRECISION;
                return SizeKind.Precision;
            }
            if (t == VSDataType.SQL_TYPE_DECFLOAT)
            {
                defaultSize = VSDataType.SQL_DEFAULT_DECFLOAT_PRECISION;
                return SizeKind.Precision;
            }
            if (t == VSDataType.SQL_TYPE_TIMESTAMP || t == VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE)
            {
                defaultSize = 6;
                return SizeKind.Fraction;
            }
            defaultSize = 0;
            return SizeKind.None;
        }

        /// <summary>
        /// Gives the size attributes of dtype their defaults (len, prec, scale, units) and applies
        /// its rules: which of Length, Precision, Scale and Units the property shows editable, and
        /// whether the grid's size cell (sizeColNum of the selected row) is edited; cancelEdit is
        /// true when it is not. An existing column or parameter (actionFlag NONE) keeps its size
        /// in the grid.
        /// </summary>
        public void ProperlySetDtypeAttributes(UIPropertyClass prop, out bool cancelEdit, string dtype, ref int len, ref int prec, ref int scale, ref string units, int sizeColNum, string actionFlag)
        {
            ApplyTheDtypeRules(prop, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, sizeColNum, actionFlag, true);
        }

        /// <summary>
        /// As ProperlySetDtypeAttributes, but the attributes keep their values.
        /// </summary>
        public void ProperlySetDtypeAttributes_DoNotSetDefaults(UIPropertyClass prop, out bool cancelEdit, string dtype, ref int len, ref int prec, ref int scale, ref string units, int sizeColNum, string actionFlag)
        {
            ApplyTheDtypeRules(prop, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, sizeColNum, actionFlag, false);
        }

        private void ApplyTheDtypeRules(UIPropertyClass prop, out bool cancelEdit, string dtype, ref int len, ref int prec, ref int scale, ref string units, int sizeColNum, string actionFlag, bool setDefaults)
        {
            int defaultSize, defaultScale;
            SizeKind kind = SizeKindOf((dtype == null) ? "" : dtype, out defaultSize, out defaultScale);
            if (setDefaults)
            {
                switch (kind)
                {
                    case SizeKind.Length:
                    case SizeKind.Fraction:
                        len = defaultSize;
                        prec = 0;
                        scale = 0;
                        units = null;
                        break;
                    case SizeKind.LobLength:
                        len = defaultSize;
                        prec = 0;
                        scale = 0;
                        units = VSDataType.SQL_DEFAULT_BLOB_UNIT;
                        break;
                    case SizeKind.Precision:
                    case SizeKind.PrecisionAndScale:
                        prec = defaultSize;
                        scale = defaultScale;
                        len = prec;
                        units = null;
                        break;
                    default:
                        len = 0;
                        prec = 0;
                        scale = 0;
                        units = null;
                        break;
                }
            }
            bool existing = actionFlag != null && actionFlag == ServerCore.ACTION_FLAG.NONE.ToString();
            cancelEdit = kind == SizeKind.None || existing;

            if (prop != null)
            {
                SetPropertyCommand(prop, "Length", kind == SizeKind.Length || kind == SizeKind.LobLength || kind == SizeKind.Fraction);
                SetPropertyCommand(prop, "Precision", kind == SizeKind.Precision || kind == SizeKind.PrecisionAndScale);
                SetPropertyCommand(prop, "Scale", kind == SizeKind.PrecisionAndScale);
                SetPropertyCommand(prop, "Units", kind == SizeKind.LobLength);
            }
            if (gridColumns.Rows > DEFAULT_NUM_ROWS && gridCurIndex >= DEFAULT_NUM_ROWS && gridCurIndex < gridColumns.Rows && sizeColNum < gridColumns.Grid.Cols.Count)
                gridColumns.Grid.SetCellStyle(gridCurIndex, sizeColNum, cancelEdit ? m_StyleFrozen : m_StyleWhite);
        }

        private static void SetPropertyCommand(UIPropertyClass prop, string name, bool editable)
        {
            if (prop.PropertyCommands.Contains(name))
                prop.PropertyCommands[name].ReadOnly = !editable;
            else
                prop.PropertyCommands.Add(new PropertyCommand(name, true, !editable));
        }

        /// <summary>
        /// Gives the column's or parameter's data type the type and size attributes of a type
        /// read from the server.
        /// </summary>
        public void CopyOldDataTypeAttributesToVSDataType(IBMDB2DataType oldType, IBM.Data.Tools.BravoZa.DataType newType)
        {
            if (oldType == null || newType == null)
                return;
            newType.Type = oldType.Type;
            if (newType.DataTypeObject == null)
                return;
            newType.DataTypeObject.Length = oldType.Length;
            newType.DataTypeObject.Precision = oldType.Precision;
            newType.DataTypeObject.Scale = oldType.Scale;
            if (oldType.Unit != null)
                newType.DataTypeObject.TypeStringUnits = oldType.Unit;
        }

        #endregion

        #region Buttons and grid events

        public void btnAdd_Click(object sender, EventArgs e)
        {
            AddGridRow(null);
            PreserveActiveFlex();
        }

        public void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveGridRow(gridColumns.Row, sender, e);
            if (OnAfterRemoveGridRowHandler != null)
                OnAfterRemoveGridRowHandler(this, e);
        }

        public void btnUp_Click(object sender, EventArgs e)
        {
            if (gridColumns.Row <= DEFAULT_NUM_ROWS)
                return;
            skipEnterCell_And_AfterRowColChange = true;
            gridColumns.MoveRow(GridControlWidget.MOVE_DIRECTION.Up);
            skipEnterCell_And_AfterRowColChange = false;
            gridCurIndex = gridPrevIndex = gridColumns.Row;
            if (OnAfterMoveUpButtonClicked != null)
                OnAfterMoveUpButtonClicked(this, e);
        }

        public void btnDown_Click(object sender, EventArgs e)
        {
            if (gridColumns.Row < DEFAULT_NUM_ROWS || gridColumns.Row >= gridColumns.Rows - 1)
                return;
            skipEnterCell_And_AfterRowColChange = true;
            gridColumns.MoveRow(GridControlWidget.MOVE_DIRECTION.Down);
            skipEnterCell_And_AfterRowColChange = false;
            gridCurIndex = gridPrevIndex = gridColumns.Row;
            if (OnAfterMoveDownButtonClicked != null)
                OnAfterMoveDownButtonClicked(this, e);
        }

        public void btnImport_Click(object sender, EventArgs e)
        {
            if (OnImportHandler != null)
                OnImportHandler(this, e);
        }

        private void btnDiscoverReturnedTypes_Click(object sender, EventArgs e)
        {
            if (OnDiscoverRtnTypesHandler != null)
                OnDiscoverRtnTypesHandler(this, e);
        }

        private void gridColumns_AfterRowColChange(object sender, EventArgs e)
        {
            if (skipEnterCell_And_AfterRowColChange)
                return;
            int row = gridColumns.Row;
            if (row == gridCurIndex || row < DEFAULT_NUM_ROWS)
                return;
            gridPrevIndex = gridCurIndex;
            gridCurIndex = row;
            UpdatePropertyMethod(this, e);
        }

        /// <summary>
        /// A cell of the selected row was edited: the row is written back into its column at
        /// once, as when the row is left, so the row typed last is saved as typed.
        /// </summary>
        private void gridColumns_AfterEdit(object sender, EventArgs e)
        {
            RowColEventArgs args = e as RowColEventArgs;
            if (skipEnterCell_And_AfterRowColChange || args == null || args.Row != gridCurIndex)
                return;
            skipUpdateProp = false;
            gridPrevIndex = gridCurIndex;
            UpdatePropertyMethod(this, e);
        }

        private void gridColumns_BeforeEdit(object sender, RowColEventArgs e)
        {
            OnGridBeforeEdit(sender, e);
        }

        private void gridColumns_ComboClose(object sender, RowColEventArgs e)
        {
            OnGridComboClose(sender, e);
        }

        public override void Accesselize()
        {
            gridColumns.AccessibleName = TitleCaption;
            gridColumns.AccessibleDescription = TitleCaption;
        }

        #endregion
    }
}
