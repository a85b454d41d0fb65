/*
 * Hosts the trigger wizard. A DatabaseWizardHost fills the form. The constructors pass the
 * description XML and options to the base form and then build that widget. LoadWizard gives the
 * widget any credentials and initializes it with the trigger description.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Db2Wizard.gui;

namespace IBM.Data.Tools.Db2Wizard.trigger.gui
{
	/// <summary>
	/// An IBMVSWizard based form for creating a Trigger.
	/// </summary>
	public class TriggerWizard : WizardHostForm
	{
		/// <summary>
		/// Dispose skips this while it is null, and InitializeComponent never assigns it.
		/// </summary>
		private Container components;

		public DatabaseWizardHost Widget;
		
		/// <summary>
		/// Constructor
		/// </summary>
        public TriggerWizard() : base()
		{
			this.InitializeComponent();
		}

		public TriggerWizard(string xml, bool autoLoad, string userName, string password) : base(xml, autoLoad)
		{
			this.InitializeComponent();
            // User name first, then password: the order LoadWizard reads from a two-element array.
            object[] args = { userName, password };
			Arguments = args;
		}

		public TriggerWizard(string xml) : base(xml)
		{
			this.InitializeComponent();
		}

		public TriggerWizard(string xml, bool autoLoad) : base(xml, autoLoad)
		{
			this.InitializeComponent();
		}

        public TriggerWizard(string xml, bool autoLoad, object[] args)
            : base(xml, autoLoad, args)
        {
            this.InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        private void InitializeComponent()
		{
            this.Widget = new DatabaseWizardHost();
            this.SuspendLayout();
            // 
            // ibmvsCreateTriggerWidget1
            // 
            this.Widget.AutoRefreshOnPop = true;
            this.Widget.CodeGenerator = null;
            this.Widget.DataConnectionXML = null;
            this.Widget.DB2ProjSelWidget = null;
            this.Widget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Widget.IgnoreSchemaPropChange = true;
            this.Widget.InDesignerMode = false;
            this.Widget.MasterModelDOM = null;
            this.Widget.ModelDOMXpath = null;
            this.Widget.Name = "ibmvsCreateTriggerWidget1";
            this.Widget.Size = new System.Drawing.Size(602, 448);
            this.Widget.TabIndex = 0;
            this.Widget.UIManager = null;
            this.Widget.UserScriptOptionsWidget = null;
            this.Widget.Value = null;
            this.Widget.XMLManagerRootTagName = "TRIGGER_WIZ_DESC";
            // 
            // IBMVSDB2TriggerWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(602, 448);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.Widget});
            this.Name = "IBMVSDB2TriggerWizard";
            this.Text = "IBMVSDB2CreateTableWizard";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Hands the trigger wizard description to the widget and sets the title.
        /// </summary>
        protected override void LoadWizard(string xml, bool autoLoad, object[] args)
        {
            UiManager = Widget;

            if (args != null)
            {
                // Any other argument count leaves the widget's er and eq untouched, and a
                // non-string element makes the casts throw.
                if (args.Length == 2)
                {
                    Widget.er = (string)args[0];
                    Widget.eq = (string)args[1];
                }
            }

            this.ActivePage = null;
            // The root tag passed here matches the XMLManagerRootTagName that InitializeComponent
            // sets on the widget.
            Widget.InitializeCore("TRIGGER_WIZ_DESC", xml, this, "TRIGGER", false, autoLoad);
            this.Title = CNLS.loadString("TRIGGER_WIZ_TITLE");
        }
	} // End of class def
} // End of namespace
