/*
 * Supplies the table privilege choices, the catalog query that reads existing grants on a table,
 * and the statement writer that turns the prepared comma lists into REVOKE, GRANT and WITH GRANT
 * OPTION statements. It takes the shared state and the grant and revoke flow from its base
 * classes, and replaces only these three steps.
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
	/// Summary description for PrivilegeTableIfx.
	/// </summary>
	public class PrivilegeTableIfx : VSPrivilegeTableDB2
	{
		/// <summary>
		/// Constructor for PrivilegeTableIfx.
		/// </summary>
		public PrivilegeTableIfx(VSConnection vsConnection)
			: base(vsConnection)
		{
		}
		/// <summary>
		/// This method is to get DbObjectDetails.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			// Both names are required; an empty or null one is traced and rejected before any SQL
			// is built.
			if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Database).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			string sqlString = "";

			// Joins the catalog tables on tabid. GRANTEETYPE is 'G' when the grantee appears in
			// sysusers and 'U' otherwise, and TABAUTH is returned under the column name SELECT.
			sqlString = sqlString +
									 "SELECT GRANTEE as \"GRANTEE\", case when grantee in (select username from sysusers) then 'G'  else 'U' end as \"GRANTEETYPE\", TABAUTH as \"SELECT\" from systabauth a, systables b  where a.tabid = b.tabid ";
			// Doubling single quotes keeps names with an apostrophe literal: O'Brien becomes
			// 'O''Brien'.
			sqlString = sqlString + " AND b.owner='" + schemaName.Replace("'", "''") + "' and b.tabname  = '" + uniqueName.Replace("'", "''") + "'";
			// The query text is written at the error trace level, so it shows up whenever error
			// tracing is on.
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
				// Every privilege shares this one choice list and starts on its entry at index 1.
				// If the list is shorter, the exception is logged and an empty list is returned.
				ArrayList yesNo = VSProviderUtil.GetYesNoGrantPrivilegeList();

				// Seven table privileges are offered, in this order; the statement builders later
				// read these names from the grantee's SortedList and upper-case them.
				privArray.Add(new VSDBPrivilege("Select", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Insert", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Update", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Delete", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Index", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("Alter", yesNo, yesNo[1].ToString()));
				privArray.Add(new VSDBPrivilege("References", yesNo, yesNo[1].ToString()));

			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, "Error in GetPrivileges in PrivilegeTableLUW");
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

				// Statements come out in a fixed order: revoke, then plain grant, then grant with
				// option. This order makes a YES-after-GRANT change drop the option before the
				// plain grant is given again.
				if (revokeExists)
				{
					// Removes the trailing ", " left by the builder: "REVOKE SELECT, " becomes
					// "REVOKE SELECT", then " ON obj FROM user" is added.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0,privilegesRevokeSQL.Length - 2);
					privilegesRevokeSQL = privilegesRevokeSQL + " ON " + objName + " FROM ";

					privilegesRevokeSQL = privilegesRevokeSQL + identifier;

					// Each statement is preceded by a line holding StatementSeparator; a null
					// sqlString starts out as an empty string.
					sqlString = sqlString + "\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}

				if (grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0,privilegesGrantSQL.Length - 2);
					privilegesGrantSQL = privilegesGrantSQL + " ON " + objName + " TO ";

					privilegesGrantSQL = privilegesGrantSQL + identifier;

					sqlString = sqlString + "\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}

				// Produces for example "GRANT UPDATE ON obj TO user   WITH GRANT OPTION".
				if (withGrantOptionExists)
				{
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0,privilegesWithGrantOptionSQL.Length -2);
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + " ON " + objName + " TO ";

					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier
						+ "   WITH GRANT OPTION";

					sqlString = sqlString + "\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
			}
			catch(Exception e)
			{
				// A failure is logged and whatever statements were built so far are returned.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, "Error in GenerateGrantRevokeStatement in PrivilegeTableLUW");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((IBM.Data.Tools.Utilities.Common.VSComponent)VSComponent.Privileges).TraceError, e.StackTrace);
			}

			return sqlString;
		}
	}
}
