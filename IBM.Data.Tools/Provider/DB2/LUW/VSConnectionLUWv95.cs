/*
 * Adapts the generic DB2 connection for Linux, Unix and Windows servers and adds a subclass for
 * one later server level. InitializeConnection must run first: it installs the server-specific
 * object providers and builds DataConn from the server's reported type and version.
 * SignUpFeatureList and InitializeFeatureList then fill the shared feature and data-type lists,
 * and GetDebuggerCommandBuilder reads TableFunctionSupport from them. ExecuteCommand wraps the
 * base execution with calls that switch the server's compile mode on and off, but only for CREATE
 * PROCEDURE statements run under a debug configuration. VSConnectionLUWv95 reuses all of this and
 * then replaces a few providers and feature settings.
 */
using System;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Provider.DB2.LUW
{

	/// <summary>
	/// Connection for a later server level that keeps all of VSConnectionLUW's behavior except the
	/// overrides below.
	/// </summary>
	public class VSConnectionLUWv95 : VSConnectionLUW
	{
		public VSConnectionLUWv95()
		{
		}

		public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
			
			// The full base setup runs first, including the short connection open and a DataConn
			// built from the live server's values. Both are then partly replaced below.
			base.InitializeConnection(vsProvider, dbConnection);
			
			this.procFolderProvider           = new ProcedureLUWv9(this);
			
			// DataConn is rebuilt from fixed type and version strings instead of the values
			// reported by the server.
			this.DataConn = new DataConnLUW(this, "DB2/NT","09.05");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
		}

		public override void SignUpFeatureList() 
		{ 
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
			// Do general feature signups first.
			base.SignUpFeatureList();

            // These flags are forced to SUPPORTED after the base version check, which would report
            // NOT_SUPPORTED for any server other than 8.2.
            this.ListOfFeatures.SetFeature(ProviderFeature.TableFunctionSupport, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.TableFunction92Syntax, SupportEnum.SUPPORTED);
            this.ListOfFeatures.SetFeature(ProviderFeature.Unified_Debugger, SupportEnum.SUPPORTED);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
		}

		protected override void InitializeFeatureList()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
			// First initialize all the features based on base
			base.InitializeFeatureList();

			if (this.ListOfDataTypeFeatures != null)
			{
				try
				{
					// DECFLOAT is added after the base removals. If Add throws, for example
					// because the key already exists, the exception is swallowed and the list is
					// kept as it was.
					this.ListOfDataTypeFeatures.Add("DECFLOAT", SupportEnum.SUPPORTED);
				}
				catch (Exception) // do nothing but leave the features as initialized
				{} 
			}
			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
		}

		/// <summary>
		/// Always returns a builder, unlike the base method, which can return null.
		/// </summary>
		public override DebuggerCommandBuilder GetDebuggerCommandBuilder() { return new DB2UnifiedDebuggerCommandBuilder(this); }

		/// <summary>
		/// Empty override, so no debug-support service is looked up for this connection type.
		/// </summary>
		public override void CheckDebuggerSupport()
		{}
	}
}
