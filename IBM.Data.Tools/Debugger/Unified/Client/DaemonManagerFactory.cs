/*
 * Static factory for daemon managers. Create always returns a new RemoteDaemonManager built from
 * the given debugging settings and wraps the call in a trace scope.
 */
namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using IBM.Data.Tools.db2vutlx;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DaemonManagerFactory
    {
        // debug location
        private const TraceWriter.TraceCategory TRACELEVEL = TraceWriter.TraceCategory.Log;
        private const string SOURCEFILE = @"DaemonManagerFactoryUD.cs";

        /// <summary>
        /// The private constructor leaves the static Create method as the only entry point.
        /// </summary>
        private DaemonManagerFactory() { }

        public static IDaemonManager Create(ref IBM.Data.Tools.db2vcxml.DebuggingSettings settings)
        {
            TraceScope trace = new TraceScope(SOURCEFILE, TRACELEVEL, 4, SOURCEFILE, 0);
            IDaemonManager result = null;
            if (result == null)
            {
                result = new RemoteDaemonManager(ref settings);
            }
            trace.SendEvent(0, 0);
            return result;
        }
    }
}
