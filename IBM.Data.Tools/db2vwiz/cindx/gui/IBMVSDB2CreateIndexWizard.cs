/*
 * Hosts a create-index wizard widget in a dialog. The base Launch runs internalInitialization,
 * which calls the Initialize override here. That override binds the widget, passes any preselected
 * table and schema to it, starts it and sets the title text. The base class then hooks the button
 * and accessibility events and copies WindowTitleText into the form's Text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.db2vwiz.cindx.gui
{
	/// <summary>
	/// This class is the Wizard Hoster Form for the DB2 Create Index Wizard. 
	/// </summary>
    public class IBMVSDB2CreateIndexWizard : IBMVSWizardWidgetHosterForm 
	{
		private System.ComponentModel.Container components = null;

        //
        // The UI manager widget that this hoster class encapsulates
        //
        public IBMVSWizCreateIndexWidget ibmvsdB2CreateIndexWizWidget1;

		public IBMVSDB2CreateIndexWizard()
		{
			InitializeComponent();
		}

		public IBMVSDB2CreateIndexWizard(string dataConnectionXML, bool hideDB2ProjSelPage, string preSelectedTableName, string preSelectedSchemaName) : base(dataConnectionXML, hideDB2ProjSelPage)
		{
            InitializeComponent();
            // Packs the table name at index 0 and the schema at index 1, the layout Initialize
            // reads back.
            this.DataTag = new object[] { preSelectedTableName, preSelectedSchemaName };
		}

		public IBMVSDB2CreateIndexWizard(string dataConnectionXML) : base(dataConnectionXML)
		{
			InitializeComponent();
		}

		public IBMVSDB2CreateIndexWizard(string dataConnectionXML, bool hideDB2ProjSelPage) : base(dataConnectionXML, hideDB2ProjSelPage)
		{
            InitializeComponent();
		}

		public IBMVSDB2CreateIndexWizard(string dataConnectionXML, bool hideDB2ProjSelPage, object[] dataTag) : base(dataConnectionXML, hideDB2ProjSelPage, dataTag)
		{
            InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			//
			// UI Manager Widget
			//
			this.ibmvsdB2CreateIndexWizWidget1 = new IBMVSWizCreateIndexWidget();
			this.SuspendLayout();

			this.ibmvsdB2CreateIndexWizWidget1.CodeGenerator = null;
			this.ibmvsdB2CreateIndexWizWidget1.DataConnectionXML = null;
			this.ibmvsdB2CreateIndexWizWidget1.DB2ProjSelWidget = null;
			this.ibmvsdB2CreateIndexWizWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ibmvsdB2CreateIndexWizWidget1.HideDB2ProjSelPage = true;
			this.ibmvsdB2CreateIndexWizWidget1.InDesignerMode = false;
			this.ibmvsdB2CreateIndexWizWidget1.MasterModelDOM = null;
			this.ibmvsdB2CreateIndexWizWidget1.ModelDOMXpath = null;
			this.ibmvsdB2CreateIndexWizWidget1.Name = "ibmvsdB2CreateIndexWizWidget1";
			this.ibmvsdB2CreateIndexWizWidget1.Size = new System.Drawing.Size(602, 424);
			this.ibmvsdB2CreateIndexWizWidget1.TabIndex = 0;
			this.ibmvsdB2CreateIndexWizWidget1.UIManager = null;
			this.ibmvsdB2CreateIndexWizWidget1.UserScriptOptionsWidget = null;
			this.ibmvsdB2CreateIndexWizWidget1.Value = null;
			this.ibmvsdB2CreateIndexWizWidget1.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
			
			//
			// Hoster Form
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(602, 424);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ibmvsdB2CreateIndexWizWidget1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IBMVSDB2CreateIndexWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IBMVSDB2CreateTableWizard";
			
			this.ResumeLayout(false);
		}
		#endregion

        protected override void Initialize(string dataConnXML, bool hideDB2ProjSelPage, object[] dataTag)
        {
            // The WizardWidget setter also copies HideDB2ProjSelectionPage onto the widget, so it
            // runs before the widget is initialized.
            WizardWidget = ibmvsdB2CreateIndexWizWidget1;
            // Any other DataTag shape, including null or a different length, leaves the
            // preselection unset.
            if (dataTag != null && dataTag.Length == 2)
            {
                ibmvsdB2CreateIndexWizWidget1.PreSelectedTableName = (string)dataTag[0];
                ibmvsdB2CreateIndexWizWidget1.PreSelectedTableSchemaName = (string)dataTag[1];
            }

            LastWizardPage = null;
            ibmvsdB2CreateIndexWizWidget1.Initialize("INDX_WIZ_DESC", dataConnXML, this, "INDEX");
            // Set here because internalInitialization copies WindowTitleText into the form's Text
            // right after this method returns.
            this.WindowTitleText = CNLS.loadString("INDX_WIZ_TITLEBAR");
        }

    }
}
