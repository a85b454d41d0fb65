/*
 * Declares how a routine, named by procedure name, schema and specific name, is debugged or run
 * without debugging. It also declares how callers ask whether each action is visible and enabled.
 * Every QueryStatus method reports through two out flags, and each comes in one overload that
 * takes a connection and one that does not.
 */
namespace IBM.Data.Tools.Utilities.Common
{
  public interface IDebugLaunch
  {
    void LaunchDebugger(Provider.Common.VSConnection connection, string procedureName, string procedureSchema, string specificName);

    void ExecuteWithoutDebugging(Provider.Common.VSConnection connection, string procedureName, string procedureSchema, string specificName);

    void QueryStatusDebug(Provider.Common.VSConnection connection, string procedureName, string procedureSchema, string specificName,
        out bool visible, out bool enabled);

    void QueryStatusDebug(string procedureName, string procedureSchema, string specificName,
        out bool visible, out bool enabled);

    void QueryStatusExecute(Provider.Common.VSConnection connection, string procedureName, string procedureSchema, string specificName,
        out bool visible, out bool enabled);

    void QueryStatusExecute(string procedureName, string procedureSchema, string specificName,
        out bool visible, out bool enabled);
  }
}
