/*
 * Windows Forms panel that pairs a project-selection widget with a script-options widget and
 * passes the shared XML model work to them. InitializeTheMasterDomModel creates the two content
 * nodes, and InitializeTheChildren hands both children the same root tag and this manager. ToXML
 * writes both children, then fills those nodes with the text of the header and trailer files. Exit
 * requires the file check and project validation, while cancel is always allowed.
 */
using System.Text;
using System.Windows.Forms;


namespace IBM.Data.Tools.db2vcmui.gui
{
    public class IBMVSGenerateDDLWidget : IBMVSBaseUIManager
    {
        private IBMVSDB2SelectProjWidget ibmvsdB2SelectProjWidget1;
        private IBM.Data.Tools.db2vcmui.gui.IBMVSScriptOptionsWidget wizScriptOptionsPage1;
        private System.ComponentModel.IContainer components;

        public IBMVSGenerateDDLWidget() : base()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

                      
        }

        /// <summary>
        /// The designer container is released only when disposing is true, but base disposal runs
        /// in both cases.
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

        /// <summary>
        /// Most property values are looked up in the resource file under keys built from each
        /// control's name, so renaming a control also means renaming its resource keys.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSGenerateDDLWidget));
            this.ibmvsdB2SelectProjWidget1 = new IBMVSDB2SelectProjWidget();
            this.wizScriptOptionsPage1 = new IBMVSScriptOptionsWidget();
            this.SuspendLayout();
            // 
            // ibmvsdB2SelectProjWidget1
            // 
            this.ibmvsdB2SelectProjWidget1.AccessibleDescription = resources.GetString("ibmvsdB2SelectProjWidget1.AccessibleDescription");
            this.ibmvsdB2SelectProjWidget1.AccessibleName = resources.GetString("ibmvsdB2SelectProjWidget1.AccessibleName");
            this.ibmvsdB2SelectProjWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ibmvsdB2SelectProjWidget1.Anchor")));
            this.ibmvsdB2SelectProjWidget1.AutoScroll = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget1.AutoScroll")));
            this.ibmvsdB2SelectProjWidget1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget1.AutoScrollMargin")));
            this.ibmvsdB2SelectProjWidget1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget1.AutoScrollMinSize")));
            this.ibmvsdB2SelectProjWidget1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ibmvsdB2SelectProjWidget1.BackgroundImage")));
            this.ibmvsdB2SelectProjWidget1.CheckBoxChecked = true;
            this.ibmvsdB2SelectProjWidget1.CheckBoxVisble = false;
            this.ibmvsdB2SelectProjWidget1.DB2Project = null;
            this.ibmvsdB2SelectProjWidget1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ibmvsdB2SelectProjWidget1.Dock")));
            this.ibmvsdB2SelectProjWidget1.Enabled = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget1.Enabled")));
            this.ibmvsdB2SelectProjWidget1.Font = ((System.Drawing.Font)(resources.GetObject("ibmvsdB2SelectProjWidget1.Font")));
            this.ibmvsdB2SelectProjWidget1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ibmvsdB2SelectProjWidget1.ImeMode")));
            this.ibmvsdB2SelectProjWidget1.Location = ((System.Drawing.Point)(resources.GetObject("ibmvsdB2SelectProjWidget1.Location")));
            this.ibmvsdB2SelectProjWidget1.MasterModelDOM = null;
            this.ibmvsdB2SelectProjWidget1.ModelDOMXpath = null;
            this.ibmvsdB2SelectProjWidget1.Name = "ibmvsdB2SelectProjWidget1";
            this.ibmvsdB2SelectProjWidget1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ibmvsdB2SelectProjWidget1.RightToLeft")));
            this.ibmvsdB2SelectProjWidget1.Size = ((System.Drawing.Size)(resources.GetObject("ibmvsdB2SelectProjWidget1.Size")));
            this.ibmvsdB2SelectProjWidget1.TabIndex = ((int)(resources.GetObject("ibmvsdB2SelectProjWidget1.TabIndex")));
            this.ibmvsdB2SelectProjWidget1.UIManager = null;
            this.ibmvsdB2SelectProjWidget1.UserProjectSelection = IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget.UserSelection.NO_PROJECT;
            this.ibmvsdB2SelectProjWidget1.Value = null;
            this.ibmvsdB2SelectProjWidget1.Visible = ((bool)(resources.GetObject("ibmvsdB2SelectProjWidget1.Visible")));
            // 
            // wizScriptOptionsPage1
            // 
            this.wizScriptOptionsPage1.AccessibleDescription = resources.GetString("wizScriptOptionsPage1.AccessibleDescription");
            this.wizScriptOptionsPage1.AccessibleName = resources.GetString("wizScriptOptionsPage1.AccessibleName");
            this.wizScriptOptionsPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wizScriptOptionsPage1.Anchor")));
            this.wizScriptOptionsPage1.AutoScroll = ((bool)(resources.GetObject("wizScriptOptionsPage1.AutoScroll")));
            this.wizScriptOptionsPage1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("wizScriptOptionsPage1.AutoScrollMargin")));
            this.wizScriptOptionsPage1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("wizScriptOptionsPage1.AutoScrollMinSize")));
            this.wizScriptOptionsPage1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wizScriptOptionsPage1.BackgroundImage")));
            this.wizScriptOptionsPage1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wizScriptOptionsPage1.Dock")));
            this.wizScriptOptionsPage1.Enabled = ((bool)(resources.GetObject("wizScriptOptionsPage1.Enabled")));
            this.wizScriptOptionsPage1.Font = ((System.Drawing.Font)(resources.GetObject("wizScriptOptionsPage1.Font")));
            this.wizScriptOptionsPage1.HideGenDropStmntCheckBox = false;
            this.wizScriptOptionsPage1.HideGrantPermStmntCheckBox = false;
            this.wizScriptOptionsPage1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wizScriptOptionsPage1.ImeMode")));
            this.wizScriptOptionsPage1.Location = ((System.Drawing.Point)(resources.GetObject("wizScriptOptionsPage1.Location")));
            this.wizScriptOptionsPage1.MasterModelDOM = null;
            this.wizScriptOptionsPage1.ModelDOMXpath = null;
            this.wizScriptOptionsPage1.Name = "wizScriptOptionsPage1";
            this.wizScriptOptionsPage1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wizScriptOptionsPage1.RightToLeft")));
            this.wizScriptOptionsPage1.Size = ((System.Drawing.Size)(resources.GetObject("wizScriptOptionsPage1.Size")));
            this.wizScriptOptionsPage1.TabIndex = ((int)(resources.GetObject("wizScriptOptionsPage1.TabIndex")));
            this.wizScriptOptionsPage1.UIManager = null;
            this.wizScriptOptionsPage1.Value = null;
            this.wizScriptOptionsPage1.Visible = ((bool)(resources.GetObject("wizScriptOptionsPage1.Visible")));
            // 
            // IBMVSGenerateDDLWidget
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.wizScriptOptionsPage1);
            this.Controls.Add(this.ibmvsdB2SelectProjWidget1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "IBMVSGenerateDDLWidget";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Both nodes start empty so that ToXML always has a node to write the file contents into.
        /// </summary>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
            CreateAndAppendNode("SCRIPT_HEADER_CONTENTS", null);
            CreateAndAppendNode("SCRIPT_TRAILER_CONTENTS", null);
        }

        protected override void InitializeTheChildren(IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager manager, string xPath)
        {
            // Both children get the same root tag name and this manager, so they read and write
            // the one shared model.
            this.ibmvsdB2SelectProjWidget1.Initialize(XMLManagerRootTagName, this, UserData);
            this.wizScriptOptionsPage1.Initialize(XMLManagerRootTagName, this, UserData);
            // This is current limitation in script area.
            this.wizScriptOptionsPage1.GenDropStmnt.Visible = false;
            this.wizScriptOptionsPage1.GrantPermStmnt.Visible = false;

            // Repeats the designer setting, so the checkbox is hidden again whenever the children
            // are initialized.
            this.ibmvsdB2SelectProjWidget1.CheckBoxVisble = false;
        }

        public override void NLSize()
        {
            // Only the project widget is resized, and the options page is left as it is.
            this.ibmvsdB2SelectProjWidget1.NLSize();
        }

        public override void ToXML()
        {
            // Without a master model nothing is written, not even by the child pages.
            if (this.MasterModelDOM == null) return;

            this.ibmvsdB2SelectProjWidget1.ToXML();

            this.wizScriptOptionsPage1.ToXML();
            // The header and trailer fields hold file paths. The model stores the text read from
            // those files, not the paths.
            this.SetXmlNodeValueRelative("SCRIPT_HEADER_CONTENTS", nongui.utilities.Utilities.ReadFromTheFile(this.wizScriptOptionsPage1.ScriptHeaderField.Text));
            this.SetXmlNodeValueRelative("SCRIPT_TRAILER_CONTENTS", nongui.utilities.Utilities.ReadFromTheFile(this.wizScriptOptionsPage1.ScriptTrailerField.Text));
        }

        public override void FromXML()
        {
            // Nothing here writes the stored header or trailer text back into the form, so the
            // options page restores only its own fields.
            this.ibmvsdB2SelectProjWidget1.FromXML();
            this.wizScriptOptionsPage1.FromXML();
        }

        public override bool IsOkToExit()
        {
            // Because of the short-circuit, project validation runs only after the script files
            // pass their check.
            return this.wizScriptOptionsPage1.ValidateTheFileExistance() && this.ibmvsdB2SelectProjWidget1.Validation();
        }

        public override bool IsOkToCancel()
        {
            // Cancelling is always allowed and never validates.
            return true;
        }
    }
}
