/*
 * Builds and runs the SQL that lists, inspects, creates, alters, versions and drops stored
 * procedures on a DB2 for z/OS server, overriding the inherited procedure handler. Catalog reads
 * go through getSQL and getSQLDetails, which wrap an inner SELECT over the SYSIBM catalog in a
 * derived table TEMP so that callers can append a WHERE clause on the aliased columns.
 * GetCreateDDL and GetAlterDDL assemble DDL text from the small getCodeFor clause builders. They
 * collect problems in the inherited validationErrors field and throw VSCreateDDLException with the
 * DDL built so far when any were found. ExecuteCreateObject and ExecuteAlterObject then run that
 * text, sending external procedures through ExecuteScript with an XML job message and other
 * procedures through ExecuteScriptNative, and add a tree node when the server returns no output.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using System.Xml;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;

using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// ProcedureZv11 handles database procedures on z/OS servers (by overriding the base class ProcedureZ)
	/// </summary>
	public class ProcedureZv11 : ProcedureZ
	{
		// Attribute section
		private VSConnection	vsConnection;

		// Operation section
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="vsConnection">A VSConnection instance</param>
		/// 

		public ProcedureZv11(VSConnection vsConnection) : base (vsConnection)
		{
			// Keeps its own reference to the connection in addition to handing it to the
			// ProcedureZ constructor.
			this.vsConnection = vsConnection;
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL string literal; for
		/// example O'NEIL becomes O''NEIL. Null passes through as null, and string concatenation
		/// then treats it as empty, giving ''.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// aFilter is appended after the derived table TEMP. It must be a complete WHERE clause
		/// with a leading space that uses the outer aliases such as PROCSCHEMA, PROCNAME or
		/// SPECIFICNAME, or null for no filter.
		/// </summary>
		private VSCommand getSQL(string aFilter)
		{	
			string sql;
			// The left outer joins to SYSROUTINES_OPTS and SYSJAVAOPTS keep procedures that have
			// no build options or JAR, with those columns null. The inner WHERE keeps only
			// ROUTINETYPE 'P' rows whose ACTIVE is 'Y' or blank, and rows are sorted by name, then
			// schema.
			sql = "SELECT  " + 
					"PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, " +
					"FENCED, LANGUAGE,  IMPLEMENTATION, CREATEDBY, " + 
					"CREATEDTS, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, " + 
					"CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, " + 
					"COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, " + 
					"BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, " + 
					"PRELINK_OPTS, LINK_OPTS, BIND_OPTS, " + 
					"JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS, " + 
					"DEBUG_MODE, DEBUG_MODE_EXT, " + 
					"VERSION, ORIGIN, SPECIFICSCHEMA  ," +
					"ASUTIME, ACTIVE, SQLDATAACCESS  ," +
					"EXTERNAL_SECURITY, STAYRESIDENT, RUNOPTS  ," +
					"BIND_OPTS, BUILDOWNER, BUILDNAME , " +
					"COMPILE_OPTS, LINK_OPTS, PRECOMPILE_OPTS, PRELINK_OPTS " +
					"FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, " +
					"SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, " +
					"LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, PP.JARSCHEMA AS JAR_SCHEMA, " +
					"PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, " +
					"CREATEDBY, CREATEDTS, PROGRAM_TYPE, RESULT_SETS, " +
					"REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, " +
					"OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, " +
					"PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, " +
					"JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS, " +
					"PP.DEBUG_MODE, OPTS.DEBUG_MODE AS DEBUG_MODE_EXT, " +
					"PP.VERSION, PP.ORIGIN, PP.SCHEMA AS SPECIFICSCHEMA  , " +
					"PP.ASUTIME, PP.ACTIVE, PP.SQL_DATA_ACCESS AS SQLDATAACCESS ," +
					"PP.EXTERNAL_SECURITY, PP.STAYRESIDENT, PP.RUNOPTS " + 
					"FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS " +
					"ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) " + 
					"LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ " +
					"ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) " +
					" where ROUTINETYPE = 'P' and (PP.ACTIVE = 'Y' or PP.ACTIVE = '')) AS TEMP " +
					aFilter + " ORDER BY PROCNAME, PROCSCHEMA";
			return GetSQLCommand(sql);
		}

		/// <summary>
		/// Gets the database procedure
		/// </summary>
		/// <param name="schemaName">The schema name</param>
		/// <param name="uniqueName">The specific name</param>
		/// <returns>The procedure</returns>
		public			override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
			string filter;

			// Matches one procedure by its specific name within a schema; for example, schema A
			// and specific name P1 give where PROCSCHEMA = 'A' and SPECIFICNAME = 'P1'. Unlike
			// GetDbObjectDetails, no empty check or trimming is done here.
			filter = " where PROCSCHEMA = '" + EscapeLiteral(schemaName) + "' and SPECIFICNAME = '" + EscapeLiteral(uniqueName) + "'";
			return getSQL(filter);
		}

		/// <summary>
		/// Gets the drop statement for the object
		/// </summary>
		/// <param name="schemaName">The schema name</param>
		/// <param name="uniqueName">The unique name</param>
		/// <returns>The drop statement</returns>
		public			override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
		{
			// Both names are required. A null or empty value is traced and rejected with
			// ArgumentException before any SQL is built.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDrop");
				VsaiDB2Trace.FncData(633, 1, "ArgumentException: GetDbObjectDrop");
				throw new ArgumentException("GetDbObjectDrop");
			}

			string sql;

			sql = "drop procedure ";
			// Both parts go through FormatModelIdentifier before they are joined with a dot, and
			// no version clause is written.
			sql = sql + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
			return GetSQLCommand(sql);
		}

		/// <summary>
		/// Builds a statement that drops only one version of the procedure, named by versionID.
		/// </summary>
		public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName, string versionID)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "ArgumentException: GetDbObjectDrop");
				VsaiDB2Trace.FncData(633, 2, "ArgumentException: GetDbObjectDrop");
				throw new ArgumentException("GetDbObjectDrop");
			}

			string sql;
			sql = "";

			string termChar = null;
			bool fVal = UserSettingsUtil.getStatementSeparator(out termChar);
			if (!fVal)
				termChar = "@";

			string schemaPart = schemaName;
			if (schemaPart != null && schemaPart.Trim().Length > 0)
				schemaPart = SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + ".";

			// versionID is appended as given, unformatted and unquoted. The statement ends with
			// CRLF and no separator.
			sql = " ALTER PROCEDURE " + schemaPart + SQLIdentifierFormatter.FormatModelIdentifier(uniqueName)
				+ " DROP VERSION " + versionID
				+ "\r\n";

			return GetSQLCommand(sql);
		}

		/// <summary>
		/// Produces a commented-out drop script for one version. The -- before ALTER and before
		/// COMMIT keep both statements inactive until the user removes the dashes, as the leading
		/// comment line tells them.
		/// </summary>
		public override string GetDropSource(IProcedure dbObject, string version)
		{
			string sql = "-- Uncomment drop and commit to drop the procedure \r\n\r\n --"; 

			StoredProcedure sp = dbObject as StoredProcedure;

			// The statement separator comes from user settings. If none can be read, @ is used,
			// and it is written on its own line after each statement.
			string termChar = null;
			bool fVal = UserSettingsUtil.getStatementSeparator(out termChar);
			if (!fVal)
				termChar = "@";

			// Schema and name are written raw here, without FormatModelIdentifier, unlike in
			// GetDbObjectDrop.
			string schemaPart = sp.SchemaName;
			if (schemaPart != null && schemaPart.Trim().Length > 0)
				schemaPart = schemaPart + ".";

			sql = sql + " ALTER PROCEDURE " + schemaPart + sp.Name
				+ " DROP VERSION " + version + "\r\n" + termChar + "\r\n-- COMMIT\r\n" + termChar + "\r\n";
			
			return VSProviderUtil.GenerateDrop(sql);
		}

        public override VSCommand GetSourceSQL(string owner, string uniqueName, string version)
		{
			// Returns the stored body text of one named version from SYSROUTINES.TEXT. With a null
			// or blank version no command is built and null is returned, so callers must handle
			// null.
			if (version != null && version.Trim().Length > 0)
				return GetSQLCommand("select TEXT from SYSIBM.SYSROUTINES where NAME = '" + EscapeLiteral(uniqueName) + "' and SCHEMA = '" + EscapeLiteral(owner) + "' and VERSION = '" + EscapeLiteral(version) + "'");

			return null;
		}

		public		override VSCommand GetDbObject()
		{			
			string filter = null;
			// The user's object filter is rendered against the outer aliases PROCSCHEMA and
			// PROCNAME. With no filter, every active procedure row is returned.
			if (Filter != null)
				filter = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");

			return getSQL(filter);
		}
	
		/// <summary>
		/// Gets the create statement for a stored procedure
		/// </summary>
		/// <param name="dbObject">Procedure</param>
		/// <returns>Create string</returns>
		public override string GetCreateDDL(IProcedure dbObject)
		{			
			// Reset on each call because the helpers and
			// generateGrantRevokeStatement_ForPrivileges append to this shared field. Text left
			// over from an earlier call would otherwise make this call throw.
			validationErrors = "";

			string ddl;
			StoredProcedure sp = dbObject as StoredProcedure;
			// The procedure's parent is taken as a DataConn, whose connection is needed to build
			// the signature and the privileges.
			DataConn dc = sp.Parent as DataConn;
			
			string schemaPart = sp.SchemaName;
			if (schemaPart != null && schemaPart.Trim().Length > 0)
				schemaPart = schemaPart + ".";

			if (!StringUtil.bIsStringValid(sp.Name))
			{
				validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";			
			}

			string procError = "";
			
			// GetSignature supplies the text placed right after CREATE PROCEDURE. It reports
			// problems through procError instead of throwing, so they join the other validation
			// errors.
			string paramString = sp.GetSignature(dc.VsConnInst, out procError);

			if (procError != null && procError.Length != 0)
				validationErrors += procError;
			
			// The clause set depends on this flag. External procedures get the external name,
			// FENCED, collection id, run options, stay resident and security clauses. SQL
			// procedures get VERSION and a debug mode clause instead.
			bool external = IsExternal(sp);

			ddl = "CREATE PROCEDURE " + paramString + "\r\n";

			if (external == false)
				ddl += getCodeForVersion(sp);
			       
			ddl += getCodeForResultSets(sp);      
			
			if (external == true)
				ddl += getCodeForExternalName(sp);

			if (external == true)
				ddl = ddl + "FENCED " + "\r\n";

			if (external == false)
				ddl += getCodeForDebugMode(sp);       

			// LANGUAGE SQL is written for external procedures too, after FENCED.
			ddl = ddl + "LANGUAGE SQL" + "\r\n";
			      
			if (external == true)
				ddl += getCodeForCollid(sp); 

			ddl += getCodeForWLMEnv(sp); 
			      
			// The ASU time limit and SQL data access clauses need the z/OS setup object. SQL data
			// access is also skipped when its value is null.
			if (sp.OS390SetupObject != null)  
				ddl += getCodeForAsuTimeLimit(sp);
			      
			if (sp.OS390SetupObject != null && sp.OS390SetupObject.SQLDataAccess != null)  
				ddl += getCodeForSQLDataAccess(sp);
			      
			if (external == true)  
				ddl += getCodeForRunOptions(sp);
			      
			if (external == true)  
				ddl += getCodeForStayResident(sp);
			      
			if (external == true)  		
				ddl += getCodeForSecurity(sp);

			// The body follows all option clauses and is closed by the statement separator, so the
			// grant and revoke statements that follow are separate statements.
			ddl = ddl + sp.SQLBody + "\r\n" + statementSeparator + "\r\n";

			string sTemp = generateGrantRevokeStatement_ForPrivileges(dc, sp);
			if (StringUtil.bIsStringValid(sTemp))
				ddl = ddl + sTemp;
			
			// External procedures also get the WLM environment script option appended after the
			// privilege statements.
			if (external == true)
				ddl = ddl + GeneateTheWLMEnvScriptOption(sp);

			// Any collected error aborts with VSCreateDDLException carrying the DDL built so far,
			// so the caller can show the text next to the messages.
			if (validationErrors != null && validationErrors.Length != 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CREATEDDL).TraceError, validationErrors);
				VsaiDB2Trace.FncData(632, 1, validationErrors);
				throw new VSCreateDDLException(validationErrors, ddl);
			}

			VsaiDB2Trace.FncData(632, 2, ddl);
			return ddl;
		}


		/// <summary>
		/// Asks the connection's routine privilege provider for grant and revoke statements for the
		/// procedure's privilege list. A VSCreateDDLException with a message adds a privilege error
		/// to validationErrors and keeps its partial DDL. Any other exception is only traced, and
		/// the method then returns whatever text was built, possibly empty.
		/// </summary>
		private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, StoredProcedure sp)
		{
			string sStmt = "";
			try
			{
				if (dc != null && dc.VsConnInst != null)
				{
					VSPrivilege priv = dc.VsConnInst.PrivilegeRoutineObjectProvider;
					if (priv != null)
						sStmt = sStmt + priv.GetGrantRevokeStatement(sp.ListOfPrivileges, sp);
				}
			}
			catch (VSCreateDDLException ddlEx)
			{
				if ((ddlEx.Message != null) && (ddlEx.Message.Length > 0))
				{
					validationErrors += (CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n");
					validationErrors += (ddlEx.Message + "\r\n");
					sStmt += ddlEx.DDL;
					VsaiDB2Trace.FncData(631, 1, validationErrors);
				}
			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(631, 2, exc.StackTrace);
			}

			VsaiDB2Trace.FncData(631, 3, sStmt);
			return sStmt;
		}
		
		public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)	
		{
			// Both outputs start false and stay false unless the connection supports the unified
			// debugger.
			visible = enabled = false;
			// Each double quote becomes a space and the result is trimmed, so a name written in
			// double quotes reaches the debugger without them.
			if (procedureName != null)
				procedureName = procedureName.Replace("\"", " ").Trim();
			if (procedureSchema != null)
				procedureSchema = procedureSchema.Replace("\"", " ").Trim();
			if (specificName != null)
				specificName = specificName.Replace("\"", " ").Trim();

			if (VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Unified_Debugger))
				DebugLaunch.QueryStatusLaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, out visible, out enabled);	
		}

		/// <summary>
		/// Names are cleaned of double quotes as in QueryStatusDebug. This overload does not check
		/// the unified debugger feature before launching.
		/// </summary>
		public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)	
		{	
			if (procedureName != null)
				procedureName = procedureName.Replace("\"", " ").Trim();
			if (procedureSchema != null)
				procedureSchema = procedureSchema.Replace("\"", " ").Trim();
			if (specificName != null)
				specificName = specificName.Replace("\"", " ").Trim();
			
			DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName);
		}
		
		/// <summary>
		/// Same as the overload above. The version is passed through unchanged so that a specific
		/// procedure version is debugged.
		/// </summary>
		public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName, string version)
		{
			if (procedureName != null)
				procedureName = procedureName.Replace("\"", " ").Trim();
			if (procedureSchema != null)
				procedureSchema = procedureSchema.Replace("\"", " ").Trim();
			if (specificName != null)
				specificName = specificName.Replace("\"", " ").Trim();


			DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, version);
		}

		/// <summary>
		/// Create the new procedure; this includes creating it in the server (updating Visual Studio) and adding it to the server explorer (updating the plugin)
		/// </summary>
		/// <param name="dbObject">Procedure</param>
		/// <param name="sql">Create SQL</param>
		/// <returns>Result node</returns>
		public override int ExecuteCreateObject(IProcedure dbObject, string	sql)		
		{	
			// A null procedure or empty SQL is rejected before anything runs, outside the try, so
			// callers get ArgumentException and not VSExecuteDDLException.
			if (dbObject == null || sql == null || sql.Length == 0)
				throw (new ArgumentException("ExecuteCreateObject"));
					
			int addNode = 0;
			try
			{					
				string	jobMessage = null;
				string dataOut = null;

				StoredProcedure sp = dbObject as StoredProcedure;
							
				// The z/OS setup object is serialized to the job message XML, which is parsed so
				// its root can be copied into another document.
				if (sp.OS390SetupObject != null)
					jobMessage = sp.OS390SetupObject.ToXML(false);

				XmlDocument xd = new XmlDocument();
				xd.LoadXml(jobMessage);

				//insert a debug mode input value to send the server in job message
				if (dbObject.IntDebugMode == 0)
				{
					// When IntDebugMode is 0, a CONFIG element holding an INPUT element with the
					// text True is built. For an external procedure the job message root is
					// imported as a second child, giving roughly CONFIG containing INPUT True
					// followed by the job message, with element names taken from CacheElem.
					string dataString = "<" + CacheElem.CONFIG.ToString() + "><" + CacheElem.INPUT.ToString() + ">" + Boolean.TrueString + "</" + CacheElem.INPUT.ToString() + "></" + CacheElem.CONFIG.ToString() + ">";
					XmlDocument paramDocument = new XmlDocument();
					paramDocument.LoadXml(dataString);
				
					// The comparison ignores case, so external or External also selects the script
					// path.
					if (String.Compare(sp.OS390SetupObject.ProcedureType, "EXTERNAL", true) == 0)
					{
						XmlNode newNode = paramDocument.ImportNode(xd.DocumentElement, true);
						
						if(newNode != null)
							paramDocument.DocumentElement.AppendChild(newNode);

						dataOut = VsConnectionInst.ExecuteScript(sql, paramDocument.OuterXml);
					}
					else
						dataOut = VsConnectionInst.ExecuteScriptNative(sql);
				}
				else if (String.Compare(sp.OS390SetupObject.ProcedureType, "EXTERNAL", true) == 0)
				{
					// With any other debug mode, an external procedure sends only the job message
					// wrapped in CONFIG, without the INPUT element.
					string dataString = "<" + CacheElem.CONFIG.ToString() + ">" + jobMessage + "</" + CacheElem.CONFIG.ToString() + ">";

					dataOut = VsConnectionInst.ExecuteScript(sql, dataString);					
				}
				else
				{
					// Non-external procedures run the SQL natively with no job message.
					dataOut = VsConnectionInst.ExecuteScriptNative(sql);
				}
        
				// Empty output from the server is taken as success, and the new node is added to
				// the server explorer tree. A failure there gives -1 instead of an exception,
				// while any output text leaves the result at 0.
				if (dataOut == null || dataOut.Length == 0)
				{
					try
					{
						addNode = AddNodeToTree();
					}
					catch
					{
						addNode = -1;
					}
				}		
			}
			catch (Exception exc)
			{
				// Every other failure, including XML parsing or execution errors, is wrapped in
				// VSExecuteDDLException with the original as the inner exception.
				throw (new VSExecuteDDLException("Could not ExecuteCreateObject", exc));
			}

			return (addNode);
		}
		
		/// <summary>
		/// Alter the new procedure; this includes altering it in the server (updating Visual Studio) and update it in the server explorer (updating the plugin)
		/// </summary>
		/// <param name="oldDbObject">Old Procedure</param>
		/// <param name="newDbObject">New Procedure</param>
		/// <param name="sql">Create SQL</param>
		/// <returns>Result node</returns>
		public override int ExecuteAlterObject(IProcedure oldDbObject, IProcedure newDbObject,	string	sql)		
		{	
			// Only the two procedure objects are checked here; unlike ExecuteCreateObject, the SQL
			// text is not checked.
			if (oldDbObject == null || newDbObject == null)
				throw (new ArgumentException("ExecuteAlterObject"));
			
			int	result = 0;

			try
			{						
				string	jobMessage = null;
				string dataOut = null;

				// The new procedure's setup object builds the job message, so the changed z/OS
				// options are what reach the server.
				StoredProcedure sp = newDbObject as StoredProcedure;
				
				if (sp.OS390SetupObject != null)
					jobMessage = sp.OS390SetupObject.ToXML(false);

				XmlDocument xd = new XmlDocument();
				xd.LoadXml(jobMessage);
				
				//insert a debug mode input value to send in job message if needed
				if (newDbObject.IntDebugMode == 0)
				{
					// Same job message layout and debug mode branching as in ExecuteCreateObject.
					string dataString = "<" + CacheElem.CONFIG.ToString() + "><" + CacheElem.INPUT.ToString() + ">" + Boolean.TrueString + "</" + CacheElem.INPUT.ToString() + "></" + CacheElem.CONFIG.ToString() + ">";
					XmlDocument paramDocument = new XmlDocument();
					paramDocument.LoadXml(dataString);
				
					if (String.Compare(sp.OS390SetupObject.ProcedureType, "EXTERNAL", true) == 0)
					{
						XmlNode newNode = paramDocument.ImportNode(xd.DocumentElement, true);
						
						if(newNode != null)
							paramDocument.DocumentElement.AppendChild(newNode);

						dataOut = VsConnectionInst.ExecuteScript(sql, paramDocument.OuterXml);
					}
					else
						dataOut = VsConnectionInst.ExecuteScriptNative(sql);
				}
				else if (String.Compare(sp.OS390SetupObject.ProcedureType, "EXTERNAL", true) == 0)
				{
					string dataString = "<" + CacheElem.CONFIG.ToString() + ">" + jobMessage + "</" + CacheElem.CONFIG.ToString() + ">";

					dataOut = VsConnectionInst.ExecuteScript(sql, dataString);					
				}
				else
					dataOut = VsConnectionInst.ExecuteScriptNative(sql);

				// As in create, empty output refreshes the tree through AddNodeToTree, and a
				// failure there yields -1.
				if (dataOut == null || dataOut.Length == 0)
				{
					try
					{
						result = AddNodeToTree();
					}
					catch
					{
						result = -1;
					}
				}		
			}
			catch (Exception exc)
			{
				throw (new VSExecuteDDLException("Could not ExecuteAlterObject", exc));
			}

			return (result);
		}

		/// <summary>
		/// Maps the debug mode to a single clause line. A null procedure or any other DebugMode
		/// value gives an empty string, so no clause is written.
		/// </summary>
		public	  string getCodeForDebugMode(StoredProcedure sp)
		{
			string sTemp = "";
            			
			if (sp == null)
				return "";

			if (sp.DebugMode == StoredProcedure.DebugModeOptions.ALLOW)   
				sTemp = sTemp + "ALLOW DEBUG MODE " + "\r\n";
			else if (sp.DebugMode == StoredProcedure.DebugModeOptions.DISABLE)   
				sTemp = sTemp + "DISABLE DEBUG MODE "	+ "\r\n";
			else if (sp.DebugMode == StoredProcedure.DebugModeOptions.DISALLOW)   
				sTemp = sTemp + "DISALLOW DEBUG MODE " + "\r\n";
			
			return sTemp;		           
		}

		/// <summary>
		/// Version V1 gives " VERSION V1 " plus CRLF; a null or empty version gives nothing. The
		/// value is written unquoted.
		/// </summary>
		public	  string getCodeForVersion(StoredProcedure sp)
		{        
			string sTemp = "";
			    
			if (sp == null)
				return "";

			if ((sp.Version != null) && (sp.Version.Length != 0))
				sTemp = sTemp + " VERSION " + sp.Version + " " + "\r\n";
			
			return sTemp;		           
		}

		/// <summary>
		/// Emits COLLID only when the setup object has a collection id with non-blank text. The id
		/// is written untrimmed.
		/// </summary>
		public	  string getCodeForCollid(StoredProcedure sp)
		{               
			string sTemp = "";
			
			if ((sp.OS390SetupObject != null) && (sp.OS390SetupObject.OS390ColID != null && sp.OS390SetupObject.OS390ColID.Trim().Length != 0))
				sTemp = sTemp + "COLLID " + sp.OS390SetupObject.OS390ColID + "\r\n";
                        
			return sTemp;
		}

		/// <summary>
		/// Writes the SECURITY clause from OS390ExternalUtility only when it has non-blank text.
		/// </summary>
		public	  string getCodeForSecurity(StoredProcedure sp)
		{
			string sTemp = "";
                    
			if ((sp.OS390SetupObject != null) && (sp.OS390SetupObject.OS390ExternalUtility != null && sp.OS390SetupObject.OS390ExternalUtility.Trim().Length != 0))
				sTemp = sTemp + "SECURITY " + sp.OS390SetupObject.OS390ExternalUtility + "\r\n";

			return sTemp;
		}

		/// <summary>
		/// Whenever the setup object exists, one of the two STAY RESIDENT clauses is emitted, so a
		/// change of the flag in GetAlterDDL always writes its new value. Without a setup object
		/// nothing is written.
		/// </summary>
		public	  string getCodeForStayResident(StoredProcedure sp)
		{
			string sTemp = "";
                    
			if (sp.OS390SetupObject != null)
			{                        
				if (sp.OS390SetupObject.OS390StayResident == true)               
					sTemp = sTemp + " STAY RESIDENT YES" + "\r\n";
				else               
					sTemp = sTemp + " STAY RESIDENT NO " + "\r\n";
			}

			return sTemp;
		}
	
		public	  string getCodeForWLMEnv(StoredProcedure sp)
		{
			string sTemp = "";
			bool isExternal = false;               

			// OS390SetupObject is dereferenced here before any null check. External procedures get
			// a plain WLM ENVIRONMENT clause. SQL procedures get WLM ENVIRONMENT FOR DEBUG MODE,
			// and only when debug mode is ALLOW or DISALLOW.
			if (String.Compare(sp.OS390SetupObject.ProcedureType, OS390Settings.EXTERNAL, true) == 0)
				isExternal = true;

			if (isExternal == true)
			{
				// The environment name is written untrimmed, and only when it has non-blank text.
				if ((sp.OS390SetupObject != null) && (sp.OS390SetupObject.OS390WLMEnv != null && sp.OS390SetupObject.OS390WLMEnv.Trim().Length != 0))
					sTemp = sTemp + "WLM ENVIRONMENT " + sp.OS390SetupObject.OS390WLMEnv	+ "\r\n";
			}
			else if (isExternal == false)
			{                        
				if (sp.DebugMode == StoredProcedure.DebugModeOptions.ALLOW ||
					sp.DebugMode == StoredProcedure.DebugModeOptions.DISALLOW)
				{
					if ((sp.OS390SetupObject != null) && (sp.OS390SetupObject.OS390WLMEnv != null && sp.OS390SetupObject.OS390WLMEnv.Trim().Length != 0))
						sTemp = sTemp + "WLM ENVIRONMENT FOR DEBUG MODE " + sp.OS390SetupObject.OS390WLMEnv + "\r\n";
				}       
			}

			return sTemp;
		}

		/// <summary>
		/// Used when the signature changed. Script errors are turned off around the drop so that a
		/// failing drop does not stop the script, then turned back on before the full create. The
		/// output order is separator, errors-off option, separator, drop statement with COMMIT,
		/// errors-on option, separator, then the create DDL.
		/// </summary>
		public string getDropAndRecreateDDL(StoredProcedure oldSP, StoredProcedure newSP)
		{
			string Stemp = "";

			Stemp = Stemp + "\r\n" + statementSeparator + "\r\n";
			Stemp += "-- <ScriptOptions errors= \"off\"/>";
			Stemp = Stemp + "\r\n" + statementSeparator + "\r\n";
			Stemp += GetDropDDL(oldSP); 
			Stemp += "-- <ScriptOptions errors= \"on\"/>";
			Stemp = Stemp + "\r\n" + statementSeparator + "\r\n";
			// GetCreateDDL resets validationErrors and may throw VSCreateDDLException, which
			// GetAlterDDL catches.
			Stemp += GetCreateDDL(newSP); 
			
			return Stemp;
		}

		/// <summary>
		/// Produces one of three outputs. It writes ADD VERSION DDL when the menu asked for it, a
		/// drop and recreate script when the signature changed, or ALTER statements for only the
		/// options that differ. Validation errors are thrown at the end with the SQL built so far.
		/// Other exceptions are traced and swallowed, so the method can return null.
		/// </summary>
		public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
		{
			string	sql = null;
			validationErrors = "";
			string  alterSql = "";
			StoredProcedure sp_new, sp_old;
						
			try
			{          
				sp_new = newDbObject as StoredProcedure;
				sp_old = oldDbObject as StoredProcedure;
			
				// Inputs that are not StoredProcedure objects give null without any validation.
				if (sp_old == null || sp_new == null) return null;
				
				DataConn dc = sp_new.Parent as DataConn;	   
				
				if (!StringUtil.bIsStringValid(sp_new.Name))
					validationErrors += (CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n");
				
				string procError = "";
				string signature = sp_new.GetSignature(dc.VsConnInst, out procError);
				
				if (procError != null && procError.Length != 0)
					validationErrors += procError;

				//get schema name
				string sp_new_FullName = "";
				// The full name is unformatted: schema S and name P give S.P, and a blank schema
				// gives just P.
				if (sp_new.SchemaName != null && sp_new.SchemaName.Trim().Length != 0)
				{
					sp_new_FullName = sp_new_FullName + sp_new.SchemaName + ".";
				}

				sp_new_FullName += sp_new.Name;
	
				//*********** for version alter menu ********** 
				if (sp_new.MenuInvoked == StoredProcedure.InvocationMenus.ADD_VERSION)
				{
					// This path returns at once, so none of the alter, privilege or error-throw
					// steps below run. Validation errors gathered above are not thrown for it, and
					// Get_AddVersionDDL appends its own privilege statements.
					sql = Get_AddVersionDDL(sp_old, sp_new, sp_new_FullName, signature);
					return sql;
				}
				//*********** end of for version alter ********** 

				//for all non version menu options
				if (sp_old.isSPSignatureDirty(dc.VsConnInst, sp_new))
				{
					// sql is still null here, and concatenation treats null as empty, so the
					// result is just the drop and recreate script.
					sql = sql + getDropAndRecreateDDL(sp_old, sp_new);
				}
				else
				{
					// For external procedures each option is compared between old and new. Only
					// changed options produce clauses, all placed under one ALTER PROCEDURE
					// statement.
					if (String.Compare(sp_old.OS390SetupObject.ProcedureType, OS390Settings.EXTERNAL, true) == 0)
					{
						VSProc	folder = dc.VsConnInst.ProceduresFolderProvider;

						//for external procedures change related options
						alterSql = "";
						//if sql body or number of result sets changed
						if ((sp_old.NumResultSets != sp_new.NumResultSets) || (isSQLBodyDirty(sp_old, sp_new)))
							alterSql += getCodeForResultSets(sp_new);
            
						// WLM environment names are compared ignoring case, while the other string
						// options below use == and so are case-sensitive.
						if (String.Compare(sp_old.OS390SetupObject.OS390WLMEnv, sp_new.OS390SetupObject.OS390WLMEnv, true) != 0)
							alterSql = alterSql + " " + getCodeForWLMEnv(sp_new);

						if (sp_old.OS390SetupObject.AsuTimeLimit != sp_new.OS390SetupObject.AsuTimeLimit)
							alterSql = alterSql + getCodeForAsuTimeLimit(sp_new); 

						if (sp_old.OS390SetupObject.SQLDataAccess != sp_new.OS390SetupObject.SQLDataAccess)
							alterSql = alterSql + " " + getCodeForSQLDataAccess(sp_new);

						if (sp_old.OS390SetupObject.OS390ExternalName != sp_new.OS390SetupObject.OS390ExternalName)
							alterSql += getCodeForExternalName(sp_new); 

						if (sp_old.OS390SetupObject.OS390ColID != sp_new.OS390SetupObject.OS390ColID)
							alterSql += getCodeForCollid(sp_new);

						if (sp_old.OS390SetupObject.OS390RunTimeOptions != sp_new.OS390SetupObject.OS390RunTimeOptions)
							alterSql += getCodeForRunOptions(sp_new);

						if (sp_old.OS390SetupObject.OS390StayResident != sp_new.OS390SetupObject.OS390StayResident)
							alterSql += getCodeForStayResident(sp_new);	

						if (sp_old.OS390SetupObject.OS390ExternalUtility != sp_new.OS390SetupObject.OS390ExternalUtility)
							alterSql += getCodeForSecurity(sp_new); 

						// The ALTER PROCEDURE statement is written only when at least one clause
						// changed.
						if (alterSql != null && alterSql.Trim().Length != 0)
						{
							sql = sql + " ALTER PROCEDURE "
								+ sp_new_FullName
								+ " " + "\r\n" + alterSql;
						}
					
						//regenerate library if sql body or debug mode changes
						if (isSQLBodyDirty(sp_old, sp_new) || sp_old.DebugMode != sp_new.DebugMode)
						{
							// A body or debug mode change also appends the ALTER REBUILD statement
							// after a separator, so the library is rebuilt with the new code.
							sql = sql + "\r\n" + statementSeparator + "\r\n" + GetCreateBuildUtilityDll(sp_new);				
						}

						if (sql != null && sql.Length != 0)
							alterSql = sql;

					}
					else
					{
						//for SQL procedures check if version has changed
						if (String.Compare(sp_old.Version, sp_new.Version, true) != 0)
						{
							// For SQL procedures, a changed version (compared ignoring case)
							// starts with ADD VERSION DDL, and any REPLACE or ALTER statement
							// below is appended after it.
							sql = Get_AddVersionDDL(sp_old, sp_new, sp_new_FullName, signature);
						}
            
						alterSql = "";         
					
						if (sp_old.DebugMode != sp_new.DebugMode)
							alterSql += getCodeForDebugMode(sp_new);

						if (sp_old.NumResultSets != sp_new.NumResultSets || isSQLBodyDirty(sp_old, sp_new))
							alterSql += getCodeForResultSets(sp_new);  

						if (String.Compare(sp_old.OS390SetupObject.OS390WLMEnv, sp_new.OS390SetupObject.OS390WLMEnv, true) != 0)
							alterSql = alterSql + " " + getCodeForWLMEnv(sp_new); 

						if (sp_old.OS390SetupObject.AsuTimeLimit != sp_new.OS390SetupObject.AsuTimeLimit)
							alterSql = alterSql + getCodeForAsuTimeLimit(sp_new); 
					
						if (sp_old.OS390SetupObject.SQLDataAccess != sp_new.OS390SetupObject.SQLDataAccess)
							alterSql = alterSql + " " + getCodeForSQLDataAccess(sp_new);

						// A body change uses REPLACE, with the changed option clauses between the
						// parameter list and the new body. Without a body change, only changed
						// options produce an ALTER statement.
						if (isSQLBodyDirty(sp_old, sp_new))
						{
							string tempAlterBitActive = "";
							// The old procedure's IsActive flag picks the target. An active old
							// procedure gives ACTIVE VERSION; otherwise VERSION is followed by the
							// new version name, for example VERSION V2.
							if (sp_old.OS390SetupObject.IsActive == true)
								tempAlterBitActive = " ACTIVE VERSION ";
							else
								tempAlterBitActive = " VERSION " + sp_new.Version;
	
							sql = sql 
								+ " ALTER PROCEDURE " + sp_new_FullName
								+ " REPLACE " + tempAlterBitActive 
								+ "(" + sp_new.ParamDecl + ") " + "\r\n";
						
							if (alterSql != null && alterSql.Length != 0)
								sql = sql + alterSql + "\r\n";
						
							sql = sql + sp_new.SQLBody 
								+ "\r\n" + statementSeparator + "\r\n";
						}
						else if (alterSql != null && alterSql.Trim().Length != 0)
						{
							string tempAlterBitActive = "";
							if (sp_old.OS390SetupObject.IsActive == true)
								tempAlterBitActive = " ACTIVE VERSION ";
							else
								tempAlterBitActive = " VERSION " + sp_new.Version;

							sql = sql 
								+ " ALTER PROCEDURE " + sp_new_FullName
								+ " ALTER " + tempAlterBitActive + "\r\n";
						
							sql = sql + alterSql;
						
							sql = sql + "\r\n" + statementSeparator + "\r\n";
						}
					
					}

					// Grant and revoke differences are appended after the alter statements on
					// every path except drop and recreate and a changed SQL version, where
					// GetCreateDDL or Get_AddVersionDDL already adds the privileges.
					string compare = null;
					if (String.Compare(sp_old.OS390SetupObject.ProcedureType, OS390Settings.EXTERNAL, true) == 0 || String.Compare(sp_old.Version, sp_new.Version, true) == 0)
						compare = constructAlterPrivilegesSql(sp_old, sp_new);
				
					if (compare != null && compare.Trim().Length > 0)
					{

						sql = sql + "\n\r" + compare;
					}
					//end of code for AlterPrivileges
				}

			}
			catch (VSCreateDDLException exc)
			{
				// A create failure inside drop and recreate lands here. Its DDL is appended so it
				// can be shown with the validation errors that GetCreateDDL left in the field.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CREATEDDL).TraceError, exc.StackTrace);
				sql += exc.DDL;
				VsaiDB2Trace.FncData(630, 1, exc.StackTrace);
			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CREATEDDL).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(630, 2, exc.StackTrace);
			}
                  		
			// Any collected error, from either the checks above or a nested GetCreateDDL, becomes
			// a VSCreateDDLException carrying the SQL built so far.
			if (validationErrors != null && validationErrors.Length != 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CREATEDDL).TraceError, validationErrors);
				VsaiDB2Trace.FncData(630, 3, validationErrors);
				throw new VSCreateDDLException(validationErrors, sql);
			}

			VsaiDB2Trace.FncData(630, 4, sql);
			return sql;
		}

		/*
		Generate the ddl code that rebuilds the procedure library.
		*/
		
		private string GetCreateBuildUtilityDll(StoredProcedure newSP)
		{
			string ddl = "";
			
			// DISALLOW gives a plain rebuild; every other debug mode, DISABLE included, gives
			// ALTER REBUILD DEBUG PROCEDURE.
			if (newSP.DebugMode == StoredProcedure.DebugModeOptions.DISALLOW)
				ddl = "ALTER REBUILD PROCEDURE ";
			else
				ddl = "ALTER REBUILD DEBUG PROCEDURE ";
			
			// The name is always written as schema dot name with empty parentheses, even when the
			// schema is blank.
			ddl = ddl + newSP.SchemaName + "." + newSP.Name + "()\r\n";
			
			ddl += " LANGUAGE SQL\r\n";
			
			ddl += newSP.SQLBody;

			// The body is followed directly by the WLM environment script option.
			ddl += GeneateTheWLMEnvScriptOption(newSP);
			return ddl;
		}

		/// <summary>
		/// Writes ALTER PROCEDURE with ADD VERSION and the new parameter declarations, then the
		/// debug mode, result set, WLM environment and ASU time clauses, the body, a separator and
		/// the privilege differences. For example, version V2 with parameters IN A INT starts ALTER
		/// PROCEDURE S.P ADD VERSION V2 (IN A INT). oldSP is used only for the privilege
		/// comparison.
		/// </summary>
		public string Get_AddVersionDDL(StoredProcedure oldSP, StoredProcedure newSP, string newSP_FullName, string newSignature)
		{
			string	sql = "";
			string alterSql = "";

			alterSql += getCodeForDebugMode(newSP);
			alterSql += getCodeForResultSets(newSP); 
			alterSql += getCodeForWLMEnv(newSP);
			alterSql += getCodeForAsuTimeLimit(newSP);
                 
			sql = sql 
				+ " ALTER PROCEDURE " + newSP_FullName
				+ " ADD VERSION " + newSP.Version + " (" + newSP.ParamDecl + ") " + "\r\n";
           
			if (alterSql != null && alterSql.Length != 0)
				sql += alterSql;

					sql += newSP.SQLBody + "\r\n" + statementSeparator + "\r\n";
			
			string compare = constructAlterPrivilegesSql(oldSP, newSP);
            if (compare != null && compare.Trim().Length > 0)
            {
                sql = sql + "\n\r" + compare;
            }
            //end of code for AlterPrivileges
			return sql;
		}

        public override string GetDropDDL(IProcedure dbObject)		
		{			
			string  sVersionDDL = "DROP ";			
            
			StoredProcedure sp = dbObject as StoredProcedure;

			string termChar = null;
			bool fVal = UserSettingsUtil.getStatementSeparator(out termChar);
			if (!fVal)
				termChar = "@";
                     
			string schemaPart = sp.SchemaName;
			if (schemaPart != null && schemaPart.Trim().Length > 0)
				schemaPart = schemaPart + ".";

			// The drop-version menu drops only the procedure's current version. Otherwise the
			// whole procedure is dropped.
			if (sp.MenuInvoked == StoredProcedure.InvocationMenus.DROP_VERSION)
			{
				sVersionDDL = " ALTER PROCEDURE " + schemaPart + sp.Name
								+ " DROP VERSION " + sp.Version + "\r\n" + termChar + "\r\n"
								+ "COMMIT\r\n" + termChar + "\r\n";
			}
			else
				//regular drop option
			{
				// Both forms end with COMMIT, and each statement is followed by the separator on
				// its own line, which is @ when the user setting cannot be read.
				sVersionDDL = sVersionDDL + "PROCEDURE " + schemaPart + sp.Name 
					+ "\r\n" + termChar + "\r\n"
					+ "COMMIT\r\n" + termChar + "\r\n";
			}
			return sVersionDDL;
		}

		public		override VSCommand GetDbObjectDetails()
		{
			string filter = null;
			// Returns parameter rows for every procedure that matches the object filter, applied
			// to the outer aliases.
			if (Filter != null)
				filter = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");

			return GetSQLCommand(getSQLDetails(filter));
		}

		public		override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.METADATA).TraceError, "ArgumentException: GetDbObjectDetails");
				VsaiDB2Trace.FncData(629, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
		
			// RTRIM removes trailing blanks from the catalog values before comparison. The
			// procedure name, not the specific name, is matched, so parameters of every specific
			// procedure with that name and schema are returned.
			string aFilter = " where RTRIM(PROCSCHEMA) = '" + EscapeLiteral(schemaName) + "' and RTRIM(PROCNAME) = '" + EscapeLiteral(uniqueName) + "'";
			return GetSQLCommand(getSQLDetails(aFilter));
		}

		private string getSQLDetails(string aFilter)
		{
			if (aFilter == null)
				aFilter = "";
			
			// The inner query joins SYSPARMS to active procedure rows on schema, specific name and
			// version. It maps ROWTYPE P to IN, O to OUT and anything else to INOUT. The left
			// outer join to SYSDATATYPES adds source type, length, scale and array length, left
			// null when no data type row matches. Rows come grouped by specific name, in parameter
			// order.
			return "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, TEMP.DATATYPEID, " +
				"TEMP.SOURCETYPEID, cast(TEMP.LENGTH as int) AS LENGTH, cast(TEMP.SCALE as int) AS SCALE, " +
				"PARM_MODE, COLLID, AS_LOCATOR, TEMP.ENCODING_SCHEME, ROWTYPE, ORDINAL, ISBINARYDATA, " +
				"DT.SOURCETYPE AS SOURCETYPE, DT.LENGTH AS DATATYPE_LENGTH, DT.SCALE AS DATATYPE_SCALE, " +
				"DT.ARRAYLENGTH AS ARRAY_LENGTH " +
				"FROM (SELECT PARMS.SCHEMA AS PROCSCHEMA, PARMS.NAME AS PROCNAME, " + 
				"PARMS.SPECIFICNAME AS SPECIFICNAME, PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, " +
				"DATATYPEID, SOURCETYPEID, LENGTH, SCALE, CASE ROWTYPE WHEN 'P' THEN 'IN' " +
				"WHEN 'O' THEN 'OUT' ELSE 'INOUT' END AS PARM_MODE, ROUT.COLLID AS COLLID, " +
				"LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL, PARMS.SUBTYPE AS ISBINARYDATA " +
				"FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT WHERE ROUT.ROUTINETYPE = 'P' " +
				"AND ROUT.SPECIFICNAME = PARMS.SPECIFICNAME AND ROUT.VERSION = PARMS.VERSION And " +
				"(ROUT.ACTIVE = 'Y' or ROUT.ACTIVE='') AND " +
				"ROUT.SCHEMA = PARMS.SCHEMA ) AS TEMP  " + 
                "LEFT OUTER JOIN SYSIBM.SYSDATATYPES DT " +
                "ON (DT.NAME = TYPENAME AND DT.SCHEMA = UDSCHEMA) " +
				aFilter + " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC";
		}

        public override VSCommand GetSetCurrentRoutineVersion(string version)
        {
            // The version is bound to a parameter marker instead of being pasted into the SQL. A
            // null version is sent as an empty string.
            VSCommand sqlCommand = VsConnectionInst.CreateCommand(
                "SET CURRENT ROUTINE VERSION = ?");
            VSParameter paramIn = sqlCommand.CreateParameter();
            sqlCommand.DbCommandInst.Parameters.Add(paramIn.DbParameterInst);
            paramIn.DbParameterInst.Value = version == null ? string.Empty : version;
            return sqlCommand;
        }
		
        public VSCommand GetDbArrayObjectDetails()
		{			
			// Lists user-defined types with ARRAYLENGTH above zero whose source type is in the
			// listed set, sorted by name.
			string sql = "SELECT NAME, SCHEMA, SOURCETYPE, LENGTH, SCALE, ARRAYLENGTH " +
						 "FROM SYSIBM.SYSDATATYPES WHERE (ARRAYLENGTH > 0) AND" +
						 "((SOURCETYPE = 'VARCHAR') OR (SOURCETYPE = 'INTEGER') OR (SOURCETYPE = 'DECIMAL') OR " + 
						 "(SOURCETYPE = 'BIGINT') OR (SOURCETYPE = 'CHARACTER') OR " +
						 "(SOURCETYPE = 'DATE') OR (SOURCETYPE = 'DECFLOAT') OR " + 
						 "(SOURCETYPE = 'DOUBLE') OR (SOURCETYPE = 'DECIMAL') OR " + 
						 "(SOURCETYPE = 'FLOAT') OR (SOURCETYPE = 'DYNARRAY') OR " + 
						 "(SOURCETYPE = 'GRAPHIC') OR (SOURCETYPE = 'NUMERIC') OR " + 
						 "(SOURCETYPE = 'REAL') OR (SOURCETYPE = 'SMALLINT') OR " + 
						 "(SOURCETYPE = 'TIME') OR " + 
						 "(SOURCETYPE = 'TIMESTAMP') OR (SOURCETYPE = 'VARGRAPHIC')) ORDER BY NAME";
			
			return GetSQLCommand(sql);
		}

		public override void CreateUIParamPropertyInst()
		{
			// Supplies the parameter property object built for this handler.
			UIParamPropertiesInst = new SPParamPropZv11(this);
		}
    }
}
