/*
 * Supplies the Informix table steps of the grant and revoke flow inherited from
 * VSPrivilegeTableDB2. GetDbObjectDetails builds the catalog query that reads existing grants on
 * one table, GetPrivileges lists the seven table privileges offered, and
 * GenerateGrantRevokeStatement turns prepared comma lists into REVOKE, GRANT and WITH GRANT OPTION
 * statements. The overrides keep no state of their own and rely on the inherited GetSQLCommand and
 * StatementSeparator.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
   public class PrivilegeTableIfx : VSPrivilegeTableDB2 
    {
      
      public PrivilegeTableIfx( VSConnection vsConnection): base (vsConnection)
      {
      }

      public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
      {

        // Both names are required; a null or empty one is traced and rejected with
        // ArgumentException before any SQL is built.
        if (schemaName == null || schemaName.Length == 0 
	       || uniqueName == null || uniqueName.Length == 0)
	     {
	        VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Common).TraceError, "ArgumentException: GetDbObjectDetails");
	        ///START PATCH: IWID64375 >>
	        VsaiDB2Trace.FncData(230, 1, "ArgumentException: GetDbObjectDetails");
	        ///FINISH PATCH: IWID64375 <<
	        throw new ArgumentException("GetDbObjectDetails");
	     }
        // Single quotes are doubled so each name stays inside its SQL literal: O'Brien becomes
        // O''Brien.
        schemaName = schemaName.Replace("'", "''");
        uniqueName = uniqueName.Replace("'", "''");
	//Added for Table privileges in Informix Suppot-62858
        string q = "";
        

        // Joins informix.systabauth to informix.systables on tabid. GRANTEETYPE is 'G' when the
        // grantee appears anywhere in sysusers and 'U' otherwise, and TABAUTH comes back under the
        // column name SELECT.
        q += "SELECT GRANTEE as \"GRANTEE\", case when grantee in (select username from informix.sysusers) then 'G'  else 'U' end as \"GRANTEETYPE\", TABAUTH as \"SELECT\" from informix.systabauth a, informix.systables b " +
             " where a.tabid = b.tabid ";
        string sQuery = q + " AND b.owner='" + schemaName + "' and b.tabname  = '" + uniqueName + "'";
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, sQuery);
        ///START PATCH: IWID64375 >>
        VsaiDB2Trace.FncData(230, 2, sQuery);
        ///FINISH PATCH: IWID64375 <<
        return GetSQLCommand(sQuery);
       }

      public override ArrayList GetPrivileges()
      {
        ArrayList privileges = new ArrayList();

        try
	{
           ArrayList listPrivilegeState = VSProviderUtil.GetYesNoPrivilegeList();
           // Every privilege shares the yes/no/grant choice list and starts on its entry at index
           // 1; if that list has fewer than two entries, the exception is logged and an empty list
           // is returned.
           ArrayList listActivePrivilegeState = VSProviderUtil.GetYesNoGrantPrivilegeList();
           // Seven privileges are offered, in this order.
           privileges.Add( new VSDBPrivilege("Select", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Insert", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Update", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Delete", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Index", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Alter", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("References", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
	}
	catch(Exception exp)
	{
           VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "Error in GetPrivileges in PrivilegeTableLUW");
	   VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, exp.StackTrace);
	   ///START PATCH: IWID64375 >>
	   VsaiDB2Trace.FncData(231, 1, exp.StackTrace);
	   ///FINISH PATCH: IWID64375 <<
	}

        return privileges;
      }


      public override String GenerateGrantRevokeStatement(String privilegesGrantSQL,
		String privilegesRevokeSQL,
		String privilegesWithGrantOptionSQL,
		bool grantExists,
		bool revokeExists,
                bool withGrantOptionExists,
		String identifier,
		string privilegeType,
		string objName)
	{
          // Stays null when none of the three flags is set.
          String strGrntRvkSQL = null;

	  try
	  {
		// Statements come out in a fixed order: revoke, plain grant, then grant with option, each
		// preceded by a CRLF-wrapped StatementSeparator; the null result acts as an empty string
		// on the first append.
		if (revokeExists)
		{
                   // Drops the last two characters, for example a trailing ", ": "REVOKE SELECT, "
                   // becomes "REVOKE SELECT", then " ON obj FROM user" is added.
                   privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length -2);
		   privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM " ;
                   privilegesRevokeSQL += identifier ;
                   strGrntRvkSQL +=  "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
		}

		if (grantExists)
		{
                   privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length -2);
		   privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO "  ;
                   privilegesGrantSQL += identifier ;
                   strGrntRvkSQL += "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
		}

		if (withGrantOptionExists)
		{
                   privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length -2);
                   privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL +" ON " + objName + " TO ";
		   // Produces for example "GRANT UPDATE ON obj TO user   WITH GRANT OPTION", with three
		   // spaces before WITH.
		   privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION"  ;
                   
    		   strGrntRvkSQL += "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
		}

	  }
	  catch(Exception exp)
	  {
             // A failure, such as a list shorter than two characters, is logged and the statements
             // built so far are returned.
             VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeTableLUW");
	     VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, exp.StackTrace);
	     ///START PATCH: IWID64375 >>
	     VsaiDB2Trace.FncData(232, 1, exp.StackTrace);
	     ///FINISH PATCH: IWID64375 <<
	  }

	  return strGrntRvkSQL;
	}

   }
}
