using System;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
	/// <summary>
	/// Implements the SQL for DB2 Unique Keys specific to UDB V7.1.
	/// </summary>
	public class UniqueKeyU2 : VSUniqueKeyDB2
	{
		/// <summary>
		/// Create an UniqueKeyU2 instance that will access a specific DB2 database using the passed connection.
		/// </summary>
		/// <param name="vsConnection">The Datatools connection to the DB2 database.</param>
		public UniqueKeyU2(VSConnection vsConnection) : base(vsConnection)
		{
			// Entry and exit are only traced when the provider switch has info level on; nothing
			// happens between them.
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::UniqueKeyU2()");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::UniqueKeyU2()");
		}

		/// <summary>
		/// Gets a VSCommand object for UDB V7.1 containing a SQL statement that will return result sets listing
		/// all the Unique Keys visible to the current authorization ID in each database.
		/// </summary>
		/// <returns>The VSCommand object containing the SQL to retrieve the Unique Keys.</returns>
		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObject()");
			// The SQL comes unchanged from VSUniqueKeyDB2, so any difference for this server
			// version must be made in the base or by overriding here.
			VSCommand ret = base.GetDbObject();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObject()");
			return ret;
		}

		/// <summary>
		/// Gets a VSCommand object for UDB V7.1 containing a SQL statement that will return result sets listing
		/// all Unique Keys with the specified schemaName and uniqueName.
		/// </summary>
		/// <param name="schemaName">The name of the schema of the specific Unique Key to retrieve.</param>
		/// <param name="uniqueName">The name of the specific Unique Key to retrieve</param>
		/// <returns>The VSCommand object containing the SQL to retrieve the Unique Keys.</returns>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObject(string schemaName, string uniqueName)");
			// Null and empty names are both rejected before the base builds any SQL, so the base
			// never sees a missing schema or key name.
			if(schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				// The error is traced before the throw, and no exit entry is written on this path,
				// so a trace shows an entry with no matching exit.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceError, "ArgumentException: UniqueKeyU2::GetDbObject(string schemaName, string uniqueName)");
				// The message names GetDbObjectDetails even in GetDbObject; code matching on the
				// message text cannot tell the two methods apart.
				throw new ArgumentException("GetDbObjectDetails");
			}

			VSCommand ret = base.GetDbObject(schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObject(string schemaName, string uniqueName)");
			return ret;
		}

		/// <summary>
		/// Gets a VSCommand object for UDB V7.1 containing a SQL statement that will return result sets listing
		/// all the additional Unique Key information visible to the current authorization ID in each database.
		/// </summary>
		/// <returns>The VSCommand object containing the SQL to retrieve the additional Unique Key information.</returns>
		public override VSCommand GetDbObjectDetails()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObjectDetails()");
			VSCommand ret = base.GetDbObjectDetails();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObjectDetails()");
			return ret;
		}

		/// <summary>
		/// Gets a VSCommand object for UDB V7.1 containing a SQL statement that will return result sets listing
		/// the additional Unique Key information for each Unique Key in the specified database, owner and uniqueName.
		/// </summary>
		/// <param name="catalogName">The name of the database or catalog of the Unique Key for which to retrieve the additional Unique Key information.</param>
		/// <param name="owner">The owner of the Unique Key for which to retrive the additional Unique Key information.</param>
		/// <param name="uniqueName">The specific Unique Key name for which to retrieve the additional Unique Key information.</param>
		/// <returns>The VSCommand object containing the SQL to retrieve the additional Unique Key information.</returns>
		public override VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			// All three names must be non-empty; one empty name, such as owner "", fails the whole
			// call with ArgumentException rather than widening the query.
			if(catalogName == null || catalogName.Length == 0 || owner == null || owner.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceError, "ArgumentException: UniqueKeyU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Only reached with three non-empty names; the base receives them exactly as passed,
			// with no trimming or case change.
			VSCommand ret = base.GetDbObjectDetails(catalogName, owner, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
			return ret;
		}

		/// <summary>
		/// Gets a VSCommand object for UDB V7.1 containing a SQL statement that will return result sets listing
		/// the additional Unique Key information for each Unique Key with the specified schemaName and uniqueName.
		/// </summary>
		/// <param name="schemaName">The name of the schema of the specific Unique Key to retrieve the additional Unique Key information.</param>
		/// <param name="uniqueName">The name of the specific Unique Key to retrieve the additional Unique Key information.</param>
		/// <returns>The VSCommand object containing the SQL to retrieve the additional Unique Key information.</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			// Uses the same rule as the two-name GetDbObject overload: both names must be non-null
			// and longer than zero characters.
			if(schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceError, "ArgumentException: UniqueKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
				throw new ArgumentException("GetDbObjectDetails");
			}

			VSCommand ret = base.GetDbObjectDetails(schemaName, uniqueName);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.V2DBPROVIDER).TraceInfo, "UniqueKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
			return ret;
		}
	}
}
