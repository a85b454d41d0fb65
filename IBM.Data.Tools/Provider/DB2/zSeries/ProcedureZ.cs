namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.Resources;

	using Microsoft.VisualStudio.Data;	
    using VsShell = Microsoft.VisualStudio.Shell;
    using VsShellInterop = Microsoft.VisualStudio.Shell.Interop;

    using IBM.Data.Tools.BravoZa;

    using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.db2vcxml;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for Procedure.
    /// </summary>
    public class ProcedureZ : VSProcDB2
	{
        #region Data Members

        /// <summary>
        /// Holds the cached result of the DEBUGGERLEVEL probe. It is a struct, so it starts as
        /// all-false/zero/null until CheckDebugLevel fills it.
        /// </summary>
        private DebuggerSupport m_debuggerSupport;

        /// <summary>
        /// Snapshot of one DEBUGGERLEVEL reply. The known flag separates "not yet asked" from a
        /// real rc of 0.
        /// </summary>
        private struct DebuggerSupport
        {
            public bool known;
            public int rc;
            public string platform;
            public string version;
            public string level;
            public string build;
        };

        #endregion

        #region Construction & Destruction

	    /// <summary>
        /// Construct a DB2 procedure provider instance
	    /// </summary>
        /// <param name="vsConnection">A VSConnection object.</param>
	    public ProcedureZ(VSConnection vsConnection) : base(vsConnection)
        {
            // Rows are named by the PROCNAME column of the queries below.
            this.NameColumnName = "PROCNAME";

            this.UIParamPropertiesInst = new SPPARAMOS390Properties(this.VsConnectionInst);
            
        }//constructor

        /// <summary>
        /// Create a new open storepproc paramater UI editor
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            this.UIParamPropertiesInst = new SPPARAMOS390Properties(this.VsConnectionInst);

        }//CreateUIParamPropertyInst

        #endregion

        #region Get DbObject

        /// <summary>
        /// Get db object by uniquename.
        /// </summary>
        /// <param name="schemaName">procedure schema</param>
        /// <param name="uniqueName">procedure server name</param>
        /// <returns>VSCommand object.</returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            // Single quotes in the names are doubled before they are embedded in the literal. For
            // example O'BRIEN becomes 'O''BRIEN'. RTRIM matches catalog values stored with
            // trailing blanks.
            string filter = " where RTRIM(PROCSCHEMA) = '" + escapeLiteral(schemaName) + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "'";
            return this.getSQL(filter);
        }// GetDbObject

        /// <summary>
        /// Retrieves the "last" SQL statement that the database object should
        /// execute when executed against the database.
        /// </summary>
        private VSCommand getSQL(string aFilter)
        {
            // The outer select reads from the derived table TEMP, so the filter and ORDER BY must
            // use the aliases PROCSCHEMA, PROCNAME and SPECIFICNAME, not the SYSROUTINES column
            // names.
            string sql =
                "SELECT PROCSCHEMA, " +
                "PROCNAME, " +
                "SPECIFICNAME, " +
                "DEFINER, " +
                "PARM_COUNT, " +
                "FENCED, " +
                "LANGUAGE, " +
                "IMPLEMENTATION, " +
                "CLASS, " +
                "JAR_SCHEMA, " +
                "JAR_ID, " +
                "PARM_STYLE, " +
                "CONTAINS_SQL, " +
                "PROGRAM_TYPE, " +
                "RESULT_SETS, " +
                "REMARKS, " +
                "COLLID, " +
                "WLM_ENVIRONMENT, " +
                "BUILDSCHEMA, " +
                "BUILDNAME, " +
                "BUILDOWNER, " +
                "PRECOMPILE_OPTS, " +
                "COMPILE_OPTS, " +
                "PRELINK_OPTS, " +
                "LINK_OPTS, " +
                "BIND_OPTS, " +
                "DEBUG_MODE, " +
                "SPECIFICSCHEMA, " +
                "JBUILDSCHEMA, " +
                "JBUILDNAME, " +
                "JBUILDOWNER, " +
                "JBIND_OPTS, " +
               "ASUTIME, " +
               "SQLDATAACCESS " +
                   ",EXTERNAL_SECURITY, STAYRESIDENT, RUNOPTS " +
                   "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, " +
                   "PP.NAME AS PROCNAME, " +
                   "SPECIFICNAME, " +
                   "PP.CREATEDBY AS DEFINER, " +
                   "PARM_COUNT, " +
                   "DETERMINISTIC, " +
                   "FENCED, " +
                   "LANGUAGE, " +
                   "EXTERNAL_NAME AS IMPLEMENTATION, " +
                   "CLASS, " +
                   "PP.JARSCHEMA AS JAR_SCHEMA, " +
                   "PP.JAR_ID, " +
                   "PARAMETER_STYLE AS PARM_STYLE, " +
                   "SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                   "PROGRAM_TYPE, " +
                   "RESULT_SETS, " +
                   "REMARKS, " +
                   "PP.COLLID AS COLLID, " +
            "WLM_ENVIRONMENT, " +
                   "OPTS.BUILDSCHEMA, " +
                   "OPTS.BUILDNAME, " +
                   "OPTS.BUILDOWNER, " +
                   "PRECOMPILE_OPTS, " +
                   "OPTS.DEBUG_MODE AS DEBUG_MODE, " +
                   "PP.SCHEMA AS SPECIFICSCHEMA, " +
            "COMPILE_OPTS, " +
            "PRELINK_OPTS, " +
            "LINK_OPTS, " +
            "OPTS.BIND_OPTS, " +
                   "JJ.BUILDSCHEMA AS JBUILDSCHEMA, " +
                   "JJ.BUILDNAME AS JBUILDNAME, " +
                   "JJ.BUILDOWNER AS JBUILDOWNER, " +
                   "JJ.BIND_OPTS AS JBIND_OPTS " +
                     " , PP.ASUTIME, " +
                 "SQL_DATA_ACCESS AS SQLDATAACCESS " +
                ",PP.EXTERNAL_SECURITY, PP.STAYRESIDENT, PP.RUNOPTS " +
                  "FROM SYSIBM.SYSROUTINES PP "+
                  "LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS " +
        "ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) " +
                  "LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ " +
        "ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) "+
                  " where ROUTINETYPE = 'P') AS TEMP " +
                aFilter + " ORDER BY PROCNAME, PROCSCHEMA";
            return (base.GetSQLCommand(sql));
        }//getSQL

        /// <summary>
        /// Get procedure instance.
        /// </summary>
        /// <returns>VSCommand object.</returns>
        public override VSCommand GetDbObject()
        {
            // With no Filter, filterString stays null and concatenates as nothing, so every
            // procedure in the catalog is listed.
            string filterString = null; 
            if (this.Filter != null)
            {
                filterString = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            }

            // This listing exposes DEBUG_MODE as DEBUG_MODE_EXT and leaves out IMPLEMENTATION,
            // ASUTIME and the security and run columns that getSQL returns. Consumers of the two
            // result sets must not assume the same columns.
            string sql =
                "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, "
                + "LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, "
                + "REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, "
                + "COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, DEBUG_MODE_EXT,"
                + "JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS "
                + "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, "
                + "SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, "
                + "LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, PP.JARSCHEMA AS JAR_SCHEMA, "
                + "PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, "
                + "SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, "
                + "PP.COLLID AS COLLID, WLM_ENVIRONMENT, OPTS.BUILDSCHEMA, OPTS.BUILDNAME, "
                + "OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, "
                + "OPTS.DEBUG_MODE AS DEBUG_MODE_EXT,"
                + "JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, "
                + "JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS "
                + "FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON "
                + "(PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) "
                + "LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON "
                + "(PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) "
            + " where ROUTINETYPE = 'P') AS TEMP " + filterString
            + " ORDER BY PROCNAME, PROCSCHEMA";

            return base.GetSQLCommand(sql);
        }// procedure

        /// <summary>
        /// Retrieves the "last" SQL statement that the database object should
        /// execute when executed against the database.
        /// </summary>
        public override VSCommand GetDbObjectDetails()
        {
            string filterString = null;
            if (this.Filter != null)
            {
                filterString = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            }

            return base.GetSQLCommand(getSQLDetails(filterString));
        }// GetDbObjectDetails

        /// <summary>
        /// Get DbObjectDetails
        /// Retrieves the "last" SQL statement that the database object should
        /// execute when executed against the database.
        /// </summary>
        /// <param name="schemaName">Schema</param>
        /// <param name="uniqueName">specific name</param>
        /// <returns>generated SQL</returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlRetr).TraceError,
                    "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetDbObjectDetails, 1,
                    "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }

            // Despite the parameter name, this filter matches uniqueName against PROCNAME, not
            // SPECIFICNAME as GetDbObject does.
            string filter = " where RTRIM(PROCSCHEMA) = '" + escapeLiteral(schemaName) + "' and RTRIM(PROCNAME) = '" + escapeLiteral(uniqueName) + "'";

            VsaiDB2Trace.FncData((int)zMsg.iProcedureGetDbObjectDetails, 2,
                getSQLDetails(filter));

            return GetSQLCommand(getSQLDetails(filter));

        }// GetDbObjectDetails

        /// <summary>
        /// Retrieves the "last" SQL statement that the database object should
        /// execute when executed against the database.
        /// </summary>
        private string getSQLDetails(string aFilter)
        {
            // A null filter becomes empty so the concatenation below yields a query with no WHERE
            // on TEMP.
            if (aFilter == null)
            {
                aFilter = "";
            }

            // ROWTYPE 'P' maps to IN and 'O' to OUT. Every other ROWTYPE value, including any
            // non-parameter rows SYSPARMS holds for the procedure, is reported as INOUT.
            return
                "SELECT PROCSCHEMA, " +
                    "PROCNAME, " +
                    "SPECIFICNAME, " +
                    "PARMNAME, " +
                    "TYPENAME, " +
                    "UDSCHEMA, " +
                    "DATATYPEID, " +
                    "SOURCETYPEID, " +
                    "LENGTH, " +
                    "SCALE, " +
                    "PARM_MODE, " +
                    "COLLID, " +
                    "AS_LOCATOR, "+
                    "ENCODING_SCHEME, " +
                    "ROWTYPE, " +
                    "ORDINAL, " +
                    "ISBINARYDATA " +
                "FROM (SELECT PARMS.SCHEMA AS PROCSCHEMA, " +
                    "PARMS.NAME AS PROCNAME, " +
                    "PARMS.SPECIFICNAME AS SPECIFICNAME, " +
                    "PARMNAME, " +
                    "TYPENAME, " +
                    "TYPESCHEMA AS UDSCHEMA, " +
                    "DATATYPEID, " +
                    "SOURCETYPEID, " +
                    "LENGTH, " +
                    "SCALE, " +
                "CASE ROWTYPE WHEN 'P' THEN 'IN' WHEN 'O' THEN 'OUT' ELSE 'INOUT' END AS PARM_MODE, "+
                    "ROUT.COLLID AS COLLID, " +
                    "LOCATOR AS AS_LOCATOR, " +
            "ENCODING_SCHEME, " +
                    "ROWTYPE, " + 
                    "ORDINAL, " +
                    "PARMS.SUBTYPE AS ISBINARYDATA " +
            
                "FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT "+

            "WHERE ROUT.ROUTINETYPE = 'P' AND " +
                    "ROUT.SPECIFICNAME = PARMS.SPECIFICNAME AND " +
                    "ROUT.SCHEMA = PARMS.SCHEMA " +
                ") AS TEMP " +
                aFilter +
                " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC ";
        }

        #endregion

        /// <summary>
        /// Adds the extra detail columns to the data table.
        /// </summary>
        protected internal override void customizeVSDataTableDetails(ref System.Data.DataTable dt)
        {
            // The base class receives dt by ref and could replace it, so the null check must come
            // before that call.
            if (dt == null)
            {
                throw new System.ArgumentException("customizeVSDataTable");
            }

            base.customizeVSDataTableDetails(ref dt);
            // The Grid control will not display the field if it is missing.
            VSProc.addVSDataTableItem(dt, "ORDINAL");
            // These columns are added, even when empty, so the grid still shows the fields.
            VSProc.addVSDataTableItem(dt, "MODULENAME");
            VSProc.addVSDataTableItem(dt, "ARRAY_LENGTH");
        }//customizeVSDataTableDetails

        #region Generate Source DDL

        /// <summary>
        /// Get create source script.
        /// </summary>
        /// <param name="dbObject">Export (or shallow) copy of the DB2 source</param>
        /// <returns>a string with the executable DDL</returns>
        public override string GetCreateDDL(IProcedure dbObject)
        {
            // validationErrors is a member that accumulates across the helpers below, including
            // the privilege helper. It must be reset at the start of each generation.
            validationErrors = "";

            // The "as" cast yields null for any IProcedure that is not a StoredProcedure, and the
            // next line then throws NullReferenceException. Only StoredProcedure instances are
            // supported.
            StoredProcedure sp = dbObject as StoredProcedure;

            DataConn dc = sp.Parent as DataConn;

            string schemaName = sp.SchemaName;
            if (schemaName != null && schemaName.Trim().Length != 0)
            {
                // The trailing dot is added only when a schema exists, so an unqualified name is
                // written without a leading dot.
                schemaName += ".";
            }

            if (!StringUtil.bIsStringValid(sp.Name))
            {
                validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }

            string errMsgReturnedEmpty = "";
            // Signature errors are collected rather than thrown, so every validation problem is
            // reported together at the end.
            string signature = sp.GetSignature(dc.VsConnInst, out errMsgReturnedEmpty);

            if (errMsgReturnedEmpty != null && errMsgReturnedEmpty.Length != 0)
            {
                validationErrors += errMsgReturnedEmpty;
            }

            /*comments addeed seprately*/
            /*COMMENT ON PROCEDURE DOE.M1(INTEGER , INTEGER , INTEGER ) IS 'this is a test';*/
            string ddl = "CREATE PROCEDURE " + signature + "\r\n";

            // Clause order in the statement is: RESULT SETS, EXTERNAL NAME, LANGUAGE SQL, COLLID
            // or NO COLLID, WLM, ASUTIME, SQL data access, RUN OPTIONS, STAY RESIDENT, SECURITY,
            // then the body.
            ddl += getCodeForResultSets(sp);

            ddl += this.getCodeForExternalName(sp);

            ddl += " LANGUAGE SQL\r\n";

            // The branch emits exactly one of COLLID or NO COLLID, and emits NO COLLID
            // whenever no collection id is set.
            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390ColID != null && sp.OS390SetupObject.OS390ColID.Trim().Length != 0)
            {
                ddl += " COLLID " + sp.OS390SetupObject.OS390ColID + "\r\n";
            }
            else
            {
                ddl += " NO COLLID \r\n";
            }

            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390WLMEnv != null && sp.OS390SetupObject.OS390WLMEnv.Trim().Length != 0)
            {
                ddl += " WLM ENVIRONMENT " + sp.OS390SetupObject.OS390WLMEnv + "\r\n";
            }

            // ASUTIME
            if (sp.OS390SetupObject != null) 
            {
                ddl += this.getCodeForAsuTimeLimit(sp);
            }

            /*  SQL DATA ACCESS */
            if (sp.OS390SetupObject != null && sp.OS390SetupObject.SQLDataAccess != null) 
            {
                  ddl += this.getCodeForSQLDataAccess(sp);
            }

            //Run Time Options
            ddl += this.getCodeForRunOptions(sp);

            //Stay Resident
            ddl += this.getCodeForStayResident(sp);

            //Security Option tag 
            ddl += this.getCodeForSecurity(sp);

            // SQL Body
            ddl += sp.SQLBody;

            // The WLMRefresh script option comment follows the body and is bracketed by statement
            // separators, so the executor sees it as its own segment.
            ddl += GeneateTheWLMEnvScriptOption(sp);

            //privs
            string grantRevoke = this.generateGrantRevokeStatement_ForPrivileges(dc, sp);

            // Privilege statements are appended only when the helper returns non-blank text.
            if (StringUtil.bIsStringValid(grantRevoke))
            {
                ddl += grantRevoke;
            }

            // throw a exception if there are validation errors
            if (validationErrors != null && validationErrors.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError, validationErrors);
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetCreateDDL, 1,
                    validationErrors);
                // On validation errors the partially built DDL travels with the exception, so the
                // caller can still show the script.
                throw new VSCreateDDLException(validationErrors, ddl);
            }

            VsaiDB2Trace.FncData((int)zMsg.iProcedureGetCreateDDL, 2,
                ddl);
            return ddl;

        }//GetCreateDDL

        /// <summary>
        /// GeneateTheWLMEnvScriptOption.
        /// </summary>
        /// <param name="sp">stored proc</param>
        /// <returns>sql generated</returns>
        public string GeneateTheWLMEnvScriptOption(StoredProcedure sp)
        {
            string ddl = "";

            if (sp != null && sp.OS390SetupObject != null)
            {
                // When OS390WLMEnv is null the option is written as WLMRefresh="" but is still
                // emitted.
                ddl = "\r\n" + statementSeparator + "\r\n" + "-- <ScriptOptions WLMRefresh=\"" + sp.OS390SetupObject.OS390WLMEnv + "\" />\r\n" + statementSeparator;
            }

            return ddl;
        }

        /// <summary>
        /// Generate the grant/revoke statement for privileges.
        /// </summary>
        /// <param name="dc">connection object</param>
        /// <param name="sp">procedure that we create statement for</param>
        /// <returns></returns>
        private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, StoredProcedure sp)
        {
            //Get the privileges on the columns and construct the grant revoke statement
            string grantRevoke = "";

            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    //Create instance of privileges

                    VSPrivilege privs = dc.VsConnInst.PrivilegeRoutineObjectProvider;

                    //If we got the instance
                    if (privs != null)
                    { 
                        //Get Grant Revoke Privs
                        grantRevoke += privs.GetGrantRevokeStatement(sp.ListOfPrivileges, sp);

                    }//instance is valid
                }

            }//try

            catch (VSCreateDDLException ex1)
            {
                // A privilege definition error is turned into a validation error, and the DDL
                // carried by the exception is kept. This makes GetCreateDDL throw later with the
                // full script.
                if (ex1.Message != null && ex1.Message.Length != 0)
                {
                    validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    //the validation error message
                    validationErrors += ex1.Message + "\r\n";
                    //append the DDL we generated
                    grantRevoke += ex1.DDL;
                    VsaiDB2Trace.FncData((int)zMsg.iProcedureGetGenerateGrantRevokeStatementForPrivileges, 1, validationErrors);
                } //null or empty

            }

            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetGenerateGrantRevokeStatementForPrivileges, 2,
                     ex.StackTrace);
            }

            VsaiDB2Trace.FncData((int)zMsg.iProcedureGetGenerateGrantRevokeStatementForPrivileges, 3,
                grantRevoke);
            return grantRevoke;
        } //generateGrantRevokeStatement_ForPrivileges

        /// <summary>
        /// constructAlterPrivilegesSql
        /// </summary>
        /// <param name="oldsp"></param>
        /// <param name="newsp"></param>
        /// <returns></returns>
        private string constructAlterPrivilegesSql(StoredProcedure oldsp, StoredProcedure newsp)
        {
            string grantRevoke = "";

            DataConn dc = newsp.Parent as DataConn;

            try
            {
                // Privileges are diffed only when both the old and the new lists are non-empty.
                // Going from none to some, or from some to none, produces no grant or revoke here.
                if (oldsp.ListOfPrivileges != null && oldsp.ListOfPrivileges.Count > 0 &&
                    newsp.ListOfPrivileges != null && newsp.ListOfPrivileges.Count > 0)
                {
                    //Create instance of privileges
                    VSPrivilege privs = dc.VsConnInst.PrivilegeRoutineObjectProvider;

                    //If we got the instance
                    if (privs != null)
                    {
                        //Get Grant Revoke Privs
                        grantRevoke += privs.GetGrantRevokeStatement(oldsp.ListOfPrivileges, newsp.ListOfPrivileges, newsp);

                    }//instance is valid
                }

            }//try

            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, ex.Message);
                VsaiDB2Trace.FncData((int)zMsg.iProcedureConstructAlterPrivilegesSql, 1,
                    ex.Message);
            }

            VsaiDB2Trace.FncData((int)zMsg.iProcedureConstructAlterPrivilegesSql, 2,
                grantRevoke);
            return grantRevoke;
        }//constructAlterPrivilegesSql

        #endregion

        #region Drop DDL generation

        /// <summary>
        /// Create a command object and set the drop DDL text
        /// </summary>
        /// <param name="schemaName">schema name</param>
        /// <param name="uniqueName">SP specific name</param>
        /// <returns>VSCommand object that is ready to drop</returns>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError,
                    "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetDbObjectDrop, 1,
                    "ArgumentException: GetDbObjectDrop");
                throw new System.ArgumentException("GetDbObjectDrop");
            }

            string drop_sql = "drop procedure ";
            //Format the schema and procedure
            string schema_name = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            string proc_name = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);

            return GetSQLCommand(drop_sql + schema_name + "." + proc_name);

        }//GetDbObjectDrop

        /// <summary>
        /// Get drop DDL
        /// </summary>
        /// <param name="dbObject"></param>
        /// <returns>drop ddl generated for the object</returns>
        public override string GetDropDDL(IProcedure dbObject)
        {
            string drop = "DROP ";

            StoredProcedure sp = dbObject as StoredProcedure;

            string statementSeparator = null;

            // "@" is the separator used whenever no user setting can be read. This same fallback
            // is repeated in every script builder here.
            if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
            {
                statementSeparator = "@";
            }

            string schemaName = sp.SchemaName;
            if (schemaName != null && schemaName.Trim().Length != 0)
            {
                schemaName += ".";
            }

            // The script is DROP, separator, COMMIT, separator, each on its own line. For example,
            // with "@": DROP PROCEDURE S.P, @, COMMIT, @.
            drop += "PROCEDURE " + schemaName + sp.Name + "\r\n" + statementSeparator
                + "\r\nCOMMIT\r\n" + statementSeparator + "\r\n";

            return drop;
        }//GetDropDDL

        /// <summary>
        /// Get drop DDL for source window, same thing as above with a few comment lines added
        /// </summary>
        /// <param name="dbObject"></param>
        public override string GetDropSource(IProcedure dbObject)
        {
            // Both the DROP and the COMMIT are commented out, so running the source window text
            // unchanged drops nothing.
            string drop = "-- Uncomment drop and commit to drop the procedure \r\n\r\n -- DROP ";

            StoredProcedure sp = dbObject as StoredProcedure;

            string statementSeparator = null;

            if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
            {
                statementSeparator = "@";
            }

            string schemaName = sp.SchemaName;
            if (schemaName != null && schemaName.Trim().Length != 0)
            {
                schemaName += ".";
            }

            drop += "PROCEDURE " + schemaName + sp.Name + "\r\n" + statementSeparator
                + "\r\n-- COMMIT\r\n" + statementSeparator + "\r\n";

            return VSProviderUtil.GenerateDrop(drop);
        }//GetDropSource

        #endregion

        #region Source SQL

        /// <summary>
        /// Get Source SQL
        /// </summary>
        /// <param name="owner">owner</param>
        /// <param name="uniqueName">specific name</param>
        /// <returns>command object with SQL set.</returns>
        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // SEQNO > 0 skips sequence 0. The remaining CREATESTMT rows are returned in SEQNO
            // order, and joining them in that order rebuilds the source.
            string sql = "select CREATESTMT as TEXT from SYSIBM.SYSROUTINES_SRC where ROUTINENAME = '" + 
                escapeLiteral(uniqueName) + "' and SCHEMA = '" +
                escapeLiteral(owner) +
                "' and SEQNO > 0 order by SEQNO";

            return base.GetSQLCommand(sql);
        }//GetSourceSQL

        #endregion

        #region Execute Create DDL

        /// <summary>
        /// Add a node to the tree
        /// </summary>
        /// <param name="dbObject"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public override int ExecuteCreateObject(IProcedure dbObject, string sql)
        {
            // An empty script is rejected up front rather than sent to the server.
            if (dbObject == null || sql == null || sql.Length == 0)
            {
                throw new System.ArgumentException("ExecuteCreateObject");
            }

            int iPos = 0;

            try
            {
                string osXML = null;
                OS390Settings os390 = ((StoredProcedure)dbObject).OS390SetupObject;
                // With no OS390 settings, osXML stays null and LoadXml below throws. That error is
                // rewrapped as VSExecuteDDLException, so a StoredProcedure with settings is
                // required.
                if (os390 != null) osXML = os390.ToXML(false);

                XmlDocument os390XmlDoc = new XmlDocument();
                os390XmlDoc.LoadXml(osXML);

                string strDescribeResult = null;
                // An IntDebugMode of 0 causes the request to set DebugOn true, with the OS390
                // settings imported as a child of CONFIG. Other modes send the settings alone
                // under CONFIG, where the connection's script reads the z/OS options.
                if (dbObject.IntDebugMode == 0)
                {
                    string req = "<" + CacheElem.CONFIG + "><" 
                        + CacheElem.DebugOn + ">"
                        + Convert.ToString(true)
                        + "</" + CacheElem.DebugOn + "></" 
                        + CacheElem.CONFIG + ">";
                    XmlDocument reqDoc = new XmlDocument();
                    reqDoc.LoadXml(req);
                    // ImportNode is needed because a node from one XmlDocument cannot be appended
                    // to another.
                    XmlNode importNode = reqDoc.ImportNode(os390XmlDoc.DocumentElement, true);
                    if (importNode != null)
                    {
                        reqDoc.DocumentElement.AppendChild(importNode);
                    }
                    strDescribeResult = base.VsConnectionInst.ExecuteScript(sql, reqDoc.OuterXml);
                }
                else
                {
                    string req = "<" + CacheElem.CONFIG + ">" + osXML
                        + "</" + CacheElem.CONFIG + ">";
                    strDescribeResult = base.VsConnectionInst.ExecuteScript(sql, req);
                }

                // An empty result from ExecuteScript is taken as success. Any returned text means
                // the node is not added and 0 is returned.
                if (strDescribeResult == null || strDescribeResult.Length == 0)
                {
                    try
                    {
                        iPos = this.AddNodeToTree();
                    }
                    catch
                    {
                        // A failure adding the tree node, for example when the node already
                        // exists, is reported as -1 rather than failing the create.
                        iPos = -1;
                    }
                }
            }

            catch (Exception ex)
            {
                throw new VSExecuteDDLException("Could not ExecuteCreateObject",ex);
            }

            return iPos;
        }//ExecuteCreateObject
        #endregion

        #region Execute Alter DDL

        /// <summary>
        /// Alter the procedure
        /// </summary>
        /// <param name="oldDbObject"></param>
        /// <param name="newDbObject"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public override int ExecuteAlterObject(IProcedure oldDbObject, IProcedure newDbObject, string sql)
        {
            // Unlike create, a null or empty sql is not rejected here and is passed to
            // ExecuteScript.
            if (oldDbObject == null || newDbObject == null)
            {
                throw new System.ArgumentException("ExecuteAlterObject");
            }

            int iPos = 0;

            try
            {
                string osXML = null;
                OS390Settings os390 = ((StoredProcedure)newDbObject).OS390SetupObject;
                // The new object's settings drive execution, with the same null-settings failure
                // as in ExecuteCreateObject.
                if (os390 != null) osXML = os390.ToXML(false);

                XmlDocument os390XmlDoc = new XmlDocument();
                os390XmlDoc.LoadXml(osXML);

                //Execute statement
                string strDescribeResult = null;
                if (newDbObject.IntDebugMode == 0)
                {
                    string req = "<" + CacheElem.CONFIG + "><" 
                        + CacheElem.DebugOn + ">"
                        + Convert.ToString(true)
                        + "</" + CacheElem.DebugOn + "></" 
                        + CacheElem.CONFIG + ">";
                    XmlDocument reqDoc = new XmlDocument();
                    reqDoc.LoadXml(req);
                    XmlNode importNode = reqDoc.ImportNode(os390XmlDoc.DocumentElement, true);
                    if (importNode != null)
                    {
                        reqDoc.DocumentElement.AppendChild(importNode);
                    }
                    strDescribeResult = base.VsConnectionInst.ExecuteScript(sql, reqDoc.OuterXml);
                }
                else
                {
                    string req = "<" + CacheElem.CONFIG + ">" + osXML
                        + "</" + CacheElem.CONFIG + ">";
                    strDescribeResult = base.VsConnectionInst.ExecuteScript(sql, req);
                }

                if (strDescribeResult == null || strDescribeResult.Length == 0)
                {
                    //Now add this node to the tree explorer
                    //if everything went well
                    try
                    {
                        iPos = this.AddNodeToTree();
                    }
                    catch
                    {
                        //if the node already exists , then don't add node to the tree
                        iPos = -1;
                    }
                }
            }

            catch (Exception ex)
            {
                throw new VSExecuteDDLException("Could not ExecuteAlterObject",ex);
            }

            return iPos;
        }//ExecuteAlterObject

        #endregion

        #region Comments DDL

        /// <summary>
        /// Generates the comment DDL for a procedure.
        /// </summary>
        /// <param name="dbObject"></param>
        /// <returns>a string with the executable DDL </returns>
        public override string GetComments(IProcedure dbObject)
        {
            string ddl = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceInfo);
                VsaiDB2Trace.FncEntry((int)zMsg.iProcedureGetComments);

                IProcedure proc = dbObject;

                if (proc == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError,
                        "Table object is null");
                    VsaiDB2Trace.FncData((int)zMsg.iProcedureGetComments, 1,
                         "Table object is null");
                    return null;
                }

                string statementSeparator = null;

                if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
                {
                    statementSeparator = "@";
                }

                // A blank or whitespace-only comment emits nothing and returns null, not an empty
                // string.
                if (proc.Comment != null && proc.Comment.Trim().Length != 0)
                {
                    ddl += getCommentForAStoredProcedure(proc, statementSeparator);
                }

            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError,
                    "Error in code generation for comments");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError,
                    ex.Message);
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetComments, 2,
                     ex.StackTrace);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError, ddl);
            VsaiDB2Trace.FncData((int)zMsg.iProcedureGetComments, 3, ddl);
            return ddl;
        }//GetComments

        /// <summary>
        /// alter procedure comment
        /// </summary>
        /// <param name="oldDbObject"></param>
        /// <param name="newDbObject"></param>
        /// <returns>sql</returns>
        public override string GetComments(IProcedure oldDbObject, IProcedure newDbObject)
        {
            string ddl = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceInfo);
                VsaiDB2Trace.FncEntry((int)zMsg.iProcedureGetComments);

                IProcedure proc = oldDbObject;
                IProcedure newproc = newDbObject;

                if (proc == null || newproc == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError,
                        "Procedure object is null ");
                    VsaiDB2Trace.FncData((int)zMsg.iProcedureGetComments, 4,
                        "Procedure object is null ");
                    return null;
                }

                string statementSeparator = null;

                if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
                {
                    statementSeparator = "@";
                }

                // The comment is regenerated only when it changed, and then from the new object.
                if (UIUtilities.IsPropertyChanged(proc.Comment, newproc.Comment))
                {
                    ddl += getCommentForAStoredProcedure(newproc, statementSeparator);

                }

            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError,
                    "Error in code generation for comments");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError,
                    ex.Message);
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetComments, 5,
                     ex.StackTrace);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DdlGen).TraceError, ddl);
            VsaiDB2Trace.FncData((int)zMsg.iProcedureGetComments, 6, ddl);
            return ddl;
        }//alter

        /// <summary>
        /// Generate the comment for a storedprocedure
        /// </summary>
        /// <param name="proc"></param>
        /// <param name="seperator"></param>
        private string getCommentForAStoredProcedure(IProcedure proc, string seperator)
        {
            string sql = null;
            // The guard returns early only when both arguments are null. A null proc with a
            // separator throws below.
            if (proc == null && seperator == null)
            {
                return sql;
            }
            /*comments addeed seprately*/
            /*COMMENT ON PROCEDURE m1(INTEGER , INTEGER , INTEGER ) IS 'this is a test';*/

            sql += "COMMENT ON PROCEDURE " +
                SQLIdentifierFormatter.CombineTheNames(proc.SchemaName, proc.Name, null) +
                " IS '" + SQLIdentifierFormatter.FormatUserComment(proc.Comment) + "'\r\n" + seperator + "\r\n";

            return sql;
        }//getCommentForAStoredProcedure

        #endregion
        
        #region Utility

        /// <summary>
        /// Doubles the single quotes of a value that is placed inside a SQL string literal
        /// </summary>
        /// <param name="value">the value to escape</param>
        /// <returns>the escaped value</returns>
        private static string escapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// To generate the code for ASU time limit
        /// </summary>
        /// <param name="sp"></param>
        public string getCodeForAsuTimeLimit(StoredProcedure sp)
        {
            string ddl = "";

            if (sp != null && sp.OS390SetupObject != null)
            {
                // Zero or negative means no limit. For example, 0 gives ASUTIME NO LIMIT, and 500
                // gives ASUTIME LIMIT 500.
                if (sp.OS390SetupObject.AsuTimeLimit <= 0)
                {
                    ddl += " ASUTIME NO LIMIT \r\n";
                }
                else
                {
                    ddl += " ASUTIME LIMIT " + Convert.ToString(sp.OS390SetupObject.AsuTimeLimit) + "\r\n";
                }
            }

            return ddl;
        }

        /// <summary>
        /// Generates the SQL Data Access code
        /// </summary>
        /// <param name="sp"></param>
        public string getCodeForSQLDataAccess(StoredProcedure sp)
        {
            string ddl = "";

            if (sp != null && sp.OS390SetupObject != null && sp.OS390SetupObject.SQLDataAccess != null)
            {
                // The SQLDataAccess value is emitted verbatim as a clause, so it must already hold
                // valid clause text.
                ddl += sp.OS390SetupObject.SQLDataAccess + "\r\n";
            }

            return ddl;
        }

        /// <summary>
        /// To generate the code for result sets
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public string getCodeForResultSets(StoredProcedure sp)
        {
            if (sp == null)
            {
                return "";
            }

            string ddl = "";

            //For result sets
            ddl += " RESULT SETS " + sp.NumResultSets.ToString() + "\r\n";

            return ddl;
        }

        /// <summary>
        /// To Generate the code ro external name specification
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public string getCodeForExternalName(StoredProcedure sp)
        {
            string ddl = "";

            //For external name
            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390ExternalName != null && sp.OS390SetupObject.OS390ExternalName.Trim().Length != 0)
            {
                ddl += " EXTERNAL NAME " + sp.OS390SetupObject.OS390ExternalName + " \r\n";
            }

            return ddl;
        }

        /// <summary>
        /// To generate the code for run time options
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public string getCodeForRunOptions(StoredProcedure sp)
        {
            string ddl = "";

            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390RunTimeOptions != null && sp.OS390SetupObject.OS390RunTimeOptions.Length != 0)
            {
                // The run options are wrapped in quotes without doubling any quotes they contain,
                // so the value must hold no single quote.
                ddl += " RUN OPTIONS '" + sp.OS390SetupObject.OS390RunTimeOptions + "'\r\n";
            }

            return ddl;
        }

        /// <summary>
        /// To generate the code for Security
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public string getCodeForSecurity(StoredProcedure sp)
        {
            string ddl = "";

            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390ExternalUtility != null && sp.OS390SetupObject.OS390ExternalUtility.Trim().Length != 0)
            {
                ddl += " SECURITY " + sp.OS390SetupObject.OS390ExternalUtility + "\r\n";
            }

            return ddl;
        }

        /// <summary>
        /// To generate the code for StayResident option
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public string getCodeForStayResident(StoredProcedure sp)
        {
            string ddl = "";

            // STAY RESIDENT is emitted whenever settings exist, either as YES or NO.
            if (sp.OS390SetupObject != null)
            {
                if (sp.OS390SetupObject.OS390StayResident)
                {
                    ddl += " STAY RESIDENT YES\r\n";
                }
                else
                {
                    ddl += " STAY RESIDENT NO \r\n";
                }
            }

            return ddl;

        }
        #endregion

        #region Versioning

        /// <summary>
        /// Get the command that lists the versions of a routine
        /// </summary>
        /// <param name="schemaName">The name of the schema in which the object resides. (qualifier)QUALIFIER</param>
        /// <param name="routineName">The unqualified name of the routine</param>
        /// <param name="specificName">specificName</param>
        /// <returns>The version command </returns>
        public override VSCommand GetVersionRoutineCmd(string schemaName, string routineName, string specificName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);
            VsaiDB2Trace.FncEntry((int)zMsg.iProcedureGetPrepareRoutineCmd);

            // All three names are required, though the query below filters only on schema and name.
            if (schemaName == null || schemaName.Length == 0 ||
                routineName == null || routineName.Length == 0 ||
                specificName == null || specificName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError,
                    "ArgumentException: GetRunRoutineCmd");
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetPrepareRoutineCmd, 1,
                     "ArgumentException: GetRunRoutineCmd");
                throw new System.ArgumentException("GetVersionRoutineCmd");
            }

            VSCommand cmd = null;
            try
            {
                // The inner filter keeps only native (origin 'N') versions that are not active, so
                // the current version is never listed.
                cmd = base.VsConnectionInst.CreateCommand(
                                        "SELECT  PROCSCHEMA, " +
                                            "PROCNAME, " +
                                            "SPECIFICNAME, " +
                                            "DEFINER, " +
                                            "PARM_COUNT, " +
                                            "CREATEDBY, "               +
                                            "CREATEDTS, "               +
                                            "FENCED, "                  +
                                            "LANGUAGE,  "               +
                                            "IMPLEMENTATION, "          +
        "CLASS, "                   +
                                            "JAR_SCHEMA, "              +
                                            "JAR_ID, "                  +
                                            "PARM_STYLE, "              +
                                            "CONTAINS_SQL, "            +
                                            "PROGRAM_TYPE, "            +
                                            "RESULT_SETS, "             +
                                            "REMARKS, "                 +
                                            "COLLID, "                  +
        "WLM_ENVIRONMENT, "         +
                                            "BUILDSCHEMA, "             +
                                            "BUILDNAME, "               +
                                            "BUILDOWNER, "              +
                                            "PRECOMPILE_OPTS, "         +
                                            "COMPILE_OPTS, "            +
                                            "PRELINK_OPTS, "            +
                                            "LINK_OPTS, "               +
                                            "BIND_OPTS, "               +
                                            "JBUILDSCHEMA, "            +
                                            "JBUILDNAME, "              +
                                            "JBUILDOWNER, "             +
                                            "JBIND_OPTS, "              +
                                            "DEBUG_MODE, "              +
                                            "VERSION, "                 +
                                            "ORIGIN, "                  +
                                            "SPECIFICSCHEMA "           +
                                            " ,ASUTIME, "               +
                                            "ACTIVE "                   +
                                            " ,EXTERNAL_SECURITY, STAYRESIDENT, RUNOPTS "                          +
                                            " ,BIND_OPTS, BUILDOWNER, BUILDNAME "                                  +
      " , COMPILE_OPTS, LINK_OPTS, PRECOMPILE_OPTS, PRELINK_OPTS " +
                                            "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, " +
                                            "PP.NAME AS PROCNAME, " +
                                            "SPECIFICNAME, " +
                                            "PP.CREATEDBY AS DEFINER, " +
                                            "PARM_COUNT, " +
                                            "DETERMINISTIC, " +
                                            "FENCED, " +
                                            "LANGUAGE, " +
                                            "EXTERNAL_NAME AS IMPLEMENTATION, " +
        "CLASS, " +
                                            "PP.JARSCHEMA AS JAR_SCHEMA, " +
                                            "PP.JAR_ID, " +
                                            "PARAMETER_STYLE AS PARM_STYLE, " +
                                            "SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                                            "CREATEDBY, CREATEDTS, " +
                                            "PROGRAM_TYPE, " +
                                            "RESULT_SETS, " +
                                            "REMARKS, " +
                                            "PP.COLLID AS COLLID, " +
                                            "WLM_ENVIRONMENT, " +
                                            "OPTS.BUILDSCHEMA, " +
                                            "OPTS.BUILDNAME, " +
                                            "OPTS.BUILDOWNER, " +
                                            "PRECOMPILE_OPTS, " +
                                            "COMPILE_OPTS, " +
                                            "PRELINK_OPTS, " +
                                            "LINK_OPTS, " +
                                            "OPTS.BIND_OPTS, " +
                                            "JJ.BUILDSCHEMA AS JBUILDSCHEMA, " +
                                            "JJ.BUILDNAME AS JBUILDNAME, " +
                                            "JJ.BUILDOWNER AS JBUILDOWNER, " +
                                            "JJ.BIND_OPTS AS JBIND_OPTS, " +
                                            "PP.DEBUG_MODE, " +
                                            "PP.VERSION, " +
                                            "PP.ORIGIN, " +
                                            "PP.SCHEMA AS SPECIFICSCHEMA " +
                                            " , PP.ASUTIME, " +
"PP.ACTIVE " +
                                            " ,PP.EXTERNAL_SECURITY, PP.STAYRESIDENT, PP.RUNOPTS " +
                                              "FROM SYSIBM.SYSROUTINES PP "                        +
                                              "LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS "      +
                                              "ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) " +
                                              "LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ " +
                                              "ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) " +
                                              " where PP.SCHEMA='" + escapeLiteral(schemaName) + "' and name='" + escapeLiteral(routineName) +
                                                   "' and routinetype='P' and origin='N' and Active='N') AS TEMP " +
                                              " ORDER BY PROCNAME, PROCSCHEMA"
                                    );


            }//try
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceError,
                    "GetRunRoutineCmd failed:" + ex.Message);
                VsaiDB2Trace.FncData((int)zMsg.iProcedureGetPrepareRoutineCmd, 1,
                    ex.Message);
                throw new VSProviderException("GetRunRoutineCmd failed:", ex);
            }

            VsaiDB2Trace.FncData((int)zMsg.iProcedureGetPrepareRoutineCmd, 2,
                cmd.DbCommandInst.CommandText);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Procedure).TraceInfo);

            return cmd;
        }// GetVersionRoutineCmd

        /// <summary>
        /// Flags if this particular subclass supports versioning. This allows the
        /// schemaprovider tree to determine if a particular object such as an on SP
        /// object supports versions. Based on this it would either show a static icon or
        /// a dynamic icon of the version folder/node.
        /// </summary>
        /// <param name="sp">the external SP that we work with</param>
        /// <returns>true if versioning is supported for the SP object</returns>
        public override bool SupportsVersion(IProcedure sp)
        {
            bool show = true;

            if (sp is StoredProcedure)
            {
                // External procedures have no versions. Any other StoredProcedure, including one
                // with no settings, reaches IsExternal, which throws NullReferenceException if
                // OS390SetupObject is null.
                show = !(ProcedureZ.IsExternal((StoredProcedure)sp));
            }
            else
            {
                show = base.SupportsVersion(sp);
            }

            return show;
        }// SupportsVersion

        /// <summary>
        /// Is the stored procedure an external SP
        /// </summary>
        /// <param name="sp"></param>
        protected static bool IsExternal(StoredProcedure sp)
        {
            bool external = false;
            // The comparison ignores case, so "external" in any case counts as external.
            if (String.Compare(sp.OS390SetupObject.ProcedureType,
                OS390Settings.EXTERNAL, true) == 0)
            {
                external = true;
            }

            return external;
        }// IsExternal

        /// <summary>
        /// What is the default version for this object type, if any?
        /// Each provider implements how they flag the default version
        /// on a stored procedure (e.g. think on-server stored procedures should always
        /// point to the default version)
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public override string GetDefaultVersion(IProcedure sp)
        {
            if (sp is StoredProcedure)
            {
                if (ProcedureZ.IsExternal((StoredProcedure)sp))
                {
                    // External procedures have no default version, signalled by an empty string.
                    return "";
                }
            }

            return base.GetDefaultVersion(sp);
        }// GetDefaultVersion


        /// <summary>
        /// Does this link object support a specific name
        /// </summary>
        /// <returns>false</returns>
        public override bool SupportsSpecificName()
        {
            // Always false for this provider, so callers identify procedures by name rather than
            // by specific name.
            return false;
        }// supportsSpecificName

        /// <summary>
        /// Check if we are on a level that supports debugging
        /// </summary>
        /// <param name="rc">returns the return code - 0 is success</param>
        /// <param name="platform">returns the platform</param>
        /// <param name="version">returns the version</param>
        /// <param name="level">returns the PTF level</param>
        /// <param name="build">returns the build</param>
        /// <returns>True if debugger is supported</returns>
        public virtual bool CheckDebugLevel(out int rc, out string platform, out string version, out string level, out string build)
        {
            bool support = false;

            rc = 0;
            platform = "";
            version = "";
            level = "";
            build = "";

            // Debugger support is probed once per instance and cached in m_debuggerSupport. A
            // failed call leaves known false, so the next call probes the server again, but a
            // nonzero rc is cached and never re-queried.
            if (this.m_debuggerSupport.known)
            {
                // Platform, version, level and build are only handed back when the cached rc is 0.
                // A cached failure returns the cached rc with empty strings, because the out
                // values are cleared above.
                rc = this.m_debuggerSupport.rc;
                support = (this.m_debuggerSupport.rc == 0);
                if (support)
                {
                    platform = this.m_debuggerSupport.platform;
                    version = this.m_debuggerSupport.version;
                    level = this.m_debuggerSupport.level;
                    build = this.m_debuggerSupport.build;
                }
            }
            else
            {
                VSCommand debuggerLevelCommand = this.buildDebuggerLevelCommand();
                try
                {
                    string reply;
                    this.CallDebuggerLevelCommand(debuggerLevelCommand, "", out reply);
                    this.ReadDebuggerLevelResults(reply, out rc, out platform, out version, out level, out build);
                    // The cache is filled only after the reply parses. If the call or the XML load
                    // throws, known stays false and the probe repeats on the next call.
                    this.m_debuggerSupport.known = true;
                    this.m_debuggerSupport.rc = rc;
                    this.m_debuggerSupport.platform = platform;
                    this.m_debuggerSupport.version = version;
                    this.m_debuggerSupport.level = level;
                    this.m_debuggerSupport.build = build;
                    support = (rc == 0);
                }
                catch (System.Data.Common.DbException)
                {
                    support = false;
                }
                catch (System.InvalidOperationException)
                {
                    support = false;
                }
                catch (System.Xml.XmlException)
                {
                    support = false;
                }
                catch (System.ArgumentException)
                {
                    support = false;
                }
            }

            return support;

        }// CheckDebugLevel

        /// <summary>
        /// Check if we are on a level that supports debugging
        /// </summary>
        /// <param name="rc">returns the return code - 0 is success</param>
        /// <param name="platform">returns the platform</param>
        /// <param name="version">returns the version</param>
        /// <param name="level">returns the PTF level</param>
        /// <param name="build">returns the build</param>
        private void ReadDebuggerLevelResults(string reply, out int rc, out string platform, out string version, out string level, out string build)
        {
            bool successful = false;

            rc = 0;
            platform = "";
            version = "";
            level = "";
            build = "";

            XmlDocument document = new XmlDocument();
            // Clearing the resolver keeps LoadXml from fetching any external DTD or entity named
            // in the server reply.
            document.XmlResolver = null;
            document.LoadXml(reply);

            // A missing rc attribute leaves successful false, the same outcome as an
            // unparsable value.
            XmlNode replyRcNode = document.SelectSingleNode("/PSMDReply/Reply/@rc");
            if (replyRcNode != null)
            {
                string replyRc = replyRcNode.Value;
                // If rc cannot be parsed, TryParse sets rc to 0 but successful is false, and
                // the reply is rejected below as malformed.
                successful = int.TryParse(replyRc, out rc);
            }

            if (!successful)
            {
                throw new XmlException("The reply holds no numeric rc attribute.");
            }

            // Server info is read only on a parsed rc of 0. For any other rc the method returns
            // that rc with empty strings.
            if (successful && rc == 0)
            {
                XmlNode serverInfoPlatformNode = document.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@platform");
                if (serverInfoPlatformNode != null)
                {
                    platform = serverInfoPlatformNode.Value;
                }

                XmlNode serverVersionNode = document.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@version");
                if (serverVersionNode != null)
                {
                    version = serverVersionNode.Value;
                }

                XmlNode serverLevelNode = document.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@level");
                if (serverLevelNode != null)
                {
                    level = serverLevelNode.Value;
                }

                // not strictly needed, but MD returns it, so lets read it in
                XmlNode serverBuildNode = document.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@build");
                if (serverBuildNode != null)
                {
                    build = serverBuildNode.Value;
                }
            }
        }// readDebuggerLevelResults

        /// <summary>
        /// Build the debugger level command
        /// </summary>
        protected virtual VSCommand buildDebuggerLevelCommand()
        {
            VSCommand cmd = this.VsConnectionInst.CreateCommand("DB2DEBUG.DEBUGGERLEVEL");
            // The command text is set again after CreateCommand, and CommandType is
            // StoredProcedure, so the provider issues a CALL rather than running the name as a
            // statement.
            cmd.DbCommandInst.CommandText = "DB2DEBUG.DEBUGGERLEVEL";
            cmd.DbCommandInst.CommandType = System.Data.CommandType.StoredProcedure;

            VSParameter request = cmd.CreateParameter();
            request.DbParameterInst.ParameterName = "REQUESTXML";
            ((DB2Parameter)request.DbParameterInst).DB2Type = DB2Type.VarChar;
            // The reply is capped at 4000 characters. A longer REPLYXML from the server is
            // truncated, and LoadXml then fails on the cut-off document.
            request.DbParameterInst.Size = 4000;// max for VARCHAR
            request.DbParameterInst.Direction = System.Data.ParameterDirection.Input;
            request.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(request.DbParameterInst);

            VSParameter reply = cmd.CreateParameter();
            reply.DbParameterInst.ParameterName = "REPLYXML";
            ((DB2Parameter)reply.DbParameterInst).DB2Type = DB2Type.VarChar;
            reply.DbParameterInst.Size = 4000;// max for VARCHAR
            reply.DbParameterInst.Direction = System.Data.ParameterDirection.Output;
            reply.DbParameterInst.Value = null;
            cmd.DbCommandInst.Parameters.Add(reply.DbParameterInst);

            return cmd;
        }// buildDebuggerLevelCommand

        /// <summary>
        /// Call debugger level command
        /// </summary>
        /// <param name="debuggerLevelCommand">the debugger level command</param>
        /// <param name="request">the input to the procedure</param>
        /// <param name="reply">the results</param>
        protected virtual void CallDebuggerLevelCommand(VSCommand debuggerLevelCommand, string request, out string reply)
        {
            // set the input
            debuggerLevelCommand.DbCommandInst.Parameters["REQUESTXML"].Value = request;
            // Clearing the output before each execute means a call that returns nothing leaves
            // reply null, not a value from an earlier call on the same command.
            debuggerLevelCommand.DbCommandInst.Parameters["REPLYXML"].Value = null;

            // call the function 
            debuggerLevelCommand.DbCommandInst.ExecuteNonQuery();

            // get the output 
            reply = (string)debuggerLevelCommand.DbCommandInst.Parameters["REPLYXML"].Value;
        }// callDebuggerLevelCommand

        #endregion
    }//class ProcedureZ
}//namespace
