using System;
using System.Data.Common;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Asks for the password of a connection whose string names a user but no password. OK opens
    /// the connection with the user and password and returns it through DbConn; a failed open
    /// keeps the dialog up. The password last accepted is kept in PreservePWD for connections
    /// saved without one.
    /// </summary>
    public class CodegenPromptDlg : Form
    {
        private static string preservePWD = null;
        private DbConnection dbConn;
        private TableLayoutPanel layout;
        private TextBox userID;
        private TextBox password;
        private FlowLayoutPanel btnLayout;
        private Button okBtn;
        private Button cancelBtn;

        public CodegenPromptDlg(DbConnection conn)
        {
            this.dbConn = conn;
            InitializeComponent();
        }

        public static string PreservePWD
        {
            get { return preservePWD; }
            set { preservePWD = value; }
        }

        public string UserID
        {
            get { return userID.Text; }
            set { userID.Text = value; }
        }

        public DbConnection DbConn
        {
            get { return dbConn; }
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = dbConn.ConnectionString;
                builder.Remove("userid");
                builder.Remove("user id");
                builder.Remove("password");
                builder["UID"] = UserID;
                builder["PWD"] = password.Text;
                if (dbConn.State != System.Data.ConnectionState.Closed)
                    dbConn.Close();
                dbConn.ConnectionString = builder.ConnectionString;
                dbConn.Open();
                PreservePWD = password.Text;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, CNLS.loadString("IncorrectPwd") + "\r\n" + ex.Message, CNLS.loadString("ErrorMsgWSTitle"));
            }
        }

        private void InitializeComponent()
        {
            this.layout = new TableLayoutPanel();
            this.layout.Dock = DockStyle.Fill;
            this.layout.ColumnCount = 2;
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.userID = AddRow(CNLS.loadString("UserID"));
            this.password = AddRow(CNLS.loadString("Password"));
            this.password.UseSystemPasswordChar = true;

            this.okBtn = new Button();
            this.okBtn.Text = CNLS.loadString("OK_BUTTON");
            this.okBtn.Click += new EventHandler(this.okBtn_Click);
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
            this.Text = CNLS.loadString("CodegenPromptTitle");
            this.ClientSize = new System.Drawing.Size(360, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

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
