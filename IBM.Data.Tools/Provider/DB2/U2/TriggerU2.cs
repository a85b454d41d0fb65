using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using Microsoft.Win32;
using IBM.Data.Tools.Provider.DB2.U2;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Uses the VSTriggerDB2 behaviour unchanged; the constructor passes the connection to the base
	/// and writes trace entries only when info tracing is on.
	/// </summary>
	public class TriggerU2 : VSTriggerDB2
	{
		/// <summary>
		/// Constructor to create a Trigger for UDB V7.1
		/// </summary>
		/// <param name="vsConnection">The Datatools connection</param>
		public TriggerU2(VSConnection vsConnection) : base( vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "TriggerU2::TriggerU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "TriggerU2::TriggerU2()");
		}
	}
}
