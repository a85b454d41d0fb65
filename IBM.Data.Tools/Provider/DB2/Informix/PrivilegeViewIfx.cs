/*
 * Supplies the Informix view steps of the grant and revoke flow inherited from VSPrivilegeViewDB2.
 * GetDbObjectDetails reads existing grants on one view from the same table catalogs used for
 * tables, GetPrivileges offers four privileges, and GenerateGrantRevokeStatement turns prepared
 * comma lists into REVOKE, GRANT and WITH GRANT OPTION statements. The overrides keep no state of
 * their own and rely on the inherited GetSQLCommand and StatementSeparator.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;



namespace IBM.Data.Tools.Provider.DB2.Informix
{
   public class PrivilegeViewIfx : VSPrivilegeViewDB2 
    {
      
      public PrivilegeViewIfx( VSConnection vsConnection): base (vsConnection)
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
	        throw new ArgumentException("GetDbObjectDetails");
	     }
        // Doubling single quotes keeps a name with an apostrophe inside its literal: O'Brien
        // becomes O''Brien.
        schemaName = schemaName.Replace("'", "''");
        uniqueName = uniqueName.Replace("'", "''");

	//Added for View privileges in Informix Suppot-62858
        string q = "";
        
        // Views are read from systables and systabauth joined on tabid. GRANTEETYPE is 'G' when
        // the grantee appears in sysusers and 'U' otherwise, and TABAUTH comes back as SELECT.
        q += "SELECT GRANTEE as \"GRANTEE\", case when grantee in (select username from informix.sysusers) then 'G'  else 'U' end as \"GRANTEETYPE\", TABAUTH as \"SELECT\" from informix.systabauth a, informix.systables b " +
             " where a.tabid = b.tabid ";
        string sQuery = q + " AND b.owner='" + schemaName + "' and b.tabname  = '" + uniqueName + "'";
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, sQuery);
        ///START PATCH: IWID64375 >>
        VsaiDB2Trace.FncData(233, 1, sQuery);
        ///FINISH PATCH: IWID64375 <<
        return GetSQLCommand(sQuery);
       }

      public override ArrayList GetPrivileges()
      {
        ArrayList privileges = new ArrayList();

        try
	{
	   

           ArrayList listPrivilegeState = VSProviderUtil.GetYesNoPrivilegeList();
// Each privilege starts on index 1 of the shared yes/no/grant list; a shorter list throws, is
// logged, and an empty list is returned.
ArrayList listActivePrivilegeState = VSProviderUtil.GetYesNoGrantPrivilegeList();
           // Only Select, Insert, Update and Delete are offered for views, in this order.
           privileges.Add( new VSDBPrivilege("Select", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Insert", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Update", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
           privileges.Add( new VSDBPrivilege("Delete", listActivePrivilegeState, listActivePrivilegeState[1].ToString()));
	     
	}
	catch(Exception exp)
	{
           VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "Error in GetPrivileges in PrivilegeViewLUW");
	   VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, exp.StackTrace);
	    ///START PATCH: IWID64375 >>
	    VsaiDB2Trace.FncData(234, 1, exp.StackTrace);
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
		// Order is fixed: revoke, plain grant, then grant with option, each after a CRLF-wrapped
		// StatementSeparator; the null start acts as an empty string on the first append.
		if (revokeExists)
		{

                   // Drops the last two characters, for example a trailing ", ": "REVOKE DELETE, "
                   // becomes "REVOKE DELETE", then " ON obj FROM user" is added.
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
		   // Produces for example "GRANT SELECT ON obj TO user   WITH GRANT OPTION".
		   privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION"  ;
                   
    		   strGrntRvkSQL += "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;

		}

	  }
	  catch(Exception exp)
	  {
             // A failure, such as a list shorter than two characters, is logged and the statements
             // built so far are returned.
             VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeViewLUW");
	     VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, exp.StackTrace);
	     ///START PATCH: IWID64375 >>
	     VsaiDB2Trace.FncData(235, 1, exp.StackTrace);
	     ///FINISH PATCH: IWID64375 <<
	  }

	  return strGrntRvkSQL;
	}

   }
}
