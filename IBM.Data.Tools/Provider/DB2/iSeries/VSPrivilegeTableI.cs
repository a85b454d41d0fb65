/*
 * Handles table privileges for this server. It offers seven grantable privileges, builds a catalog
 * query that returns one row per grantee with a Y, N or G code for each privilege, and turns
 * prebuilt privilege lists into REVOKE, GRANT and WITH GRANT OPTION statements on a TABLE target.
 * Errors while building the list or the statements are traced and logged, and the caller receives
 * whatever was built before the failure. Missing names in the details query throw instead.
 */
using System;
using System.Collections;
using System.Data.Common;
using Microsoft.Win32;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.UI.Common;
using IBM.Data.Tools.Provider.Common.UI;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{

	#region VSPrivilegeTable
	public class VSPrivilegeTableI : VSPrivilegeTableDB2
	{
		#region Constructor
		public VSPrivilegeTableI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor

		#region GetPrivileges
		public override ArrayList GetPrivileges()
		{
			// This list is returned even on failure, holding only the privileges added before the
			// throw.
			ArrayList privilegeList = new ArrayList();
			try
			{
				ArrayList yesNos			= VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList yesNoGrant	= VSProviderUtil.GetYesNoGrantPrivilegeList();

				// Every privilege shares the same option list and uses its second entry as the
				// default. The list must therefore hold at least two entries; with fewer, the
				// first Add throws and an empty list is returned.
				privilegeList.Add(new VSDBPrivilege("Select", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Insert", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Update", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Delete", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Alter",	yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Index",	yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("References", yesNoGrant, yesNoGrant[1].ToString()));
			}
			catch(Exception exc)
			{
				// The failure is both traced and written to the DB2 log as an error.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GetPrivileges in VSPrivilegeTableI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(548,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return privilegeList;
		}

		#endregion GetPrivileges
		
		#region GetDbObjectDetails
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Only null or empty names are rejected. A blank name such as " " passes the check.
			if(schemaName == null ||schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._UTILS_AS400).TraceError, "ArgumentException: GetDbObjectDetails" );
				throw new System.ArgumentException("GetDbObjectDetails");
			}
			// Single quotes are doubled because both names are spliced into SQL string literals,
			// so O'B becomes O''B.
			schemaName = schemaName.Replace("'", "''");
			uniqueName = uniqueName.Replace("'", "''");
			// The subquery g lists each distinct grantee holding any privilege on the table. Each
			// privilege is then left-joined by grantee and privilege name, and its CASE yields 'G'
			// when IS_GRANTABLE is 'YES', 'Y' when a row exists, and 'N' when none does. For
			// example, a grantee with a grantable SELECT row and no UPDATE row gets select 'G' and
			// update 'N'. granteetype and control are constants.
			string sql="";

			// function to fetch grants from systables

			sql = sql + 
				"SELECT g.GRANTEE, 'U' AS granteetype, 'N' AS control, " +

				"CASE WHEN alt.PRIVILEGE IS NOT NULL AND alt.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN alt.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS alter, " +

				"CASE WHEN del.PRIVILEGE IS NOT NULL AND del.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN del.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS delete, " +
				
				"CASE WHEN alt.PRIVILEGE IS NOT NULL AND alt.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN alt.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS index, " +
				
				"CASE WHEN ins.PRIVILEGE IS NOT NULL AND ins.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN ins.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS insert, " +
				
				"CASE WHEN sel.PRIVILEGE IS NOT NULL AND sel.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN sel.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS select, " +
				
				"CASE WHEN ref.PRIVILEGE IS NOT NULL AND ref.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN ref.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS references, " +
				
				"CASE WHEN upd.PRIVILEGE IS NOT NULL AND upd.IS_GRANTABLE = 'YES' THEN 'G' " +
				"WHEN upd.PRIVILEGE IS NOT NULL THEN 'Y' ELSE 'N' END AS update " +

				"FROM (SELECT distinct (grantee) FROM sysibm.sqltableprivileges WHERE TABLE_SCHEM='"+schemaName+"' and TABLE_NAME='"+
				uniqueName + "') g " +
				"LEFT OUTER JOIN sysibm.sqltableprivileges alt " +
				"ON alt.TABLE_SCHEM = '"+schemaName+"' AND alt.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = alt.GRANTEE and alt.PRIVILEGE = 'ALTER' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges del " +
				"ON del.TABLE_SCHEM = '"+schemaName+"' AND del.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = del.GRANTEE and del.PRIVILEGE = 'DELETE' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges ins " +
				"ON ins.TABLE_SCHEM = '"+schemaName+"' AND ins.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = ins.GRANTEE and ins.PRIVILEGE = 'INSERT' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges sel " +
				"ON sel.TABLE_SCHEM = '"+schemaName+"' AND sel.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = sel.GRANTEE and sel.PRIVILEGE = 'SELECT' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges ref " +
				"ON ref.TABLE_SCHEM = '"+schemaName+"' AND ref.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = ref.GRANTEE and ref.PRIVILEGE = 'REFERENCES' "+
				"LEFT OUTER JOIN sysibm.sqltableprivileges upd " +
				"ON upd.TABLE_SCHEM = '"+schemaName+"' AND upd.TABLE_NAME ='"+uniqueName+"' AND g.GRANTEE = upd.GRANTEE and upd.PRIVILEGE = 'UPDATE' ";

			// orderBy is empty, so no ORDER BY is appended and rows come back in whatever order
			// the server returns them.
			string orderBy = string.Empty;

			sql = sql + orderBy;

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError , sql);

			return GetSQLCommand(sql);

		}
		#endregion GetDbObjectDetails

		#region GenerateGrantRevokeStatement
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
			bool grantExists, bool revokeExists, bool withGrantOptionExists,
			string identifier, string privilegeType, string objName)
		{
			// Starting from null works because C# treats null as empty when concatenating. Every
			// statement, even the first, is therefore preceded by a line break, the separator and
			// another line break. If no flag is set, null is returned.
			string grantRevoke=null;

			try
			{
				if(revokeExists )
				{
					// Each list must end in a two-character trailer, which is cut here. For
					// example, "REVOKE SELECT, " with objName "S.T" and identifier "U" becomes
					// "REVOKE SELECT ON TABLE S.T FROM U". Text shorter than two characters
					// throws, and the catch returns the partial result.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length-2);
					privilegesRevokeSQL = privilegesRevokeSQL+" ON TABLE "+objName+ " FROM ";
					privilegesRevokeSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				// The order is fixed: revoke first, then the plain grant, then the grant that
				// carries WITH GRANT OPTION.
				if(grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length-2);
					privilegesGrantSQL = privilegesGrantSQL+" ON TABLE "+objName+" TO ";
					privilegesGrantSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" +privilegesGrantSQL;
				}
				if(withGrantOptionExists)
				{	
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length-2);
					privilegesWithGrantOptionSQL =privilegesWithGrantOptionSQL+" ON TABLE "+objName+" TO ";
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" +privilegesWithGrantOptionSQL;
				}
					
			}
			catch(Exception exc)
			{
				// Statements appended before the throw remain in grantRevoke and are returned.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GrantRevokeStatement in VSPrivilegeTableI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(547,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return grantRevoke;
		}
		#endregion GenerateGrantRevokeStatement
	}
	#endregion
}
