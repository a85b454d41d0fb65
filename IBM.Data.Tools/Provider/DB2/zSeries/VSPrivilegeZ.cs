/*
 * Supplies zSeries privilege handling for tables, views and routines on top of the DB2 classes,
 * and VSPrivilegeZ adds nothing beyond its base. For each object kind, GetPrivileges lists the
 * privileges offered, and GetDbObjectDetails builds a SYSIBM catalog query whose aliased columns
 * carry the same privilege names. GenerateGrantRevokeStatement turns the accumulated REVOKE and
 * GRANT text into finished statements joined by StatementSeparator. Errors while building lists or
 * statements are traced and swallowed, so callers get a partial or empty result. Null or empty
 * names passed to GetDbObjectDetails throw ArgumentException.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// Privilege support for zSeries.
	/// </summary>
	public class VSPrivilegeZ : VSPrivilegeDB2
	{

		/// <summary>
		/// Constructor
		/// </summary>
        public VSPrivilegeZ(VSConnection vsConnection) 
			: base(vsConnection)
		{

		}
	}


	/// <summary>
	/// Table privilege support for zSeries.
	/// </summary>
	public class VSPrivilegeTableZ : VSPrivilegeTableDB2
	{
		/// <summary>
		/// Constructor
		/// </summary>
        public VSPrivilegeTableZ(VSConnection vsConnection) 
			: base(vsConnection)
		{

		}

		/// <summary>
		/// Does the needful
		/// </summary>
		public override ArrayList GetPrivileges()
		{

			// The list is created before the try, so a failure still returns a list: either empty
			// or holding the entries added before the failure.
			ArrayList privilegeTableList = new ArrayList();

			try {
				VSProviderUtil.GetYesNoPrivilegeList();
				// Every privilege gets this shared list as its choices and the text of its second
				// entry. A list with fewer than two entries throws at the first Add, and the catch
				// then returns an empty list.
				ArrayList yesNoGrantList = VSProviderUtil.GetYesNoGrantPrivilegeList();
			
				// These eight names correspond to the lowercase column aliases in this class's
				// GetDbObjectDetails query: select, insert, update, delete, trigger, alter, index
				// and references.
				privilegeTableList.Add(new VSDBPrivilege("Select", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Insert", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Update", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Delete", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Trigger", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Alter", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Index", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("References", yesNoGrantList, yesNoGrantList[1].ToString()));
			} catch (Exception exc) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, "Error in GetPrivileges in VSPrivilegeTableZ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, exc.StackTrace);
 				VsaiDB2Trace.FncData(687, 1, exc.StackTrace);
			}

			return privilegeTableList;
		}

		/// <summary>
		/// Does the needful
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL, bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
		{

			// The result stays null when none of the three flags is set. C# string concatenation
			// treats null as empty, so the first append needs no special case.
			string statementString = null;

			try {
				// Blocks are appended in a fixed order, REVOKE then GRANT then WITH GRANT OPTION,
				// and each is preceded by CRLF, StatementSeparator and CRLF.
				if (revokeExists)
				{
					// Drops the last two characters of the accumulated text; for example, "REVOKE
					// SELECT, " becomes "REVOKE SELECT". Text shorter than two characters throws,
					// and the catch returns the statements built so far.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);

					privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName + " FROM ";
					// Example: with objName S.T and identifier U1, the statement ends "ON TABLE
					// S.T FROM U1 BY ALL".
					privilegesRevokeSQL = privilegesRevokeSQL + identifier + " BY ALL";

					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				if (grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);

					privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName + " TO ";
					privilegesGrantSQL = privilegesGrantSQL + identifier ;

					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
				if (withGrantOptionExists)
				{
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);

					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON TABLE " + objName + " TO ";
					// WITH GRANT OPTION privileges get their own GRANT statement, separate from
					// the plain GRANT above, and three spaces come before the option keywords.
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
			} catch (Exception exc) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeTableZ"); 
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(686, 1, exc.StackTrace);
			}

			return statementString;
		}
	
		/// <summary>
		/// Returns a command that reads the grant rows for one table from SYSIBM.SYSTABAUTH.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Null or empty names are traced and then throw ArgumentException before any SQL is
			// built.
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UNIQUEKEY_P2).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(685, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			string sSql = "";
            // Each authorization column is aliased to the lowercase form of a privilege name
            // offered by GetPrivileges.
            sSql += "SELECT GRANTEE, GRANTEETYPE, TRIGGERAUTH as trigger, ALTERAUTH as alter, DELETEAUTH as delete, INDEXAUTH as index, INSERTAUTH as insert, SELECTAUTH as select, REFERENCESAUTH as references, UPDATEAUTH as update FROM SYSIBM.SYSTABAUTH";
			// Quotes in both names are doubled before they are placed inside the literals, so
			// O'NEIL becomes 'O''NEIL'.
			string strFilter = " WHERE TCREATOR='" + schemaName.Replace("'", "''") +"'" + " and TTNAME = '" + uniqueName.Replace("'", "''") +"' and GRANTEETYPE = ''";
			sSql += strFilter;

			// The finished query is written at the error trace level, so it appears whenever error
			// tracing is on.
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, sSql); 
			VsaiDB2Trace.FncData(685, 2, sSql);
			return GetSQLCommand(sSql);
		}
	} 


	/// <summary>
	/// View privilege support for zSeries.
	/// </summary>
	public class VSPrivilegeViewZ : VSPrivilegeViewDB2
	{
		/// <summary>
		/// Constructor
		/// </summary>
        public VSPrivilegeViewZ(VSConnection vsConnection)
			: base(vsConnection)
		{

		}

		/// <summary>
		/// Does the needful
		/// </summary>
		public override ArrayList GetPrivileges()
		{

			// As in the table class, the list is created before the try and comes back empty if
			// the first Add fails.
			ArrayList privilegeTableList = new ArrayList();

			try {
				VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList yesNoGrantList = VSProviderUtil.GetYesNoGrantPrivilegeList();
			
				// Views offer only four privileges, matching the four aliased columns in this
				// class's catalog query.
				privilegeTableList.Add(new VSDBPrivilege("Select", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Insert", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Update", yesNoGrantList, yesNoGrantList[1].ToString()));
				privilegeTableList.Add(new VSDBPrivilege("Delete", yesNoGrantList, yesNoGrantList[1].ToString()));
            } catch (Exception exc) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, "Error in GetPrivileges in VSPrivilegeViewZ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(684, 1, exc.StackTrace);
			}
			return privilegeTableList;
		}

		/// <summary>
		/// Does the needful
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL, bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
		{

			// Assembly matches the table version: null when no flag is set, blocks in REVOKE,
			// GRANT, WITH GRANT OPTION order, and the object named after ON TABLE.
			string statementString = null;

			try {
				if (revokeExists)
				{
					// Trims the last two characters. Text shorter than that throws, and the catch
					// traces only the message and returns what was built so far.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);

					privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName + " FROM ";
					privilegesRevokeSQL = privilegesRevokeSQL + identifier + " BY ALL";

					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				if (grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);

					privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName + " TO ";
					privilegesGrantSQL = privilegesGrantSQL + identifier ;

					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
				if (withGrantOptionExists)
				{
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);

					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON TABLE " + objName + " TO ";
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}

			}
			catch ( Exception e) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeViewZ");
				VsaiDB2Trace.FncData(683, 1, e.Message);
			}

			return statementString;
		}
	
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UNIQUEKEY_P2).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(682, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			string sSql = "";
			// Uses the same SYSTABAUTH lookup as for tables, restricted to the delete, insert,
			// select and update columns.
			sSql += "SELECT GRANTEE, GRANTEETYPE, DELETEAUTH as delete, INSERTAUTH as insert, SELECTAUTH as select, UPDATEAUTH as update FROM SYSIBM.SYSTABAUTH";
			// Filters on TCREATOR and TTNAME with quotes doubled, the same columns used for
			// tables.
			string strFilter = " WHERE TCREATOR='" + schemaName.Replace("'", "''") +"'" + " and TTNAME = '" + uniqueName.Replace("'", "''") +"' and GRANTEETYPE = ''";
			sSql += strFilter;

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, sSql); 
			VsaiDB2Trace.FncData(682, 2, sSql);
			return GetSQLCommand(sSql);
		}
	} 

	/// <summary>
	/// Routine privilege support for zSeries.
	/// </summary>
	public class VSPrivilegeRoutineZ : VSPrivilegeRoutineDB2
	{
		/// <summary>
		/// Constructor
		/// </summary>
        public VSPrivilegeRoutineZ(VSConnection vsConnection)
			: base(vsConnection)
		{

		}

		/// <summary>
		/// Reads execute grants for one routine from SYSIBM.SYSROUTINEAUTH. The filter depends on
		/// whether the cached element kind is UDF.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			string strSQL = "";
			string dbObjectFilter = "";
          
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UNIQUEKEY_P2).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(681, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Quotes are doubled once here, and both filters reuse the escaped names.
			string safeSchemaName = schemaName.Replace("'", "''");
			string safeUniqueName = uniqueName.Replace("'", "''");

			strSQL += "SELECT GRANTEE, GRANTEETYPE, EXECUTEAUTH AS EXECUTE FROM SYSIBM.SYSROUTINEAUTH";
			// Any value other than UDF takes the procedure branch.
			if (VSCacheElementStr.Equals("UDF"))
			{
				// Function branch: ROUTINETYPE 'F', no GRANTEETYPE condition, and rows ordered by
				// GRANTEETYPE descending. Both branches skip grantee rows equal to the schema
				// name.
				dbObjectFilter = " WHERE SCHEMA='" + safeSchemaName + "' and GRANTEE <> '" + safeSchemaName + "' and SPECIFICNAME = '" + safeUniqueName + "' and ROUTINETYPE = 'F'ORDER BY GRANTEETYPE DESC";
			}
			else
			{
				// Procedure branch: ROUTINETYPE 'P', plus the same GRANTEETYPE condition that the
				// table and view queries use.
				dbObjectFilter = " WHERE SCHEMA='" + safeSchemaName + "' and GRANTEE <> '" + safeSchemaName + "' and SPECIFICNAME = '" + safeUniqueName + "' and ROUTINETYPE = 'P' and GRANTEETYPE = ''";
			}

			strSQL += dbObjectFilter;
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, strSQL); 
			VsaiDB2Trace.FncData(681, 2, strSQL);
			return GetSQLCommand(strSQL);
		}

		/// <summary>
		/// Does the needful
		/// </summary>
		public override ArrayList GetPrivileges()
		{

			ArrayList privilegeTableList = new ArrayList();

			try {
				// Unlike the table and view versions, only the grant list is fetched. Execute is
				// the single privilege, matching the EXECUTE alias in the query.
				ArrayList yesNoGrantList = VSProviderUtil.GetYesNoGrantPrivilegeList();
			
				privilegeTableList.Add(new VSDBPrivilege("Execute", yesNoGrantList, yesNoGrantList[1].ToString()));
			} catch (Exception exc) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, "Error in GetPrivileges in VSPrivilegeRoutineZ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, exc.StackTrace);
 				VsaiDB2Trace.FncData(680, 1, exc.StackTrace);
			}

			return privilegeTableList;
		}

		/// <summary>
		/// Does the needful
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL, bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
		{

			string statementString = null;

			try {
				if (revokeExists)
				{
					// Uses the same two-character trim as the other classes, and throws the same
					// way on text shorter than two characters.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);

					// No TABLE keyword is added here, so objName must already name the object
					// kind, as GetObjectName's output such as PROCEDURE S.P does.
					privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM ";
					// Routine revokes end with BY ALL RESTRICT, not the plain BY ALL used for
					// tables and views.
					privilegesRevokeSQL = privilegesRevokeSQL + identifier + " BY ALL RESTRICT";

					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				if (grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);

					privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO ";
					privilegesGrantSQL = privilegesGrantSQL + identifier ;

					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
				if (withGrantOptionExists)
				{
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);

					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON " + objName + " TO ";
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + " WITH GRANT OPTION";

					statementString += "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}

			} catch (Exception exc) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeRoutineZ"); 
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE_P2).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(679, 1, exc.StackTrace);
			}
			// The result, possibly null, is traced on every path, including after a caught
			// failure.
			VsaiDB2Trace.FncData(679, 2, statementString);
			return statementString;
		}
		/// <summary>
		/// Builds text naming a routine together with its kind. Any ServerCore that is neither a
		/// StoredProcedure nor a Function yields null.
		/// </summary>
		public override string GetObjectName( ServerCore sc )
		{
			string objectName =  null ;
			if( sc is StoredProcedure )
			{
				StoredProcedure sp = sc as StoredProcedure ;
				if( sp != null )
				{
					objectName = "PROCEDURE" ;
					// A schema that is null, empty or only whitespace is left out: schema S and
					// name P give PROCEDURE S.P, and no schema gives PROCEDURE P.
					if( sp.SchemaName != null && sp.SchemaName.Trim().Length > 0 )
					{
						objectName = objectName + " "+  sp.SchemaName + "." + sp.Name ;
					}
					else
					{
						objectName = objectName + " " + sp.Name ;
					}
				}
			}
			else if ( sc is Function ) 
			{
				Function f = sc as Function ;
				if( f != null )
				{
					// Functions follow the same rule with the FUNCTION keyword, for example
					// FUNCTION S.F.
					objectName = "FUNCTION" ;
					if( f.SchemaName != null && f.SchemaName.Trim().Length > 0 )
					{
						objectName = objectName + " "+  f.SchemaName + "." + f.Name ;
					}
					else
					{
						objectName = objectName + " " + f.Name ;
					}
				}
			}
			return objectName ;
		}
	} 
}
