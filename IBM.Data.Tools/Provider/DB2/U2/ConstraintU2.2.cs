/*
 * Wraps the DB2 constraint catalog queries for U2 connections, adding argument checks and trace
 * output around each call, while the SQL itself comes from VSConstraintDB2. Every override follows
 * one pattern: log entry when the info trace switch is on, reject null or empty names, delegate to
 * the matching base method, log exit and return its VSCommand unchanged. A rejected name is logged
 * at error level and then raises an ArgumentException. The parameterless overloads do no checking
 * and only add tracing.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System;

namespace IBM.Data.Tools.Provider.DB2.U2
{
  /// <summary>
  /// The class represents the constraint for U2.
  /// </summary>
  public class ConstraintU2 : VSConstraintDB2
  {
    /// <summary>
    /// Stores the VSConnection.
    /// </summary>
    private VSConnection m_vsConnection;

    /// <summary>
    /// Initiailzes a new instance of the ConstraintU2 class.
    /// </summary>
    /// <param name="vsConnection">The vsConnection object.</param>
    public ConstraintU2(VSConnection vsConnection)
      : base(vsConnection)
    {
      // The same connection object goes to the base constructor and to m_vsConnection, so both
      // refer to one instance.
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::ConstraintU2()");
      this.m_vsConnection = vsConnection;
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::ConstraintU2()");
    }

    /// <summary>
    /// Returns the VSCommand object.
    /// </summary>
    public override VSCommand GetDbObject()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObject()");
      // No U2-specific SQL is built here; the base class's command for listing constraints is
      // returned as is.
      VSCommand vsCommand = base.GetDbObject();
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObject()");
      return vsCommand;
    }

    /// <summary>
    /// Returns the VSCommand object.
    /// </summary>
    /// <param name="schemaName"></param>
    /// <param name="uniqueName"></param>
    public override VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObject(string schemaName, string uniqueName)");
      // Both names must be non-null and non-empty; a name made only of spaces, such as " ", passes
      // this check and reaches the base query.
      if (schemaName == null || schemaName.Length == 0 || (uniqueName == null || uniqueName.Length == 0))
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceError, "ArgumentException: ConstraintU2::GetDbObject(string schemaName, string uniqueName)");
        // The error trace above is written first and the exit trace below is skipped, so a
        // rejected call leaves an entry record with no matching exit.
        throw new ArgumentException("GetDbObjectDetails");
      }
      VSCommand vsCommand = base.GetDbObject(schemaName, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObject(string schemaName, string uniqueName)");
      return vsCommand;
    }

    /// <summary>
    /// Returns the command object for executing the SQL statement
    /// to query the database for object details.
    /// </summary>
    /// <returns></returns>
    public override VSCommand GetDbObjectDetails()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObjectDetails()");
      VSCommand vsCommand = base.GetDbObjectDetails();
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObjectDetails()");
      return vsCommand;
    }

    /// <summary>
    /// Returns the SQL statement to get a detailed description of the
    /// Constraint including its structure.
    /// </summary>
    /// <param name="catalogName">The name of the catalog or null.</param>
    /// <param name="owner">The owner of the procedure.</param>
    /// <param name="uniqueName">The constraint name.</param>
    public override VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
      // catalogName is mandatory here as well: a call with (null, "OWNER", "PK1") or ("", "OWNER",
      // "PK1") throws before any SQL is built.
      if (owner == null || owner.Length == 0 || (catalogName == null || catalogName.Length == 0) || (uniqueName == null || uniqueName.Length == 0))
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceError, "ArgumentException: ConstraintU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
        throw new ArgumentException("GetDbObjectDetails");
      }
      // Reached only when all three names are non-empty; they are handed to the base unchanged,
      // with no trimming or case folding here.
      VSCommand vsCommand = base.GetDbObjectDetails(catalogName, owner, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObjectDetails(string catalogName, string owner, string uniqueName)");
      return vsCommand;
    }

    /// <summary>
    /// Returns the SQL statement to get a detailed description of the
    /// Constraint including its structure.
    /// </summary>
    /// <param name="schemaName">The owner of the procedure.</param>
    /// <param name="uniqueName">The constraint name.</param>
    public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObjectDetails(string schemaName, string uniqueName)");
      // Same rule as GetDbObject: schemaName "ADMIN" with uniqueName "" is rejected, while two
      // non-empty names go through.
      if (schemaName == null || schemaName.Length == 0 || (uniqueName == null || uniqueName.Length == 0))
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceError, "ArgumentException: ConstraintU2::GetDbObjectDetails(string schemaName, string uniqueName)");
        throw new ArgumentException("GetDbObjectDetails");
      }
      // Returns whatever command the base builds; this override adds only the check and the trace
      // lines.
      VSCommand vsCommand = base.GetDbObjectDetails(schemaName, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ConstraintU2::GetDbObjectDetails(string schemaName, string uniqueName)");
      return vsCommand;
    }
  }
}
