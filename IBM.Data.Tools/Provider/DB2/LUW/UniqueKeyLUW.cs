/*
 * Builds the catalog query that returns every unique constraint of one table with its key columns
 * and their type names, ordered so each constraint's columns appear together in key sequence.
 */
using System;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class UniqueKeyLUW : VSUniqueKeyDB2
	{
		public UniqueKeyLUW (VSConnection vsConnection) : base (vsConnection)
		{
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names must be non-null and non-empty; otherwise the failure is traced and
			// ArgumentException is thrown. Single quotes are doubled, so a schema such as O'X
			// becomes the literal 'O''X'.
			if ((schemaName != null) && (schemaName.Length != 0) && (uniqueName != null) && (uniqueName.Length != 0))
			{
				string where = " and a.TABSCHEMA='" + schemaName.Replace("'", "''") + "'" + 
					"and a.TABNAME = '" +uniqueName.Replace("'", "''") + "'";

				return base.GetSQLCommand(SQL(where));
			}
			else
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSGeneral).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
		}

		/// <summary>
		/// The caller's filter is spliced between the fixed join conditions and ORDER BY, so it has
		/// to begin with AND.
		/// </summary>
		private string SQL(string whereClause)
		{
			string selectFrom = "SELECT a.CONSTNAME, a.TABSCHEMA, a.TABNAME, " +
				" a.DEFINER, a.TYPE, a.REMARKS, b.COLNAME, b.COLSEQ, c.TYPENAME " +
				" FROM SysCat.TABCONST a, SysCat.KEYCOLUSE b , SysCat.COLUMNS c" +
				" WHERE a.TABSCHEMA = b.TABSCHEMA AND " +
				" a.TABNAME = b.TABNAME " +
				" AND " +
				" a.CONSTNAME = b.CONSTNAME" +
				" AND a.TYPE IN ('U') AND" +
				" b.TABSCHEMA = c.TABSCHEMA AND" +
				" b.TABNAME = c.TABNAME" +
				" AND b.COLNAME = c.COLNAME ";
			string orderBy = "  ORDER BY a.CONSTNAME, COLSEQ";

			return selectFrom + whereClause + orderBy;
		}


	}
}
