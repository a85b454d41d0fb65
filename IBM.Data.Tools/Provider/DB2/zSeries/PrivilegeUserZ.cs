/*
 * Builds the catalog query that lists grantees with a blank GRANTEETYPE from the zSeries DB2
 * authorization tables, traces the SQL text, and returns it wrapped by the inherited
 * GetSQLCommand.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Utilities.Common;
  public class PrivilegeUserZ : PrivilegeUserDB2
  {
    public PrivilegeUserZ(VSConnection vsConnection)
      : base(vsConnection)
    {
    }
    public override VSCommand GetDbObject()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PLUG_PROVIDER_DB_PRIVILEGEUSER).TraceInfo);
      // UNION rather than UNION ALL drops duplicates, so a grantee holding rights in several
      // catalog tables appears once; SYSSCHEMAAUTH is the only branch with no GRANTEETYPE filter,
      // and FOR FETCH ONLY WITH UR reads the catalog read-only at uncommitted read.
      string commandText = @"SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSCOLAUTH A WHERE A.GRANTEETYPE=' ' "
        + "UNION "
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSDBAUTH A WHERE A.GRANTEETYPE=' ' "
        + "UNION "
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSPACKAUTH A WHERE A.GRANTEETYPE=' ' "
        + "UNION "
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSPLANAUTH A WHERE A.GRANTEETYPE=' ' "
        + "UNION "
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSRESAUTH A WHERE A.GRANTEETYPE=' ' "
        + "UNION "
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSTABAUTH A WHERE A.GRANTEETYPE=' ' "
        + "UNION "
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSUSERAUTH A WHERE A.GRANTEETYPE=' ' "
        + "UNION " 
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSSCHEMAAUTH A "
        + "UNION "
        + "SELECT A.GRANTEE as user "
        + "FROM SYSIBM.SYSROUTINEAUTH A WHERE A.GRANTEETYPE=' ' "
        + "FOR FETCH ONLY WITH UR";
      // The full SQL is logged under the error trace level and also sent to the DB2 function
      // trace.
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PLUG_PROVIDER_DB_PRIVILEGEUSER).TraceError, commandText);
      VsaiDB2Trace.FncData(678, 1, commandText);
      return this.GetSQLCommand(commandText);
    }
  }
}
