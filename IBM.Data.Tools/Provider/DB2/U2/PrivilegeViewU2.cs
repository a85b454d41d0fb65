/*
 * View-privilege type for U2 that adds only entry/exit tracing to its constructor; every query and
 * behaviour comes from VSPrivilegeViewDB2 with the given connection.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// View privilege object for U2 servers.
	/// </summary>
	public class PrivilegeViewU2 : VSPrivilegeViewDB2
	{
		public PrivilegeViewU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeViewU2::PrivilegeViewU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeViewU2::PrivilegeViewU2()");
		}
	}
}
