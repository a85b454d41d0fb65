/*
 * Configures a connection for the 9.7 server level on top of the 9.5 one. InitializeConnection
 * runs the whole base chain, then replaces the procedure, function and routine-privilege providers
 * and rebuilds DataConn from the live connection, overriding the fixed values the 9.5 class set.
 * SignUpFeatureList adds SQL editor support, and InitializeFeatureList repeats the DECFLOAT
 * addition.
 */
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;
using System.Data.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class VSConnectionLUWv97 : VSConnectionLUWv95
    {
        public VSConnectionLUWv97() : base()
        {

        }
        override public void InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV97).TraceInfo);

            base.InitializeConnection(vsProvider, dbConnection);
            procFolderProvider = new ProcedureLUWv97(this);
            funcFolderProvider = new FunctionLUWv97(this);
            // DbConnectionInst must be a DB2Connection, or the cast throws; the server type comes
            // from it while the version comes from the dbConnection argument.
            DataConn = new DataConnLUW(this, ((IBM.Data.DB2.DB2Connection)DbConnectionInst).ServerType, dbConnection.ServerVersion);
            privilegeRoutineObjectProvider = new PrivilegeRoutineLUW97(this);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV97).TraceInfo);
        }
        override public void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV97).TraceInfo);
            base.SignUpFeatureList();
            ListOfFeatures.SetFeature(ProviderFeature.SqlEditor, SupportEnum.Support);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV97).TraceInfo);
        }
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV9).TraceInfo);
            base.InitializeFeatureList();
            if (ListOfDataTypeFeatures != null)
            {
                try
                {
                    // The 9.5 base has already added DECFLOAT, so this Add meets an existing key;
                    // if it throws, the empty catch keeps the list as it is.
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

        public override void CheckDebuggerSupport()
        {
        }
    }
}
