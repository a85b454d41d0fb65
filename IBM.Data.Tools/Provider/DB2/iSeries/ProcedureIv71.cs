/*
 * Supplies catalog queries, debugger hooks and CREATE PROCEDURE script generation for stored
 * procedures on an iSeries connection, building on ProcedureI. The list and detail queries read
 * QSYS2.SYSROUTINE and QSYS2.SYSPARMS and are wrapped as VSCommand objects through the base
 * GetSQLCommand. They are narrowed either by the user Filter, whose leading WHERE is rewritten to
 * AND, or by a schema plus specific name. GetCreateDDL gathers problems in the inherited
 * validationErrors field while it builds the script, then throws with the script attached if any
 * were found. The debug methods strip double quotes from names before handing them to DebugLaunch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class ProcedureIv71 : ProcedureI
    {
        private VSConnection vsConnection;
        public ProcedureIv71(VSConnection connection)
            : base(connection)
        {
            vsConnection = connection;
        }

        /// <summary>
        /// Answers true, so callers may identify procedures by specific name; the two-argument
        /// lookups below filter on SPECNAME.
        /// </summary>
        public override bool SupportsSpecificName()
        {
            return true;
        }

        /// <summary>
        /// Each double quote becomes a space and the result is trimmed, so "\"MYPROC\"" becomes
        /// "MYPROC", before the debugger decides whether its command is visible and enabled.
        /// </summary>
        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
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
            DebugLaunch.QueryStatusLaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, out visible, out enabled);
        }

        /// <summary>
        /// Cleans the names the same way as QueryStatusDebug so that the status check and the
        /// launch see identical identifiers.
        /// </summary>
        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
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

        /// <summary>
        /// Builds the DDL in a fixed order: signature, RESULT SETS, LANGUAGE SQL, SPECIFIC, WLM
        /// ENVIRONMENT, RUN OPTIONS, debug mode, then the SQL body and any grant/revoke statements.
        /// </summary>
        public override string GetCreateDDL(IProcedure dbObject)
        {
            // The inherited field is reset so that errors from an earlier call are not reported
            // again.
            validationErrors = "";
            StoredProcedure aProc = dbObject as StoredProcedure;
            DataConn aDataConn = aProc.Parent as DataConn;
            string schemaName = aProc.SchemaName;
            // The dot is added only to a non-blank schema, and the result is used only in the
            // SPECIFIC clause; schema "LIB1" with specific name "P1" gives " SPECIFIC LIB1.P1".
            if (schemaName != null && schemaName.Trim().Length > 0)
            {
                schemaName += ".";
            }
            if (!StringUtil.bIsStringValid(aProc.Name))
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }

            String outErrors = "";
            // Any problems the signature reports are added to validationErrors instead of stopping
            // generation, so the full script can still be built.
            string ColumnClause = aProc.GetSignature(aDataConn.VsConnInst, out outErrors);
            if ((outErrors != null) && (outErrors.Length > 0))
                validationErrors += outErrors;

            string script = "CREATE PROCEDURE " + ColumnClause + "\r\n";

            // A count of zero leaves out the clause.
            if (aProc.NumResultSets != 0)
            {
                script = script + " RESULT SETS " + aProc.NumResultSets.ToString() + "\r\n";
            }
            script = script + "LANGUAGE SQL\r\n";

            if (aProc.SpecificName != null && aProc.SpecificName.Trim().Length != 0)
            {
                script = script + " SPECIFIC " + schemaName + aProc.SpecificName + "\r\n";
            }

            if (aProc.OS390SetupObject != null && aProc.OS390SetupObject.OS390WLMEnv != null && aProc.OS390SetupObject.OS390WLMEnv.Trim().Length != 0)
            {
                script = script + "WLM ENVIRONMENT " + aProc.OS390SetupObject.OS390WLMEnv + "\r\n";
            }
            if (aProc.OS390SetupObject != null && aProc.OS390SetupObject.OS390RunTimeOptions != null && aProc.OS390SetupObject.OS390RunTimeOptions.Length != 0)
            {
                script = script + "RUN OPTIONS '" + aProc.OS390SetupObject.OS390RunTimeOptions + "'\r\n";
            }
            // Debug mode values other than the three listed add no clause.
            switch (aProc.DebugMode)
            {
                case RoutineCore.DebugModeOptions.ALLOW:
                    script = script + "ALLOW DEBUG MODE\r\n";
                    break;
                case RoutineCore.DebugModeOptions.DISABLE:
                    script = script + "DISABLE DEBUG MODE\r\n";
                    break;
                case RoutineCore.DebugModeOptions.DISALLOW:
                    script = script + "DISALLOW DEBUG MODE\r\n";
                    break;
            }
            script += aProc.SQLBody;
            string pStatement = generateGrantRevokeStatement_ForPrivileges(aDataConn, aProc);

            // The privilege statements follow the body and are closed with the statement
            // separator.
            if (StringUtil.bIsStringValid(pStatement))
            {
                Boolean bNeedSuppressError = false;
                // Scans the parameters and stops at the first one typed REAL or FLOAT, or whose
                // type is not in the connection's supported-type list (compared
                // case-insensitively). Finding one marks the grant statements for error
                // suppression.
                IEnumerator pEnu = aProc.ParamList.Keys.GetEnumerator();
                Parameter param = null;
                while (pEnu.MoveNext())
                {
                    param = (Parameter)aProc.ParamList[pEnu.Current];
                    if (param != null)
                    {
                        if (param.Dtype.Type.ToUpperInvariant().Equals("REAL") ||
                            param.Dtype.Type.ToUpperInvariant().Equals("FLOAT"))
                        {
                            bNeedSuppressError = true;
                            break;
                        }
                        else
                        {
                            List<string> dTypes = aDataConn.VsConnInst.GetSupportedDataTypes();
                            string[] allowedTypes = dTypes.ToArray();
                            Boolean bAlllowedType = false;
                            for (int i = 0; i < allowedTypes.Length; i++)
                            {
                                if (param.Dtype.Type.ToUpperInvariant().Equals(allowedTypes[i].ToString().ToUpperInvariant()))
                                { 
                                    bAlllowedType = true; 
                                }
                            }
                            if (!bAlllowedType)
                            {
                                bNeedSuppressError = true;
                                break;
                            }
                        }
                    }
                }
                if (bNeedSuppressError)
                {
                    // Without a specific name, the grant statements are wrapped in ScriptOptions
                    // comments that turn errors off and then on again, each part separated by the
                    // statement separator. With a specific name, they are appended as usual.
                    if (aProc.SpecificName == null || aProc.SpecificName.Trim().Length == 0)
                    {
                        script = script + "\r\n" + Core.StatementSeparator;
                        script += "\r\n-- <ScriptOptions errors= \"off\"/>";
                        script += pStatement;
                        script = script + "\r\n" + Core.StatementSeparator;
                        script += "\r\n-- <ScriptOptions errors= \"on\"/>";
                        script = script + "\r\n" + Core.StatementSeparator;
                    }
                    else
                    {
                        script += pStatement;
                        script = script + "\r\n" + Core.StatementSeparator;
                    }
                }
                else
                {
                    script += pStatement;
                    script = script + "\r\n" + Core.StatementSeparator;
                }
            }

            // Errors are traced, then thrown together with the finished script, so the caller
            // receives both the messages and the DDL built so far.
            if (validationErrors != null && validationErrors.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TP_DB2_LUW_SOURCE).TraceError, validationErrors);
                VsaiDB2Trace.FncData((int)DB2iProviderFunc.TP_DB2_LUW_SOURCE, 1, validationErrors);
                throw new VSCreateDDLException(validationErrors, script);                
            }
            return script;
        }

        public override VSCommand GetDbObject()
        {
            string filterStr = null;
            if (Filter != null)
            {
                // The filter is built on RTNSCHEMA and RTNNAME, the same columns used by the
                // details list.
                filterStr = Filter.GetFilterString("RTNSCHEMA", "RTNNAME");
            }
            // A filter starting with WHERE is turned into AND so it can follow the fixed WHERE
            // clause in getSQL; " WHERE RTNSCHEMA = 'A'" becomes "and RTNSCHEMA = 'A'".
            if (filterStr != null)
            {
                if (filterStr.TrimStart().StartsWith("where", StringComparison.InvariantCultureIgnoreCase))
                {
                    filterStr = "and" + filterStr.TrimStart(new char[0]).Substring("where".Length);
                }
            }

            return getSQL(filterStr);
        }

        /// <summary>
        /// Looks up one procedure by schema and specific name; both are trimmed on the catalog side
        /// with RTRIM and escaped here.
        /// </summary>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            string aFilter = "and RTRIM(RTNSCHEMA) = '" + EscapeLiteral(schemaName) + "' and RTRIM(SPECNAME) = '" + EscapeLiteral(uniqueName) + "' ";
            return getSQL(aFilter);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal; O'Brien
        /// becomes O''Brien. Null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The filter is placed between the fixed ROUTINE_TYPE condition and ORDER BY with no space
        /// added, which is why the filters built here end with a space. A null filter adds nothing
        /// to the text.
        /// </summary>
        private VSCommand getSQL(string aFilter)
        {
            // PARM_COUNT adds the IN, OUT and INOUT counts, LANGUAGE falls back to 'SQL' when no
            // external language is set, DATAACCESS is reduced to one letter, and VERSION is always
            // '0'.
            string SQL = "SELECT RTNSCHEMA as PROCSCHEMA," +
           "       RTNNAME as PROCNAME," +
           "       SPECNAME as SPECIFICNAME," +
           "       SPECSCHEMA as SPECIFICSCHEMA," +
           "       DEFINER as DEFINER," +
           "       IN_PARMS + OUT_PARMS + INOUT_PARMS as PARM_COUNT," +
           "       DETERMINE as DETERMINISTIC," +
           "       CASE WHEN EXTERNAL_LANGUAGE IS NULL THEN 'SQL' ELSE EXTERNAL_LANGUAGE END as LANGUAGE," +
           "        EXTERNAL_NAME as IMPLEMENTATION," +
           "       PARM_STYLE as PARM_STYLE," +
           "	CASE DATAACCESS WHEN 'NONE' THEN 'N' " +
           "		WHEN 'CONTAINS' THEN 'C' " +
           "		WHEN 'READS' THEN 'R' " +
           "		WHEN 'MODIFIES' THEN 'M' " +
           "	END as CONTAINS_SQL," +
           "       RESULTS as RESULT_SETS," +
           "       REMARKS as REMARKS, DEBUG_MODE as DEBUG_MODE, '0' as VERSION " +
           "  FROM QSYS2.SYSROUTINE " +
           " WHERE ROUTINE_TYPE = 'PROCEDURE' " + aFilter + "ORDER BY PROCNAME, PROCSCHEMA";
            return base.GetSQLCommand(SQL);
        }

        /// <summary>
        /// Applies the same WHERE-to-AND rewrite as GetDbObject so the user filter can follow the
        /// fixed condition in getSQLDetails.
        /// </summary>
        public override VSCommand GetDbObjectDetails()
        {
            string filterStr = null;
            if (Filter != null)
            {
                filterStr = Filter.GetFilterString("RTNSCHEMA", "RTNNAME");
            }
            if (filterStr != null)
            {
                if (filterStr.TrimStart().StartsWith("where", StringComparison.InvariantCultureIgnoreCase))
                {
                    filterStr = "and" + filterStr.TrimStart(new char[0]).Substring("where".Length);
                }
            }
            return base.GetSQLCommand(getSQLDetails(filterStr));
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Both names are required; an empty or null value is traced and then raised as an
            // ArgumentException.
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TP_DB2_ZOS_DETAILS).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(520, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Columns are qualified with PROC because the details query joins several catalog
            // tables.
            string aFilter = "and RTRIM(PROC.RTNSCHEMA) = '" + EscapeLiteral(schemaName) + "' and RTRIM(PROC.SPECNAME) = '" + EscapeLiteral(uniqueName) + "' ";

            return base.GetSQLCommand(getSQLDetails(aFilter));
        }

        /// <summary>
        /// Returns one row per parameter, sorted by specific name and then ordinal position. The
        /// left joins keep parameters that have no user-defined type or no matching
        /// SQLPROCEDURECOLS row.
        /// </summary>
        private string getSQLDetails(string aFilter)
        {
            if (aFilter == null)
            {
                aFilter = "";
            }

          // LENGTH takes the character maximum length and falls back to numeric precision for
          // non-character parameters. AS_LOCATOR is reduced to Y or N.
          string SQL = "SELECT RTNSCHEMA AS PROCSCHEMA," +
           "       RTNNAME AS PROCNAME," +
           "       PARM.SPECIFIC_NAME AS SPECIFICNAME, " +
           "       PARM.SPECIFIC_SCHEMA AS SPECIFICSCHEMA, " +
           "       PARAMETER_NAME AS PARMNAME, " +
           "       PARM.DATA_TYPE  AS TYPENAME, " +
          "       USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA," +
          "       DATA_TYPE_NAME AS UDTYPE," +
          "       SOURCE_TYPE AS SOURCETYPE," +
          "       TYPES.MAXIMUM_CARDINALITY AS ARRAY_LENGTH," +
          "       TYPES.LENGTH AS DATATYPE_LENGTH," +
          "       TYPES.NUMERIC_SCALE AS DATATYPE_SCALE," +
          "       PARM.IS_NULLABLE  AS NULLS" +
          "," +
          "       CAST(CASE WHEN PARM.CHARACTER_MAXIMUM_LENGTH IS NOT NULL THEN PARM.CHARACTER_MAXIMUM_LENGTH else PARM.NUMERIC_PRECISION END AS int) AS LENGTH," +
          "       PARM.NUMERIC_PRECISION AS  PRECISION," +
          "       CAST(PARM.NUMERIC_SCALE AS int) AS SCALE," +
          "       PARAMETER_MODE AS PARM_MODE," +
          "       CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END AS AS_LOCATOR," +
          "       PARM.CCSID AS CODEPAGE, " +
          "       PARM.ORDINAL_POSITION AS ORDINAL, " +
          "       SQLCOLS.DATA_TYPE AS ISBINARYDATA, " +
          "       CASE WHEN PROC.EXTERNAL_LANGUAGE IS NULL THEN 'SQL' ELSE PROC.EXTERNAL_LANGUAGE END AS LANGUAGE, DEBUG_MODE as DEBUG_MODE" +

          " FROM QSYS2.SYSPARMS PARM " +
          "	LEFT OUTER JOIN QSYS2.SYSROUTINE  PROC ON " +
          "		(PARM.SPECIFIC_SCHEMA = PROC.SPECSCHEMA " +
          "		AND PARM.SPECIFIC_NAME = PROC.SPECNAME)" +
          "	LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON " +
          "		(DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA " +
          "		AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)" +
          "	LEFT OUTER JOIN SYSIBM.SQLPROCEDURECOLS SQLCOLS ON " +
          "		(PARM.SPECIFIC_SCHEMA = SQLCOLS.PROCEDURE_SCHEM " +
          "		AND PARM.SPECIFIC_NAME = SQLCOLS.PROCEDURE_NAME " +
          "		AND PARM.PARAMETER_NAME = SQLCOLS.COLUMN_NAME) " +

          "WHERE ROUTINE_TYPE = 'PROCEDURE' " + aFilter + "ORDER BY SPECIFICNAME, ORDINAL ASC";
            return SQL;
        }

        /// <summary>
        /// The version argument is dropped, and the two-argument overload produces the command.
        /// </summary>
        public override VSCommand GetSourceSQL(string owner, string uniqueName, string version)
        {
            return GetSourceSQL(owner, uniqueName);
        }

        /// <summary>
        /// Lists the user-defined types that have a maximum cardinality, which are array types,
        /// limited to the source types named in the query and sorted by type name.
        /// </summary>
        public VSCommand GetDbArrayObjectDetails()
        {
            string SQL = " SELECT USER_DEFINED_TYPE_NAME AS NAME, USER_DEFINED_TYPE_SCHEMA AS SCHEMA, SOURCE_TYPE AS SOURCETYPE, LENGTH, NUMERIC_SCALE AS SCALE, MAXIMUM_CARDINALITY AS ARRAYLENGTH FROM QSYS2.SYSTYPES " +
            "WHERE  ( MAXIMUM_CARDINALITY IS NOT NULL ) AND ((SOURCE_TYPE = 'VARCHAR') " +
            " OR (SOURCE_TYPE = 'INTEGER') OR (SOURCE_TYPE = 'INT') OR (SOURCE_TYPE = 'DECIMAL') " +
            " OR (SOURCE_TYPE = 'BIGINT') OR (SOURCE_TYPE = 'CHARACTER') OR (SOURCE_TYPE = 'DATE') " +
            " OR (SOURCE_TYPE = 'DECFLOAT') OR (SOURCE_TYPE = 'DEC') OR (SOURCE_TYPE = 'DECIMAL') " +
            " OR (SOURCE_TYPE = 'FLOAT') OR (SOURCE_TYPE = 'DYNARRAY') OR (SOURCE_TYPE = 'GRAPHIC') " +
            " OR (SOURCE_TYPE = 'NUMERIC') OR (SOURCE_TYPE = 'NUM') OR (SOURCE_TYPE = 'SMALLINT') " +
            " OR (SOURCE_TYPE = 'TIME') OR (SOURCE_TYPE = 'TIMESTAMP') OR (SOURCE_TYPE = 'VARGRAPHIC') " +
            " OR (SOURCE_TYPE = 'REAL') OR (SOURCE_TYPE = 'DOUBLE') )" +
            " ORDER BY USER_DEFINED_TYPE_NAME ";
            return base.GetSQLCommand(SQL);
        }

        /// <summary>
        /// The parameter property object is built for this procedure handler and stored in the
        /// inherited UIParamPropertiesInst.
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new SPParamPropIv71(this);
        }
    }
}
