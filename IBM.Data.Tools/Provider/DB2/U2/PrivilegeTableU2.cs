/*
 * Table-privilege type for U2 that adds only entry/exit tracing to its constructor; every query
 * and behaviour comes from VSPrivilegeTableDB2 with the given connection.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Table privilege object for U2 servers.
	/// </summary>
	public class PrivilegeTableU2 : VSPrivilegeTableDB2
	{
		public PrivilegeTableU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeTableU2::PrivilegeTableU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeTableU2::PrivilegeTableU2()");
		}
	}
}
