/*
 * Hosts the create-table page in a fixed-size dialog that has no control box and is centred on
 * screen, and starts that page when the base form loads the wizard. Its LoadWizard ignores the
 * args array, leaves no active page set and initializes the page under a fixed XML root tag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Db2Wizard.ctable.gui {
		public class TableWizard : WizardHostForm {
		/// <summary>
		/// The form's only page. It is docked to fill the 666 by 448 client area.
		/// </summary>
		private CreateTableWizard widget_ibmvsdB2CreateTableWizWidget1;
		private System.ComponentModel.Container components;

		#region Constructors

		/// <summary>
		///  Constructor No Args
		/// </summary>
		public TableWizard () : base () {
			InitializeComponent ();
		}

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="xmlRootName"> An XML Tag for the Root of the XML Specification Built by the Wizard</param>
		public TableWizard (string xmlRootName) : base (xmlRootName) {
			InitializeComponent ();
		}

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="xmlRootName"> An XML Tag for the Root of the XML Specification Built by the Wizard</param>
		/// <param name="fDbSync"> Whether or not the Wizard gets Database Information</param>	
		public TableWizard (string xmlRootName, bool fDbSync) : base (xmlRootName, fDbSync) {
			InitializeComponent ();
		}

		#endregion

		protected override void LoadWizard(string xmlRootName, bool fDbSync, object [] args) {
			// get the wizard ui manager
			UiManager(widget_ibmvsdB2CreateTableWizWidget1);

			// The active page is cleared rather than set to a page before InitializeCore runs.
			ActivePage = null;
			// Passes the fixed tag name first, then the caller's root name, this form as host and
			// the WIDGET cache element name.
			widget_ibmvsdB2CreateTableWizWidget1.InitializeCore("TABLE_WIZARD_XML_ROOT", xmlRootName, (Control) this, CacheElem.WIDGET.ToString(), false, fDbSync);
			Title = CNLS.loadString("TABLE_WIZ_TITLEBAR");
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The child components are disposed only when disposing is true. The base form is
			// always disposed.
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TableWizard));
			this.widget_ibmvsdB2CreateTableWizWidget1 = new CreateTableWizard();
			this.SuspendLayout();
			// 
			// ibmvsdB2CreateTableWizWidget1
			// 
			this.widget_ibmvsdB2CreateTableWizWidget1.CodeGenerator = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.DataConnectionXML = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.DB2ProjSelWidget = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.widget_ibmvsdB2CreateTableWizWidget1.SetAutoLoad(true);
			this.widget_ibmvsdB2CreateTableWizWidget1.InDesignerMode = false;
			this.widget_ibmvsdB2CreateTableWizWidget1.MasterModelDOM = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.ModelDOMXpath = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.Name = "ibmvsdB2CreateTableWizWidget1";
			this.widget_ibmvsdB2CreateTableWizWidget1.Size = new System.Drawing.Size (666, 448);
			this.widget_ibmvsdB2CreateTableWizWidget1.TabIndex = 0;
			this.widget_ibmvsdB2CreateTableWizWidget1.UIManager = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.UserScriptOptionsWidget = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.Value = null;
			this.widget_ibmvsdB2CreateTableWizWidget1.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
			// 
			// IBMVSDB2CreateTableWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			this.ClientSize = new System.Drawing.Size (666, 448);
			this.ControlBox = false;
			this.Controls.AddRange (new Control[] {
				this.widget_ibmvsdB2CreateTableWizWidget1
			}); 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IBMVSDB2CreateTableWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IBMVSDB2CreateTableWizard";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
