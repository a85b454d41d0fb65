using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcxml;
using XmlDocList = System.Xml;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class ProcedureIfx : VSProc
    {
        public string statementSeparator;
        public string validationErrors = "";
        private static string[] IDS_OPTIONS = {"PROCNAME",
                                    "SPECIFICNAME",
				                    "PROCSCHEMA",
				                    "DEFINER",
				                    "PARM_COUNT",
				                    "LANGUAGE",
				                    "RESULT_SETS",
				                    "PROGRAM_TYPE",
				                    "SPECIFICSCHEMA",
				                    "VERSION",
				                    "ROUTINE_MODIFIER",
				                    "LISTING_FILE_NAME",
				                    "REFERENCING",
				                    "COLUMNS", "SQLBody"};

        private static bool[] SUPPORTED_ALTER_OPTIONS = {false,
									 false,
									 false,
									 false,
									 false,
									 false,
									 false,
									 false,
									 false,
									 false,
									 true,
									 false,
									 false,
									 false,
                                     false};

        public ProcedureIfx(VSConnection vsConnection)
            : base(vsConnection)
        {
            NameColumnName = "SIGNATURE";
            statementSeparator = Core.StatementSeparator;
        }

        private static string escapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            string sFilter = "";

            string sOwnerPreProcessed = owner.Replace("\"", "");
            string sUniqueNamePreProcessed = uniqueName.Replace("\"", "");

            // Appending "()" makes procTokens[1] the empty string instead of null, so the else
            // branch below runs and filters ifx_param_types against ''. The first branch is
            // reached only when uniqueName has ")" but no "(", which throws inside
            // getProcNameParamTypes.
            if ((uniqueName.IndexOf("(") == -1) &&
                (uniqueName.IndexOf(")") == -1))
            {
                uniqueName += "()";
            }
            string[] procTokens = getProcNameParamTypes(uniqueName);

            /* Filter on procname and parmtypes */
            if (procTokens[1] == null)
            {
                // Catalog names are padded with trailing blanks, so both sides are compared after
                // TRIM(trailing ...). The quote-stripped name goes into a quoted literal with
                // single quotes doubled.
                sFilter = "    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(sOwnerPreProcessed) + "'\n"
                        + " and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(sUniqueNamePreProcessed) + "'\n"
                        + " \n "
                        + "order by a.procid, a.seqno asc \n ";
            }
            else
            {
                sFilter = "    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(sOwnerPreProcessed) + "'\n"
                        + " and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(procTokens[0]) + "'\n"
                        + " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = '" + escapeSqlLiteral(procTokens[1]) + "'\n"
                        + "order by a.procid, a.seqno asc \n ";
            }
            // Source text is stored in sysprocbody as several rows per procedure. Ordering by
            // procid, seqno keeps the pieces in sequence so the caller can concatenate them.
            return GetSQLCommand("select CAST(a.data AS LVARCHAR) as \"TEXT\" " +
                                 "from informix.sysprocbody a, informix.sysprocedures b " +
                                 "where a.datakey = 'T' " +
                                 "and a.procid = b.procid " +
                                 "and " + sFilter);
        }

        public override VSCommand GetDbObject()
        {
            string sFilter = null;

            if (Filter != null)
            {
                sFilter = Filter.GetFilterString("owner", "procname");
                // GetFilterString returns a full WHERE clause. Substring(7) drops " where " (seven
                // characters) so the condition can be appended with " and " to the routine refresh
                // query.
                if ((sFilter != null) &&
                     sFilter.StartsWith(" where", StringComparison.InvariantCultureIgnoreCase))
                {
                    sFilter = " and " + sFilter.Substring(7);
                }
            }

            string tmpTable;
            // Without a Filter, system schemas are not excluded.
            RoutineIfx.RefreshRoutines(DbConnection, 't', out tmpTable, sFilter, Filter != null && Filter.ExcludeSystemSchemas);

            // The result columns must keep these aliases, because other code reads rows by these
            // names. Columns Informix lacks are filled with constants so the shape matches other
            // servers. "order by 2, 1" sorts by procname, then owner.
            VSCommand vsCmd = GetSQLCommand(@"select 
    owner as ""PROCSCHEMA"", 
    procname as ""PROCNAME"", 
    specificname as ""SPECIFICNAME"", 
    signature as ""SIGNATURE"", 
    owner as ""DEFINER"", 
    numargs as ""PARM_COUNT"", 
    '' as  ""FENCED"", 
    langname as ""LANGUAGE"", 
    externalname as ""CLASS"", 
    externalname as ""JAR_ID"", 
    paramstyle as ""PARM_STYLE"", 
    '' as ""CONTAINS_SQL"", 
    'M' as ""PROGRAM_TYPE"", 
    0 as ""RESULT_SETS"", 
    documentation as ""REMARKS"", 
    '' as ""PACKAGENAME"" 
from  
    " + tmpTable + @"
order by 2, 1");
            return vsCmd;
        }


        internal virtual VSCommand getSQL(string aFilter)
        {
            return GetSQLCommand(
 @"SELECT 
    owner as ""PROCSCHEMA"",  
    procname as ""PROCNAME"",  
    specificname as ""SPECIFICNAME"", 
    owner as ""DEFINER"", 
    numargs as ""PARM_COUNT"", 
    '' as ""FENCED"", 
    '' as ""LANGUAGE"", 
    '' as ""CLASS"", 
    '' as ""JAR_ID"", 
    paramstyle as ""PARM_STYLE"", 
    variant as ""ROUTINE_MODIFIER"", 
    '' as ""CONTAINS_SQL"", 
    '' as ""PROGRAM_TYPE"", 
    0 as ""RESULT_SETS"", 
    '' as ""REMARKS"", 
    '' as ""PACKAGENAME""  
from  informix.sysprocedures 
where 
" + aFilter +
" order by \n" +
"    \"PROCSCHEMA\", \"PROCNAME\" \n");

        }

        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError,
                                                "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(468, 1, "ArgumentException: GetDbObjectDetails");

                throw new ArgumentException("GetDbObjectDetails");
            }

            string[] procTokens = getProcNameParamTypes(uniqueName);
            string sFilter = "";

            // Unlike GetDbObjectDetails, no "()" is appended here, so a bare name reaches the
            // first branch and matches all overloads.
            if (procTokens[1] == null || procTokens[1].Trim().Length == 0)
            {
                sFilter =
                @"    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + @"'
 and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(procTokens[0]) + @"'
";
            }
            else
            {
                sFilter =
                @"    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + @"'
 and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(procTokens[0]) + @"'
 and TRIM(trailing ' ' from ifx_param_types(procid)) = '" + escapeSqlLiteral(procTokens[1]) + @"'
";
            }

            return getSQL(sFilter);

        }

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError,
                                                "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(218, 1, "ArgumentException: GetDbObjectDetails");

                throw new ArgumentException("GetDbObjectDetails");
            }

            if ((uniqueName.IndexOf("(") == -1) &&
                (uniqueName.IndexOf(")") == -1))
            {
                uniqueName += "()";
            }
            string[] procTokens = getProcNameParamTypes(uniqueName);
            string sFilter = "";

            // Null is unreachable here because "()" was appended above when both parentheses were
            // absent. In that branch the whole uniqueName, including its "(", would be matched as
            // the procname.
            if (procTokens[1] == null)
            {
                sFilter =
                    @"    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + @"'
 and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(uniqueName) + @"'
";
            }
            else if (procTokens[1].Trim().Length == 0)
            {
                sFilter =
                    @"    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + @"'
 and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(procTokens[0]) + @"'
";
            }
            else
            {
                sFilter =
                @"    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + @"'
 and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(procTokens[0]) + @"'
 and TRIM(trailing ' ' from ifx_param_types(p.procid)) = '" + escapeSqlLiteral(procTokens[1]) + @"'
";
            }
            return GetSQLCommand(getSQLDetails(sFilter));
        }

        public override VSCommand GetDbObjectDetails()
        {
            string sFilter = null;
            if (Filter != null)
            {
                sFilter = Filter.GetFilterString("OWNER", "PROCNAME");
                if (sFilter != null)
                {
                    // Remove(0, 6) strips the leading " where" and keeps the condition text. A
                    // null filter string becomes " 1 = 1" so the generated clause still selects
                    // everything.
                    sFilter = sFilter.Remove(0, 6);
                }
                else
                {
                    sFilter = " 1 = 1";
                }

            }
            return GetSQLCommand(getSQLDetails(sFilter));

        }

        internal virtual string getSQLDetails(string filter)
        {
            if(filter == null)
            {
                filter = "";
            }
            string tmpRoutineTable = null;

            // Fills a temporary table with parameter details for the filter, and returns its name
            // through tmpRoutineTable. This must run before the SELECT below can name that table.
            RoutineIfx.RefreshRoutineDetails(DbConnection, filter, out tmpRoutineTable);
            return @"SELECT 
    owner as ""PROCSCHEMA"",  
    procname as ""PROCNAME"",  
    parmname as ""PARMNAME"", 
    specificname as ""SPECIFICNAME"", 
    ordinal as ""ORDINAL"",  
    typename as ""TYPENAME"",  
    xtdtypes_owner as ""UDSCHEMA"",  
    xtdtypes_name as ""SOURCETYPE"",  
    'Y' as ""NULLS"",  
    cast(length as int) as ""LENGTH"",  
    cast(scale as int) as ""SCALE"",  
    direction as ""PARM_MODE"",  
    as_locator as ""AS_LOCATOR"",  
    0 as ""PCODEPAGE"",  
    0 as ""ISBINARYDATA"",  
    0 as ""DBCS_CODEPAGE""  
from  
    "
+ tmpRoutineTable +
@"
order by 2, 1";
        }

        /// <summary>
        /// A VSCreateDDLException from the privilege provider is recorded in validationErrors, and
        /// its partial DDL is still returned. Any other exception is only traced, and the method
        /// returns what was built so far.
        /// </summary>
        protected string generateGrantRevokeStatement_ForPrivileges(DataConn dc, StoredProcedure sp)
        {
            string result = "";
            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSPrivilege vsprv = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (vsprv != null)
                    {
                        result += vsprv.GetGrantRevokeStatement(sp.ListOfPrivileges, sp);
                    }
                }
            }
            catch (VSCreateDDLException cddle)
            {
                if (cddle.Message != null && cddle.Message.Length != 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + cddle.Message + "\r\n";
                    result += cddle.DDL;
                    VsaiDB2Trace.FncData(467, 1, validationErrors);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError,
                    e.StackTrace);
                VsaiDB2Trace.FncData(467, 1, e.StackTrace); 
            }
            return result;
        }

        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName,
            out bool visible, out bool enabled)
        {
            visible = enabled = false;
        }

        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
        }
        public override string GetDropDDL(IProcedure dbObject)
        {
            string DropDDL = "DROP ";
            StoredProcedure _sp = dbObject as StoredProcedure;
            string statementSeparator = null;
            // When the user has no separator setting, "@" is used. The class field of the same
            // name is hidden by this local.
            if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
            {
                statementSeparator = "@";
            }
            string schemaName = _sp.SchemaName;
            if(schemaName != null && schemaName.Trim().Length != 0) {
                 schemaName += ".";
            }

            if (_sp.SpecificName !=null && _sp.SpecificName.Length != 0)
            {
                // A specific name is qualified with the schema and the signature is not used.
                // Otherwise the unquoted parameter types from getSignatureWithoutMode identify the
                // overload, and "()" is added when the name has none.
                DropDDL += "SPECIFIC PROCEDURE " + schemaName + _sp.SpecificName + "\r\n";
            }
            else
            {
                DropDDL += "PROCEDURE ";
                if (_sp.SchemaName != null && _sp.SchemaName.Length != 0)
                {
                    DropDDL += _sp.SchemaName + ".";
                }
                string sig;
                sig = getSignatureWithoutMode(_sp.Name);
                int index = 0;
                index = sig.IndexOf("(");
                if (index == -1)
                {
                    sig = sig + "()";
                }
                DropDDL += sig + "\r\n";
            }
            DropDDL += statementSeparator + "\r\n";
            return DropDDL;
        }

        public override string GetDropDDL( IProcedure dbObject, string schemaName)
        {
            string DropDDL = "DROP ";
            StoredProcedure _sp = dbObject as StoredProcedure;
            string statementSeparator = null;
            if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
            {
                statementSeparator = "@";
            }
                     
            if (schemaName != null && schemaName.Trim().Length != 0)
            {
                schemaName = schemaName + ".";
            }

            if (_sp.SpecificName != null && _sp.SpecificName.Length != 0)
            {
                // This overload writes the schema passed in, not the procedure's own.
                DropDDL += "SPECIFIC PROCEDURE " + schemaName + _sp.SpecificName + "\r\n";
            }
            else
            {
                DropDDL += "PROCEDURE ";
                if (_sp.SchemaName != null && _sp.SchemaName.Length != 0)
                {
                    DropDDL += _sp.SchemaName + ".";
                }
                string sig;
                sig = getSignatureWithoutMode(_sp.Name);
                int index = 0;
                index = sig.IndexOf("(");
                if (index == -1)
                {
                    sig = sig + "()";
                }
                DropDDL += sig + "\r\n";
            }
            DropDDL += statementSeparator + "\r\n";
            return DropDDL;
        }

        public override string GetDropSource(IProcedure dbObject)
        {
            // The drop text is prefixed with "-- " before GenerateDrop, so its first line starts
            // as a comment.
            string result = "-- " + GetDropDDL(dbObject);
            return VSProviderUtil.GenerateDrop(result);
        }

        public override string GetDropSource(IProcedure dbObject, string schemaName)
        {
            string result = "-- " + GetDropDDL(dbObject, schemaName);
            return VSProviderUtil.GenerateDrop(result);
        }

        public override string GetCreateDDL(IProcedure dbObject)
        {
            // Errors are collected across all checks and thrown together at the end with the DDL
            // built so far. Callers can then show both.
            validationErrors = "";

            StoredProcedure _sp = dbObject as StoredProcedure;
            DataConn currentConnection = _sp.Parent as DataConn;
            string schemaName = _sp.SchemaName;

            if(schemaName != null && schemaName.Trim().Length != 0)
            {
                schemaName = schemaName + ".";
            }

            if (!StringUtil.bIsStringValid(_sp.Name))
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }

            string mesg = "";
            string sSignature = _sp.GetSignature(currentConnection.VsConnInst, out mesg);
            if (mesg != null && mesg.Length != 0)
            {
                validationErrors += mesg;
            }

            string sCreateDDL = "CREATE PROCEDURE " + sSignature + "\r\n";
            if (_sp.Referencing != null && _sp.Referencing.Length != 0)
            {
                sCreateDDL += _sp.Referencing + "\r\n";
            }

            if (_sp.SpecificName != null && _sp.SpecificName.Length != 0)
            {
                sCreateDDL += " SPECIFIC " + schemaName + _sp.SpecificName + "\r\n";
            }
            if (_sp.RoutineModifier != null && _sp.RoutineModifier.Length != 0)
            {
                // The routine modifier is written inside WITH ( ... ) exactly as stored, with no
                // validation.
                sCreateDDL += " WITH (" + _sp.RoutineModifier + ")\r\n";
            }
            sCreateDDL += _sp.SQLBody + "\r\n";

            sCreateDDL += "END PROCEDURE \r\n";
            if (_sp.Comment != null && _sp.Comment.Length != 0)
            {
                // The comment text is written between single quotes with embedded quotes
                // doubled.
                sCreateDDL += "DOCUMENT '" + escapeSqlLiteral(_sp.Comment) + "'\r\n";
            }
            if (_sp.ListingFileName != null && _sp.ListingFileName.Length != 0)
            {
                sCreateDDL += "WITH LISTING IN '" + _sp.ListingFileName + "'\r\n";
            }

            string ddb2_priv = generateGrantRevokeStatement_ForPrivileges(currentConnection, _sp);
            if (StringUtil.bIsStringValid(ddb2_priv))
            {
                sCreateDDL += ddb2_priv;
                // Privilege statements follow END PROCEDURE, then a separator taken from Core
                // rather than the user setting.
                sCreateDDL += "\r\n" + Core.StatementSeparator;
            }

            if (validationErrors != null && validationErrors.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, validationErrors);
                VsaiDB2Trace.FncData(466, 1, validationErrors);
                throw new VSCreateDDLException(validationErrors, sCreateDDL);
            }
            return sCreateDDL;
        }

        public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
        {
            string sAlterDDL = null;
            validationErrors = "";

            try
            {
                StoredProcedure newSP = newDbObject as StoredProcedure;
                StoredProcedure oldSP = oldDbObject as StoredProcedure;
                if (oldSP == null || newSP == null)
                {
                    return null; // nothing to alter
                }

                // An in-place ALTER is used only when every changed option is flagged in
                // SUPPORTED_ALTER_OPTIONS and the server allows it. Other changes, including a
                // body-only change, fall to drop-and-recreate. Privilege-only changes take the
                // last branch.
                bool bSPDirty = newSP.isSPDirty(oldSP);
                bool sqlBodyDirty = isSQLBodyDirty(oldSP, newSP);

                string[] sModifiedSPOptions = null;
                bool isAlterOk = false;

                if (bSPDirty)
                {
                    sModifiedSPOptions = getModifiedSPOptions(oldSP, newSP);
                    isAlterOk = isSPAlterOk(sModifiedSPOptions);
                }
                if (bSPDirty && isAlterOk == true)
                {
                    // sAlterDDL starts as null, and concatenation treats null as empty, so the
                    // script begins with a separator line.
                    sAlterDDL = sAlterDDL + "\r\n" + statementSeparator + "\r\n";

                    // Error reporting is switched off around the ALTER, and around the drop in the
                    // next branch. This lets the script continue if the object is missing or the
                    // alter fails. Errors are turned back on before CREATE.
                    sAlterDDL += "-- <ScriptOptions errors= \"off\"/>";

                    sAlterDDL = sAlterDDL + "\r\n" + statementSeparator + "\r\n";

                    sAlterDDL += getAlterDDL(sModifiedSPOptions, newSP, oldSP);

                    sAlterDDL = sAlterDDL + "\r\n" + statementSeparator + "\r\n";
                }
                else if (bSPDirty || sqlBodyDirty)
                {
                    // sModifiedSPOptions is null when only the body changed. In that case
                    // updateMessagePane returns without a message.
                    updateMessagePane(sModifiedSPOptions, oldSP);

                    sAlterDDL = sAlterDDL + "\r\n" + statementSeparator + "\r\n";

                    sAlterDDL += "-- <ScriptOptions errors= \"off\"/>";

                    sAlterDDL = sAlterDDL + "\r\n" + statementSeparator + "\r\n";

                    sAlterDDL += GetDropDDL(oldSP);
                    sAlterDDL += "-- <ScriptOptions errors= \"on\"/>";

                    sAlterDDL = sAlterDDL + "\r\n" + statementSeparator + "\r\n";

                    sAlterDDL += GetCreateDDL(newSP);
                }
                else
                {
                    string sPrivStmt = constructAlterPrivilegesSql(oldSP, newSP);
                    if (sPrivStmt != null && sPrivStmt.Trim().Length > 0)
                    {
                        sAlterDDL = sAlterDDL + "\n\r" + sPrivStmt;
                    }
                }
            }
            catch (VSCreateDDLException alterException)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, alterException.StackTrace);
                // On a validation failure, the partial DDL from the exception is kept.
                // validationErrors, set by the failing step, then causes the rethrow below.
                sAlterDDL = sAlterDDL + alterException.DDL;
                VsaiDB2Trace.FncData(465, 1, alterException.StackTrace);
            }
            catch (Exception runtimeException)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, runtimeException.StackTrace);
                VsaiDB2Trace.FncData(465, 2, runtimeException.StackTrace);
            }
            // Errors collected by nested calls (create, privileges) reach the caller here,
            // together with the whole script built so far.
            if (validationErrors != null && validationErrors.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, validationErrors);
                VsaiDB2Trace.FncData(465, 3, validationErrors);
                VsaiDB2Trace.FncData(465, 4, sAlterDDL);
                throw new VSCreateDDLException(validationErrors, sAlterDDL);
            }
            return sAlterDDL;
        }

        protected string constructAlterPrivilegesSql(StoredProcedure oldsp, StoredProcedure newsp)
        {
            string result = "";
            DataConn currentConnection = newsp.Parent as DataConn;
            try
            {
                // Grant and revoke statements are built only when the new list has at least one
                // entry. Clearing every privilege therefore produces no revoke.
                if (oldsp.ListOfPrivileges != null && newsp.ListOfPrivileges != null && newsp.ListOfPrivileges.Count > 0)
                {
                    VSPrivilege vsprv = currentConnection.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (vsprv != null)
                    {
                        result += vsprv.GetGrantRevokeStatement(oldsp.ListOfPrivileges,
                        newsp.ListOfPrivileges, newsp);
                    }
                }
            }
            catch (VSCreateDDLException cddle)
            {
                if (cddle.Message != null && cddle.Message.Length != 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + cddle.Message + "\r\n";
                    result += cddle.DDL;
                    VsaiDB2Trace.FncData(464, 1, validationErrors);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError,
                    e.StackTrace);
                VsaiDB2Trace.FncData(464, 2, e.StackTrace);
            }
            return result;
        }

        protected void updateMessagePane(string[] sModifiedSPOptions, StoredProcedure oldSP)
        {

            if (sModifiedSPOptions == null)
            {
                return;
            }

            string schemaName = oldSP.SchemaName;
            if(schemaName != null && schemaName.Trim().Length != 0)
            {
                schemaName = schemaName + ".";
            }
            else
            {
                schemaName = "";
            }
            string[] parm1 = { "IDS" };
            string msg = CNLS.loadString("PROC_DROP_MSG", parm1) + "\r\n";

            // Indexes match IDS_OPTIONS and must stay in step with the i == n message cases below.
            // The array comes from getModifiedSPOptions and has the same length.
            for (int i = 0; i < IDS_OPTIONS.Length; i++)
            {
                if (sModifiedSPOptions[i].Length > 0 && !SUPPORTED_ALTER_OPTIONS[i])
                {
                    if (i == 0)
                    {
                        msg += " -" + CNLS.loadString("SUMMARY_PROC_NAME") + "\r\n";
                    }
                    else if (i == 1)
                    {
                        msg += " -" + CNLS.loadString("SUMMARY_SPECIFIC_NAME") + "\r\n";
                    }
                    else if (i == 2)
                    {
                        msg += " -" + CNLS.loadString("IDS_PARAM_LIKE_OWNER") + "\r\n";
                    }
                    else if (i == 4)
                    {
                        msg += " -" + CNLS.loadString("ADDING_REMOVING_PROC_PARAMS") + "\r\n";
                    }
                    else if (i == 11)
                    {
                        msg += " -" + CNLS.loadString("SP_LISTING_FILE_NAME2") + "\r\n";
                    }
                    else if (i == 12)
                    {
                        msg += " -" + CNLS.loadString("SP_REFERENCING2") + "\r\n";
                    }
                    else if (i == 13)
                    {
                        msg += " -" + CNLS.loadString("SP_PARAM_MOD") + "\r\n";
                    }
                    else if (i == 14)
                    {
                        msg += " -" + CNLS.loadString("SP_SQLBODY_MOD") + "\r\n";
                    }
                    else
                    {
                        msg += " -" + sModifiedSPOptions[i] + "\r\n";
                    }
                }
            }
            if (VSServiceProvider.OutputManagerInst != null)
            {
                VSServiceProvider.OutputManagerInst.AddMessage("\r\n" + msg);
            }
        }

        private String getAlterDDL(string[] sModifiedSPOptions, StoredProcedure newSP, StoredProcedure oldSP)
        {
            string sAlterDDL = "";
            try
            {
                string schemaName = newSP.SchemaName;
                if(schemaName != null && schemaName.Trim().Length != 0)
                {
                    schemaName = schemaName + ".";
                }

                if (!StringUtil.bIsStringValid(newSP.Name))
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
                }

                sAlterDDL = "ALTER PROCEDURE " + schemaName + newSP.Name + "\r\n";

                string newRtnModifier = newSP.RoutineModifier;
                string oldRtnModifier = oldSP.RoutineModifier;
                string sModify = "";

                if (newRtnModifier == null)
                {
                    newRtnModifier = "";
                }
                if (oldRtnModifier == null)
                {
                    oldRtnModifier = "";
                }
                
                // MODIFY is added only when the old and new modifier are both non-blank, which
                // changes an existing modifier. Otherwise WITH ( ... ) adds one.
                if( newRtnModifier.Trim().Length > 0 && oldRtnModifier.Trim().Length > 0)
                {
                    sModify = "MODIFY ";
                }

                if (newSP.RoutineModifier != null && newSP.RoutineModifier.Length != 0)
                {
                    sAlterDDL += " WITH (" + sModify + newSP.RoutineModifier + ")\r\n";
                }

                if (validationErrors != null && validationErrors.Length != 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, validationErrors);
                    VsaiDB2Trace.FncData(465, 1, validationErrors);
                    throw new VSCreateDDLException(validationErrors, sAlterDDL);
                }

            }
            catch (Exception e)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
            }

            return sAlterDDL;
        }

        /// <summary>
        /// Opens the connection if it is closed. Any change outside SUPPORTED_ALTER_OPTIONS, or a
        /// server older than 11.10, forces drop-and-recreate. For example, 11.50 passes the version
        /// test and 10.00 fails it.
        /// </summary>
        private bool isSPAlterOk(string[] sModifiedSPOptions)
        {
            DbConnection connection = DbConnection;
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }

            int major = 0;
            int minor = 0;
            UIUtilities.getDBMajorMinorVersion(connection.ServerVersion, out major, out minor);
            // for IDS 11.10+
            if (major == 11 && minor >= 10 || major > 11)
            {
                for (int i = 0; i < IDS_OPTIONS.Length; i++)
                {
                    if (sModifiedSPOptions[i].Length > 0 && !SUPPORTED_ALTER_OPTIONS[i])
                    {
                        return false;
                    }
                }
            }
            // All other earlier versions of IDS
            else
            {
                return false;
            }
            return true;        
        }

        /// <summary>
        /// Each element is "" when unchanged, or the option name when changed. The body at index 14
        /// is compared from the objects directly, not from the XML. The comparison calls Equals on
        /// oldSP.SQLBody, so that value must be non-null.
        /// </summary>
        private string[] getModifiedSPOptions(StoredProcedure oldSP, StoredProcedure newSP)
        {
            XmlDocList.XmlDocument oldXMLDoc = new XmlDocList.XmlDocument();
            XmlDocList.XmlDocument newXMLDoc = new XmlDocList.XmlDocument();
            oldXMLDoc.LoadXml(oldSP.GetXML());
            newXMLDoc.LoadXml(newSP.GetXML());
            string xPath = "/NewDataSet/SP";
            XmlDocList.XmlNodeList oldNodeList = oldXMLDoc.DocumentElement.SelectNodes(xPath);
            XmlDocList.XmlNodeList newNodeList = newXMLDoc.DocumentElement.SelectNodes(xPath);

            string[] oldOptions = getSPOptions(oldNodeList);
            string[] newOptions = getSPOptions(newNodeList);

            string[] result = new string[IDS_OPTIONS.Length];
            for (int i = 0; i < IDS_OPTIONS.Length; i++) {
               
                if (i == 14)
                {
                    if (oldSP.SQLBody.Equals(newSP.SQLBody))
                    {
                        result[i] = "";
                    }
                    else
                    {
                        result[i] = IDS_OPTIONS[i];
                    }
                }
                else if (oldOptions[i].Equals(newOptions[i]))
                {
                    result[i] = "";
                }
                else {
                    result[i] = IDS_OPTIONS[i];
                }
            }

            return result;
        }

        private string[] getSPOptions(XmlDocList.XmlNodeList nodeList)
        {
            XmlDocList.XmlNode node = null;
            String sTextValue = null;
            string[] result = new string[IDS_OPTIONS.Length];

            // When there are several SP nodes, the last one wins. When there are none, every
            // element stays null, which makes the Equals calls in getModifiedSPOptions throw.
            foreach (XmlDocList.XmlNode _node in nodeList)
            {
                for (int i = 0; i < IDS_OPTIONS.Length; i++)
                {
                    node = _node.SelectSingleNode(IDS_OPTIONS[i]);
                    if (node != null)
                    {
                        sTextValue = node.InnerText;
                        result[i] = "";
                        if (sTextValue != null && sTextValue.Length != 0)
                        {
                            result[i] = sTextValue;
                        }
                    }
                    else
                    {
                        result[i] = "";
                    }
                }
            }
            return result;
        }
        public override System.Data.DataSet DeriveResultSetsDS(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                 uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("DeriveResultSets");
            }
            DataSet ds = null;
            string strRoutineResultSets = GetRoutineResultSets(schemaName, uniqueName);
            // No stored definition exists, so the result sets are derived by executing the
            // command. A result is saved only when the XML has child nodes. Reading it back gives
            // the saved form, with MODULENAME added.
            if (strRoutineResultSets == null || strRoutineResultSets.Length == 0)
            {
                VSCommand cmd = GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
                if (cmd == null)
                {
                    throw new VSProviderException("GetDeriveResultSetRoutineCmd failed");
                }
                ds = deriveRs(schemaName, uniqueName, cmd);
                strRoutineResultSets = ds.GetXml();
                XmlDocList.XmlDocument doc = new XmlDocList.XmlDocument();
                doc.LoadXml(strRoutineResultSets);
                if (doc.DocumentElement.ChildNodes.Count != 0)
                    SetRoutineResultSets(schemaName, uniqueName, strRoutineResultSets);
                strRoutineResultSets = GetRoutineResultSets(schemaName, uniqueName);

                if (strRoutineResultSets != null && strRoutineResultSets.Length != 0)
                {
                    DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(strRoutineResultSets);
                    if (dt.DataSet != null)
                    {
                        ds = dt.DataSet;
                    }
                    else
                    {
                        ds = new DataSet();
                        ds.Tables.Add(dt);
                    }
                    addVSDataTableItem(dt, "MODULENAME");
                }
            }
            else if (strRoutineResultSets != null && strRoutineResultSets.Length != 0)
            {
                DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(strRoutineResultSets);
                if (dt.DataSet != null)
                {
                    ds = dt.DataSet;
                }
                else
                {
                    ds = new DataSet();
                    ds.Tables.Add(dt);
                }
                
                addVSDataTableItem(dt, "MODULENAME");
            }

            return ds;
        }
        public override System.Data.DataSet DeriveResultSetsDS(string schemaName, string uniqueName, VSCommand vsCmd)
        {
            DataSet ds = deriveRs(schemaName, uniqueName, vsCmd);

            string strDerivedResults = ds.GetXml();

            SetRoutineResultSets(schemaName, uniqueName, strDerivedResults);

            return ds;
        }
        private DataSet deriveRs(string schemaName, string specificName, VSCommand vsCmd)
        {
            if (schemaName == null || schemaName.Length == 0 || specificName == null || specificName.Length == 0 || vsCmd == null)
            {
                VsaiDB2Trace.FncData(462, 1, "DeriveResultSets");
                throw new ArgumentException("DeriveResultSets");
            }

            string[] sTmp = schemaName.Split('.');

            string sFileName = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";
            if (sTmp.Length > 1)
            {
                // This strips a schema suffix only when it equals this exact marker string. Any
                // other dotted schema is left unchanged.
                if (String.Equals(sFileName, sTmp[1]))
                {
                    schemaName = sTmp[0];
                }
            }

            schemaName = schemaName.Trim();
            specificName = specificName.Trim();
            DataSet ds = null;
            try
            {
                // Step 2: Get the result sets
                ds = vsCmd.DeriveResultSets();
                foreach (DataTable dtresults in ds.Tables)
                {
                    dtresults.Columns.Add(new DataColumn("PROCSCHEMA", typeof(string)));
                    dtresults.Columns.Add(new DataColumn("SPECIFICNAME", typeof(string)));
                    dtresults.Columns.Add(new DataColumn("RSName", typeof(string)));
                    dtresults.Columns.Add(new DataColumn("NativeDB2Type", typeof(string)));
                    foreach (DataRow dr in dtresults.Rows)
                    {
                        dr["PROCSCHEMA"] = schemaName;
                        dr["SPECIFICNAME"] = specificName;
                        dr["RSName"] = dtresults.TableName;
                        // ProviderType holds a DB2Type member name or value. Enum.Parse throws on
                        // anything else, which sends control to the dialog fallback below.
                        DB2Type type = (DB2Type)Enum.Parse(typeof(DB2Type), dr["ProviderType"].ToString());
                        dr["NativeDB2Type"] = VsConnectionInst.VsDataTypeInst._GetDB2TypeFromIBMDataDB2DtypeEnum(type);
                    }
                }
                cleanUpDatasetForMsBug(ref ds);
            }
            catch (Exception e)
            {
                try
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo,
                        "Error discovering result set. Now trying to open UI" + e.Message);
                    VsaiDB2Trace.FncData(462, 2, "Error discovering result set. Now trying to open UI" + e.Message);
                    DataTable altColumns = new DataTable("");
                    DataColumnCollection dcc = altColumns.Columns;
                    dcc.Add(new DataColumn("Name", typeof(string)));
                    dcc.Add(new DataColumn("Schema", typeof(string)));
                    dcc.Add(new DataColumn("Routine", typeof(string)));
                    string sConnIntName = VsConnectionInst.DataConn.ConnectionName;
                    // Makes the connection name agree with the cached one before the dialog uses
                    // the connection.
                    if (VSServiceProvider.FixConnNameInVSCache(VsConnectionInst.DataConn.ConnString, VsConnectionInst.DataConn.InvariantName, out sConnIntName))
                    {
                        VsConnectionInst.DataConn.ConnectionName = sConnIntName;
                    }
                    VSProc _proshell = VsConnectionInst.ProceduresFolderProvider;
                    string DConnProcXMLBuffer = VsConnectionInst.GetXml();
                    string DProcXMLBuffer = "";
                    VSCommand tmpCmd = VsConnectionInst.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, specificName);
                    ds = new DataSet();
                    try
                    {
                        ds = getResultSetDefDataset(VsConnectionInst, schemaName, specificName);
                        cleanUpDatasetForMsBug(ref ds);
                    }
                    catch { }
                    DProcXMLBuffer = _proshell.GetXmlDbObjectDetails(schemaName, specificName);
                    StoredProcedure tmpDProc = new StoredProcedure(VsConnectionInst.DataConn);
                    tmpDProc.SetXML(DProcXMLBuffer);
                    ResultsetDefdlg rSetDef = null;
                    rSetDef = new ResultsetDefdlg();
                    rSetDef.Initialize(ds, tmpCmd, schemaName, tmpDProc.Name, specificName, VsConnectionInst, DConnProcXMLBuffer);
                    rSetDef.StartPosition = FormStartPosition.CenterScreen;
                    rSetDef.ShowDialog();
                }
                catch (Exception e2)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo,
                    "Error showing result set definition UI" + e2.Message);
                    VsaiDB2Trace.FncData(462, 3, e2.Message);
                }
            }
            return ds;
        }

        public bool isSQLBodyDirty(StoredProcedure orig_SP, StoredProcedure cur_SP)
        {
            bool result = false;
            if (cur_SP == null || orig_SP == null)
            {
                return result;
            }
            if ((orig_SP.SQLBody == null && cur_SP.SQLBody == null) ||
            (orig_SP.SQLBody != null && cur_SP.SQLBody != null &&
             orig_SP.SQLBody.Length == 0 && cur_SP.SQLBody.Length == 0))
            {
                return result;
            }

            string cur_SQLBodyExtract = "";
            if (orig_SP.SQLBody != null && cur_SP.SQLBody != null)
            {
                // The body is extracted from the original procedure's text only, and compared
                // case-sensitively with the current body as stored. If exactly one body is null,
                // the procedure counts as dirty.
                cur_SQLBodyExtract = IBMVSDesignerUtilities.LocateSPBody(orig_SP.SQLBody);
                if (String.Compare(cur_SQLBodyExtract, cur_SP.SQLBody, false) != 0)
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Creates the parameter property instance for Informix procedures.
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new SPParamPropertiesIfx(VsConnectionInst);
        }

        /// <summary>
        /// Creates the return type property instance for Informix procedures.
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass CreateUIRtnTypePropertyInst()
        {
            // Assigns the return type property object to the parameter property field, replacing
            // any parameter property instance.
            UIParamPropertiesInst = new RoutineReturnTypePropertiesIfx(VsConnectionInst);
            return UIParamPropertiesInst;
        }

        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
            uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError,
                    "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData(461, 1, "ArgumentException: GetDbObjectDrop");

                throw new ArgumentException("GetDbObjectDrop");
            }
            string sql = "drop procedure ";
            // The schema is formatted as an identifier, but uniqueName is appended as given. A
            // bare name gets "()".
            string localSchema = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            if ((uniqueName.IndexOf("(") == -1) &&
                (uniqueName.IndexOf(")") == -1))
            {
                uniqueName += "()";
            }
            return GetSQLCommand(sql + localSchema + "." + uniqueName);
        }


        /// <summary>
        /// Splits a signature into [name, parameter types]. The second element is null when there
        /// is no "(", and "" for "name()". Callers branch on that difference.
        /// </summary>
        public virtual string[] getProcNameParamTypes(string signature)
        {
            string[] procTokens = new string[2];
            int startIndex = 0;

            startIndex = signature.IndexOf("(");
            if (startIndex == -1)
            {
                procTokens[0] = signature;
            }
            else
            {
                procTokens[0] = signature.Substring(0, startIndex);
                startIndex++;
                // Takes the text between the first "(" and the first ")". If ")" is missing or
                // comes before "(", the length is negative and Substring throws. Callers in this
                // class add "()" when both are absent.
                procTokens[1] = signature.Substring(startIndex, (signature.IndexOf(")") - startIndex));
            }

            return procTokens;
        }


        public virtual string getSignatureWithoutMode(string signature)
        {
            string partSig = "";
            string result = "";
            int startIndex = 0;

            startIndex = signature.IndexOf("(");
            if (startIndex == -1)
            {
                return signature;
            }


            signature = signature.Replace("\"", "");
            startIndex = signature.IndexOf("(");

            // The name is the text before "(" with trailing blanks removed, so "p1 (int)" and
            // "p1(int)" both yield "p1".
            partSig = "\"" + signature.Substring(0, startIndex).TrimEnd() + "\"(";
            result += partSig;
            // startIndex + 1 is the index just past "(". Every ")" is then removed, so nested
            // parentheses in a type are flattened.
            signature = signature.Substring(startIndex + 1).Replace(")", "");
            string[] parms = signature.Split(',');

            for (int i = 0; i < parms.Length; i++)
            {
                int refIndex = parms[i].IndexOf("references");
                int spaceIndex = parms[i].IndexOf(" ");
                if (spaceIndex > -1)
                {
                    if (((refIndex == -1)) || (refIndex > -1 && spaceIndex < refIndex))
                    {
                        // Drops the text up to and including the first space, e.g. "in x integer"
                        // becomes "x integer". A space inside a "references" clause is ignored, so
                        // the mode word before it is still the one dropped.
                        parms[i] = parms[i].Substring(spaceIndex += 1);
                    }
                }
                result += "\"" + parms[i] + "\", ";
            }
            // Removes the trailing ", " left after the last parameter. An empty list "p()" becomes
            // "\"p\"(\"\")" because Split always returns at least one element.
            result = result.Remove(result.Length - 2) + ")";
            return result;
        }

        public override bool DeployMSWebService(String schemaName, String objectName)
        {
            // The name is schema-qualified without quoting, so the command text is "schema.name".
            VSCommand vsCmd = VsConnectionInst.CreateCommand(schemaName + "." + objectName);
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName,
                                                                            objectName,
                                                                            vsCmd.DbCommandInst);
        }

        public override bool DeployIBMWebService(String schemaName, String objectName)
        {
            VSCommand vsCmd = VsConnectionInst.CreateCommand(schemaName + "." + objectName);
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName,
                                                                            objectName,
                                                                            vsCmd.DbCommandInst);
        }
    }
    
}
