/*
 * Hosts a single view-creation widget that fills a fixed-border, screen-centered dialog with no
 * control box and no taskbar entry. The constructors pass the optional connection XML and
 * page-hiding flag to the base form, then build the docked widget in InitializeComponent. The
 * Initialize override makes the widget the form's WizardWidget, initializes it for VIEW objects
 * with the view descriptor key and loads the localized title.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vwiz.view.gui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2.VSIP.Wizards;
using IBM.Data.Tools;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vwiz.view.gui
{
    // IBMVSDB2ViewWizard
    // 5.27 (RC1) change: update icon (2 of 2)
    [IBMVSToolboxIconAttribute("WIZARD_VIEW_NEW.ico")]

    [System.ComponentModel.DesignerCategory("Form"),
    DesignerAttribute(typeof(IBMVSWizardWidgetHosterFormDesigner), typeof(System.ComponentModel.Design.IRootDesigner)),
    System.ComponentModel.ToolboxItem(false)
    ]

    public class IBMVSDB2ViewWizard : IBMVSWizardWidgetHosterForm
    {
        #region members
        /// <summary>
        /// The widget is null until InitializeComponent creates it, so Initialize depends on
        /// InitializeComponent having run first.
        /// </summary>
        private IBMVSWizViewWidget ibmvsWizViewWidget;
        private System.ComponentModel.Container components;
        #endregion members

        #region Constructors
        public IBMVSDB2ViewWizard()
        {
            InitializeComponent();
        }
        public IBMVSDB2ViewWizard(string dataConnectionXML)
            : base(dataConnectionXML)
        {
            InitializeComponent();
        }
        public IBMVSDB2ViewWizard(string dataConnectionXML, bool hideDB2ProjSelPage)
            : base(dataConnectionXML, hideDB2ProjSelPage)
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Dispose
        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on managed disposal, and base.Dispose always
            // runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ibmvsWizViewWidget = new IBMVSWizViewWidget();
            this.SuspendLayout();
            // 
            // ibmvsWizViewWidget
            // 
            this.ibmvsWizViewWidget.CodeGenerator = null;
            this.ibmvsWizViewWidget.DataConnectionXML = null;
            this.ibmvsWizViewWidget.DB2ProjSelWidget = null;
            this.ibmvsWizViewWidget.Dock = DockStyle.Fill;
            this.ibmvsWizViewWidget.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ibmvsWizViewWidget.HideDB2ProjSelPage = true;
            this.ibmvsWizViewWidget.InDesignerMode = false;
            this.ibmvsWizViewWidget.MasterModelDOM = null;
            this.ibmvsWizViewWidget.ModelDOMXpath = null;
            this.ibmvsWizViewWidget.Name = "ibmvsWizViewWidget";
            this.ibmvsWizViewWidget.Size = new Size(634, 405);
            this.ibmvsWizViewWidget.TabIndex = 0;
            this.ibmvsWizViewWidget.UIManager = null;
            this.ibmvsWizViewWidget.UserScriptOptionsWidget = null;
            this.ibmvsWizViewWidget.Value = null;
            this.ibmvsWizViewWidget.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
            // 
            // IBMVSDB2ViewWizard
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(634, 405);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] {
		            this.ibmvsWizViewWidget});
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "IBMVSDB2ViewWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "DB2 Create View Wizard";
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        #region Initialize
        /// <summary>
        /// The dataTag parameter matches the base signature but is never read here, so a view
        /// wizard takes no preselection.
        /// </summary>
        protected override void Initialize(string dataConnXML, bool hideDB2ProjSelPage, object[] dataTag)
        {
            // 5.26 (community) NZ enablement
            WizardWidget = ibmvsWizViewWidget;
            LastWizardPage = null;
            // ObjectType.VIEW.ToString() yields the enum member name "VIEW", the object type
            // string passed to the widget.
            ibmvsWizViewWidget.Initialize("VIEW_WIZ_DESC", dataConnXML, this, ObjectType.VIEW.ToString(), false, hideDB2ProjSelPage);
            // The window title is looked up by resource key at run time.
            WindowTitleText = CNLS.loadString("VIEW_WIZ_TITLE");
        }
        #endregion Initialize
    }
}
