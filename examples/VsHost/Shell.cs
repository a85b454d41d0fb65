// VsHost: the site of the add-in's packages. It answers QueryService with stand-ins of the shell's
// services (only the members the add-in calls), with the services the packages proffer, and loads
// the add-in's packages as Visual Studio does: by type, sited, then initialised.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VsHost
{
    sealed class Shell : IOleServiceProvider
    {
        // The Visual Studio version VsHost plays: 2008 (9.0), the registry root of the debugger package.
        private const string Version = "9.0";

        private readonly Assembly addIn;
        private readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();
        private readonly Dictionary<uint, KeyValuePair<Guid, IOleServiceProvider>> proffered = new Dictionary<uint, KeyValuePair<Guid, IOleServiceProvider>>();
        private readonly Dictionary<Type, IVsPackage> packages = new Dictionary<Type, IVsPackage>();
        private readonly Dictionary<uint, object> registered = new Dictionary<uint, object>();
        private readonly Dictionary<Guid, IVsOutputWindowPane> panes = new Dictionary<Guid, IVsOutputWindowPane>();
        private readonly List<IVsHierarchy> virtualProjects = new List<IVsHierarchy>();
        private readonly Dictionary<Guid, IVsEditorFactory> editors = new Dictionary<Guid, IVsEditorFactory>();
        private uint lastCookie;
        private Form mainWindow;

        public Shell(Assembly addIn)
        {
            this.addIn = addIn;
            Offer(StandIn.Of<IVsShell>(
                ("LoadPackage", a => { a[1] = LoadPackage((Guid)a[0]); return a[1] == null ? VSConstants.E_FAIL : VSConstants.S_OK; }),
                ("GetProperty", a =>
                {
                    // VsHost shows its windows: it is not Visual Studio's command-line (no UI) mode.
                    if ((int)a[0] != (int)__VSSPROPID.VSSPROPID_IsInCommandLineMode) return VSConstants.E_NOTIMPL;
                    a[1] = false;
                    return VSConstants.S_OK;
                })), typeof(SVsShell), typeof(IVsShell));
            Offer(StandIn.Of<IVsUIShell>(
                ("ShowMessageBox", a =>
                {
                    MessageBoxIcon[] icons = { MessageBoxIcon.None, MessageBoxIcon.Error, MessageBoxIcon.Question, MessageBoxIcon.Warning, MessageBoxIcon.Information };
                    a[10] = (int)MessageBox.Show((string)a[3], (string)a[2], (MessageBoxButtons)(int)a[6], icons[(int)a[8]]);
                    return VSConstants.S_OK;
                }),
                ("SetWaitCursor", a => { Cursor.Current = Cursors.WaitCursor; return VSConstants.S_OK; }),
                // As Visual Studio's main window does, a window of VsHost owns the dialogs when none is active.
                ("GetDialogOwnerHwnd", a => { a[0] = (Form.ActiveForm ?? MainWindow).Handle; return VSConstants.S_OK; }),
                ("CreateToolWindow", a => { a[9] = Frame.Of(this, a[2] as IVsWindowPane, (string)a[7]); return VSConstants.S_OK; })),
                typeof(SVsUIShell), typeof(IVsUIShell));
            Offer(StandIn.Of<IVsOutputWindow>(
                ("GetPane", a => { a[1] = Pane((Guid)a[0]); return VSConstants.S_OK; }),
                ("CreatePane", a => { Pane((Guid)a[0]); return VSConstants.S_OK; })), typeof(SVsOutputWindow), typeof(IVsOutputWindow));
            Offer(StandIn.Of<IVsStatusbar>(
                ("SetText", a => { Console.WriteLine("status: " + a[0]); return VSConstants.S_OK; }),
                ("SetWaitCursor", a => { Cursor.Current = Cursors.WaitCursor; return VSConstants.S_OK; })), typeof(SVsStatusbar), typeof(IVsStatusbar));
            // The solution (Solution.cs) is open, its C# project selected; a solution made silently (as
            // a designer with a code view asks) is an empty one.
            this.solution = new Solution();
            Offer(StandIn.Of<IVsSolution>(
                ("GetProperty", a =>
                {
                    if ((int)a[0] != (int)__VSPROPID.VSPROPID_IsSolutionOpen) return VSConstants.E_NOTIMPL;
                    a[1] = this.solutionOpen;
                    return VSConstants.S_OK;
                }),
                ("CreateSolution", a => { this.solutionOpen = true; return VSConstants.S_OK; }),
                ("GetProjectOfGuid", a => { a[1] = this.solution.ProjectOfGuid((Guid)a[0]); return a[1] == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK; }),
                ("SaveSolutionElement", a => this.solution.Save((IVsHierarchy)a[1])),
                ("AdviseSolutionEvents", a => { a[1] = Register(a[0]); return VSConstants.S_OK; }),
                ("UnadviseSolutionEvents", a => { this.registered.Remove((uint)a[0]); return VSConstants.S_OK; }),
                ("AddVirtualProject", a => { this.virtualProjects.Add((IVsHierarchy)a[0]); return VSConstants.S_OK; }),
                ("RemoveVirtualProject", a => this.virtualProjects.Remove((IVsHierarchy)a[0]) ? VSConstants.S_OK : VSConstants.E_INVALIDARG)),
                typeof(SVsSolution), typeof(IVsSolution));
            // The debugger is in design mode; a launch is told, and fails as the debug engine it names
            // is not registered (the native debug engine is not here), as Visual Studio's does then.
            Offer(StandIn.Of<IVsDebugger>(
                ("GetMode", a => { ((DBGMODE[])a[0])[0] = DBGMODE.DBGMODE_Design; return VSConstants.S_OK; }),
                ("AdviseDebuggerEvents", a => { a[1] = Register(a[0]); return VSConstants.S_OK; }),
                ("UnadviseDebuggerEvents", a => this.registered.Remove((uint)a[0]) ? VSConstants.S_OK : VSConstants.E_INVALIDARG),
                ("LaunchDebugTargets", a => Debugger.LaunchDebugTargets((uint)a[0], (IntPtr)a[1]))), typeof(SVsShellDebugger), typeof(IVsDebugger));
            Offer(Debugger.Protocols(), typeof(SVsDebuggableProtocol), typeof(IVsDebuggableProtocol));
            // The DB2 SQL language service's procedure body locator (its stand-in, db2vls91).
            Offer(new db2vls91.ProcedureBodyLocator(), typeof(IBM.Data.Tools.LanguageService.IDB2ProcedureBodyLocator));
            Offer(StandIn.Of<IVsMonitorSelection>(
                ("GetCurrentSelection", a => { a[0] = Marshal.GetIUnknownForObject(this.solution.Projects[0].Hierarchy); a[1] = VSConstants.VSITEMID_ROOT; return VSConstants.S_OK; })),
                typeof(SVsShellMonitorSelection), typeof(IVsMonitorSelection));
            // An editor's help context (F1) is kept, and made the selection's, with nothing more done.
            Offer(StandIn.Of<IVsMonitorUserContext>(
                ("CreateEmptyContext", a =>
                {
                    a[0] = StandIn.Of<IVsUserContext>(("AdviseUpdate", b => { b[1] = Register(b[0]); return VSConstants.S_OK; }),
                        ("UnadviseUpdate", b => this.registered.Remove((uint)b[0]) ? VSConstants.S_OK : VSConstants.E_INVALIDARG));
                    return VSConstants.S_OK;
                })), typeof(SVsMonitorUserContext), typeof(IVsMonitorUserContext));
            Offer(StandIn.Of<IVsTrackSelectionEx>(("OnElementValueChange", a => VSConstants.S_OK)), typeof(SVsTrackSelectionEx), typeof(IVsTrackSelectionEx));
            // Editors and project types: the shell sites an editor factory when it is registered.
            Offer(StandIn.Of<IVsRegisterEditors>(
                ("RegisterEditor", a => { ErrorHandler.ThrowOnFailure(((IVsEditorFactory)a[1]).SetSite(this)); this.editors[(Guid)a[0]] = (IVsEditorFactory)a[1]; a[2] = Register(a[1]); return VSConstants.S_OK; }),
                ("UnregisterEditor", a => { object f; return this.registered.TryGetValue((uint)a[0], out f) && this.registered.Remove((uint)a[0]) ? ((IVsEditorFactory)f).Close() : VSConstants.E_INVALIDARG; })),
                typeof(SVsRegisterEditors), typeof(IVsRegisterEditors));
            // A document opens in a window of its own: the editor registered for the type makes its view.
            Offer(StandIn.Of<IVsUIShellOpenDocument>(
                ("OpenSpecificEditor", a =>
                {
                    IVsEditorFactory factory;
                    IntPtr view, data;
                    string caption;
                    Guid cmdUI;
                    int flags;
                    if (!this.editors.TryGetValue((Guid)a[2], out factory)) return VSConstants.E_FAIL;
                    int hr = factory.CreateEditorInstance(VSConstants.CEF_OPENFILE, (string)a[1], (string)a[3], (IVsHierarchy)a[6], (uint)a[7], (IntPtr)a[8], out view, out data, out caption, out cmdUI, out flags);
                    if (ErrorHandler.Succeeded(hr)) a[10] = Frame.Of(this, Marshal.GetObjectForIUnknown(view) as IVsWindowPane, (string)a[1] + caption, (Guid)a[4], Marshal.GetObjectForIUnknown(data) as IVsPersistDocData);
                    return hr;
                })), typeof(SVsUIShellOpenDocument), typeof(IVsUIShellOpenDocument));
            Offer(StandIn.Of<IVsRegisterProjectTypes>(
                ("RegisterProjectType", a => { a[2] = Register(a[1]); return VSConstants.S_OK; }),
                ("UnregisterProjectType", a => this.registered.Remove((uint)a[0]) ? VSConstants.S_OK : VSConstants.E_INVALIDARG)),
                typeof(SVsRegisterProjectTypes), typeof(IVsRegisterProjectTypes));
            Offer(StandIn.Of<IProfferService>(
                ("ProfferService", a =>
                {
                    uint cookie = Register(a[1]);
                    this.proffered[cookie] = new KeyValuePair<Guid, IOleServiceProvider>((Guid)a[0], (IOleServiceProvider)a[1]);
                    a[2] = cookie;
                    return VSConstants.S_OK;
                }),
                ("RevokeService", a => this.proffered.Remove((uint)a[0]) ? VSConstants.S_OK : VSConstants.E_INVALIDARG)),
                typeof(SProfferService), typeof(IProfferService));
            // DTE and _DTE are one COM interface (one GUID): the stand-in serves both. The active window
            // is the tool window shown (Frame.cs); the active document is the one a job opened. Its main
            // window is VsHost's.
            // Its Output window has panes that write to the console.
            EnvDTE.OutputWindowPane outputPane = StandIn.Of<EnvDTE.OutputWindowPane>(
                ("OutputString", a => { Console.Write(a[0]); return null; }), ("Activate", a => null), ("Clear", a => null), ("ForceItemsToTaskList", a => null));
            EnvDTE.OutputWindow outputWindow = StandIn.Of<EnvDTE.OutputWindow>(
                ("get_OutputWindowPanes", a => StandIn.Of<EnvDTE.OutputWindowPanes>(("Add", b => outputPane))));
            EnvDTE.Window output = StandIn.Of<EnvDTE.Window>(("get_Object", a => outputWindow), ("Activate", a => null));
            EnvDTE.Windows windows = StandIn.Of<EnvDTE.Windows>(("Item", a => EnvDTE.Constants.vsWindowKindOutput.Equals(a[0]) ? output : null));
            // No command bar is there: the add-in finds none of the toolbars and menus it looks for.
            Microsoft.VisualStudio.CommandBars.CommandBars commandBars = StandIn.Of<Microsoft.VisualStudio.CommandBars.CommandBars>(
                ("GetEnumerator", a => new object[0].GetEnumerator()));
            // Like Visual Studio's, it is a service provider too (the shell's services).
            Offer(StandIn.Of<EnvDTE.DTE>(new[] { typeof(EnvDTE80.DTE2) }, ("get_Version", a => Version), ("get_RegistryRoot", a => RegistryRoot), ("get_ActiveDocument", a => this.solution.ActiveDocument), ("get_ActiveWindow", a => Frame.ActiveWindow), ("get_MainWindow", a => Frame.Window(MainWindow)), ("get_Windows", a => windows),
                ("get_CommandBars", a => commandBars), ("get_Globals", a => null), ("get_Solution", a => this.solution.Dte),
                // A file opened is shown in a window of its own, its text in the editor.
                ("get_ItemOperations", a => StandIn.Of<EnvDTE.ItemOperations>(("OpenFile", b => Editor.Open((string)b[0])))),
                // Of its named commands, the Toolbox's that installs the controls copied for it.
                ("ExecuteCommand", a =>
                {
                    if ((string)a[0] != "Tools.InstallCommunityControls") throw new NotImplementedException("VsHost: the command " + a[0] + " is not there yet");
                    Toolbox.InstallCommunityControls();
                    return null;
                }),
                // Its debugger is in design mode (no debug session runs).
                ("get_Debugger", a => StandIn.Of<EnvDTE.Debugger>(("get_CurrentMode", b => EnvDTE.dbgDebugMode.dbgDesignMode))),
                // An automation object is asked of the packages loaded, as the shell does of the package registered for it.
                ("GetObject", a =>
                {
                    // Its own Help2 shows the topic of an F1 keyword (here: tells it).
                    if ((string)a[0] == "Help2") return StandIn.Of<Microsoft.VisualStudio.VSHelp80.Help2>(("DisplayTopicFromF1Keyword", b => { Console.WriteLine("help: topic {0}", b[0]); return null; }));
                    object o = null;
                    return this.packages.Values.Any(p => ErrorHandler.Succeeded(p.GetAutomationObject((string)a[0], out o))) ? o : null;
                }),
                ("QueryService", a => { Guid sid = (Guid)a[0], iid = (Guid)a[1]; IntPtr p; int hr = QueryService(ref sid, ref iid, out p); a[2] = p; return hr; })), typeof(EnvDTE.DTE));
            // A class is made as COM makes one registered by the add-in's assemblies, or Visual Studio's
            // text editor (Editor.cs); any other is not registered (as the native debug engine's classes are not here).
            Offer(StandIn.Of<ILocalRegistry2>(("GetLocalRegistryRoot", a => { a[0] = RegistryRoot; return VSConstants.S_OK; }),
                ("CreateInstance", a =>
                {
                    Type made = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => t.GUID == (Guid)a[0] && t.IsClass && !t.IsImport && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
                    object editor = Editor.Make((Guid)a[0]);
                    if (made == null && editor == null) return REGDB_E_CLASSNOTREG;
                    a[4] = Marshal.GetIUnknownForObject(editor ?? Activator.CreateInstance(made));
                    return VSConstants.S_OK;
                })), typeof(SLocalRegistry), typeof(ILocalRegistry2));
            RegisterAddIn();
            Toolbox.UserFolder();
            Sdk.Install();
            // Visual Studio is a windowed process: it has no console to read (a read gives nothing).
            Console.SetIn(TextReader.Null);
        }

        private readonly Solution solution;

        /// <summary>The solution Visual Studio has open.</summary>
        public Solution Solution
        {
            get { return this.solution; }
        }
        private bool solutionOpen = true;
        private const string RegistryRoot = @"Software\Microsoft\VisualStudio\" + Version;
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        /// <summary>
        /// Writes the registration that the add-in's installation gives Visual Studio and that the
        /// add-in reads back: the Codebase of its data project package, whose folder is the tools
        /// folder (the provider loads its extensions and data files from there).
        /// </summary>
        private void RegisterAddIn()
        {
            // The native debug engine's classes (its stand-in) are registered beside the add-in.
            Assembly.Load("db2vdbg91");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryRoot + @"\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}"))
            {
                key.SetValue("Codebase", Path.GetDirectoryName(this.addIn.Location) + @"\" + Path.GetFileName(this.addIn.Location));
                // The add-in's package under this GUID is the DB2 data provider's (its class carries no GUID).
                key.SetValue("Class", "IBM.Data.Tools.Provider.Package.Common.VSServiceProvider");
            }
        }

        /// <summary>
        /// The data services of Visual Studio's Server Explorer (asked for by their classes): the data
        /// providers registered and, for each connection given (its name, provider and connection
        /// string), a data connection in the explorer.
        /// </summary>
        public void OfferDataServices(DataProvider[] providers, params Tuple<string, Guid, string>[] connections)
        {
            DataProviderManager providerManager = new DataProviderManager(providers);
            DataConnectionFactory connectionFactory = new DataConnectionFactory(providerManager, null);
            DataConnectionManager connectionManager = new DataConnectionManager(connectionFactory);
            DataExplorerConnectionManager explorer = new DataExplorerConnectionManager(providerManager, connectionManager);
            foreach (Tuple<string, Guid, string> connection in connections.Where(c => providerManager.GetDataProvider(c.Item2) != null))
            {
                explorer.AddConnection(connection.Item1, connection.Item2, connection.Item3, false);
            }
            Offer(providerManager, typeof(DataProviderManager));
            Offer(connectionFactory, typeof(DataConnectionFactory));
            Offer(connectionManager, typeof(DataConnectionManager));
            Offer(explorer, typeof(DataExplorerConnectionManager));
        }

        private void Offer(object service, params Type[] ids)
        {
            foreach (Type id in ids)
            {
                this.services[id.GUID] = service;
            }
        }

        /// <summary>The window that stands for Visual Studio's main window (never shown).</summary>
        private Form MainWindow
        {
            get { return this.mainWindow ?? (this.mainWindow = new Form { Text = "VsHost", ShowInTaskbar = false }); }
        }

        private uint Register(object item)
        {
            this.registered[++this.lastCookie] = item;
            return this.lastCookie;
        }

        /// <summary>
        /// An output window pane writes to the console.
        /// </summary>
        private IVsOutputWindowPane Pane(Guid guid)
        {
            IVsOutputWindowPane pane;
            if (!this.panes.TryGetValue(guid, out pane))
            {
                pane = StandIn.Of<IVsOutputWindowPane>(
                    ("OutputString", a => { Console.Write(a[0]); return VSConstants.S_OK; }),
                    ("OutputStringThreadSafe", a => { Console.Write(a[0]); return VSConstants.S_OK; }),
                    ("Activate", a => VSConstants.S_OK));
                this.panes[guid] = pane;
            }
            return pane;
        }

        /// <summary>
        /// The add-in's package with this GUID: the one already loaded, or a new one, sited and
        /// initialised. Null when the add-in has no such package in the build.
        /// </summary>
        public IVsPackage LoadPackage(Guid guid)
        {
            Type type = Types(this.addIn).FirstOrDefault(t => t.GUID == guid && typeof(IVsPackage).IsAssignableFrom(t) && !t.IsAbstract);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryRoot + @"\Packages\" + guid.ToString("B")))
            {
                // As Visual Studio does, a package registered under the GUID is made from its class.
                type = type ?? (key == null || key.GetValue("Class") == null ? null : this.addIn.GetType((string)key.GetValue("Class")));
            }
            if (type == null)
            {
                Console.Error.WriteLine("VsHost: package {0:B} is not one of the add-in's, or not in the build yet", guid);
                return null;
            }
            return LoadPackage(type);
        }

        /// <summary>
        /// Loads a package by its type, once. (Kept by type: the data providers' packages carry no
        /// GUID attribute, and Mono gives every such type the empty GUID.)
        /// </summary>
        public IVsPackage LoadPackage(Type type)
        {
            IVsPackage package;
            if (this.packages.TryGetValue(type, out package))
            {
                return package;
            }
            package = (IVsPackage)Activator.CreateInstance(type);
            this.packages[type] = package;
            ErrorHandler.ThrowOnFailure(package.SetSite(this));
            return package;
        }

        /// <summary>
        /// As Visual Studio does when it shuts down: asks each package loaded whether it can close
        /// (the data providers save their connection cache then) and, when none declines, closes
        /// each one.
        /// </summary>
        public void ClosePackages()
        {
            foreach (KeyValuePair<Type, IVsPackage> package in this.packages)
            {
                int canClose;
                if (ErrorHandler.Failed(package.Value.QueryClose(out canClose)) || canClose == 0)
                {
                    Console.WriteLine("{0}: declines to close", package.Key.FullName);
                    return;
                }
            }
            foreach (IVsPackage package in this.packages.Values)
            {
                package.Close();
            }
        }

        /// <summary>
        /// The types of an assembly that load (those whose outside parts are missing are left out).
        /// </summary>
        public static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            object service;
            if (guidService == typeof(IOleServiceProvider).GUID)
            {
                service = this;
            }
            else if (!this.services.TryGetValue(guidService, out service))
            {
                Guid sid = guidService;
                foreach (KeyValuePair<Guid, IOleServiceProvider> offer in this.proffered.Values.Where(p => p.Key == sid))
                {
                    return offer.Value.QueryService(ref guidService, ref riid, out ppvObject);
                }
                Type known = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => t.GUID == sid && t.IsInterface);
                Console.Error.WriteLine("VsHost: service {0} is not there yet", known != null ? known.FullName : sid.ToString("B"));
                return VSConstants.E_NOINTERFACE;
            }
            IntPtr unknown = Marshal.GetIUnknownForObject(service);
            if (riid == VSConstants.IID_IUnknown)
            {
                ppvObject = unknown;
                return VSConstants.S_OK;
            }
            try
            {
                int hr = Marshal.QueryInterface(unknown, ref riid, out ppvObject);
                // Mono's COM wrapper of a stand-in answers only IUnknown: for an interface the
                // stand-in casts to, its IUnknown is the answer (it gives back the stand-in).
                Guid iid = riid;
                if (ErrorHandler.Failed(hr) && AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).Any(t => t.IsInterface && t.GUID == iid && t.IsInstanceOfType(service)))
                {
                    Marshal.AddRef(unknown);
                    ppvObject = unknown;
                    hr = VSConstants.S_OK;
                }
                return hr;
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
