/*
 * Builds the CREATE PROCEDURE script for a procedure object and supplies the catalog queries that
 * list procedures and their parameters on this server. GetCreateDDL adds clauses in a fixed order
 * and collects problems in the inherited validationErrors string. If any were found, it throws
 * instead of returning. Each GetDbObject and GetDbObjectDetails overload turns either the current
 * Filter or an explicit schema and specific name into an extra AND clause. It then hands that
 * clause to a private builder, which appends it after the fixed ROUTINE_TYPE condition. Debug
 * status and launch are passed to DebugLaunch along with this object.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ToolsException;
using IBM.Data.Tools.Provider.DB2.Visual;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for ProcedureIv54.cs
	/// </summary>
	public class ProcedureIv54 : ProcedureI
	{
		#region constructors and destructors

		/// <summary>
		/// default constructor
		/// </summary>
		/// <param name="connection">
		/// IDBCConnection for this IVSDBProc
		/// </param>
		/// <returns>
		/// </returns>
		public ProcedureIv54(VSConnection connection) : base(connection){}

		#endregion constructors and destructors
		#region Member methods

		#region Properties implementation

		/// <summary>
		/// Always reports support for specific names, which GetCreateDDL emits as a SPECIFIC clause
		/// whenever one is set.
		/// </summary>
		public override bool SupportsSpecificName()
		{
			return true;
		}

		#endregion Properties implementation

		#region Data Perspective Routines

		/// <summary>
		/// The work is done entirely by DebugLaunch, which fills both out flags; nothing here
		/// changes them.
		/// </summary>
		public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled) 
		{ 
			DebugLaunch.QueryStatusLaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, out visible, out enabled);				
		}

		/// <summary>
		/// Passes DebugLaunch the same three identifiers that QueryStatusDebug uses.
		/// </summary>
		public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName) 
		{ 
			DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName); 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dbObject"></param>
		/// <returns></returns>
		public override string GetCreateDDL(IProcedure dbObject)
		{
			// Cleared first because every check below appends to it, and a non-empty value at the
			// end makes the method throw rather than return.
			validationErrors = "";

			Procedure proc = dbObject as Procedure;
			// The procedure's parent is expected to be a DataConn; its VsConnInst serves both name
			// qualification and the list of supported data types.
			DataConn dataConn = (proc.Parent as DataConn);
			string specificSchema = proc.GetSpecificSchema();

			// Qualify the specific name with its schema if one is present
			if (specificSchema != null && specificSchema.Trim().Length != 0)
			{
				// Example: schema MYLIB becomes "MYLIB." so the SPECIFIC clause reads MYLIB.name;
				// a null or blank schema stays as it is.
				specificSchema += ".";
			}

			// The procedure must have a name
			if (!StringUtil.IsInitialized(proc.Name))
			{
				// A missing name does not stop the build; the message is recorded and the
				// exception is raised only after the whole script is assembled.
				validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
			}
			
			string sqlTemp = "";
			string grantRevokeStatementSQL = "";

			//Now create the SQL statement used to create a procedure of the 
			//specified form
			string createDDL = "CREATE PROCEDURE " + proc.GetUniqueName(dataConn.VsConnInst, out sqlTemp) + "\r\n";

			// GetUniqueName reports its own problems through sqlTemp, and any text there joins the
			// other validation messages.
			if (sqlTemp != null && sqlTemp.Length != 0)
			{
				validationErrors += sqlTemp;
			}

			//Does the procedure return result sets?
			if (proc.ResultSetsNum != 0)
			{
				// Zero omits the clause; a value of 2 yields " RESULT SETS 2".
				createDDL += " RESULT SETS " + proc.ResultSetsNum.ToString() + "\r\n";
			}

			// This clause is fixed and does not depend on any property of proc.
			createDDL += "LANGUAGE SQL\r\n";

			// Append the specific name if one is specified.
			if ((proc.GetSpecificName() != null) && (proc.GetSpecificName().Trim().Length > 0))
			{
				createDDL += " SPECIFIC " + specificSchema + proc.GetSpecificName() + "\r\n";
			}

			//Add WLM specific options
			if (proc.WLMSpec != null)
			{
				// Only a non-blank WLM name produces the clause; a null WLMSpec or a blank name
				// adds nothing.
				if (proc.WLMSpec.GetWLMName() != null && proc.WLMSpec.GetWLMName().Trim().Length != 0)
					createDDL += "WLM ENVIRONMENT " + proc.WLMSpec.GetWLMName() + "\r\n";
			}

			//Add the RUN OPTIONS statement for the procedure
			if (proc.CommitControl != null && proc.CommitControl.RunOptions != null && proc.CommitControl.RunOptions.Length > 0)
				createDDL += "RUN OPTIONS '" + proc.CommitControl.RunOptions + "'\r\n";

			// A DebugMode value other than the three listed adds no debug clause.
			switch (proc.DebugMode)
			{
				case Procedure.DebugModeOptions.Allow:
					createDDL += "ALLOW DEBUG MODE\r\n";
					break;
				case Procedure.DebugModeOptions.Disable:
					createDDL += "DISABLE DEBUG MODE\r\n";
					break;
				case Procedure.DebugModeOptions.Disallow:
					createDDL += "DISALLOW DEBUG MODE\r\n";
					break;
			}

			//Now add in the body of the procedure
			createDDL += proc.SourceCode;
			// If this result is uninitialized, all of the separator and script-option handling
			// below is skipped, and the script ends with the body and no trailing separator.
			grantRevokeStatementSQL = generateGrantRevokeStatement_ForPrivileges(dataConn, proc);

			if (StringUtil.IsInitialized(grantRevokeStatementSQL))
			{
				// Look for parameters of approximate numeric or unsupported data types
				bool createOption = false;
				// createOption becomes true at the first parameter whose type is REAL or FLOAT, or
				// whose upper-cased type name matches none of the connection's supported data
				// types upper-cased.
				foreach (object key in proc.Parameters.Keys)
				{
					ProcedureParameter parameter = proc.Parameters[key] as ProcedureParameter;

					// Entries that are not ProcedureParameter objects are skipped.
					if (parameter == null) 
					{
						continue;
					}

					string typeName = parameter.ParameterDataType.Name.ToUpper();
					if (typeName.Equals("REAL") || typeName.Equals("FLOAT"))
					{
						createOption = true;
						break;
					}

					bool acceptableDataType = false;
					string[] dataTypes = dataConn.VsConnInst.GetSupportedDataTypes().ToArray();

					for (int i = 0; i < dataTypes.Length; i++)
					{
						if (typeName.Equals(dataTypes[i].ToString().ToUpper()))
						{
							acceptableDataType = true;
						}
					}

					if (!acceptableDataType)
					{
						createOption = true;
						break;
					}
				}

				// The grants go straight after the body when no such parameter was found or when a
				// specific name is set. Otherwise the body is closed with a separator, and the
				// grants are wrapped between ScriptOptions markers that turn errors off and then
				// back on, each marker in its own separated statement.
				if (!createOption || (proc.GetSpecificName() != null && proc.GetSpecificName().Trim().Length != 0))
				{
					createDDL += grantRevokeStatementSQL;
					createDDL += "\r\n" + Core.StatementSeparator;
				}
				else
				{
					createDDL += "\r\n" + Core.StatementSeparator;
					createDDL += "\r\n-- <ScriptOptions errors= \"off\"/>";
					createDDL += grantRevokeStatementSQL;
					createDDL += "\r\n" + Core.StatementSeparator;
					createDDL += "\r\n-- <ScriptOptions errors= \"on\"/>";
					createDDL += "\r\n" + Core.StatementSeparator;
				}
			}
			// The exception carries both the messages and the DDL built so far, so the caller
			// still receives the script text.
			if (validationErrors != null)
			{
				if (!(validationErrors.Length == 0))
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSC_DC_ARTIFACT_COMPONENT).TraceError, validationErrors);
					VSCreateDDLException createException = new VSCreateDDLException(validationErrors, createDDL);
					throw createException;
				}
			}
			return createDDL;
		}

		#region Impalac interfaces
		/// <summary>
		/// The filter is rendered against RTNSCHEMA and SPECNAME; with no Filter the expression
		/// stays null and every procedure is listed.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			string expression = null;
			if (this.Filter != null)
			{
				expression = this.Filter.GetFilterString("RTNSCHEMA","RTNNAME");
			}
			//- Expression starts with the "where", remove it as we shouldn't display it on the generated sql
			if (expression != null)
			{
				if (expression.TrimStart().StartsWith("where", StringComparison.InvariantCultureIgnoreCase))
				{
					// The base query already contains WHERE, so a leading where becomes and,
					// matched without regard to case. Example: " WHERE RTNSCHEMA = 'A'" trims to
					// "WHERE RTNSCHEMA = 'A'" and becomes "and RTNSCHEMA = 'A'".
					expression = "and" + expression.TrimStart().Substring("where".Length);
				}
			}

			//Final SQL (assembled from required columns and expression)
			return GetDbObject(expression);
		}
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			// RTRIM strips trailing blanks from the catalog values before the exact comparison,
			// and the closing space keeps the criteria from running into ORDER BY.
			string criteria = @"and RTRIM(RTNSCHEMA) = '" + EscapeLiteral(schemaName) + @"' and RTRIM(SPECNAME) = '" + EscapeLiteral(uniqueName) +
				@"' ";

			//Build the SQL
			return GetDbObject(criteria);
		}
		/// <summary>
		/// A null criteria concatenates as empty, which gives the unfiltered list. PARM_COUNT sums
		/// the three parameter counts, LANGUAGE reads SQL where EXTERNAL_LANGUAGE is null,
		/// DATAACCESS maps to N, C, R or M, and VERSION is the constant '0'.
		/// </summary>
		private VSCommand GetDbObject(String additionalCriteria)
		{
			//Final SQL (assembled from required columns and expression)
			return GetSQLCommand(
				@"SELECT RTNSCHEMA as PROCSCHEMA, RTNNAME as PROCNAME, SPECNAME as SPECIFICNAME, " +
				@"SPECSCHEMA as SPECIFICSCHEMA, DEFINER as DEFINER, " + 
				@"IN_PARMS + OUT_PARMS + INOUT_PARMS as PARM_COUNT, DETERMINE as DETERMINISTIC, " +
				@"CASE WHEN EXTERNAL_LANGUAGE IS NULL THEN 'SQL' ELSE EXTERNAL_LANGUAGE END as LANGUAGE, EXTERNAL_NAME as IMPLEMENTATION, " +
				@"PARM_STYLE as PARM_STYLE, CASE DATAACCESS WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' " +
				@"WHEN 'MODIFIES' THEN 'M' END as CONTAINS_SQL, RESULTS as RESULT_SETS, " +
				@"REMARKS as REMARKS, DEBUG_MODE as DEBUG_MODE, " +
				@"'0' as VERSION " +
				@"FROM QSYS2.SYSROUTINE WHERE ROUTINE_TYPE = 'PROCEDURE' " +
				additionalCriteria + 
				@"ORDER BY PROCNAME, PROCSCHEMA");
		}
		public override VSCommand GetDbObjectDetails()
		{
			string expression = null;
			if (this.Filter != null)
			{
				// As in GetDbObject, the filter here is rendered against RTNNAME.
				expression = this.Filter.GetFilterString("RTNSCHEMA", "RTNNAME");

			}
			//- Expression starts with the "where", remove it as we shouldn't display it on the generated sql
			if (expression != null)
			{
				if (expression.TrimStart().StartsWith("where", StringComparison.InvariantCultureIgnoreCase))
				{
					expression = "and" + expression.TrimStart().Substring("where".Length);
				}
			}
			return GetSQLCommand(OnGetDbObjectDetailsString(expression));
		}
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are required; a null or empty value is traced and rejected with
			// ArgumentException before any SQL is built.
			if (schemaName == null || schemaName.Length == 0 || 
				uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.VSC_DC_VISUAL_COMPONENT).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// The columns are qualified with the PROC alias that the details query gives to its
			// routine table.
			string criteria = @"and RTRIM(PROC.RTNSCHEMA) = '" + EscapeLiteral(schemaName) + @"' and RTRIM(PROC.SPECNAME) = '" + EscapeLiteral(uniqueName) +
				@"' ";
			return GetSQLCommand(OnGetDbObjectDetailsString(criteria));
		}
		/// <summary>
		/// Returns one row per parameter, driven by SYSPARMS. The LEFT OUTER joins to types and
		/// procedure columns keep a parameter even when no match exists. Rows are ordered by
		/// specific name, then ordinal, so each procedure's parameters arrive together in position
		/// order.
		/// </summary>
		private string OnGetDbObjectDetailsString(String additionalCriteria)
		{
			// Null becomes empty, so the fixed ROUTINE_TYPE condition runs directly into ORDER BY.
			if (additionalCriteria == null)
				additionalCriteria = "";
			//Procedure Details
			return @"SELECT RTNSCHEMA AS PROCSCHEMA, RTNNAME AS PROCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, PARM.SPECIFIC_SCHEMA AS SPECIFICSCHEMA, " +
				@"PARAMETER_NAME AS PARMNAME, PARM.DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, " +
				@"SOURCE_TYPE AS SOURCETYPE, PARM.IS_NULLABLE AS NULLS, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, PARM.NUMERIC_PRECISION AS PRECISION, " +
				@"PARM.NUMERIC_SCALE AS SCALE, PARAMETER_MODE AS PARM_MODE, CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END AS AS_LOCATOR, " +
				@"PARM.CCSID AS CODEPAGE, PARM.ORDINAL_POSITION AS ORDINAL, SQLCOLS.DATA_TYPE AS ISBINARYDATA, " +
				@"CASE WHEN PROC.EXTERNAL_LANGUAGE IS NULL THEN 'SQL' ELSE PROC.EXTERNAL_LANGUAGE END AS LANGUAGE, " + 
				@"DEBUG_MODE AS DEBUG_MODE " + 
				@"FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN QSYS2.SYSROUTINE  PROC ON (PARM.SPECIFIC_SCHEMA = PROC.SPECSCHEMA AND PARM.SPECIFIC_NAME = PROC.SPECNAME) " + 
				@"LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME) " +
				@"LEFT OUTER JOIN SYSIBM.SQLPROCEDURECOLS SQLCOLS ON (PARM.SPECIFIC_SCHEMA = SQLCOLS.PROCEDURE_SCHEM AND PARM.SPECIFIC_NAME = SQLCOLS.PROCEDURE_NAME " +
				@"AND PARM.PARAMETER_NAME = SQLCOLS.COLUMN_NAME) " +
				@"WHERE ROUTINE_TYPE = 'PROCEDURE' " +
				additionalCriteria + @"ORDER BY SPECIFICNAME, ORDINAL ASC";
		}

		/// <summary>
		/// Doubles single quotes so a value can be placed inside an SQL string literal
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			// Example: it's becomes it''s; null stays null and concatenates as empty.
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion Impalac interfaces

		/// <summary>
		/// GetSQLSource - gets VSCommand with SQL
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="uniqueName"></param>
		/// <param name="version"></param>
		/// <returns></returns>
		public override VSCommand GetSourceSQL(string owner, string uniqueName, string version)
		{
			// The version argument is ignored; the lookup uses only owner and unique name.
			return GetSourceSQL(owner, uniqueName);
		}
		#endregion Data Perspective Routines

		#endregion Member methods
	}
}
