/*
 * Lists Informix groups for privilege editing: GetDbObject builds a query for the distinct names
 * that informix.sysusers marks with usertype 'G', returned under the column GROUP, and has the
 * base class turn it into a command.
 */
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
   public class PrivilegeGroupIfx : PrivilegeGroupDB2 
    {
      
      public PrivilegeGroupIfx( VSConnection vsConnection): base (vsConnection)
      {
      }

      public override VSCommand GetDbObject()
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

	//Added for Groups privileges in Informix Suppot-62858
        string sQuery = "select distinct(username) as \"GROUP\" from informix.sysusers where usertype = 'G'";
        // The query text is written at the error trace level, so it shows up whenever error
        // tracing is on.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, sQuery);
        ///START PATCH: IWID64375 >>
        VsaiDB2Trace.FncData(240, 1, sQuery);
        ///FINISH PATCH: IWID64375 <<
        return GetSQLCommand(sQuery);
      }
   }                 
  }
