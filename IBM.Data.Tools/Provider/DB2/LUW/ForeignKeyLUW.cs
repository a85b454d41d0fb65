/*
 * Queries the foreign keys of one table column by column and maps the catalog's one-letter delete
 * and update rules to SQL keywords. GetDbObjectDetails escapes the schema and table name into a
 * filter that GetSQLCatalogV8 places inside its inner select. Only the named table's keys are
 * therefore paired with the columns of the keys they reference.
 */
using System;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
	#region ForeignKeyLUW
	/// <summary>
	/// This class implements retrieving foreign keys from the provider 
	/// </summary>
	public class ForeignKeyLUW : VSForeignKeyDB2
	{
		#region constructor
		public ForeignKeyLUW(VSConnection vsConnection)
			: base(vsConnection)
		{
			// Do Nothing
		}
		#endregion

		/// <summary>
		/// Gets the list of foreign Keys from the database
		/// </summary>
		/// <param name="schemaName">The schema of the foreign Key</param>
		/// <param name="uniqueName">The name of the foreign Key</param>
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
			string whereClause =  " and a.tabschema='"
				+ schemaName.Replace("'", "''")
				+"' and a.tabname = '"
				+ uniqueName.Replace("'", "''") + "'";
			return GetSQLCommand(GetSQLCatalogV8(whereClause));
		}

		
		/// <summary>
		/// Builds the catalog query for foreign keys
		/// </summary>
		/// <param name="whereClause">The where clause to append to the query</param>
		/// <returns> The string query to get foreign keys</returns>
		private string GetSQLCatalogV8 (string whereClause)
		{
			// The inner select joins SYSCAT.REFERENCES with SYSCAT.KEYCOLUSE to list each foreign
			// key column and its position. The outer join reads KEYCOLUSE again for the referenced
			// key named by REFKEYNAME on the referenced table, at the same position. Foreign key
			// column 1 therefore pairs with parent key column 1, one row per pair. The filter must
			// start with AND, since it follows the inner join conditions.
			string queryStr = 
				"SELECT T1.CONSTNAME, "
				+"T1.TABSCHEMA, "
				+"T1.TABNAME,  "
				+"T1.REFTABSCHEMA, "
				+"T1.REFTABNAME, "
				+"T1.REFKEYNAME, "
				+"T1.DELETE_RULE,"
				+"T1.UPDATE_RULE,  "
				+"T1.FKCOLUMN_NAME ,"
				+"T1.FKCOLSEQ, " 
				+"T2.COLNAME as PKCOLUMN_NAME ,"
				+"T2.COLSEQ  as PKCOLSEQ "
				+"FROM (SELECT a.CONSTNAME, a.TABSCHEMA, a.TABNAME, a.REFKEYNAME,  "
				+"a.REFTABSCHEMA, a.REFTABNAME, a.DELETERULE as DELETE_RULE,a.UPDATERULE as UPDATE_RULE,  "
				+"b.COLNAME as FKCOLUMN_NAME ,b.COLSEQ as FKCOLSEQ FROM  "
				+"SysCat.REFERENCES a ,SYsCAT.KEYCOLUSE b  " 
				+"where (a.CONSTNAME = b.CONSTNAME and a.TABSCHEMA = b.TABSCHEMA  "
				+"and a.TABNAME = b.TABNAME " + whereClause 
				+" )) AS T1, SYSCAT.KEYCOLUSE T2  "
				+"where (T1.REFTABSCHEMA = T2.TABSCHEMA and  "
				+"T1.REFTABNAME = T2.TABNAME and T1.FKCOLSEQ=T2.COLSEQ and T1.REFKEYNAME = T2.CONSTNAME )";

			// Sorting by FKCOLSEQ within each constraint returns the column pairs in key order.
			string subString1 = " ORDER BY T1.TABSCHEMA, T1.TABNAME, T1.CONSTNAME, T1.FKCOLSEQ";
			return queryStr + subString1;
		}

		/// <summary>
		/// Converts the catalog string into onDelete representation string
		/// </summary>
		/// <param name="catalogStr">Catalog representation string</param>
		/// <returns> onDelete representation string</returns>
		public override string ConvertOnDeleteRuleToString(string catalogStr)
		{
			string retVal = "";
			try
			{
                // Null or blank input returns an empty string without reading a character.
                if (catalogStr == null || catalogStr.Trim().Length == 0)
					return retVal;

				char [] temp = catalogStr.ToCharArray();
				// Only the first character is read. For example, 'C' gives CASCADE and 'N' gives
				// SET NULL, while an unknown letter gives an empty string.
				switch (temp[0])
				{
					case 'A':
					{
						retVal = "NO ACTION";
						break;
					}
					case 'C':
					{
						retVal = "CASCADE";
						break;
					}
					case 'N':
					{
						retVal = "SET NULL";
						break;
					}
					case 'R':
					{
						retVal = "RESTRICT";
						break;
					}
					default:
					{
						retVal = "";
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Failures are only traced, and the value set so far, normally empty, is returned.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.QT).TraceError, "Error converting onDelete to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.QT).TraceError, e.Message);
			}
			return retVal;
		}

		/// <summary>
		/// Converts the catalog string into onUpdate representation string
		/// </summary>
		/// <param name="catalogStr">Catalog representation string</param>
		/// <returns> onUpdate representation string</returns>
		public override string ConvertOnUpdateRuleToString(string catalogStr)
		{
			string retVal = "";
			try
			{
				if (catalogStr == null || catalogStr.Trim().Length == 0)
					return retVal;

				char [] temp = catalogStr.ToCharArray();

				// Update rules map only A and R; any other letter, including C or N, yields an
				// empty string.
				switch (temp[0])
				{
					case 'A':
					{
						retVal = "NO ACTION";
						break;
					}
					case 'R':
					{
						retVal = "RESTRICT";
						break;
					}
					default:
					{
						retVal = "";
						break;
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.QT).TraceError, "Error converting onUpdate to string");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.QT).TraceError, e.Message);
			}
			return retVal;
		}

	}
	#endregion
}
