namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    using IBM.Data.DB2;
    using IBM.Data.Tools;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Provider;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;
    using System;
    using System.Data;

    /// <summary>
    /// User-defined function catalog queries and drop and run statements that read
    /// SYSIBM.SYSROUTINES and SYSIBM.SYSPARMS.
    /// </summary>
    public class FunctionZ : VSFuncDB2
    {
        public FunctionZ(VSConnection vsConnection) : base(vsConnection)
        {
            this.UIParamPropertiesInst = new UDFPARAMOS390Properties(base.VsConnectionInst);
        }

        public override void CreateUIParamPropertyInst()
        {
            this.UIParamPropertiesInst = new UDFPARAMOS390Properties(base.VsConnectionInst);
        }

        /// <summary>
        /// Doubles single quotes for use inside SQL string literals; null passes through as null.
        /// </summary>
        protected static string escapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // Here the source text is read from SYSVIEWS rows of type F; FunctionZv10 reads it
            // from SYSROUTINES.
            string filter = "SELECT TEXT FROM SYSIBM.SYSVIEWS WHERE TYPE='F' AND NAME ='" + escapeLiteral(uniqueName) + "' and CREATOR = '" + escapeLiteral(owner) + "'";
            return base.GetSQLCommand(filter);
        }

        public override VSCommand GetDbObject()
        {
            string customizedfilter = null;
            // With no filter set, customizedfilter stays null, and concatenating null adds
            // nothing, so every function is listed.
            if (base.Filter != null)
            {
                customizedfilter = base.Filter.GetFilterString("FUNCSCHEMA", "SPECIFICNAME");
            }
            // PARM_STYLE codes are mapped to names; both G and N map to DB2GENRL and any other
            // code gives NULL. PARM_COUNT includes the result columns, so two inputs and one
            // result column give 3.
            string query = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, FENCED, CONTAINS_SQL, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, NULLCALL, " +
                "CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END AS PARM_STYLE, " +
                "RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, " +
                "BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, " +
                "JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS " +
                "FROM (SELECT FF.SCHEMA AS FUNCSCHEMA, FF.NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS DEFINER, ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, " +
                "FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, CLASS, FF.JARSCHEMA AS JAR_SCHEMA, FF.JAR_ID, NULL_CALL AS NULLCALL, CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, " +
                "OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, " +
                "JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS " +
                "FROM SYSIBM.SYSROUTINES FF " +
                "LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON (FF.SCHEMA = OPTS.SCHEMA AND NAME = ROUTINENAME) " +
                "LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON (FF.JARSCHEMA = JJ.JARSCHEMA AND FF.JAR_ID = JJ.JAR_ID) where " +
                " ROUTINETYPE = 'F') AS TEMP " + customizedfilter + " ORDER BY FUNCNAME, FUNCSCHEMA";
            return base.GetSQLCommand(query);
        }

        public override VSCommand GetDbObjectDetails()
        {
            string customizedfilter = null;
            if (base.Filter != null)
            {
                customizedfilter = base.Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");
            }
            return base.GetSQLCommand(this.getSQLDetails(customizedfilter));
        }

        public override VSCommand GetFunctionDetails(string schemaName, string uniqueName)
        {
            string customizedfilter = null;
            if (base.Filter != null)
            {
                customizedfilter = base.Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");
            }
            // Trailing blanks are trimmed from the catalog values before they are compared. The
            // filter built just above is not used here.
            string filter = " where RTRIM(FUNCSCHEMA) = '" + escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "'";
            return base.GetSQLCommand(this.getSQLDetails(filter));
        }

        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if (((schemaName == null) || (schemaName.Length == 0)) || ((uniqueName == null) || (uniqueName.Length == 0)))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData(609, 1, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }
            // Dropping by specific name picks one overload without needing its signature.
            string dbbquery = "drop specific function ";
            string modulestr = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            string uniqueNameStr = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
            return base.GetSQLCommand(dbbquery + modulestr + "." + uniqueNameStr);
        }

        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }
            base.customizeVSDataTable(ref dt);
            // Adds PARM_STYLE as blank when the base table lacks it, so later code can always read
            // the column.
            if (dt.Columns["PARM_STYLE"] == null)
            {
                dt.Columns.Add("PARM_STYLE");
                if (dt.Columns["PARM_STYLE"] != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        row["PARM_STYLE"] = "";
                    }
                }
            }
        }

        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }
            base.customizeVSDataTableDetails(ref dt);
            // SOURCETYPE is defaulted to blank and CODEPAGE to 0 when missing, so every detail row
            // has both columns.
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
            if (dt.Columns["CODEPAGE"] == null)
            {
                dt.Columns.Add("CODEPAGE");
                if (dt.Columns["CODEPAGE"] != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        row["CODEPAGE"] = 0;
                    }
                }
            }
        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (((schemaName == null) || (schemaName.Length == 0)) || ((uniqueName == null) || (uniqueName.Length == 0)))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(610, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            string filter = " where RTRIM(FUNCSCHEMA) = '" + escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "'";
            return base.GetSQLCommand(this.getSQLDetails(filter));
        }

        private string getSQLDetails(string aFilter)
        {
            // A null filter becomes empty so every function parameter is returned.
            if (aFilter == null)
            {
                aFilter = "";
            }
            // Sorting by specific name and then ordinal keeps each overload's parameters together
            // and in declaration order.
            return ("SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, DATATYPEID, SOURCETYPEID, ORDINAL, ROWTYPE, LENGTH, SCALE, AS_LOCATOR, ENCODING_SCHEME FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, SOURCETYPEID, ROWTYPE, LENGTH, SCALE, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ORDINAL FROM SYSIBM.SYSPARMS WHERE ROUTINETYPE = 'F') AS TEMP " + aFilter + " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC");
        }

        public override VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName, string spName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceInfo);
            if (((schemaName == null) || (schemaName.Length == 0)) || ((specificName == null) || (specificName.Length == 0)))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceError, "ArgumentException: GetRunRoutineCmd");
                VsaiDB2Trace.FncData(608, 1, "ArgumentException: GetRunRoutineCmd");
                throw new ArgumentException("GetDeriveResultSetRoutineCmd");
            }
            VSCommand dbCommand = null;
            try
            {
                // The call text uses spName, but the specific name is what fixRunRtnCmd uses to
                // look up the parameters. Quotes are removed only after the call text is built, so
                // the call keeps the quoted name.
                dbCommand = base.VsConnectionInst.CreateCommand("Select " + schemaName + "." + spName + "(", CommandType.Text);
                schemaName = schemaName.Replace("\"", " ").Trim();
                specificName = specificName.Replace("\"", " ").Trim();
                base.fixRunRtnCmd(ref dbCommand, schemaName, specificName);
                // Scalar functions are run by selecting them from the one-row SYSDUMMY1 table.
                dbCommand.DbCommandInst.CommandText = dbCommand.DbCommandInst.CommandText + ") from SYSIBM.SYSDUMMY1";
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceError, "GetRunRoutineCmd failed:" + e.Message);
                VsaiDB2Trace.FncData(608, 2, e.StackTrace);
                throw new VSProviderException("GetRunRoutineCmd failed:", e);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceInfo);
            return dbCommand;
        }

        public override VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceInfo);
            if (((schemaName == null) || (schemaName.Length == 0)) || ((specificName == null) || (specificName.Length == 0)))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceError, "ArgumentException: GetRunRoutineCmd");
                VsaiDB2Trace.FncData(608, 3, "ArgumentException: GetRunRoutineCmd");
                throw new ArgumentException("GetDeriveResultSetRoutineCmd");
            }
            VSCommand dbCommand = null;
            try
            {
                // Unlike the overload above, the specific name is used as the called function
                // name, and quotes are left in place.
                dbCommand = base.VsConnectionInst.CreateCommand("Select " + schemaName + "." + specificName + "(", CommandType.Text);
                base.fixRunRtnCmd(ref dbCommand, schemaName, specificName);
                dbCommand.DbCommandInst.CommandText = dbCommand.DbCommandInst.CommandText + ") from SYSIBM.SYSDUMMY1";
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceError, "GetRunRoutineCmd failed:" + e.Message);
                VsaiDB2Trace.FncData(608, 4, e.StackTrace);
                throw new VSProviderException("GetRunRoutineCmd failed:", e);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROCEDURE).TraceInfo);
            return dbCommand;
        }

        public override string GetDropDDL(IFunction dbObject)
        {
            string sql = "DROP ";
            Function iDbObject = dbObject as Function;
            string stmtend = null;
            // When no statement separator is configured, @ is used.
            if (!UserSettingsUtil.getStatementSeparator(out stmtend))
            {
                stmtend = "@";
            }
            string db2SchemaName = iDbObject.SchemaName;
            if ((db2SchemaName != null) && (db2SchemaName.Trim().Length != 0))
            {
                // The dot is appended only when a schema is given, so a missing schema gives an
                // unqualified name.
                db2SchemaName = db2SchemaName + ".";
            }
            if ((iDbObject.m_specificName != null) && (iDbObject.m_specificName.Length != 0))
            {
                // A specific name is preferred because it identifies one overload; otherwise the
                // signature is needed to tell overloads apart.
                sql = sql + "SPECIFIC FUNCTION " + db2SchemaName + iDbObject.m_specificName + "\r\n";
            }
            else
            {
                sql = sql + "FUNCTION ";
                if ((iDbObject.SchemaName != null) && (iDbObject.SchemaName.Length != 0))
                {
                    sql = sql + iDbObject.SchemaName + ".";
                }
                sql = sql + iDbObject.SignatureForPrivilges + "\r\n";
            }
            sql = sql + stmtend + "\r\n";
            return sql;
        }
    }
}
