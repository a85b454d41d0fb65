/*
 * Lists the distinct group names on an Informix database, taken from sysusers rows whose usertype
 * is 'G'. The base class turns the query into a command whose single column is named GROUP.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.DB2;
namespace IBM.Data.Tools.Provider.DB2.Informix
{
	public class PrivilegeGroupIfx	: PrivilegeGroupDB2
	{
		public PrivilegeGroupIfx(VSConnection vsConnection) : base(vsConnection)
		{
		}

		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceInfo );

			string sqlCommand = "select distinct(username) as \"GROUP\" from sysusers where usertype = 'G'";
		
			
			VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceError, sqlCommand );

			return base.GetSQLCommand( sqlCommand );
		}
	}
}
