/*
 * Builds and runs the catalog query for the check constraints of one table. GetDbObjectDetails
 * checks and escapes the schema and table name. It then passes them as a filter to
 * GetSQLCatalogV8, which joins SYSCAT.CHECKS with SYSCAT.TABCONST to attach each constraint's
 * remarks.
 */
using System;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
	#region ConstraintLUW
	/// <summary>
	/// This class implements retrieving check constraints from the provider 
	/// </summary>
	public class ConstraintLUW : VSConstraintDB2
	{
		#region constructor
		public ConstraintLUW(VSConnection vsConnection)
			: base(vsConnection)
		{
			// Do Nothing
		}
		#endregion

		/// <summary>
		/// Gets the list of Constraints from the database
		/// </summary>
		/// <param name="schemaName">The schema of the Constraint</param>
		/// <param name="uniqueName">The name of the Constraint</param>
		/// <returns>The IDbCommand instance that wraps the db2connection</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName) 
		{
			// Both the schema and the table name are required; a null or empty value is traced and
			// rejected with ArgumentException.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

		
			// Build the where clause.
			string whereClause =  " and a.TABSCHEMA='"
				+ schemaName.Replace("'", "''")
				+"' and a.TABNAME = '"
				+ uniqueName.Replace("'", "''") + "'";
			return GetSQLCommand(GetSQLCatalogV8(whereClause));
		}

		
		/// <summary>
		/// Builds the catalog query for check constraints
		/// </summary>
		/// <param name="whereClause">The where clause to append to the query</param>
		/// <returns> The string query to get check constraints</returns>
		private string GetSQLCatalogV8 (string whereClause)
		{
			// Rows are matched on schema, table and constraint name, with type 'C' in CHECKS and
			// 'K' in TABCONST. The caller's filter begins with AND because this query already has
			// its WHERE.
			string queryStr = "SELECT a.ConstName, a.TabSchema, a.TabName, b.remarks, a.text " 
				+	" FROM SysCat.Checks as a, Syscat.TabConst as b " 
				+	" WHERE a.TabSchema = b.TabSchema AND a.TabName = b.TabName AND a.type = 'C' and b.type = 'K' "				
				+	" AND a.ConstName = b.ConstName ";


			queryStr = queryStr + whereClause;
			queryStr = queryStr + "ORDER BY TabSchema, TabName, ConstName";

			return queryStr;
		}
	}
	#endregion
}
