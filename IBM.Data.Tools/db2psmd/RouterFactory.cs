namespace IBM.Data.Tools.db2psmd
{
	using System;
	using System.Net.Sockets;
	using System.IO;
    using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Reflection.Emit;

	using IBM.Data.Tools.db2vcxml;
	using IBM.Data.Tools.db2vutlx;
    using IBM.Data.Tools.Extension.Common;

    /// <summary>
    /// The primary dll entry point.
    /// </summary>
    [ComVisible(true)]
    [Guid("09045688-40DD-4dae-8c4B-0F99E352F323")]
    [ProgId("IBM.db2vpsmd.RouterFactory")]
    [AutomationProxy(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    public class RouterFactory : IRouterFactory
	{
		#region Private data members
		private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
		private const string fileName = "RouterFactory.cs";
		/// <summary>
		/// Each instance keeps its own template path, set by its constructor.
		/// </summary>
		private string m_templateFile;

		[ComVisibleAttribute(false)]
		private struct FileMarks
		{
			public const int CreateRouterEnter = 1;
			public const int CreateRouterExit = 2;
			public const int CreateRouterBuild = 3;
		}
        private static CTrace CreateRouterTrace = new CTrace();
		#endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public RouterFactory()
		{
            // Determine the tools path (client plugin path) from the DLL path.
            string toolsLoc = ExtensionUtil.ToolsLocation;
			m_templateFile = Path.Combine(toolsLoc, @"..\tools\vsnet\vs2005\debugCommandsTemplate.xml");
            toolsLoc = Path.GetDirectoryName(toolsLoc);
            // Only this second assignment takes effect. It resolves the vs2010 template relative
            // to the parent directory of the tools location.
            m_templateFile = Path.Combine(toolsLoc, @"..\tools\vsnet\vs2010\debugCommandsTemplate.xml");
        }
		/// <summary>
		/// Uses the caller's template path in place of the one under the tools location.
		/// </summary>
		public RouterFactory(string templateFile)
		{
			m_templateFile = templateFile;
		}

		/// <summary>
		/// This method is called by the PSMD DLL entry point to create a router thread.
		/// </summary>
		/// 
		/// <param name="DebuggingSettings">A PSMD XML document containing settings pertaining
		/// to any routines that auto-start when debugging has commenced.</param> 
		/// <param name="processor">A PSMD IController interface pointer.  This will be the callback
		/// that translates PSMD commands into calls on the PSMD IController interface.</param> 
		/// 
		/// <returns>An IRouter interface is returned.  The newly created router thread will
		/// active when this method returns.  If a connection to the backend server cannot
		/// be established, then a null interface is returned.</returns>
		public IRouter CreateRouter(string DebuggingSettings, IController processor, int unused)
		{
			CreateRouterTrace.enter("RouterFactory.CreateRouter(string, IController)",
                                          CTrace.traceComponents.Debugger,
                                          4, fileName,
                                          FileMarks.CreateRouterEnter);
			if (null == DebuggingSettings) throw(new ArgumentException("RouterFactory.CreateRouter: DebuggingSettings == null"));
			if (null == processor) throw(new ArgumentException("RouterFactory.CreateRouter: processor == null"));

			CreateRouterTrace.xml(0, DebuggingSettings);

			IRouter returnValue = null;
			try
			{
				RouterThread worker = new RouterThread(processor, DebuggingSettings, m_templateFile);
				returnValue = worker.CmdComposer;
				// Initial options are queued in one batch before the thread starts, so they are
				// the first commands it sends: no XML logging, a 160 report size limit and a 60
				// session timeout.
				returnValue.startCommandBatch();
                returnValue.LogXML = false;
                returnValue.MaxVarReportSize = 160;
                returnValue.SessionTimeout = 60;
				returnValue.endCommandBatch();
				// The thread is started last, once the composer is fully configured.
				worker.start();

				CreateRouterTrace.exit(FileMarks.CreateRouterExit, returnValue == null ? 0 : 1);
			}
			catch(Exception e)
			{
                CreateRouterTrace.error(0, e.Message, 0);
                CreateRouterTrace.error(0, e.StackTrace, 0);
				throw;
			}
			return returnValue;
		} //CreateRouter
    } //RouterFactory
}//namespace IBM.Data.Tools.db2psmd
