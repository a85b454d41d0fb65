/*
 * Provides a COM-creatable factory that builds a debugger-client Routine from a RID, specific
 * name, name, schema and routine type, keeping no state between calls.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2psmd;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vdbg;
using IBM.Data.Tools.Debugger.Client;

namespace IBM.Data.Tools.db2vdbg
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("f8b72f45-98bc-464a-9fbf-790ff8968d77")]
    [ProgId("IBM.db2vdbgc.RoutineFactory")]
    [AutomationProxy(true)]
    [ComVisible(true)]
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class RoutineFactory : IRoutineFactory
    {
        /// <summary>
        /// Parameters keep their order when handed to the Routine constructor, whose final two
        /// string arguments are always empty.
        /// </summary>
        public IRoutine CreateRoutine( string RID, string specific, string name, string schema, RoutineType type )
        {
            return new Routine(RID, specific, name, schema, type, "", "");
        }
    }
}
