/*
 * Builds a tree of widget managers that all edit one shared XML model document. A top-level
 * manager's Initialize builds its own master document, then runs post-initialization over the
 * whole tree. A child's Initialize builds its own document and copies its root element into the
 * parent's. It then adopts the parent's document, snapshot, XPath, connection XML and mode, and
 * joins the parent's child list. SetXML swaps this manager's node for new XML and snapshots the
 * top manager's XML for every child. GenerateCode serializes the controls, settles the mode and
 * hands the manager to its code generator.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using System.ComponentModel;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.GUI.Designers
{
    [Guid("517F6030-FE23-4d31-850C-9593E6A73562")]
    public class IBMVSWidgetManager : IBMVSWidgetCore
    {
        public const String UNKNOWN_ID = "UNKNOWN";
        /// <summary>
        /// Raised by the Mode setter only when the new value differs from the old one.
        /// </summary>
        public delegate void ModeChangeEventHandler(object sender, IBMVSCodeGenerator.CodeGeneratorMode mode);
        public event ModeChangeEventHandler OnModeChanged;

        /// <summary>
        /// Child managers, walked by post-initialization, property propagation, mode propagation
        /// and the connection XML cascade.
        /// </summary>
        private System.Collections.ArrayList m_listOfManagedChildren = new System.Collections.ArrayList();
        /// <summary>
        /// Entries here get no document of their own; propagation only rewrites their ModelDOMXpath
        /// to this manager's path.
        /// </summary>
        internal System.Collections.ArrayList m_listOfManagedOrphands = new System.Collections.ArrayList();
        private XmlDocument m_modelDOM;
        private IBMVSCodeGenerator m_codeGenerator;
        private String m_managerXMLTagName;
        private String m_dataConnectionXML;
        /// <summary>
        /// Propagation writes this field directly, which skips the Mode setter's generator update,
        /// child cascade and event.
        /// </summary>
        internal IBMVSCodeGenerator.CodeGeneratorMode m_Mode;
        private bool m_includeConnectionXML = true;
        /// <summary>
        /// True from construction until _initialize ends. While true, the DataConnectionXML setter
        /// skips the veto hook, and a child's _postInitialize defers to this manager.
        /// </summary>
        internal bool m_isBeingInitialized = true;
        public String ManagerID;
        /// <summary>
        /// Keys are single upper-case letters and values are controls; the first control registered
        /// for a letter keeps it.
        /// </summary>
        private Hashtable m_hotKeyList = new Hashtable();
        /// <summary>
        /// Snapshot of the whole tree's XML, taken by __setXML and pushed to every child.
        /// </summary>
        private XmlDocument m_originalMasterModelDOM;

        public IBMVSWidgetManager()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the caption takes the Name that method assigns.
            this.TitleCaption = this.Name;
            this.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.m_Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IBMVSWidgetManager));
            // 
            // IBMVSWidgetManager
            // 
            this.Name = "IBMVSWidgetManager";
            resources.ApplyResources(this, "$this");
            this.VisibleChanged += new System.EventHandler(this.IBMVSWidgetManager_VisibleChanged);
        }
        #endregion

        internal Hashtable HotKeyList
        {
            get
            {
                return m_hotKeyList;
            }
        }

        /// <summary>
        /// Registers the hotkey found in the given text for the control.
        /// </summary>
        /// <param name="NLSMessageID">This is required, pass in the text that contains the hotkey</param>
        /// <param name="ctl">The control you want to give the hotkey to</param>
        public void AssignTheHotKey(String NLSMessageID, System.Windows.Forms.Control ctl)
        {
            // The letter after the first ampersand is the hotkey, e.g. "Save &As" gives index 5,
            // so "A" is registered.
            int index = NLSMessageID.IndexOf("&");
            if (index == -1)
                return;
            String hotKeySrc = NLSMessageID.Substring(index + 1, 1);
            String hotKey = hotKeySrc.ToUpperInvariant().Trim();
            // A second control asking for a letter already taken is silently ignored.
            if (!this.HotKeyList.Contains(hotKey))
            {
                this.HotKeyList.Add(hotKey, ctl);
            }
        }

        /// <summary>
        /// Registers the hotkey found in the given text for the control and gives the control a tooltip.
        /// </summary>
        /// <param name="NLSMessageID">This is required, pass in the text that contains the hotkey</param>
        /// <param name="ctl">The control you want to give the hotkey to</param>
        /// <param name="NLSToolTip">The text of the tooltip</param>
        public void AssignTheHotKey(String NLSMessageID, System.Windows.Forms.Control ctl, String NLSToolTip)
        {
            int index = NLSMessageID.IndexOf("&");
            if (index != -1)
            {
                String hotKeySrc = NLSMessageID.Substring(index + 1, 1);
                String hotKey = hotKeySrc.ToUpperInvariant().Trim();
                if (!this.HotKeyList.Contains(hotKey))
                {
                    this.HotKeyList.Add(hotKey, ctl);
                } //end if not exists
            }

            // A new ToolTip is made on each call; ampersands are removed so the mnemonic marker is
            // not shown in the tip.
            System.Windows.Forms.ToolTip tp = new System.Windows.Forms.ToolTip();
            tp.SetToolTip(ctl, NLSToolTip.Replace("&", ""));
        }//end method assign the hot key


        /// <summary>
        /// Entry point for a top-level manager: builds its model, then post-initializes this
        /// manager and every descendant.
        /// </summary>
        public virtual void Initialize(String topLevelRootXmlTagName, String dataConnectionXML, String managerID)
        {
            _initialize(topLevelRootXmlTagName, dataConnectionXML, managerID);
            __postInitialize(this);
        }

        private void _initialize(String topLevelRootXmlTagName, String dataConnectionXML, String managerID)
        {
            // Setting the flag first lets the DataConnectionXML assignment below go through
            // without the veto hook.
            m_isBeingInitialized = true;
            this.ManagerID = managerID;
            // Must come before CreateTheMasterDOM, which embeds this connection XML in the new
            // document.
            this.DataConnectionXML = dataConnectionXML;

            if (topLevelRootXmlTagName == null || topLevelRootXmlTagName.Trim().Length == 0)
                topLevelRootXmlTagName = "IBM_VS_WIDGET_MANAGER";

            this.XMLManagerRootTagName = topLevelRootXmlTagName;
            // For a standalone manager the XPath equals the root tag, so _setXML finds the
            // document element.
            this.ModelDOMXpath = topLevelRootXmlTagName;
            CreateTheMasterDOM();
            this.InitializeTheMasterDomModel(topLevelRootXmlTagName);

            InitializeTheChildren(this, topLevelRootXmlTagName);



            // Localization, accessibility, IME mode and the user's font are applied only after the
            // children exist, so they reach the children's controls too.
            this.NLSize();
            this.Accesselize();
            IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);
            IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForControl(this);
            this.m_isBeingInitialized = false;
        }

        /// <summary>
        /// Child entry point: takes user data and mode from the manager, builds its own model with
        /// the manager's connection XML, then joins the manager's tree.
        /// </summary>
        public virtual void Initialize(IBMVSWidgetManager manager, Object[] userData)
        {
            this.UserData = userData;
            this.UIManager = manager;
            // A null userData falls back to the manager's user data, but BecomeAChildOfManager
            // still receives the original null.
            if (userData == null)
                this.UserData = manager.UserData;
            // Going through the setter sends the mode to this manager's generator and its own
            // children.
            this.Mode = manager.Mode;

            // Reuses this instance's current root tag and ManagerID rather than the manager's.
            _initialize(this.XMLManagerRootTagName, manager.DataConnectionXML, this.ManagerID);
            BecomeAChildOfManager(manager, userData, null);
            _postInitialize();
        }

        /// <summary>
        /// Initializes the widget as a child of the manager, with the manager's user data.
        /// </summary>
        public void Initialize(IBMVSWidgetManager manager)
        {
            Initialize(manager, null);
        }

        /// <summary>
        /// If the parent is still initializing, this returns at once; the parent's own
        /// post-initialization later reaches this child through its child list. Otherwise the
        /// parent's whole subtree runs PostInitialize again, siblings included.
        /// </summary>
        internal void _postInitialize()
        {
            if (this.UIManager != null)
            {
                if (this.UIManager.m_isBeingInitialized)
                    return;
                __postInitialize(this.UIManager);
            }
            else
                __postInitialize(this);

        }


        /// <summary>
        /// Post-order: every child finishes PostInitialize before its manager does.
        /// </summary>
        private void __postInitialize(IBMVSWidgetManager manager)
        {
            if (manager == null)
                return;
            foreach (IBMVSWidgetManager child in manager.m_listOfManagedChildren)
            {
                __postInitialize(child);
            }
            manager.PostInitialize();
        }

        public override void Initialize(String topRootXMLNodeName, IBMVSWidgetManager manager, Object[] userData)
        {
            // Set before delegating, so _initialize builds the document under this tag.
            this.XMLManagerRootTagName = topRootXMLNodeName;
            Initialize(manager, userData);
        }

        public override void BecomeAChildOfManager(IBMVSWidgetManager manager, Object[] userData, String xPath)
        {
            // Requires _initialize to have built this widget's document first.
            if (this.MasterModelDOM == null || manager == null)
            {
                MessageBox.Show("Widget " + this.Name + "'s Initialize method has not been called! :)", "Internal Error");
                return;
            }
            // Dropping the connection node before the copy keeps the manager's document free of a
            // second connection element.
            this.IncludeConnectionXML = false;
            this.UIManager = manager;
            // ImportNode makes a deep copy, because a node cannot be appended to a document that
            // did not create it.
            XmlNode node = this.MasterModelDOM.FirstChild; //the first node is always the document root.
            XmlNode node2 = manager.MasterModelDOM.ImportNode(node, true);
            manager.MasterModelDOM.DocumentElement.AppendChild(node2);
            // From here on the child's own document is dropped; it reads and writes the manager's
            // document.
            propagateManagerPropertiesToChildren(this, manager);
            manager.m_listOfManagedChildren.Add(this);
        }

        public bool IncludeConnectionXML
        {
            get
            {
                return m_includeConnectionXML;
            }
            set
            {
                m_includeConnectionXML = value;
                if (this.MasterModelDOM == null)
                    return;
                XmlNode node = GetXmlNodeRelative("DATACONNECTION");

                if (!value)
                {
                    if (node != null)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
                else
                {
                    //Only if we have to
                    if (node == null && this.DataConnectionXML != null && this.DataConnectionXML.Trim().Length != 0)
                    {
                        node = ImportIntoTheXMLModel(this.DataConnectionXML, null);
                    }
                }
            }
        }

        /// <summary>
        /// Rebases a subtree onto the manager's document, recursing through nested managers. With
        /// manager path "A" and child tag "B", the child's path becomes "A/B" and a grandchild
        /// tagged "C" gets "A/B/C".
        /// </summary>
        private void propagateManagerPropertiesToChildren(IBMVSWidgetManager child, IBMVSWidgetManager manager)
        {
            child.MasterModelDOM = manager.MasterModelDOM;
            child.OriginalMasterModelDOM = manager.OriginalMasterModelDOM;

            child.ModelDOMXpath = manager.ModelDOMXpath + "/" + child.XMLManagerRootTagName;

            // Writes the field directly, so the setter's cascade does not run. The veto hook is
            // called on this instance, not on the child.
            if (!(IBMVSDesignerUtilities.Are2StringsTheSame(child.m_dataConnectionXML, manager.DataConnectionXML)) && this.OnDataConnectionXMLChanged(child.m_dataConnectionXML, manager.DataConnectionXML))
            {
                child.m_dataConnectionXML = manager.DataConnectionXML;
            }
            child.m_Mode = manager.Mode;
            foreach (IBMVSWidgetManager anotherChild in child.m_listOfManagedChildren)
            {
                propagateManagerPropertiesToChildren(anotherChild, child);
            }//end foreach manager child
            // Orphans share their owning child's path exactly.
            foreach (IBMVSWidgetCore childCore in child.m_listOfManagedOrphands)
            {
                childCore.ModelDOMXpath = child.ModelDOMXpath;
            }//end foreach orphand
        }

        /// <summary>
        /// Goes through each child's Mode setter, so the generators, grandchildren and change
        /// events are all updated.
        /// </summary>
        private void propagateTheMode()
        {
            foreach (IBMVSWidgetManager child in this.m_listOfManagedChildren)
            {
                child.Mode = this.Mode;
            }//end foreach manager child
        }

        protected virtual void PostInitialize()
        {
        }

        public override XmlDocument MasterModelDOM
        {
            set
            {
                this.m_modelDOM = value;
            }
            get
            {
                return this.m_modelDOM;
            }
        }

        public override void WriteXML(XmlTextWriter writer)
        {
            // ToXML first pushes the control state into the model; the whole shared document is
            // written, not only this manager's node.
            ToXML();
            this.MasterModelDOM.WriteTo(writer);
        }

        /// <summary>
        /// For root tag "R" and ManagerID "X" the text is "&lt;R TYPE=\"X\"&gt;" plus any
        /// connection XML plus "&lt;/R&gt;". LoadXml throws XmlException if the connection text is
        /// not well-formed.
        /// </summary>
        protected virtual void CreateTheMasterDOM()
        {
            this.MasterModelDOM = new System.Xml.XmlDocument();
            String theString = "<" + this.XMLManagerRootTagName + " TYPE=\"" + this.ManagerID + "\">";
            if (this.IncludeConnectionXML)
                theString += this.DataConnectionXML;

            theString += "</" + this.XMLManagerRootTagName + ">";
            this.MasterModelDOM.LoadXml(theString);
        }

        #region SetXML

        /// <summary>
        /// After the swap, every child is pointed at the same master document and the new snapshot.
        /// </summary>
        public virtual void SetXML(String xmlState)
        {
            __setXML(xmlState);
            //If this set is meant to discard the changes made in the nested section.
            reSetTheModelDOMXML(this, this.MasterModelDOM, this.OriginalMasterModelDOM);
        }

        /// <summary>
        /// Blank input skips the swap, but the snapshot is still refreshed from the top-most
        /// manager's XML.
        /// </summary>
        private void __setXML(String xmlState)
        {
            if (xmlState != null && xmlState.Trim().Length != 0)
                _setXML(xmlState);

            IBMVSWidgetManager topLevel = this;
            while (topLevel.UIManager != null)
            {
                topLevel = topLevel.UIManager;
            }
            this.OriginalMasterModelDOM = new XmlDocument();
            this.OriginalMasterModelDOM.LoadXml(topLevel.GetXML());
        }

        /// <summary>
        /// Depth first; every node in the subtree ends up holding the same two document instances.
        /// </summary>
        private void reSetTheModelDOMXML(IBMVSWidgetManager child, XmlDocument masterDOM, XmlDocument origDOM)
        {
            //Go in depth first
            foreach (IBMVSWidgetManager child2 in child.m_listOfManagedChildren)
            {
                reSetTheModelDOMXML(child2, masterDOM, origDOM);
            }

            child.MasterModelDOM = masterDOM;
            child.OriginalMasterModelDOM = origDOM;
        }

        private void _setXML(String xml)
        {

            if (xml == null)
                return;
            if (this.ModelDOMXpath != null && this.ModelDOMXpath.Trim().Length != 0)
            {
                // If nothing sits at this manager's path, nothing happens and FromXML is not
                // called.
                XmlNode oldNode = this.MasterModelDOM.SelectSingleNode(this.ModelDOMXpath);
                if (oldNode == null)
                    return;
                XmlNode parent = oldNode.ParentNode;

                if (parent != null)
                {
                    // The old node is removed first, so the new XML replaces it rather than
                    // sitting beside it.
                    oldNode.ParentNode.RemoveChild(oldNode);
                }
                oldNode = ImportIntoTheXMLModel(xml, parent);

                // A top-level manager takes its connection from the DATACONNECTION child of the
                // new XML; a child always takes its manager's connection.
                if (UIManager == null)
                {
                    XmlNode dc = oldNode.SelectSingleNode("DATACONNECTION");
                    if (dc != null)
                        this.DataConnectionXML = dc.OuterXml;
                }
                else
                {
                    this.DataConnectionXML = UIManager.DataConnectionXML;
                }
                // Reloads the controls from the replaced model.
                FromXML();
            }
        } //end private set xml

        #endregion SetXML


        public virtual IBMVSCodeGenerator CodeGenerator
        {
            get
            {
                return m_codeGenerator;
            }
            set
            {
                m_codeGenerator = value;
            }
        }

        public virtual String GenerateCode()
        {
            // Without a generator there is nothing to produce, so the result is null.
            if (this.CodeGenerator == null)
                return null;
            // ToXML runs before the mode is decided, so an override can inspect the current model.
            // The Mode setter passes the mode to the generator before Initialize.
            this.ToXML();
            this.Mode = DecideTheCodeGeneratorMode();
            this.CodeGenerator.Initialize(this);
            return this.CodeGenerator.GenerateCode();
        }

        /// <summary>
        /// This method should be overriden by the class that includes 2 modes e.g. Create and Replacements versus 
        /// the single mode e.g. SQLUsingWizZard
        /// </summary>
        protected virtual IBMVSCodeGenerator.CodeGeneratorMode DecideTheCodeGeneratorMode()
        {

            // The default keeps the current mode unchanged.
            return this.Mode;
        }

        public virtual String XMLManagerRootTagName
        {
            get
            {
                return m_managerXMLTagName;
            }
            set
            {
                m_managerXMLTagName = value;
            }
        }

        /// <summary>
        /// Veto hook for connection changes: returning false leaves the old value in place. The
        /// default always accepts.
        /// </summary>
        public virtual bool OnDataConnectionXMLChanged(String currentValue, String newProposedValue)
        {
            return true;
        }

        public String DataConnectionXML
        {
            get
            {
                return m_dataConnectionXML;
            }
            set
            {
                // The prolog is stripped first, so both the comparison and the stored value use
                // the stripped text.
                value = stripOutTheProLog(value);
                // A veto is possible only after initialization and only for a real change. An
                // accepted value cascades through each child's setter, where each child can veto
                // on its own.
                if (!m_isBeingInitialized && !(IBMVSDesignerUtilities.Are2StringsTheSame(m_dataConnectionXML, value)) && !OnDataConnectionXMLChanged(m_dataConnectionXML, value))
                    return;
                m_dataConnectionXML = value;
                foreach (IBMVSWidgetManager child in m_listOfManagedChildren)
                {
                    child.DataConnectionXML = value;
                }
            }
        }

        /// <summary>
        /// Given "&lt;?xml version=\"1.0\"?&gt;&lt;DATACONNECTION/&gt;", "?&gt;" is found at 19,
        /// moving past it gives 21, and "&lt;DATACONNECTION/&gt;" is returned. Leading whitespace
        /// before the prolog stops the match, so such text is returned unchanged.
        /// </summary>
        private String stripOutTheProLog(String xml)
        {
            if (xml == null || xml.Trim().Length == 0)
                return xml;
            if (!xml.ToLowerInvariant().StartsWith("<?xml version"))
                return xml;

            int index = xml.ToLowerInvariant().IndexOf("?>");
            if (index == -1)
                return xml;//If not found, return the original document.
            for (int i = 0; i < 2; ++i)
                index++;
            return xml.Substring(index);
        }


        public virtual IBMVSCodeGenerator.CodeGeneratorMode Mode
        {
            get
            {
                return this.m_Mode;
            }
            set
            {
                // In the designer, mode changes are ignored entirely.
                if (this.DesignMode)
                    return;
                // Captured before assignment, so propagation always runs but the event fires only
                // on a real change.
                bool changed = !(this.m_Mode.Equals(value));

                this.m_Mode = value;
                if (this.CodeGenerator != null)
                {
                    this.CodeGenerator.Mode = value;
                }
                propagateTheMode();
                if (changed && this.OnModeChanged != null)
                    this.OnModeChanged(this, value);

            }
        }

        public XmlDocument OriginalMasterModelDOM
        {
            get
            {
                return m_originalMasterModelDOM;
            }
            set
            {
                m_originalMasterModelDOM = value;
            }
        }

        private void IBMVSWidgetManager_VisibleChanged(object sender, EventArgs e)
        {
            // Only a parent that is an IBMVSDesignerCore is told to hide or show this section;
            // otherwise visibility changes have no side effect.
            IBMVSDesignerCore core = this.UIManager as IBMVSDesignerCore;
            if (core == null) return;
            core.HideSection(!this.Visible, this);
        }
    }
}
