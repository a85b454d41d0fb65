using System;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Xml.XPath;

using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.DB2;

using EnvDTE;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <remarks>
    /// Provider for Stored Procedure object on OS390 / zSeries
    /// </remarks>
    public class ProcedureZv9 : ProcedureZ
    {
        /// <summary>
        /// ProcedureZ Constructor
        /// </summary>
        /// <param name="vsConnection">The VSConnection object</param>
        public ProcedureZv9(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a SQL string literal, for
            // example O'NEIL becomes O''NEIL. Null stays null, and it concatenates as an empty
            // literal.
            return value == null ? null : value.Replace("'", "''");
        }

        private VSCommand getSQL(string aFilter)
        {
            // The inner query renames the catalog columns, so any filter appended after "AS TEMP"
            // must use the alias names such as PROCSCHEMA and PROCNAME. The LEFT OUTER JOINs keep
            // procedures that have no SYSROUTINES_OPTS or SYSJAVAOPTS row, and those option
            // columns come back null. Only rows with ACTIVE 'Y' or '' are returned. A null aFilter
            // concatenates as nothing, so every procedure is listed.
            return base.GetSQLCommand("SELECT  PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE,  IMPLEMENTATION, CREATEDBY, CREATEDTS, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS, DEBUG_MODE, DEBUG_MODE_EXT, VERSION, ORIGIN, SPECIFICSCHEMA  ,ASUTIME, ACTIVE, SQLDATAACCESS  ,EXTERNAL_SECURITY, STAYRESIDENT, RUNOPTS  ,BIND_OPTS, BUILDOWNER, BUILDNAME , COMPILE_OPTS, LINK_OPTS, PRECOMPILE_OPTS, PRELINK_OPTS FROM "
                + "(SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, "
                + "CLASS, PP.JARSCHEMA AS JAR_SCHEMA, PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, CREATEDBY, CREATEDTS, PROGRAM_TYPE, RESULT_SETS, REMARKS, "
                + "PP.COLLID AS COLLID, WLM_ENVIRONMENT, OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, "
                + "JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS, PP.DEBUG_MODE, OPTS.DEBUG_MODE AS DEBUG_MODE_EXT, PP.VERSION, PP.ORIGIN, PP.SCHEMA AS SPECIFICSCHEMA  , PP.ASUTIME, PP.ACTIVE, PP.SQL_DATA_ACCESS AS SQLDATAACCESS ,PP.EXTERNAL_SECURITY, PP.STAYRESIDENT, PP.RUNOPTS FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) "
                + " where ROUTINETYPE = 'P' and (PP.ACTIVE = 'Y' or PP.ACTIVE = '')) AS TEMP "
                + aFilter + " ORDER BY PROCNAME, PROCSCHEMA");
        }
        
        /// <summary>
        /// This method returns the SQL to get all the details about a specific Procedure for the specified schemaName
        /// </summary>
        /// <param name="uniqueName">The database object for which the details are retreived</param>
        /// <param name="schemaName">The schema name in which the displayname procedure exists</param>
        ///	<returns>The VSCommand object that gives the details of the procedure</returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            // uniqueName is matched against SPECIFICNAME, not PROCNAME. Both values are
            // quote-escaped before they go into the literal.
            string aFilter = " where PROCSCHEMA = '" + EscapeLiteral(schemaName) + "' and SPECIFICNAME = '" + EscapeLiteral(uniqueName) + "'";
            return getSQL(aFilter);
        }

        /// <summary>
        /// GetDbObjectDrop method for OS/390 procdures
        /// </summary>
        /// <param name="uniqueName">The name of the procedure to drop</param>
        /// <param name="schemaName">The schema name which owns the procedure</param>
        /// <returns>drop statement for the procedure</returns>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            // An empty schema or name would give an invalid DROP. The error is traced and then
            // thrown before any SQL is built.
            if ((schemaName == null || schemaName.Length == 0)
                    || (uniqueName == null || uniqueName.Length == 0))
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Debugger).TraceError, "ArgumentException: GetDbObjectDrop");
                
                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(633, 1, "ArgumentException: GetDbObjectDrop");

                throw new ArgumentException("GetDbObjectDrop");
            }
            
            string sSql = "drop procedure " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "."
                + SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);

            return base.GetSQLCommand(sSql);
        }

        /// <summary>
        /// GetDbObjectDrop method for OS/390 procdures
        /// </summary>
        /// <param name="uniqueName">The name of the procedure to drop</param>
        /// <param name="schemaName">The schema name which owns the procedure</param>
        /// <param name="versionID">The version of the procedure to drop</param>
        /// <returns>drop version statement for the procedure</returns>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName, string versionID)
        {
            if ((schemaName == null || schemaName.Length == 0)
                || (uniqueName == null || uniqueName.Length == 0))
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.Debugger).TraceError, "ArgumentException: GetDbObjectDrop");

                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(633, 2, "ArgumentException: GetDbObjectDrop");

                throw new ArgumentException("GetDbObjectDrop");
            }           

            string sSql = "";
            string stmtDelim;

            // If no user separator setting is available, "@" is used.
            if (!UserSettingsUtil.getStatementSeparator(out stmtDelim))
            {
                stmtDelim = "@";
            }

            string owner = schemaName;
            if (owner != null && owner.Trim().Length > 0)
            {
                owner = SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + ".";
            }


            // Only the named version is dropped. The statement ends with CRLF and carries no
            // delimiter.
            sSql = " ALTER PROCEDURE " + owner + SQLIdentifierFormatter.FormatModelIdentifier(uniqueName)
                + " DROP VERSION " + SQLIdentifierFormatter.FormatModelIdentifier(versionID) + "\r\n";

            return base.GetSQLCommand(sSql);
        }


        /// <summary>
        /// This method returns the commented script that drops a version of the procedure.
        /// </summary>
        /// <param name="dbObject">Instance of IProcedure via which the definition is read</param>
        /// <param name="version">The version of the procedure to drop</param>
        /// <returns>the drop script for the procedure version</returns>
        public override string GetDropSource(IProcedure dbObject, string version)
        {
            // The prefix ends in "--", which comments out the ALTER line that follows. The COMMIT
            // is commented as well, so the user must uncomment both before running the script.
            string ddlString = "-- Uncomment drop and commit to drop the procedure \r\n\r\n --";

            // dbObject is expected to be a StoredProcedure. The as-cast gives null for any other
            // type, and reading SchemaName then throws.
            StoredProcedure procedure = dbObject as StoredProcedure;

            string statementDelim;
            if (!UserSettingsUtil.getStatementSeparator(out statementDelim))
            {
                statementDelim = "@";
            }

            // The schema and name are emitted as given, without FormatModelIdentifier, unlike
            // GetDbObjectDrop.
            string owner = procedure.SchemaName;
            if (owner != null && owner.Trim().Length > 0)
            {
                owner = owner + ".";
            }


            ddlString = ddlString
                + " ALTER PROCEDURE " + owner + procedure.Name + " DROP VERSION " + version + "\r\n" + statementDelim
                + "\r\n-- COMMIT\r\n" + statementDelim + "\r\n";

            return VSProviderUtil.GenerateDrop(ddlString);
        }

        public override VSCommand GetSourceSQL(string owner, string uniqueName, string version)
        {
            // With no version this returns null, so callers must handle a missing command.
            if (version != null && version.Trim().Length > 0)
                return GetSQLCommand("select TEXT from SYSIBM.SYSROUTINES where NAME = '" + EscapeLiteral(uniqueName) + "' and SCHEMA = '" + EscapeLiteral(owner) + "' and VERSION = '" + EscapeLiteral(version) + "'");
            else
                return null;
        }

        /// <summary>
        /// This method returns the SQL to get all the procedures
        /// </summary>
        ///	<returns>The VSCommand object that gives the procedures</returns>
        public override VSCommand GetDbObject()
        {
            string aFilter = null;

            // Without a filter every active procedure is listed.
            if (this.Filter != null)
                aFilter = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            return getSQL(aFilter);
        }

         /// <summary>
        /// This method returns the CREATE statement that will create the specified procedure. The schema name
        /// for the procedure will be retrieved from the procedure object. The create statement will support one of the following
        /// procedure types
        /// SQL Procedure, and External procedure
        /// </summary>
        /// <param name="dbObject">The instance of IProcedure there the definiition is read</param>
        /// <returns>The create ddl generated from thie procedure definition</returns>
        public override string GetCreateDDL(IProcedure dbObject)
        {
            // validationErrors is shared instance state. It is reset here and filled in by this
            // method and by generateGrantRevokeStatement_ForPrivileges.
            validationErrors = "";
            StoredProcedure sp = dbObject as StoredProcedure;

            string schemaName = null ;

            DataConn dc = sp.Parent as DataConn;
            
            schemaName = sp.SchemaName;

            if (schemaName != null && schemaName.Trim().Length > 0)
                schemaName = schemaName + ".";

            if (!(StringUtil.bIsStringValid(sp.Name)))
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";

            }
            string signatureErrors = "";
            // sp.Parent must be a DataConn, because its connection is used to build the signature.
            string progSignature = sp.GetSignature(dc.VsConnInst, out signatureErrors);
            
            if (signatureErrors != null && signatureErrors.Length > 0)
                validationErrors += signatureErrors;

            bool isExternal = IsExternal(sp);

            // Clause order for a native SQL procedure is VERSION, result sets, debug mode,
            // LANGUAGE SQL, WLM for debug, ASUTIME, SQL data access, then the body. An external
            // procedure gets result sets, EXTERNAL NAME, FENCED, LANGUAGE SQL, COLLID, WLM,
            // ASUTIME, data access, RUN OPTIONS, STAY RESIDENT and SECURITY instead.
            string ddlString = "CREATE PROCEDURE " + progSignature + "\r\n";

            if(!isExternal)
                ddlString = ddlString + getCodeForVersion(sp);

            ddlString = ddlString + getCodeForResultSets(sp);

            if (isExternal)
            {
                ddlString += getCodeForExternalName(sp);
            }

            if (isExternal)
                ddlString = ddlString + "FENCED \r\n";

            if (!isExternal)
                ddlString = ddlString + getCodeForDebugMode(sp);


            ddlString = ddlString + "LANGUAGE SQL\r\n";

            if (isExternal)
                ddlString = ddlString + getCodeForCollid(sp);

            ddlString = ddlString + getCodeForWLMEnv(sp);

            if (sp.OS390SetupObject != null)
                ddlString = ddlString + getCodeForAsuTimeLimit(sp);

            if (sp.OS390SetupObject != null && sp.OS390SetupObject.SQLDataAccess != null)
            {
                ddlString = ddlString + getCodeForSQLDataAccess(sp);
            }

            if (isExternal)
                ddlString = ddlString + getCodeForRunOptions(sp);

            if (isExternal)
                ddlString = ddlString + getCodeForStayResident(sp);

            if (isExternal)
                ddlString = ddlString + getCodeForSecurity(sp);

            // The body is closed by the statement separator, so the grant/revoke and WLM script
            // that follow run as separate statements.
            ddlString = ddlString + sp.SQLBody + "\r\n" + statementSeparator+"\r\n";
            string privileges = generateGrantRevokeStatement_ForPrivileges(dc, sp);

            if (StringUtil.bIsStringValid(privileges))
            {
                ddlString += privileges;
            }

            if (isExternal)
            {
                ddlString += GeneateTheWLMEnvScriptOption(sp);
            }

            if (validationErrors != null && validationErrors.Length > 0)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.zSeriesComponent).TraceError, validationErrors);

                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(632, 1, validationErrors);

                // The exception carries the generated DDL along with the collected errors, so the
                // script can still be shown.
                throw new VSCreateDDLException(validationErrors, ddlString);
            }
            
            IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(632, 2, ddlString);

            return ddlString;
        }

        private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, StoredProcedure sp)
        {
            string ddlPriv = "";

            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSPrivilege objPriv = dc.VsConnInst.PrivilegeRoutineObjectProvider;

                    if (objPriv != null)
                    {
                        // The grant/revoke statements come from the connection's routine privilege
                        // provider. Nothing is added when the connection or the provider is
                        // missing.
                        ddlPriv += objPriv.GetGrantRevokeStatement(sp.ListOfPrivileges, sp);
                    }

                }
            }
            catch (VSCreateDDLException ddlEx)
            {
                // Privilege definition errors are added to validationErrors so the caller throws
                // them later. The partial privilege DDL is still kept.
                if (ddlEx.Message != null && ddlEx.Message.Length > 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";

                    validationErrors = validationErrors + ddlEx.Message + "\r\n";

                    ddlPriv += ddlEx.DDL;

                    IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(631, 1, validationErrors);
                }

            }
            catch (Exception ex)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.ProviderPrivilege).TraceError, ex.StackTrace);

                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(631, 2, ex.StackTrace);
            }

            IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(631, 3, ddlPriv);

            return ddlPriv;
        }

        /// <summary>
        /// This method queries the client before determining whether a particular procedure can be enabled/disabled for debug
        /// </summary>
        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName,
            out bool visible, out bool enabled)
        {
            visible = enabled = false;
            if (procedureName != null)
            {
                // Double quotes become spaces and the ends are trimmed, so "\"MYSCHEMA\"" becomes
                // "MYSCHEMA". A quote in the middle of a name is left as a space.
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

            // visible and enabled stay false unless the connection supports launching the unified
            // debugger.
            if (VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Unified_Debugger))
            {
                DebugLaunch.QueryStatusLaunchUnifiedDebugger(this,
                    procedureName, procedureSchema, specificName,
                    out visible, out enabled);
            }
        }

        /// <summary>
        /// This method launches the unified debugger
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
        /// This method launches the unified debugger
        /// </summary>
        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName, string version)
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

            // The version is passed through so the debugger targets that version of the procedure.
            DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, version);
        }

        /// <summary>
        /// This method will execute the op statement  to create the procedure
        /// </summary>
        /// <param name="dbObject">The IProcedure object for for which the create is issued</param>
        /// <param name="sql">The script that creates the procedure</param>
        /// <returns>success or failure of the create procedure</returns>
        public override int ExecuteCreateObject(IProcedure dbObject, string sql)
        {
            if (dbObject == null ||
                sql == null ||
                sql.Length == 0)
            {
                throw new ArgumentException("ExecuteCreateObject");
            }

            int retVal = 0;


            try
            {
                
                // get xml for os390 codes
                string sXmlOS390 = null;
                OS390Settings osSettings = ((StoredProcedure)dbObject).OS390SetupObject;

                if (osSettings != null)
                {
                    // branch if it is an os390 or iSeries object
                    sXmlOS390 = osSettings.ToXML(false);
                }

                //because we need to add the debug_mode element through XPath

                XmlDocument doc = new XmlDocument();

                doc.LoadXml(sXmlOS390);

                string debugCommand = null;
                // In debug-ready mode, the options document gets a SkipDebug element set to "True"
                // (bool.TrueString). External procedures send it together with the OS/390 settings
                // as its child. Native SQL procedures run without any options document.
                if (dbObject.IntDebugMode == (int)RoutineCore.DebugModeOptions.ALLOW)
                {
                    string xmlStringDebugMode = "<" + CacheElem.CONFIG.ToString() + "><" + CacheElem.SkipDebug.ToString() + ">" + bool.TrueString + "</" + CacheElem.SkipDebug.ToString() + "></" + CacheElem.CONFIG.ToString() + ">";
                    XmlDocument docDebugCMD = new XmlDocument();

                    docDebugCMD.LoadXml(xmlStringDebugMode);

                    // osSettings is dereferenced here, so the procedure is expected to carry
                    // OS/390 settings.
                    if (String.Compare(osSettings.ProcedureType, "EXTERNAL", true) == 0)
                    {//if it is an external procedure

                        XmlNode node = docDebugCMD.ImportNode(doc.DocumentElement, true);
                        if (node != null)
                            docDebugCMD.DocumentElement.AppendChild(node);

                        debugCommand = VsConnectionInst.ExecuteScript(sql, docDebugCMD.OuterXml);
                    }
                    else
                    {
                        debugCommand = VsConnectionInst.ExecuteScriptNative(sql);
                    }
                }
                else
                {
                    // Outside debug mode, the raw settings XML is wrapped in a CONFIG element
                    // for external procedures. Native SQL procedures again run through
                    // ExecuteScriptNative.
                    if (String.Compare(osSettings.ProcedureType, "EXTERNAL", true) == 0)
                    {
                        string outerXMLString =
                            "<" + CacheElem.CONFIG.ToString() + ">" + sXmlOS390 +
                                "</" + CacheElem.CONFIG.ToString() + ">";

                        debugCommand = VsConnectionInst.ExecuteScript(sql, outerXMLString);
                    }
                    else
                    {
                        debugCommand = VsConnectionInst.ExecuteScriptNative(sql);
                    }
                }

                // The tree node is only added when execution returned no text. A failure while
                // adding it is turned into -1 instead of being thrown, and 0 is returned when
                // execution returned text.
                if (debugCommand == null || debugCommand.Length == 0)
                {
                    try
                    {
                        retVal = AddNodeToTree();
                    }
                    catch
                    {
                        retVal = -1;
                    }
                }

            }
            catch (Exception ex)
            {
                throw new VSExecuteDDLException("Could not ExecuteCreateObject", ex);
            }

return (retVal);
        }

        /// <summary>
        /// This method will execute the op statement  to create the procedure
        /// </summary>
        /// <param name="oldDbObject">The Iprocedure object of the older database object</param>
        /// <param name="newDbObject">The IProcedure object for for which the create is issued</param>
        /// <param name="sql">The script that alters the procedure</param>
        /// <returns>success or failure of the create procedure</returns>
        public override int ExecuteAlterObject(IProcedure oldDbObject, IProcedure newDbObject, string sql)
        {
            if (oldDbObject == null ||
                newDbObject == null)
            {
                throw new ArgumentException("ExecuteAlterObject");
            }

            int retVal = 0;


            try
            {
                // get xml for os390 codes
                string sXmlOS390 = null;
                OS390Settings osSettings = ((StoredProcedure)newDbObject).OS390SetupObject;

                if (osSettings != null)
                {
                    // branch if it is an os390 or iSeries object
                    sXmlOS390 = osSettings.ToXML(false);
                }


                //because we need to add the debug_mode element through XPath

                XmlDocument doc = new XmlDocument();

                doc.LoadXml(sXmlOS390);

                string debugCommand = null;
                // The same rules as in ExecuteCreateObject apply, using the new object's settings
                // and debug mode.
                if (newDbObject.IntDebugMode == (int)RoutineCore.DebugModeOptions.ALLOW)
                {
                    string xmlStringDebugMode = "<" + CacheElem.CONFIG.ToString() + "><" + CacheElem.SkipDebug.ToString() + ">" + bool.TrueString + "</" + CacheElem.SkipDebug.ToString() + "></" + CacheElem.CONFIG.ToString() + ">";
                    XmlDocument docDebugCMD = new XmlDocument();

                    docDebugCMD.LoadXml(xmlStringDebugMode);

                    if (String.Compare(osSettings.ProcedureType, "EXTERNAL", true) == 0)
                    {//if it is an external procedure

                        XmlNode node = docDebugCMD.ImportNode(doc.DocumentElement, true);

                        if (node != null)
                        {
                            docDebugCMD.DocumentElement.AppendChild(node);
                        }
                        debugCommand = VsConnectionInst.ExecuteScript(sql, docDebugCMD.OuterXml);
                    }
                    else
                    {
                        debugCommand = VsConnectionInst.ExecuteScriptNative(sql);
                    }
                }
                else
                {
                    if (String.Compare(osSettings.ProcedureType, "EXTERNAL", true) == 0)
                    {
                        string outerXMLString = "<" + CacheElem.CONFIG.ToString() + ">" + sXmlOS390 + "</" + CacheElem.CONFIG.ToString() + ">";
                        debugCommand = VsConnectionInst.ExecuteScript(sql, outerXMLString);
                    }
                    else
                    {
                        debugCommand = VsConnectionInst.ExecuteScriptNative(sql);
                    }
                }
                // The return value is -1 only when adding the tree node fails, and 0 otherwise.
                if (debugCommand == null || debugCommand.Length == 0)
                {
                    try
                    {
                        retVal = AddNodeToTree();
                    }
                    catch
                    {
                        retVal = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new VSExecuteDDLException("Could not ExecuteAlterObject", ex);
            }

return (retVal);

        }

        /// <summary>
        /// This method is used to get string for DEBUG MODE
        /// </summary>
        /// <param name="sp">The storedProcedure Object for which create ddl is being generated</param>
        /// <returns>The generated create ddl end for DEBUG MODE</returns>
        public string getCodeForDebugMode(StoredProcedure sp)
        {
            string ddlString = "";


            if (sp == null)
            {
                return "";
            }


            // Debug-mode values other than ALLOW, DISABLE and DISALLOW add no clause.
            switch (sp.DebugMode)
            {
                case RoutineCore.DebugModeOptions.ALLOW:
                    ddlString = ddlString + "ALLOW DEBUG MODE \r\n";
                    break;

                case RoutineCore.DebugModeOptions.DISABLE:
                    ddlString = ddlString + "DISABLE DEBUG MODE \r\n";
                    break;

                case RoutineCore.DebugModeOptions.DISALLOW:
                    ddlString = ddlString + "DISALLOW DEBUG MODE \r\n";
                    break;

                default:
                    break;
            }
            return ddlString;
        }


        /// <summary>
        /// This method is used to get string for VERSION 
        /// </summary>
        /// <param name="sp">The storedProcedure Object for which create ddl is being generated</param>
        /// <returns>The generated create ddl end for VERSION</returns>
        public string getCodeForVersion(StoredProcedure sp)
        {
            string ddlString = "";

            if (sp == null)
            {
                return "";
            }

            // An empty version adds no clause, so the create has no VERSION keyword.
            if (sp.Version != null && sp.Version.Length > 0)
                ddlString = ddlString + " VERSION " + sp.Version + " \r\n";


            return ddlString;
        }

        /// <summary>
        /// This method is used to get string for COLLECTION Id
        /// </summary>
        /// <param name="sp">The storedProcedure Object for which create ddl is being generated</param>
        /// <returns>The generated create ddl end for COLLECTION Id</returns>
        public string getCodeForCollid(StoredProcedure sp)
        {
            string ddlString = "";

            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390ColID != null && sp.OS390SetupObject.OS390ColID.Trim().Length > 0)
                ddlString = ddlString + "COLLID " + sp.OS390SetupObject.OS390ColID + "\r\n";

            return ddlString;
        }

        /// <summary>
        /// This method is used to get string for OS390 Security Options ie External Utility
        /// </summary>
        /// <param name="sp">The storedProcedure Object for which create ddl is being generated</param>
        /// <returns>The generated create ddl end for OS390 Security Options ie External Utility</returns>
        public string getCodeForSecurity(StoredProcedure sp)
        {
            string ddlString = "";

            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390ExternalUtility != null && sp.OS390SetupObject.OS390ExternalUtility.Trim().Length > 0)
                ddlString = ddlString + "SECURITY " + sp.OS390SetupObject.OS390ExternalUtility + "\r\n";

            return ddlString;
        }

        /// <summary>
        /// This method is used to get string for OS390 Security Options ie STAY RESIDENT
        /// </summary>
        /// <param name="sp">The storedProcedure Object for which create ddl is being generated</param>
        /// <returns>The generated create ddl end for OS390 Stay Residen file</returns>
        public string getCodeForStayResident(StoredProcedure sp)
        {
            string ddlString = "";
            if (sp.OS390SetupObject != null)
            {

                // When settings exist, STAY RESIDENT is always emitted, either YES or NO.
                if (sp.OS390SetupObject.OS390StayResident == true)
                {
                    ddlString = ddlString + " STAY RESIDENT YES\r\n";
                }
                else
                {
                    ddlString = ddlString + " STAY RESIDENT NO \r\n";
                }
            }
            return ddlString;

        }

        /// <summary>
        /// This method is used to get the WLM Environment for the stored procedure
        /// </summary>
        /// <param name="sp">The storedProcedure Object for which create ddl is being generated</param>
        /// <returns>The generated create ddl end for WLM (Workload Framework)</returns>
        public string getCodeForWLMEnv(StoredProcedure sp)
        {
            string ddlString = "";
            bool isExternal = false;
            // ProcedureType is read before the null checks below, so OS390SetupObject must be set.
            if (String.Compare(sp.OS390SetupObject.ProcedureType, IBM.Data.Tools.BravoZa.OS390Settings.EXTERNAL, true) == 0)
            {
                isExternal = true;
            }

            if (isExternal == true)
            {
                if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390WLMEnv != null && sp.OS390SetupObject.OS390WLMEnv.Trim().Length > 0)
                    ddlString = ddlString + "WLM ENVIRONMENT " + sp.OS390SetupObject.OS390WLMEnv + "\r\n";
            }
            else if (isExternal == false)
            {
                // For native SQL procedures, the WLM environment is only emitted as the debug-mode
                // environment, and only when debug mode is ALLOW or DISALLOW.
                if (sp.DebugMode == RoutineCore.DebugModeOptions.ALLOW || sp.DebugMode == RoutineCore.DebugModeOptions.DISALLOW)
                {
                    if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390WLMEnv != null && sp.OS390SetupObject.OS390WLMEnv.Trim().Length > 0)
                        ddlString = ddlString + "WLM ENVIRONMENT FOR DEBUG MODE " + sp.OS390SetupObject.OS390WLMEnv + "\r\n";
                }
            }
            return ddlString;

        }
        /// <summary>
        /// This method is used to get DDL needed for the "Drop and Recreate" option
        /// </summary>
        /// <param name="oldSP">The old storedProcedure Object for which alter ddl is being generated</param>
        /// <param name="newSP">The new storedProcedure Object for which alter ddl is being generated</param>
        /// <returns>The DDL</returns>
        public string getDropAndRecreateDDL(StoredProcedure oldSP, StoredProcedure newSP)
        {
            string ret = "";

            ret = ret + "\r\n" + statementSeparator + "\r\n";
            ret = ret + "-- <ScriptOptions errors= \"off\"/>";
            ret = ret + "\r\n" + statementSeparator + "\r\n";
            // The drop runs with script errors turned off, so a drop that fails does not stop the
            // script. Errors are turned back on before the create, so create failures are still
            // reported.
            ret = ret + GetDropDDL(oldSP);
            ret = ret + "-- <ScriptOptions errors= \"on\"/>";
            ret = ret + "\r\n" + statementSeparator + "\r\n";
            // GetCreateDDL can throw VSCreateDDLException carrying partial DDL. It is not caught
            // here, so it reaches the caller.
            ret = ret + GetCreateDDL(newSP);

            return ret;

        }

        /// <summary>
        /// This method is used to get which clauses constitute an externalized stored procedure (based on Database version)
        /// </summary>
        /// <param name="oldDbObject">The Procedure Object for which alter ddl is being generated - this will be used for comparison</param>
        /// <param name="newDbObject">The Procedure Object for which alter ddl is being generated - this will be the new object</param>
        /// <returns>The IProcedure</returns>
        public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
        {
            string alterDDL = null;
            validationErrors = "";

            string ddlString = "";

            try
            {
                StoredProcedure newProc = newDbObject as StoredProcedure;
                StoredProcedure oldProc = oldDbObject as StoredProcedure;

                if (oldProc == null || newProc == null)
                {
                    return null;
                }
                DataConn dc = newProc.Parent as DataConn;


                if (!(StringUtil.bIsStringValid(newProc.Name)))
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";

                }

                string signatureErrors = "";
                string newSP_Signature = newProc.GetSignature(dc.VsConnInst, out signatureErrors);
                if (signatureErrors != null && signatureErrors.Length > 0)
                    validationErrors += signatureErrors;

                string schemaName = "";
                if (newProc.SchemaName != null && newProc.SchemaName.Trim().Length > 0)
                {
                    schemaName += newProc.SchemaName + ".";
                }
                string newSP_FullName = schemaName + newProc.Name;

                // The add-version path returns here. It skips the privilege and validation-error
                // checks at the end of this method, so signature or name errors gathered above are
                // not thrown on this path.
                if (newProc.MenuInvoked == StoredProcedure.InvocationMenus.ADD_VERSION)
                {
                    alterDDL = Get_AddVersionDDL(oldProc, newProc,
                        newSP_FullName, newSP_Signature);
                    return alterDDL;
                }

                // A changed signature cannot be altered in place, so the whole procedure is
                // dropped and recreated. Privilege changes are not appended on this path.
                if (oldProc.isSPSignatureDirty(dc.VsConnInst,newProc) == true)
                {
                    alterDDL = alterDDL + getDropAndRecreateDDL(oldProc, newProc);
                }
                else
                {
                    // For external procedures, only the clauses whose values differ between old
                    // and new are emitted. Comparisons use the old object's OS390SetupObject, so
                    // both objects need one.
                    if (String.Compare(oldProc.OS390SetupObject.ProcedureType, IBM.Data.Tools.BravoZa.OS390Settings.EXTERNAL, true) == 0)
                    {

                        object procFold = dc.VsConnInst.ProceduresFolderProvider;

                        #region alter procedure for externalized
                        string alterDDLString = "";
                        // The result-set clause is also re-emitted whenever the body changed, even
                        // if the count is the same.
                        if (oldProc.NumResultSets != newProc.NumResultSets || this.isSQLBodyDirty(oldProc, newProc) == true)
                        {
                            alterDDLString = alterDDLString + getCodeForResultSets(newProc) ;
                        }
                        if (String.Compare(oldProc.OS390SetupObject.OS390WLMEnv, newProc.OS390SetupObject.OS390WLMEnv, true) != 0)
                        {
                            alterDDLString = alterDDLString + " " + getCodeForWLMEnv(newProc);
                        }
                        if (oldProc.OS390SetupObject.AsuTimeLimit != newProc.OS390SetupObject.AsuTimeLimit)
                        {
                            alterDDLString = alterDDLString + getCodeForAsuTimeLimit(newProc);
                        }

                        if (oldProc.OS390SetupObject.SQLDataAccess != newProc.OS390SetupObject.SQLDataAccess)
                        {
                            alterDDLString = alterDDLString + " " + getCodeForSQLDataAccess(newProc);
                        }

                        if (oldProc.OS390SetupObject.OS390ExternalName != newProc.OS390SetupObject.OS390ExternalName)
                        {
                            alterDDLString = alterDDLString + getCodeForExternalName(newProc);
                        }

                        if (oldProc.OS390SetupObject.OS390ColID != newProc.OS390SetupObject.OS390ColID)
                        {
                            alterDDLString = alterDDLString + getCodeForCollid(newProc);
                        }
                        
                        if (oldProc.OS390SetupObject.OS390RunTimeOptions != newProc.OS390SetupObject.OS390RunTimeOptions)
                        {
                            alterDDLString = alterDDLString + getCodeForRunOptions(newProc);
                        }

                        if (oldProc.OS390SetupObject.OS390StayResident != newProc.OS390SetupObject.OS390StayResident)
                        {
                            alterDDLString = alterDDLString + getCodeForStayResident(newProc);
                        }

                        if (oldProc.OS390SetupObject.OS390ExternalUtility != newProc.OS390SetupObject.OS390ExternalUtility)
                        {
                            alterDDLString = alterDDLString + getCodeForSecurity(newProc);
                        }


                        if (alterDDLString != null && alterDDLString.Trim().Length > 0)
                            ddlString = ddlString + " ALTER PROCEDURE " + newSP_FullName + " \r\n" + alterDDLString;

                        // A body change or a debug-mode change cannot be applied by ALTER alone.
                        // It appends a rebuild statement, separated from the ALTER by the
                        // statement separator.
                        if (this.isSQLBodyDirty(oldProc, newProc) == true ||
                            oldProc.DebugMode!= newProc.DebugMode)
                        {
                            //rebuild
                            ddlString = ddlString + "\r\n" + statementSeparator + "\r\n" + GetCreateBuildUtilityDll(newProc);
                        }

                        if (ddlString != null && ddlString.Length > 0)
                            alterDDL += ddlString;

                        #endregion
                    }
                    else
                    {
                        // A different version text on a native procedure produces ADD VERSION DDL,
                        // and the ALTER statements below are still appended after it.
                        if (String.Compare(oldProc.Version, newProc.Version, true) != 0)
                        {
                            //this should never happen - if the user changes version text then it should be add version the same way as it happens
                            //for web procedures.
                            alterDDL = Get_AddVersionDDL(oldProc, newProc,
                                newSP_FullName, newSP_Signature);
                        }

                        string alterDDLString = string.Empty;
                        if (oldProc.DebugMode != newProc.DebugMode)
                        {
                            alterDDLString = alterDDLString + getCodeForDebugMode(newProc);
                        }
                        if (oldProc.NumResultSets != newProc.NumResultSets || this.isSQLBodyDirty(oldProc, newProc) == true)
                        {
                            alterDDLString = alterDDLString + getCodeForResultSets(newProc) ;
                        }
                        if (String.Compare(oldProc.OS390SetupObject.OS390WLMEnv, newProc.OS390SetupObject.OS390WLMEnv, true) != 0)
                        {
                            alterDDLString = alterDDLString + " " + getCodeForWLMEnv(newProc);
                        }
                        if (oldProc.OS390SetupObject.AsuTimeLimit != newProc.OS390SetupObject.AsuTimeLimit)
                        {
                            alterDDLString = alterDDLString + getCodeForAsuTimeLimit(newProc);
                        }

                        if (oldProc.OS390SetupObject.SQLDataAccess != newProc.OS390SetupObject.SQLDataAccess)
                        {
                            alterDDLString = alterDDLString + " " + getCodeForSQLDataAccess(newProc);
                        }

                        String activeString="";
                        // If the old version is active, the statement targets ACTIVE VERSION.
                        // Otherwise it targets the new object's version, for example VERSION V2.
                        if(oldProc.OS390SetupObject.IsActive ==true)
                        {
                            activeString = " ACTIVE VERSION ";

                        }
                        else
                        {//otherwise specify a version number
                            activeString = " VERSION " + newProc.Version;
                        }

                        // A body change needs REPLACE with the full parameter list and the new
                        // body. Changed option clauses are placed between the header and the body.
                        if (this.isSQLBodyDirty(oldProc, newProc) == true)
                        {
                            //create or replace bodydll section
                            alterDDL = alterDDL + " ALTER PROCEDURE " + newSP_FullName + " REPLACE " + activeString + "(" + newProc.ParamDecl + ") \r\n";
                            if (alterDDLString != null && alterDDLString.Length > 0)
                                alterDDL = alterDDL + alterDDLString + "\r\n";

                            alterDDL = alterDDL + newProc.SQLBody + "\r\n" + statementSeparator + "\r\n";

                        }
                        else
                        if (alterDDLString != null && alterDDLString.Trim().Length > 0)
                        {
                            alterDDL = alterDDL + " ALTER PROCEDURE " + newSP_FullName + " ALTER " + activeString + "\r\n";
                            alterDDL = alterDDL + alterDDLString;
                            alterDDL = alterDDL + "\r\n" + statementSeparator + "\r\n";
                        }
                    }

                    string alterDDL_Forprivileges = constructAlterPrivilegesSql(oldProc, newProc);

                    if (alterDDL_Forprivileges != null && alterDDL_Forprivileges.Trim().Length > 0)
                    {
                        alterDDL = alterDDL + "\n\r" + alterDDL_Forprivileges;
                    }
                }
            }

            catch (VSCreateDDLException ddlEx)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.zSeriesComponent).TraceError, ddlEx.StackTrace);

                alterDDL += ddlEx.DDL;

                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(630, 1, ddlEx.StackTrace);
            }
            catch (Exception ex)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.zSeriesComponent).TraceError, ex.StackTrace);

                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(630, 2, ex.StackTrace);
                validationErrors = validationErrors + ex.Message + "\r\n";
            }

            // Name and signature errors, and any other error caught above, are thrown after the
            // script is built, and the exception carries that script.
            if (validationErrors != null && validationErrors.Length > 0)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.zSeriesComponent).TraceError, validationErrors);

                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(630, 3, validationErrors);

                throw new VSCreateDDLException(validationErrors, alterDDL);
            }

            IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(630, 4, alterDDL);

            return alterDDL;
        }

        private string GetCreateBuildUtilityDll(StoredProcedure newSP)
        {
            string createBuildDLLString = "";

            // DISALLOW rebuilds without debug. Every other mode rebuilds with DEBUG.
            if (newSP.DebugMode == RoutineCore.DebugModeOptions.DISALLOW)
            {
                createBuildDLLString = "ALTER REBUILD PROCEDURE ";
            }
            else
            {
                createBuildDLLString = "ALTER REBUILD DEBUG PROCEDURE ";
            }

            // Schema and name are joined without formatting, and the parameter list is written as
            // empty parentheses.
            createBuildDLLString = createBuildDLLString + newSP.SchemaName +
                "." + newSP.Name + "()\r\n";

            createBuildDLLString += " LANGUAGE SQL\r\n";

            createBuildDLLString = createBuildDLLString + newSP.SQLBody;

            createBuildDLLString += GeneateTheWLMEnvScriptOption(newSP);

            return createBuildDLLString;
        }


        public string Get_AddVersionDDL(StoredProcedure oldSP, StoredProcedure newSP,
            string newSP_FullName, string newSignature)
        {
            string alterDDL = "";
            string alterDDLString = "";

            // Clause order for an added version is debug mode, result sets, WLM, then ASUTIME,
            // placed after the ADD VERSION header and before the body.
            alterDDLString += getCodeForDebugMode(newSP);
            alterDDLString += getCodeForResultSets(newSP);
            alterDDLString += getCodeForWLMEnv(newSP);
            alterDDLString += getCodeForAsuTimeLimit(newSP);
            alterDDL = alterDDL + " ALTER PROCEDURE " +
                newSP_FullName + " ADD VERSION " + newSP.Version + " (" + newSP.ParamDecl + ") \r\n";
            if (alterDDLString != null && alterDDLString.Length > 0)
                alterDDL = alterDDL + alterDDLString;

            alterDDL = alterDDL + newSP.SQLBody + "\r\n" + statementSeparator + "\r\n";


            string alterDDL_Forprivileges = constructAlterPrivilegesSql(oldSP, newSP);

            if (alterDDL_Forprivileges != null && alterDDL_Forprivileges.Trim().Length > 0)
                alterDDL = alterDDL + "\n\r" + alterDDL_Forprivileges;

            return alterDDL;
        }

        /// <summary>
        /// Get the DDL for Dropping a stored procedure
        /// </summary>
        /// <param name="dbObject">The procedure to drop</param>
        /// <returns>The drop script for the procedure or the procedure version</returns>
        public override string GetDropDDL(IProcedure dbObject)
        {
            string ddlString = "DROP ";
            StoredProcedure procedure = dbObject as StoredProcedure;

            string statementDelim;
            if (!UserSettingsUtil.getStatementSeparator(out statementDelim))
            {
                statementDelim = "@";
            }

            string owner = procedure.SchemaName;
            if (owner != null && owner.Trim().Length > 0)
            {
                owner = owner + ".";
            }

            // The DropVersion menu removes only that version through ALTER. Otherwise the whole
            // procedure is dropped. Both forms are followed by a delimited COMMIT.
            if (procedure.MenuInvoked == StoredProcedure.InvocationMenus.DROP_VERSION)
            {
                ddlString = " ALTER PROCEDURE " + owner + procedure.Name + " " +
                    "DROP VERSION " + procedure.Version + "\r\n" + statementDelim + "\r\nCOMMIT\r\n" + statementDelim + "\r\n";
            }
            else
            {

                ddlString = ddlString
                    + "PROCEDURE " + owner + procedure.Name + "\r\n" + statementDelim + "\r\nCOMMIT\r\n" + statementDelim + "\r\n";
            }
            
            return ddlString;
        }

        /// <summary>
        /// This method returns SQL statement to retrieve all the details about Procedures for current schema name
        /// </summary>
        /// <returns>The VSCommand object which contains the SQL Statement</returns>
        public override VSCommand GetDbObjectDetails()
        {
            string schemaName = null;

            if (this.Filter != null)
                schemaName = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");

            // The filter string from GetFilterString is passed in as the whole filter, not as a
            // bare schema name.
            return base.GetSQLCommand(getSQLDetails(schemaName));
        }

        /// <summary>
        /// This method returns SQL statement to retrieve all the details about Procedures for current schema name 
        /// and the persent displayname procedure
        /// </summary>
        /// <param name="schemaName">The schema name in which the displayname procedure exists</param>
        /// <param name="uniqueName">The displayname procedure</param>
        /// <returns>The VSCommand object which contains the SQL Statement</returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if ((schemaName == null || schemaName.Length == 0)
                    || (uniqueName == null || uniqueName.Length == 0))
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.zSeriesComponent).TraceError, "ArgumentException: GetDbObjectDetails");

                IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData(629, 1, "ArgumentException: GetDbObjectDetails");

                throw new ArgumentException("GetDbObjectDetails");
            }

            // RTRIM on the catalog side makes stored values with trailing blanks match the given
            // names. Here the match is on PROCNAME, unlike GetDbObject, which matches
            // SPECIFICNAME.
            string aFilter = " where RTRIM(PROCSCHEMA) = '" + EscapeLiteral(schemaName) + "' and RTRIM(PROCNAME) = '" + EscapeLiteral(uniqueName) + "'";

            return base.GetSQLCommand(getSQLDetails(aFilter));
        }

        /// <summary>
        /// Returns the sql used to query for procedure details
        /// </summary>
        /// <param name="aFilter">The filter string to apply to the query</param>
        /// <returns>A string containing the sql</returns>
        private string getSQLDetails(string aFilter)
        {
            // A null filter becomes empty, so the query returns the parameters of every active
            // procedure.
            if (aFilter == null)
            {
                aFilter = "";
            }
            // Parameter mode is derived from ROWTYPE: 'P' gives IN, 'O' gives OUT, and anything
            // else gives INOUT. Parameters are joined to their routine on specific name, version
            // and schema, so each active version only gets its own parameters. Rows are ordered by
            // specific name, then ordinal, so each procedure's parameters come out in declaration
            // order.
            return "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, "
                    + "TYPENAME, UDSCHEMA, DATATYPEID, SOURCETYPEID, CAST(LENGTH AS int) AS LENGTH, "
                    + "CAST(SCALE AS int) AS SCALE, PARM_MODE, COLLID, AS_LOCATOR, ENCODING_SCHEME, "
                    + "ROWTYPE, ORDINAL, ISBINARYDATA "
                    + "FROM "
                    + "(SELECT PARMS.SCHEMA AS PROCSCHEMA, PARMS.NAME AS PROCNAME, "
                    + "PARMS.SPECIFICNAME AS SPECIFICNAME, "
                    + "PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, "
                    + "DATATYPEID, SOURCETYPEID, LENGTH, SCALE, CASE ROWTYPE "
                    + "WHEN 'P' THEN 'IN' WHEN 'O' THEN 'OUT' ELSE 'INOUT' END AS PARM_MODE, "
                    + "ROUT.COLLID AS COLLID, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL, PARMS.SUBTYPE AS ISBINARYDATA "
                    + "FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT "
                    + "WHERE ROUT.ROUTINETYPE = 'P' "
                    + "AND ROUT.SPECIFICNAME = PARMS.SPECIFICNAME "
                    + "AND ROUT.VERSION = PARMS.VERSION "
                    + "And (ROUT.ACTIVE = 'Y' or ROUT.ACTIVE='') "
                    + "AND ROUT.SCHEMA = PARMS.SCHEMA "
                    + ") AS TEMP "
                    + aFilter + " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC ";

        }


        /// <summary>
        /// Get the SET CURRENT PROCEDURE VERSION command for the dataconn object
        /// It is assumed that the version number is already escaped
        /// </summary>
        /// <returns>The VSCommand object that contains the command to set the procedure version of the dataconn instance</returns>
        public override VSCommand GetSetCurrentRoutineVersion(string version)
        {
            // The version goes in through a parameter marker instead of being spliced into the SQL
            // text. A null version is sent as an empty string.
            VSCommand cmd = this.VsConnectionInst.CreateCommand("SET CURRENT ROUTINE VERSION = ?");
            VSParameter newParam = cmd.CreateParameter();
            cmd.DbCommandInst.Parameters.Add(newParam.DbParameterInst);
            newParam.DbParameterInst.Value = version != null ? version : "";

            return cmd;
        }
    }
}
