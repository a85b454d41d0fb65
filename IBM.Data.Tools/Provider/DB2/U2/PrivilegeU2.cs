/*
 * Privilege type for U2 that adds only entry/exit tracing to its constructor; every query and
 * behaviour comes from VSPrivilegeDB2 with the given connection.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Privilege object for U2 servers.
	/// </summary>
	public class PrivilegeU2 : VSPrivilegeDB2
	{
		public PrivilegeU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeU2::PrivilegeU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeU2::PrivilegeU2()");
		}
	}
}
