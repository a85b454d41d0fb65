using System;
using System.Collections;
using System.Collections.Generic;


using EnvDTE;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// Provides functionality for managing procedures
    /// </summary>
    public class ProcedureLUW : VSProcDB2
    {
        #region Constructors

        /// <summary>
        /// Constructs a new instance of this object.
        /// </summary>
        /// <param name="vsConnection">The connection that this object uses to access the database.  
        /// If this is a DB2 z/OS object, then this argument can be null.</param>
        public ProcedureLUW(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a command that gets the source of a single procedure.
        /// Executing the command returns a one row resultset containing the source.
        /// </summary>
        /// <param name="owner">The name of the schema or owner of the procedure to get.</param>
        /// <param name="uniqueName">The unique name of the procedure within the schema to get.</param>
        /// <returns>A command that, when executed, returns the DDL source code to create the object.</returns>
        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // Single quotes in both values are doubled by escapeLiteral, so a name such as O'NEIL
            // stays inside the string literal. The match is on SPECIFICNAME, which identifies one
            // overload, not on the procedure name.
            return GetSQLCommand("select text from syscat.routines " +
                    "where specificname = '" + escapeLiteral(uniqueName) + "' and routineschema = '" + escapeLiteral(owner) + "'");
        }

        /// <summary>
        /// Returns a single command that can be used to retrieve information about all procedures that meet the specified Filter conditions.
        /// </summary>
        /// <returns>A command object that returns the procedure metadata data.</returns>
        /// <remarks>
        /// The DataSet that will be returned, when this command is executed, will contain one table with the following columns:
        /// PROCSCHEMA NVARCHAR,  PROCNAME NVARCHAR,  SPECIFICNAME NVARCHAR,  DEFINER NVARCHAR,  PARM_COUNT SMALLINT,  FENCED ICHAR,  LANGUAGE NCHAR,  CLASS NVARCHAR,  JAR_ID NVARCHAR,  PARM_STYLE NVARCHAR,  CONTAINS_SQL NVARCHAR,  PROGRAM_TYPE NVARCHAR,  RESULT_SETS SMALLINT,  REMARKS NVARCHAR
        /// </remarks>
        public override VSCommand GetDbObject()
        {
            // Filter is used here without a null check. The parameterless GetDbObjectDetails does
            // check it before reading the filter string.
            string filterstring = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            if (Filter.ExcludeSystemSchemas)
            {
                // The SQLJ schema exclusion is appended to the caller's filter with "and" when a
                // filter already exists. Otherwise it becomes the whole where clause.
                if (filterstring != null && filterstring.Length > 0)
                {
                    filterstring = filterstring + " and PROCSCHEMA not in 'SQLJ'";
                }
                else
                {
                    filterstring = " where PROCSCHEMA not in 'SQLJ' ";
                }
            }

            // The left outer join keeps procedures that have no package dependency (BTYPE 'K');
            // PACKAGENAME is then null. A procedure with more than one such dependency comes back
            // once per dependency.
            return GetSQLCommand(
                  " SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME) as PROCNAME, " +
                  " SPECIFICNAME, DEFINER, parm_count, FENCED, LANGUAGE, " +
                  " CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS " +
                  ", PACKAGENAME " +
                  "FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, " +
                  "      CLASS, JAR_ID, PARM_STYLE,CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS " +
                  "      , BNAME AS PACKAGENAME " +
                  "      FROM SYSCAT.PROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON " +
                  "        (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') " +
                  ") AS TEMP " +
                  " " + filterstring +
                  " ORDER BY PROCNAME, PROCSCHEMA"
                  );
        }

        /// <summary>
        /// This is the same select as GetDbObject, but aFilter is inserted unchanged. The caller
        /// must supply the leading "where" and any escaping.
        /// </summary>
        private VSCommand getSQL(string aFilter)
        {
            return GetSQLCommand(
                " SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME) as PROCNAME, " +
                " SPECIFICNAME, DEFINER, parm_count, FENCED, LANGUAGE, " +
                " CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS " +
                ", PACKAGENAME " +
                "FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, " +
                "      CLASS, JAR_ID, PARM_STYLE,CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS " +
                "      , BNAME AS PACKAGENAME " +
                "      FROM SYSCAT.PROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON " +
                "        (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') " +
                ") AS TEMP " +
                " " + aFilter +
                " ORDER BY PROCNAME, PROCSCHEMA"
                );
        }

        /// <summary>
        /// Doubling a single quote is the SQL way of writing a quote inside a literal. A null value
        /// stays null and therefore concatenates as empty text.
        /// </summary>
        private static string escapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns a single command that can be used to retrieve information about the specified procedure.
        /// </summary>
        /// <param name="schemaName">The schemaName (or owner) of the procedure to return the definition of.</param>
        /// <param name="uniqueName">The name of the procedure to return the definition of.</param>
        /// <returns>A command object that returns the procedure metadata.</returns>
        /// <remarks>
        /// The DataSet that will be returned, when this command is executed, will contain one table with the following columns:
        /// PROCSCHEMA NVARCHAR,  PROCNAME NVARCHAR,  SPECIFICNAME NVARCHAR,  DEFINER NVARCHAR,  PARM_COUNT SMALLINT,  FENCED ICHAR,  LANGUAGE NCHAR,  CLASS NVARCHAR,  JAR_ID NVARCHAR,  PARM_STYLE NVARCHAR,  CONTAINS_SQL NVARCHAR,  PROGRAM_TYPE NVARCHAR,  RESULT_SETS SMALLINT,  REMARKS NVARCHAR
        /// </remarks>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            // RTRIM on both sides of the comparison makes trailing blanks in the catalog columns
            // irrelevant. Any trailing blanks in the arguments are not removed.
            string lFilter = " where RTRIM(PROCSCHEMA) = '" + escapeLiteral(schemaName)
                            + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "'";

            return getSQL(lFilter);
        }

        /// <summary>
        /// Returns a single command that can be used to retrieve all of the parameter details for 
        /// the specified procedure.
        /// </summary>
        /// <param name="schemaName">The schemaName of the procedure to return the details of.</param>
        /// <param name="uniqueName">The name of the procedure to return the details of.</param>
        /// <returns>A command object that returns all of the parameter details for the specified procedure.</returns>
        /// <remarks>
        /// The DataSet that will be returned, when this command is executed, will contain one table with the following columns:
        /// PROCSCHEMA, PROCNAME, PARMNAME, SPECIFICNAME, ORDINAL, TYPENAME, UDSCHEMA, SOURCETYPE, NULLS, LENGTH, SCALE, PARM_MODE, AS_LOCATOR, CODEPAGE, ISBINARYDATA, DBCS_CODEPAGE
        /// </remarks>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Both names are required, because an empty value would produce a filter that matches
            // nothing. The error is traced before the exception is thrown.
            if (schemaName == null || schemaName.Length == 0 || 
                uniqueName == null || uniqueName.Length == 0)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.PDB2Procedure).TraceError) VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PDB2Procedure).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(577, 1,
                    "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            else
            {
                string lFilter = " where RTRIM(PROCSCHEMA) = '" + escapeLiteral(schemaName)
                                + "' and RTRIM(SPECIFICNAME) = '" + escapeLiteral(uniqueName) + "'";
                return GetSQLCommand(getSQLDetails(lFilter));
            }
        }
        /// <summary>
        /// Returns a single command that can be used to retrieve all of the parameter details for all procedurs
        /// that meet the specified Filter conditions.
        /// </summary>
        /// <returns>A command object that returns the parameter details for all procedures.</returns>
        /// <remarks>
        /// The DataSet that will be returned, when this command is executed, will contain one table with the following columns:
        /// PROCSCHEMA, PROCNAME, PARMNAME, SPECIFICNAME, ORDINAL, TYPENAME, UDSCHEMA, SOURCETYPE, NULLS, LENGTH, SCALE, PARM_MODE, AS_LOCATOR, CODEPAGE, ISBINARYDATA, DBCS_CODEPAGE
        /// </remarks>
        public override VSCommand GetDbObjectDetails()
        {
            String filter = null;

            if (Filter != null)
            {
                filter = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            }
            if (Filter != null && Filter.ExcludeSystemSchemas)
            {
                if (filter != null && filter.Length > 0)
                {
                    filter = filter + " and PROCSCHEMA not in 'SQLJ'";
                }
                else
                {
                    filter = " where PROCSCHEMA not in 'SQLJ' ";
                }
            }

            return GetSQLCommand(getSQLDetails(filter));
        }

        private string getSQLDetails(string aFilter)
        {
            // A null filter becomes empty, so the query returns the parameters of every procedure.
            if (aFilter == null)
            {
                aFilter = "";
            }

            return
                "SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME)  as PROCNAME, RTRIM(PARMNAME) as PARMNAME, " +
                "SPECIFICNAME, ORDINAL, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, SOURCENAME  AS SOURCETYPE, PP.NULLS, PP.LENGTH, PP.SCALE, " +
                "PARM_MODE, AS_LOCATOR, " +
                "PP.CODEPAGE, PP.CODEPAGE AS ISBINARYDATA, DBCS_CODEPAGE " +
                "FROM SYSCAT.PROCPARMS PP LEFT OUTER JOIN" +
                " SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA =  PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) " + aFilter +
                " ORDER BY PROCSCHEMA, SPECIFICNAME, ORDINAL"
                ;
        }
        #endregion

        #region Create/Alter/Recreate/Drop Methods
      

        /// <summary>
        /// Returns the fully formatted DDL that can be used to create an instance of the 
        /// specified procedure.
        /// </summary>
        /// <param name="dbObject">The procedure to create.</param>
        /// <returns>The DDL to create the DB2 object.</returns> 
        public override string GetCreateDDL(IBM.Data.Tools.BravoZa.IProcedure dbObject)
        {
            // GetCreateDDL throws at the end if any validation message was collected.
            // validationErrors is reset here so that messages from an earlier call are not
            // reported again. The helper methods called below only append to it.
            validationErrors = "";  // inmost method in chain resets string: any errors there will be appended here

            IBM.Data.Tools.BravoZa.StoredProcedure sp = (dbObject as IBM.Data.Tools.BravoZa.StoredProcedure);
            IBM.Data.Tools.BravoZa.DataConn dc = (sp.Parent as IBM.Data.Tools.BravoZa.DataConn);

            String schemaName = sp.SchemaName;
            // A blank schema leaves no qualifier. A non-blank one gets a trailing dot so that it
            // can prefix the specific name directly.
            if (schemaName != null && schemaName.Trim().Length != 0)
            {
                schemaName = schemaName + ".";
            }

            if (false == StringUtil.bIsStringValid(sp.Name))
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }

            //make the signature
            String sig = "";
            // GetSignature returns the name and parameter list, and writes any signature problems
            // into sig. Those problems are added to validationErrors.
            String argNameParameterList = sp.GetSignature(dc.VsConnInst, out sig);
            if (sig != null && sig.Length > 0)
            {
                validationErrors = validationErrors + sig;
            }

            String sql = "CREATE PROCEDURE " + argNameParameterList + "\r\n";
            // The RESULT SETS clause is left out when the count is zero.
            if (sp.NumResultSets != 0) { sql = sql + " RESULT SETS " + sp.NumResultSets.ToString() + "\r\n"; }

            if (sp.SpecificName != null && sp.SpecificName.Length > 0)
            {
                sql = sql + " SPECIFIC " + schemaName + sp.SpecificName + "\r\n";
            }

            sql = sql + sp.SQLBody;

            String privilegesSqlString = generateGrantRevokeStatement_ForPrivileges(dc, sp);
            if (StringUtil.bIsStringValid(privilegesSqlString))
            {
                // A REAL, FLOAT or unsupported parameter type is enough to switch the grant
                // statements to the "errors off" form. The loop stops at the first such parameter,
                // so later parameters are not examined.
                bool realFloatExistsInProcParams = false;  //using flag to append 'END-EXEC' just once
                IEnumerator en = sp.ParamList.Keys.GetEnumerator();
                while (en.MoveNext())
                {
                    Parameter p = (Parameter)sp.ParamList[en.Current];
                    if (p != null)
                    {
                        if (p.Dtype.Type.ToUpperInvariant().
                            Equals("REAL") || p.Dtype.Type.ToUpperInvariant().Equals("FLOAT"))
                        {
                            realFloatExistsInProcParams = true;
                            break;
                        }
                        else
                        {
                            //Checking whether datatypes other than the supported types will exist in the parameters
                            String[] supTypeList = dc.VsConnInst.GetSupportedDataTypes().ToArray();
                            bool typeFound = false;
                            for (int index = 0; index < supTypeList.Length; index++)
                            {
                                if (p.Dtype.Type.ToUpperInvariant().Equals(supTypeList[index].ToString().ToUpperInvariant()))
                                {
                                    typeFound = true;
                                }
                            }
                            if (!typeFound)  //A datatype not supported been found
                            {
                                realFloatExistsInProcParams = true;
                                break;
                            }
                        }
                    }
                }

                if (realFloatExistsInProcParams)
                {
                    //Append 'END-EXEC' just once, use specificname as a flag as "-- <ScriptOptions 2"
                    if (sp.SpecificName == null || sp.SpecificName.Trim().Length == 0)
                    {
                        // The wrapper puts the grants between ScriptOptions comments that turn
                        // errors off and then on again. Each part is ended with the statement
                        // separator so it is executed as its own statement.
                        sql = sql + "\r\n" + Core.StatementSeparator;
                        sql = sql + "\r\n-- <ScriptOptions errors= \"off\"/>";
                        sql = sql + privilegesSqlString;
                        sql = sql + "\r\n" + Core.StatementSeparator;
                        sql = sql + "\r\n-- <ScriptOptions errors= \"on\"/>";
                        sql = sql + "\r\n" + Core.StatementSeparator;
                    }
                    else
                    {
                        sql = sql + privilegesSqlString;
                    }
                }
                else
                {
                    sql = sql + privilegesSqlString;
                }
                // This closes the last grant statement. Without it, the grants would run into
                // whatever statement follows.
                sql = sql + "\r\n" + Core.StatementSeparator;
            }

            // The script built so far travels with the exception, so a caller can still show the
            // partial DDL alongside the errors.
            if (validationErrors != null && validationErrors.Length > 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CREATEDDL).TraceError, validationErrors);
                VsaiDB2Trace.FncData(576, 1, validationErrors);
                VsaiDB2Trace.FncData(576, 2, sql);
                throw new VSCreateDDLException(validationErrors, sql);
            }
            return sql;
        }


        private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, IBM.Data.Tools.BravoZa.StoredProcedure sp)
        {
            string grantStatement = "";
            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    IBM.Data.Tools.Provider.Common.VSPrivilege priv = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (priv != null)
                    {
                        grantStatement = grantStatement + priv.GetGrantRevokeStatement(sp.ListOfPrivileges, sp);
                    }
                }
            }
            catch (VSCreateDDLException vsce)
            {
                if (vsce.Message != null && vsce.Message.Length > 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + vsce.Message + "\r\n";
                    grantStatement = grantStatement + vsce.DDL;
                    VsaiDB2Trace.FncData(575, 1,
                        vsce.Message);
                }
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError) VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(575, 2,
                    ex.StackTrace);
            } //we should not do anything


            return grantStatement;
        }

        private string constructAlterPrivilegesSql(
            StoredProcedure oldsp, StoredProcedure newsp)
        {
            string priv = "";
            // dc is not null-checked here. The method relies on newsp having a DataConn parent.
            DataConn dc = newsp.Parent as DataConn;

            try
            {
                // Alter privileges are computed only when both the old and the new procedure have
                // at least one privilege. If either list is empty, the result is an empty string.
                if (oldsp.ListOfPrivileges != null && oldsp.ListOfPrivileges.Count > 0
                    && newsp.ListOfPrivileges != null && newsp.ListOfPrivileges.Count > 0)
                {
                    IBM.Data.Tools.Provider.Common.VSPrivilege vp = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (vp != null)
                    {
                        priv = priv + vp.GetGrantRevokeStatement(oldsp.ListOfPrivileges, newsp.ListOfPrivileges, newsp);
                    }
                }
            }
            catch (VSCreateDDLException vsce)
            {
                if (vsce.Message != null && vsce.Message.Length > 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + vsce.Message + "\r\n";
                    priv = priv + vsce.DDL;
                    VsaiDB2Trace.FncData(574, 1,
                        vsce.Message);
                }
            }
            catch (Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError) VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(574, 2,
                    ex.StackTrace);
            } //we should not do anything

            return priv;
        }

        /// <summary>
        /// Returns the fully formatted DDL that can be used to drop the specified procedure.
        /// </summary>
        /// <param name="dbObject">The procedure to drop.</param>
        /// <returns>The DDL to drop the DB2 object.</returns> 
        public override string GetDropDDL(IBM.Data.Tools.BravoZa.IProcedure dbObject)
        {
            String preparedSQL = "DROP ";
            IBM.Data.Tools.BravoZa.StoredProcedure sp = (dbObject as IBM.Data.Tools.BravoZa.StoredProcedure);
            String delimiter = "@";  //default delimiter
            // If no statement separator is configured, "@" is used. It ends the DROP statement
            // below.
            if (false == UserSettingsUtil.getStatementSeparator(out delimiter))
            {
                delimiter = "@";  //default delimiter
            }

            String schemaName = sp.SchemaName;
            {
                if (schemaName != null && schemaName.Trim().Length != 0)
                {
                    schemaName = schemaName + ".";
                }
            }

            // DROP SPECIFIC PROCEDURE identifies a single overload by its specific name. Without a
            // specific name, the schema-qualified signature is used instead.
            if (sp.SpecificName != null && sp.SpecificName.Length > 0)
            {
                preparedSQL = preparedSQL + "SPECIFIC PROCEDURE " + schemaName + sp.SpecificName + "\r\n";
            }
            else
            {
                preparedSQL = preparedSQL + "PROCEDURE ";
                if (sp.SchemaName != null && sp.SchemaName.Length > 0)
                {
                    preparedSQL = preparedSQL + sp.SchemaName + ".";
                }
                preparedSQL = preparedSQL + sp.SignatureForPrivilges + "\r\n";
            }

            preparedSQL = preparedSQL + delimiter + "\r\n";
            return preparedSQL;
        }


        /// <summary>
        /// Returns the fully formatted DDL that can be used to drop an instance of the specified procedure and 
        /// recreate it.  For instance, a procedure to drop might be obtained by executing the select
        /// statement from GetDbObject().
        /// </summary>
        /// <param name="dbObject">The procedure to drop.</param>
        /// <returns>The DDL to drop and recreate the DB2 object.</returns>
        public override string GetDropSource(IBM.Data.Tools.BravoZa.IProcedure dbObject)
        {
            // The drop statement is prefixed with "-- ", so it starts out commented before being
            // handed to GenerateDrop.
            string preparedSQL = "-- " + GetDropDDL(dbObject);
            return VSProviderUtil.GenerateDrop(preparedSQL);
        }

        /// <summary>
        /// Returns the default version used for the specified procedure.
        /// </summary>
        /// <param name="obj">The procedure to evaluate.</param>
        /// <returns>The string ""</returns>
        public override string GetDefaultVersion(IBM.Data.Tools.BravoZa.IProcedure obj)
        {
            // there is no such thing as a 'version' concept in DB2 LUW
            return "";
        }
        /// <summary>
        /// Both outputs start as false, so they are defined even if the call below leaves them
        /// unchanged.
        /// </summary>
        public override void QueryStatusDebug(string procedureName, string procedureSchema,
           string specificName, out bool visible, out bool enabled)
        {
            visible = false;
            enabled = false;
            // Each double quote is replaced with a space and the result is trimmed. A delimited
            // name such as "MYPROC" becomes MYPROC. A quote inside a name becomes a space rather
            // than being removed.
            if (procedureName != null)
                procedureName = procedureName.Replace("\"", " ").Trim();

            if (procedureSchema != null)
                procedureSchema = procedureSchema.Replace("\"", " ").Trim();

            if (specificName != null)
                specificName = specificName.Replace("\"", " ").Trim();

            DebugLaunch.QueryStatusDebug(VsConnectionInst, procedureName, procedureSchema,
                specificName, out visible, out enabled);
        }
        public override void LaunchDebugger(string procedureName, string procedureSchema,
             string specificName)
        {
            if (procedureName != null)
                procedureName = procedureName.Replace("\"", " ").Trim();

            if (procedureSchema != null)
                procedureSchema = procedureSchema.Replace("\"", " ").Trim();

            if (specificName != null)
                specificName = specificName.Replace("\"", " ").Trim();

            DebugLaunch.LaunchDebugger(VsConnectionInst, procedureName, procedureSchema, specificName);
        }

        #endregion
    }
}
