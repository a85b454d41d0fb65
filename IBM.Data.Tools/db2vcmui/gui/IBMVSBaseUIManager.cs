using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// A base user interface manager UI control.
	/// </summary>
	public class IBMVSBaseUIManager : IBMVSWidgetManager 
	{
		/// <summary>
		/// Creator of this manager must call this if the child widgets  (as a group)
		///  of this manager must be used on a wiz and the wiz's caption and description
		///  must have the right culturization and proper size prior to initialization of this wizard control..
		/// </summary>
		/// <param name="wiz"></param>
		public static void NormalizeTheWizardCaptionAndDesc(ActiproSoftware.Wizard.Wizard wiz)
		{
		}

		private IContainer components;

		private IBMVSScriptOptionsWidget m_userScriptOptionsWidget;
		private IBMVSDB2SelectProjWidget m_db2ProjSelWidget;

		public IBMVSBaseUIManager() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit dispose. The base call runs
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSBaseUIManager));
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
			this.Name = "IBMVSBaseUIManager";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion

		private bool m_okToShutDown = true;


		/// <summary>
		/// When designer gets the fully qualified assembly class name,
		///   it'll create this class and call the DesignerInitializer().
		///   This method does not have host control from which this UI control belongs.
		/// </summary>
		/// <param name="dataConnectionXML">optional, the database connection XML describes the source object</param>
		public void DesignerInitializer(string dataConnectionXML)
		{
			// Designer mode is set before DesignerSetUp, so an override already sees it.
			InDesignerMode = true;

		    string xmlTagName;
		    string id;
            DesignerSetUp(out xmlTagName, out id);

			// Initialize UI Manager and all its children UI widgets
			Initialize(xmlTagName, dataConnectionXML, null, id, true);		// designer true
		}

		/// <summary>
		/// By default this returns the current tag and ID, which are the values from before
		/// Initialize. A null or blank tag is replaced later in Initialize.
		/// </summary>
		protected virtual void DesignerSetUp(out string topLevelRootXmlTagName, out string id)
		{
			topLevelRootXmlTagName = XMLManagerRootTagName;
			id = ManagerID;
		}

		/// <summary>
		/// When designer gets the fully qualified assembly class name,
		///   it'll create this class and call the DesignerInitializer().
		///   This method does not have host control from which this UI control belongs.
		/// </summary>
		/// <param name="dataConnectionXML">optional, the database connection XML describes the source object</param>
		/// <param name="host">when not used in designer, it'll contain this object's caller control, wiz control</param>
		/// <param name="topLevelRootXmlTagName">the root tag name, which is used in this.ToXML() and  in this.FromXML(string)</param>
		/// <param name="id">optional, can be null or string.empty</param>
		public virtual void Initialize(string topLevelRootXmlTagName, string dataConnectionXML, Control host, string id)
		{
			// Keeps the current designer mode, so a manager set up through DesignerInitializer
			// stays in designer mode.
			Initialize(topLevelRootXmlTagName, dataConnectionXML, host, id, InDesignerMode);
		}

		public virtual void Initialize(string topLevelRootXmlTagName, string dataConnectionXML, Control host, string managerID, bool designerMode)
		{
			InDesignerMode = designerMode;
			ManagerID = managerID;
			DataConnectionXML = dataConnectionXML;
			Host = host;

			// A null or blank tag falls back to "IBM_VS_WIDGET_MANAGER". The chosen tag serves
			// both as the root tag for XML and as the model XPath.
			if ((null==topLevelRootXmlTagName) || (0==topLevelRootXmlTagName.Trim().Length))
				topLevelRootXmlTagName = "IBM_VS_WIDGET_MANAGER";
			XMLManagerRootTagName = topLevelRootXmlTagName;
			ModelDOMXpath = topLevelRootXmlTagName;

			// Find out which is the builtin widget, if any
		    IBMVSScriptOptionsWidget scriptOptWidget;
		    IBMVSDB2SelectProjWidget db2ProjSelWidget;
            // Only direct children are searched, not nested controls. The first match of each type
            // wins, a widget assigned before this call is kept, and the loop stops early once both
            // are known.
            foreach(Control control in Controls)
			{
				scriptOptWidget = control as IBMVSScriptOptionsWidget;
				db2ProjSelWidget = control as IBMVSDB2SelectProjWidget;

				if (null==UserScriptOptionsWidget && null!=scriptOptWidget)
				{
					UserScriptOptionsWidget = scriptOptWidget;
					if ((null != DB2ProjSelWidget))
						break;
				}

				if(null == DB2ProjSelWidget && null != db2ProjSelWidget)
				{
					DB2ProjSelWidget = db2ProjSelWidget;
					if ((null != UserScriptOptionsWidget))
						break;
				}
			}

			// Other manager-specific tasks
			this.CreateTheMasterDOM();

			// Initializations
			_initializeTheBuiltInWidgets();
			// The built-in widgets are initialized after the master DOM is created but before the
			// master model and the other children are.
			this.InitializeTheMasterDomModel(topLevelRootXmlTagName);
			this.InitializeTheChildren(this, topLevelRootXmlTagName);	// Initialize children widgets with XML from this. top XML.

			// Adjust/Resize the controls in NL-specific ways
			this.NLSize();

			// Cleanup/Final Tasks
			PostInitialize();

			// This runs after resizing and PostInitialize, so it also covers controls added by
			// those steps.
			_CNLS.SetControlsImeModeProperty(this);			// IME = Input Method Editor
			UserSettingsUtil.setFontForControl(this);
		}

		private void _initializeTheBuiltInWidgets()
		{
			if (null != UserScriptOptionsWidget)
				UserScriptOptionsWidget.Initialize(XMLManagerRootTagName, this, UserData);

			if (null != DB2ProjSelWidget)
				DB2ProjSelWidget.Initialize(XMLManagerRootTagName, this, UserData);

			if (null != SummaryWidget)
			{
				// Unlike the other built-in widgets, the summary page gets a null root tag. Each
				// call to Initialize adds another handler subscription.
				SummaryWidget.Initialize(null, this, UserData);
				SummaryWidget.OnShowGeneratedCodeButtonClick += SummaryPage_ShowGeneratedCodeButtonClick;
			}
		}

		/// <summary>
		/// Always resets the flag and allows exit. Overrides can veto by returning false.
		/// </summary>
		public virtual bool IsOkToExit()
		{
			OkToShutDown = true;
			return OkToShutDown;
		}

		/// <summary>
		/// Always resets the flag and allows cancel. Overrides can veto by returning false.
		/// </summary>
		public virtual bool IsOkToCancel()
		{
			OkToShutDown = true;
			return OkToShutDown;
		}


		/// <summary>
		/// Update child widgets'  summary info.
		/// </summary>
		public void UpdateSummary()
		{
			if (null == SummaryWidget)
				return;

			SummaryWidget.Clear();
			// The return value is discarded. The call runs after the summary is cleared and before
			// any widget writes its summary.
			ToXML();
			UpdateSummary(SummaryWidget);
			if (null != UserScriptOptionsWidget && null != SummaryWidget)
			{
				UserScriptOptionsWidget.UpdateSummary(SummaryWidget);
			}

			if(null!=DB2ProjSelWidget)
				DB2ProjSelWidget.UpdateSummary(SummaryWidget);
		}

		/// <summary>
		/// Get this script options ui widget
		/// </summary>
		public IBMVSScriptOptionsWidget UserScriptOptionsWidget
		{
		    get { return m_userScriptOptionsWidget; }
		    set { m_userScriptOptionsWidget = value; }
		}

		public IBMVSDB2SelectProjWidget DB2ProjSelWidget
		{
		    get { return m_db2ProjSelWidget; }
		    set { m_db2ProjSelWidget = value; }
		}

		IBMVSSummaryPageWidget m_summaryPageWidget = null;
		/// <summary>
		/// Return this summary page ui widget
		/// </summary>
		protected IBMVSSummaryPageWidget SummaryWidget
		{
			get { return m_summaryPageWidget; }
		    set { m_summaryPageWidget = value; }
		}


		//--------------------------------------------------------------------------
		//	Wizard and Build+Deploy Script Pane Related
		//--------------------------------------------------------------------------


		/// <summary> Handles the summary page's request to show the generated code </summary>
		internal string SummaryPage_ShowGeneratedCodeButtonClick(object sender, ref string title, ref string statusBarNameOfCode)
		{
			// The override's out values overwrite whatever the caller passed in, even when they
			// are null.
			string title_1 = null;
			string statusBarNameOfCode_1 = null;
			string code = SummaryPageShowGeneratedCodeClick(out title_1, out statusBarNameOfCode_1);
			title = title_1;
			statusBarNameOfCode = statusBarNameOfCode_1;

			// Only null triggers the fallback; an empty string is returned as is.
			if (null == code)
				code = GetCode();

			// A null or whitespace-only title is replaced by the localized "GENERATED_CODE"
			// string.
			if ((title == null) || (0 == title.Trim().Length))
				title = CNLS.loadString("GENERATED_CODE");

			return code;
		}


		protected virtual string SummaryPageShowGeneratedCodeClick(out string title, out string statusBarNameOfCode)
		{
			title = CNLS.loadString("GENERATED_CODE");
			statusBarNameOfCode = null;
			return GetCode();
		}



		// MISC
		public bool OkToShutDown
		{
			get { return m_okToShutDown; }
			set { m_okToShutDown = value; }
		}

		private bool m_inDesignerMode;

	    public bool InDesignerMode
		{
			get { return m_inDesignerMode; }
			set { m_inDesignerMode = value; }
		}


		/// <summary>
		/// Sets the designer specific top tag name and id.
		/// Currently the default behavior is the same as Wiz Mngr.
		/// </summary>
		/// <param name="topLevelRootXmlTagName"></param>
		/// <param name="id"></param>
		protected virtual void GetDesignerTopRootXMLTag(out string topLevelRootXmlTagName, out string id)
		{
			topLevelRootXmlTagName = XMLManagerRootTagName;
			id = ManagerID;
		}

		/// <summary>
		/// Return/get this UI manager's code/script generated
		/// </summary>
		/// <returns></returns>
		public virtual string GetCode()
		{
			return GenerateCode();
		}

		/// <summary>
		///  The control hosting this manager, if any.
		/// </summary>

		protected System.Windows.Forms.Control Host
		{
			get { return m_host; }
			set { m_host = value; }
		}
		private System.Windows.Forms.Control m_host = null;

	}
}
