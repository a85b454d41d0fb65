/*
 * Chooses an IDaemonManager from the platform name and version in the debugging settings. z/OS
 * (OS390) servers at version 8 or 9 get a ZOS8DaemonManager built from those settings. Every other
 * platform or version gets a NoDaemonManager, so the method never returns null.
 */
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2psmd
{
	[ComVisible(false)]
	public class DaemonManagerFactory
	{
		private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
		private const string fileName = "DaemonManagerFactory.cs";
		
		private static CTrace CreateDaemonManagerTrace = new CTrace();
		  

		public static IDaemonManager CreateDaemonManager( IBM.Data.Tools.db2vcxml.DebuggingSettings debuggingSettings )
		{
			CreateDaemonManagerTrace.enter("DaemonManagerFactory.CreateDaemonManager(string)", traceDebugger, 4, fileName, 0);

			IDaemonManager daemonManager = null;

			DbPlatformName dbPlatformName;
			DbPlatformVersion dbPlatformVersion;
			debuggingSettings.getPlatformNameAndVersion(out dbPlatformName, out dbPlatformVersion);
			
			if( dbPlatformName == DbPlatformName.OS390 )
			{
			if( dbPlatformVersion == DbPlatformVersion.DB_VERSION_8 ||
				dbPlatformVersion == DbPlatformVersion.DB_VERSION_9 )
			{
					CreateDaemonManagerTrace.text(0, "z/OS v8 or v9 server detected.  Creating ZOS8DaemonManager.");
					daemonManager = new ZOS8DaemonManager(debuggingSettings);
				}
			}
			// Still null here for any platform other than OS390 and for OS390 versions other than
			// 8 and 9.
			if( daemonManager == null )
			{
				CreateDaemonManagerTrace.text(0, "Creating NoDaemonManager.");
				daemonManager = new NoDaemonManager();
			}

			CreateDaemonManagerTrace.exit(0, 0);
			return daemonManager;
		}
	}
}
