using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// The result set definitions of a procedure in a dialog: the DB2ResultsetDefWidget that the
    /// result set designer view (DB2ProcResultsetDefView) hosts, with OK and Cancel. Initialize
    /// fills the tree from the saved definitions; the widget's discover button runs the procedure,
    /// its import button adds the columns of tables chosen in the import dialog. OK saves the
    /// definitions to the catalog (SetRoutineResultSets) and closes the dialog with OK; when the
    /// save fails the dialog stays open. Cancel closes it with Cancel and saves nothing.
    /// </summary>
    public class ResultsetDefdlg : Form
    {
        private DB2ResultsetDefWidget resultDef;
        private FlowLayoutPanel buttonPanel;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Connection XML the import dialog reads.
        /// </summary>
        private string m_connXml;

        public ResultsetDefdlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The widget that holds the result set definitions.
        /// </summary>
        public DB2ResultsetDefWidget ResultSetDefControl
        {
            get { return this.resultDef; }
        }

        /// <summary>
        /// Sets the dialog up for one procedure, as the designer view does from its user data.
        /// </summary>
        /// <param name="ds">Saved definitions (one table per result set), or an empty data set</param>
        /// <param name="cmd">Command that runs the procedure</param>
        /// <param name="schemaName">Schema of the procedure</param>
        /// <param name="procName">Name of the procedure, shown in the title</param>
        /// <param name="specificName">Unique (specific) name the definitions are saved under</param>
        /// <param name="vsConn">Connection of the procedure</param>
        /// <param name="connXml">Connection XML</param>
        public void Initialize(DataSet ds, VSCommand cmd, string schemaName, string procName, string specificName, VSConnection vsConn, string connXml)
        {
            m_connXml = connXml;
            resultDef.Initialize(resultDef.XMLManagerRootTagName, connXml, "RESULTSETDEF");
            if (cmd != null)
                resultDef.Command = cmd.DbCommandInst;
            resultDef.PopulateDataType(vsConn);
            resultDef.vsConn = vsConn;
            resultDef.SchemaName = schemaName;
            resultDef.UniqueProcedureName = specificName;
            resultDef.PopulateTheTreeWithDiscoveredColumns(ds);

            string name = (procName == null || procName.Length == 0) ? specificName : procName;
            if (schemaName != null && schemaName.Length > 0)
                name = schemaName + "." + name;
            this.Text = CNLS.loadString("RESULT_DEFS_CAP") + " - " + name;
        }

        /// <summary>
        /// The widget's import button: the columns of the tables chosen in the import dialog are
        /// added to the tree.
        /// </summary>
        private void resultDef_DiscoverButtonClicked(object sender, EventArgs e)
        {
            try
            {
                using (IBMVSTblMappingImport frmImport = new IBMVSTblMappingImport())
                {
                    frmImport.SetSQLAnalyzer(resultDef.SQLAnalyzer);
                    frmImport.Init(m_connXml, CNLS.loadString("IMPORT"), resultDef.SchemaName);
                    frmImport.ShowDialog();
                    if (frmImport.DialogResult == DialogResult.Cancel)
                        return;
                    ArrayList listOfImportedTables = frmImport.ListOfImportedTables;
                    resultDef.AddImportedResultCol(listOfImportedTables);
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROC_RESULTSET).TraceError, ex.Message);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (resultDef.SaveResultSetDef())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.resultDef = new DB2ResultsetDefWidget();
            this.buttonPanel = new FlowLayoutPanel();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.resultDef.Dock = DockStyle.Fill;
            this.resultDef.Name = "resultDef";
            this.resultDef.TabIndex = 0;
            this.resultDef.DiscoverButtonClicked += new DB2ResultsetDefWidget.DiscolverButtonEventHandler(this.resultDef_DiscoverButtonClicked);

            this.okButton.Name = "okButton";
            this.okButton.Text = CNLS.loadString("OKButton");
            this.okButton.AutoSize = true;
            this.okButton.TabIndex = 1;
            this.okButton.Click += new EventHandler(this.okButton_Click);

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
            this.buttonPanel.Controls.Add(this.okButton);

            this.Controls.Add(this.resultDef);
            this.Controls.Add(this.buttonPanel);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(560, 400);
            this.MinimumSize = new Size(440, 300);
            this.MinimizeBox = false;
            this.MaximizeBox = true;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "ResultsetDefdlg";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
