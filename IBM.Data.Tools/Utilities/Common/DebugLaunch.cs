/*
 * Static pass-throughs to debugger components. Each method takes the IDE automation object from
 * VSServiceProvider.DteInst, fetches a named object through GetObject, casts it to IDebugLaunch or
 * IDebugLaunchUnified, and forwards its arguments unchanged. The lookup is repeated on every call
 * and nothing is cached, so the class holds no state of its own. The QueryStatus methods return
 * visibility and enablement through out parameters, filled directly by the fetched object. The
 * Launch and Execute methods return nothing.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Utilities.Common
{
    public class DebugLaunch
    {
        public static void LaunchDebugger(VSConnection connection, string procedureName, string procedureSchema, string specificName)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            // The explicit cast throws InvalidCastException if the returned object does not
            // implement IDebugLaunch. A null result casts to null, and the call on the next line
            // then throws NullReferenceException.
            IDebugLaunch debugLaunch = (IDebugLaunch)dte.GetObject("IBM.Data.Tools.Debugger.IDB2DebugLaunch");
            debugLaunch.LaunchDebugger(connection, procedureName, procedureSchema, specificName);            
        }

        public static void ExecuteWithoutDebugging(VSConnection connection, string procedureName, string procedureSchema, string specificName)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            IDebugLaunch debugLaunch = (IDebugLaunch)dte.GetObject("IBM.Data.Tools.Debugger.IDB2DebugLaunch");
            debugLaunch.ExecuteWithoutDebugging(connection, procedureName, procedureSchema, specificName);
        }

        public static void QueryStatusDebug(VSConnection connection, string procedureName, string procedureSchema, string specificName,
                                    out bool visible, out bool enabled)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            IDebugLaunch debugLaunch = (IDebugLaunch)dte.GetObject("IBM.Data.Tools.Debugger.IDB2DebugLaunch");
            debugLaunch.QueryStatusDebug(connection, procedureName, procedureSchema, specificName, out visible, out enabled);                   
        }

        /// <summary>
        /// Differs from the overload above only in passing no connection, calling the fetched
        /// object's connectionless QueryStatusDebug instead.
        /// </summary>
        public static void QueryStatusDebug(string procedureName, string procedureSchema, string specificName,
                                    out bool visible, out bool enabled)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            IDebugLaunch debugLaunch = (IDebugLaunch)dte.GetObject("IBM.Data.Tools.Debugger.IDB2DebugLaunch");
            debugLaunch.QueryStatusDebug(procedureName, procedureSchema, specificName, out visible, out enabled);
        }

        /// <summary>
        /// Asks the same IDB2DebugLaunch object as QueryStatusDebug, but through its
        /// QueryStatusExecute method.
        /// </summary>
        public static void QueryStatusExecute(VSConnection connection, string procedureName, string procedureSchema, string specificName,
                                    out bool visible, out bool enabled)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            IDebugLaunch debugLaunch = (IDebugLaunch)dte.GetObject("IBM.Data.Tools.Debugger.IDB2DebugLaunch");
            debugLaunch.QueryStatusExecute(connection, procedureName, procedureSchema, specificName, out visible, out enabled);             
        }

        public static void QueryStatusLaunchUnifiedDebugger(VSProc vsProc, string procedureName, string procedureSchema, string specificName,
                                   out bool visible, out bool enabled)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            // The unified methods fetch a differently named object and cast it to
            // IDebugLaunchUnified. They also take a VSProc where the methods above take a
            // VSConnection.
            IDebugLaunchUnified debugLaunch = (IDebugLaunchUnified)dte.GetObject("IBM.Data.Tools.Debugger.IUnifiedDebugLaunch");
            debugLaunch.QueryStatusDebug(vsProc, procedureName, procedureSchema, specificName, out visible, out enabled);
        }
        public static void QueryStatusLaunchUnifiedDebugger(string procedureName, string procedureSchema, string specificName,
                                   out bool visible, out bool enabled)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            IDebugLaunchUnified debugLaunch = (IDebugLaunchUnified)dte.GetObject("IBM.Data.Tools.Debugger.IUnifiedDebugLaunch");
            debugLaunch.QueryStatusDebug(procedureName, procedureSchema, specificName, out visible, out enabled);
        }


        public static void LaunchUnifiedDebugger(VSProc vsProc, string procedureName, string procedureSchema, string specificName)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            IDebugLaunchUnified debugLaunch = (IDebugLaunchUnified)dte.GetObject("IBM.Data.Tools.Debugger.IUnifiedDebugLaunch");
            // Passes null as the version; the overload below forwards a version supplied by the
            // caller instead.
            debugLaunch.LaunchDebugger(vsProc, procedureName, procedureSchema, specificName, null);
        }

        public static void LaunchUnifiedDebugger(VSProc vsProc, string procedureName, string procedureSchema, string specificName,string version)
        {
            EnvDTE._DTE dte = VSServiceProvider.DteInst;
            IDebugLaunchUnified debugLaunch = (IDebugLaunchUnified)dte.GetObject("IBM.Data.Tools.Debugger.IUnifiedDebugLaunch");
            debugLaunch.LaunchDebugger(vsProc, procedureName, procedureSchema, specificName, version);
        }
    }
}
