/*
 * Wraps a base project configuration and an inner flavor configuration, and decides whether a
 * debug launch starts a DB2 SQL debugger session or passes through to the base configuration. The
 * constructor registers each wrapper in a static map keyed by its base configuration, and Close
 * removes it, so lookups only work between those two calls. Most configuration queries first call
 * FlavorEnabled, which reads a project global variable. When the flavor is on, the wrapper answers
 * for itself; otherwise the call goes to the base configuration cast to IVsDebuggableProjectCfg.
 * Debugger settings and a dirty flag are persisted as an XML fragment in the project file, and the
 * connection map is persisted in the user file.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml;
using OleInterop = Microsoft.VisualStudio.OLE.Interop;
using IVsOleInterop = Microsoft.VisualStudio.OLE.Interop;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Debugger.Unified;
using System.Resources;
using System.Reflection;
using EnvDTE;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// Hidden from COM type registration, but get_CfgType still hands out a COM interface pointer
    /// for this object, so the shell calls DebugLaunch on the wrapper.
    /// </summary>
    [ComVisible(false)]
    public class DebuggerLauncherCfg
        : IVsProjectFlavorCfg, IVsDebuggableProjectCfg, IPersistXMLFragment
    {
        /// <summary>
        /// Uses the Dictionary indexer, so it throws KeyNotFoundException for a configuration that
        /// was never wrapped or has already been closed.
        /// </summary>
        internal static DebuggerLauncherCfg GetFlavoredCfgFromIVsCfg(IVsCfg configuration)
        {
            return mapIVsCfgToFlavoredCfg[configuration];
        }
        /// <summary>
        /// Shared by all instances, with one entry per live wrapper. Add in the constructor throws
        /// ArgumentException if the same base configuration is wrapped twice before Close removes
        /// the first entry.
        /// </summary>
        private static Dictionary<IVsCfg, DebuggerLauncherCfg> mapIVsCfgToFlavoredCfg = new Dictionary<IVsCfg, DebuggerLauncherCfg>();

        /// <summary>
        /// The setter marks the fragment dirty only on a real change, so assigning the current
        /// value does not cause a project-file save. DebugLaunch reads this to choose between the
        /// DB2 session and the base launch.
        /// </summary>
        public bool DB2SQLDebuggingEnabled
        {
            get { return db2debuggingEnabled; }
            set
            {
                if ( db2debuggingEnabled != value )
                {
                    db2debuggingEnabled = value;
                    isDirty = true;
                }
            }
        }
        /// <summary>
        /// Defaults to true, so a project with no saved DebuggerEnabled element takes the DB2 path
        /// when the flavor is enabled. Load writes this field directly, and an unparsable stored
        /// value becomes false.
        /// </summary>
        private bool db2debuggingEnabled = true;

        /// <summary>
        /// Registers in the static map before anything else, so constructing a second wrapper for
        /// the same base configuration throws before a ConnectionMap is created. Each wrapper owns
        /// its own ConnectionMap.
        /// </summary>
        public DebuggerLauncherCfg ( IVsCfg baseConfiguration, IVsProjectFlavorCfg innerConfiguration )
        {
            TraceScope vst = new TraceScope ( "DebuggerLauncherCfg()" , TraceWriter.TraceCategory.Debugger , 4 , fileName );
            innerCfg = innerConfiguration;
            baseCfg = baseConfiguration;
            mapIVsCfgToFlavoredCfg.Add ( baseConfiguration , this );
            connectionMap = new ConnectionMap ();
            vst . Exit ( 0 , 0 );
        }
        /// <summary>
        /// After Close, baseCfg and innerCfg are null, so members that call through them
        /// (get_DisplayName, get_IsDebugOnly, get_IsReleaseOnly) must not be called afterwards. The
        /// inner configuration is closed before its reference is released.
        /// </summary>
        public int Close ( )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "Close()" , TraceWriter.TraceCategory.Debugger , 2 , fileName );
            // Dictionary.Remove returns false for a missing key rather than throwing, so a
            // repeated Close does not fail here.
            mapIVsCfgToFlavoredCfg.Remove ( baseCfg );

            // Close inner configuration
            if ( innerCfg != null )
                innerCfg.Close ();

            // Release base configuration
            if ( baseCfg != null )
            {
                // ReleaseComObject throws ArgumentException for an object that is not a COM
                // object. The IsComObject check therefore limits the release to runtime-callable
                // wrappers and only drops the field for managed implementations.
                if ( Marshal.IsComObject ( baseCfg ) )
                    Marshal.ReleaseComObject ( baseCfg );
                baseCfg = null;
            }

            // Release inner configuration
            if ( innerCfg != null )
            {
                if ( Marshal.IsComObject ( innerCfg ) )
                    Marshal.ReleaseComObject ( innerCfg );
                innerCfg = null;
            }
            vst . Exit ( 0 , hr );
            return hr;
        }
        /// <summary>
        /// Answers the IVsDebuggableProjectCfg request itself, so debugging goes through this
        /// wrapper. Every other interface id goes to the inner flavor configuration, and
        /// E_NOINTERFACE is returned when there is none. The pointer from GetComInterfaceForObject
        /// carries a reference that the caller releases.
        /// </summary>
        public int get_CfgType ( ref Guid iidCfg , out IntPtr ppCfg )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "get_CfgType()" , TraceWriter.TraceCategory.Debugger , 5 , fileName );
            ppCfg = IntPtr.Zero;
            if ( iidCfg == typeof ( IVsDebuggableProjectCfg ).GUID )
            {
                ppCfg = Marshal.GetComInterfaceForObject ( this , typeof ( IVsDebuggableProjectCfg ) );
            }
            else if ( innerCfg != null )
            {
                hr = innerCfg.get_CfgType ( ref iidCfg , out ppCfg );
            }
            else
                hr = VSConstants.E_NOINTERFACE;
            vst . Exit ( 0 , hr );
            return hr;
        }
        /// <summary>
        /// The result depends on the two switches. If the flavor is off, or the flavor is on but
        /// DB2 debugging is off, the call goes to the base configuration, or E_NOTIMPL is returned
        /// if the base cannot debug. With both switches on, the connection is resolved and a
        /// DebuggerSession is started. Any exception on the flavored path is turned into an
        /// HRESULT, so no managed exception reaches the COM caller.
        /// </summary>
        public int DebugLaunch ( uint grfLaunch )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "DebugLaunch()" , TraceWriter.TraceCategory.Debugger , 1 , fileName , 0 );
            VSProc proc = null;
            if ( FlavorEnabled () )
            {
                try
                {
                    if ( DB2SQLDebuggingEnabled )
                    {
                        EnvDTE.Project proj = GetProject ();
                        if ( proj != null )
                        {
                            // The property never returns null (it maps null to ""), so in practice
                            // this catches an empty name. The exception is caught below and
                            // reported as a failing HRESULT.
                            string connectionName = SessionManagerConnectionName;
                            if ( connectionName == null || connectionName.Length == 0 )
                                throw new SessionManagerConnectionNotSpecifiedInProjectException ();

                            string dmName , cnString;
                            DataExplorerConnectionManager mgr = DebuggerPackage.s_Instance.GetService<DataExplorerConnectionManager>();
                            DataConnectionFactory dataConnectionFactory = DebuggerPackage.s_Instance.GetService<DataConnectionFactory>();
                            DataProviderManager dataProviderManager = DebuggerPackage.s_Instance.GetService<DataProviderManager>();
                            // The two helper calls run in order. The first turns the connection
                            // name into a provider name (dmName) and a connection string. The
                            // second receives that provider name and may change cnString through
                            // ref. A false from either one aborts the launch with the same
                            // exception.
                            if ( !MVSDataHelpers.GetConnectionStringInfo ( dataConnectionFactory , mgr , dataProviderManager , connectionName , out dmName , out cnString ) )
                                throw new SessionManagerConnectionNotValidInProjectException ();
                            if ( !MVSDataHelpers.CompleteConnectionString ( mgr , dataProviderManager , dataConnectionFactory , dmName , ref cnString ) )
                                throw new SessionManagerConnectionNotValidInProjectException ();

                            VSProviderFactory factory = new VSProviderFactory ();
                            VSConnection conn = null;
                            conn = factory.CreateConnection ( cnString , dmName );
                            // If no connection is created, proc stays null and is still passed to
                            // BeginDebugSession.
                            if ( conn != null )
                                proc = conn.ProceduresFolderProvider;

                            // The session is a local object that this class does not keep. It
                            // receives the per-configuration connectionMap along with the stored
                            // name, port and host.
                            DebuggerSession session = new DebuggerSession ();
                            session . BeginDebugSession ( proc , connectionMap , grfLaunch , SessionManagerConnectionName , SessionManagerPort , proj , SessionManagerHost );
                        }
                        else
                        {
                            // A configuration that leads to no automation project fails with
                            // E_FAIL. The exception is thrown so the catch below records it and
                            // converts it back to that HRESULT.
                            vst . Fail ( 0 , "DebugLaunch()" , VSConstants.E_FAIL );
                            throw Marshal.GetExceptionForHR ( VSConstants.E_FAIL );
                        }
                    }
                    else
                    {
                        // DB2 debugging is switched off while the flavor is on, so the launch is
                        // delegated. This path returns early and calls vst.Exit itself, because
                        // the shared exit at the end is skipped.
                        IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                        if ( debuggableCfg != null )
                        {
                            vst . Trace ( 0 , "DebugLaunch()" );
                            hr = debuggableCfg . DebugLaunch ( grfLaunch );
                            vst . Exit ( 0 , hr );
                            return hr;
                        }
                        else
                        {
                            vst . Exit ( 0 , VSConstants.E_NOTIMPL );
                            return VSConstants.E_NOTIMPL;
                        }
                    }
                }
                catch ( Exception ex )
                {
                    // GetHRForException maps the exception to an HRESULT. For example, the
                    // exception built from E_FAIL above yields E_FAIL again, and other exceptions
                    // map to their own HResult.
                    hr = Marshal.GetHRForException ( ex );
                    vst . Fail ( 0 , ex . ToString () , hr );
                }
            }
            else
            {
                // Flavor off: the base configuration handles the launch unchanged, without the
                // try/catch conversion.
                IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                if ( debuggableCfg != null )
                {
                    hr = debuggableCfg . DebugLaunch ( grfLaunch );
                }
                else
                    hr = VSConstants.E_NOTIMPL;
            }
            vst . Exit ( 0 , hr );
            return hr;
        }

        /// <summary>
        /// Walks base configuration, then IVsCfgBrowseObject, then hierarchy, then the root item's
        /// automation object. Null is returned when any step yields nothing. The HRESULTs from
        /// GetProjectItem and GetProperty are ignored; only the null checks and the "as" cast
        /// decide the result.
        /// </summary>
        private EnvDTE.Project GetProject ( )
        {
            EnvDTE.Project proj = null;

            IVsCfgBrowseObject cfgBrowseObject = baseCfg as IVsCfgBrowseObject;
            if ( cfgBrowseObject != null )
            {
                IVsHierarchy prjItem = null;
                uint id = 0;
                cfgBrowseObject . GetProjectItem ( out prjItem , out id );
                if ( prjItem != null )
                {
                    object obj = null;
                    prjItem . GetProperty ( VSConstants . VSITEMID_ROOT , (int)__VSHPROPID . VSHPROPID_ExtObject , out obj );
                    proj = obj as EnvDTE.Project;
                }
            }
            return proj;
        }
        /// <summary>
        /// With the flavor on, no outputs are offered (E_NOTIMPL with a null enumerator).
        /// OpenOutput, get_BuildableProjectCfg and get_CanonicalName follow the same switch between
        /// refusing and forwarding.
        /// </summary>
        public int EnumOutputs ( out IVsEnumOutputs ppIVsEnumOutputs )
        {
            int hr = 0;
            ppIVsEnumOutputs = null;
            if ( FlavorEnabled () )
            {
                ppIVsEnumOutputs = null;
                hr = VSConstants.E_NOTIMPL;
            }
            else
            {
                IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                if ( debuggableCfg != null )
                {
                    hr = debuggableCfg . EnumOutputs ( out ppIVsEnumOutputs );
                }
                else
                    hr = VSConstants.E_NOTIMPL;
            }
            return hr;
        }
        public int OpenOutput ( string szOutputCanonicalName , out IVsOutput ppIVsOutput )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "OpenOutput()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            ppIVsOutput = null;
            if ( FlavorEnabled () )
            {
                ppIVsOutput = null;
                hr = VSConstants.E_NOTIMPL;
            }
            else
            {
                IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                if ( debuggableCfg != null )
                {
                    hr = debuggableCfg . OpenOutput ( szOutputCanonicalName , out ppIVsOutput );
                }
                else
                    hr = VSConstants.E_NOTIMPL;
            }
            vst . Exit ( 0 , hr );
            return hr;
        }
        /// <summary>
        /// With the flavor on, launching is always reported as possible, whatever
        /// DB2SQLDebuggingEnabled holds. DebugLaunch then decides whether to start a DB2 session or
        /// delegate to the base.
        /// </summary>
        public int QueryDebugLaunch ( uint grfLaunch , out int pfCanLaunch )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "QueryDebugLaunch()" , TraceWriter.TraceCategory.Debugger , 8 , fileName );
            pfCanLaunch = 0;
            if ( FlavorEnabled () )
            {
                pfCanLaunch = 1;
                hr = VSConstants.S_OK;
            }
            else
            {
                IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                if ( debuggableCfg != null )
                {
                    hr = debuggableCfg . QueryDebugLaunch ( grfLaunch , out pfCanLaunch );
                }
                else
                    hr = VSConstants.E_NOTIMPL;
            }
            vst . Exit ( 0 , hr );
            return hr;
        }

        #region IVsCfg Members

        /// <summary>
        /// While the flavor is on, this wrapper offers no buildable configuration. When it is off,
        /// the base configuration's own object is returned.
        /// </summary>
        public int get_BuildableProjectCfg ( out IVsBuildableProjectCfg ppIVsBuildableProjectCfg )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "get_BuildableProjectCfg()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            ppIVsBuildableProjectCfg = null;
            if ( FlavorEnabled () )
            {
                ppIVsBuildableProjectCfg = null;
                hr = VSConstants.E_NOTIMPL;
            }
            else
            {
                IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                if ( debuggableCfg != null )
                {
                    hr = debuggableCfg . get_BuildableProjectCfg ( out ppIVsBuildableProjectCfg );
                }
                else
                    hr = VSConstants.E_NOTIMPL;
            }
            vst . Exit ( 0 , hr );
            return hr;
        }

        /// <summary>
        /// While the flavor is on, no canonical name is returned (E_NOTIMPL). Otherwise the name
        /// comes from the base configuration.
        /// </summary>
        public int get_CanonicalName ( out string pbstrCanonicalName )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "get_CanonicalName()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            pbstrCanonicalName = null;
            if ( FlavorEnabled () )
            {
                pbstrCanonicalName = null;
                hr = VSConstants.E_NOTIMPL;
            }
            else
            {
                IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                if ( debuggableCfg != null )
                {
                    hr = debuggableCfg . get_CanonicalName ( out pbstrCanonicalName );
                }
                else
                    hr = VSConstants.E_NOTIMPL;
            }
            vst . Exit ( 0 , hr );
            return hr;
        }

        /// <summary>
        /// Unlike most members, this one goes straight to baseCfg without checking FlavorEnabled.
        /// get_IsDebugOnly and get_IsReleaseOnly do the same.
        /// </summary>
        public int get_DisplayName ( out string pbstrDisplayName )
        {
            return baseCfg . get_DisplayName ( out pbstrDisplayName );
        }

        public int get_IsDebugOnly ( out int pfIsDebugOnly )
        {
            return baseCfg . get_IsDebugOnly ( out pfIsDebugOnly );
        }

        /// <summary>
        /// With the flavor on, this reports "not packaged" with S_OK rather than E_NOTIMPL, so
        /// callers receive a usable answer.
        /// </summary>
        public int get_IsPackaged ( out int pfIsPackaged )
        {
            int hr = 0;
            TraceScope vst = new TraceScope ( "get_IsPackaged()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            pfIsPackaged = 0;
            if ( FlavorEnabled () )
            {
                pfIsPackaged = 0;
                hr = VSConstants.S_OK;
            }
            else
            {
                IVsDebuggableProjectCfg debuggableCfg = baseCfg as IVsDebuggableProjectCfg;
                if ( debuggableCfg != null )
                {
                    hr = debuggableCfg . get_IsPackaged ( out pfIsPackaged );
                }
                else
                    hr = VSConstants.E_NOTIMPL;
            }
            vst . Exit ( 0 , hr );
            return hr;
        }

        public int get_IsReleaseOnly ( out int pfIsReleaseOnly )
        {
            return baseCfg . get_IsReleaseOnly ( out pfIsReleaseOnly );
        }

        /// <summary>
        /// Always answers "not supported" with success, whether or not the flavor is enabled.
        /// </summary>
        public int get_IsSpecifyingOutputSupported ( out int pfIsSpecifyingOutputSupported )
        {
            TraceScope vst = new TraceScope ( "get_IsSpecifyingOutputSupported()" , TraceWriter.TraceCategory.Debugger , 2 , fileName , 0 );
            pfIsSpecifyingOutputSupported = 0;
            vst . Exit ( 0 , VSConstants.S_OK );
            return VSConstants.S_OK;
        }

        /// <summary>
        /// get_Platform and the stubs that follow return E_NOTIMPL unconditionally and are never
        /// forwarded to the base or inner configuration.
        /// </summary>
        public int get_Platform ( out Guid pguidPlatform )
        {
            TraceScope vst = new TraceScope ( "get_Platform()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            pguidPlatform = Guid.Empty;
            vst . Exit ( 0 , VSConstants.E_NOTIMPL );
            return VSConstants.E_NOTIMPL;
        }

        public int get_ProjectCfgProvider ( out IVsProjectCfgProvider ppIVsProjectCfgProvider )
        {
            TraceScope vst = new TraceScope ( "get_ProjectCfgProvider()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            ppIVsProjectCfgProvider = null;
            vst . Exit ( 0 , VSConstants.E_NOTIMPL );
            return VSConstants.E_NOTIMPL;
        }

        public int get_RootURL ( out string pbstrRootURL )
        {
            TraceScope vst = new TraceScope ( "get_RootURL()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            pbstrRootURL = null;
            vst . Exit ( 0 , VSConstants.E_NOTIMPL );
            return VSConstants.E_NOTIMPL;
        }

        public int get_TargetCodePage ( out uint puiTargetCodePage )
        {
            TraceScope vst = new TraceScope ( "get_TargetCodePage()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            puiTargetCodePage = 0;
            vst . Exit ( 0 , VSConstants.E_NOTIMPL );
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// The caller's array is left untouched.
        /// </summary>
        public int get_UpdateSequenceNumber ( OleInterop . ULARGE_INTEGER [ ] puliUSN )
        {
            TraceScope vst = new TraceScope ( "get_UpdateSequenceNumber()" , TraceWriter.TraceCategory.Debugger , 10 , fileName , 0 );
            vst . Exit ( 0 , VSConstants.E_NOTIMPL );
            return VSConstants.E_NOTIMPL;
        }

        #endregion

        #region IPersistXMLFragment Members

        /// <summary>
        /// Persistence calls carry a flavor GUID. Only calls matching s_projectFlavorGuid are
        /// handled here; the others belong to the inner configuration.
        /// </summary>
        private bool IsMyFlavorGuid ( ref Guid guid )
        {
            return guid == s_projectFlavorGuid;
        }

        /// <summary>
        /// Calls for this flavor need no setup because the field initializers supply the defaults.
        /// Calls for other flavors go to the inner configuration if it supports fragment
        /// persistence; otherwise S_OK is returned.
        /// </summary>
        public int InitNew ( ref Guid guidFlavor , uint storage )
        {
            if ( IsMyFlavorGuid ( ref guidFlavor ) )
            {
                // Nothing to initialize.
            }
            else if ( innerCfg is IPersistXMLFragment )
            {
                return ( (IPersistXMLFragment)innerCfg ) . InitNew ( ref guidFlavor , storage );
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The project file reports the settings flag, and the user file reports the connection
        /// map's own dirty state; any other storage value starts clean. For example, if storage is
        /// PST_USER_FILE and the map is clean, the inner configuration's answer is returned, so a
        /// dirty inner fragment still triggers a save.
        /// </summary>
        public int IsFragmentDirty ( uint storage , out int pfDirty )
        {
            pfDirty = 0;
            switch ( storage )
            {
                case (uint)_PersistStorageType.PST_PROJECT_FILE:
                    if ( isDirty )
                    {
                        pfDirty |= 1;
                    }
                    break;
                case (uint)_PersistStorageType.PST_USER_FILE:
                    if ( connectionMap != null && connectionMap . IsDirty () )
                    {
                        pfDirty |= 1;
                    }
                    break;
            }
            // Every path inside returns or breaks, so the body runs at most once. It only asks the
            // inner configuration when this wrapper found nothing dirty.
            while ( pfDirty == 0 )
            {
                if ( innerCfg != null )
                {
                    if ( innerCfg is IPersistXMLFragment )
                        return ( (IPersistXMLFragment)innerCfg ) . IsFragmentDirty ( storage , out pfDirty );
                    else
                        break;
                }
                else
                    break;
            }
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Save and Load share these names. The project-file fragment looks like
        /// &lt;DebuggerSettings&gt;&lt;DebuggerEnabled value="True"/&gt;&lt;ConnectionName
        /// value="..."/&gt;&lt;ConnectionPort value="0"/&gt;&lt;ConnectionHost
        /// value="..."/&gt;&lt;/DebuggerSettings&gt;.
        /// </summary>
        private static String s_settingsElementName = "DebuggerSettings";
        private static String s_enableDebuggerVariableName = "DebuggerEnabled";
        private static String s_sessionManagerConnectionNameVariableName = "ConnectionName";
        private static String s_sessionManagerHostNameVariableName = "ConnectionHost";
        private static String s_sessionManagerPortVariableName = "ConnectionPort";
        /// <summary>
        /// Identifies fragments owned by this flavor; it is compared only through IsMyFlavorGuid.
        /// </summary>
        private static Guid s_projectFlavorGuid = new Guid ( "84726860-D57E-44e1-9212-3531CEDA8222" );

        /// <summary>
        /// The inner configuration receives every Load call, including calls for this flavor; Save
        /// forwards only for other flavors. Values are written straight into the fields, bypassing
        /// the property setters, so loading does not mark anything dirty.
        /// </summary>
        public int Load ( ref Guid guidFlavor , uint storage , string pszXMLFragment )
        {
            if ( IsMyFlavorGuid ( ref guidFlavor ) )
            {
                switch ( storage )
                {
                    case (uint)_PersistStorageType.PST_PROJECT_FILE:
                        {
                            XmlDocument doc = new XmlDocument ();
                            XmlNode root = doc . CreateElement ( GetType () . Name );
                            // The fragment is parsed under a throwaway element named after this
                            // class. That makes the relative XPath "DebuggerSettings/.../@value"
                            // match the outer element that Save writes. Malformed XML throws
                            // XmlException out of Load.
                            root . InnerXml = pszXMLFragment;

                            XmlNode node;

                            if ( root != null )
                            {
                                // An empty fragment has no children, so every setting keeps its
                                // current value.
                                if ( root . FirstChild != null )
                                {
                                    string value = null;

                                    //
                                    // Load the debugging status
                                    //
                                    node = root . SelectSingleNode ( s_settingsElementName + "/" + s_enableDebuggerVariableName + "/@value" );

                                    // A missing element leaves the field unchanged.
                                    if ( node != null )
                                    {
                                        value = node . Value;
                                        // Matching ignores case, so "True" or "false" parse. Any
                                        // other text, for example "yes", makes TryParse write
                                        // false into the field.
                                        Boolean.TryParse ( value , out db2debuggingEnabled );
                                    }

                                    //
                                    // Load the data connection options
                                    //
                                    node = root . SelectSingleNode ( s_settingsElementName + "/" + s_sessionManagerConnectionNameVariableName + "/@value" );
                                    // The connection name is stored as written, including an empty
                                    // value.
                                    if ( node != null )
                                    {
                                        value = node . Value;
                                        sessionManagerConnectionName = value;
                                    }

                                    node = root . SelectSingleNode ( s_settingsElementName + "/" + s_sessionManagerHostNameVariableName + "/@value" );
                                    // A missing ConnectionHost element leaves the host unchanged
                                    // (null by default).
                                    if ( node != null )
                                    {
                                        value = node . Value;
                                        sessionManagerHost = value;
                                    }

                                    node = root . SelectSingleNode ( s_settingsElementName + "/" + s_sessionManagerPortVariableName + "/@value" );
                                    if ( node != null )
                                    {
                                        value = node . Value;
                                        // A parse failure writes 0. For example, "50000" gives
                                        // 50000, but "70000" overflows UInt16 and gives 0.
                                        UInt16 . TryParse ( value , out sessionManagerPort );
                                    }
                                }
                            }
                        }
                        break;
                    // The user-file fragment holds only the connection map. Save writes it without
                    // its outer element, so the map sees its own entries directly under the
                    // wrapper root.
                    case (uint)_PersistStorageType.PST_USER_FILE:
                        {
                            XmlDocument doc = new XmlDocument ();
                            XmlNode root = doc . CreateElement ( GetType () . Name );
                            root . InnerXml = pszXMLFragment;
                            if ( root != null )
                            {
                                if ( root . FirstChild != null )
                                {
                                    // Load the connection map
                                    connectionMap . LoadFromXML ( root );
                                }
                            }
                        }
                        break;
                }
            }
            if ( innerCfg is IPersistXMLFragment )
            {
                return ( (IPersistXMLFragment)innerCfg ) . Load ( ref guidFlavor , storage , pszXMLFragment );
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Enabled only when the project global named by the resource exists and its value differs
        /// from the resource's comparison value. A project without the variable is treated as not
        /// flavored, and every query passes through to the base.
        /// </summary>
        private bool FlavorEnabled ( )
        {
            bool enabled = false;
            EnvDTE.Project currProject = GetProject ();
            if ( currProject . Globals . get_VariableExists ( Resources . filename_variablename ) )
            {
                string value = (string)currProject . Globals . get_VariableValue ( Resources . filename_variablename );

                // CompareTo is a culture-sensitive comparison: any non-zero result enables the
                // flavor.
                if ( value . CompareTo ( Resources . filename_variablevalue ) != 0 )
                {
                    enabled = true;
                }
            }
            return enabled;
        }

        /// <summary>
        /// For this flavor, the project-file case returns the whole DebuggerSettings element
        /// through doc.InnerXml, in the layout Load's XPath expects. The user-file case returns
        /// only root.InnerXml, that is, the map's children without the outer element.
        /// </summary>
        [SuppressMessage ( "Microsoft.Design" , "CA1031" , Justification = "CreateElement and get InnerXml even fails, we can't handle this exception." )]
        public int Save ( ref Guid guidFlavor , uint storage , out string pbstrXMLFragment , int fClearDirty )
        {
            pbstrXMLFragment = null;
            if ( IsMyFlavorGuid ( ref guidFlavor ) )
            {
                switch ( (_PersistStorageType)storage )
                {
                    case _PersistStorageType.PST_PROJECT_FILE:
                        {
                            XmlDocument doc = new XmlDocument ();
                            XmlNode root = doc . CreateElement ( s_settingsElementName );

                            XmlElement debugElement , nameElement , hostElement , portElement;

                            // Insert the debugging status
                            debugElement = doc . CreateElement ( s_enableDebuggerVariableName );
                            XmlAttribute debugAttr = doc . CreateAttribute ( "value" );
                            // bool.ToString yields "True" or "False", which Boolean.TryParse in
                            // Load reads back.
                            debugAttr . Value = DB2SQLDebuggingEnabled . ToString ();
                            debugElement . Attributes . Append ( debugAttr );
                            root . AppendChild ( debugElement );

                            // Insert the data connection options
                            nameElement = doc . CreateElement ( s_sessionManagerConnectionNameVariableName );
                            XmlAttribute nameAttr = doc . CreateAttribute ( "value" );
                            // The property turns a null name into "", so this attribute always has
                            // a value.
                            nameAttr . Value = SessionManagerConnectionName;
                            nameElement . Attributes . Append ( nameAttr );
                            root . AppendChild ( nameElement );

                            portElement = doc . CreateElement ( s_sessionManagerPortVariableName );
                            XmlAttribute portAttr = doc . CreateAttribute ( "value" );
                            // Written as decimal text, for example "0" when no port was ever set
                            // or loaded.
                            portAttr . Value = SessionManagerPort . ToString ();
                            portElement . Attributes . Append ( portAttr );
                            root . AppendChild ( portElement );

                            // The empty catch drops any failure while writing the host. The
                            // fragment is then saved without ConnectionHost, and a later Load
                            // keeps whatever host is in memory.
                            try
                            {
                                hostElement = doc . CreateElement ( s_sessionManagerHostNameVariableName );
                                XmlAttribute hostAttr = doc . CreateAttribute ( "value" );
                                hostAttr . Value = sessionManagerHost;
                                hostElement . Attributes . Append ( hostAttr );
                                root . AppendChild ( hostElement );
                            }
                            catch
                            {
                            }
                            doc . AppendChild ( root );

                            //
                            // Assignment to out variable needs to be done before resetting the dirty flag:
                            // Possession of xml containing outdated information can only be detected as
                            // soon as the IsFragmentDirty returns dirty then the next save cycle can happen.
                            // However, IsFragmentDirty is only called when host wants to save, e.g. application closing.
                            //
                            pbstrXMLFragment = doc . InnerXml;

                            // The flag is cleared only when the caller requests it, and only after
                            // the XML string has been assigned.
                            if ( fClearDirty != 0 )
                                isDirty = false; // Reset dirty flag
                        }
                        break;
                    case _PersistStorageType.PST_USER_FILE:
                        {
                            XmlDocument doc = new XmlDocument ();
                            XmlNode root = doc . CreateElement ( s_settingsElementName );

                            connectionMap . SaveToXML ( root );

                            //
                            // Assignment to out variable needs to be done before resetting the dirty flag:
                            // Possession of xml containing outdated information can only be detected as
                            // soon as the IsFragmentDirty returns dirty then the next save cycle can happen.
                            // However, IsFragmentDirty is only called when host wants to save, e.g. application closing.
                            //
                            pbstrXMLFragment = root . InnerXml;

                            if ( fClearDirty != 0 )
                                isDirty = false; // Reset dirty flag
                        }
                        break;
                }
            }
            // For this flavor, S_OK is returned even for an unrecognized storage type, leaving
            // pbstrXMLFragment null.
            if ( !IsMyFlavorGuid ( ref guidFlavor ) && innerCfg is IPersistXMLFragment )
                return ( (IPersistXMLFragment)innerCfg ) . Save ( ref guidFlavor , storage , out pbstrXMLFragment , fClearDirty );
            return VSConstants.S_OK;
        }
        #endregion

        /// <summary>
        /// The getter maps null to "", so DebugLaunch and Save never see null. The setter compares
        /// against the raw field: setting "" while the field is null counts as a change and marks
        /// the fragment dirty.
        /// </summary>
        public String SessionManagerConnectionName
        {
            get
            {
                if ( sessionManagerConnectionName != null )
                    return sessionManagerConnectionName;
                else
                    return "";
            }
            set
            {
                if ( sessionManagerConnectionName != value )
                {
                    sessionManagerConnectionName = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// No null mapping here: the host stays null until it is set or loaded, and Save writes it
        /// inside its try block.
        /// </summary>
        public String SessionManagerHost
        {
            get
            {
                return sessionManagerHost;
            }
            set
            {
                if ( sessionManagerHost != value )
                {
                    sessionManagerHost = value;
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// 0 means never set, or a stored value that could not be parsed as UInt16.
        /// </summary>
        public UInt16 SessionManagerPort
        {
            get
            {
                return sessionManagerPort;
            }
            set
            {
                if ( sessionManagerPort != value )
                {
                    sessionManagerPort = value;
                    isDirty = true;
                }
            }
        }
        /// <summary>
        /// Clears the map that DebugLaunch passes to the session and that Save writes to the user
        /// file.
        /// </summary>
        internal void ResetConnectionMap ( )
        {
            connectionMap . Clear ();
        }
        /// <summary>
        /// True when the map has at least one entry.
        /// </summary>
        public Boolean HasConnectionMap ( )
        {
            return !connectionMap . IsEmpty ();
        }
        /// <summary>
        /// Source label given to every TraceScope in this class.
        /// </summary>
        private static String fileName = "prjcfg.cs";
        /// <summary>
        /// Next flavor in the chain. It receives get_CfgType requests for other interfaces and
        /// persistence calls for other flavor GUIDs, and is null after Close. baseCfg, declared
        /// below, is the key in the static map and the target of every pass-through debug call.
        /// </summary>
        private IVsProjectFlavorCfg innerCfg = null;
        //
        // Members for Base Project Configuration
        //
        private IVsCfg baseCfg;
        /// <summary>
        /// The raw connection name; it may be null, and the property exposes it as "".
        /// </summary>
        private String sessionManagerConnectionName = null;
        private String sessionManagerHostnName = null;
        private UInt16 sessionManagerPort = 0;
        private String sessionManagerHost = null;
        /// <summary>
        /// Set by the property setters and cleared by Save when fClearDirty is non-zero. It is
        /// reported by IsFragmentDirty for project-file storage only.
        /// </summary>
        private Boolean isDirty = false;
        /// <summary>
        /// Created in the constructor, loaded and saved through the user-file fragment, and handed
        /// to each DebuggerSession.
        /// </summary>
        private ConnectionMap connectionMap = null;
    }
}
