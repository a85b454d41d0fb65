/*
 * Task result codes: Queued is 1, success is 0 and every failure is negative, grouped in bands
 * such as -100 to -142, -200 to -201 and -301 to -310.
 */
namespace IBM.Data.Tools.Debugger.Unified
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum TaskStatus
    {
        Queued = 1,
        /// <summary>
        /// Completed and Finished share the value 0, so they compare equal.
        /// </summary>
        Completed = 0,
        Finished = 0,
        Failed = -1,
        Timeout = -10,
        Cancelled = -20,
        Denied = -30,
        NotFound = -100,
        InvalidArgument = -101,
        AccessDenied = -120,
        Unavailable = -121,
        Conflict = -140,
        Busy = -142,
        InvalidState = -200,
        NotSupported = -201,
        Corrupt = -301,
        Unreachable = -302,
        Disconnected = -303,
        Expired = -305,
        Aborted = -310,
        Overflow = -400,
        Fatal = -500
    }
}
