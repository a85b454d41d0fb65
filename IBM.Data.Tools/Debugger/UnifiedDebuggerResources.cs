namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// Message keys of the unified debugger's launch configuration (its project property page),
    /// loaded through CNLS.
    /// </summary>
    internal static class UnifiedDebuggerResources
    {
        internal const string LaunchConfigurationCommonLabel = "UNIFIEDDEBUGGER_LAUNCH_CONFIGURATION_COMMON_LABEL";
    }
}
