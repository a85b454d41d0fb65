/*
 * Gives U2 connections a tablespace object that builds no tablespace query, with only tracing
 * around its constructor and query method.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Common = IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	public class TablespaceU2 : VSTablespace
	{
		public TablespaceU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo,"TablespaceU2::TablespaceU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "TablespaceU2::TablespaceU2()");
		}

		/// <summary>
		/// Returns null rather than a command, so callers get no tablespace query to run on U2.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "TablespaceU2::GetDbObject()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common_Algorithm).TraceInfo, "TablespaceU2::GetDbObject()");
			return null;
		}
	}
}
