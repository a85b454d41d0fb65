/*
 * Builds the query that lists every group holding any privilege, for group principals. It only
 * returns the command from GetSQLCommand after tracing its text.
 */
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.Provider.Common;



namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class PrivilegeGroupLUW : PrivilegeGroupDB2
    {

        public PrivilegeGroupLUW(VSConnection vsConnection)
            : base(vsConnection)
        {

        }

        public override VSCommand GetDbObject()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceInfo);
            string sqlString;
            // Same seven SYSCAT authorization views as the user query, filtered to GRANTEETYPE 'G'
            // and aliased as group. UNION collapses a group granted in several views to one row,
            // and FOR FETCH ONLY WITH UR keeps the read uncommitted and read-only.
            sqlString = "SELECT DISTINCT GRANTEE as group FROM SYSCAT.TABAUTH WHERE GRANTEETYPE = 'G' UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.INDEXAUTH WHERE GRANTEETYPE = 'G' UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.SCHEMAAUTH WHERE GRANTEETYPE = 'G' UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.TBSPACEAUTH WHERE GRANTEETYPE = 'G' UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.ROUTINEAUTH WHERE GRANTEETYPE = 'G' UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.PACKAGEAUTH WHERE GRANTEETYPE = 'G' UNION SELECT DISTINCT GRANTEE as group FROM SYSCAT.DBAUTH WHERE GRANTEETYPE = 'G' FOR FETCH ONLY WITH UR";
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceError, sqlString);
            return GetSQLCommand(sqlString);
        }

    }
}
