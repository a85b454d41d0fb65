/*
 * Hosts the stored-procedure widget in a wizard form and saves what it produces. The constructors
 * forward the XML file name, add mode and optional arguments to the base form. The four-argument
 * constructor packs the XML and code file paths into Arguments as a two-element array.
 * InitializeWizard unpacks that array into the widget's XmlFilePath and CodeFilePath, shows the
 * start page, sets up the widget and sets the title. On save, GetCodeForSave and GetXmlForSave
 * take text from the widget, write it to the matching path when one is set, and return it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Db2Wizard.sp.gui
{
	/// <summary>
	/// Hosts the "Create Stored Procedure" wizard.
	/// </summary>
    public class CreateSpWizard : WizardFormBase
    {
		/// <summary>
		/// The only hosted widget; it produces the code and the XML and holds the paths they are
		/// written to.
		/// </summary>
		private CreateSpWidget ibmvsdB2CreateSPWidget1;
		private System.ComponentModel.Container components = null; 
		
		public CreateSpWizard()
		{
			InitializeComponent();   
		}

		public CreateSpWizard(string XMLFileName) : base(XMLFileName)
		{
			InitializeComponent();
		}

		public CreateSpWizard(string XMLFileName, bool AddMode) : base(XMLFileName, AddMode)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates a wizard and passes XML elements to the wizard components.
		/// </summary>
		/// <param name="XMLFileName"> The name and path of the XML file where data will be saved.</param>  
		/// <param name="AddMode">  A Boolean flag used to determine whether appropriate buttons are disabled.</param>
		/// <param name="args"> The paths of the files where the XML and the code are saved.</param>
		public CreateSpWizard(string XMLFileName, bool AddMode, object[] args) : base(XMLFileName, AddMode, args) 
		{
			InitializeComponent();
		}
        
		/// <summary>
		/// Creates a wizard and passes XML elements to the wizard components.
		/// </summary>
		/// <param name="XmlFileName"> The name and path of the XML file where data will be saved.</param>
		/// <param name="xmlFilePath">The path of the file where the XML is saved on finish.</param>
		/// <param name="codeFilePath">The path of the file where the code is saved on finish.</param>
		/// <param name="addMode">A Boolean flag used to determine whether appropriate buttons are disabled.</param>
		public CreateSpWizard(string XmlFileName, string xmlFilePath, 
			string codeFilePath, bool addMode) : base(XmlFileName, addMode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();   
            object[] tempArgs;
            // The order, XML path first and then code path, must match InitializeWizard, which
            // reads args[0] as XmlFilePath and args[1] as CodeFilePath.
            object[] objLIST = new object[2];
			objLIST[0] = xmlFilePath;
			objLIST[1] = codeFilePath;
			tempArgs = objLIST;

			this.Arguments = tempArgs;
		}
        

		/**
		 *Clean up any resources being used.
		 */
		protected override void Dispose(bool disposing)
		{
			// Contained components are released only on an explicit Dispose, not during
			// finalization.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Initializes the form (called by constructors) and the hosted widget. 
		/// </summary> 
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CreateSpWizard));
			this.ibmvsdB2CreateSPWidget1 = new IBM.Data.Tools.Db2Wizard.sp.gui.CreateSpWidget();
			this.SuspendLayout();
			// 
			// ibmvsdB2CreateSPWidget1
			// 
			this.ibmvsdB2CreateSPWidget1.AccessibleDescription = resources.GetString("ibmvsdB2CreateSPWidget1.AccessibleDescription");
			this.ibmvsdB2CreateSPWidget1.AccessibleName = resources.GetString("ibmvsdB2CreateSPWidget1.AccessibleName");
			this.ibmvsdB2CreateSPWidget1.SetWizard(null);
			this.ibmvsdB2CreateSPWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2CreateSPWidget1.Anchor"))); 
			this.ibmvsdB2CreateSPWidget1.AutoScroll = ((bool)(resources.GetObject("ibmvsdB2CreateSPWidget1.AutoScroll")));
			this.ibmvsdB2CreateSPWidget1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateSPWidget1.AutoScrollMargin")));
			this.ibmvsdB2CreateSPWidget1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateSPWidget1.AutoScrollMinSize")));
			this.ibmvsdB2CreateSPWidget1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsdB2CreateSPWidget1.BackgroundImage")));
			this.ibmvsdB2CreateSPWidget1.CodeGenerator = null;
			this.ibmvsdB2CreateSPWidget1.DataConnectionXML = null;
			this.ibmvsdB2CreateSPWidget1.DB2ProjSelWidget = null;
			this.ibmvsdB2CreateSPWidget1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2CreateSPWidget1.Dock")));
			this.ibmvsdB2CreateSPWidget1.Enabled = ((bool)(resources.GetObject("ibmvsdB2CreateSPWidget1.Enabled")));
			this.ibmvsdB2CreateSPWidget1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2CreateSPWidget1.Font")));
			this.ibmvsdB2CreateSPWidget1.SetAutoLoad(true);
			this.ibmvsdB2CreateSPWidget1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2CreateSPWidget1.ImeMode")));
			this.ibmvsdB2CreateSPWidget1.InDesignerMode = false;
			this.ibmvsdB2CreateSPWidget1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2CreateSPWidget1.Location")));
			this.ibmvsdB2CreateSPWidget1.MasterModelDOM = null;
			this.ibmvsdB2CreateSPWidget1.ModelDOMXpath = null;
			this.ibmvsdB2CreateSPWidget1.Name = "ibmvsdB2CreateSPWidget1";
			this.ibmvsdB2CreateSPWidget1.OkToShutDown = true;
            this.ibmvsdB2CreateSPWidget1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2CreateSPWidget1.RightToLeft")));
			this.ibmvsdB2CreateSPWidget1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateSPWidget1.Size")));
			this.ibmvsdB2CreateSPWidget1.TabIndex = ((int)(resources.GetObject("ibmvsdB2CreateSPWidget1.TabIndex")));
			this.ibmvsdB2CreateSPWidget1.UIManager = null;
			this.ibmvsdB2CreateSPWidget1.UserScriptOptionsWidget = null;
			this.ibmvsdB2CreateSPWidget1.Value = null;
			this.ibmvsdB2CreateSPWidget1.Visible = ((bool)(resources.GetObject("ibmvsdB2CreateSPWidget1.Visible")));
			this.ibmvsdB2CreateSPWidget1.XMLManagerRootTagName = "";
			// 
			// CreateSpWizard
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.ibmvsdB2CreateSPWidget1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "IBMVSDB2CreateSPWizard";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}

		#endregion
		/// <summary>
		/// Passes the wizard's file and mode settings to the hosted widget and sets the title.
		/// </summary>
		protected override void InitializeWizard(string XMLFileName, bool AddMode, object[] args) 
		{
			DefineManagerBasicElements(ibmvsdB2CreateSPWidget1);

			// Null arguments or any length other than two leave both paths unset, so the save
			// methods return text without writing files.
			if((args != null) && (args.Length == 2))
			{
				ibmvsdB2CreateSPWidget1.XmlFilePath = (string)args[0]; 
				ibmvsdB2CreateSPWidget1.CodeFilePath = (string)args[1];
                
			}

			ActivePage = ibmvsdB2CreateSPWidget1.StartPage;

			ibmvsdB2CreateSPWidget1.DefineWidgetElements("SP", XMLFileName, this, 
				"SP", false, AddMode);

			Title = CNLS.loadString("MAIN_SP_WIZARD_TITLE");
			
		}
		
		/**
		 *Build the code, save it to the code file if one is set, and return it as a string.
		 */
		public override string GetCodeForSave()
		{
            string tmpCode = ibmvsdB2CreateSPWidget1.GetCode();
			// A null or whitespace-only path skips writing. A failure while writing is not caught
			// here and reaches the caller, unlike in GetXmlForSave.
			if (ibmvsdB2CreateSPWidget1.CodeFilePath != null && ibmvsdB2CreateSPWidget1.CodeFilePath.Trim().Length != 0)
			{
				NameUtilities.WriteFileContent(ibmvsdB2CreateSPWidget1.CodeFilePath, tmpCode);
			}
			return tmpCode;
		}
		
		/**
		 * Build the XML string that describes the stored procedure.
		 */
		public override string GetXmlForSave()
		{
			string tmpXML = ibmvsdB2CreateSPWidget1.GetXML();

			// If writing fails, the error is shown in a message box and null is returned instead
			// of the XML that was built.
			try
			{
				if (ibmvsdB2CreateSPWidget1.XmlFilePath != null && ibmvsdB2CreateSPWidget1.XmlFilePath.Trim().Length != 0)
				{
					NameUtilities.WriteFileContent(ibmvsdB2CreateSPWidget1.XmlFilePath, tmpXML);
				}
			}
			catch(Exception e)
			{				
				MessageBox.Show(CNLS.loadString("ERR_XML_WRITE_FILE") +
					" - " + e.Message, CNLS.loadString("ERR_BAD_FILE_WRITE"));
				return null;
			}
			
			return tmpXML;
		}
    }
}
