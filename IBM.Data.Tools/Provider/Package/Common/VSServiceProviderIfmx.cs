/*
 * Visual Studio package service provider that keeps IDE-wide objects in static caches (DTE, output
 * and task managers, toolbar, designer-loader pointer, registry root) and resolves shell services
 * through the COM service provider held by the static instance. Several static helpers use the
 * data explorer connection manager to match connection strings against explorer connections and
 * keep the tool's connection cache in step, pruning entries the explorer no longer has and copying
 * display names across. QueryClose runs that sync and then saves the cache. QueryService hands out
 * a lazily built provider object factory, and Exec and QueryStatus answer for one command group.
 * SetRegistryRoot must run before ToolsInstallPath can fall back to the registry root, and DteInst
 * must be set before initializeTaskSystem.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Designer.Common;
using IBM.Data.Tools.Extension.Common;


namespace IBM.Data.Tools.Provider.Package.Common {
  public class VSServiceProviderIfmx : VSServiceProvider {
    /// <summary>
    /// Service GUID that Close uses to look up the proffer service when revoking.
    /// </summary>
    private static Guid gProffer = new Guid("{CB728B20-F786-11CE-92AD-00AA00A74CD0}");
    /// <summary>
    /// One of the two service GUIDs that QueryService answers with the object factory; the other is
    /// the factory type's own GUID.
    /// </summary>
    private static Guid gDB2Factory = new Guid("{E00A1EBA-6A65-4cb6-AC35-802C2A6BF1FE}");
    /// <summary>
    /// Command group that Exec and QueryStatus accept; any other group gets
    /// OLECMDERR_E_UNKNOWNGROUP.
    /// </summary>
    readonly Guid m_guidDB2VSPackageCmdSet = new Guid("{1a44f6eb-4368-4d38-a05b-2c328420ede2}");
    // Caches
    private static VSServiceProviderIfmx instance = null;
    /// <summary>
    /// Static, so every instance and every static helper here reads the same DTE.
    /// </summary>
    private static EnvDTE._DTE dteInst = null;
    /// <summary>
    /// COM service provider that GetService queries through the static instance; Close uses it to
    /// reach the proffer service.
    /// </summary>
    private Microsoft.VisualStudio.OLE.Interop.IServiceProvider _serviceProvider = null;
    /// <summary>
    /// Backing field for ToolsInstallPath; an empty value makes the getter fall back to the
    /// registry root.
    /// </summary>
    private String _sqllibBin = String.Empty;
    /// <summary>
    /// Built on the first QueryService request for the factory and reused for every later one.
    /// </summary>
    private VSProviderObjectFactory db2factory = null;
    /// <summary>
    /// Non-zero means a proffered service is still registered and Close must revoke it.
    /// </summary>
    private uint uiCookie = 0;


    /// <summary>
    /// Static cache, so the designer loader is queried at most once per process while the query
    /// succeeds.
    /// </summary>
    private static IntPtr designerManagerLoaderServicePtr = IntPtr.Zero;

    private static OutputManager outputManagerInst = null; 
    private static TaskManager taskManagerInst = null;
    private static Microsoft.VisualStudio.CommandBars.CommandBar toolbarInst = null;
    private static string registryRootProductInstall = null;


    #region VSServiceProvider Methods
    ///---------------------------------------------------------------
    /// Constructor
    ///---------------------------------------------------------------      
    public VSServiceProviderIfmx() {      
    }
    ///---------------------------------------------------------------
    /// Gets/Sets the SQLLIB bin directory.
    ///---------------------------------------------------------------      
    public override String ToolsInstallPath {
      // If RegistryRootProductInstall is still null because SetRegistryRoot has not run, null is
      // stored and returned, and the next get tries the fallback again.
      get {
        ///-------------------------------------------------------------
        // If the directory is not set, get it from registry.
        ///-------------------------------------------------------------
        if (String.IsNullOrEmpty(_sqllibBin)) {
          _sqllibBin = RegistryRootProductInstall;
        }
        return _sqllibBin;
      }

      set {
        _sqllibBin = value;
      }
    }

    public static IntPtr DesignerManagerLoaderServicePtr {
      get {
        return designerManagerLoaderServicePtr;
      }
      set {
        designerManagerLoaderServicePtr = value;
      }
    }

    /// <summary>
    /// Returns the cached designer-manager loader pointer and queries the given provider only while
    /// the cache is still zero. The GUID is passed both as service id and interface id.
    /// </summary>
    public IntPtr GetDesignerManagerLoader(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider) {
      Guid gDesigner = new Guid("1F2BD362-8194-4611-97D4-48A511F47598");
      // Checked before the cache, so a null provider throws even when a pointer is already cached.
      if (serviceProvider == null) {
        throw new ArgumentException("GetDesignerManagerLoader");
      } try {
        if (DesignerManagerLoaderServicePtr == IntPtr.Zero) {
          // The out argument writes straight into the static field, which fills the cache for
          // later calls.
          serviceProvider.QueryService(ref gDesigner, ref gDesigner, out designerManagerLoaderServicePtr);
        }
        // A query that leaves the pointer at zero throws here. The catch below receives that
        // exception and wraps it in a second DesignerManagerLoaderException.
        if (DesignerManagerLoaderServicePtr == IntPtr.Zero) {
          throw new DesignerManagerLoaderException("_serviceProvider.QueryService(ref gDesigner, ref gDesigner, out DesignerManagerLoaderServicePtr)");
        }
      } catch (Exception e) {
        throw new DesignerManagerLoaderException("Could not _serviceProvider.QueryService(ref gDesigner, ref gDesigner, out DesignerManagerLoaderServicePtr))", e);
      } return DesignerManagerLoaderServicePtr;
    }
    #endregion VSServiceProvider Methods


    #region Task---------------------------------------------------

    public static OutputManager OutputManagerInst {
      get {
        return VSServiceProviderIfmx.outputManagerInst;
      }

      set {
        VSServiceProviderIfmx.outputManagerInst = value;
      }
    }
    /// <summary>
    /// Initialize the OutputManager and TaskManager
    /// </summary>
    internal static void initializeTaskSystem() {
      // Requires DteInst to have been set first; this exception is thrown before the try, so it
      // reaches callers without being wrapped.
      if (DteInst == null) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "DTE is null");
        VsaiDB2Trace.FncData(754, 1, "DTE is null");
        throw new TaskException("DTE is null");
      }
      try {
        // The task manager is tied to the output manager when one is available; otherwise it is
        // created standalone, so TaskManagerInst is always assigned when no exception occurs.
        OutputManagerInst = OutputManager.GetManager(DteInst);
        if (OutputManagerInst != null)
          TaskManagerInst = TaskManager.createTaskManager(OutputManagerInst);
        else TaskManagerInst = TaskManager.createTaskManager();
      } catch (Exception e) {
        // Any failure from either factory is traced and rethrown as a TaskException with the
        // original as its inner exception.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "InitTaskSystem failed:" + e.Message);
        VsaiDB2Trace.FncData(754, 2, e.Message);
        throw new TaskException("InitTaskSystem failed:", e);
      }
    }
    #endregion Task

    #region Help---------------------------------------------------
    /// <summary>
    /// Shows the F1 help topic for the keyword through the DTE's "Help2" automation object. Does
    /// nothing when no DTE has been cached.
    /// </summary>
    public static void HelpDisplayHelpFromKeyword(string keyword) {
      EnvDTE._DTE dte80 = VSServiceProviderIfmx.dteInst;
      if (dte80 == null) 
        return;
      Microsoft.VisualStudio.VSHelp80.Help2 help = (Microsoft.VisualStudio.VSHelp80.Help2)dte80.GetObject("Help2");
      help.DisplayTopicFromF1Keyword(keyword);
    }
    #endregion Help-----------------------------------------------

    #region Cached properties--------------------------------------
    /// <summary>
    /// DTE
    /// </summary>
    public static EnvDTE._DTE DteInst {
      get {
        return VSServiceProviderIfmx.dteInst;
      }

      set {
        VSServiceProviderIfmx.dteInst = value;
      }
    }
    public static TaskManager TaskManagerInst {
      get {
        return VSServiceProviderIfmx.taskManagerInst;
      }
      set {
        VSServiceProviderIfmx.taskManagerInst = value;
      }
    }

    /// <summary>
    /// Access to the toolbar.
    /// </summary>
    public static Microsoft.VisualStudio.CommandBars.CommandBar ToolbarInst {
      get {
        return VSServiceProviderIfmx.toolbarInst;
      }
      set {
        VSServiceProviderIfmx.toolbarInst = value;
      }
    }

    #endregion Cached properties

    #region Service Provider Helpers

    /// <summary>
    /// Resolves a shell service as a managed object by asking the static instance's COM provider
    /// for IUnknown. It throws rather than returning null: on an empty GUID, a missing instance or
    /// provider, a failed HRESULT, or a success that leaves the pointer at zero.
    /// </summary>
    public static Object GetService(Guid serviceGuid) {

      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
      VsaiDB2Trace.FncEntry(753);
      

      Object result = null;
      if (serviceGuid == Guid.Empty) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo, "serviceGuid == null || serviceGuid == Guid.Empty");
        VsaiDB2Trace.FncData(753, 1, "serviceGuid == null || serviceGuid == Guid.Empty");
        throw new System.ArgumentException("VSServiceProvider.GetService: serviceGuid");
      }

      if (instance == null) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo, "instance == null");
        VsaiDB2Trace.FncData(753, 2, "instance == null");
        // A missing instance becomes a COMException carrying E_FAIL.
        throw (System.Runtime.InteropServices.Marshal.GetExceptionForHR(VSConstants.E_FAIL));
      }

      if (instance._serviceProvider == null) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo, "instance._serviceProvider == null");
        VsaiDB2Trace.FncData(753, 3, "instance._serviceProvider == null");
        throw (System.Runtime.InteropServices.Marshal.GetExceptionForHR(VSConstants.E_FAIL));
      }
      
      Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = instance._serviceProvider;
      IntPtr resultPtr = IntPtr.Zero;
      Guid guidIUnknown = VSConstants.IID_IUnknown;
      // QueryService returns a pointer that carries a reference for the caller.
      int hr = serviceProvider.QueryService(ref serviceGuid, ref guidIUnknown, out resultPtr);
      if (ErrorHandler.Succeeded(hr) && resultPtr != IntPtr.Zero) {
        // The runtime callable wrapper holds its own reference, so the caller's reference from
        // QueryService is released next to keep the count balanced.
        result = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(resultPtr);
        System.Runtime.InteropServices.Marshal.Release(resultPtr);
      }
      else {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo, string.Format("QueryService returned {0}, resultPtr is {1}", hr, (resultPtr == IntPtr.Zero) ? "null" : "not null"));
        VsaiDB2Trace.FncData(753, 4, string.Format("QueryService returned {0}, resultPtr is {1}", hr, (resultPtr == IntPtr.Zero) ? "null" : "not null"));
        // A failed HRESULT is rethrown as its own exception. A success code with a zero pointer is
        // reported as E_FAIL.
        if (ErrorHandler.Failed(hr)) {
          throw (System.Runtime.InteropServices.Marshal.GetExceptionForHR(hr));
        }
        else {
          throw (System.Runtime.InteropServices.Marshal.GetExceptionForHR(VSConstants.E_FAIL));
        }
      }
      // Exit is traced only on the success path; every throw above skips it.
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
      return result;
    }

    #endregion Service Provider Helpers

    #region Registry Root Helpers

    public static string RegistryRootProductInstall {
      get {
        return registryRootProductInstall;
      }

      set {
        registryRootProductInstall = value;
      }
    }

    /// <summary>
    /// Fills the registry-root cache once from the shell's local registry service; later calls
    /// return without querying while the cache is non-empty.
    /// </summary>
    public void SetRegistryRoot(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider) {
      string registryRoot = null;
      if (serviceProvider == null) {
        throw new ArgumentException("GetDesignerManagerLoader");
      }

      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
      VsaiDB2Trace.FncEntry(752);

      try {
        if (RegistryRootProductInstall == null || RegistryRootProductInstall.Length == 0) {
          Guid gSLocalRegistry = typeof(Microsoft.VisualStudio.Shell.Interop.SLocalRegistry).GUID;
          Guid gILocalRegistry = typeof(Microsoft.VisualStudio.Shell.Interop.ILocalRegistry2).GUID;
          IntPtr unkILocalRegistry;
          // The HRESULT is not checked here. A failed query shows up through the marshalling call
          // or the registry read inside the try.
          serviceProvider.QueryService(ref gSLocalRegistry, ref gILocalRegistry, out unkILocalRegistry);
          try {
            Microsoft.VisualStudio.Shell.Interop.ILocalRegistry2 ilr = (Microsoft.VisualStudio.Shell.Interop.ILocalRegistry2)System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(unkILocalRegistry);
            ilr.GetLocalRegistryRoot(out registryRoot);
            if (registryRoot == null || registryRoot.Length == 0) {
              // An empty root is treated as failure so the cache is never set to an empty string.
              throw (new ExtensionException("Could not get registry root for product install"));
            }
            RegistryRootProductInstall = registryRoot;  // set it in cache
          } finally {
            // Released whether or not the read succeeded.
            if (unkILocalRegistry != IntPtr.Zero) {
              System.Runtime.InteropServices.Marshal.Release(unkILocalRegistry);
            }
          }
        }
      } catch (System.Exception e) {
        VsaiDB2Trace.FncData(752, 1, e.StackTrace);
        // Any failure inside the block, including the empty-root check above, is rethrown as an
        // ExtensionException with the original as its inner exception.
        throw (new ExtensionException("QueryService(ref gSLocalRegistry, ref gILocalRegistry, out unkILocalRegistry))", e));
      }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
    }

    #endregion Registry Root Helpers

    #region Install Time and Runtime Queries

    /// <summary>
    /// Get the provider invariant name, Install Time or Runtime
    /// </summary>
    internal static string GetInvariantName() {
      // Finds the invariant name of the current explorer connection. The connection's Provider
      // GUID is looked up in the provider manager and the provider's "InvariantName" property is
      // read. It returns null when either service is not the expected type. GetService failures
      // are not caught here.
      string invariantName = null;

      Type typ = typeof(Microsoft.VisualStudio.Data.DataExplorerConnection);
      Object servicevalue = GetService(typ.GUID);
      if (servicevalue != null) {

        Microsoft.VisualStudio.Data.DataExplorerConnection conn = servicevalue as Microsoft.VisualStudio.Data.DataExplorerConnection;
        if (conn != null) {
          typ = typeof(Microsoft.VisualStudio.Data.DataProviderManager);
          servicevalue = GetService(typ.GUID);
          if (servicevalue != null) {
            DataProviderManager dataProviderMgr = servicevalue as DataProviderManager;
            Guid gProvider = conn.Provider;
            invariantName = (string)dataProviderMgr.GetDataProvider(gProvider).GetProperty("InvariantName");
          }
        }
      }
      return invariantName;
    }


    /// <summary>
    /// Hack to check of VS IDE is closing
    /// </summary>
    internal static bool HackToChkIfIDEClosing() {
      
      // Reports closing when the explorer holds two or fewer connections, or when any call below
      // throws.
      bool IDEClosing = false;

      try {

        Type typ = typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager);
        Object servicevalue = GetService(typ.GUID);
        if (servicevalue != null) {

          Microsoft.VisualStudio.Data.DataExplorerConnectionManager cm = servicevalue as Microsoft.VisualStudio.Data.DataExplorerConnectionManager;
          if (cm != null) {
            if (cm.Count <= 2) {
              IDEClosing = true;
            }
            // The result is discarded; the call is made so that an exception from it lands in the
            // catch and marks the IDE as closing.
            cm.FindConnection("someConn");
          }
        }
      } catch {
        IDEClosing = true;
      }
      return IDEClosing;
    }

    /// <summary>
    /// Returns true once the connection manager is reachable and the cache lookup completed.
    /// filterInfo itself comes from the cache, not from the explorer, and can still be null when
    /// true is returned.
    /// </summary>
    internal static bool GetFilterInfoFromSEConn(string connStr, out FilterInfo filterInfo) {
      bool result = false;
      filterInfo = null;

      try {

        Type typ = typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager);
        Object servicevalue = GetService(typ.GUID);
        if (servicevalue != null) {
          Microsoft.VisualStudio.Data.DataExplorerConnectionManager cm = servicevalue as Microsoft.VisualStudio.Data.DataExplorerConnectionManager;
          if (cm != null) {
            // createMaster is called by every cache helper here, so each works on the model that
            // call returns.
            IBM.Data.Tools.VSCache.Model vscache = IBM.Data.Tools.VSCache.Model.createMaster();

            filterInfo = vscache.GetVSFilterInfo(connStr);
            result = true;
          }
        }
      } catch (Exception e) {
        // Failures are logged and swallowed, so callers get false with filterInfo null.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Error in RemoveUnKnownConnectionsFromVSCache:" + e.Message);
        VsaiDB2Trace.FncData(751, 1, e.Message);
      }
      return result;
    }


    /// <summary>
    /// Looks the connection string up under the first provider GUID, then the second. Any
    /// exception, including one from GetService, yields false.
    /// </summary>
    internal static bool FindConnection(string connectionString) {

      bool foundConnInst = false;

      try {
        Type typ = typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager);
        Object servicevalue = GetService(typ.GUID);
        if (servicevalue != null) {
          Microsoft.VisualStudio.Data.DataExplorerConnectionManager cm = servicevalue as Microsoft.VisualStudio.Data.DataExplorerConnectionManager;
          if (cm != null) {
            Microsoft.VisualStudio.Data.DataExplorerConnection connInst = cm.FindConnection(new Guid("{39B21764-295F-4DA0-88AF-41EF43E72AFB}"), connectionString, false);    //IBMDB2LUW
            if (connInst == null) {
              connInst = cm.FindConnection(new Guid("{D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05}"), connectionString, false);   //IBMIFMX
            }
            if (connInst != null) {
              foundConnInst = true;
            }
          }
        }
      }
      catch {
      }
      return foundConnInst;
    }


    ///---------------------------------------------------------------
    /// QueryClose
    ///---------------------------------------------------------------      
    public override int QueryClose(out int pfCanClose) {
      // Closing is never vetoed: both steps below log their own failures and the method always
      // returns S_OK.
      pfCanClose = 1;
      
      // #1
      try {
        // The base class's static member is called here. It runs before the save so that the saved
        // file already reflects removed and renamed entries.
        VSServiceProvider.RemoveUnKnownConnectionsFromVSCache();
      } catch (Exception e) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Error in RemoveUnKnownConnectionsFromVSCache on IDE exit: " + e.Message);
        VsaiDB2Trace.FncData(750, 1, "Error in RemoveUnKnownConnectionsFromVSCache on IDE exit: " + e.Message);
      }
      
      // #2
      try {
        IBM.Data.Tools.VSCache.Model vscache = IBM.Data.Tools.VSCache.Model.createMaster();

        // A false result is only traced; it does not stop the close.
        if (!vscache.SaveToFileSystem()) {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "SaveToFileSystem failed on exit of IDE");
          VsaiDB2Trace.FncData(750, 2, "SaveToFileSystem failed on exit of IDE");
        }
      }
        catch (Exception e) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Error in SaveToFileSystem on IDE exit: " + e.Message);
        VsaiDB2Trace.FncData(750, 3, "Error in SaveToFileSystem on IDE exit: " + e.Message);
      }
      
      VsaiDB2Trace.FncData(750, 4, 0);
      return 0;
    }


    /// <summary>
    /// Removes from the explorer every connection whose provider's invariant name contains the
    /// checked substring, then prunes the cache. GetService and property failures are not caught
    /// here.
    /// </summary>
    public static void RemoveKnownConnectionsFromSE() {
      
      Type typ = typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager);
      Object servicevalue = GetService(typ.GUID);
      List<DataExplorerConnection> ToRemoveDataExplorerConnection = new List<DataExplorerConnection>();

      if (servicevalue != null) {
        Microsoft.VisualStudio.Data.DataExplorerConnectionManager cm = servicevalue as Microsoft.VisualStudio.Data.DataExplorerConnectionManager;
        if (cm != null) {
          // Matches are gathered into a list first and removed in a second loop, after the
          // provider check has run for every connection.
          DataExplorerConnection[] allConnInCM = cm.GetConnections();

          typ = typeof(Microsoft.VisualStudio.Data.DataProviderManager);
          servicevalue = GetService(typ.GUID);
          if (servicevalue != null) {
            DataProviderManager dataProviderMgr = servicevalue as DataProviderManager;
            foreach (DataExplorerConnection conn in allConnInCM) {
              Guid gProvider = conn.Provider;
              string invariantNameOfConn = (string)dataProviderMgr.GetDataProvider(gProvider).GetProperty("InvariantName");
              if (invariantNameOfConn.Contains("IBM.Data")) {
                ToRemoveDataExplorerConnection.Add(conn);
              }
            }

            for (int idx = 0; idx < ToRemoveDataExplorerConnection.Count; idx++) {
              cm.RemoveConnection(ToRemoveDataExplorerConnection[idx]);
            }
          }
        }
      }

      // The connections just removed are no longer in the explorer, so this call also drops their
      // cache entries.
      RemoveUnKnownConnectionsFromVSCache(); // now remove the rest from VSCache
    }


    /// <summary>
    /// Syncs the cache to the explorer. Each cached connection string is looked up under the first
    /// provider GUID and then the second. A string found under neither is removed from the cache,
    /// and a found one takes the explorer's display name when that name is non-empty. Errors are
    /// traced and swallowed.
    /// </summary>
    public static void RemoveUnKnownConnectionsFromVSCache() {
      try {
        Type typ = typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager);
        Object servicevalue = GetService(typ.GUID);

        if (servicevalue != null) {
          Microsoft.VisualStudio.Data.DataExplorerConnectionManager cm = servicevalue as Microsoft.VisualStudio.Data.DataExplorerConnectionManager;
          if (cm != null) {


            IBM.Data.Tools.VSCache.Model vscache = IBM.Data.Tools.VSCache.Model.createMaster();
            List<string> connStrInVSCache = vscache.GetAllVSConnectionStrings();

            foreach (string str in connStrInVSCache) {
              DataExplorerConnection connInst = cm.FindConnection(new Guid("{39B21764-295F-4DA0-88AF-41EF43E72AFB}"), str, false);    // IBMDB2LUW{39B21764-295F-4DA0-88AF-41EF43E72AFB}
              if (connInst == null) {
                connInst = cm.FindConnection(new Guid("{D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05}"), str, false);   //IBMIFMX{D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05}
              }

              // SE out of sync with this cache
              if (connInst == null) {
                // Example: a cached string with no matching explorer connection under either GUID
                // is deleted from the cache here.
                vscache.RemoveVSConnectionUsingConnStr(str);
              }

              // rename if necessary to sync with SE
              else {
                string connStrDispName = connInst.DisplayName;
                if (connStrDispName != null && connStrDispName.Length > 0) {
                  // The cache entry is keyed by the GUID that VSProviderUtil extracts from the
                  // connection string, not by the string itself.
                  vscache.RenameVSConnection(VSProviderUtil.GetConnGuidFromConnStr(str), connStrDispName);
                }
              }
            } // foreach

            // After the per-string pass, the cache drops the entries it classes as gone bad.
            vscache.RemoveVSConnectionGoneBad();
          }
        }
      } catch (Exception ee) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Error in RemoveUnKnownConnectionsFromVSCache:" + ee.Message);
        VsaiDB2Trace.FncData(749, 1, "Error in RemoveUnKnownConnectionsFromVSCache:" + ee.Message);
      }
    }


    /// <summary>
    /// Copies the explorer's display name for one connection into the cache and returns it through
    /// newConnName. It returns true only when a matching connection with a non-empty display name
    /// is found and the rename is issued.
    /// </summary>
    public static bool FixConnNameInVSCache(string connStr, string invariantName, out string newConnName) {
      bool foundConnInst = false;
      newConnName = null;

      try {
        Type typ = typeof(Microsoft.VisualStudio.Data.DataExplorerConnectionManager);
        Object servicevalue = GetService(typ.GUID);
        if (servicevalue != null) {
          Microsoft.VisualStudio.Data.DataExplorerConnectionManager cm = servicevalue as Microsoft.VisualStudio.Data.DataExplorerConnectionManager;
          if (cm != null) {
            IBM.Data.Tools.VSCache.Model vscache = IBM.Data.Tools.VSCache.Model.createMaster();

            DataExplorerConnection connInst = null;
            // Exact, case-sensitive match. Any other name uses the second provider GUID, and a
            // null invariantName throws, which the catch turns into false.
            if (invariantName.Equals("IBM.Data.Informix")) {
              connInst = cm.FindConnection(new Guid("{D9F05D12-6C8E-4cab-98DC-E61A1AA5FD05}"), connStr, false);    //IBMIFMX
            }
            else {
              connInst = cm.FindConnection(new Guid("{39B21764-295F-4DA0-88AF-41EF43E72AFB}"), connStr, false);    //IBMDB2LUW
            }
            if (connInst != null) {
              string dispName = connInst.DisplayName;
              if (dispName != null && dispName.Length > 0) {
                vscache.RenameVSConnection(VSProviderUtil.GetConnGuidFromConnStr(connStr), dispName);
                newConnName = dispName;
                foundConnInst = true;
              }
            }
          }
        }
      } catch (Exception e) {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Error in RemoveUnKnownConnectionsFromVSCache:" + e.Message);
        VsaiDB2Trace.FncData(748, 1, e.StackTrace);
      }
      return foundConnInst;
    }

    #endregion Install Time and Runtime Queries

    #region IVsPackage---------------------------------------------
    ///-------------------------------------------------------------
    /// Close
    ///-------------------------------------------------------------      
    public override int Close() {
      // Revoke the service from the Proffer Service
      if (uiCookie != 0) {
        // If uiCookie is non-zero we must have earlier successfully add the service
        IntPtr pProfferService;
        // The proffer service is reached under the same GUID for both service and interface.
        _serviceProvider.QueryService(ref gProffer, ref gProffer, out pProfferService);
        IProfferService profferService = (IProfferService)System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pProfferService);
        profferService.RevokeService(uiCookie);
        System.Runtime.InteropServices.Marshal.Release(pProfferService);
        // Resetting the cookie makes a repeated Close a no-op.
        uiCookie = 0;
      }
      return 0;
    }
    #endregion IVsPackage---------------------------------------------

    #region IServiceProvider------------------------------------------
    /// <summary>
    /// Hands out the object factory for the two accepted service GUIDs, building it on first use
    /// with the tools provider when ToolsSupport is set. For any other GUID ppvObject stays zero;
    /// the return value is 0 in both cases.
    /// </summary>
    public override int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject) {
      ppvObject = IntPtr.Zero;
      if ((guidService == gDB2Factory) || (guidService == typeof(VSProviderObjectFactory).GUID)) {
        if (db2factory == null)
          if (this.ToolsSupport)
            db2factory = new VSProviderObjectFactory(this.ToolsProvider);
          else db2factory = new VSProviderObjectFactory();
        // GetIUnknownForObject returns a reference that the caller owns.
        ppvObject = Marshal.GetIUnknownForObject(db2factory);
      }
      return 0;
    }
    #endregion IServiceProvider---------------------------------------

    #region IOleCommandTarget----------------------------------------
    /// <summary>
    /// Command 256 in the package command group returns S_OK and runs nothing else. Other ids in
    /// that group get OLECMDERR_E_NOTSUPPORTED, and other groups get OLECMDERR_E_UNKNOWNGROUP.
    /// </summary>
    public override int Exec(ref Guid pguidCmdGroup, uint nCmdId, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut) {
      DMVSTrace.FncEntry("DB2VSServiceProvider.Exec");
      String DebugString = "guid = " + pguidCmdGroup.ToString() + " nCmdId=" + nCmdId + " nCmdexecopt=" + nCmdexecopt + " pvaIn=" + pvaIn.ToString() + " pvaOut=" + pvaOut.ToString() ;
      int retValue = VSConstants.S_OK;

      if (pguidCmdGroup.Equals(m_guidDB2VSPackageCmdSet)) {
        switch (nCmdId) {
          case 256:
            DebugString += " ---> S_OK ";
            retValue = VSConstants.S_OK;
            break;
          default:
            DebugString += " ---> OLECMDERR_E_NOTSUPPORTED";
            retValue = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            break;
        }
      }
      else {
        DebugString += " ---> OLECMDERR_E_UNKNOWNGROUP";
        retValue = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
      }

      DMVSTrace.FncExit("DB2VSServiceProvider.Exec");
      VsaiDB2Trace.FncData(747, 1, retValue);
      return retValue;
    }

    public override int QueryStatus(ref Guid pguidCmdGroup, uint uCmds, OLECMD[] prgCmds, IntPtr pCmdText) {
      DMVSTrace.FncEntry("QueryStatus");
      String DebugString = "guid = " + pguidCmdGroup.ToString() + " uCmds=" + uCmds + " prgCmds =" + prgCmds.Length + " pCmdText=" + pCmdText.ToString();
      uint nCmdId = 0;
      // Only the first command in the array is examined. An empty array leaves nCmdId at 0, which
      // falls to the default branch.
      if (prgCmds.Length > 0) {
        nCmdId = prgCmds[0].cmdID;
        DebugString += " prgCmds[0].cmdID=" + prgCmds[0].cmdID + " ToString=" + prgCmds[0].ToString();
      }

      int retValue = VSConstants.S_OK;
      if (pguidCmdGroup.Equals(m_guidDB2VSPackageCmdSet)) {
        switch (nCmdId) {
          case 256:
            DebugString += " ---> S_OK";
            retValue = VSConstants.S_OK;
            break;
          default:
            DebugString += " ---> OLECMDERR_E_NOTSUPPORTED";
            retValue = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            break;
        }
      }
      else {
        DebugString += " ---> OLECMDERR_E_UNKNOWNGROUP";
        retValue = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
      }

      DebugString += " iOut=" + retValue;
      retValue = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
      DMVSTrace.FncExit("QueryStatus");
      VsaiDB2Trace.FncData(746, 1, retValue);
      return retValue;
    }
    #endregion IOleCommandTarget---------------------------------------------
  } // class

#region VSHelperFncs
///-------------------------------------------------------------
/// Helper methods
///-------------------------------------------------------------      
  public sealed partial class VSHelperFncs {
    public const string DB2_VS80_SV_PKGGUID = "{1a1d2d85-ed10-48c5-83cf-b916629793cd}";
    
    /// <summary>
    /// The install path comes from GetToolsLocationFromPackageLocation and is traced before it is
    /// returned.
    /// </summary>
    public static String GetToolsInstallPath() {
      string retValue;
      retValue = GetToolsLocationFromPackageLocation();
      VsaiDB2Trace.FncData(745, 1, retValue);
      return retValue;
    }


    public static string GetDataViewXMLFile() {
      // Example: a tools path of C:\t gives C:\t\db2vsdvs.xml; a path that already ends in a
      // separator gets a doubled separator.
      string strXmlFile = GetXMLPath() + Path.DirectorySeparatorChar + "db2vsdvs.xml";
      return (strXmlFile);
    }

    public static string GetDataObjectXMLFile() {
      string strXmlFile = GetXMLPath() + Path.DirectorySeparatorChar + "db2vsdos.xml";
      return (strXmlFile);
    }

    /// <summary>
    /// The XML files live directly in the tools install path.
    /// </summary>
    public static string GetXMLPath() {
       string xmldir = GetToolsInstallPath();
       return (xmldir);
    }

    /// <summary>
    /// Reads a value under HKEY_LOCAL_MACHINE. Returns null when the subkey or the value is
    /// missing; a non-string value makes the cast throw.
    /// </summary>
    public static String GetRegistryValue(String subKey, String keyName) {
      Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
      Microsoft.Win32.RegistryKey mysubkey = null;
      String keyValue = null;

      mysubkey = hklm.OpenSubKey(subKey);
      if (mysubkey != null) {
        keyValue = (string)mysubkey.GetValue(keyName);
        mysubkey.Close();
      }
      return keyValue;
    }

    /// <summary>
    /// Example: {"a", null, 3} gives {'a' 'NULL' '3' } with a trailing space before the brace; a
    /// null or empty array gives {}.
    /// </summary>
    public static String GetObjectsAsString(object[] objArray) {
      System.Text.StringBuilder strBuild = new System.Text.StringBuilder() ;
      strBuild.Append( "{");
      if (objArray != null) {
        foreach (Object obj in objArray) {
          strBuild.Append("'" + (obj == null ? "NULL" : obj.ToString()) + "' ");
        }
      }
      strBuild.Append("}");
      return strBuild.ToString();
    }
    #endregion VSHelperFncs
  } // class
} // nspace
