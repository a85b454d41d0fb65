/*
 * Declares an object that reports whether debugging is visible and enabled, and can launch its
 * debugger.
 */
namespace IBM.Data.Tools.Utilities.Common
{
  public interface IDebuggable
  {
    void QueryStatusDebug(out bool visible, out bool enabled);

    void LaunchDebugger();
  }
}
