/*
 * Wraps a C1FlexGrid, m_Flex1, as a widget that shows either one DataTable bound through
 * DataSource or a two-column tree for several result tables. In the tree, each table gets a
 * collapsed node row and a child grid in the row beneath it, and the Paint handler moves that grid
 * into place through the HostedControl list _al. Extended properties on the DataColumns decide the
 * styles set on cell entry and what a cell button or Return opens. Most grid events are raised
 * again as the widget's public events, and subscriber exceptions are dropped. Per-row objects in
 * m_UserData sit at index row minus one.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// Summary description for GridControlWidget.
    /// </summary>
    [System.Runtime.InteropServices.Guid("B0E71507-DA77-4329-A1B1-C0E35AFEA02B")]
    public class GridControlWidget : IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager
    {
        /// <summary>
        /// 
        /// </summary>
        public event ButtonClickedEventHandler ButtonClicked;

        /// <summary>
        /// 
        /// </summary>
        public event DrawEventHandler GridDrawColumnImage;

        /// <summary>
        /// 
        /// </summary>
        public event BeforeEditEventHandler GridBeforeEdit;

        /// <summary>
        /// 
        /// </summary>
        public event KeyPressEditEventHandler GridBKeyPressEdit;

        /// <summary>
        /// 
        /// </summary>
        public event ClickedEventHandler Clicked;

        /// <summary>
        /// 
        /// </summary>
        public event MouseDownEventHandler GridMouseDown;

        /// <summary>
        /// 
        /// </summary>
        public event ComboCloseEventHandler GridComboClose;

        /// <summary>
        /// 
        /// </summary>
        public event EnterEventHandler GridEnterCell;

        /// <summary>
        /// 
        /// </summary>
        public event LeaveEventHandler GridLeaveCell;

        /// <summary>
        /// 
        /// </summary>
        public event BeforeRowColChangeEventHandler GridBeforeRowColChange;

        /// <summary>
        /// 
        /// </summary>
        public event AFterRowColChangeEventHandler GridAfterRowColChange;

        /// <summary>
        /// 
        /// </summary>
        public event BeforeSelChangeEventHandler GridBeforeSelChange;

        /// <summary>
        /// 
        /// </summary>
        public event CancelAddRowEventHandler GridCancelAddRow;

        /// <summary>
        /// 
        /// </summary>
        public event ComboDropDownEventHandler GridComboDropDown;

        /// <summary>
        /// 
        /// </summary>
        public event GridChangedEventHandler GridChangedCallBack;

        /// <summary>
        /// 
        /// </summary>
        public event GridErrorEventHandler GridErrorCallBack;

        /// <summary>
        /// 
        /// </summary>
        public event RowColChangeEventHandler GridRowColChange;

        /// <summary>
        /// 
        /// </summary>
        public event SelChangeEventHandler GridSelChange;

        /// <summary>
        /// 
        /// </summary>
        public event SelChangeEventHandler GridStartEdit;

        /// <summary>
        /// 
        /// </summary>
        public event ValidateEditEventHandler GridValidateEdit;

        /// <summary>
        /// 
        /// </summary>
        public event ValidatingGridEventHandler GridValidating;

        /// <summary>
        /// 
        /// </summary>
        public event GridAfterEditEventHandler GridAfterEdit;

        /// <summary>
        /// 
        /// </summary>
        public C1.Win.C1FlexGrid.C1FlexGrid InnerGrid
        {
            // Returns the grid that _grd1 currently holds. Until a result section is added, that
            // is the grid built in InitializeComponent. After that, it is the grid of the most
            // recently added section, because each AddResultSection call replaces the field.
            get { return _grd1; }
        }

        string m_GridCaption;

        /// <summary>
        /// 
        /// </summary>
        public string GridCaption
        {
            get { return m_GridCaption; }
            set { m_GridCaption = value; }
        }

        /// <summary>
        /// Private Variables
        /// </summary>
        private C1FlexGrid m_Flex1;
        /// <summary>
        /// The drop-down opened from a cell button. It is kept so that a second click on the button
        /// while the drop-down is still visible closes it instead of opening another one.
        /// </summary>
        private MultiColumnDropDown f;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Table bound in single-table mode. The DataSource getter creates an empty "TABLE1" on the
        /// first read, and AddRow and RemoveRow reload this field from m_Flex1.DataSource before
        /// they change rows.
        /// </summary>
        private System.Data.DataTable m_dt;
        /// <summary>
        /// Holds HostedControl entries, one per section grid and one per AddControl call. The Paint
        /// handler walks this list and calls UpdatePosition on each entry;
        /// SetupGridForMultipleResult empties it before new sections are added.
        /// </summary>
        private ArrayList _al = new ArrayList();
        /// <summary>
        /// Holds the copies made by SetDataBinding(DataSet). _flex_SetupColumns looks tables up
        /// here by list name, and ClearAll replaces it with an empty DataSet.
        /// </summary>
        private System.Data.DataSet m_ds = new System.Data.DataSet();
        /// <summary>
        /// Applied to whole columns whose DataColumn carries an "Edit", "MultiChoice" or
        /// "DataTable" extended property, so their cells show the button that raises
        /// CellButtonClick.
        /// </summary>
        private CellStyle m_StyleEdit;
        /// <summary>
        /// A single style shared by every combo cell and column. m_Flex1_EnterCell rewrites its
        /// ComboList each time a combo cell is entered, so every cell that uses this style shows
        /// the list computed last.
        /// </summary>
        private CellStyle m_StyleCombo;
        private CellStyle m_StyleNone;
        /// <summary>
        /// Starts as the grid built in InitializeComponent. Each result section creates a new grid
        /// and stores it here, so the field holds the latest one.
        /// </summary>
        private C1FlexGrid _grd1;
        /// <summary>
        /// Per-row user objects: the entry at index r−1 belongs to grid row r, with row 0 being the
        /// header. The move, remove and delete paths shift entries to keep this mapping.
        /// </summary>
        private ArrayList m_UserData;


        /// <summary>
        /// 
        /// </summary>
        public bool AllowColAutoSize = true;

        /// <summary>
        /// 
        /// </summary>
        public bool DisableValidation;
        /// <summary>
        /// 
        /// </summary>
        public bool UpdateHostedControl;


        /// <summary>
        /// constructor for the widget
        /// </summary>
        public GridControlWidget()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // init reads both m_Flex1 and _grd1, so it has to run after InitializeComponent has
            // created the two grids.
            init();
            // On each editor setup, the editor text is preloaded from the grid's Clip, the text of
            // the current selection.
            m_Flex1.SetupEditor +=
                new RowColEventHandler(flex_SetupEditor);

            m_Flex1.Dock = System.Windows.Forms.DockStyle.Fill;
            m_Flex1.TabIndex = 0;
            // The lookup of the "EmptyArea" style is guarded. If it fails, the empty area keeps
            // its default colour and construction goes on.
            try
            {
                ((CellStyle) m_Flex1.Styles["EmptyArea"]).BackColor = SystemColors.Window;
            }
            catch (Exception)
            {
                ;
            }

            m_UserData = new ArrayList();

            // Selection works on single cells with no focus rectangle, and later code reads Row
            // and Col as that one current cell.
            m_Flex1.SelectionMode = SelectionModeEnum.Cell;
            m_Flex1.FocusRect = FocusRectEnum.None;
        }

        /// <summary>
        /// 
        /// </summary>
        public void MakeBlobColumnVisible()
        {
            // Column 0 is skipped because in the single-table layout it is the fixed record
            // column, not a data column. Only columns whose type is byte[] are changed; all other
            // columns keep their visibility.
            for (int i = 1; i < m_Flex1.Cols.Count; i++)
            {
                if (m_Flex1.Cols[i].DataType == typeof (byte[]))
                {
                    m_Flex1.Cols[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sectionName"></param>
        /// <param name="dt"></param>
        public void AddResultSection(string sectionName, System.Data.DataTable dt)
        {
            //add the section 

            _grd1 = new C1FlexGrid();
            // This overload places the section by the number of sections already in _al, not by a
            // row argument. It writes to rows row+1 and row+2 without growing the grid, so m_Flex1
            // must already have at least _al.Count*2+3 rows or the row indexer throws.
            _grd1.Height = 200;
            
            _grd1.ExtendLastCol = true;
            int row = _al.Count * 2;
            
            // Each section takes two rows: the node row sits one below twice the section index and
            // its hosted grid two below. Adding the third section (_al.Count == 2) makes row 5 the
            // node and places the grid in row 6.
            m_Flex1.Rows[row + 1].IsNode = true;
            m_Flex1.Rows[row + 2].Height = 200;
            
            // Registering the grid in _al is what lets the Paint handler keep moving it over row
            // row+2, column 1.
            _al.Add(new HostedControl(m_Flex1, _grd1, row + 2, 1));
            
            // The node starts collapsed.
            m_Flex1.Rows[row + 1].Node.Collapsed = true;

            _grd1.Visible = true;
            // The table is bound twice, through DataSource and through SetDataBinding with its own
            // TableName as the data member.
            _grd1.DataSource = dt;
            _grd1.SetDataBinding(dt, dt.TableName);
            _grd1.Cols[0].Width = 21;
            _grd1.Refresh();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private System.Data.DataTable CopyTable(System.Data.DataTable dt)
        {
            // Clone copies only the schema. Each row is then added from its ItemArray, so the
            // result holds new rows with the same values, apart from the source table. An empty
            // source yields a schema-only table, and a source with 3 rows yields 3 Add calls.
            System.Data.DataTable dt1 = dt.Clone();
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    System.Data.DataRow dr = dt.Rows[i];
                    dt1.Rows.Add(dr.ItemArray);
                }
            }
            return dt1;
        }

        /// <summary>
        /// Binds several DataSets at once. A single DataSet with a single table goes through
        /// DataSource like plain single-table binding. Anything else rebuilds m_Flex1 as a tree
        /// with one section per table across all the DataSets. Unlike the one-DataSet overload, the
        /// tables are bound as given rather than copied, and they are renamed in place.
        /// </summary>
        public void SetDataBinding(DataSet[] dsArray)
        {
            System.Data.DataSet ds = null;
            // A null or empty array returns before anything is cleared, so the current binding
            // stays.
            if (dsArray == null || dsArray.Length == 0)
            {
                return;
            }

            if (m_ds == null)
                m_ds = new System.Data.DataSet();

            try
            {
                if (dsArray.Length == 1 && dsArray[0].Tables.Count == 1)
                {
                    DataSource = dsArray[0].Tables[0];
                    return;
                }
                else
                {
                    // Hide the grid when data is reset
                    m_Flex1.Redraw = false;
                    // ClearDataBindings resets m_dt, m_ds, the grid's data and its child controls.
                    // Redraw is off around the call so the cleared state in between is not
                    // painted.
                    ClearDataBindings();
                    m_Flex1.Redraw = true;

                    // Tables are counted over all the DataSets to size the grid.
                    int numTables = 0;
                    int n;
                    for (n = 0; n < dsArray.Length; n++)
                    {
                        ds = dsArray[n];
                        numTables += ds.Tables.Count;
                    }
                    ds = null;
                    // The grid gets one header row plus two rows per table. Two DataSets holding 2
                    // and 1 tables give 3 tables and 3*2+1 = 7 rows, with rows 1 to 6 holding the
                    // sections.
                    SetupGridForMultipleResult(numTables*2 + 1);

                    // Row 0 is the header row, so the first section's node row is row 1.
                    int row = 1;



                    for (int i = 0; i < dsArray.Length; i++)
                    {
                        ds = null;
                        ds = dsArray[i];
                        int k = i + 1;

                        int cnt = 1;
                        // k is the 1-based position of the DataSet, so every table of the second
                        // DataSet gets the prefix "Statement2 - ".
                        String tempTableName = "Statement" + k.ToString() + " - ";
                        for (int j = 0; j < ds.Tables.Count; j++)
                        {
                            // This renames the caller's table. cnt restarts at 1 for each DataSet,
                            // so the first table of every DataSet gets the same suffix 1 and only
                            // the prefix tells them apart.
                            ds.Tables[j].TableName = CNLS.loadString("DATA_VIEW_RESULT") + cnt.ToString();
                            AddResultSection(tempTableName + ds.Tables[j].TableName, ds.Tables[j], row);
                            object outParam = null;
                            // An output-parameter table takes a single name/value row, so the next
                            // section starts one row lower. An ordinary table takes a node row
                            // plus a grid row, so the next section starts two rows lower.
                            // Columns[0] must exist: a table without columns throws here, and the
                            // empty catch ends binding with the sections added so far.
                            outParam = ds.Tables[j].Columns[0].ExtendedProperties["OutParam"];
                            if (outParam != null)
                            {
                                row += 1;
                            }
                            else
                            {
                                row += 2;
                            }
                            cnt += 1;
                        }
                    } // for i ...
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Binds the tables of one DataSet. The tables are copied into a new m_ds, which replaces
        /// the tables from earlier calls.
        /// </summary>
        public void SetDataBinding(DataSet ds)
        {
            if (m_ds == null)
                m_ds = new System.Data.DataSet();

            try
            {
                // A null DataSet or one without tables returns and leaves the current binding and
                // m_ds untouched.
                if (ds == null)
                {
                    return;
                }
                if (ds.Tables.Count == 0)
                {
                    return;
                }
                int i;

                System.Data.DataTable dt;
                // Each table is copied with CopyTable, so edits made in the grid change the
                // copies, not the caller's tables.
                m_ds = new System.Data.DataSet();
                for (i = 0; i < ds.Tables.Count; i++)
                {
                    dt = CopyTable(ds.Tables[i]);
                    m_ds.Tables.Add(dt);
                }

                // no multiple result 
                if (m_ds.Tables.Count == 1)
                {
                    // A single table is bound through DataSource, as in the array overload.
                    DataSource = m_ds.Tables[0];
                    return;
                }

                // ClearDataBindings calls ClearAll, which replaces m_ds with an empty DataSet. The
                // copies are held in tempDs across that call and put back afterwards, which keeps
                // them available to _flex_SetupColumns.
                DataSet tempDs = m_ds;

                m_Flex1.Redraw = false;
                ClearDataBindings();
                m_Flex1.Redraw = true;

                m_ds = tempDs;

                //reset the structure of the grid
                SetupGridForMultipleResult(tempDs.Tables.Count*2 + 1);

                int row = 1;

                for (int j = 0; j < tempDs.Tables.Count; j++)
                {
                    //add the section 
                    AddResultSection(tempDs.Tables[j].TableName, tempDs.Tables[j], row);

                    object outParam = null;
                    // Same step rule as the array overload: one row for an output-parameter table,
                    // two rows for any other table.
                    outParam = tempDs.Tables[j].Columns[0].ExtendedProperties["OutParam"];
                    if (outParam != null)
                    {
                        row += 1;
                    }
                    else
                    {
                        row += 2;
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg,
                                              System.Windows.Forms.Keys keyData)
        {
            // Every key still goes to the base handler unchanged.
            if (msg.Msg == (int)IBM.Data.Tools.GUI.Designers.Canvas.Msgs.WM_KEYDOWN || msg.Msg == (int)IBM.Data.Tools.GUI.Designers.Canvas.Msgs.WM_SYSKEYDOWN)
            {
                Keys key = keyData;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="irow"></param>
        /// <param name="img"></param>
        public void AddRowHeaderImage(int irow, Image img)
        {
            try
            {
                // The image goes into column 0 of the given row. An invalid row index is ignored.
                CellRange cr = m_Flex1.GetCellRange(irow, 0);
                cr.Image = img;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sectionName"></param>
        /// <param name="dt"></param>
        /// <param name="row"></param>
        public void AddResultSection(string sectionName, System.Data.DataTable dt, int row)
        {
            // A table whose first column has an "OutParam" extended property is shown inline as
            // one name/value row in the parent grid. Every other table gets a child grid in the
            // row below its node.
            if (dt.Columns[0].ExtendedProperties != null)
            {
                Object isOutParam = null;
                isOutParam = dt.Columns[0].ExtendedProperties["OutParam"];
                if (isOutParam != null)
                {
                    // The table must have at least one row: Rows[0] throws on an empty table, and
                    // the exception goes to the caller.
                    m_Flex1.Rows[row][0] = dt.Columns[0].ColumnName;
                    // For an output parameter the first cell's value is written next to its name,
                    // in the same row, and no grid is hosted. The value is shown as text.
                    m_Flex1.Rows[row][1] = dt.Rows[0][0].ToString();
                    // Column 0 is sized to fit both before and after column 1 is set to 22.
                    m_Flex1.AutoSizeCol(0);
                    m_Flex1.Cols[1].Width = 22;
                    m_Flex1.AutoSizeCol(0);
                    return;
                }
            }

            //add the section 

            _grd1.Visible = false;

            _grd1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            // The new grid is added to the widget's own Controls collection.
            base.Controls.Add(_grd1);
            _grd1.Height = 150;


            // The row argument becomes the node row. The row below it is sized to 150 to hold the
            // child grid, matching the height the grid is given.
            m_Flex1.Rows[row].IsNode = true;
            m_Flex1.SelectionMode = SelectionModeEnum.Cell;


            m_Flex1.Rows[row + 1].Height = 150;

            _grd1.DataSource = dt;
            _grd1.ExtendLastCol = true;
            // forbid editing when the user puts the cursor at the last column
            _grd1.AllowEditing = false;
            _grd1.AllowDelete = false;
            // Free merging is turned on for the child grid; columns 0 and 1 are opted in further
            // down.
            _grd1.AllowMerging = AllowMergingEnum.Free;
            _grd1.AllowAddNew = false;

            // Styles["Fixed"] here belongs to the child grid, so the raised border affects only
            // that grid's header cells.
            CellStyle headerstyle = _grd1.Styles["Fixed"];
            headerstyle.Border.Style = BorderStyleEnum.Raised;

            // The section name is written into the node row's tree column and is also used as the
            // grid's accessible name and description.
            m_Flex1.Rows[row][0] = sectionName;
            _grd1.AccessibleName = sectionName;
            _grd1.AccessibleDescription = sectionName;

            // Tab at the last cell moves focus out of the child grid, and Enter moves down one
            // row.
            _grd1.KeyActionTab = KeyActionEnum.MoveAcrossOut;
            _grd1.KeyActionEnter = KeyActionEnum.MoveDown;
            _grd1.ShowCursor = true;


            // The index row+1 comes from the parent grid's layout but is applied to the child
            // grid's rows. When the child has fewer rows, the exception is dropped.
            try
            {
                //so user can merge the results in the spreadsheet

                _grd1.Rows[row + 1].AllowMerging = true;
            }
            catch (Exception)
            {
                //ignore not important
                ;
            }


            // The child grid needs at least two columns. With fewer, the Cols indexer throws and
            // the exception reaches the caller, where SetDataBinding's catch ends the loop.
            _grd1.Cols[0].AllowMerging = _grd1.Cols[1].AllowMerging = true;


            // Registered at row+1, column 1, so the Paint handler keeps the grid over the row
            // below the node.
            _al.Add(new HostedControl(m_Flex1, _grd1, row + 1, 1));
            m_Flex1.Rows[row].Node.Collapsed = true;
            _grd1.Visible = true;
            // The data source is set again once the grid is configured, and the child's fixed
            // column 0 gets width 21.
            _grd1.DataSource = dt;
            _grd1.ExtendLastCol = true;
            _grd1.Cols[0].Width = 21;
            _grd1.Visible = true;

            //this is the width of the section

            m_Flex1.Cols[1].Width = 22;
            // Column 0 is refitted so the longest section name shows.
            m_Flex1.AutoSizeCol(0);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="rowCount"></param>
        public void SetupGridForMultipleResult(int rowCount)
        {
            // Clearing the grid, removing its child controls and emptying _al together drop every
            // earlier section, so the Paint handler has no old entries to move.
            m_Flex1.Clear();
            m_Flex1.Controls.Clear();
            _al.Clear();

            // Owner drawing makes m_Flex1 raise OwnerDrawCell, which is passed on as
            // GridDrawColumnImage.
            m_Flex1.DrawMode = DrawModeEnum.OwnerDraw;
            m_Flex1.KeyActionTab = KeyActionEnum.MoveDown;
            m_Flex1.Tree.LineColor = System.Drawing.SystemColors.Window;
            m_Flex1.Tree.LineStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            // Removing the handler before adding it keeps exactly one subscription, however many
            // times this method runs. Removing a delegate that is not subscribed does nothing.
            m_Flex1.Paint -=
                new System.Windows.Forms.PaintEventHandler(this.m_Flex1_Paint);
            m_Flex1.Paint +=
                new System.Windows.Forms.PaintEventHandler(this.m_Flex1_Paint);
            // This Both setting is overwritten at the end with Columns, so in the tree layout only
            // columns end up resizable.
            m_Flex1.AllowResizing = AllowResizingEnum.Both;

            // The tree layout has two columns, name and value, and no fixed column, so column 0
            // also serves as the tree column.
            m_Flex1.Cols.Count = 2;
            m_Flex1.Cols.Fixed = 0;

            m_Flex1.ExtendLastCol = true;

            // Captions come from CNLS.loadString for the two keys.
            m_Flex1.Cols[0].Caption = CNLS.loadString("DATA_VIEW_GRID_COLNAME");
            m_Flex1.Cols[1].Caption = CNLS.loadString("DATA_VIEW_GRID_COL_VAL");

            // The Normal style is changed in place, so the vertical borders, left alignment and no
            // word wrap apply to every cell without a style of its own.
            CellStyle s = m_Flex1.Styles.Normal;
            s.Border.Direction = BorderDirEnum.Vertical;
            s.TextAlign = TextAlignEnum.LeftCenter;
            s.WordWrap = false;

            s = m_Flex1.Styles.Add("Data");
            s.BackColor = SystemColors.Info;
            s.ForeColor = SystemColors.InfoText;

            s = m_Flex1.Styles.Add("SourceNode");
            s.BackColor = Color.Yellow;

            // This count includes the header row; the callers pass tables*2+1.
            m_Flex1.Rows.Count = rowCount;

            //Set the Tree column.
            m_Flex1.Tree.Column = 0;
            // Merging is limited to node rows.
            m_Flex1.AllowMerging = AllowMergingEnum.Nodes;
            m_Flex1.AllowResizing = AllowResizingEnum.Columns;


        }

        /// <summary>
        /// Also called from ClearAll, so it runs again on every clear. Each run adds the named
        /// styles again, empties m_UserData and gives _grd1 the font of m_Flex1 again.
        /// </summary>
        private void init()
        {
            CellStyle c = null;

            m_StyleEdit = m_Flex1.Styles.Add("Edit");
            m_StyleEdit.ComboList = "|...";

            m_StyleCombo = m_Flex1.Styles.Add("Combo");
            m_StyleCombo.ComboList = "|";

            // Column 0's width is set twice; the later value of 22 is the one that stays.
            m_Flex1.Cols[0].Width = 21;
            m_Flex1.ExtendLastCol = true;

            c = m_Flex1.Styles["Fixed"];
            c.Border.Style = BorderStyleEnum.Raised;
            m_Flex1.Cols[0].Width = 22;


            m_StyleNone = m_Flex1.Styles.Add("None");
            m_StyleNone.ComboList = "";

            // Emptying the user data here is why ClearAll also loses every per-row object.
            m_UserData = new ArrayList();

            // this is used so that programmer can control the 
            // location of the cursor, this is useful in data view
            // when pressing tab the cursor will not go to the right column
            m_Flex1.KeyActionTab = KeyActionEnum.MoveAcross;

            // Makes all rows within the current selection highlight
            m_Flex1.HighLight = HighLightEnum.WithFocus;

            //set grids font
            _grd1.Font = m_Flex1.Font;

        }

        /// <summary>
        /// 
        /// </summary>
        public bool AllowSorting
        {
            set
            {
                // true turns on multi-column sorting and false turns sorting off.
                if (value)
                {
                    m_Flex1.AllowSorting = AllowSortingEnum.MultiColumn;
                }
                if (!value)
                {
                    m_Flex1.AllowSorting = AllowSortingEnum.None;
                }
            }
            get
            {
                // The getter starts from true, so SingleColumn, MultiColumn and any setting other
                // than None all read as true.
                bool ret = true;
                if (m_Flex1.AllowSorting == AllowSortingEnum.MultiColumn ||
                    m_Flex1.AllowSorting == AllowSortingEnum.SingleColumn)
                {
                    ret = true;
                }
                if (m_Flex1.AllowSorting == AllowSortingEnum.None)

                {
                    ret = false;
                }
                return ret;
            }
        }


        /// <summary>
        /// Add a special column style to distingush between edit box/combo. This is 
        /// a global style that applies on the set of columns.
        /// </summary>
        /// <param name="cst"></param>
        /// <param name="valueList"></param>
        public void SetColStyle(COLUMN_STYLE cst, object[] valueList)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public System.Data.DataTable DataSource
        {
            get
            {
                // The first read creates and binds an empty "TABLE1". After ClearAll, m_dt is
                // already a new table, so it is returned without being bound to the grid.
                if (m_dt == null)
                {
                    m_dt = new DataTable("TABLE1");
                    m_Flex1.DataSource = m_dt;
                }

                // Every read, not only a write, re-applies blob visibility and the DateTime
                // editor, so loops that read DataSource repeat that work on each access.
                MakeBlobColumnVisible();
                maketimestampcolenabled();

                return m_dt;
            }
            set
            {
                // AutoResize is turned off before the null check, so even a null assignment
                // changes it.
                if (!AllowColAutoSize)
                {
                    m_Flex1.AutoResize = false;
                }


                // A null value is ignored and the previous table stays bound.
                if (value == null)
                {
                    return;
                }

                m_dt = value;
                // A blank name on the caller's table is overwritten in place with "TABLE1".
                if (m_dt.TableName.Trim().Length == 0)
                {
                    m_dt.TableName = "TABLE1";
                }

                m_Flex1.DataSource = m_dt;

                // Column sizing runs before the blob and DateTime steps.
                adjustColumnSizes();
                MakeBlobColumnVisible();
                maketimestampcolenabled();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void maketimestampcolenabled()
        {
            // One new TextBox is shared as the editor of every DateTime column. A fresh one is
            // made on each call, and a call happens on every DataSource read and write.
            System.Windows.Forms.TextBox txt = new System.Windows.Forms.TextBox();
            txt.ReadOnly = false;
            // This loop starts at column 0, unlike the other column loops in this class.
            for (int i = 0; i < m_Flex1.Cols.Count; i++)
            {
                if (m_Flex1.Cols[i].DataType == typeof (DateTime))
                {
                    m_Flex1.Cols[i].Editor = txt;
                    // The format shows six digits of fractional seconds and a 12-hour clock with
                    // the AM/PM marker.
                    m_Flex1.Cols[i].Format = "yyyy-MM-dd hh:mm:ss.ffffff tt";
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void adjustColumnSizes()
        {
            // With auto-sizing off, this only turns off the grid's AutoResize.
            if (!AllowColAutoSize)
            {
                m_Flex1.AutoResize = false;
                return;
            }
            try
            {
                // Column 0 is not sized. The try ends at the first column that fails, which leaves
                // the later columns unsized.
                for (int i = 1; i < m_Flex1.Cols.Count; i++)
                {
                    m_Flex1.AutoSizeCol(i);
                }
            }
            catch
            {
                ;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public bool ReadOnly
        {
            // The getter returns the inverse of AllowEditing, matching what the setter takes.
            set { m_Flex1.AllowEditing = !value; }
            get { return !m_Flex1.AllowEditing; }
        }


        /// <summary>
        /// 
        /// </summary>
        public int Row
        {
            get { return m_Flex1.Row; }
            set { m_Flex1.Row = value; }
        }

        /// <summary>
        /// Use this property to tie user data to any ordinary row in the grid.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="value"></param>
        public void UserData(int rowIndex, object value)
        {
            // The slot for grid row r is index r−1. If that slot exists and holds a non-null
            // value, the value is overwritten. If it exists but holds null, the new value is
            // appended at the end instead. If it does not exist, the indexer throws and the catch
            // appends. Example: with an empty list, UserData(3, x) throws on index 2, and x ends
            // up at index 0, where UserData(1) reads it.
            try
            {
                if (m_UserData[rowIndex - 1] == null)
                {
                    m_UserData.Add(value);
                }
                else
                {
                    m_UserData[rowIndex - 1] = value;
                }
            }
            catch (Exception)
            {
                m_UserData.Add(value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public object UserData(int rowIndex)
        {
            // An empty list gives null for any row. Otherwise rowIndex must lie between 1 and
            // Count, because the indexer throws outside that range and nothing here catches it.
            if (m_UserData.Count == 0)
            {
                return null;
            }
            return m_UserData[rowIndex - 1];
        }

        /// <summary>
        /// sets/gets the grid's context menu
        /// </summary>
        public ContextMenu GridContextMenu
        {
            get { return m_Flex1.ContextMenu; }
            set { m_Flex1.ContextMenu = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public void ClearAll()
        {
            // The new m_dt is not bound. The grid is unbound, cleared and refreshed, and then init
            // rebuilds the styles and empties m_UserData. LoadFromFile binds the fresh table
            // itself afterwards.
            m_dt = new DataTable("TABLE1");
            m_ds = new DataSet();
            m_Flex1.DataSource = null;
            m_Flex1.Clear();
            m_Flex1.Refresh();
            init();
        }


        /// <summary>
        /// Clears all data related to the current data source is removed
        /// </summary>
        public void ClearDataBindings()
        {
            try
            {
                // Child controls hosted in m_Flex1 are removed too. _al is left as it is; the
                // multi-table paths empty it in SetupGridForMultipleResult right after this call.
                ClearAll();
                m_Flex1.Controls.Clear();
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="clg"></param>
        public void ClearAll(CLEAR_OPTION clg)
        {
            // Any option other than All removes rows from the bottom up to row 1 and keeps row 0.
            // Removing from the end keeps the indices of the rows still to be removed valid.
            if (clg.Equals(CLEAR_OPTION.All))
            {
                ClearAll();
                return;
            }
            m_Flex1.Redraw = false;
            try
            {
                for (int i = m_Flex1.Rows.Count - 1; i > 0; i--)
                {
                    m_Flex1.Rows.Remove(i);
                }
            }
            catch (Exception)
            {
                ;
            }
            m_Flex1.Redraw = true;
            // The user data is emptied too, since the rows it belonged to are gone.
            m_UserData = new ArrayList();
        }

        /// <summary>
        /// 
        /// </summary>
        public int Rows
        {
            // The count includes fixed rows, so setting 1 with one header row leaves no data rows.
            get { return m_Flex1.Rows.Count; }
            set { m_Flex1.Rows.Count = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool GridLine
        {
            get
            {
                // Any border style other than None reads as true, and setting true picks Flat.
                CellStyle style = m_Flex1.Styles["Normal"];
                bool b = true;
                if (style.Border.Style == BorderStyleEnum.None)
                {
                    b = false;
                }
                else
                {
                    b = true;
                }
                return b;
            }
            set
            {
                CellStyle style = m_Flex1.Styles["Normal"];
                if (value == false)
                {
                    style.Border.Style = BorderStyleEnum.None;
                }
                else
                {
                    style.Border.Style = BorderStyleEnum.Flat;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int Col
        {
            get { return m_Flex1.Col; }
            set { m_Flex1.Col = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="where"></param>
        public void MoveRow(MOVE_DIRECTION where)
        {
            // Down swaps with the next row and Up with the previous one; any other value does
            // nothing. This pair swaps grid values and rebinds the table, while MoveRow_All also
            // swaps user data and does not rebind.
            if (where.Equals(MOVE_DIRECTION.Down))
            {
                moveRowDown();
                return;
            }
            if (where.Equals(MOVE_DIRECTION.Up))
            {
                moveRowUp();
                return;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="where"></param>
        public void MoveRow_All(MOVE_DIRECTION where)
        {
            if (where.Equals(MOVE_DIRECTION.Down))
            {
                moveRowDown_All();
                return;
            }
            if (where.Equals(MOVE_DIRECTION.Up))
            {
                moveRowUp_All();
                return;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void moveRowDown()
        {
            // Swaps the current row's values with the row below, moves the cursor down, then
            // assigns d back to DataSource, which re-runs the setter's sizing, blob and DateTime
            // steps. d must be the grid's bound DataTable. When the grid is bound to anything
            // else, d is null and the loop throws to the caller. User data is not swapped here.
            DataTable d = m_Flex1.DataSource as DataTable;

            // With one fixed row, the row count minus the fixed rows is the index of the last data
            // row. One header row and 5 data rows give 6−1 = 5, so a cursor on row 5 has nothing
            // below it and the method returns.
            int tempCount = m_Flex1.Rows.Count - m_Flex1.Rows.Fixed;
            if (m_Flex1.Row == tempCount)
            {
                return;
            }
            // Use this because some columns may be readonly, therefore
            // changed to this.
            object tempObj;
            // Grid column i shows DataTable column i−1, because column 0 is the record column. The
            // read-only flag stays cleared after the move.
            for (int i = 1; i < m_Flex1.Cols.Count; i++)
            {
                d.Columns[i - 1].ReadOnly = false;
                tempObj = m_Flex1[m_Flex1.Row + 1, i];
                m_Flex1[m_Flex1.Row + 1, i] = m_Flex1[m_Flex1.Row, i];
                m_Flex1[m_Flex1.Row, i] = tempObj;
            }

            // Current Row ke position par aaya
            m_Flex1.Row = m_Flex1.Row + 1;

            // Datasource reset kar diya taki Grid ne data column update nai huwe 
            DataSource = d;
        }

        /// <summary>
        /// 
        /// </summary>
        private void moveRowDown_All()
        {
            try
            {
                // Same bound as moveRowDown: with one header row, a cursor on the last data row
                // returns.
                int tempCount = m_Flex1.Rows.Count - m_Flex1.Rows.Fixed;
                if (m_Flex1.Row == tempCount)
                {
                    return;
                }

                // Use this because some columns may be readonly, therefore
                // changed to this.
                object tempObj;

                for (int i = 1; i < m_Flex1.Cols.Count; i++)
                {
                    // Going through the DataSource getter means m_dt, not the grid's binding,
                    // supplies the columns made writable, and each read re-applies the blob and
                    // DateTime steps.
                    DataSource.Columns[i - 1].ReadOnly = false;
                    tempObj = m_Flex1[m_Flex1.Row + 1, i];
                    m_Flex1[m_Flex1.Row + 1, i] = m_Flex1[m_Flex1.Row, i];
                    m_Flex1[m_Flex1.Row, i] = tempObj;
                }

                object userData = null;

                // The two rows' user objects are swapped through the UserData pair. Because the
                // setter appends instead of storing when a slot is missing or null, the swap keeps
                // positions only when both rows already have non-null entries.
                userData = this.UserData(m_Flex1.Row + 1);

                this.UserData(m_Flex1.Row + 1, this.UserData(m_Flex1.Row));

                this.UserData(m_Flex1.Row, userData);

                // Current Row ke position par aaya
                m_Flex1.Row = m_Flex1.Row + 1;
            }
            catch
            {
                // Any failure, including one halfway through the column loop, is dropped. That can
                // leave some columns swapped and the cursor where it was.
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void moveRowUp()
        {
            DataTable d = m_Flex1.DataSource as DataTable;
            // Row 1 is the first data row under the single header row, so nothing lies above it.
            if (m_Flex1.Row == 1)
            {
                return;
            }

            
            if (m_Flex1.Row > 1)
            {
                for (int i = 1; i < m_Flex1.Cols.Count; i++)
                {
                    d.Columns[i - 1].ReadOnly = false;
                    object tempObj = m_Flex1[m_Flex1.Row - 1, i];
                    m_Flex1[m_Flex1.Row - 1, i] = m_Flex1[m_Flex1.Row, i];
                    m_Flex1[m_Flex1.Row, i] = tempObj;
                }
            }


            m_Flex1.Row = m_Flex1.Row - 1;

            // Reassigning d re-runs the DataSource setter, as in moveRowDown.
            DataSource = d;
        }

        /// <summary>
        /// 
        /// </summary>
        private void moveRowUp_All()
        {
            try
            {
                // Same top bound as moveRowUp.
                if (m_Flex1.Row == 1)
                {
                    return;
                }

                object tempObj;

                object userData = null;

                if (m_Flex1.Row > 1)
                {
                    for (int i = 1; i < m_Flex1.Cols.Count; i++)
                    {
                        DataSource.Columns[i - 1].ReadOnly = false;
                        tempObj = m_Flex1[m_Flex1.Row - 1, i];
                        m_Flex1[m_Flex1.Row - 1, i] = m_Flex1[m_Flex1.Row, i];
                        m_Flex1[m_Flex1.Row, i] = tempObj;
                    }
                    // The same three-step user-data swap as in moveRowDown_All, toward the row
                    // above.
                    userData = this.UserData(m_Flex1.Row - 1);

                    this.UserData(m_Flex1.Row - 1, this.UserData(m_Flex1.Row));

                    this.UserData(m_Flex1.Row, userData);
                }

                m_Flex1.Row = m_Flex1.Row - 1;
            }

            catch
            {
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Object[] SelectedRow
        {
            // Grid row r maps to m_dt row r−1. The header row, or a row past the end of the table,
            // makes the indexer throw to the caller.
            get { return m_dt.Rows[m_Flex1.Row - 1].ItemArray; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool AllowAddNew
        {
            get { return m_Flex1.AllowAddNew; }
            set { m_Flex1.AllowAddNew = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public DataRow DataRow
        {
            // Uses the same r−1 mapping, but returns the DataRow itself, whereas SelectedRow
            // returns its ItemArray value array.
            get { return m_dt.Rows[m_Flex1.Row - 1]; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool ColumnHeader
        {
            get
            {
                bool b = true;
                // Any nonzero fixed-row count reads as true. Setting true uses exactly one header
                // row, which the r−1 row arithmetic elsewhere in this class relies on.
                if (m_Flex1.Rows.Fixed == 0)
                {
                    b = false;
                }
                return b;
            }
            set
            {
                if (!value)
                {
                    m_Flex1.Rows.Fixed = 0;
                }
                else
                {
                    m_Flex1.Rows.Fixed = 1;
                }
                return;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool RecordIndicator
        {
            get
            {
                bool b = true;
                // Any nonzero fixed-column count reads as true, and each read also refreshes the
                // grid.
                if (m_Flex1.Cols.Fixed == 0)
                {
                    b = false;
                }
                m_Flex1.Refresh();
                return b;
            }
            set
            {
                if (value == false)
                {
                    m_Flex1.Cols.Fixed = 0;
                }
                else
                {
                    m_Flex1.Cols.Fixed = 1;
                }
                m_Flex1.Refresh();
            }
        }

        /// <summary>
        /// Allows new column to be added
        /// dtype must be c#/.net datataype
        /// </summary>
        /// <param name="ColCaption"></param>
        /// <param name="dtype"></param>
        /// <param name="ObjectType">
        /// "MultiChoice" or "Combo" or "DataTable" or "DataCombo" or "Normal" or "UnionMultiChoice";
        /// don't pass it anything if it has a normal datatype
        /// </param>
        /// <param name="vallist">
        /// add a combo list i.e. object, string[] if list is only of "string" or a
        /// array list,
        /// else pass it on null
        /// </param>
        /// <param name="ReadOnly"></param>
        public void AddColumn(string ColCaption, System.Type dtype, string ObjectType, object vallist, bool ReadOnly)
        {
            try
            {
                // A missing table is created without a name.
                if (m_dt == null)
                {
                    m_dt = new DataTable();
                }
                System.Data.DataColumnCollection dcl = m_dt.Columns;
                // Adding a duplicate column name throws; the catch shows the message in a box and
                // the column is not added.
                System.Data.DataColumn dc = dcl.Add(ColCaption, dtype);
                // ObjectType becomes the extended-property key and vallist its value. "Edit",
                // "MultiChoice", "DataTable", "Combo" and "ComboEdit" are the keys that the
                // cell-entry, button and key handlers look up.
                if (ObjectType != null)
                {
                    dc.ExtendedProperties.Add(ObjectType, vallist);
                }

                if (ReadOnly == true)
                {
                    dc.ReadOnly = true;
                }
                // Rebinding makes the grid rebuild its columns from the table, new column
                // included.
                m_Flex1.DataSource = m_dt;
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ColCaption"></param>
        /// <param name="dtype"></param>
        /// <param name="ObjectType"></param>
        /// <param name="vallist"></param>
        public void AddColumn(string ColCaption, System.Type dtype, string ObjectType, object vallist)
        {
            try
            {
                // Unlike the five-argument overload, this one neither marks the column read-only
                // nor reassigns m_Flex1.DataSource.
                if (m_dt == null)
                {
                    m_dt = new DataTable();
                }
                System.Data.DataColumnCollection dcl = m_dt.Columns;
                System.Data.DataColumn dc = dcl.Add(ColCaption, dtype);
                if (ObjectType != null)
                {
                    dc.ExtendedProperties.Add(ObjectType, vallist);
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public bool RemoveColumn(int col)
        {
            bool b = true;
            try
            {
                // A null m_dt or an out-of-range index throws and is reported as false.
                System.Data.DataColumnCollection dcl = m_dt.Columns;
                dcl.RemoveAt(col);
            }
            catch (Exception)
            {
                b = false;
            }

            return b;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public bool RemoveColumn(string col)
        {
            bool b = true;
            try
            {
                // A name that is not in the table throws and gives false.
                System.Data.DataColumnCollection dcl = m_dt.Columns;
                dcl.Remove(col);
            }
            catch (Exception)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// When the row is deleted, also remove it from the userdata
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool RemoveRow(int row)
        {
            bool b = true;
            try
            {
                // The table is re-read from the grid's binding and replaces m_dt. A grid bound to
                // something else leaves m_dt null and the method returns false. Grid row r is
                // table row r−1. Delete removes a row still in the Added state outright and marks
                // any other row Deleted.
                m_dt = m_Flex1.DataSource as DataTable;
                m_dt.Rows[row - 1].Delete();
                // The user entry is removed only when it exists. Removing it shifts the later
                // entries up by one, so they stay lined up with the rows below.
                if (row - 1 < m_UserData.Count)
                {
                    m_UserData.RemoveAt(row - 1);
                }
            }
            catch (Exception)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        ///   
        /// </summary>
        /// <param name="row"></param>
        public void AddRow(Object row)
        {
            try
            {
                if (!AllowColAutoSize)
                {
                    m_Flex1.AutoResize = false;
                }

                // m_dt is reloaded from the binding, and every column is made writable and stays
                // that way.
                m_dt = m_Flex1.DataSource as DataTable;

                if (m_dt != null)
                {
                    for (int i = 0; i < m_dt.Columns.Count; i++)
                    {
                        m_dt.Columns[i].ReadOnly = false;
                    }
                }
                // A grid without a DataTable gets a new table here, which this method does not
                // bind to the grid.
                if (m_dt == null)
                {
                    m_dt = new DataTable();
                }
                if (m_dt.Rows.Count == 0)
                {
                    // row must be an object[] that fits the columns. Any other type fails the
                    // cast, and the message box shows the error.
                    m_dt.Rows.Add((object[]) row);
                }
                else
                {
                    m_dt.Rows.Add((object[]) row);
                }
                // With one header row, the grid row of the last table row equals the table's row
                // count, so four rows put the cursor on row 4.
                Row = m_dt.Rows.Count;
                adjustColumnSizes();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        public void AddControl(System.Windows.Forms.Control ctl, int row, int col)
        {
            // The control is stored with its cell. The Paint handler moves it there on each
            // repaint, but only while m_Flex1 has child controls.
            _al.Add(new HostedControl(m_Flex1, ctl, row, col));
        }

        /// <summary>
        /// 
        /// </summary>
        public string CurrentValue
        {
            set
            {
                try
                {
                    // Writes the string into the current cell. Failures, such as a value the
                    // column type rejects, are ignored.
                    if (m_Flex1.Row >= 0 &&
                        m_Flex1.Col >= 0)
                    {
                        m_Flex1[m_Flex1.Row, m_Flex1.Col] = value;
                    }
                }
                catch (Exception)
                {
                    ;
                }
            }
            get
            {
                string str = "";
                try
                {
                    // A DBNull cell is overwritten with "" in the grid itself before it is read,
                    // so reading this property changes the data.
                    if (m_Flex1[m_Flex1.Row, m_Flex1.Col] == System.DBNull.Value)
                    {
                        m_Flex1[m_Flex1.Row, m_Flex1.Col] = "";
                    }
                    // A value that is not a string fails the cast and "" is returned, so an int
                    // cell reads as "".
                    str = (string) m_Flex1[m_Flex1.Row, m_Flex1.Col];
                }
                catch (Exception)
                {
                    return str;
                }
                if (str == null)
                {
                    str = "";
                }
                return str;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _flex_SetupColumns(object sender, EventArgs e)
        {
            // Works only when sender is a C1FlexDataTree bound to an ITypedList. The list name
            // picks the matching table in m_ds.
            IBM.Data.Tools.db2vcmui.gui.C1FlexDataTree grid = sender as IBM.Data.Tools.db2vcmui.gui.C1FlexDataTree;
            if (grid == null)
            {
                return;
            }

            // get a reference to the table in the grid:
            System.ComponentModel.ITypedList list = grid.DataSource as System.ComponentModel.ITypedList;
            if (list == null)
            {
                return;
            }
            string name = list.GetListName(null);
            // A name not found in m_ds gives null, and the next line throws.
            DataTable dt = m_ds.Tables[name];

            // A "ShowColumns" string array on the table reorders, relabels and hides columns
            // through SetupColumns.
            string[] showit = dt.ExtendedProperties["ShowColumns"] as string[];

            if (showit != null)
            {
                SetupColumns(grid, showit);
            }

            // set data maps:
            foreach (C1.Win.C1FlexGrid.Column col in grid.Cols)
            {
                // A "DataMap" dictionary on a DataColumn becomes the grid column's DataMap, and
                // mapped columns are left-aligned.
                DataColumn datacol = dt.Columns[col.Name];
                if (datacol != null)
                {
                    col.DataMap = datacol.ExtendedProperties["DataMap"] as System.Collections.IDictionary;
                    if (col.DataMap != null)
                    {
                        col.TextAlign = TextAlignEnum.LeftCenter;
                    }
                }
            }

            grid.AutoSizeCols(12);
        }

        /// <summary>
        /// Setup columns and any column captions passed in the 
        /// string columns[]
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="columns"></param>
        private void SetupColumns(IBM.Data.Tools.db2vcmui.gui.C1FlexDataTree grid, string[] columns)
        {
            // Each entry has the form "name[,caption[,format]]", and entries are moved in order to
            // positions starting at the first non-fixed column. With one fixed column, the entries
            // "ID" and "AMOUNT, Total, N2" move ID to column 1 and AMOUNT to column 2 with caption
            // "Total" and format "N2"; every column from 3 on is hidden. An unknown name gives
            // null, and Move throws.
            int first = grid.Cols.Fixed;
            foreach (string text in columns)
            {
                string[] parts = text.Split(',');
                Column col = grid.Cols[parts[0].Trim()];
                col.Move(first);
                first++;
                if (parts.Length > 1)
                {
                    col.Caption = parts[1].Trim();
                }
                if (parts.Length > 2)
                {
                    col.Format = parts[2].Trim();
                }
            }
            for (int i = first; i < grid.Cols.Count; i++)
            {
                grid.Cols[i].Visible = false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="sVal"></param>
        public void SetValue(int col, int row, string sVal)
        {
            // The parameters come in (col, row) order, but the indexer takes (row, col).
            m_Flex1[row, col] = sVal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public string GetValue(int col, int row)
        {
            // DBNull becomes null. A value that is not a string throws InvalidCastException to the
            // caller.
            if (m_Flex1[row, col] == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (string) m_Flex1[row, col];
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method for automatic Layout
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (GridControlWidget));
            this._grd1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.m_Flex1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize) (this._grd1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_Flex1)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this._grd1, "_grd1");
            this._grd1.Name = "_grd1";
            // 
            // m_Flex1
            // 
            this.m_Flex1.AllowDelete = false;
            this.m_Flex1.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.m_Flex1.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
            resources.ApplyResources(this.m_Flex1, "m_Flex1");
            this.m_Flex1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.m_Flex1.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.m_Flex1.Name = "m_Flex1";
            this.m_Flex1.BeforeSelChange +=
                new C1.Win.C1FlexGrid.RangeEventHandler(this.m_Flex1_BeforeSelChange);
            this.m_Flex1.Click += new System.EventHandler(this.m_Flex1_Click);
            this.m_Flex1.Leave += new System.EventHandler(this.m_Flex1_Leave);
            this.m_Flex1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_Flex1_MouseMove);
            this.m_Flex1.CellButtonClick +=
                new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_CellButtonClick);
            this.m_Flex1.BeforeRowColChange +=
                new C1.Win.C1FlexGrid.RangeEventHandler(this.m_Flex1_BeforeRowColChange);
            this.m_Flex1.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_CellChanged);
            this.m_Flex1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_Flex1_KeyDown);
            this.m_Flex1.OwnerDrawCell +=
                new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.m_Flex1_OwnerDrawCell);
            this.m_Flex1.KeyPressEdit +=
                new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.m_Flex1_KeyPressEdit);
            this.m_Flex1.CancelAddRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_CancelAddRow);
            this.m_Flex1.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_StartEdit);
            this.m_Flex1.Validating += new System.ComponentModel.CancelEventHandler(this.m_Flex1_Validating);
            this.m_Flex1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_AfterEdit);
            this.m_Flex1.Enter += new System.EventHandler(this.m_Flex1_Enter);
            this.m_Flex1.AfterDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_AfterDeleteRow);
            this.m_Flex1.AfterRowColChange +=
                new C1.Win.C1FlexGrid.RangeEventHandler(this.m_Flex1_AfterRowColChange);
            this.m_Flex1.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.m_Flex1_ValidateEdit);
            this.m_Flex1.SelChange += new System.EventHandler(this.m_Flex1_SelChange);
            this.m_Flex1.GridError += new C1.Win.C1FlexGrid.GridErrorEventHandler(this.m_Flex1_GridError);
            this.m_Flex1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_Flex1_MouseDown);
            this.m_Flex1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_BeforeEdit);
            this.m_Flex1.GridChanged += new C1.Win.C1FlexGrid.GridChangedEventHandler(this.m_Flex1_GridChanged);
            this.m_Flex1.ComboDropDown +=
                new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_ComboDropDown);
            this.m_Flex1.EnterCell += new System.EventHandler(this.m_Flex1_EnterCell);
            this.m_Flex1.RowColChange += new System.EventHandler(this.m_Flex1_RowColChange);
            this.m_Flex1.BeforeDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_BeforeDeleteRow);
            this.m_Flex1.ComboCloseUp += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_Flex1_ComboCloseUp);
            // 
            // GridControlWidget
            // 
            this.Controls.Add(this._grd1);
            this.Controls.Add(this.m_Flex1);
            this.Name = "GridControlWidget";
            resources.ApplyResources(this, "$this");
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.m_Flex1_Paint);
            this.Enter += new System.EventHandler(this.GridControlWidget_Enter);
            ((System.ComponentModel.ISupportInitialize) (this._grd1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_Flex1)).EndInit();
            this.ResumeLayout(false);
        }

        //**********************************************************//
        //        custom events for grid control

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void GridChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void GridAfterEditEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void GridErrorEventHandler(object sender, GridErrorEventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ClickedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ValidateEditEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ValidatingGridEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void RowColChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void BeforeEditEventHandler(object sender, RowColEventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void BeforeRowColChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void AFterRowColChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void BeforeSelChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void CancelAddRowEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ComboCloseEventHandler(object sender, RowColEventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void EnterEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void LeaveEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void MouseDownEventHandler(object sender, System.Windows.Forms.MouseEventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ComboDropDownEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void SelChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void StartEditEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void KeyPressEditEventHandler(object sender, KeyPressEditEventArgs e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ButtonClickedEventHandler(object sender, GridControlWidget e);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DrawEventHandler(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e);

        /// <summary>
        /// 
        /// </summary>
        public enum COLUMN_STYLE
        {
            /// <summary>
            /// 
            /// </summary>
            Edit,
            /// <summary>
            /// 
            /// </summary>
            Combo,
            /// <summary>
            /// 
            /// </summary>
            ComboEdit,
            /// <summary>
            /// 
            /// </summary>
            Image,
            /// <summary>
            /// 
            /// </summary>
            Custom
        }

        /// <summary>
        /// 
        /// </summary>
        public enum CLEAR_OPTION
        {
            /// <summary>
            /// 
            /// </summary>
            All,
            /// <summary>
            /// 
            /// </summary>
            ContentOnly
        }

        /// <summary>
        /// 
        /// </summary>
        public enum FILE_FORMAT
        {
            /// <summary>
            /// 
            /// </summary>
            Comma = 0,
            /// <summary>
            /// 
            /// </summary>
            XML = 1
        }

        /// <summary>
        /// 
        /// </summary>
        public enum MOVE_DIRECTION
        {
            /// <summary>
            /// 
            /// </summary>
            Up = 0,
            /// <summary>
            /// 
            /// </summary>
            Down = 1
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dt"></param>
        public void MultipleChoiceFormClosed(DialogResult dr, DataTable dt)
        {
            // dt holds a bool tick in column 0 and the choice text in column 1.
            bool blnValueChanged = false;
            string joinedChoiceString = "";

            if (dt == null)
            {
                return;
            }
            // The cell is rewritten only when the dialog ended with OK and at least one row is
            // unticked. With every row ticked, the cell keeps its value.
            if (dr == DialogResult.OK)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    bool tempBool = (bool) dt.Rows[i][0];
                    if (tempBool == false)
                    {
                        blnValueChanged = true;
                        break;
                    }
                }
            }

            if (blnValueChanged)
            {
                // set the value in grid cell
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Only ticked rows are joined. Ticked rows "A" and "B" give ";A;B", and
                    // dropping the first character leaves "A;B".
                    if ((bool) dt.Rows[i][0])
                    {
                        joinedChoiceString += ";" + dt.Rows[i][1];
                    }
                }
                // With nothing ticked, the joined string is empty and the cell is left unchanged
                // as well.
                if (joinedChoiceString.Length > 0)
                {
                    joinedChoiceString = joinedChoiceString.Substring(1, joinedChoiceString.Length - 1);
                    this.SetValue(this.Col, this.Row, joinedChoiceString);
                }
            }

            // The table is stored as the current row's user data whatever the dialog result, so
            // the next button click on a DataTable column reopens it with these ticks.
            this.UserData(this.Row, dt);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_CellButtonClick(object sender, RowColEventArgs e)
        {
            // A click while the drop-down is visible only closes it.
            if (f != null && f.Visible == true)
            {
                f.Close();
                return;
            }
            object obj = null;
            // Grid column c reads DataTable column c−1. A "MultiChoice" string array opens a
            // drop-down of those choices and is checked before "DataTable".
            if (m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties != null)
            {
                obj = m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["MultiChoice"];
                if (obj != null)
                {
                    f = new MultiColumnDropDown(m_Flex1, e.Row, e.Col, (string[]) obj, 10);
                    f.Show();
                    return;
                }
            }

            DataTable dttemp = null;
            if (m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties != null)
            {
                dttemp = m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["DataTable"] as DataTable;
                if (dttemp != null)
                {
                    if (f != null && f.Visible == true)
                    {
                        f.Close();
                    }
                    DataTable tempTABLE = null;
                    try
                    {
                        // A table stored for this row by an earlier MultipleChoiceFormClosed call
                        // replaces the column's default, so earlier ticks come back. A row without
                        // one uses the column's table.
                        tempTABLE = this.UserData(Row) as DataTable;
                    }
                    catch
                    {
                        ;
                    }
                    if (tempTABLE != null)
                    {
                        dttemp = tempTABLE;
                    }
                    f = new MultiColumnDropDown(m_Flex1, e.Row, e.Col, dttemp, 10);
                    f.grd = this;
                    f.Show(); 
                    return;
                }
            }

            try
            {
                // When neither property is set, ButtonClicked is raised with the widget as both
                // sender and argument; subscriber exceptions are dropped.
                if (this.ButtonClicked != null)
                    this.ButtonClicked(this, this);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private string convertToComboList(System.Collections.SortedList y)
        {
            System.Collections.SortedList sl = null;
            // An empty list gives "|".
            if (y.Count == 0)
            {
                return ("|");
            }
            object obj = y.GetByIndex(0);
            // When the first value is itself a SortedList, y is read as one list per data row, and
            // entry Row−1 is taken by position. The test compares the type name, so only
            // SortedList itself counts, not types derived from it.
            if (obj.GetType().Name.Equals("SortedList"))
            {
                sl = (System.Collections.SortedList) y.GetByIndex(m_Flex1.Row - 1);
            }
            else
            {
                sl = y;
            }
            if (sl == null)
            {
                return "|";
            }
            string tempString = "";
            for (int i = 0; i < sl.Count; i++)
            {
                // Each value is followed by "|", so the values "A" and "B" give "A|B|". Values
                // come in the list's key order.
                tempString = tempString + sl.GetByIndex(i).ToString() + "|";
            }
            return (tempString);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private string convertToComboList(System.Collections.ArrayList y)
        {
            System.Collections.ArrayList sl = null;
            // An empty list gives "|", as in the SortedList overload.
            if (y.Count == 0)
            {
                return ("|");
            }
            object obj = y[0];
            // When the first element is a SortedList, each data row has its own list, and row r
            // uses entry r-1.
            if (obj.GetType().Name.Equals("SortedList"))
            {
                System.Collections.SortedList rowList = y[m_Flex1.Row - 1] as System.Collections.SortedList;
                return rowList == null ? "|" : convertToComboList(rowList);
            }
            else
            {
                sl = y;
            }
            if (sl == null)
            {
                return "|";
            }
            string tempString = "";
            for (int i = 0; i < sl.Count; i++)
            {
                // Elements are joined by their ToString, so 1 and 2 give "1|2|".
                tempString = tempString + sl[i].ToString() + "|";
            }
            return (tempString);
        }

        /// <summary>
        /// 
        /// </summary>
        public void SetFocus()
        {
            // When both grids are visible, _grd1 is focused last and keeps the focus.
            if (m_Flex1.Visible)
            {
                m_Flex1.Focus();
            }
            if (_grd1.Visible)
            {
                _grd1.Focus();
            }
        }


        //********************************************** //
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flex_SetupEditor(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            m_Flex1.Editor.Text = m_Flex1.Clip;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_EnterCell(object sender, System.EventArgs e)
        {
            object obj = null;
            try
            {
                // Subscribers run before the style work below, so a style a subscriber sets for
                // this column can be replaced.
                if (this.GridEnterCell != null)
                {
                    this.GridEnterCell(sender, e);
                }
                // Without a table there are no extended properties to read.
                if (m_dt == null)
                {
                    return;
                }

                if (m_Flex1.Row >= 0 && m_Flex1.Col >= 0)
                {
                    C1.Win.C1FlexGrid.CellRange cr = m_Flex1.GetCellRange(m_Flex1.Row, m_Flex1.Col);


                    // In column 0 the index is −1 and throws. The catch drops the exception, so
                    // the record column never gets a style here.
                    if (m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties != null)
                    {
                        // "Edit", "MultiChoice" and "DataTable" all give the whole column the same
                        // button style, and the combo checks below can change it.
                        obj = m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["Edit"];
                        if (obj != null)
                        {
                            // add the edit button here
                            m_Flex1.Cols[m_Flex1.Col].Style = m_StyleEdit;
                        }
                        obj = m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["MultiChoice"];
                        if (obj != null)
                        {
                            // add the multichoice button here
                            m_Flex1.Cols[m_Flex1.Col].Style = m_StyleEdit;
                        }
                        obj = m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["DataTable"];

                        if (obj != null)
                        {
                            // add the datatable button here
                            m_Flex1.Cols[m_Flex1.Col].Style = m_StyleEdit;
                        }


                        // "Combo" sets the style on this cell only, fills the shared ComboList
                        // from an ArrayList or SortedList, and returns, so "ComboEdit" is not
                        // checked. A value of any other type leaves the ComboList computed for the
                        // previous combo cell.
                        obj = m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["Combo"];
                        if (obj != null)
                        {
                            // add the combo list here
                            if (obj.GetType().Name == "ArrayList")
                            {
                                m_StyleCombo.ComboList = convertToComboList((System.Collections.ArrayList) obj);
                            }
                            if (obj.GetType().Name == "SortedList")
                            {
                                m_StyleCombo.ComboList = convertToComboList((System.Collections.SortedList) obj);
                            }

                            cr.Style = m_StyleCombo;
                            return;
                        }

                        // "ComboEdit" differs from "Combo" by a leading "|" on the list and by
                        // setting the style on the whole column.
                        obj = m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["ComboEdit"];
                        if (obj != null)
                        {
                            string s = "";
                            if (obj.GetType().Name == "ArrayList")
                            {
                                s = convertToComboList((System.Collections.ArrayList) obj);
                            }
                            if (obj.GetType().Name == "SortedList")
                            {
                                s = convertToComboList((System.Collections.SortedList) obj);
                            }
                            m_StyleCombo.ComboList = "|" + s;
                            m_Flex1.Cols[m_Flex1.Col].Style = m_StyleCombo;
                        }
                    }
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseDown is passed on as GridMouseDown; subscriber exceptions are dropped, as in
            // most handlers below.
            if (this.GridMouseDown == null)
            {
                return;
            }
            try
            {
                this.GridMouseDown(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_ComboCloseUp(object sender, RowColEventArgs e)
        {
            // The editor text is copied into the current cell only when GridComboClose has a
            // subscriber. Without one, this handler does nothing.
            if (this.GridComboClose == null)
            {
                return;
            }
            try
            {
                CurrentValue = m_Flex1.Editor.Text;
                this.GridComboClose(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_RowColChange(object sender, System.EventArgs e)
        {
            // RowColChange is passed on unchanged as GridRowColChange.
            if (this.GridRowColChange == null)
            {
                return;
            }
            try
            {
                this.GridRowColChange(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_ComboDropDown(object sender, RowColEventArgs e)
        {
            // here we can add the dynamically loaded drop down items.

            //And, if you need dynamic combo lists (e.g. drop-down lists that change during the
            //application based on the current context), then you can hook the ComboDropDown
            //event. When this event occurs, set the ComboList property of the current cell/column
            //to something that reflects the new conditions.

            //In response to the StartEdit event, they could set Grid.Editor.ComboList if they need
            //special handling there as well.

            if (this.GridComboDropDown == null)
            {
                return;
            }
            try
            {
                this.GridComboDropDown(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileFormat"></param>
        public void SaveToFile(string fileName, FILE_FORMAT fileFormat)
        {
            try
            {
                // Comma saves the grid's cell contents as comma-separated text through C1FlexGrid.
                // XML writes the DataSource table together with its schema, and that read of
                // DataSource creates an empty "TABLE1" when none exists.
                if (fileFormat == FILE_FORMAT.Comma)
                {
                    m_Flex1.SaveGrid(fileName, FileFormatEnum.TextComma);
                }
                if (fileFormat == FILE_FORMAT.XML)
                {

                    this.DataSource.WriteXml(fileName, XmlWriteMode.WriteSchema);
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fileFormat"></param>
        /// <param name="fileName"></param>
        public void LoadFromFile(string fileName, FILE_FORMAT fileFormat)
        {
            try
            {
                // Comma loads the file into the grid's cells, not into m_dt.
                if (fileFormat == FILE_FORMAT.Comma)
                {
                    m_Flex1.LoadGrid(fileName, FileFormatEnum.TextComma);
                }
                if (fileFormat == FILE_FORMAT.XML)
                {
                    // XML clears everything first. ClearAll leaves a fresh, unbound "TABLE1" that
                    // ReadXml fills, and that table is then bound explicitly.
                    this.ClearAll();
                    this.DataSource.ReadXml(fileName);

                    m_Flex1.DataSource = this.DataSource;
                    this.Refresh();
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="irow"></param>
        public void GotoRow(int irow)
        {
            try
            {
                //Go to first row and set focus and scroll into view.
                int curRow = irow;
                // Scrolling puts the target row's top at the first scrollable row, just below the
                // fixed and frozen rows. Example: a target top of 200 and a first scrollable top
                // of 20 give scrollAmount 180 and ScrollPosition (0, −180), since the position is
                // given as a negative offset. An index outside the rows throws and is dropped.
                int lastFixedRow = m_Flex1.Rows.Fixed + m_Flex1.Rows.Frozen;

                int scrollAmount = m_Flex1.Rows[curRow].Top - m_Flex1.Rows[lastFixedRow].Top;
                m_Flex1.ScrollPosition = new Point(0, -scrollAmount);
                m_Flex1.Row = curRow;
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string ToXml()
        {
            string retXML = "";
            // The XML goes to result.xml in the TEMP directory and is read back; each call
            // overwrites that file. SaveToFile shows its own message on a write error, after which
            // loading fails and "" is returned.
            string tempDir = Environment.GetEnvironmentVariable("TEMP");

            try
            {
                this.SaveToFile(tempDir + @"\result.xml", FILE_FORMAT.XML);
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                // With no resolver, references in the file are not resolved while it loads.
                xDoc.XmlResolver = null;
                xDoc.Load(tempDir + @"\result.xml");
                retXML = xDoc.InnerXml;
            }
            catch (Exception)
            {
            }

            return (retXML);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xml"></param>
        public void FromXML(string xml)
        {

        }

        /// <summary>
        /// 
        /// </summary>
        public C1FlexGrid Grid
        {
            // Returns the outer grid, m_Flex1, whereas InnerGrid returns the current section grid.
            get { return m_Flex1; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="where"></param>
        public void NewRow(int where)
        {
            try
            {
                // Inserts a row at the given index. An invalid index is ignored.
                m_Flex1.Rows.Insert(where);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Inserts before the last row rather than after it: with 6 rows, the new row goes to index
        /// 5 and the old last row becomes row 6. An empty grid gives −1, and the error is dropped.
        /// </summary>
        public void NewRow()
        {
            try
            {
                m_Flex1.Rows.Insert(m_Flex1.Rows.Count - 1);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_Enter(object sender, System.EventArgs e)
        {
            // Entering the grid raises GridEnterCell, the same event EnterCell raises, and then
            // selects the first non-fixed cell. With no subscriber, neither step happens.
            if (this.GridEnterCell == null)
            {
                return;
            }
            try
            {
                this.GridEnterCell(sender, e);
                m_Flex1.Select(m_Flex1.Rows.Fixed, m_Flex1.Cols.Fixed);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_Leave(object sender, System.EventArgs e)
        {
            // The highlight mode is reset on every leave, before the subscriber check.
            m_Flex1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            if (this.GridLeaveCell == null)
            {
                return;
            }
            try
            {
                this.GridLeaveCell(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_BeforeRowColChange(object sender, RangeEventArgs e)
        {
            // The RangeEventArgs goes out typed as EventArgs, so a subscriber must cast it to
            // reach the range or Cancel.
            if (this.GridBeforeRowColChange == null)
            {
                return;
            }
            try
            {
                this.GridBeforeRowColChange(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // As with the row/column change, the RangeEventArgs is passed as plain EventArgs.
            if (this.GridBeforeSelChange == null)
            {
                return;
            }
            try
            {
                this.GridBeforeSelChange(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_CancelAddRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The RowColEventArgs goes out as EventArgs to GridCancelAddRow subscribers.
            if (this.GridCancelAddRow == null)
            {
                return;
            }
            try
            {
                this.GridCancelAddRow(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_GridChanged(object sender, C1.Win.C1FlexGrid.GridChangedEventArgs e)
        {
            // The GridChangedEventArgs is passed through as EventArgs.
            if (this.GridChangedCallBack == null)
            {
                return;
            }
            try
            {
                this.GridChangedCallBack(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_GridError(object sender, C1.Win.C1FlexGrid.GridErrorEventArgs e)
        {
            // GridError is passed on with its own GridErrorEventArgs type.
            if (this.GridErrorCallBack == null)
            {
                return;
            }
            try
            {
                this.GridErrorCallBack(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_SelChange(object sender, EventArgs e)
        {
            // SelChange is passed on unchanged as GridSelChange.
            if (this.GridSelChange == null)
            {
                return;
            }
            try
            {
                this.GridSelChange(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // GridStartEdit is declared with SelChangeEventHandler, so the RowColEventArgs reaches
            // subscribers typed as EventArgs.
            if (this.GridStartEdit == null)
            {
                return;
            }
            try
            {
                this.GridStartEdit(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Edited value in the cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // DisableValidation skips both the type checks and the GridValidateEdit event.
            if (this.DisableValidation)
            {
                return;
            }

            // The message text carries "%1", which is replaced with the type name of the failing
            // check.
            string sMsg = CNLS.loadString("MSG_DATAVIEW_ERROR");

            try
            {
                string myVal = "";

                // Bool columns, or a grid without an editor, return before the GridValidateEdit
                // event is raised.
                if (m_Flex1.Cols[e.Col].DataType == typeof (bool) || m_Flex1.Editor == null)
                {
                    return;
                }
                myVal = m_Flex1.Editor.Text;

                //For datetime field, so that when there is invalid datetime entered then it will leave the code and does not allow users to change datatime field
                if (m_Flex1.Cols[e.Col].DataType == typeof (DateTime) && myVal.Trim().Length > 0 &&
                    !myVal.ToUpperInvariant().Equals("NULL"))
                {
                    sMsg = sMsg.Replace("%1", "DateTime");
                    // Parsing throws on bad input; the catch below shows the message and cancels
                    // the edit. Blank input and "NULL" are not parsed here.
                    DateTime.Parse(myVal);
                    // A date that parses is written back as the Clip text.
                    m_Flex1.Clip = myVal;
                }

                // "NULL" in any letter case stores DBNull in the cell and clears the editor, then
                // returns without type checks or the GridValidateEdit event.
                if (myVal.ToUpperInvariant().Equals("NULL"))
                {
                    m_Flex1[e.Row, e.Col] = System.DBNull.Value;
                    try
                    {
                        m_Flex1.Editor.Text = null;
                    }
                    catch (Exception)
                    {
                        ;
                    }

                    return;
                }


                // Blank text is not parsed. Every check whose type matches the column runs, and
                // parsing uses the current culture. Example: "70000" in an Int16 column overflows
                // Int16.Parse, the message names SmallInt, and the edit is cancelled.
                if (myVal.Trim().Length > 0)
                {
                    // do the data validation here,
                    // other wise user did not get the signal when he copied 
                    // "the name" in a cell that is integer
                    if (m_Flex1.Cols[e.Col].DataType == typeof (int))
                    {
                        sMsg = sMsg.Replace("%1", "Integer");
                        int.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (System.Int16))
                    {
                        sMsg = sMsg.Replace("%1", "SmallInt");
                        Int16.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (Int32))
                    {
                        sMsg = sMsg.Replace("%1", "Integer");
                        Int32.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (Int64))
                    {
                        sMsg = sMsg.Replace("%1", "Integer");
                        Int64.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (long))
                    {
                        sMsg = sMsg.Replace("%1", "Long");
                        long.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (double))
                    {
                        sMsg = sMsg.Replace("%1", "Double");
                        double.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (decimal))
                    {
                        sMsg = sMsg.Replace("%1", "Decimal");
                        double.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (Single))
                    {
                        sMsg = sMsg.Replace("%1", "Float");
                        Single.Parse(myVal);
                    }

                    if (m_Flex1.Cols[e.Col].DataType == typeof (Single))
                    {
                        sMsg = sMsg.Replace("%1", "Single");
                        Single.Parse(myVal);
                    }
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(sMsg, CNLS.loadString("DATA_VIEW_ERROR"));
                e.Cancel = true;
            }

            // The event is raised after a failed check too, so subscribers receive e with Cancel
            // already set.
            if (this.GridValidateEdit == null)
            {
                return;
            }

            try
            {
                this.GridValidateEdit(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The CancelEventArgs is passed as EventArgs, so a subscriber casts it to cancel.
            if (this.GridValidating == null)
            {
                return;
            }

            try
            {
                this.GridValidating(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_Click(object sender, EventArgs e)
        {
            // Click is passed on unchanged as Clicked.
            if (this.Clicked == null)
            {
                return;
            }
            try
            {
                this.Clicked(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_BeforeEdit(object sender, RowColEventArgs e)
        {
            // BeforeEdit is passed on with its RowColEventArgs type kept.
            if (this.GridBeforeEdit == null)
            {
                return;
            }
            try
            {
                this.GridBeforeEdit(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
        {
            return new GridAccessibleObject(this);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_Paint(object sender,
                                   System.Windows.Forms.PaintEventArgs e)
        {
            // Setting UpdateHostedControl suspends repositioning. This handler serves both the
            // widget's Paint and, once SetupGridForMultipleResult has run, m_Flex1's Paint.
            // Nothing is moved while m_Flex1 itself has no child controls, even if _al has
            // entries.
            if (UpdateHostedControl)
            {
                return;
            }
            if (m_Flex1.Controls.Count == 0)
            {
                return;
            }
            foreach (IBM.Data.Tools.Widgets.HostedControl hc in _al)
            {
                hc.UpdatePosition();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // OwnerDrawCell fires once DrawMode is OwnerDraw, which SetupGridForMultipleResult
            // sets.
            if (this.GridDrawColumnImage == null)
            {
                return;
            }
            try
            {
                this.GridDrawColumnImage(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_CellChanged(object sender, RowColEventArgs e)
        {
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // AfterRowColChange is passed on as GridAfterRowColChange.
            if (this.GridAfterRowColChange == null)
            {
                return;
            }
            try
            {
                this.GridAfterRowColChange(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _grd1_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Unlike the other handlers, there is no try here, so a subscriber's exception leaves
            // the grid's AfterEdit event.
            if (this.GridAfterEdit != null)
            {
                this.GridAfterEdit(sender, e);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_MouseMove(object sender,
                                       System.Windows.Forms.MouseEventArgs e)
        {
            m_Flex1.HitTest(e.X, e.Y);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_AfterDeleteRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_BeforeDeleteRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // The current row's user object is removed before the grid deletes the row, which
                // keeps the later entries aligned. A missing entry throws and is ignored.
                m_UserData.RemoveAt(m_Flex1.Row - 1);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridControlWidget_Enter(object sender, System.EventArgs e)
        {
            // Focus entering the widget is passed on to m_Flex1.
            m_Flex1.Focus();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Return in a column with an "Edit" property runs the cell-button path as if the
                // button had been clicked, then returns. Backspace in a DateTime column sets the
                // cell to DBNull. A null m_dt, or column 0, throws and is dropped.
                if (e.KeyCode.Equals(System.Windows.Forms.Keys.Return))
                {
                    object obj =
                        m_dt.Columns[m_Flex1.Col - 1].ExtendedProperties["Edit"];

                    if (obj != null)
                    {
                        C1.Win.C1FlexGrid.RowColEventArgs ea1 =
                            new RowColEventArgs(m_Flex1.Row, m_Flex1.Col);
                        m_Flex1_CellButtonClick(this, ea1);
                        return;
                    }
                }
                if (e.KeyCode.Equals(System.Windows.Forms.Keys.Back))
                {
                    if (m_Flex1.Cols[m_Flex1.Col].DataType == typeof (DateTime))
                    {
                        m_Flex1[m_Flex1.Row, m_Flex1.Col] = DBNull.Value;
                    }
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Flex1_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e)
        {
            // KeyPressEdit is passed on as GridBKeyPressEdit.
            if (this.GridBKeyPressEdit == null)
            {
                return;
            }
            try
            {
                this.GridBKeyPressEdit(sender, e);
            }
            catch (Exception)
            {
                ;
            }
        }

		/// <summary>
		/// Copies the values into the given row; read-only columns are skipped
		/// so that data can be entered in the other fields.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="dataArray"></param>
		public void SetItemArray(int rowIndex, object[] dataArray)
		{
			try
			{
				// Each read of DataSource here re-applies the blob and DateTime steps. rowIndex is
				// a DataTable row index starting at 0, not a grid row. A length mismatch is traced
				// and nothing is written.
				int sourceColumnCount = this.DataSource.Columns.Count;
				if (sourceColumnCount != dataArray.Length)
				{
					IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceError, "Error in setItemArray: column count is not equal to num of items in the array");
					IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(298, 1, "Error in setItemArray: column count is not equal to num of items in the array");
					return;
				}

				for (int i = 0; i < dataArray.Length; i++)
				{
					if(!this.DataSource.Columns[i].ReadOnly)
						this.DataSource.Rows[rowIndex][i] = dataArray[i];
				}
			}
			catch (Exception exc)
			{
				// Errors after the length check, such as a bad rowIndex or a value the column type
				// rejects, are traced with their stack trace. Values written before the failure
				// stay.
				IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.DataViewDesigner).TraceError, exc.StackTrace);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(298, 2, exc.StackTrace);
			}
		}
	}
}
