/*
 * Builds a fixed-size dialog with the grid filling it and the buttons docked at the bottom, then
 * passes the run options to the grid. The command stored at construction is the one whose
 * parameters are filled on OK.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Asks for the input parameter values of a procedure before it is run, in a parameter grid
    /// (ProcParamDataView) over the procedure's command. OK writes the values into the command's
    /// parameters; Cancel leaves them unchanged.
    /// </summary>
    public class EDMProcedureInputParamDlg : Form
    {
        private VSCommand vsCmd;
        private ProcParamDataView paramView;
        private FlowLayoutPanel btnLayout;
        private Button okBtn;
        private Button cancelBtn;

        public EDMProcedureInputParamDlg(ProcParamDataView.MODE mode, VSConnection vsConn, string schemaName, string procName, VSCommand vsCmd)
        {
            this.vsCmd = vsCmd;
            InitializeComponent();
            this.Text = procName;
            // Must come after InitializeComponent, which creates paramView; calling it earlier
            // would dereference a null field.
            paramView.InitializeRunOptions(mode, vsConn, schemaName, procName, null, vsCmd);
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // When the grid returns false, DialogResult stays unset and the dialog stays open so
            // the user can correct the values.
            if (paramView.initialiseInputParamValues(vsCmd.DbCommandInst.Parameters))
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.paramView = new ProcParamDataView(true);
            this.paramView.Dock = DockStyle.Fill;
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
            this.Controls.Add(this.paramView);
            this.Controls.Add(this.btnLayout);
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(600, 360);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
