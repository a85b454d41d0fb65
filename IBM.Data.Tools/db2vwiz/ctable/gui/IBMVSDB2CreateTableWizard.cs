using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vwiz.ctable.gui;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
	/// <summary>
	/// Summary description for IBMVSDB2CreateTableWizard.
	/// </summary>
	public class IBMVSDB2CreateTableWizard : IBMVSWizardWidgetHosterForm
	{
		private IBMVSWizCreateTblWidget ibmvsdB2CreateTableWizWidget1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IBMVSDB2CreateTableWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public IBMVSDB2CreateTableWizard(string dataConnectionXML) : base(dataConnectionXML)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// None of these constructors pass a data tag to the base.
		/// </summary>
		public IBMVSDB2CreateTableWizard(string dataConnectionXML, bool hideDB2ProjSelPage)
			:base(dataConnectionXML, hideDB2ProjSelPage)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The dataTag argument is ignored, so this wizard takes no target file names and writes no
		/// files itself.
		/// </summary>
		protected override void Initialize(string dataConnXML, 
			bool hideDB2ProjSelPage, Object [] dataTag)
		{
            //Specify my widget (shared table widget) to handle
			//the OutOfFocus check
			WizardWidget = ibmvsdB2CreateTableWizWidget1;

			//This will fix the Finish button
			LastWizardPage = null;
			// The last page is set to null above, unlike the stored-procedure wizard. The widget
			// gets the table root tag name and the TABLE object type name (the TYPE the wizard
			// XML carries for ExtensionUtil.processCreateWizard).
			ibmvsdB2CreateTableWizWidget1.Initialize (
				"TABLE_WIZARD_XML_ROOT",
				dataConnXML,
				this, ObjectType.TABLE.ToString(), false, hideDB2ProjSelPage);
			WindowTitleText = IBM.Data.Tools.Utilities.Common.CNLS.loadString ("TABLE_WIZ_TITLEBAR");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSDB2CreateTableWizard));
			this.ibmvsdB2CreateTableWizWidget1 = new IBM.Data.Tools.db2vwiz.ctable.gui.IBMVSWizCreateTblWidget();
			this.SuspendLayout();
			// 
			// ibmvsdB2CreateTableWizWidget1
			// 
			this.ibmvsdB2CreateTableWizWidget1.CodeGenerator = null;
			this.ibmvsdB2CreateTableWizWidget1.DataConnectionXML = null;
			this.ibmvsdB2CreateTableWizWidget1.DB2ProjSelWidget = null;
			this.ibmvsdB2CreateTableWizWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ibmvsdB2CreateTableWizWidget1.HideDB2ProjSelPage = true;
			this.ibmvsdB2CreateTableWizWidget1.InDesignerMode = false;
			this.ibmvsdB2CreateTableWizWidget1.MasterModelDOM = null;
			this.ibmvsdB2CreateTableWizWidget1.ModelDOMXpath = null;
			this.ibmvsdB2CreateTableWizWidget1.Name = "ibmvsdB2CreateTableWizWidget1";
			this.ibmvsdB2CreateTableWizWidget1.Size = new System.Drawing.Size(666, 448);
			this.ibmvsdB2CreateTableWizWidget1.TabIndex = 0;
			this.ibmvsdB2CreateTableWizWidget1.UIManager = null;
			this.ibmvsdB2CreateTableWizWidget1.UserScriptOptionsWidget = null;
			this.ibmvsdB2CreateTableWizWidget1.Value = null;
			this.ibmvsdB2CreateTableWizWidget1.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
			// 
			// IBMVSDB2CreateTableWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(666, 448);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ibmvsdB2CreateTableWizWidget1});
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
