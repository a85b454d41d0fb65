// Stand-in for the package framework's Package class (Microsoft.VisualStudio.Shell): the base of a
// Visual Studio package. The shell sites it (IVsPackage.SetSite), which runs Initialize; it answers
// GetService from the services added to it and from the shell's, routes the shell's commands to its
// OleMenuCommandService and makes its tool windows through the shell.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
    public abstract class Package : IVsPackage, Microsoft.VisualStudio.OLE.Interop.IServiceProvider, IOleCommandTarget,
        IServiceContainer, System.IServiceProvider, IDisposable
    {
        private ServiceProvider site;
        private OleMenuCommandService commandService;
        // The services added to the package: an object, or the ServiceCreatorCallback that makes it.
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        // Cookies of the services proffered to the shell (AddService with promote).
        private readonly Dictionary<Type, uint> proffered = new Dictionary<Type, uint>();
        private readonly Dictionary<KeyValuePair<Type, int>, ToolWindowPane> toolWindows = new Dictionary<KeyValuePair<Type, int>, ToolWindowPane>();
        private readonly List<uint> editorCookies = new List<uint>();
        private readonly List<uint> projectCookies = new List<uint>();

        protected Package()
        {
        }

        /// <summary>
        /// Asks the shell (the site of the first package sited) for a service.
        /// </summary>
        public static object GetGlobalService(Type serviceType)
        {
            ServiceProvider global = ServiceProvider.GlobalProvider;
            return global == null ? null : global.GetService(serviceType);
        }

        /// <summary>
        /// Called once the package is sited. The framework itself needs nothing here: services are
        /// proffered as they are added and the command service is made when first asked for.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// True once the package has been closed.
        /// </summary>
        protected bool Zombied { get; private set; }

        protected virtual object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (serviceType == typeof(IServiceContainer))
            {
                return this;
            }
            object service;
            if (this.services.TryGetValue(serviceType, out service))
            {
                ServiceCreatorCallback callback = service as ServiceCreatorCallback;
                if (callback != null)
                {
                    service = callback(this, serviceType);
                    if (service != null)
                    {
                        this.services[serviceType] = service;
                    }
                }
                return service;
            }
            if (serviceType == typeof(IMenuCommandService) || serviceType == typeof(OleMenuCommandService))
            {
                if (this.commandService == null)
                {
                    this.commandService = new OleMenuCommandService(this);
                }
                return this.commandService;
            }
            return this.site == null ? null : this.site.GetService(serviceType);
        }

        /// <summary>
        /// The shell asks the package for an automation object by name; null when it has none.
        /// </summary>
        protected virtual object GetAutomationObject(string name)
        {
            return null;
        }

        public ToolWindowPane FindToolWindow(Type toolWindowType, int id, bool create)
        {
            ToolWindowPane pane;
            if (this.toolWindows.TryGetValue(new KeyValuePair<Type, int>(toolWindowType, id), out pane))
            {
                return pane;
            }
            return create ? CreateToolWindow(toolWindowType, id) : null;
        }

        /// <summary>
        /// Makes the pane and has the shell make its frame; the pane's type GUID is its
        /// persistence slot.
        /// </summary>
        public ToolWindowPane CreateToolWindow(Type toolWindowType, int id)
        {
            if (toolWindowType == null)
            {
                throw new ArgumentNullException("toolWindowType");
            }
            if (id < 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }
            IVsUIShell uiShell = GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (uiShell == null)
            {
                throw new InvalidOperationException("The shell offers no SVsUIShell to make tool windows.");
            }
            ToolWindowPane pane = (ToolWindowPane)Activator.CreateInstance(toolWindowType);
            Guid clsid = Guid.Empty;
            Guid slot = toolWindowType.GUID;
            Guid autoActivate = Guid.Empty;
            uint flags = (uint)__VSCREATETOOLWIN.CTW_fInitNew;
            if (id > 0)
            {
                flags |= (uint)__VSCREATETOOLWIN.CTW_fMultiInstance;
            }
            IVsWindowFrame frame;
            ErrorHandler.ThrowOnFailure(uiShell.CreateToolWindow(flags, (uint)id, pane, ref clsid, ref slot, ref autoActivate,
                null, pane.Caption, new int[1], out frame));
            pane.Frame = frame;
            if (pane.BitmapResourceID != 0)
            {
                ErrorHandler.ThrowOnFailure(frame.SetProperty((int)__VSFPROPID.VSFPROPID_BitmapResource, pane.BitmapResourceID));
                ErrorHandler.ThrowOnFailure(frame.SetProperty((int)__VSFPROPID.VSFPROPID_BitmapIndex, pane.BitmapIndex));
            }
            this.toolWindows[new KeyValuePair<Type, int>(toolWindowType, id)] = pane;
            pane.OnToolWindowCreated();
            return pane;
        }

        protected void RegisterEditorFactory(IVsEditorFactory factory)
        {
            IVsRegisterEditors registry = GetService(typeof(SVsRegisterEditors)) as IVsRegisterEditors;
            if (registry == null)
            {
                throw new InvalidOperationException("The shell offers no SVsRegisterEditors.");
            }
            Guid editor = factory.GetType().GUID;
            uint cookie;
            ErrorHandler.ThrowOnFailure(registry.RegisterEditor(ref editor, factory, out cookie));
            this.editorCookies.Add(cookie);
        }

        protected void RegisterProjectFactory(IVsProjectFactory factory)
        {
            IVsRegisterProjectTypes registry = GetService(typeof(SVsRegisterProjectTypes)) as IVsRegisterProjectTypes;
            if (registry == null)
            {
                throw new InvalidOperationException("The shell offers no SVsRegisterProjectTypes.");
            }
            Guid projectType = factory.GetType().GUID;
            uint cookie;
            ErrorHandler.ThrowOnFailure(registry.RegisterProjectType(ref projectType, factory, out cookie));
            this.projectCookies.Add(cookie);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            Zombied = true;
            foreach (Type serviceType in new List<Type>(this.proffered.Keys))
            {
                RemoveService(serviceType, true);
            }
            IVsRegisterEditors editors = GetService(typeof(SVsRegisterEditors)) as IVsRegisterEditors;
            foreach (uint cookie in this.editorCookies)
            {
                editors?.UnregisterEditor(cookie);
            }
            this.editorCookies.Clear();
            IVsRegisterProjectTypes projectTypes = GetService(typeof(SVsRegisterProjectTypes)) as IVsRegisterProjectTypes;
            foreach (uint cookie in this.projectCookies)
            {
                projectTypes?.UnregisterProjectType(cookie);
            }
            this.projectCookies.Clear();
            foreach (ToolWindowPane pane in this.toolWindows.Values)
            {
                ((IVsWindowPane)pane).ClosePane();
            }
            this.toolWindows.Clear();
            if (this.commandService != null)
            {
                this.commandService.Dispose();
                this.commandService = null;
            }
            this.services.Clear();
            if (this.site != null)
            {
                this.site.Dispose();
                this.site = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        object System.IServiceProvider.GetService(Type serviceType)
        {
            return GetService(serviceType);
        }

        #region IVsPackage

        int IVsPackage.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            if (psp == null)
            {
                Dispose(true);
                return VSConstants.S_OK;
            }
            if (this.site != null)
            {
                return VSConstants.E_UNEXPECTED;
            }
            this.site = new ServiceProvider(psp);
            if (ServiceProvider.GlobalProvider == null)
            {
                ServiceProvider.GlobalProvider = new ServiceProvider(psp);
            }
            Initialize();
            return VSConstants.S_OK;
        }

        int IVsPackage.QueryClose(out int pfCanClose)
        {
            pfCanClose = 1;
            return VSConstants.S_OK;
        }

        int IVsPackage.Close()
        {
            Dispose(true);
            return VSConstants.S_OK;
        }

        int IVsPackage.GetAutomationObject(string pszPropName, out object ppDisp)
        {
            ppDisp = GetAutomationObject(pszPropName);
            return ppDisp == null ? VSConstants.E_NOTIMPL : VSConstants.S_OK;
        }

        /// <summary>
        /// The shell asks for a tool window by its persistence slot: the GUID of one of the pane
        /// types that the package's ProvideToolWindow attributes name.
        /// </summary>
        int IVsPackage.CreateTool(ref Guid rguidPersistenceSlot)
        {
            foreach (ProvideToolWindowAttribute tool in GetType().GetCustomAttributes(typeof(ProvideToolWindowAttribute), true))
            {
                if (tool.ToolType.GUID == rguidPersistenceSlot)
                {
                    FindToolWindow(tool.ToolType, 0, true);
                    return VSConstants.S_OK;
                }
            }
            return VSConstants.E_FAIL;
        }

        /// <summary>
        /// grfFlags is ignored in this stub, unlike the library's Package, which raises its
        /// ToolboxInitialized or ToolboxUpgraded event for the toolbox reset flags.
        /// </summary>
        int IVsPackage.ResetDefaults(uint grfFlags)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// This stub always answers E_NOTIMPL, so no options page comes from it, unlike the
        /// library's Package, which fills the page with the window of the matching DialogPage.
        /// </summary>
        int IVsPackage.GetPropertyPage(ref Guid rguidPage, VSPROPSHEETPAGE[] ppage)
        {
            return VSConstants.E_NOTIMPL;
        }

        #endregion

        #region IServiceProvider (COM): the services proffered to the shell

        int Microsoft.VisualStudio.OLE.Interop.IServiceProvider.QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            foreach (Type serviceType in new List<Type>(this.services.Keys))
            {
                // A type with no GUID of its own (Mono gives it the empty one) is no COM service.
                if (serviceType.GUID != guidService || guidService == Guid.Empty)
                {
                    continue;
                }
                object service = GetService(serviceType);
                if (service == null)
                {
                    return VSConstants.E_FAIL;
                }
                IntPtr unknown = Marshal.GetIUnknownForObject(service);
                if (riid == VSConstants.IID_IUnknown)
                {
                    ppvObject = unknown;
                    return VSConstants.S_OK;
                }
                try
                {
                    return Marshal.QueryInterface(unknown, ref riid, out ppvObject);
                }
                finally
                {
                    Marshal.Release(unknown);
                }
            }
            return VSConstants.E_NOINTERFACE;
        }

        #endregion

        #region IOleCommandTarget: the shell's commands go to the package's command service

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            IOleCommandTarget target = GetService(typeof(IMenuCommandService)) as IOleCommandTarget;
            return target == null ? (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP : target.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }

        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            IOleCommandTarget target = GetService(typeof(IMenuCommandService)) as IOleCommandTarget;
            return target == null ? (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP : target.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }

        #endregion

        #region IServiceContainer

        void IServiceContainer.AddService(Type serviceType, object serviceInstance)
        {
            AddService(serviceType, serviceInstance, false);
        }

        void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote)
        {
            AddService(serviceType, serviceInstance, promote);
        }

        void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            AddService(serviceType, callback, false);
        }

        void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            AddService(serviceType, callback, promote);
        }

        void IServiceContainer.RemoveService(Type serviceType)
        {
            RemoveService(serviceType, false);
        }

        void IServiceContainer.RemoveService(Type serviceType, bool promote)
        {
            RemoveService(serviceType, promote);
        }

        /// <summary>
        /// Adds a service (or the callback that makes it); a promoted service is proffered to the
        /// shell, so that other packages get it too.
        /// </summary>
        private void AddService(Type serviceType, object serviceOrCallback, bool promote)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (serviceOrCallback == null)
            {
                throw new ArgumentNullException("serviceInstance");
            }
            if (this.services.ContainsKey(serviceType))
            {
                throw new ArgumentException("The service " + serviceType.FullName + " is there already.");
            }
            this.services[serviceType] = serviceOrCallback;
            if (promote)
            {
                IProfferService profferer = this.site == null ? null : this.site.GetService(typeof(SProfferService)) as IProfferService;
                if (profferer == null)
                {
                    throw new InvalidOperationException("The shell offers no SProfferService to promote " + serviceType.FullName + ".");
                }
                Guid guid = serviceType.GUID;
                uint cookie;
                ErrorHandler.ThrowOnFailure(profferer.ProfferService(ref guid, this, out cookie));
                this.proffered[serviceType] = cookie;
            }
        }

        private void RemoveService(Type serviceType, bool promote)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            this.services.Remove(serviceType);
            uint cookie;
            if (promote && this.proffered.TryGetValue(serviceType, out cookie))
            {
                this.proffered.Remove(serviceType);
                IProfferService profferer = this.site == null ? null : this.site.GetService(typeof(SProfferService)) as IProfferService;
                if (profferer != null)
                {
                    profferer.RevokeService(cookie);
                }
            }
        }

        #endregion
    }
}
