using System;

namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// Trace function ids of the Informix connection, after the numbers the other functions use.
    /// </summary>
    public static class UtilityFunctionID
    {
        public const int INITIALIZECONNECTION = 945;
        public const int INITIALIZEFEATURELIST = 946;
        public const int CONSTRCONST = 947;
    }

    /// <summary>
    /// Return codes and probes the Informix connection writes to the trace.
    /// </summary>
    public static class VsaiTraceReturnCode
    {
        public const int NONE = 0;
        public const int GENERICERROR = 1;
    }
}
