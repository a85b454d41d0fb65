/*
 * A Visual Studio package whose Initialize loads two dependent packages, promotes four services to
 * the shell, registers a debuggable protocol prefix and an output listener, and adds two menu
 * commands and a project factory. A private GetService answers every service request. It serves a
 * cached project and environment, builds fresh launchers and configuration objects, and otherwise
 * defers to the base package. The virtual DebugProject is added to the open solution, or to a
 * temporary one, and the solution-event callbacks carry it across solution closes and reopens
 * until Dispose removes it and reverses the registrations. Static members work through the first
 * instance held in s_Instance, while the named-connection helpers rely only on global data
 * services.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Common;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Debugger.IDE;

using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// </summary>
    /// <remarks>
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF) to do it.
    /// It derives from the Package class that provides the implementation of the IVsPackage
    /// interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// The class implements the IVsSolutionEvents interface to keep its virtual project
    /// in the solution.
    /// </remarks>
    [ProvideAutomationObject("IBM.Data.Tools.Debugger.IUnifiedDebugLaunch")]
    [ProvideService(typeof(IBM.Data.Tools.Debugger.IDE.IScriptDesignerLauncher))]
    [DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
    [ProvideLoadKey("Standard",
         "9.1",
         "DB2 Application Development Client",
         "IBM",
         124
    )]
    [ProvideAutomationObject("IBM.Data.Tools.Debugger.IDB2DebugLaunch")]
    [PackageRegistration(UseManagedResourcesOnly=true)]
    [ProvideMenuResource(1000, 1)]
    [ComVisible(false)]
    [Guid("eac6ae28-890e-4906-9ca0-cbb1bcce50c0")]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    [ProvideToolWindow(typeof(DebuggerTaskStatusWindowPane), Style = VsDockStyle.Float, Transient = true, MultiInstances = false)]
    [ProvideProjectFactory(typeof(IBM.Data.Tools.Debugger.ProjectFactory ), "DB2 SQL Debugging Project Subtype", null, null, null, null)]
    [ProvideObject(typeof(DB2SQLDebuggerPropertyPage), RegisterUsing=RegistrationMethod.CodeBase)]
    [ProvideService(typeof(IBM.Data.Tools.Utilities.Common.IDebugEnvironment))]
    [ProvideService(typeof(IBM.Data.Tools.Debugger.IDE.CheckDebugSupportForLUWv8))]
    public class DebuggerPackage : Package, IVsSolutionEvents, IDebugOutput, IDebugPackage
    {
        #region Trace Classes
        /// <summary>
        /// One static trace object per traced method, shared by every instance of the package.
        /// </summary>
        private static CTrace GetServiceTrace = new CTrace();
        private static CTrace InitializeTrace = new CTrace();
        private static CTrace OnCreateServiceTrace = new CTrace();
        private static CTrace DisposeTrace = new CTrace();
        private static CTrace OnAfterOpenSolutionTrace = new CTrace();
        private static CTrace GetAutomationObjectTrace = new CTrace();
        private static CTrace WriteDebugMessageTrace = new CTrace();
        private static CTrace CreateVirtualProjectTrace = new CTrace();
        private static CTrace RemoveVirtualProjectTrace = new CTrace();
        private static CTrace RegisterDebugProtocolTrace = new CTrace();
        private static CTrace UnregisterDebugProtocolTrace = new CTrace();
        private static CTrace InCmdLineModeTrace = new CTrace();
        private static CTrace InAutomationFunctionTrace = new CTrace();
        private static CTrace ReportExceptionTrace = new CTrace();
        private static CTrace UnregisterDebugOutputTrace = new CTrace();
        private static CTrace RegisterDebugOutputTrace = new CTrace();
        private static CTrace LoadRequiredPackagesTrace = new CTrace();
        #endregion

        #region Member Variables
        /// <summary>
        /// The first constructed package; the static helpers further down reach shell services
        /// through it and do nothing while it is null.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static DebuggerPackage s_Instance = null;

        /// <summary>
        /// The virtual project hierarchy. It is null until the first IDebugProject request or a
        /// CreateVirtualProject call, and RemoveVirtualProject returns it to null so that a later
        /// request builds a fresh one.
        /// </summary>
        internal DebugProject m_hierarchy = null;
        /// <summary>
        /// Created on the first IDebugEnvironment request and then shared by every caller; nothing
        /// replaces it afterwards.
        /// </summary>
        internal DebugEnvironment m_debugEnvironment = null;
        /// <summary>
        /// Both protocol methods append a colon to this prefix, so registration and removal always
        /// work on the same prefixed string.
        /// </summary>
        internal static string s_debugProtocolPrefix = "db2sql";
        // Used to When we need to subscribe to the solution events impacted by
        // creating and manging a virtual project
        private uint m_solutionEventsCookie = 0;
        /// <summary>
        /// Assigned near the end of Initialize and read through the session property; null before
        /// that.
        /// </summary>
        private IBM.Data.Tools.Debugger.Unified.DebuggingSession m_session;
        /// <summary>
        /// Created as the last step of Initialize, handed out for IScriptDesignerLauncher requests,
        /// and disposed and cleared by Dispose.
        /// </summary>
        private ScriptViewHost m_scriptDesignerLauncher;
        /// <summary>
        /// File name passed to every trace call in this class.
        /// </summary>
        private static string fileName = "DebuggerPackage.cs";
        /// <summary>
        /// Created by the first StartAnimation call and reused by later start and stop calls.
        /// </summary>
        private Debugger.Client.DebugAnimation m_animator = null;
        #endregion

        #region Constructors

        //-------------------------------
        // Constructor
        public DebuggerPackage()
        {
            //Remember the first instance of the package class.
            if (s_Instance == null)
            {
                // Later instances never overwrite the recorded one.
                s_Instance = this;
            }
        }
        #endregion

        #region utility functions

        //------------------------------------------
        // GetService - Get VS Service
        private object GetService(Type serviceType)
        {
            int level = 0;
            // Every path out of the method passes through the finally block, so each enter call
            // here is matched by exactly one exit.
            GetServiceTrace.enter("DebuggerPackage.GetService",
                CTrace.traceComponents.Debugger,
                4,
                fileName,
                level);
            // Stays null unless a branch assigns it; exit then reports 1 for a found service and 0
            // otherwise.
            object service = null;

            try
            {
                // A first request creates the hierarchy, which can create a solution and subscribe
                // this package to solution events.
                if (serviceType == typeof(IDebugProject))
                {
                    if (null == m_hierarchy)
                        CreateVirtualProject();

                    service = m_hierarchy;
                }
                else if (serviceType == typeof(IBM.Data.Tools.Utilities.Common.IDebugLaunchUnified))
                {
                    // A new launcher object per call, so no two callers share one.
                    service = new IBM.Data.Tools.Debugger.Unified.UnifiedDebugLaunch();
                }
                else if (serviceType == typeof(IBM.Data.Tools.Utilities.Common.IDebugLaunch))
                {
                    service = new IBM.Data.Tools.Debugger.DB2v8.DB2DebugLaunch();
                }
                else if (serviceType == typeof(ITaskManager))
                {
                    // The status tool window pane serves as the task manager; a missing window
                    // throws TaskStatusWindowPaneException.
                    service = GetTaskStatusWindowPane();
                }
                else if (serviceType == typeof(IBM.Data.Tools.Debugger.Unified.IPersistSessionManagerConfiguration))
                {
                    // Initialize does not pass this type to AddService; a new configuration object
                    // is built for each request made through this method.
                    service = new IBM.Data.Tools.Debugger.Unified.PersistSessionManagerConfiguration();
                }
                else if (serviceType == typeof(IBM.Data.Tools.Debugger.IDE.CheckDebugSupportForLUWv8))
                {
                    service = new IBM.Data.Tools.Debugger.IDE.CheckDebugSupportForLUWv8();
                }
                else if (serviceType == typeof(IBM.Data.Tools.Debugger.IDE.IScriptDesignerLauncher))
                {
                    // Null before Initialize's last step and after Dispose.
                    service = m_scriptDesignerLauncher;
                }
                else if (serviceType == typeof(IBM.Data.Tools.Utilities.Common.IDebugEnvironment))
                {
                    // Same lazy creation as OnCreateService, so direct and promoted requests share
                    // one environment.
                    if (null == m_debugEnvironment)
                        CreateDebugEnvironment();

                    service = m_debugEnvironment;
                }
                else
                {
                    // All other types, such as IVsSolution, IVsShell and IMenuCommandService, come
                    // from the base package.
                    service = base.GetService(serviceType);
                }
            }
            catch (Exception ex)
            {
                GetServiceTrace.error(0, ex.ToString(), 0);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                GetServiceTrace.exit(0,
                    service != null ? 1 : 0);
            }
            return service;
        }
        //------------------------------------------
        // GetTaskStatusWindowPane
        private DebuggerTaskStatusWindowPane GetTaskStatusWindowPane()
        {
            // With create set to true, FindToolWindow builds pane 0 when it does not exist yet;
            // only a null result throws, and the as cast gives null for a pane of another type.
            ToolWindowPane window = this.FindToolWindow(typeof(DebuggerTaskStatusWindowPane), 0, true);
            if (window == null)
            {
                throw (new TaskStatusWindowPaneException());
            }

            return window as DebuggerTaskStatusWindowPane;
        }
        //No package bitmaps are provided,
        //so these simply return null
        public System.Drawing.Bitmap GetPackageBitmap(string resID)
        {
            return null;
        }
        public System.Drawing.Bitmap GetPackageBitmap(string resID, int index)
        {
            return null;
        }
        public System.Drawing.Bitmap GetIconAtIndex(Bitmap bmp, int index)
        {
            return null;
        }
        #endregion

        #region Base Package Overrides
        /////////////////////////////////////////////////////////////////////////////
        // Base Package Overrides

        //-------------------------------
        // Initialize
        protected override void Initialize()
        {
            int level = 0;
            InitializeTrace.enter("DebuggerPackage.Initialize",
                CTrace.traceComponents.Debugger,
                2,
                fileName,
                level);
            try
            {
                //Call the base class to initialize the package.
                base.Initialize();

                // Dependencies load after base initialization, so GetService can reach IVsShell,
                // and before any of this package's services or commands are published.
                LoadRequiredPackages();

                // One callback serves all four types. Passing true promotes each service to the
                // shell, and the callback runs only when a client first asks for that type.
                ServiceCreatorCallback callback = new ServiceCreatorCallback(OnCreateService);
                ((IServiceContainer)this).AddService(typeof(IDebugProject), callback, true);
                ((IServiceContainer)this).AddService(typeof(IBM.Data.Tools.Utilities.Common.IDebugEnvironment), callback, true);
                ((IServiceContainer)this).AddService(typeof(IBM.Data.Tools.Debugger.IDE.CheckDebugSupportForLUWv8), callback, true);
                ((IServiceContainer)this).AddService(typeof(IBM.Data.Tools.Debugger.IDE.IScriptDesignerLauncher), callback, true);

                // If any registration step throws, Initialize traces and rethrows, so the later
                // steps and the session and launcher creation never happen.
                RegisterDebugProtocol();
                RegisterDebugOutput();
                RegisterDebuggerTaskStatusCommand();
                RegisterEnableDB2SQLDebuggingCommand();
                // The wrapper is given this package so the project factory can reach it.
                base.RegisterProjectFactory(new ProjectFactoryWrapper(this));

                m_session = new IBM.Data.Tools.Debugger.Unified.DebuggingSession(); 
                // Until this line, an IScriptDesignerLauncher request returns null through either
                // service path.
                m_scriptDesignerLauncher = new ScriptViewHost();
            }
            catch (Exception ex)
            {
                InitializeTrace.error(0,
                    ex.ToString(), 0);
                throw;
            }
            finally
            {
                InitializeTrace.exit(0, 0);
            }
        }
        /// <summary>
        /// Adds the command that enables DB2 SQL debugging to the
        /// OleMenuCommandService.
        /// </summary>
        private void RegisterEnableDB2SQLDebuggingCommand()
        {
            // The as cast leaves mcs null when the service is absent or of another type, and then
            // no command is added.
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                // The command group GUID is the same value as the package's own Guid attribute, so
                // ids 356 and 354 sit in the package's command group.
                CommandID cmdC = new CommandID(new Guid("eac6ae28-890e-4906-9ca0-cbb1bcce50c0"), 356);
                // The command's behaviour comes from this OleMenuCommand subclass; the package
                // only adds it.
                OleMenuCommand mi = new EnableDB2SQLDebuggingCommand(cmdC);
                mcs.AddCommand(mi);
            }
        }
        /// <summary>
        /// Adds the command that shows the debugger task status tool window to the
        /// OleMenuCommandService.
        /// </summary>
        private void RegisterDebuggerTaskStatusCommand()
        {
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                // Create the command for the menu item.
                CommandID menuCommandID = new CommandID(new Guid("eac6ae28-890e-4906-9ca0-cbb1bcce50c0"), 354);
                // The subclass handles the command; showing the window itself is done by
                // ShowDebuggerTaskStatus.
                OleMenuCommand menuItem = new ShowDebuggerTaskStatusCommand(menuCommandID);
                mcs.AddCommand(menuItem);
            }

        }
        /// <summary>
        /// Sets up a command handler and OleMenuCommandService to
        /// register it in the Visual Studio shell
        /// </summary>
        /// <param name="handler">the function to invoke when this command is issued</param>
        /// <param name="id">the Command ID for this command</param>
        /// <returns>an instance of OleMenuCommand that has been added to the
        /// menu command service, or null</returns>
        internal OleMenuCommand DefineCommandHandler(EventHandler handler, CommandID id)
        {
            // A zombied package adds no commands; callers must handle the null result.
            if (this.Zombied)
            {
                return null;
            }

            IMenuCommandService mcs = null;

            if (null == mcs)
            {
                mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            }

            OleMenuCommand menuCommand = null;
            // Without an OleMenuCommandService, null is returned. Otherwise the command is already
            // added when returned, so callers must not add it again.
            if (null != mcs)
            {
                menuCommand = new OleMenuCommand(handler, id);
                mcs.AddCommand(menuCommand);
            }

            return menuCommand;
        }

        /////////////////////////////////////////////////////////////////////////////
        // Callbacks

        //-------------------------------
        // OnCreateService
        private object OnCreateService(IServiceContainer container, Type serviceType)
        {
            int level = 0;
            OnCreateServiceTrace.enter("DebuggerPackage.OnCreateService",
                CTrace.traceComponents.Debugger,
                2,
                fileName,
                level);
            try
            {
                // Both arguments are checked before any type test, and each check throws
                // ArgumentNullException naming the argument.
                if (container == null)
                {
                    throw new ArgumentNullException("container");
                }
                if (serviceType == null)
                {
                    throw new ArgumentNullException("serviceType");
                }

                // Uses the same fields and lazy creation as GetService, so promoted and direct
                // requests for these two types get the same object.
                if (serviceType == typeof(IDebugProject))
                {
                    if (m_hierarchy == null)
                    {
                        CreateVirtualProject();
                    }
                    return m_hierarchy;
                }
                else if (serviceType == typeof(IBM.Data.Tools.Utilities.Common.IDebugEnvironment))
                {
                    if (null == m_debugEnvironment)
                        CreateDebugEnvironment();

                    return m_debugEnvironment;
                }
                else if (serviceType == typeof(CheckDebugSupportForLUWv8))
                {
                    // A new support-check object each time the container calls back for this type.
                    return new CheckDebugSupportForLUWv8();
                }
                else if (serviceType == typeof(IScriptDesignerLauncher))
                {
                    // The callback is registered in Initialize before this field is set, so a
                    // request made in between gets null.
                    return m_scriptDesignerLauncher;
                }
                // Only the four types passed to AddService are expected; anything else throws
                // NotImplementedException, which is traced and rethrown.
                throw new NotImplementedException();
            }
            catch (Exception ex)
            {
                OnCreateServiceTrace.error(0,
                    ex.ToString(), 0);
                throw;
            }
            finally
            {
                OnCreateServiceTrace.exit(0, 0);
            }
        }
        /////////////////////////////////////////////////////////////////////////////
        //-------------------------------
        // Dispose
        protected override void Dispose(bool disposing)
        {
            int level = 0;
            DisposeTrace.enter("DebuggerPackage.Dispose",
                CTrace.traceComponents.Debugger,
                2,
                fileName,
                level);
            try
            {
                // Managed cleanup runs only on an explicit dispose; base.Dispose runs either way.
                if (disposing)
                {
                    // RemoveVirtualProject swallows its own exceptions, so the protocol and output
                    // listener are still unregistered after a failed removal.
                    RemoveVirtualProject();
                    UnregisterDebugProtocol();
                    UnregisterDebugOutput();
                    if (m_scriptDesignerLauncher != null)
                    {
                        m_scriptDesignerLauncher.Dispose();
                        // Clearing the field makes later IScriptDesignerLauncher requests return
                        // null instead of a disposed object.
                        m_scriptDesignerLauncher = null;
                    }
                }
                // Runs inside the try, so an exception from the base class is traced before being
                // rethrown.
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                DisposeTrace.error(0,
                    ex.ToString(), 0);
                throw;
            }
            finally
            {
                DisposeTrace.exit(0, 0);
            }
        }
        //-------------------------------
        // GetAutomationObject
        protected override object GetAutomationObject(string propName)
        {
            // Answers the two automation names declared by the ProvideAutomationObject attributes
            // on the class. Each name maps to a launcher interface resolved through GetService, so
            // every request gets a new launcher. Any other name throws the exception for
            // E_INVALIDARG.
            int level = 0;
            GetAutomationObjectTrace.enter("DebuggerPackage.GetAutomationObject",
                CTrace.traceComponents.Debugger,
                2,
                fileName,
                level);
            try
            {
                if (propName == "IBM.Data.Tools.Debugger.IDB2DebugLaunch")
                {
                    GetAutomationObjectTrace.text(0, "GetAutomationObject called for IDebugLaunch");
                    // The launcher comes from GetService, which builds a new object on each
                    // request.
                    return GetService(typeof(IBM.Data.Tools.Utilities.Common.IDebugLaunch));
                }
                if (propName == "IBM.Data.Tools.Debugger.IUnifiedDebugLaunch")
                {
                    GetAutomationObjectTrace.text(0, "GetAutomationObject called for IDebugLaunchUnified");
                    return GetService(typeof(IBM.Data.Tools.Utilities.Common.IDebugLaunchUnified));
                }
                // Reached only when neither name matches; the finally block still runs.
                throw (Marshal.GetExceptionForHR(VSConstants.E_INVALIDARG));
            }
            finally
            {
                GetAutomationObjectTrace.exit(0, 0);
            }
        }
        #endregion

        #region Helper Methods
        ////////////////////////////////////////////////////////////////////////////////
        // Helper Methods



        //-------------------------------
        // GetService<T>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public T GetService<T>() where T : class
        {
            // The direct cast throws InvalidCastException when the service does not implement T; a
            // null service comes back as null.
            return (T)GetService(typeof(T));
        }

        //-------------------------------
        // TryGetService<T>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public T TryGetService<T>() where T : class
        {
            // The as cast returns null for a service of the wrong type instead of throwing.
            return GetService(typeof(T)) as T;
        }

        //-------------------------------
        // LoadRequiredPackages
        internal void LoadRequiredPackages()
        {
            int level = 0;
            LoadRequiredPackagesTrace.enter("DebuggerPackage.LoadRequiredPackages",
                CTrace.traceComponents.Debugger,
                3,
                fileName,
                level);
            // Make sure the packages this package depends on are loaded.
            Guid guid1 = new Guid("{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
            // The designer package type's GUID, read from that type's Guid attribute.
            Guid guid2 = typeof(IBM.Data.Tools.GUI.Designers.IBMDesFMPkg).GUID;
            IVsShell shell = this.GetService<IVsShell>();
            IVsPackage dataViewPackage = null;
            // Both loads share one out variable and are made only for their side effect. HRESULTs
            // are ignored, so a failed load does not stop Initialize, and a missing IVsShell would
            // throw NullReferenceException here.
            shell.LoadPackage(ref guid1, out dataViewPackage);
            shell.LoadPackage(ref guid2, out dataViewPackage);
            LoadRequiredPackagesTrace.exit(0, 0);
        }

        //-------------------------------
        // CreateVirtualProject
        public void CreateVirtualProject()
        {
            // Constructing the trace object starts the trace; the matching exit call is in the
            // finally block.
            Trace trace = new Trace("DebuggerPackage.CreateVirtualProject",
                CTrace.traceComponents.Debugger,
                4,
                fileName);

            int hr = VSConstants.S_OK;

            try
            {
                // Guarded so that a second call adds no second hierarchy and only traces a note.
                if (m_hierarchy == null)
                {
                    IVsSolution Solution = this.GetService<IVsSolution>();
                    object value;
                    // The HRESULT is not checked; the unboxing on the next line is what throws if
                    // the property is unavailable.
                    hr = Solution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionOpen, out value);
                    if (!(bool)value)
                    {
                        // CSF_TEMPORARY with empty name and location gives the hierarchy a
                        // solution to join when none is open.
                        hr = Solution.CreateSolution(String.Empty, String.Empty, (uint)__VSCREATESOLUTIONFLAGS.CSF_TEMPORARY);

                    }
                    m_hierarchy = new DebugProject();
                    // ExcludeFromSCC keeps the virtual project out of source control.
                    hr = Solution.AddVirtualProject(m_hierarchy, (uint)__VSADDVPFLAGS.ADDVP_ExcludeFromSCC);
                    // Any failure throws except this one HRESULT, which is tolerated so the method
                    // still subscribes to solution events.
                    if (ErrorHandler.Failed(hr) && unchecked((int)0x80041FE3) != hr)
                    {
                        throw (Marshal.GetExceptionForHR(hr));
                    }

                    // subscribe to solution events
                    hr = Solution.AdviseSolutionEvents(this, out m_solutionEventsCookie);
                    // The cookie kept here is what RemoveVirtualProject later uses to unadvise; a
                    // failed advise throws.
                    ErrorHandler.ThrowOnFailure(hr);
                }
                else
                {
                    trace.text(0, "CreateVirtualProject called when there is already a virtual project");
                }
            }
            catch (Exception e)
            {
                // The error trace gets the exception text and the HRESULT derived from it before
                // the exception is thrown again.
                trace.error(0, e.ToString(), Marshal.GetHRForException(e));
                throw e;
            }
            finally
            {
                trace.exit(0, 0);
            }
        }
        //-------------------------------
        // RemoveVirtualProject
        internal void RemoveVirtualProject()
        {
            // Reverses CreateVirtualProject in two independent steps, removing the hierarchy if
            // present and unadvising if the cookie is nonzero. Exceptions are traced and not
            // rethrown, so Dispose always goes on.
            Trace trace = new Trace("DebuggerPackage.RemoveVirtualProject",
                CTrace.traceComponents.Debugger,
                4,
                fileName);

            try
            {
                if (m_hierarchy != null)
                {
                    IVsSolution Solution = this.GetService<IVsSolution>();
                    // REMOVEVP_DontSaveHierarchy asks the solution not to save the hierarchy as it
                    // is removed.
                    Solution.RemoveVirtualProject(m_hierarchy, (uint)__VSREMOVEVPFLAGS.REMOVEVP_DontSaveHierarchy);
                    // Clearing the field lets a later IDebugProject request build and add a new
                    // hierarchy.
                    m_hierarchy = null;
                }
                else
                {
                    trace.text(0, "RemoveVirtualProject called when there is no a virtual project");
                }

                // A zero cookie means the package never subscribed, and resetting it to zero after
                // unadvising prevents a second unadvise.
                if (m_solutionEventsCookie != 0)
                {
                    // unsubscribe from solution events
                    IVsSolution Solution = this.GetService<IVsSolution>();
                    Solution.UnadviseSolutionEvents(m_solutionEventsCookie);
                    m_solutionEventsCookie = 0;
                }
            }
            catch (Exception e)
            {
                // Swallowed after tracing, so Dispose continues with the unregister steps.
                trace.error(0, e.ToString(), 0);
            }
            finally
            {
                trace.exit(0, 0);
            }
        }

        //-------------------------------
        // RegisterDebugProtocol
        private void RegisterDebugProtocol()
        {
            Trace trace = new Trace("DebuggerPackage.RegisterDebugProtocol",
                CTrace.traceComponents.Debugger,
                4,
                fileName);

            try
            {
                // The direct cast throws for an object of another type; a null service skips
                // registration.
                IVsDebuggableProtocol vsDebuggableProtocol = (IVsDebuggableProtocol)GetService(typeof(IVsDebuggableProtocol));
                if (null != vsDebuggableProtocol)
                {
                    // The protocol is registered as the prefix followed by a colon.
                    string prefix = s_debugProtocolPrefix + ":";
                    // A failure code throws. A success code of 1 (S_FALSE) leads to registration,
                    // and any other success code such as S_OK leaves the protocol as it is, so the
                    // prefix is not added twice.
                    int hr = vsDebuggableProtocol.IsProtocolDebuggable(prefix);
                    if (ErrorHandler.Failed(hr))
                    {
                        throw Marshal.GetExceptionForHR(hr);
                    }
                    if (1 == hr)
                    {
                        hr = vsDebuggableProtocol.AddDebuggableProtocol(prefix);
                        if (ErrorHandler.Failed(hr))
                        {
                            throw Marshal.GetExceptionForHR(hr);
                        }
                    }
                }

            }
            finally
            {
                // No catch: a failure propagates to Initialize, which rethrows and stops its
                // remaining steps.
                trace.exit(0, 0);
            }

        }
        //-------------------------------
        // UnregisterDebugProtocol
        private void UnregisterDebugProtocol()
        {
            Trace trace = new Trace("DebuggerPackage.UnregisterDebugProtocol",
                CTrace.traceComponents.Debugger,
                4,
                fileName);

            // TryGetService gives null rather than throwing for a missing or mismatched service,
            // and the removal is then skipped.
            IVsDebuggableProtocol vsDebuggableProtocol = this.TryGetService<IVsDebuggableProtocol>();
            if (null != vsDebuggableProtocol)
            {
                // This passes the prefix with the same colon that RegisterDebugProtocol added.
                vsDebuggableProtocol.RemoveDebuggableProtocol(s_debugProtocolPrefix + ":");
            }
            trace.exit(0, 0);
        }

        //-------------------------------
        // RegisterDebugOutput
        private void RegisterDebugOutput()
        {
            Trace trace = new Trace("DebuggerPackage.RegisterDebugOutput",
                CTrace.traceComponents.Debugger,
                4,
                fileName);
            
            try
            {
                // Adds this package as an output listener, so DebugOutput can reach
                // outputDebugString and from there the output window. Failures are traced and
                // dropped so Initialize continues.
                DebugOutput.AddDebugOutput(this);
            }
            catch (Exception e)
            {
                trace.error(0, e.ToString(), 0);
            }
            finally
            {
                trace.exit(0, 0);
            }
        }

        //-------------------------------
        // UnregisterDebugOuput
        private void UnregisterDebugOutput()
        {
            Trace trace = new Trace("DebuggerPackage.UnregisterDebugOutput",
                CTrace.traceComponents.Debugger,
                4,
                fileName);
            
            try
            {
                // Counterpart of AddDebugOutput, called from Dispose; failures are traced and
                // dropped so disposal continues.
                DebugOutput.RemoveDebugOutput(this);
            }
            catch (Exception e)
            {
                trace.error(0, e.ToString(), 0);
            }
            finally
            {
                trace.exit(0, 0);
            }
        }

        //-------------------------------
        // InCmdLineMode
        private bool InCmdLineMode()
        {
            int level = 0;
            InCmdLineModeTrace.enter("DebuggerPackage.InCmdLineMode",
                CTrace.traceComponents.Debugger,
                4,
                fileName,
                level);
            bool ret = false;

            // The as cast makes a missing shell count as not being in command-line mode.
            IVsShell vsShell = GetService(typeof(IVsShell)) as IVsShell;
            if (null != vsShell)
            {
                Object variant;
                // Reads VSSPROPID_IsInCommandLineMode; the value is unboxed as bool only after a
                // successful call.
                int hr = vsShell.GetProperty((int)__VSSPROPID.VSSPROPID_IsInCommandLineMode, out variant);

                if (ErrorHandler.Succeeded(hr))
                {
                    ret = ((bool)variant);
                }
            }
            InCmdLineModeTrace.exit(0,
                ret ? 1 : 0);
            return ret;
        }

        //------------------------------------------
        // CreateDebugEnvironment
        private void CreateDebugEnvironment()
        {
            Trace trace = new Trace("DebuggerPackage.CreateDebugEnvironment",
                CTrace.traceComponents.Debugger,
                4,
                fileName);

            // The null check makes repeated calls harmless, so the existing environment object is
            // never replaced.
            if (null == m_debugEnvironment)
            {
                m_debugEnvironment = new DebugEnvironment();
            }

            trace.exit(0, 0);
        }

        //-------------------------------
        // InAutomationFunction
        private bool InAutomationFunction()
        {
            int level = 0;
            InAutomationFunctionTrace.enter("DebuggerPackage.InAutomationFunction",
                CTrace.traceComponents.Debugger,
                4,
                fileName,
                level);
            bool ret = false;

            // A missing extensibility service counts as not running in automation.
            EnvDTE.IVsExtensibility vsEx = GetService(typeof(EnvDTE.IVsExtensibility)) as EnvDTE.IVsExtensibility;
            if (null != vsEx)
            {
                int hr = 0;

                hr = vsEx.IsInAutomationFunction();
                // Any nonzero return counts as running in automation.
                ret = (0 != hr) ? true : false;
            }
            InAutomationFunctionTrace.exit(0,
                ret ? 1 : 0);
            return ret;
        }

        //-------------------------------
        // ReportException
        internal void ReportException(Exception e, ResourceID title)
        {
            int level = 0;
            ReportExceptionTrace.enter("DebuggerPackage.ReportException",
                CTrace.traceComponents.Debugger,
                2,
                fileName,
                level);
            try
            {
                // The HRESULT derived from the exception is what gets recorded on the shell below.
                int hresult = Marshal.GetHRForException(e);
                // A cancelled save prompt is not reported at all, neither to the shell nor by
                // dialog.
                if (VSConstants.OLE_E_PROMPTSAVECANCELLED != hresult)
                {
                    IVsUIShell uiShell = GetService(typeof(IVsUIShell)) as IVsUIShell;
                    if (null != uiShell)
                    {
                        // set the error info here so that if the callstack looks like this:
                        // automation -> our code -> yes no dialog, Automation would prefer to 
                        //    take the HRESULT over ther exception (which is what they normally
                        //    would do.)
                        uiShell.SetErrorInfo(hresult, e.Message, 0, null, null);
                        // The dialog appears only when neither automation nor command-line mode is
                        // active; otherwise the error info set above is the only report.
                        if (!(InAutomationFunction() || InCmdLineMode()))
                        {
                            // The dialog is owned by the IDE window from GetDialogOwnerHwnd and
                            // titled by casting the ResourceID to string.
                            MessageBox.Show(GetDialogOwnerHwnd(), e.Message, (string)title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            finally
            {
                ReportExceptionTrace.exit(0, 0);
            }
        }

        //-------------------------------
        // GetProductName
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public string GetProductName()
        {
            // String resource 135 is read from this package's resources, which are found by the
            // package type's GUID.
            uint resID = 135;
            string productName = "";

            IVsShell vsShell = this.GetService<IVsShell>();
            Guid packageGuid = this.GetType().GUID;
            // The HRESULT is ignored, so callers get whatever string the call leaves in
            // productName.
            vsShell.LoadPackageString(ref packageGuid, resID, out productName);
            return productName;
        }

        //-------------------------------
        // GetDialogOwnerHwnd
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public IWin32Window GetDialogOwnerHwnd()
        {
            // The direct cast in GetService<T> means a missing IVsUIShell throws
            // NullReferenceException at GetDialogOwnerHwnd.
            IVsUIShell shell = this.GetService<IVsUIShell>();

            IntPtr hWnd = IntPtr.Zero;
            shell.GetDialogOwnerHwnd(out hWnd);

            // Wrapping the handle as an IWin32Window lets WinForms dialogs use the IDE window as
            // their owner.
            return new IBM.Data.Tools.Utilities.Common.WindowWrapper(hWnd);
        }

        //-------------------------------
        // WriteDebugMassage
        internal void WriteDebugMessage(string message)
        {
            WriteDebugMessageTrace.enter("DebuggerPackage.WriteDebugMessage",
                CTrace.traceComponents.Debugger,
                4,
                fileName, 0);

            // Null and empty messages are only traced and never reach the output window.
            if (null != message && message.Length > 0)
            {
                WriteDebugMessageTrace.text(0, message);

                // Output goes to the pane with this GUID, held in guidGeneral. GetPane only looks
                // the pane up, so the message is dropped if the pane does not exist.
                Guid guidGeneral = new Guid("FC076020-078A-11D1-A7DF-00A0C9110051");
                // A direct cast; a null output window service would throw at GetPane.
                IVsOutputWindow outputWindow = (IVsOutputWindow)GetService(typeof(IVsOutputWindow));
                IVsOutputWindowPane generalPane = null;
                int hr = outputWindow.GetPane(ref guidGeneral, out generalPane);
                if (ErrorHandler.Succeeded(hr) && generalPane != null)
                {
                    // OutputStringThreadSafe allows messages arriving from a non-UI thread to be
                    // written.
                    generalPane.OutputStringThreadSafe(message);
                }

            }
            else
            {
                // This placeholder text is traced in place of a null or empty message.
                WriteDebugMessageTrace.text(0, "--- null or empty message ---");
            }
            WriteDebugMessageTrace.exit(0, 0);
        }

        #region Named connection objects

        //-------------------------------
        // CorrectConnectionStringInConnectionXml
        internal static string CorrectConnectionStringInConnectionXml(string connectionXml)
        {
            // Static and independent of s_Instance; trace.xml receives connectionXml once before
            // and once after the helper rewrites it.
            Trace trace = new Trace("DebuggerPackage.CorrectConnectionStringInConnectionXml",
                CTrace.traceComponents.Debugger,
                3,
                fileName);

            trace.xml(0, connectionXml);

            // Each of the three data services comes from Package.GetGlobalService; a cast throws
            // for a service of another type, and a missing one reaches the helper as null.
            DataExplorerConnectionManager connectionManager =
                (DataExplorerConnectionManager)Package.GetGlobalService(typeof(DataExplorerConnectionManager));
            DataProviderManager providerManager =
                (DataProviderManager)Package.GetGlobalService(typeof(DataProviderManager));
            DataConnectionFactory connectionFactory =
                (DataConnectionFactory)Package.GetGlobalService(typeof(DataConnectionFactory));

            // The helper rewrites connectionXml in place through ref, and that rewritten value is
            // what the method returns.
            IBM.Data.Tools.db2vcnui.MVSDataHelpers.CorrectConnectionStringInConnectionXML(
                    connectionManager, providerManager, connectionFactory, ref connectionXml);

            trace.xml(1, connectionXml);
            trace.exit(0, 0);
            return connectionXml;
        }

        //-------------------------------
        // ConnectionStringWithPasswordFromConnectionStringWithoutPassword
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static bool ConnectionStringWithPasswordFromConnectionStringWithoutPassword(string providerName, ref string connectionString)
        {
            // The result and the rewritten connection string both come straight from the helper;
            // nothing is traced.
            DataExplorerConnectionManager connectionManager = (DataExplorerConnectionManager)Package.GetGlobalService(typeof(DataExplorerConnectionManager));
            DataProviderManager providerManager = (DataProviderManager)Package.GetGlobalService(typeof(DataProviderManager));
            DataConnectionFactory connectionFactory = (DataConnectionFactory)Package.GetGlobalService(typeof(DataConnectionFactory));

            return IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(connectionManager, providerManager, connectionFactory, providerName, ref connectionString);

        }

        //-------------------------------
        // ConnectionStringFromConnectionName
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static bool ConnectionStringFromConnectionName(string connectionName, out string invariantName, out string connectionString)
        {
            DataConnectionFactory connectionFactory = (DataConnectionFactory)Package.GetGlobalService(typeof(DataConnectionFactory));
            DataExplorerConnectionManager connectionManager = (DataExplorerConnectionManager)Package.GetGlobalService(typeof(DataExplorerConnectionManager));
            DataProviderManager providerManager = (DataProviderManager)Package.GetGlobalService(typeof(DataProviderManager));

            // First step: the named connection yields its invariant name and stored connection
            // string, which the second step needs.
            bool ret = IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringAndInvariantNameFromConnectionName(
                connectionFactory, connectionManager, providerManager,
                connectionName, out invariantName, out connectionString);

            if (ret)
            {
                // Second step, run only when the first succeeds: it tries to add the password, and
                // false from either step makes the overall result false.
                ret = IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(connectionManager, providerManager, connectionFactory, invariantName, ref connectionString);
            }

            return ret;
        }

        //-------------------------------
        // ConnectionNameFromConnectionString
        internal static bool ConnectionNameFromConnectionString(string connectionString, string providerName, out string connectionName)
        {
            bool ret = false;

            // Assigned up front so the out parameter is definite on every return path.
            connectionName = null;

            DataExplorerConnectionManager connectionManager = (DataExplorerConnectionManager)Package.GetGlobalService(typeof(DataExplorerConnectionManager));
            DataConnectionFactory connectionFactory = (DataConnectionFactory)Package.GetGlobalService(typeof(DataConnectionFactory));
            DataProviderManager providerManager = (DataProviderManager)Package.GetGlobalService(typeof(DataProviderManager));
            DataExplorerConnection existingConnection = null;
            Guid providerGuid = Guid.Empty;

            // The provider's invariant name is turned into its GUID first; connectionName stays
            // null and the result false unless both this lookup and the connection lookup succeed.
            if (IBM.Data.Tools.db2vcnui.MVSDataHelpers.ProviderGuidFromInvariantName(providerManager, providerName, out providerGuid))
            {
                if (IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionFromConnectionString(connectionManager, connectionFactory, providerGuid, connectionString, out existingConnection))
                {
                    // The name returned is the stored connection's DisplayName.
                    connectionName = existingConnection.DisplayName;
                    ret = true;
                }
            }
            return ret;
        }
        #endregion

        //-------------------------------
        // RemovePassword
        internal static bool RemovePassword(ref string connectionString)
        {
            Trace trace = new Trace("DebuggerPackage.RemovePassword(ref string)",
                CTrace.traceComponents.Debugger,
                4,
                fileName);

            bool ret = true;

            // Assigning the string parses it into key/value pairs; malformed input throws
            // ArgumentException here.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;

            // DbConnectionStringBuilder matches keys without regard to case, so these two calls
            // also remove forms such as PASSWORD or PWD, and a key that is not present is skipped
            // without an exception.
            builder.Remove("Password");
            builder.Remove("pwd");

            // The string is rebuilt from the remaining pairs, so its quoting and spacing may
            // differ from the input.
            connectionString = builder.ConnectionString;

            trace.exit(0,
                ret ? 1 : 0);
            return ret;
        }

        //-------------------------------
        // SetStatusBarText
        internal static void SetStatusBarText(ResourceID text)
        {
            // A no-op when no package instance exists or the status bar service is missing.
            if (null != s_Instance)
            {
                IVsStatusbar statusBar = s_Instance.GetService<IVsStatusbar>();
                if (null != statusBar)
                {
                    statusBar.SetText((string)text);
                }
            }
        }
        //-------------------------------
        // StartWaitCursor
        internal static void StartWaitCursor()
        {
            if (null != s_Instance)
            {
                // Unlike SetStatusBarText, the shell service is not null-checked before use.
                IVsUIShell statusBar = s_Instance.GetService<IVsUIShell>();
                statusBar.SetWaitCursor();
            }
        }

        /// <summary>
        /// Null until Initialize creates the session.
        /// </summary>
        public IBM.Data.Tools.Debugger.Unified.DebuggingSession session
        {
            [Obfuscation(Feature = "renaming", Exclude = true)]
            get { return m_session; }
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static void StartAnimation()
        {
            if (null != s_Instance)
            {
                // The animation object is created on the first call, and every call, first or
                // later, then starts it.
                if (null == s_Instance.m_animator)
                {
                    s_Instance.m_animator = new Debugger.Client.DebugAnimation();
                }
                s_Instance.m_animator.start();
            }
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static void StopAnimation()
        {
            // A no-op until StartAnimation has created the animation object.
            if ((null != s_Instance) &&
            (null != s_Instance.m_animator))
            {
                s_Instance.m_animator.stop();
            }
        }

        internal void ShowDebuggerTaskStatus()
        {
            // Finds pane 0 or creates it, then shows its frame; a missing pane or a frame of
            // another type throws TaskStatusWindowPaneException.
            ToolWindowPane window = this.FindToolWindow(typeof(DebuggerTaskStatusWindowPane), 0, true);
            if (window == null)
            {
                throw (new TaskStatusWindowPaneException());
            }

            IVsWindowFrame windowFrame = window.Frame as IVsWindowFrame;
            if (windowFrame == null)
            {
                throw (new TaskStatusWindowPaneException());
            }
            // ThrowOnFailure turns a failed Show into an exception for the caller.
            ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void ShowServerExplorer()
        {
            EnvDTE._DTE dte = this.GetService<EnvDTE._DTE>();
            // Runs the View.ServerExplorer command with empty arguments through DTE.
            dte.ExecuteCommand("View.ServerExplorer", "");
        }

        #endregion

        #region IVsSolutionEventsLister

        #region IVsSolutionEvents
        /// <summary>
        /// Of these solution event callbacks, only OnAfterOpenSolution and OnBeforeCloseSolution do
        /// work; the others return S_OK.
        /// </summary>
        public int OnAfterCloseSolution(object pUnkReserved)
        {
            return VSConstants.S_OK;
        }
    
        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// When a solution opens and a hierarchy already exists, the same hierarchy is added to the
        /// new solution, and the add's HRESULT is returned to the shell.
        /// </summary>
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            Trace trace = new Trace("DebuggerPackage.OnAfterOpenSolution",
                CTrace.traceComponents.Debugger,
                2,
                fileName);
            int hr = VSConstants.S_OK;
            try
            {
                if (null != m_hierarchy)
                {
                    IVsSolution Solution = this.GetService<IVsSolution>();
                    hr = Solution.AddVirtualProject(m_hierarchy, (uint)__VSADDVPFLAGS.ADDVP_ExcludeFromSCC);
                }
            }
            catch (Exception ex)
            {
                trace.error(0,
                    ex.ToString(), 0);
                // A bare throw keeps the original stack trace for the shell.
                throw;
            }
            finally
            {
                trace.exit(0, 0);
            }
            return hr;
        }

        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            IVsSolution Solution = this.GetService<IVsSolution>();
            // Takes the hierarchy out of the closing solution but keeps m_hierarchy set, so
            // OnAfterOpenSolution can add the same object to the next solution.
            Solution.RemoveVirtualProject(m_hierarchy, 0);
            return VSConstants.S_OK;
        }

        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }
    
        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }
        #endregion IVsSolutionEvents
        #endregion 

        #region IDebugPackage Members

        /// <summary>
        /// Callback reached through DebugOutput once RegisterDebugOutput has run; it hands each
        /// message to WriteDebugMessage.
        /// </summary>
        public void outputDebugString(string Message)
        {
            this.WriteDebugMessage(Message);
        }

        #endregion

    }

}
