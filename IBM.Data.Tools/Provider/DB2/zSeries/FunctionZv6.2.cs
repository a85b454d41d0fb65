/*
 * Builds the catalog queries for user-defined functions at this level. One reads a routine's
 * stored CREATE statement by schema and name. The other lists every function row of
 * SYSIBM.SYSROUTINES under renamed columns, with an optional filter. Both hand their SQL text to
 * the inherited GetSQLCommand.
 */
using System;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class FunctionZv6 : FunctionZ
    {
        #region VSFunctionZv6 methods
        public FunctionZv6(VSConnection vsConnection)
            : 
            base(vsConnection)
        {
        }

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // A null name or owner becomes an empty string, and each single quote is doubled so
            // the value stays inside its literal.
            string sql = "SELECT PROCCREATESTMT " +
                         " as TEXT FROM SYSIBM.SYSPSM " +
                         " WHERE PROCEDURENAME = '" + (uniqueName ?? "").Replace("'", "''") + "' and SCHEMA = '" + (owner ?? "").Replace("'", "''") + "'";

            return base.GetSQLCommand(sql);
        }

        /// <summary>
        /// In the derived table, PARM_COUNT is PARM_COUNT plus RESULT_COLS. The outer CASE maps
        /// style D to DB2SQL and both G and N to DB2GENRL. Any other code gives NULL because the
        /// CASE has no ELSE.
        /// </summary>
        public override VSCommand GetDbObject()
        {
            string filter = null;
            if(this.Filter != null)
            {
                // The filter text goes right after the alias TEMP, so it can name only outer
                // columns such as FUNCSCHEMA. A null filter concatenates as nothing.
                filter = this.Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME"); 
            }   

            // Get Functions
            return base.GetSQLCommand("SELECT FUNCSCHEMA, FUNCNAME, " +
                "SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, FENCED, CONTAINS_SQL, " +
                "LANGUAGE, NULLCALL, CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' " +
                "WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END AS PARM_STYLE, " +
                "RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID FROM " +
                "(SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, " +
                "SPECIFICNAME, CREATEDBY AS DEFINER, " +
                "ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, " +
                "FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                "LANGUAGE, NULL_CALL AS NULLCALL, " +
                "CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, " +
                "REMARKS, WLM_ENVIRONMENT, COLLID FROM " +
                "SYSIBM.SYSROUTINES where ROUTINETYPE = \'F\') " +
                "AS TEMP " + filter + " ORDER BY FUNCNAME, FUNCSCHEMA");
        }
        #endregion VSFunctionZv6 methods
    }
}
