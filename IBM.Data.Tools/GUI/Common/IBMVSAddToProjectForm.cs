/*
 * Lets the user choose which DB2 project a designer's script is added to and stores that choice in
 * the designer's model. The widget is first initialized from the manager and loads the current
 * choice through FromXML. On OK the choice is validated, and it is written back through ToXML only
 * if it passes validation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Common
{
    /// <summary>
    /// Asks which DB2 project (an existing one, a new one, or none) a designer's script is added
    /// to. The choice is written into the designer's model (PROJECT_SELECTION_OPTIONS) on OK.
    /// </summary>
    public class IBMVSAddToProjectForm : Form
    {
        private IBMVSSelectProjWidget selectProjWidget;
        private Button okButton;
        private Button cancelButton;
        private IBMVSWidgetManager m_manager;

        /// <summary>
        /// InitializeComponent has to run first, because it creates selectProjWidget, and
        /// Initialize has to come before FromXML.
        /// </summary>
        public IBMVSAddToProjectForm(IBMVSWidgetManager manager)
        {
            m_manager = manager;
            InitializeComponent();
            // Removing "&" drops the menu command's mnemonic marker from the window title.
            this.Text = CNLS.loadString("TOOLBAR_ADD_TO_PROJECT_SCRIPT_CMD").Replace("&", "");
            selectProjWidget.Initialize(manager.XMLManagerRootTagName, manager, null);
            selectProjWidget.FromXML();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The dialog stays open until the choice is valid.
            if (!selectProjWidget.Validation())
            {
                // The OK button's DialogResult would close the dialog, so it is reset to None and
                // the form stays open.
                this.DialogResult = DialogResult.None;
                return;
            }
            selectProjWidget.ToXML();
        }

        private void InitializeComponent()
        {
            this.selectProjWidget = new IBMVSSelectProjWidget();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            //
            // selectProjWidget
            //
            this.selectProjWidget.Location = new Point(12, 12);
            this.selectProjWidget.TabIndex = 0;
            //
            // okButton, cancelButton
            //
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.TabIndex = 1;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TabIndex = 2;
            //
            // IBMVSAddToProjectForm
            //
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(this.selectProjWidget.Width + 24, this.selectProjWidget.Height + 59);
            this.okButton.Location = new Point(this.ClientSize.Width - 168, this.ClientSize.Height - 35);
            this.cancelButton.Location = new Point(this.ClientSize.Width - 87, this.ClientSize.Height - 35);
            this.Controls.Add(this.selectProjWidget);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "IBMVSAddToProjectForm";
            this.ResumeLayout(false);
        }
    }
}
