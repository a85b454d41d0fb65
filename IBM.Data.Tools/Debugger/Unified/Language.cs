namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// Languages supported by the upper framework
    /// This enum must ONLY contains values which
    /// are supported in all supported upper frameworks
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum Language
    {
        SQL,
        Java,
        CLR
    };
}
