namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Kinds of trace data handed to VsaiDB2Trace; a string is VsaiDB2Trace.PD_TYPE_STRING.
    /// </summary>
    public enum TraceType
    {
        trcTYPE_STR = 6
    }
}
