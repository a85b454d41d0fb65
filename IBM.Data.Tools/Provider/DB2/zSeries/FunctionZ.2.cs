/*
 * Builds the SQL text that lists user-defined functions and their parameters from the z/OS
 * catalog, fetches a function's source text, and produces drop and scalar call statements for one
 * function. Listing queries wrap a catalog select in a derived table named TEMP, so any filter
 * clause refers to the aliased column names, not the raw catalog columns. All parameter-detail
 * queries share one text builder and differ only in the WHERE clause they pass to it. Callers get
 * back a VSCommand from GetSQLCommand or from the connection, except the drop DDL, which is
 * returned as plain text.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	using System;
	using System.Data;

	using IBM.Data.Tools.Core;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.BravoZa;

	/// <summary>
	/// This class provides zSeries implementation of async and sync methods, for
	/// all data needed against a DB2 zSeries database for the Function Node.
	/// </summary>
	public class FunctionZ : VSFuncDB2
	{
		/// <summary>
		/// Default constructor requires VSConnection argument.
		/// </summary>
		/// <param name="vsConnection">VSConnection argument.</param>
		public FunctionZ( VSConnection vsConnection ) : base( vsConnection )
		{
			// Every instance starts with a z/OS-specific parameter properties object tied to the
			// same connection the base class holds.
			UIParamPropertiesInst = new UDFPARAMOS390Properties( VsConnectionInst );
		}

		/// <summary>
		/// Creates the inst of param properties parameters.
		/// </summary>
		public override void CreateUIParamPropertyInst( )
		{
			// Replaces any existing parameter properties object with a fresh one of the same kind,
			// on the same connection.
			UIParamPropertiesInst = new UDFPARAMOS390Properties( VsConnectionInst );
		}

		/// <summary>
		/// DB2 for z/OS 9.1 specific implementation to construct the command text
		/// for getting the source code of a function.
		/// </summary>
		/// <param name="owner">Schema name for the Function.</param>
		/// <param name="uniqueName">Specific name of the Function.</param>
		/// <returns>Command for getting the source code.</returns>
		public override VSCommand GetSourceSQL( string owner, string uniqueName )
		{
			// Function text is read from SYSIBM.SYSVIEWS rows of TYPE 'F', matched on the specific
			// name and creator; quotes in both values are doubled first, so an owner of O'B
			// becomes 'O''B' in the literal.
			return GetSQLCommand(
				"SELECT TEXT " +
				"FROM SYSIBM.SYSVIEWS " +
				"WHERE TYPE='F' " +
                        "AND NAME ='" + EscapeLiteral( uniqueName ) + "' and CREATOR = '" + EscapeLiteral( owner ) + "'" );
		}

		
		/// <summary>
		/// Returns command for query to get the all the rows from the
		/// DB2 catalog that represent the user-defined functions.
		/// </summary>
		/// <returns>SQLCommand</returns>
		public override VSCommand GetDbObject( )
		{
			// With no Filter this stays null, and concatenating null adds nothing in C#, so the
			// query then lists every function.
			string filter = null;
			if ( Filter != null )
				filter = Filter.GetFilterString( "FUNCSCHEMA", "SPECIFICNAME" );

        // The inner select renames catalog columns to the names the explorer reads; PARM_COUNT
        // counts parameters plus result columns, so 2 parameters and 3 result columns give 5.
        // Style code D maps to DB2SQL, G and N to DB2GENRL, and any other code to null because the
        // CASE has no ELSE. The left outer joins keep functions that have no options or Java rows,
        // leaving those columns null. Rows come back sorted by function name, then schema.
        return GetSQLCommand("SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, " +
						"ORIGIN, TYPE, PARM_COUNT, FENCED, " +
						"CONTAINS_SQL, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, " +
						"NULLCALL, CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' " +
			"WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END AS PARM_STYLE, " +
						"RESULT_COLS, REMARKS, " +
						"COLLID, WLM_ENVIRONMENT, " +
						"BUILDSCHEMA, BUILDNAME, BUILDOWNER, " +
						"PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, " +
						"BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS " +
												"FROM (SELECT FF.SCHEMA AS FUNCSCHEMA, " +
						"FF.NAME AS FUNCNAME, SPECIFICNAME, " +
						"CREATEDBY AS DEFINER, " +
						"ORIGIN, " +
						"FUNCTION_TYPE AS TYPE, " +
						"PARM_COUNT + RESULT_COLS AS PARM_COUNT, " +
						"FENCED, " +
						"SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, " +
						"CLASS, " +
						"FF.JARSCHEMA AS JAR_SCHEMA, FF.JAR_ID, " +
						"NULL_CALL AS NULLCALL, " +
						"CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, " +
						"RESULT_COLS, REMARKS, " +
						"COLLID, WLM_ENVIRONMENT, " +
						"OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, " +
						"PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, " +
						"OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, " +
						"JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, " +
						"JJ.BIND_OPTS AS JBIND_OPTS " +
						"FROM SYSIBM.SYSROUTINES FF LEFT OUTER JOIN " +
						"SYSIBM.SYSROUTINES_OPTS OPTS " +
						"ON (FF.SCHEMA = OPTS.SCHEMA AND " +
						"NAME = ROUTINENAME) LEFT OUTER JOIN " +
						"SYSIBM.SYSJAVAOPTS JJ ON (FF.JARSCHEMA = JJ.JARSCHEMA " +
						"AND FF.JAR_ID = JJ.JAR_ID) " +
						"where  ROUTINETYPE = 'F') AS TEMP " + filter + 
						" ORDER BY FUNCNAME, FUNCSCHEMA" );
		}

		/// <summary>
		/// Get DB2 dbobject details for Functions.
		/// </summary>
		/// <returns>SQLCommand</returns>
		public override VSCommand GetDbObjectDetails( )
		{
			// Unlike the list query, this filter matches on schema and function name rather than
			// specific name.
			string filter = null;
			if ( Filter != null )
				filter = Filter.GetFilterString( "FUNCSCHEMA", "FUNCNAME" );

			return GetSQLCommand( FuncDetailsString( filter ) );
		}

		/// <summary>
		/// Get DB2 Function Details.
		/// </summary>
		/// <param name="schemaName">Schema name of the function</param>
		/// <param name="uniqueName">UniqueName name of the function</param>
		/// <returns></returns>
		public override VSCommand GetFunctionDetails( string schemaName, string uniqueName )
		{
			string filter = null;
			if ( Filter != null )
				filter = Filter.GetFilterString( "FUNCSCHEMA", "FUNCNAME" );

			// This exact-match clause replaces whatever the Filter produced. RTRIM drops trailing
			// blanks from the catalog values, so a blank-padded catalog name still equals the
			// caller's unpadded value.
			filter = " where RTRIM(FUNCSCHEMA) = '" + 
				EscapeLiteral( schemaName ) + "' and RTRIM(SPECIFICNAME) = '" +
				EscapeLiteral( uniqueName ) + "'";

			return GetSQLCommand( FuncDetailsString( filter ) );
		}

		/// <summary>
		/// Returns a sql command object used to drop function in DB2.
		/// </summary>
		/// <param name="schemaName">Name of schema containg Function.</param>
		/// <param name="uniqueName">Name of function to drop.</param>
		/// <returns>A SQL command object used to drop function in DB2.</returns>
		public override VSCommand GetDbObjectDrop( string schemaName, string uniqueName )
		{
			// Null or empty names are rejected before any SQL is built, and the error is traced
			// before the exception is thrown.
			if ( schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(
					VSComponent.MSG ).TraceError, "ArgumentException: GetDbObjectDrop" );
				throw new ArgumentException( "GetDbObjectDrop" );
			}

			// Dropping by specific name targets one function even when several share the same
			// function name.
			string ddl = "drop specific function ";
		
			// Both parts go through the same identifier formatter and are joined with a dot,
			// giving text of the form drop specific function SCHEMA.NAME.
			string formattedName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName); 
			string tableFormattedName = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
			return GetSQLCommand(ddl + formattedName + "." + tableFormattedName);
		}

		/// <summary>
		/// Customize DataTable for the Function declaration.
		/// </summary>
		/// <param name="dt">DataTable to customize.</param>
		protected override void customizeVSDataTable( ref DataTable dt )
		{
			// After the base class has shaped the table, a PARM_STYLE column is added when it is
			// missing, and each existing row gets an empty string so code that reads the column
			// always finds a value.
			if ( dt == null )
				throw new ArgumentException("customizeVSDataTable");

			base.customizeVSDataTable(ref dt);

			if ( dt.Columns["PARM_STYLE"] == null )
			{
				dt.Columns.Add( "PARM_STYLE" );
				if ( dt.Columns["PARM_STYLE"] != null )
				{
					foreach ( DataRow dr in dt.Rows )
					{
						dr["PARM_STYLE"] = "";
					}
				}
			}
		}

		/// <summary>
		/// Adds SOURCETYPE and CODEPAGE columns when the base class left them out, so the details
		/// table always has both. A column added by name alone is of type string, so the 0 written
		/// into CODEPAGE is stored as "0".
		/// </summary>
		protected override void customizeVSDataTableDetails( ref System.Data.DataTable dt )
		{
			if ( dt == null )
				throw new ArgumentException( "customizeVSDataTable" );

			base.customizeVSDataTableDetails( ref dt );

			if ( dt.Columns["SOURCETYPE"] == null )
			{
				dt.Columns.Add( "SOURCETYPE" );
				if ( dt.Columns["SOURCETYPE"] != null )
				{
					foreach ( DataRow dr in dt.Rows )
					{
						dr["SOURCETYPE"] = "";
					}
				}
			}

			if ( dt.Columns["CODEPAGE"] == null )
			{
				dt.Columns.Add( "CODEPAGE" );

				if ( dt.Columns["CODEPAGE"] != null )
				{
					foreach ( DataRow dr in dt.Rows )
					{
						dr["CODEPAGE"] = 0;
					}
				}
			}
		}

		/// <summary>
		/// Returns a sql command object used to get function properties information
		/// </summary>
		/// <param name="schemaName">schemaName of the function.</param>
		/// <param name="uniqueName">uniqueName of function.</param>
		/// <returns>VSCommand</returns>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Same query as GetFunctionDetails, but empty or null names are refused first; the
			// trace goes to the DERIVED switch rather than MSG.
			if ( schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(
					VSComponent.DERIVED).TraceError, "ArgumentException: GetDbObjectDetails" );
				throw new ArgumentException( "GetDbObjectDetails" );
			}
			string filter;
			filter = " where RTRIM(FUNCSCHEMA) = '" + 
				EscapeLiteral( schemaName ) + "' and RTRIM(SPECIFICNAME) = '" +
				EscapeLiteral( uniqueName ) + "'";

			return GetSQLCommand( FuncDetailsString( filter ) );			
		}

		/// <summary>
		/// Gets the DB2 for z/OS implementation for the SQL function
		///	that gets the details of the function given the schemaname and uniqueName of the
		///	function.
		/// </summary>
		/// <param name="filter">Filter to be applied to the description.</param>
		/// <returns>Returns a string that contains the DB2 for z/OS
		///	sql command text of the query for function details.</returns>
		private string FuncDetailsString( string filter )
		{
			// A null filter becomes empty, so the query then returns parameters of every function.
			// Sorting by specific name and then ordinal keeps each function's parameters together
			// and in their declared order. The catalog's LOCATOR column is exposed as AS_LOCATOR.
			if ( filter == null )
				filter = "";
            return "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, " +
                "PARMNAME, TYPENAME, UDSCHEMA, " +
                "DATATYPEID, SOURCETYPEID, ORDINAL, " +
                "ROWTYPE, LENGTH, SCALE, AS_LOCATOR, " +
                "ENCODING_SCHEME " +
                "FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, " +
                "SPECIFICNAME, PARMNAME, TYPENAME, " +
                "TYPESCHEMA AS UDSCHEMA, DATATYPEID, " +
                "SOURCETYPEID, ROWTYPE, LENGTH, " +
                "SCALE, LOCATOR AS AS_LOCATOR, " +
                "ENCODING_SCHEME, ORDINAL FROM " +
                "SYSIBM.SYSPARMS WHERE ROUTINETYPE = 'F') AS TEMP " +
                filter +
                " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC";
        }

		/// <summary>
		/// Doubles single quotes so that a value can be placed inside a SQL string literal.
		/// </summary>
		/// <param name="value">Value to escape.</param>
		/// <returns>The escaped value, or null if the value is null.</returns>
		private static string EscapeLiteral( string value )
		{
			// A value of O'Neil comes back as O''Neil; null stays null.
			return value == null ? null : value.Replace( "'", "''" );
		}

		
		/// <summary>
		/// Returns a DbCommand object used to execute the given scalar function
		/// identifying the input parameters by variable nmane. The identification 
		/// of the UDF is through the schemaName and specificName.
		/// </summary>
		/// <param name="schemaName">Schema name of the owning UDT.</param>
		/// <param name="specificName">Specific name of the UDF.</param>
		/// <param name="spName">Name of the UDF used in the call.</param>
		/// <returns>VSCommand containing the DbCommand text.</returns>
		public override VSCommand GetRunRoutineCmdScalarUDF( string schemaName, string specificName, string spName )
		{
			// Argument checks run before the try block, so an ArgumentException reaches the caller
			// directly and is not wrapped.
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(
				VSComponent.MSG ).TraceInfo );
			if ( schemaName == null || schemaName.Length == 0 || specificName == null || specificName.Length == 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(
					VSComponent.MSG ).TraceError, "ArgumentException: GetRunRoutineCmd" );
				throw new ArgumentException( "GetDeriveResultSetRoutineCmd" );
			}

			VSCommand runCmd = null;                    
			try
			{
				// Text starts as Select SCHEMA.NAME( using the call name spName; fixRunRtnCmd then
				// receives the command, schema and specific name. The appended from
				// SYSIBM.SYSDUMMY1 evaluates the scalar call over that one-row catalog table,
				// giving one result row.
				runCmd = VsConnectionInst.CreateCommand( "Select " + schemaName + "." + spName + "(", CommandType.Text );                            
				fixRunRtnCmd( ref runCmd, schemaName, specificName );
				// The remaining ')' is not fixed in the above function call since this is implementation
				// specific to DB2 for z/OS. 
				runCmd.DbCommandInst.CommandText += ") from SYSIBM.SYSDUMMY1";
			}
			catch ( Exception e ) 
			{
				// Any failure while building the command is traced and rethrown as
				// VSProviderException, with the original exception kept as its inner exception.
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(
					VSComponent.MSG ).TraceError, "GetRunRoutineCmd failed:" + e.Message );
				throw new VSProviderException( "GetRunRoutineCmd failed:", e );
			}
			VSTrace.ExitIf( VSTrace.GetTraceSwitch(
				VSComponent.MSG ).TraceInfo );
			return runCmd;
		}

		/// <summary>
		/// Returns a DbCommand object used to execute the given scalar function
		/// identifying the input parameters by position. The identification 
		/// of the UDF is through the schemaName and specificName.
		/// </summary>
		/// <param name="schemaName">Schema name of the owning UDT.</param>
		/// <param name="specificName">Specific name of the UDF.</param>
		/// <returns>VSCommand containing the DbCommand text.</returns>
		public override VSCommand GetRunRoutineCmdScalarUDF( string schemaName, string specificName )
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(
				VSComponent.MSG ).TraceInfo );
			if ( schemaName == null || schemaName.Length == 0 || specificName == null || specificName.Length == 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(
					VSComponent.MSG ).TraceError, "ArgumentException: GetRunRoutineCmd" );
				throw new ArgumentException( "GetDeriveResultSetRoutineCmd" );
			}

			VSCommand runCmd = null;                    
			try
			{
				// This overload puts the specific name in the call text as well, so for schema S
				// and specific name F1 the text begins Select S.F1( before parameters are
				// appended.
				runCmd = VsConnectionInst.CreateCommand( "Select " + schemaName + "." + specificName + "(", CommandType.Text );                            
				fixRunRtnCmd( ref runCmd, schemaName, specificName );
				// The remaining ')' is not fixed in the above function call since this is implementation
				// specific to DB2 for z/OS. 
				runCmd.DbCommandInst.CommandText += ") from SYSIBM.SYSDUMMY1";
			}
			catch ( Exception e ) 
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(
					VSComponent.MSG ).TraceError, "GetRunRoutineCmd failed:" + e.Message );
				throw new VSProviderException( "GetRunRoutineCmd failed:", e );
			}
			VSTrace.ExitIf( VSTrace.GetTraceSwitch(
				VSComponent.MSG ).TraceInfo );
			return runCmd;
		}

		/// <summary>
		/// Gets the SQL DDL command for dropping the specified Function
		/// </summary>
		/// <param name="dbObject">Function object</param>
		/// <returns>SQL DDL command for dropping the Function object</returns>
		public override string GetDropDDL(IBM.Data.Tools.BravoZa.IFunction dbObject)
		{	
			// Returns DDL text rather than a command, ending with a line that holds only the @
			// symbol. For owner S and specific name F1 the result is DROP SPECIFIC FUNCTION S.F1
			// followed by a line with @, each line ending in CRLF.
			const string passThruSymbol = "@"; 
			string dropDDL = "DROP "; 
			string ownerToken; 
			IBM.Data.Tools.BravoZa.DB2Function function = dbObject as IBM.Data.Tools.BravoZa.DB2Function;
			string owner = function.GetSchemaName(); 
            string uniqueName = function.SpecificName;

			// An owner that is null or only blanks is used as is, with no dot added; otherwise it
			// becomes the qualifier, as in S. before the name.
			if (owner == null || owner.Trim().Length == 0)
			{
                ownerToken = owner;
			}
			else
			{
				ownerToken = owner + "."; 
			}

			// The specific name is preferred because it picks out one function; without it the
			// drop falls back to the plain function name.
			if (uniqueName != null && uniqueName.Length != 0)
			{
				dropDDL += ("SPECIFIC FUNCTION "); 
				dropDDL += (ownerToken + uniqueName + "\r\n");	
			}
			else
			{
				dropDDL += ("FUNCTION "); 
				// In the fallback the schema prefix is added only when GetSchemaName returns a
				// non-empty value, so DROP FUNCTION NAME is produced when there is none.
				if (function.GetSchemaName() != null && function.GetSchemaName().Length != 0)
				{
                    dropDDL += (function.GetSchemaName() + ".");
				}
				dropDDL += (function.GetName() + "\r\n");
			}

			dropDDL += (passThruSymbol + "\r\n");
			return dropDDL; 
		}
	}
}
