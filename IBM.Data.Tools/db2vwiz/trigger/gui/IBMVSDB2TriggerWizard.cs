/*
 * Hosts a single trigger-creation widget that fills a wizard form and sets it up in an override of
 * the base form's Initialize. The constructors pass the connection XML and the page-hiding flag to
 * the base form, then build the docked widget in InitializeComponent; one constructor also stores
 * a preselected table and schema in DataTag. Initialize makes the widget the form's WizardWidget,
 * gives it any preselected table and schema, initializes it for trigger objects and loads the
 * localized window title.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using EnvDTE;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2.VSIP.Wizards;
using IBM.Data.Tools;
using IBM.Data.Tools.db2vwiz.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vwiz.trigger.gui
{
    // IBMVSDB2TriggerWizard
    // 5.27 (RC1) change: update icon (1 of 2)
    [IBMVSToolboxIconAttribute("WIZARD_TRIGGER_NEW.ico")]

    [System.ComponentModel.DesignerCategory("Form"),
    DesignerAttribute(typeof(IBMVSWizardWidgetHosterFormDesigner), typeof(System.ComponentModel.Design.IRootDesigner)),
    System.ComponentModel.ToolboxItem(false)
    ]
    public class IBMVSDB2TriggerWizard : IBMVSWizardWidgetHosterForm
    {
        #region Controls
        public IBMVSCreateTriggerWidget ibmvsCreateTriggerWidget1;
        private System.ComponentModel.Container components;
        #endregion Controls

        #region Constructors
        public IBMVSDB2TriggerWizard(): base()
        {
            InitializeComponent(); // ok
        }
        public IBMVSDB2TriggerWizard(string dataConnectionXML, bool hideDB2ProjSelPage, string preSelectedTableName, string preSelectedSchemaName)
            : base(dataConnectionXML, hideDB2ProjSelPage)
        {
            InitializeComponent();
            // Index 0 holds the table name and index 1 the schema, which is the order Initialize
            // reads from a two-element tag.
            this.DataTag = new object[2] { preSelectedTableName, preSelectedSchemaName };
        }

        public IBMVSDB2TriggerWizard(string dataConnectionXML)
            : base(dataConnectionXML)
        {
            InitializeComponent(); // ok
        }
        public IBMVSDB2TriggerWizard(string dataConnectionXML, bool hideDB2ProjSelPage)
            : base(dataConnectionXML, hideDB2ProjSelPage)
        {
            InitializeComponent(); // ok
        }
        /// <summary>
        /// Passes any tag to the base form; Initialize treats it as a table and schema only when it
        /// has exactly two elements that are strings or null.
        /// </summary>
        public IBMVSDB2TriggerWizard(string dataConnectionXML, bool hideDB2ProjSelPage, object[] dataTag)
            : base(dataConnectionXML, hideDB2ProjSelPage, dataTag)
        {
            InitializeComponent(); // ok
        }

        #endregion Constructors
        #region Dispose
        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on managed disposal, but the base call runs
            // in both cases.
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
            this.ibmvsCreateTriggerWidget1 = new IBM.Data.Tools.db2vwiz.gui.IBMVSCreateTriggerWidget();
            this.SuspendLayout();
            // 
            // ibmvsCreateTriggerWidget1
            // 
            this.ibmvsCreateTriggerWidget1.CloseWindow = true;
            this.ibmvsCreateTriggerWidget1.CodeGenerator = null;
            this.ibmvsCreateTriggerWidget1.DataConnectionXML = null;
            this.ibmvsCreateTriggerWidget1.DB2ProjSelWidget = null;
            this.ibmvsCreateTriggerWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ibmvsCreateTriggerWidget1.HideDB2ProjSelPage = true;
            this.ibmvsCreateTriggerWidget1.InDesignerMode = false;
            this.ibmvsCreateTriggerWidget1.MasterModelDOM = null;
            this.ibmvsCreateTriggerWidget1.ModelDOMXpath = null;
            this.ibmvsCreateTriggerWidget1.Name = "ibmvsCreateTriggerWidget1";
            this.ibmvsCreateTriggerWidget1.Size = new System.Drawing.Size(602, 448);
            this.ibmvsCreateTriggerWidget1.TabIndex = 0;
            this.ibmvsCreateTriggerWidget1.UIManager = null;
            this.ibmvsCreateTriggerWidget1.UserScriptOptionsWidget = null;
            this.ibmvsCreateTriggerWidget1.Value = null;
            this.ibmvsCreateTriggerWidget1.XMLManagerRootTagName = "TRIGGER_WIZ_DESC";
            // 
            // IBMVSDB2TriggerWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(602, 448);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
		            this.ibmvsCreateTriggerWidget1});
            this.Name = "IBMVSDB2TriggerWizard";
            this.Text = "IBMVSDB2CreateTableWizard";
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

        #region Initialize
        protected override void Initialize(string dataConnXML, bool hideDB2ProjSelPage, object[] dataTag)
        {
            // 5.26 (community) NZ enablement
            // WizardWidget must be set because some features in Apr release 5 rely on WizardWidget (ie. IsDirty()).
            WizardWidget = ibmvsCreateTriggerWidget1;
            // A null tag or one of any other length leaves the widget's preselection unset, and a
            // non-string element would throw InvalidCastException at the cast.
            if (dataTag != null && dataTag.Length == 2)
            {
                ibmvsCreateTriggerWidget1.PreSelectedTableName = (string)dataTag[0];
                ibmvsCreateTriggerWidget1.PreSelectedTableSchemaName = (string)dataTag[1];
            }
            LastWizardPage = null;
            // The first argument is the same root tag name that InitializeComponent gave
            // XMLManagerRootTagName, and the object type is the literal "TRIGGER"; the preselected
            // names are already set above when this call runs.
            ibmvsCreateTriggerWidget1.Initialize("TRIGGER_WIZ_DESC", dataConnXML, this, "TRIGGER", false, hideDB2ProjSelPage);
            // The window title is looked up by resource key at run time.
            WindowTitleText = CNLS.loadString("TRIGGER_WIZ_TITLE");
        }
        #endregion Initialize
    }
}
