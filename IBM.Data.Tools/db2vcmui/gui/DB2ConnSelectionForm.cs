/*
 * A fixed-size modal dialog that wraps a ConnectionSelectionWidget with OK and Cancel buttons,
 * whose DialogResult values close it and report the choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.gui
{
    /// <summary>
    /// Lets the user pick one of the data connections (or add one); ConnectionName is the one
    /// picked.
    /// </summary>
    public class DB2ConnSelectionForm : Form
    {
        private ConnectionSelectionWidget connectionSelectionWidget1;
        private Button okButton;
        private Button cancelButton;

        public DB2ConnSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes straight through to the widget, which exists only after the constructor has run
        /// InitializeComponent.
        /// </summary>
        public string ConnectionName
        {
            get { return connectionSelectionWidget1.ConnectionName; }
            set { connectionSelectionWidget1.ConnectionName = value; }
        }

        private void InitializeComponent()
        {
            this.connectionSelectionWidget1 = new ConnectionSelectionWidget();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            //
            // connectionSelectionWidget1
            //
            this.connectionSelectionWidget1.Location = new Point(12, 12);
            this.connectionSelectionWidget1.Size = new Size(400, 60);
            this.connectionSelectionWidget1.TabIndex = 0;
            //
            // okButton, cancelButton
            //
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(256, 84);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.TabIndex = 1;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(337, 84);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TabIndex = 2;
            //
            // DB2ConnSelectionForm
            //
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(424, 119);
            this.Controls.Add(this.connectionSelectionWidget1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "DB2ConnSelectionForm";
            this.Text = "Select a Connection";
            this.ResumeLayout(false);
        }
    }
}
