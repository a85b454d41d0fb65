/*
 * Chooses which daemon manager drives a debug session. A LocalDaemonManager is used only when the
 * local flag is set and canStart() reports true. Otherwise a RemoteDaemonManager is built from the
 * same settings, so a non-null manager is always returned.
 */
using IBM.Data.Tools.db2vutlx;
using Microsoft.Win32;
using IDaemonManager = IBM.Data.Tools.db2psmd.IDaemonManager;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DaemonManagerFactoryUD
    {
        const string fileName = "DaemonManagerFactoryUD.cs";
        const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

        private DaemonManagerFactoryUD()
        {
        }

        public static IDaemonManager CreateDaemonManager(ref IBM.Data.Tools.db2vcxml.DebuggingSettings debuggingSettings)
        {
            Trace wT = new Trace("DaemonManagerFactoryUD.CreateDaemonManager(DebuggingSettings)",
                                traceDebugger,
                                4,
                                fileName,
                                0);
            IDaemonManager manager = null;

            // With this flag false as written, the local branch is skipped and the remote manager
            // is returned.
            bool useLocalDebuggerDaemonManager = false;

            if (useLocalDebuggerDaemonManager)
            {
                LocalDaemonManager localManager = new LocalDaemonManager(ref debuggingSettings);
                if (localManager.canStart())
                { manager = localManager; }
            }

            // This fallback also covers the case where the local manager was created but
            // canStart() returned false.
            if (manager == null)
            { manager = new RemoteDaemonManager(ref debuggingSettings); }

            wT.exit(0, 0);
            return manager;
        }
    }
}
