using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// The privileges of an object: a grid of identifiers (users and groups) and, beside it, a
    /// grid of the privileges of the selected identifier. The owner keeps each identifier row's
    /// privileges table as the row's user data; the widget shows that table when the row is
    /// selected. The owner does the work in its handlers: adding a row (OnAddGridRowHandler),
    /// before a row is removed (OnRemoveGridRowHandler, while the row is still there), and
    /// setting every privilege of the shown table to grant, revoke or allow. Grid rows are counted
    /// with the header row, so data row i is grid row i + 1.
    /// </summary>
    public class PrivilegesWidget : IBMVSWidgetManager
    {
        public delegate void AddGridRowEventHandler();
        public delegate void RemoveGridRowEventHandler();
        public delegate void GrantAllButtonClickEventHandler(object sender, EventArgs e);
        public delegate void RevokeAllButtonClickEventHandler(object sender, EventArgs e);
        public delegate void AllowAllButtonClickEventHandler(object sender, EventArgs e);

        public event AddGridRowEventHandler OnAddGridRowHandler;
        public event RemoveGridRowEventHandler OnRemoveGridRowHandler;
        public event GrantAllButtonClickEventHandler OnGrantAllBtnClickHandler;
        public event RevokeAllButtonClickEventHandler OnRevokeAllBtnClickHandler;
        public event AllowAllButtonClickEventHandler OnAllowAllBtnClickHandler;

        public GridControlWidget IdentifierGrid;
        public GridControlWidget PrivilegesGrid;
        public Button btnAdd;
        public Button btnRemove;
        public Button btnGrantAll;
        public Button btnRevokeAll;
        public Button btnAllowAll;
        private Label m_identifierLabel;
        private Label m_privilegesLabel;
        private TableLayoutPanel m_layout;
        private FlowLayoutPanel m_identifierButtonsPanel;
        private FlowLayoutPanel m_privilegesButtonsPanel;

        public PrivilegesWidget()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_layout = new TableLayoutPanel();
            IdentifierGrid = new GridControlWidget();
            PrivilegesGrid = new GridControlWidget();
            btnAdd = new Button();
            btnRemove = new Button();
            btnGrantAll = new Button();
            btnRevokeAll = new Button();
            btnAllowAll = new Button();
            m_identifierLabel = new Label();
            m_privilegesLabel = new Label();
            m_identifierButtonsPanel = new FlowLayoutPanel();
            m_privilegesButtonsPanel = new FlowLayoutPanel();
            m_layout.SuspendLayout();
            SuspendLayout();

            m_layout.ColumnCount = 2;
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_layout.RowCount = 3;
            m_layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            m_layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            m_layout.Dock = DockStyle.Fill;
            m_layout.Name = "m_layout";
            m_layout.Controls.Add(m_identifierLabel, 0, 0);
            m_layout.Controls.Add(m_privilegesLabel, 1, 0);
            m_layout.Controls.Add(IdentifierGrid, 0, 1);
            m_layout.Controls.Add(PrivilegesGrid, 1, 1);
            m_layout.Controls.Add(m_identifierButtonsPanel, 0, 2);
            m_layout.Controls.Add(m_privilegesButtonsPanel, 1, 2);

            m_identifierLabel.Dock = DockStyle.Fill;
            m_privilegesLabel.Dock = DockStyle.Fill;
            IdentifierGrid.Dock = DockStyle.Fill;
            IdentifierGrid.Name = "IdentifierGrid";
            PrivilegesGrid.Dock = DockStyle.Fill;
            PrivilegesGrid.Name = "PrivilegesGrid";

            m_identifierButtonsPanel.Dock = DockStyle.Fill;
            m_identifierButtonsPanel.Controls.AddRange(new Control[] { btnAdd, btnRemove });
            m_privilegesButtonsPanel.Dock = DockStyle.Fill;
            m_privilegesButtonsPanel.Controls.AddRange(new Control[] { btnGrantAll, btnRevokeAll, btnAllowAll });
            SetUpTheButton(btnAdd, "btnAdd", OLEDBColumnMappingWidget.Plus, null, "Add");
            SetUpTheButton(btnRemove, "btnRemove", OLEDBColumnMappingWidget.Minus, null, "Remove");
            SetUpTheButton(btnGrantAll, "btnGrantAll", null, "Grant All", "Grant all");
            SetUpTheButton(btnRevokeAll, "btnRevokeAll", null, "Revoke All", "Revoke all");
            SetUpTheButton(btnAllowAll, "btnAllowAll", null, "Allow All", "Allow all");
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnRemove.Click += new EventHandler(btnRemove_Click);
            btnGrantAll.Click += new EventHandler(btnGrantAll_Click);
            btnRevokeAll.Click += new EventHandler(btnRevokeAll_Click);
            btnAllowAll.Click += new EventHandler(btnAllowAll_Click);

            IdentifierGrid.GridAfterRowColChange += new GridControlWidget.AFterRowColChangeEventHandler(IdentifierGrid_AfterRowColChange);

            Controls.Add(m_layout);
            Name = "PrivilegesWidget";
            Size = new Size(448, 400);
            m_layout.ResumeLayout(false);
            ResumeLayout(false);
        }

        private static void SetUpTheButton(Button button, string name, Image image, string text, string description)
        {
            button.Name = name;
            if (image != null)
            {
                button.Size = new Size(28, 28);
                button.Image = image;
            }
            else
            {
                button.AutoSize = true;
                button.Text = text;
            }
            button.AccessibleName = description;
            button.AccessibleDescription = description;
        }

        /// <summary>
        /// The text above the identifiers grid.
        /// </summary>
        public string IdentifierGridTitle
        {
            get { return m_identifierLabel.Text; }
            set { m_identifierLabel.Text = value; }
        }

        /// <summary>
        /// The text above the privileges grid.
        /// </summary>
        public string PrivilegesGridTitle
        {
            get { return m_privilegesLabel.Text; }
            set { m_privilegesLabel.Text = value; }
        }

        /// <summary>
        /// Shows the columns of the identifiers table given (its rows, if any, too).
        /// </summary>
        public void SetIdentifierGridColumnsDefinition(DataTable columns)
        {
            IdentifierGrid.DataSource = columns;
        }

        /// <summary>
        /// Shows the privileges table given.
        /// </summary>
        public void SetPrivilegesGridColumnsDefinition(DataTable columns)
        {
            PrivilegesGrid.DataSource = columns;
        }

        /// <summary>
        /// Shows the privileges table kept as the selected identifier row's user data; with no
        /// identifier row left, the privileges grid is emptied.
        /// </summary>
        private void ShowThePrivilegesOfTheRow()
        {
            int row = IdentifierGrid.Row;
            if (IdentifierGrid.Rows <= 1)
            {
                PrivilegesGrid.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);
                return;
            }
            if (row < 1 || row >= IdentifierGrid.Rows)
                return;
            DataTable privileges = IdentifierGrid.UserData(row) as DataTable;
            if (privileges != null)
                PrivilegesGrid.DataSource = privileges;
        }

        private void IdentifierGrid_AfterRowColChange(object sender, EventArgs e)
        {
            ShowThePrivilegesOfTheRow();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (OnAddGridRowHandler != null)
                OnAddGridRowHandler();
        }

        /// <summary>
        /// Removes the selected identifier row, telling the owner first, then shows the privileges
        /// of the row selected in its place.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            int row = IdentifierGrid.Row;
            if (row < 1 || row >= IdentifierGrid.Rows)
                return;
            if (OnRemoveGridRowHandler != null)
                OnRemoveGridRowHandler();
            IdentifierGrid.RemoveRow(row);
            ShowThePrivilegesOfTheRow();
        }

        private void btnGrantAll_Click(object sender, EventArgs e)
        {
            if (OnGrantAllBtnClickHandler != null)
                OnGrantAllBtnClickHandler(this, e);
        }

        private void btnRevokeAll_Click(object sender, EventArgs e)
        {
            if (OnRevokeAllBtnClickHandler != null)
                OnRevokeAllBtnClickHandler(this, e);
        }

        private void btnAllowAll_Click(object sender, EventArgs e)
        {
            if (OnAllowAllBtnClickHandler != null)
                OnAllowAllBtnClickHandler(this, e);
        }

        public override void Accesselize()
        {
            IdentifierGrid.AccessibleName = IdentifierGridTitle;
            IdentifierGrid.AccessibleDescription = IdentifierGridTitle;
            PrivilegesGrid.AccessibleName = PrivilegesGridTitle;
            PrivilegesGrid.AccessibleDescription = PrivilegesGridTitle;
        }
    }
}
