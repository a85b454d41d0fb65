/*
 * Configures a connection for the 9.5 server level on top of VSConnectionLUW. After the base
 * setup, InitializeConnection swaps in the version 9 procedure provider and rebuilds DataConn from
 * fixed server type and version strings. The feature methods add debugging, SQL length functions
 * and DECFLOAT to the lists the base builds, and debugging always uses the unified debugger
 * command builder.
 */
using IBM.Data.Tools.Controls.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Schema.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Data.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class VSConnectionLUWv95 : VSConnectionLUW
    {
        public VSConnectionLUWv95() : base()
        {

        }
        override public void InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV95).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);
            procFolderProvider = new ProcedureLUWv9(this);
            // Replaces the DataConn built by the base with one using constant values instead of
            // those the server reports.
            DataConn = new DataConnLUW(this, "DB2/NT", "09.05");
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV95).TraceInfo);
        }
        override public void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV95).TraceInfo);
            base.SignUpFeatureList();
            ListOfFeatures.SetFeature(ProviderFeature.EnableDebugSupport, SupportEnum.Support);
            ListOfFeatures.SetFeature(ProviderFeature.SqlLengthFunctions, SupportEnum.Support);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV95).TraceInfo);
        }
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV9).TraceInfo);
            base.InitializeFeatureList();
            if (ListOfDataTypeFeatures != null)
            {
                try
                {
                    // Any exception from Add is swallowed, leaving the list as the base built it.
                    ListOfDataTypeFeatures.Add("DECFLOAT", SupportEnum.Support);
                }
                catch
                {

                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV9).TraceInfo);
        }

        /// <summary>
        /// Returns the command builder for the unified debugger
        /// </summary>
        public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {

            return new DB2UnifiedDebuggerCommandBuilder(this);
        }

        /// <summary>
        /// Left empty, so no check runs for this connection type.
        /// </summary>
        public override void CheckDebuggerSupport()
        {
        }

    }
}
