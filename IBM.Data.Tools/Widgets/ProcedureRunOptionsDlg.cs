using System;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// The run options of a procedure or function: the parameter values, the scripts run before
    /// and after, the commit choice (ProcParamDataView, ProcedureRuntOptionWidget). Run executes
    /// the routine (or, in Discovery mode, derives its result sets) and closes the dialog with OK
    /// when that succeeds; a failed run leaves it open (the error went to the output pane).
    /// Cancel closes it with Cancel and no Result. Callers read the widget's Result, vsCmd,
    /// scripts and commit choice after ShowDialog.
    /// </summary>
    public class ProcedureRunOptionsDlg : Form
    {
        private ProcParamDataView procedureRuntOptionWidget;
        private FlowLayoutPanel buttonPanel;
        private Button runButton;
        private Button cancelButton;

        /// <summary>
        /// A procedure whose specific name is its name.
        /// </summary>
        public ProcedureRunOptionsDlg(ProcParamDataView.MODE mode, VSConnection vsConn, string schemaName, string name)
            : this(mode, vsConn, schemaName, name, name, null)
        {
        }

        /// <summary>
        /// A procedure by specific name and routine name.
        /// </summary>
        public ProcedureRunOptionsDlg(ProcParamDataView.MODE mode, VSConnection vsConn, string schemaName, string specificName, string routineName)
            : this(mode, vsConn, schemaName, specificName, routineName, null)
        {
        }

        /// <summary>
        /// A version of a procedure (version null: the current one): the routine version is set
        /// for the run and reset after it.
        /// </summary>
        public ProcedureRunOptionsDlg(ProcParamDataView.MODE mode, VSConnection vsConn, string schemaName, string specificName, string routineName, string version)
        {
            InitializeComponent();
            procedureRuntOptionWidget.SpName = routineName;
            setTitle(schemaName, specificName, routineName);
            procedureRuntOptionWidget.InitializeRunOptions(mode, vsConn, schemaName, specificName, version);
        }

        /// <summary>
        /// A function by unique (specific) name and name: scalar or table, whose run command
        /// differs.
        /// </summary>
        public ProcedureRunOptionsDlg(ProcParamDataView.MODE mode, VSConnection vsConn, string schemaName, string uniqueName, bool scalarFunction, bool tableFunction, string routineName)
        {
            InitializeComponent();
            procedureRuntOptionWidget.RoutineCmdScalarUDF = scalarFunction;
            procedureRuntOptionWidget.RoutineCmdTableUDF = tableFunction;
            procedureRuntOptionWidget.SpName = routineName;
            setTitle(schemaName, uniqueName, routineName);
            procedureRuntOptionWidget.InitializeRunOptions(mode, vsConn, schemaName, uniqueName, null);
        }

        /// <summary>
        /// The run options widget; its Result holds the run's table (or data set) after Run.
        /// </summary>
        public ProcParamDataView ProcedureRuntOptionWidget
        {
            get { return procedureRuntOptionWidget; }
        }

        private void setTitle(string schemaName, string specificName, string routineName)
        {
            string name = specificName;
            if (routineName != null && routineName.Length > 0 && !routineName.Equals(specificName))
                name = specificName + "(" + routineName + ")";
            if (schemaName != null && schemaName.Length > 0)
                name = schemaName + "." + name;
            this.Text = CNLS.loadString("PROC_RUN_OPTIONS_TITLE", new string[] { name });
        }

        private void runButton_Click(object sender, EventArgs e)
        {
            Cursor previous = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            bool ok = false;
            try
            {
                ok = procedureRuntOptionWidget.ExecuteCommand();
            }
            finally
            {
                this.Cursor = previous;
            }
            if (ok)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            procedureRuntOptionWidget.Result = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.procedureRuntOptionWidget = new ProcParamDataView();
            this.buttonPanel = new FlowLayoutPanel();
            this.runButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.procedureRuntOptionWidget.Dock = DockStyle.Fill;
            this.procedureRuntOptionWidget.Name = "procedureRuntOptionWidget";
            this.procedureRuntOptionWidget.TabIndex = 0;

            this.runButton.Name = "runButton";
            this.runButton.Text = CNLS.loadString("PROC_RUN_BUTTON");
            this.runButton.AutoSize = true;
            this.runButton.TabIndex = 1;
            this.runButton.Click += new EventHandler(this.runButton_Click);

            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Text = CNLS.loadString("CancelButton");
            this.cancelButton.AutoSize = true;
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonPanel.AutoSize = true;
            this.buttonPanel.Padding = new Padding(4);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.runButton);

            this.Controls.Add(this.procedureRuntOptionWidget);
            this.Controls.Add(this.buttonPanel);
            this.AcceptButton = this.runButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(620, 420);
            this.MinimumSize = new Size(400, 300);
            this.MinimizeBox = false;
            this.MaximizeBox = true;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "ProcedureRunOptionsDlg";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
