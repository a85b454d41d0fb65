/*
 * Creates routers for COM callers. Each CreateRouter call builds a RouterThread around the
 * caller's controller and settings XML, configures that thread's composer, starts the worker
 * thread and returns the composer as the IRouter. The router path given to every RouterThread
 * comes from whichever constructor ran last.
 */
#pragma warning disable 1591

namespace IBM.Data.Tools.CommandManagement
{
    using System;
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.db2vutlx;

    [Guid("294aeeeb-9255-4f2e-8ab2-270d32c455ee")]
    [ProgId("IBM.db2vpsmd.RouterFactory")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [AutomationProxy(true)]
    public class RouterFactory : IRouterFactory
    {
        private const TraceWriter.TraceCategory TraceComponent = TraceWriter.TraceCategory.Debugger;
        /// <summary>
        /// Static, so each RouterFactory constructor overwrites the path that every later
        /// CreateRouter call passes to RouterThread, on any instance.
        /// </summary>
        private static string s_routerPath;
        private static TraceWriter _mCreateRouter = new TraceWriter();

        /// <summary>
        /// COM activation needs this public parameterless constructor; it places the router path
        /// under the tools location.
        /// </summary>
        public RouterFactory()
        {
            string toolsLocation = IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation;
            s_routerPath = System.IO.Path.Combine(toolsLocation, global::Module.DecodeString("", 14));
        }

        public RouterFactory(string routerPath) => s_routerPath = routerPath;

        public IRouter CreateRouter(string routerSettingsAsXml, IController controller, int startDelay)
        {
            IRouter router;
            RouterThread routerThread;
            _mCreateRouter.a(global::Module.DecodeString("", 16), TraceComponent, 4, global::Module.DecodeString("", 16), 1);
            // A null settings string or a null controller raises ArgumentException before any
            // thread or composer is created.
            if (routerSettingsAsXml == null)
                throw new ArgumentException(global::Module.DecodeString("", 16));
            if (controller == null)
                throw new ArgumentException(global::Module.DecodeString("", 16));
            _mCreateRouter.a(0, routerSettingsAsXml);
            router = null;
            try
            {
                routerThread = new RouterThread(controller, routerSettingsAsXml, s_routerPath);
                router = routerThread.Composer;
                // These values are set before routerThread.start(), so the worker thread is not
                // yet running while the composer is configured.
                router.startCommandBatch();
                router.LogXML = false;
                router.MaxVarReportSize = 160;
                router.SessionTimeout = 60;
                router.endCommandBatch();
                routerThread.start();
                _mCreateRouter.a(2, router != null ? 1 : 0);
            }
            catch (Exception ex)
            {
                _mCreateRouter.a(0, ex.Message, 0);
                _mCreateRouter.a(0, ex.StackTrace, 0);
                // A bare throw passes the original exception and stack trace on to the caller.
                throw;
            }
            return router;
        }
    }
}

#pragma warning restore 1591
