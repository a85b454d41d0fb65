/*
 * Hosts a single user-defined-function page inside the wizard form and connects it to the caller's
 * inputs and outputs. Each constructor builds the page and passes the root tag, the sync flag and
 * any arguments to the base form. LoadWizard then copies a two-item argument array into the page's
 * file properties, chooses the starting page and initializes the page. GetXml and GetCodeText take
 * the finished XML and script from the page and may write them to the file paths the page holds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using ActiproSoftware.Wizard;

using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Db2Wizard.ctable.gui;

namespace IBM.Data.Tools.Db2Wizard.udf.gui {
	/// <summary>
	///  Create UDF Wizard Extension for XML Based DDL Generation
	/// </summary>
	public class UdfWizard : WizardHostForm {
		/// <summary>
		/// The form's only page; every load, XML and script call below goes through it.
		/// </summary>
		private UdfCreateWizardPage widget_ibmvsdB2CreateUDFWidget1;
		private System.ComponentModel.Container components;

		/// <summary>
		///  Constructor No Args
		/// </summary>
		public UdfWizard () : base () {
			InitializeComponent ();
		}

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="xmlRootName"> An XML Tag for the Root of the XML Specification Built by the Wizard</param>
		public UdfWizard (string xmlRootName) : base (xmlRootName) {
			InitializeComponent ();
		}

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="xmlRootName"> An XML Tag for the Root of the XML Specification Built by the Wizard</param>
		/// <param name="synchronizeWithDataModel"> Whether or not the Wizard gets Database Information</param>
		public UdfWizard (string xmlRootName, bool synchronizeWithDataModel) : base (xmlRootName, synchronizeWithDataModel) {
			InitializeComponent ();
		}

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="xmlRootName"> An XML Tag for the Root of the XML Specification Built by the Wizard</param>
		/// <param name="synchronizeWithDataModel"> Whether or not the Wizard gets Database Information</param>
		/// <param name="args"> Arguments Passed from above that are needed in the Wizard, like table, schema or connection info</param>
		public UdfWizard (string xmlRootName, bool synchronizeWithDataModel, object [] args) : base (xmlRootName, synchronizeWithDataModel, args) {
			InitializeComponent ();
		}

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="xmlRootName"> An XML Tag for the Root of the XML Specification Built by the Wizard</param>
		/// <param name="synchronizeWithDataModel"> Whether or not the Wizard gets Database Information</param>
		public UdfWizard (string xmlRootName, string ddl_file, string sql_stmt_term, bool synchronizeWithDataModel) : base (xmlRootName, synchronizeWithDataModel) {
			InitializeComponent ();

			// The order matters: LoadWizard reads index 0 into DDL_File and index 1 into
			// DDL_Split_Stmt_Term. Either string may be null.
			object [] passedInArguments = new object [2] {
				ddl_file,
				sql_stmt_term
			};

			Arguments = passedInArguments;
		}

		protected override void LoadWizard(string xmlRootName, bool fDbSync, object [] args) {
			// Registers the page with the base form before any page property below is set.
			UiManager(widget_ibmvsdB2CreateUDFWidget1);

			// A null array, or one whose length is not exactly two, is ignored and the page keeps
			// its current file settings. For example, a three-item array from the args constructor
			// sets neither property.
			if (args != null) {
				if (args.Length == 2) {
					// A non-string element makes this cast throw an InvalidCastException.
					widget_ibmvsdB2CreateUDFWidget1.DDL_File = (string) args [0];
					widget_ibmvsdB2CreateUDFWidget1.DDL_Split_Stmt_Term = (string) args [1];
				}
			}

			// The starting page is chosen before InitializeCore runs.
			ActivePage = widget_ibmvsdB2CreateUDFWidget1.Result_file;
			
			// Passes this form as the host control, the OTUDF object type name and the sync flag
			// that LoadWizard received.
			widget_ibmvsdB2CreateUDFWidget1.InitializeCore("UDF", xmlRootName, (Control) this, ObjectType.OTUDF.ToString(), false, fDbSync);

			Title = CNLS.loadString("MAIN_UDF_WIZARD_TITLE");
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UdfWizard));
			this.widget_ibmvsdB2CreateUDFWidget1 = new UdfCreateWizardPage();
			this.SuspendLayout();
			// 
			// ibmvsdB2CreateUDFWidget1
			// 
			this.widget_ibmvsdB2CreateUDFWidget1.AccessibleDescription = resources.GetString("ibmvsdB2CreateUDFWidget1.AccessibleDescription");
			this.widget_ibmvsdB2CreateUDFWidget1.AccessibleName = resources.GetString("ibmvsdB2CreateUDFWidget1.AccessibleName");
			this.widget_ibmvsdB2CreateUDFWidget1.SetWizard(null);
			this.widget_ibmvsdB2CreateUDFWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Anchor")));
			this.widget_ibmvsdB2CreateUDFWidget1.AutoScroll = ((bool)(resources.GetObject("ibmvsdB2CreateUDFWidget1.AutoScroll")));
			this.widget_ibmvsdB2CreateUDFWidget1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateUDFWidget1.AutoScrollMargin")));
			this.widget_ibmvsdB2CreateUDFWidget1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateUDFWidget1.AutoScrollMinSize")));
			this.widget_ibmvsdB2CreateUDFWidget1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsdB2CreateUDFWidget1.BackgroundImage")));
			this.widget_ibmvsdB2CreateUDFWidget1.CodeGenerator = null;
			this.widget_ibmvsdB2CreateUDFWidget1.DataConnectionXML = null;
			this.widget_ibmvsdB2CreateUDFWidget1.DB2ProjSelWidget = null;
			this.widget_ibmvsdB2CreateUDFWidget1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Dock")));
			this.widget_ibmvsdB2CreateUDFWidget1.Enabled = ((bool)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Enabled")));
			this.widget_ibmvsdB2CreateUDFWidget1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Font")));
			this.widget_ibmvsdB2CreateUDFWidget1.SetAutoLoad(true);
			this.widget_ibmvsdB2CreateUDFWidget1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2CreateUDFWidget1.ImeMode")));
			this.widget_ibmvsdB2CreateUDFWidget1.InDesignerMode = false;
			this.widget_ibmvsdB2CreateUDFWidget1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Location")));
			this.widget_ibmvsdB2CreateUDFWidget1.MasterModelDOM = null;
			this.widget_ibmvsdB2CreateUDFWidget1.ModelDOMXpath = null;
			this.widget_ibmvsdB2CreateUDFWidget1.Name = "ibmvsdB2CreateUDFWidget1";
			this.widget_ibmvsdB2CreateUDFWidget1.OkToShutDown = true;
			this.widget_ibmvsdB2CreateUDFWidget1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2CreateUDFWidget1.RightToLeft")));
			this.widget_ibmvsdB2CreateUDFWidget1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Size")));
			this.widget_ibmvsdB2CreateUDFWidget1.TabIndex = ((int)(resources.GetObject("ibmvsdB2CreateUDFWidget1.TabIndex")));
			this.widget_ibmvsdB2CreateUDFWidget1.UIManager = null;
			this.widget_ibmvsdB2CreateUDFWidget1.UserScriptOptionsWidget = null;
			this.widget_ibmvsdB2CreateUDFWidget1.Value = null;
			this.widget_ibmvsdB2CreateUDFWidget1.Visible = ((bool)(resources.GetObject("ibmvsdB2CreateUDFWidget1.Visible")));
			this.widget_ibmvsdB2CreateUDFWidget1.XMLManagerRootTagName = "";
			// 
			// IBMVSDB2CreateUDFWizard
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.widget_ibmvsdB2CreateUDFWidget1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "IBMVSDB2CreateUDFWizard";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion

		public override string GetXml() {
			string widgetText;

			widgetText = widget_ibmvsdB2CreateUDFWidget1.GetXML();

			// A null, empty or whitespace-only path such as "  " skips the write, and the XML is
			// returned unchanged.
			if (widget_ibmvsdB2CreateUDFWidget1.DDL_File != null) {
				if (widget_ibmvsdB2CreateUDFWidget1.DDL_File.Trim().Length > 0) {
					try {
						NameUtilities.writeFile (widget_ibmvsdB2CreateUDFWidget1.DDL_File, widgetText);
					}
					catch (System.Exception e) {
						// On any write error the user sees a message and the method returns null
						// instead of the XML, so callers must treat null as a failure.
						MessageBox.Show(CNLS.loadString ("ERR_XML_WRITE_FILE") + " - " + e.Message, CNLS.loadString ("ERR_BAD_FILE_WRITE"));
						return null;
					}
				}
			}

			return widgetText;
		}

		public override string GetCodeText () {
			string scriptText;

			// The script is taken from the page on each call.
			scriptText = widget_ibmvsdB2CreateUDFWidget1.GetCode ();					

			// The write runs only when this property is non-blank. A write exception is not caught
			// here and reaches the caller.
			if (widget_ibmvsdB2CreateUDFWidget1.DDL_Split_Stmt_Term != null) {
				if (widget_ibmvsdB2CreateUDFWidget1.DDL_Split_Stmt_Term.Trim().Length > 0) {
					NameUtilities.writeFile (widget_ibmvsdB2CreateUDFWidget1.DDL_Split_Stmt_Term, scriptText);
				}
			}							

			return scriptText;
		}
	}
}
