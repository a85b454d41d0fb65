/*
 * Sets up connections for DB2 on z/OS versions 6 and 7, plus a debugger command builder. Each
 * connection class calls the base InitializeConnection first, then installs its version-specific
 * parts. It finishes with a DataConnZ tagged with the server name and version string. Version 7
 * also switches off trigger alter and create after the base feature list is signed up. The Zv8
 * debugger builder supplies no run-session-manager command.
 */
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// This class is specific to zOS V6 and represents the connection.
    /// </summary>
    public class VSConnectionZv6 : VSConnectionZ
    {
        public VSConnectionZv6()
            : base()
        { }

        /// <summary>
        /// Initialize the connection with specific objects that correspond to zOS V6
        /// </summary>
        /// <param name="vsProvider">Instance of VSProvider that corresponds to this connection.</param>
        /// <param name="dbConnection">Instance of DbConnection that represents an active data connection to the target database.</param>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);

            // Assigned after the base call, so any providers the base set up for these four object
            // kinds are replaced by the version 6 ones.
            procFolderProvider = new ProcedureZv6(this);
            funcFolderProvider = new FunctionZv6(this);
            primaryKeysObjectProvider = new PrimaryKeyZv6(this);
            uniqueKeysObjectProvider = new UniqueKeyZv6(this);

            // Records the server as DB2 at version 06.00.
            DataConn = new DataConnZ(this, "DB2", "06.00");
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceInfo);
        }
    }

    public class VSConnectionZv7 : VSConnectionZ
    {
        public VSConnectionZv7()
            : base()
        { }

        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);

            DataConn = new DataConnZ(this, "DB2", "07.00");
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Common).TraceInfo);
        }

        public override void SignUpFeatureList()
        {
            // The base features are signed up first so that the two NO_SUPPORT settings below
            // override whatever the base allowed for triggers.
            base.SignUpFeatureList();

            //Do not allow these features, as currently we do not support Editing and Create for Triggers in DB2/Z
            ListOfFeatures.SetFeature(ProviderFeature.AllowToAlterTrigger, SupportEnum.NO_SUPPORT);
            ListOfFeatures.SetFeature(ProviderFeature.AllowToCreateTrigger, SupportEnum.NO_SUPPORT);
        }
    }

    public class Zv8UnifiedDebuggerCommandBuilder : DB2UnifiedDebuggerCommandBuilder
    {

        public Zv8UnifiedDebuggerCommandBuilder(VSConnectionDB2 connection) : base(connection)
        {
        }

        public override VSCommand GetRunSessionManagerCommand()
        {
            // No command is returned for running a session manager.
            return null;
        }
    }
}
