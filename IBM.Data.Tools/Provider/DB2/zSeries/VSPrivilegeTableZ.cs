/*
 * Supplies the mainframe table privileges. GetPrivileges lists the eight privileges offered for a
 * table. GetDbObjectDetails builds the SYSIBM.SYSTABAUTH query that reads one table's current
 * grants, with column aliases matching those privilege names. GenerateGrantRevokeStatement turns
 * the privilege lists passed in into a REVOKE, a GRANT and a GRANT ... WITH GRANT OPTION
 * statement, in that order, each preceded by StatementSeparator.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;



namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// Privileges Extended to DB2 for zSeries
	/// </summary>
	public class VSPrivilegeTableZ: VSPrivilegeTableDB2 
	{
		#region Constructors / Initializes
		public VSPrivilegeTableZ(VSConnection vsConnection) : base(vsConnection)
		{	
		}
		#endregion
		#region get My Privileges
		/// <summary>
		/// Each privilege takes its choices from GetYesNoGrantPrivilegeList and starts at that
		/// list's second entry; if the list has fewer than two entries the indexer throws, the
		/// error is traced, and the empty list is returned.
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
				privileges.Add(new VSDBPrivilege("Trigger", yNGList,yNGList[1].ToString()));
				privileges.Add(new VSDBPrivilege("Alter", yNGList,yNGList[1].ToString()));
				privileges.Add(new VSDBPrivilege("Index", yNGList,yNGList[1].ToString()));
				privileges.Add(new VSDBPrivilege("References", yNGList,yNGList[1].ToString()));

			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError,"Error in GetPrivileges in VSPrivilegeTableZ");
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
            // grnt starts null and null concatenates as empty, so the result begins with a line
            // break and separator; with none of the three flags set, null is returned.
            string grnt = null;
            try
            {
                //	Need to generate the Revoke Grant SQL when above conditions are true
                if (revokeExists)
                {
                    // The last two characters of each list are cut off; example: "REVOKE SELECT,
                    // INSERT, " becomes "REVOKE SELECT, INSERT" and then "REVOKE SELECT, INSERT ON
                    // TABLE S.T FROM U BY ALL".
                    privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length - 2);
                    privilegesRevokeSQL = privilegesRevokeSQL + " ON TABLE " + objName + " FROM ";
                    privilegesRevokeSQL = privilegesRevokeSQL + identifier + " BY ALL";
                    // A list shorter than two characters makes Substring throw; the catch traces
                    // it and the statements built before that point are returned.
                    grnt = grnt + "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
                }
                //	Need to generate the Grant SQL when above conditions are true
                if (grantExists)
                {
                    privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length - 2);
                    privilegesGrantSQL = privilegesGrantSQL + " ON TABLE " + objName + " TO ";
                    privilegesGrantSQL += identifier;
                    // The revoke always comes before the grants, so privileges removed and
                    // re-added in one change end up granted.
                    grnt = grnt + "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
                }

                //	Need to generate the Grant SQL(WITH GRANT OPTION) when above conditions are true
                if (withGrantOptionExists)
                {
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length - 2);
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON TABLE " + objName + " TO ";
                    // The with-grant-option statement is separate from the plain grant, so one
                    // call can emit both for the same grantee.
                    privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
                    grnt = grnt + "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeTableZ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError, e.StackTrace);
            }
            return grnt;
		}
		#endregion
		
		public override VSCommand GetDbObjectDetails ( string schemaName, string uniqueName )
		{
			// Both names are required; a null or empty one is traced and raises ArgumentException
			// before any SQL is built.
			if ( schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0 )
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSEXCEPTION).TraceError,"ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			string strSQL = "";
			// Each catalog column is aliased to a privilege name from GetPrivileges, so a row
			// holds the grantee, its type and one value per privilege.
			strSQL = strSQL + "SELECT GRANTEE, GRANTEETYPE, TRIGGERAUTH as trigger, ALTERAUTH as alter, DELETEAUTH as delete, INDEXAUTH as index, INSERTAUTH as insert, SELECTAUTH as select, REFERENCESAUTH as references, UPDATEAUTH as update FROM SYSIBM.SYSTABAUTH";
			// Single quotes in schema and name are doubled to stay inside the literals; example:
			// A'B becomes A''B.
			string whereClause = " WHERE TCREATOR='" + schemaName.Replace("'", "''") + "' and TTNAME = '" + uniqueName.Replace("'", "''") + "' and GRANTEETYPE = ''";
			strSQL = strSQL + whereClause;
			// The query text is written to the trace at error level on every call.
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError,strSQL);
			return this.GetSQLCommand(strSQL);
		}
	}
}
