namespace IBM.Data.Tools.Debugger.Unified.Client
{
	using System;
	using System.Net.Sockets;
    using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Reflection.Emit;

	using IBM.Data.Tools.db2vcxml;
	using IBM.Data.Tools.db2vutlx;
    using IBM.Data.Tools.Extension.Common;

    /// <summary>
    /// The primary dll entry point.
    /// </summary>
    [ComVisible(false)]
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    public class RouterFactory
	{
		#region Private data members
		private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
		private const string fileName = "RouterFactoryUD.cs";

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
        }

		/// <summary>
		/// This method is called by the PSMD DLL entry point to create a router thread.
		/// </summary>
		/// 
		/// <param name="debuggingSettings">The settings pertaining to any routines that
		/// auto-start when debugging has commenced.</param> 
		/// <param name="processor">A PSMD IController interface pointer.  This will be the callback
		/// that translates PSMD commands into calls on the PSMD IController interface.</param> 
		/// 
		/// <returns>The command composer of the newly created router thread, which will be
		/// active when this method returns.</returns>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public CommandComposer  CreateCommandComposer(DebuggingSettings debuggingSettings, IController processor)
		{
			CreateRouterTrace.enter("RouterFactory.CreateCommandComposer(string, IController2)",
                                          CTrace.traceComponents.Debugger,
                                          4, fileName,
                                          FileMarks.CreateRouterEnter);
			if (null == debuggingSettings) throw(new ArgumentException("RouterFactory.CreateCommandComposer: DebuggingSettings == null"));
			if (null == processor) throw(new ArgumentException("RouterFactory.CreateCommandComposer: processor == null"));

			CreateRouterTrace.xml(0, debuggingSettings.ToString());

			CommandComposer returnValue = null;
			try
			{
				RouterThread worker = new RouterThread(processor, debuggingSettings);
				returnValue = worker.CmdComposer;
				// No initial option batch is queued here before the thread starts, unlike the
				// COM-visible factory.
				worker.start();

				CreateRouterTrace.exit(FileMarks.CreateRouterExit, returnValue == null ? 0 : 1);
			}
			catch(Exception e)
			{
                CreateRouterTrace.error(0, e.ToString(), 0);
				throw;
			}
			return returnValue;
		} //CreateRouter
    } //RouterFactory
}//namespace IBM.Data.Tools.Debugger.Unified.Client
