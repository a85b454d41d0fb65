/*
 * A dialog whose grid edits a DataTable of connections in place; OK and Cancel close it with the
 * matching DialogResult.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.Designer.Core
{
    /// <summary>
    /// The SQL capture dialog: the connections of the project's configuration, one row each, with
    /// their capture settings, which the user edits in the grid.
    /// </summary>
    public class capturefrmConnection : Form
    {
        private DataGridView connectionsGrid;
        private Button okButton;
        private Button cancelButton;
        private DataTable m_connections = new DataTable();

        public capturefrmConnection()
        {
            InitializeComponent();
            connectionsGrid.DataSource = m_connections;
        }

        public DataTable Connections
        {
            get { return m_connections; }
            set
            {
                m_connections = value;
                // Rebinding makes the grid edit the caller's table directly, so changes land in
                // the same object Connections returns.
                connectionsGrid.DataSource = value;
            }
        }

        private void InitializeComponent()
        {
            this.connectionsGrid = new DataGridView();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.connectionsGrid)).BeginInit();
            this.SuspendLayout();
            this.connectionsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.connectionsGrid.Location = new Point(12, 12);
            this.connectionsGrid.Size = new Size(560, 250);
            this.connectionsGrid.AllowUserToAddRows = false;
            this.connectionsGrid.TabIndex = 0;
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(416, 274);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.TabIndex = 1;
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(497, 274);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TabIndex = 2;
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(584, 309);
            this.Controls.Add(this.connectionsGrid);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "capturefrmConnection";
            this.Text = "Capture SQL";
            ((System.ComponentModel.ISupportInitialize)(this.connectionsGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
