/*
 * Builds the DB2 LUW catalog queries the explorer runs for user functions, and tidies the tables
 * they return. The listing query reads SYSCAT.FUNCTIONS and joins a per-specific-name parameter
 * count taken from SYSCAT.FUNCPARMS. The detail queries all pass through
 * GetGetDbObjectDetailsQuery, which reads SYSCAT.FUNCPARMS left-joined to SYSCAT.DATATYPES; the
 * callers differ only in the WHERE clause and in which ROWTYPE values they keep. Source text comes
 * from SYSCAT.ROUTINES. After the base class fills a DataTable, the customize overrides add CLASS,
 * JAR_ID, REMARKS or SOURCETYPE columns holding empty strings when the result lacks them.
 * GetDropDDL writes a DROP statement closed by the configured statement terminator.
 */
using System;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
    
    /// <summary>
    /// This class derives from VSFuncDB2 to do the work of obtaining
    /// the list of functions,procedures from the LUW database catalog (syscat.Functions,syscat.procedures)
    /// </summary>
    public class FunctionLUW : VSFuncDB2
    {
		/// <summary>
		/// public constructor for creating a new FunctionLUW object
		/// </summary>
        public FunctionLUW(IBM.Data.Tools.Provider.Common.VSConnection vsConnection)
            : base(vsConnection) { }
        
        /// <summary>
		/// This method returns a VSCommand object that represents the DDL Definition for
		/// a given combination of Schema and RoutineName (Function or Procedure)
		/// This method is over-ridden from the VSFuncDB2 class
		/// </summary>
        /// <param name="owner">Function/Procedure Owner</param>
        /// <param name="uniqueName">Function/Procedure Name</param>
        /// <returns>A VSCommand object</returns>

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // Doubling each single quote keeps a name inside the quoted SQL literal, so O'Brien
            // becomes O''Brien. A null argument stays null, and C# concatenates null as an empty
            // string, so the query then compares against ''.
            string safeOwner = owner == null ? null : owner.Replace("'", "''");
            string safeUniqueName = uniqueName == null ? null : uniqueName.Replace("'", "''");
            // Matches on the specific (unique) name together with the routine schema, and returns
            // only the TEXT column.
            return GetSQLCommand("select text from syscat.routines where specificname = '" + safeUniqueName + "' and routineschema = '" + safeOwner + "'");
        }

		/// <summary>
		/// This method returns a command object containing the catalog query for
		/// fetching all functions/Procedures from the database connection that is 
		/// passed in through the FunctionLUW constructor
		/// </summary>
        /// <returns></returns>
        public override VSCommand GetDbObject()
        {
            string strFilter = null;
            if (this.Filter != null)
            {
                // The listing filters on SPECIFICNAME, while the filter-only GetDbObjectDetails
                // below filters on FUNCNAME.
                strFilter = this.Filter.GetFilterString("FUNCSCHEMA", "SPECIFICNAME");
            }

            // Keeps rows with METHOD 'N' and drops rows whose ORIGIN is 'S'. A non-empty filter
            // must already carry its own WHERE, because only " AND " is added to it.
            string strAnd = " METHOD='N' AND ORIGIN<>'S'";
            // Example: a null or empty filter yields " WHERE  METHOD='N' AND ORIGIN<>'S'", while
            // "WHERE X" yields "WHERE X AND  METHOD='N' AND ORIGIN<>'S'".
            if (strFilter == null)
                strFilter = " WHERE " + strAnd;
            else if (strFilter.Length == 0)
                strFilter = " WHERE " + strAnd;
            else
                strFilter += " AND " + strAnd;

            // The PARAM common table expression counts the FUNCPARMS rows for each specific name.
            // The LEFT OUTER JOIN keeps functions that have no parameter rows, and their
            // PARM_COUNT comes back null. Ordering by name, then schema, puts functions that share
            // a name next to each other.
            return GetSQLCommand("WITH PARAM (PCOUNT, SP) AS (SELECT COUNT(*), FF.SPECIFICNAME FROM SYSCAT.FUNCPARMS PP, SYSCAT.FUNCTIONS FF WHERE PP.SPECIFICNAME = FF.SPECIFICNAME GROUP BY FF.SPECIFICNAME) SELECT FF.FUNCSCHEMA, FF.FUNCNAME, FF.SPECIFICNAME, DEFINER, ORIGIN, TYPE, PCOUNT AS PARM_COUNT, FENCED, FF.IMPLEMENTATION, NULLCALL, CONTAINS_SQL, LANGUAGE, CLASS, JAR_ID, REMARKS, PARM_STYLE, RESULT_COLS FROM SYSCAT.FUNCTIONS FF LEFT OUTER JOIN PARAM ON (FF.SPECIFICNAME = SP) " + strFilter + " ORDER BY FF.FUNCNAME, FF.FUNCSCHEMA");
        }

		/// <summary>
		/// This method returns a command object containing the catalog query for
		/// fetching all details for a specific function/Procedure for	the given
		/// Schema Name and Routine Unique Name
		/// </summary>
		/// <param name="schemaName">Routine Schema Name</param>
		/// <param name="uniqueName">Routine Unique Name</param>
		/// <returns></returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {

            // A null or empty schema or name is traced and rejected with ArgumentException before
            // any SQL is built.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }
            
            // RTRIM on the catalog columns lets the match succeed even when stored names carry
            // trailing blanks. Rows of type 'C' and 'R' are left out; the 'R' rows are fetched
            // separately by GetTableFunctionColumns.
            string strFilter = " where RTRIM(FUNCSCHEMA) = '" + schemaName.Replace("'", "''") + "' and RTRIM(SPECIFICNAME) = '" + uniqueName.Replace("'", "''") + "' and rowtype !='C'" +
                " and rowtype !='R'" ;

            return GetSQLCommand(GetGetDbObjectDetailsQuery(strFilter));
        }

		/// <summary>
		/// This method returns a command object containing the catalog query for
		/// fetching all details for a specific function/Procedure for	the database
		/// connection that is passed in through the constructor
		/// </summary>

        public override VSCommand GetDbObjectDetails()
        {
            // With no schema and name given, only the connection's filter limits the rows; when
            // Filter is null, every parameter row of every routine is returned.
            string strFilter = null;
            if (this.Filter != null)
                strFilter = this.Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");
            return GetSQLCommand(GetGetDbObjectDetailsQuery(strFilter));
        }

		/// <summary>
		/// This method constructs an including query for fetching the routine details
		/// around the filter string (passed as parameter.
		/// </summary>

		/// <param name="strFilter">Filter string</param>
		/// <returns>Query for fetching the full routine details</returns>
        string GetGetDbObjectDetailsQuery(string strFilter)
        {
            // A null filter becomes empty, so the query has no WHERE clause at all; any filter
            // passed in must bring its own WHERE keyword.
            if (strFilter == null)
                strFilter = "";
            // Sorting by SPECIFICNAME and then ORDINAL keeps each routine's parameter rows
            // together and in their declared order.
            return "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, ORDINAL, PARMNAME, FF.TYPENAME, FF.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, ROWTYPE, FF.LENGTH, FF.SCALE, AS_LOCATOR, FF.CODEPAGE FROM SYSCAT.FUNCPARMS FF LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA = FF.TYPESCHEMA AND DD.TYPENAME = FF.TYPENAME) " + strFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";

        }

		/// <summary>
		/// This method returns a command object containing the catalog query for
		/// fetching the result column details for a given table function
		/// Specifically identifies parameters that have a RowType = "R"
		/// </summary>
        public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetTableFunctionColumns");
            }

            // Keeps only rows of type 'R', which are the result columns of a table function, and
            // reuses the shared detail query.
            string strFilter = " where RTRIM(FUNCSCHEMA) = '" + schemaName.Replace("'", "''") + "' and RTRIM(SPECIFICNAME) = '" + uniqueName.Replace("'", "''") + "' and rowtype ='R'";

            return GetSQLCommand(GetGetDbObjectDetailsQuery(strFilter));
        }

		/// <summary>
		/// This method returns a command object containing the catalog query for
		/// fetching all details for a specific function
		/// Specifically excludes parameters that have a RowType = "C"
		/// </summary>
        public override VSCommand GetFunctionDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetFunctionDetails");
            }

            // Only 'C' rows are excluded here, so unlike GetDbObjectDetails(schema, name) this
            // query also returns the 'R' rows.
            string strFilter = " where RTRIM(FUNCSCHEMA) = '" + schemaName.Replace("'", "''") + "' and RTRIM(SPECIFICNAME) = '" + uniqueName.Replace("'", "''") + "' and rowtype !='C'";

            return GetSQLCommand(GetGetDbObjectDetailsQuery(strFilter));
        }

        /// <summary>
        /// Runs the base customization first and then adds any of CLASS, JAR_ID or REMARKS that the
        /// result set did not supply. This lets consumers read these columns whether or not the
        /// query returned them.
        /// </summary>
        protected override void customizeVSDataTable(ref System.Data.DataTable dt)
        {
            if (dt == null)
                throw new ArgumentException("customizeVSDataTable");

            base.customizeVSDataTable(ref dt);

            if (dt.Columns["CLASS"] == null)
            {
                // A new column would hold DBNull in existing rows; the loop sets each row to an
                // empty string instead.
                dt.Columns.Add("CLASS");
                if (dt.Columns["CLASS"] != null)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                        dr["CLASS"] = "";
                }
            }


            if (dt.Columns["JAR_ID"] == null)
            {
                dt.Columns.Add("JAR_ID");
                if (dt.Columns["JAR_ID"] != null)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                        dr["JAR_ID"] = "";
                }
            }

            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                        dr["REMARKS"] = "";
                }
            }


        }

        /// <summary>
        /// Same pattern for detail tables: after the base step, a missing SOURCETYPE column is
        /// added and filled with empty strings.
        /// </summary>
        protected override void customizeVSDataTableDetails(ref System.Data.DataTable dt)
        {
            if (dt == null)
                throw new ArgumentException("customizeVSDataTable");

            base.customizeVSDataTableDetails(ref dt);

            if (dt.Columns["SOURCETYPE"] == null)
            {
                dt.Columns.Add("SOURCETYPE");
                if (dt.Columns["SOURCETYPE"] != null)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                        dr["SOURCETYPE"] = "";
                }
            }
        }

        public override string GetDropDDL(IFunction dbObject)
        {
            string finalDelim;
            // Uses the statement terminator from the script settings, and falls back to "@" when
            // none can be read.
            if (!IBM.Data.Tools.db2vcxml.ScriptSettings.TryGetStatementTerminator(out finalDelim))
                finalDelim = "@";

            string strDDL = "DROP ";
            FUNCBASE f = dbObject as FUNCBASE;
            // When a specific name is present, the statement drops by that unique name; otherwise
            // it drops by FUNCNAME. Example: schema MYSCH with specific name F1 gives "DROP
            // SPECIFIC FUNCTION MYSCH.F1\r\n@\r\n".
            if (f.SPECIFICNAME != null && f.SPECIFICNAME.Length > 0)
            {
                strDDL += "SPECIFIC FUNCTION ";
                string strSchema = f.FUNCSCHEMA;
                // The dot is added only when the schema has non-blank text; a null schema adds
                // nothing, because concatenating null gives an empty string.
                if (strSchema != null && strSchema.Trim().Length > 0)
                    strSchema += ".";
                strDDL += strSchema + f.SPECIFICNAME + "\r\n";
            }
            else
            {
                strDDL += "FUNCTION ";
                if (f.FUNCSCHEMA != null && f.FUNCSCHEMA.Length > 0)
                {
                    strDDL += f.FUNCSCHEMA + ".";
                }
                strDDL += f.FUNCNAME + "\r\n";
            }
            // The terminator goes on its own line after the statement.
            strDDL += finalDelim + "\r\n";
            return strDDL;
        }
    }

}
