/*
 * Supplies the function queries used when a U2 server is browsed, overriding VSFuncDB2 only where
 * the listing query differs. The parameterless GetDbObject picks an SQL text by the server
 * platform reported by the connection's DataConn and returns a command built from it. The other
 * overloads check their name arguments, trace, and return the base class's command unchanged. The
 * class is internal, so only code in this assembly creates it, passing the connection that both
 * the base and the vsConnection field hold.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System;

namespace IBM.Data.Tools.Provider.DB2.U2
{
  /// <summary>
  /// FunctionU2
  /// </summary>
  internal class FunctionU2 : VSFuncDB2
  {
    /// <summary>
    /// Stores the VSConnection.
    /// </summary>
    private VSConnection vsConnection;

    /// <summary>
    /// Initializes new instance of FunctionU2.
    /// </summary>
    /// <param name="vsConnection">The vsConnection object.</param>
    public FunctionU2(VSConnection vsConnection)
      : base(vsConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::FunctionU2()");
      // GetDbObject reads the server platform through this field; it holds the same object the
      // constructor gave the base.
      this.vsConnection = vsConnection;
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::FunctionU2()");
    }

    /// <summary>
    /// Returns the command object for enumerating the functions on U2.
    /// </summary>
    /// <returns></returns>
    public override VSCommand GetDbObject()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObject()");
      // Stays string.Empty when the base connection or its DataConn is null, since neither query
      // below is then chosen.
      string strEmpSql = string.Empty;
      if (base.VsConnectionInst != null && base.VsConnectionInst.DataConn != null)
      {
        // The comparison is exact and case-sensitive: only a platform string of "UNIVERSE" selects
        // the first query, and any other value, including "universe", falls to the SQLTables
        // query.
        if (vsConnection.DataConn.ServerPlatform.Equals("UNIVERSE"))
        {
          // WHERE 1=0 matches no rows, so this query yields only the column layout, with PROCNAME,
          // PROCSCHEMA, VAR, PARM_COUNT and CONSTANTS as column names.
          strEmpSql = "SELECT NAME AS PROCNAME,"
                    + "WHO AS PROCSCHEMA,VAR,ARGS AS PARM_COUNT,CONSTANTS FROM &MAP& WHERE 1=0";
        }
        else
        {
          // Also an always-false filter, so this branch yields the SQLTables columns with no rows.
          strEmpSql = "SELECT * FROM SQLTables WHERE 1=0";
        }
      }
      // Builds the command from whichever text was chosen above.
      return base.GetSQLCommand(strEmpSql);
    }
    /// <summary>
    /// Returns the VSCommand object.
    /// </summary>
    /// <param name="schemaName">onwer</param>
    /// <param name="uniqueName">procName</param>
    public override VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObject(string schemaName, string uniqueName)");
      // Both the schema and the function name must be non-null and non-empty; for example
      // ("ADMIN", "") throws after the error trace is written.
      if (schemaName == null || schemaName.Length == 0 || (uniqueName == null || uniqueName.Length == 0))
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: FunctionU2::GetDbObject(string schemaName, string uniqueName)");
        throw new ArgumentException("GetDbObjectDetails");
      }
      VSCommand vsCommand = base.GetDbObject(schemaName, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObject(string schemaName, string uniqueName)");
      return vsCommand;
    }

    /// <summary>
    /// Returns the command object for executing the SQL statement
    /// to query the database for object details.
    /// </summary>
    /// <returns></returns>
    public override VSCommand GetDbObjectDetails()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObjectDetails()");
      VSCommand vsCommand = base.GetDbObjectDetails();
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObjectDetails()");
      return vsCommand;
    }

    /// <summary>
    /// Returns the SQL statement to get a detailed description of the
    /// function including its structure.
    /// </summary>
    /// <param name="catalogName">The name of the catalog or null.</param>
    /// <param name="owner">The owner of the procedure.</param>
    /// <param name="uniqueName">The unique procedure name.</param>
    public override VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
      // Owner and name must be non-empty; catalogName may be null but not empty.
      if (owner == null || owner.Length == 0 ||
        (catalogName != null && catalogName.Length == 0) ||
        uniqueName == null || uniqueName.Length == 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: FunctionU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
        throw new ArgumentException("GetDbObjectDetails");
      }
      // Only the validation and tracing are U2-specific; the detail query itself is the base
      // class's.
      VSCommand vsCommand = base.GetDbObjectDetails(catalogName, owner, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
      return vsCommand;
    }
	
	/// <summary>
    /// Returns the SQL statement to get a detailed description of the
    /// procedure including its structure.
    /// </summary>
    /// <param name="schemaName">The owner of the procedure.</param>
    /// <param name="uniqueName">The unique procedure name.</param>
    public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObjectDetails(string schemaName, string uniqueName)");
      // Same schema and name rule as GetDbObject.
      if (schemaName == null || schemaName.Length == 0 ||
        uniqueName == null || uniqueName.Length == 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceError, "ArgumentException: FunctionU2::GetDbObjectDetails(string schemaName, string uniqueName)");
        throw new ArgumentException("GetDbObjectDetails");
      }
      VSCommand vsCommand = base.GetDbObjectDetails(schemaName, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PROVIDER).TraceInfo, "FunctionU2::GetDbObjectDetails(string schemaName, string uniqueName)");
      return vsCommand;
    }
  }
}
