/*
 * Builds the catalog queries for stored procedures at this level. One reads a procedure's stored
 * CREATE statement by schema and name. The other lists every procedure row of SYSIBM.SYSROUTINES
 * with its build and compile options. It can also leave out system schemas. Both hand their SQL
 * text to the inherited GetSQLCommand.
 */
using System;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class ProcedureZv6 : ProcedureZ
    {
        #region VSProcedureZv6 methods
        public ProcedureZv6(VSConnection vsConnection)
            : 
            base(vsConnection)
        {
        }

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // A null name or owner becomes an empty string, and single quotes are doubled so a
            // name such as A'B is sent as A''B.
            string sql = "SELECT PROCCREATESTMT" +
                         " as TEXT FROM SYSIBM.SYSPSM" +
                         " WHERE PROCEDURENAME = '" + (uniqueName ?? "").Replace("'", "''") + 
                         "' and SCHEMA = '" + (owner ?? "").Replace("'", "''") + "'";
            return base.GetSQLCommand(sql);
        }

        /// <summary>
        /// The LEFT OUTER JOIN keeps procedures that have no SYSPSMOPTS row. For those procedures
        /// the BUILD and option columns come back NULL. The join matches on schema and on the
        /// procedure name.
        /// </summary>
        public override VSCommand GetDbObject()
        {
            string filter = null;
            // When system schemas are included, filter stays null and adds nothing to the query.
            // When they are excluded, the WHERE is placed after TEMP and tests the renamed
            // PROCSCHEMA column. The pattern drops every schema whose name starts with SYS.
            if (this.Filter.ExcludeSystemSchemas)
            {
                filter = " where PROCSCHEMA not like \'SYS%\' ";
            }

            // Get Procedures                                                                            
            return base.GetSQLCommand("SELECT PROCSCHEMA, PROCNAME, " +
                "SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, " +
                "LANGUAGE, PARM_STYLE, " +
                "CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, " +
                "REMARKS, COLLID, WLM_ENVIRONMENT, " +
                "BUILDSCHEMA, BUILDNAME, BUILDOWNER, " + 
                "PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, " +
                "LINK_OPTS, BIND_OPTS " +
                "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, " +
                "SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, " +
                "DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, " +
                "PARAMETER_STYLE AS PARM_STYLE, " +
                "SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                "PROGRAM_TYPE, RESULT_SETS, " +
                "REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, " +
                "BUILDSCHEMA, BUILDNAME, BUILDOWNER, " +
                "PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, " +
                "LINK_OPTS, BIND_OPTS " +
                "FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN " +
                "SYSIBM.SYSPSMOPTS OPTS " +
                "ON ( PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = OPTS.PROCEDURENAME) " + 
                " WHERE PP.ROUTINETYPE = 'P') " +
                "AS TEMP " + filter + 
                " ORDER BY PROCNAME, PROCSCHEMA");
        }
        #endregion VSProcedureZv6 methods
    }
}
