/*
 * Routine-privilege type for U2 that adds only entry/exit tracing to its constructor; every query
 * and behaviour comes from VSPrivilegeRoutineDB2 with the given connection.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Routine privilege object for U2 servers.
	/// </summary>
	public class PrivilegeRoutineU2 : VSPrivilegeRoutineDB2
	{
		public PrivilegeRoutineU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeRoutineU2::PrivilegeRoutineU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeRoutineU2::PrivilegeRoutineU2()");
		}
	}
}
