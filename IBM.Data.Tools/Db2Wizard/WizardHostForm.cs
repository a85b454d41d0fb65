/*
 * Dialog host for a wizard whose pages live in a WizardUIManager control. ShowModal and RunWizard
 * first resolve that manager, let a subclass configure it through LoadWizard, register the
 * navigation and page-text callbacks, and have the manager write its model to XML before the
 * dialog opens. A step counter is kept in step with the manager's Flags and shown in the title bar
 * after each navigation. Finish checks the project and script options before closing with OK,
 * Cancel asks the manager first, and closing is refused while the manager is not ready to shut
 * down.
 */
using System;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using ActiproSoftware.Wizard;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcexp;
using Debug = System.Diagnostics.Debug;

namespace IBM.Data.Tools.Db2Wizard
{
    public class WizardHostForm : Form
    {
        #region Members and their Accessors/Mutators
        private int currentStep;
        public string Title;                        // Title bar content taken from the string table
        private WizardUIManager uiManager;
        protected WizardPage ActivePage;
        public string ObjectName;
        public object[] Arguments;                  // array of parameters the outer application would like to pass
        private System.ComponentModel.Container components;
        /// <summary>
        /// Passed to the manager's SetAutoLoad whenever UiManager is assigned, so it must be set
        /// before that happens.
        /// </summary>
        public bool Interactive = true;

        /// <summary>
        /// Every write also stores the value in the manager's Flags; HandleNavigation writes the
        /// field directly when it only reads Flags back.
        /// </summary>
        protected int CurrentStep
        {
            get { return currentStep; }
            set
            {
                currentStep = value;
                if (uiManager != null)
                {
                    uiManager.Flags = currentStep;
                }
            }
        }

        public WizardUIManager UiManager
        {
            get { return uiManager; }
            set
            {
                uiManager = value;
                uiManager.SetAutoLoad(Interactive);
            }
        }
        #endregion

        #region Constructors
        public WizardHostForm()
        {
            InitializeComponent();
        }

        public WizardHostForm(string A_0)
        {
            InitializeComponent();
            ObjectName = A_0;
        }

        public WizardHostForm(string A_0, bool A_1)
        {
            InitializeComponent();
            ObjectName = A_0;
            Interactive = A_1;
        }

        public WizardHostForm(string A_0, bool A_1, object[] A_2)
        {
            InitializeComponent();
            ObjectName = A_0;
            Interactive = A_1;
            Arguments = A_2;
        }
        #endregion

        #region Other Functions

        public DialogResult ShowModal()
        {
            InitializeManager();
            if (UiManager == null)
            {
                return DialogResult.Cancel;
            }
            UiManager.ToXML();
            return ShowDialog();
        }

        /// <summary>
        /// The model is written out before the given XML is applied. With showDialog false, the
        /// wizard is only loaded and populated and OK is returned, so a caller can use GetXml or
        /// GetCodeText without showing any UI.
        /// </summary>
        public DialogResult RunWizard(string xml, bool showDialog)
        {
            InitializeManager();
            if (UiManager == null)
            {
                return DialogResult.Cancel;
            }
            UiManager.ToXML();
            SetXml(xml);
            if (showDialog)
            {
                DialogResult dr = ShowDialog();
                return dr;
            }
            return DialogResult.OK;
        }

        /// <summary>
        /// A manager that is already assigned is used; otherwise the first direct child control
        /// that is a WizardUIManager is taken. Without one, an error box is shown and no loading or
        /// handler registration happens.
        /// </summary>
        private void InitializeManager()
        {
            WizardUIManager manager = UiManager;
            if (manager == null)
            {
                foreach (Control control in this.Controls)
                {
                    manager = control as WizardUIManager;
                    if (manager != null)
                    {
                        break;
                    }
                }
            }
            if (manager == null)
            {
                MessageBox.Show("Internal Error! This form contains no instance of IBMVSWizBaseUIManager", "Error");
                return;
            }

            UiManager = manager;
            LoadWizard(ObjectName, Interactive, Arguments);
            uiManager.AddPageChangingHandler(new WizardUIManager.PageChangingHandler(HandleNavigation));
            uiManager.AddTextHandler(new WizardUIManager.PageTextHandler(ResolvePageText));
            this.Text = Title;
            this.AccessibleDescription = uiManager.AccessibleDescription;
            this.AccessibleName = uiManager.AccessibleName;
        }

        /// <summary>
        /// Copies the page's accessibility text onto the form and returns its description as the
        /// resolved text; a null page yields null and leaves the form unchanged.
        /// </summary>
        protected virtual string ResolvePageText(object sender, WizardPage page, string text)
        {
            if (page == null)
            {
                return null;
            }
            this.AccessibleDescription = page.AccessibleDescription;
            this.AccessibleName = page.AccessibleName;
            return this.AccessibleDescription;
        }

        protected virtual void LoadWizard(string A_0, bool A_1, object[] A_2)
        {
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardHostForm));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (System.Drawing.Size)resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            this.ClientSize = (System.Drawing.Size)resources.GetObject("$this.ClientSize");
            this.ControlBox = false;
            this.Enabled = (bool)resources.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("$this.ImeMode");
            this.Location = (System.Drawing.Point)resources.GetObject("$this.Location");
            this.MaximizeBox = false;
            this.MaximumSize = (System.Drawing.Size)resources.GetObject("$this.MaximumSize");
            this.MinimizeBox = false;
            this.MinimumSize = (System.Drawing.Size)resources.GetObject("$this.MinimumSize");
            this.Name = "IBMVSWizardWidgetHosterForm";
            this.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
            this.ShowInTaskbar = false;
            this.StartPosition = (System.Windows.Forms.FormStartPosition)resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.Closing += new System.ComponentModel.CancelEventHandler(WizardHostForm_Closing);
        }

        /// <summary>
        /// Returns true only after a Finish or Cancel that closes the form; every other path returns
        /// false.
        /// </summary>
        protected bool HandleNavigation(object sender, WizardPage page, WizardUIManager.WizardButton button)
        {
            if (button == WizardUIManager.WizardButton.Finish)
            {
                if (UiManager.IsOkToExit())
                {
                    // The project page is checked only when auto-load is off and a project widget
                    // exists.
                    bool projectValid = uiManager.IsAutoLoad()
                        || UiManager.DB2ProjSelWidget == null
                        || UiManager.DB2ProjSelWidget.Validation();
                    if (!projectValid)
                    {
                        // On failure the wizard jumps to the page that needs attention, and the
                        // counter is reread from Flags so the title matches it.
                        uiManager.GetWizard().SelectedPage = uiManager.GetDB2ProjectPage();
                        currentStep = uiManager.Flags;
                        UpdateTitle();
                        return false;
                    }

                    if (uiManager.UserScriptOptionsWidget == null
                        || uiManager.UserScriptOptionsWidget.ValidateTheFileExistance())
                    {
                        DialogResult = DialogResult.OK;
                        UiManager.ToXML();
                        Close();
                        return true;
                    }

                    uiManager.GetWizard().SelectedPage = uiManager.GetScriptOptionsPage();
                    currentStep = uiManager.Flags;
                    UpdateTitle();
                    return false;
                }
            }
            else if (button == WizardUIManager.WizardButton.Next)
            {
                WizardUIManager manager = (WizardUIManager)sender;
                // Example: on step 2, Next sets 3 here and in Flags, and the resync at the end
                // then titles the form with step 3.
                CurrentStep = CurrentStep + 1;
                if (page != ActivePage)
                {
                    UpdateTitle();
                }
                else
                {
                    this.Text = string.Concat(Title, " - ", CNLS.loadString("WIZ_PAGE5_TITLE_BAR"));
                    return false;
                }
            }
            else if (button == WizardUIManager.WizardButton.Back)
            {
                WizardUIManager manager = (WizardUIManager)sender;
                CurrentStep = CurrentStep - 1;
                if (CurrentStep <= 0)
                {
                    this.Text = Title;
                }
                else
                {
                    UpdateTitle();
                }
            }
            else if (button == WizardUIManager.WizardButton.Cancel)
            {
                if (UiManager.IsOkToCancel())
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return true;
                }
            }

            // Reached by a refused Finish or Cancel, by every Back and by every Next but the one on
            // the last page, so the title ends up drawn from Flags.
            currentStep = uiManager.Flags;
            UpdateTitle();
            return false;
        }

        /// <summary>
        /// Steps at or below 0 are clamped to 0, which also resets Flags, and show the bare title;
        /// step 3 shows Title, " - " and the loaded step string formatted with "3".
        /// </summary>
        protected void UpdateTitle()
        {
            if (CurrentStep <= 0)
            {
                CurrentStep = 0;
                this.Text = Title;
                return;
            }
            string[] args = new string[] { CurrentStep.ToString() };
            this.Text = string.Concat(Title, " - ", CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR", args));
        }

        virtual public string GetXml()
        {
            return UiManager.GetXML();
        }

        // Function GetCodeText
        // Purpose:
        //      Obtain code that the current wizard page will generate.
        virtual public string GetCodeText()
        {
            return UiManager.GetCode();
        }

        virtual public void SetXml(string A_0)
        {
            UiManager.SetXML(A_0);
        }

        virtual public XmlDocument GetDOM()
        {
            // ToXML is called first, as in the other entry points, before MasterModelDOM is
            // returned.
            UiManager.ToXML();
            return UiManager.MasterModelDOM;
        }

        #region Event Handlers
        /// <summary>
        /// When no manager is assigned, closing is always allowed.
        /// </summary>
        private void WizardHostForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (UiManager != null)
                e.Cancel = !UiManager.OkToShutDown;
        }
        #endregion

        #endregion
    }
}
