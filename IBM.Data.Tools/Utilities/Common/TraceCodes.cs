using System;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Trace function ids (TraceCodeArea) and probe ids (TraceCodeData) the Informix connection and
    /// check constraint providers write with VsaiDB2Trace, after the numbers the other functions use.
    /// </summary>
    public static partial class VSTrace
    {
        public enum TraceCodeArea
        {
            DBConnection_2 = 940,
            DBConnection_3,
            Provider_Check,
            Provider_CheckConstr,
            Provider_Constraint
        }

        public enum TraceCodeData
        {
            ExceptionMessage = 1,
            FunctionName,
            Details
        }
    }
}

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// The probe a trace data record of the trigger properties is written under.
    /// </summary>
    public partial class VsaiDB2Trace
    {
        public const int Start = 1;
    }
}

namespace IBM.Data.Tools.BravoZa.ModelDevelopment.DatabaseDevExpress
{
    /// <summary>
    /// The line break between the statements of a script and their separator.
    /// </summary>
    public static class StatementSeparatorChar
    {
        public const string NewLine = "\r\n";
    }
}
