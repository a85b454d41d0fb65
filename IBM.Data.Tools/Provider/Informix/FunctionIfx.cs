using System;
using System.Data;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix 
{
	public class FunctionIfx : VSFunc 
	{
		
		public FunctionIfx( VSConnection vsConnection ) : 
		base( vsConnection ) 
		{ 
		}

        /// <summary>
        /// Returns a query that yields no rows, so no routine source is ever shown through this
        /// path.
        /// </summary>
        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            return this.GetSQLCommand("select '' from sysroutines where 1 = 0");
        }

        /// <summary>
        /// Rebuilds the per-process, per-thread routine list for functions ('f') and then reads it,
        /// so each call runs the full catalog query again.
        /// </summary>
        public override VSCommand GetDbObject()
        {
      
             string tempTableName;
            RoutineIfx.RefreshRoutines(DbConnection, 'f', out tempTableName);
            
            // Column aliases follow the names the shared function layer expects; columns with no
            // counterpart are returned as empty strings, and results are ordered by function name,
            // then schema.
            VSCommand sqlCommand = GetSQLCommand(
			            "select \n" +
                        "    owner as \"FUNCSCHEMA\", \n" +
					    "    procname as \"FUNCNAME\", \n" +
					    "    specificname as \"SPECIFICNAME\", \n" +
					    "    owner as \"DEFINER\", \n" +
					    "    mode as \"ORIGIN\", \n" +
					    "    '' as \"TYPE\", \n" +
					    "    numargs as \"PARM_COUNT\", \n" +
					    "    '' as  \"FENCED\", \n" +
					    "    '' as  \"NULLCALL\", \n" +
					    "    '' as \"CONTAINS_SQL\", \n" +
					    "    langname as \"LANGUAGE\", \n" +
					    "    externalname as \"CLASS\", \n" +
					    "    externalname as \"JAR_ID\", \n" +
					    "    documentation as \"REMARKS\", \n" +
					    "    paramstyle as \"PARM_STYLE\", \n" +
					    "    numRetCols as \"RESULT_COLS\" \n" +
		                "from  \n" +
                        "    " + tempTableName + "\n" +
		                "order by 2, 1");
			

			return sqlCommand;   
        }

        /// <summary>
        /// With no filter set, the details query has no where clause.
        /// </summary>
        public override VSCommand  GetDbObjectDetails () 
		{
			string filter = null ;

			if( Filter != null )
			{
				filter = Filter.GetFilterString ( "FUNCSCHEMA" , "FUNCNAME" ) ;
			}

			return GetSQLCommand ( GetSQLDetails ( filter ) ) ;
		}

        /// <summary>
        /// The filter is used twice: it is spliced after "where" in the source-text query and again
        /// after "where" here, so it must be a complete boolean condition that holds on both
        /// tables' column names.
        /// </summary>
        private string GetSQLDetails(string filter)
        {
            if (filter == null)
            {
                filter = "";
            }

            string tempTableName;
           // This rebuilds the details table from scratch, so any earlier details query on the
           // same thread loses its rows.
           RoutineIfx.RefreshRoutineDetails(DbConnection, filter, out tempTableName);
         
			
			string sql = 
				"SELECT " + 
				"    owner as \"FUNCSCHEMA\", \n" + 
				"    procname as \"FUNCNAME\", \n" + 
				"    specificname as \"SPECIFICNAME\", \n" + 
				"    parmname as \"PARMNAME\", \n" + 
				"    typename as \"TYPENAME\", \n" +
				"    xtdtypes_owner AS \"UDSCHEMA\", \n" + 
				"    xtdtypes_name as \"SOURCETYPE\", \n" + 
				"    direction as \"ROWTYPE\", \n" +
				"    length as \"LENGTH\", \n" +
				"    scale as \"SCALE\", \n" +
				"    as_locator as \"AS_LOCATOR\", \n" +
				"    0 as \"CODEPAGE\" " +
				"FROM \n" + 
				"        " + tempTableName + "\n" + 
				(filter.Length > 0 ? "where " + filter : "");

			return sql;
		}

        /// <summary>
        /// Both names are required, so a call never widens to every routine; quotes are doubled
        /// before the names are put into the literals.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(0xD6, 0x1, "ArgumentException: GetDbObjectDetails" );
                throw new ArgumentException("GetDbObjectDetails");

            }

            // Matches on the trimmed owner and on the specific name, falling back to the procedure
            // name when none is set, the same fallback used when the rows are stored.
            string filter =  "    trim(trailing ' ' from owner) = '" + RoutineIfx.EscapeLiteral(schemaName) + "' \n" +
                            "    and trim(trailing ' ' from nvl(specificname, procname)) = '" + RoutineIfx.EscapeLiteral(uniqueName) + "' \n";
 
            return GetSQLCommand(GetSQLDetails(filter));

        }

        /// <summary>
        /// Inputs are checked, but the condition below is always false, so the result is just the
        /// column layout with no rows.
        /// </summary>
        public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError, "ArgumentException: GetTableFunctionColumns");
				VsaiDB2Trace.FncData(0xD7, 0x1, "ArgumentException: GetTableFunctionColumns" );
                throw new ArgumentException("GetTableFunctionColumns");

            }

            string filter = " 0 = 1";
  
            return GetSQLCommand(GetSQLDetails(filter));
        }

        /// <summary>
        /// Adds CLASS, JAR_ID and REMARKS only when the base table lacks them, and fills existing
        /// rows with empty strings so consumers never see DBNull in them.
        /// </summary>
        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            base.customizeVSDataTable(ref dt);
            
            // Adding column CLASS to dt;
            if( dt.Columns["CLASS"] == null )
            {
                dt.Columns.Add("CLASS");
                if (dt.Columns["CLASS"] != null)
                {			
                    foreach (DataRow dr in dt.Rows) 
                    {
                        dr["CLASS"] = "";
                    }
                }
            }
			
            // Adding column JAR_ID to dt;
            if( dt.Columns["JAR_ID"] == null )
            {
                dt.Columns.Add("JAR_ID");
                if (dt.Columns["JAR_ID"] != null)
                {			
                    foreach (DataRow dr in dt.Rows) 
                    {
                        dr["JAR_ID"] = "";
                    }
                }
            }
            
            // Adding column REMARKS to dt;
            if( dt.Columns["REMARKS"] == null )
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {			
                    foreach (DataRow dr in dt.Rows) 
                    {
                        dr["REMARKS"] = "";
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure a SOURCETYPE column is present, filled with empty strings, whether or not the
        /// query supplied it.
        /// </summary>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            base.customizeVSDataTableDetails(ref dt);
		
            // Adding column SOURCETYPE to dt;
            if( dt.Columns["SOURCETYPE"] == null )
            {
                dt.Columns.Add("SOURCETYPE");
                if (dt.Columns["SOURCETYPE"] != null)
                {			
                    foreach (DataRow dr in dt.Rows) 
                    {
                        dr["SOURCETYPE"] = "";
                    }
                }
            }			
			
        }
	}
}
