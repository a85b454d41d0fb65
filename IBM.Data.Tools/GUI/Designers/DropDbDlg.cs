/*
 * Collects a database name, an optional server, a user and a password in a modal dialog. OK is
 * enabled only while the trimmed name has text, and the optional properties turn blank fields into
 * null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Asks for the database to drop: its name, the server (host:port, empty for the local
    /// one), and the user and password to drop it with.
    /// </summary>
    public class DropDbDlg : Form
    {
        private Label dbNameLabel;
        private TextBox dbNameTextBox;
        private Label serverLabel;
        private TextBox serverTextBox;
        private Label userLabel;
        private TextBox userTextBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Button okButton;
        private Button cancelButton;

        public DropDbDlg()
        {
            InitializeComponent();
            // The name box starts empty, so OK starts disabled. The TextChanged handler enables it
            // later.
            okButton.Enabled = false;
        }

        public string DbName
        {
            get { return dbNameTextBox.Text.Trim(); }
        }

        /// <summary>
        /// host:port; null for the local server.
        /// </summary>
        public string ServerName
        {
            // Trimmed first, so input of only spaces gives null, which stands for the local
            // server.
            get { return serverTextBox.Text.Trim().Length == 0 ? null : serverTextBox.Text.Trim(); }
        }

        public string UserName
        {
            get { return userTextBox.Text.Trim().Length == 0 ? null : userTextBox.Text.Trim(); }
        }

        public string Password
        {
            // Not trimmed, so spaces count as password characters. Only an empty box gives null.
            get { return passwordTextBox.Text.Length == 0 ? null : passwordTextBox.Text; }
        }

        private void dbNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // A name made only of spaces keeps OK disabled.
            okButton.Enabled = dbNameTextBox.Text.Trim().Length != 0;
        }

        private void InitializeComponent()
        {
            this.dbNameLabel = new Label();
            this.dbNameTextBox = new TextBox();
            this.serverLabel = new Label();
            this.serverTextBox = new TextBox();
            this.userLabel = new Label();
            this.userTextBox = new TextBox();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            //
            // labels and fields
            //
            this.dbNameLabel.Location = new Point(12, 15);
            this.dbNameLabel.Size = new Size(130, 20);
            this.dbNameLabel.Text = "&Database name:";
            this.dbNameTextBox.Location = new Point(150, 12);
            this.dbNameTextBox.Size = new Size(220, 20);
            this.dbNameTextBox.TabIndex = 0;
            this.dbNameTextBox.TextChanged += new EventHandler(this.dbNameTextBox_TextChanged);
            this.serverLabel.Location = new Point(12, 45);
            this.serverLabel.Size = new Size(130, 20);
            this.serverLabel.Text = "&Server (host:port):";
            this.serverTextBox.Location = new Point(150, 42);
            this.serverTextBox.Size = new Size(220, 20);
            this.serverTextBox.TabIndex = 1;
            this.userLabel.Location = new Point(12, 75);
            this.userLabel.Size = new Size(130, 20);
            this.userLabel.Text = "&User ID:";
            this.userTextBox.Location = new Point(150, 72);
            this.userTextBox.Size = new Size(220, 20);
            this.userTextBox.TabIndex = 2;
            this.passwordLabel.Location = new Point(12, 105);
            this.passwordLabel.Size = new Size(130, 20);
            this.passwordLabel.Text = "&Password:";
            this.passwordTextBox.Location = new Point(150, 102);
            this.passwordTextBox.Size = new Size(220, 20);
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.TabIndex = 3;
            //
            // okButton, cancelButton
            //
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(214, 142);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.TabIndex = 4;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(295, 142);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TabIndex = 5;
            //
            // DropDbDlg
            //
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(384, 177);
            this.Controls.AddRange(new Control[] {
                this.dbNameLabel, this.dbNameTextBox, this.serverLabel, this.serverTextBox,
                this.userLabel, this.userTextBox, this.passwordLabel, this.passwordTextBox,
                this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "DropDbDlg";
            this.Text = "Drop Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
