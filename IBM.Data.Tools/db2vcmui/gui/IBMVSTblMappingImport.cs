/*
 * Hosts a table import mapping control in a fixed modal dialog and passes its results back to the
 * caller. A caller may set VsConnInst and the SQL analyzer, then calls Init with connection XML.
 * Init either reuses the given connection or builds one from the XML's DBCONNSTRING attribute,
 * then initializes the control. The control's OK and Cancel events set DialogResult and close the
 * form, after which GetXML and ListOfImportedTables read what the control collected. Alongside sit
 * a SendMessage import and static helpers that read and clear the state image bits of a tree view
 * node through native tree-view messages.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.VSCache;
using CommonUtil = IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.db2vcmui.gui
{
    public class IBMVSTblMappingImport : System.Windows.Forms.Form
    {
        /// <summary>
        /// The mapping control; most members below forward to it.
        /// </summary>
        private DB2TblImportMappingManager dB2TblImportMappingManager1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Connection supplied by the caller. When it is non-null, Init hands it to the control
        /// instead of creating a new one, so it must be set before Init.
        /// </summary>
        VSConnection vsConnInst = null;

        public IBMVSTblMappingImport()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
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
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSTblMappingImport));
            this.dB2TblImportMappingManager1 = new DB2TblImportMappingManager();
            this.SuspendLayout();
            // 
            // dB2TblImportMappingManager1
            // 
            this.dB2TblImportMappingManager1.AccessibleDescription = resources.GetString("dB2TblImportMappingManager1.AccessibleDescription");
            this.dB2TblImportMappingManager1.AccessibleName = resources.GetString("dB2TblImportMappingManager1.AccessibleName");
            this.dB2TblImportMappingManager1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dB2TblImportMappingManager1.Anchor")));
            this.dB2TblImportMappingManager1.AutoScroll = ((bool)(resources.GetObject("dB2TblImportMappingManager1.AutoScroll")));
            this.dB2TblImportMappingManager1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("dB2TblImportMappingManager1.AutoScrollMargin")));
            this.dB2TblImportMappingManager1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("dB2TblImportMappingManager1.AutoScrollMinSize")));
            this.dB2TblImportMappingManager1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dB2TblImportMappingManager1.BackgroundImage")));
            this.dB2TblImportMappingManager1.CodeGenerator = null;
            this.dB2TblImportMappingManager1.DataConnectionXML = null;
            this.dB2TblImportMappingManager1.DB2ProjSelWidget = null;
            this.dB2TblImportMappingManager1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dB2TblImportMappingManager1.Dock")));
            this.dB2TblImportMappingManager1.Enabled = ((bool)(resources.GetObject("dB2TblImportMappingManager1.Enabled")));
            this.dB2TblImportMappingManager1.Font = ((System.Drawing.Font)(resources.GetObject("dB2TblImportMappingManager1.Font")));
            this.dB2TblImportMappingManager1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dB2TblImportMappingManager1.ImeMode")));
            this.dB2TblImportMappingManager1.Location = ((System.Drawing.Point)(resources.GetObject("dB2TblImportMappingManager1.Location")));
            this.dB2TblImportMappingManager1.MasterModelDOM = null;
            this.dB2TblImportMappingManager1.ModelDOMXpath = null;
            this.dB2TblImportMappingManager1.Name = "dB2TblImportMappingManager1";
            this.dB2TblImportMappingManager1.OkToShutDown = true;
            this.dB2TblImportMappingManager1.PreSelectedSchemaName = null;
            this.dB2TblImportMappingManager1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dB2TblImportMappingManager1.RightToLeft")));
            this.dB2TblImportMappingManager1.Size = ((System.Drawing.Size)(resources.GetObject("dB2TblImportMappingManager1.Size")));
            this.dB2TblImportMappingManager1.TabIndex = ((int)(resources.GetObject("dB2TblImportMappingManager1.TabIndex")));
            this.dB2TblImportMappingManager1.UIManager = null;
            this.dB2TblImportMappingManager1.UserScriptOptionsWidget = null;
            this.dB2TblImportMappingManager1.Value = null;
            this.dB2TblImportMappingManager1.Visible = ((bool)(resources.GetObject("dB2TblImportMappingManager1.Visible")));
            this.dB2TblImportMappingManager1.XMLManagerRootTagName = null;
            this.dB2TblImportMappingManager1.OnOkClick += new DB2VSTblMappingWidgetManager.IBMVSDataMappingBtnCLickEventHandler(this.dB2TblImportMappingManager1_OnOkClick);
            this.dB2TblImportMappingManager1.OnCancelClick += new DB2VSTblMappingWidgetManager.IBMVSDataMappingBtnCLickEventHandler(this.dB2TblImportMappingManager1_OnCancelClick);
            // 
            // IBMVSTblMappingImport
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.dB2TblImportMappingManager1);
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
            this.Name = "IBMVSTblMappingImport";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IBMVSTblMappingImport_HelpRequested);
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }

        public VSConnection VsConnInst
        {
            get { return vsConnInst; }
            set { vsConnInst = value; }
        }

        public void SetSQLAnalyzer(db2vcmui.nongui.DB2SQLParserAnalyzer sqlAnalyzer)
        {
            dB2TblImportMappingManager1.SqlAnalyzer = sqlAnalyzer;
        }
        public void Init(String connXML)
        {
            // When no connection was supplied, one is created from the DBCONNSTRING attribute of
            // connXML with the IBM.Data.DB2 provider. Any exception is swallowed, which leaves the
            // control's connection unchanged, and initialization goes on.
            if (vsConnInst != null)
                dB2TblImportMappingManager1.VsConnInst = vsConnInst;
            else
            {
                try
                {
                    VSProviderFactory factory = new VSProviderFactory();

                    IBM.Data.Tools.VSCache.Model.createMaster();

                    string connStr = db2vcxml.XmlUtil.getXmlAttribute(connXML, "DBCONNSTRING");
                    VSConnection vsconn = factory.CreateConnection(connStr, "IBM.Data.DB2");
                    dB2TblImportMappingManager1.VsConnInst = vsconn;
                }
                catch { }
            }
            // Goes on with the localized default title and the schema name the control already
            // holds, and the three-argument overload repeats the connection step.
            Init(connXML, CommonUtil.CNLS.loadString("IMPORT_TBL_MAPPING"), PreSelectedSchemaName);
        }

        public void Init(String connXML, String windowTitle, String preSelectedSchemaName)
        {
            if (vsConnInst != null)
                dB2TblImportMappingManager1.VsConnInst = vsConnInst;
            else
            {
                try
                {
                    VSProviderFactory factory = new VSProviderFactory();

                    IBM.Data.Tools.VSCache.Model.createMaster();

                    string connStr = db2vcxml.XmlUtil.getXmlAttribute(connXML, "DBCONNSTRING");
                    VSConnection vsconn = factory.CreateConnection(connStr, "IBM.Data.DB2");
                    dB2TblImportMappingManager1.VsConnInst = vsconn;
                }
                catch { }
            }

            // The schema name is set before Initialize, so the control already has it when
            // initialization runs.
            this.Text = windowTitle;
            dB2TblImportMappingManager1.PreSelectedSchemaName = preSelectedSchemaName;
            dB2TblImportMappingManager1.Initialize("DATA_TBL_IMPORT_MAPPING_SPEC", connXML, null, null, false);
        }

        public string PreSelectedSchemaName
        {
            get { return dB2TblImportMappingManager1.PreSelectedSchemaName; }
            set { dB2TblImportMappingManager1.PreSelectedSchemaName = value; }
        }


        private void dB2TblImportMappingManager1_OnOkClick(object sender)
        {
            // DialogResult is set before Close, so ShowDialog returns OK to the caller.
            this.DialogResult = DialogResult.OK;

            Close();
        }

        private void dB2TblImportMappingManager1_OnCancelClick(object sender)
        {
            // Cancel is reported the same way, which lets the caller skip reading GetXML.
            this.DialogResult = DialogResult.Cancel;

            Close();
        }

        public string GetXML()
        {

            // Returns the control's XML, which holds the result once the dialog has closed with
            // OK.
            return dB2TblImportMappingManager1.GetXML();
        }

        public System.Collections.ArrayList ListOfImportedTables
        {
            get { return dB2TblImportMappingManager1.ListOfImportedTables; }
        }

        private void IBMVSTblMappingImport_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Pressing F1 on the dialog opens help by keyword.
            db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.importcolumn");
        }

    }
    public class User32
    {
        /// <summary>
        /// AsAny marshals lParam by its runtime type, so one signature serves both an int and a
        /// TVITEM instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.AsAny)] object lParam);
    }
    public class IBMVSTreeManager
    {
        /// <summary>Checkbox is displayed for the node</summary>
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        /// <summary>pszText member is valid and points to the buffer to receive the item's text</summary>
        private const int TVIF_TEXT = 0x0001;
        /// <summary>iImage member is valid. The iImage member is the zero-based index into the application's state image list</summary>
        private const int TVIF_IMAGE = 0x0002;
        private const int TVIF_STATE = 0x0008;
        private const int TVIF_HANDLE = 0x0010;
        private const int TVIF_SELECTEDIMAGE = 0x0020;
        private const int TVM_SETITEM = 0x110D;

        public static bool HasCheckBox(TreeNode node)
        {
            // Sends message 4391 for the node with the state mask and returns true if bit 0x1000
            // or bit 0x2000 of the result is set: a result of 0x2000 gives true, and 0 gives
            // false. The node must belong to a TreeView, since its window handle is used.
            IntPtr handle = node.TreeView.Handle;
            IntPtr wParam = User32.SendMessage(handle, 4391, node.Handle, TVIS_STATEIMAGEMASK);
            return ((wParam.ToInt32() & 0x1000) > 0) || ((wParam.ToInt32() & 0x2000) > 0);
        }

        /// <remarks>This function does nothing if the node has no associated checkbox</remarks>
        public static void RemoveCheckBoxFromNode(TreeNode node)
        {
            IntPtr handle = node.TreeView.Handle;

            // TVIF_STATE | TVIF_HANDLE (0x18) selects hItem and the state fields. stateMask limits
            // the change to the state image bits, and state 0 clears them.
            TVITEM removeChkbox = new TVITEM();
            removeChkbox.hItem = node.Handle;
            removeChkbox.mask = TVIF_STATE | TVIF_HANDLE;
            removeChkbox.stateMask = TVIS_STATEIMAGEMASK;
            removeChkbox.state = 0;
            // TVITEM is a class, so it is passed as a pointer to its fields, and the reply is
            // ignored.
            User32.SendMessage(handle, TVM_SETITEM, IntPtr.Zero, removeChkbox);
        }

        /// <summary> .NET interop structure used for removing the checkbox</summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        class TVITEM
        {
            public int mask = 0;
            public IntPtr hItem = (IntPtr)0;
            public int state = 0;
            public int stateMask = 0;
            public IntPtr pszText = (IntPtr)0;
            public int cchTextMax = 0;
            public int iImage = 0;
            public int iSelectedImage = 0;
            public int cChildren = 0;
            public IntPtr lParam = (IntPtr)0;
        }
    }
}
