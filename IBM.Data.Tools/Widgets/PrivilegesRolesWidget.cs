using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// The roles of an object (Informix connections): a grid of role names, one per row, in a
    /// column named "Name". The grid starts read-only; the owner makes it editable, and new rows
    /// are typed into its last row.
    /// </summary>
    public class PrivilegesRolesWidget : IBMVSWidgetManager
    {
        public GridControlWidget RolesGrid;
        private Label m_rolesLabel;
        private TableLayoutPanel m_layout;

        public PrivilegesRolesWidget()
        {
            InitializeComponent();
            DataTable roles = new DataTable("RolesTable");
            roles.Columns.Add("Name", typeof(string));
            RolesGrid.DataSource = roles;
            RolesGrid.AllowAddNew = true;
            RolesGrid.ReadOnly = true;
        }

        private void InitializeComponent()
        {
            m_layout = new TableLayoutPanel();
            RolesGrid = new GridControlWidget();
            m_rolesLabel = new Label();
            m_layout.SuspendLayout();
            SuspendLayout();

            m_layout.ColumnCount = 1;
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_layout.RowCount = 2;
            m_layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            m_layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_layout.Dock = DockStyle.Fill;
            m_layout.Name = "m_layout";
            m_layout.Controls.Add(m_rolesLabel, 0, 0);
            m_layout.Controls.Add(RolesGrid, 0, 1);

            m_rolesLabel.Dock = DockStyle.Fill;
            RolesGrid.Dock = DockStyle.Fill;
            RolesGrid.Name = "RolesGrid";

            Controls.Add(m_layout);
            Name = "PrivilegesRolesWidget";
            Size = new Size(150, 114);
            m_layout.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// The text above the roles grid.
        /// </summary>
        public string RolesGridTitle
        {
            get { return m_rolesLabel.Text; }
            set { m_rolesLabel.Text = value; }
        }

        public override void Accesselize()
        {
            RolesGrid.AccessibleName = RolesGridTitle;
            RolesGrid.AccessibleDescription = RolesGridTitle;
        }
    }
}
