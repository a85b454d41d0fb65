/*
 * Supplies the mainframe view privileges, following the table version but limited to SELECT,
 * INSERT, UPDATE and DELETE. GetPrivileges lists those four. GetDbObjectDetails reads them for one
 * view from the same SYSIBM.SYSTABAUTH catalog. GenerateGrantRevokeStatement builds the REVOKE,
 * GRANT and WITH GRANT OPTION statements with ON TABLE, the same as for tables.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;



namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// Privileges Extended to DB2 for zSeries
	/// </summary>
	public class VSPrivilegeViewZ: VSPrivilegeViewDB2 
	{
		#region Constructors / Initializes
		public VSPrivilegeViewZ(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion
		#region get My Privileges
		/// <summary>
		/// Each of the four privileges starts at the second entry of GetYesNoGrantPrivilegeList; if
		/// that entry is missing, the error is traced and the empty list is returned.
		/// </summary>
		public override ArrayList GetPrivileges()
		{
			ArrayList privileges = new ArrayList();
			try
			{
				ArrayList yNList = VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList yNGList = VSProviderUtil.GetYesNoGrantPrivilegeList();

				privileges.Add(new VSDBPrivilege("Select", yNGList, yNGList[1].ToString()));
				privileges.Add(new VSDBPrivilege("Insert", yNGList,yNGList[1].ToString()));
				privileges.Add(new VSDBPrivilege("Update", yNGList,yNGList[1].ToString()));
				privileges.Add(new VSDBPrivilege("Delete", yNGList,yNGList[1].ToString()));
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError,"Error in GetPrivileges in VSPrivilegeViewZ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError,e.StackTrace);
			}

			return privileges;
		}
		#endregion
		#region Generate Grant and Revoke Statements

		/// <summary>
		/// Only for DB2 for zSeries
		/// </summary>
		public override string GenerateGrantRevokeStatement (string privilegesGrantSQL, string privilegesRevokeSQL,
			string privilegesWithGrantOptionSQL, bool grantExists,
			bool revokeExists, bool withGrantOptionExists,
			string identifier, string privilegeType, string objName) 
		{
            // Null concatenates as empty, so output starts with a line break and
            // StatementSeparator, and null comes back when no flag is set.
            string grnt = null;
            try
            {
                //	Need to generate the Revoke Grant SQL when above conditions are true
                if (revokeExists)
                {
                    // Drops the last two characters of the list before appending ON TABLE, the
                    // object name as given, FROM, the identifier and BY ALL; a list shorter than
                    // two characters throws into the catch.
                    privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);
                    privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName + " FROM ";
                    privilegesRevokeSQL = privilegesRevokeSQL + identifier + " BY ALL";
                    grnt = grnt + "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
                }
                //	Need to generate the Grant SQL when above conditions are true
                if (grantExists)
                {
                    privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);
                    privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName + " TO ";
                    privilegesGrantSQL += identifier;
                    // Statements come out in the fixed order revoke, grant, then grant with grant
                    // option, each on its own line after the separator.
                    grnt = grnt + "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
                }

                //	Need to generate the Grant SQL(WITH GRANT OPTION) when above conditions are true
                if (withGrantOptionExists)
                {
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON TABLE " + objName + " TO ";
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
                    grnt = grnt + "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
                }
            }
            catch (Exception)
            {
                // Only the fixed message is traced here, without the stack trace, and whatever was
                // built before the failure is returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeViewZ");
            }
            return grnt;
		}
		#endregion
		
		public override VSCommand GetDbObjectDetails ( string schemaName, string uniqueName )
		{
			// Both names must be non-empty, otherwise ArgumentException is raised after tracing.
			if ( schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSEXCEPTION).TraceError,"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			string strSQL = "";
			// Only the DELETE, INSERT, SELECT and UPDATE columns are read, aliased to the names
			// used in GetPrivileges so rows line up with the four listed privileges.
			strSQL = strSQL + "SELECT GRANTEE, GRANTEETYPE, DELETEAUTH as delete, INSERTAUTH as insert, SELECTAUTH as select, UPDATEAUTH as update FROM SYSIBM.SYSTABAUTH";
			// Quotes in schema and view name are doubled so they stay inside the literals, as in
			// the table version.
			string whereClause = " WHERE TCREATOR='" + schemaName.Replace("'", "''") + "' and TTNAME = '" + uniqueName.Replace("'", "''") + "' and GRANTEETYPE = ''";
			strSQL = strSQL + whereClause;
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError,strSQL);
			return this.GetSQLCommand(strSQL);
		}
	}
}
