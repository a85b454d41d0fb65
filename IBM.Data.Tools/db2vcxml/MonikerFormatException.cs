/*
 * Exception raised when moniker text cannot be parsed, for example a wrong field count, an unknown
 * protocol tag or an unknown routine type; its constructor records a trace entry and a trace exit.
 */
using System;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    public class MonikerFormatException : Exception
    {
        private static ResourceStore s_trace = new ResourceStore();
        private static string fileName = "Moniker.cs";
        private static int level = 1;

        public MonikerFormatException(string message) : base(message)
        {
            s_trace.TraceEntry("MonikerFormatException.MonikerFormatException", ResourceStore.TraceFlags.Method, level, fileName, 0);
            s_trace.TraceExit(0, 0);
        }

    }
}
