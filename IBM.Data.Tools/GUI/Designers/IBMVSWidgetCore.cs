using System;
using System.Windows.Forms;
using System.Xml;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Base of every widget of the designers and wizards: a user control that keeps its state in a
    /// node (ModelDOMXpath) of the model document (MasterModelDOM) of the manager it belongs to
    /// (UIManager). ToXML writes the controls into the node, FromXML reads them back.
    /// A widget that is no manager uses its manager's model and node.
    /// </summary>
    public class IBMVSWidgetCore : UserControl
    {
        private XmlDocument m_masterModelDOM;
        private string m_modelDOMXpath;
        private IBMVSWidgetManager m_uiManager;
        private object[] m_userData;
        private object m_value;
        private string m_titleCaption;
        private bool m_sectionlize = false;
        private bool m_expandInitially = false;
        private Button m_collapseExpandButton;

        public IBMVSWidgetCore()
        {
        }

        #region Properties

        /// <summary>
        /// The model document: the manager's when the widget has one.
        /// </summary>
        public virtual XmlDocument MasterModelDOM
        {
            get
            {
                if (m_uiManager != null && m_uiManager != this)
                    return m_uiManager.MasterModelDOM;
                return m_masterModelDOM;
            }
            set
            {
                m_masterModelDOM = value;
            }
        }

        /// <summary>
        /// Path of the widget's node in the model document.
        /// </summary>
        public string ModelDOMXpath
        {
            get { return m_modelDOMXpath; }
            set { m_modelDOMXpath = value; }
        }

        /// <summary>
        /// The manager the widget belongs to; null for a top-level manager.
        /// </summary>
        public IBMVSWidgetManager UIManager
        {
            get { return m_uiManager; }
            set { m_uiManager = value; }
        }

        public object[] UserData
        {
            get { return m_userData; }
            set { m_userData = value; }
        }

        public virtual object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// The caption of the widget's section (and of the tab of a code editor).
        /// </summary>
        public string TitleCaption
        {
            get { return m_titleCaption; }
            set
            {
                m_titleCaption = value;
                if (TitleCaptionChanged != null)
                    TitleCaptionChanged(this, EventArgs.Empty);
            }
        }

        internal event EventHandler TitleCaptionChanged;

        /// <summary>
        /// When set, the view that holds the widget shows it in a section with a title and a
        /// button that collapses and expands it.
        /// </summary>
        public bool Sectionlize
        {
            get { return m_sectionlize; }
            set { m_sectionlize = value; }
        }

        /// <summary>
        /// Whether the widget's section starts expanded.
        /// </summary>
        public bool ExpandInitially
        {
            get { return m_expandInitially; }
            set { m_expandInitially = value; }
        }

        /// <summary>
        /// The button of the widget's section that collapses and expands it.
        /// </summary>
        public Button CollapseExpandButton
        {
            get { return m_collapseExpandButton; }
            set { m_collapseExpandButton = value; }
        }

        #endregion Properties

        #region Initialization

        /// <summary>
        /// Joins the widget to its manager (see BecomeAChildOfManager); without a manager the widget
        /// works in the node the path names.
        /// </summary>
        public virtual void Initialize(String topRootXMLNodeName, IBMVSWidgetManager manager, Object[] userData)
        {
            if (manager != null)
            {
                BecomeAChildOfManager(manager, userData, null);
                return;
            }
            UserData = userData;
            ModelDOMXpath = topRootXMLNodeName;
            InitializeTheWidget(null);
        }

        /// <summary>
        /// A widget that is no manager keeps its state in its manager's node (or in the node the
        /// path names), and takes the manager's user data unless given its own; it then builds its
        /// part of the model and its children, and puts up its texts (a view that only makes a
        /// widget its child, as the table designer's keys view does, has it ready too).
        /// </summary>
        public virtual void BecomeAChildOfManager(IBMVSWidgetManager manager, Object[] userData, String xPath)
        {
            UserData = userData == null ? manager.UserData : userData;
            UIManager = manager;
            ModelDOMXpath = (xPath == null || xPath.Trim().Length == 0) ? manager.ModelDOMXpath : xPath;
            if (!manager.m_listOfManagedOrphands.Contains(this))
                manager.m_listOfManagedOrphands.Add(this);
            InitializeTheWidget(manager);
        }

        private void InitializeTheWidget(IBMVSWidgetManager manager)
        {
            InitializeTheMasterDomModel(ModelDOMXpath);
            InitializeTheChildren(manager, ModelDOMXpath);
            NLSize();
            Accesselize();
        }

        protected virtual void InitializeTheMasterDomModel(string xPath)
        {
        }

        protected virtual void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
        }

        public virtual void NLSize()
        {
        }

        public virtual void Accesselize()
        {
        }

        #endregion Initialization

        #region Model

        public virtual void ToXML()
        {
        }

        public virtual void FromXML()
        {
        }

        public virtual bool Validation()
        {
            return true;
        }

        public virtual void UpdateSummary(IBMVSWidgetCore summaryWidget)
        {
        }

        /// <summary>
        /// Writes the contents of the widget's node; the caller has written the element around it.
        /// </summary>
        public virtual void WriteXML(XmlTextWriter writer)
        {
            ToXML();
            XmlNode node = GetXMLNodeAbsolute();
            if (node != null)
                node.WriteContentTo(writer);
        }

        public virtual void ReadXML(XmlNode root)
        {
        }

        /// <summary>
        /// The widget's node with the controls' current state.
        /// </summary>
        public virtual string GetXML()
        {
            ToXML();
            XmlNode node = GetXMLNodeAbsolute();
            return node == null ? null : node.OuterXml;
        }

        public XmlNode GetXMLNodeAbsolute()
        {
            XmlDocument dom = MasterModelDOM;
            if (dom == null || ModelDOMXpath == null || ModelDOMXpath.Trim().Length == 0)
                return null;
            return dom.SelectSingleNode(ModelDOMXpath);
        }

        public XmlNode GetXmlNodeRelative(string relativePath)
        {
            XmlNode node = GetXMLNodeAbsolute();
            if (node == null || relativePath == null)
                return null;
            return node.SelectSingleNode(relativePath);
        }

        /// <summary>
        /// The text of the node at the path under the widget's node; null when there is none.
        /// </summary>
        public string GetXmlNodeValueRelative(string relativePath)
        {
            XmlNode node = GetXmlNodeRelative(relativePath);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// Sets the text of the node at the path under the widget's node, making the elements of
        /// the path that are not there yet.
        /// </summary>
        public void SetXmlNodeValueRelative(string relativePath, string value)
        {
            XmlNode node = GetXMLNodeAbsolute();
            if (node == null || relativePath == null)
                return;
            foreach (string step in relativePath.Split('/'))
            {
                if (step.Length == 0)
                    continue;
                XmlNode next = node.SelectSingleNode(step);
                if (next == null)
                    next = CreateAndAppendNode(step, node);
                node = next;
            }
            node.InnerText = value == null ? "" : value;
        }

        /// <summary>
        /// Appends a new element to the parent, or to the widget's node when no parent is given.
        /// </summary>
        public XmlNode CreateAndAppendNode(string nodeTagName, XmlNode parent)
        {
            XmlDocument dom = MasterModelDOM;
            if (dom == null)
                return null;
            if (parent == null)
                parent = GetXMLNodeAbsolute();
            if (parent == null)
                return null;
            XmlNode node = dom.CreateElement(nodeTagName);
            parent.AppendChild(node);
            return node;
        }

        /// <summary>
        /// Copies the XML into the model under the parent (the widget's node when no parent is
        /// given) and returns the copy.
        /// </summary>
        public XmlNode ImportIntoTheXMLModel(string xml, XmlNode parent)
        {
            XmlDocument dom = MasterModelDOM;
            if (dom == null || xml == null || xml.Trim().Length == 0)
                return null;
            XmlDocument source = new XmlDocument();
            source.XmlResolver = null;
            source.LoadXml(xml);
            XmlNode node = dom.ImportNode(source.DocumentElement, true);
            if (parent == null)
                parent = GetXMLNodeAbsolute();
            if (parent == null)
                parent = dom;
            parent.AppendChild(node);
            return node;
        }

        #endregion Model
    }
}
