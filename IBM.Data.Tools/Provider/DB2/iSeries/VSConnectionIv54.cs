/*
 * Selects the V5R4 server level on top of VSConnectionI. After the shared setup it creates the
 * data connection with the "05.04.0000" level string and replaces the procedure handler with
 * ProcedureIv54. It also layers extra feature settings over the inherited list. Both overrides
 * call the base first and then overwrite, so the V5R4 values are the last ones written.
 */
using System.Data.Common;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.Extension;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /* The main connection class of the iSeries data connection */
    public class VSConnectionIv54 : VSConnectionI
    {
        public VSConnectionIv54()
            : base()
        {
        }
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
            // The base call builds every handler and assigns a ProcedureI to procFolderProvider.
            // The ProcedureIv54 assignment below must follow it, otherwise the base call would put
            // ProcedureI back.
            base.InitializeConnection(vsProvider, dbConnection);
            // Initialize the i5/OS V5R4 data connection

            DataConn = new DataConnI(this, "AS", "05.04.0000");

            // Set the V54 ProcedureI handle.
            procFolderProvider = new ProcedureIv54(this);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
        }

        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
            base.SignUpFeatureList();
            // the V54 feature set.
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_SET_DATABASE_NAME, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_SET_CHANGE_DATABASE, SupportEnum.X);
            // Job naming for SQL procedures is the one feature this level marks SUPPORTED; the
            // others set here are marked X.
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ROUTINE_PROC_SQL_JOB_NAMING_SUPPORTED, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ROUTINE_RUN_TIME_OPTION_SUPPORTED, SupportEnum.X);
            this.ListOfFeatures.SetFeature(ProviderFeature.IS_ROUTINE_APPLICATION_OWNER_SUPPORTED, SupportEnum.X);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCOMP_PROVIDER).TraceInfo);
        }
    }
}
