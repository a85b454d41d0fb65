/*
 * Builds the catalog queries for functions at this server level: one fetches a routine's stored
 * source text and one lists all user-defined functions. Names placed in SQL text are escaped
 * first, but the filter clause is inserted as given.
 */
using System;

using IBM.Data.Tools.Provider.Common;
using System.Data.Common;

using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// zSeries Function handling for V6
	/// </summary>
	public class FunctionZv6 : FunctionZ
	{
		// Constructor
		public FunctionZv6( VSConnection vsConnection ) : base( vsConnection )
		{
		}

		public override VSCommand GetSourceSQL( string owner, string uniqueName )
		{
			// The source text is PROCCREATESTMT from SYSIBM.SYSPSM, returned as TEXT and matched
			// on both routine name and schema.
			return GetSQLCommand("SELECT PROCCREATESTMT" + " " +
					" as TEXT " +
					"FROM SYSIBM.SYSPSM " +
					" WHERE PROCEDURENAME = '" + EscapeLiteral(uniqueName) + "'" +
					" and SCHEMA = '" + EscapeLiteral(owner) + "'");
		}
		
		// SQL to fetch all functions
		public override VSCommand GetDbObject()
		{
			string schemaName = null;
			if (Filter != null)
			{
				// The clause is appended after the derived table TEMP, so it has to use the
				// renamed columns; with no filter it stays null and nothing is appended.
				schemaName = Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");
			}
			// PARM_COUNT includes RESULT_COLS, so 2 parameters and 1 result column report 3;
			// parameter style D maps to DB2SQL, and G and N both map to DB2GENRL.
			return GetSQLCommand(
				"SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, " +
					"DEFINER, ORIGIN, TYPE, PARM_COUNT, FENCED, " +
					"CONTAINS_SQL, LANGUAGE, NULLCALL, " +
					"CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END AS PARM_STYLE, RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID" + 
					 " FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS DEFINER, ORIGIN, " +
					 "FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, " +
					 "NULL_CALL AS NULLCALL, CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID " +
					 "FROM SYSIBM.SYSROUTINES " +
					 "where ROUTINETYPE = " + "'" + "F" + "'"+ ") " +
					 "AS TEMP " + ((schemaName == null) ? "" : schemaName)  +
					 " ORDER BY FUNCNAME, FUNCSCHEMA" );
		}

		// Doubles single quotes so a value can be placed inside an SQL string literal
		private static string EscapeLiteral(string value)
		{
			// A null value stays null; a'b becomes a''b.
			return (value == null) ? null : value.Replace("'", "''");
		}
	}
}
