/*
 * A Visual Studio package that, once Initialize runs, publishes debugger services to the shell,
 * adds two menu commands, registers a debuggable protocol and an output listener, and installs a
 * project factory. A private GetService answers both direct requests and promoted-service
 * callbacks. It builds launchers and support checkers fresh on each call, while caching the
 * virtual project hierarchy and the debug environment in fields. Creating the hierarchy adds it to
 * the current solution, first creating a solution if none is open, and subscribes the package to
 * solution events so the hierarchy follows later solution opens and closes. Dispose removes the
 * hierarchy, unsubscribes and undoes the registrations, while static helpers reach the first
 * constructed instance through s_Instance or use global data services for connection lookups.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel.Design;
using IBM.Data.Tools.Debugger.Unified;
using IBM.Data.Tools.Utilities.Common;
using System.Data.Common;
using IBM.Data.Tools.Debugger.IDE;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vutlx;


namespace IBM.Data.Tools.Debugger
{
    // Need to load the menu so it appears in commandbars
    [ProvideMenuResource(1000, 1)]
    // Register the project system as the main VS integration package.
    [ProvideLoadKey("Standard", "9.1", "DB2 Application Development Client", "IBM", 124)]
    [ProvideService(typeof(IConnectionNotifier))]
    [ProvideService(typeof(IDebugEnvironment))]
    [ProvideService(typeof(CheckDebugSupportForLUWv8))]
    [ProvideObject(typeof(DB2SQLDebuggerPropertyPage), RegisterUsing = RegistrationMethod.CodeBase)]    
    [ProvideToolWindow(typeof(DebuggerTaskStatusWindowPane), Transient = true, MultiInstances = false, Style = VsDockStyle.Float)]

    // Provide automation objects for launching debugging
    [ProvideAutomationObject("IBM.Data.Tools.Debugger.IDB2DebugLaunch")]            // DB2 Debugging via automation
    [ProvideAutomationObject("IBM.Data.Tools.Debugger.IUnifiedDebugLaunch")]        // Unified debugging via automation

    [ProvideProjectFactory(typeof(ProjectFactory),
        "DB2 SQL Debugging Project Subtype",
        null, null, null, null)]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\8.0")]
    [Guid("9e8128ce-4628-4cea-bb17-1fb5e661f3d6")]
    [ComVisible(false)]
    public class DebuggerPackage : Microsoft.VisualStudio.Shell.Package, IVsSolutionEvents, IDebugOutput, IDebugPackage
    {
        /// <summary>
        /// Property id read through IVsSolution.GetProperty in CreateVirtualProject; the returned
        /// object is unboxed straight to bool there, so the property has to yield a boolean or the
        /// cast throws InvalidCastException.
        /// </summary>
        private const int IsSolutionOpenProperty = -8005;
        /// <summary>
        /// Flags handed to IVsSolution.CreateSolution, used only when CreateVirtualProject finds no
        /// open solution, so the virtual hierarchy has a solution to be added to.
        /// </summary>
        private const uint CreateSolutionFlags = 4u;
        /// <summary>
        /// Flags for the RemoveVirtualProject call made from OnBeforeCloseSolution; the removal
        /// done during Dispose passes 0 instead, so the two paths ask the solution for different
        /// behaviour.
        /// </summary>
        private const uint RemoveVirtualProjectFlags = 1u;
        /// <summary>
        /// Shell property id queried by InCmdLineMode; its value is unboxed as bool only when
        /// IVsShell.GetProperty reports success.
        /// </summary>
        private const int InCmdLineModeProperty = -9022;

        /// <summary>
        /// The one virtual project hierarchy this package owns. It stays null until the first
        /// IDebugProject request or a direct CreateVirtualProject call, and RemoveVirtualProject
        /// sets it back to null, which lets a later request build a new one.
        /// </summary>
        internal VirtualProjectHierarchy m_hierarchy;
        /// <summary>
        /// Created on the first IDebugEnvironment request and never replaced afterwards, so every
        /// caller of that service shares this single object for the package's lifetime.
        /// </summary>
        internal DebugEnvironment m_debugEnvironment;

        /// <summary>
        /// Cookie returned by AdviseSolutionEvents. Zero means the package is not subscribed;
        /// RemoveVirtualProject tests it before unadvising and resets it to zero so a second
        /// removal does not unadvise twice.
        /// </summary>
        private uint m_solutionEventsCookie;
        /// <summary>
        /// Passed to RemoveDebuggableProtocol when Dispose unregisters the protocol.
        /// </summary>
        internal static string s_debugProtocolPrefix = global::Module.DecodeString("", 1);

        /// <summary>
        /// Holds the first package object constructed; the static helpers below use it for shell
        /// services and silently do nothing while it is null.
        /// </summary>
        public static DebuggerPackage s_Instance;

        /// <summary>
        /// Built near the end of Initialize and exposed through the session property; readers see
        /// null if they run before Initialize finishes.
        /// </summary>
        private DebuggingSession m_session;
        /// <summary>
        /// Created as the last step of Initialize and handed out for IConnectionNotifier requests;
        /// Dispose disposes it and clears the field, so requests after disposal get null.
        /// </summary>
        private ScriptViewHost m_scriptDesignerLauncher;
        /// <summary>
        /// Built by the first StartAnimation call and then reused by later StartAnimation and
        /// StopAnimation calls.
        /// </summary>
        private IBM.Data.Tools.Debugger.Client.DebugModeListener m_animator;

        /// <summary>
        /// These trace writers are static, so every package instance shares the same objects, one
        /// per traced method.
        /// </summary>
        private static TraceWriter GetServiceTrace = new TraceWriter();
        private static TraceWriter InitializeTrace = new TraceWriter();
        private static TraceWriter OnCreateServiceTrace = new TraceWriter();
        private static TraceWriter DisposeTrace = new TraceWriter();
        private static TraceWriter OnAfterOpenSolutionTrace = new TraceWriter();
        private static TraceWriter GetAutomationObjectTrace = new TraceWriter();
        private static TraceWriter WriteDebugMessageTrace = new TraceWriter();
        private static TraceWriter CreateVirtualProjectTrace = new TraceWriter();
        private static TraceWriter RemoveVirtualProjectTrace = new TraceWriter();
        private static TraceWriter RegisterDebugProtocolTrace = new TraceWriter();
        private static TraceWriter UnregisterDebugProtocolTrace = new TraceWriter();
        private static TraceWriter InCmdLineModeTrace = new TraceWriter();
        private static TraceWriter InAutomationFunctionTrace = new TraceWriter();
        private static TraceWriter ReportExceptionTrace = new TraceWriter();
        private static TraceWriter UnregisterDebugOutputTrace = new TraceWriter();
        private static TraceWriter RegisterDebugOutputTrace = new TraceWriter();
        private static TraceWriter LoadRequiredPackagesTrace = new TraceWriter();
        private static string fileName = global::Module.DecodeString("", 1);

        /// <summary>
        /// Only the first constructed instance is recorded; later instances leave s_Instance
        /// pointing at the first, even after that one has been disposed.
        /// </summary>
        public DebuggerPackage()
        {
            if (s_Instance == null) s_Instance = this;
        }

        #region Overridden Package implementation
        #region Package Members

        /// <summary>
        /// Resolves a service type by testing the package's own types in a fixed order before
        /// falling back to base.GetService for shell services. IDebugProject and IDebugEnvironment
        /// come from fields filled on first use. The launcher, endpoint and support-check types get
        /// a new object on every call, so callers never share those. Any exception is handed to the
        /// trace writer and rethrown.
        /// </summary>
        private object GetService(Type serviceType)
        {
            object instance = null;
            GetServiceTrace.a(global::Module.DecodeString("", 18), TraceWriter.TraceCategory.Debugger, 4, fileName, 0);
            try
            {
                if (serviceType == typeof(IDebugProject))
                {
                    if (m_hierarchy == null)
                    {
                        // A first IDebugProject request has side effects beyond the return value:
                        // it may create a solution and subscribe this package to solution events.
                        CreateVirtualProject();
                    }
                    instance = m_hierarchy;
                }

                else if (serviceType == typeof(IDebugEnvironment))
                {
                    if (m_debugEnvironment == null)
                    {
                        CreateDebugEnvironment();
                    }
                    instance = m_debugEnvironment;
                }
                else if (serviceType == typeof(IDebugLaunchUnified))
                {
                    // A new launcher per request; automation callers each get their own object.
                    instance = new IBM.Data.Tools.Debugger.Unified.UnifiedDebugLaunch();
                }
                else if (serviceType == typeof(IDebugLaunch))
                {
                    instance = new IBM.Data.Tools.Debugger.DB2v8.DB2DebugLaunch();
                }
                else if (serviceType == typeof(ITaskManager))
                {
                    // The task manager service is the status tool window pane itself, so this
                    // request creates the window if needed and throws
                    // TaskStatusWindowPaneException when it cannot be found or created.
                    instance = GetTaskStatusWindowPane();
                }
				else if (serviceType == typeof(IConnectionNotifier))
				{
                    // Returns whatever the field holds, which is null before Initialize reaches
                    // its last step and after Dispose.
                    instance = m_scriptDesignerLauncher;
				}
				else if (serviceType == typeof(IDaemonEndpoint))
				{
					instance = new ServerSettings();
				}
                else if (serviceType == typeof(CheckDebugSupportForLUWv8))
                {
                    instance = new CheckDebugSupportForLUWv8();
                }
                else
                {
                    // Every type not listed above, including IVsSolution, IVsShell and
                    // IMenuCommandService, is answered by the base package's service provider.
                    instance = base.GetService(serviceType);
                }
            }
            catch (Exception e)
            {
                GetServiceTrace.a(0, e.ToString(), 0);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                // Runs on success and failure alike; after an exception, instance is still null,
                // so the trace receives 0.
                GetServiceTrace.a(0, (instance != null) ? 1 : 0);
            }

            return instance;
        }
        /// <summary>
        /// FindToolWindow with create set to true returns pane 0, creating it on first use, and the
        /// attribute on the class allows only one instance. A null result throws, and the as cast
        /// yields null if the pane found is of another type.
        /// </summary>
        private DebuggerTaskStatusWindowPane GetTaskStatusWindowPane()
        {
            Microsoft.VisualStudio.Shell.ToolWindowPane window = FindToolWindow(typeof(DebuggerTaskStatusWindowPane), 0, true);
            if (window == null)
                throw new TaskStatusWindowPaneException();

            return window as DebuggerTaskStatusWindowPane;
        }
#endregion
        #endregion

        #region OutputPane Designer Interfaces

        /// <summary>
        /// None of the three bitmap members supplies an image; each returns null whatever arguments
        /// it gets.
        /// </summary>
        public System.Drawing.Bitmap GetPackageBitmap(string resID)
        {
            return null;
        }

        public System.Drawing.Bitmap GetPackageBitmap(string resID, int index)
        {
            return null;
        }

        public System.Drawing.Bitmap GetIconAtIndex(System.Drawing.Bitmap bmp, int index)
        {
            return null;
        }

        #endregion // OutputPane Designer Interfaces

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation

        #region Package Members

        /// <summary>
        /// Initialization of the package.
        /// </summary>
        protected override void Initialize()
        {
            InitializeTrace.a(global::Module.DecodeString("", 10), TraceWriter.TraceCategory.Debugger, 2, fileName, 0);
            try
            {
                // The base class must initialize first so the package is sited; without that, the
                // GetService calls below could not reach shell services such as IVsShell and
                // IMenuCommandService.
                base.Initialize();

                // Dependent packages are loaded before any service or command of this package is
                // published.
                LoadRequiredPackages();

                // One callback serves all four promoted types. Passing true promotes each service
                // to the shell, and the callback runs only when a client first asks for that type,
                // so nothing is created here.
                ServiceCreatorCallback callback = new ServiceCreatorCallback(OnCreateService);
                ((IServiceContainer)this).AddService(typeof(IDebugProject), callback, true);
                ((IServiceContainer)this).AddService(typeof(IDebugEnvironment), callback, true);
                ((IServiceContainer)this).AddService(typeof(CheckDebugSupportForLUWv8), callback, true);
                ((IServiceContainer)this).AddService(typeof(IConnectionNotifier), callback, true);
                
                // If any registration step throws, Initialize rethrows and the later steps never
                // run, leaving m_session and m_scriptDesignerLauncher null.
                RegisterDebugProtocol();
                RegisterDebugOutput();
                RegisterDebuggerTaskStatusCommand();
                RegisterEnableDB2SQLDebuggingCommand();
                
                // register a project factory
                RegisterProjectFactory(new ProjectFactoryWrapper(this));
                
                // create the debugging session
                m_session = new DebuggingSession();
                
                // Until this assignment, an IConnectionNotifier request routed through
                // OnCreateService or GetService returns null.
                m_scriptDesignerLauncher = new ScriptViewHost();
            }
            catch (Exception e)
            {
                InitializeTrace.a(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                InitializeTrace.a(0, 0);
            }
        }

        /// <summary>
        /// Adds the debugging-enable command under a fixed command group and id 356. When the menu
        /// command service is missing or is not an OleMenuCommandService, the as cast gives null
        /// and no command is added.
        /// </summary>
        private void RegisterEnableDB2SQLDebuggingCommand()
        {
            // Check Menu Service
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (mcs != null)
            {
                CommandID cmdid = new CommandID(new Guid(global::Module.DecodeString("", 1)), 
                    356);
                // The command's behaviour comes from this OleMenuCommand subclass; the package
                // only adds it to the service.
                OleMenuCommand menuItemRunSrvDebugger = new Db2SqlDebugMenuCommand(cmdid);
                mcs.AddCommand(menuItemRunSrvDebugger);
            }
        }

        /// <summary>
        /// Add a menu to the IDE that when executed will display the DebuggerTaskStatus window.
        /// </summary>
        private void RegisterDebuggerTaskStatusCommand()
        {
            //Check Menu Service
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (mcs != null)
            {
                // Same pattern as the previous method, with id 354; the command object handles
                // showing the status window.
                CommandID cmdid = new CommandID(new Guid(global::Module.DecodeString("", 9)), 354);
                OleMenuCommand menuTaskManager = new TaskStatusMenuCommand(cmdid);
                mcs.AddCommand(menuTaskManager);
            }
        }

        /// <summary>
        /// Lets other code attach a handler to a command id. It returns null when the package is
        /// zombied or no OleMenuCommandService is available. Otherwise the new command has already
        /// been added to the service when it is returned, so the caller must not add it again.
        /// </summary>
        internal OleMenuCommand DefineCommandHandler(EventHandler handler, CommandID id)
        {
            if (Zombied) return null;

            // The as cast means a service of another type is treated like a missing one.
            IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            OleMenuCommand cmd = null;
            if (mcs != null)
            {
                cmd = new OleMenuCommand(handler, id);
                mcs.AddCommand(cmd);
            }
            return cmd;
        }

        /// <summary>
        /// Create services for the package.  
        /// </summary>
        /// <param name="container">The service container, a.k.a. package.</param>
        /// <param name="serviceType">The type of service that should be created.</param>
        /// <returns>Service object that was created.</returns>
        private object OnCreateService(IServiceContainer container, Type serviceType)
        {
            OnCreateServiceTrace.a(global::Module.DecodeString("", 4), TraceWriter.TraceCategory.Debugger, 2, fileName, 0);
            try
            {
                // Both checks throw ArgumentNullException before any branch runs, so a null
                // argument never reaches the type tests.
                if (container == null)
                {
                    throw new ArgumentNullException(global::Module.DecodeString("", 4));
                }
                if (serviceType == null)
                {
                    throw new ArgumentNullException(global::Module.DecodeString("", 4));
                }

                // These branches use the same fields and lazy creation as GetService, so a
                // promoted request and a direct request for IDebugEnvironment or IDebugProject get
                // the same object.
                if (serviceType == typeof(IDebugEnvironment))
                {
                    if (m_debugEnvironment == null)
                    {
                        CreateDebugEnvironment();
                    }
                    return m_debugEnvironment;
                }
                if (serviceType == typeof(CheckDebugSupportForLUWv8))
                {
                    // Builds a new support-check object each time the container invokes the
                    // callback for this type.
                    return new CheckDebugSupportForLUWv8();
                }
                if (serviceType == typeof(IConnectionNotifier))
                {
                    // The callback is registered before m_scriptDesignerLauncher is assigned in
                    // Initialize, so a request made in between receives null.
                    return m_scriptDesignerLauncher;
                }
                if (serviceType == typeof(IDebugProject))
                {
                    if (m_hierarchy == null)
                    {
                        CreateVirtualProject();
                    }
                    return m_hierarchy;
                }
                // Only the four types registered in Initialize are expected here; any other type
                // throws NotImplementedException, which is traced and rethrown.
                throw new NotImplementedException();
            }
            catch (Exception e)
            {
                OnCreateServiceTrace.a(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                OnCreateServiceTrace.a(0, 0);
            }
        }

        /// <summary>
        /// Release all the resources we are using.
        /// </summary>
        /// <param name="disposing">true if dispose was called explicitely</param>
        protected override void Dispose(bool disposing)
        {
            DisposeTrace.a(global::Module.DecodeString("", 16), TraceWriter.TraceCategory.Debugger, 2, fileName, 0);
            try
            {
                // Managed cleanup runs only for an explicit dispose; base.Dispose runs in both
                // cases.
                if (disposing)
                {
                    // The hierarchy is removed and solution events unadvised first.
                    // RemoveVirtualProject swallows its own exceptions, so the unregister steps
                    // after it still run.
                    RemoveVirtualProject();
                    UnregisterDebugProtocol();
                    UnregisterDebugOutput();

                    if (m_scriptDesignerLauncher != null)
                    {
                        m_scriptDesignerLauncher.Dispose();
                        // Clearing the field makes later IConnectionNotifier requests return null
                        // instead of a disposed object.
                        m_scriptDesignerLauncher = null;
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                DisposeTrace.a(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                DisposeTrace.a(0, 0);
            }
        }

        /// <summary>
        /// Maps an automation property name to a launcher by calling GetService, so each request
        /// gets a new launcher object. A name that matches no branch ends in the exception for
        /// E_INVALIDARG, and the finally block runs on both the return and the throw.
        /// </summary>
        protected override object GetAutomationObject(string propName)
        {
            GetAutomationObjectTrace.a(global::Module.DecodeString("", 19), TraceWriter.TraceCategory.Debugger, 1, fileName, 0);
            try
            {
                if (propName == global::Module.DecodeString("", 19))
                {
                    GetAutomationObjectTrace.c(0, global::Module.DecodeString("", 19));

                    return GetService(typeof(IDebugLaunch));
                }
                else if (propName == global::Module.DecodeString("", 19))
                {
                    GetAutomationObjectTrace.c(0, global::Module.DecodeString("", 19));

                    return GetService(typeof(IDebugLaunchUnified));
                }

                throw Marshal.GetExceptionForHR(VSConstants.E_INVALIDARG);
            }
            finally
            {
                GetAutomationObjectTrace.a(0, 0);
            }
        }
        #endregion Package Members

        #region Private Methods

        /// <summary>
        /// The direct cast throws InvalidCastException when the service object does not implement
        /// T; a null service passes through as null.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return (T)GetService(typeof(T));
        }

        /// <summary>
        /// Unlike GetService&lt;T&gt;, the as cast turns a service of the wrong type into null
        /// instead of throwing.
        /// </summary>
        public T TryGetService<T>() where T : class
        {
            return GetService(typeof(T)) as T;
        }

        /// <summary>
        /// Loads all packages that we need in this package
        /// </summary>
        internal void LoadRequiredPackages()
        {
            LoadRequiredPackagesTrace.a(global::Module.DecodeString("", 11), TraceWriter.TraceCategory.Debugger, 5, fileName, 0);
            Guid guid = new Guid(global::Module.DecodeString("", 11));
            // The GUID of the designer package type, read from the type's metadata, so it follows
            // whatever Guid attribute that type carries.
            Guid StoredProcGuid = typeof(IBMDesFMPkg).GUID;

            // GetService<IVsShell> casts directly, so a missing shell shows up as a
            // NullReferenceException at LoadPackage rather than here.
            IVsShell shell = GetService<IVsShell>();

            IVsPackage pkg = null;
            // Both loads are made only for their side effect. The returned package and the
            // HRESULTs are ignored, so a failed load does not stop Initialize.
            shell.LoadPackage(ref guid, out pkg);
            shell.LoadPackage(ref StoredProcGuid, out pkg);
            LoadRequiredPackagesTrace.a(0, 0);
        }

        /// <summary>
        /// creates a virtual project instance and registers it with solutions
        /// </summary>
        public void CreateVirtualProject()
        {
            IBM.Data.Tools.db2vutlx.TraceScope create_trace = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 0), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            int hr = 0;
            try
            {
                // Guarded so that a repeated call adds no second hierarchy and only traces.
                if (m_hierarchy == null)
                {
                    IVsSolution solution = GetService<IVsSolution>();
                    object isSolutionOpen;
                    // The HRESULT is overwritten without being checked; the unboxing on the next
                    // line is what fails if the property cannot be read.
                    hr = solution.GetProperty(IsSolutionOpenProperty, out isSolutionOpen);
                    if (!(bool)isSolutionOpen)
                    {
                        // An empty name and location with the stored flags give the hierarchy a
                        // solution to join when the IDE has none open.
                        hr = solution.CreateSolution(string.Empty, string.Empty, CreateSolutionFlags);
                    }
                    m_hierarchy = new VirtualProjectHierarchy();
                    // ExcludeFromSCC keeps the virtual project out of source control.
                    hr = solution.AddVirtualProject(m_hierarchy, (uint)__VSADDVPFLAGS.ADDVP_ExcludeFromSCC);
                    if (Microsoft.VisualStudio.ErrorHandler.Failed(hr))
                    {
                        // A failed add throws, except for this single HRESULT, which is tolerated
                        // and lets the method go on to subscribe to solution events.
                        if (hr != unchecked((int)0x80041FE3))
                            throw Marshal.GetExceptionForHR(hr);
                    }
                    // Subscribing lets OnAfterOpenSolution re-add the hierarchy and
                    // OnBeforeCloseSolution take it out again; the cookie is kept for
                    // RemoveVirtualProject to unadvise.
                    hr = solution.AdviseSolutionEvents(this, out m_solutionEventsCookie);
                    Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(hr);
                }
                else
                {
                    create_trace.c(0, global::Module.DecodeString("", 0));
                }
            }
            catch (Exception e)
            {
                // The HRESULT derived from the exception is passed along with the message before
                // rethrowing.
                create_trace.a(0, e.ToString(), Marshal.GetHRForException(e));
                throw e;
            }
            finally
            {
                create_trace.a(0, 0);
            }
        }

        /// <summary>
        /// Undoes CreateVirtualProject in two independent parts: it removes the hierarchy if
        /// present and unadvises if the cookie is nonzero. Exceptions are traced and not rethrown,
        /// so Dispose always goes on to its next steps.
        /// </summary>
        internal void RemoveVirtualProject()
        {
            IBM.Data.Tools.db2vutlx.TraceScope remove_trace = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 1), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            try
            {
                if (m_hierarchy != null)
                {
                    GetService<IVsSolution>().RemoveVirtualProject(m_hierarchy, 0);
                    // Clearing the field lets a later IDebugProject request create and add a new
                    // hierarchy.
                    m_hierarchy = null;
                }
                else
                {
                    remove_trace.c(0, global::Module.DecodeString("", 1));
                }
                if (m_solutionEventsCookie != 0)
                {
                    GetService<IVsSolution>().UnadviseSolutionEvents(m_solutionEventsCookie);
                    m_solutionEventsCookie = 0;
                }
            }
            catch (Exception e)
            {
                remove_trace.a(0, e.ToString(), 0);
            }
            finally
            {
                remove_trace.a(0, 0);
            }

        }

        /// <summary>
        /// Register the debug protocol
        /// </summary>
        private void RegisterDebugProtocol()
        {
            IBM.Data.Tools.db2vutlx.TraceScope reg_trace = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 7), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            try
            {
                // The direct cast throws if the shell hands back an object of another type; a null
                // result skips registration.
                IVsDebuggableProtocol protocol = (IVsDebuggableProtocol)GetService(typeof(IVsDebuggableProtocol));
                if (protocol != null)
                {
                    string item = global::Module.DecodeString("", 7);
                    // A failure code throws. A success code of 1 (S_FALSE) leads to registration,
                    // while S_OK or any other success code leaves the protocol untouched, so
                    // repeated initialization does not add it twice.
                    int hr = protocol.IsProtocolDebuggable(item);
                    if (Microsoft.VisualStudio.ErrorHandler.Failed(hr))
                        throw Marshal.GetExceptionForHR(hr);

                    if (1 == hr)
                    {
                        hr = protocol.AddDebuggableProtocol(item);
                        if (Microsoft.VisualStudio.ErrorHandler.Failed(hr))
                            throw Marshal.GetExceptionForHR(hr);
                    }
                }
            }
            finally
            {
                // There is no catch, so a failure propagates to Initialize, which rethrows and
                // skips its remaining steps.
                reg_trace.a(0, 0);
            }
        }

        /// <summary>
        /// Uses TryGetService so that a missing or mismatched service is skipped instead of
        /// throwing; the result of RemoveDebuggableProtocol is not checked.
        /// </summary>
        private void UnregisterDebugProtocol()
        {
            IBM.Data.Tools.db2vutlx.TraceScope unreg_trace = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 3), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            IVsDebuggableProtocol protocol = TryGetService<IVsDebuggableProtocol>();
            if (protocol != null)
                protocol.RemoveDebuggableProtocol(s_debugProtocolPrefix);
            unreg_trace.a(0, 0);
        }

        /// <summary>
        /// Adds this package as an output listener; DebugOutput then reaches outputDebugString,
        /// which forwards to WriteDebugMessage. Exceptions are traced and dropped so Initialize
        /// continues.
        /// </summary>
        private void RegisterDebugOutput()
        {
            IBM.Data.Tools.db2vutlx.TraceScope reg_trace = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 8), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            try
            {
                DebugOutput.AddOutputListener(this);
            }
            catch (Exception e)
            {
                reg_trace.a(0, e.ToString(), 0);
            }
            finally 
            {
                reg_trace.a(0, 0);
            }
        }

        /// <summary>
        /// Counterpart of RegisterDebugOutput, called from Dispose; failures are traced and dropped
        /// so disposal continues.
        /// </summary>
        private void UnregisterDebugOutput()
        {
            IBM.Data.Tools.db2vutlx.TraceScope unreg_trace = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 13), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            try
            {
                DebugOutput.RemoveOutputListener(this);
            }
            catch (Exception e)
            {
                unreg_trace.a(0, e.ToString(), 0);
            }
            finally
            {
                unreg_trace.a(0, 0);
            }
        }

        /// <summary>
        /// Returns false when the shell is unavailable or GetProperty fails; otherwise the property
        /// value is unboxed as bool.
        /// </summary>
        private bool InCmdLineMode()
        {
            bool cmdLineMode = false;

            InCmdLineModeTrace.a(global::Module.DecodeString("", 12), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            IVsShell shell = GetService(typeof(IVsShell)) as IVsShell;
            if (shell != null)
            {
                object result = null;
                int hr = shell.GetProperty(InCmdLineModeProperty, out result);
                if (Microsoft.VisualStudio.ErrorHandler.Succeeded(hr))
                    cmdLineMode = (bool)result;
            }
            InCmdLineModeTrace.a(0, cmdLineMode?1:0);

            return cmdLineMode; 
        }

        /// <summary>
        /// Its own null check makes repeated calls harmless, so the existing environment object is
        /// never replaced.
        /// </summary>
        private void CreateDebugEnvironment() 
        {
            IBM.Data.Tools.db2vutlx.TraceScope createEnv = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 6), TraceWriter.TraceCategory.Debugger, 3, fileName);
            if (m_debugEnvironment == null)
                m_debugEnvironment = new DebugEnvironment();
            createEnv.a(0, 0);
        }

        /// <summary>
        /// Indicates if IDE scripting, automation, or macro is running.
        /// </summary>
        /// <returns>true if running in automation.</returns>
        private bool InAutomationFunction()
        {
            bool is_in_func = false;

            InAutomationFunctionTrace.a(global::Module.DecodeString("", 5), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            // The as cast makes a missing extensibility service count as not running in
            // automation.
            EnvDTE.IVsExtensibility iext = GetService(typeof(EnvDTE.IVsExtensibility)) as EnvDTE.IVsExtensibility;
            if (iext != null)
            {
                int result = 0;
                result = iext.IsInAutomationFunction();
                // Any nonzero return counts as running in automation.
                is_in_func = (result != 0);
            }
            InAutomationFunctionTrace.a(0, is_in_func?1:0);
            return is_in_func;
        }

        /// <summary>
        /// Report and exception encountered in the DebuggerPackage.cs.
        /// </summary>
        /// <param name="e">The exception encountered.</param>
        /// <param name="title">Title for the error message.</param>
        internal void ReportException(System.Exception e, ResourceID title)
        {
            ReportExceptionTrace.a(global::Module.DecodeString("", 18), TraceWriter.TraceCategory.Debugger, 2, fileName, 0);
            try
            {
                // The HRESULT is derived from the exception; a cancelled save prompt is not
                // reported at all.
                int hr = Marshal.GetHRForException(e);
                if(hr != VSConstants.OLE_E_PROMPTSAVECANCELLED)
                {
                    IVsUIShell uiShell = GetService(typeof(IVsUIShell)) as IVsUIShell;
                    if(uiShell != null)
                    {
                        // The error is recorded on the shell before any dialog is shown, so an
                        // automation caller can read the HRESULT and message even when no dialog
                        // appears.
                        uiShell.SetErrorInfo(hr, e.Message, 0, null, null);

                        // The dialog appears only when neither automation nor command-line mode is
                        // active.
                        if (!InAutomationFunction() && !InCmdLineMode())
                            // During automation or macro execution, this will fail
                            System.Windows.Forms.MessageBox.Show(GetDialogOwnerHwnd(), e.Message, (string)title,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            finally
            {
                ReportExceptionTrace.a(0, 0);
            }
        }

        /// <summary>
        /// Loads string resource 135 from this package's resources, identified by the package's own
        /// type GUID. The HRESULT from LoadPackageString is ignored.
        /// </summary>
        public string GetProductName()
        {
            uint productNameId = 135u;
            string name = "";
            IVsShell shell = GetService<IVsShell>();
            Guid package = GetType().GUID;
            shell.LoadPackageString(ref package, productNameId, out name);
            return name;
        }

        /// <summary>
        /// Wraps the shell's dialog owner handle in an IWin32Window so that MessageBox.Show parents
        /// its dialog on the IDE window; the HRESULT is not checked.
        /// </summary>
        public System.Windows.Forms.IWin32Window GetDialogOwnerHwnd()
        {
            IVsUIShell uiShell = GetService<IVsUIShell>();
            IntPtr hwnd = IntPtr.Zero;
            uiShell.GetDialogOwnerHwnd(out hwnd);
            return new WindowWrapper(hwnd);
        }

        /// <summary>
        /// Writes a message to the output pane whose GUID is stored below. Null and empty messages
        /// are only traced. If GetPane fails or returns no pane, the message is dropped, since no
        /// pane is created here. OutputStringThreadSafe allows the call from a thread other than
        /// the UI thread.
        /// </summary>
        internal void WriteDebugMessage(string message) 
        {
            WriteDebugMessageTrace.a(global::Module.DecodeString("", 9), TraceWriter.TraceCategory.Debugger, 3, fileName, 0);
            if (message != null)
            {
                if (message.Length > 0)
                {
                    WriteDebugMessageTrace.c(0, message);
                    Guid guid = new Guid(global::Module.DecodeString("", 9));
                    // A direct cast, so a null output window service would throw at GetPane.
                    IVsOutputWindow outputWindow = (IVsOutputWindow)GetService(typeof(IVsOutputWindow));
                    IVsOutputWindowPane pane = null;
                    int hr = outputWindow.GetPane(ref guid, out pane);
                    if (Microsoft.VisualStudio.ErrorHandler.Succeeded(hr) && pane != null)
                        pane.OutputStringThreadSafe(message);
                }
                else
                {
                    WriteDebugMessageTrace.c(0, global::Module.DecodeString("", 9));
                }
            }
            else
            {
                WriteDebugMessageTrace.c(0, global::Module.DecodeString("", 9));
            }

            WriteDebugMessageTrace.a(0, 0);
        }

        /// <summary>
        /// Static and independent of s_Instance: the three data services come from
        /// Package.GetGlobalService, and the helper rewrites connectionXml in place through ref
        /// before the rewritten value is returned.
        /// </summary>
        internal static string CorrectConnectionStringInConnectionXml(string connectionXml)
        {
            IBM.Data.Tools.db2vutlx.TraceScope correctXml = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 18), TraceWriter.TraceCategory.Debugger, 5, fileName);
            correctXml.a(0, connectionXml);

            // Each cast throws if the global service is of another type; a missing service reaches
            // the helper as null.
            Microsoft.VisualStudio.Data.DataExplorerConnectionManager manager = (Microsoft.VisualStudio.Data.DataExplorerConnectionManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager));
            Microsoft.VisualStudio.Data.DataProviderManager providerManager = (Microsoft.VisualStudio.Data.DataProviderManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataProviderManager));
            Microsoft.VisualStudio.Data.DataConnectionFactory connectionFactory = (Microsoft.VisualStudio.Data.DataConnectionFactory)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataConnectionFactory));

            IBM.Data.Tools.db2vcnui.MVSDataHelpers.CorrectConnectionStringInConnectionXml(manager, providerManager, connectionFactory, ref connectionXml);

            correctXml.a(1, connectionXml);
            correctXml.a(0, 0);

            return connectionXml;
        }

        /// <summary>
        /// Return the connection string (with password) for a provider name from the Data Sources
        /// </summary>
        /// <param name="providerName">The provider name, ex. "ibm.data.db2.iseries.91"</param>
        /// <param name="connectionString">[in/out] The incoming connection string without password.  
        /// The outgoing connection string with password if found</param>
        /// <returns>true if the connection string with password is found.  false if it is not.</returns>
        public static bool ConnectionStringWithPasswordFromConnectionStringWithoutPassword(string providerName, ref string connectionString)
        {
            // The boolean result and the rewritten connection string both come straight from the
            // helper; nothing is traced here.
            Microsoft.VisualStudio.Data.DataExplorerConnectionManager manager = (Microsoft.VisualStudio.Data.DataExplorerConnectionManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager));
            Microsoft.VisualStudio.Data.DataProviderManager providerManager = (Microsoft.VisualStudio.Data.DataProviderManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataProviderManager));
            Microsoft.VisualStudio.Data.DataConnectionFactory connectionFactory = (Microsoft.VisualStudio.Data.DataConnectionFactory)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataConnectionFactory));

            return IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(manager, providerManager, connectionFactory, providerName, ref connectionString);
        }

        /// <summary>
        /// Works in two steps: it looks up the invariant name and stored connection string for a
        /// named connection, then tries to add its password. False from either step makes the
        /// result false; after a failed first step, the out values are whatever that helper set.
        /// </summary>
        public static bool ConnectionStringFromConnectionName(string connectionName, out string invariantName, out string connectionString)
        {
            Microsoft.VisualStudio.Data.DataConnectionFactory factory = (Microsoft.VisualStudio.Data.DataConnectionFactory)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataConnectionFactory));
            Microsoft.VisualStudio.Data.DataExplorerConnectionManager manager = (Microsoft.VisualStudio.Data.DataExplorerConnectionManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager));
            Microsoft.VisualStudio.Data.DataProviderManager providerManager = (Microsoft.VisualStudio.Data.DataProviderManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataProviderManager));

            bool success = IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringFromConnectionName(factory, manager, providerManager, connectionName, out invariantName, out connectionString); 
            
            // The second step runs only after the first succeeds, because it needs the invariant
            // name the first step produced.
            if (success) success = IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(manager, providerManager, factory, invariantName, ref connectionString);

            return success;
        }

        /// <summary>
        /// Maps a provider name to its GUID, finds a stored connection matching the connection
        /// string, and returns that connection's DisplayName. connectionName stays null and the
        /// result false unless both lookups succeed.
        /// </summary>
        internal static bool ConnectionNameFromConnectionString(string connectionString, string providerName, out string connectionName)
        {
            bool foundIt = false;

            // Assigned first so the out parameter is definite on every return path.
            connectionName = null;
            Microsoft.VisualStudio.Data.DataExplorerConnectionManager manager = (Microsoft.VisualStudio.Data.DataExplorerConnectionManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager));
            Microsoft.VisualStudio.Data.DataConnectionFactory factory = (Microsoft.VisualStudio.Data.DataConnectionFactory)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataConnectionFactory));
            Microsoft.VisualStudio.Data.DataProviderManager providerManager = (Microsoft.VisualStudio.Data.DataProviderManager)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Data.DataProviderManager));

            Microsoft.VisualStudio.Data.DataExplorerConnection connection = null;
            Guid providerGuid = Guid.Empty;
            if(IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionProviderFromName(providerManager, providerName, out providerGuid))
            {
                if (IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionFromConnectionString(manager, factory, providerGuid, connectionString, out connection))
                {
                    connectionName = connection.DisplayName;
                    foundIt = true;
                }
            }

            return foundIt;
        }

        /// <summary>
        /// Parses the string with DbConnectionStringBuilder, removes two keys and writes back the
        /// rebuilt string. Remove returns false for an absent key without throwing, while malformed
        /// input throws ArgumentException on assignment. The rebuilt string comes from the
        /// remaining pairs, so its quoting and spacing may differ from the input.
        /// </summary>
        internal static bool RemovePassword(ref string connectionString)
        {
            IBM.Data.Tools.db2vutlx.TraceScope removePW = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 17), TraceWriter.TraceCategory.Debugger, 3, fileName);
            bool foundIt = true;

            DbConnectionStringBuilder parser = new DbConnectionStringBuilder();
            parser.ConnectionString = connectionString;
            parser.Remove(global::Module.DecodeString("", 17));
            parser.Remove(global::Module.DecodeString("", 17));
            connectionString = parser.ConnectionString;
            removePW.a(0, foundIt?1:0);
            return foundIt;
        }

        /// <summary>
        /// Does nothing when no package instance exists or the status bar service is missing; the
        /// ResourceID becomes the text through an explicit cast.
        /// </summary>
        internal static void SetStatusBarText(ResourceID text)
        {
            if (s_Instance != null)
            {
                IVsStatusbar status = s_Instance.GetService<IVsStatusbar>();
                if (status != null) 
                    status.SetText((string)text);
            }
        }

        /// <summary>
        /// To set wait cursor on UI thread from non-UI thread
        /// </summary>
        internal static void StartWaitCursor()
        {
            // Unlike SetStatusBarText, this does not null-check the shell service, so a missing
            // IVsUIShell throws NullReferenceException here.
            if (s_Instance != null)
            {
                IVsUIShell shell = s_Instance.GetService<IVsUIShell>();
                shell.SetWaitCursor();
            }
        }

        /// <summary>
        /// Null until Initialize creates the session.
        /// </summary>
        public DebuggingSession session
        {
            get
            {
                return m_session;
            }
        }

        /// <summary>
        /// The listener is created on the first call; every call, first or later, then reports the
        /// session start to it.
        /// </summary>
        public static void StartAnimation()
        {
            if (s_Instance != null)
            {
                if (s_Instance.m_animator == null)
                {
                    s_Instance.m_animator = new IBM.Data.Tools.Debugger.Client.DebugModeListener();
                    s_Instance.m_animator.OnDebugSessionStarted();
                }
                else
                {
                    s_Instance.m_animator.OnDebugSessionStarted();
                }
            }
        }

        /// <summary>
        /// A no-op until StartAnimation has created the listener.
        /// </summary>
        public static void StopAnimation()
        {
            if (s_Instance != null)
            {
                if (s_Instance.m_animator != null)
                    s_Instance.m_animator.OnDebugSessionEnded();
            }
        }

        /// <summary>
        /// Find the existing tool window (Restore) or create a new one.
        /// </summary>
        internal void ShowDebuggerTaskStatus()
        {
            // Finds pane 0 or creates it, then shows its frame; a missing pane or a frame of
            // another type throws TaskStatusWindowPaneException.
            Microsoft.VisualStudio.Shell.ToolWindowPane window = FindToolWindow(typeof(DebuggerTaskStatusWindowPane), 0, true);
            if (window == null)
            {
                throw new TaskStatusWindowPaneException();
            }
            Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame = window.Frame as IVsWindowFrame;
            if (windowFrame == null)
            {
                throw new TaskStatusWindowPaneException();
            }
            // ThrowOnFailure turns a failed Show into an exception for the caller.
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }

        /// <summary>
        /// Show Server Explorer.
        /// </summary>
        public void ShowServerExplorer()
        {
            // Runs a DTE command by name with empty arguments.
            EnvDTE._DTE d = this.GetService<EnvDTE._DTE>();
            d.ExecuteCommand(global::Module.DecodeString("", 14), "");
        }

        #endregion

        #region IVsSolutionEvents Members
        #region IVsSolutionEvents Members

        /// <summary>
        /// Of the solution event callbacks, only OnAfterOpenSolution and OnBeforeCloseSolution do
        /// any work; the rest return S_OK.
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
        /// When a solution opens and a hierarchy exists, the same hierarchy is added to the new
        /// solution, and the add's HRESULT is returned to the shell.
        /// </summary>
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            IBM.Data.Tools.db2vutlx.TraceScope solutionOpen = new IBM.Data.Tools.db2vutlx.TraceScope(global::Module.DecodeString("", 18), TraceWriter.TraceCategory.Debugger, 2, fileName, 0);
            int hr = VSConstants.S_OK;
            try
            {
                if (m_hierarchy != null)
                {
                    IVsSolution solution = GetService<IVsSolution>();
                    hr = solution.AddVirtualProject(m_hierarchy, (uint)__VSADDVPFLAGS.ADDVP_ExcludeFromSCC);
                }
            }
            catch (Exception e)
            {
                solutionOpen.a(0, e.ToString(), 0);
                throw e;
            }
            finally
            {
                solutionOpen.a(0, 0);
            }
            return hr;
        }

        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            // Remove our projects from the solution to emulate a solution load.
            IVsSolution solution = GetService<IVsSolution>();
            // m_hierarchy is not cleared here, so OnAfterOpenSolution can add the same object to
            // the next solution that opens.
            solution.RemoveVirtualProject(m_hierarchy, RemoveVirtualProjectFlags);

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

        #endregion
        #endregion

        #region IDebugOutput Members

        /// <summary>
        /// IDebugOutput callback reached after RegisterDebugOutput; messages travel from
        /// DebugOutput through here to WriteDebugMessage.
        /// </summary>
        public void outputDebugString(string Message)
        {
            this.WriteDebugMessage(Message);
        }

        #endregion
    }
}
