/*
 * Create View dialog: a WizardHostForm filled by one CreateViewWizardWidget, which becomes the
 * host's UI manager when the host calls LoadWizard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.Tools.db2vxml.ui;
using IBM.Data.Tools.db2vcnui.gui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Db2Wizard;
using Debug = System.Diagnostics.Debug;

namespace IBM.Data.Tools.db2vwiz.view.gui
{
    public class ViewWizard : WizardHostForm
    {
        private CreateViewWizardWidget viewWidget;
        private System.ComponentModel.Container components = null;

        public ViewWizard()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The object name and interactive flag are passed through to the host form.
        /// </summary>
        public ViewWizard(string A_0) : base(A_0)
        {
            InitializeComponent();
        }
        public ViewWizard(string A_0, bool A_1) : base(A_0, A_1)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(A_0);
        }

        private void InitializeComponent()
        {
            viewWidget = new CreateViewWizardWidget();
            this.SuspendLayout();
            // 
            // ibmvsWizViewWidget
            // 
            viewWidget.CodeGenerator = null;
            viewWidget.DataConnectionXML = null;
            viewWidget.DB2ProjSelWidget = null;
            viewWidget.Dock = DockStyle.Fill;
            viewWidget.Font = new System.Drawing.Font("Arial"
                      , 8.25F
                      , FontStyle.Regular
                      , GraphicsUnit.Point
                      , ((System.Byte)(0)));
            viewWidget.SetAutoLoad(true);
            viewWidget.InDesignerMode = false;
            viewWidget.MasterModelDOM = null;
            viewWidget.ModelDOMXpath = null;
            viewWidget.Name = "ibmvsWizViewWidget";
            viewWidget.Size = new System.Drawing.Size(634, 405);
            viewWidget.TabIndex = 0;
            viewWidget.UIManager = null;
            viewWidget.UserScriptOptionsWidget = null;
            viewWidget.Value = null;
            viewWidget.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
            // 
            // IBMVSDB2ViewWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(634, 405);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.viewWidget});

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "IBMVSDB2ViewWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DB2 Create View Wizard";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Called from the host's InitializeManager. Assigning UiManager also applies the
        /// Interactive flag to the widget through SetAutoLoad. Clearing ActivePage means no page
        /// matches it in the host's Next handling. The host then copies Title into the form text.
        /// </summary>
        protected override void LoadWizard(string A_0, bool A_1, object[] A_2)
        {
            // set the manager
            this.UiManager = (WizardUIManager)viewWidget;

            ActivePage = null;

            // views can only be created here, not altered.
            viewWidget.InitializeCore("VIEW_WIZ_DESC", A_0, this, IBM.Data.Tools.db2vcxml.ObjectType.View.ToString(), false, A_1);

            // for the title bar.
            Title = IBM.Data.Tools.Utilities.Common.CNLS
                      .loadString("VIEW_WIZ_TITLE");
        }
    }
}
