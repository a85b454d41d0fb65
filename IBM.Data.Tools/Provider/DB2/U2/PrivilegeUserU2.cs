/*
 * User-privilege type for U2 that adds only entry/exit tracing to its constructor; every query and
 * behaviour comes from PrivilegeUserDB2 with the given connection.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// User privilege object for U2 servers.
	/// </summary>
	public class PrivilegeUserU2 : PrivilegeUserDB2
	{
		public PrivilegeUserU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeUserU2::PrivilegeUserU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeUserU2::PrivilegeUserU2()");
		}
	}
}
