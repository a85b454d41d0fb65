namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// The trace function numbers UnifiedDebugLaunch passes to VsaiDB2Trace: DEBUGUI is the
    /// debugger launch (the user interface side of a debug session).
    /// </summary>
    internal static class TraceComp
    {
        internal const int DEBUGUI = 100;
    }
}
