/*
 * Builds the SQL that lists Informix user-defined functions and their parameters, reads a
 * function's source text, and generates CREATE, ALTER and DROP scripts, including privilege grants
 * and revokes, for one function object. Catalog queries return VSCommand objects from
 * GetSQLCommand, and the function's name and parameter-type text come from splitting its signature
 * string with getFuncNameParamTypes. DDL generation collects problems in the shared errorText
 * field instead of stopping at the first one, then throws a VSCreateDDLException that carries both
 * the messages and the partial script. GetAlterDDL either chains GetDropDDL and GetCreateDDL or
 * emits only privilege changes, and it relies on that shared field being reset and filled in
 * order. The web-service deploy methods pick a table or scalar run command and hand its database
 * command to the matching deploy provider.
 */
using System;
using System.Data;
using System.Data.OleDb;
using IBM.Data.DB2;
using IBM.Data.Tools.Base;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities.Connectivity;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Filter;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Informix flavour of the function provider: it supplies catalog SQL, DDL text and property
    /// objects to the VSFunc base class, and its DDL methods expect IFunctionIfx objects whose
    /// Parent is a DataConn.
    /// </summary>
    public class FunctionIfx : VSFunc
    {
        /// <summary>
        /// Error messages collected during one DDL generation call. GetCreateDDL and GetAlterDDL
        /// clear it on entry, the privilege helpers append to it, and a non-empty value at the end
        /// makes the caller throw VSCreateDDLException.
        /// </summary>
        string errorText = "";
        #region Constructor...
        public FunctionIfx(VSConnection vsConnection) :
            base(vsConnection)
        {
            // Functions are keyed by their signature column, the same SIGNATURE alias that
            // GetDbObject selects, so unique names passed back to this class look like
            // "name(types)".
            NameColumnName = "SIGNATURE";
            // Parameter property object used by the UI. CreateUITableRtnTypePropertyInst and
            // CreateUIParamPropertyInst later overwrite this same field, so whichever ran last
            // decides which object it holds.
            UIParamPropertiesInst = new UDFPARAMPropertiesIfx(VsConnectionInst);
        }
        #endregion

        #region Stored Procedure definition methods...
        /// <summary>
        /// Builds a query that returns the stored text of one function in chunks. The function is
        /// matched by owner, name and parameter-type text, all with trailing blanks trimmed to
        /// match padded catalog values.
        /// </summary>
        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            String strSQL = "";

            // Splits the unique name into name and parameter text; for example "f(int,char)" gives
            // "f" and "int,char", while "f" with no parenthesis leaves the second entry null.
            string[] funcNameParamTypes = this.getFuncNameParamTypes(uniqueName);
            // A null parameter part selects the branch that compares the parameter types with an
            // empty string. An empty parameter list such as "f()" gives "" and not null, so it
            // takes this branch but still produces the same empty comparison.
            if (funcNameParamTypes[1] != null)
                strSQL = "    TRIM(trailing ' ' from owner) = '" + EscapeSqlLiteral(owner) + "'\n" +
                    " and TRIM(trailing ' ' from procname) = '" + EscapeSqlLiteral(funcNameParamTypes[0]) + "'\n" +
                    " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = '" + EscapeSqlLiteral(funcNameParamTypes[1]) + "'\n" +
                    " order by a.procid, a.seqno asc \n ";
            else
                strSQL = "    TRIM(trailing ' ' from owner) = '" + EscapeSqlLiteral(owner) + "'\n" +
                    " and TRIM(trailing ' ' from procname) = '" + EscapeSqlLiteral(funcNameParamTypes[0]) + "'\n" +
                    " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = ''\n" +
                    " order by a.procid, a.seqno asc \n ";

            // The rows are ordered by procid and then seqno so that the text chunks of one
            // function come back in stored order and can be joined in sequence.
            return GetSQLCommand(
                "select CAST(a.data AS LVARCHAR) as \"TEXT\" " +
                "from sysprocbody a, sysprocedures b where a.datakey = 'T' and a.procid = b.procid and " + strSQL + ""
                );

        }

        public override VSCommand GetFunctionDetails(string schemaName, string uniqueName)
        {
            return null;
        }

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside an SQL string literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Null passes through unchanged. For example, O'Neil becomes O''Neil, so the quote
            // stays inside the literal instead of ending it.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region Collection/Property support...
        /// <summary>
        /// Creates the table function's return type property.  The UI uses the properties describing a
        /// table's creator, name, and an integer representing if the table defn can or cannot be generated
        /// to persist the table to storage.
        /// </summary>
        public override UIPropertyClass CreateUITableRtnTypePropertyInst()
        {
            // This stores the return-type property object in the same field that otherwise holds
            // the parameter properties, replacing whatever was there, and returns it.
            UIParamPropertiesInst = new RoutineReturnTypePropertiesIfx(VsConnectionInst);
            return UIParamPropertiesInst;
        }

        /// <summary>
        /// Creates the parameter property objects.parm property The UI uses properties 
        /// describing a function's parameter in the UI.  The essential information continued in
        /// each parameter is its parameter order describing its postion in the parameter list, 
        /// name, type qualifier, base type, length, precision, scale, encoding, and an integer
        /// representing if the parameter object can or cannot be generated on a persist call to 
        /// storage. 
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new UDFPARAMPropertiesIfx(VsConnectionInst);
        }
        #endregion

        #region Private interfaces
        /// <summary>
        /// To create a definition for a function.
        /// </summary>
        /// <param name="dbObject">The function to generate the definition for.</param>
        public override string GetCreateDDL(IFunction dbObject)
        {

            // The field is shared across calls, so it is cleared first; otherwise messages from an
            // earlier generation would make this one throw.
            errorText = "";
            string strBufSQL = "";
            DataConn conn = dbObject.Parent as DataConn;
            IFunctionIfx fnIfx = dbObject as IFunctionIfx;
            // A missing name is recorded instead of thrown, so generation continues and the script
            // built so far can be returned inside the exception.
            if (String.IsNullOrEmpty(fnIfx.Name))
            {
                errorText = errorText + CNLS.loadString("OLEDB_FN_VALID_MISSING_NAME") + "\r\n";
            }

            string nameMsg = "";
            // uniformName supplies both the name written after CREATE FUNCTION and any validation
            // message, which is added to the error text.
            string funcName = fnIfx.uniformName(conn.VsConnInst, out nameMsg);
            if (!String.IsNullOrEmpty(nameMsg))
            {
                errorText = errorText + nameMsg;
            }

            // The schema prefix with its trailing dot is used only in the SPECIFIC clause; the
            // function name itself comes from uniformName. A blank or null schema is left
            // unchanged, and null concatenates as an empty string.
            string schemaPrefix = fnIfx.ParentSchemaName;
            if (schemaPrefix != null && schemaPrefix.Trim().Length > 0)
            {
                schemaPrefix = schemaPrefix + ".";
            }

            // Clauses are appended in a fixed order: name, parameters, RETURNING, SPECIFIC, WITH,
            // attribute list, END FUNCTION, DOCUMENT, WITH LISTING IN and then privileges. Each
            // clause ends with CRLF.
            strBufSQL = "CREATE FUNCTION " + funcName + "\r\n";

            string rtnMsg = "";
            // A null return clause is the only case treated as an error; an empty string still
            // produces a RETURNING line.
            string strReturnsClause = fnIfx.getReturnType(conn.VsConnInst, out rtnMsg);

            //Add the parameter list
            if (!String.IsNullOrEmpty(fnIfx.Parameters))
            {
                strBufSQL = strBufSQL + fnIfx.Parameters + "\r\n";
            }

            //Add return type information
            if (strReturnsClause != null)
            {
                // Strips the leading word from each comma-separated return entry; for example "a
                // int, b char(10)" becomes "int, char(10)" after the Trim on the next line.
                strReturnsClause = getParsedRtnClause(strReturnsClause);
                strBufSQL = strBufSQL + "RETURNING " + strReturnsClause.Trim() + "\r\n";
                // Besides building the script, this records the final RETURNING clause on the
                // function object itself, so calling this method changes the object.
                fnIfx.RetColQualifier = "RETURNING " + strReturnsClause.Trim();
            }
            else
            {
                errorText = errorText + CNLS.loadString("FD_USER_ERROR_NO_RTNTYPES") + "\r\n";
            }

            // SPECIFIC is written only when a specific name exists, and it uses the schema prefix
            // built above.
            if (!String.IsNullOrEmpty(fnIfx.SpecificName))
            {
                strBufSQL = strBufSQL + "SPECIFIC " + schemaPrefix + fnIfx.SpecificName + "\r\n";
            }

            if (!String.IsNullOrEmpty(fnIfx.ExtParam))
            {
                strBufSQL = strBufSQL + "WITH (" + fnIfx.ExtParam + ")\r\n";
            }

            //Attributes
            strBufSQL = strBufSQL + fnIfx.getFnAttributeListForDDLGen() + "\r\n";
            // END FUNCTION closes the body; DOCUMENT and WITH LISTING IN are appended after it.
            strBufSQL = strBufSQL + "END FUNCTION\r\n";

            if (fnIfx.OrgLang != null && fnIfx.OrgLang.Length > 0)
            {
                strBufSQL = strBufSQL + "DOCUMENT '" + fnIfx.OrgLang + "'\r\n";
            }

            if (!String.IsNullOrEmpty(fnIfx.DsAndResultSetOnlyParameterStyle))
            {
                strBufSQL = strBufSQL + "WITH LISTING IN '" + fnIfx.DsAndResultSetOnlyParameterStyle + "'\r\n";
            }

            //Add the privileges
            string strPrivileges = get_UDFGetPrivilegeDef(conn, fnIfx);
            // Grant text is followed by a statement separator only when there are privileges to
            // add; otherwise the script ends right after the optional clauses.
            if (!String.IsNullOrEmpty(strPrivileges))
            {
                strBufSQL = strBufSQL + strPrivileges;
                strBufSQL = strBufSQL + "\r\n" + Core.StatementSeparator;
            }

            // All collected problems surface here at once. The exception carries the script built
            // so far, so callers such as GetAlterDDL can still use the partial DDL.
            if (errorText.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IfxFunction).TraceError, errorText);
                throw new VSCreateDDLException(errorText, strBufSQL);
            }

            return strBufSQL;
        }

        /// <summary>
        /// Used to construct the SQL definition of the privileges granted on function object 
        /// Every time the user changes the privileges in the UI, we need to construct the 
        /// grant privileges for a function obj.
        /// </summary>
        /// <param name="A_conn">The connection the function belongs to.</param>
        /// <param name="A_fn">The function object.</param>
        string get_UDFGetPrivilegeDef(DataConn A_conn, IFunctionIfx A_fn)
        {
            // Returns an empty string when the connection, its connection instance or its
            // privilege provider is missing, so GetCreateDDL then adds no grant section.
            string strBufSQL = "";
            try
            {
                //Construct the Grant based on the collection.
                if (A_conn != null && A_conn.VsConnInst != null && A_conn.VsConnInst.PrivilegeRoutineObjectProvider != null)
                    strBufSQL = strBufSQL + A_conn.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(A_fn.PrivilegeCollection, A_fn);
            }
            catch (VSCreateDDLException e)
            {
                // A privilege failure with a message is added to errorText, which makes
                // GetCreateDDL throw later, and the partial grant DDL from the exception is kept
                // in the result.
                if (e.Message != null && e.Message.Length > 0)
                {
                    errorText = errorText + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    errorText = errorText + e.Message + "\r\n";
                    strBufSQL = strBufSQL + e.DDL;
                }
            }
            catch (Exception ee)
            {
                // Any other exception is only traced, so the grant text is silently left as built
                // up to that point.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2TablePrivilege).TraceError, ee.StackTrace);
            }

            return strBufSQL;
        }
        #region GetParsedRtnClause
        /// <summary>
        /// Removes the leading word (the name) from each comma separated entry of the return clause.
        /// </summary>
        /// <param name="retCl"></param>
        public string getParsedRtnClause(string retCl)
        {
            // iStart marks the beginning of the current entry; the loop ends once no further comma
            // is found after it.
            int iStart = 0;
            string newSubString = null;
            string newRetCl = "";
            int iEnd = 0;
            while (iEnd != -1)
            {
                // Each entry is cut at the next comma. A comma inside a type, for example in
                // decimal(10,2), would also be treated as a separator.
                iEnd = retCl.IndexOf(",", iStart);
                if (iEnd == -1)
                {
                    newSubString = retCl.Substring(iStart).Trim();
                }
                else
                {
                    // The entry keeps its trailing comma, so the rebuilt clause keeps the original
                    // separators.
                    newSubString = retCl.Substring(iStart, (iEnd + 1) - iStart).Trim();
                    iStart = iEnd + 1;
                }
                // Removes everything up to and including the first space. If an entry has no
                // space, IndexOf gives -1, nothing is removed and the entry stays as it is.
                newSubString = newSubString.Remove(0, newSubString.IndexOf(" ") + 1);
                newRetCl = newRetCl + " " + newSubString;
            }

            // The result starts with a space; the caller trims it before use.
            return newRetCl;
        }
        #endregion
        #endregion
        /// <summary>
        /// This method used to get the Alter DDL statement
        /// </summary>
        /// <param name="oldDbObject"></param>
        /// <param name="newDbObject"></param>
        public override string GetAlterDDL(IFunction oldDbObject, IFunction newDbObject)
        {

            // strDDL starts as null, and C# string concatenation treats null as empty, so the
            // first append works without special handling.
            string strDDL = null;
            errorText = "";

            try
            {
                IFunctionIfx funcNewObj = newDbObject as IFunctionIfx;
                IFunctionIfx funcOldObj = oldDbObject as IFunctionIfx;


                // Both objects must be Informix functions; otherwise no ALTER script is produced.
                if (funcOldObj == null || funcNewObj == null)
                    return null;

                // When needsRecreate reports a change that ALTER cannot express, the function is
                // dropped and created again.
                if (funcNewObj.needsRecreate(funcOldObj))
                {
                    // The drop is wrapped in script options that turn error stopping off and then
                    // on again, so a failing DROP, for example when the function does not exist,
                    // does not stop the following CREATE.
                    strDDL = strDDL + "\r\n" + Core.StatementSeparator + "\r\n";
                    //Set the options so that execution continues on error
                    strDDL = strDDL + "-- <ScriptOptions errors= \"off\"/>";
                    strDDL = strDDL + "\r\n" + Core.StatementSeparator + "\r\n";
                    strDDL = strDDL + GetDropDDL(funcOldObj);
                    //Set the options back to default 
                    strDDL = strDDL + "-- <ScriptOptions errors= \"on\"/>";
                    strDDL = strDDL + "\r\n" + Core.StatementSeparator + "\r\n";
                    // GetCreateDDL clears errorText and may throw VSCreateDDLException. The catch
                    // below appends the partial DDL, and the finally block then rethrows with the
                    // messages that GetCreateDDL left in the field.
                    strDDL = strDDL + GetCreateDDL(funcNewObj);
                }
                else
                {
                    //Try the ALTERs : privileges and body
                    if (isSQLBodyDirty(funcOldObj, funcNewObj))
                    {
                        // A changed body is handled exactly like a recreate: a guarded drop
                        // followed by a full create.
                        strDDL = strDDL + "\r\n" + Core.StatementSeparator + "\r\n";
                        //Set the options so that execution continues on error
                        strDDL = strDDL + "-- <ScriptOptions errors= \"off\"/>";
                        strDDL = strDDL + "\r\n" + Core.StatementSeparator + "\r\n";
                        strDDL = strDDL + GetDropDDL(funcOldObj);
                        //Set the options back to default 
                        strDDL = strDDL + "-- <ScriptOptions errors= \"on\"/>";
                        strDDL = strDDL + "\r\n" + Core.StatementSeparator + "\r\n";
                        strDDL = strDDL + GetCreateDDL(funcNewObj);

                    }
                    else
                    {
                        //Try to alter the privileges
                        string sqlForAlterPrivileges = constructAlterPrivilegesSql(funcOldObj, funcNewObj);
                        // Privilege changes are appended only when they produce non-blank text;
                        // with no other change, the result stays null.
                        if (sqlForAlterPrivileges != null && sqlForAlterPrivileges.Trim().Length > 0)
                            strDDL = strDDL + "\n\r" + sqlForAlterPrivileges;
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                // The partial DDL carried by the exception is kept so that the finally block can
                // include it in the rethrown exception.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IfxRoutine).TraceError, e.StackTrace);
                strDDL = strDDL + e.DDL;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IfxRoutine).TraceError, e.StackTrace);
            }
            finally
            {
                // Running in finally means accumulated errors are thrown even after a caught
                // exception. When the field is non-empty, this throw replaces the normal return
                // below.
                if (errorText.Length > 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IfxRoutine).TraceError, errorText);
                    throw new VSCreateDDLException(errorText, strDDL);
                }
            }
            return strDDL;
        }

        /// <summary>
        /// To get the Drop Source.
        /// </summary>
        /// <param name="dbObject"></param>
        public override String GetDropSource(IFunction dbObject, string schemaName)
        {
            // The drop statement is prefixed with an SQL comment marker before being passed to
            // GenerateDrop.
            String strDDLCommand = "-- " + GetDropDDL(dbObject, schemaName);
            return VSProviderUtil.GenerateDrop(strDDLCommand);
        }

        public override string GetDropDDL(IFunction dbObject)
        {
            String strEnd = "";
            string strDDL = "DROP ";
            IFunctionIfx fnIfx = dbObject as IFunctionIfx;
            // The terminator becomes "@" when isCSPWorkbench returns false; otherwise it keeps
            // whatever value that call left in strEnd.
            if (!FileAssociation.isCSPWorkbench(ref strEnd))
                strEnd = "@";

            string schName = fnIfx.ParentSchemaName;
            if (schName != null && schName.Trim().Length > 0)
                schName = schName + ".";

            // A specific name is preferred because it identifies one overload without needing the
            // parameter list.
            if (!String.IsNullOrEmpty(fnIfx.SpecificName))
            {
                strDDL = strDDL + "SPECIFIC FUNCTION " + schName + fnIfx.SpecificName + "\r\n";
            }
            else
            {
                strDDL = strDDL + "FUNCTION ";
                if (!String.IsNullOrEmpty(fnIfx.ParentSchemaName))
                    strDDL = strDDL + fnIfx.ParentSchemaName + ".";
                // Without a specific name, the function is identified by its signature with
                // parameter modes removed; for example, schema "s" and name "f(in a int)" give
                // "DROP FUNCTION s.f(a int)" followed by the terminator line.
                string strSigWoutMode = getSignatureWithoutMode(fnIfx.Name);
                int i = 0;
                i = strSigWoutMode.IndexOf("(");
                // A name with no parenthesis gets "()" so that the statement still names a
                // parameter list.
                if (i == -1)
                    strSigWoutMode += "()";
                strDDL = strDDL + strSigWoutMode + "\r\n";
            }

            // The terminator is placed on its own line after the statement.
            strDDL = strDDL + strEnd + "\r\n";

            return strDDL;
        }


        /// <summary>
        /// To get the Drop DDL .
        /// </summary>
        /// <param name="dbObject"></param>
        public override String GetDropDDL(IFunction dbObject, string schemaName)
        {


            String strEnd = "";
            string strDDL = "DROP ";
            IFunctionIfx fnIfx = dbObject as IFunctionIfx;

            if (!FileAssociation.isCSPWorkbench(ref strEnd))
                strEnd = "@";

            // This overload always uses the signature form, never SPECIFIC, and takes the schema
            // from the function's ParentSchemaName.
            strDDL = strDDL + "FUNCTION ";
            if (!String.IsNullOrEmpty(fnIfx.ParentSchemaName))
                strDDL = strDDL + fnIfx.ParentSchemaName + ".";
            string strSigWoutMode = getSignatureWithoutMode(fnIfx.Name);
            int i = 0;
            i = strSigWoutMode.IndexOf("(");
            if (i == -1)
                strSigWoutMode += "()";
            strDDL = strDDL + strSigWoutMode + "\r\n";
            strDDL = strDDL + strEnd + "\r\n";
            return strDDL;
        }

        /// <summary>
        /// Decides whether GetAlterDDL must drop and recreate by comparing the attribute lists of
        /// the original and current functions. Null objects and two empty lists count as unchanged.
        /// </summary>
        public bool isSQLBodyDirty(IFunctionIfx orig_FN, IFunctionIfx cur_FN)
        {
            if (cur_FN == null)
                return false;

            if (orig_FN == null)
                return false;

            // Both lists null means unchanged. If only one is null, the Length checks on the next
            // test run before the null test that follows them.
            if (orig_FN.getFnAttributeListForDDLGen() == null && cur_FN.getFnAttributeListForDDLGen() == null)
                return false;

            if (orig_FN.getFnAttributeListForDDLGen().Length == 0 && cur_FN.getFnAttributeListForDDLGen().Length == 0)
                return false;

            string strBufSQL = "";
            // From here on, a null attribute list on only one side counts as a change.
            if (orig_FN.getFnAttributeListForDDLGen() == null || cur_FN.getFnAttributeListForDDLGen() == null)
                return true;

            // The body located in the original attribute list is compared, case-sensitively, with
            // the current attribute list as a whole; any difference reports the body as changed.
            strBufSQL = IBMVSDesignerUtilities.LocateSPBody(orig_FN.getFnAttributeListForDDLGen());
            if (String.Compare(strBufSQL, cur_FN.getFnAttributeListForDDLGen(), false) != 0)
                return true;

            return false;

        }
        /// <summary>
        /// When an alter DDL is to be done we would need to compare the object and see if the privileges were
        /// altered (grant and revokes)
        /// </summary>
        /// <param name="oldFn"></param>
        /// <param name="newFn"></param>
        protected string constructAlterPrivilegesSql(IFunctionIfx oldFn, IFunctionIfx newFn)
        {

            String strOptionsClause = "";
            // The connection is taken from the new function, and its privilege provider builds the
            // grant and revoke statements from the old and new collections.
            DataConn conn = newFn.Parent as DataConn;

            //Construct the Grant based on the DDL.
            try
            {
                // Nothing is generated when either collection is missing or the new one is empty,
                // so clearing every privilege produces no revoke text here.
                if (oldFn.PrivilegeCollection != null && newFn.PrivilegeCollection != null
                    && newFn.PrivilegeCollection.Count > 0
                    && conn.VsConnInst.PrivilegeRoutineObjectProvider != null)
                {
                    strOptionsClause = strOptionsClause + conn.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(oldFn.PrivilegeCollection, newFn.PrivilegeCollection, newFn);
                }
            }
            catch (VSCreateDDLException e)
            {
                // As in get_UDFGetPrivilegeDef, a failure with a message goes into errorText,
                // which GetAlterDDL checks in its finally block, and the partial DDL is kept.
                if (e.Message != null && e.Message.Length > 0)
                {
                    errorText = errorText + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    errorText = errorText + e.Message + "\r\n";
                    strOptionsClause = strOptionsClause + e.DDL;
                }
            }
            catch (Exception ee)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2TablePrivilege).TraceError, ee.StackTrace);
            }
            return strOptionsClause;
        }

        #region VSFunc overrides...
        /// <summary>
        /// Get the database objects. 
        /// </summary>
        /// <returns>An instance of the VSCommand with the list of function names as the internal command list</returns>
        public override VSCommand GetDbObject()
        {
            string alias;
            // GetSyscat provides, through alias, the catalog source to select from; the 'f'
            // argument is passed through unchanged.
            RoutineIfx.GetSyscat(DbConnection, 'f', out alias);
            // Catalog columns are renamed to the names the base class expects, with empty
            // constants for columns that have no Informix value. "order by 2, 1" sorts by FUNCNAME
            // and then FUNCSCHEMA.
            return GetSQLCommand(
                "select \n" +
                "    owner as \"FUNCSCHEMA\", \n" +
                "    procname as \"FUNCNAME\", \n" +
                "    specificname as \"SPECIFICNAME\", \n" +
                "    signature as \"SIGNATURE\", \n" +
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
                "    " + alias + "\n" +
                "order by 2, 1");
        }
        /// <summary>
        /// Get the database object when there is a filter.
        /// </summary>
        /// <returns>An instance of the VSCommand with the list of function names as the internal command list</returns>
        public override VSCommand GetDbObjectDetails()
        {
            // With no filter, the condition stays null and GetDbObjectDetailsSQL turns it into an
            // empty string.
            string where = null;
            if (Filter != null)
            {
                where = Filter.GetFilterString("OWNER", "FUNCNAME");
                // An empty filter result becomes an always-true condition; otherwise the first six
                // characters of the filter string are dropped before it is used as the condition.
                if (where == null)
                    where = " 1 = 1"; // We need a dummy query since the object filter is empty
                else
                    where = where.Remove(0, 6);
            }
            return GetSQLCommand(
                GetDbObjectDetailsSQL(where));
        }

        #region GetDbObjectDetailsSQL and supporting methods
        private string GetDbObjectDetailsSQL(string where)
        {
            // The condition is handed to GetSyscat, which builds the alias that the query text
            // selects from; the SELECT text itself does not contain the condition.
            if (where == null)
                where = "";
            string alias = null;
            // Every caller of this method passes its condition through here, so the filter, the
            // exact-match clause and the always-false clause all reach the query only through
            // alias.
            RoutineIfx.GetSyscat(DbConnection, where, out alias);
            // Parameter rows with constant NULLS 'Y' and CODEPAGE 0, sorted by FUNCNAME and then
            // FUNCSCHEMA.
            return "SELECT \n" +
                "    owner as FUNCSCHEMA,  \n" +
                "    procname as FUNCNAME,  \n" +
                "    parmname as PARMNAME, \n" +
                "    specificname as SPECIFICNAME, \n" +
                "    ordinal as ORDINAL,  \n" +
                "    typename as TYPENAME,  \n" +
                "    xtdtypes_owner as UDSCHEMA,  \n" +
                "    xtdtypes_name as SOURCETYPE,  \n" +
                "    'Y' as NULLS,  \n" +
                "    length as LENGTH,  \n" +
                "    scale as SCALE,  \n" +
                "    direction as ROWTYPE,  \n" +
                "    as_locator as AS_LOCATOR,  \n" +
                "    0 as CODEPAGE  \n" +
                "from  \n" +
                "    " + alias + "\n" +
                "order by 2, 1";
        }

        /// <summary>
        /// Both arguments must be non-empty, otherwise ArgumentException is thrown. The function is
        /// then matched either by its parameter types or by its specific name.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {

            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Function).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            // For "f(int)" the parts are "f" and "int", and matching uses owner, name and
            // parameter types.
            string[] funcNameParamTypes = this.getFuncNameParamTypes(uniqueName);
            string whereClause = "";
            if (funcNameParamTypes[1] != null)
            {
                whereClause = "    trim(trailing ' ' from owner) = '" + EscapeSqlLiteral(schemaName) + "'\n" +
               " and trim(trailing ' ' from procname) = '" + EscapeSqlLiteral(funcNameParamTypes[0]) + "'\n" +
              " and trim(trailing ' ' from ifx_param_types(p.procid)) = '" + EscapeSqlLiteral(funcNameParamTypes[1]) + "'\n";
            }
            else
            {
                // A unique name without parentheses is compared with the specific name, or with
                // the procedure name when no specific name exists, using nvl.
                whereClause = "    trim(trailing ' ' from owner) = '" + EscapeSqlLiteral(schemaName) + "' \n" +
                "    and trim(trailing ' ' from nvl(specificname, procname)) = '" + EscapeSqlLiteral(uniqueName) + "' \n";
            }

            return GetSQLCommand(
                GetDbObjectDetailsSQL(whereClause));
        }

        public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Function).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // The condition is never true, so the command returns the parameter column layout with
            // no rows.
            string whereClause = " 0 = 1";
            return GetSQLCommand(
                GetDbObjectDetailsSQL(whereClause));
        }

        #endregion

        /// <summary>
        /// For the function object there are extra columns that are needed in addition to the columns read in
        /// By setting the show column information to false, these additional columns can be added.
        /// </summary>
        /// <param name="dt"></param>
        protected override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
                throw new ArgumentException("customizeVSDataTable");
            // The base class customizes the table first; columns are added afterwards only if they
            // are still missing.
            base.customizeVSDataTable(ref dt);
            // Existing rows get empty strings in each added column, so code that reads CLASS,
            // JAR_ID or REMARKS finds a value.
            if (dt.Columns["CLASS"] == null)
            {
                dt.Columns.Add("CLASS");
                if (dt.Columns["CLASS"] != null)
                {
                    foreach (DataRow row in dt.Rows)
                        row["CLASS"] = "";
                }
            }
            if (dt.Columns["JAR_ID"] == null)
            {
                dt.Columns.Add("JAR_ID");
                if (dt.Columns["JAR_ID"] != null)
                {
                    foreach (DataRow row in dt.Rows)
                        row["JAR_ID"] = "";
                }
            }
            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {
                    foreach (DataRow row in dt.Rows)
                        row["REMARKS"] = "";
                }
            }
        }
        /// <summary>
        /// For the function object there are extra columns that are needed in addition to the columns read in
        /// By setting the show column information to false, these additional columns can be added.
        /// </summary>
        /// <param name="dt"></param>
        protected override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
                throw new ArgumentException("customizeVSDataTable");
            base.customizeVSDataTableDetails(ref dt);
            // Only SOURCETYPE is checked here; the details query already aliases xtdtypes_name to
            // it, so the column is added only when it is absent.
            if (dt.Columns["SOURCETYPE"] == null)
            {
                dt.Columns.Add("SOURCETYPE");
                if (dt.Columns["SOURCETYPE"] != null)
                {
                    foreach (DataRow row in dt.Rows)
                        row["SOURCETYPE"] = "";
                }
            }

        }
        /// <summary>
        /// To get drop function definition with a unqiue name.
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDB).TraceError, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }
            // Only the schema goes through SQLIdentifierFormatter; the unique name, for example a
            // signature, is appended exactly as given.
            String strCommand = "drop function ";
            string schName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            return GetSQLCommand(strCommand + schName + "." + uniqueName);
        }
        #endregion

        #region Function-specific utilities...
        public string getSignatureWithoutMode(string signature)
        {
            string mode = "";
            string newSignature = "";
            int index = 0;
            // A signature with no parenthesis is returned unchanged.
            index = signature.IndexOf("(");
            if (index != -1)
            {
                mode = signature.Substring(0, index + 1);
                newSignature += mode;
                signature = signature.Substring(mode.Length);
            }
            else
                return signature;
            // Splits the parameter text on commas, for example "in a int,out b char)" into "in a
            // int" and "out b char)".
            string[] spl = signature.Split(',');
            int i = 0;
            while (i < spl.Length)
            {
                // Text up to and including the first space is dropped unless "references" appears
                // before that space. For example, "f(in a int,out b char)" becomes "f(a int,b
                // char)".
                int j = spl[i].IndexOf("references");
                int k = spl[i].IndexOf(" ");
                // With a comma followed by a space, the first space is at index 0, so only that
                // space is removed and the mode word stays.
                if (k > -1 && (j == -1 || k < j))
                {
                    spl[i] = spl[i].Substring(k + 1);
                }
                newSignature = newSignature + spl[i] + ",";
                i++;
            }
            // Removes the comma added after the last entry; the closing parenthesis stays because
            // it was part of the last piece.
            newSignature = newSignature.Remove(newSignature.Length - 1);
            return newSignature;
        }

        public string[] getFuncNameParamTypes(string signature)
        {
            // Entry 0 is the name and entry 1 is the text between the first "(" and the first ")",
            // or null when there is no "(".
            string[] nameTypes = new string[2];
            int index = 0;
            index = signature.IndexOf("(");
            if (index == -1)
            {
                nameTypes[0] = signature;
                return nameTypes;
            }
            // For "f(int,char)", "(" is at index 1 and ")" at index 10, so the name is "f" and the
            // parameter text is the 8 characters from index 2, "int,char".
            nameTypes[0] = signature.Substring(0, index);
            index++;
            nameTypes[1] = signature.Substring(index, signature.IndexOf(")") - index);
            return nameTypes;
        }
        #endregion
        public override bool DeployMSWebService(string schemaName, string objectName, string specificname, string type)
        {
            VSCommand cmd = null;
            // Type "T" selects the table-function run command; any other value selects the
            // scalar-function command. The specific name is passed along to pick the overload.
            if (type.Equals("T"))
            {
                 cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, specificname, objectName);
            }
            else
            {
                cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, specificname, objectName);
            }
            // The web service is built from the run command's underlying database command, and the
            // provider's result is returned.
            return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName,cmd.DbCommandInst);
        }

        public override bool DeployIBMWebService(String schemaName, String objectName, string type)
        {
            VSCommand cmd = null;
            if (type.Equals("T"))
            {
                cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, objectName);
            }
            else
            {
                cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, objectName);
            }
            // Same choice as above, without a specific name, using the IBM web service provider.
            return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmd.DbCommandInst);
        }
    }
}
