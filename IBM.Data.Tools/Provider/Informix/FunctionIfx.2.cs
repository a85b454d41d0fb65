/*
 * Supplies the SQL statements that list user-defined functions and their parameters for the
 * designer. GetDbObject first has RoutineIfx fill a temporary table of functions and then selects
 * from it under the column names the designer expects. The detail methods build a WHERE condition,
 * have RoutineIfx parse the matching routines into a details table, and select from that table
 * using the same condition. The customize overrides add the columns the designer expects but the
 * queries may not return, filling them with empty strings.
 */
using System;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix
{
	public class FunctionIfx : VSFunc
	{
		public FunctionIfx(VSConnection vsConnection) : base(vsConnection) { }

		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			// "where 1 = 0" returns no rows, so this always yields an empty result.
			return GetSQLCommand("select '' from sysroutines where 1 = 0");
		}

		public override VSCommand GetDbObject()
		{
			String routineTableName;
			// The temporary table must be filled before the select below can read it; 'f' selects
			// functions through sysprocedures.isproc.
			RoutineIfx.LoadRoutines(base.DbConnection, 'f', out routineTableName);
			
			// Several columns are constants or repeats (owner as DEFINER, externalname as both
			// CLASS and JAR_ID). "order by 2, 1" sorts by FUNCNAME, then FUNCSCHEMA.
			return GetSQLCommand(
				"select \n"
				+ "    owner as \"FUNCSCHEMA\", \n"    // FUNCSCHEMA
				+ "    procname as \"FUNCNAME\", \n"    // FUNCNAME
				+ "    specificname as \"SPECIFICNAME\", \n"		// SPECIFICNAME
				+ "    owner as \"DEFINER\", \n"		// DEFINER
				+ "    mode as \"ORIGIN\", \n"    // ORIGIN 
				+ "    '' as \"TYPE\", \n"		
				+ "    numargs as \"PARM_COUNT\", \n" // PARM_COUNT
				+ "    '' as  \"FENCED\", \n" // FENCED
				+ "    '' as  \"NULLCALL\", \n" // NULLCALL
				+ "    '' as \"CONTAINS_SQL\", \n" // CONTAINS_SQL	
				+ "    langname as \"LANGUAGE\", \n"    // LANGUAGE   
				+ "    externalname as \"CLASS\", \n"		// CLASS
				+ "    externalname as \"JAR_ID\", \n"	
				+ "    documentation as \"REMARKS\", \n"	// REMARKS
				+ "    paramstyle as \"PARM_STYLE\", \n"	// PARM_STYLE
				+ "    numRetCols as \"RESULT_COLS\" \n"	// RESULT_COLS
				+ "from  \n"
				+ "    " + routineTableName +"\n"
				+ "order by 2, 1");
		}

		/// <returns>VSCommand that has a db connection and a SQL statement that obtains all the details of all user defined functions</returns>
		public override VSCommand GetDbObjectDetails()
		{
			String pattern = null;
			// With no filter, pattern stays null and PopulateRoutineDetailTable turns it into an
			// empty string.
			if (Filter != null)
			{
				pattern = Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");
			}
			return GetSQLCommand(PopulateRoutineDetailTable(pattern));
		}

		/// <summary>
		/// Fills a temporary table with the parameters and return columns of the routines
		/// and returns the statement that selects them.
		/// </summary>
		/// <param name="sNamePattern">a specific routine or the pattern for a specific set of routines</param>
		private String PopulateRoutineDetailTable(String sNamePattern)
		{
			if (sNamePattern == null)
				sNamePattern = "";

			String detailsTableName;
			RoutineIfx.LoadRoutineDetails(
				base.DbConnection, sNamePattern, out detailsTableName);


			// The same condition filters the catalog query inside LoadRoutineDetails and this
			// select on the details table, so it may only use column names present in both, such
			// as owner, procname and specificname.
			return
				"SELECT " +
				"    owner as FUNCSCHEMA, \n"
				+ "    procname as FUNCNAME, \n"
				+ "    specificname as SPECIFICNAME, \n"
				+ "    parmname as PARMNAME, \n"
				+ "    typename as TYPENAME, \n"
				+ "    xtdtypes_owner AS UDSCHEMA, \n"
				+ "    xtdtypes_name as SOURCETYPE, \n"
				+ "    direction as ROWTYPE, \n"
				+ "    length as LENGTH, \n"
				+ "    scale as SCALE, \n"
				+ "    as_locator as AS_LOCATOR, \n"
				+ "    0 as CODEPAGE "

				+ "FROM \n" +
				"        " + detailsTableName
				+ (sNamePattern.Length > 0 ? "\nwhere " + sNamePattern : "");
		}

		/// <summary>
		/// Gets the Function details for a specific function
		/// </summary>
		/// <param name="schemaName">The schema of the function</param>
		/// <param name="uniqueName">The specific name of the function</param>
		/// <returns>VSCommand</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names must be non-empty; otherwise the error is traced and an ArgumentException
			// is thrown.
			if ((schemaName == null) || (schemaName.Length == 0) 
				|| (uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					IBM.Data.Tools.Utilities.Common.VSComponent.NATIVE_SQL_INTERFACE).TraceError,
					"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Both sides are compared after trailing spaces are trimmed, and nvl(specificname,
			// procname) mirrors how LoadRoutines builds specificname, so a name read from the
			// function list matches. Quotes in the names are doubled first.
			String pattern =
				"    trim(trailing ' ' from owner) = '"
					+ RoutineIfx.EscapeLiteral(schemaName)
					+"' \n    and trim(trailing ' ' from nvl(specificname, procname)) = '"
					+ RoutineIfx.EscapeLiteral(uniqueName) + "' \n";

			return GetSQLCommand(PopulateRoutineDetailTable(pattern));
		}

		public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
		{
			if ((schemaName == null) || (schemaName.Length == 0)
				|| (uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					IBM.Data.Tools.Utilities.Common.VSComponent.NATIVE_SQL_INTERFACE).TraceError,
					"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// " 0 = 1" matches no row, so the details table is created empty and the returned
			// select yields no rows.
			string pattern = " 0 = 1";

			return GetSQLCommand(PopulateRoutineDetailTable(pattern));
		}

		/// <summary>
		/// Need to add custom columns to the returned data table depending on the specific plugin
		/// </summary>
		/// <param name="dt">DataTable being modified</param>
		protected override void customizeVSDataTable(ref DataTable dt)
		{
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}
			
			// The base columns are added first, so CLASS, JAR_ID and REMARKS are added only when
			// neither the query nor the base already supplies them, and every existing row then
			// gets an empty string.
			base.customizeVSDataTable(ref dt);

			if (dt.Columns["CLASS"] == null)
			{
				dt.Columns.Add("CLASS");
				if (dt.Columns["CLASS"] != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						row["CLASS"] = "";
					}
				}
			}
			if (dt.Columns["JAR_ID"] == null)
			{
				dt.Columns.Add("JAR_ID");
				if (dt.Columns["JAR_ID"] != null)
				{
					foreach(DataRow dr in dt.Rows)
					{
						dr["JAR_ID"] = "";
					}
				}
			}
			if (dt.Columns["REMARKS"] == null)
			{
				dt.Columns.Add("REMARKS");
				if (dt.Columns["REMARKS"] != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						row["REMARKS"] = "";
					}
				}
			}
		}

		protected override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}

			// SOURCETYPE is added with empty values only when neither the details query nor the
			// base supplies it.
			base.customizeVSDataTableDetails(ref dt);

			if (dt.Columns["SOURCETYPE"] == null)
			{
				dt.Columns.Add("SOURCETYPE");
				if (dt.Columns["SOURCETYPE"] != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						row["SOURCETYPE"] = "";
					}
				}

			}
		}

	}
}
