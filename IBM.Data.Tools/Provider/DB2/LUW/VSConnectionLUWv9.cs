/*
 * Sets up a DB2 LUW connection for a version 9 server. After the base initialization it swaps in a
 * v9 procedure folder provider and a data connection descriptor, and after the base feature
 * registration it overrides four feature flags. AddConnection hands off to the base, then loads
 * the schema, tablespace and privilege-group readers, and turns any failure or empty result into a
 * VSConnectionException. Debugger requests get a unified debugger command builder, and the
 * debugger support check does nothing.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing.Design;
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
using win = System.Windows.Forms;
namespace IBM.Data.Tools.Provider.DB2.LUW
{
  public class VSConnectionLUWv9 : VSConnectionLUW
  {
    public VSConnectionLUWv9()
    {
    }

    public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
      // The base initialization runs first, so these two v9-specific assignments are the last ones
      // made for the procedure folder provider and DataConn.
      base.InitializeConnection(vsProvider, dbConnection);
      procFolderProvider = new ProcedureLUWv9(this);
      // The descriptor receives this connection plus the literal strings "DB2/NT" and "09.00".
      base.DataConn = new DataConnLUW(this, "DB2/NT", "09.00");
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
    }

    public override void SignUpFeatureList()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
      // Base features are registered first, and the four settings below override them for this
      // release (the base marks the unified debugger supported on 8.2 only).
      base.SignUpFeatureList();
      base.ListOfFeatures.SetFeature(ProviderFeature.AccessPlanversion1, SupportEnum.YES);
      base.ListOfFeatures.SetFeature(ProviderFeature.GoToRoutineProc, SupportEnum.NO);
      base.ListOfFeatures.SetFeature(ProviderFeature.GO_TO_ROUTINE_WIZARD, SupportEnum.NO);
      base.ListOfFeatures.SetFeature(ProviderFeature.Unified_Debugger, SupportEnum.YES);
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceInfo);
    }

	/// <summary>
	/// Adds connections to VSCache for DB2 V9 version.
	/// </summary>
	/// <param name="filterInfo">It contains the Designer parameters needed by IBM Data to add connections to VSCache.</param>
	
      public override string AddConnection(FilterInfo filterInfo)
      {
        // A null filter fails before any base work, with an ArgumentException whose message is the
        // method name.
        if (filterInfo == null)
          throw new ArgumentException("AddConnection");
        string str;
        try
        {
          // Any exception from the base call or from the three loaders below is wrapped in one
          // VSConnectionException, with the original kept as the inner exception.
          str = base.AddConnection(filterInfo);
          base.SchemaObjectProvider.GetDataReaderDbObject();
          base.TablespaceObjectProvider.GetDataReaderDbObject();
          base.PrivilegeGroupObjectProvider.GetDataReaderDbObject();
        }
        catch (Exception ex)
        {
          throw new VSConnectionException("Could not add connection to VSCache", ex);
        }
        // A null or empty result is also treated as failure. This check sits outside the try, so
        // this exception is not wrapped a second time.
        if (str == null || str.Length == 0)
          throw new VSConnectionException("Could not add connection to VSCache");
        return str;
      }

    public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
    {
      // A new builder bound to this connection is created on every call.
      return new DB2UnifiedDebuggerCommandBuilder(this);
    }

    /// <summary>
    /// This override replaces the base check with no action.
    /// </summary>
    public override void CheckDebuggerSupport()
    {
    }
  }
}
