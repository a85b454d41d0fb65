using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.db2vwiz
{
    /// <summary>
    /// Base class for a Wizard Hoster Form. Which is a form that encapsulates the UI Manager widget and the button handler.
    /// </summary>
    public class IBMVSWizardWidgetHosterForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        //
        // The current wizard step associated with this widget
        //
        private int m_step;

        //
        // The title bar name associated with this WizardHostWindow
        //
        public string WindowTitleText;

        //
        // The UI manager widget that this hoster class encapsulates
        //
        private IBMVSWizBaseUIManager m_wizardWidget;
        //
        // Indicates if the DB2 proj selection page is to be hidden or not.
        //
        public bool HideDB2ProjSelectionPage = true;

        //
        // The wizard page that is supposed to be the last page when the Back and Next buttons are used
        //
        protected WizardPage LastWizardPage;

        //
        // Data connection XML ... Info for making an underlying database connection in the widget.
        //
        public string DataConnectionXML;

        //
        // Tag for the hoster. Some data may be passed here to the wizard widget.
        //
        public object[] DataTag;

        ///<summary>
        /// Constructor used for UI Manager testing
        ///</summary>
        public IBMVSWizardWidgetHosterForm()
        {
            InitializeComponent();
        }

        ///<summary>
        /// Constructor used for UI Manager testing with a database connection DB2 XML
        ///</summary>
        public IBMVSWizardWidgetHosterForm(string dataConnectionXML)
        {
            InitializeComponent();
            DataConnectionXML = dataConnectionXML;
        }

        ///<summary>
        /// Launch the hoster form modally
        ///</summary>
        public DialogResult Launch()
        {
            // This must run first because it finds and assigns WizardWidget, and ToXML is then
            // called on that widget.
            this.internalInitialization();
            if (this.WizardWidget == null)
                return DialogResult.Cancel;
            this.WizardWidget.ToXML();
            return this.ShowDialog();
        }

        //
        // Launch the hoster form modally
        // 
        public DialogResult Launch(string initalXML, bool display)
        {
            this.internalInitialization();
            if (this.WizardWidget == null)
                return DialogResult.Cancel;
            this.WizardWidget.ToXML();
            // SetXML runs after ToXML, so the supplied XML is the last thing written to the
            // widget.
            this.SetXML(initalXML);

            // When display is false the form is never shown and OK is returned. The widget stays
            // loaded with the given XML, so GetXML, GetCode or GetDom can still be called.
            if (display)
            {
                return this.ShowDialog();
            }
            else
                return DialogResult.OK;
        }

        ///<summary>
        /// Constructor used for UI Manager testing with a database connection
        ///<param name="dataConnectionXML">Database connection XML container string</param>
        ///<param name="hideDB2ProjSelPage">Indicates if the DB2 project selection page is to be hidden or not.</param>
        ///</summary>
        public IBMVSWizardWidgetHosterForm(string dataConnectionXML, bool hideDB2ProjSelPage)
        {
            InitializeComponent();
            DataConnectionXML = dataConnectionXML;
            HideDB2ProjSelectionPage = hideDB2ProjSelPage;
        }

        ///<summary>
        /// Constructor used for UI Manager testing with a database connection
        ///<param name="dataConnectionXML">Database connection XML container string</param>
        ///<param name="hideDB2ProjSelPage">Indicates if the DB2 project selection page is to be hidden or not.</param>
        ///<param name="dataTag">Tag for data passing to the hoster. Some data may be passed here to the wizard widget.</param>
        ///</summary>
        public IBMVSWizardWidgetHosterForm(string dataConnectionXML, bool hideDB2ProjSelPage, object[] dataTag)
        {
            InitializeComponent();
            DataConnectionXML = dataConnectionXML;
            HideDB2ProjSelectionPage = hideDB2ProjSelPage;
            DataTag = dataTag;
        }

        ///<summary>
        /// Common initialization stuff for the case of testing the UI and for launch
        ///</summary>
        private void internalInitialization() 
        {
            // A widget already assigned by a subclass is kept. Otherwise the first
            // IBMVSWizBaseUIManager among the form's direct child controls is used; nested
            // controls are not searched.
            IBMVSWizBaseUIManager wiz = WizardWidget;

            if (wiz == null)
            {
                foreach (Control c in Controls)
                {
                    wiz = c as IBMVSWizBaseUIManager;

                    if (wiz != null)
                        break;
                }
            }

            if (wiz == null)
            {
                MessageBox.Show("Internal Error! This form contains no instance of IBMVSWizBaseUIManager", "Error");
                return;
            }

            // Assigning through the property also copies HideDB2ProjSelectionPage onto the widget.
            WizardWidget = wiz;

            // This subclass hook runs before the handlers are attached and before the title is
            // read. A widget or WindowTitleText set inside it is therefore the one that gets wired
            // up and shown.
            this.Initialize(DataConnectionXML, HideDB2ProjSelectionPage, DataTag);
            m_wizardWidget.WizardButtonsClickEvent +=
               new IBMVSWizBaseUIManager.IBMVSWizPageChangeEventHandler(
                  this.WizardWidget_WizardButtonsClickEvent
               );
            m_wizardWidget.OnWizardAccessibilityEvent +=
                new IBMVSWizBaseUIManager.IBMVSWizAccessEventHandler(
                    this.m_wizardWidget_OnWizardAccessibilityEvent);
            this.Text = this.WindowTitleText;
            this.AccessibleDescription = m_wizardWidget.AccessibleDescription;
            this.AccessibleName = m_wizardWidget.AccessibleName;
        }

        protected virtual string m_wizardWidget_OnWizardAccessibilityEvent(object sender, WizardPage wizardPage, string desc)
        {
            // With no page, the form's accessible text stays unchanged and null is returned.
            if (wizardPage == null)
                return null;
            this.AccessibleDescription = wizardPage.AccessibleDescription;
            this.AccessibleName = wizardPage.AccessibleName;
            return this.AccessibleDescription;
        }

        /// <summary>
        /// Empty by default. Subclasses override it to assign the widget and set WindowTitleText.
        /// </summary>
        protected virtual void Initialize(string dataConnXML, bool hideDB2ProjSelPage, object[] dataTag)
        {
        }

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        protected override void Dispose( bool disposing ) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSWizardWidgetHosterForm));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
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
            this.Name = "IBMVSWizardWidgetHosterForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Closing += new CancelEventHandler(IBMVSWizardWidgetHosterForm_Closing);
        }
        #endregion

        #region Accessors & Mutators
        ///<summary>
        /// Accessor for the wizard step number
        ///</summary>
        protected int WizardStepNumber
        {
            get
            {
                return m_step;
            }
            set
            {
                // Keeps the widget's step in step with the form's. Until a widget is assigned,
                // only the form's own counter changes.
                m_step = value;
                if (m_wizardWidget != null)
                    m_wizardWidget.WizardStepNumber = m_step;
            }
        }

        #endregion

        ///<summary>
        /// This function is the function for when the next or back button is pressed
        ///</summary>
        ///<param name="sender">Instance of the wizard UI manager</param>
        ///<param name="wizardPage">The new Wizard page. Null if next is not OK</param>
        ///<param name="nextBackClick">What kind of button press was it? next or back or finish</param>
        protected bool WizardWidget_WizardButtonsClickEvent(object sender, WizardPage wizardPage, IBMVSWizBaseUIManager.ClickButtonAction nextBackClick)
        {
            // Finish checks in this order: the widget's own exit check, then the project selection
            // page (only when it is shown), then the user script file. When a page fails, that
            // page is reselected, the step and title are resynced, and false keeps the wizard
            // open.
            if (nextBackClick.Equals(IBMVSWizBaseUIManager.ClickButtonAction.FINISH_BUTTON))
            {
                if (this.WizardWidget.IsOkToExit())
                {
                    // check here if the wizard is configured to show the project selection page - then we need to make sure no errors will be thrown when the call to get the DOM is made
                    if (!m_wizardWidget.HideDB2ProjSelPage && this.WizardWidget.DB2ProjSelWidget != null &&
                        !this.WizardWidget.DB2ProjSelWidget.Validation() )
                    {
                        // go back to the DB2 project selection page
                        m_wizardWidget.ActiproWizardObject.SelectedPage = m_wizardWidget.DB2SelectionPage;

                        // Update the step counter to reflect the page displayed
                        this.m_step = m_wizardWidget.WizardStepNumber;

                        // Update the title bar as well to reflect the step number
                        this.putUpTheTitleBar();

                        // return false so the wizard does not exit.
                        return false;                       
                    }

                    // check here if the wizard is configured to show the user script options page and if the wizard selection page is configured to show the location of the script file - then check to see if it has not be 
                    // entered. 
                    if (m_wizardWidget.UserScriptOptionsWidget != null && !m_wizardWidget.UserScriptOptionsWidget.ValidateTheFileExistance())
                    {
                        // go back to the DB2 user script options page
                        m_wizardWidget.ActiproWizardObject.SelectedPage = m_wizardWidget.DB2UserScriptOptionsPage;

                        // Update the step counter to reflect the page displayed
                        this.m_step = m_wizardWidget.WizardStepNumber;

                        // Update the title bar as well to reflect the step number
                        this.putUpTheTitleBar();

                        // return false so the wizard does not exit.
                        return false;
                    }
                  
                    
                    // DialogResult is set before Close so that ShowDialog returns OK. ToXML runs
                    // before closing so that the model holds the final page values.
                    this.DialogResult = DialogResult.OK;                   
                    m_wizardWidget.ToXML();
                    this.Close();
                    return true;
                }
            }
            else if (nextBackClick.Equals(IBMVSWizBaseUIManager.ClickButtonAction.NEXT_BUTTON))
            {
                IBMVSWizBaseUIManager wizBaseUIMgr = (IBMVSWizBaseUIManager) sender;
                // The setter also pushes the new step to the widget. The value is read back from
                // the widget at the end of this method.
                this.WizardStepNumber += 1;
                
                if ( wizardPage == this.LastWizardPage )
                {
                    // Change the titlebar to reflect the last wizard page message - derived classes could
                    // do wizard page 4 of the wizard widget hoster or something specific, so let them update
                    // the wizardpage bar with whatever they need.
                    this.m_step = m_wizardWidget.WizardStepNumber;
                    this.Text = this.WindowTitleText + " - " + CNLS.loadString("WIZ_PAGE5_TITLE_BAR");
                    return false;
                }
                else
                {
                    // Update the wizard page number in the title bar text
                    this.putUpTheTitleBar();
                }
            }
            else if (nextBackClick.Equals(IBMVSWizBaseUIManager.ClickButtonAction.BACK_BUTTON))
            {
                IBMVSWizBaseUIManager wizBaseUIMgr = (IBMVSWizBaseUIManager) sender;
                this.WizardStepNumber -= 1;
                // Going back to step 0 or below shows the bare window title.
                if ( this.WizardStepNumber > 0 )              
                    this.putUpTheTitleBar();
                else
                    this.Text = this.WindowTitleText;
            }
            else if ( nextBackClick.Equals(IBMVSWizBaseUIManager.ClickButtonAction.CANCEL_BUTTON))
            {
                // Cancel closes the form only when the widget allows it. Otherwise control falls
                // through, and the step and title are resynced.
                if (this.WizardWidget.IsOkToCancel())
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return true;
                }
            }

            // Update the step number of the hoster
            this.m_step = m_wizardWidget.WizardStepNumber;
            this.putUpTheTitleBar();

            return false;
        }

        ///<summary>
        /// Takes the step number and puts the appropriate message up on the titlebar.
        ///</summary>
        protected void putUpTheTitleBar() {
            // A step of zero or less is clamped to 0 and shows the bare title. For example, step 3
            // shows WindowTitleText, then " - ", then the localized step text formatted with "3".
            if ( this.WizardStepNumber <= 0 )
            {
                this.WizardStepNumber = 0;
                this.Text = this.WindowTitleText;
                return;
            }
            string[] subs = {this.WizardStepNumber.ToString()};
            this.Text = this.WindowTitleText + " - " + 
                CNLS.loadString("NMP_DAWIZARD_STEP_TITLEBAR",subs);
            
        }

        #region UI Manager wrappers
        public virtual string GetXML()
        {
            return m_wizardWidget.GetXML();
        }

        public virtual string GetCode()
        {
            return m_wizardWidget.GetCode();

        }

        public virtual void SetXML(string xml)
        {
            m_wizardWidget.SetXML(xml);
        }

        /// <summary>
        ///  Calls to ToXml() to update the XML attribute of the UI manager and then returns it as a DOM
        /// </summary>
        public virtual System.Xml.XmlDocument GetDom()
        {
            // ToXML runs first so that the returned DOM reflects the widget's current state.
            m_wizardWidget.ToXML();
            return m_wizardWidget.MasterModelDOM;
        }
		#endregion

        private void IBMVSWizardWidgetHosterForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_wizardWidget != null)
            {
                // Closing is vetoed while the widget reports it is not OK to shut down. This
                // covers every close path, including the Close calls after Finish and Cancel.
                e.Cancel = !m_wizardWidget.OkToShutDown;
            }
        }

		#region Accesors & Mutators


        public IBMVSWizBaseUIManager WizardWidget
        {
            get
            {
                return m_wizardWidget;
            }
            set
            {
                m_wizardWidget = value;
                // Assigning null throws here, because the hide flag is copied onto the new widget
                // straight away.
                m_wizardWidget.HideDB2ProjSelPage = this.HideDB2ProjSelectionPage; 
            }
        } // end of WizardWidget
		#endregion
    }
}
