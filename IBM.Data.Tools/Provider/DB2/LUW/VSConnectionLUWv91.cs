using System.Data.Common;
using System.Data.Odbc;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.DB2.LUW;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
  /// <summary>
  /// This code is to facilitate any change to add specific functionality to provide support a DB2v9 release.
  /// </summary>
  public class VSConnectionLUWv91 : VSConnectionLUW
  {
    /// <summary>
    /// Represents the constructor of VSConnectionLUWv91 class.
    /// </summary>
    public VSConnectionLUWv91()
    {

    }

    /// <summary>
    /// Same setup as the 09.00 connection but reporting version "09.01". Base initialization must
    /// run first so these assignments take effect.
    /// </summary>
    public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
      base.InitializeConnection(vsProvider, dbConnection);
      procFolderProvider = new ProcedureLUWv9(this);
      base.DataConn = new DataConnLUW(this, "DB2/NT", "09.01");
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
    }

    /// <summary>
    /// This function builds the features supported by the current connection
    /// </summary>
    public override void SignUpFeatureList()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
      // Base features first, then overrides: access plan version 1 and the unified debugger are
      // on, routine navigation and the routine wizard are off.
      base.SignUpFeatureList();
      base.ListOfFeatures.SetFeature(ProviderFeature.AccessPlanversion1, SupportEnum.YES);
      base.ListOfFeatures.SetFeature(ProviderFeature.GoToRoutineProc, SupportEnum.NO);
      base.ListOfFeatures.SetFeature(ProviderFeature.GO_TO_ROUTINE_WIZARD, SupportEnum.NO);
      base.ListOfFeatures.SetFeature(ProviderFeature.Unified_Debugger, SupportEnum.YES);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
    }

    

    /// <summary>
    /// Each call returns a new builder bound to this connection.
    /// </summary>
    public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
    {
      return new DB2UnifiedDebuggerCommandBuilder(this);
    }

    /// <summary>
    /// No debugger support check is made for this release, so callers always pass it.
    /// </summary>
    public override void CheckDebuggerSupport()
    {
      return;
    }
  }
}
