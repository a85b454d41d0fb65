namespace IBM.Data.Tools.UI.Common
{
    /// <summary>
    /// Probe numbers and return codes that VSTriggerDB2 hands to VsaiDB2Trace.
    /// </summary>
    public enum VsaiDB2return_codes
    {
        vsaiDB2Error = -1,
        vsaiDB2Rc0 = 0,
        vsaiDB2Exit1 = 1
    }
}
