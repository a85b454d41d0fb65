using System;
using System.Collections;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.GUI.Designers
{
    internal class DesignerIBMInternal : IBMVSDesignerCore
    {
        public string Moniker
        {
            set
            {
                m_moniker = value;
                if (m_moniker == null)
                    m_moniker = ParentDesigner.FactoryID + "-" + ParentDesigner.DesignerID;
                if (m_designerImpl != null && m_designerImpl.Parent != null && m_designerImpl.Parent.m_multiViewEditorOwner!=null && m_designerImpl.Parent.m_multiViewEditorOwner.m_windowFrame != null)
                {
                    int hr = VSConstants.S_OK;
                    UInt32 itemid;
                    object oldMoniker;
                    m_designerImpl.Parent.m_multiViewEditorOwner.m_windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_pszMkDocument, out oldMoniker);
                    m_designerImpl.Parent.m_multiViewEditorOwner.m_windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_pszMkDocument, m_moniker);
                    if (m_designerImpl.Parent.m_multiViewEditorOwner.m_codeView != null)
                    {
                        m_designerImpl.Parent.m_multiViewEditorOwner.m_codeView.SetMoniker(m_moniker);
                    }
                    IBMVSVirtualProject project = IBMDesFMPkg.Instance.GetService<IBMVSVirtualProject>();
                    if (project != null)
                    {
                        hr = project.ParseCanonicalName(m_moniker, out itemid);
                        ErrorHandler.ThrowOnFailure(hr);
                        IVsRunningDocumentTable rdt = Package.GetGlobalService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
                        if (rdt != null)
                        {
                            hr = rdt.RenameDocument(oldMoniker.ToString(), m_moniker, (IntPtr)(-1), itemid);
                            ErrorHandler.ThrowOnFailure(hr);
                        }
                        IVsTrackProjectDocuments2 TPD = Package.GetGlobalService(typeof(SVsTrackProjectDocuments)) as IVsTrackProjectDocuments2;
                        if (TPD != null)
                        {
                            hr = TPD.OnAfterRenameFile((IVsProject)project, oldMoniker.ToString(), m_moniker, 0);
                            ErrorHandler.ThrowOnFailure(hr);
                        }
                    }
                }
            }
            get
            {
                return m_moniker;
            }
        }
        private string m_moniker = null;

        private System.ComponentModel.IContainer components;
        internal object m_inputObject;
        internal IBMVSDesignerImp m_designerImpl;

        internal ArrayList m_listOfInternalDesignerViews = new ArrayList();
        internal ArrayList m_listOfDesignerViews = new ArrayList();
        /// <summary>
        /// A Constructor for the internal IBM designer object
        /// </summary>
        internal DesignerIBMInternal(IBMVSDesigner parentDesigner)
        {
            ParentDesigner = parentDesigner;
            // This call is required by the Designer Process process.
            InitializeComponent();
            m_toolbarActivateImage = IBMVSDesignerGraphics.GetMainDesignerActivateImage();
        }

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

        #region Code Smart Designer Editor generated. DO NOT EDIT
        /// <summary>
        /// The Component designer required method. DO NOT EDIT with the editor
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion//code smart designer editor generated. DO NOT EDIT

        #region helper methods

        internal ArrayList ListOfTemporaryToolBarItems
        {
            get
            {
                return m_listOfTemporaryToolBars;
            }
        }
        internal ArrayList m_listOfTemporaryToolBars = null;
        internal string m_factoryID = null;
        internal IBMVSDesignerFactory m_designerFactory = null;
        internal string m_designerID = null;

        internal ArrayList m_listOfToolBarItems = null;

        public string FactoryID
        {
            get
            {
                return m_factoryID;
            }
        } // end-of-FactoryID

        public IBMVSDesignerFactory Factory
        {
            get
            {
                return m_designerFactory;
            }
        } // end-of-Factory

        public string DesignerID
        {
            get
            {
                return m_designerID;
            }
        } // end-of-DesignerID

        protected void DesignerInitializer(object[] args)
        {
            ParentDesigner.CallDesignerInitializer(args);
        }

        protected ArrayList GetDesignerViews()
        {
            return ParentDesigner.CallGetDesignerViews();
        }
        protected ArrayList GetDesignerToolBarItems()
        {
            return ParentDesigner.CallGetDesignerToolBarItems();
        }
        public IBMVSDesignerView CurrentActiveView
        {
            get
            {
                return m_currentActiveView;
            }
            set
            {
                bool ok = true;
                IBMVSDesignerView oldView = m_currentActiveView;
                if (value == null)
                {
                    value = DefaultView;
                    if (value == null)
                        return;
                }
                // if there is mismatch between the view to be activated and the design we switch the tabs
                if (IBMVSDesignerManager.CurrentActiveDesigner == value.ParentDesigner)
                {
                    if (oldView != value)
                        ok = m_multiViewEditorOwner.ShowView(value);
                }
                if (ok)
                {
                    m_currentActiveView = value;
                }
                m_currentActiveView.Focus();
            }
        }
        private IBMVSDesignerView m_currentActiveView;

        internal void Initialize(
            string factoryID,
            string designerID,
            IBMVSDesignerFactory factory,
            IBM.Data.Tools.BravoZa.Core targetObject,
            string connXML,
            object[] args,
            string designerTitle,
            IBMVSCodeGenerator.CodeGeneratorMode mode,
            string moniker)
        {
            Cursor PreviousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            ParentDesigner.m_inputObject = targetObject;
            m_isBeingInitialized = true;
            internalInitialization();
            m_designerFactory = factory;
            m_designerID = designerID;
            m_factoryID = factoryID;
            UserData = args;
            DataConnectionXML = connXML;
            string mytag = XMLManagerRootTagName;
            if (mytag == null ||
                mytag.Trim().Length == 0)
                mytag = "IBM_VS_DESIGNER_ROOT";
            XMLManagerRootTagName = mytag;
            ModelDOMXpath = XMLManagerRootTagName;

            ParentDesigner.CreateTheMasterDOM();
            Mode = mode;
            DesignerInitializer(args);
            ParentDesigner.CallInitializeTheMasterDomModel(mytag);
            Moniker = moniker;

            ParentDesigner.CallInitializeTheChildren(this, mytag);

            ArrayList
                arrayList = GetDesignerViews();
            if (arrayList != null && arrayList.Count > 0)
            {
                int i = 0;
                try
                {
                    while (i < arrayList.Count)
                    {
                        string assemblyName, className;
                        assemblyName = arrayList[i++] as string; className = arrayList[i++] as string;
                        AddView(assemblyName, className);
                    }
                }
                catch (Exception exc)
                {
                    Cursor.Current = PreviousCursor;
                    MessageBox.Show(this, "Either an exception happened in your own internal code during initialization of the designer/designer views, or your implementation of GetDesignerViews is not returning pairs of assemblyName and className in an ArrayList: " + exc.Message,
                                CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                }
            }

            DefaultView = null;
            CurrentActiveView = DefaultView;
            ParentDesigner.HandleTheSpecialInternalDesignerViews();
            if (IBMVSDesignerToolBarImp.m_designerToolBar != null && IBMVSDesignerToolBarImp.m_designerToolBar.Visible)
                IBMVSDesignerToolBarImp.m_designerToolBar.Visible = false;
            handleViewToolBarItems();
            ArrayList arl = new ArrayList();
            arl = GetDesignerToolBarItems();
            if (arl != null)
            {
                if (m_listOfToolBarItems == null)
                    m_listOfToolBarItems = new ArrayList();
                foreach (IBMVSDesignerToolBarItem toolBarItem in arl)
                {
                    m_listOfToolBarItems.Add(toolBarItem);
                }
            }
            HandleTheSections(m_listOfToolBarItems);
            ParentDesigner.CallNLSize();
            ParentDesigner.CallAccesselize();
            m_designerImpl = new IBMVSDesignerImp(this);
            ParentDesigner.SetObject(targetObject);
            SetXML(GetXML());

            m_designerImpl.CreateTheDesignerWindow();
            Application.DoEvents();
            ParentDesigner.DesignerTitle = designerTitle;

            m_isBeingInitialized = false;
            setupContextMenu();
            _postInitialize();
            if (IBMVSDesignerToolBarImp.m_designerToolBar != null)
                IBMVSDesignerToolBarImp.m_designerToolBar.Visible = true;
            try
            {
                ToolBar firstToolBar = ParentDesigner.ListOfTemporaryToolBars[0] as ToolBar;
                firstToolBar.Select();
            }
            catch{;}
            Cursor.Current = PreviousCursor;

        }

        private void setupContextMenu()
        {
            try
            {
                ContextMenu cm = new ContextMenu();
                cm.Popup += new EventHandler(ctxMenu_Popup);

                ToolBar firstToolBar = ParentDesigner.ListOfTemporaryToolBars[0] as ToolBar;
                for (int i = 0; i < firstToolBar.Buttons.Count; i++)
                {
                    MenuItem mi = new MenuItem();
                    mi.Text = firstToolBar.Buttons[i].ToolTipText.Replace("&", "");
                    if (mi.Text == "Show Script")
                    {
                        try
                        {
                            mi.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("TOOLBAR_SHOW_TOOL_TIP");
                            firstToolBar.Buttons[i].ToolTipText = IBM.Data.Tools.Utilities.Common.CNLS.loadString("TOOLBAR_SHOW_TOOL_TIP");
                        }
                        catch { ;}
                    }
                    mi.Enabled = firstToolBar.Buttons[i].Enabled;
                    mi.Click += new EventHandler(mitem_Click);
                    mi.Popup += new EventHandler(mitem_Popup);
                    mi.Tag = firstToolBar.Buttons[i];
                    cm.MenuItems.Add(mi);
                }
                for (int dv = 0; dv < ListOfDesignerViews.Count; dv++)
                {
                    IBMVSDesignerView view = ListOfDesignerViews[dv] as IBMVSDesignerView;
                    for (int cis = 0; cis < view.Controls[0].Controls[0].Controls.Count; cis++)
                    {
                        try
                        {
                            view.Controls[0].Controls[0].Controls[cis].ContextMenu = cm;
                        }
                        catch { ;}
                    }
                }
                IBMVSScriptDesigner sd = ParentDesigner as IBMVSScriptDesigner;
                sd.m_sqlDisplayerView.ContextMenu = cm;
            }
            catch { ;}
        }
        private void ctxMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu ctxMenu = sender as ContextMenu;
            for (int i = 0; i < ctxMenu.MenuItems.Count; i++)
            {
                MenuItem mi = ctxMenu.MenuItems[i];
                ToolBarButton tbb = mi.Tag as ToolBarButton;
                mi.Enabled = tbb.Enabled;
            }
        }

        private void mitem_Popup(object sender, EventArgs e)
        {
        }
        private void mitem_Click(object sender, EventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            ToolBarButton tbb = mi.Tag as ToolBarButton;
            ToolBarButtonClickEventArgs tbbClickArgs = new ToolBarButtonClickEventArgs(tbb);
            toolbar_ButtonClick(this, tbbClickArgs);

        }
        public override IBM.Data.Tools.BravoZa.LandaNexQLAnalyzer SQLAnalyzer
        {
            get
            {
                return m_sqlAnalyzer;
            }
            set
            {
                m_sqlAnalyzer = value;
                if (ListOfDesignerViews == null || ListOfDesignerViews.Count == 0)
                    return;
                foreach (IBMVSDesignerView view in ListOfDesignerViews)
                {
                    view.SQLAnalyzer = value;
                }
                foreach (IBMVSDesignerView view in m_listOfInternalDesignerViews)
                {
                    view.SQLAnalyzer = value;
                }
            }
        }
        protected override void PostInitialize()
        {
            ParentDesigner.CallPostInitialize();
        }

        internal void handleViewToolBarItems()
        {
            if (m_listOfDesignerViews.Count == 0) return;
            if (m_listOfToolBarItems == null)
                m_listOfToolBarItems = new ArrayList();
            IBMVSDesignerToolBarItem toolBarItem = null;
            foreach (IBMVSDesignerView designerView in m_listOfDesignerViews)
            {
                if (designerView.Hidden) continue;
                toolBarItem = launchToolBarItem(designerView);
                m_listOfToolBarItems.Add(toolBarItem);
            }
        }

        public override void ToXML()
        {
            if (MasterModelDOM == null)
                return;
            foreach (IBMVSDesignerView designerView in ListOfDesignerViews)
            {
                if (!designerView.InternalIBMView)
                    designerView.ToXML();
            }
        }
        public override void FromXML()
        {
            foreach (IBMVSDesignerView designerView in ListOfDesignerViews)
            {
                if (!designerView.InternalIBMView)
                    designerView.FromXML();
            }
        }
        internal void initializeTheToolBarItems()
        {
            if (m_listOfToolBarItems == null) return;
            foreach (IBMVSDesignerToolBarItem toolBarItem in m_listOfToolBarItems)
                toolBarItem.initialInternalSetUp(ParentDesigner);
        }

        internal int AddView(string assemblyName, string className)
        {
            IBMVSDesignerView view = null;
            if (assemblyName == null ||
                assemblyName.Trim().Length == 0)
            {
                string namespace_Name;
                Factory.GetDesignerInfo(out assemblyName, out namespace_Name);
            }
            try
            {
                view = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.InstantiateTheObject(className, IBMVSDesignerManager.lookForInternalFactories(assemblyName)) as IBMVSDesignerView;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message,
                    CNLS.loadString("NMP_NOT_ENOUGH_PARAM_TITLE"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                view = null;
            }
            return AddView(view);
        }

        internal int AddView(IBMVSDesignerView view)
        {
            if (view == null)
                return -1;
            if (!UseSections)
                view.UseSections = UseSections;
            int index = m_listOfDesignerViews.Add(view);
            view.ViewInitializer(ParentDesigner, index);
            return view.DesignerViewID;
        }

        public override void Activate()
        {
            Activate(DefaultView);
        }

        internal void Activate(IBMVSDesignerView view)
        {
            visualizeTheView(view);
        }

        internal IBMVSDesignerView RemoveView(int id)
        {
            IBMVSDesignerView view = GetView(id);
            RemoveView(view);
            return view;
        }

        internal IBMVSDesignerView RemoveView(IBMVSDesignerView view)
        {
            if (view != null &&
                m_listOfDesignerViews.Contains(view))
                view.Close();

            return view;
        }

        internal System.Collections.ArrayList ListOfDesignerViews
        {
            get
            {
                return m_listOfDesignerViews;
            }
        }
        internal System.Collections.ArrayList ListOfToolBarItems
        {
            get
            {
                return m_listOfToolBarItems;
            }
        }

        internal IBMVSDesignerView GetView(int id)
        {
            IBMVSDesignerView view = null;
            if (m_listOfDesignerViews.Count > 0 &&
                m_listOfDesignerViews.Count > id)
                view = m_listOfDesignerViews[id] as IBMVSDesignerView;
            return view;
        }

        public virtual bool IsCommandEnabled(IBMVSDesignerManager.IBMVSDesignerCommonEnum command)
        {
            return ParentDesigner.IsCommandValid(command);
        }
        public virtual bool IsCommandValid(IBMVSDesignerManager.IBMVSDesignerCommonEnum command)
        {
            return ParentDesigner.IsCommandValid(command);
        }

        internal bool m_alreadyClosed = false;
        internal override void OnWindowBeingClosed()
        {
            if (m_alreadyClosed == true)
                return;
            try
            {
                m_alreadyClosed = true;
                
                try
                {
                    ParentDesigner.CallTheOnClosingEventCallBackHandler();
                }
                catch (Exception)
                {
                }
                try
                {
                    foreach (IBMVSDesignerView designerView in ListOfDesignerViews)
                    {
                        designerView.Close();
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    foreach (IBMVSDesignerToolBarItem ToolBarItem in ListOfToolBarItems)
                    {
                        ToolBarItem.Delete();
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    ListOfToolBarItems.Clear();
                    ListOfDesignerViews.Clear();
                    IBMVSDesignerToolBarImp.DisableAllBuiltInToolBarItems();
                }
                catch (Exception)
                {
                }

                IBMVSDesignerManager.RemoveDesigner(ParentDesigner);
                if (IBMVSDesignerManager.CurrentActiveDesigner == ParentDesigner)
                    IBMVSDesignerManager.CurrentActiveDesigner = null;
            }
            catch (Exception)
            {
            }

        }

        private void cleanupToolbar()
        {
            if (IBMVSDesignerManager.CurrentActiveDesigner == ParentDesigner)
                IBMVSDesignerManager.CurrentActiveDesigner = null;

            try
            {
                if (IBMVSDesignerManager.ListOfDesigners != null &&
                    IBMVSDesignerManager.ListOfDesigners.Count != 1)
                {
                    IBMVSDesignerManager.ListOfDesigners.GetByIndex(IBMVSDesignerManager.ListOfDesigners.Count - 1);
                    IBMVSDesignerToolBarImp.EnableAllBuiltInToolBarItems(true);
                }
            }
            catch (Exception)
            {
            }
        }

        internal override void HandleActiveDesignerViewAndMenue()
        {
            IBMVSDesignerToolBarImp.HandleBuiltInCommands(ParentDesigner);
            initializeTheToolBarItems();
        }

        internal override void HandleDeActivateDesignerViewAndMenue(IBMVSDesignerCore gotFocusWidget)
        {
            if (m_listOfToolBarItems == null || m_listOfToolBarItems.Count == 0)
                return;
            foreach (IBMVSDesignerToolBarItem toolBarItem in m_listOfToolBarItems)
            {
                toolBarItem.Visible = false;
            }
        }
        private void visualizeTheView(IBMVSDesignerView view)
        {
            if (m_multiViewEditorOwner == null ||
                m_designerImpl == null)
                return;
            if (view == null)
            {
                if (ListOfDesignerViews.Count == 0)
                    return;
                view = ListOfDesignerViews[0] as IBMVSDesignerView;
            }
            if (view.ParentDesigner != IBMVSDesignerManager.CurrentActiveDesigner)
            {
                m_currentActiveView = view;
                m_designerImpl.Activate();
            }
            else
            {
                CurrentActiveView = view;
                m_multiViewEditorOwner.SetDesingerTitle(view.DesignerTitle);
            }
        }
        public IBMVSDesignerView DefaultView
        {
            set
            {
                if (value == null)
                {
                    if (ListOfDesignerViews.Count == 0)
                        return;
                    value = ListOfDesignerViews[0] as IBMVSDesignerView;
                }
                m_defaultView = value;
            }
            get
            {
                return m_defaultView;
            }
        }
        private IBMVSDesignerView m_defaultView = null;

        protected override bool OnActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return ParentDesigner.CallOnActivate(sender, args);
        }
        protected override bool OnDeActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return ParentDesigner.CallOnDeActivate(sender, args);
        }
        protected override void OnClose(object sender, IBMVSDesignerCloseEventArgs args)
        {
            ParentDesigner.CallOnClose(sender, args);
        }
        #endregion//helper methods.
    }// end DesignerIBMInternal

}// end namespace
