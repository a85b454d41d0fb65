/*
 * A modal dialog that edits OS390 (z/OS) options through an embedded OS390Options control, which
 * holds the settings object. Connection XML passed to the constructor or to ConnXML fills that
 * control. It is read from the connection's own OS390OPTIONS element, or otherwise from options
 * saved in the model under the connection's name. ShowAndInitializeDialog refreshes the control
 * and clones its settings before showing the dialog, so Cancel can put that clone back. OK and
 * Cancel each raise an event carrying a settings object. The lookup button applies options chosen
 * in a separate lookup form through SetXML.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


using BravoZa = IBM.Data.Tools.BravoZa;
using db2Vcutl91 = IBM.Data.Tools.db2vcutl;
using System.Xml;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.gui
{
	using Common = IBM.Data.Tools.Utilities.Common;
    /// <summary>
    /// Summary description for os390form.
    /// </summary>
    public class OS390Form : System.Windows.Forms.Form
    {

        /// <summary>
        /// These are the starting values before any lookup has run. The lookup handler replaces
        /// them with the schema and name it reads from the connection XML, and then with the lookup
        /// form's table names.
        /// </summary>
        public static string LastSchema = "SYSTOOLS";
        public static string LastName = "ZOSOPTIONS";

        private System.Windows.Forms.Button HelpBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OKBtn;

        /// <summary>
        /// This keeps the enum default, DialogResult.None, until OK or Cancel is clicked. It is not
        /// reset between shows, so a later show that closes some other way returns the earlier
        /// value.
        /// </summary>
        public System.Windows.Forms.DialogResult  Status;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Every settings getter, setter and XML method of this form passes straight through to
		/// this control.
		/// </summary>
		private OS390Options oS390OptionsTabControl;
        /// <summary>
        /// This is null until ShowAndInitializeDialog has run once. Cancel assigns this same
        /// instance back to the control and also passes it to its listeners.
        /// </summary>
        private IBM.Data.Tools.BravoZa.OS390Settings m_backupOS390Setting;

        //Hooks the Cancel Button Event
        public event System.EventHandler OnClickCancelButton;

        //Hooks the OK Button Event
        public event System.EventHandler OnClickOKButton;
        protected System.Windows.Forms.HelpProvider helpProvider1;

        private System.Windows.Forms.Button LookUpBtn;
        protected System.Windows.Forms.HelpProvider helpProvider2;

        /// <summary>
        /// This is a public field. Assigning it directly stores the string without parsing it,
        /// unlike the ConnXML setter.
        /// </summary>
        public string m_connXML;

        /// <summary>
        /// The getter returns the raw string last assigned. The setter stores the string before
        /// parsing it, so the new value is kept even when LoadXml throws.
        /// </summary>
        public string ConnXML
        {
            get
            {
                return m_connXML;
            }
            set
            {
                m_connXML = value;
                // Null or blank XML is still stored, but the GUI is left untouched.
                if (value == null || value.Trim().Length==0)
                    return;

                XmlDocument xmlConn = new XmlDocument(); ;
                // Malformed XML throws from here to the caller; only the metadata fallback below
                // is guarded.
                xmlConn.LoadXml(value);
                // This path is relative to the document node. It matches, for example,
                // <DATACONNECTION DBCONNNAME="X"><OS390OPTIONS .../></DATACONNECTION> and returns
                // the OS390OPTIONS element.
                System.Xml.XmlNode nodeOS390 = xmlConn.SelectSingleNode("DATACONNECTION/OS390OPTIONS");                
                if (nodeOS390 != null)
                {
                    // Fields are populated before the same node is handed over as the default
                    // options.
                    SetUpTheGUI(nodeOS390);
                    SetDefaultOS390Options(nodeOS390);
                }
                else // Checking for zOS_OPTIONS in metadata (RR191436)
                {
                    // Any failure while reading the saved metadata is swallowed and the GUI keeps
                    // its current values.
                    try
                    {
                        System.Xml.XmlNode nodeconn = xmlConn.SelectSingleNode("/DATACONNECTION");
                        // The DBCONNNAME attribute value is the only key passed to the metadata
                        // lookup below.
                        string connName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetXmlAttribute(nodeconn, ".", "DBCONNNAME");

                        Model model = Model.createMaster(null);
                        string nodeInfo = model.getzOSConnectionInfoString(connName);
                        // Saved metadata is used only when the connection XML has no OS390OPTIONS
                        // child.
                        if (nodeInfo != null)
                        {
                            System.Xml.XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.LoadXml(nodeInfo);
                            // The stored string must have OS390OPTIONS as its root; otherwise
                            // nothing is loaded.
                            System.Xml.XmlNode nodezOSOptions = xmlDoc.SelectSingleNode("/OS390OPTIONS");
                            if (nodezOSOptions != null)
                            {
                                SetUpTheGUI(nodezOSOptions);
                                SetDefaultOS390Options(nodezOSOptions);
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// This runs after InitializeComponent, because it registers help on
        /// oS390OptionsTabControl, which exists only once InitializeComponent has created it.
        /// </summary>
        private void internalInitialization(string connXML)
		{
            _CNLS.SetControlsImeModeProperty(this);

            UserSettingsUtil.setFontForDialog(this);
            HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.spcreate.zosoptions");
            HelpHelper.RegisterDynamicHelp(oS390OptionsTabControl, "vs.ibmdb.spcreate.zosoptions");

            // Without a control box the title bar has no close button. OK and Cancel, also
            // reachable by Enter and Esc through AcceptButton and CancelButton, are then the
            // visible ways to close the dialog.
            ShowInTaskbar = false;
            ControlBox = false;
            MinimizeBox = false;
            MaximizeBox = false;

            // Assigned last, so the XML is loaded after font, help and window settings are
            // applied.
            ConnXML = connXML;
        }


        /// <summary>
        /// This constructor loads no connection XML and registers no dynamic help; ConnXML can be
        /// set later.
        /// </summary>
        public OS390Form()
        {
            InitializeComponent();
		}

  
        /// <summary>
        /// connXML may be null or blank. The ConnXML setter then only stores it, and the fields
        /// keep their designed values.
        /// </summary>
        public OS390Form(string connXML)
        {
            InitializeComponent();
            internalInitialization(connXML);
        }

        /// <summary>
        /// Populates the GUI's fields from the given OS390 options node.
        /// </summary>
        /// <param name="XMLNode"></param>
        public void SetUpTheGUI (XmlNode XMLNode)
        {
            oS390OptionsTabControl.SetUpTheGUI(XMLNode);
        }

        /// <summary>
        /// This passes the node to the options control; which values count as defaults is decided
        /// there.
        /// </summary>
        public void SetDefaultOS390Options(XmlNode os390OptionsNode)
        {
            oS390OptionsTabControl.SetDefaultOS390Options(os390OptionsNode);
        }

        /// <summary>
        /// Both ShowAndInitializeDialog overloads call this just before ShowDialog, so every show
        /// starts from a fresh refresh and a fresh backup.
        /// </summary>
        private void initControls()
		{
            this.oS390OptionsTabControl.RefreshControls();

            // The backup is cloned after the refresh, so Cancel returns to the values shown when
            // the dialog opened. It is retaken on every show.
            this.m_backupOS390Setting = this.oS390OptionsTabControl.OS390SetupObject.Clone() as IBM.Data.Tools.BravoZa.OS390Settings;

		}

        /// <summary>
        /// Returns Status rather than the ShowDialog result; only the OK and Cancel handlers set
        /// Status.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowAndInitializeDialog (System.Windows.Forms.IWin32Window parent)
        {
            initControls();
			ShowDialog(parent);
			return this.Status;
        }

        /// <summary>
        /// This shows the dialog without an owner window; otherwise it behaves the same as the
        /// overload above.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowAndInitializeDialog ()
        {
            initControls();
			ShowDialog();
			return this.Status;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OS390Form));
            this.HelpBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OKBtn = new System.Windows.Forms.Button();
            this.oS390OptionsTabControl = new IBM.Data.Tools.db2vcmui.gui.OS390Options();
            this.LookUpBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // HelpBtn
            // 
            this.HelpBtn.AccessibleDescription = resources.GetString("HelpBtn.AccessibleDescription");
            this.HelpBtn.AccessibleName = resources.GetString("HelpBtn.AccessibleName");
            this.HelpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HelpBtn.Anchor")));
            this.HelpBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HelpBtn.BackgroundImage")));
            this.HelpBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HelpBtn.Dock")));
            this.HelpBtn.Enabled = ((bool)(resources.GetObject("HelpBtn.Enabled")));
            this.HelpBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("HelpBtn.FlatStyle")));
            this.HelpBtn.Font = ((System.Drawing.Font)(resources.GetObject("HelpBtn.Font")));
            this.HelpBtn.Image = ((System.Drawing.Image)(resources.GetObject("HelpBtn.Image")));
            this.HelpBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HelpBtn.ImageAlign")));
            this.HelpBtn.ImageIndex = ((int)(resources.GetObject("HelpBtn.ImageIndex")));
            this.HelpBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HelpBtn.ImeMode")));
            this.HelpBtn.Location = ((System.Drawing.Point)(resources.GetObject("HelpBtn.Location")));
            this.HelpBtn.Name = "HelpBtn";
            this.HelpBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HelpBtn.RightToLeft")));
            this.HelpBtn.Size = ((System.Drawing.Size)(resources.GetObject("HelpBtn.Size")));
            this.HelpBtn.TabIndex = ((int)(resources.GetObject("HelpBtn.TabIndex")));
            this.HelpBtn.Text = resources.GetString("HelpBtn.Text");
            this.HelpBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HelpBtn.TextAlign")));
            this.HelpBtn.Visible = ((bool)(resources.GetObject("HelpBtn.Visible")));
            this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.AccessibleDescription = resources.GetString("CancelBtn.AccessibleDescription");
            this.CancelBtn.AccessibleName = resources.GetString("CancelBtn.AccessibleName");
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CancelBtn.Anchor")));
            this.CancelBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CancelBtn.BackgroundImage")));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CancelBtn.Dock")));
            this.CancelBtn.Enabled = ((bool)(resources.GetObject("CancelBtn.Enabled")));
            this.CancelBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CancelBtn.FlatStyle")));
            this.CancelBtn.Font = ((System.Drawing.Font)(resources.GetObject("CancelBtn.Font")));
            this.CancelBtn.Image = ((System.Drawing.Image)(resources.GetObject("CancelBtn.Image")));
            this.CancelBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelBtn.ImageAlign")));
            this.CancelBtn.ImageIndex = ((int)(resources.GetObject("CancelBtn.ImageIndex")));
            this.CancelBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CancelBtn.ImeMode")));
            this.CancelBtn.Location = ((System.Drawing.Point)(resources.GetObject("CancelBtn.Location")));
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CancelBtn.RightToLeft")));
            this.CancelBtn.Size = ((System.Drawing.Size)(resources.GetObject("CancelBtn.Size")));
            this.CancelBtn.TabIndex = ((int)(resources.GetObject("CancelBtn.TabIndex")));
            this.CancelBtn.Text = resources.GetString("CancelBtn.Text");
            this.CancelBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelBtn.TextAlign")));
            this.CancelBtn.Visible = ((bool)(resources.GetObject("CancelBtn.Visible")));
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OKBtn
            // 
            this.OKBtn.AccessibleDescription = resources.GetString("OKBtn.AccessibleDescription");
            this.OKBtn.AccessibleName = resources.GetString("OKBtn.AccessibleName");
            this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKBtn.Anchor")));
            this.OKBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKBtn.BackgroundImage")));
            this.OKBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKBtn.Dock")));
            this.OKBtn.Enabled = ((bool)(resources.GetObject("OKBtn.Enabled")));
            this.OKBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKBtn.FlatStyle")));
            this.OKBtn.Font = ((System.Drawing.Font)(resources.GetObject("OKBtn.Font")));
            this.OKBtn.Image = ((System.Drawing.Image)(resources.GetObject("OKBtn.Image")));
            this.OKBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKBtn.ImageAlign")));
            this.OKBtn.ImageIndex = ((int)(resources.GetObject("OKBtn.ImageIndex")));
            this.OKBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKBtn.ImeMode")));
            this.OKBtn.Location = ((System.Drawing.Point)(resources.GetObject("OKBtn.Location")));
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKBtn.RightToLeft")));
            this.OKBtn.Size = ((System.Drawing.Size)(resources.GetObject("OKBtn.Size")));
            this.OKBtn.TabIndex = ((int)(resources.GetObject("OKBtn.TabIndex")));
            this.OKBtn.Text = resources.GetString("OKBtn.Text");
            this.OKBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKBtn.TextAlign")));
            this.OKBtn.Visible = ((bool)(resources.GetObject("OKBtn.Visible")));
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // oS390OptionsTabControl
            // 
            this.oS390OptionsTabControl.AccessibleDescription = resources.GetString("oS390OptionsTabControl.AccessibleDescription");
            this.oS390OptionsTabControl.AccessibleName = resources.GetString("oS390OptionsTabControl.AccessibleName");
            this.oS390OptionsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("oS390OptionsTabControl.Anchor")));
            this.oS390OptionsTabControl.AutoScroll = ((bool)(resources.GetObject("oS390OptionsTabControl.AutoScroll")));
            this.oS390OptionsTabControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("oS390OptionsTabControl.AutoScrollMargin")));
            this.oS390OptionsTabControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("oS390OptionsTabControl.AutoScrollMinSize")));
            this.oS390OptionsTabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("oS390OptionsTabControl.BackgroundImage")));
            this.oS390OptionsTabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("oS390OptionsTabControl.Dock")));
            this.oS390OptionsTabControl.Enabled = ((bool)(resources.GetObject("oS390OptionsTabControl.Enabled")));
            this.oS390OptionsTabControl.Font = ((System.Drawing.Font)(resources.GetObject("oS390OptionsTabControl.Font")));
            this.oS390OptionsTabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("oS390OptionsTabControl.ImeMode")));
            this.oS390OptionsTabControl.Location = ((System.Drawing.Point)(resources.GetObject("oS390OptionsTabControl.Location")));
            this.oS390OptionsTabControl.Name = "oS390OptionsTabControl";
            this.oS390OptionsTabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("oS390OptionsTabControl.RightToLeft")));
            this.oS390OptionsTabControl.Size = ((System.Drawing.Size)(resources.GetObject("oS390OptionsTabControl.Size")));
            this.oS390OptionsTabControl.TabIndex = ((int)(resources.GetObject("oS390OptionsTabControl.TabIndex")));
            this.oS390OptionsTabControl.Visible = ((bool)(resources.GetObject("oS390OptionsTabControl.Visible")));
            // 
            // LookUpBtn
            // 
            this.LookUpBtn.AccessibleDescription = resources.GetString("LookUpBtn.AccessibleDescription");
            this.LookUpBtn.AccessibleName = resources.GetString("LookUpBtn.AccessibleName");
            this.LookUpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LookUpBtn.Anchor")));
            this.LookUpBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LookUpBtn.BackgroundImage")));
            this.LookUpBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LookUpBtn.Dock")));
            this.LookUpBtn.Enabled = ((bool)(resources.GetObject("LookUpBtn.Enabled")));
            this.LookUpBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("LookUpBtn.FlatStyle")));
            this.LookUpBtn.Font = ((System.Drawing.Font)(resources.GetObject("LookUpBtn.Font")));
            this.LookUpBtn.Image = ((System.Drawing.Image)(resources.GetObject("LookUpBtn.Image")));
            this.LookUpBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LookUpBtn.ImageAlign")));
            this.LookUpBtn.ImageIndex = ((int)(resources.GetObject("LookUpBtn.ImageIndex")));
            this.LookUpBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LookUpBtn.ImeMode")));
            this.LookUpBtn.Location = ((System.Drawing.Point)(resources.GetObject("LookUpBtn.Location")));
            this.LookUpBtn.Name = "LookUpBtn";
            this.LookUpBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LookUpBtn.RightToLeft")));
            this.LookUpBtn.Size = ((System.Drawing.Size)(resources.GetObject("LookUpBtn.Size")));
            this.LookUpBtn.TabIndex = ((int)(resources.GetObject("LookUpBtn.TabIndex")));
            this.LookUpBtn.Text = resources.GetString("LookUpBtn.Text");
            this.LookUpBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LookUpBtn.TextAlign")));
            this.LookUpBtn.Visible = ((bool)(resources.GetObject("LookUpBtn.Visible")));
            this.LookUpBtn.Click += new System.EventHandler(this.OS390LookUpButton_Click);

            // 
            // OS390Form
            // 
            this.AcceptButton = this.OKBtn;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.CancelBtn;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.LookUpBtn);
            this.Controls.Add(this.oS390OptionsTabControl);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.HelpBtn);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "OS390Form";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.OS390Form_Load);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// This runs when the form first loads. It replaces the captions set from resources in
        /// InitializeComponent with strings loaded by key.
        /// </summary>
        private void OS390Form_Load(object sender, System.EventArgs e)
        {
            // The loaded texts replace the resource texts and also become the accessible name and
            // description.
            this.Text = Common.CNLS.loadString("OS390OPTIONS_TITLE");
            HelpBtn.Text = Common.CNLS.loadString("BTN_HELP_TEXT");
            HelpBtn.AccessibleDescription = HelpBtn.Text;
            HelpBtn.AccessibleName = HelpBtn.Text;

            CancelBtn.Text = Common.CNLS.loadString("BTN_CANCEL_TEXT");
            CancelBtn.AccessibleName = CancelBtn.Text;
            CancelBtn.AccessibleDescription = CancelBtn.Text;

            OKBtn.Text = Common.CNLS.loadString("BTN_OK_TEXT");
            OKBtn.AccessibleDescription = OKBtn.Text;
            OKBtn.AccessibleName = OKBtn.Text;

            LookUpBtn.Text = Common.CNLS.loadString("CTL_LOOKUP_BTN");
            LookUpBtn.AccessibleDescription = LookUpBtn.Text;
            LookUpBtn.AccessibleName = LookUpBtn.Text;

            // This repaints at once so the replaced captions are shown.
            this.Refresh();
        }

        

        #region Button Events
        /// <summary>
        /// Escape reaches this handler too, because CancelBtn is the form's CancelButton. If the
        /// dialog was shown without ShowAndInitializeDialog, the backup is null and null is what
        /// gets restored.
        /// </summary>
        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            //Reset back to the original value.
            this.oS390OptionsTabControl.OS390SetupObject = this.m_backupOS390Setting;

            if (this.OnClickCancelButton != null)
            {
                //fire eventArgs with the IBMVSNetEventArgs object
                OnClickCancelButton(this, new IBMVSNetEventArgs (this.m_backupOS390Setting));
            }

            //Provide feedback to tell owner, that the dialog box has been canceled  
            Status = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// Enter reaches this handler too, through AcceptButton. Listeners receive the control's
        /// live settings object rather than a copy made here, so any change they make is what
        /// GetXML later serialises.
        /// </summary>
        private void OKBtn_Click(object sender, System.EventArgs e)
        {
			if (this.OnClickOKButton != null) 
			{
				//fire eventArgs with the IBMVSNetEventArgs object
				OnClickOKButton(this, new IBMVSNetEventArgs (this.oS390OptionsTabControl.OS390SetupObject));
			}

            //Provide feedback to tell owner, that the dialog box has been closed (closing) 
            Close();

            Status = DialogResult.OK;

            Close();
        }
        #endregion

        /// <summary>
        /// The lookup form's results are read from static members of its type, OptionsXML,
        /// OptionsName, m_tableSchema and m_tableName, not from the dialog instance.
        /// </summary>
        private void OS390LookUpButton_Click(object sender, System.EventArgs e)
        {
            string schema;
            string name;
            XmlDocument connXml = null;
            string dbms;

            // All four out values are derived from the current ConnXML. The parsed document and
            // the DBMS name are only forwarded to the lookup form's constructor.
            IBMOS390LookUpOptionsForm.GetTheLastTableAndSchemaNames(this.ConnXML, out schema, out name, out connXml, out dbms);

            IBMOS390LookUpOptionsForm ibmOS390LookupDialogBox =
                 new IBMOS390LookUpOptionsForm(dbms, connXml, this.ConnXML, schema, name);


            // LastSchema and LastName are static, so every instance of the form shares them.
            LastSchema = schema;
            LastName = name;

            if (ibmOS390LookupDialogBox.ShowDialog(this) == DialogResult.OK)
            {
                // The options are applied only when the lookup dialog returns OK.
                SetXML(IBMOS390LookUpOptionsForm.OptionsXML);

                // These are recorded only on OK. A cancelled lookup keeps the earlier values,
                // which are null before the first accepted lookup.
                LastOptions = IBMOS390LookUpOptionsForm.OptionsName;
                LastOptionsXML = IBMOS390LookUpOptionsForm.OptionsXML;

            }

            // Overwritten with the lookup form's table names whether the lookup was accepted or
            // cancelled.
            LastSchema = IBMOS390LookUpOptionsForm.m_tableSchema;
            LastName = IBMOS390LookUpOptionsForm.m_tableName;
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // explicitly.
            ibmOS390LookupDialogBox.Dispose();
        }
        /// <summary>
        /// Both fields are public and are written only by the lookup handler. LastOptionsXML holds
        /// the same string that was just applied through SetXML.
        /// </summary>
        public string LastOptionsXML;
        public string LastOptions;
        private void HelpBtn_Click(object sender, System.EventArgs e)
        {
            // This uses the same keyword registered for dynamic help in internalInitialization.
            db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.spcreate.zosoptions");
        }

        /// <summary>
        /// This exposes the embedded control itself, so callers can change it past the form's
        /// backup and Cancel handling.
        /// </summary>
        public OS390Options OptionsTabControl
        {
            get
            {
                return oS390OptionsTabControl;
            }
        }
        /// <summary>
        /// Setting this does not update the backup. A later Cancel still puts back the clone taken
        /// when the dialog was shown.
        /// </summary>
        public IBM.Data.Tools.BravoZa.OS390Settings OS390NonGuiSettingObject
        {
            get
            {
                return this.oS390OptionsTabControl.OS390SetupObject;
            }
            set
            {
                this.oS390OptionsTabControl.OS390SetupObject = value;
            }
        }


        /// <summary>
        /// This reads the control's settings object on every call, so after Cancel it serialises
        /// the object that was put back from the backup.
        /// </summary>
        public string GetXML()
        {
            // Null when no settings object is present, rather than empty XML.
            if (this.oS390OptionsTabControl.OS390SetupObject == null)
                return null;

            return this.oS390OptionsTabControl.OS390SetupObject.ToXML(false);
        }
        /// <summary>
        /// Unlike ConnXML, this fills the fields only and sets no default options. Blank input is
        /// ignored.
        /// </summary>
        public void SetXML(string xml)
        {
            if (xml == null || xml.Trim().Length == 0)
                return;

            XmlDocument connXmlDoc = new XmlDocument();
            connXmlDoc.LoadXml(xml);
            // Null when the root element is not OS390OPTIONS; the result goes to SetUpTheGUI
            // unchecked.
            System.Xml.XmlNode nodeOS390 = connXmlDoc.SelectSingleNode("/OS390OPTIONS");
            SetUpTheGUI(nodeOS390);
        }
    }
}
