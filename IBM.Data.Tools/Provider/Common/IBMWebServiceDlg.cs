/*
 * Hosts an IBMWebServiceCtl, filling a resizable modal form, above an OK/Cancel row at the bottom.
 * The constructor builds every control before it stores the connection, so WsCtl is never null
 * once the dialog exists.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Modal dialog around an IBMWebServiceCtl. Callers fill WsCtl before ShowDialog and read it
    /// back after the dialog returns OK; Cancel leaves it as the user left it.
    /// </summary>
    public class IBMWebServiceDlg : Form
    {
        private VSConnection vsConnInst;
        private IBMWebServiceCtl wsCtl;
        private FlowLayoutPanel btnLayout;
        private Button okBtn;
        private Button cancelBtn;

        public VSConnection VsConnInst
        {
            set { this.vsConnInst = value; }
            get { return this.vsConnInst; }
        }

        public IBMWebServiceCtl WsCtl
        {
            get { return this.wsCtl; }
        }

        public IBMWebServiceDlg(VSConnection vsConn)
        {
            InitializeComponent();
            this.vsConnInst = vsConn;
        }

        /// <summary>
        /// Cancel is added first so that, with right-to-left flow, it sits at the far right and OK
        /// sits to its left. Both buttons close the dialog through their DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.wsCtl = new IBMWebServiceCtl();
            this.wsCtl.Dock = DockStyle.Fill;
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
            this.Controls.Add(this.wsCtl);
            this.Controls.Add(this.btnLayout);
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(660, 480);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
