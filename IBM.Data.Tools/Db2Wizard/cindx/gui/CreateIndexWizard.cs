/*
 * Provides a fixed-size dialog that hosts a single CreateIndexWidget filling its client area.
 * Every constructor forwards its title, modal flag and arguments to WizardHostForm and then builds
 * the widget. LoadWizard makes the widget the UI manager, copies a table and schema name from a
 * two-element argument array into it, initializes it for the index page and replaces the title
 * with a localized string.
 */
namespace IBM.Data.Tools.Db2Wizard.cindx.gui
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.GUI;
    using IBM.Data.Tools.GUI.Designers;

    /// <summary>
	/// Summary description for IBMVSDB2CreateIndexWizard.
    /// </summary>
    public class CreateIndexWizard : WizardHostForm
    {
        /// <summary>
        /// Created in InitializeComponent, docked to fill the form, at the same 602 by 424 size as
        /// the client area.
        /// </summary>
        public CreateIndexWidget IndexWidget;
        private System.ComponentModel.Container components = null;

        public CreateIndexWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The two strings are stored in Arguments in the order options first, then the wizard
        /// flag.
        /// </summary>
        public CreateIndexWizard(string aWizTitle, bool isModalDlg, string aOptions, string aIsWizard) : base(aWizTitle, isModalDlg)
        {
            InitializeComponent();
            object[] aCustomArgs = { aOptions, aIsWizard };
            this.Arguments = aCustomArgs;
        }
        public CreateIndexWizard(string aWizTitle)
            : base(aWizTitle)
        {
            InitializeComponent();
        }
        public CreateIndexWizard(string aWizTitle, bool isModalDlg)
            : base(aWizTitle, isModalDlg)
        {
            InitializeComponent();
        }
        /// Creates the wizard with the input titlebar title and
        /// product image. The isModalDlg flag will be TRUE if and
        /// only if the wizard is to run as a modal form.
        ///
        public CreateIndexWizard(string aWizTitle, bool isModalDlg, object[] aCustomArgs)
            : base(aWizTitle, isModalDlg, aCustomArgs)
        {
            InitializeComponent();
        }

        /// Cleanup Method
        ///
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
            this.IndexWidget = new CreateIndexWidget();
            this.SuspendLayout();
            // 
            // ibmvsdB2CreateIndexWizWidget1
            // 
            this.IndexWidget.CodeGenerator = null;
            this.IndexWidget.DataConnectionXML = null;
            this.IndexWidget.DB2ProjSelWidget = null;
            this.IndexWidget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IndexWidget.d(true);
            this.IndexWidget.InDesignerMode = false;
            this.IndexWidget.MasterModelDOM = null;
            this.IndexWidget.ModelDOMXpath = null;
            this.IndexWidget.Name = "ibmvsdB2CreateIndexWizWidget1";
            this.IndexWidget.Size = new System.Drawing.Size(602, 424);
            this.IndexWidget.TabIndex = 0;
            this.IndexWidget.UIManager = null;
            this.IndexWidget.UserScriptOptionsWidget = null;
            this.IndexWidget.Value = null;
            this.IndexWidget.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
            // 
            // IBMVSDB2CreateIndexWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(602, 424);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.IndexWidget});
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

        /// Create the wizard with input titlebar title and
        /// productImage. The isModalDlg flag will be TRUE if and
        /// only if the wizard is to run as a modal form. The
        /// extraArgs input argument is an array of String
        /// objects containing additional settings.
        ///
        protected override void LoadWizard(String actWizTitle,
                                           bool isModalDlg,
                                           Object[] actCustomArgs)
        {
            // The widget is registered as UI manager before it is initialized.
            this.UiManager = IndexWidget;
            if (actCustomArgs != null)
            {
                // Only an array of exactly two entries is used: element 0 becomes the table name
                // and element 1 the schema; any other length leaves both unchanged, and a
                // non-string element makes the cast throw.
                if (actCustomArgs.Length == 2)
                {
                    IndexWidget.tableName = (String)actCustomArgs[0];
                    IndexWidget.SchemaName = (String) actCustomArgs[1];
                    
                }
            }
            this.ActivePage = null;

            IndexWidget.Initialize("INDX_WIZ_DESC",
                                   actWizTitle,
                                   this,
                                   "INDEX");

            // actWizTitle is passed to the widget, while Title takes the localized text for the
            // INDX_WIZ_TITLEBAR key.
            Title = CNLS.loadString("INDX_WIZ_TITLEBAR");
        }

    }
}
