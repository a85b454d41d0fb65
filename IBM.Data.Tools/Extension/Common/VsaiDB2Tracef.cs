namespace IBM.Data.Tools.Extension.Common
{
    /// <summary>
    /// Trace function ids of the extension utilities, after the numbers the other functions use.
    /// </summary>
    internal enum VsaiDB2Tracef
    {
        GetIBMVSToolsInstallLocation = 900
    }
}
