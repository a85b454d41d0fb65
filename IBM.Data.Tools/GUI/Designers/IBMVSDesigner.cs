using System;
using System.Collections;
using System.Data.Common;
using System.Xml;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Base of every designer. The designer manager makes it from its factory and initialises it
    /// with the object it designs (InputObject), the connection, the arguments, the title and the
    /// mode; its inner manager (DesignerIBMInternal) holds the model document and the views the
    /// designer names (GetDesignerViews), and opens the designer's window. A derived designer
    /// overrides the Designer*, Get* and InitializeThe* members it needs.
    /// </summary>
    public class IBMVSDesigner
    {
        public delegate void BeforeSaveDesignerEventHandler(object sender, IBMVSDesignerCloseEventArgs args);

        /// <summary>
        /// What IsDesignerDirty returns.
        /// </summary>
        public enum DB2DesignerSpecificEnums
        {
            DESIGNER_HAS_NO_CHANGES = 0,
            DESIGNER_HAS_CHANGES = 1
        }

        /// <summary>
        /// The designer is activated or deactivated (another designer's window gets the focus),
        /// closed, or about to be saved.
        /// </summary>
        public event IBMVSDesignerCore.ActivateDesignerEventHandler OnActivateHandler;
        public event IBMVSDesignerCore.ActivateDesignerEventHandler OnDeActivateHandler;
        public event IBMVSDesignerCore.CloseDesignerEventHandler OnCloseHandler;
        public event BeforeSaveDesignerEventHandler OnBeforeSaveHandler;

        internal DesignerIBMInternal m_designer;
        internal Core m_inputObject;
        private Core m_originalInputObject;
        internal bool m_designerBeingClosed = false;
        private bool m_dontShowEditor = false;
        private bool m_hasCodeEditorView = false;
        private string m_designerTitle;
        private DataViewHierarchyAccessor m_dataViewHierarchy;

        public IBMVSDesigner()
        {
            m_designer = new DesignerIBMInternal(this);
        }

        #region Identity and window

        public string FactoryID
        {
            get { return m_designer.FactoryID; }
        }

        public string DesignerID
        {
            get { return m_designer.DesignerID; }
        }

        public IBMVSDesignerFactory Factory
        {
            get { return m_designer.Factory; }
        }

        public string Moniker
        {
            get { return m_designer.Moniker; }
            set { m_designer.Moniker = value; }
        }

        /// <summary>
        /// Separates the parts of the window caption (connection, schema, object name).
        /// </summary>
        public string CaptionSeparator
        {
            get { return "."; }
        }

        public string DesignerTitle
        {
            get { return m_designerTitle; }
            set
            {
                m_designerTitle = value;
                if (m_designer.m_designerImpl != null && CurrentActiveView != null)
                    m_designer.m_designerImpl.SetDesignerTitle(CurrentActiveView.DesignerTitle);
            }
        }

        public void UpdateDesignerTitle(string title)
        {
            DesignerTitle = title;
        }

        /// <summary>
        /// A designer made while the designer manager is in test mode opens no window.
        /// </summary>
        public bool DontShowEditor
        {
            get { return m_dontShowEditor; }
            set { m_dontShowEditor = value; }
        }

        /// <summary>
        /// Set by a view with code editors; the window then needs an open solution.
        /// </summary>
        public bool HasCodeEditorView
        {
            get { return m_hasCodeEditorView; }
            set { m_hasCodeEditorView = value; }
        }

        internal MultiViewEditor m_multiViewEditorOwner
        {
            get { return m_designer.m_multiViewEditorOwner; }
            set { m_designer.m_multiViewEditorOwner = value; }
        }

        /// <summary>
        /// The frame of the designer's window; null before the window is open.
        /// </summary>
        public IVsWindowFrame WindowFrame
        {
            get { return m_multiViewEditorOwner == null ? null : m_multiViewEditorOwner.m_editorFrame; }
        }

        public EnvDTE._DTE GetTheDTEObject()
        {
            if (IBMVSDesignerImp.m_applicationObject != null)
                return IBMVSDesignerImp.m_applicationObject;
            return IBMDesFMPkg.Instance == null ? null : IBMDesFMPkg.Instance.m_dteObject;
        }

        /// <summary>
        /// Writes the message to the add-in's output pane.
        /// </summary>
        public static void WriteOutput(string message)
        {
            VSServiceProvider.OutputManagerInst.AddMessage(message);
        }

        #endregion Identity and window

        #region Object and connection

        /// <summary>
        /// The object the designer edits.
        /// </summary>
        public Core InputObject
        {
            get { return m_inputObject; }
        }

        /// <summary>
        /// A copy of the object as it was given to the designer (or last saved).
        /// </summary>
        public Core OriginalInputObject
        {
            get { return m_originalInputObject; }
        }

        /// <summary>
        /// The designer edits the object from now on; the copy kept as the original is made now,
        /// and the views show the object.
        /// </summary>
        public virtual void SetObject(Core obj)
        {
            m_inputObject = obj;
            m_originalInputObject = obj == null ? null : obj.Clone();
            if (obj == null)
                return;
            foreach (IBMVSDesignerView view in ListOfDesignerViews)
            {
                if (!view.InternalIBMView)
                    view.FromObject(obj);
            }
        }

        /// <summary>
        /// Brings the object up to the state of the views.
        /// </summary>
        public virtual void ReSetTheObject()
        {
            if (m_inputObject == null)
                return;
            foreach (IBMVSDesignerView view in ListOfDesignerViews)
            {
                if (!view.InternalIBMView)
                    view.ToObject(m_inputObject);
            }
        }

        /// <summary>
        /// The Server Explorer node the designer was opened from.
        /// </summary>
        public DataViewHierarchyAccessor DataViewHierarchy
        {
            get { return m_dataViewHierarchy; }
            set { m_dataViewHierarchy = value; }
        }

        /// <summary>
        /// The connection of the Server Explorer node the designer was opened from; null when it
        /// was opened from none.
        /// </summary>
        public DataConn getDataConnectionFromHierarchy()
        {
            DataViewHierarchyAccessor hier = m_dataViewHierarchy;
            if (hier == null || hier.Connection == null)
                return null;
            DbConnection dbConnection = null;
            try
            {
                dbConnection = hier.Connection.GetLockedProviderObject(-1) as DbConnection;
                string providerInvariant = ((VSConnectionSupport)hier.Connection.ConnectionSupport).InvariantName;
                VSProvider vsProvider = ProviderManager.GetManager().GetProvider(providerInvariant);
                VSConnection vsConnection = vsProvider.CreateConnection(dbConnection);
                return vsConnection == null ? null : vsConnection.DataConn;
            }
            finally
            {
                if (dbConnection != null)
                    hier.Connection.UnlockProviderObject();
            }
        }

        public object[] UserData
        {
            get { return m_designer.UserData; }
            set { m_designer.UserData = value; }
        }

        public string DataConnectionXML
        {
            get { return m_designer.DataConnectionXML; }
            set { m_designer.DataConnectionXML = value; }
        }

        public bool IncludeConnectionXML
        {
            get { return m_designer.IncludeConnectionXML; }
            set { m_designer.IncludeConnectionXML = value; }
        }

        public LandaNexQLAnalyzer SQLAnalyzer
        {
            get { return m_designer.SQLAnalyzer; }
            set { m_designer.SQLAnalyzer = value; }
        }

        #endregion Object and connection

        #region Model

        public XmlDocument MasterModelDOM
        {
            get { return m_designer.MasterModelDOM; }
            set { m_designer.MasterModelDOM = value; }
        }

        public string XMLManagerRootTagName
        {
            get { return m_designer.XMLManagerRootTagName; }
            set { m_designer.XMLManagerRootTagName = value; }
        }

        public string ManagerID
        {
            get { return m_designer.ManagerID; }
            set { m_designer.ManagerID = value; }
        }

        public virtual IBMVSCodeGenerator.CodeGeneratorMode Mode
        {
            get { return m_designer.Mode; }
            set { m_designer.Mode = value; }
        }

        public XmlNode GetXmlNodeRelative(string relativePath)
        {
            return m_designer.GetXmlNodeRelative(relativePath);
        }

        public string GetXmlNodeValueRelative(string relativePath)
        {
            return m_designer.GetXmlNodeValueRelative(relativePath);
        }

        public void SetXmlNodeValueRelative(string relativePath, string value)
        {
            m_designer.SetXmlNodeValueRelative(relativePath, value);
        }

        public XmlNode CreateAndAppendNode(string nodeTagName, XmlNode parent)
        {
            return m_designer.CreateAndAppendNode(nodeTagName, parent);
        }

        public virtual void ToXML()
        {
            m_designer.ToXML();
        }

        public virtual void FromXML()
        {
            m_designer.FromXML();
        }

        public virtual string GenerateCode()
        {
            return m_designer.GenerateCode();
        }

        /// <summary>
        /// The model document: its root element (XMLManagerRootTagName, of type ManagerID) holds
        /// the connection.
        /// </summary>
        internal virtual void CreateTheMasterDOM()
        {
            MasterModelDOM = new XmlDocument();
            string xml = "<" + XMLManagerRootTagName + " TYPE=\"" + ManagerID + "\">";
            if (IncludeConnectionXML)
                xml = xml + DataConnectionXML;
            xml = xml + "</" + XMLManagerRootTagName + ">";
            MasterModelDOM.LoadXml(xml);
        }

        #endregion Model

        #region Views and toolbars

        public ArrayList ListOfDesignerViews
        {
            get { return m_designer.ListOfDesignerViews; }
        }

        public ArrayList ListOfToolBarItems
        {
            get { return m_designer.ListOfToolBarItems; }
        }

        /// <summary>
        /// The toolbars at the top of the designer's views.
        /// </summary>
        public ArrayList ListOfTemporaryToolBars
        {
            get { return m_designer.ListOfTemporaryToolBarItems; }
        }

        public IBMVSDesignerView CurrentActiveView
        {
            get { return m_designer.CurrentActiveView; }
            set { m_designer.CurrentActiveView = value; }
        }

        public IBMVSDesignerView DefaultView
        {
            get { return m_designer.DefaultView; }
            set { m_designer.DefaultView = value; }
        }

        public IBMVSDesignerView GetView(int id)
        {
            return m_designer.GetView(id);
        }

        public void Activate()
        {
            m_designer.Activate();
        }

        /// <summary>
        /// Closes the designer: its document window closes without saving (FRAMECLOSE_NoSave) and
        /// the window's closing tells the designer; a designer without a window is told at once.
        /// </summary>
        public void Close()
        {
            IVsWindowFrame frame = WindowFrame;
            if (frame != null)
            {
                frame.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_NoSave);
                return;
            }
            if (!m_designerBeingClosed)
            {
                CallTheOnClosingEventCallBackHandler();
            }
        }

        /// <summary>
        /// The buttons of the designer's toolbars follow the state of their items.
        /// </summary>
        public void CheckToolbarState()
        {
            if (ListOfTemporaryToolBars == null)
                return;
            foreach (System.Windows.Forms.ToolBar toolBar in ListOfTemporaryToolBars)
            {
                foreach (System.Windows.Forms.ToolBarButton button in toolBar.Buttons)
                {
                    object[] tag = button.Tag as object[];
                    IBMVSDesignerToolBarItem item = (tag == null || tag.Length < 3) ? null : tag[2] as IBMVSDesignerToolBarItem;
                    if (item == null)
                        continue;
                    button.Enabled = item.Enabled;
                    button.Visible = item.Visible;
                }
            }
        }

        public virtual bool IsCommandEnabled(IBMVSDesignerManager.IBMVSDesignerCommonEnum command)
        {
            return false;
        }

        public virtual bool IsCommandValid(IBMVSDesignerManager.IBMVSDesignerCommonEnum command)
        {
            return false;
        }

        /// <summary>
        /// 1 (DESIGNER_HAS_CHANGES) when the designer has changes to save.
        /// </summary>
        public virtual int IsDesignerDirty()
        {
            return (int)DB2DesignerSpecificEnums.DESIGNER_HAS_NO_CHANGES;
        }

        #endregion Views and toolbars

        #region What a designer overrides

        protected virtual void DesignerInitializer(object[] args)
        {
        }

        /// <summary>
        /// The designer's views: pairs of assembly file and class name.
        /// </summary>
        protected virtual ArrayList GetDesignerViews()
        {
            return null;
        }

        /// <summary>
        /// The designer's own toolbar items (IBMVSDesignerToolBarItem).
        /// </summary>
        protected virtual ArrayList GetDesignerToolBarItems()
        {
            return null;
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

        protected virtual void PostInitialize()
        {
        }

        internal virtual void HandleTheSpecialInternalDesignerViews()
        {
        }

        public virtual void AddDesignerListeners(IBMVSDesignerListener listener)
        {
            if (listener == null)
                return;
            OnActivateHandler += listener.ActivateDesigner;
            OnDeActivateHandler += listener.DeActivateDesigner;
            OnCloseHandler += listener.CloseDesigner;
        }

        public virtual void RemoveDesignerListeners(IBMVSDesignerListener listener)
        {
            if (listener == null)
                return;
            OnActivateHandler -= listener.ActivateDesigner;
            OnDeActivateHandler -= listener.DeActivateDesigner;
            OnCloseHandler -= listener.CloseDesigner;
        }

        #endregion What a designer overrides

        #region Calls of the inner manager

        internal void Initialize(string factoryID, string designerID, IBMVSDesignerFactory factory,
            Core targetObject, string connXML, object[] args, string designerTitle,
            IBMVSCodeGenerator.CodeGeneratorMode mode, string moniker)
        {
            m_designer.Initialize(factoryID, designerID, factory, targetObject, connXML, args, designerTitle, mode, moniker);
        }

        internal void CallDesignerInitializer(object[] args)
        {
            DesignerInitializer(args);
        }

        internal ArrayList CallGetDesignerViews()
        {
            return GetDesignerViews();
        }

        internal ArrayList CallGetDesignerToolBarItems()
        {
            return GetDesignerToolBarItems();
        }

        internal void CallInitializeTheMasterDomModel(string xPath)
        {
            InitializeTheMasterDomModel(xPath);
        }

        internal void CallInitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            InitializeTheChildren(manager, xPath);
        }

        internal void CallNLSize()
        {
            NLSize();
        }

        internal void CallAccesselize()
        {
            Accesselize();
        }

        internal void CallPostInitialize()
        {
            PostInitialize();
        }

        internal bool CallOnActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return raise(OnActivateHandler, sender, args);
        }

        internal bool CallOnDeActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return raise(OnDeActivateHandler, sender, args);
        }

        internal void CallOnClose(object sender, IBMVSDesignerCloseEventArgs args)
        {
            OnClose(sender, args);
        }

        /// <summary>
        /// The designer's window is being closed: OnCloseHandler is raised.
        /// </summary>
        protected virtual void OnClose(object sender, IBMVSDesignerCloseEventArgs args)
        {
            if (OnCloseHandler != null)
                OnCloseHandler(sender, args);
        }

        /// <summary>
        /// The window is being closed: the close handlers are told.
        /// </summary>
        internal void CallTheOnClosingEventCallBackHandler()
        {
            m_designerBeingClosed = true;
            m_designer.FireClose(this, new IBMVSDesignerCloseEventArgs(this));
        }

        /// <summary>
        /// The designer is about to be saved.
        /// </summary>
        internal void CallTheBeforeSaveEventHandler()
        {
            if (OnBeforeSaveHandler != null)
                OnBeforeSaveHandler(this, new IBMVSDesignerCloseEventArgs(this));
        }

        private static bool raise(IBMVSDesignerCore.ActivateDesignerEventHandler handlers, object sender, IBMVSDesignerActivateEventArgs args)
        {
            if (handlers == null)
                return true;
            bool ok = true;
            foreach (IBMVSDesignerCore.ActivateDesignerEventHandler handler in handlers.GetInvocationList())
            {
                if (!handler(sender, args))
                    ok = false;
            }
            return ok;
        }

        #endregion Calls of the inner manager

        #region Activation between designers

        /// <summary>
        /// Another designer's window gets the focus: this designer is deactivated. False (and
        /// cancel) when it refuses.
        /// </summary>
        public bool OnDeActivateCallBackHandler(object sender, IBMVSDesignerActivateEventArgs args, out bool cancel)
        {
            bool ok = m_designer.FireDeActivate(sender, args);
            cancel = !ok;
            return ok;
        }

        /// <summary>
        /// The designer's window gets the focus: the designer is activated. False (and cancel)
        /// when it refuses.
        /// </summary>
        public bool OnActivateCallBackHandler(object sender, IBMVSDesignerActivateEventArgs args, out bool cancel)
        {
            bool ok = m_designer.FireActivate(sender, args);
            cancel = !ok;
            return ok;
        }

        /// <summary>
        /// The designer takes over from the designer active so far: that one is deactivated, this
        /// one activated. False when either refuses.
        /// </summary>
        public bool OnDesignerActivation(IBMVSDesigner activated, IBMVSDesigner deActivated)
        {
            IBMVSDesignerActivateEventArgs args = new IBMVSDesignerActivateEventArgs(activated);
            args.ActivatedDesignerView = activated == null ? null : activated.CurrentActiveView;
            args.DeActivatedDesignerView = deActivated == null ? null : deActivated.CurrentActiveView;
            bool cancel;
            if (deActivated != null && deActivated != activated && !deActivated.OnDeActivateCallBackHandler(this, args, out cancel))
                return false;
            if (activated == null)
                return true;
            return activated.OnActivateCallBackHandler(this, args, out cancel);
        }

        #endregion Activation between designers
    }
}
