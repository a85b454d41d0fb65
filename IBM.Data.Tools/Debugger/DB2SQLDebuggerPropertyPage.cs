using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;
using Microsoft.VisualStudio;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Common;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// Property page, handles IPropertyPage callbacks from VS property browser.
    /// </summary>
    [ComVisible(false), Guid("e520da37-0d06-46cc-b687-7abcb83af7ca")]
    internal class DB2SQLDebuggerPropertyPage : System.Windows.Forms.UserControl, IPropertyPage
    {
        #region Constructor
        public DB2SQLDebuggerPropertyPage()
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            InitializeComponent();

            rbDefault.Text = CNLS.loadString(UnifiedDebuggerResources.LaunchConfigurationCommonLabel);
            lblConnection.Text = CNLS.loadString(UnifiedDebuggerResources.LaunchConfigurationCommonLabel);
            rbUserDefined.Text = CNLS.loadString(UnifiedDebuggerResources.LaunchConfigurationCommonLabel);
            lblHostName.Text = CNLS.loadString(UnifiedDebuggerResources.LaunchConfigurationCommonLabel);
            lbl_sessionManagerPortNumber.Text = CNLS.loadString(UnifiedDebuggerResources.LaunchConfigurationCommonLabel);
        }
        #endregion Constructor

        #region IPropertyPage Interface

        /// <summary>
        /// Activates the pages UI.  This method is called when the page is about to appear to the user and should be used to create the pages window hierarchy.
        /// </summary>
        /// <param name="hWindowParent"> Parent window handle </param>
        /// <param name="pRect"> Rectangle representing the surface to draw on (not used) </param>
        /// <param name="bModal"> Indicates whether the page is should create a modal dialog or not</param>
        public void Activate(IntPtr hWindowParent, RECT[] pRect, int bModal)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            //Activate ourselves.
            Microsoft.VisualStudio.Win32Methods.SetParent(this.Handle, hWindowParent);

            lbl_sessionManagerPortNumber.Text = ResourceIDs.SessionManagerPortLabel;
            chkb_EnableDB2Debugging.Text = ResourceIDs.EnableIBMDebuggingLabel;
            lblConnection.Text = ResourceIDs.SessionManagerConnectionLabel;
            this.Name = ResourceIDs.UnifiedDebuggerProjectPropertyPageTitle;
            lblResetConnectionMapping.Text = ResourceIDs.ConnectionAssociationResetDescription;
            btn_ResetConnections.Text = ResourceIDs.ConnectionAssociationResetLabel;

            if (pageSite != null)
            {
                //Get help service
                System.IServiceProvider serviceProvider = pageSite as System.IServiceProvider;
                IHelpService helpSvc = null;
                if (serviceProvider != null)
                    helpSvc = serviceProvider.GetService(typeof(IHelpService)) as IHelpService;

                //Set up help keyword associated with this control
                if (helpSvc != null)
                {
                    helpSvc.AddContextAttribute(this.Name, Resources.HelpKeywordDB2SQLDebuggerPropertyPage, HelpKeywordType.F1Keyword);
                }
            }
            string fontFamilyName;
            try
            {
                SettingsUtilities.GetBoldedFontFamilyNameFromRegistry(out fontFamilyName);
                float fontSize = 0;
                SettingsUtilities.GetFontSizeFromRegistry(out fontSize);
                Font boldedFont = new Font(fontFamilyName, fontSize, this.lblResetConnectionMapping.Font.Style);
                lblResetConnectionMapping.Font = boldedFont;
            }
            catch { }
        }

        /// <summary>
        /// Applies current values in the pages controls to the persistent storage in the IPropertyPageSite.
        /// </summary>
        public int Apply()
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            int result = VSConstants.S_OK;

            //Save our data.
            m_userSettings.DB2SQLDebuggingEnabled = chkb_EnableDB2Debugging.Checked;
            m_userSettings.SessionManagerConnectionName = cmb_SessionManagerConnectionList.Text;
            m_userSettings.SessionManagerHost = rbUserDefined.Checked ? txt_HostName.Text : "";

            //Now do those validations
            ushort port = 0;
            string SessionManagerPort = txt_SessionManagerPortNumber.Text.Trim();
            if (!IntegerStringIsValidSessionManagerPort(SessionManagerPort, out port))
            {
                throw new InvalidSessionManagerPortException();
            }
            else
            {
                m_userSettings.SessionManagerPort = port;
            }
            result = VSConstants.S_OK;
            return result;
        }

        /// <summary>
        /// Refresh the contents of the Property Page controls from the current configuration.
        /// </summary>
        private void UpdateUI()
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            // A project had to have been initialized before Activate and Show
            // It is done in SetObjects below
            try
            {
                m_bInitialising = true; // Debounce on edit changes

                // Update the UI, checking for valid values from project.
                if (m_userSettings != null)
                {
                    PopulateSessionManagerConnectionList();
                    cmb_SessionManagerConnectionList.Text = m_userSettings.SessionManagerConnectionName;

                    string host = m_userSettings.SessionManagerHost;
                    if (host == null || host.Trim().Length == 0)
                    {
                        rbDefault.Checked = true;
                        rbUserDefined.Checked = false;
                    }
                    else
                    {
                        txt_HostName.Text = host;

                        rbDefault.Checked = false;
                        rbUserDefined.Checked = true;
                    }

                    //Try to parse the port as an integer.  If it is empty, default or zero, show the magic value instead.
                    uint portResult = m_userSettings.SessionManagerPort;
                    string portString = portResult.ToString();

                    int portInt = 0;
                    if (String.IsNullOrEmpty(portString) || (Int32.TryParse(portString, out portInt) && 0 == portInt))
                    {
                        //Either the String is empty or it could be parsed as 0.
                        //In both cases, give the user the default default.
                        txt_SessionManagerPortNumber.Text = ResourceIDs.DefaultSessionManagerPortMagicValue;
                    }
                    else if (0 == String.Compare(portString, ResourceIDs.DefaultSessionManagerPortMagicValue.ToString(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        //The portString is default.
                        txt_SessionManagerPortNumber.Text = ResourceIDs.DefaultSessionManagerPortMagicValue;
                    }
                    else
                    {
                        txt_SessionManagerPortNumber.Text = portString;
                    }

                    chkb_EnableDB2Debugging.Checked = m_userSettings.DB2SQLDebuggingEnabled;

                    btn_ResetConnections.Enabled = m_userSettings.HasConnectionMap();

                    cmb_SessionManagerConnectionList.DropDown += new EventHandler(cmb_SessionManagerConnectionList_DropDown);
                }
            }
            finally
            {
                m_bInitialising = false; //Take off the edit change debounce
            }
        }

        void cmb_SessionManagerConnectionList_DropDown(object sender, EventArgs e)
        {
            PopulateSessionManagerConnectionList();
        }

        void IPropertyPage.Deactivate()
        {
        }

        /// <summary>
        /// Returns information about the property page.  This method retrieves information about the property page.
        /// </summary>
        /// <param name="pPageInfo">Structure for various property page information. </param>
        public void GetPageInfo(PROPPAGEINFO[] pPageInfo)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            PROPPAGEINFO info = new PROPPAGEINFO();

            info.cb = (uint)Marshal.SizeOf(typeof(PROPPAGEINFO));

            info.dwHelpContext = 0;
            info.pszDocString = null;
            info.pszHelpFile = null;
            info.pszTitle = ResourceIDs.UnifiedDebuggerProjectPropertyPageTitle;
            info.SIZE.cx = this.Size.Width;
            info.SIZE.cy = this.Size.Height;

            if (pPageInfo != null && pPageInfo.Length > 0)
            {
                pPageInfo[0] = info;
            }
        }

        /// <summary>
        /// Called when the helpbutton on the page in the IDE is pressed (or Help=>Contents recieves focus with the propertypage)
        /// </summary>
        /// <param name="pszHelpDir">Path to help file pass in </param>
        public void Help(string pszHelpDir)
        {
            System.IServiceProvider serviceProvider = pageSite as System.IServiceProvider;
            Microsoft.VisualStudio.VSHelp.Help helpSvc = serviceProvider.GetService(typeof(Microsoft.VisualStudio.VSHelp.Help)) as Microsoft.VisualStudio.VSHelp.Help;

            //Bring up help for this property page.
            helpSvc.DisplayTopicFromF1Keyword(Resources.HelpKeywordDB2SQLDebuggerPropertyPage);
        }

        /// <summary>
        /// Determines by the current state whether or not this property page is dirty. COM callback to let the property frame know whether under any circumstances we can be determined dirty.
        /// </summary>
        public int IsPageDirty()
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);
            //Return our dirty state, otherwise the frame won't call Apply
            return IsDirty ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        /// <summary>
        /// Moves and resizes page.  The Frame will call this method when the rectangle or size where the page is activated and displayed changes. If the property page is in edit mode, Move should immediately move and resize the page.
        /// </summary>
        /// <param name="pRect">RECT structure containing the page's displayed dimensions</param>
        void IPropertyPage.Move(RECT[] pRect)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            if (pRect == null || pRect.Length == 0)
            {
                throw new ArgumentNullException("pRect");
            }
            RECT rect = pRect[0];
            this.Location = new Point(rect.left, rect.top);
        }

        /// <summary>
        /// SetObjects passes the IPropertyPage object an array of project configuration and equipment objects. This method allows the page to hold a reference for selected objects and are updated correctly.
        /// </summary>
        /// <param name="cObjects">Number of objects in the ppunk array </param>
        /// <param name="ppUnk">Array of IUnknown interface pointers representing project configuration and equipment objects. </param>
        public void SetObjects(uint cObjects, object[] ppUnk)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            if (cObjects == 0)
            {
                m_userSettings = null;
                return;
            }

            //Verify the array.
            if (ppUnk.Length < cObjects)
                throw new ArgumentOutOfRangeException("objects");

            for (int index = 0; index < cObjects; ++index)
            {
                IVsCfg cfg = null;
                cfg = ppUnk[index] as IVsCfg;
                if (cfg != null)
                {
                    this.m_userSettings = GetFlavoredCfgFromIVsCfg(cfg);
                    this.UpdateUI();
                }
            }
        }

        /// <summary>
        /// Site informs the page where it lives and allows the page to query for properties as needed (such as localization, caption name etc)
        /// </summary>
        /// <param name="pPageSite">Holds the unknown pointer to the property page site </param>
        public void SetPageSite(IPropertyPageSite pPageSite)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            //Save away the site so we can do things.
            pageSite = pPageSite;
        }

        /// <summary>
        /// Activates or deactivates the property page
        /// </summary>
        /// <param name="nCmdShow"> Specifies whether the page is to be activated or deactivated. </param>
        public void Show(uint nCmdShow)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            if (nCmdShow != 0)
            {
                this.Show();
            }
            else
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Gives the frame a chance to handle accelerators.  This method gets called when property pages are created on a thread other than the thread that is processing messages. The links control processes Return, Tab & Alt key combinations. TranslateAccelerator is called when the container hosting the windows does not have a message pump. This method gets the current message and calls PreProcessMessage in the hosting Form which then passes back messages that it is interested in processing.
        /// </summary>
        /// <param name="pMsg"> Specifies the message structure</param>
        public int TranslateAccelerator(MSG[] pMsg)
        {
            System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(pMsg[0].hwnd, (int)pMsg[0].message, pMsg[0].wParam, pMsg[0].lParam);

            int hr = VSConstants.S_OK;

            Control c = Control.FromHandle(m.HWnd);

            if (c.PreProcessMessage(ref m))
            {
                hr = VSConstants.S_OK;
            }
            else
            {
                hr = VSConstants.S_FALSE;
            }

            pMsg[0].lParam = m.LParam;
            pMsg[0].wParam = m.WParam;

            return hr;
        }

        #endregion Interface IPropertyPage

        #region Implementation

        #region Constants

        private const int DB2SQLDebugger_Default = 0x100;
        private const int DB2SQLDebugger_UserDefined = 0x108;
        private const int DB2SQLDebugger_None = 0;
        private const int DB2ExpressLP_Default = 0x200;
        private const int DB2ExpressLP_UserDefined = 0x20A;

        #endregion Constants

        /// <summary>
        /// Access and Modification to the our dirty state that will be sent back to the shell when someone calls IsDirty.
        /// </summary>
        protected bool IsDirty
        {
            get
            {
                return m_bDirty;
            }
            set
            {
                new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

                if (value != m_bDirty && !m_bInitialising)
                {
                    m_bDirty = value;
                    uint flags = 0;

                    if (m_bDirty)
                    {
                        flags |= (uint)PROPPAGESTATUS.PROPPAGESTATUS_DIRTY;
                        if (IsValid())
                            flags |= (uint)PROPPAGESTATUS.PROPPAGESTATUS_VALIDATE;
                    }
                    else
                    {
                        flags = (uint)PROPPAGESTATUS.PROPPAGESTATUS_CLEAN;
                    }

                    if (pageSite != null)
                        pageSite.OnStatusChange(flags);
                }
            }
        }
        private bool IsValid()
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            ushort port = 0;
            string usmd_dbpt_SessionManagerPort = txt_SessionManagerPortNumber.Text;

            //Return the result
            return IntegerStringIsValidSessionManagerPort(usmd_dbpt_SessionManagerPort, out port);
        }

        // Control Message Handling
        private void txt_SessionManagerPortNumber_TextChanged(object sender, EventArgs e)
        {
            uint port = m_userSettings.SessionManagerPort;

            ushort text = 0;
            if (!IntegerStringIsValidSessionManagerPort(txt_SessionManagerPortNumber.Text.Trim(), out text))
            {
                IsDirty = true;
                return;
            }

            if (port != text)
                IsDirty = true;
        }

        private void chkb_EnableDB2Debugging_CheckedChanged(object sender, EventArgs e)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            bool data = false;

            data = m_userSettings.DB2SQLDebuggingEnabled;

            if (chkb_EnableDB2Debugging.Checked != data)
                IsDirty = true;
        }

        private void cmb_SessionManagerConnectionList_SelectedValueChanged(object sender, EventArgs e)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            String data = "";

            data = m_userSettings.SessionManagerConnectionName;

            if (cmb_SessionManagerConnectionList.Text != data)
                IsDirty = true;
        }

        private void PopulateSessionManagerConnectionList()
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            DataExplorerConnectionManager connManager = DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>();
            DataProviderManager providerManager = DebuggerPackage.s_Instance.GetService<DataProviderManager>();
            const string sqlTransactProviderName = "Microsoft.SQLServer.MsDataFlavors";
            String originalList = cmb_SessionManagerConnectionList.Text;
            cmb_SessionManagerConnectionList.Items.Clear();
            List<string> connections;
            if (MVSDataHelpers.GetAllConnectionNames(connManager, providerManager, sqlTransactProviderName, out connections))
            {
                foreach (string connection in connections)
                    cmb_SessionManagerConnectionList.Items.Add(connection);
            }

            if (!connections.Contains(originalList))
            {
                cmb_SessionManagerConnectionList.Text = "";
            }
            else
            {
                cmb_SessionManagerConnectionList.Text = originalList;
            }

            if (!IsDirty)
                IsDirty = (cmb_SessionManagerConnectionList.Text != originalList);
        }

        /// <summary>
        /// True if the value in this string is either DEFAULT or a valid port number.
        /// </summary>
        private bool IntegerStringIsValidSessionManagerPort(string portString, out ushort port)
        {
            bool result = false;
            if (portString == null)
            {
                port = 0;
                result = true;
            }
            else if (portString.Length == 0)
            {
                port = 0;
                result = true;
            }
            else if (0 == String.Compare(portString, ResourceIDs.DefaultSessionManagerPortMagicValue.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                port = 0;
                result = true;
            }
            else
            {
                result = ushort.TryParse(portString, out port);
            }

            return result;
        }

        private void btn_ResetConnections_Click(object sender, EventArgs e)
        {
            m_userSettings.ResetConnectionMap();

            //It is now impossible for the Reset button to do anything, because you cannot reset
            //what is already in its default state.
            btn_ResetConnections.Enabled = false;
        }

        private void rbUserDefined_CheckedChanged(object sender, EventArgs e)
        {
            txt_HostName.Enabled = true;
            cmb_SessionManagerConnectionList.Enabled = true;
            this.txt_HostName.BackColor = System.Drawing.SystemColors.Window;
        }

        private void rbDefault_CheckedChanged(object sender, EventArgs e)
        {
            txt_HostName.Enabled = false;
            cmb_SessionManagerConnectionList.Enabled = true;
            this.txt_HostName.BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        private void txt_HostName_TextChanged(object sender, EventArgs e)
        {
            new Trace(s_ClassName, CTrace.traceComponents.Debugger, 4, s_ClassName);

            string data = m_userSettings.SessionManagerHost;

            if (this.txt_HostName.Text != data)
                IsDirty = true;
        }

        private void lblResetMapping_Click(object sender, EventArgs e)
        {
        }
        private void rbDebug2_Click(object sender, EventArgs e)
        {
        }
        private void lblLocalHostName_Click(object sender, EventArgs e)
        {
        }

        #endregion Implemenation

        #region Services and Utilities

        /// <summary>
        /// Utility function that gets the flavored launcher configuration for the given project configuration.
        /// </summary>
        private DebuggerLauncherCfg GetFlavoredCfgFromIVsCfg(IVsCfg cfg)
        {
            return DebuggerLauncherCfg.GetFlavoredCfgFromIVsCfg(cfg);
        }

        #endregion Services and Utilities

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_sessionManagerPortNumber = new System.Windows.Forms.Label();
            this.txt_SessionManagerPortNumber = new System.Windows.Forms.TextBox();
            this.chkb_EnableDB2Debugging = new System.Windows.Forms.CheckBox();
            this.lblConnection = new System.Windows.Forms.Label();
            this.cmb_SessionManagerConnectionList = new System.Windows.Forms.ComboBox();
            this.lblResetConnectionMapping = new System.Windows.Forms.Label();
            this.btn_ResetConnections = new System.Windows.Forms.Button();
            this.rbDefault = new System.Windows.Forms.RadioButton();
            this.txt_HostName = new System.Windows.Forms.TextBox();
            this.rbUserDefined = new System.Windows.Forms.RadioButton();
            this.lblHostName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_sessionManagerPortNumber
            // 
            this.lbl_sessionManagerPortNumber.AutoSize = true;
            this.lbl_sessionManagerPortNumber.Location = new System.Drawing.Point(55, 182);
            this.lbl_sessionManagerPortNumber.Name = "lbl_sessionManagerPortNumber";
            this.lbl_sessionManagerPortNumber.Size = new System.Drawing.Size(25, 13);
            this.lbl_sessionManagerPortNumber.TabIndex = 5;
            this.lbl_sessionManagerPortNumber.Text = "port";
            // 
            // txt_SessionManagerPortNumber
            // 
            this.txt_SessionManagerPortNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_SessionManagerPortNumber.Location = new System.Drawing.Point(60, 198);
            this.txt_SessionManagerPortNumber.Name = "txt_SessionManagerPortNumber";
            this.txt_SessionManagerPortNumber.Size = new System.Drawing.Size(244, 20);
            this.txt_SessionManagerPortNumber.TabIndex = 6;
            this.txt_SessionManagerPortNumber.TextChanged += new System.EventHandler(this.txt_SessionManagerPortNumber_TextChanged);
            // 
            // chkb_EnableDB2Debugging
            // 
            this.chkb_EnableDB2Debugging.AutoSize = true;
            this.chkb_EnableDB2Debugging.Checked = true;
            this.chkb_EnableDB2Debugging.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkb_EnableDB2Debugging.Location = new System.Drawing.Point(16, 16);
            this.chkb_EnableDB2Debugging.Name = "chkb_EnableDB2Debugging";
            this.chkb_EnableDB2Debugging.Size = new System.Drawing.Size(15, 14);
            this.chkb_EnableDB2Debugging.TabIndex = 1;
            this.chkb_EnableDB2Debugging.CheckedChanged += new System.EventHandler(this.chkb_EnableDB2Debugging_CheckedChanged);
            // 
            // lblConnection
            // 
            this.lblConnection.AutoSize = true;
            this.lblConnection.Location = new System.Drawing.Point(55, 66);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(86, 13);
            this.lblConnection.TabIndex = 2;
            this.lblConnection.Text = "connection name";
            this.lblConnection.Click += new System.EventHandler(this.lblResetMapping_Click);
            // 
            // cmb_SessionManagerConnectionList
            // 
            this.cmb_SessionManagerConnectionList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_SessionManagerConnectionList.FormattingEnabled = true;
            this.cmb_SessionManagerConnectionList.Location = new System.Drawing.Point(60, 82);
            this.cmb_SessionManagerConnectionList.Name = "cmb_SessionManagerConnectionList";
            this.cmb_SessionManagerConnectionList.Size = new System.Drawing.Size(244, 21);
            this.cmb_SessionManagerConnectionList.TabIndex = 3;
            this.cmb_SessionManagerConnectionList.SelectedIndexChanged += new System.EventHandler(this.rbDebug2_Click);
            this.cmb_SessionManagerConnectionList.SelectedValueChanged += new System.EventHandler(this.cmb_SessionManagerConnectionList_SelectedValueChanged);
            // 
            // lblResetConnectionMapping
            // 
            this.lblResetConnectionMapping.Location = new System.Drawing.Point(18, 229);
            this.lblResetConnectionMapping.Name = "lblResetConnectionMapping";
            this.lblResetConnectionMapping.Size = new System.Drawing.Size(461, 68);
            this.lblResetConnectionMapping.TabIndex = 7;
            this.lblResetConnectionMapping.Text = "User/Password adjustment";
            // 
            // btn_ResetConnections
            // 
            this.btn_ResetConnections.AutoSize = true;
            this.btn_ResetConnections.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_ResetConnections.Location = new System.Drawing.Point(21, 300);
            this.btn_ResetConnections.Name = "btn_ResetConnections";
            this.btn_ResetConnections.Size = new System.Drawing.Size(107, 23);
            this.btn_ResetConnections.TabIndex = 8;
            this.btn_ResetConnections.Text = "RESET NOW";
            this.btn_ResetConnections.UseVisualStyleBackColor = true;
            this.btn_ResetConnections.Click += new System.EventHandler(this.btn_ResetConnections_Click);
            // 
            // rbDefault
            // 
            this.rbDefault.AutoSize = true;
            this.rbDefault.Checked = true;
            this.rbDefault.Location = new System.Drawing.Point(16, 43);
            this.rbDefault.Name = "rbDefault";
            this.rbDefault.Size = new System.Drawing.Size(250, 17);
            this.rbDefault.TabIndex = 10;
            this.rbDefault.TabStop = true;
            this.rbDefault.Text = "Connect directly to host using active connection";
            this.rbDefault.UseVisualStyleBackColor = true;
            this.rbDefault.CheckedChanged += new System.EventHandler(this.rbDefault_CheckedChanged);
            // 
            // txt_HostName
            // 
            this.txt_HostName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_HostName.BackColor = System.Drawing.SystemColors.Control;
            this.txt_HostName.Enabled = false;
            this.txt_HostName.Location = new System.Drawing.Point(60, 159);
            this.txt_HostName.Name = "txt_HostName";
            this.txt_HostName.Size = new System.Drawing.Size(244, 20);
            this.txt_HostName.TabIndex = 11;
            this.txt_HostName.TextChanged += new System.EventHandler(this.txt_HostName_TextChanged);
            // 
            // rbUserDefined
            // 
            this.rbUserDefined.AutoSize = true;
            this.rbUserDefined.Location = new System.Drawing.Point(16, 109);
            this.rbUserDefined.Name = "rbUserDefined";
            this.rbUserDefined.Size = new System.Drawing.Size(225, 17);
            this.rbUserDefined.TabIndex = 12;
            this.rbUserDefined.Text = "Connect to remote visual studio instance on";
            this.rbUserDefined.UseVisualStyleBackColor = true;
            this.rbUserDefined.CheckedChanged += new System.EventHandler(this.rbUserDefined_CheckedChanged);
            // 
            // lblHostName
            // 
            this.lblHostName.AutoSize = true;
            this.lblHostName.Location = new System.Drawing.Point(55, 143);
            this.lblHostName.Name = "lblHostName";
            this.lblHostName.Size = new System.Drawing.Size(143, 13);
            this.lblHostName.TabIndex = 13;
            this.lblHostName.Text = "visual studio instance host name";
            this.lblHostName.Click += new System.EventHandler(this.lblLocalHostName_Click);
            // 
            // DB2SQLDebuggerPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblHostName);
            this.Controls.Add(this.rbUserDefined);
            this.Controls.Add(this.txt_HostName);
            this.Controls.Add(this.rbDefault);
            this.Controls.Add(this.btn_ResetConnections);
            this.Controls.Add(this.lblResetConnectionMapping);
            this.Controls.Add(this.cmb_SessionManagerConnectionList);
            this.Controls.Add(this.lblConnection);
            this.Controls.Add(this.chkb_EnableDB2Debugging);
            this.Controls.Add(this.txt_SessionManagerPortNumber);
            this.Controls.Add(this.lbl_sessionManagerPortNumber);
            this.Name = "DB2SQLDebuggerPropertyPage";
            this.Size = new System.Drawing.Size(494, 337);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Variables
        private static string s_ClassName = "DB2SQLDebuggerPropertyPage";

        /// <summary>
        /// Stores a value indicating whether the page is supposed to be saving via this.IsDirty.
        /// </summary>
        private bool m_bDirty = false;

        /// <summary>
        /// Stores a value indicating whether the controls should get Changed messages and pass them on to this.IsDirty.
        /// </summary>
        private bool m_bInitialising = true;

        private DebuggerLauncherCfg m_userSettings = null;

        /// <summary>
        /// The frame for this property page.
        /// </summary>
        protected IPropertyPageSite pageSite;
        #endregion Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbl_sessionManagerPortNumber;
        private System.Windows.Forms.TextBox txt_SessionManagerPortNumber;
        private System.Windows.Forms.CheckBox chkb_EnableDB2Debugging;
        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.ComboBox cmb_SessionManagerConnectionList;
        private System.Windows.Forms.Label lblResetConnectionMapping;
        private System.Windows.Forms.Button btn_ResetConnections;
        private System.Windows.Forms.RadioButton rbDefault;
        private System.Windows.Forms.TextBox txt_HostName;
        private System.Windows.Forms.RadioButton rbUserDefined;
        private System.Windows.Forms.Label lblHostName;
    }
}
