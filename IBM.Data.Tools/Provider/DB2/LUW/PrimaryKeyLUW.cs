/*
 * Queries the primary key columns of one table together with their data types. GetDbObjectDetails
 * checks and escapes the schema and table name and appends them as a filter to a three-way catalog
 * join. The join covers TABCONST rows of type 'P', their key columns from KEYCOLUSE, and each
 * column's TYPENAME from COLUMNS.
 */
using System;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
	#region PrimaryKeyLUW
	/// <summary>
	/// This class implements retrieving primary keys from the provider 
	/// </summary>
	public class PrimaryKeyLUW : VSPrimaryKeyDB2
	{
		#region constructor
		public PrimaryKeyLUW(VSConnection vsConnection)
			: base(vsConnection)
		{
			// Do Nothing
		}
		#endregion

		/// <summary>
		/// Gets the list of primary Keys
		/// </summary>
		/// <param name="schemaName">The schema of the primary Key</param>
		/// <param name="uniqueName">The name of the primary Key</param>
		/// <returns>The IDbCommand instance that wraps the db2connection</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName) 
		{
			// Both names are required; a null or empty value is traced and rejected with
			// ArgumentException.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

		
			// Build the where clause.
			string whereClause =  " and a.TABSCHEMA='"
				+ schemaName.Replace("'", "''")
				+"'and a.TABNAME = '"
				+ uniqueName.Replace("'", "''") + "'";
			return GetSQLCommand(GetSQLCatalogV8(whereClause));
		}

		
		/// <summary>
		/// Builds the catalog query for primary keys
		/// </summary>
		/// <param name="whereClause">The where clause to append to the query</param>
		/// <returns> The string query to get primary keys</returns>
		private string GetSQLCatalogV8 (string whereClause)
		{
			// Returns one row per key column, with constraint details repeated on each row. The
			// filter must start with AND because it is appended after the join conditions.
			string queryStr = "SELECT a.CONSTNAME, a.TABSCHEMA, a.TABNAME, "
				+" a.DEFINER, a.TYPE, a.REMARKS, b.COLNAME, b.COLSEQ, c.TYPENAME " 
				+ " FROM SysCat.TABCONST a, SysCat.KEYCOLUSE b , SysCat.COLUMNS c" 
				+ " WHERE a.TABSCHEMA = b.TABSCHEMA AND " 
				+" a.TABNAME = b.TABNAME " 
				+ " AND " 
				+" a.CONSTNAME = b.CONSTNAME" 
				+ " AND a.TYPE IN ('P')"
				+ " AND b.TABSCHEMA = c.TABSCHEMA"
				+ " AND b.TABNAME = c.TABNAME"
				+ " AND b.COLNAME = c.COLNAME ";

			queryStr = queryStr + whereClause;
			// Sorting by constraint and then COLSEQ keeps columns in key order. For example, a key
			// on (ID, REGION) returns ID with COLSEQ 1 before REGION with 2.
			string subString1 = " ORDER BY a.CONSTNAME, COLSEQ";
			return queryStr + subString1;
		}
	}
	#endregion
}
