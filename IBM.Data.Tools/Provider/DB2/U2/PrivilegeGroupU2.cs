/*
 * Group-privilege object for U2 connections that inherits PrivilegeGroupDB2 unchanged except for
 * the parameterless GetDbObject, which only traces and returns null instead of a command.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Group privilege object for U2 servers.
	/// </summary>
	public class PrivilegeGroupU2 : PrivilegeGroupDB2
	{
		public PrivilegeGroupU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeGroupU2::PrivilegeGroupU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeGroupU2::PrivilegeGroupU2()");
		}

		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeGroupU2::GetDbObject()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DbVSProvider).TraceInfo, "PrivilegeGroupU2::GetDbObject()");
			// Callers get no command to run here and have to handle null rather than a query.
			return null;			
		}

	}
}
