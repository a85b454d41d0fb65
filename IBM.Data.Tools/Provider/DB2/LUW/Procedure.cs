/*
 * Provides the v9 routine provider and two connection classes that plug it in. ProcedureLUWv9
 * reads a routine's catalog row by joining SYSCAT.ROUTINES with SYSIBM.SYSDEPENDENCIES, and turns
 * a Procedure object into CREATE and DROP scripts. While a CREATE script is built, problems are
 * collected in the inherited validationErrors field, including those from the privilege step. They
 * are raised together with the partial script only at the end. Both connection classes first call
 * the base InitializeConnection and then assign their own procedure provider and DataConn, so
 * those objects take the place of whatever the base set up. SignUpFeatureList likewise registers
 * the base features first and then applies three settings of its own.
 */
using System;
using System.Collections;
using System.Data;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.Provider.DB2.LUW
{
	#region ProcedureLUWv9
	/// <summary>
	/// This class implements retrieving routines (procedures and functions) from the provider 
	/// </summary>
	public class ProcedureLUWv9 : ProcedureLUW
	{
		#region constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="vsConnection">The connection to the data provider.</param>
		public ProcedureLUWv9(VSConnection vsConnection)
			: base(vsConnection)
		{
		}

		#endregion

		#region methods

		/// <summary>
		/// Gets the cached db provider object data.
		/// </summary>
		/// <param name="whereClause">Where clause to append to the query</param>
		/// <returns>The IDbCommand with the results</returns>
		private VSCommand GetCachedDbObject(string whereClause)
		{
			// The inner select renames SYSCAT.ROUTINES columns to the names callers read. It
			// left-joins dependencies of type 'K' only for routine type 'P', so PACKAGENAME is
			// NULL for any row without such a dependency. VERSION is always an empty literal and
			// SPECIFICSCHEMA repeats ROUTINESCHEMA. The caller's clause filters the outer derived
			// table, so it must start with WHERE and use the aliased names such as PROCSCHEMA.
			return GetSQLCommand("SELECT RTRIM(PROCSCHEMA) as PROCSCHEMA, RTRIM(PROCNAME) as PROCNAME, SPECIFICNAME, DEFINER, parm_count, "
				+ "FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME, DEBUG_MODE, VERSION, RTRIM(SPECIFICSCHEMA) AS SPECIFICSCHEMA "
				+ "FROM "
				+ "(SELECT ROUTINESCHEMA AS PROCSCHEMA, ROUTINENAME AS PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, "
				+ "CLASS, JAR_ID, PP.PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, "
				+ "PROGRAMTYPE AS PROGRAM_TYPE, RESULT_SETS, REMARKS, "
				+ "BNAME AS PACKAGENAME, DEBUG_MODE, '' AS VERSION, ROUTINESCHEMA AS SPECIFICSCHEMA FROM SYSCAT.ROUTINES PP LEFT OUTER JOIN "
				+ "SYSIBM.SYSDEPENDENCIES PD ON (ROUTINETYPE = 'P' AND PD.DSCHEMA = PP.ROUTINESCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') "
				+ ") AS TEMP  " + whereClause + " ORDER BY PROCNAME, PROCSCHEMA");
		}


		/// <summary>
		/// Looks up one routine by schema and specific name, comparing right-trimmed catalog
		/// values. Single quotes are doubled before embedding, so O'X becomes 'O''X'. A null
		/// argument adds nothing between the quotes.
		/// </summary>
		public override VSCommand GetDbObject(
			string schemaName,
			string uniqueName)
		{
			// Build the where clause.
			string whereClause = " where RTRIM(PROCSCHEMA) = '" 
				+ (schemaName == null ? null : schemaName.Replace("'", "''")) 
				+ "' and RTRIM(SPECIFICNAME) = '" 
				+ (uniqueName == null ? null : uniqueName.Replace("'", "''"))
				+ "'";
			return GetCachedDbObject(whereClause);
		}


	
		/// <summary>
		/// Returns the CREATE DDL for the routine.
		/// </summary>
		/// <param name="dbObject">The routine for which to get the DDL.</param>
		/// <returns>The DDL.</returns>
		public override string GetCreateDDL(
			IProcedure dbObject)
		{
			// Reset on every call because GetPrivilegeDDL also appends to this field. Messages
			// from an earlier call must not end up in this script's exception.
			validationErrors = "";
			Procedure procedure = dbObject as Procedure;
			DataConn datConn = procedure.Parent as DataConn;
			string routineSchema = procedure.RoutineSchema;

			// The schema plus a dot only qualifies the SPECIFIC clause. For example, schema ADMIN
			// and specific name SQL1 give SPECIFIC ADMIN.SQL1, while a blank schema leaves the
			// name unqualified.
			if (routineSchema != null && routineSchema.Trim().Length != 0)
			{
				routineSchema = routineSchema + ".";
			}

			// A missing name is recorded but building continues, so the caller still gets the
			// partial script inside the exception thrown at the end.
			if (!StringUtil.IsNotEmpty(procedure.Name))
			{
				validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME")+ "\r\n";
			}

			string tempErrors = "";
			// GetCreateName supplies the name as written after CREATE PROCEDURE and reports its
			// own problems through tempErrors, which are appended unchanged.
			string procedureName = procedure.GetCreateName(datConn.VsConnInst, out tempErrors);
			if (tempErrors != null && tempErrors.Length != 0)
			{
				validationErrors = validationErrors + tempErrors;
			}

			string ddlCreate = "CREATE PROCEDURE " + procedureName + "\r\n";
			// The RESULT SETS clause is written only for a non-zero count. For example, 2 adds the
			// line RESULT SETS 2.
			if (procedure.ResultSet != 0)
			{
				ddlCreate = ddlCreate + " RESULT SETS " + procedure.ResultSet.ToString() + "\r\n";
			}

			if (procedure.SpecificName != null && procedure.SpecificName.Length != 0)
			{
				ddlCreate = ddlCreate + " SPECIFIC " + routineSchema + procedure.SpecificName + "\r\n";
			}

			// The routine body follows all header clauses, so each clause above must be complete
			// before this append.
			ddlCreate = ddlCreate + procedure.GetRoutineBody();

			// get privileges
			string ddl = GetPrivilegeDDL(datConn, procedure);
			// The parameter type check and the closing separator are reached only when the
			// privilege provider returned GRANT text. Otherwise the script ends right after the
			// routine body.
			if (StringUtil.IsNotEmpty(ddl))
			{
				// Run thru all the parameters and make sure the datatypes entered are supported
				// by the current database.
				IEnumerator dictEnum = procedure.Parameters.Keys.GetEnumerator();
				// Set at the first parameter that cannot be built on this connection, and the loop
				// stops there. Null entries in the parameter table are skipped.
				bool cannnotBuild = false;

				while (dictEnum.MoveNext())
				{
					Parameter parameter = (Parameter) procedure.Parameters[dictEnum.Current];
					if (parameter == null)
					{
						continue;
					}

					// REAL and FLOAT are refused by name before the supported list is consulted,
					// ignoring case.
					if (parameter.Type.Name.ToUpper().Equals("REAL") ||
						parameter.Type.Name.ToUpper().Equals("FLOAT"))
					{
						cannnotBuild = true;
						break;
					}

					// The supported list is fetched again for each parameter. Matching ignores
					// case, so a parameter typed integer matches INTEGER.
					string[] dataTypeArray = datConn.VsConnInst.GetSupportedDataTypes().ToArray();

					bool flgDtD = false;
					for (int i = 0; i < dataTypeArray.Length; i++)
					{
						if (parameter.Type.Name.ToUpper().Equals(dataTypeArray[i].ToString().ToUpper()))
						{
							flgDtD = true;
							// Setting i to the array length ends the for loop as soon as a match
							// is found.
							i = dataTypeArray.Length;
						}
					}
					//
					// If there were ANY parameters which cannot be built on the target db2 system
					// then stop.  It no further processing will make any sense.
					//
					if (flgDtD == false)
					{
						cannnotBuild = true;
						break;
					}
				}

				// Only when a type cannot be built and there is no specific name, the GRANT goes
				// after its own separator and is bracketed by ScriptOptions comments that set
				// errors off and then on, each followed by a separator. In every other case the
				// GRANT is appended directly and a single separator closes the script.
				if (cannnotBuild && (procedure.SpecificName == null || procedure.SpecificName.Trim().Length == 0))
				{
					ddlCreate = ddlCreate + "\r\n" + Core.StatementSeparator;
					ddlCreate = ddlCreate + "\r\n-- <ScriptOptions errors= \"off\"/>";
					ddlCreate = ddlCreate + ddl;
					ddlCreate = ddlCreate + "\r\n" + Core.StatementSeparator;
					ddlCreate = ddlCreate + "\r\n-- <ScriptOptions errors= \"on\"/>";
					ddlCreate = ddlCreate + "\r\n" + Core.StatementSeparator;
				}
				else
				{
					ddlCreate = ddlCreate + ddl;
					ddlCreate = ddlCreate + "\r\n" + Core.StatementSeparator;
				}
			}

			// Any collected message is traced and then thrown as VSCreateDDLException, carrying
			// both the text and the script built so far, so no script is returned.
			if (validationErrors != null && validationErrors.Length != 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, validationErrors);
				throw new VSCreateDDLException(validationErrors, ddlCreate);
			}
			return ddlCreate;
		}


		/// <summary>
		/// Builds the GRANT statement for the routine's privilege, if one  exists, and returns
		/// it as a string.  <b>Note:</b>See the documentation on the VSRoutine.PrivilegeRoutineObjectProvider 
		/// method for information on registering a custom provider.
		/// </summary>
		/// <param name="dataConnection">The DataConn for the current connection which contains
		/// the PrivilegeRoutineObjectProvider.</param>
		/// <param name="procedure">The routine for which to grant the the privilege.</param>
		/// <returns>The DDL.</returns>
		private string GetPrivilegeDDL(
			DataConn dataConnection, 
			Procedure procedure)
		{
			string privDDL	= "";
	
			try
			{
				// With no connection, no connection instance or no registered privilege provider,
				// no grant is built and an empty string is returned.
				if ( dataConnection != null && dataConnection.VsConnInst != null 
					&& dataConnection.VsConnInst.PrivilegeRoutineObjectProvider != null)
				{
					// The provider builds the GRANT text from the procedure's name and the
					// procedure object itself.
					privDDL = privDDL + dataConnection.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(
						procedure.Name,
						procedure);


				}
			}
			catch (VSCreateDDLException e)
			{
				// A VSCreateDDLException with a message counts as a privilege definition problem.
				// The localized heading and the message go into validationErrors, so GetCreateDDL
				// throws later, while the DDL carried by the exception is still kept. An exception
				// with an empty message is ignored.
				if (e.Message != null && e.Message.Length > 0)
				{
					validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF")+ "\r\n";
					validationErrors = validationErrors + e.Message + "\r\n";
					privDDL = privDDL + e.DDL;
				}
			}
			catch (Exception e)
			{
				// Any other exception is only traced, and whatever text was built, normally empty,
				// is returned.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, e.StackTrace);
			}
			return privDDL;
		}


		/// <summary>
		/// Builds the GRANT statements for the privileges of the grantable object onto the 
		/// grantee if both hold privileges and returns them as a string.
		/// </summary>
		/// <param name="grantable">The grantable object.</param>
		/// <param name="grantee">The object receiving the privileges.</param>
		/// <returns>The GRANT statements.</returns>
		private string GetPrivilegeDDL(Procedure grantable, Procedure grantee)
		{
			string privDDL	= "";
			DataConn dataConnection = grantee.Parent as DataConn;
	
			try
			{
				if (grantable.Privileges != null 
					&& grantable.Privileges.Count > 0
					&& grantee.Privileges != null
					&& grantee.Privileges.Count > 0
					&& dataConnection.VsConnInst.PrivilegeRoutineObjectProvider != null)
				{
					privDDL = privDDL + dataConnection.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(
						grantable.Name, 
						grantee.Name, 
						grantee);

				}
			}
			catch (VSCreateDDLException e)
			{
				if (e.Message != null && e.Message.Length > 0)
				{
					validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF")+ "\r\n";
					validationErrors = validationErrors + e.Message + "\r\n";
					privDDL = privDDL + e.DDL;
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, e.StackTrace);
			}
			return privDDL;
		}
		
		/// <summary>
		/// Returns the DROP DDL for the routine.
		/// </summary>
		/// <param name="dbObject">The routine for which to get the DDL.</param>
		/// <returns>The drop DDL.</returns>
		public override string GetDropDDL(
			IProcedure dbObject)
		{
			string delimiter = null;
	
			string ddlDrop = "DROP ";
			Procedure procedure = dbObject as Procedure;

			// The configured statement terminator ends the DROP; if none is configured, @ is used.
			if (!ScriptSettings.GetStatementTerminator(ref delimiter))
			{
				delimiter = "@";
			}

			// As in GetCreateDDL, a non-blank schema followed by a dot qualifies the specific
			// name.
			string specificSchema = procedure.RoutineSchema;
			if (specificSchema != null && specificSchema.Trim().Length != 0)
			{
				specificSchema = specificSchema + ".";
			}

			//If specific name available, drop procedure by specific name (if possible)
			if (procedure.SpecificName != null && procedure.SpecificName.Length != 0)
			{
				// Dropping by specific name names exactly one routine. For example, schema ADMIN
				// and SQL1 give DROP SPECIFIC PROCEDURE ADMIN.SQL1, then the terminator on the
				// next line.
				ddlDrop = ddlDrop + "SPECIFIC PROCEDURE " + specificSchema + procedure.SpecificName + "\r\n";
			}
			else
			{
				ddlDrop = ddlDrop + "PROCEDURE ";
				// Without a specific name, the statement uses the name from GetDropName. Here the
				// schema is added whenever it is non-empty, without trimming.
				if (procedure.RoutineSchema != null && procedure.RoutineSchema.Length != 0)
				{
					ddlDrop = ddlDrop + procedure.RoutineSchema + ".";
				}
				ddlDrop = ddlDrop + procedure.GetDropName() + "\r\n";
			}

			// The terminator always sits on its own line after the statement.
			ddlDrop = ddlDrop +  delimiter + "\r\n";
	
			return ddlDrop;
		}


		/// <summary>
		/// Gets the source statement to drop a procedure.
		/// </summary>
		/// <param name="dbObject">The procedure on which to drop.</param>
		/// <returns>Returns a drop stmt as string.</returns>
		public override string GetDropSource(
			IProcedure dbObject)
		{
			// The DROP text gets a SQL comment marker in front before GenerateDrop receives it.
			// Only the first line is covered, because the terminator follows a line break.
			string ddlString = "-- " + GetDropDDL(dbObject);
			return VSProviderUtil.GenerateDrop(ddlString);
		}
	
		/// <summary>
		/// Queries whether the unified debugger can be launched for the stored procedure.
		/// </summary>
		/// <param name="procedureName">Name of the procedure.</param>
		/// <param name="procedureSchema">Name of the procedure schema.</param>
		/// <param name="specificName">Name of the specific procedure</param>
		public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
		{
			// Whether the debug command is visible and enabled is decided entirely by DebugLaunch,
			// which receives this provider.
			IBM.Data.Tools.Utilities.Common.DebugLaunch.QueryStatusLaunchUnifiedDebugger(
				this,
				procedureName,
				procedureSchema,
				specificName,
				out visible,
				out enabled);
		}

		/// <summary>
		/// Launch the debugger for the stored procedure.
		/// </summary>
		/// <param name="procedureName">Name of the procedure.</param>
		/// <param name="procedureSchema">Name of the procedure schema.</param>
		/// <param name="specificName">The specific name of the procedure</param>
		public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
		{
			// The launch is passed to DebugLaunch unchanged, together with this provider.
			IBM.Data.Tools.Utilities.Common.DebugLaunch.LaunchUnifiedDebugger(
				this,
				procedureName,
				procedureSchema,
				specificName);
		}

		#endregion methods
	}
	#endregion
	

	#region VSConnectionLUWv9
	/// <summary>
	/// Connection variant that pairs ProcedureLUWv9 with a DataConnLUW built for DB2/NT and version
	/// string 09.00. It also fills several object lists while adding a connection and never refuses
	/// the debugger.
	/// </summary>
	public class VSConnectionLUWv9 : VSConnectionLUW
	{
		#region constructors 

		/// <summary>
		/// Default constructor
		/// </summary>
		public VSConnectionLUWv9()
			: base()
		{
		}
		#endregion

		#region methods

		/// <summary>
		/// Initializes each object for this connection.
		/// </summary>
		/// <param name="vsProvider">VSProvider</param>
		/// <param name="dbConnection">The DB connection object mapping to the DB ConnectionString</param>
		public override void InitializeConnection(
			VSProvider vsProvider,
			System.Data.Common.DbConnection dbConnection
			)
		{
			// Trace Entry
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);

			// base init
			base.InitializeConnection(
				vsProvider,
				dbConnection
				);

			// Assigned after base initialization, so these replace the provider and DataConn the
			// base created. The new provider receives this connection.
			procFolderProvider = new ProcedureLUWv9(this);
			DataConn = new DataConnLUW(this, "DB2/NT", "09.00");
			
			// Trace Exit
			IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);
		}

		/// <summary>
		/// Calls the base list first and then sets three features: result set close statements
		/// enabled, workload objects and workload attributes disabled. These settings are applied
		/// last.
		/// </summary>
		public override void SignUpFeatureList()
		{
			// Trace Entry
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);

			base.SignUpFeatureList();
			ListOfFeatures.SetFeature(ProviderFeature.ProviderFeature_ProcedureResultSetCloseStatement, SupportEnum.Enabled);
			ListOfFeatures.SetFeature(ProviderFeature.ProviderFeature_WorkloadAttributeObject, SupportEnum.Disabled);
			ListOfFeatures.SetFeature(ProviderFeature.ProviderFeature_WorkloadObject, SupportEnum.Disabled);

			// Trace Exit
			IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);
		}

		/// <summary>
		/// Add the connection in VSStudio
		/// </summary>
		/// <param name="filterInfo">Contains the info of the connection we are adding</param>
		/// <returns>Returns the name of the connection</returns>
		public override string AddConnection(FilterInfo filterInfo)
		{
			// A null filter is refused before the base connection is added.
			if (filterInfo == null)
			{
				throw new ArgumentException("AddConnection");
			}

			string returnValue = null;

			// Build the VSCache for all DB Objects
			try
			{
                // The base call adds the connection and returns its name. The schema, tablespace
                // and privilege group readers are then run straight away. Any failure in these
                // four steps is wrapped in a VSConnectionException with the original as inner
                // exception.
                returnValue = base.AddConnection(filterInfo);
                SchemaObjectProvider.GetDataReaderDbObject();
                TablespaceObjectProvider.GetDataReaderDbObject();
                PrivilegeGroupObjectProvider.GetDataReaderDbObject();
            }
			catch (Exception e)
			{
				throw new VSConnectionException("Could not add connection to VSCache", e);
			}

			// Must throw error if a value is not set 
			if (returnValue == null || returnValue.Length == 0)
			{
				throw new VSConnectionException("Could not add connection to VSCache");
			}

			return returnValue;
		}

		/// <summary>
		/// Gets an instance of the debugger command builder.
		/// </summary>
		/// 
		/// <returns>
		/// An instance of <see cref="DB2UnifiedDebuggerCommandBuilder"/>.
		/// </returns>
		public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
		{
			// Each call returns a new builder bound to this connection.
			return new DB2UnifiedDebuggerCommandBuilder(this);
		}

		/// <summary>
		/// The body is empty, so no condition is checked and no exception is ever thrown here.
		/// </summary>
		public override void CheckDebuggerSupport()
		{
			// always supported
		}
		#endregion
	}
	#endregion
	
	#region VSConnectionLUWv91
	/// <summary>
	/// Same wiring as the 09.00 variant but with version string 09.01. It does not override
	/// AddConnection, so the base behaviour applies there.
	/// </summary>
	public class VSConnectionLUWv91 : VSConnectionLUW
	{
		
		#region constructors 

		/// <summary>
		/// Default constructor
		/// </summary>
		public VSConnectionLUWv91()
			: base()
		{		
		}
		
		#endregion

		#region methods

		/// <summary>
		/// Initializes each object for this connection.
		/// </summary>
		/// <param name="vsProvider">VSProvider</param>
		/// <param name="dbConnection">The DB connection object mapping to the DB ConnectionString</param>
		public override void InitializeConnection(
			VSProvider vsProvider,
			System.Data.Common.DbConnection dbConnection
			)
		{
			// Trace Entry
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);

			// base init
			base.InitializeConnection(
				vsProvider,
				dbConnection
				);

			procFolderProvider = new ProcedureLUWv9(this);

			DataConn = new DataConnLUW(this, "DB2/NT", "09.01");
			
			// Trace Exit
			IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);
		}

		/// <summary>
		/// Set a level of support for each feature.
		/// </summary>
		public override void SignUpFeatureList()
		{
			// Trace Entry
			IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);

			base.SignUpFeatureList();
			ListOfFeatures.SetFeature(ProviderFeature.ProviderFeature_ProcedureResultSetCloseStatement, SupportEnum.Enabled);
			ListOfFeatures.SetFeature(ProviderFeature.ProviderFeature_WorkloadAttributeObject, SupportEnum.Disabled);
			ListOfFeatures.SetFeature(ProviderFeature.ProviderFeature_WorkloadObject, SupportEnum.Disabled);

			// Trace Exit
			IBM.Data.Tools.Utilities.Common.VSTrace.ExitIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);
		}

		/// <summary>
		/// Gets an instance of the debugger command builder.
		/// </summary>
		/// 
		/// <returns>
		/// An instance of <see cref="DB2UnifiedDebuggerCommandBuilder"/>.
		/// </returns>
		public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
		{
			return new DB2UnifiedDebuggerCommandBuilder(this);
		}

		public override void CheckDebuggerSupport()
		{
			// always supported
		}
		#endregion
	}
	#endregion
	
}
