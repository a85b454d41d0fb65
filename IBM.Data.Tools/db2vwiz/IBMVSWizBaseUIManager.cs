/*
 * Hosts a wizard-style editor: the manager finds its wizard child control and the summary,
 * script-option and database-selection pages inside it, hooks their events, and then runs the base
 * initialization. Button clicks on the wizard or any of its pages go to the
 * WizardButtonsClickEvent subscriber, or to the default exit or cancel checks, and the result sets
 * OkToShutDown. After initialization, PostInitialize removes or relabels pages according to
 * designer mode and HideDB2ProjSelPage. processWizard then reads the generated SQL and XML, checks
 * that the XML asks for a create, and passes the SQL, with any container options, to a new master
 * Model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

using ActiproSoftware.Wizard;

using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.db2vwiz
{
	/// <summary>
	/// This class is the "Wizard" version of our base/container UI manager.
	/// </summary>
	/// 
	
	//===================================================
	// MAJOR: to customize for the different objects
	//===================================================
	public class IBMVSWizBaseUIManager : IBMVSBaseUIManager
	{
		/// <summary>
		/// Set only through ActiproWizardObject, which also wires the button handlers. It stays
		/// null until Initialize finds a wizard among the direct child controls.
		/// </summary>
		private ActiproSoftware.Wizard.Wizard m_wizard;
		private System.ComponentModel.Container components;
		public int WizardStepNumber;
		/// <summary>
		/// Page that holds the IBMVSDB2SelectProjWidget. PostInitialize removes it from the wizard
		/// when HideDB2ProjSelPage is true.
		/// </summary>
		protected ActiproSoftware.Wizard.WizardPage m_db2SelPage;
		protected ActiproSoftware.Wizard.WizardPage m_userScriptOptionsPage;
		/// <summary>
		/// Parent of SummaryWidget. The SelectionChanging handler compares against it to refresh
		/// the summary before the page is shown.
		/// </summary>
		protected ActiproSoftware.Wizard.WizardPage m_summaryPage;

		#region Initialize

		/// <summary>
		/// Null listeners are ignored. A new delegate is built here, and RemoveListener can still
		/// unsubscribe it because delegates with the same target and method compare equal.
		/// </summary>
		public void AddListener(ProcessDesignerListenerBase listener)
		{
		    if (null != listener)
		    {
		        processDesignerEvent += new ProcessDesignerEventHandler(listener.ProcessDesigner);
            }
        }

		public void RemoveListener(ProcessDesignerListenerBase listener)
		{
		    if (null != listener)
		    {
		        processDesignerEvent -= new ProcessDesignerEventHandler(listener.ProcessDesigner);
            }
        }

		//AREA IN USE
		public IBMVSWizBaseUIManager()
		{
			// The root tag set here is the value the three-argument Initialize overload passes on.
			InitializeComponent();
			this.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components!=null) {components.Dispose();}
			base.Dispose(disposing);
		}

		#region InitializeNeededComponents
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSWizBaseUIManager));
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "IBMVSWizBaseUIManager";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion
		//AREA IN USE - MAIN ENTRY POINT
		//AREA IN USE
		public void Initialize(string topLevelRootXmlTagName, string dataConnectionXML, System.Windows.Forms.Control wizardHoster)
		{
			// Each overload funnels into the six-argument Initialize. This one passes a null
			// manager id.
			this.Initialize(topLevelRootXmlTagName, dataConnectionXML, wizardHoster, null);
		}

		//AREA IN USE
		public override void Initialize(string topLevelRootXmlTagName, string dataConnectionXML, System.Windows.Forms.Control wizardHoster, string id)
		{
			// Reuses the current InDesignerMode and HideDB2ProjSelPage values, so setting those
			// properties before this call controls the result.
			Initialize(topLevelRootXmlTagName, dataConnectionXML, wizardHoster, id, InDesignerMode, HideDB2ProjSelPage);
		}

		//AREA IN USE
        public override void Initialize(string topLevelRootXmlTagName, string dataConnectionXML, System.Windows.Forms.Control host, string managerID, bool designerMode)
        {
            // This overload always hides the database selection page by passing true.
            Initialize(topLevelRootXmlTagName, dataConnectionXML, host, managerID, designerMode, true);
        }

        public virtual void Initialize(string dataConnectionXML, System.Windows.Forms.Control host, bool hideDb2ProjSelPage)
        {
            // Takes the root tag and manager id from the object's current XMLManagerRootTagName
            // and ManagerID.
            Initialize(this.XMLManagerRootTagName, dataConnectionXML, host, ManagerID, InDesignerMode, hideDb2ProjSelPage);
        }

		public virtual void Initialize(string topLevelRootXmlTagName, string dataConnectionXML, System.Windows.Forms.Control wizardHoster, string id, bool designerMode, bool hideDb2ProjSelPage)
		{
		    // The wait cursor is shown for the whole setup, and the saved cursor is put back both
		    // on the early error return and at the end.
		    Cursor oldCursor = System.Windows.Forms.Cursor.Current;
		    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

		    // Set the designer mode variable
		    InDesignerMode = designerMode;

            // Must be stored before base.Initialize runs, because PostInitialize reads this flag
            // to decide whether the database page is removed.
            HideDB2ProjSelPage = hideDb2ProjSelPage;

		    // Start working on the UI
		    // First step is to locate the actipro wizard control

		    foreach (System.Windows.Forms.Control c in Controls)
		    {
		        // Only direct children are searched, and the first compatible control wins.
		        // Assigning it through the property also attaches all button click handlers.
		        if (IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.Are2TypesCompatible(c.GetType(), typeof(ActiproSoftware.Wizard.Wizard)))
		        {
		            ActiproWizardObject = (ActiproSoftware.Wizard.Wizard)c;

		            break;
		        }
		    }
            // With no wizard nothing further can be wired, so the method shows the message and
            // returns before base.Initialize runs.
            if (null == m_wizard)
            {
                System.Windows.Forms.Cursor.Current = oldCursor;

                MessageBox.Show(
                    "Internal Error: The container does not seem to have an ActiproWizard child control! - try again!",
                    "Error");

                return;
            }

            // set the font
            UserSettingsUtil.setFontForControl(m_wizard);

            // The user's font name and size replace the renderer's caption and description fonts
            // below.
            string fontName = null;
            UserSettingsUtil.getFontName(out fontName);
            System.Single fontSize = 0;
            UserSettingsUtil.getFontSize(out fontSize);

            // The new size is the renderer's size minus 8 plus the user size, while the style is
            // kept. For example, a 12-point caption with a user size of 9 becomes 12 - 8 + 9 = 13
            // points.
            System.Drawing.Font font = new Font(fontName, ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(m_wizard.Renderer)).WizardPageCaptionFont.Size - 8 + fontSize, ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(m_wizard.Renderer)).WizardPageCaptionFont.Style);
            ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(m_wizard.Renderer)).WizardPageCaptionFont = (System.Drawing.Font)font;  // this will change the font on the actiprowizard database user settings page.

            font = new Font(fontName, ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(m_wizard.Renderer)).WizardPageDescriptionFont.Size - 8 + fontSize, ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(m_wizard.Renderer)).WizardPageDescriptionFont.Style);
            ((ActiproSoftware.Wizard.WindowsClassicWizardRenderer)(m_wizard.Renderer)).WizardPageDescriptionFont = (System.Drawing.Font)font;

            // Locate the script options page
            // Locate the summary page

		    foreach(ActiproSoftware.Wizard.WizardPage page in m_wizard.Pages)
		    {
                // First check for the summary wizard page
                if (null == SummaryWidget)
                {
                    // Each widget is looked up only among the page's direct child controls, and
                    // once found it is not searched for again on later pages.
                    SummaryWidget = (IBMVSSummaryPageWidget)checkForTheObject(page, typeof(IBMVSSummaryPageWidget));
                }

                // Second check for the script option page
                if (null == UserScriptOptionsWidget)
                {
                    UserScriptOptionsWidget = (IBMVSScriptOptionsWidget)checkForTheObject(page, typeof(IBMVSScriptOptionsWidget));

                    if (null != UserScriptOptionsWidget)
                    {
                        // The script options page is remembered so that DB2UserScriptOptionsPage
                        // can return it.
                        m_userScriptOptionsPage = page;
                    }
                }

                // The loop stops early only when all three widgets are already set. This check
                // runs before the database page lookup for the current page.
                if (null != UserScriptOptionsWidget && null != SummaryWidget
                    && null != DB2ProjSelWidget)
                {
                    // Found all of them
                    break;
                }

                // Third check for the database selection page

                if (null == m_db2SelPage)
                {
                    // The database widget is searched for only while m_db2SelPage is still unset.
                    DB2ProjSelWidget = (IBMVSDB2SelectProjWidget)checkForTheObject(page, typeof(IBMVSDB2SelectProjWidget));

                    if (null != DB2ProjSelWidget)
                    {
                        m_db2SelPage = page;
                    }
                }

		    }
            // Both page changes and entering the wizard refresh the accessibility text and move
            // focus to the current page.
            m_wizard.SelectionChanged +=new EventHandler(wizard1_AfterPageSelect);
		    m_wizard.Enter += new EventHandler(wizard1_Enter);
		    if (null != SummaryWidget)
		    {
                // The summary page is taken as the widget's parent, which relies on the widget
                // being a direct child of a WizardPage.
                m_summaryPage = (ActiproSoftware.Wizard.WizardPage)SummaryWidget.Parent;
		        // The summary is rebuilt before the page is selected, so it reflects what was
		        // entered on earlier pages.
		        m_wizard.SelectionChanging += new WizardPageCancelEventHandler(SummaryPage_BeforePageSelect);
		    }

		    // A null, empty or whitespace-only tag falls back to the same default root tag the
		    // constructor sets.
		    if (null == topLevelRootXmlTagName || 0 == topLevelRootXmlTagName.Trim().Length)
		    {
		        topLevelRootXmlTagName = "IBM_VS_WIZARD_UI_MANAGER";
		    }

		    // Initialize the base functionality
		    base.Initialize(topLevelRootXmlTagName, dataConnectionXML, wizardHoster, id, designerMode);

		    System.Windows.Forms.Cursor.Current = oldCursor;
		}
        
        /// <summary>
        /// The selected page's accessible name and description are copied to the wizard and then to
        /// this control. When an accessibility subscriber exists, its returned string becomes this
        /// control's Text. Callers make sure SelectedPage is not null first.
        /// </summary>
        protected virtual void SetAccessibilityProperties()
        {
            m_wizard.AccessibleDescription = m_wizard.SelectedPage.AccessibleDescription;
            m_wizard.AccessibleName = m_wizard.SelectedPage.AccessibleName;
            this.AccessibleName = m_wizard.AccessibleName;
            this.AccessibleDescription = m_wizard.AccessibleDescription;
            string desc = null;
            if (null != this.OnWizardAccessibilityEvent)
            {
                desc = OnWizardAccessibilityEvent(this, m_wizard.SelectedPage, null);
                this.Text = desc;
            }
        }

		private void wizard1_AfterPageSelect(object sender, EventArgs e)
		{
            if (null != m_wizard.SelectedPage)
            {
                SetAccessibilityProperties();

                m_wizard.SelectedPage.Focus();
            }
        }
		private void wizard1_Enter(object sender, EventArgs e)
		{
            if (null != m_wizard.SelectedPage)
            {
                SetAccessibilityProperties();

                m_wizard.SelectedPage.Focus();
            }
        }

		#endregion

		/// <summary>
		/// Called from the base initialization after setup. Designer mode forces the database page
		/// to stay, shows the generate-code button, and drops the first page and the summary page.
		/// </summary>
		protected override void PostInitialize()
		{
		    if (InDesignerMode)
		    {
		        HideDB2ProjSelPage = false;
		        if (null != UserScriptOptionsWidget)
		        {
		            UserScriptOptionsWidget.ibmvsShowGenCodeButton1.Visible = true;
                }

                // Removes whichever page is at index 0 at this point, before any database page
                // removal below.
                m_wizard.Pages.RemoveAt(0);
                if (null != m_summaryPage)
                {
                    m_wizard.Pages.Remove(m_summaryPage);
                    // Clearing SummaryWidget keeps later code from treating the removed summary
                    // page as present.
                    SummaryWidget = null;
                }
		    }
            if (HideDB2ProjSelPage)
            {
                if (null != m_db2SelPage)
                {
                    // Remove the db2 page and the widget
                    DB2ProjSelWidget = null;
                    m_wizard.Pages.Remove(m_db2SelPage);
                }
            }
            else
            {
                // When the database page stays, generating drop statements is turned off, and
                // ToXML is called so the script options widget's XML reflects that choice.
                UserScriptOptionsWidget.GenDropStmnt.Checked = false;
                UserScriptOptionsWidget.ToXML();

                if (null != m_db2SelPage)
                {
                    // The caption and description come from localized strings and are copied into
                    // the accessible name and description for screen readers.
                    m_db2SelPage.PageCaption = CNLS.loadString("DB2PROJECT_SELECTION_PAGE_TITLE");
                    m_db2SelPage.AccessibleName = m_db2SelPage.PageCaption;

                    m_db2SelPage.PageDescription = CNLS.loadString("DB2PROJECT_SELECTION_PAGE_DESC");
                    m_db2SelPage.AccessibleDescription = m_db2SelPage.PageDescription;
                }
            }
		}

		// A property to return the DB2 selection page
        public ActiproSoftware.Wizard.WizardPage DB2SelectionPage
        {
            get
            {
                return m_db2SelPage;
            }
        }

        // A property to return the DB2 script options page
        public ActiproSoftware.Wizard.WizardPage DB2UserScriptOptionsPage
        {
            get
            {
                return m_userScriptOptionsPage;
            }
        }

        #region CustomizeUI

        public bool HideDB2ProjSelPage
        {
            get
            {
                return m_hideDB2ProjSelPage;
            }

            set
            {
                m_hideDB2ProjSelPage = value;
            }
        }
        /// <summary>
        /// Defaults to true, so the database selection page is hidden unless a caller or designer
        /// mode turns this off.
        /// </summary>
        private bool m_hideDB2ProjSelPage = true;

        #endregion

        #region EventHandling
     
        /// <summary>
        /// A subscriber returns a bool. For Finish and Cancel this value becomes OkToShutDown, and
        /// for Next, Back and Help it is ignored.
        /// </summary>
        public delegate bool IBMVSWizPageChangeEventHandler(object sender, WizardPage wizardPage, ClickButtonAction nextBackClick);
        public event IBMVSWizPageChangeEventHandler WizardButtonsClickEvent;

        /// <summary>
        /// A subscriber returns the text that SetAccessibilityProperties assigns to this control's
        /// Text. The desc argument is always passed as null here.
        /// </summary>
        public delegate string IBMVSWizAccessEventHandler(object sender, WizardPage wizardPage, string desc);
        public event IBMVSWizAccessEventHandler OnWizardAccessibilityEvent;

        /// <summary>
        /// The values are fixed explicitly from 0 to 4, so subscribers can compare them as numbers.
        /// </summary>
        public enum ClickButtonAction
        {
            NEXT_BUTTON = 0,
            BACK_BUTTON = 1,
            FINISH_BUTTON = 2,
            CANCEL_BUTTON = 3,
            HELP_BUTTON = 4,
        }

        /// <summary>
        /// Handles SelectionChanging for every page but acts only when the target is the summary
        /// page. It never sets Cancel.
        /// </summary>
        private void SummaryPage_BeforePageSelect(object sender, WizardPageCancelEventArgs e)
        {
            if (e.Page == m_summaryPage)
            {
                UpdateSummary();
            }
        }

        public delegate void ProcessDesignerEventHandler(Object sender, ProcessDesignerEventArgs eventData);
        public event ProcessDesignerEventHandler processDesignerEvent;
		
		#endregion

        #region Helpers

        /// <summary>
        /// Returns the first direct child control of the page that is compatible with the given type, or null
        /// </summary>
        /// <param name="page"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private System.Windows.Forms.Control checkForTheObject(ActiproSoftware.Wizard.WizardPage page, Type type)
        {
            // Only immediate children are checked, not nested controls. The first match in the
            // Controls collection order is returned.
            foreach (System.Windows.Forms.Control c in page.Controls)
            {
                if (IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.Are2TypesCompatible(c.GetType(), type))
                {
                    // Found the c
                    return c;
                }
            }

            return null;
        }
        #endregion

        #region Handling wizard events

        /// <summary>
        /// The same handler is attached both to the wizard and to every page that exists when
        /// ActiproWizardObject is set.
        /// </summary>
        protected virtual void m_wizard_NextButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            if (null != WizardButtonsClickEvent)
            {
                WizardButtonsClickEvent(this, m_wizard.SelectedPage, ClickButtonAction.NEXT_BUTTON);
            }
        }

        protected virtual void m_wizard_BackButtonClick(object sender, WizardPageCancelEventArgs e)
        {
            if (null != WizardButtonsClickEvent)
            {
                WizardButtonsClickEvent(this, m_wizard.SelectedPage, ClickButtonAction.BACK_BUTTON);
            }
        }

        /// <summary>
        /// Without a subscriber, the base IsOkToExit check decides whether the host may shut down
        /// after Finish.
        /// </summary>
        protected virtual void m_wizard_FinishButtonClick(object sender, EventArgs e)
        {
            if (null != WizardButtonsClickEvent)
            {
                OkToShutDown = WizardButtonsClickEvent(this, m_wizard.SelectedPage, ClickButtonAction.FINISH_BUTTON);
            }
            else
            {
                OkToShutDown = IsOkToExit();
            }
        }

        /// <summary>
        /// Without a subscriber, the base IsOkToCancel check decides whether the host may shut down
        /// after Cancel.
        /// </summary>
        protected virtual void m_wizard_CancelButtonClick(object sender, EventArgs e)
        {
            if(null != WizardButtonsClickEvent)
            {
                OkToShutDown = WizardButtonsClickEvent(this, m_wizard.SelectedPage, ClickButtonAction.CANCEL_BUTTON);
            }
            else
            {
                OkToShutDown = IsOkToCancel();
            }
        }

        protected virtual void m_wizard_HelpButtonClick(object sender, EventArgs e)
        {
            if (null != WizardButtonsClickEvent)
            {
                WizardButtonsClickEvent(this, m_wizard.SelectedPage, ClickButtonAction.HELP_BUTTON);
            }
        }
        /// <summary>
        /// A null assignment is ignored and the previous wizard is kept. Only pages already in the
        /// wizard at assignment time get per-page handlers.
        /// </summary>
        public ActiproSoftware.Wizard.Wizard ActiproWizardObject
            {
                get
                {
                    return this.m_wizard;
                }

                set
                {
                    if (null == value)
                    {
                        return;
                    }
            this.m_wizard = value;
            
            m_wizard.HelpButtonClick += new EventHandler(m_wizard_HelpButtonClick);
            m_wizard.CancelButtonClick += new EventHandler(m_wizard_CancelButtonClick);
            m_wizard.FinishButtonClick += new EventHandler(m_wizard_FinishButtonClick);
            m_wizard.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(m_wizard_BackButtonClick);
            m_wizard.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(m_wizard_NextButtonClick);
    	    
	        // Hook up the handlers - Wizard Click Events
            foreach (ActiproSoftware.Wizard.WizardPage p in m_wizard.Pages)
            {
                p.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(m_wizard_NextButtonClick);
                p.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(m_wizard_BackButtonClick);
                p.HelpButtonClick += new System.EventHandler(m_wizard_HelpButtonClick);
                p.CancelButtonClick += new System.EventHandler(m_wizard_CancelButtonClick);
                p.FinishButtonClick += new System.EventHandler(m_wizard_FinishButtonClick);
            }
            }
            }

        #endregion

        //=====================
        // Process method
        //=====================
	    public bool processWizard(out string errorString)
        {
            // Returns true only when create processing reports no error. The out string is set
            // only by processCreateWizard, so it stays null for every early false return and for
            // caught exceptions.
            bool result = false;
            errorString = null;

	        try
	        {
	            string sql = this.GetCode();
                string xml = base.GetXML();

                System.Xml.XmlDocument doc = null;

                // Check the xml
		        if (!XmlUtil.bIsValidXml(xml, out doc)) { return result; }
		        
		        // The XML must contain a DB2 connection element directly under the root, or
		        // nothing is created.
		        XmlNode innerNode = doc.DocumentElement.SelectSingleNode(((CacheElem)CacheElem.DB2_CONNECTION).ToString());
		        if(null == innerNode)
		        {
		            return result;
		        }
	    
                // Based on the current object type, fill the xml with the new values
                string type = doc.DocumentElement.GetAttribute("TYPE");
                // The root element's TYPE attribute picks how XmlProcessor reads the values. An
                // unknown type maps to NONE and stops processing.
                ObjectType objType = db2vcxml.XmlObjectUtil.getObjectTypeFromString(type);

                if (objType == ObjectType.NONE)
                {
                    return result;
                }
	    
                // Based on the current object type, fill the xml with the new values
                string name, ret_create, database, doSyntaxOnly;
                string owner, sqlPl;
                string paramStyle;
                name = ret_create = database = doSyntaxOnly = owner = sqlPl = paramStyle = null;
	    
		        GUI.Designers.XmlProcessor.processXmlFromWizard(doc, objType, innerNode, out name, out ret_create, out database, out doSyntaxOnly,
				        out paramStyle, out owner, out sqlPl);
	    
		        // Creation goes ahead only if the create flag equals "TRUE", compared
		        // case-insensitively. Any other value, including null, returns false.
		        if (string.Compare(ret_create, "TRUE", true) != 0)
		        {
		            return result;
		        }

                // The SQL from GetCode is sent together with the whole document, which
                // processCreateWizard searches for container options.
                processCreateWizard(sql, doc, out errorString);

                // Success when no error was reported
                if (!StringUtil.bIsStringValid(errorString))
                {
                    result = true;
                }
            }
            catch
            {
                // Any exception during generation, parsing or creation is swallowed and reported
                // only as a false result.
                result = false;
            }
        
            return result;
        }
        
        /// <summary>
        /// Creates the object through a new master Model with no listener or task requestor. Only
        /// the container options node is passed as configuration, and any error message comes back
        /// in errorString.
        /// </summary>
        public void processCreateWizard(string sql, XmlDocument masterDom, out string errorString)
        {
            errorString = null;
            Model model = Model.createMaster((ModelListenerBase)null);
            
            XmlDocument doc = new XmlDocument();
            // The CONFIG element is never appended to doc. Its OuterXml is still used as the
            // configuration text.
            XmlNode cfgNode = doc.CreateElement("CONFIG");

            // Only add the special options node
            string xpath = "SP_SPECIFIC_DESCRIPTION/" + Options390.CONTAINER.ToString();
            // The path is SP_SPECIFIC_DESCRIPTION/ followed by the container option name, relative
            // to the root element of the master document.
            XmlNode containerNode = masterDom.DocumentElement.SelectSingleNode(xpath);
            if (null != containerNode)
            {
                // ImportNode with deep set to true copies the node and all its children into the
                // new document, so the master document is left unchanged.
                XmlNode node = doc.ImportNode(containerNode, true);
                if (null != node)
                {
                    cfgNode.AppendChild(node);
                }
            }


            // Without a container node, the configuration argument is null instead of an empty
            // CONFIG element.
            if (null == containerNode)
            {
                model.createNewObjectSync(sql, null, (TaskRequestor)null, out errorString);
            }
            else
            {
                model.createNewObjectSync(sql, cfgNode.OuterXml, (TaskRequestor)null, out errorString);
            }
        }
	}
}
