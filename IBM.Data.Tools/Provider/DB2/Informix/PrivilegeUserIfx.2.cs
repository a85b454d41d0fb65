/*
 * Lists Informix users for privilege editing. GetDbObject unions the distinct grantees of
 * informix.systabauth, sysprocauth, sysfragauth, syslangauth, sysroleauth and sysxtdtypeauth, all
 * tagged 'U', with every sysusers name tagged 'G' for groups or 'U' otherwise, then keeps only the
 * 'U' rows, returned under the column USER.
 */
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
  public class PrivilegeUserIfx : PrivilegeUserDB2
    {
      
      public PrivilegeUserIfx( VSConnection vsConnection): base (vsConnection)
      {
      }

      public override VSCommand GetDbObject()
      {
         // A group that is also a grantee in one of the auth tables still appears, since its 'U'
         // row from that table passes the final filter.
         VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

	//Added for Users privileges in Informix Suppot-62858
        string sQuery = "select username as \"USER\" from (select distinct grantee as username, 'U' as usertype from informix.systabauth" +
        " union select distinct grantee as username, 'U' as usertype  from informix.sysprocauth" +
	" union select distinct grantee as username, 'U' as usertype from informix.sysfragauth" +
	" union select distinct grantee as username, 'U' as usertype from informix.syslangauth" +
	" union select distinct grantee as username, 'U' as usertype from informix.sysroleauth" +
	" union select distinct grantee as username, 'U' as usertype from informix.sysxtdtypeauth" +
    " union select distinct username, case when usertype ='G' then 'G' else 'U'  end from informix.sysusers)"  +
	
	" where usertype = 'U'";
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, sQuery);
        ///START PATCH: IWID64375 >>
        VsaiDB2Trace.FncData(239, 1, sQuery);
        ///FINISH PATCH: IWID64375 <<
        return GetSQLCommand(sQuery);
      }
                        
   }              
  }
