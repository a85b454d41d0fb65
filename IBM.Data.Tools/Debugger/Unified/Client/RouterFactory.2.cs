/*
 * Creates a command composer for a debugging session by building a DebuggerClient from the
 * settings and the controller and then starting the client's thread. Tracing goes through one
 * static TraceWriter shared by every instance.
 */
namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using IBM.Data.Tools.db2vutlx;
    using System;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class RouterFactory
    {
        // debug location
        private const TraceWriter.TraceCategory TRACELEVEL = TraceWriter.TraceCategory.Log;
        private const string SOURCEFILE = @"RouterFactoryUD.cs";

        private static TraceWriter trace = new TraceWriter();

        public RouterFactory()
        {
            String location = Extension.Common.ExtensionUtil.ToolsLocation;
        }

        #region Debugging Communicators

        public CommandComposer CreateCommandComposer(IBM.Data.Tools.db2vcxml.DebuggingSettings debuggingSettings, IController processor)
        {
            trace.Enter(@"RouterFactoryUD.cs", TraceWriter.TraceCategory.Log, 4, @"RouterFactoryUD.cs", 1);
            // Null settings or a null controller are rejected with ArgumentException before
            // anything is created.
            if (debuggingSettings == null)
            {
                throw new ArgumentException("DebuggingSettings can't be null");
            }
            if (processor == null)
            {
                throw new ArgumentException("TaskProcessor can't be null");
            }
            trace.SendEvent(0, debuggingSettings.ToString());
            CommandComposer result = null;
            try
            {
                DebuggerClient client = new DebuggerClient(processor, debuggingSettings);
                // The composer is taken before the client thread starts and is returned once
                // StartThread has run.
                result = client.Composer();
                client.StartThread();
                trace.SendEvent(Stage.Running, result != null ? 1 : 0);
                return result;
            }
            catch (Exception e)
            {
                trace.SendEvent(0, e.ToString(), 0);
                // Failures are traced and rethrown with a bare throw, which keeps the original
                // stack trace.
                throw;
            }
        }
        #endregion


        /// <summary>
        /// Trace event codes for creation stages; only Running is reported, and only on success.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        private struct Stage
        {
            public const int Initial = 1;
            public const int Running = 2;
            public const int Completed = 3;
        }
    }
}
