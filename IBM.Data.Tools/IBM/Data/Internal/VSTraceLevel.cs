namespace IBM.Data.Internal
{
    /// <summary>
    /// Trace record ids that VSWebServiceDB2 hands to VsaiDB2Trace, after the numbers the other
    /// functions use.
    /// </summary>
    public static class VSTraceLevel
    {
        public const int Error = 920;
    }
}
