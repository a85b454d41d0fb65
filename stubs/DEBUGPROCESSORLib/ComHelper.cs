// Stand-in for the native debug processor's helper (namespace common): SetOprGlobalConnectionString
// tells a debugged program which connection a new debug session (its debug info string) came on.
// The stand-in keeps that association per program, as the processor does for the sessions it
// attaches to.
using System;
using System.Collections.Generic;
using DEBUGPROCESSORLib;

namespace common
{
    public static unsafe class ComHelper
    {
        private static readonly Dictionary<IntPtr, Dictionary<string, string>> connections = new Dictionary<IntPtr, Dictionary<string, string>>();

        public static void SetOprGlobalConnectionString(CProgramUnified* program, string debugInfo, string connectionString)
        {
            if (program == null)
            {
                throw new ArgumentNullException("program");
            }
            lock (connections)
            {
                Dictionary<string, string> sessions;
                if (!connections.TryGetValue((IntPtr)program, out sessions))
                {
                    sessions = new Dictionary<string, string>();
                    connections[(IntPtr)program] = sessions;
                }
                sessions[debugInfo] = connectionString;
            }
        }
    }
}
