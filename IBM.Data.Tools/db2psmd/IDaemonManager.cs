using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// Starts and stops the debugger daemon (session manager) a debug session talks to. Implemented
	/// by NoDaemonManager and ZOS8DaemonManager here and by the unified debugger's
	/// LocalDaemonManager and RemoteDaemonManager.
	/// </summary>
	[ComVisible(false)]
	public interface IDaemonManager
	{
		void start();
		void stop();
		bool canStart();
	}
}
