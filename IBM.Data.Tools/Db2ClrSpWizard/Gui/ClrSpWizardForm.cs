/*
 * Hosts a wizard control that collects the settings for a managed-language database stored
 * procedure and turns them into generated code and settings XML. The constructors chain to
 * InitializeComponent, which creates the wizard control and hooks page changes to
 * HandleNotifyWizardSteppingEvent. Each constructor then configures the control either from
 * project paths or from saved XML, calls Initialize, and registers ApplyPageAccessibility. Next
 * and Back move a step counter that the title bar shows. Finish and Cancel close the dialog only
 * when the control allows it, and callers read the results through GetCode, GetXml or
 * GetModelDocument.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Xml;
using System.IO;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Db2Wizard;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Db2ClrSpWizard.Gui
{
    public class ClrSpWizardForm : System.Windows.Forms.Form
    {

        #region Externally Triggered Constructors.

        /// <summary>
        /// Adds one for each Next and subtracts one for each Back. Zero means the first page, whose
        /// title carries no step number.
        /// </summary>
        private int nStepNumber;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Replaced in InitializeComponent, so every constructor must chain to this() before
        /// touching it.
        /// </summary>
        private Db2ClrWidget CLRSPWidget = null;

        public ClrSpWizardForm()
        {
            InitializeComponent();
        }

        public ClrSpWizardForm(
            string sWidgetXML,
            string sEXELocation,
            string sEXEName,
            string sOutputProjectLocation,
            string sOutputProjectName,
            string sOutputProjectNamespace,
            string sProjectName,
            string sConnectxml
        )
            :this()
        {
            nStepNumber = 0;

            // The project page is skipped only when both the location and the name are non-blank.
            // The path joins location, separator, name and output location with no further
            // separator, so "dir", "app" and "sub" give "dir" + separator + "appsub".
            if (sEXELocation != null && sEXELocation.Trim().Length > 0
                && sEXEName != null && sEXEName.Trim().Length > 0)
            {
                CLRSPWidget.ProjectName = sEXELocation + Path.DirectorySeparatorChar
                    + sEXEName + sOutputProjectLocation;
                CLRSPWidget.SkipsProjectPage = true;
            }
            else
            {
                CLRSPWidget.SkipsProjectPage = false;
            }

            if (sOutputProjectName != null && sOutputProjectName.Trim().Length > 0
                && sOutputProjectNamespace != null && sOutputProjectNamespace.Trim().Length > 0)
            {
                // The three strings are joined directly. Auto-load is turned on only when the
                // output name and namespace are both non-blank.
                CLRSPWidget.ExistingProjectName = sOutputProjectName + sOutputProjectNamespace + sProjectName;
                CLRSPWidget.SetAutoLoad(true);
            }
            else
            {
                CLRSPWidget.SetAutoLoad(false);
            }

            // These properties are set before Initialize so that it can see them.
            CLRSPWidget.SolutionName = sWidgetXML;

            CLRSPWidget.Initialize(
                "DB2_CLR_DESC",
                sConnectxml,
                this,
                "CLR");

            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");

            CLRSPWidget.AddTextHandler(
                new WizardUIManager.PageTextHandler(
                    ApplyPageAccessibility));

            this.AccessibleDescription = CLRSPWidget.AccessibleDescription;
            this.AccessibleName = CLRSPWidget.AccessibleName;

        }

        /// <summary>
        /// Restores a wizard from saved settings XML. SetXML runs after Initialize, so the saved
        /// values overwrite the defaults that Initialize set up.
        /// </summary>
        public ClrSpWizardForm(
            string sWidgetXML,
            bool bCMMode
        )
            :this()
        {
            CLRSPWidget.IsScriptMode = bCMMode;
            CLRSPWidget.Initialize(
                "DB2_CLR_DESC",
                null,
                this,
                "CLR");

            ((IBMVSWidgetManager)CLRSPWidget).SetXML(sWidgetXML);

            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");

            CLRSPWidget.AddTextHandler(
                new WizardUIManager.PageTextHandler(
                    ApplyPageAccessibility));

            this.AccessibleDescription = CLRSPWidget.AccessibleDescription;
            this.AccessibleName = CLRSPWidget.AccessibleName;
        }

        public ClrSpWizardForm(
            string sWidgetXML,
            bool bCMMode,
            bool bSimpleMode
        )
            : this()
        {
            CLRSPWidget.IsScriptMode = bCMMode;
            CLRSPWidget.SolutionName = NameUtilities.GetEXELocation();
            CLRSPWidget.SetAutoLoad(bSimpleMode);

            CLRSPWidget.Initialize(
                "DB2_CLR_DESC",
                null,
                this,
                "CLR");

            ((IBMVSWidgetManager)CLRSPWidget).SetXML(sWidgetXML);

            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");

            CLRSPWidget.AddTextHandler(
                new WizardUIManager.PageTextHandler(
                    ApplyPageAccessibility));

            this.AccessibleDescription = CLRSPWidget.AccessibleDescription;
            this.AccessibleName = CLRSPWidget.AccessibleName;
        }

        /// <summary>
        /// Script mode is always off here, and bCMMode controls only auto-load. The project name
        /// goes into the Initialize argument that the first constructor uses for connection XML.
        /// </summary>
        public ClrSpWizardForm(
            bool bCMMode,
            string sInputProjectName
        )
            : this()
        {
            CLRSPWidget.IsScriptMode = false;
            CLRSPWidget.SkipsProjectPage = false;
            CLRSPWidget.SolutionName = NameUtilities.GetEXELocation();
            CLRSPWidget.SetAutoLoad(bCMMode);

            CLRSPWidget.Initialize(
                "DB2_CLR_DESC",
                sInputProjectName,
                this,
                "CLR");

            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");

            CLRSPWidget.AddTextHandler(
                new WizardUIManager.PageTextHandler(
                    ApplyPageAccessibility));

            this.AccessibleDescription = CLRSPWidget.AccessibleDescription;
            this.AccessibleName = CLRSPWidget.AccessibleName;
        }

        #endregion

        #region Designer generated code

        #region Clean-up

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Widget initialization

        /// <summary>
        /// Every widget property is read from the form's resources under the key prefix
        /// "ibmvsdB2CLRWidget1". Auto-load defaults to true here, and the constructors may change
        /// it. The page-changing handler is attached here, so every constructor gets step tracking.
        /// ControlBox is false, which leaves the wizard buttons as the only way to close the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources 
                = new System.Resources.ResourceManager(
                    typeof(ClrSpWizardForm)
                );

            this.CLRSPWidget = new Db2ClrWidget();
            this.SuspendLayout();
            // 
            // CLRSPWidget
            // 
            this.CLRSPWidget.AccessibleDescription
                = ((string)(resources.GetObject("ibmvsdB2CLRWidget1.AccessibleDescription")));
            this.CLRSPWidget.AccessibleName
                = ((string)(resources.GetObject("ibmvsdB2CLRWidget1.AccessibleName")));
            this.CLRSPWidget.Anchor
                = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2CLRWidget1.Anchor")));
            this.CLRSPWidget.AutoScroll
                = ((bool)(resources.GetObject("ibmvsdB2CLRWidget1.AutoScroll")));
            this.CLRSPWidget.AutoScrollMargin
                = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CLRWidget1.AutoScrollMargin")));
            this.CLRSPWidget.AutoScrollMinSize
                = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CLRWidget1.AutoScrollMinSize")));
            this.CLRSPWidget.BackgroundImage
                = ((System.Drawing.Image)(resources.GetObject("ibmvsdB2CLRWidget1.BackgroundImage")));
            this.CLRSPWidget.CodeGenerator
                = null;
            this.CLRSPWidget.DataConnectionXML = null;
            this.CLRSPWidget.DB2ProjSelWidget
                = null;
            this.CLRSPWidget.Dock
                = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2CLRWidget1.Dock")));
            this.CLRSPWidget.Enabled
                = ((bool)(resources.GetObject("ibmvsdB2CLRWidget1.Enabled")));
            this.CLRSPWidget.Font
                = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2CLRWidget1.Font")));
            this.CLRSPWidget.SetAutoLoad(true);
            this.CLRSPWidget.ImeMode
                = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2CLRWidget1.ImeMode")));
            this.CLRSPWidget.InDesignerMode = false;
            this.CLRSPWidget.Location
                = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2CLRWidget1.Location")));
            this.CLRSPWidget.MasterModelDOM
                = null;
            this.CLRSPWidget.ModelDOMXpath = null;
            this.CLRSPWidget.Name = "ibmvsdB2CLRWidget1";
            this.CLRSPWidget.RightToLeft
                = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2CLRWidget1.RightToLeft")));
            this.CLRSPWidget.Size
                = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CLRWidget1.Size")));
            this.CLRSPWidget.TabIndex
                = ((int)(resources.GetObject("ibmvsdB2CLRWidget1.TabIndex")));
            this.CLRSPWidget.UIManager = null;
            this.CLRSPWidget.UserScriptOptionsWidget
                = null;
            this.CLRSPWidget.Value = null;
            this.CLRSPWidget.Visible
                = ((bool)(resources.GetObject("ibmvsdB2CLRWidget1.Visible")));
            this.CLRSPWidget.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
            this.CLRSPWidget.AddPageChangingHandler(
                new WizardUIManager.PageChangingHandler(this.HandleNotifyWizardSteppingEvent));
            // 
            // ClrSpWizardForm
            // 
            this.AccessibleDescription 
                = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName 
                = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor 
                = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize 
                = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll 
                = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin 
                = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize 
                = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage 
                = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize 
                = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] {
                this.CLRSPWidget});
            this.Dock 
                = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled 
                = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font 
                = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle 
                = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon 
                = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode 
                = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location 
                = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize 
                = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize 
                = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "IBMVSDB2CLRSPWizard";
            this.RightToLeft 
                = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition 
                = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text 
                = resources.GetString("$this.Text");
            this.Visible 
                = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Returns true only when the dialog has been closed. When Finish is refused or Cancel is
        /// refused by the control, the method falls through the other checks and returns false.
        /// </summary>
        private bool HandleNotifyWizardSteppingEvent(
            object sender, 
            ActiproSoftware.Wizard.WizardPage page,
            WizardUIManager.WizardButton direction
        )
        {
            if( direction.Equals(WizardUIManager.WizardButton.Finish) )
            {
                // If the control says the entries are incomplete, the dialog stays open with no
                // result set.
                if (!CLRSPWidget.IsOkToExit())
                    return false;

                // ToXML refreshes the model before code and XML are produced from it.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                ((IBMVSWidgetCore)CLRSPWidget).ToXML();

                GetCode();
                GetXml();

                Close();
                return true;
            }
            
            if (direction.Equals(WizardUIManager.WizardButton.Cancel))
            {
                if (CLRSPWidget.IsOkToCancel())
                {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    Close();
                    return true;
                }
            }

            if (direction.Equals(WizardUIManager.WizardButton.Back))
            {
                Db2ClrWidget _widget = (Db2ClrWidget)sender;
                // After two Nexts the title shows step 2. One Back shows step 1, and a second Back
                // restores the plain title.
                nStepNumber--;
                if (nStepNumber == 0)
                    this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM");
                else
                {
                    SetTitle();
                }
                return false;
            }

            if (direction.Equals(WizardUIManager.WizardButton.Next))
            {
                Db2ClrWidget _widget = (Db2ClrWidget)sender;
                nStepNumber++;

                SetTitle();

                return false;
            }


            return false;
        }

        /// <summary>
        /// The step number is passed as the single format argument of the localized step text. With
        /// nStepNumber 3 the title is the form title, " - ", and the step text holding "3".
        /// </summary>
        private void SetTitle()
        {
            string[] asTmp = new string[1];
            asTmp[0] = nStepNumber.ToString();
            this.Text = CNLS.loadString("CLR_WIZ_TITLE_BAR_FORM") + " - "
                + CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", asTmp);
        }
        #endregion

        #region "Help Registration Handler"

        // each wizard will define its own handling of the help registration handler
        // which takes over the page's accessible description and accessible name
        // and returns the accessible description
        protected virtual string ApplyPageAccessibility(
            object sender, ActiproSoftware.Wizard.WizardPage page, string helpString
            )
        {
            // Copies the current page's accessible name and description onto the form so that
            // assistive tools describe the page being shown. A null page leaves the form's values
            // unchanged and returns null.
            if (page != null)
            {
                AccessibleDescription = page.AccessibleDescription;
                AccessibleName = page.AccessibleName;
                return AccessibleDescription;
            }

            return null;
        }

        #endregion




        #region "The two ways of getting the XML or the C# Code"

        /// <summary>
        /// Meant for callers after the dialog returns OK. It reads the XML that ToXML produced
        /// during Finish.
        /// </summary>
        public string GetXml()
        {
            return ((IBMVSWidgetCore)CLRSPWidget).GetXML();
        }

        public string GetCode()
        {
            return CLRSPWidget.GetCode();
        }

        public XmlDocument GetModelDocument()
        {
            ((IBMVSWidgetCore)CLRSPWidget).ToXML();
            return ((IBMVSWidgetCore)CLRSPWidget).MasterModelDOM;
        }
        #endregion
    }
}
