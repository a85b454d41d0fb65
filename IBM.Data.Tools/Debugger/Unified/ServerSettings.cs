using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Debugger.Unified
{
	/// <summary>
	/// Reads and writes the host and port of the debug server.
	/// </summary>
	[ComVisible(false)]
	internal class ServerSettings : IDaemonEndpoint
	{
		public string GetHost()
		{
			string returnValue = null;
			ControlInitializer.b(ref returnValue);
			return returnValue;
		}

		public void SetHost(string value)
		{
			ControlInitializer.a(value);
		}

		public ushort GetPort()
		{
			ushort returnValue = 0;
			ControlInitializer.a(ref returnValue);
			return returnValue;
		}

		public void SetPort(ushort value)
		{
			ControlInitializer.a(value);
		}
	}//class ServerSettings
}//end of namespace IBM.Data.Tools.Debugger.Unified
