/*
 * Supplies the SQL that a database add-in uses to read stored procedures and their parameters from
 * the server's catalog, and generates CREATE, DROP and drop-then-create scripts for them. Catalog
 * queries are built as text and handed to the base class's GetSQLCommand. Names and signatures are
 * split by getProcNameParamTypes and embedded through escapeSqlLiteral. Script generation runs
 * from GetAlterDDL into GetDropDDL and GetCreateDDL. GetCreateDDL and getGrantRevokeDDL collect
 * problems in the shared validationErrors field, which GetCreateDDL and GetAlterDDL reset on entry
 * and turn into a VSCreateDDLException that carries the partial script.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utils;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class ProcedureIfx: VSProc
    {
        /// <summary>
        /// Copied from BravoZa.Core.StatementSeparator when the object is constructed;
        /// GetAlterDDL places it between the sections of its drop-then-create script.
        /// </summary>
        public string statementSeparator;
        /// <summary>
        /// Messages gathered while a script is built; a non-empty value at the end of GetCreateDDL
        /// or GetAlterDDL makes them throw. Both reset it on entry, so it reflects the most recent
        /// call.
        /// </summary>
        public string validationErrors ="";
        public ProcedureIfx(VSConnection vsConnection):base (vsConnection)
        {
            // Points NameColumnName at SIGNATURE, one of the column aliases that GetDbObject
            // produces.
            this.NameColumnName = "SIGNATURE";
            statementSeparator = BravoZa.Core.StatementSeparator;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted SQL literal, e.g. it's
        /// becomes it''s. Null passes through, and concatenating a null into the query text adds
        /// nothing.
        /// </summary>
        private static string escapeSqlLiteral(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Fetches a procedure's stored text from sysprocbody joined to sysprocedures; rows are
        /// ordered by procid and seqno so the text pieces of each procedure come back in sequence.
        /// </summary>
        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            string tempVSCmndText = "";
            // Double quotes are removed before quoting, so both "dba" and dba match the owner
            // column; TRIM(trailing ' ') on the column side keeps trailing blanks stored in the
            // catalog out of the comparison.
            string specificName = escapeSqlLiteral(owner.Replace("\"", ""));
            string uName = escapeSqlLiteral(uniqueName.Replace("\"",""));
            string[] nameandParmTypes = getProcNameParamTypes(uniqueName);
            // Without a parenthesised type list the whole name is matched against procname, so
            // every procedure with that name matches; with one, e.g. p(integer,char), procname
            // must be p and ifx_param_types(a.procid) must be integer,char.
            if (nameandParmTypes[1] == null)
            {
                tempVSCmndText = "    TRIM(trailing ' ' from owner) = '" + specificName + "'\n" + " and TRIM(trailing ' ' from procname) = '" + uName + "'\n" +
                    " \n" + " order by a.procid, a.seqno asc \n ";
            }
            else
            {
                tempVSCmndText = "    TRIM(trailing ' ' from owner) = '" + specificName + "'\n" + " and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(nameandParmTypes[0]) + "'\n" +
                   " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = '" + escapeSqlLiteral(nameandParmTypes[1]) + "'\n" + " order by a.procid, a.seqno asc \n ";
            }

            // The predicates built above are appended directly after the join conditions, so they
            // must begin with a column test and not with AND.
            string cmndText = "select CAST(a.data AS LVARCHAR) as \"TEXT\" from sysprocbody a, sysprocedures b where " +
                "a.datakey = 'T' and a.procid = b.procid and " + tempVSCmndText;

            return base.GetSQLCommand(cmndText);
        }

        /// <summary>
        /// Lists every procedure in the FROM source named by RoutineIfx.GetObjectList, renaming
        /// catalog columns to fixed aliases and filling columns that have no catalog counterpart
        /// with constants such as '' and 0.
        /// </summary>
        public override VSCommand GetDbObject()
        {
            string objectListAlias=null;
            // The alias comes back through the out parameter and is spliced into FROM as plain
            // text.
            RoutineIfx.GetObjectList(DbConnection, 't', out objectListAlias);

            // order by 2, 1 sorts by PROCNAME, then PROCSCHEMA.
            string cmndText = "select \n" +
                "    owner as \"PROCSCHEMA\", \n" +
                "    procname as \"PROCNAME\", \n" +
                "    specificname as \"SPECIFICNAME\", \n" +
                "    signature as \"SIGNATURE\", \n" +
                "    owner as \"DEFINER\", \n" +
                "    numargs as \"PARM_COUNT\", \n" +
                "    '' as  \"FENCED\", \n" +
                "    langname as \"LANGUAGE\", \n" +
                "    externalname as \"CLASS\", \n" +
                "    externalname as \"JAR_ID\", \n" +
                "    paramstyle as \"PARM_STYLE\", \n" +
                "    '' as \"CONTAINS_SQL\", \n" +
                "    'M' as \"PROGRAM_TYPE\", \n" +
                "    0 as \"RESULT_SETS\", \n" +
                "    documentation as \"REMARKS\", \n" +
                "    '' as \"PACKAGENAME\" \n" +
                "from  \n" +
                "    " + objectListAlias + "\n" +
                "order by 2, 1";

            VSCommand procedureCommand = GetSQLCommand(cmndText);
            return procedureCommand;
        }

        /// <summary>
        /// Returns the catalog row for one procedure, read straight from sysprocedures; a null or
        /// empty schema or name is traced and throws ArgumentException.
        /// </summary>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            if (uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string[] nameandParmTypes = getProcNameParamTypes(uniqueName);
            string specificName = "";

            // For p(integer) the WHERE text tests owner, procname = 'p' and
            // ifx_param_types(procid) = 'integer'; for a plain p only owner and procname are
            // tested.
            if (nameandParmTypes[1] != null)
            {
                specificName = "    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + "'\n" + " and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(nameandParmTypes[0]) + "'\n" +
                " and TRIM(trailing ' ' from ifx_param_types(procid)) = '" + escapeSqlLiteral(nameandParmTypes[1]) + "'\n";
            }
            else
            {
                specificName = "    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + "'\n" + " and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(nameandParmTypes[0]) + "'\n";
            }

            // PROCNAME falls back to procname wherever specificname is null.
            string cmndText = "SELECT \n" +
               "    owner as \"PROCSCHEMA\",  \n" +
               "    nvl(specificname, procname) as \"PROCNAME\",  \n" +
               "    specificname as \"SPECIFICNAME\", \n" +
               "    owner as \"DEFINER\", \n" +
               "    numargs as \"PARM_COUNT\", \n" +
               "    '' as \"FENCED\", \n" +
               "    '' as \"LANGUAGE\", \n" +
               "    '' as \"CLASS\", \n" +
               "    '' as \"JAR_ID\", \n" +
               "    paramstyle as \"PARM_STYLE\", \n" +
               "    '' as \"CONTAINS_SQL\", \n" +
               "    '' as \"PROGRAM_TYPE\", \n" +
               "    0 as \"RESULT_SETS\", \n" +
               "    '' as \"REMARKS\", \n" +
               "    '' as \"PACKAGENAME\"  \n" +
               "from  sysprocedures \n" +
               "where \n" + 
               specificName + 
               " order by \n" +
               "    \"PROCSCHEMA\", \"PROCNAME\" \n";

            return this.GetSQLCommand(cmndText);
        }

        /// <summary>
        /// Returns one row per parameter of the named procedure, using the query text from
        /// getProcedureDetailsSQL; null or empty arguments throw ArgumentException after tracing.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            string tempVSCmndText = "";

            if ((schemaName == null) || (schemaName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            if (uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string[] nameandParmTypes = getProcNameParamTypes(uniqueName);
            // With a type list the name and the types are matched separately; otherwise the whole
            // uniqueName is matched against nvl(specificname, procname), so a specific name also
            // finds the procedure.
            if (nameandParmTypes[1] != null)
            {
                tempVSCmndText = "    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + "'\n" + " and TRIM(trailing ' ' from procname) = '" + escapeSqlLiteral(nameandParmTypes[0]) + "'\n" +
                    " and TRIM(trailing ' ' from ifx_param_types(p.procid)) = '" + escapeSqlLiteral(nameandParmTypes[1]) + "'\n";
            }
            else
            {
                tempVSCmndText = "    TRIM(trailing ' ' from owner) = '" + escapeSqlLiteral(schemaName) + "'\n" + " and TRIM(trailing ' ' from nvl(specificname, procname)) = '" + escapeSqlLiteral(uniqueName) + "'\n";
            }

            String cmndText=getProcedureDetailsSQL(tempVSCmndText);

            return base.GetSQLCommand(cmndText);
        }
        /// <summary>
        /// Parameter rows for all procedures, narrowed by Filter when one is set.
        /// </summary>
        public override VSCommand GetDbObjectDetails()
        {
            string specificName=null;
            // ' 1 = 1' is always true, so with no Filter, or a null filter string, every parameter
            // row is returned.
            if (Filter == null)
                specificName= " 1 = 1";
            else
                specificName = Filter.GetFilterString("OWNER", "PROCNAME");

            if (specificName == null)
                specificName = " 1 = 1";
            else
                specificName = specificName.Remove(0, 6); //to remove 'where'
            string cmndText = getProcedureDetailsSQL(specificName);
        
          return base.GetSQLCommand(cmndText);
        }
        /// <summary>
        /// Builds the parameter query: a null filter becomes empty, the filter text goes to
        /// RoutineIfx.GetObjectList, and the alias it returns is the FROM source; rows sort by
        /// PROCNAME, then PROCSCHEMA.
        /// </summary>
        private string getProcedureDetailsSQL(string filter)
        {
            if (filter == null)
                filter = "";

            string objectListAlias=null;
            RoutineIfx.GetObjectList(DbConnection, filter, out objectListAlias);

            string cmndText = "SELECT \n" +
                "    owner as \"PROCSCHEMA\", " +
                " \n    procname as \"PROCNAME\", " +
                " \n    parmname as \"PARMNAME\"," +
                " \n    specificname as \"SPECIFICNAME\"," +
                " \n    ordinal as \"ORDINAL\", " +
                " \n    typename as \"TYPENAME\", " +
                " \n    xtdtypes_owner as \"UDSCHEMA\", " +
                " \n    xtdtypes_name as \"SOURCETYPE\", " +
                " \n    'Y' as \"NULLS\", " +
                " \n    length as \"LENGTH\", " +
                " \n    scale as \"SCALE\", " +
                " \n    direction as \"PARM_MODE\", " +
                " \n    as_locator as \"AS_LOCATOR\", " +
                " \n    0 as \"PCODEPAGE\", " +
                " \n    0 as \"ISBINARYDATA\", " +
                " \n    0 as \"DBCS_CODEPAGE\" " +
                " \nfrom  " +
                "\n    " + objectListAlias + "\n" +
                "order by 2, 1";

            return cmndText;
        }
        /// <summary>
        /// Asks the connection's PrivilegeRoutineObjectProvider for GRANT and REVOKE statements for
        /// Routine.Grant; if conn, its VsConnInst or the provider is null, the result is empty.
        /// </summary>
        private string getGrantRevokeDDL(DataConn conn, t Routine)
        {
            string dataCColQuery = "";
            try
            {
                if ((conn != null) && (conn.VsConnInst != null) && (conn.VsConnInst.PrivilegeRoutineObjectProvider != null))
                    dataCColQuery = dataCColQuery + conn.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(Routine.Grant, Routine);
            }
            catch (VSCreateDDLException ex)
            {
                // A VSCreateDDLException with a message adds a localized heading and the message
                // to validationErrors and keeps the partial DDL it carries, so GetCreateDDL later
                // throws with that DDL included; one without a message is dropped.
                if ((ex.Message != null) && (ex.Message.Length > 0))
                {
                    this.validationErrors = this.validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    this.validationErrors = this.validationErrors + ex.Message + "\r\n";
                    dataCColQuery = dataCColQuery + ex.DDL;
                }
            }
            catch (Exception ex)
            {
                // Any other failure is only traced, and the empty text gathered so far is
                // returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, ex.StackTrace);
            }

            return dataCColQuery;
        }
        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out Boolean visible, out Boolean enabled)
        {
            // Keeps the debug command hidden and disabled for every procedure.
            visible = enabled = false;
        }
        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
            
        }
        /// <summary>
        /// Builds DROP SPECIFIC PROCEDURE when a specific name exists, else DROP PROCEDURE with a
        /// mode-free signature, followed by a terminator line. With schema dba: specific sp1 gives
        /// DROP SPECIFIC PROCEDURE dba.sp1; name p(IN integer) gives DROP PROCEDURE dba.p(integer);
        /// name p gives dba.p().
        /// </summary>
        public override string GetDropDDL(IProcedure dbObject)
        {
            string dropObjName = null;
            // The out value of VSIdentifiers.IsQuoteIdentifier becomes the terminator line written
            // after the statement; when that call returns false the terminator is @.
            if (Utilities.Common.VSIdentifiers.IsQuoteIdentifier(QuoteOption.ProviderObject, out dropObjName) == false)
            {
                dropObjName = "@";
            }
            string dropDDL = "DROP ";
            t routine = (t)dbObject;

            string schemaPrefix = routine.SchemaName;
            if (schemaPrefix != null && schemaPrefix.Trim().Length > 0)
            {
                schemaPrefix += ".";
            }

            if (routine.SpecificName != null && routine.SpecificName.Trim().Length > 0)
            {
                dropDDL += "SPECIFIC PROCEDURE " + schemaPrefix + routine.SpecificName + "\r\n";
            }
            else
            {
               
               dropDDL += "PROCEDURE ";
               
               if (routine.SchemaName != null && routine.SchemaName.Length > 0)
               {
                   dropDDL += routine.SchemaName + ".";
               }

               // Parameter modes are removed so that only the types remain in the signature.
               string temp_StoreProcName = getSignatureWithoutMode(routine.Name);

               int index = 0;

               // A bare name gets an empty parameter list, producing p().
               if ((index = temp_StoreProcName.IndexOf("(")) == -1)
                   temp_StoreProcName += "()";

               dropDDL += temp_StoreProcName + "\r\n";


            }
            dropDDL += dropObjName + "\r\n";
            return dropDDL;
        }
        /// <summary>
        /// Same as GetDropDDL(dbObject), except that the caller's schemaName prefixes the specific
        /// name; the name-based branch still uses routine.SchemaName.
        /// </summary>
        public override string GetDropDDL(IProcedure dbObject,string schemaName)
        {
            string dropObjName = null;
            if (Utilities.Common.VSIdentifiers.IsQuoteIdentifier(QuoteOption.ProviderObject, out dropObjName) == false)
            {
                dropObjName = "@";
            }
            string dropDDL = "DROP ";
            t routine = (t)dbObject;

            string schemaPrefix = schemaName;
            if (schemaPrefix != null && schemaPrefix.Trim().Length > 0)
            {
                schemaPrefix += ".";
            }

            if (routine.SpecificName != null && routine.SpecificName.Trim().Length > 0)
            {
                dropDDL += "SPECIFIC PROCEDURE " + schemaPrefix + routine.SpecificName + "\r\n";
            }
            else
            {
                dropDDL += "PROCEDURE ";
                
                if (routine.SchemaName != null && routine.SchemaName.Length > 0)
                {
                    dropDDL += routine.SchemaName + ".";
                }

                string temp_StoreProcName = getSignatureWithoutMode(routine.Name);

                int index = 0;

                if ((index = temp_StoreProcName.IndexOf("(")) == -1)
                    temp_StoreProcName += "()";

                dropDDL += temp_StoreProcName + "\r\n";

            }
            dropDDL += dropObjName + "\r\n";
            return dropDDL;
        }
        public override string GetDropSource(IProcedure dbObject)
        {
            // Only the first line, the DROP statement, gets the -- prefix; the terminator line
            // after it does not.
            string dropDDL = "-- " + this.GetDropDDL(dbObject);
            return VSProviderUtil.GenerateDrop(dropDDL);

        }
        public override string GetDropSource(IProcedure dbObject,string schemaName)
        {
            string dropDDL = "-- " + this.GetDropDDL(dbObject,schemaName);
            return VSProviderUtil.GenerateDrop(dropDDL);

        }
        /// <summary>
        /// Assembles CREATE PROCEDURE, optional SPECIFIC and WITH lines, the body, END PROCEDURE,
        /// optional DOCUMENT and WITH LISTING IN lines, then any grant statements. routine.Parent
        /// must be a DataConn, since its VsConnInst is used without a null test.
        /// </summary>
        public override string GetCreateDDL(IProcedure dbObject)
        {
            // Reset first, because getGrantRevokeDDL appends to the same field before the final
            // check.
            validationErrors = "";
            t routine = (t)dbObject;
            DataConn conn = (DataConn)routine.Parent;

            // Schema prefix for the SPECIFIC clause: dba becomes dba., while a blank schema is
            // left as it is.
            string specificName = routine.SchemaName;
            if (specificName != null && specificName.Trim().Length > 0)
            {
                specificName += ".";
            }

            if (VSXMLParser.IsStringWhiteSpace(routine.Name))
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }

            string strError = null;
            // Error text from routine.c is added to validationErrors, but generation continues so
            // that the partial script can travel with the exception.
            string cName = routine.c(conn.VsConnInst, out strError);
            if (strError != null && strError.Length > 0)
            {
                validationErrors = validationErrors + strError;
            }

            string retVal = "CREATE PROCEDURE " + cName + "\r\n";


            if (routine.g() != null && routine.g().Length > 0)
                retVal = retVal + routine.g() + "\r\n";

            if (routine.SpecificName != null && routine.SpecificName.Length > 0)
                retVal = retVal + " SPECIFIC " + specificName + routine.SpecificName + "\r\n";

            if (routine.m() != null && routine.m().Length > 0)
            {
                retVal = retVal + " WITH (" + routine.m() + ")\r\n";
            }

            retVal = retVal + routine.Body + "\r\n";

            retVal += "END PROCEDURE \r\n";
         
            // A comment ok ends the script with DOCUMENT 'ok'; null and empty comments add
            // nothing.
            if (routine.Comment != null)
            {
                if (routine.Comment.Length > 0)
                    retVal = retVal + "DOCUMENT '" + escapeSqlLiteral(routine.Comment) + "'\r\n";
            }

            if (routine.f() != null)
            {
                if (routine.f().Length > 0)
                    retVal = retVal + "WITH LISTING IN '" + routine.f() + "'\r\n";
            }


            string grantDDL = this.getGrantRevokeDDL(conn, routine);
            
            // Grant text is followed by the statement separator only when it contains
            // non-whitespace.
            if (VSXMLParser.IsStringWhiteSpace(grantDDL) == false)
            {
                retVal += grantDDL;
                retVal += "\r\n" + BravoZa.Core.StatementSeparator;
            }

            // All errors are reported together after the whole script is built;
            // VSCreateDDLException carries both the messages and retVal.
            if (validationErrors != null)
            {
                if (validationErrors.Length > 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DTAG_Dialog).TraceError, validationErrors);
                    throw new VSCreateDDLException(validationErrors, retVal);
                }
            }
          
            return retVal;
        }
        /// <summary>
        /// Returns null when either object is null or when both curSP.a(origSP) and isSQLBodyDirty
        /// return false; otherwise a script that drops the original procedure and creates the new
        /// one.
        /// </summary>
        public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
        {
            string alterScript = null;
            validationErrors = "";
            try
            {
                t curSP = (t)newDbObject;
                t origSP = (t)oldDbObject;

                if (origSP != null)
                {
                    if (curSP != null)
                    {

                        if (curSP.a(origSP) || isSQLBodyDirty(origSP, curSP))
                        {
                            // alterScript starts as null, and concatenating null in C# yields the
                            // empty string, so the script begins with a separator line.
                            alterScript = alterScript + "\r\n" + statementSeparator + "\r\n";
                            // The drop sits between the errors off and errors on option lines; the
                            // create comes after the on line.
                            alterScript += "-- <ScriptOptions errors= \"off\"/>";
                            alterScript = alterScript + "\r\n" + statementSeparator + "\r\n";
                            alterScript += GetDropDDL(origSP);
                            alterScript += "-- <ScriptOptions errors= \"on\"/>";
                            alterScript = alterScript + "\r\n" + statementSeparator + "\r\n";
                            alterScript += GetCreateDDL(curSP);
                        }

                        else
                            return null;
                    }
                    else
                        return null;
                }
                else
                {
                    return null;
                }
            }
            catch (VSCreateDDLException e)
            {
                // GetCreateDDL threw after the drop part was appended, so its partial create
                // script is added here; validationErrors, set by GetCreateDDL, then triggers the
                // rethrow below with the whole alter script.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DTAG_Dialog).TraceError, e.StackTrace);
                alterScript = alterScript + e.DDL;
            }
            catch (Exception ex)
            {
                // Other failures, such as casting an object that is not t, are traced, and
                // whatever script was built so far is returned, null if none.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DTAG_Dialog).TraceError, ex.StackTrace);
            }

            if (validationErrors != null)
            {
                if (validationErrors.Length > 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DTAG_Dialog).TraceError, validationErrors);
                    throw new VSCreateDDLException(validationErrors, alterScript);
                }
            }

            return alterScript;
        }

        /// <summary>
        /// Extracts the original's body with IBMVSDesignerUtilities.LocateSPBody and compares it
        /// case-sensitively with the current body. A null argument gives false; an empty original
        /// body counts as dirty only if the current body is non-empty, and a null one only if the
        /// current body is non-null.
        /// </summary>
        public bool isSQLBodyDirty(t orig_SP, t cur_SP)
        {
            if (cur_SP != null)
            {
                if (orig_SP != null)
                {
                    if (orig_SP.Body != null)
                    {
                        if (orig_SP.Body.Length > 0)
                        {
                            string dbBody = String.Empty;
                            dbBody = IBMVSDesignerUtilities.LocateSPBody(orig_SP.Body);
                            if (string.Compare(dbBody, cur_SP.Body,false) != 0)
                                return true;
                            else
                                return false;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(cur_SP.Body))
                                return false;
                            else
                                return true;
                        }
                    }
                    else
                        if (cur_SP.Body == null)
                            return false;
                        else
                            return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new SPParamPropertiesIfx(VsConnectionInst);
        }
        /// <summary>
        /// Both methods store into UIParamPropertiesInst, so this call replaces any
        /// parameter-properties instance with the return-type one it returns.
        /// </summary>
        public override Property.UIPropertyClass CreateUIRtnTypePropertyInst()
        {
            UIParamPropertiesInst = new RoutineReturnTypePropertiesIfx(VsConnectionInst);
            return UIParamPropertiesInst;
        }
        /// <summary>
        /// Builds drop procedure schema.name, with the schema passed through
        /// SQLIdentifierFormatter.FormatModelIdentifier and uniqueName appended as given; null or
        /// empty arguments throw ArgumentException after tracing.
        /// </summary>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Design).TraceError, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }

            if (uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Design).TraceError, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }

            string cmndText = "drop procedure " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + uniqueName;
            VSCommand vsCmd = base.GetSQLCommand(cmndText);
            return vsCmd;
        }

        /// <summary>
        /// Splits a signature into name and parameter-type text: p(integer,char) gives [p,
        /// integer,char], and p gives [p, null]. Text after the first ) is ignored, and a ( with no
        /// ) makes Substring throw.
        /// </summary>
        public string[] getProcNameParamTypes(string signature)
        {
            string[] nameandparmtypes = new string[2];
            int start_index = 0;
            start_index = signature.IndexOf("(");
            if (start_index != -1)
            {
                nameandparmtypes[0] = signature.Substring(0, start_index);
                start_index++;
                nameandparmtypes[1] = signature.Substring(start_index, signature.IndexOf(")") - start_index);
            }
            else
            {
                nameandparmtypes[0] = signature;
            }

            return nameandparmtypes;

        }
        /** to remove the parameter mode **/
        public string getSignatureWithoutMode(string signature)
        {
            string signatureTemp = "";
            string tempSignature = "";

            int index_firstBR = 0;

            // Example: p(IN integer,OUT char) is cut after the ( into the pieces IN integer and
            // OUT char); each piece loses everything up to its first space, giving
            // p(integer,char). A signature with no ( is returned unchanged.
            index_firstBR = signature.IndexOf("(");
    
            if (index_firstBR != -1)
            {
                    signatureTemp = signature.Substring(0, index_firstBR + 1);
                    tempSignature += signatureTemp;

                    signature = signature.Substring(signatureTemp.Length);

                    char[] delim = new char[1];
                    delim[0] = ',';

                    String[] list = signature.Split(delim);
                    int index_mode = 0;
                    int index_test = 0;

                    for (index_test = 0; index_test < list.Length; index_test++)
                    {
                        // A piece in which references starts before its first space is kept whole,
                        // as is a piece without any space.
                        index_mode = list[index_test].IndexOf("references");
                        int indexOfSpace = list[index_test].IndexOf(" ");
                        if ((indexOfSpace > -1))
                        {

                            if (index_mode == -1 || indexOfSpace < index_mode)
                            {
                                list[index_test] = list[index_test].Substring(indexOfSpace + 1);
                            }
                        }

                        tempSignature = tempSignature + list[index_test] + ",";
                    }

                    // Every piece was followed by a comma, so the last comma is removed; the
                    // closing ) stays because it belonged to the final piece.
                    tempSignature = tempSignature.Remove(tempSignature.Length - 1);
                    return tempSignature;
                }
            return signature;
        }
        
        /// <summary>Deploy an MS WebService.</summary>
        /// <returns>true if deployment success else false</returns>
        /// <param name="schemaName">The procedure's schema name</param>
        /// <param name="objectName">The procedure name</param>
        public override bool DeployMSWebService(string schemaName, string objectName)
        {
            // The command text is schema.object and CommandType is StoredProcedure, so the command
            // names the procedure directly instead of holding SQL text.
            VSCommand cmd = VsConnectionInst.CreateCommand(schemaName + "." + objectName);
            cmd.DbCommandInst.CommandType = System.Data.CommandType.StoredProcedure;
            return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, cmd.DbCommandInst);
        }

        /// <summary>Deploy an IBM WebService.</summary>
        /// <returns>true if deployment success else false</returns>
        /// <param name="schemaName">The procedure's schema name</param>
        /// <param name="objectName">The procedure name</param>
        public override bool DeployIBMWebService(string schemaName, string objectName)
        {
            // Built the same way as in DeployMSWebService, then passed to the connection's
            // IBMWebServiceProvider.
            VSCommand cmd = VsConnectionInst.CreateCommand(schemaName + "." + objectName);
            cmd.DbCommandInst.CommandType = System.Data.CommandType.StoredProcedure;
            return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmd.DbCommandInst);;
        }
    }


}
