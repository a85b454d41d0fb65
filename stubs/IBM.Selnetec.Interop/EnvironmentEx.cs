// Stand-in for the installer framework's system queries (IBM.Selnetec.Interop), which can't be had,
// written from GimInstaller's FormMode.
using System.Net;

namespace IBM.Selnetec.Interop
{
	/// <summary>
	/// System facts that System.Environment does not give.
	/// </summary>
	public static class EnvironmentEx
	{
		/// <summary>
		/// The machine's fully qualified DNS name, as the name resolver gives it for the host name.
		/// </summary>
		public static string FullDnsName
		{
			get
			{
				return Dns.GetHostEntry(Dns.GetHostName()).HostName;
			}
		}
	}	// End of Class "EnvironmentEx"
}
