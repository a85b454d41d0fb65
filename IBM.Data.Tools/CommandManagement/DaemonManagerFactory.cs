/*
 * Picks and builds the debug session for a connection. Create asks the debugging settings for the
 * database platform name and version. It returns a DaemonManager only for DB2_ON_400 with an
 * UNKNOWN or ISERIES_P05 version, and a DefaultDaemonManager in every other case.
 * DefaultDaemonManager is a DebugSession that does nothing and whose Start reports success, so
 * callers can use the returned session the same way on any platform.
 */
namespace IBM.Data.Tools.CommandManagement
{
	using System.Runtime.InteropServices;
	using IBM.Data.Tools.db2vcxml;

	[ComVisible(false)]
	public class DaemonManagerFactory
	{
		#region fields

		private static IBM.Data.Tools.db2vutlx.TraceWriter tracer = new
			IBM.Data.Tools.db2vutlx.TraceWriter();

			private const IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory traceCategory =
				IBM.Data.Tools.db2vutlx.TraceWriter.TraceCategory.P9;

			private const string sourceFile = "DaemonManagerFactory.cs";
			#endregion

			public DaemonManagerFactory()
			{
			}

			#region methods

			public static DebugSession Create(DebuggingSettings
															 dbgSettings)
			{
				tracer.TraceBody("CreateDaemonManager",
							 traceCategory,
							 4,
							 sourceFile,
							 0);

				DebugSession dm = null ;

				DbPlatformName platformName = 0x00;
				DbPlatformVersion platformVersion = 0x00;

				// Determine which platform we are talking to
				// then create the appropriate daemon manager.
				dbgSettings.getPlatformNameAndVersion (out
									   platformName,
									   out platformVersion);

				// Every branch assigns dm, so Create never returns null; a null dbgSettings would
				// already have thrown a NullReferenceException at the call above.
				if (platformName == DbPlatformName.DB2_ON_400)
				{
					switch (platformVersion)
					{
						case DbPlatformVersion.UNKNOWN:
						// An UNKNOWN version falls through to the ISERIES_P05 case, so it also
						// gets a DaemonManager rather than the empty default.
						case DbPlatformVersion.ISERIES_P05:
						{
							tracer.TracePoint(0,
								sourceFile);
							dm = new DaemonManager(dbgSettings);
							break;
						}
						default:
						{
							tracer.TracePoint(0,
								sourceFile);
							dm = new DefaultDaemonManager();
							break;
						}
					}
				}
				else
				{
					tracer.TracePoint(0,
							sourceFile);
					dm = new DefaultDaemonManager();
				}

				tracer.TraceExit (0,
							  0);


				return dm;
			}

			#endregion
	}




	[ComVisible(false)]
	public class DefaultDaemonManager : DebugSession
	{
		#region methods
		public DefaultDaemonManager() {}

		public void Dispose()
		{}
		public void Stop()
		{}


		/// <summary>
		/// Always reports success without starting anything.
		/// </summary>
		public bool Start()
		{ return true; }
		#endregion

	}
}
