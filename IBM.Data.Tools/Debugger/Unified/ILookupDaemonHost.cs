namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// A daemon manager that looks the session manager up through the server (RemoteDaemonManager):
    /// it tells where the session manager listens, and is told when the launch has the session
    /// manager it waited for.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ILookupDaemonHost
    {
        void LookupDaemonHost(out string host, out ushort port);
        void TaskSet();
    }
}
