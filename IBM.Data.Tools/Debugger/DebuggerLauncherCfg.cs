/*
 * Adds a project-flavor layer over a Visual Studio project configuration that can take over debug
 * launch for the unified SQL debugger. Each instance wraps a base configuration and an inner
 * flavor configuration, and registers itself in a static map keyed by the base configuration.
 * Whenever the flavor is switched off in the project's globals, most calls are forwarded to the
 * base configuration. When the flavor is on, DebugLaunch resolves the session manager connection
 * through the Data Explorer services and hands off to ApplicationDebugLaunch. The session manager
 * settings and the debugging switch persist as an XML fragment in the project file, the connection
 * map persists in the user file, and property setters mark the configuration dirty until Save
 * clears it.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using System.Reflection;
using IBM.Data.Tools.db2vutlx;
using System.Collections.Generic;
using IBM.Data.Tools.db2vdbax;
using EnvDTE;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger
{
  [
#region Declarations

  ComVisible(false),
  global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)

#endregion

  ]
  public class DebuggerLauncherCfg :
          IVsProjectFlavorCfg,
          IVsDebuggableProjectCfg,
          IPersistXMLFragment
  {
#region Member variables
    /// <summary>
    /// Shared by every instance: maps each base configuration to the wrapper built for it. The
    /// constructor adds the entry and Close removes it, so GetFlavoredCfgFromIVsCfg finds only
    /// configurations that are currently open.
    /// </summary>
    private static Dictionary<IVsCfg, DebuggerLauncherCfg> mapIVsCfgToFlavoredCfg = new Dictionary<IVsCfg, DebuggerLauncherCfg>();
    /// <summary>
    /// These element names are used both by Save to write the fragment and by Load to query it, so
    /// a change here must be made to both sides or earlier project files will no longer load their
    /// settings.
    /// </summary>
    private static string s_settingsElementName = "IBMUnifiedDebugger";
    private static string s_enableDebuggerVariableName = "EnableIBMUnifiedDebugger";
    private static string s_sessionManagerConnectionNameVariableName = "SessionManagerConnectionName";
    private static string s_sessionManagerHostNameVariableName = "SessionManagerHostName";
    private static string s_sessionManagerPortVariableName = "SessionManagerPort";
    /// <summary>
    /// Fragments passed to InitNew, Load and Save are handled by this class only when their flavor
    /// GUID equals this value; all others are left to the inner configuration.
    /// </summary>
    private static Guid s_projectFlavorGuid = new Guid("0d86f5d8-5db6-40bf-8bbd-844f30599e35");
    /// <summary>
    /// Persisted switch for the unified SQL debugger. It defaults to on, so a project whose file
    /// lacks the setting debugs with it. It is only consulted after FlavorEnabled has returned
    /// true.
    /// </summary>
    bool db2debuggingEnabled = true;
    IVsProjectFlavorCfg innerCfg;
    IVsCfg baseCfg;
    string sessionManagerConnectionName;
    /// <summary>
    /// Written as text in Save and read back with ushort.TryParse, so it stays in the range 0 to
    /// 65535.
    /// </summary>
    ushort sessionManagerPort;
    string sessionManagerHost;
    // indicator that the project has been modified - cleared by the Save method when an XML blob is
    // returned by this class
    bool isDirty;

    private static string fileName = "DebuggerLauncherCfg.cs";
    /// <summary>
    /// Per-user data that is saved to and loaded from the user file rather than the project file,
    /// and is handed to the debugger at launch.
    /// </summary>
    ConnectionMap connectionMap;
#endregion

    internal static DebuggerLauncherCfg GetFlavoredCfgFromIVsCfg(IVsCfg configuration)
    {
      // Uses the indexer, so a configuration that was never registered, or was already closed,
      // throws KeyNotFoundException instead of returning null.
      return mapIVsCfgToFlavoredCfg[configuration];
    }

    public DebuggerLauncherCfg(
      IVsCfg baseConfiguration,
      IVsProjectFlavorCfg innerConfiguration)
      : base()
    {
      Trace tr = new Trace("DebuggerLauncherCfg.DebuggerLauncherCfg(IVsCfg, IVsProjectFlavorCfg)", CTrace.traceComponents.Debugger, 4, DebuggerLauncherCfg.fileName);
      innerCfg = innerConfiguration;
      baseCfg = baseConfiguration;
      // Dictionary.Add throws ArgumentException if a wrapper is already registered for this base
      // configuration, so each base configuration can have at most one open wrapper at a time.
      mapIVsCfgToFlavoredCfg.Add(baseConfiguration, this);
      connectionMap = new ConnectionMap();
      tr.exit(0, 0);
    }

#region IVsProjectFlavorCfg implementation

    public int Close()
    {
      Trace tr = new Trace("DebuggerLauncherCfg.Close()", CTrace.traceComponents.Debugger, 2, DebuggerLauncherCfg.fileName);
      int retVal = 0;
      // Unregisters first, so the static map no longer holds this instance once the base
      // configuration is released below.
      mapIVsCfgToFlavoredCfg.Remove(baseCfg);
      if (null != innerCfg)
      {
        // The inner configuration is closed before its COM reference is released further down;
        // reversing the order would call into a released object.
        innerCfg.Close();
      }
      if (null != baseCfg)
      {
        if (Marshal.IsComObject(baseCfg))
        {
          // ReleaseComObject applies only to real COM objects. A managed implementation is simply
          // dropped when the field is set to null.
          Marshal.ReleaseComObject(baseCfg);
        }
        baseCfg = null;
      }
      if (null != innerCfg)
      {
        if (Marshal.IsComObject(innerCfg))
        {
          Marshal.ReleaseComObject(innerCfg);
        }
        innerCfg = null;
      }
      tr.exit(0, retVal);
      return retVal;
    }

    public int get_CfgType(
   ref Guid iidCfg,
   out IntPtr ppCfg)
    {
      Trace tr = new Trace("DebuggerLauncherCfg.get_CfgType(ref Guid, out IntPtr)", CTrace.traceComponents.Debugger, 5, DebuggerLauncherCfg.fileName);
      int retVal = 0;
      ppCfg = IntPtr.Zero;
      // This object answers only for IVsDebuggableProjectCfg, which routes debug requests to
      // DebugLaunch below. The interface pointer returned carries a reference that the caller must
      // release.
      if (iidCfg == typeof(IVsDebuggableProjectCfg).GUID)
      {
        ppCfg = Marshal.GetComInterfaceForObject(this, typeof(IVsDebuggableProjectCfg));
      }

      // Any other interface is requested from the inner configuration. If there is no inner
      // configuration, the call fails with E_NOINTERFACE.
      if (ppCfg == IntPtr.Zero)
      {
        if (null != innerCfg)
        {
          retVal = innerCfg.get_CfgType(ref iidCfg, out ppCfg);
        }
        else
        {
          retVal = unchecked((int)0x80004002);
        }
      }
      tr.exit(0, retVal);
      return retVal;
    }
#endregion

#region IVsDebuggableProjectCfg implementation

#region Class-local helper methods
    ///<summary>
    ///Return the EnvDTE.Project for this configuration, or null if the project cannot
    ///be found.
    ///</summary>
    ///<returns>EnvDTE.Project reference to Project or null if project cannot be located</returns>
    EnvDTE.Project GetProject()
    {
      EnvDTE.Project project = null;
      // Walks from the configuration to its hierarchy and reads the automation object of the root
      // item. A null at any step gives a null result: the base is not a browse object, there is no
      // hierarchy, no object is returned, or the object is not a Project.
      IVsCfgBrowseObject browseObj = baseCfg as IVsCfgBrowseObject;

      if (null != browseObj)
      {
        IVsHierarchy pHier;
        uint itemID;
        browseObj.GetProjectItem(out pHier, out itemID);

        if (pHier != null)
        {
          object automationObject;
          pHier.GetProperty(Microsoft.VisualStudio.VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ExtObject, out automationObject);
          if (null != automationObject)
          {
            project = automationObject as EnvDTE.Project;
          }
        }
      }

      return project;
    }
#endregion

    // Contract that the DebugLaunch method must adhere to:
    // The debugger launcher for the IBM Unified SQL Debugger can perform the following actions:
    // 1.  Launch the UDB debugger
    // 2.  Launch the Informix debugger
    // 3.  Launch both the UDB and Informix debuggers

    public int DebugLaunch(uint grfLaunch)
    {
      // Two gates decide who launches. FlavorEnabled reads the project global, and
      // DB2SQLDebuggingEnabled reads the persisted setting. The unified debugger is launched only
      // when both are on; otherwise the base configuration launches, or the call returns E_NOTIMPL
      // when the base cannot debug.
      Trace tr = new Trace("DebugProject.DebugLaunch(uint)", CTrace.traceComponents.Debugger, 1,DebuggerLauncherCfg.fileName, 0);
      int retVal = 0;

      IBM.Data.Tools.Provider.Common.VSProc vsProc = null;

      if (!FlavorEnabled())
      {
        IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
        if (null != cfg)
        {
          retVal = cfg.DebugLaunch(grfLaunch);
        }
        else
        {
          retVal = unchecked((int)0x80004001);
        }
      }
      else
      {
        // Every failure inside this block ends in the catch and is returned as an HRESULT rather
        // than thrown to the shell. This includes the exception built from E_FAIL for a missing
        // project.
        try
        {
          if (!DB2SQLDebuggingEnabled)
          {
            IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
            if (null != cfg)
            {
              tr.text(0, "DB2 debugging is not enabled; delegating to inner config");
              retVal = cfg.DebugLaunch(grfLaunch);
              // The early return skips the trace exit at the end of the method, so the exit is
              // recorded here instead.
              tr.exit(0, retVal);
              return retVal;
            }
            else
            {
              tr.exit(0, unchecked((int)0x80004001));
              return unchecked((int)0x80004001);
            }
          }
          EnvDTE.Project project = GetProject();
          if (project == null)
          {
            tr.error(0, "project == null", unchecked((int)0x80004005));
            throw Marshal.GetExceptionForHR(unchecked((int)0x80004005));
          }

          // The getter turns a null name into an empty string, so both cases reach the exception
          // below.
          string sessionManagerConnection = SessionManagerConnectionName;
          if (sessionManagerConnection == null || sessionManagerConnection.Length == 0)
          {
            throw new SessionManagerConnectionNotSpecifiedInProject();
          }

          string connectionString, invariantName;
          Microsoft.VisualStudio.Data.DataExplorerConnectionManager connectionManager = DebuggerPackage.s_Instance.GetService<Microsoft.VisualStudio.Data.DataExplorerConnectionManager>();
          Microsoft.VisualStudio.Data.DataConnectionFactory factory = DebuggerPackage.s_Instance.GetService<Microsoft.VisualStudio.Data.DataConnectionFactory>();
          Microsoft.VisualStudio.Data.DataProviderManager manager = DebuggerPackage.s_Instance.GetService<Microsoft.VisualStudio.Data.DataProviderManager>();
          // Looks up the named Data Explorer connection to obtain its connection string and
          // provider invariant name. An unknown connection name fails here.
          if (!IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringAndInvariantNameFromConnectionName(factory, connectionManager, manager,sessionManagerConnection, out connectionString, out invariantName))
          {
            throw new SessionManagerConnectionNotValidInProject();
          }

          // invariantName is passed by ref, so this helper can replace the value found above
          // before it is used to create the connection.
          bool validConnection = IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(connectionManager, manager, factory, connectionString,
              ref invariantName);
          if (!validConnection)
          {
            // The connection did not have a password.  The session manager requires a password to launch,
            // so report this user error
            throw new SessionManagerConnectionNotValidInProject();
          }

          VSProviderFactory vsfactory = new VSProviderFactory();
          VSConnection vsCon = null;
          // If no connection object is created, vsProc stays null and is still passed to
          // LaunchDebugger.
          vsCon = vsfactory.CreateConnection(invariantName, connectionString);
          if (vsCon != null)
            vsProc = vsCon.ProceduresFolderProvider;

          ApplicationDebugLaunch appDebug = new ApplicationDebugLaunch();
          // These are static fields shared across launches. The schema and connection string are
          // cleared and the procedure name is set to this marker, so values from an earlier launch
          // are not reused for this one.
          UnifiedDebugLaunch.ProcedureSchema = "";
          UnifiedDebugLaunch.ProcedureName = "";
          UnifiedDebugLaunch.monikConstr = "";
          UnifiedDebugLaunch.ProcedureName = "%APP%~Unified~";
          // Passes the property values rather than the fields. The port may be 0 if none was ever
          // loaded or set.
          appDebug.LaunchDebugger(vsProc, connectionMap, grfLaunch, SessionManagerConnectionName, SessionManagerPort, project, SessionManagerHost);
        }
        catch (Exception ex)
        {
          // GetHRForException turns the connection exceptions and the E_FAIL exception into the
          // HRESULT that this method returns.
          retVal = Marshal.GetHRForException(ex);
          tr.error(0, ex.ToString(), retVal);
        }
      }
      tr.exit(0, retVal);
      return retVal;
    }


    public int EnumOutputs(out IVsEnumOutputs ppIVsEnumOutputs)
    {
      int retVal = 0;
      ppIVsEnumOutputs = null;
      // The output and buildable-configuration queries below share this pattern. With the flavor
      // off, the base configuration answers; with it on, the call returns E_NOTIMPL and a null
      // result.
      if (!FlavorEnabled())
      {
        IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
        if (null != cfg)
        {
          retVal = cfg.EnumOutputs(out ppIVsEnumOutputs);
        }
        else
        {
          retVal = unchecked((int)0x80004001);
        }
      }
      else
      {
        ppIVsEnumOutputs = null;
        retVal = unchecked((int)0x80004001);
      }

      return retVal;
    }

    public int OpenOutput(string szOutputCanonicalName, out IVsOutput ppIVsOutput)
    {
      Trace tr = new Trace("DebugProject.OpenOutput(string, out IVsOutput)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      int retVal = 0;
      ppIVsOutput = null;
      if (!FlavorEnabled())
      {
        IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
        if (null != cfg)
        {
          retVal = cfg.OpenOutput(szOutputCanonicalName, out ppIVsOutput);
        }
        else
        {
          retVal = unchecked((int)0x80004001);
        }
      }
      else
      {
        ppIVsOutput = null;
        retVal = unchecked((int)0x80004001);
      }
      tr.exit(0, retVal);

      return retVal;
    }


    public int QueryDebugLaunch(
      uint grfLaunch,
         out int pfCanLaunch)
    {
      Trace tr = new Trace("DebuggerLauncherCfg.QueryDebugLaunch(uing, out int)", CTrace.traceComponents.Debugger, 8, DebuggerLauncherCfg.fileName);
      int retVal = 0;

      pfCanLaunch = 0;
      if (!FlavorEnabled())
      {
        IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
        if (null != cfg)
        {
          retVal = cfg.QueryDebugLaunch(grfLaunch, out pfCanLaunch);
        }
        else
        {
          retVal = unchecked((int)0x80004001);
        }
      }
      else
      {
        // With the flavor on, launch is always reported as possible, regardless of grfLaunch or
        // the persisted debugging switch. DebugLaunch then decides whether to delegate.
        pfCanLaunch = 1;
        retVal = 0;
      }
      tr.exit(0, retVal);

      return retVal;
    }

    public int get_BuildableProjectCfg(
      out IVsBuildableProjectCfg ppIVsBuildableProjectCfg)
    {
      Trace tr = new Trace("DebugProject.get_BuildableProjectCfg(out IVsBuildableProjectCfg)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      int retVal = 0;
      ppIVsBuildableProjectCfg = null;
      if (!FlavorEnabled())
      {
        IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
        if (null != cfg)
        {
          retVal = cfg.get_BuildableProjectCfg(out ppIVsBuildableProjectCfg);
        }
        else
        {
          retVal = unchecked((int)0x80004001);
        }
      }
      else
      {
        ppIVsBuildableProjectCfg = null;
        retVal = unchecked((int)0x80004001);
      }

      tr.exit(0, retVal);
      return retVal;
    }

    public int get_CanonicalName(out string pbstrCanonicalName)
    {
      Trace tr = new Trace("DebugProject.get_CanonicalName(out string)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      int retVal = 0;
      pbstrCanonicalName = null;
      if (!FlavorEnabled())
      {
        IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
        if (null != cfg)
        {
          retVal = cfg.get_CanonicalName(out pbstrCanonicalName);
        }
        else
        {
          retVal = unchecked((int)0x80004001);
        }
      }
      else
      {
        pbstrCanonicalName = null;
        retVal = unchecked((int)0x80004001);
      }

      tr.exit(0, retVal);
      return retVal;
    }

    /// <summary>
    /// These IVsCfg queries forward without checking FlavorEnabled. They rely on baseCfg, so they
    /// can only be used before Close.
    /// </summary>
    public int get_DisplayName(out string pbstrDisplayName)
    {
      // Just get out name of base project
      return baseCfg.get_DisplayName(out pbstrDisplayName);
    }

    public int get_IsDebugOnly(out int pfIsDebugOnly)
    {
      // Just get out value of base project
      return baseCfg.get_IsDebugOnly(out pfIsDebugOnly);
    }

    public int get_IsPackaged(out int pfIsPackaged)
    {
      Trace tr = new Trace("DebugProject.get_IsPackaged(out int)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      int retVal = 0;
      pfIsPackaged = 0;
      if (!FlavorEnabled())
      {
        IVsDebuggableProjectCfg cfg = baseCfg as IVsDebuggableProjectCfg;
        if (null != cfg)
        {
          retVal = cfg.get_IsPackaged(out pfIsPackaged);
        }
        else
        {
          retVal = unchecked((int)0x80004001);
        }
      }
      else
      {
        // With the flavor on, the configuration reports that it is not packaged and succeeds,
        // unlike the neighbouring queries, which return E_NOTIMPL.
        pfIsPackaged = 0;
        retVal = 0;
      }
      tr.exit(0, retVal);
      return retVal;
    }

    public int get_IsReleaseOnly(out int pfIsReleaseOnly)
    {
      // Just get out value of base project
      return (baseCfg.get_IsReleaseOnly(out pfIsReleaseOnly));
    }

    public int get_IsSpecifyingOutputSupported(out int pfIsSpecifyingOutputSupported)
    {
      Trace tr = new Trace("DebugProject.get_IsSpecifyingOutputSupported(out int)", CTrace.traceComponents.Debugger, 2, DebuggerLauncherCfg.fileName, 0);
      // Always reports that specifying an output is unsupported, whether or not the flavor is on.
      pfIsSpecifyingOutputSupported = 0;
      tr.exit(0, 0);
      return 0;
    }

    public int get_Platform(out Guid pguidPlatform)
    {
      Trace tr = new Trace("DebugProject.get_Platform(out Guid)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      // The platform, provider, root URL, code page and sequence number queries always fail with
      // E_NOTIMPL and leave their outputs empty or zero. The sequence number array is not written
      // at all.
      pguidPlatform = Guid.Empty;
      tr.exit(0, unchecked((int)0x80004001));
      return unchecked((int)0x80004001);
    }

    public int get_ProjectCfgProvider(out IVsProjectCfgProvider ppIVsProjectCfgProvider)
    {
      Trace tr = new Trace("DebugProject.get_ProjectCfgProvider(out IVsProjectCfgProvider)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      ppIVsProjectCfgProvider = null;
      tr.exit(0, unchecked((int)0x80004001));
      return unchecked((int)0x80004001);
    }

    public int get_RootURL(out string pbstrRootURL)
    {
      Trace tr = new Trace("DebugProject.get_RootURL(out string)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      pbstrRootURL = null;
      tr.exit(0, unchecked((int)0x80004001));
      return unchecked((int)0x80004001);
    }

    public int get_TargetCodePage(out uint puiTargetCodePage)
    {
      Trace tr = new Trace("DebugProject.get_TargetCodePage(out uint)", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      puiTargetCodePage = 0;
      tr.exit(0, unchecked((int)0x80004001));
      return unchecked((int)0x80004001);
    }

    public int get_UpdateSequenceNumber(ULARGE_INTEGER[] puliUSN)
    {
      Trace tr = new Trace("DebugProject.get_UpdateSequenceNumber(ULARGE_INTEGER[])", CTrace.traceComponents.Debugger, 10, DebuggerLauncherCfg.fileName, 0);
      tr.exit(0, unchecked((int)0x80004001));
      return unchecked((int)0x80004001);
    }

#endregion

    bool IsMyFlavorGuid(ref Guid guid)
    {
      // Plain equality with the flavor GUID. Every IPersistXMLFragment method uses it to decide
      // whether a fragment belongs to this class.
      return guid == s_projectFlavorGuid;
    }

#region IPersistXMLFragment Implementation

    public int InitNew(ref Guid guidFlavor, uint storage)
    {
      // not implementing - default is fine
      if (IsMyFlavorGuid(ref guidFlavor))
        return 0;
      // Reaches here if guidFlavor is not ours
      if ((null != innerCfg) && (innerCfg is IPersistXMLFragment))
        return ((IPersistXMLFragment)innerCfg).InitNew(ref guidFlavor, storage);      
      // Foreign flavors with no inner fragment handler also succeed, so InitNew returns S_OK
      // unless the inner configuration reports otherwise.
      return 0;
    }

    public int IsFragmentDirty(
      uint storage,
      out int pfDirty)
    {
      pfDirty = 0; // initialize as FALSE, then set if we are dirty
      // Project-file dirtiness comes from the property setters through isDirty, while user-file
      // dirtiness is tracked by the connection map. Any other storage type is never dirty here.
      switch (storage)
      {
        case (uint)_PersistStorageType.PST_PROJECT_FILE:
          if( isDirty )
          {
            pfDirty |= 1;
          }
          break;
        case (uint)_PersistStorageType.PST_USER_FILE: 
          if(connectionMap != null && connectionMap.IsDirty())
                {
            pfDirty |= 1;
                }
                break;
        default:
                break;
      }

      // If this project flavor is not dirty and there is an innerProject, see if the innerProject is dirty
      if ((pfDirty == 0) && (null != innerCfg) && (innerCfg is IPersistXMLFragment))
        return ((IPersistXMLFragment)innerCfg).IsFragmentDirty(storage, out pfDirty);

        // This line is reached with pfDirty set to 1, or when there is no inner fragment handler.
        // When this flavor is clean and an inner handler exists, the call above replaces pfDirty
        // with the inner configuration's answer.
        return 0;
        }
        public int Load(
            ref Guid guidFlavor,
            uint storage,
      string pszXMLFragment)
        {
            // Fields are set directly rather than through the properties, so loading never marks
            // the configuration dirty.
            if (IsMyFlavorGuid(ref guidFlavor))
            {
                switch (storage)
                {
                    case (uint)_PersistStorageType.PST_PROJECT_FILE:
            // Load our values from this fragment if the fragment is not empty
            XmlDocument doc = new XmlDocument();
            // The fragment is parsed as the inner XML of a scratch element, so a fragment with the
            // root element written by Save can be queried by path. An empty string gives no child,
            // and nothing is read.
            XmlNode node = doc.CreateElement(GetType().Name);
            node.InnerXml = pszXMLFragment;

            if (node != null && node.FirstChild != null)
            {
                    string val = null;
                    // For a fragment such as <IBMUnifiedDebugger><SessionManagerPort
                    // value="50000"/></IBMUnifiedDebugger>, the path
                    // IBMUnifiedDebugger/SessionManagerPort/@value selects the attribute. A
                    // missing element leaves the field at its current value.
                    XmlNode fragmentNode = node.SelectSingleNode(DebuggerLauncherCfg.s_settingsElementName +
                      "/" + DebuggerLauncherCfg.s_enableDebuggerVariableName + "/@value");
                    if (fragmentNode != null)
                    {
                        val = fragmentNode.Value;
                        // TryParse sets the field to false when the text is not a boolean, which
                        // turns debugging off.
                        Boolean.TryParse(val, out this.db2debuggingEnabled);
                    }
                    fragmentNode = node.SelectSingleNode(DebuggerLauncherCfg.s_settingsElementName +
                      "/" + DebuggerLauncherCfg.s_sessionManagerConnectionNameVariableName + "/@value");
                    if (fragmentNode != null)
                    {
                        val = fragmentNode.Value;
                        sessionManagerConnectionName = val;
                    }
                    fragmentNode = node.SelectSingleNode(DebuggerLauncherCfg.s_settingsElementName +
                      "/" + DebuggerLauncherCfg.s_sessionManagerHostNameVariableName + "/@value");
                    if (fragmentNode != null)
                    {
                        val = fragmentNode.Value;
                        sessionManagerHost = val;
                    }
                    fragmentNode = node.SelectSingleNode(DebuggerLauncherCfg.s_settingsElementName +
                      "/" + DebuggerLauncherCfg.s_sessionManagerPortVariableName + "/@value");
                    if (fragmentNode != null)
                    {
                        val = fragmentNode.Value;
                        // A value that is out of range or not numeric, such as 70000, makes
                        // TryParse set the port to 0.
                        ushort.TryParse(val, out this.sessionManagerPort);
                    }
                }
                       break;
                    case (uint)_PersistStorageType.PST_USER_FILE:
                        XmlDocument doc_user = new XmlDocument();
                        XmlNode node_user = doc_user.CreateElement(GetType().Name);
                        // Save returns the user fragment without its root element, so the scratch
                        // element takes the place of that root before the connection map reads it.
                        node_user.InnerXml = pszXMLFragment;

                        if (node_user != null && node_user.FirstChild != null)
                        {
                            // Load connection map
                            connectionMap.LoadFromXML(node_user);
                        }
                        break;
                    default:
                        break;
                }

            }

        // Unlike Save and InitNew, this forwards every fragment to the inner configuration after
        // reading it, including this flavor's own fragment.
        if ((null != innerCfg) && (innerCfg is IPersistXMLFragment))
            return ((IPersistXMLFragment)innerCfg).Load(ref guidFlavor, storage, pszXMLFragment);

        return 0;
    }

    private bool FlavorEnabled()
    {
        bool retVal = false;
        // GetProject can return null, and the flavor then counts as off.
        EnvDTE.Project project = GetProject();
        // The project global is a switch separate from the persisted EnableIBMUnifiedDebugger
        // setting. Without the global the flavor is off. Any value other than exactly "false"
        // turns it on, so "False" or an empty string also enable it.
        if (project != null && project.Globals.get_VariableExists("IBMUnifiedDebugger"))
        {
            string switchvalue = (string) project.Globals["IBMUnifiedDebugger"];
            retVal = (switchvalue.CompareTo("false") == 0) ? false : true;
        }
        return retVal;
    }
    public int Save(
      ref Guid guidFlavor,
      uint storage,
      out string pbstrXMLFragment,
      int fClearDirty)
    {
      pbstrXMLFragment = null;
      // Only this flavor's fragments are built here. For any other flavor, pbstrXMLFragment stays
      // null unless the inner configuration fills it. Storage types other than the project and
      // user files also return null with S_OK.
      if (IsMyFlavorGuid(ref guidFlavor))
      {
        switch (storage)
        {
          case (uint)_PersistStorageType.PST_PROJECT_FILE:
                     {
                        XmlDocument doc = new XmlDocument();
                        // Builds one root element with one child per setting, each holding its
                        // value in a value attribute. doc.InnerXml includes the root, which
                        // matches the paths that Load queries.
                        XmlNode node = doc.CreateElement(DebuggerLauncherCfg.s_settingsElementName);
                        XmlElement settingNode = doc.CreateElement(DebuggerLauncherCfg.s_enableDebuggerVariableName);
                        XmlAttribute attrib = doc.CreateAttribute("value");
                        attrib.Value = this.DB2SQLDebuggingEnabled.ToString();
                        settingNode.Attributes.Append(attrib);
                        node.AppendChild(settingNode);

                        settingNode = doc.CreateElement(DebuggerLauncherCfg.s_sessionManagerConnectionNameVariableName);
                        attrib = doc.CreateAttribute("value");
                        // The getter writes an empty string when no connection name is set.
                        attrib.Value = this.SessionManagerConnectionName;
                        settingNode.Attributes.Append(attrib);
                        node.AppendChild(settingNode);

                        settingNode = doc.CreateElement(DebuggerLauncherCfg.s_sessionManagerPortVariableName);
                        attrib = doc.CreateAttribute("value");
                        attrib.Value = this.SessionManagerPort.ToString();
                        settingNode.Attributes.Append(attrib);
                        node.AppendChild(settingNode);

                        // Save the session manager hostname in the project file
                        try
                        {
                            settingNode = doc.CreateElement(DebuggerLauncherCfg.s_sessionManagerHostNameVariableName);
                            attrib = doc.CreateAttribute("value");
                            attrib.Value = this.sessionManagerHost;
                            settingNode.Attributes.Append(attrib);
                            node.AppendChild(settingNode);
                        }
                        catch
                        {
                        }
                        doc.AppendChild(node);
                        pbstrXMLFragment = doc.InnerXml;

                        // fClearDirty lets a caller read the fragment without resetting isDirty;
                        // only a non-zero value clears the flag.
                        if (fClearDirty != 0)
                        {
                            isDirty = false;
                        } 
                     }
                        break;

          case (uint)_PersistStorageType.PST_USER_FILE:
                    // Save the connection map data
                    XmlDocument doc_connection = new XmlDocument();
                    XmlNode node_connection = doc_connection.CreateElement(DebuggerLauncherCfg.s_settingsElementName);

                    // Only the children of the root element are returned, as InnerXml, which is
                    // why Load wraps the user fragment again.
                    connectionMap.SaveToXML(node_connection);
                    pbstrXMLFragment = node_connection.InnerXml;
                    // Clears isDirty, the flag that IsFragmentDirty reads for the project file.
                    // The connection map keeps whatever dirty state it tracks itself.
                    if (fClearDirty != 0)
                        {
                            isDirty = false;
                    }
                    break;
        }
      }

      // When the inner configuration supports fragments, it saves the fragments of other flavors;
      // the fragment built above for our own flavor is returned as it is.
      if (!IsMyFlavorGuid(ref guidFlavor) && (null != innerCfg) && (innerCfg is IPersistXMLFragment))
        return ((IPersistXMLFragment)innerCfg).Save(ref guidFlavor, storage, out pbstrXMLFragment, fClearDirty);

      return 0;
    }
#endregion

    /// <summary>
    /// Never returns null: an unset name reads as an empty string. The setters of these properties
    /// set isDirty only when the value changes, so assigning the same value leaves the project file
    /// clean.
    /// </summary>
    public string SessionManagerConnectionName
    {
      get { return sessionManagerConnectionName != null ? sessionManagerConnectionName : ""; }
      set
      {
        if (sessionManagerConnectionName != value)
        {
          sessionManagerConnectionName = value;
          isDirty = true;
        }
      }
    }

    /// <summary>
    /// Unlike the connection name, the host can read as null when none was loaded or set.
    /// </summary>
    public string SessionManagerHost
    {
      get
      {
        return this.sessionManagerHost;
      }
      set
      {
        if (this.sessionManagerHost != value)
        {
          this.sessionManagerHost = value;
          this.isDirty = true;
        }
      }
    }



    public ushort SessionManagerPort
    {
      get
      {
        return this.sessionManagerPort;
      }
      set
      {
        if (sessionManagerPort != value)
        {
          sessionManagerPort = value;
          isDirty = true;
        }
      }
    }

    public bool DB2SQLDebuggingEnabled
    {
      get
      {
        return this.db2debuggingEnabled;
      }
      set
      {
        if (db2debuggingEnabled != value)
        {
          db2debuggingEnabled = value;
          isDirty = true;
        }
      }
    }
    
    /// <summary>
    /// Clears the per-user connection data. Whether this marks the user file dirty is decided by
    /// ConnectionMap.
    /// </summary>
    internal void ResetConnectionMap()
    {
      connectionMap.Clear();
    }

    /// <summary>
    /// True when the connection map reports that it is not empty.
    /// </summary>
    public bool HasConnectionMap()
    {
      return !connectionMap.IsEmpty();
    }
  }
}
