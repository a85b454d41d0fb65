/*
 * Lists the user names on an Informix database as a one-column USER result, which the base class
 * turns into a command.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.DB2;
namespace IBM.Data.Tools.Provider.DB2.Informix
{
	public class PrivilegeUserIfx	: PrivilegeUserDB2
	{
		public PrivilegeUserIfx(VSConnection vsConnection) : base(vsConnection)
		{
		}

		public override VSCommand GetDbObject()
		{
			// The query unions distinct grantees from the table, procedure, fragment, language,
			// role and extended-type authorization catalogs with all sysusers entries. Rows that
			// come from sysusers with usertype 'G' keep 'G', and all other rows get 'U'. The outer
			// filter keeps only 'U' rows whose name is neither public nor a sysusers 'G' entry, and
			// UNION removes duplicate name/type pairs.
			VSTrace.EnterIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceInfo );

			// query the data base objects
			string sqlCommand = "select username as \"USER\" from (" +
				"select distinct grantee as username, 'U' as usertype from systabauth" +
				" union" +
				" select distinct grantee as username, 'U' as usertype  from sysprocauth" +
				" union" +
				" select distinct grantee as username, 'U' as usertype from sysfragauth" +
				" union" +
				" select distinct grantee as username, 'U' as usertype from syslangauth" +
				" union" + 
				" select distinct grantee as username, 'U' as usertype from sysroleauth" +
				" union" +
				" select distinct grantee as username, 'U' as usertype from sysxtdtypeauth" +
				" union" +
				" select distinct username, case when usertype ='G' then 'G' else 'U'  end" +
				" from sysusers" +
				")" +
				" where usertype = 'U'" +
				" and username <> 'public'" +
				" and username not in (select username from sysusers where usertype = 'G')";

			VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.PRIVS_MGR ).TraceError, sqlCommand );
			return base.GetSQLCommand( sqlCommand );
		}
	}
}
