/*
 * Builds the query that lists every user holding any privilege on the server's objects, schemas,
 * table spaces, routines, packages or the database itself. It only returns the command from
 * GetSQLCommand after tracing its text.
 */
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class PrivilegeUserLUW : PrivilegeUserDB2
    {

        public PrivilegeUserLUW(VSConnection vsConnection)
            : base(vsConnection)
        {

        }

        public override VSCommand GetDbObject()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceInfo);
            string sqlString;
            // Seven SELECT DISTINCT branches over SYSCAT authorization views, filtered to
            // GRANTEETYPE 'U', are combined by UNION, so a user found in several views appears
            // once. FOR FETCH ONLY WITH UR makes the query read-only with uncommitted reads.
            sqlString = "SELECT DISTINCT GRANTEE as user FROM SYSCAT.TABAUTH WHERE GRANTEETYPE = 'U' UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.INDEXAUTH WHERE GRANTEETYPE = 'U' UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.SCHEMAAUTH WHERE GRANTEETYPE = 'U' UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.TBSPACEAUTH WHERE GRANTEETYPE = 'U' UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.ROUTINEAUTH WHERE GRANTEETYPE = 'U' UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.PACKAGEAUTH WHERE GRANTEETYPE = 'U' UNION SELECT DISTINCT GRANTEE as user FROM SYSCAT.DBAUTH WHERE GRANTEETYPE = 'U' FOR FETCH ONLY WITH UR";
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Res).TraceError, sqlString);
            return GetSQLCommand(sqlString);
        }

    }
}
