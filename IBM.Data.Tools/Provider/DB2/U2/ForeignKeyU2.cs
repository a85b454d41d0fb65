/*
 * Adds argument checks and tracing around the DB2 foreign key catalog queries for U2 connections,
 * delegating each call to VSForeignKeyDB2 and returning its VSCommand unchanged. Overloads that
 * take a schema and a name require both to be non-null and non-empty, and otherwise write an error
 * trace and throw ArgumentException. They bracket the base call with entry and exit traces when
 * the info switch is on. The catalog, owner and name overload does neither.
 */
using System;
using System.Xml.Serialization;
using IBM.Data.Tools;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{	
	public class ForeignKeyU2: VSForeignKeyDB2
	{
		/// <summary>
		/// Holds the same connection given to the base constructor; nothing in this class reads it.
		/// </summary>
		VSConnection m_vsConnection;

		public ForeignKeyU2(VSConnection vsConnection) : base(vsConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::ForeignKeyU2()");
			m_vsConnection = vsConnection;
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::ForeignKeyU2()");
		}

		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObject()");
			VSCommand retVal = base.GetDbObject ();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObject()");
			return retVal;
		}

		public override VSCommand GetDbObject(String schemaName, String uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObject(string schemaName, string uniqueName)");
			// ("SALES", "FK_ORD") passes; null or "" in either name throws, but names made of
			// spaces get through.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: ForeignKeyU2::GetDbObject(string schemaName, string uniqueName)");
				// Thrown before the exit trace, so this path writes only the entry and error
				// lines.
				throw new ArgumentException("GetDbObjectDetails");
			}
			VSCommand retVal = base.GetDbObject (schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObject(string schemaName, string uniqueName)");
			return retVal;
		}
	
		public override VSCommand GetDbObjectDetails()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObjectDetails()");
			VSCommand retVal = base.GetDbObjectDetails();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObjectDetails()");
			return retVal;
		}

		public override VSCommand GetDbObjectDetails(String catalogName, String owner, String uniqueName)
		{
			// No check and no trace: null or empty names are forwarded to the base as is.
			return base.GetDbObjectDetails (catalogName, owner, uniqueName);
		}

		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			// Same rule as GetDbObject: each name needs at least one character.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: ForeignKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}
			VSCommand retVal = base.GetDbObjectDetails (schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "ForeignKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			return retVal;
		}
	}

}
