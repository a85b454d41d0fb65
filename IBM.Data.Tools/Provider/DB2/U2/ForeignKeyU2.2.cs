/*
 * Wraps the DB2 foreign key catalog queries for U2 connections, with each override delegating to
 * VSForeignKeyDB2 and returning its VSCommand unchanged. Overloads that take a schema and a name
 * check that both are non-null and non-empty, write an error trace and throw ArgumentException
 * otherwise. They also bracket the call with entry and exit trace lines when the info switch is
 * on. The catalog, owner and name overload passes its arguments straight to the base with neither
 * checks nor tracing.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System;

namespace IBM.Data.Tools.Provider.DB2.U2
{
  /// <summary>
  /// The class represents the foreign key constraint for U2.
  /// </summary>
  public class ForeignKeyU2 : VSForeignKeyDB2
  {
    /// <summary>
    /// Stores the VSConnection.
    /// </summary>
    private VSConnection m_vsConnection;

    /// <summary>
    /// Initiailzes a new instance of the ForeignKeyU2 class.
    /// </summary>
    /// <param name="vsConnection">The vsConnection object.</param>
    public ForeignKeyU2(VSConnection vsConnection)
      : base(vsConnection)
    {
      // Keeps the same connection object that the base constructor receives.
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::ForeignKeyU2()");
      this.m_vsConnection = vsConnection;
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::ForeignKeyU2()");
    }

    /// <summary>
    /// Returns the VSCommand object.
    /// </summary>
    public override VSCommand GetDbObject()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObject()");
      // Only tracing is added; the listing command comes entirely from the base class.
      VSCommand vsCommand = base.GetDbObject();
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObject()");
      return vsCommand;
    }

    /// <summary>
    /// Returns the VSCommand object.
    /// </summary>
    /// <param name="schemaName"></param>
    /// <param name="uniqueName"></param>
    public override VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObject(string schemaName, string uniqueName)");
      // A pair such as ("SALES", "FK_ORD") passes; null or "" for either name throws, while names
      // made of spaces are let through.
      if (schemaName == null || schemaName.Length == 0 || (uniqueName == null || uniqueName.Length == 0))
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceError, "ArgumentException: ForeignKeyU2::GetDbObject(string schemaName, string uniqueName)");
        // The throw comes before the exit trace, so only the entry and error lines are written on
        // this path.
        throw new ArgumentException("GetDbObjectDetails");
      }
      VSCommand vsCommand = base.GetDbObject(schemaName, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObject(string schemaName, string uniqueName)");
      return vsCommand;
    }

    /// <summary>
    /// Returns the command object for executing the SQL statement
    /// to query the database for object details.
    /// </summary>
    /// <returns></returns>
    public override VSCommand GetDbObjectDetails()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObjectDetails()");
      VSCommand vsCommand = base.GetDbObjectDetails();
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObjectDetails()");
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
      // Nothing is checked or traced here, so a null or empty catalogName, owner or uniqueName is
      // forwarded to the base as is.
      return base.GetDbObjectDetails(catalogName, owner, uniqueName);
    }

    /// <summary>
    /// Returns the SQL statement to get a detailed description of the
    /// Constraint including its structure.
    /// </summary>
    /// <param name="schemaName">The owner of the procedure.</param>
    /// <param name="uniqueName">The constraint name.</param>
    public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
      // Same rule as GetDbObject: both the schema and the name must have at least one character.
      if (schemaName == null || schemaName.Length == 0 || (uniqueName == null || uniqueName.Length == 0))
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceError, "ArgumentException: ForeignKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
        throw new ArgumentException("GetDbObjectDetails");
      }
      // The command is returned unchanged; callers get exactly what the base class built for this
      // schema and name.
      VSCommand vsCommand = base.GetDbObjectDetails(schemaName, uniqueName);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(XmlHelper.COMPONENT_NAME).TraceInfo, "ForeignKeyU2::GetDbObjectDetails(string schemaName, string uniqueName)");
      return vsCommand;
    }
  }
}
