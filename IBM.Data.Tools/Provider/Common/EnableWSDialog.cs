/*
 * Collects a server, database, user ID and password in a fixed-size modal form and builds a
 * connection string from them on request. InitializeComponent lays the fields out as caption and
 * text-box rows through AddRow, and the properties read and write those text boxes directly. The
 * OK and Cancel buttons set DialogResult, so the caller shows the dialog, checks for OK and then
 * reads ConnectionString.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Asks for the database that holds the web-service runtime: server (host:port), database,
    /// user and password. ConnectionString joins them into a DB2 connection string once the
    /// dialog returns OK.
    /// </summary>
    public class EnableWSDialog : Form
    {
        private TableLayoutPanel layout;
        private TextBox serverName;
        private TextBox database;
        private TextBox userName;
        private TextBox password;
        private FlowLayoutPanel btnLayout;
        private Button okBtn;
        private Button cancelBtn;

        public EnableWSDialog()
        {
            InitializeComponent();
        }

        public string ServerName
        {
            get { return serverName.Text; }
            set { serverName.Text = value; }
        }

        public string Database
        {
            get { return database.Text; }
            set { database.Text = value; }
        }

        public string UserName
        {
            get { return userName.Text; }
            set { userName.Text = value; }
        }

        public string Password
        {
            get { return password.Text; }
            set { password.Text = value; }
        }

        /// <summary>
        /// Server, database, user and password as a DB2 connection string; an empty field is left
        /// out.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Each field except the password is trimmed both for the emptiness test and for
                // the stored value, so a field holding only spaces is left out. The password is
                // kept exactly as typed. The builder quotes any value that contains characters
                // such as a semicolon.
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                if (ServerName.Trim().Length != 0)
                    builder["Server"] = ServerName.Trim();
                if (Database.Trim().Length != 0)
                    builder["Database"] = Database.Trim();
                if (UserName.Trim().Length != 0)
                    builder["UID"] = UserName.Trim();
                if (Password.Length != 0)
                    builder["PWD"] = Password;
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// The table is added before the button strip because WinForms docks the later-added
        /// control first. That lets the bottom strip claim its height and the filled table take the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.layout = new TableLayoutPanel();
            this.layout.Dock = DockStyle.Fill;
            this.layout.ColumnCount = 2;
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.serverName = AddRow(CNLS.loadString("EnableWSServer"));
            this.database = AddRow(CNLS.loadString("EnableWSDatabase"));
            this.userName = AddRow(CNLS.loadString("UserID"));
            this.password = AddRow(CNLS.loadString("Password"));
            this.password.UseSystemPasswordChar = true;

            this.okBtn = new Button();
            this.okBtn.Text = CNLS.loadString("OK_BUTTON");
            this.okBtn.DialogResult = DialogResult.OK;
            this.cancelBtn = new Button();
            this.cancelBtn.Text = CNLS.loadString("CANCEL_BUTTON");
            this.cancelBtn.DialogResult = DialogResult.Cancel;
            this.btnLayout = new FlowLayoutPanel();
            this.btnLayout.Dock = DockStyle.Bottom;
            this.btnLayout.FlowDirection = FlowDirection.RightToLeft;
            this.btnLayout.AutoSize = true;
            this.btnLayout.Controls.Add(this.cancelBtn);
            this.btnLayout.Controls.Add(this.okBtn);

            this.Controls.Add(this.layout);
            this.Controls.Add(this.btnLayout);
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.Text = CNLS.loadString("EnableWSTitle");
            this.ClientSize = new System.Drawing.Size(400, 170);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The current RowCount becomes the new row's index and is then raised by one, so each call
        /// places its caption and text box below the previous pair.
        /// </summary>
        private TextBox AddRow(string caption)
        {
            int row = this.layout.RowCount;
            this.layout.RowCount = row + 1;
            this.layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            TextBox text = new TextBox();
            text.Dock = DockStyle.Fill;
            this.layout.Controls.Add(label, 0, row);
            this.layout.Controls.Add(text, 1, row);
            return text;
        }
    }
}
