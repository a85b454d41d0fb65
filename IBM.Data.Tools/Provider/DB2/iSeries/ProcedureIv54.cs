using System;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Stored procedure support for this server level: debugger launch, CREATE PROCEDURE with
	/// grants, and catalog queries for procedures and parameters.
	/// </summary>
	public class ProcedureIv54 : ProcedureI
	{

		public ProcedureIv54(VSConnection connection) : base(connection)
		{

		}
        #region Debugger APIs - iSeries V5R4
        /// <summary>
        /// Tells the debugger calls below to receive the procedure's specific name as well.
        /// </summary>
        public override bool SupportsSpecificName()
        {
            return true;
        }
        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            if (procedureName != null)
            {
                // Double quotes become spaces and the ends are trimmed, so "MYPROC" is passed as
                // MYPROC; a quote inside a name becomes a space.
                procedureName = procedureName.Replace("\"", " ").Trim();
            }
            if (procedureSchema != null)
            {
                procedureSchema = procedureSchema.Replace("\"", " ").Trim();
            }
            if (specificName != null)
            {
                specificName = specificName.Replace("\"", " ").Trim();
            }
            DebugLaunch.QueryStatusLaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, out visible, out enabled);

        }
        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
            // Same quote stripping as in QueryStatusDebug, so both calls see the same names.
            if (procedureName != null)
            {
                procedureName = procedureName.Replace("\"", " ").Trim();
            }
            if (procedureSchema != null)
            {
                procedureSchema = procedureSchema.Replace("\"", " ").Trim();
            }
            if (specificName != null)
            {
                specificName = specificName.Replace("\"", " ").Trim();
            }
            DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName);
        }
        #endregion

        #region ========== iSeries DDL Support ==========
        public override string GetCreateDDL(IProcedure dbObject)
		{
			// Reset on every call so messages from an earlier procedure are not carried over.
			validationErrors = "";
            StoredProcedure sp = dbObject as StoredProcedure;
            DataConn dbConn = sp.Parent as DataConn;

            string tmpSchema = sp.SchemaName;
            // The schema with a trailing dot is used only to qualify the SPECIFIC clause; a blank
            // schema is used as it stands.
            if(tmpSchema != null && tmpSchema.Trim().Length > 0)
            {
                tmpSchema = tmpSchema + ".";
            }

			if(StringUtil.bIsStringValid(sp.Name) == false)
				validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";

            string errStr = "";
            // Signature errors are added to the name check so all problems are reported together.
            string sSignature = sp.GetSignature(dbConn.VsConnInst, out errStr);

            if (errStr != null && errStr.Length > 0)
            {
                validationErrors = validationErrors + errStr;
            }

            string ret = "CREATE PROCEDURE "+sSignature+"\r\n";
            // RESULT SETS is written only for a non-zero count.
            if (sp.NumResultSets!=0)
            {
                ret += " RESULT SETS " + sp.NumResultSets + "\r\n";
            }
            ret += "LANGUAGE SQL\r\n";
            
            if(sp.SpecificName!=null&&sp.SpecificName.Trim().Length>0)
			{
                ret += " SPECIFIC " + tmpSchema + sp.SpecificName + "\r\n";
			}

            // WLM ENVIRONMENT and RUN OPTIONS are written only when the setup object holds a
            // non-empty value.
            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390WLMEnv != null && sp.OS390SetupObject.OS390WLMEnv.Trim().Length > 0)
            {
                ret += "WLM ENVIRONMENT " + sp.OS390SetupObject.OS390WLMEnv+"\r\n";
            }
            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390RunTimeOptions != null && sp.OS390SetupObject.OS390RunTimeOptions.Length > 0)
            {
                ret += "RUN OPTIONS '" + sp.OS390SetupObject.OS390RunTimeOptions+"'\r\n";
            }
            // Any other debug mode writes no clause.
            switch (sp.DebugMode)
            {
                case RoutineCore.DebugModeOptions.ALLOW:
                    ret += "ALLOW DEBUG MODE\r\n";
                    break;
                case RoutineCore.DebugModeOptions.DISALLOW:
                    ret += "DISALLOW DEBUG MODE\r\n";
                    break;
                case RoutineCore.DebugModeOptions.DISABLE:
                    ret += "DISABLE DEBUG MODE\r\n";
                    break;
                default:
                    break;
            }
            ret += sp.SQLBody;
			string grantGeneratedStmt = generateGrantRevokeStatement_ForPrivileges(dbConn, sp);
			if (StringUtil.bIsStringValid(grantGeneratedStmt))
			{

				// Grant statements may fail for some parameter types, so errors are switched off around them
				bool isUserDefinedPara = false;

				// The scan stops at the first parameter that is REAL, FLOAT or absent from the
				// connection's supported types; one such parameter decides the grant layout.
				foreach(object key in sp.ParamList.Keys)
				{
					Parameter aParam = (Parameter) sp.ParamList[key];
					if (aParam != null)
					{
						// REAL and FLOAT parameters are treated like unsupported types for the grant statement
						if(aParam.Dtype.Type.ToUpperInvariant().Equals("REAL") || aParam.Dtype.Type.ToUpperInvariant().Equals("FLOAT"))
						{
							isUserDefinedPara = true;
							break;
						}
						string[] supportedTypes = dbConn.VsConnInst.GetSupportedDataTypes().ToArray();
						bool found = false;
						for(int sTypesCount = 0; sTypesCount< supportedTypes.Length;sTypesCount++)
						{
							if (aParam.Dtype.Type.ToUpperInvariant().Equals(supportedTypes[sTypesCount].ToString().ToUpperInvariant()))
							{
								found = true;
							}
						}
						if(found == false)
						{
							isUserDefinedPara = true;
							break;
						}
					}//end if
				}//end foreach loop				
				if(isUserDefinedPara ==true)
				{
					// Without a specific name the grant is wrapped in script options that switch
					// errors off and back on, so a failing grant does not stop the rest of the
					// script.
					if (sp.SpecificName == null || sp.SpecificName.Trim().Length==0)
					{
						ret = ret + "\r\n" +IBM.Data.Tools.BravoZa.Core.StatementSeparator ;
						ret = ret + "\r\n-- <ScriptOptions errors= \"off\"/>";
						ret = ret + grantGeneratedStmt ; 
						ret = ret + "\r\n" +IBM.Data.Tools.BravoZa.Core.StatementSeparator ;
						ret = ret + "\r\n-- <ScriptOptions errors= \"on\"/>";
						ret = ret + "\r\n" +IBM.Data.Tools.BravoZa.Core.StatementSeparator ;
					}else
					{
						ret = ret + grantGeneratedStmt ;
                        ret = ret + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;				
					}
				}else
				{
					ret = ret + grantGeneratedStmt;  
                    ret = ret + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
				}

			}

			// The complete script, grants included, is thrown with the messages so the caller can
			// still show it.
			if (validationErrors != null && validationErrors.Length > 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.iSeriesComponent).TraceError,validationErrors);
                VsaiDB2Trace.FncData(519, 1, validationErrors);
				throw new VSCreateDDLException(validationErrors, ret);
			}

			return ret;
		}
        #endregion

        #region ========== iSeries SQL Handling ==========
        /// <summary>
		/// Product specific SQL to enumerate all the stored procedure objects in the system.
		/// </summary>
		/// <returns></returns>
		public override VSCommand GetDbObject()
		{
			string filter = null;
			if (Filter != null)
			{
				filter = Filter.GetFilterString("RTNSCHEMA", "RTNNAME");
			}
			// The base query already has a WHERE clause, so a leading "where" is swapped for
			// "and"; " where X" becomes "and X".
			if (filter != null && filter.TrimStart().StartsWith("where", StringComparison.InvariantCultureIgnoreCase))
			{
				filter = "and" + filter.TrimStart().Substring("where".Length);
			}
			return getSQL(filter);
		}

		/// <summary>
		/// Product specific SQL for a single stored procedure.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{

			// Both sides are right-trimmed so trailing blanks in catalog names do not stop a
			// match; quotes are doubled first.
			string filter = "and RTRIM(RTNSCHEMA) = '" + EscapeSqlLiteral(schemaName) + "' and RTRIM(SPECNAME) = '" + EscapeSqlLiteral(uniqueName) + "' ";

			return getSQL(filter);
		}

		/// <summary>
		/// Builds the query that lists the stored procedures.
		/// All columns must be defined as aliases if their column header are to contain CAPS letters.
		/// </summary>
		/// <param name="aFilter"></param>
		/// <returns></returns>
		private VSCommand getSQL(string aFilter)
		{

			// PARM_COUNT adds IN, OUT and INOUT counts; DATAACCESS is reduced to one letter (N, C,
			// R, M); a null external language is shown as SQL; VERSION is always '0'.
			string sqlDbObject =
				"SELECT " +
                "RTNSCHEMA as PROCSCHEMA, RTNNAME as PROCNAME, SPECNAME as SPECIFICNAME, SPECSCHEMA as SPECIFICSCHEMA, " +
                "DEFINER as DEFINER, IN_PARMS + OUT_PARMS + INOUT_PARMS as PARM_COUNT, " +
                "DETERMINE as DETERMINISTIC, CASE WHEN EXTERNAL_LANGUAGE IS NULL THEN 'SQL' ELSE EXTERNAL_LANGUAGE END as LANGUAGE, EXTERNAL_NAME as IMPLEMENTATION, " +
                "PARM_STYLE as PARM_STYLE, CASE DATAACCESS WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END as CONTAINS_SQL, " +
                "RESULTS as RESULT_SETS, REMARKS as REMARKS, DEBUG_MODE as DEBUG_MODE, '0' as VERSION " +
                "FROM QSYS2.SYSROUTINE " +
                "WHERE ROUTINE_TYPE = 'PROCEDURE' " +
                aFilter +
                "ORDER BY PROCNAME, PROCSCHEMA";

			return GetSQLCommand(sqlDbObject);
		}

		public override VSCommand GetDbObjectDetails()
		{
			string filter = null;
			if (Filter != null)
			{
				filter = Filter.GetFilterString("RTNSCHEMA", "RTNNAME");
			}
			// Same "where" to "and" rewrite as GetDbObject, so the filter can follow the fixed
			// WHERE clause.
			if (filter != null && filter.TrimStart().StartsWith("where", StringComparison.InvariantCultureIgnoreCase))
			{
				filter = "and" + filter.TrimStart().Substring("where".Length);
			}
			return base.GetSQLCommand(getSQLDetails(filter)); 
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError,"ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(520, 1, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			}
            // Columns are prefixed with PROC because several joined catalog tables have similar
            // names.
            string filter = "and RTRIM(PROC.RTNSCHEMA) = '" + EscapeSqlLiteral(schemaName) + "' and RTRIM(PROC.SPECNAME) = '" + EscapeSqlLiteral(uniqueName) + "' ";
            return base.GetSQLCommand(getSQLDetails(filter));

		}
       
		private string getSQLDetails(string aFilter)
		{
            // A null filter is treated as no filter.
            if (aFilter == null)
            {
                aFilter = "";
            }

			// One row per parameter; LENGTH is the character maximum length when present, else the
			// numeric precision, and rows are ordered by specific name, then parameter position.
			string sqlDbObject =
                "SELECT RTNSCHEMA AS PROCSCHEMA, RTNNAME AS PROCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, PARM.SPECIFIC_SCHEMA AS SPECIFICSCHEMA, " +
                "PARAMETER_NAME AS PARMNAME, PARM.DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, " +
                "SOURCE_TYPE AS SOURCETYPE, PARM.IS_NULLABLE AS NULLS, " +
                "CAST(CASE WHEN PARM.CHARACTER_MAXIMUM_LENGTH IS NOT NULL " +
                "THEN PARM.CHARACTER_MAXIMUM_LENGTH " +
                "else PARM.NUMERIC_PRECISION " +
                "END AS int) " +
                "AS LENGTH, " +
                "PARM.NUMERIC_PRECISION AS PRECISION, CAST(PARM.NUMERIC_SCALE AS int) AS SCALE, PARAMETER_MODE AS PARM_MODE, " +
                "CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END AS AS_LOCATOR, " +
                "PARM.CCSID AS CODEPAGE, PARM.ORDINAL_POSITION AS ORDINAL, " +
                "SQLCOLS.DATA_TYPE AS ISBINARYDATA, CASE WHEN PROC.EXTERNAL_LANGUAGE IS NULL THEN 'SQL' ELSE PROC.EXTERNAL_LANGUAGE END AS LANGUAGE, DEBUG_MODE AS DEBUG_MODE " +
                "FROM QSYS2.SYSPARMS PARM " +
                "LEFT OUTER JOIN QSYS2.SYSROUTINE  PROC " +
                "ON (PARM.SPECIFIC_SCHEMA = PROC.SPECSCHEMA AND PARM.SPECIFIC_NAME = PROC.SPECNAME) " +
                "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES " +
                "ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME) " +
                "LEFT OUTER JOIN SYSIBM.SQLPROCEDURECOLS SQLCOLS " +
                "ON (PARM.SPECIFIC_SCHEMA = SQLCOLS.PROCEDURE_SCHEM AND PARM.SPECIFIC_NAME = SQLCOLS.PROCEDURE_NAME AND PARM.PARAMETER_NAME = SQLCOLS.COLUMN_NAME) " +
                "WHERE ROUTINE_TYPE = 'PROCEDURE' " +
                aFilter +
                "ORDER BY SPECIFICNAME, ORDINAL ASC";
			return sqlDbObject;
		}

		public override VSCommand GetSourceSQL(string owner, string uniqueName, string version)
		{
			// The version argument is not used; source lookup depends only on owner and name.
			return( base.GetSourceSQL( owner, uniqueName));
		}

		private static string EscapeSqlLiteral(string value)
		{
			// Null passes through unchanged; any other value has each single quote doubled.
			return value == null ? null : value.Replace("'", "''");
		}
       #endregion
	}
}
