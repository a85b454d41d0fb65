/*
 * Reads stored procedures and their parameters from the version-9 server catalog, and builds and
 * runs the create, alter and drop scripts for them. ProcedureZ is the base class. Both catalog
 * queries wrap the catalog tables in a derived table named TEMP and append the caller's WHERE
 * clause after it, so filters use the aliased columns such as PROCSCHEMA. The script builders join
 * small getCodeFor* clause helpers and share the inherited validationErrors field. GetCreateDDL
 * and GetAlterDDL clear that field first and throw VSCreateDDLException at the end when anything
 * was recorded, so privilege and signature checks must run in between. The execute methods pick a
 * script runner by language and refresh the tree only when the script reports no error.
 */
using System;
using System.Xml;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  /// <summary>
  /// Version-9 procedure provider; it overrides the catalog queries, DDL generation, execution and
  /// debugger launch of ProcedureZ.
  /// </summary>
  public class ProcedureZv9 : ProcedureZ
  {
     //Constructor
     public ProcedureZv9( VSConnection vsConnection ) : base( vsConnection )	
     {
     }			
		
		/// <summary>
		/// Builds the procedure list query. Only routines with ROUTINETYPE 'P' and ACTIVE 'Y' or
		/// blank are read, so inactive versions are not listed. The extra clause goes after the
		/// TEMP alias, so it must name the outer columns. A null clause joins as an empty string,
		/// which lists every procedure.
		/// </summary>
		private VSCommand GetDbObjectHelper( string additionalWhereClause )
		{
		    const string fixed_part = 
		        "SELECT  PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE,  " +
		        "IMPLEMENTATION, CREATEDBY, CREATEDTS, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS, DEBUG_MODE, DEBUG_MODE_EXT, VERSION, ORIGIN, SPECIFICSCHEMA  ,ASUTIME, ACTIVE, SQLDATAACCESS  ,EXTERNAL_SECURITY, STAYRESIDENT, RUNOPTS  ,BIND_OPTS, BUILDOWNER, BUILDNAME , COMPILE_OPTS, LINK_OPTS, PRECOMPILE_OPTS, PRELINK_OPTS " +
		        "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, PP.JARSCHEMA AS JAR_SCHEMA, PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, CREATEDBY, CREATEDTS, PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS, PP.DEBUG_MODE, OPTS.DEBUG_MODE AS DEBUG_MODE_EXT, PP.VERSION, PP.ORIGIN, PP.SCHEMA AS SPECIFICSCHEMA  , PP.ASUTIME, PP.ACTIVE, PP.SQL_DATA_ACCESS AS SQLDATAACCESS ,PP.EXTERNAL_SECURITY, PP.STAYRESIDENT, PP.RUNOPTS " +
		        "FROM SYSIBM.SYSROUTINES PP " +
		        "LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) " +
		        "LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) " +
		        " where ROUTINETYPE = 'P' and (PP.ACTIVE = 'Y' or PP.ACTIVE = '')) AS TEMP ";
		    const string sort_order = " ORDER BY PROCNAME, PROCSCHEMA";
		    string command_string = fixed_part + additionalWhereClause + sort_order;
		    return GetSQLCommand(command_string);
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'NEIL
		/// becomes O''NEIL. Null stays null, and joining null into a string adds nothing.
		/// </summary>
		private static string EscapeSQLLiteral( string value )
		{
		    return value == null ? null : value.Replace( "'", "''" );
		}

		/// <summary>
		/// Matches one procedure by schema and specific name. RTRIM on the catalog side means
		/// trailing blanks stored in those columns don't stop an exact match.
		/// </summary>
		public override VSCommand GetDbObject(string schemaName, string uniqueName)
		{
		    string additionalWhereClause = 
		        " where RTRIM(PROCSCHEMA) = '" + 
		        EscapeSQLLiteral(schemaName) + 
		        "' and RTRIM(SPECIFICNAME) = '" + 
		        EscapeSQLLiteral(uniqueName) + 
		        "'";
		    return GetDbObjectHelper(additionalWhereClause);
		}
		
		
		/// <summary>
		/// Drops the whole procedure. A null or empty schema or name is traced and rejected with
		/// ArgumentException. Both names go through FormatModelIdentifier before they are joined
		/// with a dot.
		/// </summary>
		public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
		{
			if( ( schemaName == null || schemaName.Length == 0 ) || ( uniqueName == null || uniqueName.Length == 0 ) )
			{	
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderGeneric ).TraceError, "ArgumentException: GetDbObjectDrop" );
				throw new System.ArgumentException("GetDbObjectDrop");
			}
			
			string sqlString = "drop procedure "; 
			string formattedSchemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
			string formattedUniqueName = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
			
			return GetSQLCommand( sqlString + formattedSchemaName + "." + formattedUniqueName );
		}

		/// <summary>
		/// Builds a statement that drops one version, e.g. schema ADM, name P1 and version V2 give
		/// " ALTER PROCEDURE ADM.P1 DROP VERSION V2" plus CRLF. The names and the version are
		/// joined as given. A schema made only of blanks gets no dot.
		/// </summary>
		public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName, string versionID)
		{
			if( ( schemaName == null || schemaName.Length == 0 ) || ( uniqueName == null || uniqueName.Length == 0 ) )
			{	
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderGeneric ).TraceError, "ArgumentException: GetDbObjectDrop" );
				throw new System.ArgumentException("GetDbObjectDrop");
			}
			
			string sqlString = "";
			string identifierStarter = null;
			if( !ScriptSettings.TryGetStatementTerminator( ref identifierStarter ) )
			{
				identifierStarter = "@";
			}
			string nameOfSchema = schemaName;
			if( nameOfSchema != null )
			{
				if( nameOfSchema.Trim().Length > 0 )
				{
				  nameOfSchema += ".";
				}
			}
			sqlString = " ALTER PROCEDURE "+nameOfSchema+uniqueName+" DROP VERSION "+versionID+"\r\n";
			string formattedSchemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
			string formattedUniqueName = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
			
			return GetSQLCommand( sqlString );
		}

	
		/// <summary>
		/// Produces a drop-version script that starts disabled. After the header the ALTER line
		/// begins with "--", then come a terminator line, a commented COMMIT and another
		/// terminator. The terminator comes from ScriptSettings and is "@" when none is set.
		/// </summary>
		public override string GetDropSource(IProcedure dbObject, string version)
		{
			string identifierStarter = null;
			if( !ScriptSettings.TryGetStatementTerminator( ref identifierStarter ) )
			{
				identifierStarter = "@";
			}
			
			// The trailing "--" comments out the ALTER statement added next, so the user has to
			// uncomment it before the drop runs.
			string sourceDDL = "-- Uncomment drop and commit to drop the procedure \r\n\r\n --";
	
			string nameOfSchema = (dbObject as StoredProc).Schema;	
			if( nameOfSchema != null )
			{
				if( nameOfSchema.Trim().Length > 0 )
				{
				  nameOfSchema += ".";
				}
			}
			sourceDDL+=" ALTER PROCEDURE "+nameOfSchema+(dbObject as StoredProc).Name+" DROP VERSION "+version+"\r\n"+
			           identifierStarter+"\r\n-- COMMIT\r\n"+identifierStarter+"\r\n";

			return VSProviderUtil.GenerateDrop( sourceDDL );
		}
		
		/// <summary>
		/// Reads the stored TEXT of one procedure version by exact name, schema and version. It
		/// returns null when the version is null or blank, so callers must handle a null command.
		/// </summary>
		public override VSCommand GetSourceSQL( string owner, string uniqueName, string version ){
			if( version != null && version.Trim().Length > 0 ){
				return GetSQLCommand("select TEXT from SYSIBM.SYSROUTINES where NAME = '"+
				EscapeSQLLiteral(uniqueName)+"' and SCHEMA = '"+EscapeSQLLiteral(owner)+"' and VERSION = '"+EscapeSQLLiteral(version)+"'");
			} 
			else
				return null;
		}

    ///	<summary>
		///	Returns the SQL statement to get the list of Dbobjects
		///	</summary>
		///	<returns> the command string</returns>
		public override VSCommand GetDbObject()
		{
			// With no Filter the clause stays null and the helper returns every active procedure.
			string resultSearchClause = null;
			if( Filter != null )
				resultSearchClause = Filter.GetFilterString( "PROCSCHEMA", "PROCNAME" );
		    return GetDbObjectHelper(resultSearchClause);
	 } 
			
		/// <summary>
		/// Builds the CREATE script. An SQL procedure gets VERSION, result sets, debug mode,
		/// LANGUAGE SQL, WLM, ASUTIME, data access and the body. An external one gets result sets,
		/// external name, FENCED, LANGUAGE SQL, COLLID, WLM, ASUTIME, data access, run options,
		/// stay resident, security, the body and then the WLM script option. Grants come last. Any
		/// recorded validation error is thrown together with the script built so far.
		/// </summary>
		public override string GetCreateDDL(IProcedure dbObject)
		{
			// Cleared here because the field outlives one call and createPrivilegesSql adds to it
			// below.
			validationErrors = "";
			StoredProc sp = dbObject as StoredProc;     
			DataConn vsConnInst = sp.Parent as DataConn;
			string nameOfSchema = sp.Schema;	
			if ( nameOfSchema != null )
			{
				if( nameOfSchema.Trim().Length > 0 )
				{
					nameOfSchema += ".";
				}
			}
			if( string.IsNullOrEmpty( sp.Name ) )
				validationErrors = validationErrors + CNLS.loadString( "USER_ERROR_PROC_NAME") + "\r\n";
			string externalName = "";
			// The out value is named externalName, but it carries signature errors; a non-empty
			// value is added to validationErrors.
			string signature = sp.BuildDDLParameterSignature(vsConnInst.VsConnInst, out externalName);
			if ( externalName != null && externalName.Length != 0)
				validationErrors += externalName;  /* this means that there is an error */
			//determine whether this procedure is external or a sql procedure
			bool isExternal = IsExternal( sp);
			string retval = "CREATE PROCEDURE "
				            + signature + "\r\n";
			if(!isExternal)
				retval += getCodeForVersion( sp );
			retval += getCodeForResultSets( sp );
			if(isExternal)
			{
				retval += getCodeForExternalName( sp );
				retval += "FENCED \r\n";
			}
			else
				retval += getCodeForDebugMode( sp );
			retval += "LANGUAGE SQL\r\n";
			if( isExternal )
				retval += getCodeForCollid( sp );
			retval += getCodeForWLMEnv( sp );
			if( sp.Access != null )
			{
				sp.Access.StreamResultSets();
				retval += getCodeForAsuTimeLimit( sp );
			}
			if( sp.Access != null && sp.Access.SqlDataAccess != null )
				retval += getCodeForSQLDataAccess( sp );
			if( isExternal )
			{
				retval += getCodeForRunOptions( sp );
				retval += getCodeForStayResident( sp );
				retval += getCodeForSecurity( sp );
			}
			// The statement separator ends the CREATE so the WLM option and the grants that follow
			// run as separate statements.
			retval += sp.GetDDLBody() + "\r\n" + statementSeparator + "\r\n";
			if( isExternal )
				retval += GeneateTheWLMEnvScriptOption( sp );
			string priv_sql = createPrivilegesSql(vsConnInst, sp);
			if( !string.IsNullOrEmpty(priv_sql) )
			{
				retval += priv_sql;
			}
			
			// Throwing instead of returning lets the caller show the messages together with the
			// partial DDL carried in the exception.
			if( validationErrors != null && validationErrors.Length > 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderProcedure ).TraceError, validationErrors );
				throw new VSCreateDDLException( validationErrors, retval );
			}	
				
			return retval;
		}

		/// <summary>
		/// Asks the connection's routine privilege provider for GRANT and REVOKE text built from
		/// routine.PrivList. It returns an empty string when there is no connection or provider. A
		/// VSCreateDDLException with a message adds a label and that message to validationErrors
		/// and keeps the exception's partial DDL. Any other exception is only traced, and the text
		/// gathered so far is returned.
		/// </summary>
		private string createPrivilegesSql( DataConn vsConnection, StoredProc routine )
		{
			string privilegeDDL = "";
			try
			{
				if (vsConnection!=null && vsConnection.VsConnInst!=null)
				{
					VSPrivilege pz = vsConnection.VsConnInst.PrivilegeRoutineObjectProvider;
					if (pz != null)
						privilegeDDL += pz.GetGrantRevokeStatement( routine.PrivList, routine );
				}
			}
			catch ( VSCreateDDLException e)
			{
				if ( e.Message != null && e.Message.Length > 0)
				{
					validationErrors = validationErrors + CNLS.loadString( "USER_ERROR_PRIVILEGE_DEF") + "\r\n";
					validationErrors = validationErrors + e.Message+ "\r\n";				
					privilegeDDL += e.DDL;				
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderPrivilege ).TraceError, e.StackTrace );
			}
			return privilegeDDL;
		}
		
		/// <summary>
		/// Both outputs stay false unless the connection reports
		/// ProviderFeature.ProcedureDebugging; otherwise DebugLaunch decides them.
		/// </summary>
		public override void QueryStatusDebug(string procedureName,string procedureSchema,string specificName,out bool visible, out bool enabled)
		{
			visible = false;enabled=false;
			if( VsConnectionInst.ListOfFeatures.IsFeatureSupported( ProviderFeature.ProcedureDebugging ) )
				DebugLaunch.QueryStatusLaunchUnifiedDebugger(this,procedureName,procedureSchema,specificName,out visible, out enabled);
		}
		
		public override void LaunchDebugger(string procedureName,string procedureSchema,string specificName)
		{	
				DebugLaunch.LaunchUnifiedDebugger(this,procedureName,procedureSchema,specificName);	
		}

				/// <summary>
				/// Passes the version through so the debugger works on that specific version of the
				/// procedure.
				/// </summary>
				public override void LaunchDebugger(string procedureName,string procedureSchema,string specificName, string version)
				{	
						DebugLaunch.LaunchUnifiedDebugger(this,procedureName,procedureSchema,specificName, version);	
				}

		/// <summary>
		/// Provider specific implementation to execute the ddl.
		/// </summary>
		/// <param name="sql">The ddl to be executed.</param>
		public override int ExecuteCreateObject(IProcedure dbObject, string sql)
		{
			if (dbObject == null) throw new ArgumentException("ExecuteCreateObject");
			if (sql == null) throw new ArgumentException("ExecuteCreateObject");
			if (sql.Length == 0) throw new ArgumentException("ExecuteCreateObject");

			int retcode = 0;
			try
			{           
			  SQLACCESS pcol;
			  pcol = ((StoredProc)dbObject).Access;

			  string errStr = null; 
			  string debugMode = null;
			  if (pcol != null) 
			  {
				  // AlterDebugMode(false) supplies the debug-option XML that is loaded below;
				  // LoadXml parses it as a full document.
				  debugMode = pcol.AlterDebugMode(false);
			  }
			  XmlDocument debugInfo = new XmlDocument();
			  // A null resolver stops the parser from fetching any external resource the XML
			  // refers to.
			  debugInfo.XmlResolver = null;
			  debugInfo.LoadXml(debugMode);
			  errStr = null;
			  // With debug mode set, an EXTERNAL procedure sends its debug XML wrapped in an
			  // Ext_dbginfo element. Every other language runs natively and the XML is not used.
			  if (dbObject.IntDebugMode != 0)
			  {
				  if (string.Compare(pcol.Language, "EXTERNAL", true) == 0)
				  {
					  string xmlString = "<" + CacheElem.Ext_dbginfo + ">" + debugMode + "</" + CacheElem.Ext_dbginfo + ">";
					  errStr = VsConnectionInst.ExecuteScript(@sql, xmlString);
				  }
				  else
					  errStr = VsConnectionInst.ExecuteScriptNative(@sql);
			  }
			  else
				{
						// With no debug mode, the script still sends an Ext_dbginfo element
						// holding Allow_dbgmode set to "True". For EXTERNAL procedures the root of
						// the loaded debug XML is imported and added as a further child.
						string debugClause = 
							"<" + 
							CacheElem.Ext_dbginfo + 
							"><" + 
							CacheElem.Allow_dbgmode + 
							">" + 
							bool.TrueString + 
							"</" + 
							CacheElem.Allow_dbgmode + 
							"></" +
							CacheElem.Ext_dbginfo +
							">";
						XmlDocument debugInfo1 = new XmlDocument();
						debugInfo1.LoadXml(debugClause);
						if (string.Compare(pcol.Language, "EXTERNAL", true) == 0)
						{
							// ImportNode copies the node into debugInfo1's document, which must
							// happen before AppendChild can attach a node that came from
							// debugInfo.
							System.Xml.XmlNode commandNode = debugInfo1.ImportNode(debugInfo.DocumentElement, true);
							if (commandNode != null) 
								debugInfo1.DocumentElement.AppendChild(commandNode);
							errStr = VsConnectionInst.ExecuteScript(@sql, debugInfo1.OuterXml);
						}
						else
							errStr = VsConnectionInst.ExecuteScriptNative(@sql);
				}
				// Only a null or empty error string adds the new node to the tree; a reported
				// error leaves retcode at 0.
				if (string.IsNullOrEmpty(errStr))
				{	
					try
					{
						retcode = AddNodeToTree();
					}
					catch
					{
						retcode = -1;
					}
				}
			}
			catch (Exception e)
			{
                throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
			}
			return retcode;
		}

		/// <summary>
		/// Provider specific implementation to execute the alter ddl.
		/// </summary>
		/// <param name="oldDbObject">The old DbObject.</param>
		/// <param name="newDbObject">The new DbObject.</param>
		/// <param name="sql">The ddl to be executed.</param>
		public override int ExecuteAlterObject(IProcedure oldDbObject, IProcedure newDbObject, string sql)
		{
			int retcode;
			if( oldDbObject == null )
				throw new System.ArgumentException("ExecuteAlterObject");	

			if (newDbObject == null) throw new ArgumentException("ExecuteAlterObject");
			
			retcode = 0;
			try
			{
                SQLACCESS pcol;
                pcol = ((StoredProc)newDbObject).Access;
              
				string errStr = null;
				string debugMode = null;
				if (pcol != null) debugMode = pcol.AlterDebugMode(false);

				XmlDocument debugInfo = new XmlDocument();
				debugInfo.XmlResolver = null;
				debugInfo.LoadXml(debugMode);
				errStr = null;
				if (newDbObject.IntDebugMode != 0)
				{
					if (string.Compare(pcol.Language, "EXTERNAL", true) == 0)
					{
						string xmlString = "<" + CacheElem.Ext_dbginfo + ">" + debugMode + "</" + CacheElem.Ext_dbginfo + ">";
						errStr = VsConnectionInst.ExecuteScript(@sql, xmlString);
					}
					else
						errStr = VsConnectionInst.ExecuteScriptNative(sql);
				}
				else
				{
					string debugClause = "<" + CacheElem.Ext_dbginfo + "><" + CacheElem.Allow_dbgmode + ">" + bool.TrueString + "</" + CacheElem.Allow_dbgmode + "></" + CacheElem.Ext_dbginfo + ">";
					XmlDocument debugInfo1 = new XmlDocument();
					debugInfo1.LoadXml(debugClause);
					if (string.Compare(pcol.Language, "EXTERNAL", true) == 0)
					{
						System.Xml.XmlNode commandNode = debugInfo1.ImportNode(debugInfo.DocumentElement, true);
						if (commandNode != null) debugInfo1.DocumentElement.AppendChild(commandNode);
						errStr = VsConnectionInst.ExecuteScript(@sql, debugInfo1.OuterXml);
					}
					else
						errStr = VsConnectionInst.ExecuteScriptNative(sql);
				}
			
				if (string.IsNullOrEmpty(errStr))
				{
					try
					{
						retcode = AddNodeToTree();
					}
					catch
					{
						retcode = -1;
					}
				}
			}
			catch (Exception e)
			{
                throw new VSExecuteDDLException("Could not ExecuteAlterObject", e);
			}
			return retcode;
		}

		/// <summary>
		/// Maps DebugModeValue to ALLOW, DISABLE or DISALLOW DEBUG MODE. Any other value, or a null
		/// sp, gives an empty string.
		/// </summary>
		public string getCodeForDebugMode( StoredProc sp )
		{
			string retval = "";
			if( sp != null )
			{
			  switch ( sp.DebugModeValue )
			  {
				  case StoredProc.DebugModeOptions.COMPILE_DEBUG_MODE_ON:
					retval += "ALLOW DEBUG MODE \r\n";
				     break;
				  case StoredProc.DebugModeOptions.COMPILE_DEBUG_MODE_OFF:
					retval += "DISABLE DEBUG MODE \r\n";
				     break;
				  case StoredProc.DebugModeOptions.COMPILE_DEBUG_MODE_DISALLOW:
					retval += "DISALLOW DEBUG MODE \r\n";
					break;
				  default:
					break;
			  }
			}
			return retval;
		}
		/// <summary>
		/// Adds a VERSION clause only for a non-empty version, e.g. V2 gives " VERSION V2 " plus
		/// CRLF.
		/// </summary>
		public string getCodeForVersion( StoredProc sp )
		{
			string retval = "";
			if( sp != null )
			{
				if( sp.Version != null && sp.Version.Length != 0 )
				{
					retval += " VERSION "+ sp.Version + " \r\n";
				}
			}
			return retval;
		}
		/// <summary>
		/// Adds COLLID from Access.GiveItem only when Access exists and GiveItem is not blank.
		/// </summary>
		public string getCodeForCollid( StoredProc sp )
		{
			string retval = "";
			if( sp.Access != null && sp.Access.GiveItem != null && sp.Access.GiveItem.Trim().Length != 0 )
				retval += "COLLID "+sp.Access.GiveItem + "\r\n";
			return retval;
		}
		/// <summary>
		/// Adds SECURITY from Access.SecurityType only when it is present and not blank.
		/// </summary>
		public string getCodeForSecurity( StoredProc sp )
		{
			string retval = "";
			if( sp.Access != null && sp.Access.SecurityType != null && sp.Access.SecurityType.Trim().Length != 0 )
				retval += "SECURITY "+sp.Access.SecurityType + "\r\n";
			return retval;
		}
		/// <summary>
		/// The else pairs with the inner if, so when Access exists exactly one of STAY RESIDENT NO
		/// or YES is added, and when Access is null nothing is added.
		/// </summary>
		public string getCodeForStayResident( StoredProc sp )
		{
			string retval = "";
			if( sp.Access != null )
			  if ( !sp.Access.StayResident )
				retval += " STAY RESIDENT NO \r\n";
			else
				retval += " STAY RESIDENT YES\r\n";
			return retval;
		}
		/// <summary>
		/// For Java the plain WLM ENVIRONMENT clause is added when Wlm is not blank. For other
		/// languages only debug mode ON or DISALLOW adds "WLM ENVIRONMENT FOR DEBUG MODE"; OFF and
		/// other values add nothing.
		/// </summary>
		public string getCodeForWLMEnv( StoredProc sp )
		{
			string retval = "";
			bool isJava = false;
			if( sp.Access != null && string.Compare( sp.Access.Language, SQLACCESS.JAVA, true ) == 0 )
				isJava = true;
			if( isJava )
			{
				if( sp.Access != null && 
					sp.Access.Wlm != null && sp.Access.Wlm.Trim().Length != 0)
						retval += "WLM ENVIRONMENT "+ sp.Access.Wlm + "\r\n";
			}
			else
				switch (sp.DebugModeValue)
			{
				case StoredProc.DebugModeOptions.COMPILE_DEBUG_MODE_ON: 
				case StoredProc.DebugModeOptions.COMPILE_DEBUG_MODE_DISALLOW:
					if( sp.Access != null && 
						sp.Access.Wlm != null && sp.Access.Wlm.Trim().Length != 0)
							retval += "WLM ENVIRONMENT FOR DEBUG MODE "+ sp.Access.Wlm + "\r\n";
					break;
			}
			return retval;
		}
		/// <summary>
		/// Wraps the drop in script options that turn errors off and then back on, so a failing
		/// drop does not stop the CREATE that follows. Separators keep each option as its own
		/// statement.
		/// </summary>
		public string getDropAndRecreateDDL( StoredProc oldSP, StoredProc newSP )
		{
			string retval = "";
			retval += "\r\n"+statementSeparator+"\r\n";
			retval += "-- <ScriptOptions errors= \"off\"/>";
			retval += "\r\n"+statementSeparator+"\r\n";
			retval += GetDropDDL( oldSP );
			retval += "-- <ScriptOptions errors= \"on\"/>";
			retval += "\r\n"+statementSeparator+"\r\n";
			retval += GetCreateDDL( newSP );
			return retval;
		}
		/// <summary>
		/// Chooses the alter form. A new-version request returns ADD VERSION at once. A change that
		/// needs drop and recreate uses getDropAndRecreateDDL. Java gets an ALTER of the changed
		/// clauses followed by ";" and the full create DDL. SQL procedures get REPLACE or ALTER on
		/// a version. A VSCreateDDLException adds its partial DDL; other exceptions are traced
		/// and recorded as validation errors. Recorded validation errors are then thrown with the script.
		/// </summary>
		public override string GetAlterDDL( IProcedure oldDbObject, IProcedure newDbObject )
		{
			string retval = null;
			validationErrors = "";
			string alterStatement = "";
			string createDDL = "";
			
			try
			{
				StoredProc newSp = newDbObject as StoredProc;
				StoredProc oldSp = oldDbObject as StoredProc;

				// Returns null when either object is not a StoredProc, before any validation takes
				// place.
				if( oldSp == null || newSp == null )
					return null;
				DataConn vsConnInst = newSp.Parent as DataConn;
				if( string.IsNullOrEmpty( newSp.Name ) )
					validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME")+"\r\n";
				string signatureErrors = "";
				string signature = newSp.BuildDDLParameterSignature(vsConnInst.VsConnInst, out signatureErrors);
				if( signatureErrors != null && signatureErrors.Length != 0 )
					validationErrors += signatureErrors;

				// The schema is prefixed only when it is not blank, e.g. ADM and P1 give ADM.P1,
				// while a blank schema gives P1.
				string fullName = "";
				if( newSp.Schema != null && newSp.Schema.Trim().Length != 0 )
					fullName = fullName + newSp.Schema + ".";
				fullName += newSp.Name;

				if( newSp.SpecificType == StoredProc.InvocationMenus.DST_NEW_VERSION )
				{
					retval = Get_AddVersionDDL( oldSp, newSp, fullName, signature );
					return retval;
				}

				if( oldSp.NeedsDropAndRecreate( vsConnInst.VsConnInst, newSp ) )
				{
					retval += getDropAndRecreateDDL( oldSp, newSp );
				}
				else if( string.Compare( oldSp.Access.Language, SQLACCESS.JAVA, true ) == 0 )
				{
					VSProc procedureProvider = vsConnInst.VsConnInst.ProceduresFolderProvider;
					createDDL = procedureProvider.GetCreateDDL( newSp );
					string releaseAndClause = "";
					if( oldSp.Access != newSp.Access )
						releaseAndClause += getCodeForResultSets( newSp );
					if( string.Compare( oldSp.Access.Wlm, newSp.Access.Wlm, true ) != 0 )
						releaseAndClause += getCodeForWLMEnv( newSp );
					if( oldSp.Access.AsuTime != newSp.Access.AsuTime )
						releaseAndClause += getCodeForAsuTimeLimit( newSp );
					if( oldSp.Access.ExternalName != newSp.Access.ExternalName )
						releaseAndClause += getCodeForExternalName( newSp );
					if( oldSp.Access.GiveItem != newSp.Access.GiveItem )
						releaseAndClause += getCodeForCollid( newSp );
					if( oldSp.Access.RunOptions != newSp.Access.RunOptions )
						releaseAndClause += getCodeForRunOptions( newSp );
					if( oldSp.Access.StayResident != newSp.Access.StayResident )
						releaseAndClause += getCodeForStayResident( newSp );
					if( oldSp.Access.SecurityType != newSp.Access.SecurityType )
						releaseAndClause += getCodeForSecurity( newSp );
					bool bodyDirty = isSQLBodyDirty( oldSp, newSp );
					if( releaseAndClause != null && releaseAndClause.Trim().Length != 0 )
						alterStatement = alterStatement + " ALTER PROCEDURE " + fullName + " \r\n" + releaseAndClause;
					else if( bodyDirty || oldSp.DebugModeValue != newSp.DebugModeValue )
						alterStatement = "alter procedure";
					if( alterStatement != null && alterStatement.Length != 0 )
					{
						retval += alterStatement;
						retval += ";";
						retval += createDDL;
					}
				}
				else
				{
					// A changed version name first emits ADD VERSION, and the REPLACE or ALTER
					// text below is then added after it.
					if( string.Compare( oldSp.Version, newSp.Version, true ) != 0 )
						retval = Get_AddVersionDDL( oldSp, newSp, fullName, signature );
					string versionClause = "";
					if( oldSp.DebugModeValue != newSp.DebugModeValue )
						versionClause += getCodeForDebugMode( newSp );
					if( oldSp.Access != newSp.Access )
						versionClause += getCodeForResultSets( newSp );
					if( string.Compare( oldSp.Access.Wlm, newSp.Access.Wlm, true ) != 0 )
						versionClause += getCodeForWLMEnv( newSp );
					if( oldSp.Access.AsuTime != newSp.Access.AsuTime )
						versionClause += getCodeForAsuTimeLimit( newSp );
					if( oldSp.Access.SqlDataAccess != newSp.Access.SqlDataAccess )
						versionClause += getCodeForSQLDataAccess( newSp );
					string versionOption = "";
					// An inactive old version is named, e.g. V3 gives " VERSION V3"; otherwise the
					// statement targets " ACTIVE VERSION ".
					if( !oldSp.Access.IsActiveVersion )
						versionOption = " VERSION " + newSp.Version;
					else
						versionOption = " ACTIVE VERSION ";
					if( isSQLBodyDirty( oldSp, newSp ) )
					{
						// A changed body needs REPLACE with the full parameter list, e.g. " ALTER
						// PROCEDURE ADM.P1 REPLACE  ACTIVE VERSION (...)", followed by any changed
						// clauses and the new body.
						retval = retval + " ALTER PROCEDURE " + fullName + " REPLACE " + versionOption + "(" + newSp.GetDDLParameterList() + ") \r\n";
						if( versionClause != null && versionClause.Length != 0 )
							retval = retval + versionClause + "\r\n";
						retval = retval + newSp.GetDDLBody() + "\r\n" + statementSeparator + "\r\n";
					}
					else if( versionClause != null && versionClause.Trim().Length != 0 )
					{
						// When only options changed, ALTER on the version carries just the changed
						// clauses, and no body is sent.
						retval = retval + " ALTER PROCEDURE " + fullName + " ALTER " + versionOption + "\r\n";
						retval += versionClause;
						retval = retval + "\r\n" + statementSeparator + "\r\n";
					}
				}

				// Privilege differences are added in every branch, after the procedure statements.
				string privilegeDDL = constructAlterPrivilegesSql( oldSp, newSp );
				if( privilegeDDL != null && privilegeDDL.Trim().Length > 0 )
					retval = retval + "\n\r" + privilegeDDL;
			}
			catch( VSCreateDDLException e )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderProcedure ).TraceError, e.StackTrace );
				retval += e.DDL;
			}
			catch( Exception e )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderProcedure ).TraceError, e.StackTrace );
				validationErrors = validationErrors + e.Message + "\r\n";
			}
			if( validationErrors != null && validationErrors.Length > 0 )
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderProcedure ).TraceError, validationErrors );
				throw new VSCreateDDLException( validationErrors, retval );
			}				
			return retval;
		}

		/// <summary>
		/// Builds ADD VERSION with the new parameter list, the debug mode, result set, WLM and
		/// ASUTIME clauses, and then the body and a separator. oldSP is used only to work out
		/// privilege differences.
		/// </summary>
		public string Get_AddVersionDDL(StoredProc oldSP, StoredProc newSP, string newSP_FullName, string newSignature)
		{
			string retval = "";
			string stringClauses = "";
			stringClauses += getCodeForDebugMode( newSP );
			stringClauses += getCodeForResultSets( newSP );
			stringClauses += getCodeForWLMEnv( newSP );
			stringClauses += getCodeForAsuTimeLimit( newSP );
			string privilegeDDL;
			retval = retval + " ALTER PROCEDURE "+newSP_FullName+" ADD VERSION "+ newSP.Version+" (" + newSP.GetDDLParameterList() + ") \r\n";
			if ( stringClauses != null && stringClauses.Length != 0 )
			{
			  retval += stringClauses;				
			}
			retval = retval + newSP.GetDDLBody() + "\r\n" + statementSeparator + "\r\n";
			privilegeDDL = constructAlterPrivilegesSql(oldSP,newSP);
			if ( privilegeDDL != null && privilegeDDL.Trim().Length > 0 )
				retval  = retval + "\n\r" + privilegeDDL;
			return retval;
		}
		
		/// <summary>
		/// Provider specific implementation to generate the drop ddl.
		/// </summary>
		/// <returns>The generated drop DDL</returns>
		public override string GetDropDDL ( IProcedure dbObject )
		{
			string identifierStarter = null;
			string retval = "DROP ";
			StoredProc sp = dbObject as StoredProc;
			if( !ScriptSettings.TryGetStatementTerminator( ref identifierStarter ) )
			{
				identifierStarter = "@";
			}

			string nameOfSchema = sp.Schema;	
			if( nameOfSchema != null && nameOfSchema.Trim().Length != 0 )
			{
		      nameOfSchema += ".";
			}
			if( sp.SpecificType != StoredProc.InvocationMenus.DST_VERSIONS )
			{
				retval+= "PROCEDURE "+nameOfSchema+sp.Name+"\r\n"+identifierStarter+"\r\nCOMMIT\r\n"+identifierStarter+"\r\n";
			}
			else
			{
				retval = " ALTER PROCEDURE "+nameOfSchema+sp.Name+" DROP VERSION "+sp.Version+"\r\n"+identifierStarter+"\r\nCOMMIT\r\n"+identifierStarter+"\r\n";
			}
			return retval;
		}

		///	<summary>
		///	Returns the SQL statement to get the parameter details of the procedures
		///	</summary>
		///	<returns> the command string</returns>
		public override VSCommand GetDbObjectDetails()
		{
			string resultSearchClause = null;
			if( Filter != null )
				resultSearchClause = Filter.GetFilterString( "PROCSCHEMA", "PROCNAME" );
		    return GetSQLCommand(getDbObjectDetailsHelper(resultSearchClause));
		}

		/// <summary>
		/// Requires both names and matches on procedure name rather than specific name, so every
		/// parameter row for that name is returned.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if( ( schemaName == null || schemaName.Length == 0 ) || ( uniqueName == null || uniqueName.Length == 0 ) )
			{	
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.ProviderParameter ).TraceError, "ArgumentException: GetDbObjectDetails" );
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			string additionalWhereClause = " where RTRIM("
				+ "PROCSCHEMA"
				+ ") = '" + EscapeSQLLiteral(schemaName)
				+ "' and RTRIM("
				+ "PROCNAME"
				+ ") = '" + EscapeSQLLiteral(uniqueName) + "'";
            return GetSQLCommand(getDbObjectDetailsHelper(additionalWhereClause));
		}

		/// <summary>
		/// Joins SYSPARMS to the active 'P' routines on specific name, version and schema. ROWTYPE
		/// 'P' is reported as IN, 'O' as OUT and any other value as INOUT. Rows are sorted by
		/// specific name and ORDINAL, so each procedure's parameters come in ordinal order. A null
		/// clause becomes empty.
		/// </summary>
		private string getDbObjectDetailsHelper( string additionalWhereClause )
		{
			if( additionalWhereClause == null )
				additionalWhereClause = "";
			return "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, DATATYPEID, SOURCETYPEID, LENGTH, SCALE, PARM_MODE, COLLID, AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL, ISBINARYDATA FROM (SELECT PARMS.SCHEMA AS PROCSCHEMA, PARMS.NAME AS PROCNAME, PARMS.SPECIFICNAME AS SPECIFICNAME, PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, SOURCETYPEID, LENGTH, SCALE, CASE ROWTYPE WHEN 'P' THEN 'IN' WHEN 'O' THEN 'OUT' ELSE 'INOUT' END AS PARM_MODE, ROUT.COLLID AS COLLID, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL, PARMS.SUBTYPE AS ISBINARYDATA FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT WHERE ROUT.ROUTINETYPE = 'P' AND ROUT.SPECIFICNAME = PARMS.SPECIFICNAME AND ROUT.VERSION = PARMS.VERSION And (ROUT.ACTIVE = 'Y' or ROUT.ACTIVE='') AND ROUT.SCHEMA = PARMS.SCHEMA ) AS TEMP " + additionalWhereClause + " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC ";
		}

        /// <summary>
        /// Binds the version as a parameter instead of joining it into the SQL text. A null version
        /// is sent as an empty string.
        /// </summary>
        public override VSCommand GetSetCurrentRoutineVersion(string version)
        {
            VSCommand setCurrentRoutineVersionCommand =
                VsConnectionInst.CreateCommand("SET CURRENT ROUTINE VERSION = ?");
            VSParameter param = setCurrentRoutineVersionCommand.CreateParameter();
            setCurrentRoutineVersionCommand.DbCommandInst.Parameters.Add(param.DbParameterInst);
            param.DbParameterInst.Value = (version == null) ? "" : version;
            return setCurrentRoutineVersionCommand;
        }  
	} //end of the class
} //end of the namespace
