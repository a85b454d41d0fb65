using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ActiproSoftware.Wizard;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vwiz.clrsp.gui
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>
    /// This form allows DB2 Stored Procedure Wizard to be displayed as a stand-alone wizard.
    /// </summary>
    public class IBMVSDB2CLRSPWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Number of Next clicks minus Back clicks. 0 is the first page, whose title has no step
        /// suffix.
        /// </summary>
        private int m_step = 0;
        private IBMVSDB2CLRWidget ibmvsdB2CLRWidget1;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor, creates a new object
        /// </summary>
        public IBMVSDB2CLRSPWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Constructor, creates a new object
        /// </summary>
        /// <param name="solFullPath">Full path to solution filename</param>
        /// <param name="clrProjDir">Directory the CLR Stored Procedures Project is in</param>
        /// <param name="clrProjFile">CLR stored Procedures project file, if any</param>
        /// <param name="clrProjExt">.cs</param>
        /// <param name="db2ProjDir">Directory tha contains DB2 project</param>
        /// <param name="db2ProjectName">DB2 Project Name</param>
        /// <param name="db2ProjExt">Db2 Project file extension</param>
        /// <param name="db2ConnInfo">Xml containing the connection information</param>
        public IBMVSDB2CLRSPWizard(string solFullPath, string clrProjDir, string clrProjFile, string clrProjExt,
            string db2ProjDir, string db2ProjectName, string db2ProjExt, string db2ConnInfo)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_step = 0;

            // The CLR project is preset only when both directory and file are non-blank. Example:
            // "C:\Work", "SP", ".csproj" gives "C:\Work\SP.csproj".
            if (clrProjDir != null && clrProjDir.Trim().Length > 0 &&
                clrProjFile != null && clrProjFile.Trim().Length > 0)
            {
                ibmvsdB2CLRWidget1.VSProjectName = clrProjDir + System.IO.Path.DirectorySeparatorChar + clrProjFile + clrProjExt;
                ibmvsdB2CLRWidget1.SkipCLRProj = true;
            }
            else
            {
                ibmvsdB2CLRWidget1.SkipCLRProj = false;
            }

            if (db2ProjDir != null && db2ProjDir.Trim().Length > 0 && db2ProjectName != null && db2ProjectName.Trim().Length > 0)
            {
                // No separator is inserted here, so db2ProjDir must already end with one, e.g.
                // "C:\Db\" + "Proj" + ".ext".
                ibmvsdB2CLRWidget1.DB2ProjName = db2ProjDir + db2ProjectName + db2ProjExt;
                ibmvsdB2CLRWidget1.HideDB2ProjSelPage = true;
            }
            else
            {
                ibmvsdB2CLRWidget1.HideDB2ProjSelPage = false;
            }

            ibmvsdB2CLRWidget1.VSSolutionName = solFullPath;
            // Project names, skip flags and the solution name are assigned before Initialize in
            // every constructor.
            ibmvsdB2CLRWidget1.Initialize("DB2_CLR_DESC", db2ConnInfo, this, 
                "CLR");

            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");
            // Keeps the dialog's accessible name and description in step with the active wizard
            // page. The two lines below copy the initial values from the widget.
            ibmvsdB2CLRWidget1.OnWizardAccessibilityEvent +=
                new IBMVSWizBaseUIManager.IBMVSWizAccessEventHandler(m_wizardWidget_OnWizardAccessibilityEvent);
            this.AccessibleDescription = this.ibmvsdB2CLRWidget1.AccessibleDescription;
            this.AccessibleName = this.ibmvsdB2CLRWidget1.AccessibleName;
        }

        /// <summary>
        /// Constructor, creates a new object
        /// </summary>
        /// <param name="oldXML">xml with all the values pre-set</param>
        /// <param name="procPageOnly">true if only the procedure page is to be shown</param>
        public IBMVSDB2CLRSPWizard(string oldXML, bool procPageOnly)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ibmvsdB2CLRWidget1.ProcPageOnly = procPageOnly;
            // No connection XML is passed. The values come from oldXML, which is applied only
            // after Initialize.
            ibmvsdB2CLRWidget1.Initialize("DB2_CLR_DESC", null, this,
                "CLR");
            ibmvsdB2CLRWidget1.SetXML(oldXML);
            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");
            ibmvsdB2CLRWidget1.OnWizardAccessibilityEvent +=
                new IBMVSWizBaseUIManager.IBMVSWizAccessEventHandler(m_wizardWidget_OnWizardAccessibilityEvent);
            this.AccessibleDescription = this.ibmvsdB2CLRWidget1.AccessibleDescription;
            this.AccessibleName = this.ibmvsdB2CLRWidget1.AccessibleName;
        }

        /// <summary>
        /// Constructor, creates a new object
        /// </summary>
        /// <param name="oldXML">xml with all the values pre-set</param>
        /// <param name="procPageOnly">true if only the procedure page is to be shown</param>
        /// <param name="hideDB2ProjSelPage">true if we should hide the page where we specify the DB2 project</param>
        public IBMVSDB2CLRSPWizard(string oldXML, bool procPageOnly, bool hideDB2ProjSelPage)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ibmvsdB2CLRWidget1.ProcPageOnly = procPageOnly;
            ibmvsdB2CLRWidget1.VSSolutionName = Utilities.GetTheCurrentSolutionName();
            ibmvsdB2CLRWidget1.HideDB2ProjSelPage = hideDB2ProjSelPage;
            ibmvsdB2CLRWidget1.Initialize("DB2_CLR_DESC", null, this,
                "CLR");
            ibmvsdB2CLRWidget1.SetXML(oldXML);
            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");
            ibmvsdB2CLRWidget1.OnWizardAccessibilityEvent +=
                new IBMVSWizBaseUIManager.IBMVSWizAccessEventHandler(m_wizardWidget_OnWizardAccessibilityEvent);
            this.AccessibleDescription = this.ibmvsdB2CLRWidget1.AccessibleDescription;
            this.AccessibleName = this.ibmvsdB2CLRWidget1.AccessibleName;
        }

        /// <summary>
        /// Constructor, creates a new object
        /// </summary>
        /// <param name="hideDB2ProjSelPage">true if we should hide the page where we specify the DB2 project</param>
        /// <param name="connXML">xml for the connection, must be valid</param>
        public IBMVSDB2CLRSPWizard(bool hideDB2ProjSelPage, string connXML)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Both flags are set explicitly so every page flow starts from the beginning, with the
            // CLR project page shown.
            ibmvsdB2CLRWidget1.ProcPageOnly = false;
            ibmvsdB2CLRWidget1.SkipCLRProj = false;
            ibmvsdB2CLRWidget1.VSSolutionName = Utilities.GetTheCurrentSolutionName();
            ibmvsdB2CLRWidget1.HideDB2ProjSelPage = hideDB2ProjSelPage;
            ibmvsdB2CLRWidget1.Initialize("DB2_CLR_DESC", connXML, this,
                "CLR");
            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");
            ibmvsdB2CLRWidget1.OnWizardAccessibilityEvent +=
                new IBMVSWizBaseUIManager.IBMVSWizAccessEventHandler(m_wizardWidget_OnWizardAccessibilityEvent);
            this.AccessibleDescription = this.ibmvsdB2CLRWidget1.AccessibleDescription;
            this.AccessibleName = this.ibmvsdB2CLRWidget1.AccessibleName;
        }

        /// <summary>
        /// For IBM CLR - setup accessibility info to the wizard outer frame (dialog)
        /// </summary>
        /// <param name="sender">widget</param>
        /// <param name="wizardPage">current wizard page, i.e. the active step</param>
        /// <param name="desc">a default description</param>
        /// <returns>description upon update, or just the default description if nothing to be updated</returns>
        protected virtual string m_wizardWidget_OnWizardAccessibilityEvent(System.Object sender,
            ActiproSoftware.Wizard.WizardPage wizardPage, string desc)
        {
            // Without a page the dialog's accessibility text is left unchanged and null is
            // returned.
            if (wizardPage == null)
            {
                return null;
            }

            // The cast requires every WizardPage to be a Windows Forms Control.
            this.AccessibleDescription = ((System.Windows.Forms.Control)wizardPage).AccessibleDescription;
            this.AccessibleName = ((System.Windows.Forms.Control)wizardPage).AccessibleName;

            return this.AccessibleDescription;
        }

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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Following code was generated by the Visual Studio Designer
        /// This method is required for Windows Form Designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSDB2CLRSPWizard));
            this.ibmvsdB2CLRWidget1 = new IBMVSDB2CLRWidget();
            this.SuspendLayout();
            // 
            // ibmvsdB2CLRWidget1
            // 
            this.ibmvsdB2CLRWidget1.AccessibleDescription = ((string)(resources.GetObject("ibmvsdB2CLRWidget1.AccessibleDescription")));
            this.ibmvsdB2CLRWidget1.AccessibleName = ((string)(resources.GetObject("ibmvsdB2CLRWidget1.AccessibleName")));
            this.ibmvsdB2CLRWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2CLRWidget1.Anchor")));
            this.ibmvsdB2CLRWidget1.AutoScroll = ((bool)(resources.GetObject("ibmvsdB2CLRWidget1.AutoScroll")));
            this.ibmvsdB2CLRWidget1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CLRWidget1.AutoScrollMargin")));
            this.ibmvsdB2CLRWidget1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CLRWidget1.AutoScrollMinSize")));
            this.ibmvsdB2CLRWidget1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsdB2CLRWidget1.BackgroundImage")));
            this.ibmvsdB2CLRWidget1.CodeGenerator = null;
            this.ibmvsdB2CLRWidget1.DataConnectionXML = null;
            this.ibmvsdB2CLRWidget1.DB2ProjSelWidget = null;
            this.ibmvsdB2CLRWidget1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2CLRWidget1.Dock")));
            this.ibmvsdB2CLRWidget1.Enabled = ((bool)(resources.GetObject("ibmvsdB2CLRWidget1.Enabled")));
            this.ibmvsdB2CLRWidget1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2CLRWidget1.Font")));
            this.ibmvsdB2CLRWidget1.HideDB2ProjSelPage = true;
            this.ibmvsdB2CLRWidget1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2CLRWidget1.ImeMode")));
            this.ibmvsdB2CLRWidget1.InDesignerMode = false;
            this.ibmvsdB2CLRWidget1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2CLRWidget1.Location")));
            this.ibmvsdB2CLRWidget1.MasterModelDOM = null;
            this.ibmvsdB2CLRWidget1.ModelDOMXpath = null;
            this.ibmvsdB2CLRWidget1.Name = "ibmvsdB2CLRWidget1";
            this.ibmvsdB2CLRWidget1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2CLRWidget1.RightToLeft")));
            this.ibmvsdB2CLRWidget1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CLRWidget1.Size")));
            this.ibmvsdB2CLRWidget1.TabIndex = ((int)(resources.GetObject("ibmvsdB2CLRWidget1.TabIndex")));
            this.ibmvsdB2CLRWidget1.UIManager = null;
            this.ibmvsdB2CLRWidget1.UserScriptOptionsWidget = null;
            this.ibmvsdB2CLRWidget1.Value = null;
            this.ibmvsdB2CLRWidget1.Visible = ((bool)(resources.GetObject("ibmvsdB2CLRWidget1.Visible")));
            this.ibmvsdB2CLRWidget1.WizardButtonsClickEvent += new IBM.Data.Tools.db2vwiz.IBMVSWizBaseUIManager.IBMVSWizPageChangeEventHandler(this.ibmvsdB2CLRWidget1_WizardButtonsClickEvent);
            this.ibmvsdB2CLRWidget1.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
            // 
            // IBMVSDB2CLRSPWizard
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.ibmvsdB2CLRWidget1});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "IBMVSDB2CLRSPWizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Called when a wizard button is clicked
        /// </summary>
        private bool ibmvsdB2CLRWidget1_WizardButtonsClickEvent(object sender, WizardPage wizardPage,
            IBMVSWizBaseUIManager.ClickButtonAction nextBackClick)
        {
            // True tells the widget the click was handled here. False leaves the default action
            // (changing page, or staying put) to the widget.
            if (nextBackClick == IBMVSWizBaseUIManager.ClickButtonAction.FINISH_BUTTON)
            {
                if (ibmvsdB2CLRWidget1.IsOkToExit())
                {
                    // DialogResult is set before Close so the caller sees OK. ToXML runs before
                    // GetCode and GetXML so both read the final page values.
                    DialogResult = DialogResult.OK;
                    ibmvsdB2CLRWidget1.ToXML();
                    this.GetCode();
                    this.GetXML();
                    this.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (nextBackClick == IBMVSWizBaseUIManager.ClickButtonAction.NEXT_BUTTON)
            {
                IBMVSDB2CLRWidget ibmvsdB2StoredProcedureWidget = (IBMVSDB2CLRWidget)sender;
                m_step++;
                putUpTheTitleBar();
                return false;
            }
            else if (nextBackClick == IBMVSWizBaseUIManager.ClickButtonAction.BACK_BUTTON)
            {
                IBMVSDB2CLRWidget ibmvsdB2StoredProcedureWidget = (IBMVSDB2CLRWidget)sender;
                // Going back to the first page restores the plain title, without a step number.
                m_step--;
                if (m_step != 0)
                {
                    putUpTheTitleBar();
                    return false;
                }
                else
                {
                    this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");
                    return false;
                }
            }
            else if (nextBackClick == IBMVSWizBaseUIManager.ClickButtonAction.CANCEL_BUTTON)
            {
                // If IsOkToCancel declines, the dialog stays open and returns false.
                if (ibmvsdB2CLRWidget1.IsOkToCancel())
                {
                    DialogResult = DialogResult.Cancel;
                    this.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            //the caller didn't want to perform the click action, so he'll perform the click action
            return false;
        }

        /// <summary>
        /// Upadtes the title bar
        /// </summary>
        private void putUpTheTitleBar()
        {
            // Example: at step 2 the title becomes the wizard title, " - ", then the localized
            // step text filled with "2".
            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM") + " - " +
                CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", new string[] 
                                                                  {m_step.ToString()});

        }

        /// <summary>
        /// Returns the generates Stored Procedure XML
        /// </summary>
        /// <returns></returns>
        public string GetXML()
        {
            return this.ibmvsdB2CLRWidget1.GetXML();
        }

        /// <summary>
        /// Returns the generated code
        /// </summary>
        /// <returns></returns>
        public string GetCode()
        {
            return this.ibmvsdB2CLRWidget1.GetCode();
        }

        /// <summary>
        /// Returns an handle to the document generated by the user
        /// </summary>
        /// <returns></returns>
        public XmlDocument GetDom()
        {
            // ToXML runs first so the returned DOM holds what the user has entered on the pages.
            this.ibmvsdB2CLRWidget1.ToXML();
            return this.ibmvsdB2CLRWidget1.MasterModelDOM;
        }
    }
}
