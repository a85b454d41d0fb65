/*
 * Builds the catalog query that lists every user holding any privilege on DB2 for z/OS, overriding
 * the PrivilegeUserDB2 query. The query is fixed text with no arguments. It is traced and then
 * handed to the inherited GetSQLCommand, which returns it as a command.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// Class to get user privileges details.
    /// </summary>
    public class PrivilegeUserZ : PrivilegeUserDB2
    {
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="vsConnection">DB2 Connection object.</param>
        public PrivilegeUserZ(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// Gets the SQL Command for getting the user/groups privileged for an objects of DB2.
        /// </summary>
        /// <returns></returns>
        public override VSCommand GetDbObject()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DataCustomAction).TraceInfo);
            // UNION removes duplicates, so each grantee appears once under the column alias user
            // even when it holds grants in several catalog tables. Every branch filters on
            // GRANTEETYPE except the SYSSCHEMAAUTH one, which takes all its grantees. FOR FETCH
            // ONLY WITH UR makes the read read-only at uncommitted-read isolation.
            String strSQL = "SELECT A.GRANTEE as user FROM SYSIBM.SYSCOLAUTH A WHERE A.GRANTEETYPE=' ' " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSDBAUTH A WHERE A.GRANTEETYPE=' ' " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSPACKAUTH A WHERE A.GRANTEETYPE=' ' " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSPLANAUTH A WHERE A.GRANTEETYPE=' ' " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSRESAUTH A WHERE A.GRANTEETYPE=' ' " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSTABAUTH A WHERE A.GRANTEETYPE=' ' " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSUSERAUTH A WHERE A.GRANTEETYPE=' ' " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSSCHEMAAUTH A " +
                "UNION " +
                "SELECT A.GRANTEE as user FROM SYSIBM.SYSROUTINEAUTH A WHERE A.GRANTEETYPE=' ' " +
                "FOR FETCH ONLY WITH UR";
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataCustomAction).TraceError, strSQL);
            return GetSQLCommand(strSQL);
        }
    }
}
