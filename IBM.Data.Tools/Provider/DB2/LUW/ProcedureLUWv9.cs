/*
 * Builds DB2 LUW catalog queries and DDL text for stored procedures. The GetDbObject overloads
 * wrap a select over SYSCAT.ROUTINES, left-joined to SYSIBM.SYSDEPENDENCIES, in a derived table so
 * filters can use its aliased columns. GetCreateDDL and GetCreateDDLForAlter build CREATE text
 * from a StoredProcedure's signature, result-set count, specific name and body, then append grant
 * and revoke text from the connection's privilege provider. Both first reset the inherited
 * validationErrors field, let the privilege helpers append to it, and throw VSCreateDDLException
 * carrying the built DDL if anything was collected. The drop and debugger methods clean up names
 * before producing DROP text or handing off to DebugLaunch.
 */
namespace IBM.Data.Tools.Provider.DB2.LUW
{
	using System;
	using System.Collections;
	using System.Diagnostics;

	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.db2vcxml;

	/// <summary>
	/// This class enumerates all the stored procedures for the given server connection.
	/// Verison 9 of the LUW server is supported
	/// </summary>
	public class ProcedureLUWv9 : ProcedureLUW
	{
		/// <summary>
		/// Connection kept by this subclass; GetCreateDDL reads its platform name and server
		/// version to choose between CREATE and CREATE OR REPLACE.
		/// </summary>
		private VSConnection vsConnection = null;

		public ProcedureLUWv9(VSConnection vsConnection) : base(vsConnection)
		{
			this.vsConnection = vsConnection;
		}

		/// <summary>
		/// Unlike the parameterless GetDbObject, this inner select has no ROUTINETYPE = 'P' WHERE
		/// clause and returns no ROUTINEID. aFilter is inserted verbatim between the derived table
		/// and ORDER BY, so it must be empty or start with its own " where".
		/// </summary>
		private VSCommand getSQL(string aFilter)
		{
			// In the ON clause, ROUTINETYPE = 'P' only limits which rows pick up a dependency
			// match and does not drop rows. Routines without a match keep their row with a null
			// PACKAGENAME, and VERSION is always the empty literal.
			string query = "SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME) as PROCNAME, SPECIFICNAME, DEFINER, " +   
				"parm_count, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, " +
				"PACKAGENAME, DEBUG_MODE, VERSION, RTRIM(SPECIFICSCHEMA) AS SPECIFICSCHEMA " +
				"FROM (" +
						"SELECT ROUTINESCHEMA AS PROCSCHEMA, " +
						"ROUTINENAME AS PROCNAME, " +
						"SPECIFICNAME, " +
						"DEFINER, " +
						"PARM_COUNT, " +
						"FENCED, " +
						"LANGUAGE, " +
						"CLASS, " +
						"JAR_ID, " +
						"PP.PARAMETER_STYLE AS PARM_STYLE, " +
						"SQL_DATA_ACCESS AS CONTAINS_SQL," +
						"PROGRAMTYPE AS PROGRAM_TYPE, " +
						"RESULT_SETS, " +
						"REMARKS, " +
						"BNAME AS PACKAGENAME, " +
						"DEBUG_MODE, " +
						"'' AS VERSION, " +
						"ROUTINESCHEMA AS SPECIFICSCHEMA " + 
						"FROM SYSCAT.ROUTINES PP LEFT OUTER JOIN " +
						"SYSIBM.SYSDEPENDENCIES PD ON (ROUTINETYPE = 'P' " +
						"AND PD.DSCHEMA = PP.ROUTINESCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') " +
				") AS TEMP  " +  aFilter +  " ORDER BY PROCNAME, PROCSCHEMA";

			return this.GetSQLCommand(query);
		}

		/// <summary>
		/// Describes all the columns that need to be brought back and what complete selection criteria we want
		/// </summary>
		public override VSCommand GetDbObject()
		{
						
			// A non-empty filter from GetFilterString is extended with " and ...", so the code
			// relies on it already starting with a where clause. When the filter is empty, a full
			// where clause is built instead. Example: with no user filter and ExcludeSystemSchemas
			// set, the result is " where PROCSCHEMA not in 'SQLJ' ".
			string filterStatement = null;
			filterStatement = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
			if (this.Filter.ExcludeSystemSchemas)
			{
				if (filterStatement != null && filterStatement.Length > 0)
					filterStatement += " and PROCSCHEMA not in 'SQLJ'";
				else
					filterStatement = " where PROCSCHEMA not in 'SQLJ' ";
			}
			
			// The inner WHERE ROUTINETYPE = 'P' keeps only procedures, and ROUTINEID is carried
			// out to the outer select. A null filterStatement concatenates as an empty string,
			// leaving just the ORDER BY.
			string query = "SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME) as PROCNAME, SPECIFICNAME, DEFINER, " +   
				"parm_count, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, ROUTINEID AS ROUTINEID, PROGRAM_TYPE, RESULT_SETS, REMARKS, " +
				"PACKAGENAME, DEBUG_MODE, VERSION, RTRIM(SPECIFICSCHEMA) AS SPECIFICSCHEMA " +
				"FROM (" +
						"SELECT ROUTINESCHEMA AS PROCSCHEMA, " +
						"ROUTINENAME AS PROCNAME, " +
						"SPECIFICNAME, " +
						"DEFINER, " +
						"PARM_COUNT, " +
						"FENCED, " +
						"LANGUAGE, " +
						"CLASS, " +
						"JAR_ID, " +
						"PP.PARAMETER_STYLE AS PARM_STYLE, " +
						"SQL_DATA_ACCESS AS CONTAINS_SQL," +
						"PROGRAMTYPE AS PROGRAM_TYPE, " +
						"RESULT_SETS, " +
						"REMARKS, " +
						"BNAME AS PACKAGENAME, " +
						"DEBUG_MODE, " +
						"'' AS VERSION, " +
						"ROUTINESCHEMA AS SPECIFICSCHEMA, " +
						"ROUTINEID " + 
						"FROM SYSCAT.ROUTINES PP LEFT OUTER JOIN " +
						"SYSIBM.SYSDEPENDENCIES PD ON (ROUTINETYPE = 'P' " +
						"AND PD.DSCHEMA = PP.ROUTINESCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') " +
						"where ROUTINETYPE = 'P' " +
				") AS TEMP  " +  
				filterStatement + 
				" ORDER BY PROCNAME, PROCSCHEMA";

			return this.GetSQLCommand(query);
		}

		/// <summary>
		/// Describes all the columns that need to be brought back and what complete selection criteria we want
		/// </summary>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			// Single quotes are doubled so the names can sit inside SQL literals, so O'Brien
			// becomes 'O''Brien'. A null name concatenates as empty and compares against ''. The
			// match is on SPECIFICNAME rather than PROCNAME, so one overload is selected, with
			// trailing blanks trimmed on the catalog side.
			string safeSchemaName = (schemaName == null) ? null : schemaName.Replace("'", "''");
			string safeUniqueName = (uniqueName == null) ? null : uniqueName.Replace("'", "''");
			string filter = " where RTRIM(PROCSCHEMA) = '" + safeSchemaName + "' and RTRIM(SPECIFICNAME) = '" + safeUniqueName  + "'";
			return getSQL(filter);
		}

		/// <summary>
		/// Takes a IProcedure object and generates the create DDL
		/// </summary>
		public override string GetCreateDDL(IProcedure dbObject)
		{
			// Must be reset before anything else, because GetSignature results and the privilege
			// helper append to this field and the check at the end throws when it is non-empty.
			validationErrors = "";

			IBM.Data.Tools.BravoZa.StoredProcedure sp = dbObject as IBM.Data.Tools.BravoZa.StoredProcedure;
			DataConn dc = sp.Parent as DataConn;

			// The schema gets a trailing dot only when it is non-blank, so "MYSCHEMA" becomes the
			// "MYSCHEMA." prefix of the SPECIFIC clause, and a blank schema leaves the specific
			// name unqualified.
			string schemaName = sp.SchemaName;
			if (schemaName != null && schemaName.Trim().Length > 0)
				schemaName += ".";

			if (!StringUtil.bIsStringValid(sp.Name) )
				validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME")  + "\r\n";

			string procParamDescription = "";
			// GetSignature returns the signature text and reports parameter problems through the
			// out argument. Any such text is added to the collected errors rather than stopping
			// the build.
			string signature = sp.GetSignature(dc.VsConnInst, out procParamDescription);
			if (procParamDescription != null && procParamDescription.Length > 0)
				validationErrors += procParamDescription;

			string ddl = "CREATE PROCEDURE " + signature + "\r\n";

			// Only for the UW platform, the server version is split into version and release.
			// Anything at 9.7 or above switches to CREATE OR REPLACE. Example: 9.5 keeps CREATE,
			// while 9.7 and 10.1 get OR REPLACE; other platforms always keep plain CREATE.
			if (vsConnection.DataConn.DbPlatformName.Equals("UW") == true)
			{
				int iServerVersion = 0;
				int iServerRelease = 0;
				UIUtilities.getDBMajorMinorVersion(vsConnection.DataConn.ServerVersion,out iServerVersion, out iServerRelease);

				if ((iServerVersion > 0x0009) ||
					((iServerVersion == 0x0009) && (iServerRelease >= 0x0007)))
				{
					ddl = "CREATE OR REPLACE PROCEDURE " + signature + "\r\n";
				}
			}
			
			// A RESULT SETS clause is added only for a positive count; zero emits nothing.
			if (sp.NumResultSets > 0)
				ddl += " RESULT SETS " + sp.NumResultSets + "\r\n";

			if (sp.SpecificName != null && sp.SpecificName.Length > 0)
			{
				ddl += " SPECIFIC " + schemaName + sp.SpecificName + "\r\n";
			}

			// going to have what we refer to as 'embedded sqlbody'
			ddl += sp.SQLBody;

			// Empty when there is no connection instance or privilege provider. When the provider
			// throws VSCreateDDLException, this returns that exception's partial DDL and adds to
			// validationErrors.
			string grants_revokes = generateGrantRevokeStatement_ForPrivileges( dc, sp );
			if (StringUtil.bIsStringValid( grants_revokes ) )
			{
				// append_grants becomes true at the first parameter whose type is REAL or FLOAT,
				// or whose type does not match any supported type name case-insensitively. The
				// loop stops at that parameter, and null entries are skipped.
				bool append_grants = false;
				
				IEnumerator iDictionaryEnumerator = sp.ParamList.Keys.GetEnumerator();
				while(iDictionaryEnumerator.MoveNext())
				{
					Parameter param = (Parameter)sp.ParamList[iDictionaryEnumerator.Current];
					if (param != null)
					{
				
						if ( (param.Dtype.Type.ToUpperInvariant().Equals( "REAL" )) ||
							 (param.Dtype.Type.ToUpperInvariant().Equals( "FLOAT" ))  )
						{
							append_grants = true;
							break;
						}

						// The supported-type list is fetched again for every parameter. The inner
						// loop has no early exit, but once bSupported is true it stays true.
						string[] dbSupportedDataTypes = dc.VsConnInst.GetSupportedDataTypes().ToArray();
						bool bSupported = false;
						for (int i = 0; i < dbSupportedDataTypes.Length; i++)
						{
							if (param.Dtype.Type.ToUpperInvariant().Equals(dbSupportedDataTypes[i].ToString().ToUpperInvariant()))
							{
								bSupported = true;
							}
						}
						if (bSupported == false)
						{
							append_grants = true;
							break;
						}
					}
				}

				// If such a parameter exists and there is no specific name, the grants are wrapped
				// between ScriptOptions errors off and on marker lines, each preceded by the
				// statement separator. Otherwise the grants are followed by a single separator.
				if (append_grants)
				{
					if ((sp.SpecificName == null) || (sp.SpecificName != null && sp.SpecificName.Trim().Length == 0))
					{
						ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;					
						ddl += "\r\n-- <ScriptOptions errors= \"off\"/>";
						ddl += grants_revokes;
						ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;					
						ddl += "\r\n-- <ScriptOptions errors= \"on\"/>";
						ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
					}
					else
					{
						ddl += grants_revokes; // don't comment out "COMMENT ON ROUTINE", because this only applies to routines with parameters that are of specific types. So we are still good.
						ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
					}
				}
				else
				{
					ddl += grants_revokes;
					ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
				}
			}

			// The error text is traced, then thrown together with the DDL built so far, so callers
			// can still show the generated text alongside the messages.
			if (validationErrors != null && validationErrors.Length > 0)
			{

				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.PROVIDER ).TraceError, validationErrors);
				VsaiDB2Trace.FncData( 581, 1, validationErrors );
				throw new VSCreateDDLException(validationErrors, ddl);
			}

			return ddl;
		}

        /// <summary>
        /// Takes a IProcedure object and generates the create DDL
        /// </summary>
        public string GetCreateDDLForAlter(IBM.Data.Tools.BravoZa.StoredProcedure oldSP, IProcedure dbObject)
        {
            // Follows GetCreateDDL, with three differences: it always emits CREATE OR REPLACE
            // without checking the server version, it traces parameter problems at once, and its
            // privilege text comes from comparing oldSP's list with the new one.
            validationErrors = "";

            IBM.Data.Tools.BravoZa.StoredProcedure sp = dbObject as IBM.Data.Tools.BravoZa.StoredProcedure;
            DataConn dc = sp.Parent as DataConn;

            string schemaName = sp.SchemaName;
            if (schemaName != null && schemaName.Trim().Length > 0)
                schemaName += ".";

            if (!StringUtil.bIsStringValid(sp.Name))
                validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";

            string procParamDescription = "";
            string signature = sp.GetSignature(dc.VsConnInst, out procParamDescription);
            if (procParamDescription != null && procParamDescription.Length > 0)
            {
                validationErrors += procParamDescription;
                VsaiDB2Trace.FncData(580, 1, procParamDescription);
            }

            string ddl = "CREATE OR REPLACE PROCEDURE " + signature + "\r\n";

            if (sp.NumResultSets > 0)
                ddl += " RESULT SETS " + sp.NumResultSets + "\r\n";

            if (sp.SpecificName != null && sp.SpecificName.Length > 0)
            {
                ddl += " SPECIFIC " + schemaName + sp.SpecificName + "\r\n";
            }

            // going to have what we refer to as 'embedded sqlbody'
            ddl += sp.SQLBody;

            // Empty unless both privilege lists exist and at least one has entries, or when the
            // provider is missing or fails. In those cases the parameter scan below is skipped.
            string alter_grants_revokes = constructAlterPrivilegesSql(oldSP, sp);
            if (StringUtil.bIsStringValid(alter_grants_revokes))
            {
                bool append_grants = false;

                IEnumerator iDictionaryEnumerator = sp.ParamList.Keys.GetEnumerator();
                while (iDictionaryEnumerator.MoveNext())
                {
                    Parameter param = (Parameter)sp.ParamList[iDictionaryEnumerator.Current];
                    if (param != null)
                    {

                        if ((param.Dtype.Type.ToUpperInvariant().Equals("REAL")) ||
                            (param.Dtype.Type.ToUpperInvariant().Equals("FLOAT")))
                        {
                            append_grants = true;
                            break;
                        }

                        string[] dbSupportedDataTypes = dc.VsConnInst.GetSupportedDataTypes().ToArray();
                        bool bSupported = false;
                        for (int i = 0; i < dbSupportedDataTypes.Length; i++)
                        {
                            if (param.Dtype.Type.ToUpperInvariant().Equals(dbSupportedDataTypes[i].ToString().ToUpperInvariant()))
                            {
                                bSupported = true;
                            }
                        }
                        if (bSupported == false)
                        {
                            append_grants = true;
                            break;
                        }
                    }
                }

                if (append_grants)
                {
                    if ((sp.SpecificName == null) || (sp.SpecificName != null && sp.SpecificName.Trim().Length == 0))
                    {
                        ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
                        ddl += "\r\n-- <ScriptOptions errors= \"off\"/>";
                        ddl += alter_grants_revokes;
                        ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
                        ddl += "\r\n-- <ScriptOptions errors= \"on\"/>";
                        ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
                    }
                    else
                    {
                        ddl += alter_grants_revokes; // don't comment out "COMMENT ON ROUTINE", because this only applies to routines with parameters that are of specific types. So we are still good.
                        ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
                    }
                }
                else
                {
                    ddl += alter_grants_revokes;
                    ddl += "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator;
                }
            }

            if (validationErrors != null && validationErrors.Length > 0)
            {

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, validationErrors);
                VsaiDB2Trace.FncData(580, 2, validationErrors);
                throw new VSCreateDDLException(validationErrors, ddl);
            }

            return ddl;
        }



		/// <summary>
		/// Passes the procedure's own privilege list to the provider. Exceptions other than
		/// VSCreateDDLException are traced and swallowed, so the caller gets whatever was built
		/// before the failure, usually an empty string.
		/// </summary>
		private string generateGrantRevokeStatement_ForPrivileges( DataConn dc, StoredProcedure sp )
		{
			string grants_revokes = "";
			try
			{
				if (dc != null && dc.VsConnInst != null)
				{
					VSPrivilege vsPrivProvider = dc.VsConnInst.PrivilegeRoutineObjectProvider;
					if (vsPrivProvider != null)
					{
						grants_revokes += vsPrivProvider.GetGrantRevokeStatement(sp.ListOfPrivileges, sp); 
					}
				}				
			}
			catch (VSCreateDDLException ex)
			{
				if (ex.Message != null && ex.Message.Length > 0)
				{
					validationErrors += IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_ERROR_PRIVILEGE_DEF")  + "\r\n";
					validationErrors += ex.Message + "\r\n";
					grants_revokes += ex.DDL;
					VsaiDB2Trace.FncData( 579, 1, ex.Message );
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData( 579, 2, ex.StackTrace );
			}

			return grants_revokes;
		}



        /// <summary>
        /// The connection comes from newsp's parent, and the provider receives both the old and new
        /// privilege lists along with the new procedure. Errors are handled as in
        /// generateGrantRevokeStatement.
        /// </summary>
        private string constructAlterPrivilegesSql(StoredProcedure oldsp, StoredProcedure newsp)
        {
            string alterPrivSQL = "";
            DataConn dc = newsp.Parent as DataConn;
            try
            {
                // The privilege section is built only when both lists exist and at least one of
                // them has an entry. Otherwise an empty string is returned and no grant section
                // is appended.
                if(oldsp.ListOfPrivileges != null && newsp.ListOfPrivileges != null && (newsp.ListOfPrivileges.Count > 0 || oldsp.ListOfPrivileges.Count > 0))
                {
                    VSPrivilege vsPrivProvider = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (vsPrivProvider != null)
                    {
                        alterPrivSQL += vsPrivProvider.GetGrantRevokeStatement(oldsp.ListOfPrivileges, newsp.ListOfPrivileges, newsp);
                    }
                }
            }
            catch (VSCreateDDLException ex)
            {
                if (ex.Message != null && ex.Message.Length > 0)
                {
                    validationErrors += IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += ex.Message + "\r\n";
                    alterPrivSQL += ex.DDL;
                    VsaiDB2Trace.FncData(578, 1, ex.Message);
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(578, 1, ex.StackTrace);
            }

            return alterPrivSQL;
        }	

        /// <summary>
        /// Takes a IProcedure object and generates the drop DDL
        /// </summary>
        public override string GetDropDDL(IProcedure dbObject)
		{
			// The separator comes from user settings, with "@" used when none is returned. Example
			// with a specific name: "DROP SPECIFIC PROCEDURE S.SQL123\r\n@\r\n". Without one, the
			// schema-qualified SignatureForPrivilges is used instead, which identifies the
			// overload by its parameters.
			string ddl = "DROP ";
			
			IBM.Data.Tools.BravoZa.StoredProcedure sp = dbObject as IBM.Data.Tools.BravoZa.StoredProcedure;
			string statementSeparator = null;
			if (UserSettingsUtil.getStatementSeparator(out statementSeparator) == false)
            {
				statementSeparator = "@";
            }

			string schemaName = sp.SchemaName;
			if (schemaName != null && schemaName.Trim().Length > 0)
				schemaName += ".";

			if (sp.SpecificName != null && sp.SpecificName.Length > 0)
			{
				ddl += "SPECIFIC PROCEDURE " + schemaName + sp.SpecificName + "\r\n";
			}
			else
			{
				ddl += "PROCEDURE ";
				if (sp.SchemaName != null && sp.SchemaName.Length > 0)
				{
					ddl += sp.SchemaName + ".";
				}
				ddl += sp.SignatureForPrivilges + "\r\n";
			}

			ddl += statementSeparator + "\r\n";

			return ddl;
		}

		public override string GetDropSource(IProcedure dbObject)
		{
			// Only the first line of the DROP text receives the "-- " prefix, because the
			// separator line that follows keeps its own line break and is not prefixed.
			string ddl = "-- " + GetDropDDL(dbObject);
			return VSProviderUtil.GenerateDrop(ddl);
		}

		/// <summary>
		/// Query the status of the debugger
		/// </summary>
		public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
		{
			// Double quotes are replaced by spaces and the result is trimmed, so "\"PROC1\""
			// becomes "PROC1". Quotes inside a name turn into spaces, and null names are passed
			// through unchanged.
			if (procedureName != null)
				procedureName = procedureName.Replace("\"", " ").Trim();
			if (procedureSchema != null)
				procedureSchema = procedureSchema.Replace("\"", " ").Trim();
			if (specificName != null)
				specificName = specificName.Replace("\"", " ").Trim();

			DebugLaunch.QueryStatusLaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, out visible, out enabled);
		}

		/// <summary>
		/// Launch the debugger for the given procedure
		/// </summary>
		public override void LaunchDebugger (string procedureName, string procedureSchema, string specificName)
		{
			// Applies the same quote stripping as QueryStatusDebug, so both calls hand DebugLaunch
			// identical names for the same procedure.
			if (procedureName != null)
				procedureName = procedureName.Replace("\"", " ").Trim();
			if (procedureSchema != null)
				procedureSchema = procedureSchema.Replace("\"", " ").Trim();
			if (specificName != null)
				specificName = specificName.Replace("\"", " ").Trim();

			DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName);
		}
	}
}
