/*
 * Sets up a connection variant that installs its own procedure folder providers and narrows the
 * feature list. InitializeConnection runs the base setup first and then assigns ProcedureIfx1170
 * and ProcedureIfxEDM1170, so these are the providers the connection keeps. SignUpFeatureList
 * likewise lets the base register its features and then marks named defaults and the stored
 * procedures folder as not supported.
 */
using System.Data.Common;
using System.Data.OleDb;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa.ModelDevelopment.DatabaseDevExpress;
using IBM.Data.Tools.Provider.Informix;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class VSConnectionIfx1170 : VSConnectionIfx
    {
        public VSConnectionIfx1170()
            : base()
        {
        }

        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Auxiliary_2).TraceInfo);
            VsaiDB2Trace.FncEntry((int)VSTrace.TraceCodeArea.DBConnection_2);

            base.InitializeConnection(vsProvider, dbConnection);

            // These are assigned after base initialization, so they replace any providers the base
            // may have set.
            procFolderProvider = new ProcedureIfx1170(this);
            edmProcFolderProvider = new ProcedureIfxEDM1170(this);

            VsaiDB2Trace.FncRetcode((int)VSTrace.TraceCodeArea.DBConnection_2, 0);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Auxiliary_2).TraceInfo);
        }


        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ASI).TraceInfo);
            VsaiDB2Trace.FncEntry((int)VSTrace.TraceCodeArea.DBConnection_3);

            base.InitializeFeatureList();

            VsaiDB2Trace.FncRetcode((int)VSTrace.TraceCodeArea.DBConnection_3, 0);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ASI).TraceInfo);
        }

        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();

            // These calls come after the base registration, so they override any value it gave
            // these two features.
            ListOfFeatures.SetFeature(ProviderFeature.SupportNamedDefaults, SupportEnum.NotSupported);
            ListOfFeatures.SetFeature(ProviderFeature.SupportStoredProceduresFolder, SupportEnum.NotSupported);
        }

        public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            // A new builder is created on every call.
            return new DB2UnifiedDebuggerCommandBuilder(this);
        }
    }
}
