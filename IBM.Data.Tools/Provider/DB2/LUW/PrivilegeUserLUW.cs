using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class <c>PrivilegeUserLUW</c> is used to list the users that hold privileges
	/// in a DB2 LUW database.
	/// </summary>
	public class PrivilegeUserLUW : PrivilegeUserDB2
	{
		/// <summary>
		/// Constructor for <c>PrivilegeUserLUW</c>.
		/// </summary>
		/// <param name="vsConnection"> instance of <c>VSConnection</c> </param>
		public PrivilegeUserLUW(VSConnection vsConnection) : base(vsConnection)
		{
		}

		/// <summary>
		/// Method <c>GetDbObject</c> is used to retrieve every user that was granted a privilege.
		/// </summary>
		/// <returns>VSCommand</returns>
		// GetDbObject()
		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CTRACE_PRIVILEGE).TraceInfo);
			VsaiDB2Trace.FncEntry(563);

			// UNION already removes duplicate rows, so a user who holds rights in several catalog
			// views appears only once.
			string strSql = "SELECT DISTINCT GRANTEE as user FROM SYSCAT.TABAUTH WHERE GRANTEETYPE = 'U'";
			strSql += " UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.INDEXAUTH WHERE GRANTEETYPE = 'U'";
			strSql += " UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.SCHEMAAUTH WHERE GRANTEETYPE = 'U'";
			strSql += " UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.TBSPACEAUTH WHERE GRANTEETYPE = 'U'";
			strSql += " UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.ROUTINEAUTH WHERE GRANTEETYPE = 'U'";
			strSql += " UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.PACKAGEAUTH WHERE GRANTEETYPE = 'U'";
			strSql += " UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.DBAUTH WHERE GRANTEETYPE = 'U'";
			// WITH UR reads uncommitted data, so the catalog reads do not wait on locks; the list
			// may include grants that are still uncommitted.
			strSql += " FOR FETCH ONLY WITH UR";

			VsaiDB2Trace.FncData(563, 1, strSql);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CTRACE_PRIVILEGE).TraceError, strSql);
			return GetSQLCommand(strSql);
		} // GetDbObject()
	} // class PrivilegeUserLUW
} // namespace IBM.Data.Tools.Provider.DB2.LUW
