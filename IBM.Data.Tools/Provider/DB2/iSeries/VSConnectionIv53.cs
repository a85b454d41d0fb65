/*
 * Selects the V5R3 server level: it runs the full VSConnectionI setup and then creates the data
 * connection object with the "05.03.0000" level string.
 */
using System.Data.Common;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.Extension;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /* The main connection class of the iSeries data connection */
    public class VSConnectionIv53 : VSConnectionI
    {
        public VSConnectionIv53()
            : base()
        {
        }
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
            // This call must come before the data connection is created, so that all handlers
            // already exist; DataConn is assigned only after it returns.
            base.InitializeConnection(vsProvider, dbConnection);
            // Initialize the i5/OS V5R3 data connection

            DataConn = new DataConnI(this, "AS", "05.03.0000");

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
        }
    }
}
