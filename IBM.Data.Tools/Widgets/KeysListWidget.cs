using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// A list of objects (keys, indexes, triggers, packages...) in a grid, with the properties of
    /// the selected one beside it and buttons that add, remove and move rows. The owner keeps each
    /// row's property object as the row's user data and does the work in its handlers: the widget
    /// asks it to add a row (OnAddGridRowHandler), tells it before and after a row is removed,
    /// before and after a row moves, when the selection goes from row gridPrevIndex to row
    /// gridCurIndex (OnUpdatePropertyHandler: write the row left back and show the new one), and
    /// when a property was edited (OnUpdateGridHandler: rewrite row gridCurIndex from it). Grid
    /// rows are counted with the header row, so data row i is grid row i + 1.
    /// </summary>
    public class KeysListWidget : IBMVSWidgetManager
    {
        public delegate void UpdateGridEventHandler(object sender, EventArgs e);
        public delegate void UpdatePropertyEventHandler(object sender, EventArgs e);
        public delegate void AddGridRowEventHandler();
        public delegate void RemoveGridRowEventHandler();
        public delegate void AfterRemoveGridRowEventHandler();
        public delegate void BeforeMoveUpGridRowHandler();
        public delegate void BeforeMoveDownGridRowHandler();
        public delegate void MoveUpEventHandler(object sender, GridControlWidget grid);
        public delegate void MoveDownEventHandler(object sender, GridControlWidget grid);
        public delegate void OnGridComboCloseEventHandler(object sender, EventArgs e);

        public event UpdateGridEventHandler OnUpdateGridHandler;
        public event UpdatePropertyEventHandler OnUpdatePropertyHandler;
        public event AddGridRowEventHandler OnAddGridRowHandler;
        public event RemoveGridRowEventHandler OnRemoveGridRowHandler;
        public event AfterRemoveGridRowEventHandler OnAfterRemoveGridRowHandler;
        public event BeforeMoveUpGridRowHandler OnBeforeMoveUpGridRowHandler;
        public event BeforeMoveDownGridRowHandler OnBeforeMoveDownGridRowHandler;
        public event MoveUpEventHandler MoveUpButtonClicked;
        public event MoveDownEventHandler MoveDownButtonClicked;
        public event OnGridComboCloseEventHandler OnGridComboClose;

        /// <summary>
        /// The rows of the grid when it holds no object: the header row.
        /// </summary>
        public int DEFAULT_NUM_ROWS = 1;

        /// <summary>
        /// The grid row selected, and the one selected before it.
        /// </summary>
        public int gridCurIndex;
        public int gridPrevIndex;

        public TableLayoutPanel tableLayoutPanel1;
        public GridControlWidget gridKeys;
        public PropertyControlWidget propertyKeys;
        public Button btnAdd;
        public Button btnRemove;
        public Button btnUp;
        public Button btnDown;
        private Label m_gridLabel;
        private Label m_propertiesLabel;
        private FlowLayoutPanel m_buttonsPanel;

        public KeysListWidget()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            gridKeys = new GridControlWidget();
            propertyKeys = new PropertyControlWidget();
            btnAdd = new Button();
            btnRemove = new Button();
            btnUp = new Button();
            btnDown = new Button();
            m_gridLabel = new Label();
            m_propertiesLabel = new Label();
            m_buttonsPanel = new FlowLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Controls.Add(m_gridLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(m_propertiesLabel, 2, 0);
            tableLayoutPanel1.Controls.Add(gridKeys, 0, 1);
            tableLayoutPanel1.Controls.Add(m_buttonsPanel, 1, 1);
            tableLayoutPanel1.Controls.Add(propertyKeys, 2, 1);

            m_gridLabel.Dock = DockStyle.Fill;
            m_propertiesLabel.Dock = DockStyle.Fill;
            gridKeys.Dock = DockStyle.Fill;
            gridKeys.Name = "gridKeys";
            propertyKeys.Dock = DockStyle.Fill;
            propertyKeys.Name = "propertyKeys";

            m_buttonsPanel.FlowDirection = FlowDirection.TopDown;
            m_buttonsPanel.Dock = DockStyle.Fill;
            m_buttonsPanel.Controls.AddRange(new Control[] { btnAdd, btnRemove, btnUp, btnDown });
            SetUpTheButton(btnAdd, "btnAdd", OLEDBColumnMappingWidget.Plus, "Add");
            SetUpTheButton(btnRemove, "btnRemove", OLEDBColumnMappingWidget.Minus, "Remove");
            SetUpTheButton(btnUp, "btnUp", OLEDBColumnMappingWidget.UpArrow, "Move up");
            SetUpTheButton(btnDown, "btnDown", OLEDBColumnMappingWidget.DownArrow, "Move down");
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnRemove.Click += new EventHandler(btnRemove_Click);
            btnUp.Click += new EventHandler(btnUp_Click);
            btnDown.Click += new EventHandler(btnDown_Click);

            gridKeys.GridAfterRowColChange += new GridControlWidget.AFterRowColChangeEventHandler(gridKeys_AfterRowColChange);
            gridKeys.GridComboClose += new GridControlWidget.ComboCloseEventHandler(gridKeys_ComboClose);
            propertyKeys.SelectedItemValueChanged += new PropertyControlWidget.SelectValueEventHandler(propertyKeys_SelectedItemValueChanged);

            Controls.Add(tableLayoutPanel1);
            Name = "KeysListWidget";
            Size = new Size(560, 240);
            tableLayoutPanel1.ResumeLayout(false);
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

        /// <summary>
        /// The text above the grid.
        /// </summary>
        public string GridDescription
        {
            get { return m_gridLabel.Text; }
            set { m_gridLabel.Text = value; }
        }

        /// <summary>
        /// The text above the properties.
        /// </summary>
        public string PropertiesDescription
        {
            get { return m_propertiesLabel.Text; }
            set { m_propertiesLabel.Text = value; }
        }

        /// <summary>
        /// The columns of a list of named, typed objects: a name and a type.
        /// </summary>
        public DataTable DefineGridColumns()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Type", typeof(string));
            return dt;
        }

        /// <summary>
        /// Shows the columns of the table given (its rows, if any, too).
        /// </summary>
        public void SetGridColumnsDefinition(DataTable columns)
        {
            gridKeys.DataSource = columns;
            // With no row selected the grid answers -1; the index stays on the first data row.
            gridCurIndex = gridPrevIndex = Math.Max(gridKeys.Row, DEFAULT_NUM_ROWS);
            EnableTheButtons();
        }

        /// <summary>
        /// Makes the grid a plain list of names: one column, no header caption.
        /// </summary>
        public void SetGridAsListBox()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            SetGridColumnsDefinition(dt);
            gridKeys.ColumnHeader = false;
        }

        public void ShowUpAndDownButtons(bool show)
        {
            btnUp.Visible = show;
            btnDown.Visible = show;
        }

        /// <summary>
        /// Removes the grid row index, telling the owner before (while the row and its user data
        /// are still there) and after, then shows the row selected in its place.
        /// </summary>
        public void RemoveGridRow(int index, object sender, EventArgs e)
        {
            if (index < DEFAULT_NUM_ROWS || gridKeys.Rows <= DEFAULT_NUM_ROWS)
                return;
            if (OnRemoveGridRowHandler != null)
                OnRemoveGridRowHandler();
            gridKeys.RemoveRow(index);
            if (OnAfterRemoveGridRowHandler != null)
                OnAfterRemoveGridRowHandler();
            gridPrevIndex = gridCurIndex = Math.Max(gridKeys.Row, DEFAULT_NUM_ROWS);
            if (gridKeys.Rows <= DEFAULT_NUM_ROWS)
                propertyKeys.PropertyClass = null;
            else if (OnUpdatePropertyHandler != null)
                OnUpdatePropertyHandler(this, e);
            EnableTheButtons();
        }

        private void EnableTheButtons()
        {
            bool hasRows = gridKeys.Rows > DEFAULT_NUM_ROWS;
            btnRemove.Enabled = hasRows;
            btnUp.Enabled = hasRows;
            btnDown.Enabled = hasRows;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (OnAddGridRowHandler != null)
                OnAddGridRowHandler();
            gridPrevIndex = gridCurIndex = gridKeys.Row;
            EnableTheButtons();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveGridRow(gridKeys.Row, sender, e);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (gridKeys.Row <= DEFAULT_NUM_ROWS)
                return;
            if (OnBeforeMoveUpGridRowHandler != null)
                OnBeforeMoveUpGridRowHandler();
            gridKeys.MoveRow(GridControlWidget.MOVE_DIRECTION.Up);
            gridPrevIndex = gridCurIndex = gridKeys.Row;
            if (MoveUpButtonClicked != null)
                MoveUpButtonClicked(this, gridKeys);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (gridKeys.Row >= gridKeys.Rows - 1)
                return;
            if (OnBeforeMoveDownGridRowHandler != null)
                OnBeforeMoveDownGridRowHandler();
            gridKeys.MoveRow(GridControlWidget.MOVE_DIRECTION.Down);
            gridPrevIndex = gridCurIndex = gridKeys.Row;
            if (MoveDownButtonClicked != null)
                MoveDownButtonClicked(this, gridKeys);
        }

        /// <summary>
        /// Another row is selected: the owner writes the row left back and shows the new one.
        /// </summary>
        private void gridKeys_AfterRowColChange(object sender, EventArgs e)
        {
            int row = gridKeys.Row;
            if (row == gridCurIndex || row < DEFAULT_NUM_ROWS)
                return;
            gridPrevIndex = gridCurIndex;
            gridCurIndex = row;
            if (OnUpdatePropertyHandler != null)
                OnUpdatePropertyHandler(this, e);
        }

        private void gridKeys_ComboClose(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (OnGridComboClose != null)
                OnGridComboClose(this, e);
        }

        /// <summary>
        /// A property of the selected row's object was edited: the owner rewrites the row.
        /// </summary>
        private void propertyKeys_SelectedItemValueChanged(object sender, EventArgs e)
        {
            gridCurIndex = gridKeys.Row;
            if (OnUpdateGridHandler != null)
                OnUpdateGridHandler(this, e);
        }

        public override void Accesselize()
        {
            gridKeys.AccessibleName = GridDescription;
            gridKeys.AccessibleDescription = GridDescription;
            propertyKeys.AccessibleName = PropertiesDescription;
            propertyKeys.AccessibleDescription = PropertiesDescription;
        }
    }
}
