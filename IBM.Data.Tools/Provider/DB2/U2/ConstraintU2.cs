/*
 * Adds argument checks and trace output around the DB2 constraint catalog queries for U2
 * connections, while each command itself is built by VSConstraintDB2. Every override follows one
 * pattern: write an entry trace when the DB2PROVIDER info switch is on, reject null or empty
 * names, call the matching base method, write an exit trace and return the base VSCommand
 * unchanged. A rejected name is traced at error level and then raises ArgumentException. The
 * parameterless overloads do no checking and only add tracing.
 */
using System;
using System.Xml.Serialization;
using IBM.Data.Tools;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{	
	public class ConstraintU2: VSConstraintDB2
	{
		/// <summary>
		/// Keeps the same connection that is handed to the base constructor; no member of this
		/// class reads it afterwards.
		/// </summary>
		VSConnection m_vsConnection;

		public ConstraintU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::ConstraintU2()");
			m_vsConnection = vsConnection;
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::ConstraintU2()");
		}
		
		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObject()");
			VSCommand retVal = base.GetDbObject ();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObject()");
			return retVal;
		}

		public override VSCommand GetDbObject(String schemaName, String uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObject(string schemaName, string uniqueName)");
			// Both names need at least one character: ("ADMIN", "PK1") passes, while null or ""
			// for either one throws; a name made only of spaces is not rejected.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: ConstraintU2::GetDbObject(string schemaName, string uniqueName)");
				// The throw skips the exit trace, so a rejected call leaves an entry record with
				// no matching exit.
				throw new ArgumentException("GetDbObjectDetails");
			}
			VSCommand retVal = base.GetDbObject (schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObject(string schemaName, string uniqueName)");
			return retVal;
		}
	
		public override VSCommand GetDbObjectDetails()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObjectDetails()");
			VSCommand retVal = base.GetDbObjectDetails();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObjectDetails()");
			return retVal;
		}

		public override VSCommand GetDbObjectDetails(String catalogName, String owner, String uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			// All three names are required here, catalogName included: (null, "OWNER", "PK1")
			// throws before the base is called.
			if (catalogName == null || catalogName.Length == 0 || owner == null || owner.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: ConstraintU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// The names reach the base untouched, with no trimming or case folding here.
			VSCommand retVal = base.GetDbObjectDetails (catalogName, owner, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			return retVal;
		}

		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			// Same rule as GetDbObject: ("ADMIN", "") is rejected.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: ConstraintU2::GetDbObjectDetails(string schemaName, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			VSCommand retVal = base.GetDbObjectDetails (schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ConstraintU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			return retVal;
		}

	}
}
