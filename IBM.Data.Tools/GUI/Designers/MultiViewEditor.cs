namespace IBM.Data.Tools.GUI.Designers
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Xml;
	using System.Text;

	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using Microsoft.VisualStudio.OLE.Interop;
	using Microsoft.VisualStudio.TextManager.Interop;
	
	using Runtime = System.Runtime.InteropServices;
	using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

	using IBM.Data.Tools;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	using IBM.Data.Tools.Debugger;
	using IBM.Data.Tools.db2vcnui;
    
	using IBM.Data.Tools.GUI.Designers.Canvas;
	using IBM.Data.Tools.GUI.Designers.QBuilderHandle;


    using IBM.Data.Tools.Utilities.Common;


	public sealed partial class MultiViewEditor : UserControl, IVsWindowPane, 
			IOleCommandTarget, IOleServiceProvider, IVsMultiViewDocumentView, IVsPersistDocData, IVsWindowFrameNotify, IVsWindowFrameNotify2, IVsTextBufferProvider, IVsUserContextUpdate
	{
		
        #region Class Data
        public const string codeWindowGuid = "{8560cecd-dfac-4f7b-9d2a-e6d9810f3443}";
        private Container components = null;
        private static Guid s_DB2EditorCommandsGuid = new Guid("859629d3-d61b-4144-bfa0-7e3ecce71c39");
        private static int m_cd = 0;


        #endregion Class Data

        #region Class Properties
        //The following is the property to get the main code view, which is used a all the DDL shares the same code view
        private CodeView codeEditorLocator()
        {
            // The first code editor found is cached for the life of the editor and never looked up
            // again. If no designer view has a code editor yet, this returns null and the search
            // runs again on the next call.
            if (m_mainCodeView == null )
            {
                bool foundCodeEditor = false;
                //traverse all the children in the Multi-view editor to find a codeEditor
                foreach (IBMVSDesignerView dv in m_parentDesigner.ListOfDesignerViews)
                {
                    foreach(IBMVSIDECodeEditor editor in dv.m_listOfCodeEditors)
                    {
                        if (editor.m_IDECodeEditor != null)
                        {
                            m_mainCodeView = editor.m_IDECodeEditor;
                            foundCodeEditor = true;
                            break;
                        }
                    }
                    if (foundCodeEditor)
                    {
                        break;
                    }
                }  
            }

            return m_mainCodeView;
        }

        /// <summary>
        /// Every script view shares one code view, which is located lazily and may be null until
        /// the code editors have been created.
        /// </summary>
        internal CodeView m_codeView
        {
            get
            {
                return codeEditorLocator();
                
            }
        }

        /// <summary>
        /// Check the active DesignerView
        /// </summary>
        public IBMVSDesignerView CurrentView
        {
            get { return m_currentView; }
        }

        /// <summary>
        /// The window frame is fetched from the site on first use and then cached, so SetSite must
        /// have run before this property is read.
        /// </summary>
        internal IVsWindowFrame m_editorFrame
        {
            get
            {
                if (m_windowFrame == null)
                {
                    ServiceProvider sp = new ServiceProvider(
                        m_vsServiceProvider);

                    m_windowFrame = (IVsWindowFrame)sp.GetService(typeof(IVsWindowFrame));
                }
                return m_windowFrame;
            }
        }

        #endregion Class Properties

        #region Class Methods

        /// <summary>
        /// create the MultiViewEditor 
        /// </summary>
        public MultiViewEditor()
        {
            InitializeComponent();	            
		}

        public MultiViewEditor(IBMDesFMPkg pkg)
        {
            InitializeComponent();
        }

        private void CreateTextBuffer(string initialText)
        {
            // Get the local service provider.
            IVsTextLines buffer = null; ;
            ILocalRegistry registrar = (ILocalRegistry)IBMDesFMPkg.Instance.GetService(typeof(ILocalRegistry));
            IntPtr ptr = IntPtr.Zero;
            Guid riid = typeof(IVsTextLines).GUID;

            // The buffer is created through the local registry, and the marshalled wrapper keeps
            // its own reference, so the raw pointer from CreateInstance is released right away.
            registrar.CreateInstance(typeof(VsTextBufferClass).GUID, null, ref riid, 1, out ptr);
            buffer = (IVsTextLines) Runtime.Marshal.GetObjectForIUnknown(ptr);
            Runtime.Marshal.Release(ptr);
            m_defaultVSTextLines = buffer;
            
            // The buffer must be sited before content or a language service is set. It is sited on
            // this editor, so its service queries go through QueryService here.
            IObjectWithSite ows = (IObjectWithSite)(object)this.m_defaultVSTextLines;
            ows.SetSite(this);
            Guid languageServiceGuid = new Guid("364eadf5-ae8a-428d-bce6-9e99bcde00e1");
            m_defaultVSTextLines.SetLanguageServiceID(ref languageServiceGuid);

            // The initial text must not be null, because its Length is read here.
            m_defaultVSTextLines.InitializeContent(initialText, initialText.Length);
        }

        /// <summary>
        /// This function contains the logic to process DesignerView changed between designers.
        /// </summary>
        /// <param name="view">New desgin view to activate on</param>
        /// <returns>returns 'false' if the view change needs to be aborted.</returns>
        private bool onActivateDeActivate(IBMVSDesignerView view)
        {
            // CurrentView must be non-null here, because its parent designer seeds the event
            // arguments.
            IBMVSDesignerActivateEventArgs args = new IBMVSDesignerActivateEventArgs(this.CurrentView.ParentDesigner);
            //Set the newly activated designer to a new object
            IBMVSDesigner oldDesigner = IBMVSDesignerManager.CurrentActiveDesigner;
            args.ActivatedDesignerView = view.ParentDesigner.CurrentActiveView;
            args.DeActivatedDesignerView = null;

            // Dirtying the user context makes the shell call UpdateUserContext, which refreshes
            // the F1 keyword for the newly active view.
            if (m_vsUserContext != null)
            {
                // Clear the user context. This will cause
                // UpdateUserContext to be called.
                m_vsUserContext.SetDirty(-1);
            }

            bool retVal;
            bool cancel;

            //If the Active designer is not null and is not the same designer, do handshaking.
            //Indicate that this designer is being deactivated.
            if ((oldDesigner != null) && (oldDesigner != view.ParentDesigner))
            {
                args.DeActivatedDesignerView = oldDesigner.CurrentActiveView;
                retVal = oldDesigner.OnDeActivateCallBackHandler(this, args, out cancel);
                if ((cancel) && (!retVal))
                {
                    return retVal;
                }
            }

            //Indicate that this DesignerView is being activated.
            retVal = view.ParentDesigner.OnActivateCallBackHandler(this, args, out cancel);
            if ((cancel) && (!retVal))
            {
                return false;
            }

            return true;
        }


        public void SetDesingerTitle(string title)
        {
            ServiceProvider sp = new ServiceProvider(
                m_vsServiceProvider);

            IVsWindowFrame windowFrame = m_editorFrame;
            string ownerDesignerTitle = ""; // used for ObjectExplorer caption


            // Server objects get a composite caption made of the title, the schema name (or the
            // connection user name when there is no schema), and the server name (or the title
            // when there is no name), joined by the designer's separator. Other input objects use
            // the designer title.
            if (m_parentDesigner.InputObject != null)
            {
                DataConn dataConn = m_parentDesigner.InputObject.Parent as DataConn;
                ServerCore server = m_parentDesigner.InputObject as ServerCore;
                string msg = "";
                if (server == null)
                {
                    msg = title;
                    ownerDesignerTitle = m_parentDesigner.DesignerTitle;
                } 
                else
                {
                    if (server.Name == null || server.Name.Length == 0)
                    {
                        msg = title;                        
                    }
                    else
                    {
                        msg = server.Name;                        
                    }

                    //Change the Title bar and the docked tab caption also if the object is a Server Core, 
                    //Append the schema name instead of the user Name
                    if (server.SchemaName != null && server.SchemaName.Length > 0)
                    {
                        msg = title + m_parentDesigner.CaptionSeparator + server.SchemaName + m_parentDesigner.CaptionSeparator + msg;
                    }
                    else
                    {
                        // This branch reads dataConn without a null check, so a server object is
                        // expected to have a DataConn parent whenever it has no schema name.
                        msg = title + m_parentDesigner.CaptionSeparator + dataConn.UserName + m_parentDesigner.CaptionSeparator + msg;
                    }

                    //ownerDesignerTitle is used for ObjectExplorer caption
                    ownerDesignerTitle = (dataConn.ConnectionName + m_parentDesigner.CaptionSeparator + msg);
                }
            }
            else
            {   
                // Without an input object, the owner caption is set only when the designer title
                // is not blank, and the caption becomes the bare title.
                if(CurrentView.ParentDesigner.DesignerTitle.Trim().Length > 0)
                    windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_OwnerCaption, CurrentView.ParentDesigner.DesignerTitle + " - " );
                windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, title );
                return;
            }
            // For server objects the frame caption is prefixed with the connection name.
            windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, ownerDesignerTitle);
        }

        /// <summary>
        /// Change IDEShell's WindowFrame title
        /// </summary>
        /// <param name="title">tyitle string</param>
        public void UpdateDesingerTitle(string title)
        {
            SetDesingerTitle(title);
        }
        
        internal void SetOwnerDesignerTitle(string title)
        {
        }

        /// <summary>
        /// Show the active view.
        /// </summary>
        private bool showView()
        {
            return ShowView(m_currentView);
        }

        private bool hideView()
        {
            // A failure to update the Save As menu must not block hiding the view, so any
            // exception here is swallowed.
            try
            {
                // Enable Save As menu when desigenr is hidden
                IBMVSDesignerToolBarImp.EnableSaveAsMenu(true);
            }
            catch(Exception)
            {}

            if (m_currentView == null)
            {
                m_currentView = m_parentDesigner.CurrentActiveView;
            }

            // While the designer is closing, no deactivation callbacks are raised.
            if (m_parentDesigner.m_designerBeingClosed)
            {
                return true;
            }

            // A view that is already hidden needs no deactivation callback.
            if (!m_currentView.Visible)
            {
                return true;
            }

            // A null first argument tells the designer that its own current view is being
            // deactivated.
            return m_currentView.OnWindowActivateCallBack(null, m_currentView);

        }

        /// <summary>
        /// This function implements the functionality to display the chosen designer rom the 
        /// factory
        /// </summary>
        /// <param name="view">view to activate</param>
        /// <returns>'true' if the view has been activated, 'false' if the view is deactivated.</returns>
        public bool ShowView(IBMVSDesignerView view)
        {
            try
            {
                // Disable Save As menu when desigenr is shown
                IBMVSDesignerToolBarImp.EnableSaveAsMenu(false);
            }
            catch(Exception)
            {}

            // While the designer is closing, activation is skipped and treated as success.
            if(m_parentDesigner.m_designerBeingClosed)
            {
                return true;
            }

            // A null view clears the current view and still reports success.
            if (view == null)
            {
                m_currentView = null;
                return true;
            }

            // The current view is resynchronised with the globally active designer before it is
            // compared, because another window may have changed it.
            if (IBMVSDesignerManager.CurrentActiveDesigner != null)
            {
                m_currentView = IBMVSDesignerManager.CurrentActiveDesigner.CurrentActiveView;
            }

            //If current view is same as the passed view, just reactivate that page.
            if ((m_currentView != null) && (view.Equals(m_currentView)))
            {
                this.Visible = true;
                m_currentView.Visible = true;

                //Make sure the DesignView is the one getting the activation event,
                //so that the parent handshaking happens correctly.
                m_designView.Visible = true;
                try
                {
                    handleOnActivateDeActivate(view);
                }
                catch
                {}
                return true;
            }

            // When the handshake reports failure, nothing is switched and the previous view stays
            // visible.
            if (!handleOnActivateDeActivate(view))
            {
                return false;
            }

            //If the view is not same as the Active view
            //raise the desingAct and desinDeAct events.
            IBMVSDesignerManager.CurrentActiveDesigner = view.ParentDesigner;

            //If the DesignerView belongs to the same Designer Hide the Active view 
            if (m_currentView != null)
            {
                // Only a sibling view of the same designer is hidden here; a view that belongs to
                // another designer is left as it is.
                if (m_currentView.ParentDesigner == view.ParentDesigner)
                {
                    m_currentView.Visible = false;
                }            
            }

            //If the Designer view has not been Added to the Editor, Add it  
            if (!m_designView.Contains(view))
            {
                AddView(view);
            }            

            m_currentView = view;
            m_currentView.Visible = true;

			//Change the Multi View Control Title Bar
            this.SetDesingerTitle(view.DesignerTitle);
            return true;
        }



        #region User Control Functionalities
        /// <summary>
        /// Handles the on Activate DesignerView operations
        /// </summary>
        /// <param name="view">The designerView to be activated</param>
        /// <returns></returns>
        private bool handleOnActivateDeActivate(IBMVSDesignerView view)
        {
            // Switching between designers requires both the designer activation event and the
            // window activation callback to succeed, and the second runs only if the first does.
            // Within one designer, only the view-change callback runs.
            if (
                (IBMVSDesignerManager.CurrentActiveDesigner != view.ParentDesigner)
                )
            {
                //If the view belongs to another designer, raise the event of the designerView being
                //changed.
                return ((view.ParentDesigner.OnDesignerActivation(view.ParentDesigner, IBMVSDesignerManager.CurrentActiveDesigner))
                 && (view.ParentDesigner.m_designer.OnWindowActivateCallBack(view, m_currentView)));
            }
            else
            {
                return view.ParentDesigner.m_designer.onDesViewChangeActivateCallBack(view, m_currentView);
            }

        }

        /// <summary>
        /// Add the designer view to the design view and keep it hidden.
        /// </summary>
        /// <param name="view">Designer view object</param>
        public void AddView(IBMVSDesignerView view)
        {
            // The editor becomes the owner of the view. The view is added hidden, and ShowView
            // makes it visible later.
            view.Dock = DockStyle.Fill;
            view.m_multiViewEditorOwner = this;            
            m_designView.Controls.Add(view);
            view.Visible = false;
        }
        #endregion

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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // MultiViewEditor
            // 
            this.Name = "MultiViewEditor";
        }
        #endregion




        #region IOleCommandTarget implementation

        /// <summary>
        /// Enables the command (button in toolbar or menu item)
        /// </summary>
        public int QueryStatus(ref Guid guidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {

            // Parameter validation
            if (prgCmds == null)
            {
                return(VSConstants.E_INVALIDARG);
            }
            // Local Variables

            Guid designerFacId = Guid.Empty;

            //handling for default commands.
            if (m_currentView != null && m_currentView.ParentDesigner != null)
            {
                // FactoryID must be a valid GUID string; otherwise this constructor throws.
                designerFacId = new Guid(m_currentView.ParentDesigner.FactoryID);
            }

            
            // The toolbar groups in this block need a connected input object. Commands gated on a
            // provider feature are shown but disabled when there is no DataConn or when the
            // feature is missing.
            if (m_currentView != null
                && m_currentView.ParentDesigner != null
                && m_currentView.ParentDesigner.InputObject != null
                && m_currentView.ParentDesigner.InputObject.Parent != null)
            {
                DataConn dataConn = null;
                if (this != null
                    && m_currentView != null
                    && m_currentView.ParentDesigner != null
                    && m_currentView.ParentDesigner.InputObject != null
                    && m_currentView.ParentDesigner.InputObject.Parent != null)
                        dataConn = m_currentView.ParentDesigner.InputObject.Parent as DataConn;

                if (guidCmdGroup == GuidList.guidXSRToolbarCommandSet && designerFacId == GuidList.guidXSRDesignerFactory)
                {
                    //always enbale this for now since the function will not be used for TOOLS level GUI based on feature support
                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                    return (VSConstants.S_OK);
                }

                if (guidCmdGroup == GuidList.guidViewToolbarCommandSet && designerFacId == GuidList.guidViewDesignerFactory)
                {
                    switch (prgCmds[0].cmdID)
                    {
                        case PkgCmdIDList.cmdidView:
                            //This is for the alter functionality, should always be true in current scenario though.
                            if (m_currentView.ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                            {
                                if (dataConn != null && dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.CatalogSupported))
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                                }
                                else
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                                }
                            }
                            else
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return (VSConstants.S_OK);
                        case PkgCmdIDList.cmdidViewExecuteSQL:
                            if (dataConn != null && dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.AlterView_SQL))
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            else
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            }
                            return (VSConstants.S_OK);
                        default:
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            return (VSConstants.S_OK);
                    }
                }

                if (guidCmdGroup == GuidList.guidTableToolbarCommandSet && designerFacId == GuidList.guidTableDesignerFactory)
                {
                    switch (prgCmds[0].cmdID)
                    {
                        case PkgCmdIDList.cmdidTableColumnView:
                            //This is for the alter functionality, should always be true in current scenario though.
                            if (m_currentView.ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                            {
                                if (dataConn != null && dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.CatalogSupported))
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                                }
                                else
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                                }
                            }
                            else
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return (VSConstants.S_OK);
                        case PkgCmdIDList.cmdidTablePrivileges:
                            if (dataConn != null && dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.Authorization))
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            else
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            }
                            return (VSConstants.S_OK);
                        default:
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            return (VSConstants.S_OK);
                    }
                }

                if (guidCmdGroup == GuidList.guidProcedureToolbarCommandSet && designerFacId == GuidList.guidProcedureDesignerFactory)
                {
                    switch (prgCmds[0].cmdID)
                    {
                        case PkgCmdIDList.cmdidProcedure:
                            //This is for the alter functionality, should always be true in current scenario though.
                            if (m_currentView.ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                            {
                                if (dataConn != null && dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.CatalogSupported))
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                                }
                                else
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                                }
                            }
                            else
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return (VSConstants.S_OK);
                        case PkgCmdIDList.cmdidProcedureStepInto:
                        {
                            //Get Debugger capability, call function to verify
                            bool visible = false, enabled = false;
                            CanStepInto( out visible, out enabled );

                            //Get the toolbar commands based on the QS
                            if ( visible )
                            {
                                if ( enabled )
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                                }
                                else
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                                }
                            }
                            else
                            {
                                // When the designer cannot debug, the command is hidden from both
                                // toolbars and context menus instead of being shown disabled.
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                            }
                            return ( VSConstants.S_OK );
                        }

                        case PkgCmdIDList.cmdidProcedureExecute:
                        {
                            //Get Execution capability, call function to verify
                            bool visible = false, enabled = false;
                            CanExecute( out visible, out enabled );

                            //Get the toolbar commands based on the QS
                            if ( visible )
                            {
                                if ( enabled )
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                                }
                                else
                                {
                                    prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                                }
                            }
                            else
                            {
                                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                            }
                            return ( VSConstants.S_OK );
                        }
                        default:
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            return (VSConstants.S_OK);
                    }
                }


            }

            if (guidCmdGroup == GuidList.guidOLEDBUDFToolbarCommandSet && designerFacId == GuidList.guidOEDBUDFDesignerFactory)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                return (VSConstants.S_OK);
            }

            if (guidCmdGroup == GuidList.guidWSFuncToolbarCommandSet && designerFacId == GuidList.guidWSUDFDesignerFactory)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                return (VSConstants.S_OK);
            }

            if (guidCmdGroup == GuidList.guidDWSToolbarCommandSet && designerFacId == GuidList.guidDWSDesignerFactory)
            {
                switch (prgCmds[0].cmdID)
                {
                    default:
                        prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                        return (VSConstants.S_OK);
                }
            }


            if (guidCmdGroup == GuidList.guidFunctionToolbarCommandSet && designerFacId == GuidList.guidFunctionDesignerFactory)
            {
                switch (prgCmds[0].cmdID)
                {
                    default:
                        prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                        return (VSConstants.S_OK);
                }
            }


            if (guidCmdGroup == GuidList.guidDataViewToolbarCommandSet && designerFacId == GuidList.guidDataViewDesignerFactory)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                return (VSConstants.S_OK);
            }
            if (guidCmdGroup == GuidList.guidScriptViewToolbarCommandSet && designerFacId == GuidList.guidScriptViewDesignerFactory)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                return (VSConstants.S_OK);
            }

            if (guidCmdGroup == GuidList.guidCmdConsoleToolbarCommandSet && designerFacId == GuidList.guidCmdConsoleDesignerFactory)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                return (VSConstants.S_OK);
            }

            //Ignore the Designer Factory ID. These toolbars will be inivible always.
            if (guidCmdGroup == GuidList.guidViewToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
            if (guidCmdGroup == GuidList.guidTableToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
            if (guidCmdGroup == GuidList.guidDataViewToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
            if (guidCmdGroup == GuidList.guidScriptViewToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
            if (guidCmdGroup == GuidList.guidCmdConsoleToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }

            if (guidCmdGroup == GuidList.guidProcedureToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
            if (guidCmdGroup == GuidList.guidWSFuncToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
            // These groups were already handled above, so these two checks are never reached.
            if (guidCmdGroup == GuidList.guidViewToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
            if (guidCmdGroup == GuidList.guidTableToolbarCommandSet)
            {
                prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                return (VSConstants.S_OK);
            }
       
            //standard commandSet
            if(guidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch(prgCmds[0].cmdID)
                {
                    case (uint)VSConstants.VSStd97CmdID.Copy:
                    case (uint)VSConstants.VSStd97CmdID.Cut: 
                    case (uint)VSConstants.VSStd97CmdID.Paste: 
                        // Clipboard commands are first offered to the focused control if it is a
                        // command target; otherwise they are reported as enabled.
                        Control currentAppFocus = Control.FromChildHandle(User32.GetFocus());
                        if(currentAppFocus != null && currentAppFocus is IOleCommandTarget)
                            return ((IOleCommandTarget)currentAppFocus).QueryStatus( ref guidCmdGroup,  cCmds,  prgCmds,  pCmdText);
                        else
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            return (VSConstants.S_OK);
                        }
                    case (uint)VSConstants.VSStd97CmdID.F1Help:                        
                        if(m_currentView != null 
                            && m_currentView.F1HelpKeyword != null 
                            && m_currentView.F1HelpKeyword != "")
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
                            return (VSConstants.S_OK);
                        }
                        // With no F1 keyword, help falls through to the other handlers.
                        break;
                }               
            }




            if (guidCmdGroup == VSConstants.VSStd2K)
            {
                switch ( prgCmds[0].cmdID )
                {
                    // The standard context-menu command is hidden, so the shell does not show its
                    // own menu over this editor's.
                    case (uint)VSConstants.VSStd2KCmdID.SHOWCONTEXTMENU:
                        prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_INVISIBLE | (uint)OLECMDF.OLECMDF_DEFHIDEONCTXTMENU;
                        return (VSConstants.S_OK);
                }
            }



            CodeView cView = m_codeView;
            // The focused, visible code view gets priority: its commands go to the code window's
            // command target.
            if (cView != null && cView.Visible && cView.HasFocus)
            {
                // has focus, pass true to delegate the call to codeView's QueryStatus and not multiview
                return cView.m_codeWindowCmdTarg.QueryStatus(ref guidCmdGroup, cCmds, prgCmds, pCmdText);
            }
            // When the code view does not have focus, the design view decides. If it is not a
            // command target, the command is reported as unsupported.
            IOleCommandTarget target = m_designView as IOleCommandTarget;
            if (target != null)
            {
                return target.QueryStatus(ref guidCmdGroup, cCmds, prgCmds, pCmdText);        
            }

            // If the command group or command ID are not supported them return
            // OLECMDERR_E_NOTSUPPORTED.
            return((int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED);        
        }
        #endregion

        #region ms's IServiceProvider implementation

        /// <summary>
        /// At this point in your editor you will return the appropriate pointer for the service ID.
        /// This includes the IVsMultiViewDocumentView service.
        /// </summary>
        /// <returns></returns>
        public int QueryService(ref System.Guid guidService, ref System.Guid riid, out System.IntPtr ppvObject)
        {
            int hr = VSConstants.S_OK;
            ppvObject = IntPtr.Zero;

            // codeWindowGuid must stay a valid GUID string, because it is parsed on every query.
            Guid codeWindowGuidParsed = new Guid(codeWindowGuid);

            // Breakpoint support is answered by the parent designer only if it implements the
            // interface; otherwise E_NOINTERFACE is returned instead of asking the shell.
            if (guidService == typeof(IBM.Data.Tools.Debugger.ISupportBreakpoints).GUID)
            {
                IBM.Data.Tools.Debugger.ISupportBreakpoints BreakMgrRef;
                BreakMgrRef = this.m_parentDesigner as IBM.Data.Tools.Debugger.ISupportBreakpoints;
                if (BreakMgrRef != null)
                {
                    ppvObject = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(BreakMgrRef);
                    return VSConstants.S_OK;
                }
                else
                {
                    return VSConstants.E_NOINTERFACE;
                }                
            }

            
            if ( guidService == codeWindowGuidParsed && m_codeView != null && m_codeView.m_vsCodeWindow!=null)
            {
                IntPtr pUnk = IntPtr.Zero;
                try
                {
                    // If we do not wrap this with a temp Iunknown pointer
                    //	the intellisense will not work because the releasing
                    //	of the interface, even though we are releasing the
                    //	wrapper in a finally, will still release the cached
                    //	interface pointer from the .NET runtime, causing the 
                    //	instance to go away.  This ups the ref count for the
                    //	duration of the query call so that we don't cause
                    //	shutdown issues
                    pUnk = Runtime.Marshal.GetIUnknownForObject(m_codeView.m_vsCodeWindow);
                    // The code window is wrapped in a temporary IUnknown so that the final Release
                    // drops only this call's reference and not the runtime's cached interface
                    // pointer; releasing that cached pointer would tear down the code window and
                    // stop IntelliSense.
                    hr = Runtime.Marshal.QueryInterface(pUnk, ref riid, out ppvObject);
                }
                finally
                {
                    if (pUnk != IntPtr.Zero)
                        Runtime.Marshal.Release(pUnk);
                }
                return hr;
            }

            // Any other service goes to the site provider, so SetSite must have been called first.
            hr = m_vsServiceProvider.QueryService(ref guidService, ref riid, out ppvObject);
            return hr;
        }

        #endregion


        #region IOleCommandTarget implementation

        /// <summary>
        /// Executes a specified command or displays help for a command.
        /// </summary>
        /// <param name="guidCmdGroup">Unique identifier of the command group; can be NULL to specify the standard group.</param>
        /// <param name="nCmdID">Command to be executed </param>
        /// <param name="nCmdexecopt">Values describe how the object should execute the command.</param>
        /// <param name="pvaIn">Pointer to a VARIANTARG structure containing input arguments.
        /// Can be NULL.</param>
        /// <param name="pvaOut">Pointer to a VARIANTARG structure to receive command output. 
        /// Can be NULL.</param>
        /// <returns>
        /// S_OK <br></br>
        /// E_FAIL <br></br>
        /// E_INVALIDARG <br></br>
        /// E_POINTER<br></br>
        /// OLE_E_PROMPTSAVECANCELLED<br></br>
        /// DV_E_LINDEX<br></br>
        /// OLECMDERR_E_NOTSUPPORTED<br></br>
        /// OLECMDERR_E_DISABLED<br></br>
        /// OLECMDERR_E_UNKNOWNGROUP
        /// </returns>
        public int Exec(ref System.Guid guidCmdGroup, uint nCmdID, uint nCmdexecopt, System.IntPtr pvaIn, System.IntPtr pvaOut)
        {
            Control currentAppFocus = null;

            if (guidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch (nCmdID)
                {
                    case (uint)VSConstants.VSStd97CmdID.Cut:
                        // Without a command target in focus, the cut, copy or paste falls back to
                        // sending the matching window message to the focused window.
                        currentAppFocus = Control.FromChildHandle(User32.GetFocus());
                        if (currentAppFocus != null && currentAppFocus is IOleCommandTarget)
                            return ((IOleCommandTarget)currentAppFocus).Exec(ref guidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

                        User32.SendMessage(User32.GetFocus(), (int)Msgs.WM_CUT, (IntPtr)0, (IntPtr)0);

                        return VSConstants.S_OK;
                    case (uint)VSConstants.VSStd97CmdID.Copy:
                        currentAppFocus = Control.FromChildHandle(User32.GetFocus());
                        if (currentAppFocus != null && currentAppFocus is IOleCommandTarget)
                            return ((IOleCommandTarget)currentAppFocus).Exec(ref guidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

                        User32.SendMessage(User32.GetFocus(), (int)Msgs.WM_COPY, (IntPtr)0, (IntPtr)0);
                        
                        return VSConstants.S_OK;
                    case (uint)VSConstants.VSStd97CmdID.Paste:
                        currentAppFocus = Control.FromChildHandle(User32.GetFocus());
                        if (currentAppFocus != null && currentAppFocus is IOleCommandTarget)
                            return ((IOleCommandTarget)currentAppFocus).Exec(ref guidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

                        User32.SendMessage(User32.GetFocus(), (int)Msgs.WM_PASTE, (IntPtr)0, (IntPtr)0);

                        return VSConstants.S_OK;

                    case (uint)VSConstants.VSStd97CmdID.F1Help:
                        if(m_currentView != null 
                            && m_currentView.F1HelpKeyword != null 
                            && m_currentView.F1HelpKeyword != "")
                        {
                            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword(m_currentView.F1HelpKeyword);                  
                            return VSConstants.S_OK;
                        }
                        break;

                    default:
                        break;
                }
            }

            if (guidCmdGroup == VSConstants.VSStd2K)
            {
                switch ( nCmdID )
                {
                    // Formatting commands prepare the code view and then return not-supported, so
                    // the shell's default formatting still runs.
                    case 2260:	//ECMD_FORMAT_SELECTION
				    case 2261:	//ECMD_FORMAT_DOCUMENT
                        CodeView cView= this.codeEditorLocator();
                        if(cView!=null)
                        {
                            cView.PrepareToShowServerExplorer();
                        }
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            CodeView m_cView = m_codeView;
            // Only a visible code view that has focus receives editor commands; otherwise they go
            // to the design view.
            if (m_cView != null && m_cView.Visible == true && m_cView.HasFocus == true)
            {
            
                   
                // has focus, pass true to delegate the call to codeWindow's Exec and not multiview
                if(m_cView!=null)
                    return ((IOleCommandTarget)m_cView).Exec(ref guidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

            }
            else
            {
                IOleCommandTarget target = m_designView as IOleCommandTarget;
                if (target != null)
                {
                    return target.Exec(ref guidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
                }
            }

            // We should never get to this point, but return the code not supported, none the less
            return (int)(Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED);
        }
        #endregion


        #region Implementation of IVsWindowPane


        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            m_vsServiceProvider = psp;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Translate keyboard accelerators to the existing ones.
        /// Integrate with Dev Shell.
        /// </summary>
        /// <param name="lpmsg">message</param>
        /// <returns></returns>
        public int TranslateAccelerator(MSG[] lpmsg)
        {
            // S_FALSE means the key was not handled, and the shell processes it itself.
            int hr = VSConstants.S_FALSE;

            //Test if the message is in this form
            switch (lpmsg[0].message)
            {
                case (int)Msgs.WM_KEYDOWN:
                case (int)Msgs.WM_SYSKEYDOWN:
                case (int)Msgs.WM_CHAR:
                case (int)Msgs.WM_SYSCHAR:
                    
                    System.Windows.Forms.Message m = new System.Windows.Forms.Message();
                    m.HWnd = lpmsg[0].hwnd;
                    m.Msg = (int)lpmsg[0].message;
                    m.LParam = lpmsg[0].lParam;
                    m.WParam = lpmsg[0].wParam;

                    // The focused pane gets the first chance at the key; WinForms preprocessing is
                    // tried only if the pane declines.
                    Control cc = Control.FromChildHandle(m.HWnd);
                    if (cc != null)
                    {
                        if (cc is IVsWindowPane)
                        {
                            hr = ((IVsWindowPane)cc).TranslateAccelerator(lpmsg);
                        }

                        if (hr == VSConstants.S_FALSE)
                        {
                            if (cc.PreProcessMessage(ref m))
                            {
                                hr = VSConstants.S_OK;
                            }
                        }
                    }
                    break;
            }
            return hr;
        }

        public int SaveViewState(Microsoft.VisualStudio.OLE.Interop.IStream pStream)
        {
            return VSConstants.S_OK;
        }
        
        public int LoadViewState(Microsoft.VisualStudio.OLE.Interop.IStream pStream)
        {
            return VSConstants.S_OK;
        }

        public int GetDefaultSize(Microsoft.VisualStudio.OLE.Interop.SIZE[] size)
        {
            if (size.Length >= 1)
            {
                size[0].cx = this.Size.Width;
                size[0].cy = this.Size.Height;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Create the editor window
        /// </summary>
        /// <param name="hwndParent">Window handle of the parent window</param>
        /// <param name="x">Requested x position.</param>
        /// <param name="y">Requested y position.</param>
        /// <param name="cx">Requested width.</param>
        /// <param name="cy">Requested height.</param>
        /// <param name="hwnd">Created window's handle</param>
        /// <returns></returns>
        public int CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
        {
            User32.SetParent(this.Handle, hwndParent);
            hwnd = this.Handle;
            // The size is computed as cx minus x and cy minus y, so the shell is treated as
            // passing corner coordinates and not a width and height.
            this.Size = new System.Drawing.Size(cx - x, cy - y);

			// our multi view editor supports the IVsUserContext so we can track changes to which view is active.
            ServiceProvider sp = new ServiceProvider(
                m_vsServiceProvider);
			// create a new user context
            IVsMonitorUserContext userContextService = (IVsMonitorUserContext)sp.GetService(typeof(SVsMonitorUserContext));
            // A user context is created and registered as the shell selection context, so F1 help
            // follows this editor. Its cookie is released in ClosePane.
            userContextService.CreateEmptyContext(out m_vsUserContext);
            // add this instance as an update listener so we can pick up changes to the context
            m_vsUserContext.AdviseUpdate(this, out contextCookie);

            // now notify the selection mgr that the editor (us) are the current context 
            // this will cause our user context to be active.
            IVsTrackSelectionEx selection = (IVsTrackSelectionEx)sp.GetService(typeof(SVsTrackSelectionEx));
            selection.OnElementValueChange((uint)VSConstants.VSSELELEMID.SEID_UserContext, 0, m_vsUserContext);

            return VSConstants.S_OK;
        }

        public int ClosePane()
        {
            CodeView cView = m_codeView;
            if (cView != null)
                ((IVsWindowPane)cView).ClosePane();

            if (m_vsUserContext != null)
            {
                m_vsUserContext.UnadviseUpdate(contextCookie);
                m_vsUserContext = null;
            }

            Dispose(true);
            return VSConstants.S_OK;
        }

        public int Close()
        {
            m_parentDesigner.m_designer.OnWindowBeingClosed();
            return VSConstants.S_OK;
        }

        #endregion


        #region Implementation of IVsPersistDocData
        public int GetGuidEditorType(out Guid pClassID)
        {
            pClassID = Guid.Empty;
            return VSConstants.S_OK;
        }

        public int IsDocDataDirty(out int pfDirty)
        {
            // We always want to set the user Context as
            // dirty so that Designers respond correctly to
            // Updates / Multiple windows. Call SetDirty 
            // on WindowFrame instead of the user context
            // if VS BUG is fixed.
            if (m_vsUserContext != null)
            {
                m_vsUserContext.SetDirty(-1);
            }

            if (m_parentDesigner != null)
            {
                // The toolbar state is refreshed as a side effect of each dirty query.
                m_parentDesigner.CheckToolbarState();
                pfDirty = m_parentDesigner.IsDesignerDirty();
            }
            else
            {
                pfDirty = 0;
            }
            return VSConstants.S_OK;
        }

        public int IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 0;
            return VSConstants.S_OK;
        }

        public int LoadDocData(string pszMkDocument)
        {
            int iBreakLinesHigh = 0;

            /*
            get the dte object . 
            get the dte.debugger
            get the debugger.breakpoints
            check if the breakpoint.filename == this.filename
              get the breakpoint.line if this.line <breakpoint.line
              then, this.line = breakpoint.line

            */

            EnvDTE._DTE dte = ServiceProviderHelper.GetService<EnvDTE._DTE>( m_vsServiceProvider );

            EnvDTE.Breakpoints breakpoints = dte.Debugger.Breakpoints;
            if ( breakpoints != null )
            {
                foreach ( EnvDTE.Breakpoint breakpoint in breakpoints )
                {
                    // Only data-location breakpoints in the IBM SQL language whose file equals
                    // this document moniker count, and only the largest line number is kept.
                    if ( breakpoint.Language.Equals( "IBM SQL" ) 
                        && breakpoint.LocationType.Equals(EnvDTE.dbgBreakpointLocationType.dbgBreakpointLocationTypeData) 
                        && pszMkDocument.Equals( breakpoint.File ) 
                        && iBreakLinesHigh < breakpoint.FileLine )
                    {
                        iBreakLinesHigh = breakpoint.FileLine;
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            // The buffer starts with one newline per line up to the highest matching breakpoint
            // line, so restored breakpoints land on lines that exist. For example, breakpoints on
            // lines 4 and 9 of this document give nine newline characters. With no matching
            // breakpoints the buffer starts empty.
            sb.Append( '\n', iBreakLinesHigh );
            CreateTextBuffer( sb.ToString() );
            // The editor is registered as its own document data, and it takes the text editor's
            // command UI and key bindings, so editor commands and keys reach this window.
            m_editorFrame.SetProperty(
                    (int)__VSFPROPID.VSFPROPID_DocData,
                    new Runtime.UnknownWrapper(this));
            m_editorFrame.SetGuidProperty((int)__VSFPROPID.VSFPROPID_CmdUIGuid, ref GuidList.guidCmdUI_TextEditor);
            m_editorFrame.SetGuidProperty((int)__VSFPROPID.VSFPROPID_InheritKeyBindings, ref GuidList.guidCmdUI_TextEditor);

            return VSConstants.S_OK;
        }


        public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }


        public int ReloadDocData(uint grfFlags)
        {
            return VSConstants.S_OK;
        }

        public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            return VSConstants.S_OK;
        }

        public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            // SaveDocData reads m_currentView before its null check, so m_currentView must be set
            // before a save. Only script designers take part in saving; others report success with
            // no action.
            IBMVSScriptDesigner designer = m_currentView.ParentDesigner as IBMVSScriptDesigner;
            pbstrMkDocumentNew = "";
            pfSaveCanceled = 0;

            int fDirty = 0;

            if (designer == null)
            {
                return VSConstants.S_OK;
            }

            // fire the event's pre-save callback
            designer.CallTheBeforeSaveEventHandler();

            //If the document data is not Dirty, no need to save.
            this.IsDocDataDirty(out fDirty);
            if (fDirty == 0)
            {
                return VSConstants.S_OK;
            }


            if (m_currentView == null) 
                return VSConstants.S_OK; 


            //Check for null pointer
            if (designer == null)
            {
                return VSConstants.S_OK;                
            }

            //Send the event announcing that the file is being saved
            IBMVSScriptEventArgs args = designer.FileSaveMenuActionCallBack();
            if (args.Cancel)
            {
                pfSaveCanceled = 1;
                // A return value of 1 signals a cancelled save to the caller, together with
                // pfSaveCanceled.
                return 1; // 1 will show up in res of SolutionExplorer.ExecCommand.
            }

            return VSConstants.S_OK;
        }

        public int SetUntitledDocPath(string pszDocDataPath)
        {
            return VSConstants.S_OK;
        }


        #endregion



        #region MultiViewEditor Specific

        #region Helper Functions

        private CodeView CreateTheCoreTextEditorWidget()
        {
            CodeView txtedit = new CodeView();
            txtedit.m_mvEditor = this;            
            // Every code view starts with the editor's default text buffer.
            txtedit.m_vsTextLines = m_defaultVSTextLines;
            // The static counter gives each code view a unique control name across all editors.
            txtedit.Name = "CodeView" + m_cd++;
            txtedit.Dock = DockStyle.Fill;
            txtedit.Visible = true;            
            return txtedit;
        }
        #endregion



        #region Integration with DesignView

        #region Integration with DesignView(Scripts)
        //Setting up the Designer View will be called when OLedbScriptViewDesigner or DB2scripDesigner  initializes
        private void internalDesViewSetUp()
        {
            //add the parent(s) designers of the designerView. The parent(s) designer sends events(such as save etc) to the View.
            //EditorFactory.Designer difference of is only between them in that one is IBMVSDesigner and other is IBMVSScriptDesigner
            //IBMVSScriptDesigner exists only for DB2toolee
            

            if (m_editorFactory.m_designer.m_designer.m_listOfDesignerViews != null)
            {
                foreach (IBMVSDesignerView scriptDesSubView in m_editorFactory.m_designer.m_designer.m_listOfDesignerViews)
                {
                    ScriptCodeEditorView desSubView = scriptDesSubView as ScriptCodeEditorView;
                    if (desSubView != null)
                    {
                        handleTheCodeEditor(desSubView);
                    }
                    // Every view, whether or not it is a code editor view, is added to this editor
                    // hidden; internal views are added after the public ones.
                    this.AddView(scriptDesSubView);

                }
            }

            foreach (IBMVSDesignerView scriptDesSubView in m_editorFactory.m_designer.m_designer.m_listOfInternalDesignerViews)
            {
                ScriptCodeEditorView desSubView = scriptDesSubView as ScriptCodeEditorView;
                if (desSubView != null)
                {
                    handleTheCodeEditor(desSubView);
                }
                this.AddView(scriptDesSubView);
            }

        }

        //Function to create code editors out of IBMVSIDECodeeditors and to attach the intellisense wrapper to the code editors
        private void handleTheCodeEditor(ScriptCodeEditorView vw)
        {
            foreach (IBMVSIDECodeEditor IDECodeEditor in vw.m_listOfCodeEditors)
            {
                CodeView codeEditor = CreateTheCoreTextEditorWidget();
                // Each IDE code editor placeholder is bound to a new code view. Only the first
                // code view per name goes into the lookup.
                IDECodeEditor.m_IDECodeEditor = codeEditor;
                //Set the title of the code editor -- is used for tab Name display
                codeEditor.TitleCaption = IDECodeEditor.TitleCaption;
                //Replace the IDE Code editor with the Code Editor
                vw.ReplaceSection(IDECodeEditor, codeEditor);
                // fill list with the current code editors
                if (!vw.ListOfTextCodeEditor.ContainsKey(IDECodeEditor.Name))
                {
                    vw.ListOfTextCodeEditor.Add(IDECodeEditor.Name, codeEditor);
                }
                //Set IntelliSense connection key
                SetIntellisenseConnectionName(m_parentDesigner.DataConnectionXML, codeEditor);
            }
        }

        internal void SetIntellisenseConnectionName(string connXml, CodeView cw)
        {
            //See if we are in an IntelliSense capable connection where the connection is established.
            if (connXml != null && connXml.Length > 0)
            {
                //Load it to a new doc so that we can fetch the connection name
                XmlDocument doc = new XmlDocument();
                // External resolution is turned off, so the connection XML cannot pull in outside
                // entities.
                doc.XmlResolver = null;
                doc.LoadXml(connXml);
                XmlNode ConnNode = doc.SelectSingleNode("DATACONNECTION");
                string connName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetXmlAttribute(ConnNode, ".", "DBCONNNAME");
                //If a new connection key has been returned, use it.
                cw.SetIntelliSenseConnectionName(connName);
            }
        }

        #endregion
        #endregion

        #region IVsMultiViewDocumentView Members

        /// <summary>
        /// The shell calls this method when a logical view has been activated, so that 
        /// the document view can set the appropriate physical view.
        /// </summary>
        /// <param name="rguidLogicalView">A unique identifier of the logical view to activate.</param>
        /// <returns>HRESULT</returns>
        public int ActivateLogicalView(ref System.Guid rguidLogicalView)
        {
			// our multi view editor supports the IVsUserContext so we can track changes to which view is active.
			// it is very important to set the window frame as "dirty" every time the active view changes  
			// in order to allow the host (VS) to update any UI elements that are listening for user context changes.
			// this issue would be hit when trying to change the active view while the shared dialog pad has focus.
			// Note this should be safe to call when our user context is invalid (i.e. the views haven't been created)
            if (m_vsUserContext != null)
            {
                // Clear the user context. This will cause
                // UpdateUserContext to be called.
                m_vsUserContext.SetDirty(-1);
            }

            #region Intitialization of control  -- this is because we are lazy loading

            //Initialize the Design View
            if (m_designView == null)
            {
                //Instantiate the design (LST) view
                m_designView = new DesignView(this);
                m_designView.Name = "DesignView";
                m_designView.Dock = DockStyle.Fill;
                m_designView.TabIndex = 0;

                internalDesViewSetUp();

                //Add the Design view to the controls collection
                //Add the Design view to the editor
                this.Controls.Add(m_designView);
            }
            #endregion Initialization of control

            Trace.WriteLine("ActivateLogicalView called " + rguidLogicalView.ToString());
            
            //Get the designer factory from the singleton class
            IBMVSDesignerView view = m_editorFactory.m_designer.CurrentActiveView;
            
            // With no active view there is nothing to show, so the call still reports success.
            if (view == null)
            {
                return VSConstants.S_OK;
            }

            if (rguidLogicalView.Equals(GuidList.guidDesignView))
            {
                //Call the function to bring the active page and pass the Active designerView
                ShowView(view);

                Guid GuidProp = new Guid(m_parentDesigner.FactoryID);
                Guid guidEditorType = GuidProp;
                // The command UI GUID follows the designer factory, so the toolbars matching
                // QueryStatus appear. This uses the field m_windowFrame, which is non-null only
                // after m_editorFrame has been read.
                return m_windowFrame.SetGuidProperty((int)__VSFPROPID.VSFPROPID_CmdUIGuid, ref guidEditorType);
            }
            // Only the design logical view is supported.
            return VSConstants.E_UNEXPECTED;
        }

        /// <summary>
        /// The shell calls this method to get the ID of the current logical view.
        /// </summary>
        /// <param name="pguidLogicalView">The GUID of the currently displayed view.</param>
        /// <returns>HRESULT</returns>
        public int GetActiveLogicalView(out System.Guid pguidLogicalView)
        {
            Trace.WriteLine("GetActiveLogicalView called");
            pguidLogicalView = System.Guid.Empty;

            if (m_designView != null && m_designView.Visible == true)
            {
                pguidLogicalView = GuidList.guidDesignView;
            }        
            else
            {
                // When the design view is hidden, the primary view is reported.
                pguidLogicalView = VSConstants.LOGVIEWID_Primary;
            }
            return VSConstants.S_OK;
        }


        /// <summary>
        /// The shell calls this method to determine whether a view is active.
        /// </summary>
        /// <param name="rguidLogicalView">The GUID of the view to test</param>
        /// <param name="pIsActive">A flag that indicates if the specified view is active.</param>
        /// <returns>HRESULT</returns>
        public int IsLogicalViewActive(ref System.Guid rguidLogicalView, out int pIsActive)
        {
            Trace.WriteLine("IsLogicalViewActive called");
            if (rguidLogicalView.Equals(GuidList.guidDesignView) && m_designView != null && m_designView.Visible == true)
            {
                pIsActive = 1;
            }
            else
            {
                pIsActive = 0;
            }
            return VSConstants.S_OK;
        }

        #endregion
        #endregion

        #region Editor IVsWindowFrameNotify members




        public int OnDockableChange(int fDockable)
        {
            return VSConstants.S_OK;
        }

        /// <summary> 
        /// This notification is sent when the moving of the frame begins or ends
        /// </summary>
        /// <returns></returns>
        public int OnMove()
        {
            return VSConstants.S_OK;
        }

        /// <summary> 
        /// This notification is sent when the window is shown or hidden
        /// </summary>
        /// <param name="fShow"></param>
        /// <returns></returns>
        public int OnShow(int fShow)
        {
            int fShow1 = fShow;
            switch (fShow1)
            {
                    //If window is closed
                case (int)__FRAMESHOW.FRAMESHOW_WinClosed:

                    if (CurrentView == null)
                        return VSConstants.S_OK;
                    //Need to do handshaking here.
                    CurrentView.ParentDesigner.m_designer.OnWindowBeingClosed();
                    break;

                    //Window shown, activated.
                case (int)__FRAMESHOW.FRAMESHOW_WinShown:
                    //Show active view, pass IsActive condition to true
                    showView();
                    // Showing or restoring the window makes this editor's designer the globally
                    // active one after its view is shown.
                    IBMVSDesignerManager.CurrentActiveDesigner = this.m_parentDesigner;
                    break;
                    //Window hidden
                case (int)__FRAMESHOW.FRAMESHOW_WinHidden:
                    hideView();
                    break;
                    //Window restored
                case (int)__FRAMESHOW.FRAMESHOW_WinRestored:                    
                    showView();
                    IBMVSDesignerManager.CurrentActiveDesigner = this.m_parentDesigner;
                    break;
                    //Window sliding out of autohide or about to be hidden
                case (int)__FRAMESHOW.FRAMESHOW_AutoHideSlideBegin:
                case (int)__FRAMESHOW2.FRAMESHOW_BeforeWinHidden:
                    break;
            }
            return VSConstants.S_OK;
        }

        /// <summary> this notification is sent when the window is resized
        ///
        /// </summary>
        /// <returns></returns>
        public int OnSize()
        {
            return VSConstants.S_OK;
        }

        public int OnClose(ref uint pgrfSaveOptions)
        {
            return VSConstants.S_OK;
        }

        #endregion

        #region Implementation of IVsUserContextUpdate
        public int UpdateUserContext(IVsUserContext pCtx, uint unused)
        {
            if (pCtx == null)
            {
                // null context is not valid
                return VSConstants.S_FALSE;
            }

			// cache this new context so that we can add / remove attributes.
            m_vsUserContext = pCtx; 

			// always scrap the old context.  It's possible that its still around due to a task still running
			// (i.e. dev shell still doing something).
            pCtx.RemoveAttribute(null, null);

			// always update with the current designer's help keyword option if we have one.
			pCtx.AddAttribute(
				VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1,
				"KEYWORD", m_currentView.F1HelpKeyword);	

            // return S_OK
            return VSConstants.S_OK;
        }
        #endregion

        #region IVsTextBufferProvider Members

        int IVsTextBufferProvider.GetTextBuffer(out IVsTextLines ppTextBuffer)
        {
            CodeView cView = m_codeView;
            // Before any code view exists, the buffer created in LoadDocData is handed out.
            if (cView == null)
            {
                Trace.WriteLine("GetTextBuffer is called - NULL");
                ppTextBuffer = m_defaultVSTextLines;                    
            }
            else
            {
                Trace.WriteLine("GetTextBuffer is called - NOT NULL");
                ppTextBuffer = cView.m_vsTextLines;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Lock the text buffer of the code view
        /// </summary>
        /// <param name="fLock"></param>
        /// <returns></returns>
        int IVsTextBufferProvider.LockTextBuffer(int fLock)
        {
            CodeView cView = m_codeView;
            if (cView != null)
                cView.m_vsTextLines.LockBufferEx((uint)fLock);
            return VSConstants.S_OK;
        }

        int IVsTextBufferProvider.SetTextBuffer(IVsTextLines pTextBuffer)
        {
            return VSConstants.E_NOTIMPL;
        }
        #endregion

        #region Script View Commands

        public void StepInto()
        {
            IDebuggable debObj = m_parentDesigner as IDebuggable;
            
            if (debObj != null)
                debObj.LaunchDebugger();
        }

        public void Execute()
        {
            IBM.Data.Tools.Utilities.Common.IExecutable executeObj = m_parentDesigner as IBM.Data.Tools.Utilities.Common.IExecutable;

            if (executeObj != null)
                executeObj.Execute();
        }

        public void CanExecute( out bool visible, out bool enabled )
        {
            visible = false;
            enabled = false;

            IBM.Data.Tools.Utilities.Common.IExecutable executeObj = m_parentDesigner as IBM.Data.Tools.Utilities.Common.IExecutable;

            if ( executeObj != null )
                executeObj.QueryStatusExecute( out visible, out enabled );
        }

        public void CanStepInto( out bool visible, out bool enabled )
        {
            visible = false;
            enabled = false;

            IDebuggable debugObj = m_parentDesigner as IDebuggable;

            if ( debugObj != null )
                debugObj.QueryStatusDebug( out visible, out enabled );
        }


        #endregion


        #endregion MultiViewEditor Specific members

        internal void SetLanguageService(Guid languageServiceGuid)
        {
            if (m_defaultVSTextLines != null)
                m_defaultVSTextLines.SetLanguageServiceID(ref languageServiceGuid);
        }

        #region ValidateSQL commands

        private bool CanValidateSQL()
        {
            bool fRetVal = false;
            if (m_codeView != null)
            {
                string sSelectedText = m_codeView.GetSelectedText();
                fRetVal = (sSelectedText != null && sSelectedText.Length > 0);
            }
            return fRetVal;
        }

        private void ValidateSQL()
        {
            if (m_codeView != null)
            {
                string sSelectedText = m_codeView.GetSelectedText();
                if (sSelectedText != null && sSelectedText.Length > 0)
                    IBMVSScriptDesigner.ValidateSQL(sSelectedText);
            }
        }

        #endregion

        #region RunQueryBuilder

        private bool CanRunQueryBuilder()
        {
            bool fRetVal = false;
            if (m_codeView != null)
            {
                // The query builder is offered whenever a code view exists, even with no
                // selection.
                fRetVal = true;
            }
            return fRetVal;
        }

        private void RunQueryBuilder()
        {
            // Any failure in the query builder leaves the editor text unchanged.
            try
            {
                if (m_codeView != null)
                {
                    string sSelectedText = m_codeView.GetSelectedText();
                    string sQuery = runQBuilder(sSelectedText);
                    m_codeView.ReplaceSelectedText(sQuery);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Document Events

        /// <summary>
        /// Opens the Query Designer with the SQL in its SQL pane; when the Query Designer's document
        /// closes, its SQL comes back into the editor (DocumentEvents_DocumentClosing).
        /// </summary>
        internal string runQBuilder(string sql)
        {
            EnvDTE._DTE dte = IBMVSDesignerImp.m_applicationObject;
            if (dte == null && IBMDesFMPkg.Instance != null)
                dte = IBMDesFMPkg.Instance.m_dteObject;
            if (dte == null)
                return sql;
            dte.ExecuteCommand("Data.NewQuery", "");
            xd = dte.ActiveDocument;
            if (xd == null)
                return sql;
            _documentEvents = dte.Events.get_DocumentEvents(xd);
            _documentEvents.DocumentClosing += new EnvDTE._dispDocumentEvents_DocumentClosingEventHandler(DocumentEvents_DocumentClosing);
            int mainWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle.ToInt32();
            int sqlEditHandle;
            Win32Window.HwndGet(xd.ActiveWindow.Caption, mainWindow, out sqlEditHandle, sql == null ? "" : sql);
            validHandle = sqlEditHandle;
            return sql;
        }

        private void DocumentEvents_DocumentClosing( EnvDTE.Document Document )
        {
            string searchText = null;
            // Text captured from the tracked window replaces the current selection before the
            // document closes, and the handle is always cleared afterwards.
            searchText = Win32Window.GetWindowsText(this.validHandle);
            
            if(searchText != null && searchText.Trim().Length > 0)
            {
                try
                {
                    CodeView cView = m_codeView;
                    if (cView != null )
                    {
                        cView.GetSelectedText();
			            cView.ReplaceSelectedText(searchText);
                    }
                }
                catch
                {
                }
            }            
            this.validHandle = 0;
        }


        #endregion

        #region private variables

        internal IVsWindowFrame m_windowFrame;
        private IVsUserContext m_vsUserContext;	//our DS user context that we create (we return this)
        private uint contextCookie;

        #endregion
        public IOleServiceProvider m_vsServiceProvider;
        internal DesignView m_designView;
        internal EditorFactory m_editorFactory;	//owning editor factory
        internal IBMVSDesigner m_parentDesigner;
        
        public int validHandle;
        private EnvDTE.Document xd;
        
        private IVsTextLines m_defaultVSTextLines = null;
        private EnvDTE.DocumentEvents _documentEvents;

        private CodeView m_mainCodeView = null;

        //These are used to check the active ddl or ddl that has requested the action, like saving,deactovating..
        //This member will be needed when different ddls share the same Designer Factory.
        private IBMVSDesignerView m_currentView;
    }
}
