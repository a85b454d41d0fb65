using System;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	///The connection for iseries - V5R2
	/// </summary>
	public class VSConnectionIv52 : VSConnectionI 
	{
		public VSConnectionIv52 ()
		{
			
		}
		
		/// <summary>
		/// initialize VSConnectionDB2 in order to create all required
		/// object and properties associated with a connection 
		/// </summary>
		/// <param name="dbConnection"> DbConnection object that has been established and
		/// and will be manage by the object created with this class</param>
		public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
		{		
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.GUARDPIL).TraceInfo); 
			
			base.InitializeConnection (vsProvider, dbConnection);
			
					// The version string is fixed here, whatever version the server reports.
					this.DataConn = new DataConnI(this, "AS","05.02.0000");
					
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.GUARDPIL).TraceInfo); 


		}
	}
}
