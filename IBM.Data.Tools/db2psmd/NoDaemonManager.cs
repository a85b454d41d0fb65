/*
 * An IDaemonManager that does nothing: start and stop are empty, and canStart always returns true.
 */
using IBM.Data.Tools.Debugger;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2psmd
{
	[ComVisible(false)]
	public class NoDaemonManager : IDaemonManager
	{
		public NoDaemonManager()
		{
		}

		public void start()
		{
		}

		public void stop()
		{
		}

		public bool canStart()
		{
			return true;
		}
	}
}
