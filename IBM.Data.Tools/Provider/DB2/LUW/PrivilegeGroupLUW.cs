using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	/// <summary>
	/// Class <c>PrivilegeGroupLUW</c> is used to list the groups that hold privileges
	/// in a DB2 LUW database.
	/// </summary>
	public class PrivilegeGroupLUW : PrivilegeGroupDB2
	{
		/// <summary>
		/// Constructor for <c>PrivilegeGroupLUW</c>.
		/// </summary>
		/// <param name="vsConnection"> instance of <c>VSConnection</c> </param>
		public PrivilegeGroupLUW(VSConnection vsConnection) : base(vsConnection)
		{
		}

		/// <summary>
		/// Method <c>GetDbObject</c> is used to retrieve every group that was granted a privilege.
		/// </summary>
		/// <returns>VSCommand</returns>
		// GetDbObject()
		public override VSCommand GetDbObject()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CTRACE_PRIVILEGE).TraceInfo);
			VsaiDB2Trace.FncEntry(562);

			// Same query as the user list, but filtered on GRANTEETYPE 'G'; UNION merges groups
			// found in more than one view into one row.
			string strSql = "SELECT DISTINCT GRANTEE as group FROM SYSCAT.TABAUTH WHERE GRANTEETYPE = 'G'";
			strSql += " UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.INDEXAUTH WHERE GRANTEETYPE = 'G'";
			strSql += " UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.SCHEMAAUTH WHERE GRANTEETYPE = 'G'";
			strSql += " UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.TBSPACEAUTH WHERE GRANTEETYPE = 'G'";
			strSql += " UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.ROUTINEAUTH WHERE GRANTEETYPE = 'G'";
			strSql += " UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.PACKAGEAUTH WHERE GRANTEETYPE = 'G'";
			strSql += " UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.DBAUTH WHERE GRANTEETYPE = 'G'";
			// Read-only, uncommitted-read access, so browsing the list never blocks on catalog
			// locks.
			strSql += " FOR FETCH ONLY WITH UR";

			VsaiDB2Trace.FncData(562, 1, strSql);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CTRACE_PRIVILEGE).TraceError, strSql);
			return GetSQLCommand(strSql);
		} // GetDbObject()
	} // class PrivilegeGroupLUW
} // namespace IBM.Data.Tools.Provider.DB2.LUW
