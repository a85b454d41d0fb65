/*
 * Four run states: Unknown at -1, then Stopped, Started and Suspended at 0, 1 and 2.
 */
namespace IBM.Data.Tools.Debugger.Unified
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum RunState
    {
        Unknown = -1,
        Stopped = 0,
        Started = 1,
        Suspended = 2
    }
}
