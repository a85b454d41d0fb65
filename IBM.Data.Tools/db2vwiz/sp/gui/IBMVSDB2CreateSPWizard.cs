/*
 * Hosts the stored-procedure wizard widget in a fixed form and passes its generated XML and code
 * back to the caller, saving each to a file when one is named. The constructors forward the
 * connection XML and the page-hiding flag to the base form. The four-argument form also packs an
 * XML file name and a source file name into DataTag. When Initialize runs, it copies those names
 * into the widget. GetXML and GetCode then read the names back from the widget to decide whether
 * to write.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vwiz.sp;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.db2vwiz.sp.gui
{
	/// <summary>
	/// Summary description for IBMVSDB2CreateSPWizard.
	/// </summary>
	public class IBMVSDB2CreateSPWizard : IBMVSWizardWidgetHosterForm
	{
		private IBM.Data.Tools.db2vwiz.sp.gui.IBMVSDB2CreateSPWidget ibmvsdB2CreateSPWidget1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IBMVSDB2CreateSPWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public IBMVSDB2CreateSPWizard (string dataConnectionXML):base(dataConnectionXML)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public IBMVSDB2CreateSPWizard (string dataConnectionXML, bool hideDB2ProjSelPage)
			:base(dataConnectionXML, hideDB2ProjSelPage)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public IBMVSDB2CreateSPWizard (string dataConnectionXML, bool hideDB2ProjSelPage, Object [] dataTag)
			:base(dataConnectionXML, hideDB2ProjSelPage, dataTag)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public IBMVSDB2CreateSPWizard (string dataConnXML, string xmlFileName,
			string sourceFileName, bool hideDB2ProjSelPage)
			: base(dataConnXML, hideDB2ProjSelPage)
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Position matters: Initialize reads index 0 as the XML file name and index 1 as the
			// code file name.
			DataTag = new object [] {xmlFileName, sourceFileName};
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSDB2CreateSPWizard));
			this.ibmvsdB2CreateSPWidget1 = new IBM.Data.Tools.db2vwiz.sp.gui.IBMVSDB2CreateSPWidget();
			this.SuspendLayout();
			// 
			// ibmvsdB2CreateSPWidget1
			// 
			this.ibmvsdB2CreateSPWidget1.AccessibleDescription = resources.GetString("ibmvsdB2CreateSPWidget1.AccessibleDescription");
			this.ibmvsdB2CreateSPWidget1.AccessibleName = resources.GetString("ibmvsdB2CreateSPWidget1.AccessibleName");
			this.ibmvsdB2CreateSPWidget1.ActiproWizardObject = null;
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
			this.ibmvsdB2CreateSPWidget1.HideDB2ProjSelPage = true;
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
			// IBMVSDB2CreateSPWizard
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ibmvsdB2CreateSPWidget1});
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

		protected override void Initialize(string dataConnXML, 
			bool hideDB2ProjSelPage, Object [] dataTag)
		{
			//Specify my widget to handle
			//the OutOfFocus check
			WizardWidget = ibmvsdB2CreateSPWidget1;

			// Only a tag of exactly two entries is read; a null tag or any other length leaves the
			// widget's file names as they were.
			if (null != dataTag && dataTag.Length == 2)
			{
				ibmvsdB2CreateSPWidget1.XmlFileName = (string) dataTag [0];
				ibmvsdB2CreateSPWidget1.CodeFileName = (string) dataTag [1];
			}
			//This will fix the Finish button
			LastWizardPage = ibmvsdB2CreateSPWidget1.ProjectSelectionPage;
			
			// "SP" serves both as the XML root tag name and as the object type name handed to the
			// widget.
			ibmvsdB2CreateSPWidget1.Initialize ("SP", dataConnXML, this, "SP",
				false, hideDB2ProjSelPage);
			WindowTitleText = CNLS.loadString ("MAIN_SP_WIZARD_TITLE");
		}
		
		public override string GetXML()
		{
			string retXML = ibmvsdB2CreateSPWidget1.GetXML();

			try
			{
				// A null, empty or whitespace-only name skips the write and just returns the
				// widget's XML.
				if (ibmvsdB2CreateSPWidget1.XmlFileName != null && 
					ibmvsdB2CreateSPWidget1.XmlFileName.Trim().Length != 0)
				{
					IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.WriteToTheFile (ibmvsdB2CreateSPWidget1.XmlFileName,
						retXML);
				}
			}
			catch (Exception e)
			{
				// On a failed write the user sees the message and the caller gets null instead of
				// the XML the widget produced.
				MessageBox.Show (CNLS.loadString ("ERR_XML_WRITE_FILE") +
					" - " + e.Message, CNLS.loadString ("ERR_BAD_FILE_WRITE"));
				return null;
			}

			return retXML;
		}

		public override string GetCode()
		{
			string retCode = ibmvsdB2CreateSPWidget1.GetCode();

			// There is no try/catch here, so an exception from writing the code file reaches the
			// caller.
			if (ibmvsdB2CreateSPWidget1.CodeFileName != null && 
				ibmvsdB2CreateSPWidget1.CodeFileName.Trim().Length != 0)
			{
				IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.WriteToTheFile (ibmvsdB2CreateSPWidget1.CodeFileName,
					retCode);
			}
			
			return retCode;
		}
	}
}
