using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Adds no behaviour of its own; every property comes from TriggerPropertiesDB2, and the two
	/// constructors only wrap base construction in trace entries.
	/// </summary>
	public class TriggerPropertiesU2 : TriggerPropertiesDB2
	{
		/// <summary>
		/// Constructor to create a TriggerProperties for UDB V7.1
		/// </summary>
		public TriggerPropertiesU2() 
		{
			// Enter and exit are written back to back because this constructor does no work
			// between them.
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "TriggerPropertiesU2::TriggerPropertiesU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "TriggerPropertiesU2::TriggerPropertiesU2()");
		}

		/// <summary>
		/// Constructor to create a TriggerProperties for UDB V7.1
		/// </summary>
		/// <param name="dataConn">The Datatools connection, which contains propties, such as schemaname.</param>
		public TriggerPropertiesU2(IBM.Data.Tools.BravoZa.DataConn dataConn) : base( dataConn)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "TriggerPropertiesU2::TriggerPropertiesU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "TriggerPropertiesU2::TriggerPropertiesU2()");
		}

	}
}
