/*
 * Builds a DB2 connection string builder and ties it, together with the given connection, to the
 * base builder fields.
 */
using System;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSConnectionStringBuilderDB2
	/// </summary>
    public class VSConnectionStringBuilderDB2 : VSConnectionStringBuilder
    {
		/// <summary>
		/// The constructor of <c>VSConnectionStringBuilderDB2</c> class.
		/// </summary>
        public VSConnectionStringBuilderDB2(VSConnection vsConn)
            : base(vsConn)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CTRACE_COMMON_BASE).TraceError, "ArgumentException: vsConn");
            // The DB2 builder is stored through the base DbConnectionStringBuilder type.
            DbConnectionStringBuilder dbCSBuilder = new DB2ConnectionStringBuilder();
            DbConnectionStringBuilderInst = dbCSBuilder;
            // The connection is assigned again after the base constructor has received it.
            VsConnectionInst = vsConn;
        }
    }
}
