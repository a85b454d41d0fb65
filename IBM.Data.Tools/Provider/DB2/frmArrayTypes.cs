/*
 * Shows the array types in a read-only grid where one row can be selected. OK copies the current
 * row into the shared parameter and closes, and Cancel closes through CancelButton without
 * changing the parameter.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Lists the user-defined array types of the database (a row per type, with the NAME and
    /// ARRAY_LENGTH columns of the catalog query) and, on OK, makes the chosen one the type of the
    /// procedure parameter: ArrayType is the type's name, ArraySize its length.
    /// </summary>
    public class frmArrayTypes : Form
    {
        private DataTable arrayTypes;
        private IBM.Data.Tools.BravoZa.Parameter parameter;
        private DataGridView grid;
        private FlowLayoutPanel btnLayout;
        private Button okBtn;
        private Button cancelBtn;

        public frmArrayTypes(DataTable arrayTypes, IBM.Data.Tools.BravoZa.Parameter parameter)
        {
            this.arrayTypes = arrayTypes;
            this.parameter = parameter;
            // Must come after the field assignments, because InitializeComponent binds the grid to
            // arrayTypes.
            InitializeComponent();
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // With no current row or an index outside the table, OK does nothing and the dialog
            // stays open.
            if (grid.CurrentRow == null || grid.CurrentRow.Index < 0 || grid.CurrentRow.Index >= arrayTypes.Rows.Count)
            {
                return;
            }
            DataRow row = arrayTypes.Rows[grid.CurrentRow.Index];
            parameter.ArrayType = row["NAME"].ToString().Trim();
            parameter.ArraySize = Convert.ToInt32(row["ARRAY_LENGTH"]);
            parameter.isArrayType = true;
            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.grid.Dock = DockStyle.Fill;
            this.grid.ReadOnly = true;
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.MultiSelect = false;
            this.grid.DataSource = this.arrayTypes;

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

            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnLayout);
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.Text = CNLS.loadString("SPPARAM_WGT_ARRAY_TYPE");
            this.ClientSize = new System.Drawing.Size(520, 300);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
        }
    }
}
