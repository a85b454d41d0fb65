/*
 * Supplies the view privilege choices, the catalog query for existing grants on a view, and the
 * same three-step statement writer used for tables. The main difference from tables is the shorter
 * list of four privileges. Builders in the base class fill the comma lists and flags and then call
 * this writer.
 */
using System;
using System.Collections;
using System.Diagnostics;

using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Summary description for PrivilegeViewIfx.
	/// </summary>
	public class PrivilegeViewIfx : VSPrivilegeViewDB2
	{
		/// <summary>
		/// Constructor for PrivilegeViewIfx.
		/// </summary>
		public PrivilegeViewIfx(VSConnection vsConnection)
			: base(vsConnection)
		{

		}
		/// <summary>
		/// This method is to get DbObjectdetails.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Rejects a null or empty schema or view name after tracing it, before any query is
			// built.
			if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length==0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Database).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			string sqlString = "";
			// Views are looked up in the same catalog tables as tables, matched by owner and
			// tabname, with the grantee type derived from sysusers membership.
			sqlString = sqlString + "SELECT GRANTEE as \"GRANTEE\", case when grantee in (select username from sysusers) then 'G'  else 'U' end as \"GRANTEETYPE\", TABAUTH as \"SELECT\" from systabauth a, systables b  where a.tabid = b.tabid ";
			// Doubled single quotes keep quote characters inside names as part of the literal
			// values.
			sqlString = sqlString + " AND b.owner='" + schemaName.Replace("'", "''") + "' and b.tabname  = '" + uniqueName.Replace("'", "''") + "'";
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, sqlString);
			return GetSQLCommand(sqlString);
		}
		/// <summary>
		/// This method is to get privileges.
		/// </summary>
		public override ArrayList GetPrivileges()
		{
			ArrayList privArray = new ArrayList();

			try
			{
				VSProviderUtil.GetYesNoPrivilegeList();
				// All four choices share one list with index 1 as the default. A shorter list
				// makes the catch block log and return an empty list.
				ArrayList yesNo = VSProviderUtil.GetYesNoGrantPrivilegeList();

				// Only Select, Insert, Update and Delete are offered for views, so no other
				// privilege can appear in the generated statements.
				privArray.Add(new VSDBPrivilege("Select", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Insert", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Update", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Delete", yesNo, yesNo[1].ToString()));

			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, "Error in GetPrivileges in PrivilegeViewLUW");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, e.StackTrace);
			}

			return privArray;
		}
		/// <summary>
		/// This method generates grant/revoke statement.
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL, bool grantExists, bool revokeExists, bool withGrantOptionExists, string identifier, string privilegeType, string objName)
		{
			string sqlString = null;
			try
			{

				// The order revoke, grant, then grant with option lets a grantee lose the grant
				// option and receive the plain privilege again in one script.
				if (revokeExists)
				{
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0,privilegesRevokeSQL.Length - 2);
					privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM ";

					privilegesRevokeSQL = privilegesRevokeSQL + identifier;

					sqlString = sqlString + "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}

				if (grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0,privilegesGrantSQL.Length - 2);
					privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO ";

					privilegesGrantSQL = privilegesGrantSQL + identifier;

					sqlString = sqlString + "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}

				if (withGrantOptionExists)
				{
					// The last two characters are the ", " appended after each privilege, so a
					// list like "GRANT SELECT, " needs at least one entry.
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0,privilegesWithGrantOptionSQL.Length -2);
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON " + objName + " TO ";

					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier
						+ "   WITH GRANT OPTION";

					// With all three flags set the result has three statements, each on a new line
					// after a StatementSeparator line.
					sqlString = sqlString + "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeViewLUW");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, e.StackTrace);
			}

			return sqlString;
		}
	}
}
