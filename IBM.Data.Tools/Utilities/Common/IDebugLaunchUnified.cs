/*
 * Declares debug launch and status calls that take a VSProc instead of a connection; the launch
 * also takes a version string. One QueryStatusDebug overload takes neither a VSProc nor a
 * connection.
 */
namespace IBM.Data.Tools.Utilities.Common
{
  public interface IDebugLaunchUnified
  {
    void LaunchDebugger(Provider.Common.VSProc vsProc, string procedureName, string proceureSchema, string specificName, string version);

    void QueryStatusDebug(Provider.Common.VSProc vsProc, string procedureName, string procedureSchema, string specificName,
        out bool visible, out bool enabled);

    void QueryStatusDebug(string procedureName, string procedureSchema,
      string specificName,
        out bool visible, out bool enabled);
  }
}
