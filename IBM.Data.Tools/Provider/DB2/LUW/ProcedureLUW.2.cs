/*
 * Builds the catalog queries and scripts for DB2 stored procedures on Linux, UNIX and Windows
 * servers, and passes debug requests on to a shared launcher. The listing and detail methods build
 * SQL against the SYSCAT catalog views, using the shared Filter for the WHERE clause or escaping
 * the caller's schema and specific name into literals. GetCreateDDL collects problems in the
 * validationErrors field, then either throws them with the partial script or appends the body and
 * any grant statements. GetDropDDL gives the drop statement and its terminator, which
 * GetDropSource reuses.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Provider for DB2 procedures on LUW; each query method returns a command ready to run on the
	/// connection held by the base class.
	/// </summary>
	public class ProcedureLUW : VSProcDB2
	{
		#region Constructor
		/// <summary>
		/// All catalog access goes through the VSConnection handed to the base class here.
		/// </summary>
		public ProcedureLUW(VSConnection vsConnection) : base (vsConnection) {}
		#endregion
		
		#region Get Source
		/// <summary>
		/// Gets the procedures source method overridden from the base class.
		/// Specific for LUW.
		/// </summary>
		/// <remarks>Gets the procedures source method overridden from the base class.
		/// Specific for LUW.
		/// </remarks>		
		public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			// Returns one row with the routine text for the specific name in the given schema;
			// both values pass through EscapeSqlLiteral so that embedded quotes stay inside the
			// literals.
			return GetSQLCommand("select text from syscat.routines where specificname = '"+
			                                          EscapeSqlLiteral(uniqueName)+"' and routineschema = '"+ EscapeSqlLiteral(owner)+"'");
		}
		#endregion
		
		#region Get Procedures
		/// <summary>
		/// Returns a collection of procedures.
		/// Specific for LUW.
		/// </summary>
		/// <remarks>Returns a collection of procedures.
		/// Specific for LUW.
		/// </remarks>				
		public override VSCommand GetDbObject()
		{
			// The filter string names the untrimmed PROCSCHEMA and PROCNAME columns; it is applied
			// to the derived table TEMP, where those columns still carry their catalog padding.
			string filter = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
			// When system schemas are hidden, procedures in the SQLJ schema are left out, either
			// as the whole WHERE clause or ANDed onto the user's filter.
			if (Filter.ExcludeSystemSchemas)
			{
				// An empty filter needs its own leading " where"; a non-empty filter already has
				// one, so only the extra condition is appended.
				if(filter==null || filter.Length==0)
				{
					filter =" where PROCSCHEMA not in 'SQLJ' ";
				}
				else
				{
					filter+=" and PROCSCHEMA not in 'SQLJ'";
				}
            }

			// The inner query left-joins each procedure to its dependency rows of type 'K' and
			// exposes BNAME as PACKAGENAME, so a procedure with no such row still appears, with
			// PACKAGENAME null; one with several such rows appears once per row.
			return GetSQLCommand("SELECT "+
				                 "RTRIM(PROCSCHEMA) as PROCSCHEMA"+
				                 ", "+
				                 "RTRIM(PROCNAME) as PROCNAME"+
                                 ", "+
				                 "SPECIFICNAME, "+
				                 "DEFINER, "+
                                 "parm_count, FENCED, "+
				                 "LANGUAGE, "+
				                 "CLASS, "+
				                 "JAR_ID, "+
				                 "PARM_STYLE, "+
				                 "CONTAINS_SQL, "+
				                 "PROGRAM_TYPE, "+
				                 "RESULT_SETS, "+
				                 "REMARKS, "+
				                 "PACKAGENAME "+
				                 "FROM "+
                                 "(SELECT "+
				                 "PROCSCHEMA, "+
				                 "PROCNAME, "+
				                 "SPECIFICNAME, "+
				                 "DEFINER, "+
				                 "PARM_COUNT, "+
				                 "FENCED, "+
				                 "LANGUAGE, "+
				                 "CLASS, "+
				                 "JAR_ID, "+
				                 "PARM_STYLE,"+
				                 "CONTAINS_SQL, "+
				                 "PROGRAM_TYPE, "+
				                 "RESULT_SETS, "+
				                 "REMARKS, "+
				                 "BNAME AS PACKAGENAME "+
				                 "FROM SYSCAT.PROCEDURES PP "+
				                 "LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD "+
				                 "ON (PD.DSCHEMA = PP.PROCSCHEMA "+
                                 "AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') "+
				                 ") AS "+
				                 "TEMP "+
				                 " "+filter+
				                 " ORDER BY "+
                                 "PROCNAME, PROCSCHEMA");
		}

        /// <summary>
        /// Same query as the parameterless GetDbObject, but it takes a finished WHERE clause, which
        /// must begin with " where" or be empty.
        /// </summary>
        private VSCommand GetDbObjectCore(string whereClause)
        {
            // The outer SELECT trims trailing blanks from the schema and procedure name so that
            // callers get unpadded identifiers.
            return GetSQLCommand("SELECT " +
                                 "RTRIM(PROCSCHEMA) as PROCSCHEMA" +
                                 ", " +
                                 "RTRIM(PROCNAME) as PROCNAME" +
                                 ", " +
                                 "SPECIFICNAME, " +
                                 "DEFINER, " +
                                 "parm_count, FENCED, " +
                                 "LANGUAGE, " +
                                 "CLASS, " +
                                 "JAR_ID, " +
                                 "PARM_STYLE, " +
                                 "CONTAINS_SQL, " +
                                 "PROGRAM_TYPE, " +
                                 "RESULT_SETS, " +
                                 "REMARKS, " +
                                 "PACKAGENAME " +
                                 "FROM " +
                                 "(SELECT " +
                                 "PROCSCHEMA, " +
                                 "PROCNAME, " +
                                 "SPECIFICNAME, " +
                                 "DEFINER, " +
                                 "PARM_COUNT, " +
                                 "FENCED, " +
                                 "LANGUAGE, " +
                                 "CLASS, " +
                                 "JAR_ID, " +
                                 "PARM_STYLE," +
                                 "CONTAINS_SQL, " +
                                 "PROGRAM_TYPE, " +
                                 "RESULT_SETS, " +
                                 "REMARKS, " +
                                 "BNAME AS PACKAGENAME " +
                                 "FROM SYSCAT.PROCEDURES PP " +
                                 "LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD " +
                                 "ON (PD.DSCHEMA = PP.PROCSCHEMA " +
                                 "AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') " +
                                 ") AS " +
                                 "TEMP " +
                                 " " + whereClause +
                                 " ORDER BY " +
                                 "PROCNAME, PROCSCHEMA");
        }
		
		/// <summary>
		/// Gets a procedure
		/// Specific for LUW.
		/// </summary>
		/// <remarks>Gets a procedure
		/// Specific for LUW.
		/// </remarks>
		///<param name="schemaName">name of the schema</param>
		///<param name="uniqueName">specific name</param>				
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
            // Both sides are compared after RTRIM, so a padded catalog value such as "APP   "
            // matches the input "APP".
            string filter = " where RTRIM(PROCSCHEMA) = '"+EscapeSqlLiteral(schemaName) +
										 "' and RTRIM(SPECIFICNAME) = '"+EscapeSqlLiteral(uniqueName)+"'";
			// The WHERE clause goes into the shared query, so this lookup returns the same columns
			// as the full listing.
			return GetDbObjectCore(filter);
		}
		#endregion
		
		#region Get Detail Procedures
		/// <summary>
		/// Gets the details of a procedure.
		/// Specific for LUW.
		/// </summary>
		/// <remarks>Gets the details of a procedure.
		/// Specific for LUW.
		/// </remarks>
		/// <param name="schemaName">name of the schema</param>
		/// <param name="uniqueName">specific name</param>		
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Schema and specific name are both required here, unlike the listing overload; a null
			// or empty value is traced and then rejected.
			if(schemaName==null || schemaName.Length==0 || uniqueName==null || uniqueName.Length==0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PCore).TraceError, "ArgumentException: GetDbObjectDetails");
		        throw new ArgumentException("GetDbObjectDetails");
			}
            // Builds the same exact-match condition as GetDbObject(schema, uniqueName), this time
            // for the parameter query.
            string filter = " where RTRIM(PROCSCHEMA) = '" + EscapeSqlLiteral(schemaName) +
                                         "' and RTRIM(SPECIFICNAME) = '" + EscapeSqlLiteral(uniqueName) + "'";
			// Returns one row per parameter of the chosen procedure rather than one row per
			// procedure.
			return GetSQLCommand(GetSqlInstanceDetailsQuery(filter));
		}
		
		/// <summary>
		/// Gets the details of the procedures.
		/// Specific for LUW.
		/// </summary>
		/// <remarks>Gets the details of the procedures.
		/// Specific for LUW.
		/// </remarks>		
		public override VSCommand GetDbObjectDetails()
		{
			// filter stays null when no filter text is produced; GetSqlInstanceDetailsQuery turns
			// null into an empty clause.
			string filter = null;
            if (Filter != null)
            {
                filter = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            }            
            // Applies the same SQLJ exclusion as the procedure listing, so the parameter rows
            // match the procedures shown.
            if (Filter != null && Filter.ExcludeSystemSchemas)
            {
                if (filter == null || filter.Length == 0)
                {
                    filter = " where PROCSCHEMA not in 'SQLJ' ";
                }
                else
                {
                    filter += " and PROCSCHEMA not in 'SQLJ'";
                }
            }

			// Produces parameter rows for every procedure that passes the filter.
			return GetSQLCommand(GetSqlInstanceDetailsQuery(filter));
		}
		
		/// <summary>
		/// Gets the DB2 Procedures details SQL
		/// Specific for LUW.
		/// </summary>
		/// <remarks>Gets the DB2 Procedures details SQL
		/// Specific for LUW.
		/// </remarks>		
		private string GetSqlInstanceDetailsQuery(string filter)
		{
			// A null filter becomes an empty string, so the query is sent without a WHERE clause.
			if (filter == null)
				filter = "";
               // Parameters are joined to SYSCAT.DATATYPES on type schema and name to get
               // SOURCENAME as SOURCETYPE; the left join keeps parameters whose type has no row
               // there, with SOURCETYPE null. The CODEPAGE value is returned twice, the second
               // time under the name ISBINARYDATA.
               return "SELECT "+
                         "RTRIM(PROCSCHEMA) as PROCSCHEMA" +
                         ", " +
                         "RTRIM(PROCNAME)  as PROCNAME" +
                    	 ", "+
                    	 "RTRIM(PARMNAME) as PARMNAME, SPECIFICNAME, "+
                    	 "ORDINAL, "+
                    	 "PP.TYPENAME, "+
                         "PP.TYPESCHEMA AS UDSCHEMA, "+
                         "SOURCENAME  AS SOURCETYPE, "+
                         "PP.NULLS, "+
                    	 "PP.LENGTH, "+
                    	 "PP.SCALE, "+
                    	 "PARM_MODE, "+
                    	 "AS_LOCATOR, " +
	                     "PP.CODEPAGE, "+
	                     "PP.CODEPAGE AS ISBINARYDATA, "+
	                     "DBCS_CODEPAGE "+
                         "FROM SYSCAT.PROCPARMS PP "+
                    	 "LEFT OUTER JOIN SYSCAT.DATATYPES DD " +
                         "ON (DD.TYPESCHEMA =  PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) "+filter+" ORDER BY "+
                         "PROCSCHEMA, PROCNAME, ORDINAL";    	 
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal: O'NEIL becomes
		/// O''NEIL. Null is returned as null, and concatenating it yields an empty literal.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion

        #region Create DDl helpers
        /// <summary>
        /// Gets the Create DDL statement for a procedure object.
        /// </summary>
        /// <returns>string - text to be written to the text editor window</returns>
        public override string GetCreateDDL(BravoZa.IProcedure dbObject)
        {
            // validationErrors is shared with the private privilege helpers, so it is cleared at
            // the start of each script build.
            validationErrors = "";
            BravoZa.DB2Procedure dbProc = dbObject as BravoZa.DB2Procedure;
            // The owning connection is taken from the procedure's Parent; its VsConnInst supplies
            // the signature, the supported data types and the privilege provider.
            BravoZa.DataConn db2Conn = ((BravoZa.Core)dbProc).Parent as BravoZa.DataConn;

            string schema = dbProc.GetSchema();
            // The dot is added only to a schema that is not blank, so a missing schema leaves an
            // unqualified specific name.
            if (schema != null && schema.Trim().Length > 0)
            {
                schema += ".";
            }
            // A name that VSTextSqlWriter.hasObjs rejects adds the localized USER_ERROR_PROC_NAME
            // message.
            if (!VSTextSqlWriter.hasObjs(((BravoZa.Core)dbProc).Name))
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }

            string signatureErrors = "";
            // GetCreateSignature returns the name and parameter list after CREATE PROCEDURE and
            // reports its own problems through signatureErrors, which are added to the collected
            // errors.
            string selectCommand = ((BravoZa.Routine)dbProc).GetCreateSignature(db2Conn.VsConnInst, out signatureErrors);
            if (signatureErrors != null && signatureErrors.Length > 0)
            {
                validationErrors = validationErrors + signatureErrors;
            }     

            // With schema APP, two result sets and specific name SQL123, the header becomes
            // "CREATE PROCEDURE <signature>", then " RESULT SETS 2", then " SPECIFIC APP.SQL123",
            // each on its own line.
            string ddl = "CREATE PROCEDURE " + selectCommand + "\r\n";

            //result sets
            if (dbProc.GetResultSets() != 0)
                ddl = ddl + " RESULT SETS " + dbProc.GetResultSets().ToString() + "\r\n";

            //specific name
            if (dbProc.GetSpecificName() != null && dbProc.GetSpecificName().Length > 0)
                ddl = ddl + " SPECIFIC " + schema + dbProc.GetSpecificName() + "\r\n";

            // Despite its name, this flag is set only by REAL or FLOAT parameters, and it adds a
            // single message however many parameters set it.
            bool foundClobDbClobOrRealOrFloat = false;
            foreach (BravoZa.ProcedureParameter parm in ((BravoZa.Routine)dbProc).GetParameters().Values)
            {
                if (parm != null)
                {
                    // The list of supported type names comes from the connection and is fetched
                    // again for every non-null parameter.
                    string[] supportedDataTypes = db2Conn.VsConnInst.GetSupportedDataTypes().ToArray();
                    bool foundMatch = false;
                    for (int i = 0; i < supportedDataTypes.Length; i++)
                    {
                        BravoZa.ParameterBase parmDataType = (BravoZa.ParameterBase)parm;
                        // Names are compared after upper-casing both sides, so a parameter type
                        // "integer" matches a supported "INTEGER".
                        if (parmDataType.DataType.GetTypeName().ToUpper().Equals(supportedDataTypes[i].ToString().ToUpper()))
                        {
                            foundMatch = true;
                            break;
                        }
                    }
                    // Every parameter with no match adds its own USER_ERROR_INVALID_PARM line, so
                    // two such parameters give two lines.
                    if (!foundMatch)
                    {
                        validationErrors = validationErrors + CNLS.loadString("USER_ERROR_INVALID_PARM") + "\r\n";
                    }

                    if (((BravoZa.ParameterBase)parm).DataType.GetTypeName().ToUpper().Equals("REAL") || ((BravoZa.ParameterBase)parm).DataType.GetTypeName().ToUpper().Equals("FLOAT"))
                        foundClobDbClobOrRealOrFloat = true;
                }
            }

            if (foundClobDbClobOrRealOrFloat)
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_UNSUPPORTED_TYPES") + "\r\n";

            // Any collected message stops the build: the error text is traced and thrown with the
            // header built so far, which has no body or grants.
            if (validationErrors.Length > 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PDB2Procedure).TraceError, validationErrors);
                throw new Provider.Common.VSCreateDDLException(validationErrors, ddl);
            }
            else
            {
                // The body is appended only after validation passes, and the grant text is
                // generated only at this point.
                ddl = ddl + dbProc.GetBody();
                // Any messages this helper appends to validationErrors come after the check above,
                // so they do not raise the exception in this call.
                string ddl1 = GetCreateDDLPrivileges(db2Conn, dbProc);

                // When grant text exists, it is set between ScriptOptions comment lines that turn
                // errors off and back on, each part ended by the statement separator.
                if (((VSTextSqlWriter.hasObjs(ddl1))))
                {
                    ddl = ddl + "\r\n" + BravoZa.Core.StatementSeparator;
                    ddl = ddl + "\r\n-- <ScriptOptions errors= \"off\"/>";
                    ddl = ddl + ddl1;
                    ddl = ddl + "\r\n" + BravoZa.Core.StatementSeparator;
                    ddl = ddl + "\r\n-- <ScriptOptions errors= \"on\"/>";
                    ddl = ddl + "\r\n" + BravoZa.Core.StatementSeparator;
                }
                else
                {
                    // Without grants, the script is the header and body followed by one statement
                    // separator.
                    ddl = ddl + "\r\n" + BravoZa.Core.StatementSeparator;
                }
            }
            return ddl;
        }
        /// <summary>
        /// Gets the creation DDL of the Privileges
        /// </summary>
        /// <remarks>Gets the creation DDL of the Privileges
        /// </remarks>
        /// <param name="db2Conn">DataConn</param>
        /// <param name="dbProc">procedure instance</param>
        /// <returns>String with the DDL</returns>        
        private string GetCreateDDLPrivileges(BravoZa.DataConn db2Conn, BravoZa.DB2Procedure dbProc)
        {
            // Returns an empty string when the connection, its instance or its privilege provider
            // is missing.
            string ddl = "";
            try
            {
                // Grant statements for the procedure's current privileges are built by the
                // connection's PrivilegeRoutineObjectProvider.
                if (db2Conn != null && db2Conn.VsConnInst != null && db2Conn.VsConnInst.PrivilegeRoutineObjectProvider != null)
                {
                    ddl = ddl +
                          db2Conn.VsConnInst.PrivilegeRoutineObjectProvider.
                              GetGrantRevokeStatement(
                              dbProc.GetPrivileges(),
                              dbProc);
                }
            }
            catch (Provider.Common.VSCreateDDLException vsDll)
            {
                // A privilege failure with a message adds USER_ERROR_PRIVILEGE_DEF and that
                // message to validationErrors, and keeps whatever DDL the exception carries; a
                // failure with an empty message adds nothing.
                if (vsDll.Message != null && vsDll.Message.Length > 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + vsDll.Message + "\r\n";
                    ddl = ddl + vsDll.DDL;                   
                }
            }
            catch(Exception e)
            {
                // Any other exception is only traced, and the method returns the text built before
                // the failure.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PDB2Privilege).TraceError, e.StackTrace);
            }
            return ddl;
        }

        /// <summary>
        /// Gets the creation DDL of the Privileges
        /// </summary>
        /// <remarks>Gets the creation DDL of the Privileges
        /// </remarks>
        /// <param name="dbProc">procedure instance with the old privileges</param>
        /// <param name="db2sp">procedure instance with the new privileges</param>
        /// <returns>String with the DDL</returns>        
        private string GetCreateDDLPrivileges(BravoZa.DB2Procedure dbProc, BravoZa.DB2Procedure db2sp)
        {
            // This overload builds grant and revoke text from two sets of privileges, the old ones
            // on dbProc and the new ones on db2sp.
            String ddl = "";
            BravoZa.DataConn db2Conn = db2sp.Parent as BravoZa.DataConn;
            
            try
            {
                // Statements are requested only when both privilege sets are present and
                // non-empty; otherwise the result is an empty string.
                if (dbProc.GetPrivileges() != null && dbProc.GetPrivileges().Count > 0 && db2sp.GetPrivileges() != null && db2sp.GetPrivileges().Count > 0)
                {
                    if ( db2Conn.VsConnInst.PrivilegeRoutineObjectProvider != null)
                    {
                        ddl = ddl +
                              db2Conn.VsConnInst.PrivilegeRoutineObjectProvider.
                                  GetGrantRevokeStatement(
                                  dbProc.GetPrivileges(),
                                  db2sp.GetPrivileges(),
                                  db2sp);
                    }

                }                
            }
            catch (Provider.Common.VSCreateDDLException vsDll)
            {
                // Handles a provider failure the same way as the single-procedure overload: the
                // message goes into validationErrors and the carried DDL is kept.
                if (vsDll.Message != null && vsDll.Message.Length > 0)
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + vsDll.Message + "\r\n";
                    ddl = ddl + vsDll.DDL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PDB2Privilege).TraceError, e.StackTrace);
            }
            return ddl;
        }

        #endregion
        #region SQL DDL Methods

        /// <summary>
        /// Gets the drop method overridden from the base class.
        /// Specific for LUW
        /// </summary>
        /// <remarks>Gets the drop method overridden from the base class.
        /// Specific for LUW.
        /// </remarks>
        /// <param name="dbObject">Procedure object</param>
        public override string GetDropDDL(BravoZa.IProcedure dbObject)
        {
            // eod holds the statement terminator written after the drop statement.
            string eod = null;
            string drop = "DROP ";
            BravoZa.DB2Procedure dbProc = dbObject as BravoZa.DB2Procedure;

            // When readConnectionSettingsPreferences returns false, the terminator falls back to
            // "@".
            if (!Util.readConnectionSettingsPreferences(ref eod))
            {
                eod = "@";
            }

            string schema = dbProc.GetSchema();
            if (schema != null && schema.Trim().Length > 0)
            {
                schema = schema + ".";
            }

            // A specific name makes the drop unambiguous; with schema APP, specific name SQL123
            // and terminator "@", the output is "DROP SPECIFIC PROCEDURE APP.SQL123" followed by a
            // line holding "@".
            if (dbProc.GetSpecificName() != null && dbProc.GetSpecificName().Length > 0)
            {
                drop = drop + "SPECIFIC PROCEDURE " + schema + dbProc.GetSpecificName() + "\r\n";
            }
            else
            {
                // Without a specific name, the procedure is named by schema and full signature,
                // which tells overloads with the same name apart.
                drop = drop + "PROCEDURE ";
                if (dbProc.GetSchema() != null && dbProc.GetSchema().Length > 0)
                {
                    drop = drop + dbProc.GetSchema() + ".";
                }
                drop = drop + ((BravoZa.Routine)dbProc).GetSignature() + "\r\n";
            }

            // The terminator is always written on its own line after the statement.
            drop = drop + eod + "\r\n";

            return drop;
        }

        /// <summary>
        /// Gets the drop source method overridden from the base class.
        /// Specific for LUW.
        /// </summary>
        /// <remarks>Gets the drop source method overridden from the base class.
        /// Specific for LUW.
        /// </remarks>
        public override string GetDropSource(BravoZa.IProcedure dbObject)
        {
            // The "-- " prefix makes the statement line a SQL comment; the terminator line after
            // it keeps no prefix.
            string drop = "-- " + GetDropDDL(dbObject);
            return VSProviderUtil.GenerateDrop(drop);
        }

        #endregion

        /// <summary>
        /// Always returns an empty string, whatever procedure is passed in.
        /// </summary>
        public override string GetDefaultVersion(BravoZa.IProcedure obj)
        {
            return "";
        }

        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            // Both flags are set to false first; the values set by the DebugLaunch call are the
            // ones returned.
            visible = enabled = false;
            DebugLaunch.QueryStatusDebug(base.VsConnectionInst, procedureName, procedureSchema, specificName, out visible, out enabled);
        }

        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {                      
            // Starts debugging by passing the base class's connection and the procedure's name,
            // schema and specific name to DebugLaunch.
            DebugLaunch.LaunchDebugger(base.VsConnectionInst, procedureName, procedureSchema, specificName);            
        }
    }
}
