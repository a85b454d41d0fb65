namespace IBM.Data.Tools.Debugger.Unified
{
  /// <summary>
  /// Where the unified debugger finds its session manager (connection, host and port), kept in the
  /// user settings; the debugger package hands it out as a service.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public interface IPersistSessionManagerConfiguration
  {
    string ConnectionName { get; set; }
    ushort Port { get; set; }
    string DebugDaemonHost { get; set; }
    ushort DebugDaemonPort { get; set; }
  }
}
