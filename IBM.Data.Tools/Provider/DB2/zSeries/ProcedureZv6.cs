/*
 * Supplies the catalog queries for stored procedures on this server level. GetSourceSQL reads a
 * procedure's saved CREATE statement by name and schema. GetDbObject lists every procedure along
 * with its build options. Both send their SQL through the inherited GetSQLCommand, and literal
 * values are passed through EscapeLiteral first.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using System;
  using IBM.Data.Tools.BravoZa;
  using IBM.Data.Tools.Provider.Common;

	public class ProcedureZv6 : ProcedureZ
	{
		#region Constructors 
    /// <summary>
    /// Constructor of Zseries Routines class
    /// </summary>
    public ProcedureZv6( VSConnection vsConnection ): base(vsConnection) {}		
		#endregion

		#region z/OS v6 specific methods
		/// <summary>
    /// Get the create statement of the proc
    /// </summary>	
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			// The column is aliased TEXT so callers can read it under that name. The name and the
			// schema are matched exactly.
			return base.GetSQLCommand("SELECT PROCCREATESTMT" + 
				" as TEXT FROM SYSIBM.SYSPSM" + 
				" WHERE PROCEDURENAME = '" + EscapeLiteral(uniqueName) + 
				"' and SCHEMA = '" + EscapeLiteral(owner) + "'");
		}
		#endregion

		#region General methods

		/// <summary>
		/// Get a collection of proc objects
		/// </summary>	
		public override VSCommand GetDbObject()
		{
			string sqlWhere = null;
			// When the filter is off, sqlWhere stays null. String concatenation treats that null
			// as empty, so no WHERE clause is added.
			if ( base.Filter.ExcludeSystemSchemas == true)
			{
				sqlWhere = " where PROCSCHEMA not like 'SYS%' ";
			}

			// The filter has to run on the outer select, where PROCSCHEMA exists as an alias of
			// the derived table TEMP. The LEFT OUTER JOIN keeps procedures that have no SYSPSMOPTS
			// row, and their build columns come back as null. ROUTINETYPE 'P' keeps only
			// procedures.
			return base.GetSQLCommand("SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT," +
				" FENCED, LANGUAGE, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID," + 
				" WLM_ENVIRONMENT," +
				" BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS FROM" + 
				" (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME," +
				" SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, DETERMINISTIC," + 
				" FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, PARAMETER_STYLE AS PARM_STYLE," + 
				" SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID," + 
				" WLM_ENVIRONMENT," +
				" BUILDSCHEMA, BUILDNAME," +
				" BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS," +
				" BIND_OPTS" +
				" FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSPSMOPTS OPTS" +
				" ON ( PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = OPTS.PROCEDURENAME) " +
				" WHERE ROUTINETYPE = \'P\') AS TEMP " +
				sqlWhere + 
				" ORDER BY PROCNAME, PROCSCHEMA");
		}
		#endregion

		private static string EscapeLiteral(string value)
		{
			// A null value passes through as null. Each quote is doubled, so A'B becomes A''B.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
