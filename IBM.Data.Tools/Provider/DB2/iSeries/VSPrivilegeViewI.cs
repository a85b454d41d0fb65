/*
 * Supplies iSeries view privilege handling on top of the shared DB2 view privilege provider. It
 * offers the privilege choices for a view, turns grant, revoke and grant-option clause lists into
 * SQL statements aimed at the view, and supplies no catalog query for existing view grants. Errors
 * in the list and statement builders are traced and logged rather than thrown, so callers receive
 * whatever was built before the failure.
 */
using System;
using System.Collections;
using System.Data.Common;
using Microsoft.Win32;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.UI.Common;
using IBM.Data.Tools.Provider.Common.UI;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{

	#region VSPrivilegeView
	public class VSPrivilegeViewI : VSPrivilegeViewDB2
	{
		#region Constructor
		public VSPrivilegeViewI(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion Constructor

		#region GetPrivileges
		/// <summary>
		/// Views offer only Select, Insert, Update and Delete, each starting at the second entry of
		/// the yes/no/grant list.
		/// </summary>
		public override ArrayList GetPrivileges()
		{
			ArrayList privilegeList = new ArrayList();
			try
			{
				ArrayList yesNos			= VSProviderUtil.GetYesNoPrivilegeList();
				ArrayList yesNoGrant	= VSProviderUtil.GetYesNoGrantPrivilegeList();
				
				// Each privilege gets the whole yes/no/grant list as its choices and the entry at
				// index 1 as its starting value, so that list needs at least two entries; with
				// fewer, the indexer throws, the catch below logs it and an empty list is
				// returned.
				privilegeList.Add(new VSDBPrivilege("Select", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Insert", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Update", yesNoGrant, yesNoGrant[1].ToString()));
				privilegeList.Add(new VSDBPrivilege("Delete", yesNoGrant, yesNoGrant[1].ToString()));
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GetPrivileges in VSPrivilegeViewI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);			
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(546,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			return privilegeList;
		}
		#endregion GetPrivileges

		#region GenerateGrantRevokeStatement
		/// <summary>
		/// Views use the same ON TABLE wording as tables; each clause again loses its final two
		/// characters before the object name is added.
		/// </summary>
		public override string GenerateGrantRevokeStatement(string privilegesGrantSQL, string privilegesRevokeSQL, string privilegesWithGrantOptionSQL,
			bool grantExists, bool revokeExists, bool withGrantOptionExists,
			string identifier, string privilegeType, string objName)
		{
			// Stays null when none of the three flags is set; every statement appended is preceded
			// by a newline, StatementSeparator and another newline.
			string grantRevoke=null;

			try
			{
				if(revokeExists )
				{
					// For a revoke clause "INSERT, DELETE, " on view V1 for user U1, this produces
					// "INSERT, DELETE ON TABLE V1 FROM U1". A clause shorter than two characters
					// makes Substring throw, which jumps to the catch.
					privilegesRevokeSQL = privilegesRevokeSQL.Substring(0, privilegesRevokeSQL.Length-2);
					privilegesRevokeSQL = privilegesRevokeSQL+" ON TABLE "+objName+ " FROM ";
					privilegesRevokeSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesRevokeSQL;
				}
				if(grantExists)
				{
					privilegesGrantSQL = privilegesGrantSQL.Substring(0, privilegesGrantSQL.Length-2);
					privilegesGrantSQL = privilegesGrantSQL+" ON TABLE "+objName+" TO ";
					privilegesGrantSQL += identifier;
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesGrantSQL;
				}
				if(withGrantOptionExists)
				{	
					// This statement always comes last, after any revoke and plain grant, with the
					// grant-option suffix added after the grantee.
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL.Substring(0, privilegesWithGrantOptionSQL.Length-2);
					privilegesWithGrantOptionSQL =privilegesWithGrantOptionSQL+" ON TABLE "+objName+" TO ";
					privilegesWithGrantOptionSQL = privilegesWithGrantOptionSQL + identifier + "   WITH GRANT OPTION";
					grantRevoke	+=	"\r\n" + StatementSeparator + "\r\n" + privilegesWithGrantOptionSQL;
				}
					
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, "Error in GenerateGrantRevokeStatement in VSPrivilegeViewI");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent._COMMON_DATABASE).TraceError, exc.StackTrace);
				// MyChange // Added for Logging Error
				VsaiDB2Trace.FncData(545,(int)LogMsgTypeDB2.MsgTypeError,exc.StackTrace);
			}
			// After a failure part way through, this returns the statements appended before it, or
			// null if none were.
			return grantRevoke;
		}

		#endregion GenerateGrantRevokeStatement

		#region GetDbObjectDetails
		/// <summary>
		/// Returns null, so no existing grants are read for views.
		/// </summary>
		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			return null;
		}
		#endregion GetDbObjectDetails

	}
	#endregion
}
