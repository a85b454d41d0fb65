/*
 * Hosts one function-creation widget in a dialog, hands it the connection XML, and optionally
 * saves what it generates to disk. A constructor can take a description file name and a script
 * file name, which it packs into DataTag; Initialize copies the two entries from its dataTag
 * argument onto the widget before initializing it with the connection data. GetXML and GetCode ask
 * the widget for its output and then write it to the matching file only when that file name is not
 * blank. A write failure in GetXML is shown to the user and turns the result into null, while one
 * in GetCode reaches the caller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using EnvDTE;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2.VSIP.Wizards;
using IBM.Data.Tools;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vwiz.udf.gui
{
    // IBMVSDB2CreateUDFWizard
    // 5.27 (RC1) change: update icon (1 of 3)
    [IBMVSToolboxIconAttribute("WIZARD_UDF_NEW.ico")]

    [System.ComponentModel.DesignerCategory("Form"),
    DesignerAttribute(typeof(IBMVSWizardWidgetHosterFormDesigner), typeof(System.ComponentModel.Design.IRootDesigner)),
    System.ComponentModel.ToolboxItem(false)
    ]

    public class IBMVSDB2CreateUDFWizard : IBMVSWizardWidgetHosterForm
    {
        #region members
        /// <summary>
        /// The widget that does all the work; Initialize makes it the WizardWidget, and GetXML and
        /// GetCode read its output and its file names.
        /// </summary>
        private IBMVSDB2CreateUDFWidget ibmvsdB2CreateUDFWidget1;
        /// <summary>
        /// Disposed with the form only when disposing is true and it is not null.
        /// </summary>
        private System.ComponentModel.Container components;
        #endregion members

        #region Constructors
        /// <summary>
        /// These four constructors only build the controls; file names arrive only through the
        /// dataTag constructor or the five-argument one below.
        /// </summary>
        public IBMVSDB2CreateUDFWizard() : base()
        {
            InitializeComponent(); // ok
        }
        public IBMVSDB2CreateUDFWizard(string dataConnectionXML)
            : base(dataConnectionXML)
        {
            InitializeComponent(); // ok
        }
        public IBMVSDB2CreateUDFWizard(string dataConnectionXML, bool hideDB2ProjSelPage)
            : base(dataConnectionXML, hideDB2ProjSelPage)
        {
            InitializeComponent(); // ok
        }
        public IBMVSDB2CreateUDFWizard(string dataConnectionXML, bool hideDB2ProjSelPage, object[] dataTag)
            : base(dataConnectionXML, hideDB2ProjSelPage, dataTag)
        {
            InitializeComponent(); // ok
        }
        /// <summary>
        /// For example, xmlFileName "a.xml" with sourceFileName null gives DataTag {"a.xml", null};
        /// Initialize then sets XmlFileName to "a.xml" and CodeFileName to null, so only GetXML
        /// writes a file.
        /// </summary>
        public IBMVSDB2CreateUDFWizard(
            string dataConnXML,
            string xmlFileName,
            string sourceFileName,
            bool hideDB2ProjSelPage)
            : base(dataConnXML, hideDB2ProjSelPage)
        {
            InitializeComponent();
            // Order matters: index 0 is the description file and index 1 the script file, which is
            // how Initialize reads them.
            this.DataTag = new object[2] { xmlFileName, sourceFileName };
        }

        #endregion Constructors

        /// <summary>
        /// Connects the hosted function widget to this dialog. File names from dataTag are applied
        /// before the widget's own Initialize runs.
        /// </summary>
        protected override void Initialize(string dataConnXML, bool hideDB2ProjSelPage, object[] dataTag)
        {
            // 5.26 (community) NZ enablement
            WizardWidget = ibmvsdB2CreateUDFWidget1;
            // 5.26 (community) NZ enablement (part 1 of 2)
            if (dataTag != null && dataTag.Length == 2)
            {
                // Applied only when exactly two entries are given. A null entry passes through as
                // null, and a non-string entry throws InvalidCastException.
                ibmvsdB2CreateUDFWidget1.XmlFileName = (string)dataTag[0];
                ibmvsdB2CreateUDFWidget1.CodeFileName = (string)dataTag[1];
            }

            // Only the function dialog sets a last page. The trigger and view dialogs leave it
            // null.
            LastWizardPage = ibmvsdB2CreateUDFWidget1.ProjectSelectionPage;
            // ObjectType.UDF.ToString() yields the member name "UDF".
            ibmvsdB2CreateUDFWidget1.Initialize("UDF", dataConnXML, this, ObjectType.UDF.ToString(), false, hideDB2ProjSelPage);
            // Set after the widget's Initialize, from a localized string.
            WindowTitleText = CNLS.loadString("MAIN_UDF_WIZARD_TITLE");
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true, after the owned components are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSDB2CreateUDFWizard));
            this.ibmvsdB2CreateUDFWidget1 = new IBM.Data.Tools.db2vwiz.udf.gui.IBMVSDB2CreateUDFWidget();
            this.SuspendLayout();
            // 
            // ibmvsdB2CreateUDFWidget1
            // 
            this.ibmvsdB2CreateUDFWidget1.AccessibleDescription = resources.GetString("ibmvsdB2CreateUDFWidget1.AccessibleDescription");
            this.ibmvsdB2CreateUDFWidget1.AccessibleName = resources.GetString("ibmvsdB2CreateUDFWidget1.AccessibleName");
            this.ibmvsdB2CreateUDFWidget1.ActiproWizardObject = null;
            this.ibmvsdB2CreateUDFWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Anchor")));
            this.ibmvsdB2CreateUDFWidget1.AutoScroll = ((bool)(resources.GetObject("ibmvsdB2CreateUDFWidget1.AutoScroll")));
            this.ibmvsdB2CreateUDFWidget1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateUDFWidget1.AutoScrollMargin")));
            this.ibmvsdB2CreateUDFWidget1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateUDFWidget1.AutoScrollMinSize")));
            this.ibmvsdB2CreateUDFWidget1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsdB2CreateUDFWidget1.BackgroundImage")));
            this.ibmvsdB2CreateUDFWidget1.CodeGenerator = null;
            this.ibmvsdB2CreateUDFWidget1.DataConnectionXML = null;
            this.ibmvsdB2CreateUDFWidget1.DB2ProjSelWidget = null;
            this.ibmvsdB2CreateUDFWidget1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Dock")));
            this.ibmvsdB2CreateUDFWidget1.Enabled = ((bool)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Enabled")));
            this.ibmvsdB2CreateUDFWidget1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Font")));
            this.ibmvsdB2CreateUDFWidget1.HideDB2ProjSelPage = true;
            this.ibmvsdB2CreateUDFWidget1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2CreateUDFWidget1.ImeMode")));
            this.ibmvsdB2CreateUDFWidget1.InDesignerMode = false;
            this.ibmvsdB2CreateUDFWidget1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Location")));
            this.ibmvsdB2CreateUDFWidget1.MasterModelDOM = null;
            this.ibmvsdB2CreateUDFWidget1.ModelDOMXpath = null;
            this.ibmvsdB2CreateUDFWidget1.Name = "ibmvsdB2CreateUDFWidget1";
            this.ibmvsdB2CreateUDFWidget1.OkToShutDown = true;
            this.ibmvsdB2CreateUDFWidget1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2CreateUDFWidget1.RightToLeft")));
            this.ibmvsdB2CreateUDFWidget1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Size")));
            this.ibmvsdB2CreateUDFWidget1.TabIndex = ((int)(resources.GetObject("ibmvsdB2CreateUDFWidget1.TabIndex")));
            this.ibmvsdB2CreateUDFWidget1.UIManager = null;
            this.ibmvsdB2CreateUDFWidget1.UserScriptOptionsWidget = null;
            this.ibmvsdB2CreateUDFWidget1.Value = null;
            this.ibmvsdB2CreateUDFWidget1.Visible = ((bool)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Visible")));
            this.ibmvsdB2CreateUDFWidget1.XMLManagerRootTagName = "";
            // 
            // IBMVSDB2CreateUDFWizard
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.ibmvsdB2CreateUDFWidget1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "IBMVSDB2CreateUDFWizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

        #region overrides
        /// <summary>
        /// Returns the widget's description XML, saving it first when XmlFileName is set. A name of
        /// "   " trims to length zero, so nothing is written and the XML is returned unchanged.
        /// </summary>
        public override string GetXML()
        {
            // The XML is built before any file write, so a failed write discards XML that was
            // already built.
            string xml = ibmvsdB2CreateUDFWidget1.GetXML();
            try
            {
                // A null, empty or whitespace-only file name skips the write, and the XML is still
                // returned.
                if (ibmvsdB2CreateUDFWidget1.XmlFileName != null && ibmvsdB2CreateUDFWidget1.XmlFileName.Trim().Length != 0)
                {
                    IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.WriteToTheFile(ibmvsdB2CreateUDFWidget1.XmlFileName, xml);
                }
            }
            catch (Exception ex)
            {
                // On a write failure the user sees the message and the caller gets null instead of
                // the XML.
                MessageBox.Show(CNLS.loadString("ERR_XML_WRITE_FILE") + " - " + ex.Message, CNLS.loadString("ERR_BAD_FILE_WRITE"));
                // Callers must allow for null, which here means the file write failed and not that
                // the widget produced nothing.
                return null;
            }
            return xml;
        } // end GetXML

        /// <summary>
        /// Returns the widget's script code, saving it first when CodeFileName holds more than
        /// whitespace; a blank name returns the code without touching disk.
        /// </summary>
        public override string GetCode()
        {
            string code = ibmvsdB2CreateUDFWidget1.GetCode();
            // Uses the same file-name rule as GetXML. A failed write here is not caught and
            // reaches the caller.
            if (ibmvsdB2CreateUDFWidget1.CodeFileName != null && ibmvsdB2CreateUDFWidget1.CodeFileName.Trim().Length != 0)
            {
                IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.WriteToTheFile(ibmvsdB2CreateUDFWidget1.CodeFileName, code);
            }
            // Reached only if the write succeeded or was skipped.
            return code;
        } // end GetCode
        #endregion overrides

    }
}
