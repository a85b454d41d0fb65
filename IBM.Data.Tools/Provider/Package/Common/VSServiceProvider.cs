/*
 * Hosts the Visual Studio package object that the shell sites through SetSite, and keeps the
 * shell's service provider reachable from static helpers through the static instance field.
 * SetSite runs the startup steps in order: store the provider and registry root, fetch the DTE,
 * load the tools, start the task system and DB2 trace, try to install the MEF extension, and
 * proffer the provider object factory. QueryService creates that factory on first request, and
 * Close revokes the proffered service by its cookie. The connection helpers read Server Explorer's
 * connection and provider managers to find, rename or remove connections and keep the VSCache
 * model in step with them; QueryClose prunes and saves that cache. The static state (DTE, output
 * and task managers, toolbar, designer loader pointer) is shared by every caller and is only
 * filled after SetSite has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.ComponentModel;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using EnvDTE;

using Microsoft.Win32;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    /// Class which manages all the services required by the tools team. (Start, Stop, ResetDefaults
    /// etc.)
    /// </summary>
    public class VSServiceProvider : VSServiceProviderBase
    {
        #region CTor
        /// <summary>
        /// The constructor only runs the base constructor; no service can be resolved until the
        /// shell calls SetSite.
        /// </summary>
        public VSServiceProvider(): base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// This property is used to find the Home Installation Location of different products like for DB2, IDS or IMS
        /// </summary>
        private string _sqllibBin = string.Empty;
        /// <summary>
        /// The path is read lazily from the static RegistryRootProductInstall, which
        /// SetRegistryRoot fills during SetSite; a non-empty value stored through the setter is
        /// kept until it is set back to empty.
        /// </summary>
        public override string ToolsInstallPath
        {
            get
            {
                // An empty or null string means "not loaded yet", so a read before the registry
                // root is stored is tried again on the next read.
                if (string.IsNullOrEmpty(_sqllibBin))
                {
                    // If SetRegistryRoot has not stored a root yet, the static field is still
                    // null, so this assigns null and the getter returns null.
                    _sqllibBin = RegistryRootProductInstall;
                }
                return _sqllibBin;
            }
            set { _sqllibBin = value; }
        }

        #region Task Implementation Code
        // Data

        /// <summary>
        /// Manages the output window
        /// </summary>
        static private IBM.Data.Tools.Task.Common.OutputManager outputManagerInst;
        /// <summary>
        /// Manages Execution of Tasks
        /// </summary>
        static private IBM.Data.Tools.Task.Common.TaskManager taskManagerInst;
        /// <summary>
        /// Toolbar
        /// </summary>
        static private Microsoft.VisualStudio.CommandBars.CommandBar toolbarInst;
        /// <summary>
        /// Gives access to Designer Manager Loader Service
        /// required for launching Designers
        /// Intializing in Provider for now - but will change once Connections
        /// Backed Model becomes available
        /// </summary>
        static private System.IntPtr designerManagerLoaderServicePtr;
        /// <summary>
        /// The pointer is static, so every instance and caller shares it; a non-zero value means
        /// GetDesignerManagerLoader has already fetched it.
        /// </summary>
        public static System.IntPtr DesignerManagerLoaderServicePtr
        {
            get { return designerManagerLoaderServicePtr; }
            set { designerManagerLoaderServicePtr = value; }
        }

        /// <summary>
        /// Returns the cached raw interface pointer, querying the given provider only while the
        /// cache is zero; after that every call returns the same pointer without touching
        /// serviceProvider again.
        /// </summary>
        public IntPtr GetDesignerManagerLoader(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
        {
            // The same GUID is passed as both the service id and the interface id in the
            // QueryService call below.
            Guid gDesigner = new Guid("1F2BD362-8194-4611-97D4-48A511F47598");

            // A null provider is rejected before the try, so it surfaces as an ArgumentException
            // and is not wrapped.
            if (serviceProvider == null)
                throw new System.ArgumentException("GetDesignerManagerLoader");

            try
            {
                // The HRESULT returned by QueryService is not checked; success is judged only by
                // whether the out pointer is non-zero.
                if (IntPtr.Zero == VSServiceProvider.DesignerManagerLoaderServicePtr)
                    serviceProvider.QueryService(ref gDesigner, ref gDesigner, out VSServiceProvider.designerManagerLoaderServicePtr);

                // This throw is inside the try, so the catch below wraps it again, and the caller
                // receives a DesignerManagerLoaderException whose inner exception is this one.
                if (IntPtr.Zero == VSServiceProvider.DesignerManagerLoaderServicePtr)
                    throw new IBM.Data.Tools.Designer.Common.DesignerManagerLoaderException("_serviceProvider.QueryService(ref gDesigner, ref gDesigner, out DesignerManagerLoaderServicePtr)");
                
            }
            catch (Exception exc)
            {
                // Every failure, including a COM exception raised by QueryService, leaves as
                // DesignerManagerLoaderException with the original kept as inner exception.
                throw new IBM.Data.Tools.Designer.Common.DesignerManagerLoaderException("Could not _serviceProvider.QueryService(ref gDesigner, ref gDesigner, out DesignerManagerLoaderServicePtr))", exc);
            }

            return VSServiceProvider.DesignerManagerLoaderServicePtr;
        }

        /// <summary>
        /// Gives access to OutputManager singleton class instance
        /// </summary>
        public static Task.Common.OutputManager OutputManagerInst
        {
            get
            {
                // Stays null until initializeTaskSystem has run during SetSite.
                return outputManagerInst;
            }
            set
            {
                outputManagerInst = value;
            }
        }

        /// <summary>
        /// Initialize the Task Framework
        /// This should be called before any external components start
        /// using the Task Framework
        /// </summary>
        internal static void initializeTaskSystem()
        {
            // Precondition: SetSite must already have stored DteInst; otherwise the failure is
            // traced and a TaskException is thrown before any manager is created.
            if (null == DteInst)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "DTE is null");
                throw new IBM.Data.Tools.Provider.Common.TaskException("DTE is null");
            }
            try
            {
                // Create the Output Manager for use by other Components
                OutputManagerInst = IBM.Data.Tools.Task.Common.OutputManager.GetManager(DteInst);
                // When GetManager yields null a TaskManager is still created, using the overload
                // that takes no output manager, so TaskManagerInst is set in both branches.
                if (null != OutputManagerInst)
                {
                    TaskManagerInst = IBM.Data.Tools.Task.Common.TaskManager.createTaskManager(OutputManagerInst);
                }
                else
                {
                    TaskManagerInst = IBM.Data.Tools.Task.Common.TaskManager.createTaskManager();
                }
            }
            catch (Exception e)
            {
                // Any failure is traced to both trace channels and rethrown as TaskException with
                // the original as inner exception, which makes SetSite fail as well.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "InitTaskSystem failed:" + e.Message);
                VsaiDB2Trace.FncData(761, 1, e.Message);
                throw new IBM.Data.Tools.Provider.Common.TaskException("InitTaskSystem failed:", e);
            }
        }

        #region Help

        /// <summary>
        /// Does nothing when no DTE has been stored; otherwise it asks the DTE for its "Help2"
        /// automation object and shows the topic for the F1 keyword.
        /// </summary>
        public static void HelpDisplayHelpFromKeyword(string keyword)
        {
            // The field is copied into a local so the null check and the GetObject call use the
            // same reference.
            _DTE dteFromVSAccess = dteInst;
            if (dteFromVSAccess == null) return;

            // This is a direct cast, so an object of another type makes it throw
            // InvalidCastException rather than yield null.
            Microsoft.VisualStudio.VSHelp80.Help2 help = (Microsoft.VisualStudio.VSHelp80.Help2)dteFromVSAccess.GetObject("Help2");
            help.DisplayTopicFromF1Keyword(keyword);
        }
        #endregion Help

        /// <summary>
        /// Set by SetSite from the SDTE service; null before that, or when that service is not an
        /// EnvDTE._DTE.
        /// </summary>
        public static EnvDTE._DTE DteInst
        {
            get
            {
                return dteInst;
            }
            set
            {
                dteInst = value;
            }
        }

        /// <summary>
        /// Gets the DB2 statement execution manager associated with the Visual Studio environement.
        /// </summary>
        /// <value>
        /// The DB2 statement execution manager used by Visual Studio integration.
        /// </value>
        public static Task.Common.TaskManager TaskManagerInst
        {
            // Filled by initializeTaskSystem; null before SetSite has run.
            get { return VSServiceProvider.taskManagerInst; }
            set { VSServiceProvider.taskManagerInst = value; }
        }

        public static Microsoft.VisualStudio.CommandBars.CommandBar ToolbarInst
        {
            get { return VSServiceProvider.toolbarInst; }
            set { VSServiceProvider.toolbarInst = value; }
        }

        #endregion Task Implementation Code

        /// <summary>
        /// Gets a service that is registered as being provided by a specific package.
        /// </summary>
        /// <param name="serviceGuid">GUID of the service to retrieve.</param>
        /// <returns>Object that represents the service, or null.</returns>
        public static object GetService(Guid serviceGuid)
        {
            // Note that the exit trace at the end is only reached on success; every throw below
            // leaves without it.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(760);
            object result = null;
            // A Guid cannot be null, so Guid.Empty is the only value rejected here.
            if ((Guid.Empty == serviceGuid))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo,
                        "serviceGuid == null || serviceGuid == Guid.Empty");
                VsaiDB2Trace.FncData(760, 1, "serviceGuid == null || serviceGuid == Guid.Empty");
                throw new System.ArgumentException("VSServiceProvider.GetService: serviceGuid");
            }

            // instance is set by SetSite; until then every call fails here with a COMException
            // carrying E_FAIL.
            if (instance == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo,
                        "instance == null");
                VsaiDB2Trace.FncData(760, 2, "instance == null");
                Marshal.ThrowExceptionForHR(VSConstants.E_FAIL);
            }
            if (instance._serviceProvider == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo,
                        "instance._serviceProvider == null");
                VsaiDB2Trace.FncData(760, 3, "instance._serviceProvider == null");
                Marshal.ThrowExceptionForHR(VSConstants.E_FAIL);
            }

            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider =
                instance._serviceProvider;
            IntPtr pService = System.IntPtr.Zero;
            // Asking for IUnknown lets any service be wrapped into a managed object regardless of
            // its real interface; callers then cast the result with as.
            System.Guid treatAsGuid = VSConstants.IID_IUnknown;
            int hr = serviceProvider.QueryService(
                    ref serviceGuid, ref treatAsGuid, out pService);
            // The object is built only when the HRESULT succeeds and the pointer is non-zero, so
            // the method returns a non-null object or throws; it never returns null.
            if (ErrorHandler.Succeeded(hr) && pService != System.IntPtr.Zero)
            {
                // GetObjectForIUnknown takes its own reference on the COM object, so the reference
                // returned by QueryService is released right after to keep the count balanced.
                result = Marshal.GetObjectForIUnknown(pService);
                Marshal.Release(pService);
            }
            else
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo,
                        string.Format("QueryService returned {0}, resultPtr is {1}", hr, pService == System.IntPtr.Zero ? "null" : "not null"));
                VsaiDB2Trace.FncData(760, 4, string.Format("QueryService returned {0}, resultPtr is {1}", hr, pService == System.IntPtr.Zero ? "null" : "not null"));
                // A failing HRESULT is rethrown as it is; a successful HRESULT that still left the
                // pointer zero is reported as E_FAIL.
                if (ErrorHandler.Failed(hr))
                {
                    Marshal.ThrowExceptionForHR(hr);
                }
                else
                {
                    Marshal.ThrowExceptionForHR(VSConstants.E_FAIL);
                }
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
            return result;
        }

        /// <summary>
        /// This section is used to set and secure the Registry Information for various products
        /// </summary>
        public static string RegistryRootProductInstall
        {
            // Static and shared across instances; SetRegistryRoot fills it once from the shell's
            // local registry.
            get { return registryRootProductInstall; }
            set { registryRootProductInstall = value; }
        }

        /// <summary>
        /// Query the ILocalRegistry interface to obtain registry root information
        /// </summary>
        /// <param name="serviceProvider"></param>
        public void SetRegistryRoot(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
        {
            // Fills RegistryRootProductInstall from the shell's ILocalRegistry2 service, unless a
            // root is already stored.
            VsaiDB2Trace.FncEntry(759);
            string registryRoot = null;

            // A null provider is rejected before the try and before the entry trace, so it stays
            // an ArgumentException.
            if (serviceProvider == null)
            {
                VsaiDB2Trace.FncData(759, 1, "GetDesignerManagerLoader");
                throw new System.ArgumentException("GetDesignerManagerLoader");
            }
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
            try
            {
                // The query runs only while no root is stored, so a later call with another
                // provider keeps the first root.
                if (null == RegistryRootProductInstall || RegistryRootProductInstall.Length == 0)
                {
                    // Both GUIDs come from the interop types' GUID attributes: the SLocalRegistry
                    // service is queried for the ILocalRegistry2 interface.
                    Guid gSLocalRegistry = typeof(SLocalRegistry).GUID;
                    Guid gILocalRegistry = typeof(ILocalRegistry2).GUID;
                    IntPtr unkILocalRegistry;
                    // The HRESULT is not checked; a zero pointer makes GetObjectForIUnknown throw,
                    // and the catch below wraps that.
                    serviceProvider.QueryService(ref gSLocalRegistry, ref gILocalRegistry, out unkILocalRegistry);
                    ILocalRegistry2 iLocalRegistry = (ILocalRegistry2)Marshal.GetObjectForIUnknown(unkILocalRegistry);
                    // As in GetService, the raw reference is released once the managed wrapper
                    // holds its own.
                    Marshal.Release(unkILocalRegistry);

                    iLocalRegistry.GetLocalRegistryRoot(out registryRoot);
                    // An empty root counts as a failure just like a null one, so
                    // RegistryRootProductInstall is never set to an empty string here.
                    if (null == registryRoot || 0 == registryRoot.Length)
                    {
                        VsaiDB2Trace.FncData(759, 2, "Could not get registry root for product install");
                        throw new IBM.Data.Tools.Extension.Common.ExtensionException("Could not get registry root for product install");
                    }
                    RegistryRootProductInstall = registryRoot;

                }
            }
            catch (Exception e)
            {
                // Every failure, the ExtensionException thrown above included, is wrapped in a new
                // ExtensionException, and the exit trace is then skipped.
                throw new IBM.Data.Tools.Extension.Common.ExtensionException("QueryService(ref gSLocalRegistry, ref gILocalRegistry, out unkILocalRegistry))", e);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
        }

        /// <summary>
        /// Get invariant name of IBM provider that is being used Server Explorer
        /// </summary>
        /// <returns></returns>
        internal static string GetInvariantName()
        {
            // Asks Server Explorer for its DataExplorerConnection service, then looks up that
            // connection's provider GUID in DataProviderManager and reads the provider's
            // "InvariantName" property.
            string invariantName = null;
            Type excType = typeof(DataExplorerConnection);
            // GetService throws instead of returning null, and nothing here catches, so a missing
            // service propagates to the caller.
            object obj = GetService(excType.GUID);
            if(obj != null)
            {
                DataExplorerConnection conn = obj as DataExplorerConnection;
                // If the service object is not a DataExplorerConnection, the method returns null
                // without querying DataProviderManager.
                if(conn != null)
                {
                    excType = typeof(DataProviderManager);
                    obj = GetService(excType.GUID);
                    if (obj != null)
                    {
                        DataProviderManager provider = obj as DataProviderManager;
                        Guid providerGuid = conn.Provider;
                        invariantName = (string)provider.GetDataProvider(providerGuid).GetProperty("InvariantName");
                    }
                }
            }
            return invariantName;
        }

        /// <summary>
        /// Reports the IDE as closing when Server Explorer's connection manager holds two or fewer
        /// connections, or when any of these calls throws; for example a Count of 2 gives true,
        /// while a Count of 3 with a successful lookup gives false.
        /// </summary>
        internal static bool HackToChkIfIDEClosing()
        {
            bool bIDEClosing = false;
            try
            {
                Type tmpType = typeof(DataExplorerConnectionManager);
                object obj = GetService(tmpType.GUID);
                if (obj != null )
                {
                    DataExplorerConnectionManager connMgr = obj as DataExplorerConnectionManager;
                    if (connMgr != null)
                    {
                        if (connMgr.Count <= 2)
                        {
                            bIDEClosing = true;
                        }
                        // The result of this lookup is not used; only an exception from it
                        // matters, because the catch below turns it into true.
                        connMgr.FindConnection("someConn");
                    }
                }
            }
            catch
            {
                bIDEClosing = true;
            }
            return bIDEClosing;
        }


        /// <summary>
        /// Returns true once Server Explorer's connection manager is available and the VSCache
        /// master model produced filter info for connStr; the lookup itself goes to VSCache, and
        /// the connection manager only has to be present.
        /// </summary>
        internal static bool GetFilterInfoFromSEConn(string connStr, out IBM.Data.Tools.Provider.Common.FilterInfo filterInfo)
        {
            bool bFound = false;
            filterInfo = null;
            try
            {

                Type tmpType = typeof(DataExplorerConnectionManager);
                object obj = GetService(tmpType.GUID);
                if (obj != null)
                {
                    DataExplorerConnectionManager connMgr = obj as DataExplorerConnectionManager;
                    if (connMgr != null)
                    {
                        VSCache.Model modelMaster = VSCache.Model.createMaster();
                        filterInfo = modelMaster.GetVSFilterInfo(connStr);
                        // bFound is set after the assignment, so whenever the method returns
                        // false, filterInfo is still null.
                        bFound = true;
                    }

                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
                                    "Error in RemoveUnKnownConnectionsFromVSCache:" + e.Message);
                VsaiDB2Trace.FncData(751, 1, e.Message);
            }

            return bFound;
        }

        /// <summary>
        /// Looks connectionString up in Server Explorer under the first provider GUID, then under
        /// the second one, which FixConnNameInVSCache uses for IBM.Data.Informix; true means either
        /// lookup found a connection.
        /// </summary>
        internal static bool FindConnection(string connectionString)
        {
            bool bFound = false;
            try
            {
                Type tmpType = typeof(DataExplorerConnectionManager);
                object obj = GetService(tmpType.GUID);
                if (obj != null)
                {
                    DataExplorerConnectionManager connMgr = obj as DataExplorerConnectionManager;
                    if (connMgr != null)
                    {
                        DataExplorerConnection conn = null;
                        conn = connMgr.FindConnection(new Guid("39B21764-295F-4DA0-88AF-41EF43E72AFB"), connectionString, false);
                        if (conn == null)
                        {
                            conn = connMgr.FindConnection(new Guid("D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05"), connectionString, false);
                        }

                        if (conn != null)
                        {
                            bFound = true;
                        }

                    }

                }
            }
            catch
            {
            }
            return bFound;
        }

        /// <summary>
        /// Runs VSIXInstaller quietly on DB2MEFExtension.vsix from the tools install directory,
        /// when that file exists; every exception is swallowed so package loading continues
        /// whatever happens here.
        /// </summary>
        private void EnableDB2MEFExtension()
        {
            try
            {
                string DB2MEFExtionVsix = VSHelperFncs.GetToolsInstallPath() + @"\DB2MEFExtension.vsix";
                if (System.IO.File.Exists(DB2MEFExtionVsix))
                {
                    // Backslashes are turned into forward slashes before the path is checked for
                    // spaces and passed to the installer.
                    DB2MEFExtionVsix = DB2MEFExtionVsix.Replace("\\", "/");
                    // The installer argument below is built without quotes, so when the path
                    // contains a space the package is first copied to a fixed folder whose path
                    // has none.
                    if (DB2MEFExtionVsix.Contains(" "))
                    {
                        // Work around for issue in VSExtension install that fails to install when the path to the extension contains space
                        if (!System.IO.Directory.Exists(@"C:/Temp"))
                        {
                            System.IO.Directory.CreateDirectory(@"C:/Temp");
                        }
                        if (!System.IO.Directory.Exists(@"C:/Temp/VSIX"))
                        {
                            System.IO.Directory.CreateDirectory(@"C:/Temp/VSIX");
                        }

                        // File.Copy without the overwrite flag throws when the target exists, so
                        // each earlier copy is deleted first.
                        if (System.IO.File.Exists(@"C:/Temp/VSIX/DB2MEFExtension.vsix"))
                        {
                            System.IO.File.Delete(@"C:/Temp/VSIX/DB2MEFExtension.vsix");
                        }
                        System.IO.File.Copy(DB2MEFExtionVsix, @"C:/Temp/VSIX/DB2MEFExtension.vsix");

                        // The same .vsix file is also copied under these two names; only the .vsix
                        // copy is passed to the installer.
                        if (System.IO.File.Exists(@"C:/Temp/VSIX/DB2MEFExtension.dll"))
                        {
                            System.IO.File.Delete(@"C:/Temp/VSIX/DB2MEFExtension.dll");
                        }
                        System.IO.File.Copy(DB2MEFExtionVsix, @"C:/Temp/VSIX/DB2MEFExtension.dll");

                        if (System.IO.File.Exists(@"C:/Temp/VSIX/extension.vsixmanifest"))
                        {
                            System.IO.File.Delete(@"C:/Temp/VSIX/extension.vsixmanifest");
                        }
                        System.IO.File.Copy(DB2MEFExtionVsix, @"C:/Temp/VSIX/extension.vsixmanifest");

                        // The installer is pointed at the copy only when the copy exists;
                        // otherwise the original path is used.
                        if (System.IO.File.Exists(@"C:/Temp/VSIX/DB2MEFExtension.vsix"))
                        {
                            DB2MEFExtionVsix = @"C:/Temp/VSIX/DB2MEFExtension.vsix";
                        }

                    }
                    using (System.Diagnostics.Process VSIXInstaller = new System.Diagnostics.Process())
                    {
                        System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                        info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                        info.UseShellExecute = true;
                        info.FileName = @"VSIXInstaller.exe";
                        info.Arguments = @"/quiet " + DB2MEFExtionVsix;
                        VSIXInstaller.StartInfo = info;
                        VSIXInstaller.Start();
                        // The wait lasts at most 10 milliseconds, so the installer normally keeps
                        // running after this method returns; disposing the Process object only
                        // releases its handle and does not stop the installer.
                        VSIXInstaller.WaitForExit(10);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Starts the DB2 trace support during SetSite, after the task system has been set up.
        /// </summary>
        private void initializeDB2TrcTask()
        {
            VsaiDB2Trace.initVsai_CheckDB2Trace();
        }

        // http://blogs.msdn.com/vsx/archive/2008/07/24/how-to-be-asked-to-save-when-a-modal-dialog-is-open.aspx
        public override int QueryClose(out int pfCanClose)
        {
            // Closing is never vetoed: pfCanClose is always 1 and the result is always S_OK,
            // whatever fails below.
            pfCanClose = 1;

            try
            {
                // Stale connections are pruned before the save so the saved cache no longer
                // contains them; each step has its own try, so a failure here still lets the save
                // run.
                RemoveUnKnownConnectionsFromVSCache();
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
                                        "Error in RemoveUnKnownConnectionsFromVSCache on IDE exit: " + e.Message);
                VsaiDB2Trace.FncData(757, 1, e.Message);
            }

            // save to XML
            try
            {
                VSCache.Model modelMaster = VSCache.Model.createMaster();
                // A false result is only traced to one channel, whereas an exception is traced to
                // both.
                if (!modelMaster.SaveToFileSystem())
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
                                        "SaveToFileSystem failed on exit of IDE");
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
                                        "Error in SaveToFileSystem on IDE exit: " + e.Message);
                VsaiDB2Trace.FncData(757, 2, e.Message);
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Removes every Server Explorer connection whose provider invariant name contains
        /// "IBM.Data", then prunes VSCache; for example "IBM.Data.DB2" matches, while a System.Data
        /// provider does not.
        /// </summary>
        public static void RemoveKnownConnectionsFromSE()
        {
            // remove the IBM.Data connections from Server Explorer
            Type tmpType = typeof(DataExplorerConnectionManager);
            // There is no try here, so a GetService failure propagates to the caller.
            object obj = GetService(tmpType.GUID);
            List<DataExplorerConnection> conlist = new List<DataExplorerConnection>();
            
            if (obj != null)
            {
                DataExplorerConnectionManager connMgr = obj as DataExplorerConnectionManager;
                if (connMgr != null)
                {
                    DataExplorerConnection[] connArray = connMgr.GetConnections();
                    
                    tmpType = typeof(DataProviderManager);
                    obj = GetService(tmpType.GUID);
                    if (obj != null)
                    {
                        DataProviderManager providerMgr = obj as DataProviderManager;
                        string providerInvariantName;
                        Guid   providerGuid;
                        foreach (DataExplorerConnection conn in connArray)
                        {
                            providerGuid = conn.Provider;
                            providerInvariantName = (string)providerMgr.GetDataProvider(providerGuid).GetProperty("InvariantName");
                            // Contains is an ordinal, case-sensitive substring test.
                            if(providerInvariantName.Contains(@"IBM.Data"))
                            {
                                // Matches are collected first and removed in a second pass over
                                // the list.
                                conlist.Add(conn);
                            }
                        }
                        for(int i = 0; i < conlist.Count ; i++)
                        {
                            connMgr.RemoveConnection(conlist[i]);
                        }
                    }
                }
            }

            // Runs after the removals so the cache entries for the connections just removed are
            // found missing in Server Explorer and dropped as stale.
            RemoveUnKnownConnectionsFromVSCache();
        }

        /// <summary>
        /// Brings VSCache in line with Server Explorer: each cached connection string is looked up
        /// under the two provider GUIDs; unmatched ones are removed from the cache, and matched
        /// ones take Server Explorer's display name.
        /// </summary>
        public static void RemoveUnKnownConnectionsFromVSCache()
        {
            // refresh the VSCache - remove stale connections
            try
            {
                Type tmpType = typeof(DataExplorerConnectionManager);
                object obj = GetService(tmpType.GUID);
                List<string> listRemove = new List<string>();
                
                if (obj != null)
                {
                    DataExplorerConnectionManager connMgr = obj as DataExplorerConnectionManager;
                    if (connMgr != null)
                    {
                        VSCache.Model modelMaster = VSCache.Model.createMaster();
                        // The cache is the source of the strings, so Server Explorer connections
                        // that VSCache does not know are left alone.
                        List<string> listConnStr = modelMaster.GetAllVSConnectionStrings();
                        

                        DataExplorerConnection tmpExpConn;
                        foreach (string tmpExpConnStr in listConnStr)
                        {
                            tmpExpConn = connMgr.FindConnection(new Guid("{39B21764-295F-4DA0-88AF-41EF43E72AFB}"), tmpExpConnStr, false);
                            if (tmpExpConn == null)
                            {
                                tmpExpConn = connMgr.FindConnection(new Guid("{D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05}"), tmpExpConnStr, false);
                            }
                            if (tmpExpConn == null)
                            {
                                // CNNR conn is stale
                                modelMaster.RemoveVSConnectionUsingConnStr(tmpExpConnStr);
                            }
                                // check if we have to change the DisplayName (from SE)
                            else
                            {
                                string connDisplayName = tmpExpConn.DisplayName;
                                // An empty or null display name leaves the cached name unchanged.
                                if(connDisplayName != null && connDisplayName.Length > 0)
                                    modelMaster.RenameVSConnection(VSProviderUtil.GetConnGuidFromConnStr(tmpExpConnStr), connDisplayName);
                            }

                        }

                        // Runs after the loop, once per refresh, on the whole cache model.
                        modelMaster.RemoveVSConnectionGoneBad();
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are traced and swallowed, so a failure midway leaves the entries
                // already processed updated and the rest untouched.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
                                    "Error in RemoveUnKnownConnectionsFromVSCache:" + e.Message);
                VsaiDB2Trace.FncData(756, 1, e.Message);
            }

        }

        /// <summary>
        /// Only to be called from CnnrUtils.UpdateConnection
        /// Renames the VSCache name to the name that the user entered in the
        /// Add/Modify connection dialog that we InvokeConnDlg().
        /// Note - ours is a DRIVER.
        /// The dialog was invoked using IVsDataConnectionDialog and SE changed the DisplayName to
        /// 'IBM.Data.DB2.0'. This gets called (I think) cause it cannot find a better match.
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="invariantName"></param>
        /// <param name="newConnName"></param>
        public static bool FixConnNameInVSCache(string connStr, string invariantName, out string newConnName)
        {
            // Returns true, with newConnName set, only when a Server Explorer connection with a
            // non-empty display name was found and copied into the VSCache entry.
            bool bSuccess = false;
            newConnName = null;
            try
            {
                Type tmpType = typeof(DataExplorerConnectionManager);
                object obj = GetService(tmpType.GUID);
                if (obj != null)
                {
                    DataExplorerConnectionManager connMgr = obj as DataExplorerConnectionManager;
                    if (connMgr != null)
                    {
                        VSCache.Model modelMaster = VSCache.Model.createMaster();

                        // check if we have to change the DisplayName (from SE)
                        DataExplorerConnection tmpExpConn;
                        // Only the exact string "IBM.Data.Informix" selects the second provider
                        // GUID; every other invariant name uses the first. A null invariantName
                        // throws here, and the catch turns that into false.
                        if (invariantName.Equals(@"IBM.Data.Informix"))
                        {
                            tmpExpConn = connMgr.FindConnection(new Guid("{D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05}"), connStr, false);
                        }
                        else
                        {
                            tmpExpConn = connMgr.FindConnection(new Guid("{39B21764-295F-4DA0-88AF-41EF43E72AFB}"), connStr, false);
                        }
                        if (null != tmpExpConn)
                        {
                            string connDisplayName = tmpExpConn.DisplayName;
                            if (connDisplayName != null && connDisplayName.Length > 0)
                            {
                                // The cache entry is found by the GUID extracted from the
                                // connection string, as in RemoveUnKnownConnectionsFromVSCache.
                                modelMaster.RenameVSConnection(VSProviderUtil.GetConnGuidFromConnStr(connStr), connDisplayName);
                                newConnName = connDisplayName;
                                bSuccess = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
                                    "Error in RemoveUnKnownConnectionsFromVSCache:" + e.Message);
                VsaiDB2Trace.FncData(755, 1, e.Message);
            }

            return bSuccess;
        }

        /// <summary>
        /// Called by VS when it loads the package: keeps the shell's services, its registry root
        /// and DTE, loads the tools, starts the task system and the DB2 trace, and proffers the
        /// provider object factory (revoked again in Close).
        /// </summary>
        public override int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            // These two assignments must come first: GetService reads instance._serviceProvider,
            // and the calls below depend on it.
            _serviceProvider = psp;
            instance = this;
            // Each step before EnableDB2MEFExtension can throw out of SetSite, in which case the
            // factory below is never proffered and uiCookie stays 0.
            SetRegistryRoot(psp);
            // The as cast leaves DteInst null if the service is not an EnvDTE._DTE, and
            // initializeTaskSystem then throws.
            DteInst = GetService(typeof(SDTE).GUID) as EnvDTE._DTE;
            LoadTools();
            initializeTaskSystem();
            initializeDB2TrcTask();
            EnableDB2MEFExtension();

            IntPtr pIUnknown;
            // The same GUID is passed as both the service and the interface id, and the HRESULT is
            // not checked before the pointer is wrapped.
            _serviceProvider.QueryService(ref gProffer, ref gProffer, out pIUnknown);
            IProfferService profferService = (IProfferService)Marshal.GetObjectForIUnknown(pIUnknown);
            // Registers this package as the provider of the gDB2Factory service; the cookie is
            // kept so Close can revoke it.
            profferService.ProfferService(ref gDB2Factory, this, out uiCookie);
            // The raw reference is released once the managed wrapper holds its own, as in
            // GetService.
            Marshal.Release(pIUnknown);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// No automation object is offered; ppDisp is cleared and E_NOTIMPL returned.
        /// </summary>
        public override int GetAutomationObject(string pszPropName, out object ppDisp)
        {
            ppDisp = null;
            return VSConstants.E_NOTIMPL;
        }

        public override int CreateTool(ref Guid rguidPersistenceSlot)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// No defaults are kept, so resetting succeeds without doing anything.
        /// </summary>
        public override int ResetDefaults(uint grfFlags)
        {
            return VSConstants.S_OK;
        }

        public override int GetPropertyPage(ref Guid rguidPage, VSPROPSHEETPAGE[] ppage)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called when VS is 'closing'.
        /// </summary>
        /// <returns></returns>
        public override int Close()
        {
            // Revokes the service only when SetSite obtained a cookie, and then zeroes it, so a
            // second Close does nothing and returns 0 (S_OK).
            if (0 != uiCookie)
            {
                IntPtr pIUnknown;
                _serviceProvider.QueryService(ref gProffer, ref gProffer, out pIUnknown);
                IProfferService profferService = (IProfferService)Marshal.GetObjectForIUnknown(pIUnknown);
                profferService.RevokeService(uiCookie);
                Marshal.Release(pIUnknown);
                uiCookie = 0;
            }

            return 0;
        }

        /// <summary>
        /// Query a service
        /// </summary>
        /// <param name="guidService"></param>
        /// <param name="riid"></param>
        /// <param name="ppvObject"></param>
        /// <returns></returns>
        public override int QueryService([ComAliasName("Microsoft.VisualStudio.OLE.Interop.REFGUID")] ref Guid guidService, [ComAliasName("Microsoft.VisualStudio.OLE.Interop.REFIID")] ref Guid riid, out IntPtr ppvObject)
        {
            // Answers only for gDB2Factory or the VSProviderObjectFactory GUID; for any other
            // service ppvObject stays zero, yet the method still returns 0.
            ppvObject = System.IntPtr.Zero;

            if (guidService == gDB2Factory || guidService == typeof(VSProviderObjectFactory).GUID)
            {
                // The factory is created on the first request and reused for every later one on
                // this instance.
                if (db2factory == null)
                {
                    if (ToolsSupport)
                    {
                        // When ToolsSupport is true the factory is built with this.ToolsProvider;
                        // otherwise the constructor with no arguments is used.
                        db2factory = new VSProviderObjectFactory(this.ToolsProvider);
                    }
                    else
                    {
                        db2factory = new VSProviderObjectFactory();
                    }
                }
                
                // riid is not consulted: the caller always receives an IUnknown pointer that
                // carries a reference it owns.
                ppvObject =
                    System.Runtime.InteropServices.Marshal.GetIUnknownForObject(db2factory);
            }
            return 0;
        }

        #region IOleCommandTarget Members
        /// <summary>
        /// Commands are recognised only when their group GUID equals this command set.
        /// </summary>
        private readonly Guid m_guidDB2VSPackageCmdSet =
    new Guid("{1a44f6eb-4368-4d38-a05b-2c328420ede2}");

        /// <summary>
        /// The only command id in that group for which Exec and QueryStatus pick S_OK.
        /// </summary>
        private const uint EXAMPLECMDID = 0x100;

        public override int Exec(ref Guid pguidCmdGroup, uint nCmdId, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            DMVSTrace.FncEntry("DB2VSServiceProvider.Exec");

            String msg = "guid = " + pguidCmdGroup.ToString()
                        + " nCmdId=" + nCmdId
                        + " nCmdexecopt=" + nCmdexecopt
                        + " pvaIn=" + pvaIn.ToString()
                        + " pvaOut=" + pvaOut.ToString();
            
            int iOut = 0; //S_OK

            // For example, command 0x100 in this group yields S_OK, another id in this group
            // yields not supported, and any other group yields unknown group; no command action is
            // performed.
            if (pguidCmdGroup.Equals(m_guidDB2VSPackageCmdSet) == true)
            {
                switch (nCmdId)
                {
                    case EXAMPLECMDID:
                        msg += " ---> S_OK ";
                        iOut = VSConstants.S_OK;
                        break;

                    default:
                        msg += " ---> OLECMDERR_E_NOTSUPPORTED";
                        iOut = -2147221248; //OLECMDERR_E_NOTSUPPORTED; //0x80040100
                        break;
                }
            }
            else
            {
                msg += " ---> OLECMDERR_E_UNKNOWNGROUP";
                iOut = - 2147221244; //OLECMDERR_E_UNKNOWNGROUP; //0x80040104L
            }

            DMVSTrace.FncExit("DB2VSServiceProvider.Exec");
            return iOut;
        }

        public override int QueryStatus(ref Guid pguidCmdGroup, uint uCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            DMVSTrace.FncEntry("QueryStatus");

            String msg = "guid = " + pguidCmdGroup.ToString()
                        + " uCmds=" + uCmds
                        + " prgCmds =" + prgCmds.Length
                        + " pCmdText=" + pCmdText.ToString();

            uint nCmdId = 0;

            // Only the first OLECMD entry is examined; with an empty array nCmdId stays 0 and
            // falls to the default case.
            if (prgCmds.Length > 0)
            {
                nCmdId = prgCmds[0].cmdID;
                msg += " prgCmds[0].cmdID=" + prgCmds[0].cmdID
                        +" ToString=" +prgCmds[0].ToString();
            }

            int iOut = 0;

            if (pguidCmdGroup.Equals(m_guidDB2VSPackageCmdSet) == true)
            {
                switch (nCmdId)
                {
                    case EXAMPLECMDID:
                        msg += " ---> S_OK";
                        iOut = VSConstants.S_OK;
                        break;

                    default:
                        msg += " ---> OLECMDERR_E_NOTSUPPORTED";
                        iOut = -2147221248; //OLECMDERR_E_NOTSUPPORTED; //0x80040100
                        break;
                }
            }
            else
            {
                msg += " ---> OLECMDERR_E_UNKNOWNGROUP";
                iOut = -2147221244; //OLECMDERR_E_UNKNOWNGROUP; //0x80040104L
            }

            msg += " iOut=" + iOut;
            
            iOut = -2147221248;


            DMVSTrace.FncExit("QueryStatus");
            return iOut; 

        }

        #endregion // IOleCommandTarget Members

        /// <summary>
        /// Fetches IVsUIShell, asks it for the window that should own dialogs and wraps that handle
        /// as an IWin32Window for Windows Forms.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024")]
        public static System.Windows.Forms.IWin32Window GetDialogOwnerHwnd()
        {
            Microsoft.VisualStudio.Shell.Interop.IVsUIShell shell = null;
            IntPtr value = IntPtr.Zero;
            // GetService throws when the shell is unavailable, so the as cast is the only way
            // shell can be null here.
            shell = VSServiceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsUIShell).GUID)
                as Microsoft.VisualStudio.Shell.Interop.IVsUIShell;
            // The HRESULT is not checked, so value may remain IntPtr.Zero.
            shell.GetDialogOwnerHwnd(out value);
            return new IBM.Data.Tools.Utilities.Common.WindowWrapper(value);                        
        }

        /// <summary>
        /// Returns true if the VS automation component is  in automated mode.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// This method uses the DTE version of this information since it is not available in the VS 2005 stugff.
        /// </remarks>
        private static bool InAutomationFunction()
        {
            // Returns false when the IVsExtensibility service is not available in that form, and
            // true for any non-zero mode.
            bool bAutomationOn = false;
            EnvDTE.IVsExtensibility vsext = 
                VSServiceProvider.GetService(typeof(EnvDTE.IVsExtensibility).GUID)
                as EnvDTE.IVsExtensibility;
            if (vsext != null)
            {
                int mode = 0;
                mode = vsext.IsInAutomationFunction();
                // GIVEN : false = 0 
                // GIVEN : true = 1 
                bAutomationOn = (0 != mode ? true : false);
            }
            return bAutomationOn;
        }

        /// <summary>
        /// Returns true if the VS shell is in command mode.
        /// </summary>
        /// <remarks>
        /// Uses values as defined by VSConstants.VSCOOKIEIDs enum
        /// </remarks>
        private static bool InCmdLineMode()
        {
            // Returns false when the IVsShell service is not available in that form or GetProperty
            // fails; otherwise the property is unboxed as bool.
            bool bInCmdLineMode = false;
            Microsoft.VisualStudio.Shell.Interop.IVsShell shell =
                VSServiceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsShell).GUID)
                as Microsoft.VisualStudio.Shell.Interop.IVsShell;
            if (shell != null)
            {
                object value;
                int hr = 0;
                hr = shell.GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSSPROPID.VSSPROPID_IsInCommandLineMode, out value);
                if (Microsoft.VisualStudio.ErrorHandler.Succeeded(hr))
                {
                    bInCmdLineMode = (bool)value;
                }
            }
            return bInCmdLineMode;
        }

        /// <summary>
        /// Shows a message box with the specified text, caption, buttons, icon, and default button when appropriate.
        /// </summary>
        /// <param name="text">>The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default button for the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        public static DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The owner is resolved through GetDialogOwnerHwnd, which fetches the shell service on
            // every call.
            return ShowMessageBox(GetDialogOwnerHwnd(), text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Shows a message box with the specified text, caption, buttons, icon, and default button when appropriate.
        /// </summary>
        /// <param name="owner">An implementation of <see cref="IWin32Window"/> that will own the modal dialog box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default button for the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        /// <remarks>
        /// Precedence is given to InAutomationFunction() via InCmdLineMode().
        /// </remarks>
        public static DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The box is shown only when neither mode is active; because of short-circuiting,
            // InCmdLineMode is queried only when automation is off.
            if (VSServiceProvider.InAutomationFunction() == false && VSServiceProvider.InCmdLineMode() == false)
            {
                return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
            }
            else
            {
                // Nothing is shown, so callers must treat DialogResult.None as no answer from the
                // user.
                return DialogResult.None;
            }
        }

        #endregion Methods

        #region Data
        /// <summary>
        /// Set by SetSite; GetService reads it through the static instance field.
        /// </summary>
        private Microsoft.VisualStudio.OLE.Interop.IServiceProvider _serviceProvider;
        /// <summary>
        /// Created on first request by QueryService and reused for every later request.
        /// </summary>
        private VSProviderObjectFactory db2factory;
        /// <summary>
        /// Non-zero while the factory service is proffered; Close revokes it and resets it to 0.
        /// </summary>
        private uint uiCookie;
        /// <summary>
        /// Passed as both the service and the interface GUID when SetSite and Close fetch the
        /// IProfferService.
        /// </summary>
        private static Guid gProffer = new Guid("{CB728B20-F786-11CE-92AD-00AA00A74CD0}");
        /// <summary>
        /// Id of the service proffered in SetSite and answered in QueryService.
        /// </summary>
        private static Guid gDB2Factory = new Guid("{8E1E490F-8E14-4C78-A207-994344B7C84D}");
        private static string registryRootProductInstall;
        /// <summary>
        /// The package sited most recently; the static GetService fails with E_FAIL while this is
        /// null.
        /// </summary>
        private static VSServiceProvider instance = null;

        private static EnvDTE._DTE dteInst = null;
        #endregion
    }
}
