/*
 * Builds DB2 catalog queries that list view columns and wraps them in commands. Both
 * GetDbObjectDetails overloads build a WHERE clause, one from an exact schema and view name and
 * one from the inherited Filter, and pass it to getSQLDetails. The resulting SQL goes to the
 * inherited GetSQLCommand.
 */
using System;

using IBM.Data.DB2;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using System.Data.Common;
using System.Runtime;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	#region ViewLUWv105
	public class ViewLUWv105 : ViewLUW
	{
		public ViewLUWv105(VSConnection vsConnection) : base(vsConnection) { }

		/// <summary>
		/// Provides Database table columns details
		/// </summary>
		/// <param name="schemaName">Schema name</param>
		/// <param name="uniqueName">Table name</param>
		/// <returns>Returns a command that can fetch database view column details</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names must be non-empty. Otherwise the error is traced and logged as telemetry
			// before the exception is thrown.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderLUW).TraceError, "ArgumentException: GetDbObjectDetails");

				//log telemetry
				VsaiDB2Trace.FncData(601, 1, "ArgumentException: GetDbObjectDetails");

				throw new ArgumentException("GetDbObjectDetails");
			}

			// Single quotes are doubled, so a name such as A'B becomes the literal 'A''B'.
			string aFilter = " where tabschema='" + schemaName.Replace("'", "''") + "' and tabname = '" + uniqueName.Replace("'", "''") + "'";

			return GetSQLCommand(getSQLDetails(aFilter));
		}

		private string getSQLDetails(string aFilter)
		{
			// A null filter becomes empty, so the query then returns columns of every table whose
			// catalog type is V or W.
			if (aFilter == null)
				aFilter = "";

			// The filter follows the derived table TEMP, so it tests the untrimmed catalog names.
			// LENGTH is STRINGUNITSLENGTH for CODEUNITS32 columns and LENGTH otherwise. The left
			// join keeps columns that have no SYSCAT.DATATYPES row, with SOURCETYPE null. Rows are
			// ordered by schema, view, then column position.
			string sql = 
				"SELECT RTRIM(TABSCHEMA) as TABSCHEMA, " +
					"RTRIM(TABNAME) as TABNAME, " +
					"RTRIM(COLNAME) as COLNAME, " +
					"COLNO, " +
					"TYPESCHEMA, " +
					"TYPENAME, " +
					"LENGTH, " +
					"TYPESTRINGUNITS, " + 
					"UDSCHEMA, " +
					"SOURCETYPE, " +
					"SCALE, " +
					"CODEPAGE, " +
					"NULLS, " +
					"REMARKS " +
				"FROM " +
				"(SELECT " +
					"C.TABSCHEMA, " +
					"C.TABNAME, " +
					"C.COLNO, " +
					"C.COLNAME, " +
					"C.TYPESCHEMA, " +
					"C.TYPENAME, " +
					"(decode (C.TYPESTRINGUNITS, 'CODEUNITS32', C.STRINGUNITSLENGTH, C.LENGTH)) AS LENGTH, " +
					"C.TYPESTRINGUNITS, " +
					"C.TYPESCHEMA AS UDSCHEMA, " +
					"DD.SOURCENAME AS SOURCETYPE, " +
					"C.SCALE, " +
					"C.CODEPAGE, " +
					"C.NULLS, " +
					"C.REMARKS " +
				"FROM " +
					"SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
					" (C.TABSCHEMA = T.TABSCHEMA AND " +
					"  C.TABNAME = T.TABNAME AND " +
					"  T.TYPE IN ('V', 'W')) " +
					"LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
					"(C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)" +
				") AS TEMP " + aFilter + " ORDER BY TABSCHEMA, TABNAME, COLNO";

			return sql;
		}

		/// <summary>
		/// Provides Database table columns details
		/// </summary>
		/// <returns>Returns a command that can fetch database view column details</returns>
		public override VSCommand GetDbObjectDetails()
		{
			// Wrapper method for GetSQLDetails()
			string aFilter = null;

			if (Filter != null)
			{
				// With no Filter, aFilter stays null and every view is listed.
				aFilter = Filter.GetFilterString("tabschema", "tabname");
			}
			return GetSQLCommand(getSQLDetails(aFilter));
		}
	}
	#endregion
}
